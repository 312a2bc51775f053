/*
 * Builds and runs SQL Server queries for several fleet reports: a vehicle activity report in two
 * variants, a driver list for chart faults and a driver list for speed records. Each public method
 * picks a query text from the report name, the date mode and a site-or-group switch. It then
 * appends an ORDER BY chosen from a display setting, binds site or registration values as
 * parameters, and either fills a caller's DataSet or hands back an open SqlDataReader. The vehicle
 * method turns the caller's quoted registration list into numbered parameters through
 * BindQuotedList before its query runs. Every public method returns 0 on success; on any exception
 * it logs the message and returns -1 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        /// <summary>
        /// Fills the KT_CHART_HISTORY table of dsVehActHistP with one vehicle activity query, then
        /// adds a formatted day label to each row. str_rptName must equal one of two localized
        /// report titles, and strDateformat one of three localized date-mode strings, all looked up
        /// in the current culture. A report name matching neither title leaves the DataSet
        /// untouched and still returns 0. The date strings are parsed with DateTime.Parse, so
        /// unparsable text ends in the catch block and gives -1.
        /// </summary>
        public int GetCVehicleActHistoricalP(string startDate, string endDate, string strVehRegNo, string str_rptName, string strDateformat, ref DataSet dsVehActHistP)
        {
            try
            {
                string selStr = null;
                // These factors are kept as text because they are spliced into the SQL as string
                // literals and multiplied there against stored distance and fuel values.
                string distValue = "0";
                string fuelValue = "0";
                string speedValue = "0";
                //Milege
                string Distance = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                // Any Distance setting other than exactly "Km" uses the 0.621 factor; for example,
                // a stored split distance of 100 is reported as 62.1.
                if (Distance == "Km")
                {
                    distValue = "1";
                }
                else
                {
                    distValue = "0.621";
                }
                //Volume
                string VolUnits = System.Convert.ToString(Globals.GetInstance().Settings["Volume"]);
                // Any Volume setting other than exactly "Litre" uses 0.22, so 50 stored fuel units
                // are reported as 11.
                if (VolUnits == "Litre")
                {
                    fuelValue = "1";
                }
                else
                {
                    fuelValue = "0.22";
                }
                //Speed
                string SpeedUnit = System.Convert.ToString(Globals.GetInstance().Settings["Speed"]);
                if (SpeedUnit == "Km/hr")
                {
                    speedValue = "1";
                }
                else
                {
                    speedValue = "0.621";
                }

                //Vehicle Reg Number Display (Registration Mark,Order by Registration Mark or Vehicle Code, Registration Number Order By Code)
                string veh_regnumbersetup = null;
                // Read once here and compared against two exact setting texts further down; a
                // value matching neither adds no ORDER BY, which leaves row order to the server.
                veh_regnumbersetup = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                SqlConnection conexion = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlCommand selCmd = conexion.CreateCommand();
                // Must run on the same command that later receives CommandText, because it
                // attaches the @VehRegNo0, @VehRegNo1, ... parameters to selCmd and returns their
                // names joined by commas for the IN clause. A malformed list throws
                // ArgumentException, which the catch turns into -1.
                string vehRegParams = BindQuotedList(selCmd, strVehRegNo, "@VehRegNo");
                string globalrptname = ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol", Globals.GetInstance().Culture);
                string globalrptname_1 = ResourceHandler.GetValue("VehicleReport.VehicleActivityHistoricalProtocol", Globals.GetInstance().Culture);

                // Historical variant: reads KT_CHART_HISTORY joined to vehicles and drivers. The
                // three date-mode blocks are separate if statements, so selStr holds the query of
                // whichever one matched last.
                if (str_rptName.Equals(globalrptname_1))
                {
                    if (strDateformat.Equals(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                    {
                        // Activity-date mode yields one row per history row, filtered by activity
                        // start date. KF_ACT_ST_DT is aliased as KF_CHART_ST_DT so the ORDER BY
                        // and the day-label loop find the same column name in every mode. TotShift
                        // adds driving, active, passive and resting with nulls counted as 0, and
                        // TotNonDrv adds all but driving. The inner convert to char(10) with style
                        // 101 drops the time part, so BETWEEN compares whole days and includes
                        // both end days.
                        selStr = "select a.KF_ACT_ST_DT AS KF_CHART_ST_DT, b.KF_VEH_ID_NO AS VehIdNo, " +
                                    "b.KF_VEH_REG_NO AS VehRegNo, a.KF_CHART_ST_TM, a.KF_CHART_FN_TM, (isnull(a.KF_TOT_DRIVING,0)+isnull(a.KF_TOT_ACTIVE,0)+" +
                                    "isnull(a.KF_TOT_PASSIVE,0)+isnull(a.KF_TOT_RESTING,0)) AS TotShift, a.KF_TOT_DRIVING AS TotDrv, " +
                                    "(isnull(a.KF_TOT_RESTING,0)+isnull(a.KF_TOT_ACTIVE,0)+isnull(a.KF_TOT_PASSIVE,0)) AS TotNonDrv, " +
                                    "c.KF_SUR_NM, c.KF_FOR_NM, a.KF_DST_SPLIT  * (Replace('" + distValue + "',',','.')) DrvDst, " +
                                    "ISNULL(a.KF_FUEL_SPLIT,0)  * (Replace('" + fuelValue + "',',','.')) DrvFuel, a.KF_VEH_CODE, a.KF_DRV_CODE " +
                                    "from KT_CHART_HISTORY a, KT_VEHICLE b, KT_DRIVER c where a.KF_VEH_CODE=b.KF_VEH_CODE AND a.KF_DRV_CODE=c.KF_DRV_CODE AND b.KF_VEH_REG_NO IN (" + vehRegParams + ") " +
                                    " AND convert(datetime,convert(char(10),a.KF_ACT_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) ";
                    }
                    if (strDateformat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                    {
                        // Chart-date mode aggregates per chart: each subquery sums over every
                        // KT_CHART_HISTORY row with the same KF_CHART_CODE. A chart with history
                        // rows of 120 and 60 driving therefore reports TotDrv 180 on each of its
                        // rows, and DISTINCT collapses those rows when vehicle and driver also
                        // match. When a chart has exactly one history row, its own start and end
                        // times are used; otherwise the times come from the row of that chart
                        // picked by the date condition in the subquery.
                        selStr = "select DISTINCT a.KF_CHART_ST_DT, b.KF_VEH_ID_NO AS VehIdNo, b.KF_VEH_REG_NO AS VehRegNo, " +
                                    "(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_ST_TM) " +
                                    "else(select a1.KF_CHART_ST_TM from KT_CHART_HISTORY a1 where a.KF_CHART_ST_DT = a1.KF_ACT_ST_DT  AND " +
                                    "a1.KF_CHART_CODE=a.KF_CHART_CODE) end)AS KF_CHART_ST_TM, " +
                                    "(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_FN_TM) " +
                                    "else(select a1.KF_CHART_FN_TM from KT_CHART_HISTORY a1 where a1.KF_CHART_FN_DT = a1.KF_ACT_ST_DT " +
                                    "AND a1.KF_CHART_CODE=a.KF_CHART_CODE) end) AS KF_CHART_FN_TM, " +
                                    "(select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)" +
                                    "+isnull(a1.KF_TOT_RESTING,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) AS TotShift, " +
                                    "(select sum(a1.KF_TOT_DRIVING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) AS TotDrv, " +
                                    "(select " +
                                    "sum(isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)+isnull(a1.KF_TOT_RESTING,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) " +
                                    "AS TotNonDrv, c.KF_SUR_NM, " +
                                    "c.KF_FOR_NM," +
                                    "(select sum(a1.KF_DST_SPLIT) from KT_CHART_HISTORY a1 where a.KF_CHART_CODE=a1.KF_CHART_CODE) * (Replace('" + distValue + "',',','.')) AS DrvDst, " +
                                    "(select sum(a1.KF_FUEL_SPLIT) from KT_CHART_HISTORY a1 " +
                                    "where a.KF_CHART_CODE=a1.KF_CHART_CODE) * (Replace('" + fuelValue + "',',','.')) AS DrvFuel, " +
                                    "a.KF_VEH_CODE, a.KF_DRV_CODE from KT_CHART_HISTORY a, KT_VEHICLE b, KT_DRIVER c where a.KF_VEH_CODE=b.KF_VEH_CODE AND " +
                                    "a.KF_DRV_CODE=c.KF_DRV_CODE AND b.KF_VEH_REG_NO IN (" + vehRegParams + ") AND " +
                                    "convert(datetime,convert(char(10),a.KF_CHART_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) " +
                                    "and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)";
                    }
                    if (strDateformat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                    {
                        // Same query as chart-date mode, except that charts are selected by
                        // KF_CHART_READ_DATE instead of the chart start date.
                        selStr = "select DISTINCT a.KF_CHART_ST_DT, b.KF_VEH_ID_NO AS VehIdNo, b.KF_VEH_REG_NO AS VehRegNo, " +
                                    "(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_ST_TM) " +
                                    "else(select a1.KF_CHART_ST_TM from KT_CHART_HISTORY a1 where a.KF_CHART_ST_DT = a1.KF_ACT_ST_DT  AND " +
                                    "a1.KF_CHART_CODE=a.KF_CHART_CODE) end)AS KF_CHART_ST_TM, " +
                                    "(case when((select count(a1.KF_CHART_CODE) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) = 1) then(a.KF_CHART_FN_TM) " +
                                    "else(select a1.KF_CHART_FN_TM from KT_CHART_HISTORY a1 where a1.KF_CHART_FN_DT = a1.KF_ACT_ST_DT " +
                                    "AND a1.KF_CHART_CODE=a.KF_CHART_CODE) end) AS KF_CHART_FN_TM, " +
                                    "(select sum(isnull(a1.KF_TOT_DRIVING,0)+isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)" +
                                    "+isnull(a1.KF_TOT_RESTING,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) AS TotShift, " +
                                    "(select sum(a1.KF_TOT_DRIVING) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) AS TotDrv, " +
                                    "(select " +
                                    "sum(isnull(a1.KF_TOT_ACTIVE,0)+isnull(a1.KF_TOT_PASSIVE,0)+isnull(a1.KF_TOT_RESTING,0)) from KT_CHART_HISTORY a1 where a1.KF_CHART_CODE=a.KF_CHART_CODE) " +
                                    "AS TotNonDrv, c.KF_SUR_NM, " +
                                    "c.KF_FOR_NM," +
                                    "(select sum(a1.KF_DST_SPLIT) from KT_CHART_HISTORY a1 where a.KF_CHART_CODE=a1.KF_CHART_CODE) * (Replace('" + distValue + "',',','.')) AS DrvDst, " +
                                    "(select sum(a1.KF_FUEL_SPLIT) from KT_CHART_HISTORY a1 " +
                                    "where a.KF_CHART_CODE=a1.KF_CHART_CODE) * (Replace('" + fuelValue + "',',','.')) AS DrvFuel, " +
                                    "a.KF_VEH_CODE, a.KF_DRV_CODE from KT_CHART_HISTORY a, KT_VEHICLE b, KT_DRIVER c where a.KF_VEH_CODE=b.KF_VEH_CODE AND " +
                                    "a.KF_DRV_CODE=c.KF_DRV_CODE AND b.KF_VEH_REG_NO IN (" + vehRegParams + ") AND " +
                                    "convert(datetime,convert(char(10),a.KF_CHART_READ_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) " +
                                    "and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)";
                    }
                    // The two sort orders differ only in whether registration or vehicle id number
                    // comes first; chart date and start time always follow, so each vehicle's rows
                    // come out in time order.
                    if (veh_regnumbersetup.Equals("Registration Mark,Order by Registration Mark"))
                    {
                        selStr += " order by b.KF_VEH_REG_NO,b.KF_VEH_ID_NO,KF_CHART_ST_DT,KF_CHART_ST_TM";
                    }
                    else if (veh_regnumbersetup.Equals("Vehicle Code, Registration Number Order By Code"))
                    {
                        selStr += " order by b.KF_VEH_ID_NO,b.KF_VEH_REG_NO,KF_CHART_ST_DT,KF_CHART_ST_TM";
                    }

                    selCmd.CommandText = selStr;
                    SqlDataAdapter adapter = new SqlDataAdapter(selCmd);
                    // Turned off so Fill can load rows that would break constraints the caller's
                    // DataSet schema may define, such as keys or non-null columns.
                    dsVehActHistP.EnforceConstraints = false;

                    adapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                    // Fill appends to the KT_CHART_HISTORY table, creating it if absent, so any
                    // rows already in it stay and are also relabelled by the loop below.
                    adapter.Fill(dsVehActHistP, "KT_CHART_HISTORY");

                    // The loop writes KF_DATE, a column none of the queries return, so the
                    // caller's DataSet must already define it in this table; otherwise, as soon as
                    // there is a row, the assignment throws and the method returns -1.
                    int rows_count = dsVehActHistP.Tables["KT_CHART_HISTORY"].Rows.Count;

                    for (int i = 0; i < rows_count; i++)
                    {
                        DateTime lbldate_time = System.Convert.ToDateTime(dsVehActHistP.Tables["KT_CHART_HISTORY"].Rows[i]["KF_CHART_ST_DT"]);
                        string lblDate = lbldate_time.ToShortDateString();
                        // The date goes to culture-formatted short text and back through
                        // CommonFunctions.StringToDate before formatting, so the label depends on
                        // both the current culture and that helper.
                        DateTime lblDate1 = CommonFunctions.StringToDate(lblDate);
                        string sepdate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                        // Produces the abbreviated day name, a space, then two-digit day and month
                        // joined by the culture's date separator; with a dot separator, day 5 of
                        // month 3 falling on a Friday reads "Fri 05.03".
                        string day = lblDate1.ToString("ddd dd" + sepdate + "MM");
                        dsVehActHistP.Tables["KT_CHART_HISTORY"].Rows[i]["KF_DATE"] = day;
                    }
                }
                // Non-historical variant: reads from views and database scalar functions instead
                // of KT_CHART_HISTORY directly, with the same three date modes.
                if (str_rptName.Equals(globalrptname))
                {
                    if (strDateformat.Equals(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                    {
                        // Activity-date mode gives rows per chart code and activity day b.DT.
                        // Start and end times, durations, distance and fuel come from dbo scalar
                        // functions called with the chart code and that day. The GROUP BY over the
                        // selected key columns folds identical rows into one.
                        selStr = "Select b.DT as KF_CHART_ST_DT,a.VehIdNo as VehIdNo,a.KF_VEH_REG_NO as VehRegNo," +
                                    "dbo.VAPMinTime(a.KF_CHART_CODE, b.DT) as KF_CHART_ST_TM, dbo.VAPMaxTime(a.KF_CHART_CODE, b.DT) as KF_CHART_FN_TM," +
                                    "dbo.GetDuration(b.DT,b.KF_Chart_Code,'',3) as TotShift,dbo.GetDuration(b.DT,b.KF_Chart_Code,'D',1) as TotDrv," +
                                    "dbo.GetDuration(b.DT,b.KF_Chart_Code,'',4)   as TotNonDrv,a.KF_SUR_NM,a.KF_FOR_NM,";
                        // REPLACE swaps any comma in the factor text for a dot before SQL Server
                        // converts it to a number for the multiplication; the same pattern scales
                        // DrvDst and DrvFuel in every query in this method.
                        selStr = selStr + " dbo.VehDist(a.KF_CHART_CODE, b.DT) *(Replace('"
                                    + distValue + "',',','.')) as DrvDst, dbo.VehFuel(a.KF_CHART_CODE, b.DT) * (Replace('" + fuelValue + "',',','.')) as  DrvFuel,a.KF_VEH_CODE,a.KF_DRV_CODE " +
                                    "from V_DVAP1_MDF a, V_DVAP22 b where  a.KF_VEH_REG_NO IN (" + vehRegParams + ") " +
                                    " and a.KF_CHART_CODE=b.KF_CHART_CODE AND convert(datetime,convert(char(10),b.DT,101),101) between convert(datetime,'" +
                                    DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) group by  a.KF_VEH_REG_NO,a.VehIdNo,b.kf_chart_code," +
                                    " KF_CHART_ST_DT ,KF_FOR_NM ,b.DT,a.KF_SUR_NM,a.KF_FOR_NM,KF_VEH_CODE,a.KF_CHART_CODE,a.KF_DRV_CODE";

                        // Here the ORDER BY is chosen inside each date-mode block, because the
                        // column prefixes differ from query to query.
                        if (veh_regnumbersetup.Equals("Registration Mark,Order by Registration Mark"))
                        {
                            selStr += " order by a.KF_VEH_REG_NO,b.DT,KF_CHART_ST_TM";
                        }
                        else if (veh_regnumbersetup.Equals("Vehicle Code, Registration Number Order By Code"))
                        {
                            selStr += " order by a.VehIdNo,a.KF_VEH_REG_NO,b.DT,KF_CHART_ST_TM";
                        }

                    }
                    if (strDateformat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                    {
                        // Chart-date mode reads per-chart totals, distance DRV_DST and fuel FL_USD
                        // from V_CHART_OVERVIEW, and times from V_CHARTSUMMARY, selecting charts
                        // by a.KF_CHART_ST_DT. The vehicle id number comes from dbo.GetVehIdNo
                        // under the alias vehIDNO, which the code-first ORDER BY refers to.
                        selStr = "select a.KF_CHART_ST_DT,dbo.GetVehIdNo(b.KF_VEH_CODE) as vehIDNO,d.KF_VEH_REG_NO as VehRegNo,b.KF_CHART_ST_TM,b.KF_CHART_FN_TM " +
                                ",a.TotShift,a.TotDrv,a.TotNonDrv," +
                                "c.KF_SUR_NM,c.KF_FOR_NM, a.DRV_DST * (Replace('" + distValue + "',',','.')) as DrvDst, a.FL_USD * (Replace('" + fuelValue + "',',','.')) as DrvFuel," +
                                "b.KF_VEH_CODE,a.KF_DRV_CODE from V_CHART_OVERVIEW a, V_CHARTSUMMARY b, KT_DRIVER c , KT_VEHICLE d where a.KF_CHART_CODE=b.KF_CHART_CODE" +
                                " AND a.KF_DRV_CODE=c.KF_DRV_CODE AND b.KF_VEH_CODE = d.KF_VEH_CODE" +
                                " AND convert(datetime,convert(char(10),a.KF_CHART_ST_DT ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) " +
                                "and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND d.KF_VEH_REG_NO IN (" + vehRegParams + ")";

                        if (veh_regnumbersetup.Equals("Registration Mark,Order by Registration Mark"))
                        {
                            selStr += " order by d.KF_VEH_REG_NO,a.KF_CHART_ST_DT,b.KF_CHART_ST_TM";
                        }
                        else if (veh_regnumbersetup.Equals("Vehicle Code, Registration Number Order By Code"))
                        {
                            selStr += " order by vehIDNO,d.KF_VEH_REG_NO,a.KF_CHART_ST_DT,b.KF_CHART_ST_TM";
                        }
                    }
                    if (strDateformat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                    {
                        // Same as chart-date mode, except that charts are chosen by
                        // b.KF_CHART_Read_Date.
                        selStr = "select a.KF_CHART_ST_DT,dbo.GetVehIdNo(b.KF_VEH_CODE) as vehIDNO,d.KF_VEH_REG_NO as VehRegNo,b.KF_CHART_ST_TM,b.KF_CHART_FN_TM " +
                                ",a.TotShift,a.TotDrv,a.TotNonDrv," +
                                "c.KF_SUR_NM,c.KF_FOR_NM, a.DRV_DST * (Replace('" + distValue + "',',','.')) as DrvDst, a.FL_USD * (Replace('" + fuelValue + "',',','.')) as DrvFuel," +
                                "b.KF_VEH_CODE,a.KF_DRV_CODE from V_CHART_OVERVIEW a, V_CHARTSUMMARY b, KT_DRIVER c , KT_VEHICLE d where a.KF_CHART_CODE=b.KF_CHART_CODE" +
                                " AND a.KF_DRV_CODE=c.KF_DRV_CODE AND b.KF_VEH_CODE = d.KF_VEH_CODE" +
                                " AND convert(datetime,convert(char(10),b.KF_CHART_Read_Date,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) " +
                                "and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND d.KF_VEH_REG_NO IN (" + vehRegParams + ")";

                        if (veh_regnumbersetup.Equals("Registration Mark,Order by Registration Mark"))
                        {
                            selStr += " order by d.KF_VEH_REG_NO,a.KF_CHART_ST_DT,b.KF_CHART_ST_TM";
                        }
                        else if (veh_regnumbersetup.Equals("Vehicle Code, Registration Number Order By Code"))
                        {
                            selStr += " order by vehIDNO,d.KF_VEH_REG_NO,a.KF_CHART_ST_DT,b.KF_CHART_ST_TM";
                        }
                    }

                    selCmd.CommandText = selStr;
                    SqlDataAdapter adapter = new SqlDataAdapter(selCmd);
                    dsVehActHistP.EnforceConstraints = false;
                    adapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                    // Same fill and labelling as the historical branch, with the same requirement
                    // that the table already has a KF_DATE column.
                    adapter.Fill(dsVehActHistP, "KT_CHART_HISTORY");

                    int rows_count = dsVehActHistP.Tables["KT_CHART_HISTORY"].Rows.Count;

                    for (int i = 0; i < rows_count; i++)
                    {
                        DateTime lbldate_time = System.Convert.ToDateTime(dsVehActHistP.Tables["KT_CHART_HISTORY"].Rows[i]["KF_CHART_ST_DT"]);
                        string lblDate = lbldate_time.ToShortDateString();
                        DateTime lblDate1 = CommonFunctions.StringToDate(lblDate);
                        string sepdate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                        string day = lblDate1.ToString("ddd dd" + sepdate + "MM");
                        dsVehActHistP.Tables["KT_CHART_HISTORY"].Rows[i]["KF_DATE"] = day;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Only the message is logged; the DataSet may already hold rows from a Fill that
                // succeeded before the failure, for example when labelling throws.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCVehicleActHistoricalP", "DBReports.cs");
                return -1;
            }
        }

        /// <summary>
        /// Returns, through dataReader, one row per driver with at least one chart fault
        /// overlapping the date range, along with that driver's latest fault start date. strType
        /// "S" makes strSiteID a site code matched against KT_DRIVER.KF_SITE_CODE; any other value
        /// treats it as a group id matched through KT_DRIVER_CONFIG_GROUP. The reader stays open on
        /// the connection from DBConn and this method closes neither, so the caller must read and
        /// close it.
        /// </summary>
        public int GetDrvLstEventFault(string startDate,string endDate, string strSiteID, string strType, string strDateFormat, ref SqlDataReader dataReader)
        {
            try
            {

                SqlConnection conexion = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQL = null;
                //Driver Reference name(Driver Code,Surname forename Order by reference or Name,Driver Code Order By Surname, Forname)
                string strrefername;
                // Only the activity-date mode builds a query; strDateFormat is compared with the
                // localized ActivityDateDR.True string.
                if (strType == "S")
                {
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                    {
                        // A fault overlaps the range when its start day is on or before endDate
                        // and it either has no end or ends on or after startDate, so open-ended
                        // faults count. The KF_Event_Start_DT subquery takes the maximum over all
                        // of the driver's faults, not only those in range. GROUP BY folds a
                        // driver's several faults into one row, and KF_DRV_ID_NO is grouped,
                        // though not selected, so the ORDER BY added below can use it.
                        strSQL = "select a.KF_SUR_NM, a.KF_FOR_NM, (Select distinct Max(c1.KF_Event_Start_DT) from KT_CHART_FAULTS c1 where c1.KF_DRV_CODE=a.KF_DRV_CODE ) As KF_Event_Start_DT "+
                                ", a.KF_DRV_CODE from KT_DRIVER a,KT_CHART_FAULTS c where a.KF_DRV_CODE = c.KF_DRV_CODE "+
                                "AND convert(datetime,convert(char(10),c.KF_Event_Start_DT,101),101) <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+
                                "AND (c.KF_Event_END_DT IS NULL or convert(datetime,convert(datetime,c.KF_Event_END_DT),101) >= convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)) "+
                                "AND a.KF_SITE_CODE = @SiteID group by a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                    }
                }
                else
                {
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                    {
                        // Same overlap rule and columns, but drivers are chosen through group
                        // membership with e.KF_GROUP_ID equal to @SiteID; a driver with several
                        // faults still yields one row because of GROUP BY.
                        strSQL = "select a.KF_SUR_NM, a.KF_FOR_NM, (Select distinct Max(c1.KF_Event_Start_DT) from KT_CHART_FAULTS c1 where c1.KF_DRV_CODE=a.KF_DRV_CODE ) As KF_Event_Start_DT "+
                                ", a.KF_DRV_CODE from KT_DRIVER a,KT_CHART_FAULTS c,KT_DRIVER_CONFIG_GROUP e " +
                                " where a.KF_DRV_CODE = c.KF_DRV_CODE AND c.KF_DRV_CODE = e.KF_DRV_CODE and e.KF_GROUP_ID = @SiteID and " +
                                " convert(datetime,convert(char(10),c.KF_Event_Start_DT,101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND (c.KF_Event_END_DT IS NULL or " +
                                "convert(datetime,convert(datetime,c.KF_Event_END_DT),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) group by a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                    }
                }

                // Two exact setting texts choose between id-first and name-first sorting; the
                // second text has two spaces before "Order", and any other value adds no ORDER BY.
                strrefername = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (strrefername.Equals("Driver Code,Surname forename Order by reference"))  
                {
                    strSQL += " order by a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM";
                }
                else if (strrefername.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strSQL += " order by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO";
                }

                SqlCommand cmd = conexion.CreateCommand();
                cmd.CommandText = strSQL;
                // A null site becomes an empty string so the parameter always carries a value.
                cmd.Parameters.AddWithValue("@SiteID", strSiteID ?? string.Empty);
                cmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // ExecuteReader runs with the default command behaviour, so closing the reader
                // does not close the connection.
                dataReader = cmd.ExecuteReader();
                return 0;
            }
            catch (Exception ex)
            {
                // The caller gets -1, and dataReader keeps whatever it held before, since the
                // assignment never happened.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetDrvLstEventFault", "DBReports.cs");
                return -1;
            }
        }

        /// <summary>
        /// Returns, through dataReader, one row per driver with speed records whose KF_DATE day
        /// falls between startDate and endDate inclusive. strType selects site or group matching as
        /// in GetDrvLstEventFault, and the reader is left open for the caller to close.
        /// </summary>
        public int GetCDriverSpeedProtocolList(string startDate, string endDate, string strSiteID, string strType, string strDateFormat, ref SqlDataReader dataReader)
        {
            try
            {

                SqlConnection conexion = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQL = null;
                //Driver Reference name(Driver Code,Surname forename Order by reference or Name,Driver Code Order By Surname, Forname)
                string strrefername;

                if (strType == "S")
                {
                    // max(b.KF_DATE) has no column alias, so readers must fetch it by ordinal 2.
                    // It is the latest speed record date inside the range, because the WHERE
                    // filter applies before grouping.
                    strSQL = 
                        "select " +
                        "    a.KF_SUR_NM, " +
                        "    a.KF_FOR_NM, " +
                        "    max(b.KF_DATE), " +
                        "    a.KF_DRV_CODE " +
                        "from KT_DRIVER a, KT_SPEED_DRIVER b " +
                        "where a.KF_DRV_CODE = b.KF_DRV_CODE " +
                        "    AND convert(datetime,convert(nvarchar(10),b.KF_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) " +
                        "    AND a.KF_SITE_CODE = @SiteID " +
                        "group by a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                }
                else
                {
                    // Group variant: the join to KT_DRIVER_CONFIG_GROUP keeps only drivers whose
                    // group id equals @SiteID.
                    strSQL = 
                        "select " +
                        "    a.KF_SUR_NM, " +
                        "    a.KF_FOR_NM, " +
                        "    max(b.KF_DATE), " +
                        "    a.KF_DRV_CODE " +
                        "from KT_DRIVER a, KT_SPEED_DRIVER b, KT_DRIVER_CONFIG_GROUP e " +
                        "where a.KF_DRV_CODE = b.KF_DRV_CODE " +
                        "    AND a.KF_DRV_CODE = e.KF_DRV_CODE " +
                        "    AND convert(datetime,convert(nvarchar(10),b.KF_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) " +
                        "    AND e.KF_GROUP_ID = @SiteID " +
                        "group by a.KF_SUR_NM, a.KF_FOR_NM, a.KF_DRV_CODE, a.KF_DRV_ID_NO";
                }

                // Same two sort settings and exact texts as the fault list above.
                strrefername = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (strrefername.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strSQL += " order by a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM";
                }
                else if (strrefername.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strSQL += " order by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO";
                }

                SqlCommand cmd = conexion.CreateCommand();
                cmd.CommandText = strSQL;
                cmd.Parameters.AddWithValue("@SiteID", strSiteID ?? string.Empty);
                cmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                dataReader = cmd.ExecuteReader();
                return 0;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as -1; dataReader is left as it was.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetDrvLstEventFault", "DBReports.cs");
                return -1;
            }
        }

        private static string BindQuotedList(SqlCommand cmd, string list, string prefix)
        {
            string text = list ?? string.Empty;
            List<string> names = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char ch = text[i];
                // Whitespace and commas between items are skipped, and an N or n is skipped only
                // when a quote follows it, so N'x' reads like 'x'.
                if (char.IsWhiteSpace(ch) || ch == ',' || ((ch == 'N' || ch == 'n') && i + 1 < text.Length && text[i + 1] == '\''))
                {
                    i++;
                    continue;
                }
                // Any other character outside quotes, such as a bare unquoted value, rejects the
                // whole list.
                if (ch != '\'')
                    throw new ArgumentException("Invalid registration list.", "list");
                StringBuilder value = new StringBuilder();
                i++;
                while (true)
                {
                    // Reaching the end inside quotes means an unterminated item, which also
                    // rejects the list; parameters already bound for earlier items remain on cmd.
                    if (i >= text.Length)
                        throw new ArgumentException("Invalid registration list.", "list");
                    if (text[i] == '\'')
                    {
                        // Two quotes in a row inside an item stand for one literal quote, as in
                        // SQL; a single quote ends the item.
                        if (i + 1 < text.Length && text[i + 1] == '\'')
                        {
                            value.Append('\'');
                            i += 2;
                            continue;
                        }
                        i++;
                        break;
                    }
                    value.Append(text[i]);
                    i++;
                }
                // Numbering from names.Count keeps suffixes consecutive from 0, which relies on
                // cmd not already holding parameters with these names.
                string name = prefix + names.Count;
                cmd.Parameters.AddWithValue(name, value.ToString());
                names.Add(name);
            }
            // An empty item such as '' still gets a parameter, with an empty value.
            return string.Join(",", names);
        }
    }
}
