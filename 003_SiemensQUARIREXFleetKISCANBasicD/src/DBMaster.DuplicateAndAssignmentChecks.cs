/*
 * Runs duplicate and in-use checks, and two updates that detach a vehicle, against the company SQL
 * database, using the connection from DBConn.GetInstance().GetConnection. Each check builds one
 * SELECT, logs it and fills a new DataSet with a SqlDataAdapter. It then returns 1 when any row
 * comes back, 0 when none does, and a fixed negative code when any exception is caught. The two
 * update methods run inside a SqlTransaction on that connection and replace the class field
 * m_command with a new SqlCommand on each call. GetParamCode reads one parameter value and returns
 * the string "-452" when no row is found or the query fails.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBMaster
    {
        #region Driver Methods
        /// <summary>
        /// This method checks weather the driver exists or not
        /// here the driver is checked on the combination of surname and fore name.
        /// </summary>
        /// <param name="inSurname">Driver surname</param>
        /// <param name="inForename">Driver forename</param>
        /// <returns>1 if duplicatr else 0</returns>
        public int CheckDuplicateDriver(string inSurname,string inForename,string inDriverCode)
        {
            // Both catch blocks return -193, so a caller gets the same value whether the query
            // failed or an argument was null. A null argument throws from Replace below and lands
            // in the general catch.
            try
            {
                // Doubling each single quote keeps a value such as ab'c, sent as ab''c, inside the
                // N'...' literal, so SQL receives the single value ab'c.
                inSurname = inSurname.Replace("'", "''");
                inForename = inForename.Replace("'", "''");
                inDriverCode = inDriverCode.Replace("'", "''");

                // selectQuery takes one of four forms, chosen by which of forename and driver code
                // are non-empty; every form matches the surname. If both are given, all three
                // columns must match. With only a forename, kf_drv_id_no must be null. With only a
                // code, kf_for_nm must be empty. With neither, both must be. For example ("Smith",
                // "", "D7") takes the third form.
                string selectQuery;
                DataSet driverDataSet = new DataSet();
                // Fill opens the connection if it is closed and puts it back in its earlier state
                // afterwards, so this method leaves the connection's lifetime to DBConn.
                SqlConnection driverConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                
                // The emptiness tests run on the raw strings, so a forename of one space counts as
                // given and takes this branch. The SQL then trims it to an empty string. Every
                // comparison in these forms trims and upper-cases both sides, so " smith " matches
                // a stored "SMITH".
                if ((inForename != "") && (inDriverCode != ""))
                    selectQuery = "select kf_drv_code from kt_driver where ltrim(rtrim(upper(kf_sur_nm)))" +
                        " = ltrim(rtrim(upper(N'" + inSurname + "'))) and ltrim(rtrim(upper(kf_for_nm)))" +
                        " = ltrim(rtrim(upper(N'" + inForename + "'))) and ltrim(rtrim(upper(kf_drv_id_no)))" +
                        " = ltrim(rtrim(upper(N'" + inDriverCode + "')))";
                else if (inForename != "")
                    selectQuery = "select kf_drv_code from kt_driver where ltrim(rtrim(upper(kf_sur_nm)))" +
                        " = ltrim(rtrim(upper(N'" + inSurname + "'))) and ltrim(rtrim(upper(kf_for_nm)))" +
                        " = ltrim(rtrim(upper(N'" + inForename + "'))) and kf_drv_id_no is null ";
                else if (inDriverCode != "")
                    selectQuery = "select kf_drv_code from kt_driver where ltrim(rtrim(upper(kf_sur_nm)))" +
                        " = ltrim(rtrim(upper(N'" + inSurname + "'))) and ltrim(rtrim(upper(kf_drv_id_no)))" +
                        " = ltrim(rtrim(upper(N'" + inDriverCode + "'))) and kf_for_nm = '' ";
                else
                    selectQuery = "select kf_drv_code from kt_driver where ltrim(rtrim(upper(kf_sur_nm)))" +
                        " = ltrim(rtrim(upper(N'" + inSurname + "'))) and kf_drv_id_no is null and kf_for_nm = '' ";

                // The full SQL text, with the caller's values in it, is logged before it runs,
                // which is where to look when a check returns an unexpected result.
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateDriver", "DBMaster");
                SqlDataAdapter driverDataAdapter = new SqlDataAdapter(selectQuery, driverConnection);
                // Fill adds the KT_DRIVER table to the new DataSet even when no row matches, so
                // the Rows lookup below finds a table in both cases.
                driverDataAdapter.Fill(driverDataSet, "KT_DRIVER");

                // Any count above zero gives 1, so two matching drivers give the same result as
                // one.
                if (driverDataSet.Tables["KT_DRIVER"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                // SqlException and every other exception are handled alike: the message is logged
                // and the caller gets the method's error code.
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateDriver", "DBMaster");
                return -193;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateDriver", "DBMaster");
                return -193;
            }
        }
        #endregion        
        #region Vehicle Methods

        /// <summary>
        /// This method checks weather the given vehicle already exists or not
        /// </summary>
        /// <param name="inVehicleRegNo">vehicle registration number</param>
        /// <returns>1 if duplicate exists else 0</returns>
        public int CheckDuplicateVehicle(string inVehicleRegNo,string inSiteName)
        {
            try
            {
                DataSet vehicleDataSet = new DataSet();
                SqlConnection vehicleConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                // Only the registration number filters this query. Both sides are upper-cased but
                // not trimmed, so leading spaces count here, unlike in the trimmed comparisons of
                // CheckDuplicateDriver.
                string selectQuery = "select kf_veh_code from kt_vehicle where upper(kf_veh_reg_no) = upper(N'" + 
					inVehicleRegNo.Replace("'", "''") + "')";
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateVehicle", "DBMaster");
                SqlDataAdapter vehicleDataAdapter = new SqlDataAdapter(selectQuery, vehicleConnection);
                vehicleDataAdapter.Fill(vehicleDataSet, "KT_VEHICLE");

                if (vehicleDataSet.Tables["KT_VEHICLE"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateVehicle", "DBMaster");
                // Any failure in this check returns -194.
                return -194;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateVehicle", "DBMaster");
                return -194;
            }
        }
        #endregion

        #region Common Methods
        /// <summary>
        /// Matches kf_site_id without regard to case and returns 1 if any site already uses the
        /// reference, 0 if none does, and -458 on any exception.
        /// </summary>
        public int CheckDuplicateSiteReference(string inSiteReference)
        {
            try
            {
                DataSet siteDataSet = new DataSet();
                SqlConnection siteConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_site_code from kt_sites where upper(kf_site_id) = upper(N'" + 
					inSiteReference.Replace("'", "''") + "')";
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateSiteReference", "DBMaster");
                SqlDataAdapter siteDataAdapter = new SqlDataAdapter(selectQuery, siteConnection);
                siteDataAdapter.Fill(siteDataSet, "KT_SITES");

                if (siteDataSet.Tables["KT_SITES"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateSiteReference", "DBMaster");
                return -458;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateSiteReference", "DBMaster");
                return -458;
            }
        }

        /// <summary>
        /// Looks up the driver code column kf_drv_id_no on its own, without the names that
        /// CheckDuplicateDriver also compares, so it answers whether any driver already holds the
        /// code. It returns -458 on error, the same value as the site reference and group code
        /// checks.
        /// </summary>
        public int CheckDuplicateDriverReference(string inDriverReference)
        {
            try
            {
                inDriverReference = inDriverReference.Replace("'", "''");

                DataSet siteDataSet = new DataSet();
                SqlConnection siteConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_drv_id_no from kt_driver where upper(kf_drv_id_no) = upper(N'" + 
					inDriverReference + "')";
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateDriverReference", "DBMaster");
                SqlDataAdapter siteDataAdapter = new SqlDataAdapter(selectQuery, siteConnection);
                siteDataAdapter.Fill(siteDataSet, "KT_DRIVER");

                if (siteDataSet.Tables["KT_DRIVER"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateDriverReference", "DBMaster");
                return -458;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateDriverReference", "DBMaster");
                return -458;
            }
        }
        /// <summary>
        /// Counts only rows with kf_group_type 2. A code "G1" stored only with type 1 returns 0
        /// here and 1 from CheckDuplicateVehicleGrpCode.
        /// </summary>
        public int CheckDuplicateDriverGrpCode(string inDriverGrpCode)
        {
            try
            {
                DataSet siteDataSet = new DataSet();
                SqlConnection siteConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_group_code from kt_configuration_group where upper(kf_group_code) = upper(N'" + 
					inDriverGrpCode.Replace("'", "''") + "') and kf_group_type=2";
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateDriverGrpCode", "DBMaster");
                SqlDataAdapter siteDataAdapter = new SqlDataAdapter(selectQuery, siteConnection);
                siteDataAdapter.Fill(siteDataSet, "kt_configuration_group");

                if (siteDataSet.Tables["kt_configuration_group"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateDriverGrpCode", "DBMaster");
                return -458;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateDriverGrpCode", "DBMaster");
                return -458;
            }
        }
        /// <summary>
        /// Mirrors the driver group check but counts only rows with kf_group_type 1, so the same
        /// code may exist once under each type.
        /// </summary>
        public int CheckDuplicateVehicleGrpCode(string inVehicleGrpCode)
        {
            try
            {
                DataSet siteDataSet = new DataSet();
                SqlConnection siteConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_group_code from kt_configuration_group where upper(kf_group_code) = upper(N'" + 
					inVehicleGrpCode.Replace("'", "''") + "') and kf_group_type=1";
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateVehicleGrpCode", "DBMaster");
                SqlDataAdapter siteDataAdapter = new SqlDataAdapter(selectQuery, siteConnection);
                siteDataAdapter.Fill(siteDataSet, "kt_configuration_group");

                if (siteDataSet.Tables["kt_configuration_group"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateVehicleGrpCode", "DBMaster");
                return -458;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateVehicleGrpCode", "DBMaster");
                return -458;
            }
        }
        /// <summary>
        /// Compares kf_veh_id_no, a different column from the registration number that
        /// CheckDuplicateVehicle compares. Any failure returns -468.
        /// </summary>
        public int CheckDuplicateVehicleCode(string inVehicleCode)
        {
            try
            {
                DataSet vehicleDataSet = new DataSet();
                SqlConnection siteConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_veh_id_no from kt_vehicle where upper(kf_veh_id_no) = upper(N'" + 
					inVehicleCode.Replace("'", "''") + "')";
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateVehicleCode", "DBMaster");
                SqlDataAdapter vehicleDataAdapter = new SqlDataAdapter(selectQuery, siteConnection);
                vehicleDataAdapter.Fill(vehicleDataSet, "KT_VEHICLE");

                if (vehicleDataSet.Tables["KT_VEHICLE"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateVehicleCode", "DBMaster");
                return -468;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateVehicleCode", "DBMaster");
                return -468;
            }
        }
        #endregion
        #region Deleting "Site" of Drivers/Vehicles
        /// <summary>
        /// This method checks weather a site with the given name already exists or not
        /// </summary>
        /// <param name="inSiteName">site name</param>
        /// <returns>1 if duplicate exists 0 if not</returns>
        public int CheckDuplicateSite(string inSiteName)
        {
            // Compares the site name rather than kf_site_id, which CheckDuplicateSiteReference
            // compares. Any failure returns -195.
            try
            {
                DataSet siteDataSet = new DataSet();
                SqlConnection siteConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_site_code from kt_sites where upper(kf_site_name) = upper(N'" + inSiteName.Replace("'", "''") + "')";
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDuplicateSite", "DBMaster");
                SqlDataAdapter siteDataAdapter = new SqlDataAdapter(selectQuery, siteConnection);
                siteDataAdapter.Fill(siteDataSet, "KT_SITES");

                if (siteDataSet.Tables["KT_SITES"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateSite", "DBMaster");
                return -195;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDuplicateSite", "DBMaster");
                return -195;
            }
        }

        /// <summary>
        /// Checks weather the site is assigned to particular driver
        /// </summary>
        /// <param name="inSiteCode">Site code</param>
        /// <returns>1 if site is in use else 0
        /// -196 if exception</returns>
        public int CheckDriverAssigned(int inSiteCode)
        {
            // An int formats as plain digits, with a leading minus if negative, so the query text
            // needs no quote handling. Any driver row with this kf_site_code gives 1, and a
            // failure gives -196.
            try
            {
                DataSet driverDataSet = new DataSet();
                SqlConnection driverConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_drv_code from kt_driver where kf_site_code = " + inSiteCode;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDriverAssigned", "DBMaster");
                SqlDataAdapter driverDataAdapter = new SqlDataAdapter(selectQuery, driverConnection);
                driverDataAdapter.Fill(driverDataSet, "KT_DRIVER");

                if (driverDataSet.Tables["KT_DRIVER"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverAssigned", "DBMaster");
                return -196;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverAssigned", "DBMaster");
                return -196;
            }
        }
        /// <summary>
        /// Checks the driver-to-group link table by group id. A result of 1 means at least one
        /// driver is linked to the group, and a failure returns -196, the same code the other link
        /// checks use.
        /// </summary>
        public int CheckDriverAssignedtoGroup(int inDrvGrpID)
        {
            try
            {
                DataSet driverDataSet = new DataSet();
                SqlConnection driverConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_drv_code from kt_driver_Config_Group where kf_Group_ID = " + inDrvGrpID;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDriverAssignedtoGroup", "DBMaster");
                SqlDataAdapter driverDataAdapter = new SqlDataAdapter(selectQuery, driverConnection);
                driverDataAdapter.Fill(driverDataSet, "kt_driver_Config_Group");

                if (driverDataSet.Tables["kt_driver_Config_Group"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverAssignedtoGroup", "DBMaster");
                return -196;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverAssignedtoGroup", "DBMaster");
                return -196;
            }
        }

        /// <summary>
        /// Checks the same link table from the other side. It returns 1 if the driver belongs to
        /// any group.
        /// </summary>
        public int CheckDriverGrpAssignedtoDriver(int inDrvCode)
        {
            try
            {
                DataSet driverDataSet = new DataSet();
                SqlConnection driverConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select KF_GROUP_ID from kt_driver_Config_Group where KF_DRV_CODE = " + inDrvCode;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDriverGrpAssignedtoDriver", "DBMaster");
                SqlDataAdapter driverDataAdapter = new SqlDataAdapter(selectQuery, driverConnection);
                driverDataAdapter.Fill(driverDataSet, "kt_driver_Config_Group");

                if (driverDataSet.Tables["kt_driver_Config_Group"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverGrpAssignedtoDriver", "DBMaster");
                return -196;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverGrpAssignedtoDriver", "DBMaster");
                return -196;
            }
        }

        /// <summary>
        /// Returns 1 if the vehicle appears in the vehicle-to-group link table under any group, and
        /// -196 on failure.
        /// </summary>
        public int CheckVehicleGrpAssignedtoVehicle(int inVehCode)
        {
            try
            {
                DataSet driverDataSet = new DataSet();
                SqlConnection driverConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select KF_GROUP_ID from kt_Vehicle_Config_Group where KF_VEH_CODE = " + inVehCode;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckVehicleGrpAssignedtoVehicle", "DBMaster");
                SqlDataAdapter driverDataAdapter = new SqlDataAdapter(selectQuery, driverConnection);
                driverDataAdapter.Fill(driverDataSet, "kt_vehicle_Config_Group");

                if (driverDataSet.Tables["kt_vehicle_Config_Group"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleGrpAssignedtoVehicle", "DBMaster");
                return -196;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleGrpAssignedtoVehicle", "DBMaster");
                return -196;
            }
        }

        /// <summary>
        /// Returns 1 if any vehicle is linked to the given group id in the vehicle-to-group link
        /// table.
        /// </summary>
        public int CheckVehicleAssignedtoGroup(int inVehGrpID)
        {
            try
            {
                DataSet driverDataSet = new DataSet();
                SqlConnection driverConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_veh_code from kt_vehicle_Config_Group where kf_Group_ID = " + inVehGrpID;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckVehicleAssignedtoGroup", "DBMaster");
                SqlDataAdapter driverDataAdapter = new SqlDataAdapter(selectQuery, driverConnection);
                driverDataAdapter.Fill(driverDataSet, "kt_vehicle_Config_Group");

                if (driverDataSet.Tables["kt_vehicle_Config_Group"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleAssignedtoGroup", "DBMaster");
                return -196;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleAssignedtoGroup", "DBMaster");
                return -196;
            }
        }
        /// <summary>
        /// This method checks weather a vehicle is assigned to any driver or not
        /// </summary>
        /// <param name="VehicleCode">vehicle code</param>
        /// <returns>1 if vehicle is in use
        /// 0 if not in use
        /// -470 if Exception</returns>
        public int CheckVehicleDriverAssigned(int VehicleCode)
        {
            // Uses the same condition as the update in UpdateDriverForDeleteVehicle, so a 1 here
            // means that update will find driver rows to clear.
            try
            {
                DataSet driverDataSet = new DataSet();
                SqlConnection driverConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_drv_code from kt_driver where kf_veh_code = " + VehicleCode;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckVehicleDriverAssigned", "DBMaster");
                SqlDataAdapter driverDataAdapter = new SqlDataAdapter(selectQuery, driverConnection);
                driverDataAdapter.Fill(driverDataSet, "KT_DRIVER");

                if (driverDataSet.Tables["KT_DRIVER"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleDriverAssigned", "DBMaster");
                return -470;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleDriverAssigned", "DBMaster");
                return -470;
            }
        }

        /// <summary>
        /// Checks weather the site is assigned to particular Vehicle
        /// </summary>
        /// <param name="inSiteCode">Site code</param>
        /// <returns>1 if site is in use else 0
        /// -197 if exception</returns>
        public int CheckVehicleAssigned(int inSiteCode)
        {
            // Returns 1 if any vehicle has this kf_site_code, and -197 on failure.
            try
            {
                DataSet vehicleDataSet = new DataSet();
                SqlConnection vehicleConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_veh_code from kt_vehicle where kf_site_code = " + inSiteCode;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckVehicleAssigned", "DBMaster");
                SqlDataAdapter vehicleDataAdapter = new SqlDataAdapter(selectQuery, vehicleConnection);
                vehicleDataAdapter.Fill(vehicleDataSet, "KT_VEHICLE");

                if (vehicleDataSet.Tables["KT_VEHICLE"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleAssigned", "DBMaster");
                return -197;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleAssigned", "DBMaster");
                return -197;
            }
        }

        /// <summary>
        /// Uses the same condition as the select in UpdateChartForDeleteVehicle, so a 1 here means
        /// that method will clear and audit at least one chart link row. Failure returns -198.
        /// </summary>
        public int CheckVehicleAssignedChart(int inVehicleCode)
        {
            try
            {
                DataSet chartDataSet = new DataSet();
                SqlConnection chartConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_chart_code from kt_chart_driver_vehicle where kf_veh_code = " + inVehicleCode;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckVehicleAssignedChart", "DBMaster");
                SqlDataAdapter chartDataAdapter = new SqlDataAdapter(selectQuery, chartConnection);
                chartDataAdapter.Fill(chartDataSet, "KT_CHART_DRIVER_VEHICLE");

                if (chartDataSet.Tables["KT_CHART_DRIVER_VEHICLE"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleAssignedChart", "DBMaster");
                return -198;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckVehicleAssignedChart", "DBMaster");
                return -198;
            }
        }
        /// <summary>
        /// The driver-side counterpart of CheckVehicleAssignedChart. It returns 1 if any chart link
        /// row holds this driver code, and -199 on failure.
        /// </summary>
        public int CheckDriverAssignedChart(int inDriverCode)
        {
            try
            {
                DataSet chartDataSet = new DataSet();
                SqlConnection chartConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string selectQuery = "select kf_chart_code from kt_chart_driver_vehicle where kf_drv_code = " + inDriverCode;
                Logger.GetInstance().Log("Query = " + selectQuery, "CheckDriverAssignedChart", "DBMaster");
                SqlDataAdapter chartDataAdapter = new SqlDataAdapter(selectQuery, chartConnection);
                chartDataAdapter.Fill(chartDataSet, "KT_CHART_DRIVER_VEHICLE");

                if (chartDataSet.Tables["KT_CHART_DRIVER_VEHICLE"].Rows.Count > 0)
                    return 1;
                else
                    return 0;
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverAssignedChart", "DBMaster");
                return -199;
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "CheckDriverAssignedChart", "DBMaster");
                return -199;
            }
        }

        /// <summary>
        /// This method updates the driver for removal of particular vehicle
        /// </summary>
        /// <param name="inVehicleCode">Vehcile code which is to be parted</param>
        /// <returns>0 if updatation is sucessful else -471</returns>
        public int UpdateDriverForDeleteVehicle(int inVehicleCode)
        {
            // Declared outside the try so that both catch blocks can roll back. It stays null when
            // the failure happens before BeginTransaction returns, which the null checks below
            // cover.
            SqlTransaction sqlTransaction = null;

            try
            {
                SqlConnection sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                // BeginTransaction needs an open connection. If it throws, sqlTransaction is still
                // null and the catch returns -471 without a rollback.
                sqlTransaction = sqlConnection.BeginTransaction();

                // m_command is a class field, and this line overwrites whatever it held before the
                // call.
                m_command = new SqlCommand();
                m_command.Transaction = sqlTransaction;
                m_command.CommandText = "Update kt_driver set kf_veh_code = NULL where kf_veh_code = " + inVehicleCode;
                Logger.GetInstance().Log("Query = " + m_command.CommandText, "UpdateDriverForDeleteVehicle", "DBMaster");
                // A command on a connection with a pending local transaction must carry that
                // transaction and the same connection. Taking the connection from the transaction
                // keeps the two matched.
                m_command.Connection = sqlTransaction.Connection;
                // iCommit is the number of driver rows whose vehicle reference was set to NULL.
                int iCommit = m_command.ExecuteNonQuery();

                // Commits only when at least one row changed. If no driver held the vehicle, the
                // transaction is rolled back and -471 is returned, the same value as a failure.
                if (iCommit > 0)
                {
                    sqlTransaction.Commit();
                    return 0;
                }
                else
                {
                    sqlTransaction.Rollback();
                    return -471;
                }
            }
            catch (SqlException inException)
            {
                if (sqlTransaction != null)
                    sqlTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + inException.Message, "UpdateDriverForDeleteVehicle", "DBMaster");
                return -471;
            }
            catch (Exception inException)
            {
                if (sqlTransaction != null)
                    sqlTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + inException.Message, "UpdateDriverForDeleteVehicle", "DBMaster");
                return -471;
            }
        }

        public int UpdateChartForDeleteVehicle(int inVehicleCode)
        {
            // Declared outside the try for the rollback in the catch blocks. It stays null if the
            // failure happens before BeginTransaction returns.
            SqlTransaction sqlTransaction = null;

            try
            {
                SqlConnection sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                sqlTransaction = sqlConnection.BeginTransaction();

                m_command = new SqlCommand();
                m_command.Transaction = sqlTransaction;

                // The chart codes are read before the update below. Afterwards no row still has
                // this kf_veh_code, so this is the only point where the affected charts can be
                // found.
                string driverChartSqlQuery = "Select kf_chart_code from kt_chart_driver_vehicle where " +
                    "kf_veh_code = " + inVehicleCode;
                SqlDataAdapter driverChartAdapter = new SqlDataAdapter(driverChartSqlQuery, sqlConnection);
                // This select runs on the connection that holds the pending transaction, so it
                // must be enlisted in it; SqlClient rejects a command on that connection without
                // the transaction.
                driverChartAdapter.SelectCommand.Transaction = sqlTransaction;
                DataSet driverChartDataset = new DataSet();
                driverChartAdapter.Fill(driverChartDataset, "KT_CHART_DRIVER_VEHICLE");

				// Clears this vehicle from every chart link row that holds it. The number of
				// changed rows is not checked, so zero matches still leads to a commit and a
				// return of 0.
				m_command.CommandText = "Update kt_chart_driver_vehicle set kf_veh_code = NULL where kf_veh_code = " + inVehicleCode;
				Logger.GetInstance().Log("Query = " + m_command.CommandText, "UpdateChartForDeleteVehicle", "DBMaster");

				m_command.Connection = sqlTransaction.Connection;
                m_command.ExecuteNonQuery();

                // Inserts one audit row per chart code read earlier, all in the same transaction,
                // so a failed insert also rolls back the cleared vehicle references.
                for (int i=0; i<driverChartDataset.Tables["KT_CHART_DRIVER_VEHICLE"].Rows.Count; i++)
                {
                    // The select returns one column, so ItemArray[0] is kf_chart_code. A database
                    // null there becomes an empty string, which makes Convert.ToInt32 throw
                    // FormatException; that rolls everything back and returns -451.
                    if (driverChartDataset.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[i].ItemArray.Length > 0)
                    {
                        int nChartCode = Convert.ToInt32(driverChartDataset.Tables[
                            "KT_CHART_DRIVER_VEHICLE"].Rows[i].ItemArray[0].ToString());
                    
                        // Seconds since midnight, rounded to a whole second by Convert.ToInt32. At
                        // 14:30:15.6 TotalSeconds is 52215.6, so nOperTime becomes 52216.
                        long nOperTime = Convert.ToInt32(DateTime.Now.TimeOfDay.TotalSeconds);
                        // The date is formatted day/month/year, and style 103 in CONVERT reads
                        // dd/mm/yyyy, so the format string and the style number must change
                        // together. The user code has its quotes doubled like the other values.
                        string dbchartAuditSql = "Insert into KT_CHART_AUDIT (KF_CHART_CODE,KF_OPER_DATE,KF_OPER_TM," +
                            "KF_OPER_DESC,KF_UPDATE_USER) values (" + nChartCode + 
                            ",convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103)," + nOperTime +
                            ",'Chart Modified','" + Globals.UserCode.Replace("'", "''") + "');";
                        // The same command object, still bound to the transaction, is reused for
                        // each insert by replacing only its text.
                        m_command.CommandText = dbchartAuditSql;
                        m_command.ExecuteNonQuery();
                    }
                }

                // The commit also runs when no chart held the vehicle; then only the update that
                // changed nothing took place, and 0 is returned.
                sqlTransaction.Commit();
                return 0;
            }
            catch (SqlException inException)
            {
                // Both catch blocks roll back the update and any audit rows already inserted, then
                // return -451.
                if (sqlTransaction != null)
                    sqlTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + inException.Message, "UpdateChartForDeleteVehicle", "DBMaster");
                return -451;
			}
			catch (Exception inException)
			{
				if (sqlTransaction != null)
					sqlTransaction.Rollback();
				Logger.GetInstance().Log("Error : " + inException.Message, "UpdateChartForDeleteVehicle", "DBMaster");
				return -451;
			}
        }
        #endregion Methods

        /// <summary>
        /// Returns kf_param_code from the first row whose category matches, as a string. The query
        /// has no ORDER BY, so when a category has several rows the server decides which one is
        /// first. The method returns "-452" both when no row matches and when the query fails.
        /// </summary>
        public string GetParamCode(string inParamCategory)
        {
            try
            {
                DataSet paramDataSet = new DataSet();
                SqlConnection paramConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                // Unlike the other queries here, the category is passed as a SQL parameter rather
                // than pasted into the text, so no quote doubling is needed.
                string selectQuery = "select kf_param_code from kt_app_param where kf_param_cat = @paramCategory";
                Logger.GetInstance().Log("Query = " + selectQuery, "GetParamCode", "DBMaster");
                SqlDataAdapter paramDataAdapter = new SqlDataAdapter(selectQuery, paramConnection);
                // A SqlParameter whose Value is null counts as not supplied and makes the query
                // fail. The ?? "" sends an empty string instead, which matches only rows whose
                // kf_param_cat is empty.
                paramDataAdapter.SelectCommand.Parameters.AddWithValue("@paramCategory", (object)inParamCategory ?? "");
                paramDataAdapter.Fill(paramDataSet, "KT_APP_PARAM");

                // ToString on a database null gives an empty string, which is returned as is
                // rather than "-452".
                if (paramDataSet.Tables["KT_APP_PARAM"].Rows.Count > 0)
                    return paramDataSet.Tables["KT_APP_PARAM"].Rows[0].ItemArray[0].ToString();
                else
                    return "-452";
            }
            catch (SqlException inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "GetParamCode", "DBMaster");
                return "-452";
            }
            catch (Exception inException)
            {
                Logger.GetInstance().Log("Error : " + inException.Message, "GetParamCode", "DBMaster");
                return "-452";
            }
        }
    }
}
