/*
 * Builds and runs SQL Server report queries that fill caller-supplied DataSets for three reports:
 * a vehicle status protocol, a per-second vehicle speed log, and a driver card download reminder.
 * Each method builds its SQL from the supplied dates, vehicle or driver lists and display
 * settings, reads through the shared connection object, and fills named tables. Returns are 0 on
 * success and -1 after any exception, which is logged rather than rethrown. In that case the
 * caller's DataSet may hold partial results. The speed method runs two queries and merges their
 * results: the wide query's rows are reshaped into the second query's table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        #region Reports

        #region Vehicle Status protocol
        /// <summary>
        /// Fills the KT_STATUS_PROTOCOL table with status periods for the listed registrations
        /// whose start date falls between startDate and endDate. Periods must also end on or before
        /// endDate, or have no end yet. strRptType is not read. Durations and fuel-consumption
        /// statuses are then rewritten in memory.
        /// </summary>
        public int GetVehStatusProtocol(string startDate, string endDate, string strRptType, string[] strVehRegNo, ref DataSet dsVehStatusProtocol)
        {
            try
            {
                string strSQLString = null;
                string regNoList = null;
                // Joins the registrations into a quoted N'..' list with embedded quotes doubled,
                // so ["A'B","C"] becomes N'A''B',N'C'. An empty array leaves the list null, and
                // the query then fails and returns -1.
                for (int i = 0; i < strVehRegNo.Length; i++)
                {
                    regNoList += "N'" + strVehRegNo[i].Replace("'", "''") + "'";
                    if (i != strVehRegNo.Length - 1)
                    {
                        regNoList += ",";
                    }
                }

                // The VehicleRegistrationDisplay setting only decides the sort order. A value
                // other than the two known texts leaves the query unsorted.
                string strVehRepDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // Dates are truncated to day with style 101 (MM/dd/yyyy), so only the calendar day
                // is compared. startDate and endDate must parse with DateTime.Parse, or the method
                // returns -1. The SQL Duration adds 1440 minutes across midnight, so a start of
                // 1380 and an end of 60 on the next day give 120.
                strSQLString = "select b.KF_VEH_ID_NO, b.KF_VEH_REG_NO,a.KF_START_DATETIME, a.KF_START_TM, a.KF_END_DATETIME, a.KF_END_TM, (case when(convert(varchar,a.KF_START_DATETIME,101) = convert(varchar,a.KF_END_DATETIME,101)) then(a.KF_END_TM-a.KF_START_TM) else((1440 - a.KF_START_TM) + a.KF_END_TM) end) Duration, a.KF_STATUS  from KT_STATUS_PROTOCOL a,kt_vehicle b " +
                "where a.KF_VEH_CODE = b.KF_VEH_CODE " +
                "and convert(datetime,convert(char(10),a.KF_START_DATETIME ,101),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)  " +
                "and  convert(datetime,convert(char(10),a.KF_START_DATETIME ,101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) " +
                "and (convert(datetime,convert(char(10),a.KF_END_DATETIME ,101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)" +
                "or convert(datetime,convert(char(10),a.KF_END_DATETIME ,101),101) is null) " +
                "and b.KF_VEH_REG_NO IN (" + regNoList + ") " +
                "group by  b.KF_VEH_REG_NO,  b.KF_VEH_ID_NO,a.KF_START_DATETIME,a.KF_END_DATETIME,a.KF_STATUS, a.KF_START_TM, a.KF_END_TM ,b.KF_VEH_CODE";

                if (strVehRepDisplay.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strSQLString += " order by b.KF_VEH_REG_NO,b.KF_VEH_CODE";
                }
                else if (strVehRepDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strSQLString += " order by b.KF_VEH_CODE,b.KF_VEH_REG_NO";
                }

                SqlDataAdapter cmd = new SqlDataAdapter(strSQLString, conn);
                // Turned off before Fill so rows can be loaded even if the caller's DataSet
                // already defines constraints on this table.
                dsVehStatusProtocol.EnforceConstraints = false;
                cmd.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                cmd.Fill(dsVehStatusProtocol, "KT_STATUS_PROTOCOL");
                string fuelConsumptionStatus = ResourceHandler.GetValue("DSP.5-Fuel Consumption", Globals.GetInstance().Culture);
                string fuelConsumption = ResourceHandler.GetValue("DSP.2-Fuel Consumption", Globals.GetInstance().Culture);
                //Calculating duration
                for (int r = 0; r < dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows.Count; r++)
                {
                    // For closed periods, the SQL Duration is replaced by the exact minute
                    // difference of the full datetimes. For example, a start at 10:00 and an end
                    // at 11:30 one day later gives 1530. Open periods keep the value the query
                    // returned.
                    if (dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_END_DATETIME"] != System.DBNull.Value)
                    {
                        TimeSpan difference = Convert.ToDateTime(dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_END_DATETIME"]).Subtract(Convert.ToDateTime(dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_START_DATETIME"]));

                        double difference1 = difference.TotalMinutes;

                        dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["Duration"] = difference1;
                    }

                    // The raw status codes "5-Fuel Consumption" and "2-Fuel Consumption" are
                    // swapped for the culture-specific text loaded before the loop. Every other
                    // status is left untouched.
                    if ((dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_STATUS"].ToString().Equals("5-Fuel Consumption")) ||
                        (dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_STATUS"].ToString().Equals("2-Fuel Consumption")))
                    {
                        if (dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_STATUS"].ToString().Equals("5-Fuel Consumption"))
                        {
                            dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_STATUS"] = fuelConsumptionStatus;
                        }
                        else if (dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_STATUS"].ToString().Equals("2-Fuel Consumption"))
                        {
                            dsVehStatusProtocol.Tables["KT_STATUS_PROTOCOL"].Rows[r]["KF_STATUS"] = fuelConsumption;
                        }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVe", "DBReports.cs");
                return -1;
            }
        }
        #endregion

        #region Speed Report Log
        /// <summary>
        /// Produces a per-second speed table, KT_VEHICLE_SPEED, from stored rows that each hold 60
        /// speed samples. When bSelectInd is false, it also adds KT_SPEED_SUMMARY, which lists
        /// active vehicles with no speed data in the range. strSiteCode is "S" or a number, and
        /// strType chooses between site and group filtering. m_iSiteID is not read.
        /// </summary>
        public int GetCVehicleSpeedProtocolCSV(string strSiteCode, string startDate, string endDate, string[] strVehicleList, string strType, string m_iSiteID, bool bSelectInd, ref DataSet dataSet)
        {
            try
            {
                string strSQLString = null;
                string strSelectPart = null;
                string vehicleList = null;
                // Builds the same kind of quoted list as the status report, but without the N
                // prefix on each item. The query text adds a single N before the whole list.
                for (int i = 0; i < strVehicleList.Length; i++)
                {
                    vehicleList += "'" + strVehicleList[i].Replace("'", "''") + "'";
                    if (i != strVehicleList.Length - 1)
                    {
                        vehicleList += ",";
                    }
                }

                string strVehRepDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
                string sSiteCode = null;
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet ds = new DataSet();
                string strSiteFilter = null;
               
                // Clears the rows of every table in the caller's DataSet, so results from an
                // earlier call do not mix with this one.
                dataSet.Clear();

                // When strSiteCode is "S", the site filter compares the site column with itself,
                // so all sites are included. The leading columns are selected in every case.
                if (strSiteCode == "S")
                    strSiteFilter = "a.KF_SITE_CODE";
                // Column order matters: the expansion loop reads the fields by ordinal. Positions
                // 0–6 are registration, vehicle id, surname, forename, driver id, date and time.
                // The 60 speeds sit at ordinals 7–66, and driver code comes last.
                sSiteCode = " SELECT b.KF_VEH_REG_NO, b.KF_VEH_ID_NO,ISNULL(c.KF_SUR_NM, 'UNKNOWN') AS KF_SUR_NM,ISNULL(c.KF_FOR_NM, 'UNKNOWN') AS KF_FOR_NM, c.KF_DRV_ID_NO, a.KF_DATE, a.KF_TIME,a.KF_SPEED1,KF_SPEED2,KF_SPEED3,KF_SPEED4,KF_SPEED5,KF_SPEED6,KF_SPEED7,KF_SPEED8,KF_SPEED9,KF_SPEED10,KF_SPEED11,KF_SPEED12,KF_SPEED13,KF_SPEED14,KF_SPEED15,KF_SPEED16,KF_SPEED17,KF_SPEED18,KF_SPEED19,KF_SPEED20,KF_SPEED21,KF_SPEED22,KF_SPEED23,KF_SPEED24,KF_SPEED25,KF_SPEED26,KF_SPEED27,KF_SPEED28,KF_SPEED29,KF_SPEED30,";

                strSelectPart = sSiteCode + " KF_SPEED31,KF_SPEED32,KF_SPEED33,KF_SPEED34,KF_SPEED35,KF_SPEED36,KF_SPEED37,KF_SPEED38,KF_SPEED39,KF_SPEED40,KF_SPEED41,KF_SPEED42,KF_SPEED43,KF_SPEED44,KF_SPEED45,KF_SPEED46,KF_SPEED47,KF_SPEED48,KF_SPEED49,KF_SPEED50,KF_SPEED51,KF_SPEED52,KF_SPEED53,KF_SPEED54,KF_SPEED55,KF_SPEED56,KF_SPEED57,KF_SPEED58,KF_SPEED59,KF_SPEED60,c.KF_DRV_CODE from KT_SPEED_VEHICLE a INNER JOIN KT_VEHICLE b ON a.KF_VEH_CODE = b.KF_VEH_CODE LEFT OUTER JOIN KT_DRIVER c ON a.KF_DRV_CODE = c.KF_DRV_CODE " +
                "where  b.KF_VEH_REG_NO IN (N" + vehicleList + ") and convert(datetime,convert(char(10),a.KF_DATE ,101),101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)";

                strSQLString = strSelectPart;

                if (strVehRepDisplay.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strSQLString += " order by b.KF_VEH_REG_NO,b.KF_VEH_CODE,a.KF_DATE,a.KF_TIME";
                }
                else if (strVehRepDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strSQLString += " order by b.KF_VEH_CODE,b.KF_VEH_REG_NO,a.KF_DATE,a.KF_TIME";
                }

                SqlDataAdapter cmd = new SqlDataAdapter(strSQLString, conn);
                cmd.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // The wide rows go into a private DataSet and are never returned directly. They
                // only feed the expansion loop below.
                cmd.Fill(ds, "KT_SPEED_VEHICLE");

                // This query is run only for its result schema: registration, names, date, time,
                // speed and the two metre-per-second columns. Its rows are discarded right after
                // Fill.
                strSQLString = "SELECT b.KF_VEH_REG_NO, b.KF_VEH_ID_NO,ISNULL(c.KF_SUR_NM, 'UNKNOWN') AS KF_SUR_NM,ISNULL(c.KF_FOR_NM, 'UNKNOWN') AS KF_FOR_NM, c.KF_DRV_ID_NO, a.KF_DATE, a.KF_TIME, a.KF_SPEED1 as KF_SPEED, round(cast(a.KF_SPEED1 as FLOAT) * 5 / 18 ,5)  AS KF_SPEEDMSEC, round(CAST(a.KF_SPEED1 AS FLOAT) * 5/18,5) AS DistanceM FROM KT_SPEED_VEHICLE a INNER JOIN KT_VEHICLE b ON a.KF_VEH_CODE = b.KF_VEH_CODE LEFT OUTER JOIN KT_DRIVER c ON a.KF_DRV_CODE = c.KF_DRV_CODE " +
              " WHERE (b.KF_VEH_REG_NO IN (N" + vehicleList + ")) AND (CONVERT(datetime, CONVERT(char(10), a.KF_DATE, 101), 101) BETWEEN convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))";

                SqlDataAdapter cmd1 = new SqlDataAdapter(strSQLString, conn);
                cmd1.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                cmd1.Fill(dataSet, "KT_VEHICLE_SPEED");

                // sourceDataColl is the same table object, not a copy, so clearing rows on the
                // next line also empties it. Its column layout is kept for NewRow.
                DataTable sourceDataColl = dataSet.Tables["KT_VEHICLE_SPEED"];
                dataSet.Tables["KT_VEHICLE_SPEED"].Rows.Clear();

                int count1 = 0, count2;
                for (int i = 0; i < ds.Tables["KT_SPEED_VEHICLE"].Rows.Count; i++)
                {
                    count2 = 0;
                    // Ordinals 7 through 66 are KF_SPEED1 to KF_SPEED60. count2 runs from 0 to 59
                    // alongside them and gives each sample its offset.
                    for (int j = 7; j < 67; j++)
                    {
                        DataRow dr = sourceDataColl.NewRow();
                        dr.BeginEdit();
                        dr["KF_VEH_REG_NO"] = ds.Tables["KT_SPEED_VEHICLE"].Rows[i][0];
                        dr["KF_VEH_ID_NO"] = ds.Tables["KT_SPEED_VEHICLE"].Rows[i][1];
                        dr["KF_SUR_NM"] = ds.Tables["KT_SPEED_VEHICLE"].Rows[i][2];
                        dr["KF_FOR_NM"] = ds.Tables["KT_SPEED_VEHICLE"].Rows[i][3];
                        dr["KF_DRV_ID_NO"] = ds.Tables["KT_SPEED_VEHICLE"].Rows[i][4];
                        dr["KF_DATE"] = ds.Tables["KT_SPEED_VEHICLE"].Rows[i][5];
                        // Each stored time is scaled by 60, and the sample index is added. For
                        // example, KF_TIME 5 turns into 300 through 359 across the 60 new rows.
                        dr["KF_TIME"] = (Convert.ToInt32(ds.Tables["KT_SPEED_VEHICLE"].Rows[i][6]) * 60) + count2;
                        dr["KF_SPEED"] = ds.Tables["KT_SPEED_VEHICLE"].Rows[i][j];
                        dr["KF_SPEEDMSEC"] = Math.Round((Convert.ToDouble(ds.Tables["KT_SPEED_VEHICLE"].Rows[i][j]) * 5 / 18) ,5);
                        dr["DistanceM"] = Math.Round((Convert.ToDouble(ds.Tables["KT_SPEED_VEHICLE"].Rows[i][j]) * 5 / 18) ,5);
                        dr.EndEdit();
                        dataSet.Tables[0].Rows.Add(dr);
                        count2++;
                    }
                }
                // Marks all added rows as unchanged, so the table does not report them as pending
                // inserts.
                dataSet.AcceptChanges();

                // strSiteCode must be numeric here unless it is "S", or the method fails and
                // returns -1. In the "V" branch the same value is used as a group id.
                string iSiteCode = strSiteFilter ?? Convert.ToInt32(strSiteCode).ToString();
                string strSQLString1 = null;

                // The summary query runs only when bSelectInd is false. It lists vehicles with no
                // KT_SPEED_VEHICLE rows in the range, bought by endDate (or with no purchase date)
                // and not disposed before startDate.
                if (bSelectInd == false)
                {
                    // "S" filters vehicles by site code. "V" joins the vehicle configuration
                    // groups and filters by group id instead.
                    if (strType == "S")
                        strSQLString1 = "select DISTINCT a.KF_VEH_REG_NO,a.KF_VEH_ID_NO from KT_VEHICLE a " +
                                        "where a.KF_VEH_CODE NOT IN (Select b.KF_VEH_CODE from KT_SPEED_VEHICLE b " +
                                        "where convert(datetime,b.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) AND (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE, 101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) AND (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE, 101),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) and a.KF_SITE_CODE = " + iSiteCode;
                    else if (strType == "V")
                        strSQLString1 = "select DISTINCT a.KF_VEH_REG_NO,a.KF_VEH_ID_NO from KT_VEHICLE a, KT_Vehicle_CONFIG_GROUP e where  a.KF_Veh_CODE = e.KF_Veh_CODE  and  a.KF_VEH_CODE NOT IN (Select b.KF_VEH_CODE from KT_SPEED_VEHICLE b " +
                                        "where convert(datetime,b.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) AND (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE, 101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) AND (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE, 101),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101)) and e.KF_GROUP_id = " + iSiteCode;
                    
                    if (strVehRepDisplay.Equals("Registration Mark,Order by Registration Mark"))
                    {
                        strSQLString1 += " order by a.KF_VEH_REG_NO,a.KF_VEH_ID_NO";
                    }
                    else if (strVehRepDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
                    {
                        strSQLString1 += " order by a.KF_VEH_ID_NO,a.KF_VEH_REG_NO";
                    }

                    count1 = dataSet.Tables["KT_VEHICLE_SPEED"].Rows.Count;
                    
                    cmd = new SqlDataAdapter(strSQLString1, conn);
                    cmd.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                    // The summary is filled as a separate KT_SPEED_SUMMARY table beside
                    // KT_VEHICLE_SPEED in the caller's DataSet.
                    cmd.Fill(dataSet, "KT_SPEED_SUMMARY");
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetMissingChartRpt", "DBReports.cs");
                return -1;
            }
        }
        #endregion

        #region "A-drvDownloadReminder "

        /// <summary>
        /// Fills KT_DRIVER_CARD with one reminder row per driver, giving the next download date.
        /// The date is worked out from the latest archived card download, or from a start date and
        /// hire date for drivers without a usable download. strSiteCode only supplies the site name
        /// column.
        /// </summary>
        public int GetADrvDownloadReminder(int strSiteCode, string startDate, string endDate, string[] strDriverName, ref System.Data.DataSet ds)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string StrSql = null;

                //IC-78 - Driver Reference display option - Start
                string strDriverRptDisplay = ResourceHandler.GetValue("DriverReferenceName." + Globals.GetInstance().Settings["DriverReferenceName"].ToString(), Globals.GetInstance().Culture);
                //IC-78 - Driver Reference display option - End
                string drivername = null;
                // Builds the placeholders @drv0,@drv1,… for the driver codes. Their values are
                // bound after the SQL is complete, in the same index order.
                if (strDriverName.Length > 0)
                {
                    drivername = "@drv0";
                    for (int i = 1; i < strDriverName.Length; i++)
                    {
                        drivername = drivername + ",@drv" + i;
                    }
                }

                // IndayCount is the number of days added to a base date to get the next download.
                // When the setting's text equals DBNull's string form, 0 is used instead.
                string IndayCount = Globals.GetInstance().Settings["DCADowlloadReminder"].ToString();
                if (IndayCount == System.DBNull.Value.ToString())
                    IndayCount = "0";

                // First half of the UNION: drivers with download history. Next download is the
                // latest format 'B' download date plus IndayCount days. With IndayCount 28, a
                // download on day 1 gives day 29.
                StrSql = "(Select Case When KF_LASTDOWNLOAD_DATE is NOT NULL Then dateadd(day,(" + IndayCount + "), KF_LASTDOWNLOAD_DATE) ";

                StrSql = StrSql + "End  As  Nextdownload,drv.KF_SUR_NM , drv.KF_FOR_NM , KF_DRV_ID_NO as drv_code," +
                "cast(KF_DRIVERCARD_NO as varchar) as sDriverCardNumber, KF_LASTDOWNLOAD_DATE,KF_FIRSTACTIVITYDATE, KF_LAST_ACTIVITYDATE,convert(nvarchar,drv.kf_drv_code) as drv_id," +
                "drv.KF_SUR_NM +','+ drv.KF_FOR_NM as DrvName,(select kf_site_name from kt_sites where kf_site_code=" + strSiteCode +
                ") as kf_site_name From KT_DCFILE_DETAIL AF, KT_DRIVER drv,kt_download_files AD Where " +
                ""+
                "AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and  " +  
                "AF.kf_drv_code = drv.kf_drv_code " +
                "And drv.kf_drv_code in(" + drivername +
                ") And KF_LASTDOWNLOAD_DATE = (Select Max(KF_LASTDOWNLOAD_DATE) From KT_DCFILE_DETAIL AF1,kt_download_files AD1 where AD1.KF_DOWNLOAD_ID=AF1.KF_DOWNLOAD_ID and AF1.kf_drv_code = AF.kf_drv_code and AD1.KF_FILE_FORMAT='B') ";
                
                // Among several file detail rows with the same latest download date, only the
                // highest download id with archive status success or duplicate is kept. This gives
                // each driver a single row.
                StrSql += " and af.kf_download_id=(select max(af2.kf_download_id) from KT_DCFILE_DETAIL AF2,kt_driver_card DC,kt_download_files ad where af2.kf_drv_code = AF.kf_drv_code and af2.KF_DRV_CODE = dc.KF_DRV_CODE and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and ad.kf_download_id = af2.kf_download_id and ad.kf_file_format='B'and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate')) " +
                "Group By drv.kf_drv_code, KF_DRV_ID_NO, drv.kf_for_nm, drv.kf_sur_nm," +
                "cast(KF_DRIVERCARD_NO as varchar), KF_LASTDOWNLOAD_DATE, KF_HIRING_DT, KF_LEAVING_DT,KF_FIRSTACTIVITYDATE, KF_LAST_ACTIVITYDATE ) " +
                "union " +
                "(SELECT " +
                "case when dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) is not null and KF_HIRING_DT is not null then" +
                " case when dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) > KF_HIRING_DT then dateadd(day,(" + IndayCount + "), dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) ,convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) else dateadd(day,(" + IndayCount + "), KF_HIRING_DT) end " +  
                "else " +
                "case when dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) is not null then dateadd(day,(" + IndayCount + "), dbo.GetStartDate(drv.kf_drv_code,convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101),convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) else dateadd(day,(" + IndayCount + "), KF_HIRING_DT) end "+
                "end "+
                "  As  Nextdownload, kf_sur_nm , kf_for_nm ,kf_drv_id_no as drv_code,(Select TOP 1 KF_DRIVERCARD_NO From kt_driver_card where kf_drv_code = drv.kf_drv_code and " +
                "(KF_START_DATE = (select max(KF_START_DATE) from KT_DRIVER_CARD where kf_drv_code = drv.kf_drv_code and KF_START_DATE <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) OR KF_START_DATE is null) "+
                "And (KF_EXPIRY_DATE >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) OR KF_EXPIRY_DATE IS NULL)) as sDriverCardNumber,convert(datetime,null) as KF_LASTDOWNLOAD_DATE,convert(datetime,null) as KF_FIRSTACTIVITYDATE, convert(datetime,null)" +
                " as KF_LAST_ACTIVITYDATE,convert(nvarchar,drv.kf_drv_code) as drv_id,kf_sur_nm + ',' + kf_for_nm as DrvName,(select kf_site_name from kt_sites where kf_site_code=" + strSiteCode +
                ") as kf_site_name From kt_driver drv WHERE drv.kf_drv_code in(" + drivername + ")";

             
                // This half covers drivers with a card valid in the range who have either no file
                // details at all, or deleted downloads and no successful or duplicate download at
                // their latest date. The download-date columns are null in these rows.
                StrSql = StrSql + " AND Exists (Select * From kt_driver_card where kf_drv_code = drv.kf_drv_code and (KF_START_DATE <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) or kf_start_date is null) And (KF_EXPIRY_DATE >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) OR KF_EXPIRY_DATE IS NULL)) And (Not Exists (Select * From kt_dcfile_detail Where kf_drv_code = drv.kf_drv_code) or  (exists( select * from kt_download_files a,kt_dcfile_detail b where a.kf_download_id = b.kf_download_id and kf_drv_code = drv.kf_drv_code and a.kf_archive_status='deleted') and not exists" +
                "(select * from kt_dcfile_detail AF, kt_driver ,kt_download_files AD Where AD.KF_DOWNLOAD_ID=AF.KF_DOWNLOAD_ID and " +
                "AF.KF_drv_code = drv.KF_drv_code And kf_lastdownload_date =" +
                "(Select Max(kf_lastdownload_date) From kt_dcfile_detail AF1 where AF1.KF_drv_code = AF.KF_drv_code) and af.kf_download_id=(select max(af2.kf_download_id) from KT_dcFILE_DETAIL AF2,kt_download_files ad where  ad.kf_download_id = af2.kf_download_id  and af2.KF_drv_code = AF.KF_drv_code and af.KF_LASTDOWNLOAD_DATE=af2.KF_LASTDOWNLOAD_DATE and (ad.kf_archive_status='success'OR ad.kf_archive_status='duplicate'))))))";

                //IC-78 - Driver Reference display option - Start
                
                if (strDriverRptDisplay.Equals(ResourceHandler.GetValue("DriverReferenceName.Driver Code,Surname forename Order by reference", Globals.GetInstance().Culture)))
                {
                    // Both sort options put Nextdownload first, so the most urgent downloads
                    // appear at the top. The two options differ only in the secondary keys. Any
                    // other setting leaves the result unsorted.
                    StrSql += " order by Nextdownload,drv_code,drv.kf_sur_nm,drv.kf_for_nm";
                }
                else if (strDriverRptDisplay.Equals(ResourceHandler.GetValue("DriverReferenceName.Name,Driver Code  Order By Surname, Forname", Globals.GetInstance().Culture)))
                {
                    StrSql += " order by Nextdownload,drv.kf_sur_nm,drv.kf_for_nm,drv_code";
                }
                
                //IC-78 - Driver Reference display option - End

                Logger.GetInstance().Log("Query = " + StrSql, "GetADrvDownloadReminder", "DBReports");

                SqlDataAdapter cmd = new SqlDataAdapter(StrSql, conn);
                for (int i = 0; i < strDriverName.Length; i++)
                {
                    // Binds each driver code to its placeholder. A null entry is sent as DBNull,
                    // so it matches no driver in the IN list.
                    cmd.SelectCommand.Parameters.AddWithValue("@drv" + i, (object)strDriverName[i] ?? DBNull.Value);
                }
                cmd.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Results go into the caller's DataSet under KT_DRIVER_CARD. Existing rows there
                // are not cleared first.
                cmd.Fill(ds, "KT_DRIVER_CARD");
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetADrvDownloadReminder", "DBReports");
                return -1;
            }
        }

        #endregion

        #endregion
    }
}
