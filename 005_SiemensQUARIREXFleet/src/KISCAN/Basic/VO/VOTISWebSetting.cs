/*
 * Holds the web service connection settings as string fields, each behind one get/set property,
 * plus a DateTime stamp. Values pass through unchanged, so nothing here compares Passwd with
 * ReEnterPasswd or checks that PoxyPort is a number; that is left to the code that fills or reads
 * the object.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Web service settings: URL, account, user and password, XML directory, proxy and
	/// service ID, with the update stamp read when the page was loaded.
	/// </summary>
	public class VOTISWebSetting
	{
		private string m_strURL;
		private string m_strAccount;
		private string m_strUser;
		private string m_strPasswd;
		/// <summary>
		/// ReEnterPasswd is a separate field; setting one password property leaves the other as it
		/// was.
		/// </summary>
		private string m_strReEnterPasswd;
		private string m_strXMLDir;
		private string m_strPoxyHost;
		private string m_strPoxyPort;
		private string m_strPoxyUser;
		private string m_strPoxyPassword;
		private string m_strServiceID;
		/// <summary>
		/// Read by the dtUrl property; unset, it is DateTime.MinValue.
		/// </summary>
		private DateTime m_dtUrl;

		public string URL
		{
			get { return m_strURL; }
			set { m_strURL = value; }
		}

		public string Account
		{
			get { return m_strAccount; }
			set { m_strAccount = value; }
		}

		public string User
		{
			get { return m_strUser; }
			set { m_strUser = value; }
		}

		public string Passwd
		{
			get { return m_strPasswd; }
			set { m_strPasswd = value; }
		}

		public string ReEnterPasswd
		{
			get { return m_strReEnterPasswd; }
			set { m_strReEnterPasswd = value; }
		}

		public string XMLDir
		{
			get { return m_strXMLDir; }
			set { m_strXMLDir = value; }
		}

		public string PoxyHost
		{
			get { return m_strPoxyHost; }
			set { m_strPoxyHost = value; }
		}

		public string PoxyPort
		{
			get { return m_strPoxyPort; }
			set { m_strPoxyPort = value; }
		}

		public string PoxyUser
		{
			get { return m_strPoxyUser; }
			set { m_strPoxyUser = value; }
		}

		public string PoxyPassword
		{
			get { return m_strPoxyPassword; }
			set { m_strPoxyPassword = value; }
		}

		public string ServiceID
		{
			get { return m_strServiceID; }
			set { m_strServiceID = value; }
		}

		public DateTime dtUrl
		{
			get { return m_dtUrl; }
			set { m_dtUrl = value; }
		}
	}
}
