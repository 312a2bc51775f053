/*
 * Handles the record navigation, Add and Delete buttons of the vehicle details form, which pages
 * through the rows of the KT_VEHICLE table in dsVehicleDetails using the row index m_iCurRec. Next
 * and Last first pass the on-screen values through SaveScreenValues and AutoSaveonNavigate. Only
 * then do they move m_iCurRec and call Show and FetchNewTimeStamp_1 for the row now shown. Add
 * clears the form and sets the button and panel states for entering a new vehicle. Delete runs a
 * chain of business-object checks and Yes/No prompts keyed on the current vehicle code before
 * calling DeleteVehicle. It then clamps m_iCurRec to the rows that remain and shows a neighbouring
 * row, or clears the form when none is left.
 */
#region USING DIRECTIVES
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
#endregion //USING DIRECTIVES

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIVehicleDetails : System.Windows.Forms.Form
    {
        #region BUTTON CLICK
        /// <summary>
        /// Executes command for Go to next button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdNextClick(object sender, System.EventArgs e)
        {
            // Any exception in the steps below is caught, so the click never ends the form. If
            // Show throws after the index has moved, m_iCurRec keeps its new value.
            try
            {
                // Each handler logs its click with the method and form names, so entries can be
                // traced to the button that was pressed.
                Common.Logger.GetInstance().Log("Go To Next button clicked", "CmdNextClick", "UIVehicleDetails");
                // The order matters here: the screen values are captured first, then the equipment
                // name is cleared, then the autosave runs with the click's sender and args. The
                // row index does not change until all three steps are done.
                SaveScreenValues();
                m_strEquipName = "";
                // AutoSaveonNavigate receives the same sender and event args as the click itself.
                AutoSaveonNavigate(sender, e);
                // When the current row is already the last one (index Count - 1), the empty branch
                // means the click saves but does not move. For example, with 5 rows and m_iCurRec
                // at 4, nothing changes after the save.
                if (m_iCurRec == dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                {
                }
                else
                {
                    // Moves one row forward. For example, with 5 rows and m_iCurRec at 2, the
                    // index becomes 3 and the fourth row is displayed.
                    m_iCurRec++;
                    Show(ref dsVehicleDetails, m_iCurRec);
                    //code added to get the latest time stamp value for the record
                    FetchNewTimeStamp_1();
                }
            }
            catch (Exception ex)
            {
                // The user sees only the generic localized error text and the application name;
                // the exception message goes to the log alone.
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Common.Logger.GetInstance().Log("Error : " + ex.Message, "CmdNextClick", "UIVehicleDetails");
            }
        }
        /// <summary>
        /// Executes command for Go to last button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdLastClick(object sender, System.EventArgs e)
        {
            try
            {
                
                // Follows the same save-then-move sequence as the Next handler.
                Common.Logger.GetInstance().Log("Go To Last button clicked", "CmdLastClick", "UIVehicleDetails");
                SaveScreenValues();
                //TaskID432_10Oct07_Added to clear EquipName before navigation
                m_strEquipName = "";
                AutoSaveonNavigate(sender, e);
                // The table is looked up here as "kt_vehicle" but as "KT_VEHICLE" elsewhere in the
                // form. DataTableCollection matches names without regard to case when only one
                // table fits, so both spellings reach the same rows.
                if (m_iCurRec == dsVehicleDetails.Tables["kt_vehicle"].Rows.Count - 1)
                {
                }
                else
                {
                    // Jumps straight to the last index. For example, with 8 rows and m_iCurRec at
                    // 1, it becomes 7, and Show then displays that row.
                    m_iCurRec = dsVehicleDetails.Tables["kt_vehicle"].Rows.Count - 1;
                    Show(ref dsVehicleDetails, m_iCurRec);
                    //code added to get the latest time stamp value for the record
                    FetchNewTimeStamp_1();
                }
            }
            catch (Exception ex)
            {
                // This is the same localized error box and log entry pattern used by every handler
                // in the form.
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Common.Logger.GetInstance().Log("Error : " + ex.Message, "CmdLastClick", "UIVehicleDetails");
            }
        }

        #region Add Button
        /// <summary>
        /// Executes command for Add button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdAddClick(object sender, System.EventArgs e)
        {
            try
            {
                // In add mode the form resets its save state, empties the equipment dataset and
                // sets the global CurrentOperation to "Add" before the controls are reset.
                Common.Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UIVehicleDetails");
                //added for Task 8808 for resetting TS to null
                //TaskID683_ts_0dec07_To prevent updation of blank ts to database
                InitialiseForTabSave();
                // Clear the Equipment DataSet:
                dsVehEquipment.Clear();
                // initialise also for Event editor
                appWindow.Globals.CurrentOperation = "Add";
                // Controls are enabled first and then cleared, and InitForAddChanges runs last.
                // This means its adjustments apply on top of the blank form.
                EnableAll();
                ClearAll();
                InitForAddChanges();
                // The new vehicle's assigned site starts out as the site currently selected in
                // cboSite.
                cboAssignedSite.Text = cboSite.Text;
                // Equipment cannot be added or deleted until the vehicle itself exists, so both
                // equipment buttons are greyed out while the buttons stay visible.
                cmdAddNewEquipment.Enabled = false;
                cmdDeleteEquipment.Enabled = false;
                //
                cmdFirst.Enabled = false;
                // All four navigation buttons are disabled, so the user cannot move to another row
                // while the new record is unsaved.
                cmdPrevious.Enabled = false;
                cmdNext.Enabled = false;
                cmdLast.Enabled = false;
                //
                cmdAdd.Enabled = false;
                cmdDelete.Enabled = false;
                cmdModify.Enabled = false;
                //
                cmdSave.Enabled = true;
                // Save and Clear are the only record actions left enabled. Add, Delete and Modify
                // stay off until the new entry is saved or cleared.
                cmdClear.Enabled = true;
                //
                txtEquipmentComments.Enabled = false;
                //hiding all the controls which are not being used for other than tacho
                grpbxStatusOne.Hide();
                // Tachograph-specific group boxes (status, DTCO, calibration, additional data) are
                // hidden. A new vehicle starts with only the general equipment type and comment
                // controls in view.
                grpbxStatusTwo.Hide();
                grpbxDTCO.Hide();
                grpbxCalibData.Hide();
                grpbxAddDataRecrd.Hide();
                txtEquipmentComments.Enabled = false;
                // The equipment type combo stays selectable even though the comments box and the
                // equipment buttons are disabled.
                cboEquipmentType.Enabled = true;
                cmdAddNewEquipment.Show();
                cmdDeleteEquipment.Show();
                lblEquipmentComments.Show();
                lblEquipmentType.Show();
                cboEquipmentType.Show();
                txtEquipmentComments.Show();
                // The tachograph group is hidden as well, so no tachograph panel is shown until an
                // equipment type leads to one.
                grpbxTachograph.Hide();
                // Clearing the equipment name here keeps a name from the previously shown vehicle
                // out of the new record.
                m_strEquipName = "";
                /* if the transport types are retrieved from db then the code must be kept on if loop
                 * else leave it as else 
                 */
                if (System.Convert.ToBoolean(Globals.GetInstance().Settings["Others"]))
                {
                    // The default transport type is taken from the settings in a fixed priority:
                    // Others, then Goods, then Passenger. For example, if Others is "False" and
                    // Goods is "True", the combo shows the localized Goods text. A setting value
                    // that Convert.ToBoolean cannot parse throws, and the catch below handles it.
                    cboTransportType.Text = ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture);
                }
                else if (System.Convert.ToBoolean(Globals.GetInstance().Settings["Goods"]))
                {
                    // This branch is reached only when the Others setting is false.
                    cboTransportType.Text = ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture);
                }
                else if (System.Convert.ToBoolean(Globals.GetInstance().Settings["Passenger"]))
                {
                    cboTransportType.Text = ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture);
                }
                // If none of the three settings is true, cboTransportType keeps whatever text the
                // reset left behind, and m_strTransType copies that text as the starting transport
                // type.
                m_strTransType = cboTransportType.Text;
            }
            catch (Exception ex)
            {
                // An exception part-way through leaves the controls in whatever mixed enabled or
                // hidden state had been reached.
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Common.Logger.GetInstance().Log("Error : " + ex.Message, "CmdAddClick", "UIVehicleDetails");
            }
        }
        #endregion

        #region Delete Button
        /// <summary>
        /// Executes command for Delete button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdDeleteClick(object sender, System.EventArgs e)
        {

            // prompt starts as "No" and is set to "Yes" only when no group prompt is needed. Later
            // checks go ahead if either prompt or strConfirm holds "Yes".
            string prompt="No";
            string strConfirm;
            Common.Logger.GetInstance().Log("Delete button clicked", "CmdDeleteClick", "UIVehicleDetails");
            // This first confirmation sits outside the try block. Only the checks and the deletion
            // that follow are covered by the error handler.
            DialogResult result = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            strConfirm = result.ToString();
            // Answers are compared as strings through DialogResult.ToString. Choosing No ends the
            // handler without any further checks.
            if (strConfirm == System.Windows.Forms.DialogResult.Yes.ToString())
            {
                try
                {
                    // A status result other than 0 for the vehicle's files blocks the deletion and
                    // shows the file-in-process message below.
                    if (m_VehDetailsBO.CheckFileStatusVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
                    {
                        // A result other than 0 from the archive-file check blocks the deletion
                        // and shows the archive message below.
                        if (m_VehDetailsBO.CheckAssociatedVehArchiveFile(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
                        {
                                // check vehicle group is assigned to this vehicle. if assigned then prompt user that "Vehicle belonging to a group, Do u still want to delete?"
                                if (m_VehDetailsBO.CheckVehicleGrpAssignedtoVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 1)
                                {
                                    // When the vehicle belongs to a group, the user is asked
                                    // again, and strConfirm is overwritten with that second
                                    // answer.
                                    result = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteVehGrpAssociation", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                    strConfirm = result.ToString();
                                }
                                else
                                    prompt = System.Windows.Forms.DialogResult.Yes.ToString();
                                // The deletion continues if the user confirmed the group prompt,
                                // or if no group prompt was needed. A No to the group prompt
                                // leaves both values short of "Yes" and stops here.
                                if (strConfirm == System.Windows.Forms.DialogResult.Yes.ToString() || prompt == System.Windows.Forms.DialogResult.Yes.ToString())
                                {
                                    System.Windows.Forms.DialogResult result2;
                                    // The flow splits on whether a chart is assigned to the
                                    // vehicle (1). Each branch then splits again on the driver
                                    // check, so there are four paths, and each one unlinks
                                    // whatever is assigned before DeleteVehicle runs.
                                    if ((m_VehDetailsBO.CheckVehicleAssignedChart(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 1))
                                    {
                                        // In this branch, a chart and a driver are both assigned.
                                        // The driver check reads the vehicle code from
                                        // Globals.GetInstance(), while the other calls use
                                        // appWindow.Globals.
                                        if (m_VehDetailsBO.CheckVehicleDriverAssigned(Convert.ToInt32(Globals.GetInstance().VehicleCode)) == 1)
                                        {
                                            // One Yes/No prompt covers both the chart and the
                                            // driver links. No leaves the vehicle and its links
                                            // unchanged.
                                            result2 = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleList.ChartDriverAssigned", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                            if (result2.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
                                            {
                                                // The chart link is updated first, and the driver
                                                // link is touched only if that returns 0. A nonzero
                                                // result ends this path without a message.
                                                if (m_VehDetailsBO.UpdateChartForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
                                                {
                                                    // DeleteVehicle is reached only after both the chart
                                                    // and the driver updates have returned 0.
                                                    if (m_VehDetailsBO.UpdateDriverForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
                                                    {
                                                        int retVal;
                                                        // DeleteVehicle receives dsVehicleDetails by ref, so
                                                        // the rows checked below are those of the dataset as
                                                        // it comes back. A return of 0 takes the success
                                                        // path.
                                                        retVal = m_VehDetailsBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode), ref dsVehicleDetails);

                                                        // After a successful delete, the equipment fields
                                                        // and the value object's equipment type are reset,
                                                        // so nothing from the deleted vehicle carries over
                                                        // to the next row shown.
                                                        if (retVal == 0)
                                                        {
                                                            // clear the equipment table fields:
                                                            ClearTBEquipment();
                                                            // Setting EquipmentType to null on m_VehicleVO
                                                            // clears the deleted vehicle's equipment type from
                                                            // the shared value object.
                                                            m_VehicleVO.EquipmentType = null;

                                                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                            //When last record is deleted we have to show the record before that
                                                            //(ie.)(n-2)th record instead of (n-1)th record
                                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                            {
                                                                // Clamps the index when it now points past the end.
                                                                // For example, with 5 rows and m_iCurRec at 4, the
                                                                // dataset may come back with 4 rows; the index
                                                                // becomes 3, so the new last row is shown.
                                                                m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                            }
                                                            // When the last remaining row was deleted, the count
                                                            // is 0 and the clamp gives -1. The form is then
                                                            // cleared and the "no more" message is shown.
                                                            if (m_iCurRec < 0)
                                                            {
                                                                ClearAll();
                                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                                // A UIVehicleList is constructed with the
                                                                // application window and the same content, nav-bar
                                                                // and country panels that this form uses.
                                                                UIVehicleList vehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                            }
                                                            else
                                                            {
                                                                // When the deleted row was not the last one, the
                                                                // unchanged index now selects the row that followed
                                                                // it.
                                                                Show(ref dsVehicleDetails, m_iCurRec);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A nonzero DeleteVehicle result is reported with
                                                            // the localized "Conncurrency.delete" message after
                                                            // the form is cleared.
                                                            ClearAll();
                                                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                            // The same clamp as in the success path runs before
                                                            // a row is chosen to show.
                                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                            {
                                                                m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                            }
                                                            // This test is <= 0, unlike the < 0 used on success,
                                                            // so an index of 0 also ends in the empty form and
                                                            // the "no more" message.
                                                            if (m_iCurRec <= 0)
                                                            {
                                                                ClearAll();
                                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                                UIVehicleList vehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                            }
                                                            else
                                                            {
                                                                // Show sets m_iCurRec to the row it shows, so the
                                                                // index moves back one row with it.
                                                                Show(ref dsVehicleDetails, m_iCurRec - 1);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (m_VehDetailsBO.CheckVehicleDriverAssigned(Convert.ToInt32(Globals.GetInstance().VehicleCode)) == 0)
                                        {
                                            // In this branch a chart is assigned but no driver.
                                            // The user confirms unlinking the chart only.
                                            result2 = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleList.ChartAssigned", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                            if (result2.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
                                            {
                                                // Only the chart link needs updating here; when that
                                                // returns 0 the vehicle is deleted straight away.
                                                if (m_VehDetailsBO.UpdateChartForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
                                                {
                                                    int retVal;
                                                    // This path shares the success handling of the other
                                                    // paths, but it reports a failed delete differently
                                                    // (see the error below).
                                                    retVal = m_VehDetailsBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode), ref dsVehicleDetails);

                                                    if (retVal == 0)
                                                    {
                                                        // clear the equipment table fields:
                                                        ClearTBEquipment();
                                                        m_VehicleVO.EquipmentType = null;

                                                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                        //When last record is deleted we have to show the record before that
                                                        //(ie.)(n-2)th record instead of (n-1)th record
                                                        if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                        {
                                                            m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                        }
                                                        if (m_iCurRec < 0)
                                                        {
                                                            ClearAll();
                                                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                            UIVehicleList vehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                        }
                                                        else
                                                        {
                                                            Show(ref dsVehicleDetails, m_iCurRec);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A failed delete on this path shows the error text
                                                        // for code -170 from ErrorHandler and leaves the
                                                        // form as it was: no clearing and no move.
                                                        System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-170, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no chart assigned, only a driver link can need
                                        // unlinking first.
                                        if (m_VehDetailsBO.CheckVehicleDriverAssigned(Convert.ToInt32(Globals.GetInstance().VehicleCode)) == 1)
                                        {
                                            // The user confirms removing the driver link before
                                            // anything is changed.
                                            result2 = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleList.DriverAssigned", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                            if (result2.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
                                            {
                                                // The group check and prompt run again here. If the
                                                // first group check returned 0, prompt is already
                                                // "Yes" and the condition below passes whatever this
                                                // check finds. If the first check returned 1, the
                                                // user's answer to this repeated prompt decides
                                                // whether the deletion continues.
                                                if (m_VehDetailsBO.CheckVehicleGrpAssignedtoVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 1)
                                                {
                                                    result = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteVehGrpAssociation", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                                    strConfirm = result.ToString();
                                                }
                                                else
                                                    prompt = System.Windows.Forms.DialogResult.Yes.ToString();
                                                // The deletion continues on a Yes to the group
                                                // prompt, or when no group prompt was needed.
                                                if (strConfirm == System.Windows.Forms.DialogResult.Yes.ToString() || prompt == System.Windows.Forms.DialogResult.Yes.ToString())
                                                {
                                                    // The driver link is removed first, and
                                                    // DeleteVehicle runs only when that returns 0.
                                                    if (m_VehDetailsBO.UpdateDriverForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
                                                    {
                                                        int retVal;
                                                        // From here on, the success and failure handling
                                                        // matches the chart-and-driver path: clamp the
                                                        // index, then show a row or clear the form.
                                                        retVal = m_VehDetailsBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode), ref dsVehicleDetails);

                                                        if (retVal == 0)
                                                        {
                                                            // clear the equipment table fields:
                                                            ClearTBEquipment();
                                                            m_VehicleVO.EquipmentType = null;

                                                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                            //When last record is deleted we have to show the record before that
                                                            //(ie.)(n-2)th record instead of (n-1)th record
                                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                            {
                                                                m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                            }
                                                            if (m_iCurRec < 0)
                                                            {
                                                                ClearAll();
                                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                                UIVehicleList vehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                            }
                                                            else
                                                            {
                                                                Show(ref dsVehicleDetails, m_iCurRec);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // On failure the form is cleared before the message
                                                            // is shown and a row is chosen to display.
                                                            ClearAll();
                                                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                            {
                                                                m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                            }
                                                            if (m_iCurRec <= 0)
                                                            {
                                                                ClearAll();
                                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                                UIVehicleList vehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                            }
                                                            else
                                                            {
                                                                // On this failure path the row before the clamped
                                                                // index is shown. For example, with 5 rows and
                                                                // m_iCurRec at 3, row 2 is displayed.
                                                                Show(ref dsVehicleDetails, m_iCurRec - 1);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no chart and no driver assigned, nothing needs
                                            // unlinking, so the vehicle is deleted without a
                                            // further prompt.
                                            int retVal;
                                            retVal = m_VehDetailsBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode), ref dsVehicleDetails);
                                            // A result of 0 takes the same success handling as the
                                            // other paths: reset the equipment fields, show the
                                            // success message, clamp the index, and show a row or
                                            // clear the form.
                                            if (retVal == 0)
                                            {
                                                // clear the equipment table fields:
                                                ClearTBEquipment();
                                                m_VehicleVO.EquipmentType = null;

                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                //When last record is deleted we have to show the record before that
                                                //(ie.)(n-2)th record instead of (n-1)th record
                                                if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                {
                                                    m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                }
                                                if (m_iCurRec < 0)
                                                {
                                                    ClearAll();
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                    UIVehicleList vehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                }
                                                else
                                                {
                                                    Show(ref dsVehicleDetails, m_iCurRec);
                                                }
                                            }
                                            else
                                            {
                                                // A nonzero result is handled as on the other
                                                // failure paths: clear the form, show the message,
                                                // clamp the index, then show the previous row or the
                                                // empty-form message.
                                                ClearAll();
                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                {
                                                    m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                }
                                                // An index of 0 or less after the clamp ends in the
                                                // empty form, even if rows remain.
                                                if (m_iCurRec <= 0)
                                                {
                                                    ClearAll();
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                    UIVehicleList vehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                }
                                                else
                                                {
                                                    // Shows the row before the clamped index, for
                                                    // example row 1 when m_iCurRec is 2.
                                                    Show(ref dsVehicleDetails, m_iCurRec - 1);
                                                }
                                            }
                                        }
                                    }
                                }
                        }
                        else
                        {
                            // The vehicle has associated archive files, so it is not deleted and
                            // the user gets a localized error.
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.ArchiveFile", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // The vehicle's files have a nonzero status, so the deletion is refused
                        // with the file-in-process error.
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.FileInProcessVehicle", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }

                catch (Exception ex)
                {
                    // Any exception from the checks, prompts or deletion gives the generic
                    // localized error. Its message is logged under CmdDeleteClick.
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    Common.Logger.GetInstance().Log("Error : " + ex.Message, "CmdDeleteClick", "UIVehicleDetails");
                }
            }
        }
        #endregion
        #endregion BUTTON CLICK
    }
}
