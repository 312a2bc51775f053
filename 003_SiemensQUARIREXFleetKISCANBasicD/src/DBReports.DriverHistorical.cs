/*
 * Builds and runs SQL Server report queries over driver chart history, as one part of the
 * DBReports class. One method hands back an open SqlDataReader of drivers whose latest chart
 * record falls in a date range, filtered by a site code or a group ID. The other fills a DataSet
 * table with per-driver activity totals as hours and minutes, then writes a short day label into
 * each row. Both pick the date column by matching culture-specific resource text and add an ORDER
 * BY chosen by the "DriverReferenceName" setting. Both return 0 on success and log any caught
 * exception and return -1.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
// Import the common library
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer {
    public partial class DBReports {
        public int GetCDriverListHistorical(string startDate, string endDate, string strSiteID, string strType, string strDateFormat, ref SqlDataReader dataReader){
			try
			{
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // strQuery stays null when strType is neither "S" nor "D", or when strDateFormat
                // matches none of the three resource texts. In that case the command either has no
                // text or holds only an ORDER BY clause, execution throws, and the method returns
                // -1.
                string strQuery = null;
                SqlCommand comm;

                if (strType == "S")
                {
                    // strDateFormat must equal the resource text for the current Globals culture,
                    // not a fixed key. The three checks are separate ifs, so if two resource
                    // values were equal, the later block would overwrite strQuery.
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                    {
                        // convert(char(10), x, 101) turns the stored value into month/day/year
                        // text and drops the time. The BETWEEN is therefore inclusive by whole
                        // day: a record at 23:59 on the end day still qualifies. DateTime.Parse
                        // reads startDate and endDate in the current culture, and an unparsable
                        // string throws FormatException, which ends in -1. GROUP BY over the
                        // selected columns plus KF_DRV_ID_NO collapses a driver's several history
                        // rows that share the same maximum date into one row.
                        strQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, b.kf_act_st_dt, a.KF_DRV_CODE " + "FROM KT_DRIVER a ,KT_CHART_HISTORY b " + "WHERE " + "b.KF_ACT_ST_DT=(SELECT max(b1.KF_ACT_ST_DT) FROM KT_CHART_HISTORY b1 WHERE a.KF_DRV_CODE=b1.KF_DRV_CODE and convert(datetime,convert(char(10),b1.KF_ACT_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_DRV_CODE = b.KF_DRV_CODE " + "AND a.KF_SITE_CODE= @SiteID " + "GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, b.KF_ACT_ST_DT, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                    }
                    if (strDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                    {
                        // Same shape as the activity-date query, but it keys on the chart start
                        // date.
                        strQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_ST_DT, a.KF_DRV_CODE " + "FROM KT_DRIVER a ,KT_CHART_HISTORY b " + "WHERE " + "b.KF_CHART_ST_DT=(SELECT max(b1.KF_CHART_ST_DT) FROM KT_CHART_HISTORY b1 WHERE b1.KF_DRV_CODE=a.KF_DRV_CODE and convert(datetime,convert(char(10),b1.KF_CHART_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_DRV_CODE = b.KF_DRV_CODE " + "AND a.KF_SITE_CODE= @SiteID " + "GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_ST_DT, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                    }
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                    {
                        // Same shape again, keyed on the chart reading date.
                        strQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_READ_DATE, a.KF_DRV_CODE " + "FROM KT_DRIVER a ,KT_CHART_HISTORY b " + "WHERE " + " b.KF_CHART_READ_DATE=(SELECT max(b1.KF_CHART_READ_DATE) FROM KT_CHART_HISTORY b1 WHERE a.KF_DRV_CODE=b1.KF_DRV_CODE and convert(datetime,convert(char(10),b1.KF_CHART_READ_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_DRV_CODE = b.KF_DRV_CODE " + "AND a.KF_SITE_CODE= @SiteID " + "GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_READ_DATE, a.KF_DRV_CODE, a.KF_DRV_ID_NO";                        
                    }
                }
                else if (strType == "D")
                {
                    // Group variant: the extra join on KT_DRIVER_CONFIG_GROUP filters drivers by
                    // group membership, and GROUP BY folds duplicate rows from that join.
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                    {
                        strQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, b.kf_act_st_dt, a.KF_DRV_CODE " + "FROM KT_DRIVER a ,KT_CHART_HISTORY b, KT_DRIVER_CONFIG_GROUP c " + "WHERE " + "b.KF_ACT_ST_DT=(SELECT max(b1.KF_ACT_ST_DT) FROM KT_CHART_HISTORY b1 WHERE a.KF_DRV_CODE=b1.KF_DRV_CODE and convert(datetime,convert(char(10),b1.KF_ACT_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_DRV_CODE = b.KF_DRV_CODE " + "AND a.KF_DRV_CODE = c.KF_DRV_CODE " + "AND c.KF_GROUP_ID= @SiteID" + " " + "GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, b.KF_ACT_ST_DT, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                    }
                    if (strDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                    {
                        strQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_ST_DT, a.KF_DRV_CODE "+"FROM KT_DRIVER a ,KT_CHART_HISTORY b, KT_DRIVER_CONFIG_GROUP c "+"WHERE "+"b.KF_CHART_ST_DT=(SELECT max(b1.KF_CHART_ST_DT) FROM KT_CHART_HISTORY b1 WHERE a.KF_DRV_CODE=b1.KF_DRV_CODE and convert(datetime,convert(char(10),b1.KF_CHART_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_DRV_CODE = b.KF_DRV_CODE "+"AND a.KF_DRV_CODE = c.KF_DRV_CODE "+"AND c.KF_GROUP_ID= @SiteID" + " " + "GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_ST_DT, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                    }
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                    {
                        strQuery = "SELECT a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_READ_DATE, a.KF_DRV_CODE "+"FROM KT_DRIVER a ,KT_CHART_HISTORY b, KT_DRIVER_CONFIG_GROUP c "+"WHERE "+"b.KF_CHART_READ_DATE=(SELECT max(b1.KF_CHART_READ_DATE) FROM KT_CHART_HISTORY b1 WHERE a.KF_DRV_CODE=b1.KF_DRV_CODE and convert(datetime,convert(char(10),b1.KF_CHART_READ_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_DRV_CODE = b.KF_DRV_CODE "+"AND a.KF_DRV_CODE = c.KF_DRV_CODE "+"AND c.KF_GROUP_ID= @SiteID" + " " + "GROUP BY a.KF_SUR_NM, a.KF_FOR_NM, b.KF_CHART_READ_DATE, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                    }
                }                
                
                // If the setting is missing, ToString throws NullReferenceException, which is
                // caught and gives -1.
                string strReference = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                // The match is exact, including the double space. Any other setting value leaves
                // the rows in whatever order the server returns.
                if (strReference.Equals("Name,Driver Code  Order By Surname, Forname"))
                    strQuery = strQuery + " order by a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_ID_NO";

                else if (strReference.Equals("Driver Code,Surname forename Order by reference"))
                    strQuery = strQuery + " order by a.KF_DRV_ID_NO,a.KF_SUR_NM, a.KF_FOR_NM";

                comm = conn.CreateCommand();
                comm.CommandTimeout = Globals.GetInstance().CommandTimeout;
                comm.CommandText = strQuery;
                // A null strSiteID is sent as DBNull. Under SQL Server's default ANSI_NULLS
                // behaviour, "= NULL" matches nothing, so the reader is empty.
                comm.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);

                dataReader = comm.ExecuteReader();
                				
			}
			catch (SqlException sqlex)
			{
				// SqlException is handled the same way as the general catch: log the message under
				// a fixed file label and return -1.
				Logger.GetInstance().Log("Error : " + sqlex.Message, "GetCDriverListHistorical", "DBReports.cs");
				return -1;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "GetCDriverListHistorical", "DBReports.cs");
				return -1;
			}
			return 0;        
        }
        
        /// <summary>
        /// The activity-date query returns one row per history record. The chart-date and
        /// reading-date queries return one row per chart, with totals summed across every history
        /// row sharing that KF_CHART_CODE. Rows land in the "KT_DRIVER_OVERVIEW" table of
        /// dsDrvActP, after which a loop fills each row's KF_DATE label. strDrvCode is a
        /// comma-separated code list, optionally single-quoted, that becomes numbered parameters.
        /// </summary>
        public int GetDriverActHistorical(string startDate, string endDate, string strDateFormat, string strDrvCode, ref DataSet dsDrvActP)
        {
            try
            {
                string strFac = "0";

                // If Settings["Distance"] is missing, Convert.ToString gives an empty string, so
                // it falls to the 0.621 factor like any non-"Km" value.
                string type = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (type == "Km")
                {
                    strFac = "1";
                }
                else
                {
                    // The factor multiplies KF_DST_SPLIT in SQL: a split of 100 becomes DrvDst
                    // 62.1 here and stays 100 with "Km".
                    strFac = "0.621";
                }

                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;

                SqlCommand comm = conn.CreateCommand();
                // The parameters must be added to this same command object, because the returned
                // names such as "@DrvCode0,@DrvCode1" are pasted into the IN list and must resolve
                // against it.
                string strDrvParams = AddDriverCodeParameters(comm, strDrvCode);

                string strReference = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                {
                    // KF_ACT_ST_DT is aliased to KF_CHART_ST_DT because the formatting loop below
                    // reads that column name in every branch. Totals are split with /60 and %60:
                    // with integer columns, a shift of 250+30+10+45 = 335 gives 5 and 35, each
                    // passed through dbo.TwoDigitNumber and joined with ':'. TotShift and DAP
                    // treat NULL parts as 0, while TotDrv, TotAct, TotPass and TotRest are NULL
                    // when their column is NULL. DAP leaves out resting time. The factor string
                    // has commas turned into dots so a comma decimal would still multiply.
                    strQuery = "select a.KF_ACT_ST_DT AS KF_CHART_ST_DT" + ", b.KF_DRV_ID_NO AS DrvIdNo, b.KF_SUR_NM, b.KF_FOR_NM" + ", a.KF_CHART_ST_TM AS ChartStTm" + ", a.KF_CHART_FN_TM AS ChartFnTm" + ", CAST(dbo.TwoDigitNumber((isnull(a.KF_TOT_DRIVING,0)+isnull(a.KF_TOT_ACTIVE,0)+isnull(a.KF_TOT_PASSIVE,0)+isnull(a.KF_TOT_RESTING,0)) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((isnull(a.KF_TOT_DRIVING,0)+isnull(a.KF_TOT_ACTIVE,0)+isnull(a.KF_TOT_PASSIVE,0)+isnull(a.KF_TOT_RESTING,0)) % 60) AS varchar) AS TotShift" + ", CAST(dbo.TwoDigitNumber(a.KF_TOT_DRIVING / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber(a.KF_TOT_DRIVING % 60) AS varchar) AS TotDrv" + ", CAST(dbo.TwoDigitNumber(a.KF_TOT_ACTIVE / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber(a.KF_TOT_ACTIVE % 60) AS varchar) AS  TotAct" + ", CAST(dbo.TwoDigitNumber(a.KF_TOT_PASSIVE / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber(a.KF_TOT_PASSIVE % 60) AS varchar) AS TotPass" + ", CAST(dbo.TwoDigitNumber((isnull(a.KF_TOT_DRIVING,0)+isnull(a.KF_TOT_ACTIVE,0)+isnull(a.KF_TOT_PASSIVE,0)) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((isnull(a.KF_TOT_DRIVING,0)+isnull(a.KF_TOT_ACTIVE,0)+isnull(a.KF_TOT_PASSIVE,0)) % 60) AS varchar) AS DAP" + ", CAST(dbo.TwoDigitNumber(a.KF_TOT_RESTING / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber(a.KF_TOT_RESTING % 60) AS varchar) AS TotRest" + ", dbo.GetVehRegNo(a.KF_VEH_CODE) VehRegNo" + ", a.KF_DST_SPLIT  * (Replace('" + strFac + "',',','.')) "+ "DrvDst, a.KF_DRV_CODE "+"from KT_CHART_HISTORY a, KT_DRIVER b "+"where a.KF_DRV_CODE=b.KF_DRV_CODE "+"AND a.KF_DRV_CODE IN (" + strDrvParams + ")  AND convert(datetime,convert(char(10),a.KF_ACT_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)";

                    // The ChartStTm alias can be used in ORDER BY, so rows sort by driver, then
                    // day, then start time.
                    if (strReference.Equals("Name,Driver Code  Order By Surname, Forname"))
                        strQuery = strQuery + " order by b.KF_SUR_NM, b.KF_FOR_NM, b.KF_DRV_ID_NO, a.KF_ACT_ST_DT, ChartStTm";

                    else if (strReference.Equals("Driver Code,Surname forename Order by reference"))
                        strQuery = strQuery + " order by b.KF_DRV_ID_NO,b.KF_SUR_NM, b.KF_FOR_NM, a.KF_ACT_ST_DT, ChartStTm";

                }
                if (strDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                {
                    // Each chart's sums come from correlated subqueries over all rows with the
                    // same KF_CHART_CODE, even rows outside the date range. ChartStTm uses the
                    // row's own start time when the chart has a single history row. Otherwise it
                    // uses the start time of the row whose activity date equals the chart start
                    // date. ChartFnTm otherwise uses the row whose own finish date equals its
                    // activity date. Those fallback subqueries must match at most one row, or SQL
                    // Server raises an error and the method returns -1. DISTINCT removes the
                    // repeats left by grouping on per-row time columns.
                    strQuery = "select DISTINCT a.KF_CHART_ST_DT, b.KF_DRV_ID_NO AS DrvIdNo, b.KF_SUR_NM, b.KF_FOR_NM,"+
                            "(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_ST_TM) else(select a1.KF_CHART_ST_TM from KT_CHART_HISTORY a1 where a.KF_CHART_ST_DT = a1.KF_ACT_ST_DT  AND a1.KF_CHART_CODE=a.KF_CHART_CODE) "+
                            "end)AS ChartStTm,(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_FN_TM) else(select a1.KF_CHART_FN_TM from KT_CHART_HISTORY a1 where a1.KF_CHART_FN_DT = a1.KF_ACT_ST_DT "+
                            "AND a1.KF_CHART_CODE=a.KF_CHART_CODE) end)AS ChartFnTm,"+
                            "CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)+isnull(a1.KF_TOT_RESTING,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + "+
                            "CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)+isnull(a1.KF_TOT_RESTING,0)) "+
                            "from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) AS TotShift, "+
                            "CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_DRIVING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_DRIVING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) "+
                            "AS TotDrv, CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_ACTIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_ACTIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) "+
                            "% 60) AS varchar) AS TotAct, CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_PASSIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_PASSIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) "+
                            "% 60) AS varchar) AS TotPass, CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) "+
                            "+ ':' + CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) AS DAP, CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_RESTING) from KT_CHART_HISTORY a1 "+
                            "where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_RESTING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) AS TotRest, dbo.GetVehRegNo(a.KF_VEH_CODE) AS VehRegNo, "+
                            "(select sum(a1.KF_DST_SPLIT) from KT_CHART_HISTORY a1 where a.KF_CHART_CODE=a1.KF_CHART_CODE) * (Replace('"+strFac+"',',','.')) AS DrvDst, b.KF_DRV_CODE " +
                            "from KT_CHART_HISTORY a, KT_DRIVER b where a.KF_DRV_CODE=b.KF_DRV_CODE AND a.KF_DRV_CODE IN (" + strDrvParams + ")  AND convert(datetime,convert(char(10),a.KF_CHART_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) group by a.KF_CHART_ST_DT, b.KF_DRV_ID_NO,b.KF_SUR_NM,b.KF_FOR_NM,a.KF_VEH_CODE,b.KF_DRV_CODE,a.KF_CHART_FN_TM,a.KF_CHART_FN_DT,a.KF_CHART_ST_TM,a.KF_CHART_CODE";


                    if (strReference.Equals("Name,Driver Code  Order By Surname, Forname"))
                        strQuery = strQuery + " order by b.KF_SUR_NM, b.KF_FOR_NM, b.KF_DRV_ID_NO, a.KF_CHART_ST_DT, ChartStTm";

                    else if (strReference.Equals("Driver Code,Surname forename Order by reference"))
                        strQuery = strQuery + " order by b.KF_DRV_ID_NO,b.KF_SUR_NM, b.KF_FOR_NM, a.KF_CHART_ST_DT, ChartStTm";
                }
                if (strDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                {

                    // Identical to the chart-date query except that the range filters on
                    // KF_CHART_READ_DATE. The displayed date is still the chart start date.
                    strQuery = "select DISTINCT a.KF_CHART_ST_DT, b.KF_DRV_ID_NO AS DrvIdNo, b.KF_SUR_NM, b.KF_FOR_NM,"+
                            "(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_ST_TM) else(select a1.KF_CHART_ST_TM from KT_CHART_HISTORY a1 where a.KF_CHART_ST_DT = a1.KF_ACT_ST_DT  AND a1.KF_CHART_CODE=a.KF_CHART_CODE) "+
                            "end)AS ChartStTm,(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_FN_TM) else(select a1.KF_CHART_FN_TM from KT_CHART_HISTORY a1 where a1.KF_CHART_FN_DT = a1.KF_ACT_ST_DT "+
                            "AND a1.KF_CHART_CODE=a.KF_CHART_CODE) end)AS ChartFnTm,"+
                            "CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)+isnull(a1.KF_TOT_RESTING,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + "+
                            "CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)+isnull(a1.KF_TOT_RESTING,0)) "+
                            "from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) AS TotShift, "+
                            "CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_DRIVING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_DRIVING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) "+
                            "AS TotDrv, CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_ACTIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_ACTIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) "+
                            "% 60) AS varchar) AS TotAct, CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_PASSIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_PASSIVE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) "+
                            "% 60) AS varchar) AS TotPass, CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) "+
                            "+ ':' + CAST(dbo.TwoDigitNumber((select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) AS DAP, CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_RESTING) from KT_CHART_HISTORY a1 "+
                            "where a1.KF_CHART_CODE=a.KF_CHART_CODE) / 60) AS varchar) + ':' + CAST(dbo.TwoDigitNumber((select sum(a1.KF_TOT_RESTING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) % 60) AS varchar) AS TotRest, dbo.GetVehRegNo(a.KF_VEH_CODE) AS VehRegNo, "+
                            "(select sum(a1.KF_DST_SPLIT) from KT_CHART_HISTORY a1 where a.KF_CHART_CODE=a1.KF_CHART_CODE) * (Replace('" + strFac + "',',','.')) AS DrvDst, b.KF_DRV_CODE" +
                            " from KT_CHART_HISTORY a, KT_DRIVER b where a.KF_DRV_CODE=b.KF_DRV_CODE AND a.KF_DRV_CODE IN (" + strDrvParams + ") AND convert(datetime,convert(char(10),a.KF_CHART_READ_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) group by a.KF_CHART_ST_DT, b.KF_DRV_ID_NO,b.KF_SUR_NM,b.KF_FOR_NM,a.KF_VEH_CODE,b.KF_DRV_CODE,a.KF_CHART_FN_TM,a.KF_CHART_FN_DT,a.KF_CHART_ST_TM,a.KF_CHART_CODE";


                    if (strReference.Equals("Name,Driver Code  Order By Surname, Forname"))
                        strQuery = strQuery + " order by b.KF_SUR_NM, b.KF_FOR_NM, b.KF_DRV_ID_NO, a.KF_CHART_ST_DT, ChartStTm";

                    else if (strReference.Equals("Driver Code,Surname forename Order by reference"))
                        strQuery = strQuery + " order by b.KF_DRV_ID_NO,b.KF_SUR_NM, b.KF_FOR_NM, a.KF_CHART_ST_DT, ChartStTm";
                }

                // If no date branch matched, CommandText is null here, Fill throws, and the method
                // returns -1.
                comm.CommandText = strQuery;
                SqlDataAdapter da = new SqlDataAdapter(comm);
                da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // dsDrvActP must be an existing DataSet. The KT_DRIVER_OVERVIEW table must already
                // define a KF_DATE column, because the query does not return one and the loop
                // below writes to it. Otherwise the column lookup throws and the method returns
                // -1.
                da.Fill(dsDrvActP, "KT_DRIVER_OVERVIEW");
                
                int Count = dsDrvActP.Tables["KT_DRIVER_OVERVIEW"].Rows.Count;

                string strDateSeparator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                string strFormatedDate = null;

                // Every row in the table is relabelled, including any rows it already held before
                // this Fill.
                for (int i = 0; i < Count; i++)
                {
                    DateTime date;
                    DateTime dt;
                    // A NULL date makes Convert.ToDateTime throw InvalidCastException, which is
                    // caught and gives -1.
                    date = Convert.ToDateTime(dsDrvActP.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_CHART_ST_DT"]);
                    string strdate = date.ToShortDateString();
                    // The date is round-tripped through the current culture's short-date text and
                    // CommonFunctions.StringToDate before formatting, so that helper must accept
                    // the ToShortDateString output.
                    dt = CommonFunctions.StringToDate(strdate);
                    // The label is the abbreviated weekday, a space, the two-digit day, the
                    // culture's date separator and the two-digit month, with no year.
                    strFormatedDate = dt.ToString("ddd dd" + strDateSeparator + "MM");
                    dsDrvActP.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_DATE"] = strFormatedDate;
                }
                return 0;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "GetDriverActHistorical", "DBReports.cs");
                return -1;
            }
        }

        private static string AddDriverCodeParameters(SqlCommand comm, string strDrvCode)
        {
            List<string> names = new List<string>();
            if (strDrvCode != null)
            {
                foreach (string part in strDrvCode.Split(','))
                {
                    string code = part.Trim();
                    // The length check keeps a lone quote character from being treated as a quoted
                    // empty code.
                    if (code.Length >= 2 && code.StartsWith("'") && code.EndsWith("'"))
                        code = code.Substring(1, code.Length - 2).Replace("''", "'");
                    // Names are numbered from the list's own count, so they run 0, 1, 2 in input
                    // order. An empty string input still yields @DrvCode0 with an empty value.
                    string name = "@DrvCode" + names.Count;
                    comm.Parameters.AddWithValue(name, code);
                    names.Add(name);
                }
            }
            return string.Join(",", names);
        }
    }        
}
