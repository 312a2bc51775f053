using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Business object for the Login operations: each method creates DBLogin and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// The licence checks of the modules use the keys that KT_MODULE holds; the dongle calls stand
	/// in for a dongle this program does not have and find none.
	/// </summary>
	public class BOLogin
	{
		public int CheckOdoStatus(ref DataSet dsCheckOdo)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.CheckOdoStatus(ref dsCheckOdo);
		}

		public int DeleteUser(string HostName, string OperatorCode, DateTime dt)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.DeleteUser(HostName, OperatorCode, dt);
		}

		public int GetCompanyCode(ref string CompanyCode, ref string UserName)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.GetCompanyCode(ref CompanyCode, ref UserName);
		}

		public int GetConnUsers(ref DataSet dsConnUsers)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.GetConnUsers(ref dsConnUsers);
		}

		public int GetServerVer(ref DataSet dsServerVer)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.GetServerVer(ref dsServerVer);
		}

		public int GetServerVerCompany(ref DataSet dsServerVer)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.GetServerVerCompany(ref dsServerVer);
		}

		public int GetVersionCheck(int clientMajor, int clientMinor, int ServerMajor, int ServerMinor)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.GetVersionCheck(clientMajor, clientMinor, ServerMajor, ServerMinor);
		}

		public int Logoff(string strOperCode)
		{
			DBLogin dbCall = new DBLogin();
			// The data layer gives the count of audit rows written (1) or an error code; the
			// main window takes 0 as success.
			int iReturn = dbCall.Logoff(strOperCode);
			return iReturn == 1 ? 0 : iReturn;
		}

		public int SaveRandomNumber(string strRamdomNumber)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.SaveRandomNumber(strRamdomNumber);
		}

		public int SetConnUser(string HostName, string OperatorCode, DateTime dt)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.SetConnUser(HostName, OperatorCode, dt);
		}

		public int SetConnUserInsert(string HostName, string OperatorCode, DateTime dt)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.SetConnUserInsert(HostName, OperatorCode, dt);
		}

		public int UserLoginCategory(ref DataSet dsValid)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.UserLoginCategory(ref dsValid);
		}

		public int ValidCompanyLogin(ref DataSet dsValid)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.ValidCompanyLogin(ref dsValid);
		}

		public int ValidUserLogin(ref DataSet dsValid)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.ValidUserLogin(ref dsValid);
		}

		public int ValidateLogin(ref VOUser voUser)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.ValidateLogin(ref voUser);
		}

		public int ValidatePassword(ref DataSet dsPassword)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.ValidatePassword(ref dsPassword);
		}

		public int ValidatePasswordLogin(string strOperator, ref DateTime dtPassFrom)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.ValidatePasswordLogin(strOperator, ref dtPassFrom);
		}

		public int GetAllKeyDetails(ref DataSet dsAllKeyDetails)
		{
			DBLogin dbCall = new DBLogin();
			return dbCall.GetAllKeyDetails(ref dsAllKeyDetails);
		}

		/// <summary>
		/// The KT_MODULE row of the module, or null.
		/// </summary>
		private static DataRow FindModule(DataSet dsModule, int p_nModuleId)
		{
			if (dsModule == null || dsModule.Tables["KT_MODULE"] == null)
				return null;
			foreach (DataRow row in dsModule.Tables["KT_MODULE"].Rows)
			{
				if (Convert.ToString(row["KF_MODULE_ID"]).Trim() == p_nModuleId.ToString())
					return row;
			}
			return null;
		}

		/// <summary>
		/// Checks a module whose key is kept in the database only (key type "0"): the module's
		/// key in KT_MODULE must read as a key of that module for the module's software number
		/// (BORegistration.ReadKey), must not be revoked (DBRegistration.ValidateKey) and must be
		/// inside its start and end dates. Any key that cannot be verified so is refused.
		/// </summary>
		public bool ValidateLoginKey(int p_nIndex, string p_strKeyType, int p_nModuleId, ref DataSet p_dsModule)
		{
			Logger.GetInstance().Log("Enter Function", "ValidateLoginKey", "BOLogin");
			try
			{
				DataRow row = FindModule(p_dsModule, p_nModuleId);
				if (row == null || p_strKeyType != "0")
					return false;
				if (Convert.ToString(row["KF_ENABLED_FLAG"]).Trim() == "N")
					return false;
				string strKey = Convert.ToString(row["KF_SOFTWARE_KEY"]).Trim();
				if (strKey.Length != 20 || row["KF_START_DATE"] == DBNull.Value)
					return false;
				string strContent = BORegistration.ReadKey(strKey);
				if (strContent == null || strContent.Substring(7, 2) != p_nModuleId.ToString("00")
					|| strContent.Substring(0, 6) != Convert.ToString(row["KF_SOFTWARE_NUMBER"]).Trim())
					return false;
				DateTime dtStart = Convert.ToDateTime(row["KF_START_DATE"]);
				if (new DBRegistration().ValidateKey(strKey, dtStart, false) != 0)
					return false;
				if (dtStart.Date > DateTime.Today)
					return false;
				if (row["KF_END_DATE"] != DBNull.Value && Convert.ToDateTime(row["KF_END_DATE"]).Date < DateTime.Today)
					return false;
				return true;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "ValidateLoginKey", "BOLogin");
				return false;
			}
		}

		/// <summary>
		/// Stores, for the module, the number of days from its usage start date to today, as
		/// read by the software key check to see that the system date has not been set back.
		/// </summary>
		public int UpdateLastRunDateDiff(int p_nModuleId, ref DataSet p_dsPacket)
		{
			Logger.GetInstance().Log("Enter Function", "UpdateLastRunDateDiff", "BOLogin");
			try
			{
				DataRow row = FindModule(p_dsPacket, p_nModuleId);
				if (row == null)
					return -1;
				string strDiff = "0";
				if (row["KF_USAGE_START_DATE"] != DBNull.Value)
					strDiff = Convert.ToString((DateTime.Today - Convert.ToDateTime(row["KF_USAGE_START_DATE"]).Date).Days);
				DBLogin dbCall = new DBLogin();
				return dbCall.UpdateLastRunDateDiff(p_nModuleId, strDiff);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "UpdateLastRunDateDiff", "BOLogin");
				return -1;
			}
		}

		// The dongle and its licence server are outside devices that this program does not have.
		// Every dongle call below stands in for them and reports that no dongle was found, with the
		// codes the login and main window already show (-3: dongle not found, -4: dongle fails).

		/// <summary>
		/// Maps a dongle number to the software number that KT_MODULE holds for it; "0" when no
		/// module holds that number.
		/// </summary>
		public string DongleNumber(string p_strDongleNumber)
		{
			Logger.GetInstance().Log("Enter Function", "DongleNumber", "BOLogin");
			DataSet dsModule = new DataSet();
			if (p_strDongleNumber == null || p_strDongleNumber.Trim().Length == 0)
				return "0";
			if (new DBLogin().GetAllKeyDetails(ref dsModule) != 0 || dsModule.Tables["KT_MODULE"] == null)
				return "0";
			foreach (DataRow row in dsModule.Tables["KT_MODULE"].Rows)
			{
				if (Convert.ToString(row["KF_SOFTWARE_NUMBER"]).Trim() == p_strDongleNumber.Trim())
					return p_strDongleNumber.Trim();
			}
			return "0";
		}

		/// <summary>No dongle is attached: -4 (dongle fails).</summary>
		public int ValidateDonglePresence(ref DataSet p_dsModule)
		{
			Logger.GetInstance().Log("No dongle present", "ValidateDonglePresence", "BOLogin");
			return -4;
		}

		/// <summary>No dongle licence can be read: -3 (dongle not found).</summary>
		public int GetLicence()
		{
			Logger.GetInstance().Log("No dongle present", "GetLicence", "BOLogin");
			return -3;
		}

		/// <summary>No dongle sub-licence can be read: -3 (dongle not found).</summary>
		public int GetSubLicence(string p_strPacketId)
		{
			Logger.GetInstance().Log("No dongle present", "GetSubLicence", "BOLogin");
			return -3;
		}

		/// <summary>No dongle licence is held, so none can be released: -3 (dongle not found).</summary>
		public int ReleaseLicence(string p_strPacketId, string p_strNumberOfLicences)
		{
			Logger.GetInstance().Log("No dongle present", "ReleaseLicence", "BOLogin");
			return -3;
		}

		/// <summary>No dongle packet can be written: -3 (dongle not found).</summary>
		public int UpdateLastRunDateDiffInDongle(string p_strPacket1, string p_strPacket2, string p_strPacket3)
		{
			Logger.GetInstance().Log("No dongle present", "UpdateLastRunDateDiffInDongle", "BOLogin");
			return -3;
		}
	}
}
