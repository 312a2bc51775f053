/*
 * Builds driver and vehicle report data from the company SQL Server database, each for a period
 * given as two date strings. Most queries parse the dates with DateTime.Parse and write them into
 * the SQL text as MM/dd/yyyy literals, which SQL Server reads back with style 101. Results go back
 * through ref parameters: DataSets filled by SqlDataAdapter, or an open SqlDataReader for the
 * archive lists. The int result is 0 on success and an error code otherwise. The
 * DriverReferenceName and VehicleRegistrationDisplay settings in Globals choose the display-name
 * expression and the ORDER BY. The gap overview calls SP_DCGapCount before it reads
 * KT_DOWNLOADGAP_TEMP.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        /// <summary>
        /// Counts faults, events, overspeeds and infringements per selected driver in the period
        /// into table KT_Fault_Infringement. When bSelectType is false it first copies drivers with
        /// all four counts at zero into KT_SUB_FAULTINF. It then removes those drivers from the
        /// main table and numbers the rest into pages of ten in its Count column. That column and
        /// KT_SUB_FAULTINF must already exist in the dataset; otherwise the exception is caught,
        /// logged and -1 returned, leaving the dataset partly filled.
        /// </summary>
        public int GetDrvFaultInfringement(string startDate, string endDate, string[] strDrvCode, bool bSelectType, ref DataSet dsDrvFaultInf) 
        {
            // All four start as null; the += below still works because C# string concatenation
            // treats null as empty.
            string strSQL = null;
            string strSQL1 = null;
            string strOrderBy = null;
            string strDriverCode = null;

            try
            {
                //Preparing Driver Selction Criteria
                for (int i = 0; i < strDrvCode.Length; i++)
                {
                    // Builds one placeholder per code, so three codes give
                    // "@DrvCode0,@DrvCode1,@DrvCode2". An empty array leaves the list null, and a
                    // null array throws at Length, which the catch turns into -1.
                    strDriverCode += "@DrvCode" + i;
                    if (i != strDrvCode.Length - 1)
                    {
                        strDriverCode += ",";
                    }
                }

                int operationCode;
                
                operationCode = Convert.ToInt32(Globals.OperCode); 
                SqlConnection dbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Reads the current operator's Exceptions setting, which decides below whether
                // exception records add to the infringement total.
                strSQL = "Select kf_param_value from KT_PARAM_SETTINGS where kf_param_name='Exceptions' and kf_oper_code=@OperCode";

                SqlCommand command = new SqlCommand(strSQL, dbConnection);
                command.Parameters.AddWithValue("@OperCode", Convert.ToString(Globals.OperCode));
                // Convert.ToString turns a null or DBNull scalar into an empty string, so a
                // missing setting row reads as "" rather than throwing.
                String strexp = Convert.ToString(command.ExecuteScalar());

                string strSelectOrder = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                // The setting must equal one of these two strings exactly, including the doubled
                // space in the second one.
                if (strSelectOrder.Equals("Driver Code,Surname forename Order by reference"))
                {
                    // Reference first: ID "D17", surname "Smith", forename "Ann" give "D17, Smith
                    // Ann", and an empty ID gives "Smith  Ann". A NULL surname or forename makes
                    // the whole DriverName NULL, because plain + on NULL yields NULL.
                    strSQL1 = "SELECT   case isnull(f.KF_DRV_ID_NO,'') when '' then ''else isnull(f.kf_drv_id_no + ', ','')  end + f.kf_sur_nm + '  ' + f.kf_for_nm "
                                    + " As DriverName,";

                    strOrderBy = @" order by f.KF_DRV_ID_NO,f.KF_SUR_NM, f.KF_FOR_NM";
                    
                }
                else if (strSelectOrder.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strOrderBy = @" order by  f.KF_SUR_NM, f.KF_FOR_NM,f.KF_DRV_ID_NO,f.KF_DRV_CODE";
                    // Name first: the same driver gives "Smith  Ann, D17", and the ", D17" part
                    // drops out when the ID is empty or NULL.
                    strSQL1 = strSQL1 = "SELECT  f.kf_sur_nm + '  ' + f.kf_for_nm "
                                      + " + case isnull(f.KF_DRV_ID_NO,'') when '' then ''else isnull(+ ', ' + f.kf_drv_id_no ,'')  end "
                                      + " As DriverName,";

                }

                // cntfaults counts this driver's chart faults that overlap the period. The start
                // is cut to its day and must be on or before the end date. The end must be on or
                // after the start date, and a NULL start or end leaves that side open. Category
                // code 1 counts whole; code 2 counts only the two listed equipment and card
                // categories. For example, a fault starting at 14:00 on the last day still counts,
                // since its start is cut to that day.
                strSQL = strSQL1 + " f.KF_DRV_CODE,f.KF_SUR_NM,f.KF_FOR_NM,f.KF_DRV_ID_NO,IsNull((select Count(isnull(d1.KF_EVENT_CATEGORY,0))  from KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, KT_DRIVER a1 where a1.KF_DRV_CODE = f.KF_DRV_CODE and c1.KF_DRV_CODE = a1.KF_DRV_CODE AND  c1.KF_FAULT_ID=d1.KF_FAULT_ID and ((c1.KF_EVENT_START_DT is NULL) or convert(datetime,convert(char(10),c1.KF_EVENT_START_DT,101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and ((c1.KF_EVENT_END_DT is NULL) or convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) and ( d1.KF_FAULT_CAT_CODE = 1  or (d1.KF_FAULT_CAT_CODE = 2 and d1.KF_EVENT_CATEGORY in('Recording equipment faults','Card faults')))),0) as cntfaults";
                
                // cntevents uses the same overlap test but counts only category-code-2 rows in the
                // general and security-breach categories. These categories differ from the code-2
                // ones in cntfaults, so a code-2 row lands in at most one of the two counts.
                strSQL += ",IsNull((select Count(isnull(d1.KF_EVENT_CATEGORY,0))  from KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, KT_DRIVER a1 where a1.KF_DRV_CODE = f.KF_DRV_CODE and c1.KF_DRV_CODE = a1.KF_DRV_CODE AND  c1.KF_FAULT_ID=d1.KF_FAULT_ID and ((c1.KF_EVENT_START_DT is NULL) or convert(datetime,convert(char(10),c1.KF_EVENT_START_DT,101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and ((c1.KF_EVENT_END_DT is NULL) or convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) and ((d1.KF_FAULT_CAT_CODE = 2 and d1.KF_EVENT_CATEGORY in('General events','Vehicle unit related security breach attempt events','Sensor related security breach attempt events')))),0) as cntevents,";
                
                // cntOverspeed counts overspeed records whose start is on or before the end date
                // and whose end is on or after the start date. A record with a NULL start or end
                // fails the comparison and is not counted.
                strSQL += "isNull((select Count(isnull(b1.KF_OVERSPEED_ID,0))  from KT_OVERSPEED_PROTOCOL b1, KT_DRIVER a1 where a1.KF_DRV_CODE = f.KF_DRV_CODE and b1.KF_DRV_CODE = a1.KF_DRV_CODE  and  convert(datetime,convert(datetime,b1.KF_EVNT_ST_DT),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,convert(datetime,b1.KF_EVNT_ED_DT),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)), 0) as cntOverspeed ";
                // The system's setting row named here (operator code 0, where the infringement
                // settings are kept) decides which infringement codes are left out of the count.
                strSQL += ", isNull((select Count(isnull(b1.KF_INF_ID,0))  from KT_INF_INFRINGEMENT b1 left join KT_PARAM_SETTINGS a1 on a1.KF_PARAM_NAME='IncludePassiveAsRestActivity' and a1.KF_OPER_CODE=0 where b1.KF_DRV_CODE = f.KF_DRV_CODE ";
                // A setting value of 1 excludes I21 and I31; any other value, or no row, excludes
                // I20 and I30.
                // The infringement date must lie within the period, and BETWEEN includes both
                // ends.
                strSQL += " and b1.KF_INF_CODE not in (Select case  a1.KF_PARAM_VALUE   when  1 then 'I21' else 'I20' end) and b1.KF_INF_CODE not in (Select case  a1.KF_PARAM_VALUE   when  1 then 'I31' else 'I30' end) and convert(datetime,convert(datetime,b1.KF_INF_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)), 0) ";
                // Exceptions add to the total only when the setting is exactly "1"; a missing row,
                // read as "", leaves the total as infringements alone.
                if (strexp == "1")
                {
                    // Adds this driver's exception records dated within the period, both ends
                    // included, to the infringement count before the alias closes the sum.
                    strSQL += " + isNull((select Count(isnull(b1.KF_exp_ID,0))  from KT_INF_Exception b1 where b1.KF_DRV_CODE = f.KF_DRV_CODE and convert(datetime,convert(datetime,b1.KF_Exp_DT),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)), 0) ";
                    
                }
                // Closes the total as cntTotInf and limits drivers to the placeholder list built
                // above.
                strSQL += " as cntTotInf from KT_DRIVER f where f.KF_DRV_CODE in (" + strDriverCode;
                // All counts are correlated subqueries, so grouping on the driver columns still
                // yields one row per driver.
                strSQL += ") Group by f.KF_DRV_CODE,f.KF_SUR_NM,f.KF_FOR_NM,f.KF_DRV_ID_NO";
                strSQL += strOrderBy;

                // The connection is already open, as ExecuteScalar above needed, so the adapter
                // uses it as it is.
                SqlDataAdapter dbCommand1 = new SqlDataAdapter(strSQL, dbConnection);
                dbCommand1.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                for (int i = 0; i < strDrvCode.Length; i++)
                {
                    // Binds each code under the same index used when building the placeholder
                    // list, so position i in the array matches @DrvCode{i}.
                    dbCommand1.SelectCommand.Parameters.AddWithValue("@DrvCode" + i, strDrvCode[i]);
                }
                // Fill adds rows to whatever the table already holds, creating the table if the
                // dataset lacks it.
                dbCommand1.Fill(dsDrvFaultInf, "KT_Fault_Infringement");




                if (!bSelectType)
                {
                    DataView drvData = new DataView(dsDrvFaultInf.Tables["KT_Fault_Infringement"]);
                    // Matches rows whose four counts are all zero, giving "cntfaults = 0 and
                    // cntevents = 0 and  cntOverspeed = 0 and  cntTotInf = 0".
                    drvData.RowFilter = "cntfaults = " + 0 + " and  cntevents = " + 0 + " and  cntOverspeed = " + 0 + " and  cntTotInf = " + 0;
                    // Clearing first keeps earlier calls' rows from piling up; this throws if the
                    // dataset has no KT_SUB_FAULTINF table.
                    dsDrvFaultInf.Tables["KT_SUB_FAULTINF"].Clear();
                    foreach (DataRowView rowview in drvData)
                        dsDrvFaultInf.Tables["KT_SUB_FAULTINF"].ImportRow(rowview.Row);
                }

                int totalRecords , totalSubRecords, count;

                //For Pagination
                totalRecords = dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows.Count;
                // totalSubRecords and count feed the page numbering below; totalRecords is re-read
                // after each removal to keep the loop bound current.
                totalSubRecords = dsDrvFaultInf.Tables["KT_SUB_FAULTINF"].Rows.Count;
                count = 0;

                for (int i = 0; i < totalRecords; i++)
                {
                    // Compares text forms; the integer counts render as "0" when zero, which
                    // matches the filter used above.
                    if (dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows[i]["cntfaults"].ToString().Equals("0")
                        && dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows[i]["cntevents"].ToString().Equals("0")
                        && dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows[i]["cntOverspeed"].ToString().Equals("0")
                        && dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows[i]["cntTotInf"].ToString().Equals("0"))
                    {
                        // RemoveAt takes the row out at once and shifts later rows down.
                        // Decrementing i makes the loop re-examine the row that moved into slot i,
                        // and the refreshed totalRecords stops the loop at the new end.
                        dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows.RemoveAt(i);
                        totalRecords = dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows.Count;
                        i--;
                    }
                    else
                    {
                        //For Pagination
                        if (i % 10 == 0)
                            count = count + 1;

                        // Because removed rows free their index, surviving rows get consecutive
                        // indices. count rises at indices 0, 10, 20 and so on, so rows 0–9 get
                        // page 1 and 10–19 get page 2. For example, 23 remaining drivers fill
                        // pages 1, 2 and 3, with three rows on page 3.
                        dsDrvFaultInf.Tables["KT_Fault_Infringement"].Rows[i]["Count"] = count;

                    }
                }

                return 0;

            }
            catch (Exception e)
            {
                // The message goes to the log, and -1 is the only failure signal; rows filled
                // before the error stay in the dataset.
                Logger.GetInstance().Log("Error: " + e.Message, "GetDrvFaultInfringement", "DBReports.cs");
                return -1;
            }
        }
        /// <summary>
        /// Opens a reader over the site's drivers who are employed in the period and hold a card
        /// valid in it, each with the latest archived card download date in the period. Returns 0
        /// on success, the SQL Server error number on SqlException, and 1311 for any other
        /// exception. The caller owns the returned reader and must close it.
        /// </summary>
        public int GetArcDriverList(string startDate,
                                        string endDate,
                                        string strSiteID,
                                        ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection dbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQL = null;
                string strSQL1 = null;
                string strOrderBy = null;

                string strSelectOrder = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                if (strSelectOrder.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    // Unlike the fault report, each name is wrapped in isnull. A NULL surname with
                    // forename "Ann" and no ID gives "   Ann" instead of a NULL DriverName.
                    strSQL1 = "SELECT  isnull(kf_sur_nm , ' ') + '  ' + isnull(kf_for_nm ,' ') "
                                + "+ case isnull(KF_DRV_ID_NO,'') when '' then ''else isnull(+ ', ' + kf_drv_id_no ,'')  end "
                                + " As DriverName,";
                    strOrderBy = " order by KF_SUR_NM, KF_FOR_NM, KF_DRV_ID_NO";
                }
                else if (strSelectOrder.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strSQL1 = "SELECT   case isnull(KF_DRV_ID_NO,'') when '' then ''else isnull(kf_drv_id_no + ', ','')  end + isnull(kf_sur_nm ,' ')"
                                + "+ '  ' + isnull(kf_for_nm,' ')  As DriverName,";
                    strOrderBy = " order by KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM";
                }

                // DownloadDate is the latest last-download date among archived driver card files
                // for any card of this driver, with the date cut to its day and both period ends
                // included. It is NULL when there is no such file.
                strSQL = strSQL1 + "(Select Max(kf_lastDownload_Date) From KT_DCFILE_DETAIL AF,KT_ARCHIVE_DETAIL AD "
                                + " where AF.KF_DOWNLOAD_ID = AD.KF_DOWNLOAD_ID and AF.KF_DRIVERCARD_NO in "
                                + "(select z.KF_DRIVERCARD_NO from KT_DRIVER_CARD z where z.KF_DRV_CODE=drv.KF_DRV_CODE) "
                                + "AND convert(datetime,convert(nvarchar(10),AF.kf_lastDownload_Date,101),101) "
                                + " between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) ) as DownloadDate,drv.kf_drv_code  From KT_DRIVER drv WHERE drv.kf_site_code = @SiteID"
                                + " AND (convert(datetime,convert(datetime,kf_hiring_dt),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) "
                                + "and ((convert(datetime,convert(datetime,kf_leaving_dt),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) "
                                + "or (convert(datetime,convert(datetime,kf_leaving_dt),101) is Null ))";
                // The driver must have at least one card whose validity overlaps the period; a
                // NULL start or expiry date leaves that side open.
                strSQL += " AND Exists (Select * From KT_DRIVER_CARD where kf_drv_code = drv.kf_drv_code and  (convert(datetime,convert(datetime,KF_START_DATE),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) or convert(datetime,convert(datetime,KF_START_DATE),101) is null ) "
                                + "and (convert(datetime,convert(datetime,KF_EXPIRY_DATE),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) or convert(datetime,convert(datetime,KF_EXPIRY_DATE),101) is null))"
                                + strOrderBy;
                // The full SQL text, with the period dates written in, goes to the log on every
                // call.
                Logger.GetInstance().Log("Query :" + strSQL, "GetArcDriverList", "DBReports.cs");

                SqlCommand iCmd = dbConnection.CreateCommand();
                iCmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                iCmd.CommandText = strSQL;
                iCmd.Parameters.AddWithValue("@SiteID", strSiteID);
                // The reader stays bound to the connection, which stays busy until the reader is
                // closed.
                dataReader = iCmd.ExecuteReader();
            }
            catch (SqlException sqlExp)
            {
                // A SQL failure returns its server error number, which is non-zero; dataReader
                // keeps whatever value it held before.
                return sqlExp.Number;
            }
            catch (Exception e) // Other than SQL Exception
            {
                return 1311;   // Database failure
            }
            return 0;
        }
        /// <summary>
        /// Opens a reader over the site's vehicles that are owned in the period and have equipment
        /// with a non-null KF_DTCO_ID fitted during it. Each row carries the latest archived VU
        /// file download date in the period. Return codes and reader ownership follow
        /// GetArcDriverList.
        /// </summary>
        public int GetArcVehicleList(string startDate,
                                        string endDate,
                                        string strSiteID,
                                        ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection dbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet ds = new DataSet();
                string strSQL = null;
                string strSQL1 = null;
                string strOrderBy = null;

                string strSelectOrder = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                if (strSelectOrder.Equals("Registration Mark,Order by Registration Mark"))
                {
                    // Registration first: "AB12 CDE" with ID "V5" gives "AB12 CDE, V5", and an
                    // empty ID gives just the registration.
                    strSQL1 = "Select  isnull( kf_veh_reg_no,'') + "
                              + " case isnull(KF_VEH_ID_NO,'') when '' then ''else isnull(+ ', ' + KF_VEH_ID_NO,'')  end "
                              + " As RegNo,";
                    strOrderBy = " order by KF_VEH_REG_NO,KF_VEH_ID_NO";
                }
                else if (strSelectOrder.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    // Code first: the same vehicle gives "V5, AB12 CDE"; a NULL registration
                    // becomes a single space.
                    strSQL1 = "Select   case isnull(KF_VEH_ID_NO,'') when '' then ''else isnull(KF_VEH_ID_NO + ', ','')  end "
                              + " +  isnull(kf_veh_reg_no,' ')   As RegNo,";
                    strOrderBy = " order by KF_VEH_ID_NO, KF_VEH_REG_NO";
                }

                // VU files are matched to the vehicle by registration number, so only files
                // recorded under the vehicle's current registration count. The purchase and
                // disposal bounds treat NULL dates as open.
                strSQL = strSQL1 + "(Select Max(kf_lastDownload_date) From kt_vufile_detail AF,KT_ARCHIVE_DETAIL AD "
                    + " where AF.KF_DOWNLOAD_ID = AD.KF_DOWNLOAD_ID and AF.kf_veh_reg_no = veh.kf_veh_reg_no "
                    + "AND convert(datetime,convert(nvarchar(10),AF.kf_lastDownload_Date,101),101) "
                    + " between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) as DownloadDate,KF_Veh_code,kf_veh_reg_no From kt_vehicle veh WHERE veh.kf_site_code =  @SiteID"
                + " AND (convert(datetime,convert(datetime,kf_purchase_date),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) OR "
                + "convert(datetime,convert(datetime,kf_purchase_date),101) is Null ) and "
                + "((convert(datetime,convert(datetime,kf_Disposal_date),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) "
                + "or (convert(datetime,convert(datetime,kf_Disposal_date),101) is Null )) AND Exists "
                + "(Select * From kt_vehicle_equipment where kf_veh_code = veh.kf_veh_code And KF_DTCO_ID is not null And ";

                // The equipment's start and end dates must overlap the period, with NULL on either
                // side left open.
                strSQL += "((convert(datetime,convert(datetime,kf_start_date),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))"
                + "or (convert(datetime,convert(datetime,kf_start_date),101) is Null ) ) and "
                + "((convert(datetime,convert(datetime,kf_end_date),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) "
                + "or (convert(datetime,convert(datetime,kf_end_date),101) is Null )))"
                + strOrderBy;
                Logger.GetInstance().Log("Query :" + strSQL, "GetArcVehicleList", "DBReports.cs");

                SqlCommand iCmd = dbConnection.CreateCommand();
                iCmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                iCmd.CommandText = strSQL;
                iCmd.Parameters.AddWithValue("@SiteID", strSiteID);
                dataReader = iCmd.ExecuteReader();
            }
            catch (SqlException sqlExp)
            {
                return sqlExp.Number;
            }
            catch (Exception e) // Other than SQL Exception
            {
                return 1311;   // Database failure
            }
            return 0;
        }
        /// <summary>
        /// Builds the same query and applies the same rules as GetArcVehicleList, assembled from
        /// more pieces that differ only in spacing. Its log entry carries the name
        /// GetArcVehicleList, so log lines from the two methods look alike.
        /// </summary>
        public int GetArcVehicleListOther(string startDate,
                                        string endDate,
                                        string strSiteID,
                                        ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection dbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet ds = new DataSet();
                string strSQL = null;
                string strSQL1 = null;
                string strOrderBy = null;

                string strSelectOrder = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                if (strSelectOrder.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strSQL1 = "Select  isnull( kf_veh_reg_no,'') + "
                              + " case isnull(KF_VEH_ID_NO,'') when '' then ''else isnull(+ ', ' + KF_VEH_ID_NO,'')  end "
                              + " As RegNo,";
                    strOrderBy = " order by KF_VEH_REG_NO,KF_VEH_ID_NO";
                }
                else if (strSelectOrder.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strSQL1 = "Select   case isnull(KF_VEH_ID_NO,'') when '' then ''else isnull(KF_VEH_ID_NO + ', ','')  end "
                              + " +  isnull(kf_veh_reg_no,' ')   As RegNo,";
                    strOrderBy = " order by KF_VEH_ID_NO, KF_VEH_REG_NO";
                }

                strSQL = strSQL1 + "(Select Max(kf_lastDownload_date) From kt_vufile_detail AF,KT_ARCHIVE_DETAIL AD "
                    + " where AF.KF_DOWNLOAD_ID = AD.KF_DOWNLOAD_ID and AF.kf_veh_reg_no = veh.kf_veh_reg_no "
                    + "AND convert(datetime,convert(nvarchar(10),AF.kf_lastDownload_Date,101),101) "
                    + " between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) as DownloadDate,KF_Veh_code,kf_veh_reg_no From kt_vehicle veh WHERE veh.kf_site_code =  @SiteID"
                + " AND (convert(datetime,convert(datetime,kf_purchase_date),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) OR "
                + "convert(datetime,convert(datetime,kf_purchase_date),101) is Null ) and "
                + "((convert(datetime,convert(datetime,kf_Disposal_date),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) "
                + "or (convert(datetime,convert(datetime,kf_Disposal_date),101) is Null )) ";
                    

                strSQL += " AND Exists "
                + "(Select * From kt_vehicle_equipment where kf_veh_code = veh.kf_veh_code And KF_DTCO_ID is not null And ";

                strSQL += "((convert(datetime,convert(datetime,kf_start_date),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))"
                + "or (convert(datetime,convert(datetime,kf_start_date),101) is Null ) ) and "
                + "((convert(datetime,convert(datetime,kf_end_date),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) "
                + "or (convert(datetime,convert(datetime,kf_end_date),101) is Null )))";
            
                // The ORDER BY goes last, after the closing parenthesis of the equipment EXISTS
                // clause.
                strSQL += strOrderBy;
                Logger.GetInstance().Log("Query :" + strSQL, "GetArcVehicleList", "DBReports.cs");

                SqlCommand iCmd = dbConnection.CreateCommand();
                iCmd.CommandTimeout = Globals.GetInstance().CommandTimeout;
                iCmd.CommandText = strSQL;
                iCmd.Parameters.AddWithValue("@SiteID", strSiteID);
                dataReader = iCmd.ExecuteReader();
            }
            catch (SqlException sqlExp)
            {
                return sqlExp.Number;
            }
            catch (Exception e) // Other than SQL Exception
            {
                return 1311;   // Database failure
            }
            return 0;
        }

        /// <summary>
        /// Calls SP_DCGapCount for the period and the selected drivers, then fills DrvGAP from
        /// KT_DOWNLOADGAP_TEMP with the drivers' non-zero gap rows from source 'DC'. It then fills
        /// SUBDrvGAP with drivers listed there only with zero gap counts. Returns 0, or -1 after
        /// logging any exception.
        /// </summary>
        public int GetDrvGAPOverview(int strSiteCode, string startDate, string endDate, string[] strDriverName, ref DataSet ds)
        {
            try
            {
                string strDrivers = null;
                string strDriverParams = null;

                // Builds two lists in step: the raw codes for the procedure and placeholders for
                // the query. Codes "12" and "40" give "12,40" and "@Drv0,@Drv1".
                for (int i = 0; i < strDriverName.Length; i++)
                {
                    strDrivers += strDriverName[i];
                    strDriverParams += "@Drv" + i;
                    if (i != strDriverName.Length - 1)
                    {
                        strDrivers += ",";
                        strDriverParams += ",";
                    }
                }

                SqlConnection dbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlCommand dbCommand = new SqlCommand();
                
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = "SP_DCGapCount";
                dbCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // These dates go in as typed parameters, so here no MM/dd/yyyy text is built;
                // Convert.ToDateTime still parses with the current culture.
                DateTime startdate = Convert.ToDateTime(startDate);
                DateTime endDate1 = Convert.ToDateTime(endDate);
                dbCommand.Parameters.Add(new SqlParameter("@StartDate", startdate));
                dbCommand.Parameters.Add(new SqlParameter("@EndDate", endDate1));
                dbCommand.Parameters.Add(new SqlParameter("@sDrivers", strDrivers));

                // The procedure runs to completion before either query below reads
                // KT_DOWNLOADGAP_TEMP.
                dbCommand.ExecuteNonQuery();
                dbCommand.Dispose();

                string strQuery = null;

               string strSelectOrder = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                // Only gaps from driver card data ('DC') with a non-zero count are listed, joined
                // to KT_DRIVER for the names and site code.
                strQuery = "Select  KF_SUR_NM ,KF_FOR_NM ,KF_DRV_ID_NO, dgp.KF_LastDownLoad_Date as KF_LAST_DOWNLOAD_DATE,dgp.KF_Last_ActivityDate,dgp.KF_FollowedDownload_Date,dgp.KF_First_ActivityDate, dgp.KF_GAP_COUNT" +
                            ", dgp.KF_DRV_Code,KF_SITE_CODE  From KT_DOWNLOADGAP_TEMP dgp, KT_DRIVER Where dgp.KF_DATA_SOURCE = 'DC'" +
                            " And dgp.KF_GAP_COUNT <> 0 AND dgp.KF_DRV_CODE =KT_DRIVER.KF_DRV_CODE "
                            +" And KT_DRIVER.kf_drv_code in("+ strDriverParams +") ";

                // When the setting matches neither string, no ORDER BY is added and rows come back
                // in server order.
                if (strSelectOrder.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strQuery += "  order by KF_DRV_ID_NO,KF_SUR_NM,KF_FOR_NM ";

                }
                else if (strSelectOrder.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strQuery += " order by KF_SUR_NM,KF_FOR_NM,KF_DRV_ID_NO";

                }


                Logger.GetInstance().Log("Query :" + strQuery, "GetDrvGAPOverview", "DBReports.cs");
                SqlCommand sqlCmd = dbConnection.CreateCommand();
                SqlDataAdapter dbCommand1 = new SqlDataAdapter(strQuery, dbConnection);
                dbCommand1.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Each placeholder @Drv{i} gets the code at the same index, matching the list
                // built above.
                for (int i = 0; i < strDriverName.Length; i++)
                {
                    dbCommand1.SelectCommand.Parameters.AddWithValue("@Drv" + i, strDriverName[i]);
                }

                dbCommand1.Fill(ds, "DrvGAP");

                // Lists each driver only once, and only when every KT_DOWNLOADGAP_TEMP row for
                // that driver has a zero gap count. A single non-zero row of any data source
                // removes the driver.
                strQuery = "select distinct Drv.KF_SUR_NM,Drv.KF_FOR_NM,Drv.KF_DRV_ID_NO, Drv.KF_DRV_CODE "
                        + "from KT_DOWNLOADGAP_TEMP dwn ,KT_DRIVER Drv "
                        + "where Drv.KF_DRV_CODE = dwn.KF_DRV_CODE and "
                        + " dwn.KF_GAP_COUNT = 0 and dwn.KF_DRV_CODE not in("
                        + " select distinct KF_DRV_CODE from KT_DOWNLOADGAP_TEMP where "
                        + " KF_GAP_COUNT <>0)";
                if (strSelectOrder.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strQuery += "  order by Drv.KF_DRV_ID_NO,Drv.KF_SUR_NM,Drv.KF_FOR_NM ";

                }
                else if (strSelectOrder.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strQuery += " order by Drv.KF_SUR_NM,Drv.KF_FOR_NM,Drv.KF_DRV_ID_NO";

                }


                // Turns off constraint checking so rows that break keys or relations defined on
                // the dataset's tables do not make the next Fill throw. The setting stays off
                // after the method returns.
                ds.EnforceConstraints = false;
                SqlDataAdapter dbCommand2 = new SqlDataAdapter(strQuery, dbConnection);
                dbCommand2.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                //Fill the Adapter
                dbCommand2.Fill(ds, "SUBDrvGAP");

                return 0;

            }
            catch (Exception e)
            {
                // Rows filled before the failure remain in ds; -1 is returned whatever the cause.
                Logger.GetInstance().Log("Error : " + e.Message, "GetDrvGAPOverview", "DBReports.cs");
                return -1;
            }
        }
    }
}
