/*
 * Builds and runs a per-driver activity summary query for a date range and loads its rows into a
 * caller-supplied DataSet. Application settings decide which of up to three extra time-window
 * columns are added, what activity codes and minute bounds each one passes to a SQL function, the
 * distance unit factor and the sort order. The report type string chooses the source views and the
 * date column that filters the range. Driver codes go to the query as numbered SQL parameters,
 * while everything else is concatenated into the SQL text. After the fill, the ChartStDt column of
 * every row is overwritten with a short day-and-month label.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    { 
        /// <summary>
        /// Returns 0 once the query has filled ds and the labels are rewritten, or -1 if any step
        /// throws; the exception is logged and not rethrown. strStDate and strEdDate must parse
        /// with DateTime.Parse, and each element of strDrvCode becomes one query parameter. A query
        /// is built only when strRptType equals one of three localized resource values. ds is
        /// filled in place and is never replaced, and a null ds throws at its first use and yields
        /// -1.
        /// </summary>
        public int GetDailyDriverActivitySpPeriodSummary(string strStDate, string strEdDate, string[] strDrvCode, string strRptType, ref DataSet ds)
        {
            try
            {
                // strch collects the Period1 activity code list, one entry per flag in the order
                // driving, available, passive, resting. Each entry is that activity's code when
                // its flag is set, or 0 when it is not.
                string strch = null;
                string strPeriod1 = null;
                string strFldPeriod1 = null;
                string strFldPeriod2 = null;
                string strFldPeriod3 = null;
                // Because strChartVal starts as "0" and is never null afterwards, every null check
                // below is false and each later entry is appended with a leading comma, giving
                // four comma-separated values.
                string strChartVal = "0";

                // Each setting goes through Convert.ToBoolean, which throws on a value it cannot
                // parse; that exception reaches the catch and the method returns -1. Since the
                // result is a bool, exactly one branch of each true/false pair runs.
                if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1"]) == true)
                {
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Driving"]) == true)
                    {
                        strChartVal = "1";
                        strch = strChartVal;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Driving"]) == false)
                    {
                        // strch is set to "0" and then to strChartVal, which is still "0" at this
                        // point, so both assignments leave the same value.
                        strch = "0";
                        strch = strChartVal;
                    }
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Available"]) == true)
                    {
                        if (strChartVal == null)
                            strChartVal = "2";
                        else
                            strChartVal = ",2";
                        strch = strch + strChartVal;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Available"]) == false)
                    {
                        if (strChartVal == null)
                            strChartVal = "0";
                        else
                            strChartVal = ",0";
                        strch = strch + strChartVal;
                    }
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Passive"]) == true)
                    {
                        if (strChartVal == null)
                            strChartVal = "3";
                        else
                            strChartVal = ",3";
                        strch = strch + strChartVal;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Passive"]) == false)
                    {
                        if (strChartVal == null)
                            strChartVal = "0";
                        else
                            strChartVal = ",0";
                        strch = strch + strChartVal;
                    }
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Resting"]) == true)
                    {
                        if (strChartVal == null)
                            strChartVal = "4";
                        else
                            strChartVal = ",4";
                        strch = strch + strChartVal;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Resting"]) == false)
                    {
                        if (strChartVal == null)
                            strChartVal = "0";
                        else
                            strChartVal = ",0";
                        strch = strch + strChartVal;
                    }
                    // Example: Driving on, Available off, Passive on and Resting on give strch
                    // "1,0,3,4"; all four off give "0,0,0,0".
                    strPeriod1 = strch;

                    // Period1From is read as hh:mm and converted to minutes since midnight from
                    // the first two characters and the fourth and fifth characters, so "07:30"
                    // becomes 7*60+30 = 450. A value shorter than five characters makes Substring
                    // throw, and a non-numeric field makes Convert.ToInt32 throw.
                    string fromPeriod1 = Globals.GetInstance().Settings["Period1From"].ToString();
                    fromPeriod1 = Convert.ToString(Convert.ToInt32(fromPeriod1.Substring(0, 2)) * 60 + Convert.ToInt32(fromPeriod1.Substring(3, 2)));
                    string toPeriod1 = Globals.GetInstance().Settings["Period1To"].ToString();
                    toPeriod1 = Convert.ToString(Convert.ToInt32(toPeriod1.Substring(0, 2)) * 60 + Convert.ToInt32(toPeriod1.Substring(3, 2)));

                    // The minute bounds and the code list are spliced in as literal text, so the
                    // four codes become four separate function arguments, e.g. ",
                    // dbo.GetPeriodduration(a.KF_ACT_ST_DT,450,1020,
                    // b.KF_DRV_CODE,1,0,3,4,a.KF_CHART_CODE,1) as Period1". The activity-date
                    // report passes the activity start date first, and the other two reports call
                    // GetPerioddurationDate without it. If no report type matches, strFldPeriod1
                    // stays null and adds nothing to the select list.
                    if (strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                        strFldPeriod1 = ", dbo.GetPeriodduration(a.KF_ACT_ST_DT," + fromPeriod1 + "," + toPeriod1 + ", b.KF_DRV_CODE," + strPeriod1 + ",a.KF_CHART_CODE,1) as Period1";
                    else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                        strFldPeriod1 = ", dbo.GetPerioddurationDate(" + fromPeriod1 + "," + toPeriod1 + ",b.KF_DRV_CODE," + strPeriod1 + ",a.KF_CHART_CODE,1) as Period1";
                    else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                        strFldPeriod1 = ", dbo.GetPerioddurationDate(" + fromPeriod1 + "," + toPeriod1 + ", b.KF_DRV_CODE," + strPeriod1 + ",a.KF_CHART_CODE,1) as Period1";
                }
                else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1"]) == false)
                {
                    // An empty string leaves the select list unchanged when this window is
                    // switched off; the Period2 and Period3 branches do the same.
                    strFldPeriod1 = "";
                }
                string strTemp1 = null;
                // Unlike Period1, strChartVal1 starts null. The Driving branch always sets it to
                // "1" or "0" first, though, so the later entries still get a leading comma and the
                // result has the same four-value shape.
                string strChartVal1 = null;
                if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2"]) == true)
                {
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Driving"].ToString()) == true)
                    {
                        strChartVal1 = "1";
                        strTemp1 = strChartVal1;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Driving"].ToString()) == false)
                    {
                        strChartVal1 = "0";
                        strTemp1 = strChartVal1;
                    }
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Available"]) == true)
                    {
                        if (strChartVal1 == null)
                            strChartVal1 = "2";
                        else
                            strChartVal1 = ",2";
                        strTemp1 = strTemp1 + strChartVal1;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Available"]) == false)
                    {
                        if (strChartVal1 == null)
                            strChartVal1 = "0";
                        else
                            strChartVal1 = ",0";
                        strTemp1 = strTemp1 + strChartVal1;
                    }

                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Passive"]) == true)
                    {
                        if (strChartVal1 == null)
                            strChartVal1 = "3";
                        else
                            strChartVal1 = ",3";
                        strTemp1 = strTemp1 + strChartVal1;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Passive"]) == false)
                    {
                        if (strChartVal1 == null)
                            strChartVal1 = "0";
                        else
                            strChartVal1 = ",0";
                        strTemp1 = strTemp1 + strChartVal1;
                    }

                    // Resting is tested with two independent ifs instead of if/else. Because the
                    // setting is either true or false, exactly one of them appends its entry.
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Resting"]) == true)
                    {
                        if (strChartVal1 == null)
                        {
                            strChartVal1 = "4";
                        }
                        else
                        {
                            strChartVal1 = ",4";
                        }
                        strTemp1 = strTemp1 + strChartVal1;
                    }
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Resting"]) == false)
                    {
                        if (strChartVal1 == null)
                        {
                            strChartVal1 = "0";
                        }
                        else
                        {
                            strChartVal1 = ",0";
                        }
                        strTemp1 = strTemp1 + strChartVal1;
                    }

                    // This is the same hh:mm to minutes conversion as Period1, so "17:00" becomes
                    // 17*60+0 = 1020.
                    string fromPeriod2 = Globals.GetInstance().Settings["Period2From"].ToString();
                    fromPeriod2 = Convert.ToString(Convert.ToInt32(fromPeriod2.Substring(0, 2)) * 60 + Convert.ToInt32(fromPeriod2.Substring(3, 2)));
                    string toPeriod2 = Globals.GetInstance().Settings["Period2To"].ToString();
                    toPeriod2 = Convert.ToString(Convert.ToInt32(toPeriod2.Substring(0, 2)) * 60 + Convert.ToInt32(toPeriod2.Substring(3, 2)));

                    // The Period2 column is built the same way as Period1's, with strTemp1 as the
                    // code list.
                    if (strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                        strFldPeriod2 = ",dbo.GetPeriodduration(a.KF_ACT_ST_DT," + fromPeriod2 + "," + toPeriod2 + ", b.KF_DRV_CODE," + strTemp1 + ",a.KF_CHART_CODE,1) as Period2";
                    else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                        strFldPeriod2 = ",dbo.GetPerioddurationDate(" + fromPeriod2 + "," + toPeriod2 + ", b.KF_DRV_CODE," + strTemp1 + ",a.KF_CHART_CODE,1) as Period2";
                    else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                        strFldPeriod2 = ",dbo.GetPerioddurationDate(" + fromPeriod2 + "," + toPeriod2 + ", b.KF_DRV_CODE," + strTemp1 + ",a.KF_CHART_CODE,1) as Period2";
                    if (strPeriod1 != null)
                    {
                        strPeriod1 = strPeriod1 + "," + strTemp1;
                    }
                    else if (strPeriod1 == null)
                    {
                        strPeriod1 = strTemp1;
                    }
                }
                else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2"]) == false)
                {
                    strFldPeriod2 = "";
                }
                // strTemp2 starts null and the Driving branch appends to it. C# treats a null
                // operand in string concatenation as empty, so the first entry carries no comma.
                string strTemp2 = null;
                string strChartVal2 = null;
                if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3"]) == true)
                {
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Driving"].ToString()) == true)
                    {
                        strChartVal2 = "1";
                        strTemp2 = strTemp2 + strChartVal2;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Driving"].ToString()) == false)
                    {
                        strChartVal2 = "0";
                        strTemp2 = strTemp2 + strChartVal2;
                    }
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Available"]) == true)
                    {
                        if (strChartVal2 == null)
                        {
                            strChartVal2 = "2";
                        }
                        else
                        {
                            strChartVal2 = ",2";
                        }
                        strTemp2 = strTemp2 + strChartVal2;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Available"]) == false)
                    {
                        if (strChartVal2 == null)
                        {
                            strChartVal2 = "0";
                        }
                        else
                        {
                            strChartVal2 = ",0";
                        }
                        strTemp2 = strTemp2 + strChartVal2;
                    }
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Passive"]) == true)
                    {
                        if (strChartVal2 == null)
                        {
                            strChartVal2 = "3";
                        }
                        else
                        {
                            strChartVal2 = ",3";
                        }
                        strTemp2 = strTemp2 + strChartVal2;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Passive"]) == false)
                    {
                        if (strChartVal2 == null)
                        {
                            strChartVal2 = "0";
                        }
                        else
                        {
                            strChartVal2 = ",0";
                        }
                        strTemp2 = strTemp2 + strChartVal2;
                    }

                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Resting"]) == true)
                    {
                        if (strChartVal2 == null)
                        {
                            strChartVal2 = "4";
                        }
                        else
                        {
                            strChartVal2 = ",4";
                        }
                        strTemp2 = strTemp2 + strChartVal2;
                    }
                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Resting"]) == false)
                    {
                        if (strChartVal2 == null)
                        {
                            strChartVal2 = "0";
                        }
                        else
                        {
                            strChartVal2 = ",0";
                        }
                        strTemp2 = strTemp2 + strChartVal2;
                    }

                    string fromPeriod3 = Globals.GetInstance().Settings["Period3From"].ToString();
                    fromPeriod3 = Convert.ToString(Convert.ToInt32(fromPeriod3.Substring(0, 2)) * 60 + Convert.ToInt32(fromPeriod3.Substring(3, 2)));
                    string toPeriod3 = Globals.GetInstance().Settings["Period3To"].ToString();
                    toPeriod3 = Convert.ToString(Convert.ToInt32(toPeriod3.Substring(0, 2)) * 60 + Convert.ToInt32(toPeriod3.Substring(3, 2)));

                    // This activity-date form is assigned first and stays in place when strRptType
                    // matches none of the three report types, so Period3 is added whenever it is
                    // enabled. The chained checks below replace it for the chart-date and
                    // reading-date reports.
                    strFldPeriod3 = ",dbo.GetPeriodduration(a.KF_ACT_ST_DT," + fromPeriod3 + "," + toPeriod3 + ", b.KF_DRV_CODE," + strTemp2 + ",a.KF_CHART_CODE,1) as Period3";
                    if (strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                        strFldPeriod3 = ",dbo.GetPeriodduration(a.KF_ACT_ST_DT," + fromPeriod3 + "," + toPeriod3 + ", b.KF_DRV_CODE," + strTemp2 + ",a.KF_CHART_CODE,1) as Period3";
                    else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                        strFldPeriod3 = ",dbo.GetPerioddurationDate(" + fromPeriod3 + "," + toPeriod3 + ", b.KF_DRV_CODE," + strTemp2 + ",a.KF_CHART_CODE,1) as Period3";
                    else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                        strFldPeriod3 = ",dbo.GetPerioddurationDate(" + fromPeriod3 + "," + toPeriod3 + ", b.KF_DRV_CODE," + strTemp2 + ",a.KF_CHART_CODE,1) as Period3";
                    if (strPeriod1 != null)
                        strPeriod1 = strPeriod1 + "," + strTemp2;
                    else strPeriod1 = strTemp2;
                }
                else if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3"]) == false)
                {
                    strFldPeriod3 = "";
                }

                // One placeholder is built per driver code for the IN list, e.g. three codes give
                // "@DrvCode0,@DrvCode1,@DrvCode2". These names must match the parameters added
                // after the adapter is created. An empty array leaves strTemp null and the IN list
                // empty, so the query fails and the method returns -1.
                string strTemp = null;
                int idx = 0;
                for (idx = 0; idx < strDrvCode.Length; idx++)
                {
                    strTemp = strTemp + "@DrvCode" + idx;
                    if (idx != strDrvCode.Length - 1)
                        strTemp = strTemp + ",";
                }

                // The factor multiplies the summed distance inside SQL. It is 1 only when the
                // Distance setting is exactly "Km", and 0.621 for any other value, including a
                // missing one, which Convert.ToString turns into an empty string. In the query,
                // Replace turns any comma in the factor text into a dot before the multiplication.
                string strDistanceFactor = "0";
                string DistanceFactor = Convert.ToString(Globals.GetInstance().Settings["Distance"]); ;
                if (DistanceFactor == "Km")
                    strDistanceFactor = "1";
                else
                    strDistanceFactor = "0.621";

                if (strPeriod1 != null) strPeriod1 = "," + strPeriod1;

                // strSQL receives one of three queries, chosen by report type. The chart-date and
                // reading-date queries join V_Driver_Overview, KT_DRIVER and V_CHARTSUMMARY and
                // take their totals from V_CHARTSUMMARY. They differ only in filtering on the
                // chart start date or on KF_CHART_READ_DATE. All three queries strip the time with
                // convert(char(10),...,101), compare inclusively against both parsed dates written
                // as MM/dd/yyyy, and group per driver and chart. If no type matches, strSQL stays
                // null.
                string strSQL = null;
                // The connection comes from the DBConn singleton. SqlDataAdapter.Fill opens it if
                // it is closed and closes it again afterwards.
                SqlConnection dbCompUtil = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // The activity-date query reads V_DASPP and filters on the activity start date.
                // Its chart start and finish times come from correlated subqueries over the same
                // day, driver and chart: the earliest activity start, and the latest start plus
                // duration. The activity totals are wrapped in isnull, so an all-null sum reports
                // 0.
                if (strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                {
                    //Chart date is replaced by DrvIdNo.
                    strSQL = "select distinct b.KF_DRV_ID_NO  as ChartStDt,a.KF_ACT_ST_DT as KF_CHART_ST_DT,b.KF_DRV_CODE, b.KF_DRV_ID_NO DrvIdNo, b.KF_SUR_NM ,b.KF_FOR_NM " +
                    		 ",( Select  min(a1.kf_act_st_tm) from V_DASPP a1 where a1.KF_ACT_ST_DT = a.KF_ACT_ST_DT and a1.KF_DRV_CODE = b.KF_DRV_CODE and a1.KF_CHART_CODE=a.KF_CHART_CODE) as " +
                    		 " KF_CHART_ST_TM,(select max(a1.kf_act_st_tm + a1.kf_act_dur) from V_DASPP a1 " +
                    		 " where a1.KF_ACT_ST_DT = a.KF_ACT_ST_DT and a1.KF_DRV_CODE = b.KF_DRV_CODE and a1.KF_CHART_CODE=a.KF_CHART_CODE) as KF_Chart_FN_TM," +
                    		 " sum(a.TotShift) TotShift, isnull(sum(a.TotDrv),0) TotDrv, isnull(sum(a.TotAct),0) TotAct, isnull(sum(a.TotPass),0) TotPass, " +
                    		 " isnull(sum(a.TotRest),0) TotRest, sum(DrvDst)*(Replace('" + strDistanceFactor + @"',',','.')) Drv_Dst  " + strFldPeriod1 + " " + strFldPeriod2 + " " + strFldPeriod3 +
                             " from V_DASPP a, KT_DRIVER b" +
                             " where a.KF_DRV_CODE = b.KF_DRV_CODE AND convert(datetime,convert(char(10),a.KF_ACT_ST_DT ,101),101) between "
                             + "convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) and a.KF_DRV_CODE IN ("
                             + strTemp + ") group by b.KF_DRV_ID_NO,b.KF_SUR_NM,b.KF_FOR_NM,b.KF_DRV_CODE,a.KF_ACT_ST_DT,a.ST,a.KF_CHART_CODE";
                }
                else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                {
                    //Chart date is replaced by DrvIdNo.
                    strSQL = "select  a.DrvIdNo  as ChartStDt,a.KF_CHART_ST_DT as KF_CHART_ST_DT,b.KF_DRV_CODE, a.DrvIdNo,b.KF_SUR_NM, " +
                             "b.KF_FOR_NM,c.KF_CHART_ST_TM as KF_CHART_ST_TM ,c.KF_CHART_FN_TM,sum(c.KF_TOT_DRIVING+c.KF_TOT_ACTIVE+" +
                             "c.KF_TOT_PASSIVE+c.KF_TOT_RESTING) TotShift, sum(c.KF_TOT_DRIVING) TotDrv, sum(c.KF_TOT_Active) TotAct, " +
                             "sum(c.KF_TOT_Passive) TotPass,  sum(c.KF_TOT_Resting) TotRest, sum(a.DRV_DST)* (Replace('"+ strDistanceFactor +@"',',','.')) Drv_Dst  " + strFldPeriod1 + " " + strFldPeriod2 + " " + strFldPeriod3 +
                             "   from V_Driver_Overview a, KT_DRIVER b, V_CHARTSUMMARY c where a.KF_DRV_CODE=b.KF_DRV_CODE and a.KF_CHART_CODE=c.KF_CHART_CODE AND convert(datetime,convert(char(10),a.KF_CHART_ST_DT ,101),101) between " +
                             "convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) and a.KF_DRV_CODE IN (" + 
                             strTemp + ") group by a.KF_CHART_ST_DT,a.DrvIdNo,b.KF_SUR_NM,b.KF_FOR_NM,b.KF_DRV_CODE,c.KF_CHART_ST_TM,c.KF_CHART_FN_TM,a.KF_CHART_CODE";
                }
                else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                {
                //Chart date is replaced by DrvIdNo.
                strSQL = "select  a.DrvIdNo  as ChartStDt,a.KF_CHART_ST_DT as KF_CHART_ST_DT,b.KF_DRV_CODE, a.DrvIdNo,b.KF_SUR_NM, b.KF_FOR_NM,c.KF_CHART_ST_TM as KF_CHART_ST_TM,c.KF_CHART_FN_TM,"
                		 +"sum(c.KF_TOT_DRIVING+c.KF_TOT_ACTIVE+c.KF_TOT_PASSIVE+c.KF_TOT_RESTING) TotShift, sum(c.KF_TOT_DRIVING) TotDrv, sum(c.KF_TOT_Active) TotAct, "
                       +"sum(c.KF_TOT_Passive) TotPass,  sum(c.KF_TOT_Resting) TotRest, sum(a.DRV_DST)* (Replace('" + strDistanceFactor + @"',',','.')) Drv_Dst  "
                       +strFldPeriod1 + " " + strFldPeriod2 + " " + strFldPeriod3 + "  from V_Driver_Overview a, KT_DRIVER b, V_CHARTSUMMARY c "
                       +"where a.KF_DRV_CODE=b.KF_DRV_CODE and a.KF_CHART_CODE=c.KF_CHART_CODE AND convert(datetime,convert(char(10),c.KF_CHART_READ_DATE ,101),101) between "
                       +"convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
                       + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) and a.KF_DRV_CODE IN (" + strTemp + ") group by a.KF_CHART_ST_DT,a.DrvIdNo,b.KF_SUR_NM,"
                       + "b.KF_FOR_NM,b.KF_DRV_CODE,c.KF_CHART_ST_TM,c.KF_CHART_FN_TM,a.KF_CHART_CODE";
                }

                // The DriverReferenceName setting is mapped to a localized resource string and
                // compared with two known resource values. One sorts by driver ID number and then
                // by name, the other by name and then by ID number, and both then sort by chart
                // date and start time. Any other value adds no ORDER BY, so row order is left to
                // the database.
                string driverNameRefRsrcName = ResourceHandler.GetValue("DriverReferenceName." + Globals.GetInstance().Settings["DriverReferenceName"].ToString(), Globals.GetInstance().Culture);
                if (driverNameRefRsrcName.Equals(ResourceHandler.GetValue("DriverReferenceName.Driver Code,Surname forename Order by reference", Globals.GetInstance().Culture)))
                    strSQL = strSQL + " order by DrvIdNo,b.KF_SUR_NM,b.KF_FOR_NM,KF_CHART_ST_DT,KF_CHART_ST_TM";
                else if (driverNameRefRsrcName.Equals(ResourceHandler.GetValue("DriverReferenceName.Name,Driver Code  Order By Surname, Forname", Globals.GetInstance().Culture)))
                    strSQL = strSQL + " order by b.KF_SUR_NM,b.KF_FOR_NM,DrvIdNo,KF_CHART_ST_DT,KF_CHART_ST_TM";

                // Turning off constraint checking lets Fill add rows to a DataSet that may already
                // carry a schema or rows for this table without constraint violations throwing
                // during the load.
                ds.EnforceConstraints = false;
                SqlDataAdapter sqlComm = new SqlDataAdapter(strSQL, dbCompUtil);
                sqlComm.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Each array element gets one parameter, named to match the placeholders in
                // strTemp. A null element is sent as DBNull.Value, which is SQL NULL and is never
                // matched by an IN comparison.
                for (idx = 0; idx < strDrvCode.Length; idx++)
                    sqlComm.SelectCommand.Parameters.AddWithValue("@DrvCode" + idx, (object)strDrvCode[idx] ?? DBNull.Value);
                // Fill writes into the table named V_DRIVER_OVERVIEW whatever the report type. If
                // that table already exists in ds, the new rows are added to it.
                sqlComm.Fill(ds, "V_DRIVER_OVERVIEW");

                // The count covers every row in the table, including any it held before this call,
                // so the relabelling loop changes those rows too.
                int recordCount = ds.Tables["V_DRIVER_OVERVIEW"].Rows.Count;
                // The label built below uses the current culture's date separator.
                string seperator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                string chartTxtdt = null;
                for (idx = 0; idx < recordCount; idx++)
                {
                    // A DBNull chart date makes Convert.ToDateTime throw. Control then goes to the
                    // catch and the method returns -1, with ds already holding the filled rows and
                    // any labels rewritten so far.
                    DateTime dtCharSt = (Convert.ToDateTime(ds.Tables["V_DRIVER_OVERVIEW"].Rows[idx]["KF_CHART_ST_DT"]));
                    string strChartDate = dtCharSt.ToShortDateString();
                    // The date is turned into the current culture's short date text and handed to
                    // CommonFunctions.StringToDate; the DateTime it returns is the value that gets
                    // formatted.
                    DateTime tmpChDt = CommonFunctions.StringToDate(strChartDate);
                    // The label is the abbreviated day name, the two-digit day, the separator and
                    // the two-digit month, giving the pattern "ddd dd/MM" when the separator is a
                    // slash.
                    chartTxtdt = tmpChDt.ToString("ddd dd" + seperator + "MM");
                    // This replaces the driver ID number that every query selected as ChartStDt,
                    // so the column ends up holding the date label.
                    ds.Tables["V_DRIVER_OVERVIEW"].Rows[idx]["ChartStDt"] = chartTxtdt;
                }
                // 0 signals success, and the results are in ds.
                return 0;
            }
            catch (Exception e)
            {
                // Any failure, from unparsable settings or dates to SQL errors, is logged with its
                // message and a fixed source tag and turned into -1. The exception itself and its
                // stack trace are not passed on.
                Logger.GetInstance().Log("Error : " + e.Message, "GetDriverActivitySpecialPeriodSummary", "DBReports.cs");
                return -1;
            }
        }
    }
}
