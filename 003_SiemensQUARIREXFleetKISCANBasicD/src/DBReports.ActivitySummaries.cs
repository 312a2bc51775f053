/*
 * Builds SQL Server report queries for vehicle activity summaries, driver activity summaries,
 * per-day driver activity protocols and vehicle group lists, and fills caller-supplied DataSets
 * with the results. Each public method reads its unit and ordering preferences from the Globals
 * settings, picks a query variant (activity date, chart date or reading date), appends an ORDER BY
 * chosen by a display setting, and fills a named table through a SqlDataAdapter on the
 * "CompanyDBSQL" connection using the global command timeout. Driver codes are passed as
 * @DrvCode0..n parameters whose names come from GetDriverCodeParameterNames, while vehicle
 * registrations, dates and the distance factor are written into the SQL text as literals. Each
 * public method returns 0 on success; on any exception it logs the message and returns -1, so
 * callers must check the return code instead of catching. The protocol methods also turn each
 * filled row's start date into a short weekday label.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Siemens.QUARIREX.Fleet.KISCAN.Common;
	public partial class DBReports
	{		
		
		/// <summary>
		/// GetVehActSummary
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <param name="strRptType"></param>
		/// <param name="strVehRegNo"></param>
		/// <param name="dsVehActSummary"></param>
		/// <returns></returns>
		public int GetVehActSummary(string startDate,string endDate,string strRptType,string[] strVehRegNo,ref DataSet dsVehActSummary)
		{
            // Everything runs inside the try, so an unparsable date, a missing setting or a SQL
            // error is logged and becomes a -1 return instead of an exception.
            try
            {
                // Starts as null; on the first pass, concatenating null with a string in C# yields
                // just the string, so no leading separator appears.
                string strvehreg = null;
                for (int i = 0; i < strVehRegNo.Length; i++)
                {
                    // Each registration becomes an N-prefixed Unicode literal, with embedded
                    // single quotes doubled. For example, {"AB1", "O'X"} becomes N'AB1',N'O''X'
                    // for the IN list.
                    strvehreg = strvehreg + "N'" + strVehRegNo[i].Replace("'", "''") + "'";
                    // The comma is added after every element except the last, so the list never
                    // ends with a separator.
                    if (i != (strVehRegNo.Length - 1))
                    {
                        strvehreg += ",";
                    }
                }
                // Distance factor applied in SQL: a "Distance" setting of "Km" uses 1, and any
                // other value scales the summed distance by 0.621.
                string DistUnit = "0";
                string strdist = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (strdist == "Km")
                {
                    DistUnit = "1";
                }
                else
                {
                    DistUnit = "0.621";
                }
                string VolUnit = "0";
                string strVol = Convert.ToString(Globals.GetInstance().Settings["Volume"]);
                if (strVol == "Litre")
                {
                    VolUnit = "1";
                }
                else
                {
                    VolUnit = "0.22";
                }
                // The same "CompanyDBSQL"/"SQLFlag" connection is used by every method here. The
                // adapter opens and closes it during Fill if it is not already open.
                SqlConnection conVehlist = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                // Report types are compared with localized resource values for the current
                // culture, so strRptType must be the text for that culture, not the resource key.
                if (strRptType.Equals(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                {
                    // Activity-date variant over V_VAS_ACTDATE. It sums shift, driving and
                    // non-driving totals and fuel per vehicle, and multiplies the summed DRV_DST
                    // by the factor, rounded to 2 places (100 km summed with factor 0.621 gives
                    // 62.1). Converting each date to char(10) style 101 and back drops the time of
                    // day, so BETWEEN includes the whole end day. CountDstNull counts the same
                    // vehicle code's rows in the range whose DRV_DST is null; these rows are
                    // skipped by SUM.
                    strQuery = @"select a.KF_VEH_ID_NO, a.KF_VEH_CODE,a.KF_VEH_REG_NO,sum(a.TotShift) " +
                        " TotShift, sum(a.TotDrv) TotDrv, sum(a.TotNonDrv) TotNonDrv, round(sum(a.DRV_DST)* (Replace('" +
                        DistUnit + @"',',','.')),2) Drv_Dst,sum(a.FL_USD) FL_USD, (select count(*) from V_VAS_ACTDATE d where d.KF_VEH_CODE=a.KF_VEH_CODE and d.DRV_DST IS NULL and convert(datetime,convert(char(10),d.KF_ACT_ST_DT ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                        @"',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                        @"',101)) as CountDstNull from V_VAS_ACTDATE a where convert(datetime,convert(char(10),a.KF_ACT_ST_DT ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                        @"',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                        @"',101) and a.KF_VEH_REG_NO IN (" + strvehreg +
                        ")group by a.KF_VEH_CODE, a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }
                else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                {
                    // Chart-date variant. It has the same columns and grouping as the
                    // activity-date query, but reads V_VAS_CHARTDATE and filters both the outer
                    // rows and the CountDstNull subquery on KF_CHART_ST_DT.
                    strQuery = @"select a.KF_VEH_ID_NO, a.KF_VEH_CODE,a.KF_VEH_REG_NO,sum(a.TotShift) " +
                        " TotShift, sum(a.TotDrv) TotDrv, sum(a.TotNonDrv) TotNonDrv, round(sum(a.DRV_DST)* (Replace('" +
                        DistUnit + @"',',','.')),2) Drv_Dst,sum(a.FL_USD) FL_USD, (select count(*) from V_VAS_CHARTDATE d where d.KF_VEH_CODE=a.KF_VEH_CODE and d.DRV_DST IS NULL and convert(datetime,convert(char(10),d.KF_CHART_ST_DT ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                        @"',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                        @"',101)) as CountDstNull " +
                        " from V_VAS_CHARTDATE a where convert(datetime,convert(char(10),a.KF_CHART_ST_DT ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                        @"',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                        @"',101) and a.KF_VEH_REG_NO IN (" + strvehreg +
                        ") group by a.KF_VEH_CODE, a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";

                }
                else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                {
                    // The reading-date variant filters the outer rows and its CountDstNull
                    // subquery on KF_CHART_READ_DATE.
                    strQuery = @"select a.KF_VEH_ID_NO, a.KF_VEH_CODE,a.KF_VEH_REG_NO,sum(a.TotShift) " +
                        " TotShift, sum(a.TotDrv) TotDrv, sum(a.TotNonDrv) TotNonDrv, round(sum(a.DRV_DST)* (Replace('" +
                        DistUnit + @"',',','.')),2) Drv_Dst,sum(a.FL_USD) FL_USD, (select count(*) from V_VAS_CHARTDATE d where d.KF_VEH_CODE=a.KF_VEH_CODE and d.DRV_DST IS NULL and convert(datetime,convert(char(10),d.KF_CHART_READ_DATE ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                        @"',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                        @"',101)) as CountDstNull " +
                        " from V_VAS_CHARTDATE a where convert(datetime,convert(char(10),a.KF_CHART_READ_DATE ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                        @"',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                        @"',101) and a.KF_VEH_REG_NO IN (" + strvehreg +
                        ") group by a.KF_VEH_CODE, a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }

                // Sort order comes from the exact "VehicleRegistrationDisplay" setting text. Any
                // other value leaves the query without an ORDER BY, so row order is up to the
                // server.
                string strRegDisp = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                if (strRegDisp.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strQuery += " order by a.KF_VEH_REG_NO";
                }
                else if (strRegDisp.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    // Code order sorts by vehicle id number first and uses the registration as a
                    // tiebreaker.
                    strQuery += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
                }

                SqlDataAdapter objdadetails = new SqlDataAdapter(strQuery, conVehlist);
                // Turning constraints off lets Fill load rows that would break keys or constraints
                // defined on a typed DataSet, without throwing.
                dsVehActSummary.EnforceConstraints = false;
                objdadetails.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Callers read the result from table "V_DRIVER_OVERVIEW1". Fill adds rows to that
                // table if it already exists in the DataSet, or creates it if it does not.
                objdadetails.Fill(dsVehActSummary, "V_DRIVER_OVERVIEW1");
                int intRows = dsVehActSummary.Tables["V_DRIVER_OVERVIEW1"].Rows.Count;
                return 0;
            }
            catch (Exception eobj)
            {
                // Only the exception message is logged, and the caller sees just -1.
                Logger.GetInstance().Log("Error : " + eobj.Message, "GetVehActSummary", "DBReports.cs");
                return -1;
            }
		}
		/// <summary>
		/// GetDriverActivitySummary
		/// </summary>
		/// <param name="strStDate"></param>
		/// <param name="strEdDate"></param>
		/// <param name="strDrvCode"></param>
		/// <returns></returns>
		public int GetDriverActivitySummary(string strStDate,string strEdDate,string[] strDrvCode,string strRptType,ref DataSet ds)
		{
            // Same contract as the vehicle summary: 0 on success, -1 after logging on any
            // exception.
            try
            {
                // Builds one placeholder per driver code (for example, three codes give
                // "@DrvCode0,@DrvCode1,@DrvCode2"). The count comes from the same array that is
                // later passed to AddDriverCodeParameters on the command.
                string strCode = GetDriverCodeParameterNames(strDrvCode.Length);
                string DistUnit = "0";
                string strdist = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (strdist == "Km")
                {
                    DistUnit = "1";
                }
                else
                {
                    DistUnit = "0.621";
                }
                string strQuery = null;
                SqlConnection conNew = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");


                // Activity-date variant over V_DAS joined to KT_DRIVER. It groups per driver
                // identity and name. isnull turns a missing sum into 0, and TotDays counts
                // distinct KF_ACT_ST_DT values.
                if (strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                {
                    strQuery = "select b.KF_DRV_ID_NO DrvIdNo, b.KF_SUR_NM,b.KF_FOR_NM,count(distinct a.KF_ACT_ST_DT) TotDays, "
                        + "sum(a.TotShift) TotShift, isnull(sum(a.TotDrv),0) TotDrv, isnull(sum(a.TotAct),0) TotAct, "
                        + "isnull(sum(a.TotPass),0) TotPass, isnull(sum(a.DAP),0) DAP, isnull(sum(a.TotRest),0) TotRest, "
                        + "sum(DrvDst)*(Replace('" + DistUnit + "',',','.')) DrvDst "
                        + "from V_DAS a, KT_DRIVER b where a.KF_DRV_CODE = b.KF_DRV_CODE AND "
                        + "convert(datetime,convert(char(10),a.KF_ACT_ST_DT ,101),101) between convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy")
                        + "',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")
                        + "',101) and a.KF_DRV_CODE IN (" + strCode + ") group by b.KF_DRV_ID_NO,b.KF_SUR_NM,b.KF_FOR_NM";

                }
                else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                {
                    // Chart-date variant. Totals come from V_CHARTSUMMARY joined by chart code.
                    // TotShift is the sum of driving, active, passive and resting time, and DAP is
                    // driving plus active plus passive. Distance comes from V_Driver_Overview,
                    // scaled by the unit factor.
                    strQuery = "select a.DrvIdNo,b.KF_SUR_NM, b.KF_FOR_NM,count(distinct a.kf_chart_st_dt) TotDays,sum(c.KF_TOT_DRIVING+c.KF_TOT_ACTIVE+c.KF_TOT_PASSIVE+c.KF_TOT_RESTING) TotShift, sum(c.KF_TOT_DRIVING) TotDrv, sum(c.KF_TOT_Active) TotAct, sum(c.KF_TOT_Passive) TotPass, sum(c.KF_TOT_DRIVING+c.KF_TOT_Active+c.KF_TOT_Passive) DAP, sum(c.KF_TOT_Resting) TotRest, sum(a.DRV_DST)* (Replace('" + DistUnit + "',',','.')) DrvDst "
                        + "from V_Driver_Overview a, KT_DRIVER b, V_CHARTSUMMARY c where a.KF_DRV_CODE=b.KF_DRV_CODE and a.KF_CHART_CODE=c.KF_CHART_CODE AND "
                        + "convert(datetime,convert(char(10),a.KF_CHART_ST_DT ,101),101) between convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy")
                        + "',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")
                        + "',101) and a.KF_DRV_CODE IN (" + strCode + ") group by a.DrvIdNo,b.KF_SUR_NM,b.KF_FOR_NM";
                }
                else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                {
                    // Reading-date variant. It is identical to the chart-date query except that
                    // the date range is tested against the chart summary's KF_CHART_READ_DATE.
                    strQuery = "select a.DrvIdNo,b.KF_SUR_NM, b.KF_FOR_NM,count(distinct a.kf_chart_st_dt) TotDays,sum(c.KF_TOT_DRIVING+c.KF_TOT_ACTIVE+c.KF_TOT_PASSIVE+c.KF_TOT_RESTING) TotShift, sum(c.KF_TOT_DRIVING) TotDrv, sum(c.KF_TOT_Active) TotAct, sum(c.KF_TOT_Passive) TotPass, sum(c.KF_TOT_DRIVING+c.KF_TOT_Active+c.KF_TOT_Passive) DAP, sum(c.KF_TOT_Resting) TotRest, sum(a.DRV_DST)* (Replace('" + DistUnit + "',',','.')) DrvDst "
                        + "from V_Driver_Overview a, KT_DRIVER b, V_CHARTSUMMARY c where a.KF_DRV_CODE=b.KF_DRV_CODE and a.KF_CHART_CODE=c.KF_CHART_CODE AND "
                        + "convert(datetime,convert(char(10),c.KF_CHART_READ_DATE ,101),101) between convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy")
                        + "',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")
                        + "',101) and a.KF_DRV_CODE IN (" + strCode + ") group by a.DrvIdNo,b.KF_SUR_NM,b.KF_FOR_NM";
                }

                // The stored DriverReferenceName setting is used as part of a resource key and
                // looked up for the current culture. The result is then compared with the
                // localized texts of the two known orderings. If the setting matches neither, no
                // ORDER BY is added.
                string drvordercode = Convert.ToString(ResourceHandler.GetValue("DriverReferenceName." + Globals.GetInstance().Settings["DriverReferenceName"].ToString(), Globals.GetInstance().Culture));
                if (drvordercode.Equals(ResourceHandler.GetValue("DriverReferenceName.Driver Code,Surname forename Order by reference", Globals.GetInstance().Culture)))
                {
                    strQuery += " order by DrvIdNo,b.KF_SUR_NM,b.KF_FOR_NM";
                }
                else if (drvordercode.Equals(ResourceHandler.GetValue("DriverReferenceName.Name,Driver Code  Order By Surname, Forname", Globals.GetInstance().Culture)))
                {
                    strQuery += " order by b.KF_SUR_NM,b.KF_FOR_NM,DrvIdNo";
                }


                // Set before Fill so that rows conflicting with constraints defined on the
                // supplied DataSet do not raise errors.
                ds.EnforceConstraints = false;
                SqlDataAdapter objdadetails = new SqlDataAdapter(strQuery, conNew);
                // Binds the driver code values to the placeholders written into the IN list. It
                // must run on the same command before Fill executes it.
                AddDriverCodeParameters(objdadetails.SelectCommand, strDrvCode);
                objdadetails.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Results go into the "V_DRIVER_OVERVIEW" table of the supplied DataSet.
                objdadetails.Fill(ds, "V_DRIVER_OVERVIEW");
                return 0;
            }
            catch (Exception eobj)
            {
                Logger.GetInstance().Log("Error : " + eobj.Message, "GetDriverActivitySummary", "DBReports.cs");
                return -1;
            }
		}
		
		/// <summary>
		/// GetDriverActivityProtocol
		/// </summary>
		/// <param name="strStDate"></param>
		/// <param name="strEdDate"></param>
		/// <param name="strCode"></param>
		/// <param name="ds"></param>
		/// <returns></returns>
		public int GetDriverActivityProtocol(string strStDate,string strEdDate,string strCode, ref DataSet ds)
		{
			// Takes driver codes as one comma-separated string and produces one row per chart and
			// activity date, with a weekday label added afterwards.
			try
			{
                // Same distance factor rule: 1 for "Km", otherwise 0.621.
                string DistUnit = "0";
                string strdist = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (strdist == "Km")
                {
                    DistUnit = "1";
                }
                else
                {
                    DistUnit = "0.621";
                }
                SqlConnection conNew = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                // Empty entries are dropped, so "12,,34," gives {"12","34"}. Entries are not
                // trimmed, so a space after a comma stays part of the code.
                string[] drvCodes = strCode.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                // ChartStTm is the earliest activity start on the same calendar day of the chart.
                // ChartFnTm is the latest start plus duration among activities with KF_SPLIT_FLAG
                // 0 or 2. The duration columns come from dbo.GetActDuration, and distance from
                // dbo.DrvDist scaled by the unit factor. Date filtering uses the same style 101
                // round trip, which strips the time so the end day is inclusive.
                strQuery = " select b.kf_act_st_dt as KF_CHART_ST_DT,a.KF_DRV_ID_NO as DrvIdNo,a.KF_SUR_NM,a.KF_FOR_NM, " +
                      " (select min(b1.kf_act_st_tm) from KT_CHART_ACTIVITY b1 where b.kf_chart_code=b1.kf_chart_code and " +
                      " convert(datetime,convert(char(10),b.kf_act_st_dt ,101),101)  = " +
                      " convert(datetime,convert(char(10),b1.kf_act_st_dt ,101),101)) as ChartStTm,  " +
                       " (select max(b1.kf_act_st_tm + b1.kf_act_dur) from KT_CHART_ACTIVITY b1 where b.kf_chart_code=b1.kf_chart_code and " +
                      " convert(datetime,convert(char(10),b.kf_act_st_dt ,101),101)  = " +
                      " convert(datetime,convert(char(10),b1.kf_act_st_dt ,101),101) and b1.KF_SPLIT_FLAG IN (0,2)) as ChartFnTm," +
                      "dbo.GetActDuration(b.kf_act_st_dt,b.KF_Chart_Code,'',3) as TotShift,dbo.GetActDuration(b.kf_act_st_dt,b.KF_Chart_Code,'D',1) as TotDrv,dbo.GetActDuration(b.kf_act_st_dt,b.KF_Chart_Code,'A',1) as TotAct,dbo.GetActDuration(b.kf_act_st_dt,b.KF_Chart_Code,'P',1) as TotPass,dbo.GetActDuration(b.kf_act_st_dt,b.KF_Chart_Code,'',2) as DAP,dbo.GetActDuration(b.kf_act_st_dt,b.KF_Chart_Code,'R',1) as TotRest,a.VehRegNo," +
                      " dbo.DrvDist(a.KF_CHART_CODE, b.kf_act_st_dt) *(Replace('" + DistUnit + "',',','.'))  as DrvDst" +
                      ",a.KF_DRV_CODE from V_DDAP1 a, V_DDAP2 b where a.KF_CHART_CODE=b.KF_CHART_CODE " +
                      " AND convert(datetime,convert(char(10),kf_act_st_dt ,101),101) between convert(datetime,'" +
                    DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" +
                    DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) AND KF_DRV_CODE IN (" + GetDriverCodeParameterNames(drvCodes.Length) + ")";
                // Grouping on the chart, driver, vehicle and distance fields plus b.kf_act_st_dt
                // collapses the joined activity rows, so each combination yields one row.
                strQuery += " group by a.KF_CHART_CODE, a.VehIdNo,a.VehRegNo,a.KF_FOR_NM,a.KF_SUR_NM,a.KF_DRV_CODE,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DST_NSPLIT,"+
                    "a.KF_DST_FSPLIT,a.KF_DST_SSPLIT,a.KF_DRV_DST,b.kf_act_st_dt,b.kf_chart_code";

                // Here the raw setting text is compared directly, without the resource lookup used
                // in GetDriverActivitySummary. ChartStTm, a select-list alias, can appear in ORDER
                // BY in SQL Server.
                string drvordercode = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (drvordercode.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strQuery += " ORDER BY a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.kf_act_st_dt,ChartStTm";
                }
                else if (drvordercode.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strQuery += " ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.kf_act_st_dt,ChartStTm";
                }
                SqlDataAdapter objdadetails = new SqlDataAdapter(strQuery, conNew);
                AddDriverCodeParameters(objdadetails.SelectCommand, drvCodes);
                objdadetails.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                objdadetails.Fill(ds, "KT_DRIVER_OVERVIEW");
                // The row count is read once after Fill, so the loop below covers every row in the
                // table, including any that were already there before this call.
                int intRows = ds.Tables["KT_DRIVER_OVERVIEW"].Rows.Count;

                // Taken from the current thread culture, so the label separator follows the user's
                // locale.
                string strSeparate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                string StrWeek = null;
                for (int i = 0; i < intRows; i++)
                {
                    // The date passes through ToShortDateString and CommonFunctions.StringToDate
                    // before formatting. KF_CHART_ST_DT must be convertible to DateTime; a DBNull
                    // value throws, and the method then returns -1.
                    DateTime objDateTime = Convert.ToDateTime(ds.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_CHART_ST_DT"]);
                    string strDateTime = objDateTime.ToShortDateString();
                    DateTime objDate = CommonFunctions.StringToDate(strDateTime);
                    // Produces an abbreviated weekday, the day and the month. For 15 March 2024
                    // under a culture with "/" as separator, this gives "Fri 15/03".
                    StrWeek = objDate.ToString("ddd dd" + strSeparate + "MM");
                    // The query returns no KF_DATE column, so the table in ds must already define
                    // it. Otherwise the assignment throws and the method returns -1.
                    ds.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_DATE"] = StrWeek;

                }
                return 0;
            }
            catch (Exception eobj)
            {
                Logger.GetInstance().Log("Error : " + eobj.Message, "GetDriverActivityProtocol", "DBReports.cs");
                return -1;
            }
			
		}
       
		/// <summary>
		/// GetDriverActivityProtocolDateOfChart
		/// </summary>
		/// <param name="strStDate"></param>
		/// <param name="strEdDate"></param>
		/// <param name="strCode"></param>
		/// <param name="ds"></param>
		/// <returns></returns>
		public int GetDriverActivityProtocolDateOfChart(string strStDate,string strEdDate,string strCode, ref DataSet ds)
		{
			// Chart-date protocol: one row per chart from V_DRIVER_OVERVIEW, with start and finish
			// times taken from the chart summary rather than computed from activities.
			try
			{
                string DistUnit = "0";
                string strdist = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (strdist == "Km")
                {
                    DistUnit = "1";
                }
                else
                {
                    DistUnit = "0.621";
                }
                SqlConnection conNew = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                // Same splitting rule as GetDriverActivityProtocol: empty entries are removed, and
                // the remaining count sets the number of @DrvCode placeholders.
                string[] drvCodes = strCode.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Totals are read as stored in V_DRIVER_OVERVIEW. VehRegNo comes from
                // dbo.GetVehRegNo on the chart summary's vehicle code, and only DRV_DST is scaled
                // by the unit factor. The chart start date filters the range, with the time
                // stripped so the end day is inclusive.
                strQuery = "select a.KF_CHART_ST_DT,a.DrvIdNo,c.KF_SUR_NM,c.KF_FOR_NM, "
                    + "b.KF_CHART_ST_TM as ChartStTm,b.KF_CHART_FN_TM as ChartFnTm,"
                    + "a.TotShift,a.TotDrv,a.TotAct,a.TotPass,a.DAP,a.TotRest,dbo.GetVehRegNo(b.KF_VEH_CODE) as VehRegNo,"
                    + " a.DRV_DST * (Replace('" + DistUnit + "',',','.')) as DrvDst,a.KF_DRV_CODE "
                    + "from V_DRIVER_OVERVIEW a, V_CHARTSUMMARY b, KT_DRIVER c where a.KF_CHART_CODE=b.KF_CHART_CODE "
                    + " AND a.KF_DRV_CODE=c.KF_DRV_CODE AND "
                    + "convert(datetime,convert(char(10),a.KF_CHART_ST_DT ,101),101) between convert(datetime,'"
                    + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
                    + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) AND a.KF_DRV_CODE IN ("
                    + GetDriverCodeParameterNames(drvCodes.Length) + ")";

                // Uses the raw setting text. Both orderings end with the chart date and ChartStTm,
                // so one driver's charts appear in time order.
                string drvordercode = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (drvordercode.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strQuery += " ORDER BY c.KF_DRV_ID_NO,c.KF_SUR_NM,c.KF_FOR_NM,a.KF_CHART_ST_DT,ChartStTm";
                }
                else if (drvordercode.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strQuery += " ORDER BY c.KF_SUR_NM,c.KF_FOR_NM,c.KF_DRV_ID_NO,a.KF_CHART_ST_DT,ChartStTm";
                }
                SqlDataAdapter objdadetails = new SqlDataAdapter(strQuery, conNew);
                // Must be called on the adapter's own SelectCommand so that the placeholders in
                // the IN list get values before Fill runs.
                AddDriverCodeParameters(objdadetails.SelectCommand, drvCodes);
                objdadetails.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                objdadetails.Fill(ds, "KT_DRIVER_OVERVIEW");

                // The loop below adds the KF_DATE weekday label to every row, using the same rules
                // as in GetDriverActivityProtocol.
                int intRows = ds.Tables["KT_DRIVER_OVERVIEW"].Rows.Count;
                string strSeparate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                string StrWeek = null;
                for (int i = 0; i < intRows; i++)
                {
                    DateTime objDateTime = Convert.ToDateTime(ds.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_CHART_ST_DT"]);
                    string strDateTime = objDateTime.ToShortDateString();
                    DateTime objDate = CommonFunctions.StringToDate(strDateTime);
                    StrWeek = objDate.ToString("ddd dd" + strSeparate + "MM");
                    ds.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_DATE"] = StrWeek;

                }
                return 0;
            }
            catch (Exception eobj)
            {
                Logger.GetInstance().Log("Error : " + eobj.Message, "GetDriverActivityProtocolDateOfChart", "DBReports.cs");
                return -1;
            }
			
		}
		/// <summary>
		/// GetDriverActivityProtocolReadingDate
		/// </summary>
		/// <param name="strStDate"></param>
		/// <param name="strEdDate"></param>
		/// <param name="strCode"></param>
		/// <param name="ds"></param>
		/// <returns></returns>
		public int GetDriverActivityProtocolReadingDate(string strStDate,string strEdDate,string strCode, ref DataSet ds)
		{
			// Reading-date protocol. It matches the chart-date variant in columns and ordering,
			// but selects charts by when they were read, not by when they started.
			try
			{
                string DistUnit = "0";
                string strdist = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (strdist == "Km")
                {
                    DistUnit = "1";
                }
                else
                {
                    DistUnit = "0.621";
                }
                SqlConnection conNew = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                // Same splitting rule: commas separate the codes, empty entries are removed, and
                // values are not trimmed.
                string[] drvCodes = strCode.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // The range is tested against the chart summary's KF_CHART_READ_DATE. The label
                // below is still built from KF_CHART_ST_DT, so rows can carry dates outside the
                // requested range.
                strQuery = "select a.KF_CHART_ST_DT,a.DrvIdNo,c.KF_SUR_NM,c.KF_FOR_NM, "
                    + "b.KF_CHART_ST_TM as ChartStTm,b.KF_CHART_FN_TM as ChartFnTm,"
                    + "a.TotShift,a.TotDrv,a.TotAct,a.TotPass,a.DAP,a.TotRest,dbo.GetVehRegNo(b.KF_VEH_CODE) as VehRegNo,"
                    + " a.DRV_DST * (Replace('" + DistUnit + "',',','.')) as DrvDst,a.KF_DRV_CODE "
                    + "from V_DRIVER_OVERVIEW a, V_CHARTSUMMARY b, KT_DRIVER c where a.KF_CHART_CODE=b.KF_CHART_CODE "
                    + " AND a.KF_DRV_CODE=c.KF_DRV_CODE AND "
                    + "convert(datetime,convert(char(10),b.KF_CHART_READ_DATE ,101),101) between convert(datetime,'"
                    + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
                    + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) AND a.KF_DRV_CODE IN ("
                    + GetDriverCodeParameterNames(drvCodes.Length) + ")";
                // Without a matching DriverReferenceName setting, no ORDER BY is added.
                string drvordercode = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (drvordercode.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strQuery += " ORDER BY c.KF_DRV_ID_NO,c.KF_SUR_NM,c.KF_FOR_NM,a.KF_CHART_ST_DT,ChartStTm";
                }
                else if (drvordercode.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strQuery += " ORDER BY c.KF_SUR_NM,c.KF_FOR_NM,c.KF_DRV_ID_NO,a.KF_CHART_ST_DT,ChartStTm";
                }
                SqlDataAdapter objdadetails = new SqlDataAdapter(strQuery, conNew);
                AddDriverCodeParameters(objdadetails.SelectCommand, drvCodes);
                objdadetails.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Fills "KT_DRIVER_OVERVIEW", the same table name used by the other two protocol
                // methods.
                objdadetails.Fill(ds, "KT_DRIVER_OVERVIEW");

                int intRows = ds.Tables["KT_DRIVER_OVERVIEW"].Rows.Count;
                string strSeparate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                string StrWeek = null;
                // Each row gets KF_DATE in the form "ddd dd<separator>MM", built from its chart
                // start date.
                for (int i = 0; i < intRows; i++)
                {
                    DateTime objDateTime = Convert.ToDateTime(ds.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_CHART_ST_DT"]);
                    string strDateTime = objDateTime.ToShortDateString();
                    DateTime objDate = CommonFunctions.StringToDate(strDateTime);
                    StrWeek = objDate.ToString("ddd dd" + strSeparate + "MM");
                    ds.Tables["KT_DRIVER_OVERVIEW"].Rows[i]["KF_DATE"] = StrWeek;
                }

                return 0;
            }
            catch (Exception eobj)
            {
                Logger.GetInstance().Log("Error : " + eobj.Message, "GetDriverActivityProtocolReadingDate", "DBReports.cs");
                return -1;
            }
			
		}
        /// <summary>
        /// Get vehicle list and Group list when gtype Driver
        /// </summary>
        /// <param name="strType"></param>
        /// <param name="strSiteCode"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public int GetCVehicleGpList(string strType, string strSiteCode, ref DataSet ds)
        {
            // Returns vehicle id, registration and configuration group code. Here the id number is
            // exposed under the column name KF_VEH_CODE.
            try
            {
                SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                // "S" treats strSiteCode as a site code and returns every group membership of that
                // site's vehicles.
                if (strType == "S")
                    strQuery = "SELECT b.KF_VEH_ID_NO KF_VEH_CODE, b.KF_VEH_REG_NO, c.KF_GROUP_CODE FROM KT_VEHICLE_CONFIG_GROUP a, KT_VEHICLE b,  KT_CONFIGURATION_GROUP c where a.KF_VEH_CODE = b.KF_VEH_CODE AND a.KF_GROUP_ID = c.KF_GROUP_ID AND b.KF_SITE_CODE = @SiteCode";
                else if (strType == "V")
                    strQuery = "SELECT b.KF_VEH_ID_NO KF_VEH_CODE, b.KF_VEH_REG_NO, c.KF_GROUP_CODE FROM KT_VEHICLE_CONFIG_GROUP a, KT_VEHICLE b, KT_CONFIGURATION_GROUP c WHERE a.KF_VEH_CODE = b.KF_VEH_CODE AND a.KF_GROUP_ID = c.KF_GROUP_ID AND a.KF_VEH_CODE IN (SELECT KF_VEH_CODE FROM KT_VEHICLE_CONFIG_GROUP WHERE KF_GROUP_ID = @SiteCode)";

                // Registration-mark order sorts by registration and uses the id as a tiebreaker.
                // Code order reverses the two.
                string regordercode = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                if (regordercode.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strQuery += " order by b.KF_VEH_REG_NO, b.KF_VEH_ID_NO";
                }
                else if (regordercode.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strQuery += " order by b.KF_VEH_ID_NO, b.KF_VEH_REG_NO";
                }
                SqlDataAdapter objdadetails = new SqlDataAdapter(strQuery, con);
                // The value is bound as a parameter, not written into the SQL. A null strSiteCode
                // is sent as an empty string.
                objdadetails.SelectCommand.Parameters.AddWithValue("@SiteCode", strSiteCode ?? string.Empty);
                objdadetails.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Rows go into the "KT_VEHICLE_CONFIG_GROUP" table of the supplied DataSet.
                objdadetails.Fill(ds, "KT_VEHICLE_CONFIG_GROUP");
                return 0;
            }
            catch (Exception eobj)
            {
                Logger.GetInstance().Log("Error : " + eobj.Message, "GetCVehicleGpList", "DBReports.cs");
                return -1;
            }
        }

        private static string GetDriverCodeParameterNames(int count)
        {
            string names = string.Empty;
            for (int i = 0; i < count; i++)
            {
                // The comma goes before every name except the first, so the list has no leading or
                // trailing separator.
                if (i > 0)
                {
                    names += ",";
                }
                names += "@DrvCode" + i;
            }
            return names;
        }
    }
}
