/*
 * Deletes sites, driver groups and vehicle groups from the company database and inserts a vehicle,
 * keeping any in-memory DataSet the caller passes in step with the database. Each method gets the
 * shared connection from the DBConn singleton, opens a transaction on it and runs its commands
 * inside that transaction. On success it removes the matching row from the caller's table, calls
 * AcceptChanges and then commits. Any other outcome rolls back and returns a negative status code.
 * The class fields m_command, m_commandSQL, m_dCol, m_dColIndex, m_InsertQuery and
 * m_iRetExecuteQry are overwritten by every call, so two of these methods must not run at the same
 * time on one instance.
 */
using System;
using System.Collections;

/// <summary>
/// DBMaster - Uupdate and read information from the database
/// This class interacts with the database when the application requires 
/// information from the database.
///</summary>
using System.Data ;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBMaster
	{	
		#region Public Methods

		/// <summary>
		///  Deletes the particular site
		/// </summary>
		/// <param name="gridRowIndex">grid row index representing the site</param>
		/// <param name="dSetSiteList">The dataset , holds detail about site</param>
		/// <returns>Returns the status of the deletion</returns>
		public int DeleteSite(int gridRowIndex,ref DataSet dSetSiteList)//Refer Site configuration
		{
			// Declared outside the try so both catch blocks can reach it; it stays null if getting
			// the connection or starting the transaction throws, which is why each catch checks it
			// before rolling back.
			SqlTransaction objDBTrans = null;
			try
			{
				int retVal;
				// Every command below takes its connection from objDBTrans.Connection rather than
				// connDB, so all of them share the one transaction begun on this connection.
				SqlConnection connDB = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				objDBTrans = connDB.BeginTransaction();


				m_command=new SqlCommand();
				m_command.Transaction=objDBTrans;
				// Clears the site code on download-file rows that point at this site before the
				// site row is deleted, so those rows survive with a null site. The integer is
				// appended straight into the SQL text, so the SQL sees a bare number such as 7.
				m_command.CommandText="update KT_Download_files set kf_site_code = null where kf_site_code = "+gridRowIndex;
				Logger.GetInstance().Log("Query = "+m_command.CommandText,"DeleteSite","DBMaster");
				m_command.Connection = objDBTrans.Connection;
				// The count from this update is overwritten by the delete below; matching zero
				// download rows does not stop the deletion.
				retVal = m_command.ExecuteNonQuery();
				m_command=new SqlCommand();
				m_command.Transaction=objDBTrans;
				m_command.CommandText="delete from KT_SITES where kf_site_code = "+gridRowIndex;
				Logger.GetInstance().Log("Query = "+m_command.CommandText,"DeleteSite","DBMaster");

				m_command.Connection = objDBTrans.Connection;
				retVal = m_command.ExecuteNonQuery();

				// Only the count from the KT_SITES delete decides the outcome. If no site row
				// matched, the transaction is rolled back, which also undoes the download-file
				// update, and -171 is returned.
				if(retVal >=1)
				{
					// When CheckSiteAssigned reports the site as assigned, the current account is
					// moved to another site. Because the delete has already run in this
					// transaction, min(KF_SITE_CODE) cannot pick the deleted site. If no site is
					// left, the subquery yields SQL null.
					if(CheckSiteAssigned(gridRowIndex.ToString()))
					{
						// Reuses the command object from the delete, whose parameter collection is
						// still empty, so @AccountID is its only parameter.
						m_command.CommandText = "update TISAdminDB.dbo.KT_ACCOUNT set TISAdminDB.dbo.KT_ACCOUNT.KF_SITE_CODE = (select min(KF_SITE_CODE) from KT_SITES) where TISAdminDB.dbo.KT_ACCOUNT.KF_ACCOUNT_ID = @AccountID";
						m_command.Parameters.Add(new SqlParameter("@AccountID", Globals.AccountId));
						m_command.Transaction=objDBTrans;
						m_command.Connection = objDBTrans.Connection;
						m_command.ExecuteNonQuery();
					}		

					Logger.GetInstance().Log("Site with site code = "+gridRowIndex +" deleted by "+ Globals.UserCode,"DeleteSite","DBMaster");
					// Makes kf_site_code the primary key of the caller's table so Rows.Find can
					// look the row up. The key value is passed as a string, so site code 7 is
					// searched as "7". If no row matches, Find returns null and the Delete call
					// throws; the general catch then rolls back and returns -171.
					DataTable dTableSite = dSetSiteList.Tables["KT_SITES"];
					DataColumn[] keys = new DataColumn[1]; 
					keys[0] = dTableSite.Columns["kf_site_code"]; 
					object[] findRow = {Convert.ToString(gridRowIndex)}; 
					dTableSite.PrimaryKey = keys; 
					DataRow foundRow = dTableSite.Rows.Find(findRow);
					foundRow.Delete(); 
					// AcceptChanges drops the deleted row for good, so later code does not see it
					// as a pending deletion.
					dSetSiteList.Tables["KT_SITES"].AcceptChanges(); 
					// The commit comes after the in-memory update, so an exception while changing
					// the DataSet still rolls back the database work.
					objDBTrans.Commit();
					return 0;
				}
				objDBTrans.Rollback();
				return -171;	
			}

			catch ( SqlException e )	
			{
				// SQL errors and all other exceptions both log the message, roll back and return
				// -171, the same code as a delete that matched no row, so the caller can tell them
				// apart only from the log.
				if(objDBTrans != null)
					objDBTrans.Rollback();	
				Logger.GetInstance().Log("Error : "+e.Message,"DeleteSite","DBMaster");
				return (-171);
			}

			catch(Exception E)
			{
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+E.Message,"DeleteSite","DBMaster");
				return(-171);
			}	
		}

		/// <summary>
		// Delete for Driver Group configuration
		/// </summary>
		/// <param name="gridRowIndex">The index of grid, holds driver group data</param>
		/// <param name="dSetDrvGrpList">The dataset, holds driver group data</param>
		/// <returns>Returns status of the fuction</returns>
		public int DeleteDriversDrvGrp(int gridRowIndex,ref DataSet dSetDrvGrpList)//DriverGroup List 
		{
			SqlTransaction objDBTrans = null;
			try
			{
				int retVal;
				SqlConnection connDB = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				objDBTrans = connDB.BeginTransaction();

				m_commandSQL = new SqlCommand(); 
				m_commandSQL.Transaction = objDBTrans; 
				// Reads the group id from the row at position gridRowIndex in the caller's table,
				// so the index must follow the table's current row order. An out-of-range index
				// throws and ends in -162.
				m_dCol = dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["KF_GROUP_ID"];
				m_dColIndex = m_dCol.Ordinal;
				// First removes the group's link rows. Any non-negative count is accepted, so a
				// group with no linked rows still goes on to the next step.
				m_commandSQL.CommandText = "Delete from KT_Driver_Config_Group where kf_group_id = @GroupID "; 
				Logger.GetInstance().Log("Query = "+m_commandSQL.CommandText,"DeleteDriver","DBMaster");
				m_commandSQL.Connection = objDBTrans.Connection;
				// The id is passed as its string form, and SQL Server converts it when comparing
				// it with kf_group_id.
				m_commandSQL.Parameters.Add(new SqlParameter("@GroupID",dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
				retVal = m_commandSQL.ExecuteNonQuery();

				if(retVal<0)
				{
					objDBTrans.Rollback();
					return -162;
				}

				// A fresh command starts with an empty parameter collection, so @GroupID is bound
				// only once for the second delete.
				m_commandSQL = new SqlCommand();
				m_commandSQL.Transaction = objDBTrans;
				m_dCol = dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["KF_GROUP_ID"];
				m_dColIndex = m_dCol.Ordinal;
				m_commandSQL.CommandText = "delete from KT_configuration_Group where kf_group_id = @GroupID";
				Logger.GetInstance().Log("Query = "+m_commandSQL.CommandText,"DeleteDriver","DBMaster");
				m_commandSQL.Connection = objDBTrans.Connection;
				m_commandSQL.Parameters.Add(new SqlParameter("@GroupID",dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
				retVal = m_commandSQL.ExecuteNonQuery();

				// Exactly one configuration row must be removed. Zero rows gives -200 and more
				// than one gives -162, and both roll back the link-row delete as well.
				if(retVal==1)
				{
					Logger.GetInstance().Log("Driver Group with Id = "+dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString() +" deleted by "+ Globals.UserCode,"DeleteDriver","DBMaster");
					// Deleting by position and then calling AcceptChanges shifts every later row
					// down by one, so grid indexes taken before this call no longer match
					// afterwards.
					dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[gridRowIndex].Delete(); 				
					dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].AcceptChanges(); 
					objDBTrans.Commit();
					return 0;
				}
				else
				{
					if(retVal==0)
					{
						objDBTrans.Rollback();
						return -200;
					}
					else
					{
						objDBTrans.Rollback();
						return -162;
					}
				}
			}

			catch ( SqlException e )	
			{
				// Both catch blocks return -162, the same code as a negative count from the
				// link-row delete or more than one configuration row deleted.
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+e.Message,"DeleteDriver","DBMaster");
				return (-162);
			}

			catch(Exception E)
			{
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+E.Message,"DeleteDriver","DBMaster");
				return(-162);
			}
		}

		/// <summary>
		/// Deletes the drive group Configurations
		/// </summary>
		/// <param name="gridRowIndex">The index of grid, holds driver group data</param>
		/// <param name="dSetDrvGrpList">The dataset, holds driver group data</param>
		/// <returns>Returns status of the fuction</returns>
		public int DeleteDrvGrp(int gridRowIndex,ref DataSet dSetDrvGrpList)//DriverGroup List 
		{
			SqlTransaction objDBTrans = null;
			try
			{
				int retVal;
				SqlConnection connDB = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				objDBTrans = connDB.BeginTransaction();

				// Unlike DeleteDriversDrvGrp, this removes only the configuration group row and
				// leaves the link table untouched.
				m_commandSQL = new SqlCommand();
				m_commandSQL.Transaction = objDBTrans;
				m_dCol = dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["KF_GROUP_ID"];
				m_dColIndex = m_dCol.Ordinal;
				m_commandSQL.CommandText = "delete from KT_Configuration_group where kf_group_id = @GroupID";
				Logger.GetInstance().Log("Query = "+m_commandSQL.CommandText,"DeleteSite","DBMaster");
				m_commandSQL.Connection = objDBTrans.Connection;
				// The id is converted to Int32 before binding. A value that is not numeric throws
				// FormatException here, and the general catch turns that into -171.
				m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", Convert.ToInt32(dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString())));  	
				retVal = m_commandSQL.ExecuteNonQuery();

				

				// Same three outcomes as DeleteDriversDrvGrp: 1 commits and returns 0, 0 returns
				// -200, and any other count returns -171.
				if(retVal==1)
				{
					Logger.GetInstance().Log("Driver Group with Group code = "+Convert.ToInt32(dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()) +" deleted by "+ Globals.UserCode,"DeleteDrvGrp","DBMaster");
					// The position-based Delete followed by AcceptChanges shifts the indexes of
					// all later rows down by one.
					dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[gridRowIndex].Delete(); 				
					dSetDrvGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].AcceptChanges(); 
					objDBTrans.Commit();
					return 0;
				}
				else
				{
					if(retVal==0)
					{
						objDBTrans.Rollback();
						return -200;
					}
					else
					{
						objDBTrans.Rollback();
						return -171;
					}
				}

			}

			catch ( SqlException e )	
			{
				// All failures in this method report -171, unlike DeleteDriversDrvGrp, which
				// reports -162.
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+e.Message,"DeleteSite","DBMaster");
				return (-171);
			}

			catch(Exception E)
			{
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+E.Message,"DeleteSite","DBMaster");
				return(-171);
			}
		}

		/// <summary>
		/// This function is used to deltete a particular vehicle group
		/// </summary>
		/// <param name="gridRowIndex">The index of the grid</param>
		/// <param name="dSetVehGrpList">The dataset holding all vehicle details.</param>
		/// <returns>Zero if deletion was successful else return the relevant error code</returns>
		public int DeleteVehiclesVehGrp(int gridRowIndex,ref DataSet dSetVehGrpList)//Vehicle group List 
		{
			SqlTransaction objDBTrans = null;
			try
			{
				int retVal;
				SqlConnection connDB = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				objDBTrans = connDB.BeginTransaction();

				m_commandSQL = new SqlCommand();
				m_commandSQL.Transaction = objDBTrans;
				// Works the same way as DeleteDriversDrvGrp but on the vehicle tables: the vehicle
				// link rows are deleted first, then the shared configuration group row, both in
				// one transaction.
				m_dCol = dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["KF_GROUP_ID"];
				m_dColIndex = m_dCol.Ordinal;
				m_commandSQL.CommandText = "Delete from KT_Vehicle_Config_Group where kf_group_id = @GroupID ";
				Logger.GetInstance().Log("Query = "+m_commandSQL.CommandText,"DeleteVehiclesDrvGrp","DBMaster");
				m_commandSQL.Connection = objDBTrans.Connection;
				m_commandSQL.Parameters.Add(new SqlParameter("@GroupID",dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
				retVal = m_commandSQL.ExecuteNonQuery();

				// Only a negative count stops the method here; a group with no vehicles gives 0
				// and carries on.
				if(retVal<0)
				{
					objDBTrans.Rollback();
					return -162;
				}
				// A new command is used so the second delete binds its own single @GroupID.
				m_commandSQL = new SqlCommand();
				m_commandSQL.Transaction = objDBTrans;
				m_dCol = dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["KF_GROUP_ID"];
				m_dColIndex = m_dCol.Ordinal;
				m_commandSQL.CommandText = "delete from KT_configuration_Group where kf_group_id = @GroupID";
				Logger.GetInstance().Log("Query = "+m_commandSQL.CommandText,"DeleteVehiclesVehGrp","DBMaster");
				m_commandSQL.Connection = objDBTrans.Connection;
				m_commandSQL.Parameters.Add(new SqlParameter("@GroupID",dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
				retVal = m_commandSQL.ExecuteNonQuery();

				// Success requires exactly one configuration row. Zero rows gives -200 and any
				// other count gives -162, and both undo the vehicle link-row delete.
				if(retVal==1)
				{
					Logger.GetInstance().Log("Driver Group with Id = "+dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString() +" deleted by "+ Globals.UserCode,"DeleteDriver","DBMaster");
					// Removes the row by position and accepts the change, so the rows after it
					// move up one index.
					dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[gridRowIndex].Delete(); 				
					dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].AcceptChanges(); 
					objDBTrans.Commit();
					return 0;
				}
				else
				{
					if(retVal==0)
					{
						objDBTrans.Rollback();
						return -200;
					}
					else
					{
						objDBTrans.Rollback();
						return -162;
					}
				}
			}

			catch ( SqlException e )	
			{
				// Every exception rolls back and is reported as -162.
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+e.Message,"DeleteVehiclesVehGrp","DBMaster");
				return (-162);
			}

			catch(Exception E)
			{
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+E.Message,"DeleteVehiclesVehGrp","DBMaster");
				return(-162);
			}
		}

		/// <summary>
		/// This function is used to deltete a particular vehicle group
		/// </summary>
		/// <param name="gridRowIndex">The index of the grid</param>
		/// <param name="dSetVehGrpList">The dataset holding all vehicle details.</param>
		/// <returns>Zero if deletion was successful else return the relevant error code</returns>
		public int DeleteVehGrp(int gridRowIndex,ref DataSet dSetVehGrpList)//Vehicle group List 
		{
			SqlTransaction objDBTrans = null;
			try
			{
				int retVal;
				SqlConnection connDB = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				objDBTrans = connDB.BeginTransaction();

				m_commandSQL = new SqlCommand();
				m_commandSQL.Transaction = objDBTrans;
				// The lowercase column name still finds a column named KF_GROUP_ID, because
				// DataColumnCollection falls back to a case-insensitive match when there is no
				// exact one.
				m_dCol = dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["kf_group_id"]; 
				m_dColIndex = m_dCol.Ordinal;
				m_commandSQL.CommandText = "delete from KT_Configuration_group where kf_group_id = @GroupID";
				Logger.GetInstance().Log("Query = "+m_commandSQL.CommandText,"DeleteSite","DBMaster");
				m_commandSQL.Connection = objDBTrans.Connection;
				// Integer conversion of the id happens before the query runs; a non-numeric id
				// throws and is returned as -171.
				m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", Convert.ToInt32(dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString())));  	
				retVal = m_commandSQL.ExecuteNonQuery();

				// 1 row commits and returns 0, 0 rows gives -200, and any other count gives -171,
				// all after rolling back.
				if(retVal==1)
				{
					Logger.GetInstance().Log("Vehicle Group with Group code = "+Convert.ToInt32(dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()) +" deleted by "+ Globals.UserCode,"DeleteVehGrp","DBMaster");
					dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[gridRowIndex].Delete(); 				
					dSetVehGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].AcceptChanges(); 
					objDBTrans.Commit();
					return 0;
				}
				else
				{
					if(retVal==0)
					{
						objDBTrans.Rollback();
						return -200;
					}
					else
					{
						objDBTrans.Rollback();
						return -171;
					}
				}
			}

			catch ( SqlException e )	
			{
				// SQL and other exceptions both roll back and return -171.
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+e.Message,"DeleteVehGrp","DBMaster");
				return (-171);
			}

			catch(Exception E)
			{
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+E.Message,"DeleteVehGrp","DBMaster");
				return(-171);
			}
		}

		///<summary>
		///This function saves VMS vehicle details in the Database.
		/// </summary>
		/// <param name="inVOVehicle">The vo, holds vehicle information </param>
		/// <param name="i">The equipment sr number</param>
		/// <returns>Returns 0 if save is successful</returns>
		public int SaveVehicle(ref VOVehicle inVOVehicle,int i)
		{
			
			SqlTransaction objDBTrans = null;
			
			try
			{
				
				//This will work only for SQL server
				SqlConnection connDB = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// The transaction uses ReadUncommitted isolation, unlike the delete methods, which
				// use the default level.
				objDBTrans = connDB.BeginTransaction(IsolationLevel.ReadUncommitted);
				// insertParams is built in step with the SQL text. Each optional column adds
				// either a literal null with no parameter or a placeholder together with its
				// parameter, so every placeholder in the text has exactly one parameter.
				ArrayList insertParams = new ArrayList();
				
				// Values are appended below in exactly the order of this column list; inserting or
				// moving a column means changing both in the same place.
				m_InsertQuery = "insert into kt_vehicle(kf_veh_code, kf_veh_reg_no, kf_veh_reg_date, kf_vin, "+
					"kf_last_odometer_entry, kf_last_odometer_date, kf_site_code," +
					"kf_site_valid_from, kf_transport_type_code, kf_txt," +
					"kf_veh_type,kf_update_user, kf_update_date, KF_REG_COUNTRY, KF_TYRE_SIZE, " +
					"KF_PURCHASE_DATE, KF_DISPOSAL_DATE, KF_HARSHBRK_BORDER, KF_TARGET_CONS, KF_FREIGHT_CAP, " +
					"KF_NET_LOAD, KF_MAXIMUM_WEIGHT, KF_GREENBAND_RPMMIN, " +
					"KF_GREENBAND_RPMMAX, KF_IDLERANGE_RPMMIN, " +
					"KF_IDLERANGE_RPMMAX, kf_veh_id_no,kf_veh_make,kf_veh_model) values (" 
					+ "@VehicleCode,@RegistrationNumber,";
				insertParams.Add(new SqlParameter("@VehicleCode", inVOVehicle.VehicleCode ?? ""));
				insertParams.Add(new SqlParameter("@RegistrationNumber", inVOVehicle.RegistrationNumber ?? ""));

				// Only an empty string maps to SQL null here; any other value, including null,
				// takes the else branch and is parsed by StringToDate.
				if(inVOVehicle.RegistrationDate =="")
				{
					m_InsertQuery = m_InsertQuery + "null,";
				}
				else
				{
					// The date is rewritten as dd/MM/yyyy text, and SQL style 103 reads that text
					// as day/month/year, so the database does not depend on the server's date
					// settings.
					m_InsertQuery = m_InsertQuery + "Convert(datetime,@RegistrationDate,103),";
					insertParams.Add(new SqlParameter("@RegistrationDate", 
						CommonFunctions.StringToDate(inVOVehicle.RegistrationDate).ToString("dd/MM/yyyy")));
				}
	
				m_InsertQuery = m_InsertQuery + "@VIN,";
				insertParams.Add(new SqlParameter("@VIN", inVOVehicle.VIN ?? ""));
	
				// An empty odometer reading is stored as null; any other text is bound as it
				// stands and left to SQL to convert.
				if(inVOVehicle.LastODOEntry=="")
				{
					m_InsertQuery = m_InsertQuery + "null,";
				}
				else
				{
					m_InsertQuery = m_InsertQuery + "@LastODOEntry,";
					insertParams.Add(new SqlParameter("@LastODOEntry", inVOVehicle.LastODOEntry ?? ""));
				}
	
				if(inVOVehicle.DateOfLastODOEntry=="")
				{
					m_InsertQuery = m_InsertQuery + "null,";
				}
				else
				{
					m_InsertQuery = m_InsertQuery + "Convert(datetime,@DateOfLastODOEntry,103),";
					insertParams.Add(new SqlParameter("@DateOfLastODOEntry", 
						CommonFunctions.StringToDate(inVOVehicle.DateOfLastODOEntry).ToString("dd/MM/yyyy")));
				}
				
				// kf_site_valid_from gets today's date as literal dd/MM/yyyy text, while
				// kf_update_date uses the server's getdate(). @VehicleType appears twice and fills
				// both kf_transport_type_code and kf_veh_type from one parameter.
				m_InsertQuery = m_InsertQuery + "@AssignedSite,Convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103)," + 
									"@VehicleType,@Comments," +
									"@VehicleType," +
									"@UserCode," + 
									"Convert(datetime,getdate(),103), @RegCountry, " + 
									"@TyreSize,";
				// Null properties are bound as empty strings rather than SQL null, so these
				// columns always receive a value.
				insertParams.Add(new SqlParameter("@AssignedSite", inVOVehicle.AssignedSite ?? ""));
				insertParams.Add(new SqlParameter("@VehicleType", inVOVehicle.VehicleType ?? ""));
				insertParams.Add(new SqlParameter("@Comments", inVOVehicle.Comments ?? ""));
				insertParams.Add(new SqlParameter("@UserCode", Globals.UserCode ?? ""));
				insertParams.Add(new SqlParameter("@RegCountry", inVOVehicle.RegCountry ?? ""));
				insertParams.Add(new SqlParameter("@TyreSize", inVOVehicle.TyreSize ?? ""));

				
				if(inVOVehicle.PurchaseDate=="")
				{
					m_InsertQuery = m_InsertQuery + "null,";
				}
				else
				{
					m_InsertQuery = m_InsertQuery + "Convert(datetime,@PurchaseDate,103),";
					insertParams.Add(new SqlParameter("@PurchaseDate", 
						CommonFunctions.StringToDate(inVOVehicle.PurchaseDate).ToString("dd/MM/yyyy")));
				}
				
				if(inVOVehicle.DisposalDate=="")
				{
					m_InsertQuery = m_InsertQuery + "null,";
				}
				else
				{
					m_InsertQuery = m_InsertQuery + "Convert(datetime,@DisposalDate,103),";
					insertParams.Add(new SqlParameter("@DisposalDate", 
						CommonFunctions.StringToDate(inVOVehicle.DisposalDate).ToString("dd/MM/yyyy")));
				}
				
				// Target consumption, net load and maximum weight have any comma turned into a
				// point by SQL Replace, so "12,5" is stored as "12.5". The other numeric fields
				// are bound unchanged.
				m_InsertQuery = m_InsertQuery + "@HarshBkBorder" 
									+ ",Replace(@TargetCons, ',', '.')," + 
									"@FreightCap,Replace(@NetLoad" +
					                ", ',', '.'),Replace(@MaxWeight,',','.')," +
					                "@GreenBandMin,@GreenBandMax" +
					                ",@IdleRangeMin,@IdleRangeMax,";
				insertParams.Add(new SqlParameter("@HarshBkBorder", inVOVehicle.HarshBkBorder ?? ""));
				insertParams.Add(new SqlParameter("@TargetCons", inVOVehicle.TargetCons ?? ""));
				insertParams.Add(new SqlParameter("@FreightCap", inVOVehicle.FreightCap ?? ""));
				insertParams.Add(new SqlParameter("@NetLoad", inVOVehicle.NetLoad ?? ""));
				insertParams.Add(new SqlParameter("@MaxWeight", inVOVehicle.MaxWeight ?? ""));
				insertParams.Add(new SqlParameter("@GreenBandMin", inVOVehicle.GreenBandMin ?? ""));
				insertParams.Add(new SqlParameter("@GreenBandMax", inVOVehicle.GreenBandMax ?? ""));
				insertParams.Add(new SqlParameter("@IdleRangeMin", inVOVehicle.IdleRangeMin ?? ""));
				insertParams.Add(new SqlParameter("@IdleRangeMax", inVOVehicle.IdleRangeMax ?? ""));

				// Vehicle id number, make and model each become null when empty; the model branch
				// also closes the VALUES list with ")".
				if(inVOVehicle.VehicleIDNo=="")
					m_InsertQuery = m_InsertQuery + "null,";
				else
				{
					m_InsertQuery = m_InsertQuery + "@VehicleIDNo,";
					insertParams.Add(new SqlParameter("@VehicleIDNo", inVOVehicle.VehicleIDNo ?? ""));
				}

				if(inVOVehicle.Make=="")
					m_InsertQuery = m_InsertQuery + "null,";
				else
				{
					m_InsertQuery = m_InsertQuery + "@Make,";
					insertParams.Add(new SqlParameter("@Make", inVOVehicle.Make ?? ""));
				}

				if(inVOVehicle.Model=="")
					m_InsertQuery = m_InsertQuery + "null)";
				else
				{
					m_InsertQuery = m_InsertQuery + "@Model)";
					insertParams.Add(new SqlParameter("@Model", inVOVehicle.Model ?? ""));
				}

				// The logged query shows the placeholders, not the bound values.
				Logger.GetInstance().Log("Query = "+m_InsertQuery,"SaveVehicle","DBMaster");
				m_command = new SqlCommand();
				m_command.Transaction = objDBTrans;
				m_command.CommandText = m_InsertQuery;
				// The parameters are copied from the list into the new command just before it
				// runs.
				foreach(SqlParameter insertParam in insertParams)
					m_command.Parameters.Add(insertParam);
				m_command.Connection = objDBTrans.Connection;
				m_iRetExecuteQry = m_command.ExecuteNonQuery();
				
				//11520 : Error thrown when user adds vehicle with the same identification number in the transaction earlier deleted
				//errorcode :-2147217873 : Duplicate key error from sql
				if( m_iRetExecuteQry == 1 || m_sDBNumber == "-2147217873" )
				{
					//If equipment type is not null call save equipment else return 
					if(inVOVehicle.EquipmentType != null)
					{
						// SaveEquipment is given the same transaction by reference plus the
						// equipment index i, so the vehicle and its equipment are committed
						// together or rolled back together; any non-zero result becomes -172.
						int retVal = SaveEquipment(ref inVOVehicle,ref objDBTrans,i);
						if(retVal==0)
						{
							objDBTrans.Commit();
							return 0;
						}
						else
						{
							objDBTrans.Rollback();
							return(-172);
						}
					}
					else
					{
						// With no equipment type, only the vehicle insert is committed.
						objDBTrans.Commit();
						return 0;
					}
				}
				else
				{
					// Any other insert count rolls back and returns -172.
					objDBTrans.Rollback();
					return(-172);
				}
				
			}
			catch( SqlException e)
			{
				// After rolling back, a SqlException whose Number equals the duplicate-key value
				// noted above returns -202, and every other SQL error returns -172.
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+e.Message,"SaveVehicle","DBMaster");
				if(e.Number == -2147217873)//error
					return (-202);
				return (-172);
			}
			catch(Exception e)
			{
				// Non-SQL exceptions, such as a date StringToDate cannot parse, roll back and
				// return -172.
				if (objDBTrans != null) objDBTrans.Rollback();
				Logger.GetInstance().Log("Error : "+e.Message,"SaveVehicle","DBMaster");
				return(-172);
			}
		}
		#endregion
	}
}
