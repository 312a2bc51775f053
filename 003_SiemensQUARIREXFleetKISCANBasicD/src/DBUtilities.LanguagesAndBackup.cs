/*
 * Reads and writes the language-file, backup-log and module/software-key records of two SQL Server
 * databases. The connections come from DBConn under the "CompanyDBSQL" or "AdminDBSQL" key. Each
 * method runs its SQL on that connection, hands results back through ref parameters (an open
 * SqlDataReader, a DataSet, or a string and DateTime), and returns an int status. That status is 0
 * on success, SqlException.Number on a database error, or a fixed negative code for any other
 * exception. AddNewLanguage and SaveKeyDetails compare the KF_UPDATE_DATE the caller loaded
 * earlier with the stored one, and refuse to write when they differ.
 */
using System;
using System.Data;

using System.Data.Sql;
using System.Data.SqlClient;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBUtilities
    {
        /// <summary>
        /// Hands back a reader over one row holding the latest KF_CHART_FN_DT. MAX over an empty
        /// table still yields one row, and its value is DBNull. The caller must Read the reader and
        /// close it.
        /// </summary>
        public int GetPackDate(ref SqlDataReader dateReaderPackDate)
        {
            Logger.GetInstance().Log("Enter Function", "GetCompressionDetails", "DBUtilities.cs");
            try
            {
                // This is the only method here that uses the "CompanyDBSQL" connection key; every
                // other method uses "AdminDBSQL".
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery;
                strQuery = "Select max(KF_CHART_FN_DT) from KT_CHART_HISTORY";
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = strQuery;
                // The reader is returned open and is owned by the caller from here on. If an
                // exception is thrown before this line, the ref argument keeps whatever the caller
                // passed in.
                dateReaderPackDate = sqlCommand.ExecuteReader();
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error : " + Sqlex.Message, "GetCompressionDetails", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "getCompressionDetails", "DBUtilities.cs");
                // -313 covers every non-SQL failure of this method, so the caller cannot tell
                // which step failed.
                return -313;
            }
        }

        /// <summary>
        /// Returns an open reader over every language row that has a file path, with five columns
        /// in the order of the SELECT list. Closing it is left to the caller.
        /// </summary>
        public int GetLanguages(ref SqlDataReader sqldbDataReader)
        {
            Logger.GetInstance().Log("Enter Function", "GetLanguages", "DBUtilities.cs");
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery;
                strQuery = "Select KF_LANG_CODE,KF_LANG_DESC,KF_FILE_VERSION,KF_FILE_DATE,KF_FILE_PATH FROM KT_LANGUAGE WHERE KF_FILE_PATH IS NOT NULL";
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = strQuery;
                sqldbDataReader = sqlCommand.ExecuteReader();
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error : " + Sqlex.Message, "GetLanguages", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLanguages", "DBUtilities.cs");
                // -314 is shared with GetLanguagesDate, so this code alone does not tell which of
                // the two methods failed.
                return -314;
            }
        }

        /// <summary>
        /// Replaces ds with a new DataSet whose "KT_LANGUAGE" table holds the update user and date
        /// for one language code. An unknown code gives an empty table and still returns 0.
        /// </summary>
        public int GetLanguagesDate(ref DataSet ds, string strCode)
        {
            Logger.GetInstance().Log("Enter Function", "GetLanguages", "DBUtilities.cs");
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery;
                strQuery = "Select KF_UPDATE_USER,KF_UPDATE_DATE from KT_LANGUAGE WHERE KF_LANG_CODE = @LangCode";

                SqlDataAdapter dataadapter = new SqlDataAdapter(strQuery, conn);
                // AddWithValue with a null value would leave the parameter without a value at
                // execution time. The ?? sends an empty string instead, which simply matches no
                // language code.
                dataadapter.SelectCommand.Parameters.AddWithValue("@LangCode", strCode ?? string.Empty);
                ds = new DataSet();
                // Fill opens the connection if it is closed and restores its earlier state
                // afterwards, so this method needs no explicit Open.
                dataadapter.Fill(ds, "KT_LANGUAGE");

                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error : " + Sqlex.Message, "GetLanguages", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLanguages", "DBUtilities.cs");
                return -314;
            }

        }

        /// <summary>
        /// Updates the file path, update user and update date of one KT_LANGUAGE row. An unknown
        /// LanguageCode updates no rows, but the method still returns 0 because the affected-row
        /// count is not checked.
        /// </summary>
        public int SaveLanguages(VOLanguageFile voLanguageFile)
        {
            Logger.GetInstance().Log("Enter Function", "SaveLanguages", "DBUtilities.cs");
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                string strQuery;
                // The user code is embedded as a quoted literal with its single quotes doubled.
                // The date is written as "dd/MM/yyyy" and read back by CONVERT style 103, which
                // expects day/month/year, so the time of day is dropped. For example, day 5 of
                // month 3 renders as 05/03/… and is stored as that day at midnight.
                strQuery = "UPDATE KT_LANGUAGE SET KF_FILE_PATH = @FilePath, KF_UPDATE_USER = '" + Globals.UserCode.Replace("'", "''") + "',KF_UPDATE_DATE = convert(datetime,'"+ voLanguageFile.UpdateDate.ToString("dd/MM/yyyy") + "',103) where KF_LANG_CODE = @LangCode;";
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = strQuery;
                sqlCommand.Parameters.AddWithValue("@FilePath", voLanguageFile.LanguageFilePath ?? string.Empty);
                sqlCommand.Parameters.AddWithValue("@LangCode", voLanguageFile.LanguageCode ?? string.Empty);
                sqlCommand.ExecuteNonQuery();
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error : " + Sqlex.Message, "SaveLanguages", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "SaveLanguages", "DBUtilities.cs");
                return -315;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="strLangaugeCode"></param>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public int GetLanguageFilePath(string strLangaugeCode, ref string strFilePath)
        {
            // Looks up the KF_FILE_PATH of the row whose KF_FILE_CODE equals the given code. It
            // returns -306 when nothing matches, and in that case strFilePath is left as the
            // caller passed it.
            Logger.GetInstance().Log("Enter Function", "GetLanguageFilePath", "DBUtilities.cs");
            SqlDataReader objSqlDataReader = null;
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                string strQuery;
                strQuery = "SELECT KF_FILE_PATH FROM KT_LANGUAGE WHERE KF_FILE_CODE = @FileCode;";
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = strQuery;
                sqlCommand.Parameters.AddWithValue("@FileCode", strLangaugeCode ?? string.Empty);
                objSqlDataReader = sqlCommand.ExecuteReader();

                // HasRows is tested before any Read, so the no-match case returns early without
                // touching the out value.
                if (!objSqlDataReader.HasRows)
                {
                    // Close the SqlDataReader and Return
                    objSqlDataReader.Close();
                    return -306;
                }

                // Retrieve the number of columns(fields) for each row
                int intFieldCount = objSqlDataReader.FieldCount;

                // Declare the arry for multiple rows holding total number of columns(fields) for each row
                string[] strFields = new string[intFieldCount];


                // Get orginal values now
                while (objSqlDataReader.Read())
                {
                    // Get all the column values
                    for (int i = 0; i < intFieldCount; i++)
                    {
                        // Every column of every row is copied, but only column 0, the path, is
                        // kept. With several matching rows the last one read wins: rows "a" then
                        // "b" leave strFilePath as "b".
                        strFields[i] = objSqlDataReader[i].ToString();
                        strFilePath = strFields[0];
                    }
                }

                // Close the SqlDataReader Connection
                objSqlDataReader.Close();
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error : " + Sqlex.Message, "GetLanguageFilePath", "DBUtilities.cs");
                if (objSqlDataReader != null) objSqlDataReader.Close();
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLanguageFilePath", "DBUtilities.cs");
                if (objSqlDataReader != null) objSqlDataReader.Close();
                return -316;
            }
            finally
            {
                // The catch blocks and this finally may all close the same reader. Closing an
                // already closed SqlDataReader has no further effect, so the repeated calls are
                // harmless.
                if (objSqlDataReader != null) objSqlDataReader.Close();
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="voLanguage"></param>
        /// <returns></returns>
        public int AddNewLanguage(VOLanguageFile voLanguage)
        {
            // Inserts a language row, or updates the existing one, after an optimistic concurrency
            // check. It returns -316 when the stored KF_UPDATE_DATE differs from
            // voLanguage.dtDate, 0 after an insert or update, and -1 for non-SQL failures.
            Logger.GetInstance().Log("Enter Function", "SaveLanguages", "DBUtilities.cs");
            SqlDataReader objSqlDataReader = null;
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                //Check whether same language is inserted by some other USER. 
                 
                string strQuery;
                // The same SELECT is run twice: once through a DataSet to capture the stored
                // update date, and again as a reader whose HasRows chooses between insert and
                // update.
                strQuery = "Select KF_LANG_CODE,KF_FILE_VERSION,KF_UPDATE_USER,KF_UPDATE_DATE from KT_LANGUAGE where KF_LANG_CODE = @LangCode;";

                DataSet ds = new DataSet();
                SqlDataAdapter dataadapter = new SqlDataAdapter(strQuery, conn);
                dataadapter.SelectCommand.Parameters.AddWithValue("@LangCode", voLanguage.LanguageCode ?? string.Empty);
                dataadapter.Fill(ds, "KT_LANGUAGE");
                bool blnRowExists = ds.Tables["KT_LANGUAGE"].Rows.Count > 0;
                DateTime dtDate = DateTime.MinValue;
                if (blnRowExists)
                {
                    // A NULL KF_UPDATE_DATE becomes an empty string, which Convert.ToDateTime
                    // rejects with FormatException, so the method ends with -1. Going through
                    // ToString keeps only whole seconds, so the dtDate supplied by the caller must
                    // match at that precision.
                    String strDate = ds.Tables["KT_LANGUAGE"].Rows[0]["KF_UPDATE_DATE"].ToString();
                    dtDate = Convert.ToDateTime(strDate);
                }
                ds.Dispose();

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = strQuery;
                sqlCommand.Parameters.AddWithValue("@LangCode", voLanguage.LanguageCode ?? string.Empty);
                // The reader is opened before the concurrency test. On the -316 return it is still
                // open, and the finally block closes it.
                objSqlDataReader = sqlCommand.ExecuteReader();

                //Check for any Concurrent Modification                               
                if (blnRowExists && voLanguage.dtDate.CompareTo(dtDate) != 0)
                {
                    return -316;
                }


                if (!objSqlDataReader.HasRows)
                {
                    // The reader must be closed before another command runs on the same
                    // connection, because SqlClient allows only one open reader per connection
                    // unless MARS is enabled.
                    objSqlDataReader.Close();
                    string strQueryInsert;
                    // On insert, KF_UPDATE_DATE gets today's date at midnight via style 103, while
                    // KF_FILE_DATE gets the full current time from the @FileDate parameter.
                    strQueryInsert = "Insert into KT_LANGUAGE (KF_LANG_CODE, KF_LANG_DESC, KF_FILE_PATH,KF_UPDATE_DATE,KF_UPDATE_USER,KF_FILE_DATE,KF_FILE_VERSION,KF_FILE_CODE) values (@LangCode,@LangDesc,@FilePath, convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103)  ,'" + Globals.UserCode.Replace("'", "''") + "',@FileDate,@Version,@FileCode);";

                    SqlCommand sqlCommandInsert = conn.CreateCommand();
                    sqlCommandInsert.CommandText = strQueryInsert;
                    sqlCommandInsert.Parameters.AddWithValue("@LangCode", voLanguage.LanguageCode ?? string.Empty);
                    sqlCommandInsert.Parameters.AddWithValue("@LangDesc", voLanguage.LanguageDescription ?? string.Empty);
                    sqlCommandInsert.Parameters.AddWithValue("@FilePath", voLanguage.LanguageFilePath ?? string.Empty);
                    sqlCommandInsert.Parameters.AddWithValue("@FileDate", System.DateTime.Now);
                    sqlCommandInsert.Parameters.AddWithValue("@Version", voLanguage.Version ?? string.Empty);
                    // Casting to object selects the Convert.ToString(object) overload, which turns
                    // a null FileCode into an empty string.
                    sqlCommandInsert.Parameters.AddWithValue("@FileCode", Convert.ToString((object)voLanguage.FileCode));
                    sqlCommandInsert.ExecuteNonQuery();
                }
                else
                {
                    // Retrieve the number of columns(fields) for each row
                    int intFieldCount = objSqlDataReader.FieldCount;

                    // Declare the arry for multiple rows holding total number of columns(fields) for each row
                    string[] strFields = new string[intFieldCount];

                    // To Hold the orginal Version 
                    String orgVersion = null;

                    // Get orginal values now
                    while (objSqlDataReader.Read())
                    {
                        // Get all the column values
                        for (int i = 0; i < intFieldCount; i++)
                        {
                            // Column index 1 is KF_FILE_VERSION by the order of the SELECT list.
                            // With several rows, the last row's values remain in strFields.
                            strFields[i] = objSqlDataReader[i].ToString();
                            orgVersion = strFields[1];

                        }
                    }

                    // Close the SqlDataReader Connection
                    objSqlDataReader.Close();
                    string strQueryUpdate;
                    // On update, both dates come from the server's GETDATE() with the full time,
                    // unlike the insert branch. The N prefix marks the user code as a Unicode
                    // literal.
                    strQueryUpdate = "Update KT_LANGUAGE Set KF_FILE_PATH = @FilePath, KF_UPDATE_DATE = GetDate(), KF_FILE_DATE = getdate(), KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''") + "' ,KF_FILE_VERSION = @Version,KF_LANG_DESC =@LangDesc where KF_LANG_CODE = @LangCode;";

                    SqlCommand sqlCommandUpdate = conn.CreateCommand();
                    sqlCommandUpdate.CommandText = strQueryUpdate;
                    sqlCommandUpdate.Parameters.AddWithValue("@FilePath", voLanguage.LanguageFilePath ?? string.Empty);
                    sqlCommandUpdate.Parameters.AddWithValue("@Version", voLanguage.Version ?? string.Empty);
                    sqlCommandUpdate.Parameters.AddWithValue("@LangDesc", voLanguage.LanguageDescription ?? string.Empty);
                    sqlCommandUpdate.Parameters.AddWithValue("@LangCode", voLanguage.LanguageCode ?? string.Empty);
                    sqlCommandUpdate.ExecuteNonQuery();
                    

                }
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error : " + Sqlex.Message, "AddNewLanguage", "DBUtilities.cs");
                if (objSqlDataReader != null) objSqlDataReader.Close();
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "AddNewLanguage", "DBUtilities.cs");
                if (objSqlDataReader != null) objSqlDataReader.Close();
                // Unlike the other methods, which use a -3xx code, this one returns -1 for non-SQL
                // failures.
                return -1;
            }
            finally
            {
                if (objSqlDataReader != null) objSqlDataReader.Close();
            }
        }
        /// <summary>
        /// Records one backup activity: a KT_ACTIVITY_LOG row and two KT_ACTIVITY_LOG_DETAILS rows
        /// (backup file path and reminder days) tied together by one sequence number. The three
        /// inserts run as separate commands, so an exception in a later one returns an error code
        /// while the earlier rows stay written.
        /// </summary>
        public int SaveBackupDetails(VOBackup voBackup)
        {
            Logger.GetInstance().Log("Enter Function", "SaveBackupDetails", "DBUtilities.cs");
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");


                DBGlobals objDBGlobals = new DBGlobals();


                int index = 0;


                DateTime current;

                /* Get the current date and time from the system */
                current = default(DateTime);
                // Only the date part of this value reaches the table, through the dd/MM/yyyy
                // string and CONVERT style 103.
                current = System.DateTime.Now;

                // The sequence value fills index, which then serves as KF_ACTIVITY_SEQ in all
                // three inserts and links the detail rows to the log row.
                objDBGlobals.GetNextValueAdminDB("KF_ACTIVITY_SEQ", ref index);

                string strQuery;

                // Globals.OperCode is concatenated into the statement without quotes, while the
                // activity code and status go in as parameters.
                strQuery = "Insert into KT_ACTIVITY_LOG (KF_ACTIVITY_SEQ, KF_ACTIVITY_CODE, KF_ACTIVITY_DATE,KF_ACTIVITY_STATUS,KF_OPER_CODE) values (" + index + ",@ActivityCode, convert(datetime,'" + current.ToString("dd/MM/yyyy") + "',103)  ,@ActivityStatus," + Globals.OperCode + ");";

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = strQuery;
                sqlCommand.Parameters.AddWithValue("@ActivityCode", Convert.ToString((object)voBackup.ActivityCode));
                sqlCommand.Parameters.AddWithValue("@ActivityStatus", Convert.ToString((object)voBackup.ActivityStatus));
                sqlCommand.ExecuteNonQuery();


                //Insert BackupFilepath
                strQuery = "Insert into KT_ACTIVITY_LOG_DETAILS (KF_ACTIVITY_SEQ, KF_PARAM_NAME,KF_PARAM_VALUE) values (" + index + ",'BACKUPFILEPATH',@ParamValue);";

                SqlCommand sqlCommandFilePath = conn.CreateCommand();
                sqlCommandFilePath.CommandText = strQuery;
                sqlCommandFilePath.Parameters.AddWithValue("@ParamValue", voBackup.BackupFilePath ?? string.Empty);
                sqlCommandFilePath.ExecuteNonQuery();

                //Insert Reminder days
                strQuery = "Insert into KT_ACTIVITY_LOG_DETAILS (KF_ACTIVITY_SEQ, KF_PARAM_NAME,KF_PARAM_VALUE) values (" + index + ",'REMINDERDAYS',@ParamValue);";

                SqlCommand sqlCommandReminderDays = conn.CreateCommand();
                sqlCommandReminderDays.CommandText = strQuery;
                // Reminder days are stored as text in KF_PARAM_VALUE, the same column that holds
                // the file path.
                sqlCommandReminderDays.Parameters.AddWithValue("@ParamValue", Convert.ToString(voBackup.ReminderDays) ?? string.Empty);
                sqlCommandReminderDays.ExecuteNonQuery();

                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error : " + Sqlex.Message, "SaveBackupDetails", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "SaveBackupDetails", "DBUtilities.cs");
                return -317;
            }
        }

        /// <summary>
        /// To get the Backup Message Date.
        /// </summary>
        public int GetParamValue(string strKey, ref string strValue, ref DateTime dateTime)
        {
            // strValue is both input and output. The query finds the newest BACKUPDB activity with
            // any detail value equal to strValue, then returns its detail row named strKey with
            // that value, plus the activity date. dateTime starts as DateTime.Now, so it still
            // holds that on any failure before it is reassigned.
            Logger.GetInstance().Log("Enter Function", "GetBackupDetails", "DBUtilities.cs");
            SqlDataReader objSqlDataReader = null;
            dateTime = DateTime.Now;

            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                string strQuery;
                // The innermost MAX picks the highest BACKUPDB sequence with a matching detail
                // value. The middle SELECT confirms that this sequence is a BACKUPDB activity, and
                // the outer join adds its KF_ACTIVITY_DATE.
                strQuery = "Select a.KF_PARAM_VALUE,b.KF_ACTIVITY_DATE FROM KT_ACTIVITY_LOG_DETAILS a, KT_ACTIVITY_LOG b where a.KF_PARAM_NAME=@Key AND (a.KF_PARAM_VALUE = @Value) AND a.KF_ACTIVITY_SEQ = b.KF_ACTIVITY_SEQ AND a.KF_ACTIVITY_SEQ=(SELECT KF_ACTIVITY_SEQ FROM KT_ACTIVITY_LOG WHERE KF_ACTIVITY_CODE='BACKUPDB' AND KF_ACTIVITY_SEQ=(SELECT max(c.KF_ACTIVITY_SEQ) FROM KT_ACTIVITY_LOG c, KT_ACTIVITY_LOG_details d WHERE c.KF_ACTIVITY_SEQ = d.KF_ACTIVITY_SEQ and d.KF_PARAM_VALUE = @Value and c.KF_ACTIVITY_CODE='BACKUPDB'))";

                /* EXECUTE THE GIVEN QUERY */
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = strQuery;
                sqlCommand.Parameters.AddWithValue("@Key", strKey ?? string.Empty);
                sqlCommand.Parameters.AddWithValue("@Value", strValue ?? string.Empty);
                objSqlDataReader = sqlCommand.ExecuteReader();

                int intFieldCount = objSqlDataReader.FieldCount;


                // Declare the arry for multiple rows holding total number of columns(fields) for each row
                string[] strFields = new string[intFieldCount];

                // With no match, strValue is cleared and dateTime falls back to KF_INSTALL_DATE of
                // module 1. The method returns -318, the same code it uses for non-SQL errors.
                if (!objSqlDataReader.HasRows)
                {
                    // If no rows are there, fall back to the install date
                    objSqlDataReader.Close();
                    strValue = "";
                    strQuery = "select KF_INSTALL_DATE from KT_MODULE where KF_MODULE_ID = 1";
                    sqlCommand = conn.CreateCommand();
                    sqlCommand.CommandText = strQuery;

                    // If KT_MODULE has no module 1, ExecuteScalar returns null and
                    // Convert.ToDateTime gives DateTime.MinValue. A DBNull install date instead
                    // throws InvalidCastException, which ends in the -318 catch.
                    dateTime = Convert.ToDateTime(sqlCommand.ExecuteScalar());

                    return -318;
                }

                // Get orginal values now
                while (objSqlDataReader.Read())
                {
                    // Get all the column values
                    for (int i = 0; i < intFieldCount; i++)
                    {
                        strFields[i] = objSqlDataReader[i].ToString();
                        strValue = strFields[0];
                        // The date passes through a string and Convert.ToDateTime, so only whole
                        // seconds survive. With several rows, the last row read sets both outputs.
                        dateTime = Convert.ToDateTime(strFields[1]);
                    }
                }

                // Close the SqlDataReader Connection
                objSqlDataReader.Close();
                return 0;
            }
            catch (SqlException Sqlex)
            {

                Logger.GetInstance().Log("Error : " + Sqlex.Message, "GetBackupDetails", "DBUtilities.cs");
                if (objSqlDataReader != null) objSqlDataReader.Close();
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetBackupDetails", "DBUtilities.cs");
                if (objSqlDataReader != null) objSqlDataReader.Close();
                return -318;
            }
            finally
            {
                if (objSqlDataReader != null) objSqlDataReader.Close();
            }
        }

        /// <summary>
        /// Collects the Software Number from the "KT_MODULE " table.
        /// </summary>        
        /// <param name="ds"></param>
        /// <returns>0, if successful. DB/Exception Error number, if any error occurs</returns>
        public int GetSoftwareNumber(string index, ref DataSet ds)
        {
            // Fills the caller's DataSet, which must already exist, with KF_SOFTWARE_NUMBER for
            // one module ID. Fill adds rows to any existing "KT_MODULE" table, so reusing the same
            // DataSet repeats rows unless that table has a primary key.
            Logger.GetInstance().Log("To get the Software Number", "GetSoftwareNumber", "DBUtilities.cs");

            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");


                /* CREATE THE QUERY BY INCLUDING THE ID */
                string strQuery = "SELECT KF_SOFTWARE_NUMBER FROM KT_MODULE WHERE KF_MODULE_ID = @ModuleID";

                SqlDataAdapter dataAdapter = new SqlDataAdapter(strQuery, conn);
                // The module ID is sent as a string parameter and compared with KF_MODULE_ID on
                // the server.
                dataAdapter.SelectCommand.Parameters.AddWithValue("@ModuleID", index ?? string.Empty);

                /* COLLECT THE THE ROWS FROM DATABASE SERVER TO CLIENT THROUGH ADAPTER*/
                dataAdapter.Fill(ds, "KT_MODULE");

                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error :" + Sqlex.Message, "GetSoftwareNumber", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetSoftwareNumber", "DBUtilities.cs");
                return -319;
            }
        }
        /// <summary>
        /// Adds the full licensing row of one module to dsKeyScreen's "KT_MODULE" table. Unlike
        /// most methods here, it logs nothing on entry.
        /// </summary>
        public int GetKeyDetails(string index, ref DataSet dsKeyScreen)
        {
            try
            {
                /*TO COLLECT THE INSTANCE OF SQLCONNECTION*/
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                /* CREATE THE QUERY BY INCLUDING THE ID */
                string strQuery = "SELECT KF_MODULE_ID,KF_START_DATE,KF_END_DATE,KF_MODULE_NAME,KF_SOFTWARE_NUMBER,KF_INSTALL_DATE,KF_VERSION,KF_LAST_RUN_DATE_DIFF,KF_USAGE_START_DATE,KF_SOFTWARE_KEY,KF_UPDATE_USER,KF_UPDATE_DATE,KF_ENABLED_FLAG,KF_KEY_TYPE,KF_MAX_USERS,KF_DURATION FROM KT_MODULE WHERE KF_MODULE_ID = @ModuleID";
                /*TO CREATE A OBJECT "DATAADAPTER" OF THE CLASS SQLDATAADAPTER*/
                SqlDataAdapter dataAdapter = new SqlDataAdapter(strQuery, conn);
                dataAdapter.SelectCommand.Parameters.AddWithValue("@ModuleID", index ?? string.Empty);
                /* COLLECT THE THE ROWS FROM DATABASE SERVER TO CLIENT THROUGH ADAPTER*/
                dataAdapter.Fill(dsKeyScreen, "KT_MODULE");
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error :" + Sqlex.Message, "GetKeyDetails", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {

                Logger.GetInstance().Log("Error :" + ex.Message, "GetKeyDetails", "DBUtilities.cs");
                return -320;
            }
        }

        /// <summary>
        /// Same lookup as GetKeyDetails but without the start/end dates, key type, enabled flag and
        /// duration columns. Both methods return -320 on non-SQL errors and log under the name
        /// "GetKeyDetails".
        /// </summary>
        public int GetKeyDetails1(string index, ref DataSet dsKeyScreen)
        {
            try
            {
                /*TO COLLECT THE INSTANCE OF SQLCONNECTION*/
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                /* CREATE THE QUERY BY INCLUDING THE ID */
                string strQuery = "SELECT KF_MODULE_ID,KF_MODULE_NAME,KF_SOFTWARE_NUMBER,KF_INSTALL_DATE,KF_VERSION,KF_LAST_RUN_DATE_DIFF,KF_USAGE_START_DATE,KF_SOFTWARE_KEY,KF_UPDATE_USER,KF_UPDATE_DATE,KF_MAX_USERS FROM KT_MODULE WHERE KF_MODULE_ID = @ModuleID";
                /*TO CREATE A OBJECT "DATAADAPTER" OF THE CLASS SQLDATAADAPTER*/
                SqlDataAdapter dataAdapter = new SqlDataAdapter(strQuery, conn);
                dataAdapter.SelectCommand.Parameters.AddWithValue("@ModuleID", index ?? string.Empty);
                /* COLLECT THE THE ROWS FROM DATABASE SERVER TO CLIENT THROUGH ADAPTER*/
                dataAdapter.Fill(dsKeyScreen, "KT_MODULE");
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error :" + Sqlex.Message, "GetKeyDetails", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {

                Logger.GetInstance().Log("Error :" + ex.Message, "GetKeyDetails", "DBUtilities.cs");
                return -320;
            }
        }
        /// <summary>
        /// Builds the grid data for every module. Its column headers are resource strings looked up
        /// for the current culture, so the DataTable column names depend on the language in use.
        /// SaveKeyDetails reads the same resource keys to map the grid columns back to the
        /// KT_MODULE columns.
        /// </summary>
        public int GetSoftwareKeyInfo(ref DataSet dsGrid)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                string ModuleID = ResourceHandler.GetValue("UtilitySoftwareKey.ModuleID", Globals.GetInstance().Culture);
                string Desc = ResourceHandler.GetValue("UtilitySoftwareKey.Desc", Globals.GetInstance().Culture);
                string From = ResourceHandler.GetValue("UtilitySoftwareKey.From", Globals.GetInstance().Culture);
                string To = ResourceHandler.GetValue("UtilitySoftwareKey.To", Globals.GetInstance().Culture);
                string SoftwareKey = ResourceHandler.GetValue("UtilitySoftwareKey.SoftwareKey", Globals.GetInstance().Culture);
                string RevokeKey = ResourceHandler.GetValue("UtilitySoftwareKey.RevokeKey", Globals.GetInstance().Culture);
                string ConfirmKey = ResourceHandler.GetValue("UtilitySoftwareKey.ConfirmKey", Globals.GetInstance().Culture);
                string DemoKey = ResourceHandler.GetValue("UtilitySoftwareKey.DemoKey", Globals.GetInstance().Culture);
                string ProdKey = ResourceHandler.GetValue("UtilitySoftwareKey.ProductionKey", Globals.GetInstance().Culture);

                // Each alias has its single quotes doubled so a translated label containing an
                // apostrophe stays inside the quoted alias. The CASE column shows the demo label
                // when KF_KEY_TYPE is '0' and the production label otherwise. It has no alias, so
                // the DataTable names it Column1.
                string strQuery = "SELECT KF_MODULE_ID AS '" + ModuleID.Replace("'", "''") + "',KF_MODULE_NAME AS '" + Desc.Replace("'", "''") + "',CASE KF_KEY_TYPE WHEN '0' THEN N'" + DemoKey.Replace("'", "''") + "' ELSE N'" + ProdKey.Replace("'", "''") + "' END,KF_START_DATE AS '" + From.Replace("'", "''") + "' ,KF_END_DATE AS '" + To.Replace("'", "''") + "' , KF_SOFTWARE_KEY AS '" + SoftwareKey.Replace("'", "''") + "',KF_REVOCATION_KEY AS '" + RevokeKey.Replace("'", "''") + "',KF_REV_CONFIRM_KEY AS '" + ConfirmKey.Replace("'", "''") + "',KF_LAST_RUN_DATE_DIFF,KF_USAGE_START_DATE,KF_UPDATE_USER,KF_UPDATE_DATE,KF_KEY_TYPE,KF_ENABLED_FLAG,KF_DURATION,KF_MAX_USERS,KF_VERSION,KF_SOFTWARE_NUMBER FROM KT_MODULE";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(strQuery, conn);
                dataAdapter.Fill(dsGrid, "KT_MODULE");
                // DataColumn.ToString returns the column name, so the view is sorted by the
                // localized module-ID column.
                dsGrid.Tables["KT_MODULE"].DefaultView.Sort = dsGrid.Tables["KT_MODULE"].Columns[ModuleID].ToString();
                // FillSchema runs after the data load and adds the source schema, such as the key
                // column, to the table that already holds the rows.
                dataAdapter.FillSchema(dsGrid, SchemaType.Source, "KT_MODULE");
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error :" + Sqlex.Message, "GetSoftwareNumber", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetSoftwareNumber", "DBUtilities.cs");
                return -321;
            }
        }
         /// <summary>
         /// Writes the edited grid back to KT_MODULE. It reloads every module row, checks the first
         /// row's KF_UPDATE_DATE against the grid's, copies each grid row onto the reloaded row
         /// with the same module ID, and lets a SqlCommandBuilder issue the UPDATEs. -322 means
         /// either a date mismatch or any non-SQL failure.
         /// </summary>
         public int SaveKeyDetails(ref DataSet dsGrid)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                int rowIndex, iTempModRowCount;
                // These resource keys must match those used in GetSoftwareKeyInfo, because the
                // grid's column names are those localized labels.
                string strModuleID = ResourceHandler.GetValue("UtilitySoftwareKey.ModuleID", Globals.GetInstance().Culture);
                string strFromDate = ResourceHandler.GetValue("UtilitySoftwareKey.From", Globals.GetInstance().Culture);
                string strTodate = ResourceHandler.GetValue("UtilitySoftwareKey.To", Globals.GetInstance().Culture);
                string strSoftwareKey = ResourceHandler.GetValue("UtilitySoftwareKey.SoftwareKey", Globals.GetInstance().Culture);
                string strRevokeKey = ResourceHandler.GetValue("UtilitySoftwareKey.RevokeKey", Globals.GetInstance().Culture);
                string strConfirmKey = ResourceHandler.GetValue("UtilitySoftwareKey.ConfirmKey", Globals.GetInstance().Culture);
                string strQuery = "SELECT * FROM KT_MODULE";
                SqlDataAdapter adapter = new SqlDataAdapter(strQuery, conn);
                DataSet tempDataSet = new DataSet(); //creating a temporary dataset for key parameters          
                //Collecting the dataset from the database server to client  through the adapter
                adapter.Fill(tempDataSet, "KT_MODULE");
                // FillSchema supplies the column metadata that SqlCommandBuilder later needs to
                // generate UPDATE statements.
                adapter.FillSchema(tempDataSet, SchemaType.Source, "KT_MODULE");

				DataTable dtGrid = dsGrid.Tables["KT_MODULE"];
				DataTable dtModuleNew = tempDataSet.Tables["KT_MODULE"];
				DataTable tabMod = dtModuleNew;

                // Setting the primary key on KF_MODULE_ID is what lets Rows.Find locate the
                // reloaded row for each grid row.
                tabMod.PrimaryKey = new DataColumn[] { dtModuleNew.Columns["KF_MODULE_ID"] };
                object[] findTheKey = new object[1]; //using the primary key as find index for NSequenced modulor access KF_MODULE_ID

                // temp keeps the grid's row count for the copy loop below.
                iTempModRowCount = dtGrid.Rows.Count;

                /* Sourec Content Grid*/
                int temp = iTempModRowCount; 

                iTempModRowCount = dtModuleNew.Rows.Count;
                /* Destination Content DATA SET NEW*/

				//check for LOCK
                string strTempDate = tempDataSet.Tables["KT_MODULE"].Rows[0]["KF_UPDATE_DATE"].ToString();
                DateTime dtTempDateTime = Convert.ToDateTime(strTempDate);
                 
                string strGridDate = dsGrid.Tables["KT_MODULE"].Rows[0]["KF_UPDATE_DATE"].ToString();
                DateTime dtGridDateTime = Convert.ToDateTime(strGridDate);

                // A mismatch means the first row was saved again after the grid was loaded, so
                // nothing is written and -322 is returned.
                if (dtTempDateTime.CompareTo(dtGridDateTime) != 0)
                {
                    return -322;
                }

				 
                for (rowIndex = 0; rowIndex < temp; rowIndex++)
                {
                    // The grid's module-ID column is the localized alias, not KF_MODULE_ID. If a
                    // grid ID has no reloaded row, Find returns null and the next line throws,
                    // giving -322.
                    findTheKey[0] = dtGrid.Rows[rowIndex][strModuleID];

                    DataRow row = dtModuleNew.Rows.Find(findTheKey);
                    row.BeginEdit();
                    row["KF_SOFTWARE_KEY"] = dtGrid.Rows[rowIndex][strSoftwareKey];
                    row["KF_START_DATE"] = dtGrid.Rows[rowIndex][strFromDate];
                    row["KF_END_DATE"] = dtGrid.Rows[rowIndex][strTodate];
                    row["KF_REVOCATION_KEY"] = dtGrid.Rows[rowIndex][strRevokeKey];                    
                    row["KF_REV_CONFIRM_KEY"] = dtGrid.Rows[rowIndex][strConfirmKey];
                    row["KF_USAGE_START_DATE"] = dtGrid.Rows[rowIndex]["KF_USAGE_START_DATE"];
                    row["KF_LAST_RUN_DATE_DIFF"] = dtGrid.Rows[rowIndex]["KF_LAST_RUN_DATE_DIFF"];
                    row["KF_KEY_TYPE"] = dtGrid.Rows[rowIndex]["KF_KEY_TYPE"];
                    row["KF_ENABLED_FLAG"] = dtGrid.Rows[rowIndex]["KF_ENABLED_FLAG"];
                    row["KF_DURATION"] = dtGrid.Rows[rowIndex]["KF_DURATION"];
                    row["KF_MAX_USERS"] = dtGrid.Rows[rowIndex]["KF_MAX_USERS"];
                    row["KF_VERSION"] = dtGrid.Rows[rowIndex]["KF_VERSION"];
                    row["KF_REV_CONFIRM_KEY"] = dtGrid.Rows[rowIndex][strConfirmKey];
					// The update user goes into the DataRow with its quotes doubled.
					// KF_UPDATE_DATE takes the full current time, which moves the row's date that
					// later saves compare against.
					row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    row["KF_UPDATE_DATE"] = DateTime.Now;
                    row["KF_SOFTWARE_NUMBER"] = dtGrid.Rows[rowIndex]["KF_SOFTWARE_NUMBER"];
					row.EndEdit();
                }

                // The builder attaches to the adapter and generates the UPDATE command from its
                // SELECT * and the key information. It must exist before Update runs.
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
                // Only rows changed in the loop above are sent. Modules that are in the table but
                // not in the grid keep their stored values.
                adapter.Update(tempDataSet, "KT_MODULE");
                return 0;
            }
            catch (SqlException Sqlex)
            {
                Logger.GetInstance().Log("Error :" + Sqlex.Message, "GetSoftwareNumber", "DBUtilities.cs");
                return Sqlex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveConfirmationDetails", "DBUtilities.cs");
                return -322;
            }
        }
 }
}
