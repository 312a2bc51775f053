/*
 * Runs the site details form's record-level commands over the KT_SITES rows in m_dsSiteDetails,
 * with m_iCurRec as the index of the row on screen. The first, previous, next and last buttons
 * move that index after AutoSaveonNavigate has offered to save unsaved Add or Modify edits. Back
 * does the same check before handing over to a new UISiteList, and Add resets the form with
 * default times and a directive list. Delete removes the current site after checking for assigned
 * drivers and vehicles. appWindow.Globals.CurrentOperation, m_iTbGeneralSaved and m_bSaveSuccess
 * are shared by these handlers, and m_bSaveSuccess is only meaningful right after
 * AutoSaveonNavigate has run.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI 
{
    public partial class UISiteDetailsInfringement: Form
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only when disposing is true, that is when called
            // through Dispose() rather than from a finalizer; the base call runs in both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Reloads the site list into m_dsSiteDetails and points m_iCurRec at the last KT_SITES
        /// row, so with 5 rows it becomes 4. It does this even when the reload reports an error,
        /// and with an empty table the index becomes -1.
        /// </summary>
        private void GetDSSaveOnAdd()
        {
            try
            {
                Logger.GetInstance().Log("Function called when new record added", "GetDSSaveOnAdd", "UISiteDetails");
                int iRetVal = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
                // A non-zero result from GetSitePanelList is treated as failure; the user is
                // warned, but the index is still set from whatever the dataset holds.
                if (iRetVal != 0)
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                }
                m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "GetDSSaveOnAdd", "UISiteDetails");
            }
        }
        /// <summary>
        /// Prompts to save pending Add or Modify changes before a record move; unlike CmdBackClick
        /// it does not check whether the save succeeded, so the caller reads m_bSaveSuccess.
        /// </summary>
        private void AutoSaveonNavigate(object sender, System.EventArgs e)
        {
            // The check runs only while the general tab has not been saved (m_iTbGeneralSaved is
            // 0); after it is saved, or outside Add and Modify, nothing is asked and
            // m_bSaveSuccess stays true.
            try
            {
                // Left false by a save asked for here that fails, so the caller stays on the record.
                m_bSaveSuccess = true;
                Logger.GetInstance().Log("Back button clicked", "CmdBackClick", "UISiteDetails");
                int iRetVal;
                // In Add mode, any non-zero result from CheckForChanges counts as unsaved input.
                if (appWindow.Globals.CurrentOperation == "Add")
                {
                    if (m_iTbGeneralSaved == 0)
                    {
                        iRetVal = CheckForChanges();
                        if (iRetVal != 0)
                        {
                            // DialogResult is compared through its string form, which matches
                            // exactly when the user picked Yes.
                            if (MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                            }
                            else
                            {
                                // Declining in Add mode clears the entered fields before
                                // SaveScreenValues, so the half-entered record is not kept on
                                // screen.
                                ClearAll();
                                SaveScreenValues();
                            }
                        }
                    }
                }
                else if (appWindow.Globals.CurrentOperation == "Modify")
                {
                    if (m_iTbGeneralSaved == 0)
                    {
                        // In Modify mode, only a CheckIfModifyDone result of exactly 1 counts as
                        // an edit worth prompting about.
                        if (CheckIfModifyDone() == 1)
                        {
                            if (MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                            }
                            else
                            {
                                // Declining in Modify mode leaves the edited values on screen and
                                // only calls SaveScreenValues, unlike the Add branch, which clears
                                // first.
                                SaveScreenValues();
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdBackClick", "UISiteDetails");
            }
        }

        /// <summary>
        /// Returns to the site list, first offering to save unsaved Add or Modify input as
        /// AutoSaveonNavigate does. Here the outcome of the save is checked directly. The
        /// UISiteList instance is not stored; it is only given the form's panels by ref in its
        /// constructor.
        /// </summary>
        private void CmdBackClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Back button clicked", "CmdBackClick", "UISiteDetails");
                int iRetVal;
                if (appWindow.Globals.CurrentOperation == "Add")
                {
                    if (m_iTbGeneralSaved == 0)
                    {
                        iRetVal = CheckForChanges();
                        if (iRetVal != 0)
                        {
                            if (MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                                // When the user asked to save and the save did not succeed, no
                                // list is opened, so the user stays on the detail form to correct
                                // the record.
                                if (m_bSaveSuccess)
                                {
                                    UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                }
                            }
                            else
                            {
                                ClearAll();
                                SaveScreenValues();
                                UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                            }
                        }
                        else
                        {
                            UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                        }
                    }
                    else
                    {
                        // Once the general tab has been saved there is nothing left to prompt
                        // about, so Back goes straight to the list.
                        UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                    }
                }
                else if (appWindow.Globals.CurrentOperation == "Modify")
                {
                    if (m_iTbGeneralSaved == 0)
                    {
                        if (CheckIfModifyDone() == 1)
                        {
                            if (MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString() == System.Windows.Forms.DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                                if (m_bSaveSuccess)
                                {
                                    UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                }
                            }
                            else
                            {
                                SaveScreenValues();
                                UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                            }
                        }
                        else
                        {
                            UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                        }
                    }
                    else
                    {
                        UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                    }
                }
                else
                {
                    // In any operation other than Add or Modify, Back never prompts.
                    UISiteList frmUISiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdBackClick", "UISiteDetails");
            }
        }

        /// <summary>
        /// Moves to row 0 after the save prompt; if the prompted save fails, the handler returns
        /// and the record stays as it is.
        /// </summary>
        private void CmdFirstClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Go To First button clicked", "CmdFirstClick", "UISiteDetails");
                AutoSaveonNavigate(sender, e);
                if (!m_bSaveSuccess) return;
                // The check against 0 skips redisplaying when the first row is already shown. Show
                // runs before FetchNewTimeStamp_1, so the new row is on screen before its
                // timestamp is fetched.
                if (m_iCurRec > 0)
                {
                    m_iCurRec = 0;
                    Show(ref m_dsSiteDetails, 0);
                    FetchNewTimeStamp_1();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdFirstClick", "UISiteDetails");
            }
        }

        /// <summary>
        /// Steps back one row, for example from index 3 to 2; at index 0 nothing moves.
        /// </summary>
        private void CmdPreviousClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Go To Previous button clicked", "CmdPreviousClick", "UISiteDetails");
                AutoSaveonNavigate(sender, e);
                if (!m_bSaveSuccess) return;
                // This guard keeps m_iCurRec from going below 0, which Show would otherwise be
                // asked to display.
                if (m_iCurRec > 0)
                {
                    m_iCurRec--;
                    Show(ref m_dsSiteDetails, m_iCurRec);
                    FetchNewTimeStamp_1();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdPreviousClick", "UISiteDetails");
            }
        }

        /// <summary>
        /// Answers an outside request to leave the form, returning the cmdSave button when the user
        /// agrees to save and null in every other case. The argument is not used.
        /// </summary>
        public object ReceiveCallback(object objRetVal)
        {
            int iRetVal;
            // m_bDirty is recomputed only in Add or Modify mode; in any other operation it keeps
            // the value left by an earlier call.
            if (appWindow.Globals.CurrentOperation == "Add")
            {
                iRetVal = CheckForChanges();
                // Here only a result of exactly 1 marks the form dirty, whereas the navigation
                // prompt treats any non-zero CheckForChanges result as a change.
                if (iRetVal == 1)
                {
                    m_bDirty = true;
                }
                else
                {
                    m_bDirty = false;
                }
            }
            else if (appWindow.Globals.CurrentOperation == "Modify")
            {
                iRetVal = CheckIfModifyDone();
                if (iRetVal == 1)
                {
                    m_bDirty = true;
                }
                else
                {
                    m_bDirty = false;
                }
            }
            if (m_bDirty)
            {
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The button itself is handed back, so the caller decides whether and when to
                    // trigger the save.
                    return cmdSave;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns m_bResult boxed as an object and ignores its argument.
        /// </summary>
        public object ResultedCallback(object objRetVal)
        {
            return m_bResult;
        }
        /// <summary>
        /// Steps forward one row, for example from index 2 to 3 in a five-row table; at index 4,
        /// the last, nothing moves.
        /// </summary>
        private void CmdNextClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Go To Next button clicked", "CmdNextClick", "UISiteDetails");
                AutoSaveonNavigate(sender, e);
                if (!m_bSaveSuccess) return;
                // Comparing with Count - 1 stops the index at the last row. With one row (index
                // 0), next does nothing.
                if (m_iCurRec != m_dsSiteDetails.Tables["kt_sites"].Rows.Count - 1)
                {
                    m_iCurRec++;
                    Show(ref m_dsSiteDetails, m_iCurRec);
                    FetchNewTimeStamp_1();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdNextClick", "UISiteDetails");
            }
        }

        /// <summary>
        /// Jumps to the last KT_SITES row; with 5 rows m_iCurRec becomes 4, and if it is already 4
        /// the row is not redisplayed.
        /// </summary>
        private void CmdLastClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Go To Last button clicked", "CmdLastClick", "UISiteDetails");
                AutoSaveonNavigate(sender, e);
                if (!m_bSaveSuccess) return;
                if (m_iCurRec != m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1)
                {
                    m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
                    Show(ref m_dsSiteDetails, m_iCurRec);
                    FetchNewTimeStamp_1();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdLastClick", "UISiteDetails");
            }
        }

        /// <summary>
        /// Switches the form into Add mode. It resets the saved-tab flag, empties the driver and
        /// vehicle datasets, enables and clears the fields, fills default times and rebuilds the
        /// directive list from system settings.
        /// </summary>
        private void CmdAddClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UISiteDetails");
                
                m_iTbGeneralSaved = 0;
                m_dsSiteDrivers.Clear();
                m_dsSiteVehicles.Clear();
                // CurrentOperation is set to Add before InitForAddChanges and before any later
                // save or navigation check, since those read it to choose the Add path.
                appWindow.Globals.CurrentOperation = "Add";
                InitForAddChanges();
                EnableAll();
                ClearAll();

                // Record navigation, Add, Delete and Modify are disabled while adding, leaving
                // Save and Clear as the ways to finish; Back stays available.
                cmdFirst.Enabled = false;
                cmdPrevious.Enabled = false;
                cmdNext.Enabled = false;
                cmdLast.Enabled = false;
                cmdAdd.Enabled = false;
                cmdDelete.Enabled = false;
                cmdModify.Enabled = false;
                cmdSave.Enabled = true;
                cmdClear.Enabled = true;
                txtReference.Focus();
                // New records start with fixed default times and a maximum length value of 18.
                txtstarttimeHGV.Text = "00:00";
                txtFinishtimeHGV.Text = "04:00";
                txtstarttime.Text = "01:00";
                txtFinishtime.Text = "05:00";
                txtMaxhours.Text = "10:00";
                m_numMaxLength.Value = 18;

                BOSystemSettingsInf objSettingInf = new BOSystemSettingsInf();
                // The directive list and ChkWTD handling run only when GetSystemSettingsInf
                // returns 0; otherwise the combo box keeps its previous data and state.
                if (objSettingInf.GetSystemSettingsInf(ref m_dsSettings, ref strDisplyRegulation) == 0)
                {
                    if (m_dsSettings != null)
                    {
                        if (m_dsSettings.Tables["KT_WORKINGDIR"] != null)
                        {
                            DataTable dtCustomRegulation = new DataTable();
                            dtCustomRegulation.Columns.Add("KF_PARAM_NAME");
                            dtCustomRegulation.Columns.Add("KF_PARAM_VALUE");
                            DataRow dtCustomRegulationRow;
                            // A working-directory row is added only if a resource text exists
                            // under "UISystemSettingsInf." plus its first column value, and
                            // IsParamInCombo reports it is not already in cboDirective; the shown
                            // name is that resource text and the value is the row's
                            // KF_PARAM_VALUE.
                            for (int x = 0; x < m_dsSettings.Tables["KT_WORKINGDIR"].Rows.Count; x++)
                            {
                                dtCustomRegulationRow = dtCustomRegulation.NewRow();
                                if (ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[x].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "" && !CommonFunctions.IsParamInCombo("UISystemSettingsInf", m_dsSettings.Tables["KT_WORKINGDIR"].Rows[x].ItemArray[0].ToString(), cboDirective))
                                {
                                    dtCustomRegulationRow["KF_PARAM_NAME"] = ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[x].ItemArray[0].ToString(), Globals.GetInstance().Culture);
                                    dtCustomRegulationRow["KF_PARAM_VALUE"] = m_dsSettings.Tables["KT_WORKINGDIR"].Rows[x]["KF_PARAM_VALUE"];
                                    dtCustomRegulation.Rows.Add(dtCustomRegulationRow);
                                }
                            }
                            // The blank entry with value "-1" is appended only when at least one
                            // row qualified, so an empty table never replaces the combo's existing
                            // data source.
                            if (dtCustomRegulation.Rows.Count > 0)
                            {
                                dtCustomRegulationRow = dtCustomRegulation.NewRow();
                                dtCustomRegulationRow["KF_PARAM_NAME"] = "";
                                dtCustomRegulationRow["KF_PARAM_VALUE"] = "-1";
                                dtCustomRegulation.Rows.Add(dtCustomRegulationRow);
                                cboDirective.DataSource = dtCustomRegulation;
                                cboDirective.DisplayMember = "KF_PARAM_NAME";
                                cboDirective.ValueMember = "KF_PARAM_VALUE";
                            }
                        }
                    }
                    
                    if (m_dsSettings.Tables["KT_PARAM_SETTINGS"] != null)
                    {
                        // Rows.Find looks up by the table's primary key, so KT_PARAM_SETTINGS must
                        // have one set; otherwise Find throws and the catch below reports a
                        // general error.
                        DataRow dr = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD");
                        if (dr != null)
                        {
                            // ChkWTD counts as on for any casing of TRUE, after trimming.
                            if (dr["KF_PARAM_VALUE"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("TRUE"))
                            {
                                dr = null;
                                // With ChkWTD on, the saved Directive value is selected and drawn;
                                // if no Directive row exists, the combo box is left as it was.
                                dr = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("Directive");
                                if (dr != null)
                                {
                                    cboDirective.Enabled = true;
                                    cboDirective.SelectedValue = dr["KF_PARAM_VALUE"].ToString().Trim();
                                    DrawUI(dr["KF_PARAM_VALUE"].ToString().Trim());
                                }
                            }
                            else
                            {
                                // With ChkWTD off, the blank "-1" entry is selected, the combo box
                                // is locked and DrawUI gets "-1". If there is no ChkWTD row at
                                // all, none of this runs.
                                cboDirective.SelectedValue = "-1";
                                cboDirective.Enabled = false;
                                DrawUI("-1");
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdAddClick", "UISiteDetails");
            }
        }

        /// <summary>
        /// Deletes the current site after confirmation, refusing if drivers or vehicles are
        /// assigned to it. It then keeps m_iCurRec inside the shrunken table, or returns to the
        /// site list when no sites are left.
        /// </summary>
        private void CmdDeleteClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Delete button clicked", "CmdDeleteClick", "UISiteDetails");
                DialogResult dlgChoice = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgChoice.ToString() == System.Windows.Forms.DialogResult.Yes.ToString())//yes delete
                {
                    //check if there are drivers or vehicles associated with this site
                    if (Globals.GetInstance().Settings["DCAddUnDriver"].ToString().ToUpper(CultureInfo.InvariantCulture) == "TRUE" ||
                        Globals.GetInstance().Settings["DCAddUnVehicle"].ToString().ToUpper(CultureInfo.InvariantCulture) == "TRUE" ||
                        Globals.GetInstance().Settings["VUAddUnDriver"].ToString().ToUpper(CultureInfo.InvariantCulture) == "TRUE" || 
                        Globals.GetInstance().Settings["VUAddUnVehicle"].ToString().ToUpper(CultureInfo.InvariantCulture) == "TRUE")
                    {
                        // The CheckSiteAssigned check runs only when at least one of the four
                        // unknown driver or vehicle settings reads TRUE in any casing; a true
                        // result blocks the delete.
                        if (m_SiteDetailsBO.CheckSiteAssigned(appWindow.Globals.SiteCode))
                        {
                            MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnknownDrvVehChecked", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // SiteCode is converted with Convert.ToInt32, so a non-numeric code throws and
                    // ends in the general error message.
                    int iRetVal = m_SiteDetailsBO.CheckDriverAssigned(Convert.ToInt32(appWindow.Globals.SiteCode));
                    // Only a result of exactly 1 blocks the delete; any other value from the
                    // driver check, and then from the vehicle check, goes on to the next step.
                    if (iRetVal == 1)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DriversAssigned", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        iRetVal = m_SiteDetailsBO.CheckVehicleAssigned(Convert.ToInt32(appWindow.Globals.SiteCode));
                        if (iRetVal == 1)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("SiteDetails.VehiclesAssigned", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                        {
                            iRetVal = m_SiteDetailsBO.DeleteSite(Convert.ToInt32(appWindow.Globals.SiteCode),ref m_dsSiteDetails);
                        }
                    }
                    // Only a DeleteSite result of 0 counts as success; any other value ends the
                    // handler without a message or a change of record.
                    if(iRetVal==0)
                    {
                        // SiteCode is cleared once the table is empty, so it no longer names the
                        // deleted site.
                        if (m_dsSiteDetails.Tables["KT_SITES"].Rows.Count == 0)
                            appWindow.Globals.SiteCode = "";
                        Logger.GetInstance().Log("Record deleted successfully", "CmdDeleteClick", "UISiteDetails.cs");
                        MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The index is clamped to the new last row: deleting index 4 of 5 rows
                        // leaves 4 rows and m_iCurRec becomes 3.
                        if (m_iCurRec > m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1)
                        {
                            m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
                        }
                        // An empty table makes the clamp give -1; the form is cleared, the user
                        // told, and control passes to a new UISiteList.
                        if(m_iCurRec<0)
                        {
                            ClearAll();
                            MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            UISiteList frmSiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                        }
                        else
                        {
                            // Otherwise the row now at m_iCurRec is shown, which after deleting a
                            // middle row is the row that followed it.
                            Show(ref m_dsSiteDetails, m_iCurRec);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdDeleteClick", "UISiteDetails");
            }
        }
    }// end of class
}// end of namespace
