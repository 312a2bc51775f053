/*
 * Deletes and inserts driver and driving-licence records in the company SQL database, each inside
 * a SqlTransaction started on the connection from DBConn, and keeps the caller's DataSet in step
 * after a successful delete. DeleteDriver clears the dependent tables first and removes the driver
 * row last, and DeleteLicense removes the licence shown in one grid row. SaveDriver builds an
 * insert from a VODriver and, when a licence number is present, calls the SaveLicense overload
 * that takes the open transaction, so both rows are committed together. Every method returns an
 * integer code (0 for success, negative otherwise), and exceptions are logged after a rollback and
 * turned into a code. The methods share the m_command and query-text fields of the partial class,
 * so each call overwrites what the previous call left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBMaster
    {
        /// <summary>
        /// Despite its name, gridRowIndex is used as the driver code, both in every delete
        /// statement and as the key when the row is looked up in the DataSet. Returns 0 when the
        /// driver is deleted, -200 when no driver row matched, and -162 for any other outcome.
        /// </summary>
        public int DeleteDriver(int gridRowIndex, ref DataSet dSetDrvList)
        {
            // Declared outside the try so that both catch blocks can reach it and roll back.
            SqlTransaction m_trans = null;
            try
            {
                // BeginTransaction throws unless the connection is open, so this relies on
                // GetConnection handing back an open connection.
                SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_trans = Conn.BeginTransaction();

                // A fresh command is built for each statement, so no command text or transaction
                // from an earlier step carries over.
                m_command = new SqlCommand();
                m_command.Transaction = m_trans;

                // If the DataSet has no KT_DRIVER table, Tables returns null and this line throws.
                // The general catch then rolls back and returns -162.
                m_dCol = dSetDrvList.Tables["KT_DRIVER"].Columns["kf_drv_code"];
                m_dColIndex = m_dCol.Ordinal;
                //added for deleting licence information before deleting driver information. due to foreign key constraint
                m_command.CommandText = "delete from KT_DRIVER_LICENCE where kf_drv_code = " + gridRowIndex;
                Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteDriver", "DBMaster");

                // The command must run on the connection that owns the transaction, or
                // ExecuteNonQuery rejects it. Taking the connection from m_trans keeps the two
                // matched.
                m_command.Connection = m_trans.Connection;
                int rsCount = m_command.ExecuteNonQuery();
                // For a DELETE, ExecuteNonQuery returns the number of rows removed. Zero therefore
                // passes this check, for example for a driver with no licences, and database
                // errors arrive as a SqlException in the catch instead.
                if (rsCount >= 0)
                {
                    m_command = new SqlCommand();
                    m_command.Transaction = m_trans;

                    // Download files are found through the driver's cards, so this has to run
                    // before KT_DRIVER_CARD is cleared below. Once the cards are gone, the inner
                    // select would match nothing.
                    m_command.CommandText = "delete from KT_DOWNLOAD_FILES where KF_DOWNLOAD_ID IN (select KF_DOWNLOAD_ID from KT_DCFILE_DETAIL where KF_DRIVERCARD_NO IN (select KF_DRIVERCARD_NO from KT_DRIVER_CARD where KF_DRV_CODE= '" + gridRowIndex + "'))";

                    m_command.Connection = m_trans.Connection;
                    Logger.GetInstance().Log("DC Files for Driver Code = " + gridRowIndex + " deleted by " + Globals.UserCode.Replace("'", "''").Replace("'", "''"), "DeleteDrvGrp", "DBMaster");
                    rsCount = m_command.ExecuteNonQuery();

                    if (rsCount >= 0)
                    {
                        m_command = new SqlCommand();
                        m_command.Transaction = m_trans;

                        // Removes the driver from every configuration group before the driver row
                        // itself is deleted.
                        m_command.CommandText = "delete from KT_DRIVER_CONFIG_GROUP where KF_drv_code =" + gridRowIndex;

                        m_command.Connection = m_trans.Connection;
                        Logger.GetInstance().Log("Driver Code = " + gridRowIndex + " deleted from driver groups by " + Globals.UserCode.Replace("'", "''"), "DeleteDrvGrp", "DBMaster");
                        rsCount = m_command.ExecuteNonQuery();

                        if (rsCount >= 0)
                        {
                            m_command = new SqlCommand();
                            m_command.Transaction = m_trans;

                            // Cards are deleted only after the download files that reference them.
                            m_command.CommandText = "delete from KT_DRIVER_CARD where KF_drv_code =" + gridRowIndex;

                            m_command.Connection = m_trans.Connection;
                            Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteDrvGrp", "DBMaster");
                            rsCount = m_command.ExecuteNonQuery();

                            if (rsCount >= 0)
                            {
                                m_command = new SqlCommand();
                                m_command.Transaction = m_trans;

                                // The five deletes from here through KT_CHART_HISTORY run back to
                                // back. Only the result of the last one is tested, at the check
                                // below.
                                m_command.CommandText = "delete from KT_CHART_FAULTS where KF_DRV_CODE = N'" + gridRowIndex + "'";

                                m_command.Connection = m_trans.Connection;
                                Logger.GetInstance().Log("Deleted chart fault Data", "DeleteDriver", "DBMaster");
                                rsCount = m_command.ExecuteNonQuery();

                                m_command = new SqlCommand();
                                m_command.Transaction = m_trans;

                                m_command.CommandText = "delete from KT_SPECIFIC_EVENTS where KF_DRV_CODE = N'" + gridRowIndex + "'";

                                m_command.Connection = m_trans.Connection;
                                Logger.GetInstance().Log("Deleted Specific Event Data", "DeleteDriver", "DBMaster");
                                rsCount = m_command.ExecuteNonQuery();

                                m_command = new SqlCommand();
                                m_command.Transaction = m_trans;

                                // The daily and weekly totals tables match the driver through a
                                // KF_drv_no column, not KF_DRV_CODE.
                                m_command.CommandText = "delete from KT_DriverDailyTotals where KF_drv_no = N'" + gridRowIndex + "'";

                                m_command.Connection = m_trans.Connection;
                                Logger.GetInstance().Log("Deleted KT_DriverDailyTotals", "DeleteDriver", "DBMaster");
                                rsCount = m_command.ExecuteNonQuery();

                                m_command = new SqlCommand();
                                m_command.Transaction = m_trans;

                                m_command.CommandText = "delete from KT_DriverWeeklyTotals where KF_drv_no = N'" + gridRowIndex + "'";

                                m_command.Connection = m_trans.Connection;
                                Logger.GetInstance().Log("Deleted KT_DriverWeeklyTotals", "DeleteDriver", "DBMaster");
                                rsCount = m_command.ExecuteNonQuery();

                                m_command = new SqlCommand();
                                m_command.Transaction = m_trans;

                                m_command.CommandText = "delete from KT_CHART_HISTORY where KF_DRV_CODE = N'" + gridRowIndex + "'";

                                m_command.Connection = m_trans.Connection;
                                Logger.GetInstance().Log("Deleted KT_CHART_HISTORY data", "DeleteDriver", "DBMaster");
                                rsCount = m_command.ExecuteNonQuery();

                                if (rsCount >= 0)
                                {
                                    m_command = new SqlCommand();
                                    m_command.Transaction = m_trans;

                                    // The driver row goes last, after every dependent table has
                                    // been cleared in the same transaction.
                                    m_dCol = dSetDrvList.Tables["KT_DRIVER"].Columns["kf_drv_code"];
                                    m_dColIndex = m_dCol.Ordinal;
                                    m_command.CommandText = "delete from KT_DRIVER where kf_drv_code = " + gridRowIndex;

                                    m_command.Connection = m_trans.Connection;
                                    Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteDriver", "DBMaster");
                                    rsCount = m_command.ExecuteNonQuery();

                                    // Exactly one removed row means the code matched a single
                                    // driver. Only this branch commits.
                                    if (rsCount == 1)
                                    {
                                        Logger.GetInstance().Log("Driver with driver code = " + gridRowIndex + " deleted by " + Globals.UserCode.Replace("'", "''"), "DeleteDriver", "DBMaster");

                                        DataTable driverDataTable = dSetDrvList.Tables["KT_DRIVER"];

                                        // Making KF_DRV_CODE the table's primary key is what lets
                                        // Rows.Find look the row up by driver code.
                                        DataColumn[] columns = new DataColumn[1];
                                        columns[0] = driverDataTable.Columns["KF_DRV_CODE"];

                                        object[] FindValues = new object[1];
                                        // The search value is the code as a string, for example 42
                                        // becomes "42". Find converts it to the column's type when
                                        // it compares.
                                        FindValues[0] = System.Convert.ToString(gridRowIndex);
                                        driverDataTable.PrimaryKey = columns;

                                        // If the DataSet holds no row with this code, Find returns
                                        // null and Delete throws. The catch then rolls back the
                                        // database delete, because Commit has not run yet.
                                        DataRow rsRow = driverDataTable.Rows.Find(FindValues);
                                        rsRow.Delete();

                                        // AcceptChanges removes the row that was marked Deleted,
                                        // so the grid's table no longer lists the driver.
                                        dSetDrvList.Tables["KT_DRIVER"].AcceptChanges();
                                        m_trans.Commit();

                                        return 0;
                                    }
                                    else if (rsCount == 0)
                                    {
                                        // No driver row matched the code, so all the dependent
                                        // deletes are undone as well.
                                        m_trans.Rollback();
                                        return -200;
                                    }
                                    else
                                    {
                                        m_trans.Rollback();
                                        return -162;
                                    }
                                }
                                else
                                {
                                    // Each earlier step that reports a negative count lands in one
                                    // of these branches. The whole chain is rolled back and the
                                    // result is -162.
                                    m_trans.Rollback();
                                    return -162;
                                }
                            }
                            else
                            {
                                m_trans.Rollback();
                                return -162;
                            }
                        }
                        else
                        {
                            m_trans.Rollback();
                            return -162;
                        }
                    }
                    else
                    {
                        m_trans.Rollback();
                        return -162;
                    }
                }
                else
                {
                    m_trans.Rollback();
                    return -162;
                }
            }
            catch (SqlException sqlExp)
            {
                // m_trans is still null if getting the connection or beginning the transaction
                // threw. In that case there is nothing to roll back.
                if (m_trans != null)
                    m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlExp.Message, "DeleteDriver", "DBMaster");
                return -162;
            }
            catch (Exception exp)
            {
                if (m_trans != null)
                    m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exp.Message, "DeleteDriver", "DBMaster");
                return -162;
            }
        }

        /// <summary>
        /// Here gridRowIndex really is a row position in the KT_DRIVER_LICENCE table, and m_drvCode
        /// names the driver. The row to delete is matched on driver, licence number, issuing
        /// authority and issuing state.
        /// </summary>
        public int DeleteLicense(int gridRowIndex, string m_drvCode, ref DataSet dSetLicense)
        {
            // Kept outside the try so that the catch blocks can roll back.
            SqlTransaction m_trans = null;
            try
            {
                SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_trans = Conn.BeginTransaction();

                m_command = new SqlCommand();
                m_command.Transaction = m_trans;

                // The ordinal of LicenseNumber is kept in m_dColIndex, and later lines use it to
                // read that column through ItemArray.
                m_dCol = dSetLicense.Tables["KT_DRIVER_LICENCE"].Columns["LicenseNumber"];
                m_dColIndex = m_dCol.Ordinal;

                // The nation shown in the grid is replaced in place by the value from
                // GetCountryCode. An empty result picks the IS NULL form of the query below.
                string sCountryCode = dSetLicense.Tables["KT_DRIVER_LICENCE"].Rows[gridRowIndex]["IssuingNation"].ToString();
                GetCountryCode(ref sCountryCode);
                // A null driver code is sent as DBNull. Then kf_drv_code = @DrvCode matches
                // nothing, the count is 0, and the method returns -203.
                m_command.Parameters.AddWithValue("@DrvCode", (object)m_drvCode ?? DBNull.Value);
                m_command.Parameters.AddWithValue("@LicenseNumber", dSetLicense.Tables["KT_DRIVER_LICENCE"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString());
                m_command.Parameters.AddWithValue("@IssuingAuthority", dSetLicense.Tables["KT_DRIVER_LICENCE"].Rows[gridRowIndex]["IssuingAuthority"].ToString());
                // An empty state is tested with IS NULL because "= NULL" never matches in SQL.
                // Only the other branch adds the @IssueState parameter.
                if (sCountryCode == "")
                {
                    m_command.CommandText = "delete from KT_DRIVER_LICENCE where kf_drv_code = @DrvCode"
                    + " and kf_license_number = @LicenseNumber and KF_ISSUE_AUTHORITY= @IssuingAuthority" +
                    " and KF_ISSUE_STATE is null";
                }
                else
                {
                    m_command.Parameters.AddWithValue("@IssueState", sCountryCode);
                    m_command.CommandText = "delete from KT_DRIVER_LICENCE where kf_drv_code = @DrvCode"
                    + " and kf_license_number = @LicenseNumber and KF_ISSUE_AUTHORITY= @IssuingAuthority" +
                      " and KF_ISSUE_STATE=@IssueState";

                }
                // The log shows the parameter names, not their values.
                Logger.GetInstance().Log("Query = " + m_command.CommandText, "DeleteDriver", "DBMaster");
                m_command.Connection = m_trans.Connection;
                int rsCount = m_command.ExecuteNonQuery();
                // Any positive count is success, so duplicate licence rows that match all four
                // fields are removed together.
                if (rsCount > 0)
                {
                    Logger.GetInstance().Log("License for driver = " + m_drvCode + " and license number = " + dSetLicense.Tables["KT_DRIVER_LICENCE"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString() + " deleted by " + Globals.UserCode.Replace("'", "''"), "DeleteLicense", "DBMaster");
                    // The row is removed by position. After AcceptChanges, every later row moves
                    // up by one index.
                    DataRow rsRow = dSetLicense.Tables["KT_DRIVER_LICENCE"].Rows[gridRowIndex];
                    rsRow.Delete();
                    dSetLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
                    m_trans.Commit();
                    return 0;
                }
                else if (rsCount == 0)
                {
                    // Nothing matched the four fields, so the transaction is rolled back and -203
                    // is returned.
                    m_trans.Rollback();
                    return -203;
                }
                else
                {
                    m_trans.Rollback();
                    return -467;
                }
            }
            catch (SqlException sqlExp)
            {
                // m_trans is null if getting the connection or starting the transaction failed,
                // and then there is nothing to roll back.
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlExp.Message, "DeleteDriver", "DBMaster");
                return -467;
            }
            catch (Exception exp)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exp.Message, "DeleteDriver", "DBMaster");
                return -467;
            }
        }

        /// <summary>
        /// Inserts the driver, and also the licence when inVODriver.Number is set, in one
        /// transaction so both are stored or neither. Returns 0 on success, -202 for a constraint
        /// conflict (SQL error 547, such as a deleted site), and -163 otherwise.
        /// </summary>
        public int SaveDriver(ref VODriver inVODriver)
        {
            SqlTransaction m_trans = null;
            try
            {
                SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_trans = Conn.BeginTransaction();

                // AddSqlParameter adds each value to this list and returns its placeholder name.
                // The query text therefore holds names while the values travel as parameters.
                List<SqlParameter> parameters = new List<SqlParameter>();
                // The values appended below must follow this column order exactly. Each branch
                // adds one value plus its separating comma.
                m_InsertQuery = "insert into kt_driver("
                + "kf_drv_code,"
                + "kf_drv_id_no, "
                + "kf_ttl, "
                + "kf_for_nm,"
                + "kf_sur_nm, "
                + "kf_maiden_nm,"
                + "kf_site_code, "
                + "kf_site_valid_from, "
                + "kf_veh_code, "
                + "kf_hiring_dt, "
                + "kf_leaving_dt, "
                + "kf_transport_type, "
                + "kf_txt, "
                + "kf_address_line1, "
                + "kf_address_line2, "
                + "kf_street, "
                + "kf_post_code, "
                + "kf_city, "
                + "kf_email_id, "
                + "kf_phone_no, "
                + "kf_national_ins_no, "
                + "kf_nationality, "
                + "kf_dob, "
                + "kf_mar_status, "
                + "kf_birthplace, "
                + "kf_no_children, "
                + "kf_native_country,"
                + "kf_update_user, "
                + "kf_update_date,KF_PREFERRED_LANG,"
                + "KF_DOWNLOADMASSMEMORY, "
                + "KF_NIGHTWORKER, "
                + "KF_IDCardPassport) values (" + AddSqlParameter(parameters, "@DriverCode", inVODriver.DriverCode) + ",";
                // Only an empty string gives NULL here. A null DriverID takes the else branch and
                // is stored as an empty string by AddSqlParameter.
                if (inVODriver.DriverID == "")
                {
                    m_InsertQuery += "NULL";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + AddSqlParameter(parameters, "@DriverID", inVODriver.DriverID);
                }
                // The current server time from getdate() goes into kf_site_valid_from, after the
                // assigned site.
                m_InsertQuery +=
                "," + AddSqlParameter(parameters, "@Title", inVODriver.Title) +
                "," + AddSqlParameter(parameters, "@Forename", inVODriver.Forename) +
                "," + AddSqlParameter(parameters, "@Surname", inVODriver.Surname) +
                "," + AddSqlParameter(parameters, "@MaidenName", inVODriver.MaidenName) +
                "," + AddSqlParameter(parameters, "@AssignedSite", inVODriver.AssignedSite) +
                ",Convert(datetime,getdate(),103),";
                if (inVODriver.AssignedVehicle == "")
                {
                    m_InsertQuery += "NULL,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + AddSqlParameter(parameters, "@AssignedVehicle", inVODriver.AssignedVehicle) + ",";
                }
                // The date is written as dd/MM/yyyy, and SQL Server style 103 reads that same
                // day/month/year order. Day and month therefore cannot swap, whatever the server's
                // language setting.
                if (inVODriver.HiringDate == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.HiringDate).ToString("dd/MM/yyyy") + "',103),";
                }
                // With a hiring date but no leaving date, a fixed default leaving date is stored.
                // With neither date, NULL is stored. A leaving date without a hiring date falls to
                // the else branch and is kept.
                if (inVODriver.LeavingDate == "" && inVODriver.HiringDate != "")
                {
                    m_InsertQuery += "Convert(datetime,'" + "31/12/2078" + "',103),";
                }
                else if (inVODriver.LeavingDate == "" && inVODriver.HiringDate == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODriver.LeavingDate).ToString("dd/MM/yyyy") + "',103),";
                }
                // This tests for null, not empty. GetTransportCode is given the transaction, and
                // its result is written directly into the SQL text rather than sent as a
                // parameter.
                if (inVODriver.TransportType == null)
                {
                    m_InsertQuery += "NULL,";
                }
                else
                {
                    m_InsertQuery += GetTransportCode(inVODriver.TransportType, ref m_trans) + ",";
                }
                m_InsertQuery += AddSqlParameter(parameters, "@Comments", inVODriver.Comments) +
                "," + AddSqlParameter(parameters, "@Address1", inVODriver.Address1) +
                "," + AddSqlParameter(parameters, "@Address2", inVODriver.Address2) +
                "," + AddSqlParameter(parameters, "@Street", inVODriver.Street) +
                "," + AddSqlParameter(parameters, "@PostalCode", inVODriver.PostalCode) +
                "," + AddSqlParameter(parameters, "@City", inVODriver.City) +
                "," + AddSqlParameter(parameters, "@EMail", inVODriver.EMail) +
                "," + AddSqlParameter(parameters, "@Phone", inVODriver.Phone) +
                "," + AddSqlParameter(parameters, "@InsuranceNo", inVODriver.InsuranceNo) +
                ",";
                // The nationality is replaced in place by the value from GetCountryCode before it
                // is stored.
                if (inVODriver.Nationality == "")
                {
                    m_InsertQuery += "NULL,";
                }
                else
                {

                    string sCountryCode = inVODriver.Nationality;
                    GetCountryCode(ref sCountryCode);
                    m_InsertQuery = m_InsertQuery + AddSqlParameter(parameters, "@Nationality", sCountryCode) + ",";
                }
                if (inVODriver.DateOfBirth == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    // Convert.ToDateTime parses with the current culture. The value then goes
                    // through the long date form and is written as MM/dd/yyyy, which matches style
                    // 101 (month/day/year).
                    DateTime dt = Convert.ToDateTime(inVODriver.DateOfBirth);
                    m_InsertQuery = m_InsertQuery + "Convert(datetime,'" + CommonFunctions.StringToDate_Long(dt.ToLongDateString()).ToString("MM/dd/yyyy") + "',101),";
                }
                m_InsertQuery += AddSqlParameter(parameters, "@MaritalStatus", inVODriver.MaritalStatus) +
                "," + AddSqlParameter(parameters, "@BirthPlace", inVODriver.BirthPlace) +
                ",";
                // No comma follows this value, because both NativeCountry branches begin with one.
                if (inVODriver.Children == "")
                {
                    m_InsertQuery += "null";
                }
                else
                {
                    m_InsertQuery += AddSqlParameter(parameters, "@Children", inVODriver.Children);
                }
                if (inVODriver.NativeCountry == "")
                {
                    m_InsertQuery += ",NULL,";
                }
                else
                {
                    string sCountryCode = inVODriver.NativeCountry;
                    GetCountryCode(ref sCountryCode);
                    m_InsertQuery = m_InsertQuery + ","
                        + AddSqlParameter(parameters, "@NativeCountry", sCountryCode) + ",";
                }
                // The user code is placed in the text as a literal with its quotes doubled, so
                // that a quote in it stays inside the string. PrefLanguage and DownloadMassMemory
                // are always parameters, and a null becomes an empty string.
                m_InsertQuery += "'" + Globals.UserCode.Replace("'", "''") + "',Convert(datetime,getdate(),103)," + AddSqlParameter(parameters, "@PrefLanguage", inVODriver.PrefLanguage) + "," +
                AddSqlParameter(parameters, "@DownloadMassMemory", inVODriver.DownloadMassMemory) + ", ";
                // IsNullOrEmpty catches both null and empty here, and either one stores 0.
                if (string.IsNullOrEmpty(inVODriver.NightWorker))
                {
                    m_InsertQuery += "0 ,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + " " + AddSqlParameter(parameters, "@NightWorker", inVODriver.NightWorker) + ",";
                }
                if (string.IsNullOrEmpty(inVODriver.IDCardPassport))
                {
                    // This value ends the VALUES list, so both branches close the parenthesis.
                    m_InsertQuery += "NULL )";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + AddSqlParameter(parameters, "@IDCardPassport", inVODriver.IDCardPassport) + ")";
                }

                Logger.GetInstance().Log("Query = " + m_InsertQuery, "SaveDriver", "DBMaster");
                m_command = new SqlCommand();
                m_command.Transaction = m_trans;

                m_command.CommandText = m_InsertQuery;
                // Every placeholder name is added at most once on any path, so the collected
                // parameters match the text without duplicates.
                m_command.Parameters.AddRange(parameters.ToArray());

                m_command.Connection = m_trans.Connection;
                m_iRetExecuteQry = m_command.ExecuteNonQuery();

            // The licence step runs only after the driver insert has succeeded. It uses the
            // overload that takes m_trans, so that the two inserts are committed or rolled back
            // together.
            if (m_iRetExecuteQry == 1 || m_sDBNumber == "-2147217873")
            {
                // A null or empty licence number skips the licence step, and control falls through
                // to the commit after this block.
                if (inVODriver.Number != "" && inVODriver.Number != null)
                {
                    int retVal = 0;
                    retVal = SaveLicense(ref inVODriver, ref m_trans);
                    if (retVal == 0)
                    {
                        m_trans.Commit();
                        return 0;
                    }
                    else
                    {
                        // A licence failure also undoes the driver insert, because both ran in the
                        // same transaction.
                        m_trans.Rollback();
                        return -163;
                    }
                }

            }
            else
            {
                m_trans.Rollback();
                return -163;
            }
            // This commit is reached only when the driver was inserted and there was no licence
            // number to save.
            m_trans.Commit();
            return 0;
        }
        catch (SqlException sqlExp)
        {
            if (m_trans != null) m_trans.Rollback();
            Logger.GetInstance().Log("Error : " + sqlExp.Message, "SaveDriver", "DBMaster");
            // Only a constraint conflict (SQL error 547) maps to -202, which the caller shows as a
            // deleted site. Every other SQL error is the generic -163.
            if (sqlExp.Number == 547)
                return -202;
            else
                return -163;
        }
        catch (Exception exp)
        {
            // m_trans is null when the connection or the transaction could not be obtained, so
            // there is nothing to roll back.
            if (m_trans != null) m_trans.Rollback();
            Logger.GetInstance().Log("Error : " + exp.Message, "SaveDriver", "DBMaster");
            return -163;
        }
    }
    /// <summary>
    /// Builds the same licence insert as the transaction-taking overload below, but starts, commits
    /// and rolls back its own transaction. Returns 0 when one row is inserted and -164 otherwise.
    /// </summary>
    public int SaveLicense(ref VODriver inVODrvLicense)
    {
        SqlTransaction m_trans = null;
        try
        {
            SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
            m_trans = Conn.BeginTransaction();

            List<SqlParameter> parameters = new List<SqlParameter>();
            // The licence type code from GetLicenseTypeCode is quoted directly into the text. The
            // driver code and licence number go in as parameters.
            m_InsertLicenseQry = "insert into kt_driver_licence " +
            "(kf_drv_code,kf_lic_type_code,kf_license_number," +
            "kf_validity_date,kf_expiry_date,kf_issue_state,kf_issue_date," +
            "kf_issue_authority,kf_comments,kf_update_user, kf_update_date) values (" +
            AddSqlParameter(parameters, "@DriverCode", inVODrvLicense.DriverCode) + ",'" +
            GetLicenseTypeCode(inVODrvLicense.LicenseType, ref m_trans) + "'," +
            AddSqlParameter(parameters, "@Number", inVODrvLicense.Number) + ",";
            if (inVODrvLicense.ValidityDate == "")
            {
                m_InsertLicenseQry += "null,";
            }
            else
            {
                // Each licence date uses dd/MM/yyyy with style 103, so the day and month order is
                // the same on both sides.
                m_InsertLicenseQry = m_InsertLicenseQry + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.ValidityDate).ToString("dd/MM/yyyy") + "',103),";
            }
            if (inVODrvLicense.ExpiryDate == "")
            {
                m_InsertLicenseQry += "null,";
            }
            else
            {
                m_InsertLicenseQry = m_InsertLicenseQry + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.ExpiryDate).ToString("dd/MM/yyyy") + "',103),";
            }
            if (inVODrvLicense.State == "")
            {
                m_InsertLicenseQry += "NULL,";
            }
            else
            {
                // The issuing state is replaced in place by the value from GetCountryCode, and an
                // empty state is stored as NULL instead.
                string sCountryCode = inVODrvLicense.State;
                GetCountryCode(ref sCountryCode);

                m_InsertLicenseQry = m_InsertLicenseQry + AddSqlParameter(parameters, "@State", sCountryCode) + ",";
            }
            if (inVODrvLicense.Date == "")
            {
                m_InsertLicenseQry += "null,";
            }
            else
            {
                m_InsertLicenseQry = m_InsertLicenseQry + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.Date).ToString("dd/MM/yyyy") + "',103),";
            }
            // The user code is written as an N'' literal with its quotes doubled. The update date
            // is the server's current time.
            m_InsertLicenseQry += AddSqlParameter(parameters, "@Authority", inVODrvLicense.Authority) + "," +
            AddSqlParameter(parameters, "@LicenseComments", inVODrvLicense.LicenseComments) + ",N'" +
            Globals.UserCode.Replace("'", "''") + "',Convert(datetime,getdate(),103))";

            Logger.GetInstance().Log("Query = " + m_InsertLicenseQry, "SaveLicense", "DBMaster");
            m_command = new SqlCommand();
            m_command.Transaction = m_trans;

            m_command.CommandText = m_InsertLicenseQry;
            m_command.Parameters.AddRange(parameters.ToArray());

            m_command.Connection = m_trans.Connection;

            int rsCount = m_command.ExecuteNonQuery();

            // A count of exactly one is the only outcome that commits.
            if (rsCount == 1)
            {
                m_trans.Commit();
                return 0;
            }
            else
            {
                m_trans.Rollback();
                return -164;
            }
        }
        catch (SqlException sqlExp)
        {
            // The rollback is skipped when the transaction was never started.
            if (m_trans != null) m_trans.Rollback();
            Logger.GetInstance().Log("Error : " + sqlExp.Message, "SaveLicense", "DBMaster");
            return -164;
        }
        catch (Exception exp)
        {
            if (m_trans != null) m_trans.Rollback();
            Logger.GetInstance().Log("Error : " + exp.Message, "SaveLicense", "DBMaster");
            return -164;
        }
    }
    /// <summary>
    /// Works inside the caller's transaction and never commits or rolls it back. The caller decides
    /// from the returned code: 0 for one inserted row, -164 otherwise.
    /// </summary>
    public int SaveLicense(ref VODriver inVODrvLicense, ref SqlTransaction m_trans)
    {
        try
        {
            SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

            List<SqlParameter> parameters = new List<SqlParameter>();
            m_InsertLicenseQry = "insert into kt_driver_licence " +
            "(kf_drv_code,kf_lic_type_code,kf_license_number," +
            "kf_validity_date,kf_expiry_date,kf_issue_state,kf_issue_date," +
            "kf_issue_authority,kf_comments,kf_update_user, kf_update_date) values (" +
            AddSqlParameter(parameters, "@DriverCode", inVODrvLicense.DriverCode) + ",'" +
            GetLicenseTypeCode(inVODrvLicense.LicenseType, ref m_trans) + "'," +
            AddSqlParameter(parameters, "@Number", inVODrvLicense.Number) + ",";
            if (inVODrvLicense.ValidityDate == "")
            {
                m_InsertLicenseQry += "null,";
            }
            else
            {
                m_InsertLicenseQry = m_InsertLicenseQry + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.ValidityDate).ToString("dd/MM/yyyy") + "',103),";
            }
            if (inVODrvLicense.ExpiryDate == "")
            {
                m_InsertLicenseQry += "null,";
            }
            else
            {
                m_InsertLicenseQry = m_InsertLicenseQry + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.ExpiryDate).ToString("dd/MM/yyyy") + "',103),";
            }
            if (inVODrvLicense.State == "")
            {
                m_InsertLicenseQry += "NULL,";
            }
            else
            {
                string sCountryCode = inVODrvLicense.State;
                GetCountryCode(ref sCountryCode);

                m_InsertLicenseQry = m_InsertLicenseQry + AddSqlParameter(parameters, "@State", sCountryCode) + ",";
            }
            if (inVODrvLicense.Date == "")
            {
                m_InsertLicenseQry += "null,";
            }
            else
            {
                m_InsertLicenseQry = m_InsertLicenseQry + "Convert(datetime,'" + CommonFunctions.StringToDate(inVODrvLicense.Date).ToString("dd/MM/yyyy") + "',103),";
            }
            m_InsertLicenseQry += AddSqlParameter(parameters, "@Authority", inVODrvLicense.Authority) + "," +
            AddSqlParameter(parameters, "@LicenseComments", inVODrvLicense.LicenseComments) + ",N'" +
            Globals.UserCode.Replace("'", "''") + "',Convert(datetime,getdate(),103))";

            Logger.GetInstance().Log("Query = " + m_InsertLicenseQry, "SaveLicense", "DBMaster");
            m_command = new SqlCommand();
            // Joining the caller's transaction means that a later rollback by the caller also
            // removes this licence.
            m_command.Transaction = m_trans;

            m_command.CommandText = m_InsertLicenseQry;
            m_command.Parameters.AddRange(parameters.ToArray());

            m_command.Connection = m_trans.Connection;

            int rsCount = m_command.ExecuteNonQuery();

            // On success nothing is committed here. SaveDriver commits the driver and the licence
            // together.
            if (rsCount == 1)
            {
                return 0;
            }
            else
            {
                return -164;
            }
        }
        catch (SqlException sqlExp)
        {
            // Errors are only logged and turned into -164. The open transaction is left for the
            // caller to roll back, as SaveDriver does.
            Logger.GetInstance().Log("Error : " + sqlExp.Message, "SaveLicense", "DBMaster");
            return -164;
        }
        catch (Exception exp)
        {
            Logger.GetInstance().Log("Error : " + exp.Message, "SaveLicense", "DBMaster");
            return -164;
        }
    }

    private static string AddSqlParameter(List<SqlParameter> parameters, string name, string value)
    {
        parameters.Add(new SqlParameter(name, value ?? string.Empty));
        return name;
    }
}
}
