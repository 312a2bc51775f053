/*
 * Helpers for the chart import that run SQL Server queries and stored procedures, each wrapped in
 * a try/catch that logs through the Logger singleton and returns a sentinel value or nothing. A
 * conflict check and a settings lookup each take a connection from DBConn and read Globals for
 * archive mode, user category, operator code and command timeout. The overlap check and the two
 * stored-procedure callers take a caller-owned SqlTransaction and run on its connection. The
 * overlap check and the event shift read the chart and its driver from the first row of the
 * KT_CHART_DRIVER_VEHICLE table in the passed DataSet, so that table must be filled before either
 * is called. The overlap check reports a signed minute offset through a ref argument, and the
 * event shift takes a minute offset and forwards it to SP_ShiftSpecificEvent.
 */
using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.Data.SqlClient;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
        /// <summary>
        /// Returns 1 when at least one conflicting download file from the 'DC' data source is
        /// visible to the current user, and -1 when there is none or the query fails. A file counts
        /// as conflicting when its validation or evaluation status is 'Conflict', or its archive
        /// status is 'conflict' in archive mode, and it is not marked 'B' in kf_archive_deleted.
        /// </summary>
        public int GetDriverConflicts(ref DataTable dt)
        {            
            try
            {
                System.Data.SqlClient.SqlConnection Cn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                String strQuery = null;
                // In archive mode (either ArchiveFlag or ArchiveFlagP), a conflicting archive
                // status also qualifies a row. Otherwise only the validation and evaluation
                // statuses are tested.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                  strQuery = "select top 1 a.KF_SITE_CODE as KF_SITE_CODE from KT_Download_files a where (a.kf_validation_status = 'Conflict' or a.kf_evaluation_status='conflict' or a.kf_archive_status='conflict') and (a.kf_archive_deleted <> 'B'  or a.kf_archive_deleted is null) and  (LTRIM(RTRIM(a.KF_DATA_SOURCE))  =  'DC') ";
                else
                   strQuery = "select top 1 a.KF_SITE_CODE as KF_SITE_CODE from KT_Download_files a where (a.kf_validation_status = 'Conflict' or a.kf_evaluation_status='conflict') and (a.kf_archive_deleted <> 'B'  or a.kf_archive_deleted is null) and  (LTRIM(RTRIM(a.KF_DATA_SOURCE))  =  'DC') ";
                // Users whose category is not "CMG" see only files from sites linked to their
                // operator code through KT_USER_SITES, plus files with no site code.
                if (!Globals.UserCategory.Equals("CMG"))
                    strQuery = strQuery + " AND (a.KF_SITE_CODE In( SELECT a.KF_SITE_CODE FROM dbo.KT_SITES a INNER JOIN dbo.KT_USER_SITES b ON a.KF_SITE_CODE = b.KF_SITE_CODE and b.KF_OPER_CODE = @OperCode ) OR a.KF_SITE_CODE is NULL )";

                // Drops downloads already marked 'E' or 'A' in kf_archive_deleted whose archive
                // status is Success, Resolved or Duplicate. Outside archive mode, such downloads
                // with a NULL archive status are dropped as well.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                    strQuery = strQuery + "AND (a.KF_DOWNLOAD_ID Not IN  (Select KF_DOWNLOAD_ID from KT_Download_files where (kf_archive_deleted = 'E' OR kf_archive_deleted = 'A') AND (kf_archive_status='Success' or kf_archive_status='Resolved' or  kf_archive_status='Duplicate' )))order by a.KF_SITE_CODE ";
                else
                   strQuery = strQuery + "AND (a.KF_DOWNLOAD_ID Not IN  (Select KF_DOWNLOAD_ID from KT_Download_files where (kf_archive_deleted = 'E' OR kf_archive_deleted = 'A') AND (kf_archive_status='Success' or kf_archive_status='Resolved' or  kf_archive_status='Duplicate' or KF_ARCHIVE_STATUS IS NULL)))order by a.KF_SITE_CODE ";

                // The complete SQL text is written to the log before it runs, under the
                // "DBReports" category.
                Logger.GetInstance().Log("Query = " + strQuery, "GetDriverConflicts", "DBReports");
                System.Data.SqlClient.SqlDataAdapter da = new
                                    System.Data.SqlClient.SqlDataAdapter(strQuery, Cn);
                // The @OperCode parameter is added under the same condition that inserts its
                // placeholder at the site filter; the two conditions must stay in step or the
                // command fails. Concatenating with "" turns a null OperCode into an empty string.
                if (!Globals.UserCategory.Equals("CMG"))
                    da.SelectCommand.Parameters.Add("@OperCode", SqlDbType.NVarChar).Value = "" + Globals.OperCode;
                //Getting the user selcted records into a dataset

                da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Fill adds rows to dt without clearing it, so rows the table already held also
                // count in the check below. Because of TOP 1, at most one row is added.
                da.Fill(dt);

                if (dt.Rows.Count > 0)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                // A failure returns the same -1 as "no conflicts", so callers cannot tell the two
                // apart; only the log shows the error.
                Logger.GetInstance().Log("Error : " + e.Message, "GetDriverConflicts", "DBImportWizard");
                return -1;

            }
        }

        //to check whether the chart overlaps with other events
        public bool CheckOverlapWithOtherEvents(int iChartCode, string strDrvCode, DateTime dtStartDate,
            int iStartTime, DateTime dtEndDate, int iEndTime, System.Data.SqlClient.SqlTransaction sqlTrans, bool bAutoAdjustOption,
            int iAutoAdjustVal, ref int iAdjustReq, DataSet dsChart)
        {
            // The chart's own span comes from dsChart rather than from the date and time
            // arguments. Returns true when there is no time overlap, or when the overlap is on one
            // side only and auto-adjust is on with that overlap at most iAutoAdjustVal minutes; in
            // those cases iAdjustReq gets the signed shift. Returns false on overlap at both
            // sides, an overlap that may not be adjusted, or any exception.
            try
            {
                TimeSpan TSdiff = new TimeSpan();
                int iDiff = 0;                
                // These track the largest overlap, in minutes, found on each side of the chart
                // across all events. They start at 0, so 0 means no event overlapped on that side.
                int iMaxMinutesOverLapAgainstStartTime = 0;
                int iMaxMinutesOverLapAgainstEndTime = 0;
                int iMaxPositiveAdjustForStartTime = 0;
                int iMaxNegativeAdjustForEndTime = 0;

                bool bNoOverlapWithStartTime = false;
                bool bNoOverlapWithEndTime = false;

                DateTime dtAdjustedStartTime;
                DateTime dtAdjustedEndTime;

                DateTime newStartDate;
                DateTime newEndDate;
                int iTime;
                int iminute;

                // KF_CHART_ST_TM and KF_CHART_FN_TM hold minutes since midnight, split below into
                // hours (/60) and minutes (%60).
                newStartDate = Convert.ToDateTime(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"]);
                newEndDate = Convert.ToDateTime(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"]);

                // 24:00 is handled as midnight of the next day
                iTime = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"]) / 60;
                iminute = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"]) % 60;
                // Example: a time of 1450 gives hour 24 and minute 10, so the date moves forward
                // one day and the time becomes 00:10. A value of 1500 or more gives hour 25 or
                // higher, which the DateTime constructor rejects; the catch then returns false.
                if (iTime == 24)
                {
                    newStartDate = newStartDate.AddDays(1); // advancing the day for correct calculation 
                    iTime = 0;
                }

                newStartDate = new DateTime(newStartDate.Year, newStartDate.Month, newStartDate.Day, iTime, iminute, 0);

                iTime = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"]) / 60;
                iminute = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"]) % 60;
                if (iTime == 24)
                {
                    newEndDate = newEndDate.AddDays(1); // advancing the day for correct calculation 
                    iTime = 0;
                }

                newEndDate = new DateTime(newEndDate.Year, newEndDate.Month, newEndDate.Day, iTime, iminute, 0);
                string lstrQry;

                // This is only a day-level pre-filter. It keeps events for the driver whose start
                // day is on or before the chart's end day and whose end day is on or after the
                // chart's start day. Time of day is ignored here (style 103 strips it), and the
                // exact minute comparison happens in the loop.
                lstrQry = "SELECT * FROM kt_dp_events WHERE KF_DRV_CODE = @DrvCode AND " +
                          "CONVERT(DATETIME,CONVERT(varchar,KF_START_DATE,103),103) <= CONVERT(DATETIME,'"
                          + CommonFunctions.StringToDate(newEndDate.ToShortDateString()).ToString("MM/dd/yyyy")
                          + "',101) AND CONVERT(DATETIME,CONVERT(varchar,KF_END_DATE,103),103) >= CONVERT(DATETIME,'"
                          + CommonFunctions.StringToDate(newStartDate.ToShortDateString()).ToString("MM/dd/yyyy") + "',101)";
                System.Data.SqlClient.SqlCommand lActivCmd = new System.Data.SqlClient.SqlCommand(lstrQry, sqlTrans.Connection);
                lActivCmd.Transaction = sqlTrans;
                // The driver code is taken from kf_drv_code in the chart row of dsChart, not from
                // strDrvCode.
                lActivCmd.Parameters.AddWithValue("@DrvCode", dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["kf_drv_code"]);
                System.Data.SqlClient.SqlDataAdapter lActivDA = new System.Data.SqlClient.SqlDataAdapter(lActivCmd);
                DataSet dsActivitics = new DataSet();
                // The results go into a KT_DP_EVENTS table inside dsChart itself. If that table
                // already exists, the rows are appended, and the loop below examines all of them.
                lActivDA.Fill(dsChart, "KT_DP_EVENTS");

                // With no candidate events, the method skips to return true and leaves iAdjustReq
                // unchanged.
                if (dsChart.Tables["KT_DP_EVENTS"].Rows.Count > 0)
                {
                    for (int iTableRow = 0; iTableRow < dsChart.Tables["KT_DP_EVENTS"].Rows.Count; iTableRow++)
                    {

                        // Each event's start and end are rebuilt from date plus
                        // minutes-since-midnight, using the same 24:00 rule as the chart.
                        DateTime dbStart = Convert.ToDateTime(dsChart.Tables["KT_DP_EVENTS"].Rows[iTableRow]["KF_START_DATE"]);
                        DateTime dbEnd = Convert.ToDateTime(dsChart.Tables["KT_DP_EVENTS"].Rows[iTableRow]["KF_END_DATE"]);
                        iTime = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[iTableRow]["KF_START_TIME"].ToString()) / 60;
                        iminute = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[iTableRow]["KF_START_TIME"].ToString()) % 60;
                        if (iTime == 24)
                        {
                            dbStart = dbStart.AddDays(1);  // advancing the day for correct calculation 
                            iTime = 0;
                        }
                        dbStart = new DateTime(dbStart.Year, dbStart.Month, dbStart.Day, iTime, iminute, 0);

                        iTime = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[iTableRow]["KF_END_TIME"].ToString()) / 60;
                        iminute = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[iTableRow]["KF_END_TIME"].ToString()) % 60;

                        if (iTime == 24)
                        {
                            dbEnd = dbEnd.AddDays(1);  // advancing the day for correct calculation 
                            iTime = 0;
                        }
                        dbEnd = new DateTime(dbEnd.Year, dbEnd.Month, dbEnd.Day, iTime, iminute, 0);

                        // Case where the chart starts before the event and runs into it. Example:
                        // chart 10:00–12:00 and event 11:30–13:00 give 12:00 − 11:30 = 30 minutes
                        // against the start. The comparisons are strict, so a chart ending exactly
                        // at the event's start adds nothing.
                        if ((newEndDate > dbStart) && (newStartDate < dbStart))
                        {
                            TSdiff = newEndDate.Subtract(dbStart);
                            iDiff = Convert.ToInt32(TSdiff.TotalMinutes);

                            if (iDiff > iMaxMinutesOverLapAgainstStartTime)
                            {
                                iMaxMinutesOverLapAgainstStartTime = iDiff;
                            }
                        }
                        // Case where the chart starts inside the event and runs past its end.
                        // Example: chart 12:00–14:00 and event 11:00–12:45 give 12:45 − 12:00 = 45
                        // minutes against the end.
                        if ((newStartDate < dbEnd) && (newEndDate > dbEnd))
                        {
                            TSdiff = dbEnd.Subtract(newStartDate);
                            iDiff = Convert.ToInt32(TSdiff.TotalMinutes);
                            if (iDiff > iMaxMinutesOverLapAgainstEndTime)
                            {
                                iMaxMinutesOverLapAgainstEndTime = iDiff;
                            }

                        }
                        // Case where the chart fully covers the event: both sides get a value.
                        // Example: chart 10:00–14:00 and event 11:00–12:00 give 180 against the
                        // start and 120 against the end, which leads to a false result below.
                        if ((newEndDate >= dbEnd) && (newStartDate <= dbStart))
                        {
                            TSdiff = newEndDate.Subtract(dbStart);
                            iDiff = Convert.ToInt32(TSdiff.TotalMinutes);
                            if (iDiff > iMaxMinutesOverLapAgainstStartTime)
                            {
                                iMaxMinutesOverLapAgainstStartTime = iDiff;
                            }

                            TSdiff = dbEnd.Subtract(newStartDate);
                            iDiff = Convert.ToInt32(TSdiff.TotalMinutes);
                            if (iDiff > iMaxMinutesOverLapAgainstEndTime)
                            {
                                iMaxMinutesOverLapAgainstEndTime = iDiff;
                            }
                        }

                        // Case where the chart lies inside the event, both sides again. For a
                        // chart exactly equal to the event, this and the previous block both fire
                        // and record the same values.
                        if ((newEndDate <= dbEnd) && (newStartDate >= dbStart))
                        {
                            TSdiff = newEndDate.Subtract(dbStart);
                            iDiff = Convert.ToInt32(TSdiff.TotalMinutes);
                            if (iDiff > iMaxMinutesOverLapAgainstStartTime)
                            {
                                iMaxMinutesOverLapAgainstStartTime = iDiff;
                            }

                            TSdiff = dbEnd.Subtract(newStartDate);
                            iDiff = Convert.ToInt32(TSdiff.TotalMinutes);
                            if (iDiff > iMaxMinutesOverLapAgainstEndTime)
                            {
                                iMaxMinutesOverLapAgainstEndTime = iDiff;
                            }
                        }
                        // These are reassigned on every pass, so after the loop they hold the
                        // overall maxima of the two overlap values.
                        iMaxPositiveAdjustForStartTime = iMaxMinutesOverLapAgainstStartTime;
                        iMaxNegativeAdjustForEndTime = iMaxMinutesOverLapAgainstEndTime;
                    }

                    TimeSpan TSMaxPositiveAdjust = new TimeSpan(0, 0, iMaxPositiveAdjustForStartTime, 0);
                    TimeSpan TSMaxNegativeAdjust = new TimeSpan(0, 0, iMaxNegativeAdjustForEndTime, 0);

                    dtAdjustedStartTime = newStartDate.Subtract(TSMaxNegativeAdjust);
                    dtAdjustedEndTime = newEndDate.Subtract(TSMaxNegativeAdjust);

                    // Each flag is true when no event overlapped the chart on the opposite side,
                    // so a single shift in its own direction can clear the overlap.
                    bNoOverlapWithStartTime = (iMaxMinutesOverLapAgainstEndTime == 0);
                    // True when no event overlapped from the start side. Together with the flag
                    // above: both flags true means there is no time overlap at all, and both false
                    // means there is overlap on both sides.
                    if (iMaxMinutesOverLapAgainstStartTime == 0)
                    {
                        bNoOverlapWithEndTime = true;
                    }
                    else
                    {
                        bNoOverlapWithEndTime = false;
                    }

                    dtAdjustedStartTime = newStartDate.Add(TSMaxPositiveAdjust);
                    dtAdjustedEndTime = newEndDate.Add(TSMaxPositiveAdjust);


                    // Overlap on both sides cannot be cleared by one shift, so the chart is
                    // rejected whatever the auto-adjust settings.
                    if (bNoOverlapWithEndTime == false && bNoOverlapWithStartTime == false)
                    {
                        return false;
                    }
                    else
                    {
                        // Branch with no end-side overlap. Only the start-side overlap can be
                        // non-zero here.
                        if (bNoOverlapWithStartTime)
                        {
                            // Example: start-side overlap 30 with auto-adjust on and
                            // iAutoAdjustVal 60 gives iAdjustReq = +30 and true. If there is no
                            // overlap at all (0 <= iAutoAdjustVal), this also returns true with
                            // iAdjustReq 0.
                            if (bAutoAdjustOption && iMaxMinutesOverLapAgainstStartTime <= iAutoAdjustVal)
                            {
                                //Adjust the existing activity date with out overlap 
                                iAdjustReq = iMaxMinutesOverLapAgainstStartTime;
                                return true;
                            }
                            else if (bNoOverlapWithEndTime)
                            {
                                if (bAutoAdjustOption && iMaxMinutesOverLapAgainstEndTime <= iAutoAdjustVal)
                                {
                                    //Adjust the existing activity date with out overlap 
                                    iAdjustReq = (-1) * (iMaxMinutesOverLapAgainstEndTime);
                                    return true;
                                }
                                else if (!bAutoAdjustOption && iMaxMinutesOverLapAgainstEndTime == 0)
                                {
                                    iAdjustReq = iMaxMinutesOverLapAgainstEndTime;
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Here the start-side overlap is non-zero and either auto-adjust
                                // is off or the overlap exceeds iAutoAdjustVal, so this test fails
                                // and false is returned.
                                if (!bAutoAdjustOption && iMaxMinutesOverLapAgainstStartTime == 0)
                                {
                                    iAdjustReq = iMaxMinutesOverLapAgainstStartTime;
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            //Check whether the no overlap can be achieved by Auto Adjusting  
                            if (bAutoAdjustOption && iMaxMinutesOverLapAgainstEndTime <= iAutoAdjustVal)
                            {
                                //Adjust the existing activity date with out overlap 
                                iAdjustReq = (-1) * (iMaxMinutesOverLapAgainstEndTime);
                                return true;
                            }
                            else if (bNoOverlapWithStartTime)
                            {
                                if (bAutoAdjustOption && iMaxMinutesOverLapAgainstStartTime <= iAutoAdjustVal)
                                {
                                    //Adjust the existing activity date with out overlap 
                                    iAdjustReq = iMaxMinutesOverLapAgainstStartTime;
                                    return true;
                                }
                                else if (!bAutoAdjustOption && iMaxMinutesOverLapAgainstStartTime == 0)
                                {
                                    iAdjustReq = iMaxMinutesOverLapAgainstStartTime;
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Reaching here means the end-side overlap is non-zero and either
                                // auto-adjust is off or the overlap exceeds iAutoAdjustVal, so the
                                // chart is rejected.
                                if (!bAutoAdjustOption && iMaxMinutesOverLapAgainstEndTime == 0)
                                {
                                    iAdjustReq = iMaxMinutesOverLapAgainstEndTime;
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                // Reached only when no candidate events were found; iAdjustReq keeps its incoming
                // value.
                return true;
            }
            catch (Exception ex)
            {
                // The log entry uses the label "CheckOverlapWithOtherCharts", not this method's
                // name, which matters when searching the logs.
                Logger.GetInstance().Log("Error: " + ex.Message, "CheckOverlapWithOtherCharts", "DBImportWizard");
                return false;
            }
        }



        /// <summary>
        /// Runs sp_DeleteDuplicateChart inside the caller's transaction for one driver, date/time
        /// span and download. The dates are moved one day forward and sent as dd/MM/yyyy text.
        /// Times and IDs are passed as integers unchanged.
        /// </summary>
        public void DeleteDuplicateCharts(Int32 iDrvCode, DateTime dtChartStDt, DateTime dtChartEdDt, Int32 iStartTime, Int32 iEndTime, SqlTransaction sqlTrans, Int32 iDownloadId)
        {
            try
            {
                // Both dates are shifted by one day before they are sent. Example: a chart
                // starting on the 5th of a month is passed to the procedure as the 6th.
                dtChartStDt = dtChartStDt.AddDays(1);
                dtChartEdDt = dtChartEdDt.AddDays(1);

                // The dates go through the current culture's short date string and are parsed back
                // with the same culture. Only the day is kept, and the time of day is dropped.
                String strChartStDt = dtChartStDt.ToShortDateString();
                String strChartEdDt = dtChartEdDt.ToShortDateString();

                // The command runs on the transaction's connection and is enlisted in it, so its
                // deletes commit or roll back with the rest of the caller's work.
                SqlConnection cnConn = sqlTrans.Connection;
                SqlCommand cnCommand = null;

                cnCommand = cnConn.CreateCommand();
                cnCommand.Transaction = sqlTrans;

                cnCommand.CommandText = "sp_DeleteDuplicateChart";
                cnCommand.CommandType = CommandType.StoredProcedure;

                cnCommand.Parameters.Add("@DriverCode", SqlDbType.Int);
                cnCommand.Parameters["@DriverCode"].Value = iDrvCode;
                cnCommand.Parameters["@DriverCode"].Direction = ParameterDirection.Input;

                // The stored procedure receives the dates as NVarChar(15) text in day/month/year
                // order, not as datetime values.
                cnCommand.Parameters.Add("@StartDate", SqlDbType.NVarChar, 15);
                cnCommand.Parameters["@StartDate"].Value = DateTime.Parse(strChartStDt).ToString("dd/MM/yyyy");
                cnCommand.Parameters["@StartDate"].Direction = ParameterDirection.Input;

                cnCommand.Parameters.Add("@EndDate", SqlDbType.NVarChar, 15);
                cnCommand.Parameters["@EndDate"].Value = DateTime.Parse(strChartEdDt).ToString("dd/MM/yyyy");
                cnCommand.Parameters["@EndDate"].Direction = ParameterDirection.Input;

                cnCommand.Parameters.Add("@StartTime", SqlDbType.Int);
                cnCommand.Parameters["@StartTime"].Value = iStartTime;
                cnCommand.Parameters["@StartTime"].Direction = ParameterDirection.Input;

                cnCommand.Parameters.Add("@EndTime", SqlDbType.Int);
                cnCommand.Parameters["@EndTime"].Value = iEndTime;
                cnCommand.Parameters["@EndTime"].Direction = ParameterDirection.Input;

                cnCommand.Parameters.Add("@DownloadID", SqlDbType.Int);
                cnCommand.Parameters["@DownloadID"].Value = iDownloadId;
                cnCommand.Parameters["@DownloadID"].Direction = ParameterDirection.Input;

                cnCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // The number of affected rows is not used or returned.
                Int32 i = cnCommand.ExecuteNonQuery();
                
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller's transaction carries on and the
                // caller gets no signal that nothing was deleted.
                Logger.GetInstance().Log("Error: " + ex.Message, "DeleteDuplicateCharts", "DBImportWizard");

            }
        }

        /// <summary>
        /// Reads the 'svTransDownFile' setting from KT_PARAM_SETTINGS and maps it to 1 for true, 0
        /// for false and -1 on any error.
        /// </summary>
        public int GetTransferQuarirexStatus()
        {
            bool bFlagGet=false;
            
            try
            {
                System.Data.SqlClient.SqlConnection Cn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strSQL = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_NAME = 'svTransDownFile'";
                SqlCommand thisCommand = new SqlCommand(strSQL, Cn);
                // Convert.ToBoolean accepts only "True" or "False" in any letter case. Any other
                // text, or a missing row (ExecuteScalar gives null, so ToString throws), ends in
                // the catch with -1.
                bFlagGet = Convert.ToBoolean(thisCommand.ExecuteScalar().ToString());
               
                if (bFlagGet == false)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception e)
            {
                // -1 lets callers tell a failed read apart from a setting that is false.
                Logger.GetInstance().Log("Error: " + e.Message, "GetTransferQuarirexStatus", "DBImportWizard");
                return -1;
            }
        }

        /// <summary>
        /// This function shifts the events which are related to the chart between the specified values
        /// </summary>
        /// <param name="iShiftedChartCode">Chart to be shifted</param>
        /// <param name="iShiftDuration">Total amount to be shifted (-ve,+ve)specific Events</param>
        public void ShiftSpecificEvent(int iShiftedChartCode, int iShiftDuration, ref SqlTransaction m_transSQL, string strChartType, ref DataSet dsChart)
        {
            try
            {
                // The driver sent as @DriverID comes from the first chart row in dsChart, not from
                // a parameter.
                int iDriverCode = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"]);
                int iChartStatus;
                // @CallingCode is always passed as 1 from this method.
                int iCallingCode = 1;
                System.Data.SqlClient.SqlConnection cnConn = m_transSQL.Connection;
                System.Data.SqlClient.SqlCommand cnCommand = null;

                cnCommand = cnConn.CreateCommand();
                cnCommand.Transaction = m_transSQL;

                cnCommand.CommandText = "SP_ShiftSpecificEvent";
                cnCommand.CommandType = CommandType.StoredProcedure;

                cnCommand.Parameters.Add("@iChartID", System.Data.SqlDbType.Int);
                cnCommand.Parameters["@iChartID"].Value = iShiftedChartCode;
                cnCommand.Parameters["@iChartID"].Direction = System.Data.ParameterDirection.Input;

                cnCommand.Parameters.Add("@iShiftOffSet", System.Data.SqlDbType.Int);
                cnCommand.Parameters["@iShiftOffSet"].Value = iShiftDuration;
                cnCommand.Parameters["@iShiftOffSet"].Direction = System.Data.ParameterDirection.Input;

                cnCommand.Parameters.Add("@DriverID", System.Data.SqlDbType.Int);
                cnCommand.Parameters["@DriverID"].Value = iDriverCode;
                cnCommand.Parameters["@DriverID"].Direction = System.Data.ParameterDirection.Input;

                cnCommand.Parameters.Add("@iChartStatus", System.Data.SqlDbType.Int);
                // The comparison is exact and case-sensitive: only "Existing" gives status 1, and
                // every other value, including null, gives 0.
                if (strChartType == "Existing")
                {
                    iChartStatus = 1;
                    // existing charts
                }
                else
                {
                    // new charts
                    iChartStatus = 0;
                }
                cnCommand.Parameters["@iChartStatus"].Value = iChartStatus;
                cnCommand.Parameters["@iChartStatus"].Direction = System.Data.ParameterDirection.Input;

                cnCommand.Parameters.Add("@CallingCode", System.Data.SqlDbType.Int);
                cnCommand.Parameters["@CallingCode"].Value = iCallingCode;
                cnCommand.Parameters["@CallingCode"].Direction = System.Data.ParameterDirection.Input;

                // No CommandTimeout is set here, unlike the other commands in this class, so the
                // SqlCommand default applies. The affected-row count is not used.
                int result = cnCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller's transaction is left open and the caller
                // is not told the shift did not happen.
                Logger.GetInstance().Log("Error: " + ex.Message, "ShiftSpecificEvent", "DBImportWizard");
            }
        }
    }
}
