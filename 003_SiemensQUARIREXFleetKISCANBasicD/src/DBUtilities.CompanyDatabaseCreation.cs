/*
 * Registers a company in the admin database and, when `CheckDBCreated` reports no existing
 * database under the company's name, first creates that database and builds its schema. Schema
 * building reads `NewCompany.XML` from the DBScripts folder, runs each listed script batch by
 * batch on a connection to the new database, and shows progress in a `DBProgressBar`. It then
 * writes localized event abbreviations and the admin server build number into the new database.
 * Both paths insert a `KT_ACCOUNT` row and an admin `kt_login_details` row in one transaction on
 * the admin connection, using the shared `m_commandSQL` field. Outcomes come back as integer
 * codes, and the generated account id is written back through the `ref` parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.IO;
using System.Text;
using System.Xml;
using System.Globalization;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBUtilities
	{
		#region /** DATABASE-SPECIFIC METHODS **/
		
		/// <summary>
		/// this function creates a database with the Company's name as the DatabaseName if doesn't exist
		/// and inserts into account and login tables.
		/// </summary>
		/// <param name="voCompany">VO of the company's details which have been entered and will also consist of the database name to be created</param>
		/// <returns>IF SUCCESS 0
		/// ELSE if the database already exist -156,-200
		/// IF the company details provided are the same as some other database details of some same company used -5123
		/// IF the database cannot be created -2147217900
		/// IF the kt_account and kt_login tables cannot be populated -170</returns>
		public int InsertCompanyDetails(ref VOCompanyDetails voCompany)
		{	
			Logger.GetInstance().Log("Enter Function","SaveCompanyDetails","DBUtilities.cs");
			// Stays null until one of the two registration paths begins a transaction; the catch
			// blocks test it before rolling back.
			SqlTransaction trans = null;
			// Build number read from the admin database, copied into the new database later when
			// it is non-zero.
			int iServerVersion = 0;
			// True only from the moment `CREATE DATABASE` succeeds until the schema, abbreviations
			// and version are all in place; while it is true, any exception drops the half-built
			// database.
			bool bNewDBPending = false;
			DBProgressBar progbar = null;
			
			try
			{
				DBConn dbConnS = DBConn.GetInstance();
				SqlConnection connTestSQL = dbConnS.GetConnection("AdminDBSQL","SQLFlag");
				string strTestQ = "Select ISNULL(KF_SERVERBUILDVER,0) from KT_APPSERVERSION";
				m_commandSQL.Connection = connTestSQL;
				m_commandSQL.CommandText = strTestQ;
				// `ISNULL` turns a NULL build number into 0, so a NULL column value means the
				// version update further down is skipped.
				iServerVersion = Convert.ToInt32(m_commandSQL.ExecuteScalar());

				// A zero result takes the path that creates the database; any other value is
				// treated as "database already exists", and only the account and login rows are
				// inserted.
				if(CheckDBCreated(voCompany.DBName) == 0)
				{
					
					//to vreate a database we need to fetch the the location of the master databases filename
					//as a directory locations to execute the querey successfully
					string strFileName = "Select filename from master.dbo.sysdatabases where name='master'";
					m_commandSQL.Connection = connTestSQL;
					m_commandSQL.CommandText = strFileName;
					
					strFileName = Convert.ToString(m_commandSQL.ExecuteScalar());
					// Keeps the directory of master's data file, e.g. `C:\Data\master.mdf` becomes
					// `C:\Data`, so the new `.mdf` sits beside it. A path without a backslash
					// makes `LastIndexOf` return -1, so `Substring` throws, and the general catch
					// returns -170.
					strFileName = strFileName.Substring(0,strFileName.LastIndexOf("\\"));

					// Quotes the name as a bracketed identifier by doubling any `]`, e.g. `Acme]1`
					// becomes `[Acme]]1]`.
					string strDBIdent = "[" + (voCompany.DBName ?? "").Replace("]", "]]") + "]";
					// The name is used twice: as the bracketed database and logical file name, and
					// inside the quoted file path, where each `'` is doubled to stay inside the
					// string literal.
					string strQuery =	"Create DATABASE "+ strDBIdent +" ON ( Name = "+ strDBIdent 
						+" ,FILENAME = '"+ strFileName +"\\"+ (voCompany.DBName ?? "").Replace("'", "''") + ".mdf') " + 
						"COLLATE SQL_Latin1_General_CP1_CI_AS ";
					// `ExecuteGeneralQuery` reports the outcome as a code; only 0 continues, and
					// 156, -5123 and -2147217900 are mapped to the method's own return codes
					// further down.
					int iRes = ExecuteGeneralQuery(strQuery);
					
					if(iRes == 0)
					{
						// From here until the flag is cleared, a failure in script execution or
						// the follow-up updates drops the new database in the catch blocks.
						bNewDBPending = true;
						progbar = new DBProgressBar();
						progbar.progressBar1.Minimum =0; 
						// The range is 0 to 10000 in steps of 1: script lines move it at most to
						// 8000, and the remainder is filled once all post-creation updates have
						// finished.
						progbar.progressBar1.Maximum =10000; 
						progbar.progressBar1.Step = 1;
											
						// Script location comes from the local-machine registry; the scripts live
						// in `<TISOffice_HOME>\DBScripts`.
						string strTISCommonPath = RegistryHandler.ReadValueLM("TISOffice_HOME","SOFTWARE\\QUARIREX\\TISOffice\\Common");
						string strWorkingDir = strTISCommonPath + "\\DBScripts";
					
						StringBuilder strQ = new StringBuilder();
						string strLineToReadScript = null;

						progbar.Show();
						// Separate connection opened on the new database, so schema scripts run
						// there and not on the admin connection.
						SqlConnection tempConn = DBConn.GetInstance().CreateConn(DBConn.m_strAdminDBServer, voCompany.DBName);						
						XmlTextReader xmlRead = new XmlTextReader(strWorkingDir+ "\\NewCompany.XML");
						// With no resolver, external entities or DTDs referenced by the XML are
						// not fetched.
						xmlRead.XmlResolver = null;
						while (xmlRead.Read())
						{
							// Skips nodes until the first node named `Company`, then reads the
							// following nodes until the next `Company` node, normally its end tag.
							if(xmlRead.Name == "Company")
							{
								while (xmlRead.Read())
								{
									if(xmlRead.Name == "Company")
									{
										break;
									}
									// An element with attributes names one script: its first
									// attribute is the subfolder, and its text content is the file
									// name.
									if (xmlRead.HasAttributes)
									{
										xmlRead.MoveToFirstAttribute();
										String strDirName= xmlRead.Value;
										// `Read()` moves past the attribute to the element's text
										// node, whose `Value` is the script file name, e.g.
										// `Tables` + `Create.sql` gives
										// `DBScripts\Tables\Create.sql`.
										xmlRead.Read();

										string sReadScript = strWorkingDir+ "\\" + strDirName + "\\" + xmlRead.Value;
										StreamReader sr = new StreamReader(sReadScript);
										// Lines are collected into `strQ` until a separator line;
										// `strQ` is not reset between files, so text after a
										// file's last `GO` is prefixed to the next file's first
										// batch.
										while((strLineToReadScript = sr.ReadLine()) != null)
										{
											// A line that is only `GO` in any case, ignoring
											// surrounding spaces, ends a batch; `GO` is a
											// client-side separator, so it is never sent to the
											// server itself.
											if(strLineToReadScript.ToUpper(CultureInfo.InvariantCulture).Trim() == "GO")
											{											
												SqlCommand sql1 = new SqlCommand();
												sql1.Connection = tempConn;
												// Each batch may run up to 600 seconds before the
												// command times out.
												sql1.CommandTimeout = 600;				
												sql1.CommandText = strQ.ToString();
												sql1.ExecuteNonQuery();
												strQ = new StringBuilder();									
											}
											else
											{
												// Lines are joined with a space, not a newline, so a
												// `--` comment on any line turns the remainder of
												// that batch into a comment.
												strQ.Append(strLineToReadScript + " ");												
											}

											// Each script line advances the bar by 1 and stops at
											// 8000, e.g. 3000 lines leave it at 3000, and 9000
											// lines leave it at 8000.
											if(progbar.progressBar1.Value < 8000)
												progbar.progressBar1.Value = progbar.progressBar1.Value + progbar.progressBar1.Step;
										}
										sr.Close();
									}
								}
							}
						}
						
						//Update to server version into the newly created Database.
						SqlConnection connServer = DBConn.GetInstance().CreateConn(DBConn.m_strAdminDBServer,voCompany.DBName);
						// Uses another connection on the new database, so the abbreviation and
						// version updates run after all schema scripts have completed.
						SqlCommand sqlComServer= new SqlCommand();
						sqlComServer.Connection = connServer;
						// Sets the abbreviation of each of the eleven default event rows, IDs '1'
						// to '11', in one round trip, taking the values from the current culture's
						// resources.
						sqlComServer.CommandText = "UPDATE KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr1 WHERE KF_EVENT_ID = '1';"+
												   "update KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr2 WHERE KF_EVENT_ID = '2'; "+
												   "update KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr3 WHERE   KF_EVENT_ID = '3';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr4 WHERE KF_EVENT_ID = '4';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr5 WHERE KF_EVENT_ID = '5';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr6 WHERE KF_EVENT_ID = '6';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr7 WHERE KF_EVENT_ID = '7';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr8 WHERE KF_EVENT_ID = '8';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr9 WHERE KF_EVENT_ID = '9';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr10 WHERE KF_EVENT_ID = '10';"+
												   "UPDATE  KT_DP_DEFEVENTS SET KF_ABBREVIATION = @Abbr11 WHERE KF_EVENT_ID = '11';";
						// Prefixing with `""` turns a null resource lookup into an empty string,
						// so the parameter still gets a value.
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr1", "" + ResourceHandler.GetValue("Events.AbbrWorkingDay",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr2", "" + ResourceHandler.GetValue("Events.AbbrTraining",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr3", "" + ResourceHandler.GetValue("Events.AbbrTachographChart",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr4", "" + ResourceHandler.GetValue("Events.AbbrDailyRestCompensation",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr5", "" + ResourceHandler.GetValue("Events.AbbrWeeklyRestCompensation",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr6", "" + ResourceHandler.GetValue("Events.AbbrPersonalHoliday",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr7", "" + ResourceHandler.GetValue("Events.AbbrStatutoryHolidays",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr8", "" + ResourceHandler.GetValue("Events.AbbrNon-WorkingDay",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr9", "" + ResourceHandler.GetValue("Events.AbbrSickness",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr10", "" + ResourceHandler.GetValue("Events.AbbrAbsentWithoutLeave",Globals.GetInstance().Culture)));
						sqlComServer.Parameters.Add(new SqlParameter("@Abbr11", "" + ResourceHandler.GetValue("Events.AbbrParentalLeave",Globals.GetInstance().Culture)));
						sqlComServer.ExecuteNonQuery();														
												   
						//Server build version updation in New Created Database
						if(iServerVersion != 0)
						{
							SqlCommand sqlComVersion= new SqlCommand();
							sqlComVersion.Connection = connServer;
							// The build number is an `int`, so it is concatenated as digits, e.g.
							// 1234 gives `... SET KF_SERVERBUILDVER = 1234`.
							sqlComVersion.CommandText="UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER =  "+iServerVersion+"";
							sqlComVersion.ExecuteNonQuery();
						}
						// Steps the bar from wherever the scripts left it up to 10000 before
						// closing it, e.g. 7000 more steps after a 3000-line run.
						while (progbar.progressBar1.Value < 10000) 
							progbar.progressBar1.Value = progbar.progressBar1.Value + progbar.progressBar1.Step;
						progbar.Close();
						// The database is now complete, so later failures in account registration
						// no longer drop it.
						bNewDBPending = false;
						
						/** Population of KT_ACCOUNT and KT_LOGIN tables **/

						iRes = checkSiteExists(voCompany.DBName,voCompany.CompanyCode);

						// A positive result from `checkSiteExists` is needed to register the
						// account; otherwise the new database is dropped and -170 is returned.
						if (iRes > 0)
						{
							// Registration goes ahead only when `CheckDBAssociated` returns 0; any
							// other value returns -200 and keeps the new database.
							if(CheckDBAssociated(voCompany.DBName,voCompany.CompanyCode) == 0)
							{
								// The account row, the id lookup and the login row share this
								// transaction on the admin connection; the shared `m_commandSQL`
								// field is replaced with a new command bound to it.
								trans = connTestSQL.BeginTransaction();
								m_commandSQL = new SqlCommand();
								m_commandSQL.Transaction = trans;
								m_commandSQL.Connection = trans.Connection;
								int iAccId = Convert.ToInt32(voCompany.CompanyID);
							
				
								// Unlike the existing-database path, this insert also writes
								// `KF_SITE_CODE` as a literal 1 and does not strip apostrophes
								// from the code or description.
								string strQuery2 = "INSERT INTO KT_ACCOUNT (KF_COMPANY_CODE,KF_ACCOUNT_DESC,KF_ADDRESS_LINE1,KF_ADDRESS_LINE2,KF_POST_CODE ,KF_CITY,KF_EMAIL_ID,KF_PHONE_NO,KF_FAX_NO,KF_CONTACT,KF_NO_STORAGE_MONTHS,kf_db_name,kf_db_server,kf_db_user,kf_db_password,KF_UPDATE_USER,KF_UPDATE_DATE,KF_REMIND_AFTER,KF_SOURCE, KF_COUNTRY_CODE, KF_TIMEZONE, KF_TIMEZONE_OFFSET, KF_ADJUST_CLOCK, KF_VU_IFSDAYS, KF_DC_IFSDAYS, KF_SV_IFSDAYS, KF_VU_ARCHIVEMONTHS, KF_DC_ARCHIVEMONTHS, KF_SITE_CODE) VALUES (@CompanyCode,@Desc,@Address1,@Address2,@PostalCode,@City,@EMail,@Telephone,@Fax,@Contact,@StorageMnths,@DBName,@DBServer,@DBUser,@DBPwd,@UpdateUser,@UpdateDate,@RemindAfter,@Source, @CountryCode, @TimeZone, @TimeZoneOffset, @AdjustClock, @IFSVUFile, @IFSDCFile, @IFSSVFile, @ArchiveVUFile, @ArchiveDCFile, 1)";
								string sAdjClock=null;
							
								// Stored as 'Y' or 'N' in `KF_ADJUST_CLOCK`.
								if(voCompany.DaylightChange == true)
								{
									sAdjClock = "Y";
								}
								else
								{
									sAdjClock = "N";
								}
								m_commandSQL.CommandType = CommandType.Text;
								m_commandSQL.CommandText = strQuery2;
								Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText + "","SaveCompanyDetails","DBUtilities");
								m_commandSQL.Parameters.Clear();
								m_commandSQL.Parameters.Add(new SqlParameter("@AccountID",iAccId));
								m_commandSQL.Parameters.Add(new SqlParameter("@CompanyCode", voCompany.CompanyCode));
								m_commandSQL.Parameters.Add(	new SqlParameter("@Desc", voCompany.CompanyDescription));
								m_commandSQL.Parameters.Add(new SqlParameter("@Address1", voCompany.Address1));
								m_commandSQL.Parameters.Add(	new SqlParameter("@Address2", voCompany.Address2));
								m_commandSQL.Parameters.Add(	new SqlParameter("@PostalCode", voCompany.Postalcode));
								m_commandSQL.Parameters.Add(	new SqlParameter("@City", voCompany.City));
								m_commandSQL.Parameters.Add(	new SqlParameter("@EMail", voCompany.EMail));
								m_commandSQL.Parameters.Add(	new SqlParameter("@Telephone", voCompany.Telephone));
								m_commandSQL.Parameters.Add(	new SqlParameter("@Fax", voCompany.FAX));
								m_commandSQL.Parameters.Add(	new SqlParameter("@Contact",voCompany.Contact));
								m_commandSQL.Parameters.Add(	new SqlParameter("@StorageMnths", voCompany.StorageMonths));
								m_commandSQL.Parameters.Add(	new SqlParameter("@DBName",voCompany.DBName));
								// Server and credentials of the admin connection are stored with
								// the account, recording where the company database lives.
								m_commandSQL.Parameters.Add(	new SqlParameter("@DBServer",DBConn.m_strAdminDBServer));
								m_commandSQL.Parameters.Add(	new SqlParameter("@DBUser",DBConn.m_strAdminDBUser));
								m_commandSQL.Parameters.Add(	new SqlParameter("@DBPwd",DBConn.m_strAdminDBPassword));
								m_commandSQL.Parameters.Add(	new SqlParameter("@UpdateUser",Globals.UserCode));
								m_commandSQL.Parameters.Add(	new SqlParameter("@UpdateDate",DateTime.Now));
								m_commandSQL.Parameters.Add(	new SqlParameter("@RemindAfter",voCompany.RemindAfter));
								m_commandSQL.Parameters.Add(	new SqlParameter("@Source","M"));
								m_commandSQL.Parameters.Add(	new SqlParameter("@CountryCode",voCompany.CountryCode));
								m_commandSQL.Parameters.Add(	new SqlParameter("@TimeZone",voCompany.TimeZone)); 
								m_commandSQL.Parameters.Add(	new SqlParameter("@TimeZoneOffset",voCompany.TimeZoneOffset));
								m_commandSQL.Parameters.Add(	new SqlParameter("@AdjustClock",sAdjClock));
								m_commandSQL.Parameters.Add(	new SqlParameter("@IFSVUFile",voCompany.IFSVUFile));
								m_commandSQL.Parameters.Add(	new SqlParameter("@IFSDCFile",voCompany.IFSDCFile));
								m_commandSQL.Parameters.Add(	new SqlParameter("@IFSSVFile", voCompany.IFSSVFile));
								m_commandSQL.Parameters.Add(	new SqlParameter("@ArchiveVUFile",voCompany.ArchiveVUFile));
								m_commandSQL.Parameters.Add(	new SqlParameter("@ArchiveDCFile",voCompany.ArchiveDCFile));
								iRes= m_commandSQL.ExecuteNonQuery();
								
								// `ExecuteNonQuery` returns the affected row count, so any
								// non-negative value passes this check.
								if(iRes >= 0)
								{
									// The highest account id read inside the same transaction is
									// taken as the row just inserted and written back to the
									// caller through `voCompany`.
									string strSelect = "Select max(kf_account_id) from KT_ACCOUNT";
									m_commandSQL.Transaction = trans;
									m_commandSQL.CommandText = strSelect;
									iAccId = Convert.ToInt32(m_commandSQL.ExecuteScalar());
									voCompany.CompanyID = iAccId.ToString();
								
									//Getting the roles data
									strSelect = "Select kf_role_Code from KT_ROLES where kf_source='S'";
									m_commandSQL.Transaction = trans;
									m_commandSQL.CommandText = strSelect;
									// `ExecuteScalar` gives the first column of the first row, so
									// when several roles have source 'S', the server's first
									// returned row is used.
									string sRole = Convert.ToString(m_commandSQL.ExecuteScalar());
								
									strSelect = "Select kf_lang_code from KT_LANGUAGE where kf_file_code=@FileCode";						
									m_commandSQL.Transaction = trans;
									m_commandSQL.CommandText = strSelect;
									// Looks up the language whose file code equals the current
									// culture name; with no match, `Convert.ToString` of null
									// gives an empty string.
									m_commandSQL.Parameters.Add(new SqlParameter("@FileCode", "" + Globals.GetInstance().Culture));
									string sLang = Convert.ToString(m_commandSQL.ExecuteScalar());

									//Getting the operater's code
									m_commandSQL.Parameters.Clear();
									// Asks the stored procedure for the next value of the
									// `KF_OPER_CODE` sequence through an output parameter.
									m_commandSQL.CommandType = CommandType.StoredProcedure;
									m_commandSQL.CommandText ="GetNextVal_Admin";
									SqlParameter prmSeqName1 = m_commandSQL.Parameters.Add("@seq_name", SqlDbType.VarChar,20);
									prmSeqName1.Direction = ParameterDirection.Input;
									SqlParameter prmRetVal = m_commandSQL.Parameters.Add("@retval", SqlDbType.BigInt);
									prmRetVal.Direction = ParameterDirection.Output;
									prmSeqName1.Value = "KF_OPER_CODE";
									m_commandSQL.ExecuteNonQuery();
									// The output is a BigInt; values outside the `int` range throw
									// `OverflowException`, which ends in the general catch with
									// -170.
									int iOperCode = Convert.ToInt32(m_commandSQL.Parameters["@retval"].Value); 

									strSelect = "insert into kt_login_details"+
										"(kf_oper_code,kf_role_code,kf_account_id,kf_user_code,kf_user_name,kf_password,kf_active_from,"+
										"kf_active_to,kf_audit_yes_no,kf_oper_status,kf_user_category,kf_failed_tries,kf_last_logindate,kf_lang_code,"+
										"kf_email_id,kf_remarks,kf_loginname_update,kf_chgpass_login,kf_attach_all_sites,kf_update_user,kf_update_date,kf_password_from )"+
										" values"+
										"(@OperCode,@RoleCode,@AccountID,@UserCode,@UserName,@Pwd,@ActiveFrom,@ActiveTo,@Audit,"+
										"@OperStatus,@UserCat,@FailedTries,@LstLoginDate,@LangCode,@EmailId,@Remarks,@LoginNameUpdate"+
										",@ChgPassLogin,@AttachAllSites,@UpdateUser,@UpdateDate,@PwdFrom)";
									m_commandSQL.CommandType = CommandType.Text;
									m_commandSQL.CommandText = strSelect;
									m_commandSQL.Transaction = trans;
									int iZero = 0;
									m_commandSQL.Parameters.Clear();
									m_commandSQL.Parameters.Add(new SqlParameter("@OperCode",iOperCode));
									m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", sRole));
									m_commandSQL.Parameters.Add(new SqlParameter("@AccountID",iAccId));
									// Every new company gets the same first login: user code
									// `admin`, named Company Manager, with the encrypted password
									// `ADMIN`.
									m_commandSQL.Parameters.Add(new SqlParameter("@UserCode","admin"));
									m_commandSQL.Parameters.Add(new SqlParameter("@UserName","Company Manager"));
									m_commandSQL.Parameters.Add(new SqlParameter("@Pwd",EncryptionHandler.Encrypt("ADMIN")));
									m_commandSQL.Parameters.Add(new SqlParameter("@ActiveFrom",DateTime.Now));
									m_commandSQL.Parameters.Add(new SqlParameter("@ActiveTo",DBNull.Value));
									m_commandSQL.Parameters.Add(new SqlParameter("@Audit","Y"));
									m_commandSQL.Parameters.Add(new SqlParameter("@OperStatus","A"));
									m_commandSQL.Parameters.Add(new SqlParameter("@UserCat","CMG"));
									m_commandSQL.Parameters.Add(new SqlParameter("@FailedTries",iZero));
									m_commandSQL.Parameters.Add(new SqlParameter("@LstLoginDate",DateTime.Now));
									m_commandSQL.Parameters.Add(new SqlParameter("@LangCode",sLang));
									m_commandSQL.Parameters.Add(new SqlParameter("@EmailId",""));
									m_commandSQL.Parameters.Add(new SqlParameter("@Remarks",""));
									m_commandSQL.Parameters.Add(new SqlParameter("@LoginNameUpdate","N"));
									// 'Y' in `kf_chgpass_login` is stored for the new admin login.
									m_commandSQL.Parameters.Add(new SqlParameter("@ChgPassLogin","Y"));
									m_commandSQL.Parameters.Add(new SqlParameter("@AttachAllSites","Y"));									
									m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser",Globals.UserCode));
									m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate",DateTime.Now));
									m_commandSQL.Parameters.Add(new SqlParameter("@PwdFrom",DateTime.Now));
									iRes = m_commandSQL.ExecuteNonQuery();

								
									if(iRes >= 0)
									{
										// Account and login rows are committed before parameter
										// settings and session info are created, so a later
										// failure leaves the committed rows in place.
										trans.Commit();
										// A negative result from `CreateParamSettings` is returned
										// unchanged to the caller instead of being mapped to -170.
										iRes = CreateParamSettings(iOperCode,voCompany.DBName,voCompany);
										if(iRes >= 0)
										{
										// The session info is keyed by the new operator code; a
										// negative result returns -170 even though the account and
										// login rows are already committed.
										iRes = CreateSessionInfo(iOperCode);
										if (iRes >= 0)
											return 0;
										else
											return -170;
										}
										else
											return iRes;
									}
									else
									{
										//rollback if the insert query fail into KT_LOGIN table,else old transacts will be committed
										//hence data will be corrupted
										trans.Rollback();
										return -170;
									}
								}
								else
								{
									//rollback if the insert query fail into KT_ACCOUNT table,else old transacts will be committed
									//hence data will be corrupted
									trans.Rollback();
									return -170;
								}
							}
							else
							{	
								// `CheckDBAssociated` reported an existing association; the new
								// database is kept and -200 is returned.
								return -200;
							}
						}
						else
						{
							// The admin connection is closed before the drop, and the database
							// just built is removed.
							connTestSQL.Close();
							DropDatabase(voCompany.DBName);
							return -170;
						}
					}
					else if( iRes == 156)
					{
						// Code 156 from `ExecuteGeneralQuery` is reported as -156.
						return -156;
					}
					else if(iRes == -5123)
					{
						return -5123;
					}
					else if(iRes == -2147217900)
					{
						return -2147217900;
					}
					else
					{
						// Any other non-zero code from `CREATE DATABASE` is reported as -170;
						// nothing was created, so nothing is dropped.
						return -170;
					}
				}
				else //the details fetched from the verification section
					//satisfies that the Database name provided is not the 
					//unique one, the user then needs to be intimated about
					//the unique and correct DatabaseName bundled with the 
					//appropriate error message
				{
					// Holds the row counts of the two inserts on this path.
					int tempint = 0;

					//begin the transaction before executing the query so that if the querey fails
					//then to rollback the transaction
					trans = connTestSQL.BeginTransaction();
					m_commandSQL = new SqlCommand();
					m_commandSQL.Transaction = trans;
					m_commandSQL.Connection = trans.Connection;
					// `CompanyID` must hold an integer string here, or `Convert.ToInt32` throws
					// and the general catch returns -170.
					int iAccId = Convert.ToInt32(voCompany.CompanyID);
							
				
					// Same account insert as the creation path but without `KF_SITE_CODE`.
					string strQuery = "INSERT INTO KT_ACCOUNT (KF_COMPANY_CODE,KF_ACCOUNT_DESC,KF_ADDRESS_LINE1,KF_ADDRESS_LINE2,KF_POST_CODE ,KF_CITY,KF_EMAIL_ID,KF_PHONE_NO,KF_FAX_NO,KF_CONTACT,KF_NO_STORAGE_MONTHS,kf_db_name,kf_db_server,kf_db_user,kf_db_password,KF_UPDATE_USER,KF_UPDATE_DATE,KF_REMIND_AFTER,KF_SOURCE, KF_COUNTRY_CODE, KF_TIMEZONE, KF_TIMEZONE_OFFSET, KF_ADJUST_CLOCK, KF_VU_IFSDAYS, KF_DC_IFSDAYS, KF_SV_IFSDAYS, KF_VU_ARCHIVEMONTHS, KF_DC_ARCHIVEMONTHS) VALUES (@CompanyCode,@Desc,@Address1,@Address2,@PostalCode,@City,@EMail,@Telephone,@Fax,@Contact,@StorageMnths,@DBName,@DBServer,@DBUser,@DBPwd,@UpdateUser,@UpdateDate,@RemindAfter,@Source, @CountryCode, @TimeZone, @TimeZoneOffset, @AdjustClock, @IFSVUFile, @IFSDCFile, @IFSSVFile, @ArchiveVUFile, @ArchiveDCFile)";
					string sAdjClock=null;
							
					if(voCompany.DaylightChange == true)
					{
						sAdjClock = "Y";
					}
					else
					{
						sAdjClock = "N";
					}
							
					// Don't allow ' into company code and description
					voCompany.CompanyDescription = voCompany.CompanyDescription.Replace("'", "");
					// Both values are changed on the caller's object because it is passed by
					// `ref`; a null code or description throws here, before any insert runs.
					voCompany.CompanyCode = voCompany.CompanyCode.Replace("'", "");

					m_commandSQL.CommandType = CommandType.Text;
					m_commandSQL.CommandText = strQuery;
					Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText + "","SaveCompanyDetails","DBUtilities");
					m_commandSQL.Parameters.Clear();
					m_commandSQL.Parameters.Add(new SqlParameter("@AccountID",iAccId));
					m_commandSQL.Parameters.Add(new SqlParameter("@CompanyCode", voCompany.CompanyCode));
					m_commandSQL.Parameters.Add(	new SqlParameter("@Desc", voCompany.CompanyDescription));
					m_commandSQL.Parameters.Add(new SqlParameter("@Address1", voCompany.Address1));
					m_commandSQL.Parameters.Add(	new SqlParameter("@Address2", voCompany.Address2));
					m_commandSQL.Parameters.Add(	new SqlParameter("@PostalCode", voCompany.Postalcode));
					m_commandSQL.Parameters.Add(	new SqlParameter("@City", voCompany.City));
					m_commandSQL.Parameters.Add(	new SqlParameter("@EMail", voCompany.EMail));
					m_commandSQL.Parameters.Add(	new SqlParameter("@Telephone", voCompany.Telephone));
					m_commandSQL.Parameters.Add(	new SqlParameter("@Fax", voCompany.FAX));
					m_commandSQL.Parameters.Add(	new SqlParameter("@Contact",voCompany.Contact));
					m_commandSQL.Parameters.Add(	new SqlParameter("@StorageMnths", voCompany.StorageMonths));
					m_commandSQL.Parameters.Add(	new SqlParameter("@DBName",voCompany.DBName));
					m_commandSQL.Parameters.Add(	new SqlParameter("@DBServer",DBConn.m_strAdminDBServer));
					m_commandSQL.Parameters.Add(	new SqlParameter("@DBUser",DBConn.m_strAdminDBUser));
					m_commandSQL.Parameters.Add(	new SqlParameter("@DBPwd",DBConn.m_strAdminDBPassword));
					m_commandSQL.Parameters.Add(	new SqlParameter("@UpdateUser",Globals.UserCode));				
					m_commandSQL.Parameters.Add(	new SqlParameter("@UpdateDate",DateTime.Now));
					m_commandSQL.Parameters.Add(	new SqlParameter("@RemindAfter",voCompany.RemindAfter));
					m_commandSQL.Parameters.Add(	new SqlParameter("@Source","M"));				
					m_commandSQL.Parameters.Add(	new SqlParameter("@CountryCode",voCompany.CountryCode));				
					m_commandSQL.Parameters.Add(	new SqlParameter("@TimeZone",voCompany.TimeZone));
					m_commandSQL.Parameters.Add(	new SqlParameter("@TimeZoneOffset",voCompany.TimeZoneOffset));
					m_commandSQL.Parameters.Add(	new SqlParameter("@AdjustClock",sAdjClock));
					m_commandSQL.Parameters.Add(	new SqlParameter("@IFSVUFile",voCompany.IFSVUFile));
					m_commandSQL.Parameters.Add(	new SqlParameter("@IFSDCFile",voCompany.IFSDCFile));
					m_commandSQL.Parameters.Add(	new SqlParameter("@IFSSVFile", voCompany.IFSSVFile));
					m_commandSQL.Parameters.Add(	new SqlParameter("@ArchiveVUFile",voCompany.ArchiveVUFile));
					m_commandSQL.Parameters.Add(	new SqlParameter("@ArchiveDCFile",voCompany.ArchiveDCFile));
					tempint = m_commandSQL.ExecuteNonQuery();
					if(tempint >= 0)
					{
						// As on the creation path, the largest account id is taken as the new one
						// and returned to the caller through `voCompany`.
						string strQ = "Select max(kf_account_id) from KT_ACCOUNT";
						m_commandSQL.Transaction = trans;
						m_commandSQL.CommandText = strQ;
						iAccId = Convert.ToInt32(m_commandSQL.ExecuteScalar());
						voCompany.CompanyID = iAccId.ToString();

						// getting the new admin user's operator code to be inserted
						m_commandSQL.Parameters.Clear();
						// The operator code comes from the same `KF_OPER_CODE` sequence used on
						// the creation path.
						m_commandSQL.CommandType = CommandType.StoredProcedure;
						m_commandSQL.CommandText ="GetNextVal_Admin";
						SqlParameter prmSeqName1 = m_commandSQL.Parameters.Add("@seq_name", SqlDbType.VarChar,20);
						prmSeqName1.Direction = ParameterDirection.Input;
						SqlParameter prmRetVal = m_commandSQL.Parameters.Add("@retval", SqlDbType.BigInt);
						prmRetVal.Direction = ParameterDirection.Output;
						prmSeqName1.Value = "KF_OPER_CODE";
						m_commandSQL.ExecuteNonQuery();
						int iOperCode = Convert.ToInt32(m_commandSQL.Parameters["@retval"].Value); 

					
						strQuery = "insert into kt_login_details"+
							"(kf_oper_code,kf_role_code,kf_account_id,kf_user_code,kf_user_name,kf_password,kf_active_from,"+
							"kf_active_to,kf_audit_yes_no,kf_oper_status,kf_user_category,kf_failed_tries,kf_last_logindate,kf_lang_code,"+
							"kf_email_id,kf_remarks,kf_loginname_update,kf_chgpass_login,kf_attach_all_sites,kf_update_user,kf_update_date,kf_password_from )"+
							" values"+
							"(@OperCode,@RoleCode,@AccountID,@UserCode,@UserName,@Pwd,@ActiveFrom,@ActiveTo,@Audit,"+
							"@OperStatus,@UserCat,@FailedTries,@LstLoginDate,@LangCode,@EmailId,@Remarks,@LoginNameUpdate"+
							",@ChgPassLogin,@AttachAllSites,@UpdateUser,@UpdateDate,@PwdFrom)";
						m_commandSQL.CommandType = CommandType.Text;
						m_commandSQL.CommandText = strQuery;
						m_commandSQL.Transaction = trans;
						int iZero = 0;
						m_commandSQL.Parameters.Clear();
						m_commandSQL.Parameters.Add(new SqlParameter("@OperCode",iOperCode));
						// This path uses fixed values, role '1' and, below, language 'ENG',
						// instead of reading them from `KT_ROLES` and `KT_LANGUAGE`.
						m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode","1"));
						m_commandSQL.Parameters.Add(new SqlParameter("@AccountID",iAccId));
						m_commandSQL.Parameters.Add(new SqlParameter("@UserCode","admin"));
						m_commandSQL.Parameters.Add(new SqlParameter("@UserName","Company Manager"));
						m_commandSQL.Parameters.Add(new SqlParameter("@Pwd",EncryptionHandler.Encrypt("ADMIN")));
						m_commandSQL.Parameters.Add(new SqlParameter("@ActiveFrom",DateTime.Now));
						m_commandSQL.Parameters.Add(new SqlParameter("@ActiveTo",DBNull.Value));
						m_commandSQL.Parameters.Add(new SqlParameter("@Audit","Y"));
						m_commandSQL.Parameters.Add(new SqlParameter("@OperStatus","A"));
						m_commandSQL.Parameters.Add(new SqlParameter("@UserCat","CMG"));
						m_commandSQL.Parameters.Add(new SqlParameter("@FailedTries",iZero));
						m_commandSQL.Parameters.Add(new SqlParameter("@LstLoginDate",DateTime.Now));
						m_commandSQL.Parameters.Add(new SqlParameter("@LangCode","ENG"));
						m_commandSQL.Parameters.Add(new SqlParameter("@EmailId",""));
						m_commandSQL.Parameters.Add(new SqlParameter("@Remarks",""));
						m_commandSQL.Parameters.Add(new SqlParameter("@LoginNameUpdate","N"));
						m_commandSQL.Parameters.Add(new SqlParameter("@ChgPassLogin","Y"));
						m_commandSQL.Parameters.Add(new SqlParameter("@AttachAllSites","Y"));									
						m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser",Globals.UserCode));
						m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate",DateTime.Now));
						m_commandSQL.Parameters.Add(new SqlParameter("@PwdFrom",DateTime.Now));
						tempint = m_commandSQL.ExecuteNonQuery();

								
						if(tempint >= 0)
						{
							// This path commits and returns 0 without calling
							// `CreateParamSettings` or `CreateSessionInfo`.
							trans.Commit();
							return 0;
						}
						else
						{
							//rollback if the insert query fail into KT_LOGIN table,else old transacts will be committed
							//hence data will be corrupted
							trans.Rollback();
							return -170;
						}
					}
					else
					{
						//rollback if the insert query fail into KT_ACCOUNT table,else old transacts will be committed
						//hence data will be corrupted
						trans.Rollback();
						return -170;
					}
				
				}
				#endregion
			}
			catch(SqlException sqlex)
			{
				// After `Commit` or `Rollback`, a `SqlTransaction`'s `Connection` property returns
				// null, so this test skips a second rollback of a finished transaction.
				if(trans != null && trans.Connection != null)
					trans.Rollback();
				Logger.GetInstance().Log("Error : " + sqlex.Message + "","InsertCompanyDetails","DBUtilities");
				// Only failures while the new database is still being built drop it; failures
				// during account registration leave it in place.
				if(bNewDBPending)
				{
					if(progbar != null)
						progbar.Close();
					// Removes the partly built database so a retry can create it again.
					DropDatabase(voCompany.DBName);
				}

				// Every SQL error is reported as -170, whatever its server error number; details
				// go only to the log.
				return -170;
			}
			catch(Exception exp)
			{
				if(trans != null && trans.Connection != null)
					trans.Rollback();
				Logger.GetInstance().Log("Error : " + exp.Message + "","InsertCompanyDetails","DBUtilities");
				if(bNewDBPending)
				{
					if(progbar != null)
						progbar.Close();
					DropDatabase(voCompany.DBName);
				}

				// Non-SQL failures, such as a missing script file, bad XML, a bad `CompanyID` or
				// the `Substring` error above, also return -170 after the same rollback and
				// cleanup.
				return -170;
			}			
		}
	}
}
