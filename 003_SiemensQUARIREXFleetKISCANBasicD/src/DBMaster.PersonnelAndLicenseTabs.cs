/*
 * Checks and saves vehicle, driver and licence data through the "CompanyDBSQL" connection for the
 * DBMaster data layer. The two check methods run a short chain of SELECT queries for one vehicle
 * code. Each query runs only when the one before it found rows, and the outcome is reduced to 0 or
 * 1, or to an error code when an exception is caught. The three driver methods first compare the
 * driver's stored timestamp with the one held in Globals. They then build one UPDATE or INSERT
 * text piece by piece, run it inside a transaction and commit only on the expected row count.
 * Query text and the command object are kept in instance fields shared with the rest of DBMaster
 * and are rebuilt on every call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer 
{
    public partial class DBMaster
    {
        /// <summary>
        /// Returns 1 only when some equipment row ended on the previous DTCO start date and no
        /// equipment row for the vehicle starts on or before the new DTCO start date. Every other
        /// outcome gives 0, and an exception gives the UPDATE_VEHICLE_FAILED code.
        /// </summary>
        public int CheckStartDateRange(VOVehicle inVOVehicle)
        {
            try
            {
                DataSet myDataSet = new DataSet();
                // The connection is taken by name from the DBConn singleton and is not opened
                // here; SqlDataAdapter.Fill opens a closed connection itself and restores its
                // state afterwards.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_SelectEquipmentQry = null;
                // Converting a column to nvarchar(10) with style 103 and back to datetime drops
                // the time part, so an end date recorded at 14:30 matches the previous start date
                // of the same calendar day at midnight. The literal is written as dd/MM/yyyy to
                // agree with style 103, and only the vehicle code is a parameter.
                m_SelectEquipmentQry = "SELECT * FROM KT_VEHICLE_EQUIPMENT WHERE (convert(datetime,CONVERT(nvarchar(10), KF_END_DATE, 103),103) = convert(datetime,CONVERT(nvarchar(10), '" + CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate_Prev.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103),103)) and kf_veh_code=@VehicleCode";
                Logger.GetInstance().Log("Query = " + m_SelectEquipmentQry, "checkStartDateRange", "DBMaster");
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.CommandText = m_SelectEquipmentQry;
                myCommand1.Connection = myConnection;
                myCommand1.Parameters.AddWithValue("@VehicleCode", inVOVehicle.VehicleCode);
                SqlDataAdapter myDataAdapter = new SqlDataAdapter(myCommand1);
                myDataSet.Clear();
                myDataAdapter.Fill(myDataSet, "kt_vehicle_equipment");
                // If no equipment ended on the previous start date there is nothing to check
                // against, and the method returns 0 at once.
                if (myDataSet.Tables["kt_vehicle_equipment"].Rows.Count > 0)
                {
                    m_SelectEquipmentQry = null;
                    // This applies the same day-only comparison to KF_START_DATE against the new
                    // DTCO start date. Any matching row makes the result 0.
                    m_SelectEquipmentQry = "select * from KT_VEHICLE_EQUIPMENT WHERE (convert(datetime,CONVERT(nvarchar(10), KF_START_DATE, 103),103) <= convert(datetime,CONVERT(nvarchar(10), '" + CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103),103)) and kf_veh_code=@VehicleCode";
                    Logger.GetInstance().Log("Query = " + m_SelectEquipmentQry, "checkStartDateRange", "DBMaster");
                    SqlCommand myCommand2 = new SqlCommand();
                    myCommand2.CommandText = m_SelectEquipmentQry;
                    myCommand2.Connection = myConnection;
                    myCommand2.Parameters.AddWithValue("@VehicleCode", inVOVehicle.VehicleCode);
                    SqlDataAdapter myDataAdapter1 = new SqlDataAdapter(myCommand2);
                    // Clear empties the table that the first query filled. Without it, Fill would
                    // add the second query's rows to the first query's rows, and the count below
                    // would mix both results.
                    myDataSet.Clear();
                    myDataAdapter1.Fill(myDataSet, "kt_vehicle_equipment");
                    if (myDataSet.Tables["kt_vehicle_equipment"].Rows.Count > 0)
                        return 0;
                    return 1;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                // Every exception, including one from parsing the dates built into the query text,
                // is logged and mapped to this single code.
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckStartDateRange", "DBMaster");
                return ((int)Constants.ERROR_CODE.UPDATE_VEHICLE_FAILED);
            }
        }

        /// <summary>
        /// Returns 1 when chart data exists that a change of DTCO start date would touch, otherwise
        /// 0, and returns UPDATE_VEHICLE_FAILED on an exception. Three queries run in turn, each
        /// only when the previous one found rows.
        /// </summary>
        public int CheckChartExists(VOVehicle inVOVehicle)
        {
            try
            {
                DataSet myDataSet = new DataSet();
                bool chartExists = false;
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                m_UpdateEquipmentQry = null;                
                // First gate: a vehicle with no rows in kt_vehicle_tco_details returns 0 with no
                // further queries. All three queries fill the DataSet under the table name
                // kt_vehicle_equipment, so one DataTable is reused and cleared each time.
                m_SelectEquipmentQry = "Select * from kt_vehicle_tco_details where kf_veh_code=@VehicleCode";
                Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandText = m_SelectEquipmentQry;
                myCommand.Parameters.AddWithValue("@VehicleCode", inVOVehicle.VehicleCode);
                SqlDataAdapter myDataAdapter = new SqlDataAdapter(myCommand);
                myDataSet.Clear();
                myDataAdapter.Fill(myDataSet, "kt_vehicle_equipment");
                if (myDataSet.Tables["kt_vehicle_equipment"].Rows.Count == 0)
                    return 0;                         
                
                m_UpdateEquipmentQry = null;
                // Second gate, the same as the first query of CheckStartDateRange: equipment for
                // the vehicle whose end date falls on the day of the previous DTCO start date.
                m_UpdateEquipmentQry = "SELECT * FROM KT_VEHICLE_EQUIPMENT WHERE (convert(datetime,CONVERT(nvarchar(10), KF_END_DATE, 103),103) = convert(datetime,CONVERT(nvarchar(10), '" + CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate_Prev.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103),103)) and kf_veh_code=@VehicleCode";
                Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandText = m_UpdateEquipmentQry;
                myCommand.Parameters.AddWithValue("@VehicleCode", inVOVehicle.VehicleCode);
                myDataAdapter = new SqlDataAdapter(myCommand);
                myDataSet.Clear();
                myDataAdapter.Fill(myDataSet, "kt_vehicle_equipment");
                if (myDataSet.Tables["kt_vehicle_equipment"].Rows.Count > 0)
                    chartExists = true;
                else
                    chartExists = false;
                if (chartExists)
                {
                    m_UpdateEquipmentQry = null;
                    // Joins charts to the vehicle's equipment of type code 1. It keeps charts
                    // whose finish date is before the equipment end date and lies between the new
                    // and the previous DTCO start dates, both ends included. SQL BETWEEN returns
                    // nothing when its lower bound is later than its upper bound, so a new start
                    // date after the previous one yields 0 here.
                    m_UpdateEquipmentQry = "SELECT * FROM KT_CHART_DRIVER_VEHICLE a,KT_VEHICLE_EQUIPMENT b WHERE CONVERT(datetime,KF_CHART_FN_DT,103) < convert(datetime,kf_end_date,103) and CONVERT(datetime,KF_CHART_FN_DT,103) between CONVERT(datetime, '" + CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103) and CONVERT(datetime, '" + CommonFunctions.StringToDate(inVOVehicle.DTCOStartDate_Prev.ToShortDateString()).ToString("dd/MM/yyyy") + "', 103) and a.kf_veh_code=@VehicleCode and a.kf_veh_code = b.kf_veh_code and b.kf_equip_type_code = 1";
                    myDataSet.Clear();
                    Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipment", "DBMaster");
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandText = m_UpdateEquipmentQry;
                    myCommand.Parameters.AddWithValue("@VehicleCode", inVOVehicle.VehicleCode);
                    myDataAdapter = new SqlDataAdapter(myCommand);
                    myDataSet.Clear();
                    myDataAdapter.Fill(myDataSet, "kt_vehicle_equipment");
                    if (myDataSet.Tables["kt_vehicle_equipment"].Rows.Count > 0)
                        chartExists = true;
                    else
                        chartExists = false;
                }
                // When the second gate finds no equipment, chartExists keeps the false value set
                // from that query and the method returns 0.
                return (chartExists ? 1 : 0);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckChartExists", "DBMaster");
                return ((int)Constants.ERROR_CODE.UPDATE_VEHICLE_FAILED);
            }
        }

        /// <summary>
        /// Saves the personnel tab for one driver. A timestamp mismatch returns RECORD_DELETED and
        /// a missing driver returns RECORD_NOT_EXISTS. The update is committed only when exactly
        /// one row changes.
        /// </summary>
        public int UpdateTBPersonnel(ref VODriver inVODriver)
        {
            SqlTransaction myTransaction = null;
            DataSet myDataSet = new DataSet();
            try
            {
                // GetDriverTimeStamp fills myDataSet, and the first column of its first row is
                // read as the driver's last-change timestamp.
                GetDriverTimeStamp(inVODriver.DriverCode, ref myDataSet);
                if (myDataSet.Tables[0].Rows.Count > 0)
                {
                    // Both sides go through Convert.ToDateTime, so the same instant written in
                    // different text forms compares equal. An unparsable value throws before any
                    // transaction exists and ends in the general catch as UPDATE_DRIVER_FAILED.
                    if (Convert.ToDateTime(myDataSet.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp)) != 0)
                    {
                        return ((int)Constants.ERROR_CODE.RECORD_DELETED);
                    }
                    SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    // Everything below runs on this transaction, and each exit path either commits
                    // it or rolls it back.
                    myTransaction = myConnection.BeginTransaction();
                    List<SqlParameter> parameters = new List<SqlParameter>();
                    // The statement text is built in column order. Each optional part below
                    // appends its own value and trailing comma, so the pieces must stay in this
                    // sequence for the SQL to parse.
                    m_UpdateQuery = "Update kt_driver set kf_address_line1 = @Address1," +
                                    "kf_address_line2 = @Address2," +
                                    "kf_street = @Street, " +
                                    "kf_post_code = @PostalCode," +
                                    "kf_city = @City, " +
                                    "kf_email_id = @EMail," +
                                    "kf_phone_no = @Phone, " +
                                    "kf_national_ins_no = @InsuranceNo," +
                                    "kf_nationality = ";
                    // Null text fields are sent as empty strings. Only the fields handled by the
                    // branches below can be written as NULL.
                    parameters.Add(new SqlParameter("@Address1", inVODriver.Address1 ?? ""));
                    parameters.Add(new SqlParameter("@Address2", inVODriver.Address2 ?? ""));
                    parameters.Add(new SqlParameter("@Street", inVODriver.Street ?? ""));
                    parameters.Add(new SqlParameter("@PostalCode", inVODriver.PostalCode ?? ""));
                    parameters.Add(new SqlParameter("@City", inVODriver.City ?? ""));
                    parameters.Add(new SqlParameter("@EMail", inVODriver.EMail ?? ""));
                    parameters.Add(new SqlParameter("@Phone", inVODriver.Phone ?? ""));
                    parameters.Add(new SqlParameter("@InsuranceNo", inVODriver.InsuranceNo ?? ""));
                    // An empty nationality writes NULL. Any other value is first mapped by
                    // GetCountryCode, which replaces the ref string before it becomes the
                    // parameter.
                    if (inVODriver.Nationality == "")
                    {
                        m_UpdateQuery += "NULL,";
                    }
                    else
                    {
                        string Code = inVODriver.Nationality;
                        GetCountryCode(ref Code);
                        m_UpdateQuery += "@Nationality,";
                        parameters.Add(new SqlParameter("@Nationality", Code ?? ""));
                    }
                    if (inVODriver.DateOfBirth == "")
                    {
                        m_UpdateQuery += "kf_dob = null";
                    }
                    else
                    {
                        DateTime date = Convert.ToDateTime(inVODriver.DateOfBirth);
                        // The date of birth is parsed with Convert.ToDateTime, passed through
                        // StringToDate_Long and written as MM/dd/yyyy with style 101. Licence
                        // dates instead use dd/MM/yyyy with style 103, and in both cases the
                        // format and the style number must change together.
                        m_UpdateQuery += "kf_dob = Convert(datetime,'" + CommonFunctions.StringToDate_Long(date.ToLongDateString()).ToString("MM/dd/yyyy") + "',101)";
                    }
                    m_UpdateQuery += ",kf_mar_status = @MaritalStatus, kf_birthplace = @BirthPlace," +
                                     "kf_no_children = ";
                    parameters.Add(new SqlParameter("@MaritalStatus", inVODriver.MaritalStatus ?? ""));
                    parameters.Add(new SqlParameter("@BirthPlace", inVODriver.BirthPlace ?? ""));
                    // An empty children count is stored as 0. Any other text must parse as an
                    // integer: "2" appends 2, while "two" throws a FormatException, which is
                    // caught below and returns UPDATE_DRIVER_FAILED after a rollback.
                    if (inVODriver.Children == "")
                    {
                        m_UpdateQuery += 0;
                    }
                    else
                    {
                        m_UpdateQuery += Convert.ToInt32(inVODriver.Children);
                    }

                    m_UpdateQuery += ",kf_native_country =";
                    if (inVODriver.NativeCountry == "")
                    {
                        m_UpdateQuery += "NULL,";
                    }
                    else
                    {
                        string Code = inVODriver.NativeCountry;
                        GetCountryCode(ref Code);
                        m_UpdateQuery += "@NativeCountry,";
                        parameters.Add(new SqlParameter("@NativeCountry", Code ?? ""));
                    }
                    // The user code is placed in the text as an N'' literal with each single quote
                    // doubled, so a code containing one quote carries two. The update date comes
                    // from the server clock through getdate().
                    m_UpdateQuery += " kf_update_user = N'" + Globals.UserCode.Replace("'", "''") +
                                     "', kf_update_date = Convert(datetime, getdate(), 103) where kf_drv_code = @DriverCode";
                    parameters.Add(new SqlParameter("@DriverCode", inVODriver.DriverCode));
          
                    Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateTBPersonnel", "DBMaster");
                    m_command = new SqlCommand();
                    m_command.Transaction = myTransaction;
                    m_command.CommandText = m_UpdateQuery;
                    m_command.Connection = myTransaction.Connection;
                    m_command.Parameters.AddRange(parameters.ToArray());
                    int iRowsAffected = m_command.ExecuteNonQuery();
                    // Any other count, including zero when the driver code matched no row, rolls
                    // back.
                    if (iRowsAffected == 1)
                    {
                        myTransaction.Commit();
                        return ((int)Constants.SUCCESS_CODE.STATUS_SUCCESS);
                    }
                    else
                    {
                        myTransaction.Rollback();
                        return ((int)Constants.ERROR_CODE.UPDATE_DRIVER_FAILED);
                    }
                }
                else
                {
                    return ((int)Constants.ERROR_CODE.RECORD_NOT_EXISTS);
                }
            }
            catch (SqlException sqlEx)
            {
                // myTransaction is still null when the failure happened before BeginTransaction,
                // for example in the timestamp check, so the rollback is skipped in that case.
                if (myTransaction != null) myTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "UpdateTBPersonnel", "DBMaster");
                return ((int)Constants.ERROR_CODE.UPDATE_DRIVER_FAILED);
            }
            catch (Exception ex)
            {
                if (myTransaction != null) myTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateTBPersonnel", "DBMaster");
                return ((int)Constants.ERROR_CODE.UPDATE_DRIVER_FAILED);
            }
        }

        /// <summary>
        /// Saves the licence tab. Both the driver timestamp and the licence timestamp must still
        /// match the values held in Globals before the licence row is updated.
        /// </summary>
        public int UpdateTBLicense(ref VODriver inVODriver)
        {
            SqlTransaction myTransaction = null;
            DataSet myDataSet = new DataSet();
            DataSet myDataSet1 = new DataSet();
            string typCode = "";
            try
            {
                GetDriverTimeStamp(inVODriver.DriverCode, ref myDataSet);
                // Maps the licence type from the form to the code used for the timestamp lookup:
                // "DrivingLicense" gives "LIC", "DriverCard" gives "DC", and any other value
                // leaves the code empty.
                if (inVODriver.LicenseType == "DrivingLicense")
                    typCode = "LIC";
                else if (inVODriver.LicenseType == "DriverCard")
                    typCode = "DC";
                GetLicenseTimeStamp1(inVODriver.Number, typCode, ref myDataSet1);
                // The licence lookup is read from a table named KT_DRIVER_LICENSE, so
                // GetLicenseTimeStamp1 must fill the DataSet under that name. Both lookups need at
                // least one row for the method to continue.
                if (myDataSet.Tables[0].Rows.Count > 0 && myDataSet1.Tables["KT_DRIVER_LICENSE"].Rows.Count > 0)
                {
                    if (Convert.ToDateTime(myDataSet.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp)) != 0)
                    {
                        return ((int)Constants.ERROR_CODE.RECORD_DELETED);
                    }
                    // This check runs after the driver check, so a changed driver row is reported
                    // as RECORD_DELETED even when the licence changed as well.
                    if (Convert.ToDateTime(myDataSet1.Tables["KT_DRIVER_LICENSE"].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strLicenseTimeStamp)) != 0)
                    {
                        return ((int)Constants.ERROR_CODE.LICENSE_DELETED);
                    }
                    else
                    {
                        SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                        myTransaction = myConnection.BeginTransaction();
                        List<SqlParameter> parameters = new List<SqlParameter>();
                        // GetLicenseTypeCode receives the open transaction, so its lookup runs on
                        // the same connection. Its result is written into the text as a quoted
                        // literal.
                        m_UpdateQuery = "Update kt_driver_licence set kf_lic_type_code = '" + GetLicenseTypeCode(inVODriver.LicenseType, ref myTransaction) + "', kf_license_number = @Number,";
                        parameters.Add(new SqlParameter("@Number", inVODriver.Number ?? ""));
                        if (inVODriver.ValidityDate == "")
                        {
                            m_UpdateQuery += " kf_validity_date = null,";
                        }
                        else
                        {
                            // Licence dates are formatted dd/MM/yyyy and read back with style 103,
                            // and an empty string writes NULL. The expiry and issue dates below
                            // follow the same rule.
                            m_UpdateQuery += "kf_validity_date = Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.ValidityDate).ToString("dd/MM/yyyy") + "',103),";
                        }
                        if (inVODriver.ExpiryDate == "")
                        {
                            m_UpdateQuery += " kf_expiry_date = null,";
                        }
                        else
                        {
                            m_UpdateQuery += "kf_expiry_date = Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.ExpiryDate).ToString("dd/MM/yyyy") + "',103),";
                        }
                        // State goes through GetCountryCode like the driver's nationality does,
                        // and an empty state writes NULL.
                        if (inVODriver.State == "") { m_UpdateQuery += "kf_issue_state = null,"; }
                        else
                        {
                            string Code = inVODriver.State;
                            GetCountryCode(ref Code);
                            m_UpdateQuery += "kf_issue_state = @State,";
                            parameters.Add(new SqlParameter("@State", Code ?? ""));
                        }
                        if (inVODriver.Date == "")
                        {
                            m_UpdateQuery += " kf_issue_date = null,";
                        }
                        else
                        {
                            m_UpdateQuery += "kf_issue_date = Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.Date).ToString("dd/MM/yyyy") + "',103),";
                        }
                        // The WHERE clause uses the same @Number as the SET clause. A row is
                        // therefore matched only when the stored number already equals the
                        // submitted one, and a changed number matches nothing.
                        m_UpdateQuery += "kf_issue_authority = @Authority,kf_comments = @LicenseComments," +
                                          " kf_update_user = N'" + Globals.UserCode.Replace("'", "''") + "', kf_update_date = Convert(datetime,getdate(),103) where kf_drv_code = @DriverCode"
                                          + " and kf_license_number = @Number";
                        parameters.Add(new SqlParameter("@Authority", inVODriver.Authority ?? ""));
                        parameters.Add(new SqlParameter("@LicenseComments", inVODriver.LicenseComments ?? ""));
                        parameters.Add(new SqlParameter("@DriverCode", inVODriver.DriverCode));

                        Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateTBLicense", "DBMaster");
                        m_command = new SqlCommand();
                        m_command.Transaction = myTransaction;
                        m_command.CommandText = m_UpdateQuery;
                        m_command.Connection = myTransaction.Connection;
                        m_command.Parameters.AddRange(parameters.ToArray());
                        int iRowsAffected = m_command.ExecuteNonQuery();
                        if (iRowsAffected == 1)
                        {
                            myTransaction.Commit();
                            return ((int)Constants.SUCCESS_CODE.STATUS_SUCCESS);
                        }
                        else
                        {
                            // When the row count is not one, SaveLicense runs on the same
                            // transaction, which is passed by ref. Only a DATABASE_RESULT.SUCCESS
                            // result commits, and that path also resets the AssignedSiteChanged
                            // flag in Globals.
                            int iRowsAffected1 = SaveLicense(ref inVODriver, ref myTransaction);
                            if (iRowsAffected1 == ((int)Constants.DATABASE_RESULT.SUCCESS))
                            {
                                myTransaction.Commit();
                                Globals.GetInstance().AssignedSiteChanged = false;
                                return ((int)Constants.SUCCESS_CODE.STATUS_SUCCESS);
                            }
                            else
                            {
                                myTransaction.Rollback();
                                return ((int)Constants.ERROR_CODE.UPDATE_LICENSE_FAILED);
                            }
                        }
                    }
                }
                else
                {
                    // Reached when either lookup was empty. A driver row without a licence row
                    // gives LICENSE_NOT_EXISTS, and no driver row gives RECORD_NOT_EXISTS.
                    if (myDataSet.Tables[0].Rows.Count > 0)
                        return ((int)Constants.ERROR_CODE.LICENSE_NOT_EXISTS);
                    else
                        return ((int)Constants.ERROR_CODE.RECORD_NOT_EXISTS);
                }
            }
            catch (SqlException sqlEx)
            {
                if (myTransaction != null) myTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "UpdateTBLicense", "DBMaster");
                return ((int)Constants.ERROR_CODE.UPDATE_LICENSE_FAILED);
            }
            catch (Exception ex)
            {
                if (myTransaction != null) myTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateTBLicense", "DBMaster");
                return ((int)Constants.ERROR_CODE.UPDATE_LICENSE_FAILED);
            }
        }

        /// <summary>
        /// Adds a licence for an existing driver after the same driver timestamp check that the
        /// update methods use. No licence timestamp is checked because the row is new.
        /// </summary>
        public int InsertTBLicense(ref VODriver inVODriver)
        {
            SqlTransaction myTransaction = null;
            DataSet myDataSet = new DataSet();

            try
            {
                GetDriverTimeStamp(inVODriver.DriverCode, ref myDataSet);
                if (myDataSet.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToDateTime(myDataSet.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp)) != 0)
                    {
                        return ((int)Constants.ERROR_CODE.RECORD_DELETED);
                    }
                    SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    myTransaction = myConnection.BeginTransaction();
                    List<SqlParameter> parameters = new List<SqlParameter>();

                    // The column list fixes the order of the values. Each branch below appends
                    // exactly one value followed by a comma, and the closing part supplies
                    // authority, comments, user and update date.
                    m_InsertLicenseQry = "insert into kt_driver_licence (kf_drv_code,kf_lic_type_code,kf_license_number,kf_validity_date,kf_expiry_date,kf_issue_state,kf_issue_date,kf_issue_authority,kf_comments,kf_update_user, kf_update_date) values (@DriverCode,'" +
                        GetLicenseTypeCode(inVODriver.LicenseType, ref myTransaction) + "',@Number,";
                    parameters.Add(new SqlParameter("@DriverCode", inVODriver.DriverCode));
                    parameters.Add(new SqlParameter("@Number", inVODriver.Number ?? ""));
                    if (inVODriver.ValidityDate == "")
                    {
                        m_InsertLicenseQry += "null,";
                    }
                    else
                    {
                        m_InsertLicenseQry += "Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.ValidityDate).ToString("dd/MM/yyyy") + "',103),";
                    }
                    if (inVODriver.ExpiryDate == "")
                    {
                        m_InsertLicenseQry += "null,";
                    }
                    else
                    {
                        m_InsertLicenseQry += "Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.ExpiryDate).ToString("dd/MM/yyyy") + "',103),";
                    }
                    if (inVODriver.State == "") { m_InsertLicenseQry += "NULL,"; }
                    else
                    {
                        string Code = inVODriver.State;
                        GetCountryCode(ref Code);
                        m_InsertLicenseQry += "@State,";
                        parameters.Add(new SqlParameter("@State", Code ?? ""));
                    }
                    if (inVODriver.Date == "") { m_InsertLicenseQry += "null,"; }
                    else
                    {
                        m_InsertLicenseQry += "Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.Date).ToString("dd/MM/yyyy") + "',103),";
                    }

                    // Closes the VALUES list with authority and comments as parameters, the user
                    // code as a quoted N'' literal with quotes doubled, and the server time from
                    // getdate().
                    m_InsertLicenseQry += "@Authority,@LicenseComments,N'" + Globals.UserCode.Replace("'", "''") + "',Convert(datetime,getdate(),103))";
                    parameters.Add(new SqlParameter("@Authority", inVODriver.Authority ?? ""));
                    parameters.Add(new SqlParameter("@LicenseComments", inVODriver.LicenseComments ?? ""));
                    Logger.GetInstance().Log("Query = " + m_InsertQuery, "InsertTBLicense", "DBMaster");
                    m_command = new SqlCommand();
                    m_command.Transaction = myTransaction;
                    m_command.CommandText = m_InsertLicenseQry;
                    m_command.Connection = myTransaction.Connection;
                    m_command.Parameters.AddRange(parameters.ToArray());
                    int iRowsAffected = m_command.ExecuteNonQuery();
                    // Commits only when exactly one row was inserted; any other count rolls back
                    // and returns INSERT_LICENSE_FAILED.
                    if (iRowsAffected == 1)
                    {
                        myTransaction.Commit();
                        return ((int)Constants.SUCCESS_CODE.STATUS_SUCCESS);
                    }
                    else
                    {
                        myTransaction.Rollback();
                        return ((int)Constants.ERROR_CODE.INSERT_LICENSE_FAILED);
                    }
                }
                else
                {
                    return ((int)Constants.ERROR_CODE.RECORD_NOT_EXISTS);
                }
            }
            catch (SqlException sqlEx)
            {
                if (myTransaction != null) myTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "InsertTBLicense", "DBMaster");
                // Every SqlException, not only a duplicate key, is reported as
                // LICENSE_NUMBER_EXISTS. That includes one raised by GetLicenseTypeCode. Other
                // exceptions give INSERT_LICENSE_FAILED.
                return ((int)Constants.ERROR_CODE.LICENSE_NUMBER_EXISTS);
            }
            catch (Exception ex)
            {
                if (myTransaction != null) myTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "InsertTBLicense", "DBMaster");
                return ((int)Constants.ERROR_CODE.INSERT_LICENSE_FAILED);
            }
        }
    }
}
