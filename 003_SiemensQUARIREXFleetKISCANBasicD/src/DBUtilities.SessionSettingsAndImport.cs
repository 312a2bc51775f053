/*
 * Reads and writes the admin database and the current company database, using connections that
 * DBConn hands out by key pair ("AdminDBSQL" or "CompanyDBSQL" with "SQLFlag"). Most routines run
 * one parameterised query, fill a caller's DataSet or a ref string, and return a status code.
 * Exceptions are logged and become that code, so callers must test the return value. Several
 * routines take the operator, account or company from Globals rather than from their arguments.
 * The setup routines write session and parameter rows inside one transaction. SaveSite,
 * SaveVehicle and SaveDriver pass file rows to ImportRows, which builds one INSERT and runs it row
 * by row.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBUtilities
    {
        /// <summary>
        /// To get the Site code of a particular site
        /// </summary>
        /// <param name="siteName">site name</param>
        /// <returns>return value greater than or equal to 0</returns>
        public int CheckSite(string siteName)
        {
            // Returns the first matching site code, or 0. With no matching row, Rows[0] throws and
            // the general catch returns 0, so 0 stands for "not found" as well as for a failure.
            try
            {
                SqlConnection m_Connection = null;
                DataSet dsTemp = new DataSet();
                m_Connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                String m_strSQL;
                m_strSQL = "SELECT KF_SITE_CODE FROM KT_SITES " + "WHERE KF_SITE_NAME = @SiteName ";
                SqlDataAdapter m_DataAdapter = new SqlDataAdapter(m_strSQL, m_Connection);
                m_DataAdapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                m_DataAdapter.Fill(dsTemp, "KT_SITES");
                // The value passes through ToString before Convert.ToInt32. A NULL code becomes
                // "", which throws FormatException and so also ends in 0.
                return Convert.ToInt32(dsTemp.Tables["KT_SITES"].Rows[0][0].ToString());
            }
            catch (SqlException SQLexc)
            {
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "CheckSite", "DBUtilities");
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "CheckSite", "DBUtilities");
                return 0;
            }
        }
        /// <summary>
        /// Fills ds with every KF_SOFTWARE_NUMBER row of KT_MODULE. Returns 1 on success and 0 on
        /// failure, the reverse of the 0/-1 codes used further down.
        /// </summary>
        public int GetSoftwareNum(ref DataSet ds)
        {
            Logger.GetInstance().Log("Enter Function", "GetSoftwareNum", "DBUtilities.cs");
            String m_strSQL;
            try
            {
                SqlConnection m_Connection;
                m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // Clear empties the rows of every table in the caller's DataSet but keeps the
                // tables. Fill then adds to an empty KT_MODULE table instead of appending to old
                // rows.
                ds.Clear();
                m_strSQL = "SELECT " +
                            " KF_SOFTWARE_NUMBER" +
                           " from KT_MODULE";
                Logger.GetInstance().Log("Query = " + m_strSQL, "get software number", "DBUtilities");
                SqlDataAdapter fillDA = new SqlDataAdapter(m_strSQL, m_Connection);
                fillDA.Fill(ds, "KT_MODULE");
                return 1;
            }
            catch (SqlException SQLexc)
            {
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "GetSoftwareNum", "DBUtilities");
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetSoftwareNum", "DBUtilities");
                return 0;
            }
        }

        /// <summary>
        /// Two queries on one connection. The first finds the operator's language code; the second
        /// puts that language's description and file version into ds as table KT_LANGUAGE. Returns
        /// 1 on success, 0 on error.
        /// </summary>
        public int GetLangVer(string user, ref DataSet ds)
        {
            String m_strSQL;
            try
            {
                SqlConnection m_Connection;
                m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                ds.Clear();
                // The user argument is overwritten here, so the query always looks up
                // Globals.OperCode, whatever the caller passed.
                user = Globals.OperCode;
                m_strSQL = "SELECT " +
                            " KF_LANG_CODE" +
                           " from KT_LOGIN_DETAILS where KF_OPER_CODE=@OperCode ";
                Logger.GetInstance().Log("Query = " + m_strSQL, "get language version", "DBUtilities");
                SqlDataAdapter fillDA = new SqlDataAdapter(m_strSQL, m_Connection);
                // A null operator code is sent as DBNull. An '=' comparison with NULL matches no
                // row, so Rows[0] below throws and the method returns 0.
                fillDA.SelectCommand.Parameters.AddWithValue("@OperCode", (object)user ?? DBNull.Value);
                fillDA.Fill(ds, "KT_LOGIN_DETAILS");
                // Only the first login row is used. Convert.ToString turns a NULL language code
                // into "".
                String Lang_code = Convert.ToString(ds.Tables["KT_LOGIN_DETAILS"].Rows[0][0]);
                // This clears the login rows before the second fill. On return, ds holds an empty
                // KT_LOGIN_DETAILS table plus the KT_LANGUAGE rows.
                ds.Clear();
                m_strSQL = "SELECT " +
                            " KF_LANG_DESC,KF_FILE_VERSION" +
                           " from KT_LANGUAGE where KF_LANG_CODE=@LangCode ";
                SqlDataAdapter da = new SqlDataAdapter(m_strSQL, m_Connection);
                da.SelectCommand.Parameters.AddWithValue("@LangCode", Lang_code);
                da.Fill(ds, "KT_LANGUAGE");
                // Returns 1 even when no language row matched, so callers must check the row count
                // of KT_LANGUAGE.
                return 1;
            }
            catch (SqlException SQLexc)
            {
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "GetLangVer", "DBUtilities");
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetLangVer", "DBUtilities");
                return 0;
            }
        }

        /// <summary>
        /// compcode is not read. The account comes from Globals.AccountId. The result row gives the
        /// account's database name and the physical file path that SQL Server lists for it in
        /// master.dbo.sysdatabases.
        /// </summary>
        public int GetDBPath(string compcode, ref DataSet ds)
        {
            Logger.GetInstance().Log("Enter Function", "GetDBPath", "DBUtilities.cs");
            String m_strSQL;
            try
            {
                SqlConnection m_Connection;
                m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                ds.Clear();
                String acctid = Globals.AccountId;
                // Both sides of the join are cast to database_default collation, so comparing the
                // admin database's name column with master's does not raise a collation conflict.
                m_strSQL = "SELECT KT_ACCOUNT.KF_ACCOUNT_ID, KT_ACCOUNT.KF_DB_NAME, master.dbo.sysdatabases.filename "
                         + "FROM KT_ACCOUNT INNER JOIN master.dbo.sysdatabases ON KT_ACCOUNT.KF_DB_NAME collate database_default= master.dbo.sysdatabases.name collate database_default "
                         + "WHERE (KT_ACCOUNT.KF_ACCOUNT_ID = @AccountID)";
                Logger.GetInstance().Log("Query = " + m_strSQL, "get Database path", "DBUtilities");
                SqlDataAdapter fillDA = new SqlDataAdapter(m_strSQL, m_Connection);
                // A null account id is sent as an empty string, which normally matches no account;
                // the method still returns 1, with zero rows.
                fillDA.SelectCommand.Parameters.AddWithValue("@AccountID", (object)acctid ?? String.Empty);
                fillDA.Fill(ds, "KT_ACCOUNT");
                return 1;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetDBPath", "DBUtilities");
                return 0;
            }
        }

        /// <summary>
        /// Writes the company database's total file size, in megabytes, into size. On error, size
        /// keeps its old value and the failure is only logged.
        /// </summary>
        public void GetDBSize(ref string size)
        {
            try
            {
                Logger.GetInstance().Log("Enter Function", "GetDBSize", "DBUtilities.cs");
                SqlConnection m_Connection;
                m_Connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dsTemp = new DataSet();
                String strSQL;
                // sysfiles.size counts 8 KB pages over data and log files. Multiplying by 8 gives
                // KB and dividing by 1024 gives MB in integer arithmetic: 1280 pages is 10240 KB,
                // so "10".
                strSQL = "select sum(size*8)/1024 from dbo.sysfiles";
                SqlDataAdapter m_DataAdapter = new SqlDataAdapter(strSQL, m_Connection);
                m_DataAdapter.Fill(dsTemp, "KT_SIZE");
                size = dsTemp.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetDBSize", "DBUtilities.cs");
            }

        }

        /// <summary>
        /// To get the Vehicle code of the registration no.
        /// </summary>
        /// <param name="m_vehRegNo">Vehicle Registration number</param>
        public int GetVehicleCode(string m_vehRegNo)
        {
            // Same pattern as CheckSite: 0 means no vehicle with that registration number, a NULL
            // or non-numeric code, or a database error.
            try
            {
                SqlConnection m_Connection = null;
                DataSet dsTemp = new DataSet();
                m_Connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                String m_strSQL;
                m_strSQL = "SELECT KF_VEH_CODE FROM KT_VEHICLE " + "WHERE KF_VEH_REG_NO = @VehRegNo ";
                SqlDataAdapter m_DataAdapter = new SqlDataAdapter(m_strSQL, m_Connection);
                m_DataAdapter.SelectCommand.Parameters.AddWithValue("@VehRegNo", m_vehRegNo);
                m_DataAdapter.Fill(dsTemp, "KT_VEHICLE");
                return Convert.ToInt32(dsTemp.Tables["KT_VEHICLE"].Rows[0][0].ToString());
            }
            catch (SqlException SQLexc)
            {
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "GetVehicleCode", "DBUtilities");
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetVehicleCode", "DBUtilities");
                return 0;
            }
        }

        /// <summary>
        /// Puts the company code of Globals.AccountId into m_compcode and returns 1. On any
        /// failure, including no matching account, it returns 0 and leaves m_compcode unchanged.
        /// </summary>
        public int GetCompanyCode(ref string m_compcode)
        {
            try
            {
                SqlConnection m_Connection = null;
                m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                String accountID = Globals.AccountId;

                DataSet dsTemp = new DataSet();
                String m_strSQL;
                m_strSQL = "SELECT KF_COMPANY_CODE FROM KT_ACCOUNT " + "WHERE KF_ACCOUNT_ID =@AccountID ";
                SqlDataAdapter m_DataAdapter = new SqlDataAdapter(m_strSQL, m_Connection);
                m_DataAdapter.SelectCommand.Parameters.AddWithValue("@AccountID", accountID);
                m_DataAdapter.Fill(dsTemp, "KT_ACCOUNT");
                m_compcode = dsTemp.Tables["KT_ACCOUNT"].Rows[0][0].ToString();
                return 1;
            }
            catch (SqlException SQLexc)
            {
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "GetCompanyCode", "DBUtilities");
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetCompanyCode", "DBUtilities");
                return 0;
            }
        }

        /// <summary>
        /// Copies each entry of the session-info dictionary into KT_SESSION_INFO for operator
        /// iLoginID, all in one transaction. Returns 0 after commit and -168 after any rollback or
        /// exception.
        /// </summary>
        public int CreateSessionInfo(int iLoginID)
        {
            SqlConnection m_Connection = null;
            // The connection is fetched outside the try, so an exception from GetConnection
            // reaches the caller instead of becoming -168.
            m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
            SqlTransaction m_Transaction = null;
            int error = 0;
            try
            {
                // Every insert joins this transaction, so either all session parameters are stored
                // or none are.
                m_Transaction = m_Connection.BeginTransaction();
                string valueString = "";
                SqlCommand m_Command = null;
                foreach (System.Collections.DictionaryEntry de in Globals.GetInstance().SessionInfo)
                {
                    m_Command = new SqlCommand();
                    m_Command.Transaction = m_Transaction;
                    m_Command.Connection = m_Transaction.Connection;
                    // The IF NOT EXISTS guard makes rerunning for the same operator and parameter
                    // a no-op. ExecuteNonQuery then returns -1 rather than 1, which the loop below
                    // accepts as an already stored parameter.
                    m_Command.CommandText = "if not exists(select * from kt_session_info where kf_oper_code=@KF_OPER_CODE and KF_PARAM_NAME=@KF_PARAM_NAME)" +
                                            "Insert into KT_SESSION_INFO(KF_OPER_CODE,KF_PARAM_NAME,KF_PARAM_VALUE,KF_UPDATE_USER,LF_UPDATE_DATE) values(@KF_OPER_CODE,@KF_PARAM_NAME,@KF_PARAM_VALUE,@Usercode,@UpdateDate)";

                    // A null value is stored as an empty string, never as NULL.
                    if (de.Value == null)
                    {
                        valueString = "";
                    }
                    else
                    {
                        valueString = de.Value.ToString();
                    }
                    // EvaluationMonth is always stored blank, whatever the dictionary holds.
                    if (de.Key.ToString() == "EvaluationMonth") valueString = "";
                    // The operator code is sent as text, for example login 42 as "42".
                    m_Command.Parameters.Add(new SqlParameter("@KF_OPER_CODE", iLoginID.ToString()));
                    m_Command.Parameters.Add(new SqlParameter("@KF_PARAM_NAME", de.Key));
                    m_Command.Parameters.Add(new SqlParameter("@KF_PARAM_VALUE", valueString));
                    m_Command.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                    m_Command.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                    error = m_Command.ExecuteNonQuery();
                    // Any other affected-row count stops the loop. The -173 set here fails the
                    // check below, so the caller sees -168, not -173.
                    if (error != 1 && error != -1)
                    {
                        error = -173;
                        break;
                    }
                }
                // error still holds its starting 0 when the dictionary is empty. The method then
                // rolls back and returns -168 even though nothing was attempted.
                if (error == 1 || error == -1)
                {
                    m_Transaction.Commit();
                    return 0;
                }
                else
                {
                    m_Transaction.Rollback();
                    return -168;
                }

            }
            catch (SqlException SQLexc)
            {
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "CreateSessionInfo", "DBSecurity");
                // m_Transaction is null only if BeginTransaction itself failed; otherwise the
                // partial inserts are undone.
                if (m_Transaction != null) m_Transaction.Rollback();
                return -168;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "CreateSessionInfo", "DBSecurity");
                if (m_Transaction != null) m_Transaction.Rollback();
                return -168;
            }
        }

        /// <summary>
        /// Copies every row of the admin KT_DEFAULT_PARAM_SETTINGS table into KT_PARAM_SETTINGS of
        /// database DBName for operator iLoginID. It then overwrites the three file-suffix
        /// parameters from voCompany. Returns 0, -207 (cannot open DBName), -173 (a step failed),
        /// -208 (SQL error) or -168 (other error).
        /// </summary>
        public int CreateParamSettings(int iLoginID, string DBName, VOCompanyDetails voCompany)
        {
            
            int error = 0;
            
            SqlConnection m_Connection = null;
            m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
            SqlCommand m_Command = new SqlCommand();
            try
            {

                // Extract Default Param Settings
                string sSQLQuery;
                sSQLQuery = "Select * from KT_DEFAULT_PARAM_SETTINGS";
                DataSet dsDefaultParamSetting = new DataSet();
                SqlDataAdapter fillDA = new SqlDataAdapter(sSQLQuery, m_Connection);
                fillDA.Fill(dsDefaultParamSetting, "KT_DEFAULT_PARAM_SETTINGS");
                // The defaults are fully loaded into the DataSet before the admin connection
                // closes, so the loop below needs only the new connection.
                m_Connection.Close();

                //To insert the Default Param Settings
                m_Connection = new SqlConnection(new SqlConnectionStringBuilder { InitialCatalog = DBName, DataSource = DBConn.m_strAdminDBServer,
                    UserID = DBConn.m_strAdminDBUser, Password = DBConn.m_strAdminDBPassword, Pooling = false }.ConnectionString);
                try
                {
                    // A dedicated, non-pooled connection to DBName on the admin server with the
                    // admin credentials. It is closed in finally.
                    m_Connection.Open();
                }
                catch (SqlException SQLexc)
                {
                    Logger.GetInstance().Log("Error : " + SQLexc.Message, "CreateParamSettings", "DBUtilities");
                    return -207;
                }

                SqlTransaction m_Transaction; //transaction variable
                // All inserts and the three updates share this transaction.
                m_Transaction = m_Connection.BeginTransaction();

                for (int i = 0; i < dsDefaultParamSetting.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows.Count; i++)
                {
                    m_Command = new SqlCommand();
                    m_Command.Transaction = m_Transaction;
                    m_Command.Connection = m_Transaction.Connection;
                    // Rows already present for the same code, name and operator are left as they
                    // are. ExecuteNonQuery then returns -1, which passes the error >= -1 checks.
                    m_Command.CommandText = "IF NOT EXISTS (SELECT * FROM KT_PARAM_SETTINGS WHERE kf_param_code = @ParamCode " +
                                            "AND kf_param_name = @ParamName and kf_oper_code=@OperCode ) insert into KT_PARAM_SETTINGS(KF_PARAM_CODE,KF_PARAM_NAME,KF_OPER_CODE,KF_PARAM_VALUE,kf_update_user,kf_update_date) " +
                                            "values(@ParamCode,@ParamName,@OperCode,@ParamVal,@Usercode,Convert(datetime,getdate(),103))";

                    
                    Logger.GetInstance().Log("Query = " + m_Command.CommandText, "CreateParamSettings", "DBSecurity");
                    m_Command.Parameters.Add(new SqlParameter("@ParamCode", dsDefaultParamSetting.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_CODE"]));
                    m_Command.Parameters.Add(new SqlParameter("@ParamName", dsDefaultParamSetting.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"]));
                    m_Command.Parameters.Add(new SqlParameter("@OperCode", iLoginID));
                    m_Command.Parameters.Add(new SqlParameter("@ParamVal", dsDefaultParamSetting.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]));
                    m_Command.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                    m_Command.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                    error = m_Command.ExecuteNonQuery();
                    if (error < -1)
                    {
                        error = -173;
                        break;
                    }
                }


                if (error >= -1)
                {
                    // The command from the last loop iteration is reused, keeping its connection
                    // and transaction. Each update adds its parameter to the ones it already
                    // carries.
                    m_Command.CommandText = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE = @FileExtnDC "
                                                + "where KF_PARAM_NAME = 'dcCmbFileSfx'";
                    // Prefixing "" turns a null suffix into an empty string instead of NULL.
                    m_Command.Parameters.AddWithValue("@FileExtnDC", "" + voCompany.FileExtnDC);
                    error = m_Command.ExecuteNonQuery();

                    if (error >= -1)
                    {
                        m_Command.CommandText = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE = @FileExtnVU "
                                                + "where KF_PARAM_NAME = 'vuCmbFileSfx'";
                        // Same pattern for vuCmbFileSfx, again for every operator in DBName.
                        m_Command.Parameters.AddWithValue("@FileExtnVU", "" + voCompany.FileExtnVU);
                        error = m_Command.ExecuteNonQuery();
                        if (error >= -1)
                        {
                            m_Command.CommandText = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE = @FileExtn "
                                                    + "where KF_PARAM_NAME = 'svCmbFileSfx'";
                            // Same pattern for svCmbFileSfx. Only after all three updates succeed
                            // is the transaction committed.
                            m_Command.Parameters.AddWithValue("@FileExtn", "" + voCompany.FileExtn);
                            error = m_Command.ExecuteNonQuery();
                            if (error >= -1)
                            {
                                m_Transaction.Commit();
                                return 0;
                            }
                            else
                            {
                                m_Transaction.Rollback();
                                return -173;
                            }
                        }
                        else
                        {
                            m_Transaction.Rollback();
                            return -173;
                        }

                    }
                    else
                    {
                        m_Transaction.Rollback();
                        return -173;
                    }

                }
                else
                {
                    m_Transaction.Rollback();
                    return -173;
                }

            }
            catch (SqlException SQLexc)
            {
                // These catches do not roll back explicitly. Closing the connection in finally
                // ends the uncommitted transaction, so nothing from this call is kept.
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "CreateParamSettings", "DBUtilities");
                return -208;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "CreateParamSettings", "DBUtilities");
                return -168;
            }
            finally
            {
                if (m_Connection != null)
                    m_Connection.Close();
            }
        }

        /// <summary>
        /// Looks up the database of account strAccountID, then deletes every KT_PARAM_SETTINGS row
        /// there for each KF_OPER_CODE listed in dsTemp's KT_LOGIN_DETAILS table, in one
        /// transaction. Returns 0, -209 (open or SQL error), -173 or -168.
        /// </summary>
        public int DeleteParamSettings(DataSet dsTemp, string strAccountID)
        {
            int error = 0;
            string strDBName = "";
            SqlTransaction m_Transaction = null; //transaction variable
            SqlConnection m_Connection = null;
            try
            {


                m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string sSQLQuery;
                sSQLQuery = "Select kf_db_name from KT_Account where kf_account_id=@AccountID";
                SqlCommand m_Command = new SqlCommand(sSQLQuery, m_Connection);
                m_Command.CommandType = CommandType.Text;
                m_Command.CommandText = sSQLQuery;
                m_Command.Parameters.AddWithValue("@AccountID", strAccountID);
                // ExecuteScalar returns null when the account is missing. Convert.ToString turns
                // that into "", leaving an empty Initial Catalog in the connection string below.
                strDBName = Convert.ToString(m_Command.ExecuteScalar());
                m_Connection.Close();

                // The connection string is built by concatenation with pooling off, pointing at
                // the account's database on the admin server.
                m_Connection = new SqlConnection("Initial Catalog=" + strDBName + "; Data Source=" + DBConn.m_strAdminDBServer +
                    "; User Id=" + DBConn.m_strAdminDBUser + ";Password=" + DBConn.m_strAdminDBPassword + ";pooling=false");
                try
                {
                    m_Connection.Open();
                }
                catch (SqlException SQLexc)
                {
                    Logger.GetInstance().Log("Error : " + SQLexc.Message, "DeleteParamSettings", "DBUtilities");
                    return -209;
                }
                m_Transaction = m_Connection.BeginTransaction();

                // With no login rows, error stays 0 and the empty transaction is committed,
                // returning 0. A missing KT_LOGIN_DETAILS table throws and returns -168.
                for (int i = 0; i < dsTemp.Tables["KT_LOGIN_DETAILS"].Rows.Count; i++)
                {
                    m_Command = new SqlCommand();
                    m_Command.Transaction = m_Transaction;
                    m_Command.Connection = m_Transaction.Connection;
                    m_Command.CommandText = "Delete from KT_PARAM_SETTINGS where kf_oper_code=@OperCode";

                    Logger.GetInstance().Log("Query = " + m_Command.CommandText, "DeleteParamSettings", "DBSecurity");
                    m_Command.Parameters.Add(new SqlParameter("@OperCode", dsTemp.Tables["KT_LOGIN_DETAILS"].Rows[i]["KF_OPER_CODE"]));
                    error = m_Command.ExecuteNonQuery();
                    // A DELETE reports how many rows it removed, so an operator with no settings
                    // gives 0 and still counts as success.
                    if (error < 0)
                    {
                        error = -173;
                        break;
                    }
                }

                if (error >= 0)
                {
                    m_Transaction.Commit();
                    m_Connection.Close();
                    return 0;
                }
                else
                {
                    m_Transaction.Rollback();
                    return -173;
                }

            }
            catch (SqlException SQLexc)
            {
                // A SqlException during the deletes undoes the rows already deleted for earlier
                // operators before returning -209.
                if (m_Transaction != null)
                    m_Transaction.Rollback();
                Logger.GetInstance().Log("Error : " + SQLexc.Message, "DeleteParamSettings", "DBUtilities");
                return -209;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "DeleteParamSettings", "DBUtilities");
                return -168;
            }
            finally
            {
                if (m_Connection != null)
                    m_Connection.Close();
            }
        }

        /// <summary>
        /// To get List of Countries from admin database
        /// </summary>
        /// <param name="dsCountryList">Contains list of countries</param>
        public int GetCountryList(ref DataSet dsCountryList)
        {
            // Appends the country list to the caller's DataSet without clearing it, so a second
            // call into the same DataSet duplicates rows. The short name is returned under the
            // column name KF_COUNTRY_NAME. Returns 0 or -1.
            try
            {
                Logger.GetInstance().Log("Enter Function", "GetCountryList", "DBUtilities.cs");
                SqlConnection m_Connection;
                m_Connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                string strQuery = "select KF_COUNTRY_SHORTNAME as KF_COUNTRY_NAME, KF_COUNTRY_CODE from KT_COUNTRY";
                SqlDataAdapter dbAdapter = new SqlDataAdapter(strQuery, m_Connection);
                dbAdapter.Fill(dsCountryList, "KT_COUNTRY");
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "GetCountryList", "DBUtilities.cs");
                return -1;
            }
        }

        /// <summary>
        /// Puts into strLang the language file code of the login whose user code is 'admin' under
        /// an account with source 's', taking the first row if several match. Returns 0, or -1 when
        /// none exist or on error.
        /// </summary>
        public int GetLangCode(ref string strLang)
        {
            try
            {
                Logger.GetInstance().Log("Enter Function", "GetLangCode", "DBUtilities.cs");
                DataSet dsMotorLang = new DataSet();
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery = "SELECT c.KF_FILE_CODE FROM KT_LOGIN_DETAILS a INNER JOIN KT_ACCOUNT b ON a.KF_ACCOUNT_ID = b.KF_ACCOUNT_ID INNER JOIN KT_LANGUAGE c ON a.KF_LANG_CODE = c.KF_LANG_CODE " +
                                  "WHERE (b.KF_SOURCE = 's') AND (a.KF_USER_CODE = 'admin')";
                SqlDataAdapter da = new SqlDataAdapter(strQuery, Conn);
                da.Fill(dsMotorLang, "KT_LANGUAGE");
                strLang = dsMotorLang.Tables["KT_LANGUAGE"].Rows[0][0].ToString();
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "GetCountryList", "DBUtilities.cs");
                return -1;
            }
        }


        /// <summary>
        /// Reads kf_remind_after of the first account whose company code equals Globals.CompanyCode
        /// as text. Returns 0, or -1 when no account matches or on error, leaving strRemind
        /// unchanged.
        /// </summary>
        public int GetRemindAfter(ref string strRemind)
        {
            try
            {
                Logger.GetInstance().Log("Enter Function", "GetRemindAfter", "DBUtilities.cs");
                DataSet dsRemind = new DataSet();
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery = "SELECT kf_remind_after from KT_account where kf_company_code=@CompanyCode";
                SqlDataAdapter da = new SqlDataAdapter(strQuery, Conn);
                da.SelectCommand.Parameters.AddWithValue("@CompanyCode", Globals.CompanyCode.ToString());
                da.Fill(dsRemind, "KT_Account");
                strRemind = dsRemind.Tables["KT_Account"].Rows[0][0].ToString();
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "GetRemindAfter", "DBUtilities.cs");
                return -1;
            }
        }

        /// <summary>
        /// Same lookup as GetRemindAfter but returns the account's database name. On failure,
        /// strDBName keeps the caller's value.
        /// </summary>
        public int GetDBName(ref string strDBName)
        {
            try
            {
                Logger.GetInstance().Log("Enter Function", "GetDBName", "DBUtilities.cs");
                DataSet dsDB = new DataSet();
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery = "SELECT KF_DB_NAME from KT_account where kf_company_code=@CompanyCode";
                SqlDataAdapter da = new SqlDataAdapter(strQuery, Conn);
                da.SelectCommand.Parameters.AddWithValue("@CompanyCode", Globals.CompanyCode.ToString());
                da.Fill(dsDB, "KT_Account");
                strDBName = dsDB.Tables["KT_Account"].Rows[0][0].ToString();
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "GetDBName", "DBUtilities.cs");
                return -1;
            }
        }

        /// <summary>
        /// Decides whether another company may be added. Returns 0 (allowed), -1 or -2 (refused, -1
        /// passed on from the site check), or -3 on error.
        /// </summary>
        public int CheckCompanyCount()
        {
            try
            {
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery = "SELECT count(*) from KT_account";
                SqlCommand objCommand = new SqlCommand(strQuery, Conn);
                // Number of accounts already present in the admin database.
                int cmpcnt = Convert.ToInt32(objCommand.ExecuteScalar());
                strQuery = "select KF_SOFTWARE_KEY from KT_MODULE where KF_MODULE_ID = 2";
                objCommand = new SqlCommand(strQuery, Conn);
                // No module row and a NULL key both become "", which leaves comp at 0.
                string key = Convert.ToString(objCommand.ExecuteScalar());
                int comp = 0;
                if (key != "")
                {
                    // The stored key is Base32-decoded, decompressed and converted from hex. Then
                    // two characters at offset 20 are read as a number, and one is added so the
                    // count comparison below accepts up to that number.
                    byte[] bytArray = Base32.FromBase32String(key);
                    string hexData = EncryptionHandler.Decompress(bytArray);
                    hexData = EncryptionHandler.ConvertFromHex(hexData);
                    string strcmp = hexData.Substring((20), 2);
                    // Non-numeric characters here, or a decoded text shorter than 22 characters,
                    // throw and give -3.
                    comp = Convert.ToInt32(strcmp);
                    comp++;
                }
                // Example: the two characters "05" make comp 6, so 5 accounts pass on to the site
                // check and 6 return -2. An empty key gives comp 0, which no count is below.
                if (cmpcnt < comp)
                {
                    DBGlobals objglb = new DBGlobals();
                    // Only when the company count is below the limit does the site check decide
                    // between 0 and -1; any other result is -2.
                    int strSite = objglb.CheckSiteCount();
                    if (strSite == 0) return 0;
                    if (strSite == -1) return -1;
                    return -2;
                }
                return -2;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "CheckCompanyCount", "DBUtilities.cs");
                return -3;
            }
        }

        /// <summary>
        /// Fills dsSiteList with site codes and names. An empty strDBName reads the company
        /// connection's own database; otherwise the name is prefixed as a three-part name on the
        /// same server.
        /// </summary>
        public int GetSiteListComp(string strDBName, ref DataSet dsSiteList)
        {
            try
            {
                SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                if (strDBName == "")
                {
                    strQuery = "SELECT KF_SITE_CODE, KF_SITE_NAME FROM KT_SITES";
                }
                else
                {
                    strQuery = "SELECT KF_SITE_CODE, KF_SITE_NAME FROM " + strDBName + ".dbo.KT_SITES";
                }


                // The SiteDisplay setting picks the sort order by exact text after trimming. Any
                // other value, or a missing setting (Convert.ToString gives ""), leaves the query
                // unsorted.
                string strSitedisp = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
                if (strSitedisp.Equals("City,Site Code order by city"))
                    strQuery += " ORDER BY KF_CITY";
                else if (strSitedisp.Equals("Site Name, Site code order by site name"))
                    strQuery += " ORDER BY KF_SITE_NAME";
                else if (strSitedisp.Equals("Site code order by site code"))
                    strQuery += " ORDER BY KF_SITE_ID";
                // Rows are appended to the caller's DataSet; it is not cleared first.
                SqlDataAdapter da = new SqlDataAdapter(strQuery, Conn);
                da.Fill(dsSiteList, "KT_SITES");
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "GetSiteListComp", "DBUtilities");
                return -1;
            }
        }

        /// <summary>
        /// Reads the highest number of analysis threads allowed at once (admin parameter
        /// MaxHLawThreads). Returns the number, 0 when it is not set, and -1 on error.
        /// </summary>
        public int GetMaxHLawThreads()
        {
            // Reads a single scalar from the admin defaults table; the first matching row wins if
            // several exist.
            try
            {
                Logger.GetInstance().Log("Enter Function", "GetMaxHLawThreads", "DBUtilities");
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand objCommand = new SqlCommand("SELECT KF_PARAM_VALUE FROM KT_DEFAULT_PARAM_SETTINGS WHERE KF_PARAM_NAME = @ParamName", Conn);
                objCommand.Parameters.AddWithValue("@ParamName", "MaxHLawThreads");
                object objValue = objCommand.ExecuteScalar();
                // ExecuteScalar gives null with no row and DBNull with a NULL value; both return
                // 0. A non-numeric value throws and returns -1.
                return (objValue == null || objValue == DBNull.Value) ? 0 : Convert.ToInt32(objValue);
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "GetMaxHLawThreads", "DBUtilities");
                return -1;
            }
        }

        /// <summary>
        /// Reads the logged-in operator's "show permissions" flag: 1 shown, 0 not shown, -1 on
        /// error.
        /// </summary>
        public int GetPermission()
        {
            // Looks up the flag by Globals.OperCode, not by an argument.
            try
            {
                Logger.GetInstance().Log("Enter Function", "GetPermission", "DBUtilities");
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand objCommand = new SqlCommand("SELECT KF_SHOW_PERMISSION FROM KT_LOGIN_DETAILS WHERE KF_OPER_CODE = @OperCode", Conn);
                objCommand.Parameters.AddWithValue("@OperCode", Globals.OperCode);
                object objValue = objCommand.ExecuteScalar();
                // A missing operator row and a NULL flag both read as 0. Any non-zero number is
                // returned as stored, not only 1.
                return (objValue == null || objValue == DBNull.Value) ? 0 : Convert.ToInt32(objValue);
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "GetPermission", "DBUtilities");
                return -1;
            }
        }

        /// <summary>
        /// Stores the logged-in operator's "show permissions" flag. Returns 0, or -1 on error.
        /// </summary>
        public int SavePermission(int iPermission)
        {
            // Writes iPermission for Globals.OperCode unchanged; no range check is made here.
            try
            {
                Logger.GetInstance().Log("Enter Function", "SavePermission", "DBUtilities");
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand objCommand = new SqlCommand("UPDATE KT_LOGIN_DETAILS SET KF_SHOW_PERMISSION = @Permission WHERE KF_OPER_CODE = @OperCode", Conn);
                objCommand.Parameters.AddWithValue("@Permission", iPermission);
                objCommand.Parameters.AddWithValue("@OperCode", Globals.OperCode);
                // Success requires exactly one updated row. A missing operator, or duplicate rows
                // for one operator code, gives -1 without a log entry.
                return objCommand.ExecuteNonQuery() == 1 ? 0 : -1;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "SavePermission", "DBUtilities");
                return -1;
            }
        }

        /// <summary>
        /// Stores the run time of the expired-data cleanup, the GCRunTime parameter that
        /// GetCompanyDetails reads. Returns 0, or -1 on error.
        /// </summary>
        public int UpdateGCRunTime(string strRunTime)
        {
            // The three-part name writes to the TISOffice database whatever catalog the admin
            // connection uses.
            try
            {
                Logger.GetInstance().Log("Enter Function", "UpdateGCRunTime", "DBUtilities");
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand objCommand = new SqlCommand("UPDATE TISOffice.dbo.KT_PARAM_SETTINGS SET KF_PARAM_VALUE = @RunTime WHERE KF_PARAM_CODE = '1' AND KF_PARAM_NAME = 'GCRunTime'", Conn);
                objCommand.Parameters.AddWithValue("@RunTime", (object)strRunTime ?? DBNull.Value);
                // The row count is ignored, so 0 is returned even if no GCRunTime row exists. A
                // null strRunTime stores NULL.
                objCommand.ExecuteNonQuery();
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "UpdateGCRunTime", "DBUtilities");
                return -1;
            }
        }

        /// <summary>
        /// Loads the driver letter texts of the languages from the text files in the folder. A
        /// file is named after the language's file code (KF_FILE_CODE, for example EN.txt) and
        /// holds the salutation, the introductory text and the conclusion, one to a line.
        /// Returns 0, -2 when the folder holds no text file, and -1 on error.
        /// </summary>
        public int AddDriverLetterText(string strFolderPath)
        {
            // objTrans is declared outside the try so the catch can roll back. It stays null when
            // the folder read fails before the transaction starts.
            SqlTransaction objTrans = null;
            try
            {
                Logger.GetInstance().Log("Enter Function", "AddDriverLetterText", "DBUtilities");
                string[] arFiles = System.IO.Directory.GetFiles(strFolderPath, "*.txt");
                // -2 is returned before any connection is taken, so an empty folder touches no
                // data.
                if (arFiles.Length == 0)
                    return -2;
                SqlConnection Conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // One transaction over all files: an exception in any file, such as an unreadable
                // file, undoes the updates already made for earlier files.
                objTrans = Conn.BeginTransaction();
                foreach (string strFile in arFiles)
                {
                    string[] arLines = System.IO.File.ReadAllLines(strFile);
                    SqlCommand objCommand = new SqlCommand("UPDATE KT_LANGUAGE SET KF_SALUTATION_TEXT = @Salutation, KF_INTRODUCTORY_TEXT = @Introductory, KF_CONCLUSION_TEXT = @Conclusion, " +
                        "KF_UPDATE_USER = @UpdateUser, KF_UPDATE_DATE = getdate() WHERE KF_FILE_CODE = @FileCode", Conn, objTrans);
                    // Missing lines become empty strings. A file with one line keeps its
                    // salutation and clears the other two texts.
                    objCommand.Parameters.AddWithValue("@Salutation", arLines.Length > 0 ? arLines[0] : "");
                    objCommand.Parameters.AddWithValue("@Introductory", arLines.Length > 1 ? arLines[1] : "");
                    objCommand.Parameters.AddWithValue("@Conclusion", arLines.Length > 2 ? arLines[2] : "");
                    objCommand.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);
                    // A file whose name matches no KF_FILE_CODE updates nothing and is not
                    // reported; lines after the third are ignored.
                    objCommand.Parameters.AddWithValue("@FileCode", System.IO.Path.GetFileNameWithoutExtension(strFile));
                    objCommand.ExecuteNonQuery();
                }
                objTrans.Commit();
                return 0;
            }
            catch (Exception exc)
            {
                if (objTrans != null) objTrans.Rollback();
                Logger.GetInstance().Log("Error: " + exc.Message, "AddDriverLetterText", "DBUtilities");
                return -1;
            }
        }

        /// <summary>
        /// All three Save methods share ImportRows; they differ only in target table, key column
        /// and the method name used for logging.
        /// </summary>
        public int SaveSite(ref DataSet dsFile, string[] arFields, ref string strRejMsg, ref int iRejected)
        {
            // Imported sites count against the licence as the site page's do: while the site count
            // check refuses, every row is rejected.
            if (new DBGlobals().CheckSiteCount() != 0)
            {
                // Row 0 is the file header and is skipped. Each refused row is tab-joined and put
                // in front of strRejMsg, with no reason appended. Rows 1 and 2 end up as
                // "row2\r\nrow1\r\n" followed by earlier text.
                for (int iRow = 1; iRow < dsFile.Tables["Import"].Rows.Count; iRow++, iRejected++)
                    strRejMsg = string.Join("\t", Array.ConvertAll(dsFile.Tables["Import"].Rows[iRow].ItemArray, Convert.ToString)) + "\r\n" + strRejMsg;
                // Returns 0 even though nothing was inserted; the caller learns of the refusal
                // only through iRejected and strRejMsg.
                return 0;
            }
            return ImportRows("KT_SITES", "KF_SITE_CODE", dsFile, arFields, ref strRejMsg, ref iRejected, "SaveSite");
        }

        /// <summary>
        /// Vehicles use KF_VEH_CODE as the key column, drawn from its sequence unless the file
        /// supplies it.
        /// </summary>
        public int SaveVehicle(ref DataSet dsFile, string[] arFields, ref string strRejMsg, ref int iRejected)
        {
            return ImportRows("KT_VEHICLE", "KF_VEH_CODE", dsFile, arFields, ref strRejMsg, ref iRejected, "SaveVehicle");
        }

        /// <summary>
        /// Drivers use KF_DRV_CODE as the key column, drawn from its sequence unless the file
        /// supplies it.
        /// </summary>
        public int SaveDriver(ref DataSet dsFile, string[] arFields, ref string strRejMsg, ref int iRejected)
        {
            return ImportRows("KT_DRIVER", "KF_DRV_CODE", dsFile, arFields, ref strRejMsg, ref iRejected, "SaveDriver");
        }

        /// <summary>
        /// Inserts the rows of the "Import" table (row 0 is the file's header) into strTable; the
        /// columns are named by arFields in file order; dates are read as the program writes them
        /// (current culture). The key column gets the next code of its sequence (as the Add pages draw theirs) unless the file gives it. A row the database refuses is added to strRejMsg with the
        /// reason and counted in iRejected. Returns 0, or -1 when the import could not run.
        /// </summary>
        private int ImportRows(string strTable, string strKeyColumn, DataSet dsFile, string[] arFields, ref string strRejMsg, ref int iRejected, string strMethod)
        {
            // The outer try covers only setup failures, such as a missing Import table or a failed
            // schema query, which return -1. Row failures are caught inside the loop and do not
            // stop the import.
            try
            {
                Logger.GetInstance().Log("Enter Function", strMethod, "DBUtilities");
                DataTable dtImport = dsFile.Tables["Import"];
                SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strColumns = "";
                string strValues = "";
                bool bKeyGiven = false;
                // Taking the minimum keeps arFields and the file's columns in range when one is
                // longer than the other.
                int iFields = Math.Min(arFields.Length, dtImport.Columns.Count);
                for (int i = 0; i < iFields; i++)
                {
                    // A blank field name skips that file column. Parameter names keep the file
                    // column index, so gaps are allowed: fields {"KF_SITE_NAME", "", "KF_CITY"}
                    // give "@F0,@F2,".
                    if (arFields[i] == null || arFields[i].Trim() == "")
                        continue;
                    // The comparison uppercases the trimmed field name, so "kf_site_code" in the
                    // file counts as supplying the key column.
                    bKeyGiven |= arFields[i].Trim().ToUpper() == strKeyColumn;
                    strColumns += arFields[i].Trim() + ",";
                    strValues += "@F" + i + ",";
                }
                if (!bKeyGiven)
                {
                    // Without a supplied key, the key column is added to the statement and gets
                    // its value per row below.
                    strColumns += strKeyColumn + ",";
                    strValues += "@Key,";
                }
                DataTable dtColumns = new DataTable();
                // WHERE 1 = 0 returns no rows but still gives the table's column types, used below
                // to spot date columns.
                new SqlDataAdapter("SELECT * FROM " + strTable + " WHERE 1 = 0", Conn).Fill(dtColumns);
                // The trailing commas left by the builders are consumed by the update columns. For
                // the example above this gives "INSERT INTO KT_SITES
                // (KF_SITE_NAME,KF_CITY,KF_SITE_CODE,KF_UPDATE_USER,KF_UPDATE_DATE) VALUES
                // (@F0,@F2,@Key,@UpdateUser,getdate())".
                string strQuery = "INSERT INTO " + strTable + " (" + strColumns + "KF_UPDATE_USER,KF_UPDATE_DATE) VALUES (" + strValues + "@UpdateUser,getdate())";
                Logger.GetInstance().Log("Query = " + strQuery, strMethod, "DBUtilities");
                for (int iRow = 1; iRow < dtImport.Rows.Count; iRow++)
                {
                    // A new command per row keeps the parameters of one row from piling onto the
                    // next.
                    SqlCommand objCommand = new SqlCommand(strQuery, Conn);
                    try
                    {
                        for (int i = 0; i < iFields; i++)
                        {
                            if (arFields[i] == null || arFields[i].Trim() == "")
                                continue;
                            string strValue = Convert.ToString(dtImport.Rows[iRow][i]);
                            DataColumn dcTarget = dtColumns.Columns[arFields[i].Trim()];
                            // Empty cells become NULL. Date columns are parsed in the current
                            // culture, so a date unreadable there rejects only that row. Other
                            // values are sent as strings for SQL Server to convert.
                            objCommand.Parameters.AddWithValue("@F" + i, strValue == "" ? DBNull.Value
                                : dcTarget != null && dcTarget.DataType == typeof(DateTime) ? (object)Convert.ToDateTime(strValue) : strValue);
                        }
                        objCommand.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);
                        if (!bKeyGiven)
                        {
                            int iCode = 0;
                            // A fresh code is drawn for every row just before its insert.
                            new DBGlobals().GetNextValue(strKeyColumn, ref iCode);
                            objCommand.Parameters.AddWithValue("@Key", iCode);
                        }
                        objCommand.ExecuteNonQuery();
                    }
                    catch (Exception sqlExc)
                    {
                        Logger.GetInstance().Log("Error: " + sqlExc.Message, strMethod, "DBUtilities");
                        // The rejected row's values, tab-joined, are followed by a tab and the
                        // error text and placed in front of strRejMsg, so the newest rejection
                        // comes first.
                        strRejMsg = string.Join("\t", Array.ConvertAll(dtImport.Rows[iRow].ItemArray, Convert.ToString)) + "\t" + sqlExc.Message + "\r\n" + strRejMsg;
                        iRejected++;
                    }
                }
                // Returns 0 even when every row was rejected; iRejected tells the caller how many
                // failed.
                return 0;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, strMethod, "DBUtilities");
                return -1;
            }
        }
    }
}
