/*
 * Builds the whole driver list report window in code. The layout has three parts. A top strip
 * holds the read-only evaluation month box, its change button and a site list. A navigation bar
 * holds the preview, CSV and cancel buttons plus a progress bar. A scrolling content area holds
 * group boxes for report type, date format, time period and a check-box list of drivers. Fonts,
 * colours, captions and icons are read from the shared Globals instance and ResourceHandler, keyed
 * by area names such as "CountryIdentifier", "ContentNavBar" and "Content", so those entries must
 * be filled before the form is constructed. Once layout resumes, the constructor calls
 * LoadParameters, then stretches the content area to the primary screen against an 800 by 600 base
 * and records the scaled height of the report selection group in height.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Driver list report window.
	/// </summary>
	public partial class UIDriverListReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public and starts as null; nothing in this constructor assigns it, so any reader must
		/// handle the null case until other code sets it.
		/// </summary>
		public string strDrvLst=null;
		/// <summary>
		/// This sorter is installed below as the driver list's ListViewItemSorter, so the list view
		/// consults this one instance whenever it orders its items, including after a column click.
		/// </summary>
		private ColumnSorter m_LogFileListColumnSorter = new ColumnSorter();
		private MainWindow m_AppWindow = null;
		private System.Windows.Forms.Panel m_PanelContent = null;
		private System.Windows.Forms.Panel m_PanelContentNavigation = null;
		private System.Windows.Forms.Panel m_PanelCountryIdentifier = null;
		private Hashtable HtGlobal = new Hashtable();
		public int iReportClick = 0;
		private string strName = null;
		/// <summary>
		/// cmdDateDialog and dt are two separate DateDialog objects created with the form, so a
		/// value held by one is not visible through the other.
		/// </summary>
		private DateDialog cmdDateDialog = new DateDialog();
		/// <summary>
		/// The constructor assigns a new ProgressBar to this field before adding it to the
		/// navigation bar, so the bar on screen is the constructor's instance, not this
		/// initializer's.
		/// </summary>
		private System.Windows.Forms.ProgressBar m_pBar = new System.Windows.Forms.ProgressBar();
		private DataSet m_SiteDS = null;
		private DateDialog dt = new DateDialog();
		private bool bRunAgain = true;
		private BOReports boReports = new BOReports();
		/// <summary>
		/// Public copy of the report selection group's pixel height. The constructor writes it
		/// twice, and the value left after construction is the height after screen scaling, not the
		/// designed 64.
		/// </summary>
		public int height = 0;

		#region (Constructor)
		/// <summary>
		/// Constructor
		/// </summary>
		public UIDriverListReport()
		{
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(UIDriverListReport));

            // Every child control is created before any property is set, so that the Controls.Add
            // calls below can reference controls whose own settings come later in the method.
            this.panelCountryIdentifier = new System.Windows.Forms.Panel();
            this.m_cmdMonthValue = new System.Windows.Forms.Button();
            this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
            this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
            this.m_lblSite = new System.Windows.Forms.Label();
            this.m_cboSite = new System.Windows.Forms.ComboBox();
            this.panelContentNavBar = new System.Windows.Forms.Panel();
            this.m_cmdGenerateCSV = new System.Windows.Forms.Button();
            this.m_cmdCancel = new System.Windows.Forms.Button();
            this.m_cmdPrint = new System.Windows.Forms.Button();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelContentSubPanel = new System.Windows.Forms.Panel();
            this.m_grpDateFormat = new System.Windows.Forms.GroupBox();
            this.m_cboDateFormat = new System.Windows.Forms.ComboBox();
            this.m_grpTimePeriod = new System.Windows.Forms.GroupBox();
            this.m_cmdToDate = new System.Windows.Forms.Button();
            this.m_cmdFromDate = new System.Windows.Forms.Button();
            this.m_txtToDate = new System.Windows.Forms.TextBox();
            this.m_lblDateTo = new System.Windows.Forms.Label();
            this.m_txtFromDate = new System.Windows.Forms.TextBox();
            this.m_lblDateFrom = new System.Windows.Forms.Label();
            this.m_optIndividualDate = new System.Windows.Forms.RadioButton();
            this.m_optEvaluationMonth = new System.Windows.Forms.RadioButton();
            this.m_grpDriverList = new System.Windows.Forms.GroupBox();
            this.m_lvwDriverList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_optNone = new System.Windows.Forms.RadioButton();
            this.m_optIndividual = new System.Windows.Forms.RadioButton();
            this.m_optAll = new System.Windows.Forms.RadioButton();
            this.m_grpReportSelection = new System.Windows.Forms.GroupBox();
            this.m_cmdCalenderEnd = new System.Windows.Forms.Button();
            this.m_cmdCalenderStart = new System.Windows.Forms.Button();
            this.m_txtEndDate = new System.Windows.Forms.TextBox();
            this.m_lblEndDate = new System.Windows.Forms.Label();
            this.m_txtStartDate = new System.Windows.Forms.TextBox();
            this.m_lblStartDate = new System.Windows.Forms.Label();
            this.m_cboDriverReportType = new System.Windows.Forms.ComboBox();
            // Replaces the field-initializer ProgressBar; all later settings and the Controls.Add
            // on the navigation bar apply to this new instance.
            this.m_pBar = new System.Windows.Forms.ProgressBar();

			// Layout is suspended on every container, so the many Location and Size assignments
			// below do not each trigger a layout pass; each call is paired with a ResumeLayout
			// near the end of the constructor.
			this.panelCountryIdentifier.SuspendLayout();
			this.panelContentNavBar.SuspendLayout();
			this.panelContent.SuspendLayout();
            this.panelContentSubPanel.SuspendLayout();
            this.m_grpDateFormat.SuspendLayout();
            this.m_grpTimePeriod.SuspendLayout();
            this.m_grpDriverList.SuspendLayout();
            this.m_grpReportSelection.SuspendLayout();
            this.SuspendLayout();

			// 
			// panelCountryIdentifier
			// 
			this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0))); 
            // The top strip holds the evaluation month text box, its change button, and the site
            // label and combo box; positions are fixed pixel offsets inside this panel.
            this.panelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
            this.panelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
            this.panelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
            this.panelCountryIdentifier.Controls.Add(this.m_lblSite);
            this.panelCountryIdentifier.Controls.Add(this.m_cboSite);

			// The strip spans y 53 to 89 (53 plus height 36), which is why the navigation bar
			// below starts at y 90.
			this.panelCountryIdentifier.Location = new System.Drawing.Point(147, 53);
			this.panelCountryIdentifier.Name = "panelCountryIdentifier";
			this.panelCountryIdentifier.Size = new System.Drawing.Size(656, 36);

			// 
            // m_cmdMonthValue
            // 
            this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
            // The icon path is IconLocation with the file name appended directly, so IconLocation
            // must end with a path separator; the Bitmap constructor throws if the file cannot be
            // opened, which would abort building the form.
            this.m_cmdMonthValue.Image = new Bitmap(Globals.GetInstance().IconLocation + "Change Month.JPG");
            this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
            this.m_cmdMonthValue.Name = "cmdMonthValue";
            this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
            this.m_cmdMonthValue.TabIndex = 1;
            // The month button is the visible way to change the evaluation month, because the text
            // box beside it is read-only.
            this.m_cmdMonthValue.Click +=new EventHandler(m_cmdMonthValue_Click);
            this.m_cmdMonthValue.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_cmdMonthValue.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_txtEvaluationMonth
			// 
            this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10); 
            this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
            this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
            this.m_txtEvaluationMonth.TabIndex = 0;
			// This Globals value is only a starting point: both branches of the if below overwrite
			// the text, so the box ends up showing either the session value or the current month.
			this.m_txtEvaluationMonth.Text = Globals.GetInstance().EvaluationMonth;
			// Read-only with a Window back colour, so the box looks editable but typing does not
			// change it.
			this.m_txtEvaluationMonth.ReadOnly = true;
			this.m_txtEvaluationMonth.BackColor = System.Drawing.SystemColors.Window;

			// The session value is used only when the key holds something that is non-blank after
			// trimming; null, empty or whitespace-only values fall through to the current month.
			if ((Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
				&& (Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0))
			{
				this.m_txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			}
			else
			{
				// The fallback joins the month name and year with a bare comma, no space. For
				// month 3 it is GetMonthName(3) followed by "," and the four-digit year, so code
				// parsing this text must expect that exact form.
				this.m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) + "," + DateTime.Now.Year;
			}

			this.m_txtEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_txtEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"]; 
			// KeyDown still fires on a read-only TextBox, so OnEditEvaluationMonth sees key
			// presses even though they cannot change the text.
			this.m_txtEvaluationMonth.KeyDown += new KeyEventHandler(OnEditEvaluationMonth);
			// 
			// lblEvaluationMonth
			// 
            this.m_lblEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // The label takes its font from the CountryIdentifier entries but its colour from the
            // ContentNavBar entry; changing either table affects it.
            this.m_lblEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 
            this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
            this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
            this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
            this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("DriverReport.EvaluationMonth", Globals.GetInstance().Culture);
            this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblSite
			// 
            this.m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Like the evaluation month label, this uses the CountryIdentifier font with the
            // ContentNavBar colour.
            this.m_lblSite.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 
            this.m_lblSite.Location = new System.Drawing.Point(453, 13);
            this.m_lblSite.Name = "m_lblSite";
            this.m_lblSite.Size = new System.Drawing.Size(69, 17);
            this.m_lblSite.Text = ResourceHandler.GetValue("DriverReport.Site", Globals.GetInstance().Culture);
            this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cboSite
			// 
            this.m_cboSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cboSite.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"]; 
            // The combo box sits directly after its label: the label starts at x 453 and is 69
            // wide, so it ends at 522, where the combo begins.
            this.m_cboSite.Location = new System.Drawing.Point(522, 10);
            this.m_cboSite.Name = "m_cboSite";
            this.m_cboSite.Size = new System.Drawing.Size(132, 24);
            this.m_cboSite.TabIndex = 2;
            // DropDownList limits the user to the listed sites, with no free-text entry, so the
            // selected item always comes from whatever list is loaded into it.
            this.m_cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// SelectedIndexChanged fires for selections made in code as well as by the user, so
			// filling or preselecting this list after this point runs
			// m_cboSite_SelectedIndexChanged.
			this.m_cboSite.SelectedIndexChanged +=new EventHandler(m_cboSite_SelectedIndexChanged);
			this.m_cboSite.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// panelContentNavBar
			// 
            this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153))); 
            this.panelContentNavBar.Controls.Add(this.m_cmdGenerateCSV);
            this.panelContentNavBar.Controls.Add(this.m_cmdCancel);
            this.panelContentNavBar.Controls.Add(this.m_cmdPrint);
            this.panelContentNavBar.Controls.Add(this.m_pBar);

            // Starts at y 90, just below the top strip; with height 54 it ends at 144, and the
            // content panel begins at 146.
            this.panelContentNavBar.Location = new System.Drawing.Point(144, 90); 
            this.panelContentNavBar.Name = "panelContentNavBar";
            this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
            this.panelContentNavBar.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			this.panelContentNavBar.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 
			// 
			// m_cmdGenerateCSV
			// 
            this.m_cmdGenerateCSV.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdGenerateCSV.Image = new Bitmap(Globals.GetInstance().IconLocation + "CSV.png");
            // Image aligned to the top and text to the bottom lets icon and caption share the
            // 40-pixel-high button; the same pairing is used on cancel and preview.
            this.m_cmdGenerateCSV.ImageAlign = ContentAlignment.TopCenter;
            this.m_cmdGenerateCSV.Location = new System.Drawing.Point(105, 7); 
            this.m_cmdGenerateCSV.Name = "m_cmdGenerateCSV";
            this.m_cmdGenerateCSV.Size = new System.Drawing.Size(120, 40);
            this.m_cmdGenerateCSV.TabIndex = 5;
            this.m_cmdGenerateCSV.Text = ResourceHandler.GetValue("DriverReport.GenerateCSV", Globals.GetInstance().Culture);
            this.m_cmdGenerateCSV.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdGenerateCSV.Click +=new EventHandler(m_cmdGenerateCSV_Click);
            this.m_cmdGenerateCSV.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cmdGenerateCSV.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 

            // The bar begins at x 330, clear of the cancel button, which ends at 319 (233 plus
            // width 86).
            this.m_pBar.Location = new System.Drawing.Point(330, 7);
            this.m_pBar.Name = "m_pBar";
            this.m_pBar.Size = new System.Drawing.Size(290, 30);
            // Step 1 means each PerformStep call advances the bar by one unit.
            this.m_pBar.Step = 1;
            this.m_pBar.Minimum = 0;
            // Value must lie between Minimum 0 and Maximum, which stays at the ProgressBar default
            // of 100 here; a pBarValue outside that range makes this setter throw
            // ArgumentOutOfRangeException during construction.
            this.m_pBar.Value = pBarValue;
            // Visibility is decided once from bHours as the form is built; later changes to bHours
            // have no effect unless other code calls Show or Hide again.
            if (!bHours) m_pBar.Hide(); else m_pBar.Show();
  
			// 
			// m_cmdCancel
			// 
            this.m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation + "CANCEL.ICO");
            this.m_cmdCancel.ImageAlign = ContentAlignment.TopCenter;
            this.m_cmdCancel.Location = new System.Drawing.Point(233, 7);
            this.m_cmdCancel.Name = "m_cmdCancel";
            this.m_cmdCancel.Size = new System.Drawing.Size(86, 40);
            // Tab order in the navigation bar starts at cancel (0), then preview (1), then CSV
            // (5).
            this.m_cmdCancel.TabIndex = 0;
            this.m_cmdCancel.Text = ResourceHandler.GetValue("DriverReport.Cancel", Globals.GetInstance().Culture);
            this.m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // Cancel is wired only through this Click handler; the form's CancelButton is not set
            // here, so Escape does not reach it by that route.
            this.m_cmdCancel.Click +=new EventHandler(m_cmdCancel_Click);
            this.m_cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 
			// 
			// m_cmdPrint
			// 
            this.m_cmdPrint.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdPrint.Image = new Bitmap(Globals.GetInstance().IconLocation + "Report preview.JPG");
            this.m_cmdPrint.ImageAlign = ContentAlignment.TopCenter;
            this.m_cmdPrint.Location = new System.Drawing.Point(12, 7); 
            this.m_cmdPrint.Name = "m_cmdPrint";
            this.m_cmdPrint.Size = new System.Drawing.Size(86, 40);
            this.m_cmdPrint.TabIndex = 1;
            this.m_cmdPrint.Text = ResourceHandler.GetValue("DriverReport.Preview", Globals.GetInstance().Culture);
            this.m_cmdPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdPrint.Click +=new EventHandler(m_cmdPrint_Click);
            this.m_cmdPrint.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cmdPrint.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 

			// 
			// panelContent
			// 
			this.panelContent.AutoScroll = true; 
			this.panelContent.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(211)), ((System.Byte)(206))); 
            // The content panel holds a single sub panel, and the four group boxes live inside
            // that sub panel.
            this.panelContent.Controls.Add(this.panelContentSubPanel);
            // Positioned at y 146, just below the navigation bar, which ends at 144.
            this.panelContent.Location = new System.Drawing.Point(145, 146);
			this.panelContent.Name = "panelContent";
			this.panelContent.Size = new System.Drawing.Size(880, 580);
			this.panelContent.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			this.panelContent.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// panelContentSubPanel
			// 
            this.panelContentSubPanel.Controls.Add(this.m_grpDateFormat);
            this.panelContentSubPanel.Controls.Add(this.m_grpTimePeriod);
            this.panelContentSubPanel.Controls.Add(this.m_grpDriverList);
            this.panelContentSubPanel.Controls.Add(this.m_grpReportSelection);
            // The sub panel is a fixed 620 by 390 block. Its left column holds report selection (y
            // 8), date format (y 93) and time period (y 184) at x 1, and the driver list fills the
            // right column at x 303.
            this.panelContentSubPanel.Location = new System.Drawing.Point(3, 3);
            this.panelContentSubPanel.Name = "panelContentSubPanel";
            this.panelContentSubPanel.Size = new System.Drawing.Size(620, 390);
            this.panelContentSubPanel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.panelContentSubPanel.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_grpDateFormat
			// 
            this.m_grpDateFormat.Controls.Add(this.m_cboDateFormat);
            this.m_grpDateFormat.Location = new System.Drawing.Point(1, 93);
            this.m_grpDateFormat.Name = "m_grpDateFormat";
            this.m_grpDateFormat.Size = new System.Drawing.Size(296, 72);
            // Group boxes are not tab stops themselves; focus moves into their child controls
            // instead.
            this.m_grpDateFormat.TabStop = false;
            this.m_grpDateFormat.TabIndex = 1;
            this.m_grpDateFormat.Text = ResourceHandler.GetValue("DriverReport.DateFormat", Globals.GetInstance().Culture);
            this.m_grpDateFormat.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_grpDateFormat.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_cboDateFormat
			// 
            this.m_cboDateFormat.Location = new System.Drawing.Point(8, 24);
            this.m_cboDateFormat.Name = "m_cboDateFormat";
            this.m_cboDateFormat.Size = new System.Drawing.Size(264, 21);
            this.m_cboDateFormat.TabIndex = 0;
            // Fixed-list date format choice; m_cboDateFormat_SelectedIndexChanged runs whenever
            // the selection changes, including selections made in code.
            this.m_cboDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboDateFormat.SelectedIndexChanged +=new EventHandler(m_cboDateFormat_SelectedIndexChanged);
            this.m_cboDateFormat.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cboDateFormat.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// grpTimePeriod
			// 
            this.m_grpTimePeriod.Controls.Add(this.m_cmdToDate);
            this.m_grpTimePeriod.Controls.Add(this.m_cmdFromDate);
            this.m_grpTimePeriod.Controls.Add(this.m_txtToDate);
            this.m_grpTimePeriod.Controls.Add(this.m_lblDateTo);
            this.m_grpTimePeriod.Controls.Add(this.m_txtFromDate);
            this.m_grpTimePeriod.Controls.Add(this.m_lblDateFrom);
            this.m_grpTimePeriod.Controls.Add(this.m_optIndividualDate);
            this.m_grpTimePeriod.Controls.Add(this.m_optEvaluationMonth);
            this.m_grpTimePeriod.Location = new System.Drawing.Point(1, 184);
            this.m_grpTimePeriod.Name = "m_grpTimePeriod";
            this.m_grpTimePeriod.Size = new System.Drawing.Size(296, 156);
            this.m_grpTimePeriod.TabStop = false;
            this.m_grpTimePeriod.TabIndex = 2;
            this.m_grpTimePeriod.Text = ResourceHandler.GetValue("DriverReport.Period", Globals.GetInstance().Culture);
            this.m_grpTimePeriod.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_grpTimePeriod.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_cmdToDate
			// 
            this.m_cmdToDate.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            // The to-date calendar button shares y 124 with its text box, and the from-date button
            // shares y 92 with its own, so each button sits at the right end of its row.
            this.m_cmdToDate.Location = new System.Drawing.Point(256, 124); 
            this.m_cmdToDate.Name = "m_cmdToDate";
            this.m_cmdToDate.Size = new System.Drawing.Size(24, 16);
            this.m_cmdToDate.TabIndex = 5;
            this.m_cmdToDate.Click +=new EventHandler(m_cmdToDate_Click);
			this.m_cmdToDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cmdToDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_cmdFromDate
			// 
            this.m_cmdFromDate.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            this.m_cmdFromDate.Location = new System.Drawing.Point(256, 92); 
            this.m_cmdFromDate.Name = "m_cmdFromDate";
            this.m_cmdFromDate.Size = new System.Drawing.Size(24, 16);
            this.m_cmdFromDate.TabIndex = 3;
            this.m_cmdFromDate.Click +=new EventHandler(m_cmdFromDate_Click);
			this.m_cmdFromDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cmdFromDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_txtToDate
			// 
            this.m_txtToDate.Location = new System.Drawing.Point(168, 124); 
            this.m_txtToDate.Name = "m_txtToDate";
            this.m_txtToDate.Size = new System.Drawing.Size(80, 20);
            this.m_txtToDate.TabIndex = 4;
            // Both period text boxes start empty, and the user can type into them; nothing here
            // checks their contents.
            this.m_txtToDate.Text = "";
            this.m_txtToDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_txtToDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_lblDateTo
			// 
            this.m_lblDateTo.Location = new System.Drawing.Point(70, 124); 
            this.m_lblDateTo.Name = "m_lblDateTo";
            this.m_lblDateTo.Size = new System.Drawing.Size(98, 16);
            this.m_lblDateTo.Text = ResourceHandler.GetValue("DriverReport.DateTo", Globals.GetInstance().Culture);
			this.m_lblDateTo.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_lblDateTo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            this.m_lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_txtFromDate
			// 
            this.m_txtFromDate.Location = new System.Drawing.Point(168, 92);
            this.m_txtFromDate.Name = "m_txtFromDate";
            this.m_txtFromDate.Size = new System.Drawing.Size(80, 20);
            this.m_txtFromDate.TabIndex = 2;
            this.m_txtFromDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_txtFromDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_lblDateFrom
			// 
            this.m_lblDateFrom.Location = new System.Drawing.Point(70, 92);
            this.m_lblDateFrom.Name = "m_lblDateFrom";
            this.m_lblDateFrom.Size = new System.Drawing.Size(98, 16);
            this.m_lblDateFrom.Text = ResourceHandler.GetValue("DriverReport.DateFrom", Globals.GetInstance().Culture);
			this.m_lblDateFrom.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_lblDateFrom.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            this.m_lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_optIndividualDate
			// 
             this.m_optIndividualDate.Checked = true;
            this.m_optIndividualDate.Location = new System.Drawing.Point(16, 64);
            this.m_optIndividualDate.Name = "m_optIndividualDate";
            this.m_optIndividualDate.Size = new System.Drawing.Size(260, 16);
            this.m_optIndividualDate.TabIndex = 1;
            this.m_optIndividualDate.TabStop = true;
            this.m_optIndividualDate.Text = ResourceHandler.GetValue("DriverReport.PeriodIndividual", Globals.GetInstance().Culture);
            // Click, not CheckedChanged, is wired for both period options, so these handlers run
            // on user clicks rather than on changes to Checked made in code.
            this.m_optIndividualDate.Click +=new EventHandler(m_optIndividualDate_Click);
			this.m_optIndividualDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_optIndividualDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_optEvaluationMonth
			// 
            this.m_optEvaluationMonth.Location = new System.Drawing.Point(16, 32); 
            this.m_optEvaluationMonth.Name = "m_optEvaluationMonth";
            this.m_optEvaluationMonth.Size = new System.Drawing.Size(260, 16);
            this.m_optEvaluationMonth.TabIndex = 0;
            this.m_optEvaluationMonth.Text = ResourceHandler.GetValue("DriverReport.PeriodEvaluationMonth", Globals.GetInstance().Culture);
            this.m_optEvaluationMonth.Click +=new EventHandler(m_optEvaluationMonth_Click);
            // Both radio buttons already sit in m_grpTimePeriod, so checking this one clears
            // m_optIndividualDate; the form therefore opens with the evaluation-month period
            // selected.
            this.m_optEvaluationMonth.Checked = true;
			this.m_optEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_optEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_grpDriverList
			// 
            this.m_grpDriverList.Controls.Add(this.m_lvwDriverList);
            this.m_grpDriverList.Controls.Add(this.m_optNone);
            this.m_grpDriverList.Controls.Add(this.m_optIndividual);
            this.m_grpDriverList.Controls.Add(this.m_optAll);
            this.m_grpDriverList.Location = new System.Drawing.Point(303, 8);
            this.m_grpDriverList.Name = "m_grpDriverList";
            this.m_grpDriverList.Size = new System.Drawing.Size(312, 382);
            this.m_grpDriverList.TabStop = false;
            this.m_grpDriverList.TabIndex = 3;
            this.m_grpDriverList.Text = ResourceHandler.GetValue("DriverReport.DriverList", Globals.GetInstance().Culture);
            this.m_grpDriverList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_grpDriverList.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_lvwDriverList
			// 
            this.m_lvwDriverList.CheckBoxes = true;
			// One item with empty text is added at construction; StateImageIndex 0 shows it with
			// an unchecked box. Any code that fills the list must handle this placeholder row.
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            listViewItem1.StateImageIndex = 0;
            this.m_lvwDriverList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.m_lvwDriverList.Location = new System.Drawing.Point(8, 56);
            this.m_lvwDriverList.Name = "m_lvwDriverList";
            this.m_lvwDriverList.Size = new System.Drawing.Size(296, 320);
            this.m_lvwDriverList.TabIndex = 3;
            // Details view shows one column per header in the Columns collection, and clicking a
            // header raises ColumnClick.
            this.m_lvwDriverList.View = System.Windows.Forms.View.Details; 
            // Column clicks go to m_lvwDriverList_ColumnClicked, which works alongside the sorter
            // assigned on the next line.
            this.m_lvwDriverList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(m_lvwDriverList_ColumnClicked);
            // Assigning ListViewItemSorter makes the list view order its items with the shared
            // ColumnSorter from here on.
            this.m_lvwDriverList.ListViewItemSorter=m_LogFileListColumnSorter;
            this.m_lvwDriverList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_lvwDriverList.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            // Only the width of columnHeader1 is set here, at 21 pixels.
            this.columnHeader1.Width = 21; 
			// 
			// m_optNone
			// 
            this.m_optNone.Location = new System.Drawing.Point(216, 24); 
            this.m_optNone.Name = "m_optNone";
            this.m_optNone.Size = new System.Drawing.Size(92, 20);
            this.m_optNone.TabIndex = 2;
            this.m_optNone.Text = ResourceHandler.GetValue("DriverReport.None", Globals.GetInstance().Culture);
            // As with the period options, these respond to Click, so changing Checked in code does
            // not run their handlers.
            this.m_optNone.Click += new EventHandler(m_optNone_Click);
			this.m_optNone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_optNone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_optIndividual
			// 
            this.m_optIndividual.Location = new System.Drawing.Point(116, 24);
            this.m_optIndividual.Name = "m_optIndividual";
            this.m_optIndividual.Size = new System.Drawing.Size(100, 20);
            this.m_optIndividual.TabIndex = 1;
            this.m_optIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual", Globals.GetInstance().Culture);
            this.m_optIndividual.Click += new EventHandler(m_optIndividual_Click);
			this.m_optIndividual.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_optIndividual.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_optAll
			// 
            this.m_optAll.Location = new System.Drawing.Point(16, 24); 
            this.m_optAll.Name = "m_optAll";
            this.m_optAll.Size = new System.Drawing.Size(100, 20);
            this.m_optAll.TabIndex = 0;
            this.m_optAll.Text = ResourceHandler.GetValue("DriverReport.All", Globals.GetInstance().Culture);
            this.m_optAll.Click += new EventHandler(m_optAll_Click);
			this.m_optAll.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_optAll.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
			// 
			// m_grpReportSelection
			// 
            this.m_grpReportSelection.Controls.Add(this.m_cboDriverReportType);
            // The report selection group is 64 pixels high at design size; that is the height
            // first copied into the height field below.
            this.m_grpReportSelection.Location = new System.Drawing.Point(1, 8);
            this.m_grpReportSelection.Name = "m_grpReportSelection";
            this.m_grpReportSelection.Size = new System.Drawing.Size(296, 64);
            this.m_grpReportSelection.TabIndex = 0;
            this.m_grpReportSelection.Text = ResourceHandler.GetValue("DriverReport.ReportSelection", Globals.GetInstance().Culture);
            this.m_grpReportSelection.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_grpReportSelection.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
		   // First capture of the group height, taken before scaling: 64 here. It is read again
		   // after scaling, and that later value overwrites this one.
		   height = this.m_grpReportSelection.Height; 
            // 
            // m_cmdCalenderEnd
            // 
            this.m_cmdCalenderEnd.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            this.m_cmdCalenderEnd.Location = new System.Drawing.Point(216, 123); 
            this.m_cmdCalenderEnd.Name = "m_cmdCalenderEnd";
            this.m_cmdCalenderEnd.Size = new System.Drawing.Size(24, 16);
            this.m_cmdCalenderEnd.TabIndex = 4;
            this.m_cmdCalenderEnd.Click +=new EventHandler(m_cmdCalenderEnd_Click);
            this.m_cmdCalenderEnd.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cmdCalenderEnd.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            // 
            // m_cmdCalenderStart
            // 
            this.m_cmdCalenderStart.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            this.m_cmdCalenderStart.Location = new System.Drawing.Point(216, 91); 
            this.m_cmdCalenderStart.Name = "m_cmdCalenderStart";
            this.m_cmdCalenderStart.Size = new System.Drawing.Size(24, 16);
            this.m_cmdCalenderStart.TabIndex = 2;
            this.m_cmdCalenderStart.Click +=new EventHandler(m_cmdCalenderStart_Click);
            this.m_cmdCalenderStart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cmdCalenderStart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            // 
            // m_txtEndDate
            // 
            this.m_txtEndDate.Location = new System.Drawing.Point(126, 123); 
            this.m_txtEndDate.Name = "m_txtEndDate";
            this.m_txtEndDate.Size = new System.Drawing.Size(83, 20);
            this.m_txtEndDate.Text = "";
            this.m_txtEndDate.TabIndex = 3;
            this.m_txtEndDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_txtEndDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            // 
            // m_lblEndDate
            // 
            this.m_lblEndDate.Location = new System.Drawing.Point(16, 125); 
            this.m_lblEndDate.Name = "m_lblEndDate";
            this.m_lblEndDate.Size = new System.Drawing.Size(110, 16);
            // This chained assignment sets both the end-date and the start-date labels to the
            // EndDate text. The start-date label only gets its own caption further down.
            this.m_lblEndDate.Text =
            this.m_lblStartDate.Text = ResourceHandler.GetValue("DriverReport.EndDate", Globals.GetInstance().Culture);
            this.m_lblEndDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_lblEndDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            this.m_lblEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtStartDate
            // 
            this.m_txtStartDate.Location = new System.Drawing.Point(126, 91); 
            this.m_txtStartDate.Name = "m_txtStartDate";
            this.m_txtStartDate.Size = new System.Drawing.Size(83, 20);
            this.m_txtStartDate.TabIndex = 1;
            this.m_txtStartDate.Text = "";
            this.m_txtStartDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_txtStartDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            // 
            // m_lblStartDate
            // 
            this.m_lblStartDate.Location = new System.Drawing.Point(16, 93); 
            this.m_lblStartDate.Name = "m_lblStartDate";
            this.m_lblStartDate.Size = new System.Drawing.Size(110, 16);
            // Must stay after the chained assignment above; moving it earlier would leave the
            // start label showing the end-date caption.
            this.m_lblStartDate.Text = ResourceHandler.GetValue("DriverReport.StartDate", Globals.GetInstance().Culture);
            this.m_lblStartDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_lblStartDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 
            this.m_lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_cboDriverReportType
			// 
            this.m_cboDriverReportType.Location = new System.Drawing.Point(8, 24);
            this.m_cboDriverReportType.Name = "m_cboDriverReportType";
            this.m_cboDriverReportType.Size = new System.Drawing.Size(264, 21);
            this.m_cboDriverReportType.TabIndex = 0;
            this.m_cboDriverReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cboDriverReportType.SelectedIndexChanged +=new EventHandler(m_cboDriverReportType_SelectedIndexChanged);
			this.m_cboDriverReportType.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this.m_cboDriverReportType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"]; 

             // The timer is created with its defaults: disabled, interval 100 ms and no Tick
             // handler added here, so it does nothing until other code configures and starts it.
             this.timer1 = new System.Windows.Forms.Timer();
			// 
			// UIDriverListReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// The 804 by 585 client size is the design size only; the window opens maximized, and
			// only the content panel is stretched to the screen below.
			this.ClientSize = new System.Drawing.Size(804, 585);
            // The three main panels are placed on the form here; each one's children were added to
            // it earlier.
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelContentNavBar);
            this.Controls.Add(this.panelCountryIdentifier);
            this.Name = "UIDriverListReport";
			this.Text = "KISCAN";

            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			// Building the form changes the application-wide help context to the "DRR1" topic, so
			// help requests after construction point at this report.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DRR1"]);
            // MainWindow_Load runs when the form is first shown, after this constructor and
            // LoadParameters have finished.
            this.Load += new System.EventHandler(this.MainWindow_Load);

            // ResumeLayout(false) lifts the suspension without forcing an immediate layout pass;
            // the inner containers are resumed before the form itself.
            this.panelCountryIdentifier.ResumeLayout(false);
            this.panelContentNavBar.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelContentSubPanel.ResumeLayout(false);
            this.m_grpDateFormat.ResumeLayout(false);
            this.m_grpTimePeriod.ResumeLayout(false);
            this.m_grpDriverList.ResumeLayout(false);
            this.m_grpReportSelection.ResumeLayout(false);
            this.ResumeLayout(false);

            // LoadParameters runs only after every control exists and every event handler is
            // wired, so any selection it makes in the combo boxes raises their
            // SelectedIndexChanged handlers.
            LoadParameters();
            // bWindow is left false once construction and parameter loading are done.
            bWindow = false;

            // Scaling factors compare the primary screen's pixel size with an 800 by 600 base,
            // independently for width and height.
            float x, y;
            x = Screen.PrimaryScreen.Bounds.Width;
            y = Screen.PrimaryScreen.Bounds.Height;

            // Control.Scale multiplies the location and size of panelContent and every control
            // inside it, but not their fonts; the top strip, navigation bar and form size stay
            // unscaled. On a 1600 by 1200 screen both factors are 2, so the panel moves from (145,
            // 146) to (290, 292) and grows from 880 by 580 to 1760 by 1160. At 800 by 600 nothing
            // changes.
            panelContent.Scale(new SizeF((float)(x / 800f), (float)(y / 600f)));
            // Second capture, after scaling: on a 1600 by 1200 screen the 64-pixel group becomes
            // 128, and that scaled value is what height holds once the constructor returns.
            height = this.m_grpReportSelection.Height; 
		}
		#endregion
	}
}
