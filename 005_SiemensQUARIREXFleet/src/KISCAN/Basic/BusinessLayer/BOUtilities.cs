/*
 * Forwards company, database, site, language, password and import requests from the screens to
 * DBUtilities, creating a new DBUtilities per call so nothing carries over between calls; return
 * codes and ref results pass through unchanged. GetServerInfo instead reads the server version
 * through DBLogin and builds a version string itself, catching every error. The dongle and
 * white-list methods reach no data layer at all: they log a line and return a fixed failure code.
 */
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
	/// Business object for the Utilities operations: each method creates DBUtilities and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// The dongle calls and the white-list sending stand in for devices this program does not have:
	/// no dongle is found and nothing is sent.
	/// </summary>
	public class BOUtilities
	{
		public int AddDriverLetterText(string strFolderPath)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.AddDriverLetterText(strFolderPath);
		}

		/// <summary>
		/// The duplicate check's answer is the return value of DBUtilities, passed on unchanged.
		/// </summary>
		public int CheckDuplicateCompanyCode(string inCompanyCode)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.CheckDuplicateCompanyCode(inCompanyCode);
		}

		public int CheckSite(string siteName)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.CheckSite(siteName);
		}

		public int CompressDB(DateTime packTill)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.CompressDB(packTill);
		}

		public int ConfirmationKey(string index, ref DataSet dsConfirmScreen)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.ConfirmationKey(index, ref dsConfirmScreen);
		}

		/// <summary>
		/// The screen's row index goes over together with the company list by ref, so the list the
		/// caller holds afterwards is whatever DBUtilities leaves in it.
		/// </summary>
		public int DeleteCompanyDetails(int gridRowIndex, ref DataSet dSetCompanyList)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.DeleteCompanyDetails(gridRowIndex, ref dSetCompanyList);
		}

		public int GetCompanyCode(ref string m_compcode)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetCompanyCode(ref m_compcode);
		}

		public int GetCompanyDetails(ref DataSet dataSetCompanyDetails)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetCompanyDetails(ref dataSetCompanyDetails);
		}

		public int GetCompanyList(ref DataSet dsCompanyList)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetCompanyList(ref dsCompanyList);
		}

		/// <summary>
		/// Like the other SqlDataReader methods here (GetFileCodeList, GetLanguageList,
		/// GetModuleList, GetPackDate), the reader is handed on from DBUtilities unread and is not
		/// closed in this class.
		/// </summary>
		public int GetCompressionDetails(ref SqlDataReader dataReaderCompressionDetails)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetCompressionDetails(ref dataReaderCompressionDetails);
		}

		public int GetCountryList(ref DataSet dsCountryList)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetCountryList(ref dsCountryList);
		}

		public int GetDBList(ref DataSet dsCompanyList)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetDBList(ref dsCompanyList);
		}

		public int GetDBName(ref string strDBName)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetDBName(ref strDBName);
		}

		public int GetDBPath(string compcode, ref DataSet ds)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetDBPath(compcode, ref ds);
		}

		/// <summary>
		/// No return code is handed back, so the caller learns the result only from what
		/// DBUtilities writes into size.
		/// </summary>
		public void GetDBSize(ref string size)
		{
			DBUtilities dbCall = new DBUtilities();
			dbCall.GetDBSize(ref size);
		}

		public int GetDriver(ref DataSet dsGetDriver)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetDriver(ref dsGetDriver);
		}

		public int GetFileCodeList(ref SqlDataReader dataReaderFileCode)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetFileCodeList(ref dataReaderFileCode);
		}

		/// <summary>
		/// Overload taking a language code; the one without it calls DBUtilities' parameterless
		/// overload, so which list each yields is decided there.
		/// </summary>
		public int GetFileCodeList(string strLangCode, ref SqlDataReader dataReaderFileCode)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetFileCodeList(strLangCode, ref dataReaderFileCode);
		}

		public int GetKeyDetails(string index, ref DataSet dsKeyScreen)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetKeyDetails(index, ref dsKeyScreen);
		}

		/// <summary>
		/// Takes the same arguments as GetKeyDetails but calls DBUtilities.GetKeyDetails1, a
		/// separate method.
		/// </summary>
		public int GetKeyDetails1(string index, ref DataSet dsKeyScreen)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetKeyDetails1(index, ref dsKeyScreen);
		}

		public int GetLangCode(ref string strLang)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetLangCode(ref strLang);
		}

		public int GetLangVer(string user, ref DataSet ds)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetLangVer(user, ref ds);
		}

		public int GetLanguageList(ref SqlDataReader dataReaderLanguage)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetLanguageList(ref dataReaderLanguage);
		}

		public int GetLanguagesDate(ref DataSet ds, string strCode)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetLanguagesDate(ref ds, strCode);
		}

		public int GetMaxHLawThreads()
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetMaxHLawThreads();
		}

		public int GetModuleList(ref SqlDataReader dataReaderModuleList)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetModuleList(ref dataReaderModuleList);
		}

		public int GetPackDate(ref SqlDataReader dateReaderPackDate)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetPackDate(ref dateReaderPackDate);
		}

		/// <summary>
		/// Two results come back by ref, the value and a DateTime, beside the return code.
		/// </summary>
		public int GetParamValue(string strKey, ref string strValue, ref DateTime dateTime)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetParamValue(strKey, ref strValue, ref dateTime);
		}

		public int GetPermission()
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetPermission();
		}

		public int GetRemindAfter(ref string strRemind)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetRemindAfter(ref strRemind);
		}

		public int GetRole(string strRoleCode, ref string strRole)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetRole(strRoleCode, ref strRole);
		}

		public int GetSatusDetails(string index, ref DataSet dsKeyScreen)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetSatusDetails(index, ref dsKeyScreen);
		}

		public int GetSite(ref DataSet dsGetSite)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetSite(ref dsGetSite);
		}

		public int GetSiteListComp(string strDBName, ref DataSet dsSiteList)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetSiteListComp(strDBName, ref dsSiteList);
		}

		public int GetSoftwareNum(ref DataSet ds)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetSoftwareNum(ref ds);
		}

		public int GetStorageMonth(ref int nStorageMonth)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetStorageMonth(ref nStorageMonth);
		}

		public int GetTimeZone(ref DataSet m_dsTimeZone)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetTimeZone(ref m_dsTimeZone);
		}

		public int GetVehicle(ref DataSet dsGetVehicle)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetVehicle(ref dsGetVehicle);
		}

		public int GetVehicleCode(string m_vehRegNo)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.GetVehicleCode(m_vehRegNo);
		}

		public int MaxUsersCompany(ref string Users)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.MaxUsersCompany(ref Users);
		}

		/// <summary>
		/// voCompany is passed on without any check in this class; validation, if any, is left to
		/// DBUtilities.
		/// </summary>
		public int SaveCompanyDetails(VO.VOCompany voCompany)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SaveCompanyDetails(voCompany);
		}

		public int SaveConfirmationDetails(string m_index, string strConfirm)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SaveConfirmationDetails(m_index, strConfirm);
		}

		/// <summary>
		/// dsFile and arFields go to DBUtilities unchanged; the rejection message and count come
		/// back through the refs. SaveSite and SaveVehicle below follow the same shape.
		/// </summary>
		public int SaveDriver(ref DataSet dsFile, string[] arFields, ref string strRejMsg, ref int iRejected)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SaveDriver(ref dsFile, arFields, ref strRejMsg, ref iRejected);
		}

		public int SaveNewPassword(VO.VOUser voUser)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SaveNewPassword(voUser);
		}

		public int SavePermission(int iPermission)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SavePermission(iPermission);
		}

		public int SaveSite(ref DataSet dsFile, string[] arFields, ref string strRejMsg, ref int iRejected)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SaveSite(ref dsFile, arFields, ref strRejMsg, ref iRejected);
		}

		public int SaveUserLanguage(VO.VOUser voUser)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SaveUserLanguage(voUser);
		}

		public int SaveVehicle(ref DataSet dsFile, string[] arFields, ref string strRejMsg, ref int iRejected)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.SaveVehicle(ref dsFile, arFields, ref strRejMsg, ref iRejected);
		}

		public int UpdateActivityLog()
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.UpdateActivityLog();
		}

		public int UpdateGCRunTime(string strRunTime)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.UpdateGCRunTime(strRunTime);
		}

		/// <summary>
		/// strOldPassword goes by ref, so DBUtilities may rewrite it; the status comes back as the
		/// return value.
		/// </summary>
		public int VerifyOldPassword(ref string strOldPassword)
		{
			DBUtilities dbCall = new DBUtilities();
			return dbCall.VerifyOldPassword(ref strOldPassword);
		}

		/// <summary>
		/// The server version from KT_APPSERVERSION as major.minor.build; an empty string when it
		/// cannot be read.
		/// </summary>
		public string GetServerInfo()
		{
			// Logged on entry before anything can fail, so the log shows every call.
			Logger.GetInstance().Log("Enter Function", "GetServerInfo", "BOUtilities");
			try
			{
				DataSet dsServerVer = new DataSet();
				// GetServerVer signals success with 0. A non-zero code, a missing KT_APPSERVERSION
				// table or a table with no rows all give an empty string, the same result as an
				// exception.
				if (new DBLogin().GetServerVer(ref dsServerVer) != 0 || dsServerVer.Tables["KT_APPSERVERSION"] == null
					|| dsServerVer.Tables["KT_APPSERVERSION"].Rows.Count == 0)
					return "";
				// Only the first row is read; any further rows are ignored.
				DataRow row = dsServerVer.Tables["KT_APPSERVERSION"].Rows[0];
				// Major and minor are always joined with a dot; Convert.ToString turns a DBNull
				// part into an empty string, so a missing major with minor 2 yields ".2".
				string strVersion = Convert.ToString(row["KF_SERVERMAJORVER"]) + "." + Convert.ToString(row["KF_SERVERMINORVER"]);
				// The build part is appended only when present: major 3, minor 2 and build 15 give
				// "3.2.15", while a DBNull build gives "3.2".
				if (row["KF_SERVERBUILDVER"] != DBNull.Value)
					strVersion += "." + Convert.ToString(row["KF_SERVERBUILDVER"]);
				return strVersion;
			}
			catch (Exception ex)
			{
				// Any exception, from the DB call or a missing column, is logged and turned into
				// the empty string, so callers cannot tell it apart from an unreadable version.
				Logger.GetInstance().Log("Error : " + ex.Message, "GetServerInfo", "BOUtilities");
				return "";
			}
		}

		// The dongle and the dongle server are outside devices that this program does not have.
		// The calls below stand in for them: no dongle answers and none is found, so no dongle
		// number is handed back.

		/// <summary>No local dongle answers the ping.</summary>
		public int PingDongle()
		{
			// Every call returns LLE_DONGLE_PING_FAILS (4) after logging, without touching any
			// device.
			Logger.GetInstance().Log("No dongle present", "PingDongle", "BOUtilities");
			return (int)EDTMErrors.LLE_DONGLE_PING_FAILS;
		}

		/// <summary>No local dongle answers the ping; the dongle number is left as it was.</summary>
		public int PingDongleKey(ref string p_strDongleNumber)
		{
			Logger.GetInstance().Log("No dongle present", "PingDongleKey", "BOUtilities");
			// Returns LLE_DONGLE_PING_FAILS (4), so a caller checking for LLE_EXEC_SUCCESS (0)
			// takes its failure path.
			return (int)EDTMErrors.LLE_DONGLE_PING_FAILS;
		}

		/// <summary>No dongle with the software number is found; the out number is left as it was.</summary>
		public int FindDongle(string p_strSoftwareNumber, ref string p_strDongleNumber)
		{
			// The result is LLE_DONGLE_NOT_FOUND (2) for any software number passed.
			Logger.GetInstance().Log("No dongle present", "FindDongle", "BOUtilities");
			return (int)EDTMErrors.LLE_DONGLE_NOT_FOUND;
		}

		/// <summary>No dongle is found on a server; the dongle number is left as it was.</summary>
		public int FindDongleOnServer(ref string p_strDongleNumber)
		{
			// Same code as FindDongle, LLE_DONGLE_NOT_FOUND (2), with no server contacted.
			Logger.GetInstance().Log("No dongle present", "FindDongleOnServer", "BOUtilities");
			return (int)EDTMErrors.LLE_DONGLE_NOT_FOUND;
		}

		/// <summary>
		/// The terminals that take the white list are outside devices that this program does not
		/// have: nothing is sent, and the stopped event that the caller waits on is set. Returns -1.
		/// </summary>
		public int SendWhiteListToTerminals(System.Threading.ManualResetEvent p_evtStop, System.Threading.ManualResetEvent p_evtStopped, System.Windows.Forms.ListView p_lstMessages)
		{
			Logger.GetInstance().Log("No terminal reachable", "SendWhiteListToTerminals", "BOUtilities");
			// Setting p_evtStopped releases any thread waiting on it at once; a null event is
			// skipped rather than dereferenced.
			if (p_evtStopped != null)
				p_evtStopped.Set();
			// -1 lies outside the EDTMErrors values, so it cannot be mistaken for one of those
			// codes.
			return -1;
		}
	}
}
