/*
 * Responds to tab clicks on the two tab controls of the scanner settings form, keeps the
 * infringement-warning check boxes consistent, and opens an ApplyToChart dialog. When the
 * "AutoSave" setting is true, a tab click clears m_flag, calls SaveParameters, copies the current
 * control values into the form's m_ fields, and then calls LoadParameters. If Globals.ScannerFlag
 * or ScannerFlagP is set, that sequence runs only after checks pass: the filter box must hold a
 * whole number from 1 to 10, and at least one of six position boxes must be ticked. A failed check
 * shows a localized message, moves the tab control(s) to index 2, and skips the save entirely. The
 * warning handlers keep the highlight and popup boxes usable only while a break, driving or daily
 * warning is ticked.
 */
using Siemens.QUARIREX.Fleet.KISCAN.Common;

using System;
using System.Windows.Forms;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UITCOSettingsScanner
	{
        /// <summary>
        /// Handles a click on the main settings tab control. With auto-save off it does nothing.
        /// With auto-save on it captures the FS, DO and AN groups of fields, and when a scanner
        /// flag is set it also validates and captures the ANS group.
        /// </summary>
        private void tbcTachographSettingsScannerTab_Click(System.Object sender, System.EventArgs e)
        {
            // If the setting is null this yields false, so nothing happens. If the setting is a
            // string, it must read "True" or "False" in any letter case, or Convert throws.
            bool bAutoSave = Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]);
            if (bAutoSave)
            {
                // Either flag alone turns on validation and the capture of the scanner (ANS)
                // fields. With both flags clear, the else branch below saves without looking at
                // the filter or the positions.
                if (Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
                {
                    // Trim makes a box holding only spaces count as empty, so it gets the "enter a
                    // filter" message rather than the numeric one.
                    if (txtFilter.Text.Trim() == "")
                    {
                        MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_Filter", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Both tab controls are moved to index 2 so the offending filter box is on
                        // screen before it takes focus. Nothing is saved on this path.
                        tbcTachographSettingsScannerTab.SelectedIndex = 2;
                        tbcAddNewScannerTab.SelectedIndex = 2;
                        txtFilter.Focus();
                    }
                    else if (!Validator.CheckNumericBool(txtFilter.Text.Trim()))
                    {
                        MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_FilterNumeric", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        tbcTachographSettingsScannerTab.SelectedIndex = 2;
                        tbcAddNewScannerTab.SelectedIndex = 2;
                        txtFilter.Focus();
                    }
                    else
                    {
                        // The untrimmed text is parsed here. Int32 parsing accepts leading and
                        // trailing white space, so " 5 " passes as 5.
                        int iValue = Convert.ToInt32(txtFilter.Text);
                        // The range is inclusive. For example, 1 and 10 pass, while 0 or 11 show
                        // the same numeric message used for non-numeric text.
                        if (iValue > 10 || iValue < 1)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_FilterNumeric", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            tbcTachographSettingsScannerTab.SelectedIndex = 2;
                            tbcAddNewScannerTab.SelectedIndex = 2;
                            txtFilter.Focus();
                        }
                        else if (!chkPosition1.Checked && !chkPosition2.Checked && !chkPosition3.Checked && !chkPosition4.Checked && !chkPosition5.Checked && !chkPosition6.Checked)
                        {
                            // Unlike the filter cases, focus is not moved here, because the
                            // problem is in the position boxes and not in a text field.
                            MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_Template", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            tbcTachographSettingsScannerTab.SelectedIndex = 2;
                            tbcAddNewScannerTab.SelectedIndex = 2;
                        }
                        else
                        {
                            // m_flag is cleared before SaveParameters on every save path in this
                            // file. The field captures sit between SaveParameters and
                            // LoadParameters, so moving them would change which values those two
                            // calls see.
                            m_flag = false;
                            SaveParameters();

                            // The FS group is read straight from the check boxes. Some field names
                            // differ from their controls, for example m_bshiftFS reads chkSiteFS.
                            m_bDriverNameFS = chkDriverNameFS.Checked;
                            m_bDriverCodeFS = chkDriverCodeFS.Checked;
                            m_bshiftFS = chkSiteFS.Checked;
                            m_bDrivingFS = chkDrivingTimeFS.Checked;
                            m_bActiveFS = chkActiveTimeFS.Checked;
                            m_bPassiveFS = chkPassiveFS.Checked;
                            m_bRestingFS = chkRestingFS.Checked;
                            m_bDistanceFS = chkDistanceFS.Checked;
                            m_bStartTime = chkStartTime.Checked;
                            m_bConsumptionFS = chkConsumptionFS.Checked;
                            m_bNumberOfChartFS = chkNoChartsFS.Checked;
                            m_bDateOfLastChartFS = chkDateLastChartFS.Checked;
                            m_bEndLocationFS = chkEndLocationFS.Checked;
                            m_bEndOdometerFS = chkOdometerFS.Checked;
                            // The DO group follows. m_bDrivingDO, m_bActiveDO and m_bConsumptionDO
                            // read controls without the DO suffix.
                            m_bDriverNameDO = chkDriverNameDO.Checked;
                            m_bDriverCodeDO = chkDriverCodeDO.Checked;
                            m_bStartingTimeDO = chkStartingTimeDO.Checked;
                            m_bFinishTimeDO = chkFinishTimeDO.Checked;
                            m_bShiftDO = chkShiftDO.Checked;
                            m_bDrivingDO = chkDrivingTime.Checked;
                            m_bActiveDO = chkActiveTime.Checked;
                            m_bPassiveDO = chkPassiveDO.Checked;
                            m_bRestingDO = chkRestingDO.Checked;
                            m_bDAPDO = chkDAPDO.Checked;
                            m_bDistanceDO = chkDistanceDO.Checked;
                            m_bEnteredDistanceDO = chkEnteredDistanceDO.Checked;
                            m_bReadDistanceDO = chkReadDistanceDO.Checked;
                            m_bConsumptionDO = chkConsumption.Checked;
                            // The AN group. The same assignments are repeated in the other three
                            // save paths of this file, so a new AN setting has to be added to all
                            // four.
                            m_bVehicleAN = chkVehicleAN.Checked;
                            m_bOdometerAN = chkOdopmeterAN.Checked;
                            m_bLocationAN = chkLocationAN.Checked;
                            m_bDistancePerModuleAN = chkDistancePerModeAN.Checked;
                            m_bConsumptionAN = chkConsumptionAN.Checked;
                            m_bEventsFaultsAN = chkEventsFaultsAN.Checked;
                            m_bDoubleManningAN = chkDoubleManningAN.Checked;
                            m_bPortOperationAN = chkPortOperationsAN.Checked;
                            m_bLocationChartAN = chkLocation.Checked;
                            m_bOdometerChartAN = chkOdometer.Checked;
                            m_bOnlyForSelectedSiteAN = chkOnlySelectedSiteAN.Checked;
                            m_bAutoChartOverLapAN = chkAdjustChartOverlap.Checked;
                            // The three numeric list values are converted to int here. The two
                            // warning values are stored even when their check boxes are cleared.
                            m_iAutoChartOverLapAN = Convert.ToInt32(lstAdjustChartOverlap.Value);
                            m_iExcessivrDrivingWarningAN = Convert.ToInt32(lstDrivingWarning.Value);
                            m_iInsufficientBreakWarningAN = Convert.ToInt32(lstBreakWarning.Value);
                            m_bInfringementWarningAllAN = chkInfringementWarnings.Checked;
                            m_bInsufficientBreakWarningAN = chkBreakWarning.Checked;
                            m_bExcessivrDrivingWarningAN = chkDrivingWarning.Checked;
                            m_bExcessiveDailyDrivingAN = chkDailyDriverWarning.Checked;
                            m_bHighlightWaringAN = chkHighLightWarnings.Checked;
                            m_bWarningPopMessagesAN = chkPopupMessages.Checked;
                            // Each option button's Checked state is stored in its own field, so
                            // the chart analyser and keyboard choices are kept as two booleans.
                            m_bChartAnalyserAN = optChartAnalyser.Checked;
                            m_bKeyboardAN = optKeyboard.Checked;
                            // The ANS group is captured only on this validated path. When neither
                            // scanner flag is set, these fields keep whatever values they held
                            // before.
                            m_bConsumptionNoneANS = optNone.Checked;
                            m_bConsumptionTwoLANS = optTwoLitres.Checked;
                            m_bConsumptionFiveLANS = optFiveLitres.Checked;
                            // This parse cannot go out of range here, because the checks above
                            // have already limited the value to 1 through 10.
                            m_iFliterANS = Convert.ToInt32(txtFilter.Text);
                            m_bDateWeekANS = optOneWeek.Checked;
                            m_bDateDayANS = optSameDay.Checked;
                            m_bPosition1ANS = chkPosition1.Checked;
                            m_bPosition2ANS = chkPosition2.Checked;
                            m_bPosition3ANS = chkPosition3.Checked;
                            m_bPosition4ANS = chkPosition4.Checked;
                            m_bPosition5ANS = chkPosition5.Checked;
                            m_bPosition6ANS = chkPosition6.Checked;
                            // If no item is selected, Convert.ToString(null) gives an empty
                            // string, so these fields are never null.
                            m_strTachographANS = Convert.ToString(cboTachograph.SelectedItem);
                            m_strChartANS = Convert.ToString(cboChart.SelectedItem);
                            m_bDialogANS = optShowDialog.Checked;
                            m_bApplyAutomaticANS = optApplyAutomatic.Checked;

                            // LoadParameters runs last, after every field has been updated from
                            // the controls.
                            LoadParameters();
                        }
                    }
                    
                }
                else
                {
                    // No scanner flag is set, so the filter and positions are neither checked nor
                    // read. The ANS fields are not updated on this path.
                    m_flag = false;
                    SaveParameters();

                    m_bDriverNameFS = chkDriverNameFS.Checked;
                    m_bDriverCodeFS = chkDriverCodeFS.Checked;
                    m_bshiftFS = chkSiteFS.Checked;
                    m_bDrivingFS = chkDrivingTimeFS.Checked;
                    m_bActiveFS = chkActiveTimeFS.Checked;
                    m_bPassiveFS = chkPassiveFS.Checked;
                    m_bRestingFS = chkRestingFS.Checked;
                    m_bDistanceFS = chkDistanceFS.Checked;
                    m_bStartTime = chkStartTime.Checked;
                    m_bConsumptionFS = chkConsumptionFS.Checked;
                    m_bNumberOfChartFS = chkNoChartsFS.Checked;
                    m_bDateOfLastChartFS = chkDateLastChartFS.Checked;
                    m_bEndLocationFS = chkEndLocationFS.Checked;
                    m_bEndOdometerFS = chkOdometerFS.Checked;
                    m_bDriverNameDO = chkDriverNameDO.Checked;
                    m_bDriverCodeDO = chkDriverCodeDO.Checked;
                    m_bStartingTimeDO = chkStartingTimeDO.Checked;
                    m_bFinishTimeDO = chkFinishTimeDO.Checked;
                    m_bShiftDO = chkShiftDO.Checked;
                    m_bDrivingDO = chkDrivingTime.Checked;
                    m_bActiveDO = chkActiveTime.Checked;
                    m_bPassiveDO = chkPassiveDO.Checked;
                    m_bRestingDO = chkRestingDO.Checked;
                    m_bDAPDO = chkDAPDO.Checked;
                    m_bDistanceDO = chkDistanceDO.Checked;
                    m_bEnteredDistanceDO = chkEnteredDistanceDO.Checked;
                    m_bReadDistanceDO = chkReadDistanceDO.Checked;
                    m_bConsumptionDO = chkConsumption.Checked;
                    m_bVehicleAN = chkVehicleAN.Checked;
                    m_bOdometerAN = chkOdopmeterAN.Checked;
                    m_bLocationAN = chkLocationAN.Checked;
                    m_bDistancePerModuleAN = chkDistancePerModeAN.Checked;
                    m_bConsumptionAN = chkConsumptionAN.Checked;
                    m_bEventsFaultsAN = chkEventsFaultsAN.Checked;
                    m_bDoubleManningAN = chkDoubleManningAN.Checked;
                    m_bPortOperationAN = chkPortOperationsAN.Checked;
                    m_bLocationChartAN = chkLocation.Checked;
                    m_bOdometerChartAN = chkOdometer.Checked;
                    m_bOnlyForSelectedSiteAN = chkOnlySelectedSiteAN.Checked;
                    m_bAutoChartOverLapAN = chkAdjustChartOverlap.Checked;
                    m_iAutoChartOverLapAN = Convert.ToInt32(lstAdjustChartOverlap.Value);
                    m_iExcessivrDrivingWarningAN = Convert.ToInt32(lstDrivingWarning.Value);
                    m_iInsufficientBreakWarningAN = Convert.ToInt32(lstBreakWarning.Value);
                    m_bInfringementWarningAllAN = chkInfringementWarnings.Checked;
                    m_bInsufficientBreakWarningAN = chkBreakWarning.Checked;
                    m_bExcessivrDrivingWarningAN = chkDrivingWarning.Checked;
                    m_bExcessiveDailyDrivingAN = chkDailyDriverWarning.Checked;
                    m_bHighlightWaringAN = chkHighLightWarnings.Checked;
                    m_bWarningPopMessagesAN = chkPopupMessages.Checked;
                    m_bChartAnalyserAN = optChartAnalyser.Checked;
                    m_bKeyboardAN = optKeyboard.Checked;

                    // This path also finishes with LoadParameters, the same as the validated path.
                    LoadParameters();
                }

            }
        }

        /// <summary>
        /// Handles a click on the add-new scanner tab control. It follows the same auto-save and
        /// validation flow as the handler above, but never touches the FS or DO fields and
        /// repositions only its own tab control.
        /// </summary>
        private void tbcAddNewScannerTab_Click(System.Object sender, System.EventArgs e)
        {

            // The same "AutoSave" conversion as in the handler above. A null setting means no
            // save.
            bool bAutoSave = Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]);
            if (bAutoSave)
            {
                if (Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
                {
                    // The validation order matches the other handler: empty text first, then
                    // non-numeric text, then the range, then the positions.
                    if (txtFilter.Text.Trim() == "")
                    {
                        MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_Filter", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Only this tab control is switched to index 2. The main tab control keeps
                        // its current page.
                        tbcAddNewScannerTab.SelectedIndex = 2;
                        txtFilter.Focus();
                    }
                    else if (!Validator.CheckNumericBool(txtFilter.Text.Trim()))
                    {
                        MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_FilterNumeric", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        tbcAddNewScannerTab.SelectedIndex = 2;
                        txtFilter.Focus();
                    }
                    else
                    {
                        // The numeric message is reused here. For example, "15" passes the numeric
                        // check but fails the 1 to 10 range and gets the same message.
                        int iValue = Convert.ToInt32(txtFilter.Text);
                        if (iValue > 10 || iValue < 1)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_FilterNumeric", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            tbcAddNewScannerTab.SelectedIndex = 2;
                            txtFilter.Focus();
                        }
                        else if (!chkPosition1.Checked && !chkPosition2.Checked && !chkPosition3.Checked && !chkPosition4.Checked && !chkPosition5.Checked && !chkPosition6.Checked)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_Template", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            tbcAddNewScannerTab.SelectedIndex = 2;
                        }
                        else
                        {
                            // The FS and DO fields are not captured by this handler, so they keep
                            // their previous values across this save.
                            m_flag = false;
                            SaveParameters();
                            m_bVehicleAN = chkVehicleAN.Checked;
                            m_bOdometerAN = chkOdopmeterAN.Checked;
                            m_bLocationAN = chkLocationAN.Checked;
                            m_bDistancePerModuleAN = chkDistancePerModeAN.Checked;
                            m_bConsumptionAN = chkConsumptionAN.Checked;
                            m_bEventsFaultsAN = chkEventsFaultsAN.Checked;
                            m_bDoubleManningAN = chkDoubleManningAN.Checked;
                            m_bPortOperationAN = chkPortOperationsAN.Checked;
                            m_bLocationChartAN = chkLocation.Checked;
                            m_bOdometerChartAN = chkOdometer.Checked;
                            m_bOnlyForSelectedSiteAN = chkOnlySelectedSiteAN.Checked;
                            m_bAutoChartOverLapAN = chkAdjustChartOverlap.Checked;
                            m_iAutoChartOverLapAN = Convert.ToInt32(lstAdjustChartOverlap.Value);
                            m_iExcessivrDrivingWarningAN = Convert.ToInt32(lstDrivingWarning.Value);
                            m_iInsufficientBreakWarningAN = Convert.ToInt32(lstBreakWarning.Value);
                            m_bInfringementWarningAllAN = chkInfringementWarnings.Checked;
                            m_bInsufficientBreakWarningAN = chkBreakWarning.Checked;
                            m_bExcessivrDrivingWarningAN = chkDrivingWarning.Checked;
                            m_bExcessiveDailyDrivingAN = chkDailyDriverWarning.Checked;
                            m_bHighlightWaringAN = chkHighLightWarnings.Checked;
                            m_bWarningPopMessagesAN = chkPopupMessages.Checked;
                            m_bChartAnalyserAN = optChartAnalyser.Checked;
                            m_bKeyboardAN = optKeyboard.Checked;
                            m_bConsumptionNoneANS = optNone.Checked;
                            m_bConsumptionTwoLANS = optTwoLitres.Checked;
                            m_bConsumptionFiveLANS = optFiveLitres.Checked;
                            // As in the other handler, this parse runs only after the range check
                            // has passed.
                            m_iFliterANS = Convert.ToInt32(txtFilter.Text);
                            m_bDateWeekANS = optOneWeek.Checked;
                            m_bDateDayANS = optSameDay.Checked;
                            m_bPosition1ANS = chkPosition1.Checked;
                            m_bPosition2ANS = chkPosition2.Checked;
                            m_bPosition3ANS = chkPosition3.Checked;
                            m_bPosition4ANS = chkPosition4.Checked;
                            m_bPosition5ANS = chkPosition5.Checked;
                            m_bPosition6ANS = chkPosition6.Checked;
                            m_strTachographANS = Convert.ToString(cboTachograph.SelectedItem);
                            m_strChartANS = Convert.ToString(cboChart.SelectedItem);
                            m_bDialogANS = optShowDialog.Checked;
                            m_bApplyAutomaticANS = optApplyAutomatic.Checked;

                            LoadParameters();
                        }
                    }
                }
                else
                {
                    // With neither scanner flag set, only the AN group is captured between
                    // SaveParameters and LoadParameters.
                    m_flag = false;
                    SaveParameters();

                    m_bVehicleAN = chkVehicleAN.Checked;
                    m_bOdometerAN = chkOdopmeterAN.Checked;
                    m_bLocationAN = chkLocationAN.Checked;
                    m_bDistancePerModuleAN = chkDistancePerModeAN.Checked;
                    m_bConsumptionAN = chkConsumptionAN.Checked;
                    m_bEventsFaultsAN = chkEventsFaultsAN.Checked;
                    m_bDoubleManningAN = chkDoubleManningAN.Checked;
                    m_bPortOperationAN = chkPortOperationsAN.Checked;
                    m_bLocationChartAN = chkLocation.Checked;
                    m_bOdometerChartAN = chkOdometer.Checked;
                    m_bOnlyForSelectedSiteAN = chkOnlySelectedSiteAN.Checked;
                    m_bAutoChartOverLapAN = chkAdjustChartOverlap.Checked;
                    m_iAutoChartOverLapAN = Convert.ToInt32(lstAdjustChartOverlap.Value);
                    m_iExcessivrDrivingWarningAN = Convert.ToInt32(lstDrivingWarning.Value);
                    m_iInsufficientBreakWarningAN = Convert.ToInt32(lstBreakWarning.Value);
                    m_bInfringementWarningAllAN = chkInfringementWarnings.Checked;
                    m_bInsufficientBreakWarningAN = chkBreakWarning.Checked;
                    m_bExcessivrDrivingWarningAN = chkDrivingWarning.Checked;
                    m_bExcessiveDailyDrivingAN = chkDailyDriverWarning.Checked;
                    m_bHighlightWaringAN = chkHighLightWarnings.Checked;
                    m_bWarningPopMessagesAN = chkPopupMessages.Checked;
                    m_bChartAnalyserAN = optChartAnalyser.Checked;
                    m_bKeyboardAN = optKeyboard.Checked;

                    LoadParameters();
                }

            }
        }

        /// <summary>
        /// The master infringement box governs the warning controls. Unchecking clears and disables
        /// the five dependent boxes and disables the two lists and two labels. Checking re-enables
        /// the three warning boxes, lists and labels, but does not restore their ticks.
        /// </summary>
        private void chkInfringementWarnings_click(System.Object sender, System.EventArgs e)
        {
            if (!chkInfringementWarnings.Checked)
            {
                // The boxes are cleared as well as disabled. A later re-check therefore starts
                // with all three warnings unticked, so highlight and popup stay disabled until a
                // warning is ticked again.
                chkBreakWarning.Checked = false;
                chkDrivingWarning.Checked = false;
                chkDailyDriverWarning.Checked = false;
                chkHighLightWarnings.Checked = false;
                chkPopupMessages.Checked = false;
                chkBreakWarning.Enabled = false;
                chkDrivingWarning.Enabled = false;
                chkDailyDriverWarning.Enabled = false;
                chkHighLightWarnings.Enabled = false;
                chkPopupMessages.Enabled = false;
                lstBreakWarning.Enabled = false;
                lstDrivingWarning.Enabled = false;
                lblMinutesOver.Enabled = false;
                lblMinutesShort.Enabled = false;
            }
            else if (chkInfringementWarnings.Checked)
            {
                chkBreakWarning.Enabled = true;
                chkDrivingWarning.Enabled = true;
                chkDailyDriverWarning.Enabled = true;
                lstBreakWarning.Enabled = true;
                lstDrivingWarning.Enabled = true;
                lblMinutesOver.Enabled = true;
                lblMinutesShort.Enabled = true;
                // This is the same rule the three warning handlers apply. Highlight and popup
                // become usable only if at least one of break, driving or daily warning is ticked.
                if ((this.chkBreakWarning.Checked || this.chkDrivingWarning.Checked) || this.chkDailyDriverWarning.Checked)
                {
                    this.chkHighLightWarnings.Enabled = true;
                    this.chkPopupMessages.Enabled = true;
                }
                else
                {
                    this.chkHighLightWarnings.Enabled = false;
                    this.chkPopupMessages.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The break, driving and daily handlers share this logic. Whenever one of the three is
        /// ticked, highlight and popup are enabled and ticked again. For example, with break ticked
        /// and popup unticked by the user, clicking the driving box ticks popup again.
        /// </summary>
        private void chkBreakWarning_click(System.Object sender, System.EventArgs e)
        {
            if ((chkBreakWarning.Checked || chkDrivingWarning.Checked) || chkDailyDriverWarning.Checked)
            {
                chkHighLightWarnings.Enabled = true;
                chkPopupMessages.Enabled = true;
                chkPopupMessages.Checked = true;
                chkHighLightWarnings.Checked = true;
            }
            else
            {
                // Once none of the three warnings is ticked, highlight and popup are both unticked
                // and disabled, so no stale tick remains behind a greyed-out box.
                chkPopupMessages.Checked = false;
                chkHighLightWarnings.Checked = false;
                chkHighLightWarnings.Enabled = false;
                chkPopupMessages.Enabled = false;
            }
        }

        /// <summary>
        /// This is identical to the break-warning handler. A change to the rule in one of the three
        /// handlers must be made in all three to keep them consistent.
        /// </summary>
        private void chkDrivingWarning_click(System.Object sender, System.EventArgs e)
        {
            if ((chkBreakWarning.Checked || chkDrivingWarning.Checked) || chkDailyDriverWarning.Checked)
            {
                chkHighLightWarnings.Enabled = true;
                chkPopupMessages.Enabled = true;
                chkPopupMessages.Checked = true;
                chkHighLightWarnings.Checked = true;
            }
            else
            {
                chkPopupMessages.Checked = false;
                chkHighLightWarnings.Checked = false;
                chkHighLightWarnings.Enabled = false;
                chkPopupMessages.Enabled = false;
            }
        }

        /// <summary>
        /// This is the third copy of the shared rule. It checks the same three boxes in the same
        /// order as the other two handlers.
        /// </summary>
        private void chkDailyDriverWarning_click(System.Object sender, System.EventArgs e)
        {
            if ((chkBreakWarning.Checked || chkDrivingWarning.Checked) || chkDailyDriverWarning.Checked)
            {
                chkHighLightWarnings.Enabled = true;
                chkPopupMessages.Enabled = true;
                chkPopupMessages.Checked = true;
                chkHighLightWarnings.Checked = true;
            }
            else
            {
                chkPopupMessages.Checked = false;
                chkHighLightWarnings.Checked = false;
                chkHighLightWarnings.Enabled = false;
                chkPopupMessages.Enabled = false;
            }
        }
        /// <summary>
        /// Opens the ApplyToChart dialog modally. Any exception raised while creating or showing it
        /// is logged and shown to the user, and does not propagate.
        /// </summary>
        private void cmdApplyParameters_click(System.Object sender, System.EventArgs e)
        {
            Logger.GetInstance().Log("Enter Function", "CmdApplyParametersClick", "TCOSettingsScanner");
            try
            {
                // A new dialog instance is created on each click and kept in m_applyToChart,
                // replacing any earlier one.
                m_applyToChart = new ApplyToChart();
                // ShowDialog blocks until the dialog closes. Only then is m_iReturn read from it.
                m_applyToChart.ShowDialog();
                int iReturn = m_applyToChart.m_iReturn;
            }
            catch (Exception ex)
            {
                // The exception message is logged under the same function and class names as the
                // entry log. An error box is then shown, and the method returns.
                Logger.GetInstance().Log("Error : " + ex.Message, "CmdApplyParametersClick", "TCOSettingsScanner");
                MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.AddNewLangaugeLoadFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
    }
}
