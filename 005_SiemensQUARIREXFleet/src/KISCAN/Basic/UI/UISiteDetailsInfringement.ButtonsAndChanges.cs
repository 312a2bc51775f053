/*
 * Manages the site details form's button states, Clear action, tooltips and change detection, all
 * driven by the string in appWindow.Globals.CurrentOperation. SetButtons and CmdClearClick switch
 * on that string ("Add", "Modify", "DoubleClick", "SaveOnAdd", "SaveOnModify") to enable or
 * disable controls. The m_str* fields hold baseline values: InitForAddChanges blanks them, and
 * CheckIfModifyDone compares them against the trimmed control contents. FetchNewTimeStamp reads
 * the current site's timestamp from the database into Globals.strTimeStamp_Site. Most methods
 * catch exceptions, show a localized error box and log the message instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for SiteDetails.
	/// </summary>
	public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
	{
        /// <summary>
        /// Function added for getting the site index for selecting the site from the site list
        /// </summary>
        /// <param name="inSiteCode">Code of the site whose position is to be determined</param>
        /// <returns>Position of the site in the dataset</returns>

        #region GetOriginalRowId

        public int GetOriginalRowId(int inSiteCode)
        {
            // Any exception, such as a missing KT_SITES table or a key that cannot be converted to
            // an integer, shows the error box and returns -1. That is the same value as "not
            // found", so a caller cannot tell the two apart.
            try
            {
                // -1 is the not-found result, and it is also what an empty table returns because
                // the loop never runs.
                int RowId = -1;
                // Linear scan in the table's current row order, so the result is a position within
                // KT_SITES and not the site key itself.
                for (int i = 0; i < this.m_dsSiteDetails.Tables["KT_SITES"].Rows.Count; i++)
                {
                    // The key column is picked by the siteColumns.SiteKey enum value and converted
                    // to int. For example, with keys 10, 25, 42 in rows 0 to 2, an inSiteCode of
                    // 42 gives RowId 2.
                    if (inSiteCode == Convert.ToInt32(this.m_dsSiteDetails.Tables["KT_SITES"].Rows[i].ItemArray[(int)siteColumns.SiteKey]))
                    {
                        // The break keeps the first match, so if a key appears twice the lower
                        // index is returned.
                        RowId = i;
                        break;
                    }
                }
                return RowId;
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Logged under the source name "UISiteList", not "UISiteDetails".
                Logger.GetInstance().Log("Error : " + e.Message, "GetOriginalRowId", "UISiteList");
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// This function fetches the latest timestamp values for the site displayed on the screen
        /// </summary>

        #region FetchNewTimeStamp
        private void FetchNewTimeStamp()
        {
            // Clearing first keeps rows from an earlier fetch from staying in the set, so Rows[0]
            // comes from this call.
            this.DsTimestamp.Clear();
            // GetSiteTimeStamp fills DsTimestamp through the ref argument. A return value of 0 is
            // taken as success.
            int sqlret = this.m_DBMaster.GetSiteTimeStamp(this.appWindow.Globals.SiteCode, ref this.DsTimestamp);
            // The row check looks up the KT_SITES table by name, while the read below uses the
            // first table. Both must refer to the same filled table.
            if (sqlret == 0 && DsTimestamp.Tables["KT_SITES"].Rows.Count > 0)
            {
                // Only the first column of the first row is kept, as a string. If the call fails
                // or returns no rows, the previous Globals.strTimeStamp_Site value stays in place.
                Globals.strTimeStamp_Site = DsTimestamp.Tables[0].Rows[0][0].ToString();
            }
            // The flag is reset whether or not a timestamp was read. There is no try block here,
            // so exceptions go to the caller.
            blnTimeStampError = false;
        }
        #endregion
        /// <summary>
        /// This function fetches the latest timestamp values for the site displayed on the screen
        /// </summary>

        #region FetchNewTimeStamp_1
        private void FetchNewTimeStamp_1()
        {            
            // Same as FetchNewTimeStamp except that the row check uses the first table by index
            // rather than KT_SITES by name.
            this.DsTimestamp.Clear();            
            int sqlret = this.m_DBMaster.GetSiteTimeStamp(this.appWindow.Globals.SiteCode, ref this.DsTimestamp);            
            if (sqlret == 0 && DsTimestamp.Tables[0].Rows.Count > 0)
            {
               Globals.strTimeStamp_Site = DsTimestamp.Tables[0].Rows[0][0].ToString();
            }
            // Cleared unconditionally, as in FetchNewTimeStamp.
            blnTimeStampError = false;
                       
        }
        #endregion

        /// <summary>
        /// This function clears all the textboxes and resets the checkboxes for week off
        /// </summary>
        /// <param name="sender">Sending control object</param>
        /// <param name="e">Events associated with the sending control object</param>

        #region CmdClearClick
        private void CmdClearClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Clear button clicked", "CmdClearClicked", "UISiteDetails");
                // Only "Add" and "Modify" are handled; in any other operation the Clear click does
                // nothing beyond logging. The match is exact and case-sensitive.
                switch (this.appWindow.Globals.CurrentOperation)
                {
                    case ("Add"):
                        // In Add mode there is no dataset row to restore, so the fields are
                        // emptied and the cursor goes back to the reference box.
                        this.ClearAll();
                        this.txtReference.Focus();
                        break;

                    case ("Modify"):                        
                        // Rejecting the pending dataset edits before LoadScreenValues means the
                        // screen is reloaded from the stored values. Without it, unsaved edits
                        // held in the dataset could reappear on the screen.
                        this.m_dsSiteDetails.RejectChanges();
                        this.ClearAll();
                        this.LoadScreenValues();
                        this.DisableAll();
                        // Leaves the same button state that SetButtons gives for "DoubleClick":
                        // navigation, Add, Modify and Delete on, Save and Clear off.
                        this.cmdFirst.Enabled = true;
                        this.cmdPrevious.Enabled = true;
                        this.cmdNext.Enabled = true;
                        this.cmdLast.Enabled = true;
                        this.cmdAdd.Enabled = true;
                        this.cmdModify.Enabled = true;
                        this.cmdDelete.Enabled = true;
                        this.cmdSave.Enabled = false;
                        this.cmdClear.Enabled = false;
                        // Switching the operation to "DoubleClick" ends the modify session, so
                        // later SetButtons calls treat the screen as view-only.
                        this.appWindow.Globals.CurrentOperation = "DoubleClick";
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);

                Logger.GetInstance().Log("Error : " + ex.Message, "CmdClearClick", "UISiteDetails");
            }
        }
        #endregion

        /// <summary>
        /// This function is used to enable or disable all buttons on the screen
        /// </summary>

        #region ShowButtons
        private void ShowButtons()
        {
            try
            {
                // Only writes a log entry; it changes no button state.
                Logger.GetInstance().Log("Function called to show the buttons based on the previous operation performed", "ShowButtons", "UISiteDetails");
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);

                Logger.GetInstance().Log("Error : " + e.Message, "ShowButtons", "UISiteDetails");
            }
        }
        #endregion
        /// <summary>
        /// This function sets the menu options in the menu page
        /// </summary>

        #region SetButtons
        public void SetButtons()
        {
            try
            {
                Logger.GetInstance().Log("Inside Set buttons function, button clicked = " + this.appWindow.Globals.CurrentOperation, "SetButtons", "UISiteDetails");
                // Every handled case returns early, so ShowButtons below runs only when
                // CurrentOperation matches none of the five strings.
                switch (this.appWindow.Globals.CurrentOperation)
                {
                    case ("Add"):
                        // EnableAll unlocks the fields; the buttons that would leave or change the
                        // new record are then switched off.
                        EnableAll();
                        cmdAdd.Enabled = false;
                        cmdModify.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdFirst.Enabled = false;
                        cmdPrevious.Enabled = false;
                        cmdNext.Enabled = false;
                        cmdLast.Enabled = false;
                        // A new site defaults to Monday to Friday checked and Saturday and Sunday
                        // unchecked.
                        chkSaturday.Checked = false;
                        chkSunday.Checked = false;                        
                        chkMonday.Checked = true;
                        chkTuesday.Checked = true;
                        chkWednesday.Checked = true;
                        chkThursday.Checked = true;
                        chkFriday.Checked = true;                        
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;
                        return;

                    case ("Modify"):                        
                        // In Modify mode navigation stays enabled, but Add, Modify and Delete are
                        // off, and Save and Clear are on.
                        EnableAll();
                        cmdModify.Enabled = false;                        
                        // The timestamp is refreshed when editing starts. An exception from
                        // FetchNewTimeStamp is caught by this method's catch, which leaves the
                        // remaining buttons in this case unset.
                        this.FetchNewTimeStamp();
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAdd.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;

                        return;
                    // "DoubleClick", "SaveOnAdd" and "SaveOnModify" all produce the same view
                    // state: fields disabled, Save and Clear off, everything else on.
                    case ("DoubleClick"):
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        return;

                    case ("SaveOnAdd"):
                        
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        return;


                    case ("SaveOnModify"):
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        return;
                    


                }

                // Reached only for an unrecognised operation string, and ShowButtons itself only
                // logs.
                ShowButtons();
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);

                Logger.GetInstance().Log("Error : " + e.Message, "SetButtons", "UISiteDetails");
            }
        }
        #endregion

        #region SetToolTip
        /// <summary>
        /// Function for setting the tool tips
        /// </summary>
        private void SetToolTip()
        {
            try
            {
                Logger.GetInstance().Log("Setting the ToolTip", "SetToolTip", "UISiteDetails");

                // One ToolTip component serves every button. Each text is looked up by a
                // SiteDetails.*ToolTip resource key for the current culture, so a failed lookup
                // stops the remaining assignments.
                m_toolTipVehicleDetials.SetToolTip(this.cmdBack, ResourceHandler.GetValue("SiteDetails.cmdBackToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdFirst, ResourceHandler.GetValue("SiteDetails.cmdFirstToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdPrevious, ResourceHandler.GetValue("SiteDetails.cmdPreviousToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdNext, ResourceHandler.GetValue("SiteDetails.cmdNextToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdLast, ResourceHandler.GetValue("SiteDetails.cmdLastToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdAdd, ResourceHandler.GetValue("SiteDetails.cmdAddToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdDelete, ResourceHandler.GetValue("SiteDetails.cmdDeleteToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdModify, ResourceHandler.GetValue("SiteDetails.cmdModifyToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdSave, ResourceHandler.GetValue("SiteDetails.cmdSaveToolTip", Globals.GetInstance().Culture));
                m_toolTipVehicleDetials.SetToolTip(this.cmdClear, ResourceHandler.GetValue("SiteDetails.cmdClearToolTip", Globals.GetInstance().Culture));
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);

                Logger.GetInstance().Log("Error : " + e.Message, "SetToolTip", "UISiteDetails");
            }
        } 
        #endregion

        /// <summary>
        /// This function checks if modification has been done on the screen
        /// </summary>
        /// <returns>Returns 1 if change detected else returns zero for unchanged</returns>

        #region CheckModifyDone
        private int CheckIfModifyDone()
        {
            try
            {
                Logger.GetInstance().Log("Checking if modification has been done on screen", "CheckModifyDone", "UISiteDetails");

                // Reset on every call, so the result reflects only the current comparison.
                this.m_iChangesMade = 0;
                // The else-if chain stops at the first difference, so the method returns 1 or 0,
                // or -1 after an exception. Screen text is trimmed before comparison: with a
                // baseline of "Depot", the text "Depot  " counts as unchanged.
                if (this.m_strReference != txtReference.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strName != txtName.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strComments != txtComments.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strAddress1 != txtAddress1.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strAddress2 != txtAddress2.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strPostalCode != txtPostalCode.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strLocation != txtLocation.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strEMail != txtEMail.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strTelephone != txtTelephone.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strFax != txtFax.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (this.m_strContact != txtContact.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (chkMonday.Checked && this.m_strMonday != "true")
                {
                    // Worked case after InitForAddChanges: the baseline is "false" while
                    // SetButtons has checked Monday for Add, so this branch sets 1 straight away.
                    m_iChangesMade = 1;
                }
                else if (!chkMonday.Checked && this.m_strMonday != "false")
                {
                    m_iChangesMade = 1;
                }
                else if (chkTuesday.Checked && this.m_strTuesday != "true")
                {
                    m_iChangesMade = 1;
                }
                else if (!chkTuesday.Checked && this.m_strTuesday != "false")
                {
                    m_iChangesMade = 1;
                }
                else if (chkWednesday.Checked && this.m_strWednesday != "true")
                {
                    m_iChangesMade = 1;
                }
                else if (!chkWednesday.Checked && this.m_strWednesday != "false")
                {
                    m_iChangesMade = 1;
                }
                else if (chkThursday.Checked && this.m_strThursday != "true")
                {
                    m_iChangesMade = 1;
                }
                else if (!chkThursday.Checked && this.m_strThursday != "false")
                {
                    m_iChangesMade = 1;
                }
                else if (chkFriday.Checked && this.m_strFriday != "true")
                {
                    m_iChangesMade = 1;
                }
                else if (!chkFriday.Checked && this.m_strFriday != "false")
                {
                    m_iChangesMade = 1;
                }
                else if (chkSaturday.Checked && this.m_strSaturday != "true")
                {
                    m_iChangesMade = 1;
                }
                else if (!chkSaturday.Checked && this.m_strSaturday != "false")
                {
                    m_iChangesMade = 1;
                }
                else if (chkSunday.Checked && this.m_strSunday != "true")
                {
                    m_iChangesMade = 1;
                }
                else if (!chkSunday.Checked && this.m_strSunday != "false")
                {
                    m_iChangesMade = 1;
                }
                else if (m_strRefPeriod != m_numMaxLength.Value.ToString() && (Globals.GetInstance().InfringementFlag||Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }
                else if (m_strMaxhours != txtMaxhours.Text.Trim() && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }

                else if (m_strStartTime != txtstarttime.Text.Trim() && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }
                else if (m_strStartTime1 != txtstarttimeHGV.Text.Trim() && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }
                else if (m_strFinishtime != txtFinishtime.Text.Trim() && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }
                else if (m_strFinishtime1 != txtFinishtimeHGV.Text.Trim() && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }                
            
                // 1 means at least one field differs from its baseline; 0 means none differ.
                return m_iChangesMade;
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);

                Logger.GetInstance().Log("Error : " + e.Message, "CheckIfModifyDone", "UISiteDetails");
                // -1 is distinct from both 0 and 1, so a caller that tests only for 1 treats a
                // failed check as "no change".
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// This function initialised all the modifyable fields
        /// </summary>

        #region InitForAddChanges
        private void InitForAddChanges()
        {
            try
            {
                Logger.GetInstance().Log("Initialising for additioon changes", "InitForAddChanges", "UISiteDetails");

                // Clearing the baselines means any non-empty entry on a new site counts as a
                // change in CheckIfModifyDone.
                this.m_strReference = "";               
                this.m_strName = "";
                this.m_strComments = "";
                this.m_strAddress1 = "";
                this.m_strAddress2 = "";
                this.m_strPostalCode = "";
                this.m_strLocation = "";
                this.m_strEMail = "";
                this.m_strTelephone = "";
                this.m_strFax = "";
                this.m_strContact = "";
                // Day baselines use "false" rather than an empty string so they match the literals
                // CheckIfModifyDone compares against.
                this.m_strMonday = "false";
                this.m_strTuesday = "false";
                this.m_strWednesday = "false";
                this.m_strThursday = "false";
                this.m_strFriday = "false";
                this.m_strSaturday = "false";
                this.m_strSunday = "false";
                // The working-hours baselines are reset here but are not among the fields
                // CheckIfModifyDone compares.
                this.m_strWHours_Active = "";
                this.m_strWHours_Driving = "";
                this.m_strWHours_Passive = "";
                this.m_strRefPeriod = "";
                this.m_strFinishtime = "";
                this.m_strFinishtime1 = "";
                this.m_strStartTime = "";
                this.m_strStartTime1 = "";
                this.m_strMaxhours = "";
               
           
                // The dirty flag starts false for the new record.
                m_bDirty = false;
            }
            catch (Exception e)
            {
                // The error text comes from the VehicleDetails.CommonError resource key, and the
                // log source is "UISiteList".
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);

                Logger.GetInstance().Log("Error : " + e.Message, "InitForAddChanges", "UISiteList");

            }
        } 
        #endregion
	}
}
