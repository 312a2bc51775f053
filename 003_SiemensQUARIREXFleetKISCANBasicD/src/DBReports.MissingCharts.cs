/*
 * Builds a missing-chart report: for each driver of a chosen site or group whose employment
 * overlaps the date range, it lists every scheduled working day in the range, then strikes out
 * days covered by a chart activity, a driver event or a site holiday. GetMissingChartRpt loads
 * drivers, charts, events and holidays into a private DataSet and calls GetDriverWorkingDates once
 * per driver, which appends candidate rows to the caller's KT_MISSING_CHART table. Matching rows
 * are then deleted, and drivers left with no missing days go to KT_DRIVER with a status text. The
 * remaining rows are rebuilt for the selected drivers only, dated in order per driver, and a view
 * sort follows the DriverReferenceName setting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
 
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
	{
        /// <summary>
        /// Returns 0 on success and -1 after logging any exception; on failure dsMissingChart may
        /// already hold part of the results. The caller's dataset must already contain
        /// KT_MISSING_CHART and KT_DRIVER tables.
        /// </summary>
        public int GetMissingChartRpt(string strStDate, string strEdDate, string strSiteGroup, string strSiteCode, string[] strDrvCodeSelected, ref DataSet dsMissingChart)
        {
            try
            {
                SqlConnection dbConnection;
                dbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                DataSet ds = new DataSet();
                // The caller's KT_MISSING_CHART must not already have a KF_DATE column, so each
                // dataset can pass through here only once; a second call makes Add throw and the
                // method returns -1.
                dsMissingChart.Tables["KT_MISSING_CHART"].Columns.Add("KF_DATE", typeof(DateTime));

                string strQuery = null;
                string strCmpgCondn = null;

                // A group flag of "S" filters drivers by their site; any other value filters by
                // KT_DRIVER_CONFIG_GROUP's group id, and because that table is left-joined,
                // drivers with no group row then never match.
                if (strSiteGroup == "S")
                    strCmpgCondn = "a.KF_SITE_CODE";
                else
                    strCmpgCondn = "c.KF_GROUP_ID";
                
                // Keeps drivers whose employment overlaps the range: hired on or before the end
                // date and left on or after the start date, with a null date counting as open.
                // Style 101 conversions drop the time of day, so only calendar dates are compared.
                // DISTINCT collapses repeated rows from the group join. DateTime.Parse uses the
                // current culture and throws on bad input, which ends in -1.
                strQuery = "SELECT distinct a.KF_WORKING_DAYS, b.KF_DRV_CODE, b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, b.KF_HIRING_DT, b.KF_LEAVING_DT " +
                    "FROM KT_SITES a INNER JOIN KT_DRIVER b ON a.KF_SITE_CODE = b.KF_SITE_CODE LEFT OUTER JOIN KT_DRIVER_CONFIG_GROUP c ON b.KF_DRV_CODE = c.KF_DRV_CODE " +
                    "WHERE " + strCmpgCondn + " = @SiteCode" +
                    " AND (b.KF_HIRING_DT IS NULL OR convert(datetime,convert(char(10),b.KF_HIRING_DT,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") +
                    "',101)) AND (b.KF_LEAVING_DT IS NULL OR convert(datetime,convert(char(10),b.KF_LEAVING_DT,101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101))";
                
                string strDriverRef = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                // Only these two exact setting strings add an ORDER BY; any other value leaves the
                // driver order up to the server.
                if (strDriverRef.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strQuery = strQuery + " order by b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM";
                }
                else if (strDriverRef.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strQuery = strQuery + " order by b.KF_SUR_NM, b.KF_FOR_NM, b.KF_DRV_ID_NO";
                } 
                
                

                // Charts are read for every driver and every date, without site or range filters;
                // the GROUP BY drops repeated chart, driver and date triples.
                string strQuery1 =
                      "select a.KF_CHART_CODE, a.KF_DRV_CODE, c.KF_ACT_ST_DT from KT_CHART_DRIVER_VEHICLE a, KT_DRIVER b, KT_CHART_ACTIVITY c " +
                      "where a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_CHART_CODE=c.KF_CHART_CODE " +
                      "group by a.KF_CHART_CODE,a.KF_DRV_CODE, c.KF_ACT_ST_DT";

                SqlDataAdapter dbAdapter;
                dbAdapter = new SqlDataAdapter(strQuery, dbConnection);
                // A null site code is sent as an empty string, which matches no site or group that
                // has a non-empty code.
                dbAdapter.SelectCommand.Parameters.AddWithValue("@SiteCode", strSiteCode ?? string.Empty);
                dbAdapter.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
                dbAdapter.Fill(ds, "KT_DRIVERS");
                // Keying drivers by code makes setting PrimaryKey throw if two rows share a code,
                // which sends the method to return -1.
                DataColumn[] pk0 = new DataColumn[1];
                pk0[0] = ds.Tables["KT_DRIVERS"].Columns["KF_DRV_CODE"];
                ds.Tables["KT_DRIVERS"].PrimaryKey = pk0;
                
                dbAdapter = new SqlDataAdapter(strQuery1, dbConnection);
                dbAdapter.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
                dbAdapter.Fill(ds, "KT_CHART");

                string strQuery2 = "select a.KF_DRIVER_EVENT_ID, a.KF_DRV_CODE, a.KF_START_DATE, a.KF_END_DATE from KT_DP_EVENTS a " +
                    "group by a.KF_DRIVER_EVENT_ID, a.KF_DRV_CODE,a.KF_START_DATE, a.KF_END_DATE";

                dbAdapter = new SqlDataAdapter(strQuery2, dbConnection);
                dbAdapter.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
                dbAdapter.Fill(ds, "KT_EVENT");

                //Handling Events for Multiple days
                for (int q = 0; q < ds.Tables["KT_EVENT"].Rows.Count; q++)
                {
                    // An event that spans days is replaced in place by one single-day row per day,
                    // from its start. Example: start on the 10th at 08:00 and end on the 12th at
                    // 06:00 gives ts.Days = 1, so rows for the 10th and 11th at 08:00 are inserted
                    // at q and q+1. Each new row has equal start and end, so the loop, whose bound
                    // reads the growing row count, skips them when it reaches them.
                    if (Convert.ToDateTime(ds.Tables["KT_EVENT"].Rows[q]["KF_START_DATE"]) < Convert.ToDateTime(ds.Tables["KT_EVENT"].Rows[q]["KF_END_DATE"]))
                    {
                        TimeSpan ts = Convert.ToDateTime(ds.Tables["KT_EVENT"].Rows[q]["KF_END_DATE"]).Subtract(Convert.ToDateTime(ds.Tables["KT_EVENT"].Rows[q]["KF_START_DATE"]));
                        int driverEventID = Convert.ToInt32(ds.Tables["KT_EVENT"].Rows[q]["KF_DRIVER_EVENT_ID"]);
                        int drvCode = Convert.ToInt32(ds.Tables["KT_EVENT"].Rows[q]["KF_DRV_CODE"]);
                        DateTime eventStDate = Convert.ToDateTime(ds.Tables["KT_EVENT"].Rows[q]["KF_START_DATE"]);
                        
                        ds.Tables["KT_EVENT"].Rows.RemoveAt(q);
                        for (int r = 0; r <= ts.Days; r++)
                        {
                            DataRow dr = ds.Tables["KT_EVENT"].NewRow();
                            dr["KF_DRIVER_EVENT_ID"] = driverEventID;
                            dr["KF_DRV_CODE"] = drvCode;
                            dr["KF_START_DATE"] = eventStDate.AddDays(r);
                            dr["KF_END_DATE"] = eventStDate.AddDays(r);
                            ds.Tables["KT_EVENT"].Rows.InsertAt(dr, q + r);
                        }
                    }
                }

                // Each holiday of a site is paired with every driver of that site, so later
                // matching can work per driver.
                string strQuery3 = "select a.KF_STATHOLIDAY_ID, b.KF_DRV_CODE, a.KF_DATE from KT_DP_STATHOLIDAY a, KT_DRIVER b " +
                    "where a.KF_SITE_CODE = b.KF_SITE_CODE " +
                    "group by a.KF_STATHOLIDAY_ID, b.KF_DRV_CODE, a.KF_DATE";

                dbAdapter = new SqlDataAdapter(strQuery3, dbConnection);
                dbAdapter.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
                dbAdapter.Fill(ds, "KT_STATHOLIDAY");

                DataColumn[] pk1 = new DataColumn[3];
                pk1[0] = ds.Tables["KT_CHART"].Columns["KF_CHART_CODE"];
                pk1[1] = ds.Tables["KT_CHART"].Columns["KF_DRV_CODE"];
                pk1[2] = ds.Tables["KT_CHART"].Columns["KF_ACT_ST_DT"];

                ds.Tables["KT_CHART"].PrimaryKey = pk1;

                DataColumn[] pk2 = new DataColumn[3];
                pk2[0] = ds.Tables["KT_EVENT"].Columns["KF_DRIVER_EVENT_ID"];
                pk2[1] = ds.Tables["KT_EVENT"].Columns["KF_DRV_CODE"];
                pk2[2] = ds.Tables["KT_EVENT"].Columns["KF_START_DATE"];

                // The event key is set only after the expansion above, so it covers the single-day
                // rows that the expansion produced.
                ds.Tables["KT_EVENT"].PrimaryKey = pk2;

                DataColumn[] pk3 = new DataColumn[3];
                pk3[0] = ds.Tables["KT_STATHOLIDAY"].Columns["KF_STATHOLIDAY_ID"];
                pk3[1] = ds.Tables["KT_STATHOLIDAY"].Columns["KF_DRV_CODE"];
                pk3[2] = ds.Tables["KT_STATHOLIDAY"].Columns["KF_DATE"];

                ds.Tables["KT_STATHOLIDAY"].PrimaryKey = pk3;
     
                string strDrvCode = null, strSurNm = null, strForNm = null, strDrvIdNo = null, strWorkingDay = null, strHiring = null, strLeaving = null;
                int intRows;
                int intChartRows;
                int intEventRows;
                int intHolidayRows;
                string strChartStDate = null;

                // Column ordinals follow the SELECT list of the driver query: working days, code,
                // id number, surname, forename, hiring and leaving dates.
                for (intRows = 0; intRows < ds.Tables["KT_DRIVERS"].Rows.Count; intRows++)
                {
                    strWorkingDay = ds.Tables["KT_DRIVERS"].Rows[intRows][0].ToString();
                    strDrvCode = ds.Tables["KT_DRIVERS"].Rows[intRows][1].ToString();
                    strDrvIdNo = ds.Tables["KT_DRIVERS"].Rows[intRows][2].ToString();
                    strSurNm = ds.Tables["KT_DRIVERS"].Rows[intRows][3].ToString();
                    strForNm = ds.Tables["KT_DRIVERS"].Rows[intRows][4].ToString();
                    strHiring = ds.Tables["KT_DRIVERS"].Rows[intRows][5].ToString();
                    strLeaving = ds.Tables["KT_DRIVERS"].Rows[intRows][6].ToString();

                    // Each call appends this driver's candidate dates to the end of
                    // KT_MISSING_CHART; a failure inside it is logged there and this loop simply
                    // goes on.
                    GetDriverWorkingDates(strDrvCode, strWorkingDay, strStDate, strEdDate, strDrvIdNo, strSurNm, strForNm, strHiring, strLeaving, ref dsMissingChart);

                }

                // Abstracting the dates for which there is any chart data (Found from charts/Events/holidays)
                int intMissingChartRows = dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Count;
                int intChartRowsCount = ds.Tables["KT_CHART"].Rows.Count;
                int intEventRowsCount = ds.Tables["KT_EVENT"].Rows.Count;
                int intHolidayRowsCount = ds.Tables["KT_STATHOLIDAY"].Rows.Count;

                // Matching uses the short-date string in the current culture, the same format
                // GetDriverWorkingDates writes, so a chart on any time of a day clears that day
                // for its driver.
                for (intChartRows = 0; intChartRows < intChartRowsCount; intChartRows++)
                {
                    strDrvCode = ds.Tables["KT_CHART"].Rows[intChartRows][1].ToString();
                    DateTime dtChartStDate = Convert.ToDateTime(ds.Tables["KT_CHART"].Rows[intChartRows][2].ToString());
                    strChartStDate = dtChartStDate.Date.ToShortDateString();

                    DataRow[] foundRow1;
                    foundRow1 = dsMissingChart.Tables["KT_MISSING_CHART"].Select("KF_DRV_CODE='" + strDrvCode + "' and KF_CHART_ST_DT ='" + strChartStDate + "'");
                    // Select returns a separate array, so rows can be removed from the table while
                    // this array is walked.
                    for (int i = 1; i <= foundRow1.Length; i++)
                    {
                        dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Remove(foundRow1[i - 1]);
                    }

                    intMissingChartRows = dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Count;
                }


                // Expanded events hold one row per day, so every day of a multi-day event clears
                // its own candidate date.
                for (intEventRows = 0; intEventRows < intEventRowsCount; intEventRows++)
                {
                    strDrvCode = ds.Tables["KT_EVENT"].Rows[intEventRows][1].ToString();
                    DateTime dtChartEventDate = Convert.ToDateTime(ds.Tables["KT_EVENT"].Rows[intEventRows][2].ToString());
                    strChartStDate = dtChartEventDate.Date.ToShortDateString();

                    DataRow[] foundRow1;
                    foundRow1 = dsMissingChart.Tables["KT_MISSING_CHART"].Select("KF_DRV_CODE='" + strDrvCode + "' and KF_CHART_ST_DT ='" + strChartStDate + "'");
                    for (int i = 1; i <= foundRow1.Length; i++)
                    {
                        dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Remove(foundRow1[i - 1]);
                    }

                    intMissingChartRows = dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Count;
                }

                // A holiday row clears the date for each driver of the holiday's site.
                for (intHolidayRows = 0; intHolidayRows < intHolidayRowsCount; intHolidayRows++)
                {
                    strDrvCode = ds.Tables["KT_STATHOLIDAY"].Rows[intHolidayRows][1].ToString();
                    DateTime dtHolidayDate = Convert.ToDateTime(ds.Tables["KT_STATHOLIDAY"].Rows[intHolidayRows][2].ToString());
                    strChartStDate = dtHolidayDate.Date.ToShortDateString();

                    DataRow[] foundRow1;
                    foundRow1 = dsMissingChart.Tables["KT_MISSING_CHART"].Select("KF_DRV_CODE='" + strDrvCode + "' and KF_CHART_ST_DT ='" + strChartStDate + "'");
                    for (int i = 1; i <= foundRow1.Length; i++)
                    {
                        dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Remove(foundRow1[i - 1]);
                    }

                    intMissingChartRows = dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Count;
                }

                int flag = 0;
                intMissingChartRows = dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Count;
                int intDrvRows = ds.Tables["KT_DRIVERS"].Rows.Count;
                int intRowInc = 0;

                // A driver with no remaining missing dates gets a row in KT_DRIVER with the
                // localized missing-chart status text.
                for (intRows = 0; intRows < intDrvRows; intRows++)
                {
                    flag = 0;
                    strDrvCode = ds.Tables["KT_DRIVERS"].Rows[intRows][1].ToString();

                    DataRow[] foundRows;
                    foundRows = dsMissingChart.Tables["KT_MISSING_CHART"].Select("KF_DRV_CODE = '" + strDrvCode + "'", "KF_DATE");
                    if (foundRows != null && foundRows.Length > 0)
                    {
                        flag = 1;
                    }
                    if (flag == 0)
                    {
                        // Rows are addressed by intRowInc counting from zero, so KT_DRIVER must be
                        // empty on entry for each write to land on the row just added.
                        DataRow drdata = dsMissingChart.Tables["KT_DRIVER"].NewRow();
                        drdata["KF_SUR_NM"] = ds.Tables["KT_DRIVERS"].Rows[intRows][3].ToString();

                        dsMissingChart.Tables["KT_DRIVER"].Rows.Add(drdata);
                        dsMissingChart.Tables["KT_DRIVER"].Rows[intRowInc]["KF_FOR_NM"] = ds.Tables["KT_DRIVERS"].Rows[intRows][4].ToString();
                        dsMissingChart.Tables["KT_DRIVER"].Rows[intRowInc]["KF_DRV_ID_NO"] = ds.Tables["KT_DRIVERS"].Rows[intRows][2].ToString();
                        dsMissingChart.Tables["KT_DRIVER"].Rows[intRowInc]["KF_STATUS"] = ResourceHandler.GetValue("DMRC.MissingChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

                        intRowInc = intRowInc + 1;
                    }

                }

                //Handling the Data for the DataReport to display chart dates in a sorted manner
                DataSet dsDataReport = dsMissingChart.Copy();
                // The copy keeps the filtered rows while the live table is emptied and refilled in
                // selection order.
                dsMissingChart.Tables["KT_MISSING_CHART"].Clear();

                DataColumn[] pk4 = new DataColumn[2];
                pk4[0] = dsDataReport.Tables["KT_MISSING_CHART"].Columns["KF_DRV_CODE"];
                pk4[1] = dsDataReport.Tables["KT_MISSING_CHART"].Columns["KF_CHART_ST_DT"];

                // Setting this key throws if a driver has two rows for the same date, which sends
                // the method to return -1.
                dsDataReport.Tables["KT_MISSING_CHART"].PrimaryKey = pk4;
                int rowsInc = 0;
                // Only drivers named in strDrvCodeSelected survive, in the order given, each with
                // its dates sorted by KF_DATE; an empty array leaves the table empty and a null
                // one throws and returns -1.
                for (int rowInc = 0; rowInc < strDrvCodeSelected.Length; rowInc++)
                {
                    strDrvCode = strDrvCodeSelected[rowInc];
                    DataRow[] filteredRows;
                    filteredRows = dsDataReport.Tables["KT_MISSING_CHART"].Select("KF_DRV_CODE='" + strDrvCode + "'", "KF_DATE");
                    if (filteredRows != null)
                    {
                        for (intRows = 0; intRows < filteredRows.Length; intRows++)
                        {
                            DataRow dr = dsMissingChart.Tables["KT_MISSING_CHART"].NewRow();
                            dr["KF_DRV_CODE"] = strDrvCode;
                            dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Add(dr);
                            // rowsInc matches the new row's index only because the table was
                            // cleared above; ordinals 1 to 5 come across from the copied row.
                            dsMissingChart.Tables["KT_MISSING_CHART"].Rows[rowsInc][1] = filteredRows[intRows][1];
                            dsMissingChart.Tables["KT_MISSING_CHART"].Rows[rowsInc][2] = filteredRows[intRows][2];
                            dsMissingChart.Tables["KT_MISSING_CHART"].Rows[rowsInc][3] = filteredRows[intRows][3];
                            dsMissingChart.Tables["KT_MISSING_CHART"].Rows[rowsInc][4] = filteredRows[intRows][4];
                            dsMissingChart.Tables["KT_MISSING_CHART"].Rows[rowsInc][5] = filteredRows[intRows][5];
                            rowsInc++;

                        }
                    }
                }

                dsDataReport.Dispose();
                if (strDriverRef.Equals("Driver Code,Surname forename Order by reference"))
                {

                    // A DataColumn's ToString gives its name, so this sorts by KF_DRV_ID_NO. A
                    // DefaultView sort leaves row order unchanged and affects only readers that
                    // use the view.
                    dsMissingChart.Tables["KT_MISSING_CHART"].DefaultView.Sort = dsMissingChart.Tables["KT_MISSING_CHART"].Columns["KF_DRV_ID_NO"].ToString();
                }
                else if (strDriverRef.Equals("Name,Driver Code  Order By Surname, Forname"))
                {

                    dsMissingChart.Tables["KT_MISSING_CHART"].DefaultView.Sort = "KF_SUR_NM, KF_FOR_NM";
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetMissingChartRpt", "DBReports.cs");
                return (-1);
            }
        }

        /// <summary>
        /// Appends one KT_MISSING_CHART row per date in the range that falls within the driver's
        /// employment and on a weekday enabled in WorkingDay. Any exception, such as a WorkingDay
        /// that is not a number from 0 to 255, is logged and swallowed, so the driver simply adds
        /// no rows.
        /// </summary>
        public void GetDriverWorkingDates(string strDrvCode, string WorkingDay, string strStDate, string strEdDate, string strDrvIdNo, string strSurNm, string strForNm, string strHiring, string strLeaving, ref DataSet ds)
        {
            try
            {
                byte[] bytWorkingDays = new byte[8];
                // The array built above is replaced by the one ByteToBits returns; indices 0 to 6
                // are read below, and a value of 1 enables that weekday.
                bytWorkingDays = CommonFunctions.ByteToBits(Convert.ToByte(WorkingDay));

                // Seven consecutive dates give seven distinct weekdays; each date pairs its
                // weekday with one index of bytWorkingDays, index 0 for dtRefMon up to index 6 for
                // dtRefSun.
                DateTime dtRefMon = new DateTime(2005, 01, 02);
                DateTime dtRefTue = new DateTime(2005, 01, 03);
                DateTime dtRefWed = new DateTime(2005, 01, 04);
                DateTime dtRefThu = new DateTime(2005, 01, 05);
                DateTime dtRefFri = new DateTime(2005, 01, 06);
                DateTime dtRefSat = new DateTime(2005, 01, 07);
                DateTime dtRefSun = new DateTime(2005, 01, 08);
                DateTime dtStDate = CommonFunctions.StringToDate(strStDate);
                DateTime dtEdDate = CommonFunctions.StringToDate(strEdDate);
                // DBNull converts to an empty string, so an unknown hiring or leaving date opens
                // the window to the minimum or maximum DateTime.
                DateTime dtHiring = string.IsNullOrEmpty(strHiring) ? DateTime.MinValue : Convert.ToDateTime(strHiring);
                DateTime dtLeaving = string.IsNullOrEmpty(strLeaving) ? DateTime.MaxValue : Convert.ToDateTime(strLeaving);
                TimeSpan ts = dtEdDate.Subtract(dtStDate);

                // The range is inclusive: a start and end ten days apart give ts.Days = 9 and ten
                // days to test. If the end comes before the start, the count is zero or less, and
                // a negative array size throws and is caught below.
                int noOfDays = ts.Days + 1;
                string[] dates = new string[noOfDays];

                int r = 0;
                DateTime dt;

                for (int i = 0; i < noOfDays; i++)
                {
                    dt = dtStDate.AddDays(i);

                    // Each date matches at most one of the seven weekday checks, so r never passes
                    // noOfDays and dates[0..r-1] hold the chosen days in order.
                    if (dt >= dtHiring && dt <= dtLeaving)
                    {
                        if (dt.DayOfWeek.Equals(dtRefMon.DayOfWeek))
                        {
                            if (bytWorkingDays[0] == 1)
                            {
                                dates[r] = dt.Date.ToShortDateString();
                                r = r + 1;
                            }
                        }

                        if (dt.DayOfWeek.Equals(dtRefTue.DayOfWeek))
                        {
                            if (bytWorkingDays[1] == 1)
                            {
                                dates[r] = dt.Date.ToShortDateString();
                                r = r + 1;
                            }
                        }

                        if (dt.DayOfWeek.Equals(dtRefWed.DayOfWeek))
                        {
                            if (bytWorkingDays[2] == 1)
                            {
                                dates[r] = dt.Date.ToShortDateString();
                                r = r + 1;
                            }
                        }

                        if (dt.DayOfWeek.Equals(dtRefThu.DayOfWeek))
                        {
                            if (bytWorkingDays[3] == 1)
                            {
                                dates[r] = dt.Date.ToShortDateString();
                                r = r + 1;
                            }
                        }

                        if (dt.DayOfWeek.Equals(dtRefFri.DayOfWeek))
                        {
                            if (bytWorkingDays[4] == 1)
                            {
                                dates[r] = dt.Date.ToShortDateString();
                                r = r + 1;
                            }
                        }

                        if (dt.DayOfWeek.Equals(dtRefSat.DayOfWeek))
                        {
                            if (bytWorkingDays[5] == 1)
                            {
                                dates[r] = dt.Date.ToShortDateString();
                                r = r + 1;
                            }
                        }

                        if (dt.DayOfWeek.Equals(dtRefSun.DayOfWeek))
                        {
                            if (bytWorkingDays[6] == 1)
                            {
                                dates[r] = dt.Date.ToShortDateString();
                                r = r + 1;
                            }
                        }

                    }

                }

                // New rows are appended after the rows already present, so row i of this driver
                // sits at index i + rows.
                int rows = ds.Tables["KT_MISSING_CHART"].Rows.Count;

                for (int i = 0; i < r; i++)
                {
                    DataRow drdata = ds.Tables["KT_MISSING_CHART"].NewRow();
                    drdata["KF_DRV_CODE"] = strDrvCode;

                    ds.Tables["KT_MISSING_CHART"].Rows.Add(drdata);
                    // Ordinals 1 to 3 take surname, forename and id number, 4 the short-date
                    // string used for matching, 5 the localized day name and 6 the parsed
                    // DateTime.
                    ds.Tables["KT_MISSING_CHART"].Rows[i + rows][1] = strSurNm;
                    ds.Tables["KT_MISSING_CHART"].Rows[i + rows][2] = strForNm;
                    ds.Tables["KT_MISSING_CHART"].Rows[i + rows][3] = strDrvIdNo;
                    ds.Tables["KT_MISSING_CHART"].Rows[i + rows][4] = dates[i];
                    DateTime dt1 = CommonFunctions.StringToDate(dates[i]);
                    ds.Tables["KT_MISSING_CHART"].Rows[i + rows][5] = ResourceHandler.GetValue("SiteDetails." + dt1.DayOfWeek, Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                    ds.Tables["KT_MISSING_CHART"].Rows[i + rows][6] = CommonFunctions.StringToDate(dates[i]);

                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetDriverWorkingDates", "DBReports.cs");
            }

        }
	}
}
