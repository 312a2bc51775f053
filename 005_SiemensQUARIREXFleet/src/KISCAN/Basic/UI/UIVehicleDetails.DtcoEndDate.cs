/*
 * Handles the DTCO end date button on the vehicle details form by opening a modal date picker,
 * writing the chosen date into the DTCO end date text box, and reporting any error with a
 * localized message box and a log entry.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
		#region ControlHandling
        private static bool m_bDirty=false;
        #endregion

        #region DTCO
        

        private void cmdDTCOEndDateClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("DTCO End date button clicked", "cmdDTCOEndDateClick", "UIVehicleDetails");

                DateDialog oDateDialog = new DateDialog();
                // Blocks until the dialog closes; the text box below is only filled when the
                // dialog is confirmed with OK.
                if (oDateDialog.ShowDialog() == DialogResult.OK)
                {
                    // The date is formatted with the current date format setting, so the text box
                    // shows the same format as other dates.
                    this.txtDTCOEndDate.Text = oDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
                }
                // Runs whether the dialog was confirmed or cancelled.
                oDateDialog.Dispose();
            }
            catch (Exception ex)
            {
                // Both the message text and the caption are looked up in the current culture.
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "cmdDTCOEndDateClick", "UIVehicleDetails");
            }
        }
        #endregion
	}
}
