/*
 * Fills the vehicle-details form's equipment panel for one row of the equipment list held in
 * dsVehEquipment. The row's type text is matched against localized names to choose between an
 * analogue tachograph, a digital tachograph (DTCO) and any other equipment. The two tachograph
 * branches fetch their details through m_VehDetailsBO into the dsTCODetails or dsDTCODetails field
 * and copy the first returned row into the form's controls, with GetTCOText turning stored
 * tachograph ids back into display texts. Each branch finishes by showing its own controls and
 * hiding the others, and any exception is reported to the user and logged rather than thrown.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.ComponentModel;
	using System.Resources;	
	using System.Globalization;		
	using Siemens.QUARIREX.Fleet.KISCAN.Common;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
	
	
    /// <summary>
    /// Summary description for UIVehicleDetails.
    /// </summary>
   public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
         /// <summary>
        /// Function to show the details for all the equipments
        /// </summary>
        /// <param name="m_index">
        /// The function takes one parameter :
        /// m_index : To determine the row index for the clicked cell
        /// </param>
		public void ShowEquipmentDetails(int m_index)
		{
			// Any failure in the body, such as an index past the last row or a missing table,
			// lands in the catch below, so the panel may be left partly filled.
			try
			{
				                Logger.GetInstance().Log("Function called to show Equipment details","ShowEquipmentDetails","UIVehicleDetails");                 
				// Column 0 of the selected master row holds the equipment type as display text, so
				// the branch tests below compare it with resource strings for the current culture
				// rather than with fixed codes; text matching neither resource value falls through
				// to the generic branch.
				string strEquipmntType=dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_index].ItemArray[0].ToString();

				if(strEquipmntType == ResourceHandler.GetValue("Equipment.Analogue Tachograph",Globals.GetInstance().Culture))
				{
                    					// Records in a form field which kind of equipment is on
                    					// show, so it outlives this call; the other branches set
                    					// "DTCO" and "Others".
                    					m_strEquipName="Tachograph";
					dsTCODetails   = new DataSet();
					// The details are looked up by the vehicle code held in appWindow.Globals, not
					// by the clicked row, and a return value of 0 is treated as success.
					iRetValue = m_VehDetailsBO.LoadTachographDetails(Convert.ToInt32(appWindow.Globals.VehicleCode),ref dsTCODetails);

					// On any other return value no control is filled and the visibility of the
					// panels is left as it was.
					if(iRetValue == 0)
					{						
						cboEquipmentType.Text = ResourceHandler.GetValue("Equipment.Analogue Tachograph",Globals.GetInstance().Culture);
						// Each block below follows one pattern: find the column by name, skip it
						// if the result set lacks that column, and read its value from row 0 by
						// ordinal; only the first returned row is displayed.
						dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_two_drv_tco"];
						
						if(dCol != null)
						{
							dColIndex = dCol.Ordinal;
							// The flag is compared as text, so only "1" ticks the box; "0", an
							// empty value or DBNull clears it.
							if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "1")
							{
								chk2DriverTco.Checked = true;
							}
							else
							{
								chk2DriverTco.Checked = false;
							}								
						}

						dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_tco_id"];
												
						if(dCol!=null)
						{
							dColIndex = dCol.Ordinal;
							// An empty id clears the combo box; DBNull also converts to an empty
							// string here.
							if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "") 
							{
								cboTachographType.Text = "";
							}
							else
							{
								string strTCOType=null;
								// The stored id is a value in m_arrTachographType, so GetTCOText
								// walks the table to find its key, the display text; if no value
								// matches, strTCOType stays null.
								GetTCOText(dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString(),m_arrTachographType,ref strTCOType); 
								cboTachographType.Text = strTCOType;
							}

						}

						dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_used_tco_chart"];						
																		
						if(dCol!=null)
						{
							dColIndex = dCol.Ordinal;
							if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "") 
							{
								cboUsedTcoChart.Text = "";
							}
							else
							{
								string strTCOType=null;
								// Same reverse lookup as above, against the used-chart table
								// m_arrUsedTcoChart.
								GetTCOText(dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString(),m_arrUsedTcoChart,ref strTCOType); 
								cboUsedTcoChart.Text = strTCOType;
							}

						}

						dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_meas_range"];
						if(dCol!=null)
						{
							dColIndex = dCol.Ordinal;
							if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "") 
							{
								cboMeasuringRange.Text = "";
							}
							else
							{
								// The stored range is used as a suffix of a resource key, so a
								// stored value v shows the current culture's text for
								// "MeasuringRange.v".
								cboMeasuringRange.Text = ResourceHandler.GetValue("MeasuringRange."+dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString(),Globals.GetInstance().Culture);
							}
						}
						dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_equipment_comment"];						
																		
						if(dCol!=null)
						{
							dColIndex = dCol.Ordinal;
							
							if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "") 
							{
								txtEquipmentComments.Text = "";
							}
							else
							{
								// Comments whose update user is SERVICE, compared
								// case-insensitively through invariant upper-casing, are treated
								// as resource keys under the "DTCO." prefix; comments from any
								// other user are shown verbatim.
								if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0]["kf_update_user"].ToString().ToUpper(CultureInfo.InvariantCulture).Equals("SERVICE"))
								{
									string strEquipmentComment=dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString();
									// If the resource lookup returns an empty string the raw
									// comment is shown instead, so an unknown key still shows
									// something.
									if(ResourceHandler.GetValue(("DTCO."+strEquipmentComment),Globals.GetInstance().Culture) != "")
										txtEquipmentComments.Text = ResourceHandler.GetValue(("DTCO."+strEquipmentComment),Globals.GetInstance().Culture);
									else
										txtEquipmentComments.Text = strEquipmentComment;
								}
								else
								{
									txtEquipmentComments.Text = dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString();
								}
							}

						}

						dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_cons_recording"];						
																		
						if(dCol!=null)
						{
							dColIndex = dCol.Ordinal;
  							// Only the codes "0", "2" and "5" select a radio button; any other
  							// value leaves the three buttons as a previous call set them.
  							if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "0") 
							{
								optNone.Checked = true;
							}
							else if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "2") 
							{
								opt2Litres.Checked = true;
							}
							else if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "5") 
							{
								opt5Liters.Checked = true;
							}
						}

						// Analogue tachograph layout: the tachograph group and the generic
						// equipment controls are shown, the three DTCO groups hidden.
						grpbxTachograph.Show();
						lblEquipmentType.Show();
						cboEquipmentType.Show();
						lblEquipmentComments.Show();
						txtEquipmentComments.Show();
						cmdAddNewEquipment.Show();
						cmdDeleteEquipment.Show();
						grpbxDTCO.Hide();
						grpbxAddDataRecrd.Hide();
						grpbxCalibData.Hide();
					}
						iRetValue = m_VehDetailsBO.LoadTachographDetails(Convert.ToInt32(appWindow.Globals.VehicleCode),ref dsTCODetails);
				}
				else if(strEquipmntType == ResourceHandler.GetValue("Equipment.Digital Tachograph (DTCO)",Globals.GetInstance().Culture))
				{
                                        			m_strEquipName="DTCO";
					// Column 1 of the master row is read as the start date; together with the
					// vehicle code and the DTCO id it selects the DTCO record, and both dates are
					// kept in form fields.
					strStDate=dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_index].ItemArray[1].ToString();
					strEndDate=dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"]. Rows[m_index]["KF_END_DATE"].ToString();
					string strDtcoID = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"]. Rows[m_index]["KF_DTCO_ID"].ToString();
					dsDTCODetails = new DataSet();
					iRetValue = m_VehDetailsBO.LoadDTCODetails(System.Convert.ToString(appWindow.Globals.VehicleCode),strStDate,strDtcoID,ref dsDTCODetails);
					// The approval number, id, manufacturer and similar fields are all read from
					// row 0 of the DTCO result, while all rows of the same table are later bound
					// to the calibration grid.
					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_APPROVAL_NO"];
					strDTCOAct = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_index]["Comments"].ToString();									
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtApprovalNo.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString();
					}					

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_DTCO_ID"];
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// The id of the displayed DTCO is kept in the field m_strdtcoID, separate
						// from the local strDtcoID read from the master row.
						m_strdtcoID=dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString();
					}

					dCol = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Columns["KF_START_DATE"];
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// The column check only confirms the master table has KF_START_DATE; the
						// text comes from strStDate, which is parsed with Convert.ToDateTime and
						// re-formatted by CommonFunctions.DateToString.
						txtDTCOStartDt.Text = CommonFunctions.DateToString(Convert.ToDateTime(strStDate));
 					}
					dCol = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Columns["KF_END_DATE"];
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						
						// A blank or whitespace end date leaves the field empty instead of being
						// parsed, which would throw.
						if(strEndDate.Trim() != "")
						{
							txtDTCOEndDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(strEndDate));
						}
						else
						{
							txtDTCOEndDate.Text = "";
						}
					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_MANUFACTURE_NAME"];						
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtManufacturerName.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString();
 					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_DTCO_PARTNO"];
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtPartNo.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString();
 					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_SOFTWARE_VERSION"];
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtSoftwareVer.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString();
 					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_SERIAL_NO"];
					
					if(dCol != null)
					{						
						dColIndex = dCol.Ordinal;
						txtSerialNo.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString();
 					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_AUTHORIZED_SPEED"];
					
					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtAuthSpeed.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString();
 					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_RPM_PROFILE"];

					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// As with the tachograph flags, only the text "1" counts as set.
						if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString() == "1")
						{
							chkRPMProfile.Checked = true;
						}
						else
						{
							chkRPMProfile.Checked = false;
						}
					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_SPEED_PROFILE"];

					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString() == "1")
						{
							chkSpdProfile.Checked = true;
						}
						else
						{
							chkSpdProfile.Checked = false;
						}
					}

					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_STATUS1"];

					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// Status slot one: "0" means off, "1" means fuel consumption, and any
						// other value is a free status whose text sits in the next column. Reading
						// dColIndex+1 relies on that column directly following KF_STATUS1 in the
						// result set.
						if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString() == "0")
						{
							optStatusOneOff.Checked = true;
							optFuelConsOne.Checked = false;
							optStatusOne.Checked = false;
						}
						else if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString() == "1")
						{
							optStatusOneOff.Checked = false;
							optFuelConsOne.Checked = true;
							optStatusOne.Checked = false;

							// Only one slot may show fuel consumption: if slot two still has it
							// from an earlier display, it is switched to off here.
							if (optFuelConsTwo.Checked)
							{
								optFuelConsTwo.Checked = false;
								optStatusTwoOff.Checked = true;
							}

							// For fuel consumption the next column supplies the combo box text.
							cboFuelConsOne.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex+1].ToString();
					
						}
						else
						{
							optStatusOneOff.Checked = false;
							optFuelConsOne.Checked = false;
							optStatusOne.Checked = true;
							txtStatusOne.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex+1].ToString();
					
						}
					}

					// Slot two is handled after slot one, so it wins a conflict. Example: with
					// KF_STATUS1 = "1" and KF_STATUS2 = "1", slot one is first set to fuel
					// consumption, then the check below finds it checked, switches it to off, and
					// only slot two keeps fuel consumption.
					dCol = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Columns["KF_STATUS2"];

					if(dCol != null)
					{
						dColIndex = dCol.Ordinal;
						if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString() == "0")
						{
							optStatusTwoOff.Checked = true;
							optFuelConsTwo.Checked = false;
							optStatusTwo.Checked = false;
							// Off and fuel consumption both clear slot two's free status text;
							// slot one's text is not cleared in those cases.
							txtStatusTwo.Text = "";
						}
						else if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex].ToString() == "1")
						{
							optStatusTwoOff.Checked = false;
							optFuelConsTwo.Checked = true;
							optStatusTwo.Checked = false;

							if (optFuelConsOne.Checked)
							{
								optFuelConsOne.Checked = false;
								optStatusOneOff.Checked = true;
							}

							cboFuelConsTwo.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex+1].ToString();
							txtStatusTwo.Text = "";
						}
						else
						{
							optStatusTwoOff.Checked = false;
							optFuelConsTwo.Checked = false;
							optStatusTwo.Checked = true;
							txtStatusTwo.Text = dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[0].ItemArray[dColIndex+1].ToString();							
						}
					}
					// Calibration purpose codes "1" to "4" are replaced in place in the DataSet by
					// their localized texts, which must happen before the binding below so the
					// grid shows text; other values stay as stored.
					for(int i =0; i<dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows.Count;i++)
					{
						if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"].ToString() == "1")
						{
							dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"] 
							= ResourceHandler.GetValue("VehicleDetails.CalibPurpose1",Globals.GetInstance().Culture);
						}
						else if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"].ToString() == "2")
						{
							dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"] 
							= ResourceHandler.GetValue("VehicleDetails.CalibPurpose2",Globals.GetInstance().Culture);
						}
						else if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"].ToString() == "3")
						{
							dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"] 
							= ResourceHandler.GetValue("VehicleDetails.CalibPurpose3",Globals.GetInstance().Culture);
						}
						else if(dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"].ToString() == "4")
						{
							dsDTCODetails.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows[i]["KF_CALIBRATION_PURPOSE"] 
							= ResourceHandler.GetValue("VehicleDetails.CalibPurpose4",Globals.GetInstance().Culture);
						}
					}


					// Binding to the DataSet with a member name is what lets the table style below
					// be matched by its MappingName.
					dbgrdCalibData.SetDataBinding(dsDTCODetails,"KT_VEHICLE_DTCO_DETAILS");

					// The style applies only when its MappingName equals the bound member; the
					// Contains test keeps repeated calls from adding the same style twice. The
					// lines below assume this style is at index 0 and has at least 20 column
					// styles.
					this.m_tsCalibData.MappingName = dbgrdCalibData.DataMember;
					if (!dbgrdCalibData.TableStyles.Contains(m_tsCalibData))
						dbgrdCalibData.TableStyles.Add(m_tsCalibData);

					// Columns 12 to 18 are the visible calibration columns and get localized
					// headers.
					dbgrdCalibData.TableStyles[0].GridColumnStyles[12].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdWorkShopName",Globals.GetInstance().Culture);
					dbgrdCalibData.TableStyles[0].GridColumnStyles[13].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdNextcalibDate",Globals.GetInstance().Culture);
					dbgrdCalibData.TableStyles[0].GridColumnStyles[14].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdCalibPurpose",Globals.GetInstance().Culture);
					dbgrdCalibData.TableStyles[0].GridColumnStyles[15].HeaderText = ResourceHandler.GetValue("VehicleDetails.Date",Globals.GetInstance().Culture);
					dbgrdCalibData.TableStyles[0].GridColumnStyles[16].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdWCoeff",Globals.GetInstance().Culture);
					dbgrdCalibData.TableStyles[0].GridColumnStyles[17].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdKConst",Globals.GetInstance().Culture);
					dbgrdCalibData.TableStyles[0].GridColumnStyles[18].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdLCirum",Globals.GetInstance().Culture);
					
					// A width of 0 hides a column while keeping it in the table; columns 0 to 11
					// and 19 are hidden this way.
					dbgrdCalibData.TableStyles[0].GridColumnStyles[0].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[1].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[2].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[3].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[4].Width = 0;
					
					dbgrdCalibData.TableStyles[0].GridColumnStyles[5].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[6].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[7].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[8].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[9].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[10].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[11].Width = 0;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[12].Width = 200;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[13].Width = 160;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[14].Width = 190;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[15].Width = 70;
					
					dbgrdCalibData.TableStyles[0].GridColumnStyles[16].Width = 70;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[17].Width = 70;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[19].Width = 0;

					// The visible columns are made read-only so the grid only displays calibration
					// history.
					dbgrdCalibData.TableStyles[0].GridColumnStyles[12].ReadOnly = true;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[13].ReadOnly = true;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[14].ReadOnly = true;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[15].ReadOnly = true;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[16].ReadOnly = true;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[17].ReadOnly = true;
					dbgrdCalibData.TableStyles[0].GridColumnStyles[18].ReadOnly = true;

					// The grid shows the table through a DataView obtained from appWindow's
					// binding context; turning off AllowNew there removes the grid's blank row for
					// adding records.
					CurrencyManager cmrCalib = (CurrencyManager)appWindow.BindingContext[dbgrdCalibData.DataSource,dbgrdCalibData.DataMember];
					DataView dvwCalib = (DataView)cmrCalib.List;
					dvwCalib.AllowNew = false;

					dbgrdCalibData.TableStyles[0].HeaderBackColor =  Color.DarkGray;
				    
					// DTCO layout: the generic equipment controls and the analogue group are
					// hidden, the DTCO, additional-record and calibration groups shown.
					grpbxTachograph.Hide();
					lblEquipmentType.Hide();
					cboEquipmentType.Hide();
					lblEquipmentComments.Hide();
					txtEquipmentComments.Hide();
					cmdAddNewEquipment.Hide();
					cmdDeleteEquipment.Hide();
					grpbxDTCO.Show();
					grpbxAddDataRecrd.Show();
					grpbxCalibData.Show();
				}
				else
				{
                    					// Any other equipment shows only its type (column 0) and
                    					// comment (column 3) from the master row, without a
                    					// further query.
                    					m_strEquipName="Others";
					txtEquipmentComments.Text = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_index].ItemArray[3].ToString();
					cboEquipmentType.Text = 					dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_index].ItemArray[0].ToString();

					grpbxTachograph.Hide();
					lblEquipmentType.Show();
					cboEquipmentType.Show();
					lblEquipmentComments.Show();
					txtEquipmentComments.Show();
					cmdAddNewEquipment.Show();
					cmdDeleteEquipment.Show();
					grpbxDTCO.Hide();
					grpbxAddDataRecrd.Hide();
					grpbxCalibData.Hide();
				}
			}
			catch (Exception e)
			{
				// The user sees only a generic localized error, while the exception message goes
				// to the log.
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);				
		        Logger.GetInstance().Log("Error : " + e.Message,"ShowEquipmentDetails","UIVehicleDetails");                 
			}
		}

		#region Get TCO Text
		/// <summary>
		/// This function returns the TCO text for the passed in TCO Id
		/// </summary>
		/// <param name="strTCOID">
		/// The TCO Id
		/// </param>
		/// <param name="m_arrTachographType">
		/// The array for the TCO Type.
		/// </param>
		/// <param name="strTCOType">
		/// The string variable to hold the TCOType.
		/// </param>

		private void GetTCOText(string strTCOID,Hashtable m_arrTachographType,ref string strTCOType)
		{
			// The hashtable maps display text to id, so the lookup scans every entry and compares
			// each value as text with strTCOID.
			IDictionaryEnumerator myEnumerator = m_arrTachographType.GetEnumerator();

			// The loop does not stop at a match, so if several keys share the id the last one
			// enumerated wins, and Hashtable order is not defined; with no match the ref argument
			// keeps the value it came in with.
			while ( myEnumerator.MoveNext() )
			{
				if(myEnumerator.Value.ToString() == strTCOID)
					strTCOType = myEnumerator.Key.ToString();
			}
		}
		#endregion		
    }
}
