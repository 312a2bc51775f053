/*
 * Builds a report page that shows a Crystal report chosen on the driver report selection screen.
 * The constructor lays out its own controls, copies the selection (report name, dates, driver
 * numbers, site or group) from static fields of UICDriverListReport, and compares the report name
 * with localized resource strings to pick one builder. Each builder fills a report object, usually
 * through UIDriverReportsModule, and assigns it to the viewer only on success. The static m_iErr
 * holds the result code of the last build. AttachToContentPanel must run next to move the controls
 * into the main window's panels, and the Back button relies on the panels it stores.
 */
#region System Imports
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using System.Diagnostics;
using System.Security;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using BribeRix;
#endregion
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Form that hosts one generated driver report; its constructor already runs the query, so
	/// creating an instance does the report work before anything is shown.
	/// </summary>
	public class UICDriverListCrystalReport : System.Windows.Forms.Form
	{
		#region VariableDeclaration

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Result code of the last report build: 0 means success and -1 is set when the attestation
		/// language data has no tables. Being static, it keeps its value across instances, and the
		/// list and group list builders leave it unchanged.
		/// </summary>
		public static int m_iErr = 0;
		/// <summary>
		/// Filled by AttachToContentPanel and read by the Back handler to put the selection screen
		/// back into the same panels.
		/// </summary>
		private MainWindow					m_AppWindow							= null;
		private System.Windows.Forms.Panel	m_PanelContent						= null;
		private System.Windows.Forms.Panel	m_PanelContentNavigation			= null;
		private System.Windows.Forms.Panel	m_PanelCountryIdentifier			= null;

		internal System.Windows.Forms.Label		m_lblEvaluationMonth;
		internal System.Windows.Forms.Label		m_lblSite;
		internal System.Windows.Forms.ComboBox	m_cboSite;
		private System.Windows.Forms.TextBox	m_txtEvaluationMonth;
		internal System.Windows.Forms.Button	m_cmdMonthValue;
		internal System.Windows.Forms.Button	m_cmdBack;
		private System.Windows.Forms.Panel		panelContentNavBar;
		private System.Windows.Forms.Panel		panelCountryIdentifier;
		/// <summary>
		/// Displays the generated report; the builders set its ReportSource only when their report
		/// call returns 0.
		/// </summary>
		private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer;

		/// <summary>
		/// Snapshot of the selection taken in the constructor. strSiteGroup and strSiteName have
		/// single quotes doubled, and all of them are passed on to every builder.
		/// </summary>
		string strSiteGroup=null, strStDate=null, strEdDate=null, strRptType=null, strSiteName=null, strRptName=null;
		string[] strNumber=null;
		/// <summary>
		/// Overwritten in the constructor from UICDriverListReport.m_bIndCheck before any builder
		/// reads it.
		/// </summary>
		bool bSelectInd = true;
		#endregion

		#region Constructor
		/// <summary>
		/// Lays out the controls in code, then builds the selected report inside a try block, so a
		/// failure while building is logged and reported instead of stopping construction.
		/// </summary>
		public UICDriverListCrystalReport()
		{
			System.Resources.ResourceManager resourceManager	=	new System.Resources.ResourceManager(typeof(UICDriverListCrystalReport));
			
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.m_cmdBack = new System.Windows.Forms.Button();
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			this.m_cmdMonthValue = new System.Windows.Forms.Button();
			this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
			this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
			this.m_lblSite = new System.Windows.Forms.Label();
			this.m_cboSite = new System.Windows.Forms.ComboBox();
			this.m_crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			// Layout is suspended while the child controls are set up and resumed together at the
			// end, so the panels are arranged only once.
			panelContentNavBar.SuspendLayout();
			panelCountryIdentifier.SuspendLayout();
			this.SuspendLayout();

			//
			// panelContentNavBar
			//
			panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
			panelContentNavBar.Controls.Add(this.m_cmdBack);
			panelContentNavBar.Location = new System.Drawing.Point(144, 88);
			panelContentNavBar.Name = "panelContentNavBar";
			panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			panelContentNavBar.TabIndex = 35;

			//
			// m_cmdBack
			//
			this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Font name and size come from the Globals tables under the "ContentNavBar" key; the
			// size is converted to double and then to float because the stored value is not typed.
			this.m_cmdBack.Font = new System.Drawing.Font
				(
				Convert.ToString(Common.Globals.GetInstance().FontName["ContentNavBar"]),
				(float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["ContentNavBar"]), 
				System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0))
				);
			// The icon path is the configured IconLocation with the file name appended directly,
			// so IconLocation needs its trailing separator.
			this.m_cmdBack.Image = new System.Drawing.Bitmap(Common.Globals.GetInstance().IconLocation +  "ARW04LT.ICO");
			this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdBack.Location = new System.Drawing.Point(16, 7);
			this.m_cmdBack.Name = "m_cmdBack";
			this.m_cmdBack.Size = new System.Drawing.Size(86, 40);
			this.m_cmdBack.TabIndex = 15;
			this.m_cmdBack.Text = Common.ResourceHandler.GetValue("DriverListCrystalReport.Back", Common.Globals.GetInstance().Culture);
			this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdBack.Click += new System.EventHandler(this.m_cmdBack_Click);

			//
			// panelCountryIdentifier
			//
			panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
			panelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			panelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
			panelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
			panelCountryIdentifier.Controls.Add(this.m_lblSite);
			panelCountryIdentifier.Controls.Add(this.m_cboSite);
			panelCountryIdentifier.Location = new System.Drawing.Point(144, 51);
			panelCountryIdentifier.Name = "panelCountryIdentifier";
			panelCountryIdentifier.Size =  new System.Drawing.Size(664, 36);
			panelCountryIdentifier.TabIndex = 36;


			//
			// m_cmdMonthValue
			//
			this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdMonthValue.Image = new System.Drawing.Bitmap(Common.Globals.GetInstance().IconLocation +  "Change Month.JPG");
			this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
			this.m_cmdMonthValue.Name = "m_cmdMonthValue";
			this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
			this.m_cmdMonthValue.TabIndex = 19;
			this.m_cmdMonthValue.Font= new System.Drawing.Font
				(
				Convert.ToString(Common.Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0))
				);
			// The FontColour entry is unboxed to Color; the cast throws if the table holds any
			// other type under this key.
			this.m_cmdMonthValue.ForeColor = ( System.Drawing.Color )Common.Globals.GetInstance().FontColour["CountryIdentifier"];

			//
			// m_txtEvaluationMonth
			//

			this.m_txtEvaluationMonth.Enabled = false;
			// The text box is disabled because it only shows the evaluation month taken from the
			// selection screen.
			this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			this.m_txtEvaluationMonth.TabIndex = 18;
			this.m_txtEvaluationMonth.Text = "";
			this.m_txtEvaluationMonth.Font= new System.Drawing.Font
				(
				Convert.ToString(Common.Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0))
				);
			
			this.m_txtEvaluationMonth.ForeColor = ( System.Drawing.Color )Common.Globals.GetInstance().FontColour["CountryIdentifier"];

			//
			// m_lblEvaluationMonth
			//
			this.m_lblEvaluationMonth.Font= new System.Drawing.Font
				(
				Convert.ToString(Common.Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0))
				);
			
			this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			this.m_lblEvaluationMonth.TabIndex = 17;
			this.m_lblEvaluationMonth.Text = Common.ResourceHandler.GetValue("DriverListCrystalReport.EvaluationMonth", Common.Globals.GetInstance().Culture);
			this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			//
			// m_lblSite
			//
			this.m_lblSite.Font= new System.Drawing.Font
				(
				Convert.ToString(Common.Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0))
				);
			
			this.m_lblSite.Location = new System.Drawing.Point(407, 13);
			this.m_lblSite.Name = "m_lblSite";
			this.m_lblSite.Size = new System.Drawing.Size(115, 17);
			this.m_lblSite.TabIndex = 16;
			this.m_lblSite.Text = Common.ResourceHandler.GetValue("DriverListCrystalReport.SelectionCriteria", Common.Globals.GetInstance().Culture);
			this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			//
			// m_cboSite
			//
			this.m_cboSite.Enabled = false;

			
			// The site combo box is disabled and holds no items; it only shows the site name set
			// later in the constructor.
			this.m_cboSite.Font= new System.Drawing.Font
				(
				Convert.ToString(Common.Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0))
				);
			
			this.m_cboSite.ForeColor = ( System.Drawing.Color )Common.Globals.GetInstance().FontColour["CountryIdentifier"];

			this.m_cboSite.ItemHeight = 16;
			this.m_cboSite.Location = new System.Drawing.Point(522, 10);
			this.m_cboSite.Name = "m_cboSite";
			this.m_cboSite.Size = new System.Drawing.Size(132, 24);
			this.m_cboSite.TabIndex = 15;


			//
			// CrystalReportViewer
			//
			this.m_crystalReportViewer.ActiveViewIndex = -1;
			this.m_crystalReportViewer.Location = new System.Drawing.Point(10, 10);
			this.m_crystalReportViewer.Name = "m_crystalReportViewer";
			this.m_crystalReportViewer.Size = new System.Drawing.Size(825, 600);
			this.m_crystalReportViewer.TabIndex = 37;
			this.m_crystalReportViewer.ShowGroupTreeButton = false;
			this.m_crystalReportViewer.DisplayGroupTree = false;
			this.m_crystalReportViewer.Zoom(1);

			
			// The form's own panels are added here, but AttachToContentPanel later moves their
			// child controls into the main window's panels.
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(816, 585);
			this.Controls.Add(m_crystalReportViewer);
			this.Controls.Add(panelContentNavBar);
			this.Controls.Add(panelCountryIdentifier);
			this.Name = "UICDriverListCrystalReport";
			this.Text = "KISCAN";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			panelContentNavBar.ResumeLayout(false);
			panelCountryIdentifier.ResumeLayout(false);
			this.ResumeLayout(false);

			System.Windows.Forms.ToolTip	m_TTForm;
			// Tooltip delays are in milliseconds: it appears after 1000 ms, stays for 5000 ms and
			// reappears after 500 ms. ShowAlways keeps it working while the form is not active.
			m_TTForm				= new System.Windows.Forms.ToolTip();

				
           
			m_TTForm.AutoPopDelay = 5000;
			m_TTForm.InitialDelay = 1000;
			m_TTForm.ReshowDelay = 500;
			
			
			
			m_TTForm.ShowAlways = true;
			m_TTForm.SetToolTip(this.m_cmdBack , Common.ResourceHandler.GetValue("DriverListCrystalReport.TTCmdBack", Common.Globals.GetInstance().Culture));

			
			// The month text is copied as given by the selection screen, with no parsing.
			m_txtEvaluationMonth.Text = UICDriverListReport.m_strEvaluationMonthDate;
			
			#region Report Generation
			try
			{
			
			
			// Single quotes are doubled because these values are later placed inside single-quoted
			// Crystal formula strings; a site named O'Neil becomes O''Neil, so the quote does not
			// end the literal.
			strSiteGroup = (UICDriverListReport.m_strType).Replace("'","''");
            strNumber    = UICDriverListReport.strDriverIdNumber;
			strStDate    = UICDriverListReport.m_strStartDate;
			strEdDate    = UICDriverListReport.m_strEndDate;
            strRptType   = UICDriverListReport.m_strDateFormat;
			strSiteName  = (UICDriverListReport.m_strSiteName).Replace("'","''");
            strRptName   = UICDriverListReport.m_strTypeOfReport;
			// The combo box gets the unescaped name, because the doubling is needed only inside
			// formulas.
			m_cboSite.Text = UICDriverListReport.m_strSiteName;

			
			
			bSelectInd   = UICDriverListReport.m_bIndCheck;
			int iSiteID  = UICDriverListReport.m_iSiteID;
			
			// The two activity protocol names are resolved once and compared in one branch, since
			// DriverActProtocol handles both and tells them apart again itself.
			string strDriverActP, strDriverActHisP;
				strDriverActP	= Common.ResourceHandler.GetValue("DriverReport.DriverActivityProtocol", Common.Globals.GetInstance().Culture);
				strDriverActHisP= Common.ResourceHandler.GetValue("DriverReport.DriverActivityHistoricalProtocol", Common.Globals.GetInstance().Culture);
			
            // The report is chosen by comparing the stored name with resource strings in the
            // current culture, so the selection screen must store the name in that same culture.
            // If no name matches, nothing is assigned to the viewer and m_iErr keeps its earlier
            // value.
            if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverListReport", Common.Globals.GetInstance().Culture)))
				{
					DriverListReport(iSiteID);		
			}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverGroupList", Common.Globals.GetInstance().Culture)))
				{
					DriverGpListReport(iSiteID);
				}
			else if (strRptName.Equals(strDriverActP) || strRptName.Equals(strDriverActHisP))
			{
				

				// Handles both the activity protocol and the historical protocol with one report
				// object.
				DriverActProtocol();		
            

			}
				
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverActivitySummary", Common.Globals.GetInstance().Culture)))
				{
					DriverActSummary();		
				}
			
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverActivitySpecialPeriodProtocol", Common.Globals.GetInstance().Culture))
				|| strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DailyDriverActivitySpecialPeriodSummary", Common.Globals.GetInstance().Culture)))
				{
					// Both the special period protocol and the daily special period summary use
					// the same builder and report class.
					DailyDrvActSpPeriodSummary();		
				}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverTachographChartSummaryReport", Common.Globals.GetInstance().Culture)))
				{
				
					DriverTachoChartSummary();		
				}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Common.Globals.GetInstance().Culture)))
				{
				
					// Each inline branch first sets the help topic for its report, then builds the
					// report object through the module and shows it only when the result code is
					// 0.
					Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DEF1"]);
					BribeRix.RptDrvEvntFault     DEFR = new BribeRix.RptDrvEvntFault();
					UIDriverReportsModule objDRM1 = new UIDriverReportsModule();
					// This call takes the site id and the select flag as well as the usual dates,
					// driver numbers and site values.
					m_iErr = objDRM1.DriverEvntFaults(strStDate,strEdDate,strNumber,strSiteGroup,iSiteID,strSiteName,strRptType,bSelectInd,ref DEFR);
					if(m_iErr == 0)
						m_crystalReportViewer.ReportSource = DEFR;

				}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverMissingChartReport", Common.Globals.GetInstance().Culture)))
			{
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DMC1"]);
				BribeRix.RptMissingChart     DMCR = new BribeRix.RptMissingChart();
				UIDriverReportsModule obj = new UIDriverReportsModule();
				// The module's result is not checked here: the report is always assigned and
				// m_iErr is forced to 0.
				obj.DriverMissingChartRpt(strStDate,strEdDate,strNumber,strSiteGroup,strSiteName,strRptType,iSiteID,ref DMCR);
				m_crystalReportViewer.ReportSource = DMCR;
				m_iErr = 0;
			}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Common.Globals.GetInstance().Culture)))
			{
				
				DriverSpeedProtocol(iSiteID);
			}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverLetterReport", Common.Globals.GetInstance().Culture)))
			{
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DLR1"]);
				BribeRix.RptDrvLetter     DLR = new BribeRix.RptDrvLetter();
				UIDriverReportsModule obj = new UIDriverReportsModule();
				// The letter report passes the select flag but not the site id.
				m_iErr = obj.DriverLetterrpt(strStDate,strEdDate,strNumber,strSiteGroup,strSiteName,bSelectInd,strRptType,ref DLR);
				if(m_iErr == 0)
				m_crystalReportViewer.ReportSource = DLR;
			}
			
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph",Common.Globals.GetInstance().Culture)))
			{
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DFIG1"]);
				BribeRix.RptDrvFaultnInfringement     DFIR = new BribeRix.RptDrvFaultnInfringement();
				UIDriverReportsModule obj = new UIDriverReportsModule();
				m_iErr = obj.DrvFaultInfringement(strStDate,strEdDate,strNumber,strSiteGroup,strSiteName,bSelectInd,ref DFIR);
				if(m_iErr == 0)
					m_crystalReportViewer.ReportSource = DFIR;
			}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverInfringementReport",Common.Globals.GetInstance().Culture)))
			{
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DIR1"]);
				BribeRix.RptDrvInfringement     DIR = new BribeRix.RptDrvInfringement();
				UIDriverReportsModule obj = new UIDriverReportsModule();
				m_iErr = obj.DriverInfringementrpt(strStDate,strEdDate,strNumber,strSiteGroup,strSiteName,bSelectInd,ref DIR);
				if(m_iErr == 0)
					m_crystalReportViewer.ReportSource = DIR;
			}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverAttestation",Common.Globals.GetInstance().Culture)))
			{
				// The attestation needs a language choice first, so a modal UILanguageSelection
				// dialog runs here, inside the constructor, before any report data is fetched.
				BribeRix.RptDrvAttestation     DAR = new BribeRix.RptDrvAttestation();
				UILanguageSelection objULS;
				objULS=new UILanguageSelection();
				objULS.ShowDialog();
				DataSet  dsLanguageList=objULS.dsLanguageList;
				Common.Globals.GetInstance().HelpContextId = Convert.ToString(Common.Globals.GetInstance().HelpTopics["DAR"]);
				// With no tables, m_iErr becomes -1 and the constructor returns. With an empty
				// KT_LANGUAGE table, it returns and leaves m_iErr unchanged. Either way the viewer
				// is not scaled below.
				if(dsLanguageList.Tables.Count>0)
				{
					if(dsLanguageList.Tables["KT_LANGUAGE"].Rows.Count==0 && !dsLanguageList.Tables["KT_LANGUAGE"].Equals(null))
						return;
				}
				else
				{
					m_iErr = -1;
					return;
				}
				
				UIDriverReportsModule obj = new UIDriverReportsModule();
				// The literal "S" is passed in place of strSiteGroup, and the chosen language data
				// goes to the module along with it.
				m_iErr = obj.DriverAttestationrpt(strStDate,strEdDate,strNumber,"S",strSiteName,dsLanguageList,ref DAR);
				if(m_iErr == 0)
					m_crystalReportViewer.ReportSource = DAR;
				

			}
			else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol",Common.Globals.GetInstance().Culture)))
			{
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DOSP1"]);
				// The overspeeding call takes the site group before the driver numbers, an
				// argument order that differs from the other module calls.
				BribeRix.rptDriverOverSpeed   objDOSRpt = new BribeRix.rptDriverOverSpeed();
				UIDriverReportsModule obj = new UIDriverReportsModule();
				m_iErr = obj.DriverOverSpeedingReport(strStDate,strEdDate,strSiteGroup,strNumber,strSiteName,ref objDOSRpt);
				if(m_iErr == 0)
					m_crystalReportViewer.ReportSource = objDOSRpt;
			}
			

			// The viewer is scaled against a 1024 by 768 layout. On a 1280 by 1024 primary screen
			// the factors are 1280/1024 = 1.25 and 1024/768 ≈ 1.33. Early returns in the
			// attestation branch skip this step.
			float mfWHY1=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			float mfWWX1=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;




			(m_crystalReportViewer).Scale(new System.Drawing.SizeF((mfWWX1/1024),(mfWHY1/768)));

			}
			catch(Exception e)
			{
				// Any exception from building is logged with its message and a generic report
				// error is shown; m_iErr is not changed here.
				Common.Logger.GetInstance().Log("Error: "+e.Message,"UICDriverListCrystalReport","UICDriverListCrystalReport.cs");
				MessageBox.Show(Common.ResourceHandler.GetValue("Reports.Error",Common.Globals.GetInstance().Culture),Common.ResourceHandler.GetValue("Global.AppName",Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			#endregion
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Disposes the components container when it exists, then lets the base form dispose its
		/// controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UICDriverListCrystalReport";
			this.Load += new System.EventHandler(this.UICDriverListCrystalReport_Load);
		}
		#endregion

		#region AttachToContentPanel
		/// <summary>
		/// Moves the viewer, the Back button and the criteria controls from this form into the main
		/// window's panels, and keeps the panel references for the Back handler. It must run after
		/// construction so that the report is already assigned.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			// Show wait cursor
			Cursor.Current = Cursors.WaitCursor;
			// Remember variables being passed in 
			m_AppWindow							=	inAppWindow;
			// The panels are passed by ref, but only their references are stored and their
			// contents changed; the caller's variables are not reassigned.
			m_PanelContent						=	inPanelContent;
			m_PanelContentNavigation			=	inPanelContentNavigation;
			m_PanelCountryIdentifier			=	inPanelCountryIdentifier;
			// Display this control in the content 
			inPanelContent.SuspendLayout();
			// Clearing first removes the previous page's controls; adding a control to another
			// Controls collection also takes it out of this form's panels.
			inPanelContent.Controls.Clear();

			// The zoom is applied again after the constructor's call, just before the viewer is
			// shown in the content panel.
			m_crystalReportViewer.Zoom(1);
			
			inPanelContent.Controls.Add(m_crystalReportViewer);
			inPanelContent.ResumeLayout();


			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			// Only the Back button goes to the navigation panel.
			inPanelContentNavigation.Controls.Add(this.m_cmdBack);
			inPanelContentNavigation.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			// The same five criteria controls are moved into the identifier panel. The group list
			// builder may already have hidden the month controls, and they stay hidden here.
			inPanelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			inPanelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(this.m_lblSite);
			inPanelCountryIdentifier.Controls.Add(this.m_cboSite);
			inPanelCountryIdentifier.ResumeLayout();
			// Set cursor to default
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region Events Handlers

		/// <summary>
		/// Returns to the selection screen by creating a new UICDriverListReport and attaching it
		/// to the stored panels. If AttachToContentPanel has not run, the panel fields are null;
		/// the exception is caught, logged and a common error message is shown.
		/// </summary>
		private void m_cmdBack_Click(object sender, System.EventArgs e)
		{
			try
			{
			// Show wait cursor
				Cursor.Current = Cursors.WaitCursor;
				// The content panel is cleared here even though the new screen's
				// AttachToContentPanel receives the same panels.
				m_PanelContent.Controls.Clear();
				UICDriverListReport objURGRP = new UICDriverListReport();
				objURGRP.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
				// Set cursor to default
				Cursor.Current = Cursors.Default;
			}
			catch(Exception ex)
			{
				Common.Logger.GetInstance().Log("Error: "+ex.Message,"m_cmdBack_Click", "UICDriverListCrystalReport.cs");
				MessageBox.Show(Common.ResourceHandler.GetValue("Forms.CommonError",Common.Globals.GetInstance().Culture),Common.ResourceHandler.GetValue("Global.AppName",Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void UICDriverListCrystalReport_Load(object sender, System.EventArgs e)
		{
		}
		#endregion


		#region Functions
		#region DrvTachoCHartSummary
		/// <summary>
		/// function To Call The Driver Tacho Chart Summary 
		/// </summary>
		
		private void DriverTachoChartSummary()
		{
			// Builds the tachograph chart summary from the dates, driver numbers, site values and
			// date format; the site id and select flag are not passed.
			Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DTC1"]);

			BribeRix.RptDrvTachoChrtSum DTCR = new BribeRix.RptDrvTachoChrtSum();
			
			UIDriverReportsModule objDRM1 = new UIDriverReportsModule();
			// The module fills DTCR through ref; the viewer gets it only when the result is 0.
			m_iErr = objDRM1.DriverTachoChartSummary(strStDate,strEdDate,strNumber,strSiteGroup,strSiteName,strRptType,ref DTCR);
			if(m_iErr == 0)
				m_crystalReportViewer.ReportSource = DTCR;
		}
		#endregion

		#region DriverSpeedProtocol
		/// <summary>
		/// Function To Invoke The Driver Speed Protocol 
		/// </summary>
		/// <param name="iSiteCode">SiteCode</param>
		
		private void DriverSpeedProtocol(int iSiteCode)
		{
			// Builds the detailed speed protocol, the only builder here that takes the site id as
			// a parameter from its caller. It does not change the help topic.
			BribeRix.RptDailyDriverSpeedProtocol DSP = new BribeRix.RptDailyDriverSpeedProtocol();

			// The site name is read and escaped again from the static field, giving the same value
			// the constructor stored.
			strSiteName = (UICDriverListReport.m_strSiteName).Replace("'","''");
			UIDriverReportsModule objDRM1 = new UIDriverReportsModule();
			m_iErr = objDRM1.DriverSpeedProtocol(strStDate,strEdDate,strNumber,strSiteGroup,iSiteCode,strSiteName,strRptType,bSelectInd,ref DSP);
			if(m_iErr==0)
				m_crystalReportViewer.ReportSource = DSP;

		}
		#endregion

		#region DriverListReport

		/// <summary>
		/// function to invoke the Driver List Report
		/// </summary>
		/// <param name="iSiteId">Site Id</param>

		private void DriverListReport(int iSiteId)
		{
			// Builds the driver list directly through BOReports instead of UIDriverReportsModule,
			// then fills the report's formula fields with localized labels.
			Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["RDL1"]);
			// Dataset1 is the typed dataset that the query fills; only its KT_DRIVER table is
			// bound.
			DataSet ds = new Dataset1();
			BribeRix.DriverListReport DL = new BribeRix.DriverListReport();

			// This report uses the separate DateFrom and DateTo values from the selection screen,
			// not the start and end dates the other reports take.
			string strPeriodFrom    = UICDriverListReport.m_strDateFrom;
			string strPeriodTo      = UICDriverListReport.m_strDateTo;

			// A nonzero result goes to the else branch, which logs and shows an error; m_iErr is
			// not set on either path.
			int iErr = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports().GetDriverListReport(strPeriodFrom,strPeriodTo,strSiteGroup,iSiteId,ref ds );
			
			if(iErr == 0)
			{
				// The data source is set before the formula texts, but both must be in place
				// before the report is assigned to the viewer.
				DL.SetDataSource(ds.Tables ["KT_DRIVER"]);


				string strPeriodFromText = Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Common.Globals.GetInstance().Culture);
				string strDateText		 = Common.ResourceHandler.CrystalGetValue("CrstRpt.Date",Common.Globals.GetInstance().Culture);
				string strTo			 = Common.ResourceHandler.CrystalGetValue("CrstRpt.To",Common.Globals.GetInstance().Culture);
				string strSiteText;

				// "S" selects the site label; any other value uses the group label.
				if(strSiteGroup == "S")
					strSiteText = Common.ResourceHandler.CrystalGetValue("CrstRpt.Site",Common.Globals.GetInstance().Culture);
				else
					strSiteText = Common.ResourceHandler.CrystalGetValue("CrstRpt.Group",Common.Globals.GetInstance().Culture);

				string strDrvName		 = Common.ResourceHandler.CrystalGetValue("DL.DriverName",Common.Globals.GetInstance().Culture);
				string strDrvCode		 = Common.ResourceHandler.CrystalGetValue("DL.DriverCode",Common.Globals.GetInstance().Culture);
				string strDrvStreet		 = Common.ResourceHandler.CrystalGetValue("DL.Street",Common.Globals.GetInstance().Culture);
				string strDrvPostalCode  = Common.ResourceHandler.CrystalGetValue("DL.PostalCode",Common.Globals.GetInstance().Culture);
				string strDrvCity		 = Common.ResourceHandler.CrystalGetValue("DL.City",Common.Globals.GetInstance().Culture);
				string strDrvPhone		 = Common.ResourceHandler.CrystalGetValue("DL.Phone",Common.Globals.GetInstance().Culture);
				string strDrvHireDate	 = Common.ResourceHandler.CrystalGetValue("DL.HiringDate",Common.Globals.GetInstance().Culture);
				string strDrvFinishDate	 = Common.ResourceHandler.CrystalGetValue("DL.FinishDate",Common.Globals.GetInstance().Culture);
				
				// Formula text has to be a Crystal expression, so each label is wrapped in single
				// quotes as a string literal. With the labels From and to and the periods A and B,
				// the text becomes 'From A to B'.
				CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition objPeriodFrom = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["PeriodFrom"];
				objPeriodFrom.Text = "'"+ (strPeriodFromText) +" "+strPeriodFrom+" "+(strTo)+" "+strPeriodTo+"'";

				DL.DataDefinition.FormulaFields["Date"].Text = "'"+strDateText+"'";

				CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition objSite = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["Site"];
				objSite.Text ="'" + strSiteText +" "+ strSiteName + "'";

				DL.DataDefinition.FormulaFields["DriverName"].Text = "'"+strDrvName+"'";

				DL.DataDefinition.FormulaFields["DriverCode"].Text = "'"+strDrvCode+"'";

				DL.DataDefinition.FormulaFields["Street"].Text = "'"+strDrvStreet+"'";

				DL.DataDefinition.FormulaFields["PostalCode"].Text = "'"+strDrvPostalCode+"'";

				DL.DataDefinition.FormulaFields["City"].Text = "'"+strDrvCity+"'";

				DL.DataDefinition.FormulaFields["Phone"].Text = "'"+strDrvPhone+"'";

				DL.DataDefinition.FormulaFields["HiringDate"].Text = "'"+strDrvHireDate+"'";

				DL.DataDefinition.FormulaFields["FinishDate"].Text = "'"+strDrvFinishDate+"'";

				string strCompanyText = Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Common.Globals.GetInstance().Culture);
				string strAnalysedBy  = Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Common.Globals.GetInstance().Culture);
				// The user name and account description are escaped here because they are placed
				// inside the quoted formulas below.
				string strAnalysedBy1 = Common.Globals.GetInstance().UserName.Replace("'","''");
				string strCompany     = Common.Globals.GetInstance().AccountDesc.Replace("'","''");

				CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition objCompanyName = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["CompanyName"];
				objCompanyName.Text = "'" + strCompanyText +" "+ strCompany + "'";

				CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition objAnalysedBy = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["AnalysedBy"];
				objAnalysedBy.Text = "'" + strAnalysedBy +" "+ strAnalysedBy1 + "'";

				// The title comes from GetValue, while the formula labels come from
				// CrystalGetValue.
				DL.SummaryInfo.ReportTitle = Common.ResourceHandler.GetValue("DL.Heading",Common.Globals.GetInstance().Culture);

				// Page and Of supply the words for the page footer numbering.
				DL.DataDefinition.FormulaFields["Page"].Text = "'" + Common.ResourceHandler.CrystalGetValue("LAP.Page",Common.Globals.GetInstance().Culture)+"'";

				DL.DataDefinition.FormulaFields["Of"].Text = "'" + Common.ResourceHandler.CrystalGetValue("LAP.Of",Common.Globals.GetInstance().Culture)+"'";
				
				m_crystalReportViewer.ReportSource = DL;
				

			}
			else
			{
				// Failure is reported by logging and a message box only; the constructor's catch
				// is not reached.
				Common.Logger.GetInstance().Log("Error in generating Driver List Report","DriverListReport","UICDriverListCrystalReport.cs");
				MessageBox.Show(Common.ResourceHandler.GetValue("Reports.Error",Common.Globals.GetInstance().Culture),Common.ResourceHandler.GetValue("Global.AppName",Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
			
		}
		#endregion

		#region "DriverGpListReport"
		/// <summary>
		/// function to invoke the Driver Group List Report
		/// </summary>
		/// <param name="iSiteId">Site Id</param>

		private void DriverGpListReport(int iSiteId)
		{
				// Hides the evaluation month label, text box and button, because the group list
				// query takes no dates. Then it builds the report through BOReports, like the
				// driver list.
				this.m_lblEvaluationMonth.Visible = false;
				this.m_cmdMonthValue.Visible = false;
				this.m_txtEvaluationMonth.Visible = false;
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DGS1"]);
				BribeRix.RptDrvGp DL = new BribeRix.RptDrvGp();
				DataSet ds = new dsDrvGpRpt();
				Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports objBOR = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports();
				// The query takes only the site group type and site id, and fills the typed
				// dsDrvGpRpt dataset.
				int iErr = objBOR.GetCDriverGpList(strSiteGroup,iSiteId,ref ds );
				if(iErr == 0)
				{
					// Only the KT_DRIVER_CONFIG_GROUP table is bound to the report.
					DL.SetDataSource(ds.Tables["KT_DRIVER_CONFIG_GROUP"]);

					string strLoggedIn = Common.Globals.GetInstance().UserName.Replace("'","''");
					string strCompany = Common.Globals.GetInstance().AccountDesc.Replace("'","''");

					DL.SummaryInfo.ReportTitle = Common.ResourceHandler.GetValue("DGL.Heading",Common.Globals.GetInstance().Culture);
				
					CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition CompanyName = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["CompanyName"];
					CompanyName.Text = "'" + Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Common.Globals.GetInstance().Culture) + " " + strCompany + "'";
					// As in the driver list, "S" picks the site label and any other value the
					// group label, followed by the escaped site name.
					if(strSiteGroup == "S")
					{
						CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition objSite = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["Site"];
						objSite.Text="'"+ Common.ResourceHandler.CrystalGetValue("CrstRpt.Site",Common.Globals.GetInstance().Culture) +" " +strSiteName  +"'";
					}
					else
					{
						CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition objSite = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["Site"];
						objSite.Text="'"+ Common.ResourceHandler.CrystalGetValue("CrstRpt.Group",Common.Globals.GetInstance().Culture) +" " +strSiteName  +"'";
					}

					DL.DataDefinition.FormulaFields["DriverCode"].Text = "'" + Common.ResourceHandler.CrystalGetValue("DGL.DriverCode",Common.Globals.GetInstance().Culture)+ "'";

					DL.DataDefinition.FormulaFields["DriverName"].Text = "'" + Common.ResourceHandler.CrystalGetValue("DGL.DriverName",Common.Globals.GetInstance().Culture)+ "'";

					DL.DataDefinition.FormulaFields["DriverGroup"].Text = "'" + Common.ResourceHandler.CrystalGetValue("DGL.DriverGroup",Common.Globals.GetInstance().Culture)+ "'";

					CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition AnalysedBy = (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition)DL.DataDefinition.FormulaFields["AnalysedBy"];
					AnalysedBy.Text = "'" + Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Common.Globals.GetInstance().Culture)+ " " + strLoggedIn + "'";

					DL.DataDefinition.FormulaFields["Date"].Text = "'" + Common.ResourceHandler.CrystalGetValue("CrstRpt.Date",Common.Globals.GetInstance().Culture)+ "'";

					DL.DataDefinition.FormulaFields["Page"].Text = "'" + Common.ResourceHandler.CrystalGetValue("LAP.Page",Common.Globals.GetInstance().Culture)+"'";

					DL.DataDefinition.FormulaFields["Of"].Text = "'" + Common.ResourceHandler.CrystalGetValue("LAP.Of",Common.Globals.GetInstance().Culture)+"'";
				

					m_crystalReportViewer.ReportSource = DL;
				}
				else
				{
					Common.Logger.GetInstance().Log("Error in generating Driver Group List Report","DriverGpListReport","UICDriverListCrystalReport.cs");
					MessageBox.Show(Common.ResourceHandler.GetValue("Reports.Error",Common.Globals.GetInstance().Culture),Common.ResourceHandler.GetValue("Global.AppName",Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);

				}
		}
		#endregion
		#region DrvActProtocol
		/// <summary>
		/// function To Invoke Driver Activity Protocol Reports
		/// </summary>

		private void DriverActProtocol()
		{	
			// Shared builder for the activity protocol and the historical protocol. The report
			// name decides the help topic, and the name is also passed to the module so it can
			// tell the two apart.
			BribeRix.rptDrvActP DAP = new BribeRix.rptDrvActP();
		
            // If the name matches neither resource string, the help topic stays unchanged and the
            // module is still called.
            if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverActivityProtocol", Common.Globals.GetInstance().Culture)))
            {
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DAP1"]);
            }
            else if (strRptName.Equals(Common.ResourceHandler.GetValue("DriverReport.DriverActivityHistoricalProtocol", Common.Globals.GetInstance().Culture)))
            {
				Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DHP1"]);
            }
			
			UIDriverReportsModule objDRM1 = new UIDriverReportsModule();
			// Unlike most module calls, this one receives the date format before the report name
			// and the driver numbers.
			m_iErr = objDRM1.DriverActivityProtocol(strStDate,strEdDate,strRptType,strRptName,strNumber,strSiteGroup,strSiteName,ref DAP);
			if(m_iErr==0)
				m_crystalReportViewer.ReportSource = DAP;
		}

		#endregion
		#region DailyDrvActSpPeriodSummary
		/// <summary>
		/// Function To invoke the Driver Activity Special Period Protocol
		/// </summary>

		private void DailyDrvActSpPeriodSummary()
		{	Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DPP1"]);
			// One report class serves both special period names sent here; the module receives the
			// same arguments in both cases.
			BribeRix.RptDailyDrvActivitySpPeriodSummary DAPS = new BribeRix.RptDailyDrvActivitySpPeriodSummary();
			UIDriverReportsModule objDRM1 = new UIDriverReportsModule();
			m_iErr = objDRM1.DailyDriverActivitySpPeriodSummary(strStDate,strEdDate,strNumber,strSiteGroup,strSiteName,strRptType,ref DAPS);
			if(m_iErr==0)
				m_crystalReportViewer.ReportSource = DAPS;
		}
		#endregion
		#region DrvActSummary
		/// <summary>
		/// Function To call The Driver Activity Summary Report
		/// </summary>
		private void DriverActSummary()
		{
			// Builds the activity summary with the same argument set as the special period
			// builder, only with a different help topic, report class and module method.
			Common.Globals.GetInstance().HelpContextId = Convert.ToString (Common.Globals.GetInstance().HelpTopics["DAS1"]);
			BribeRix.RptDrvActSummary DAS = new BribeRix.RptDrvActSummary();
			UIDriverReportsModule objDRM1 = new UIDriverReportsModule();
			m_iErr = objDRM1.DriverActivitySummary(strStDate,strEdDate,strNumber,strSiteGroup,strSiteName,strRptType,ref DAS);
			if(m_iErr==0)
				m_crystalReportViewer.ReportSource = DAS;
		}
		#endregion
		#endregion
	}
}
