/*
 * Builds the data behind the report screens: lists of report types trimmed to what the current
 * role may open, the driver infringement report tables, status checks on per-driver analysis rows,
 * and one request row per report run in the hours service table. The report-type methods fill one
 * table from the company database and one from the admin database, then drop report names that
 * match no accessible sub-feature name. A report run follows the process-wide
 * Globals.ReportThreadGuid: InsertAdminParam creates it with the request row, CheckStatus polls
 * that row, and DeleteParam removes it and clears the value. Most methods report failure through
 * integer codes and logging rather than exceptions.
 */
using System;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data.SqlClient;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        /// <summary>
        /// Fills dataSet with the driver report names the current role may open. Returns 0 on
        /// success, the server error number on a SqlException, and 1311 on any other exception; on
        /// failure the dataset may already hold rows from a finished fill.
        /// </summary>
        public int GetDriverReportTypes(ref DataSet dataSet, bool bComMod, bool bDrvMod, bool binfringeMod)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // Value 'B' is always included; each flag adds one more OR term. For example,
                // bComMod true with the other two flags false gives "(a.KF_PARAM_VALUE = 'B' or
                // a.KF_PARAM_VALUE = 'C')".
                string strQuery = "SELECT a.KF_PARAM_NAME from KT_APP_PARAM_SETTINGS a,KT_APP_PARAM b where b.KF_PARAM_CAT='DriverRepType' AND b.KF_PARAM_CODE=a.KF_PARAM_CODE AND (a.KF_PARAM_VALUE = 'B'";
                if (bComMod)
                {
                    strQuery += " or a.KF_PARAM_VALUE = 'C'";
                }
                if (bDrvMod)
                {
                    strQuery += " or a.KF_PARAM_VALUE = 'D'";
                }
                if (binfringeMod)
                {
                    strQuery += " or a.KF_PARAM_VALUE = 'I'";
                }
                // Closes the OR group opened in the base string, so the category and join
                // conditions still apply to every value alternative.
                strQuery += ")";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery, sqlCon);
                // Fill adds rows to a table of this name if the dataset already has one, so a
                // reused dataset accumulates report names across calls.
                sqlDataAdapter.Fill(dataSet, "KT_APP_PARAM_SETTINGS");

                sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // Restricts privileges to feature codes 1, 2 and 3. The sub-feature names found
                // here are compared with the report names from the first query.
                string strCheckRole = "select a.KF_SUBFEATURE_NAME from KT_MODULE_SUBFEATURES a, KT_ROLE_PRIVS b where a.KF_MODULE_ID=b.KF_MODULE_ID and a.KF_FEATURE_CODE=b.KF_FEATURE_CODE and a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE and KF_ACCESSIBLE = 'T' and b.KF_ROLE_CODE = @RoleCode  and a.KF_FEATURE_CODE in(1,3,2)";

                sqlDataAdapter = new SqlDataAdapter(strCheckRole, sqlCon);
                // A null role code is sent as DBNull rather than leaving the parameter without a
                // value.
                sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)Globals.GetInstance().RoleCode ?? DBNull.Value);
                sqlDataAdapter.Fill(dataSet, "KT_ROLE_PRIVS");

                int reportTypeCount = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;
                int roleTableCount = dataSet.Tables["KT_ROLE_PRIVS"].Rows.Count;
                string reportType = null;
                string role = null;

                int i = 0;

                // After a removal, i-- makes the loop revisit the same index, which now holds the
                // next row. Trace: names [A,B,C] and role names [B]: A is removed giving [B,C],
                // then B is kept, then C is removed, leaving [B].
                for (i = 0; i < reportTypeCount; i++)
                {
                    reportType = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows[i][0].ToString();
                    int flagPresent = 0;

                    for (int j = 0; j < roleTableCount; j++)
                    {
                        role = dataSet.Tables["KT_ROLE_PRIVS"].Rows[j][0].ToString();
                        // The comparison is exact and case-sensitive, so report names must match
                        // sub-feature names character for character.
                        if (reportType.Equals(role))
                        {
                            flagPresent = 1;
                            break;
                        }
                    }
                    if (flagPresent == 0)
                    {
                        dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.RemoveAt(i);
                        reportTypeCount = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;
                        i--;
                    }
                }
            }
            catch (SqlException se)
            {
                //Display appropriate message for acquiring data
                return se.Number;
            }
            catch (Exception)
            {
                //There is some internal error
                return 1311;
            }
            return 0;
        }
        /// <summary>
        /// Same filtering as GetDriverReportTypes with the 'VehicleRepType' category and 'V' in
        /// place of 'D'. Return codes are the same: 0, the server error number, or 1311.
        /// </summary>
        public int GetVehicleReportType(ref DataSet dataSet, bool bComMod, bool bVehMod, bool binfringeMod)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = "SELECT a.KF_PARAM_NAME from KT_APP_PARAM_SETTINGS a,KT_APP_PARAM b where b.KF_PARAM_CAT='VehicleRepType' AND b.KF_PARAM_CODE=a.KF_PARAM_CODE AND (a.KF_PARAM_VALUE = 'B'";
                if (bComMod)
                    strQuery += " or a.KF_PARAM_VALUE = 'C'";
                if (bVehMod)
                    strQuery += " or a.KF_PARAM_VALUE = 'V'";
                if (binfringeMod)
                {
                    strQuery += " or a.KF_PARAM_VALUE = 'I'";
                }
                strQuery += ")";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery, sqlCon);
                sqlDataAdapter.Fill(dataSet, "KT_APP_PARAM_SETTINGS");

                sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // Unlike the driver version, this query has no feature-code filter, so any
                // accessible sub-feature of the role can keep a vehicle report name.
                string strCheckRole = "select a.KF_SUBFEATURE_NAME from KT_MODULE_SUBFEATURES a, KT_ROLE_PRIVS b where a.KF_MODULE_ID=b.KF_MODULE_ID and a.KF_FEATURE_CODE=b.KF_FEATURE_CODE and a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE and KF_ACCESSIBLE = 'T' and b.KF_ROLE_CODE = @RoleCode";

                sqlDataAdapter = new SqlDataAdapter(strCheckRole, sqlCon);
                sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)Globals.GetInstance().RoleCode ?? DBNull.Value);
                sqlDataAdapter.Fill(dataSet, "KT_ROLE_PRIVS");

                int reportTypeCount = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;
                int roleTableCount = dataSet.Tables["KT_ROLE_PRIVS"].Rows.Count;
                string reportType = null;
                string role = null;

                int i = 0;

                for (i = 0; i < reportTypeCount; i++)
                {
                    reportType = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows[i][0].ToString();
                    int flagPresent = 0;

                    for (int j = 0; j < roleTableCount; j++)
                    {
                        role = dataSet.Tables["KT_ROLE_PRIVS"].Rows[j][0].ToString();
                        if (reportType.Equals(role))
                        {
                            flagPresent = 1;
                            break;
                        }
                    }
                    if (flagPresent == 0)
                    {
                        dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.RemoveAt(i);
                        reportTypeCount = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;
                        i--;
                    }
                }
            }
            catch (SqlException se)
            {
                //Display appropriate message for acquiring data
                return se.Number;
            }
            catch (Exception)
            {
                //There is some internal error
                return 1311;
            }
            return 0;
        }

        /// <summary>
        /// Fills dataSet with archive report names (value 'A' only), sorted by name and limited to
        /// those the role may open under feature code 1. Returns 0, the server error number, or
        /// 1311, as in the other report-type methods.
        /// </summary>
        public int GetArchiveReportType(ref DataSet dataSet)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = "SELECT a.KF_PARAM_NAME from KT_APP_PARAM_SETTINGS a,KT_APP_PARAM b where b.KF_PARAM_CAT='ArchiveReports' AND b.KF_PARAM_CODE=a.KF_PARAM_CODE AND (a.KF_PARAM_VALUE = 'A') order by a.KF_PARAM_NAME";

                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery, sqlCon);
                sqlDataAdapter.Fill(dataSet, "KT_APP_PARAM_SETTINGS");

                sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strCheckRole = "select a.KF_SUBFEATURE_NAME from KT_MODULE_SUBFEATURES a, KT_ROLE_PRIVS b where a.KF_MODULE_ID=b.KF_MODULE_ID and a.KF_FEATURE_CODE=b.KF_FEATURE_CODE and a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE and KF_ACCESSIBLE = 'T' and b.KF_ROLE_CODE = @RoleCode and a.KF_FEATURE_CODE in (1)";

                sqlDataAdapter = new SqlDataAdapter(strCheckRole, sqlCon);
                sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)Globals.GetInstance().RoleCode ?? DBNull.Value);
                sqlDataAdapter.Fill(dataSet, "KT_ROLE_PRIVS");

                // Only the report-type query text is logged. This runs after both fills, so a
                // failed fill skips it.
                Logger.GetInstance().Log("Query :" + strQuery, "GetArchiveReportType", "DBReports.cs");

                int reportTypeCount = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;
                int roleTableCount = dataSet.Tables["KT_ROLE_PRIVS"].Rows.Count;
                string reportType = null;
                string role = null;

                // Removing rows in place keeps the remaining names in the sorted order from the
                // query.
                for (int i = 0; i < reportTypeCount; i++)
                {
                    reportType = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows[i][0].ToString();
                    int flagPresent = 0;

                    for (int j = 0; j < roleTableCount; j++)
                    {
                        role = dataSet.Tables["KT_ROLE_PRIVS"].Rows[j][0].ToString();
                        if (reportType.Equals(role))
                        {
                            flagPresent = 1;
                            break;
                        }
                    }
                    if (flagPresent == 0)
                    {
                        dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.RemoveAt(i);
                        reportTypeCount = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;
                        i--;
                    }
                }
            }
            catch (SqlException se)
            {
                //Display appropriate message for acquiring data
                return se.Number;
            }
            catch (Exception)
            {
                //There is some internal error
                return 1311;
            }
            return 0;
        }

        /// <summary>
        /// Fills dsDrvInfringement with four tables for the given drivers: the operator's
        /// 'Exceptions' setting, each driver's site directive, the infringements in the date range,
        /// and, when bSelectType is false, the drivers with no counted infringement. Returns 0, or
        /// -1 after logging any exception, including a null driver array or a date string that
        /// DateTime.Parse rejects.
        /// </summary>
        public int GetDriverInfringementrpt(string startDate, string endDate, string[] strDrvCode, bool bSelectType, ref DataSet dsDrvInfringement)
        {
            string strDrvlist = null, strRetQuery, strRetQuery2 = null, strInfQuery = "";
            try
            {
                // Produces "@DrvCode0,...". The same list is used in every query below and is
                // bound by AddDriverCodeParameters with the same array. An empty array gives an
                // empty IN list, which the server rejects, ending in -1.
                strDrvlist = DriverCodeParameterNames(strDrvCode.Length);
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string refname = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                strInfQuery = "Select kf_param_value from KT_PARAM_SETTINGS where kf_param_name='Exceptions' and kf_oper_code=@OperCode";
                SqlDataAdapter sqlAdapter = new SqlDataAdapter(strInfQuery, sqlCon);
                sqlAdapter.SelectCommand.Parameters.AddWithValue("@OperCode", (object)Globals.OperCode ?? DBNull.Value);
                // With constraints off, the later fills and the row deletions are not checked
                // against dataset constraints.
                dsDrvInfringement.EnforceConstraints = false;
                sqlAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                sqlAdapter.Fill(dsDrvInfringement, "KT_Param_Settings");


                strInfQuery = "select a.KF_DRV_CODE, a.KF_SITE_CODE,b.KF_DIRECTIVE from KT_DRIVER a, KT_SITES b where KF_DRV_CODE in (" + strDrvlist + ") AND a.KF_SITE_CODE = b.KF_SITE_CODE ";
                sqlAdapter = new SqlDataAdapter(strInfQuery, sqlCon);
                AddDriverCodeParameters(sqlAdapter.SelectCommand, strDrvCode);
                sqlAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                sqlAdapter.Fill(dsDrvInfringement, "KT_Site_Directive");
                // Both sides are compared as whole days. The stored timestamp is cut to its
                // mm/dd/yyyy text (style 101) and converted back, and the inputs are parsed with
                // the current culture and written as MM/dd/yyyy, so both range ends are inclusive.
                strRetQuery = "select * from V_INFRINGEMENT a where a.KF_DRV_CODE IN (" + strDrvlist + ") and  convert(datetime,convert(nvarchar(10),a.KF_INF_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and  convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)";
                // These are drivers from the list who have no infringement in the range, apart
                // from the two codes that the system's (operator code 0) IncludePassiveAsRestActivity
                // setting excludes. The setting value 1 picks I21/I31; any other value or no row
                // picks I20/I30. ID number null is returned as an empty string.
                strRetQuery2 = "select  dr.KF_SUR_NM, dr.KF_FOR_NM,isnull(dr.KF_DRV_ID_NO,'') as KF_DRV_ID_NO from KT_DRIVER dr where dr.KF_DRV_CODE IN (" + strDrvlist + ") and dr.KF_DRV_CODE NOT IN (select b.KF_DRV_CODE from  KT_DRIVER a,KT_INF_INFRINGEMENT b left join KT_PARAM_SETTINGS e on e.KF_PARAM_NAME='IncludePassiveAsRestActivity' AND e.KF_OPER_CODE=0 where b.KF_DRV_CODE = a.KF_DRV_CODE and  a.KF_DRV_CODE IN (" + strDrvlist + ") and b.KF_INF_CODE not in (Select case  e.KF_PARAM_VALUE   when  1 then 'I21' else 'I20' end) and b.KF_INF_CODE not in (Select case  e.KF_PARAM_VALUE   when  1 then 'I31' else 'I30' end) and  convert(datetime,convert(nvarchar(10),b.KF_INF_DT,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)  and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) ";


                // Only these two exact setting texts add an ORDER BY. Any other value leaves both
                // result sets in server order.
                if (refname.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strRetQuery += " order by a.KF_DRV_ID_NO,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_INF_DT, a.KF_INF_TM";
                    strRetQuery2 += " order by dr.KF_DRV_ID_NO, dr.KF_SUR_NM, dr.KF_FOR_NM";
                }
                else if (refname.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strRetQuery += " order by  a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_INF_DT, a.KF_INF_TM";
                    strRetQuery2 += " order by  dr.KF_SUR_NM, dr.KF_FOR_NM, dr.KF_DRV_ID_NO";
                }


                sqlAdapter = new SqlDataAdapter(strRetQuery, sqlCon);
                AddDriverCodeParameters(sqlAdapter.SelectCommand, strDrvCode);
                sqlAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                sqlAdapter.Fill(dsDrvInfringement, "KT_Infringement_letter");
                // KT_Sub_infringement is filled only when bSelectType is false, so callers must
                // not expect that table otherwise.
                if (!bSelectType)
                {
                    sqlAdapter = new SqlDataAdapter(strRetQuery2, sqlCon);
                    AddDriverCodeParameters(sqlAdapter.SelectCommand, strDrvCode);
                    sqlAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                    sqlAdapter.Fill(dsDrvInfringement, "KT_Sub_infringement");
                }
                // This reads the first 'Exceptions' row for the operator. If no row exists,
                // exceptions are left out as when the setting is "0".
                if (dsDrvInfringement.Tables["KT_Param_Settings"].Rows.Count == 0 || dsDrvInfringement.Tables["KT_Param_Settings"].Rows[0][0].ToString() == "0")
                {
                    // Delete only marks a filled row as deleted and does not remove it from the
                    // collection, so deleting while enumerating leaves the iteration intact. Rows
                    // whose code starts with "E" are dropped.
                    foreach (DataRow dr in dsDrvInfringement.Tables["KT_Infringement_letter"].Rows)
                    {

                        var inf_code = dr["KF_INF_CODE"].ToString();
                        if (inf_code.StartsWith("E"))
                            dr.Delete();
                    }
                }

                // Commits the marked deletions, physically removing the "E" rows, and leaves every
                // remaining row unchanged for the caller.
                dsDrvInfringement.AcceptChanges();
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetDriverInfringementrpt", "DBReports.cs");
            }
            return -1;
        }

        /// <summary>
        /// Returns 0 when the driver has at least one row in KT_INF_ANL_PARAM, 1 when it has none,
        /// and -123 on any exception.
        /// </summary>
        public int CheckDriverInTable(string strDriverId)
        {
            try
            {
                string strSqlQuery;
                DataSet driverSet = new DataSet();

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                strSqlQuery = "select KF_DRV_CODE from KT_INF_ANL_PARAM where KF_DRV_CODE=@DriverId";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSqlQuery, sqlCon);
                sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@DriverId", (object)strDriverId ?? DBNull.Value);
                sqlDataAdapter.Fill(driverSet, "KT_INF_ANL_PARAM");

                if (driverSet.Tables["KT_INF_ANL_PARAM"].Rows.Count > 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error : " + se.Message, "CheckDriverInTable", "DBReport.cs");
                return -123;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckDriverInTable", "DBReports.cs");
                return -123;
            }
        }

        /// <summary>
        /// Appends the analysis rows with KF_ANL_STATUS 3 for a comma-separated driver list to
        /// dsCheckDriver. Returns 0, or -1 on a SqlException; other exceptions reach the caller.
        /// </summary>
        public int NewDriverList(ref DataSet dsCheckDriver, string strDriverlist)
        {
            try
            {
                string strSqlQuery;

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // A null list becomes a single empty code. Codes are trimmed when bound, so "D1,
                // D2" binds @DrvCode0 = "D1" and @DrvCode1 = "D2".
                string[] drvCodes = (strDriverlist ?? string.Empty).Split(',');
                strSqlQuery = "select KF_DRV_CODE,KF_RP_ST_DT,KF_RP_FN_DT,KF_DT_MDF from KT_INF_ANL_PARAM where KF_DRV_CODE in (" + DriverCodeParameterNames(drvCodes.Length) + ") and KF_ANL_STATUS = 3";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSqlQuery, sqlCon);
                AddDriverCodeParameters(sqlDataAdapter.SelectCommand, drvCodes);
                sqlDataAdapter.Fill(dsCheckDriver, "KT_INF_ANL_PARAM");

                return 0;
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error: " + se.Message, "NewDriverList", "DBReports.cs"); 
                return -1;
            }
        }

        /// <summary>
        /// Appends the code and names of drivers in the comma-separated list whose KF_EVAL_STATUS
        /// is 1 to the KT_DRIVER table of dsDriverlist. Returns 0, or -1 on a SqlException; other
        /// exceptions propagate.
        /// </summary>
        public int CheckEvaluationStatus(string strDriverlist, ref DataSet dsDriverlist)
        {
            try
            {
                string strSqlQuery;

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string[] drvCodes = (strDriverlist ?? string.Empty).Split(',');
                strSqlQuery = "select a.KF_DRV_CODE, a.KF_FOR_NM, a.KF_SUR_NM from KT_DRIVER a where a.KF_DRV_CODE in (" + DriverCodeParameterNames(drvCodes.Length) + ") and KF_EVAL_STATUS = 1";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSqlQuery, sqlCon);
                AddDriverCodeParameters(sqlDataAdapter.SelectCommand, drvCodes);
                sqlDataAdapter.Fill(dsDriverlist, "KT_DRIVER");

                return 0;
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error: " + se.Message, "CheckEvaluationStatus", "DBReports.cs");
                return -1;
            }
        }

        /// <summary>
        /// Loads the hours service request rows for Globals.AccountId that are still at status 0 or
        /// 1. Returns 0, or -1 on a SqlException.
        /// </summary>
        public int CheckDrvHours(ref DataSet dsCheckDrvHours)
        {
            string strAccount = Globals.AccountId;
            try
            {
                string strSqlQuery;

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                strSqlQuery = "select * from KT_HLSER_PARAM where KF_ACCOUNT_ID=@Account AND KF_STATUS IN (0, 1)";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSqlQuery, sqlCon);
                sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@Account", (object)strAccount ?? DBNull.Value);
                // The rows come from KT_HLSER_PARAM but land in a table named "KT_INF_ANL_PARAM",
                // which is the name callers must read.
                sqlDataAdapter.Fill(dsCheckDrvHours, "KT_INF_ANL_PARAM");

                return 0;
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error: " + se.Message, "CheckDrvHours", "DBReports.cs");
                return -1;
            }
        }
        /// <summary>
        /// Inserts one hours service request row inside a transaction and tags it with a new
        /// Globals.ReportThreadGuid. Returns 0 when exactly one row is inserted, -163 after a
        /// rollback for any other count, and -123 on an exception.
        /// </summary>
        public int InsertAdminParam(string strAcc, string m_strStartDate, string m_strEndDate, short iType, int iDoubleMan, int iExtendWeek, string strDrvLst, int iStatus, ref DataSet dsService)
        {
            SqlCommand insertAdminParam = null;
            string strSqlQuery = null;
            int intReturn;
            SqlTransaction sqlTxn = null;
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // The command joins this transaction, so the insert becomes permanent only through
                // the Commit below.
                sqlTxn = sqlCon.BeginTransaction();
                insertAdminParam = new SqlCommand();
                insertAdminParam.Transaction = sqlTxn;
                insertAdminParam.Connection = sqlTxn.Connection;
                // Global thread guid will be set in here after all validation
                Globals.ReportThreadGuid = Guid.NewGuid().ToString().Trim();

                // The GUID was assigned to the global before this point, so it stays changed even
                // if the insert later fails or rolls back.
                strSqlQuery = "Insert into KT_HLSER_PARAM (KF_ACCOUNT_ID,KF_AP_ST_DT,KF_AP_FN_DT,KF_ANL_RL,KF_DOUBLMAN,KF_EXTENDWEEK,KF_DRV_LIST,KF_STATUS,KF_THREAD_GUID) values (@Account,@ApStartDate,@ApFinDate,@Type,@Double,@Extend,@Driver,@Status,@ThreadGuid)";
                insertAdminParam.Parameters.Add(new SqlParameter("@Account", strAcc));
                // A date string Convert.ToDateTime cannot parse throws here, which leads to a
                // rollback and -123.
                insertAdminParam.Parameters.Add(new SqlParameter("@ApStartDate", Convert.ToDateTime(m_strStartDate)));
                insertAdminParam.Parameters.Add(new SqlParameter("@ApFinDate", Convert.ToDateTime(m_strEndDate)));
                insertAdminParam.Parameters.Add(new SqlParameter("@Type", iType));
                insertAdminParam.Parameters.Add(new SqlParameter("@Double", iDoubleMan));
                insertAdminParam.Parameters.Add(new SqlParameter("@Extend", iExtendWeek));
                insertAdminParam.Parameters.Add(new SqlParameter("@Driver", strDrvLst));
                insertAdminParam.Parameters.Add(new SqlParameter("@Status", iStatus));
                insertAdminParam.Parameters.Add(new SqlParameter("@ThreadGuid", Globals.ReportThreadGuid));

                insertAdminParam.CommandText = strSqlQuery;
                intReturn = insertAdminParam.ExecuteNonQuery();
                // Commits only when exactly one row was affected; any other count rolls back.
                if (intReturn == 1)
                {
                    sqlTxn.Commit();
                    return 0;
                }
                else
                {
                    sqlTxn.Rollback();
                    return -163;
                }
            }
            catch (SqlException SE)
            {
                if (sqlTxn != null)
                    sqlTxn.Rollback();
                Logger.GetInstance().Log("Error : " + SE.Message, "InsertAdminParam", "DBReports.cs");
                return -123;
            }
            catch (Exception ex)
            {
                if (sqlTxn != null)
                    sqlTxn.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "InsertAdminParam", "DBReports.cs");
                return -123;
            }
        }

        /// <summary>
        /// Returns how many analysis rows with KF_ANL_STATUS 3 exist for the comma-separated
        /// drivers. An error also returns 0, the same as no matches.
        /// </summary>
        public int GetStepValue(string strDrvLst)
        {
            try
            {
                string strSqlQuery;
                DataSet dsCheck = new DataSet();

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string[] drvCodes = (strDrvLst ?? string.Empty).Split(',');
                strSqlQuery = "select * from KT_INF_ANL_PARAM where KF_ANL_STATUS=3 and KF_DRV_CODE in (" + DriverCodeParameterNames(drvCodes.Length) + ")";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSqlQuery, sqlCon);
                AddDriverCodeParameters(sqlDataAdapter.SelectCommand, drvCodes);
                sqlDataAdapter.Fill(dsCheck, "KT_INF_ANL_PARAM");

                if (dsCheck.Tables["KT_INF_ANL_PARAM"].Rows.Count > 0)
                {
                    return dsCheck.Tables["KT_INF_ANL_PARAM"].Rows.Count;
                }
                else
                {
                    return 0;
                }
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error: " + se.Message, "GetStepValue", "DBReports.cs");
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetStepValue", "DBReports.cs");
                return 0;
            }
        }

        /// <summary>
        /// Returns -1 when any listed driver has an analysis row with KF_ANL_STATUS 4, otherwise 0.
        /// Errors are logged and also give 0.
        /// </summary>
        public int GetError(string strDrvLst)
        {
            try
            {
                string strSqlQuery;
                DataSet dsCheck = new DataSet();

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string[] drvCodes = (strDrvLst ?? string.Empty).Split(',');
                strSqlQuery = "select * from KT_INF_ANL_PARAM where KF_ANL_STATUS=4 and KF_DRV_CODE in (" + DriverCodeParameterNames(drvCodes.Length) + ")";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSqlQuery, sqlCon);
                AddDriverCodeParameters(sqlDataAdapter.SelectCommand, drvCodes);
                sqlDataAdapter.Fill(dsCheck, "KT_INF_ANL_PARAM");


                if (dsCheck.Tables["KT_INF_ANL_PARAM"].Rows.Count > 0)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error: " + se.Message, "GetError", "DBReports.cs"); 
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetError", "DBReports.cs"); 
                return 0;
            }
        }

        /// <summary>
        /// Reports whether the request row for the current Globals.ReportThreadGuid is finished.
        /// Returns false when it is pending or on any error.
        /// </summary>
        public bool CheckStatus()
        {
            try
            {
                string strSqlQuery;
                DataSet dsCheck = new DataSet();

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                strSqlQuery = "select * from KT_HLSER_PARAM where LTRIM(RTRIM(KF_THREAD_GUID))=@ThreadGuid";

                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSqlQuery, sqlCon);
                // Both sides are trimmed, so padding stored with the GUID does not prevent a
                // match. A null global throws here and ends in false.
                sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@ThreadGuid", Globals.ReportThreadGuid.Trim());
                sqlDataAdapter.Fill(dsCheck, "KT_HLSER_PARAM");

                // True when no row exists or the first row's KF_STATUS is 2 or more. For example,
                // status 1 returns false and status 2 returns true. A null status fails the
                // conversion and returns false through the catch.
                if ((dsCheck.Tables["KT_HLSER_PARAM"].Rows.Count > 0 && (Convert.ToInt32(dsCheck.Tables["KT_HLSER_PARAM"].Rows[0]["KF_STATUS"]) >= 2)) || dsCheck.Tables["KT_HLSER_PARAM"].Rows.Count == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error: " + se.Message, "CheckStatus", "DBReports.cs");
                return false;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "CheckStatus", "DBReports.cs");
                return false;
            }
        }

        /// <summary>
        /// Deletes the finished request rows (status not 0 or 1) for the current
        /// Globals.ReportThreadGuid and clears that global. Returns 0 when rows were deleted, -163
        /// after a rollback when none were, and -123 on an exception.
        /// </summary>
        public int DeleteParam()
        {
            SqlCommand deleteParam = null;
            int intReturn;
            SqlTransaction sqlTxn = null;
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                sqlTxn = sqlCon.BeginTransaction();
                deleteParam = new SqlCommand();
                deleteParam.Transaction = sqlTxn;
                deleteParam.Connection = sqlTxn.Connection;

                deleteParam.CommandText = "DELETE FROM KT_HLSER_PARAM WHERE LTRIM(RTRIM(KF_THREAD_GUID))=@KF_THREAD_GUID and kf_status not in (0,1)";
                // The parameter value is taken from the global here, before the global is cleared
                // on the next line. The delete therefore still targets the old GUID.
                deleteParam.Parameters.Add("@KF_THREAD_GUID", Globals.ReportThreadGuid);
                // Since again we will be adding new guid to thread on the each report generation request
                Globals.ReportThreadGuid = string.Empty;
                intReturn = deleteParam.ExecuteNonQuery();
                // Zero affected rows, such as a request still at status 0 or 1, rolls back and
                // returns -163, yet the global has already been cleared.
                if (intReturn > 0)
                {
                    sqlTxn.Commit();
                    return 0;
                }
                else
                {
                    sqlTxn.Rollback();
                    return -163;
                }
            }
            catch (SqlException SE)
            {
                if (sqlTxn != null)
                    sqlTxn.Rollback();
                Logger.GetInstance().Log("Error : " + SE.Message, "DeleteParam", "DBReports.cs");
                return -123;
            }
            catch (Exception ex)
            {
                if (sqlTxn != null)
                    sqlTxn.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "DeleteParam", "DBReports.cs");
                return -123;
            }
        }

        private static string DriverCodeParameterNames(int count)
        {
            string[] names = new string[count];
            for (int k = 0; k < count; k++)
            {
                names[k] = "@DrvCode" + k;
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// Binds each code to the parameter with the same index as in DriverCodeParameterNames. It
        /// is called once per new adapter, since adding to the same command twice would repeat the
        /// parameter names.
        /// </summary>
        private static void AddDriverCodeParameters(SqlCommand command, string[] driverCodes)
        {
            for (int k = 0; k < driverCodes.Length; k++)
            {
                // Codes are trimmed so spaces after commas in a split list do not affect matching.
                // A null element is sent as DBNull.
                command.Parameters.AddWithValue("@DrvCode" + k, driverCodes[k] == null ? (object)DBNull.Value : driverCodes[k].Trim());
            }
        }

        /// <summary>
        /// Runs the SP_StartService stored procedure for a fixed service name inside a transaction.
        /// Returns 0 after commit, or -1 after a rollback and log when execution fails.
        /// </summary>
        public int StartHLService()
        {
            // The connection and transaction are obtained outside the try, so a failure here
            // reaches the caller as an exception instead of -1.
            SqlConnection sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
            SqlTransaction sqlTxn = sqlCon.BeginTransaction();
            try
            {
                SqlCommand sqlStartHLSProc = null;

                string serviceName = "QUARIREX-TISHLaw Service";

                sqlStartHLSProc = new SqlCommand("SP_StartService", sqlCon);
                sqlStartHLSProc.Transaction = sqlTxn;
                sqlStartHLSProc.CommandType = CommandType.StoredProcedure;
                SqlParameter osName = sqlStartHLSProc.Parameters.Add("@Service", serviceName);
                osName.Direction = ParameterDirection.Input;

                // The procedure's result is not read. Success means only that it ran without
                // throwing before the commit.
                sqlStartHLSProc.ExecuteNonQuery();
                sqlTxn.Commit();
                return 0;

            }
            catch (SqlException SE)
            {
                sqlTxn.Rollback();
                Logger.GetInstance().Log("Error : " + SE.Message, "StartHLService", "DBReports.cs");
                return -1;
            }
            catch (Exception ex)
            {
                sqlTxn.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "StartHLService", "DBReports.cs");
                return -1;
            }
        }
    }
}
