/*
 * Runs when the driver details tab control changes tab. It validates the tab being left (general
 * details at index 0, personal details at 1, licence at 2), copies the input controls of all three
 * tabs into m_DriverVO, and passes the section for that tab to m_DrvDetailsBO according to
 * CurrentOperation ("Add", "Modify" or "AddLicense"). m_iOldTabIndex and m_iNewTabIndex record
 * which tab was left and m_iSaveNow gates the save. m_iTbGeneralSaved, m_iTbPersonnelSaved and
 * m_iTbLicenseSaved record which sections are stored, and once all three are 1 after a save the
 * operation moves to "SaveOnAdd" or "SaveOnModify". A failed check shows a message, calls
 * SetSendToOriginal and sets SelectedIndex back, which raises this handler again; afterwards the
 * driver list is reloaded and, when blnTimeStampError is set, the original record is redisplayed
 * in "DoubleClick" mode.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI 
{ 
	/// <summary>
	/// Driver Details
	/// </summary>
	public partial class UIDriverDetails
	{

        #region Events
        /// <summary>
        /// Handler for the tab control's SelectedIndexChanged event. Per call it saves at most one
        /// section: general, personal or licence, chosen by the tab that was left. Under
        /// "AddLicense" it inserts a licence whichever tab was left. Results are shown through
        /// message boxes rather than returned, and several error branches return early, before the
        /// driver list reload and concurrency refresh at the end.
        /// </summary>
        private void TbcDrvGeneralSelectedIndexChanged(object sender, System.EventArgs e) 
        {
            // Sets the cursor for TbcDrvGeneralSelectedIndexChanged
            System.Windows.Forms.Cursor oPrevCursor;

            // The outer try covers reading and replacing the cursor, so a failure there still ends
            // in the common error message and a log entry instead of escaping the event handler.
            try
            {
                // The previous cursor is kept so that it can be put back after all validation,
                // saving and reloading have finished.
                oPrevCursor = System.Windows.Forms.Cursor.Current;
                // A wait cursor is shown because the rest of the handler may make several round
                // trips through the business layer: duplicate checks, a save, timestamp fetches
                // and list reloads.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // The inner try catches any exception from validation, saving or reloading, so
                    // that the cursor restore after it still runs in those cases.
                    try
                    {
                        // The log entry carries only a fixed text, the method name and the class
                        // name; it does not record which tab was selected.
                        Logger.GetInstance().Log("Selected tab index changed", "TbcDrvGeneralSelectedIndexChanged", "UIDriverDetails");
                        
                        // MakeTextForSaving runs before any check reads the controls. It runs
                        // again when the general-tab checks are skipped.
                        MakeTextForSaving();

                        //This "if" will prevent OldTabIndex and NewTabIndex getting set when
                        // TabIndexChanged event is fired twice.
                        if (!(m_iNewTabIndex == tbcDrvGeneral.SelectedIndex))
                        {
                            // The tab being left becomes the old index and the tab now shown
                            // becomes the new one. Example: with m_iNewTabIndex at 0 and the user
                            // picking tab 2, m_iOldTabIndex becomes 0 and m_iNewTabIndex 2. A
                            // repeated event for tab 2 leaves both values alone, so the tab left
                            // is still known to be 0.
                            m_iOldTabIndex = m_iNewTabIndex;
                            // Every later test of m_iOldTabIndex decides which section is
                            // validated and saved, so these two assignments must come before any
                            // of the checks below.
                            m_iNewTabIndex = tbcDrvGeneral.SelectedIndex;
                        }

                        // General-tab validation runs only when all five conditions hold: saving
                        // on tab change is on, no return to an original tab is pending, the form
                        // is not in "DoubleClick" mode, the general section has not been saved,
                        // and the tab just left is index 0. If any one fails, the else branch sets
                        // m_iSaveNow to 1 without checking anything.
                        if (m_bSaveonTabChange && m_iSendToOriginalTab == (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND && appWindow.Globals.CurrentOperation != "DoubleClick" && m_iTbGeneralSaved != 1 && m_iOldTabIndex == 0)
                        {
                            // The assigned site code is refreshed before the checks so that
                            // m_DriverVO holds the current combo selection even when a later check
                            // stops the save.
                            try
                            {
                                // Any exception from resolving the site code is caught and
                                // ignored, and m_DriverVO.AssignedSite then keeps its earlier
                                // value. The validation chain goes on either way.
                                m_DriverVO.AssignedSite = DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite);
                            }
                            catch (Exception oExcepVal) { }

                            // The checks form one if/else chain, so only the first failing rule
                            // produces a message, in this order: surname, forename, assigned site,
                            // the two date formats, duplicate driver, duplicate reference,
                            // hiring/leaving order, future hiring date, and chart date range.
                            if (txtSurname.Text.Trim() == "")
                            {
                                // Setting m_iSaveNow to 0 keeps the save block further down from
                                // running for this tab change. Every failing branch below does the
                                // same, some before the message and some after it.
                                m_iSaveNow = 0;
                                // Message and caption texts are looked up by resource key in the
                                // culture held by Globals, so the wording depends on the resource
                                // files and not on this code.
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SurnameMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                // SetSendToOriginal receives the index of the tab the user is sent
                                // back to. It is called before SelectedIndex changes, so any state
                                // it sets is already in place when the event is raised again.
                                SetSendToOriginal(0);
                                // Assigning SelectedIndex to a different tab raises
                                // SelectedIndexChanged again before this call goes on. If
                                // SetSendToOriginal has moved m_iSendToOriginalTab off DONOT_SEND,
                                // that nested run skips validation and resets m_iSendToOriginalTab
                                // in its last else branch.
                                tbcDrvGeneral.SelectedIndex = 0;
                                // Focus goes to the field that failed, so the user lands on it
                                // once the general tab is showing again.
                                txtSurname.Focus();
                            }
                            else if (txtForename.Text.Trim() == "")
                            {
                                // Same pattern as the surname rule: the forename is required once
                                // surrounding whitespace is trimmed, so a forename made only of
                                // spaces fails.
                                m_iSaveNow = 0;
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ForenameMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                SetSendToOriginal(0);
                                tbcDrvGeneral.SelectedIndex = 0;
                                txtForename.Focus();
                            }
                            else if (cboAssignedSite.Text.Trim() == "")
                            {
                                // Only the visible text of the combo is tested here. An entry
                                // whose text is non-empty passes even if it cannot be resolved to
                                // a site code.
                                m_iSaveNow = 0;
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.AssignedSiteMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                SetSendToOriginal(0);
                                tbcDrvGeneral.SelectedIndex = 0;
                                cboAssignedSite.Focus();
                            }
                            else if (txtHiringDate.Text.Trim() != "" && !Validator.CheckDate(txtHiringDate.Text.Trim()))
                            {
                                // An empty hiring date is allowed; only non-empty text is passed
                                // to Validator.CheckDate. m_iSaveNow is cleared after the tab is
                                // switched back rather than before.
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                SetSendToOriginal(0);
                                tbcDrvGeneral.SelectedIndex = 0;
                                txtHiringDate.Focus();
                                m_iSaveNow = 0;
                            }
                            else if (txtLeavingDate.Text.Trim() != "" && !Validator.CheckDate(txtLeavingDate.Text.Trim()))
                            {
                                // The leaving date follows the same format rule: empty text passes
                                // and any non-empty text must satisfy Validator.CheckDate.
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                SetSendToOriginal(0);
                                tbcDrvGeneral.SelectedIndex = 0;
                                txtLeavingDate.Focus();
                                m_iSaveNow = 0;
                            }
                            else if (m_DrvDetailsBO.CheckDuplicateDriver(txtSurname.Text.ToString().Trim(), txtForename.Text.ToString().Trim(), txtDriverCode.Text.ToString().Trim()) == 1 && (txtSurname.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strSurname.ToUpper(CultureInfo.InvariantCulture) || txtForename.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strForename.ToUpper(CultureInfo.InvariantCulture) || txtDriverCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strDriverCode.ToUpper(CultureInfo.InvariantCulture)) && m_iTbGeneralSaved != 1)
                            {
                                // A duplicate blocks only when CheckDuplicateDriver returns 1, at
                                // least one of surname, forename or driver code differs from its
                                // stored m_str value (upper-cased, invariant culture), and the
                                // general section is unsaved. Example: a record loaded as A / B /
                                // 7 and left unchanged gives three equal comparisons, so a result
                                // of 1 does not block. Changing the forename to "b " still
                                // compares equal after trimming and upper-casing.
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DuplicateDriver", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                SetSendToOriginal(0);
                                tbcDrvGeneral.SelectedIndex = 0;
                                txtDriverCode.Focus();
                                m_iSaveNow = 0;
                            }
                            else if (txtDriverCode.Text.Trim() != "" && m_DrvDetailsBO.CheckDuplicateDriverReference(txtDriverCode.Text.Trim()) == 1 && txtDriverCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strDriverCode.ToUpper(CultureInfo.InvariantCulture) && m_iTbGeneralSaved == 0)
                            {
                                // The reference rule applies only to a non-empty driver code that
                                // differs from m_strDriverCode, ignoring case. It uses
                                // m_iTbGeneralSaved == 0, while the duplicate-driver rule uses !=
                                // 1.
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SameRefNo", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                SetSendToOriginal(0);
                                tbcDrvGeneral.SelectedIndex = 0;
                                txtDriverCode.Focus();
                                m_iSaveNow = 0;
                            }
                            else if (txtHiringDate.Text.Trim() == "" && txtLeavingDate.Text.Trim() != "")
                            {
                                // A leaving date without a hiring date is rejected. The reverse, a
                                // hiring date with no leaving date, goes to the next branch.
                                m_iSaveNow = 0;
                                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NoHiringDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                SetSendToOriginal(0);
                                tbcDrvGeneral.SelectedIndex = 0;
                                txtHiringDate.Focus();
                            }
                            else if (txtHiringDate.Text.Trim() != "" && txtLeavingDate.Text.Trim() == "")
                            {
                                // This branch covers a hiring date with no leaving date. The text
                                // has already passed Validator.CheckDate above, so it is converted
                                // here with CommonFunctions.StringToDate.
                                m_dtHiringDate = CommonFunctions.StringToDate(txtHiringDate.Text.Trim());
                                // m_dtCurrentDate is a field. The date-of-birth checks in the
                                // personal-data save read it later, so its value there is whatever
                                // was last assigned in these hiring-date branches.
                                m_dtCurrentDate = System.DateTime.Now;

                                // The hiring date is compared with DateTime.Now, which includes
                                // the time of day, and a later hiring date is rejected.
                                if (m_dtHiringDate > m_dtCurrentDate)
                                {
                                    m_iSaveNow = 0;
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.HiringDtMorethanCurrent", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(0);
                                    tbcDrvGeneral.SelectedIndex = 0;
                                    if (appWindow.Globals.CurrentOperation == "Add")
                                    {
                                        // In "Add" mode the rejected hiring date is replaced with
                                        // today's date as text, ready for the user to correct.
                                        txtHiringDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
                                    }
                                    else if(appWindow.Globals.CurrentOperation == "Modify")
                                    {
                                        // In "Modify" mode the hiring date is reset from the
                                        // StartDate column of the KT_DRIVER row at m_iCurRec,
                                        // which is the value the record was loaded with. Other
                                        // operations leave the text box as typed.
                                        txtHiringDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"]));
                                    }
                                    txtHiringDate.Focus();
                                }
                                else
                                {
                                    // m_iSaveNow is set to 1 only after every rule for this case
                                    // has passed.
                                    m_iSaveNow = 1;
                                }
                            }
                            else if (txtHiringDate.Text.Trim() != "" && txtLeavingDate.Text.Trim() != "")
                            {
                                // With both dates present, both are converted after the format
                                // checks above and compared with each other and with the current
                                // time.
                                m_dtHiringDate = CommonFunctions.StringToDate(txtHiringDate.Text.Trim());
                                m_dtLeavingDate = CommonFunctions.StringToDate(txtLeavingDate.Text.Trim());
                                m_dtCurrentDate = System.DateTime.Now;

                                // CompareTo gives a positive result only when the hiring date is
                                // later than the leaving date. Example: hiring on the 10th and
                                // leaving on the 9th is rejected; the same day on both gives 0 and
                                // is accepted.
                                if (m_dtHiringDate.CompareTo(m_dtLeavingDate) > 0)
                                {
                                    m_iSaveNow = 0;
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.HiringDtMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(0);
                                    tbcDrvGeneral.SelectedIndex = 0;
                                    // Both dates are restored from the KT_DRIVER row.
                                    // DBNull.ToString() returns an empty string, so a missing
                                    // database value becomes an empty text box instead of a
                                    // conversion.
                                    if (m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"].ToString() != "")
                                        txtHiringDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"]));
                                    else
                                        txtHiringDate.Text = "";

                                    if (m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"].ToString() != "")
                                        txtLeavingDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"]));
                                    else
                                        txtLeavingDate.Text = "";

                                    // Focus goes to the leaving date, although the hiring date
                                    // text box was reset as well.
                                    txtLeavingDate.Focus();
                                }
                                else if (m_dtHiringDate > m_dtCurrentDate)
                                {
                                    // With the order valid, a hiring date later than now is still
                                    // rejected, with the same reset rules per operation as in the
                                    // hiring-only case.
                                    m_iSaveNow = 0;
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.HiringDtMorethanCurrent", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(0);
                                    tbcDrvGeneral.SelectedIndex = 0;
                                    if (appWindow.Globals.CurrentOperation == "Add")
                                    {
                                        txtHiringDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
                                    }
                                    else if(appWindow.Globals.CurrentOperation == "Modify")
                                    {
                                        txtHiringDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"]));
                                    }
                                    txtHiringDate.Focus();

                                }
                                else if (CheckChartDates() == -1)//Hiring date Must be less than minimum date of chart
                                {
                                    // CheckChartDates returns -1 or -2 for the two range failures
                                    // named in the trailing comments. It is evaluated again for
                                    // the -2 test, so it runs twice whenever the first result is
                                    // not -1.
                                    m_iSaveNow = 0;
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.HiringDt_ChartDt", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(0);
                                    tbcDrvGeneral.SelectedIndex = 0;
                                    // Only the hiring date is reset from the row's StartDate. The
                                    // leaving date keeps what the user typed.
                                    txtHiringDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"]));
                                    txtHiringDate.Focus();

                                }
                                else if (CheckChartDates() == -2)//Leaving date Must be Greatre than maximum date of chart
                                {
                                    // Second CheckChartDates call. A result of -2 rejects the
                                    // leaving date against the chart dates, and any other result
                                    // falls through to the final else.
                                    m_iSaveNow = 0;
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LeavingDt_ChartDt", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(0);
                                    tbcDrvGeneral.SelectedIndex = 0;
                                    // Only the leaving date is reset here, from the row's
                                    // FinishDate column.
                                    txtLeavingDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"]));
                                    txtLeavingDate.Focus();
                                }
                                else
                                {
                                    // Both dates are valid, in order, not in the future for
                                    // hiring, and within the chart range, so the general section
                                    // may be saved.
                                    m_iSaveNow = 1;
                                }
                            }
                            else
                            {
                                // Reached only when both date boxes are empty, the one pairing not
                                // handled above, so no date rules apply.
                                m_iSaveNow = 1;
                            }
                        }
                        else
                        {
                            // The general checks were skipped, because the tab left was not 0, the
                            // general section is already saved, or one of the other guard
                            // conditions failed, so the save is allowed by default.
                            m_iSaveNow = 1;
                            // The controls are prepared again on this path, the same as before the
                            // checks.
                            MakeTextForSaving();
                        }

                        //To check whether license is valid or not on tbcDrvGeneralSelectedIndexChanged event
                        if (m_bSaveonTabChange && m_iSendToOriginalTab == (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND && appWindow.Globals.CurrentOperation != "DoubleClick")
                        {
                            // Licence rules apply only when the licence tab (index 2) was left
                            // with a non-empty licence number. With an empty number, m_iSaveNow
                            // keeps the value set above.
                            if (txtNumber.Text.Trim() != "" && m_iOldTabIndex == 2)
                            {
                                if (txtNumber.Text.Trim() == "")
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseNo", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(2);
                                    m_iSaveNow = 0;
                                    tbcDrvGeneral.SelectedIndex = 2;
                                    txtNumber.Focus();
                                }

                                else if (m_DrvDetailsBO.CheckDuplicateLicense(txtNumber.Text.ToString().Trim(), cboState.Text.ToString().Trim(), txtAuthority.Text.ToString().Trim()) == 1 && (txtNumber.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strNumber.ToUpper(CultureInfo.InvariantCulture) || cboState.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strState.ToUpper(CultureInfo.InvariantCulture) || txtAuthority.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strAuthority.ToUpper(CultureInfo.InvariantCulture)))
                                {
                                    // A licence duplicate blocks only when CheckDuplicateLicense
                                    // returns 1 and the number, state or authority differs from
                                    // m_strNumber, m_strState or m_strAuthority, ignoring case.
                                    // Unchanged values therefore never block. Focus goes to the
                                    // licence type combo.
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DuplicateLicense", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(2);
                                    tbcDrvGeneral.SelectedIndex = 2;
                                    cboLicenseType.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (txtValidityDate.Text.Trim() != "" && !Validator.CheckDate(txtValidityDate.Text.Trim()))
                                {
                                    // Validity date format: empty passes, and non-empty text must
                                    // satisfy Validator.CheckDate.
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(2);
                                    tbcDrvGeneral.SelectedIndex = 2;
                                    txtValidityDate.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (txtExpiryDate.Text.Trim() != "" && !Validator.CheckDate(txtExpiryDate.Text.Trim()))
                                {
                                    // Expiry date format uses the same rule as the validity date.
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(2);
                                    tbcDrvGeneral.SelectedIndex = 2;
                                    txtExpiryDate.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (txtExpiryDate.Text.Trim() != "" && txtValidityDate.Text.Trim() != "" && CommonFunctions.StringToDate(txtValidityDate.Text.Trim()) >= CommonFunctions.StringToDate(txtExpiryDate.Text.Trim()))
                                {
                                    // The expiry date must be strictly later than the validity
                                    // date because the test uses >=. Example: validity and expiry
                                    // on the same day are rejected.
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ExpiryDateLess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(2);
                                    tbcDrvGeneral.SelectedIndex = 2;
                                    txtExpiryDate.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (txtDate.Text.Trim() != "" && !Validator.CheckDate(txtDate.Text.Trim()))
                                {
                                    // The issue date (txtDate) has the same format rule as the
                                    // other licence dates.
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(2);
                                    tbcDrvGeneral.SelectedIndex = 2;
                                    txtDate.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (txtDate.Text.Trim() != "" && txtValidityDate.Text.Trim() != "" && CommonFunctions.StringToDate(txtDate.Text.Trim()) > CommonFunctions.StringToDate(txtValidityDate.Text.Trim()))
                                {
                                    // An issue date later than the validity date is rejected; the
                                    // same day passes because the test is a strict >.
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.IssueDateGreaterthanValDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    SetSendToOriginal(2);
                                    tbcDrvGeneral.SelectedIndex = 2;
                                    txtDate.Focus();
                                    m_iSaveNow = 0;
                                }
                                else
                                {
                                    // All licence rules passed. Any earlier value of m_iSaveNow is
                                    // replaced, which is harmless because the general checks only
                                    // run when tab 0 was left.
                                    m_iSaveNow = 1;
                                }
                            }

                            // From here on, the form is written to the database. m_iSaveNow is 1
                            // only when the checks for the tab left passed, or when no checks
                            // applied. The personal-data rules are checked further down inside
                            // this block.
                            if (m_iSaveNow == 1)
                            {
                                // A new driver code comes from the "kf_drv_code" sequence only
                                // while adding and before the general section is saved. After that
                                // save the code is taken from Globals.DriverCode, where the
                                // general save published it.
                                if (appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 0)
                                {
                                    DBGlobals oDBGlobals = new DBGlobals();
                                    int intMaxVal = 0;
                                    // GetNextValue writes its result into intMaxVal by reference.
                                    // The value 0 given here is only the starting value.
                                    oDBGlobals.GetNextValue("kf_drv_code", ref intMaxVal);
                                    m_DriverVO.DriverCode = Convert.ToString(intMaxVal);
                                }
                                else if(appWindow.Globals.CurrentOperation == "Modify")
                                {
                                    // In "Modify" mode the driver code is taken from the shared
                                    // Globals instance, which holds the record being edited.
                                    m_DriverVO.DriverCode = appWindow.Globals.DriverCode;
                                }
                                else
                                {
                                    // Any other operation, including "Add" after the general save
                                    // and "AddLicense", also takes the code from
                                    // Globals.DriverCode.
                                    m_DriverVO.DriverCode = appWindow.Globals.DriverCode;
                                }
                                // DriverID is the user-entered reference. An empty text box
                                // becomes an empty ID rather than a trimmed value.
                                if (txtDriverCode.Text == "")
                                {
                                    m_DriverVO.DriverID = "";
                                }
                                else
                                {
                                    m_DriverVO.DriverID = txtDriverCode.Text.Trim();
                                }
                                // The account ID is read from the static Globals.AccountId
                                // property.
                                m_DriverVO.AccountID = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.AccountId;
                                // Title, transport type, marital status and licence type go
                                // through lookup collections keyed by the combo text, so the value
                                // stored is the looked-up value and not the displayed text.
                                m_DriverVO.Title = (string)m_arrTitle[cboTitle.Text.Trim()];
                                m_DriverVO.Forename = txtForename.Text.Trim();
                                m_DriverVO.Surname = txtSurname.Text.Trim();
                                m_DriverVO.MaidenName = txtMaidenName.Text.Trim();
                                // The preferred language is read from SelectedValue, the bound
                                // value of the combo, not from its text.
                                m_DriverVO.PrefLanguage = cboPreferedLng.SelectedValue.ToString();
                                // Convert.ToInt32 maps the checkbox state to 1 or 0, which is then
                                // stored as text. Example: a checked box becomes "1" and an
                                // unchecked one "0".
                                m_DriverVO.DownloadMassMemory = Convert.ToInt32(chkDownloadMassMemory.Checked).ToString();
                                // The assigned site code is resolved again here, this time outside
                                // a try, so a failure here is handled by the method's catch block.
                                m_DriverVO.AssignedSite = DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite);
                                
                                // Site-change bookkeeping applies only to "Modify": it requires
                                // both a changed site (CheckSiteChange) and a site that still
                                // exists (CheckSiteExists).
                                if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation == "Modify")
                                {
                                    if (this.CheckSiteChange())
                                    {
                                        if (CheckSiteExists())
                                        {
                                            // The AssignedSiteChanged flag is set on the shared
                                            // Globals instance, where code outside this handler
                                            // can read it.
                                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().AssignedSiteChanged = true;
                                            // kf_site_valid_from is taken from the current
                                            // KT_DRIVER row only if the column exists in the
                                            // dataset; otherwise SiteValidFrom keeps its earlier
                                            // value.
                                            dCol = m_dsDriverDetails.Tables["KT_DRIVER"].Columns["kf_site_valid_from"];
                                            if (dCol != null)
                                            {
                                                dColIndex = dCol.Ordinal;
                                                object oObj1 = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex];
                                                dColIndex = dCol.Ordinal;
                                                if (oObj1 != System.DBNull.Value)
                                                {
                                                    // A DBNull in the column is skipped. A real date is
                                                    // converted to text with
                                                    // CommonFunctions.DateToString, the same format used
                                                    // for the other dates.
                                                    m_DriverVO.SiteValidFrom = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex]));
                                                }

                                            }
                                        }
                                    }
                                }
                                // An empty vehicle combo gives an empty AssignedVehicle. Otherwise
                                // the code is resolved through m_VehicleDS.
                                if (cboAssignedVehicle.Text != "")
                                {
                                    m_DriverVO.AssignedVehicle = DBGlobals.GetSelectedVehicleCode(cboAssignedVehicle, m_VehicleDS);
                                }
                                else
                                {
                                    m_DriverVO.AssignedVehicle = "";
                                }
                                // Hiring and leaving dates are stored as trimmed text. They have
                                // been checked above only when the general tab was validated in
                                // this call.
                                m_DriverVO.HiringDate = txtHiringDate.Text.Trim();
                                m_DriverVO.LeavingDate = txtLeavingDate.Text.Trim();
                                m_DriverVO.TransportType = (string)m_arrTransportType[cboTransportType.Text.Trim()];
                                m_DriverVO.Comments = txtComments.Text.Trim();
                                m_DriverVO.Address1 = txtAddress1.Text.Trim();
                                m_DriverVO.Address2 = txtAddress2.Text.Trim();
                                m_DriverVO.Street = txtStreet.Text.Trim();
                                m_DriverVO.PostalCode = txtPostalCode.Text.Trim();
                                m_DriverVO.City = txtCity.Text.Trim();
                                m_DriverVO.EMail = txtEMail.Text.Trim();
                                m_DriverVO.IDCardPassport = txtIDCardPassport.Text.Trim();
                                m_DriverVO.Phone = txtPhone.Text.Trim();
                                m_DriverVO.InsuranceNo = txtInsuranceNumber.Text.Trim();
                                // Nationality and native country are stored as the combo text
                                // itself, without a lookup collection.
                                m_DriverVO.Nationality = cboNationality.Text.Trim();
                                m_DriverVO.DateOfBirth = txtDateOfBirth.Text.Trim();
                                // Marital status goes through m_arrMaritalStatus, keyed by the
                                // trimmed combo text like the other lookups.
                                m_DriverVO.MaritalStatus = (string)m_arrMaritalStatus[cboMaritalStatus.Text.Trim()];
                                m_DriverVO.BirthPlace = txtBirthPlace.Text.Trim();
                                m_DriverVO.Children = txtChildren.Text.Trim();
                                m_DriverVO.NativeCountry = cboNativeCountry.Text.Trim();
                                // The licence type is looked up from the combo text. Licence
                                // number, dates, state and authority are copied as trimmed text.
                                m_DriverVO.LicenseType = (string)m_arrLicenseType[cboLicenseType.Text.Trim()];
                                m_DriverVO.Number = txtNumber.Text.Trim();
                                m_DriverVO.ValidityDate = txtValidityDate.Text.Trim();
                                m_DriverVO.ExpiryDate = txtExpiryDate.Text.Trim();
                                m_DriverVO.LicenseComments = txtLicenseComments.Text.Trim();
                                m_DriverVO.State = cboState.Text.Trim();
                                m_DriverVO.Date = txtDate.Text.Trim();
                                m_DriverVO.Authority = txtAuthority.Text.Trim();

                                // RemoveQuotes runs after every field has been assigned and before
                                // any business-layer call, so each save below sees the same
                                // processed values.
                                RemoveQuotes();

                                int iReturnVal;
                                int iListReturnVal;
                                int iInfoReturnVal;

                                // In "Add" mode the section is chosen by the tab left and its
                                // saved flag. Each section is stored once, and its controls are
                                // then disabled.
                                if (appWindow.Globals.CurrentOperation == "Add")
                                {
                                    // The general section is saved first, when tab 0 is left. That
                                    // save is what creates the driver under the code taken from
                                    // the sequence.
                                    if (m_iTbGeneralSaved == 0 && m_iOldTabIndex == 0)
                                    {
                                        // m_DriverVO is passed by reference, so the business layer
                                        // can change it before the fields read from it below.
                                        iReturnVal = m_DrvDetailsBO.SaveDriverTBGeneral(ref m_DriverVO);
                                        // A result of 0 means success. Other values pick a message
                                        // below; -202 leaves the form.
                                        if (iReturnVal == 0)
                                        {
                                            // A new timestamp is fetched for the driver code right
                                            // after the save, so that later updates compare
                                            // against the stored row.
                                            FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                                            m_iTbGeneralSaved = 1;
                                            // Publishing the code to Globals means the next tab
                                            // change takes its driver code from here instead of
                                            // drawing a new sequence value.
                                            appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
                                            // Once stored, every general-tab control is disabled,
                                            // so that section cannot be edited again during this
                                            // add.
                                            txtDriverCode.Enabled = false;
                                            cboTitle.Enabled = false;
                                            txtSurname.Enabled = false;
                                            txtForename.Enabled = false;
                                            txtMaidenName.Enabled = false;
                                            txtHiringDate.Enabled = false;
                                            txtLeavingDate.Enabled = false;
                                            cboAssignedSite.Enabled = false;
                                            cboAssignedVehicle.Enabled = false;
                                            cboTransportType.Enabled = false;
                                            txtComments.Enabled = false;
                                            cmdHiringDate.Enabled = false;
                                            cmdLeavingDate.Enabled = false;
                                            cboPreferedLng.Enabled = false;
                                            chkDownloadMassMemory.Enabled = false;
                                            // GetDSDriverSaveOnAdd runs before SaveScreenValues,
                                            // so the values kept match the data as just reloaded.
                                            GetDSDriverSaveOnAdd();
                                            SaveScreenValues();
                                        }
                                        else if (iReturnVal == -202)
                                        {
                                            //Display a message that the previously selected site has been removed
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SiteDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                            //Select the next element for site combo
                                            m_strSiteCode = DBGlobals.FillSiteCombo(DBGlobals.GetSelectedSiteCode(cboSite, m_dsSite), cboAssignedSite, ref m_dsSite);

                                            // FillSiteCombo signals failure with a null return
                                            // value or a null m_dsSite. The message is shown, but
                                            // the steps below still run.
                                            if (m_dsSite == null || m_strSiteCode == null)
                                            {
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                                            }

                                            // All three section flags are set to 1 before leaving,
                                            // so nothing more is saved for this record.
                                            SaveScreenValues();
                                            m_iTbGeneralSaved = 1;
                                            m_iTbPersonnelSaved = 1;
                                            m_iTbLicenseSaved = 1;
                                            // A UIDriverList is built over the same content and
                                            // navigation panels, which moves the user to the
                                            // driver list.
                                            UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                            // Returning here skips the licence path, the driver
                                            // list reload and the concurrency refresh at the end
                                            // of the method.
                                            return;
                                        }
                                        else
                                        {
                                            //Display Generic Error Message
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-176, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    else if (m_iTbPersonnelSaved == 0 && m_iOldTabIndex == 1)
                                    {
                                        // The personal-data rules are checked only now, inside the
                                        // save block, when tab 1 is left; they run in the order:
                                        // number of children, date-of-birth format, date of birth
                                        // not in the future, e-mail.
                                        if (txtChildren.Text.Trim() != "" && !Validator.CheckNumeric(txtChildren.Text.Trim()))
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NumericValue", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtChildren.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else if (txtDateOfBirth.Text.Trim() != "" && !Validator.CheckDate_Long(txtDateOfBirth.Text.Trim()))
                                        {
                                            // The date of birth uses the long-format validator
                                            // (CheckDate_Long), unlike the other dates on the
                                            // form.
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtDateOfBirth.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else if (txtDateOfBirth.Text.Trim() != "" && CommonFunctions.StringToDate_Long(txtDateOfBirth.Text.Trim()) > CommonFunctions.StringToDate_Long(m_dtCurrentDate.Date.ToLongDateString()))
                                        {
                                            // The current date is converted to a long date string
                                            // and parsed back with StringToDate_Long, so both
                                            // sides of the comparison go through the same parser.
                                            // m_dtCurrentDate holds the value from the last
                                            // hiring-date check, not a fresh reading of the clock.
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DOBGreaterthanCurDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtDateOfBirth.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else if (txtEMail.Text.Trim() != "" && !Validator.CheckEMailID(txtEMail.Text.Trim()))
                                        {
                                            // An empty e-mail passes, and any non-empty address
                                            // must satisfy Validator.CheckEMailID.
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.EMailFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtEMail.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else
                                        {
                                            // All personal-data rules passed, so the update below
                                            // may run.
                                            m_iSaveNow = 1;
                                        }
                                        //Saving the Personnel Data 
                                        if (m_iSaveNow == 1)
                                        {
                                            // The personal section is written with an update call,
                                            // not an insert.
                                            iReturnVal = m_DrvDetailsBO.UpdateTBPersonnel(ref m_DriverVO);
                                            if (iReturnVal == 0)
                                            {
                                                // As with the general save: fresh timestamp, flag
                                                // set, code published, personal-tab controls locked.
                                                FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                                                m_iTbPersonnelSaved = 1;
                                                appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
                                                txtAddress1.Enabled = false;
                                                txtAddress2.Enabled = false;
                                                txtStreet.Enabled = false;
                                                txtPostalCode.Enabled = false;
                                                txtPhone.Enabled = false;
                                                txtEMail.Enabled = false;
                                                txtIDCardPassport.Enabled = false;
                                                txtCity.Enabled = false;
                                                txtInsuranceNumber.Enabled = false;
                                                cboNationality.Enabled = false;
                                                cboMaritalStatus.Enabled = false;
                                                txtChildren.Enabled = false;
                                                txtDateOfBirth.Enabled = false;
                                                txtBirthPlace.Enabled = false;
                                                cboNativeCountry.Enabled = false;
                                                GetDSDriverSaveOnAdd();
                                                SaveScreenValues();
                                                // The success message and the operation change
                                                // appear only once all three sections are stored,
                                                // whatever the order in which the tabs were left.
                                                if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1 )
                                                {
                                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                    // "SaveOnAdd" ends the add. The general-tab guard
                                                    // and the "Add" save branches no longer match, and
                                                    // SetButtons updates the buttons for the new state.
                                                    appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                                    SetButtons();

                                                }
                                            }
                                            else if (iReturnVal == -200)
                                            {
                                                // Result -200 shows the "Conncurrency.delete" text.
                                                // The form switches to "DoubleClick" mode and
                                                // reloads the driver list.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                // blnTimeStampError is set, but this branch returns
                                                // before the end block that reads it.
                                                blnTimeStampError = true;
                                                // Switching to "DoubleClick" turns off the
                                                // validation guards of later tab changes.
                                                Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                                SetButtons();
                                                // "-1" from GetSelectedSiteCode skips the reload.
                                                // The existing dataset is still read at m_iCurRec
                                                // below.
                                                if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1")
                                                {
                                                    // The driver list for the assigned site is reloaded
                                                    // into m_dsDriverDetails. A non-zero result only
                                                    // shows and logs an error.
                                                    iListReturnVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                                                    if (iListReturnVal != 0)
                                                    {
                                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                                                    }
                                                    // m_iCurRec is clamped to the last row of the
                                                    // reloaded list. Example: with 3 rows and m_iCurRec
                                                    // 5 it becomes 2; with 0 rows it becomes -1, which
                                                    // the next test catches.
                                                    if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1)
                                                    {
                                                        m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
                                                    }
                                                    // An empty list leaves no record to show, so the
                                                    // form is cleared and the driver list is opened.
                                                    if (m_iCurRec < 0)
                                                    {
                                                        ClearAll();
                                                        UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                        return;
                                                    }
                                                    // The record at the clamped position is redisplayed
                                                    // from the reloaded data.
                                                    Show(ref m_dsDriverDetails, m_iCurRec);

                                                }
                                                // The displayed row's kf_drv_code becomes the
                                                // current driver code both in Globals and in
                                                // m_DriverVO.
                                                appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                // This return also skips the refresh at the end of
                                                // the method, so the redisplay above takes its
                                                // place.
                                                return;
                                            }
                                            else if (iReturnVal == -201)
                                            {
                                                // Result -201 shows the "Conncurrency.error" text
                                                // and sets blnTimeStampError. There is no return, so
                                                // the end of the method reloads the list and
                                                // redisplays the original record.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = true;
                                            }
                                            else
                                            {
                                                // Any other non-zero result shows error -182, and
                                                // blnTimeStampError is cleared so that no refresh
                                                // follows.
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-182, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                blnTimeStampError = false;
                                            }
                                        }

                                    }
                                    else if (m_iTbLicenseSaved == 0 && m_iOldTabIndex == 2 && txtNumber.Text != "")
                                    {
                                        //Saving the License Data 
                                        if (m_iSaveNow == 1)
                                        {
                                            // The licence is inserted when tab 2 is left with a
                                            // number. The surrounding m_iSaveNow test already
                                            // ensures the licence rules passed.
                                            iReturnVal = m_DrvDetailsBO.InsertTBLicense(ref m_DriverVO);
                                            if (iReturnVal == 0)
                                            {
                                                // After the insert: new driver timestamp, licence
                                                // flag set and code published; the "AddLicense" test
                                                // below shows the licence message only in that
                                                // operation.
                                                FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                                                m_iTbLicenseSaved = 1;
                                                appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
                                                if(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation == "AddLicense")
                                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                // The licence controls and their date buttons are
                                                // disabled after a successful insert.
                                                cboLicenseType.Enabled = false;
                                                txtNumber.Enabled = false;
                                                txtValidityDate.Enabled = false;
                                                cmdValidityDate.Enabled = false;
                                                txtExpiryDate.Enabled = false;
                                                cmdExpiryDate.Enabled = false;
                                                cmdDate.Enabled = false;
                                                txtLicenseComments.Enabled = false;
                                                cboState.Enabled = false;
                                                txtDate.Enabled = false;
                                                cmdDate.Enabled = false;
                                                txtAuthority.Enabled = false;
                                                // The driver data is reloaded and the screen values
                                                // kept before the grids are rebuilt.
                                                GetDSDriverSaveOnAdd();
                                                SaveScreenValues();

                                                // The licence grid is refilled for the driver code
                                                // held by Globals, converted with Convert.ToInt32,
                                                // so it must be numeric text.
                                                iInfoReturnVal = m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().DriverCode), ref m_dsFillLicense);
                                                if (iInfoReturnVal == 0)
                                                {
                                                    // AcceptChanges marks every loaded row as unchanged
                                                    // before binding, so the grid shows them as stored
                                                    // data.
                                                    m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
                                                    m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
                                                    // The licence grid is bound to the KT_DRIVER_LICENCE
                                                    // table of m_dsFillLicense, then its columns are
                                                    // made read-only.
                                                    dbgrdLicense.SetDataBinding(m_dsFillLicense, "KT_DRIVER_LICENCE");
                                                    MakeLicenseColsReadOnly();
                                                }
                                                else
                                                {
                                                    // A failed licence fetch only shows error -156. The
                                                    // card fetch and the steps after it still run.
                                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-156, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                }

                                                //To get driver card
                                                iInfoReturnVal = m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().DriverCode), ref m_dsFillCard);
                                                // The driver card grid is refreshed the same way
                                                // from KT_DRIVER_CARD. A failure shows error -157
                                                // without stopping.
                                                if (iInfoReturnVal == 0)
                                                {
                                                    // The card grid is bound to the KT_DRIVER_CARD table
                                                    // of m_dsFillCard, and its columns are made
                                                    // read-only.
                                                    dbgrdDriverCard.SetDataBinding(m_dsFillCard, "KT_DRIVER_CARD");
                                                    MakeCardColsReadOnly();
                                                }
                                                else
                                                {
                                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-157, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                }
                                                // ClearTBLicense runs after both grids are rebound.
                                                ClearTBLicense();

                                                // Same completion test as in the personal path: the
                                                // message and "SaveOnAdd" follow only once all three
                                                // flags are 1.
                                                if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1)
                                                {
                                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                    appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                                    SetButtons();

                                                }
                                            }
                                            else if (iReturnVal == -200)//delete error here
                                            {
                                                // Result -200 is handled as in the personal path:
                                                // "DoubleClick" mode, reload, clamp and redisplay or
                                                // go to the list, then return.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = true;
                                                Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                                SetButtons();
                                                if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1")
                                                {
                                                    iListReturnVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                                                    if (iListReturnVal != 0)
                                                    {
                                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                                                    }
                                                    // m_iCurRec is clamped against the reloaded row
                                                    // count here as in the personal path; an empty list
                                                    // ends in ClearAll and the driver list.
                                                    if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1)
                                                    {
                                                        m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
                                                    }
                                                    if (m_iCurRec < 0)
                                                    {
                                                        ClearAll();
                                                        UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                        return;
                                                    }
                                                    Show(ref m_dsDriverDetails, m_iCurRec);

                                                }
                                                // The driver code is taken from the redisplayed row,
                                                // the same as in the other -200 branches.
                                                appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                return;
                                            }
                                            else if (iReturnVal == -201)//concurrency error here
                                            {
                                                // Result -201 sets blnTimeStampError and falls
                                                // through to the refresh at the end of the method.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = true;
                                            }
                                            else if (iReturnVal == -469)
                                            {
                                                // Result -469 shows its own error text and clears
                                                // blnTimeStampError.
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-469, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = false;
                                            }
                                            else
                                            {
                                                // Any other licence insert failure shows error -184
                                                // and clears the flag.
                                                string strError = ErrorHandler.GetErrorMessage(-184, Globals.GetInstance().Culture);
                                                MessageBox.Show(strError, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                blnTimeStampError = false;
                                            }
                                        }

                                    }
                                    else if (m_iTbLicenseSaved == 0 && m_iOldTabIndex == 2 && txtNumber.Text == "")
                                    {
                                        // Leaving the licence tab with no number while adding
                                        // counts the licence section as done without any database
                                        // call, so a driver can be added without a licence.
                                        m_iTbLicenseSaved = 1;
                                        appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
                                        cboLicenseType.Enabled = false;
                                        txtNumber.Enabled = false;
                                        txtValidityDate.Enabled = false;
                                        cmdValidityDate.Enabled = false;
                                        txtExpiryDate.Enabled = false;
                                        cmdExpiryDate.Enabled = false;
                                        txtLicenseComments.Enabled = false;
                                        cboState.Enabled = false;
                                        txtDate.Enabled = false;
                                        cmdDate.Enabled = false;
                                        txtAuthority.Enabled = false;
                                        // The driver data is reloaded even though nothing was
                                        // written on this path.
                                        GetDSDriverSaveOnAdd();
                                        
                                        // If the general and personal sections are already stored,
                                        // skipping the licence completes the add.
                                        if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1)
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                            SetButtons();

                                        }
                                    }

                                }
                                else if(appWindow.Globals.CurrentOperation == "Modify")
                                {
                                    // In "Modify" mode the general section is saved when tab 0 is
                                    // left and the section has not been saved since loading.
                                    if (m_iTbGeneralSaved == 0 && m_iOldTabIndex == 0)
                                    {
                                        // Unlike the check while building m_DriverVO, this one
                                        // does not call CheckSiteExists. A changed site alone sets
                                        // AssignedSiteChanged and SiteValidFrom here.
                                        if (this.CheckSiteChange())
                                        {
                                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().AssignedSiteChanged = true;
                                            dCol = m_dsDriverDetails.Tables["KT_DRIVER"].Columns["kf_site_valid_from"];
                                            if (dCol != null)
                                            {
                                                dColIndex = dCol.Ordinal;
                                                object oObj1 = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex];
                                                dColIndex = dCol.Ordinal;
                                                if (oObj1 != System.DBNull.Value)
                                                {
                                                    m_DriverVO.SiteValidFrom = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex]));
                                                }
                                            }
                                        }
                                        // The general section is written with an update call. The
                                        // result codes below include -202 in addition to those of
                                        // the personal update.
                                        iReturnVal = m_DrvDetailsBO.UpdateDriverTBGeneral(ref m_DriverVO);
                                        if (iReturnVal == 0)
                                        {
                                            // On success the timestamp is refreshed and the flag
                                            // set, and the general controls are locked as in the
                                            // add path.
                                            FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                                            m_iTbGeneralSaved = 1;
                                            appWindow.Globals.DriverCode = m_DriverVO.DriverCode;

                                            txtDriverCode.Enabled = false;
                                            cboTitle.Enabled = false;
                                            txtSurname.Enabled = false;
                                            txtForename.Enabled = false;
                                            txtMaidenName.Enabled = false;
                                            txtHiringDate.Enabled = false;
                                            txtLeavingDate.Enabled = false;
                                            cboAssignedSite.Enabled = false;
                                            cboAssignedVehicle.Enabled = false;
                                            cboTransportType.Enabled = false;
                                            txtComments.Enabled = false;
                                            cmdHiringDate.Enabled = false;
                                            cmdLeavingDate.Enabled = false;
                                            cboPreferedLng.Enabled = false;
                                            chkDownloadMassMemory.Enabled = false;
                                            // The general-change test runs before SaveScreenValues
                                            // and the m_str assignments below, so it sees the
                                            // values kept before this save.
                                            if (CheckIfTBGeneralModifyDone() == 1)
                                                CheckIfTBGeneralModifyDone1 = 1;
                                            else
                                                CheckIfTBGeneralModifyDone1 = 0;
                                            SaveScreenValues();
                                            // The m_str fields become the new baseline. The
                                            // duplicate-driver and reference checks compare
                                            // against them, so the saved values no longer count as
                                            // changes.
                                            m_strDriverCode = txtDriverCode.Text;
                                            m_strTitle = cboTitle.Text;
                                            m_strSurname = txtSurname.Text;
                                            m_strForename = txtForename.Text;
                                            m_strMaidenName = txtMaidenName.Text;
                                            m_strAssignedSite = cboAssignedSite.Text;
                                            // m_strAssignedSite and m_strAssignSite both receive
                                            // the site combo text.
                                            m_strAssignSite = cboAssignedSite.Text;
                                            m_strAssignedVehicle = cboAssignedVehicle.Text;
                                            m_strHiringDate = txtHiringDate.Text;
                                            m_strLeavingDate = txtLeavingDate.Text;
                                            m_strTransportType = cboTransportType.Text;
                                            m_strComments = txtComments.Text;

                                            // The success message needs at least one section to
                                            // have recorded a change and all three flags at 1.
                                            // Without a recorded change the operation still moves
                                            // on below, but silently.
                                            if (CheckIfTBPersonnelModifyDone1 == 1 || CheckIfTBGeneralModifyDone1 == 1 || CheckIfTBLicenseModifyDone1 == 1)
                                            {
                                                if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1 )
                                                {
                                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                    appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                    SetButtons();

                                                }
                                            }

                                            // Once all three flags are 1, "SaveOnModify" is set
                                            // whether or not a message was shown.
                                            if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1 )
                                            {
                                                appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                SetButtons();
                                            }
                                            
                                        }
                                        else if (iReturnVal == -200)
                                        {
                                            // Result -200 while modifying is handled as in the add
                                            // paths: "DoubleClick" mode, reload, clamp, then
                                            // redisplay or go to the list, and return.
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            blnTimeStampError = true;
                                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                            SetButtons();
                                            if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1")
                                            {
                                                iListReturnVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                                                if (iListReturnVal != 0)
                                                {
                                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                                                }
                                                if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1)
                                                {
                                                    m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
                                                }
                                                if (m_iCurRec < 0)
                                                {
                                                    ClearAll();
                                                    UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                    return;
                                                }
                                                Show(ref m_dsDriverDetails, m_iCurRec);

                                            }
                                            appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                            m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                            return;

                                        }
                                        else if (iReturnVal == -201)
                                        {
                                            // Result -201 sets blnTimeStampError and lets the end
                                            // of the method reload and redisplay.
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            blnTimeStampError = true;
                                        }
                                        else if (iReturnVal == -202)
                                        {
                                            //Display a message that the previously selected site has been removed
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SiteDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                            //Select the next element for site combo

                                            m_strSiteCode = DBGlobals.FillSiteCombo(DBGlobals.GetSelectedSiteCode(cboSite, m_dsSite), cboAssignedSite, ref m_dsSite);

                                            // Result -202 refills the site combo as in the add
                                            // path. If the refill yields nothing, error -151 is
                                            // shown.
                                            if (m_dsSite == null || m_strSiteCode == null)
                                            {
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                            // Unlike the add path, -202 here keeps the user on the
                                            // form: the flags are not set, the timestamp error is
                                            // cleared, and the general tab is shown again.
                                            blnTimeStampError = false;
                                            m_iSaveNow = 0;
                                            // SetSendToOriginal is called before the tab is
                                            // changed back, as in the validation failures.
                                            SetSendToOriginal(0);
                                            tbcDrvGeneral.SelectedIndex = 0;
                                            txtSurname.Focus();
                                            // This return skips the list reload and refresh at the
                                            // end of the method.
                                            return;
                                        }
                                        else
                                        {
                                            // Any other result shows error -175, and
                                            // blnTimeStampError is cleared.
                                            blnTimeStampError = false;
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-175, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    else if (m_iTbPersonnelSaved == 0 && m_iOldTabIndex == 1)
                                    {
                                        // The personal-data rules while modifying are the same
                                        // four checks, in the same order, as while adding.
                                        if (txtChildren.Text.Trim() != "" && !Validator.CheckNumeric(txtChildren.Text.Trim()))
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NumericValue", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtChildren.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else if (txtDateOfBirth.Text.Trim() != "" && !Validator.CheckDate_Long(txtDateOfBirth.Text.Trim()))
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtDateOfBirth.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else if (txtDateOfBirth.Text.Trim() != "" && CommonFunctions.StringToDate_Long(txtDateOfBirth.Text.Trim()) > CommonFunctions.StringToDate_Long(m_dtCurrentDate.Date.ToLongDateString()))
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DOBGreaterthanCurDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtDateOfBirth.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else if (txtEMail.Text.Trim() != "" && !Validator.CheckEMailID(txtEMail.Text.Trim()))
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.EMailFormat", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(1);
                                            tbcDrvGeneral.SelectedIndex = 1;
                                            txtEMail.Focus();
                                            m_iSaveNow = 0;
                                        }
                                        else
                                        {
                                            m_iSaveNow = 1;
                                        }
                                        //Saving the Personnel Data 
                                        if (m_iSaveNow == 1)
                                        {
                                            // The personal update shares its result codes with the
                                            // add path: 0, -200, -201 and others.
                                            iReturnVal = m_DrvDetailsBO.UpdateTBPersonnel(ref m_DriverVO);
                                            if (iReturnVal == 0)
                                            {
                                                FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                                                m_iTbPersonnelSaved = 1;
                                                appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
                                                txtAddress1.Enabled = false;
                                                txtAddress2.Enabled = false;
                                                txtStreet.Enabled = false;
                                                txtPostalCode.Enabled = false;
                                                txtPhone.Enabled = false;
                                                txtEMail.Enabled = false;
                                                txtIDCardPassport.Enabled = false;
                                                txtCity.Enabled = false;
                                                txtInsuranceNumber.Enabled = false;
                                                cboNationality.Enabled = false;
                                                cboMaritalStatus.Enabled = false;
                                                txtChildren.Enabled = false;
                                                txtDateOfBirth.Enabled = false;
                                                txtBirthPlace.Enabled = false;
                                                cboNativeCountry.Enabled = false;
                                                // The personal-change test runs before the snapshot
                                                // below is overwritten, as in the general path.
                                                if (CheckIfTBPersonnelModifyDone() == 1)
                                                    CheckIfTBPersonnelModifyDone1 = 1;
                                                else
                                                    CheckIfTBPersonnelModifyDone1 = 0;
                                                SaveScreenValues();
                                                // The personal-tab m_str snapshot is refreshed to
                                                // the saved text.
                                                m_strAddress1 = txtAddress1.Text;
                                                m_strAddress2 = txtAddress2.Text;
                                                m_strStreet = txtStreet.Text;
                                                m_strPostalCode = txtPostalCode.Text;
                                                m_strPhone = txtPhone.Text;
                                                m_strEMail = txtEMail.Text;
                                                m_strIDCardPassport = txtIDCardPassport.Text;
                                                m_strCity = txtCity.Text;
                                                m_strInsuranceNumber = txtInsuranceNumber.Text;
                                                m_strNationality = cboNationality.Text;
                                                m_strDateOfBirth = txtDateOfBirth.Text;
                                                m_strMaritalStatus = cboMaritalStatus.Text;
                                                m_strBirthPlace = txtBirthPlace.Text;
                                                m_strNoOfChildren = txtChildren.Text;
                                                m_strNativeCountry = cboNativeCountry.Text;
                                                // The message again needs a recorded change in some
                                                // section and all three flags at 1.
                                                if (CheckIfTBPersonnelModifyDone1 == 1 || CheckIfTBGeneralModifyDone1 == 1 || CheckIfTBLicenseModifyDone1 == 1)
                                                {
                                                    if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1 )
                                                    {
                                                        MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                        appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                        SetButtons();

                                                    }
                                                }

                                                // "SaveOnModify" is set whenever all three flags are
                                                // 1.
                                                if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1 )
                                                {
                                                    appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                    SetButtons();
                                                }
                                            }
                                            else if (iReturnVal == -200)
                                            {
                                                // Result -200 is handled as in the other paths:
                                                // reload, clamp, then redisplay or go to the list,
                                                // and return.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = true;
                                                Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                                SetButtons();
                                                if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1")
                                                {
                                                    iListReturnVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                                                    if (iListReturnVal != 0)
                                                    {
                                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                                                    }
                                                    if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1)
                                                    {
                                                        m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
                                                    }
                                                    if (m_iCurRec < 0)
                                                    {
                                                        ClearAll();
                                                        UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                        return;
                                                    }
                                                    Show(ref m_dsDriverDetails, m_iCurRec);

                                                }
                                                appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                return;
                                            }
                                            else if (iReturnVal == -201)
                                            {
                                                // Result -201 sets blnTimeStampError for the refresh
                                                // at the end of the method.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = true;
                                            }
                                            else
                                            {
                                                // Any other failure shows error -182, and
                                                // blnTimeStampError is cleared.
                                                blnTimeStampError = false;
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-182, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                        }

                                    }
                                    else if (m_iTbLicenseSaved == 0 && m_iOldTabIndex == 2)
                                    {
                                        // In "Modify" mode a non-empty licence number leads to an
                                        // update. An empty number marks the section done without a
                                        // database call.
                                        if (txtNumber.Text != "")
                                        {
                                            //Saving the License Data 
                                            iReturnVal = m_DrvDetailsBO.UpdateTBLicense(ref m_DriverVO);
                                            // Besides 0, -200, -201 and other values, the licence
                                            // update can return -203 and -204, which have their
                                            // own messages.
                                            if (iReturnVal == 0)
                                            {
                                                // Besides the driver timestamp, the licence
                                                // timestamp is refreshed by LicenseNumber and
                                                // LicenseType when LicenseNumber is non-empty.
                                                FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                                                if (LicenseNumber.ToString() != "")
                                                    FetchNewTimeStamp_License(LicenseNumber.ToString(), LicenseType.ToString());
                                                // The licence flag is set only when at least one of
                                                // the three change tests reports a change. Otherwise
                                                // it stays 0 and the completion test below cannot
                                                // pass.
                                                if (CheckIfTBLicenseModifyDone() == 1 || CheckIfTBGeneralModifyDone() == 1 || CheckIfTBPersonnelModifyDone() == 1)
                                                {
                                                    m_iTbLicenseSaved = 1;
                                                }
                                                appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
                                                // The licence message appears only under
                                                // "AddLicense". This branch runs under "Modify", so
                                                // it does not appear here.
                                                if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation == "AddLicense")
                                                {
                                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                }
                                                // The licence controls are locked after a successful
                                                // update.
                                                cboLicenseType.Enabled = false;
                                                txtNumber.Enabled = false;
                                                txtValidityDate.Enabled = false;
                                                cmdValidityDate.Enabled = false;
                                                txtExpiryDate.Enabled = false;
                                                cmdExpiryDate.Enabled = false;
                                                txtLicenseComments.Enabled = false;
                                                cboState.Enabled = false;
                                                txtDate.Enabled = false;
                                                cmdDate.Enabled = false;
                                                txtAuthority.Enabled = false;
                                                // The licence-change test runs before the snapshot
                                                // below is replaced.
                                                if (CheckIfTBLicenseModifyDone() == 1)
                                                    CheckIfTBLicenseModifyDone1 = 1;
                                                else
                                                    CheckIfTBLicenseModifyDone1 = 0;
                                                // The new licence baseline feeds the
                                                // duplicate-licence check, which compares number,
                                                // state and authority with these fields.
                                                SaveScreenValues();
                                                m_strLicenseType = cboLicenseType.Text;
                                                m_strNumber = txtNumber.Text;
                                                m_strValidityDate = txtValidityDate.Text;
                                                m_strExpiryDate = txtExpiryDate.Text;
                                                m_strLicenseComments = txtLicenseComments.Text;
                                                m_strState = cboState.Text;
                                                m_strDate = txtDate.Text;
                                                m_strAuthority = txtAuthority.Text;

                                                // The message needs at least one section flagged as
                                                // changed and all three flags at 1, as in the other
                                                // modify paths.
                                                if (CheckIfTBPersonnelModifyDone1 == 1 || CheckIfTBGeneralModifyDone1 == 1 || CheckIfTBLicenseModifyDone1 == 1)
                                                {
                                                    if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1 )
                                                    {
                                                        MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                        appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                        SetButtons();

                                                    }
                                                }

                                                if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1 )
                                                {
                                                    appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                    SetButtons();
                                                }
                                                // LoadLicenseInfo runs last, after the flags and
                                                // button states are settled.
                                                LoadLicenseInfo();
                                            }
                                            else if (iReturnVal == -200)//delete error here
                                            {
                                                // Result -200 is handled as in the other paths:
                                                // "DoubleClick" mode, reload, clamp, then redisplay
                                                // or go to the list, and return.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = true;
                                                Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                                SetButtons();
                                                if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1")
                                                {
                                                    iListReturnVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                                                    if (iListReturnVal != 0)
                                                    {
                                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                                                    }
                                                    if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1)
                                                    {
                                                        m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
                                                    }
                                                    if (m_iCurRec < 0)
                                                    {
                                                        ClearAll();
                                                        UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                        return;
                                                    }
                                                    Show(ref m_dsDriverDetails, m_iCurRec);

                                                }
                                                appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                                return;

                                            }
                                            else if (iReturnVal == -201)//concurrency error here
                                            {
                                                // Result -201 sets blnTimeStampError, so the refresh
                                                // at the end of the method follows.
                                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                blnTimeStampError = true;
                                            }
                                            else if (iReturnVal == -203)// CONCURRENCY ERROR  FOR UPDATE LICENSE
                                            {
                                                // Result -203 shows the "LicenseConncurrency.delete"
                                                // text, reloads the licence information and sets
                                                // blnTimeStampError.
                                                MessageBox.Show(ResourceHandler.GetValue("LicenseConncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                LoadLicenseInfo();
                                                blnTimeStampError = true;
                                            }
                                            else if (iReturnVal == -204)// CONCURRENCY ERROR  FOR UPDATE LICENSE
                                            {
                                                // Result -204 shows the "LicenseConncurrency.error"
                                                // text and is otherwise handled the same as -203.
                                                MessageBox.Show(ResourceHandler.GetValue("LicenseConncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                LoadLicenseInfo();
                                                blnTimeStampError = true;

                                            }
                                            else
                                            {
                                                // Any other licence update failure shows error -183
                                                // and clears the flag.
                                                string strError = ErrorHandler.GetErrorMessage(-183, Globals.GetInstance().Culture);
                                                MessageBox.Show(strError, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                blnTimeStampError = false;
                                            }
                                        }
                                        else
                                        {
                                            // With no licence number while modifying, the licence
                                            // section counts as done without any database call,
                                            // and its controls are locked.
                                            m_iTbLicenseSaved = 1;
                                            appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
                                            cboLicenseType.Enabled = false;
                                            txtNumber.Enabled = false;
                                            txtValidityDate.Enabled = false;
                                            txtExpiryDate.Enabled = false;
                                            cmdValidityDate.Enabled = false;
                                            cmdExpiryDate.Enabled = false;
                                            txtLicenseComments.Enabled = false;
                                            cboState.Enabled = false;
                                            txtDate.Enabled = false;
                                            cmdDate.Enabled = false;
                                            txtAuthority.Enabled = false;
                                            // The completion test runs here as well, so leaving
                                            // the licence tab empty can finish the modify.
                                            if (CheckIfTBPersonnelModifyDone1 == 1 || CheckIfTBGeneralModifyDone1 == 1 || CheckIfTBLicenseModifyDone1 == 1)
                                            {
                                                if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1)
                                                {
                                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                    appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                    SetButtons();

                                                }
                                            }

                                            if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 1)
                                            {
                                                appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                SetButtons();
                                            }
                                        }
                                    }
                                }
                                else if(appWindow.Globals.CurrentOperation == "AddLicense")
                                {
                                    // Under "AddLicense" a licence is inserted whenever the save
                                    // gate is open, without testing which tab was left or whether
                                    // the number is empty; a -469 result is checked for the empty
                                    // case below.
                                    iReturnVal = m_DrvDetailsBO.InsertTBLicense(ref m_DriverVO);
                                    if (iReturnVal == 0)
                                    {
                                        // After the insert, the timestamp is refreshed and
                                        // m_DriverVO.DriverCode is stored in Globals.VehicleCode.
                                        FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                                        appWindow.Globals.VehicleCode = m_DriverVO.DriverCode;
                                        // The operation becomes "SaveOnAdd" before SetButtons, so
                                        // the buttons reflect the finished licence add.
                                        appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                        MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        // The record navigation buttons are enabled after
                                        // SetButtons, so these four settings take effect whatever
                                        // SetButtons chose for them.
                                        SetButtons();
                                        cmdFirst.Enabled = true;
                                        cmdPrevious.Enabled = true;
                                        cmdNext.Enabled = true;
                                        cmdLast.Enabled = true;
                                        // DisableAll locks the form before the driver data and
                                        // screen values are reloaded.
                                        DisableAll();
                                        GetDSDriverSaveOnAdd();
                                        SaveScreenValues();
                                        // m_bSaveSuccess is a field set only on this successful
                                        // path within this handler.
                                        m_bSaveSuccess = true;

                                        //To get driver license information
                                        iInfoReturnVal = m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().DriverCode), ref m_dsFillLicense);
                                        // The licence and card grids are refreshed as after an
                                        // insert in the add path, and ClearTBLicense then runs.
                                        if (iInfoReturnVal == 0)
                                        {
                                            m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
                                            m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
                                            dbgrdLicense.SetDataBinding(m_dsFillLicense, "KT_DRIVER_LICENCE");
                                            MakeLicenseColsReadOnly();
                                        }
                                        else
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-156, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }

                                        //To get driver card
                                        iInfoReturnVal = m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().DriverCode), ref m_dsFillCard);
                                        if (iInfoReturnVal == 0)
                                        {
                                            dbgrdDriverCard.SetDataBinding(m_dsFillCard, "KT_DRIVER_CARD");
                                            MakeCardColsReadOnly();
                                        }
                                        else
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-157, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        // As in the add path, ClearTBLicense runs only after both
                                        // grids have been rebound.
                                        ClearTBLicense();
                                    }
                                    else if (iReturnVal == -200)
                                    {
                                        // Result -200 under "AddLicense" is handled like the other
                                        // -200 branches, ending in a return.
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        blnTimeStampError = true;
                                        Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                        SetButtons();
                                        if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1")
                                        {
                                            iListReturnVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                                            if (iListReturnVal != 0)
                                            {
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                                            }
                                            // The same clamp of m_iCurRec to the last row applies
                                            // here; 0 rows leads to ClearAll and the driver list.
                                            if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1)
                                            {
                                                m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
                                            }
                                            if (m_iCurRec < 0)
                                            {
                                                ClearAll();
                                                UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                return;
                                            }
                                            Show(ref m_dsDriverDetails, m_iCurRec);
                                        }
                                        // The current driver code is set from the redisplayed row
                                        // before returning.
                                        appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                        m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
                                        return;

                                    }
                                    else if (iReturnVal == -201)
                                    {
                                        // Result -201 sets blnTimeStampError for the refresh at
                                        // the end of the method.
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        blnTimeStampError = true;
                                    }
                                    else if (iReturnVal == -469)
                                    {
                                        // For -469 an empty licence number gets the licence-number
                                        // message and a return to the licence tab. A non-empty
                                        // number shows the error text for -469 instead.
                                        if (txtNumber.Text == "")
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseNo", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            SetSendToOriginal(2);
                                            tbcDrvGeneral.SelectedIndex = 2;
                                            txtNumber.Focus();
                                        }
                                        else
                                        { 
                                            // The -469 message is looked up with the same code as
                                            // the one the business layer returned.
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-469, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        blnTimeStampError = false;
                                    }
                                    else
                                    {
                                        // Any other result shows the message looked up for code
                                        // 184, and blnTimeStampError is cleared.
                                        string strError = ErrorHandler.GetErrorMessage(184, Globals.GetInstance().Culture);
                                        MessageBox.Show(strError, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        blnTimeStampError = false;
                                    }
                                }

                            }
                        }
                        else
                        {
                            // When the save guard fails, here because of a pending return to an
                            // original tab, saving turned off or "DoubleClick" mode,
                            // m_iSendToOriginalTab is reset to DONOT_SEND and m_iSaveNow to 0. The
                            // next tab change is therefore validated normally.
                            m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;
                            m_iSaveNow = 0;
                        }
                        // The driver list is reloaded for the assigned site only when
                        // CheckSiteExists is true. Otherwise no fetch runs and the test below
                        // reads whatever m_iReturnVal already holds.
                        if (CheckSiteExists())
                            m_iReturnVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
                        // A non-zero result shows error -161 and logs it; the method goes on to
                        // the concurrency handling.
                        if (m_iReturnVal != 0)
                        {
                            MessageBox.Show(ErrorHandler.GetErrorMessage(-161, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Logger.GetInstance().Log("Could not get Driver List", "TbcDrvGeneralSelectedIndexChanged", "UIDriverDetails");
                        }
                        //If concurrency is found then this if condition would be executed and the screen would be
                        //refreshed so that user has to select a fresh driver
                        if (blnTimeStampError)
                        {
                            //Display the original record if the assigned site is not deleted
                            //Else the page should be refreshed completely
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                            // After a timestamp error the form is put into "DoubleClick" mode and
                            // SetButtons updates the buttons to match.
                            SetButtons();
                            // The original record is shown again only if the site still exists and
                            // the reloaded list has rows. Otherwise the driver list is opened.
                            if (CheckSiteExists() && m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count > 0)
                            {
                                // GetOriginalRowId finds the row position for the driver code,
                                // parsed from m_DriverVO.DriverCode with Convert.ToInt32, so the
                                // same driver is redisplayed after the reload.
                                Show(ref m_dsDriverDetails, GetOriginalRowId(Convert.ToInt32(m_DriverVO.DriverCode)));

                            }
                            else
                            {
                                //Clear the page as there are no rows in the DataSet
                                UIDriverList oUIDriverList = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                // Returning here skips the timestamp fetch below, since no record
                                // is shown.
                                return;
                            }

                            //To fetch the timestamp for the driver
                            FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
                        }
                    }
                    catch(Exception oCommonError)
                    {
                        // Any exception in validation, saving or reloading ends here. The user
                        // sees the general error message and the exception message is logged, but
                        // the controls keep whatever state they had reached.
                        MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.GetInstance().Log("Error : " + oCommonError.Message, "TbcDrvGeneralSelectedIndexChanged", "UIDriverDetails");
                    }
                // The cursor saved at the start is restored after the inner try finishes or its
                // catch runs. The early returns above leave before reaching this line.
                System.Windows.Forms.Cursor.Current = oPrevCursor;
            }
            catch(Exception oCommonError1)
            {
                // Catches failures outside the inner try, mainly in reading or setting the cursor,
                // with the same message and logging as the inner catch.
                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + oCommonError1.Message, "TbcDrvGeneralSelectedIndexChanged", "UIDriverDetails");
            }

        }
        #endregion
    }
}
