/*
 * Shifts every event row of a chart dataset forward or backward by a number of minutes, carrying
 * minute-of-day values across midnight into the date, then checks whether the shifted chart
 * collides with the same driver's other events. A SQL query run inside the caller's transaction is
 * tried first, and only if it finds nothing is CheckEventOverlapWithOtherCharts consulted. The
 * result is an ErrorCodes value cast to int. The rows of dsChart are rewritten in place before
 * either check, so the caller sees the shifted values even when ChartOverlap is returned.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
        #region Private Methods

        #region ShiftEvent
        /// <summary>
        /// Function to shift an event
        /// </summary>
        private int ShiftEvent(int iChartCode, int iShiftDuration, string strShftDirection, string strChartType, ref DataSet dsChart, ref SqlTransaction m_transSQL)
        {
            // Any exception not caught inside (a missing table or column, a failed conversion, a
            // SQL error) is logged and turned into UnknownError, and rows already shifted stay
            // shifted.
            try
            {
                bool blnIsShiftPossible = false;
                // Filled by reference from CheckEventOverlapWithOtherCharts; a nonzero value makes
                // the method return ChartOverlap.
                int iShiftVal = 0;

                // The direction text is compared with the resource string for the current culture,
                // so any other text keeps the sign as passed. A negative duration with "Earlier"
                // is not negated again and still moves the event earlier.
                if (strShftDirection.Equals(ResourceHandler.GetValue("ChartConflict.Earlier", Globals.GetInstance().Culture)) && iShiftDuration > 0)
                {
                    iShiftDuration = -iShiftDuration;
                }

                Logger.GetInstance().Log("Calculating shift durations", "ShiftEvent", "DBImportWizard.cs");

                // Times are minutes since midnight, valid from 0 to 1439, each paired with the
                // date it falls on.
                int iActStTime = 0;
                DateTime dtActStDate = new DateTime();
                int iActFnTime = 0;
                DateTime dtActFnDate = new DateTime();
                // Every row is moved by the same amount and written back into dsChart before any
                // overlap check runs.
                for (int i = 0; i < dsChart.Tables["KT_DP_EVENTS"].Rows.Count; i++)
                {
                    iActStTime = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_ST_TM"]);
                    dtActStDate = Convert.ToDateTime(dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_ST_DT"]);
                    iActFnTime = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_FN_TM"]);
                    dtActFnDate = Convert.ToDateTime(dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_FN_DT"]);

                    iActStTime = iActStTime + iShiftDuration;
                    iActFnTime = iActFnTime + iShiftDuration;

                    // When the start crosses midnight, start and finish both move by a whole day
                    // so the event keeps its length. For example, start 10 and finish 40 shifted
                    // by -20 gives -10 and 20, which becomes 1430 and 1460 on the previous day.
                    // The finish check below then brings the finish back to 20 on its original
                    // date.
                    if (iActStTime < 0)
                    {
                        iActStTime = 1440 + iActStTime;
                        dtActStDate = dtActStDate.Subtract(new TimeSpan(1, 0, 0, 0));
                        iActFnTime = 1440 + iActFnTime;
                        dtActFnDate = dtActFnDate.Subtract(new TimeSpan(1, 0, 0, 0));
                    }
                    else if (iActStTime > 1439)
                    {
                        iActStTime = iActStTime - 1440;
                        dtActStDate = dtActStDate.AddDays(1);
                        iActFnTime = iActFnTime - 1440;
                        dtActFnDate = dtActFnDate.AddDays(1);
                    }
                    // Handles a finish that crosses midnight on its own. For example, start 1400
                    // and finish 1430 shifted by +20 gives 1420 on the same date and 1450, which
                    // becomes 10 on the next day.
                    if (iActFnTime > 1439)
                    {
                        iActFnTime = iActFnTime - 1440;
                        dtActFnDate = dtActFnDate.AddDays(1);
                    }
                    else if (iActFnTime < 0)
                    {
                        iActFnTime = 1440 + iActFnTime;
                        dtActFnDate = dtActFnDate.Subtract(new TimeSpan(1, 0, 0, 0));
                    }

                    // Writes the wrapped values back over the originals in the caller's dataset.
                    dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_ST_TM"] = iActStTime;
                    dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_ST_DT"] = dtActStDate;
                    dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_FN_TM"] = iActFnTime;
                    dsChart.Tables["KT_DP_EVENTS"].Rows[i]["KF_CHART_FN_DT"] = dtActFnDate;
                }

                Logger.GetInstance().Log("All ok, return dataset filled with calculated durations", "ShiftEvent", "DBImportWizard.cs");

                // Check the shifted event for overlapping with other events
                DataSet dsEvents = new DataSet();
                // After the loop, dtActStDate, dtActFnDate, iActStTime and iActFnTime hold the
                // values of the last row only, and the overlap query below is built from those.
                string strStDate = CommonFunctions.StringToDate(dtActStDate.ToShortDateString()).ToString("MM/dd/yyyy");
                // The MM/dd/yyyy text is compared through convert(datetime, ..., 101) in the
                // query, the same style used for the table's date columns.
                string strFnDate = CommonFunctions.StringToDate(dtActFnDate.ToShortDateString()).ToString("MM/dd/yyyy");
                // Picks the first other driver event, by start date and time, that ends on or
                // after the shifted start and begins on or before the shifted finish.
                // KF_ACT_DUR is clipped to the part that falls on that date.
                string strGetAllDriverEvnts = "select KF_DRIVER_EVENT_ID as KF_CHART_CODE, KF_START_DATE as KF_CHART_ST_DT,"
                            + "KF_START_DATE as KF_ACT_ST_DT,"
                            //act_type will be 10 for Dr/working and 20 for drving
                            + "case z.kf_event_type when 'working' then 10 when 'driving' then 20 when 'rest' then 30 when 'sickness' then 40 end "
                            + "as KF_ACT_TYPE, "
                            + "KF_START_TIME as KF_ACT_ST_TM, "
                            + "case when (convert(datetime,KF_START_DATE,101) "
                            + "= convert(datetime,KF_END_DATE,101)) "
                            + " then (KF_END_TIME - KF_START_TIME)"
                            //for those events which strt n the current process date & ends next day
                            + " when (convert(datetime,KF_START_DATE,101)"
                            + " < convert(datetime,KF_END_DATE,101)"
                            + " and convert(datetime,KF_START_DATE,101) ="
                            + " convert(datetime,'" + strStDate + "',101))"
                            + " then  (1439 - KF_start_TIME )"
                            //for those events which strt back day and ends at curr process date
                            + " when (convert(datetime,KF_START_DATE,101)"
                            + " < convert(datetime,KF_END_DATE,101)"
                            + " and convert(datetime,KF_END_DATE,101) ="
                            + " convert(datetime,'" + strStDate + "',101))"
                            + " then (KF_END_TIME)"
                            //for those events which continue into the next day
                            + " WHEN (convert(datetime,'" + strStDate + "',101)"
                            + " <> convert(datetime,KF_START_DATE,101) AND"
                            + " convert(datetime,'" + strStDate + "',101)"
                            + " <> convert(datetime,KF_START_DATE,101) AND"
                            + " convert(datetime,'" + strStDate + "',101)"
                            + " BETWEEN convert(datetime,KF_START_DATE,101)"
                            + " AND convert(datetime,KF_END_DATE,101))"
                            + " THEN (1439) end as KF_ACT_DUR from KT_DP_EVENTS a, KT_DP_DEFEVENTS z"
                            + " where a.KF_EVENT_ID = z.KF_EVENT_ID and KF_DRIVER_EVENT_ID = "
                            + "(select TOP 1 a2.KF_DRIVER_EVENT_ID from KT_DP_EVENTS a2"
                            + " where a2.KF_DRV_CODE = @DrvCode"
                            + " and(convert(datetime,a2.KF_END_DATE,101) "
                            + "> convert(datetime,'" + strStDate + "',101) "
                            + "or (convert(datetime,a2.KF_END_DATE,101) "
                            + "= convert(datetime,'" + strStDate + "',101) "
                            + "and a2.KF_END_TIME >= " + iActStTime + ")) "
                            + "and (convert(datetime,a2.KF_START_DATE,101) "
                            + "< convert(datetime,'" + strFnDate + "',101) "
                            + "or  (convert(datetime,a2.KF_START_DATE,101) "
                            + "= convert(datetime,'" + strFnDate + "',101) "
                            + "and a2.KF_START_TIME <= " + iActFnTime + ")) "
                            + "and KF_DRIVER_EVENT_ID <> " + iChartCode
                            + " order by a2.KF_START_DATE, a2.KF_START_TIME)";

                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlCommand sqlCmd = new SqlCommand(strGetAllDriverEvnts, sqlConn);
                // The driver code comes from the first row. If the table is empty, this throws and
                // the outer catch returns UnknownError.
                sqlCmd.Parameters.AddWithValue("@DrvCode", dsChart.Tables["KT_DP_EVENTS"].Rows[0]["KF_DRV_CODE"].ToString());
                // The command joins the caller's transaction and runs on that transaction's
                // connection, as SqlClient requires, so it also reads rows written earlier in the
                // same transaction.
                sqlCmd.Transaction = m_transSQL;
                sqlCmd.Connection = m_transSQL.Connection;
                SqlDataAdapter sqlDA = new SqlDataAdapter(sqlCmd);
                sqlDA.Fill(dsEvents, "KT_DP_EVENTS");

                // Any returned row means another event of this driver lies within the shifted
                // span, so the checker is skipped and the result is ChartOverlap.
                if (dsEvents.Tables["KT_DP_EVENTS"].Rows.Count > 0)
                {
                    blnIsShiftPossible = false;
                }
                else
                {
                    string strWholeConnectionString = Globals.GetInstance().WholeConnectionstring;

                    string strMatching = "True";
                    // The DCMaxShiftVal setting must parse as an int; otherwise the outer catch
                    // returns UnknownError.
                    int iMaxShift = Convert.ToInt32(Globals.GetInstance().Settings["DCMaxShiftVal"]);
                    // The checker receives the first row's shifted values, while the SQL query
                    // above was built from the last row's values.
                    DateTime dtSt = Convert.ToDateTime(dsChart.Tables["KT_DP_EVENTS"].Rows[0]["KF_CHART_ST_DT"]);
                    int iStTm = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[0]["KF_CHART_ST_TM"].ToString());
                    DateTime dtFn = Convert.ToDateTime(dsChart.Tables["KT_DP_EVENTS"].Rows[0]["KF_CHART_FN_DT"]);
                    int iFnTm = Convert.ToInt32(dsChart.Tables["KT_DP_EVENTS"].Rows[0]["KF_CHART_FN_TM"].ToString());

                    Logger.GetInstance().Log("Calling the overlap checking dll", "ShiftChart", "DBImportWizard");
                    try
                    {

                        // The checker returns whether the shift is possible and reports a shift
                        // value through iShiftVal; matching is always passed as true.
                        blnIsShiftPossible =
                            CheckEventOverlapWithOtherCharts(
                                                                iChartCode,
                                                                dsChart.Tables["KT_DP_EVENTS"].Rows[0]["KF_DRV_CODE"].ToString(),
                                                                dtSt,
                                                                iStTm,
                                                                dtFn,
                                                                iFnTm,
                                                                m_transSQL,
                                                                Convert.ToBoolean(strMatching),
                                                                iMaxShift,
                                                        ref     iShiftVal
                                                            );

                        Logger.GetInstance().Log("The overlap checking dll was called successfully and blnIsShiftPossible = "
                                                    + blnIsShiftPossible.ToString()
                                                    + "and shift val =" + iShiftVal.ToString(), "ShiftChart", "DBImportWizard");
                    }
                    catch (Exception ex)
                    {
                        Logger.GetInstance().Log("The overlap checking dll could not be called because " + ex.Message, "ShiftChart", "DBImportWizard");
                        // A failure inside the checker is reported as ChartOverlap rather than
                        // UnknownError, so callers cannot tell it from a real collision.
                        return (int)ErrorCodes.ChartOverlap;
                    }
                }

                if (!blnIsShiftPossible)
                {
                    Logger.GetInstance().Log("The overlap checking dll was called and shift was not possible", "ShiftChart", "DBImportWizard");
                    return (int)ErrorCodes.ChartOverlap;
                }
                // A nonzero iShiftVal is rejected even when the checker reports the shift as
                // possible.
                if (blnIsShiftPossible && iShiftVal != 0)
                {
                    Logger.GetInstance().Log("The overlap checking dll was called and shift was not possible", "ShiftChart", "DBImportWizard");
                    return (int)ErrorCodes.ChartOverlap;
                }
                // Reached only when the query found no event, the checker returned true and
                // iShiftVal stayed 0.
                return (int)ErrorCodes.Success;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "ShiftChart", "DBImportWizard");
                return (int)ErrorCodes.UnknownError;
            }
        }
        #endregion


        #endregion
    }
}
