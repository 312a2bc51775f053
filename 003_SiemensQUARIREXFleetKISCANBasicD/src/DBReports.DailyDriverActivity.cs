/*
 * Builds and runs the SQL for a daily driver activity report, filling a caller-supplied DataSet
 * with one driver's activity rows and, optionally, a list of drivers with no activity in the
 * period. Both methods follow the same path: they read unit settings from the Globals singleton to
 * choose conversion factors, build a SELECT over the V_DDAP1 and V_DDAP2 views for the date range,
 * filter by the driver at position iDisp of the name and ID arrays, and fill table V_DDAP2. When
 * bSelectInd is false and IntFlag is true, a second query chosen by m_strType fills table
 * V_DDAP21. The two methods differ in their odometer columns: the first splits a chart's odometer
 * range across activity dates by driving time, and the second reports the chart's own readings.
 * Each returns 0 on success and -1 after logging any exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	#region

    /// <summary> Summary description for DBReports. </summary>
	public partial class DBReports
	{
	    #region Variables

	    #endregion

		#region Class Definitions

		#region DrivingTimeInLast30HourWorking

        /// <summary> GetDailyDriverActivityProtocol. </summary>
        /// <returns> 0 on success, -1 on error </returns>
        public int GetDailyDriverActivityProtocol(
		    string strSiteID,
		    string m_strType,
		    int iDisp,
		    string startDate,
		    string endDate,
		    string[] strDriverName,
		    string[] strDriverDate,
		    string[] strDriverChartCode,
		    string[] strDriverIdNumber,
		    string strActivityDate,
		    bool IntFlag,
		    bool bSelectInd,
            ref DataSet dataSet)
		{
			// Every step runs inside this try, so any failure, from a parse or indexing error to
			// an SQL error, is logged in the catch and turns into -1; tables filled before the
			// failure stay in dataSet.
			try
			{
                string strDistance = null;
                string strvolume = null;

                string strDistanceSet = null;
                string strVolumeSet = null;

                string strSpeed = null;
                string strSpeedSet = null;
                string strDriver = null;
                string strDriverSet = null;
                
                // The conversion factors are kept as strings because they are concatenated into
                // the SQL text; in each if below, both branches assign the factor, so the zero
                // defaults never reach the query.
                string distancecnv = "0";
                string volumecnv = "0";
			    string speedcnv = "0";

                string strActString = null;

                // Any Distance setting other than exactly Km, including a missing one read as an
                // empty string, takes the miles branch: 0.62137 scales kilometres to miles, so a
                // 100 km distance is reported as 62.137.
                if (Convert.ToString(Globals.GetInstance().Settings["Distance"]) == "Km")
			    {
			        distancecnv = "1";
			        strDistance = ResourceHandler.GetValue("DDAP.DistanceInKM", Globals.GetInstance().Culture);
                    strDistanceSet = ResourceHandler.GetValue("DDAP.km", Globals.GetInstance().Culture);
			    }
                else
                {
                    distancecnv = "0.62137";
                    strDistance = ResourceHandler.GetValue("DDAP.DistanceInM", Globals.GetInstance().Culture);
                    strDistanceSet = ResourceHandler.GetValue("DDAP.kmM", Globals.GetInstance().Culture);
                }
                // Any Volume setting other than Litre uses the factor 0.22, so 50 litres of fuel
                // becomes 11 in the FC column.
                if (Convert.ToString(Globals.GetInstance().Settings["Volume"]) == "Litre")
			    {
			        volumecnv = "1";
			        strvolume = ResourceHandler.GetValue("DDAP.FuelConL", Globals.GetInstance().Culture);
                    strVolumeSet = ResourceHandler.GetValue("DDAP.LitreL", Globals.GetInstance().Culture);
			    }
                else
			    {
			        volumecnv = "0.22";
			        strvolume = ResourceHandler.GetValue("DDAP.FuelConG", Globals.GetInstance().Culture);
			        strVolumeSet = ResourceHandler.GetValue("DDAP.LitreG", Globals.GetInstance().Culture);
			    }

			    // Average speed in the query is scaled with the factor chosen here.
			    if (Convert.ToString(Globals.GetInstance().Settings["Speed"]) == "Km/hr")
			    {
			        strSpeed = ResourceHandler.GetValue("DDAP.AvgSpdK", Globals.GetInstance().Culture);
			        strSpeedSet = ResourceHandler.GetValue("DDAP.AverageSpeedSK", Globals.GetInstance().Culture);
			        speedcnv = "1";
			    }
                else
			    {
			        strSpeed = ResourceHandler.GetValue("DDAP.AvgSpdM", Globals.GetInstance().Culture);
			        strSpeedSet = ResourceHandler.GetValue("DDAP.AverageSpeedSM", Globals.GetInstance().Culture);
			        // With any setting other than Km/hr, an 80 km/h average becomes 49.7096 in the
			        // AvgSpd column.
			        speedcnv = "0.62137";
			    }
			    // Either UnitPerKm or UnitPerLitre picks the first pair of consumption labels; any
			    // other value, including none, picks the alternate pair.
			    if (Convert.ToString(Globals.GetInstance().Settings["Consumption"]) == "UnitPerKm" || Convert.ToString(Globals.GetInstance().Settings["Consumption"]) == "UnitPerLitre")
			    {
			        strDriver = ResourceHandler.GetValue("DDAP.Consumption", Globals.GetInstance().Culture);
			        strDriverSet = ResourceHandler.GetValue("DDAP.ConsumptionK", Globals.GetInstance().Culture);
			    }
                else
			    {
			        strDriver = ResourceHandler.GetValue("DDAP.Consumption1", Globals.GetInstance().Culture);

                    strDriverSet = ResourceHandler.GetValue("DDAP.ConsumptionK1", Globals.GetInstance().Culture);
			    }

                // The value is compared with two exact strings below, and it picks the ORDER BY of
                // both the main query and the no-activity list.
                string driverref = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

				var pcConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				// Odometers are split across the days a chart covers in proportion to driving
				// time; the distance per driving unit is (KF_FN_ODO - KF_ST_ODO) / kf_tot_driving,
				// and a total of 0 is read as 1. Example: start 1000, finish 1600, total driving
				// 600, with 400 of driving on the chart's start date and 200 on the next. Start
				// date: start 1000, finish floor(1000 + 400 × 1) = 1400. Next date: start
				// floor(1600 - 200 × 1) = 1400, finish 1600. A chart that starts and ends on one
				// date keeps its own finish reading, and a -1 on either odometer yields an
				// unscaled -1.
				var strSqlUsed =
					"SELECT b.kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,dbo.GetOvernightStLoc(b.kf_act_st_dt,b.kf_chart_code) AS KF_ST_LOC,CASE b.kf_act_st_dt WHEN a.kf_chart_st_dt THEN (Convert(float(8),kf_st_odo)*(Replace('" +
					distancecnv + "',',','.'))) ELSE (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else(Convert(float(8),(convert(int,floor(kf_fn_odo-ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=b.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / (Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))*(Replace('" +
					distancecnv + "',',','.'))) end) END as KF_ST_ODO,dbo.GetOvernightFnLoc(b.kf_act_st_dt,b.kf_chart_code) AS KF_FN_LOC,case when(a.kf_chart_st_dt = a.kf_chart_fn_dt) then(Convert(float(8),kf_fn_odo)*(Replace('" + distancecnv +
					"',',','.'))) else(CASE b.kf_act_st_dt WHEN a.kf_chart_st_dt THEN (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else(Convert(float(8),(convert(integer,floor(kf_st_odo + ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=b.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / (Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))*(Replace('" +
					distancecnv + "',',','.'))) end) ELSE (Convert(float(8),kf_fn_odo)*(Replace('" + distancecnv + "',',','.'))) END) end as KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,CAST(b.Dst as float(8))*(Replace('" + distancecnv +
					"',',','.')) as Dst,CAST(b.FC as float(8))*(Replace('" + volumecnv + "',',','.')) as FC,CAST(b.AvgSpd as float(8))*(Replace('" + speedcnv +
					"',',','.')) as AvgSpd,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS FROM V_DDAP1 a,V_DDAP2 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND convert(datetime,convert(char(10),KF_CHART_ST_DT ,101),101) between convert(datetime,'" +
					System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
					"',101) AND KF_DRV_CODE = @DriverCode AND ";

                // The fixed text ends with AND, so the name clause appended below completes the
                // WHERE. Charts qualify by start day: KF_CHART_ST_DT is cut to mm/dd/yyyy with
                // style 101 and compared inclusively with startDate and endDate, which are parsed
                // with DateTime.Parse and written in the same format.
                var strSQL = new StringBuilder(strSqlUsed);
                // The entry at iDisp is split on commas: part 0 is matched as the surname and part
                // 1 as the forename, so a name with no comma makes the [1] access below throw,
                // which ends in -1. The same iDisp also picks the entry of strDriverIdNumber.
                string[] strSplitString = strDriverName[iDisp].Split(',');

                // Both recognised settings append the same name filter and grouping and differ
                // only in ORDER BY; this one sorts by driver code first. Single quotes are doubled
                // so that a name such as O'Neil stays inside its N'' literal.
                if (driverref.Equals("Driver Code,Surname forename Order by reference"))
			    {
			        strSQL.Append(" (KF_SUR_NM = N'" + strSplitString[0].Replace("'", "''") + "') AND (KF_FOR_NM = N'" + strSplitString[1].Replace("'", "''") +
			                      "') group by b.kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,KF_ST_LOC,a.VehCode,a.KF_DRV_CODE,a.KF_ST_ODO,a.KF_CHART_ST_DT,a.kf_chart_fn_dt,a.KF_FN_ODO,b.kf_chart_code,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.Dst,b.FC,b.AvgSpd,b.kf_act_st_tm,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS ORDER BY a.KF_DRV_CODE,a.KF_SUR_NM,a.KF_FOR_NM,b.KF_ACT_ST_DT,b.kf_act_st_tm");
			    }
                else if (driverref.Equals("Name,Driver Code  Order By Surname, Forname"))
			    {
			        // Sorts by surname and forename before driver code, then by activity date and
			        // start time within each driver.
			        strSQL.Append(" (KF_SUR_NM = N'" + strSplitString[0].Replace("'", "''") + "') AND (KF_FOR_NM = N'" + strSplitString[1].Replace("'", "''") +
			                      "') group by b.kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,KF_ST_LOC,a.VehCode,a.KF_DRV_CODE,a.KF_ST_ODO,a.KF_CHART_ST_DT,a.kf_chart_fn_dt,a.KF_FN_ODO,b.kf_chart_code,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.Dst,b.FC,b.AvgSpd,b.kf_act_st_tm,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_CODE,b.KF_ACT_ST_DT,b.kf_act_st_tm");
			    }

			    var strSQLFinal = strSQL.ToString();

                var pcCommand = pcConnection.CreateCommand();
                // The driver code is the only bound parameter in this query; a null entry is sent
                // as DBNull, and because = never matches NULL in SQL the result is then empty.
                var pcDataAdapter = new SqlDataAdapter(strSQLFinal, pcConnection);
                pcDataAdapter.SelectCommand.Parameters.AddWithValue("@DriverCode", (object)strDriverIdNumber[iDisp] ?? DBNull.Value);
                pcDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Fill opens the connection itself if it is closed and closes it again afterwards;
                // if dataSet already holds a V_DDAP2 table, the rows are added to it.
                pcDataAdapter.Fill(dataSet, "V_DDAP2");

				// This localised text is written into the Act column of the no-activity rows.
				string strActivityStatus = ResourceHandler.GetValue("DDAP.Activitystatus", Globals.GetInstance().Culture);
                
				// The no-activity list is built only when bSelectInd is false and IntFlag is true;
				// m_strType then selects site scope (S) or group scope (D), and any other type
				// adds no table.
				if (!bSelectInd)
				{
					// Type S lists the drivers of site @SiteID whose employment overlaps the
					// report range (hired on or before endDate, leaving on or after startDate) and
					// whose code has no joined V_DDAP1/V_DDAP2 activity dated inside the range.
					// Because == binds tighter than &, the test reads as type equals S and IntFlag
					// is true.
					if ((m_strType == "S") & IntFlag == true)
					{
						strActString = "Select P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else '" + strActivityStatus + "' End" + "   from KT_Driver P Where P.KF_SITE_CODE = @SiteID and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and " +
						               " P.KF_DRV_CODE  not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a ,V_DDAP2 b WHERE convert(datetime,convert(datetime,b.kf_act_st_dt),101) between convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
						               "',101)and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and a.KF_CHART_CODE = b.KF_CHART_CODE)";

						// These are the same two setting values as in the main query; a value
						// matching neither adds no ORDER BY.
						if (driverref.Equals("Driver Code,Surname forename Order by reference"))
						{
							strActString += "  order by P.KF_DRV_ID_NO,P.KF_SUR_NM,P.KF_FOR_NM ";
                        }
                        else if (driverref.Equals("Name,Driver Code  Order By Surname, Forname"))
                        {
                            strActString += " order by P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO";
                        }
                        // A new adapter replaces the first, and its rows go to the separate table
                        // V_DDAP21, so the activity rows already in V_DDAP2 are kept.
                        pcDataAdapter = new SqlDataAdapter(strActString, pcConnection);
                        pcDataAdapter.SelectCommand.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
                        pcDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                        pcDataAdapter.Fill(dataSet, "V_DDAP21");
					}

					// Type D scopes by group: strSiteID is bound as @SiteID but compared with
					// KF_GROUP_ID in KT_DRIVER_CONFIG_GROUP, while the employment and no-activity
					// filters are the same as for type S. This query appends no ORDER BY.
					if ((m_strType == "D") & IntFlag == true)
					{
					    strActString = "Select P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else '" + strActivityStatus + "' End" + "   from KT_Driver P Where P.KF_DRV_CODE in(Select KF_DRV_CODE " + " from KT_DRIVER_CONFIG_GROUP where KF_GROUP_ID = @SiteID ) and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and " + "P.KF_DRV_CODE  not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a ,V_DDAP2 b WHERE convert(datetime,convert(datetime,b.kf_act_st_dt),101) between convert(datetime,'" +
					                 System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and a.KF_CHART_CODE = b.KF_CHART_CODE)";

					    pcDataAdapter = new SqlDataAdapter(strActString, pcConnection);
                        pcDataAdapter.SelectCommand.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
                        pcDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                        pcDataAdapter.Fill(dataSet, "V_DDAP21");
					}
				}

			    // A return of 0 means every query that ran has filled its table; it does not say
			    // whether any rows were found.
			    return 0;
			}
			catch (Exception e)
			{
				// Only the exception message is logged, tagged with this method's name; the caller
				// sees just -1.
				Logger.GetInstance().Log(e.Message, "GetDailyDriverActivityProtocol", "DBReports.cs");
				return -1;
			}
		}
        /// <summary>
        /// GetDailyDriverDateOfChart
        /// </summary>
        /// <returns>0 on success, -1 on error</returns>
        public int GetDailyDriverDateOfChart(
            string strSiteID,
            string m_strType,
            int iDisp,
            string startDate,
            string endDate,
            string[] strDriverName,
            string[] strDriverDate,
            string[] strDriverChartCode,
            string[] strDriverIdNumber,
            string strActivityDate,
            bool IntFlag,
            bool bSelectInd,
            ref DataSet dataSet)
        {
            // This method follows the same flow as GetDailyDriverActivityProtocol, but its
            // odometer and location columns come straight from V_DDAP1 for the whole chart and are
            // not split per activity date, and its first column is the chart start date.
            try
            {
                string strDistance = null;
                string strvolume = null;

                string strDistanceSet = null;
                string strVolumeSet = null;

                string strSpeed = null;
                string strSpeedSet = null;
                string strDriver = null;
                string strDriverSet = null;

                string distancecnv = "0";
                string volumecnv = "0";
                string speedcnv = "0";

                string strActString = null;

                // The unit rules match the first method: anything but Km uses 0.62137 for
                // distance, anything but Litre uses 0.22 for volume, and anything but Km/hr uses
                // 0.62137 for speed.
                if (Convert.ToString(Globals.GetInstance().Settings["Distance"]) == "Km")
                {
                    distancecnv = "1";
                    strDistance = ResourceHandler.GetValue("DDAP.DistanceInKM", Globals.GetInstance().Culture);
                    strDistanceSet = ResourceHandler.GetValue("DDAP.km", Globals.GetInstance().Culture);
                }
                else
                {
                    distancecnv = "0.62137";
                    strDistance = ResourceHandler.GetValue("DDAP.DistanceInM", Globals.GetInstance().Culture);
                    strDistanceSet = ResourceHandler.GetValue("DDAP.kmM", Globals.GetInstance().Culture);
                }
                if (Convert.ToString(Globals.GetInstance().Settings["Volume"]) == "Litre")
                {
                    volumecnv = "1";
                    strvolume = ResourceHandler.GetValue("DDAP.FuelConL", Globals.GetInstance().Culture);
                    strVolumeSet = ResourceHandler.GetValue("DDAP.LitreL", Globals.GetInstance().Culture);
                }
                else
                {
                    volumecnv = "0.22";
                    strvolume = ResourceHandler.GetValue("DDAP.FuelConG", Globals.GetInstance().Culture);
                    strVolumeSet = ResourceHandler.GetValue("DDAP.LitreG", Globals.GetInstance().Culture);
                }

                if (Convert.ToString(Globals.GetInstance().Settings["Speed"]) == "Km/hr")
                {
                    strSpeed = ResourceHandler.GetValue("DDAP.AvgSpdK", Globals.GetInstance().Culture);
                    strSpeedSet = ResourceHandler.GetValue("DDAP.AverageSpeedSK", Globals.GetInstance().Culture);
                    speedcnv = "1";
                }
                else
                {
                    strSpeed = ResourceHandler.GetValue("DDAP.AvgSpdM", Globals.GetInstance().Culture);
                    strSpeedSet = ResourceHandler.GetValue("DDAP.AverageSpeedSM", Globals.GetInstance().Culture);
                    speedcnv = "0.62137";
                }
                if (Convert.ToString(Globals.GetInstance().Settings["Consumption"]) == "UnitPerKm" || Convert.ToString(Globals.GetInstance().Settings["Consumption"]) == "UnitPerLitre")
                {
                    strDriver = ResourceHandler.GetValue("DDAP.Consumption", Globals.GetInstance().Culture);

                    strDriverSet = ResourceHandler.GetValue("DDAP.ConsumptionK", Globals.GetInstance().Culture);
                }
                else
                {
                    strDriver = ResourceHandler.GetValue("DDAP.Consumption1", Globals.GetInstance().Culture);

                    strDriverSet = ResourceHandler.GetValue("DDAP.ConsumptionK1", Globals.GetInstance().Culture);
                }

                string driverref = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                var pcConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // KF_ST_ODO and KF_FN_ODO are the chart's own readings scaled by the distance
                // factor, so a chart from 1000 to 1600 km reads 621.37 to 994.192 in miles. The
                // query returns kf_act_st_dt as its last column so that each row still carries its
                // activity date.
                var strSqlUsed =
                    "SELECT a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,CAST(a.KF_ST_ODO as float(8))*(Replace('" +
                    distancecnv +
                    "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,CAST(a.KF_FN_ODO as float(8))*(Replace('" + distancecnv + "',',','.')) as KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,CAST(b.Dst as float(8))*(Replace('" +
                    distancecnv + "',',','.')) as Dst,CAST(b.FC as float(8))*(Replace('" + volumecnv + "',',','.')) as FC,CAST(b.AvgSpd as float(8))*(Replace('" +
                    speedcnv +
                    "',',','.')) as AvgSpd,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,b.kf_act_st_dt FROM V_DDAP1 a,V_DDAP2 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND convert(datetime,convert(char(10),KF_CHART_ST_DT ,101),101) between convert(datetime,'" +
                    System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                    "',101) AND KF_DRV_CODE = @DriverCode AND ";

                var strSQL = new StringBuilder(strSqlUsed);
                // As in the first method, part 0 of the comma-split name is the surname and part 1
                // is the forename; a name without a comma makes the [1] access throw and ends in
                // -1.
                string[] strSplitString = strDriverName[iDisp].Split(',');

                // Names are compared as N'' literals here, as in the method above. Rows are
                // ordered by activity date and start time first.
                strSQL.Append(" (KF_SUR_NM = N'" + strSplitString[0].Replace("'", "''") + "') AND (KF_FOR_NM = N'" + strSplitString[1].Replace("'", "''") +
                                  "') group by a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,a.KF_ST_ODO,a.KF_FN_LOC,a.KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.Dst,b.FC,b.AvgSpd,a.KF_DRV_CODE,b.kf_act_st_tm,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,b.kf_act_st_dt ORDER BY b.kf_act_st_dt,b.ST,a.KF_DRV_CODE,a.VehRegNo,b.kf_act_st_tm");

                var strSQLFinal = strSQL.ToString();

                var pcCommand = pcConnection.CreateCommand();
                var pcDataAdapter = new SqlDataAdapter(strSQLFinal, pcConnection);
                // Only the driver code is bound here; the date range and the names are written
                // into the SQL text itself.
                pcDataAdapter.SelectCommand.Parameters.AddWithValue("@DriverCode", (object)strDriverIdNumber[iDisp] ?? DBNull.Value);
                pcDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // The activity rows go to table V_DDAP2, the same name the first method uses, and
                // the optional list below goes to V_DDAP21.
                pcDataAdapter.Fill(dataSet, "V_DDAP2");


                string strActivityStatus = ResourceHandler.GetValue("DDAP.Activitystatus", Globals.GetInstance().Culture);

                // The same conditions as in the first method decide whether V_DDAP21 is filled.
                if (!bSelectInd)
                {
                    if ((m_strType == "S") & IntFlag == true)
                    {
                        // A driver is excluded here when any V_DDAP1 chart of theirs starts inside
                        // the range; the check uses V_DDAP1 alone, with no join to V_DDAP2, and
                        // distinct removes repeated driver rows.
                        strActString = "Select distinct P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else '" + strActivityStatus + "' End" + " from KT_Driver P Where P.KF_SITE_CODE = @SiteID and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and " +
                                       " P.KF_DRV_CODE  not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe convert(datetime,convert(char(10),kf_Chart_st_dt ,101),101)  between\tconvert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";

                        if (driverref.Equals("Driver Code,Surname forename Order by reference"))
                        {
                            strActString += "  order by P.KF_DRV_ID_NO,P.KF_SUR_NM,P.KF_FOR_NM ";
                        }
                        else if (driverref.Equals("Name,Driver Code  Order By Surname, Forname"))
                        {
                            strActString += " order by P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO";
                        }
                        pcDataAdapter = new SqlDataAdapter(strActString, pcConnection);
                        pcDataAdapter.SelectCommand.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
                        pcDataAdapter.Fill(dataSet, "V_DDAP21");
                    }

                    if ((m_strType == "D") & IntFlag == true)
                    {
                        // Group scope works as in the first method, with the chart-start exclusion
                        // of type S above and an ORDER BY chosen by the same DriverReferenceName
                        // setting.
                        strActString = "Select distinct P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else '" + strActivityStatus + "' End" + " from KT_Driver P Where P.KF_DRV_CODE in(Select KF_DRV_CODE " + " from KT_DRIVER_CONFIG_GROUP where KF_GROUP_ID = @SiteID) and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and " + "P.KF_DRV_CODE  not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe convert(datetime,convert(char(10),kf_Chart_st_dt ,101),101)  between\tconvert(datetime,'" +
                                         System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";

                        if (driverref.Equals("Driver Code,Surname forename Order by reference"))
                        {
                            strActString += "  order by P.KF_DRV_ID_NO,P.KF_SUR_NM,P.KF_FOR_NM ";
                        }
                        else if (driverref.Equals("Name,Driver Code  Order By Surname, Forname"))
                        {
                            strActString += " order by P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO";
                        }
                        pcDataAdapter = new SqlDataAdapter(strActString, pcConnection);
                        pcDataAdapter.SelectCommand.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
                        pcDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                        pcDataAdapter.Fill(dataSet, "V_DDAP21");
                    }
                }

                return 0;
            }
            catch (Exception e)
            {
                // The error is logged under this method's name with the same file tag as the first
                // method; any table filled before the failure stays in dataSet.
                Logger.GetInstance().Log(e.Message, "GetDailyDriverDateOfChart", "DBReports.cs");
                return -1;
            }
        }
		#endregion
		#endregion
	}
	#endregion
}
