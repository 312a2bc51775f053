/*
 * Handles login, logoff and session bookkeeping against SQL Server, and loads account, module,
 * version, parameter and connected-user data. ValidateLogin runs a chain of queries on one
 * connection: company, user, description, active window, then password. It fills the caller's
 * VOUser and Globals.UserCategory, and finally writes a login audit row. The other methods each
 * run one statement and either fill a caller-supplied DataSet or update a table. Every method gets
 * its connection from the DBConn singleton, keyed by "AdminDBSQL" or "CompanyDBSQL" with
 * "SQLFlag". Exceptions are logged through Logger and returned as integer status codes rather than
 * rethrown.
 */
#region USING DIRECTIVES

using System;
using System.Net;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// DBLogin Class responsible for validating the User for required permissions 
	/// </summary>
	public class DBLogin
	{	
	
		#region VARIABLES

		/// <summary>
		/// Shared by every query step of ValidateLogin, each step assigning a new reader to it. The
		/// finally block closes whichever reader is still open, so an early return from any step
		/// leaves no reader open.
		/// </summary>
		private SqlDataReader m_objSqlDataReader;
	

		#endregion VARIABLES

		#region METHODS

		/// <summary>
		/// Method to validate the login user, get the user details to start the application
		/// </summary>
		/// <param name="voUser"></param>
		/// <returns> INVALID_COMPANY if company is invalid
		///  INVALID_USER if user is invalid
		///  LOGIN_FAILURE if authentication to login failed
		///  MSG_VALID if authentication to login is successful
		///  SYSTEM_ERROR for unhandled exceptions
		/// </returns>
		public int ValidateLogin(ref VOUser voUser)
		{
			SqlConnection objSqlConnection = null;
			SqlCommand objSqlCommand = null;
			int intReturn = 0 ;

			try
			{
                // Only readers and commands are released in this method; the connection from
                // DBConn is not closed here.
                objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 
              
				// Step one checks the company. Both sides are trimmed and uppercased: the column
				// in SQL, the parameter with Trim().ToUpper(InvariantCulture). A stored " abc "
				// therefore matches an input of "Abc ". No row returns INVALID_COMPANY.
				string strSelect = "SELECT 1 FROM KT_ACCOUNT WHERE upper(ltrim(rtrim(KF_COMPANY_CODE)))= @CompanyCode";

				objSqlCommand = objSqlConnection.CreateCommand();
				objSqlCommand.CommandText = strSelect;

				// A null CompanyCode throws here, and the catch turns it into DEFAULT_LOGIN_ERROR.
				objSqlCommand.Parameters.Add(new SqlParameter("@CompanyCode",voUser.CompanyCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 

				m_objSqlDataReader = objSqlCommand.ExecuteReader();
				
							
				if (m_objSqlDataReader.Read()==false)
				{
					return (int)VALIDATION.INVALID_COMPANY;
				}

				// Each reader must be closed before the next ExecuteReader on the same connection,
				// because SqlConnection allows only one open reader unless multiple active result
				// sets are enabled.
				m_objSqlDataReader.Close();
				objSqlCommand.Dispose();	

				
				// Step two checks that the user code exists under that company, joining login rows
				// to accounts on KF_ACCOUNT_ID. It uses the same trim and uppercase rule for both
				// codes. No row returns INVALID_USER.
				strSelect="SELECT 1 FROM KT_LOGIN_DETAILS LD,KT_ACCOUNT A WHERE LD.KF_ACCOUNT_ID=A.KF_ACCOUNT_ID AND upper(ltrim(rtrim(A.KF_COMPANY_CODE)))= @CompanyCode AND upper(ltrim(rtrim(LD.KF_USER_CODE)))= @UserCode";

				
				objSqlCommand        = objSqlConnection.CreateCommand();
				objSqlCommand.Parameters.Add(new SqlParameter("@CompanyCode",voUser.CompanyCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				objSqlCommand.Parameters.Add(new SqlParameter("@UserCode",voUser.UserCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				objSqlCommand.CommandText = strSelect;
				m_objSqlDataReader   = objSqlCommand.ExecuteReader();
				
							
				if (m_objSqlDataReader.Read()==false)
				{
					return (int)VALIDATION.INVALID_USER;
				}

				m_objSqlDataReader.Close();
				objSqlCommand.Dispose();	
									
				// Step three uses the same filter as step two to read the account description into
				// voUser.AccountDesc. A null description leaves AccountDesc as it was.
				strSelect="SELECT A.KF_ACCOUNT_DESC FROM KT_LOGIN_DETAILS LD,KT_ACCOUNT A WHERE LD.KF_ACCOUNT_ID=A.KF_ACCOUNT_ID AND upper(ltrim(rtrim(A.KF_COMPANY_CODE)))= @CompanyCode AND upper(ltrim(rtrim(LD.KF_USER_CODE)))= @UserCode";

				
				objSqlCommand        = objSqlConnection.CreateCommand();
				objSqlCommand.CommandText = strSelect;
				objSqlCommand.Parameters.Add(new SqlParameter("@CompanyCode",voUser.CompanyCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				objSqlCommand.Parameters.Add(new SqlParameter("@UserCode",voUser.UserCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				m_objSqlDataReader   = objSqlCommand.ExecuteReader();


				if (m_objSqlDataReader.Read()) 
				{
					object str = m_objSqlDataReader["KF_ACCOUNT_DESC"];

					if (str != System.DBNull.Value)
					{
						voUser.AccountDesc = Convert.ToString(str);
					}
				}
				else
				{
					Logger.GetInstance().Log("No records found","ValidateLogin","DBLogin");
					// Returns the literal 4, the same value the password step returns when no row
					// matches.
					return 4;
				}

				
				m_objSqlDataReader.Close();
				objSqlCommand.Dispose();	

				// Step four requires status 'A' and today to fall within the active window.
				// CONVERT(char(10), x, 101) and back to datetime drops the time of day, so the
				// comparison is by calendar day only. A KF_ACTIVE_FROM later today still passes,
				// and a null KF_ACTIVE_TO means the window has no end. KT_LANGUAGE has no join
				// condition, so each match repeats once per language row; DISTINCT reduces these
				// to a single 1. If KT_LANGUAGE is empty, no row comes back.
				strSelect="SELECT DISTINCT 1 FROM KT_LOGIN_DETAILS LD ,KT_ACCOUNT A,KT_LANGUAGE B WHERE LD.KF_ACCOUNT_ID=A.KF_ACCOUNT_ID AND UPPER(LTRIM(RTRIM(A.KF_COMPANY_CODE)))= @CompanyCode AND (UPPER(LTRIM(RTRIM(LD.KF_USER_CODE)))) = @UserCode AND (UPPER(LTRIM(RTRIM(LD.KF_OPER_STATUS))) = 'A') AND (CONVERT(datetime, CONVERT(char(10), LD.KF_ACTIVE_FROM,101), 101) <= CONVERT(datetime, CONVERT(char(10), GETDATE(), 101), 101)) AND ((LD.KF_ACTIVE_TO IS NULL) OR (CONVERT(datetime, CONVERT(char(10), LD.KF_ACTIVE_TO, 101), 101) >= CONVERT(datetime, CONVERT(char(10), GETDATE(), 101), 101)))";
				
				objSqlCommand        = objSqlConnection.CreateCommand();
				objSqlCommand.Parameters.Add(new SqlParameter("@CompanyCode",voUser.CompanyCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				objSqlCommand.Parameters.Add(new SqlParameter("@UserCode",voUser.UserCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				objSqlCommand.CommandText = strSelect;
				m_objSqlDataReader   = objSqlCommand.ExecuteReader();

				if (m_objSqlDataReader.Read()==false)
				{
					// Returns 3 when the user is not active, outside the date window, or no row
					// came back.
					return 3;
				}

				m_objSqlDataReader.Close();
				objSqlCommand.Dispose();	


				// Step five matches the password as given, without trimming or case change in
				// code; whether case matters depends on the column's collation. This step checks
				// status 'A' again but not the date window.
				strSelect="SELECT LD.KF_OPER_CODE AS KF_OPER_CODE,LD.KF_ACCOUNT_ID AS KF_ACCOUNT_ID,LD.KF_ROLE_CODE AS KF_ROLE_CODE, LD.KF_LANG_CODE AS KF_LANG_CODE,LD.KF_USER_NAME, LD.KF_USER_CATEGORY FROM KT_LOGIN_DETAILS LD,KT_ACCOUNT A WHERE LD.KF_ACCOUNT_ID=A.KF_ACCOUNT_ID AND upper(ltrim(rtrim(A.KF_COMPANY_CODE)))= @CompanyCode AND upper(ltrim(rtrim(LD.KF_USER_CODE)))= @UserCode AND LD.KF_PASSWORD = @Password AND upper(ltrim(rtrim(LD.KF_OPER_STATUS)))='A'";

				objSqlCommand        = objSqlConnection.CreateCommand();
				objSqlCommand.Parameters.Add(new SqlParameter("@CompanyCode",voUser.CompanyCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				objSqlCommand.Parameters.Add(new SqlParameter("@UserCode",voUser.UserCode.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))); 
				objSqlCommand.Parameters.Add(new SqlParameter("@Password",voUser.Password)); 
				objSqlCommand.CommandText = strSelect;
				m_objSqlDataReader   = objSqlCommand.ExecuteReader();
		
				if (m_objSqlDataReader.Read()) 
				{
					// Required columns are checked in order, and a null one logs and returns at
					// once. Fields assigned earlier stay set on voUser, so a failed login can
					// leave it partly filled.
					object str = m_objSqlDataReader["KF_OPER_CODE"];

					if (str != System.DBNull.Value)
					{
						voUser.OperCode = Convert.ToString(str);
					}
					else
					{
						Logger.GetInstance().Log("Operator code is null","ValidateLogin","DBLogin");
						return (int)SYSPARAMETERS.DEFAULT_OPER_CODE_NULL;
					}

					str= m_objSqlDataReader["KF_USER_NAME"];

					if (str != System.DBNull.Value)
					{
						voUser.UserName = Convert.ToString(str);
					}
					else
					{
						Logger.GetInstance().Log("User Name is null","ValidateLogin","DBLogin");
						// A null user name returns the same code as a null operator code.
						return (int)SYSPARAMETERS.DEFAULT_OPER_CODE_NULL;
					}

					str = m_objSqlDataReader["KF_ACCOUNT_ID"];

					if (str != System.DBNull.Value)
					{
						voUser.AccountId = Convert.ToString(str);
					}
					else
					{
						Logger.GetInstance().Log("Account id is null","ValidateLogin","DBLogin");
						return (int)SYSPARAMETERS.DEFAULT_ACCOUNT_ID_NULL;
					}
																							

					str = m_objSqlDataReader["KF_ROLE_CODE"];

					if (str != System.DBNull.Value)
					{
						voUser.RoleCode = Convert.ToString(str);
					}
					else
					{
						Logger.GetInstance().Log("Role code is null","ValidateLogin","DBLogin");
						return (int)SYSPARAMETERS.DEFAULT_ROLE_CODE_NULL;
					}

					str = m_objSqlDataReader["KF_LANG_CODE"];

					// A null language code does not fail the login; it falls back to "ENG", which
					// then drives the culture lookup below.
					if (str != System.DBNull.Value)
					{
						voUser.LanguageCode = Convert.ToString(str);
					}
					else
					{
						voUser.LanguageCode = "ENG";
						Logger.GetInstance().Log("Lang code is null","ValidateLogin","DBLogin");
					}

					
					
					// The user category goes to the static Globals rather than to voUser, so it
					// persists beyond this call. A null becomes an empty string.
					str = m_objSqlDataReader["KF_USER_CATEGORY"];

					if (str != System.DBNull.Value)
					{
						Globals.UserCategory = Convert.ToString(str);
					}
					else
					{
						Globals.UserCategory = "";
						Logger.GetInstance().Log("User Category is null","ValidateLogin","DBLogin");
					}

					

					m_objSqlDataReader.Close();
					objSqlCommand.Dispose();

					//Fetch the language file name using the lang code
					strSelect="SELECT KF_FILE_CODE FROM KT_LANGCODE_MAPPING WHERE upper(ltrim(rtrim(KF_LANG_CODE)))="+ "UPPER(ltrim(rtrim(@LangCode)))";
            
					// Both sides are trimmed and uppercased in SQL, so "eng" matches "ENG". If no
					// mapping row exists, voUser.Culture is not assigned. A null KF_FILE_CODE
					// gives "en-GB".
					objSqlCommand=objSqlConnection.CreateCommand();
			
					objSqlCommand.CommandText=strSelect;
					objSqlCommand.Parameters.Add(new SqlParameter("@LangCode",voUser.LanguageCode));
					m_objSqlDataReader=objSqlCommand.ExecuteReader();

					if (m_objSqlDataReader.Read()) 
					{
						str= m_objSqlDataReader["KF_FILE_CODE"];

						if (str != System.DBNull.Value)
						{
							voUser.Culture = Convert.ToString(str).Trim();
						}
						else
						{
							voUser.Culture = "en-GB";
							Logger.GetInstance().Log("Lang File code is null","ValidateLogin","DBLogin");
						}
					}
					

					m_objSqlDataReader.Close();
					objSqlCommand.Dispose();


					objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

					objSqlCommand = objSqlConnection.CreateCommand();
					// Inserts the audit row by position with no column list: 'System', 'Login',
					// the user code, server time, host name and an empty string. The result
					// depends on KT_AUDIT's column order. The user code is stored as typed, not
					// trimmed or uppercased like the query parameters.
					objSqlCommand.CommandText = "INSERT INTO KT_AUDIT VALUES ('" +
							"System" + "','" +
							  "Login" + "'," +
							 "@UserCode," +
										"getdate()," +
							  "@HostName," +
										 "'')";
					objSqlCommand.Parameters.Add(new SqlParameter("@UserCode",voUser.UserCode));
					objSqlCommand.Parameters.Add(new SqlParameter("@HostName",Dns.GetHostName()));

					// If the insert throws, the catch returns DEFAULT_LOGIN_ERROR even though
					// voUser is already filled.
					intReturn = objSqlCommand.ExecuteNonQuery();
				}
				else
				{
					Logger.GetInstance().Log("No records found","ValidateLogin","DBLogin");
					return 4;
				}
			
				objSqlCommand.Dispose();
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log(exp.Message,"ValidateLogin","DBLogin");
				return (int)SYSPARAMETERS.DEFAULT_LOGIN_ERROR;
			}
			finally
			{
				// The reader here may belong to any step, depending on where the method left.
				if ( m_objSqlDataReader != null && !m_objSqlDataReader.IsClosed )
				{
					m_objSqlDataReader.Close();
				}
				if ( objSqlCommand != null )
				{
					objSqlCommand.Dispose();
				}
			}
			// A full pass through every step returns 0.
			return 0 ; 
		}


		/// <summary>
		/// Method to audit the logoff
		/// </summary>
		/// <param name="strOperCode"></param>
		/// <returns></returns>
		public int Logoff(string strOperCode)
		{
            SqlCommand objSqlCommand = null;
			int intReturn = 0 ;

			try
			{

                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

                // Writes a logoff audit row in the same positional layout as the login audit, with
                // 'Logoff' and the operator code. On success it returns the affected row count
                // from ExecuteNonQuery.
                string strQuery = "INSERT INTO KT_AUDIT VALUES ('" +
												"System" + "','" +
											  "Logoff" + "'," +
										 "@OperCode," +
													"getdate()," +
										  "@HostName," +
													 "'')";
                System.Data.SqlClient.SqlCommand objSqlCmd= new System.Data.SqlClient.SqlCommand(strQuery,objSqlConnection);
                objSqlCmd.Parameters.Add(new SqlParameter("@OperCode",strOperCode));
                objSqlCmd.Parameters.Add(new SqlParameter("@HostName",Dns.GetHostName()));

                intReturn = objSqlCmd.ExecuteNonQuery();
			}
			catch(Exception exp)
			{
				// Any failure returns DEFAULT_LOGOFF_ERROR instead of a row count.
				Logger.GetInstance().Log(exp.Message,"ValidateLogin","DBLogin");
				return (int)SYSPARAMETERS.DEFAULT_LOGOFF_ERROR;
			}
			finally
			{
				if ( objSqlCommand != null )
				{
					objSqlCommand.Dispose();
				}
			}
			return intReturn;
		}



		/// <summary>
		/// Method to get the Copmany Code which is connected to tisoffice database
		/// </summary>
		/// <param name="CompanyCode"></param>
		/// <param name="UserName"></param>
		/// <returns></returns>
		public int GetCompanyCode(ref string CompanyCode, ref string UserName)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				DataSet objDataSet = new DataSet();

				// Selects logins with KF_OPER_CODE 1 whose account has KF_DB_NAME 'tisoffice'. The
				// first returned row is used.
				string strSelect = "SELECT a.KF_USER_CODE, b.KF_COMPANY_CODE FROM  KT_LOGIN_DETAILS a ,KT_ACCOUNT b where  a.KF_ACCOUNT_ID = b.KF_ACCOUNT_ID and (a.KF_OPER_CODE = 1) AND (b.KF_DB_NAME = 'tisoffice') ";

				Logger.GetInstance().Log("Query = " + strSelect,"GetCompanyCode","DBLogin");

				// SqlDataAdapter.Fill opens the connection if it is closed and closes it again
				// afterwards; an already open connection is left open.
				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(objDataSet,"KT_ACCOUNT");
			
				// ItemArray index 1 is KF_COMPANY_CODE and index 0 is KF_USER_CODE, following the
				// select list order. With no rows, Rows[0] throws, the general catch returns
				// DBERROR, and both ref arguments keep their incoming values.
				CompanyCode = objDataSet.Tables[0].Rows[0].ItemArray[1].ToString();
				UserName = objDataSet.Tables[0].Rows[0].ItemArray[0].ToString();
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(SqlException SqlExp)
			{
				Logger.GetInstance().Log("Error : " + SqlExp.Message,"GetCompanyCode","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message ,"GetCompanyCode","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}


		/// <summary>
		/// Method to save the Softeware Number in KT_MODULE table
		/// </summary>
		/// <param name="strRamdomNumber"></param>
		/// <returns></returns>
		public int SaveRandomNumber(string strRamdomNumber)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

                // Only the row with module id 1 is updated. A null argument is stored as an empty
                // string. The affected row count is not checked, so a missing row still returns
                // DEFAULT_DB_SUCCESS.
                string strUpdate = "UPDATE KT_MODULE set KF_SOFTWARE_NUMBER = @SoftwareNumber WHERE KF_MODULE_ID = 1";

				Logger.GetInstance().Log("Query = " + strUpdate,"SaveRandomNumber","DBLogin");

				SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand(strUpdate,objSqlConnection);
				objSqlCommand.Parameters.Add(new SqlParameter("@SoftwareNumber",strRamdomNumber ?? ""));
				objSqlCommand.ExecuteNonQuery();				
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(SqlException SqlExp)
			{
				Logger.GetInstance().Log("Error : " + SqlExp.Message,"SaveRandomNumber","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"SaveRandomNumber","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}
		
		

		/// <summary>
		/// Method to check whether client machine has account id value... This is used for odometry changes
		/// </summary>
		/// <param name="dsCheckOdo"></param>
		/// <returns></returns>
		public int CheckOdoStatus(ref DataSet dsCheckOdo)
		{

			string strSelect;
			// Reads the account id from Globals.AccountId, which this class does not set. It must
			// be assigned before calling.
			string strAccountId = Common.Globals.AccountId;
			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

                strSelect = "select * from KT_ACCOUNT where KF_ACCOUNT_ID=@AccountId and KF_ODO_STATUS=1";

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.SelectCommand.Parameters.Add(new SqlParameter("@AccountId",strAccountId));
				// Fill appends to the caller's KT_ACCOUNT table, so rows already in that table
				// count toward the check below.
				objDataAdapter.Fill(dsCheckOdo,"KT_ACCOUNT");

				// Returns 0 when the account row has KF_ODO_STATUS 1, and 1 otherwise. Database
				// errors also return 1, so a caller cannot tell an error from a status that is
				// off.
				if (dsCheckOdo.Tables["KT_ACCOUNT"].Rows.Count > 0)
				{
					return 0;
				}
				else
				{	
					return 1;
				}
				
			}
			catch(SqlException SqlExp)
			{
				Logger.GetInstance().Log("Error: " + SqlExp.Message, "CheckOdoStatus", "DBLogin.cs");
				return 1;
			}
			catch(Exception Exp)
			{
				Logger.GetInstance().Log("Error: " + Exp.Message, "CheckOdoStatus", "DBLogin.cs");
				return 1;
			}
		}

		public int GetServerVer(ref DataSet dsServerVer)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Reads the version row with id 1 from the admin database into the caller's
				// DataSet.
				string strSelect = "SELECT * FROM KT_APPSERVERSION WHERE KF_APPSERVERSION_ID = 1";

				Logger.GetInstance().Log("Query = " + strSelect,"GetServerVer","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(dsServerVer,"KT_APPSERVERSION");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(SqlException SqlExp)
			{
				Logger.GetInstance().Log("Error : " + SqlExp.Message,"GetServerVer","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"GetServerVer","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}

		public int GetServerVerCompany(ref DataSet dsServerVer)
		{

			try
			{
                // Runs the same version query on the "CompanyDBSQL" connection instead of the
                // admin one.
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag"); 

				string strSelect = "SELECT * FROM KT_APPSERVERSION WHERE KF_APPSERVERSION_ID = 1";

				Logger.GetInstance().Log("Query = " + strSelect,"GetServerVerCompany","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(dsServerVer,"KT_APPSERVERSION");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(SqlException SqlExp)
			{
				Logger.GetInstance().Log("Error : " + SqlExp.Message,"GetServerVer","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"GetServerVer","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}
		
		public int GetVersionCheck(int clientMajor, int clientMinor, int ServerMajor, int ServerMinor)
		{
			try
			{
				DataSet objDataSet = new DataSet();

                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Embeds the four integers as Unicode string literals in the SQL text. For
				// example, clientMajor 2 becomes KF_CLIENTMAJORVER = N'2'.
				string strSelect = "SELECT * FROM KT_APPVERSION WHERE KF_CLIENTMAJORVER = N'" + clientMajor + "' AND KF_CLIENTMINORVER = N'" + clientMinor + "' AND KF_SERVERMAJORVER = N'" + ServerMajor + "' AND KF_SERVERMINORVER = N'" + ServerMinor + "'";

				Logger.GetInstance().Log("Query = " + strSelect,"GetVersionCheck","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(objDataSet, "KT_APPVERSION");

				// An empty result means this client and server version combination is not listed,
				// and it is reported as DBERROR. This is the same code a query failure returns.
				if (objDataSet.Tables["KT_APPVERSION"].Rows.Count == 0)
				{
					Logger.GetInstance().Log("Error : " ,"GetVersionCheck","DBLogin");

					return (int)SYSPARAMETERS.DBERROR;
				}
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(SqlException SqlExp)
			{
				Logger.GetInstance().Log("Error : " + SqlExp.Message,"GetVersionCheck","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"GetVersionCheck","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}

		}

		public int GetAllKeyDetails(ref DataSet dsAllKeyDetails)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Loads every module row into the caller's DataSet, appending to any existing
				// KT_MODULE table.
				string strSelect = "SELECT * FROM KT_MODULE";

				Logger.GetInstance().Log("Query = " + strSelect,"GetAllKeyDetails","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(dsAllKeyDetails,"KT_MODULE");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"GetAllKeyDetails","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}


		public int UpdateLastRunDateDiff(int strModuleId,string LastUpdateDiff)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// The integer module id is concatenated into the WHERE clause; for example, 3
				// gives "where KF_MODULE_ID= 3". The difference value is passed as a parameter,
				// and null becomes an empty string.
				string strUpdate = "UPDATE KT_MODULE set KF_LAST_RUN_DATE_DIFF= @LastRunDateDiff"+ " where KF_MODULE_ID= " +strModuleId+"";

				SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand(strUpdate,objSqlConnection);
				objSqlCommand.Parameters.Add(new SqlParameter("@LastRunDateDiff",LastUpdateDiff ?? ""));
				objSqlCommand.ExecuteNonQuery();
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"UpdateLastRunDateDiff","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}


	

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dsPassword"></param>
		/// <returns></returns>
		public int ValidatePassword(ref DataSet dsPassword)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag"); 

				// Reads parameter settings whose KT_APP_PARAM level is 'C' from the company
				// database.
				string strSelect = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a,KT_APP_PARAM b WHERE a.KF_PARAM_CODE = b.KF_PARAM_CODE AND b.KF_PARAM_LEVEL = 'C'";
				
				Logger.GetInstance().Log("Query = " + strSelect,"ValidatePassword","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(dsPassword,"KT_PARAM_SETTINGS");
				// FillSchema after Fill applies the source schema, such as key columns, to the
				// table that was just filled.
				objDataAdapter.FillSchema(dsPassword,SchemaType.Source,"KT_PARAM_SETTINGS");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"ValidatePassword","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="strOperator"></param>
		/// <param name="dtPassFrom"></param>
		/// <returns></returns>
		public int ValidatePasswordLogin(string strOperator,ref DateTime dtPassFrom)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				string strSelect = "SELECT KF_PASSWORD_FROM FROM KT_LOGIN_DETAILS WHERE KF_OPER_CODE = @OperCode";
				
				Logger.GetInstance().Log("Query = " + strSelect,"ValidatePassword","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				// A null operator code is sent as an empty string, which normally matches no login
				// row.
				objDataAdapter.SelectCommand.Parameters.Add(new SqlParameter("@OperCode",strOperator ?? ""));
				DataSet objDataSet = new DataSet();
				objDataAdapter.Fill(objDataSet,"KT_LOGIN_DETAILS");
				objDataAdapter.FillSchema(objDataSet,SchemaType.Source,"KT_LOGIN_DETAILS");
				// Uses the first matching row. No row, or a null KF_PASSWORD_FROM, throws:
				// Convert.ToDateTime rejects DBNull. The method then returns DBERROR with
				// dtPassFrom unchanged.
				dtPassFrom = Convert.ToDateTime(objDataSet.Tables["KT_LOGIN_DETAILS"].Rows[0]["KF_PASSWORD_FROM"]);
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"ValidatePasswordLogin","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}




		/// <summary>
		/// 
		/// </summary>
		/// <param name="dsConnUsers"></param>
		/// <returns></returns>
		public int GetConnUsers(ref DataSet dsConnUsers)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Loads all connected-user rows into the caller's DataSet, then applies the
				// table's source schema.
				string strSelect = "SELECT * FROM KT_CONNUSERS";
				
				Logger.GetInstance().Log("Query = " + strSelect,"ValidatePassword","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(dsConnUsers,"KT_CONNUSERS");
				objDataAdapter.FillSchema(dsConnUsers,SchemaType.Source,"KT_CONNUSERS");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"GetConnUsers","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}

		public int SetConnUser(string HostName, string OperatorCode, DateTime dt)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// The update has no WHERE clause, so every row of KT_CONNUSERS gets this operator,
				// host and date. The date is today's client-local date formatted day first, and
				// SQL style 103 parses it back as day/month/year with no time.
				string strUpdate = "Update KT_CONNUSERS "+
             "Set KF_USERS = @OperatorCode" + 
             ",KF_HOST_ADDR = @HostName" +
						   ", KF_OPERATION_DATE = convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103) ";

				SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand(strUpdate,objSqlConnection);
				objSqlCommand.Parameters.Add(new SqlParameter("@OperatorCode",OperatorCode ?? ""));
				objSqlCommand.Parameters.Add(new SqlParameter("@HostName",HostName ?? ""));
				objSqlCommand.ExecuteNonQuery();

				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"SetConnUser","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}


		public int SetConnUserInsert(string HostName, string OperatorCode, DateTime dt)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Inserts by position in the order operator, host, date, using the same
				// day-precision date as the update.
				string strInsert ="INSERT INTO KT_CONNUSERS VALUES(@OperatorCode,@HostName" +
					",convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103)) ";

				SqlCommand objSqlCommand = new SqlCommand(strInsert,objSqlConnection);
				objSqlCommand.Parameters.Add(new SqlParameter("@OperatorCode",OperatorCode ?? ""));
				objSqlCommand.Parameters.Add(new SqlParameter("@HostName",HostName ?? ""));
				objSqlCommand.ExecuteNonQuery();

				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"SetConnUserInsert","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}

		public int DeleteUser(string HostName, string OperatorCode, DateTime dt)
		{

			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Clears every row of KT_CONNUSERS.
				string strDelete = "DELETE FROM KT_CONNUSERS"; 

				SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand(strDelete,objSqlConnection);
				objSqlCommand.ExecuteNonQuery();

				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"DeleteUser","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}


		public int ValidCompanyLogin(ref DataSet dsValid)
		{
			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Looks up the company code and the three IFS day columns for Globals.AccountId,
				// which must already be assigned.
				string strSelect = "SELECT KF_COMPANY_CODE,KF_DC_IFSDAYS,KF_VU_IFSDAYS,KF_SV_IFSDAYS FROM KT_ACCOUNT WHERE KF_ACCOUNT_ID = @AccountId";
				
				Logger.GetInstance().Log("Query = " + strSelect,"ValidCompanyLogin","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.SelectCommand.Parameters.Add(new SqlParameter("@AccountId",KISCAN.Common.Globals.AccountId));
				objDataAdapter.Fill(dsValid,"KT_ACCOUNT");
				objDataAdapter.FillSchema(dsValid,SchemaType.Source,"KT_ACCOUNT");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"ValidCompanyLogin","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}


		public int ValidUserLogin(ref DataSet dsValid)
		{
			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Lists user codes in category 'CMG'; an empty table result means no such user.
				string strSelect = "SELECT KF_USER_CODE FROM KT_LOGIN_DETAILS WHERE KF_USER_CATEGORY = 'CMG'";
				
				Logger.GetInstance().Log("Query = " + strSelect,"ValidUserLogin","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(dsValid,"KT_LOGIN_DETAILS");
				objDataAdapter.FillSchema(dsValid,SchemaType.Source,"KT_LOGIN_DETAILS");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"ValidUserLogin","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}

		public int UserLoginCategory(ref DataSet dsValid)
		{
			try
			{
                SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag"); 

				// Lists user codes in category 'DBA'; this has the same shape as the 'CMG' query
				// above.
				string strSelect = "SELECT KF_USER_CODE FROM KT_LOGIN_DETAILS WHERE KF_USER_CATEGORY = 'DBA'";
				
				Logger.GetInstance().Log("Query = " + strSelect,"UserLoginCategory","DBLogin");

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSelect,objSqlConnection);
				objDataAdapter.Fill(dsValid,"KT_LOGIN_DETAILS");
				objDataAdapter.FillSchema(dsValid,SchemaType.Source,"KT_LOGIN_DETAILS");
				
				return (int)SYSPARAMETERS.DEFAULT_DB_SUCCESS;
			}
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message,"UserLoginCategory","DBLogin");
				return (int)SYSPARAMETERS.DBERROR;
			}
		}
        #endregion METHODS
    }
}
