/*
 * Loads master data for the fleet screens (sites, driver and vehicle configuration groups,
 * transport types, vehicle registrations and licence types) from the company SQL Server database
 * into caller-supplied DataSets. Every method follows the same pattern: take the shared connection
 * from the DBConn singleton, empty the DataSet, log the query text, build a new SqlDataAdapter,
 * store it in one of the class's adapter fields, and fill a named table. Success returns 0 and any
 * exception is logged and turned into a negative code, so callers must check the return value
 * rather than catch. Methods that write the same adapter field replace each other's adapter, so
 * the field only holds whichever call ran last.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    #region References
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using Siemens.QUARIREX.Fleet.KISCAN.Common;
    #endregion

    public partial class DBMaster
    {
        #region Member Variables
        
        /// <summary>
        /// Public adapters that hold the most recent adapter built by the matching method. Only
        /// m_daDrvGrpSQL, m_daVehGrpSQL, m_daTransportType, m_daRegNo and m_daLicenseType are
        /// assigned by the methods below; each call replaces the previous instance.
        /// </summary>
        public SqlDataAdapter m_daVehicleList;
        public SqlDataAdapter m_daDrvGrp;
        public SqlDataAdapter m_daAvlDrv;
        public SqlDataAdapter m_daAvlVhl;
        public SqlDataAdapter m_daDrvGrpSQL;
        public SqlDataAdapter m_daVehGrpSQL;
        public SqlDataAdapter m_daSite_SQL;
        public SqlDataAdapter m_daDriverCode;
        public SqlDataAdapter m_daParamSettings;
        public SqlDataAdapter m_daTransportType;
        public SqlDataAdapter m_daRegNo;
        public SqlDataAdapter m_daLicenseType;
        private DataColumn m_dCol;
        private long m_dColIndex;
        private string m_InsertQuery;
        private string m_InsertLicenseQry;
        private string m_UpdateLicenseQry;
        private string m_SelectEquipmentQry;
        private string m_sDBNumber;
        #endregion
        /// <summary>
        /// Fills table KT_SITES with each site's KF_SITE_NAME and KF_SITE_CODE, sorted by name in
        /// SQL. Returns 0 on success and -151 for both SQL and other exceptions, so the two failure
        /// kinds can't be told apart by the caller.
        /// </summary>
        public int GetSiteList(ref DataSet dSetSites)
        {
            try
            {
                // The connection comes from the shared DBConn instance and is neither opened nor
                // disposed here; SqlDataAdapter.Fill opens a closed connection for the query and
                // closes it again, but leaves an already open one open.
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);
                // DataSet.Clear removes the rows of every table in the passed DataSet but keeps
                // their columns, so stale rows are gone before Fill appends new ones, and any
                // other tables the caller keeps in the same DataSet are emptied too.
                dSetSites.Clear();
                string strGetSiteList = "Select KF_SITE_NAME,KF_SITE_CODE from KT_SITES order by KF_SITE_NAME";
                Logger.GetInstance().Log("Query = " + strGetSiteList, "GetSiteList", "DBMaster");
                
                m_daSite = new SqlDataAdapter(strGetSiteList, oSQLCon);
                m_daSite.Fill(dSetSites, "KT_SITES");

                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetSiteList", "DBMaster");

                return -151;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSiteList", "DBMaster");

                return -151;
            }
        }

        /// <summary>
        /// Builds the site grid: one row per site with its details plus counts of drivers and
        /// vehicles whose kf_site_code matches. Users whose category is "CMG" see every site;
        /// anyone else sees only sites linked to Globals.OperCode through KT_USER_SITES. Either
        /// query gains extra working-time columns when an infringement flag is set. Returns 0, or
        /// -152 on any exception.
        /// </summary>
        public int GetSitePanelList(ref DataSet dSetSites)
        {
            try
            {
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);
                dSetSites.Clear();
                string strGetSiteList = "";
                string strPreference = "";
                // The query nests two aggregates instead of joining drivers and vehicles at once:
                // joining both together would multiply rows, e.g. a site with 3 drivers and 2
                // vehicles would give 6 joined rows and both counts would read 6. The inner query
                // counts drivers per site, and the outer query joins its single row per site to
                // vehicles, giving 3 and 2. LEFT OUTER JOINs keep sites with no drivers or
                // vehicles, and COUNT skips the NULL codes, so those sites show 0.
                if (Globals.UserCategory == "CMG")
                {
                    strGetSiteList = "select a.kf_site_id as Reference,a.KF_SITE_NAME as Name,a.KF_CITY as Location,a.NoOfAssignedDrivers," +
                                     "count(c.kf_site_code) as NoOfAssignedVehicles,a.kf_contact as Contact,a.kf_site_code,a.kf_working_days," +
                                     "a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no," +
                                     "a.kf_fax_no,a.kf_txt from (select a.kf_site_id ,a.KF_SITE_NAME,a.KF_CITY,count(b.kf_site_code) as NoOfAssignedDrivers," +
                                     "a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no," +
                                     "a.kf_fax_no, a.kf_txt " +
                                     "from kt_sites a LEFT OUTER JOIN kt_driver b ON a.kf_site_code = b.kf_site_code group by a.kf_site_id, " +
                                     "a.kf_site_name, a.kf_city,a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt " +
                                     ") a LEFT OUTER JOIN kt_vehicle c ON a.kf_site_code = c.kf_site_code group by a.kf_site_id, a.KF_SITE_NAME, a.KF_CITY, " +
                                     "a.NoOfAssignedDrivers , a.kf_contact,a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt";

                    // Either InfringementFlag or InfringementFlagP switches to the wider query. It
                    // has the same joins and counts, but selects and groups by the night-time, WTD
                    // reference period, directive, holiday, minimum working time and threshold
                    // columns too. Any column added to the select list must also be added to both
                    // GROUP BY lists.
                    if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().InfringementFlag || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().InfringementFlagP)
                    {
                        strGetSiteList = "select a.kf_site_id as Reference,a.KF_SITE_NAME as Name,a.KF_CITY as Location,a.NoOfAssignedDrivers," +
                                     "count(c.kf_site_code) as NoOfAssignedVehicles,a.kf_contact as Contact,a.kf_site_code,a.kf_working_days," +
                                     "a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no," +
                                     "a.kf_fax_no,a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV,a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX" +
                                     ",a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD from (select a.kf_site_id ,a.KF_SITE_NAME,a.KF_CITY,count(b.kf_site_code) as NoOfAssignedDrivers," +
                                     "a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no," +
                                     "a.kf_fax_no, a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV,a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX," +
                                     "a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD " +
                                     "from kt_sites a LEFT OUTER JOIN kt_driver b ON a.kf_site_code = b.kf_site_code group by a.kf_site_id, " +
                                     "a.kf_site_name, a.kf_city,a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV," +
                                     "a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX,a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD " +
                                     ") a LEFT OUTER JOIN kt_vehicle c ON a.kf_site_code = c.kf_site_code group by a.kf_site_id, a.KF_SITE_NAME, a.KF_CITY, " +
                                     "a.NoOfAssignedDrivers , a.kf_contact,a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV," +
                                     "a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX,a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD";
                    }
                }
                else
                {
                    // Restricts sites through an INNER JOIN to KT_USER_SITES filtered on
                    // @OperCode, in both the inner and the outer query. A site with no row for
                    // this operator code is therefore left out entirely, not shown with zero
                    // counts.
                    strGetSiteList = "select a.kf_site_id as Reference,a.KF_SITE_NAME as Name,a.KF_CITY as Location,a.NoOfAssignedDrivers," +
                                     "count(c.kf_site_code) as NoOfAssignedVehicles,a.kf_contact as Contact,a.kf_site_code,a.kf_working_days," +
                                     "a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no," +
                                     "a.kf_fax_no,a.kf_txt from (select a.kf_site_id ,a.KF_SITE_NAME,a.KF_CITY,count(b.kf_site_code) as NoOfAssignedDrivers," +
                                     "a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, " +
                                     "a.kf_phone_no,a.kf_fax_no, a.kf_txt from kt_sites a INNER JOIN KT_USER_SITES d ON a.KF_SITE_CODE = d.KF_SITE_CODE " +
                                     "LEFT OUTER JOIN kt_driver b ON a.kf_site_code = b.kf_site_code where d.kf_oper_code = @OperCode group by a.kf_site_id, " +
                                     "a.kf_site_name, a.kf_city,a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt " +
                                     ") a INNER JOIN KT_USER_SITES d ON a.KF_SITE_CODE = d.KF_SITE_CODE LEFT OUTER JOIN kt_vehicle c ON a.kf_site_code = c.kf_site_code where d.kf_oper_code =@OperCode group by a.kf_site_id, a.KF_SITE_NAME, a.KF_CITY, " +
                                     "a.NoOfAssignedDrivers , a.kf_contact,a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt";

                    if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().InfringementFlag || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().InfringementFlagP)
                    {
                        strGetSiteList = "select a.kf_site_id as Reference,a.KF_SITE_NAME as Name,a.KF_CITY as Location,a.NoOfAssignedDrivers," +
                                     "count(c.kf_site_code) as NoOfAssignedVehicles,a.kf_contact as Contact,a.kf_site_code,a.kf_working_days," +
                                     "a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no," +
                                     "a.kf_fax_no,a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV,a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX" +
                                     ",a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD from (select a.kf_site_id ,a.KF_SITE_NAME,a.KF_CITY,count(b.kf_site_code) as NoOfAssignedDrivers," +
                                     "a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1, a.kf_address_line2, a.kf_post_code, a.kf_email_id, " +
                                     "a.kf_phone_no,a.kf_fax_no, a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV,a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX," +
                                     "a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD from kt_sites a INNER JOIN KT_USER_SITES d ON a.KF_SITE_CODE = d.KF_SITE_CODE " +
                                     "LEFT OUTER JOIN kt_driver b ON a.kf_site_code = b.kf_site_code where d.kf_oper_code = @OperCode group by a.kf_site_id, " +
                                     "a.kf_site_name, a.kf_city,a.kf_contact, a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV," +
                                     "a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX,a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD " +
                                     ") a INNER JOIN KT_USER_SITES d ON a.KF_SITE_CODE = d.KF_SITE_CODE LEFT OUTER JOIN kt_vehicle c ON a.kf_site_code = c.kf_site_code where d.kf_oper_code =@OperCode group by a.kf_site_id, a.KF_SITE_NAME, a.KF_CITY, " +
                                     "a.NoOfAssignedDrivers , a.kf_contact,a.kf_site_code,a.kf_working_days,a.kf_address_line1," +
                                     " a.kf_address_line2, a.kf_post_code, a.kf_email_id, a.kf_phone_no,a.kf_fax_no,a.kf_txt,a.KF_NGHTTMSTART_HGV,a.KF_NGHTTMFINISH_HGV," +
                                     "a.KF_NGHTTMSTART_PCV,a.KF_NGHTTMFINISH_PCV,a.KF_NGHTWORK_MAX,a.KF_WTD_REFPERIOD,a.KF_DIRECTIVE,a.KF_HOLIDAY, a.KF_MINWORKINGTIME,a.KF_THRESHOLD";
                    }
                }
                // Convert.ToString turns a null setting into an empty string, so Trim can't fail.
                // A value that matches none of the three exact strings below adds no ORDER BY and
                // sets no view sort, and the rows then come back in whatever order the server
                // returns them.
                strPreference = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
                if (strPreference.Equals("City,Site Code order by city"))
                {
                    // The appended ORDER BY refers to the output aliases (Location, Name,
                    // Reference). This works only because it is added after the final GROUP BY of
                    // the outer query.
                    strGetSiteList += " order by Location, name asc";
                }
                else if (strPreference.Equals("Site Name, Site code order by site name"))
                {
                    strGetSiteList += " order by name, Location asc";
                }
                else if (strPreference.Equals("Site code order by site code"))
                {
                    strGetSiteList += " order by reference, name asc";
                }

                Logger.GetInstance().Log("Query = " + strGetSiteList, "GetSitePanelList", "DBMaster");

                // @OperCode is added whichever branch was chosen; the CMG queries don't reference
                // it. A null OperCode is sent as DBNull, and the non-CMG comparison "= NULL" is
                // never true, so no sites are returned.
                m_daSite = new SqlDataAdapter(strGetSiteList, oSQLCon);
                m_daSite.SelectCommand.Parameters.AddWithValue("@OperCode", (object)Globals.OperCode ?? DBNull.Value);
                m_daSite.Fill(dSetSites, "KT_SITES");

                // Besides the SQL order, the table's DefaultView is sorted on the same leading
                // column, so controls bound to the view stay sorted by it. The secondary key from
                // the ORDER BY is not part of this sort. Columns[...].ToString() yields the column
                // name, which is what DataView.Sort expects.
                if (strPreference.Equals("City,Site Code order by city"))
                {
                    dSetSites.Tables["KT_SITES"].DefaultView.Sort = dSetSites.Tables["KT_SITES"].Columns["Location"].ToString();
                }
                else if (strPreference.Equals("Site Name, Site code order by site name"))
                {
                    dSetSites.Tables["KT_SITES"].DefaultView.Sort = dSetSites.Tables["KT_SITES"].Columns["Name"].ToString();
                }
                else if (strPreference.Equals("Site code order by site code"))
                {
                    dSetSites.Tables["KT_SITES"].DefaultView.Sort = dSetSites.Tables["KT_SITES"].Columns["Reference"].ToString();
                }

                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetSitePanelList", "DBMaster");

                return -152;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSitePanelList", "DBMaster");

                return -152;
            }
        }


        /// <summary>
        /// Lists the drivers who are members of configuration group DrvGrpID:
        /// KT_DRIVER_CONFIG_GROUP joined to KT_DRIVER on the driver code, with the membership row's
        /// update user and date. Name is built as "surname,forename"; under SQL Server's default
        /// null handling a NULL in either part makes the whole Name NULL. A null DrvGrpID is passed
        /// as DBNull, matches no group and gives an empty table. Returns 0, or -152 on failure.
        /// </summary>
        public int FillAssignedDrvrs(ref DataSet dSetDrvGrp, string DrvGrpID)
        {
            try
            {
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);

                dSetDrvGrp.Clear();
                string strGetDrvGrpList = "SELECT b.KF_SUR_NM + ',' + b.KF_FOR_NM as Name ,b.kf_drv_code ,a.kf_update_user,a.kf_update_date FROM KT_DRIVER_CONFIG_GROUP a , KT_DRIVER b where a.KF_DRV_CODE = b.KF_DRV_CODE and (a.KF_GROUP_ID =@GroupId) order by Name";

                Logger.GetInstance().Log("Query = " + strGetDrvGrpList, "GetDrvGrpList", "DBMaster");
                
                m_daDrvGrpSQL = new SqlDataAdapter(strGetDrvGrpList, oSQLCon);
                m_daDrvGrpSQL.SelectCommand.Parameters.AddWithValue("@GroupId", (object)DrvGrpID ?? DBNull.Value);
                // The result goes into table KT_DRIVER_CONFIG_GROUP, the same name that
                // FillAvailableDrvrs and GetDrvGrpList use. If one DataSet is reused across these
                // calls, Clear keeps the earlier columns and Fill adds any new ones by name, so
                // the table can carry columns from a previous query with empty values.
                m_daDrvGrpSQL.Fill(dSetDrvGrp, "KT_DRIVER_CONFIG_GROUP");
                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "FillAssignedDrvrs", "DBMaster");
                return -152;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "FillAvailableDrvrs", "DBMaster");
                return -152;
            }
        }


        /// <summary>
        /// Lists the drivers who are not members of group DrvGrpID, the counterpart of
        /// FillAssignedDrvrs for a move-between-lists screen. Columns come straight from KT_DRIVER,
        /// so kf_update_user and kf_update_date here are the driver's own fields, not the
        /// membership row's. With a null DrvGrpID the subquery's "kf_group_id = NULL" matches
        /// nothing, the NOT IN list is empty and every driver is returned.
        /// </summary>
        public int FillAvailableDrvrs(ref DataSet dSetDrvGrp, string DrvGrpID)
        {
            try
            {

                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);

                dSetDrvGrp.Clear();

                string strGetDrvGrpList = "SELECT KF_SUR_NM + ',' + KF_FOR_NM  as Name, kf_drv_code,kf_update_user,kf_update_date FROM KT_DRIVER WHERE (KF_DRV_CODE NOT IN (SELECT kf_drv_code FROM kt_driver_config_group WHERE kf_group_id = @GroupId)) order by Name";

                Logger.GetInstance().Log("Query = " + strGetDrvGrpList, "GetDrvGrpList", "DBMaster");
                
                m_daDrvGrpSQL = new SqlDataAdapter(strGetDrvGrpList, oSQLCon);
                m_daDrvGrpSQL.SelectCommand.Parameters.AddWithValue("@GroupId", (object)DrvGrpID ?? DBNull.Value);
                m_daDrvGrpSQL.Fill(dSetDrvGrp, "KT_DRIVER_CONFIG_GROUP");
                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "FillAvailableDrvrs", "DBMaster");
                return -152;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "FillAvailableDrvrs", "DBMaster");
                return -152;
            }
        }


        /// <summary>
        /// Lists the vehicles in group VehGrpID as RegNo and Code, with the membership row's update
        /// user and date, sorted by registration. Table KT_VEHICLE_CONFIG_GROUP and adapter
        /// m_daVehGrpSQL are shared with FillAvailableVehiclesList and GetVehGrpList. Returns 0, or
        /// -152 on failure.
        /// </summary>
        public int FillAssignedVehiclesList(ref DataSet dSetVehGrp, string VehGrpID)
        {
            try
            {
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);

                dSetVehGrp.Clear();
                string strGetVehGrpList = "SELECT b.kf_veh_reg_no as RegNo , b.kf_veh_code as Code , a.kf_update_user,a.kf_update_date FROM KT_VEHICLE_CONFIG_GROUP a , KT_VEHICLE b where a.KF_VEH_CODE = b.KF_VEH_CODE and (a.KF_GROUP_ID =@GroupId) order by RegNo";

                Logger.GetInstance().Log("Query = " + strGetVehGrpList, "GetVehGrpList", "DBMaster");
                
                m_daVehGrpSQL = new SqlDataAdapter(strGetVehGrpList, oSQLCon);
                m_daVehGrpSQL.SelectCommand.Parameters.AddWithValue("@GroupId", (object)VehGrpID ?? DBNull.Value);
                m_daVehGrpSQL.Fill(dSetVehGrp, "KT_VEHICLE_CONFIG_GROUP");
                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "FillAssignedVehicles", "DBMaster");
                return -152;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "FillAssignedVehicles", "DBMaster");
                return -152;
            }
        }


        /// <summary>
        /// Lists the vehicles outside group VehGrpID, using a NOT IN subquery on
        /// kt_vehicle_config_group. As with drivers, a null VehGrpID empties the subquery, so every
        /// vehicle is listed. The update columns are the vehicle's own. Returns 0, or -152 on
        /// failure.
        /// </summary>
        public int FillAvailableVehiclesList(ref DataSet dSetVehGrp, string VehGrpID)
        {
            try
            {

                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);

                dSetVehGrp.Clear();
                string strGetVehGrpList = "SELECT kf_veh_reg_no as RegNo,kf_veh_code as Code,kf_update_user,kf_update_date FROM KT_VEHICLE WHERE (KF_VEH_CODE NOT IN (SELECT kf_veh_code FROM kt_vehicle_config_group WHERE kf_group_id = @GroupId)) order by RegNo";

                Logger.GetInstance().Log("Query = " + strGetVehGrpList, "GetVehGrpList", "DBMaster");
                
                m_daVehGrpSQL = new SqlDataAdapter(strGetVehGrpList, oSQLCon);
                m_daVehGrpSQL.SelectCommand.Parameters.AddWithValue("@GroupId", (object)VehGrpID ?? DBNull.Value);
                m_daVehGrpSQL.Fill(dSetVehGrp, "KT_VEHICLE_CONFIG_GROUP");
                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "FillAvailableVehicles", "DBMaster");
                return -152;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "FillAvailableVehicles", "DBMaster");
                return -152;
            }
        }

        /// <summary>
        /// Lists the driver configuration groups, which are the KT_CONFIGURATION_GROUP rows with
        /// KF_GROUP_TYPE 2, with Code, Description, KF_GROUP_ID and a correlated count of member
        /// rows in KT_DRIVER_CONFIG_GROUP. A group with no members gets 0 because COUNT over no
        /// rows is 0. Returns 0, or -152 on failure.
        /// </summary>
        public int GetDrvGrpList(ref DataSet dSetDrvGrp)
        {
            try
            {

                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);

                dSetDrvGrp.Clear();
                string strGetDrvGrpList = "SELECT KF_GROUP_CODE AS Code, KF_GROUP_DESC AS Description, KF_GROUP_ID ," +
                                          "(SELECT COUNT(KF_drv_CODE) AS NoOfAssignedDrivers FROM KT_driver_CONFIG_GROUP b WHERE a.kf_group_id = b.kf_group_id)" +
                                          " AS NoOfAssignedDrivers FROM KT_CONFIGURATION_GROUP a WHERE (KF_GROUP_TYPE = 2)";
                Logger.GetInstance().Log("Query = " + strGetDrvGrpList, "GetDrvGrpList", "DBMaster");

                m_daDrvGrpSQL = new SqlDataAdapter(strGetDrvGrpList, oSQLCon);
                m_daDrvGrpSQL.Fill(dSetDrvGrp, "KT_DRIVER_CONFIG_GROUP");

                // The SQL has no ORDER BY, so the only ordering is this DefaultView sort on Code.
                // Only consumers bound to the view see sorted rows; iterating Table.Rows directly
                // gives server order.
                dSetDrvGrp.Tables["KT_DRIVER_CONFIG_GROUP"].DefaultView.Sort = dSetDrvGrp.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["Code"].ToString();
                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetSitePanelList", "DBMaster");

                return -152;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSitePanelList", "DBMaster");

                return -152;
            }
        }

        /// <summary>
        /// Same as GetDrvGrpList for vehicle groups: KF_GROUP_TYPE 1 selects them, and
        /// NoOfAssignedVehicles counts member rows in KT_VEHICLE_CONFIG_GROUP. The table is named
        /// KT_VEHICLE_CONFIG_GROUP and is sorted by Code through its DefaultView only. Returns 0,
        /// or -152 on failure.
        /// </summary>
        public int GetVehGrpList(ref DataSet dSetVehGrp)
        {
            try
            {

                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);

                dSetVehGrp.Clear();
                string strGetVehGrpList = "SELECT KF_GROUP_CODE AS Code, KF_GROUP_DESC AS Description, KF_GROUP_ID ," +
                                          "(SELECT COUNT(KF_VEH_CODE) AS NoOfAssignedVehicles FROM KT_Vehicle_CONFIG_GROUP b WHERE a.kf_group_id = b.kf_group_id)" +
                                          " AS NoOfAssignedVehicles FROM KT_CONFIGURATION_GROUP a WHERE (KF_GROUP_TYPE = 1)";
                Logger.GetInstance().Log("Query = " + strGetVehGrpList, "GetVehGrpList", "DBMaster");
                m_daVehGrpSQL = new SqlDataAdapter(strGetVehGrpList, oSQLCon);
                m_daVehGrpSQL.Fill(dSetVehGrp, "KT_VEHICLE_CONFIG_GROUP");

                dSetVehGrp.Tables["KT_VEHICLE_CONFIG_GROUP"].DefaultView.Sort = dSetVehGrp.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["Code"].ToString();
                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetVehGrpList", "DBMaster");

                return -152;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehGrpList", "DBMaster");

                return -152;
            }
        }

        /// <summary>
        /// Fills table KT_TRANSPORT_TYPE with every transport type description in alphabetical
        /// order, for use as a lookup list. Only the description column is loaded, not the code.
        /// Returns 0, or -153 on failure.
        /// </summary>
        public int GetTransportType(ref DataSet indsTransportType)
        {
            try
            {
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);
                indsTransportType.Clear();
                string strGetTransportType = "select kf_trans_type_desc from kt_transport_type order by kf_trans_type_desc";
                Logger.GetInstance().Log("Query = " + strGetTransportType, "GetTransportType", "DBMaster");

                m_daTransportType = new SqlDataAdapter(strGetTransportType, oSQLCon);
                m_daTransportType.Fill(indsTransportType, "KT_TRANSPORT_TYPE");

                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetTransportType", "DBMaster");

                return -153;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetTransportType", "DBMaster");

                return -153;
            }
        }

        /// <summary>
        /// Looks up the transport type description of one vehicle by registration number and
        /// returns it through strTransportType. The DataSet is local, so the Clear below has
        /// nothing to remove. On success the ref value is overwritten; on any failure it keeps
        /// whatever the caller passed in and -153 is returned.
        /// </summary>
        public int FillcboTransportType(string strVehicle, ref string strTransportType)
        {
            DataSet dSetTransportType = new DataSet();
            try
            {
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);
                dSetTransportType.Clear();
                // The parameter is trimmed and uppercased in SQL before it is compared with
                // KF_VEH_REG_NO, so " ab12 cde " matches a stored "AB12 CDE". A stored
                // registration that is lower case or padded would never match this way.
                string strGetTransportType = "SELECT KT_TRANSPORT_TYPE.KF_TRANS_TYPE_DESC FROM KT_VEHICLE, KT_TRANSPORT_TYPE where KT_VEHICLE.KF_TRANSPORT_TYPE_CODE = KT_TRANSPORT_TYPE.KF_TRANS_TYPE_CODE and (KT_VEHICLE.KF_VEH_REG_NO = UPPER(LTRIM(RTRIM(@Vehicle))))";
                Logger.GetInstance().Log("Query = " + strGetTransportType, "GetTransportType", "DBMaster");

                m_daTransportType = new SqlDataAdapter(strGetTransportType, oSQLCon);
                m_daTransportType.SelectCommand.Parameters.AddWithValue("@Vehicle", (object)strVehicle ?? DBNull.Value);
                m_daTransportType.Fill(dSetTransportType, "KT_TRANSPORT_TYPE");

                // Takes the first column of the first row. If the vehicle is unknown or has no
                // matching transport type, Rows[0] throws, the general catch logs it and -153 is
                // returned. If several rows match, only the first is used.
                strTransportType = dSetTransportType.Tables[0].Rows[0][0].ToString();

                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetTransportType", "DBMaster");

                return -153;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetTransportType", "DBMaster");

                return -153;
            }
        }

        /// <summary>
        /// Fills KT_VEHICLE with the registration numbers of vehicles at the site named inSiteName,
        /// sorted. The name is first converted to a site code by GetSiteCode. If that yields null,
        /// DBNull is sent, "kf_site_code = NULL" matches nothing and the table is left empty while
        /// 0 is still returned. Any exception from the lookup or the query gives -154.
        /// </summary>
        public int GetRegNo(string inSiteName, ref DataSet indsRegNo)
        {
            try
            {
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);
                indsRegNo.Clear();
                string strGetTransportType = "select kf_veh_reg_no from kt_vehicle where kf_site_code = @SiteCode order by kf_veh_reg_no";
                Logger.GetInstance().Log("Query = " + strGetTransportType, "GetRegNo", "DBMaster");

                m_daRegNo = new SqlDataAdapter(strGetTransportType, oSQLCon);
                m_daRegNo.SelectCommand.Parameters.AddWithValue("@SiteCode", (object)GetSiteCode(inSiteName) ?? DBNull.Value);
                m_daRegNo.Fill(indsRegNo, "KT_VEHICLE");

                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetRegNo", "DBMaster");

                return -154;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetRegNo", "DBMaster");

                return -154;
            }
        }

        /// <summary>
        /// Fills the licence type descriptions, sorted alphabetically, into a table named
        /// KT_LICENSE_TYPE. The source table is spelled kt_licence_type, so callers must use the
        /// Fill name, not the database name, to find the table. Returns 0, or -155 on failure.
        /// </summary>
        public int GetLicenseType(ref DataSet indsLicenseType)
        {
            try
            {
                SqlConnection oSQLCon = DBConn.GetInstance().GetConnection(DBConn.enumDBType.CompanyDBSQL, DBConn.enumConnectionType.SQLFlag);
                indsLicenseType.Clear();
                string strGetLicenseType = "select kf_lic_type_desc from kt_licence_type order by kf_lic_type_desc";
                Logger.GetInstance().Log("Query = " + strGetLicenseType, "GetLicenseType", "DBMaster");

                m_daLicenseType = new SqlDataAdapter(strGetLicenseType, oSQLCon);
                m_daLicenseType.Fill(indsLicenseType, "KT_LICENSE_TYPE");

                return 0;
            }
            catch (System.Data.SqlClient.SqlException Sqle)
            {
                Logger.GetInstance().Log("Error : " + Sqle.Message, "GetLicenseType", "DBMaster");

                return -155;
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLicenseType", "DBMaster");

                return -155;
            }
        }
    }
}
