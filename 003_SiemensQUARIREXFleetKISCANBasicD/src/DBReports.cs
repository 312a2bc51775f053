/*
 * Builds and runs one of three SQL Server queries that list a site's drivers with their latest
 * chart date inside a date range, and returns an open reader over the rows. The caller's date-mode
 * text picks the query: chart finish date, chart start date, or the chart read date held in
 * KT_CHART_CENTER. Each query unions the drivers with a chart date in the range and the other
 * drivers employed at some point in the range, whose date column is NULL or a date outside the
 * range. The rows are then ordered by the configured driver sort setting and the result comes back
 * as a status code.
 */
using System;
using System.Data.SqlClient;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        #region Constructor
        /// <summary>
        /// Holds no state, so each call to GetDriverList builds its own command.
        /// </summary>
        public DBReports()
        { }
        #endregion

        #region Driver Reports
        /// <summary>
        /// This method is used to get driver details as per the specified report criteria.
        /// </summary>
        public int GetDriverList(String startDate, String strEvaluationMonth, string strSiteID, String strDateFormat, ref SqlDataReader dataReader)
        {
            // The method reports outcome through its return value: 0 when the reader was opened,
            // SqlException.Number for database errors, 1311 for any other exception.
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // These three strings are the localized names of the date modes for the current
                // culture, so strDateFormat must match one of them exactly as text.
                string activity_date, chart_date, read_date = "";
                activity_date = ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture);
                chart_date = ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture);
                read_date = ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture);
                string strSql = null;
                // The three checks are independent ifs, so if two resource values were equal the
                // later query would win. If strDateFormat matches none, strSql stays null and the
                // later execution fails, giving an error code instead of 0.
                if (strDateFormat.Equals(activity_date))
                    strSql = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(B.kf_chart_FN_dt) kf_act_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO " +
                                    "FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b WHERE " +
                                    "convert(datetime,convert(datetime,b.kf_chart_fn_dt),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                    "and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) AND a.KF_DRV_CODE = b.KF_DRV_CODE " +
                                    "AND a.KF_SITE_CODE = @SiteID" +
                                    " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE " +
                                    "union " +
                                    "SELECT a.KF_SUR_NM, a.KF_FOR_NM,(" +
                                        "case when" +
                                        "(MAX(convert(datetime,b.kf_chart_FN_dt,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101))" +
                                        " then" +
                                        "(NULL)" +
                                    " else" +
                                    "(" +
                                    "case when (MAX(CONVERT(datetime, b.kf_chart_FN_dt, 101)) > convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) and MAX(CONVERT(datetime, b.kf_chart_st_dt, 101)) = convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)) THEN (MAX(convert(datetime,b.kf_chart_st_dt,101))) else(MAX(convert(datetime,b.kf_chart_FN_dt,101))) end" +
                                    ")" +
                                "end) as kf_act_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO " +
                                "FROM KT_DRIVER a LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE " +
                                "WHERE a.KF_DRV_CODE NOT IN (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1 WHERE " +
                                "convert(datetime,convert(datetime,b1.kf_chart_fn_dt),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) ) " +
                                "and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) " +
                                "and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) " +
                                "and a.KF_SITE_CODE = @SiteID" +
                                " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                // The first half lists drivers with a chart start date in the range and their
                // latest start date. The second half lists drivers with no start date in the range
                // who were hired on or before the range end and leave on or after its start. Their
                // date is NULL when their latest start precedes the range, and otherwise their
                // latest start, which then lies after the end.
                if (strDateFormat.Equals(chart_date))
                    strSql = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(b.kf_chart_st_dt) kf_chart_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO " +
                                      "FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b WHERE " +
                                      "convert(datetime,convert(datetime,b.kf_chart_st_dt),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                      "and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) AND a.KF_DRV_CODE = b.KF_DRV_CODE " +
                                      "AND a.KF_SITE_CODE = @SiteID" +
                                      " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE " +
                                      "union " +
                                      "SELECT a.KF_SUR_NM, a.KF_FOR_NM, (" +
                                          "case when" +
                                          "(MAX(convert(datetime,b.kf_chart_st_dt,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101))" +
                                          " then" +
                                          "(NULL)" +
                                      " else" +
                                      "(MAX(convert(datetime,b.kf_chart_st_dt,101))) " +
                                      "end) as kf_chart_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO " +
                                  "FROM KT_DRIVER a LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE " +
                                  "WHERE a.KF_DRV_CODE NOT IN (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1 WHERE " +
                                  "convert(datetime,convert(datetime,b1.kf_chart_st_dt),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)) " +
                                  "and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) " +
                                  "and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) " +
                                  "and a.KF_SITE_CODE = @SiteID" +
                                  " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                // Read-date mode reaches KT_CHART_CENTER through KF_CHART_CODE on the
                // driver-vehicle chart rows. Drivers without chart rows still appear in the second
                // half because of the two left joins, and MAX over their NULL dates yields NULL.
                if (strDateFormat.Equals(read_date))
                    strSql = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(c.kf_chart_read_date) kf_chart_read_date, a.KF_DRV_CODE, a.KF_DRV_ID_NO " +
                                       "FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b, KT_CHART_CENTER c WHERE " +
                                       "convert(datetime,convert(datetime,c.kf_chart_read_date),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                       "and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) and c.KF_CHART_CODE = b.KF_CHART_CODE AND a.KF_DRV_CODE = b.KF_DRV_CODE " +
                                       "AND a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE " +
                                       "union " +
                                       "SELECT a.KF_SUR_NM, a.KF_FOR_NM, (" +
                                           "case when" +
                                           "(MAX(convert(datetime,c.kf_chart_read_date,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101))" +
                                           " then" +
                                           "(NULL)" +
                                       " else" +
                                       "(MAX(convert(datetime,c.kf_chart_read_date,101))) " +
                                       "end) as kf_chart_read_date, a.KF_DRV_CODE, a.KF_DRV_ID_NO " +

                                       "FROM KT_DRIVER a LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE " +
                                       "LEFT OUTER JOIN KT_CHART_CENTER c on b.KF_CHART_CODE = c.KF_CHART_CODE " +
                                       "WHERE a.KF_DRV_CODE NOT IN (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1, KT_CHART_CENTER c1 WHERE " +
                                       "convert(datetime,convert(datetime,c1.kf_chart_read_date),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and c1.KF_CHART_CODE = b1.KF_CHART_CODE ) " +
                                       "and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) " +
                                       "and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) " +
                                       "and a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                //Show Drivers by Surname forename
                string sortOrder;
                // The ORDER BY is appended after the whole UNION, so it sorts the combined rows by
                // the column names of the first select. A setting value matching neither text adds
                // no ORDER BY, and SQL Server then gives no particular row order.
                sortOrder = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (sortOrder.Equals("Name,Driver Code  Order By Surname, Forname"))
                    strSql += " order by KF_SUR_NM, KF_FOR_NM, KF_DRV_ID_NO";
                else if (sortOrder.Equals("Driver Code,Surname forename Order by reference"))
                    strSql += " order by KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM";
                // Both range bounds were put into the text by DateTime.Parse under the current
                // culture, then formatted as MM/dd/yyyy to match SQL style 101. Only the site is
                // bound as a parameter, once, though it appears in both halves of the union.
                SqlCommand dataCmd = conn.CreateCommand();
                dataCmd.CommandText = strSql;
                // A null site becomes DBNull, and "KF_SITE_CODE = NULL" is never true in SQL, so
                // both halves return no rows rather than every site's drivers.
                dataCmd.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
                // The timeout comes from the shared Globals settings rather than the SqlCommand
                // default.
                dataCmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // The reader is handed back still open through the ref parameter, so the caller
                // must read it while its connection is open. On any exception this assignment is
                // skipped and dataReader keeps whatever value the caller passed in.
                dataReader = dataCmd.ExecuteReader();
            }
            catch (SqlException sqlex)
            {
                // Returning the server error number lets the caller tell database failures apart
                // from the fixed code below.
                return sqlex.Number;
            }
            catch (Exception exp)
            {
                // Non-SQL failures land here, such as an unparsable startDate or
                // strEvaluationMonth from DateTime.Parse, or a missing DriverReferenceName
                // setting. The exception itself is not passed on.
                return 1311;
            }
            // Zero is reached only after ExecuteReader succeeded, so callers should touch
            // dataReader only when this value is returned.
            return 0;
        }
        #endregion
    }
}
