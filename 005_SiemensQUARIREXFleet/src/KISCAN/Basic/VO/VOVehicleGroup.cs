/*
 * Holds a vehicle group's ID, code and description as strings, each stored and returned unchanged.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Vehicle group: its ID, code and description.
	/// </summary>
	public class VOVehicleGroup
	{
		/// <summary>
		/// VehGrpID and VehGrpCode are separate values; nothing keeps them in step.
		/// </summary>
		private string m_strVehGrpID;
		private string m_strVehGrpCode;
		private string m_strDescription;

		public string VehGrpID
		{
			get { return m_strVehGrpID; }
			set { m_strVehGrpID = value; }
		}

		public string VehGrpCode
		{
			get { return m_strVehGrpCode; }
			set { m_strVehGrpCode = value; }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}
	}
}
