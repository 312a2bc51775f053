/*
 * Checks a software key against the KT_MODULE registration table, reads one module's key details,
 * and writes edited module values back. Every method gets its SQL connection from DBConn under
 * "AdminDBSQL" and "SQLFlag". Errors are logged through Logger and turned into status codes, not
 * thrown, except where SaveKeyValues edits rows before its try block. ValidateKey runs up to two
 * queries on one command, closing the first reader before the second runs. SaveLastRunDate and
 * SaveKeyValues both write the row whose KF_MODULE_ID is 1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public class DBRegistration
    {
        /// <summary>
        /// This function is used to validate the KEY passed with software registration table
        /// </summary>
        /// <param name="strKey">USer Key</param>
        /// <returns>Status -1 - Error; 0 - Valid; 1 - key expired; 2 - key not registered</returns>
         public int ValidateKey(string strKey, DateTime dtStartDate, bool bRegistryTime)
        {
            // Returns 1 if the key is revoked for that start date. Otherwise, when bRegistryTime
            // is false, it returns 2 if the key is absent from the table. It returns 0 when
            // neither applies and -1 on any exception.
            SqlConnection sqlConn = null;
            SqlCommand sqlCmd = null;
            SqlDataReader sqlSDR = null;
            try{

                sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                sqlCmd = sqlConn.CreateCommand();
                string strSQL;
                // Style 103 reads the string as day/month/year, so the day-first order built here
                // must match it; both sides compare whole dates.
                strSQL = "SELECT * FROM KT_MODULE WHERE KF_REVOCATION_KEY IS NOT NULL AND ltrim(rtrim(KF_SOFTWARE_KEY))=@key AND KF_START_DATE=convert(datetime,'" + dtStartDate.Day + "/" + dtStartDate.Month + "/" + dtStartDate.Year + "',103)";
                sqlCmd.CommandText = strSQL;
                // A null strKey throws here on Trim, which the catch below turns into -1.
                sqlCmd.Parameters.AddWithValue("@key", strKey.Trim());
                sqlSDR = sqlCmd.ExecuteReader();
                // Any matching row with a non-null revocation key counts as expired; the row's
                // contents are not read.
                if (sqlSDR.Read())
                {
                    return 1; //Key expired
                }
                else{
                    // The reader must be closed before the same command and connection run a
                    // second reader.
                    if(sqlSDR!=null && !sqlSDR.IsClosed)
                        sqlSDR.Close();
                    // When bRegistryTime is true the existence check is skipped, so a key not
                    // found in the table still returns 0.
                    if (!bRegistryTime)
                    {
                        // The @key parameter added above stays on the command, so this query
                        // reuses it.
                        strSQL = "SELECT * FROM KT_MODULE WHERE ltrim(rtrim(KF_SOFTWARE_KEY))=@key";
                        sqlCmd.CommandText = strSQL;
                        sqlSDR = sqlCmd.ExecuteReader();
                        if (!sqlSDR.Read())
                        {
                            return 2;
                        }
                    }
                }                
                return 0;
            }
            catch (Exception excp)
            {
                Logger.GetInstance().Log(excp.Message, "ValidateWithOldKey", "DBRegistration");
                return -1;
            }
            finally
            {
                // Runs on every exit, including the returns inside the try, so the reader and
                // command are released whatever the result.
                if (sqlSDR != null && !sqlSDR.IsClosed)
                    sqlSDR.Close();
                if (sqlCmd != null)
                    sqlCmd.Dispose();
            }
         }
        /// <summary>
        /// To Get Complete ModuleDetail by ModuleID passes
        /// </summary>
        /// <param name="strModuleId">ModuleID</param>
        /// <param name="voRegistry">Outparameter to return Data</param>
        /// <returns>Not defined</returns>
        public int GetKeyDetails(string strModuleId, ref VORegistry voRegistry)
        {
            // Returns -1 only when no connection is available; every other outcome returns 0.
            SqlConnection sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
            SqlDataReader sqlSDR = null;
            if (sqlCon == null)
                return -1;
            try
            {
                string strSQL;
                // The id is parsed to an integer first, so " 7 " queries module 7. A non-numeric
                // id throws FormatException, which is logged below while voRegistry stays
                // unchanged.
                strSQL = "SELECT * FROM KT_MODULE WHERE KF_MODULE_ID='" + System.Convert.ToInt32(strModuleId.Trim()) + "'";
                SqlCommand sqlCmd = sqlCon.CreateCommand();
                sqlCmd.CommandText = strSQL;
                sqlSDR = sqlCmd.ExecuteReader();
                
                // Only the first matching row is copied; if none matches, voRegistry is left as it
                // was.
                if (sqlSDR.Read())
                {
                    voRegistry.ModuleId = sqlSDR["KF_MODULE_ID"].ToString();
                    voRegistry.SoftwareKey = sqlSDR["KF_SOFTWARE_KEY"].ToString();
                    voRegistry.SoftwareNumber = sqlSDR["KF_SOFTWARE_NUMBER"].ToString();
                    // A DBNull here throws after the fields above have been set, so the caller can
                    // receive a partly filled object.
                    voRegistry.UsageStartDate = System.Convert.ToDateTime(sqlSDR["KF_USAGE_START_DATE"]).ToString("dd/MM/yyyy");
                    voRegistry.LastRunDateDiff = sqlSDR["KF_LAST_RUN_DATE_DIFF"].ToString();
                }
            }
            catch (SqlException sqlExcp)
            {
                Logger.GetInstance().Log(sqlExcp.Message, "GetDBName", "DBConn");
                Exception inException = sqlExcp.InnerException;
                // Logs each nested inner exception in turn until the chain ends.
                while(inException != null)
                {
                    Logger.GetInstance().Log(inException.Message, "GetDBName", "DBConn");
                    inException = inException.InnerException;
                }
            }
            catch (Exception excp)
            {
                Logger.GetInstance().Log(excp.Message, "GetKeyDetails", "DBConn");
                Exception inException = excp.InnerException;
                while(inException != null)
                {
                    Logger.GetInstance().Log(inException.Message, "GetKeyDetails", "DBConn");
                    inException = inException.InnerException;
                }
            }
            finally
            {
                if (sqlSDR != null)
                    sqlSDR.Close();
            }
            // The caller cannot tell found, not found and logged errors apart from this value.
            return 0;
        }

        /// <summary>
        /// Stores the given text in KF_LAST_RUN_DATE_DIFF of module 1 and returns 0, or -463 after
        /// logging any failure.
        /// </summary>
        public int SaveLastRunDate(string strLastRunDate)
        {
            try
            {
                SqlConnection sqlCon =
                    DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strSQL = "UPDATE KT_MODULE Set KF_LAST_RUN_DATE_DIFF = @lastRunDate WHERE KF_MODULE_ID = 1";

                SqlCommand sqlCmd = new SqlCommand(strSQL, sqlCon);
                // A null string is sent as an empty string rather than as DBNull.
                sqlCmd.Parameters.AddWithValue("@lastRunDate", (object)strLastRunDate ?? string.Empty);
                sqlCmd.ExecuteNonQuery();
                return 0;
            }
            catch (SqlException sqlExcp)
            {
                Logger.GetInstance().Log("Error : " + sqlExcp.Message,
                    "SaveLastRunDate", "DBRegistration");
                    return -463;

            }
            catch (Exception excp)
            {
                Logger.GetInstance().Log("Error : " + excp.Message,
                   "SaveLastRunDate", "DBRegistration");
                    return -463;
            }
        }

        /// <summary>
        /// Updates the updated  Modules details
        /// </summary>
        /// <param name="dsKeyScreen1">dataset having the udpated values of ModuleDetails</param>
        /// <returns>0</returns>
        public int SaveKeyValues(ref DataSet dsKeyScreen1)
        {
            // Copies edited values from the caller's KT_MODULE table onto the stored module-1 row
            // and saves them through a command builder. It always returns 0, even when the save
            // fails and is only logged.
            SqlConnection sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
            string strSQL = "SELECT KF_MODULE_ID,KF_START_DATE,KF_END_DATE,KF_MODULE_NAME,KF_SOFTWARE_NUMBER,KF_INSTALL_DATE,KF_VERSION,KF_LAST_RUN_DATE_DIFF,KF_USAGE_START_DATE,KF_SOFTWARE_KEY,KF_UPDATE_USER,KF_UPDATE_DATE,KF_ENABLED_FLAG,KF_KEY_TYPE,KF_MAX_USERS,KF_DURATION,KF_VERSION FROM KT_MODULE WHERE KF_MODULE_ID = 1";
            SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, sqlCon);
            DataSet dsdummy = new DataSet();

            sqlDA.Fill(dsdummy, "KT_MODULE");
            
            // Adds the source schema to the filled table so column types and keys are known to the
            // adapter and command builder.
            sqlDA.FillSchema(dsdummy, SchemaType.Source, "KT_MODULE");
            DataTable dtbl1 = dsKeyScreen1.Tables["KT_MODULE"];
            DataTable dtbl2 = dsdummy.Tables["KT_MODULE"];
            // The key on KF_MODULE_ID lets Rows.Find locate the stored row for each incoming row.
            dtbl2.PrimaryKey = new DataColumn[] {dtbl2.Columns["KF_MODULE_ID"]};
            object[] vals = new object[1];
            int intCSDRows = dtbl1.Rows.Count;
            int intODSRows = dtbl2.Rows.Count;
            for (int i = 0; i < intCSDRows; ++i)
            {
                vals[0] = dtbl1.Rows[i]["KF_MODULE_ID"];
                // Only module 1 was loaded, so an incoming row with any other id makes Find return
                // null. BeginEdit then throws outside the try block.
                DataRow drEdit = dtbl2.Rows.Find(vals);
                drEdit.BeginEdit();
                drEdit["KF_SOFTWARE_KEY"] = dtbl1.Rows[i]["KF_SOFTWARE_KEY"];
                drEdit["KF_START_DATE"] = dtbl1.Rows[i]["KF_START_DATE"];
                drEdit["KF_END_DATE"] = dtbl1.Rows[i]["KF_END_DATE"];
                drEdit["KF_USAGE_START_DATE"] = dtbl1.Rows[i]["KF_USAGE_START_DATE"];
                drEdit["KF_LAST_RUN_DATE_DIFF"] = dtbl1.Rows[i]["KF_LAST_RUN_DATE_DIFF"];
                drEdit["KF_ENABLED_FLAG"] = dtbl1.Rows[i]["KF_ENABLED_FLAG"];
                drEdit["KF_KEY_TYPE"] = dtbl1.Rows[i]["KF_KEY_TYPE"];
                drEdit["KF_MAX_USERS"] = dtbl1.Rows[i]["KF_MAX_USERS"];
                drEdit["KF_DURATION"] = dtbl1.Rows[i]["KF_DURATION"];  
                // Doubles single quotes in the user code before storing it, so a'b is saved as
                // a''b.
                drEdit["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                drEdit["KF_UPDATE_DATE"] = DateTime.Now;
                drEdit["KF_VERSION"] = dtbl1.Rows[i]["KF_VERSION"];
                 drEdit.EndEdit();
            }
            // Builds the UPDATE command from the select above; Update needs it to write the edited
            // row.
            SqlCommandBuilder sqlCmdBldr = new SqlCommandBuilder(sqlDA);
            try
            {
                sqlDA.Update(dsdummy, "KT_MODULE");
            }
            catch (Exception excp)
            {
                Logger.GetInstance().Log(excp.Message, "SaveKeyValues", "DBRegistration");
            }
            return 0;
        }
    }
}
