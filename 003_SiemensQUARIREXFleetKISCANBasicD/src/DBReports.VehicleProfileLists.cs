/*
 * Builds and runs report queries that list, for each vehicle, its latest dated record within a
 * date range. The records come from chart history, speed profiles, RPM profiles, speed records or
 * status protocols. Every method follows the same path: take the company connection from DBConn,
 * choose a SQL text by the type flag, insert the start and end dates as day strings, and add an
 * ORDER BY chosen by the VehicleRegistrationDisplay setting. It then binds @SiteID and returns an
 * open SqlDataReader through the ref argument. A result of 0 means the reader was set; -1 means an
 * exception was logged and the reader may be unset.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// This class is Database Layer for Management Reports.
    /// </summary>
    public partial class DBReports
    {
        /// <summary>
        /// This method returns Vehicle Graph List.
        /// </summary>
        /// <param name="startDate">this parameter contains Start Date of Vehicle History.</param>
        /// <param name="endDate">this parameter contains End Date of Vehicle History.</param>
        /// <param name="strSiteID">this parameter contains Site ID.</param>
        /// <param name="strType">this parameter contains Type of Vehicle ID</param>
        /// <param name="strDateFormat">this parameter contains Vehicle Date Format Value.</param>
        /// <param name="dataReader">this parameter sets Data Reader of DB Layer.</param>
        /// <returns>This method returns the value as Integer.</returns>
        public int GetCVehicleListHistorical(string startDate, string endDate, string strSiteID, string strType, string strDateFormat, ref SqlDataReader dataReader)
        {
            // Any exception from parsing, settings, resources or SQL is caught below and turned
            // into the -1 result, so nothing is thrown to the caller.
            try
            {
                // The reader created later runs on this connection; nothing in this method closes
                // the reader or the connection, so the caller owns both once 0 is returned.
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string tmpSQLStr = null;
                // This setting is read on every call. Only two exact values add an ORDER BY below;
                // any other value leaves the rows in the server's order.
                string vehRegDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                // "S" scopes the query to vehicles whose KF_SITE_CODE equals @SiteID. The
                // comparison is case-sensitive, so "s" matches neither branch.
                if (strType == "S")
                {
                    // strDateFormat must equal the localized resource text for the current Globals
                    // culture, not a key. Each branch selects the vehicle's history row whose date
                    // equals that vehicle's maximum date in the range. convert(char(10),...,101)
                    // drops the time of day, so a record at 17:45 on the end day still falls
                    // inside the inclusive BETWEEN. GROUP BY collapses rows that share the same
                    // registration, date and vehicle id.
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                        tmpSQLStr = "SELECT a.KF_VEH_REG_NO, b.KF_ACT_ST_DT FROM KT_VEHICLE a, KT_CHART_HISTORY b WHERE b.KF_ACT_ST_DT=(SELECT max(b1.KF_ACT_ST_DT) FROM KT_CHART_HISTORY b1 WHERE a.KF_VEH_CODE=b1.KF_VEH_CODE and convert(datetime,convert(char(10),b1.KF_ACT_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_SITE_CODE= @SiteID GROUP BY a.KF_VEH_REG_NO, b.KF_ACT_ST_DT, a.KF_VEH_ID_NO";


                    // Same shape as the activity-date query, but keyed on the chart start date. It
                    // also joins vehicle to history on KF_VEH_CODE in the outer query.
                    if (strDateFormat.Equals(ResourceHandler.GetValue("DateOfChartVR.True", Globals.GetInstance().Culture)))
                        tmpSQLStr = "SELECT a.KF_VEH_REG_NO, b.KF_CHART_ST_DT FROM KT_VEHICLE a ,KT_CHART_HISTORY b WHERE b.KF_CHART_ST_DT=(SELECT max(b1.KF_CHART_ST_DT) FROM KT_CHART_HISTORY b1 WHERE b1.KF_VEH_CODE=a.KF_VEH_CODE and convert(datetime,convert(char(10),b1.KF_CHART_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_VEH_CODE = b.KF_VEH_CODE AND a.KF_SITE_CODE= @SiteID GROUP BY a.KF_VEH_REG_NO, b.KF_CHART_ST_DT, a.KF_VEH_ID_NO";

                    // Keyed on the chart reading date. If strDateFormat matches none of the three
                    // resource texts, no query is chosen for this type.
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ReadingDateVR.True", Globals.GetInstance().Culture)))
                        tmpSQLStr = "SELECT a.KF_VEH_REG_NO, b.KF_CHART_READ_DATE FROM KT_VEHICLE a ,KT_CHART_HISTORY b WHERE  b.KF_CHART_READ_DATE=(SELECT max(b1.KF_CHART_READ_DATE) FROM KT_CHART_HISTORY b1 WHERE b1.KF_VEH_CODE=a.KF_VEH_CODE and convert(datetime,convert(char(10),b1.KF_CHART_READ_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_VEH_CODE = b.KF_VEH_CODE AND a.KF_SITE_CODE= @SiteID GROUP BY a.KF_VEH_REG_NO, b.KF_CHART_READ_DATE, a.KF_VEH_ID_NO";
                }
                // "V" scopes the query to a vehicle group: KT_VEHICLE_CONFIG_GROUP links vehicles
                // to groups, and @SiteID is matched against KF_GROUP_ID instead of a site code.
                if (strType == "V")
                {
                    if (strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                        tmpSQLStr = "SELECT a.KF_VEH_REG_NO, b.KF_ACT_ST_DT FROM KT_VEHICLE a ,KT_CHART_HISTORY b, KT_VEHICLE_CONFIG_GROUP c WHERE b.KF_ACT_ST_DT=(SELECT max(b1.KF_ACT_ST_DT) FROM KT_CHART_HISTORY b1 WHERE a.KF_VEH_CODE=b1.KF_VEH_CODE and convert(datetime,convert(char(10),b1.KF_ACT_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_VEH_CODE = b.KF_VEH_CODE AND a.KF_VEH_CODE = c.KF_VEH_CODE AND c.KF_GROUP_ID= @SiteID GROUP BY a.KF_VEH_REG_NO, b.KF_ACT_ST_DT, a.KF_VEH_ID_NO";

                    if (strDateFormat.Equals(ResourceHandler.GetValue("DateOfChartVR.True", Globals.GetInstance().Culture)))
                        tmpSQLStr = "SELECT a.KF_VEH_REG_NO, b.KF_CHART_ST_DT FROM KT_VEHICLE a ,KT_CHART_HISTORY b, KT_VEHICLE_CONFIG_GROUP c WHERE b.KF_CHART_ST_DT=(SELECT max(b1.KF_CHART_ST_DT) FROM KT_CHART_HISTORY b1 WHERE a.KF_VEH_CODE=b1.KF_VEH_CODE and convert(datetime,convert(char(10),b1.KF_CHART_ST_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_VEH_CODE = b.KF_VEH_CODE AND a.KF_VEH_CODE = c.KF_VEH_CODE AND c.KF_GROUP_ID= @SiteID GROUP BY a.KF_VEH_REG_NO, b.KF_CHART_ST_DT, a.KF_VEH_ID_NO";

                    if (strDateFormat.Equals(ResourceHandler.GetValue("ReadingDateVR.True", Globals.GetInstance().Culture)))
                        tmpSQLStr = "SELECT a.KF_VEH_REG_NO, b.KF_CHART_READ_DATE FROM KT_VEHICLE a ,KT_CHART_HISTORY b, KT_VEHICLE_CONFIG_GROUP c WHERE b.KF_CHART_READ_DATE=(SELECT max(b1.KF_CHART_READ_DATE) FROM KT_CHART_HISTORY b1 WHERE a.KF_VEH_CODE=b1.KF_VEH_CODE and convert(datetime,convert(char(10),b1.KF_CHART_READ_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_VEH_CODE = b.KF_VEH_CODE AND a.KF_VEH_CODE = c.KF_VEH_CODE AND c.KF_GROUP_ID= @SiteID GROUP BY a.KF_VEH_REG_NO, b.KF_CHART_READ_DATE, a.KF_VEH_ID_NO";

                }

                // The ORDER BY is appended after GROUP BY. It can only use a.KF_VEH_REG_NO and
                // a.KF_VEH_ID_NO because those are the grouped vehicle columns.
                if (vehRegDisplay.Equals("Registration Mark,Order by Registration Mark"))
                    tmpSQLStr += " order by a.KF_VEH_REG_NO";
                else if (vehRegDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                    tmpSQLStr += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";

                SqlCommand command = connection.CreateCommand();
                // The timeout comes from Globals, so all report queries here share one
                // configurable limit.
                command.CommandTimeout = Globals.GetInstance().CommandTimeout;
                command.CommandText = tmpSQLStr;
                // A null site or group id is sent as an empty string, which matches only rows
                // whose code is empty.
                command.Parameters.AddWithValue("@SiteID", strSiteID ?? string.Empty);
                // The reader is handed back unread; the caller must iterate and dispose it. If no
                // SQL text was chosen above, execution fails here and the catch returns -1.
                dataReader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the stack trace is not kept.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCVehicleListHistorical", "DBReports.cs");
                return -1;
            }
            // 0 tells the caller that dataReader now holds the result set.
            return 0;
        }
        /// <summary>
        /// This method returns Vehicle Speed Profile List.
        /// </summary>
        /// <param name="instartDate">this parameter contains Start Date.</param>
        /// <param name="inendDate">this parameter contains End Date .</param>
        /// <param name="instrSiteID">this parameter contains Site ID.</param>
        /// <param name="instrType">this parameter contains Type of Vehicle ID.</param>
        /// <param name="dataReader">this parameter sets Data Reader of DB Layer.</param>
        /// <returns>This method returns the value as Integer.</returns>
        public int GetVehicleSpeedProfileList(string instartDate, string inendDate, string instrSiteID, string instrType, ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string tmpSQLStr = null;
                
                string vehRegDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                // The type flag is upper-cased with the invariant culture, so "s" and "S" both
                // select the site query. Other values select no query, and execution then fails
                // into the -1 path.
                if (instrType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "S")
                {
                    // A speed-profile row counts only when both its card insertion day and its
                    // card withdrawal day lie in the inclusive range. Each vehicle yields one row
                    // carrying its latest insertion date; that column has no name, so readers must
                    // use the ordinal 1.
                    tmpSQLStr = "SELECT a.KF_VEH_REG_NO, max(b.KF_CARDINSERTION_DATE) FROM KT_VEHICLE a, KT_SPEED_PROFILE b WHERE a.KF_VEH_CODE = b.KF_VEHICLE_CODE and convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and  convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and a.KF_SITE_CODE= @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }
                else if (instrType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "V")
                {
                    // Group variant: joins KT_VEHICLE_CONFIG_GROUP and filters on KF_GROUP_ID,
                    // with the same insertion and withdrawal day checks.
                    tmpSQLStr = "SELECT a.KF_VEH_REG_NO, max(b.KF_CARDINSERTION_DATE) FROM KT_VEHICLE a, KT_SPEED_PROFILE b, KT_VEHICLE_CONFIG_GROUP c WHERE a.KF_VEH_CODE = b.KF_VEHICLE_CODE and a.KF_VEH_CODE = c.KF_VEH_CODE and convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and  c.KF_GROUP_ID= @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }

                // Unlike the historical list, registration ordering here also orders by vehicle
                // id, so vehicles sharing a registration mark keep a stable order.
                if (vehRegDisplay.Equals("Registration Mark,Order by Registration Mark"))
                    tmpSQLStr += " order by a.KF_VEH_REG_NO,a.KF_VEH_ID_NO";
                else if (vehRegDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                    tmpSQLStr += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
               
                SqlCommand command = connection.CreateCommand();
                command.CommandText = tmpSQLStr;
                command.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Null ids become an empty string, as in the other methods.
                command.Parameters.AddWithValue("@SiteID", instrSiteID ?? string.Empty);
                // The caller receives an open reader and is responsible for closing it.
                dataReader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                // The message is logged under this method's name before -1 is returned.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehicleSpeedProfileList", "DBReports.cs");
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// This method returns Vehicle RPM Profile List.
        /// </summary>
        /// <param name="instartDate">this parameter contains Start Date.</param>
        /// <param name="inendDate">this parameter contains End Date.</param>
        /// <param name="instrSiteID">this parameter contains Site ID.</param>
        /// <param name="instrType">this parameter contains type of Site ID.</param>
        /// <param name="dataReader">this parameter sets Data Reader of DB Layer.</param>
        /// <returns>This method returns the value as Integer.</returns>
        public int GetVehicleRPMProfileList(string instartDate, string inendDate, string instrSiteID, string instrType, ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string tmpSQLStr = null;
                string vehRegDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                // Case-insensitive type check, as in the speed profile list.
                if (instrType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "S")
                {
                    // Same query shape as the speed profile list, but against KT_RPM_PROFILE. Both
                    // card days must fall inside the range, and each vehicle's latest insertion
                    // date is returned in an unnamed second column.
                    tmpSQLStr = "SELECT a.KF_VEH_REG_NO, max(b.KF_CARDINSERTION_DATE) FROM KT_VEHICLE a, KT_RPM_PROFILE b WHERE a.KF_VEH_CODE = b.KF_VEHICLE_CODE and convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and  convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and a.KF_SITE_CODE= @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }
                else if (instrType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "V")
                {
                    // Group-scoped RPM variant; @SiteID is matched against KF_GROUP_ID through the
                    // configuration group join.
                    tmpSQLStr = "SELECT a.KF_VEH_REG_NO, max(b.KF_CARDINSERTION_DATE) FROM KT_VEHICLE a, KT_RPM_PROFILE b, KT_VEHICLE_CONFIG_GROUP c WHERE a.KF_VEH_CODE = b.KF_VEHICLE_CODE and a.KF_VEH_CODE = c.KF_VEH_CODE and convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE,101),101) between convert(datetime,'" + DateTime.Parse(instartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(inendDate).ToString("MM/dd/yyyy") + "',101) and  c.KF_GROUP_ID= @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }

                // The ordering rules match GetVehicleSpeedProfileList, including the vehicle id
                // used as a tie-breaker.
                if (vehRegDisplay.Equals("Registration Mark,Order by Registration Mark"))
                    tmpSQLStr += " order by a.KF_VEH_REG_NO,a.KF_VEH_ID_NO";
                else if (vehRegDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                    tmpSQLStr += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";

                SqlCommand command = connection.CreateCommand();
                command.CommandText = tmpSQLStr;
                command.CommandTimeout = Globals.GetInstance().CommandTimeout;
                command.Parameters.AddWithValue("@SiteID", instrSiteID ?? string.Empty);
                // The reader stays open for the caller, as in the other methods.
                dataReader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehicleRPMProfileList", "DBReports.cs");
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// This method returns Vehicle Speed Protocol List.
        /// </summary>
        /// <param name="startDate">this parameter contains Start Date.</param>
        /// <param name="endDate">this parameter contains End Date.</param>
        /// <param name="strSiteID">this parameter contains Site ID.</param>
        /// <param name="strType">this parameter contains Type Site ID.</param>
        /// <param name="dataReader">this parameter sets Data Reader of DB Layer.</param>
        /// <returns>this method returns the value as Integer.</returns>
        public int GetVehicleSpeedProtocolList(string startDate, string endDate, string strSiteID, string strType, ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string tmpSQLStr = null;
                string vehRegDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                // Exact, case-sensitive match: only "S" or "V" choose a query.
                if (strType == "S")
                {
                    // Reads KT_SPEED_VEHICLE, which has a single KF_DATE per row. The date is cut
                    // to its day with nvarchar(10) and style 101 before the inclusive BETWEEN, and
                    // each vehicle's latest date is returned unnamed at ordinal 1.
                    tmpSQLStr = "SELECT a.KF_VEH_REG_NO, max(b.KF_DATE) FROM KT_VEHICLE a, KT_SPEED_VEHICLE b WHERE a.KF_VEH_CODE = b.KF_VEH_CODE and convert(datetime,convert(nvarchar(10),b.KF_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and a.KF_SITE_CODE= @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }
                else if (strType == "V")
                {
                    // Group variant, filtering on KF_GROUP_ID via KT_VEHICLE_CONFIG_GROUP.
                    tmpSQLStr = "SELECT a.KF_VEH_REG_NO, max(b.KF_DATE) FROM KT_VEHICLE a, KT_SPEED_VEHICLE b, KT_VEHICLE_CONFIG_GROUP c WHERE a.KF_VEH_CODE = b.KF_VEH_CODE and a.KF_VEH_CODE = c.KF_VEH_CODE  and convert(datetime,convert(nvarchar(10),b.KF_DATE,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and c.KF_GROUP_ID= @SiteID GROUP BY a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";
                }

                // Registration ordering here sorts on the registration mark alone, as in the
                // historical list.
                if (vehRegDisplay.Equals("Registration Mark,Order by Registration Mark"))
                    tmpSQLStr += " order by a.KF_VEH_REG_NO";
                else if (vehRegDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                    tmpSQLStr += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";

                SqlCommand command = connection.CreateCommand();
                command.CommandText = tmpSQLStr;
                command.CommandTimeout = Globals.GetInstance().CommandTimeout;
                command.Parameters.AddWithValue("@SiteID", strSiteID ?? string.Empty);
                dataReader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                // The log entry names GetCVehicleListHistorical as its source, so errors from this
                // method appear under that name in the log.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCVehicleListHistorical", "DBReports.cs");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// This method returns Vehicle Status Protocol List.
        /// </summary>
        /// <param name="startDate">this parameter contains Start Date.</param>
        /// <param name="endDate">this parameter contains End Date.</param>
        /// <param name="strSiteID">this parameter contains Site ID.</param>
        /// <param name="strType">this parameter contains the Site type.</param>
        /// <param name="dataReader">this parameter sets the Data reader of DBLayer class.</param>
        /// <returns>this method returns the vaue as Integer.</returns>
        public int GetVehStatusProtocolList(string startDate, string endDate, string strSiteID, string strType, ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string tmpSQLStr = null;
                string vehRegDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                // Exact match on "S" or "V"; any other flag leaves the query unset.
                if (strType == "S")
                {
                    // A status protocol row qualifies when its start lies between the start and
                    // end day strings and it is still open at the range start. That means either
                    // its end is on or after the start day, or its end is null, which covers
                    // records that have not ended. The maximum start per vehicle is aliased
                    // KF_START_DATETIME, so readers can fetch it by name.
                    tmpSQLStr = "select a.KF_VEH_REG_NO, max(KF_START_DATETIME) KF_START_DATETIME from KT_VEHICLE a, KT_STATUS_PROTOCOL b where a. KF_SITE_CODE = @SiteID and a.KF_VEH_CODE = b.KF_VEH_CODE and " +
                        " convert(datetime,KF_START_DATETIME,101) >= convert(datetime, '" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "', 101) and convert(datetime,KF_START_DATETIME,101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and (convert(datetime, KF_END_DATETIME, 101) >= convert(datetime, '" +
                        DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "', 101) or convert(datetime,convert(char(10),KF_END_DATETIME ,101),101) is null) group by a.KF_VEH_REG_NO ,a.KF_VEH_ID_NO";
                }
                else if (strType == "V")
                {
                    // Group variant of the status query. The text is split across concatenations,
                    // so the leading spaces in each piece keep the SQL tokens apart.
                    tmpSQLStr = "select a.KF_VEH_REG_NO, max(KF_START_DATETIME) KF_START_DATETIME from KT_VEHICLE a, KT_STATUS_PROTOCOL b, KT_VEHICLE_CONFIG_GROUP c" +
                        " where c.KF_GROUP_ID = @SiteID and a.KF_VEH_CODE = c.KF_VEH_CODE and a.KF_VEH_CODE = b.KF_VEH_CODE and " +
                        " convert(datetime,KF_START_DATETIME,101) >= convert(datetime, '" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "', 101) and convert(datetime,KF_START_DATETIME,101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and (convert(datetime, KF_END_DATETIME, 101) >= convert(datetime, '" +
                        DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "', 101) or convert(datetime,convert(char(10),KF_END_DATETIME ,101),101) is null) group by a.KF_VEH_REG_NO ,a.KF_VEH_ID_NO";
                }

                // Same ordering choice as the speed protocol list.
                if (vehRegDisplay.Equals("Registration Mark,Order by Registration Mark"))
                    tmpSQLStr += " order by a.KF_VEH_REG_NO";
                else if (vehRegDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                    tmpSQLStr += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";

                SqlCommand command = connection.CreateCommand();
                command.CommandText = tmpSQLStr;
                command.CommandTimeout = Globals.GetInstance().CommandTimeout;
                command.Parameters.AddWithValue("@SiteID", strSiteID ?? string.Empty);
                // On success the caller owns the open reader, whose columns are the registration
                // number and KF_START_DATETIME.
                dataReader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                // As in the speed protocol list, errors are logged with GetCVehicleListHistorical
                // as the source name, and -1 is returned.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCVehicleListHistorical", "DBReports.cs");
                return -1;
            }
            return 0;
        }
    }
}
