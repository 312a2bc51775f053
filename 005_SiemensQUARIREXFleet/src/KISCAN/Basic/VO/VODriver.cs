/*
 * Carries one driver's master data and licence details as forty string fields, each behind a
 * get/set property that stores and returns the value unchanged. Every value is a string, dates and
 * counts included, so nothing here parses, validates or compares anything. An invalid date or a
 * non-numeric Children entry is held the same way as a valid one. Fields that are never set read
 * null.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Driver master data with the driver's licence; dates are held as text as entered.
	/// </summary>
	public class VODriver
	{
		/// <summary>
		/// DriverCode, DriverID and AccountID are three independent strings. Nothing here derives
		/// one from another or checks them for uniqueness.
		/// </summary>
		private string m_strDriverCode;
		private string m_strDriverID;
		private string m_strAccountID;
		private string m_strTitle;
		/// <summary>
		/// Forename, Surname and MaidenName are stored separately, and no display name is built
		/// here.
		/// </summary>
		private string m_strForename;
		private string m_strSurname;
		private string m_strMaidenName;
		private string m_strPrefLanguage;
		private string m_strDownloadMassMemory;
		/// <summary>
		/// AssignedSite and AssignedVehicle hold whatever text the caller sets, with no lookup
		/// against any list.
		/// </summary>
		private string m_strAssignedSite;
		private string m_strAssignedVehicle;
		/// <summary>
		/// SiteValidFrom, HiringDate and LeavingDate are strings, so no rule here keeps LeavingDate
		/// after HiringDate. A caller that orders or compares them must parse them first.
		/// </summary>
		private string m_strSiteValidFrom;
		private string m_strHiringDate;
		private string m_strLeavingDate;
		private string m_strTransportType;
		private string m_strComments;
		/// <summary>
		/// Address1, Address2 and Street are independent fields, and nothing here merges them into
		/// one line.
		/// </summary>
		private string m_strAddress1;
		private string m_strAddress2;
		private string m_strStreet;
		private string m_strPostalCode;
		private string m_strCity;
		/// <summary>
		/// EMail and Phone are stored as typed, with no format check.
		/// </summary>
		private string m_strEMail;
		private string m_strPhone;
		private string m_strIDCardPassport;
		private string m_strInsuranceNo;
		private string m_strNationality;
		/// <summary>
		/// DateOfBirth is text like the other dates, so an age cannot be derived without parsing it
		/// first.
		/// </summary>
		private string m_strDateOfBirth;
		private string m_strMaritalStatus;
		private string m_strBirthPlace;
		/// <summary>
		/// Children and NightWorker are strings rather than a number and a bool. Readers must
		/// convert them and handle null or non-numeric text.
		/// </summary>
		private string m_strChildren;
		private string m_strNativeCountry;
		private string m_strNightWorker;
		/// <summary>
		/// From LicenseType on, the fields sit in the same object as the driver, so one instance
		/// holds at most one licence.
		/// </summary>
		private string m_strLicenseType;
		private string m_strNumber;
		/// <summary>
		/// ValidityDate and ExpiryDate are not compared here, so an expiry earlier than the
		/// validity date is accepted as stored.
		/// </summary>
		private string m_strValidityDate;
		private string m_strExpiryDate;
		private string m_strState;
		/// <summary>
		/// Date is one more text field beside State and Authority, and it is stored independently
		/// of ValidityDate and ExpiryDate.
		/// </summary>
		private string m_strDate;
		private string m_strAuthority;
		/// <summary>
		/// LicenseComments is separate from Comments, so driver notes and licence notes do not
		/// overwrite each other.
		/// </summary>
		private string m_strLicenseComments;

		public string DriverCode
		{
			get { return m_strDriverCode; }
			set { m_strDriverCode = value; }
		}

		public string DriverID
		{
			get { return m_strDriverID; }
			set { m_strDriverID = value; }
		}

		public string AccountID
		{
			get { return m_strAccountID; }
			set { m_strAccountID = value; }
		}

		public string Title
		{
			get { return m_strTitle; }
			set { m_strTitle = value; }
		}

		public string Forename
		{
			get { return m_strForename; }
			set { m_strForename = value; }
		}

		public string Surname
		{
			get { return m_strSurname; }
			set { m_strSurname = value; }
		}

		public string MaidenName
		{
			get { return m_strMaidenName; }
			set { m_strMaidenName = value; }
		}

		public string PrefLanguage
		{
			get { return m_strPrefLanguage; }
			set { m_strPrefLanguage = value; }
		}

		public string DownloadMassMemory
		{
			get { return m_strDownloadMassMemory; }
			set { m_strDownloadMassMemory = value; }
		}

		public string AssignedSite
		{
			get { return m_strAssignedSite; }
			set { m_strAssignedSite = value; }
		}

		public string AssignedVehicle
		{
			get { return m_strAssignedVehicle; }
			set { m_strAssignedVehicle = value; }
		}

		public string SiteValidFrom
		{
			get { return m_strSiteValidFrom; }
			set { m_strSiteValidFrom = value; }
		}

		public string HiringDate
		{
			get { return m_strHiringDate; }
			set { m_strHiringDate = value; }
		}

		public string LeavingDate
		{
			get { return m_strLeavingDate; }
			set { m_strLeavingDate = value; }
		}

		public string TransportType
		{
			get { return m_strTransportType; }
			set { m_strTransportType = value; }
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

		public string Street
		{
			get { return m_strStreet; }
			set { m_strStreet = value; }
		}

		public string PostalCode
		{
			get { return m_strPostalCode; }
			set { m_strPostalCode = value; }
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

		public string Phone
		{
			get { return m_strPhone; }
			set { m_strPhone = value; }
		}

		public string IDCardPassport
		{
			get { return m_strIDCardPassport; }
			set { m_strIDCardPassport = value; }
		}

		public string InsuranceNo
		{
			get { return m_strInsuranceNo; }
			set { m_strInsuranceNo = value; }
		}

		public string Nationality
		{
			get { return m_strNationality; }
			set { m_strNationality = value; }
		}

		public string DateOfBirth
		{
			get { return m_strDateOfBirth; }
			set { m_strDateOfBirth = value; }
		}

		public string MaritalStatus
		{
			get { return m_strMaritalStatus; }
			set { m_strMaritalStatus = value; }
		}

		public string BirthPlace
		{
			get { return m_strBirthPlace; }
			set { m_strBirthPlace = value; }
		}

		public string Children
		{
			get { return m_strChildren; }
			set { m_strChildren = value; }
		}

		public string NativeCountry
		{
			get { return m_strNativeCountry; }
			set { m_strNativeCountry = value; }
		}

		public string NightWorker
		{
			get { return m_strNightWorker; }
			set { m_strNightWorker = value; }
		}

		public string LicenseType
		{
			get { return m_strLicenseType; }
			set { m_strLicenseType = value; }
		}

		public string Number
		{
			get { return m_strNumber; }
			set { m_strNumber = value; }
		}

		public string ValidityDate
		{
			get { return m_strValidityDate; }
			set { m_strValidityDate = value; }
		}

		public string ExpiryDate
		{
			get { return m_strExpiryDate; }
			set { m_strExpiryDate = value; }
		}

		public string State
		{
			get { return m_strState; }
			set { m_strState = value; }
		}

		public string Date
		{
			get { return m_strDate; }
			set { m_strDate = value; }
		}

		public string Authority
		{
			get { return m_strAuthority; }
			set { m_strAuthority = value; }
		}

		public string LicenseComments
		{
			get { return m_strLicenseComments; }
			set { m_strLicenseComments = value; }
		}
	}
}
