/*
 * Maintains company accounts in the admin database. UpdateCompanyDetails rewrites a KT_ACCOUNT row
 * under a timestamp check and a transaction, then refreshes site counts for the old and new
 * account databases and rebuilds parameter settings for the account's CMG login. DropDatabase
 * removes a database by name. checkSiteExists opens an account database directly and renames its
 * site with code 1 after the company code. CheckDBAssociated tests whether any account already
 * points at a database name. Each method logs failures and returns a Common.ReturnValues code
 * rather than throwing, and several replace the shared m_commandSQL field on each call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBUtilities
    {
        /// <summary>
        /// Saves edited details for the account whose ID is CompanyCode and returns a code. It
        /// returns RC_COMPANY_UPD_NOREC when no timestamp row is found, RC_NOREC_UPD when the
        /// timestamp differs, RC_COMPANY_UPD on rollback or error, and otherwise
        /// CreateParamSettings' result. The order matters: timestamp check, read the old database
        /// name, update and commit, then site recount and parameter rebuild.
        /// </summary>
        public int UpdateCompanyDetails(ref VOCompanyDetails voCompany, string CompanyCode)
        {
            Logger.GetInstance().Log("Enter Function", "UpdateCompanyDetails", "DBUtilities.cs");
            SqlTransaction trans = null;
            DataSet dsTemp = new DataSet();

            try
            {
                // Fills dsTemp with the stored change timestamp for voCompany.CompanyID; an empty
                // first table is treated as no record to update.
                GetCompanyDetTimeStamp(voCompany.CompanyID,ref dsTemp);
                if (dsTemp.Tables[0].Rows.Count > 0)//Added for time stamp check in company details update 
                {
                    // Both sides go through Convert.ToDateTime, so only the instants are compared,
                    // not their text. If the row's timestamp differs from the one cached in
                    // Globals.strTimeStamp_CompanyDet, the row changed since that value was
                    // cached, and nothing is written.
                    if (Convert.ToDateTime(dsTemp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_CompanyDet)) != 0)
                    {
                        return (int)Common.ReturnValues.RC_NOREC_UPD;
                    }
                    int CompanyID;
                    // Reads the account's current database name before the update overwrites
                    // kf_db_name, so the old database can be recounted after commit. With no
                    // matching row ExecuteScalar returns null and ToString throws into the general
                    // catch while trans is still null.
                    string SQL = "select kf_db_name from KT_ACCOUNT where KF_ACCOUNT_ID = @AccountID";
                    SqlConnection cnn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                    SqlCommand myCommand = new SqlCommand(SQL, cnn);
                    myCommand.Parameters.Add(new SqlParameter("@AccountID", CompanyCode));
                    string DBName =myCommand.ExecuteScalar().ToString();
                    // The transaction starts on a freshly fetched connection; the update command
                    // takes its connection from trans, so command and transaction always share one
                    // connection.
                    cnn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                    trans = cnn.BeginTransaction();
                    m_commandSQL = new SqlCommand();

                    // A non-numeric CompanyCode throws here after the transaction has begun, so
                    // the catch rolls it back.
                    CompanyID = Convert.ToInt32(CompanyCode);
                    string strUpdateSQL = "Update KT_ACCOUNT set " +
                        "KF_COMPANY_CODE =@CompanyCode," +
                        "KF_ACCOUNT_DESC = @Desc, " +
                        "KF_ADDRESS_LINE1 =@Address1," +
                        "KF_ADDRESS_LINE2 =@Address2," +
                        "KF_POST_CODE =@PostalCode," +
                        "KF_CITY =@City," +
                        "KF_EMAIL_ID =@EMail," +
                        "KF_PHONE_NO =@Telephone," +
                        "KF_FAX_NO =@Fax," +
                        "KF_CONTACT =@Contact," +
                        "KF_NO_STORAGE_MONTHS = @StorageMnths," +
                        "kf_db_name =@DBName," +
                        "kf_db_server =@DBServer," +
                        "kf_db_user =@DBUser ," +
                        "kf_db_password =@DBPwd , " +
                        "KF_UPDATE_USER =@UpdateUser," +                        
                        "KF_UPDATE_DATE =Convert(datetime,getdate(),103)," +
                        "KF_REMIND_AFTER= @RemindAfter, " +
                        "KF_COUNTRY_CODE = @CountryCode, " +
                        "KF_TIMEZONE = @TimeZone, " +
                        "KF_TIMEZONE_OFFSET = @TimeZoneOffset, " +
                        "KF_ADJUST_CLOCK = @AdjustClock, " +
                        "KF_VU_IFSDAYS = @IFSVUFile, " +
                        "KF_DC_IFSDAYS = @IFSDCFile, " +
                        "KF_SV_IFSDAYS = @IFSSVFile, " +
                        "KF_VU_ARCHIVEMONTHS = @ArchiveVUFile, " +
                        "KF_DC_ARCHIVEMONTHS = @ArchiveDCFile, " +
                        "KF_SITE_CODE = @SiteCode" +
                        " where KF_ACCOUNT_ID= @AccountID ";

                    // AdjustClock is stored as a 'Y'/'N' flag derived from
                    // voCompany.DaylightChange.
                    string strChgDaylight = null;
                    if (voCompany.DaylightChange)
                    {
                        strChgDaylight = "Y";
                    }
                    else
                    {
                        strChgDaylight = "N";
                    }

                    m_commandSQL.CommandText = strUpdateSQL;
                    m_commandSQL.Transaction = trans;
                    m_commandSQL.Connection = trans.Connection;
                    m_commandSQL.Parameters.Add(new SqlParameter("@AccountID",  CompanyID));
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
                    // Server, user and password are always written from the admin connection
                    // settings in DBConn, not from voCompany.
                    m_commandSQL.Parameters.Add(new SqlParameter("@DBServer", DBConn.m_strAdminDBServer));
                    m_commandSQL.Parameters.Add(new SqlParameter("@DBUser", DBConn.m_strAdminDBUser));
                    m_commandSQL.Parameters.Add(new SqlParameter("@DBPwd", DBConn.m_strAdminDBPassword));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser", Common.Globals.UserCode));                    
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                    m_commandSQL.Parameters.Add(new SqlParameter("@RemindAfter", voCompany.RemindAfter));
                    m_commandSQL.Parameters.Add(new SqlParameter("@CountryCode", voCompany.CountryCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@TimeZone", voCompany.TimeZone));
                    m_commandSQL.Parameters.Add(new SqlParameter("@TimeZoneOffset", voCompany.TimeZoneOffset));
                    m_commandSQL.Parameters.Add(new SqlParameter("@AdjustClock", strChgDaylight));
                    m_commandSQL.Parameters.Add(new SqlParameter("@IFSVUFile", voCompany.IFSVUFile));
                    m_commandSQL.Parameters.Add(new SqlParameter("@IFSDCFile", voCompany.IFSDCFile));
                    m_commandSQL.Parameters.Add(new SqlParameter("@IFSSVFile", voCompany.IFSSVFile));
                    m_commandSQL.Parameters.Add(new SqlParameter("@ArchiveVUFile", voCompany.ArchiveVUFile));
                    m_commandSQL.Parameters.Add(new SqlParameter("@ArchiveDCFile", voCompany.ArchiveDCFile));
                    m_commandSQL.Parameters.Add(new SqlParameter("@SiteCode", voCompany.DefSiteCode));

                    Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "UpdateCompanyDetails", "DBUtilities");

                    // ExecuteNonQuery returns the number of rows the UPDATE changed, so 0 (no row
                    // with that account ID) still passes this test and is committed.
                    int Count = m_commandSQL.ExecuteNonQuery();
                    if (Count >= 0)
                    { 
                        trans.Commit();

                        DBGlobals DBOBJ = new DBGlobals();
                        // The old name read before the update goes to
                        // UpdateSiteCountOnCompanyDelete and the new voCompany.DBName to
                        // UpdateSiteCountFromDB; when the name is unchanged both target the same
                        // database. These run after commit, outside the transaction.
                        DBOBJ.UpdateSiteCountOnCompanyDelete(DBName);
                        DBOBJ.UpdateSiteCountFromDB(voCompany.DBName);

                        //To update admin logins to operator login of the site.                        
                        SQL = "Select kf_oper_code from KT_LOGIN_DETAILS where kf_account_id=" + CompanyID + " and KF_USER_CATEGORY = 'CMG'";
                        // Runs on cnn without the committed transaction. If the account has no CMG
                        // login, ExecuteScalar returns null and Convert.ToInt32 turns it into 0,
                        // which is passed on as AdminID.
                        m_commandSQL = new SqlCommand(SQL, cnn);
                        m_commandSQL.CommandType = CommandType.Text;
                        m_commandSQL.CommandText = SQL;
                        int AdminID;
                        AdminID = Convert.ToInt32(m_commandSQL.ExecuteScalar());

                        int RetVal;
                        // The caller receives CreateParamSettings' code as the final result, not a
                        // fixed success value.
                        RetVal = CreateParamSettings(AdminID, voCompany.DBName, voCompany);

                        return RetVal;                        
                    }
                    else
                    {
                        trans.Rollback();
                        return (int)Common.ReturnValues.RC_COMPANY_UPD;
                    }
                }                
                else
                    return (int)Common.ReturnValues.RC_COMPANY_UPD_NOREC;
            }
            catch (System.Data.SqlClient.SqlException SQLexp)
            {
                // trans.Connection becomes null once the transaction is committed or rolled back,
                // so this rollback only happens for failures before commit. An exception in the
                // post-commit steps still returns RC_COMPANY_UPD although the account row is
                // already saved.
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                Logger.GetInstance().Log("Error : " + SQLexp.Message, "UpdateCompanyDetails", "DBUtilities");
                return (int)Common.ReturnValues.RC_COMPANY_UPD;
            }
            catch (Exception Exp)
            {
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                Logger.GetInstance().Log("Error : " + Exp.Message, "UpdateCompanyDetails", "DBUtilities");
                return (int)Common.ReturnValues.RC_COMPANY_UPD;
            }
        }
        /// <summary>
        /// To drop an existing database
        /// </summary>
        /// <param name="DBName">Database to be deleted</param>
        /// <returns>Returns the status value</returns>
        public int DropDatabase(string DBName)
        {
            try
            {
                SqlConnection cnn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                
                m_commandSQL = new SqlCommand();

                // The name is bracket-quoted with each ']' doubled, so a]b becomes [a]]b] and is
                // read as one identifier.
                string SQL = "DROP DATABASE [" + DBName.Replace("]", "]]") + "]";
                m_commandSQL.CommandText = SQL;
                m_commandSQL.Connection = cnn;
                // DROP DATABASE is not an insert, update or delete, so on success ExecuteNonQuery
                // returns -1, and that value is what the caller receives.
                int Count = m_commandSQL.ExecuteNonQuery();
                return Count;
            }
            catch (System.Data.SqlClient.SqlException SQLexp)
            {
                Logger.GetInstance().Log("Error : " + SQLexp.Message, "DropDatabase", "DBUtilities");
                return (int)Common.ReturnValues.RC_DROP_DB;
            }
            catch (Exception Exp)
            {
                Logger.GetInstance().Log("Error : " + Exp.Message, "DropDatabase", "DBUtilities");
                return (int)Common.ReturnValues.RC_DROP_DB;
            }
        }

        /// <summary>
        /// Renames site 1 in the account database DBName to the company code, then recounts its
        /// sites. Returns RC_SUCCESS, the negated TABLE_NOT_EXISTS number when KT_SITES is missing,
        /// or RC_DROP_DB for other errors.
        /// </summary>
        public int checkSiteExists(string DBName, string CompanyCode)
        {
            // Connects straight to the named account database with the admin server and
            // credentials; with Pooling off, disposing in finally really closes the connection.
            SqlConnection sqlConnection = new SqlConnection(new SqlConnectionStringBuilder { InitialCatalog = DBName,
                DataSource = DBConn.m_strAdminDBServer, UserID = DBConn.m_strAdminDBUser, Password =
                DBConn.m_strAdminDBPassword,
                Pooling = false }.ConnectionString);
            try
            {
                DataSet dsTemp = new DataSet();
                string strSQL;
                strSQL = "select KF_SITE_CODE from KT_SITES where KF_SITE_CODE=1";
                Logger.GetInstance().Log("Query = " + strSQL, "checkSiteExists", "DBUtilities");

                // Open the connection and get the Record Count                
                sqlConnection.Open();                
                SqlDataAdapter dACommand = new SqlDataAdapter(strSQL, sqlConnection);
                dACommand.Fill(dsTemp, "KT_SITES");
                // dsTemp was created above, so once the select succeeds the update always runs; a
                // database with no site 1 row just gets an UPDATE that changes nothing.
                if (dsTemp != null)
                {
                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Connection = sqlConnection;
                    strSQL = "UPDATE KT_SITES set KF_SITE_ID=@SiteID,KF_SITE_NAME=@SiteName where KF_SITE_CODE=1";

                    m_commandSQL.CommandType = CommandType.Text;
                    m_commandSQL.CommandText = strSQL;

                    // Single quotes are removed, e.g. AB'C becomes ABC, and the result is used as
                    // both site ID and site name.
                    CompanyCode = CompanyCode.Replace("'", "");
                    m_commandSQL.Parameters.Clear();
                    m_commandSQL.Parameters.Add(new SqlParameter("@SiteID", CompanyCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@SiteName", CompanyCode));

                    // Count is not checked; RC_SUCCESS follows whether or not a row changed.
                    int Count = m_commandSQL.ExecuteNonQuery();
                    DBGlobals DBObj = new DBGlobals();
                    DBObj.UpdateSiteCountFromDB(DBName); //To update site count based on the KT_SITES table stored in account database
                    return (int)Common.ReturnValues.RC_SUCCESS;
                }
                else
                {
                    return (int)ReturnValues.RC_NOREC_SAVE;
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexp)
            {
                // A missing KT_SITES table is reported by returning that error number negated,
                // which the comment calls an old database; other SQL errors return RC_DROP_DB.
                if (SQLexp.Number == (int)Common.SqlErrorConstants.TABLE_NOT_EXISTS)
                {
                    sqlConnection.Close();
                    sqlConnection.Dispose();                
                    Logger.GetInstance().Log("Error : " + SQLexp.Message, "checkSiteExists", "DBUtilities");
                    return -(int)Common.SqlErrorConstants.TABLE_NOT_EXISTS; //Old Database
                }
                else
                    return (int)Common.ReturnValues.RC_DROP_DB; //Error
            }
            catch (Exception Exp)
            {
                Logger.GetInstance().Log("Error : " + Exp.Message, "checkSiteExists", "DBUtilities");
                return (int)Common.ReturnValues.RC_DROP_DB;
            }
            finally
            {
                sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// Returns RC_SUCCESS when a KT_ACCOUNT row already names DBName, RC_NOREC_SAVE when none
        /// does, and RC_DB_CREATE on any error.
        /// </summary>
        public int CheckDBAssociated(string DBName, string CompanyID)
        {
            try
            {
                DataSet dsReadData = new DataSet();
                dsReadData.Clear();

                SqlConnection cnn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                string strSelectSQL = "SELECT KF_DB_NAME as DBName from KT_ACCOUNT where kf_db_name = @DBName";
              
                Logger.GetInstance().Log("Query = " + strSelectSQL, "CheckDBExists", "DBUtilities");

                SqlCommand myCommand = new SqlCommand(strSelectSQL, cnn);
                myCommand.Parameters.Add(new SqlParameter("@DBName", DBName));
                // Convert.ToString turns a null result (no matching account) into an empty string,
                // so the comparison below fails instead of throwing.
                String Name = Convert.ToString(myCommand.ExecuteScalar());
                // Trimming and invariant lower-casing ignore case and surrounding spaces, so a
                // stored 'FleetDB ' matches 'fleetdb'.
                if (Name.Trim().ToLower(CultureInfo.InvariantCulture) == DBName.Trim().ToLower(CultureInfo.InvariantCulture))
                    return (int)Common.ReturnValues.RC_SUCCESS; //DB exists
                else
                    return (int)Common.ReturnValues.RC_NOREC_SAVE; //No Exists
            }
            catch (System.Data.SqlClient.SqlException SQLexp)
            {
                Logger.GetInstance().Log("Error : " + SQLexp.Message, "CheckDBExists", "DBUtilities");
                return (int)Common.ReturnValues.RC_DB_CREATE;
            }
            catch (Exception Exp)
            {
                Logger.GetInstance().Log("Error : " + Exp.Message, "CheckDBExists", "DBUtilities");
                return (int)Common.ReturnValues.RC_DB_CREATE;
            }
        }
    }
}
