/*
 * Builds and runs report queries against the company SQL Server database that DBConn supplies.
 * GetCVehicleList picks one of six SQL texts from two inputs: a date-format string, matched
 * against three culture-specific resource values, and a type flag. It then appends an ORDER BY
 * chosen by a global setting and hands back an open reader through its ref parameter.
 * GetDriverDateFormat and GetVehicleDateFormat each fill a caller-supplied DataSet table named
 * KT_PARAM_SETTINGS with parameter name/value rows for the current operator code. Each of the
 * three methods returns 0 on success, the SqlException number on a database error, or 1311 on any
 * other exception, so callers test the integer instead of catching.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        /// <summary>
        /// Returns vehicles of one site or group with their latest qualifying date inside the
        /// period from startDate to strEvaluationMonth. Each date string is parsed with
        /// DateTime.Parse under the current thread culture and re-emitted as MM/dd/yyyy, because
        /// SQL style 101 expects that layout. For example, day 5 of month 11 becomes "11/05/" plus
        /// the four-digit year. On success the reader is left open for the caller to read and
        /// close.
        /// </summary>
        public int GetCVehicleList(string startDate, string strEvaluationMonth, string strSiteID, string strType, string strDateFormat, ref SqlDataReader dataReader)
        {
            // Any failure inside this block ends in a return code. An unparsable date throws
            // FormatException and a null strDateFormat throws NullReferenceException, and both
            // surface as 1311.
            try
            {
                string siteType = null;
                if (strType == "S")
                {
                    siteType = "KF_SITE_CODE";
                }
                if (strType == "V")
                {
                    siteType = "KF_GROUP_ID";
                }

                // The connection comes from the DBConn singleton under these two keys. This method
                // neither opens nor closes it, and the reader returned later depends on it.
                SqlConnection connCommon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                System.Data.DataSet dataSet=new DataSet();
                // 1st Part of the Query
                string activityDateVRTrue = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);
                string dateOfChartVRTrue = ResourceHandler.GetValue("DateOfChartVR.True", Globals.GetInstance().Culture);
                string readingDateVRTrue = ResourceHandler.GetValue("ReadingDateVR.True", Globals.GetInstance().Culture);
                string activityDateOchartDate = null;

                // Activity-date variant, keyed on KF_CHART_FN_DT. The first SELECT lists vehicles
                // whose latest chart finish date (slot '1' or NULL) falls in the period. The
                // UNIONed second SELECT lists vehicles with no such chart that were still in
                // service: disposal on or after the start, or unset, and purchase on or before the
                // end, or unset. Because UNION takes column names from the first SELECT, the date
                // column reaches the reader as KF_ACT_ST_DT.
                if (strDateFormat.Equals(activityDateVRTrue))
                {
                    if (strType == "S")
                    {
                        // Site variant: both halves filter on a.KF_SITE_CODE = @SiteID. In the
                        // second half the CASE gives NULL when the latest finish date is before
                        // the start. It gives the latest start date when the finish is after the
                        // end and the latest start equals the end. Otherwise it gives the latest
                        // finish date.
                        activityDateOchartDate = "select a.KF_VEH_REG_NO, max(B.kf_chart_FN_dt) KF_ACT_ST_DT, a.KF_VEH_ID_NO from KT_VEHICLE a, KT_CHART_DRIVER_VEHICLE b "
                                        + "WHERE convert(datetime,convert(datetime,B.kf_chart_FN_dt),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                         + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)"
                                        + "AND a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " AND a.KF_SITE_CODE = @SiteID"
                                        + " and (b.KF_SLOT ='1' or b.KF_SLOT is NULL)"
                                        + " GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO union"
                                        + " SELECT a.KF_VEH_REG_NO, (case when(MAX(convert(datetime,B.kf_chart_FN_dt,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) then(NULL)  else(case when (MAX(CONVERT(datetime, b.kf_chart_FN_dt, 101)) > convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        +"',101) and MAX(CONVERT(datetime, b.kf_chart_st_dt, 101)) = convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)) THEN (MAX(convert(datetime,b.kf_chart_st_dt,101))) else(MAX(convert(datetime,b.KF_Chart_FN_DT,101))) end) end)as KF_Chart_FN_DT, a.KF_VEH_ID_NO"
                                        + " FROM KT_VEHICLE a LEFT OUTER JOIN"
				                        + "(select x1.KF_CHART_CODE, X1.KF_Chart_FN_DT, x1.KF_VEH_CODE, X1.KF_Chart_st_DT from KT_CHART_DRIVER_VEHICLE x1 where "
                                        + "(x1.KF_SLOT ='1' or x1.KF_SLOT is NULL)) as b ON a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " WHERE (a.KF_VEH_CODE NOT IN (SELECT b1.KF_VEH_CODE FROM KT_CHART_DRIVER_VEHICLE b1"
						                + " WHERE (convert(datetime,convert(datetime,B1.KF_Chart_FN_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
					                    + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
					                    + "',101))"
					                    + " and (b1.KF_SLOT ='1' or b1.KF_SLOT is NULL)and (b1.KF_VEH_CODE is not null)))"
                                        + " and (convert(datetime,a.KF_DISPOSAL_DATE,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101) or a.KF_DISPOSAL_DATE IS NULL)"
                                        + " and (a.KF_SITE_CODE = @SiteID )"
                                        + "and (convert(datetime,a.KF_PURCHASE_DATE,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)or a.KF_PURCHASE_DATE IS NULL)"
                                        +"GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                    }
                    else
                    {
                        // Used for every strType other than "S", including "V". Vehicles are
                        // matched through KT_VEHICLE_CONFIG_GROUP on d.KF_GROUP_ID = @SiteID
                        // instead of the site code. The second half uses an INNER JOIN to the
                        // group table, so only grouped vehicles can appear. GROUP BY collapses a
                        // vehicle that joins several chart rows into one row per registration and
                        // ID pair.
                        activityDateOchartDate = "select a.KF_VEH_REG_NO, max(B.kf_chart_FN_dt) KF_ACT_ST_DT, a.KF_VEH_ID_NO from KT_VEHICLE a, KT_CHART_DRIVER_VEHICLE b, KT_VEHICLE_CONFIG_GROUP d"
                                        + " WHERE convert(datetime,convert(datetime,B.kf_chart_FN_dt),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") 
                                        + "',101) and a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " AND a.KF_VEH_CODE = d.KF_VEH_CODE AND d.KF_GROUP_ID = @SiteID"
                                        +" and (b.KF_SLOT ='1' or b.KF_SLOT is NULL)"
                                        + " GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO union" 
                                        + " SELECT a.KF_VEH_REG_NO,(case when(MAX(convert(datetime,B.kf_chart_FN_dt,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) then(NULL) else(case when (MAX(CONVERT(datetime, b.kf_chart_FN_dt, 101)) > convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101) and MAX(CONVERT(datetime, b.kf_chart_st_dt, 101)) = convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)) THEN (MAX(convert(datetime,b.kf_chart_st_dt,101))) else(MAX(convert(datetime,b.KF_Chart_FN_DT,101))) end) end)as KF_Chart_FN_DT, a.KF_VEH_ID_NO"
                                         + " FROM KT_VEHICLE a INNER JOIN KT_VEHICLE_CONFIG_GROUP d ON a.KF_VEH_CODE = d.KF_VEH_CODE LEFT OUTER JOIN"
                                        + " (select x1.KF_CHART_CODE, X1.KF_Chart_FN_DT, x1.KF_VEH_CODE, X1.KF_Chart_st_DT from KT_CHART_DRIVER_VEHICLE x1 where "
                                        + "(x1.KF_SLOT ='1' or x1.KF_SLOT is NULL)) as b ON a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " WHERE (a.KF_VEH_CODE NOT IN (SELECT b1.KF_VEH_CODE FROM KT_CHART_DRIVER_VEHICLE b1"
                                        + " WHERE (convert(datetime,convert(datetime,B1.KF_Chart_FN_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101))"
                                        + "and (b1.KF_SLOT ='1' or b1.KF_SLOT is NULL) and (b1.KF_VEH_CODE is not null)))"
                                        + " and(convert(datetime,a.KF_DISPOSAL_DATE,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101) or a.KF_DISPOSAL_DATE IS NULL)"
                                        + "and (d.KF_GROUP_ID = @SiteID)"
                                        + "and (convert(datetime,a.KF_PURCHASE_DATE,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101) or a.KF_PURCHASE_DATE IS NULL)"
                                        + " GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";

                    }
                }

                // Chart-date variant, keyed on KF_CHART_ST_DT and joined to KT_CHART_ACTIVITY,
                // with rows of KF_ACT_TYPE 5 left out. These checks are separate ifs, not else-if,
                // so if two resource values were identical the later branch would overwrite the
                // earlier text. Here the second half's CASE only maps a latest start date before
                // the period start to NULL.
                if (strDateFormat.Equals(dateOfChartVRTrue))
                {
                    if (strType == "S")
                    {
                        // Site variant of the chart-date query. The slot filter sits on the
                        // activity table (c.KF_SLOT) rather than on KT_CHART_DRIVER_VEHICLE as in
                        // the activity-date query. The NOT IN subquery excludes vehicles already
                        // returned by the first half, so each vehicle comes from one half only.
                        activityDateOchartDate = "select a.KF_VEH_REG_NO, max(b.KF_CHART_ST_DT) KF_CHART_ST_DT, a.KF_VEH_ID_NO from KT_VEHICLE a, KT_CHART_DRIVER_VEHICLE b, KT_CHART_ACTIVITY c "
                                        + "WHERE convert(datetime,convert(datetime,b.KF_CHART_ST_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)"
                                        + " AND a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " AND b.KF_CHART_CODE=c.KF_CHART_CODE"
                                        + " AND a.KF_SITE_CODE = @SiteID"
                                        + " and c.KF_ACT_TYPE <> 5"
                                        + " and (c.KF_SLOT = '1' or c.KF_SLOT IS NULL)"
                                        + " GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO union"
                                        + " SELECT a.KF_VEH_REG_NO, (case when(MAX(convert(datetime,b.KF_CHART_ST_DT,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) then(NULL) else(MAX(convert(datetime,b.KF_CHART_ST_DT,101))) end) as KF_CHART_ST_DT, a.KF_VEH_ID_NO"
                                        + " FROM KT_VEHICLE a LEFT OUTER JOIN "
				                        + "(select x1.kf_chart_code, x1.KF_CHART_ST_DT, x1.KF_VEH_CODE from KT_CHART_DRIVER_VEHICLE x1, KT_CHART_ACTIVITY y1 where "
				                        + "x1.KF_CHART_CODE=y1.KF_CHART_CODE and y1.KF_ACT_TYPE <> 5"
				                        + " and (y1.KF_SLOT = 1 or y1.KF_SLOT IS NULL)) b ON a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " WHERE a.KF_VEH_CODE NOT IN "
				                        + "(SELECT b1.KF_VEH_CODE FROM KT_CHART_DRIVER_VEHICLE b1, KT_CHART_ACTIVITY c1 WHERE convert(datetime,convert(datetime,b1.KF_CHART_ST_DT),101) between convert(datetime,'" 
				                        + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" 
				                        + " and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") 
				                        + "',101) and b1.KF_CHART_CODE = c1.KF_CHART_CODE and (c1.KF_SLOT = '1' or c1.KF_SLOT IS NULL)"
				                        + " and c1.KF_ACT_TYPE<>5 and b1.KF_VEH_CODE is not null)"
                                        + " and (a.KF_PURCHASE_DATE IS NULL or convert(datetime,a.KF_PURCHASE_DATE,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)) and"
                                        + " (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,a.KF_DISPOSAL_DATE,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) and a.KF_SITE_CODE = @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                    }
                    else
                    {
                        // Group variant of the chart-date query. KT_VEHICLE_CONFIG_GROUP joins in
                        // both halves, and @SiteID is compared with d.KF_GROUP_ID each time.
                        activityDateOchartDate = "select a.KF_VEH_REG_NO, max(b.KF_CHART_ST_DT) KF_CHART_ST_DT, a.KF_VEH_ID_NO from KT_VEHICLE a, KT_CHART_DRIVER_VEHICLE b, KT_CHART_ACTIVITY c, KT_VEHICLE_CONFIG_GROUP d"
                                        + " WHERE convert(datetime,convert(datetime,b.KF_CHART_ST_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101) AND a.KF_VEH_CODE = b.KF_VEH_CODE AND b.KF_CHART_CODE=c.KF_CHART_CODE AND a.KF_VEH_CODE = d.KF_VEH_CODE AND d.KF_GROUP_ID = @SiteID"
                                        + " and c.KF_ACT_TYPE<>5 and (c.KF_SLOT ='1' or c.KF_SLOT IS NULL) GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO union"
                                        + " SELECT a.KF_VEH_REG_NO, (case when(MAX(convert(datetime,b.KF_CHART_ST_DT,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) then(NULL) else(MAX(convert(datetime,b.KF_CHART_ST_DT,101))) end) as KF_CHART_ST_DT, a.KF_VEH_ID_NO"
                                        + " FROM KT_VEHICLE a INNER JOIN KT_VEHICLE_CONFIG_GROUP d ON a.KF_VEH_CODE = d.KF_VEH_CODE LEFT OUTER JOIN " 
				                        + "(select x1.kf_chart_code, x1.KF_CHART_ST_DT, x1.KF_VEH_CODE from KT_CHART_DRIVER_VEHICLE x1, KT_CHART_ACTIVITY y1 where "
				                        + "x1.KF_CHART_CODE=y1.KF_CHART_CODE and y1.KF_ACT_TYPE <> 5"
				                        + " and (y1.KF_SLOT = 1 or y1.KF_SLOT IS NULL)) b ON a.KF_VEH_CODE = b.KF_VEH_CODE" 
                                        + " WHERE a.KF_VEH_CODE NOT IN "
				                        + "(SELECT b1.KF_VEH_CODE FROM KT_CHART_DRIVER_VEHICLE b1, KT_CHART_ACTIVITY c1 WHERE convert(datetime,convert(datetime,b1.KF_CHART_ST_DT),101) between convert(datetime,'" 
				                        + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)"
				                        + " and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") 
				                        + "',101) AND b1.KF_CHART_CODE=c1.KF_CHART_CODE and (c1.KF_SLOT ='1' or c1.KF_SLOT IS NULL)"
				                        + " and c1.KF_ACT_TYPE<>5 and b1.KF_VEH_CODE is not null)"
                                        + " and (a.KF_PURCHASE_DATE IS NULL or convert(datetime,a.KF_PURCHASE_DATE,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)) and (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,a.KF_DISPOSAL_DATE,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) and d.KF_GROUP_ID = @SiteID"
                                        + " GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";

                    }

                }

                // Reading-date variant: the date comes from KT_CHART_CENTER.KF_CHART_READ_DATE,
                // joined through the chart code to both the driver-vehicle and activity tables.
                // The same slot and activity-type filters apply.
                if (strDateFormat.Equals(readingDateVRTrue))
                {
                    if (strType == "S")
                    {
                        // Site variant of the reading-date query. The derived table b in the
                        // second half exposes KF_CHART_READ_DATE, so the CASE there reads
                        // b.KF_CHART_READ_DATE although the first half reads it from alias c.
                        activityDateOchartDate = "select a.KF_VEH_REG_NO, max(c.KF_CHART_READ_DATE) KF_CHART_READ_DATE, a.KF_VEH_ID_NO from KT_VEHICLE a, KT_CHART_DRIVER_VEHICLE b, KT_CHART_CENTER c, KT_CHART_ACTIVITY d"
                                        + " WHERE convert(datetime,convert(datetime,c.KF_CHART_READ_DATE),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)"
                                        + " AND a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " AND b.KF_CHART_CODE = c.KF_CHART_CODE and c.KF_CHART_CODE=d.KF_CHART_CODE"
                                        + " AND a.KF_SITE_CODE = @SiteID"
                                        + " and (d.KF_SLOT = '1' or d.KF_SLOT IS NULL) and d.KF_ACT_TYPE<>5"
                                        + " GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO union"
                                        + " SELECT a.KF_VEH_REG_NO, (case when(MAX(convert(datetime,b.KF_CHART_READ_DATE,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) then(NULL) else(MAX(convert(datetime,b.KF_CHART_READ_DATE,101))) end) as KF_CHART_READ_DATE, a.KF_VEH_ID_NO"
                                        + " FROM KT_VEHICLE a LEFT OUTER JOIN "
				                        +"(select x1.KF_VEH_CODE, y1.KF_CHART_READ_DATE from KT_CHART_DRIVER_VEHICLE x1, KT_CHART_CENTER y1, KT_CHART_ACTIVITY z1 where "
				                        +"x1.KF_CHART_CODE=y1.KF_CHART_CODE and y1.KF_CHART_CODE=z1.KF_CHART_CODE and (z1.KF_SLOT=1 or z1.KF_SLOT IS NULL) and "
				                        +"z1.KF_ACT_TYPE<>5) b ON a.KF_VEH_CODE = b.KF_VEH_CODE"
                                        + " WHERE a.KF_VEH_CODE NOT IN "
				                        +"(SELECT b1.KF_VEH_CODE FROM KT_CHART_DRIVER_VEHICLE b1, KT_CHART_CENTER c1, KT_CHART_ACTIVITY d1 WHERE convert(datetime,convert(datetime,c1.KF_CHART_READ_DATE),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
				                        + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") 
				                        + "',101) AND b1.KF_CHART_CODE = c1.KF_CHART_CODE and c1.KF_CHART_CODE=d1.KF_CHART_CODE and d1.KF_ACT_TYPE <> 5" +
				                        " and b1.KF_VEH_CODE is not null and (d1.KF_SLOT = '1' or d1.KF_SLOT IS NULL))"
                                        + " and (a.KF_PURCHASE_DATE IS NULL or convert(datetime,a.KF_PURCHASE_DATE,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)) and (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,a.KF_DISPOSAL_DATE,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) and a.KF_SITE_CODE = @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                    }
                    else
                    {
                        // Group variant of the reading-date query. The activity table is aliased e
                        // here because d already names KT_VEHICLE_CONFIG_GROUP.
                        activityDateOchartDate = "select a.KF_VEH_REG_NO, max(c.KF_CHART_READ_DATE) KF_CHART_READ_DATE, a.KF_VEH_ID_NO from KT_VEHICLE a, KT_CHART_DRIVER_VEHICLE b, KT_CHART_CENTER c, KT_VEHICLE_CONFIG_GROUP d, KT_CHART_ACTIVITY e"
                                        + " WHERE convert(datetime,convert(datetime,c.KF_CHART_READ_DATE),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101) AND a.KF_VEH_CODE = b.KF_VEH_CODE AND b.KF_CHART_CODE = c.KF_CHART_CODE AND a.KF_VEH_CODE = d.KF_VEH_CODE and c.KF_CHART_CODE = e.KF_CHART_CODE AND d.KF_GROUP_ID = @SiteID"
                                        + " and (e.KF_SLOT = '1' or e.KF_SLOT IS NULL) and e.KF_ACT_TYPE<>5 GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO union"
                                        + " SELECT a.KF_VEH_REG_NO, (case when(MAX(convert(datetime,b.KF_CHART_READ_DATE,101)) <  convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) then(NULL) else(MAX(convert(datetime,b.KF_CHART_READ_DATE,101))) end) as KF_CHART_READ_DATE, a.KF_VEH_ID_NO"
                                        + " FROM KT_VEHICLE a INNER JOIN KT_VEHICLE_CONFIG_GROUP d ON a.KF_VEH_CODE = d.KF_VEH_CODE LEFT OUTER JOIN " 
				                        +"(select x1.KF_VEH_CODE, y1.KF_CHART_READ_DATE from KT_CHART_DRIVER_VEHICLE x1, KT_CHART_CENTER y1, KT_CHART_ACTIVITY z1 where "
				                        +"x1.KF_CHART_CODE=y1.KF_CHART_CODE and y1.KF_CHART_CODE=z1.KF_CHART_CODE and (z1.KF_SLOT=1 or z1.KF_SLOT IS NULL) and "
				                        +"z1.KF_ACT_TYPE<>5) b ON a.KF_VEH_CODE = b.KF_VEH_CODE" 
                                        + " WHERE a.KF_VEH_CODE NOT IN "
				                        +"(SELECT b1.KF_VEH_CODE FROM KT_CHART_DRIVER_VEHICLE b1, KT_CHART_CENTER c1, KT_CHART_ACTIVITY e1 WHERE convert(datetime,convert(datetime,c1.KF_CHART_READ_DATE),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
				                        + "',101) and convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy") 
				                        +"',101) AND b1.KF_CHART_CODE = c1.KF_CHART_CODE and c1.KF_CHART_CODE=e1.KF_CHART_CODE and (e1.KF_SLOT = '1' or e1.KF_SLOT IS NULL) and e1.KF_ACT_TYPE<>5" +
				                        " and b1.KF_VEH_CODE is not null)"
                                        + " and (a.KF_PURCHASE_DATE IS NULL or convert(datetime,a.KF_PURCHASE_DATE,101) <= convert(datetime,'" + DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")
                                        + "',101)) and (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,a.KF_DISPOSAL_DATE,101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy")
                                        + "',101)) and d.KF_GROUP_ID = @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";

                    }
                }

                //2nd PART FOR SORTING CONDITION 
                string vehicleOption = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                // The setting is compared by exact text, so only these two strings add an ORDER
                // BY. Any other value leaves the UNION result without a defined order. A missing
                // setting key throws while reading Settings, which ends in 1311.
                if (vehicleOption.Equals("Registration Mark,Order by Registration Mark"))
                {
                    activityDateOchartDate += " order by a.KF_VEH_REG_NO";
                }

                else if (vehicleOption.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    // Sorts by vehicle ID first, with the registration mark breaking ties between
                    // equal IDs.
                    activityDateOchartDate+= " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
                }
                SqlCommand cmd = connCommon.CreateCommand();
                cmd.CommandText = activityDateOchartDate;
                // @SiteID carries a site code or a group ID, depending on strType. Each query text
                // refers to it more than once, and one parameter serves every occurrence.
                // AddWithValue infers the SQL type from the .NET string.
                cmd.Parameters.AddWithValue("@SiteID", strSiteID);
                // The timeout comes from Globals rather than the SqlCommand default.
                cmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // dataReader is assigned only when ExecuteReader succeeds. On every error path the
                // ref argument keeps the value the caller passed in.
                dataReader = cmd.ExecuteReader();
            }
            catch (SqlException se)
            {
                // Only SQL errors are logged, and only their message. The positive SQL Server
                // error number returned here tells callers the call failed.
                Logger.GetInstance().Log("Query :" + se.Message, "GetCVehicleList", "DBReports.cs");
                return se.Number;
            }
            catch (Exception)
            {
                // Non-SQL exceptions are not logged, and all of them collapse into the same code.
                return 1311;
            }

            return 0;
        }

        /// <summary>
        /// Reads the driver-report date settings whose value is 'True' for the current operator
        /// code, limited to the names ActivityDateDR, DateOfChart and ReadingDate.
        /// SqlDataAdapter.Fill opens a closed connection itself and restores its state afterwards.
        /// Fill also appends to an existing KT_PARAM_SETTINGS table, so reusing one DataSet across
        /// calls adds the rows again when no primary key is defined.
        /// </summary>
        public int GetDriverDateFormat(string strAccountID, ref DataSet dataSet)
        {
            try
            {
                SqlConnection connCommon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT a.KF_PARAM_NAME,a.KF_PARAM_VALUE from KT_PARAM_SETTINGS a,KT_APP_PARAM b where b.KF_PARAM_CAT='Driver Reports' " +
                                    "AND b.KF_PARAM_CODE=a.KF_PARAM_CODE AND a.KF_PARAM_VALUE = 'True' AND (KF_PARAM_NAME = 'ActivityDateDR' OR KF_PARAM_NAME = 'DateOfChart' OR KF_PARAM_NAME = 'ReadingDate') AND a.KF_OPER_CODE = @OperCode";
                SqlCommand cmd = connCommon.CreateCommand();
                SqlDataAdapter adapter = new SqlDataAdapter(strQuery, connCommon);
                // The operator code comes from the static Globals.OperCode, converted to a string
                // for the parameter.
                adapter.SelectCommand.Parameters.AddWithValue("@OperCode", Convert.ToString((object)Globals.OperCode));
                adapter.Fill(dataSet, "KT_PARAM_SETTINGS");
            }
            catch (SqlException se)
            {
                // Unlike GetCVehicleList, SQL errors here are returned without being logged.
                return se.Number;
            }
            catch (Exception)
            {
                return 1311;
            }
            return 0;
        }

        /// <summary>
        /// Same shape as GetDriverDateFormat, but for the vehicle-report category and the names
        /// ActivityDateVR, VehChartDate and VehReadDate. This query has no KF_PARAM_VALUE = 'True'
        /// filter, so every matching row comes back whatever its value. Callers must check
        /// KF_PARAM_VALUE themselves to tell which format is active.
        /// </summary>
        public int GetVehicleDateFormat(string strAccountID, ref DataSet dataSet)
        {
            try
            {
                SqlConnection connCommon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT a.KF_PARAM_NAME,a.KF_PARAM_VALUE from KT_PARAM_SETTINGS a,KT_APP_PARAM b where b.KF_PARAM_CAT='Vehicle Reports' " +
                                    "AND b.KF_PARAM_CODE=a.KF_PARAM_CODE AND (KF_PARAM_NAME = 'ActivityDateVR' OR KF_PARAM_NAME = 'VehChartDate' OR KF_PARAM_NAME = 'VehReadDate') AND a.KF_OPER_CODE = @OperCode";
                SqlCommand cmd = connCommon.CreateCommand();
                SqlDataAdapter adapter = new SqlDataAdapter(strQuery, connCommon);
                adapter.SelectCommand.Parameters.AddWithValue("@OperCode", Convert.ToString((object)Globals.OperCode));
                // Rows land in a table named KT_PARAM_SETTINGS, the same name the driver method
                // uses. Filling one DataSet from both methods therefore merges their rows into a
                // single table.
                adapter.Fill(dataSet, "KT_PARAM_SETTINGS");
            }
            catch (SqlException se)
            {
                return se.Number;
            }
            catch (Exception)
            {
                return 1311;
            }
            return 0;
        }
    }
}
