/*
 * Saves the tachograph-related settings of one operator from a settings object into the
 * KT_PARAM_SETTINGS table, using a disconnected DataSet. It loads every row with parameter code 5,
 * 6 or 7 for the operator and gives the table a primary key so that rows can be found by code,
 * name and operator. Before any change, it compares a stored update date with a date carried in
 * the settings object and stops if they differ. It then edits each named row in memory, touching
 * the scan rows only when a scanner flag is set. A command builder writes all modified rows back
 * in one Update call, and the method returns 0 on success or a non-zero code on failure.
 */
using System;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data.SqlClient;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBSettings
    {
        /// <summary>
        /// To save the Tachograph setting into database
        /// </summary>
        /// <param name="strUserId"></param>
        /// <param name="voTcoS"></param>
        /// <returns></returns>
        public int SaveTachographSetting(string strUserId, VOTachographSetting voTcoS)
        {
            // Loading, editing and saving all run inside this block, so every failure becomes a
            // return code rather than an exception for the caller. The two catch blocks below
            // decide which code is returned.
            try
            {
                // One variable is reused for every parameter row. Each Find below replaces it, so
                // it always refers to the row currently being edited.
                DataRow titleRow;
                // The connection comes from the DBConn singleton under these two keys and is not
                // opened here. SqlDataAdapter.Fill and Update open a closed connection themselves
                // and close it again afterwards.
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQLQuery;

                // Loads only parameter codes 5, 6 and 7 for one operator code. The six selected
                // columns include the code, name and operator columns that Rows.Find uses below.
                // The command builder also needs these key columns in the result to generate its
                // UPDATE statements.
                strSQLQuery = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE a.KF_OPER_CODE = @OperCode AND (a.KF_PARAM_CODE=5 OR a.KF_PARAM_CODE=6 OR a.KF_PARAM_CODE=7)";

                SqlDataAdapter tachographSetting = new SqlDataAdapter(strSQLQuery, connection);
                // The operator code is sent as a parameter, not pasted into the SQL text. A null
                // user id is replaced by an empty string, so the parameter always carries a value
                // and such a call matches only rows whose operator code is empty.
                tachographSetting.SelectCommand.Parameters.AddWithValue("@OperCode", (object)strUserId ?? string.Empty);

                DataSet dsTachographSetting = new DataSet();
                // Fill creates the table and its columns under the name KT_PARAM_SETTINGS and
                // loads the rows.
                tachographSetting.Fill(dsTachographSetting, "KT_PARAM_SETTINGS");
                // FillSchema runs after Fill and adds the primary key from the source table to the
                // already filled table. Without a primary key, every Rows.Find call below would
                // throw MissingPrimaryKeyException and the method would return -261.
                tachographSetting.FillSchema(dsTachographSetting, SchemaType.Source, "KT_PARAM_SETTINGS");

                // This name has to match the name given to Fill and FillSchema, or the indexer
                // returns no table.
                DataTable dtTachographSetting = dsTachographSetting.Tables["KT_PARAM_SETTINGS"];

                //Save FleetSummary item parameters
                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "ActiveFS", strUserId });
                // Reads the update date of the row at index 1, which is the second row in the
                // order the server returned it. The query has no ORDER BY, so the server decides
                // which parameter that row holds. If fewer than two rows are loaded, this line
                // throws and the method returns -261.
                string temp = dsTachographSetting.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString();
                // The DateTime goes through a string and back using the current culture, so the
                // value compared below has whole seconds only. A DBNull date turns into an empty
                // string, which Convert.ToDateTime rejects with a FormatException, and that leads
                // to -261.
                DateTime dt1 = Convert.ToDateTime(temp);
                // If the ActiveFS row is missing, Find returns null and BeginEdit throws, which
                // leads to -261. If the date check below fails, this row is left in edit mode but
                // is never written, because Update at the end is not reached.
                titleRow.BeginEdit();

                // Compares the two dates exactly, down to the tick. For example, if both are
                // 10:15:30 the save continues. If the stored date reads 10:20:00 while the
                // settings object holds 10:15:30, the method returns -261 before any value is
                // changed.
                if (voTcoS.dtDriverName.CompareTo(dt1) != 0)
                {
                    //Manipulator Access function is Detected
                    return -261;
                }

                // The row name (ActiveFS) and the key read from FleetSummaryListView
                // (ActiveTimeFS) are different strings. The row name must exist in the table and
                // the key in the settings object, each exactly as written.
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["ActiveTimeFS"];
                // Doubles every single quote in the user code, so a'b becomes a''b. Because the
                // builder sends this as a parameter value, the doubled quote is what ends up
                // stored in the column.
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                // DateTime.Now is local time and is read again for each row, so rows saved in one
                // call can carry slightly different timestamps.
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                // EndEdit commits the proposed values and marks the row as Modified. Only Modified
                // rows are sent by Update at the end, so a row edited without EndEdit would not be
                // saved.
                titleRow.EndEdit();

                // Every block below follows the same pattern: find the row by code, name and
                // operator, then set its value, user and date. A missing row makes titleRow null,
                // and the next line throws, giving -261. Since nothing is sent before Update, a
                // failure at any block leaves the database unchanged.
                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "ConsumptionFS", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["ConsumptionFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "DateLastChartFS", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["DateLastChartFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "DistanceFS", strUserId });
                titleRow.BeginEdit();
                // The row DistanceFS takes its value from the key Distance.
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["Distance"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "StartTime", strUserId });
                titleRow.BeginEdit();
                // Here the row name and the settings key are the same string, StartTime.
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["StartTime"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "DriverCodeFS", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["DriverCodeFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "DriverNameFS", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["DriverNameFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "DrivingFS", strUserId });
                titleRow.BeginEdit();
                // The row DrivingFS is filled from the key DrivingTimeFS.
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["DrivingTimeFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "EndLocationFS", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["EndLocationFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "EndOdometerFS", strUserId });
                titleRow.BeginEdit();
                // The row EndOdometerFS takes its value from the key OdometerFS.
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["OdometerFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "NumberOfChartsFS", strUserId });
                titleRow.BeginEdit();
                // The row NumberOfChartsFS is filled from the key NoChartsFS.
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["NoChartsFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "PassiveFS", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["PassiveFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "RestingFS", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["RestingFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "5", "ShiftFS", strUserId });
                titleRow.BeginEdit();
                // The row ShiftFS takes its value from the key SiteFS, which is a different name.
                titleRow["KF_PARAM_VALUE"] = voTcoS.FleetSummaryListView["SiteFS"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                //Save Driver Overview item parameters

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "ActiveDO", strUserId });
                // From here on, the code-6 rows are filled from DriverOverviewListview, where the
                // dictionary keys again do not always match the row names.
                titleRow.BeginEdit();
                // The row ActiveDO is filled from the key ActiveTime. In the same way,
                // ConsumptionDO below reads the key Consumption.
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["ActiveTime"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "ConsumptionDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["Consumption"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "DAPDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["DAPDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "DistanceDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["DistanceDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "DriverCodeDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["DriverCodeDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "DriverNameDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["DriverNameDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "DrivingDO", strUserId });
                titleRow.BeginEdit();
                // The row DrivingDO is filled from the key DrivingTime.
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["DrivingTime"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "EnteredDistanceDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["EnteredDistanceDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "FinishTimeDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["FinishTimeDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "PassiveDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["PassiveDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "ReadDistanceDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["ReadDistanceDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "RestingDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["RestingDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                // The row name is given as shiftDO, but the value is read from the key ShiftDO.
                // DataSet and DataTable compare strings without regard to case unless
                // CaseSensitive is set, and in that default case this Find also matches a row
                // stored as ShiftDO.
                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "shiftDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["ShiftDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "6", "StartingTimeDO", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.DriverOverviewListview["StartingTimeDO"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                //Save Analysis Setup item parameters

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "AutoChartOverlapANC", strUserId });
                // The code-7 rows draw on several sources in the settings object: plain
                // properties, and the AddNewDevice, Assignment, InfrgWarning,
                // TakeFromPreviousChart and ScanSettings collections.
                titleRow.BeginEdit();
                // A property value is assigned directly and converted to the column's type on
                // assignment. A value that cannot be converted throws an ArgumentException, which
                // leads to -261.
                titleRow["KF_PARAM_VALUE"] = voTcoS.AutomaticAdjustChartOverlapLessThan;
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "AutoChartOverlapANT", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.AutomaticAdjustChartOverlapLessThanLST;
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ChartAnalyserAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.AddNewDevice["ChartAnalyser"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ConsumptionAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["ConsumptionAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "DailyDrivingWarningAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.InfrgWarning["DailyDriverWarning"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "DistancePerModuleAN", strUserId });
                titleRow.BeginEdit();
                // The row DistancePerModuleAN is filled from the key DistancePerModeAN.
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["DistancePerModeAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "DoubleManningAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["DoubleManningAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "EventsFaultsAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["EventsFaultsAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ExcessiveDrivingWarningANC", strUserId });
                titleRow.BeginEdit();
                // The ANC and ANT rows come in pairs. Here the ANC row takes the InfrgWarning
                // entry, while the matching ANT row below takes the ExcessDailyDrivingWarning
                // property.
                titleRow["KF_PARAM_VALUE"] = voTcoS.InfrgWarning["DrivingWarning"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ExcessiveDrivingWarningANT", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.ExcessDailyDrivingWarning;
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "InsufficientBreakWarningANC", strUserId });
                titleRow.BeginEdit();
                // The same pairing applies here: the ANC row reads InfrgWarning["BreakWarning"],
                // and the ANT row reads the InsufficientBreakWarning property.
                titleRow["KF_PARAM_VALUE"] = voTcoS.InfrgWarning["BreakWarning"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "InsufficientBreakWarningANT", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.InsufficientBreakWarning;
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "GetWarningPopupAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.InfrgWarning["PopupMessages"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "InfringementWarningANAll", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.InfrgWarning["InfringementWarnings"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "KeyboardAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.AddNewDevice["Keyboard"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "QFOSReaderAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.AddNewDevice["QFOSReader"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "LocationAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["LocationAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "LocationPreviousChartAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.TakeFromPreviousChart["Location"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "OdometerAN", strUserId });
                titleRow.BeginEdit();
                // The key OdopmeterAN must exist in Assignment exactly as spelled, just as the row
                // name below must exist in the table exactly as spelled.
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["OdopmeterAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "OdometerPreviousChartAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.TakeFromPreviousChart["Odometer"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "OnlySelectedSiteAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["OnlySelectedSiteAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                // The row name PortOpeartionsAN and the key PortOperationsAN are spelled
                // differently, and each must match its own store.
                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "PortOpeartionsAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["PortOperationsAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "VehicleAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.Assignment["VehicleAN"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "WarningInColorAN", strUserId });
                titleRow.BeginEdit();
                titleRow["KF_PARAM_VALUE"] = voTcoS.InfrgWarning["HighLightWarnings"];
                titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                titleRow.EndEdit();

                // The scan rows are edited only when either scanner flag on the Globals instance
                // is set. When neither flag is set, these rows are left unchanged and do not need
                // to exist for the save to succeed.
                if (Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
                {
                    // All scan rows take their values from ScanSettings under a key equal to the
                    // row name.
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanConsumptionNone", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanConsumptionNone"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();

                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanConsumptionTwoL", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanConsumptionTwoL"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();

                    // ScanConsumptionNone, TwoL and FiveL are written as three separate rows.
                    // Nothing in this code keeps them consistent with each other.
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanConsumptionFiveL", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanConsumptionFiveL"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanFilter", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanFilter"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplateDateWeek", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplateDateWeek"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplateDateDay", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplateDateDay"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    // Positions 1 to 6 are six separate rows, each read from the ScanSettings key
                    // of the same name.
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplatePosition1", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplatePosition1"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplatePosition2", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplatePosition2"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplatePosition3", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplatePosition3"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplatePosition4", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplatePosition4"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplatePosition5", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplatePosition5"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTemplatePosition6", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTemplatePosition6"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    // ScanTachograph and ScanChart are stored as two independent rows.
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanTachograph", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanTachograph"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanChart", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanChart"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    // The two ScanApplyToChart rows are also written independently of each other.
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanApplyToChartShowDialog", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanApplyToChartShowDialog"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                    titleRow = dtTachographSetting.Rows.Find(new object[] { "7", "ScanApplyToChartShowAutomatic", strUserId });
                    titleRow.BeginEdit();
                    titleRow["KF_PARAM_VALUE"] = voTcoS.ScanSettings["ScanApplyToChartShowAutomatic"];
                    titleRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    titleRow["KF_UPDATE_DATE"] = DateTime.Now;
                    titleRow.EndEdit();
                }


                // Creating the builder is enough: it attaches itself to the adapter and generates
                // the UPDATE command from the SELECT and the loaded key. The variable is not read
                // again, but the builder must exist before Update runs.
                SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(tachographSetting);
                // Update sends one statement for each Modified row and skips unchanged rows,
                // without a surrounding transaction. The generated WHERE clause compares the
                // values originally loaded. If a row was changed in the database after Fill, a
                // DBConcurrencyException is thrown, which gives -261, and rows already sent stay
                // saved.
                tachographSetting.Update(dsTachographSetting, "KT_PARAM_SETTINGS");
                // 0 is the only success code. It means every modified row was written.
                return 0;

            }
            catch (SqlException ex)
            {
                // Logs only the message text, with the method and class names as location.
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveTachographSetting", "DBSettings");
                // Returns the server's error number, which is positive for SQL Server errors. This
                // lets the caller tell a database error apart from 0 and from -261.
                return ex.Number;
            }
            catch (Exception ex)
            {
                // Any other failure is handled here, including a missing row, too few rows, a bad
                // date or a concurrency conflict.
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveTachographSetting", "DBSettings");
                // This is the same code that the date mismatch returns, so the caller cannot tell
                // these failures apart from the return value.
                return -261;
            }

        }
    }
}
