/*
 * Builds driver and vehicle list queries for a reporting window and a site or group, runs them,
 * and hands the open SqlDataReader back through a ref parameter. Both methods take a connection
 * from the shared DBConn instance and write the start and end dates into the SQL text as
 * month-day-year literals for convert style 101. They bind the site or group id as @SiteID, append
 * an ORDER BY chosen by a Globals setting, and execute. Each returns 0 on success, the
 * SqlException number on a database error, or 1311 on any other exception. The reader is assigned
 * only when execution succeeds. Neither method closes the reader or the connection, so the caller
 * must read and close the reader.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;



namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        public int GetCDriverList(string startDate,string strEvaluationMonth,string strSiteID, string strType, string strDateFormat,ref SqlDataReader dataReader)
        {
            try
            {
                // Taken from the shared DBConn instance and never disposed here, since the
                // returned reader still needs it after this method ends; ExecuteReader requires it
                // to be open.
                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string CdriverQuery = null;
                string strDriverOrder;
                // These labels are looked up for the current culture, so strDateFormat must be the
                // display text in that same culture or none of the three branches below will
                // match.
                string strActivityDate = ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture);
                string strDateOfChart = ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture);
                string strReadingDate = ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture);

                // Activity-date branch: a UNION of two halves. The first lists drivers with at
                // least one chart whose finish date lies between the start and end dates
                // inclusive, with their latest finish date. The second lists drivers with no such
                // chart who were employed during the window: hired on or before the end and
                // leaving on or after the start. A driver whose leaving date is NULL fails that
                // comparison and is left out.
                if (strDateFormat.Equals(strActivityDate))
                {
                    if (strType == "S")
                    {
                        // The CASE in the second half gives NULL when the latest finish date is
                        // before the start. It gives the latest start date when the latest finish
                        // is after the end and the latest start equals the end. Otherwise it gives
                        // the latest finish date. With no charts at all, the LEFT OUTER JOIN makes
                        // every MAX NULL, both comparisons are unknown, and the else branch yields
                        // NULL. DateTime.Parse uses the current culture and throws on unreadable
                        // input, which lands in the generic catch.
                        CdriverQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(B.kf_chart_FN_dt) kf_act_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO" +
                                       " FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b" +
                                       " WHERE convert(datetime,convert(datetime,b.kf_chart_fn_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101)and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " AND a.KF_DRV_CODE = b.KF_DRV_CODE" +
                                       " AND a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE" +
                                       " union" +
                                       " SELECT a.KF_SUR_NM, a.KF_FOR_NM,(case when(MAX(convert(datetime,b.kf_chart_FN_dt,101)) <  convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) then(NULL) else(case when (MAX(CONVERT(datetime, b.kf_chart_FN_dt, 101)) > convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and MAX(CONVERT(datetime, b.kf_chart_st_dt, 101)) = convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)) THEN (MAX(convert(datetime,b.kf_chart_st_dt,101))) else(" +
                                       "MAX(convert(datetime,b.kf_chart_FN_dt,101))) end)end) as kf_act_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO FROM KT_DRIVER a" +
                                       " LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE" +
                                       " WHERE a.KF_DRV_CODE NOT IN" +
                                       " (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1 WHERE convert(datetime,convert(datetime,b1.kf_chart_fn_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) ) and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                       " and a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                    }
                    else if (strType == "D")
                    {
                        // Same shape as the site query, but the scope comes from
                        // KT_DRIVER_CONFIG_GROUP with KF_GROUP_ID = @SiteID. The INNER JOIN in the
                        // second half means only drivers in that group can appear. GROUP BY
                        // collapses the duplicate rows the joins produce, leaving one row per
                        // driver in each half.
                        CdriverQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(B.kf_chart_FN_dt) kf_act_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO" +
                                       " FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b, KT_DRIVER_CONFIG_GROUP d" +
                                       " WHERE convert(datetime,convert(datetime,b.kf_chart_fn_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101)and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_DRV_CODE = d.KF_DRV_CODE" +
                                       " AND d.KF_GROUP_ID = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE" +
                                       " union" +
                                       " SELECT a.KF_SUR_NM, a.KF_FOR_NM, (case when(MAX(convert(datetime,b.kf_chart_FN_dt,101)) <  convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) then(NULL) else(case when (MAX(CONVERT(datetime, b.kf_chart_FN_dt, 101)) > convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and MAX(CONVERT(datetime, b.kf_chart_st_dt, 101)) = convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)) THEN (MAX(convert(datetime,b.kf_chart_st_dt,101))) else(" +
                                       "MAX(convert(datetime,b.kf_chart_FN_dt,101))) end)end) as kf_act_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO FROM KT_DRIVER a" +
                                       " INNER JOIN KT_DRIVER_CONFIG_GROUP d ON a.KF_DRV_CODE = d.KF_DRV_CODE LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE" +
                                       " WHERE a.KF_DRV_CODE NOT IN" +
                                       " (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1 WHERE convert(datetime,convert(datetime,b1.kf_chart_fn_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) )and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                       " and d.KF_GROUP_ID = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                    }
                }
                // These are separate if statements, not else-if, so if two localized labels were
                // identical the later branch would overwrite the query built by the earlier one.
                if (strDateFormat.Equals(strDateOfChart))
                {
                    if (strType == "S")
                    {
                        // Chart-start-date branch. The second half's CASE is simpler: NULL when
                        // the latest chart start is before the window, otherwise that latest
                        // start. For example, a driver with no chart in the window but one
                        // starting after the end date shows that later start date. A driver whose
                        // last chart started before the window shows NULL.
                        CdriverQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(b.kf_chart_st_dt) kf_chart_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO" +
                                       " FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b" +
                                       " WHERE convert(datetime,convert(datetime,b.kf_chart_st_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101)and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " AND a.KF_DRV_CODE = b.KF_DRV_CODE" +
                                       " AND a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE" +
                                       " union" +
                                       " SELECT a.KF_SUR_NM, a.KF_FOR_NM, (case when(MAX(convert(datetime,b.kf_chart_st_dt,101)) <  convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) then(NULL) else(MAX(convert(datetime,b.kf_chart_st_dt,101))) end) as kf_chart_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO FROM KT_DRIVER a" +
                                       " LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE" +
                                       " WHERE a.KF_DRV_CODE NOT IN" +
                                       " (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1 WHERE convert(datetime,convert(datetime,b1.kf_chart_st_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)) and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                       " and a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                    }
                    else if (strType == "D")
                    {
                        // Group-scoped version of the chart-start query; drivers are matched to
                        // @SiteID through KT_DRIVER_CONFIG_GROUP instead of their own site code.
                        CdriverQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(b.kf_chart_st_dt) kf_chart_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO" +
                                       " FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b, KT_DRIVER_CONFIG_GROUP d" +
                                       " WHERE convert(datetime,convert(datetime,b.kf_chart_st_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101)and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " AND a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_DRV_CODE = d.KF_DRV_CODE" +
                                       " AND d.KF_GROUP_ID = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE" +
                                       " union" +
                                       " SELECT a.KF_SUR_NM, a.KF_FOR_NM, (case when(MAX(convert(datetime,b.kf_chart_st_dt,101)) <  convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) then(NULL) else(MAX(convert(datetime,b.kf_chart_st_dt,101))) end) as kf_chart_st_dt, a.KF_DRV_CODE, a.KF_DRV_ID_NO FROM KT_DRIVER a" +
                                       " INNER JOIN KT_DRIVER_CONFIG_GROUP d ON a.KF_DRV_CODE = d.KF_DRV_CODE LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE" +
                                       " WHERE a.KF_DRV_CODE NOT IN" +
                                       " (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1 WHERE convert(datetime,convert(datetime,b1.kf_chart_st_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)) and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                       " and d.KF_GROUP_ID = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                    }
                }
                // Reading-date branch: charts are joined to KT_CHART_CENTER on KF_CHART_CODE, and
                // kf_chart_read_date decides whether a driver was active. The NOT IN subquery
                // repeats that join so both halves use the same test.
                if (strDateFormat.Equals(strReadingDate))
                {
                    if (strType == "S")
                    {
                        // In the second half, both outer joins are LEFT so a driver with no charts
                        // or no reading record still appears if employed in the window. The CASE
                        // gives NULL when the latest reading date is before the start.
                        CdriverQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(c.kf_chart_read_date) kf_chart_read_date, a.KF_DRV_CODE, a.KF_DRV_ID_NO" +
                                       " FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b, KT_CHART_CENTER c" +
                                       " WHERE convert(datetime,convert(datetime,c.kf_chart_read_date),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101)and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and c.KF_CHART_CODE = b.KF_CHART_CODE AND a.KF_DRV_CODE = b.KF_DRV_CODE" +
                                       " AND a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE" +
                                       " union" +
                                       " SELECT a.KF_SUR_NM, a.KF_FOR_NM, (case when(MAX(convert(datetime,c.kf_chart_read_date,101)) <  convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) then(NULL) else(MAX(convert(datetime,c.kf_chart_read_date,101))) end) as kf_chart_read_date, a.KF_DRV_CODE, a.KF_DRV_ID_NO FROM KT_DRIVER a" +
                                       " LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE LEFT OUTER JOIN KT_CHART_CENTER c on b.KF_CHART_CODE = c.KF_CHART_CODE" +
                                       " WHERE a.KF_DRV_CODE NOT IN" +
                                       " (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1, KT_CHART_CENTER c1 WHERE convert(datetime,convert(datetime,c1.kf_chart_read_date),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) " +
                                       "and c1.KF_CHART_CODE = b1.KF_CHART_CODE ) and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                       " and a.KF_SITE_CODE = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                    }
                    else if (strType == "D")
                    {
                        // Group-scoped reading-date query. KT_DRIVER_CONFIG_GROUP is inner-joined
                        // to restrict the drivers, while charts and readings stay left-joined so
                        // members without readings remain listed with a NULL date.
                        CdriverQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, max(c.kf_chart_read_date) kf_chart_read_date, a.KF_DRV_CODE, a.KF_DRV_ID_NO" +
                                       " FROM KT_DRIVER a, KT_CHART_DRIVER_VEHICLE b, KT_CHART_CENTER c, KT_DRIVER_CONFIG_GROUP d" +
                                       " WHERE convert(datetime,convert(datetime,c.kf_chart_read_date),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101)and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and c.KF_CHART_CODE = b.KF_CHART_CODE AND a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_DRV_CODE = d.KF_DRV_CODE" +
                                       " AND d.KF_GROUP_ID = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE" +
                                       " union" +
                                       " SELECT a.KF_SUR_NM, a.KF_FOR_NM, (case when(MAX(convert(datetime,c.kf_chart_read_date,101)) <  convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) then(NULL) else(MAX(convert(datetime,c.kf_chart_read_date,101))) end) as kf_chart_read_date, a.KF_DRV_CODE, a.KF_DRV_ID_NO FROM KT_DRIVER a" +
                                       " INNER JOIN KT_DRIVER_CONFIG_GROUP d ON a.KF_DRV_CODE = d.KF_DRV_CODE LEFT OUTER JOIN KT_CHART_DRIVER_VEHICLE b ON a.KF_DRV_CODE = b.KF_DRV_CODE LEFT OUTER JOIN KT_CHART_CENTER c on b.KF_CHART_CODE = c.KF_CHART_CODE" +
                                       " WHERE a.KF_DRV_CODE NOT IN" +
                                       " (SELECT b1.KF_DRV_CODE FROM KT_CHART_DRIVER_VEHICLE b1, KT_CHART_CENTER c1 WHERE convert(datetime,convert(datetime,c1.kf_chart_read_date),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                                       ",101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) " +
                                       "and c1.KF_CHART_CODE = b1.KF_CHART_CODE ) and convert(datetime,a.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101)" +
                                       " and convert(datetime,a.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" +
                                       " and d.KF_GROUP_ID = @SiteID" +
                                       " GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO, a.KF_DRV_CODE";
                    }
                }

                // The ORDER BY is appended after the whole UNION, so it sorts the combined result.
                // Any setting text other than the two exact strings adds no ORDER BY, and rows
                // come back in server order.
                strDriverOrder = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (strDriverOrder.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    CdriverQuery += " order by a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO";
                }
                else if (strDriverOrder.Equals("Driver Code,Surname forename Order by reference"))
                {
                    CdriverQuery += " order by a.KF_DRV_ID_NO, a.KF_SUR_NM, a.KF_FOR_NM";
                }
                
                // @SiteID is the only parameter; the dates are already part of the text. A null
                // strSiteID is sent as DBNull, and "= NULL" matches no row, so the result is empty
                // rather than unfiltered.
                SqlCommand sqlComm = sqlConn.CreateCommand();
                sqlComm.CommandText =  CdriverQuery ;
                sqlComm.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);

                sqlComm.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // dataReader is assigned only here, so on any failure the caller's ref value keeps
                // whatever it held before the call.
                dataReader = sqlComm.ExecuteReader();                                              
            }
            catch (SqlException e)
            {
                // Only database errors are logged, and the server's error number is returned so
                // the caller can tell it apart from 0 and from 1311.
                Logger.GetInstance().Log("Query :" + e.Message, "GetCDriverList", "DBReports.cs");
                return e.Number;
            }
            catch (Exception)
            {
                // All other failures map to 1311 without logging: a start or end date
                // DateTime.Parse cannot read, or a command with no query text.
                return 1311;
            }
            return 0;
        }




        /// <summary>
        /// Lists vehicle registrations from the V_DVAP1 view whose activity start date falls in the
        /// window at the given site, one row per latest activity. The HAVING clause keeps a group
        /// only if its date equals the maximum for that KF_VEH_CODE within the window. For example,
        /// a vehicle active on the 3rd, 10th and 20th of the window returns a single row dated the
        /// 20th. The correlated subquery does not filter by site, so the maximum is taken across
        /// all sites. Because VehIdNo and KF_VEH_CODE are grouped too, a vehicle can return more
        /// than one row only if those values differ on its latest date.
        /// </summary>
        public int GetVehicleList( string startDate,string strEvaluationMonth, string strSiteID, ref SqlDataReader dataReader)
        {
            try
            {

                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string sQuery, orderByClause;
                
                sQuery = "SELECT KF_VEH_REG_NO ,KF_ACT_ST_DT" +
                      " FROM V_DVAP1 a" +
                      " WHERE convert(datetime,convert(datetime,KF_ACT_ST_DT ),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "'" +
                      ",101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101) AND KF_SITE_CODE= @SiteID" +
                      "  GROUP BY KF_VEH_REG_NO,KF_ACT_ST_DT,KF_VEH_CODE, VehIdNo HAVING KF_ACT_ST_DT=(SELECT max(KF_ACT_ST_DT) FROM V_DVAP1 b WHERE a.KF_VEH_CODE=b.KF_VEH_CODE and convert(datetime,convert(datetime,KF_ACT_ST_DT ),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") + "',101))" ;

                // Same scheme as the driver list: only the two exact setting strings add an ORDER
                // BY. The code ordering sorts by VehIdNo, which is grouped but not selected.
                orderByClause = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                if (orderByClause.Equals("Registration Mark,Order by Registration Mark"))
                {

                    sQuery += " order by KF_VEH_REG_NO";
                }
                else if (orderByClause.Equals("Vehicle Code, Registration Number Order By Code"))
                {

                    sQuery += " order by VehIdNo, KF_VEH_REG_NO";
                }
                           
                
                
                SqlCommand sqlComm = sqlConn.CreateCommand();
                sqlComm.CommandText = sQuery;
                // As in the driver list, a null site id is bound as DBNull and matches no rows.
                sqlComm.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
                sqlComm.CommandTimeout = Globals.GetInstance().CommandTimeout;
                dataReader = sqlComm.ExecuteReader();                           
                
            }
            catch (SqlException e)
            {
                // Unlike GetCDriverList, SQL errors are not logged here; only the error number
                // reaches the caller.
                return e.Number;
            }
            catch (Exception)
            {

                // Unreadable dates from DateTime.Parse and other non-SQL failures return 1311,
                // with dataReader left unassigned.
                return 1311;

            }
            // Success: dataReader now holds an open reader that the caller must read and close.
            return 0;

        }
    
    }
}
