/*
 * Handles the vehicle details form's date picker buttons, its Back button and the First/Previous
 * record buttons, and asks before unsaved edits are dropped. Each date button opens a modal
 * DateDialog and writes the chosen date into one text box. Back and the navigation buttons branch
 * on appWindow.Globals.CurrentOperation, on m_bSaveonTabChange and on the per-tab flags
 * m_iTbGeneralSaved and m_iTbEquipmentSaved to pick a change check; a Yes answer runs CmdSaveClick
 * and continues only if m_bSaveSuccess is true. Back then builds a UIVehicleList, while First and
 * Previous move m_iCurRec and redisplay the record through Show and FetchNewTimeStamp_1. Each
 * event handler catches its own exceptions, shows a localized common error and logs the message.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using System.Collections;
using System.Security;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
		int iRetValue;
		/// <summary>
		/// Read right after each CmdSaveClick call in the back and auto-save paths; only when it is
		/// true do those paths go on to SaveScreenValues and, for Back, leave the screen.
		/// </summary>
		bool m_bSaveSuccess;
		int m_iChangesMade;


        /// <summary>
        /// Standard disposal override: designer components are released only on an explicit Dispose
        /// (disposing true), not from a finalizer, and the base Form is always disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/*
				DTCO START DATE CLICK EVENT

		*/
		private void cmdDTCOStartDateClick(object sender, System.EventArgs e)
		{
			// Date button handler: it opens a modal calendar and writes the chosen date, in the
			// current date format, into the DTCO start field. The field is only written when the
			// dialog is confirmed with OK. Any failure shows the shared error message
			// and logs it, and the field keeps its old value.
			try
			{

				// Each click is logged with the handler and form names before the dialog opens, so
				// the log shows the attempt even if the dialog later fails.
				Logger.GetInstance().Log("DTCO Start date button clicked","cmdDTCOStartDateClick","UIVehicleDetails");
                DateDialog objCalenderPopUp = new DateDialog();

				if (objCalenderPopUp.ShowDialog() == DialogResult.OK)
					txtDTCOStartDt.Text = objCalenderPopUp.GetDate(CommonFunctions.GetCurrentDateFormat());
				// A form shown with ShowDialog is not disposed when it closes, so the dialog is
				// disposed here once its date has been read.
				objCalenderPopUp.Dispose();
			}
			catch (Exception ex)
			{
					// The message text and title come from resources in the current culture, so
					// the user sees the same localized common error whatever the exception was;
					// the details go only to the log.
					MessageBox.Show(
						ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,MessageBoxIcon.Error
						);
					Logger.GetInstance().Log("Error : "+ex.Message,"cmdDTCOStartDateClick","UIVehicleDetails");

			}
		}
	//	end of DTCO Start Date



		/*
				REGISTRATION DATE CLICK EVENT
		*/

        private void CmdRegistrationDateClick(object sender, System.EventArgs e)
        {
            // Same pattern as the DTCO date button, but the confirmed date goes to
            // txtRegistrationDate; Cancel leaves the field unchanged.
            try
            {

                Logger.GetInstance().Log("registration date button clicked", "CmdRegistrationDateClick", "UIVehicleDetails");
                DateDialog objCalenderPopUp = new DateDialog();

                // The date is read back in the format from CommonFunctions.GetCurrentDateFormat,
                // so all date boxes on this form share one text format.
                if (objCalenderPopUp.ShowDialog() == DialogResult.OK)
                    txtRegistrationDate.Text = objCalenderPopUp.GetDate(CommonFunctions.GetCurrentDateFormat());
                objCalenderPopUp.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                Logger.GetInstance().Log("Error : " + ex.Message, "CmdRegistrationDateClick", "UIVehicleDetails");

            }
        }


		/*
				PURCHASE DATE CLICK EVENT
		*/
      private void CmdPurchaseDateClick(object sender, System.EventArgs e)
        {
            // Writes the picked date into txtPurchaseDate only on OK; any exception shows the
            // common error and leaves the field as it was.
            try
            {

                Logger.GetInstance().Log("Purchase date button clicked", "CmdPurchaseDateClick", "UIVehicleDetails");
                DateDialog objCalenderPopUp = new DateDialog();

                if (objCalenderPopUp.ShowDialog() == DialogResult.OK)
                    txtPurchaseDate.Text = objCalenderPopUp.GetDate(CommonFunctions.GetCurrentDateFormat());
                objCalenderPopUp.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                Logger.GetInstance().Log("Error : " + ex.Message, "CmdPurchaseDateClick", "UIVehicleDetails");
            }
        }
	//	end of Purchase Date	
		
	
		/*
				DISPOSAL DATE CLICK EVENT
		*/
        private void CmdDisposalDateClick(object sender, System.EventArgs e)
        {
            // Writes the picked date into txtDisposalDate only on OK, with the same error handling
            // as the other date buttons.
            try
            {

                Logger.GetInstance().Log("Disposal date button clicked", "CmdDisposalDateClick", "UIVehicleDetails");
                DateDialog objCalenderPopUp = new DateDialog();

                if (objCalenderPopUp.ShowDialog() == DialogResult.OK)
                    txtDisposalDate.Text = objCalenderPopUp.GetDate(CommonFunctions.GetCurrentDateFormat());
                objCalenderPopUp.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                Logger.GetInstance().Log("Error : " + ex.Message, "CmdDisposalDateClick", "UIVehicleDetails");
            }
        }
		//	end of Disposal Date	
		
		/*
				Start Of Last Odometer Entry date Click
		*/
        private void cmdLastOdoMeterEntryDateClick(object sender, System.EventArgs e)
        {
            // Fills txtDtLastOdoEntry from the calendar dialog; as with the other date buttons,
            // nothing is written when the dialog is cancelled.
            try
            {

                Logger.GetInstance().Log("Last Odometer Entry date button clicked", "cmdLastOdoMeterEntryDateClick", "UIVehicleDetails");
                DateDialog objCalenderPopUp = new DateDialog();

                if (objCalenderPopUp.ShowDialog() == DialogResult.OK)
                    txtDtLastOdoEntry.Text = objCalenderPopUp.GetDate(CommonFunctions.GetCurrentDateFormat());
                objCalenderPopUp.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                Logger.GetInstance().Log("Error : " + ex.Message, "cmdLastOdoMeterEntryDateClick", "UIVehicleDetails");
            }
        }
		/*
			End Of Last Odometer Entry date Click
		*/
		
		
		/*
				BACK BUTTON CLICK EVENT
		*/
		private void CmdBackClick(object sender, System.EventArgs e)
		{
			// Returns to the vehicle list, but first checks for unsaved edits. Where edits exist
			// the user is asked whether to save; Yes saves and leaves only on success, No leaves
			// without saving. The change check used depends on the operation and on which tabs are
			// already saved.
			try
			{
				
				Logger.GetInstance().Log("Back button clicked","CmdBackClick","UIVehicleDetails");
				
				// When m_bSaveonTabChange is false the whole form is checked at once and the
				// tab-saved flags are not consulted.
				if(!m_bSaveonTabChange)
				{
					if(appWindow.Globals.CurrentOperation == "Add")
					{
						// A non-zero result from CheckForChanges means the new vehicle has
						// entries; zero leaves at once without a prompt.
						int iRetVal = CheckForChanges();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							// Comparing the ToString forms of the two DialogResult values works
							// the same as comparing the enum values directly.
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								// The save runs through the Save button's own handler with the
								// same sender and args. If it fails, m_bSaveSuccess stays false,
								// no list is built and the user remains on this form.
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
									// Building a UIVehicleList with the app window and the content
									// panels passed by ref is the step that leaves this screen;
									// the new instance is not stored here.
									UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}
							else
							{
								// On No in Add mode the fields are cleared before SaveScreenValues
								// runs, so what it records is the emptied form, not the discarded
								// input.
								ClearAll();
								SaveScreenValues();
								UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
						}
						else
						{
							UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
					}
					else if((appWindow.Globals.CurrentOperation == "Modify") ||  (appWindow.Globals.CurrentOperation == "AddNewEquipment") )
					{
						if(CheckIfModifyDone() == 1)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
									UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}
							else
							{
								SaveScreenValues();
								UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
						}
						else
						{
							UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
					}
					else
					{
						// Any other operation goes straight back to the list with no change check.
						UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					}
				}
				else
				{
					// With save-on-tab-change on, the check depends on how far the record has been
					// saved. Example: Add with general tab unsaved (0) checks the whole form;
					// general saved (1) and equipment unsaved (0) checks only the equipment tab.
					if(appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 0 )
					{
						int iRetVal = CheckForChanges();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
									UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}
							else
							{
								ClearAll();
								SaveScreenValues();
								UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
						}
						else
						{
							UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 0)
					{
						// CheckForTBEquipChanges looks only at equipment-tab input, since the
						// general tab was already stored; a non-zero result raises the prompt.
						int iRetVal = CheckForTBEquipChanges();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
									UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}
							else
							{
								// On No the equipment input is not cleared here, unlike the
								// unsaved-general Add case above.
								SaveScreenValues();
								UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
						}
						else
						{
							UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify" && m_iTbGeneralSaved == 0)
					{
						// Modify before the general tab is saved uses the same CheckIfModifyDone
						// test as the non-tab mode.
						if(CheckIfModifyDone() == 1)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
									UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}
							else
							{
								SaveScreenValues();
								UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
						}
						else
						{
							UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
					}
					
					else if(appWindow.Globals.CurrentOperation == "Modify" && m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 0)
					{
						// For Modify with the general tab saved, CheckForTBEquipModify decides;
						// any non-zero result counts as changed.
						int iRetVal = CheckForTBEquipModify();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
									UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}
							else
							{
								SaveScreenValues();
								UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
						}
						else
						{
							UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
					}
					else
					{
						// Reached when both tab flags are 1, or for operations not matched above
						// such as AddNewEquipment in this mode; the screen is left without a
						// prompt.
						UIVehicleList objVehicleListUI = new UIVehicleList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error
					);
				// Errors here abort the navigation, so the user stays on the details form after
				// the message.
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdBackClick","UIVehicleDetails");
			}
		}
		/*
				END OF BACK BUTTON CLICK EVENT
		*/
		/*******FUNCTION TO CARRY OUT AUTO SAVE********/
		private void AutoSaveonNavigate(object sender, System.EventArgs e)
		{
			// Runs the same unsaved-change decision as CmdBackClick but never leaves the screen or
			// builds a UIVehicleList. It only saves or records screen values, and the caller goes
			// on to move the record whatever the answer or save result.
			try
			{
				Logger.GetInstance().Log("Navigate button clicked","AutoSaveonNavigate","UIVehicleDetails");
				if(!m_bSaveonTabChange)
				{
					// Only Add and Modify are checked here; AddNewEquipment or any other operation
					// passes through with no prompt.
					if(appWindow.Globals.CurrentOperation == "Add")
					{
						int iRetVal = CheckForChanges();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
								}
							}
							else
							{
								// Discarding in Add mode clears the fields first, matching the
								// Back button's Add branch.
								ClearAll();
								SaveScreenValues();
							}
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify")
					{
						if(CheckIfModifyDone() == 1)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
								}
							}
							else
							{
								SaveScreenValues();
							}
						}
					}
				}
				else
				{
					// Same tab-stage table as the Back button: general tab unsaved uses the
					// whole-form check, general saved with equipment unsaved uses the
					// equipment-only checks, and both saved does nothing.
					if(appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 0)
					{
						int iRetVal = CheckForChanges();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
								}
							}
							else
							{
								ClearAll();
								SaveScreenValues();
							}
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 0)
					{
						int iRetVal = CheckForTBEquipChanges();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
								}
							}
							else
							{
								SaveScreenValues();
							}
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify" && m_iTbGeneralSaved == 0)
					{
						if(CheckIfModifyDone() == 1)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
								}
							}
							else
							{
								SaveScreenValues();
							}
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify" && m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 0)
					{

						// CheckForTBEquipModify compares equipment-tab values for an existing
						// vehicle; a zero result skips the prompt entirely.
						int iRetVal = CheckForTBEquipModify();
						if(iRetVal != 0)
						{
							DialogResult result = MessageBox.Show(
								ResourceHandler.GetValue("VehicleDetails.UnsavedChanges",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question
								);
							if(result.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									SaveScreenValues();
								}
							}
							else
							{
								SaveScreenValues();
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// An exception here is caught locally, so the calling navigation handler still
				// goes on to change records.
				MessageBox.Show(
					ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error
					);
				Logger.GetInstance().Log("Error : "+ex.Message,"AutoSaveonNavigate","UIVehicleDetails");
			}
		}
		
		/*
				NAVIGATION BUTTONS CLICK EVENTS
		*/

		//GO TO FIRST
		private void CmdFirstClick(object sender, System.EventArgs e)
		{
			// Records the current screen values, clears the equipment name and offers to save
			// before jumping to the first record.
			try
			{
				Logger.GetInstance().Log("Go To First button clicked","CmdFirstClick","UIVehicleDetails");
				// SaveScreenValues runs before the change prompt, so the values are recorded even
				// when the user later declines to save.
				SaveScreenValues();
				
				// m_strEquipName is reset before the auto-save runs, so no equipment name from the
				// record being left is carried into the save or the next display.
				m_strEquipName ="";
				AutoSaveonNavigate(sender,e);

				// Already at index 0 means nothing is redisplayed, though the save prompt above
				// has still run.
				if(m_iCurRec > 0)
				{
					m_iCurRec = 0;
					// Show reloads the form from the dataset row at m_iCurRec; the timestamp is
					// fetched after it, once the new record is on screen.
					Show(ref dsVehicleDetails,m_iCurRec);
                    FetchNewTimeStamp_1();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error
					);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdFirstClick","UIVehicleDetails");
			}
		} //END OF GO TO FIRST
		
		//GO TO PREVIOUS
		private void CmdPreviousClick(object sender, System.EventArgs e)
		{
			// Same order as CmdFirstClick, but steps back a single record.
			try
			{
				Logger.GetInstance().Log("Go To Previous button clicked","CmdPreviousClick","UIVehicleDetails");
				SaveScreenValues();
				
				m_strEquipName ="";
				AutoSaveonNavigate(sender,e);
				
				// The guard keeps m_iCurRec from going below zero. Example: at index 3 it becomes
				// 2 and row 2 is shown; at index 0 it stays 0 and nothing is redisplayed.
				if(m_iCurRec > 0)
				{
					m_iCurRec --;
					Show(ref dsVehicleDetails,m_iCurRec);
                    // Fetches the timestamp for the newly shown record, in the same order as in
                    // CmdFirstClick.
                    FetchNewTimeStamp_1();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error
					);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdPreviousClick","UIVehicleDetails");
			}
		} //END OF GO TO PREVIOUS
		}
}
