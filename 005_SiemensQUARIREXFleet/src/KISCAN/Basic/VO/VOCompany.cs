/*
 * Carries one company's settings as flat private fields, each behind a get/set property that
 * stores and returns the value unchanged. Nothing here validates, converts or links fields. Any
 * consistency between them, such as time zone against offset or StorageMonths against RemindAfter,
 * is left to the code that fills and reads the object. Fields that are never set keep the CLR
 * defaults: null strings, false, 0 and DateTime.MinValue.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Company details as edited on the company utilities page: address, retention and
	/// reminder periods, time zone and the download file extensions.
	/// </summary>
	public class VOCompany
	{
		/// <summary>
		/// CompanyCode stays null until set, and nothing here rejects an empty or duplicate code.
		/// </summary>
		private string m_strCompanyCode;
		private string m_strCompanyDescription;
		private string m_strAddress1;
		private string m_strAddress2;
		private string m_strPostalcode;
		private string m_strCity;
		private string m_strEMail;
		private string m_strTelephone;
		private string m_strFAX;
		private string m_strContact;
		private string m_strCountryCode;
		/// <summary>
		/// TimeZone and TimeZoneOffset are two independent strings; the offset is neither parsed
		/// nor derived from the zone, so setting one leaves the other as it was.
		/// </summary>
		private string m_strTimeZone;
		private string m_strTimeZoneOffset;
		private string m_strDefSiteCode;
		/// <summary>
		/// The three extension strings are stored exactly as given, with no check of their form or
		/// case.
		/// </summary>
		private string m_strFileExtn;
		private string m_strFileExtnDC;
		private string m_strFileExtnVU;
		/// <summary>
		/// DaylightChange reads false when never set.
		/// </summary>
		private bool m_bDaylightChange;
		/// <summary>
		/// These ints accept any value, zero and negatives included; nothing here bounds them.
		/// </summary>
		private int m_iStorageMonths;
		private int m_iRemindAfter;
		/// <summary>
		/// IFSVUFile, IFSDCFile, IFSSVFile, ArchiveVUFile and ArchiveDCFile are plain ints set one
		/// by one, and no rule here ties them to each other.
		/// </summary>
		private int m_iIFSVUFile;
		private int m_iIFSDCFile;
		private int m_iIFSSVFile;
		private int m_iArchiveVUFile;
		private int m_iArchiveDCFile;
		/// <summary>
		/// CountryName is held beside CountryCode and is not looked up from it, so the two can
		/// disagree if only one is set.
		/// </summary>
		private string m_strCountryName;
		/// <summary>
		/// DeleteExpiredData is a string rather than a bool, so whatever text the caller stores
		/// comes back as is.
		/// </summary>
		private string m_strDeleteExpiredData;
		private DateTime m_dtDate;

		public string CompanyCode
		{
			get { return m_strCompanyCode; }
			set { m_strCompanyCode = value; }
		}

		public string CompanyDescription
		{
			get { return m_strCompanyDescription; }
			set { m_strCompanyDescription = value; }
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

		public string Postalcode
		{
			get { return m_strPostalcode; }
			set { m_strPostalcode = value; }
		}

		public string City
		{
			get { return m_strCity; }
			set { m_strCity = value; }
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

		public string FAX
		{
			get { return m_strFAX; }
			set { m_strFAX = value; }
		}

		public string Contact
		{
			get { return m_strContact; }
			set { m_strContact = value; }
		}

		public string CountryCode
		{
			get { return m_strCountryCode; }
			set { m_strCountryCode = value; }
		}

		public string TimeZone
		{
			get { return m_strTimeZone; }
			set { m_strTimeZone = value; }
		}

		public string TimeZoneOffset
		{
			get { return m_strTimeZoneOffset; }
			set { m_strTimeZoneOffset = value; }
		}

		public string DefSiteCode
		{
			get { return m_strDefSiteCode; }
			set { m_strDefSiteCode = value; }
		}

		public string FileExtn
		{
			get { return m_strFileExtn; }
			set { m_strFileExtn = value; }
		}

		public string FileExtnDC
		{
			get { return m_strFileExtnDC; }
			set { m_strFileExtnDC = value; }
		}

		public string FileExtnVU
		{
			get { return m_strFileExtnVU; }
			set { m_strFileExtnVU = value; }
		}

		public bool DaylightChange
		{
			get { return m_bDaylightChange; }
			set { m_bDaylightChange = value; }
		}

		public int StorageMonths
		{
			get { return m_iStorageMonths; }
			set { m_iStorageMonths = value; }
		}

		public int RemindAfter
		{
			get { return m_iRemindAfter; }
			set { m_iRemindAfter = value; }
		}

		public int IFSVUFile
		{
			get { return m_iIFSVUFile; }
			set { m_iIFSVUFile = value; }
		}

		public int IFSDCFile
		{
			get { return m_iIFSDCFile; }
			set { m_iIFSDCFile = value; }
		}

		public int IFSSVFile
		{
			get { return m_iIFSSVFile; }
			set { m_iIFSSVFile = value; }
		}

		public int ArchiveVUFile
		{
			get { return m_iArchiveVUFile; }
			set { m_iArchiveVUFile = value; }
		}

		public int ArchiveDCFile
		{
			get { return m_iArchiveDCFile; }
			set { m_iArchiveDCFile = value; }
		}

		public string CountryName
		{
			get { return m_strCountryName; }
			set { m_strCountryName = value; }
		}

		public string DeleteExpiredData
		{
			get { return m_strDeleteExpiredData; }
			set { m_strDeleteExpiredData = value; }
		}

		/// <summary>
		/// Reads DateTime.MinValue until a value is assigned.
		/// </summary>
		public DateTime dtDate
		{
			get { return m_dtDate; }
			set { m_dtDate = value; }
		}
	}
}
