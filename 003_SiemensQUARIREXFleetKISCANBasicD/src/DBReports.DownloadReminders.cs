/*
 * Builds and runs two report queries that list, for the current calendar month, when each driver
 * and each vehicle is next due for a download. Each method works out the month's first and last
 * day and builds a subquery of the codes active in that month. For users whose category is not
 * "CMG", that subquery also keeps only sites linked to @OperCode. Rows from the latest
 * successfully archived download are unioned with rows for codes that have no usable download, and
 * Nextdownload adds a configured interval to a base date. A display setting picks the sort order,
 * and the query is logged and filled into the caller's DataTable, returning 0 on success or -1
 * after logging an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        #region "Download Reminder "  

        /// <summary>
        /// Fills the caller's table with one row per qualifying driver and returns 0, or logs the
        /// exception message and returns -1. Rows are added through SqlDataAdapter.Fill and the
        /// table is not cleared here, so the caller passes an empty table if it wants only this
        /// result.
        /// </summary>
        public int GetADrvDownloadReminder(ref DataTable dt)
        {
            try
            {
                DateTime currentMonthStartDate;
                DateTime currentMonthEndDate;
                // The month bounds are midnight on day 1 and midnight on the last day, from
                // DaysInMonth; in a 30-day month the end is day 30. Every comparison formats them
                // as MM/dd/yyyy and converts with style 101, so only the date part takes part.
                currentMonthStartDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
                currentMonthEndDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month));
                // The adapter opens this connection for Fill if it is closed and closes it again
                // afterwards, so no explicit Open is needed here.
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSql = null, strDrvRefvalue, strSiteDisplay, strDrvCodeFilter, strDCADownloadTime;
                // The localized reference-name text is compared at the end against two resource
                // values to choose the ORDER BY columns.
                strDrvRefvalue = ResourceHandler.GetValue("DriverReferenceName." + Globals.GetInstance().Settings["DriverReferenceName"].ToString(), Globals.GetInstance().Culture);
                strSiteDisplay = System.Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
                // A driver counts as active in the month if hired on or before the month end and
                // leaving on or after the month start or with no leaving date. A driver who left
                // on the 3rd of this month is still listed. A null hiring date fails the first
                // test, so such drivers are dropped.
                if (Globals.UserCategory == "CMG")
                    strDrvCodeFilter = " SELECT KF_DRV_CODE FROM KT_DRIVER where convert(datetime,KF_HIRING_DT,101) <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101) and (convert(datetime,KF_LEAVING_DT,101) >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) or convert(datetime,KF_LEAVING_DT,101) is null)";
                else
                    strDrvCodeFilter = " SELECT  a.KF_DRV_CODE FROM KT_DRIVER a,KT_USER_SITES b where a.KF_SITE_CODE = b.KF_SITE_CODE and KF_OPER_CODE = @OperCode and convert(datetime,KF_HIRING_DT,101) <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101) and (convert(datetime,KF_LEAVING_DT,101) >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) or convert(datetime,KF_LEAVING_DT,101) IS NULL)";

                // The setting's text is placed directly inside dateadd(day, ...), so it must be
                // numeric text. A DBNull setting becomes "0", which makes Nextdownload equal its
                // base date.
                strDCADownloadTime = Globals.GetInstance().Settings["DCADowlloadReminder"].ToString();
                if (strDCADownloadTime == System.DBNull.Value.ToString())
                    strDCADownloadTime = "0";


                // First half of the union: drivers with a download. Nextdownload is the last
                // download date plus N days; with N = 28, a last download on the 1st gives the
                // 29th. The CASE has no ELSE, so a null last download date yields a null
                // Nextdownload.
                strSql = "(Select Case When KF_LASTDOWNLOAD_DATE is NOT NULL Then dateadd(day,(" + strDCADownloadTime + "), KF_LASTDOWNLOAD_DATE) ";
                strSql += "End  As  Nextdownload,site.kf_site_name, drv.KF_SUR_NM , drv.KF_FOR_NM , KF_DRV_ID_NO as drv_code,cast(KF_DRIVERCARD_NO as varchar) as sDriverCardNumber, KF_LASTDOWNLOAD_DATE,KF_FIRSTACTIVITYDATE, KF_LAST_ACTIVITYDATE,convert(nvarchar,drv.kf_drv_code) as drv_id,drv.KF_SUR_NM +','+ drv.KF_FOR_NM as DrvName From kt_sites site,KT_DCFILE_DETAIL AF, KT_DRIVER drv,kt_download_files AD Where ";
                // Keeps only the driver's row whose last download date is the latest among format
                // 'B' files for that driver. The IN filter applies the month's active-driver
                // rules.
                strSql += "site.kf_site_code=drv.kf_site_code and AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and  AF.kf_drv_code = drv.kf_drv_code And drv.kf_drv_code in(" + strDrvCodeFilter + ") And KF_LASTDOWNLOAD_DATE = (Select Max(KF_LASTDOWNLOAD_DATE) From KT_DCFILE_DETAIL AF1 , kt_download_files AD1 where AD1.KF_DOWNLOAD_ID=AF1.KF_DOWNLOAD_ID and AF1.kf_drv_code = AF.kf_drv_code and AD1.KF_FILE_FORMAT='B') ";
                // Among rows with that latest date, keeps the highest download id whose archive
                // status is 'success' or 'duplicate'. The GROUP BY collapses repeats produced by
                // the joins, and the trailing "union" joins the second half.
                strSql += " and af.kf_download_id=(select max(af2.kf_download_id) from KT_DCFILE_DETAIL AF2,kt_driver_card DC,kt_download_files ad where af2.kf_drv_code = AF.kf_drv_code and af2.KF_DRV_CODE = dc.KF_DRV_CODE and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and ad.kf_download_id = af2.kf_download_id and ad.kf_file_format='B'and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate')) Group By drv.kf_drv_code, KF_DRV_ID_NO, site.kf_site_name, drv.kf_for_nm, drv.kf_sur_nm,cast(KF_DRIVERCARD_NO as varchar), KF_LASTDOWNLOAD_DATE, KF_HIRING_DT, KF_LEAVING_DT,KF_FIRSTACTIVITYDATE, KF_LAST_ACTIVITYDATE ) union ";
                // Second half: drivers without a usable download. The base date uses
                // dbo.GetStartDate for this driver and month and the hiring date. When both are
                // present the later one is used, otherwise whichever is present, and null when
                // both are null.
                strSql = strSql + "(SELECT case when dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) is not null and KF_HIRING_DT is not null then";
                // With N = 28, a GetStartDate of the 5th and hiring on the 1st gives the 5th plus
                // 28 days. The card number is the TOP 1 card whose start is the latest on or
                // before the month end, or null, and which has not expired before the month start.
                // The null datetime columns stand in for download and activity dates that this
                // half has no source for.
                strSql = strSql + " case when dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) > KF_HIRING_DT then dateadd(day,(" + strDCADownloadTime + "), dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) ,convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101))) else dateadd(day,(" + strDCADownloadTime + "), KF_HIRING_DT) end else case when dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) is not null then dateadd(day,(" + strDCADownloadTime + "), dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101))) else dateadd(day,(" + strDCADownloadTime + "), KF_HIRING_DT) end end   As  Nextdownload,site.kf_site_name, kf_sur_nm , kf_for_nm ,kf_drv_id_no as drv_code,(Select TOP 1 KF_DRIVERCARD_NO From kt_driver_card where kf_drv_code = drv.kf_drv_code and (KF_START_DATE = (select max(KF_START_DATE) from KT_DRIVER_CARD where kf_drv_code = drv.kf_drv_code and KF_START_DATE <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) OR KF_START_DATE is null) And (KF_EXPIRY_DATE >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) OR KF_EXPIRY_DATE IS NULL)) as sDriverCardNumber,convert(datetime,null) as KF_LASTDOWNLOAD_DATE,convert(datetime,null) as KF_FIRSTACTIVITYDATE, convert(datetime,null) as KF_LAST_ACTIVITYDATE,convert(nvarchar,drv.kf_drv_code) as drv_id,kf_sur_nm + ',' + kf_for_nm as DrvName From kt_sites site,kt_driver drv WHERE site.kf_site_code=drv.kf_site_code and drv.kf_drv_code in(" + strDrvCodeFilter + ")";
                // A driver qualifies here only with a card valid at some point in the month. The
                // driver must also have either no card file detail at all, or a download marked
                // deleted and none archived as success or duplicate. Nextdownload is computed
                // separately in each half, so both halves must keep the same column count, order
                // and types. The null datetime casts keep the types aligned, and UNION drops exact
                // duplicate rows.
                strSql = strSql + " AND Exists (Select * From kt_driver_card where kf_drv_code = drv.kf_drv_code and (KF_START_DATE <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101) or kf_start_date is null) And (KF_EXPIRY_DATE >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) OR KF_EXPIRY_DATE IS NULL)) And (Not Exists (Select * From kt_dcfile_detail Where kf_drv_code = drv.kf_drv_code) or  (exists( select * from kt_download_files a,kt_dcfile_detail b where a.kf_download_id = b.kf_download_id and kf_drv_code = drv.kf_drv_code and a.kf_archive_status='deleted')and not exists(select * from kt_dcfile_detail AF, kt_driver ,kt_download_files AD Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and kt_driver.kf_drv_code = drv.kf_drv_code and AF.kf_drv_code = drv.kf_drv_code and af.kf_download_id=(select max(af2.kf_download_id) from KT_dcFILE_DETAIL AF2,kt_download_files ad where ad.kf_download_id = af2.kf_download_id and af2.KF_drv_code = AF.KF_drv_code and (ad.kf_archive_status='success' OR ad.kf_archive_status='duplicate'))))))";


                // The ORDER BY is chosen only when the reference text matches one of these two
                // resource values. If neither matches, no ORDER BY is appended and the row order
                // is whatever SQL Server returns. Ascending order on Nextdownload puts null values
                // first in SQL Server.
                if (strDrvRefvalue.Equals(ResourceHandler.GetValue("DriverReferenceName.Driver Code,Surname forename Order by reference", Globals.GetInstance().Culture)))
                {
                    strSql += " order by Nextdownload,drv_code,drv.kf_sur_nm,drv.kf_for_nm";
                }
                else if (strDrvRefvalue.Equals(ResourceHandler.GetValue("DriverReferenceName.Name,Driver Code  Order By Surname, Forname", Globals.GetInstance().Culture)))
                {
                    strSql += " order by Nextdownload,drv.kf_sur_nm,drv.kf_for_nm,drv_code";
                }
                // The full SQL text, with the month dates and interval inlined, is logged before
                // execution. A failing query can therefore be read back from the log.
                Logger.GetInstance().Log("Query = " + strSql, "GetADrvDownloadReminder", "DBReports");
                SqlDataAdapter da = new SqlDataAdapter(strSql, sqlCon);
                // @OperCode appears only in the non-CMG filter text, so the parameter is added
                // only then; without it the query would fail with an undeclared variable. A null
                // OperCode is sent as DBNull, and the equality test then matches no sites, so no
                // rows come back.
                if (Globals.UserCategory != "CMG")
                    da.SelectCommand.Parameters.AddWithValue("@OperCode", (object)Globals.OperCode ?? DBNull.Value);
                // The timeout comes from global settings, so large tables may need that value
                // raised rather than code changes here.
                da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                da.Fill(dt);
                return 0;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the SQL or stack trace, and the -1
                // return is the caller's only failure signal.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetADrvDownloadReminder", "DBReports");
                return -1;
            }
        }
        /// <summary>
        /// Same structure as the driver method, applied to vehicles. Download detail rows are
        /// matched on the registration number rather than on the vehicle code, and a setting
        /// chooses whether the interval counts months or days.
        /// </summary>
        public int GetAVehicleUnitDownloadReminder(ref DataTable dt)
        {

            try
            {
                DateTime currentMonthStartDate;
                DateTime currentMonthEndDate;
                currentMonthStartDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
                currentMonthEndDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month));
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSql = null, strRegDisplay, strVehCodeFilter, VUDownloadTime, VUDownloadMonthsDays;
                // The text comes from CrystalGetValue, while the ordering tests at the end compare
                // against GetValue results. An ORDER BY is therefore appended only when the two
                // produce equal text.
                strRegDisplay = ResourceHandler.CrystalGetValue("VehicleRegistrationDisplay." + Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString(), Globals.GetInstance().Culture);
                
                // Unlike the driver filter, a missing purchase date is accepted. A vehicle counts
                // as active if purchased on or before the month end, or with no purchase date, and
                // not disposed before the month start.
                if (Globals.UserCategory == "CMG")
                    strVehCodeFilter = " SELECT KF_VEH_CODE FROM KT_VEHICLE where (convert(datetime,KF_PURCHASE_DATE,101) <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)or convert(datetime,KF_PURCHASE_DATE,101) is null) and (convert(datetime,KF_DISPOSAL_DATE,101) >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) or convert(datetime,KF_DISPOSAL_DATE,101) is null)";
                else
                    strVehCodeFilter = " SELECT  a.KF_VEH_CODE FROM KT_VEHICLE a,KT_USER_SITES b where a.KF_SITE_CODE = b.KF_SITE_CODE and b.KF_OPER_CODE = @OperCode and (convert(datetime,KF_PURCHASE_DATE,101) <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)or  convert(datetime,KF_PURCHASE_DATE,101) is null) and (convert(datetime,KF_DISPOSAL_DATE,101) >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) or convert(datetime,KF_DISPOSAL_DATE,101) is null)";

                // As for drivers, a DBNull setting becomes "0". The text is inserted directly into
                // dateadd, so it must be numeric.
                VUDownloadTime = Globals.GetInstance().Settings["VUDOwnloadReminder"].ToString();
                if (VUDownloadTime == System.DBNull.Value.ToString())
                    VUDownloadTime = "0";
                VUDownloadMonthsDays = Globals.GetInstance().Settings["VUDownloadReminderMonthsDays"].ToString();
                // "M" makes the interval count months; any other value counts days. With N = 3 and
                // a last download on the 10th, months give the 10th three months later while days
                // give the 13th. The two branches differ only in the dateadd unit, so any other
                // change must be made in both.
                if (VUDownloadMonthsDays == "M")
                {
                    // First half: vehicles whose downloads exist. Unlike drivers, the latest
                    // last-download date is taken over all vufile rows for the registration
                    // number, with no file format filter.
                    strSql = "Select Case When kf_lastdownload_date is NOT NULL Then dateadd(month," + VUDownloadTime + ", kf_lastdownload_date) end As  Nextdownload, veh.kf_veh_reg_no,veh.kf_veh_id_no,site.kf_site_name, kf_lastdownload_date,kf_First_ActivityDate, kf_Last_ActivityDate, veh.kf_veh_code as veh_code From kt_sites site,kt_vufile_detail AF, kt_vehicle veh,kt_download_files AD Where site.kf_site_code=veh.kf_site_code and AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and veh.kf_veh_code in (" + strVehCodeFilter + ")";
                    // The download id must be the highest one at that latest date with archive
                    // status 'success' or 'duplicate'. Otherwise the vehicle drops out of this
                    // half.
                    strSql += " and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1 where AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files ad where  ad.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate')) ";
                    strSql += " Group By  veh.kf_veh_reg_no, kf_lastdownload_date,kf_veh_code,kf_First_ActivityDate, kf_Last_ActivityDate, kf_purchase_date, KF_DISPOSAL_DATE,veh.kf_veh_id_no,site.kf_site_name ";
                    // Second half: the base date is the later of dbo.GetVUStartDate for this
                    // vehicle and month and the purchase date when both exist. Otherwise it is
                    // whichever exists, and it is null when both are null.
                    strSql = strSql + " union (select case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) is not null and KF_Purchase_Date is not null then case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) > KF_Purchase_Date then dateadd(month," + VUDownloadTime + ", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)))else dateadd(month," + VUDownloadTime + ", KF_Purchase_Date) end ";
                    strSql = strSql + " else case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) is not null then ";
                    strSql = strSql + " dateadd(month," + VUDownloadTime + ", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101))) else dateadd(month," + VUDownloadTime + ", KF_Purchase_Date) end end   As  Nextdownload ,kf_veh_reg_no ,kf_veh_id_no,site.kf_site_name , convert(datetime,null) as KF_LASTDOWNLOAD_DATE,convert(datetime,null) as KF_FIRST_ACTIVITYDATE, convert(datetime,null) as KF_LAST_ACTIVITYDATE,convert(nvarchar,veh.kf_veh_code) as veh_code ";
                    // A vehicle qualifies here only with an equipment record of type code 2
                    // overlapping the month. It must also have either no vufile rows for its
                    // registration number, or a 'deleted' download and no latest download with a
                    // 'success' or 'duplicate' status.
                    strSql = strSql + " From kt_vehicle veh,kt_sites site WHERE site.kf_site_code=veh.kf_site_code and veh.kf_veh_code in(" + strVehCodeFilter + ") AND Exists (Select * From kt_vehicle_equipment where kf_veh_code = veh.kf_veh_code and (KF_START_DATE <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101) or kf_start_date is null ) And (KF_END_DATE >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) OR KF_END_DATE IS NULL)AND KF_EQUIP_TYPE_CODE = 2) And (Not Exists (Select * From kt_vufile_detail Where kf_veh_reg_no = veh.kf_veh_reg_no) or (exists( select * from kt_download_files a,kt_vufile_detail b where a.kf_download_id = b.kf_download_id and kf_veh_reg_no = veh.kf_veh_reg_no and a.kf_archive_status='deleted') and not exists(select * from kt_vufile_detail AF, kt_vehicle ,kt_download_files AD Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID";
                    strSql += " and kf_veh_code = veh.kf_veh_code and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1 where AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files ad where ad.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate'))))))";
                }
                else
                {
                    // Day-based variant: identical to the month branch apart from dateadd(day,
                    // ...).
                    strSql = "Select Case When kf_lastdownload_date is NOT NULL Then dateadd(day," + VUDownloadTime + ", kf_lastdownload_date) end As  Nextdownload, veh.kf_veh_reg_no,veh.kf_veh_id_no,site.kf_site_name, kf_lastdownload_date,kf_First_ActivityDate, kf_Last_ActivityDate, veh.kf_veh_code as veh_code From kt_sites site,kt_vufile_detail AF, kt_vehicle veh,kt_download_files AD Where site.kf_site_code=veh.kf_site_code and AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and veh.kf_veh_code in (" + strVehCodeFilter + ")";
                    strSql += " and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1 where AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files ad where  ad.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate')) ";
                    strSql += " Group By  veh.kf_veh_reg_no, kf_lastdownload_date,kf_veh_code,kf_First_ActivityDate, kf_Last_ActivityDate, kf_purchase_date, KF_DISPOSAL_DATE,veh.kf_veh_id_no,site.kf_site_name ";
                    // Same base-date rule as the month branch: the later of GetVUStartDate and the
                    // purchase date, here plus N days.
                    strSql = strSql + " union (select case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) is not null and KF_Purchase_Date is not null then case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) > KF_Purchase_Date then dateadd(day," + VUDownloadTime + ", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)))else dateadd(day," + VUDownloadTime + ", KF_Purchase_Date) end ";
                    strSql = strSql + " else case when dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101)) is not null then ";
                    strSql = strSql + " dateadd(day," + VUDownloadTime + ", dbo.GetVUStartDate(veh.kf_veh_code,convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101))) else dateadd(day," + VUDownloadTime + ", KF_Purchase_Date) end end   As  Nextdownload ,kf_veh_reg_no ,kf_veh_id_no,site.kf_site_name , convert(datetime,null) as KF_LASTDOWNLOAD_DATE,convert(datetime,null) as KF_FIRST_ACTIVITYDATE, convert(datetime,null) as KF_LAST_ACTIVITYDATE,convert(nvarchar,veh.kf_veh_code) as veh_code ";
                    // Same qualification rules as the month branch: an overlapping type-2
                    // equipment record and no usable successful download.
                    strSql = strSql + " From kt_vehicle veh,kt_sites site WHERE site.kf_site_code=veh.kf_site_code and veh.kf_veh_code in(" + strVehCodeFilter + ") AND Exists (Select * From kt_vehicle_equipment where kf_veh_code = veh.kf_veh_code and (KF_START_DATE <= convert(datetime,'" + currentMonthEndDate.Date.ToString("MM/dd/yyyy") + "',101) or kf_start_date is null ) And (KF_END_DATE >= convert(datetime,'" + currentMonthStartDate.Date.ToString("MM/dd/yyyy") + "',101) OR KF_END_DATE IS NULL)AND KF_EQUIP_TYPE_CODE = 2) And (Not Exists (Select * From kt_vufile_detail Where kf_veh_reg_no = veh.kf_veh_reg_no) or (exists( select * from kt_download_files a,kt_vufile_detail b where a.kf_download_id = b.kf_download_id and kf_veh_reg_no = veh.kf_veh_reg_no and a.kf_archive_status='deleted') and not exists(select * from kt_vufile_detail AF, kt_vehicle ,kt_download_files AD Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID";
                    strSql += " and kf_veh_code = veh.kf_veh_code and AF.KF_VEH_REG_NO = veh.KF_VEH_REG_NO And kf_lastdownload_date = (Select Max(kf_lastdownload_date) From kt_vufile_detail AF1 where AF1.KF_VEH_REG_NO = AF.KF_VEH_REG_NO) and af.kf_download_id=(select max(af2.kf_download_id) from KT_vuFILE_DETAIL AF2, kt_download_files ad where ad.kf_download_id = af2.kf_download_id and af2.kf_veh_reg_no = AF.kf_veh_reg_no and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate'))))))";
                }

                // The sort order is picked from the registration display text. When neither value
                // matches, no ORDER BY is added.
                if (strRegDisplay.Equals(ResourceHandler.GetValue("VehicleRegistrationDisplay.Registration Mark,Order by Registration Mark", Globals.GetInstance().Culture)))
                {
                    strSql += " order by Nextdownload,veh.kf_veh_reg_no";
                }
                else if (strRegDisplay.Equals(ResourceHandler.GetValue("VehicleRegistrationDisplay.Vehicle Code, Registration Number Order By Code", Globals.GetInstance().Culture)))
                {
                    strSql += " order by Nextdownload,veh.kf_veh_id_no,veh.kf_veh_reg_no";
                }
                Logger.GetInstance().Log("Query = " + strSql, "GetAVehicleUnitDownloadReminder", "DBReports");
                SqlDataAdapter da = new SqlDataAdapter(strSql, sqlCon);
                // As for drivers, the parameter is needed only because the non-CMG vehicle filter
                // references @OperCode in both halves.
                if (Globals.UserCategory != "CMG")
                    da.SelectCommand.Parameters.AddWithValue("@OperCode", (object)Globals.OperCode ?? DBNull.Value);
                da.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // The rows go into the caller's table, and 0 is returned only after Fill completes
                // without throwing.
                da.Fill(dt);
                return 0;
            }
            catch (Exception ex)
            {
                // Any failure, from a missing setting to a SQL error, ends here and returns -1
                // after the message is logged.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetAVehicleUnitDownloadReminder", "DBReports");
                return -1;
            }
        }
        #endregion
    }
}
