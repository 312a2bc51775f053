/*
 * Saves the general user settings dialog in three parts, each read from its own group of controls
 * into a fresh VOGeneralUserSetting and passed to BOSettings under the current operator code. The
 * OK handler runs the three tab savers in order and stops at the first one whose status flag stays
 * false. It shows the success message only when all three flags are true. After each successful
 * save the global settings table is reloaded from BOSettings, and when m_flag is set a saver
 * copies the control values into member fields. The colour and folder handlers only change control
 * state, which the savers read later.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.IO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIGeneralUserSettings
    {
        /// <summary>
        /// Saves the display settings (main window, reference displays, colours and
        /// abbreviations) for the current operator and sets m_statusTab1 on success.
        /// </summary>
        private void SaveParametersTab1()
        {
            // Starts as null and is filled through ref by GetCurrentSettings only after a
            // successful save; the failure paths never read it.
            System.Collections.Hashtable hasSettings = null;
            try
            {
                // Cleared first so that a failed save or an exception leaves the flag false, and
                // m_cmdOk_Click then skips the later tabs.
                m_statusTab1 = false;
                VOGeneralUserSetting voSettings = new VOGeneralUserSetting();
                // Each combo's SelectedIndex picks the stored value from its parallel array, so
                // combo items and array entries must stay in the same order. An index of -1
                // (nothing selected) makes the lookup throw, and the catch block reports the
                // failure.
                voSettings.MainWindow = m_arrMainWindow[m_cboMainWindow.SelectedIndex];
                voSettings.DriverNameReferenceDisplay = m_arrDriverReferenceName[m_cboDriverName.SelectedIndex];
                voSettings.VehicleRegistrationReferenceDisplay = m_arrVehicleRegistrationDisplay[m_cboVehicleRegistration.SelectedIndex];
                voSettings.SiteDisplay = m_arrSiteDisplay[m_cboSiteDisplay.SelectedIndex];
                // Colours are read from the boxes' BackColor, which the colour handlers below set;
                // each colour becomes an RGB object under a fixed key.
                voSettings.GraphColour = new System.Collections.Hashtable();
                voSettings.GraphColour["BackgroundColour"] = GetRGBColor(m_txtBackgroundColour.BackColor);
                voSettings.GraphColour["TextColour"] = GetRGBColor(m_txtTextColour.BackColor);
                voSettings.GraphColour["MarkingColour"] = GetRGBColor(m_txtMarkingColour.BackColor);
                voSettings.GraphColour["SelectionColour"] = GetRGBColor(m_txtSelectionColour.BackColor);
                // The activity colours and the abbreviation texts come from the same four boxes:
                // BackColor gives the colour and Text gives the abbreviation.
                voSettings.Activities = new System.Collections.Hashtable();
                voSettings.Activities["AbbrDriving"] = GetRGBColor(m_txtAbbrDriving.BackColor);
                voSettings.Activities["AbbrActiveTime"] = GetRGBColor(m_txtAbbrActiveTime.BackColor);
                voSettings.Activities["AbbrPassiveTime"] = GetRGBColor(m_txtAbbrPassiveTime.BackColor);
                voSettings.Activities["RestingTime"] = GetRGBColor(m_txtRestingTime.BackColor);
                voSettings.AbbrForDriving = m_txtAbbrDriving.Text;
                voSettings.AbbrForActive = m_txtAbbrActiveTime.Text;
                voSettings.AbbrForPassive = m_txtAbbrPassiveTime.Text;
                voSettings.AbbrForResting = m_txtRestingTime.Text;
                voSettings.Hint = m_chkShow.Checked;
                voSettings.AutoSaveBtTabPages = m_chkAutoSave.Checked;
                // dtpage1DT is passed through unchanged with the rest of the object.
                voSettings.dtPage1 = dtpage1DT;
                // The operator code identifies whose settings BOSettings saves.
                string strUserName = Globals.OperCode;
                BOSettings boSettings = new BOSettings();
                // A return value of 0 means success; any other value takes the else branch and its
                // Conncurrency.error message.
                m_iRetval = boSettings.SaveUserSettingTab1(strUserName, voSettings);
                if (m_iRetval == 0)
                {
                    m_statusTab1 = true;
                    // Reloads the full settings table and publishes it on the Globals instance, so
                    // later reads of Globals.Settings see the values just saved.
                    boSettings.GetCurrentSettings(ref hasSettings);
                    Globals.GetInstance().Settings = hasSettings;
                }
                else
                {
                    // m_statusTab1 stays false here, so m_cmdOk_Click does not go on to the other
                    // tabs; LoadParameters runs after the message.
                    Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes", "SaveParametersTab1", "UIGeneralUserSettings.cs");
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    LoadParameters();
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as an out-of-range combo index, are logged with their message
                // and reported with the generic UserSetting.Fail text, and the status flag stays
                // false.
                Logger.GetInstance().Log("Error :" + ex.Message, "SaveParametersTab1", "UIGeneralUserSettings.cs");
                MessageBox.Show(ResourceHandler.GetValue("UserSetting.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Copies only the red, green and blue bytes and drops alpha. For example, a colour with
        /// A=128, R=10, G=20, B=30 becomes Red 10, Green 20, Blue 30.
        /// </summary>
        private VORGBColor GetRGBColor(Color color)
        {
            VORGBColor rgbColor = new VORGBColor();
            rgbColor.Red = color.R;
            rgbColor.Green = color.G;
            rgbColor.Blue = color.B;
            return rgbColor;
        }

        /// <summary>
        /// Validates and saves the report and data folder paths and the field separator. Each
        /// required folder must be non-blank after trimming and must exist on disk. The first
        /// failing check shows a message, switches the tab control to index 1, focuses the box,
        /// calls LoadParameters and returns with m_statusTab2 still false. Security, export and
        /// import folders are handled only under a company flag, and the archive folder only under
        /// an archive flag.
        /// </summary>
        private void SaveParametersTab2()
        {
            System.Collections.Hashtable hasSettings = null;
            try
            {
                // Reset before validation so that every early return below counts as a failure for
                // m_cmdOk_Click.
                m_statusTab2 = false;

                // The blank check comes first, so a box holding only spaces fails here with the
                // empty-directory message.
                if (m_txtDirectorydriverReports.Text.Trim().Length < 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyReportDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                    m_txtDirectorydriverReports.Focus();
                    LoadParameters();
                    return;
                }
                // Double-quote characters are removed from the driver folder box itself, so the
                // cleaned text is what gets validated and later saved. Only this box gets this
                // treatment; the other folder boxes are checked as typed.
                if (m_txtDirectorydriverReports.Text != "")
                {
                    m_txtDirectorydriverReports.Text = m_txtDirectorydriverReports.Text.Replace("\"", "");
                }
                // Catches text made only of quotes and spaces. For example, a box holding a quote,
                // two spaces and a quote passes the first check, becomes two spaces after
                // stripping, and fails here with the mandatory-field message. This branch does not
                // switch the tab.
                if (m_txtDirectorydriverReports.Text.Trim() == "")
                {
                    MessageBox.Show(ResourceHandler.GetValue("UtilityUser.mandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    m_txtDirectorydriverReports.Focus();
                    LoadParameters();
                    return;
                }

                // Exists is false both for a missing folder and for a path that names a file, so
                // either case fails here with the Setting.validate message.
                DirectoryInfo info = new DirectoryInfo(m_txtDirectorydriverReports.Text.Trim());
                if (info == null || info.Exists == false)
                {
                    MessageBox.Show(ResourceHandler.GetValue("Setting.validate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                    m_txtDirectorydriverReports.Focus();
                    LoadParameters();
                    return;
                }
                // The vehicle folder goes through the same two checks, blank first and then
                // existence, without quote stripping.
                if (m_txtDirectoryVehicleReports.Text.Trim().Length < 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyReportDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                    m_txtDirectoryVehicleReports.Focus();
                    LoadParameters();
                    return;
                }

                DirectoryInfo dir = new DirectoryInfo(m_txtDirectoryVehicleReports.Text.Trim());
                if (dir == null || dir.Exists == false)
                {
                    MessageBox.Show(ResourceHandler.GetValue("Setting.validate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                    m_txtDirectoryVehicleReports.Focus();
                    LoadParameters();
                    return;
                }
                // Either company flag makes three more folders required, checked in the order
                // security, export, import. When neither flag is set these boxes are ignored,
                // whatever they contain.
                if (Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
                {
                    if (m_txtDirectorySecurityReports.Text.Trim().Length < 1)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyReportDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectorySecurityReports.Focus();
                        LoadParameters();
                        return;
                    }

                    DirectoryInfo dirSecurity = new DirectoryInfo(m_txtDirectorySecurityReports.Text.Trim());
                    if (dirSecurity == null || dirSecurity.Exists == false)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("Setting.validate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectorySecurityReports.Focus();
                        LoadParameters();
                        return;
                    }
                    if (m_txtDirectoryExport.Text.Trim().Length < 1)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyReportDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectoryExport.Focus();
                        LoadParameters();
                        return;
                    }
                    
                     DirectoryInfo dirExport = new DirectoryInfo(m_txtDirectoryExport.Text.Trim());
                    if (dirExport == null || dirExport.Exists == false)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("Setting.validate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectoryExport.Focus();
                        LoadParameters();
                        return;
                    }
                    if (m_txtDirectoryImport.Text.Trim().Length < 1)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyReportDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectoryImport.Focus();
                        LoadParameters();
                        return;
                    }

                    DirectoryInfo dirImport = new DirectoryInfo(m_txtDirectoryImport.Text.Trim());
                    if (dirImport == null || dirImport.Exists == false)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("Setting.validate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectoryImport.Focus();
                        LoadParameters();
                        return;
                    }
                }
                // The archive folder is validated only under either archive flag, independently of
                // the company flags.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                {
                    if (m_txtDirectoryArchiveReports.Text.Trim().Length < 1)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyReportDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectoryArchiveReports.Focus();
                        LoadParameters();
                        return;
                    }

                    DirectoryInfo dirArchive = new DirectoryInfo(m_txtDirectoryArchiveReports.Text.Trim());
                    if (dirArchive == null || dirArchive.Exists == false)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("Setting.validate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_tbcGeneralUserSettingsTab.SelectedIndex = 1;
                        m_txtDirectoryArchiveReports.Focus();
                        LoadParameters();
                        return;
                    }
                }
                //Save setting parameters
                VOGeneralUserSetting voSettings = new VOGeneralUserSetting();
                //General user setting parameters
                voSettings.DirDriverReports = m_txtDirectorydriverReports.Text;
                // Folder paths are saved from the box text untrimmed, while the checks above used
                // the trimmed text; the driver path has already had its quotes removed.
                voSettings.DirVehicleReports = m_txtDirectoryVehicleReports.Text;
                // The separator comes from the parallel array at the combo's selected index, with
                // the same ordering rule and the same failure at -1 as the display-tab combos.
                voSettings.FieldSep = m_arrFieldSeperator[m_cboFieldSeperator.SelectedIndex];
                voSettings.dtPage2 = dtpage2DT;
                // The flags that gated validation also gate which optional folders are set here,
                // so only folders that passed their checks are sent.
                if (Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
                {
                    voSettings.DirSecurityReports = m_txtDirectorySecurityReports.Text;
                    voSettings.DirExport = m_txtDirectoryExport.Text;
                    voSettings.DirImport = m_txtDirectoryImport.Text;
                }
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                {
                    voSettings.DirArchiveReports = m_txtDirectoryArchiveReports.Text;
                }

                string strUserName = Globals.OperCode;
                BOSettings boSettings = new BOSettings();
                //Calling the function to save 
                m_iRetval = boSettings.SaveUserSettingTab2(strUserName, voSettings);
                // As on the display tab, 0 means success.
                if (m_iRetval == 0)
                {
                    m_statusTab2 = true;
                    boSettings.GetCurrentSettings(ref hasSettings);
                    Globals.GetInstance().Settings = hasSettings;
                    // m_flag is raised by m_cmdOk_Click, and this block clears it. So when
                    // SaveParametersTab3 runs next from that handler, its own copy block is
                    // skipped.
                    if (m_flag)
                    {
                        m_flag = false;
                        // Clears the dirty marker and sets m_bResult, which m_cmdOk_Click reset to
                        // false at its start.
                        m_bDirty = false;
                        m_bResult = true;
                        //MainWindow parameters
                        m_strMainWindow = m_cboMainWindow.Text;
                        //User Setting Value
                        m_strDriverName = m_cboDriverName.Text;
                        // Combo values are stored by their display Text here, not through the
                        // parallel arrays used for saving.
                        m_strVehicleDisplay = m_cboVehicleRegistration.Text;
                        m_strSiteDisplay = m_cboSiteDisplay.Text;
                        m_strFieldSeperator = m_cboFieldSeperator.Text;
                        // Each colour is kept as separate R, G and B bytes from the box's
                        // BackColor, matching what GetRGBColor saved; alpha is not kept.
                        m_bBackGroundCR = m_txtBackgroundColour.BackColor.R;
                        m_bBackGroundCG = m_txtBackgroundColour.BackColor.G;
                        m_bBackGroundCB = m_txtBackgroundColour.BackColor.B;
                        m_bTextColorCR = m_txtTextColour.BackColor.R;
                        m_bTextColorCG = m_txtTextColour.BackColor.G;
                        m_bTextColorCB = m_txtTextColour.BackColor.B;
                        m_bMarkingColorCR = m_txtMarkingColour.BackColor.R;
                        m_bMarkingColorCG = m_txtMarkingColour.BackColor.G;
                        m_bMarkingColorCB = m_txtMarkingColour.BackColor.B;
                        m_bSelectionColorCR = m_txtSelectionColour.BackColor.R;
                        m_bSelectionColorCG = m_txtSelectionColour.BackColor.G;
                        m_bSelectionColorCB = m_txtSelectionColour.BackColor.B;
                        m_bAbbrDrivingCR = m_txtAbbrDriving.BackColor.R;
                        m_bAbbrDrivingCG = m_txtAbbrDriving.BackColor.G;
                        m_bAbbrDrivingCB = m_txtAbbrDriving.BackColor.B;
                        m_bAbbrActiveCR = m_txtAbbrActiveTime.BackColor.R;
                        m_bAbbrActiveCG = m_txtAbbrActiveTime.BackColor.G;
                        m_bAbbrActiveCB = m_txtAbbrActiveTime.BackColor.B;
                        m_bAbbrPassiveCR = m_txtAbbrPassiveTime.BackColor.R;
                        m_bAbbrPassiveCG = m_txtAbbrPassiveTime.BackColor.G;
                        m_bAbbrPassiveCB = m_txtAbbrPassiveTime.BackColor.B;
                        m_bAbbrRestingCR = m_txtRestingTime.BackColor.R;
                        m_bAbbrRestingCG = m_txtRestingTime.BackColor.G;
                        m_bAbbrRestingCB = m_txtRestingTime.BackColor.B;
                        m_strDriving = m_txtAbbrDriving.Text;
                        m_strActive = m_txtAbbrActiveTime.Text;
                        m_strPassive = m_txtAbbrPassiveTime.Text;
                        m_strResting = m_txtRestingTime.Text;
                        m_bHint = m_chkShow.Checked;
                        m_bAutoSave = m_chkAutoSave.Checked;
                        m_strDirDriverReport = m_txtDirectorydriverReports.Text;
                        m_strDirVehicleReport = m_txtDirectoryVehicleReports.Text;
                        // The security, archive, export and import texts are copied even when
                        // their flags are off and the folders were not saved.
                        m_strDirSecurityReport = m_txtDirectorySecurityReports.Text;
                        m_strDirArchiveReport = m_txtDirectoryArchiveReports.Text;
                        m_strDirMasterDataExport = m_txtDirectoryExport.Text;
                        m_strDirMasterDataImport = m_txtDirectoryImport.Text;
                        // The journey tab's option and check states are copied here too, although
                        // that tab is saved afterwards by SaveParametersTab3.
                        m_bPassenger = m_optPassenger.Checked;
                        m_bOthers = m_optOthers.Checked;
                        m_bNational = m_optNational.Checked;
                        m_bInterNational = m_optInternational.Checked;
                        m_bRegular = m_optRegular.Checked;
                        m_bNonRegular = m_optNonRegular.Checked;
                        m_bShowDetail = m_chkShowDetails.Checked;
                        m_bBreakDetail = m_chkPromptBreakDetails.Checked;
                        m_bJourneyDetail = m_chkPromptJourneyDetails.Checked;
                        m_bGoods = m_optGoods.Checked;
                    }
                }
                else
                {
                    // On a non-zero return the status stays false, the Conncurrency.error message
                    // is shown and LoadParameters runs.
                    Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes", "LoadParameters", "UIGeneralUserSettings.cs");
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    LoadParameters();
                }
            }
            catch (Exception e)
            {
                // Exceptions from any step, including a -1 separator index, land here and leave
                // m_statusTab2 false.
                Logger.GetInstance().Log("Error :" + e.Message, "LoadParameters", "UIGeneralUserSettings.cs");
                MessageBox.Show(ResourceHandler.GetValue("UserSetting.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Saves the journey defaults: vehicle kind, detail prompts, regular and national options,
        /// plus dtFieldSepeartorDT. It follows the same pattern as the other savers: reset the
        /// status, build the value object, save under the operator code, refresh Globals.Settings
        /// on 0, and otherwise show the error and reload.
        /// </summary>
        private void SaveParametersTab3()
        {
            System.Collections.Hashtable hasSettings = null;
            try
            {
                m_statusTab3 = false;
                VOGeneralUserSetting voSettings = new VOGeneralUserSetting();
                //General user setting parameters
                voSettings.Goods = m_optGoods.Checked;
                voSettings.Passanger = m_optPassenger.Checked;
                voSettings.Others = m_optOthers.Checked;
                voSettings.ShowDetails = m_chkShowDetails.Checked;
                voSettings.PromptForBreakDetails = m_chkPromptBreakDetails.Checked;
                // DefaultJourneyType takes the checked state of the prompt-journey-details check
                // box.
                voSettings.DefaultJourneyType = m_chkPromptJourneyDetails.Checked;
                voSettings.Regular = m_optRegular.Checked;
                voSettings.NonRegular = m_optNonRegular.Checked;
                voSettings.National = m_optNational.Checked;
                voSettings.InterNational = m_optInternational.Checked;
                // dtFieldSepeartorDT is passed through as it is.
                voSettings.dtFieldSeperator = dtFieldSepeartorDT;
                string strUserName = Globals.OperCode;
                BOSettings boSettings = new BOSettings();
                //Calling the function to save 
                m_iRetval = boSettings.SaveUserSettingTab3(strUserName, voSettings);
                // On success the globals are refreshed, as in the other savers.
                if (m_iRetval == 0)
                {
                    m_statusTab3 = true;
                    boSettings.GetCurrentSettings(ref hasSettings);
                    Globals.GetInstance().Settings = hasSettings;
                    // When reached from m_cmdOk_Click this is false, because SaveParametersTab2
                    // has already cleared m_flag. The block runs only if m_flag is still set when
                    // this method is entered.
                    if (m_flag)
                    {
                        m_flag = false;
                        m_bDirty = false;
                        m_bResult = true;
                        //MainWindow parameters
                        m_strMainWindow = m_cboMainWindow.Text;
                        //User Setting Value
                        m_strDriverName = m_cboDriverName.Text;
                        m_strVehicleDisplay = m_cboVehicleRegistration.Text;
                        m_strSiteDisplay = m_cboSiteDisplay.Text;
                        m_strFieldSeperator = m_cboFieldSeperator.Text;
                        m_bBackGroundCR = m_txtBackgroundColour.BackColor.R;
                        m_bBackGroundCG = m_txtBackgroundColour.BackColor.G;
                        m_bBackGroundCB = m_txtBackgroundColour.BackColor.B;
                        m_bTextColorCR = m_txtTextColour.BackColor.R;
                        m_bTextColorCG = m_txtTextColour.BackColor.G;
                        m_bTextColorCB = m_txtTextColour.BackColor.B;
                        m_bMarkingColorCR = m_txtMarkingColour.BackColor.R;
                        m_bMarkingColorCG = m_txtMarkingColour.BackColor.G;
                        m_bMarkingColorCB = m_txtMarkingColour.BackColor.B;
                        m_bSelectionColorCR = m_txtSelectionColour.BackColor.R;
                        m_bSelectionColorCG = m_txtSelectionColour.BackColor.G;
                        m_bSelectionColorCB = m_txtSelectionColour.BackColor.B;
                        m_bAbbrDrivingCR = m_txtAbbrDriving.BackColor.R;
                        m_bAbbrDrivingCG = m_txtAbbrDriving.BackColor.G;
                        m_bAbbrDrivingCB = m_txtAbbrDriving.BackColor.B;
                        m_bAbbrActiveCR = m_txtAbbrActiveTime.BackColor.R;
                        m_bAbbrActiveCG = m_txtAbbrActiveTime.BackColor.G;
                        m_bAbbrActiveCB = m_txtAbbrActiveTime.BackColor.B;
                        m_bAbbrPassiveCR = m_txtAbbrPassiveTime.BackColor.R;
                        m_bAbbrPassiveCG = m_txtAbbrPassiveTime.BackColor.G;
                        m_bAbbrPassiveCB = m_txtAbbrPassiveTime.BackColor.B;
                        m_bAbbrRestingCR = m_txtRestingTime.BackColor.R;
                        m_bAbbrRestingCG = m_txtRestingTime.BackColor.G;
                        m_bAbbrRestingCB = m_txtRestingTime.BackColor.B;
                        m_strDriving = m_txtAbbrDriving.Text;
                        m_strActive = m_txtAbbrActiveTime.Text;
                        m_strPassive = m_txtAbbrPassiveTime.Text;
                        m_strResting = m_txtRestingTime.Text;
                        m_bHint = m_chkShow.Checked;
                        m_bAutoSave = m_chkAutoSave.Checked;
                        m_strDirDriverReport = m_txtDirectorydriverReports.Text;
                        m_strDirVehicleReport = m_txtDirectoryVehicleReports.Text;
                        m_strDirSecurityReport = m_txtDirectorySecurityReports.Text;
                        m_strDirArchiveReport = m_txtDirectoryArchiveReports.Text;
                        m_strDirMasterDataExport = m_txtDirectoryExport.Text;
                        m_strDirMasterDataImport = m_txtDirectoryImport.Text;
                        m_bPassenger = m_optPassenger.Checked;
                        m_bOthers = m_optOthers.Checked;
                        m_bNational = m_optNational.Checked;
                        m_bInterNational = m_optInternational.Checked;
                        m_bRegular = m_optRegular.Checked;
                        m_bNonRegular = m_optNonRegular.Checked;
                        m_bShowDetail = m_chkShowDetails.Checked;
                        m_bBreakDetail = m_chkPromptBreakDetails.Checked;
                        m_bJourneyDetail = m_chkPromptJourneyDetails.Checked;
                        m_bGoods = m_optGoods.Checked;
                    }
                }
                else
                {
                    // Same failure handling as the directory tab: the status stays false, the
                    // Conncurrency.error text is shown and LoadParameters follows.
                    Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes", "LoadParameters", "UIGeneralUserSettings.cs");
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    LoadParameters();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported with the UserSetting.Fail text, leaving
                // m_statusTab3 false.
                Logger.GetInstance().Log("Error :" + ex.Message, "LoadParameters", "UIGeneralUserSettings.cs");
                MessageBox.Show(ResourceHandler.GetValue("UserSetting.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Saves the three tabs in a strict chain, where each tab runs only if all earlier ones
        /// succeeded in this click. A bad folder path therefore leaves the journey settings unsaved
        /// while the display settings are already stored. Each saver clears its own flag first, and
        /// every later check also needs the earlier flags, so a flag left true from a previous
        /// click cannot produce a false success message.
        /// </summary>
        private void m_cmdOk_Click(object sender, EventArgs e)
        {
            m_bResult = false;
            // Raised so that a successful directory-tab save copies the control values into the
            // member fields.
            m_flag = true;
            SaveParametersTab1();
            if (m_statusTab1 == true)
                SaveParametersTab2();
            if (m_statusTab1 == true && m_statusTab2 == true)
                SaveParametersTab3();
            // The success message and LoadParameters run only when all three savers succeed. On a
            // partial failure the user sees only the message the failing saver already showed.
            if (m_statusTab1 == true && m_statusTab2 == true && m_statusTab3 == true)
            {
                //User settings saved successfully
                MessageBox.Show(ResourceHandler.GetValue("UserSetting.Save", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                LoadParameters();
            }
        }

        /// <summary>
        /// Opens a colour dialog preset to the box's ForeColor. On OK the choice goes into
        /// BackColor, which SaveParametersTab1 saves as TextColour; cancelling leaves BackColor
        /// unchanged.
        /// </summary>
        private void m_txtTextColour_Click(object sender, EventArgs e)
        {
            byte textR, textG, textB;
            ColorDialog dialogTxtColor = new ColorDialog();
            dialogTxtColor.Color = m_txtTextColour.ForeColor;
            if (dialogTxtColor.ShowDialog() == DialogResult.OK)
            {
                m_txtTextColour.BackColor = dialogTxtColor.Color;
            }
            textR = dialogTxtColor.Color.R;
            textG = dialogTxtColor.Color.G;
            textB = dialogTxtColor.Color.B;
            dialogTxtColor.AllowFullOpen = true;
            dialogTxtColor.ShowHelp = true;
        }

        /// <summary>
        /// Same flow for the marking colour box: the chosen colour becomes its BackColor, saved
        /// under MarkingColour.
        /// </summary>
        private void m_txtMarkingColour_Click(object sender, EventArgs e)
        {
            byte textR, textG, textB;
            ColorDialog dialogMakColor = new ColorDialog();
            dialogMakColor.Color = m_txtMarkingColour.ForeColor;
            if (dialogMakColor.ShowDialog() == DialogResult.OK)
            {
                m_txtMarkingColour.BackColor = dialogMakColor.Color;
            }
            textR = dialogMakColor.Color.R;
            textG = dialogMakColor.Color.G;
            textB = dialogMakColor.Color.B;
            dialogMakColor.AllowFullOpen = true;
            dialogMakColor.ShowHelp = true;
        }

        /// <summary>
        /// Same flow for the selection colour box: the chosen colour becomes its BackColor, saved
        /// under SelectionColour.
        /// </summary>
        private void m_txtSelectionColour_Click(object sender, EventArgs e)
        {
            byte textR, textG, textB;
            ColorDialog dialogSelColor = new ColorDialog();
            dialogSelColor.Color = m_txtSelectionColour.ForeColor;
            if (dialogSelColor.ShowDialog() == DialogResult.OK)
            {
                m_txtSelectionColour.BackColor = dialogSelColor.Color;
            }
            textR = dialogSelColor.Color.R;
            textG = dialogSelColor.Color.G;
            textB = dialogSelColor.Color.B;
            dialogSelColor.AllowFullOpen = true;
            dialogSelColor.ShowHelp = true;
        }

        /// <summary>
        /// Opened by double click. The chosen colour becomes the box's BackColor, saved under
        /// AbbrDriving, while the box Text stays the driving abbreviation.
        /// </summary>
        private void m_txtAbbrDriving_DoubleClick(object sender, EventArgs e)
        {
            byte textR, textG, textB;
            ColorDialog dialogAbbrDrivingColor = new ColorDialog();
            dialogAbbrDrivingColor.Color = m_txtAbbrDriving.ForeColor;
            if (dialogAbbrDrivingColor.ShowDialog() == DialogResult.OK)
            {
                m_txtAbbrDriving.BackColor = dialogAbbrDrivingColor.Color;
            }
            textR = dialogAbbrDrivingColor.Color.R;
            textG = dialogAbbrDrivingColor.Color.G;
            textB = dialogAbbrDrivingColor.Color.B;
            dialogAbbrDrivingColor.AllowFullOpen = true;
            dialogAbbrDrivingColor.ShowHelp = true;
        }

        /// <summary>
        /// Double-click colour pick for the active-time box: BackColor is saved under
        /// AbbrActiveTime, and Text remains the abbreviation.
        /// </summary>
        private void m_txtAbbrActiveTime_DoubleClick(object sender, EventArgs e)
        {
            byte textR, textG, textB;
            ColorDialog dialogAbbrActiTimeColor = new ColorDialog();
            dialogAbbrActiTimeColor.Color = m_txtAbbrActiveTime.ForeColor;
            if (dialogAbbrActiTimeColor.ShowDialog() == DialogResult.OK)
            {
                m_txtAbbrActiveTime.BackColor = dialogAbbrActiTimeColor.Color;
            }
            textR = dialogAbbrActiTimeColor.Color.R;
            textG = dialogAbbrActiTimeColor.Color.G;
            textB = dialogAbbrActiTimeColor.Color.B;
            dialogAbbrActiTimeColor.AllowFullOpen = true;
            dialogAbbrActiTimeColor.ShowHelp = true;
        }

        /// <summary>
        /// Double-click colour pick for the passive-time box: BackColor is saved under
        /// AbbrPassiveTime, and Text remains the abbreviation.
        /// </summary>
        private void m_txtAbbrPassiveTime_DoubleClick(object sender, EventArgs e)
        {
            byte textR, textG, textB;
            ColorDialog dialogAbbrPassTimeColor = new ColorDialog();
            dialogAbbrPassTimeColor.Color = m_txtAbbrPassiveTime.ForeColor;
            if (dialogAbbrPassTimeColor.ShowDialog() == DialogResult.OK)
            {
                m_txtAbbrPassiveTime.BackColor = dialogAbbrPassTimeColor.Color;
            }
            textR = dialogAbbrPassTimeColor.Color.R;
            textG = dialogAbbrPassTimeColor.Color.G;
            textB = dialogAbbrPassTimeColor.Color.B;
            dialogAbbrPassTimeColor.AllowFullOpen = true;
            dialogAbbrPassTimeColor.ShowHelp = true;
        }

        /// <summary>
        /// Lets the user pick the driver report folder. A fresh browser instance is created before
        /// each browse, so a path chosen for another folder box is not copied into this one.
        /// </summary>
        private void m_cmdDirectoryDriverReports_Click(object sender, EventArgs e)
        {
            // Makes sure the browser is non-null for the DirectoryPath read below, even when the
            // open guard skips creating one.
            if (m_FolderBrowser == null)
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser();
            // m_bFolderBrowserOpen blocks a second dialog while one is showing. In that case no
            // dialog opens, and the current instance's DirectoryPath is read.
            if (m_bFolderBrowserOpen == false)
            {
                m_bFolderBrowserOpen = true;
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser();
                m_FolderBrowser.ShowDialog();
                // Reset after ShowDialog returns so that the next click can open a browser again.
                m_bFolderBrowserOpen = false;
            }
            // A null or blank path leaves the box's current text untouched.
            if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
                m_txtDirectorydriverReports.Text = m_FolderBrowser.DirectoryPath;
        }

        /// <summary>
        /// Same as the driver folder button, but it fills the vehicle report folder box.
        /// </summary>
        private void m_cmdDirectoryVehicleReports_Click(object sender, EventArgs e)
        {
            // Shares m_FolderBrowser and m_bFolderBrowserOpen with the driver button, so a browser
            // open from either button blocks both.
            if (m_FolderBrowser == null)
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser();
            if (m_bFolderBrowserOpen == false)
            {
                m_bFolderBrowserOpen = true;
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser();
                m_FolderBrowser.ShowDialog();
                m_bFolderBrowserOpen = false;
            }
            // The vehicle box is overwritten only with a non-blank path; the path is checked for
            // existence later, in SaveParametersTab2.
            if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
                m_txtDirectoryVehicleReports.Text = m_FolderBrowser.DirectoryPath;
        }
    }
}
