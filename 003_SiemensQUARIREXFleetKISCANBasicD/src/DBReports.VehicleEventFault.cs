/*
 * Loads a fault and event report for a set of vehicle registration numbers and a date range into
 * the table "KT_Vehicle_Event" of the caller's DataSet, using one SQL query built as text. The
 * registration numbers travel as numbered parameters. Their names are generated once when the
 * query text is built and again, in the same order, when the values are bound. The two dates are
 * formatted straight into the text. Two Globals settings reshape the query: one appends a UNION
 * ALL branch of specific events, the other picks the ORDER BY. After the fill, display columns are
 * rewritten row by row in memory, and the method returns 0, or -1 after logging any exception.
 */
#region NameSpaces

using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

#endregion




namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer{
    public partial class DBReports
    {

        /// <summary>
        /// Fills dataset with one row per matching chart fault. Each row also carries vehicle-wide
        /// totals per event category, and optionally specific-event rows are added. startDate and
        /// endDate must be parseable by DateTime.Parse under the current culture. strVehRegNo
        /// supplies the IN list, so an empty array leaves "IN ()" in the SQL, the command fails,
        /// and the method returns -1. Rows are added to any table of that name already in the
        /// dataset.
        /// </summary>
        public int GetCVehicleEventFault(string startDate, string endDate,string[] strVehRegNo, string str_rptName,ref DataSet dataset)
        {
            // Every failure below, including a null strVehRegNo, an unparseable date or a SQL
            // error, ends in the catch block. The caller sees only -1 there, and the dataset may
            // be left partly filled.
            try
            {
                // The connection is handed to the SqlDataAdapter further down. Fill opens a closed
                // connection itself and closes it again afterwards.
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                  
                string strQuery = null;

                string strVehicleCode = null;
                // Only the exact string "1" turns on the UNION ALL branch built further down. Any
                // other value leaves the report with chart faults alone.
                string strFerryAccountVariable = Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();
                // Builds the placeholder list for the IN clauses. For three numbers the result is
                // "@VehRegNo0,@VehRegNo1,@VehRegNo2". The parameter loop before Fill must produce
                // the same names.
                for (int i = 0; i < strVehRegNo.Length; i++)
                {
                    // Concatenating onto the initial null string in C# yields just the new text,
                    // so the first pass needs no special case.
                    strVehicleCode = strVehicleCode + "@VehRegNo" + i;
                    // A comma goes after every placeholder except the last, which keeps the list
                    // valid inside IN (...).
                    if (i != (strVehRegNo.Length - 1))
                    {
                        strVehicleCode = strVehicleCode + ",";
                    }
                }

                // This is the first SELECT of the query, and its column aliases name the DataTable
                // columns for every branch. KF_SDATE and KF_EDATE are filled with KF_VEH_ID_NO
                // only to reserve the columns; the loop after Fill overwrites them. For
                // KF_FAULT_CAT_CODE 1 rows the end time is blank, Duration is 0 and KF_FAULT_TYPE
                // is the bare description. Other rows get the end time as hh:mi:ss (style 108),
                // the duration in seconds, and "description:category". Each date window runs from
                // the start date at midnight to dateadd(ms,-3, next day), so an end date of 3
                // March 2020 ends at 23:59:59.997 that day.
                strQuery = " " +
                "  select dbo.GetVehRegNo(a.KF_VEH_CODE) VehRegNo," +
                                            "a.KF_VEH_ID_NO, " +
                                            "a.KF_VEH_ID_NO as KF_SDATE, " +
                                            "convert(char(8),convert(char(8),c.KF_EVENT_START_DT,108),108) AS KF_EVENT_START_TM," +                                            
                                            "a.KF_VEH_ID_NO as KF_EDATE," +
                                            "(case when(d.KF_FAULT_CAT_CODE = 1) then('') else " +
                                            " convert(char(8),convert(char(8),c.KF_EVENT_END_DT,108),108)End) AS KF_EVENT_END_TM," +
                                            "(case when(d.KF_FAULT_CAT_CODE = 1) then(0) else " +
                                            " datediff(s,c.KF_EVENT_START_DT,c.KF_EVENT_END_DT )end ) as Duration, " +
                                            "b.KF_SUR_NM, " +
                                            "b.KF_FOR_NM, " +
                                            "d.KF_FAULT_ID, " +
                                            "(case when(d.KF_FAULT_CAT_CODE = 1) then(d.KF_FAULT_DESC) " +
                                            "else (d.KF_FAULT_DESC) + ':' + (d.KF_EVENT_CATEGORY ) end) AS " +
                                            " KF_FAULT_TYPE " +
                                            " ,ISNULL(d.KF_EVENT_CATEGORY,'') KF_EVENT_CATEGORY, " +
                                            "c.KF_DRV_CODE,c.KF_VEH_CODE , " +

                                "IsNull((select "+
                                              "sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'General events' "+
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                            " convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                                "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "  and d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0) as DurGen, ";


                // The correlated subqueries here and below are keyed on c.KF_VEH_CODE and not on
                // the row's own fault. Every row for one vehicle therefore repeats the same totals
                // for the whole date range. The sum and count pairs cover only KF_FAULT_CAT_CODE 2
                // events whose start and end both fall in the window. ISNULL turns "no events"
                // into 0 rather than NULL.
                strQuery = strQuery +
                                   " IsNull((select " +
                                              "Count(d1.KF_EVENT_CATEGORY) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where " +
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'General events' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "  and d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0) as CntGen," +

                              " IsNull((select "+
                                              "sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE  a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              " and d1.KF_EVENT_CATEGORY = 'Vehicle unit related security breach attempt events' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              "and " +
                                "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                 "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "  and  d1.KF_FAULT_CAT_CODE = 2 " +
                                              " ), 0) as DurVehUnit," +
                             "IsNull((select Count(d1.KF_EVENT_CATEGORY) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'Vehicle unit related security breach attempt events' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)))" +
                                              " and d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0) as CntVehUnit,";




                // This is the same sum and count pattern as the block above, applied to the sensor
                // category. The category text must match KT_CHART_FAULT_DEF.KF_EVENT_CATEGORY
                // exactly, or both values come out 0.
                strQuery = strQuery +

                                " IsNull((select "+
                                              "sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'Sensor related security breach attempt events' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                 "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                  "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "and d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0) as DurSensor," +

                                "IsNull((select Count(d1.KF_EVENT_CATEGORY) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'Sensor related security breach attempt events' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "  and d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0) as CntSensor, ";




                // This is the same sum and count pattern, for the recording equipment category.
                // The durations are seconds from datediff(s, ...) added up over every matching
                // event of the vehicle in the window.
                strQuery = strQuery +

                               " IsNull((select " +
                                              "sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'Recording equipment faults' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                 "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                  "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "  and  d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0)  as DurRecording," +

                               "IsNull((select Count(d1.KF_EVENT_CATEGORY) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'Recording equipment faults' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "and  d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0) as CntRecording,";

                // This is the same sum and count pattern, for the card category. It closes the
                // five category pairs that the ferry branch replaces with literal zeros in the
                // same positions.
                strQuery = strQuery +

                               "IsNull((select "+
                                              "sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'Card faults' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                 "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "and d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0)  as DurCard," +

                                "IsNull((select Count(d1.KF_EVENT_CATEGORY) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where "+
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +
                                              "and d1.KF_EVENT_CATEGORY = 'Card faults' " +
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                 "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "  and d1.KF_FAULT_CAT_CODE = 2 " +
                                              "),0) as CntCard, ";
                // CntTeco differs from the blocks above in two ways. It has no category filter,
                // and it counts KF_FAULT_CAT_CODE 1 rows instead of 2. So it counts every code-1
                // event of the vehicle in the window whose definition has a non-null category.
                strQuery = strQuery +

                              "IsNull((select Count(d1.KF_EVENT_CATEGORY) " +
                                              "from KT_CHART_FAULTS c1, " +
                                              "KT_CHART_FAULT_DEF d1, " +
                                              "KT_VEHICLE a1 " +
                                              "where " +
                                              "a1.KF_VEH_CODE=c.KF_VEH_CODE " +                                              
                                              "and c1.KF_VEH_CODE = a1.KF_VEH_CODE " +
                                              "AND " +
                                              " c1.KF_FAULT_ID=d1.KF_FAULT_ID " +
                                              " and " +
                                "convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                "and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) " +
                                              "  and d1.KF_FAULT_CAT_CODE = 1 ),0) as CntTeco, ";


                // DurBegin, DurEnd and DurPort are fixed at 0 here so that this SELECT has the
                // same 30 columns as the ferry branch. The outer FROM left-joins the driver, so
                // faults with no matching driver still appear, with null names. KF_EVENT_END_DT is
                // forced to null for code-1 rows, which later makes their KF_EDATE an empty
                // string. The GROUP BY lists the selected base columns plus c.KF_CHART_CODE and a
                // few more, so only rows equal in all of them are merged.
                strQuery = strQuery + " 0 DurBegin, 0 DurEnd, 0 DurPort , " +
                                            "c.KF_EVENT_START_DT," +
                                            "(case when(d.KF_FAULT_CAT_CODE = 1) then(null) else (c.KF_EVENT_END_DT) end) AS KF_EVENT_END_DT " +
                                            " from KT_VEHICLE a , " +
                                            "KT_CHART_FAULTS c " +
                                            "Left Join KT_DRIVER b on (b.KF_DRV_CODE = c.KF_DRV_CODE), " +
                                            "KT_CHART_FAULT_DEF d " +
                                            "where " +
                                            "a.KF_VEH_CODE = c.KF_VEH_CODE AND c.KF_FAULT_ID=d.KF_FAULT_ID AND " +
                                            "a.KF_VEH_REG_NO IN (" + strVehicleCode + ") " +
                                            " AND convert(datetime,convert(datetime,c.KF_EVENT_START_DT),101) between " +
                                            "convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)))" +
                                            "and convert(datetime,convert(datetime,c.KF_EVENT_END_DT),101) between "+
                                            "convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and dateadd(ms,-3,dateadd(day,1,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)))" +
                                            "group by a.KF_VEH_CODE,a.KF_VEH_ID_NO,b.KF_SUR_NM,c.KF_FAULT_ID, b.KF_FOR_NM, b.KF_DRV_ID_NO, d.KF_FAULT_DESC, " +
                                            "c.KF_EVENT_START_DT, c.KF_EVENT_START_TM, d.KF_FAULT_CAT_CODE, c.KF_EVENT_END_DT," +
                                            "c.KF_VEH_CODE, c.KF_EVENT_END_TM, d.KF_EVENT_CATEGORY,c.KF_DRV_CODE,d.KF_FAULT_DESC,c.KF_CHART_CODE, d.KF_FAULT_ID";
                // The branch is added only when the OutofScopeFerryOperations setting read at the
                // top equals "1".
                if (strFerryAccountVariable.Equals("1"))
                {
                    // UNION ALL keeps duplicates, and it pairs columns by position, not by name.
                    // The result takes its column names from the first SELECT.
                    strQuery = strQuery + " UNION ALL ";
                
                    // This select list must keep the first branch's 30 columns in the same order.
                    // The category totals are literal zeros here, and the three CASE expressions
                    // map EventType BO, EO and PO to an id, a label and a category. The last
                    // column is aliased KF_EVENT_START_TM, but by position it fills
                    // KF_EVENT_END_DT, so a null KF_END_TIME later yields an empty KF_EDATE.
                    strQuery = strQuery + " SELECT dbo.GetVehRegNo(a.KF_VEH_CODE) VehRegNo, "
                    +" a.KF_VEH_ID_NO,  a.KF_VEH_ID_NO as KF_SDATE, convert(char(8),convert(char(8), c.KF_START_TIME,108),108) AS KF_EVENT_START_TM, a.KF_VEH_ID_NO as KF_EDATE, "
                    +" ISNULL(convert(char(8),convert(char(8),c.KF_END_TIME,108),108),'') KF_EVENT_END_TM, "
                    +" ISNULL(datediff(s,c.KF_START_TIME,c.KF_END_TIME),0) as Duration, b.KF_SUR_NM, b.KF_FOR_NM, "
                    +" CASE WHEN C.EventType = 'BO' THEN 'BO' WHEN C.EventType = 'EO' THEN 'EO' WHEN C.EventType = 'PO' THEN 'PO' END KF_FAULT_ID, "
                    +" CASE WHEN C.EventType = 'BO' THEN 'Begin-Out of Scope' WHEN C.EventType = 'EO' THEN 'End-Out of Scope' WHEN C.EventType = 'PO' THEN 'Port Operations' END KF_FAULT_TYPE , "
                    + " CASE WHEN C.EventType = 'BO' THEN 'BO' WHEN C.EventType = 'EO' THEN 'EO' WHEN C.EventType = 'PO' THEN 'PO' END KF_EVENT_CATEGORY, " 
                    +" c.KF_DRV_CODE, c.KF_VEH_CODE, 0 DurGen, 0CntGen, 0 DurVehUnit, 0 CntVehUnit, 0 DurSensor, 0 CntSensor, 0 DurRecording, 0 CntRecording, 0 DurCard, 0 CntCard, 0CntTeco ,C.DurBegin, C.DurEnd,C.DurPort, c.KF_START_TIME AS KF_EVENT_START_DT, c.KF_END_TIME AS KF_EVENT_START_TM  ";
                  
                    // Unlike the first branch, the driver is joined in the WHERE clause below.
                    // Specific events without a matching driver row are therefore not returned.
                    strQuery = strQuery + " FROM KT_DRIVER b, KT_VEHICLE a, ";
                    
                    // The derived table C stacks three slices of KT_SPECIFIC_EVENTS, each shaped
                    // into the same ten columns so that they can be combined with UNION ALL.
                    strQuery = strQuery+ " (  " ;

                    // The BO slice takes condition type 1 events by their start time. KF_END_TIME
                    // is set to NULL, so these rows show no end time, and Duration falls back to 0
                    // through ISNULL in the outer select.
                    strQuery = strQuery + " SELECT 'BO'EventType ,KF_SPECEVENT_ID,KF_CONDITION_TYPE,KF_DRV_CODE, KF_VEH_CODE, KF_START_TIME, NULL KF_END_TIME, ISNULL(datediff(s,KF_START_TIME,NULL),0)DurBegin, 0 DurEnd, 0 DurPort FROM KT_SPECIFIC_EVENTS WHERE KF_START_TIME >=convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) AND KF_START_TIME <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND KF_CONDITION_TYPE =1 AND KF_VEH_CODE IN (SELECT KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VEH_REG_NO IN (" + strVehicleCode + ")) ";

                    // The UNION ALL here keeps a BO row and an EO row for the same event as two
                    // separate report lines.
                    strQuery=strQuery + " UNION ALL  " ;

                    // The EO slice uses the same condition type 1 events but filters and reports
                    // them by KF_END_TIME, which it renames to KF_START_TIME. In the report, the
                    // end of the event therefore appears as the start time of its own row.
                    strQuery = strQuery + " SELECT 'EO'EventType ,KF_SPECEVENT_ID,KF_CONDITION_TYPE,KF_DRV_CODE, KF_VEH_CODE, KF_END_TIME KF_START_TIME, NULL KF_END_TIME, 0 DurBegin, ISNULL(datediff(s,KF_END_TIME,NULL),0)DurEnd, 0 DurPort FROM KT_SPECIFIC_EVENTS WHERE KF_END_TIME >=convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) AND KF_END_TIME <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND KF_CONDITION_TYPE =1 AND KF_VEH_CODE IN (SELECT KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VEH_REG_NO IN (" + strVehicleCode + ")) ";

                    // This UNION ALL adds the PO rows after the BO and EO rows in the derived
                    // table.
                    strQuery = strQuery + " UNION ALL " ;
                    // The PO slice takes condition type 3 events and keeps both times. They need a
                    // start time on or after the start date and an end time on or before the end
                    // date, so only PO rows get a real Duration and end date.
                    strQuery = strQuery + " SELECT 'PO'EventType ,KF_SPECEVENT_ID,KF_CONDITION_TYPE,KF_DRV_CODE, KF_VEH_CODE, KF_START_TIME, KF_END_TIME, 0 DurBegin,0 DurEnd, 0 DurPort FROM KT_SPECIFIC_EVENTS WHERE KF_START_TIME >=convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) AND KF_END_TIME <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) AND KF_CONDITION_TYPE =3 and KF_VEH_CODE IN (SELECT KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VEH_REG_NO IN (" + strVehicleCode + ")) ";

                    // The alias C is what the outer select and WHERE refer to, as both c and C.
                    // SQL Server resolves both spellings to the same alias.
                    strQuery = strQuery + " )C " ;
                    // The vehicle filter is repeated here on top of the one inside each slice. It
                    // reuses the same @VehRegNo placeholders, so each parameter is bound only
                    // once.
                    strQuery = strQuery + " WHERE c.KF_VEH_CODE=a.KF_VEH_CODE AND C.KF_DRV_CODE = b.KF_DRV_CODE AND C.KF_VEH_CODE IN (SELECT KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VEH_REG_NO IN (" + strVehicleCode + ")) ";

                }
                
                // The value must match one of the two strings below exactly. Any other value sends
                // the query without ORDER BY, and the row order is then whatever the server
                // returns.
                string strVehicleRegOption = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                 // An ORDER BY appended after a UNION ALL sorts the combined result. It may only
                 // use the column names of the first SELECT, which all of these are.
                 if (strVehicleRegOption.Equals("Registration Mark,Order by Registration Mark"))
                 {
                     // Rows are sorted by registration, then date, then time of day. Since
                     // KF_EVENT_START_DT already holds the full datetime, the time column acts as
                     // a final tie-breaker.
                     strQuery = strQuery + " order by VehRegNo,KF_EVENT_START_DT, KF_EVENT_START_TM";
                }
                else if (strVehicleRegOption.Equals("Vehicle Code, Registration Number Order By Code"))
                 {
                     // This option sorts by vehicle id number first, then by registration, so
                     // vehicles sharing an id stay grouped.
                     strQuery = strQuery + " order by KF_VEH_ID_NO,VehRegNo,KF_EVENT_START_DT, KF_EVENT_START_TM";
                }
                // The adapter wraps the finished text in its SelectCommand. Parameters can only be
                // attached after this point, because that command does not exist until now.
                SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(strQuery, conn);
                // This binds one value per placeholder, using the same index scheme as the loop
                // that built strVehicleCode.
                for (int i = 0; i < strVehRegNo.Length; i++)
                {
                    // Values are sent as NVarChar, and a null array entry is sent as DBNull. A
                    // null never equals anything inside IN, so that entry matches no vehicle.
                    mySqlDataAdapter.SelectCommand.Parameters.Add("@VehRegNo" + i, SqlDbType.NVarChar).Value = (object)strVehRegNo[i] ?? DBNull.Value;
                }
                // Constraint checks are turned off on the caller's dataset so that Fill can add
                // rows that would break keys or constraints already defined there. They are not
                // turned back on afterwards.
                dataset.EnforceConstraints = false;
                // The timeout comes from Globals. The query runs twelve correlated subqueries per
                // result row, which makes long runs likely for wide date ranges.
                mySqlDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Fill creates the KT_Vehicle_Event table if it is missing, or appends to it if it
                // exists. The columns are named after the first SELECT's aliases.
                mySqlDataAdapter.Fill(dataset, "KT_Vehicle_Event");

                // The count is taken after Fill. If the table already held rows, the loop below
                // rewrites those rows too.
                int iRowCount = dataset.Tables["KT_Vehicle_Event"].Rows.Count;

                // Each row gets display strings for its start date, end date and fault type,
                // computed from the raw datetime columns the query returned.
                for (int i = 0; i < iRowCount; i++)
                {
                    // A null start datetime leaves KF_SDATE holding the KF_VEH_ID_NO value the
                    // query put there.
                    if (dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_EVENT_START_DT"] != DBNull.Value)
                    {
  
                        // KF_EVENT_START_DT holds the full event datetime. On ferry rows it is
                        // KF_START_TIME, and for EO rows that is the event's end time.
                        DateTime d = Convert.ToDateTime(dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_EVENT_START_DT"]);
                        // The datetime is reduced to a short-date string in the current culture,
                        // and so loses its time part, before it is passed to
                        // CommonFunctions.StringToDate.
                        string dt =d.ToShortDateString();
                        DateTime startDt = CommonFunctions.StringToDate(dt);
                        // The separator is read from the current culture so that the formatted
                        // date uses it between day, month and year.
                        string separator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                        // "ddd dd" + separator + "MM" + separator + "yy" gives, for 3 March 2020
                        // with a "/" separator, "Tue 03/03/20". The day abbreviation follows the
                        // current culture.
                        string temp_1 = startDt.ToString("ddd dd" + separator + "MM" + separator + "yy");
                        // The blank assignment is overwritten on the next line. Both writes reach
                        // the KF_SDATE column because DataRow name lookup falls back to
                        // case-insensitive matching.
                        dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_SDate"] = "";
                        // The formatted text replaces the vehicle id placeholder that the query
                        // put into KF_SDATE.
                        dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_SDate"] = temp_1;
                    }
                    // KF_EVENT_END_DT is null for code-1 fault rows and for ferry rows whose
                    // KF_END_TIME is null. Those rows take the empty-string branch below.
                    if (dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_EVENT_END_DT"] != DBNull.Value)
                    {
                        // This is the end datetime. On ferry rows it arrives through the last
                        // column of the second SELECT, which sits in this position.
                        DateTime p = Convert.ToDateTime(dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_EVENT_END_DT"]);
                        // As for the start date, the time part is lost when the value is turned
                        // into a short-date string for CommonFunctions.StringToDate.
                        string ed= p.ToShortDateString();
                        DateTime endD = CommonFunctions.StringToDate(ed);
                        // The separator is read again from the current culture, so the start and
                        // end dates are formatted the same way.
                        string separator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                        // The end date uses the same "ddd dd/MM/yy" pattern as the start date,
                        // with the culture's separator between day, month and year.
                        string temp_2 = endD.ToString("ddd dd" + separator + "MM" + separator + "yy");
                        // The KF_EDATE placeholder, which held KF_VEH_ID_NO, is replaced with the
                        // formatted end date.
                        dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_EDATE"] = temp_2;
                    }
                    else if (dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_EVENT_END_DT"] == DBNull.Value)
                    {
                        // The placeholder is blanked so that rows without an end show nothing
                        // rather than the vehicle id.
                        dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_EDATE"] = "";
                    }


                    // This replaces the SQL-built KF_FAULT_TYPE on every row with a resource
                    // string looked up by fault id in the configured culture. Fault id 5 gives the
                    // key "TCO.IDS_FAULTS5", and a ferry BO row gives "TCO.IDS_FAULTSBO". The text
                    // built by the query's CASE expressions is therefore never what the caller
                    // receives.
                    dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_TYPE"] = ResourceHandler.GetValue("TCO.IDS_FAULTS" + dataset.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"], Globals.GetInstance().Culture);
                }
            }

            catch (Exception ex)
            {
                // Only the exception message is logged, under this method's name. No stack trace
                // is logged, and the error text is not returned to the caller.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCVehicleEventFault", "DBReports.cs");
                // -1 is the only failure signal. The caller has to check it before using the
                // dataset, which may already hold partial rows.
                return -1;
            }
            // 0 means the query ran and every row was post-processed. It is also returned when no
            // rows matched.
            return 0;
        }


    }
}
