/*
 * Resolves import conflicts recorded for a downloaded file, and loads and saves the import
 * wizard's option parameters. Each conflict method first reads KF_UPDATE_DATE of the
 * KT_DOWNLOAD_FILES row and returns -614 when it no longer equals the date the caller holds.
 * Otherwise it runs its writes in one transaction and marks the audit log entry Resolved. Three of
 * them then set the file's status to resolved once no CONFLICT entry is left, while
 * UpdateProgressConflictFiles clears statuses that read CONFLICT. Their writes to
 * KT_DOWNLOAD_FILES set its update date to GetDate(), so a caller still holding the older date
 * gets -614 next time. The option savers all go through SaveOptions, which checks a stamp read
 * back through the two option readers before it updates or inserts each named parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.ComponentModel;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBImportWizard
	{
		/// <summary>
		/// Resolves a conflict for one download. When inintResolveAction is 1, it first inserts the
		/// vehicle under inobjVOVehicle.VehicleCode; any other action skips the insert and runs the
		/// remaining steps. It then moves the VU detail (source VU) and the download row (any
		/// source but DC) to inintSiteCode, and marks audit entry inintImportID Resolved with that
		/// action. Returns 0 on commit, -1 on rollback after a negative row count, -614 when the
		/// stored update date no longer matches indtCurrentUpdateDate, and -618 on any exception.
		/// </summary>
		public int SaveNewVehicle(VOIWAddVehicle inobjVOVehicle, int inintSiteCode, int inintDownloadID, string instrFileSource, 
														DateTime indtCurrentUpdateDate, int inintImportID, int inintResolveAction)
		{
			SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
			SqlTransaction objSqlTransaction = null;
			
			try
			{  
				string strQuery = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();

				Logger.GetInstance().Log("Query = " + strQuery, "SaveNewVehicle", "DBImportWizard");
				SqlCommand objSqlCommand = new SqlCommand(strQuery, objSqlConnection);
				string strUpdateDate = Convert.ToString(objSqlCommand.ExecuteScalar());

				// The stored date goes through its string form, which drops fractions of a second,
				// so indtCurrentUpdateDate must equal that truncated value or the result is -614.
				// A missing row or a NULL date gives an empty string, which Convert.ToDateTime
				// rejects, so the catch returns -618 with no transaction begun.
				if( Convert.ToDateTime(strUpdateDate) == indtCurrentUpdateDate)
				{   
					int intRowsAffected;

					bool blnUpdated = true;
            
					// Every path through the body ends in break, so it runs once. The breaks are
					// what skip the remaining statements after a negative row count.
					while(true)
					{
						// The transaction starts only after the stamp check, and the command is
						// rebuilt on it so each statement below runs inside it.
						objSqlTransaction = objSqlConnection.BeginTransaction();
                
						objSqlCommand = new SqlCommand();
						objSqlCommand.Transaction = objSqlTransaction;
						objSqlCommand.Connection = objSqlTransaction.Connection;
                
						if(inintResolveAction == 1)
						{
							// VehicleCode and the site code are concatenated into the text. The
							// string fields go in as parameters, with null replaced by an empty
							// string, and both dates come from the server's GetDate().
							string strInsertVehicleQuery = "INSERT INTO KT_VEHICLE(KF_VEH_CODE,KF_VEH_REG_NO,KF_SITE_CODE,KF_SITE_VALID_FROM,KF_TRANSPORT_TYPE_CODE,KF_TXT,KF_VEH_ID_NO,KF_UPDATE_USER,KF_UPDATE_DATE,KF_REG_COUNTRY) VALUES(" +
								inobjVOVehicle.VehicleCode + ",@VehRegNo," + 
								inintSiteCode + ",GetDate()," + 
								"@VehicleType," + 
								"@Description," +
								"@ReferenceNo," +
								"@UpdateUser," +
								"GetDate(),@IssueState)";

							Logger.GetInstance().Log("Query = " + strInsertVehicleQuery, "SaveNewVehicle", "DBImportWizard");

							objSqlCommand.CommandText = strInsertVehicleQuery;
							objSqlCommand.Parameters.AddWithValue("@VehRegNo", (object)inobjVOVehicle.VehRegNo ?? string.Empty);
							objSqlCommand.Parameters.AddWithValue("@VehicleType", (object)inobjVOVehicle.VehicleType ?? string.Empty);
							objSqlCommand.Parameters.AddWithValue("@Description", (object)inobjVOVehicle.Description ?? string.Empty);
							objSqlCommand.Parameters.AddWithValue("@ReferenceNo", (object)inobjVOVehicle.ReferenceNo ?? string.Empty);
							objSqlCommand.Parameters.AddWithValue("@UpdateUser", (object)inobjVOVehicle.UpdateUser ?? string.Empty);
							objSqlCommand.Parameters.AddWithValue("@IssueState", (object)inobjVOVehicle.IssueState ?? string.Empty);
							intRowsAffected = objSqlCommand.ExecuteNonQuery();
							// Cleared so the reused command carries no parameters into the later
							// statements.
							objSqlCommand.Parameters.Clear();
							// A negative count clears blnUpdated and leaves the loop, so the
							// transaction is rolled back and -1 is returned.
							if ( intRowsAffected < 0)
							{
								blnUpdated = false;
								break;
							}
						}
                
						// Compared in upper case with the invariant culture, so "vu" matches too.
						// A null instrFileSource throws here, which rolls back the transaction and
						// returns -618.
						if(instrFileSource.ToUpper(CultureInfo.InvariantCulture) == "VU")
						{
							// Globals.UserCode is embedded as an N'' literal with its single
							// quotes doubled.
							objSqlCommand.CommandText ="UPDATE KT_VUFILE_DETAIL SET KF_SITE_CODE = " +  inintSiteCode.ToString() + ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

							intRowsAffected = objSqlCommand.ExecuteNonQuery();
							if ( intRowsAffected < 0)
							{
								blnUpdated = false;
								break;
							}
						}

						// Runs for every source except DC, so a VU file updates both its detail
						// row and its download row.
						if(instrFileSource.ToUpper(CultureInfo.InvariantCulture) != "DC")
						{
							objSqlCommand.CommandText ="UPDATE KT_DOWNLOAD_FILES SET KF_SITE_CODE = " +  inintSiteCode.ToString() + ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

							intRowsAffected = objSqlCommand.ExecuteNonQuery();
							if ( intRowsAffected < 0)
							{
								blnUpdated = false;
								break;
							}
						}

						// Only the entry for inintImportID is resolved, and the chosen resolve
						// action is stored with it.
						objSqlCommand.CommandText = "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate(),KF_RESOLVE_ACTION = " + inintResolveAction.ToString() + " WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND KF_IMPORT_ID = " + inintImportID.ToString();
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

						intRowsAffected = objSqlCommand.ExecuteNonQuery();
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}

						// Counted inside the transaction, so the entry just set to Resolved is
						// already excluded. UPPER makes the match case-insensitive.
						objSqlCommand.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

						int intCount = Convert.ToInt32(objSqlCommand.ExecuteScalar());

						// The file's validation status becomes RESOLVED only when this was the
						// last open conflict. Otherwise intRowsAffected still holds the audit log
						// count checked above. Example: with two conflicts open, resolving one
						// leaves a count of 1 and the status unchanged; resolving the second gives
						// 0 and sets it.
						if(intCount == 0)
						{
							objSqlCommand.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_VALIDATION_STATUS = 'RESOLVED',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

							intRowsAffected = objSqlCommand.ExecuteNonQuery();
						}
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}


						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}
						if (blnUpdated == true)
						{
							break;
						}
					}	
                
					// Commit or rollback acts on the transaction begun in the loop's single pass.
					if (blnUpdated == true)
					{
						objSqlTransaction.Commit();
						return 0; // succesful on save vehicle
					}
					else
					{
						objSqlTransaction.Rollback ();
						return -1; // failure
					}	
				}
				else
				{return -614;}// data modified by other user
			}
			catch(Exception)
			{
				Logger.GetInstance().Log("Update Fails for New Vehicle", "SaveNewVehicle","DBImportWizard.cs");
				// Null when the exception came before BeginTransaction, as from the stamp query or
				// an unparsable date. In that case nothing is rolled back.
				if (objSqlTransaction != null)
				{
					if (objSqlTransaction != null) objSqlTransaction.Rollback();
				}
				return -618; //Faliure to update Vehicle
			}
		}
		
		/// <summary>
		/// Returns how many vehicles carry registration number instrVRN, with null matched as an
		/// empty string, or -616 on any error. The count is narrowed with Convert.ToInt16, so a
		/// count above 32767 overflows and also returns -616.
		/// </summary>
		public int  CheckVRNExists(string instrVRN)
		{
			try
			{  
				SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string strQuery = "SELECT COUNT(*) FROM KT_VEHICLE WHERE KF_VEH_REG_NO = @VRN";
				Logger.GetInstance().Log("Query = " + strQuery, "CheckVRNExists", "DBImportWizard");

				SqlCommand objSqlCommand = new SqlCommand(strQuery,objSqlConnection);
				objSqlCommand.Parameters.AddWithValue("@VRN", (object)instrVRN ?? string.Empty);
				return Convert.ToInt16(objSqlCommand.ExecuteScalar());
			}
			catch (SqlException sqlex)
			{
				Logger.GetInstance().Log("Error : " + sqlex.Message, "CheckVRNExists","DBImportWizard");
				return -616;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "CheckVRNExists","DBImportWizard");
				return -616;
			}					
		}
		
		/// <summary>
		/// Resolves a conflict for an existing vehicle without inserting one. It uses the same
		/// stamp check, single-pass loop and return codes as SaveNewVehicle, except that any
		/// exception returns -617. The download row's site code is updated for every source, DC
		/// included. For SV files with message code 203, the evaluation status is set instead of
		/// the validation status.
		/// </summary>
		public int UpdateVehicleConflictFiles(int inintSiteCode, int inintDownloadID, string instrFileSource, DateTime indtCurrentUpdateDate,  int inintImportID, int inintMessageCode)
		{
			SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
			SqlTransaction objSqlTransaction = null;
			
			try
			{  
				string strQuery = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();

				Logger.GetInstance().Log("Query = " + strQuery, "SaveNewVehicle", "DBImportWizard");
				SqlCommand objSqlCommand = new SqlCommand(strQuery, objSqlConnection);
				string strUpdateDate = Convert.ToString(objSqlCommand.ExecuteScalar());

				if( Convert.ToDateTime(strUpdateDate) == indtCurrentUpdateDate)
				{   
					int intRowsAffected;

					bool blnUpdated = true;
            
					while(true)
					{
						objSqlTransaction = objSqlConnection.BeginTransaction();
                
						objSqlCommand = new SqlCommand();
						objSqlCommand.Transaction = objSqlTransaction;
						objSqlCommand.Connection = objSqlTransaction.Connection;
                
						if(instrFileSource.ToUpper(CultureInfo.InvariantCulture) == "VU")
						{
							// For VU files, the passed site code is replaced by the site of the
							// vehicle whose registration number matches this download's VU detail,
							// taking the first row. With no match, Convert.ToInt32 of the null
							// scalar gives 0, so site code 0 is written to both the detail and the
							// download row.
							objSqlCommand.CommandText = "SELECT KT_VEHICLE.KF_SITE_CODE FROM KT_VEHICLE,KT_VUFILE_DETAIL WHERE KT_VUFILE_DETAIL.KF_VEH_REG_NO = KT_VEHICLE.KF_VEH_REG_NO and KT_VUFILE_DETAIL.KF_DOWNLOAD_ID=" + inintDownloadID.ToString();
							inintSiteCode = Convert.ToInt32(objSqlCommand.ExecuteScalar());
							objSqlCommand.CommandText ="UPDATE KT_VUFILE_DETAIL SET KF_SITE_CODE = " +  inintSiteCode.ToString() + ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

							intRowsAffected = objSqlCommand.ExecuteNonQuery();
							if ( intRowsAffected < 0)
							{
								blnUpdated = false;
								break;
							}
						}

						// Uses the looked-up site code for VU files and inintSiteCode as passed
						// for every other source.
						objSqlCommand.CommandText ="UPDATE KT_DOWNLOAD_FILES SET KF_SITE_CODE = " +  inintSiteCode.ToString() + ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

						intRowsAffected = objSqlCommand.ExecuteNonQuery();
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}

						// Unlike SaveNewVehicle, no resolve action is stored.
						objSqlCommand.CommandText = "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND KF_IMPORT_ID = " + inintImportID.ToString();
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

						intRowsAffected = objSqlCommand.ExecuteNonQuery();
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}

						objSqlCommand.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

						int intCount = Convert.ToInt32(objSqlCommand.ExecuteScalar());

						if(intCount == 0)
						{
							// Message code 203 on an SV file is resolved through
							// KF_EVALUATION_STATUS; every other case goes through
							// KF_VALIDATION_STATUS.
							if(instrFileSource.ToUpper(CultureInfo.InvariantCulture) == "SV" && inintMessageCode == 203)
							{
								objSqlCommand.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_EVALUATION_STATUS = 'RESOLVED',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							}
							else
							{
								objSqlCommand.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_VALIDATION_STATUS = 'RESOLVED',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							}
							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "SaveNewVehicle", "DBImportWizard");

							intRowsAffected = objSqlCommand.ExecuteNonQuery();
						}
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}


						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}
						if (blnUpdated == true)
							break;
					}	
                
					if (blnUpdated == true)
					{
						objSqlTransaction.Commit();
						return 0; // succesful on save vehicle
					}
					else
					{
						objSqlTransaction.Rollback ();
						return -1; // failure
					}	
				}
				else
				{return -614;}// data modified by other user
			}
			catch(Exception)
			{
				Logger.GetInstance().Log("Update Fails for existing Vehicle", "UpdateVehicleConflictFiles","DBImportWizard.cs");
				if (objSqlTransaction != null)
				{
					if (objSqlTransaction != null) objSqlTransaction.Rollback();
				}
				return -617; //Faliure to update Vehicle
			}
		}

		/// <summary>
		/// Returns the driver code stored for card instrDriverCardNo, taking the first row. With no
		/// card row the null scalar converts to 0. Any error returns -619, including a stored NULL
		/// driver code, which Convert.ToInt32 cannot convert.
		/// </summary>
		public int CheckDriverCardExists(string instrDriverCardNo)
		{
			try
			{  
				SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
										
				string strQuery = "SELECT KF_DRV_CODE FROM KT_DRIVER_CARD WHERE KF_DRIVERCARD_NO = @DriverCardNo";
				Logger.GetInstance().Log("Query = " + strQuery, "CheckDriverCardExists", "DBImportWizard");

				SqlCommand objSqlCommand = new SqlCommand(strQuery,objSqlConnection);
				objSqlCommand.Parameters.AddWithValue("@DriverCardNo", (object)instrDriverCardNo ?? string.Empty);
				return Convert.ToInt32(objSqlCommand.ExecuteScalar());
			}
			catch (SqlException sqlex)
			{
				Logger.GetInstance().Log("Error : " + sqlex.Message, "CheckDriverCardExists","DBImportWizard");
				return -619;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "CheckDriverCardExists","DBImportWizard");
				return -619;
			}			
		}

		/// <summary>
		/// Assigns driver inintDriverCode to a download and resolves audit entry inintImportID. For
		/// DC files, the site code and driver names are read from the database and written into the
		/// DC detail. The download row's site code is then set, and its validation status once no
		/// conflict is left. The stamp check, single-pass loop and return codes follow
		/// SaveNewVehicle, except that any exception returns -608.
		/// </summary>
		public int UpdateDCConflictFiles(int inintDriverCode, int inintSiteCode, int inintDownloadID, string instrFileSource, DateTime indtCurUpdateDate, int inintImportID)
		{
			SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
			SqlTransaction objSqlTransaction = null;
			
			try
			{  
				string strQuery = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();

				Logger.GetInstance().Log("Query = " + strQuery, "UpdateDCConflictFiles", "DBImportWizard");
				SqlCommand objSqlCommand = new SqlCommand(strQuery, objSqlConnection);
				string strUpdateDate = Convert.ToString(objSqlCommand.ExecuteScalar());

				if( Convert.ToDateTime(strUpdateDate) == indtCurUpdateDate)
				{   
					int intRowsAffected;

					bool blnUpdated = true;
            
					while(true)
					{
						objSqlTransaction = objSqlConnection.BeginTransaction();
                
						objSqlCommand = new SqlCommand();
						objSqlCommand.Transaction = objSqlTransaction;
						objSqlCommand.Connection = objSqlTransaction.Connection;

						if(instrFileSource.ToUpper(CultureInfo.InvariantCulture) == "DC")
						{
							// Site lookup order: first the DC detail already holding this driver
							// (first row), then, when that gives 0 from no row or a stored 0, the
							// driver's own site. Example: with no DC detail row for driver 12 the
							// first lookup gives 0, so the site comes from KT_DRIVER for driver
							// 12.
							objSqlCommand.CommandText = "SELECT KT_DCFILE_DETAIL.KF_SITE_CODE FROM KT_DCFILE_DETAIL WHERE KT_DCFILE_DETAIL.KF_DRV_CODE=" + inintDriverCode.ToString();
							inintSiteCode = Convert.ToInt32(objSqlCommand.ExecuteScalar());
							
							if(inintSiteCode == 0)
							{
								objSqlCommand.CommandText = "SELECT KT_DRIVER.KF_SITE_CODE FROM KT_DRIVER WHERE KT_DRIVER.KF_DRV_CODE=" + inintDriverCode.ToString();
								inintSiteCode = Convert.ToInt32(objSqlCommand.ExecuteScalar());
							}
							
							
							objSqlCommand.CommandText = "SELECT KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = " + inintDriverCode.ToString();

							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "UpdateDCConflictFiles", "DBImportWizard");
							// The loop keeps the last row's names. With no driver row both stay
							// null and are written as empty strings. The reader is closed before
							// the next statement, since a SqlConnection without multiple active
							// result sets cannot run another command while a reader is open.
							SqlDataReader objSqlDataReader = objSqlCommand.ExecuteReader();

							string strForName = null;
							string strSurName = null;
							if(objSqlDataReader.HasRows)
							{
								while(objSqlDataReader.Read())
								{
									strForName = objSqlDataReader[0].ToString();
									strSurName = objSqlDataReader[1].ToString();
								}
							}
							objSqlDataReader.Close();

							// Rewrites every DC detail row of this download with the driver's
							// code, names and site.
							objSqlCommand.CommandText = "UPDATE KT_DCFILE_DETAIL SET KF_FOR_NM = @ForName,KF_SUR_NM = @SurName" +
								",KF_DRV_CODE = " + inintDriverCode.ToString() + ",KF_SITE_CODE = " + inintSiteCode.ToString() + 
								",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "UpdateDCConflictFiles", "DBImportWizard");

							objSqlCommand.Parameters.AddWithValue("@ForName", (object)strForName ?? string.Empty);
							objSqlCommand.Parameters.AddWithValue("@SurName", (object)strSurName ?? string.Empty);
							intRowsAffected = objSqlCommand.ExecuteNonQuery();
							objSqlCommand.Parameters.Clear();
							if ( intRowsAffected < 0)
							{
								blnUpdated = false;
								break;
							}
						}

						// Runs for every source. For non-DC sources, inintSiteCode is used as
						// passed.
						objSqlCommand.CommandText ="UPDATE KT_DOWNLOAD_FILES SET KF_SITE_CODE = " +  inintSiteCode.ToString() + ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "UpdateDCConflictFiles", "DBImportWizard");

						intRowsAffected = objSqlCommand.ExecuteNonQuery();
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}

						objSqlCommand.CommandText = "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND KF_IMPORT_ID = " + inintImportID.ToString();
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "UpdateDCConflictFiles", "DBImportWizard");

						intRowsAffected = objSqlCommand.ExecuteNonQuery();
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}

						objSqlCommand.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
						Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "UpdateDCConflictFiles", "DBImportWizard");

						// Counted inside the transaction, after this entry was set to Resolved.
						int intCount = Convert.ToInt32(objSqlCommand.ExecuteScalar());

						if(intCount == 0)
						{
							objSqlCommand.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_VALIDATION_STATUS = 'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
							Logger.GetInstance().Log("Query = " + objSqlCommand.CommandText, "UpdateDCConflictFiles","DBImportWizard");

							intRowsAffected = objSqlCommand.ExecuteNonQuery();
						}
						if ( intRowsAffected < 0)
						{
							blnUpdated = false;
							break;
						}
						if (blnUpdated == true)
							break;
					}	
                
					if (blnUpdated == true)
					{
						objSqlTransaction.Commit();
						return 0;
					}
					else
					{
						objSqlTransaction.Rollback ();
						return -1; // failure
					}	
				}
				else
				{return -614;}// data modified by other user
			}
			catch(Exception)
			{
				Logger.GetInstance().Log("Update Fails for assign driver", "UpdateDCConflictFiles","DBImportWizard.cs");
				if (objSqlTransaction != null)
				{
					if (objSqlTransaction != null) objSqlTransaction.Rollback();
				}
				return -608; 
			}
		}

		/// <summary>
		/// Clears whichever of the download's evaluation and validation statuses reads CONFLICT,
		/// and marks audit entry iImportID Resolved, without counting the remaining conflicts.
		/// There is no loop, so a negative count only clears blnUpdated; all three statements still
		/// run, and then the transaction is rolled back and -1 returned. Returns 0, -614 on a
		/// changed stamp, and -608 on any exception, whose message is logged.
		/// </summary>
		public int UpdateProgressConflictFiles(int iDownloadID, DateTime dtCurUpdateDate,  int iImportID)
		{
			SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
			SqlTransaction objSqlTransaction = null;
			
			try
			{  
				string strQuery = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + iDownloadID.ToString();

				SqlCommand objSqlCommand = new SqlCommand(strQuery, objSqlConnection);
				string strUpdateDate = Convert.ToString(objSqlCommand.ExecuteScalar());

				if( Convert.ToDateTime(strUpdateDate) == dtCurUpdateDate)
				{   
					int intRowsAffected;

					bool blnUpdated = true;
            
					objSqlTransaction = objSqlConnection.BeginTransaction();
                
					objSqlCommand = new SqlCommand();
					objSqlCommand.Transaction = objSqlTransaction;
					objSqlCommand.Connection = objSqlTransaction.Connection;

					// The UPPER condition leaves a status other than CONFLICT untouched. Matching
					// no row gives 0, which is not a failure.
					objSqlCommand.CommandText = "Update KT_DOWNLOAD_FILES SET KF_EVALUATION_STATUS = NULL," + 
						"KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + iDownloadID.ToString() + " AND UPPER(KF_EVALUATION_STATUS)= 'CONFLICT'";
					intRowsAffected = objSqlCommand.ExecuteNonQuery();
					if ( intRowsAffected < 0)
					{
						blnUpdated = false;
					}

					// Cleared independently of the evaluation status, so a file with both statuses
					// at CONFLICT has both set to NULL.
					objSqlCommand.CommandText = "Update KT_DOWNLOAD_FILES SET KF_VALIDATION_STATUS = NULL," + 
						"KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + iDownloadID.ToString() + " AND UPPER(KF_VALIDATION_STATUS)= 'CONFLICT'";
					intRowsAffected = objSqlCommand.ExecuteNonQuery();
					if ( intRowsAffected < 0)
					{
						blnUpdated = false;
					}
					

					objSqlCommand.CommandText = "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + iDownloadID.ToString() + " AND KF_IMPORT_ID = " + iImportID.ToString();
					intRowsAffected = objSqlCommand.ExecuteNonQuery();
					if ( intRowsAffected < 0)
					{
						blnUpdated = false;
					}

					if (blnUpdated == true)
					{
						objSqlTransaction.Commit();
						return 0;
					}
					else
					{
						objSqlTransaction.Rollback ();
						return -1; // failure
					}	
				}
				else
				{return -614;}// data modified by other user
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log(ex.Message, "UpdateProgressConflictFiles","DBImportWizard.cs");
				if (objSqlTransaction != null)
				{
					if (objSqlTransaction != null) objSqlTransaction.Rollback();
				}
				return -608; 
			}
		}

		/// <summary>
		/// Fills a new dsIWOptions table KT_PARAM_SETTINGS with the code-17 import wizard
		/// parameters of operator code '0'. Returns 0, the SQL Server error number on a
		/// SqlException, or -602 otherwise. SaveOptions picks its stamp row from this result by
		/// position.
		/// </summary>
		public int GetImportWizardOptions(string strUserID,  ref DataSet dsIWOptions)
		{
			try
			{  
				// Get Import Wizard Options from Param Settings table
				SqlConnection objSqlConnection = null;
				objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string strQuery ="SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE a.KF_PARAM_CODE = '17' AND a.KF_OPER_CODE = '0'";

				SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter( strQuery, objSqlConnection );
				dsIWOptions = new DataSet();

				// FillSchema first gives the table the source's column types and key, then Fill
				// loads the rows.
				objSqlDataAdapter.FillSchema(dsIWOptions, SchemaType.Source, "KT_PARAM_SETTINGS");
				objSqlDataAdapter.Fill(dsIWOptions, "KT_PARAM_SETTINGS");

				return 0;
			}
			catch (SqlException sqlex)
			{
				Logger.GetInstance().Log("Error :" + sqlex.Message, "GetImportWizardOptions","DBImportWizard");
				// SQL Server error numbers are positive, so callers can tell them apart from the
				// negative codes.
				return sqlex.Number;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message, "GetImportWizardOptions","DBImportWizard");
				return -602;
			}
		}

		/// <summary>
		/// Fills dsIWOptions with the import wizard's archive options of the operator (parameter
		/// code 19), ordered by name, so that the driver card option comes first. Returns 0, the
		/// SQL Server error number on a SqlException, and -602 otherwise.
		/// </summary>
		public int GetImportWizardArchiveOptions(string strUserID, ref DataSet dsIWOptions)
		{
			try
			{
				SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// Sorted by name, the six names come out as DCProcNewAutoArchive, VUArchiveBlock,
				// VUEventFaultBlockArchive, VUProcNewAutoArchive, VUSpeedBlockArchive,
				// VUTechnicalBlockArchive when all are stored. Row 2, the one SaveIWizardArchVU
				// checks, is therefore VUEventFaultBlockArchive.
				string strQuery = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE a.KF_PARAM_CODE = 19 AND a.KF_OPER_CODE = @OperCode " +
					"AND a.KF_PARAM_NAME IN ('DCProcNewAutoArchive','VUProcNewAutoArchive','VUArchiveBlock','VUSpeedBlockArchive','VUEventFaultBlockArchive','VUTechnicalBlockArchive') ORDER BY a.KF_PARAM_NAME";
				Logger.GetInstance().Log("Query = " + strQuery, "GetImportWizardArchiveOptions", "DBImportWizard");
				SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(strQuery, objSqlConnection);
				// A null operator code is bound as an empty string, the same value SaveOptions
				// writes for a null strUserID.
				objSqlDataAdapter.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);
				dsIWOptions = new DataSet();
				objSqlDataAdapter.Fill(dsIWOptions, "KT_PARAM_SETTINGS");
				return 0;
			}
			catch (SqlException sqlex)
			{
				Logger.GetInstance().Log("Error :" + sqlex.Message, "GetImportWizardArchiveOptions", "DBImportWizard");
				return sqlex.Number;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message, "GetImportWizardArchiveOptions", "DBImportWizard");
				return -602;
			}
		}

		/// <summary>
		/// Saves the driver card tab of the import wizard options (parameter code 17, read by
		/// GetImportWizardOptions). Return codes as in SaveOptions.
		/// </summary>
		public int SaveIWizardDC(string strUserID, VOImportWizardOptions voOptions)
		{
			// Stamp row 0 of the code-17 rows. Names and values are paired by position, so both
			// arrays must keep the same order.
			return SaveOptions("SaveIWizardDC", "17", "0", voOptions.dtIWopt, 0,
				new string[] { "DCProcNewDCAuto", "DCContAct", "DCEvents", "DCFaults", "DCBirthDate", "DCDriveLic", "DCPromptUnknownVeh", "DCAssignBlkVeh",
					"DCIgnoreUnknownVeh", "DCAutoAdjChart", "DCAutoAdjChartval", "DCMaxShiftVal", "DCIncludSucc", "DCAddUnDriver", "DCAddUnVehicle" },
				new object[] { voOptions.autoProcessNewDCFiles, voOptions.ImportDCCtrlActivities, voOptions.ImportDCEvents, voOptions.ImportDCFaults, voOptions.updateBirtDate,
					voOptions.updatedriverLisc, voOptions.unknownVehPrompt, voOptions.unknownVehAssignBlank, voOptions.unknownVehIgnore, voOptions.autoAdjustChartDC,
					voOptions.minDCChartAdjust, voOptions.maxDCChartadjust, voOptions.includeSuccessDCfiles, voOptions.addUnknownDriverDC, voOptions.unknownVehicleAddDC });
		}

		/// <summary>
		/// Saves the VU tab of the code-17 options under operator code '0', checking the stamp at
		/// row 19 of GetImportWizardOptions' result.
		/// </summary>
		public int SaveIWizardVU(string strUserID, VOImportWizardOptions voOptions)
		{
			return SaveOptions("SaveIWizardVU", "17", "0", voOptions.dtIWopt, 19,
				new string[] { "VUProcNewVUAuto", "VUContAct", "VUEvents", "VUFaults", "VUPromptUnknownDriv", "VUIgnoreUnknownDriv", "VUIncludSucc", "VUAddUnVehicle",
					"VUIgnoreDrvCardAct", "VUIgnoreDrvCardActVal", "VUAddUnDriver" },
				new object[] { voOptions.autoProcessNewVUFiles, voOptions.ImportVUCtrlActivities, voOptions.ImportVUEvents, voOptions.ImportVUFaults, voOptions.unknownDrivPrompt,
					voOptions.unknownDrivIgnore, voOptions.includeSuccessVUfiles, voOptions.addUnknownVehicleVU, voOptions.ignDrvActVU, voOptions.ignDrvActVUVal, voOptions.unknownDriverAddVU });
		}

		/// <summary>
		/// Saves the SV tab of the code-17 options under operator code '0', checking the stamp at
		/// row 15.
		/// </summary>
		public int SaveIWizardSV(string strUserID, VOImportWizardOptions voOptions)
		{
			return SaveOptions("SaveIWizardSV", "17", "0", voOptions.dtIWopt, 15,
				new string[] { "SVProcNewAuto", "SVPromptUnknownDriv", "SVIgnoreUnknownDriv", "SVIncludSucc", "SVSplDataBlock", "SVDetailedDataBlock" },
				new object[] { voOptions.processNewSVfiles, voOptions.unknownSVDrivPrompt, voOptions.unknownSVDrivIgnore, voOptions.successSV, voOptions.bspecialDataBlkSV, voOptions.bdetailedDataBlkSV });
		}

		/// <summary>
		/// Saves the DC archive option (code 19) under operator code strUserID. Row 0 of the sorted
		/// archive result is DCProcNewAutoArchive when that name is stored.
		/// </summary>
		public int SaveIWizardArchDC(string strUserID, VOImportArchiveOptions voOptions)
		{
			return SaveOptions("SaveIWizardArchDC", "19", strUserID, voOptions.dtIWAOpt, 0,
				new string[] { "DCProcNewAutoArchive" }, new object[] { voOptions.ProcessNewDCFilesAuto });
		}

		/// <summary>
		/// Saves the five VU archive options under operator code strUserID, checking row 2 of the
		/// sorted archive result.
		/// </summary>
		public int SaveIWizardArchVU(string strUserID, VOImportArchiveOptions voOptions)
		{
			return SaveOptions("SaveIWizardArchVU", "19", strUserID, voOptions.dtIWAOpt, 2,
				new string[] { "VUProcNewAutoArchive", "VUArchiveBlock", "VUSpeedBlockArchive", "VUEventFaultBlockArchive", "VUTechnicalBlockArchive" },
				new object[] { voOptions.ProcessNewVUFilesAuto, voOptions.VUArchiveBlock, voOptions.VUSpeedBlock, voOptions.VUEventFaultBlock, voOptions.VUTechnicalBlock });
		}

		/// <summary>
		/// Writes the named parameters of one options tab in one transaction, adding a name that is
		/// not stored yet. dtStamp is the update date the page read from row iStampRow of its
		/// options (to the second); when that row's date differs now, another save came first,
		/// nothing is written and -613 is returned. Returns 0, -613, the SQL Server error number on a
		/// SqlException, and -602 otherwise.
		/// </summary>
		private int SaveOptions(string strMethod, string strParamCode, string strOperCode, DateTime dtStamp, int iStampRow, string[] arNames, object[] arValues)
		{
			SqlTransaction objTrans = null;
			try
			{
				Logger.GetInstance().Log("Enter Function", strMethod, "DBImportWizard");
				// The options as the page reads them; the stamp is compared through its text, as
				// the page reads it.
				DataSet dsOptions = new DataSet();
				// Code "17" goes to GetImportWizardOptions; any other code goes to
				// GetImportWizardArchiveOptions with strOperCode. A reader's nonzero result is
				// returned unchanged.
				int iResult = strParamCode == "17" ? GetImportWizardOptions(strOperCode, ref dsOptions) : GetImportWizardArchiveOptions(strOperCode, ref dsOptions);
				if (iResult != 0)
					return iResult;
				// ToString then ToDateTime drops fractions of a second, so a stamp the page read
				// the same way compares equal. If the result has fewer than iStampRow + 1 rows,
				// indexing throws and -602 is returned before a transaction exists.
				if (Convert.ToDateTime(dsOptions.Tables["KT_PARAM_SETTINGS"].Rows[iStampRow]["KF_UPDATE_DATE"].ToString()).CompareTo(dtStamp) != 0)
					return -613;
				SqlConnection objSqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				objTrans = objSqlConnection.BeginTransaction();
				SqlCommand objCommand;
				// One timestamp serves all rows, so every parameter of the tab ends with the same
				// update date, whichever row the page checks on its next save.
				DateTime dtNow = DateTime.Now;
				// Names and values are paired by index. A values array shorter than the names
				// array throws, which rolls back the writes already made and returns -602.
				for (int i = 0; i < arNames.Length; i++)
				{
					objCommand = new SqlCommand("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = @Value, KF_UPDATE_USER = @User, KF_UPDATE_DATE = @Now WHERE KF_PARAM_CODE = @Code AND KF_OPER_CODE = @OperCode AND KF_PARAM_NAME = @Name", objSqlConnection, objTrans);
					objCommand.Parameters.AddWithValue("@Value", Convert.ToString(arValues[i]));
					objCommand.Parameters.AddWithValue("@User", Globals.UserCode);
					objCommand.Parameters.AddWithValue("@Now", dtNow);
					objCommand.Parameters.AddWithValue("@Code", strParamCode);
					objCommand.Parameters.AddWithValue("@OperCode", strOperCode ?? string.Empty);
					objCommand.Parameters.AddWithValue("@Name", arNames[i]);
					// Zero rows updated means the name is not stored yet for this code and
					// operator, so the same command inserts it with its parameters unchanged.
					if (objCommand.ExecuteNonQuery() == 0)
					{
						objCommand.CommandText = "INSERT INTO KT_PARAM_SETTINGS (KF_PARAM_CODE, KF_PARAM_NAME, KF_OPER_CODE, KF_PARAM_VALUE, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (@Code, @Name, @OperCode, @Value, @User, @Now)";
						objCommand.ExecuteNonQuery();
					}
				}
				objTrans.Commit();
				return 0;
			}
			catch (SqlException sqlex)
			{
				// Rolls back before logging, so no part of the tab is committed. objTrans is null
				// when the failure came before BeginTransaction, such as in the stamp check.
				if (objTrans != null) objTrans.Rollback();
				Logger.GetInstance().Log("Error :" + sqlex.Message, strMethod, "DBImportWizard");
				return sqlex.Number;
			}
			catch (Exception ex)
			{
				if (objTrans != null) objTrans.Rollback();
				Logger.GetInstance().Log("Error :" + ex.Message, strMethod, "DBImportWizard");
				return -602;
			}
		}
	}
}
