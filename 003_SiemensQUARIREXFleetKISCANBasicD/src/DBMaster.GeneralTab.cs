/*
 * Reads and writes the General tab data of drivers and vehicles through ADO.NET, and adds
 * equipment rows for a vehicle. The update methods compare the stored kf_update_date with a
 * timestamp remembered in Globals before changing anything. They then take a connection from the
 * DBConn singleton and open a transaction. The SQL text is built by appending fragments, writing
 * the NULL keyword for empty inputs and placeholders with parameters for the rest. They commit
 * only on the expected row count. Globals.AssignedSiteChanged adds a site-validity column and a
 * follow-up step in the same transaction, and is cleared after commit. SaveEquipment instead works
 * inside a transaction the caller owns.
 */
using System;
using System.Data; 
using System.Data.SqlClient;
using System.Collections.Generic;

using System.Resources;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

//namespace declaration section
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBMaster
	{
        /// <summary>
        /// Wraps a value in a SqlParameter and replaces null with an empty string, so every
        /// placeholder added to a command receives a value. A null reference therefore reaches the
        /// database as '' rather than NULL. The methods below that want NULL write the NULL keyword
        /// into the SQL text and add no parameter for that placeholder.
        /// </summary>
        private static SqlParameter CreateQueryParam(string strName, object objValue)
        {
            return new SqlParameter(strName, objValue ?? "");
        }

        /// <summary>
        /// Loads the stored update date of one vehicle into the caller's DataSet, table
        /// "KT_Vehicle", and returns 0, or -161 after logging any failure. UpdateTBGeneral compares
        /// the first cell of that table with the timestamp held in Globals. An unknown vehicle code
        /// yields an empty table, which the caller treats as a deleted record.
        /// </summary>
        public int GetVehicleTimeStamp(string VehicleCode, ref DataSet dSetVehList)
        {
            try
            {
                // The connection comes from the DBConn singleton, selected by the two
                // configuration keys, and is not closed by this method.
                SqlConnection DBConn1 = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Clear removes rows left in a reused DataSet, so an older row cannot reach the
                // timestamp check.
                dSetVehList.Clear();
                string strQry = "SELECT kf_update_date from KT_VEHICLE where KF_VEH_CODE = @VehicleCode";
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log ("Query = " + strQry,"GetVehicleTimeStamp","DBMaster");
                // The adapter is kept in an instance field, so it stays referenced after this call
                // returns and is replaced by the next call.
                m_daVehicleList = new SqlDataAdapter(strQry, DBConn1);
                m_daVehicleList.SelectCommand.Parameters.Add(CreateQueryParam("@VehicleCode", VehicleCode));
                m_daVehicleList.Fill(dSetVehList, "KT_Vehicle");
                return 0; 
            }
            catch (SqlException SQLex)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + SQLex.Message, "GetVehicleTimeStamp", "DBMaster");
                return -161;
            }
            catch (Exception ex)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "GetVehicleTimeStamp", "DBMaster");
                return -161;
            }

        }

        /// <summary>
        /// Saves the General tab of an existing driver with an optimistic concurrency check and
        /// returns 0 on success. It returns DB_DATA_CHANGED when the stored update date differs
        /// from Globals.strTimeStamp and DB_DELETED when no row exists. Any other failure is rolled
        /// back and returns -202 or -175. The update also sets kf_update_date to getdate(), so
        /// another editor who still holds the older timestamp gets DB_DATA_CHANGED on their next
        /// save.
        /// </summary>
        public int UpdateDriverTBGeneral(ref VODriver inVODriver)
        {   
 			// Declared outside the try so both catch blocks can roll back. It stays null until the
 			// transaction starts, and failures before that point need no rollback.
 			SqlTransaction m_trans=null;
            DataSet dSetTimeStamp = new DataSet();
            List<SqlParameter> lstParams = new List<SqlParameter>();
			try
			{
               
                // The return code is not examined here. Only the row count of the first table
                // decides between the deleted, changed and update paths.
                GetDriverTimeStamp(inVODriver.DriverCode,ref dSetTimeStamp);
                if(dSetTimeStamp.Tables[0].Rows.Count > 0) 
                {
                    // Both sides are parsed with Convert.ToDateTime and compared exactly, so any
                    // difference counts as a change. Example: a stored 10:15:02 against a
                    // remembered 10:15:01 returns DB_DATA_CHANGED before any transaction is
                    // opened.
                    if(Convert.ToDateTime(dSetTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp)) != 0)
                    {
                        return (int)ErrorCodes.DB_DATA_CHANGED; 
                    }
            
                    SqlConnection DBConn1 = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");  
				    // Every statement below, including the lookups in GetTransportCode and the
				    // work in DriverAssignedSiteChanged, runs in this transaction. The driver row
				    // and the site change are therefore committed or rolled back together.
				    m_trans = DBConn1.BeginTransaction();

                    // An empty ID writes the NULL keyword and adds no @DriverID parameter.
                    // Placeholders in the text and entries in lstParams must stay in step, because
                    // each named placeholder needs a matching parameter.
                    if (inVODriver.DriverID == "")
                    {
                        m_UpdateQuery = "update kt_driver set kf_drv_id_no = NULL";
                    }
                    else 
                    {
                        m_UpdateQuery = "update kt_driver set kf_drv_id_no = @DriverID";
                        lstParams.Add(CreateQueryParam("@DriverID", inVODriver.DriverID));
                    }
                    
                    // Every fragment appended to the SET list ends with a comma so the next one
                    // can follow directly. Only the last fragment, which carries the WHERE clause,
                    // has none. Moving a fragment or making one optional must keep that pattern.
                    m_UpdateQuery = m_UpdateQuery + ", kf_ttl = @Title, kf_for_nm = @Forename, kf_sur_nm = @Surname,kf_maiden_nm = @MaidenName,kf_site_code = @AssignedSite,";
                    lstParams.Add(CreateQueryParam("@Title", inVODriver.Title));
                    lstParams.Add(CreateQueryParam("@Forename", inVODriver.Forename));
                    lstParams.Add(CreateQueryParam("@Surname", inVODriver.Surname));
                    lstParams.Add(CreateQueryParam("@MaidenName", inVODriver.MaidenName));
                    // AssignedSite is converted to an integer here. A non-numeric value throws
                    // FormatException, which the general catch turns into a rollback and -175.
                    lstParams.Add(CreateQueryParam("@AssignedSite", Convert.ToInt32(inVODriver.AssignedSite)));

                    if (inVODriver.AssignedVehicle == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_veh_code = NULL,";
                    } 
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_veh_code = @AssignedVehicle,";
                        lstParams.Add(CreateQueryParam("@AssignedVehicle", inVODriver.AssignedVehicle));
                    }

                    m_UpdateQuery = m_UpdateQuery + "kf_hiring_dt = ";
                    if (inVODriver.HiringDate == "")
                        m_UpdateQuery = m_UpdateQuery + "null,";
                    else
                    {
                        // The date is parsed by CommonFunctions.StringToDate, formatted as
                        // dd/MM/yyyy, and converted back by SQL Server with style 103, which reads
                        // day/month/year. Example: the fifth of March becomes the text 05/03
                        // followed by the four-digit year. This keeps day and month in place
                        // whatever the server's language setting.
                        m_UpdateQuery = m_UpdateQuery + "Convert(datetime,@HiringDate,103),";
                        lstParams.Add(CreateQueryParam("@HiringDate", CommonFunctions.StringToDate(inVODriver.HiringDate).ToString("dd/MM/yyyy")));
                    }
 
                        // The leaving date has three cases. A missing leaving date with a hiring
                        // date stores a fixed literal date, and both dates missing stores NULL. A
                        // given leaving date is stored as entered, even when the hiring date is
                        // empty.
                        if ((inVODriver.LeavingDate == "") && (inVODriver.HiringDate != ""))
                            m_UpdateQuery = m_UpdateQuery + "kf_leaving_dt = Convert(datetime,'31/12/2078',103),";
                        else if((inVODriver.LeavingDate == "") && (inVODriver.HiringDate == ""))
                            m_UpdateQuery = m_UpdateQuery + "kf_leaving_dt = null,";
                        else 
                        {
                            m_UpdateQuery = m_UpdateQuery + "kf_leaving_dt = Convert(datetime,@LeavingDate,103),";
                            lstParams.Add(CreateQueryParam("@LeavingDate", CommonFunctions.StringToDate(inVODriver.LeavingDate).ToString("dd/MM/yyyy")));
                        }

                    // When the assigned site changed, the site validity start is set to today's
                    // local date. That date is formatted on the client and placed in the text, not
                    // passed as a parameter.
                    if(Globals.GetInstance().AssignedSiteChanged)
                    {
                        m_UpdateQuery = m_UpdateQuery + " kf_site_valid_from = Convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103),";
                    }

                    // The transport type is tested for null, not for an empty string. Any non-null
                    // value is turned into a code by GetTransportCode inside the same transaction,
                    // and that code is what gets stored.
                    if (inVODriver.TransportType == null)
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_transport_type = NULL,";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_transport_type = @TransportType,";
                        lstParams.Add(CreateQueryParam("@TransportType", GetTransportCode(inVODriver.TransportType,ref m_trans)));
                    }
                    
                    m_UpdateQuery = m_UpdateQuery + " kf_txt = @Comments, kf_update_user = @UpdateUser, kf_update_date = Convert(datetime,getdate(),103), KF_PREFERRED_LANG = @PrefLanguage,KF_DOWNLOADMASSMEMORY=@DownloadMassMemory  where kf_drv_code = @DriverCode";
                    lstParams.Add(CreateQueryParam("@Comments", inVODriver.Comments));
                    lstParams.Add(CreateQueryParam("@UpdateUser", Globals.UserCode));
                    lstParams.Add(CreateQueryParam("@PrefLanguage", inVODriver.PrefLanguage));
                    lstParams.Add(CreateQueryParam("@DownloadMassMemory", inVODriver.DownloadMassMemory));
                    lstParams.Add(CreateQueryParam("@DriverCode", inVODriver.DriverCode));

                    // The logged text holds only the placeholder names, not the values bound to
                    // them.
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log ("Query = " + m_UpdateQuery,"UpdateDriverTBGeneral","DBMaster");
                    m_command = new SqlCommand ();
                    m_command.Transaction = m_trans;
                    m_command.CommandText = m_UpdateQuery;
                    m_command.Connection = m_trans.Connection;
                    m_command.Parameters.AddRange(lstParams.ToArray());
                    // Exactly one affected row is required. Zero rows, for example when the driver
                    // was removed after the timestamp check, rolls back and returns -175.
                    m_iRetExecuteQry = m_command.ExecuteNonQuery ();
                    if (m_iRetExecuteQry == 1)
                    {
                        if(Globals.GetInstance().AssignedSiteChanged)
                        {
                            int iRetVal;
                            // The site-change step runs before the commit and in the same
                            // transaction. A non-zero result also rolls back the driver update and
                            // returns -175.
                            iRetVal = DriverAssignedSiteChanged(ref inVODriver,ref m_trans);
                            if(iRetVal == 0)
                            {
                                m_trans.Commit();
                                // The flag is cleared only after a successful commit. After a
                                // rollback it is still set, so the next save repeats both the
                                // kf_site_valid_from assignment and the site-change step.
                                Globals.GetInstance().AssignedSiteChanged = false;
                                return 0;
                            }
                            else
                            {
                                m_trans.Rollback();
                                return -175;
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
                        return -175;
                    }
                }
                else 
                {
                    // No driver row was found by the timestamp query, and no transaction has been
                    // started on this path.
                    return (int)ErrorCodes.DB_DELETED; 
                }
			}
			catch(SqlException SQLex)
			{
				// The transaction is still null when the failure came before BeginTransaction, for
				// example from the timestamp read or the connection.
				if(m_trans != null)
					m_trans.Rollback();
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + SQLex.Message,"UpdateDriverTBGeneral","DBMaster");
				// A constraint conflict (SQL error 547, such as a deleted site) gets its own return
				// code, -202. Every other SQL error maps to -175.
				if(SQLex.Number == 547)
					return -202;
				else
					return -175;
			}
			catch(Exception ex)
			{
				if(m_trans != null)
					m_trans.Rollback();
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message,"UpdateDriverTBGeneral","DBMaster");
				return -175;
			}
		}

		/// <summary>
		/// Inserts a new driver row in one transaction and returns 0, or -176 on failure after
		/// rolling back. There is no timestamp check because the row does not exist yet. Both
		/// kf_site_valid_from and kf_update_date are set to the server's current time.
		/// </summary>
		public int SaveDriverTBGeneral(ref VODriver inVODriver)
		{
			SqlTransaction m_trans=null;
			List<SqlParameter> lstParams = new List<SqlParameter>();
			try
			{
				SqlConnection DBConn1 = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				m_trans = DBConn1.BeginTransaction();

				// The column list fixes the order of the VALUES list built below. Each of the 17
				// columns gets one value fragment, which is a placeholder, the NULL keyword or a
				// getdate() expression. Adding a column means adding its value at the same
				// position.
				m_InsertQuery = "insert into kt_driver(kf_drv_code,kf_drv_id_no, kf_ttl, kf_for_nm,kf_sur_nm,kf_maiden_nm,kf_site_code, kf_site_valid_from, kf_veh_code, kf_hiring_dt, kf_leaving_dt, kf_transport_type, kf_txt, kf_update_user, kf_update_date, KF_PREFERRED_LANG,KF_DOWNLOADMASSMEMORY) values (@DriverCode,";
				lstParams.Add(CreateQueryParam("@DriverCode", inVODriver.DriverCode));
				
                // The same rule as the update applies: empty input becomes the NULL keyword with
                // no parameter added.
                if(inVODriver.DriverID == "")
				{
					m_InsertQuery = m_InsertQuery + "NULL";
				}
				else 
				{
					m_InsertQuery = m_InsertQuery + "@DriverID";
					lstParams.Add(CreateQueryParam("@DriverID", inVODriver.DriverID));
				}

                // The getdate() expression fills kf_site_valid_from, so a new driver's site is
                // valid from the moment of insertion.
                m_InsertQuery = m_InsertQuery + ",@Title,@Forename,@Surname,@MaidenName,@AssignedSite,Convert(datetime,getdate(),103)" + ",";
                lstParams.Add(CreateQueryParam("@Title", inVODriver.Title));
                lstParams.Add(CreateQueryParam("@Forename", inVODriver.Forename));
                lstParams.Add(CreateQueryParam("@Surname", inVODriver.Surname));
                lstParams.Add(CreateQueryParam("@MaidenName", inVODriver.MaidenName));
                // Unlike the update path, AssignedSite is bound as given, without conversion to an
                // integer.
                lstParams.Add(CreateQueryParam("@AssignedSite", inVODriver.AssignedSite));

                if (inVODriver.AssignedVehicle == "")
				{
					m_InsertQuery = m_InsertQuery + "NULL,";
				}
				else
				{
					m_InsertQuery = m_InsertQuery + "@AssignedVehicle,";
					lstParams.Add(CreateQueryParam("@AssignedVehicle", inVODriver.AssignedVehicle));
				}

				if(inVODriver.HiringDate == "")
					m_InsertQuery = m_InsertQuery + "null,";
				else
				{
					m_InsertQuery = m_InsertQuery + "Convert(datetime,@HiringDate,103),";
					lstParams.Add(CreateQueryParam("@HiringDate", CommonFunctions.StringToDate(inVODriver.HiringDate).ToString("dd/MM/yyyy")));
				}

				// These are the same three leaving-date cases as in UpdateDriverTBGeneral, placed
				// in VALUES order after the hiring date.
				if((inVODriver.LeavingDate == "") && (inVODriver.HiringDate != ""))
				{
					m_InsertQuery = m_InsertQuery + "Convert(datetime,'31/12/2078',103),";
				}
				else if((inVODriver.LeavingDate == "") && (inVODriver.HiringDate == ""))
				{
					m_InsertQuery = m_InsertQuery + "null,";
				}
				else
				{
					m_InsertQuery = m_InsertQuery + "Convert(datetime,@LeavingDate,103),";
					lstParams.Add(CreateQueryParam("@LeavingDate", CommonFunctions.StringToDate(inVODriver.LeavingDate).ToString("dd/MM/yyyy")));
				}

				if(inVODriver.TransportType == null)
				{
					m_InsertQuery = m_InsertQuery + "NULL,";
				}
				else
				{
					m_InsertQuery = m_InsertQuery + "@TransportType,";
					// GetTransportCode receives the open transaction, so its lookup runs on the
					// same connection as the insert.
					lstParams.Add(CreateQueryParam("@TransportType", GetTransportCode(inVODriver.TransportType,ref m_trans)));
				}

				m_InsertQuery = m_InsertQuery + " @Comments,@UpdateUser, Convert(datetime,getdate(),103),@PrefLanguage,@DownloadMassMemory)";
				lstParams.Add(CreateQueryParam("@Comments", inVODriver.Comments));
				lstParams.Add(CreateQueryParam("@UpdateUser", Globals.UserCode));
				lstParams.Add(CreateQueryParam("@PrefLanguage", inVODriver.PrefLanguage));
				lstParams.Add(CreateQueryParam("@DownloadMassMemory", inVODriver.DownloadMassMemory));

				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log ("Query = " + m_InsertQuery,"SaveDriverTBGeneral","DBMaster");
				m_command = new SqlCommand ();
				m_command.Transaction = m_trans;
				m_command.CommandText = m_InsertQuery;
				m_command.Connection = (m_trans.Connection);
				m_command.Parameters.AddRange(lstParams.ToArray());
				m_iRetExecuteQry = m_command.ExecuteNonQuery ();
				// The transaction commits only when exactly one row is inserted. Any other count
				// rolls back and returns -176.
				if (m_iRetExecuteQry == 1)
				{
					m_trans.Commit();
					return 0;
				}
				else 
				{
					m_trans.Rollback();
					return -176;
				}
			}
			catch(SqlException SQLex)
			{
				if(m_trans != null)
					m_trans.Rollback();
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + SQLex.Message,"SaveDriverTBGeneral","DBMaster");
                if (SQLex.Number == -2147217873)
                    return -202;
                else
                    return -176;

			}
			catch(Exception ex)
			{
				if(m_trans != null)
					m_trans.Rollback();
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message,"SaveDriverTBGeneral","DBMaster");
				return -176;
			}
		}

 
        /// <summary>
        /// Saves the General tab of an existing vehicle. When the two file-detail tables reference
        /// the old registration number, it also renames that number there. It returns 0,
        /// DB_DATA_CHANGED when kf_update_date differs from Globals.strTimeStamp_Vehicle, and
        /// DB_DELETED when no row exists. Other failures roll back and return -1001 or -177.
        /// </summary>
        public int UpdateTBGeneral(ref VOVehicle inVOVehicle)
        {
            SqlTransaction m_trans = null;
            DataSet dSetTimeStamp = new DataSet();
            List<SqlParameter> lstParams = new List<SqlParameter>();
            try
            {
                // As in the driver update, only the row count of the filled table is used, not the
                // returned code.
                GetVehicleTimeStamp(inVOVehicle.VehicleCode, ref dSetTimeStamp);
                SqlConnection DBConn1 = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlCommand SelectCommand = new SqlCommand();
                // Rows in both detail tables that carry the old registration number are counted
                // first, on a connection that is closed before the transaction opens. The counts
                // decide later whether each cascading update runs. Both counts are taken before
                // the concurrency check.
                SelectCommand.CommandText = "Select count(*) from KT_VUFILE_DETAIL where KF_VEH_REG_NO = @RegNoOld";
                SelectCommand.Connection = DBConn1;
                SelectCommand.Parameters.Add(CreateQueryParam("@RegNoOld", inVOVehicle.RegistrationNumber_Old));
                int iExists = System.Convert.ToInt32(SelectCommand.ExecuteScalar());

                SelectCommand.CommandText = "Select count(*) from KT_SVFILE_DETAIL where KF_VEH_REG_NO = @RegNoOld";
                // The same command is reused with new text, and the @RegNoOld parameter added
                // above stays bound to it.
                int iSVExists = System.Convert.ToInt32(SelectCommand.ExecuteScalar());
                DBConn1.Close();

                if (dSetTimeStamp.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToDateTime(dSetTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_Vehicle)) != 0)
                    {
                        return (int)ErrorCodes.DB_DATA_CHANGED;
                    }


                    // A connection is fetched again after the previous one was closed. The
                    // transaction and every later statement use it.
                    SqlConnection DBConn2 = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    m_trans = DBConn2.BeginTransaction();

                    // The commas follow a mixed pattern. The registration number and ID fragments
                    // end with a comma, the registration date fragment has none, and the make and
                    // model fragments begin with one. From kf_vin onward each fragment ends with a
                    // comma again until the final WHERE fragment.
                    m_UpdateQuery = "Update kt_vehicle set kf_veh_reg_no = @RegistrationNumber,";
                    lstParams.Add(CreateQueryParam("@RegistrationNumber", inVOVehicle.RegistrationNumber));

                    if (inVOVehicle.VehicleIDNo == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_veh_id_no = null ,";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_veh_id_no = @VehicleIDNo,";
                        lstParams.Add(CreateQueryParam("@VehicleIDNo", inVOVehicle.VehicleIDNo));
                    }

                    if (inVOVehicle.RegistrationDate == "")
                    {
                        // This fragment ends without a comma because the make fragment that
                        // follows supplies the leading comma.
                        m_UpdateQuery = m_UpdateQuery + " kf_veh_reg_date = null";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_veh_reg_date = Convert(datetime,@RegistrationDate,103)";
                        lstParams.Add(CreateQueryParam("@RegistrationDate", CommonFunctions.StringToDate(inVOVehicle.RegistrationDate).ToString("dd/MM/yyyy")));
                    }

                    if (inVOVehicle.Make == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + ",kf_veh_make = null";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + ",kf_veh_make = @Make";
                        lstParams.Add(CreateQueryParam("@Make", inVOVehicle.Make));
                    }

                    if (inVOVehicle.Model == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + ",kf_veh_model = null";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + ",kf_veh_model =@Model";
                        lstParams.Add(CreateQueryParam("@Model", inVOVehicle.Model));
                    }

                    m_UpdateQuery = m_UpdateQuery + ", kf_vin = @VIN,";
                    lstParams.Add(CreateQueryParam("@VIN", inVOVehicle.VIN));

                    if (inVOVehicle.LastODOEntry == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + " kf_last_odometer_entry = null,";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_last_odometer_entry = @LastODOEntry,";
                        lstParams.Add(CreateQueryParam("@LastODOEntry", inVOVehicle.LastODOEntry));
                    }

                    if (inVOVehicle.DateOfLastODOEntry == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_last_odometer_date = null,";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "kf_last_odometer_date = Convert(datetime,@DateOfLastODOEntry,103),";
                        lstParams.Add(CreateQueryParam("@DateOfLastODOEntry", CommonFunctions.StringToDate(inVOVehicle.DateOfLastODOEntry).ToString("dd/MM/yyyy")));
                    }

                    // As for drivers, the site validity start is set to today's local date, placed
                    // in the text, when the assigned site changed.
                    if (Globals.GetInstance().AssignedSiteChanged)
                    {
                        m_UpdateQuery = m_UpdateQuery + " kf_site_valid_from = Convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103),";
                    }

                    // Unlike the driver methods, the transport type is not checked for null here.
                    // GetTransportCode is called with whatever value the object holds, inside the
                    // transaction.
                    m_UpdateQuery = m_UpdateQuery + "kf_transport_type_code =  @TransportType, kf_txt = @Comments, kf_site_code = @AssignedSite, kf_veh_type = @VehicleType,kf_update_user = @UpdateUser,kf_update_date = Convert(datetime,getdate(),103), KF_REG_COUNTRY = @RegCountry, KF_TYRE_SIZE = @TyreSize,";
                    lstParams.Add(CreateQueryParam("@TransportType", GetTransportCode(inVOVehicle.TransportType, ref m_trans)));
                    lstParams.Add(CreateQueryParam("@Comments", inVOVehicle.Comments));
                    lstParams.Add(CreateQueryParam("@AssignedSite", inVOVehicle.AssignedSite));
                    lstParams.Add(CreateQueryParam("@VehicleType", inVOVehicle.VehicleType));
                    lstParams.Add(CreateQueryParam("@UpdateUser", Globals.UserCode));
                    lstParams.Add(CreateQueryParam("@RegCountry", inVOVehicle.RegCountry));
                    lstParams.Add(CreateQueryParam("@TyreSize", inVOVehicle.TyreSize));

                    if (inVOVehicle.PurchaseDate == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + "KF_PURCHASE_DATE = null,";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "KF_PURCHASE_DATE = Convert(datetime,@PurchaseDate,103),";
                        lstParams.Add(CreateQueryParam("@PurchaseDate", CommonFunctions.StringToDate(inVOVehicle.PurchaseDate).ToString("dd/MM/yyyy")));
                    }

                    if (inVOVehicle.DisposalDate == "")
                    {
                        m_UpdateQuery = m_UpdateQuery + "KF_DISPOSAL_DATE = null,";
                    }
                    else
                    {
                        m_UpdateQuery = m_UpdateQuery + "KF_DISPOSAL_DATE = Convert(datetime,@DisposalDate,103),";
                        lstParams.Add(CreateQueryParam("@DisposalDate", CommonFunctions.StringToDate(inVOVehicle.DisposalDate).ToString("dd/MM/yyyy")));
                    }

                    // On the server, Replace turns a decimal comma into a point for the target
                    // consumption, net load and maximum weight, so an entry of "12,5" is stored as
                    // "12.5". The other values are bound as given.
                    m_UpdateQuery = m_UpdateQuery + "KF_HARSHBRK_BORDER = @HarshBkBorder, KF_TARGET_CONS = Replace(@TargetCons, ',', '.'), KF_FREIGHT_CAP = @FreightCap, KF_NET_LOAD = Replace(@NetLoad, ',', '.'), KF_MAXIMUM_WEIGHT = Replace(@MaxWeight, ',', '.'), KF_GREENBAND_RPMMIN = @GreenBandMin, KF_GREENBAND_RPMMAX = @GreenBandMax, KF_IDLERANGE_RPMMIN = @IdleRangeMin, KF_IDLERANGE_RPMMAX = @IdleRangeMax where kf_veh_code = @VehicleCode";
                    lstParams.Add(CreateQueryParam("@HarshBkBorder", inVOVehicle.HarshBkBorder));
                    lstParams.Add(CreateQueryParam("@TargetCons", inVOVehicle.TargetCons));
                    lstParams.Add(CreateQueryParam("@FreightCap", inVOVehicle.FreightCap));
                    lstParams.Add(CreateQueryParam("@NetLoad", inVOVehicle.NetLoad));
                    lstParams.Add(CreateQueryParam("@MaxWeight", inVOVehicle.MaxWeight));
                    lstParams.Add(CreateQueryParam("@GreenBandMin", inVOVehicle.GreenBandMin));
                    lstParams.Add(CreateQueryParam("@GreenBandMax", inVOVehicle.GreenBandMax));
                    lstParams.Add(CreateQueryParam("@IdleRangeMin", inVOVehicle.IdleRangeMin));
                    lstParams.Add(CreateQueryParam("@IdleRangeMax", inVOVehicle.IdleRangeMax));
                    lstParams.Add(CreateQueryParam("@VehicleCode", inVOVehicle.VehicleCode));

                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateTBGeneral", "DBMaster");
                    m_command = new SqlCommand();
                    m_command.Transaction = m_trans;
                    m_command.CommandText = m_UpdateQuery;
                    m_command.Connection = m_trans.Connection;
                    m_command.Parameters.AddRange(lstParams.ToArray());
                    m_iRetExecuteQry = m_command.ExecuteNonQuery();
                    // The cascading updates run only when the main update touched exactly one row.
                    // Each cascade overwrites m_iRetExecuteQry, so the check below tests the count
                    // of the last statement run. Example: main update 1 row, then VU detail 3
                    // rows, gives 3 and proceeds. If the VU detail update affected 0 rows, the
                    // whole change rolls back with -177.
                    if (m_iRetExecuteQry == 1)
                    {
                        if (iExists > 0)
                        {
                            m_command = new SqlCommand();
                            m_command.Transaction = m_trans;
                            // Both cascades write the new registration number into rows still
                            // holding the old one, inside the vehicle's transaction.
                            m_command.CommandText = "UPDATE KT_VUFILE_DETAIL SET KF_VEH_REG_NO = @RegistrationNumber WHERE KF_VEH_REG_NO = @RegNoOld";
                            m_command.Connection = m_trans.Connection;
                            m_command.Parameters.Add(CreateQueryParam("@RegistrationNumber", inVOVehicle.RegistrationNumber));
                            m_command.Parameters.Add(CreateQueryParam("@RegNoOld", inVOVehicle.RegistrationNumber_Old));
                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                        }
                        if (iSVExists > 0)
                        {
                            m_command = new SqlCommand();
                            m_command.Transaction = m_trans;
                            m_command.CommandText = "UPDATE KT_SVFILE_DETAIL SET KF_VEH_REG_NO = @RegistrationNumber WHERE KF_VEH_REG_NO = @RegNoOld";
                            m_command.Connection = m_trans.Connection;
                            m_command.Parameters.Add(CreateQueryParam("@RegistrationNumber", inVOVehicle.RegistrationNumber));
                            m_command.Parameters.Add(CreateQueryParam("@RegNoOld", inVOVehicle.RegistrationNumber_Old));
                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                        }
                    }
                    if (m_iRetExecuteQry > 0)
                    {
                        if (Globals.GetInstance().AssignedSiteChanged)
                        {
                            int iRetVal;
                            // The vehicle site-change step joins the same transaction. A non-zero
                            // result undoes the vehicle row and both cascades, then returns -177.
                            iRetVal = VehicleAssignedSiteChanged(ref inVOVehicle, ref m_trans);
                            if (iRetVal == 0)
                            {
                                m_trans.Commit();
                                // The flag is cleared only after the commit. After a rollback it
                                // stays set for the next attempt.
                                Globals.GetInstance().AssignedSiteChanged = false;
                                return 0;
                            }
                            else
                            {
                                m_trans.Rollback();
                                return -177;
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
                        return -177;
                    }
                }
                else
                {
                    // No vehicle row was found by the timestamp query, and no transaction has been
                    // started on this path.
                    return (int)ErrorCodes.DB_DELETED;
                }
            }
            catch (SqlException SQLex)
            {
                if (m_trans != null)
                    m_trans.Rollback();
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + SQLex.Message, "UpdateTBGeneral", "DBMaster");
                // A constraint conflict (SQL error 547, such as a deleted site) maps to -1001 for
                // vehicles, while the driver update maps it to -202.
                if (SQLex.Number == 547)
                    return -1001;
                else
                    return -177;
            }
            catch (Exception ex)
            {
                if (m_trans != null)
                    m_trans.Rollback();
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "UpdateTBGeneral", "DBMaster");
                return -177;
            }
        }
    
        //Insert the Equip Type and comments 
        public int SaveEquipment(ref VOVehicle inVOVehicle, ref SqlTransaction m_trans, int iFlag)
        {
            // Adds equipment records for a vehicle inside a transaction owned by the caller. It
            // never commits: on success it returns 0 and leaves the transaction open. On a failure
            // it rolls the caller's transaction back itself before returning -178, -202 or
            // DTCO_EXISTS. iFlag 1 writes the tachograph details and an equipment row, iFlag 2
            // only the equipment row.
            try
        		{
				int iInsVal;
				List<SqlParameter> lstParams = new List<SqlParameter>();
				if(iFlag == 1)
				{
					int iDTCOExist = 0;
					// The vehicle code must be numeric for this conversion. A non-numeric code
					// throws, and the general catch rolls back and returns -178. A result of 0
					// lets the inserts proceed; any other value rolls back and returns
					// DTCO_EXISTS.
					iDTCOExist = CheckDTCOExist(Convert.ToInt32(inVOVehicle.VehicleCode), ref m_trans);
					if(iDTCOExist == 0)
					{
						// The tachograph details row is written first. Its VALUES list follows the
						// column order, with the two-driver flag placed between @EquipTypeCode and
						// @TachographType.
						m_InsertEquipmentQry = "insert into kt_vehicle_tco_details (kf_veh_code,KF_EQUIP_TYPE_CODE,kf_two_drv_tco,kf_tco_id,kf_used_tco_chart,kf_meas_range,kf_cons_recording, kf_update_user, kf_update_date) values (@VehicleCode,@EquipTypeCode,";
						lstParams.Add(CreateQueryParam("@VehicleCode", inVOVehicle.VehicleCode));
						lstParams.Add(CreateQueryParam("@EquipTypeCode", GetEquipmentTypeCode(inVOVehicle.EquipmentType,ref m_trans)));
						// The two-driver flag is written as a literal 1 or 0. Only the exact
						// lowercase string "true" yields 1, so "True" or an empty value stores 0.
						if(inVOVehicle.DriverTachograph == "true")
						{
							m_InsertEquipmentQry = m_InsertEquipmentQry + "1";
						}
						else
						{
							m_InsertEquipmentQry = m_InsertEquipmentQry + "0";
						}
                        m_InsertEquipmentQry = m_InsertEquipmentQry + ",@TachographType,@UsedTachographChart,@MeasuringRange,@ConsumptionRecording,@UpdateUser,Convert(datetime,getdate(),103))";
                        lstParams.Add(CreateQueryParam("@TachographType", inVOVehicle.TachographType));
                        lstParams.Add(CreateQueryParam("@UsedTachographChart", inVOVehicle.UsedTachographChart));
                        lstParams.Add(CreateQueryParam("@MeasuringRange", inVOVehicle.MeasuringRange));
                        lstParams.Add(CreateQueryParam("@ConsumptionRecording", inVOVehicle.ConsumptionRecording));
                        lstParams.Add(CreateQueryParam("@UpdateUser", Globals.UserCode));

						Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + m_InsertEquipmentQry,"SaveEquipment","DBMaster");
						m_command = new SqlCommand ();
						m_command.Transaction = m_trans;
						m_command.CommandText = m_InsertEquipmentQry;
						m_command.Connection = m_trans.Connection ;
						m_command.Parameters.AddRange(lstParams.ToArray());
						iInsVal = m_command.ExecuteNonQuery();
						// The equipment row is inserted only after the tachograph row succeeded.
						// Both statements share the caller's transaction, so the rollback on a
						// failed second insert also undoes the first.
						if (iInsVal == 1)
						{

							m_InsertEquipmentQry = "";
							// The list is cleared so the second command gets only its own four new
							// parameters, because a SqlParameter can belong to just one command's
							// collection.
							lstParams.Clear();
							m_InsertEquipmentQry = "insert into kt_vehicle_equipment (kf_veh_code, kf_equip_type_code, kf_equipment_comment, kf_update_user, kf_update_date, KF_START_DATE) values (@VehicleCode,@EquipTypeCode,@EquipmentComments,@UpdateUser, Convert(datetime,getdate(),103), Convert(datetime,getdate(),103))";
							lstParams.Add(CreateQueryParam("@VehicleCode", inVOVehicle.VehicleCode));
							// GetEquipmentTypeCode is called again with the same equipment type
							// instead of reusing the first result.
							lstParams.Add(CreateQueryParam("@EquipTypeCode", GetEquipmentTypeCode(inVOVehicle.EquipmentType,ref m_trans)));
							lstParams.Add(CreateQueryParam("@EquipmentComments", inVOVehicle.EquipmentComments));
							lstParams.Add(CreateQueryParam("@UpdateUser", Globals.UserCode));

							Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + m_InsertEquipmentQry,"SaveEquipment","DBMaster");
							m_command = new SqlCommand ();
							m_command.Transaction = m_trans;
							m_command.CommandText = m_InsertEquipmentQry;
							m_command.Connection = m_trans.Connection ;
							m_command.Parameters.AddRange(lstParams.ToArray());
							iInsVal = m_command.ExecuteNonQuery();
							if (iInsVal == 1)
							{
								// Success leaves the transaction uncommitted, so the caller
								// commits it together with its own statements.
								return 0;
							}
							else 
							{
								m_trans.Rollback();
								return -178;
							}
						}
						else 
						{
							m_trans.Rollback();
							return -178;
						}
					}
					else 
					{
						m_trans.Rollback();
						return (int)ErrorCodes.DTCO_EXISTS;
					}
				}	

				else if(iFlag == 2)
				{

					// Flag 2 skips the tachograph check and insert and adds only the equipment
					// row. The row's start date is set to the server's current time.
					m_InsertEquipmentQry = "insert into kt_vehicle_equipment (kf_veh_code, kf_equip_type_code, kf_equipment_comment, kf_update_user, kf_update_date, KF_START_DATE) values (@VehicleCode,@EquipTypeCode,@EquipmentComments,@UpdateUser, Convert(datetime,getdate(),103), Convert(datetime,getdate(),103))";
					lstParams.Add(CreateQueryParam("@VehicleCode", inVOVehicle.VehicleCode));
					lstParams.Add(CreateQueryParam("@EquipTypeCode", GetEquipmentTypeCode(inVOVehicle.EquipmentType,ref m_trans)));
					lstParams.Add(CreateQueryParam("@EquipmentComments", inVOVehicle.EquipmentComments));
					lstParams.Add(CreateQueryParam("@UpdateUser", Globals.UserCode));

					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + m_InsertEquipmentQry,"SaveEquipment","DBMaster");
					m_command = new SqlCommand ();
					m_command.Transaction = m_trans;
					m_command.CommandText = m_InsertEquipmentQry;
					m_command.Connection = m_trans.Connection ;
					m_command.Parameters.AddRange(lstParams.ToArray());
					iInsVal = m_command.ExecuteNonQuery();
					if (iInsVal == 1)
					{
						return 0;
					}
					else 
					{
						m_trans.Rollback();
						return -178;
					}
				}
				// Reached only for a flag other than 1 or 2. No statement runs and the transaction
				// is left as it was.
				return (int)ErrorCodes.INVALID_OPTION;
			}
			catch(SqlException SQLex)
			{
				// The caller's transaction is rolled back on any exception, so a failure here also
				// undoes the caller's earlier statements in that transaction.
				m_trans.Rollback();
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + SQLex.Message,"SaveEquipment","DBMaster");
				if(SQLex.Number == -2147217873)
					return -202;
				else
					return -178;
			}
			catch(Exception ex)
			{
				m_trans.Rollback();
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message,"SaveEquipment","DBMaster");
				return -178;
			}
		}
	}
}
