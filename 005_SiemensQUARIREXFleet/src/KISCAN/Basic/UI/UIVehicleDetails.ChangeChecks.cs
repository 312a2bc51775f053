/*
 * Decides whether the vehicle details form holds unsaved edits and puts its Equipment tab into
 * new-entry mode. CheckForChanges compares the current control values against the m_str snapshot
 * fields. CheckForTBEquipChanges treats any non-blank equipment field as a change. Both write
 * their verdict into the shared m_iChangesMade. Each comparison only counts while
 * m_iTbGeneralSaved or m_iTbEquipmentSaved is 0. The add-equipment handler refreshes the vehicle
 * timestamp, clears and unlocks the Equipment tab, and resets m_iTbEquipmentSaved to 0, so both
 * checks watch those fields again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
		public int CheckForChanges()
		{
			try
			{
				Logger.GetInstance().Log("Function called to check if any changes have been made", "CheckForChanges", "UIVehicleDetails");
				// Reset first so a verdict left in m_iChangesMade by an earlier call cannot leak
				// into this one.
				m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.NO_MODIFICATION;
				// The else-if chain stops at the first differing field. With txtRegistrationNo
				// "AB1", m_strRegNo "AB2" and m_iTbGeneralSaved 0, the result is MODIFICATION.
				// Once m_iTbGeneralSaved is nonzero, every General-tab test fails and control
				// falls through to the Equipment-tab tests.
				if (txtRegistrationNo.Text != m_strRegNo &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtVehicleCode.Text != m_strVehCode &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtRegistrationDate.Text != m_strRegDate &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtMake.Text != m_strMake &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtModel.Text != m_strModel &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtVIN.Text != m_strVIN &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtLastOdoEntry.Text != m_strLastODOEntry &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtDtLastOdoEntry.Text != m_strDtLastODOEntry &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
                else if (cboAssignedSite.Text.Trim() != cboSite.Text.Trim() && m_iTbGeneralSaved == 0)
                {
                    m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
                }
				else if (cboTransportType.Text != m_strTransType &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtComments.Text != m_strComments &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtTyreSize.Text != m_strTyreSize &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtPurchaseDate.Text != m_strPuchaseDt &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtDisposalDate.Text != m_strDisposalDt &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboRegCountry.SelectedValue != null && 
                    cboRegCountry.SelectedValue.ToString() != m_strRegCountry && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtHarshBreakBorder.Text != m_strHarshBkBorder &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtFreightCap.Text != m_strFreightCap &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtTargetCons.Text != m_strTargetCons &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtNetLoad.Text != m_strNetLoad &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtMaxWeight.Text != m_strMaxWeight &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtGreenBandMin.Text != m_strGreenBandMin &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtGreenBandMax.Text != m_strGreenBandMax &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtIdleRangeMax.Text != m_strIdleRangeMax &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtIdleRangeMin.Text != m_strIdleRangeMin &&  m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboEquipmentType.Text != m_strEquipType &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboTachographType.Text != m_strTCOType &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboUsedTcoChart.Text != m_strUsedTCOChart &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboMeasuringRange.Text != m_strMeasRange &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtEquipmentComments.Text != m_strEquipComments &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboFuelConsOne.Text != m_strStatusOneValue && txtStatusOne.Text != m_strStatusOneValue &&  m_iTbEquipmentSaved == 0)
				{
					if(txtStatusOne.Text != m_strStatusOneValue &&  m_iTbEquipmentSaved == 0)
					{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				else if (cboFuelConsTwo.Text != m_strStatusTwoValue &&  m_iTbEquipmentSaved == 0)
				{
					if(txtStatusTwo.Text != m_strStatusTwoValue &&  m_iTbEquipmentSaved == 0)
					{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				else
				{
				m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.NO_MODIFICATION;
				}

			}
			catch (Exception exp)
			{
				// Any other exceptions, show the standard error message and log it
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message, "CheckForChanges", "UIVehicleDetails");
				// On any exception the literal 1 is returned instead of m_iChangesMade, after the
				// localized error message is shown and logged.
				return 1;
			}
			return m_iChangesMade;
		}

		/// <summary>
		/// Instead of comparing with snapshots, any non-blank value in the equipment fields counts
		/// as a change. This matches the new-equipment flow, where the add handler clears the tab
		/// before entry.
		/// </summary>
		public int CheckForTBEquipChanges()
		{
			try
			{
				Logger.GetInstance().Log("Function called to check if any changes have been made to the Equipment tab", "CheckForTBEquipChanges", "UIVehicleDetails");
				m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.NO_MODIFICATION;
				// Trim means a field holding only spaces counts as empty and not as a change.
				if (cboEquipmentType.Text.Trim() != "" &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboTachographType.Text.Trim() != "" &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboUsedTcoChart.Text.Trim() != "" &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboMeasuringRange.Text.Trim() != "" &&  m_iTbEquipmentSaved == 0)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (txtEquipmentComments.Text.Trim() != "" &&  m_iTbEquipmentSaved == 0 && txtEquipmentComments.Enabled==true)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (cboFuelConsOne.Text != m_strStatusOneValue && txtStatusOne.Text != m_strStatusOneValue &&  m_iTbEquipmentSaved == 0)
				{
					if(txtStatusOne.Text != m_strStatusOneValue &&  m_iTbEquipmentSaved == 0)
					{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				else if (cboFuelConsTwo.Text != m_strStatusTwoValue &&  m_iTbEquipmentSaved == 0)
				{
					if(txtStatusTwo.Text != m_strStatusTwoValue &&  m_iTbEquipmentSaved == 0)
					{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				else
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.NO_MODIFICATION;
				}

			}
			catch (Exception exp)
			{
				// Any other exceptions, show the standard error message and log it
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message, "CheckForTBEquipChanges", "UIVehicleDetails");
				// Same error path as CheckForChanges: message box, log entry, then the literal 1.
				return 1;
			}
			return m_iChangesMade;
		}

		/// <summary>
		/// Sets the form's base scaling and client size and wires Load to UIVehicleDetails_Load.
		/// </summary>
		private void InitializeComponent()
		{
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(292, 271);
			this.Name = "UIVehicleDetails";
			this.Load += new System.EventHandler(this.UIVehicleDetails_Load);
		}

		/// <summary>
		/// Attached to Load but does nothing, so loading the form has no side effects from this
		/// handler.
		/// </summary>
		private void UIVehicleDetails_Load(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Prepares the Equipment tab for adding a new piece of equipment 
        /// to the current vehicle. 
        /// Fetches the latest timestamp first. If the vehicle can no longer 
        /// be found, the form is cleared, the concurrency message is shown 
        /// and the vehicle list is opened.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void cmdAddNewEquipmentClick(object sender, System.EventArgs e)
		{
			Logger.GetInstance().Log("Add New Equipment button clicked", "cmdAddNewEquipmentClick", "UIVehicleDetails");
            try
            {
                // The latest timestamp is fetched before any control changes. Any exception here
                // is handled as the vehicle no longer existing.
                FetchNewTimeStamp(appWindow.Globals.VehicleCode.ToString());
            }
            catch (Exception exe)
            {
                // The form is cleared before the message, so no stale vehicle data stays on screen
                // behind it.
                ClearAll();
                Logger.GetInstance().Log("Error: " + exe.Message, "cmdModifyClick", "UIVehicleDetails.cs");
                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Constructs a UIVehicleList, passing the content panels by reference.
                UIVehicleList uivehiclelist = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                // Returning here leaves the Equipment tab and buttons in their previous state.
                return;
            }

			// Change the current operation variable
			appWindow.Globals.CurrentOperation = "AddNewEquipment";

			// Enable all fields in the Equipment tab
			EnableEquipment();

			// Clear all fields in the Equipment tab
			ClearTBEquipment();

			// Disable the "Add New Equipment" and "Delete Equipment" buttons
			cmdAddNewEquipment.Enabled = false;
			// Blocks starting another add or deleting equipment while the new entry is unsaved.
			cmdDeleteEquipment.Enabled = false;

			// Enable the Equipment Type dropdown
			cboEquipmentType.Enabled = true;

			// Disable all of the Nav Buttons and the Add, Delete, Modify buttons
			cmdFirst.Enabled = false;
			// Navigation and record-level Add, Delete and Modify are switched off together. Among
			// these buttons, Save and Clear remain the way out of entry mode.
			cmdPrevious.Enabled = false;
			cmdNext.Enabled = false;
			cmdLast.Enabled = false;
			cmdAdd.Enabled = false;
			cmdDelete.Enabled = false;
			cmdModify.Enabled = false;

			// Enable the Save and Clear Buttons
			cmdSave.Enabled = true;
			cmdClear.Enabled = true;
			// Disabling comments also removes them from the CheckForTBEquipChanges test.
			txtEquipmentComments.Enabled = false;
			m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;

			// Bring focus to the Equipment Tab and to first field
			tbcVehGeneral.SelectedIndex = 1;
			// Resetting the flag after the tab is cleared makes both change checks consider the
			// equipment fields again for this new entry.
			m_iTbEquipmentSaved = 0;
			// Bring cursor focus to the first field to be filled - Equipment Type
			cboEquipmentType.Focus();
		}
	}
}
