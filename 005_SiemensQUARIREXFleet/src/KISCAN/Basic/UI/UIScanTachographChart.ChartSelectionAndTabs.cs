/*
 * Drives the tachograph chart scan form's close callbacks and its six chart thumbnails, which
 * select, hide and restore chart tabs. iFirstChart to iSixthChart hold each chart's tab position,
 * with 7 meaning the chart is hidden, and iShowChart1 to iShowChart6 hold N for a shown chart or
 * N+6 for a hidden one. m_cScanDirection 'Y' mirrors the thumbnails: pictureBox6 shows chart 1 and
 * pictureBox1 shows chart 6; with 'N', pictureBoxN shows chart N. A left click highlights a
 * thumbnail and sets tabChart.SelectedIndex, which raises tabChart_SelectedIndexChanged; that
 * handler updates iCurrentIndex and tells axSVChartControl. A right click toggles a chart's
 * visibility, then rebuilds the tabs and copies chart data.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.IO;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIScanTachographChart.
	/// </summary>
	public partial class UIScanTachographChart : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns cmdSave when the user chooses to save, so the caller can act on that button;
        /// every other path returns null after closing the chart control's database instance and
        /// the logger.
        /// </summary>
        public object ReceiveCallback(object objRetVal)
        {
            //Display message box alone when the flag is set [dirty]
            if (m_bDirty == true)
            {
                m_TLogger1.Log(" Inside IF");
                if (cmdSave.Enabled)
                {
                    // A Yes answer returns at once, so none of the steps below run: no scan kill,
                    // no INI check, no CloseDBInstance and no logger close.
                    if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture)
                         , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture)
                         , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        return cmdSave;
                    }

                    m_TLogger1.Log(" Inside IF Scan is enabled and not saving the charts");
                    // Reached on No: the scan is stopped and the charts are left unsaved.
                    axSVChartControl.KillOptiScan();
                   
                }
                else
                {
                    m_TLogger1.Log(" Inside else if Scan is disabled ");
                    axSVChartControl.KillOptiScan();
                }

                // The window is hidden during the INI check and shown again afterwards, so
                // CheckForIniFileChanges runs with myWindow off screen.
                myWindow.Hide();
                m_TLogger1.Log(" Before Ini file changes checked in If");
                // m_bCheckIniForChange skips the check once: when it is false, this call only sets
                // it back to true, so the next call checks again.
                if (m_bCheckIniForChange)
                    CheckForIniFileChanges();
                else
                    m_bCheckIniForChange = true;
                m_TLogger1.Log(" After Ini file changes checked in If");
                myWindow.Show();
            }

            else
            {
                m_TLogger1.Log(" Inside ElseF");
                // A call on a clean form marks it dirty, so the next call takes the prompt branch
                // above. The INI check here has the same skip-once rule but does not hide the
                // window.
                m_bDirty = true;
                m_TLogger1.Log("Before Ini file changes checked in else");
                if (m_bCheckIniForChange)
                    CheckForIniFileChanges();
                else
                    m_bCheckIniForChange = true;
                m_TLogger1.Log(" After Ini file changes checked in If");
            }
            // Runs on every path except the Yes answer above.
            axSVChartControl.CloseDBInstance();
            m_TLogger1.Close();
            return null;
            
        }

        /// <summary>
        /// Returns the stored m_bResult unchanged; objRetVal is ignored.
        /// </summary>
        public object ResultedCallback(object objRetVal)
        {
            return m_bResult;
        }
        /// <summary>
        /// Highlights the fourth thumbnail and redraws the other five as enabled or disabled. A
        /// chart counts as enabled when its tab position is below 7.
        /// </summary>
        private void Image4Select()
        {
            // With 'Y', pictureBox4 shows chart 3, so chart 3's state is tested and the other
            // boxes follow the mirrored order (chart 2 in pictureBox5, chart 1 in pictureBox6, and
            // so on).
            if (m_cScanDirection.Equals('Y'))
            {
                // If the chart behind this box is hidden (7), nothing is redrawn and the previous
                // highlight stays.
                if (iThirdChart < 7)
                {
                    pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img3_select.bmp");
                    if (iSecondChart < 7)
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");

                    else
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");

                    if (iFirstChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");

                    if (iFourthChart < 7)
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_enable.bmp");
                    else
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img4_disable.bmp");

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
                // With 'N', pictureBox4 shows chart 4 and each other box N shows chart N.
                if (iFourthChart < 7)
                {
                    pictureBox4.Image = new Bitmap(myWindow.GetIconLocation() + "img4_select.bmp");
                    if (iSecondChart < 7)
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");

                    else
                        pictureBox2.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");

                    if (iThirdChart < 7)
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_enable.bmp");
                    else
                        pictureBox3.Image = new Bitmap(myWindow.GetIconLocation() + "img3_disable.bmp");

                    if (iFirstChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");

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
        /// Click event of fifth chart
        /// </summary>
        public void Ctrl5_Click()
        {
            ///To ensure that the add/remove will work only when the scan is not going on
            if (cmdScan.Enabled)
            {
                // The current chart index is saved before any toggling. The tab rebuild below
                // reselects it through ShowCurrentSelectedChart and passes it to
                // CopyParticularChartData.
                int iTemp = iCurrentIndex;
                // With 'N', this thumbnail controls chart 5 (chart index 4). With 'Y', it controls
                // chart 2 (index 1).
                if (m_cScanDirection.Equals('N'))
                {
                    if (iFifthChart < 7)
                    {
                        // The chart on screen cannot be hidden. If chart 5 is current, the click
                        // does nothing here, and the iTemp check below also skips the rebuild.
                        if (iCurrentIndex != 4)
                        {
                            pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_disable.bmp");
                            iFifthChart = 7;
                            // Hiding sets the tab position to the 7 sentinel and the show code to
                            // 11, which is 5 + 6. The shown code is 5.
                            iShowChart5 = 11;
                        }
                    }
                    else
                    {
                        // Re-showing changes only the icon and iShowChart5; iFifthChart is not
                        // touched in this method.
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_enable.bmp");
                        iShowChart5 = 5;
                    }
                }
                else
                {
                    // Mirrored case: the same toggle applies to chart 2, with show code 2 when
                    // shown and 8 (2 + 6) when hidden.
                    if (iSecondChart < 7)
                    {
                        if (iCurrentIndex != 1)
                        {
                            pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_disable.bmp");
                            iSecondChart = 7;
                            iShowChart2 = 8;
                        }
                    }
                    else
                    {
                        pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_enable.bmp");
                        iShowChart2 = 2;
                    }
                }
                // The tabs are rebuilt only when the toggled chart is not the current one. The
                // chart control then gets the chart count, the toggled chart's show code and the
                // saved current index.
                if (m_cScanDirection.Equals('Y'))
                {
                    if (iTemp != 1)
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iTemp);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, iShowChart2, iTemp);
                    }
                }
                else
                {
                    if (iTemp != 4)
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iTemp);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, iShowChart5, iTemp);
                    }
                }
            }
        }
		/// <summary>
		/// A left click highlights the thumbnail and switches to the chart's tab; a right click
		/// toggles the chart's visibility. Other buttons are ignored.
		/// </summary>
		private void img5Right_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button)
			{
					//Left Button - Switching the Chart Control
				case System.Windows.Forms.MouseButtons.Left:
					Image5Select();
                    // The tab index comes from the chart this box shows in the current direction:
                    // chart 2 for 'Y', chart 5 for 'N'.
                    if (m_cScanDirection.Equals('Y'))
                        tabChart.SelectedIndex = iSecondChart;
                    else
                        tabChart.SelectedIndex = iFifthChart;
                    break;
				case System.Windows.Forms.MouseButtons.Right:
                    Ctrl5_Click();
                    break;
				default:
					break;
			}
		}

        /// <summary>
        /// Same pattern as Image4Select, for the fifth thumbnail. It shows chart 2 with 'Y' and
        /// chart 5 with 'N', and redraws only when that chart's tab position is below 7.
        /// </summary>
        private void Image5Select()
        {
            if (m_cScanDirection.Equals('Y'))
            {
                if (iSecondChart < 7)
                {
                    pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img2_select.bmp");
                    if (iFirstChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");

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

                    if (iSixthChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
            else
            {
                // Non-mirrored case: each box N is drawn from chart N's state.
                if (iFifthChart < 7)
                {

                    pictureBox5.Image = new Bitmap(myWindow.GetIconLocation() + "img5_select.bmp");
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

                    if (iFirstChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");

                    if (iSixthChart < 7)
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
        }
        /// <summary>
        /// Click event of sixth chart
        /// </summary>
        public void Ctrl6_Click()
        {
            ///To ensure that the add/remove will work only when the scan is not going on
            if (cmdScan.Enabled)
            {
                // Same toggle flow as Ctrl5_Click, for the sixth thumbnail. That is chart 6 (index
                // 5) with 'N' and chart 1 (index 0) with 'Y'.
                int iTemp = iCurrentIndex;
                if (m_cScanDirection.Equals('N'))
                {
                    if (iSixthChart < 7)
                    {
                        if (iCurrentIndex != 5)
                        {
                            pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                            iSixthChart = 7;
                            // Hidden show codes are 12 for chart 6 and 7 for chart 1 (N + 6).
                            // Shown codes are 6 and 1.
                            iShowChart6 = 12;
                        }
                    }
                    else
                    {
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                        iShowChart6 = 6;
                    }
                }
                else
                {
                    if (iFirstChart < 7)
                    {
                        if (iCurrentIndex != 0)
                        {
                            pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");
                            iFirstChart = 7;
                            iShowChart1 = 7;
                        }
                    }
                    else
                    {
                        pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                        iShowChart1 = 1;
                    }
                }
                if (m_cScanDirection.Equals('Y'))
                {
                    // Skips the tab rebuild when chart 1 is the current chart, matching the guard
                    // above that keeps the displayed chart from being hidden.
                    if (iTemp != 0)
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iTemp);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, iShowChart1, iTemp);
                    }
                }
                else
                {
                    if (iTemp != 5)
                    {
                        CreateChartTabs();
                        ShowCurrentSelectedChart(iTemp);
                        axSVChartControl.CopyParticularChartData(iNoOfCharts, iShowChart6, iTemp);
                    }
                }
            }
        }
		/// <summary>
		/// A left click switches to chart 1's tab with 'Y' or chart 6's tab with 'N'; a right click
		/// toggles that chart.
		/// </summary>
		private void img6Right_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button)
			{
					//Left Button - Switching the Chart Control
				case System.Windows.Forms.MouseButtons.Left:
					Image6Select();
                    if (m_cScanDirection.Equals('Y'))
                        tabChart.SelectedIndex = iFirstChart;
                    else
                        tabChart.SelectedIndex = iSixthChart;
                    break;
				case System.Windows.Forms.MouseButtons.Right:
					Ctrl6_Click();
					break;
				default:
					break;
			}

		}
        /// <summary>
        /// Highlights the sixth thumbnail when its chart is shown: chart 1 with 'Y' and chart 6
        /// with 'N'. The other boxes are redrawn in the matching order.
        /// </summary>
        private void Image6Select()
        {
            if (m_cScanDirection.Equals('Y'))
            {
                if (iFirstChart < 7)
                {
                    pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img1_select.bmp");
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

                    if (iSixthChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img6_disable.bmp");
                }
            }
            else
            {
                if (iSixthChart < 7)
                {
                    pictureBox6.Image = new Bitmap(myWindow.GetIconLocation() + "img6_select.bmp");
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

                    if (iFirstChart < 7)
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_enable.bmp");
                    else
                        pictureBox1.Image = new Bitmap(myWindow.GetIconLocation() + "img1_disable.bmp");

                }
            }
        }
        /// <summary>
        /// Maps the selected tab to a chart index through m_ChartTabIndex, then highlights the
        /// matching thumbnail. iCnt decides whether the change is accepted or undone.
        /// </summary>
        private void tabChart_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Normal case: the previous and new chart indexes are recorded and passed to the chart
            // control, so it can switch from one to the other.
            if (iCnt == 0)
            {
                iPreviousIndex = iCurrentIndex;
                iCurrentIndex = m_ChartTabIndex[tabChart.SelectedIndex];
                iChartSelection = iCurrentIndex;
                axSVChartControl.SetScannerChartTab(iPreviousIndex, iCurrentIndex);
            }
            else if (iCnt == 1)
            {
                // iCnt is raised to 2 before the selection is reset. Setting SelectedIndex raises
                // this handler again, and that nested call takes the final branch.
                iCnt++;
                // The tab is moved back to the one showing iCurrentIndex, which undoes the user's
                // tab change.
                tabChart.SelectedIndex = GetTabPosition(iCurrentIndex);
                iCurrentIndex = iChartSelection;
                iChartSelection = m_ChartTabIndex[tabChart.SelectedIndex];
            }
            else
            {
                // Reached from the nested call: it records the chart now shown and returns iCnt to
                // 0, so later changes are handled normally again.
                iChartSelection = m_ChartTabIndex[tabChart.SelectedIndex];
                iCnt = 0;
            }
            // Chart index k maps to Image(k+1)Select with 'N' and Image(6-k)Select with 'Y'. For
            // example, with 'Y', index 1 calls Image5Select, which highlights pictureBox5 with
            // chart 2.
            if (iChartSelection == 0)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image6Select();
                else
                    Image1Select();
            }
            if (iChartSelection == 1)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image5Select();
                else
                    Image2Select();
            }
            if (iChartSelection == 2)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image4Select();
                else
                    Image3Select();
            }
            if (iChartSelection == 3)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image3Select();
                else
                    Image4Select();
            }
            if (iChartSelection == 4)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image2Select();
                else
                    Image5Select();
            }
            if (iChartSelection == 5)
            {
                if (m_cScanDirection.Equals('Y'))
                    Image1Select();
                else
                    Image6Select();
            }
        }

        /// <summary>
        /// Returns the tab position that shows the given chart index.
        /// </summary>
        private int GetTabPosition(int chartIndex)
        {
            // Linear search over the visible tabs. For example, with m_ChartTabIndex {0, 2, 3} and
            // chartIndex 3, the result is 2.
            for (int i = 0; i < tabChart.TabCount; i++)
            {
                if (m_ChartTabIndex[i] == chartIndex)
                    return i;
            }
            // When no tab holds the chart, the chart index itself is returned as the tab position.
            return chartIndex;
        }

        /// <summary>
        /// Returns line loc of the file at strOptiTxtPath, counting from 1. A loc of 1 or less
        /// returns the first line.
        /// </summary>
        private string ReadFromOptTxt(int loc)
        {

            tr = new StreamReader(strOptiTxtPath);

            // Skips loc - 1 lines. If the file has fewer than loc lines, ReadLine returns null,
            // and null is stored in label and returned.
            int k = 1;
            while (k < loc)
            {
                tr.ReadLine();
                k++;
            }
            // The line is stored in the label field as well as returned. The reader is kept in the
            // tr field and closed before returning.
            label = tr.ReadLine();
            tr.Close();
            return label;
        }

    }
}
