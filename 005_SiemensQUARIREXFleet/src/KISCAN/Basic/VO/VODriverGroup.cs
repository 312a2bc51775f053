/*
 * Holds one driver group as three strings, each behind a plain get/set property. Nothing is
 * checked or trimmed on set, and each field stays null until it is assigned.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Driver group: its ID, code and description.
	/// </summary>
	public class VODriverGroup
	{
		private string m_strDrvGrpID;
		private string m_strDrvGrpCode;
		private string m_strDescription;

		public string DrvGrpID
		{
			get { return m_strDrvGrpID; }
			set { m_strDrvGrpID = value; }
		}

		public string DrvGrpCode
		{
			get { return m_strDrvGrpCode; }
			set { m_strDrvGrpCode = value; }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}
	}
}
