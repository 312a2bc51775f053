/*
 * Data-access methods of DBMaster behind the vehicle equipment screens and their lookup lists.
 * UpdateEquipmentTab first checks that the vehicle's stored timestamp still equals
 * Globals.strTimeStamp_Vehicle, then runs one to three UPDATEs, chosen by iFlag, inside a single
 * transaction, and commits only when each of them touches exactly one row. The Fill and Load
 * methods clear a caller-supplied DataSet and fill it on the connection from DBConn, and
 * LoadEquipmentInfo then rewrites some cells with localized text from ResourceHandler. Each public
 * method logs any exception and returns a method-specific negative code instead of throwing. The
 * instance fields m_command, m_UpdateEquipmentQry and m_daParamSettings are overwritten by each
 * call that uses them.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBMaster
	{
		/// <summary>
		/// Turns a null value into an empty string, so the statement receives '' rather than a
		/// parameter whose value is null. A null VO property therefore writes or compares an empty
		/// string.
		/// </summary>
		private static void AddTextParameter(SqlCommand command, string name, string value)
		{
			command.Parameters.AddWithValue(name, value == null ? "" : value);
		}

		/// <summary>
		/// Returns 0 on commit, -201 when the stored timestamp differs from the one loaded earlier,
		/// -200 when no timestamp row exists, and -185 or -181 when an update fails. iFlag 1
		/// updates tachograph details plus the equipment comment, 2 updates only the comment, and
		/// any other value updates the DTCO details and the equipment dates.
		/// </summary>
		public int UpdateEquipmentTab(ref VOVehicle inVOVehicle, int iFlag)
		{			
			SqlTransaction m_trans = null;
			DataSet dsVehicle = new DataSet();
			try
			{
				// If this yields no rows, every branch below is skipped and the method falls
				// through to -200.
				GetVehicleTimeStamp(inVOVehicle.VehicleCode, ref dsVehicle);
				if (dsVehicle.Tables[0].Rows.Count > 0)
				{					
					DateTime dtCheckTimeStamp = System.Convert.ToDateTime(dsVehicle.Tables[0].Rows[0][0].ToString());
					// Optimistic concurrency: both values pass through Convert.ToDateTime under
					// the current culture, and any difference returns -201 before a transaction is
					// opened.
					if (dtCheckTimeStamp.CompareTo(System.Convert.ToDateTime(Globals.strTimeStamp_Vehicle)) != 0)					
						return -201;
					else
					{
						SqlConnection lcon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
						// Every command below must set Transaction to this object, because ADO.NET
						// refuses to execute a command on a connection with a pending local
						// transaction unless the command is enlisted in it.
						m_trans = lcon.BeginTransaction();
						int AffectedRows = 0;
						if(iFlag == 1) //tacho
						{							
							m_UpdateEquipmentQry = "update kt_vehicle_tco_details set kf_two_drv_tco = ";
							// The match is case-sensitive, so "True" or "1" writes 0 into
							// kf_two_drv_tco.
							if(inVOVehicle.DriverTachograph == "true")
								m_UpdateEquipmentQry += "1,";
							else
								m_UpdateEquipmentQry += "0,";
							m_UpdateEquipmentQry += "kf_tco_id = @TachographType, kf_used_tco_chart = @UsedTachographChart,kf_meas_range = @MeasuringRange, kf_cons_recording = @ConsumptionRecording, kf_update_user = @UserCode,kf_update_date = Convert(datetime, getdate(),103) where kf_veh_code = @VehicleCode";

							Logger.GetInstance().Log("Query = "+m_UpdateEquipmentQry,"UpdateEquipmentTab","DBMaster");

							m_command = new SqlCommand();
							m_command.Transaction = m_trans;
							m_command.CommandText = m_UpdateEquipmentQry;
							m_command.Connection = m_trans.Connection;
							AddTextParameter(m_command, "@TachographType", inVOVehicle.TachographType);
							AddTextParameter(m_command, "@UsedTachographChart", inVOVehicle.UsedTachographChart);
							AddTextParameter(m_command, "@MeasuringRange", inVOVehicle.MeasuringRange);
							AddTextParameter(m_command, "@ConsumptionRecording", inVOVehicle.ConsumptionRecording);
							AddTextParameter(m_command, "@UserCode", Globals.UserCode);
							AddTextParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
							AffectedRows = m_command.ExecuteNonQuery();
							
							// Exactly one row must change. Zero rows (no tachograph details row
							// for the vehicle) or more than one rolls back the whole transaction
							// with -185.
							if(AffectedRows == 1)
							{
								// The subquery maps the description to its type code. If no master
								// row has that description, the subquery yields null, no row
								// matches, and the transaction rolls back. If several rows match,
								// SQL Server raises an error that the catch turns into -185.
								m_UpdateEquipmentQry = "update kt_vehicle_equipment set kf_equipment_comment = @EquipmentComments,kf_update_user=@UserCode where kf_veh_code = @VehicleCode and KF_EQUIP_TYPE_CODE = (select KF_EQUIP_TYPE_CODE from KT_EQUIPMENT_MASTER where KF_EQUIP_TYPE_DESC = @EquipmentType)";

								Logger.GetInstance().Log("Query = "+m_UpdateEquipmentQry,"UpdateEquipmentTab","DBMaster");

								m_command = new SqlCommand();
								m_command.Transaction = m_trans;
								m_command.CommandText = m_UpdateEquipmentQry;
								m_command.Connection = m_trans.Connection;
								AddTextParameter(m_command, "@EquipmentComments", inVOVehicle.EquipmentComments);
								AddTextParameter(m_command, "@UserCode", Globals.UserCode);
								AddTextParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
								AddTextParameter(m_command, "@EquipmentType", inVOVehicle.EquipmentType);
								AffectedRows = m_command.ExecuteNonQuery();

								if(AffectedRows == 1)
								{
									m_trans.Commit();
									return 0; 
								}
								else
								{
									m_trans.Rollback();
									return -185; 
								}
							}
							else
							{
								m_trans.Rollback();
								return -185; 
							}
						}												
						else if(iFlag == 2)//other components
						{
							// This is the same comment update as the tachograph branch's second
							// step, run alone. It still commits only on exactly one affected row.
							m_UpdateEquipmentQry = "update kt_vehicle_equipment set kf_equipment_comment = @EquipmentComments,kf_update_user=@UserCode where kf_veh_code = @VehicleCode and KF_EQUIP_TYPE_CODE = (select KF_EQUIP_TYPE_CODE from KT_EQUIPMENT_MASTER where KF_EQUIP_TYPE_DESC = @EquipmentType)";

							Logger.GetInstance().Log("Query = "+m_UpdateEquipmentQry,"UpdateEquipmentTab","DBMaster");

							m_command = new SqlCommand();
							m_command.Transaction = m_trans;
							m_command.CommandText = m_UpdateEquipmentQry;
							m_command.Connection = m_trans.Connection;
							AddTextParameter(m_command, "@EquipmentComments", inVOVehicle.EquipmentComments);
							AddTextParameter(m_command, "@UserCode", Globals.UserCode);
							AddTextParameter(m_command, "@VehicleCode", inVOVehicle.VehicleCode);
							AddTextParameter(m_command, "@EquipmentType", inVOVehicle.EquipmentType);
							AffectedRows = m_command.ExecuteNonQuery();

							if(AffectedRows == 1)
							{
								m_trans.Commit();
								return 0; 
							}
							else
							{
								m_trans.Rollback();
								return -185; 
							}
						}
						else ////Digital Tacho or DTCO VU
						{
							// Reached for any iFlag other than 1 or 2, for example 0 or 3.
							m_UpdateEquipmentQry = null;
							m_UpdateEquipmentQry = "update KT_VEHICLE_DTCO_DETAILS set KF_SPEED_PROFILE = ";
							// This statement is keyed by DTCOID, not by vehicle code, so the VO
							// must carry the DTCO id of the row being edited.
							m_UpdateEquipmentQry += "@SpeedProfile, KF_RPM_PROFILE = @RPMProfile, KF_STATUS1 = @StatusOne, KF_STATUS1_VALUE = @StatusOneValue, KF_STATUS2 = @StatusTwo, KF_STATUS2_VALUE = @StatusTwoValue, KF_UPDATE_USER = @UserCode, KF_UPDATE_DATE = convert(datetime, getdate(),103) where KF_DTCO_ID = @DTCOID";

							Logger.GetInstance().Log("Query = "+m_UpdateEquipmentQry,"UpdateEquipmentTab","DBMaster");

							m_command = new SqlCommand();
							m_command.Transaction = m_trans;
							m_command.CommandText = m_UpdateEquipmentQry;
							m_command.Connection = m_trans.Connection;
							AddTextParameter(m_command, "@SpeedProfile", inVOVehicle.SpeedProfile);
							AddTextParameter(m_command, "@RPMProfile", inVOVehicle.RPMProfile);
							AddTextParameter(m_command, "@StatusOne", inVOVehicle.StatusOne);
							AddTextParameter(m_command, "@StatusOneValue", inVOVehicle.StatusOneValue);
							AddTextParameter(m_command, "@StatusTwo", inVOVehicle.StatusTwo);
							AddTextParameter(m_command, "@StatusTwoValue", inVOVehicle.StatusTwoValue);
							AddTextParameter(m_command, "@UserCode", Globals.UserCode);
							AddTextParameter(m_command, "@DTCOID", inVOVehicle.DTCOID);
							AffectedRows = m_command.ExecuteNonQuery();

							if(AffectedRows == 1)
							{
								// Runs before the dates are written and is given the open
								// transaction, so it shares this unit of work.
								CheckStartDate(m_trans, inVOVehicle);
                                m_UpdateEquipmentQry = null;
                                m_UpdateEquipmentQry = "update kt_vehicle_equipment set KF_START_DATE = Convert(datetime,'";
								System.DateTime tempdt = inVOVehicle.DTCOStartDate;
                                // The start date is round-tripped through its short-date text
                                // under the current culture. This passes it through the same
                                // StringToDate parser that the end date uses below.
                                tempdt = Common.CommonFunctions.StringToDate(tempdt.ToShortDateString());
                                // The date is embedded as dd/MM/yyyy text and read back with SQL
                                // Server style 103, which is day/month/year. The text format and
                                // the style number must stay paired, or day and month swap.
                                m_UpdateEquipmentQry += tempdt.ToString("dd/MM/yyyy") + "',103),";
								// A null DTCOEndDate, or blank or whitespace-only text, clears the
								// end date to null.
								if(inVOVehicle.DTCOEndDate == null || inVOVehicle.DTCOEndDate.Trim() == "")
								{
									m_UpdateEquipmentQry += "KF_END_DATE = null where KF_DTCO_ID = @DTCOID";	
								}
								else
								{
									// The end date arrives as text and is parsed by StringToDate.
									// A string it cannot parse raises an exception, which rolls
									// back and returns -185.
									tempdt = Common.CommonFunctions.StringToDate(inVOVehicle.DTCOEndDate);
                                    m_UpdateEquipmentQry += "KF_END_DATE = Convert(datetime,'" + tempdt.ToString("dd/MM/yyyy") + "',103)" + "where KF_DTCO_ID = @DTCOID";
								}

								Logger.GetInstance().Log("Query = "+m_UpdateEquipmentQry,"UpdateEquipment","DBMaster");

								m_command = new SqlCommand();
								m_command.Transaction = m_trans;
								m_command.CommandText = m_UpdateEquipmentQry;
								m_command.Connection = m_trans.Connection;
								AddTextParameter(m_command, "@DTCOID", inVOVehicle.DTCOID);
								AffectedRows = m_command.ExecuteNonQuery();

							    // A failed date update returns -181, a code distinct from the -185
							    // that the earlier steps return.
							    if(AffectedRows == 1)
							    {
								    m_trans.Commit();
								    return 0; 
							    }
							    else
							    {
								    m_trans.Rollback();
								    return -181; 
							    }
							}
							else
							{
								m_trans.Rollback();
								return -185; 
							}
						}						
					}
				}
				// Reached only when GetVehicleTimeStamp returned no row for the vehicle.
				return -200; 
			}
			catch (SqlException sqle)
			{
				// m_trans is still null when the failure occurs before BeginTransaction, for
				// example while converting the timestamps. In that case there is nothing to roll
				// back.
				if(m_trans != null)
					m_trans.Rollback();
				Logger.GetInstance().Log("Error : "+sqle.Message,"UpdateEquipmentTab","DBMaster");
				return -185;
			}
			catch (Exception e)
			{
				if(m_trans != null)
					m_trans.Rollback();
				Logger.GetInstance().Log("Error : "+e.Message,"UpdateEquipmentTab","DBMaster");
				return -185;
			}				
		}//Update

		/// <summary>
		/// Fills the DataSet with the kf_param_value entries for one code and name pair. Callers
		/// read the table named "kt_app_param_settings". The ordering is textual, so "10" sorts
		/// before "9".
		/// </summary>
		public int FillMasterCombo(string inParamCode, string inParamName, ref DataSet dsFillCombo)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// Clear removes the rows of every table already in the DataSet but keeps their
				// schema, so repeated calls do not append duplicates.
				dsFillCombo.Clear();
				string SqlQry = "select kf_param_value from kt_app_param_settings where kf_param_code = @ParamCode and kf_param_name = @ParamName order by kf_param_value";

				Logger.GetInstance().Log("Query = "+SqlQry,"FillMasterCombo","DBMaster");

				m_daParamSettings = new SqlDataAdapter(SqlQry,con);                    
				AddTextParameter(m_daParamSettings.SelectCommand, "@ParamCode", inParamCode);
				AddTextParameter(m_daParamSettings.SelectCommand, "@ParamName", inParamName);
				m_daParamSettings.Fill(dsFillCombo,"kt_app_param_settings");
				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"FillMasterCombo","DBMaster");
				return -186;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"FillMasterCombo","DBMaster");
				return -186;
			}
		}

		public int FillTCOTypeCombo(ref DataSet dsFillCombo)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                dsFillCombo.Clear();
                // ORDER BY 2 sorts on KF_TCO_ID, the second selected column. The rows land in a
                // table named "kt_app_param_settings", which is the name callers must read, even
                // though the source is the tachograph type table.
                string SqlQry = "Select KF_TCO_TYPE,KF_TCO_ID from KT_TACHOGRAPH_TYPES order by 2";
				
				Logger.GetInstance().Log("Query = "+SqlQry,"FillMasterCombo","DBMaster");

				m_daParamSettings = new SqlDataAdapter(SqlQry,con);                    
				m_daParamSettings.Fill(dsFillCombo,"kt_app_param_settings");
				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"FillMasterCombo","DBMaster");
				return -186;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"FillMasterCombo","DBMaster");
				return -186;
			}
		}

		public int FillChartSpecsCombo(ref DataSet dsFillCombo)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                dsFillCombo.Clear();
                // Ordered by the second column, the description, so the list appears
                // alphabetically while the code travels with each row.
                string SqlQry = "Select KF_CHART_SPEC_CODE,KF_CHART_SPEC_DESC from KT_CHART_SPECIFICATION_MASTER order by 2";
				
				Logger.GetInstance().Log("Query = "+SqlQry,"FillChartSpecsCombo","DBMaster");

				m_daParamSettings = new SqlDataAdapter(SqlQry,con);                    
				m_daParamSettings.Fill(dsFillCombo,"KT_CHART_SPECIFICATION_MASTER");
				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"FillChartSpecsCombo","DBMaster");
				return -186;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"FillChartSpecsCombo","DBMaster");
				return -186;
			}
		}

		public int FillMeasuringRangeCombo(string inParamCode, string inParamName, ref DataSet dsFillCombo)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				dsFillCombo.Clear();
				// The alias reuses the column name, so ORDER BY sorts the integer cast: 5, 10, 100
				// rather than 10, 100, 5. A value that cannot be cast to int makes the query fail,
				// and the method returns -187.
				string SqlQry = "select cast(kf_param_value as int) as kf_param_value  from kt_app_param_settings where kf_param_code =@ParamCode and kf_param_name = @ParamName order by kf_param_value";

				Logger.GetInstance().Log("Query = "+SqlQry,"FillMeasuringRangeCombo","DBMaster");

				m_daParamSettings = new SqlDataAdapter(SqlQry,con);                    
				AddTextParameter(m_daParamSettings.SelectCommand, "@ParamCode", inParamCode);
				AddTextParameter(m_daParamSettings.SelectCommand, "@ParamName", inParamName);
				m_daParamSettings.Fill(dsFillCombo,"kt_app_param_settings");
				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"FillMeasuringRangeCombo","DBMaster");
				return -187;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"FillMeasuringRangeCombo","DBMaster");
				return -187;
			}
		}
		
		/// <summary>
		/// Returns the type code whose description matches case-insensitively after trimming. No
		/// match makes Rows[0] throw, which returns -188, so callers must treat -188 as failure and
		/// not as a code.
		/// </summary>
		public int GetEquipmentTypeCode(string strEquipmentType, ref SqlTransaction m_trans)
		{
			try
			{		
				SqlDataAdapter daLocalEquipmentType;
				DataSet dsLocalEquipmentType = new DataSet();

				SqlConnection lcon;
				lcon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string SqlQry = "SELECT KF_EQUIP_TYPE_CODE FROM KT_EQUIPMENT_MASTER WHERE UPPER(LTRIM(RTRIM(KF_EQUIP_TYPE_DESC)))=UPPER(LTRIM(RTRIM(@EquipmentType)))";

				Logger.GetInstance().Log("Query = "+SqlQry,"GetEquipmentTypeCode","DBMaster");
				
				daLocalEquipmentType = new SqlDataAdapter(SqlQry,lcon);                    
				// The supplied transaction is attached because the shared connection may have a
				// pending transaction, and the fill would then be refused without it. The ref
				// parameter is never reassigned.
				daLocalEquipmentType.SelectCommand.Transaction = m_trans;
				AddTextParameter(daLocalEquipmentType.SelectCommand, "@EquipmentType", strEquipmentType);
				daLocalEquipmentType.Fill(dsLocalEquipmentType,"KT_EQUIPMENT_MASTER");

				return Convert.ToInt32(dsLocalEquipmentType.Tables["KT_EQUIPMENT_MASTER"].Rows[0].ItemArray[0].ToString());   
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"GetEquipmentTypeCode","DBMaster");
				return -188;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"GetEquipmentTypeCode","DBMaster");
				return -188;
			}
		}		

		/// <summary>
		/// Loads every equipment row for the vehicle and then localizes it in place. RowID starts
		/// as a NULL placeholder and is filled with each row's position. Comments initially carries
		/// KF_UPDATE_USER, not a comment. Returns 0, or -189 on any error.
		/// </summary>
		public int LoadEquipmentInfo(int inVehicleCode, ref DataSet dsVehEquipment)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");			
				dsVehEquipment.Clear();

				string DTCO_Active = ResourceHandler.GetValue("DTCO.Active",Globals.GetInstance().Culture);
				string DTCO_Inactive = ResourceHandler.GetValue("DTCO.Inactive",Globals.GetInstance().Culture);
            
				// The vehicle code is concatenated as an int, so only its digits reach the SQL
				// text. The rows come back ordered by type code, then start date.
				string SqlQry = "select a.KF_EQUIP_TYPE_DESC as EquipType, b.KF_START_DATE, b.KF_END_DATE, b.KF_EQUIPMENT_COMMENT, NULL as RowID, b.KF_DTCO_ID, a.KF_EQUIP_TYPE_DESC,b.KF_UPDATE_USER as Comments from KT_EQUIPMENT_MASTER a, KT_VEHICLE_EQUIPMENT b where a.KF_EQUIP_TYPE_CODE = b.KF_EQUIP_TYPE_CODE and b.KF_VEH_CODE = "+inVehicleCode+" order by a.KF_EQUIP_TYPE_CODE, b.KF_START_DATE";

				Logger.GetInstance().Log("Query = "+SqlQry,"LoadEquipmentInfo","DBMaster");

				SqlDataAdapter da = new SqlDataAdapter(SqlQry, con);
				da.Fill(dsVehEquipment, "KT_EQUIPMENT_MASTER");

				for(int i=0; i<dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count; i++)
				{
					// For rows last updated by the user "SERVICE" (any case), the comment is
					// treated as a resource suffix. It is replaced by the "DTCO." lookup only when
					// that lookup returns non-empty text.
					if(dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["Comments"].ToString().ToUpper(CultureInfo.InvariantCulture).Equals("SERVICE"))
					{
						string str1 = ResourceHandler.GetValue("DTCO."+dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["KF_EQUIPMENT_COMMENT"],Globals.GetInstance().Culture);

						if(str1 != "")
							dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["KF_EQUIPMENT_COMMENT"] = str1;
					}

					// This test runs on KF_EQUIP_TYPE_DESC, which stays untranslated, and not on
					// EquipType, which is localized below. For DTCO rows, Comments then receives
					// the possibly localized comment instead of the user name.
					if(dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["KF_EQUIP_TYPE_DESC"].ToString().ToUpper(CultureInfo.InvariantCulture).Equals("DIGITAL TACHOGRAPH (DTCO)"))
						dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["Comments"] = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["KF_EQUIPMENT_COMMENT"];
					
					//Row ID addition
					dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["RowID"] = i;

					// Only EquipType is localized. The raw description column is kept so the
					// comparisons above still work in any culture.
					dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["EquipType"] = ResourceHandler.GetValue("Equipment."+dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i]["KF_EQUIP_TYPE_DESC"],Globals.GetInstance().Culture);
				}
				// Columns["EquipType"].ToString() yields the column name, so the default view
				// sorts by the localized type name. RowID still records each row's position in the
				// database order.
				dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].DefaultView.Sort = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Columns["EquipType"].ToString();
				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"LoadEquipmentInfo","DBMaster");
				return -189;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"LoadEquipmentInfo","DBMaster");
				return -189;
			}			
		}

		public int FillAssignedDrivers(string instrSiteName, ref DataSet dsSiteDrivers)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");			
				dsSiteDrivers.Clear();

				// The site code returned by GetSiteCode is concatenated into the SQL text. The
				// default view is then sorted by DriverCode, and an error returns -190.
				string SqlQry = "select kf_drv_id_no as DriverCode, kf_sur_nm as Surname,kf_for_nm as Forename,kf_hiring_dt as StartDate, kf_leaving_dt as FinishDate from kt_driver where kf_site_code = "+GetSiteCode(instrSiteName);
            
				Logger.GetInstance().Log("Query = "+SqlQry,"FillAssignedDrivers","DBMaster");

				SqlDataAdapter da = new SqlDataAdapter(SqlQry,con);                    
				da.Fill(dsSiteDrivers,"KT_DRIVER");
				dsSiteDrivers.Tables["KT_DRIVER"].DefaultView.Sort = dsSiteDrivers.Tables["KT_DRIVER"].Columns["DriverCode"].ToString();
				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"FillAssignedDrivers","DBMaster");
				return -190;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"FillAssignedDrivers","DBMaster");
				return -190;
			}			
		}

		public int FillAssignedVehicles(string instrSiteName, ref DataSet dsSiteVehicles)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");			
				dsSiteVehicles.Clear();            
				// Works like the driver lookup: the site code from GetSiteCode is concatenated,
				// the view is sorted by VehicleCode, and an error returns -191.
				string SqlQry = "select kf_veh_id_no as VehicleCode, kf_veh_reg_no as RegistrationNumber, kf_vin as VIN from kt_vehicle where kf_site_code = "+GetSiteCode(instrSiteName);            

				Logger.GetInstance().Log("Query = "+SqlQry,"FillAssignedVehicles","DBMaster");

				SqlDataAdapter da = new SqlDataAdapter(SqlQry,con);                    
				da.Fill(dsSiteVehicles,"KT_VEHICLE");
				dsSiteVehicles.Tables["KT_VEHICLE"].DefaultView.Sort = dsSiteVehicles.Tables["KT_VEHICLE"].Columns["VehicleCode"].ToString();
				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"FillAssignedVehicles","DBMaster");
				return -191;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"FillAssignedVehicles","DBMaster");
				return -191;
			}			
		}

		public int LoadTachographDetails(int inVehicleCode, ref DataSet dsVehicleEquipment)
		{
			try
			{
				SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");			
				dsVehicleEquipment.Clear();

				// Joins the tachograph details to the equipment row with type code '1' for the
				// vehicle. These are the columns that UpdateEquipmentTab writes when iFlag is 1. A
				// vehicle lacking either row yields an empty table and still returns 0.
				string SqlQry = "select a.kf_two_drv_tco, a.kf_tco_id, a.kf_used_tco_chart, a.kf_meas_range, a.kf_cons_recording, b.kf_equipment_comment,b.kf_update_user from kt_vehicle_tco_details a, kt_vehicle_equipment b where a.kf_veh_code = b.kf_veh_code  and a.kf_veh_code = "+inVehicleCode+" and b.kf_equip_type_code = '1'";

				Logger.GetInstance().Log("Query = "+SqlQry,"LoadTachographDetails","DBMaster");

				SqlDataAdapter da = new SqlDataAdapter(SqlQry, con);
				da.Fill(dsVehicleEquipment, "kt_vehicle_tco_details");

				return 0; 
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"LoadTachographDetails","DBMaster");
				return -192;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"LoadTachograpgDetails","DBMaster");
				return -192;
			}			
		}

		/// <summary>
		/// Returns 1 when any licence matches the trimmed, upper-cased number, 0 when none does,
		/// and -193 on error. The state and authority tests use the values after GetCountryCode has
		/// had the chance to rewrite inState through ref.
		/// </summary>
		public int CheckDuplicateLicense(string inNumber, string inState, string inAuthority)
		{
			try
			{
				GetCountryCode(ref inState);

				string SqlQry;
                DataSet dsLocalDriver = new DataSet();
				SqlConnection lcon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");			
			
				// Chooses one of four queries by which inputs are non-empty. An empty state is
				// matched as KF_ISSUE_STATE IS NULL, and an empty authority as KF_ISSUE_AUTHORITY
				// = ''. For example, state "" with authority "X" takes the second query.
				if(inState!="" && inAuthority!="")
					SqlQry = "select kf_drv_code from kt_driver_licence where ltrim(rtrim(upper(KF_LICENSE_NUMBER))) =ltrim(rtrim(upper(@Number))) and ltrim(rtrim(upper(KF_ISSUE_STATE))) =  ltrim(rtrim(upper(@State))) and ltrim(rtrim(upper(KF_ISSUE_AUTHORITY))) = ltrim(rtrim(upper(@Authority)))";
				else if(inAuthority != "")
					SqlQry = "select kf_drv_code from kt_driver_licence where ltrim(rtrim(upper(KF_LICENSE_NUMBER))) = ltrim(rtrim(upper(@Number))) and ltrim(rtrim(upper(KF_ISSUE_AUTHORITY))) = ltrim(rtrim(upper(@Authority))) and KF_ISSUE_STATE is null ";			
				else if(inState != "")
					SqlQry = "select kf_drv_code from kt_driver_licence where ltrim(rtrim(upper(KF_LICENSE_NUMBER))) = ltrim(rtrim(upper(@Number))) and ltrim(rtrim(upper(KF_ISSUE_STATE))) = ltrim(rtrim(upper(@State))) and KF_ISSUE_AUTHORITY = '' ";
				else
					SqlQry = "select kf_drv_code from kt_driver_licence where ltrim(rtrim(upper(KF_LICENSE_NUMBER))) = ltrim(rtrim(upper(@Number))) and KF_ISSUE_STATE is null and KF_ISSUE_AUTHORITY = '' ";

				Logger.GetInstance().Log("Query = "+SqlQry,"CheckDuplicateLicense","DBMaster");

				SqlDataAdapter daLocalDeriver = new SqlDataAdapter(SqlQry,lcon);
				// All three parameters are always added, including ones the chosen query does not
				// reference. SQL Server accepts the unused parameters, so one code path serves all
				// four queries.
				AddTextParameter(daLocalDeriver.SelectCommand, "@Number", inNumber);
				AddTextParameter(daLocalDeriver.SelectCommand, "@State", inState);
				AddTextParameter(daLocalDeriver.SelectCommand, "@Authority", inAuthority);
				daLocalDeriver.Fill(dsLocalDriver,"kt_driver_licence");
				if(dsLocalDriver.Tables["kt_driver_licence"].Rows.Count > 0)
				{
					return 1;
				}
				return 0;
			}
			catch (SqlException sqle)
			{
				Logger.GetInstance().Log("Error : "+sqle.Message,"CheckDuplicateDriver","DBMaster");
				return -193;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"CheckDuplicateDriver","DBMaster");
				return -193;
			}
		}

	}//class DBMaster
}//namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
