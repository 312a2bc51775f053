/*
 * Saves edits to a vehicle record and its equipment and tachograph rows in SQL Server, with one
 * transaction per call. SaveTBEquipment and UpdateVehicle first read the vehicle's stored
 * timestamp and compare it with kpi.Globals.strTimeStamp_Vehicle. A difference returns
 * DB_DATA_CHANGED, and no row returns DB_DELETED. UpdateVehicle then rewrites the kt_vehicle row,
 * renames the old registration number in the VU and SV upload tables, and can run the site-change
 * steps. It passes its open transaction to UpdateEquipment, or to SaveEquipment, before it
 * commits. Query text and the command object live in instance fields that each call overwrites,
 * and every method reports its result as an integer code where 0 means success.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using kpi = Siemens.QUARIREX.Fleet.KISCAN.Common;
using mvo = Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBMaster
    {
        /// <summary>
        /// Holds the UPDATE text that UpdateVehicle builds clause by clause. It is rebuilt on every
        /// call and kept in a field only so the finished text can be logged.
        /// </summary>
        private string m_UpdateQuery = null;
        /// <summary>
        /// Holds the text of both inserts in SaveTBEquipment. The second insert overwrites the
        /// first, so after a call the field holds the last statement built.
        /// </summary>
        private string m_InsertEquipmentQry = null;
        /// <summary>
        /// Shared by UpdateEquipment and CheckStartDate. CheckStartDate overwrites it in the middle
        /// of UpdateEquipment's DTCO path, which is why that path rebuilds the text after the call.
        /// </summary>
        private string m_UpdateEquipmentQry = null;
        /// <summary>
        /// Row count of the last statement UpdateVehicle ran. The VU and SV rename updates
        /// overwrite the vehicle UPDATE's count. Example: the vehicle update affects 1 row and the
        /// VU rename affects 3 rows while sv_count is 0; the later "&gt; 0" test then sees 3. If
        /// the vehicle update affects 0 rows, neither rename runs and the test fails.
        /// </summary>
        private int m_iRetExecuteQry = 0;

        /// <summary>
        /// Swaps a null value for "" so every named parameter in the text has a value and SqlClient
        /// never treats one as not supplied. A null field therefore reaches SQL Server as an empty
        /// string, not as NULL. The parameter type is inferred from the runtime type of the value.
        /// </summary>
        private static void AddParameter(SqlCommand cmd, string name, object value)
        {
            cmd.Parameters.AddWithValue(name, value ?? "");
        }

        #region SaveTBEquipment
        /// <summary>
        /// Adds equipment for a vehicle. With the INSERT flag it first inserts a
        /// kt_vehicle_tco_details row, and then it inserts a kt_vehicle_equipment row. It commits
        /// only when each insert affects exactly one row. It returns 0, DB_DATA_CHANGED,
        /// DB_DELETED, DTCO_EXISTS, -111 for a flag other than INSERT or UPDATE, -202 for one
        /// specific SQL error number, and -179 for every other failure.
        /// </summary>
        public int SaveTBEquipment(ref mvo.VOVehicle inVOVehicle, int iFlag)
        {
            SqlTransaction m_sTrans = null;
            DataSet dsTemp = new DataSet();
            try
            {
                // GetVehicleTimeStamp fills dsTemp, and the first column of its first row is read
                // as the stored timestamp. An empty result means the vehicle row is gone, which is
                // reported as DB_DELETED.
                GetVehicleTimeStamp(inVOVehicle.VehicleCode, ref dsTemp);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    string AppDateTime = "";
                    AppDateTime = kpi.Globals.strTimeStamp_Vehicle;
                    string chkDateTime = dsTemp.Tables[0].Rows[0][0].ToString();
                    // This optimistic-concurrency check runs before any transaction exists, so a
                    // mismatch has nothing to roll back. Both strings are parsed with
                    // Convert.ToDateTime under the current culture. A value that fails to parse
                    // throws into the generic catch, which returns -179 without a rollback because
                    // m_sTrans is still null.
                    if (System.Convert.ToDateTime(chkDateTime).CompareTo(System.Convert.ToDateTime(AppDateTime)) != 0)
                    {
                        return (int)kpi.ErrorCodes.DB_DATA_CHANGED;
                    }

                    // The transaction is opened on the connection that DBConn supplies. Every
                    // later command takes its connection from m_sTrans.Connection so it stays
                    // inside this transaction.
                    SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    m_sTrans = objConn.BeginTransaction();
                    // Starts at 0, so under the UPDATE flag the tachograph insert is skipped and
                    // only the "iFlag == UPDATE" half of the later condition admits the equipment
                    // insert.
                    int iRetExecuteQry = 0;

                    if (iFlag == (int)mvo.VOVehicle.OPERATION_TYPE.INSERT)
                    {
                        // The existence check runs inside the same transaction. VehicleCode must
                        // be numeric text: Convert.ToInt32 throws on anything else, and the
                        // generic catch then rolls back and returns -179.
                        int check = CheckDTCOExist(Convert.ToInt32(inVOVehicle.VehicleCode), ref m_sTrans);
                        if (check == 0)
                        {
                            m_InsertEquipmentQry = "insert into kt_vehicle_tco_details (kf_veh_code,kf_equip_type_code,kf_two_drv_tco,kf_tco_id,kf_used_tco_chart,kf_meas_range,kf_cons_recording,kf_update_user,kf_update_date) values (" +
                                "@VehicleCode,@EquipTypeCode,";
                            // The two-driver column is written as a literal 1 only when
                            // DriverTachograph is exactly "true". The comparison is
                            // case-sensitive, so "True" or any other text writes 0.
                            if (inVOVehicle.DriverTachograph == "true")
                                m_InsertEquipmentQry += "1";
                            else
                                m_InsertEquipmentQry += "0";
                            m_InsertEquipmentQry += ",@TachographType,@UsedTachographChart," +
                                "@MeasuringRange,@ConsumptionRecording,@UserCode,Convert(datetime,getdate(),103))";
                            kpi.Logger.GetInstance().Log("Query = " + m_InsertEquipmentQry, "SaveTBEquipment", "DBMaster");

                            m_command = new SqlCommand();
                            m_command.Transaction = m_sTrans;
                            m_command.CommandText = m_InsertEquipmentQry;
                            m_command.Connection = m_sTrans.Connection;
                            AddParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
                            // The equipment type code is looked up inside the open transaction, so
                            // a lookup failure raises into the catch blocks and rolls back.
                            AddParameter(m_command, "@EquipTypeCode", GetEquipmentTypeCode(inVOVehicle.EquipmentType, ref m_sTrans));
                            AddParameter(m_command, "@TachographType", inVOVehicle.TachographType);
                            AddParameter(m_command, "@UsedTachographChart", inVOVehicle.UsedTachographChart);
                            AddParameter(m_command, "@MeasuringRange", inVOVehicle.MeasuringRange);
                            AddParameter(m_command, "@ConsumptionRecording", inVOVehicle.ConsumptionRecording);
                            AddParameter(m_command, "@UserCode", kpi.Globals.UserCode);
                            iRetExecuteQry = m_command.ExecuteNonQuery();
                        }
                        else
                        {
                            m_sTrans.Rollback();
                            return (int)kpi.ErrorCodes.DTCO_EXISTS;
                        }
                    }
                    else if (iFlag != (int)mvo.VOVehicle.OPERATION_TYPE.UPDATE)
                        return -111;

                    // Reached either after an INSERT-flag tachograph insert or with the UPDATE
                    // flag. An INSERT whose tachograph insert affected other than one row falls to
                    // the else branch, which rolls back and returns -179.
                    if (iRetExecuteQry == 1 || iFlag == (int)mvo.VOVehicle.OPERATION_TYPE.UPDATE)
                    {
                        m_InsertEquipmentQry = "";

                        // Both kf_update_date and KF_START_DATE come from getdate(). The style
                        // argument 103 has no effect on a datetime-to-datetime conversion, so both
                        // columns get the server's current date and time.
                        m_InsertEquipmentQry = "insert into kt_vehicle_equipment (kf_veh_code, kf_equip_type_code," +
                            "kf_equipment_comment, kf_update_user, kf_update_date, KF_START_DATE) values (" +
                             "@VehicleCode,@EquipTypeCode," +
                             "@EquipmentComments,@UserCode, Convert(datetime,getdate(),103), Convert(datetime,getdate(),103))";
                        kpi.Logger.GetInstance().Log("Query = " + m_InsertEquipmentQry, "SaveTBEquipment", "DBMaster");

                        m_command = new SqlCommand();
                        m_command.Transaction = m_sTrans;
                        m_command.CommandText = m_InsertEquipmentQry;
                        m_command.Connection = m_sTrans.Connection;
                        AddParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
                        AddParameter(m_command, "@EquipTypeCode", GetEquipmentTypeCode(inVOVehicle.EquipmentType, ref m_sTrans));
                        AddParameter(m_command, "@EquipmentComments", inVOVehicle.EquipmentComments);
                        AddParameter(m_command, "@UserCode", kpi.Globals.UserCode);
                        iRetExecuteQry = m_command.ExecuteNonQuery();
                        // Commits only when exactly one equipment row was inserted. Any other
                        // count undoes the tachograph insert as well.
                        if (iRetExecuteQry == 1)
                        {
                            m_sTrans.Commit();
                            return 0;
                        }
                        else
                        {
                            m_sTrans.Rollback();
                            return -179;
                        }
                    }
                    else
                    {
                        m_sTrans.Rollback();
                        return -179;
                    }
                }
                else
                    return (int)kpi.ErrorCodes.DB_DELETED;
            }
            catch (SqlException sqlex)
            {
                // Rolls back only if the transaction was begun. Failures in the timestamp read or
                // the date parsing happen earlier and leave m_sTrans null.
                if (m_sTrans != null)
                    m_sTrans.Rollback();
                kpi.Logger.GetInstance().Log("Error : " + sqlex.Message, "SaveTBEquipment", "DBMaster");
                // One specific SQL error number is reported as -202, and every other SQL error is
                // reported as -179. Both are logged with the server's message.
                if (sqlex.Number == -2147217873)
                    return -202;
                else
                    return -179;
            }
            catch (Exception ex)
            {
                if (m_sTrans != null)
                    m_sTrans.Rollback();
                kpi.Logger.GetInstance().Log("Error : " + ex.Message, "SaveTBEquipment", "DBMaster");
                return -179;
            }
        }
        #endregion // SaveTBEquipment

        #region UpdateVehicle
        /// <summary>
        /// Saves an edited vehicle and its equipment in one transaction. It updates kt_vehicle and
        /// renames the old registration number in the upload tables. When the site has changed it
        /// runs the site-change step. Then it updates equipment, or inserts it when an update fails
        /// and strOperation is not "Modify". It returns 0, DB_DATA_CHANGED, DB_DELETED, DTCO_EXISTS
        /// passed up from SaveEquipment, -1000, or -180.
        /// </summary>
        public int UpdateVehicle(ref mvo.VOVehicle inVOVehicle, int iFlag, string strOperation)
        {
            SqlTransaction m_sTrans = null;
            DataSet dsTemp = new DataSet();
            try
            {
                // The timestamp is fetched here but checked only after the two count queries
                // below.
                GetVehicleTimeStamp(inVOVehicle.VehicleCode, ref dsTemp);

                /*Checking the existing reg no in the impcoming upload logs*/
                SqlConnection objTemp = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The counts run on their own connection, outside the transaction that starts
                // later. They decide whether the rename updates run, and they are taken before the
                // vehicle row changes.
                SqlCommand sCmd = new SqlCommand();
                sCmd.CommandText = "Select count(*) from KT_VUFILE_DETAIL where KF_VEH_REG_NO = @RegNoOld";
                sCmd.Connection = objTemp;
                AddParameter(sCmd, "@RegNoOld", inVOVehicle.RegistrationNumber_Old);
                // count(*) always yields one scalar, which is converted to int by way of its
                // string form.
                int vu_count = System.Convert.ToInt32(sCmd.ExecuteScalar().ToString());
                // The same command is reused with new text. The @RegNoOld parameter is still
                // bound, so the second count filters on the same old registration number.
                sCmd.CommandText = "Select count(*) from KT_SVFILE_DETAIL where KF_VEH_REG_NO = @RegNoOld";
                int sv_count = System.Convert.ToInt32(sCmd.ExecuteScalar().ToString());

                // The counting connection is closed before GetConnection is called again for the
                // transaction's connection.
                objTemp.Close();

                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    string AppDateTime = "";
                    AppDateTime = kpi.Globals.strTimeStamp_Vehicle;

                    string chkDateTime = dsTemp.Tables[0].Rows[0][0].ToString();

                    // A timestamp mismatch returns before BeginTransaction, so no vehicle, upload
                    // or equipment row has been touched.
                    if (System.Convert.ToDateTime(chkDateTime).CompareTo(System.Convert.ToDateTime(AppDateTime)) != 0)
                    {
                        return (int)kpi.ErrorCodes.DB_DATA_CHANGED;
                    }

                    SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    m_sTrans = objConn.BeginTransaction();

                    //Vehicle table update
                    if (inVOVehicle.VehicleIDNo.Trim() == "" ){
                        // A blank or whitespace-only VehicleIDNo stores NULL in kf_veh_id_no.
                        // @VehicleIDNo is still bound later but goes unused in that case. A null
                        // VehicleIDNo throws on Trim after the transaction has begun, so the
                        // generic catch rolls back and returns -180.
                        m_UpdateQuery = "Update kt_vehicle set kf_veh_id_no = null, kf_veh_reg_no = @RegNo," +
                            "kf_veh_reg_date = ";
                    }
                    else
                        m_UpdateQuery = "Update kt_vehicle set kf_veh_id_no = @VehicleIDNo, kf_veh_reg_no = @RegNo," +
                        "kf_veh_reg_date = ";
                    // An empty date writes NULL. Any other value is parsed by StringToDate and
                    // embedded as dd/MM/yyyy text, which Convert style 103 reads day first, so the
                    // day and month order does not depend on the server's language setting.
                    if (inVOVehicle.RegistrationDate == "")
                        m_UpdateQuery += "null,";
                    else
                        m_UpdateQuery += "Convert(datetime,'" +
                        kpi.CommonFunctions.StringToDate(inVOVehicle.RegistrationDate).ToString("dd/MM/yyyy") + "',103),";
                    // When the global AssignedSiteChanged flag is set, the new site's valid-from
                    // date is today's date taken from the client clock (DateTime.Now), not the
                    // server clock.
                    if (kpi.Globals.GetInstance().AssignedSiteChanged)
                        m_UpdateQuery += " kf_site_valid_from = Convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103),";

                    // An empty Make or Model writes NULL. The two branches differ only in trailing
                    // spacing, and each ends with a comma so the next assignment can follow.
                    if (inVOVehicle.Make == "")
                        m_UpdateQuery += " kf_veh_make = null, ";
                    else
                        m_UpdateQuery += " kf_veh_make = @Make,";
                    if (inVOVehicle.Model == "")
                        m_UpdateQuery += " kf_veh_model = null, ";
                    else
                        m_UpdateQuery += " kf_veh_model = @Model,";
                    // Neither branch ends with a comma, because the next statement always adds
                    // ",kf_last_odometer_date = ", which keeps the SET list valid either way.
                    if (inVOVehicle.LastODOEntry == "")
                        m_UpdateQuery += "kf_last_odometer_entry = null";
                    else
                        m_UpdateQuery += "kf_last_odometer_entry = @LastODOEntry";
                    m_UpdateQuery += ",kf_last_odometer_date = ";
                    if (inVOVehicle.DateOfLastODOEntry == "")
                        m_UpdateQuery += "null,";
                    else
                        m_UpdateQuery += "Convert(datetime,'" +
                            kpi.CommonFunctions.StringToDate(inVOVehicle.DateOfLastODOEntry).ToString("dd/MM/yyyy") + "',103),";
                    // These columns are always set. The transport code is resolved by
                    // GetTransportCode when the parameters are bound, inside the same transaction.
                    m_UpdateQuery += "kf_site_code = @AssignedSite,kf_transport_type_code = " +
                    "@TransportCode" +
                    ",kf_txt = @Comments, kf_veh_type = @VehicleType,kf_update_user = @UserCode, kf_update_date = Convert(datetime, getdate(),103), KF_REG_COUNTRY = @RegCountry, KF_TYRE_SIZE = @TyreSize,";
                    // An empty purchase or disposal date writes NULL. Other values go through
                    // StringToDate and style 103, as with the registration date.
                    if (inVOVehicle.PurchaseDate == "")
                        m_UpdateQuery += "KF_PURCHASE_DATE = null,";
                    else
                        m_UpdateQuery += "KF_PURCHASE_DATE = Convert(datetime,'" + kpi.CommonFunctions.StringToDate(inVOVehicle.PurchaseDate).ToString("dd/MM/yyyy") + "',103),";
                    if (inVOVehicle.DisposalDate == "")
                        m_UpdateQuery += "KF_DISPOSAL_DATE = null,";
                    else
                        m_UpdateQuery += "KF_DISPOSAL_DATE = Convert(datetime,'" + kpi.CommonFunctions.StringToDate(inVOVehicle.DisposalDate).ToString("dd/MM/yyyy") + "',103),";
                    if (inVOVehicle.VIN == "")
                        m_UpdateQuery += "KF_VIN = null,";
                    else
                        m_UpdateQuery += "KF_VIN = @VIN,";
                    // Replace swaps commas for points on the server, so a value typed with a
                    // decimal comma such as "12,5" reaches these columns as "12.5".
                    m_UpdateQuery += "KF_HARSHBRK_BORDER = @HarshBkBorder, KF_TARGET_CONS = Replace(" +
                        "@TargetCons, ',', '.'), KF_FREIGHT_CAP = @FreightCap, KF_NET_LOAD = Replace(" +
                        "@NetLoad, ',', '.'), KF_MAXIMUM_WEIGHT = Replace(@MaxWeight, ',', '.'), KF_GREENBAND_RPMMIN = " +
                        "@GreenBandMin, KF_GREENBAND_RPMMAX = @GreenBandMax, KF_IDLERANGE_RPMMIN = @IdleRangeMin" +
                        ", KF_IDLERANGE_RPMMAX = @IdleRangeMax where kf_veh_code = @VehicleCode";
                    kpi.Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateVehicle", "DBMaster");

                    m_command = new SqlCommand();
                    m_command.Transaction = m_sTrans;
                    m_command.CommandText = m_UpdateQuery;
                    m_command.Connection = m_sTrans.Connection;
                    // Every parameter is bound, even those whose columns were set to NULL above.
                    // Parameters that the text never references are ignored by SQL Server.
                    AddParameter(m_command, "@VehicleIDNo", inVOVehicle.VehicleIDNo);
                    AddParameter(m_command, "@RegNo", inVOVehicle.RegistrationNumber);
                    AddParameter(m_command, "@Make", inVOVehicle.Make);
                    AddParameter(m_command, "@Model", inVOVehicle.Model);
                    AddParameter(m_command, "@LastODOEntry", inVOVehicle.LastODOEntry);
                    AddParameter(m_command, "@AssignedSite", inVOVehicle.AssignedSite);
                    AddParameter(m_command, "@TransportCode", GetTransportCode(inVOVehicle.TransportType, ref m_sTrans));
                    AddParameter(m_command, "@Comments", inVOVehicle.Comments);
                    AddParameter(m_command, "@VehicleType", inVOVehicle.VehicleType);
                    AddParameter(m_command, "@UserCode", kpi.Globals.UserCode);
                    AddParameter(m_command, "@RegCountry", inVOVehicle.RegCountry);
                    AddParameter(m_command, "@TyreSize", inVOVehicle.TyreSize);
                    AddParameter(m_command, "@VIN", inVOVehicle.VIN);
                    AddParameter(m_command, "@HarshBkBorder", inVOVehicle.HarshBkBorder);
                    AddParameter(m_command, "@TargetCons", inVOVehicle.TargetCons);
                    AddParameter(m_command, "@FreightCap", inVOVehicle.FreightCap);
                    AddParameter(m_command, "@NetLoad", inVOVehicle.NetLoad);
                    AddParameter(m_command, "@MaxWeight", inVOVehicle.MaxWeight);
                    AddParameter(m_command, "@GreenBandMin", inVOVehicle.GreenBandMin);
                    AddParameter(m_command, "@GreenBandMax", inVOVehicle.GreenBandMax);
                    AddParameter(m_command, "@IdleRangeMin", inVOVehicle.IdleRangeMin);
                    AddParameter(m_command, "@IdleRangeMax", inVOVehicle.IdleRangeMax);
                    AddParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
                    // Exactly one row is expected, matched by kf_veh_code. 0 means no vehicle row
                    // has that code.
                    m_iRetExecuteQry = m_command.ExecuteNonQuery();

                    // The registration renames run only after the vehicle row itself was updated.
                    if (m_iRetExecuteQry == 1)
                    {
                        //VU or SV Files Upload Reg  no Updation
                        if (vu_count > 0)
                        {
                            m_command = new SqlCommand();
                            m_command.Transaction = m_sTrans;
                            // Renames every VU upload row that carries the old registration
                            // number. Because it runs inside the transaction, a later rollback
                            // undoes it.
                            m_command.CommandText = "UPDATE KT_VUFILE_DETAIL SET KF_VEH_REG_NO = @RegNo" +
                                                        " WHERE KF_VEH_REG_NO = @RegNoOld";
                            m_command.Connection = m_sTrans.Connection;
                            AddParameter(m_command, "@RegNo", inVOVehicle.RegistrationNumber);
                            AddParameter(m_command, "@RegNoOld", inVOVehicle.RegistrationNumber_Old);
                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                        }
                        if (sv_count > 0)
                        {
                            m_command = new SqlCommand();
                            m_command.Transaction = m_sTrans;
                            // Does the same rename for the SV upload rows. Its row count replaces
                            // the VU count in m_iRetExecuteQry.
                            m_command.CommandText = "UPDATE KT_SVFILE_DETAIL SET KF_VEH_REG_NO =@RegNo" +
                                " WHERE KF_VEH_REG_NO = @RegNoOld";
                            m_command.Connection = m_sTrans.Connection;
                            AddParameter(m_command, "@RegNo", inVOVehicle.RegistrationNumber);
                            AddParameter(m_command, "@RegNoOld", inVOVehicle.RegistrationNumber_Old);
                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                        }
                    }
                    // Tests the count of the last statement run, as described at m_iRetExecuteQry.
                    if (m_iRetExecuteQry > 0)
                    {
                        if (kpi.Globals.GetInstance().AssignedSiteChanged)
                        {
                            int fchange = FileChanges_Vehicle(ref inVOVehicle, ref m_sTrans);

                            int iResult = VehicleAssignedSiteChanged(ref inVOVehicle, ref m_sTrans);
                            // A non-zero result from the site-change step rolls back and returns
                            // -180.
                            if (iResult != 0)
                            {
                                m_sTrans.Rollback();
                                return -180;
                            }

                            // The equipment step runs when an equipment type is named or when the
                            // flag is DTCO. Otherwise the vehicle update is committed on its own.
                            if ((inVOVehicle.EquipmentType != "" && inVOVehicle.EquipmentType != null) ||
                                iFlag == (int)mvo.VOVehicle.OPERATION_TYPE.DTCO)
                            {
                                // With "Modify", a failed equipment update is final and the whole
                                // transaction is rolled back.
                                if (strOperation == "Modify")
                                {
                                    int result = UpdateEquipment(ref inVOVehicle, m_sTrans, iFlag);
                                    if (result != 0)
                                    {
                                        m_sTrans.Rollback();
                                        return -180;
                                    }
                                    else
                                    {
                                        m_sTrans.Commit();
                                        // AssignedSiteChanged is cleared only after a commit, so a
                                        // rolled-back save leaves it set and a retry writes the
                                        // site change again.
                                        kpi.Globals.GetInstance().AssignedSiteChanged = false;
                                        return 0;
                                    }
                                }
                                else
                                {
                                    // For any operation other than "Modify", the code tries an
                                    // update first. When no matching row exists, UpdateEquipment
                                    // returns -181, and SaveEquipment then inserts the equipment
                                    // in the same transaction.
                                    int result = UpdateEquipment(ref inVOVehicle, m_sTrans, iFlag);
                                    if (result != 0)
                                    {
                                        int ret = SaveEquipment(ref inVOVehicle, ref m_sTrans, iFlag);
                                        if (ret == 0)
                                        {
                                            m_sTrans.Commit();
                                            kpi.Globals.GetInstance().AssignedSiteChanged = false;
                                            return 0;
                                        }
                                        else if (ret == (int)kpi.ErrorCodes.DTCO_EXISTS)
                                        {
                                            // DTCO_EXISTS is passed up unchanged so the caller can
                                            // tell it apart from the general -180.
                                            return (int)kpi.ErrorCodes.DTCO_EXISTS;
                                        }
                                        else
                                        {
                                            m_sTrans.Rollback();
                                            return -180;
                                        }
                                    }
                                    else
                                    {
                                        m_sTrans.Commit();
                                        kpi.Globals.GetInstance().AssignedSiteChanged = false;
                                        return 0;
                                    }
                                }
                            }
                            else
                            {
                                // With no equipment step, the vehicle update, the renames and the
                                // site change are committed together.
                                m_sTrans.Commit();
                                kpi.Globals.GetInstance().AssignedSiteChanged = false;
                                return 0;
                            }
                        }
                        else
                        {
                            // As in the site-changed branch above, an empty or missing
                            // EquipmentType skips the equipment step unless the flag is DTCO.
                            if ((inVOVehicle.EquipmentType != "" && inVOVehicle.EquipmentType != null) ||
                                iFlag == (int)mvo.VOVehicle.OPERATION_TYPE.DTCO)
                            {
                                // Mirrors the site-changed branch but never touches
                                // AssignedSiteChanged, which is already false on this path.
                                if (strOperation == "Modify")
                                {
                                    int result = UpdateEquipment(ref inVOVehicle, m_sTrans, iFlag);
                                    if (result != 0)
                                    {
                                        m_sTrans.Rollback();
                                        return -180;
                                    }
                                    else
                                    {
                                        m_sTrans.Commit();
                                        return 0;
                                    }
                                }
                                else
                                {
                                    int result = UpdateEquipment(ref inVOVehicle, m_sTrans, iFlag);
                                    if (result != 0)
                                    {
                                        int ret = SaveEquipment(ref inVOVehicle, ref m_sTrans, iFlag);
                                        if (ret == 0)
                                        {
                                            m_sTrans.Commit();
                                            return 0;
                                        }
                                        else if (ret == (int)kpi.ErrorCodes.DTCO_EXISTS)
                                        {
                                            return (int)kpi.ErrorCodes.DTCO_EXISTS;
                                        }
                                        else
                                        {
                                            m_sTrans.Rollback();
                                            return -180;
                                        }
                                    }
                                    else
                                    {
                                        m_sTrans.Commit();
                                        return 0;
                                    }
                                }
                            }
                            else
                            {
                                m_sTrans.Commit();
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the vehicle update affected no row, for example when no row
                        // matches kf_veh_code, or when the last rename affected none.
                        m_sTrans.Rollback();
                        return -180;
                    }
                }
                else
                    return (int)kpi.ErrorCodes.DB_DELETED;
            }
            catch (SqlException sqlex)
            {

                // Rolls back only a transaction that was begun. Errors in the count queries or the
                // timestamp parse happen earlier and skip this.
                if (m_sTrans != null)
                    m_sTrans.Rollback();
                kpi.Logger.GetInstance().Log("Error : " + sqlex.Message, "UpdateVehicle", "DBMaster");
                // A constraint conflict (SQL error 547, such as a deleted site) is reported as
                // -1000. Every other SQL error is reported as -180.
                if (sqlex.Number == 547)
                    return -1000;
                else
                    return -180;
            }
            catch (Exception ex)
            {
                if (m_sTrans != null)
                    m_sTrans.Rollback();
                kpi.Logger.GetInstance().Log("Error : " + ex.Message, "UpdateVehicle", "DBMaster");
                return -180;
            }
        }
        #endregion // UpdateVehicle

        #region UpdateEquipment
        /// <summary>
        /// Runs on the caller's transaction and never commits or rolls back; the caller acts on the
        /// result. The INSERT flag updates the tachograph details and then the equipment comment,
        /// UPDATE updates the comment only, and any other flag updates the DTCO details and then
        /// the equipment dates. Every failure, including an exception, returns -181.
        /// </summary>
        public int UpdateEquipment(ref mvo.VOVehicle inVOVehicle, SqlTransaction inTrans, int iFlag)
        {
            try
            {
                // The INSERT flag here updates the tachograph details row that an earlier
                // SaveTBEquipment inserted.
                if (iFlag == (int)mvo.VOVehicle.OPERATION_TYPE.INSERT)
                {
                    m_UpdateEquipmentQry = "update kt_vehicle_tco_details set kf_two_drv_tco = ";

                    if (inVOVehicle.DriverTachograph == "true")
                        m_UpdateEquipmentQry += "1,";
                    else
                        m_UpdateEquipmentQry += "0,";
                    // Empty or null values become "0" on inVOVehicle itself, so the caller sees
                    // the defaulted values after the call.
                    if (inVOVehicle.MeasuringRange == "" || inVOVehicle.MeasuringRange == null)
                        inVOVehicle.MeasuringRange = "0";
                    if (inVOVehicle.ConsumptionRecording == "" || inVOVehicle.ConsumptionRecording == null)
                        inVOVehicle.ConsumptionRecording = "0";
                    m_UpdateEquipmentQry += "kf_tco_id = @TachographType, kf_used_tco_chart = @UsedTachographChart" +
                        ",kf_meas_range = @MeasuringRange, kf_cons_recording = @ConsumptionRecording" +
                        " where kf_veh_code = @VehicleCode";
                    kpi.Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");

                    m_command = new SqlCommand();
                    m_command.Transaction = inTrans;
                    m_command.CommandText = m_UpdateEquipmentQry;
                    m_command.Connection = inTrans.Connection;
                    AddParameter(m_command, "@TachographType", inVOVehicle.TachographType);
                    AddParameter(m_command, "@UsedTachographChart", inVOVehicle.UsedTachographChart);
                    AddParameter(m_command, "@MeasuringRange", inVOVehicle.MeasuringRange);
                    AddParameter(m_command, "@ConsumptionRecording", inVOVehicle.ConsumptionRecording);
                    AddParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
                    int iRetExecuteQry = m_command.ExecuteNonQuery();
                    // The comment update runs only when exactly one tachograph row changed.
                    if (iRetExecuteQry == 1)
                    {
                        // The equipment row is matched by vehicle code and by the type code looked
                        // up from its description. A description with no master row makes the
                        // subquery NULL, so no row matches and the method returns -181. A
                        // description that matches several master rows raises a SQL error, which
                        // is also reported as -181.
                        m_UpdateEquipmentQry = "update kt_vehicle_equipment set kf_equipment_comment = @EquipmentComments" +
                            ",kf_update_user=@UserCode where kf_veh_code = @VehicleCode" +
                            " and KF_EQUIP_TYPE_CODE = (select KF_EQUIP_TYPE_CODE from KT_EQUIPMENT_MASTER where KF_EQUIP_TYPE_DESC = " +
                            "@EquipmentType)";
                        kpi.Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");

                        m_command = new SqlCommand();
                        m_command.Transaction = inTrans;
                        m_command.CommandText = m_UpdateEquipmentQry;
                        m_command.Connection = inTrans.Connection;
                        AddParameter(m_command, "@EquipmentComments", inVOVehicle.EquipmentComments);
                        AddParameter(m_command, "@UserCode", kpi.Globals.UserCode);
                        AddParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
                        AddParameter(m_command, "@EquipmentType", inVOVehicle.EquipmentType);
                        iRetExecuteQry = m_command.ExecuteNonQuery();
                        if (iRetExecuteQry == 1)
                        {
                            return 0;
                        }
                        else
                            return -181;
                    }
                    else
                        return -181;
                }
                else if (iFlag == (int)mvo.VOVehicle.OPERATION_TYPE.UPDATE)
                {
                    // Updates only the equipment comment. The matching rules are the same as in
                    // the INSERT path.
                    m_UpdateEquipmentQry = "update kt_vehicle_equipment set kf_equipment_comment = @EquipmentComments" +
                            ",kf_update_user=@UserCode where kf_veh_code = @VehicleCode" +
                            " and KF_EQUIP_TYPE_CODE = (select KF_EQUIP_TYPE_CODE from KT_EQUIPMENT_MASTER where KF_EQUIP_TYPE_DESC = " +
                            "@EquipmentType)";
                    kpi.Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");

                    m_command = new SqlCommand();
                    m_command.Transaction = inTrans;
                    m_command.CommandText = m_UpdateEquipmentQry;
                    m_command.Connection = inTrans.Connection;
                    AddParameter(m_command, "@EquipmentComments", inVOVehicle.EquipmentComments);
                    AddParameter(m_command, "@UserCode", kpi.Globals.UserCode);
                    AddParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
                    AddParameter(m_command, "@EquipmentType", inVOVehicle.EquipmentType);
                    int iRetExecuteQry = m_command.ExecuteNonQuery();
                    if (iRetExecuteQry == 1)
                    {
                        return 0;
                    }
                    else
                        return -181;
                }
                else
                {
                    m_UpdateEquipmentQry = null;
                    // Updates the DTCO details row matched by DTCOID. Exactly one row must change
                    // before the equipment dates are touched.
                    m_UpdateEquipmentQry = "update KT_VEHICLE_DTCO_DETAILS set KF_SPEED_PROFILE = @SpeedProfile" +
                        ", KF_RPM_PROFILE = @RPMProfile" +
                        ", KF_STATUS1 = @StatusOne" +
                        ", KF_STATUS1_VALUE = @StatusOneValue" +
                        ", KF_STATUS2 = @StatusTwo" +
                        ", KF_STATUS2_VALUE = @StatusTwoValue" +
                        ", KF_UPDATE_USER = @UserCode" +
                        ", KF_UPDATE_DATE = convert(datetime, getdate(),103) where KF_DTCO_ID = @DTCOID";
                    kpi.Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");
                    m_command = new SqlCommand();
                    m_command.Transaction = inTrans;
                    m_command.CommandText = m_UpdateEquipmentQry;
                    m_command.Connection = inTrans.Connection;
                    AddParameter(m_command, "@SpeedProfile", inVOVehicle.SpeedProfile);
                    AddParameter(m_command, "@RPMProfile", inVOVehicle.RPMProfile);
                    AddParameter(m_command, "@StatusOne", inVOVehicle.StatusOne);
                    AddParameter(m_command, "@StatusOneValue", inVOVehicle.StatusOneValue);
                    AddParameter(m_command, "@StatusTwo", inVOVehicle.StatusTwo);
                    AddParameter(m_command, "@StatusTwoValue", inVOVehicle.StatusTwoValue);
                    AddParameter(m_command, "@UserCode", kpi.Globals.UserCode);
                    AddParameter(m_command, "@DTCOID", inVOVehicle.DTCOID);
                    int iRetExecuteQry = m_command.ExecuteNonQuery();
                    if (iRetExecuteQry == 1)
                    {
                        // Runs before the start date is rewritten. Any equipment end date that
                        // equals the previous DTCO start date moves to the new start date.
                        CheckStartDate(inTrans, inVOVehicle);

                        m_UpdateEquipmentQry = null;

                        // DTCOStartDate goes to its short date string, back through StringToDate,
                        // and then to dd/MM/yyyy text for style 103.
                        m_UpdateEquipmentQry = "update kt_vehicle_equipment set KF_START_DATE = Convert(datetime,'" +
                            kpi.CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate.ToShortDateString()).ToString("dd/MM/yyyy") + "',103),";
                        // A missing, empty or blank end date clears KF_END_DATE. Any other value
                        // must be readable by StringToDate.
                        if (inVOVehicle.DTCOEndDate == null || inVOVehicle.DTCOEndDate.Trim() == "")
                        {
                            // The equipment row is matched by KF_DTCO_ID, and only the end date
                            // differs between the two branches.
                            m_UpdateEquipmentQry += "KF_END_DATE = null where KF_DTCO_ID = @DTCOID";
                        }
                        else
                        {
                            m_UpdateEquipmentQry += "KF_END_DATE = Convert(datetime,'" +
                                kpi.CommonFunctions.StringToDate(inVOVehicle.DTCOEndDate).ToString("dd/MM/yyyy") + "',103) where KF_DTCO_ID = @DTCOID";
                        }
                        kpi.Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");
                        m_command = new SqlCommand();
                        m_command.Transaction = inTrans;
                        m_command.CommandText = m_UpdateEquipmentQry;
                        m_command.Connection = inTrans.Connection;
                        AddParameter(m_command, "@DTCOID", inVOVehicle.DTCOID);
                        iRetExecuteQry = m_command.ExecuteNonQuery();
                        // Only a single matched equipment row counts as success. Zero or several
                        // rows return -181.
                        if (iRetExecuteQry == 1)
                            return 0;
                        else
                            return -181;
                    }
                    else
                        return -181;
                }
            }
            catch (SqlException sqlex)
            {
                // Only logs and returns -181. Rolling back is left to the caller, which owns
                // inTrans.
                kpi.Logger.GetInstance().Log("Error : " + sqlex.Message, "UpdateEquipment", "DBMaster");
                return -181;
            }
            catch (Exception ex)
            {
                kpi.Logger.GetInstance().Log("Error : " + ex.Message, "UpdateEquipment", "DBMaster");
                return -181;
            }
        }
        /// <summary>
        /// Runs one batch: if any equipment row for the vehicle ends on the previous DTCO start
        /// date, those rows' end date becomes the new start date. Dates are compared by day only,
        /// because KF_END_DATE goes through 10-character style-103 text and back, which drops the
        /// time. For example, an end date at 14:30 matches a previous start date on the same day.
        /// It returns the row count that SqlClient reports, or -181 on any exception.
        /// </summary>
        private int CheckStartDate(SqlTransaction inTrans, mvo.VOVehicle inVOVehicle)
        {
            try
            {
                DataSet dsTemp = new DataSet();
                // This overwrites the shared query field. UpdateEquipment rebuilds its own text
                // right after this call returns.
                m_UpdateEquipmentQry = null;

                m_UpdateEquipmentQry = "if exists(SELECT * FROM KT_VEHICLE_EQUIPMENT WHERE convert(datetime,CONVERT(nvarchar(10), KF_END_DATE, 103),103) = convert(datetime,CONVERT(nvarchar(10), '" + kpi.CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate_Prev.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103),103) and kf_veh_code=@VehicleCode) UPDATE KT_VEHICLE_EQUIPMENT SET kf_end_date = CONVERT(datetime, '" + kpi.CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103) WHERE convert(datetime,CONVERT(nvarchar(10), KF_END_DATE, 103),103) = convert(datetime,CONVERT(nvarchar(10), '" + kpi.CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate_Prev.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103),103) AND kf_veh_code = @VehicleCode";

                // The query is logged under the UpdateEquipment name, while errors below are
                // logged under CheckStartDate.
                kpi.Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");
                SqlCommand SqlCmd = new SqlCommand();
                SqlCmd.Transaction = inTrans;
                SqlCmd.CommandText = m_UpdateEquipmentQry;
                SqlCmd.Connection = inTrans.Connection;
                AddParameter(SqlCmd, "@VehicleCode", inVOVehicle.VehicleCode);
                // The command runs inside the caller's transaction, so its change is undone if
                // that transaction rolls back.
                return SqlCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Catches every exception type and returns -181, and the caller in UpdateEquipment
                // carries on without checking it.
                kpi.Logger.GetInstance().Log("Error : " + ex.Message, "CheckStartDate", "DBMaster");
                return -181;
            }
        }
        #endregion // UpdateEquipment
    }
}
