/*
 * Switches the vehicle details form into edit mode when Modify is clicked. It first re-reads the
 * current vehicle's timestamp. If that call throws, the form is cleared, a message is shown and
 * the vehicle list is built instead. Otherwise it marks the shared current operation as "Modify",
 * resets the per-tab save state and enables all inputs. It then narrows which controls stay
 * editable from the option buttons and the stored DTCO status and end date.
 */
using System;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Globalization;
using System.Drawing.Printing;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
        #region Modify

        private void CmdModifyClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UIVehicleDetails");

                // Any exception here, not only a missing record, takes the cleanup path below and
                // ends the handler before edit mode is entered.
                try
                {
                    //check validity of record ie if record exists or not
                    FetchNewTimeStamp(appWindow.Globals.VehicleCode.ToString());
                }
                catch (Exception err)
                {
                    ClearAll();
                    Logger.GetInstance().Log("Error: " + err.Message, "cmdModifyClick", "UIVehicleDetails.cs");
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The new list instance is not stored; it receives the content panels by
                    // reference.
                    UIVehicleList UIVehicleListNavigate = new UIVehicleList(this.appWindow,ref pnlContent,ref pnlContentNavBar, ref pnlCountryIdentifier);
                    return;
                }


                // CurrentOperation lives on appWindow.Globals, so other code reading it sees
                // modify mode from here on.
                appWindow.Globals.CurrentOperation = "Modify";
                m_iTbGeneralSaved = 0;
                m_iTbEquipmentSaved = 0;
                m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;

                // EnableAll must run before the checks below, which only switch controls off; in
                // the reverse order it would re-enable them.
                EnableAll();

                //Equipment history
                if (optStatusOneOff.Checked == true)
                {
                    // In each option group the off option locks both inputs, fuel consumption
                    // unlocks only the combo box and status unlocks only the text box; with none
                    // checked, both keep the state EnableAll gave them.
                    cboFuelConsOne.Enabled = false;
                    txtStatusOne.Enabled = false;
                }
                else if (optFuelConsOne.Checked == true)
                {
                    cboFuelConsOne.Enabled = true;
                    txtStatusOne.Enabled = false;
                }
                else if (optStatusOne.Checked == true)
                {
                    cboFuelConsOne.Enabled = false;
                    txtStatusOne.Enabled = true;
                }

                //Equipment history
                if (optStatusTwoOff.Checked == true)
                {
                    cboFuelConsTwo.Enabled = false;
                    txtStatusTwo.Enabled = false;
                }
                else if (optFuelConsTwo.Checked == true)
                {
                    cboFuelConsTwo.Enabled = true;
                    txtStatusTwo.Enabled = false;
                }
                else if (optStatusTwo.Checked == true)
                {
                    cboFuelConsTwo.Enabled = false;
                    txtStatusTwo.Enabled = true;
                }

                //disable end date for active vehicles
                if (strDTCOAct.ToUpper(CultureInfo.InvariantCulture) == "ACTIVE" || strEndDate.Trim()=="")
                {
                    // The status comparison ignores case, so "active" also locks the end date, as
                    // does an end date that is empty or only spaces.
                    txtDTCOEndDate.Enabled = false;
                }
                else
                {
                    txtDTCOEndDate.Enabled = true;
                }
                
                //disable start date for Inactive vehicles
                if (strDTCOAct.ToUpper(CultureInfo.InvariantCulture) == "INACTIVE")
                {
                    // For example, status "Inactive" with a non-empty end date leaves the end date
                    // editable but locks the start date.
                    txtDTCOStartDt.Enabled = false;
                }
                else
                {
                    txtDTCOStartDt.Enabled = true;
                }
                
                txtRegistrationNo.Focus();

                // Navigation stays available during the edit, while Add, Delete, Modify and the
                // equipment type are locked.
                cmdFirst.Enabled = true;
                cmdPrevious.Enabled = true;
                cmdNext.Enabled = true;
                cmdLast.Enabled = true;
                cboEquipmentType.Enabled = false;
                cmdAdd.Enabled = false;
                cmdDelete.Enabled = false;
                cmdModify.Enabled = false;
                cmdSave.Enabled = true;
                cmdClear.Enabled = true;
                cmdAddNewEquipment.Enabled = true;
                cboEquipmentType.Enabled = false;
                // This line only enables the comments box; it never disables it when no equipment
                // type is shown.
                if (cboEquipmentType.Text!= "")
                    txtEquipmentComments.Enabled = true;
            }
            catch (Exception err)
            {
                // The user sees only the generic message; the exception text goes to the log.
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "CmdModifyClick", "UIVehicleDetails");
            }
        }

        #endregion

    }
}
