/*
 * Builds the vehicle-unit and driver reports by running SQL against the company and admin
 * databases and filling caller-supplied DataSets or a reader. Each vehicle-based method turns the
 * caller's vehicle codes into numbered @vehN placeholders with BuildVehicleParameterList and binds
 * the same codes with AddVehicleParameters, so both helpers must be given the same array.
 * Connections come from DBConn, and command timeouts and display settings come from Globals. ORDER
 * BY clauses are chosen from those settings. Methods report success as 0 and failure as -1, a
 * SqlException number or 1311, catching exceptions rather than letting them reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Resources;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        private static string BuildVehicleParameterList(string[] vehicleCodes)
        {
            string parameterList = null;
            for (int i = 0; i < vehicleCodes.Length; i++)
            {
                parameterList = (i == 0) ? "@veh0" : parameterList + ",@veh" + i;
            }
            return parameterList;
        }

        private static void AddVehicleParameters(SqlCommand command, string[] vehicleCodes)
        {
            for (int i = 0; i < vehicleCodes.Length; i++)
            {
                command.Parameters.AddWithValue("@veh" + i, (object)vehicleCodes[i] ?? DBNull.Value);
            }
        }

        /// <summary>
        /// Fills two tables for the vehicle-unit gap overview. "VehGAP" holds the chosen vehicles
        /// that have a nonzero VU gap count, and "SUBVehGAP" holds vehicles whose rows in
        /// KT_DOWNLOADGAP_TEMP all have a zero gap count. The stored procedure SP_VUGapCount is run
        /// first with the date range and vehicle list, and both queries then read
        /// KT_DOWNLOADGAP_TEMP. Returns 0 on success and -1 after logging any exception.
        /// </summary>
        public int GetVehGAPOverview(int strSiteCode, string startDate, string endDate, string[] strVehicleName, ref System.Data.DataSet ds)
        {
            try
            {
                // The stored procedure receives the codes as one comma-joined string rather than
                // as separate parameters. For {"12","40"} vehCode becomes "12,40", and with an
                // empty array it stays null.
                string vehCode = null;
                if (strVehicleName.Length > 0)
                {
                    vehCode = strVehicleName[0];
                    for (int i = 1; i < strVehicleName.Length; i++)
                    {
                        vehCode = vehCode + "," + strVehicleName[i];
                    }
                }
                string vehParameters = BuildVehicleParameterList(strVehicleName);
                // ExecuteNonQuery below needs an open connection, so this call relies on
                // GetConnection returning one that is already open; the adapters further down
                // reuse the same connection.
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.CommandText = "SP_VUGapCount";
                // Convert.ToDateTime parses with the current culture, and text it cannot parse
                // throws, which the catch turns into -1.
                DateTime dtSDate = Convert.ToDateTime(startDate);
                DateTime dtEDate = Convert.ToDateTime(endDate);
                myCommand.Parameters.Add(new SqlParameter("@StartDate", dtSDate));
                myCommand.Parameters.Add(new SqlParameter("@EndDate", dtEDate));
                myCommand.Parameters.Add(new SqlParameter("@sVehicles", vehCode));
                
                // The procedure's result is not read here. The queries that follow read
                // KT_DOWNLOADGAP_TEMP, so this call has to come before them.
                myCommand.ExecuteNonQuery();
                myCommand.Dispose();

                string sqlVGapQuery = null;
                // This display setting decides the sort order of both result tables; a value
                // matching neither of the two known strings leaves both queries without ORDER BY.
                string strRegNo = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                // Gap rows are limited to the VU data source and to the caller's vehicles through
                // the @vehN list. KF_SITE_CODE is selected unqualified, so it must exist in only
                // one of the two joined tables.
                sqlVGapQuery =
                 "Select " 
                +" V.KF_VEH_REG_NO ,V.KF_VEH_ID_NO, dgp.KF_LastDownLoad_Date as KF_LAST_DOWNLOAD_DATE"
                + ",dgp.KF_Last_ActivityDate,dgp.KF_FollowedDownload_Date,dgp.KF_First_ActivityDate"
                + ", dgp.KF_GAP_COUNT, dgp.KF_VEH_CODE,KF_SITE_CODE "+
                 " From KT_DOWNLOADGAP_TEMP dgp, KT_VEHICLE V Where dgp.KF_DATA_SOURCE = 'VU' And dgp.KF_GAP_COUNT <> 0 AND dgp.KF_VEH_Code =V.KF_VEH_Code And V.kf_VEH_code in("+vehParameters+") ";
                if (strRegNo.Equals("Registration Mark,Order by Registration Mark"))
                {
                     sqlVGapQuery=sqlVGapQuery+ "  order by V.KF_VEH_REG_NO ,V.KF_VEH_ID_NO";                                        
                }
                else if (strRegNo.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                     sqlVGapQuery=sqlVGapQuery+" order by V.KF_VEH_ID_NO,V.KF_VEH_REG_NO";
                }
                // The logged text contains the placeholder names, not the bound vehicle codes.
                Logger.GetInstance().Log("Query :" + sqlVGapQuery, "GetVehGAPOverview", "DBReports.cs");
                  SqlCommand myCmd = conn.CreateCommand();
                
                  SqlDataAdapter dbAdapter = new SqlDataAdapter(sqlVGapQuery, conn);
                  dbAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                  // Binding has to happen before Fill, since the SELECT text already names every
                  // @vehN placeholder.
                  AddVehicleParameters(dbAdapter.SelectCommand, strVehicleName);
                  dbAdapter.Fill(ds, "VehGAP");

                  // This second query takes no vehicle parameters, so it lists every vehicle in
                  // KT_DOWNLOADGAP_TEMP whose gap counts are all zero, each once because of
                  // DISTINCT. A vehicle with a nonzero row anywhere in the table is excluded by
                  // the NOT IN subquery.
                  string subQry = "select distinct Veh.KF_VEH_REG_NO,Veh.KF_VEH_ID_NO, Veh.KF_VEH_CODE from KT_DOWNLOADGAP_TEMP dwn ,KT_VEHICLE Veh where Veh.KF_VEH_CODE = dwn.KF_VEH_CODE and  dwn.KF_GAP_COUNT = 0 and dwn.KF_VEH_CODE not in( select distinct KF_VEH_CODE from KT_DOWNLOADGAP_TEMP where  KF_GAP_COUNT <>0)";
                  if (strRegNo.Equals("Registration Mark,Order by Registration Mark"))
                  {
                      subQry = subQry + "  order by Veh.KF_VEH_REG_NO,Veh.KF_VEH_ID_NO ";
                  }
                  else if (strRegNo.Equals("Vehicle Code, Registration Number Order By Code"))
                  {
                      subQry = subQry + " order by Veh.KF_VEH_ID_NO,Veh.KF_VEH_REG_NO";
                  }
                  // Turning off constraint checking stops Fill from throwing when loaded rows
                  // break a constraint defined on the DataSet; the setting stays off on the
                  // caller's DataSet after the method returns.
                  ds.EnforceConstraints = false;
                  SqlDataAdapter dbSAdapter = new SqlDataAdapter(subQry, conn);
                  dbSAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                  dbSAdapter.Fill(ds, "SUBVehGAP");
            }
            catch (Exception sqlEx)
            {
                // Only the message is logged, and the caller sees -1 whatever went wrong,
                // including date parse errors.
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetVehGAPOverview", "DBReports.cs");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Fills "KT_VUFILE_DETAIL" with one row per archived vehicle-unit file of the chosen
        /// vehicles whose last download falls in the date range. File details are joined to the
        /// vehicle by registration number and to archive and download records by download id.
        /// Returns 0, or -1 after logging any exception.
        /// </summary>
        public int GetAVehicleUnitArchivesummary(int strSiteCode, string startDate, string endDate, string[] strVehicleName, ref System.Data.DataSet ds)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                string strRegNo = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                string veh = BuildVehicleParameterList(strVehicleName);
                // File size is divided by 1024, so a 3072-byte file shows as 3 in
                // OriginalFileSize. The range is half-open, running from midnight of the start day
                // up to but not including midnight after the end day, so downloads at any time on
                // the end day are kept. Dates are placed in the text in month/day/year order and
                // read back by CONVERT with style 101.
                strQuery = " Select veh.kf_veh_reg_no,kf_veh_code,veh.kf_veh_id_no as veh_id_no,cast(kf_serial_no as varchar) as sSerialNumber,kf_lastDownload_Date,"+
                           "KF_FIRST_ACTIVITYDATE, KF_LAST_ACTIVITYDATE, KF_LAST_EVENTDATE, KF_LAST_FAULTDATE,kf_ctrl_time,KF_FIRST_SPEED_DATE, KF_LAST_SPEED_DATE, "+
						   "kf_Original_FileName FILE_NM,cast((cast(KF_FILE_SIZE as float)/1024)as float) as OriginalFileSize ,kf_transfer_comment as Comments,"+
                           " af.kf_download_id, KF_PREV_FILENAME kf_Original_FileName"+
                           " From kt_vufile_detail AF, KT_VEHICLE veh,kt_archive_detail AD ,kt_download_files DF "+
                           "Where AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And veh.KF_VEH_code in("+veh+")"+
                           " AND AF.kf_lastdownload_date >= convert(datetime,'"+ DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101)"+
                           " AND AF.kf_lastdownload_date < convert(datetime,'"+ DateTime.Parse(endDate).AddDays(1).ToString("MM/dd/yyyy") +"',101) ";


                // These joins tie each file row to both its archive record and its download
                // record, so a file lacking either one has no row in the result.
                strQuery = strQuery + " and ad.kf_download_id = af.kf_download_id and DF.kf_download_id = af.kf_download_id ";
                // Sorted by registration mark or by vehicle id first, then by serial and download
                // date; any other display setting leaves the order to the server.
                if (strRegNo.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strQuery = strQuery + " order by veh.kf_veh_reg_no,sSerialNumber,kf_lastDownload_Date";
                }
                else if (strRegNo.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strQuery = strQuery + " order by veh.kf_veh_id_no,veh.kf_veh_reg_no,sSerialNumber,kf_lastDownload_Date";
                }

                Logger.GetInstance().Log("Query = " + strQuery, "GetAVehicleUnitArchivesummary", "DBReports");

                SqlDataAdapter dbAdapter = new SqlDataAdapter(strQuery, conn);
                dbAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Binds the @vehN values named in the IN list; without them SQL Server rejects the
                // command because the variables are undeclared.
                AddVehicleParameters(dbAdapter.SelectCommand, strVehicleName);
                dbAdapter.Fill(ds, "KT_VUFILE_DETAIL");
            }
            catch (Exception sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetAVehicleUnitArchivesummary", "DBReports");
                return -1;
            }

            return 0;
        }

        
        /// <summary>
        /// Fills "KT_VUFILE_DETAIL" with a next-download due date for each chosen vehicle. Vehicles
        /// with a download archived as success or duplicate get their latest download date plus the
        /// reminder period. Equipped vehicles without one get a date from dbo.GetVUStartDate or the
        /// purchase date, plus the period. The period counts months when
        /// VUDownloadReminderMonthsDays is "M" and days otherwise. Returns 0, or -1 after logging
        /// any exception.
        /// </summary>
        public int GetAVehicleUnitDownloadReminder(int strSiteCode, string startDate, string endDate, string[] strVehicleName, ref System.Data.DataSet ds)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                // The display setting is turned into its localized text here. The sort choice
                // further down compares it against the localized forms of the two known settings,
                // so both sides must come from the same culture.
                string strRegNo = ResourceHandler.CrystalGetValue("VehicleRegistrationDisplay." + Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString(), Globals.GetInstance().Culture);
                string vehCode = BuildVehicleParameterList(strVehicleName);
                // The reminder period is read as text and sent as @ReminderPeriod. A setting whose
                // text equals DBNull's string form is replaced by "0", and due dates then equal
                // their base dates.
                string month =  Globals.GetInstance().Settings["VUDOwnloadReminder"].ToString();
                if (month == System.DBNull.Value.ToString()) month = "0";
                // This one name appears several times in both UNION halves, and SQL Server binds
                // every occurrence to the single value added before Fill.
                string reminderParam = "@ReminderPeriod";

                string months_days = Globals.GetInstance().Settings["VUDownloadReminderMonthsDays"].ToString();

                // Only the exact text "M" selects months; any other value, including "m", counts
                // days. With a period of 6, the due date lies six months after the base date in
                // the first case and six days after it in the second.
                if (months_days == "M")
                {
                    // First UNION half: one row per vehicle with a recorded download, where
                    // Nextdownload is the last download date plus the period. The CASE yields null
                    // when that date is null.
                    strQuery = "Select Case When kf_lastdownload_date is NOT NULL Then dateadd(month," + reminderParam +", kf_lastdownload_date) end As " +
                    " Nextdownload, veh.kf_veh_reg_no,veh.kf_veh_id_no, kf_lastdownload_date,kf_First_ActivityDate, kf_Last_ActivityDate, veh.kf_veh_code as veh_code, (select kf_site_name from kt_sites where kf_site_code= " + strSiteCode + " ) as kf_site_name "+
                        "From kt_vufile_detail AF, kt_vehicle veh,kt_download_files AD " +
                        "Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and veh.kf_veh_code in (" + vehCode + ")";
                    
                    // Keeps, for each registration number, the row with the latest download date
                    // among downloads archived as success or duplicate. When several rows share
                    // that date, the one with the highest download id wins; for example, ids 7 and
                    // 9 on the same latest date keep id 9.
                    strQuery = strQuery + " and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1,kt_download_files AD1 where AF1.kf_download_id = AD1.kf_download_id and AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO and (AD1.kf_archive_status='success'OR AD1.kf_archive_status='duplicate')) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files AD2 where  ad2.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad2.kf_archive_status='success'OR ad2.kf_archive_status='duplicate')) ";
                    // Grouping collapses rows that agree on every grouped column, so repeated join
                    // matches give one row each.
                    strQuery = strQuery + " Group By  veh.kf_veh_reg_no, kf_lastdownload_date,kf_veh_code,kf_First_ActivityDate, kf_Last_ActivityDate, kf_purchase_date, KF_DISPOSAL_DATE,veh.kf_veh_id_no ";

                    // Second UNION half: the base date is the later of dbo.GetVUStartDate(vehicle,
                    // start, end) and the purchase date when both exist, otherwise whichever of
                    // them is not null, and the period is added to it. For example, a start date
                    // after the purchase date uses the start date, and when both are null
                    // Nextdownload is null.
                    strQuery = strQuery + " union (select case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                              "',101),convert(datetime,'"+
                                DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) is not null and KF_Purchase_Date is not null then case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+
                                DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) > KF_Purchase_Date then dateadd(month," +
                                reminderParam + ", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+
                                  DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)))"+
                                "else dateadd(month," + reminderParam +", KF_Purchase_Date) end ";
                    // Download and activity dates are set to null and the vehicle code is
                    // converted to nvarchar, so this half's columns line up with the first SELECT
                    // for the UNION.
                    strQuery = strQuery + " else case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) is not null then " +
                                " dateadd(month," + reminderParam +", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+
                                  DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101))) else dateadd(month," +
                                reminderParam + ", KF_Purchase_Date) end end   As  Nextdownload ,kf_veh_reg_no ,kf_veh_id_no,convert(datetime,null) as KF_LASTDOWNLOAD_DATE,convert(datetime,null) as KF_FIRST_ACTIVITYDATE, convert(datetime,null) as KF_LAST_ACTIVITYDATE,convert(nvarchar,veh.kf_veh_code) as veh_code,(select kf_site_name from kt_sites where kf_site_code= " + strSiteCode + " ) as kf_site_name ";
                    // Rows here are limited to chosen vehicles that have equipment whose start and
                    // end overlap the date range, with a null start or end counting as open-ended.
                    // They must also have no VU file at all, or have a deleted archive and no row
                    // passing the latest-download test that follows.
                    strQuery = strQuery + 
                         " From kt_vehicle veh WHERE " +
                         "veh.kf_veh_code in(" + vehCode + ") AND Exists (Select * From kt_vehicle_equipment where kf_veh_code = veh.kf_veh_code and (KF_START_DATE <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) or kf_start_date is null ) And (KF_END_DATE >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) OR KF_END_DATE IS NULL)) " +
                         "And (Not Exists (Select * From kt_vufile_detail Where kf_veh_reg_no = veh.kf_veh_reg_no) or (exists( select * from kt_download_files a,kt_vufile_detail b where a.kf_download_id = b.kf_download_id and kf_veh_reg_no = veh.kf_veh_reg_no and a.kf_archive_status='deleted') and not exists(select * from kt_vufile_detail AF, kt_vehicle ,kt_download_files AD Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID";
                        // The nested NOT EXISTS repeats the latest-download lookup for the
                        // vehicle, and the closing parentheses end the second SELECT of the UNION.
                        strQuery = strQuery +" and kf_veh_code = veh.kf_veh_code and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1 where AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files ad where ad.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate'))))))";

                }
                else
                {
                    // This is the same query as the month branch, with dateadd counting days
                    // instead of months, so a change to one branch must be copied to the other.
                    strQuery = "Select Case When kf_lastdownload_date is NOT NULL Then dateadd(day," + reminderParam + ", kf_lastdownload_date) end As " +
                             " Nextdownload, veh.kf_veh_reg_no,veh.kf_veh_id_no, kf_lastdownload_date,kf_First_ActivityDate, kf_Last_ActivityDate, veh.kf_veh_code as veh_code, (select kf_site_name from kt_sites where kf_site_code= " + strSiteCode + " ) as kf_site_name " +
                             "From kt_vufile_detail AF, kt_vehicle veh,kt_download_files AD " +
                             "Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and veh.kf_veh_code in (" + vehCode + ")";

                    strQuery = strQuery + " and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1,kt_download_files AD1 where AF1.kf_download_id = AD1.kf_download_id and AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO and (AD1.kf_archive_status='success'OR AD1.kf_archive_status='duplicate')) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files AD2 where  ad2.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad2.kf_archive_status='success'OR ad2.kf_archive_status='duplicate')) ";
                    strQuery = strQuery + " Group By  veh.kf_veh_reg_no, kf_lastdownload_date,kf_veh_code,kf_First_ActivityDate, kf_Last_ActivityDate, kf_purchase_date, KF_DISPOSAL_DATE,veh.kf_veh_id_no ";

                    strQuery = strQuery + " union (select case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                              "',101),convert(datetime,'"+
                                DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) is not null and KF_Purchase_Date is not null then case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+
                                DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) > KF_Purchase_Date then dateadd(day," +
                                reminderParam + ", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+
                                  DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)))"+
                                "else dateadd(day," + reminderParam +", KF_Purchase_Date) end ";
                    strQuery = strQuery + " else case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) is not null then " +
                                " dateadd(day," + reminderParam +", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy") +"',101),convert(datetime,'"+
                                  DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101))) else dateadd(day," +
                                reminderParam + ", KF_Purchase_Date) end end   As  Nextdownload ,kf_veh_reg_no ,kf_veh_id_no,convert(datetime,null) as KF_LASTDOWNLOAD_DATE,convert(datetime,null) as KF_FIRST_ACTIVITYDATE, convert(datetime,null) as KF_LAST_ACTIVITYDATE,convert(nvarchar,veh.kf_veh_code) as veh_code,(select kf_site_name from kt_sites where kf_site_code= " + strSiteCode +" ) as kf_site_name ";
                    strQuery = strQuery +
                         " From kt_vehicle veh WHERE " +
                         "veh.kf_veh_code in(" + vehCode + ") AND Exists (Select * From kt_vehicle_equipment where kf_veh_code = veh.kf_veh_code and (KF_START_DATE <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) or kf_start_date is null ) And (KF_END_DATE >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) OR KF_END_DATE IS NULL)) " +
                         "And (Not Exists (Select * From kt_vufile_detail Where kf_veh_reg_no = veh.kf_veh_reg_no) or (exists( select * from kt_download_files a,kt_vufile_detail b where a.kf_download_id = b.kf_download_id and kf_veh_reg_no = veh.kf_veh_reg_no and a.kf_archive_status='deleted') and not exists(select * from kt_vufile_detail AF, kt_vehicle ,kt_download_files AD Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID";
                        strQuery = strQuery + " and kf_veh_code = veh.kf_veh_code and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1 where AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files ad where ad.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate'))))))";
                }
                // The ORDER BY applies to the whole UNION result, so due dates from both halves
                // are sorted together, earliest first; in SQL Server, rows with a null
                // Nextdownload sort ahead of them.
                if (strRegNo.Equals(ResourceHandler.GetValue("VehicleRegistrationDisplay." + "Registration Mark,Order by Registration Mark", Globals.GetInstance().Culture)))
                {
                    strQuery = strQuery + " order by Nextdownload,veh.kf_veh_reg_no";
                }
                else if (strRegNo.Equals(ResourceHandler.GetValue("VehicleRegistrationDisplay." + "Vehicle Code, Registration Number Order By Code", Globals.GetInstance().Culture)))
                {
                    strQuery = strQuery + " order by Nextdownload,veh.kf_veh_id_no,veh.kf_veh_reg_no";
                }

                Logger.GetInstance().Log("Query = " + strQuery, "GetAVehicleUnitDownloadReminder", "DBReports");
                
                SqlDataAdapter dbAdapter = new SqlDataAdapter(strQuery, conn);
                dbAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // The vehicle placeholders and @ReminderPeriod are both added before Fill. The
                // period is sent as a string and SQL Server converts it to a number inside
                // dateadd, so non-numeric text makes Fill fail and the method return -1.
                AddVehicleParameters(dbAdapter.SelectCommand, strVehicleName);
                dbAdapter.SelectCommand.Parameters.AddWithValue(reminderParam, (object)month ?? DBNull.Value);
                dbAdapter.Fill(ds, "KT_VUFILE_DETAIL");
            }
            catch (Exception sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetAVehicleUnitDownloadReminder", "DBReports");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Fills "KT_APP_PARAM_SETTINGS" with the security report types and "KT_ROLE_PRIVS" with
        /// the sub-features the current role can access. It then removes each report type whose
        /// name matches no accessible sub-feature. Report types come from the company database and
        /// privileges from the admin database. Returns 0, the SqlException number, or 1311 for
        /// other errors.
        /// </summary>
        public int GetCSecurityReportType(ref DataSet dataSet)
        {
            try
            {
                // Load the report types from the application parameters.
                string strQuery = null;
                SqlConnection compDBCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                strQuery = "SELECT a.KF_PARAM_NAME, a.KF_PARAM_VALUE from KT_APP_PARAM_SETTINGS a,KT_APP_PARAM b where b.KF_PARAM_CAT='" + "SecurityRepType" + "' AND b.KF_PARAM_CODE=a.KF_PARAM_CODE  ";
                SqlDataAdapter dbAdapter = new SqlDataAdapter(strQuery, compDBCon);
                dbAdapter.Fill(dataSet, "KT_APP_PARAM_SETTINGS");
                // Role privileges are read from the admin database, so the second query uses a
                // separate connection.
                compDBCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                strQuery = "select a.KF_SUBFEATURE_NAME from KT_MODULE_SUBFEATURES a, KT_ROLE_PRIVS b where" +
                    " a.KF_MODULE_ID=b.KF_MODULE_ID and a.KF_FEATURE_CODE=b.KF_FEATURE_CODE and " +
                    "a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE and KF_ACCESSIBLE = 'T' and " +
                    "b.KF_ROLE_CODE = @RoleCode";

                dbAdapter = new SqlDataAdapter(strQuery, compDBCon);
                // RoleCode comes from the global state. A null role is sent as DBNull, which under
                // SQL Server's default NULL comparison matches no row, and every report type is
                // then removed.
                dbAdapter.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)Globals.GetInstance().RoleCode ?? DBNull.Value);
                dbAdapter.Fill(dataSet, "KT_ROLE_PRIVS");

                // Keep only the report types the user's role has access to.
                // Getting the Number Of Rows Retreived From the two tables

                int noOfRowInAppParm = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;
                int noOfRowUspRolePrv = dataSet.Tables["KT_ROLE_PRIVS"].Rows.Count;

                // String variables that temporarily store the values of the two tables for comparing
                string strUspRolePrv = null;
                string strUspAppParm = null;

                // Integer variable that acts as a flag if report type has access privilege
                int checkFlag = 0;

                // Compare every row in the app parameter table with every row in the role privileges table and if no row matches
                // then delete that row from the dataSet

                for (int searchAppParm = 0; searchAppParm < noOfRowInAppParm; searchAppParm++)
                {
                    // to retrieve the column value of  column 0 (i.e name of report in app parameter)
                    strUspAppParm = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows[searchAppParm][0].ToString();
                    
                    // Initialising the Flag to indicate no matches exist yet
                    checkFlag = 0;
                    // Removal example: with rows A, B and C where only A and C are accessible, B
                    // at index 1 is removed and C moves to index 1. The index is then stepped back
                    // to 0, so the loop's increment revisits index 1 and checks C.
                    for (int searchUspRolePrv = 0; searchUspRolePrv < noOfRowUspRolePrv; searchUspRolePrv++)
                    {
                        // to retrieve the column value of column 0 (i.e name of the accessible sub feature)
                        strUspRolePrv = dataSet.Tables["KT_ROLE_PRIVS"].Rows[searchUspRolePrv][0].ToString();

                        // String.Equals here is ordinal and case-sensitive, so "Summary" and
                        // "summary" do not match.
                        if (strUspAppParm.Equals(strUspRolePrv))
                        {
                            checkFlag = 1;
                            // The first match is enough, since one accessible sub-feature keeps
                            // the report type.
                            break;
                        }
                    }
                    // if the report name does not match with any of the accessible sub features then check flag = 0
                    //which means that particualr report type does not need to be selected.

                    if (checkFlag == 0)
                    {
                        // Delete that report type row
                        dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.RemoveAt(searchAppParm);
                        // getting updated value of number of rows
                        noOfRowInAppParm = dataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;

                        //decrementing the Rows to read the next report names in the app parameter table.
                        searchAppParm--;
                    }

                }
            }
            catch (SqlException sqlEx)
            {
                // The SQL error number is returned as the result, so any nonzero value means
                // failure; rows already filled stay in the DataSet.
                return sqlEx.Number;
            }
            catch (Exception)
            {
                // Any other exception is reduced to 1311, and its details are dropped.
                return 1311;
            }

            return 0;
        }

        /// <summary>
        /// Opens a reader over a site's vehicles whose activity starts within the date range, one
        /// row per vehicle with its latest activity start in that range. The reader comes back
        /// through dataReader still open, so the caller must read and close it; until then the
        /// connection cannot run other commands unless it allows multiple active result sets.
        /// Returns 0, the SqlException number, or 1311.
        /// </summary>
        public int GetVehicleListDateWise(string strStartDate, string strEndDate, string strSiteID, ref SqlDataReader dataReader)
        {
            try
            {
                SqlConnection dbSQLConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The activity start is cut to its day by converting it to a ten-character
                // month/day/year string and back, so BETWEEN compares whole days and includes the
                // end day. For example, an activity at 15:30 on the end day becomes that day's
                // midnight, which equals the upper bound. HAVING then keeps, for each vehicle
                // code, only the start time equal to its latest one in the range.
                string strQuery = "SELECT KF_VEH_REG_NO ,KF_ACT_ST_DT FROM V_DVAP1 a WHERE convert(datetime,convert(char(10),convert(datetime,KF_ACT_ST_DT ),101),101) between convert(datetime,'" + 
                    DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "',101) AND KF_SITE_CODE= " + "@SiteID" +
                    "" + "  GROUP BY KF_VEH_REG_NO,KF_ACT_ST_DT,KF_VEH_CODE HAVING KF_ACT_ST_DT=(SELECT max(KF_ACT_ST_DT) FROM V_DVAP1 b WHERE a.KF_VEH_CODE=b.KF_VEH_CODE and convert(datetime,convert(char(10),convert(datetime,KF_ACT_ST_DT ),101),101) between convert(datetime,'" +
                    DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "',101))";
                SqlCommand dbSQLCommand = dbSQLConnection.CreateCommand();
                dbSQLCommand.CommandText = strQuery;
                // @SiteID is the only bound value; the dates are placed in the text.
                dbSQLCommand.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
                dbSQLCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // ExecuteReader needs an open connection, so this relies on GetConnection
                // returning one. If the call fails, dataReader keeps whatever value the caller
                // passed in.
                dataReader = dbSQLCommand.ExecuteReader();

            }
            catch (SqlException sqle)
            {
                return sqle.Number;
            }
            catch (Exception)
            {
                return 1311;
            }
            return 0;
        }

        /// <summary>
        /// Fills "KT_DRIVER" with the drivers of one site who were employed at some time during the
        /// range. They must be hired on or before the end day or have no hiring date, and leave on
        /// or after the start day or have no leaving date. Both dates are cut to whole days before
        /// comparing. Returns 0, the SqlException number, or 1311.
        /// </summary>
        public int GetDriverListCSV(string strStartDate, string strEndDate, string strSiteCode, ref DataSet dataSet)
        {
            try
            {
                SqlConnection dbSQLConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                
                // The join to KT_SITES drops drivers whose site code has no row there. A driver
                // who left on the start day itself is still included, as is one hired on the end
                // day.
                string strQuery = "SELECT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_STREET,a.KF_POST_CODE,a.KF_CITY,a.KF_PHONE_NO,a.KF_HIRING_DT, a.KF_LEAVING_DT from KT_DRIVER a, KT_SITES b where " +
                    "a.KF_SITE_CODE=b.KF_SITE_CODE AND a.KF_SITE_CODE=" + "@SiteCode" + "" +
                    " AND (KF_HIRING_DT IS NULL OR convert(datetime,convert(char(10),KF_HIRING_DT,101),101)<= convert(datetime,'" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "',101))" +
                    " AND (KF_LEAVING_DT IS NULL OR (convert(datetime,convert(char(10),KF_LEAVING_DT,101),101) >= convert(datetime,'" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "',101)))";

                // The DriverReferenceName setting chooses ordering by driver id or by surname and
                // forename; other values leave the order to the server.
                string strRegNo = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                if (strRegNo.Equals("Driver Code,Surname forename Order by reference"))
                { strQuery = strQuery + " order by a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM"; }
                else if (strRegNo.Equals("Name,Driver Code  Order By Surname, Forname"))
                { strQuery = strQuery + " order by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO"; }

                SqlCommand dbSQLCommand = dbSQLConnection.CreateCommand();
                SqlDataAdapter dbAdapter = new SqlDataAdapter(strQuery, dbSQLConnection);
                dbAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // A null site code is sent as DBNull, which matches no driver under the default
                // NULL comparison.
                dbAdapter.SelectCommand.Parameters.AddWithValue("@SiteCode", (object)strSiteCode ?? DBNull.Value);
                dbAdapter.Fill(dataSet, "KT_DRIVER");
            }
            catch (SqlException sqle)
            {
                // Same error contract as the other report methods here: the SQL error number, or
                // 1311 for anything else.
                return sqle.Number;
            }
            catch (Exception)
            {
                return 1311;
            }

            return 0;
        }
        
    }
}
