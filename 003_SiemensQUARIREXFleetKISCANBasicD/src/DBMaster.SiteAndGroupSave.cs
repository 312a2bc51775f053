/*
 * Writes new sites, driver groups, vehicle groups and vehicles to the company SQL Server database,
 * and reads single update timestamps for sites, groups, drivers and licences. Every save method
 * gets its connection from DBConn and opens a local transaction. It builds parameterised insert
 * text in the shared m_InsertQuery field and runs it, plus any dependent inserts, through command
 * fields on that same transaction. It then commits and returns 0, or rolls back and returns a
 * negative code. The group saves read back the new group ID into the ref value object before
 * inserting member rows, and the timestamp readers fill a named table of the caller's DataSet with
 * kf_update_date and return 0 or -161.
 */
using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data.SqlClient;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBMaster
    {
        /// <summary>
        /// Maps a null reference to DBNull.Value and passes anything else through unchanged. A
        /// SqlParameter whose Value is a plain null is not sent as SQL NULL, so fields that may be
        /// unset go through this helper to reach the column as NULL.
        /// </summary>
        private static object ToDbValue(object value)
        {
            return value ?? DBNull.Value;
        }

        /// <summary>
        /// Turns a value into text with Convert.ToString, which yields an empty string for a null
        /// object, so columns fed through this helper receive '' rather than NULL when the property
        /// is unset.
        /// </summary>
        private static string ToDbText(object value)
        {
            return Convert.ToString(value);
        }

        /// <summary>
        /// Same conversion as ToDbText followed by invariant-culture upper-casing. Because
        /// Convert.ToString has already replaced null with '', ToUpper never sees a null reference.
        /// Example: "London Rd" becomes "LONDON RD", and null becomes ''.
        /// </summary>
        private static string ToDbUpperText(object value)
        {
            return Convert.ToString(value).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Inserts one KT_SITES row from inVOSite and, for users outside the CMG category, links
        /// the new site to the current operator in kt_user_sites, all inside one transaction.
        /// Returns 0 only after a commit. A row count below one, a SqlException or any other
        /// exception rolls back whatever was started and returns -173.
        /// </summary>
        public int SaveSite(ref VOSite inVOSite)
        {
            // Declared outside the try so the catch blocks can roll back. It stays null if getting
            // the connection or BeginTransaction throws, and the null checks there then skip the
            // rollback.
            SqlTransaction m_trans = null;
            try
            {
                // The connection comes from the DBConn singleton and is neither closed nor
                // disposed here. BeginTransaction needs it already open; otherwise it throws and
                // the general catch returns -173.
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_trans = connection.BeginTransaction();

                // Base insert, used when neither infringement flag is set: 16 columns, with the
                // update date taken from the server clock through getdate() rather than from the
                // client.
                m_InsertQuery = "insert into KT_SITES(" +
                                    "kf_site_code, kf_site_id, kf_site_name, kf_site_desc, kf_working_days, " +
                                    "kf_address_line1, kf_address_line2, kf_post_code, kf_city, " +
                                    "kf_email_id, kf_phone_no, kf_fax_no, kf_contact, kf_txt," +
                                    "kf_update_user,kf_update_date)" +
                                " values (" +
                                    "@SITECODE,@SITEID,@SITENAME,@SITEDESC,@WORKINGDAYS," +
                                    "@ADDRESS1,@ADDRESS2,@POSTCODE,@CITY," +
                                    "@EMAIL,@PHONE,@FAX,@CONTACT,@TXT," +
                                    "@UPDATEUSER,Convert(datetime,getdate(),103))";

                // With either infringement flag set, the base text is replaced by a longer insert
                // that adds ten columns. Six night-time and reference-period values are always
                // bound as parameters, and the values of four directive-related columns are
                // appended below depending on what the site holds.
                if (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
                {
                    m_InsertQuery = "insert into KT_SITES(" +
                                    "kf_site_code, kf_site_id, kf_site_name, kf_site_desc, kf_working_days, " +
                                    "kf_address_line1, kf_address_line2, kf_post_code, kf_city, " +
                                    "kf_email_id, kf_phone_no, kf_fax_no, kf_contact, kf_txt," +
                                    "kf_update_user,kf_update_date," +
                                    "KF_NGHTTMSTART_HGV,KF_NGHTTMFINISH_HGV,KF_NGHTTMSTART_PCV," +
                                    "KF_NGHTTMFINISH_PCV,KF_NGHTWORK_MAX,KF_WTD_REFPERIOD, " +
                                    "KF_DIRECTIVE, KF_HOLIDAY, KF_MINWORKINGTIME, KF_THRESHOLD)" +
                                " values (" +
                                    "@SITECODE,@SITEID,@SITENAME,@SITEDESC,@WORKINGDAYS,@ADDRESS1," +
                                    "@ADDRESS2,@POSTCODE,@CITY," +
                                    "@EMAIL,@PHONE,@FAX," +
                                    "@CONTACT,@TXT," +
                                    "@UPDATEUSER,Convert(datetime,getdate(),103)," + 
                                    "@NGHTSTARTHGV,@NGHTFINISHHGV,@NGHTSTARTPCV" + 
                                    ",@NGHTFINISHPCV,@NGHTWORKMAX,@REFPERIOD,";
                    // An empty or null Directive forces all four trailing columns to NULL, even if
                    // HolidayAllocation, MinWorkingTime or Threshold are filled. Only when a
                    // directive exists is each of the other three decided separately.
                    if (String.IsNullOrEmpty(inVOSite.Directive))
                        m_InsertQuery = m_InsertQuery + " NULL ,NULL, NULL, NULL )";
                    else
                    {
                        m_InsertQuery = m_InsertQuery + "@DIRECTIVE,";
                        // Each of the three remaining columns gets the literal NULL when its
                        // string is empty, and its placeholder otherwise. Example: directive "X",
                        // holiday "", min time "8" and threshold "" give "@DIRECTIVE,NULL
                        // ,@MINWORKINGTIME,NULL )". The last branch closes the values list, so
                        // adding a column here means moving the closing parenthesis.
                        if (String.IsNullOrEmpty(inVOSite.HolidayAllocation))
                            m_InsertQuery = m_InsertQuery + "NULL ,";
                        else
                            m_InsertQuery = m_InsertQuery + "@HOLIDAY,";
                        if (String.IsNullOrEmpty(inVOSite.MinWorkingTime))
                            m_InsertQuery = m_InsertQuery + "NULL ,";
                        else
                            m_InsertQuery = m_InsertQuery + "@MINWORKINGTIME,";
                        if (String.IsNullOrEmpty(inVOSite.Threshold))
                            m_InsertQuery = m_InsertQuery + "NULL )";
                        else
                            m_InsertQuery = m_InsertQuery + "@THRESHOLD)";
                    }
                }
                // The finished text is logged before it runs, so the log shows the exact column
                // and value layout chosen by the flags and the empty-string checks.
                Logger.GetInstance().Log("Query = " + m_InsertQuery, "SaveSite", "DBMaster");
                // m_command, m_InsertQuery and m_iRetExecuteQry are fields of DBMaster rather than
                // locals, so each call overwrites whatever the previous method left in them.
                m_command = new SqlCommand();
                m_command.Transaction = m_trans;
                // The whole statement is upper-cased with the invariant culture, placeholder names
                // included. That is why every name in both query variants is written in upper
                // case, to line up with the parameters added below.
                m_command.CommandText = m_InsertQuery.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                m_command.Connection = m_trans.Connection;
                // SiteCode and WorkingDays go through ToDbValue and can therefore become NULL.
                // Every text column goes through ToDbUpperText and is stored upper-cased, with ''
                // for an unset value.
                m_command.Parameters.Add(new SqlParameter("@SITECODE", ToDbValue(inVOSite.SiteCode)));
                m_command.Parameters.Add(new SqlParameter("@SITEID", ToDbUpperText(inVOSite.Reference)));
                m_command.Parameters.Add(new SqlParameter("@SITENAME", ToDbUpperText(inVOSite.Name)));
                // The description column is filled from the same Name property as the name column.
                m_command.Parameters.Add(new SqlParameter("@SITEDESC", ToDbUpperText(inVOSite.Name)));
                m_command.Parameters.Add(new SqlParameter("@WORKINGDAYS", ToDbValue(inVOSite.WorkingDays)));
                m_command.Parameters.Add(new SqlParameter("@ADDRESS1", ToDbUpperText(inVOSite.Address1)));
                m_command.Parameters.Add(new SqlParameter("@ADDRESS2", ToDbUpperText(inVOSite.Address2)));
                m_command.Parameters.Add(new SqlParameter("@POSTCODE", ToDbUpperText(inVOSite.PostalCode)));
                m_command.Parameters.Add(new SqlParameter("@CITY", ToDbUpperText(inVOSite.Location)));
                m_command.Parameters.Add(new SqlParameter("@EMAIL", ToDbUpperText(inVOSite.EMail)));
                m_command.Parameters.Add(new SqlParameter("@PHONE", ToDbUpperText(inVOSite.Telephone)));
                m_command.Parameters.Add(new SqlParameter("@FAX", ToDbUpperText(inVOSite.Fax)));
                m_command.Parameters.Add(new SqlParameter("@CONTACT", ToDbUpperText(inVOSite.Contact)));
                m_command.Parameters.Add(new SqlParameter("@TXT", ToDbUpperText(inVOSite.Comments)));
                m_command.Parameters.Add(new SqlParameter("@UPDATEUSER", ToDbUpperText(Globals.UserCode)));
                // These ten parameters are added whenever a flag is set, even when the text above
                // wrote the literal NULL in place of @DIRECTIVE, @HOLIDAY, @MINWORKINGTIME or
                // @THRESHOLD. A parameter the text never mentions is simply not referenced by the
                // statement.
                if (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
                {
                    m_command.Parameters.Add(new SqlParameter("@NGHTSTARTHGV", ToDbValue(inVOSite.StartTimeHGV)));
                    m_command.Parameters.Add(new SqlParameter("@NGHTFINISHHGV", ToDbValue(inVOSite.FinishtimeHGV)));
                    m_command.Parameters.Add(new SqlParameter("@NGHTSTARTPCV", ToDbValue(inVOSite.StartTime)));
                    m_command.Parameters.Add(new SqlParameter("@NGHTFINISHPCV", ToDbValue(inVOSite.Finishtime)));
                    m_command.Parameters.Add(new SqlParameter("@NGHTWORKMAX", ToDbValue(inVOSite.Maxhours)));
                    m_command.Parameters.Add(new SqlParameter("@REFPERIOD", ToDbValue(inVOSite.RefPeriod)));
                    m_command.Parameters.Add(new SqlParameter("@DIRECTIVE", ToDbValue(inVOSite.Directive)));
                    m_command.Parameters.Add(new SqlParameter("@HOLIDAY", ToDbValue(inVOSite.HolidayAllocation)));
                    m_command.Parameters.Add(new SqlParameter("@MINWORKINGTIME", ToDbValue(inVOSite.MinWorkingTime)));
                    m_command.Parameters.Add(new SqlParameter("@THRESHOLD", ToDbValue(inVOSite.Threshold)));
                }
                // ExecuteNonQuery returns the affected row count; anything below one leads to the
                // rollback branch at the end.
                m_iRetExecuteQry = m_command.ExecuteNonQuery();
                if (m_iRetExecuteQry >= 1)
                {
                    // Users in the CMG category skip the kt_user_sites link and commit straight
                    // away. For everyone else the link row is part of the same transaction, so a
                    // failure there also removes the site row.
                    if (Globals.UserCategory != "CMG")
                    {
                        // Unlike the site insert, this text is not upper-cased, and its update
                        // date comes from getdate() without a conversion style.
                        m_InsertQuery = ""; m_InsertQuery = "insert into kt_user_sites(kf_oper_code, kf_site_code, kf_update_user, kf_update_date) values (@OperCode, @SiteCode, @UpdateUser,getdate())";

                        Logger.GetInstance().Log("Query = " + m_InsertQuery, "SaveSite", "DBMaster");
                        m_command = new SqlCommand();
                        m_command.Transaction = m_trans;
                        m_command.CommandText = m_InsertQuery;
                        m_command.Connection = m_trans.Connection;
                        // OperCode and UserCode pass through ToDbText, so a null global is stored
                        // as '' rather than NULL.
                        m_command.Parameters.Add(new SqlParameter("@OperCode", ToDbText(Globals.OperCode)));
                        m_command.Parameters.Add(new SqlParameter("@SiteCode", ToDbValue(inVOSite.SiteCode)));
                        m_command.Parameters.Add(new SqlParameter("@UpdateUser", ToDbText(Globals.UserCode)));
                        m_iRetExecuteQry = m_command.ExecuteNonQuery();
                        // Commit happens only once both inserts report at least one row. If the
                        // link insert reports zero, Rollback undoes the site insert as well.
                        if (m_iRetExecuteQry >= 1)
                        {
                            m_trans.Commit();
                            return 0;
                        }
                        else
                        {
                            m_trans.Rollback();
                            return -173;
                        }
                    }
                    else
                    {
                        m_trans.Commit();
                        return 0;
                    }
                }
                else
                {
                    m_trans.Rollback();
                    return -173;
                }
            }
            catch (SqlException exc)
            {
                // Both catch blocks roll back when a transaction was started, log the message
                // under SaveSite and return the same -173. Callers therefore cannot tell a
                // database error from a zero row count.
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exc.Message, "SaveSite", "DBMaster");
                return -173;
            }
            catch (Exception exc)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exc.Message, "SaveSite", "DBMaster");
                return -173;
            }
        }

        /// <summary>
        /// Creates a driver configuration group plus one membership row per driver in AssignedDrvs,
        /// in one transaction. On success the new group ID is written back into inVODrvGrp.DrvGrpID
        /// through the ref argument. Returns 0 after commit, -205 for SqlException number 547, and
        /// -173 for any other failure.
        /// </summary>
        public int SaveDriverGroup(ref VODriverGroup inVODrvGrp, ref DataSet AssignedDrvs)
        {
            SqlTransaction m_trans = null;
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_trans = connection.BeginTransaction();

                // The group row gets its ID from the database; only code, type, description, user
                // and a client-side DateTime.Now timestamp are supplied.
                m_InsertQuery = "insert into kt_configuration_group"+
                                "(kf_group_code, kf_Group_type, kf_group_desc," +
                                " kf_update_user,kf_update_date)" +
                                " values" +
                                "(@GrpCode,@Type,@Desc,@Usercode,@UpdateDate)";

                Logger.GetInstance().Log("Query = " + m_InsertQuery, "SaveDriverGroup", "DBMaster");
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = m_trans;
                m_commandSQL.CommandText = m_InsertQuery;
                m_commandSQL.Connection = m_trans.Connection;
                m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVODrvGrp.DrvGrpID));
                m_commandSQL.Parameters.Add(new SqlParameter("@GrpCode", inVODrvGrp.DrvGrpCode));
                // The group type is stored as the integer value of GroupType.DRIVER.
                m_commandSQL.Parameters.Add(new SqlParameter("@Type", (int)GroupType.DRIVER));
                m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVODrvGrp.Description));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                // Exactly one affected row is required here; zero or more than one rolls back and
                // returns -173.
                if (m_iRetExecuteQry == 1)
                {
                    // The new ID is read as the largest kf_group_id of type 2 on the same
                    // transaction, so the uncommitted row inserted above is visible to this read.
                    // The literal 2 has to name the same type as GroupType.DRIVER in the insert,
                    // or the ID read back belongs to a different group type.
                    string strQuery = "Select max(kf_group_id) from kt_configuration_group where kf_Group_type=2";
                    // The command object is reused, so its earlier parameters stay attached; the
                    // select has no placeholders and does not use them.
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.CommandText = strQuery;
                    // Convert.ToString turns the scalar into text, and a DBNull result, as from
                    // max over no rows, gives ''. The resulting string is bound as the group ID of
                    // every member row.
                    inVODrvGrp.DrvGrpID = Convert.ToString(m_commandSQL.ExecuteScalar());
                    // An empty DataSet means no members, and the group alone is committed. When
                    // tables exist, one named KT_DRIVER_CONFIG_GROUP must be among them. An absent
                    // table makes the indexer return null, the loop throws, and the general catch
                    // rolls everything back with -173.
                    if (AssignedDrvs.Tables.Count > 0)
                    {
                        // Each row's kf_drv_code becomes one KT_Driver_Config_Group insert on a
                        // fresh command. A table with zero rows leaves m_iRetExecuteQry at 1 from
                        // the group insert, so the check below still commits.
                        for (int i = 0; i < (AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count); i++)
                        {
                            m_commandSQL = new SqlCommand();
                            m_commandSQL.Transaction = m_trans;
                            m_commandSQL.CommandText = "insert into KT_Driver_Config_Group " +
                                                        "(kf_group_id,kf_drv_code,kf_update_user,kf_update_date) " +
                                                        "values" +
                                                        "(@GroupID,@DrvCode,@Usercode,@UpdateDate)";
                            Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteDriver", "DBMaster");
                            m_commandSQL.Connection = m_trans.Connection;
                            m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVODrvGrp.DrvGrpID));
                            m_commandSQL.Parameters.Add(new SqlParameter("@DrvCode", AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["kf_drv_code"]));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                            m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                            m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                            // The first member insert that does not affect exactly one row sets
                            // the count to -173 and ends the loop. Example: with three drivers
                            // where the second insert affects 0 rows, the loop stops, the check
                            // below sees -173, and the rollback removes the group and the first
                            // member row.
                            if (m_iRetExecuteQry != 1)
                            {
                                m_iRetExecuteQry = -173;
                                break;
                            }
                        }
                    }
                    // A non-negative value means every insert succeeded. The loop writes -173 on a
                    // failed member insert and otherwise leaves the last row count of 1.
                    if (m_iRetExecuteQry >= 0)
                    {
                        m_trans.Commit();
                        return 0;
                    }
                    else
                    {
                        m_trans.Rollback();
                        return -173;
                    }
                }
                else
                {
                    m_trans.Rollback();
                    return -173;
                }
            }
            catch (SqlException sqlEx)
            {
                // SqlException number 547 is reported as -205 so callers can tell it apart. Every
                // other SqlException, and any other exception, gives -173; each case rolls back
                // first.
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "SaveDrvGrp", "DBMaster");
                if (sqlEx.Number == 547)
                    return -205;
                else
                    return -173;
            }
            catch (Exception exc)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exc.Message, "SaveDrvGrp", "DBMaster");
                return -173;
            }
        }

        /// <summary>
        /// Vehicle counterpart of SaveDriverGroup, with the same transaction, ID read-back and
        /// member loop. It differs in storing GroupType.VEHICLE, reading member codes from the
        /// "Code" column of table KT_VEHICLE_CONFIG_GROUP, and writing the new ID back into
        /// inVOVehGrp.VehGrpID. Return codes are the same: 0, -205 for SqlException 547, otherwise
        /// -173.
        /// </summary>
        public int SaveVehicleGroup(ref VOVehicleGroup inVOVehGrp, ref DataSet AssignedVehs)
        {
            SqlTransaction m_trans = null;
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_trans = connection.BeginTransaction();

                m_InsertQuery = "insert into kt_configuration_group"+
                                "( kf_group_code, kf_Group_type, kf_group_desc," +
                                " kf_update_user,kf_update_date)" +
                                " values" +
                                "(@GrpCode,@Type,@Desc,@Usercode,@UpdateDate)";

                Logger.GetInstance().Log("Query = " + m_InsertQuery, "SaveVehicleGroup", "DBMaster");
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = m_trans;
                m_commandSQL.CommandText = m_InsertQuery;
                m_commandSQL.Connection = m_trans.Connection;
                m_commandSQL.Parameters.Add(new SqlParameter("@GrpCode", inVOVehGrp.VehGrpCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@Type", (int)GroupType.VEHICLE));
                m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVOVehGrp.Description));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                if (m_iRetExecuteQry == 1)
                {
                    // The literal 1 here has to match the type stored from GroupType.VEHICLE
                    // above, for the same reason the driver query's 2 must match GroupType.DRIVER.
                    string strQuery = "Select max(kf_group_id) from kt_configuration_group where kf_Group_type=1";
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.CommandText = strQuery;
                    inVOVehGrp.VehGrpID = Convert.ToString(m_commandSQL.ExecuteScalar());
                    // An empty DataSet commits the group with no members. A DataSet whose tables
                    // do not include KT_VEHICLE_CONFIG_GROUP throws inside the loop and ends in a
                    // rollback with -173.
                    if (AssignedVehs.Tables.Count > 0)
                    {
                        for (int i = 0; i < (AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count); i++)
                        {
                            m_commandSQL = new SqlCommand();
                            m_commandSQL.Transaction = m_trans;
                            m_commandSQL.CommandText = "insert into KT_Vehicle_Config_Group " +
                                                        "(kf_group_id,kf_veh_code,kf_update_user,kf_update_date) " +
                                                        "values" +
                                                        "(@GroupID,@VehCode,@Usercode,@UpdateDate)";
                            Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "SaveVehicleGroup", "DBMaster");
                            m_commandSQL.Connection = m_trans.Connection;
                            m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVOVehGrp.VehGrpID));
                            // The member code is read from a column named Code, whereas the driver
                            // loop reads kf_drv_code; the DataSet passed in must use this column
                            // name.
                            m_commandSQL.Parameters.Add(new SqlParameter("@VehCode", AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["Code"]));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                            m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                            m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                            // Same stop rule as the driver loop: the first insert that does not
                            // affect exactly one row marks the run -173 and breaks, and the check
                            // below then rolls back the group too.
                            if (m_iRetExecuteQry != 1)
                            {
                                m_iRetExecuteQry = -173;
                                break;
                            }
                        }
                    }
                    // Commit only when no member insert failed; with no member rows the value is
                    // still 1 from the group insert.
                    if (m_iRetExecuteQry >= 0)
                    {
                        m_trans.Commit();
                        return 0;
                    }
                    else
                    {
                        m_trans.Rollback();
                        return -173;
                    }
                }
                else
                {
                    m_trans.Rollback();
                    return -173;
                }
            }
            catch (SqlException sqlEx)
            {
                // Same mapping as SaveDriverGroup, logged under SaveVehicleGrp: 547 gives -205,
                // and anything else gives -173.
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "SaveVehicleGrp", "DBMaster");
                if (sqlEx.Number == 547)
                    return -205;
                else
                    return -173;
            }
            catch (Exception exc)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exc.Message, "SaveVehicleGrp", "DBMaster");
                return -173;
            }
        }

        /// <summary>
        /// Inserts one kt_vehicle row from inVOVehicle in its own transaction. Returns 0 after
        /// commit and -202 when a SqlException carries the number tested in the catch. Returns -174
        /// when the row count is not one, or on any other error.
        /// </summary>
        public int SaveTBGeneral(ref VOVehicle inVOVehicle)
        {
            SqlTransaction m_trans = null;
            
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                m_trans = connection.BeginTransaction();

                // The statement is assembled piece by piece because four date columns and the
                // odometer column switch between a literal null and a value. The 29 columns listed
                // here must stay in the same order as the values appended below.
                m_InsertQuery = "insert into kt_vehicle"+
                    "(kf_veh_code,kf_veh_id_no, kf_veh_reg_no, kf_veh_reg_date,"+
                    "kf_veh_make,kf_veh_model, kf_vin, kf_last_odometer_entry, "+
                    "kf_last_odometer_date, kf_site_code,kf_site_valid_from, kf_transport_type_code, "+
                    "kf_txt,kf_veh_type,kf_update_user, kf_update_date, "+
                    "KF_REG_COUNTRY, KF_TYRE_SIZE, KF_PURCHASE_DATE, KF_DISPOSAL_DATE, "+
                    "KF_HARSHBRK_BORDER, KF_TARGET_CONS, KF_FREIGHT_CAP, KF_NET_LOAD, "+
                    "KF_MAXIMUM_WEIGHT, KF_GREENBAND_RPMMIN, KF_GREENBAND_RPMMAX, "+
                    "KF_IDLERANGE_RPMMAX, KF_IDLERANGE_RPMMIN) "+
                    "values (@VehCode,@VehIdNo,"+
                    "@RegNo,";
                // Only an exact empty string selects null; any other value, including null, goes
                // to CommonFunctions.StringToDate. A parsed date is written into the text as a
                // dd/MM/yyyy literal and converted on the server with style 103, so it is not a
                // parameter.
                if (inVOVehicle.RegistrationDate == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + "Convert(datetime,'" +
                        CommonFunctions.StringToDate(inVOVehicle.RegistrationDate).ToString("dd/MM/yyyy") + "',103),";
                }

                m_InsertQuery = m_InsertQuery + "@Make," +
                    "@Model,@Vin," ;
                // The last odometer reading is bound through @LastOdo only when non-empty, though
                // the parameter is still added below either way.
                if (inVOVehicle.LastODOEntry == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + "@LastOdo,";
                }
                if (inVOVehicle.DateOfLastODOEntry == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + "Convert(datetime,'" +
                        CommonFunctions.StringToDate(inVOVehicle.DateOfLastODOEntry).ToString("dd/MM/yyyy") + "',103),";
                }
                // kf_site_valid_from is set to today's client date as a text literal. @VehType is
                // bound twice, feeding both kf_transport_type_code and kf_veh_type.
                m_InsertQuery = m_InsertQuery + "@Site,Convert(datetime,'" +
                    DateTime.Now.ToString("dd/MM/yyyy") + "',103),@VehType," +
                    "@Txt,@VehType," +
                    "@UpdateUser" +
                    ",Convert(datetime,getdate(),103), @RegCountry, @TyreSize,";
                // Purchase and disposal dates follow the same rule as the registration date: ''
                // gives null, and anything else is parsed and embedded.
                if (inVOVehicle.PurchaseDate == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + "Convert(datetime,'" +
                        CommonFunctions.StringToDate(inVOVehicle.PurchaseDate).ToString("dd/MM/yyyy") + "',103),";
                }
                if (inVOVehicle.DisposalDate == "")
                {
                    m_InsertQuery += "null,";
                }
                else
                {
                    m_InsertQuery = m_InsertQuery + "Convert(datetime,'" +
                        CommonFunctions.StringToDate(inVOVehicle.DisposalDate).ToString("dd/MM/yyyy") + "',103),";
                }

                // TargetCons, NetLoad and MaxWeight are sent as text, and the server replaces
                // their commas with dots, so a value typed as "12,5" reaches the column as "12.5".
                // The other numeric fields are sent as entered.
                m_InsertQuery = m_InsertQuery + "@HarshBrk" +
                    ",Replace(@TargetCons, ',', '.'),@FreightCap" +
                    ",Replace(@NetLoad, ',', '.'),Replace(@MaxWeight" +
                    ",',','.'),@GreenBandMin,@GreenBandMax," +
                    "@IdleRangeMax,@IdleRangeMin)";
                
                Logger.GetInstance().Log("Query = " + m_InsertQuery, "SaveTBGeneral", "DBMaster");
                m_command = new SqlCommand();
                m_command.Transaction = m_trans;
                m_command.CommandText = m_InsertQuery;
                m_command.Connection = m_trans.Connection;
                // VehicleCode alone uses ToDbValue and can be NULL. Every other field passes
                // through ToDbText, so unset strings arrive as ''.
                m_command.Parameters.Add(new SqlParameter("@VehCode", ToDbValue(inVOVehicle.VehicleCode)));
                m_command.Parameters.Add(new SqlParameter("@VehIdNo", ToDbText(inVOVehicle.VehicleIDNo)));
                m_command.Parameters.Add(new SqlParameter("@RegNo", ToDbText(inVOVehicle.RegistrationNumber)));
                m_command.Parameters.Add(new SqlParameter("@Make", ToDbText(inVOVehicle.Make)));
                m_command.Parameters.Add(new SqlParameter("@Model", ToDbText(inVOVehicle.Model)));
                m_command.Parameters.Add(new SqlParameter("@Vin", ToDbText(inVOVehicle.VIN)));
                m_command.Parameters.Add(new SqlParameter("@LastOdo", ToDbText(inVOVehicle.LastODOEntry)));
                m_command.Parameters.Add(new SqlParameter("@Site", ToDbText(inVOVehicle.AssignedSite)));
                m_command.Parameters.Add(new SqlParameter("@VehType", ToDbText(inVOVehicle.VehicleType)));
                m_command.Parameters.Add(new SqlParameter("@Txt", ToDbText(inVOVehicle.Comments)));
                m_command.Parameters.Add(new SqlParameter("@UpdateUser", ToDbText(Globals.UserCode)));
                m_command.Parameters.Add(new SqlParameter("@RegCountry", ToDbText(inVOVehicle.RegCountry)));
                m_command.Parameters.Add(new SqlParameter("@TyreSize", ToDbText(inVOVehicle.TyreSize)));
                m_command.Parameters.Add(new SqlParameter("@HarshBrk", ToDbText(inVOVehicle.HarshBkBorder)));
                m_command.Parameters.Add(new SqlParameter("@TargetCons", ToDbText(inVOVehicle.TargetCons)));
                m_command.Parameters.Add(new SqlParameter("@FreightCap", ToDbText(inVOVehicle.FreightCap)));
                m_command.Parameters.Add(new SqlParameter("@NetLoad", ToDbText(inVOVehicle.NetLoad)));
                m_command.Parameters.Add(new SqlParameter("@MaxWeight", ToDbText(inVOVehicle.MaxWeight)));
                m_command.Parameters.Add(new SqlParameter("@GreenBandMin", ToDbText(inVOVehicle.GreenBandMin)));
                m_command.Parameters.Add(new SqlParameter("@GreenBandMax", ToDbText(inVOVehicle.GreenBandMax)));
                m_command.Parameters.Add(new SqlParameter("@IdleRangeMax", ToDbText(inVOVehicle.IdleRangeMax)));
                m_command.Parameters.Add(new SqlParameter("@IdleRangeMin", ToDbText(inVOVehicle.IdleRangeMin)));
                m_iRetExecuteQry = m_command.ExecuteNonQuery();
                // Exactly one inserted row commits and returns 0; anything else rolls back and
                // returns -174.
                if (m_iRetExecuteQry == 1)
                {
                    m_trans.Commit();
                    return 0;
                }
                else
                {
                    m_trans.Rollback();
                    return -174;
                }
            }
            catch (SqlException exc)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exc.Message, "SaveTBGeneral", "DBMaster");
                // A SqlException whose Number equals this constant returns -202. Every other
                // SqlException, like any other exception, returns -174 after the rollback.
                if (exc.Number == -2147217873)
                    return -202;
                else
                    return -174;
            }
            catch (Exception exc)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + exc.Message, "SaveTBGeneral", "DBMaster");
                return -174;
            }
        }

        /// <summary>
        /// Fills table "KT_SITES" of dSetSiteList with the kf_update_date of the site whose code
        /// matches, without a transaction. Returns 0 whether or not a row was found, and -161 on
        /// any exception.
        /// </summary>
        public int GetSiteTimeStamp(string SiteCode, ref DataSet dSetSiteList)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT kf_update_date from KT_SITES where KF_Site_code = @SiteCode";
                Logger.GetInstance().Log("Query = " + strQuery, "GetSiteList", "DBMaster");
                m_daSite = new SqlDataAdapter(strQuery, connection);
                // A null code is bound as DBNull, and an equality test against NULL matches no row
                // under SQL's usual null comparison, so the table comes back empty.
                m_daSite.SelectCommand.Parameters.Add(new SqlParameter("@SiteCode", (object)SiteCode ?? DBNull.Value));
                // Fill adds the rows to an existing table of that name if the DataSet already has
                // one, so a reused DataSet can also hold timestamps from earlier calls.
                m_daSite.Fill(dSetSiteList, "KT_SITES");
                return 0;
            }
            catch (SqlException exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetSiteTimeStamp", "DBMaster");
                return -161;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetSiteTimeStamp", "DBMaster");
                return -161;
            }
        }

        /// <summary>
        /// Reads the kf_update_date of one configuration group by KF_Group_ID into table
        /// "KT_Configuration_group" of dSetDrvGrpList. The query does not filter by group type.
        /// Returns 0 or -161.
        /// </summary>
        public int GetDrvGrpTimeStamp(string DrvGrpID, ref DataSet dSetDrvGrpList)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT kf_update_date from KT_Configuration_group where KF_Group_ID = @GroupID";
                Logger.GetInstance().Log("Query = " + strQuery, "GetDrvGrpList", "DBMaster");
                // m_daSite_SQL is a class field shared with GetVehGrpTimeStamp, so each call
                // replaces the adapter the other left there.
                m_daSite_SQL = new SqlDataAdapter(strQuery, connection);
                m_daSite_SQL.SelectCommand.Parameters.Add(new SqlParameter("@GroupID", (object)DrvGrpID ?? DBNull.Value));
                m_daSite_SQL.Fill(dSetDrvGrpList, "KT_Configuration_group");
                return 0;
            }
            catch (SqlException exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetDrvGrpTimeStamp", "DBMaster");
                return -161;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetDrvGrpTimeStamp", "DBMaster");
                return -161;
            }
        }

        /// <summary>
        /// Same query and target table name as GetDrvGrpTimeStamp, with the result going into
        /// dSetVehGrpList. Since KF_Group_ID alone selects the row, a driver group ID passed here
        /// also returns a timestamp.
        /// </summary>
        public int GetVehGrpTimeStamp(string VehGrpID, ref DataSet dSetVehGrpList)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT kf_update_date from KT_Configuration_group where KF_Group_ID = @GroupID";
                Logger.GetInstance().Log("Query = " + strQuery, "GetVehGrpList", "DBMaster");
                m_daSite_SQL = new SqlDataAdapter(strQuery, connection);
                m_daSite_SQL.SelectCommand.Parameters.Add(new SqlParameter("@GroupID", (object)VehGrpID ?? DBNull.Value));
                m_daSite_SQL.Fill(dSetVehGrpList, "KT_Configuration_group");
                return 0;
            }
            catch (SqlException exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetVehicleList", "DBMaster");
                return -161;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetVehicleList", "DBMaster");
                return -161;
            }
        }

        /// <summary>
        /// Reads kf_update_date for one driver by code into table "KT_DRIVER" of dSetDrvList.
        /// Returns 0, including when no driver matches, or -161 on any exception.
        /// </summary>
        public int GetDriverTimeStamp(string DriverCode, ref DataSet dSetDrvList)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT kf_update_date from KT_DRIVER where KF_drv_code = @DriverCode";
                Logger.GetInstance().Log("Query = " + strQuery, "GetDriverTimeStamp", "DBMaster");
                m_daDriverList = new SqlDataAdapter(strQuery, connection);
                m_daDriverList.SelectCommand.Parameters.Add(new SqlParameter("@DriverCode", (object)DriverCode ?? DBNull.Value));
                m_daDriverList.Fill(dSetDrvList, "KT_DRIVER");
                return 0;
            }
            catch (SqlException exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetDriverTimeStamp", "DBMaster");
                return -161;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetDriverTimeStamp", "DBMaster");
                return -161;
            }
        }

        /// <summary>
        /// Reads a licence's kf_update_date by licence number into a DataSet table named
        /// "KT_DRIVER_LICENSE", spelled differently from the database table KT_DRIVER_LICENCE.
        /// Callers must look it up under the DataSet name. Returns 0 or -161.
        /// </summary>
        public int GetLicenseTimeStamp(string LicenseCode, string LicenseType,
            ref DataSet dSetDrvList, ref SqlTransaction m_trans)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT kf_update_date from KT_DRIVER_LICENCE where KF_LICENSE_NUMBER = @LicenseCode";
                Logger.GetInstance().Log("Query = " + strQuery, "GetLicenseTimeStamp", "DBMaster");
                m_daDriverList = new SqlDataAdapter(strQuery, connection);
                m_daDriverList.SelectCommand.Parameters.Add(new SqlParameter("@LicenseCode", (object)LicenseCode ?? DBNull.Value));
                // The select is enlisted in the caller's transaction. When the connection from
                // DBConn is the one carrying that transaction, SqlClient refuses to run a command
                // without it. Enlisting also lets the read see rows the caller has changed but not
                // yet committed.
                m_daDriverList.SelectCommand.Transaction = m_trans;
                m_daDriverList.Fill(dSetDrvList, "KT_DRIVER_LICENSE");
                return 0;
            }
            catch (SqlException exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetLicenseTimeStamp", "DBMaster");
                return -161;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetLicenseTimeStamp", "DBMaster");
                return -161;
            }
        }

        /// <summary>
        /// Same read as GetLicenseTimeStamp but without a transaction, for callers with none
        /// pending. Results go to the same "KT_DRIVER_LICENSE" table name, and errors give -161.
        /// </summary>
        public int GetLicenseTimeStamp1(string LicenseCode, string LicenseType, ref DataSet dSetDrvList)
        {
            try
            {
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "SELECT kf_update_date from KT_DRIVER_LICENCE where KF_LICENSE_NUMBER = @LicenseCode";
                Logger.GetInstance().Log("Query = " + strQuery, "GetLicenseTimeStamp1", "DBMaster");
                m_daDriverList = new SqlDataAdapter(strQuery, connection);
                m_daDriverList.SelectCommand.Parameters.Add(new SqlParameter("@LicenseCode", (object)LicenseCode ?? DBNull.Value));
                m_daDriverList.Fill(dSetDrvList, "KT_DRIVER_LICENSE");
                return 0;
            }
            catch (SqlException exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetLicenseTimeStamp1", "DBMaster");
                return -161;
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error : " + exc.Message, "GetLicenseTimeStamp1", "DBMaster");
                return -161;
            }
        }
    }
}
