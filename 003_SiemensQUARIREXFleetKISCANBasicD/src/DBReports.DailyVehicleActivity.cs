/*
 * Builds report queries against the company SQL Server database and loads their rows into
 * caller-supplied DataSets. GetDailyVehicleActivityProtocol reads the unit settings from the
 * Globals singleton, turns them into numeric factors, and writes those factors into the SQL text
 * so distances, speeds and fuel come back already scaled. The date-format argument picks one of
 * three query shapes, and a display setting adds the sort order. A SqlDataAdapter then fills the
 * result using the connection from the DBConn singleton and the global command timeout.
 * GetVehicleCode runs a parameterized lookup of chart codes for a site and returns them in a new
 * DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// This class is used to escalate the data retrieved from the database for various reports.
    /// </summary>
    public partial class DBReports
    {
        // this method is used to view the daily records in the screen

        public int GetDailyVehicleActivityProtocol(string strSiteID, int iDisp, string startDate,
            string endDate, string[] strVehicleList, string[] strVehicleListDate, string[] strVehicleCode,
            string strDateFormat, ref DataSet dataSet)
        {
            // Every failure in this method, including a bad date string, an out-of-range iDisp or
            // a database error, is logged and reported as -1 instead of being thrown.
            try
            {
                string strDistance = null, strVolume = null, strSpeed = null, strConsumption = null;
                string strDistanceS = null, strConsumptionS = null, strVolumeS = null, strSpeedS= null;
                // The factor strings start at "0" but are always overwritten by one branch of each
                // if/else below, so the query never multiplies by zero.
                string strDistanceStr = "0", strVolumeStr = "0", strSpeedStr = "0";
                string sDistance = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                // Only the exact value "Km" gives factor 1. Any other value, including an empty
                // string from a missing setting (Convert.ToString turns null into ""), takes the
                // "0.62137" factor and the matching label pair.
                if (sDistance == "Km")
                {
                    strDistanceStr = "1";
                    strDistance = ResourceHandler.GetValue("DVAP.DistanceK", Globals.GetInstance().Culture);
                    strDistanceS = ResourceHandler.GetValue("DVAP.DistanceSK", Globals.GetInstance().Culture);
                }
                else
                {
                    strDistanceStr = "0.62137";
                    strDistance = ResourceHandler.GetValue("DVAP.DistanceM", Globals.GetInstance().Culture);
                    strDistanceS = ResourceHandler.GetValue("DVAP.DistanceSM", Globals.GetInstance().Culture);
                }
                string sVolume = System.Convert.ToString(Globals.GetInstance().Settings["Volume"]);
                // Same pattern for volume: only "Litre" keeps factor 1, and every other value
                // scales fuel figures by 0.22.
                if (sVolume == "Litre")
                {
                    strVolumeStr = "1";
                    strVolume = ResourceHandler.GetValue("DVAP.FuelConsumptionL",Globals.GetInstance().Culture);
                    strVolumeS = ResourceHandler.GetValue("DVAP.FuelConsumptionSL", Globals.GetInstance().Culture);
                }
                else
                {
                    strVolumeStr = "0.22";
                    strVolume = ResourceHandler.GetValue("DVAP.FuelConsumptionG", Globals.GetInstance().Culture);
                    strVolumeS = ResourceHandler.GetValue("DVAP.FuelConsumptionSG", Globals.GetInstance().Culture);
                }
                string sSpeed = System.Convert.ToString(Globals.GetInstance().Settings["Speed"]);
                // The speed factor is chosen on its own, so a user can combine a distance unit
                // with a different speed unit. Each factor only scales the columns it is
                // multiplied into.
                if (sSpeed == "Km/hr")
                {
                    strSpeed = ResourceHandler.GetValue("DVAP.AverageSpeedK", Globals.GetInstance().Culture);
                    strSpeedS = ResourceHandler.GetValue("DVAP.AverageSpeedSK", Globals.GetInstance().Culture);
                    strSpeedStr = "1";
                }
                else
                {
                    strSpeed = ResourceHandler.GetValue("DVAP.AverageSpeedM", Globals.GetInstance().Culture);
                    strSpeedS = ResourceHandler.GetValue("DVAP.AverageSpeedSM", Globals.GetInstance().Culture);
                    strSpeedStr = "0.62137";
                }
                    string sConsumption = System.Convert.ToString(Globals.GetInstance().Settings["Consumption"]);
                // Either of the two named consumption settings selects the first label pair. Any
                // other value selects the second pair. No numeric factor is chosen here.
                if (sConsumption == "UnitPerKm" || sConsumption == "UnitPerLitre")
                {
                    strConsumption = ResourceHandler.GetValue("DVAP.Consumption", Globals.GetInstance().Culture);
                    strConsumptionS = ResourceHandler.GetValue("DVAP.ConsumptionK", Globals.GetInstance().Culture);
                }
                else
                {
                    strConsumption = ResourceHandler.GetValue("DVAP.Consumption1", Globals.GetInstance().Culture);
                    strConsumptionS = ResourceHandler.GetValue("DVAP.ConsumptionK1", Globals.GetInstance().Culture);
                }
                // Unlike the Convert.ToString reads above, this calls ToString directly. A null
                // setting value therefore throws, and the catch returns -1.
                string sVehicleReg = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                SqlConnection cn;
                string strSQL=null;
                cn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The three date-format checks are separate ifs, not else-ifs. Each match
                // reassigns strSQL, so if two resource labels were equal, the later branch would
                // win. If strDateFormat matches none of them, strSQL is still null when the
                // adapter is built.
                if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                {
                 // Activity-date mode: one row per activity day of a chart. A chart's single
                 // odometer pair is split across days in proportion to each day's driving duration
                 // from V_DDAP2 against the chart total from V_CHARTSUMMARY. Example: st=1000,
                 // fn=1300, total driving 300, day one 200, day two 100. Day one ends at
                 // floor(1000+200*300/300)=1200, and day two starts at
                 // floor(1300-100*300/300)=1200. Either odometer being -1 yields -1, which is left
                 // unscaled. A zero or null total driving is replaced by 1 to avoid dividing by
                 // zero.
                 strSQL = "Select a.KF_ACT_ST_DT,a.KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_CODE,a.KF_DriverCard_No,"
                        + "dbo.GetOvernightStLoc(a.kf_act_st_dt,b.KF_CHART_CODE) AS KF_ST_LOC,"
                        + "CASE a.kf_act_st_dt WHEN a.kf_chart_st_dt THEN "
                        + "(Convert(float(8),kf_st_odo)*(Replace('" + strDistanceStr + "',',','.')))"
                        + " ELSE (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else"
                        + "(Convert(float(8),(convert(int,floor(kf_fn_odo-"
                        + "ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=a.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / "
                        + "(Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1)"
                        + " FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))*(Replace('"
                        + strDistanceStr + "',',','.'))) end) END"
                        + " as KF_ST_ODO,dbo.GetOvernightFnLoc(a.kf_act_st_dt,b.KF_CHART_CODE) AS "
                        + "KF_FN_LOC,case when(a.kf_chart_st_dt = a.kf_chart_fn_dt) then"
                        + "(Convert(float(8),kf_fn_odo)*(Replace('" + strDistanceStr + "',',','.'))) else(CASE a.kf_act_st_dt WHEN a.kf_chart_st_dt THEN"
                        + " (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else"
                        + "(Convert(float(8),(convert(integer,floor(kf_st_odo + ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=a.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / "
                        + "(Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1)"
                        + " FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))*(Replace('"
                        + strDistanceStr + "',',','.'))) end) ELSE"
                        + " (Convert(float(8),kf_fn_odo)*(Replace('" + strDistanceStr + "',',','.'))) END) end as KF_FN_ODO,a.KF_SITE_NAME,"
                        + "a.KF_DBL_USR,b.ST,b.ET,b.DDur,b.NDDur,"
                        + "b.Dst*(Replace('" + strDistanceStr + "',',','.')) AS Dst,b.AvgSpd*(Replace('" + strSpeedStr + "',',','.')) AS AvgSpd,"
                        + "b.kf_act_fl*(Replace('" + strVolumeStr + "',',','.')) AS kf_act_fl,"
                        + "case when(DST IS NULL) then (NULL) else"
                        + "(case when Dst <> 0 then (b.kf_act_fl*100*(Replace('" + strVolumeStr + "',',','.')))/(b.Dst*(Replace('" + strDistanceStr + "',',','.'))) else 0 end)"
                        + " end as AvgFl,b.KF_CHART_CODE,b.KF_SLOT,b.KF_DRIVING_STATUS,"
                        + "b.KF_CARD_STATUS,"
                        + "(select  distinct L.KF_FOR_NM + L.KF_SUR_NM from KT_DRIVER L where L.KF_DRV_CODE = a.KF_CODRVCODE) as"
                        + " Codrivername,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE"
                        + " FROM V_DVAP1 a, V_DVAP22 b"
                        + " WHERE a.KF_CHART_CODE = b.KF_CHART_CODE"
                        + " AND a.KF_ACT_ST_DT = b.DT AND convert(datetime,convert(char(10),a.KF_ACT_ST_DT,101),101) between convert(datetime,'"
                        + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
                        + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND KF_VEH_REG_NO = N'"
                        + strVehicleList[iDisp].Replace("'", "''") + "'";

                // The GROUP BY lists every non-aggregated column, so identical joined rows
                // collapse into one row per activity day and activity slot.
                strSQL += " group by a.KF_ACT_ST_DT,a.KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_ID_NO,"
                        + "a.KF_DRV_CODE,a.KF_VEH_CODE,a.KF_ST_ODO,a.KF_CHART_ST_DT,a.kf_chart_fn_dt,a.KF_FN_ODO,"
                        + "b.kf_chart_code,a.KF_SITE_NAME,a.KF_DBL_USR,b.ST,b.ET,b.DDur,b.NDDur,b.Dst,"
                        + "b.AvgSpd,b.kf_act_fl,b.AvgFl,b.kf_act_st_tm,a.KF_DriverCard_No,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC ";
                        
                // Sorting depends on exact setting strings. Any other display value adds no ORDER
                // BY, and row order is then up to the server.
                if (sVehicleReg.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strSQL += " ORDER BY a.KF_VEH_REG_NO,a.KF_ACT_ST_DT,b.kf_act_st_tm";
                }
                else if (sVehicleReg.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strSQL += " order by a.VehIdNo,a.KF_VEH_REG_NO,a.KF_ACT_ST_DT,b.kf_act_st_tm";
                }
                }
                if (strDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                {
                   // Date-of-chart mode reports each chart under its start date, taken from
                   // V_DDAP1. It uses the whole chart's start and finish odometers scaled by the
                   // distance factor, with no per-day split. It also returns b.DT so that rows of
                   // a multi-day chart can be ordered by their activity day.
                   strSQL = "Select a.KF_Chart_ST_DT As KF_ACT_ST_DT,a.VehRegNo as KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_CODE,a.KF_DriverCard_No,a.KF_ST_LOC,"
                        + "Convert(float(8),a.KF_ST_ODO)*(Replace('" + strDistanceStr + "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,Convert(float(8),a.KF_FN_ODO)*(Replace('" + strDistanceStr + "',',','.')) as KF_FN_ODO,a.KF_SITE_NAME,a.KF_DBL_USR,b.ST,b.ET,b.DDur,"
                        + "b.NDDur,b.Dst*(Replace('" + strDistanceStr + "',',','.')) AS Dst,b.AvgSpd*(Replace('" + strSpeedStr + "',',','.')) AS AvgSpd,b.kf_act_fl*(Replace('" + strVolumeStr + "',',','.')) AS kf_act_fl,"
                        + "case when(Dst IS NULL) then(NULL) else"
                        + "(case when Dst <> 0 then (b.kf_act_fl*100*(Replace('" + strVolumeStr + "',',','.')))/(b.Dst*(Replace('" + strDistanceStr + "',',','.'))) else 0 end)"
                        + " end as AvgFl,b.KF_CHART_CODE,b.KF_SLOT,b.KF_DRIVING_STATUS,"
                        + "b.KF_CARD_STATUS,"
                        + "(select  distinct L.KF_FOR_NM +  L.KF_SUR_NM from KT_DRIVER L where L.KF_DRV_CODE = a.KF_CODRVCODE) as"
                        + " Codrivername,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,b.DT"
                        + " FROM V_DDAP1 a, V_DVAP22 b"
                        + " WHERE a.KF_CHART_CODE = b.KF_CHART_CODE "
                        + " AND convert(datetime,convert(char(10),a.KF_Chart_ST_DT,101),101) between convert(datetime,'"
                        + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
                        + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND a.VehRegNo = '"
                        + strVehicleList[iDisp].Replace("'", "''") + "'";

                strSQL += " group by a.KF_Chart_ST_DT,a.VehRegNo,a.VehIdNo,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_ID_NO,"
                        + "a.KF_DRV_CODE,a.VehIdNo,a.KF_ST_LOC,a.KF_FN_LOC,a.KF_ST_ODO,a.KF_FN_ODO,"
                        + "b.kf_chart_code,a.KF_SITE_NAME,a.KF_DBL_USR,b.ST,b.ET,b.DDur,b.NDDur,b.Dst,"
                        + "b.AvgSpd,b.kf_act_fl,b.AvgFl,b.kf_act_st_tm,a.KF_DriverCard_No,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,b.DT";
                        
                // KF_VEH_REG_NO here is the alias for a.VehRegNo defined in the select list. SQL
                // Server accepts select-list aliases in ORDER BY.
                if (sVehicleReg.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strSQL += " ORDER BY KF_VEH_REG_NO,b.DT,b.kf_act_st_tm";
                }
                else if (sVehicleReg.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strSQL += " order by a.VehIdNo,KF_VEH_REG_NO,b.DT,b.kf_act_st_tm";
                }
                }
                if (strDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                {
                // Reading-date mode returns the same columns as date-of-chart mode. The only
                // difference is that charts are selected by the date they were read,
                // KF_Chart_Read_Date, not by their start date.
                strSQL = "Select a.KF_Chart_ST_DT As KF_ACT_ST_DT,a.VehRegNo as KF_VEH_REG_NO,a.VehIdNo,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_CODE,a.KF_DriverCard_No,a.KF_ST_LOC,"
                       + "Convert(float(8),a.KF_ST_ODO)*(Replace('" + strDistanceStr + "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,Convert(float(8),a.KF_FN_ODO)*(Replace('" + strDistanceStr + "',',','.')) as KF_FN_ODO,a.KF_SITE_NAME,a.KF_DBL_USR,b.ST,b.ET,b.DDur,"
                       + "b.NDDur,b.Dst*(Replace('" + strDistanceStr + "',',','.')) AS Dst,b.AvgSpd*(Replace('" + strSpeedStr + "',',','.')) AS AvgSpd,b.kf_act_fl*(Replace('" + strVolumeStr + "',',','.')) AS kf_act_fl,"
                       + "case when(Dst IS NULL) then(NULL) else"
                       + "(case when Dst <> 0 then (b.kf_act_fl*100*(Replace('" + strVolumeStr + "',',','.')))/(b.Dst*(Replace('" + strDistanceStr + "',',','.'))) else 0 end)"
                       + " end as AvgFl,b.KF_CHART_CODE,b.KF_SLOT,b.KF_DRIVING_STATUS,"
                       + "b.KF_CARD_STATUS,"
                       + "(select  distinct L.KF_FOR_NM +  L.KF_SUR_NM from KT_DRIVER L where L.KF_DRV_CODE = a.KF_CODRVCODE) as"
                       + " Codrivername,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,b.DT"
                       + " FROM V_DDAP1 a, V_DVAP22 b"
                       + " WHERE a.KF_CHART_CODE = b.KF_CHART_CODE "
                       + " AND convert(datetime,convert(char(10),a.KF_Chart_Read_Date,101),101) between convert(datetime,'"
                       + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
                       + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND a.VehRegNo = '"
                       + strVehicleList[iDisp].Replace("'", "''") + "'";

                // KF_Chart_Read_Date appears in the GROUP BY because the WHERE clause depends on
                // it, although it is not in the select list.
                strSQL += " group by a.KF_Chart_ST_DT,a.VehRegNo,a.VehIdNo,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_ID_NO,"
                        + "a.KF_DRV_CODE,a.VehIdNo,a.KF_ST_ODO,a.KF_ST_LOC,a.KF_FN_LOC,a.KF_FN_ODO,"
                        + "b.kf_chart_code,a.KF_SITE_NAME,a.KF_DBL_USR,b.ST,b.ET,b.DDur,b.NDDur,b.Dst,"
                        + "b.AvgSpd,b.kf_act_fl,b.AvgFl,b.kf_act_st_tm,a.KF_DriverCard_No,a.KF_CODRVCODE,a.KF_COCARDNUMBER,a.KF_COSTARTDATE,a.KF_COENDDATE,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_Chart_Read_Date,b.DT";
                        
                if (sVehicleReg.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strSQL += " ORDER BY KF_VEH_REG_NO,b.DT,b.kf_act_st_tm";
                }
                else if (sVehicleReg.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strSQL += " order by a.VehIdNo,KF_VEH_REG_NO,b.DT,b.kf_act_st_tm";
                }
                }

                SqlCommand cmd = cn.CreateCommand();
                // create a new data adapter
                SqlDataAdapter da = new SqlDataAdapter(strSQL, cn);
                // SqlDataAdapter.Fill opens the connection if it is closed and restores it
                // afterwards, so no explicit Open is needed here.
                da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                
                // The rows always go into a table named V_DVAP1 in the caller's DataSet, whichever
                // branch built the query. The DataSet is not created here, so the caller must pass
                // a non-null one. Rows from repeated calls are added to rows already in that
                // table.
                da.Fill(dataSet, "V_DVAP1");
                // A return of 0 only means the query ran. An empty result still returns 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, under the method and file names, and the
                // caller sees just -1.
                Logger.GetInstance().Log(ex.Message, "GetDailyVehicleActivityProtocol", "DBReports.cs");

                return -1;
            }
        }

        /// <summary>
        /// Returns the distinct chart codes of vehicles at a site whose charts start on or before
        /// the evaluation date. The vehicle codes themselves are not in the result, despite the
        /// method's name. It has no try/catch, so database or conversion errors reach the caller,
        /// and the only value it returns is 0.
        /// </summary>
        public int GetVehicleCode(string m_strEvaluationMonth, string m_siteID, ref DataSet dataSet)
        {
            SqlConnection cn;

            // GROUP BY on the single selected column acts as DISTINCT, because one chart code can
            // appear in several chart/vehicle link rows.
            string strSQL = "SELECT b.KF_CHART_CODE " +
                            "from KT_VEHICLE a,KT_CHART_DRIVER_VEHICLE b " +
                            "WHERE a.KF_SITE_CODE=@SiteCode AND a.KF_VEH_CODE = b.KF_VEH_CODE AND b.KF_CHART_ST_DT <= convert(datetime, @EvaluationMonth, 101) group by b.KF_CHART_CODE";
            cn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

            SqlCommand cmd = cn.CreateCommand();
            // create a new data adapter
            SqlDataAdapter da = new SqlDataAdapter(strSQL, cn);
            // Unlike the report query above, these values go in as parameters, so no quote
            // escaping is needed.
            da.SelectCommand.Parameters.AddWithValue("@SiteCode", m_siteID);
            da.SelectCommand.Parameters.AddWithValue("@EvaluationMonth", m_strEvaluationMonth);
            // create a new dataset
            dataSet = new DataSet();
            da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
            // The result table is named KT_VEHICLE even though it holds only chart codes. Callers
            // look it up by this name.
            da.Fill(dataSet, "KT_VEHICLE");
            return 0;
        }
    }
}
