/*
 * Holds the fields of one vehicle entered through the import wizard, all as strings behind plain
 * get/set properties. Nothing is validated, parsed or linked, and every field stays null until
 * set.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart
{
	/// <summary>
	/// Vehicle added from the import wizard.
	/// </summary>
	public class VOIWAddVehicle
	{
		/// <summary>
		/// VehicleCode is text here, so any numeric use needs a conversion by the caller.
		/// </summary>
		private string m_strVehicleCode;
		private string m_strReferenceNo;
		private string m_strVehRegNo;
		private string m_strTransportType;
		private string m_strVehicleType;
		private string m_strAssignedSite;
		private string m_strDescription;
		/// <summary>
		/// IssueState and UpdateUser are free strings. No allowed values are enforced.
		/// </summary>
		private string m_strIssueState;
		private string m_strUpdateUser;

		public string VehicleCode
		{
			get { return m_strVehicleCode; }
			set { m_strVehicleCode = value; }
		}

		public string ReferenceNo
		{
			get { return m_strReferenceNo; }
			set { m_strReferenceNo = value; }
		}

		public string VehRegNo
		{
			get { return m_strVehRegNo; }
			set { m_strVehRegNo = value; }
		}

		public string TransportType
		{
			get { return m_strTransportType; }
			set { m_strTransportType = value; }
		}

		public string VehicleType
		{
			get { return m_strVehicleType; }
			set { m_strVehicleType = value; }
		}

		public string AssignedSite
		{
			get { return m_strAssignedSite; }
			set { m_strAssignedSite = value; }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		public string IssueState
		{
			get { return m_strIssueState; }
			set { m_strIssueState = value; }
		}

		public string UpdateUser
		{
			get { return m_strUpdateUser; }
			set { m_strUpdateUser = value; }
		}
	}
}
