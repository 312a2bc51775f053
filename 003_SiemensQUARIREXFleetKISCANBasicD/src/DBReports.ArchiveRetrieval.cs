/*
 * Runs the report and admin queries for this data layer and returns results through
 * caller-supplied DataSets or DataTables, or through ref or return values. Each report method
 * turns its array of driver or vehicle codes into an IN list of numbered parameters and writes the
 * parsed start and end dates into the SQL as MM/dd/yyyy literals. It picks an ORDER BY from a
 * settings string, fills a named table and then rewrites flag columns into localized text. The
 * other methods read the admin database for service state, HL parameter rows, role privileges,
 * seriousness ranges and languages. Every method catches exceptions and reports failure through
 * its return value instead of rethrowing.
 */
using System;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {

        public int GetDriverRetrievalP(string strStDate, string strEdDate, string[] strCode, ref DataSet ds, string SiteCode)
        {
            try
            {
                string strDrv, strDBQry;
                // strDrv starts as null, and += on a null string acts like appending to an empty
                // string. For three codes the loop builds "@Drv0,@Drv1,@Drv2". With an empty array
                // it stays null, the IN () clause does not parse, and the method returns -1.
                strDrv = null;
                for (int i = 0; i < strCode.Length; i++)
                {
                    strDrv += "@Drv" + i;
                    if (i != (strCode.Length - 1))
                    {
                        strDrv += ",";
                    }
                }

                // Only the two exact strings tested below add an ORDER BY. Any other setting value
                // leaves the row order to the database.
                string strReferenceListOrderFlag = Globals.GetInstance().Settings["DriverReferenceName"].ToString();


                SqlConnection regConnection;
                regConnection =DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // A card file is kept if its first activity day is on or before the end date and
                // its last activity day is on or after the start date or equals 01/01/1900. It is
                // also kept if it has no first activity date and its last download day falls
                // within the range. convert(varchar, x, 101) drops the time, so all comparisons
                // are by calendar day. Example: start 03/01/2024 and end 03/31/2024 keep a file
                // active 02/15 to 03/05. DateTime.Parse reads the inputs in the current culture
                // and throws on bad text, which leads to -1.
                strDBQry = "SELECT a.KF_RETRIVE_DELETE as COMMENTS," +
                              "a.KF_PARENT_ID as PARENT_ID, " +
                              "a.KF_RETRIVE_DATE AS RETR_DT, a.KF_RETRIVE_USER AS RETR_USER,a.KF_TARGET_SELECTION as TARGET_SEL, " +
                              "b.KF_ORIGINAL_FILENAME as FILE_NM, " +
                              "b.KF_FILE_SIZE AS FILE_SZ,d.KF_DRV_ID_NO as DRV_CODE,d.KF_SUR_NM as DRV_SUR_NM , d.KF_FOR_NM as DRV_FORE_NM , c.KF_DRIVERCARD_NO AS CARD_NM," +
                              "c.KF_LASTDOWNLOAD_DATE AS DOWN_DT, c.KF_FIRSTACTIVITYDATE AS FIRST_ACT_DT, c.KF_LAST_ACTIVITYDATE AS LAST_ACT_DT," +
                              "KF_PREV_FILENAME ORIG_FILE_NM " +
                              "FROM KT_RETRIEVAL_DETAIL a, KT_DOWNLOAD_FILES b, KT_DCFILE_DETAIL c ," +
                              "(select x.KF_DRV_CODE,x.kf_drv_id_no, x.KF_SUR_NM, x.KF_FOR_NM, y.KF_DRIVERCARD_NO from KT_DRIVER x, KT_DRIVER_CARD y " +
                              "where x.KF_DRV_CODE=y.KF_DRV_CODE AND (x.KF_DRV_CODE IN (" + strDrv + "))) d " +
                              "WHERE c.KF_DRIVERCARD_NO = d.KF_DRIVERCARD_NO AND " +
                              "   b.KF_DOWNLOAD_ID = a.KF_DOWNLOAD_ID AND c.KF_DOWNLOAD_ID = a.KF_DOWNLOAD_ID AND ((convert(datetime,convert(varchar,c.KF_FIRSTACTIVITYDATE,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) AND " +
                              " (convert(datetime,convert(varchar,c.KF_LAST_ACTIVITYDATE,101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)OR " +
                              " convert(datetime,convert(varchar,c.KF_LAST_ACTIVITYDATE,101),101) =convert(datetime,'01/01/1900',101) ) OR " +
                              " (c.KF_FIRSTACTIVITYDATE is NULL and convert(datetime,convert(varchar,c.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and " +
                              " convert(datetime,convert(varchar,c.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101))))";

                // Both orderings sort by KF_PARENT_ID first, so the rows of one retrieval stay
                // together. Only the secondary keys differ.
                if (strReferenceListOrderFlag.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strDBQry += " order by a.KF_PARENT_ID,d.KF_DRV_CODE,d.KF_SUR_NM,d.KF_FOR_NM,c.KF_LASTDOWNLOAD_DATE,c.KF_DRIVERCARD_NO";
                }
                else if (strReferenceListOrderFlag.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strDBQry += " order by a.KF_PARENT_ID,d.KF_SUR_NM,d.KF_FOR_NM,d.KF_DRV_CODE,c.KF_LASTDOWNLOAD_DATE,c.KF_DRIVERCARD_NO";
                }

                SqlDataAdapter cmd = new SqlDataAdapter(strDBQry, regConnection);
                cmd.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // The parameter names must match the placeholders built above index for index. A
                // missing one makes the query fail when it runs.
                for (int i = 0; i < strCode.Length; i++)
                {
                    cmd.SelectCommand.Parameters.AddWithValue("@Drv" + i, strCode[i]);
                }

                // Fill opens the connection if it is closed. It appends to DRV_RETRP if that table
                // already exists in ds, so calling the method twice with the same DataSet doubles
                // the rows.
                cmd.Fill(ds, "DRV_RETRP");

                // The query text is logged only after Fill succeeds. A failing query shows up only
                // as the error message in the catch.
                Logger.GetInstance().Log("Query :" + strDBQry, "GetDriverRetrievalP", "DBReports.cs");
                //To check for Delete Flag = 'Y'

                String strForTemp = ResourceHandler.GetValue("RetrProc.Transferred", Globals.GetInstance().Culture);
                // KF_RETRIVE_DELETE values of "Y" or "y" become the localized RetrProc.Transferred
                // text. Every other value, including DBNull, becomes an empty string, because
                // object.Equals does not match DBNull to "Y".
                for (int j = 0; j < ds.Tables["DRV_RETRP"].Rows.Count; j++)
                {
                    if (ds.Tables["DRV_RETRP"].Rows[j]["COMMENTS"].Equals("Y") || ds.Tables["DRV_RETRP"].Rows[j]["COMMENTS"].Equals("y"))
                        ds.Tables["DRV_RETRP"].Rows[j]["COMMENTS"] = strForTemp;
                    else
                        ds.Tables["DRV_RETRP"].Rows[j]["COMMENTS"] = "";
                    // A driver without an ID number gets a single space in place of DBNull.
                    if (ds.Tables["DRV_RETRP"].Rows[j]["DRV_CODE"] is DBNull)
                        ds.Tables["DRV_RETRP"].Rows[j]["DRV_CODE"] = " ";
                }
                return 0;
            }
         
            catch (Exception ex)
            {
                // The -1 tells the caller that ds may be partial or empty.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetDriverCardRetrievalProtocol", "DBReports.cs");
                return -1;
            }
        }

        public int VURetrievalPReport(string strStDate, string strEdDate, string[] strCode, ref DataSet ds, string SiteCode)
        {
            try
            {
                string strVeh;
                // strVeh goes from null to a list such as "@Veh0,@Veh1". An empty array leaves the
                // IN list empty, the query fails, and the method returns -1.
                strVeh = null;
                
                for (int i = 0; i < strCode.Length; i++)
                {
                    strVeh += "@Veh" + i;
                    if (i != (strCode.Length - 1))
                    {
                        strVeh += ",";
                    }
                }
                String strReferenceListOrderFlag = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                SqlConnection regConnection;
                regConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string VUReportQuery;
                              
                // The first date group keeps a row if first activity is on or before the end date,
                // or if first activity is null and the last download is in range, or if the last
                // download date is null. The second group keeps it if last activity is on or after
                // the start date, or if last activity is null and the last download is in range or
                // null. Both groups, the site code and the vehicle IN list must all match. Each
                // comparison is by day after convert style 101.
                VUReportQuery = "SELECT     a.KF_RETRIVE_DELETE AS STAT_DELETE, a.KF_PARENT_ID AS PARENT_ID, a.KF_RETRIVE_DATE AS RETR_DT, a.KF_RETRIVE_USER AS RETR_USER, a.KF_TARGET_SELECTION AS TARGET_SEL, b.KF_ORIGINAL_FILENAME AS FILE_NM, b.KF_FILE_SIZE AS FILE_SZ, d.KF_VEH_REG_NO AS VEH_REG_NO, c.KF_LASTDOWNLOAD_DATE AS DOWN_DT, c.KF_FIRST_ACTIVITYDATE AS FIRST_ACT, c.KF_LAST_ACTIVITYDATE AS LAST_DOWN_ACT, c.KF_EVENTFAULT_BLOCK AS STAT_EVENT, c.KF_ACTIVITY_BLOCK AS STAT_CONT_ACT, c.KF_SPEED_BLOCK AS STAT_SPEED, d.KF_VEH_ID_NO AS VEH_CODE, c.KF_SERIAL_NO AS VU_IDENT_NO, KF_PREV_FILENAME ORIG_FILE_NM " +
                                 "FROM   KT_VUFILE_DETAIL c INNER JOIN KT_DOWNLOAD_FILES b ON " +
                                 " c.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID INNER JOIN KT_RETRIEVAL_DETAIL a ON c.KF_DOWNLOAD_ID = a.KF_DOWNLOAD_ID AND c.KF_DOWNLOAD_ID = a.KF_DOWNLOAD_ID INNER JOIN " +
                                 "KT_VEHICLE d ON c.KF_VEH_REG_NO = d.KF_VEH_REG_NO " +
                                 "WHERE     (c.KF_SITE_CODE = @SiteCode) AND (convert(datetime,CONVERT(VARCHAR,c.KF_FIRST_ACTIVITYDATE,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)" +
                                " OR (c.KF_FIRST_ACTIVITYDATE IS NULL AND (convert(datetime,CONVERT(VARCHAR,c.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)" +
                                " AND convert(datetime,CONVERT(VARCHAR,c.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) OR " +
                               "c.KF_LASTDOWNLOAD_DATE IS NULL)) AND (convert(datetime,CONVERT(VARCHAR,c.KF_LAST_ACTIVITYDATE,101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)" +
                               " OR (c.KF_LAST_ACTIVITYDATE IS NULL AND (convert(datetime,CONVERT(VARCHAR,c.KF_LASTDOWNLOAD_DATE,101),101)>= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)" +
                               " AND convert(datetime,CONVERT(VARCHAR,c.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)" +
                               " OR c.KF_LASTDOWNLOAD_DATE IS NULL))) AND (d.KF_VEH_CODE IN (" + strVeh + "))";

                // Only these two exact settings strings add an ORDER BY. Both sort by KF_PARENT_ID
                // first.
                if (strReferenceListOrderFlag.Equals("Registration Mark,Order by Registration Mark"))
                {
                    VUReportQuery += " order by a.KF_PARENT_ID,d.KF_VEH_REG_NO,d.KF_VEH_ID_NO, c.KF_LASTDOWNLOAD_DATE";
                }
                else if (strReferenceListOrderFlag.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    VUReportQuery += " order by a.KF_PARENT_ID,d.KF_VEH_ID_NO,d.KF_VEH_REG_NO, c.KF_LASTDOWNLOAD_DATE";
                }
                
                // This method logs the query before running it, so the text is recorded even when
                // Fill fails.
                Logger.GetInstance().Log("Query :" + VUReportQuery, "VURetrievalPReport", "DBReports.cs");
                SqlDataAdapter adapter = new SqlDataAdapter(VUReportQuery, regConnection);
                adapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Only the site code and vehicle codes are parameters. The dates are already
                // embedded in the text.
                adapter.SelectCommand.Parameters.AddWithValue("@SiteCode", SiteCode);
                for (int i = 0; i < strCode.Length; i++)
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@Veh" + i, strCode[i]);
                }
                adapter.Fill(ds, "VU_RETR_PROC");
                String Strincorrect = ResourceHandler.GetValue("ImportWizard.BlockPresent", Globals.GetInstance().Culture);
                String Strcorrect = ResourceHandler.GetValue("ImportWizard.BlockNotPresent", Globals.GetInstance().Culture);
                String StrForTemp = ResourceHandler.GetValue("RetrProc.Transferred", Globals.GetInstance().Culture);

                // STAT_DELETE is handled like the driver report's COMMENTS column: "Y" or "y"
                // becomes the localized RetrProc.Transferred text and anything else becomes empty.
                // A null VEH_CODE becomes a single space.
                for (int j = 0; j < ds.Tables["VU_RETR_PROC"].Rows.Count; j++)
                {

                    if (ds.Tables["VU_RETR_PROC"].Rows[j]["STAT_DELETE"].Equals("Y") || ds.Tables["VU_RETR_PROC"].Rows[j]["STAT_DELETE"].Equals("y"))
                        ds.Tables["VU_RETR_PROC"].Rows[j]["STAT_DELETE"] = StrForTemp.ToString();
                    else
                        ds.Tables["VU_RETR_PROC"].Rows[j]["STAT_DELETE"] = "";
                    if (ds.Tables["VU_RETR_PROC"].Rows[j]["VEH_CODE"] is DBNull)
                        ds.Tables["VU_RETR_PROC"].Rows[j]["VEH_CODE"] = " ";
                    // DataRow lookup by name falls back to a case-insensitive match, so
                    // "Stat_Event" finds the STAT_EVENT alias. The value is trimmed and
                    // upper-cased: "Y" becomes the BlockPresent text and "N" becomes
                    // BlockNotPresent. Any other value stays as it is; DBNull gives an empty
                    // string from ToString and so is left unchanged.
                    if (ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_Event"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("Y"))
                        ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_Event"] = Strincorrect.ToString();
                    else if (ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_Event"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("N"))
                        ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_Event"] = Strcorrect.ToString();
                    // The same Y/N translation is applied to the activity block flag.
                    if (ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_CONT_ACT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("Y"))
                        ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_CONT_ACT"] = Strincorrect.ToString();
                    else if (ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_CONT_ACT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("N"))
                        ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_CONT_ACT"] = Strcorrect.ToString();
                    // The same Y/N translation is applied to the speed block flag.
                    if (ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_SPEED"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("Y"))
                        ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_SPEED"] = Strincorrect.ToString();
                    else if (ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_SPEED"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("N"))
                        ds.Tables["VU_RETR_PROC"].Rows[j]["Stat_SPEED"] = Strcorrect.ToString();


                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "VURetrievalProtocol", "DBReports.cs");
                return -1;
            }
        }

        /// <summary>
        /// Fills DRV_ARCHIVE with archive records for the card files of the drivers in strCode, and
        /// returns 0 or -1. The rows are joined through KT_ARCHIVE_DETAIL, not through the
        /// retrieval table. No post-processing loop runs, because the SQL itself replaces a null
        /// driver ID with a space using ISNULL.
        /// </summary>
        public int DCArchiveSummaryReport(string strStDate, string strEdDate,string[] strCode, ref DataSet ds, string SiteCode)
        {
            try
            {
                string strDrv, strDBQry;
                strDrv = null;
                for (int i = 0; i < strCode.Length; i++)
                {
                    // This builds the @Drv0,@Drv1,... placeholder list. The codes are matched
                    // against c.KF_DRV_CODE directly, not through a driver card subquery.
                    strDrv += "@Drv" + i;
                    if (i != (strCode.Length - 1))
                    {
                        strDrv += ",";
                    }
                }
                string strReferenceListOrderFlag = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                SqlConnection regConnection;
                regConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // A file is kept if its first activity day is on or before the end date or is
                // null, and its last activity day is on or after the start date, is null, or
                // equals 01/01/1900. Unlike the retrieval reports, there is no fallback to the
                // last download date.
                strDBQry = "SELECT a.KF_TRANSFER_COMMENT as COMMETS, a.KF_ORIGINAL_FILENAME as FILE_NM, " +
                "a.KF_FILE_SIZE AS FILE_SZ,ISNULL(d.KF_DRV_ID_NO, ' ') as DRV_CODE,d.KF_SUR_NM as DRV_SURNM , d.KF_FOR_NM as DRV_FORNM , " +
                "c.KF_DRIVERCARD_NO AS DC_NUM,c.KF_LASTDOWNLOAD_DATE AS DOWN_DT, " +
                "c.KF_FIRSTACTIVITYDATE AS FIRST_ACT, c.KF_LAST_ACTIVITYDATE AS LAST_ACT ,c.KF_LAST_EVENTDATE as LAST_EVENT," +
                "c.KF_LAST_FAULTDATE as LAST_FAULT,c.KF_CTRL_TIME as LAST_CONT, KF_PREV_FILENAME ORIG_FILE_NM " +
              "FROM  KT_DOWNLOAD_FILES a, KT_DCFILE_DETAIL c ,KT_DRIVER d, KT_ARCHIVE_DETAIL b WHERE c.KF_DRV_CODE = d.KF_DRV_CODE AND " +
              "c.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID AND a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID AND c.KF_DRV_CODE IN (" + strDrv + ")" +
              "AND ((convert(datetime,convert(varchar,c.KF_FIRSTACTIVITYDATE,101),101) <=" +
                "convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) OR " +
                "c.KF_FIRSTACTIVITYDATE IS NULL)AND (convert(datetime,convert(varchar, c.KF_LAST_ACTIVITYDATE,101),101) >=" +
                "convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) OR " +
                " c.KF_LAST_ACTIVITYDATE IS NULL OR convert(datetime,convert(varchar,c.KF_LAST_ACTIVITYDATE,101),101)=convert(datetime,'01/01/1900',101)))";


                // These orders have no parent ID key. They sort by driver ID or by name, then card
                // number, then download date.
                if (strReferenceListOrderFlag.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strDBQry += " order by d.KF_DRV_ID_NO,d.KF_SUR_NM,d.KF_FOR_NM,c.KF_DRIVERCARD_NO,c.KF_LASTDOWNLOAD_DATE";
                }
                else if (strReferenceListOrderFlag.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    strDBQry += " order by d.KF_SUR_NM,d.KF_FOR_NM,d.KF_DRV_ID_NO,c.KF_DRIVERCARD_NO,c.KF_LASTDOWNLOAD_DATE";
                }

                SqlDataAdapter cmd = new SqlDataAdapter(strDBQry, regConnection);
                cmd.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                for (int i = 0; i < strCode.Length; i++)
                {
                    cmd.SelectCommand.Parameters.AddWithValue("@Drv" + i, strCode[i]);
                }

                // Fill appends to an existing DRV_ARCHIVE table, just as the other reports do.
                cmd.Fill(ds, "DRV_ARCHIVE");

                Logger.GetInstance().Log("Query :" + strDBQry, "DCArchiveSummaryReport", "DBReports.cs");

                return 0;
            }
             catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "DCArchiveSummaryReport", "DBReports.cs");
                return -1;
            }
        }

        public int GetHLServiceStatus()
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand command = conn.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "SP_GetServiceStatus";

                command.Parameters.Add("@ServiceName", SqlDbType.NVarChar).Value = "QUARIREX-TISHLaw Service";
                SqlParameter sqlparam = command.Parameters.Add("@RetStatusCode", SqlDbType.Int);
                // The value can be read only after ExecuteNonQuery, because the parameter is
                // marked as output.
                sqlparam.Direction = ParameterDirection.Output;

                command.CommandTimeout = Globals.GetInstance().CommandTimeout;
                command.ExecuteNonQuery();
                return Convert.ToInt32(command.Parameters["@RetStatusCode"].Value);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetHLServiceStatus", "DBReports");
                return -1;
            }
        }

        /// <summary>
        /// Fills dtDrivers with the KF_DRV_LIST value, as column DriverList, from every HL
        /// parameter row of the current account whose status is 0 or 1. On failure it sets
        /// dtDrivers to null, so callers must check for 0 before using the table. A null table
        /// passed in also fails inside Fill and ends in -1.
        /// </summary>
        public int GetHLAnalysisDrivers(ref DataTable dtDrivers)
        {
            SqlDataAdapter adapter = null;
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand selectCommand = conn.CreateCommand();
                selectCommand.CommandText = "select KF_DRV_LIST as DriverList from KT_HLSER_PARAM where KF_STATUS in (0,1) and KF_ACCOUNT_ID=@AccountId";
                selectCommand.Parameters.AddWithValue("@AccountId", Globals.AccountId);
                selectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                adapter = new SqlDataAdapter(selectCommand);
                adapter.Fill(dtDrivers);

                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetHLServiceStatus", "DBReports");
                dtDrivers = null;
                return -1;
            }
        }

        
        /// <summary>
        /// Counts the HL parameter rows with status 0 or 1 across all accounts, since no account
        /// filter applies. iThreadCount is left unchanged on failure.
        /// </summary>
        public int CurrentThreadCount(ref int iThreadCount)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand selectCommand = conn.CreateCommand();
                selectCommand.CommandText = "select count(*) from KT_HLSER_PARAM where KF_STATUS in (0,1)";
                selectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                iThreadCount = Convert.ToInt32(selectCommand.ExecuteScalar());
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "CurrentThreadCount", "DBReports");
                return -1;
            }
        }

        /// <summary>
        /// Deletes every HL parameter row of the current account inside the caller's transaction.
        /// The delete is committed or rolled back together with the caller's other work, and the
        /// caller is responsible for both. A null trans fails at trans.Connection and returns -1.
        /// </summary>
        public int DeleteThreads(SqlTransaction trans)
        {
            try
            {
                SqlCommand command = new SqlCommand();
                command.Transaction = trans;
                command.Connection = trans.Connection;

                command.CommandText = "Delete from KT_HLSER_PARAM where kf_account_id=@AccountId";
                // The account id is sent as a string parameter.
                command.Parameters.AddWithValue("@AccountId", Globals.AccountId.ToString());
                command.CommandTimeout = Globals.GetInstance().CommandTimeout;
                command.ExecuteNonQuery();
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "DeleteThreads", "DBReports");
                return -1;
            }
        }

        /// <summary>
        /// Fills KT_ROLE_PRIVS with the names of sub-features in module 5, feature 1 that are
        /// marked accessible ('T') for the current role. It returns 0, the SqlException number for
        /// database errors, or a fixed 1311 for any other exception. Errors are not logged here.
        /// </summary>
        public int GetArchiveReportTypeHome(ref DataSet dataSet)
        {
            string SQLQuery;

            try
            {
                SqlConnection regConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
          
                // The query runs against the admin database connection.
                regConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SQLQuery = "select a.KF_SUBFEATURE_NAME from KT_MODULE_SUBFEATURES a, KT_ROLE_PRIVS b where a.KF_MODULE_ID=b.KF_MODULE_ID and a.KF_FEATURE_CODE=b.KF_FEATURE_CODE and a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE and KF_ACCESSIBLE = 'T' and b.KF_ROLE_CODE = @RoleCode and a.KF_FEATURE_CODE in (1) and a.kf_module_id=5 ";
                SqlDataAdapter cmd = new SqlDataAdapter(SQLQuery, regConnection);
                // A null role code is sent as an empty string so that the parameter always has a
                // value.
                cmd.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)Globals.GetInstance().RoleCode ?? string.Empty);
                cmd.Fill(dataSet, "KT_ROLE_PRIVS");

                Logger.GetInstance().Log("Query :" + SQLQuery, "GetArchiveReportType", "DBReports.cs");
            }
            catch (SqlException ex)
            {
                return ex.Number;
            }
            catch (Exception)
            {
                return 1311;
            }
            return 0;
        }

        /// <summary>
        /// Fills KT_ROLE_PRIVS with the 'import wizard' sub-feature of module 1, feature 8 if the
        /// current role has it marked accessible. A returned row means access exists. It uses the
        /// same table name as GetArchiveReportTypeHome, so sharing one DataSet mixes both results.
        /// Its return codes follow the same scheme: 0, the SqlException number, or 1311.
        /// </summary>
        public int CheckImportWizardAccess(ref DataSet dataSet)
        {
            string SQLQuery;

            try
            {
                SqlConnection regConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
               
                regConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SQLQuery = "select a.KF_SUBFEATURE_NAME from KT_MODULE_SUBFEATURES a, KT_ROLE_PRIVS b where a.KF_MODULE_ID=b.KF_MODULE_ID and a.KF_FEATURE_CODE=b.KF_FEATURE_CODE and a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE and KF_ACCESSIBLE = 'T' and b.KF_ROLE_CODE = @RoleCode and a.KF_SUBFEATURE_name='import wizard' and a.kf_module_id=1 and a.kf_feature_code=8 ";
                SqlDataAdapter cmd = new SqlDataAdapter(SQLQuery, regConnection);
                cmd.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)Globals.GetInstance().RoleCode ?? string.Empty);
                cmd.Fill(dataSet, "KT_ROLE_PRIVS");

                Logger.GetInstance().Log("Query :" + SQLQuery, "CheckImportWizardAccess", "DBReports.cs");
            }
            catch (SqlException ex)
            {
                return ex.Number;
            }
            catch (Exception)
            {
                return 1311;
            }
            return 0;
        }

        /// <summary>
        /// Fills KT_INFRINGEMENT_SERIOUSNESS_RANGE with every column of the range rows for
        /// strLevel, and returns 0 or -1. An unknown level gives an empty table and still returns
        /// 0.
        /// </summary>
        public int GetSeriousnessRange(ref DataSet dtSeriousness, string strLevel)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery = string.Empty;

                strQuery = "SELECT * FROM KT_INFRINGEMENT_SERIOUSNESS_RANGE WHERE KF_LEVEL = @Level ";

                SqlDataAdapter adapter = new SqlDataAdapter(strQuery, conn);
                adapter.SelectCommand.Parameters.AddWithValue("@Level", strLevel);
                adapter.Fill(dtSeriousness, "KT_INFRINGEMENT_SERIOUSNESS_RANGE");

                Logger.GetInstance().Log("Query :" + strQuery, "GetSeriousnessRange", "DBReports.cs");

                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetSeriousnessRange", "DBReports");
                return -1;
            }
        }

         /// <summary>
         /// Fills KT_LANGUAGE with the code, description and file code of each language flagged for
         /// attestation, sorted by description, and returns 0 or -1.
         /// </summary>
         public int GetLanguageList(ref DataSet dtLanguage)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery = string.Empty;

                strQuery = "SELECT KF_LANG_CODE,KF_LANG_DESC,KF_FILE_CODE FROM KT_LANGUAGE WHERE KF_ATTESTATION_LANGUAGE = 'True' ORDER BY KF_LANG_DESC";

                SqlDataAdapter adapter = new SqlDataAdapter(strQuery, conn);
                adapter.Fill(dtLanguage, "KT_LANGUAGE");

                Logger.GetInstance().Log("Query :" + strQuery, "GetLanguageList", "DBReports.cs");

                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetLanguageList", "DBReports");
                return -1;
            }
        }

        }
}
