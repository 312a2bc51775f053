/*
 * Loads and saves system settings held in SQL Server: the parameter group with code 21 in
 * KT_PARAM_SETTINGS, working-directory entries, the per-language driver letter texts in
 * KT_LANGUAGE, and one registry value read through the database server. Every method gets its
 * connection from the DBConn singleton and disposes it before returning. The load and save methods
 * return an integer status: 0 for success, the SqlException number for database errors, -902 for
 * other failures, and -1 or -2 for specific rejections. Both save paths compare a stored update
 * date with the one the caller passes in, so callers should load through GetSystemSettingsInf and
 * send back the date they read. SaveSettingsInfTab also copies each saved value into the Globals
 * Settings store.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// Data access for the settings screens. The class holds no fields, so each call stands alone
    /// and shares nothing with other calls except the Globals singleton.
    /// </summary>
    public class DBSystemSettingsInf
    {
        /// <summary>
        /// Fills a new DataSet with three tables and returns the regulation registry value through
        /// strDisplyRegulation. The tables are added in this order: parameter settings, working
        /// directories, languages. Callers that index the tables by position depend on that order.
        /// If the method fails, the caller's reference already points to the new DataSet, which may
        /// be empty or only partly filled.
        /// </summary>
        public int GetSystemSettingsInf(ref System.Data.DataSet dsSettings, ref string strDisplyRegulation)
        {
            SqlConnection sqlConn = null;
            SqlDataAdapter sqlAdapter = null;

            try
            {
                // The caller's DataSet is replaced, not added to, so tables from an earlier call
                // do not pile up.
                dsSettings = new System.Data.DataSet();

                System.Data.DataTable dtParamSettings = new System.Data.DataTable("KT_PARAM_SETTINGS");
                System.Data.DataTable dtLanguages = new System.Data.DataTable("KT_LANGUAGE");
                System.Data.DataTable dtWorkingDir = new System.Data.DataTable("KT_WORKINGDIR");
                
                sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Reads only the code 21 group with operator code 0. SaveSettingsInfTab reads and
                // updates the same group.
                sqlAdapter = new SqlDataAdapter("SELECT  KF_PARAM_NAME, KF_PARAM_VALUE, KF_UPDATE_DATE,KF_UPDATE_USER FROM  dbo.KT_PARAM_SETTINGS WHERE KF_OPER_CODE=0 AND KF_PARAM_CODE=21", sqlConn);
                sqlAdapter.Fill(dtParamSettings);
                sqlAdapter = new SqlDataAdapter("SELECT KF_PARAM_NAME, KF_PARAM_VALUE FROM KT_APP_PARAM_SETTINGS WHERE KF_PARAM_CODE = '21' ", sqlConn);
                sqlAdapter.Fill(dtWorkingDir);
                
                // The language table is read by its three-part name, so it comes from the admin
                // database over the company connection. The update date is converted with style 13
                // into a fixed-width string. SaveSettingsDriverLetterTab compares against the same
                // conversion, so this string must reach it unchanged.
                sqlAdapter.SelectCommand = new SqlCommand("SELECT KF_LANG_CODE, KF_SALUTATION_TEXT,KF_INTRODUCTORY_TEXT,KF_CONCLUSION_TEXT,KF_DL_VERSION,KF_STANDARD,KF_UPDATE_USER,CONVERT(char,KF_UPDATE_DATE,13) as KF_UPDATE_DATE FROM  TISAdminDB.dbo.KT_LANGUAGE", sqlConn);
                sqlAdapter.Fill(dtLanguages);
                //Set Primary key
                dtParamSettings.PrimaryKey = new[] { dtParamSettings.Columns["KF_PARAM_NAME"] };
                // The keys are set after Fill so callers can look up rows with Rows.Find by
                // parameter name or language code. The working-directory table has no key.
                dtLanguages.PrimaryKey = new[] { dtLanguages.Columns["KF_LANG_CODE"] };

                dsSettings.Tables.Add(dtParamSettings);
                dsSettings.Tables.Add(dtWorkingDir);
                dsSettings.Tables.Add(dtLanguages);
                SqlCommand sqlCmd = new SqlCommand();
                sqlCmd.Connection = sqlConn;
                sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
                // xp_regread takes its arguments by position: root key, key path, value name, then
                // an output parameter for the value. The parameter names do not matter here, but
                // the order in which they are added does.
                sqlCmd.CommandText = "master.dbo.xp_regread";
                SqlParameter oParam = sqlCmd.Parameters.Add("@seq_name", System.Data.SqlDbType.VarChar, 200);
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = "HKEY_LOCAL_MACHINE";
                SqlParameter oParam1 = sqlCmd.Parameters.Add("@seq_name", System.Data.SqlDbType.VarChar, 200);
                oParam1.Direction = ParameterDirection.Input;
                oParam1.Value = "SOFTWARE\\QUARIREX\\TISOFFICE\\COMMON";
                SqlParameter oParam2 = sqlCmd.Parameters.Add("@seq_name", System.Data.SqlDbType.VarChar, 200);
                oParam2.Direction = ParameterDirection.Input;
                oParam2.Value = "RegulationsApplicable";
                SqlParameter oParam3 = sqlCmd.Parameters.Add("@value", System.Data.SqlDbType.VarChar, 50);
                oParam3.Direction = ParameterDirection.Output;
                sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
                sqlCmd.ExecuteNonQuery();
                // When the value is missing under the first key path, the read is repeated under
                // the Wow6432Node path, which is where the 32-bit registry view sits on 64-bit
                // Windows. Only the key path parameter changes between the two calls.
                if (!sqlCmd.Parameters["@value"].Value.Equals(DBNull.Value))
                    strDisplyRegulation = Convert.ToString(sqlCmd.Parameters["@value"].Value);
                else
                {
                    oParam1.Value = "SOFTWARE\\Wow6432Node\\QUARIREX\\TISOFFICE\\COMMON";
                    sqlCmd.ExecuteNonQuery();
                    // If the second read also finds nothing, Convert.ToString turns DBNull into an
                    // empty string, so the out value is never null after a successful run.
                    strDisplyRegulation = Convert.ToString(sqlCmd.Parameters["@value"].Value);
                }

                return 0; //success
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetCompanySetting", "DBSettings");
                // Returns the server error number so callers can tell database failures apart from
                // the generic -902.
                return sqlEx.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetCompanySetting", "DBSettings");
                return -902;
            }
            finally
            {
                if (sqlConn != null && sqlConn.State != System.Data.ConnectionState.Closed)
                    sqlConn.Close();
                // Dispose is skipped when GetConnection failed and left sqlConn null.
                if (sqlConn != null)
                    sqlConn.Dispose();
                if (sqlAdapter != null)
                    sqlAdapter.Dispose();
            }
        }

        /// <summary>
        /// Saves the settings tab using an optimistic check. It rereads the code 21 group and
        /// continues only if it has exactly 10 rows. It also requires the first row's update date
        /// to equal Last_Update_Date from the caller; a different date means someone saved in
        /// between, and the method returns -1. It then writes nine named parameters and sends the
        /// modified rows back through the adapter.
        /// </summary>
        public int SaveSettingsInfTab(VO.VOSystemSettingsInf objVOSystemSettingsInf)
        {
            int iAffectedRow = 0;
            SqlDataAdapter sqlAdapter = null;
            SqlConnection objConn = null;
            SqlCommand sqlUpdateCommand = null;

            try
            {
                System.Data.DataTable dtParamSettings = new System.Data.DataTable("KT_PARAM_SETTINGS");
                System.Data.DataTable dtLanguages = new System.Data.DataTable("KT_LANGUAGE");

                objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // This SELECT also fetches KF_PARAM_CODE and KF_OPER_CODE, which the grid load
                // leaves out, so the adapter's table matches the full row.
                sqlAdapter = new SqlDataAdapter("SELECT KF_PARAM_CODE,KF_OPER_CODE,KF_PARAM_NAME, KF_PARAM_VALUE, KF_UPDATE_DATE,KF_UPDATE_USER FROM  dbo.KT_PARAM_SETTINGS WHERE KF_OPER_CODE=0 AND KF_PARAM_CODE=21", objConn);
                sqlAdapter.Fill(dtParamSettings);

                dtParamSettings.PrimaryKey = new[] { dtParamSettings.Columns["KF_PARAM_NAME"] };

                // Any count other than 10 returns -2 before anything is written or copied into
                // Globals.
                if (dtParamSettings.Rows.Count != 10)
                    return -2;
                // The stored date is turned into a string and parsed back with Convert.ToDateTime,
                // so it is compared at the precision that round trip keeps. Only row 0 is checked,
                // since every row in the group gets GETDATE() when it is saved.
                if (objVOSystemSettingsInf.Last_Update_Date.CompareTo(Convert.ToDateTime(dtParamSettings.Rows[0]["KF_UPDATE_DATE"].ToString())) == 0)
                {
                    // Each block below looks up one parameter by name, writes the value to the
                    // row, and stores the same value in Globals. A missing row is skipped and
                    // leaves Globals unchanged. Globals is updated before the database write, so
                    // the in-memory settings hold the new values even if the Update call later
                    // fails.
                    System.Data.DataRow dr1 = dtParamSettings.Rows.Find("ChkWTD");
                    if (dr1 != null)
                    {
                        if (objVOSystemSettingsInf.WorkingTimeDirective)
                        {
                            dr1["KF_PARAM_VALUE"] = "True";
                            Globals.GetInstance().Settings["ChkWTD"] = "True";
                        }
                        else
                        {
                            dr1["KF_PARAM_VALUE"] = "False";
                            Globals.GetInstance().Settings["ChkWTD"] = "False";
                        }
                        dr1 = null;
                    }
                    dr1 = dtParamSettings.Rows.Find("CouncilRegulation");
                    if (dr1 != null)
                    {
                        // Council regulation maps to stored codes as follows: EC561_2006 becomes
                        // 3, CE2135_98 becomes 2, CE3820_85 becomes 1, and EC561_2006_EC2135_98
                        // becomes 0. Any other value leaves the row as it was read.
                        if (objVOSystemSettingsInf.CouncilRegulation == CouncilRegulation.EC561_2006)
                        {
                            Globals.GetInstance().Settings["CouncilRegulation"] = (int)CouncilRegulation.EC561_2006;
                            dr1["KF_PARAM_VALUE"] = 3;
                        }
                        if (objVOSystemSettingsInf.CouncilRegulation == CouncilRegulation.CE2135_98)
                        {
                            Globals.GetInstance().Settings["CouncilRegulation"] = (int)CouncilRegulation.CE2135_98;
                            dr1["KF_PARAM_VALUE"] = 2;
                        }
                        else
                            if (objVOSystemSettingsInf.CouncilRegulation == CouncilRegulation.CE3820_85)
                            {
                                Globals.GetInstance().Settings["CouncilRegulation"] = (int)CouncilRegulation.CE3820_85;
                                dr1["KF_PARAM_VALUE"] = 1;
                            }
                        else
                                if (objVOSystemSettingsInf.CouncilRegulation == CouncilRegulation.EC561_2006_EC2135_98)
                                {
                                    Globals.GetInstance().Settings["CouncilRegulation"] = (int)CouncilRegulation.EC561_2006_EC2135_98;
                                    dr1["KF_PARAM_VALUE"] = 0;
                                }
                        dr1 = null;
                    }
                    dr1 = dtParamSettings.Rows.Find("DoubleManning");
                    if (dr1 != null)
                    {
                        if (objVOSystemSettingsInf.DoubleManning)
                        {
                            Globals.GetInstance().Settings["DoubleManning"] = 1;
                            dr1["KF_PARAM_VALUE"] = 1;
                        }
                        else
                        {
                            Globals.GetInstance().Settings["DoubleManning"] = 0;
                            dr1["KF_PARAM_VALUE"] = 0;
                        }
                        dr1 = null;
                    }
                    dr1 = dtParamSettings.Rows.Find("ExtendedWeeklyRest");
                    if (dr1 != null)
                    {
                        if (objVOSystemSettingsInf.AllowExtendedWeeklyRest)
                        {
                            Globals.GetInstance().Settings["ExtendedWeeklyRest"] = 1;
                            dr1["KF_PARAM_VALUE"] = 1;
                        }
                        else
                        {
                            Globals.GetInstance().Settings["ExtendedWeeklyRest"] = 0;
                            dr1["KF_PARAM_VALUE"] = 0;
                        }
                        dr1 = null;
                    }
                    dr1 = dtParamSettings.Rows.Find("IncludePassiveAsRestActivity");
                    if (dr1 != null)
                    {
                        // PassiveAsWorkTime is stored as 0. Every other break mode is stored as 1,
                        // meaning passive time counts as rest.
                        if (objVOSystemSettingsInf.BreakModes == BreakModes.PassiveAsWorkTime)
                        {
                            Globals.GetInstance().Settings["IncludePassiveAsRestActivity"] = 0;
                            dr1["KF_PARAM_VALUE"] = 0;
                        }
                        else
                        {
                            Globals.GetInstance().Settings["IncludePassiveAsRestActivity"] = 1;
                            dr1["KF_PARAM_VALUE"] = 1;
                        }
                        dr1 = null;
                    }
                    dr1 = dtParamSettings.Rows.Find("OutofScopeFerryOperations");
                    if (dr1 != null)
                    {
                        if (objVOSystemSettingsInf.OutofScopeFerryOperations)
                        {
                            Globals.GetInstance().Settings["OutofScopeFerryOperations"] = 1;
                            dr1["KF_PARAM_VALUE"] = 1;
                        }
                        else
                        {
                            Globals.GetInstance().Settings["OutofScopeFerryOperations"] = 0;
                            dr1["KF_PARAM_VALUE"] = 0;
                        }
                        dr1 = null;
                    }
                    dr1 = dtParamSettings.Rows.Find("CheckDriverPlanner");
                    if (dr1 != null)
                    {
                        if (objVOSystemSettingsInf.DriverPlanner)
                        {
                            Globals.GetInstance().Settings["CheckDriverPlanner"] = 1;
                            dr1["KF_PARAM_VALUE"] = 1;
                        }
                        else
                        {
                            Globals.GetInstance().Settings["CheckDriverPlanner"] = 0;
                            dr1["KF_PARAM_VALUE"] = 0;
                        }
                        dr1 = null;
                    }
                    dr1 = dtParamSettings.Rows.Find("CommissionImplementingDecision");
                    if (dr1 != null)
                    {
                        if (objVOSystemSettingsInf.CommissionImplementingDecision)
                        {
                            Globals.GetInstance().Settings["CommissionImplementingDecision"] = 1;
                            dr1["KF_PARAM_VALUE"] = 1;
                        }
                        else
                        {
                            Globals.GetInstance().Settings["CommissionImplementingDecision"] = 0;
                            dr1["KF_PARAM_VALUE"] = 0;
                        }
                        dr1 = null;
                    }

                    dr1 = dtParamSettings.Rows.Find("Directive");
                    if (dr1 != null)
                    {
                        // The Directive value is saved only while the working time directive is
                        // on. When it is off, 0 is stored, whatever Directive holds.
                        if (objVOSystemSettingsInf.WorkingTimeDirective.Equals(true))
                        {
                            Globals.GetInstance().Settings["Directive"] = objVOSystemSettingsInf.Directive;
                            dr1["KF_PARAM_VALUE"] = objVOSystemSettingsInf.Directive;
                        }
                        else
                        {
                            Globals.GetInstance().Settings["Directive"] = 0;
                            dr1["KF_PARAM_VALUE"] = 0;
                        }
                        dr1 = null;
                    }
                    // The WHERE clause repeats the group filter, so only rows in code 21 with
                    // operator code 0 can change. Each parameter takes its value from the matching
                    // column of the current row. KF_UPDATE_USER is sent back as it was read, since
                    // nothing here changes that column.
                    sqlUpdateCommand = new SqlCommand("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE=@KF_PARAM_VALUE,KF_UPDATE_DATE=GETDATE(),KF_UPDATE_USER=@KF_UPDATE_USER where KF_OPER_CODE=0 AND KF_PARAM_CODE=21 AND KF_PARAM_NAME=@KF_PARAM_NAME", objConn);
                    sqlUpdateCommand.Parameters.Add("@KF_PARAM_NAME", SqlDbType.NVarChar, 50, "KF_PARAM_NAME");
                    sqlUpdateCommand.Parameters.Add("@KF_PARAM_VALUE", SqlDbType.NVarChar, 255, "KF_PARAM_VALUE");
                    sqlUpdateCommand.Parameters.Add("@KF_UPDATE_USER", SqlDbType.NVarChar, 50, "KF_UPDATE_USER");

                    sqlAdapter.UpdateCommand = sqlUpdateCommand;

                    // Update runs UpdateCommand once for each row whose state is Modified. Rows no
                    // block touched are not sent.
                    iAffectedRow = sqlAdapter.Update(dtParamSettings);

                    // Nine lookups write values, so a full save changes nine rows. Any other count
                    // returns -902, but rows already updated stay written.
                    if (iAffectedRow == 9)
                    {
                        return 0;
                    }

                    return -902;
                }
                return -1;
            }

            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "SaveSettingsInfTab", "DBSettings");
                return sqlEx.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveSettingsInfTab", "DBSettings");
                return -902;
            }
            finally
            {
                if (objConn != null && objConn.State != System.Data.ConnectionState.Closed)
                    objConn.Close();
                if (objConn != null)
                    objConn.Dispose();
                if (sqlAdapter != null)
                    sqlAdapter.Dispose();
            }
        }

        /// <summary>
        /// Saves one language's driver letter texts to KT_LANGUAGE in the admin database. When
        /// salutation, introduction and conclusion are all blank, the language is reset: the
        /// version is cleared, the standard flag is set to true, and the update date is left alone.
        /// Otherwise the texts are stored, the standard flag is set to false, and the update date
        /// is set to GetDate(). Returns 0 if a row changed and -1 if none matched.
        /// </summary>
        public int SaveSettingsDriverLetterTab(VO.VOSystemSettingsInf objVOSystemSettingsInf)
        {

            SqlDataAdapter sqlAdapter = null;
            SqlConnection objConn = null;
            SqlCommand sqlUpdateCommand = null;


            string sqlCmd = string.Empty;



            try
            {
                sqlAdapter = new SqlDataAdapter();
                objConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");


                System.Data.DataTable dtLangSettings = new System.Data.DataTable("KT_LANGUAGE");

                // Trim is called on all three texts, so none of them may be null.
                if (objVOSystemSettingsInf.Salutation.Trim() == string.Empty && objVOSystemSettingsInf.Introductory.Trim() == string.Empty && objVOSystemSettingsInf.Conclusion.Trim() == string.Empty)
                {
                    // The WHERE clause matches the language code and the style-13 date string the
                    // caller read, so a row saved since then no longer matches. Update then
                    // changes no rows and the method returns -1.
                    sqlCmd = "UPDATE KT_LANGUAGE SET KF_SALUTATION_TEXT=@KF_SALUTATION_TEXT,KF_INTRODUCTORY_TEXT=@KF_INTRODUCTORY_TEXT,KF_CONCLUSION_TEXT=@KF_CONCLUSION_TEXT,KF_DL_VERSION=@KF_DL_VERSION,KF_STANDARD=@KF_STANDARD WHERE KF_LANG_CODE=@KF_LANG_CODE AND CONVERT(char,KF_UPDATE_DATE,13)=@KF_UPDATE_DATE";

                    dtLangSettings.Columns.AddRange(new DataColumn[] { new DataColumn("KF_LANG_CODE"), new DataColumn("KF_SALUTATION_TEXT"), new DataColumn("KF_INTRODUCTORY_TEXT"), new DataColumn("KF_CONCLUSION_TEXT"), new DataColumn("KF_DL_VERSION"), new DataColumn("KF_STANDARD"), new DataColumn("KF_UPDATE_DATE"), new DataColumn("KF_UPDATE_USER") });

                    // The row is built in memory with the values in column order. A null version
                    // becomes DBNull, and the standard flag is true in this branch.
                    dtLangSettings.Rows.Add(objVOSystemSettingsInf.DriverLanguage, objVOSystemSettingsInf.Salutation, objVOSystemSettingsInf.Introductory, objVOSystemSettingsInf.Conclusion, null, true, objVOSystemSettingsInf.Driver_Settings_Last_Update_Date.Trim(), objVOSystemSettingsInf.Update_User);

                    sqlUpdateCommand = new SqlCommand(sqlCmd, objConn);
                    sqlUpdateCommand.Parameters.Add("@KF_LANG_CODE", SqlDbType.NVarChar, 50, "KF_LANG_CODE");
                    sqlUpdateCommand.Parameters.Add("@KF_SALUTATION_TEXT", SqlDbType.NVarChar, 255, "KF_SALUTATION_TEXT");
                    sqlUpdateCommand.Parameters.Add("@KF_INTRODUCTORY_TEXT", SqlDbType.NVarChar, 255, "KF_INTRODUCTORY_TEXT");
                    sqlUpdateCommand.Parameters.Add("@KF_CONCLUSION_TEXT", SqlDbType.NVarChar, 255, "KF_CONCLUSION_TEXT");
                    sqlUpdateCommand.Parameters.Add("@KF_DL_VERSION", SqlDbType.NVarChar, 255, "KF_DL_VERSION");
                    sqlUpdateCommand.Parameters.Add("@KF_STANDARD", SqlDbType.Bit, 1, "KF_STANDARD");
                    sqlUpdateCommand.Parameters.Add("@KF_UPDATE_USER", SqlDbType.NVarChar, 50, "KF_UPDATE_USER");
                    sqlUpdateCommand.Parameters.Add("@KF_UPDATE_DATE", SqlDbType.NVarChar, 100, "KF_UPDATE_DATE");
                }
                else
                {
                    // This branch leaves out KF_DL_VERSION, so the stored version stays as it is.
                    // Its text parameters allow up to 1000 characters, against 255 in the reset
                    // branch.
                    dtLangSettings.Columns.AddRange(new DataColumn[] { new DataColumn("KF_LANG_CODE"), new DataColumn("KF_SALUTATION_TEXT"), new DataColumn("KF_INTRODUCTORY_TEXT"), new DataColumn("KF_CONCLUSION_TEXT"), new DataColumn("KF_STANDARD"), new DataColumn("KF_UPDATE_DATE"), new DataColumn("KF_UPDATE_USER") });

                    dtLangSettings.Rows.Add(objVOSystemSettingsInf.DriverLanguage, objVOSystemSettingsInf.Salutation, objVOSystemSettingsInf.Introductory, objVOSystemSettingsInf.Conclusion, false, objVOSystemSettingsInf.Driver_Settings_Last_Update_Date.Trim(), objVOSystemSettingsInf.Update_User);

                    sqlCmd = "UPDATE KT_LANGUAGE SET KF_SALUTATION_TEXT=@KF_SALUTATION_TEXT,KF_INTRODUCTORY_TEXT=@KF_INTRODUCTORY_TEXT,KF_CONCLUSION_TEXT=@KF_CONCLUSION_TEXT,KF_STANDARD=@KF_STANDARD,KF_UPDATE_DATE=GetDate() WHERE KF_LANG_CODE=@KF_LANG_CODE AND CONVERT(char,KF_UPDATE_DATE,13)=@KF_UPDATE_DATE";

                    sqlUpdateCommand = new SqlCommand(sqlCmd, objConn);
                    sqlUpdateCommand.Parameters.Add("@KF_LANG_CODE", SqlDbType.NVarChar, 3, "KF_LANG_CODE");
                    sqlUpdateCommand.Parameters.Add("@KF_SALUTATION_TEXT", SqlDbType.NVarChar, 1000, "KF_SALUTATION_TEXT");
                    sqlUpdateCommand.Parameters.Add("@KF_INTRODUCTORY_TEXT", SqlDbType.NVarChar, 1000, "KF_INTRODUCTORY_TEXT");
                    sqlUpdateCommand.Parameters.Add("@KF_CONCLUSION_TEXT", SqlDbType.NVarChar, 1000, "KF_CONCLUSION_TEXT");
                    sqlUpdateCommand.Parameters.Add("@KF_STANDARD", SqlDbType.Bit, 1, "KF_STANDARD");

                    sqlUpdateCommand.Parameters.Add("@KF_UPDATE_USER", SqlDbType.NVarChar, 50, "KF_UPDATE_USER");
                    sqlUpdateCommand.Parameters.Add("@KF_UPDATE_DATE", SqlDbType.NVarChar, 100, "KF_UPDATE_DATE");
                }

                //Excute the Applicable command

                sqlAdapter.InsertCommand = sqlUpdateCommand;

                // Rows made with Rows.Add are in the Added state, so Update sends them through
                // InsertCommand. That property holds the UPDATE statement built above, and it runs
                // once for the single row.
                int iAffectedRow = sqlAdapter.Update(dtLangSettings);
        

                // Zero affected rows means the language code or the update date did not match.
                if (iAffectedRow > 0)
                {
                    return 0;
                }
                return -1;
            }

            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "SaveSettingsDriverLetterTab", "DBSettings");
                return sqlEx.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveSettingsDriverLetterTab", "DBSettings");
                return -902;
            }
            finally
            {
                if (objConn != null && objConn.State != System.Data.ConnectionState.Closed)
                    objConn.Close();
                if (objConn != null)
                    objConn.Dispose();
                if (sqlAdapter != null)
                    sqlAdapter.Dispose();
            }
        }

        /// <summary>
        /// Marks every KT_INF_ANL_PARAM row as modified so the analysis engine recalculates. The
        /// connection is closed and disposed here, and any exception goes to the caller.
        /// </summary>
        public void SetFlagHourLawEngine()
        {
            // The connection is opened outside the try block, so if GetConnection throws, the
            // exception reaches the caller with nothing to clean up.
            SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
            try
            {
                // If ExecuteNonQuery throws, Commit is never reached. Closing the connection in
                // the finally block then ends the transaction without committing it.
                SqlTransaction sqlTrans = objConn.BeginTransaction();
                SqlCommand sqlCmd = objConn.CreateCommand();
                sqlCmd.Transaction = sqlTrans;
                sqlCmd.CommandText = " UPDATE KT_INF_ANL_PARAM SET KF_DT_MDF = 1 ";
                int rowAffected = sqlCmd.ExecuteNonQuery();
                if (rowAffected >= 0)//allow even when no row affected
                {
                    sqlTrans.Commit();
                    sqlCmd.Dispose();
                }
                else
                {
                    sqlTrans.Rollback();
                    sqlCmd.Dispose();
                    Logger.GetInstance().Log("Error: Faliure in updation","SetFlagHourLawEngine", "DBImportWizard");
                }
            }
            finally
            {
                if (objConn.State != System.Data.ConnectionState.Closed)
                    objConn.Close();
                objConn.Dispose();
            }
        }

        /// <summary>
        /// Finds the KT_LANGUAGE code whose file code matches the current culture in Globals. Both
        /// sides are trimmed before the comparison. It returns an empty string when there is no
        /// match and also on any error, so callers cannot tell the two cases apart. If several rows
        /// match, ExecuteScalar returns the code from the first row.
        /// </summary>
        public string GetLanguageCode()
        {
            SqlConnection objSqlConn = null;
            SqlCommand objSqlComm = null;
            try
            {
                string strCulture;
                strCulture = Globals.GetInstance().Culture;
                objSqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                objSqlComm = objSqlConn.CreateCommand();
                objSqlComm.CommandText = "Select KF_LANG_CODE from KT_LANGUAGE where Ltrim(rtrim(KF_FILE_CODE))=Ltrim(rtrim(@KF_FILE_CODE))";
                // The culture is sent as a parameter, not joined into the SQL text. The provider
                // infers the parameter's type from the string value.
                objSqlComm.Parameters.Add("@KF_FILE_CODE", strCulture);
                object objName = objSqlComm.ExecuteScalar();
                // ExecuteScalar returns null when no row matches. A row whose code is NULL returns
                // DBNull, which ToString also turns into an empty string.
                if (objName == null)
                    return string.Empty;
                else
                    return objName.ToString();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error:" + ex.Message , "GetLanguageCode", "DBSystemSettingsInf");
                return string.Empty;
            }
            finally
            {
                if (objSqlComm != null)
                    objSqlComm.Dispose();
                // Disposing the connection also closes it, so no separate Close call is needed
                // here.
                if (objSqlConn != null)
                    objSqlConn.Dispose();
            }
        }
    }
}
