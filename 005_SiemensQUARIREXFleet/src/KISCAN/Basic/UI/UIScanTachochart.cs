/*
 * Builds the chart tabs and the six position images for a form that scans tachograph charts.
 * CreateChartTabs reads the scan direction from the registry and sets all six images to their
 * disabled state. It then picks the chart positions to show from the settings and the iShowChartN
 * fields, and builds one tab per position. CreateChartTabsForSplitCharts appends more tabs after
 * those and extends m_ChartTabIndex, which both methods share along with iNoOfCharts. The designer
 * setup wires each position image's MouseUp, the buttons, the tab control and the ActiveX chart
 * control to handlers in the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZentaRio;
using System.Resources;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Xml.Schema;



using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	#region class UIScanTachographChart : System.Windows.Forms.Form

	/*==========================================================
	'Type		: Class
	'Description:This class is for Scanning the Tachograph Chart
	===========================================================*/
	public partial class UIScanTachographChart: System.Windows.Forms.Form
	{
		/*----------------------------------------------------
		'Method Name	:CreateChartTabs
		'Description	:Creates all chart tabs based on the user settings.
		'Parameters		:NA
		'--------------------------------------------------*/
        private void CreateChartTabs()
        {
            string strChartTabName = ResourceHandler.GetValue("TCO.IDS_CHARTNAME",Globals.GetInstance().Culture);
            string scndirection = RegistryHandler.ReadValueLM("ScanDirection", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
            // Convert.ToChar on a string needs exactly one character, so an empty or longer
            // registry value throws here; the value is upper-cased so 'y' and 'n' also match.
            m_cScanDirection = Convert.ToChar(scndirection.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
            // 7 lies outside every tab index (0 to 5), so a chart whose field stays 7 got no tab
            // in this pass; the loop below overwrites the field only for charts that are shown.
            iFirstChart = 7;
            iSecondChart = 7;
            iThirdChart = 7;
            iFourthChart = 7;
            iFifthChart = 7;
            iSixthChart = 7;

            // With 'N' chart k goes to pictureBox k; with 'Y' the order is mirrored, so chart k
            // goes to pictureBox 7-k; any other letter leaves the images as they were.
            if(m_cScanDirection.Equals('N'))
            {
                pictureBox1.Image= new Bitmap(myWindow.GetIconLocation() + @"img1_disable.bmp");
                pictureBox2.Image= new Bitmap(myWindow.GetIconLocation() + @"img2_disable.bmp");
                pictureBox3.Image= new Bitmap(myWindow.GetIconLocation() + @"img3_disable.bmp");
                pictureBox4.Image= new Bitmap(myWindow.GetIconLocation() + @"img4_disable.bmp");
                pictureBox5.Image= new Bitmap(myWindow.GetIconLocation() + @"img5_disable.bmp");
                pictureBox6.Image= new Bitmap(myWindow.GetIconLocation() + @"img6_disable.bmp");
            }
            else if(m_cScanDirection.Equals('Y'))
            {
                pictureBox6.Image= new Bitmap(myWindow.GetIconLocation() + @"img1_disable.bmp");
                pictureBox5.Image= new Bitmap(myWindow.GetIconLocation() + @"img2_disable.bmp");
                pictureBox4.Image= new Bitmap(myWindow.GetIconLocation() + @"img3_disable.bmp");
                pictureBox3.Image= new Bitmap(myWindow.GetIconLocation() + @"img4_disable.bmp");
                pictureBox2.Image= new Bitmap(myWindow.GetIconLocation() + @"img5_disable.bmp");
                pictureBox1.Image= new Bitmap(myWindow.GetIconLocation() + @"img6_disable.bmp");
            }

			// Removes tabs from the end down to index 1, so each RemoveAt index is still valid;
			// for example, iNoOfCharts 3 removes index 2, then 1. The first tab is kept and
			// renamed later.
			for (int iCount = iNoOfCharts;iCount > 0;iCount--)
			{
				if(iCount != 1)
				{
					tabChart.TabPages.RemoveAt(iCount-1);
				}
			}
			iNoOfCharts = 0;
			// Slots are filled in chart order, so entry i holds the 0-based position (0 to 5) of
			// the chart shown on tab i.
			m_ChartTabIndex = new int[6];
			string ChartTabText = "";
            TabPage ChartTabNew;
            string ChartTabControlButton;
            //For Curve 1
            if (iShowChart1 <= 1)
            {
                // A position is skipped when iShowChart1 is above 1; otherwise it is shown if its
                // ScanTemplatePosition setting equals "True" (bool.ToString) or if iShowChart1 is
                // exactly 1. The other five blocks follow the same rule with their own number.
                if (Globals.GetInstance().Settings["ScanTemplatePosition1"].Equals(true.ToString()))
                {
                    m_ChartTabIndex[iNoOfCharts++] = 0;
                }
                else if (iShowChart1 == 1)
                {
                    m_ChartTabIndex[iNoOfCharts++] = 0;
                }
            }
            //For Curve 2
            if (iShowChart2 <= 2)
            {
                if (Globals.GetInstance().Settings["ScanTemplatePosition2"].Equals(true.ToString()))
                {
                    m_ChartTabIndex[iNoOfCharts++] = 1;
                }
                else if (iShowChart2 == 2)
                {
                    m_ChartTabIndex[iNoOfCharts++] = 1;
                }
            }
            //For Curve 3
            if (iShowChart3 <= 3)
            {
                if (Globals.GetInstance().Settings["ScanTemplatePosition3"].Equals(true.ToString()))
                {
                    m_ChartTabIndex[iNoOfCharts++] = 2;
                }
                else if (iShowChart3 == 3)
                {
                    m_ChartTabIndex[iNoOfCharts++] = 2;
                }
            }
            if (iShowChart4 <= 4)
            {
                if (Globals.GetInstance().Settings["ScanTemplatePosition4"].Equals(true.ToString()))
                {
                    m_ChartTabIndex[iNoOfCharts++] = 3;
                }
                else if (iShowChart4 == 4)
                {
                    m_ChartTabIndex[iNoOfCharts++] = 3;
                }
            }
            if (iShowChart5 <= 5)
            {
                if (Globals.GetInstance().Settings["ScanTemplatePosition5"].Equals(true.ToString()))
                {
                    m_ChartTabIndex[iNoOfCharts++] = 4;
                }
                else if (iShowChart5 == 5)
                {
                    m_ChartTabIndex[iNoOfCharts++] = 4;
                }
            }
            if (iShowChart6 <= 6)
            {
                if (Globals.GetInstance().Settings["ScanTemplatePosition6"].Equals(true.ToString()))
                {
                    m_ChartTabIndex[iNoOfCharts++] = 5;
                }
                else if (iShowChart6 == 6)
                {
                    m_ChartTabIndex[iNoOfCharts++] = 5;
                }
            }
            // Current and previous selection both start at the position of the chart on the first
            // tab.
            iCurrentIndex = iPreviousIndex = m_ChartTabIndex[0];
            // Widths grow with the tab count; for example, three tabs end at 3 * TabSize.
            tabChart.Size = new Size(TabSize, 25);
			for( int iTagIndex=0; iTagIndex<iNoOfCharts; iTagIndex ++)
			{
				// Tab 0 survived the removal above and is only relabelled; every later chart gets
				// a new TabPage.
				if (iTagIndex != 0)
				{
					tabChart.Size = new Size((iTagIndex+1) * TabSize, 25);
					// Labels are 1-based, so position 2 gives the resource text followed by "3".
					ChartTabText = strChartTabName + (m_ChartTabIndex[iTagIndex]+1).ToString();
					ChartTabNew = new TabPage(ChartTabText);
					tabChart.TabPages.Add(ChartTabNew);
				}
				else
				{
					ChartTabControlButton = strChartTabName + (m_ChartTabIndex[iTagIndex]+1).ToString();
					tabChart.TabPages[iTagIndex].Text = ChartTabControlButton;
				}

				// Enables the image for this chart in the slot that matches the scan direction,
				// and records which tab index holds chart 1 (iFirstChart). The five blocks below
				// do the same for charts 2 to 6.
				if((m_ChartTabIndex[iTagIndex]+1) == 1)
				{
					if(m_cScanDirection.Equals('Y'))
						pictureBox6.Image= new Bitmap(myWindow.GetIconLocation() + @"img1_enable.bmp");
					else
						pictureBox1.Image= new Bitmap(myWindow.GetIconLocation() + @"img1_enable.bmp");
					iFirstChart = iTagIndex;
				}
				
				if((m_ChartTabIndex[iTagIndex]+1) == 2)
				{
					if(m_cScanDirection.Equals('Y'))
						pictureBox5.Image= new Bitmap(myWindow.GetIconLocation() + @"img2_enable.bmp");
					else
						pictureBox2.Image= new Bitmap(myWindow.GetIconLocation() + @"img2_enable.bmp");
					iSecondChart = iTagIndex;
				}

				if((m_ChartTabIndex[iTagIndex]+1) == 3)
				{
					if(m_cScanDirection.Equals('Y'))
						pictureBox4.Image= new Bitmap(myWindow.GetIconLocation() + @"img3_enable.bmp");
					else
						pictureBox3.Image= new Bitmap(myWindow.GetIconLocation() + @"img3_enable.bmp");
					iThirdChart = iTagIndex;
				}

				if((m_ChartTabIndex[iTagIndex]+1) == 4)
				{
					if(m_cScanDirection.Equals('Y'))
						pictureBox3.Image= new Bitmap(myWindow.GetIconLocation() + @"img4_enable.bmp");
					else
						pictureBox4.Image= new Bitmap(myWindow.GetIconLocation() + @"img4_enable.bmp");
					iFourthChart = iTagIndex;
				}

				if((m_ChartTabIndex[iTagIndex]+1) == 5)
				{
					if(m_cScanDirection.Equals('Y'))
						pictureBox2.Image= new Bitmap(myWindow.GetIconLocation() + @"img5_enable.bmp");
					else
						pictureBox5.Image= new Bitmap(myWindow.GetIconLocation() + @"img5_enable.bmp");
					iFifthChart = iTagIndex;
				}

				if((m_ChartTabIndex[iTagIndex]+1) == 6)
				{
					if(m_cScanDirection.Equals('Y'))
						pictureBox1.Image= new Bitmap(myWindow.GetIconLocation() + @"img6_enable.bmp");
					else
						pictureBox6.Image= new Bitmap(myWindow.GetIconLocation() + @"img6_enable.bmp");
					iSixthChart = iTagIndex;
				}
			}

			// Runs after the loop, so the first tab's chart gets the select image in place of the
			// enable image set above.
			if((m_ChartTabIndex[0]+1) == 1) 
			{
				if(m_cScanDirection.Equals('Y'))
					pictureBox6.Image= new Bitmap(myWindow.GetIconLocation() + @"img1_select.bmp");
				else
					pictureBox1.Image= new Bitmap(myWindow.GetIconLocation() + @"img1_select.bmp");
			}

			if((m_ChartTabIndex[0]+1) == 2)
			{
				if(m_cScanDirection.Equals('Y'))
					pictureBox5.Image= new Bitmap(myWindow.GetIconLocation() + @"img2_select.bmp");
				else
					pictureBox2.Image= new Bitmap(myWindow.GetIconLocation() + @"img2_select.bmp");
			}

			if((m_ChartTabIndex[0]+1) == 3)
			{
				if(m_cScanDirection.Equals('Y'))
					pictureBox4.Image= new Bitmap(myWindow.GetIconLocation() + @"img3_select.bmp");
				else
					pictureBox3.Image= new Bitmap(myWindow.GetIconLocation() + @"img3_select.bmp");
			}

			if((m_ChartTabIndex[0]+1) == 4)
			{
				if(m_cScanDirection.Equals('Y'))
					pictureBox3.Image= new Bitmap(myWindow.GetIconLocation() + @"img4_select.bmp");
				else
					pictureBox4.Image= new Bitmap(myWindow.GetIconLocation() + @"img4_select.bmp");
			}

			if((m_ChartTabIndex[0]+1) == 5)
			{
				if(m_cScanDirection.Equals('Y'))
					pictureBox2.Image= new Bitmap(myWindow.GetIconLocation() + @"img5_select.bmp");
				else
					pictureBox5.Image= new Bitmap(myWindow.GetIconLocation() + @"img5_select.bmp");
			}

			if((m_ChartTabIndex[0]+1) == 6)
			{
				if(m_cScanDirection.Equals('Y'))
					pictureBox1.Image= new Bitmap(myWindow.GetIconLocation() + @"img6_select.bmp");
				else
					pictureBox6.Image= new Bitmap(myWindow.GetIconLocation() + @"img6_select.bmp");
			}
		}


		/*----------------------------------------------------
		'Method Name	:CreateChartTabsForSplitCharts
		'Description	:Adds tabs to the tab control for newly added
					     split charts based on the existing tabs.
		'Parameters		:strExtraTabs
		'--------------------------------------------------*/
        private void CreateChartTabsForSplitCharts(string strExtraTabs)
        {
            string strChartTabName = ResourceHandler.GetValue("TCO.IDS_CHARTNAME",Globals.GetInstance().Culture);
            // The last shown position plus 2 is the 1-based number after the last chart; for
            // example, a last position of 3 (chart 4) makes the first new label 5. This needs at
            // least one existing chart, or index -1 throws.
            int iNextTabIndex = m_ChartTabIndex[iNoOfCharts - 1] + 2;
            // Kept in a field; both loops below use it to tell old tabs from new ones.
            iPrevCountOfCharts = iNoOfCharts;

            // Convert.ToInt32 throws on text that is not a whole number.
            int ExtraTabs = Convert.ToInt32(strExtraTabs);
            int[] tempTabNumberHolder = new int[iNoOfCharts + ExtraTabs];

            // Copies the existing positions into the front of the larger array before the count
            // grows.
            for (int i = 0; i < iNoOfCharts; i++)
                tempTabNumberHolder[i] = m_ChartTabIndex[i];

            iNoOfCharts = iNoOfCharts + ExtraTabs;

            for (int i = 0; i < ExtraTabs; i++)
            {
                // add all the tab one by one using the
                // tabpage approach
                int iSizeLength = ((iPrevCountOfCharts + i) * TabSize);
                // Once (old count + i) * TabSize exceeds 660, the width is held at 660; otherwise
                // one more TabSize is added. For example, with TabSize 60 and 2 old tabs, the
                // first new tab gives 120 + 60 = 180.
                if (iSizeLength > 660)
                    iSizeLength = 660;
                else
                    iSizeLength += TabSize;
                tabChart.Size = new Size(iSizeLength, 25);
                // iNextTabIndex goes up by one per tab, so the new labels are consecutive.
                string ChartTabText = strChartTabName + iNextTabIndex.ToString();
                TabPage ChartTabNew = new TabPage(ChartTabText);
                tabChart.TabPages.Add(ChartTabNew);
				iNextTabIndex++;
            }

			// Each new entry is one more than the entry before it; for example, [0, 2] with two
			// extra tabs becomes [0, 2, 3, 4]. These entries match the labels 4 and 5 given above.
			for(int i = iPrevCountOfCharts;i < iNoOfCharts;i++)
			{
				int iTempMaxTabIndex = tempTabNumberHolder[i - 1] + 1;
				tempTabNumberHolder[i] = iTempMaxTabIndex;
			}

			// Replaces the fixed six-slot array with one whose length equals the new iNoOfCharts.
			m_ChartTabIndex = new int[iNoOfCharts];
			for(int i= 0; i< iNoOfCharts; i++)
				m_ChartTabIndex[i] = tempTabNumberHolder[i];
		}
		#region Dispose

		/*----------------------------------------------------
		'Method Name	:Dispose
		'Description	:This method is used to dispose the object
						 of the class and the child controls
		'Parameters		:disposing
		'--------------------------------------------------*/
		protected override void Dispose(bool disposing)
		{
			// Managed child components are released only on an explicit Dispose, not when called
			// from finalization.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Always called, so the base Form releases its own resources in both cases.
			base.Dispose(disposing);
		}

		#endregion	

		#region Windows Form Designer generated code

		/*----------------------------------------------------
		  'Method Name	:InitializeComponent
		  'Description	:This method is used to initialize the child controls
		  'Parameters		:NA
		  '--------------------------------------------------*/
	    private void InitializeComponent()
	    {
		    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIScanTachographChart));
		    this.pnlContentNavigationTCOScanNew = new System.Windows.Forms.Panel();
		    this.ChartImgLbl6 = new System.Windows.Forms.Label();
		    this.ChartImgLbl4 = new System.Windows.Forms.Label();
		    this.ChartImgLbl2 = new System.Windows.Forms.Label();
		    this.pictureBox6 = new System.Windows.Forms.PictureBox();
		    this.pictureBox5 = new System.Windows.Forms.PictureBox();
		    this.pictureBox4 = new System.Windows.Forms.PictureBox();
		    this.pictureBox3 = new System.Windows.Forms.PictureBox();
		    this.pictureBox2 = new System.Windows.Forms.PictureBox();
		    this.pictureBox1 = new System.Windows.Forms.PictureBox();
		    this.cmdScan = new System.Windows.Forms.Button();
		    this.cmdApplyToChart = new System.Windows.Forms.Button();
		    this.cmdSave = new System.Windows.Forms.Button();
		    this.cmdCancel = new System.Windows.Forms.Button();
		    this.ChartImgLbl5 = new System.Windows.Forms.Label();
		    this.ChartImgLbl3 = new System.Windows.Forms.Label();
		    this.ChartImgLbl1 = new System.Windows.Forms.Label();
		    this.pnlCountryIdentifier = new System.Windows.Forms.Panel();
		    this.cbxSiteList = new System.Windows.Forms.ComboBox();
		    this.lblSite = new System.Windows.Forms.Label();
		    this.cmdEvaluationMonth = new System.Windows.Forms.Button();
		    this.txtEvaluationMonth = new System.Windows.Forms.TextBox();
		    this.lblEvaluationMonth = new System.Windows.Forms.Label();
		    this.pnlContent = new System.Windows.Forms.Panel();
		    this.axSVChartControl = new AxSVCHARTCONTROLLib.AxSVChartControl();
		    this.tabChart = new System.Windows.Forms.TabControl();
		    this.tabPage1 = new System.Windows.Forms.TabPage();
		    this.pnlContentNavigationTCOScanNew.SuspendLayout();
		    this.pnlCountryIdentifier.SuspendLayout();
		    this.pnlContent.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.axSVChartControl)).BeginInit();
		    this.tabChart.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // pnlContentNavigationTCOScanNew
		    // 
		    this.pnlContentNavigationTCOScanNew.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
		    this.pnlContentNavigationTCOScanNew.Controls.AddRange(new System.Windows.Forms.Control[] {
																									  this.ChartImgLbl6,
																									  this.ChartImgLbl4,
																									  this.ChartImgLbl2,
																									  this.pictureBox6,
																									  this.pictureBox5,
																									  this.pictureBox4,
																									  this.pictureBox3,
																									  this.pictureBox2,
																									  this.pictureBox1,
																									  this.cmdScan,
																									  this.cmdApplyToChart,
																									  this.cmdSave,
																									  this.cmdCancel,
																									  this.ChartImgLbl5,
																									  this.ChartImgLbl3,
																									  this.ChartImgLbl1});
		    this.pnlContentNavigationTCOScanNew.Location = new System.Drawing.Point(8, 48);
		    this.pnlContentNavigationTCOScanNew.Name = "pnlContentNavigationTCOScanNew";
		    this.pnlContentNavigationTCOScanNew.Size = new System.Drawing.Size(665, 54);
		    this.pnlContentNavigationTCOScanNew.TabIndex = 28;
		    // 
		    // ChartImgLbl6
		    // 
		    this.ChartImgLbl6.Location = new System.Drawing.Point(485, 40);
		    this.ChartImgLbl6.Name = "ChartImgLbl6";
		    this.ChartImgLbl6.Size = new System.Drawing.Size(55, 20);
		    this.ChartImgLbl6.TabIndex = 13;
		    // 
		    // ChartImgLbl4
		    // 
		    this.ChartImgLbl4.Location = new System.Drawing.Point(485, 20);
		    this.ChartImgLbl4.Name = "ChartImgLbl4";
		    this.ChartImgLbl4.Size = new System.Drawing.Size(55, 20);
		    this.ChartImgLbl4.TabIndex = 12;
		    // 
		    // ChartImgLbl2
		    // 
		    this.ChartImgLbl2.Location = new System.Drawing.Point(485, 0);
		    this.ChartImgLbl2.Name = "ChartImgLbl2";
		    this.ChartImgLbl2.Size = new System.Drawing.Size(55, 20);
		    this.ChartImgLbl2.TabIndex = 11;
		    // 
		    // pictureBox6
		    // 
		    this.pictureBox6.Location = new System.Drawing.Point(564, 0);
		    this.pictureBox6.Name = "pictureBox6";
		    this.pictureBox6.Size = new System.Drawing.Size(20, 19);
		    this.pictureBox6.TabIndex = 10;
		    this.pictureBox6.TabStop = false;
		    this.pictureBox6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.img6Right_Click);
		    // 
		    // pictureBox5
		    // 
		    this.pictureBox5.Location = new System.Drawing.Point(544, 0);
		    this.pictureBox5.Name = "pictureBox5";
		    this.pictureBox5.Size = new System.Drawing.Size(20, 19);
		    this.pictureBox5.TabIndex = 9;
		    this.pictureBox5.TabStop = false;
		    this.pictureBox5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.img5Right_Click);
		    // 
		    // pictureBox4
		    // 
		    this.pictureBox4.Location = new System.Drawing.Point(564, 17);
		    this.pictureBox4.Name = "pictureBox4";
		    this.pictureBox4.Size = new System.Drawing.Size(20, 19);
		    this.pictureBox4.TabIndex = 8;
		    this.pictureBox4.TabStop = false;
		    this.pictureBox4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.img4Right_Click);
		    // 
		    // pictureBox3
		    // 
		    this.pictureBox3.Location = new System.Drawing.Point(544, 17);
		    this.pictureBox3.Name = "pictureBox3";
		    this.pictureBox3.Size = new System.Drawing.Size(20, 19);
		    this.pictureBox3.TabIndex = 7;
		    this.pictureBox3.TabStop = false;
		    this.pictureBox3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.img3Right_Click);
		    // 
		    // pictureBox2
		    // 
		    this.pictureBox2.Location = new System.Drawing.Point(564, 35);
		    this.pictureBox2.Name = "pictureBox2";
		    this.pictureBox2.Size = new System.Drawing.Size(20, 19);
		    this.pictureBox2.TabIndex = 6;
		    this.pictureBox2.TabStop = false;
		    this.pictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.img2Right_Click);
		    // 
		    // pictureBox1
		    // 
		    this.pictureBox1.Location = new System.Drawing.Point(544, 35);
		    this.pictureBox1.Name = "pictureBox1";
		    this.pictureBox1.Size = new System.Drawing.Size(20, 19);
		    this.pictureBox1.TabIndex = 5;
		    this.pictureBox1.TabStop = false;
		    this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.img1Right_Click);
		    // 
		    // cmdScan
		    // 
		    this.cmdScan.BackColor = System.Drawing.SystemColors.ActiveBorder;
		    this.cmdScan.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		    this.cmdScan.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
		    this.cmdScan.Location = new System.Drawing.Point(192, 7);
		    this.cmdScan.Name = "cmdScan";
		    this.cmdScan.Size = new System.Drawing.Size(86, 40);
		    this.cmdScan.TabIndex = 4;
		    this.cmdScan.Text = "&Scan";
		    this.cmdScan.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		    this.cmdScan.Click += new System.EventHandler(this.cmdScan_Click);
		    // 
		    // cmdApplyToChart
		    // 
		    this.cmdApplyToChart.BackColor = System.Drawing.SystemColors.ActiveBorder;
		    this.cmdApplyToChart.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		    this.cmdApplyToChart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
		    this.cmdApplyToChart.Location = new System.Drawing.Point(100, 7);
		    this.cmdApplyToChart.Name = "cmdApplyToChart";
		    this.cmdApplyToChart.Size = new System.Drawing.Size(86, 40);
		    this.cmdApplyToChart.TabIndex = 3;
		    this.cmdApplyToChart.Text = "&Apply To Chart";
		    this.cmdApplyToChart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		    this.cmdApplyToChart.Click += new System.EventHandler(this.cmdApplyToChart_Click);
		    // 
		    // cmdSave
		    // 
		    this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
		    this.cmdSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		    this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
		    this.cmdSave.Location = new System.Drawing.Point(8, 7);
		    this.cmdSave.Name = "cmdSave";
		    this.cmdSave.Size = new System.Drawing.Size(86, 40);
		    this.cmdSave.TabIndex = 2;
		    this.cmdSave.Text = "&Save";
		    this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		    this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
		    // 
		    // cmdCancel
		    // 
		    this.cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
		    this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		    this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
		    this.cmdCancel.Location = new System.Drawing.Point(284, 7);
		    this.cmdCancel.Name = "cmdCancel";
		    this.cmdCancel.Size = new System.Drawing.Size(86, 40);
		    this.cmdCancel.TabIndex = 1;
		    this.cmdCancel.Text = "&Cancel";
		    this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		    this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		    // 
		    // ChartImgLbl5
		    // 
		    this.ChartImgLbl5.Location = new System.Drawing.Point(595, 40);
		    this.ChartImgLbl5.Name = "ChartImgLbl5";
		    this.ChartImgLbl5.Size = new System.Drawing.Size(55, 20);
		    this.ChartImgLbl5.TabIndex = 14;
		    // 
		    // ChartImgLbl3
		    // 
		    this.ChartImgLbl3.Location = new System.Drawing.Point(595, 20);
		    this.ChartImgLbl3.Name = "ChartImgLbl3";
		    this.ChartImgLbl3.Size = new System.Drawing.Size(55, 20);
		    this.ChartImgLbl3.TabIndex = 13;
		    // 
		    // ChartImgLbl1
		    // 
		    this.ChartImgLbl1.Location = new System.Drawing.Point(595, 0);
		    this.ChartImgLbl1.Name = "ChartImgLbl1";
		    this.ChartImgLbl1.Size = new System.Drawing.Size(55, 20);
		    this.ChartImgLbl1.TabIndex = 12;
		    // 
		    // pnlCountryIdentifier
		    // 
		    this.pnlCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(204)), ((System.Byte)(204)));
		    this.pnlCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.cbxSiteList,
																							  this.lblSite,
																							  this.cmdEvaluationMonth,
																							  this.txtEvaluationMonth,
																							  this.lblEvaluationMonth});
		    this.pnlCountryIdentifier.Location = new System.Drawing.Point(8, 8);
		    this.pnlCountryIdentifier.Name = "pnlCountryIdentifier";
		    this.pnlCountryIdentifier.Size = new System.Drawing.Size(664, 36);
		    this.pnlCountryIdentifier.TabIndex = 29;
		    // 
		    // cbxSiteList
		    // 
		    this.cbxSiteList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.cbxSiteList.Location = new System.Drawing.Point(522, 10);
		    this.cbxSiteList.Name = "cbxSiteList";
		    this.cbxSiteList.Size = new System.Drawing.Size(132, 24);
		    this.cbxSiteList.TabIndex = 6;
		    this.cbxSiteList.SelectedIndexChanged += new System.EventHandler(this.cbxSiteList_SelectedIndexChanged);
		    // 
		    // lblSite
		    // 
		    this.lblSite.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		    this.lblSite.Location = new System.Drawing.Point(453, 13);
		    this.lblSite.Name = "lblSite";
		    this.lblSite.Size = new System.Drawing.Size(69, 17);
		    this.lblSite.TabIndex = 5;
		    this.lblSite.Text = "Site";
		    this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    // 
		    // cmdEvaluationMonth
		    // 
		    this.cmdEvaluationMonth.BackColor = System.Drawing.SystemColors.Control;
		    this.cmdEvaluationMonth.Location = new System.Drawing.Point(222, 10);
		    this.cmdEvaluationMonth.Name = "cmdEvaluationMonth";
		    this.cmdEvaluationMonth.Size = new System.Drawing.Size(24, 23);
		    this.cmdEvaluationMonth.TabIndex = 2;
		    this.cmdEvaluationMonth.Click += new System.EventHandler(this.cmdEvaluationMonth_Click);
		    // 
		    // txtEvaluationMonth
		    // 
		    this.txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
		    this.txtEvaluationMonth.Name = "txtEvaluationMonth";
		    this.txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
		    this.txtEvaluationMonth.TabIndex = 1;
		    this.txtEvaluationMonth.Text = "March, 2004";
		    this.txtEvaluationMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditEvaluationMonth);
		    // 
		    // lblEvaluationMonth
		    // 
		    this.lblEvaluationMonth.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		    this.lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
		    this.lblEvaluationMonth.Name = "lblEvaluationMonth";
		    this.lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
		    this.lblEvaluationMonth.TabIndex = 0;
		    this.lblEvaluationMonth.Text = "Evaluation Month";
		    this.lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    // 
		    // pnlContent
		    // 
		    this.pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.axSVChartControl,
																					 this.tabChart});
		    this.pnlContent.Location = new System.Drawing.Point(8, 104);
		    this.pnlContent.Name = "pnlContent";
		    this.pnlContent.Size = new System.Drawing.Size(744, 544);
		    this.pnlContent.TabIndex = 30;
		    // 
		    // axSVChartControl
		    // 
		    this.axSVChartControl.ContainingControl = this;
		    this.axSVChartControl.Enabled = true;
		    this.axSVChartControl.Location = new System.Drawing.Point(0, 24);
		    this.axSVChartControl.Name = "axSVChartControl";
		    this.axSVChartControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSVChartControl.OcxState")));
		    this.axSVChartControl.Size = new System.Drawing.Size(855, 496);
		    this.axSVChartControl.TabIndex = 2;
		    this.axSVChartControl.ChartAnalyzer += new AxSVCHARTCONTROLLib._DSVChartControlEvents_ChartAnalyzerEventHandler(this.axSVChartControl_ChartAnalyzer);
		    this.axSVChartControl.ChartDeleted += new System.EventHandler(this.axSVChartControl_ChartDeleted);
		    this.axSVChartControl.ControlError += new AxSVCHARTCONTROLLib._DSVChartControlEvents_ControlErrorEventHandler(this.axSVChartControl_ControlError);
		    // 
		    // tabChart
		    // 
		    this.tabChart.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.tabPage1});
		    this.tabChart.Location = new System.Drawing.Point(0, 0);
		    this.tabChart.Name = "tabChart";
		    this.tabChart.SelectedIndex = 0;
		    this.tabChart.Size = new System.Drawing.Size(48, 24);
		    this.tabChart.TabIndex = 1;
		    this.tabChart.SelectedIndexChanged += new System.EventHandler(this.tabChart_SelectedIndexChanged);
		    // 
		    // tabPage1
		    // 
		    this.tabPage1.Location = new System.Drawing.Point(4, 22);
		    this.tabPage1.Name = "tabPage1";
		    this.tabPage1.Size = new System.Drawing.Size(40, 0);
		    this.tabPage1.TabIndex = 0;
		    this.tabPage1.Text = "Chart1";
		    // 
		    // UIScanTachographChart
		    // 
		    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		    this.ClientSize = new System.Drawing.Size(866, 662);
		    this.Controls.Add(this.pnlContent);
		    this.Controls.Add(this.pnlCountryIdentifier);
		    this.Controls.Add(this.pnlContentNavigationTCOScanNew);
		    this.Name = "UIScanTachographChart";
		    this.Text = "UIScanTachographChart";
		    this.Load += new System.EventHandler(this.UIScanTachographChart_Load);
		    this.pnlContentNavigationTCOScanNew.ResumeLayout(false);
		    this.pnlCountryIdentifier.ResumeLayout(false);
		    this.pnlContent.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.axSVChartControl)).EndInit();
		    this.tabChart.ResumeLayout(false);
		    this.ResumeLayout(false);

	    }
		#endregion
	}
	#endregion
}
