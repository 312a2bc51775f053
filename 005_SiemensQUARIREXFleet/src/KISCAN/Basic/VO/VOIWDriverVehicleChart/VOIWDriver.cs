/*
 * Holds one driver entered through the import wizard as eight strings behind plain get/set
 * properties. Nothing is validated or linked between fields.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart
{
	/// <summary>
	/// Driver added from the import wizard.
	/// </summary>
	public class VOIWDriver
	{
		/// <summary>
		/// DriverCode is a string here, while VODriverTag.DriverCode is an int. Moving a driver
		/// between the two types needs an explicit conversion that can fail on non-numeric text.
		/// </summary>
		private string m_strDriverCode;
		private string m_strAssignedSite;
		private string m_strTitle;
		private string m_strSurname;
		private string m_strForename;
		private string m_strReference;
		/// <summary>
		/// StartDate and FinishDate are kept as text. Nothing parses them or checks that the start
		/// comes before the finish.
		/// </summary>
		private string m_strStartDate;
		private string m_strFinishDate;

		public string DriverCode
		{
			get { return m_strDriverCode; }
			set { m_strDriverCode = value; }
		}

		public string AssignedSite
		{
			get { return m_strAssignedSite; }
			set { m_strAssignedSite = value; }
		}

		public string Title
		{
			get { return m_strTitle; }
			set { m_strTitle = value; }
		}

		public string Surname
		{
			get { return m_strSurname; }
			set { m_strSurname = value; }
		}

		public string Forename
		{
			get { return m_strForename; }
			set { m_strForename = value; }
		}

		public string Reference
		{
			get { return m_strReference; }
			set { m_strReference = value; }
		}

		public string StartDate
		{
			get { return m_strStartDate; }
			set { m_strStartDate = value; }
		}

		public string FinishDate
		{
			get { return m_strFinishDate; }
			set { m_strFinishDate = value; }
		}
	}
}
