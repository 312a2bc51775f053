/*
 * Handles the scan, apply-to-chart and cancel buttons of a tachograph chart scanning form, along
 * with the six picture-box thumbnails that select charts or switch them on and off. A scan starts
 * only while a process named Optiscan is running. The ActiveX chart control then scans in mode 3
 * or mode 2, chosen from a global flag and a registry value. Each chart N has a tab-index field
 * (iFirstChart to iSixthChart), where a value of 7 means the chart is unavailable, and an
 * iShowChartN code that is N when enabled, N+6 when disabled and 0 after a reset. When
 * m_cScanDirection is 'Y' the thumbnails are mirrored, so picture box 1 stands for chart 6 and
 * picture box 6 for chart 1. After a toggle the form rebuilds its tabs with CreateChartTabs,
 * selects the previously current chart again through ShowCurrentSelectedChart, and passes the
 * toggled chart's code to CopyParticularChartData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using AxSVCHARTCONTROLLib;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Threading;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIScanTachographChart : Form
    {
        #region EVENTS
        /// <summary>
        /// Decides whether scanning may start by whether an Optiscan process exists, and stores
        /// that answer in cmdScan.Enabled itself. The button is disabled when no such process is
        /// found. The later test of the same property then chooses between starting a scan and
        /// showing the CheckOptiscan message. Within this file, only the No branch of
        /// cmdCancel_Click enables the button again.
        /// </summary>
        private void cmdScan_Click(object sender, System.EventArgs e)
        {
            // The try covers only the process check and the button change. The dialogs and the
            // scan call further down run outside it.
            try
            {
                // Blocks the UI thread for two seconds before the process check, so the form
                // neither repaints nor responds during that time.
                System.Threading.Thread.Sleep(2000);
                Logger.GetInstance().Log("Start read Process by name ", "cmdScan_Click", "UIScanTachographChart");
                // GetProcessesByName matches the bare process name, without path or extension, so
                // any running process called Optiscan counts, however many there are.
                Process[] runningProcess = Process.GetProcessesByName("Optiscan");
                if (runningProcess.Length >= 1)
                {
                    // When Optiscan is running, cmdScan is left exactly as it was, so the enabled
                    // test below lets the scan go ahead.
                    Logger.GetInstance().Log("Optiscan still running", "cmdScan_Click", "UIScanTachographChart");
                }
                else
                {
                    Logger.GetInstance().Log("Trying to disabled the Scan Button", "cmdScan_Click", "UIScanTachographChart");
                    cmdScan.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // If anything above throws, cmdScan keeps its earlier state and the enabled test
                // below uses that state.
                Logger.GetInstance().Log("Failed to disabled the Scan Button", "cmdScan_Click", "UIScanTachographChart");
            }
            //Check If cmdScan is Enabled Then Start Scanning
            if (cmdScan.Enabled == true)
            {
                // An enabled cmdSave marks results that are not yet saved. Answering Yes saves
                // them and ends this click without scanning, so the user has to click again to
                // scan. Answering No starts a new scan without saving.
                if (cmdSave.Enabled == true)
                {
                    if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        SaveScannerCharts();
                    else
                    {
                        // myWindow is hidden before the control is told to start scanning.
                        myWindow.Hide();
                        // With ScannerFlagP set, the LocalMachine value UseBitmap chooses the
                        // mode. After trimming, exactly "Y" (case-sensitive) gives StartScan(3),
                        // and any other text gives StartScan(2). Without the flag the mode is
                        // always 3.
                        if (Globals.GetInstance().ScannerFlagP)
                        {
                            // Trim removes surrounding whitespace, so a stored " Y " still counts
                            // as "Y". A lower-case "y" does not.
                            string sValueGPB = RegistryHandler.ReadValueLM("UseBitmap", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
                            if (sValueGPB.Equals("Y"))
                            {
                                ///Standard Scan with GPB file generated
                                axSVChartControl.StartScan(3);
                            }
                            else
                            {
                                ///Standard Scan with Bmp and Span file generated
                                axSVChartControl.StartScan(2);
                            }
                        }
                        else
                        {
                            ///Standard Scan with GPB file generated
                            axSVChartControl.StartScan(3);
                        }
                    }
                }
                else
                {
                    // No unsaved results exist, so the scan starts at once. The mode choice
                    // repeats the one in the No branch above.
                    myWindow.Hide();
                    if (Globals.GetInstance().ScannerFlagP)
                    {
                        // Same registry lookup as above. Both places must be changed together if
                        // the mode rule changes.
                        string sValueGPB = RegistryHandler.ReadValueLM("UseBitmap", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
                        if (sValueGPB.Equals("Y"))
                        {
                            ///Standard Scan with GPB file generated
                            axSVChartControl.StartScan(3);
                        }
                        else
                        {
                            ///Standard Scan with Bmp and Span file generated
                            axSVChartControl.StartScan(2);
                        }
                    }
                    else
                    {
                        ///Standard Scan with GPB file generated
                        axSVChartControl.StartScan(3);
                    }
                }
            }
            else
            {
                //Disabled "Apply To Chart Button to avoid confusion
                cmdApplyToChart.Enabled = false;
                // Reached only when no Optiscan process was found, after cmdApplyToChart has been
                // disabled. cmdScan is now disabled too, so further clicks on it cannot fire until
                // it is enabled again.
                MessageBox.Show(ResourceHandler.GetValue("UIScanTachographChart.CheckOptiscan", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Applies the current edits to the chart at iCurrentIndex (zero-based) through the chart
        /// control. Depending on the operator's ScanApplyToChartShowDialog setting, it first asks
        /// for confirmation in an ApplyToChart dialog. The settings are read again on every click,
        /// so a changed setting takes effect on the next click.
        /// </summary>
        private void cmdApplyToChart_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataSet dsSetting = new DataSet();
                // The settings are looked up by the global operator code, so each operator can
                // have a different dialog setting.
                string sOperCode = Globals.OperCode;
                //--Setting Functionality Start 
                int iRet = 0;
                BOSettings objBoSetting1 = null;
                bool bApplyToChartShowDialog;
                Hashtable hashTableSettings = new Hashtable();
                // A new ApplyToChart dialog is created on each click and replaces the previous
                // instance held in m_applyToChart.
                m_applyToChart = new ApplyToChart();
                hashTableSettings.Clear();
                objBoSetting1 = new BOSettings();
                // GetTachographSetting fills dsSetting by reference and returns 0 on success. Any
                // other value is passed to ErrorHandler as an error code.
                iRet = objBoSetting1.GetTachographSetting(sOperCode, ref dsSetting);
                if (iRet == 0)
                {
                    int iRowCount;
                    iRowCount = 0;
                    // Each row of KT_PARAM_SETTINGS becomes one name/value pair. Hashtable.Add
                    // throws on a repeated KF_PARAM_NAME, which jumps to the catch block and shows
                    // the FailsToLoadPage message; nothing is applied.
                    for (iRowCount = 0; iRowCount < dsSetting.Tables["KT_PARAM_SETTINGS"].Rows.Count; iRowCount++)
                    {
                        hashTableSettings.Add(dsSetting.Tables["KT_PARAM_SETTINGS"].Rows[iRowCount]["KF_PARAM_NAME"], dsSetting.Tables["KT_PARAM_SETTINGS"].Rows[iRowCount]["KF_PARAM_VALUE"]);
                    }
                    // A missing key yields null from the Hashtable, and Convert.ToBoolean(null)
                    // returns false, so the chart is applied without the dialog. A string value
                    // must read True or False in any case. Any other text throws a
                    // FormatException, and a DBNull value throws an InvalidCastException; both end
                    // in the catch block.
                    bApplyToChartShowDialog = Convert.ToBoolean(hashTableSettings["ScanApplyToChartShowDialog"]);
                    if (bApplyToChartShowDialog == true)
                    {

                        // The dialog shows a one-based number, so iCurrentIndex 2 is shown as
                        // chart 3.
                        m_applyToChart.SetChartNo(iCurrentIndex + 1);
                        m_applyToChart.ShowDialog();
                        // The result is read from the dialog's m_iReturn field after ShowDialog
                        // returns. Only 0 applies the chart; any other value leaves the chart
                        // unchanged.
                        int iDialogReturn = m_applyToChart.m_iReturn;
                        if (iDialogReturn == 0)
                            axSVChartControl.ApplyToChart(iCurrentIndex);

                    }
                    else
                    {
                        // With the dialog setting off, the chart is applied at once, with no
                        // confirmation.
                        axSVChartControl.ApplyToChart(iCurrentIndex);
                    }
                }
                else if (iRet != 0)
                {
                    // On a settings error the failure is logged, and the ErrorHandler message for
                    // iRet is shown. The chart control is not called.
                    Logger.GetInstance().Log("Error :+Problem with Loading Default values in ComboBoxes", "LoadParameters", "UITCOSetting.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(iRet, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;

                }
            }
            catch (Exception ex)
            {
                // Any exception while loading, converting, showing the dialog or applying is
                // logged with its message and reported with the generic FailsToLoadPage text.
                Logger.GetInstance().Log("Error :" + ex.Message, "LoadParameters", "UITCOSetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("TCOSetting.FailsToLoadPage", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }

        /// <summary>
        /// Resets the chart selection. If results are unsaved (cmdSave enabled), the user can
        /// choose to save instead. On No, the control discards its scanned charts, all six codes go
        /// back to 0, the tabs are rebuilt, scan and apply are enabled, and save is disabled. With
        /// nothing unsaved, only the codes, tabs and control view are reset; cmdScan and
        /// cmdApplyToChart keep their current state.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            if (cmdSave.Enabled == true)
            {
                // Yes saves and returns without resetting anything, so the charts and toggles stay
                // as they were.
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    SaveScannerCharts();
                else
                {
                    // The scanned charts are cancelled in the control before the codes are cleared
                    // and the tabs rebuilt.
                    axSVChartControl.CancelScanCharts();
                    // A code of 0 is neither N (enabled) nor N+6 (disabled), so every toggle state
                    // is cleared before CreateChartTabs runs.
                    iShowChart1 = 0;
                    iShowChart2 = 0;
                    iShowChart3 = 0;
                    iShowChart4 = 0;
                    iShowChart5 = 0;
                    iShowChart6 = 0;
                    CreateChartTabs();
                    // Enabling cmdScan again lets the next scan and the thumbnail toggles work;
                    // both test this button.
                    cmdScan.Enabled = true;
                    cmdApplyToChart.Enabled = true;
                    // NewChart, Show, CopyChartsData and Focus are called on the control in the
                    // same order in both branches, after the tabs are rebuilt.
                    axSVChartControl.NewChart();
                    axSVChartControl.Show();
                    axSVChartControl.CopyChartsData();
                    axSVChartControl.Focus();
                    // cmdSave is disabled last, so the next scan or cancel no longer offers to
                    // save.
                    cmdSave.Enabled = false;
                }
            }
            else
            {
                // Without unsaved results there is nothing to cancel in the control, and the
                // buttons are left untouched.
                iShowChart1 = 0;
                iShowChart2 = 0;
                iShowChart3 = 0;
                iShowChart4 = 0;
                iShowChart5 = 0;
                iShowChart6 = 0;
                CreateChartTabs();
                axSVChartControl.NewChart();
                axSVChartControl.Show();
                axSVChartControl.CopyChartsData();
                axSVChartControl.Focus();
            }
        }
        #endregion
        #region METHODS


        /// <summary>
        /// Selects again the chart at a zero-based index. It highlights the thumbnail that shows
        /// that chart and switches tabChart to the tab index stored for chart iIndex+1. With
        /// direction 'Y' the thumbnail call is mirrored: index 0 uses Image6Select and index 5 uses
        /// Image1Select. An index outside 0 to 5 changes nothing.
        /// </summary>
        private void ShowCurrentSelectedChart(int iIndex)
        {
            // The six tests are separate ifs, but only one can match. For example, iIndex 1 with
            // direction 'Y' calls Image5Select and sets the tab to iSecondChart.
            if (iIndex + 1 == 1)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image6Select();
                else
                    Image1Select();
                // The tab field is always the one for chart iIndex+1, whatever the direction,
                // while the thumbnail call is the mirrored one.
                tabChart.SelectedIndex = iFirstChart;
            }
            if (iIndex + 1 == 2)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image5Select();
                else
                    Image2Select();
                tabChart.SelectedIndex = iSecondChart;
            }
            if (iIndex + 1 == 3)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image4Select();
                else
                    Image3Select();
                tabChart.SelectedIndex = iThirdChart;
            }
            if (iIndex + 1 == 4)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image3Select();
                else
                    Image4Select();
                tabChart.SelectedIndex = iFourthChart;
            }
            if (iIndex + 1 == 5)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image2Select();
                else
                    Image5Select();
                tabChart.SelectedIndex = iFifthChart;
            }
            if (iIndex + 1 == 6)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image1Select();
                else
                    Image6Select();
                tabChart.SelectedIndex = iSixthChart;
            }
        }

        /// <summary>
        /// Toggles the chart shown by picture box 1 between enabled and disabled; this is chart 1,
        /// or chart 6 when the direction is 'Y'. It does nothing while cmdScan is disabled, so
        /// charts cannot be toggled after Optiscan was found missing. The chart that is currently
        /// selected is never disabled. It is called on a right-click of picture box 1.
        /// </summary>
        public void Ctrl1_Click()
        {
            if (cmdScan.Enabled == true)
            {
                // iOldIndex keeps the current index from before the toggle. That value is selected
                // again and passed to the control below.
                int iOldIndex = iCurrentIndex;

                if (m_cScanDirection.Equals('Y'))
                {
                    // A field value below 7 means the chart is available, and 7 means it is
                    // disabled.
                    if (iSixthChart < 7) // Check for the Charts Availability
                    {
                        // Index 5 is chart 6. When chart 6 is the current chart, the disable is
                        // refused and nothing changes.
                        if (iCurrentIndex == 5) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                            // Disabling sets the tab field to 7 and the code to 6 + 6 = 12.
                            iSixthChart = 7;
                            iShowChart6 = 12; // iShowChart6 shows which chart has been disabled
                        }

                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        // Enabling changes only the image and the code, which goes back to 6.
                        // iSixthChart stays at 7 in this method.
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                        iShowChart6 = 6; // iShowChart6 shows which chart has been enabled
                    }
                }
                else
                {
                    // The same availability rule applied to chart 1 in the unmirrored layout.
                    if (iFirstChart < 7) // Check for the Charts Availability
                    {
                        // Index 0 is chart 1, so the current chart stays enabled.
                        if (iCurrentIndex == 0) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");
                            iFirstChart = 7;
                            // Chart 1's disabled code is 1 + 6 = 7, the same number used as the
                            // unavailable marker.
                            iShowChart1 = 7; // iShowChart1 shows which chart has been disabled
                        }

                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                        iShowChart1 = 1; // iShowChart1 shows which chart has been enabled
                    }
                }

                // Create Chart Tabs and select the currently selected Chart after disabling thw desired Chart
                if (m_cScanDirection.Equals('Y'))
                {
                    // When the previous index is 5, the tabs are not rebuilt and the control is
                    // not told anything, whichever branch ran above.
                    if (!(iOldIndex == 5))///Chart 6 cannot be disabled
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        // The control receives the chart count, the toggled chart's code (12 after
                        // disabling chart 6, 6 after enabling it) and the previous current index.
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart6, iOldIndex);
                    }
                }
                else
                {
                    // When the previous index is 0, nothing is rebuilt or passed to the control.
                    if (iOldIndex != 0)///Chart 1 cannot be disabled
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        // For example, disabling chart 1 while chart 3 is current sends code 7
                        // with index 2.
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart1, iOldIndex);
                    }
                }
            }
        }

        /// <summary>
        /// A left click highlights picture box 1 and switches to the tab of the chart it stands
        /// for: iSixthChart with direction 'Y', otherwise iFirstChart. A right click toggles that
        /// chart through Ctrl1_Click. Other buttons are ignored.
        /// </summary>
        private void img1Right_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    Image1Select();
                    // The tab is set even when the chart is disabled. Image1Select then changes
                    // nothing, and the field value 7 is what gets assigned.
                    if (m_cScanDirection.Equals('Y'))
                        tabChart.SelectedIndex = iSixthChart;
                    else
                        tabChart.SelectedIndex = iFirstChart;
                    break;
                case MouseButtons.Right:
                    Ctrl1_Click();
                    break;
            }
        }

        /// <summary>
        /// Redraws all six thumbnails with picture box 1 highlighted, but only when the chart it
        /// stands for is available; otherwise no image changes. Every other box shows its chart's
        /// enable or disable image, depending on whether that chart's field is below 7. Each image
        /// is a new Bitmap loaded from GetIconLocation() plus the file name, so a missing file
        /// throws, and this method does not catch it.
        /// </summary>
        private void Image1Select()
        {
            if (m_cScanDirection.Equals('Y'))
            {
                // In the mirrored layout box 1 is chart 6, so the highlight depends on
                // iSixthChart.
                if (iSixthChart < 7)
                {
                    pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_select.bmp");
                    // Mirrored order: box 5 shows chart 2, box 4 chart 3, box 3 chart 4, box 2
                    // chart 5 and box 6 chart 1.
                    if (iSecondChart < 7)
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");
                    else
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");

                    if (iThirdChart < 7)
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                    else
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");

                    if (iFourthChart < 7)
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                    else
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");

                    if (iFifthChart < 7)
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img5_enable.bmp");
                    else
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img5_disable.bmp");

                    if (iFirstChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");
                }
            }
            else
            {
                // Unmirrored order: box N shows chart N, and box 1 is highlighted only if chart 1
                // is available.
                if (iFirstChart < 7)
                {
                    pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_select.bmp");
                    if (iSecondChart < 7)
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");
                    else
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");
                    if (iThirdChart < 7)
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                    else
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");
                    if (iFourthChart < 7)
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                    else
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");
                    if (iFifthChart < 7)
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_enable.bmp");
                    else
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_disable.bmp");
                    if (iSixthChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
        }

        /// <summary>
        /// The same toggle as Ctrl1_Click for picture box 2, which stands for chart 2, or chart 5
        /// with direction 'Y'. Chart 5 uses code 11 when disabled and 5 when enabled. Chart 2 uses
        /// 8 when disabled and 2 when enabled.
        /// </summary>
        public void Ctrl2_Click()
        {
            if (cmdScan.Enabled == true)
            {
                int iOldIndex = iCurrentIndex;

                if (m_cScanDirection.Equals('Y'))
                {
                    // In the mirrored layout box 2 is chart 5, so iFifthChart decides whether this
                    // click disables or enables.
                    if (iFifthChart < 7) // Check for the Charts Availability
                    {
                        // Index 4 is chart 5. When it is the current chart it stays enabled.
                        if (iCurrentIndex == 4) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img5_disable.bmp");
                            iFifthChart = 7;
                            // Disabling chart 5 gives code 5 + 6 = 11.
                            iShowChart5 = 11; // iShowChart5 shows which chart has been disabled
                        }

                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img5_enable.bmp");
                        // Only the image and the code change here; iFifthChart is left at 7.
                        iShowChart5 = 5; // iShowChart5 shows which chart has been enabled
                    }
                }
                else
                {
                    if (iSecondChart < 7) // Check for the Charts Availability
                    {
                        // Index 1 is chart 2. When it is the current chart it stays enabled.
                        if (iCurrentIndex == 1) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");
                            iSecondChart = 7;
                            // Disabling chart 2 gives code 2 + 6 = 8.
                            iShowChart2 = 8; // iShowChart2 shows which chart has been disabled
                        }
                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");
                        iShowChart2 = 2; // iShowChart2 shows which chart has been enabled
                    }
                }
                //Create Chart Tabs and select the currently selected Chart after disabling thw desired Chart
                if (m_cScanDirection.Equals('Y'))
                {
                    // When the previous index is 4, the tabs are not rebuilt and the control is
                    // not told anything.
                    if (!(iOldIndex == 4))//Chart 5 cannot be disabled if second image is selected
                    {

                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        // For example, disabling chart 5 while chart 1 is current sends code 11
                        // with index 0.
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart5, iOldIndex);
                    }
                }
                else
                {
                    // When the previous index is 1, nothing is rebuilt or passed to the control.
                    if (!(iOldIndex == 1))//Chart 2 cannot be disabled if second image is selected
                    {

                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart2, iOldIndex);
                    }
                }
            }
        }

        /// <summary>
        /// A left click highlights box 2 and selects the tab in iFifthChart ('Y') or iSecondChart.
        /// A right click toggles through Ctrl2_Click. Other buttons are ignored.
        /// </summary>
        private void img2Right_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    Image2Select();
                    if (m_cScanDirection.Equals('Y'))
                        tabChart.SelectedIndex = iFifthChart;
                    else
                        tabChart.SelectedIndex = iSecondChart;
                    break;
                case MouseButtons.Right:
                    Ctrl2_Click();
                    break;
            }
        }

        /// <summary>
        /// Same redraw as Image1Select, with picture box 2 highlighted. It changes nothing unless
        /// chart 5 (direction 'Y') or chart 2 is available.
        /// </summary>
        private void Image2Select()
        {
            if (m_cScanDirection.Equals('Y'))
            {
                if (iFifthChart < 7)
                {
                    // Mirrored order again: box 5 shows chart 2, box 4 chart 3, box 3 chart 4, box
                    // 6 chart 1 and box 1 chart 6.
                    pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img5_select.bmp");
                    if (iSecondChart < 7)
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");
                    else
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");
                    if (iThirdChart < 7)
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                    else
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");
                    if (iFourthChart < 7)
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                    else
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");
                    if (iFirstChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");
                    if (iSixthChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
            else
            {
                if (iSecondChart < 7)
                {
                    // Unmirrored order: every other box N shows chart N.
                    pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_select.bmp");
                    if (iFirstChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");
                    if (iThirdChart < 7)
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                    else
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");
                    if (iFourthChart < 7)
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                    else
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");
                    if (iFifthChart < 7)
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_enable.bmp");
                    else
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_disable.bmp");
                    if (iSixthChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
        }

        /// <summary>
        /// The same toggle for picture box 3, which stands for chart 3, or chart 4 with direction
        /// 'Y'. Chart 4 uses code 10 when disabled and 4 when enabled. Chart 3 uses 9 when disabled
        /// and 3 when enabled.
        /// </summary>
        public void Ctrl3_Click()
        {
            if (cmdScan.Enabled == true)
            {
                int iOldIndex = iCurrentIndex;

                if (m_cScanDirection.Equals('Y'))
                {
                    if (iFourthChart < 7) // Check for the Charts Availability
                    {
                        // Index 3 is chart 4. When it is the current chart it stays enabled.
                        if (iCurrentIndex == 3) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");
                            iFourthChart = 7;
                            // Disabling chart 4 gives code 4 + 6 = 10.
                            iShowChart4 = 10; // iShowChart4 shows which chart has been disabled
                        }

                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                        iShowChart4 = 4; // iShowChart4 shows which chart has been enabled
                    }
                }
                else
                {
                    if (iThirdChart < 7) // Check for the Charts Availability
                    {
                        // Index 2 is chart 3. When it is the current chart it stays enabled.
                        if (iCurrentIndex == 2) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");
                            iThirdChart = 7;
                            // Disabling chart 3 gives code 3 + 6 = 9.
                            iShowChart3 = 9; // iShowChart3 shows which chart has been disabled
                        }

                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                        iShowChart3 = 3; // iShowChart3 shows which chart has been enabled
                    }
                }
                // Create Chart Tabs and select the currently selected Chart after disabling thw desired Chart
                if (m_cScanDirection.Equals('Y'))
                {
                    // When the previous index is 3, the tabs are not rebuilt and the control is
                    // not told anything.
                    if (!(iOldIndex == 3))//Chart 4 cannot be disabled if third image is selected
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart4, iOldIndex);
                    }
                }
                else
                {
                    // When the previous index is 2, nothing is rebuilt or passed to the control.
                    if (iOldIndex != 2)//Chart 3 cannot be disabled if third image is selected
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart3, iOldIndex);
                    }
                }
            }
        }

        /// <summary>
        /// A left click highlights box 3 and selects the tab in iFourthChart ('Y') or iThirdChart.
        /// A right click toggles through Ctrl3_Click. Other buttons are ignored.
        /// </summary>
        private void img3Right_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    Image3Select();
                    if (m_cScanDirection.Equals('Y'))
                        tabChart.SelectedIndex = iFourthChart;
                    else
                        tabChart.SelectedIndex = iThirdChart;
                    break;
                case MouseButtons.Right:
                    Ctrl3_Click();
                    break;
            }
        }

        /// <summary>
        /// Same redraw as Image1Select, with picture box 3 highlighted. It changes nothing unless
        /// chart 4 (direction 'Y') or chart 3 is available.
        /// </summary>
        private void Image3Select()
        {
            if (m_cScanDirection.Equals('Y'))
            {
                if (iFourthChart < 7)
                {
                    // Mirrored order: box 5 shows chart 2, box 4 chart 3, box 6 chart 1, box 2
                    // chart 5 and box 1 chart 6.
                    pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_select.bmp");
                    if (iSecondChart < 7)
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");
                    else
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");
                    if (iThirdChart < 7)
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                    else
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");
                    if (iFirstChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");
                    if (iFifthChart < 7)
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img5_enable.bmp");
                    else
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img5_disable.bmp");
                    if (iSixthChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
            else
            {
                if (iThirdChart < 7)
                {
                    // Unmirrored order: every other box N shows chart N.
                    pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_select.bmp");
                    if (iSecondChart < 7)
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");
                    else
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");
                    if (iFirstChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");
                    if (iFourthChart < 7)
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                    else
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");
                    if (iFifthChart < 7)
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_enable.bmp");
                    else
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_disable.bmp");
                    if (iSixthChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
        }

        /// <summary>
        /// The same toggle for picture box 4, which stands for chart 4 when the direction is 'N'
        /// and chart 3 otherwise. Unlike the other handlers, the toggle branch tests for 'N', while
        /// the rebuild branch below tests for 'Y'. For these two values the branches agree: 'N'
        /// toggles chart 4 and protects index 3, and 'Y' toggles chart 3 and protects index 2.
        /// </summary>
        public void Ctrl4_Click()
        {
            if (cmdScan.Enabled == true)
            {
                int iOldIndex = iCurrentIndex;

                if (m_cScanDirection.Equals('N'))
                {
                    if (iFourthChart < 7) // Check for the Charts Availability
                    {
                        // Index 3 is chart 4. When it is the current chart it stays enabled.
                        if (iCurrentIndex == 3) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");
                            iFourthChart = 7;
                            // Disabling chart 4 gives code 10, and enabling it gives 4.
                            iShowChart4 = 10; // iShowChart4 shows which chart has been disabled
                        }

                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                        iShowChart4 = 4; // iShowChart4 shows which chart has been enabled
                    }
                }
                else
                {
                    if (iThirdChart < 7) // Check for the Charts Availability
                    {
                        // Index 2 is chart 3. When it is the current chart it stays enabled.
                        if (iCurrentIndex == 2) // Allow Atleast 1 Chart to be present
                        {
                        }
                        else
                        {
                            // In the mirrored layout box 4 shows chart 3, so chart 3's images and
                            // codes are used: 9 when disabled, 3 when enabled.
                            pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");
                            iThirdChart = 7;
                            iShowChart3 = 9; // iShowChart3 shows which chart has been disabled
                        }

                    }
                    else // If Chart is already disabled Enable the chart
                    {
                        pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                        iShowChart3 = 3; // iShowChart3 shows which chart has been enabled
                    }
                }
                // Create Chart Tabs and select the currently selected Chart after disabling thw desired Chart
                if (m_cScanDirection.Equals('Y'))
                {
                    // When the previous index is 2, the tabs are not rebuilt and the control is
                    // not told anything.
                    if (!(iOldIndex == 2))//Chart 3 cannot be disabled if fourth image is selected
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        // For example, disabling chart 3 in direction 'Y' while chart 6 is current
                        // sends code 9 with index 5.
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart3, iOldIndex);
                    }
                }
                else
                {
                    // When the previous index is 3, nothing is rebuilt or passed to the control.
                    if (iOldIndex != 3)//Chart 4 cannot be disabled if fourth image is selected
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iOldIndex);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, (short)iShowChart4, iOldIndex);
                    }
                }
            }

        }

        /// <summary>
        /// A left click calls Image4Select and selects the tab in iThirdChart when the direction is
        /// 'Y', otherwise iFourthChart. A right click toggles through Ctrl4_Click. Other buttons
        /// are ignored.
        /// </summary>
        private void img4Right_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    Image4Select();
                    if (m_cScanDirection.Equals('Y'))
                        tabChart.SelectedIndex = iThirdChart;
                    else
                        tabChart.SelectedIndex = iFourthChart;
                    break;
                case MouseButtons.Right:
                    Ctrl4_Click();
                    break;
            }
        }
        #endregion
    }
}
