/*
 * Reads and writes vehicle-group, driver-license and vehicle records in SQL Server through
 * ADO.NET, and returns each outcome as an int cast from RetCode rather than throwing. The group
 * and license updates first compare a timestamp read from the database with one held in Globals,
 * and stop with a code if they differ. UpdateVehicleGroup and DeleteVehicle each open their own
 * transaction and commit or roll it back. UpdateLicense runs inside a transaction the caller
 * passes in and never ends it. GetVehicleList fills the KT_VEHICLE table of a DataSet, and
 * DeleteVehicle removes the matching row from that same table after the database delete succeeds.
 * The methods keep their commands and row counts in instance fields (m_command, m_commandSQL,
 * m_iRetExecuteQry) rather than locals, so each call overwrites what the previous one left there.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBMaster
    {
        #region Get methods

        /// <summary>
        /// Replaces a vehicle group's header and its whole membership list in one transaction.
        /// AssignedVehs must hold a KT_VEHICLE_CONFIG_GROUP table with a Code column, and that
        /// table is taken as the complete new list. The method returns EXISTS when the stored
        /// timestamp differs from Globals.strTimeStamp_VehGrp, NOT_EXISTS when no timestamp row
        /// comes back, and SUCCESS only after a commit.
        /// </summary>
        public int UpdateVehicleGroup(ref VOVehicleGroup inVOVehGrp, ref DataSet AssignedVehs)
        {
            // Stays null until the transaction begins, so both catch blocks only roll back when a
            // transaction actually exists.
            SqlTransaction Trans = null;
            DataSet InternalDSet = new DataSet();
            try
            {
                // Fills InternalDSet with the group's stored timestamp, and the code reads only
                // the first column of the first row of its first table.
                GetVehGrpTimeStamp(inVOVehGrp.VehGrpID, ref  InternalDSet);
                if (InternalDSet.Tables[0].Rows.Count > 0)
                {
                    // Both sides are parsed to DateTime before comparing, so two spellings of the
                    // same instant count as equal. If either string cannot be parsed, the
                    // FormatException falls to the general catch and the method returns
                    // PSNLGRP_UPDATE_FAILED.
                    if (Convert.ToDateTime(InternalDSet.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_VehGrp)) != 0)
                    {
                        return (int)RetCode.EXISTS;
                    }
                }
                else
                {
                    return (int)RetCode.NOT_EXISTS;
                }
                SqlConnection MySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // BeginTransaction needs an open connection, so the connection returned by
                // GetConnection must already be open. Every later command in this method is bound
                // to this transaction, so a single rollback undoes the header update, the delete
                // and all the inserts together.
                Trans = MySqlConnection.BeginTransaction();
                // kf_update_date comes from the server clock through getdate(), not from a client
                // value.
                m_UpdateQuery = "Update kt_Configuration_Group set kf_group_code = @GrpCode, kf_group_type = @Type,kf_group_desc = @Desc, kf_update_user = @Usercode, kf_update_date = Convert(datetime,getdate(),103) where kf_group_id = @GroupID";
                Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateDrvGrp", "DBMaster");
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = Trans;
                m_commandSQL.CommandText = m_UpdateQuery;
                m_commandSQL.Connection = Trans.Connection;
                m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVOVehGrp.VehGrpID));
                m_commandSQL.Parameters.Add(new SqlParameter("@GrpCode", inVOVehGrp.VehGrpCode));
                // The group type is always written as VEHICLE, whatever type the group had before.
                m_commandSQL.Parameters.Add(new SqlParameter("@Type", (int)GroupType.VEHICLE));
                m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVOVehGrp.Description));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", System.DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                // The header update must hit exactly one row. Zero rows means the id no longer
                // matches, and that path rolls back and returns PSNLGRP_UPDATE_FAILED.
                if (m_iRetExecuteQry == 1)
                {
                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = Trans;
                    // Every existing membership of the group is removed first and then rebuilt
                    // from AssignedVehs. If AssignedVehs has no rows, the group ends with no
                    // vehicles at all.
                    m_commandSQL.CommandText = "delete from KT_Vehicle_Config_Group where kf_group_id =@GroupID";
                    Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "UpdateVehicleGroup", "DBMaster");
                    m_commandSQL.Connection = Trans.Connection;
                    m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVOVehGrp.VehGrpID));
                    m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                    // A delete that removes zero rows still returns 0, so an empty group passes
                    // this check and moves on to the inserts.
                    if (m_iRetExecuteQry >= 0)
                    {
                        // Each vehicle gets a fresh command carrying its own parameters, because
                        // adding @GroupID twice to one command would clash.
                        for (int i = 0; i < AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count; i++)
                        {
                            m_commandSQL = new SqlCommand();
                            m_commandSQL.Transaction = Trans;
                            m_commandSQL.CommandText = "insert into KT_Vehicle_Config_Group (kf_group_id,kf_veh_code,kf_update_user,kf_update_date) values(@GroupID,@Veh_Code,@Usercode,@UpdateDate)";
                            Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "UpdateVehicleGroup", "DBMaster");
                            m_commandSQL.Connection = Trans.Connection;
                            m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVOVehGrp.VehGrpID));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Veh_Code", AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["Code"]));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                            m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", System.DateTime.Now));
                            m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                            // Every insert must add exactly one row. The first insert that does
                            // not replaces the row count with the failure code and stops the loop,
                            // and the check below then decides between commit and rollback.
                            if (m_iRetExecuteQry != 1)
                            {
                                m_iRetExecuteQry = (int)RetCode.VehGrp_UPDATE_FAILED;
                                break;
                            }
                        }
                    }
                    // Commit or rollback is decided by the last value left in m_iRetExecuteQry.
                    // With three vehicles all inserted, that value is 1, so the transaction
                    // commits and SUCCESS is returned.
                    if (m_iRetExecuteQry >= 0)
                    {
                        Trans.Commit();
                        return (int)RetCode.SUCCESS;
                    }
                    else
                    {
                        Trans.Rollback();
                        return (int)RetCode.VehGrp_UPDATE_FAILED;
                    }
                }
                else
                {
                    Trans.Rollback();
                    return (int)RetCode.PSNLGRP_UPDATE_FAILED;
                }
            }
            catch (SqlException sqle)
            {
                if (Trans != null)
                    Trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqle.Message, "UpdateVehicleGroup", "DBMaster");
                // SQL Server reports a constraint conflict as error 547. That case gets its own
                // code so callers can tell it apart from other SQL failures.
                if (sqle.Number==547) //Key Constraint
                    return (int)RetCode.KEY_CONSTRAINT;
                return (int)RetCode.PSNLGRP_UPDATE_FAILED;
            }
            catch (Exception e)
            {
                // Covers non-SQL failures as well, such as the timestamp parse above or a missing
                // KT_VEHICLE_CONFIG_GROUP table in AssignedVehs.
                if (Trans != null)
                    Trans.Rollback();
                Logger.GetInstance().Log("Error : " + e.Message, "UpdateVehicleGroup", "DBMaster");
                return (int)RetCode.PSNLGRP_UPDATE_FAILED;
            }
        }

        /// <summary>
        /// Updates one driver license row inside the caller's transaction m_trans. strAuthority and
        /// strState are the row's current authority and state, and they are used only in the WHERE
        /// clause. The method never commits or rolls back, so the caller must do that based on the
        /// returned code.
        /// </summary>
        public int UpdateLicense(ref VODriver inVODrvLicense, string inLicenseType, ref SqlTransaction m_trans, string strAuthority, string strState)
        {
            DataSet InternalDSet = new DataSet();
            
            try
            {
                // Maps the two UI type names to the stored codes LIC and DC. Any other value is
                // passed to the timestamp lookup unchanged.
                if (inLicenseType =="DrivingLicense")
                    inLicenseType = "LIC";
                else if (inLicenseType == "DriverCard")
                    inLicenseType = "DC";
                // Runs on m_trans, so the lookup sees changes already made earlier in the caller's
                // transaction.
                GetLicenseTimeStamp(inVODrvLicense.Number, inLicenseType, ref InternalDSet, ref m_trans);
                if (InternalDSet.Tables["KT_DRIVER_LICENSE"].Rows.Count > 0)
                {
                    if (InternalDSet.Tables["KT_DRIVER_LICENSE"].Rows.Count > 0)
                    {
                        // Same optimistic check as for vehicle groups, but against
                        // Globals.strLicenseTimeStamp. A mismatch returns LICENSE_EXISTS without
                        // touching the row.
                        if (Convert.ToDateTime(InternalDSet.Tables["KT_DRIVER_LICENSE"].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strLicenseTimeStamp)) != 0)
                        {
                            return (int)RetCode.LICENSE_EXISTS;
                        }
                    }
                    SqlConnection MySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    // Looked up on the same transaction. A null result is sent as an empty string
                    // at @LicTypeCode below.
                    object licTypeCode = GetLicenseTypeCode(inVODrvLicense.LicenseType, ref m_trans);
                    // The SET list is built piece by piece, and each optional fragment ends with a
                    // comma so the next one can follow directly. With an empty ValidityDate, the
                    // text so far reads "...kf_license_number = @Number,kf_validity_date = null,".
                    m_UpdateLicenseQry = "Update kt_driver_licence set kf_lic_type_code = @LicTypeCode,kf_license_number = @Number";
                    if (inVODrvLicense.ValidityDate == "")
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + ",kf_validity_date = null,";
                    }
                    else
                    {
                        // The date is rewritten day first and converted with SQL Server style 103,
                        // which also reads day first, so the day and month are not swapped. The
                        // same pattern is used for the expiry and issue dates.
                        m_UpdateLicenseQry = m_UpdateLicenseQry + ",kf_validity_date = Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.ValidityDate).ToString("dd/MM/yyyy") + "',103),";
                    }
                    if (inVODrvLicense.ExpiryDate == "")
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + "kf_expiry_date = null,";
                    }
                    else
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + "kf_expiry_date = Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.ExpiryDate).ToString("dd/MM/yyyy") + "',103),";
                    }
                    // A copy is made so GetCountryCode can rewrite the state through ref without
                    // changing the VO.
                    string strIssueState = inVODrvLicense.State;
                    // An empty state clears the column to NULL. Otherwise the converted code goes
                    // in through @IssueState.
                    if (inVODrvLicense.State == "")
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + "kf_issue_state = NULL,";
                    }
                    else
                    {
                        GetCountryCode(ref strIssueState);
                        m_UpdateLicenseQry = m_UpdateLicenseQry + "kf_issue_state = @IssueState,";
                    }
                    if (inVODrvLicense.Date == "")
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + "kf_issue_date = null,";
                    }
                    else
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + "kf_issue_date = Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.Date).ToString("dd/MM/yyyy") + "',103),";
                    }
                    // The old state is converted the same way, so it compares against the stored
                    // form in the WHERE clause.
                    GetCountryCode(ref strState);
                    // @Number appears both in SET and in WHERE, so it is matched and written with
                    // the same value. This method therefore never changes a license number, and
                    // the row is picked by driver, number, old state and old authority.
                    m_UpdateLicenseQry = m_UpdateLicenseQry + "kf_issue_authority = @Authority,kf_comments = @Comments, kf_update_user = @Usercode,kf_update_date = Convert(datetime, getdate(),103) where kf_drv_code = @DrvCode and kf_license_number = @Number";
                    // An empty old state also matches rows whose state is NULL. Otherwise @State =
                    // '' could never match a NULL column.
                    if (strState == "")
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + " and (kf_issue_state=@State or kf_issue_state is null )and KF_ISSUE_AUTHORITY=@OldAuthority";
                    }
                    else
                    {
                        m_UpdateLicenseQry = m_UpdateLicenseQry + " and kf_issue_state=@State and KF_ISSUE_AUTHORITY=@OldAuthority";
                    }
                    Logger.GetInstance().Log("Query = " + m_UpdateLicenseQry, "UpdateLicense", "DBMaster");
                    m_command = new SqlCommand();
                    m_command.Transaction = m_trans;
                    m_command.CommandText = m_UpdateLicenseQry;
                    m_command.Connection = m_trans.Connection;
                    // A SqlParameter whose Value is null is not sent at all, and the command would
                    // then fail for a missing parameter. Coalescing to an empty string means null
                    // VO fields are stored as empty strings rather than NULL.
                    m_command.Parameters.Add(new SqlParameter("@LicTypeCode", licTypeCode ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@Number", (object)inVODrvLicense.Number ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@IssueState", (object)strIssueState ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@Authority", (object)inVODrvLicense.Authority ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@Comments", (object)inVODrvLicense.LicenseComments ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@Usercode", (object)Globals.UserCode ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@DrvCode", (object)inVODrvLicense.DriverCode ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@State", (object)strState ?? string.Empty));
                    m_command.Parameters.Add(new SqlParameter("@OldAuthority", (object)strAuthority ?? string.Empty));
                    m_iRetExecuteQry = m_command.ExecuteNonQuery();
                    // Exactly one matched row counts as success. Zero rows, or more than one,
                    // returns DRV_LICENSE_UPDATE_FAIL and leaves the decision to roll back with
                    // the caller.
                    if (m_iRetExecuteQry == 1)
                    {
                        return (int)RetCode.SUCCESS;
                    }
                    else
                    {
                        return (int)RetCode.DRV_LICENSE_UPDATE_FAIL;
                    }
                }
                else
                {
                    // Reached when the timestamp lookup returns no row for this number and type.
                    return (int)RetCode.LICENSE_NOT_EXISTS;
                }
            }
            catch (SqlException sqle)
            {
                // Only logs and returns a code. Undoing any partial work is left to the owner of
                // m_trans.
                Logger.GetInstance().Log("Error : " + sqle.Message, "UpdateLicense", "DBMaster");
                return (int)RetCode.DRV_LICENSE_UPDATE_FAIL;//DRV_LICENSE_UPDATE_FAIL
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "UpdateLicense", "DBMaster");
                return (int)RetCode.DRV_LICENSE_UPDATE_FAIL;
            }
        }

        /// <summary>
        /// Loads every vehicle of one site into the KT_VEHICLE table of dSetVehList. The method
        /// adds localized transport-type labels and orders the rows according to the
        /// VehicleRegistrationDisplay setting. It returns VehList_RETRIEVED on success and
        /// VehList_NOT_Retrieved on any exception.
        /// </summary>
        public int GetVehicleList(string m_SiteID, ref DataSet dSetVehList)
        {
            try
            {
                SqlConnection MySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Clears every table in the set first, so repeated calls replace the rows instead
                // of appending to them.
                dSetVehList.Clear();

                // The labels are placed inside N'...' literals in the query text, so each
                // apostrophe is doubled. A label containing one apostrophe is written with two.
                string strGoods = ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture).Replace("'", "''");
                string strPassenger = ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture).Replace("'", "''");
                string strOthers = ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture).Replace("'", "''");

                // The CASE turns the stored English descriptions into the localized labels, and
                // any other description yields NULL. DTCOCount counts DTCO rows per vehicle.
                // KF_IS_RUSSIAN_DTCO sums the flag cast to INT, so a vehicle with two flagged
                // DTCOs gets 2, and ISNULL turns the NULL sum of a vehicle with no DTCO rows into
                // 0. Inside that subquery, alias b means the DTCO table, not the outer
                // transport-type table.
                string strQuery = "SELECT a.kf_veh_id_no as VehicleCode,a.kf_veh_reg_no as RegistrationNumber,Convert(datetime,a.kf_veh_reg_date,103) as kf_veh_reg_date," + 
                                    "a.kf_veh_make as Make,a.kf_veh_model as Model,a.kf_vin,a.kf_last_odometer_entry,Convert(datetime,a.kf_last_odometer_date,103) as kf_last_odometer_date,a.kf_site_code,  " +
                                    "(case b.kf_trans_type_desc when 'Goods' then N'" + strGoods + "' when 'Passenger' then N'" + strPassenger + "' when 'Others' then N'" + strOthers + "' end ) as TransportType, a.kf_txt, a.kf_veh_code as Reference, Convert(datetime,a.kf_site_valid_from,103) as kf_site_valid_from, isnull((select count(c.KF_DTCO_ID) from KT_VEHICLE_DTCO_DETAILS c where c.KF_VEH_CODE = a.KF_VEH_CODE),0) as DTCOCount, " 
                                    + "a.KF_REG_COUNTRY, a.KF_TYRE_SIZE, a.KF_PURCHASE_DATE, a.KF_DISPOSAL_DATE, a.KF_HARSHBRK_BORDER, a.KF_TARGET_CONS, a.KF_FREIGHT_CAP, a.KF_NET_LOAD, a.KF_MAXIMUM_WEIGHT, a.KF_GREENBAND_RPMMIN, a.KF_GREENBAND_RPMMAX, a.KF_IDLERANGE_RPMMIN, a.KF_IDLERANGE_RPMMAX," +
                                    "ISNULL((select SUM(CAST( b.KF_IS_RUSSIAN_DTCO AS INT)) from KT_VEHICLE_DTCO_DETAILS b where b.KF_VEH_CODE = a.KF_VEH_CODE),0)KF_IS_RUSSIAN_DTCO" +
                                    " from kt_vehicle a, kt_transport_type b where " +
                                    "a.kf_site_code = @SiteID and a.kf_transport_type_code = b.kf_trans_type_code" ;
                // The setting picks the SQL ORDER BY and the view sort below. Any value other than
                // the two matched strings leaves both unset.
                string SettingValue = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                if (SettingValue.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strQuery = strQuery + " order by RegistrationNumber asc";
                }
                else if (SettingValue.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strQuery = strQuery + " order by a.kf_veh_id_no asc";
                }

                Logger.GetInstance().Log("Query = " + strQuery, "GetVehicleList", "DBMaster");
                // Fill opens and closes the connection itself if it is closed, and the adapter is
                // kept in the m_daVehicleList field.
                m_daVehicleList = new SqlDataAdapter(strQuery, MySqlConnection);
                m_daVehicleList.SelectCommand.Parameters.Add(new SqlParameter("@SiteID", m_SiteID));
                m_daVehicleList.Fill(dSetVehList, "KT_VEHICLE");
                // Clears the ReadOnly flag on the label column, so later code can write into it.
                dSetVehList.Tables["KT_VEHICLE"].Columns["TransportType"].ReadOnly = false;
                // Stores the column and its ordinal in the dCol and dColIndex fields.
                // AcceptChanges marks every filled row as unchanged, so later edits are the only
                // pending changes.
                dCol = dSetVehList.Tables["KT_VEHICLE"].Columns["TransportType"];
                if (dCol != null)
                {
                    dColIndex = dCol.Ordinal;
                    dSetVehList.AcceptChanges();
                    dSetVehList.AcceptChanges();

                }
                // Repeats the chosen order on the DefaultView, so views bound to it keep that
                // order after later edits. DataColumn.ToString returns the column name, so the
                // sort string is just "RegistrationNumber" or "VehicleCode".
                if (SettingValue.Equals("Registration Mark,Order by Registration Mark"))
                {
                    dSetVehList.Tables["KT_VEHICLE"].DefaultView.Sort = dSetVehList.Tables["KT_VEHICLE"].Columns["RegistrationNumber"].ToString();
                }
                else if (SettingValue.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    dSetVehList.Tables["KT_VEHICLE"].DefaultView.Sort = dSetVehList.Tables["KT_VEHICLE"].Columns["VehicleCode"].ToString();
                }
                return (int)RetCode.VehList_RETRIEVED;
            }
            catch (SqlException sqle)
            {
                Logger.GetInstance().Log("Error : " + sqle.Message, "GetVehicleList", "DBMaster");
                return (int)RetCode.VehList_NOT_Retrieved;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetVehicleList", "DBMaster");
                return (int)RetCode.VehList_NOT_Retrieved;
            }
        }

        #endregion

        #region Delete methods

        /// <summary>
        /// Deletes one vehicle and its dependent rows in a single transaction, then removes the
        /// vehicle's row from the cached KT_VEHICLE table before committing. gridRowIndex is used
        /// throughout as the vehicle's kf_veh_code and is matched against the Reference column.
        /// Dependents go first, in a fixed order: equipment, group links, download files, TCO
        /// details, calibration, DTCO details, then faults and events.
        /// </summary>
        public int DeleteVehicle(int gridRowIndex, ref DataSet dSetVehList)
        {
            SqlTransaction Trans = null;
            try
            {
                // The registration number is fetched before the transaction starts. It is the key
                // for the download-file deletes, which are matched by registration number, not by
                // code.
                string vehRegNo = GetVehicleRegNo(gridRowIndex);
                SqlConnection MySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");                
                Trans = MySqlConnection.BeginTransaction();
                m_command = new SqlCommand();
                m_command.Transaction = Trans;
                m_dCol = dSetVehList.Tables["KT_VEHICLE"].Columns["Reference"];
                m_dColIndex = m_dCol.Ordinal;
                string veh_code = gridRowIndex.ToString();
                // veh_code is the text of an int, placed straight into the SQL as a number.
                m_command.CommandText = "delete from KT_VEHICLE_EQUIPMENT where kf_veh_code = " + veh_code;
                Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteVehicle", "DBMaster");
                m_command.Connection = Trans.Connection;
                m_iRetExecuteQry = m_command.ExecuteNonQuery();
                // Each dependent delete may legitimately remove zero rows. Only a negative count
                // takes the rollback branches below.
                if (m_iRetExecuteQry >= 0)
                {
                    m_command = new SqlCommand();
                    m_command.Transaction = Trans;
                    m_command.CommandText = "delete from KT_VEHICLE_CONFIG_GROUP where KF_veh_code =" + veh_code;
                    m_command.Connection = Trans.Connection;
                    Logger.GetInstance().Log("Group with vehicle Group Id = " + veh_code + " deleted by " + Globals.UserCode, "DeleteVehGrp", "DBMaster");
                    m_iRetExecuteQry = m_command.ExecuteNonQuery();
                    if (m_iRetExecuteQry >= 0)
                    {
                        //For Deleting Download U2D and DDD file 
                        m_command.CommandText = "delete from KT_DOWNLOAD_FILES where KF_DOWNLOAD_ID IN (select KF_DOWNLOAD_ID from KT_SVFILE_DETAIL where KF_VEH_REG_NO = N'" + vehRegNo.Replace("'", "''") + "')";
                        // Download files are reached through KT_SVFILE_DETAIL by registration
                        // number, sent as an N'' literal with apostrophes doubled. The next step
                        // does the same through KT_VUFILE_DETAIL.
                        Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteVehicle", "DBMaster");
                        m_command.Connection = Trans.Connection;
                        m_iRetExecuteQry = m_command.ExecuteNonQuery();                        
                        if (m_iRetExecuteQry >= 0)
                        {
                            m_command.CommandText = "delete from KT_DOWNLOAD_FILES where KF_DOWNLOAD_ID IN (select KF_DOWNLOAD_ID from KT_VUFILE_DETAIL where KF_VEH_REG_NO = N'" + vehRegNo.Replace("'", "''") + "')";
                            Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteVehicle", "DBMaster");
                            m_command.Connection = Trans.Connection;
                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                            
                            if (m_iRetExecuteQry >= 0)
                            {
                                // Removes TCO details for the vehicle. This is separate from the
                                // DTCO tables cleared next.
                                m_command.CommandText = "delete from KT_VEHICLE_TCO_DETAILS where kf_veh_code = " + veh_code;
                                Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteVehicle", "DBMaster");
                                m_command.Connection = Trans.Connection;
                                m_iRetExecuteQry = m_command.ExecuteNonQuery();
                                if (m_iRetExecuteQry >= 0)
                                {
                                    // Calibration rows are found through KT_VEHICLE_DTCO_DETAILS.
                                    // They must be deleted before those detail rows, because
                                    // afterwards this subquery would find nothing and the
                                    // calibration rows would be left behind.
                                    m_command.CommandText = "delete from KT_DTCO_CALIBRATION where KF_DTCO_ID IN (select KF_DTCO_ID from KT_VEHICLE_DTCO_DETAILS where KF_VEH_CODE = " + veh_code + ")";
                                    Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteVehicle", "DBMaster");
                                    m_command.Connection = Trans.Connection;
                                    m_iRetExecuteQry = m_command.ExecuteNonQuery();

                                    if (m_iRetExecuteQry >= 0)
                                    {
                                        m_command.CommandText = "delete from KT_VEHICLE_DTCO_DETAILS where kf_veh_code = " + veh_code;
                                        Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteVehicle", "DBMaster");
                                        m_command.Connection = Trans.Connection;
                                        m_iRetExecuteQry = m_command.ExecuteNonQuery();
                                        if (m_iRetExecuteQry >= 0)
                                        {
                                            // Faults with no driver belong only to this vehicle
                                            // and are deleted outright. Faults that have a driver
                                            // are kept, and only their vehicle code is cleared.
                                            m_command.CommandText = "delete from KT_CHART_FAULTS where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE IS NULL";
                                            m_command.Connection = Trans.Connection;
                                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                                            //Update all Driver faults
                                            m_command.CommandText = "update KT_CHART_FAULTS set KF_VEH_CODE = null where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE IS NOT NULL";
                                            // Clearing the vehicle code can make a row collide
                                            // with an existing row that already has a null vehicle
                                            // for the same driver, which raises a key violation.
                                            // The catch below then retries driver by driver.
                                            m_command.Connection = Trans.Connection;
                                            int iRetVal = 0;
                                            try
                                            {
                                                iRetVal = m_command.ExecuteNonQuery();
                                            }
                                            catch (SqlException sqle)
                                            {
                                                int ret = sqle.Number;
                                                // The RetCode value is compared directly with the
                                                // SQL Server error number, so this branch runs only
                                                // when that number equals the enum value.
                                                if (ret == (int)RetCode.PRIMARYKEY_VIOLATED)
                                                {
                                                    //Delete the faults
                                                    m_command = new SqlCommand();
                                                    m_command.Transaction = Trans;
                                                    // One row comes back per fault row, not per driver,
                                                    // so a driver can appear several times. After the
                                                    // first pass handles that driver, later passes match
                                                    // nothing.
                                                    m_command.CommandText = "Select kf_drv_code from KT_CHART_FAULTS where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE IS NOT NULL";
                                                    m_command.Connection = Trans.Connection;
                                                    DataSet IDSet = new DataSet();
                                                    // The adapter uses the command as built, so this
                                                    // read runs inside Trans and sees the deletes
                                                    // already made there.
                                                    SqlDataAdapter daList = new SqlDataAdapter(m_command);
                                                    daList.Fill(IDSet, "KT_CHART_FAULTS");
                                                    for(int i=0;i<IDSet.Tables["KT_CHART_FAULTS"].Rows.Count;i++)
                                                    {
                                                        int iDriverCode = Convert.ToInt32(IDSet.Tables["KT_CHART_FAULTS"].Rows[i][0]);
                                                        // On a collision, all of this driver's faults for
                                                        // the vehicle are deleted, and the retried update
                                                        // then matches nothing. Trace for driver 7 with one
                                                        // colliding fault: the update throws, the delete
                                                        // removes the veh_code and 7 rows, and the retry
                                                        // updates 0 rows, leaving iRetVal at 0.
                                                        m_command.CommandText = "update KT_CHART_FAULTS set KF_VEH_CODE = null where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE = " + iDriverCode + " ";
                                                        m_command.Connection = Trans.Connection;
                                                        try
                                                        {
                                                            iRetVal = m_command.ExecuteNonQuery();
                                                        }
                                                        catch (SqlException sqle1)
                                                        {
                                                            ret = sqle1.Number;
                                                            if (ret == (int)RetCode.PRIMARYKEY_VIOLATED)
                                                            {
                                                                m_command.CommandText = "delete from KT_CHART_FAULTS where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE = " + iDriverCode + " ";
                                                                m_command.Connection = Trans.Connection;
                                                                iRetVal = m_command.ExecuteNonQuery();
                                                                try
                                                                {
                                                                    m_command.CommandText = "update KT_CHART_FAULTS set KF_VEH_CODE = null where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE = " + iDriverCode + " ";
                                                                    m_command.Connection = Trans.Connection;
                                                                    iRetVal = m_command.ExecuteNonQuery();
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // A failed retry leaves FAULTS_NOT_DELETED in
                                                                    // iRetVal. The combined check before the final
                                                                    // vehicle delete tests this value.
                                                                    iRetVal = (int)RetCode.FAULTS_NOT_DELETED;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // SQL errors other than the key violation leave
                                                    // FAULTS_NOT_DELETED without trying per-driver
                                                    // handling.
                                                    iRetVal = (int)RetCode.FAULTS_NOT_DELETED;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                iRetVal = (int)RetCode.FAULTS_NOT_DELETED;
                                            }


                                            // Same pattern as the faults: events with no driver
                                            // are deleted, and events that have a driver are
                                            // detached from the vehicle.
                                            m_command.CommandText = "delete from KT_SPECIFIC_EVENTS where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE IS NULL";
                                            m_command.Connection = Trans.Connection;
                                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                                            //Update all Driver Evens
                                            m_command.CommandText = "update KT_SPECIFIC_EVENTS set KF_VEH_CODE = null where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE IS NOT NULL";
                                            m_command.Connection = Trans.Connection;
                                            // Holds the result for the events step, separate from
                                            // iRetVal for faults, so a failure in either one
                                            // blocks the vehicle delete.
                                            int iRetVal1 = 0;
                                            try
                                            {
                                                iRetVal1 = m_command.ExecuteNonQuery();
                                            }
                                            catch (SqlException sqle)
                                            {
                                                int ret = sqle.Number;
                                                if (ret == (int)RetCode.PRIMARYKEY_VIOLATED)
                                                {
                                                    //Delete the Events
                                                    m_command = new SqlCommand();
                                                    m_command.Transaction = Trans;
                                                    m_command.CommandText = "Select kf_drv_code from KT_SPECIFIC_EVENTS where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE IS NOT NULL";
                                                    m_command.Connection = Trans.Connection;
                                                    DataSet IDSet = new DataSet();
                                                    SqlDataAdapter daList = new SqlDataAdapter(m_command);
                                                    daList.Fill(IDSet, "KT_SPECIFIC_EVENTS");
                                                    for (int i = 0; i < IDSet.Tables["KT_SPECIFIC_EVENTS"].Rows.Count; i++)
                                                    {
                                                        int iDriverCode = Convert.ToInt32(IDSet.Tables["KT_SPECIFIC_EVENTS"].Rows[i][0]);
                                                        m_command.CommandText = "update KT_SPECIFIC_EVENTS set KF_VEH_CODE = null where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE = " + iDriverCode + " ";
                                                        m_command.Connection = Trans.Connection;
                                                        try
                                                        {
                                                            iRetVal = m_command.ExecuteNonQuery();
                                                        }
                                                        catch (SqlException sqle1)
                                                        {
                                                            ret = sqle1.Number;
                                                            if (ret == (int)RetCode.PRIMARYKEY_VIOLATED)
                                                            {
                                                                m_command.CommandText = "delete from KT_SPECIFIC_EVENTS where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE = " + iDriverCode + " ";
                                                                m_command.Connection = Trans.Connection;
                                                                iRetVal1 = m_command.ExecuteNonQuery();
                                                                try
                                                                {
                                                                    m_command.CommandText = "update KT_SPECIFIC_EVENTS set KF_VEH_CODE = null where KF_VEH_CODE = " + veh_code + " and KF_DRV_CODE = " + iDriverCode + " ";
                                                                    m_command.Connection = Trans.Connection;
                                                                    iRetVal1 = m_command.ExecuteNonQuery();
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    iRetVal1 = (int)RetCode.FAULTS_NOT_DELETED;
                                                                }
                                                            }
                                                        }
                                                    }                                                    
                                                }
                                                else
                                                {
                                                    // A non-key SQL error during the event update is
                                                    // recorded here.
                                                    iRetVal1 = (int)RetCode.FAULTS_NOT_DELETED;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                iRetVal1 = (int)RetCode.FAULTS_NOT_DELETED;
                                            }
                                            // m_iRetExecuteQry here holds the count from the
                                            // driverless-events delete. The vehicle row is deleted
                                            // only when that count and both detach results are
                                            // non-negative. Otherwise -1 forces the
                                            // VEHICLE_NOT_DELETED path.
                                            if ((m_iRetExecuteQry >= 0) && (iRetVal >= 0) && (iRetVal1 >= 0))
                                            {
                                                m_command = new SqlCommand();
                                                m_command.Transaction = Trans;
                                                m_command.CommandText = "delete from KT_VEHICLE where kf_veh_code = " + veh_code;
                                                Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteVehicle", "DBMaster");
                                                m_command.Connection = Trans.Connection;
                                                m_iRetExecuteQry = m_command.ExecuteNonQuery();
                                            }
                                            else
                                            {
                                                m_iRetExecuteQry = -1;
                                            }
                                            // Exactly one deleted vehicle row leads to the cache
                                            // update and commit. Zero rows returns
                                            // vehicle_ASSIGNED, and anything else returns
                                            // VEHICLE_NOT_DELETED, both after rollback.
                                            if (m_iRetExecuteQry == 1)
                                            {
                                                Logger.GetInstance().Log("Vehicle with Vehicle code = " + veh_code + " deleted by " + Globals.UserCode, "DeleteVehicle", "DBMaster");
                                                // Reference is made the primary key so Rows.Find can
                                                // locate the row. Setting the key throws if
                                                // Reference holds duplicates or nulls.
                                                DataTable table = dSetVehList.Tables["KT_VEHICLE"];
                                                DataColumn[] keys = new DataColumn[1];
                                                keys[0] = table.Columns["Reference"];
                                                object[] filter = new object[1];
                                                filter[0] = Convert.ToString(gridRowIndex);
                                                table.PrimaryKey = keys;
                                                // The row is looked up with the code as text. If
                                                // Find returns null, Delete throws before Commit, so
                                                // the general catch rolls back the whole database
                                                // delete.
                                                DataRow dr = table.Rows.Find(filter);
                                                dr.Delete();
                                                // AcceptChanges drops the deleted row from the
                                                // table, so the cached list matches the database
                                                // once the commit below succeeds.
                                                dSetVehList.Tables["KT_VEHICLE"].AcceptChanges();
                                                Trans.Commit();
                                            }
                                            else
                                            {
                                                if (m_iRetExecuteQry == 0)
                                                {
                                                    Trans.Rollback();
                                                    return (int)RetCode.vehicle_ASSIGNED;
                                                }
                                                else
                                                {
                                                    Trans.Rollback();
                                                    return (int)RetCode.VEHICLE_NOT_DELETED;
                                                }

                                            }
                                            // Reached only after a successful commit. Every
                                            // failure path above returns earlier.
                                            return (int)RetCode.SUCCESS;
                                        }
                                        else
                                        {
                                            // The remaining branches roll back when one of the
                                            // earlier dependent deletes returned a negative count.
                                            Trans.Rollback();
                                            return (int)RetCode.VEHICLE_NOT_DELETED;
                                        }
                                    }
                                    else
                                    {
                                        Trans.Rollback();
                                        return (int)RetCode.VEHICLE_NOT_DELETED;
                                    }
                                }
                                else
                                {
                                    Trans.Rollback();
                                    return (int)RetCode.VEHICLE_NOT_DELETED;
                                }
                            }
                            else
                            {
                                Trans.Rollback();
                                return (int)RetCode.VEHICLE_NOT_DELETED;
                            }
                        }
                        else
                        {
                            Trans.Rollback();
                            return (int)RetCode.VEHICLE_NOT_DELETED;
                        }
                    }
                    else
                    {
                        Trans.Rollback();
                        return (int)RetCode.VEHICLE_NOT_DELETED;
                    }
                }
                else
                {
                    Trans.Rollback();
                    return (int)RetCode.VEHICLE_NOT_DELETED;
                }
            }
            catch (SqlException sqle)
            {
                // Any exception from the later steps, including the cache update, rolls back
                // everything done in this call and returns VEHICLE_NOT_DELETED.
                if (Trans != null)
                    Trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqle.Message, "DeleteVehicle", "DBMaster");
                return (int)RetCode.VEHICLE_NOT_DELETED;
            }
            catch (Exception e)
            {
                if (Trans != null)
                    Trans.Rollback();
                Logger.GetInstance().Log("Error : " + e.Message, "DeleteVehicle", "DBMaster");
                return (int)RetCode.VEHICLE_NOT_DELETED;
            }
        }

        #endregion
    }
}
