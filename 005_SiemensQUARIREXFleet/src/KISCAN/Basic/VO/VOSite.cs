/*
 * Holds one site's master data, its address and contact details and its working time settings as
 * plain strings. Each public property reads and writes exactly one private field, with no parsing,
 * trimming or checks in between. No field depends on another, so they can be set in any order, and
 * a field never set reads back as null. Times, hours and days stay in whatever text form the
 * caller gave, so any conversion to numbers or times must happen in the code that reads them.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Site master data with its night work and working time settings; values are held
	/// as text as entered.
	/// </summary>
	public class VOSite
	{
		/// <summary>
		/// Every field is a string left at null until set, so code that formats or compares these
		/// values must allow for null as well as empty text.
		/// </summary>
		private string m_strSiteCode;
		private string m_strReference;
		private string m_strName;
		private string m_strAccountID;
		private string m_strComments;
		private string m_strAddress1;
		private string m_strAddress2;
		private string m_strPostalCode;
		private string m_strLocation;
		private string m_strEMail;
		private string m_strTelephone;
		private string m_strFax;
		private string m_strContact;
		/// <summary>
		/// WorkingDays is text like the rest; nothing here checks it against the start and finish
		/// times below.
		/// </summary>
		private string m_strWorkingDays;
		/// <summary>
		/// The start and finish times come in pairs, one plain and one with the HGV suffix; the
		/// class keeps the two apart and never derives one from the other.
		/// </summary>
		private string m_strStartTime;
		private string m_strStartTimeHGV;
		private string m_strFinishtime;
		private string m_strFinishtimeHGV;
		/// <summary>
		/// Maxhours, RefPeriod, MinWorkingTime and Threshold are numbers held as text, so "10"
		/// sorts before "9" unless the reader converts them first.
		/// </summary>
		private string m_strMaxhours;
		private string m_strRefPeriod;
		/// <summary>
		/// VOSystemSettingsInf has a Directive property too; the two hold separate values, and
		/// nothing here copies one into the other.
		/// </summary>
		private string m_strDirective;
		private string m_strHolidayAllocation;
		private string m_strMinWorkingTime;
		private string m_strThreshold;

		public string SiteCode
		{
			get { return m_strSiteCode; }
			set { m_strSiteCode = value; }
		}

		public string Reference
		{
			get { return m_strReference; }
			set { m_strReference = value; }
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public string AccountID
		{
			get { return m_strAccountID; }
			set { m_strAccountID = value; }
		}

		public string Comments
		{
			get { return m_strComments; }
			set { m_strComments = value; }
		}

		public string Address1
		{
			get { return m_strAddress1; }
			set { m_strAddress1 = value; }
		}

		public string Address2
		{
			get { return m_strAddress2; }
			set { m_strAddress2 = value; }
		}

		public string PostalCode
		{
			get { return m_strPostalCode; }
			set { m_strPostalCode = value; }
		}

		public string Location
		{
			get { return m_strLocation; }
			set { m_strLocation = value; }
		}

		public string EMail
		{
			get { return m_strEMail; }
			set { m_strEMail = value; }
		}

		public string Telephone
		{
			get { return m_strTelephone; }
			set { m_strTelephone = value; }
		}

		public string Fax
		{
			get { return m_strFax; }
			set { m_strFax = value; }
		}

		public string Contact
		{
			get { return m_strContact; }
			set { m_strContact = value; }
		}

		public string WorkingDays
		{
			get { return m_strWorkingDays; }
			set { m_strWorkingDays = value; }
		}

		public string StartTime
		{
			get { return m_strStartTime; }
			set { m_strStartTime = value; }
		}

		public string StartTimeHGV
		{
			get { return m_strStartTimeHGV; }
			set { m_strStartTimeHGV = value; }
		}

		public string Finishtime
		{
			get { return m_strFinishtime; }
			set { m_strFinishtime = value; }
		}

		public string FinishtimeHGV
		{
			get { return m_strFinishtimeHGV; }
			set { m_strFinishtimeHGV = value; }
		}

		public string Maxhours
		{
			get { return m_strMaxhours; }
			set { m_strMaxhours = value; }
		}

		public string RefPeriod
		{
			get { return m_strRefPeriod; }
			set { m_strRefPeriod = value; }
		}

		public string Directive
		{
			get { return m_strDirective; }
			set { m_strDirective = value; }
		}

		public string HolidayAllocation
		{
			get { return m_strHolidayAllocation; }
			set { m_strHolidayAllocation = value; }
		}

		public string MinWorkingTime
		{
			get { return m_strMinWorkingTime; }
			set { m_strMinWorkingTime = value; }
		}

		public string Threshold
		{
			get { return m_strThreshold; }
			set { m_strThreshold = value; }
		}
	}
}
