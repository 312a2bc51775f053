/*
 * Data-access methods on DBMaster that read lookup data and write site, equipment and chart
 * changes to SQL Server. Every method gets its connection from DBConn.GetInstance().GetConnection,
 * keyed by a connection name ("CompanyDBSQL" or "AdminDBSQL") and "SQLFlag". Results come back as
 * an int, mostly 0 for success and a method-specific code for failure, and exceptions are logged
 * through Logger instead of thrown. The site-change and file-change methods take a caller-owned
 * SqlTransaction and run on its connection without committing, so the caller decides to commit or
 * roll back. UpdateEquipmentComment, MoveChartForDeleteDriver and DeleteEquipmentDetails open and
 * finish their own transaction, and every command goes through the shared m_command field, which
 * each method replaces before use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBMaster
	{
        /// <summary>
        /// Fills the caller's dataset, in a table named "KT_EQUIPMENT_MASTER", with the
        /// descriptions of every equipment type except code 2, ordered by type code. Returns 0 on
        /// success and -453 when the query or connection fails.
        /// </summary>
        public int GetEquipmentType(ref DataSet dsEquipMaster)
        {
            try
            {
                //class declarations
                DBConn conn = null;
                SqlConnection connection = null;

                string strEquipMasterQuery;
                SqlDataAdapter sqlEquipMasterDA;

                //call function to get database connection
                string inConnStr; string inProject;
                inConnStr = "CompanyDBSQL"; inProject = "SQLFlag";
                conn = DBConn.GetInstance();
                connection = conn.GetConnection(inConnStr, inProject);
                // Clear empties every table already in the caller's dataset, not only the
                // equipment table, so repeated calls don't append duplicate rows.
                dsEquipMaster.Clear();
                strEquipMasterQuery = "select KF_EQUIP_TYPE_DESC from KT_EQUIPMENT_MASTER where KF_EQUIP_TYPE_CODE <> 2 order by KF_EQUIP_TYPE_CODE";

                //Log
                Logger.GetInstance().Log("Query = " + strEquipMasterQuery, "GetEquipmentType", "DBMaster");
                sqlEquipMasterDA = new SqlDataAdapter(strEquipMasterQuery, connection);
                // Fill opens the connection if it is closed and closes it again afterwards; an
                // already open connection is left open.
                sqlEquipMasterDA.Fill(dsEquipMaster, "KT_EQUIPMENT_MASTER");
                return 0;
            }
            catch (SqlException sqlExp)
            {
                //Log
                Logger.GetInstance().Log("Error : " + sqlExp.Message, "GetEquipmentType", "DBMaster");
                return -453;
            }
            catch (Exception exp)
            {
                //Log
                Logger.GetInstance().Log("Error : " + exp.Message, "GetEquipmentType", "DBMaster");
                return -453;

            }
        }
		
		/// <summary>
		/// Inserts one kt_vehicle_history row that records the vehicle's assigned site from
		/// SiteValidFrom up to today, with the current user and the server time. It runs inside the
		/// caller's transaction and never commits. Returns 0 only when exactly one row was
		/// inserted, otherwise -454.
		/// </summary>
		public int VehicleAssignedSiteChanged(ref VO.VOVehicle invoVehicle, ref SqlTransaction m_trans)
		{
			//class declarations
            SqlConnection connection = null;
			
			try
			{
				connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				// Rewrites the caller's SiteValidFrom in place as day/month/year text, parsed with
				// the current culture. SQL CONVERT style 103 reads dd/mm/yyyy, so this text and
				// the literal built below match.
				invoVehicle.SiteValidFrom = Convert.ToDateTime(invoVehicle.SiteValidFrom).ToString("dd/MM/yyyy");
				m_InsertQuery = "insert into kt_vehicle_history (" +	"kf_veh_code, " + 
					"kf_site_code, " + 
					"kf_site_valid_from, " +
					"kf_site_valid_to," +
					"kf_update_user," +
					"kf_update_date) " +
					"values ( "  +
					"@VehCode," +
					"@SiteCode," +
					"Convert(datetime,'" + invoVehicle.SiteValidFrom + "',103)," + 
					"Convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103),'" +
					Globals.UserCode.Replace("'", "''") + "',Convert(datetime,getdate(),103))";
				
				//Log
				Logger.GetInstance().Log("Query = " + m_InsertQuery, "VehicleAssignedSiteChanged", "DBMaster");

				m_command = new SqlCommand();
				// The command must carry the caller's transaction and use that transaction's
				// connection. SqlCommand refuses to run on a connection with a pending local
				// transaction unless both are set.
				m_command.Transaction = m_trans;
				m_command.CommandText = m_InsertQuery;				
				m_command.Parameters.AddWithValue("@VehCode", invoVehicle.VehicleCode ?? "");
				m_command.Parameters.AddWithValue("@SiteCode", invoVehicle.AssignedSite ?? "");
				m_command.Connection = m_trans.Connection;		
				int iRowsAffected = m_command.ExecuteNonQuery();
				// A single-row VALUES insert normally affects one row. Any other count is reported
				// as -454, the same code used for exceptions.
				if(iRowsAffected == 1)
				{	
					return 0;
				}
				return -454;
			}
			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "VehicleAssignedSiteChanged", "DBMaster");
				return -454;
			}
			catch (Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + exp.Message,"VehicleAssignedSiteChanged","DBMaster");
				
				return -454;

			}
		}

		/// <summary>
		/// Records a driver's site period in kt_driver_history, from the parsed SiteValidFrom to
		/// today, inside the caller's transaction. Unlike the vehicle version it writes no update
		/// user or update date. Returns 0 on a one-row insert and -455 otherwise.
		/// </summary>
		public int DriverAssignedSiteChanged(ref VO.VODriver invoDriver, ref SqlTransaction m_trans)
		{
			//class declarations
			SqlConnection connection = null;
			
			try
			{
				// Both dates are reduced to dd/MM/yyyy text so that CONVERT style 103 can read
				// them back as datetimes on the server.
				string strdateFrom = CommonFunctions.StringToDate(invoDriver.SiteValidFrom).ToString("dd/MM/yyyy");
				string strTodate = System.DateTime.Now.ToString("dd/MM/yyyy");

				if(strdateFrom!=null && strTodate!=null && strdateFrom !="" && strTodate !="") 
				{
					connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

					m_InsertQuery =  	"insert into kt_driver_history ("	+ 
						"kf_drv_code, " +
						"kf_site_code, " 	+ 
						"kf_site_valid_from, " +
						"kf_site_valid_to" 	+
						") " +
						"values ( "  +
						"@DrvCode," +
						"@SiteCode," +
						"Convert(datetime,'" + strdateFrom + "',103)," +
						"Convert(datetime,'" + strTodate  + "',103))";
				
					//Log
					Logger.GetInstance().Log("Query = " + m_InsertQuery, "DriverAssignedSiteChanged", "DBMaster");

					m_command = new SqlCommand();
					m_command.Transaction = m_trans;
					m_command.CommandText = m_InsertQuery;				
					m_command.Parameters.AddWithValue("@DrvCode", invoDriver.DriverCode ?? "");
					m_command.Parameters.AddWithValue("@SiteCode", invoDriver.AssignedSite ?? "");
					m_command.Connection = m_trans.Connection;		
					int iRowsAffected = m_command.ExecuteNonQuery();
					if(iRowsAffected == 1)
					{	
						return 0;
					}
						
					return -455;
				}
				// Reached only when the date guard fails: nothing is inserted and success is still
				// reported.
				return 0;
			}
			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "DriverAssignedSiteChanged", "DBMaster");
				return -455;
			}
			catch (Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + exp.Message,"DriverAssignedSiteChanged","DBMaster");
				return -455;

			}
		}

		/// <summary>
		/// Moves a driver's downloaded files to the driver's assigned site inside the caller's
		/// transaction. First the KT_DCFile_Detail rows for the driver are updated, then the
		/// kt_download_files rows whose download id appears in those detail rows. A driver with no
		/// files updates zero rows and still returns 0. Any exception returns -455.
		/// </summary>
		public int FileChanges_Driver(ref VO.VODriver invoDriver, ref SqlTransaction m_trans)
		{
			//class declarations
			SqlConnection connection = null;
			
			try
			{

				connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				m_InsertQuery =  	"update KT_DCFile_Detail set kf_site_code =@SiteCode "	 + 
					"where kf_drv_code =@DrvCode";
			
				//Log
				Logger.GetInstance().Log("Query = " + m_InsertQuery, "FileChanges_Driver", "DBMaster");

				m_command = new SqlCommand();
				m_command.Transaction = m_trans;
				m_command.CommandText = m_InsertQuery;				
				m_command.Parameters.AddWithValue("@SiteCode", invoDriver.AssignedSite ?? "");
				m_command.Parameters.AddWithValue("@DrvCode", invoDriver.DriverCode ?? "");
				m_command.Connection = m_trans.Connection;		
				int iRowsAffected = m_command.ExecuteNonQuery();

				// Zero matched rows passes this check, so the second update always runs after a
				// successful first one.
				if(iRowsAffected>=0)
				{
					// The subquery looks detail rows up by driver code rather than by site, so the
					// first update doesn't change which downloads it selects.
					m_InsertQuery =  	"update kt_download_files set kf_site_code = @SiteCode "	 + 
						"where kf_download_id in ( select kf_download_id from kt_dcfile_detail where kf_drv_code =  @DrvCode)";
				
					//Log
					Logger.GetInstance().Log("Query = " + m_InsertQuery, "FileChanges_Driver", "DBMaster");

					m_command = new SqlCommand();
					m_command.Transaction = m_trans;
					m_command.CommandText = m_InsertQuery;				
					m_command.Parameters.AddWithValue("@SiteCode", invoDriver.AssignedSite ?? "");
					m_command.Parameters.AddWithValue("@DrvCode", invoDriver.DriverCode ?? "");
					m_command.Connection = m_trans.Connection;		
					iRowsAffected = m_command.ExecuteNonQuery();
					if(iRowsAffected >= 0 )
					{	
						return 0;
					}
					return -455;

				}
				return -455;
			}
			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "DriverAssignedSiteChanged", "DBMaster");
				return -455;
			}
			catch (Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + exp.Message,"DriverAssignedSiteChanged","DBMaster");
				return -455;

			}
		}


		/// <summary>
		/// Vehicle counterpart of FileChanges_Driver, keyed by the registration number rather than
		/// the vehicle code. KT_VUFile_Detail rows get the new site first, then the
		/// kt_download_files rows linked to them through kf_download_id. Zero matches still count
		/// as success, and exceptions return -455.
		/// </summary>
		public int FileChanges_Vehicle(ref VO.VOVehicle invoVehicle, ref SqlTransaction m_trans)
		{
			//class declarations
			SqlConnection connection = null;
			
			try
			{

				connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				m_InsertQuery =  	"update KT_VUFile_Detail set kf_site_code =@SiteCode "	 + 
					"where kf_veh_reg_no =@RegNo";
			
				//Log
				Logger.GetInstance().Log("Query = " + m_InsertQuery, "FileChanges_Vehicle", "DBMaster");

				m_command = new SqlCommand();
				m_command.Transaction = m_trans;
				m_command.CommandText = m_InsertQuery;				
				m_command.Parameters.AddWithValue("@SiteCode", invoVehicle.AssignedSite ?? "");
				m_command.Parameters.AddWithValue("@RegNo", invoVehicle.RegistrationNumber ?? "");
				m_command.Connection = m_trans.Connection;		
				int iRowsAffected = m_command.ExecuteNonQuery();

				if(iRowsAffected>=0)
				{
					// Downloads are found through the vufile detail rows for the same registration
					// number, so files that are not linked to a detail row keep their old site.
					m_InsertQuery =  	"update kt_download_files set kf_site_code = @SiteCode "	 + 
						"where kf_download_id in ( select kf_download_id from kt_vufile_detail where kf_veh_reg_no =  @RegNo)";

					//Log
					Logger.GetInstance().Log("Query = " + m_InsertQuery, "FileChanges_Driver", "DBMaster");

					m_command = new SqlCommand();
					m_command.Transaction = m_trans;
					m_command.CommandText = m_InsertQuery;				
					m_command.Parameters.AddWithValue("@SiteCode", invoVehicle.AssignedSite ?? "");
					m_command.Parameters.AddWithValue("@RegNo", invoVehicle.RegistrationNumber ?? "");
					m_command.Connection = m_trans.Connection;		
					iRowsAffected = m_command.ExecuteNonQuery();
					if(iRowsAffected >= 0 )
					{	
						return 0;
					}
					return -455;

				}
				return -455;				
			}
			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "DriverAssignedSiteChanged", "DBMaster");
				return -455;
			}
			catch (Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + exp.Message,"DriverAssignedSiteChanged","DBMaster");
				
				return -455;

			}
		}

		/// <summary>
		/// Updates the equipment type, comment and update user on kt_vehicle_equipment for one
		/// vehicle, all in a transaction this method owns. The type description is turned into a
		/// code by GetEquipmentTypeCode, which runs inside the same transaction. The change is
		/// committed only when exactly one row matched. For example, a vehicle with two equipment
		/// rows would match 2, so the update is rolled back and -456 is returned.
		/// </summary>
		public int UpdateEquipmentComment(ref VO.VOVehicle inVOVehicle)
		{
			//class declarations
			SqlConnection connection = null;
			SqlTransaction dbTransaction = null;
			int iRowsAffected;
			try
			{
				connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// The transaction is begun before the query text is built because the type-code
				// lookup inside the concatenation receives it by reference.
				dbTransaction = connection.BeginTransaction();							
				m_UpdateEquipmentQry ="Update kt_vehicle_equipment set " +
					"kf_equip_type_code = " + GetEquipmentTypeCode(inVOVehicle.EquipmentType, ref dbTransaction) +
					", kf_equipment_comments = @Comments" +
					",kf_update_user=N'" + Globals.UserCode.Replace("'", "''") + 
					"' where kf_veh_code = @VehCode";
				
				//Log
				Logger.GetInstance().Log("Query = " + m_UpdateEquipmentQry, "UpdateEquipmentComment", "DBMaster");
				m_command = new SqlCommand();
				m_command.Transaction = dbTransaction;
				m_command.CommandText = m_UpdateEquipmentQry;				
				m_command.Parameters.AddWithValue("@Comments", inVOVehicle.EquipmentComments ?? "");
				m_command.Parameters.AddWithValue("@VehCode", inVOVehicle.VehicleCode ?? "");
				m_command.Connection = dbTransaction.Connection;		
				iRowsAffected = m_command.ExecuteNonQuery();
				// Any count other than one, zero included, is rolled back so that the update never
				// lands partially or on the wrong number of rows.
				if(iRowsAffected == 1)
				{					
					dbTransaction.Commit();
					return 0;
				}
				dbTransaction.Rollback();
				return -456;
			}

			catch(SqlException sqlExp)
			{
				// dbTransaction is null when the failure happened before BeginTransaction, so the
				// rollback is skipped in that case.
				if (dbTransaction!=null)
					dbTransaction.Rollback();
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "UpdateEquipmentComment", "DBMaster");
				return -456;
			}
			catch (Exception exp)
			{
				if (dbTransaction!=null)
					dbTransaction.Rollback();
				//Log
				Logger.GetInstance().Log("Error : " + exp.Message,"UpdateEquipmentComment","DBMaster");
				
				return -456;

			}
		}
		/// <summary>
		/// Writes one 'COMPRESSDB' row with status 'S' to KT_ACTIVITY_LOG on the AdminDBSQL
		/// connection, stamped with today's date and Globals.OperCode, without a transaction. The
		/// sequence number comes from DBGlobals.GetNextValue.
		/// </summary>
		public int UpdateActivityLog()
		{
			
			try
			{
                DBGlobals inTCODataGlobals;
                int iSeqNo = 0;
                inTCODataGlobals = new DBGlobals();

                // The return value of GetNextValue is not checked, so the insert uses whatever
                // iSeqNo holds afterwards: 0 if the call did not set it.
                inTCODataGlobals.GetNextValue("KF_ACTIVITY_SEQ", ref iSeqNo);
				//class declarations
				SqlConnection connection = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				string _strActivityLogquery = "Insert into KT_ACTIVITY_LOG (KF_ACTIVITY_SEQ,KF_ACTIVITY_CODE,KF_ACTIVITY_DATE,KF_ACTIVITY_STATUS,KF_OPER_CODE) values (" + iSeqNo   + ",'COMPRESSDB'" +
					",convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103),'S'," + Globals.OperCode+");";
			
				SqlCommand _SqlActivityLogtrans = connection.CreateCommand();
				_SqlActivityLogtrans.CommandText = _strActivityLogquery;
				_SqlActivityLogtrans.ExecuteNonQuery();
				return 0;
			
			}
			catch(SqlException sqlExp)
			{

				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "UpdateActivityLog", "DBUtilities.cs");
				// Returns the server's SqlException.Number, which is a positive error number
				// rather than the negative codes used elsewhere, so callers should treat any
				// non-zero result as failure. Other exceptions return -312.
				return sqlExp.Number;
			}
			catch (Exception sys_exp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sys_exp.Message, "UpdateActivityLog", "DBUtilities.cs");	
				return -312;				
			}								
		}

		//CR Archive	
		public int MoveChartForDeleteDriver(int inDriverCode)
		{
			// Deletes every chart of a driver in one transaction. It first reads the driver's
			// chart codes, then for each chart deletes its breaks, activity, center, faults and
			// driver-vehicle rows and writes a 'Chart Deleted' row to KT_CHART_AUDIT. Commits and
			// returns 0 when charts were found; a driver with no charts is rolled back with -327.
			// Returns the SQL error number or -312 on exceptions.
			Logger.GetInstance().Log("Enter Function", "MoveChartForDeleteDriver", "DBMaster.cs");
			SqlTransaction sqlTran = null;
			SqlDataReader sqlReader=null;

			try
			{
				SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				
				SqlCommand sqlCommand = connection.CreateCommand();
				sqlTran = connection.BeginTransaction();
				sqlCommand.Transaction = sqlTran;
				// The inner join with KT_CHART_CENTER means only charts that still have a center
				// row are selected and deleted.
				string	squery	= "Select a.KF_CHART_CODE,a.KF_DRV_CODE,a.KF_VEH_CODE,a.KF_EQUIP_TYPE_CODE,a.KF_CHART_ST_DT,a.KF_CHART_ST_TM,a.KF_CHART_FN_DT,a.KF_CHART_FN_TM,a.KF_CHART_DAT_SC,a.KF_CHART_MDF,a.KF_CHART_MDF_DT,"
							+ "a.KF_CHART_MDF_TM,a.KF_CHART_OFS,a.KF_CHART_OFS_PD,b.KF_ST_LOC,b.KF_FN_LOC,b.KF_ST_ODO,b.KF_FN_ODO,b.KF_DRV_DST,b.KF_FL_USD,b.KF_DBL_USR,b.KF_JNY_TYPE,b.KF_SVC_TYPE,"
							+ "b.KF_TOT_RESTING,b.KF_TOT_PASSIVE,b.KF_TOT_ACTIVE,b.KF_TOT_DRIVING,b.KF_CHART_READ_DATE from KT_CHART_DRIVER_VEHICLE a, KT_CHART_CENTER b "
							+ "where a.KF_CHART_CODE = b.KF_CHART_CODE and a.kf_drv_code = "
							+ inDriverCode;

				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(squery, connection);
				// The adapter's select must carry the transaction because the connection already
				// has a pending local transaction, and commands without it are rejected.
				sqlDataAdapter.SelectCommand.Transaction = sqlTran;

				DataSet dataSet = new DataSet();

				// All chart rows are loaded into memory before any delete runs, so the deletes
				// below don't disturb the rows being iterated.
				sqlDataAdapter.Fill(dataSet, "KT_CHART_DRIVER_VEHICLE");
				int iChartCode=0;

				// One select produces one table, so this loop runs once; an empty result goes to
				// the else branch and undoes the transaction.
				for (int i = 0; i < dataSet.Tables.Count; i++)
				{
					if (dataSet.Tables[i].Rows.Count > 0)
					{
						for (int j = 0; j < dataSet.Tables[i].Rows.Count; j++)
						{
							if (dataSet.Tables[i].Rows[j].ItemArray.Length > 0)
							{
								// Column 0 is KF_CHART_CODE, the first column in the select list.
								iChartCode = Convert.ToInt32(dataSet.Tables[i].Rows[j].ItemArray[0].ToString());
								
								string strSQLquery = "Delete from KT_CHART_BREAKS where KF_CHART_CODE = '" + iChartCode + "';";
								
								sqlCommand.CommandText = strSQLquery;
								sqlCommand.ExecuteNonQuery();
								
								strSQLquery = "";
								strSQLquery = "Delete from KT_CHART_ACTIVITY where KF_CHART_CODE = '" + iChartCode + "';";
								
								sqlCommand.CommandText = strSQLquery;
								sqlCommand.ExecuteNonQuery();
								
								strSQLquery = "";
								strSQLquery = "Delete from KT_CHART_CENTER where KF_CHART_CODE = '" + iChartCode + "';";
								

								sqlCommand.CommandText = strSQLquery;
								sqlCommand.ExecuteNonQuery();

								strSQLquery = "";
								strSQLquery = "Delete from KT_CHART_FAULTS where KF_CHART_CODE = '" + iChartCode + "';";
								
								sqlCommand.CommandText = strSQLquery;
								sqlCommand.ExecuteNonQuery();
								
								strSQLquery = "";
								// KT_CHART_DRIVER_VEHICLE is deleted after the chart's other
								// tables, so it is the last table cleared for each chart.
								strSQLquery = "Delete from KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE = '" + iChartCode + "';";

								
								sqlCommand.CommandText = strSQLquery;
								sqlCommand.ExecuteNonQuery();
								
								// Seconds since midnight, stored as the audit time; for example
								// 14:30:15 gives 14*3600 + 30*60 + 15 = 52215.
								int iTime		=	Convert.ToInt32(System.DateTime.Now.TimeOfDay.TotalSeconds);

								string strChartAuditInsQuery = "Insert into KT_CHART_AUDIT (KF_CHART_CODE,KF_OPER_DATE,KF_OPER_TM,KF_OPER_DESC,KF_UPDATE_USER) values ("
									+ iChartCode + ",convert(datetime,'" + System.DateTime.Now.ToString("dd/MM/yyyy") + "',103),"+ Convert.ToInt32(iTime)+",'Chart Deleted','" + Globals.UserCode.Replace("'", "''") + "');";

								sqlCommand.CommandText = strChartAuditInsQuery;
								sqlCommand.ExecuteNonQuery();
							}
						}
					}
					else
					{
						sqlTran.Rollback();
						return -327;
					}

				}
				sqlTran.Commit();
				return 0;
			}

			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "MoveChartForDeleteDriver", "DBMaster.cs");

				if (sqlTran!=null)
					sqlTran.Rollback();
				if (sqlReader!=null)
					sqlReader.Close();

				// As in UpdateActivityLog, SQL failures return the server error number and other
				// failures return -312.
				return sqlExp.Number;
			}
			catch (Exception exp)
			{

				//Log
				Logger.GetInstance().Log("Error : " + exp.Message,"MoveChartForDeleteDriver","DBMaster.cs");
				if (sqlTran!=null)
					sqlTran.Rollback();
				if (sqlReader!=null)
					sqlReader.Close();
				return -312;
			}
		}

		
		#region Get Application Information
		/// <summary>
		/// Gets the Application infomation from the Database 
		/// </summary>
		/// <param name="ModNumber">returns the highest module number</param>
		/// <returns>return int</returns>
		public int GetAppInfo(ref string ModNumber)
		{
			// MAX always returns exactly one row, so Rows[0] exists even on an empty KT_Module. In
			// that case the value is DBNull, whose ToString gives an empty ModNumber. Errors
			// return -463.
			try
			{
				//call function to get database connection
				SqlConnection connection = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				DataSet dsAppInfo = new DataSet();

				string strQuery = "Select max(KF_Module_Id) from KT_Module";
				
				//Log
				Logger.GetInstance().Log("Query = " + strQuery, "GetAppInfo", "DBMaster");
				
				SqlDataAdapter sqlAppInfoDA = new SqlDataAdapter(strQuery ,connection);
				sqlAppInfoDA.Fill(dsAppInfo, "KT_Module");

				ModNumber = dsAppInfo.Tables[0].Rows[0].ItemArray[0].ToString();
				
				return 0;
			}
			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "GetAppInfo", "DBMaster");
				
				return -463;
			}
			catch(Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + exp.Message, "GetAppInfo", "DBMaster");

				return -463;
			}
		}
		#endregion	

		#region Get Application Name
		/// <summary>
		/// Gets the Application name from the Database 
		/// </summary>
		/// <param name="strModuleNumber">returns name of module number</param>
		/// <param name="strModuleName">returns name of module name</param>
		/// <returns>return int</returns>
		public int GetAppName(ref string strModuleNumber, ref string strModuleName)
		{

			// Looks up the module name for the given id, which is passed as a string parameter.
			// When no module matches, Rows[0] throws, and the general handler returns -463 with
			// strModuleName unchanged.
			try
			{
				//call function to get database connection
                SqlConnection connection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				DataSet dsAppName = new DataSet();

				string strQuery = "Select KF_Module_Name from KT_Module where KF_Module_Id =@ModuleId";
				
				SqlDataAdapter sqlAppNameDA = new SqlDataAdapter(strQuery ,connection);
				sqlAppNameDA.SelectCommand.Parameters.AddWithValue("@ModuleId", strModuleNumber ?? "");
				sqlAppNameDA.Fill(dsAppName, "KT_Module");

				strModuleName = dsAppName.Tables[0].Rows[0].ItemArray[0].ToString();
				
				return 0;
			}
			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "GetAppName", "DBMaster");

				return -463;
			}
			catch(Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + exp.Message, "GetAppName", "DBMaster");

				return -463;
			}
		}
		#endregion
		
		#region Get Language List
		/// <summary>
		/// Gets the language list from Database
		/// </summary>
		/// <param name="dsLanguage">returns the language list</param>
		/// <returns>return int</returns>
		public int GetLanguageList(ref DataSet dsLanguage)
		{
			// Replaces the caller's dataset with a new one holding the language list plus one
			// blank entry.
			try
			{
				//call function to get database connection				
				SqlConnection connection =DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");

				dsLanguage = new DataSet();

				// The first select yields a blank row for each language, and UNION merges them
				// into one. Because the empty string sorts first, the blank entry heads the list.
				// For example, three languages give four rows, blank first. An empty KT_LANGUAGE
				// yields no blank row.
				string strQuery = "select '' AS KF_LANG_DESC, '' AS KF_LANG_CODE from KT_LANGUAGE " 
					+"union select KF_PREF_LANGUAGE AS KF_LANG_DESC, KF_LANG_CODE from KT_LANGUAGE order by KF_LANG_DESC";
				
				SqlDataAdapter sqlLanguageDA	= new SqlDataAdapter(strQuery, connection);
				sqlLanguageDA.Fill(dsLanguage, "KT_LANGUAGE");

				return 0;
			}
			catch (Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error: " + exp.Message, "GetLanguageList", "DBMaster.cs");
				return -1;
			}
		}
		#endregion
		
		#region Get Current date from server
		/// <summary>
		/// Gets the current date from the Database Server
		/// </summary>
		/// <param name="dtCurr">returns the server date</param>
		/// <returns>return int</returns>
		public int GetServerDate(ref DateTime dtCurr)
		{
			// Reads the database server's current time with GETDATE instead of using the client
			// clock. dtCurr keeps its old value and -1 is returned on any failure.
			try
			{
				
				//call function to get database connection
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				m_command = new SqlCommand();
				m_command.Connection = connection;
				string strQuery = "select getdate() as ServerDate";
				
				m_command.CommandText = strQuery;
				dtCurr = Convert.ToDateTime(m_command.ExecuteScalar());

				return 0;		
			}
			catch(Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error: " + exp.Message, "GetServerDate", "DBMaster.cs");
				return -1;
			}
		}
		#endregion

		#region GetFuelConsumption
		/// <summary>
		/// Gets the Fuel Consumption values from the Database 
		/// </summary>
		/// <returns>return int</returns>
		public int GetFuelConsumption(ref DataSet dsFuelCombo)
		{
			// Reads the parameter value stored under code 10 with the name 'FuelConsumption' into
			// the caller's dataset.
			try
			{
				SqlConnection connection = null;
				string strQuery = null;
				SqlDataAdapter sqlDA = null;

				//call function to get database connection
				connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
			
				//get the fuel consumption values form database
				strQuery = "select a.KF_PARAM_VALUE from KT_APP_PARAM_SETTINGS a " +
					"where a.KF_PARAM_CODE = 10 and a.KF_PARAM_NAME = 'FuelConsumption'";
				sqlDA = new SqlDataAdapter(strQuery, connection);
				// The dataset is not cleared first, so filling the same table again appends
				// another copy of the rows.
				sqlDA.Fill(dsFuelCombo, "KT_APP_PARAM_SETTINGS");

				return 0;
			}
			catch (Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error: " + exp.Message, "GetFuelConsumption", "DBMaster.cs");
				return -1;
			}
		}
		#endregion

		//Loads the DTCO details of an existing DTCO of a vehicle
		public int LoadDTCODetails(string strVehcode,string strStDate,string strDTCOID, ref DataSet dsTCODetails)
		{
			// Loads the recorder details, with any calibration data, for one vehicle equipment row
			// of type '2' identified by vehicle code, id and start date. The LEFT OUTER JOIN still
			// returns the details when no calibration row exists, leaving the calibration columns
			// null. Returns 0 or -1.
			try
			{
				SqlConnection connection = null;
				string strStrtDate = null, strQuery = null;
				SqlDataAdapter sqlDA = null;

				connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                
				// A null strStDate passes this test and DateTime.Parse then throws, so the method
				// returns -1. Only an empty string selects the SQL null literal.
				if(strStDate!="")
				{
					// Converting both sides to varchar style 103 and back keeps only day, month
					// and year, so a start date stored with a time of day still matches the given
					// date.
					strStrtDate = "convert(datetime,convert(varchar,'" +  DateTime.Parse(strStDate).ToString("dd/MM/yyyy") + "',103),103)";
				}
				else
				{
					strStrtDate = "null";
				}

				strQuery = "select " +
					"a.KF_APPROVAL_NO, a.KF_MANUFACTURE_NAME, a.KF_DTCO_PARTNO, a.KF_SOFTWARE_VERSION, " +
					"a.KF_SERIAL_NO, a.KF_AUTHORIZED_SPEED, a.KF_RPM_PROFILE, a.KF_SPEED_PROFILE, a.KF_STATUS1, " +
					"a.KF_STATUS1_VALUE, a.KF_STATUS2, a.KF_STATUS2_VALUE, " +
					"b.KF_WORKSHOP_NAME, b.KF_NEXTCALIBRA_DATE, b.KF_CALIBRATION_PURPOSE, b.KF_OLD_TIMEVALUE, " +
					"b.KF_W_COEFFICIENT, b.KF_K_CONSTANT, b.KF_L_CIRCUMFERENCE, a.KF_DTCO_ID " +
					"from KT_VEHICLE_EQUIPMENT c INNER JOIN KT_VEHICLE_DTCO_DETAILS a " +
					"ON a.KF_DTCO_ID = c.KF_DTCO_ID " +
					"LEFT OUTER JOIN KT_DTCO_CALIBRATION b ON a.KF_DTCO_ID = b.KF_DTCO_ID " +
					"where " +
					"c.KF_VEH_CODE = @VehCode and c.KF_DTCO_ID = @DTCOID" + 
					"  and c.KF_EQUIP_TYPE_CODE = '2' and convert(datetime,convert(varchar,c.KF_START_DATE,103),103) = " + strStrtDate;
                
				sqlDA = new SqlDataAdapter(strQuery, connection);
				sqlDA.SelectCommand.Parameters.AddWithValue("@VehCode", strVehcode ?? "");
				sqlDA.SelectCommand.Parameters.AddWithValue("@DTCOID", strDTCOID ?? "");
				sqlDA.Fill(dsTCODetails, "KT_VEHICLE_DTCO_DETAILS");

				return 0;
			}
			catch (Exception exp)
			{
				//Log
				Logger.GetInstance().Log("Error: " + exp.Message, "LoadDTCODetails", "DBMaster.cs");
				return -1;
			}
		}	
		
		/// <summary>
		/// Deletes one equipment row of a vehicle in a transaction this method owns. Code 1 removes
		/// the type-1 equipment row and then all KT_VEHICLE_TCO_DETAILS rows for the vehicle. Code
		/// 2 removes the equipment row whose type matches strEquipName in KT_EQUIPMENT_MASTER. The
		/// transaction commits only when exactly one equipment row was removed; otherwise it
		/// returns -202, or -1 for other codes and errors.
		/// </summary>
		public int DeleteEquipmentDetails(int iVehCode, int iEquipCode, string strEquipName)
		{
			SqlTransaction sqlTran = null;
			
			try
			{
				SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");				
				sqlTran = connection.BeginTransaction();
				m_command = new SqlCommand(); 
                m_command.Transaction = sqlTran;

				int inEffectedRows;

				//1 for TCO
				if(iEquipCode == 1)
				{					
					
					m_command.CommandText = "delete from KT_VEHICLE_EQUIPMENT where KF_VEH_CODE = " + iVehCode
												+ " and KF_EQUIP_TYPE_CODE = 1";
					m_command.Connection = sqlTran.Connection;
					inEffectedRows = m_command.ExecuteNonQuery();


					// The detail rows are removed only after exactly one equipment row was
					// deleted; zero or several rows roll back with -202.
					if(inEffectedRows == 1)
					{
						m_command = new SqlCommand();
                        m_command.Transaction = sqlTran;
						m_command.CommandText = "delete from KT_VEHICLE_TCO_DETAILS where KF_VEH_CODE = " + iVehCode;
						m_command.Connection = sqlTran.Connection;
						inEffectedRows = m_command.ExecuteNonQuery();

						if(inEffectedRows >= 0)
						{
							 sqlTran.Commit();
							 return 0;
						}
					    else
						{
							sqlTran.Rollback();
							return -1;
						}

					}
					else
					{
						 sqlTran.Rollback();
						 return -202;
					}
											
					
				}

				//2 for DTCO
				else if(iEquipCode == 2)
				{				
					// The type code is taken from the description, not fixed at 2. A description
					// shared by several master rows makes the subquery fail, which rolls back
					// through the catch with -1.
					m_command.CommandText = "delete from KT_VEHICLE_EQUIPMENT where KF_VEH_CODE = " + iVehCode
						+ " and KF_EQUIP_TYPE_CODE = (select KF_EQUIP_TYPE_CODE from KT_EQUIPMENT_MASTER where KF_EQUIP_TYPE_DESC = @EquipName)";
					m_command.Parameters.AddWithValue("@EquipName", strEquipName ?? "");
					m_command.Connection = sqlTran.Connection;
					inEffectedRows = m_command.ExecuteNonQuery();
					
					if(inEffectedRows == 1)
					{
							 sqlTran.Commit();
							 return 0;
					}
					else
					{
						 sqlTran.Rollback();
						 return -202;
					}
				}
				// Any equipment code other than 1 or 2 changes nothing and returns -1.
				sqlTran.Rollback();
				return -1;
			}
			catch (Exception exp)
			{ 
				if (sqlTran!=null)
					sqlTran.Rollback();
				//Log
				Logger.GetInstance().Log("Error: " + exp.Message, "DeleteEquipmentDetails", "DBMaster.cs");
				return -1;
			}
		}

		//To Check whether vehicle has associated archive(veh registration file)
		public int CheckAssociatedVehArchiveFile(int inVehCode)
		{
			// Returns 1 when the vehicle has at least one download, reached through VU file detail
			// rows with the same registration number, whose archive status is 'SUCCESS' in any
			// letter case. Returns 0 when there is none and -196 on error, so callers must tell
			// the error code apart from the 0/1 answer.
			try
			{
				SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strQuery ="select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_VUFILE_DETAIL c, KT_VEHICLE d "+
                                            "where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID and c.KF_VEH_REG_NO = d.KF_VEH_REG_NO and UPPER(b.KF_ARCHIVE_STATUS) = "+
                                            "'SUCCESS' and d.KF_VEH_CODE = " + inVehCode;

				DataSet objdataset = new DataSet();
				
				SqlDataAdapter objSqlDAPt = new SqlDataAdapter(strQuery ,connection);
				objSqlDAPt.Fill(objdataset, "KT_ARCHIVE_DETAIL");
				int iArchRecExist = 0;
				if(objdataset.Tables["KT_ARCHIVE_DETAIL"].Rows.Count > 0)
				{
					iArchRecExist = 1;
				}
				return iArchRecExist;
			}

			catch(SqlException sqlExp)
			{
				//Log
				Logger.GetInstance().Log("Error : " + sqlExp.Message, "CheckAssociatedVehArchiveFile", "DBMaster");
                return -196;
			}
			catch (Exception exp)
			{

				//Log
				Logger.GetInstance().Log("Error : " + exp.Message,"CheckAssociatedVehArchiveFile","DBMaster");
                return -196;
			}
		}

	}
}
