/*
 * Holds the registration data of one module as six strings behind plain get/set properties.
 * Nothing is parsed, validated or checked against another field.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Registration details of a module: key, number, key type, usage start date and the
	/// last run difference.
	/// </summary>
	public class VORegistry
	{
		private string m_strModuleId;
		private string m_strSoftwareKey;
		private string m_strSoftwareNumber;
		private string m_strKeyType;
		/// <summary>
		/// UsageStartDate is text, not a DateTime, so date handling is up to the caller.
		/// </summary>
		private string m_strUsageStartDate;
		/// <summary>
		/// LastRunDateDiff is a string. No arithmetic is done on it here.
		/// </summary>
		private string m_strLastRunDateDiff;

		public string ModuleId
		{
			get { return m_strModuleId; }
			set { m_strModuleId = value; }
		}

		public string SoftwareKey
		{
			get { return m_strSoftwareKey; }
			set { m_strSoftwareKey = value; }
		}

		public string SoftwareNumber
		{
			get { return m_strSoftwareNumber; }
			set { m_strSoftwareNumber = value; }
		}

		public string KeyType
		{
			get { return m_strKeyType; }
			set { m_strKeyType = value; }
		}

		public string UsageStartDate
		{
			get { return m_strUsageStartDate; }
			set { m_strUsageStartDate = value; }
		}

		public string LastRunDateDiff
		{
			get { return m_strLastRunDateDiff; }
			set { m_strLastRunDateDiff = value; }
		}
	}
}
