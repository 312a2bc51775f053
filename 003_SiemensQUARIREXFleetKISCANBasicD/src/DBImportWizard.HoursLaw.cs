/*
 * Checks whether a chart falls inside a driver's stored hours-law (HLE) analysis period, deletes
 * an existing chart or planner event in one transaction, flags the driver's analysis after a
 * change, and reports unresolved download conflicts. The Check methods share one path. They build
 * the chart's start and end DateTime from a date plus a time in minutes since midnight. They then
 * read the driver's single analysis row from KT_INF_ANL_PARAM, whose times are in seconds since
 * midnight, and test whether either chart endpoint lies inside that period. DeleteExistingChart
 * and DeleteExistingEvent open a transaction on the company connection and pass it by reference to
 * SetFlagHourLawEngine, which must run on it before the commit. Each method catches exceptions
 * from its database work, logs the message and returns -1, or nothing, instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// Summary description for DBImportWizard.
    /// </summary>
    public partial class DBImportWizard
    {
        /// <summary>
        /// The Function Use To Get The Maximum Number of Drivers Invloved 
        /// In a Download
        /// </summary>
        /// <param name="iImportID">The Import ID for Which We Have 
        /// t Get the Maximum Number of Drivers</param>
        public int GetMaxArchiveDrivers(int iImportID)
        {
            // Any failure, including an import ID with no audit row, ends in the catch and yields
            // -1, so callers should read -1 as failure rather than as a count.
            try
            {
                SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // ExecuteScalar below reads only the first column of the first matching row, so if
                // several audit rows share the import ID, only one of them is used.
                string sqlquery = "SELECT KF_DATA_STREAM FROM KT_IMPORT_AUDITLOG WHERE KF_IMPORT_ID = " + iImportID;
                Logger.GetInstance().Log("Query = " + sqlquery, "GetMaxArchiveDrivers", "DBImportWizard");
                SqlCommand myCommand = new SqlCommand(sqlquery, m_SQLConn);
                // ExecuteScalar returns null when no row matches, and calling ToString on null
                // throws, which sends control to the catch.
                string strDrivers = myCommand.ExecuteScalar().ToString();
                string[] Drivers = strDrivers.Split(new Char[] { '~' });
                // Only the text after the last '~' is parsed as the count: a stream of "a~b~3"
                // splits into three pieces and yields 3. A stream without '~' is parsed whole, and
                // one ending in '~' leaves an empty last piece that Convert.ToInt32 rejects with a
                // FormatException.
                int iDrivers = Convert.ToInt32(Drivers[Drivers.Length - 1]);
                return (iDrivers);
            }
            catch (Exception e)
            {
                // The message is logged and not rethrown, so the caller sees only -1.
                Logger.GetInstance().Log(e.Message, "GetMaxArchiveDrivers", "DBImportWizard");
                return (-1);
            }
        }

        /// <summary>
        /// This function test if importing chart causes conflicts in HLE analyses
        /// </summary>
        /// <param name="iChartCode">Import chart code</param>
        /// <param name="strAnalysisStartPeriod">Start date of the Analysis</param>
        /// <param name="strAnalysisEndPeriod">End date of the Analysis</param>
        /// <returns>
        /// 1 : Conflict 
        /// 0 : No conflicts
        /// -1: Function Error
        /// </returns>
        public int CheckHoursLawRun(int iChartCode,ref string strAnalysisStartPeriod, ref string strAnalysisEndPeriod,ref string strDriverForename,ref string strDriverSurname)
        {
            // iHours and iMins are reused for both chart and analysis times; iMinutes is needed
            // only for the analysis times, which are stored in seconds.
            int iMinutes,iHours, iMins;            
            try
            {
                //Get the start and end date/times of the chart to be imported
                SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Chart bounds and the owning driver are read from the chart row; if no row
                // matches, the Rows[0] access below throws and the method returns -1.
                String strCommand = "SELECT KF_CHART_ST_DT,KF_CHART_ST_TM,KF_CHART_FN_DT,KF_CHART_FN_TM,KF_DRV_CODE FROM KT_OFFENDCHART_DRIVER_VEHICLE " +
                    "WHERE KF_CHART_CODE = " + iChartCode;
                
                SqlDataAdapter sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                DataSet DsChartFromDB = new DataSet();
                // One DataSet holds every lookup of this method as separately named tables, so
                // each later Fill adds a new table instead of replacing this one.
                sqlAdapter.Fill(DsChartFromDB, "KT_OFFENDCHART_DRIVER_VEHICLE");

                DateTime ChartStDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"]);
                int ChartStTm = Convert.ToInt32(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"]);
                DateTime ChartEndDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"]);
                int ChartEndTm = Convert.ToInt32(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"]);
                int iDrvCode = Convert.ToInt32(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"]);
                // Get the hour and min from chart start and end times
                iHours = (ChartStTm / 60);
                iMins = (ChartStTm) % 60;
                // Chart times are minutes since midnight: a KF_CHART_ST_TM of 570 gives 570/60 = 9
                // hours and 570%60 = 30 minutes, so 09:30:00 on the start date. A value of 1440 or
                // more gives an hour of 24 or more, which the DateTime constructor rejects, so the
                // result is -1.
                DateTime NewImportedChartStDateTime = new DateTime(ChartStDt.Year, ChartStDt.Month, ChartStDt.Day, iHours, iMins, 0);

                iHours = (ChartEndTm / 60);
                iMins = (ChartEndTm) % 60;
                // The end is built the same way from the finish date, so the finish time must also
                // stay below 1440 minutes.
                DateTime NewImportedChartEndDateTime = new DateTime(ChartEndDt.Year, ChartEndDt.Month, ChartEndDt.Day, iHours, iMins, 0);

                // Get the date/time range of all HLE analyses

                strCommand = "SELECT KF_AP_ST_DT,KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM FROM KT_INF_ANL_PARAM WHERE KF_ANL_STATUS = " +
                    2 + " AND KF_DRV_CODE = " + iDrvCode;

                // Only analyses with KF_ANL_STATUS 2 that belong to the chart's own driver are
                // fetched into a second table of the same DataSet.
                sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                sqlAdapter.Fill(DsChartFromDB, "KT_INF_ANL_PARAM");

                // Exactly one such analysis row must exist. With zero or several rows, no
                // comparison is made, the four ref outputs keep the caller's values, and 0 is
                // returned.
                if (DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows.Count == 1)
                {
                    DateTime HLEStartDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_DT"]);
                    int HLEStartTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_TM"]);
                    DateTime HLEEndDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_DT"]);
                    int HLEEndTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_TM"]);

                    // Analysis times are seconds since midnight, unlike chart times: 34230 gives
                    // 34230/60 = 570 minutes, so hour 570/60 = 9, minute 570%60 = 30 and second
                    // 34230%60 = 30, which is 09:30:30.
                    iMinutes = (HLEStartTm) / 60;                    
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec = (HLEStartTm) % 60;
                    DateTime HLEStartDateTime = new DateTime(HLEStartDt.Year, HLEStartDt.Month, HLEStartDt.Day, iHours, iMins, iSec);
                    // The ref output is formatted with the current culture's default DateTime
                    // pattern, so the caller receives display text and not a fixed format.
                    strAnalysisStartPeriod = Convert.ToString(HLEStartDateTime);

                    iMinutes = (HLEEndTm) / 60;
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec1 = (HLEEndTm) % 60;
                    DateTime HLEEndDateTime = new DateTime(HLEEndDt.Year, HLEEndDt.Month, HLEEndDt.Day, iHours, iMins, iSec1);
                    strAnalysisEndPeriod = Convert.ToString(HLEEndDateTime);

                    // Driver names are looked up only in the one-analysis case. If the driver row
                    // is missing, Rows[0] throws and the method returns -1 rather than 0 or 1.
                    strCommand = "SELECT KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = "+iDrvCode;
                    sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                    sqlAdapter.Fill(DsChartFromDB, "KT_DRIVER");

                    strDriverForename = Convert.ToString(DsChartFromDB.Tables["KT_DRIVER"].Rows[0]["KF_FOR_NM"]);
                    // After the names are set, both chart endpoints are tested against the
                    // analysis period with inclusive bounds. For an analysis from 08:00 to 17:00,
                    // a chart from 16:30 to 18:00 returns 1 because its start is inside. A chart
                    // from 07:00 to 18:00 returns 0 because neither endpoint is inside.
                    strDriverSurname = Convert.ToString(DsChartFromDB.Tables["KT_DRIVER"].Rows[0]["KF_SUR_NM"]);

                    // Is the new chart in the date/times of existing HLE analyses

                    if ((NewImportedChartStDateTime >= HLEStartDateTime && NewImportedChartStDateTime <= HLEEndDateTime) ||
                        (NewImportedChartEndDateTime >= HLEStartDateTime && NewImportedChartEndDateTime <= HLEEndDateTime))
                        return 1;
                    else
                        return 0;
                }

                else
                    return 0;
            }
            catch (Exception e)
            {
                // Errors are reported as -1, which callers must keep apart from 0 (no conflict)
                // and 1 (conflict).
                Logger.GetInstance().Log("Error: " + e.Message, "CheckHoursLawRun", "DBImportWizard");
                return -1;
            }

        }

        /// <summary>
        /// The function tests if the chart to be imported conflicts with the HLE analyses of the Driver
        /// </summary>
        /// <param name="iChartCode">The chart code of the existing chart in database</param>
        /// <param name="strAnalysisStartPeriod">The start date of the analysis</param>
        /// <param name="strAnalysisEndPeriod">The end date of the analysis</param>
        /// <param name="iDriverCode">The driver code for whom the chart has to be imported</param>
        /// <returns>returns 0 if there is no conflict.  returns 1 if there is a conflict between HLE analyses and imported chart</returns>
        public int CheckHoursLawRunDriver(int iChartCode, ref string strAnalysisStartPeriod, ref string strAnalysisEndPeriod,int iDriverCode)
        {
            // Units match CheckHoursLawRun: chart times are minutes since midnight and analysis
            // times are seconds since midnight.
            int iMinutes, iHours, iMins;
            try
            {
                //Get the start and end date/times of the chart to be imported
                SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL",
                    "SQLFlag");
                // Only the chart's bounds are read here. The driver whose analysis is checked is
                // the caller's iDriverCode, not the chart's KF_DRV_CODE.
                String strCommand = "SELECT KF_CHART_ST_DT,KF_CHART_ST_TM,KF_CHART_FN_DT,KF_CHART_FN_TM FROM KT_OFFENDCHART_DRIVER_VEHICLE " +
                    "WHERE KF_CHART_CODE = " + iChartCode;

                SqlDataAdapter sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                DataSet DsChartFromDB = new DataSet();
                sqlAdapter.Fill(DsChartFromDB, "KT_OFFENDCHART_DRIVER_VEHICLE");

                DateTime ChartStDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"]);
                int ChartStTm = Convert.ToInt32(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"]);
                DateTime ChartEndDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"]);
                int ChartEndTm = Convert.ToInt32(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"]);
                // Get the hour and min from chart start and end times
                iHours = (ChartStTm / 60);
                iMins = (ChartStTm) % 60;
                // A start of 1439 minutes gives 23:59. A start of 1440 or more makes the
                // constructor throw, and the method returns -1.
                DateTime NewImportedChartStDateTime = new DateTime(ChartStDt.Year, ChartStDt.Month, ChartStDt.Day, iHours, iMins, 0);

                iHours = (ChartEndTm / 60);
                iMins = (ChartEndTm) % 60;
                DateTime NewImportedChartEndDateTime = new DateTime(ChartEndDt.Year, ChartEndDt.Month, ChartEndDt.Day, iHours, iMins, 0);

                // Get the date/time range of all HLE analyses

                strCommand = "SELECT KF_AP_ST_DT,KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM FROM KT_INF_ANL_PARAM WHERE KF_ANL_STATUS = " +
                    2 + " AND KF_DRV_CODE = " + iDriverCode;

                // The analysis lookup uses iDriverCode with status 2, so a chart stored under one
                // driver can be compared with another driver's analysis.
                sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                sqlAdapter.Fill(DsChartFromDB, "KT_INF_ANL_PARAM");

                // Exactly one row is required; otherwise 0 is returned and both ref strings are
                // left unchanged. This method reads no driver names.
                if (DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows.Count == 1)
                {
                    DateTime HLEStartDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_DT"]);
                    int HLEStartTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_TM"]);
                    DateTime HLEEndDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_DT"]);
                    int HLEEndTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_TM"]);

                    iMinutes = (HLEStartTm) / 60;
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec = (HLEStartTm) % 60;
                    DateTime HLEStartDateTime = new DateTime(HLEStartDt.Year, HLEStartDt.Month, HLEStartDt.Day, iHours, iMins, iSec);
                    // Both period strings are set before the comparison, so the caller receives
                    // them whether the result is 0 or 1.
                    strAnalysisStartPeriod = Convert.ToString(HLEStartDateTime);

                    iMinutes = (HLEEndTm) / 60;
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec1 = (HLEEndTm) % 60;
                    DateTime HLEEndDateTime = new DateTime(HLEEndDt.Year, HLEEndDt.Month, HLEEndDt.Day, iHours, iMins, iSec1);
                    strAnalysisEndPeriod = Convert.ToString(HLEEndDateTime);

                    // The bounds are inclusive: with an analysis from 08:00 to 17:00, a chart from
                    // 17:00 to 19:00 counts as a conflict because its start equals the analysis
                    // end.
                    if ((NewImportedChartStDateTime >= HLEStartDateTime && NewImportedChartStDateTime <= HLEEndDateTime) ||
                        (NewImportedChartEndDateTime >= HLEStartDateTime && NewImportedChartEndDateTime <= HLEEndDateTime))
                        return 1;
                    else
                        return 0;
                }
                else
                    return 0;
            }
            catch (Exception e)
            {
                // The log entry uses the CheckHoursLawRun name, so this method's errors appear in
                // the log under that name.
                Logger.GetInstance().Log("Error: " + e.Message, "CheckHoursLawRun", "DBImportWizard");
                return -1;
            }

        }

        /// <summary>
        /// The function tests if the chart to be imported conflicts with the HLE analyses of the Driver
        /// </summary>
        /// <param name="StartDate">The start date of the chart to be inserted</param>
        /// <param name="iStartTime">The start time on the chart to be inserted</param>
        /// <param name="EndDate">The end date on the chart to be inserted</param>
        /// <param name="iEndTime">The end time on the chart to be inserted</param>
        /// <param name="iChartCode">The chart code</param>
        /// <param name="strDriverForename">The driver forename</param>
        /// <param name="strDriverSurname">The driver surname</param>
        /// <returns>returns 0 if there is no conflict.  returns 1 if there is a conflict between HLE analyses and imported chart</returns>
        public int CheckHoursLawRunShiftChart(DateTime StartDate,int iStartTime,DateTime EndDate,int iEndTime,
            int iChartCode, ref string strAnalysisStartPeriod, ref string strAnalysisEndPeriod, ref string strDriverForename,
            ref string strDriverSurname)
        {
            // The chart bounds come from the caller instead of the stored chart; only the owning
            // driver is read from the database.
            try
            {
                int iMinutes, iHours, iMins;
                DateTime ChartStDt = StartDate;
                int ChartStTm = iStartTime;
                DateTime ChartEndDt = EndDate;
                int ChartEndTm = iEndTime;
                iHours = (ChartStTm / 60);
                iMins = (ChartStTm) % 60;
                // The start is built with the DateTime constructor, so a start time of 1440
                // minutes or more throws and yields -1.
                DateTime NewImportedChartStDateTime = new DateTime(ChartStDt.Year, ChartStDt.Month, ChartStDt.Day, iHours, iMins, 0);

                iHours = (ChartEndTm / 60);
                iMins = (ChartEndTm) % 60;
                // The end is built by adding minutes to midnight of the finish date, so values
                // past one day roll forward. An end time of 1500 gives 01:00 on the day after the
                // finish date instead of throwing.
                DateTime NewImportedChartEndDateTime = ChartEndDt.Date.AddMinutes(ChartEndTm);

                // Get the date/time range of all HLE analyses
                SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                
                // The chart code is used only to find the owning driver; a missing chart row makes
                // Rows[0] throw, and the method returns -1.
                String strCommand = "SELECT KF_DRV_CODE FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = " +
                    iChartCode;
                SqlDataAdapter sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                DataSet DsChartFromDB = new DataSet();
                sqlAdapter.Fill(DsChartFromDB, "KT_OFFENDCHART_DRIVER_VEHICLE");
                int iDrvCode = Convert.ToInt32(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"]);

                // As in CheckHoursLawRun, only status-2 analyses of that driver are considered.
                strCommand = "SELECT KF_AP_ST_DT,KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM FROM KT_INF_ANL_PARAM WHERE KF_ANL_STATUS = " +
                2 + " AND KF_DRV_CODE = " + iDrvCode;

                sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                sqlAdapter.Fill(DsChartFromDB, "KT_INF_ANL_PARAM");

                // With zero or several analysis rows, 0 is returned before any period strings or
                // names are written to the ref outputs.
                if (DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows.Count == 1)
                {
                    DateTime HLEStartDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_DT"]);
                    int HLEStartTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_TM"]);
                    DateTime HLEEndDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_DT"]);
                    int HLEEndTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_TM"]);

                    iMinutes = (HLEStartTm) / 60;
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec = (HLEStartTm) % 60;
                    DateTime HLEStartDateTime = new DateTime(HLEStartDt.Year, HLEStartDt.Month, HLEStartDt.Day, iHours, iMins, iSec);
                    strAnalysisStartPeriod = Convert.ToString(HLEStartDateTime);

                    iMinutes = (HLEEndTm) / 60;
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec1 = (HLEEndTm) % 60;
                    DateTime HLEEndDateTime = new DateTime(HLEEndDt.Year, HLEEndDt.Month, HLEEndDt.Day, iHours, iMins, iSec1);
                    strAnalysisEndPeriod = Convert.ToString(HLEEndDateTime);

                    // The names come from KT_DRIVER for the same driver and go into a third table
                    // of the shared DataSet. A missing driver row leads to -1.
                    strCommand = "SELECT KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = " + iDrvCode;
                    sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                    sqlAdapter.Fill(DsChartFromDB, "KT_DRIVER");

                    strDriverForename = Convert.ToString(DsChartFromDB.Tables["KT_DRIVER"].Rows[0]["KF_FOR_NM"]);
                    strDriverSurname = Convert.ToString(DsChartFromDB.Tables["KT_DRIVER"].Rows[0]["KF_SUR_NM"]);

                    // Because the end can roll into the next day, a chart ending after midnight is
                    // compared at that later instant, not at an early time on the finish date.
                    if ((NewImportedChartStDateTime >= HLEStartDateTime && NewImportedChartStDateTime <= HLEEndDateTime) ||
                        (NewImportedChartEndDateTime >= HLEStartDateTime && NewImportedChartEndDateTime <= HLEEndDateTime))
                        return 1;
                    else
                        return 0;
                }

                else
                    return 0;
            }
            catch (Exception e)
            {
                // Failures are logged under this method's name and returned as -1.
                Logger.GetInstance().Log("Error: "+e.Message, "CheckHoursLawRunShiftChart", "DBImportWizard");
                return -1;
            }
        }

        /// <summary>
        /// The function sets a flag when a new chart is imported
        /// This triggers HLE analyses the next time the engine runs
        /// </summary>
        /// <param name="strStartDate">The start date of the imported chart</param>
        /// <param name="iStartTime">The start time of the imported chart</param>
        /// <param name="strEndDate">The end date of the imported chart</param>
        /// <param name="iEndTime">The end time of the imported chart</param>
        /// <param name="iDrvCode">The driver code of the chart imported</param>
        /// <param name="m_transSQL">Sql transaction</param>
        public void SetFlagHourLawEngine(string strStartDate,int iStartTime,string strEndDate,int iEndTime, int iDrvCode,
            ref SqlTransaction m_transSQL)
        {
            // All work runs inside the caller's transaction. Exceptions are logged and swallowed,
            // so a failure here does not stop the caller from committing its other changes.
            try
            {
                int iMinutes, iHours, iMins;
                // The dates arrive as strings and are parsed with the current culture, so they
                // must be produced in that culture, as the DateTime.ToString calls in the delete
                // methods do.
                DateTime ChartStDt = Convert.ToDateTime(strStartDate);
                int ChartStTm = Convert.ToInt32(iStartTime);
                DateTime ChartEndDt = Convert.ToDateTime(strEndDate);
                int ChartEndTm = Convert.ToInt32(iEndTime);
                // Get the hour and min from chart start and end times
                iHours = (ChartStTm / 60);
                iMins = (ChartStTm) % 60;
                // The start is built from minutes since midnight as in the Check methods; a value
                // of 1440 or more throws, is caught, and nothing is flagged.
                DateTime NewImportedChartStDateTime = new DateTime(ChartStDt.Year, ChartStDt.Month, ChartStDt.Day, iHours, iMins, 0);

                iHours = (ChartEndTm / 60);
                iMins = (ChartEndTm) % 60;
                // The end adds minutes to midnight of the finish date, so end times past 1440 move
                // into the next day.
                DateTime NewImportedChartEndDateTime = ChartEndDt.Date.AddMinutes(ChartEndTm);

                // Get the date/time range of all HLE analyses
                SqlConnection m_SQLConn = m_transSQL.Connection;
                
                // Unlike the Check methods, no status filter is applied, so the driver's single
                // analysis row is compared whatever its status.
                String strCommand = "SELECT KF_AP_ST_DT,KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM FROM KT_INF_ANL_PARAM WHERE KF_DRV_CODE = " 
                    + iDrvCode;

                SqlDataAdapter sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                DataSet DsChartFromDB = new DataSet();
                // A command on a connection with an open local transaction must carry that
                // transaction, or SqlClient throws; the update below is set up the same way.
                sqlAdapter.SelectCommand.Transaction = m_transSQL;
                sqlAdapter.Fill(DsChartFromDB, "KT_INF_ANL_PARAM");

                // The flag is considered only when the driver has exactly one analysis row; zero
                // or several rows leave the table untouched.
                if (DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows.Count == 1)
                {
                    DateTime HLEStartDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_DT"]);
                    int HLEStartTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_TM"]);
                    DateTime HLEEndDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_DT"]);
                    int HLEEndTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_TM"]);

                    iMinutes = (HLEStartTm) / 60;
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec = (HLEStartTm) % 60;
                    DateTime HLEStartDateTime = new DateTime(HLEStartDt.Year, HLEStartDt.Month, HLEStartDt.Day, iHours, iMins, iSec);

                    iMinutes = (HLEEndTm) / 60;
                    iHours = (iMinutes) / 60;
                    iMins = (iMinutes) % 60;
                    int iSec1 = (HLEEndTm) % 60;
                    DateTime HLEEndDateTime = new DateTime(HLEEndDt.Year, HLEEndDt.Month, HLEEndDt.Day, iHours, iMins, iSec1);
                        
                        
                    // Inclusive endpoint test, as in the Check methods: the update runs only when
                    // the chart's start or end lies inside the analysis period.
                    if ((NewImportedChartStDateTime >= HLEStartDateTime && NewImportedChartStDateTime <= HLEEndDateTime) ||
                        (NewImportedChartEndDateTime >= HLEStartDateTime && NewImportedChartEndDateTime <= HLEEndDateTime))
                    {
                        SqlCommand myCommand = m_SQLConn.CreateCommand();
                        myCommand.Transaction = m_transSQL;
                        // Every analysis row of the driver gets KF_DT_MDF = 1. The driver code is
                        // passed as a parameter, and since exactly one row was found above, one
                        // updated row is expected.
                        myCommand.CommandText = 
                            " UPDATE KT_INF_ANL_PARAM SET KF_DT_MDF = 1 WHERE KF_DRV_CODE = @DrvCode ";
                        myCommand.Parameters.Add(new SqlParameter("@DrvCode", iDrvCode));
                        int iRowAffected = myCommand.ExecuteNonQuery();
                        // Any row count other than 1 is only logged; no exception is raised, so
                        // the caller still commits.
                        if (iRowAffected == 1)
                        {
                            myCommand.Dispose();
                        }
                        else
                        {
                            myCommand.Dispose();
                            Logger.GetInstance().Log("Error: Faliure in updation", "SetFlagHourLawEngine", "DBImportWizard");
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // The error is only logged, so the caller cannot tell whether the flag was set.
                Logger.GetInstance().Log("Error: " + e.Message, "SetFlagHourLawEngine", "DBImportWizard");
            }

        }

        /// <summary>
        /// The function Deletes the existing chart after the chart is imported
        /// </summary>
        /// <param name="m_iDrvCode">The driver code</param>
        /// <param name="iChartCodeExisiting">The chart code of the existing chart</param>
        /// <param name="dtExistingOneStart">The start date of the chart</param>
        /// <param name="iChartExistingOneStTm">The start time of the chart</param>
        /// <param name="dtExistingOneEnd">The end date of the chart</param>
        /// <param name="iChartExistingOneEdTm">The end time of the chart</param>
        /// <returns>returns 0 if function excutes successfully and -1 if there is a function Error</returns>
        public int DeleteExistingChart(int m_iDrvCode, int iChartCodeExisiting,
            DateTime dtExistingOneStart, int iChartExistingOneStTm, 
            DateTime dtExistingOneEnd, int iChartExistingOneEdTm)
        {
            // This log call is outside the try, so an exception from the logger itself is not
            // caught here.
            Logger.GetInstance().Log("Enter Function", "DeleteExistingChart", "DBMaster.cs");
            // Declared outside the try so the catch can roll back. It stays null if getting the
            // connection or BeginTransaction fails, and then no rollback is attempted.
            SqlTransaction m_transSQL = null;
            try
            {
                SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // One command object is reused for every statement, so each statement runs under
                // the transaction assigned below.
                SqlCommand myCommand = m_SQLConn.CreateCommand();


                //Start the Sql Transaction
                m_transSQL = m_SQLConn.BeginTransaction();
                myCommand.Transaction = m_transSQL;


     
                // The chart's rows are removed from each table in turn, ending with
                // KT_CHART_DRIVER_VEHICLE. A table with no matching rows simply affects none and
                // raises no error.
                string strSql = "Delete from KT_CHART_BREAKS where KF_CHART_CODE = N'" + iChartCodeExisiting + "';";
                myCommand.CommandText = strSql;
                myCommand.ExecuteNonQuery();

                strSql = ("Delete from KT_CHART_ACTIVITY where KF_CHART_CODE = N'" + iChartCodeExisiting + "';");
                myCommand.CommandText = strSql;
                myCommand.ExecuteNonQuery();

	
                strSql = ("Delete from KT_CHART_CENTER where KF_CHART_CODE = N'" + iChartCodeExisiting + "';");
                myCommand.CommandText = strSql;
                myCommand.ExecuteNonQuery();

                strSql = ("Delete from KT_CHART_FAULTS where KF_CHART_CODE = N'" + iChartCodeExisiting + "';");
                myCommand.CommandText = strSql;
                myCommand.ExecuteNonQuery();


                strSql = ("Delete from KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE = N'" + iChartCodeExisiting + "';");
                myCommand.CommandText = strSql;
                myCommand.ExecuteNonQuery();

                //Get the total seconds of the current time
                int iSeconds = Convert.ToInt32(DateTime.Now.TimeOfDay.TotalSeconds);

                //Write an audit log for the chart here
                strSql = "Insert into KT_CHART_AUDIT (KF_CHART_CODE,KF_OPER_DATE,KF_OPER_TM,KF_OPER_DESC,KF_UPDATE_USER) values (" + iChartCodeExisiting +
                    ",convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103)," + (Convert.ToInt32(iSeconds)) + 
                    ",'Chart Deleted',@UpdateUser);";
                // The audit row stores today's date, formatted dd/MM/yyyy and read by SQL Server
                // with style 103, which expects that order. The time is stored as seconds since
                // midnight: 14:30:15 gives 52215, and Convert.ToInt32 rounds any fractional second
                // to the nearest whole number.
                myCommand.CommandText = strSql;
                // @UpdateUser is the only parameter on the shared command. The earlier delete
                // statements have already run without parameters, so adding it here affects only
                // the insert.
                myCommand.Parameters.Add(new SqlParameter("@UpdateUser", Globals.UserCode));
                myCommand.ExecuteNonQuery();

                // The flag step runs on the same transaction before the commit, using the deleted
                // chart's bounds. The dates are turned into strings here and parsed back under the
                // same culture. Because that method swallows its own errors, a failure there does
                // not undo the deletion.
                SetFlagHourLawEngine(dtExistingOneStart.ToString(), iChartExistingOneStTm, dtExistingOneEnd.ToString(), iChartExistingOneEdTm, m_iDrvCode, ref m_transSQL);
                
                // The commit comes only after every delete, the audit insert and the flag step
                // have run; an exception before this point undoes all of them.
                m_transSQL.Commit();
                return (0);
            }
            catch (Exception e)
            {
                // The rollback discards every delete and the audit row, and the caller receives
                // -1.
                if (m_transSQL != null)
                    m_transSQL.Rollback();
                Logger.GetInstance().Log(e.Message, "DeleteExistingChart", "DBImportWizard.cs");
                return (-1);
            }
        }

        /// <summary>
        /// The function Deletes the existing Event after the chart is imported, when driver planner is integrated
        /// </summary>
        /// <param name="m_iDrvCode">The driver code</param>
        /// <param name="iEventCodeExisiting">The Driver Event Code of the existing Event</param>
        /// <param name="dtExistingOneStart">The start date of the chart</param>
        /// <param name="iChartExistingOneStTm">The start time of the chart</param>
        /// <param name="dtExistingOneEnd">The end date of the chart</param>
        /// <param name="iChartExistingOneEdTm">The end time of the chart</param>
        /// <returns>returns 0 if function excutes successfully and -1 if there is a function Error</returns>
        public int DeleteExistingEvent(int m_iDrvCode, int iEventCodeExisiting,
           DateTime dtExistingOneStart, int iChartExistingOneStTm,
           DateTime dtExistingOneEnd, int iChartExistingOneEdTm)
        {
            // As in DeleteExistingChart, this log call sits outside the try.
            Logger.GetInstance().Log("Enter Function", "DeleteExistingEvent", "DBMaster.cs");
            // Kept null until BeginTransaction succeeds, so the catch rolls back only a
            // transaction that was actually opened.
            SqlTransaction m_transSQL = null;
            try
            {
                SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The single command is reused so both deletes share the transaction assigned
                // below.
                SqlCommand myCommand = m_SQLConn.CreateCommand();


                //Start the Sql Transaction
                m_transSQL = m_SQLConn.BeginTransaction();
                myCommand.Transaction = m_transSQL;



                // The event row is removed using the event ID written as an N'' string literal;
                // its KT_INF_WORK_REF rows are removed next in the same transaction.
                string strSql = "Delete from KT_DP_Events where KF_Driver_Event_ID = N'" + iEventCodeExisiting + "';";
                myCommand.CommandText = strSql;
                int i = myCommand.ExecuteNonQuery();

                

                strSql = ("Delete from KT_INF_WORK_REF where KF_Driver_Event_ID = N'" + iEventCodeExisiting + "';");
                myCommand.CommandText = strSql;
                i = myCommand.ExecuteNonQuery();

                // The hours-law flag is set only when the CheckDriverPlanner setting reads "1";
                // otherwise the deletion commits without touching KT_INF_ANL_PARAM.
                if (Globals.GetInstance().Settings["CheckDriverPlanner"].ToString() == "1")
                {                
                    // The chart-time arguments carry the deleted event's period, and they reach
                    // SetFlagHourLawEngine as strings, as in DeleteExistingChart.
                    SetFlagHourLawEngine(dtExistingOneStart.ToString(), iChartExistingOneStTm, dtExistingOneEnd.ToString(), iChartExistingOneEdTm, m_iDrvCode, ref m_transSQL);
                }

                // Both deletes, and the flag update when it ran, become permanent together here.
                m_transSQL.Commit();
                return (0);
            }
            catch (Exception e)
            {
                if (m_transSQL != null)
                    m_transSQL.Rollback();
                // Errors here are logged under the DeleteExistingChart name and returned as -1
                // after the rollback.
                Logger.GetInstance().Log(e.Message, "DeleteExistingChart", "DBImportWizard.cs");
                return (-1);
            }
        }

        /// <summary>
        /// Function to Check Hours Law
        /// </summary>
        public int CheckHoursLawRunDeleteChart(DateTime StartDate, int iStartTime, DateTime EndDate, int iEndTime,
           int iChartCode, ref string strAnalysisStartPeriod, ref string strAnalysisEndPeriod, ref string strDriverForename,
           ref string strDriverSurname)
       {
           // Works like CheckHoursLawRunShiftChart with caller-supplied chart bounds, but it looks
           // only at analyses with KF_ANL_STATUS 0 or 1 instead of 2.
           try
           {
               int iMinutes, iHours, iMins;
               DateTime ChartStDt = StartDate;
               int ChartStTm = iStartTime;
               DateTime ChartEndDt = EndDate;
               int ChartEndTm = iEndTime;
               iHours = (ChartStTm / 60);
               iMins = (ChartStTm) % 60;
               // A start time of 1440 minutes or more makes this constructor throw, so the result
               // is -1.
               DateTime NewImportedChartStDateTime = new DateTime(ChartStDt.Year, ChartStDt.Month, ChartStDt.Day, iHours, iMins, 0);

               iHours = (ChartEndTm / 60);
               iMins = (ChartEndTm) % 60;
               // The end rolls into the next day for values past 1440, as in
               // CheckHoursLawRunShiftChart.
               DateTime NewImportedChartEndDateTime = ChartEndDt.Date.AddMinutes(ChartEndTm);

               // Get the date/time range of all HLE analyses
               SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

               String strCommand = "SELECT KF_DRV_CODE FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = " +
                   iChartCode;
               SqlDataAdapter sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
               DataSet DsChartFromDB = new DataSet();
               sqlAdapter.Fill(DsChartFromDB, "KT_OFFENDCHART_DRIVER_VEHICLE");
               // A missing chart row makes Rows[0] throw, and the method returns -1.
               int iDrvCode = Convert.ToInt32(DsChartFromDB.Tables["KT_OFFENDCHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"]);

               // The IN (0,1) filter selects different analyses than the status-2 filter of the
               // other Check methods: a driver whose only analysis has status 2 gets 0 here.
               strCommand = "SELECT KF_AP_ST_DT,KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM FROM KT_INF_ANL_PARAM WHERE KF_ANL_STATUS in (0,1) AND KF_DRV_CODE = " + iDrvCode;

               sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
               sqlAdapter.Fill(DsChartFromDB, "KT_INF_ANL_PARAM");

               // Exactly one row with status 0 or 1 is needed. Two such rows, say one of each
               // status, give 0 without any comparison.
               if (DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows.Count == 1)
               {
                   DateTime HLEStartDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_DT"]);
                   int HLEStartTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_TM"]);
                   DateTime HLEEndDt = Convert.ToDateTime(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_DT"]);
                   int HLEEndTm = Convert.ToInt32(DsChartFromDB.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_TM"]);

                   iMinutes = (HLEStartTm) / 60;
                   iHours = (iMinutes) / 60;
                   iMins = (iMinutes) % 60;
                   int iSec = (HLEStartTm) % 60;
                   DateTime HLEStartDateTime = new DateTime(HLEStartDt.Year, HLEStartDt.Month, HLEStartDt.Day, iHours, iMins, iSec);
                   strAnalysisStartPeriod = Convert.ToString(HLEStartDateTime);

                   iMinutes = (HLEEndTm) / 60;
                   iHours = (iMinutes) / 60;
                   iMins = (iMinutes) % 60;
                   int iSec1 = (HLEEndTm) % 60;
                   DateTime HLEEndDateTime = new DateTime(HLEEndDt.Year, HLEEndDt.Month, HLEEndDt.Day, iHours, iMins, iSec1);
                   strAnalysisEndPeriod = Convert.ToString(HLEEndDateTime);

                   strCommand = "SELECT KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = " + iDrvCode;
                   sqlAdapter = new SqlDataAdapter(strCommand, m_SQLConn);
                   sqlAdapter.Fill(DsChartFromDB, "KT_DRIVER");

                   strDriverForename = Convert.ToString(DsChartFromDB.Tables["KT_DRIVER"].Rows[0]["KF_FOR_NM"]);
                   strDriverSurname = Convert.ToString(DsChartFromDB.Tables["KT_DRIVER"].Rows[0]["KF_SUR_NM"]);

                   // Same inclusive endpoint test: a conflict is reported only when the chart's
                   // start or end falls within the analysis period.
                   if ((NewImportedChartStDateTime >= HLEStartDateTime && NewImportedChartStDateTime <= HLEEndDateTime) ||
                       (NewImportedChartEndDateTime >= HLEStartDateTime && NewImportedChartEndDateTime <= HLEEndDateTime))
                       return 1;
                   else
                       return 0;
               }

               else
                   return 0;
           }
           catch (Exception e)
           {
               // Errors are logged under the CheckHoursLawRunShiftChart name and returned as -1.
               Logger.GetInstance().Log("Error: " + e.Message, "CheckHoursLawRunShiftChart", "DBImportWizard");
               return -1;
           }
       }

        /// <summary>
        /// The Function Use to restrict the import if there are 
        /// conflicts in dowload
        /// </summary>
        /// <returns>int</returns>
        public int GetVehicleConflicts(ref DataTable dt)
        {
            // Returns 1 when at least one unresolved VU download conflict is visible to the
            // current user. It returns -1 both when there is none and on an error, so -1 alone
            // does not show which case happened.
            try
            {
                SqlConnection m_SQLConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strOperCd = null;
                strOperCd = Globals.OperCode;

                string strSql1 = null;
                // In archive mode (either archive flag set), a 'conflict' archive status also
                // counts; otherwise only validation or evaluation conflicts do. Rows with
                // kf_archive_deleted 'B' are skipped, while a null value there is kept.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                    strSql1 = @"select top 1 a.KF_SITE_CODE as KF_SITE_CODE from KT_Download_files a where (a.kf_validation_status = 'Conflict' or a.kf_evaluation_status='conflict' or a.kf_archive_status='conflict') and (a.kf_archive_deleted <> 'B'  or a.kf_archive_deleted is null) and  (LTRIM(RTRIM(a.KF_DATA_SOURCE))  =  'VU') ";
                else
                    strSql1 = @"select top 1 a.KF_SITE_CODE as KF_SITE_CODE from KT_Download_files a where (a.kf_validation_status = 'Conflict' or a.kf_evaluation_status='conflict') and (a.kf_archive_deleted <> 'B'  or a.kf_archive_deleted is null) and  (LTRIM(RTRIM(a.KF_DATA_SOURCE))  =  'VU') ";

                // Users outside the CMG category see only downloads from sites linked to their
                // operator code in KT_USER_SITES, plus downloads that have no site.
                if (!Globals.UserCategory.Equals("CMG"))
                    strSql1 += @" AND (a.KF_SITE_CODE In( SELECT a.KF_SITE_CODE FROM dbo.KT_SITES a INNER JOIN dbo.KT_USER_SITES b ON a.KF_SITE_CODE = b.KF_SITE_CODE and b.KF_OPER_CODE = @OperCode )OR a.KF_SITE_CODE is NULL)";

                // Downloads whose kf_archive_deleted is 'E' or 'A' and whose archive status is
                // Success, Resolved or Duplicate are excluded. Outside archive mode, such a
                // download with a null archive status is excluded as well.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                    strSql1 += @"AND (a.KF_DOWNLOAD_ID Not IN  (Select KF_DOWNLOAD_ID from KT_Download_files where (kf_archive_deleted = 'E' OR kf_archive_deleted = 'A') AND (kf_archive_status='Success' or kf_archive_status='Resolved' or  kf_archive_status='Duplicate' ) ))order by a.KF_SITE_CODE ";
                else
                    strSql1 += @"AND (a.KF_DOWNLOAD_ID Not IN  (Select KF_DOWNLOAD_ID from KT_Download_files where (kf_archive_deleted = 'E' OR kf_archive_deleted = 'A') AND (kf_archive_status='Success' or kf_archive_status='Resolved' or  kf_archive_status='Duplicate' or KF_ARCHIVE_STATUS IS NULL) ))order by a.KF_SITE_CODE ";


                Logger.GetInstance().Log("Query = " + strSql1, "GetDriverConflicts", "DBReports");
                SqlDataAdapter sqlAdapter = new SqlDataAdapter(strSql1, m_SQLConn);
                // @OperCode is added even when the site clause was not appended. A null operator
                // code is replaced by an empty string so the parameter always carries a value.
                sqlAdapter.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", strOperCd ?? string.Empty));
                // The timeout for this query comes from the global settings, not from the
                // SqlCommand default.
                sqlAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Fill appends rows to the caller's table, which is how the found site code
                // reaches the caller. Rows already in dt would count toward the result, so an
                // empty table should be passed.
                sqlAdapter.Fill(dt);

                // top 1 limits the query to at most one row, taken in site-code order, so any row
                // here means at least one conflict exists.
                if (dt.Rows.Count > 0)
                {
                    return (1);
                }
                else
                {
                    return (-1);
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetVehicleConflicts", "DBImportWizard");
                return (-1);
            }
        }

    }
}
