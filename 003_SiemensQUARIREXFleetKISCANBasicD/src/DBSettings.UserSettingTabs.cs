/*
 * Saves per-user settings for three settings tab pages and reads the default tachograph settings.
 * Each save method loads every KT_PARAM_SETTINGS row for one operator under a single parameter
 * code (2, 3 or 4). It then checks the caller's timestamp against the first row's KF_UPDATE_DATE.
 * If that matches, it overwrites the value, update user and update date of each named row in
 * memory and writes the changes back through a command builder. The save methods return 0 on
 * success, the SQL error number on a SqlException, and -259 on a stale timestamp or any other
 * failure. GetDefaultTachographSetting fills a DataSet supplied by the caller from the admin
 * database and returns -260 on non-SQL failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBSettings
    {

        /// <summary>
        /// Method to save user settings pertaining to Graphics tab.
        /// </summary>
        /// <param name="strUserID"> User ID</param>
        /// <param name="voUserSetting"> User Setting VO value object </param>
        /// <returns> Return value indicates the save status.</returns>
        public int SaveUserSettingTab1(string strUserID, VOGeneralUserSetting voUserSetting)
        {
            // Failures inside this block, including a missing row, a missing settings key or an
            // unreadable date, are turned into return codes by the two catch blocks below.
            try
            {
                /// Getting connection
                DataRow dr;
                // The connection comes from the shared DBConn instance; SqlDataAdapter's Fill and
                // Update open and close it themselves when it is closed.
                SqlConnection conNooC = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // The select must include the key columns, because SqlCommandBuilder builds the
                // WHERE clause of its UPDATE from them; parameter code 2 limits the rows to this
                // tab's settings.
                string strSelQry = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE "
                               + "FROM KT_PARAM_SETTINGS a WHERE a.KF_OPER_CODE = @OperCode and a.KF_PARAM_CODE = 2";

                SqlDataAdapter adapterNooC = new SqlDataAdapter(strSelQry, conNooC);
                // A null user ID is sent as an empty string; if no row has an empty operator code,
                // the table stays empty, Rows[0] below throws and the method returns -259.
                adapterNooC.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);
                DataSet dsNooC = new DataSet();
                adapterNooC.Fill(dsNooC, "KT_PARAM_SETTINGS");
                // FillSchema after Fill loads the source primary key into the table, which
                // Rows.Find needs; the three values passed to each Find must match the key columns
                // in their order.
                adapterNooC.FillSchema(dsNooC, SchemaType.Source, "KT_PARAM_SETTINGS");


                DataTable dtTachoTable = dsNooC.Tables["KT_PARAM_SETTINGS"];
                // Find returns null when no row has that key; the next member access on dr then
                // throws, and the general catch turns that into -259.
                dr = dtTachoTable.Rows.Find(new object[] { "2", "BackgroundColor", strUserID });
                // The first returned row's KF_UPDATE_DATE serves as the whole tab's timestamp. No
                // ORDER BY is given, so which row comes first is whatever order the server
                // returns. Each save stamps every row with DateTime.Now, so after a save they hold
                // nearly identical times.
                string dtKF_UPDATE_DATE = dsNooC.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString();
                // The round trip through ToString and Convert.ToDateTime uses the current culture
                // and keeps whole seconds only, so a stored 10:15:30.750 is read back as 10:15:30.
                DateTime dtTime = Convert.ToDateTime(dtKF_UPDATE_DATE);
                dr.BeginEdit();

                // CompareTo is exact to the tick: the caller's dtPage1 must equal the timestamp as
                // read here, or the method returns before anything is sent to the database.
                if (voUserSetting.dtPage1.CompareTo(dtTime) != 0)
                {
                    // A stale timestamp returns the same -259 as an unexpected exception, so a
                    // caller cannot tell the two cases apart by the return value.
                    return -259;
                }

                /// Setting the modified values for each record in KT_PARAM_SETTINGS 
                dr.BeginEdit();
                // Colours are stored as comma-separated decimal components; for example Red 255,
                // Green 128, Blue 0 is written as 255,128,0. A missing GraphColour key or a value
                // that is not a VORGBColor throws and ends in -259.
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.GraphColour["BackgroundColour"]).Red + "," +
                    ((VORGBColor)voUserSetting.GraphColour["BackgroundColour"]).Green + "," + ((VORGBColor)voUserSetting.GraphColour["BackgroundColour"]).Blue;
                // KF_UPDATE_USER takes Globals.UserCode, which can differ from strUserID, the
                // operator whose rows are being edited.
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                // Each row receives its own DateTime.Now from the local clock; this becomes the
                // timestamp the next save must present.
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                // The remaining rows follow the same pattern: find by key, edit between BeginEdit
                // and EndEdit, then stamp user and time. Each parameter name must exist for this
                // operator, or the null row throws.
                dr = dtTachoTable.Rows.Find(new object[] { "2", "TextColor", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.GraphColour["TextColour"]).Red + "," +
                    ((VORGBColor)voUserSetting.GraphColour["TextColour"]).Green + "," + ((VORGBColor)voUserSetting.GraphColour["TextColour"]).Blue;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "MarkingColor", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.GraphColour["MarkingColour"]).Red + "," +
                    ((VORGBColor)voUserSetting.GraphColour["MarkingColour"]).Green + "," + ((VORGBColor)voUserSetting.GraphColour["MarkingColour"]).Blue;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "SelectionColor", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.GraphColour["SelectionColour"]).Red + "," +
                    ((VORGBColor)voUserSetting.GraphColour["SelectionColour"]).Green + "," + ((VORGBColor)voUserSetting.GraphColour["SelectionColour"]).Blue;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "AbbrForDriving", strUserID });
                dr.BeginEdit();
                // Activity colours come from the Activities collection under keys that differ from
                // the row names; for example, row AbbrForDriving reads key AbbrDriving.
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.Activities["AbbrDriving"]).Red + "," +
                    ((VORGBColor)voUserSetting.Activities["AbbrDriving"]).Green + "," + ((VORGBColor)voUserSetting.Activities["AbbrDriving"]).Blue;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "AbbrForDrivingText", strUserID });
                dr.BeginEdit();
                // Text abbreviations are assigned as they are; the DataRow converts each value to
                // the column's type and throws if it cannot.
                dr["KF_PARAM_VALUE"] = voUserSetting.AbbrForDriving;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                // The row is found by exactly the name AddrForActiveTime, while its colour is read
                // from key AbbrActiveTime.
                dr = dtTachoTable.Rows.Find(new object[] { "2", "AddrForActiveTime", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.Activities["AbbrActiveTime"]).Red + "," +
                    ((VORGBColor)voUserSetting.Activities["AbbrActiveTime"]).Green + "," + ((VORGBColor)voUserSetting.Activities["AbbrActiveTime"]).Blue;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "AbbrForActiveText", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.AbbrForActive;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "AbbrForPassiveTime", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.Activities["AbbrPassiveTime"]).Red + "," +
                    ((VORGBColor)voUserSetting.Activities["AbbrPassiveTime"]).Green + "," + ((VORGBColor)voUserSetting.Activities["AbbrPassiveTime"]).Blue;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();
                dr = dtTachoTable.Rows.Find(new object[] { "2", "AbbrForPassiveText", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.AbbrForPassive;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "AbbrForRestingTime", strUserID });
                dr.BeginEdit();
                // The resting colour is read from key RestingTime, without the Abbr prefix used by
                // the other activity keys.
                dr["KF_PARAM_VALUE"] = ((VORGBColor)voUserSetting.Activities["RestingTime"]).Red + "," +
                    ((VORGBColor)voUserSetting.Activities["RestingTime"]).Green + "," + ((VORGBColor)voUserSetting.Activities["RestingTime"]).Blue;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "AbbrForRestingText", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.AbbrForResting;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();


                // The following six rows hold display and behaviour options rather than colours,
                // and each is copied from its own VO property.
                dr = dtTachoTable.Rows.Find(new object[] { "2", "MainWindow", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.MainWindow;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "Hint", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.Hint;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "AutoSave", strUserID });
                dr.BeginEdit();
                // Row AutoSave is filled from the AutoSaveBtTabPages property.
                dr["KF_PARAM_VALUE"] = voUserSetting.AutoSaveBtTabPages;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "DriverReferenceName", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.DriverNameReferenceDisplay;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "2", "VehicleRegistrationDisplay", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.VehicleRegistrationReferenceDisplay;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();
                
                dr = dtTachoTable.Rows.Find(new object[] { "2", "SiteDisplay", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.SiteDisplay;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                // Constructing the builder attaches it to the adapter, which lets Update generate
                // UPDATE commands from the select; the variable itself is not read again.
                SqlCommandBuilder cm = new SqlCommandBuilder(adapterNooC);
                // Update sends one UPDATE per modified row. No transaction is set here, so if a
                // later row fails, the rows already sent stay written and the SqlException's
                // number is returned.
                adapterNooC.Update(dsNooC, "KT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException sqlex)
            {
                Logger.GetInstance().Log("Error :" + sqlex.Message, "SaveUserSetting", "DBSettings");
                // The SQL Server error number is returned in place of a status code, so callers
                // must treat any nonzero result as a failure.
                return (sqlex.Number);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveUserSetting", "DBSettings");
                // Every non-SQL failure, such as a null row, a missing key or a date that cannot
                // be parsed, maps to -259.
                return -259;
            }
        }

        /// <summary>
        /// Method to save user settings pertaining to Report directory tab.
        /// </summary>
        /// <param name="strUserID"> User ID</param>
        /// <param name="voUserSetting"> User Setting VO value object </param>
        /// <returns> Return value indicates the save status.</returns>
        public int SaveUserSettingTab2(string strUserID, VOGeneralUserSetting voUserSetting)
        {
            // Same load, check, edit and update flow as the graphics tab, using parameter code 3
            // and the dtPage2 timestamp.
            try
            {
                /// Getting connection
                DataRow dr;
                SqlConnection conNooC = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strSelQry = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE "
                               + "FROM KT_PARAM_SETTINGS a WHERE a.KF_OPER_CODE = @OperCode and a.KF_PARAM_CODE = 3";

                SqlDataAdapter adapterNooC = new SqlDataAdapter(strSelQry, conNooC);
                adapterNooC.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);
                DataSet dsNooC = new DataSet();
                adapterNooC.Fill(dsNooC, "KT_PARAM_SETTINGS");
                adapterNooC.FillSchema(dsNooC, SchemaType.Source, "KT_PARAM_SETTINGS");


                DataTable dtTachoTable = dsNooC.Tables["KT_PARAM_SETTINGS"];
                // The timestamp below is still read from Rows[0], which need not be this
                // DirDriverReport row.
                dr = dtTachoTable.Rows.Find(new object[] { "3", "DirDriverReport", strUserID });
                string dtKF_UPDATE_DATE = dsNooC.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString();
                DateTime dtTime = Convert.ToDateTime(dtKF_UPDATE_DATE);
                dr.BeginEdit();

                // dtPage2 must equal the stored time to the tick; any difference abandons the save
                // with -259.
                if (voUserSetting.dtPage2.CompareTo(dtTime) != 0)
                {
                    return -259;
                }

                /// Setting the modified values for each record in KT_PARAM_SETTINGS 
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.DirDriverReports;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();


                dr = dtTachoTable.Rows.Find(new object[] { "3", "DirVehicleReport", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.DirVehicleReports;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                // The security, export and import directory rows are written only when either
                // company flag is set; otherwise their stored values and dates stay unchanged.
                // When a flag is set, each of these rows must exist, or the save fails with -259.
                if (Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
                {
                    dr = dtTachoTable.Rows.Find(new object[] { "3", "DirSecurityReport", strUserID });
                    dr.BeginEdit();
                    dr["KF_PARAM_VALUE"] = voUserSetting.DirSecurityReports;
                    dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    dr["KF_UPDATE_DATE"] = DateTime.Now;
                    dr.EndEdit();

                    dr = dtTachoTable.Rows.Find(new object[] { "3", "DirMasterDataExport", strUserID });
                    dr.BeginEdit();
                    dr["KF_PARAM_VALUE"] = voUserSetting.DirExport;
                    dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    dr["KF_UPDATE_DATE"] = DateTime.Now;
                    dr.EndEdit();

                    dr = dtTachoTable.Rows.Find(new object[] { "3", "DirMasterDataImport", strUserID });
                    dr.BeginEdit();
                    dr["KF_PARAM_VALUE"] = voUserSetting.DirImport;
                    dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    dr["KF_UPDATE_DATE"] = DateTime.Now;
                    dr.EndEdit();
                }

                // The archive directory row follows the same rule, controlled by the two archive
                // flags.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                {
                    dr = dtTachoTable.Rows.Find(new object[] { "3", "DirArchiveReport", strUserID });
                    dr.BeginEdit();
                    dr["KF_PARAM_VALUE"] = voUserSetting.DirArchiveReports;
                    dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    dr["KF_UPDATE_DATE"] = DateTime.Now;
                    dr.EndEdit();
                }


                // The field separator row is written whatever the flags are, so it must always
                // exist for this operator.
                dr = dtTachoTable.Rows.Find(new object[] { "3", "FieldSeperator", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.FieldSep;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();


                // Only rows edited above are in the Modified state, so skipped conditional rows
                // produce no UPDATE and keep their old KF_UPDATE_DATE.
                SqlCommandBuilder cm = new SqlCommandBuilder(adapterNooC);
                adapterNooC.Update(dsNooC, "KT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException sqlex)
            {
                Logger.GetInstance().Log("Error :" + sqlex.Message, "SaveUserSetting", "DBSettings");
                return (sqlex.Number);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveUserSetting", "DBSettings");
                return -259;
            }
        }


        /// <summary>
        /// Method to save user settings pertaining to ProgramOptions Tab Page.
        /// </summary>
        /// <param name="strUserID"> User ID</param>
        /// <param name="voUserSetting"> User Setting VO value object </param>
        /// <returns> Return value indicates the save status.</returns>
        public int SaveUserSettingTab3(string strUserID, VOGeneralUserSetting voUserSetting)
        {
            // Parameter code 4 rows for program options, following the same flow; the concurrency
            // check uses the VO's dtFieldSeperator value.
            try
            {
                /// Getting connection
                DataRow dr;
                SqlConnection conNooC = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strSelQry = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE "
                               + "FROM KT_PARAM_SETTINGS a WHERE a.KF_OPER_CODE = @OperCode and a.KF_PARAM_CODE = 4";

                SqlDataAdapter adapterNooC = new SqlDataAdapter(strSelQry, conNooC);
                adapterNooC.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);
                DataSet dsNooC = new DataSet();
                adapterNooC.Fill(dsNooC, "KT_PARAM_SETTINGS");
                adapterNooC.FillSchema(dsNooC, SchemaType.Source, "KT_PARAM_SETTINGS");


                DataTable dtTachoTable = dsNooC.Tables["KT_PARAM_SETTINGS"];
                dr = dtTachoTable.Rows.Find(new object[] { "4", "Goods", strUserID });
                string dtKF_UPDATE_DATE = dsNooC.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString();
                DateTime dtTime = Convert.ToDateTime(dtKF_UPDATE_DATE);
                dr.BeginEdit();

                // As in the other tabs, the check is exact to the tick against the first returned
                // row's date.
                if (voUserSetting.dtFieldSeperator.CompareTo(dtTime) != 0)
                {
                    return -259;
                }

                // The Goods row is looked up again after the check, and this second reference is
                // the one edited and saved.
                dr = dtTachoTable.Rows.Find(new object[] { "4", "Goods", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.Goods;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "Passenger", strUserID });
                dr.BeginEdit();
                // The VO property Passanger feeds row Passenger.
                dr["KF_PARAM_VALUE"] = voUserSetting.Passanger;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "Others", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.Others;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "ShowDetails", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.ShowDetails;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "PromptBreakDetails", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.PromptForBreakDetails;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "PromptJourneyDetails", strUserID });
                dr.BeginEdit();
                // Row PromptJourneyDetails is filled from DefaultJourneyType.
                dr["KF_PARAM_VALUE"] = voUserSetting.DefaultJourneyType;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "National", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.National;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "International", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.InterNational;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "Regular", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.Regular;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                dr = dtTachoTable.Rows.Find(new object[] { "4", "NonRegular", strUserID });
                dr.BeginEdit();
                dr["KF_PARAM_VALUE"] = voUserSetting.NonRegular;
                dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                dr["KF_UPDATE_DATE"] = DateTime.Now;
                dr.EndEdit();

                SqlCommandBuilder cm = new SqlCommandBuilder(adapterNooC);
                // A failure on any row returns the SQL error number, and rows sent before it may
                // already be saved.
                adapterNooC.Update(dsNooC, "KT_PARAM_SETTINGS");

                return 0;
            }
            catch (SqlException sqlex)
            {
                Logger.GetInstance().Log("Error :" + sqlex.Message, "SaveUserSetting", "DBSettings");
                return (sqlex.Number);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveUserSetting", "DBSettings");
                return -259;
            }
        }


        /// <summary>
        /// Method to retrieve Default settings of Tachograph.
        /// </summary>
        /// <param name="strUserId"> User ID </param>
        /// <param name="dsDefaultValues"> Dataset to retrieve the data </param>
        /// <returns> Return value indicates the retrieval status.</returns>
        public int GetDefaultTachographSetting(string strUserId, ref DataSet dsDefaultValues)
        {
            // Reads from the admin database rather than the company database used by the save
            // methods. strUserId does not appear in the query, so every user receives the same
            // default rows.
            try
            {
                /// Getting connection
                SqlConnection conNooADB = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                //Select Statement
                string strSelQry = "SELECT * FROM KT_DEFAULT_PARAM_SETTINGS WHERE KF_PARAM_CODE = '7'";
                // The query is a fixed literal with parameter code '7'; nothing from the caller
                // enters the SQL text.
                SqlDataAdapter adapterNooA = new SqlDataAdapter(strSelQry, conNooADB);

                /// Retrieving values from KT_DEFAULT_PARAM_SETTINGS to Dataset.
                adapterNooA = new SqlDataAdapter(strSelQry, conNooADB);
                // Rows are loaded into a table named KT_DEFAULT_PARAM_SETTINGS in the caller's
                // DataSet. If that table already exists without a primary key, the new rows are
                // appended to the old ones. A null DataSet makes Fill throw, so the method returns
                // -260.
                adapterNooA.Fill(dsDefaultValues, "KT_DEFAULT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException sqlex)
            {
                Logger.GetInstance().Log("Error :" + sqlex.Message, "GetDefaultTachographSetting", "DBSettings");
                // SQL failures return the server error number, as in the save methods.
                return (sqlex.Number);

            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetDefaultTachographSetting", "DBSettings");
                // Other failures return -260, a code distinct from the -259 used by the save
                // methods.
                return -260;
            }
        }
    }
}
