/*
 * Shows one vehicle report in a Crystal Reports viewer, chosen by the report type the user picked
 * on the UIVehicleReports screen. The constructor builds the controls by hand and copies the
 * selection from UIVehicleReports' static members: dates, site, vehicle lists, report type and
 * date format. It compares the selected type with each localized report name. The matching branch
 * fills a typed DataSet, sets the report's formula fields to quoted, localized labels and makes
 * the report the viewer's source, either inline or through a private helper that calls
 * UIVehicleReportsModule. AttachToContentPanel then moves the viewer and filter controls into the
 * main window's host panels, and the Back button puts UIVehicleReports back into those panels. The
 * static m_flag records whether the chosen branch produced a report.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;



namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>Summary description for UIVehicleCrystalReport</summary>
	public class UIVehicleCrystalReport : System.Windows.Forms.Form
	{
		#region Controls

		internal System.Windows.Forms.Label m_lblEvaluationMonth;
		internal System.Windows.Forms.Label m_lblSite;
		internal System.Windows.Forms.ComboBox m_cboSite;
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		internal System.Windows.Forms.Button m_cmdMonthValue;
		internal System.Windows.Forms.Button m_cmdBack;

		/// <summary>
		/// Crystal database logon objects declared for the form; none of the methods below reads or
		/// writes them.
		/// </summary>
		private Database crDatabase = null;
		private TableLogOnInfo dbConn = null;
		private ConnectionInfo crConnectionInfo = new ConnectionInfo(); 
		private Tables crTables;
		private Table crTable;
		private TableLogOnInfo crTableLogOnInfo;
		/// <summary>
		/// Static, so one value is shared by every instance and outlives this form. The constructor
		/// sets it to true before choosing a report. Each report branch then sets it to false when
		/// its data call fails or returns no rows, and to true once a report source is assigned.
		/// </summary>
		public static bool m_flag = false;

		#endregion

		#region Declarations

		/// <summary>
		/// Main window and host panels handed in by AttachToContentPanel. They are kept so that the
		/// Back button can give the same three panels to a new UIVehicleReports screen.
		/// </summary>
		private MainWindow m_AppWindow = null;
		private Panel m_PanelContent = null;
		private Panel m_PanelContentNavigation = null;
		private Panel m_PanelCountryIdentifier = null;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		/// <summary>
		/// Single viewer reused for every report type. The constructor swaps its ReportSource
		/// according to the selected report.
		/// </summary>
		private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer1;
		/// <summary>
		/// Designer-time report instances. Only their print options are set below, and
		/// rptEquipmentList1 is the viewer's initial source until a branch replaces it.
		/// </summary>
		private BribeRix.RptVehicleList rptVehicleList1;
		private BribeRix.RptEquipmentList rptEquipmentList1;

		private Hashtable HtGlobal= new Hashtable();

		#region private Data Member

		/// <summary>
		/// Copies of the UIVehicleReports selection, taken in the constructor. The private report
		/// helpers read these fields instead of the static values, so the helpers must run only
		/// after the constructor has filled them.
		/// </summary>
		private string strStDate = null;
		private string strEdDate = null;
		private string strRptType = null;
		private string strSiteNameRPT = null;
		private string strdateFormat = null;
		private bool bSelectInd = false;
		/// <summary>
		/// Parsed from the string UIVehicleReports.m_iSiteID in the constructor and passed as a
		/// number to the speed and RPM helper calls.
		/// </summary>
		private int m_iSiteId = 0;

		#endregion

		#endregion

		#region RPFC : Method - AttachToContentPanel

		/// <summary>
		/// Moves this form's viewer and filter controls into panels owned by the main window,
		/// replacing whatever those panels held. The viewer goes into the content panel, the Back
		/// button into the navigation panel, and the evaluation-month and site controls into the
		/// country-identifier panel. The caller must construct the form first, because the controls
		/// are created only in the constructor.
		/// </summary>
		public void
			AttachToContentPanel( MainWindow inAppWindow,
			ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier )
		{
			// Wait cursor for the time the panels are rebuilt; it is reset to Default at the end
			// without a try/finally.
			Cursor.Current = Cursors.WaitCursor;
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			// SuspendLayout and ResumeLayout bracket each panel's changes so that layout is
			// calculated once per panel, not once per added control.
			m_PanelContent.SuspendLayout();
			// Clear drops the previous screen's controls. Adding the viewer to a new Controls
			// collection also takes it out of this form, because a WinForms control has one parent
			// at a time.
			m_PanelContent.Controls.Clear();
			m_crystalReportViewer1.Zoom(1);
			m_PanelContent.Controls.Add(m_crystalReportViewer1);
			m_PanelContent.ResumeLayout();

			m_PanelContentNavigation.SuspendLayout();
			m_PanelContentNavigation.Controls.Clear();
			// The Back button leaves panelContentNavBar and moves to the host navigation panel;
			// its Click handler stays wired.
			m_PanelContentNavigation.Controls.Add(this.m_cmdBack);
			m_PanelContentNavigation.ResumeLayout();

			m_PanelCountryIdentifier.SuspendLayout();
			m_PanelCountryIdentifier.Controls.Clear();
			// The five filter controls move from panelCountryIdentifier to the host panel with the
			// positions set in the constructor. The text box and combo box stay disabled, so they
			// only display the current selection.
			m_PanelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			m_PanelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
			m_PanelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
			m_PanelCountryIdentifier.Controls.Add(this.m_lblSite);
			m_PanelCountryIdentifier.Controls.Add(this.m_cboSite);
			m_PanelCountryIdentifier.ResumeLayout();
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region Constructors/Destructor
		/// <summary>
		/// Builds the controls, reads the selection left in UIVehicleReports' static members and
		/// prepares the matching report before the form is shown. Errors in the report-building
		/// section are caught and shown as a message box, so a form is still returned. Control
		/// setup and the reads before the try block are not covered: an exception there leaves the
		/// caller without a form.
		/// </summary>
		public UIVehicleCrystalReport()
		{
			System.Resources.ResourceManager rMgr;
			rMgr = new System.Resources.ResourceManager( typeof(UIVehicleCrystalReport) );

			// Controls are first placed on this form's own panels. AttachToContentPanel later
			// re-parents the viewer, the Back button and the filter controls into the main
			// window's panels.
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.m_cmdBack = new System.Windows.Forms.Button();
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			this.m_cmdMonthValue = new System.Windows.Forms.Button();
			this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
			this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
			this.m_lblSite = new System.Windows.Forms.Label();
			this.m_cboSite = new System.Windows.Forms.ComboBox();
			this.m_crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.rptVehicleList1 = new BribeRix.RptVehicleList();
			this.rptEquipmentList1 = new BribeRix.RptEquipmentList();
			this.panelContentNavBar.SuspendLayout();
			this.panelCountryIdentifier.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContentNavBar
			// 
			this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
			this.panelContentNavBar.Controls.Add(this.m_cmdBack);
			this.panelContentNavBar.Location = new System.Drawing.Point(144, 88);
			this.panelContentNavBar.Name = "panelContentNavBar";
			this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			this.panelContentNavBar.TabIndex = 37;
			// 
			// m_cmdBack
			// 
			this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Font name and size come from the Globals keyed tables under "ContentNavBar". The
			// size is converted to double and then to float, so a stored value such as "8.25"
			// becomes an 8.25-point font.
			this.m_cmdBack.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The icon path is the configured IconLocation with a file name appended. Bitmap
			// throws when the file is missing, and because this is outside the try block that
			// exception leaves the constructor.
			this.m_cmdBack.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "ARW04LT.ICO");
			this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdBack.Location = new System.Drawing.Point(16, 7);
			this.m_cmdBack.Name = "m_cmdBack";
			this.m_cmdBack.Size = new System.Drawing.Size(86, 40);
			this.m_cmdBack.TabIndex = 15;
			// Button text is looked up by resource key for the current culture, as every visible
			// label on this form is.
			this.m_cmdBack.Text = ResourceHandler.GetValue("VehicleCrystalReport.Back",Globals.GetInstance().Culture);
			this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdBack.Click += new System.EventHandler(this.m_cmdBack_Click);
			// 
			// panelCountryIdentifier
			// 
			this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
			this.panelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			this.panelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
			this.panelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
			this.panelCountryIdentifier.Controls.Add(this.m_lblSite);
			this.panelCountryIdentifier.Controls.Add(this.m_cboSite);
			this.panelCountryIdentifier.Location = new System.Drawing.Point(144, 51);
			this.panelCountryIdentifier.Name = "panelCountryIdentifier";
			this.panelCountryIdentifier.Size = new System.Drawing.Size(664, 36);
			this.panelCountryIdentifier.TabIndex = 38;
			// 
			// m_cmdMonthValue
			// 
			this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
			// The month button has no Click handler attached in this class; only its image,
			// position and font are set.
			this.m_cmdMonthValue.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "Change Month.JPG");
			this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
			this.m_cmdMonthValue.Name = "m_cmdMonthValue";
			this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
			this.m_cmdMonthValue.TabIndex = 19;
			this.m_cmdMonthValue.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// Fore colour is cast straight from the Globals table entry, so that entry must hold a
			// System.Drawing.Color or the cast throws.
			this.m_cmdMonthValue.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_txtEvaluationMonth
			// 
			this.m_txtEvaluationMonth.Enabled = false;
			this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			this.m_txtEvaluationMonth.TabIndex = 18;
			this.m_txtEvaluationMonth.Text = "";
			this.m_txtEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtEvaluationMonth.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_lblEvaluationMonth
			// 
			this.m_lblEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			this.m_lblEvaluationMonth.TabIndex = 17;
			this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("VehicleCrystalReport.EvaluationMonth",Globals.GetInstance().Culture);
			this.m_lblEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblEvaluationMonth.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_lblSite
			// 
			this.m_lblSite.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblSite.Location = new System.Drawing.Point(453, 13);
			this.m_lblSite.Name = "m_lblSite";
			this.m_lblSite.Size = new System.Drawing.Size(69, 17);
			this.m_lblSite.TabIndex = 16;
			this.m_lblSite.Text = ResourceHandler.GetValue("VehicleCrystalReport.Site",Globals.GetInstance().Culture);
			this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cboSite
			// 
			this.m_cboSite.Enabled = false;
			this.m_cboSite.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cboSite.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			this.m_cboSite.ItemHeight = 16;
			this.m_cboSite.Location = new System.Drawing.Point(522, 10);
			this.m_cboSite.Name = "m_cboSite";
			this.m_cboSite.Size = new System.Drawing.Size(132, 24);
			this.m_cboSite.TabIndex = 15;
			// 
			// m_crystalReportViewer1
			// 
			this.m_crystalReportViewer1.ActiveViewIndex = -1;
			this.m_crystalReportViewer1.Location = new System.Drawing.Point(10, 10);
			this.m_crystalReportViewer1.Name = "m_crystalReportViewer1";
			this.m_crystalReportViewer1.ReportSource = this.rptEquipmentList1;
			this.m_crystalReportViewer1.Size = new System.Drawing.Size(825, 600);
			this.m_crystalReportViewer1.TabIndex = 39;
			this.m_crystalReportViewer1.ShowGroupTreeButton = false;
			this.m_crystalReportViewer1.DisplayGroupTree = false;
			this.m_crystalReportViewer1.Zoom(1);
			// 
			// UIVehicleCrystalReport
			// 
			this.rptVehicleList1.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
			this.rptVehicleList1.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
			this.rptVehicleList1.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Upper;
			this.rptVehicleList1.PrintOptions.PrinterDuplex = CrystalDecisions.Shared.PrinterDuplex.Default;
			this.rptEquipmentList1.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
			this.rptEquipmentList1.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
			this.rptEquipmentList1.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Upper;
			this.rptEquipmentList1.PrintOptions.PrinterDuplex = CrystalDecisions.Shared.PrinterDuplex.Default;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(816, 585);
			this.Controls.Add(this.m_crystalReportViewer1);
			this.Controls.Add(this.panelContentNavBar);
			this.Controls.Add(this.panelCountryIdentifier);
			this.Name = "UIVehicleCrystalReport";
			this.Text = "KISCAN";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panelContentNavBar.ResumeLayout(false);
			this.panelCountryIdentifier.ResumeLayout(false);
			this.ResumeLayout(false);

			// Tooltip delays are in milliseconds: the tip shows after 1 s, hides after 5 s and
			// shows again after 0.5 s between controls. ShowAlways keeps it working while the form
			// is not the active window.
			ToolTip toolTip1 = new ToolTip();
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay = 500;
			
			toolTip1.ShowAlways = true;

			//Set up the ToolTip text for the Back button.
			toolTip1.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("VehicleCrystalReport.TTCmdBack",Globals.GetInstance().Culture));

			// The evaluation month and site name shown in the filter bar are the same static
			// values the report is built from.
			m_txtEvaluationMonth.Text = UIVehicleReports.m_strEvaluationMonthDate;
			m_cboSite.Text = UIVehicleReports.m_strSiteName;

			// Doubling each apostrophe escapes it inside a single-quoted Crystal formula literal.
			// A site "O'Neil" becomes O''Neil, so that 'O''Neil' prints as O'Neil. This escaped
			// copy is used by the daily activity, vehicle list and equipment list branches.
			String sSiteName = UIVehicleReports.m_strSiteName.Replace("'","''");
			bSelectInd = UIVehicleReports.m_bIndCheck;
			// Outside the try block. A null string converts to 0, and any non-numeric text throws
			// FormatException out of the constructor.
			m_iSiteId = Convert.ToInt32(UIVehicleReports.m_iSiteID);

			#region Display CrystalReports

			// Everything from here to the screen scaling is guarded. Any exception, such as a
			// formula field name the report does not define or a missing DataSet table, is logged
			// and shown as a generic report error. The viewer keeps whatever source was set before
			// the failure.
			try
			{
				// These values fill the instance fields that the helper methods (VehSpeedProtocol,
				// VehStatusProtocol and the others) read. They are set before any branch so that
				// each helper sees the current selection.
				strStDate = UIVehicleReports.startDate;
				strEdDate = UIVehicleReports.endDate;
				strRptType = UIVehicleReports.m_strSelectedType;
				strSiteNameRPT = UIVehicleReports.m_strSiteName.Replace("'","''");
				strdateFormat = UIVehicleReports.m_strDateFormat;

				// Localized display names of the report types. The branches below compare the
				// selected type with these strings, so m_strSelectedType must hold exactly the
				// resource text of the current culture.
				String strDVSP = ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol"
					,Globals.GetInstance().Culture) ;
				String strEqLst = ResourceHandler.GetValue("VehicleReport.EquipmentList"
					,Globals.GetInstance().Culture) ;
				String strVehLst = ResourceHandler.GetValue("VehicleReport.VehicleList"
					,Globals.GetInstance().Culture) ;
				String strVAP = ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol"
					,Globals.GetInstance().Culture) ;
				String strEventFaultProt = ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol"
					,Globals.GetInstance().Culture) ;
				String strVDAR = ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport"
					,Globals.GetInstance().Culture) ;
				
				String sMonth = null;
				String sMonthHeading = null;
				String strPara1 = null;
				String strPara2 = null;
				String sReportInfo = null;
				String sCompInfo = null;
				String CompanyName = null;
				String AnalysedBy = null;
				
				// Set before the report branches, so m_flag stays true if the selected type
				// matches none of them.
				m_flag = true;

				// Each report type has its own if statement, not an else-if chain. Every
				// comparison is made in turn, and all of them use case-sensitive String.Equals
				// against localized text.
				if(UIVehicleReports.m_strSelectedType.Equals(strDVSP))
				{
					Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VAP2"]);
					
					// Typed DataSet that GetCDailyVehicleActivityProtocol fills by reference. The
					// rows are read from its "V_DVAP1" table.
					DataSet dsDVSP = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.Dataset2();
					BribeRix.DailyVehicleActivityDate rptDVSP = new BribeRix.DailyVehicleActivityDate();
					rptDVSP.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DVAP.heading"
						,Globals.GetInstance().Culture);
					
					String strSiteID = UIVehicleReports.m_iSiteID;
						
					String[] strVehListProps = UIVehicleReports.strVehicleCode;
					String[] strVehList = UIVehicleReports.strVehicleList;
					String[] strVehListDate = UIVehicleReports.strVehicleListDate;
					
					// The local copies of the static dates and the date format are the values
					// passed to the data call and printed in the From/To formulas below.
					String strMonth = UIVehicleReports.m_strEvaluationMonthDate;
					String strStartDate = UIVehicleReports.startDate;
					String strEndDate = UIVehicleReports.endDate;
					String strReportDate = DateTime.Now.ToString("dd/mm/yyyy");

					string strFactor="0", strConsFactor="0",strSpeedFactor="0";

					#region STRDISTANCE

					// A Distance setting of exactly "Km" selects the kilometre headings; any other
					// value selects the mile headings. A missing entry converts to an empty string
					// and so also gives miles. sMonth receives the column heading and strPara1 the
					// short unit label.
					string strDist = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
					if (strDist == "Km")
					{
						sMonth = ResourceHandler.GetValue("DDAP.DistanceInKM" 
							,Globals.GetInstance().Culture);
						strPara1 = ResourceHandler.GetValue("DVAP.DistanceSK" 
							,Globals.GetInstance().Culture);
					}
					else
					{
						sMonth = ResourceHandler.GetValue("DDAP.DistanceInM" 
							,Globals.GetInstance().Culture);
						strPara1 = ResourceHandler.GetValue("DVAP.DistanceSM" 
							,Globals.GetInstance().Culture);
					}

					#endregion

					#region STRVOLUME

					// A Volume setting of exactly "Litre" selects the litre fuel headings;
					// anything else selects the gallon headings. sMonthHeading and strPara2
					// receive them.
					string strVolume= System.Convert.ToString(Globals.GetInstance().Settings["Volume"]);
					if (strVolume == "Litre")
					{
						strFactor = "1";
						sMonthHeading = ResourceHandler.GetValue("DVAP.FuelConsumptionL" 
							    ,Globals.GetInstance().Culture);
						strPara2 = ResourceHandler.GetValue("DVAP.FuelConsumptionSL" 
								,Globals.GetInstance().Culture);
					}
					else
					{
						strFactor = "0.22";
						sMonthHeading = ResourceHandler.GetValue("DVAP.FuelConsumptionG" 
							    ,Globals.GetInstance().Culture);
						strPara2 = ResourceHandler.GetValue("DVAP.FuelConsumptionSG" 
								,Globals.GetInstance().Culture);
					}

					#endregion

					#region STRSPEED

					// A Speed setting of exactly "Km/hr" selects the km/h average-speed labels;
					// any other value selects the mph labels. They are stored in sReportInfo and
					// sCompInfo.
					string strSpeed= System.Convert.ToString(Globals.GetInstance().Settings["Speed"]);
					if (strSpeed == "Km/hr")
					{
						sReportInfo = ResourceHandler.GetValue("DVAP.AverageSpeedK" 
							,Globals.GetInstance().Culture);
						sCompInfo = ResourceHandler.GetValue("DVAP.AverageSpeedSK" 
							,Globals.GetInstance().Culture);
						strSpeedFactor = "1";
					}
					else
					{
						sReportInfo = ResourceHandler.GetValue("DVAP.AverageSpeedM" 
							,Globals.GetInstance().Culture);
						sCompInfo = ResourceHandler.GetValue("DVAP.AverageSpeedSM" 
							,Globals.GetInstance().Culture);
						strSpeedFactor = "0.621";
					}

					#endregion

					#region STRCONSUMPTION

					// "UnitPerKm" and "UnitPerLitre" both select the first pair of consumption
					// labels; any other value selects the second pair. The pair is stored in
					// CompanyName and AnalysedBy and later fills the "L/100Km" and "Km/L"
					// formulas.
					string strConsumption= System.Convert.ToString(Globals.GetInstance().Settings["Consumption"]);
					if (strConsumption == "UnitPerKm" || strConsumption == "UnitPerLitre")
					{
						CompanyName= ResourceHandler.GetValue("DVAP.Consumption" 
							,Globals.GetInstance().Culture);
						AnalysedBy = ResourceHandler.GetValue("DVAP.ConsumptionK" 
							,Globals.GetInstance().Culture);
					}
					else
					{
						CompanyName= ResourceHandler.GetValue("DVAP.Consumption1" 
							,Globals.GetInstance().Culture);
						AnalysedBy = ResourceHandler.GetValue("DVAP.ConsumptionK1" 
							,Globals.GetInstance().Culture);
					}

					#endregion
						
					dsDVSP.Clear();
					// The date format string that the user's choice produced. It is sent to the
					// data call and then compared with three resource texts to choose the
					// "Reportinfo" caption.
					String strDateFmt = UIVehicleReports.m_strDateFormat;
					
					// The guard checks the vehicle-code array, but the data call receives
					// strVehicleList. When the code array is empty, no report is built and m_flag
					// becomes false.
					if (strVehListProps.Length > 0)
					{
						Int32 iPass = 0;

						// A return value of 0 means success. A non-zero result skips only the row
						// relabelling below: SetDataSource and every formula assignment still run
						// on whatever the DataSet holds.
						iPass = new BOReports().GetCDailyVehicleActivityProtocol(0,strStartDate,strEndDate,
							strVehList,strDateFmt,ref dsDVSP);

						if (iPass == 0)
						{
							// No rows means nothing to show. The return leaves the whole
							// constructor, so the other report tests and the screen scaling are
							// skipped and the viewer keeps its designer default source.
							if (dsDVSP.Tables["V_DVAP1"].Rows.Count == 0)
							{
								m_flag = false;
								return;
							}

							// Localized texts that replace the stored codes in the slot,
							// driving-status and card-status columns, so the report prints
							// translated values.
							string strWorked = ResourceHandler.GetValue("Slot.Driver"
								,Globals.GetInstance().Culture);
							string strRestedUnknown = ResourceHandler.GetValue("Slot.Codriver"
								,Globals.GetInstance().Culture);
							string strSingle= ResourceHandler.GetValue("DrivingStatus.Single"
								,Globals.GetInstance().Culture);
							string strDouble = ResourceHandler.GetValue("DrivingStatus.Double"
								,Globals.GetInstance().Culture);
							string strInserted = ResourceHandler.GetValue("CardStatus.Inserted"
								,Globals.GetInstance().Culture);
							string strNotInserted = ResourceHandler.GetValue("CardStatus.Not Inserted"
								,Globals.GetInstance().Culture);

							// Rewrites the table in place, row by row, before it is bound to the
							// report.
							Int32 intTotRow = dsDVSP.Tables["V_DVAP1"].Rows.Count;
							for (Int32 i = 0; i < intTotRow; i++)
							{
								// Only an exact, case-sensitive "Y" stays "Y". Anything else
								// becomes "N": "y" does, and so does DBNull, since
								// Convert.ToString(DBNull.Value) returns an empty string. The VU
								// source column below follows the same rule.
								if (Convert.ToString(dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_Source_DC"]) == "Y")
									dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_Source_DC"] = "Y";
								else
									dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_Source_DC"] = "N";
								
								if (Convert.ToString(dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_Source_VU"]) == "Y")
									dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_Source_VU"] = "Y";
								else
									dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_Source_VU"] = "N";
								
								// DBNull cells fail both tests (DBNull's ToString is empty) and
								// are left alone. Every other cell is trimmed, upper-cased with
								// the invariant culture and compared with the known codes. "
								// driver " therefore becomes the localized driver text, and
								// "CoDrv" becomes the co-driver text.
								if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_SLOT"] != System.DBNull.Value 
									||dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_SLOT"].ToString().Trim()!="")
								{
									if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="DRIVER")
									{
										dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_SLOT"] = strWorked;
									}
									if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CODRIVER"
										||dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CODRV")
									{
										dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_SLOT"] = strRestedUnknown;
									}
								}

								// Same pattern for driving status: "SINGLE" and "DOUBLE", in any
								// case and with surrounding spaces, are replaced by their
								// localized texts. Other values stay as stored.
								if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_DRIVING_STATUS"] != System.DBNull.Value 
									|| dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim() != "" )
								{
									if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SINGLE")
									{
										dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_DRIVING_STATUS"] = strSingle;
									}
									if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "DOUBLE")
									{
										dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_DRIVING_STATUS"] = strDouble;
									}
								}

								// Card status "INSERTED" and "NOT INSERTED" map to localized texts
								// in the same way; unknown values pass through unchanged.
								if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_CARD_STATUS"] != System.DBNull.Value 
									|| dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim() != "" )
								{
									if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "INSERTED")
									{
										dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_CARD_STATUS"] = strInserted;
									}
									if (dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NOT INSERTED")
									{
										dsDVSP.Tables["V_DVAP1"].Rows[i]["KF_CARD_STATUS"] = strNotInserted;
									}
								}		
							}
						}

						// The report is bound to the single "V_DVAP1" table, not to the whole
						// DataSet.
						rptDVSP.SetDataSource(dsDVSP.Tables["V_DVAP1"]);
							
						// Three separate tests against localized date-format texts. If more than
						// one matched, the last assignment would win. If none matches,
						// "Reportinfo" keeps the formula text stored in the report definition.
						if (strDateFmt.Equals(ResourceHandler.GetValue("ActivityDateVR.True"
							,Globals.GetInstance().Culture)))
						{
							rptDVSP.DataDefinition.FormulaFields["Reportinfo"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct"
								,Globals.GetInstance().Culture) + "'";
						}
						if (strDateFmt.Equals(ResourceHandler.GetValue("DateOfChart.True"
							,Globals.GetInstance().Culture)))
						{
							rptDVSP.DataDefinition.FormulaFields["Reportinfo"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt"
								,Globals.GetInstance().Culture) + "'";
						}
						if (strDateFmt.Equals(ResourceHandler.GetValue("ReadingDate.True"
							,Globals.GetInstance().Culture)))
						{
							rptDVSP.DataDefinition.FormulaFields["Reportinfo"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt"
								,Globals.GetInstance().Culture) + "'";
						}
						
						// CrystalGetValue is used for the labels that go into formula literals,
						// and GetValue for plain .NET properties such as the report title.
						string CrDate= ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture);
						string CrSite= ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
						string CrRegistration = ResourceHandler.CrystalGetValue("DVAP.Registration",Globals.GetInstance().Culture);
						
						string CrVehicleCode = ResourceHandler.CrystalGetValue("DVAP.VehicleCode",Globals.GetInstance().Culture);
						string CrForVehTCO = ResourceHandler.CrystalGetValue(
							"DVAP.ForVehicleWithTCO",Globals.GetInstance().Culture);
						string CrDriverName = ResourceHandler.CrystalGetValue("DVAP.DriverName",Globals.GetInstance().Culture);
						string CrStart = ResourceHandler.CrystalGetValue("DVAP.StartLocation",Globals.GetInstance().Culture);
						string CrEnd = ResourceHandler.CrystalGetValue("DVAP.EndLocation",Globals.GetInstance().Culture);

						string CrDriversCode= ResourceHandler.CrystalGetValue("DVAP.DriverCode",Globals.GetInstance().Culture);
						string CrOdometerStart= ResourceHandler.CrystalGetValue("DVAP.OdometerStart",Globals.GetInstance().Culture);
						string CrOdometerEnd= ResourceHandler.CrystalGetValue("DVAP.OdometerEnd",Globals.GetInstance().Culture);
						string CrStartTime= ResourceHandler.CrystalGetValue("DVAP.StartTime",Globals.GetInstance().Culture);
						string CrEndTime= ResourceHandler.CrystalGetValue("DVAP.EndTime",Globals.GetInstance().Culture);
						string CrDrivingTime= ResourceHandler.CrystalGetValue("DVAP.DrivingTime",Globals.GetInstance().Culture);
						string CrNonDrivingTime= ResourceHandler.CrystalGetValue("DVAP.NonDrivingTime",Globals.GetInstance().Culture);
						string CrAverageConsumption = ResourceHandler.CrystalGetValue(
							"DVAP.AverageConsumption",Globals.GetInstance().Culture);
						string CrTotal= ResourceHandler.CrystalGetValue("DVAP.Total",Globals.GetInstance().Culture);
						string CrTotalsFor= ResourceHandler.CrystalGetValue("DVAP.TotalsFor",Globals.GetInstance().Culture);
						string CrShiftTime= ResourceHandler.CrystalGetValue("DVAP.ShiftTime",Globals.GetInstance().Culture);
						string CrDrivingTimes= ResourceHandler.CrystalGetValue("DVAP.DrivingTimeS",Globals.GetInstance().Culture);
						string CrDistances= ResourceHandler.CrystalGetValue("DVAP.DistanceS",Globals.GetInstance().Culture);
						string CrAverageSpeedS= ResourceHandler.CrystalGetValue("DVAP.AverageSpeedS",Globals.GetInstance().Culture);
						string CrFuelConsumptionS= ResourceHandler.CrystalGetValue(
							"DVAP.FuelConsumptionS",Globals.GetInstance().Culture);
						string CrAverageConsumptionS= ResourceHandler.CrystalGetValue(
							"DVAP.AverageConsumptionS",Globals.GetInstance().Culture);
						string CrNonDrivingTimes= ResourceHandler.CrystalGetValue("DVAP.NonDrivingTimeS",Globals.GetInstance().Culture);
						string CrDrivingTimePerShifts= ResourceHandler.CrystalGetValue(
							"DVAP.DrivingTimePerShift",Globals.GetInstance().Culture);
						string CrUsagePerDay= ResourceHandler.CrystalGetValue("DVAP.Usage",Globals.GetInstance().Culture);
						string CrDrivingTimePerDay= ResourceHandler.CrystalGetValue(
							"DVAP.DrivingTimePerDay",Globals.GetInstance().Culture);
						string CrNumberOfDrivers= ResourceHandler.CrystalGetValue(
							"DVAP.NumberOfDrivers",Globals.GetInstance().Culture);
						string CrNumberOfCoDrivers= ResourceHandler.CrystalGetValue(
							"DVAP.NumberOfCoDrivers",Globals.GetInstance().Culture);
						string CrCompanyName = ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
						string CrAnalysedBy = ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
						// Period text assembled from the start and end dates. For example, "Period
						// from" + " " + start + " " + "to" + " " + end gives "Period from
						// 01/03/2024 to 31/03/2024" when the dates are stored in that form.
						string CrFrom= ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+
							strStartDate+" "+ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEndDate;
						string CrTo= ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture);
							
						String CrSLOT = ResourceHandler.CrystalGetValue("DVAP.SLOT",Globals.GetInstance().Culture);
						String CrDrivingS = ResourceHandler.CrystalGetValue("DVAP.DrivingStatus",Globals.GetInstance().Culture);
						String CrCardS = ResourceHandler.CrystalGetValue("DVAP.CardStatus",Globals.GetInstance().Culture);
						String CrCoDriverN = ResourceHandler.CrystalGetValue("DVAP.CoDriverName",Globals.GetInstance().Culture);
						String CrCardNo = ResourceHandler.CrystalGetValue("DVAP.CardNo",Globals.GetInstance().Culture);
						String CrCostartT = ResourceHandler.CrystalGetValue("DVAP.CostartTime",Globals.GetInstance().Culture);
						String CrCoendT = ResourceHandler.CrystalGetValue("DVAP.CoEndTime",Globals.GetInstance().Culture);
						String CrCoDrivercode = ResourceHandler.CrystalGetValue("DVAP.CoDriverCode",Globals.GetInstance().Culture);
							
						// Each formula's Text is set to a Crystal string literal wrapped in single
						// quotes, so the report prints the label as is. Every name must match a
						// formula field in the report definition.
						rptDVSP.DataDefinition.FormulaFields["Date1"].Text = "'"+ResourceHandler.CrystalGetValue("DVAP.Date",Globals.GetInstance().Culture)+"'";
						rptDVSP.DataDefinition.FormulaFields["From"].Text = "'"+CrFrom+"'";
						rptDVSP.DataDefinition.FormulaFields["To"].Text = "'"+CrTo+"'";
						rptDVSP.DataDefinition.FormulaFields["FromDate"].Text = "'"+strStartDate+"'";
						rptDVSP.DataDefinition.FormulaFields["ToDate"].Text = "'"+strEndDate+"'";
						rptDVSP.DataDefinition.FormulaFields["Page"].Text = "'"+ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+"'" ;
						rptDVSP.DataDefinition.FormulaFields["Of"].Text = "'"+ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture)+"'";
						// The formula is a Crystal concatenation expression, not one literal. With
						// CrSite "Site:" and site O''Neil the text is 'Site:' + ' '+ 'O''Neil',
						// which Crystal evaluates to Site: O'Neil.
						rptDVSP.DataDefinition.FormulaFields["Site"].Text = "'"+CrSite+ "' + ' '+ '"+ sSiteName +"'";							
							
						rptDVSP.DataDefinition.FormulaFields["Date"].Text = "'"+CrDate+"'";
						rptDVSP.DataDefinition.FormulaFields["Registration"].Text = "'"+CrRegistration+"'";
						rptDVSP.DataDefinition.FormulaFields["VehicleCode"].Text = "'"+CrVehicleCode+"'";
						rptDVSP.DataDefinition.FormulaFields["DriverName"].Text = "'"+CrDriverName+"'";
						rptDVSP.DataDefinition.FormulaFields["StartLocation"].Text = "'"+CrStart+"'";
						rptDVSP.DataDefinition.FormulaFields["EndLocation"].Text = "'"+CrEnd+"'";
						rptDVSP.DataDefinition.FormulaFields["DriverCode"].Text = "'"+CrDriversCode+"'";
						rptDVSP.DataDefinition.FormulaFields["OdometerStart"].Text = "'"+CrOdometerStart+"'";
						rptDVSP.DataDefinition.FormulaFields["OdometerEnd"].Text = "'"+CrOdometerEnd+"'";
						rptDVSP.DataDefinition.FormulaFields["StartTime"].Text = "'"+CrStartTime+"'";
						rptDVSP.DataDefinition.FormulaFields["EndTime"].Text = "'"+CrEndTime+"'";
						rptDVSP.DataDefinition.FormulaFields["DrivingTime"].Text = "'"+CrDrivingTime+"'";
						rptDVSP.DataDefinition.FormulaFields["NonDrivingTime"].Text = "'"+CrNonDrivingTime+"'";
						// The unit-dependent headings chosen from the settings above are written
						// into formulas whose names stay in kilometres and litres, whichever units
						// were selected.
						rptDVSP.DataDefinition.FormulaFields["DistanceInKM"].Text = "'"+sMonth+"'";
						rptDVSP.DataDefinition.FormulaFields["AverageSpeed"].Text = "'"+sReportInfo+"'";
						rptDVSP.DataDefinition.FormulaFields["FuelConsumption"].Text = "'"+sMonthHeading+"'";
						rptDVSP.DataDefinition.FormulaFields["AverageConsumption"].Text = "'"+CrAverageConsumption+"'";
						
						rptDVSP.DataDefinition.FormulaFields["Total"].Text = "'"+CrTotal+"'";
						rptDVSP.DataDefinition.FormulaFields["TotalsFor"].Text = "'"+CrTotalsFor+"'";
						rptDVSP.DataDefinition.FormulaFields["ShiftTimeS"].Text = "'"+CrShiftTime+"'";
						rptDVSP.DataDefinition.FormulaFields["DrivingTimeS"].Text = "'"+CrDrivingTimes+"'";
						rptDVSP.DataDefinition.FormulaFields["DistanceS"].Text = "'"+CrDistances+"'";
						rptDVSP.DataDefinition.FormulaFields["AverageSpeedS"].Text = "'"+CrAverageSpeedS+"'";
						rptDVSP.DataDefinition.FormulaFields["FuelConsumptionS"].Text = "'"+CrFuelConsumptionS+"'";
						rptDVSP.DataDefinition.FormulaFields["AverageConsumptionS"].Text = "'"+CrAverageConsumptionS+"'";
						rptDVSP.DataDefinition.FormulaFields["NonDrivingTimeS"].Text = "'"+CrNonDrivingTimes+"'";
						rptDVSP.DataDefinition.FormulaFields["DrivingTimePerShiftS"].Text = "'"+CrDrivingTimePerShifts+"'";
						rptDVSP.DataDefinition.FormulaFields["DrivingTimePerDay"].Text = "'"+CrDrivingTimePerDay+"'";
						rptDVSP.DataDefinition.FormulaFields["Usage"].Text = "'"+CrUsagePerDay+"'";
						rptDVSP.DataDefinition.FormulaFields["NumberOfDriver"].Text = "'"+CrNumberOfDrivers+"'";
						rptDVSP.DataDefinition.FormulaFields["NumberOfCoDrivers"].Text = "'"+CrNumberOfCoDrivers+"'";

						rptDVSP.DataDefinition.FormulaFields["Km"].Text = "'"+strPara1+"'";
						rptDVSP.DataDefinition.FormulaFields["Km/h"].Text = "'"+sCompInfo+"'";
						rptDVSP.DataDefinition.FormulaFields["Litre"].Text = "'"+strPara2+"'";
						rptDVSP.DataDefinition.FormulaFields["L/100Km"].Text = "'"+CompanyName+"'";
						rptDVSP.DataDefinition.FormulaFields["Km/L"].Text = "'"+AnalysedBy+"'";

						// User name and account description are escaped the same way as the site
						// name, so an apostrophe in either does not end the Crystal literal early.
						String strAnalBy = Globals.GetInstance().UserName.Replace("'","''");
						String strConame = Globals.GetInstance().AccountDesc.Replace("'","''");

						// Builds 'Company:' + ' '+'Acme' so that Crystal prints the label and the
						// account description separated by one space. "AnalysedBy" follows the
						// same shape with the user name.
						rptDVSP.DataDefinition.FormulaFields["CompanyName"].Text = "'"+CrCompanyName+"'"+" + ' '+"+"'"+strConame+"'";
						rptDVSP.DataDefinition.FormulaFields["AnalysedBy"].Text = "'"+CrAnalysedBy+"'"+" +' '+"+"'"+strAnalBy+"'";
							
						rptDVSP.DataDefinition.FormulaFields["SLOT"].Text = "'"+CrSLOT+"'";
						rptDVSP.DataDefinition.FormulaFields["DrivingS"].Text = "'"+CrDrivingS+"'";
						rptDVSP.DataDefinition.FormulaFields["CardS"].Text = "'"+CrCardS+"'";
						rptDVSP.DataDefinition.FormulaFields["CoDriverN"].Text = "'"+CrCoDriverN+"'";
						rptDVSP.DataDefinition.FormulaFields["CoDriverC"].Text = "'"+CrCoDrivercode+"'";
						rptDVSP.DataDefinition.FormulaFields["CardNo"].Text = "'"+CrCardNo+"'";
						// "CardNo" and "DriverCardNo" receive the same card-number label.
						rptDVSP.DataDefinition.FormulaFields["DriverCardNo"].Text = "'"+CrCardNo+"'";
						rptDVSP.DataDefinition.FormulaFields["StartT"].Text = "'"+CrCostartT+"'";
						rptDVSP.DataDefinition.FormulaFields["EndT"].Text = "'"+CrCoendT+"'";
						
						
						// The TCO and DTCO captions are read again from resources here rather than
						// taken from CrForVehTCO above.
						rptDVSP.DataDefinition.FormulaFields["TCOType"].Text = "'"+ResourceHandler.CrystalGetValue("DVAP.ForVehicleWithTCO" ,Globals.GetInstance().Culture)+"'";
						rptDVSP.DataDefinition.FormulaFields["DTCOType"].Text = "'"+ResourceHandler.CrystalGetValue("DVAP.ForVehicleWithDTCO" ,Globals.GetInstance().Culture)+"'";
						
						
						// Only at this point does the viewer switch to the daily activity report;
						// every earlier exit leaves the previous source in place.
						m_crystalReportViewer1.ReportSource = rptDVSP;
						m_flag = true;
					}
					else
					{
						m_flag = false;
					}

				}
				// The event/fault report is filled entirely by
				// UIVehicleReportsModule.VehEventFaultsACT, which receives the report object by
				// reference. The end date is passed before the start date in that call.
				if(UIVehicleReports.m_strSelectedType.Equals(strEventFaultProt))
				{
					BribeRix.RptVehEventFaults rptEventFaults = new BribeRix.RptVehEventFaults();
					
					String sSiteNam = UIVehicleReports.m_strSiteName.Replace("'","''");
					String strGrpTyp = "S";
					String strfDate = UIVehicleReports.startDate;
					String strtDate = UIVehicleReports.endDate;
					String strDateForm = UIVehicleReports.m_strDateFormat;	
					String strRepTyp = UIVehicleReports.m_strSelectedType;
					String[] strVehLists = UIVehicleReports.strVehicleList;
					
					UIVehicleReportsModule objVeEll = new UIVehicleReportsModule();
					
					Int32 iPass = 0;
					iPass = objVeEll.VehEventFaultsACT(strtDate,strfDate,strRepTyp,strVehLists,strGrpTyp,sSiteNam,ref rptEventFaults);
				
					// A non-zero result only clears m_flag; the report object is still given to
					// the viewer on the following line.
					if (iPass != 0)
					{
						m_flag = false;
					}
					else
					{
						m_flag=true;
					}

					m_crystalReportViewer1.ReportSource = rptEventFaults;
				}
				// The vehicle and driver activity report is built by VehicleDriverActivity, which
				// reads the static selection directly.
				if(UIVehicleReports.m_strSelectedType.Equals(strVDAR))
				{
					VehicleDriverActivity();
				}
				if(UIVehicleReports.m_strSelectedType.Equals(strVehLst))
				{
					// The vehicle list is not tied to an evaluation month, so the month label,
					// button and text box are hidden for this report; the site controls stay
					// visible.
					m_lblEvaluationMonth.Visible = false; 
					m_cmdMonthValue.Visible = false;
					m_txtEvaluationMonth.Visible = false;

					// Each report branch points the shared help context at its own entry in
					// Globals' help-topics table.
					Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["BVL2"]);
					
					DataSet dsVLst = new Dataset4();	//KT_VEHICLE
					BribeRix.RptVehicleList rptVLst = new BribeRix.RptVehicleList();
					rptVLst.SummaryInfo.ReportTitle = ResourceHandler.GetValue("VL.heading"
						,Globals.GetInstance().Culture);
					
					String strSiteID = UIVehicleReports.m_iSiteID;
					String strStartDate = UIVehicleReports.startDate;
					String strEndDate = UIVehicleReports.endDate;
					
					// The data call fills the typed DataSet by reference with the same "S"
					// grouping code the other branches pass. Its return value is not checked: the
					// report is bound to "KT_VEHICLE" even if the call failed.
					Int32 iPass = new BOReports().GetCVehicleListCSV(strSiteID,strStartDate,strEndDate,"S",ref dsVLst);
					rptVLst.SetDataSource(dsVLst.Tables["KT_VEHICLE"]);
						
					string CrstDate= ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture);
					string CrstSite= ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
					String CrVehicleCode = ResourceHandler.CrystalGetValue("VL.VehicleCode",Globals.GetInstance().Culture);
					String CrRegistration = ResourceHandler.CrystalGetValue("VL.Registration",Globals.GetInstance().Culture);
					String CrAssignedSite = ResourceHandler.CrystalGetValue("VL.AssignedSite",Globals.GetInstance().Culture);
					String CrRegistrationDate = ResourceHandler.CrystalGetValue("VL.RegistrationDate",Globals.GetInstance().Culture);
					String CrMake = ResourceHandler.CrystalGetValue("VL.Make",Globals.GetInstance().Culture);
					String CrType = ResourceHandler.CrystalGetValue("VL.Type",Globals.GetInstance().Culture);
					String CrVIN = ResourceHandler.CrystalGetValue("VL.VIN",Globals.GetInstance().Culture);
					String CrTransportType = ResourceHandler.CrystalGetValue(
						"VL.TransportType",Globals.GetInstance().Culture);					
					//Heading
					rptVLst.DataDefinition.FormulaFields["Date"].Text = "'"+CrstDate+"'";
					// Label and site name are joined in C# inside one literal. This gives the same
					// printed text as the concatenation expression used in the other branches.
					rptVLst.DataDefinition.FormulaFields["Site"].Text = "'"+CrstSite+" "+sSiteName+"'";
					rptVLst.DataDefinition.FormulaFields["VehicleCode"].Text = "'"+CrVehicleCode+"'";
					rptVLst.DataDefinition.FormulaFields["Registration"].Text = "'"+CrRegistration+"'";
					rptVLst.DataDefinition.FormulaFields["AssignedSite"].Text = "'"+CrAssignedSite+"'";
					rptVLst.DataDefinition.FormulaFields["RegistrationDate"].Text = "'"+CrRegistrationDate+"'";
					rptVLst.DataDefinition.FormulaFields["Make"].Text = "'"+CrMake+"'";
					rptVLst.DataDefinition.FormulaFields["Type"].Text = "'"+CrType+"'";
					rptVLst.DataDefinition.FormulaFields["VIN"].Text = "'"+CrVIN+"'";
					rptVLst.DataDefinition.FormulaFields["TransportType"].Text = "'"+CrTransportType+"'";
					
					CompanyName = ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
					AnalysedBy = ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
							
					String strAna = Globals.GetInstance().UserName.Replace("'","''");
					String strCon = Globals.GetInstance().AccountDesc.Replace("'","''");
						
					// CompanyName and AnalysedBy, which held the consumption labels only in the
					// daily activity branch, are reloaded here with the CrstRpt captions.
					rptVLst.DataDefinition.FormulaFields["CompanyName"].Text = "'"+CompanyName+" "+strCon+"'";
					rptVLst.DataDefinition.FormulaFields["AnalysedBy"].Text = "'"+AnalysedBy+" "+strAna+"'";
					rptVLst.DataDefinition.FormulaFields["Page"].Text = "'"+ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture) +"'";
					rptVLst.DataDefinition.FormulaFields["Of"].Text = "'"+ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) +"'";

					m_flag = true;
					m_crystalReportViewer1.ReportSource = rptVLst;
				}
				// The equipment list has a main report and two subreports, fed from different
				// tables of one DataSet. The main report prints the vehicle counts per equipment
				// type.
				if(UIVehicleReports.m_strSelectedType.Equals(strEqLst))
				{
					m_lblEvaluationMonth.Visible = false; 
					m_cmdMonthValue.Visible = false;
					m_txtEvaluationMonth.Visible = false;
					
					Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["BEL2"]);
				
					DataSet dsEqList = new Dataset5();	//KT_VEHICLE

					BribeRix.RptEquipmentList rptEqList = new BribeRix.RptEquipmentList();
					rptEqList.SummaryInfo.ReportTitle = ResourceHandler.GetValue("EL.Heading"
						,Globals.GetInstance().Culture);

					
					String strSiteID = UIVehicleReports.m_iSiteID;
					String strStartDate = UIVehicleReports.startDate;
					String strEndDate = UIVehicleReports.endDate;

					// GetCEquipmentListCSV is expected to fill the main "KT_VEHICLE" table and the
					// "KT_VEHICLE_DTCO" and "KT_VEHICLE_OTHERS" tables that the subreports use
					// below.
					Int32 iPass = new BOReports().GetCEquipmentListCSV(strSiteID,strStartDate,strEndDate,"S" ,ref dsEqList);						
					rptEqList.SetDataSource(dsEqList.Tables["KT_VEHICLE"]);
						
					// Unlike the other branches, these labels come from GetValue rather than
					// CrystalGetValue before being wrapped in quotes.
					String CrVehicleCode = ResourceHandler.GetValue("EL.VehicleCode",Globals.GetInstance().Culture);
					String CrRegistration = ResourceHandler.GetValue("EL.Registration",Globals.GetInstance().Culture);
					String CrEquipmentCode = ResourceHandler.GetValue("EL.Equipment",Globals.GetInstance().Culture);
					String Crdriver = ResourceHandler.GetValue("EL.Driver",Globals.GetInstance().Culture);
					String CrTachoMeter = ResourceHandler.GetValue("EL.Tachograph",Globals.GetInstance().Culture);
					String CrUsedTacho = ResourceHandler.GetValue("EL.UsedTachograph",Globals.GetInstance().Culture);
					String CrMeasured = ResourceHandler.GetValue("EL.Measuring",Globals.GetInstance().Culture);
					String CrConsumption = ResourceHandler.GetValue("EL.Consumption",Globals.GetInstance().Culture);
					//Heading
					String CrDateList = ResourceHandler.GetValue("CrstRpt.Date",Globals.GetInstance().Culture);
					String CrSiteList = ResourceHandler.GetValue("CrstRpt.Site",Globals.GetInstance().Culture);
					rptEqList.DataDefinition.FormulaFields["Date"].Text = "'"+CrDateList+"'";
					// Site caption written as a Crystal concatenation of two literals, with the
					// escaped site name as the second.
					rptEqList.DataDefinition.FormulaFields["Site"].Text = "'"+CrSiteList+"' + ' ' +'"+sSiteName+"'";
					
					String CrEquipmentTypeTCO = ResourceHandler.GetValue("EL.TCO",Globals.GetInstance().Culture);
					rptEqList.DataDefinition.FormulaFields["EquipmentTypeTCO"].Text = "'"+CrEquipmentTypeTCO+"'";

					rptEqList.DataDefinition.FormulaFields["Vehicle"].Text = "'"+CrVehicleCode+"'";
					rptEqList.DataDefinition.FormulaFields["Registration"].Text = "'"+CrRegistration+"'";
					rptEqList.DataDefinition.FormulaFields["Equipment"].Text = "'"+CrEquipmentCode+"'";
					rptEqList.DataDefinition.FormulaFields["2-Driver"].Text = "'"+Crdriver+"'";
					rptEqList.DataDefinition.FormulaFields["Tachograph"].Text = "'"+CrTachoMeter+"'";
					rptEqList.DataDefinition.FormulaFields["UsedTachograph"].Text = "'"+CrUsedTacho+"'";
					rptEqList.DataDefinition.FormulaFields["Measuring"].Text = "'"+CrMeasured+"'";
					rptEqList.DataDefinition.FormulaFields["Consumption"].Text = "'"+CrConsumption+"'";
					
					CompanyName = ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
					AnalysedBy = ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
							
					String strAna = Globals.GetInstance().UserName.Replace("'","''");
					String strCon = Globals.GetInstance().AccountDesc.Replace("'","''");
						
					rptEqList.DataDefinition.FormulaFields["CompanyName"].Text = "'"+CompanyName+"'"+" + ' '+"+"'"+strCon+"'";
					rptEqList.DataDefinition.FormulaFields["AnalysedBy"].Text = "'"+AnalysedBy+"'"+" + ' '"+"+ '"+strAna+"'";
					rptEqList.DataDefinition.FormulaFields["Page"].Text = "'"+ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+"'" ;
					rptEqList.DataDefinition.FormulaFields["Of"].Text = "'"+ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture)+"'";
					
					#region NEW FEATURE
					// The counts are taken by table position: 0 for TCO, 1 for DTCO, 2 for others.
					// They depend on the table order in the DataSet that Dataset5 and the fill
					// call produce, not on table names.
					Int32 iNoOfTCO = dsEqList.Tables[0].Rows.Count;
					Int32 iNoOfDTCO = dsEqList.Tables[1].Rows.Count;
					Int32 iNoOfOTHERS = dsEqList.Tables[2].Rows.Count;
					String strNoOfOthers=Convert.ToString(iNoOfOTHERS);
					if (iNoOfTCO == 0 & iNoOfDTCO == 0)
					{
						m_flag = true;
					}
					else
					{
						m_flag = true;
					}
					// A count goes in as a quoted string literal, so 3 vehicles gives the formula
					// text '3'.
					rptEqList.DataDefinition.FormulaFields["NoVehOthers"].Text = "'"+strNoOfOthers+"'";
					String strNoOfDTCO = Convert.ToString(iNoOfDTCO);

					String CrEquipmentType = ResourceHandler.CrystalGetValue("ET.EquipType",Globals.GetInstance().Culture);
					String Crtotal = ResourceHandler.CrystalGetValue("DVAP.Total",Globals.GetInstance().Culture);
					String CrTCO = ResourceHandler.CrystalGetValue("EL.DTCO",Globals.GetInstance().Culture);
					String CrDan = ResourceHandler.CrystalGetValue("TITLE.DTCO",Globals.GetInstance().Culture);
					String CrTan = ResourceHandler.CrystalGetValue("TITLE.TCO",Globals.GetInstance().Culture);
					String CrNoOfVehicle=ResourceHandler.CrystalGetValue("ET.NoVehicle",Globals.GetInstance().Culture);
					String CrEquipmentVersion=ResourceHandler.CrystalGetValue("Report.SoftwareVer",Globals.GetInstance().Culture);
					String CrEquipmentWorkShop=ResourceHandler.CrystalGetValue("ET.WorkshopName",Globals.GetInstance().Culture);
					String CrEquipmentApproval=ResourceHandler.CrystalGetValue("ET.ApprovalN",Globals.GetInstance().Culture);
					String CrEquipmentAuthoInst=ResourceHandler.CrystalGetValue("ET.AuthorizedS",Globals.GetInstance().Culture);
					String CrEquipmentDistributor=ResourceHandler.CrystalGetValue("ET.ManufacturerN",Globals.GetInstance().Culture);

					// OpenSubreport is called by name for each assignment; each call returns the
					// subreport named "RptEquipmentDTCO" in the main report, and that subreport's
					// own formula fields are then set.
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["VehicleC"].Text ="'"+CrVehicleCode+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["VehicleR"].Text = "'"+CrRegistration+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["EquipmentC"].Text ="'"+CrEquipmentCode+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["Consumption"].Text = "'"+CrConsumption+"'";
					
					
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["EquipmentDTCO"].Text = "'"+CrTCO+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["SoftwareN"].Text = "'"+CrEquipmentVersion+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["WorkShopN"].Text = "'"+CrEquipmentWorkShop+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["ApprovalN"].Text = "'"+CrEquipmentApproval+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["AuthorizedS"].Text = "'"+CrEquipmentAuthoInst+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["MAnufacturerN"].Text = "'"+CrEquipmentDistributor+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["NoVehicle"].Text ="'"+Crtotal+"'";
					rptEqList.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["NoVehicleDTCO"].Text = "'"+iNoOfDTCO+"'";
					// The DTCO subreport is bound to its own table. Binding the main report
					// earlier does not supply subreport data.
					rptEqList.OpenSubreport("RptEquipmentDTCO").SetDataSource(dsEqList.Tables["KT_VEHICLE_DTCO"]);
						
					// The "RptEquipmentothers" subreport is bound to "KT_VEHICLE_OTHERS" before
					// its labels are set; for Crystal the order of binding and formula setting
					// does not matter before display.
					rptEqList.OpenSubreport("RptEquipmentothers").SetDataSource(dsEqList.Tables["KT_VEHICLE_OTHERS"]);
					rptEqList.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["VehicleC"].Text = "'"+CrVehicleCode+"'";
					rptEqList.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["VehicleR"].Text = "'"+CrRegistration+"'";
					rptEqList.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["EquipmentC"].Text = "'"+CrEquipmentCode+"'";
					rptEqList.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["EquipmentType"].Text = "'"+CrEquipmentType+"'";
					rptEqList.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["Total"].Text = "'"+Crtotal+"'";
					
					// Formula names here include colons ("TCO:", "DTCO:"), exactly as they are
					// named in the report definition.
					rptEqList.DataDefinition.FormulaFields["TCO:"].Text = "'"+CrTan+"'";
					rptEqList.DataDefinition.FormulaFields["DTCO:"].Text = "'"+CrDan+"'";
					rptEqList.DataDefinition.FormulaFields["NoVehicle"].Text = "'"+Crtotal+"'";
					rptEqList.DataDefinition.FormulaFields["NoVehicleDTCO"].Text = "'"+iNoOfDTCO+"'";
					rptEqList.DataDefinition.FormulaFields["NoVehicleTCO"].Text = "'"+iNoOfTCO+"'";
					#endregion

					m_flag = true;
					m_crystalReportViewer1.ReportSource = rptEqList;
				}
				// Builds the vehicle activity protocol from chart history. The selected vehicles
				// are turned into one SQL-style list of Unicode literals, and the report's labels
				// depend on the distance setting.
				if(UIVehicleReports.m_strSelectedType.Equals(strVAP))
				{
					Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VAHP2"]);
						
					DataSet ds = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.dsVehActHstP();
					BribeRix.RptVehActHstP rptVAHP = new BribeRix.RptVehActHstP();

					String sSiteNam = UIVehicleReports.m_strSiteName.Replace("'","''");
					String strGrpTyp = "S";
					String strfDate = UIVehicleReports.startDate;
					String strtDate = UIVehicleReports.endDate;
					String strDateForm = UIVehicleReports.m_strDateFormat;	
					String strRepTyp = UIVehicleReports.m_strSelectedType;
					String[] strVehLists = UIVehicleReports.strVehicleList;

					String strVAHP = ResourceHandler.CrystalGetValue("VehicleReport.VehicleActivityProtocol"
						,Globals.GetInstance().Culture) ;
					String strVAHHP = ResourceHandler.CrystalGetValue("VehicleReport.VehicleActivityHistoricalProtocol"
						,Globals.GetInstance().Culture) ;
					
					Int32 iPass = 0;
					// With an empty vehicle list nothing is fetched or shown, and m_flag keeps the
					// true set before the report branches.
					if (strVehLists.Length > 0)
					{
						String strVehList1 = null;

						// Builds a comma-separated list of N'…' literals with apostrophes doubled.
						// ["A1","B'2"] becomes N'A1',N'B''2'. Starting from null is fine, because
						// null + string in C# yields the string.
						for(Int32 i=0;i<strVehLists.Length;i++)
						{
							strVehList1 = strVehList1 + "N'"+strVehLists[i].Replace("'","''") + "'";
							if (i != strVehLists.Length - 1)
							{
								strVehList1 += ",";
							}
						}
						// Here the start date comes before the end date, followed by the quoted
						// vehicle list, the report type and the date format. The result fills
						// "KT_CHART_HISTORY" by reference.
						iPass = new BOReports().GetCVehicleActHistoricalP(strfDate,strtDate,strVehList1,strRepTyp,strDateForm,ref ds);
						if (iPass != 0)
						{
							m_flag = false;
						}

						if (iPass == 0)
						{
							// An empty history table ends the constructor with m_flag false. As in
							// the daily activity branch, this also skips the screen scaling.
							if (ds.Tables["KT_CHART_HISTORY"].Rows.Count == 0) 
							{
								m_flag = false;
								return;
							}

							rptVAHP.SetDataSource(ds.Tables["KT_CHART_HISTORY"]);
							// The status caption depends on the chosen date format. This branch
							// compares with "ActivityDateDR.True", while the daily activity branch
							// uses "ActivityDateVR.True".
							if (strDateForm.Equals(ResourceHandler.GetValue("ActivityDateDR.True"
								,Globals.GetInstance().Culture)))
							{
								rptVAHP.DataDefinition.FormulaFields["status"].Text = "'"+ResourceHandler.CrystalGetValue(
									"DDAP.StatusFlagAct",Globals.GetInstance().Culture) +"'";
							}
							if (strDateForm.Equals(ResourceHandler.GetValue("DateOfChart.True"
								,Globals.GetInstance().Culture)))
							{
								rptVAHP.DataDefinition.FormulaFields["status"].Text = "'"+ResourceHandler.CrystalGetValue(
									"DDAP.StatusFlagStDt",Globals.GetInstance().Culture)+"'";
							}
							if (strDateForm.Equals(ResourceHandler.GetValue("ReadingDate.True"
								,Globals.GetInstance().Culture)))
							{
								rptVAHP.DataDefinition.FormulaFields["status"].Text = "'"+ResourceHandler.CrystalGetValue(
									"DDAP.StatusFlagRdt",Globals.GetInstance().Culture)+"'";
							}

							// strGrpTyp is fixed to "S" a few lines above, so the Site caption is
							// always used here and the Group caption is not reached.
							String strSiteLabel;
							if (strGrpTyp == "S")
								strSiteLabel = ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
							else
								strSiteLabel = ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);

							String strAna = Globals.GetInstance().UserName.Replace("'","''");
							String strCon = Globals.GetInstance().AccountDesc.Replace("'","''");
						
							string CrstPage = ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture) ;
							string CrstOf = ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) ;
							string CrstFrom= ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+
								strfDate+" "+
								ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+
								strtDate;
							string CrstTo= ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture);
							// For example, "Totals for" + " " + start + " " + "to" + " " + end
							// gives one caption for the totals section, built like the From
							// caption above.
							string CrstTotalsFor= ResourceHandler.CrystalGetValue(
								"VAHP.TotalsFor",Globals.GetInstance().Culture)+" "+
								strfDate+" "+
								ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+
								strtDate;

							rptVAHP.DataDefinition.FormulaFields["Page"].Text = "'"+CrstPage +"'";
							rptVAHP.DataDefinition.FormulaFields["Of"].Text = "'"+CrstOf +"'";

							String strCompanyName;
							strCompanyName = ResourceHandler.CrystalGetValue(
								"CrstRpt.CompanyName",Globals.GetInstance().Culture);
							rptVAHP.DataDefinition.FormulaFields["CompanyName"].Text = "'"+strCompanyName+"' +' '+'"+strCon+"'";
							rptVAHP.DataDefinition.FormulaFields["From"].Text = "'"+CrstFrom+"'";
							rptVAHP.DataDefinition.FormulaFields["To"].Text = "'"+CrstTo+"'";
							rptVAHP.DataDefinition.FormulaFields["FromDate"].Text = "'"+strfDate+"'";
							rptVAHP.DataDefinition.FormulaFields["ToDate"].Text = "'"+strtDate+"'";

							String strRegNo = ResourceHandler.CrystalGetValue(
								"VAHP.RegistrationNo",Globals.GetInstance().Culture);
							rptVAHP.DataDefinition.FormulaFields["RegistrationNo"].Text = "'"+strRegNo+"'";
							
							String strvehCode= ResourceHandler.GetValue("VAHP.CrystalGetValue",Globals.GetInstance().Culture);
							rptVAHP.DataDefinition.FormulaFields["VehCode"].Text = "'"+strvehCode+"'";

							// Site formula in the two-literal form, with the escaped name from
							// sSiteNam.
							rptVAHP.DataDefinition.FormulaFields["Site"].Text = "'"+strSiteLabel+"' +' '+'"+sSiteNam+"'";
							rptVAHP.DataDefinition.FormulaFields["Date"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.Date",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["ShftStart"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.ShiftStart",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["ShftEnd"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.ShiftEnd",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["Total"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.Total",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["DrvTime"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.DrivingTime",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["NonDrvTime"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.NonDrivingTime",Globals.GetInstance().Culture)+"'";
							rptVAHP.DataDefinition.FormulaFields["DrvName"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.DriverName",Globals.GetInstance().Culture)+"'";
							rptVAHP.DataDefinition.FormulaFields["Distance"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.Distance",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["AvgSpd"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.AvgSpeed",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["FuelCons"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.FuelCons",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["AvgCons"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.AvgCons",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["SubTotal"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.Totals",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["DailyAvg"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.DailyAvg",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["Days"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.Days",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["TotalsFor"].Text = "'"+CrstTotalsFor+"'";
							rptVAHP.DataDefinition.FormulaFields["ShiftTime"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.ShiftTime",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["DrivingTime"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.DrivingTimeS",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["SDistance"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.DistanceS",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["AverageSpeed"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.AverageSpeed",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["FuelConsumption"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.FuelConsumption",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["AverageConsumption"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.AvgConsumption",Globals.GetInstance().Culture)+"'";
							rptVAHP.DataDefinition.FormulaFields["NonDrivingTime"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.NonDrivingTimeS",Globals.GetInstance().Culture)+"'";
							rptVAHP.DataDefinition.FormulaFields["DrvTmPerShft"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.DrvTmPerShift",Globals.GetInstance().Culture)+"'";
							rptVAHP.DataDefinition.FormulaFields["DrvTmPerDay"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.DrvTmPerDay",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["NoOfDays"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.NoOfDays",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["UsagePerDay"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.UsagePerDay",Globals.GetInstance().Culture) +"'";
							rptVAHP.DataDefinition.FormulaFields["NoOfDrivers"].Text = "'"+ ResourceHandler.CrystalGetValue(
								"VAHP.No.OfDrivers",Globals.GetInstance().Culture) +"'";

							String strKM=null;
							String strKMPerHr=null;
							String strLitr=null;
							String strKMPerLit=null;

							// In this report the Distance setting alone decides all four unit
							// captions. "Km" gives kilometre, km/h, litre and litres-per-kilometre
							// captions; any other value gives the mile, mph, gallon and
							// gallons-per-mile set. The Volume and Speed settings are not
							// consulted here.
							string strDist = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
							if (strDist == "Km")
							{
								strKM = ResourceHandler.CrystalGetValue("VAHP.Km",Globals.GetInstance().Culture);
								strKMPerHr=ResourceHandler.CrystalGetValue(
									"VAHP.KmPerHr",Globals.GetInstance().Culture);
								
								strLitr= ResourceHandler.CrystalGetValue(
									"VAHP.Litre",Globals.GetInstance().Culture);

								strKMPerLit= ResourceHandler.CrystalGetValue(
									"VAHP.ConsLPK",Globals.GetInstance().Culture);
							}
							else
							{
								strKM = ResourceHandler.CrystalGetValue(
									"VAHP.Miles",Globals.GetInstance().Culture);
								strKMPerHr=ResourceHandler.CrystalGetValue(
									"VAHP.MPerHr",Globals.GetInstance().Culture);
								strLitr= ResourceHandler.CrystalGetValue(
									"VAHP.Gallon",Globals.GetInstance().Culture);
								strKMPerLit= ResourceHandler.CrystalGetValue(
									"VAHP.ConsGPM",Globals.GetInstance().Culture);
							}

							rptVAHP.DataDefinition.FormulaFields["Km"].Text = "'"+strKM+"'";
							rptVAHP.DataDefinition.FormulaFields["KmPerHr"].Text = "'"+strKMPerHr+"'";
							rptVAHP.DataDefinition.FormulaFields["Litre"].Text = "'"+strLitr+"'";
							rptVAHP.DataDefinition.FormulaFields["LPer100Km"].Text = "'"+strKMPerLit+"'";

							rptVAHP.DataDefinition.FormulaFields["AnalysedBy"].Text = "'"+ResourceHandler.CrystalGetValue(
								"CrstRpt.AnalysedBy",Globals.GetInstance().Culture)+"'+' '+'"+strAna+"'";
							rptVAHP.DataDefinition.FormulaFields["ReportDate"].Text = "'"+ResourceHandler.CrystalGetValue(
								"CrstRpt.Date",Globals.GetInstance().Culture) +"'";
							// "Name" gets the escaped account description alone, without the
							// company caption.
							rptVAHP.DataDefinition.FormulaFields["Name"].Text = "'"+strCon+"'";

							// The title is replaced only when the selected type equals the
							// Crystal-formatted activity-protocol name. Otherwise the report keeps
							// the title stored in its definition.
							if (strRepTyp.Equals(strVAHP))
							{
								rptVAHP.SummaryInfo.ReportTitle = ResourceHandler.GetValue("VAP.Heading"
									,Globals.GetInstance().Culture);
							}
							m_crystalReportViewer1.ReportSource = rptVAHP;
							m_flag = true;

						}
						else
						{
							m_flag = false;
						}
					}
				}
				// The remaining report types are delegated to private helpers. These read the
				// instance fields set at the start of the try block, and each one sets the viewer
				// source and m_flag itself.
				if(UIVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue(
					"VehicleReport.DetailedVehicleSpeedProtocol",Globals.GetInstance().Culture)))
				{
					VehSpeedProtocol();
				}
				if(UIVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue(
					"VehicleReport.VehicleStatusProtocol",Globals.GetInstance().Culture)))
				{
					VehStatusProtocol();
				}
				if(UIVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue(
					"VehicleReport.VehicleActivitySummary",Globals.GetInstance().Culture)))
				{
					VehicleActivitySummary();
				}
				if(UIVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue(
					"VehicleReport.DetailedVehicleSpeedProfile",Globals.GetInstance().Culture)))
				{
					VehSpeedProfile();
				}
				if(UIVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue(
					"VehicleReport.DetailedVehicleRPMProfile",Globals.GetInstance().Culture)))
				{
					VehRPMProfile();
				}
				if(UIVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue(
					"VehicleReport.VehicleOverspeedingProtocol",Globals.GetInstance().Culture)))
				{
					VehicleOverSpeedingProtocol();
				}
				// Scales the viewer from a 1024×768 design size to the primary screen. At
				// 1280×1024 the factors are 1.25 and about 1.333, so the 825×600 viewer becomes
				// about 1031×800, and its location scales too. A 1024×768 screen leaves it
				// unchanged.
				Double iXsize;
				Double iYSize;
				iXsize = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
				iYSize = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			
				((Control) m_crystalReportViewer1).Scale (new System.Drawing.SizeF((Single)(iXsize/1024),(Single)(iYSize/768)));	
			}
			catch(Exception err)
			{
				// The log entry records only the exception message; the user sees the localized
				// generic report error, not the details.
				Logger.GetInstance().Log( "Error: " + err.Message, "UIVehicleCrystalReport", "UIVehicleCrystalReport");
				MessageBox.Show( ResourceHandler.GetValue("Reports.Error" 
					,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			#endregion

		}

		#endregion

		#region BPFC: VehSpeedProtocol()

		/// <summary>
		/// Daily speed protocol. UIVehicleReportsModule fills the report object passed by
		/// reference, using the stored dates, report type, the static type-of-report value, the
		/// vehicle list, escaped site name, numeric site id and selection flag. A return value of 0
		/// means the report is ready to show.
		/// </summary>
		private void VehSpeedProtocol()
		{
			String[] strVehList = UIVehicleReports.strVehicleList; 
			String stTypeOfReport = UIVehicleReports.m_strTypeOfReport ;
			
			strSiteNameRPT = UIVehicleReports.m_strSiteName ;

			BribeRix.RptDailyVehicleSpeedProtocol rptDailyVehSpeedTCO = new
				BribeRix.RptDailyVehicleSpeedProtocol();
			UIVehicleReportsModule objUIVehicleReportsModule = new UIVehicleReportsModule();
			
			// The site name is read again and escaped here, replacing the unescaped copy stored
			// two statements earlier.
			strSiteNameRPT = UIVehicleReports.m_strSiteName.Replace("'","''");
			// Cleared before the call so that m_flag is true only when the module returns 0.
			m_flag = false;
			
			if (objUIVehicleReportsModule.DailyVehicleSpeedProtocol(strStDate,strEdDate,strRptType,
				stTypeOfReport,strVehList,"S",strSiteNameRPT,m_iSiteId,bSelectInd,ref rptDailyVehSpeedTCO).Equals(0))
			{
				m_crystalReportViewer1.ReportSource = rptDailyVehSpeedTCO;
				m_flag = true;
			}
			else
			{
				m_flag = false;
			}
		}

		#endregion

		#region BPFC: VehicleOverSpeedingProtocol()

		/// <summary>
		/// Overspeeding protocol for the selected vehicles. It also switches the help context to
		/// the "VOSP1" topic.
		/// </summary>
		private void VehicleOverSpeedingProtocol()
		{
			String stTypeOfReport = UIVehicleReports.m_strTypeOfReport;
			String[] strVehList = UIVehicleReports.strVehicleList; 
			strSiteNameRPT = UIVehicleReports.m_strSiteName.Replace("'","''");

			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VOSP1"]);
			BribeRix.rptVehicleOverSpeed rptVOSP = new BribeRix.rptVehicleOverSpeed();
			UIVehicleReportsModule objUIVehicleReportsModule = new UIVehicleReportsModule();
			
			// An empty vehicle list skips the call and leaves both the viewer and m_flag
			// unchanged. On success only the viewer source is set, so m_flag keeps its earlier
			// value.
			if (strVehList.Length > 0)
			{
				if (objUIVehicleReportsModule.VehicleOverSpeedProtocol(strStDate,strEdDate,strVehList,"S",strSiteNameRPT,ref rptVOSP).Equals(0))
				{
					m_crystalReportViewer1.ReportSource = rptVOSP;
				}
				else
				{
					m_flag = false;
				}
			}
		}

		#endregion

		#region BPFC: VehSpeedProfile()

		/// <summary>
		/// Speed profile. It follows the same steps as VehSpeedProtocol, but the module call is
		/// made before m_flag is cleared, so a call that throws leaves m_flag as it was.
		/// </summary>
		private void VehSpeedProfile()
		{
			String[] strVehList = UIVehicleReports.strVehicleList; 
			String stTypeOfReport = UIVehicleReports.m_strTypeOfReport ;

			strSiteNameRPT = UIVehicleReports.m_strSiteName.Replace("'","''");

			BribeRix.RptDailyVehicleSpeedProfile rptDailyVehSpeedTCO = new
				BribeRix.RptDailyVehicleSpeedProfile();
			UIVehicleReportsModule objUIVehicleReportsModule = new UIVehicleReportsModule();

			Int32 iPass = objUIVehicleReportsModule.DailyVehicleSpeedProfile(strStDate,strEdDate,
				strRptType,stTypeOfReport,strVehList,"S",strSiteNameRPT,m_iSiteId,bSelectInd,ref rptDailyVehSpeedTCO);
			m_flag = false;
			if (iPass.Equals(0))
			{
				m_crystalReportViewer1.ReportSource = rptDailyVehSpeedTCO;
				m_flag = true;
			}
			else
			{
				m_flag = false;
			}
		}
		#endregion
		
		#region RPFC : Method - VehRPMProfile

		/// <summary>
		/// RPM profile, built in the same way as the speed profile: same arguments, a different
		/// report class and module method, and m_flag true only on a 0 result.
		/// </summary>
		private void VehRPMProfile()
		{
			String[] strVehList = UIVehicleReports.strVehicleList; 
			String stTypeOfReport = UIVehicleReports.m_strTypeOfReport ;

			strSiteNameRPT = UIVehicleReports.m_strSiteName.Replace("'","''");

			BribeRix.RptDailyVehicleRPMProfile rptDailyVehRPMTCO = new BribeRix.RptDailyVehicleRPMProfile();
			UIVehicleReportsModule objUIVehicleReportsModule = new UIVehicleReportsModule();

				
			Int32 iPass = objUIVehicleReportsModule.DailyVehicleRPMProfile(strStDate,strEdDate,
				strRptType,stTypeOfReport,strVehList,"S",strSiteNameRPT,m_iSiteId,bSelectInd,ref rptDailyVehRPMTCO);
			m_flag = false;
			if (iPass.Equals(0))
			{
				m_crystalReportViewer1.ReportSource = rptDailyVehRPMTCO;
				m_flag = true;
			}
			else
			{
				m_flag = false;
			}
		}
		#endregion

		#region RPFC : Method - m_cmdBack_Click

		/// <summary>
		/// Returns to the report selection screen by creating a fresh UIVehicleReports and
		/// attaching it to the host window and panels stored by AttachToContentPanel. It therefore
		/// relies on AttachToContentPanel having run first.
		/// </summary>
		private void m_cmdBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Only the content panel is cleared here before the reports screen attaches itself
				// to the same three host panels.
				m_PanelContent.Controls.Clear();
				UIVehicleReports obj=new UIVehicleReports();
				obj.AttachToContentPanel( m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier );
				
				Cursor.Current = Cursors.Default;
			}
			catch(Exception exe)
			{
				// Failures while rebuilding the selection screen are logged and shown as the
				// common error. The wait cursor is reset only on the success path.
				Logger.GetInstance().Log( "Error: " + exe.Message, "m_cmdBack_Click", "UIVehicleCrystalReports");
				MessageBox.Show( ResourceHandler.GetValue("Forms.CommonError" 
					,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region BPFC: VehStatusProtocol()

		/// <summary>
		/// Status protocol. It uses the date format copied into strdateFormat by the constructor,
		/// and the module fills the report by reference with the dates, site name, "S" code and
		/// vehicle list.
		/// </summary>
		private void VehStatusProtocol()
		{
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["CVG"]);

			String[] strVehList = UIVehicleReports.strVehicleList; 
			
			strSiteNameRPT = UIVehicleReports.m_strSiteName.Replace("'","''");
				
			BribeRix.RptVehStatusProtocol rptVStatus = new BribeRix.RptVehStatusProtocol();
			UIVehicleReportsModule objUIVehicleReportsModule = new UIVehicleReportsModule();

			// A result of 0 assigns the report and sets m_flag true; any other result leaves the
			// viewer unchanged and m_flag false.
			Int32 iPass = objUIVehicleReportsModule.VehicleStatusProtocol(strStDate,strEdDate,strdateFormat,strSiteNameRPT,"S",strVehList,ref rptVStatus);

			if (iPass == 0)
			{
				m_flag = true;
				m_crystalReportViewer1.ReportSource = rptVStatus;
			}
			else
			{
				m_flag = false;
			}

		}
		#endregion

		#region BPFC: VehicleActivitySummary()

		/// <summary>
		/// Activity summary. It is set up like VehStatusProtocol and uses the same "CVG" help
		/// topic, but it refreshes the date-format field from UIVehicleReports before the call.
		/// </summary>
		private void VehicleActivitySummary()
		{
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["CVG"]);
			
			String[] strVehList = UIVehicleReports.strVehicleList; 
				
			strSiteNameRPT = UIVehicleReports.m_strSiteName.Replace("'","''");
			strdateFormat = UIVehicleReports.m_strDateFormat;

			BribeRix.RptVehActivitySummary rptVAct = new BribeRix.RptVehActivitySummary();
			UIVehicleReportsModule objUIVehicleReportsModule = new UIVehicleReportsModule();

			Int32 iPass = objUIVehicleReportsModule.VehicleActSummary(strStDate,strEdDate,strdateFormat,strSiteNameRPT,"S",strVehList,ref rptVAct);

			if (iPass == 0)
			{
				m_flag=true;
				m_crystalReportViewer1.ReportSource = rptVAct;
			}
			else
			{
				m_flag = false;
			}
		
		}
		#endregion

		#region
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "UIVehicleCrystalReport";
			this.Load += new System.EventHandler(this.UIVehicleCrystalReport_Load);
		
		}
		#endregion

		#region RPFC : Method - VehicleDriverActivity()

		/// <summary>
		/// Vehicle and driver activity list. It reads dates, site name and vehicle list straight
		/// from UIVehicleReports instead of the instance fields, and hides the evaluation-month
		/// controls as the list reports do.
		/// </summary>
		private void VehicleDriverActivity()
		{
			m_lblEvaluationMonth.Visible = false; 
			m_cmdMonthValue.Visible = false;
			m_txtEvaluationMonth.Visible = false;
			
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VADAR"]);
			
			String stDate  = UIVehicleReports.startDate;
			String endDate  = UIVehicleReports.endDate;
			String sSiteName = UIVehicleReports.m_strSiteName.Replace("'","''");
			String[] sVehicleCode  = UIVehicleReports.strVehicleList;
				
			BribeRix.RptVehicleActivityList objrptVehicleList = new BribeRix.RptVehicleActivityList();
			
			UIVehicleReportsModule objbl = new UIVehicleReportsModule();

			// The report object is passed without ref, so the module works on this same instance,
			// and it is the one later given to the viewer. A result of 0 means success.
			Int32 iPass = objbl.VehicleDriverActivity(stDate,endDate,sVehicleCode,"S",sSiteName,objrptVehicleList);
			if ( iPass == 0 )
			{
				m_flag = true;
				m_crystalReportViewer1.ReportSource = objrptVehicleList;
			}
			else
			{
				m_flag = false;
			}
		}
		#endregion

		private void UIVehicleCrystalReport_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
