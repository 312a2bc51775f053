/*
 * Carries one user's record: login, account and operator codes, role, language and culture, active
 * period, status and personal details, each a string stored and returned unchanged by its
 * property. No property checks or changes another, so the object holds exactly the values last
 * set.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// User: login data, account and operator codes, role, language and culture, and the
	/// user details saved with the user.
	/// </summary>
	public class VOUser
	{
		private string m_strUserCode;
		private string m_strCompanyCode;
		/// <summary>
		/// Password is kept in whatever text form it was set with; this class applies no transform.
		/// </summary>
		private string m_strPassword;
		private string m_strAccountId;
		private string m_strAccountDesc;
		private string m_strOperCode;
		private string m_strUserName;
		private string m_strRoleCode;
		/// <summary>
		/// LanguageCode and Culture are separate fields; setting one does not change the other.
		/// </summary>
		private string m_strLanguageCode;
		private string m_strCulture;
		/// <summary>
		/// ActiveFrom and ActiveTo are dates held as text, so they must be parsed before they are
		/// compared, and nothing here checks their order.
		/// </summary>
		private string m_strActiveFrom;
		private string m_strActiveTo;
		/// <summary>
		/// Status is free text; any allowed set of values is enforced outside this class.
		/// </summary>
		private string m_strStatus;
		private string m_strEMail;
		private string m_strRemarks;
		private string m_strPositionUnsertaking;
		private string m_strUserCat;

		public string UserCode
		{
			get { return m_strUserCode; }
			set { m_strUserCode = value; }
		}

		public string CompanyCode
		{
			get { return m_strCompanyCode; }
			set { m_strCompanyCode = value; }
		}

		public string Password
		{
			get { return m_strPassword; }
			set { m_strPassword = value; }
		}

		public string AccountId
		{
			get { return m_strAccountId; }
			set { m_strAccountId = value; }
		}

		public string AccountDesc
		{
			get { return m_strAccountDesc; }
			set { m_strAccountDesc = value; }
		}

		public string OperCode
		{
			get { return m_strOperCode; }
			set { m_strOperCode = value; }
		}

		public string UserName
		{
			get { return m_strUserName; }
			set { m_strUserName = value; }
		}

		public string RoleCode
		{
			get { return m_strRoleCode; }
			set { m_strRoleCode = value; }
		}

		public string LanguageCode
		{
			get { return m_strLanguageCode; }
			set { m_strLanguageCode = value; }
		}

		public string Culture
		{
			get { return m_strCulture; }
			set { m_strCulture = value; }
		}

		public string ActiveFrom
		{
			get { return m_strActiveFrom; }
			set { m_strActiveFrom = value; }
		}

		public string ActiveTo
		{
			get { return m_strActiveTo; }
			set { m_strActiveTo = value; }
		}

		public string Status
		{
			get { return m_strStatus; }
			set { m_strStatus = value; }
		}

		public string EMail
		{
			get { return m_strEMail; }
			set { m_strEMail = value; }
		}

		public string Remarks
		{
			get { return m_strRemarks; }
			set { m_strRemarks = value; }
		}

		public string PositionUnsertaking
		{
			get { return m_strPositionUnsertaking; }
			set { m_strPositionUnsertaking = value; }
		}

		public string UserCat
		{
			get { return m_strUserCat; }
			set { m_strUserCat = value; }
		}
	}
}
