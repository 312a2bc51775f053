/*
 * Reads and updates administration records (roles, modules, languages, privileges, login details
 * and account settings) in SQL Server through connections from DBConn.GetInstance().GetConnection,
 * keyed "AdminDBSQL" except ExecuteQuery and the parameter-suffix updates in SaveCompanyDetails,
 * which use "CompanyDBSQL". Each method reports through an int: 0 for success, SqlException.Number
 * for most SQL failures, and a fixed negative code for other failures. Data goes back through ref
 * parameters as a string, an int, a filled DataSet or a still-open SqlDataReader that the caller
 * must read and close. The current account, user and operator come from Globals. Every method logs
 * its errors through Logger.GetInstance().
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	//		Control :	DBUTILITIES
	//		Objective:	To communicate with database and save/return records.
	//		Date	 :	26/02/04
	//		Version  :	1.0
	
	/// <summary>
	/// Summary description for DBUtilities.
	/// </summary>

	public partial class DBUtilities
	{
	#region Global Variables

		DataColumn m_dCol;
		long	   m_dColIndex = 0;
		SqlCommand m_commandSQL = new SqlCommand();
		/// <summary>
		/// Read once per instance, as a field initializer, through RegistryHandler.ReadValueLM with
		/// the value name AdminDBCatalog under the given key path. The doubled backslashes are C#
		/// escapes, so the path holds single backslashes.
		/// </summary>
		string	   m_strAdminDBCatalog = RegistryHandler.ReadValueLM("AdminDBCatalog", "SOFTWARE\\QUARIREX\\TISOffice\\Common");

	#endregion 

		//		Function :	GetRole
		//		Parameter:	1. RoleCode(string)[in] 
		//					2. Role     (string)[return]
		//		Objective:	To get corresponding
		//					description for roleCode.
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-301	= Update failed
		//				:	Any other SQL Error
		public int GetRole(string strRoleCode, ref string strRole)
		{
			Logger.GetInstance().Log("Enter Function","GetRole","DBUtilities.cs");

			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strQry="SELECT KF_ROLE_DESC FROM KT_ROLES WHERE KF_ROLE_CODE = @RoleCode";	
				Logger.GetInstance().Log("Query : " + strQry,"GetRole","DBUtilities.cs");

				SqlDataAdapter sqlData = new SqlDataAdapter(strQry, connAdmin);
				// A null role code is sent as an empty string, so the query still runs instead of
				// failing on a missing parameter value.
				sqlData.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode ?? string.Empty));
				DataSet dataSet = new DataSet();
				// If the connection is closed, Fill opens it for the query and closes it again
				// afterwards, so this method does not depend on the connection's state.
				sqlData.Fill(dataSet,"KT_ROLES");

				// Takes the first column of the first row. An empty result makes Rows[0] throw,
				// and the general catch reports that as -301. A NULL description becomes an empty
				// string through Convert.ToString.
				strRole=Convert.ToString(dataSet.Tables["KT_ROLES"].Rows[0][0]);

				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetRole","DBUtilities.cs");
				// The provider's error number is returned instead of -301, and it can have any
				// sign. Callers should treat every non-zero result as a failure.
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetRole","DBUtilities.cs");
				return -301;
			}
		}

		//		Function :	GetModuleList
		//		Objective:	To get corresponding
		//					module list for corresponding users
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-302	= Update failed
		//				:	Any other SQL Error
		public int GetModuleList(ref SqlDataReader dataReaderModuleList)
		{
			Logger.GetInstance().Log("Enter Function","GetModuleList","DBUtilities.cs");

			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strQry="Select KF_MODULE_ID,KF_MODULE_NAME from KT_MODULE;";

				// ExecuteReader, unlike Fill, does not open the connection. If GetConnection hands
				// back a closed connection, the resulting exception ends in the general catch as
				// -302.
				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;

				// The reader goes back to the caller still open and tied to the connection, so the
				// caller must read and close it. On any failure the ref argument keeps whatever
				// value the caller passed in.
				dataReaderModuleList=cmdSelect.ExecuteReader();

				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetModuleList","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetModuleList","DBUtilities.cs");
				return -302;
			}

		}

		//		Function :	GetLanguageList
		//		Objective:	To get corresponding
		//					language list for corresponding users
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-303	= Update failed
		//				:	Any other SQL Error
		public int GetLanguageList(ref SqlDataReader dataReaderLanguage)
		{
			Logger.GetInstance().Log("Enter Function","GetLanguageList","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// Lists only languages that have a file path, ordered by description. The columns
				// come in this order: file code, description, language code.
				string strQry="SELECT KF_FILE_CODE,KF_LANG_DESC,KF_LANG_CODE FROM KT_LANGUAGE WHERE KF_FILE_PATH IS NOT NULL order by KF_LANG_DESC";
				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				dataReaderLanguage=cmdSelect.ExecuteReader();

				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetLanguageList","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetLanguageList","DBUtilities.cs");
				return -303;
			}

		}

		//		Function :	GetFileCodeList
		//		Objective:	To get corresponding
		//					FileCode list for corresponding users
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-304	= Update failed
		//				:	Any other SQL Error
		public int GetFileCodeList(ref SqlDataReader dataReaderFileCode)
		{
			Logger.GetInstance().Log("Enter Function","GetFileCodeList","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// Returns mapping rows whose language either has a NULL file path or has no
				// KT_LANGUAGE row at all. If one language code appears in more than one
				// KT_LANGUAGE row, the scalar subquery raises an SQL error, and its number is
				// returned.
				string strQry="Select KF_FILE_CODE,KF_LANG_CODE from KT_LANGCODE_MAPPING LM WHERE (SELECT KF_FILE_PATH FROM KT_LANGUAGE LN WHERE LN.KF_LANG_CODE=LM.KF_LANG_CODE) IS NULL OR NOT EXISTS (SELECT * FROM KT_LANGUAGE LN WHERE LN.KF_LANG_CODE=LM.KF_LANG_CODE)";

				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				dataReaderFileCode=cmdSelect.ExecuteReader();

				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetFileCodeList","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetFileCodeList","DBUtilities.cs");
				return -304;
			}
		}


		//		Function :	GetFileCodeList
		//		Objective:	To get corresponding
		//					FileCode list for corresponding users
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-304	= Update failed
		//				:	Any other SQL Error
		public int GetFileCodeList(string strLangCode, ref SqlDataReader dataReaderFileCode)
		{
			Logger.GetInstance().Log("Enter Function","GetFileCodeList","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// Both sides are trimmed and upper-cased, so a stored code "DE" matches an
				// argument of " de ".
				string strQry="Select KF_FILE_CODE,KF_LANG_CODE from KT_LANGUAGE WHERE UPPER(LTRIM(RTRIM(KF_LANG_CODE)))=UPPER(LTRIM(RTRIM(@LangCode)))";


				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				// A null language code is sent as an empty string, which after trimming matches
				// only codes stored as blank.
				cmdSelect.Parameters.Add(new SqlParameter("@LangCode", strLangCode ?? string.Empty));
				dataReaderFileCode=cmdSelect.ExecuteReader();

				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetFileCodeList","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetFileCodeList","DBUtilities.cs");
				return -304;
			}
		}

		//		Function :	GetPrivileges
		//		Parameter:	1. RoleId            (string)[in] 
		//					2. ModuleId          (string)[in] 
		//					3. dataReaderPrivlges(SqlDataRd)[return]
		//		Objective:	To get corresponding privilges 
		//					for moduleId and roleId
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-305	= Update failed
		//				:	Any other SQL Error
		public int GetPrivileges(string strRoleId,string strModuleId,
									ref SqlDataReader dataReaderPrivileges)
		{
			Logger.GetInstance().Log("Enter Function","GetPrivileges","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// Joins features to subfeatures and to the role's privilege rows, keeping only
				// privileges flagged KF_ALL = 'T'. The result has one row per granted subfeature,
				// with its parent feature's code, name and key repeated on each row.
				string strQry="Select a.KF_FEATURE_CODE,a.KF_FEATURE_NAME,a.KF_FEATURE_KEY,b.KF_SUBFEATURE_CODE,b.KF_SUBFEATURE_NAME,b.KF_SUBFEATURE_KEY"+
							  " from KT_MODULE_FEATURES a, KT_MODULE_SUBFEATURES b, KT_ROLE_PRIVS c"+
							  " where b.KF_FEATURE_CODE = a.KF_FEATURE_CODE AND c.KF_SUBFEATURE_CODE = b.KF_SUBFEATURE_CODE"+
							  " and c.KF_ALL = 'T' and a.KF_FEATURE_CODE = c.KF_FEATURE_CODE"+
							  " and c.KF_MODULE_ID=@ModuleId" + " " +" and c.KF_ROLE_CODE = @RoleId;";
				
				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				// SqlClient binds these parameters by name, so the order of the Add calls need not
				// follow the placeholders or the method's argument order.
				cmdSelect.Parameters.Add(new SqlParameter("@ModuleId", strModuleId ?? string.Empty));
				cmdSelect.Parameters.Add(new SqlParameter("@RoleId", strRoleId ?? string.Empty));

				dataReaderPrivileges = cmdSelect.ExecuteReader();
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetPrivileges","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetPrivileges","DBUtilities.cs");
				return -305;
			}
		}

		//		Function :	SaveUserLanguage
        //		Parameter:	1. voUser(VoUser)[in] 
		//		Objective:	To save corresponding
		//					language for user in the database.
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-306	= LanguageKey or LevelCode not found
		//				:	-307	= Update failed
		//				:	Any other SQL Error
		public int SaveUserLanguage(VO.VOUser voUser)
		{
			Logger.GetInstance().Log("Enter Function","SaveUserLanguage","DBUtilities.cs");
			SqlDataReader dataReader = null;

			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strQry="Select KF_LANG_CODE from KT_LANGUAGE where KF_FILE_CODE = @FileCode; "; 

				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				// The user's LanguageCode is matched against KF_FILE_CODE, and the language code
				// to store is read from the matching row.
				cmdSelect.Parameters.Add(new SqlParameter("@FileCode", voUser.LanguageCode));
				dataReader = cmdSelect.ExecuteReader();
				int iFieldCount = dataReader.FieldCount;
				string[] strResultString = new string[iFieldCount];
				string langCode = null;

				// No matching language means no update is attempted. The reader is closed here
				// because the return skips the rest of the try block.
				if (!dataReader.HasRows)
				{
					dataReader.Close();
					return -306;
				}
				// strResultString has one slot per column, which is one for this query. If several
				// rows match, langCode ends up holding the first column of the last row read.
				while (dataReader.Read()) 
				{
					for (int i = 0; i < iFieldCount ; i++)
					{
						strResultString[i] = dataReader[i].ToString();
						langCode=strResultString[0];
					}
				}
				// The reader must be closed before the update. The next command comes from the
				// same connection, and without multiple active result sets a connection cannot run
				// a second command while a reader on it is open.
				dataReader.Close();	

				// Only the date is stored. It is formatted day first, and SQL Server's CONVERT
				// style 103 reads it as day/month/year, so the time of day is dropped.
				strQry = "Update KT_LOGIN_DETAILS Set KF_LANG_CODE = @LangCode" + 
								 ",KF_UPDATE_USER = @UserCode" + 
								 ", KF_UPDATE_DATE = convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") +
								 "',103) where KF_OPER_CODE = @OperCode;" ;
								
				cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				// A NULL language code in the looked-up row arrives here as an empty string,
				// because DBNull's ToString returns one.
				cmdSelect.Parameters.Add(new SqlParameter("@LangCode", langCode ?? string.Empty));
				cmdSelect.Parameters.Add(new SqlParameter("@UserCode", Globals.UserCode));
				cmdSelect.Parameters.Add(new SqlParameter("@OperCode", Globals.OperCode ?? string.Empty));
				// The affected-row count is not checked, so an OperCode that matches no login row
				// still returns 0.
				cmdSelect.ExecuteNonQuery();

				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"SaveUserLanguage","DBUtilities.cs");
				if (dataReader != null)
					dataReader.Close();
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"SaveUserLanguage","DBUtilities.cs");
				if (dataReader != null)
					dataReader.Close();
				// The finally block closes the reader again after every return path. Calling Close
				// on a reader that is already closed has no further effect.
				return -307;
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
			}
		}
		
		//		Function :	VerifyOldPassword
        //		Parameter:	1. strOldPassword(string)[out] 
		//		Objective:	To get the stored password for verifying the old password
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-308	= Password doesn't match
		//				:	Any other SQL Error
        public int VerifyOldPassword(ref string strOldPassword)
		{
			Logger.GetInstance().Log("Enter Function","VerifyOldPassword","DBUtilities.cs");
			SqlDataReader dataReader = null;
			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// This only fetches the stored password for the current account and user. Any
				// comparison with what the user typed happens in the caller.
				string strQry="Select KF_PASSWORD from KT_LOGIN_DETAILS where KF_ACCOUNT_ID=@AccountId and KF_USER_CODE = @UserCode; "; 

				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				cmdSelect.Parameters.Add(new SqlParameter("@AccountId", Globals.AccountId ?? string.Empty));
				cmdSelect.Parameters.Add(new SqlParameter("@UserCode", Globals.UserCode));
				dataReader = cmdSelect.ExecuteReader();
				int iFieldCount = dataReader.FieldCount;
				string[] strResultString = new string[iFieldCount];
				// A missing login row gives -308. The same code is used for non-SQL failures, so
				// callers cannot tell the two apart.
				if (!dataReader.HasRows)
				{
					dataReader.Close();
					return -308;
				}
				// If several rows match, the value from the last row read is the one handed back.
				while (dataReader.Read()) 
				{
					for (int i = 0; i < iFieldCount ; i++)
					{
						strResultString[i] = dataReader[i].ToString();
						strOldPassword=strResultString[0];
					}
				}
				dataReader.Close();	
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"VerifyOldPassword","DBUtilities.cs");
				if (dataReader != null)
					dataReader.Close();
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"VerifyOldPassword","DBUtilities.cs");
				if (dataReader != null)
					dataReader.Close();
				return -308;
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
			}
		}

		//		Function :	GetStorageMonth
        //		Parameter:	1. nStorageMonth(int)[out] 
		//		Objective:	To get the number of storage months
		//					of the current account
		//		Return Value  : 0       = Success
		//				:	-308	= Account not found or read failed
		//				:	Any other SQL Error
        public int GetStorageMonth(ref int nStorageMonth)
		{
			Logger.GetInstance().Log("Enter Function","GetStorageMonth","DBUtilities.cs");
			SqlDataReader dataReader = null;
			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// Reads the account's storage-month count for Globals.AccountId.
				string strQry="Select KF_NO_STORAGE_MONTHS from KT_ACCOUNT where KF_ACCOUNT_ID = @AccountId; "; 

				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				cmdSelect.Parameters.Add(new SqlParameter("@AccountId", Globals.AccountId ?? string.Empty));
				dataReader = cmdSelect.ExecuteReader();
				int iFieldCount = dataReader.FieldCount;
				string[] strResultString = new string[iFieldCount];
				if (!dataReader.HasRows)
				{
					dataReader.Close();
					return -308;
				}
				while (dataReader.Read()) 
				{
					for (int i = 0; i < iFieldCount ; i++)
					{
						strResultString[i] = dataReader[i].ToString();
						// The value goes through text before conversion: a stored 12 becomes "12"
						// and then 12. A NULL becomes "", which Convert.ToInt32 rejects with a
						// FormatException, reported as -308.
						nStorageMonth=Convert.ToInt32(strResultString[0]);
					}
				}
				dataReader.Close();	
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetStorageMonth","DBUtilities.cs");
				if (dataReader != null)
					dataReader.Close();
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetStorageMonth","DBUtilities.cs");
				if (dataReader != null)
					dataReader.Close();
				return -308;
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
			}
		}

		//		Function :	SaveNewPassword
        //		Parameter:	1.voUser(VoUser)[in] 
		//		Objective:	To update new password with database 
		//		Date	 :	25/MAR/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-309	= Update failed in Saving new password
		//				:	Any other SQL Error
        public int SaveNewPassword(VO.VOUser voUser)
		{
			Logger.GetInstance().Log("Enter Function","SaveNewPassword","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin =DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strQry;
				// KF_UPDATE_DATE and KF_PASSWORD_FROM both receive today's date with no time,
				// written day first and read with CONVERT style 103.
				strQry = "Update KT_LOGIN_DETAILS Set KF_PASSWORD = @Password" + 
								 ",KF_UPDATE_USER = @UserCode" + 
								 ", KF_UPDATE_DATE = convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") +
								 "',103),KF_PASSWORD_FROM = convert(datetime,'" + 
								 DateTime.Now.ToString("dd/MM/yyyy") + "',103) where KF_OPER_CODE = @OperCode;" ;

				SqlCommand cmdSelect = connAdmin.CreateCommand() ;
				cmdSelect.CommandText = strQry ;
				cmdSelect.Parameters.Add(new SqlParameter("@Password", voUser.Password));
				cmdSelect.Parameters.Add(new SqlParameter("@UserCode", Globals.UserCode));
				cmdSelect.Parameters.Add(new SqlParameter("@OperCode", Globals.OperCode ?? string.Empty));
				// Returns 0 whether or not any row matched OperCode.
				cmdSelect.ExecuteNonQuery();
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"SaveNewPassword","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"SaveNewPassword","DBUtilities.cs");
				return -309;
			}
		}

		//		Function :	ExecuteQuery
        //		Parameter:	1.strQuery(string)[in] 
		//		Objective:	To Execute Queries In Company DB.
		//		Date	 :	13/12/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-309	= Update failed 
        public int ExecuteQuery(string strQuery)
		{
			Logger.GetInstance().Log("Enter Function","ExecuteQuery","DBUtilities.cs");
			try
			{
				SqlConnection connCompany = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				SqlCommand cmdExecute = connCompany.CreateCommand() ;
				// The caller's text runs exactly as given against the "CompanyDBSQL" connection,
				// with no parameters. Any values in it must already be formatted and quoted by the
				// caller.
				cmdExecute.CommandText = strQuery ;
				cmdExecute.ExecuteNonQuery();
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"ExecuteQuery","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"ExecuteQuery","DBUtilities.cs");
				// SaveNewPassword and ExecuteAdminQuery return the same -309, so the code alone
				// does not show which operation failed.
				return -309;
			}
		}
		//		Function :	ExecuteAdminQuery
        //		Parameter:	1.strQuery(string)[in] 
		//		Objective:	To Execute Queries In Admin DB.
		//		Date	 :	13/12/04
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-309	= Update failed 
        public int ExecuteAdminQuery(string strQuery)
		{
			Logger.GetInstance().Log("Enter Function","ExecuteAdminQuery","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				SqlCommand cmdExecute = connAdmin.CreateCommand() ;
				// Same as ExecuteQuery, except that the text runs on the "AdminDBSQL" connection.
				cmdExecute.CommandText = strQuery ;
				cmdExecute.ExecuteNonQuery();
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"ExecuteAdminQuery","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"ExecuteAdminQuery","DBUtilities.cs");
				return -309;
			}
		}

		//		Function :	GetCompanyDetails
        //		Parameter:	1. dataSetCompanyDetails(DataSet)[in/out] 
		//		Objective:	To Get Company Details.
		//		Date	 :	05/Jan/05
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-310	= Update failed 
        public int GetCompanyDetails(ref DataSet dataSetCompanyDetails)
		{
			Logger.GetInstance().Log("Enter Function","GetCompanyDetails","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strQry;
				// Returns every account column plus an extra KF_DELETE_EXPIRED_DATA column taken
				// from the GCRunTime setting in TISOffice.dbo.KT_PARAM_SETTINGS. If that setting
				// is missing the column is NULL. If more than one row matches, the subquery raises
				// an SQL error.
				strQry = "SELECT *,(SELECT KF_PARAM_VALUE FROM TISOffice.dbo.KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = '1' AND KF_PARAM_NAME = 'GCRunTime') KF_DELETE_EXPIRED_DATA FROM KT_ACCOUNT where KF_ACCOUNT_ID = @AccountId ";
				SqlDataAdapter sqlData = new SqlDataAdapter(strQry, connAdmin);
				sqlData.SelectCommand.Parameters.Add(new SqlParameter("@AccountId", Globals.AccountId ?? string.Empty));
				// Fill adds rows to a KT_ACCOUNT table already in the caller's DataSet instead of
				// replacing it, so a reused DataSet should be cleared first. A null DataSet makes
				// Fill throw, which is reported as -310.
				sqlData.Fill(dataSetCompanyDetails,"KT_ACCOUNT");
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"GetCompanyDetails","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"GetCompanyDetails","DBUtilities.cs");
				return -310;
			}
		}
		//		Function :	SaveCompanyDetails
        //		Parameter:	1. voCompany(VoCompany)[in] 
		//		Objective:	To Save Company Details.
		//		Date	 :	05/Jan/05
		//		Version  :	1.0
		//		Return Value  : 0       = Success
		//				:	-311	= Update failed 
        public int SaveCompanyDetails(VO.VOCompany voCompany)
		{
			Logger.GetInstance().Log("Enter Function","SaveCompanyDetails","DBUtilities.cs");
			try
			{
				SqlConnection connAdmin = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strQry;
				strQry = "Select * from KT_ACCOUNT where KF_ACCOUNT_ID = @AccountId";
				SqlDataAdapter sqlData = new SqlDataAdapter(strQry, connAdmin);
				sqlData.SelectCommand.Parameters.Add(new SqlParameter("@AccountId", Globals.AccountId ?? string.Empty));
				DataSet dataSet = new DataSet();
				sqlData.Fill(dataSet, "KT_ACCOUNT");							
				// The stored update stamp goes through the current culture's default text form and
				// back. Fractional seconds are lost on the way, so dt holds the stamp only to the
				// second. A missing account row or a NULL stamp throws here and is reported as
				// -311.
				string DateTime = dataSet.Tables["KT_ACCOUNT"].Rows[0]["KF_UPDATE_DATE"].ToString();
				DateTime dt = Convert.ToDateTime(DateTime);
				
				// This is an optimistic check. If the stamp the caller loaded differs from the
				// stored one, nothing is written. The caller gets -311, the same code as any other
				// non-SQL failure.
				if(voCompany.dtDate.CompareTo(dt) != 0)
					return -311;				
				string strChangeDaylight = null;
				// KF_ADJUST_CLOCK stores the daylight-saving flag as "Y" or "N".
				if(voCompany.DaylightChange)
					strChangeDaylight = "Y";
				else 
					strChangeDaylight = "N";
				// KF_UPDATE_DATE is set to the current time. Saving again requires the caller to
				// reload the new stamp into dtDate, or the check above will reject the save.
				strQry = "Update KT_ACCOUNT Set KF_COMPANY_CODE = @CompanyCode,KF_ACCOUNT_DESC = @CompanyDescription,KF_ADDRESS_LINE1 = @Address1,KF_ADDRESS_LINE2 = @Address2 ,KF_POST_CODE = @Postalcode,KF_CITY = @City,KF_EMAIL_ID = @EMail,KF_PHONE_NO = @Telephone ,KF_FAX_NO = @FAX,KF_CONTACT = @Contact ,KF_REMIND_AFTER=@RemindAfter ,KF_NO_STORAGE_MONTHS = @StorageMonths,KF_COUNTRY_CODE = @CountryCode,KF_TIMEZONE = @TimeZone , KF_TIMEZONE_OFFSET = @TimeZoneOffset,KF_ADJUST_CLOCK = @AdjustClock,KF_VU_IFSDAYS =@IFSVUFile,KF_DC_IFSDAYS = @IFSDCFile,KF_SV_IFSDAYS = @IFSSVFile,KF_VU_ARCHIVEMONTHS = @ArchiveVUFile,KF_DC_ARCHIVEMONTHS = @ArchiveDCFile,KF_UPDATE_USER = @UserCode , KF_UPDATE_DATE = @UpdateDate, KF_SITE_CODE = @SiteCode where KF_ACCOUNT_ID = @AccountId";

				SqlCommand cmdUpdate = connAdmin.CreateCommand();
				cmdUpdate.CommandText = strQry;
				cmdUpdate.Parameters.Add(new SqlParameter("@CompanyCode",voCompany.CompanyCode));
				cmdUpdate.Parameters.Add(new SqlParameter("@CompanyDescription",voCompany.CompanyDescription));
				cmdUpdate.Parameters.Add(new SqlParameter("@Address1",voCompany.Address1));
				cmdUpdate.Parameters.Add(new SqlParameter("@Address2",voCompany.Address2));
				cmdUpdate.Parameters.Add(new SqlParameter("@Postalcode",voCompany.Postalcode));
				cmdUpdate.Parameters.Add(new SqlParameter("@City",voCompany.City));
				cmdUpdate.Parameters.Add(new SqlParameter("@EMail",voCompany.EMail));
				cmdUpdate.Parameters.Add(new SqlParameter("@Telephone",voCompany.Telephone));
				cmdUpdate.Parameters.Add(new SqlParameter("@FAX",voCompany.FAX));
				cmdUpdate.Parameters.Add(new SqlParameter("@Contact",voCompany.Contact));
				cmdUpdate.Parameters.Add(new SqlParameter("@RemindAfter",voCompany.RemindAfter));
				cmdUpdate.Parameters.Add(new SqlParameter("@StorageMonths",voCompany.StorageMonths));
				cmdUpdate.Parameters.Add(new SqlParameter("@CountryCode",voCompany.CountryCode));
				cmdUpdate.Parameters.Add(new SqlParameter("@TimeZone",voCompany.TimeZone));
				cmdUpdate.Parameters.Add(new SqlParameter("@TimeZoneOffset",voCompany.TimeZoneOffset));
				cmdUpdate.Parameters.Add(new SqlParameter("@AdjustClock",strChangeDaylight));
				cmdUpdate.Parameters.Add(new SqlParameter("@IFSVUFile",voCompany.IFSVUFile));
				cmdUpdate.Parameters.Add(new SqlParameter("@IFSDCFile",voCompany.IFSDCFile));
				cmdUpdate.Parameters.Add(new SqlParameter("@IFSSVFile",voCompany.IFSSVFile));
				cmdUpdate.Parameters.Add(new SqlParameter("@ArchiveVUFile",voCompany.ArchiveVUFile));
				cmdUpdate.Parameters.Add(new SqlParameter("@ArchiveDCFile",voCompany.ArchiveDCFile));
				cmdUpdate.Parameters.Add(new SqlParameter("@UserCode",Globals.UserCode));
				// The type is fully qualified because the local string named DateTime hides the
				// System.DateTime type inside this method.
				cmdUpdate.Parameters.Add(new SqlParameter("@UpdateDate",System.DateTime.Now));
				cmdUpdate.Parameters.Add(new SqlParameter("@AccountId",Globals.AccountId));
				cmdUpdate.Parameters.Add(new SqlParameter("@SiteCode",voCompany.DefSiteCode));
				int iRecordUpdation = cmdUpdate.ExecuteNonQuery();
				// ExecuteNonQuery returns the affected-row count, zero included, so the following
				// updates run unless it reports -1, which the provider returns when no count is
				// available.
				if(iRecordUpdation >= 0)
				{	
					// From here on the variable connAdmin holds the company connection. The suffix
					// settings live in that database's KT_PARAM_SETTINGS.
					connAdmin = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

					// The three suffix settings take FileExtnDC for "dcCmbFileSfx", FileExtnVU for
					// "vuCmbFileSfx" and FileExtn for "svCmbFileSfx", in that order. Each is sent
					// as a separate statement.
					strQry = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE = @ParamValue where KF_PARAM_NAME = 'dcCmbFileSfx'";
					cmdUpdate = connAdmin.CreateCommand();
					cmdUpdate.CommandText = strQry;
					cmdUpdate.Parameters.Add(new SqlParameter("@ParamValue",voCompany.FileExtnDC));
					iRecordUpdation = cmdUpdate.ExecuteNonQuery();
					if(iRecordUpdation >= 0)
					{
						strQry = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE = @ParamValue where KF_PARAM_NAME = 'vuCmbFileSfx'";
						cmdUpdate = connAdmin.CreateCommand();
						cmdUpdate.CommandText = strQry;
						cmdUpdate.Parameters.Add(new SqlParameter("@ParamValue",voCompany.FileExtnVU));
						iRecordUpdation = cmdUpdate.ExecuteNonQuery();
						if(iRecordUpdation >= 0)
						{
							strQry = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE = @ParamValue where KF_PARAM_NAME = 'svCmbFileSfx'";
							cmdUpdate = connAdmin.CreateCommand();
							cmdUpdate.CommandText = strQry;
							cmdUpdate.Parameters.Add(new SqlParameter("@ParamValue",voCompany.FileExtn));
							iRecordUpdation = cmdUpdate.ExecuteNonQuery();
						}
					}
				}
				// Returns 0 even when one of the updates matched no row.
				return 0;
			}
			catch (SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error : " + SQLExp.Message,"SaveCompanyDetails","DBUtilities.cs");
				return SQLExp.Number;
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"SaveCompanyDetails","DBUtilities.cs");
				return -311;
			}
		}
		//		Function :	CheckDBExists
        //		Parameter:	DBName
		//		Objective:	To check whether DB already exist or not
		//		Date	 :	11/05/05
		//		Version  :	1.0
		//		Return Value  : 0		= DB does not exist
		//				:	1		= DB exist
		//				:	-152	= DB Check error
        public int CheckDBExists(string DBName,string CompanyID)
		{
			// Answers whether some other account, one whose id differs from CompanyID, already
			// uses DBName. Unlike most methods here, it returns 1 or 0 and maps SQL failures to
			// -152.
			try
			{
				// Creating dataset
				DataSet dataSet = new DataSet();
				// Get the connection
				SqlConnection connAdmin = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// Cleanup the DataSet.
				dataSet.Clear();
				// Creating query to check for the DB

				string strQry = "SELECT KF_DB_NAME as DBName from KT_ACCOUNT where kf_account_id<>@CompanyId and KF_DB_NAME=@DBName"; 
				// Log the query
				Logger.GetInstance().Log("Query = " + strQry,"CheckDBExists","DBUtilities");
				SqlCommand cmdSelect = new SqlCommand(strQry,connAdmin);
				cmdSelect.Parameters.Add(new SqlParameter("@CompanyId", CompanyID ?? string.Empty));
				cmdSelect.Parameters.Add(new SqlParameter("@DBName", DBName ?? string.Empty));
				// ExecuteScalar gives the first column of the first row, or null when nothing
				// matches. Convert.ToString turns that null into an empty string.
				String strDBName = Convert.ToString(cmdSelect.ExecuteScalar());
				// Both names are trimmed and lowered with the invariant culture. For example, an
				// argument of "abc " finds the stored "abc", because SQL Server ignores trailing
				// spaces in =, and then compares equal here, so the result is 1. A null DBName
				// throws at Trim and is reported as -152.
				if(strDBName.Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture) == DBName.Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture)) return 1;
				return 0;
			}
			catch(SqlException oSqlExp)
			{
				Logger.GetInstance().Log("Error : " + oSqlExp.Message,"CheckDBExists","DBUtilities");
				// The SQL error number is not passed through here. Every failure becomes -152.
				return -152;		
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"CheckDBExists","DBUtilities");
				return -152;		
			}
			
		}


		//		Function :	CheckDBCreated
        //		Parameter:	DBName
		//		Objective:	To check whether DB already exist or not
		//		Date	 :	11/05/05
		//		Version  :	1.0
		//		Return Value  : 0		= DB does not exist
		//				:	1		= DB exist
		//				:	-152	= DB Check error
        public int CheckDBCreated(string DBName)
		{
			try
			{
				// Creating dataset
				DataSet dataSet = new DataSet();
				// Get the connection
				SqlConnection connAdmin = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// Cleanup the DataSet.
				dataSet.Clear();
				// Creating query to check for the DB
				string strQry = "SELECT name as DBName from master.dbo.sysdatabases where name=@DBName"; 
				// Log the query
				Logger.GetInstance().Log("Query = " + strQry,"CheckDBExists","DBUtilities");
				SqlDataAdapter sqlData = new SqlDataAdapter(strQry, connAdmin);
				// A null DBName is sent as an empty name. That finds no row, so the method returns
				// 0 before Trim is reached.
				sqlData.SelectCommand.Parameters.Add(new SqlParameter("@DBName", DBName ?? string.Empty));
				// Without a table name, Fill creates the result table as the first table in the
				// set, which is why Tables[0] is read next.
				sqlData.Fill(dataSet);
				if(dataSet.Tables[0].Rows.Count > 0)
				{
					// The returned name and the argument are compared after trimming and lowering
					// with the invariant culture, the same way as in CheckDBExists.
					if(dataSet.Tables[0].Rows[0][0].ToString().Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture) == DBName.Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture)) return 1;
					return 0;
				}
				return 0;
			}
			catch(SqlException oSqlExp)
			{
				Logger.GetInstance().Log("Error : " + oSqlExp.Message,"CheckDBCreated","DBUtilities");
				return -152;		
			}
			catch(Exception oExp)
			{
				Logger.GetInstance().Log("Error : " + oExp.Message,"CheckDBCreated","DBUtilities");
				return -152;		
			}
			
		}
	}
}
