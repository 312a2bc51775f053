/*
 * Creates a company account in the admin database, creates its first login, and also offers a raw
 * SQL executor and a duplicate-code check. InsertCompanyDetailsUpdateDB inserts the KT_ACCOUNT
 * row, reads back its id, fetches a role code and a sequence number, then inserts the
 * KT_LOGIN_DETAILS row, all in one transaction on the admin connection. Only after that commit
 * does it call CreateParamSettings and CreateSessionInfo, so their failures leave the committed
 * rows in place. The class field m_commandSQL is shared state: InsertCompanyDetailsUpdateDB and
 * ExecuteGeneralQuery each replace it with a new SqlCommand. Failures are reported as negative
 * return codes rather than thrown exceptions.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

/****************************************************************************
 * DESCRIPTION: Class which contains methods for inserting company details into Admin database.
 * INTERFACES: None.
 * DEPENDENCIES: Legend database, Operator database.
 *****************************************************************************/

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBUtilities
    {
        /// <summary>
        /// DESCRIPTION: This method inserts company information into Admin database.
        /// PARAMETERS: 
        ///      <IN>
        ///         -
        ///      </IN>
        ///      <OUT>
        ///         -
        ///      </OUT>
        /// RETURNS: 0 if success.
        /// </summary>
        public int InsertCompanyDetailsUpdateDB(ref VOCompanyDetails voCompany)
        {
            Logger.GetInstance().Log("Enter Function", "SaveCompanyDetails", "DBUtilities.cs") ;

            // Declared outside the try so both catch blocks can see whether a transaction is still
            // open and roll it back.
            SqlTransaction Tr= null;

            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // BeginTransaction requires an open connection, so this relies on GetConnection
                // returning one already opened.
                Tr = objConn.BeginTransaction();

                // Replaces the shared m_commandSQL field; every later statement in this method
                // reuses this one command object, so its Transaction must stay set to Tr or the
                // server rejects the command on a connection with a pending transaction.
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = Tr;
                m_commandSQL.Connection = Tr.Connection;
              

                // CompanyID is a string; a null string converts to 0, while non-numeric text
                // throws FormatException, which the general catch turns into -170.
                int intAccountID =   Convert.ToInt32(voCompany.CompanyID) ;
            
                String strSql =  "INSERT INTO KT_ACCOUNT (KF_COMPANY_CODE,KF_ACCOUNT_DESC,KF_ADDRESS_LINE1,KF_ADDRESS_LINE2,KF_POST_CODE ,KF_CITY,KF_EMAIL_ID,KF_PHONE_NO,KF_FAX_NO,KF_CONTACT,KF_NO_STORAGE_MONTHS,kf_db_name,kf_db_server,kf_db_user,kf_db_password,KF_UPDATE_USER,KF_UPDATE_DATE,KF_REMIND_AFTER,KF_SOURCE, KF_COUNTRY_CODE, KF_TIMEZONE, KF_TIMEZONE_OFFSET, KF_ADJUST_CLOCK, KF_VU_IFSDAYS, KF_DC_IFSDAYS, KF_SV_IFSDAYS, KF_VU_ARCHIVEMONTHS, KF_DC_ARCHIVEMONTHS, KF_SITE_CODE) VALUES (@CompanyCode,@Desc,@Address1,@Address2,@PostalCode,@City,@EMail,@Telephone,@Fax,@Contact,@StorageMnths,@DBName,@DBServer,@DBUser,@DBPwd,@UpdateUser,@UpdateDate,@RemindAfter,@Source, @CountryCode, @TimeZone, @TimeZoneOffset, @AdjustClock, @IFSVUFile, @IFSDCFile, @IFSSVFile, @ArchiveVUFile, @ArchiveDCFile, @SiteCode)";
                String strDaylightChange = null;
                // The boolean is stored as a one-letter flag in KF_ADJUST_CLOCK: true becomes "Y",
                // false becomes "N".
                if (voCompany.DaylightChange)
                {
                    strDaylightChange = "Y";
                }
                else
                {
                    strDaylightChange = "N";
                }

                m_commandSQL.CommandType = CommandType.Text;
                m_commandSQL.CommandText = strSql;
                // Only the statement text is logged; parameter values are not.
                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "SaveCompanyDetails", "DBUtilities");
            
                m_commandSQL.Parameters.Clear();
                // Any voCompany property that is null makes its SqlParameter count as not
                // supplied, so the insert throws a SqlException, the transaction is rolled back
                // and -170 is returned; a NULL column needs DBNull.Value instead.
                m_commandSQL.Parameters.Add(new SqlParameter("@AccountID", intAccountID));
                m_commandSQL.Parameters.Add(new SqlParameter("@CompanyCode", voCompany.CompanyCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@Desc", voCompany.CompanyDescription));
                m_commandSQL.Parameters.Add(new SqlParameter("@Address1", voCompany.Address1));
                m_commandSQL.Parameters.Add(new SqlParameter("@Address2", voCompany.Address2));
                m_commandSQL.Parameters.Add(new SqlParameter("@PostalCode", voCompany.Postalcode));
                m_commandSQL.Parameters.Add(new SqlParameter("@City", voCompany.City));
                m_commandSQL.Parameters.Add(new SqlParameter("@EMail", voCompany.EMail));
                m_commandSQL.Parameters.Add(new SqlParameter("@Telephone", voCompany.Telephone));
                m_commandSQL.Parameters.Add(new SqlParameter("@Fax", voCompany.FAX));
                m_commandSQL.Parameters.Add(new SqlParameter("@Contact", voCompany.Contact));
                m_commandSQL.Parameters.Add(new SqlParameter("@StorageMnths", voCompany.StorageMonths));
                m_commandSQL.Parameters.Add(new SqlParameter("@DBName", voCompany.DBName));
                // Server, user and password are copied from the static DBConn fields rather than
                // from voCompany, so each new account row records the current admin connection
                // settings.
                m_commandSQL.Parameters.Add(new SqlParameter("@DBServer", DBConn.m_strAdminDBServer));
                m_commandSQL.Parameters.Add(new SqlParameter("@DBUser", DBConn.m_strAdminDBUser));
                m_commandSQL.Parameters.Add(new SqlParameter("@DBPwd", DBConn.m_strAdminDBPassword));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_commandSQL.Parameters.Add(new SqlParameter("@RemindAfter", voCompany.RemindAfter));
                m_commandSQL.Parameters.Add(new SqlParameter("@Source", "M"));
                m_commandSQL.Parameters.Add(new SqlParameter("@CountryCode", voCompany.CountryCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@TimeZone", voCompany.TimeZone));
                m_commandSQL.Parameters.Add(new SqlParameter("@TimeZoneOffset", voCompany.TimeZoneOffset));
                m_commandSQL.Parameters.Add(new SqlParameter("@AdjustClock", strDaylightChange));
                m_commandSQL.Parameters.Add(new SqlParameter("@IFSVUFile", voCompany.IFSVUFile));
                m_commandSQL.Parameters.Add(new SqlParameter("@IFSDCFile", voCompany.IFSDCFile));
                m_commandSQL.Parameters.Add(new SqlParameter("@IFSSVFile", voCompany.IFSSVFile));
                m_commandSQL.Parameters.Add(new SqlParameter("@ArchiveVUFile", voCompany.ArchiveVUFile));
                m_commandSQL.Parameters.Add(new SqlParameter("@ArchiveDCFile", voCompany.ArchiveDCFile));
                m_commandSQL.Parameters.Add(new SqlParameter("@SiteCode", voCompany.DefSiteCode));

                // For this INSERT, ExecuteNonQuery returns the affected row count, normally 1; -1
                // appears only when the count is unavailable, and an actual SQL failure throws
                // instead of returning a negative value.
                int returnVal =  m_commandSQL.ExecuteNonQuery();
                if (returnVal < 0)
                {
                    Tr.Rollback();
                    // -170 is the code this method uses for every failure except a negative result
                    // passed through from CreateParamSettings.
                    return -170;
                }
                // COMPANY INSERT OVER

                strSql = "Select max(kf_account_id) from KT_ACCOUNT where KF_COMPANY_CODE = @CompanyCode";
                // Parameters are not cleared here, so @CompanyCode from the insert is still bound
                // and supplies the WHERE value; the other leftover parameters are sent but unused
                // by the query.
                m_commandSQL.Transaction = Tr;
                m_commandSQL.CommandText = strSql;
                // This reads back the identifier the insert above assigned. It picks the row with
                // the new company code, and runs inside Tr so it sees the
                // uncommitted row.
                intAccountID = Convert.ToInt32(m_commandSQL.ExecuteScalar());

                // to set new company ID into the object and return to MMI.
                voCompany.CompanyID = intAccountID.ToString();

                strSql = "Select kf_role_Code from KT_ROLES where kf_source='S'";
                m_commandSQL.Transaction = Tr;
                m_commandSQL.CommandText = strSql;
                // ExecuteScalar yields the first column of the first row; if no role has that
                // source, it returns null and Convert.ToString gives an empty string, which is
                // then inserted as the login's role code.
                string strRoleCode = Convert.ToString(m_commandSQL.ExecuteScalar());

                // Login Details insert
                int intOperCode;

            
                // Must be cleared before switching to StoredProcedure, because every parameter
                // still on the command would be passed to the procedure as an argument.
                m_commandSQL.Parameters.Clear();
                
                // Get oper code
                m_commandSQL.Parameters.Clear();
                m_commandSQL.CommandType = CommandType.StoredProcedure;
                m_commandSQL.CommandText =   "GetNextVal_Admin";

                // The sequence name "KF_OPER_CODE" is 12 characters, within the 20-character
                // VarChar size declared here.
                SqlParameter spnSqlParam2 = m_commandSQL.Parameters.Add("@seq_name", System.Data.SqlDbType.VarChar, 20);
                spnSqlParam2.Direction = ParameterDirection.Input;

                SqlParameter param3 = m_commandSQL.Parameters.Add("@retval", System.Data.SqlDbType.BigInt);
                param3.Direction = ParameterDirection.Output;
                
                spnSqlParam2.Value = "KF_OPER_CODE";

                m_commandSQL.ExecuteNonQuery();
                // The output parameter is read only after ExecuteNonQuery returns; the BigInt
                // value is narrowed to int, and a value above Int32.MaxValue throws
                // OverflowException, which rolls back and returns -170.
                intOperCode = Convert.ToInt32(m_commandSQL.Parameters["@retval"].Value);


                // End of Get oper Code


                string strSql1 = "insert into kt_login_details" +
                                    "(kf_oper_code," +
                                    "kf_role_code," +
                                    "kf_account_id," +
                                    "kf_user_code," +
                                    "kf_user_name," + "kf_password," +
                                    "kf_active_from," +
                                    "kf_active_to," +
                                    "kf_audit_yes_no," +
                                    "kf_oper_status," +
                                    "kf_user_category," +
                                    "kf_failed_tries," +
                                    "kf_last_logindate," +
                                    "kf_lang_code," +
                                    "kf_email_id," +
                                    "kf_remarks," +
                                    "kf_loginname_update," +
                                    "kf_chgpass_login," +
                                    "kf_attach_all_sites," +                 
                                    "kf_update_user," +
                                    "kf_update_date," +
                                    "kf_password_from " +
                    				") values (" +
                                    "@OperCode," +
                                    "@RoleCode," +
                                    "@AccountID," +
                                    "@UserCode," +
                                    "@UserName," + "@Pwd," +
                                    "@ActiveFrom," +
                                    "@ActiveTo," +
                                    "@Audit," +
                                    "@OperStatus," +
                                    "@UserCat," +
                                    "@FailedTries," +
                                    "@LstLoginDate," +
                                    "@LangCode," +
                                    "@EmailId," +
                                    "@Remarks," +
                                    "@LoginNameUpdate," +
                                    "@ChgPassLogin," +
                                    "@AttachAllSites," +
                                    "@UpdateUser," +
                                    "@UpdateDate," +
                                    "@PwdFrom" + ")";

                m_commandSQL.CommandType = CommandType.Text;
                m_commandSQL.CommandText = strSql1;

                int intLoginCounter = 0;
               
                // Removes @seq_name and @retval so they are not sent with the text INSERT that
                // follows.
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", intOperCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                // intAccountID now holds the id read back from KT_ACCOUNT, which ties this login
                // to the account inserted above.
                m_commandSQL.Parameters.Add(new SqlParameter("@AccountID", intAccountID));
                m_commandSQL.Parameters.Add(new SqlParameter("@UserCode", "admin"));
                m_commandSQL.Parameters.Add(new SqlParameter("@UserName", "Company Manager"));
                // The password is stored only after passing through EncryptionHandler.Encrypt.
                m_commandSQL.Parameters.Add(new SqlParameter("@Pwd", EncryptionHandler.Encrypt("ADMIN")));
                m_commandSQL.Parameters.Add(new SqlParameter("@ActiveFrom", DateTime.Now));
                m_commandSQL.Parameters.Add(new SqlParameter("@ActiveTo", System.DBNull.Value));
                m_commandSQL.Parameters.Add(new SqlParameter("@Audit", "Y"));
                m_commandSQL.Parameters.Add(new SqlParameter("@OperStatus", "A"));
                m_commandSQL.Parameters.Add(new SqlParameter("@UserCat", "CMG"));
                // A new login starts with zero failed tries.
                m_commandSQL.Parameters.Add(new SqlParameter("@FailedTries", intLoginCounter));
                m_commandSQL.Parameters.Add(new SqlParameter("@LstLoginDate", DateTime.Now));
                m_commandSQL.Parameters.Add(new SqlParameter("@LangCode", "ENG"));
                m_commandSQL.Parameters.Add(new SqlParameter("@EmailId",""));
                m_commandSQL.Parameters.Add(new SqlParameter("@Remarks", ""));
                m_commandSQL.Parameters.Add(new SqlParameter("@LoginNameUpdate", "N"));
                m_commandSQL.Parameters.Add(new SqlParameter("@ChgPassLogin", "Y"));
                m_commandSQL.Parameters.Add(new SqlParameter("@AttachAllSites", "Y"));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_commandSQL.Parameters.Add(new SqlParameter("@PwdFrom", DateTime.Now));

                // As with the account insert, a negative count rolls back both inserts, because
                // they share Tr.
                returnVal = m_commandSQL.ExecuteNonQuery();
                if (returnVal < 0)
                {
                    Tr.Rollback();
                    return -170;
                }

                // Commits the account row and the login row together; neither becomes visible to
                // other connections before this point.
                Tr.Commit();
                // Clearing Tr stops the catch blocks from calling Rollback on a committed
                // transaction, which would itself throw.
                Tr = null;

                // Fill DB globals.
                DBGlobals objDBGlobal = new DBGlobals();
                // Runs after the commit with the company's DBName, outside the transaction.
                objDBGlobal.UpdateSiteCountFromDB(voCompany.DBName);
            


           //     Login over

          
                returnVal = CreateParamSettings( intOperCode,voCompany.DBName,voCompany );

                // A negative code from CreateParamSettings is returned unchanged, while the
                // company and login rows remain committed.
                if (returnVal < 0)
                    return returnVal;

                // Any negative result here is reported as -170, not as the code CreateSessionInfo
                // produced.
                returnVal = CreateSessionInfo(intOperCode);

                if (returnVal < 0)
                    return -170;

                
                // 0 means all steps succeeded, and voCompany.CompanyID now carries the new account
                // id for the caller.
                return 0;
            }
            catch (System.Data.SqlClient.SqlException SQLDBException)
            {
                // Tr is null when the failure happens before BeginTransaction or after the
                // commit, so the rollback is skipped in those cases.
                if (Tr != null)
                    Tr.Rollback();
                // The SQL error message is logged before it is reduced to the single -170 code.
                Logger.GetInstance().Log("Error : " + SQLDBException.Message, "InsertCompanyDetailsUpdateDB", "DBUtilities");
                return -170;// REFERENCE UPDATION ERRROR.
            }
            catch (Exception ex)
            {
                if (Tr != null)
                    Tr.Rollback();
                // Non-SQL failures, such as conversion or overflow errors, end up here with the
                // same -170 result.
                Logger.GetInstance().Log("Error : " + ex.Message, "InsertCompanyDetailsUpdateDB", "DBUtilities");
                return -170;// REFERENCE UPDATION ERRROR.
            }
        }

        /// <summary>
        /// Runs the given SQL text as-is on the admin connection, with no parameters and no
        /// transaction, so each statement commits on its own. It returns 0 on success and maps
        /// failures to codes: SQL error 156 returns positive 156, SQL error 5123 returns -5123, and
        /// any other error returns -170. A caller that only tests for a negative result will
        /// therefore treat error 156 as success.
        /// </summary>
        public int ExecuteGeneralQuery(string SQL)
        {
            SqlTransaction Tr= null;
            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                m_commandSQL = new SqlCommand();
                // CommandType stays at its default, Text, so SQL is sent as a plain batch.
                m_commandSQL.Connection= objConn;
                m_commandSQL.CommandText =  SQL;
                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "ExecuteQuery", "DBUtilities");
                m_commandSQL.ExecuteNonQuery();

                return 0;
            }
            catch (System.Data.SqlClient.SqlException SQLDBException)
            {
                Logger.GetInstance().Log("Error : " + SQLDBException.Message, "ExecuteGeneralQuery", "DBUtilities");
                // The SqlException.Number field selects the return code; the message is logged
                // first in every case.
                if (SQLDBException.Number == 156)
                    return 156;
                else if (SQLDBException.Number == 5123)
                    return -5123;
                else
                    return -170;// REFERENCE UPDATION ERRROR.
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "ExecuteGeneralQuery", "DBUtilities");
                return -170;// REFERENCE UPDATION ERRROR.
            }
        }

        /// <summary>
        /// 
        /// DESCRIPTION: Checks whether the passed company code already exists in admin db or not.
        /// PARAMETERS: 
        /// <IN> 
        ///   - incompanycode: Company code to be checked.
        /// </IN>
        /// <OUT> 
        /// -458 for DB Error.
        /// 1- Company code already exists.
        /// 0- Company code does not exist.
        /// 
        /// </OUT>
        /// DEPENDENCIES: None.
        /// </summary>
        /// 
        public int CheckDuplicateCompanyCode(string inCompanyCode)
        {
            // Returns 1 when any row matches, 0 when none does, and -458 on any error; a null
            // inCompanyCode counts as an unsupplied parameter and yields -458.
            try
            {
                DataSet objDataset = new DataSet();
                SqlConnection objConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
              
                // Both sides are upper-cased, so the match ignores case: "abc" finds a stored
                // "ABC".
                String strQuery = "select kf_company_code from kt_account where upper(kf_company_code) = upper(@inCompanyCode)";
                Logger.GetInstance().Log("Query = " + strQuery, "CheckDuplicateCompanyCode", "DBUtilities");
                SqlCommand objSqlComm = new SqlCommand(strQuery, objConn);
                objSqlComm.Parameters.Add(new SqlParameter("@inCompanyCode", inCompanyCode));
              
                SqlDataAdapter objSqlAdapter = new SqlDataAdapter(objSqlComm);
                // The fill result is stored under the table name "KT_ACCOUNT" so the row count
                // below can look the table up by that name.
                objSqlAdapter.Fill(objDataset,"KT_ACCOUNT");

                // Only the presence of a row matters; the returned code values themselves are not
                // read.
                if (objDataset.Tables["KT_ACCOUNT"].Rows.Count > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Data.SqlClient.SqlException  SQLDBException)
            {
                Logger.GetInstance().Log("Error : " + SQLDBException.Message, "CheckDuplicateCompanyCode", "DBUtilities");
                return -458;//NON VDMS DATABASE (SQLServer DB Error)
            }
            catch(Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckDuplicateCompanyCode", "DBUtilities");
                return -458;
            }
        }


    }//end of class
}//end of namespace
