/*
 * Handles the driver details screen's buttons. It snapshots field values and restores them, clears
 * tabs according to the current operation, starts the add-license flow, deletes a license, and
 * fills date fields from a date picker. SaveScreenValues copies trimmed control text into the
 * m_str fields. LoadScreenValues writes those fields back, and the Clear handler relies on it in
 * Modify mode to undo edits. The current operation string ("Add", "AddLicense", "Modify",
 * "DoubleClick") decides what Clear does; Add License sets it, and it is reset to "DoubleClick"
 * after a Modify clear or a concurrency failure. Every method catches any exception, shows the
 * localized common error box and logs the message instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIDriverDetails.
	/// </summary>
	#region Public Class UIDriverDetails
	public partial class UIDriverDetails
	{
	
	#region Private Section
	
		#region Private Member Variables

        /// <summary>
        /// To Store Screen Values into respective variables.
        /// </summary>
        private void SaveScreenValues()
        {
            // Takes the snapshot that LoadScreenValues later restores, so each control read here
            // must also be written back there. Values are trimmed, so leading and trailing spaces
            // never reach the m_str fields. If an exception stops the copy partway, the fields
            // read so far keep their new values and m_bDirty stays set.
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables", 
                    "SaveScreenValues", "UIDriverDetails");

                // Assigning Driver's Personal Details
                m_strDriverCode = txtDriverCode.Text.Trim();
                m_strTitle = cboTitle.Text.Trim();
                m_strSurname = txtSurname.Text.Trim();
                m_strForename = txtForename.Text.Trim();
                m_strMaidenName = txtMaidenName.Text.Trim();
                m_strAssignedSite = cboAssignedSite.Text.Trim();
                m_strAssignedVehicle = cboAssignedVehicle.Text.Trim();
                m_strHiringDate = txtHiringDate.Text.Trim();
                m_strTransportType = cboTransportType.Text.Trim();
                m_strLeavingDate = txtLeavingDate.Text.Trim();
                m_strComments = txtComments.Text.Trim();

                // Assigning Driver's Address Details
                m_strAddress1 = txtAddress1.Text.Trim();
                m_strAddress2 = txtAddress2.Text.Trim();
                m_strStreet = txtStreet.Text.Trim();
                m_strPostalCode = txtPostalCode.Text.Trim();
                m_strPhone = txtPhone.Text.Trim();
                m_strEMail = txtEMail.Text.Trim();
                m_strIDCardPassport = txtIDCardPassport.Text.Trim();
                m_strCity = txtCity.Text.Trim();
                m_strInsuranceNumber = txtInsuranceNumber.Text.Trim();

                // Assigning Driver's Personnel Details
                m_strNationality = cboNationality.Text.Trim();
                m_strDateOfBirth = txtDateOfBirth.Text.Trim();
                m_strMaritalStatus = cboMaritalStatus.Text.Trim();
                m_strBirthPlace = txtBirthPlace.Text.Trim();
                m_strNoOfChildren = txtChildren.Text.Trim();
                m_strNativeCountry = cboNativeCountry.Text.Trim();

                // Assigning License Details
                m_strLicenseType = cboLicenseType.Text.Trim();
                // While bChkAddLicenseBtn is true (set by CmdAddLicenseClick), m_strNumber is not
                // refreshed and keeps the number from the previous snapshot, while every other
                // license field is taken from the screen.
                if(this.bChkAddLicenseBtn == false)  // this.bChkAddLicense is set to true then number field is mandatory "QUARIREXFleet.L00042.12415"
                    m_strNumber = txtNumber.Text.Trim();
                m_strValidityDate = txtValidityDate.Text.Trim();
                m_strExpiryDate = txtExpiryDate.Text.Trim();
                m_strLicenseComments = txtLicenseComments.Text.Trim();
                m_strState = cboState.Text.Trim();
                m_strDate = txtDate.Text.Trim();
                m_strAuthority = txtAuthority.Text.Trim();
                // With no language selected SelectedValue is null, and an empty string is kept.
                m_strPreferedLng = cboPreferedLng.SelectedValue == null ? "" : cboPreferedLng.SelectedValue.ToString();
                // The checkbox is stored as a digit string: Checked true gives
                // Convert.ToInt32(true) = 1, stored as "1", and false is stored as "0".
                // LoadScreenValues reverses this with Convert.ToInt32 and then Convert.ToBoolean.
                m_strDownloadMassMemory = Convert.ToInt32(chkDownloadMassMemory.Checked).ToString();
                // A hidden night worker checkbox is saved as an empty string. LoadScreenValues
                // only converts this value back while the checkbox is visible, because
                // Convert.ToInt32 on an empty string throws a FormatException.
                if (chkNightWorker.Visible.Equals(true) == true)
                    m_strNightWorker = Convert.ToInt32(chkNightWorker.Checked).ToString();
                else
                    m_strNightWorker = String.Empty;
                // Clearing the dirty flag marks that the stored fields now match the screen.
                m_bDirty = false;
            }
            catch(Exception ex)
            {
                // The message box comes first and the log entry follows. Both texts come from
                // ResourceHandler in the current culture, so the user sees the same generic error
                // whatever failed.
                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "SaveScreenValues", "UIDriverDetails");
            }
        }

        /// <summary>
        /// To Load Values which are Stored in variables into Screen Fields
        /// and it is used for to Restore back the Screen Field Values
        /// </summary>
        private void LoadScreenValues()
        {
            // Writes each snapshot field back into its control, the reverse of SaveScreenValues.
            // It runs after ClearAll in the Modify branch of CmdClearClick. An exception partway
            // leaves the earlier controls restored and the later ones as they were.
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables", 
                    "LoadScreenValues", "UIDriverDetails");

                // Assigning Driver's Personal Details
                txtDriverCode.Text = m_strDriverCode;
                cboTitle.Text = m_strTitle;
                txtSurname.Text = m_strSurname;
                txtForename.Text = m_strForename;
                txtMaidenName.Text = m_strMaidenName;
                cboAssignedSite.Text = m_strAssignedSite;
                cboAssignedVehicle.Text = m_strAssignedVehicle;
                txtHiringDate.Text = m_strHiringDate;
                cboTransportType.Text = m_strTransportType;
                txtLeavingDate.Text = m_strLeavingDate;
                txtComments.Text = m_strComments;

                // Assigning Driver's Address Details
                txtAddress1.Text = m_strAddress1;
                txtAddress2.Text = m_strAddress2;
                txtStreet.Text = m_strStreet;
                txtPostalCode.Text = m_strPostalCode;
                txtPhone.Text = m_strPhone;
                txtEMail.Text = m_strEMail;
                txtIDCardPassport.Text = m_strIDCardPassport;
                txtCity.Text = m_strCity;
                txtInsuranceNumber.Text = m_strInsuranceNumber;

                // Assigning Driver's Personnel Details
                cboNationality.Text = m_strNationality;
                txtDateOfBirth.Text = m_strDateOfBirth;
                cboMaritalStatus.Text = m_strMaritalStatus;
                txtBirthPlace.Text = m_strBirthPlace;
                txtChildren.Text = m_strNoOfChildren;
                cboNativeCountry.Text = m_strNativeCountry;

                // Assigning License Details
                cboLicenseType.Text = m_strLicenseType;
                txtNumber.Text = m_strNumber;
                txtValidityDate.Text = m_strValidityDate;
                txtExpiryDate.Text = m_strExpiryDate;
                txtLicenseComments.Text = m_strLicenseComments;
                cboState.Text = m_strState;
                txtDate.Text = m_strDate;
                txtAuthority.Text = m_strAuthority;
                // Restoring by SelectedValue matches SaveScreenValues, which stored the value
                // rather than the displayed text.
                cboPreferedLng.SelectedValue = m_strPreferedLng;
                // For example, "1" gives 1 and then true, and "0" gives 0 and then false. A
                // non-numeric string here throws, which lands in the catch below.
                chkDownloadMassMemory.Checked = Convert.ToBoolean(Convert.ToInt32(m_strDownloadMassMemory));
                // This pairs with SaveScreenValues, which stores an empty string for a hidden
                // checkbox, so the conversion is only attempted while the checkbox is shown.
                if (chkNightWorker.Visible == true)
                    chkNightWorker.Checked = Convert.ToBoolean(Convert.ToInt32(m_strNightWorker));
            }
            catch(Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "LoadScreenValues", "UIDriverDetails");
            }
        }

        #region CLEAR Event Master
		/// <summary>
		/// When the Clear button is clicked, the fields in the selected tab will be cleared
		/// This is used to blank all fields and refresh all tabs
		/// </summary>
		/// <param name="sender">Object type parameter gives the sender object details</param>
		/// <param name="e">EventArgs type parameter gives the Event details</param>
		private void CmdClearClick(object sender,EventArgs e)
		{
			// What Clear does depends only on the current operation string. Any value other than
			// "Add", "AddLicense" or "Modify" falls through the switch and changes nothing.
			try
			{
				
				Logger.GetInstance().Log("Clear button clicked","CmdClearClick","UIDriverDetails");


				switch(appWindow.Globals.CurrentOperation)
				{
					case "Add":
						// In Add mode, the three m_iTb*Saved flags (1 = saved, 0 = not saved)
						// decide which tabs are blanked, so a tab already saved keeps its data.
						// For example, General 1, Personnel 0, License 0 clears the Personnel and
						// License tabs and keeps General.
						if(m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 0 && m_iTbLicenseSaved == 0)
						{
							ClearTBPersonnel();
							ClearTBLicense();							
						} 
						else if(m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 0)
						{
							ClearTBLicense();							
						}
						else if(m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 0 && m_iTbLicenseSaved == 1)
						{
							ClearTBPersonnel();							
						}
						else
						{
							// This covers every other flag combination, including nothing saved
							// and all three saved. The whole form is blanked, the hiring date is
							// set back to today, and the cursor returns to the driver code field.
							ClearAll();
							txtHiringDate.Text = CommonFunctions.DateToString(DateTime.Now);
							txtDriverCode.Focus();
						}
						break;

					// While a license is being added, only the license controls are blanked and
					// the driver's other tabs are left as they are.
					case "AddLicense":
						//then second tab only be cleared
						ClearLicense();
						cboLicenseType.Focus();
						

						break;

					case "Modify":
						// reject changes made to the driver table
						// so that user can enter new changes
						m_dsDriverDetails.RejectChanges();

						// clearing and loading driver details for clear operation
						// in MODIFY mode
						ClearAll();
						// ClearAll runs first, so LoadScreenValues writes the snapshot from
						// SaveScreenValues onto empty controls and leaves no edited text behind.
						LoadScreenValues();
						
						// After the restore, the screen returns to read-only browsing: fields are
						// disabled, navigation and record buttons are enabled, and Save and Clear
						// are disabled.
						DisableAll();
						
						// enabling Navigation buttons
						cmdFirst.Enabled = true;
						cmdPrevious.Enabled = true;
						cmdNext.Enabled = true;
						cmdLast.Enabled = true;
						cmdAdd.Enabled = true;
						cmdAddLicense.Enabled = true;
						cmdDeleteLicense.Enabled = true;
						cmdDeleteDriverCard.Enabled = true;
						cmdAddDriverCard.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;

						// disabling Save & Clear button
						cmdSave.Enabled = false;
						// With Clear disabled and the operation changed to "DoubleClick" below, a
						// second Clear cannot run the Modify branch again.
						cmdClear.Enabled = false;

						// reseting the OPERATION after clear
						appWindow.Globals.CurrentOperation = "DoubleClick";

						break;


				}	
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdClearClick", "UIDriverDetails");
			}
		}
		#endregion	

		#region Add License button Click - Event Master
		/// <summary>
		/// This happens when adding the License details for the particular driver
		/// </summary>
		/// <param name="sender">Object type parameter gives the sender object details</param>
		/// <param name="e">EventArgs type parameter gives the Event details</param>
		private void CmdAddLicenseClick(object sender,EventArgs e)
		{
			// Raising bChkAddLicenseBtn makes SaveScreenValues stop overwriting m_strNumber from
			// the screen while this flow is active.
			try
			{
                // QUARIREXFleet.L00042.12416
                bChkAddLicenseBtn = true;

				Logger.GetInstance().Log("Add License button clicked","CmdAddLicenseClick","UIDriverDetails");				
				
				// With the operation set to "AddLicense", a later Clear blanks only the license
				// fields.
				appWindow.Globals.CurrentOperation = "AddLicense";

                // The license timestamp is refreshed only when a license is currently shown (a
                // non-empty LicenseNumber). The driver timestamp is refreshed in every case.
                if (this.LicenseNumber.ToString() != "")
                    FetchNewTimeStamp_License(this.LicenseNumber.ToString(),this.LicenseType.ToString());
                 
                 FetchNewTimeStamp(appWindow.Globals.DriverCode);

				// enabling License controls
				EnableLicense();

				// clearing LICENSE details
				ClearLicense();

                // Every navigation and record button is disabled, so Save and Clear are the only
                // actions left while a new license is entered.
                cmdFirst.Enabled = false;
                cmdPrevious.Enabled = false;
                cmdNext.Enabled = false;
                cmdLast.Enabled = false;
				// disbling add button after clicking Add button
				cmdAdd.Enabled = false;

				cmdDelete.Enabled = false;
				cmdModify.Enabled = false;

				cmdAddLicense.Enabled = false;
				cmdDeleteLicense.Enabled = false;

				cmdAddDriverCard.Enabled = false;
				cmdDeleteDriverCard.Enabled = false;

				// saving	
				cmdSave.Enabled = true;
				cmdClear.Enabled = true;

                // The flag is set before the tab switch below, so the tab change happens with the
                // SEND marker already in place.
                m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.SEND;
                // shifting to LICENSE tab
                tbcDrvGeneral.SelectedIndex = 2;


				// setting focus to license type
				cboLicenseType.Focus();

			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdAddLicenseClick", "UIDriverDetails");
			}
		}
		#endregion

		#region Event Master for Delete License Button
		/// <summary>
		/// Function that is called when the User Clicks on the
		/// Delete License Button
		/// </summary>
		/// <param name="sender">Object type parameter gives the sender object details</param>
		/// <param name="e">EventArgs type parameter gives the Event details</param>
		private void CmdDeleteLicenseClick(object sender,EventArgs e)
		{
			// Three checks run in order: an empty KT_DRIVER_LICENCE table gives a "no license"
			// message, and a negative m_iLicenseCurIndex gives a "no selection" message. Only when
			// a license row is selected is the user asked to confirm.
			try
			{
				Logger.GetInstance().Log("Delete License button clicked","CmdDeleteLicenseClick","UIDriverDetails");				
				

				if(m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].Rows.Count<1)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NoLicense",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else if(m_iLicenseCurIndex<0)				
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NoSelection",
						Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",
						Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					DialogResult dlgResult = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicDeleteConfirmation",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);	
				
					// Comparing the string forms gives the same result as comparing dlgResult with
					// DialogResult.Yes, so answering No does nothing.
					if(dlgResult.ToString() == DialogResult.Yes.ToString())
					{
                        // DeleteLicense gets the selected license index and driver code, and it
                        // can replace m_dsFillLicense through the ref argument. Its return code
                        // selects one of the branches below; any other code shows no message.
                        iRetValue = m_DrvDetailsBO.DeleteLicense(this.m_iLicenseCurIndex,
                            appWindow.Globals.DriverCode, ref m_dsFillLicense);
						if(iRetValue == (int) DBReturnTypes.OPERATION_SUCCESS)
						{
							MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicDeleteSuccess",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
							// After a successful delete, the license controls are blanked and the
							// snapshot fields are copied from the now-empty controls. This way a
							// later Modify-mode Clear, which calls LoadScreenValues, does not
							// bring back the deleted license.
							ClearLicense();
                            //instead after deletion of a license, license details are shown in each drivers list details too QUARIREXFleet.L00042.12421
                            m_strLicenseType = this.cboLicenseType.Text;
                            m_strNumber = this.txtNumber.Text;
                            m_strValidityDate = this.txtValidityDate.Text;
                            m_strExpiryDate = this.txtExpiryDate.Text;
                            m_strLicenseComments = this.txtLicenseComments.Text;
                            m_strState = this.cboState.Text;
                            m_strDate = this.txtDate.Text;
                            m_strAuthority = this.txtAuthority.Text;

						}
		                else if ( iRetValue == (int) DBReturnTypes.OPERATION_FAILURE_CONCURRENCY)
						{
							// The driver record itself failed a concurrency check. The screen
							// records a timestamp error, goes back to browse mode and reloads the
							// driver list for the selected site.
							MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
							blnTimeStampError=true;

							Globals.GetInstance().CurrentOperation = "DoubleClick";
							SetButtons();
							// A site code of "-1" from GetSelectedSiteCode skips the reload. The
							// current record is then read from the DataSet already held.
							if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite) != "-1")
							{
								// A failed reload is reported and logged, but the steps below
								// still run against whatever m_dsDriverDetails holds.
								int iFetchDriverList = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
								if(iFetchDriverList != (int) DBReturnTypes.OPERATION_SUCCESS)
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(
										(int)ExceptionConstants.NO_DRIVERS,Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
									
									Logger.GetInstance().Log("Could not get Driver List", "CmdDeleteLicenseClick", "UIDriverDetails");
								}
			
								// This keeps m_iCurRec within the reloaded rows. For example, with
								// 5 rows and m_iCurRec = 7, it becomes 4; with 0 rows it becomes
								// -1 and the next check applies.
								if(m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count-1)
								{
									m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count-1;
								}
								// With no drivers left, the form is blanked and a driver list
								// screen is built on the same panels. The return stops the code
								// from reading a row that does not exist.
								if(m_iCurRec < 0)
								{
									ClearAll();
									UIDriverList obDriverList = new UIDriverList(appWindow,ref pnlContent,
										ref pnlContentNavBar,ref pnlCountryIdentifier);
									return;
								}
								// The record at the clamped index is displayed from the reloaded
								// DataSet.
								this.Show(ref m_dsDriverDetails,m_iCurRec);
							}
							// The current driver code is taken from the shown row and written to
							// both the application globals and the driver VO, so later operations
							// use the same driver.
							appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
							m_DriverVO.DriverCode  = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
							
						}	
						else if(iRetValue == (int) DBReturnTypes.LICENCE_UPDATE_FAIURE_CONCURRENCY)
						{
                            // On a license-level concurrency failure, the outcome depends on
                            // whether the driver still exists. If it does, only the license
                            // information is reloaded and the driver stays on screen.
                            if (CheckDriverExists() == true)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("LicenseConncurrency.delete", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
                                LoadLicenseInfo();
                                blnTimeStampError = true;
                            }
                            else
                            {

                                // If the driver no longer exists, the recovery matches the
                                // driver-concurrency branch above: a message, the timestamp error
                                // flag, browse mode, a list reload, index clamping, and a return
                                // to the driver list when no rows remain.
                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = true;

                                Globals.GetInstance().CurrentOperation = "DoubleClick";
                                SetButtons();
                                if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1")
                                {

                                    int iFetchDriverList = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                                    if (iFetchDriverList != (int)DBReturnTypes.OPERATION_SUCCESS)
                                    {
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(
                                            (int)ExceptionConstants.NO_DRIVERS, Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                                        Logger.GetInstance().Log("Could not get Driver List", "CmdDeleteLicenseClick", "UIDriverDetails");
                                    }

                                    if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1)
                                    {
                                        m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
                                    }
                                    if (m_iCurRec < 0)
                                    {
                                        ClearAll();
                                        UIDriverList obDriverList = new UIDriverList(appWindow, ref pnlContent,
                                            ref pnlContentNavBar, ref pnlCountryIdentifier);
                                        return;
                                    }
                                    this.Show(ref m_dsDriverDetails, m_iCurRec);
                                }
                                appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                            }
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdDeleteLicenseClick", "UIDriverDetails");
			}
		}
		#endregion
	
		#region Show Buttons

		/// <summary>
		/// Only writes a log entry, wrapped in the same error handling as the other methods.
		/// </summary>
		private void ShowButtons()
		{
			try
			{
				Logger.GetInstance().Log("Inside Show Buttons function","ShowButtons","UIDriverDetails");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "ShowButtons", "UIDriverDetails");
			}

		}
		#endregion									  
		
		#region Button Control - Event Masters								             

		
		/// <summary>
		/// Opens the modal DateDialog and puts its result, formatted with the current date format,
		/// into the hiring date field. An empty result falls back to today's date, so the field is
		/// never left blank after this button. The dialog is disposed only on the normal path.
		/// </summary>
		private void CmdHiringDateClick(object sender,EventArgs e)
		{

			try
			{
				Logger.GetInstance().Log("Hiring Date button clicked","CmdHiringDateClick","UIDriverDetails");				
				
				// activating date dialog
				DateDialog obDateDialog = new DateDialog();
				obDateDialog.ShowDialog();
				// returned date is assigned to the corresponding text box
				txtHiringDate.Text = obDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if(txtHiringDate.Text == "")
				{
					txtHiringDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
				}
				obDateDialog.Dispose();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdHiringDateClick", "UIDriverDetails");
			}
		}
														
		/// <summary>
		/// Uses the same date-picker pattern as the hiring date button for the license validity
		/// date: the dialog result goes into the field, and today's date is used when the result is
		/// empty.
		/// </summary>
		private void CmdValidityDateClick(object sender,EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Validity Date button clicked","CmdValidityDateClick","UIDriverDetails");				
				
				// activating date dialog
				DateDialog obDateDialog = new DateDialog();
				obDateDialog.ShowDialog();
				// returned date is assigned to the corresponding text box
				txtValidityDate.Text = obDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if(txtValidityDate.Text == "")
				{
					txtValidityDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
				}
				obDateDialog.Dispose();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdValidityDateClick", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Uses the same date-picker pattern for the license expiry date: an empty dialog result is
		/// replaced by today's date, formatted by CommonFunctions.DateToString.
		/// </summary>
		private void CmdExpiryDateClick(object sender,EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Expiry Date button clicked","CmdExpiryDateClick","UIDriverDetails");				
				
				// activating date dialog
				DateDialog obDateDialog = new DateDialog();
				obDateDialog.ShowDialog();
				// returned date is assigned to the corresponding text box
				txtExpiryDate.Text = obDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if(txtExpiryDate.Text == "")
				{
					txtExpiryDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
				}				
				obDateDialog.Dispose();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdExpiryDateClick", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Uses the same date-picker pattern for the license date field txtDate, defaulting to
		/// today's date when the dialog returns an empty string.
		/// </summary>
		private void CmdDateClick(object sender,EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Date button clicked","CmdDateClick","UIDriverDetails");				
				
				// activating date dialog
				DateDialog obDateDialog = new DateDialog();
				obDateDialog.ShowDialog();
				// returned date is assigned to the corresponding text box
				txtDate.Text = obDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if(txtDate.Text == "")
				{
					txtDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
				}
				obDateDialog.Dispose();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdDateClick", "UIDriverDetails");
			}
		}
		

		#endregion
		#endregion
	#endregion
	}
	#endregion
}
