/*
 * Runs the SQL Server reads and writes behind the tachograph screens: sites, drivers, charts, the
 * fleet summary, the driver overview, chart and tachograph type settings, and colour parameters.
 * Each public method builds a query and runs it on a connection from the DBConn singleton. It
 * hands rows back through ref DataSet, DataTable or SqlDataReader arguments and reports status in
 * its return value. The constructor keeps one shared connection, and many methods fetch their own.
 * No method here opens or closes a connection, so ExecuteReader, ExecuteScalar and
 * BeginTransaction depend on DBConn returning one that is already open, while DataAdapter.Fill
 * opens a closed one for itself. Most failures are logged through Logger and turned into a SQL
 * Server error number or a fixed negative code, so callers must test the returned value.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


#endregion
 
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// -----------------------------------------------------------------------------
    ///   < DBTachograph >
    /// <para>
    /// This class use to perform tachograph application database activities
    /// using ADO.NET Data Provider for SQL Server
    /// </para>
    /// 
    /// <list type="table">
    /// <listheader>
    ///    <term>Function</term>
    ///     <description>Purpose</description>
    /// </listheader>
    /// <item>
    ///    <term>DBTachograph</term>
    ///    <description>This function used to create the required by
    ///                  database connection 
    ///    </description>
    /// </item>
    /// 
    /// <item>
    ///    <term>GetSettings</term>
    ///    <description>To retrieve the settings information of tachograph
    ///                 application from parameter settings table</description>
    /// </item>
    /// 
    /// <item>
    ///    <term>GetSiteList</term>
    ///    <description>To retrieve the list of sites from site table</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetDriverList</term>
    ///   <description>To retrieve the list of drivers associated with a particular
    ///                 site</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetChartList</term>
    ///   <description>To retrieve the driver chart informations associated with
    ///                a particular driver</description>
    /// </item>
    /// 
    /// 
    /// <item>
    ///   <term>GetFleetSummary</term>
    ///   <description>To retrieve the summary reports associated with a particular
    ///                month and site</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>CheckConcurrencyForFleetSummary</term>
    ///   <description>To check up for concurrency for  months  of an 
    ///   employee offered to the system</description>
    /// </item>
    /// 
    /// 
    /// <item>
    ///   <term>CheckSiteDeleted</term>
    ///   <description>To check wheather the site is deleted</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetDriverOverview</term>
    ///   <description>To retrieve the driver informations associated with
    ///                a particular driver,site and month</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetDriverListName</term>
    ///   <description>To retrieve the drivers last and first name.</description>
    /// </item>   
    /// 
    /// <item>   
    ///   <term>GetLastModifiedTimeOfChart</term>
    ///   <description>To check the last modified time of the chart.</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetChartTypeSettings</term>
    ///   <description>To retrieve chart type settings information..</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetTachographTypeSettings</term>
    ///   <description>To retrieve the tacho type settings information ..</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>SetTachographTypeSettings</term>
    ///   <description>To store updated tacho graph type settings</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetCurrentLanguageCode</term>
    ///   <description>To retrieve the current language code of the user.</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>GetCardStatus</term>
    ///   <description>To retrieve the card status of the current chart details.</description>
    /// </item>
    /// 
    /// <item>
    ///   <term>DisplayShiftValue</term>
    ///   <description>To display the shift value of the current chart details.</description>
    /// </item>
    /// 
    /// </list>
    /// -----------------------------------------------------------------------------
    /// </summary>

    public class DBTachograph
    {



        /// <summary>
        /// Timeout in seconds for the SP_GetFleetSummary call in GetFleetSummary, which is its only
        /// use. 240 seconds is four minutes, against the ADO.NET default of 30. Other commands in
        /// this class keep the default, take Globals.CommandTimeout, or set 0.
        /// </summary>
        private static int iCommandTimeout = 240;


        #region  Private Data Member

        /// <summary>
        /// Connection taken from DBConn in the constructor and shared by HasTable, GetSettings,
        /// GetSiteList, GetDriverList, GetChartList, CheckConcurrencyForFleetSummary and
        /// CheckSiteDeleted. HasTable may swap in a fresh connection, and every later call on this
        /// instance then uses the swapped-in one. The remaining methods ask DBConn for a connection
        /// on each call.
        /// </summary>
        private SqlConnection m_ObjDbConnection = null;


        #endregion

        #region  Constructor

        /// <summary>
        /// To access the single instance of the database class at the application level
        /// to create the required by database connection 
        /// </summary>
        /// <returns>None</returns>
        public DBTachograph()
        {
            // Every method that needs the company database passes these same two keys to DBConn.
            // GetCurrentLanguageCode is the only one that passes "AdminDBSQL" as the first key
            // instead.
            m_ObjDbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
        }
        #endregion

        #region  Public Procedures\Functions
        /// <summary>
        /// Counts the rows of the named table by reading all of it. It returns true with rows set
        /// to the count, for example 12 for a twelve-row table or 0 for an empty one. It returns
        /// true with rows at -1 when Fill produces no table, and false with rows at -1 on any
        /// exception. Callers must therefore test the bool, since -1 alone does not tell success
        /// from failure.
        /// </summary>
        public bool HasTable(string inTableName, ref long rows)
        {

            // Set before anything can fail, so that both catch blocks leave the out value at -1
            // without resetting it.
            rows = -1;
            string queryString;
            // A fresh DataSet per call means Tables[0] below can only be the result of this query.
            DataSet ds = new DataSet();

            try
            {
                // The table name goes into the query text as given. SELECT * brings every row into
                // memory, but only the row count is kept.
                queryString = string.Format("SELECT * FROM {0}", inTableName);
                // When the stored connection has an empty connection string, a new connection is
                // fetched and written back into the shared field. GetSettings, GetSiteList and the
                // other methods that use the field then see the replacement too.
                if (m_ObjDbConnection.ConnectionString == "")
                {
                    
                    m_ObjDbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                }
                SqlCommand selectCommand = m_ObjDbConnection.CreateCommand();
                selectCommand.CommandText = queryString;

                // Fill opens the connection if it is closed and returns it to its earlier state
                // afterwards. That is why this path works even without an open connection.
                SqlDataAdapter dAdaptor = new SqlDataAdapter();
                dAdaptor.SelectCommand = selectCommand;
                dAdaptor.Fill(ds);

                DataTableCollection tableCol = ds.Tables;
                // A SELECT normally yields a table even when it has no rows. This branch only
                // covers the case where Fill created no table at all, and it reports that as
                // success with -1.
                if (tableCol == null || tableCol.Count < 1)
                {
                    rows = -1;
                    return true;
                }
                DataRowCollection rowCol = tableCol[0].Rows;
                rows = rowCol.Count;
            }
            catch (SqlException Ex)
            {
                // SqlException and every other exception are handled the same way: logged and
                // reported as false.
                Logger.GetInstance().Log("DataReader Problem", "GetSettings", "DBTachograph");
                return false;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetSettings", "DBTachograph");
                return false;
            }

            return true;
        
        }

        /// <summary>
        /// To retrieve parameter settings information from parameter settings table
        /// with the help of data provider
        /// </summary>
        /// <param name="inDataSet">Out Parameter</param>
        /// <returns>integer This function returns 1 on successful operation or
        /// DataBase Error Number</returns>
        public int GetSettings(ref DataSet inDataSet)
        {
            try
            {
                // Loads every name and value pair from the parameter table. Fill puts the rows in
                // the DataSet's default table and adds to any rows already there, so pass an empty
                // DataSet to get only this result.
                string queryString = string.Format("SELECT KF_PARAM_NAME, KF_PARAM_VALUE FROM KT_PARAM_SETTINGS");

                SqlCommand selectCommand = m_ObjDbConnection.CreateCommand();
                selectCommand.CommandText = queryString;

                SqlDataAdapter dAdaptor = new SqlDataAdapter();
                dAdaptor.SelectCommand = selectCommand;
                dAdaptor.Fill(inDataSet);
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetSettings", "DBTachograph");
                // Returns the SQL Server error number on a SqlException, -405 on any other
                // exception, and 1 on success. Callers of this method and of GetSiteList,
                // GetDriverList and GetChartList test for 1, while most other methods here use 0
                // for success.
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetSettings", "DBTachograph");
                return -405;
            }

            return 1;
        }

        /// <summary>
        /// To retrieve site list from sites table
        /// with the help of data provider
        /// </summary>
        /// <param name="inDataSet">Out Parameter</param>
        /// <returns>integer This function returns 1 on successful operation or
        /// DataBase Error Number</returns>
        public int GetSiteList(ref DataSet inDataSet, string orderby)
        {
            try
            {
                string queryString;
                // Users whose Globals.UserCategory is exactly "CMG" get every site. Any other
                // category gets only the sites linked to Globals.OperCode through KT_USER_SITES.
                if (Globals.UserCategory == "CMG")
                {
                    queryString = string.Format("SELECT KF_SITE_CODE,KF_SITE_NAME,KF_CITY,KF_SITE_ID  FROM KT_SITES ");
                }
                else
                {
                    queryString = "SELECT KF_SITE_CODE,KF_SITE_NAME,KF_CITY,KF_SITE_ID FROM KT_SITES where KF_SITE_CODE IN(Select KF_SITE_CODE from KT_USER_SITES where KF_OPER_CODE = @operCode)";

                }
                // orderby is appended word for word, so it must be a complete clause such as
                // "ORDER BY KF_SITE_NAME", or an empty string for no ordering.
                queryString = queryString + " " + orderby;
                SqlCommand selectCommand = m_ObjDbConnection.CreateCommand();
                selectCommand.CommandText = queryString;
                // The operator code is sent as a string parameter, so the subquery compares
                // KF_OPER_CODE against text.
                selectCommand.Parameters.AddWithValue("@operCode", System.Convert.ToString((object)Globals.OperCode));

                SqlDataAdapter dAdaptor = new SqlDataAdapter();
                dAdaptor.SelectCommand = selectCommand;
                dAdaptor.Fill(inDataSet);
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetSiteList", "DBTachograph");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetSiteList", "DBTachograph");
                // Non-SQL failures return -405, the same code GetSettings uses.
                return -405;
            }

            return 1;
        }

        /// <summary>
        /// To retrieve driver list corresponding to a particular site 
        /// from drivers table with the help of data provider
        /// </summary>
        /// <param name="inDataSet">Out Parameter</param>
        /// <param name="inSiteCode">In Parameter</param>
        /// <returns>integer This function returns 1 on successful operation or
        /// DataBase Error Number</returns>
        public int GetDriverList(ref DataSet inDataSet, long inSiteCode, string orderby)
        {
            try
            {
                string queryString;
                string month = "";

                // The month does not come from a parameter but from the session's
                // "EvaluationMonth" entry, so that entry must be set before this method is called.
                month = System.Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);

                // Only the month and year of the converted date are used below; its day is
                // ignored.
                DateTime fromDate = CommonFunctions.MonthYearToDate(month);
                int monthNo = fromDate.Month;
                int year = fromDate.Year;

                // DaysInMonth gives the last day of the month. For a February in a leap year it
                // returns 29, so the range runs from day 1 to day 29.
                int days = System.DateTime.DaysInMonth(year, monthNo);
                DateTime firstDay = new DateTime(year, monthNo, 1);
                DateTime lastDay = new DateTime(year, monthNo, days);

                // These strings are read back with DateTime.Parse under the current culture before
                // being reformatted, so DateToString must produce text that Parse accepts.
                string endDate = CommonFunctions.DateToString(lastDay);
                string startDate = CommonFunctions.DateToString(firstDay);

                // Keeps the drivers of the site who were employed at some point in the month. The
                // hiring date must be on or before the last day, and the leaving date must be on
                // or after the first day or be NULL. The dates are sent as MM/dd/yyyy and read by
                // CONVERT style 101, which expects that same month-first order.
                queryString = "SELECT KF_DRV_CODE,KF_FOR_NM,KF_SUR_NM,KF_DRV_ID_NO FROM KT_DRIVER WHERE KF_SITE_CODE = " + inSiteCode + " and " +
                              "(convert(datetime,convert(datetime,kf_hiring_dt),101) <= convert(datetime,'" + System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and " +
                              "((convert(datetime,convert(datetime,kf_leaving_dt),101) >= convert(datetime,'" + System.DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) or " +
                              "(convert(datetime,convert(datetime,kf_leaving_dt),101) is Null ))";

                queryString = queryString + " " + orderby;//Drivers can be queried in differnt order.If orderby string is changed it will affect lot of other functionalities. so it is decided to append the orderby string in the actual query itself
                SqlCommand selectCommand = m_ObjDbConnection.CreateCommand();
                selectCommand.CommandText = queryString;

                SqlDataAdapter dAdaptor = new SqlDataAdapter();
                dAdaptor.SelectCommand = selectCommand;
                dAdaptor.Fill(inDataSet);
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetDriverList", "DBTachograph");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetDriverList", "DBTachograph");
                // Non-SQL failures here return -404, which tells them apart from the -405 of
                // GetSiteList.
                return -404;
            }

            return 1;
        }

        /// <summary>
        /// To retrieve driver chart list corresponding to a particular driver 
        /// from charts table with the help of data provider
        /// </summary>
        /// <param name="inDataSet">Out Parameter</param>
        /// <param name="inDriverCode">In Parameter</param>
        /// <returns>integer This function returns 1 on successful operation or
        /// DataBase Error Number</returns>
        public int GetChartList(ref DataSet inDataSet, DateTime inEvalMonth,
                                 long inDriverCode)
        {
            try
            {
                string queryString;


                // Only the month and year of inEvalMonth take part in the filter; its day and time
                // are ignored. Charts are selected by the month and year of their start date in
                // V_CHARTSUMMARY.
                queryString = "SELECT * FROM V_CHARTSUMMARY WHERE KF_DRV_CODE = " + inDriverCode + " " +
                              "AND (Convert(integer,Month(KF_CHART_ST_DT))=" + inEvalMonth.Month +
                              " and Convert(integer,Year(KF_CHART_ST_DT))=" + inEvalMonth.Year + ")";


                // Sorting by start date and then start time returns a driver's charts in the order
                // they began, including several charts on the same day.
                queryString = queryString + " ORDER BY KF_CHART_ST_DT, KF_CHART_ST_TM";



                SqlCommand selectCommand = m_ObjDbConnection.CreateCommand();
                selectCommand.CommandText = queryString;

                SqlDataAdapter dAdaptor = new SqlDataAdapter();
                dAdaptor.SelectCommand = selectCommand;
                // Uses the application-wide timeout from Globals instead of the 30-second default,
                // because this query reads a view.
                dAdaptor.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                dAdaptor.Fill(inDataSet);
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetChartList", "DBTachograph");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetChartList", "DBTachograph");
                // Non-SQL failures return -403.
                return -403;
            }

            return 1;
        }

        /// <summary>
        /// To retrieve driver list corresponding to a particular site and month 
        /// from chart center table with the help of data provider
        /// </summary>
        /// <param name="strMonth">In Parameter</param>
        /// <param name="strSite">In Parameter</param>
        /// <param name="dataReader">Out Parameter</param>
        /// <param name="objDataTable">Out Parameter</param>
        /// <returns>integer This function returns 0 on successful operation or
        /// DataBase Error Number</returns>
        public int GetFleetSummary(string strMonth, string strSite, ref SqlDataReader dataReader, ref DataTable objDataTable)
        {

            try
            {

                DateTime fromDate = CommonFunctions.MonthYearToDate(strMonth);

                int monthNo = fromDate.Month;
                int year = fromDate.Year;
                // Both the summary query and the stored procedure run on this connection, not on
                // the shared field. ExecuteReader at the end needs it to be open already.
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                int days = System.DateTime.DaysInMonth(year, monthNo);
                DateTime firstDay = new DateTime(year, monthNo, 1);
                DateTime lastDay = new DateTime(year, monthNo, days);
                string strEndDate = CommonFunctions.DateToString(lastDay);
                string strStartDate = CommonFunctions.DateToString(firstDay);


                string strDistance = "0";
                string strVolume = "0";

                string distance = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (distance == "Km")
                {
                    strDistance = "1";
                }
                else
                {
                    strDistance = "0.621";
                }


                string volume = System.Convert.ToString(Globals.GetInstance().Settings["Volume"]);
                if (volume == "Litre")
                {
                    strVolume = "1";
                }
                else
                {
                    strVolume = "0.22";

                }

                // Clear removes the rows from an earlier call but keeps the columns, so the table
                // holds only this month's drivers after Fill.
                objDataTable.Clear();

                // Builds one row per driver for the site and month. Minute totals from
                // KT_CHART_CENTER are summed and split into hours and minutes: for 545 minutes,
                // 545 / 60 gives 9 and 545 % 60 gives 5, and each part goes through
                // dbo.twodigitnumber before being joined with a colon. Distance and fuel use the
                // sum of the three split columns when it is above zero, and otherwise the plain
                // KF_DRV_DST or KF_FL_USD sum. The Year and Month equalities reject NULL chart
                // dates, so only drivers with a chart in that month get a row.
                string queryString = "SELECT " +
                    " c.KF_DRV_CODE as KF_DRV_CODE ," +
                    "Year(a.KF_CHART_ST_DT) AS yr, " +
                    "Month(a.KF_CHART_ST_DT) AS mth, " +
                    "CAST(dbo.twodigitnumber(SUM(b.KF_TOT_DRIVING) / 60) AS varchar) + ':' + CAST(dbo.twodigitnumber(SUM(b.KF_TOT_DRIVING) % 60) AS varchar) AS TotDriving, " +
                    "CAST(dbo.twodigitnumber(SUM(b.KF_TOT_ACTIVE) / 60) AS varchar)  + ':' + CAST(dbo.twodigitnumber(SUM(b.KF_TOT_ACTIVE) % 60) AS varchar) AS TotActive, " +
                    "CAST(dbo.twodigitnumber(SUM(b.KF_TOT_PASSIVE) / 60) AS varchar)  + ':' + CAST(dbo.twodigitnumber(SUM(b.KF_TOT_PASSIVE) % 60) AS varchar) AS TotPassive, " +
                    "CAST(dbo.twodigitnumber(SUM(b.KF_TOT_RESTING) / 60) AS varchar)  + ':' + CAST(dbo.twodigitnumber(SUM(b.KF_TOT_RESTING) % 60) AS varchar) AS TotRest " +
                    ",case WHEN (ISNULL(SUM(b.KF_DST_NSPLIT + b.KF_DST_FSPLIT + b.KF_DST_SSPLIT), 0)) > 0 " +
                    " then ISNULL(SUM(b.KF_DST_NSPLIT + b.KF_DST_FSPLIT + b.KF_DST_SSPLIT), 0) else SUM(b.KF_DRV_DST)" +
                    " END AS TotDrvDst," +
                    "case WHEN (ISNULL(SUM(b.KF_FUEL_NSPLIT+ b.KF_FUEL_FSPLIT + b.KF_FUEL_SSPLIT),0)) > 0" +
                    " then ISNULL((SUM(b.KF_FUEL_NSPLIT+ b.KF_FUEL_FSPLIT + b.KF_FUEL_SSPLIT)),0) else SUM(b.KF_FL_USD)" +
                    " END AS TotFlUsd," +
                    "CAST(dbo.twodigitnumber(SUM(b.KF_TOT_DRIVING + b.KF_TOT_ACTIVE + b.KF_TOT_PASSIVE + b.KF_TOT_RESTING) / 60) AS varchar) + ':' + CAST(dbo.twodigitnumber(SUM(b.KF_TOT_DRIVING + b.KF_TOT_ACTIVE + b.KF_TOT_PASSIVE + b.KF_TOT_RESTING) % 60) AS varchar) AS TotShift, " +
                    "COUNT(a.KF_CHART_CODE) AS ChartCount" +
                    ",sum(CAST( a.KF_IS_RUSSIAN_FILE as INT))KF_IS_RUSSIAN_FILE" +
                    " FROM dbo.KT_DRIVER c " +
                    "LEFT OUTER JOIN dbo.KT_CHART_DRIVER_VEHICLE a ON c.KF_DRV_CODE = a.KF_DRV_CODE " +
                    "LEFT OUTER JOIN dbo.KT_CHART_CENTER b ON a.KF_CHART_CODE = b.KF_CHART_CODE " +
                    "where " +
                    "Year(a.KF_CHART_ST_DT) = '" + year + "' and  Month(a.KF_CHART_ST_DT) = '" + monthNo + "' " +
                    "and kf_site_code = @siteCode " +
                    "AND (Month(a.KF_CHART_ST_DT) IS NULL OR Month(a.KF_CHART_ST_DT) =" + monthNo + ") and (Year(a.KF_CHART_ST_DT) IS NULL OR Year(a.KF_CHART_ST_DT) =" + year + ") " +
                    " GROUP BY c.KF_DRV_CODE, Year(a.KF_CHART_ST_DT), Month(a.KF_CHART_ST_DT) order by 1";

                SqlCommand dCmd = objConn.CreateCommand();
                dCmd.CommandText = queryString;
                // A null site code is sent as an empty string. AddWithValue then infers an
                // nvarchar parameter from the string.
                dCmd.Parameters.AddWithValue("@siteCode", (object)strSite ?? "");
                // A CommandTimeout of 0 makes ADO.NET wait for the query with no time limit.
                dCmd.CommandTimeout = 0;
                SqlDataAdapter adapter = new SqlDataAdapter(dCmd);
                adapter.Fill(objDataTable);

                // With the year and month fixed by the WHERE clause, the GROUP BY leaves one row
                // per driver code. That is what lets KF_DRV_CODE be made the primary key, and
                // callers can then find a driver's row with Rows.Find.
                DataColumn[] columns = new DataColumn[1];
                columns[0] = objDataTable.Columns["KF_DRV_CODE"];
                objDataTable.PrimaryKey = columns;

                // The stored procedure gets the same month as separate year and month strings,
                // plus the first and last day in MM/dd/yyyy form. For example, month 3 is sent as
                // "3" in the two-character @month parameter.
                SqlCommand cmd = new SqlCommand("SP_GetFleetSummary", objConn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@year", SqlDbType.NVarChar, 4);
                cmd.Parameters["@year"].Value = year;
                cmd.Parameters["@year"].Direction = ParameterDirection.Input;

                cmd.Parameters.Add("@month", SqlDbType.NVarChar, 2);
                cmd.Parameters["@month"].Value = monthNo;
                cmd.Parameters["@month"].Direction = ParameterDirection.Input;

                cmd.Parameters.Add("@startdate", SqlDbType.NVarChar, 15);
                cmd.Parameters["@startdate"].Value = System.DateTime.Parse(strStartDate).ToString("MM/dd/yyyy");
                cmd.Parameters["@startdate"].Direction = ParameterDirection.Input;

                cmd.Parameters.Add("@enddate", SqlDbType.NVarChar, 15);
                cmd.Parameters["@enddate"].Value = System.DateTime.Parse(strEndDate).ToString("MM/dd/yyyy");
                cmd.Parameters["@enddate"].Direction = ParameterDirection.Input;

                cmd.Parameters.Add("@siteCode", SqlDbType.NVarChar);
                cmd.Parameters["@siteCode"].Value = strSite;
                cmd.Parameters["@siteCode"].Direction = ParameterDirection.Input;

                // Four minutes, from the static field, instead of the unlimited timeout used for
                // the summary query above.
                cmd.CommandTimeout = iCommandTimeout;

                // The reader stays open on objConn and is handed to the caller, who must read it
                // and close it. While it is open, that connection cannot run another command
                // unless multiple active result sets are enabled.
                dataReader = cmd.ExecuteReader();

            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetFleetSummary", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetFleetSummary", "DBTachograph.cs");
                // Returns 0 when both steps succeed, the SQL error number for a SqlException, and
                // -401 otherwise. If the stored procedure fails, objDataTable may already hold the
                // summary rows while dataReader is not set.
                return -401;
            }
            return 0;
        }

        /// <summary>
        /// To retrieve the drivers employed during a particular month 
        /// from driver table with the help of data provider
        /// </summary>
        /// <param name="strMonth">In Parameter</param>
        /// <param name="strSite">In Parameter</param>
        /// <param name="inDataSet">Out Parameter</param>
        /// <returns>integer This function returns 0 if drivers were found, 1 if none were found, or
        /// DataBase Error Number</returns>
        public int CheckConcurrencyForFleetSummary(string strMonth, string strSite, ref DataSet inDataSet, int driverid)
        {
            try
            {

                // Derives the month's first and last day in the same way as GetDriverList, for the
                // same employment test below.
                DateTime fromDate = CommonFunctions.MonthYearToDate(strMonth);
                int monthNo = fromDate.Month;
                int year = fromDate.Year;
                int days = System.DateTime.DaysInMonth(year, monthNo);
                DateTime monthStartDate = new DateTime(year, monthNo, 1);
                DateTime monthEndDate = new DateTime(year, monthNo, days);
                string monthEndDateStr = CommonFunctions.DateToString(monthEndDate);
                string monthStartDateStr = CommonFunctions.DateToString(monthStartDate);


                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");


                string queryString;

                // Returns each driver code of the site once when the driver's hiring and leaving
                // dates overlap the month. It uses the same date conditions and style 101 as
                // GetDriverList.
                queryString = "SELECT DISTINCT a.KF_DRV_CODE " +
                    "FROM dbo.KT_DRIVER a " +

                    "where a.KF_SITE_CODE = @siteCode and (convert(datetime,convert(datetime,kf_hiring_dt),101) <= convert(datetime,'" + System.DateTime.Parse(monthEndDateStr).ToString("MM/dd/yyyy") + "',101)) and " +
                    "((convert(datetime,convert(datetime,kf_leaving_dt),101) >= convert(datetime,'" + System.DateTime.Parse(monthStartDateStr).ToString("MM/dd/yyyy") + "',101)) or " +
                    "(convert(datetime,convert(datetime,kf_leaving_dt),101) is Null ))";

                SqlCommand selectCommand = m_ObjDbConnection.CreateCommand();
                selectCommand.CommandText = queryString;
                selectCommand.Parameters.AddWithValue("@siteCode", (object)strSite ?? "");

                SqlDataAdapter dAdaptor = new SqlDataAdapter();
                dAdaptor.SelectCommand = selectCommand;

                // Fill adds to whatever the DataSet already holds. The count below reads
                // Tables[0], so the DataSet passed in should be empty.
                dAdaptor.Fill(inDataSet);

                // 1 means no driver was employed at the site in that month, and 0 at the end means
                // at least one was. The SQL error number, or -401, signals a failure.
                if (inDataSet.Tables[0].Rows.Count == 0)
                    return 1;
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetFleetSummary", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetFleetSummary", "DBTachograph.cs");
                return -401;
            }
            return 0;
        }



        /// <summary>
        /// To check whether the site has been deleted
        /// </summary>
        /// <param name="sitecode">Site Code</param>        
        /// <returns>integer This function returns 0 if the record is available 
        /// 1 if the record is delted 2 if there is an error.</returns>
        public int CheckSiteDeleted(int sitecode)
        {
            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // ExecuteScalar returns the first column of the first row, or null when no row has
                // this site code. It needs the shared connection to be open.
                string queryString = "SELECT * from KT_SITES WHERE KF_SITE_CODE = " + sitecode;
                SqlCommand cmd = m_ObjDbConnection.CreateCommand();
                cmd.CommandText = queryString;

                object identity = cmd.ExecuteScalar();
                // No row counts as deleted and gives 1. Any exception gives 2, and a found row
                // gives 0.
                if (identity == null)
                    return 1;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error :" + e.Message, "CheckSiteDeleted", "DBTachograph.cs");
                return 2;
            }
            return 0; //site available;

        }
        /// <summary>
        /// To retrieve driver over view corresponding to a particular driver,site and month 
        /// from chart data table with the help of data provider
        /// </summary>
        /// <param name="strDriverNumber">In Parameter</param>
        /// <param name="strMonth">In Parameter</param>
        /// <param name="strSite">In Parameter</param>
        /// <param name="dataReader">Out Parameter</param>
        /// <returns>integer This function returns 0 on successful operation or
        /// DataBase Error Number</returns>
        public int GetDriverOverview(string strDriverNumber, string strMonth, string strSite, ref SqlDataReader dataReader)
        {
            try
            {



                // As in GetChartList, only the month and year are used.
                DateTime fromDate = CommonFunctions.MonthYearToDate(strMonth);

                int monthNo = fromDate.Month;
                int year = fromDate.Year;

                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");



                string strDistance = "0";
                string strVolume = "0";



                string distance = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                string strDistLabel, strDistSLabel;
                // A Distance setting of exactly "Km" keeps distances unchanged with a factor of 1.
                // Any other value, including a missing entry that Convert.ToString turns into an
                // empty string, takes the 0.621 factor. For example, 100 stored becomes 62.1.
                if (distance == "Km")
                {
                    strDistance = "1";
                    strDistLabel = ResourceHandler.GetValue("DVAP.DistanceK", Globals.GetInstance().Culture);
                    strDistSLabel = ResourceHandler.GetValue("DVAP.DistanceSK", Globals.GetInstance().Culture);
                }
                else
                {
                    strDistance = "0.621";
                    strDistLabel = ResourceHandler.GetValue("DVAP.DistanceM", Globals.GetInstance().Culture);
                    strDistSLabel = ResourceHandler.GetValue("DVAP.DistanceSM", Globals.GetInstance().Culture);
                }


                string volume = System.Convert.ToString(Globals.GetInstance().Settings["Volume"]);
                string strFuelLabel, strFuelSLabel;
                // Likewise, only "Litre" keeps fuel unchanged. Any other value multiplies it by
                // 0.22, so 50 stored becomes 11.
                if (volume == "Litre")
                {
                    strVolume = "1";
                    strFuelLabel = ResourceHandler.GetValue("DVAP.FuelConsumptionL", Globals.GetInstance().Culture);
                    strFuelSLabel = ResourceHandler.GetValue("DVAP.FuelConsumptionSL", Globals.GetInstance().Culture);
                }
                else
                {
                    strVolume = "0.22";
                    strFuelLabel = ResourceHandler.GetValue("DVAP.FuelConsumptionG", Globals.GetInstance().Culture);
                    strFuelSLabel = ResourceHandler.GetValue("DVAP.FuelConsumptionSG", Globals.GetInstance().Culture);
                }


                string queryString;
                // Multiplies DRV_DST and FL_USD by the chosen factor inside SQL. The factor text
                // goes through Replace, which turns a comma into a dot so it converts to a number.
                // The driver and site codes are parameters, and the month and year are inlined as
                // integers.
                queryString = "SELECT KF_CHART_ST_DT,DrvIdNo,ChartStTm,ChartFnTm,TotShift,TotDrv,TotAct,TotPass,TotRest,DAP," +
                    "Convert(float(8),DRV_DST)*(Replace('" + strDistance + "',',','.')) AS KF_DRV_DST," +
                    "Convert(float(8),FL_USD)*(Replace('" + strVolume + "',',','.')) AS KF_FL_USD," +
                    "KF_DRV_CODE,KF_CHART_CODE, KF_CHART_DAT_SC,KF_SOURCE_DC  from V_DRIVER_OVERVIEW WHERE KF_DRV_CODE= @driverCode AND KF_SITE_CODE = @siteCode" +
                    " AND (Convert(integer,Month(KF_CHART_ST_DT))=" + monthNo + " and Convert(integer,Year(KF_CHART_ST_DT))=" + year + ")";


                queryString = queryString + " ORDER BY KF_CHART_ST_DT,ChartFnTm";//Charts in overview screen can be queried in different order.If orderby string is changed it will affect lot of other functionalities. so it is decided to append the orderby string in the actual query itself

                SqlCommand dCmd = objConn.CreateCommand();
                dCmd.CommandText = queryString;
                dCmd.Parameters.AddWithValue("@driverCode", (object)strDriverNumber ?? "");
                dCmd.Parameters.AddWithValue("@siteCode", (object)strSite ?? "");
                // The overview query uses the same Globals timeout as GetChartList.
                dCmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Like GetFleetSummary, this hands back an open reader that holds objConn until
                // the caller closes it.
                dataReader = dCmd.ExecuteReader();
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetDriverOverview", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetDriverOverview", "DBTachograph.cs");
                // Returns 0 on success, the SQL error number, or -402 for other failures.
                return -402;
            }
            return 0;
        }

        /// <summary>
        /// To retrieve driver list name corresponding to a particular driver from driver table with the help of data provider
        /// </summary>
        /// <param name="inDataSet">Out Parameter</param>
        /// <param name="m_strDriverName">Driver code</param>        
        /// <returns>integer This function returns 0 on successful operation or
        /// DataBase Error Number</returns>
        public int GetDriverListName(ref DataSet inDataSet, string m_strDriverName)
        {
            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // Reads the first and last name columns of the given driver code, which arrives in
                // the parameter named m_strDriverName.
                string queryString = "SELECT KF_FOR_NM, KF_SUR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = @driverCode";
                SqlDataAdapter dAdapter = new SqlDataAdapter(queryString, objConn);
                dAdapter = new SqlDataAdapter(queryString, objConn);
                // A null driver code is sent as an empty string.
                dAdapter.SelectCommand.Parameters.AddWithValue("@driverCode", (object)m_strDriverName ?? "");

                // Any DataSet the caller passed in is replaced here, which is why the argument is
                // passed by ref. The result table is always named KT_DRIVER.
                inDataSet = new DataSet();

                dAdapter.Fill(inDataSet, "KT_DRIVER");
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetDriverOverview", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataReader Problem", "GetDriverOverview", "DBTachograph.cs");
                return -402;
            }

            return 0;
        }

        /// <summary>
        /// To retrieve last modified time of the chart.
        /// </summary>
        /// <param name="chartcode">Chart Code</param> 
        /// <param name="ds">Out parameter</param>
        public int GetLastModifiedTimeOfChart(int chartcode, ref DataSet ds)
        {
            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Lists only the audit times of 'Chart Modified' entries for this chart, newest
                // first by date and then time. The first row is therefore the latest change. Fill
                // adds these rows to the caller's DataSet.
                string queryString = "SELECT KF_OPER_TM FROM KT_CHART_AUDIT WHERE KF_CHART_CODE =" + chartcode + " AND KF_OPER_DESC = 'Chart Modified' ORDER BY KF_OPER_DATE DESC, KF_OPER_TM DESC";

                SqlCommand selectCommand = objConn.CreateCommand();
                selectCommand.CommandText = queryString;

                SqlDataAdapter dAdaptor = new SqlDataAdapter();
                dAdaptor.SelectCommand = selectCommand;

                dAdaptor.Fill(ds);

            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataAdapter Problem", "GetLastModifiedTimeOfChart", "DBTachograph.cs");
                // Only SqlException is caught, and it returns its error number. Any other
                // exception reaches the caller. Success returns 0 even when the chart has no such
                // audit entry, so callers must check the row count.
                return Ex.Number;
            }

            return 0;
        }

        /// <summary>
        /// To check whether the chart is deleted or not.
        /// </summary>
        /// <param name="chartcode">Chart Code</param> 
        public bool CheckChartForDeletion(int chartcode)
        {
            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // A chart counts as deleted as soon as any 'Chart Deleted' audit entry exists for
                // it.
                string queryString = "SELECT KF_OPER_TM FROM KT_CHART_AUDIT WHERE KF_CHART_CODE =" + chartcode + " AND KF_OPER_DESC = 'Chart Deleted'";


                SqlCommand selectCommand = objConn.CreateCommand();
                selectCommand.CommandText = queryString;
                // ExecuteScalar returns null only when no row exists. A row whose KF_OPER_TM is
                // NULL returns DBNull.Value, which is not null, so it still gives true.
                object identity = selectCommand.ExecuteScalar();
                if (identity == null)
                    return false;
                return true;
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Execute Scaler Problem", "CheckChartForDeletion", "DBTachograph.cs");
                // A SqlException is reported as false, the same as "not deleted". Any other
                // exception propagates.
                return false;
            }
        }



        /// <summary>
        /// To retrieve chart type settings information from KT_CHART_SPECIFICATION_MASTER table.
        /// </summary>
        /// <param name="inDataSet">Out Parameter</param>
        /// <returns>integer This function returns 0 on successful operation or
        /// DataBase Error Number</returns> 
        public int GetChartTypeSettings(ref DataSet inDataSet)
        {
            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Loads all chart specifications with their description and twelve more columns.
                // The rows go into a table named KT_CHART_SPECIFICATION_MASTER in the caller's
                // DataSet.
                string queryString = "SELECT KF_CHART_SPEC_DESC, KF_CHART_LNW,KF_CHART_MNW,KF_CHART_LNE,KF_CHART_MNE,KF_CHART_LSW,KF_CHART_MSW,KF_CHART_LSE,KF_CHART_MSE,KF_CHART_CN,KF_CHART_CE,KF_CHART_CW,KF_CHART_CS FROM KT_CHART_SPECIFICATION_MASTER";


                SqlDataAdapter dAdapter = new SqlDataAdapter(queryString, objConn);
                dAdapter = new SqlDataAdapter(queryString, objConn);


                dAdapter.Fill(inDataSet, "KT_CHART_SPECIFICATION_MASTER");

            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetChartTypeSettings", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetChartTypeSettings", "DBTachograph.cs");
                // Returns 0 on success, the SQL error number, or -402 for other failures.
                return -402;
            }

            return 0;
        }



        /// <summary>
        /// To retrieve the tacho type settings information from KT_TACHOGRAPH_TYPES ..
        /// </summary>
        /// <param name="inDataSet">Out Parameter</param>
        /// <returns>integer This function returns 0 on successful operation or
        /// DataBase Error Number</returns> 
        public int GetTachographTypeSettings(ref DataSet inDataSet)
        {
            try
            {

                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // ORDER BY 1 sorts by KF_TCO_TYPE. KF_TCO_ID is included because
                // SetTachographTypeSettings matches edited rows to stored rows by it.
                string queryString = "SELECT KF_TCO_TYPE, KF_MIN_DIST_FROM_CENTRE,KF_MAX_DIST_FROM_CENTRE,KF_MIN_DIST_FOR_MODES,KF_MAX_DIST_FOR_MODES,KF_MIN_CONSUMPTION,KF_MAX_CONSUMPTION,KF_CONSUMPTION,KF_DRIVING_WIDTH,KF_ACTIVE_WIDTH,KF_PASSIVE_WIDTH,KF_REST_WIDTH,KF_TCO_ID FROM KT_TACHOGRAPH_TYPES order by 1";

                SqlDataAdapter dAdapter = new SqlDataAdapter(queryString, objConn);
                dAdapter = new SqlDataAdapter(queryString, objConn);


                // The table name KT_TACHOGRAPH_TYPES is the name SetTachographTypeSettings looks
                // for in the DataSet it receives back.
                dAdapter.Fill(inDataSet, "KT_TACHOGRAPH_TYPES");

            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetTachographTypeSettings", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetTachographTypeSettings", "DBTachograph.cs");
                return -402;
            }

            return 0;
        }

        /// <summary>
        /// To store the updated tacho graph type settings
        /// </summary>

        /// <returns> 0 on Success</returns>
        public int SetTachographTypeSettings(ref DataSet dsGridNew)
        {
            try
            {
                DataSet dsExisting = new DataSet();

                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // Only rows with KF_SOURCE 'S' are loaded, so only those can be changed. Selecting
                // every column gives SqlCommandBuilder the key column information it needs to
                // build the UPDATE statement.
                string queryString = "SELECT  * FROM KT_TACHOGRAPH_TYPES where KF_SOURCE='S'";

                SqlDataAdapter dAdapter = new SqlDataAdapter(queryString, objConn);
                dAdapter = new SqlDataAdapter(queryString, objConn);


                dAdapter.Fill(dsExisting, "KT_TACHOGRAPH_TYPES");
                DataTable dtExisting = dsExisting.Tables["KT_TACHOGRAPH_TYPES"];

                // The caller's DataSet must contain a table named KT_TACHOGRAPH_TYPES, as returned
                // by GetTachographTypeSettings. If it does not, the lookup yields null and the
                // loop fails with -402.
                DataTable dtUpdated = dsGridNew.Tables["KT_TACHOGRAPH_TYPES"];




                // The primary key on KF_TCO_ID in the in-memory table is what allows Rows.Find
                // below.
                DataColumn[] columns = new DataColumn[1];
                columns[0] = dtExisting.Columns["KF_TCO_ID"];
                dtExisting.PrimaryKey = columns;

                object[] key = new object[1];

                int rowsUpdated = dtUpdated.Rows.Count;
                int rowsExisting = dtExisting.Rows.Count;

                for (int i = 0; i < rowsUpdated; i++)
                {

                    // The grid lists every type by name; each row is written to the stored row
                    // with its id, and only the system types (source S) are written.
                    key[0] = dtUpdated.Rows[i]["KF_TCO_ID"];
                    // Grid rows whose id matches no loaded 'S' row are skipped. Types from other
                    // sources therefore remain unchanged even if the grid edited them.
                    DataRow dr = dtExisting.Rows.Find(key);
                    if (dr == null)
                        continue;

                    // BeginEdit and EndEdit apply the column copies as one change, which marks the
                    // row Modified for the adapter's Update.
                    dr.BeginEdit();
                    dr["KF_TCO_TYPE"] = dtUpdated.Rows[i]["KF_TCO_TYPE"];
                    dr["KF_MIN_DIST_FROM_CENTRE"] = dtUpdated.Rows[i]["KF_MIN_DIST_FROM_CENTRE"];
                    dr["KF_MAX_DIST_FROM_CENTRE"] = dtUpdated.Rows[i]["KF_MAX_DIST_FROM_CENTRE"];
                    dr["KF_MIN_DIST_FOR_MODES"] = dtUpdated.Rows[i]["KF_MIN_DIST_FOR_MODES"];
                    dr["KF_MAX_DIST_FOR_MODES"] = dtUpdated.Rows[i]["KF_MAX_DIST_FOR_MODES"];
                    dr["KF_MIN_CONSUMPTION"] = dtUpdated.Rows[i]["KF_MIN_CONSUMPTION"];
                    dr["KF_MAX_CONSUMPTION"] = dtUpdated.Rows[i]["KF_MAX_CONSUMPTION"];
                    dr["KF_CONSUMPTION"] = dtUpdated.Rows[i]["KF_CONSUMPTION"];
                    dr["KF_DRIVING_WIDTH"] = dtUpdated.Rows[i]["KF_DRIVING_WIDTH"];
                    dr["KF_ACTIVE_WIDTH"] = dtUpdated.Rows[i]["KF_ACTIVE_WIDTH"];
                    dr["KF_PASSIVE_WIDTH"] = dtUpdated.Rows[i]["KF_PASSIVE_WIDTH"];
                    dr["KF_REST_WIDTH"] = dtUpdated.Rows[i]["KF_REST_WIDTH"];
                    // The source is kept at 'S', so an updated row still qualifies for this
                    // method's query next time.
                    dr["KF_SOURCE"] = "S";
                    dr["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    // The update time is the local clock of this machine, with date and time.
                    dr["KF_UPDATE_DATE"] = System.DateTime.Now;



                    dr.EndEdit();



                }



                // The builder generates the UPDATE command from the adapter's SELECT, so it must
                // exist before Update is called. Update then sends one statement for each Modified
                // row and none for untouched rows.
                SqlCommandBuilder cmdBldr = new SqlCommandBuilder(dAdapter);
                // The generated UPDATE compares the values originally read. If a row changed in
                // the database since Fill, Update raises a concurrency exception, which the
                // general catch turns into -402.
                dAdapter.Update(dsExisting, "KT_TACHOGRAPH_TYPES");
                return 0;

            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetTachographTypeSettings", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetTachographTypeSettings", "DBTachograph.cs");
                return -402;
            }


        }

        /// <summary>
        /// To store the updated tacho color settings
        /// </summary>

        /// <returns> 0 on Success</returns>
        public int SetTachographColorSettings(string strDrivingClr,
                                                        string strActiveClr,
                                                        string strPassiveClr,
                                                        string strRestClr)
        {
            SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
            // BeginTransaction runs outside the try, so a failure to start the transaction reaches
            // the caller and is neither logged nor turned into -1.
            SqlTransaction objTransaction = objConn.BeginTransaction();

            try
            {
                int iExecution;
                bool bSuccess = true;

                // The loop body runs once. It exists so that a failed step can break straight to
                // the rollback, and the check at its end breaks out after all four updates.
                while (true)
                {

                    // One command is used for all four updates. Only its text and the @paramValue
                    // value change between them, and each runs inside the transaction.
                    SqlCommand cmd = new SqlCommand();
                    cmd.Transaction = objTransaction;
                    cmd.Connection = objTransaction.Connection;
                    cmd.Parameters.Add("@paramValue", SqlDbType.NVarChar);
                    // Stores the colour for the row named AbbrForDriving. The update date is
                    // written as dd/MM/yyyy and read by CONVERT style 103, which expects day
                    // first, so only the date is saved and the time is dropped.
                    cmd.CommandText = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE= @paramValue, KF_UPDATE_USER='" + Globals.UserCode.Replace("'", "''") + "', KF_UPDATE_DATE = convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103)  where KF_PARAM_NAME='AbbrForDriving' ";
                    cmd.Parameters["@paramValue"].Value = (object)strDrivingClr ?? "";
                    iExecution = cmd.ExecuteNonQuery();
                    // ExecuteNonQuery returns the number of rows changed. A parameter name with no
                    // matching row gives 0, which passes this test, so the transaction still
                    // commits.
                    if (iExecution < 0)
                    {
                        bSuccess = false;
                        break;
                    }
                    // The second update writes the active colour to the row named
                    // AddrForActiveTime, with the same user and date columns.
                    cmd.CommandText = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE= @paramValue, KF_UPDATE_USER='" + Globals.UserCode.Replace("'", "''") + "', KF_UPDATE_DATE = convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103)  where KF_PARAM_NAME='AddrForActiveTime' ";
                    cmd.Parameters["@paramValue"].Value = (object)strActiveClr ?? "";
                    iExecution = cmd.ExecuteNonQuery();
                    if (iExecution < 0)
                    {
                        bSuccess = false;
                        break;
                    }

                    // The third update writes the passive colour to AbbrForPassiveTime.
                    cmd.CommandText = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE= @paramValue, KF_UPDATE_USER='" + Globals.UserCode.Replace("'", "''") + "', KF_UPDATE_DATE = convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103)  where KF_PARAM_NAME='AbbrForPassiveTime' ";
                    cmd.Parameters["@paramValue"].Value = (object)strPassiveClr ?? "";
                    iExecution = cmd.ExecuteNonQuery();
                    if (iExecution < 0)
                    {
                        bSuccess = false;
                        break;
                    }
                    // The fourth update writes the resting colour to AbbrForRestingTime. A null
                    // colour argument is stored as an empty string, as in the three updates before
                    // it.
                    cmd.CommandText = "update KT_PARAM_SETTINGS set KF_PARAM_VALUE= @paramValue, KF_UPDATE_USER='" + Globals.UserCode.Replace("'", "''") + "', KF_UPDATE_DATE = convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103)  where KF_PARAM_NAME='AbbrForRestingTime' ";
                    cmd.Parameters["@paramValue"].Value = (object)strRestClr ?? "";
                    iExecution = cmd.ExecuteNonQuery();
                    if (iExecution < 0)
                    {
                        bSuccess = false;
                        break;
                    }

                    if (bSuccess)

                        break;
                }
                if (bSuccess)
                {

                    // All four updates are committed together and the method returns 0. Otherwise
                    // none of them is kept.
                    objTransaction.Commit();
                    return 0;
                }
                else
                {

                    objTransaction.Rollback();
                    return -1;
                }
            }
            catch (Exception ex)
            {

                Logger.GetInstance().Log("Update Proble", "SetTachographColorSettings", "DBTachograph.cs");
                // Any exception from an update rolls back the changes already made and returns -1,
                // the same code as a failed step.
                objTransaction.Rollback();
                return -1;
            }
        }
        /// <summary>
        /// To retrieve the current language code of the user.
        /// </summary>
        /// <returns>Language code</returns>
        public string GetCurrentLanguageCode(int iOperCode)
        {
            try
            {
                // The language code is read from the admin database, not the company database used
                // everywhere else in this class.
                SqlConnection LanguageDBCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string queryString = "SELECT  KF_LANG_CODE FROM KT_LOGIN_DETAILS where KF_OPER_CODE=" + iOperCode;
                SqlCommand cmdSelect = new SqlCommand(queryString, LanguageDBCon);
                // When no login row exists, ExecuteScalar gives null and null is returned. A NULL
                // language code makes the cast throw, so the catch below returns an empty string
                // instead.
                return (string)cmdSelect.ExecuteScalar();

            }

            catch (Exception ex)
            {
                Logger.GetInstance().Log("Language Code Problem", "GetCurrentLanguageCode", "DBTachograph.cs");
                return "";
            }
        }

        /// <summary>
        /// Loads the KF_DC_MANUAL column of the given chart into a new DataSet, in a table named
        /// KT_CHART_DRIVER_VEHICLE, replacing whatever the caller passed in. It returns 1 on
        /// success, unlike the 0 of the methods around it, or the SQL error number, or -402.
        /// </summary>
        public int GetCardStatus(int iChartCode,
                                    ref DataSet dsChartDrivingDetails)
        {

            try
            {
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string queryString = "SELECT  KF_DC_MANUAL FROM KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE=" + iChartCode;

                dsChartDrivingDetails = new DataSet();
                SqlDataAdapter dAdapter = new SqlDataAdapter(queryString, objConn);
                dAdapter = new SqlDataAdapter(queryString, objConn);


                dAdapter.Fill(dsChartDrivingDetails, "KT_CHART_DRIVER_VEHICLE");
                return 1;
            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetCardStatus", "DBTachograph.cs");
                return Ex.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetCardStatus", "DBTachograph.cs");
                return -402;
            }
        }



        /// <summary>
        /// Returns KF_CHART_OFS_PD of the chart's first row as an int, with 0 when the column is
        /// NULL. On a SqlException it returns the error number through the same int.
        /// </summary>
        public int DisplayShiftValue(int iChartCode)
        {
            try
            {
                int iShiftValue;
                SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string queryString = "SELECT  KF_CHART_OFS_PD FROM KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE=" + iChartCode;
                DataSet dsDrivingDetails = new DataSet();
                SqlDataAdapter dAdapter = new SqlDataAdapter(queryString, objConn);
                dAdapter = new SqlDataAdapter(queryString, objConn);

                dAdapter.Fill(dsDrivingDetails, "KT_CHART_DRIVER_VEHICLE");
                // Rows[0] assumes the chart has a row. When none exists, the index error is not a
                // SqlException, so it reaches the caller.
                iShiftValue = dsDrivingDetails.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_OFS_PD"] == DBNull.Value ? 0 : Convert.ToInt32(dsDrivingDetails.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_OFS_PD"]);
                return iShiftValue;

            }
            catch (SqlException Ex)
            {
                Logger.GetInstance().Log("DataSet Problem", "GetCardStatus", "DBTachograph.cs");
                return Ex.Number;
            }
        }

        #endregion
    }
}
