/*
 * Builds and shows one Crystal Reports vehicle report, chosen on an earlier screen. The
 * constructor lays out the controls and copies the selection from static fields of
 * UICVehicleReports into instance fields. It then compares the selected report name with localized
 * report names and calls each matching builder method. A builder queries the data, fills the
 * report's data source and caption formula fields, and assigns the report to the viewer. Builders
 * and the constructor's catch signal a failed or empty build through the static m_flag.
 * AttachToContentPanel moves the viewer and header controls into the main window's panels, and the
 * Back button puts a new UICVehicleReports screen in their place.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UICVehicleCrystalReport.
	/// </summary>
	public class UICVehicleCrystalReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Header controls. The month label, month text box and change-month button are hidden by
		/// several builders. The site label and site combo only display the current selection.
		/// </summary>
		internal System.Windows.Forms.Label m_lblEvaluationMonth;
		internal System.Windows.Forms.Label		m_lblSite;
		internal System.Windows.Forms.ComboBox		m_cboSite;
		/// <summary>
		/// Private, unlike its neighbours, but it is still moved into the main window's header
		/// panel by AttachToContentPanel like the others.
		/// </summary>
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		internal System.Windows.Forms.Button m_cmdMonthValue;
		internal System.Windows.Forms.Button	m_cmdBack;
		/// <summary>
		/// These panels hold the header and navigation controls while the form lays itself out.
		/// AttachToContentPanel later moves those controls into the main window's panels, so these
		/// two panels only matter inside this form.
		/// </summary>
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		/// <summary>
		/// Each builder replaces this viewer's ReportSource with its own report object. Until that
		/// happens the viewer points at rptEquipLst.
		/// </summary>
		private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer;
		/// <summary>
		/// These two report instances are created with the form, but every builder creates its own
		/// new report object instead. So these carry only print settings and the viewer's initial
		/// ReportSource.
		/// </summary>
		private BribeRix.RptVehicleList rptVehLst;
		private BribeRix.RptEquipmentList rptEquipLst;


		/// <summary>
		/// The main window form.
		/// </summary>
		private MainWindow m_AppWindow = null;
		/// <summary>
		/// The content panel com[ing from the mainwindow form
		/// </summary>
		private System.Windows.Forms.Panel m_PanelContent = null;
		/// <summary>
		/// The content panel com[ing from the mainwindow form
		/// </summary>
		private System.Windows.Forms.Panel m_PanelContentNavigation = null;
		/// <summary>
		/// The content panel com[ing from the mainwindow form
		/// </summary>
		private System.Windows.Forms.Panel m_PanelCountryIdentifier = null;

		/// <summary>
		/// Hashtable that consists all the evaluation information
		/// </summary>
		Hashtable HtGlobal=new Hashtable();
		/// <summary>
		/// The selection values are copied once in the constructor from the static fields of
		/// UICVehicleReports, before any builder runs. The builders that read these fields rely on
		/// that order. strSiteGroup and strSiteName hold their values with single quotes doubled.
		/// </summary>
		string	strSiteGroup=null;
		/// <summary>
		/// Vehicle registrations from UICVehicleReports.strVehicleList. VehActSummary,
		/// VehStatusProtocol and the speed and RPM builders pass this array on as it is.
		/// </summary>
		string [] strVehRegCode=null;
		string strStDate=null;
		string strEdDate=null;
		/// <summary>
		/// Holds UICVehicleReports.m_strDateFormat, the chosen date basis, which the delegating
		/// builders pass on as the report type argument.
		/// </summary>
		string strRptType=null;
		string strSiteName=null;
		/// <summary>
		/// Holds UICVehicleReports.strRptName, which the speed and RPM builders forward to tell
		/// their report variants apart.
		/// </summary>
		string	strRptName=null;
		/// <summary>
		/// Copied from UICVehicleReports.m_bIndCheck and forwarded unchanged to the speed profile,
		/// RPM profile and speed protocol builders.
		/// </summary>
		bool	bSelectInd=false;
		/// <summary>
		/// Site id parsed from the string UICVehicleReports.m_iSiteID in the constructor. It stays
		/// 0 until then and is forwarded by the speed and RPM builders.
		/// </summary>
		int		m_iSiteId=0;

		/// <summary>
		/// Does all of this screen's work: it lays out the controls, reads the selection and builds
		/// the report at once. So a new instance already holds its finished report before
		/// AttachToContentPanel places it. Only the part from the try block onward is guarded. An
		/// exception in the layout code above it, such as from a missing icon file, leaves the
		/// constructor unhandled.
		/// </summary>
		public UICVehicleCrystalReport()
		{
			System.Resources.ResourceManager objResources = new System.Resources.ResourceManager(typeof(UIVehicleCrystalReport));
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.m_cmdBack = new System.Windows.Forms.Button();
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			this.m_cmdMonthValue = new System.Windows.Forms.Button();
			this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
			this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
			this.m_lblSite = new System.Windows.Forms.Label();
			this.m_cboSite = new System.Windows.Forms.ComboBox();
			this.m_crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.rptVehLst = new BribeRix.RptVehicleList();
			this.rptEquipLst = new BribeRix.RptEquipmentList();
			this.panelContentNavBar.SuspendLayout();
			this.panelCountryIdentifier.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContentNavBar
			// 
			
			this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
			// The Back button lives on the navigation bar panel here and is moved alone into the
			// main window's navigation panel later.
			this.panelContentNavBar.Controls.Add(this.m_cmdBack);
			this.panelContentNavBar.Location = new System.Drawing.Point(144, 88);
			this.panelContentNavBar.Name = "panelContentNavBar";
			this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			this.panelContentNavBar.TabIndex = 37;
			// 
			// m_cmdBack
			// 

			this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdBack.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
				(float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]),
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The icon path is IconLocation joined directly with a file name, so IconLocation must
			// already end with a path separator. If the file is missing, the Bitmap constructor
			// throws, and this code runs before the try block.
			this.m_cmdBack.Image = new Bitmap (System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation)+"ARW04LT.ICO");
			this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdBack.Location = new System.Drawing.Point(16, 7);
			this.m_cmdBack.Name = "m_cmdBack";
			this.m_cmdBack.Size = new System.Drawing.Size(86, 40);

			this.m_cmdBack.TabIndex = 15;
			// Button text, like every caption on this screen, is looked up by resource key for the
			// culture held in Globals.
			this.m_cmdBack.Text = ResourceHandler.GetValue("VehicleCrystalReport.Back", Globals.GetInstance().Culture);
			this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// The click handler relies on the panels that AttachToContentPanel stores. A click
			// before that call ends in the handler's catch.
			this.m_cmdBack.Click += new System.EventHandler(this.m_cmdBack_Click);
			// 
			// panelCountryIdentifier
			// 
			this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
			// The change-month button, month text box, month label, site label and site combo sit
			// side by side in the header strip. The Location values below order them from left to
			// right.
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
			// Same icon path rule as for the Back button. A missing image file throws here,
			// outside the try block.
			this.m_cmdMonthValue.Image = new Bitmap (System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation)+"Change Month.JPG");
			this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
			this.m_cmdMonthValue.Name = "m_cmdMonthValue";
			this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
			this.m_cmdMonthValue.TabIndex = 19;
			this.m_cmdMonthValue.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
			(float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// FontColour entries are cast straight to Color, so the table must hold a Color value
			// under this key or the cast throws.
			this.m_cmdMonthValue.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["CountryIdentifier"];
		
			// 
			// m_txtEvaluationMonth
			// 
			this.m_txtEvaluationMonth.Enabled = false;
			this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			this.m_txtEvaluationMonth.TabIndex = 18;
			this.m_txtEvaluationMonth.Text = "";
			this.m_txtEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtEvaluationMonth.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["CountryIdentifier"];
		
			// 
			// m_lblEvaluationMonth
			// 
			this.m_lblEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			this.m_lblEvaluationMonth.TabIndex = 17;
			// Caption text is looked up per culture, so the label's width of 113 must fit the
			// longest translation before it is clipped.
			this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("VehicleCrystalReport.EvaluationMonth", Globals.GetInstance().Culture);
			this.m_lblEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblEvaluationMonth.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["CountryIdentifier"];
			this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_lblSite
			// 
			this.m_lblSite.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblSite.Location = new System.Drawing.Point(407, 13);
			this.m_lblSite.Name = "m_lblSite";
			this.m_lblSite.Size = new System.Drawing.Size(115, 17);
			this.m_lblSite.TabIndex = 16;
			// This label heads the site combo, and its caption comes from the SelectionCriteria
			// key.
			this.m_lblSite.Text = ResourceHandler.GetValue("VehicleCrystalReport.SelectionCriteria", Globals.GetInstance().Culture);
			this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cboSite
			// 
			this.m_cboSite.Enabled = false;
			this.m_cboSite.Font = new System.Drawing.Font( System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cboSite.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["CountryIdentifier"];
			this.m_cboSite.ItemHeight = 16;
			this.m_cboSite.Location = new System.Drawing.Point(522, 10);
			this.m_cboSite.Name = "m_cboSite";
			this.m_cboSite.Size = new System.Drawing.Size(132, 24);
			this.m_cboSite.TabIndex = 15;
			
			// 
			// m_crystalReportViewer
			// 
			this.m_crystalReportViewer.ActiveViewIndex = -1;
			this.m_crystalReportViewer.Location = new System.Drawing.Point(10, 10);
			this.m_crystalReportViewer.Name = "m_crystalReportViewer";
			// This is the initial report, shown until a builder assigns its own. It is also what
			// remains if the selected name matches none of the names tested below, or if a builder
			// fails before assigning.
			this.m_crystalReportViewer.ReportSource = rptEquipLst;
			this.m_crystalReportViewer.Size = new System.Drawing.Size(825, 600);
			this.m_crystalReportViewer.TabIndex = 39;
			// Hides the group tree and also the button that would toggle it back on.
			this.m_crystalReportViewer.ShowGroupTreeButton = false;
		     this.m_crystalReportViewer.DisplayGroupTree = false;

			// The same Zoom call is repeated in AttachToContentPanel after the viewer has moved to
			// the content panel.
			this.m_crystalReportViewer.Zoom(1);
			// 
			// rptVehLst
			// 
			this.rptVehLst.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
			this.rptVehLst.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
			this.rptVehLst.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Upper;
			this.rptVehLst.PrintOptions.PrinterDuplex = CrystalDecisions.Shared.PrinterDuplex.Default;
			// 
			// rptEquipLst
			// 
			this.rptEquipLst.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
			this.rptEquipLst.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
			this.rptEquipLst.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Upper;
			this.rptEquipLst.PrintOptions.PrinterDuplex = CrystalDecisions.Shared.PrinterDuplex.Default;
			// 
			// UICVehicleCrystalReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(816, 585);
			// Adds the viewer and both panels to the form itself. AttachToContentPanel reparents
			// the viewer and the header and navigation controls, because adding a control to
			// another container removes it from this one.
			this.Controls.Add(this.m_crystalReportViewer);
			this.Controls.Add(this.panelContentNavBar);
			this.Controls.Add(this.panelCountryIdentifier);
			this.Name = "UICVehicleCrystalReport";
			this.Text = "KISCAN";  
			// The form maximizes if it is ever shown on its own. In normal use its controls are
			// shown inside the main window instead.
			this.WindowState = FormWindowState.Maximized;
			this.panelContentNavBar.ResumeLayout(false);
			this.panelCountryIdentifier.ResumeLayout(false);
			this.ResumeLayout(false);
			// Tool tip timings are in milliseconds. A tip appears after 1000, stays for 5000, and
			// waits 500 before a following tip shows when the pointer moves to another control.
			ToolTip toolTip1;
			toolTip1 = new ToolTip();
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay = 500;
			// Force the ToolTip text to be displayed whether or not the form is active.
			toolTip1.ShowAlways = true;
			// Set up the ToolTip text for the m_cmdBack
			toolTip1.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("VehicleCrystalReport.TTCmdBack", Globals.GetInstance().Culture));
			

			// m_cboSite.Text is written three times, here, just below and inside the try. The last
			// write, the site name from UICVehicleReports.m_strSiteName, is what the box ends up
			// showing.
			this.m_cboSite.Text = UIVehicleReports.m_iSiteID;
			// The month text comes straight from the earlier screen. Builders that hide the month
			// controls leave this text in place but invisible.
			this.m_txtEvaluationMonth.Text = UICVehicleReports.m_strEvaluationMonthDate;

			this.m_cboSite.Text = UICVehicleReports.m_strSiteName;
			bSelectInd = UICVehicleReports.m_bIndCheck;
			// Convert.ToInt32 turns a null id string into 0 but throws a FormatException on
			// non-numeric text. This line runs before the try block.
			m_iSiteId = Convert.ToInt32(UICVehicleReports.m_iSiteID);

			// From here on, any exception is logged, the generic report error is shown and m_flag
			// is cleared. The viewer then keeps whatever report it held when the exception was
			// thrown.
			try
			{
				
				// Single quotes are doubled because these values end up inside quoted Crystal
				// formula strings. For example, North'Yard becomes North''Yard, which the formula
				// reads back as a single quote. A null m_strType or m_strSiteName throws here and
				// goes to the catch.
				strSiteGroup = UICVehicleReports.m_strType.Replace("'", "''");
				strVehRegCode = UICVehicleReports.strVehicleList;
				strStDate = UICVehicleReports.startDate;
				strEdDate = UICVehicleReports.endDate;
				strRptType = UICVehicleReports.m_strDateFormat;
				strRptName = UICVehicleReports.strRptName;
				strSiteName = UICVehicleReports.m_strSiteName.Replace("'", "''");
				this.m_cboSite.Text = UICVehicleReports.m_strSiteName;


				int iSiteId = UICDriverListReport.m_iSiteID;

				
				// Report names are compared with localized resource strings. The selected name
				// must therefore be the text of the current culture, or it matches nothing and no
				// builder runs.
				string strVehicleDailyAct= ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol", Globals.GetInstance().Culture);
				string strEquipmentList = ResourceHandler.GetValue("VehicleReport.EquipmentList", Globals.GetInstance().Culture);
				string strVehicleList =ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
				string strVDActivity = ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport", Globals.GetInstance().Culture);


				// m_flag is reset to true before dispatch. Several builders, and the catch below,
				// set it to false when a build fails or finds no rows. VehicleList, VehicleGpList
				// and EquipmentList report a failed query with a message box instead.
				m_flag = true;
				// These are independent if statements, not else-ifs. Every test runs, and each
				// test whose localized name equals the selection calls its builder.
				if(UICVehicleReports.m_strSelectedType.Equals(strVDActivity))
				{
					VehicleDriverActivity();			
				}
				if( UICVehicleReports.m_strSelectedType.Equals(strVehicleDailyAct))
				{
					// The daily activity protocol builds its report here from a dataset query,
					// rather than through UIVehicleReportsModule like the later speed and status
					// reports.
					DailyVehActProtocol();					
				}
				if(  UICVehicleReports.m_strSelectedType.Equals(strVehicleList))
				{
					VehicleList();
					
				}
				if( UICVehicleReports.m_strSelectedType.Equals(strEquipmentList))
				{
					EquipmentList();								
				}
				if( UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleGroupList", Globals.GetInstance().Culture)))
				{
					VehicleGpList();
					
				}
				// The historical protocol and, further down, the plain activity protocol both go
				// to VehActHistProtocol. That method tells them apart through
				// UICVehicleReports.strRptName, not through this selected name.
				if( UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleActivityHistoricalProtocol", Globals.GetInstance().Culture)))
				{
					VehActHistProtocol();
					
				}
				if( UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile", Globals.GetInstance().Culture)))
				{
					VehSpeedProfile();
				}
				if( UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile", Globals.GetInstance().Culture)))
				{
					VehRPMProfile();
				}
				// Two report names, the detailed speed protocol and the daily speed protocol,
				// share VehSpeedProtocol. The difference reaches the module through strRptName.
				if(UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProtocol", Globals.GetInstance().Culture))
					|| UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleDailySpeedProtocol", Globals.GetInstance().Culture)))
				{
					VehSpeedProtocol();
				}
				if(UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol", Globals.GetInstance().Culture)))
				{
					VehActHistProtocol();
				}
				if(UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleActivitySummary", Globals.GetInstance().Culture)))
				{
					VehActSummary();
				}
				if(UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleStatusProtocol", Globals.GetInstance().Culture)))
				{
					VehStatusProtocol();
				}
				if(UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol", Globals.GetInstance().Culture)))
				{
					VehEventFaults();
				}
				if(UICVehicleReports.m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol", Globals.GetInstance().Culture)))
				{
					VehicleOverspeeProtocol();
				}
				// The viewer is scaled against a 1024 by 768 design size. On a 1280 by 1024 screen
				// it grows by 1.25 horizontally and by about 1.33 vertically. At 1024 by 768 both
				// factors are 1 and nothing changes.
				float width;
				float height;
				width=Screen.PrimaryScreen.Bounds.Width;
				height=Screen.PrimaryScreen.Bounds.Height;
				// The scaling runs after the builders, so it applies to the viewer control
				// whatever report it now shows.
				m_crystalReportViewer.Scale(new SizeF(width/1024, height/768));


			}	
			
			catch(Exception loError)
			{
				// Only the exception message is logged, with the class name given as both the
				// source method and the class.
				Logger.GetInstance().Log("Error: " + loError.Message, "UICVehicleCrystalReport","UICVehicleCrystalReport");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Clearing m_flag here marks the whole build as failed, even if a builder had
				// already set it to true before the exception.
				m_flag =false;
				
			}
			
			}

		/// <summary>Sets the control to form/panels passed as parameter</summary>
		/// <param name="inAppWindow">The application window that holds all panels.</param>
		/// <param name="inPanelContent">The panel that holds the UI's for all master screens.</param>
		/// <param name="inPanelContentNavigation">The panel with the content navigate UI's.</param>
		/// <param name="inPanelCountryIdentifier">The panel with the country dropdown.</param>
		public void AttachToContentPanel (MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// Must be called after the constructor has built the report. It stores the main window
			// and the three panels for m_cmdBack_Click, then moves this form's controls into them.
			// Each panel is cleared first, which drops whatever screen was shown there. Layout is
			// suspended on each panel during the swap. The wait cursor is reset at the end, but
			// not if an exception interrupts.
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			//Assign the values to the local members to be used
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;
			
			//--Suspend layouts
			inPanelContent.SuspendLayout();
			// Clearing the content panel removes the previous screen's controls before the viewer
			// is added. So the viewer fills the panel alone.
			inPanelContent.Controls.Clear();
			// Zoom is applied again now that the viewer is about to sit in the content panel
			// rather than in this form.
			this.m_crystalReportViewer.Zoom(1);
			
			inPanelContent.Controls.Add(this.m_crystalReportViewer);
			inPanelContent.ResumeLayout();
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			// Only the Back button goes into the navigation panel, so this screen offers no other
			// navigation actions.
			inPanelContentNavigation.Controls.Add(m_cmdBack);			
			inPanelContentNavigation.ResumeLayout();
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			// The header controls keep the Visible state that the builder gave them. Month
			// controls hidden by a builder therefore stay hidden in the main window's header.
			inPanelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			inPanelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(this.m_lblSite);
			inPanelCountryIdentifier.Controls.Add(this.m_cboSite);
			inPanelCountryIdentifier.ResumeLayout();				
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Returns to the report selection screen. It clears the stored content panel, builds a new
		/// UICVehicleReports and attaches it to the same panels that AttachToContentPanel stored.
		/// If those fields are still null, the exception is caught, logged and reported with the
		/// common error text.
		/// </summary>
		private void m_cmdBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			/// <remarks>Clear the control.</remarks>
				this.m_PanelContent.Controls.Clear();

				// A fresh selection screen is created each time, so nothing chosen before is
				// carried over except what UICVehicleReports keeps in its static fields.
				UICVehicleReports oVehicleReports = new UICVehicleReports();
				oVehicleReports.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation, ref this.m_PanelCountryIdentifier);
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			catch (Exception Error)
			{
				Logger.GetInstance().Log("Error: " + Error.Message, "m_cmdBack_Click","UICVehicleCrystalReports");
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds the vehicle list. GetCVehicleListCSV is called with the site id, the start and
		/// end dates and the type, and a return of 0 counts as success. The KT_VEHICLE table
		/// becomes the report data, and caption formula fields get culture text. Any other return
		/// code is logged and shown as the report error, leaving the viewer and m_flag unchanged.
		/// </summary>
		private void VehicleList()
		{
			
			// Hides the evaluation-month label, box and button for this report. They stay hidden
			// after AttachToContentPanel moves them.
			m_lblEvaluationMonth.Visible=false;
			m_cmdMonthValue.Visible=false;
			m_txtEvaluationMonth.Visible=false;

			// Sets the global help context to the topic registered under this report's key.
			// Convert.ToString yields an empty string if the key is missing.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["BVL2"]);

			DataSet loDs =new Dataset4();
			BribeRix.RptVehicleList objReport= new BribeRix.RptVehicleList();
			objReport.SummaryInfo.ReportTitle   = ResourceHandler.GetValue("VL.heading",Globals.GetInstance().Culture);
			// This local hides the field of the same name and holds the same quote-doubled site
			// name.
			string strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			string strType=UICVehicleReports.m_strType;
			string strzSiteId=UICVehicleReports.m_iSiteID;
			string strStartDate=UICVehicleReports.startDate;
			string strEndDate=UICVehicleReports.endDate;
			// The dataset is passed by ref, so the call may fill it or replace it. The code then
			// reads its KT_VEHICLE table by name.
			int iRes=new BOReports().GetCVehicleListCSV(strzSiteId,strStartDate,strEndDate,strType,ref loDs);
			if(iRes==0)
			{
				objReport.SetDataSource(loDs.Tables["KT_VEHICLE"]);
                
				string strRptDate=ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture);
				
				string strSite;
				string strAssignedSite;
				// A type of "S" picks the site captions. Any other value, including null, picks
				// the group captions.
				if(strType=="S")
				{
					strSite=ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
					strAssignedSite=ResourceHandler.CrystalGetValue("VL.AssignedSite",Globals.GetInstance().Culture);
				}
				else
				{
					strSite=ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);
					strAssignedSite=ResourceHandler.CrystalGetValue("VL.AssignedGroup",Globals.GetInstance().Culture);
				}
				
				string strVehCode=ResourceHandler.CrystalGetValue("VL.VehicleCode",Globals.GetInstance().Culture);
				string strRegistration=ResourceHandler.CrystalGetValue("VL.Registration",Globals.GetInstance().Culture);
				string strRegDate=ResourceHandler.CrystalGetValue("VL.RegistrationDate",Globals.GetInstance().Culture);
				string strMake=ResourceHandler.CrystalGetValue("VL.Make",Globals.GetInstance().Culture);
				string strType1=ResourceHandler.CrystalGetValue("VL.Type",Globals.GetInstance().Culture);
				string strVIN=ResourceHandler.CrystalGetValue("VL.VIN",Globals.GetInstance().Culture);
				string strTransportType=ResourceHandler.CrystalGetValue("VL.TransportType",Globals.GetInstance().Culture);

				// Each formula field gets a Crystal string literal, which is the text wrapped in
				// single quotes. For example, a Site caption X and the site name North''Yard give
				// 'X North''Yard', which prints as X North'Yard. Captions from CrystalGetValue are
				// embedded as they come.
				objReport.DataDefinition.FormulaFields["Date"].Text="'" + strRptDate + "'";
				objReport.DataDefinition.FormulaFields["Site"].Text="'" + strSite + " " + strSiteName + "'";
				objReport.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + strVehCode +"'";
				objReport.DataDefinition.FormulaFields["Registration"].Text = "'" + strRegistration +"'";
				objReport.DataDefinition.FormulaFields["AssignedSite"].Text = "'" + strAssignedSite +"'";
				objReport.DataDefinition.FormulaFields["RegistrationDate"].Text = "'" + strRegDate +"'";
				objReport.DataDefinition.FormulaFields["Make"].Text = "'" + strMake +"'";
				objReport.DataDefinition.FormulaFields["Type"].Text = "'" + strType1 +"'";
				objReport.DataDefinition.FormulaFields["VIN"].Text = "'" + strVIN +"'";
				objReport.DataDefinition.FormulaFields["TransportType"].Text = "'" + strTransportType +"'";
		 
				string strComName =ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
				string strAnalName =ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
				// User and account names get their quotes doubled too, because they go into the
				// same quoted formulas.
				string strUname=Globals.GetInstance().UserName.Replace("'", "''");
				string strCompName=Globals.GetInstance().AccountDesc.Replace("'", "''");
				objReport.DataDefinition.FormulaFields["CompanyName"].Text = "'" + strComName + " " + strCompName + "'";
				objReport.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + strAnalName + " " + strUname + "'";

				// Page and Of captions feed the page numbering text in the report footer.
				objReport.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+ "'";
				objReport.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";

				// The viewer gets the report only after the data source and all formula fields are
				// set.
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				Logger.GetInstance().Log("Query For Vehicle List Report Failed" , "VehicleList","UICVehicleCrystalReport.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Builds the vehicle group list. GetCVehicleGpList fills KT_VEHICLE_CONFIG_GROUP for the
		/// site or group. On return code 0, that table and the culture captions go into the report.
		/// Other codes are logged and shown as an error, and m_flag is not touched.
		/// </summary>
		private void VehicleGpList()
		{
			String strUname=null;
			String strCompName=null;
			String strComName=null;
			String strAnalName=null;
			String strSite=null;
			
		
			
			m_lblEvaluationMonth.Visible=false;
			m_cmdMonthValue.Visible=false;
			m_txtEvaluationMonth.Visible=false;
			// Help context for the group list, read from the global help topic table like the
			// other builders.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["CVG2"]);
			BribeRix.RptVehGp objReport= new BribeRix.RptVehGp();
			DataSet loDs =new dsVehGpRpt();
			
			String strsgroup = UICVehicleReports.m_strType;
			String strzSiteId=UICVehicleReports.m_iSiteID;
			String strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			
			BOReports loBOReport= new BOReports();
			// The type comes first here, before the site id, unlike the order GetCVehicleListCSV
			// uses.
			int iRes = loBOReport.GetCVehicleGpList(strsgroup,strzSiteId,ref loDs); 
			if(iRes ==0)
			{
			 

				// The names are escaped before use because they land inside quoted formula
				// literals further down.
				strUname=Globals.GetInstance().UserName.Replace("'", "''");
			
				strCompName=Globals.GetInstance().AccountDesc.Replace("'", "''");
				strComName =ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
				objReport.SetDataSource(loDs.Tables["KT_VEHICLE_CONFIG_GROUP"]);
                
				objReport.SummaryInfo.ReportTitle   = ResourceHandler.GetValue("VGL.Heading",Globals.GetInstance().Culture);
				objReport.DataDefinition.FormulaFields["CompanyName"].Text = "'" + strComName + " " + strCompName + "'";

				// Both branches build the same Site formula and differ only in the caption, Site
				// for "S" and Group for any other type.
				if(strsgroup=="S")
				{
					strSite=ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);	
					objReport.DataDefinition.FormulaFields["Site"].Text= "'" + strSite+ " " + strSiteName + "'" ;
				}
				else
				{
					strSite=ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);	
					
					objReport.DataDefinition.FormulaFields["Site"].Text= "'" +strSite+ " " + strSiteName + "'" ;
				}
				
				objReport.DataDefinition.FormulaFields["VehicleCode"].Text = "'" +ResourceHandler.CrystalGetValue("VGL.VehicleCode",Globals.GetInstance().Culture) +"'";
				objReport.DataDefinition.FormulaFields["VehicleRegNo"].Text = "'" +ResourceHandler.CrystalGetValue("VGL.RegistrationNo",Globals.GetInstance().Culture) +"'";
				objReport.DataDefinition.FormulaFields["GroupName"].Text = "'" +ResourceHandler.CrystalGetValue("VGL.VehicleGroup",Globals.GetInstance().Culture) +"'";
				strAnalName =ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
				objReport.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + strAnalName + " " + strUname + "'";
				objReport.DataDefinition.FormulaFields["Date"].Text="'" + ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture) + "'";
				objReport.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+ "'";
				objReport.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";

				// The report is assigned only on success. On failure the viewer stays on its
				// initial report.
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				
				Logger.GetInstance().Log("Query For Vehicle Group List Report" , "VehicleGpList","UICVehicleCrystalReport.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
}
		/// <summary>
		/// Hands the whole event and fault report to UIVehicleReportsModule.VehEventFaultsACT,
		/// which fills objReport through ref. The module takes the end date before the start date.
		/// This builder sets m_flag from the result in both directions and assigns the report to
		/// the viewer whatever the call returned.
		/// </summary>
		private void VehEventFaults()
		{
			BribeRix.RptVehEventFaults objReport= new BribeRix.RptVehEventFaults();
			String	strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			String	strType=UICVehicleReports.m_strType;
			String	strStartDate=UICVehicleReports.startDate;
			String	strEndDate=UICVehicleReports.endDate;
			String	strDateFormat=UICVehicleReports.m_strDateFormat;
			String	strRptName=UICVehicleReports.strRptName;
			// The site name and vehicle list are read straight from the UICVehicleReports statics
			// here, not from the constructor's copies.
			String []		strVehicleList=UICVehicleReports.strVehicleList;
			UIVehicleReportsModule loReports=new UIVehicleReportsModule();
			int iRes=loReports.VehEventFaultsACT(strEndDate,strStartDate,strRptName,strVehicleList,strType,strSiteName,ref objReport);
			if(iRes==0)
			{m_flag=true;}
			else{m_flag=false;}
			m_crystalReportViewer.ReportSource=objReport;

		}

		/// <summary>
		/// Uses the instance fields copied in the constructor, so it depends on them being set
		/// first. On success the filled report goes to the viewer. Otherwise m_flag is cleared and
		/// the viewer keeps its previous report, with no message shown here.
		/// </summary>
		private void VehActSummary()
		{
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VAS2"]);
			BribeRix.RptVehActivitySummary objReport= new BribeRix.RptVehActivitySummary();

			UIVehicleReportsModule loReports=new UIVehicleReportsModule();
			// The module fills objReport through ref. A nonzero return means the report is not
			// shown.
			int iRes=loReports.VehicleActSummary(strStDate,strEdDate,strRptType,strSiteName,strSiteGroup,strVehRegCode,ref objReport);
			if(iRes==0)
			{
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				m_flag=false;
			}
		}

		/// <summary>
		/// Builds the daily vehicle activity protocol directly. Unit settings choose caption pairs,
		/// and the protocol rows are queried into V_DVAP1. Stored codes for slot, driving status
		/// and card status are replaced with localized text. Then the table and a long list of
		/// caption formula fields are bound. No rows clears m_flag without a message. A failed
		/// query is logged and shown instead.
		/// </summary>
		private void DailyVehActProtocol()
		{
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VAP2"]);
			String strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			String strType=UICVehicleReports.m_strType;
		
			

			DataSet loDs =new Dataset2(); 
			String strDistance = null;
			String strFuel = null; 
			String strSpeed = null; 
			String strConsumption = null,strDistance1 = null;
			String strFuel1 = null; 
			String strSpeed1 = null; 
			String strConsumption1 = null;

			BribeRix.DailyVehicleActivityDate objReport= new BribeRix.DailyVehicleActivityDate();
            // The title is set before the query, but the report only reaches the viewer if rows
            // come back.
            objReport.SummaryInfo.ReportTitle   = ResourceHandler.GetValue("DVAP.heading",Globals.GetInstance().Culture); 
			String iSiteId=UICVehicleReports.m_iSiteID;
			String []vehicle_code = UICVehicleReports.strVehicleCode;
			String []vehicle_reg_no =UICVehicleReports.strVehicleList;
			String strEvaluationMonthDate = UICVehicleReports.m_strEvaluationMonthDate;
			String strDateFormat = UICVehicleReports.m_strDateFormat;
			String strStartDate=UICVehicleReports.startDate;
			String strEndDate=UICVehicleReports.endDate;

			// Each unit setting picks two captions: the first for detail columns and the second
			// for the summary unit labels. Distance "Km" picks the kilometre pair. Every other
			// value picks the other pair, including a missing setting, which Convert.ToString
			// turns into an empty string.
			String strDisplay=System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
			if(strDisplay=="Km")
			{
				strDistance=ResourceHandler.CrystalGetValue("DDAP.DistanceInKM",Globals.GetInstance().Culture);
				strDistance1=ResourceHandler.CrystalGetValue("DVAP.DistanceSK",Globals.GetInstance().Culture);
			}
			else
			{
				strDistance=ResourceHandler.CrystalGetValue("DDAP.DistanceInM",Globals.GetInstance().Culture);
				strDistance1=ResourceHandler.CrystalGetValue("DVAP.DistanceSM",Globals.GetInstance().Culture);
			}

			String strDisp=System.Convert.ToString(Globals.GetInstance().Settings["Volume"]);
			// Volume "Litre" picks the litre captions, and any other value, missing included,
			// picks the gallon captions.
			if(strDisp=="Litre")
			{
				strFuel=ResourceHandler.CrystalGetValue("DVAP.FuelConsumptionL",Globals.GetInstance().Culture);
				strFuel1=ResourceHandler.CrystalGetValue("DVAP.FuelConsumptionSL",Globals.GetInstance().Culture);
			}
			else
			{
				strFuel=ResourceHandler.CrystalGetValue("DVAP.FuelConsumptionG",Globals.GetInstance().Culture);
				strFuel1=ResourceHandler.CrystalGetValue("DVAP.FuelConsumptionSG",Globals.GetInstance().Culture);
			}

			String strDisSpeed=System.Convert.ToString(Globals.GetInstance().Settings["Speed"]);
			// Speed "Km/hr" picks the kilometre-per-hour captions. The comparison is exact, so a
			// differently written value falls through to the other pair.
			if(strDisSpeed=="Km/hr")
			{
				strSpeed=ResourceHandler.CrystalGetValue("DVAP.AverageSpeedK",Globals.GetInstance().Culture);
				strSpeed1=ResourceHandler.CrystalGetValue("DVAP.AverageSpeedSK",Globals.GetInstance().Culture);
			}
			else
			{
				strSpeed=ResourceHandler.CrystalGetValue("DVAP.AverageSpeedM",Globals.GetInstance().Culture);
				strSpeed1=ResourceHandler.CrystalGetValue("DVAP.AverageSpeedSM",Globals.GetInstance().Culture);
			}
			String strConsump=System.Convert.ToString(Globals.GetInstance().Settings["Consumption"]);
			// Either "UnitPerKm" or "UnitPerLitre" picks the Consumption and ConsumptionK
			// captions, and any other value picks the keys ending in 1.
			if((strConsump=="UnitPerKm") ||(strConsump=="UnitPerLitre"))
			{
				strConsumption=ResourceHandler.CrystalGetValue("DVAP.Consumption",Globals.GetInstance().Culture);
				strConsumption1=ResourceHandler.CrystalGetValue("DVAP.ConsumptionK",Globals.GetInstance().Culture);
			}
			else
			{
				strConsumption=ResourceHandler.CrystalGetValue("DVAP.Consumption1",Globals.GetInstance().Culture);
				
				strConsumption1=ResourceHandler.CrystalGetValue("DVAP.ConsumptionK1",Globals.GetInstance().Culture);
			}
			
			// Clears the dataset before the query, so only the rows from this call are bound.
			loDs.Clear();
			int iRes=0;
			// The first argument is passed as 0. The rows are selected by the registration list,
			// the date range and the date basis.
			iRes=new BOReports().GetCDailyVehicleActivityProtocol(0,strStartDate,strEndDate,vehicle_reg_no,strDateFormat, ref loDs);
			
			if(iRes==0)
			{
				// No rows clears m_flag and returns without assigning a report and without showing
				// a message.
				if(loDs.Tables["V_DVAP1"].Rows.Count==0)
				{
			
					m_flag=false;
				}
				else
				{

					String strDriver = ResourceHandler.GetValue("Slot.Driver", Globals.GetInstance().Culture);
					String strCodriv = ResourceHandler.GetValue("Slot.Codriver", Globals.GetInstance().Culture);
					String strSingle = ResourceHandler.GetValue("DrivingStatus.Single", Globals.GetInstance().Culture);
					String strDouble = ResourceHandler.GetValue("DrivingStatus.Double", Globals.GetInstance().Culture);
					String strInsert = ResourceHandler.GetValue("CardStatus.Inserted", Globals.GetInstance().Culture);
					String strNotInsert = ResourceHandler.GetValue("CardStatus.Not Inserted", Globals.GetInstance().Culture);


					// The row count is taken once before the loop. The loop only changes values in
					// place, so the count stays valid.
					int iLen=loDs.Tables["V_DVAP1"].Rows.Count;
					for(int iLoop=0;iLoop<iLen;iLoop++)
					{
						// Source flags are normalized. A value that reads "Y" stays. Anything else
						// becomes "N", including DBNull, because Convert.ToString gives an empty
						// string for it.
						if(Convert.ToString(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_Source_DC"])=="Y")
						{	
						loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_Source_DC"]="Y";
						}
						else
						{
						loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_Source_DC"]="N";
						}

						if(Convert.ToString(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_Source_VU"])=="Y")
						{	
							loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_Source_VU"]="Y";
						}
						else
						{
							loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_Source_VU"]="N";
						}
						
						// Stored codes are compared after Trim and ToUpper, so " driver" and
						// "Driver" both become the localized driver text. Codes that match none of
						// the tested values keep their stored text.
						if((loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_SLOT"] != System.DBNull.Value) || loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_SLOT"].ToString().Trim()!="")
						{
							if(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_SLOT"].ToString().Trim().ToUpper()=="DRIVER")
							{
								loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_SLOT"] = strDriver;
							}
								
							// Both spellings, CODRIVER and CODRV, map to the same localized
							// co-driver text.
							if(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_SLOT"].ToString().Trim().ToUpper()=="CODRIVER" || loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_SLOT"].ToString().Trim().ToUpper()=="CODRV")
							{
								loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_SLOT"] = strCodriv;
							}
						}
						if((loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_DRIVING_STATUS"] != System.DBNull.Value) || loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_DRIVING_STATUS"].ToString().Trim()!="")
						{
							// SINGLE and DOUBLE driving statuses are translated the same way.
							// Other values are left untouched.
							if(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper()=="SINGLE")
							{
								loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_DRIVING_STATUS"] = strSingle;
							}
							if(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper()=="DOUBLE")
							{
								loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_DRIVING_STATUS"] = strDouble;
							}
						}
						if((loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_CARD_STATUS"] != System.DBNull.Value) || loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_CARD_STATUS"].ToString().Trim()!="")
						{
							// Card status NOT INSERTED is matched as a whole string after
							// trimming, so the single space between the words must be in the
							// stored value.
							if(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_CARD_STATUS"].ToString().Trim().ToUpper()=="INSERTED")
							{
								loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_CARD_STATUS"] = strInsert;
							}
							if(loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_CARD_STATUS"].ToString().Trim().ToUpper()=="NOT INSERTED")
							{
								loDs.Tables["V_DVAP1"].Rows[iLoop]["KF_CARD_STATUS"] = strNotInsert;
							}
						}

					}
					// The table is bound after the loop, so the report shows the translated values
					// rather than the stored codes.
					objReport.SetDataSource(loDs.Tables["V_DVAP1"]); 
			
					String strdate=ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture);
					
					String sitae;
					// A type of "S" picks the site caption. Any other value picks the group
					// caption.
					if(strType=="S")
					{
						sitae=ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);	
					}
					else
					{
						sitae=ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);	
					}
				
					String strRegstr=ResourceHandler.CrystalGetValue("DVAP.Registration",Globals.GetInstance().Culture);
					String strVehicleCode=ResourceHandler.CrystalGetValue("DVAP.VehicleCode",Globals.GetInstance().Culture);
					String strTCO=ResourceHandler.CrystalGetValue("DVAP.ForVehicleWithTCO",Globals.GetInstance().Culture);
					String strDName=ResourceHandler.CrystalGetValue("DVAP.DriverName",Globals.GetInstance().Culture);
					String strStartLoc=ResourceHandler.CrystalGetValue("DVAP.StartLocation",Globals.GetInstance().Culture);
					String strEndLoc=ResourceHandler.CrystalGetValue("DVAP.EndLocation",Globals.GetInstance().Culture);
					String strDCode=ResourceHandler.CrystalGetValue("DVAP.DriverCode",Globals.GetInstance().Culture);
					String strStart=ResourceHandler.CrystalGetValue("DVAP.OdometerStart",Globals.GetInstance().Culture);
					String strEnd=ResourceHandler.CrystalGetValue("DVAP.OdometerEnd",Globals.GetInstance().Culture);
					String strStartT =ResourceHandler.CrystalGetValue("DVAP.StartTime",Globals.GetInstance().Culture);
					String strEndT =ResourceHandler.CrystalGetValue("DVAP.EndTime",Globals.GetInstance().Culture);
					String strDrvTm =ResourceHandler.CrystalGetValue("DVAP.DrivingTime",Globals.GetInstance().Culture);
					String strNDrvTm =ResourceHandler.CrystalGetValue("DVAP.NonDrivingTime",Globals.GetInstance().Culture);
		
					String strAvrConsumption=ResourceHandler.CrystalGetValue("DVAP.AverageConsumption",Globals.GetInstance().Culture);

					String strTotal =ResourceHandler.CrystalGetValue("DVAP.Total",Globals.GetInstance().Culture);
					String strTotalsFor=ResourceHandler.CrystalGetValue("DVAP.TotalsFor",Globals.GetInstance().Culture);
				
		
					String strShiftTmS =ResourceHandler.CrystalGetValue("DVAP.ShiftTime",Globals.GetInstance().Culture);
					String strDrvTmS =ResourceHandler.CrystalGetValue("DVAP.DrivingTimeS",Globals.GetInstance().Culture);
					String strDistanceS =ResourceHandler.CrystalGetValue("DVAP.DistanceS",Globals.GetInstance().Culture);
					String strAvrSpeedS =ResourceHandler.CrystalGetValue("DVAP.AverageSpeedS",Globals.GetInstance().Culture);
					String strFuelUsageS =ResourceHandler.CrystalGetValue("DVAP.FuelConsumptionS",Globals.GetInstance().Culture);
					String strAvrConsumptionS =ResourceHandler.CrystalGetValue("DVAP.AverageConsumptionS",Globals.GetInstance().Culture);
					String strNDrvTmS =ResourceHandler.CrystalGetValue("DVAP.NonDrivingTimeS",Globals.GetInstance().Culture);
					String strDrvTmSh =ResourceHandler.CrystalGetValue("DVAP.DrivingTimePerShift",Globals.GetInstance().Culture);
					String strUsage =ResourceHandler.CrystalGetValue("DVAP.Usage",Globals.GetInstance().Culture);

					String strDrvTmD =ResourceHandler.CrystalGetValue("DVAP.DrivingTimePerDay",Globals.GetInstance().Culture);
					String strNoOfDriver =ResourceHandler.CrystalGetValue("DVAP.NumberOfDrivers",Globals.GetInstance().Culture);
					String strNoOfCoDrivwers =ResourceHandler.CrystalGetValue("DVAP.NumberOfCoDrivers",Globals.GetInstance().Culture);
					String strSlot =ResourceHandler.CrystalGetValue("DVAP.SLOT",Globals.GetInstance().Culture);
					String strDriving =ResourceHandler.CrystalGetValue("DVAP.DrivingStatus",Globals.GetInstance().Culture);
					String strCard =ResourceHandler.CrystalGetValue("DVAP.CardStatus",Globals.GetInstance().Culture);
					String strCoDriverN =ResourceHandler.CrystalGetValue("DVAP.CoDriverName",Globals.GetInstance().Culture);
	
					String strCoDriverC =ResourceHandler.CrystalGetValue("DVAP.CardNo",Globals.GetInstance().Culture);
					String strCostart =ResourceHandler.CrystalGetValue("DVAP.CostartTime",Globals.GetInstance().Culture);
					String strCoEnd =ResourceHandler.CrystalGetValue("DVAP.CoEndTime",Globals.GetInstance().Culture);
					String strCoDriverCo =ResourceHandler.CrystalGetValue("DVAP.CoDriverCode",Globals.GetInstance().Culture);

					String strComName =ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
					String strAnalName =ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
				
					// The period line joins four parts with spaces. For start S and end E it reads
					// "<PeriodFrom caption> S <To caption> E", using the date strings exactly as
					// the earlier screen supplied them.
					String strPeriod=ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+ strStartDate+" "+ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEndDate;
					String strPeriod1=ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture);
				
				
					objReport.DataDefinition.FormulaFields["Date1"].Text = "'" +ResourceHandler.CrystalGetValue("DVAP.Date",Globals.GetInstance().Culture) +"'";
					objReport.DataDefinition.FormulaFields["From"].Text = "'" +strPeriod +"'";
					objReport.DataDefinition.FormulaFields["To"].Text = "'" +strPeriod1 +"'";
					objReport.DataDefinition.FormulaFields["FromDate"].Text = "'" +strStartDate +"'";
					objReport.DataDefinition.FormulaFields["ToDate"].Text = "'" +strEndDate +"'";
					// Site is written as two Crystal literals joined by + with a space literal
					// between them. This prints the same as a single combined literal.
					objReport.DataDefinition.FormulaFields["Site"].Text= "'" + sitae + "' + ' '+ '"+ strSiteName + "'" ;
					objReport.DataDefinition.FormulaFields["Date"].Text="'" + strdate + "'";
					objReport.DataDefinition.FormulaFields["Registration"].Text="'" + strRegstr + "'";
					objReport.DataDefinition.FormulaFields["VehicleCode"].Text="'" + strVehicleCode + "'";
					objReport.DataDefinition.FormulaFields["DriverName"].Text="'" + strDName + "'";
					objReport.DataDefinition.FormulaFields["StartLocation"].Text="'" + strStartLoc + "'";
					objReport.DataDefinition.FormulaFields["EndLocation"].Text="'" + strEndLoc + "'";
					objReport.DataDefinition.FormulaFields["DriverCode"].Text="'" + strDCode + "'";
					objReport.DataDefinition.FormulaFields["OdometerStart"].Text="'" + strStart + "'";
					objReport.DataDefinition.FormulaFields["OdometerEnd"].Text="'" + strEnd + "'";
					objReport.DataDefinition.FormulaFields["StartTime"].Text="'" + strStartT + "'";
					objReport.DataDefinition.FormulaFields["EndTime"].Text="'" + strEndT + "'";
					objReport.DataDefinition.FormulaFields["DrivingTime"].Text="'" + strDrvTm + "'";
					objReport.DataDefinition.FormulaFields["NonDrivingTime"].Text="'" + strNDrvTm + "'";
					objReport.DataDefinition.FormulaFields["DistanceInKM"].Text="'" + strDistance + "'";
					objReport.DataDefinition.FormulaFields["AverageSpeed"].Text="'" + strSpeed + "'";
					objReport.DataDefinition.FormulaFields["FuelConsumption"].Text="'" + strFuel + "'";
					objReport.DataDefinition.FormulaFields["AverageConsumption"].Text="'" + strAvrConsumption + "'";
					objReport.DataDefinition.FormulaFields["Total"].Text="'" + strTotal + "'";
					objReport.DataDefinition.FormulaFields["TotalsFor"].Text="'" + strTotalsFor + "'";
					objReport.DataDefinition.FormulaFields["ShiftTimeS"].Text="'" + strShiftTmS + "'";
					objReport.DataDefinition.FormulaFields["DrivingTimeS"].Text="'" + strDrvTmS + "'";
					objReport.DataDefinition.FormulaFields["DistanceS"].Text="'" + strDistanceS + "'";
					objReport.DataDefinition.FormulaFields["AverageSpeedS"].Text="'" + strAvrSpeedS + "'";
					objReport.DataDefinition.FormulaFields["FuelConsumptionS"].Text="'" + strFuelUsageS + "'";
					objReport.DataDefinition.FormulaFields["AverageConsumptionS"].Text="'" + strAvrConsumptionS + "'";
					objReport.DataDefinition.FormulaFields["NonDrivingTimeS"].Text="'" + strNDrvTmS + "'";
					objReport.DataDefinition.FormulaFields["DrivingTimePerShiftS"].Text="'" + strDrvTmSh + "'";
					objReport.DataDefinition.FormulaFields["DrivingTimePerDay"].Text="'" + strDrvTmD + "'";
					objReport.DataDefinition.FormulaFields["Usage"].Text="'" + strUsage + "'";
					objReport.DataDefinition.FormulaFields["NumberOfDriver"].Text="'" + strNoOfDriver + "'";
					objReport.DataDefinition.FormulaFields["NumberOfCoDrivers"].Text="'" + strNoOfCoDrivwers + "'";
					// Date is set a second time with the same CrstRpt.Date caption. The later
					// assignment is the one the report keeps.
					objReport.DataDefinition.FormulaFields["Date"].Text="'" + ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["Km"].Text="'" + strDistance1 + "'";
					objReport.DataDefinition.FormulaFields["Km/h"].Text="'" + strSpeed1 + "'";
					objReport.DataDefinition.FormulaFields["Litre"].Text="'" + strFuel1 + "'";
					objReport.DataDefinition.FormulaFields["L/100Km"].Text="'" + strConsumption + "'";
					objReport.DataDefinition.FormulaFields["Km/L"].Text="'" + strConsumption1 + "'";
					String strUname=Globals.GetInstance().UserName.Replace("'", "''");
					String strCompName=Globals.GetInstance().AccountDesc.Replace("'", "''");
					// CompanyName and AnalysedBy use the same joined-literal form as Site, with
					// the escaped account and user names as the second literal.
					objReport.DataDefinition.FormulaFields["CompanyName"].Text = "'" + strComName + "' + ' '+'" + strCompName +"'";
					objReport.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + strAnalName + "' +' '+'" + strUname + "'";

					objReport.DataDefinition.FormulaFields["SLOT"].Text="'" + strSlot + "'";
					objReport.DataDefinition.FormulaFields["DrivingS"].Text="'" + strDriving + "'";
					objReport.DataDefinition.FormulaFields["CardS"].Text="'" + strCard + "'";

					objReport.DataDefinition.FormulaFields["CoDriverN"].Text="'" + strCoDriverN + "'";
					objReport.DataDefinition.FormulaFields["CoDriverC"].Text="'" + strCoDriverCo + "'";
					objReport.DataDefinition.FormulaFields["CardNo"].Text="'" + strCoDriverC + "'";
					// CardNo and DriverCardNo both receive the CardNo caption.
					objReport.DataDefinition.FormulaFields["DriverCardNo"].Text="'" + strCoDriverC + "'";
					objReport.DataDefinition.FormulaFields["StartT"].Text="'" + strCostart + "'";
					objReport.DataDefinition.FormulaFields["EndT"].Text="'" + strCoEnd + "'";
					objReport.DataDefinition.FormulaFields["TCOType"].Text="'" + ResourceHandler.CrystalGetValue("DVAP.ForVehicleWithTCO",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["DTCOType"].Text="'" + ResourceHandler.CrystalGetValue("DVAP.ForVehicleWithDTCO",Globals.GetInstance().Culture) + "'";

					objReport.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+ "'";
					objReport.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";
					// Reportinfo is chosen by comparing the date basis with three localized flag
					// strings. If none matches, the field keeps the text from the report design.
					if(strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
					{
						objReport.DataDefinition.FormulaFields["Reportinfo"].Text = "'" +ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct",Globals.GetInstance().Culture)+ "'";
					}
					if(strDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
					{
						objReport.DataDefinition.FormulaFields["Reportinfo"].Text = "'" +ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt",Globals.GetInstance().Culture)+ "'";
	
					}
					if(strDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
					{
						objReport.DataDefinition.FormulaFields["Reportinfo"].Text  = "'" +ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt",Globals.GetInstance().Culture)+ "'";
					}

					m_crystalReportViewer.ReportSource=objReport;
					
				}
			}
			else
			{
				Logger.GetInstance().Log("Query For Daily Vehicle Activity Protocol Report Failed" , "DailyVehActProtocol","UICVehicleCrystalReport.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Builds the equipment list from three tables: KT_VEHICLE for the main report, and
		/// KT_VEHICLE_DTCO and KT_VEHICLE_OTHERS for two named subreports. Each table's row count
		/// is printed as a vehicle total. On return code 0 the main report and both subreports get
		/// their data and captions. Other codes are logged and shown as an error, and m_flag is not
		/// touched.
		/// </summary>
		private void EquipmentList()
		{
			m_lblEvaluationMonth.Visible=false;
			m_cmdMonthValue.Visible=false;
			m_txtEvaluationMonth.Visible=false;
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["BEL2"]);
			DataSet loDs =new Dataset5();
			BribeRix.RptEquipmentList objReport= new BribeRix.RptEquipmentList();
			objReport.SummaryInfo.ReportTitle   = ResourceHandler.GetValue("EL.Heading",Globals.GetInstance().Culture);
			String strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			String strType=UICVehicleReports.m_strType;
			String strzSiteId=UICVehicleReports.m_iSiteID;
			String strStartDate=UICVehicleReports.startDate;
			String strEndDate=UICVehicleReports.endDate;
			// GetCEquipmentListCSV takes the site id, the two dates and the type, and fills the
			// dataset through ref.
			int iRes=new BOReports().GetCEquipmentListCSV(strzSiteId,strStartDate,strEndDate,strType,ref loDs);
			// Row counts are read by table position 0, 1 and 2, while the data sources below bind
			// by table name. So the dataset must hold KT_VEHICLE, KT_VEHICLE_DTCO and
			// KT_VEHICLE_OTHERS in that order.
			int iVehLen=loDs.Tables[0].Rows.Count;
			int iVehLenDTCO=loDs.Tables[1].Rows.Count;
			int iVehLenOthers=loDs.Tables[2].Rows.Count;
			// Sets UICVehicleReports.m_bol to true whether or not the query succeeded.
			UICVehicleReports.m_bol=true;
			if(iRes==0)
			{
				// Counts become plain strings, so 12 rows in the first table end up as '12' in
				// NoVehicleTCO.
				String strTotalVeh=Convert.ToString(iVehLen);
				objReport.SetDataSource(loDs.Tables["KT_VEHICLE"]);
				// OpenSubreport looks up an embedded subreport by its design name. Each subreport
				// gets its own data source, and the main report's table does not flow into it. A
				// name that is not in the design makes the call fail.
				objReport.OpenSubreport("RptEquipmentDTCO").SetDataSource(loDs.Tables["KT_VEHICLE_DTCO"]);
				objReport.OpenSubreport("RptEquipmentothers").SetDataSource(loDs.Tables["KT_VEHICLE_OTHERS"]);
				String strVehDTCO=Convert.ToString(iVehLenDTCO);
				String strVehOthers=Convert.ToString(iVehLenOthers);
				
				String strVehicle=ResourceHandler.CrystalGetValue("EL.VehicleCode",Globals.GetInstance().Culture);
				String strReg=ResourceHandler.CrystalGetValue("EL.Registration",Globals.GetInstance().Culture);
				String strEquipment=ResourceHandler.CrystalGetValue("EL.Equipment",Globals.GetInstance().Culture);
				String strDriver=ResourceHandler.CrystalGetValue("EL.Driver",Globals.GetInstance().Culture);
				String strTacho=ResourceHandler.CrystalGetValue("EL.Tachograph",Globals.GetInstance().Culture);
				String strUsedTacho=ResourceHandler.CrystalGetValue("EL.UsedTachograph",Globals.GetInstance().Culture);
				String strMeasurung=ResourceHandler.CrystalGetValue("EL.Measuring",Globals.GetInstance().Culture);
				String strConsumption=ResourceHandler.CrystalGetValue("EL.Consumption",Globals.GetInstance().Culture);
				String strRptDate=ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture);
				String setData;
				// A type of "S" picks the site caption. Any other value picks the group caption.
				if(strType=="S")
				{
					setData=ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
				}
				else
				{
					setData=ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);
				}
				
				String strEquType=ResourceHandler.CrystalGetValue("EL.TCO",Globals.GetInstance().Culture);
				String strEquTypeDTCO=ResourceHandler.CrystalGetValue("EL.DTCO",Globals.GetInstance().Culture);
				String strTitle1=ResourceHandler.CrystalGetValue("TITLE.DTCO",Globals.GetInstance().Culture);
				String strTitle2=ResourceHandler.CrystalGetValue("TITLE.TCO",Globals.GetInstance().Culture);
				String strNoVeh=ResourceHandler.CrystalGetValue("ET.NoVehicle",Globals.GetInstance().Culture);
				
				objReport.DataDefinition.FormulaFields["Date"].Text = "'" +strRptDate +"'";
				// Site uses the joined-literal form: caption, a space literal, then the escaped
				// site name.
				objReport.DataDefinition.FormulaFields["Site"].Text = "'" +setData+ "' + ' ' +'"+  strSiteName +"'";
				objReport.DataDefinition.FormulaFields["EquipmentTypeTCO"].Text = "'" +strEquType +"'";
				objReport.DataDefinition.FormulaFields["Vehicle"].Text = "'" +strVehicle +"'";
				objReport.DataDefinition.FormulaFields["Registration"].Text = "'" +strReg +"'";
				objReport.DataDefinition.FormulaFields["Equipment"].Text = "'" +strEquipment +"'";
				objReport.DataDefinition.FormulaFields["2-Driver"].Text = "'" +strDriver +"'";
				objReport.DataDefinition.FormulaFields["Tachograph"].Text = "'" +strTacho +"'";
				objReport.DataDefinition.FormulaFields["UsedTachograph"].Text = "'" +strUsedTacho +"'";
				objReport.DataDefinition.FormulaFields["Measuring"].Text = "'" +strMeasurung +"'";
				objReport.DataDefinition.FormulaFields["Consumption"].Text = "'" +strConsumption +"'";
				// NoVehOthers shows the row count of the third table. The DTCO count goes both to
				// the main report and to the DTCO subreport below.
				objReport.DataDefinition.FormulaFields["NoVehOthers"].Text = "'" +strVehOthers +"'";
				String strComName =ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
				String strAnalName =ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
				String strUname=Globals.GetInstance().UserName.Replace("'", "''");
				String strCompName=Globals.GetInstance().AccountDesc.Replace("'", "''");
				objReport.DataDefinition.FormulaFields["CompanyName"].Text = "'" + strComName + "' + ' ' +'" + strCompName +"'";
				objReport.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + strAnalName + "' + ' ' + '" + strUname + "'";

				objReport.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+ "'";
				objReport.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";

				String strVersion=ResourceHandler.CrystalGetValue("Report.SoftwareVer",Globals.GetInstance().Culture);
				String strWorkshopName=ResourceHandler.CrystalGetValue("ET.WorkshopName",Globals.GetInstance().Culture);
				String strApproval=ResourceHandler.CrystalGetValue("ET.ApprovalN",Globals.GetInstance().Culture);
				String strAuthorized=ResourceHandler.CrystalGetValue("ET.AuthorizedS",Globals.GetInstance().Culture);
				String strManufacture=ResourceHandler.CrystalGetValue("ET.ManufacturerN",Globals.GetInstance().Culture);


				// The DTCO subreport gets the shared column captions, plus its own software,
				// workshop, approval, authorization and manufacturer captions and its vehicle
				// count. Each formula field name must exist in that subreport's design.
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["VehicleC"].Text = "'" +strVehicle +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["VehicleR"].Text = "'" +strReg +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["EquipmentC"].Text = "'" +strEquipment +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["Consumption"].Text = "'" +strConsumption +"'";
			
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["EquipmentDTCO"].Text = "'" +strEquTypeDTCO +"'";
			
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["SoftwareN"].Text = "'" +strVersion +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["WorkShopN"].Text = "'" +strWorkshopName +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["ApprovalN"].Text = "'" +strApproval +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["AuthorizedS"].Text = "'" +strAuthorized +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["MAnufacturerN"].Text = "'" +strManufacture +"'";
			
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["NoVehicle"].Text = "'" +ResourceHandler.CrystalGetValue("DVAP.Total",Globals.GetInstance().Culture) +"'";
				objReport.OpenSubreport("RptEquipmentDTCO").DataDefinition.FormulaFields["NoVehicleDTCO"].Text = "'" +strVehDTCO+"'";
				// The others subreport gets only the vehicle, registration and equipment captions,
				// an equipment type caption and the total caption.
				objReport.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["VehicleC"].Text = "'" +strVehicle +"'";
				objReport.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["VehicleR"].Text = "'" +strReg +"'";
				objReport.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["EquipmentC"].Text = "'" +strEquipment +"'";
				objReport.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["EquipmentType"].Text = "'" +ResourceHandler.CrystalGetValue("ET.EquipType",Globals.GetInstance().Culture) +"'";
				objReport.OpenSubreport("RptEquipmentothers").DataDefinition.FormulaFields["Total"].Text = "'" +ResourceHandler.CrystalGetValue("DVAP.Total",Globals.GetInstance().Culture) +"'";

				// The formula field names TCO: and DTCO: include the colon and must match the
				// report design exactly.
				objReport.DataDefinition.FormulaFields["TCO:"].Text = "'" +strTitle2 +"'";
				objReport.DataDefinition.FormulaFields["DTCO:"].Text = "'" +strTitle1 +"'";
				objReport.DataDefinition.FormulaFields["NoVehicle"].Text = "'" +ResourceHandler.CrystalGetValue("DVAP.Total",Globals.GetInstance().Culture) +"'";
				objReport.DataDefinition.FormulaFields["NoVehicleDTCO"].Text = "'" +strVehDTCO+"'";
				// NoVehicleTCO is the row count of the first table, KT_VEHICLE.
				objReport.DataDefinition.FormulaFields["NoVehicleTCO"].Text = "'" +strTotalVeh+"'";
		

				m_crystalReportViewer.ReportSource=objReport;
				
			}
			else
			{
				Logger.GetInstance().Log("Query For Equipment List Report Failed" , "EquipmentList","UICVehicleCrystalReport.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Builds both the historical and the plain vehicle activity protocol into the same report
		/// type. strRptName picks the query variant and the title. Registrations are turned into a
		/// quoted SQL list, and KT_CHART_HISTORY is queried and bound with captions. No rows clears
		/// m_flag without a message. A nonzero query result is logged and shown.
		/// </summary>
		private void VehActHistProtocol()
		{
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VAHP2"]);
			DataSet loDs =new dsVehActHstP();
			BribeRix.RptVehActHstP objReport= new BribeRix.RptVehActHstP();
			String strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			// The type is escaped here, but it is still compared with "S" later. An escaped "S" is
			// unchanged, so that test behaves the same.
			String strType=UICVehicleReports.m_strType.Replace("'", "''");
			String strStartDate=UICVehicleReports.startDate;
			String strEndDate=UICVehicleReports.endDate;
			String strDateFormat=UICVehicleReports.m_strDateFormat;
			String strRptName=UICVehicleReports.strRptName;
			String []		strVehicleList	=UICVehicleReports.strVehicleList ;

			// strVAHP holds the plain activity protocol name and strVAP the historical one. The
			// code below uses them exactly as named.
			String strVAHP=ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol", Globals.GetInstance().Culture);
			String strVAP=ResourceHandler.GetValue("VehicleReport.VehicleActivityHistoricalProtocol", Globals.GetInstance().Culture);

			// iFlag starts at 0, the success code. It keeps that value if strRptName matches
			// neither name, because no query runs then.
			int iFlag=0;
			if(strRptName.Equals(strVAP))
			{
				String	strVehicleRegCode=null;
				// Builds an N-prefixed, quoted, comma-separated list with quotes doubled. For
				// example, the registrations AB 12 and C'D give N'AB 12',N'C''D'. With an empty
				// array the loop does not run and null is passed on.
				for(int i=0;i<strVehicleList.Length;i++)
				{
					strVehicleRegCode+="N'" +strVehicleList[i].Replace("'", "''")+"'" ;
					if (i != strVehicleList.Length-1)
					{
						strVehicleRegCode+=",";
					}
				}
				// The historical variant passes the same arguments as the plain one. Only
				// strRptName differs between the two calls.
				iFlag=new BOReports().GetCVehicleActHistoricalP(strStartDate,strEndDate,strVehicleRegCode,strRptName,strDateFormat,ref loDs);

			}
			if(strRptName.Equals(strVAHP))
			{
				// The plain protocol replaces the help context set at the top with the VSP2 topic.
				Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VSP2"]);
				String	strVehicleRegCode=null;
				for(int i=0;i<strVehicleList.Length;i++)
				{
					strVehicleRegCode+="N'" +strVehicleList[i].Replace("'", "''")+"'" ;
					if (i != strVehicleList.Length-1)
					{
						strVehicleRegCode+=",";
					}
				}
				iFlag=new BOReports().GetCVehicleActHistoricalP(strStartDate,strEndDate,strVehicleRegCode,strRptName,strDateFormat,ref loDs);

			}

			if(iFlag==0)
			{
				// No rows clears m_flag and returns without a report or a message.
				if(loDs.Tables["KT_CHART_HISTORY"].Rows.Count==0)
				{
						
		            m_flag=false;
				}
				else
				{
					objReport.SetDataSource(loDs.Tables["KT_CHART_HISTORY"]);

					// The status field follows the same three-way date basis match as Reportinfo
					// in DailyVehActProtocol. With no match it keeps its design text.
					if(strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
					{
						objReport.DataDefinition.FormulaFields["status"].Text = "'" +ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct",Globals.GetInstance().Culture)+ "'";
					}
					if(strDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
					{
						objReport.DataDefinition.FormulaFields["status"].Text = "'" +ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt",Globals.GetInstance().Culture)+ "'";

					}
					if(strDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
					{
						objReport.DataDefinition.FormulaFields["status"].Text = "'" +ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt",Globals.GetInstance().Culture)+ "'";
					}
					String strType1;
					// A type of "S" picks the site caption. Any other value picks the group
					// caption.
					if(strType=="S")
					{
						strType1=ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);	
					}
					else
					{
						strType1=ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);	
					}
				
					String strDistance =null;
					String strSpeed =null;
					String strFuel =null;
					String strConsumption =null;
					// Only the Distance setting chooses all four unit captions here. "Km" picks
					// the VAHP.Km, KmPerHr, Litre and ConsLPK keys, and any other value picks
					// Miles, MPerHr, Gallon and ConsGPM.
					String strDisplay=System.Convert.ToString(Globals.GetInstance().Settings["Distance"]);
					if(strDisplay=="Km")
					{
						strDistance=ResourceHandler.CrystalGetValue("VAHP.Km",Globals.GetInstance().Culture);
						strSpeed=ResourceHandler.CrystalGetValue("VAHP.KmPerHr",Globals.GetInstance().Culture);

						strFuel=ResourceHandler.CrystalGetValue("VAHP.Litre",Globals.GetInstance().Culture);
						strConsumption=ResourceHandler.CrystalGetValue("VAHP.ConsLPK",Globals.GetInstance().Culture);

					}
					else
					{
						strDistance=ResourceHandler.CrystalGetValue("VAHP.Miles",Globals.GetInstance().Culture);
						strSpeed=ResourceHandler.CrystalGetValue("VAHP.MPerHr",Globals.GetInstance().Culture);

						strFuel=ResourceHandler.CrystalGetValue("VAHP.Gallon",Globals.GetInstance().Culture);
						strConsumption=ResourceHandler.CrystalGetValue("VAHP.ConsGPM",Globals.GetInstance().Culture);
					}
				

		
					String strPeriod=ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+ strStartDate+" "+ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEndDate;
					// strPeriod1 repeats the period with the VAHP.TotalsFor caption in front, for
					// the totals line.
					String strPeriod1=ResourceHandler.CrystalGetValue("VAHP.TotalsFor",Globals.GetInstance().Culture)+" "+ strStartDate+" "+ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEndDate;
					// The historical name gets the VAHP.Heading title and the plain name gets the
					// VAP.Heading title.
					if(strRptName.Equals(strVAP))
					{
						objReport.SummaryInfo.ReportTitle   = ResourceHandler.GetValue("VAHP.Heading",Globals.GetInstance().Culture);
					}
					if(strRptName.Equals(strVAHP))
					{
						objReport.SummaryInfo.ReportTitle   = ResourceHandler.GetValue("VAP.Heading",Globals.GetInstance().Culture);
					}
					String strUname=Globals.GetInstance().UserName.Replace("'", "''");
					String strCompName=Globals.GetInstance().AccountDesc.Replace("'", "''");
					objReport.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture)+" " +strCompName +"'";
					objReport.DataDefinition.FormulaFields["From"].Text = "'" +strPeriod +"'";
					objReport.DataDefinition.FormulaFields["To"].Text = "'" +ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture) +"'";
					objReport.DataDefinition.FormulaFields["FromDate"].Text = "'" +strStartDate +"'";
					objReport.DataDefinition.FormulaFields["ToDate"].Text = "'" +strEndDate +"'";
					objReport.DataDefinition.FormulaFields["RegistrationNo"].Text="'" +ResourceHandler.CrystalGetValue("VAHP.RegistrationNo",Globals.GetInstance().Culture) +"'";
					objReport.DataDefinition.FormulaFields["VehCode"].Text="'" +ResourceHandler.CrystalGetValue("VAHP.VehicleCode",Globals.GetInstance().Culture) +"'";
					objReport.DataDefinition.FormulaFields["Site"].Text = "'" + strType1 + " " + strSiteName +"'";
					objReport.DataDefinition.FormulaFields["Date"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.Date",Globals.GetInstance().Culture)  + "'";
					objReport.DataDefinition.FormulaFields["ShftStart"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.ShiftStart",Globals.GetInstance().Culture)  + "'";
					objReport.DataDefinition.FormulaFields["ShftEnd"].Text="'" +ResourceHandler.CrystalGetValue("VAHP.ShiftEnd",Globals.GetInstance().Culture)  + "'";
					objReport.DataDefinition.FormulaFields["Total"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.Total",Globals.GetInstance().Culture)  + "'";
					objReport.DataDefinition.FormulaFields["DrvTime"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.DrivingTime",Globals.GetInstance().Culture)  + "'";
					objReport.DataDefinition.FormulaFields["NonDrvTime"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.NonDrivingTime",Globals.GetInstance().Culture)  + "'";
					objReport.DataDefinition.FormulaFields["DrvName"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.DriverName",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["Distance"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.Distance",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["AvgSpd"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.AvgSpeed",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["FuelCons"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.FuelCons",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["AvgCons"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.AvgCons",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["SubTotal"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.Totals",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["DailyAvg"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.DailyAvg",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["Days"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.Days",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["TotalsFor"].Text="'" + strPeriod1 + "'";
					objReport.DataDefinition.FormulaFields["ShiftTime"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.ShiftTime",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["DrivingTime"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.DrivingTimeS",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["SDistance"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.DistanceS",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["AverageSpeed"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.AverageSpeed",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["FuelConsumption"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.FuelConsumption",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["AverageConsumption"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.AvgConsumption",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["NonDrivingTime"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.NonDrivingTimeS",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["DrvTmPerShft"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.DrvTmPerShift",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["DrvTmPerDay"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.DrvTmPerDay",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["NoOfDays"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.NoOfDays",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["UsagePerDay"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.UsagePerDay",Globals.GetInstance().Culture) + "'";
					objReport.DataDefinition.FormulaFields["NoOfDrivers"].Text="'" + ResourceHandler.CrystalGetValue("VAHP.No.OfDrivers",Globals.GetInstance().Culture) + "'";
					// The unit formula fields keep their metric names, such as Km and Litre,
					// whatever unit captions were chosen above.
					objReport.DataDefinition.FormulaFields["Km"].Text="'" + strDistance + "'";
					objReport.DataDefinition.FormulaFields["KmPerHr"].Text="'" + strSpeed + "'";
					objReport.DataDefinition.FormulaFields["Litre"].Text="'" + strFuel + "'";
					objReport.DataDefinition.FormulaFields["LPer100Km"].Text="'" + strConsumption + "'";
					String strAnalName =ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
					objReport.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + strAnalName + " "+ strUname + "'";
					objReport.DataDefinition.FormulaFields["ReportDate"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture)+"'";

					objReport.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+ "'";
					objReport.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";

					m_crystalReportViewer.ReportSource=objReport;
				}
				
			}
			else
			{
				Logger.GetInstance().Log("Query For Vehicle Activity Historical Protocol Report Failed" , "VehActHistProtocol","UICVehicleCrystalReport.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Delegates to UIVehicleReportsModule.DailyVehicleSpeedProfile with the constructor's
		/// copied selection, the site id and the selection flag. The strSiteName field is refreshed
		/// first with the same escaped value. iRes.Equals(0) is the same test as iRes == 0. On
		/// failure m_flag is cleared and no message is shown.
		/// </summary>
		private void VehSpeedProfile()
		{
			
			BribeRix.RptDailyVehicleSpeedProfile objReport= new BribeRix.RptDailyVehicleSpeedProfile();
			UIVehicleReportsModule loReports=new UIVehicleReportsModule();
			strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			int iRes = loReports.DailyVehicleSpeedProfile(strStDate,strEdDate,strRptType,strRptName,strVehRegCode,strSiteGroup,strSiteName,m_iSiteId,bSelectInd,ref objReport);
			if(iRes.Equals(0))
			{
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				m_flag=false;
			}

		}
		/// <summary>
		/// Same pattern as VehSpeedProfile, but calls DailyVehicleRPMProfile with the same
		/// arguments and a different report type.
		/// </summary>
		private void VehRPMProfile()
		{
			
			BribeRix.RptDailyVehicleRPMProfile objReport= new BribeRix.RptDailyVehicleRPMProfile();
			UIVehicleReportsModule loReports=new UIVehicleReportsModule();
			strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			int iRes = loReports.DailyVehicleRPMProfile(strStDate,strEdDate,strRptType,strRptName,strVehRegCode,strSiteGroup,strSiteName,m_iSiteId,bSelectInd,ref objReport);
			if(iRes.Equals(0))
			{
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				m_flag=false;
			}

		}
		/// <summary>
		/// Shared by the detailed and the daily speed protocol names. The module receives
		/// strRptName to tell them apart, and the same argument list as the profile builders.
		/// </summary>
		private void VehSpeedProtocol()
		{
			
			BribeRix.RptDailyVehicleSpeedProtocol objReport= new BribeRix.RptDailyVehicleSpeedProtocol();
			UIVehicleReportsModule loReports=new UIVehicleReportsModule();
			strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			int iRes=loReports.DailyVehicleSpeedProtocol(strStDate,strEdDate,strRptType,strRptName,strVehRegCode,strSiteGroup,strSiteName,m_iSiteId,bSelectInd,ref objReport);
			if(iRes.Equals(0))
			{
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				m_flag=false;
			}

		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "UICVehicleCrystalReport";
			this.Load += new System.EventHandler(this.UICVehicleCrystalReport_Load);

		}

		private void UICVehicleCrystalReport_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Refreshes the escaped site name field, sets the help context and delegates to
		/// VehicleStatusProtocol. This uses the same argument order as VehActSummary. A nonzero
		/// result clears m_flag and leaves the viewer unchanged.
		/// </summary>
		private void VehStatusProtocol()
		{
		
			strSiteName=UICVehicleReports.m_strSiteName.Replace("'", "''");
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VPS2"]);
			BribeRix.RptVehStatusProtocol objReport= new BribeRix.RptVehStatusProtocol();
			UIVehicleReportsModule loReports=new UIVehicleReportsModule();
			int iRes=loReports.VehicleStatusProtocol(strStDate,strEdDate,strRptType,strSiteName,strSiteGroup,strVehRegCode,ref objReport);
			if(iRes==0)
			{
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				m_flag=false;
			}
		}
		/// <summary>
		/// Uses a local vehicle list read straight from UICVehicleReports, which hides the field of
		/// the same name. The site group and site name come from the fields set in the constructor.
		/// A nonzero result clears m_flag without a message.
		/// </summary>
		private void VehicleOverspeeProtocol()
		{
			
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VOSP1"]);
			String[] strVehRegCode = UICVehicleReports.strVehicleList;
			BribeRix.rptVehicleOverSpeed objReport= new BribeRix.rptVehicleOverSpeed();
			UIVehicleReportsModule loReports=new UIVehicleReportsModule();
			int iRes=loReports.VehicleOverSpeedProtocol(strStDate,strEdDate,strVehRegCode,strSiteGroup,strSiteName,ref objReport);
			if(iRes==0)
			{
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				m_flag=false;
			}

		}
	/// <summary>
	/// Public and static, so one value is shared by all instances of this form. It keeps the last
	/// build's outcome until the next constructor run resets it to true.
	/// </summary>
	public static bool m_flag=true;

		/// <summary>
		/// Reads the selection straight from the UICVehicleReports statics rather than the copied
		/// fields, escaping the site name inline. The report object is passed without ref, so the
		/// module fills this same instance, which is then shown. m_flag is set from the result in
		/// both directions.
		/// </summary>
		private void VehicleDriverActivity()
		{
			m_lblEvaluationMonth.Visible=false;
			m_cmdMonthValue.Visible=false;
			m_txtEvaluationMonth.Visible=false;
			// Hides the month controls and sets this report's help topic before the module call,
			// so both happen even if the call fails.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VADAR"]);

			
			BribeRix.RptVehicleActivityList objReport= new BribeRix.RptVehicleActivityList();
			UIVehicleReportsModule loReports=new UIVehicleReportsModule();

			int iRes=loReports.VehicleDriverActivity(UICVehicleReports.startDate,UICVehicleReports.endDate,UICVehicleReports.strVehicleList,UICVehicleReports.m_strType,UICVehicleReports.m_strSiteName.Replace("'", "''"),objReport);
			if(iRes==0)
			{
				m_flag=true;
				m_crystalReportViewer.ReportSource=objReport;
			}
			else
			{
				m_flag=false;
			}
		}

	}
}
