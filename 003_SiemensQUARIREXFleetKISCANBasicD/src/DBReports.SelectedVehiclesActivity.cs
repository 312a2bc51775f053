/*
 * Builds SQL report queries by concatenating text and loads the results into a DataSet the caller
 * passes in. One query lists drivers active in a date window, either for a site or for a
 * configuration group. The other returns per-vehicle activity rows, with distance, speed and fuel
 * scaled by unit factors read from global settings. Each method gets its connection from DBConn,
 * turns the caller's date strings into MM/dd/yyyy literals that SQL reads back with style 101, and
 * adds an ORDER BY chosen from a global setting. Each returns 0 on success, or -1 after logging
 * any exception, so callers must check the return value.
 */
using System;
using System.Text;
using System.Data;

using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Windows.Forms;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// Report Data Base Access class
    /// </summary>
    public partial class DBReports
    {
        #region Public methods

        //To get the driver list Based on Similar Driver 
        public int GetDriverListReport(String strFromDate, String strToDate, String strType, int strSiteCode, ref DataSet ds)
        {
            // Everything sits inside the try, including date parsing and settings lookups, so a
            // bad date string or a missing setting also ends in the catch and returns -1.
            try
            {

                // SqlDataAdapter.Fill opens this connection if it is closed and closes it again
                // afterwards, so it is never opened explicitly here.
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // If strType is neither "S" nor "D", this stays null and no valid statement can be
                // built, so the call ends in the catch with -1.
                String strSQLQuery = null;


                // In both branches a driver is included when hired on or before the end date (or
                // no hiring date) and leaving on or after the start date (or no leaving date).
                // That is an overlap test between the employment period and the report window.
                if (strType == "S")
                {
                    // The leaving date is cut to its day part by converting it to char(10) with
                    // style 101, so a driver who left at 14:30 on the start day still passes the
                    // >= test against that day's midnight.
                    strSQLQuery = "SELECT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_STREET,a.KF_POST_CODE,a.KF_CITY,a.KF_PHONE_NO,a.KF_HIRING_DT, "
                                + "a.KF_LEAVING_DT,b.KF_SITE_NAME from KT_DRIVER a, KT_SITES b "
                                + "where a.KF_SITE_CODE=b.KF_SITE_CODE AND a.KF_SITE_CODE=" + strSiteCode
                                + " AND (KF_HIRING_DT IS NULL OR KF_HIRING_DT <= convert(datetime,'" + System.DateTime.Parse(strToDate).ToString("MM/dd/yyyy") + "',101)) "
                                + "AND (KF_LEAVING_DT IS NULL OR (convert(datetime,convert(char(10),KF_LEAVING_DT,101),101) >= convert(datetime,'" + System.DateTime.Parse(strFromDate).ToString("MM/dd/yyyy") + "',101)))";
                }
                else if (strType == "D")
                {
                    // Here strSiteCode is used as a configuration group id, and KF_GROUP_CODE is
                    // aliased as KF_SITE_NAME so that both branches fill the same "KT_DRIVER"
                    // table with the same column names.
                    strSQLQuery = "SELECT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_STREET,a.KF_POST_CODE,a.KF_CITY,a.KF_PHONE_NO,a.KF_HIRING_DT, "
                                + "a.KF_LEAVING_DT,c.KF_GROUP_CODE as KF_SITE_NAME from KT_DRIVER a, KT_DRIVER_CONFIG_GROUP b, KT_CONFIGURATION_GROUP c "
                                + "where a.KF_DRV_CODE=b.KF_DRV_CODE AND b.KF_GROUP_ID=" + strSiteCode
                                + " AND (KF_HIRING_DT IS NULL OR KF_HIRING_DT <= convert(datetime,'" + System.DateTime.Parse(strToDate).ToString("MM/dd/yyyy") + "',101)) "
                                + "AND (KF_LEAVING_DT IS NULL OR (convert(datetime,convert(char(10),KF_LEAVING_DT,101),101) >= convert(datetime,'" + System.DateTime.Parse(strFromDate).ToString("MM/dd/yyyy") + "',101))) "
                                + "AND b.KF_GROUP_ID = c.KF_GROUP_ID";
                }


                // The setting must match one of the two strings exactly, including the double
                // space in the second. Any other value leaves the rows unordered. If the setting
                // is absent, ToString throws and the method returns -1.
                string selSort = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (selSort.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strSQLQuery = strSQLQuery + " order by a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM";
                }
                else if (selSort.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strSQLQuery = strSQLQuery + " order by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO";
                }
                // Fill adds the rows to the caller's DataSet under the table name "KT_DRIVER",
                // creating that table if it does not exist yet.
                SqlDataAdapter da = new SqlDataAdapter(strSQLQuery, conn);
                da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                da.Fill(ds, "KT_DRIVER");
                return 0;
            }

            catch (Exception exp)
            {
                // The log entry uses "GetDriverList" as the method name, not the name of this
                // method.
                Logger.GetInstance().Log("Error : " + exp.Message, "GetDriverList", "DBReports.cs");
                return -1;
            }

        }
        #region Vehicle activity reports
        /// <summary>
        /// StrDateFormat is compared with three localized resource strings to choose which date
        /// drives the window: the activity day, the chart start date or the chart read date. All
        /// three queries fill the same "V_DVAP1" table.
        /// </summary>
        public int GetCDailyVehicleActivityProtocol(Int32 iDisp, string startDate, string endDate, String[] strVehicleList, string StrDateFormat, ref DataSet dataSet)
        {
            try
            {
                string strVehicle = null;
                // Builds the IN-list, with each registration as an N'' literal and single quotes
                // doubled. For example, {"AB 1", "O'X"} becomes N'AB 1',N'O''X'. An empty array
                // leaves strVehicle null, which gives "IN ()" and a failed query, so the method
                // returns -1.
                for (int n = 0; n < strVehicleList.Length; n++)
                {
                    strVehicle = strVehicle + "N'" + strVehicleList[n].Replace("'", "''") + "'";//Modified for I18n: To Support Chinese
                    if (n != strVehicleList.Length - 1)
                    {
                        strVehicle = strVehicle + ",";
                    }
                }
                // The factors are kept as strings because they are pasted straight into the SQL
                // text as multipliers.
                String distanceUnit = "0";
                String volumeUnit = "0";
                String speedUnit = "0";
                string unit = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                // Only the exact text "Km" keeps kilometres. Any other value, including an empty
                // one from a missing setting (Convert.ToString of null gives ""), multiplies by
                // 0.62137 to give miles, so 100 becomes 62.137.
                if (unit == "Km")
                    distanceUnit = "1";
                else
                    distanceUnit = "0.62137";

                //FuelUnit
                string funit = System.Convert.ToString(Globals.GetInstance().Settings["Volume"]);
                // Only "Litre" keeps the volume factor at 1. Any other setting multiplies fuel by
                // 0.22, so 50 becomes 11.
                if (funit == "Litre")
                    volumeUnit = "1";
                else
                    volumeUnit = "0.22";
                string sUnit = System.Convert.ToString(Globals.GetInstance().Settings["Speed"]);
                // Speed uses the same 0.62137 factor as distance unless the setting is exactly
                // "Km/hr".
                if (sUnit == "Km/hr")
                    speedUnit = "1";
                else
                    speedUnit = "0.62137";
                // This stays null if StrDateFormat matches none of the three resource strings, and
                // strSQLQuery.ToString then throws, so the method returns -1.
                System.Text.StringBuilder strSQLQuery = null;
                string strVehicleOrder = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlCommand cmd = conn.CreateCommand();

                // Activity-day mode joins V_DVAP1 to V_DVAP22 on chart code and day. For a chart
                // that spans several days, each day's odometers are estimated by sharing the
                // chart's distance in proportion to that day's driving time. A -1 odometer is kept
                // as -1 and is not scaled.
                if (StrDateFormat.Equals(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                {
                    // Start odometer on a later day is fn_odo minus the day's driving from V_DDAP2
                    // (act 'D') times (fn_odo-st_odo)/kf_tot_driving. For example, with st 1000,
                    // fn 1300, total 600 and day 200, it is 1300-200*300/600=1200. A total of 0 is
                    // replaced by 1 to avoid dividing by zero.
                    strSQLQuery = new System.Text.StringBuilder("Select a.KF_ACT_ST_DT,a.KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,ISNULL(a.KF_SOURCE_DC,'N') as KF_SOURCE_DC," +
                        "a.KF_DriverCard_No,(select  L.KF_DRV_ID_NO  from KT_Driver L where L.KF_DRV_Code = a.KF_CODRVCODE) as KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,(select  L.KF_FOR_NM +','+  L.KF_SUR_NM from KT_Driver L where L.KF_DRV_Code = a.KF_CODRVCODE) as Codrivername,dbo.GetOvernightStLoc(a.kf_act_st_dt,a.kf_chart_code) AS KF_ST_LOC,CASE a.kf_act_st_dt WHEN a.kf_chart_st_dt THEN (Convert(float(8),kf_st_odo)" +
                        "*(Replace('" + distanceUnit + "',',','.'))) ELSE (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else(Convert(float(8),(convert(int,floor(kf_fn_odo-ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=a.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / (Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))" +
                        "*(Replace('" + distanceUnit + "',',','.'))) end) END as KF_ST_ODO,dbo.GetOvernightFnLoc(a.kf_act_st_dt,a.kf_chart_code) AS KF_FN_LOC,case when(a.kf_chart_st_dt = a.kf_chart_fn_dt) then(Convert(float(8),kf_fn_odo)" +
                        "*(Replace('" + distanceUnit + "',',','.'))) else(CASE a.kf_act_st_dt WHEN a.kf_chart_st_dt THEN (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else(Convert(float(8),(convert(integer,floor(kf_st_odo + ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=a.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / (Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))" +
                        "*(Replace('" + distanceUnit + "',',','.'))) end) ELSE (Convert(float(8),kf_fn_odo)*(Replace('" + distanceUnit + "',',','.'))) END) end as KF_FN_ODO,a.KF_SITE_NAME,a.KF_DBL_USR,a.KF_DRV_CODE,b.ST,b.ET,b.DDur,b.NDDur,Convert(float(8),b.Dst)*(Replace('" + distanceUnit + "',',','.')) AS Dst,Convert(float(8),b.AvgSpd)*(Replace('" + speedUnit + "',',','.'))" +
                        " AS AvgSpd,");
                    // Average fuel is scaled by volume over distance, so in miles with volumes
                    // scaled by 0.22 it is multiplied by 0.22/0.62137. The daily totals come from
                    // dbo.VehDist and dbo.VehFuel per chart and day, with missing fuel treated as
                    // 0.
                    strSQLQuery.Append("Convert(float(8),b.kf_act_fl)*(Replace('" + volumeUnit + "',',','.')) AS kf_act_fl,Convert(float(8),b.AvgFl)*((Replace('" + volumeUnit + "',',','.')))/((Replace('" + distanceUnit + "',',','.'))) as AvgFl,b.KF_CHART_CODE" +
                        " ,dbo.VehDist(a.KF_CHART_CODE, a.KF_ACT_ST_DT) * (Replace('" + distanceUnit + "',',','.')) AS SUM_DRV_DST, ISNULL(dbo.VehFuel(a.KF_CHART_CODE, a.KF_ACT_ST_DT),0) * (Replace('" + volumeUnit + "',',','.')) AS SUM_FC,ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU FROM V_DVAP1 a, V_DVAP22 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND a.KF_ACT_ST_DT = b.DT AND convert(datetime,convert(char(10)," +
                            "a.KF_ACT_ST_DT,101),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) " +
                          "AND KF_VEH_REG_NO IN (");
                    // The vehicle list goes inside the IN ( ... ) opened above. The date filter
                    // before it cuts the activity time to the day, so BETWEEN includes the whole
                    // of both the start and end days.
                    strSQLQuery.Append(strVehicle);
                    
                    // The GROUP BY names every column taken from a and b that is used, so it acts
                    // as a DISTINCT over the joined rows rather than aggregating anything.
                    strSQLQuery.Append(") group by a.KF_ACT_ST_DT,a.KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM,a.KF_SOURCE_VU,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_CHART_CODE,a.KF_ST_ODO,a.KF_CHART_ST_DT,a.kf_chart_fn_dt,"+ 
                    "a.KF_FN_ODO,b.kf_chart_code,a.KF_SITE_NAME,a.KF_DBL_USR,a.KF_DRV_CODE,b.ST,b.ET,b.DDur,b.NDDur,b.Dst,AvgSpd,b.kf_act_fl,b.AvgFl,b.DT,b.kf_act_st_tm,b.KF_SLOT, " +
                    "b.KF_DRIVING_STATUS, b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,a.KF_DriverCard_No");
                    // Rows are ordered only when the setting matches one of these two exact
                    // strings. Otherwise the order is whatever SQL Server returns.
                    if (strVehicleOrder.Equals("Registration Mark,Order by Registration Mark"))
                    {
                        strSQLQuery.Append(" ORDER BY a.KF_VEH_REG_NO,a.KF_ACT_ST_DT,b.kf_act_st_tm");
                    }
                    else if (strVehicleOrder.Equals("Vehicle Code, Registration Number Order By Code"))
                    {
                        strSQLQuery.Append(" order by a.VehIdNo,a.KF_VEH_REG_NO,a.KF_ACT_ST_DT,b.kf_act_st_tm");
                    }
                }
                // Chart-date mode keys each row by the chart start date from V_DDAP1. It reports
                // the chart's stored odometers and locations, scaled, instead of per-day
                // estimates. These are separate ifs, not else-ifs, so a later matching mode
                // replaces the builder built earlier.
                if (StrDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                {
                    strSQLQuery = new StringBuilder("Select a.KF_CHART_ST_DT AS KF_ACT_ST_DT,a.VehRegNo as KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,KF_DRV_ID_NO,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,ISNULL(a.KF_SOURCE_DC,'N') as KF_SOURCE_DC," +
                        "a.KF_DriverCard_No,(select  L.KF_DRV_ID_NO  from KT_Driver L where L.KF_DRV_Code = a.KF_CODRVCODE) as KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,(select  L.KF_FOR_NM +','+  L.KF_SUR_NM from KT_Driver L where L.KF_DRV_Code = a.KF_CODRVCODE) as Codrivername,a.KF_ST_LOC," +
                        "Convert(float(8),a.KF_ST_ODO)*(Replace('" + distanceUnit + "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,Convert(float(8),a.KF_FN_ODO)" + "*(Replace('" + distanceUnit + "',',','.')) as KF_FN_ODO,a.KF_SITE_NAME,a.KF_DBL_USR,a.KF_DRV_CODE,b.ST," +
                        "b.ET,b.DDur,b.NDDur,Convert(float(8),b.Dst)*(Replace('" + distanceUnit + "',',','.')) AS Dst,Convert(float(8),b.AvgSpd)*(Replace('" + speedUnit + "',',','.')) AS AvgSpd,Convert(float(8),b.kf_act_fl)*(Replace('" + volumeUnit + "',',','.')) AS kf_act_fl,Convert(float(8),b.AvgFl)" +
                        "*((Replace('" + volumeUnit + "',',','.')))/((Replace('" + distanceUnit + "',',','.'))) as AvgFl,");
                    // If no V_DVAP22 row for the chart has a split flag set (MAX is 0), the totals
                    // use the NSPLIT column; otherwise they use FSPLIT plus SSPLIT. Each DISTINCT
                    // subquery must return at most one value, or SQL Server raises an error and
                    // the method returns -1.
                    strSQLQuery.Append("b.KF_CHART_CODE,(CASE WHEN(SELECT MAX(b.kf_split_flag)FROM V_DVAP22 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) = 0 " +
                        "THEN (SELECT distinct a.KF_DST_NSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) ELSE " +
                        "(SELECT distinct a.KF_DST_FSPLIT + a.KF_DST_SSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) END) * (Replace('" + distanceUnit + "',',','.')) AS SUM_DRV_DST, " +
                        "ISNULL((CASE WHEN (SELECT MAX(b.kf_split_flag) FROM V_DVAP22 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) = 0 THEN (SELECT distinct a.KF_FUEL_NSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) " +
                        "ELSE (SELECT distinct a.KF_FUEL_FSPLIT + KF_FUEL_SSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) END),0) * (Replace('" + volumeUnit + "',',','.')) AS SUM_FC," +
                        "ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU FROM V_DDAP1 a, V_DVAP22 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND  convert(datetime,convert(char(10)," +
                        "a.KF_CHART_ST_DT,101),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND a.VehRegNo IN (");
                    strSQLQuery.Append(strVehicle);
                    strSQLQuery.Append(") group by a.KF_CHART_ST_DT,a.VehRegNo,a.VehIdNo,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_ST_LOC, a.KF_FN_LOC,a.KF_DRV_ID_NO,a.KF_CHART_CODE,a.KF_ST_ODO,a.KF_CHART_ST_DT,"+
                    "a.KF_FN_ODO,b.kf_chart_code,a.KF_SITE_NAME,a.KF_DBL_USR,a.KF_DRV_CODE,b.ST,b.ET,b.DDur,b.NDDur,b.Dst,AvgSpd,b.kf_act_fl,b.AvgFl,"+
                    "b.DT,b.kf_act_st_tm,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_SOURCE_VU,a.KF_DriverCard_No");

                    // The ORDER BY uses b.dt and the start time, not the chart start date, so rows
                    // from one chart appear in day and time order.
                    if (strVehicleOrder.Equals("Registration Mark,Order by Registration Mark"))
                    {
                        strSQLQuery.Append(" ORDER BY KF_VEH_REG_NO,b.dt,b.kf_act_st_tm");
                    }
                    else if (strVehicleOrder.Equals("Vehicle Code, Registration Number Order By Code"))
                    {
                        strSQLQuery.Append(" order by a.VehIdNo,KF_VEH_REG_NO,b.dt,b.kf_act_st_tm");
                    }

                }
                // Read-date mode builds the same columns as chart-date mode, but filters on
                // KF_CHART_READ_DATE cut to the day, and also adds that column to the GROUP BY.
                if (StrDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                {
                    strSQLQuery = new StringBuilder("Select a.KF_CHART_ST_DT AS KF_ACT_ST_DT,a.VehRegNo as KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,KF_DRV_ID_NO,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,"+
                        "ISNULL(a.KF_SOURCE_DC,'N') as KF_SOURCE_DC,a.KF_DriverCard_No,(select  L.KF_DRV_ID_NO  from KT_Driver L where L.KF_DRV_Code = a.KF_CODRVCODE) as KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,(select  L.KF_FOR_NM +','+  L.KF_SUR_NM from KT_Driver L where L.KF_DRV_Code = a.KF_CODRVCODE)"
                        + " as Codrivername,a.KF_ST_LOC," +
                        "Convert(float(8),a.KF_ST_ODO)*(Replace('" + distanceUnit + "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,Convert(float(8),a.KF_FN_ODO)" + "*(Replace('" + distanceUnit + "',',','.')) as KF_FN_ODO,a.KF_SITE_NAME,a.KF_DBL_USR,a.KF_DRV_CODE,"+
                        "b.ST,b.ET,b.DDur,b.NDDur,Convert(float(8),b.Dst)*(Replace('" + distanceUnit + "',',','.')) AS Dst,Convert(float(8),b.AvgSpd)*(Replace('" + speedUnit + "',',','.'))"+
                        " AS AvgSpd,Convert(float(8),b.kf_act_fl)*(Replace('" + volumeUnit + "',',','.')) AS kf_act_fl,Convert(float(8),b.AvgFl)*((Replace('" + volumeUnit + "',',','.')))/((Replace('" + distanceUnit + "',',','.'))) as AvgFl,");
                    strSQLQuery.Append("b.KF_CHART_CODE,(CASE WHEN(SELECT MAX(b.kf_split_flag)FROM V_DVAP22 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) = 0 " +
                        "THEN (SELECT distinct a.KF_DST_NSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) ELSE " +
                        "(SELECT distinct a.KF_DST_FSPLIT + a.KF_DST_SSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) END) * (Replace('" + distanceUnit + "',',','.')) AS SUM_DRV_DST, " +
                        "ISNULL((CASE WHEN (SELECT MAX(b.kf_split_flag) FROM V_DVAP22 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) = 0 THEN (SELECT distinct a.KF_FUEL_NSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) " +
                        "ELSE (SELECT distinct a.KF_FUEL_FSPLIT + a.KF_FUEL_SSPLIT FROM V_DDAP1 a WHERE a.KF_CHART_CODE = b.KF_CHART_CODE) END),0) * (Replace('" + volumeUnit + "',',','.')) AS SUM_FC," +
                        "ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU FROM V_DDAP1 a, V_DVAP22 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND  convert(datetime,convert(char(10),a.KF_CHART_READ_DATE,101),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)" + 
                            " and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND a.VehRegNo IN (");
                    strSQLQuery.Append(strVehicle);
                    strSQLQuery.Append(") group by a.KF_CHART_ST_DT,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC, a.KF_FN_LOC,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_CHART_CODE,a.KF_ST_ODO,a.KF_CHART_ST_DT,"+
                    "a.KF_FN_ODO,b.kf_chart_code,a.KF_SITE_NAME,a.KF_DBL_USR,a.KF_DRV_CODE,b.ST,b.ET,b.DDur,b.NDDur,b.Dst,AvgSpd,b.kf_act_fl,b.AvgFl,"+
                    "b.DT,b.kf_act_st_tm,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_DriverCard_No,a.KF_SOURCE_VU,KF_CHART_READ_DATE");
                    // Same two exact-match ordering choices as the other modes.
                    if (strVehicleOrder.Equals("Registration Mark,Order by Registration Mark"))
                    {
                        strSQLQuery.Append(" ORDER BY KF_VEH_REG_NO,b.dt,b.kf_act_st_tm");
                    }
                    else if (strVehicleOrder.Equals("Vehicle Code, Registration Number Order By Code"))
                    {
                        strSQLQuery.Append(" order by a.VehIdNo,KF_VEH_REG_NO,b.dt,b.kf_act_st_tm");
                    }
                }

                // The adapter runs whichever statement the last matching mode left in the builder.
                SqlDataAdapter da = new SqlDataAdapter(strSQLQuery.ToString(), conn);
                // Turning off EnforceConstraints lets rows load even if the caller's DataSet has
                // keys or constraints on "V_DVAP1" that these joined rows would break.
                dataSet.EnforceConstraints = false;
                // Uses the same global timeout as the driver query, because the per-row subqueries
                // and functions can make this statement slow.
                da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                da.Fill(dataSet, "V_DVAP1");
            }
            catch (Exception exp)
            {
                // Only the exception message is logged; the caller sees just the -1.
                Logger.GetInstance().Log("Error : " + exp.Message, "GetCDailyVehicleActivityProtocol", "DBReports.cs");
                return -1;
            }
            // This is reached only when Fill has completed without an exception.
            return 0;
        }     
        #endregion        
        #endregion
    }
}
