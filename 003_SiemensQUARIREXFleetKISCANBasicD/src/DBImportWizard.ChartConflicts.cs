/*
 * Finds the driver's charts and events that overlap a given chart span and hands their rows back
 * in DataSets. GetConflictingChartDetails reads the start and finish date and time of one chart
 * from KT_OFFENDCHART_DRIVER_VEHICLE by its code. GetChartConflictDetails first runs overlap
 * queries against both the chart and activity tables and the event tables. Where a second
 * overlapping item is missing, it looks for the item that starts just after the new chart's end on
 * its end date. It then rearranges the tables so each of the two caller-supplied datasets exposes
 * one item under the name KT_CHART_CENTER, earliest first. Both methods build SQL text from their
 * arguments and fill datasets through SqlDataAdapter. Errors are logged through Logger and
 * returned to the caller instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
        /// <summary>
        /// This method retrieves the start date/time and end date/time of the conflicting chart
        /// </summary>
        /// <param name="inintChartCode">This is the primary key of the conflicting chart</param>
        /// <returns>Dataset holding the chart's start and end dates and times</returns>
        public DataSet GetConflictingChartDetails(int inintChartCode)
        {
            // Declared outside the try so both catch blocks can return it. It is assigned before
            // anything that can fail, so on the error path callers get this dataset back instead
            // of an exception and must check its tables and rows themselves.
            DataSet dsReturn = null;
            try
            {
                dsReturn = new DataSet();
                // SqlDataAdapter.Fill opens this connection itself if it is closed and closes it
                // again afterwards, so no explicit Open is needed.
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The chart code is an int, so concatenating it adds only digits. The result has
                // one table with the four columns and no rows when no chart has that code.
                string strSql = "SELECT KF_CHART_ST_DT,KF_CHART_FN_DT,KF_CHART_ST_TM,KF_CHART_FN_TM " +
                                "FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = " + inintChartCode.ToString();
                Logger.GetInstance().Log("Query = " + strSql, "GetConflictingChartDetails", "DBImportWizard");
                SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
                da.Fill(dsReturn);
                Logger.GetInstance().Log("Called function and returned filled dataset", "GetConflictingChartDetails", "DBImportWizard");
                return dsReturn;
            }
            catch (SqlException sqlEx)
            {
                // SQL errors and all other exceptions are handled the same way: logged and
                // swallowed, returning the dataset rather than rethrowing.
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetConflictingChartDetails", "DBImportWizard");
                return dsReturn;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetConflictingChartDetails", "DBImportWizard");
                return dsReturn;
            }
        }

        /// <summary>
        /// Looks for up to two existing items for driver iDrvCode that overlap the span from
        /// strChartStDt/strChartStTm to strChartEdDt/strChartEdTm, searching both driver charts and
        /// driver events, and leaves their rows in the two ref datasets. Both datasets must already
        /// exist; a null one makes Clear throw, which the catch turns into DB_FATAL_ERROR. The
        /// method returns NO_ERROR whether or not anything was found, so callers tell a conflict
        /// apart by the rows left in the datasets.
        /// </summary>
        public int GetChartConflictDetails(int iDrvCode, string strChartStDt, string strChartStTm, string strChartEdDt, string strChartEdTm, ref DataSet dsExistingChartOne, ref DataSet dsExistingChartTwo)
        {
            try
            {
                // Clear removes rows left from earlier use but keeps the tables, so the fills
                // below append into any existing KT_CHART_CENTER and KT_DP_EVENTS tables.
                dsExistingChartOne.Clear();
                dsExistingChartTwo.Clear();
                // One connection serves every query below; each Fill opens it if closed and closes
                // it again.
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                Logger.GetInstance().Log("Getting Chart Conflict Details ", "GetChartConflictDetails", "DBImportWizard.cs");
                // Round-tripping through int strips leading zeros and rejects non-numeric text, so
                // "0930" becomes "930" before it is placed unquoted into the numeric comparisons
                // below. An unparsable value throws FormatException and the method returns
                // DB_FATAL_ERROR.
                strChartStTm = int.Parse(strChartStTm).ToString();
                strChartEdTm = int.Parse(strChartEdTm).ToString();

                // The inner TOP 1 picks the driver's earliest chart, by start date then start
                // time, that overlaps the new span. It must finish after the new start (a later
                // finish date, or the same date with a later finish time) and start before the new
                // end (an earlier start date, or the same date with an earlier start time). For a
                // new span of 01/05 600 to 01/05 1200, a chart finishing on 01/05 at 700 qualifies
                // because 700 > 600. The outer select returns that chart's activities with split
                // flag 0 or 2, leaving out the LAST_ACTIVITY type.
                string strQuery = "select a.KF_CHART_CODE, a.KF_CHART_ST_DT, b.KF_ACT_ST_DT, b.KF_ACT_TYPE, b.KF_ACT_ST_TM, " +
                                          "b.KF_ACT_DUR from KT_CHART_DRIVER_VEHICLE a, KT_CHART_ACTIVITY b where a.KF_CHART_CODE = b.KF_CHART_CODE and " + 
                                          "b.KF_SPLIT_FLAG IN (0,2) and b.KF_ACT_TYPE <> "+(int)ActivityType.LAST_ACTIVITY+" and " +
                                          "a.KF_CHART_CODE = (select TOP 1 a2.KF_CHART_CODE from KT_CHART_DRIVER_VEHICLE a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
                                          "' and (convert(datetime,a2.KF_CHART_FN_DT,101) > convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) or " +
                                          "(convert(datetime,a2.KF_CHART_FN_DT,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_CHART_FN_TM > " + strChartStTm + ")) and " +
                                          "(convert(datetime,a2.KF_CHART_ST_DT,101) < convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) or " +
                                          "(convert(datetime,a2.KF_CHART_ST_DT,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_CHART_ST_TM < " + strChartEdTm + ")) " +
                                          "order by a2.KF_CHART_ST_DT, a2.KF_CHART_ST_TM)";
                // Dates were parsed with DateTime.Parse and rewritten as MM/dd/yyyy, which is the
                // month/day/year layout that convert style 101 reads back in the query.
                SqlDataAdapter daCenter = new SqlDataAdapter(strQuery, conn);
                // Naming the table KT_CHART_CENTER lets the code below find chart rows by name,
                // while event rows go into a separate table of the same dataset.
                daCenter.Fill(dsExistingChartOne, "KT_CHART_CENTER");

		          // The same overlap test is applied to KT_DP_EVENTS. Columns are aliased to the
		          // chart query's names (event id as KF_CHART_CODE, start date as both chart and
		          // activity date), so event rows can later take the place of chart rows under the
		          // KT_CHART_CENTER name. The event type text maps to 10, 20, 30 or 40, and any
		          // other type gives NULL.
		          strQuery = "select KF_DRIVER_EVENT_ID as KF_CHART_CODE, KF_START_DATE as KF_CHART_ST_DT,"+
		    					 "KF_START_DATE as KF_ACT_ST_DT,case z.kf_event_type when 'working' then 10"+
		    					 " when 'driving' then 20 when 'rest' then 30 when 'sickness' then 40 end "+
		    					 "as KF_ACT_TYPE, KF_START_TIME as KF_ACT_ST_TM, "+
		    					 "case when (convert(datetime,KF_START_DATE,101) = convert(datetime,KF_END_DATE,101)) "+
		    					 "then (KF_END_TIME - KF_START_TIME) "+
		    					 "when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
		    					 "convert(datetime,KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
		    					 "then  (1439 - KF_start_TIME ) "+
		    					 "when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
		    					 "convert(datetime,KF_END_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
		    					 "then  (KF_END_TIME) "+
		    					 "WHEN (convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) <> convert(datetime,KF_START_DATE,101) AND convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) "+
		    					 "BETWEEN convert(datetime,KF_START_DATE,101) AND convert(datetime,KF_END_DATE,101)) "+
		    					 "THEN (1439) "+
		    					 "end as KF_ACT_DUR "+
		    					 "from KT_DP_EVENTS a, KT_DP_DEFEVENTS z where a.KF_EVENT_ID = z.KF_EVENT_ID and "+
		    					 "KF_DRIVER_EVENT_ID = (select TOP 1 a2.KF_DRIVER_EVENT_ID from KT_DP_EVENTS a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
		    					 "' and (convert(datetime,a2.KF_END_DATE,101) > convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) or " +
		    					 "(convert(datetime,a2.KF_END_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_END_TIME > " + strChartStTm + ")) and " +
		    					 "(convert(datetime,a2.KF_START_DATE,101) < convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) or " +
		    					 " (convert(datetime,a2.KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_START_TIME < " + strChartEdTm + ")) " +
		    					 "order by a2.KF_START_DATE, a2.KF_START_TIME)";
		          // KF_ACT_DUR in the query above is measured against the new chart's start date.
		          // A single-day event gives end time minus start time. A multi-day event that
		          // starts on that date gives 1439 minus its start time, so start 1300 gives 139.
		          // One that ends on that date gives its end time. One that only spans that date
		          // gives 1439. Anything else gives NULL.
		          daCenter = new SqlDataAdapter(strQuery, conn);
		          daCenter.Fill(dsExistingChartOne, "KT_DP_EVENTS");



                // Second chart: the same overlap test, with the first chart's TOP 1 subquery
                // repeated inside to exclude that chart's code, so this yields the next
                // overlapping chart in start order. When no chart overlaps at all, the inner
                // subquery yields NULL, the <> test is never true, and no rows come back.
                strQuery = "select a.KF_CHART_CODE, a.KF_CHART_ST_DT, b.KF_ACT_ST_DT, b.KF_ACT_TYPE, b.KF_ACT_ST_TM, " +
                                          "b.KF_ACT_DUR from KT_CHART_DRIVER_VEHICLE a, KT_CHART_ACTIVITY b where a.KF_CHART_CODE = b.KF_CHART_CODE and " +
                                          "b.KF_SPLIT_FLAG IN (0,2) and b.KF_ACT_TYPE <> "+(int)ActivityType.LAST_ACTIVITY+" and " +
                                          "a.KF_CHART_CODE = (select TOP 1 a2.KF_CHART_CODE from KT_CHART_DRIVER_VEHICLE a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
                                          "' and (convert(datetime,a2.KF_CHART_FN_DT,101) > convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) or " +
                                          "(convert(datetime,a2.KF_CHART_FN_DT,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_CHART_FN_TM > " + strChartStTm + ")) and " +
                                          "(convert(datetime,a2.KF_CHART_ST_DT,101) < convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) or " +
                                          "(convert(datetime,a2.KF_CHART_ST_DT,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_CHART_ST_TM < " + strChartEdTm + ")) " +
                                          "and a2.KF_CHART_CODE <> " +
                                                "(select TOP 1 a2.KF_CHART_CODE from KT_CHART_DRIVER_VEHICLE a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
                                                "' and (convert(datetime,a2.KF_CHART_FN_DT,101) > convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) or " +
                                                "(convert(datetime,a2.KF_CHART_FN_DT,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_CHART_FN_TM > " + strChartStTm + ")) and " +
                                                "(convert(datetime,a2.KF_CHART_ST_DT,101) < convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) or " +
                                                "(convert(datetime,a2.KF_CHART_ST_DT,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_CHART_ST_TM < " + strChartEdTm + ")) " +
                                                "order by a2.KF_CHART_ST_DT, a2.KF_CHART_ST_TM) " +
                                          "order by a2.KF_CHART_ST_DT, a2.KF_CHART_ST_TM)";

                daCenter = new SqlDataAdapter(strQuery, conn);
                // Filled into the second dataset under the same table name used for the first
                // chart, so both datasets share one layout.
                daCenter.Fill(dsExistingChartTwo, "KT_CHART_CENTER");

		          // Second event: the same event query with the first overlapping event excluded
		          // by repeating its TOP 1 subquery, giving the next overlapping event in start
		          // order.
		          strQuery = "select KF_DRIVER_EVENT_ID as KF_CHART_CODE, KF_START_DATE as KF_CHART_ST_DT,"+
		    					 "KF_START_DATE as KF_ACT_ST_DT,case z.kf_event_type when 'working' then 10"+
		    					 " when 'driving' then 20 when 'rest' then 30 when 'sickness' then 40 end "+
		    					 "as KF_ACT_TYPE, KF_START_TIME as KF_ACT_ST_TM, "+
		    					 "case when (convert(datetime,KF_START_DATE,101) = convert(datetime,KF_END_DATE,101)) "+
		    					 "then (KF_END_TIME - KF_START_TIME) "+
		    					 "when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
		    					 "convert(datetime,KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
		    					 "then  (1439 - KF_start_TIME ) "+
		    					 "when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
		    					 "convert(datetime,KF_END_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
		    					 "then  (KF_END_TIME) "+
		    					 "WHEN (convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) <> convert(datetime,KF_START_DATE,101) AND convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) "+
		    					 "BETWEEN convert(datetime,KF_START_DATE,101) AND convert(datetime,KF_END_DATE,101)) "+
		    					 "THEN (1439) "+
		    					 "end as KF_ACT_DUR "+
		    					 "from KT_DP_EVENTS a, KT_DP_DEFEVENTS z where a.KF_EVENT_ID = z.KF_EVENT_ID and "+
		    					 "KF_DRIVER_EVENT_ID =( select TOP 1 a2.KF_DRIVER_EVENT_ID from KT_DP_EVENTS a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
		    					 "' and (convert(datetime,a2.KF_END_DATE,101) > convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) or " +
		    					 "(convert(datetime,a2.KF_END_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_END_TIME > " + strChartStTm + ")) and " +
		    					 "(convert(datetime,a2.KF_START_DATE,101) < convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) or " +
		    					 " (convert(datetime,a2.KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_START_TIME < " + strChartEdTm + ")) " +
		    					 "and KF_DRIVER_EVENT_ID <> (select TOP 1 a2.KF_DRIVER_EVENT_ID from KT_DP_EVENTS a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
		    					 "' and (convert(datetime,a2.KF_END_DATE,101) > convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) or " +
		    					 "(convert(datetime,a2.KF_END_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_END_TIME > " + strChartStTm + ")) and " +
		    					 "(convert(datetime,a2.KF_START_DATE,101) < convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) or " +
		    					 " (convert(datetime,a2.KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and a2.KF_START_TIME < " + strChartEdTm + ")) " +
		    					 "order by a2.KF_START_DATE, a2.KF_START_TIME) " +
		    					 "order by a2.KF_START_DATE, a2.KF_START_TIME)";

		    				daCenter = new SqlDataAdapter(strQuery, conn);
		          daCenter.Fill(dsExistingChartTwo, "KT_DP_EVENTS");


                // All four tables are looked up by name, relying on each Fill having created its
                // table. When none has rows, nothing overlaps the span and the datasets come back
                // with empty tables.
                if (dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows.Count == 0 && dsExistingChartOne.Tables["KT_DP_EVENTS"].Rows.Count == 0 && dsExistingChartTwo.Tables["KT_CHART_CENTER"].Rows.Count == 0 && dsExistingChartTwo.Tables["KT_DP_EVENTS"].Rows.Count == 0) //No Conflict
                {
                    return (int)ExecutionStatus.NO_ERROR;
                }
                else
                {
                    // With no second overlapping chart, the empty slot is filled from the driver's
                    // chart that starts on the new end date after the new end time, the first one
                    // after the new chart on that day.
                    if (dsExistingChartTwo.Tables["KT_CHART_CENTER"].Rows.Count == 0)
                    {
                        if (dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                        {
                            // The first overlapping chart's code is excluded so the follow-up
                            // query cannot return it a second time.
                            string strActivity = dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_CODE"].ToString();
                            strQuery = "select a.KF_CHART_CODE, a.KF_CHART_ST_DT, b.KF_ACT_ST_DT, b.KF_ACT_TYPE, b.KF_ACT_ST_TM, " +
                                     "b.KF_ACT_DUR from KT_CHART_DRIVER_VEHICLE a, KT_CHART_ACTIVITY b where a.KF_CHART_CODE = b.KF_CHART_CODE and " +
                                     "b.KF_SPLIT_FLAG IN (0,2) and b.KF_ACT_TYPE <> "+(int)ActivityType.LAST_ACTIVITY+" and " +
                                     "a.KF_CHART_CODE = (select TOP 1 a2.KF_CHART_CODE from KT_CHART_DRIVER_VEHICLE a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
                                     "' and convert(datetime,a2.KF_CHART_ST_DT,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and " +
                                     "a2.KF_CHART_ST_TM > '" + strChartEdTm + "' and a2.KF_CHART_CODE <> N'" + strActivity + "' " +
                                     "order by a2.KF_CHART_ST_DT, a2.KF_CHART_ST_TM)";
                        
                        }
                        else
                        {
                            // No chart overlapped, so the follow-up chart is searched without an
                            // exclusion.
                            strQuery = "select a.KF_CHART_CODE, a.KF_CHART_ST_DT, b.KF_ACT_ST_DT, b.KF_ACT_TYPE, b.KF_ACT_ST_TM, " +
                                     "b.KF_ACT_DUR from KT_CHART_DRIVER_VEHICLE a, KT_CHART_ACTIVITY b where a.KF_CHART_CODE = b.KF_CHART_CODE and " +
                                     "b.KF_SPLIT_FLAG IN (0,2) and b.KF_ACT_TYPE <> "+(int)ActivityType.LAST_ACTIVITY+" and " +
                                     "a.KF_CHART_CODE = (select TOP 1 a2.KF_CHART_CODE from KT_CHART_DRIVER_VEHICLE a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
                                     "' and convert(datetime,a2.KF_CHART_ST_DT,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and " +
                                     "a2.KF_CHART_ST_TM > '" + strChartEdTm + "' " +
                                     "order by a2.KF_CHART_ST_DT, a2.KF_CHART_ST_TM)";
                        }
                        daCenter = new SqlDataAdapter(strQuery, conn);
                        // The follow-up chart fills whichever slot is still empty: the first
                        // dataset when no chart overlapped, otherwise the second. For example,
                        // with one overlapping chart and a new end time of 1200, a chart starting
                        // at 1300 on the end date lands in the second dataset.
                        if (dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows.Count == 0) //get NEXT for ONE
                        {
                            daCenter.Fill(dsExistingChartOne, "KT_CHART_CENTER");
                        }
                        else //get NEXT for TWO
                        {
                            daCenter.Fill(dsExistingChartTwo, "KT_CHART_CENTER");
                        }
                    }

                    // The same follow-up search is run for events when no second overlapping event
                    // was found.
                    if (dsExistingChartTwo.Tables["KT_DP_EVENTS"].Rows.Count == 0)
                    {
                        

                        if (dsExistingChartOne.Tables["KT_DP_EVENTS"].Rows.Count > 0)
                        {
                            // The excluded id is the event id aliased as KF_CHART_CODE, so it goes
                            // into the <> test unquoted.
                            string strActivity = dsExistingChartOne.Tables["KT_DP_EVENTS"].Rows[0]["KF_CHART_CODE"].ToString();
                            strQuery = "select KF_DRIVER_EVENT_ID as KF_CHART_CODE,KF_START_DATE as KF_CHART_ST_DT,"+
                            			"KF_START_DATE as KF_ACT_ST_DT,case z.kf_event_type when 'working' then 10"+
                            			" when 'driving' then 20 when 'rest' then 30 when 'sickness' then 40 end "+
                            			"as KF_ACT_TYPE, KF_START_TIME as KF_ACT_ST_TM, "+
                            			"case when (convert(datetime,KF_START_DATE,101) = convert(datetime,KF_END_DATE,101)) "+
                            			"then (KF_END_TIME - KF_START_TIME) "+
                            			"when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
                            			"convert(datetime,KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
                            			"then  (1439 - KF_start_TIME ) "+
                            			"when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
                            			"convert(datetime,KF_END_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
                            			"then  (KF_END_TIME) "+
                            			"WHEN (convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) <> convert(datetime,KF_START_DATE,101) AND convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) "+
                            			"BETWEEN convert(datetime,KF_START_DATE,101) AND convert(datetime,KF_END_DATE,101)) "+
                            			"THEN (1439) "+
                            			"end as KF_ACT_DUR "+
                            			"from KT_DP_EVENTS a, kt_dp_defevents z where a.KF_EVENT_ID = z.KF_EVENT_ID and KF_DRIVER_EVENT_ID = (select TOP 1 KF_DRIVER_EVENT_ID from KT_DP_EVENTS a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
                                         "' and convert(datetime,a2.KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and " +
                                         "a2.KF_START_TIME > '" + strChartEdTm + "' and a2.KF_DRIVER_EVENT_ID <> " + strActivity + " " +
                                         "order by a2.KF_START_DATE, a2.KF_START_TIME)";
                        }
                        else
                        {
                            strQuery = "select KF_DRIVER_EVENT_ID as KF_CHART_CODE,KF_START_DATE as KF_CHART_ST_DT,"+
                            			"KF_START_DATE as KF_ACT_ST_DT,case z.kf_event_type when 'working' then 10"+
                            			" when 'driving' then 20 when 'rest' then 30 when 'sickness' then 40 end "+
                            			"as KF_ACT_TYPE, KF_START_TIME as KF_ACT_ST_TM, "+
                            			"case when (convert(datetime,KF_START_DATE,101) = convert(datetime,KF_END_DATE,101)) "+
                            			"then (KF_END_TIME - KF_START_TIME) "+
                            			"when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
                            			"convert(datetime,KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
                            			"then  (1439 - KF_start_TIME ) "+
                            			"when (convert(datetime,KF_START_DATE,101) < convert(datetime,KF_END_DATE,101) and "+
                            			"convert(datetime,KF_END_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101)) "+
                            			"then  (KF_END_TIME) "+
                            			"WHEN (convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) <> convert(datetime,KF_START_DATE,101) AND convert(datetime,'" + DateTime.Parse(strChartStDt).ToString("MM/dd/yyyy") + "',101) "+
                            			"BETWEEN convert(datetime,KF_START_DATE,101) AND convert(datetime,KF_END_DATE,101)) "+
                            			"THEN (1439) "+
                            			"end as KF_ACT_DUR "+
                            			"from KT_DP_EVENTS a, kt_dp_defevents z where a.KF_EVENT_ID = z.KF_EVENT_ID and KF_DRIVER_EVENT_ID = (select TOP 1 KF_DRIVER_EVENT_ID from KT_DP_EVENTS a2 where a2.KF_DRV_CODE = N'" + iDrvCode +
                                         "' and convert(datetime,a2.KF_START_DATE,101) = convert(datetime,'" + DateTime.Parse(strChartEdDt).ToString("MM/dd/yyyy") + "',101) and " +
                                         "a2.KF_START_TIME > '" + strChartEdTm + "' " +
                                         "order by a2.KF_START_DATE, a2.KF_START_TIME)";
                        }
                        daCenter = new SqlDataAdapter(strQuery, conn);
                        // As for charts, the next event goes into the first dataset when none
                        // overlapped, otherwise into the second.
                        if (dsExistingChartOne.Tables["KT_DP_EVENTS"].Rows.Count == 0) //get NEXT for ONE
                        {
                            daCenter.Fill(dsExistingChartOne, "KT_DP_EVENTS");
                        }
                        else //get NEXT for TWO
                        {
                            daCenter.Fill(dsExistingChartTwo, "KT_DP_EVENTS");
                        }
                    }
						  // From here tables are moved and renamed so that each dataset's
						  // KT_CHART_CENTER table holds one item, earliest in the first dataset.
						  // With no chart rows in the first dataset, the event tables replace the
						  // chart tables in both datasets. The lookups write "KT_DP_Events" while
						  // the tables were filled as "KT_DP_EVENTS"; the DataTableCollection
						  // indexer matches names case-insensitively when only one table matches.
						  if (dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows.Count == 0)
						  {
							  dsExistingChartOne.Tables.Remove("KT_CHART_CENTER");
							  dsExistingChartOne.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";

							  dsExistingChartTwo.Tables.Remove("KT_CHART_CENTER");
							  dsExistingChartTwo.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";
						  }
						  else if (dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows.Count > 0)
						  {
							// If the first dataset has a chart but no event, nothing is rearranged
							// and both datasets keep both of their tables.
							if (dsExistingChartOne.Tables["KT_DP_Events"].Rows.Count > 0)
							{
							  // Compares the first rows by start date, then by start time on the
							  // same date; a tie counts as the event being first. A chart on 01/05
							  // at 600 against an event on 01/05 at 800 takes this branch because
							  // 600 < 800.
							  if (Convert.ToDateTime(dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_ST_DT"]) < Convert.ToDateTime(dsExistingChartOne.Tables["KT_DP_Events"].Rows[0]["KF_CHART_ST_DT"])
								  || (Convert.ToDateTime(dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_ST_DT"]) == Convert.ToDateTime(dsExistingChartOne.Tables["KT_DP_Events"].Rows[0]["KF_CHART_ST_DT"])
									  && Convert.ToInt32(dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_TM"]) < Convert.ToInt32(dsExistingChartOne.Tables["KT_DP_Events"].Rows[0]["KF_ACT_ST_TM"])))
							  {
								  // The chart is first and stays in the first dataset. The second
								  // slot goes to whichever starts earlier: the second chart or the
								  // first event.
								  if (dsExistingChartTwo.Tables["KT_CHART_CENTER"].Rows.Count > 0)
								  {
									  // When the second chart starts before the first event, the
									  // empty block leaves the second dataset as it was, still
									  // holding its own event table too.
									  if (Convert.ToDateTime(dsExistingChartTwo.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_ST_DT"]) < Convert.ToDateTime(dsExistingChartOne.Tables["KT_DP_Events"].Rows[0]["KF_CHART_ST_DT"])
										  || (Convert.ToDateTime(dsExistingChartTwo.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_ST_DT"]) == Convert.ToDateTime(dsExistingChartOne.Tables["KT_DP_Events"].Rows[0]["KF_CHART_ST_DT"])
											  && Convert.ToInt32(dsExistingChartTwo.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_TM"]) < Convert.ToInt32(dsExistingChartOne.Tables["KT_DP_Events"].Rows[0]["KF_ACT_ST_TM"])))
									  {

									  }
									  else
									  {
										  dsExistingChartTwo.Tables.Remove("KT_CHART_CENTER");
										  dsExistingChartTwo.Tables.Remove("KT_DP_Events");
										  // A copy is needed because a DataTable can belong to
										  // only one DataSet, and adding the first dataset's own
										  // table would throw. The copy keeps the name
										  // KT_DP_EVENTS, which the next lines rename.
										  DataTable dtTemp = dsExistingChartOne.Tables["KT_DP_Events"].Copy();
										  dsExistingChartTwo.Tables.Add(dtTemp);
										  dsExistingChartTwo.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";
									  }
								  }
								  else
								  {
									  // With no second chart, the first event becomes the second
									  // item.
									  dsExistingChartTwo.Tables.Remove("KT_CHART_CENTER");
									  dsExistingChartTwo.Tables.Remove("KT_DP_Events");
									  DataTable dtTemp = dsExistingChartOne.Tables["KT_DP_Events"].Copy();
									  dsExistingChartTwo.Tables.Add(dtTemp);
									  dsExistingChartTwo.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";
								  }
							  }
							  else
							  {
								  // The event is first or ties. The second slot goes to whichever
								  // starts earlier: the first chart or the second event.
								  if (dsExistingChartTwo.Tables["KT_DP_EVENTS"].Rows.Count > 0)
								  {
									  if (Convert.ToDateTime(dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_ST_DT"]) < Convert.ToDateTime(dsExistingChartTwo.Tables["KT_DP_Events"].Rows[0]["KF_CHART_ST_DT"])
										  || (Convert.ToDateTime(dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_ST_DT"]) == Convert.ToDateTime(dsExistingChartTwo.Tables["KT_DP_Events"].Rows[0]["KF_CHART_ST_DT"])
											  && Convert.ToInt32(dsExistingChartOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_TM"]) < Convert.ToInt32(dsExistingChartTwo.Tables["KT_DP_Events"].Rows[0]["KF_ACT_ST_TM"])))
									  {
										  // The chart comes before the second event, so the chart
										  // is copied into the second dataset and the first
										  // dataset's event table takes over the KT_CHART_CENTER
										  // name. The second dataset's own event table stays
										  // beside the copy.
										  dsExistingChartTwo.Tables.Remove("KT_CHART_CENTER");
										  DataTable dtTemp = dsExistingChartOne.Tables["KT_CHART_CENTER"].Copy();
										  dsExistingChartTwo.Tables.Add(dtTemp);
										  dsExistingChartOne.Tables.Remove("KT_CHART_CENTER");
										  dsExistingChartOne.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";
									  }
									  else
									  {
										  // The second event comes first, so both datasets drop
										  // their chart tables and the two events become the two
										  // items.
										  dsExistingChartTwo.Tables.Remove("KT_CHART_CENTER");
										  dsExistingChartTwo.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";
										  dsExistingChartOne.Tables.Remove("KT_CHART_CENTER");
										  dsExistingChartOne.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";
									  }
								  }
								  else
								  {
									  // With no second event, the first chart is copied into the
									  // second slot and the first event takes the first.
									  dsExistingChartTwo.Tables.Remove("KT_CHART_CENTER");
									  DataTable dtTemp = dsExistingChartOne.Tables["KT_CHART_CENTER"].Copy();
									  dsExistingChartTwo.Tables.Add(dtTemp);
									  dsExistingChartOne.Tables.Remove("KT_CHART_CENTER");
									  dsExistingChartOne.Tables["KT_DP_Events"].TableName = "KT_CHART_CENTER";
								  }
							  }
							}
						  }
                    // This is reached with or without rearranging; the outcome is carried by the
                    // datasets, not by the return value.
                    return (int)ExecutionStatus.NO_ERROR;
                }
            }
			catch (Exception e)
			{
				// Any failure, including date or time parse errors, is logged and mapped to
				// DB_FATAL_ERROR, and the datasets may be left partly filled.
				Logger.GetInstance().Log("Error: " + e.Message, "GetChartConflictDetails", "DBImportWizard.cs");
				return (int)ExecutionStatus.DB_FATAL_ERROR;
			}
        }

    }
}
