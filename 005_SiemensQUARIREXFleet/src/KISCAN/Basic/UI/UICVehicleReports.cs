/*
 * Lets the user choose a vehicle report type, a site or vehicle group, a period, a date-format
 * column and a set of vehicles, then either previews the report or writes it to a text or CSV
 * file. The constructor builds and scales the controls and calls LoadParameters, which fills the
 * date-format, report-type and site combos and sets the default period from the evaluation month.
 * Choosing a real site or group splits the combo value into a one-letter type and a code, kept in
 * static fields, and FillListView reloads the vehicle list for the current period and date format.
 * GetSelectedVehicles saves the checked registration numbers before each reload so that
 * FillListView can check them again afterwards. Preview saves the selection in static fields,
 * which LoadParameters and AttachToContentPanel read back. The CSV buttons fill the shared
 * startDate, endDate and vehicle arrays and then call the writer for the chosen report.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Selection form for the vehicle reports.
	/// </summary>
	public class UICVehicleReports : System.Windows.Forms.Form
	{
		/// <summary>
		/// Comma-joined, trimmed registration numbers (sub-item 1) of the checked rows.
		/// GetSelectedVehicles and ReceiveCallback write it, and None and Cancel empty it. After a
		/// reload, FillListView splits it on commas to check the matching rows again. Because it is
		/// static, it also outlives this form instance.
		/// </summary>
		private static String strSelectedVehicle = null;
        /// <summary>
        /// Text of the report-type combo, recorded by the report-type change handler and passed on
        /// by VehEventFault as the selected type.
        /// </summary>
        public static String m_strSelectedType = null;
		private System.Windows.Forms.Button m_cmdGenerateCSV;
		internal System.Windows.Forms.Button m_cmdMonthValue;
		internal System.Windows.Forms.Button m_cmdPreview;
		private System.Windows.Forms.Button m_cmdFromDate;
		private System.Windows.Forms.Button m_cmdToDate;
		internal System.Windows.Forms.Button m_cmdCancel;
		private System.Windows.Forms.GroupBox m_grpDateFormat;
		private System.Windows.Forms.GroupBox m_grpTimePeriod;
		private System.Windows.Forms.GroupBox m_grpVehicleList;
		private System.Windows.Forms.GroupBox m_grpReportSelection;
		internal System.Windows.Forms.ComboBox m_cboSite;
		private System.Windows.Forms.ComboBox m_cboDateFormat;
		/// <summary>
		/// Items are localised report names, so every comparison with this combo's Text uses
		/// strings from ResourceHandler rather than fixed keys.
		/// </summary>
		private System.Windows.Forms.ComboBox m_cboVehicleReportType;
		internal System.Windows.Forms.Label m_lblEvaluationMonth;
		internal System.Windows.Forms.Label m_lblSite;
		private System.Windows.Forms.Label m_lblDateTo;
		private System.Windows.Forms.Label m_lblDateFrom;
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		private System.Windows.Forms.TextBox m_txtToDate;
		private System.Windows.Forms.TextBox m_txtFromDate;
		private System.Windows.Forms.RadioButton m_optIndividualDate;
		private System.Windows.Forms.RadioButton m_optEvaluationMonth;
		private System.Windows.Forms.RadioButton m_optNone;
		private System.Windows.Forms.RadioButton m_optIndividual;
		private System.Windows.Forms.RadioButton m_optAll;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Panel panelContentSubPanel;
		/// <summary>
		/// Column 1 holds the registration number and column 2 holds the value for the chosen date
		/// format. The check state of each row is what Preview and the CSV handlers collect.
		/// </summary>
		private ListView m_lvwVehicleList;
		/// <summary>
		/// Holds the same code as m_siteCode, without the one-letter S/V prefix. The CSV writers
		/// pass it on as the site argument, and FillListView and the site-value handler both set
		/// it.
		/// </summary>
		public static string m_iSiteID = null;
		public static string strSiteName = null;
		public string val;
		
		/// <summary>
		/// Registration numbers of the checked rows, in CheckedIndices order. Preview and most CSV
		/// branches rebuild it just before they use it.
		/// </summary>
		public static String[] strVehicleList = null;
		/// <summary>
		/// Sized to match strVehicleList by Preview and some CSV branches. Only Preview fills its
		/// entries, with the same column-1 text.
		/// </summary>
		public static String[] strVehicleCode = null;
		/// <summary>
		/// Registration numbers used only by the speed-profile and RPM-profile CSV branches, which
		/// fill this array instead of strVehicleList.
		/// </summary>
		public static String[] strVehRegCode = null;
		/// <summary>
		/// Column-2 text (the date-format value) of each checked row, at the same index as
		/// strVehicleList. The daily-activity and driver-activity CSV branches fill it.
		/// </summary>
		public static String[] strVehicleListDate = null;

		/// <summary>
		/// Period bounds shared by the handlers and CSV writers. Each writer recomputes them from
		/// the evaluation month or the individual dates before it uses them.
		/// </summary>
		public static string startDate = null;
		public static string endDate = null;
		private ColumnHeader columnHeader;

		public static string strDateFormat = null;
        /// <summary>
        /// Date-format combo text saved by Preview and by DailyVehActPCSV. AttachToContentPanel
        /// puts it back into the combo.
        /// </summary>
        public static string m_strDateFormat = null;
		/// <summary>
		/// Report-type text recorded by FillListView and Cancel. Cancel uses it to reselect the
		/// same report after reloading the combos.
		/// </summary>
		public static string strRptName=null; 
		
		/// <summary>
		/// Comparer installed as the list view's ListViewItemSorter. The column-click handler sets
		/// its column, data type and order before calling Sort.
		/// </summary>
		ColumnSorter m_LogFileListColumnSorter = new ColumnSorter();
        /// <summary>
        /// Evaluation month text in the form "Month,Year" or "Month, Year".
        /// CommonFunctions.MonthYearToDate converts it to a DateTime, from which the first and last
        /// day of the month are taken.
        /// </summary>
        public static string m_strEvaluationMonthDate;
        /// <summary>
        /// Individual-period bounds as text. The individual-date option and the two calendar
        /// buttons set them, and VehEventFault and several CSV writers read them when the
        /// evaluation-month option is off.
        /// </summary>
        public static string m_strDateFrom;
        public static string m_strDateTo;
        /// <summary>
        /// Read after EquipListCSV returns. When it is false, the vehicle-selection error message
        /// is shown.
        /// </summary>
        public static bool m_bol = true;
        public static string m_strSiteName = null;

        /// <summary>
        /// Main window and its three panels, handed over by AttachToContentPanel. Preview passes
        /// them on so the report view can take over the same panels.
        /// </summary>
        private MainWindow m_AppWindow = null;
        private System.Windows.Forms.Panel m_PanelContent = null;
        private System.Windows.Forms.Panel m_PanelContentNavigation = null;
        private System.Windows.Forms.Panel m_PanelCountryIdentifier = null;
        private Hashtable HtGlobal = new Hashtable();
        /// <summary>
        /// A single DateDialog kept for m_cmdMonthValue_Click. The other calendar handlers create a
        /// fresh dialog each time.
        /// </summary>
        private DateDialog dt = new DateDialog();
        /// <summary>
        /// Index selected in the site combo by AttachToContentPanel. The default of 1 is the first
        /// entry after the "Sites" header. FillSiteCombo changes it to the entry whose site code
        /// matches the session's Site.
        /// </summary>
        private int iSiteIndex = 1;
        /// <summary>
        /// VehicleSite entries bound to the site combo: a site header, the sites, a group header,
        /// then the groups. The owner-draw handler indexes this list directly.
        /// </summary>
        private ArrayList alSiteCombo = new ArrayList();
        /// <summary>
        /// Height of the report-selection group after scaling. The report-type handler restores
        /// this height when it shows the other groups again.
        /// </summary>
        public int iGrbrptHt = 0;

        /// <summary>
        /// Preview snapshot of the report type, period options, date texts, vehicle option, site
        /// and evaluation month. Because these are static, a later instance can restore them in
        /// LoadParameters and AttachToContentPanel.
        /// </summary>
        private static string m_strTypeOfReport = null;
        private static bool m_bEval = false;
        private static bool m_bInd = false;
        private static string m_From = null;
        private static string m_to = null;
        private static bool m_bAll = false;
        private static bool m_bNone = false;
        public static bool m_bIndCheck = false;
        private static string m_strSite = null;
        private static string m_strEval = null;
        /// <summary>
        /// One-letter selection type taken from the site combo value: "S" for a site and "V" for a
        /// vehicle group. It is null while a header entry is selected.
        /// </summary>
        public static string m_strType = null;
        /// <summary>
        /// Site or group code without its prefix. Preview and Generate CSV refuse to run while it
        /// is null, which is the case until a real site or group has been chosen.
        /// </summary>
        public static string m_siteCode = null;


        /// <summary>
        /// Builds every control by hand and sets its position, localised text and fonts, colours
        /// and icons from Globals. It then calls LoadParameters and scales the content sub-panel to
        /// the screen size. The localised texts and font entries must exist in Globals before the
        /// form is created.
        /// </summary>
        public UICVehicleReports()
        {

            System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(UICVehicleReports));
           
            panelCountryIdentifier = new System.Windows.Forms.Panel();
            this.m_cmdMonthValue = new System.Windows.Forms.Button();
            this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
            this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
            this.m_lblSite = new System.Windows.Forms.Label();
            this.m_cboSite = new System.Windows.Forms.ComboBox();
            panelContentNavBar = new System.Windows.Forms.Panel();
            this.m_cmdGenerateCSV = new System.Windows.Forms.Button();
            this.m_cmdPreview = new System.Windows.Forms.Button();

            this.m_cmdCancel = new System.Windows.Forms.Button();
            panelContent = new System.Windows.Forms.Panel();
            panelContentSubPanel = new System.Windows.Forms.Panel();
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
            this.m_grpVehicleList = new System.Windows.Forms.GroupBox();
            this.m_lvwVehicleList = new System.Windows.Forms.ListView();
            this.columnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_optNone = new System.Windows.Forms.RadioButton();
            this.m_optIndividual = new System.Windows.Forms.RadioButton();
            this.m_optAll = new System.Windows.Forms.RadioButton();
            this.m_grpReportSelection = new System.Windows.Forms.GroupBox();
            this.m_cboVehicleReportType = new System.Windows.Forms.ComboBox();
            // Layout is suspended while sizes and positions are set, then resumed with
            // ResumeLayout(false) at the end of the build, so that each change does not trigger a
            // relayout.
            panelCountryIdentifier.SuspendLayout();
            panelContentNavBar.SuspendLayout();
            panelContent.SuspendLayout();
            panelContentSubPanel.SuspendLayout();
            this.m_grpDateFormat.SuspendLayout();
            this.m_grpTimePeriod.SuspendLayout();
            this.m_grpVehicleList.SuspendLayout();
            this.m_grpReportSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCountryIdentifier
            // 
            panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((byte)(254)), ((byte)(153)), ((byte)(0)));
            panelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
            panelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
            panelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
            panelCountryIdentifier.Controls.Add(this.m_lblSite);
            panelCountryIdentifier.Controls.Add(this.m_cboSite);
            panelCountryIdentifier.Location = new System.Drawing.Point(147, 53);
            panelCountryIdentifier.Name = "panelCountryIdentifier";
            panelCountryIdentifier.Size = new System.Drawing.Size(656, 36);
            // 
            // m_cmdMonthValue
            // 
            this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
            // The icon path is IconLocation followed by the file name. A missing or unreadable
            // image makes the Bitmap constructor throw, and the form is not created.
            this.m_cmdMonthValue.Image = new Bitmap(Globals.GetInstance().IconLocation + "Change Month.JPG");
            this.m_cmdMonthValue.Name = "m_cmdMonthValue";
            this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
            this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
            this.m_cmdMonthValue.TabIndex = 1;
            this.m_cmdMonthValue.Click += new System.EventHandler(this.m_cmdMonthValue_Click);
            // The font family and size come from Globals dictionaries keyed by panel area
            // ("CountryIdentifier", "ContentNavBar", "Content"). The same pattern is repeated for
            // each control in that area.
            this.m_cmdMonthValue.Font =
              new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
              (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),
              FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            // The unboxing cast throws if the FontColour entry is missing or is not a Color.
            this.m_cmdMonthValue.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            // 
            // m_txtEvaluationMonth
            // 
            this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
            this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
            this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
            this.m_txtEvaluationMonth.TabIndex = 0;
            this.m_txtEvaluationMonth.Text = "";
            // The box is read-only, so the month changes only through the dialog opened by the
            // month button or by a key press (OnEditEvaluationMonth).
            this.m_txtEvaluationMonth.ReadOnly = true;
            this.m_txtEvaluationMonth.BackColor = System.Drawing.Color.White;
		

			
            // A non-blank evaluation month stored in the session wins. Otherwise the current month
            // name and year are joined with a comma and no space, and MonthYearToDate later has to
            // parse that form.
            if ((Globals.GetInstance().SessionInfo ["EvaluationMonth"] != null) && (Globals.GetInstance().SessionInfo ["EvaluationMonth"].ToString().Trim().Length > 0))
            {
                this.m_txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
            }
            else
            {
                this.m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) + ","
                    + DateTime.Now.Year;
            }

            this.m_txtEvaluationMonth.Font =
           new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
           (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),
           FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_txtEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            // Any key pressed in the read-only box opens the month dialog through ChangeDate,
            // instead of editing the text.
            this.m_txtEvaluationMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditEvaluationMonth);
            // 
            // m_lblEvaluationMonth
            // 
            this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
            this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
            this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
            this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("VehicleReport.EvaluationMonth", Globals.GetInstance().Culture);
            this.m_lblEvaluationMonth.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lblSite
            // 
            this.m_lblSite.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

            this.m_lblSite.Location = new System.Drawing.Point(407, 13);
            this.m_lblSite.Name = "m_lblSite";
            this.m_lblSite.Size = new System.Drawing.Size(115, 17);
            this.m_lblSite.Text = ResourceHandler.GetValue("VehicleReport.SelectionCriteria", Globals.GetInstance().Culture);
            this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
            this.m_cboSite.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cboSite.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            this.m_cboSite.Location = new System.Drawing.Point(522, 10);
            this.m_cboSite.Name = "m_cboSite";
            this.m_cboSite.Size = new System.Drawing.Size(132, 24);
            this.m_cboSite.TabIndex = 2;
            // With DropDownList the user can only pick listed entries, so SelectedValue always
            // carries one of the S/V codes from FillSiteCombo.
            this.m_cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // This handler only re-checks rows when "All" is selected. The reload on a site change
            // comes from the SelectedValueChanged handler that FillSiteCombo attaches.
            this.m_cboSite.SelectedIndexChanged += new System.EventHandler(this.m_cboSite_SelectedIndexChanged);
            // 
            // panelContentNavBar
            // 
            panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(102)), ((byte)(153)));
            panelContentNavBar.Controls.Add(this.m_cmdGenerateCSV);
            panelContentNavBar.Controls.Add(this.m_cmdPreview);
            panelContentNavBar.Controls.Add(this.m_cmdCancel);
            panelContentNavBar.Location = new System.Drawing.Point(144, 90);
            panelContentNavBar.Name = "panelContentNavBar";
            panelContentNavBar.Size = new System.Drawing.Size(666, 54);
            panelContentNavBar.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            panelContentNavBar.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // 
            // m_cmdGenerateCSV
            // 
            this.m_cmdGenerateCSV.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdGenerateCSV.Image = new Bitmap(Globals.GetInstance().IconLocation + "CSV.png");
            this.m_cmdGenerateCSV.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_cmdGenerateCSV.Location = new System.Drawing.Point(105, 7);
            this.m_cmdGenerateCSV.Name = "m_cmdGenerateCSV";
            this.m_cmdGenerateCSV.Size = new System.Drawing.Size(120, 40);
            this.m_cmdGenerateCSV.TabIndex = 5;
            this.m_cmdGenerateCSV.Text = ResourceHandler.GetValue("VehicleReport.GenerateCSV", Globals.GetInstance().Culture);
            this.m_cmdGenerateCSV.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdGenerateCSV.Click += new System.EventHandler(this.m_cmdGenerateCSV_Click);
            this.m_cmdGenerateCSV.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdGenerateCSV.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // 
            // m_cmdPreview
            // 
            this.m_cmdPreview.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdPreview.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdPreview.Image = new Bitmap(Globals.GetInstance().IconLocation + "Report preview.JPG");
            this.m_cmdPreview.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_cmdPreview.Location = new System.Drawing.Point(12, 7);
            this.m_cmdPreview.Name = "m_cmdPreview";
            this.m_cmdPreview.Size = new System.Drawing.Size(86, 40);
            this.m_cmdPreview.TabIndex = 4;
            this.m_cmdPreview.Text = ResourceHandler.GetValue("VehicleReport.Preview", Globals.GetInstance().Culture);
            this.m_cmdPreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdPreview.Click += new System.EventHandler(this.m_cmdPreview_Click);
            this.m_cmdPreview.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdPreview.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // 
            // m_cmdCancel
            // 
            this.m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdCancel.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation + "CANCEL.ICO");
            this.m_cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_cmdCancel.Location = new System.Drawing.Point(233, 7);
            this.m_cmdCancel.Name = "m_cmdCancel";
            this.m_cmdCancel.Size = new System.Drawing.Size(86, 40);
            this.m_cmdCancel.TabIndex = 3;
            this.m_cmdCancel.Text = ResourceHandler.GetValue("VehicleReport.Cancel", Globals.GetInstance().Culture);
            this.m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
            this.m_cmdCancel.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // 
            // panelContent
            // 
            panelContent.AutoScroll = true;
            panelContent.BackColor = System.Drawing.Color.FromArgb(((byte)(214)), ((byte)(211)), ((byte)(206)));
            panelContent.Controls.Add(panelContentSubPanel);
            panelContent.Location = new System.Drawing.Point(145, 146);
            panelContent.Name = "panelContent";
            panelContent.Size = new System.Drawing.Size(850, 560);
            panelContent.Font =
             new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
             (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
             FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            panelContent.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			
            // 
            // panelContentSubPanel
            // 
            panelContentSubPanel.Controls.Add(this.m_grpDateFormat);
            panelContentSubPanel.Controls.Add(this.m_grpTimePeriod);
            panelContentSubPanel.Controls.Add(this.m_grpVehicleList);
            panelContentSubPanel.Controls.Add(this.m_grpReportSelection);
            panelContentSubPanel.Location = new System.Drawing.Point(3, 3);
            panelContentSubPanel.Name = "panelContentSubPanel";
            panelContentSubPanel.Size = new System.Drawing.Size(630, 390);
            panelContentSubPanel.Font =
             new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
             (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
             FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            panelContentSubPanel.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
            // 
            // m_grpDateFormat
            // 
            this.m_grpDateFormat.Controls.Add(this.m_cboDateFormat);
            this.m_grpDateFormat.Location = new System.Drawing.Point(1, 93);
            this.m_grpDateFormat.Name = "m_grpDateFormat";
            this.m_grpDateFormat.Size = new System.Drawing.Size(296, 72);
            this.m_grpDateFormat.TabStop = false;
            this.m_grpDateFormat.Text = ResourceHandler.GetValue("VehicleReport.DateFormat", Globals.GetInstance().Culture);
            this.m_cboDateFormat.Location = new System.Drawing.Point(16, 24);
            this.m_cboDateFormat.Name = "m_cboDateFormat";
            this.m_cboDateFormat.Size = new System.Drawing.Size(264, 21);
            this.m_cboDateFormat.TabIndex = 7;
            this.m_cboDateFormat.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cboDateFormat.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.m_cboDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Changing the date format reloads the vehicle list, because column 2 and the query
            // both depend on the chosen format.
            this.m_cboDateFormat.SelectedIndexChanged += new System.EventHandler(this.m_cboDateFormat_SelectedIndexChanged);


            
            this.m_grpDateFormat.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grpDateFormat.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_grpTimePeriod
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
            this.m_grpTimePeriod.Text = ResourceHandler.GetValue("VehicleReport.Period", Globals.GetInstance().Culture);

            this.m_grpTimePeriod.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grpTimePeriod.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_cmdToDate
            // 
            this.m_cmdToDate.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            this.m_cmdToDate.Location = new System.Drawing.Point(256, 124);
            this.m_cmdToDate.Name = "m_cmdToDate";
            this.m_cmdToDate.Size = new System.Drawing.Size(24, 16);
            this.m_cmdToDate.TabIndex = 13;
            this.m_cmdToDate.Click += new System.EventHandler(this.m_cmdToDate_Click);
            this.m_cmdToDate.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdToDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_cmdFromDate
            // 
            this.m_cmdFromDate.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            this.m_cmdFromDate.Location = new System.Drawing.Point(256, 92);
            this.m_cmdFromDate.Name = "m_cmdFromDate";
            this.m_cmdFromDate.Size = new System.Drawing.Size(24, 16);
            this.m_cmdFromDate.TabIndex = 11;
            this.m_cmdFromDate.Click += new System.EventHandler(this.m_cmdFromDate_Click);

            this.m_cmdFromDate.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdFromDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_txtToDate
            // 
            this.m_txtToDate.Location = new System.Drawing.Point(176, 124);
            this.m_txtToDate.Name = "m_txtToDate";
            this.m_txtToDate.Size = new System.Drawing.Size(80, 20);
            this.m_txtToDate.TabIndex = 14;
            this.m_txtToDate.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_txtToDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_lblDateTo
            // 
            this.m_lblDateTo.Location = new System.Drawing.Point(100, 126);
            this.m_lblDateTo.Name = "m_lblDateTo";
            this.m_lblDateTo.Size = new System.Drawing.Size(98, 16);
            this.m_lblDateTo.Text = ResourceHandler.GetValue("VehicleReport.DateTo", Globals.GetInstance().Culture);
            this.m_lblDateTo.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblDateTo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_txtFromDate
            // 
            this.m_txtFromDate.Location = new System.Drawing.Point(176, 92);
            this.m_txtFromDate.Name = "m_txtFromDate";
            this.m_txtFromDate.Size = new System.Drawing.Size(80, 20);
            this.m_txtFromDate.TabIndex = 12;
            this.m_txtFromDate.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_txtFromDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_lblDateFrom
            // 
            this.m_lblDateFrom.Location = new System.Drawing.Point(100, 94);
            this.m_lblDateFrom.Name = "m_lblDateFrom";
            this.m_lblDateFrom.Size = new System.Drawing.Size(98, 16);
            this.m_lblDateFrom.Text = ResourceHandler.GetValue("VehicleReport.DateFrom", Globals.GetInstance().Culture);
            this.m_lblDateFrom.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblDateFrom.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_optIndividualDate
            // 
            this.m_optIndividualDate.Location = new System.Drawing.Point(16, 64);
            this.m_optIndividualDate.Name = "m_optIndividualDate";
            this.m_optIndividualDate.Size = new System.Drawing.Size(260, 16);
            this.m_optIndividualDate.TabIndex = 9;
            this.m_optIndividualDate.Text = ResourceHandler.GetValue("VehicleReport.PeriodIndividual", Globals.GetInstance().Culture);
            this.m_optIndividualDate.Click += new System.EventHandler(this.m_optIndividualDate_Click);
            this.m_optIndividualDate.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optIndividualDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_optEvaluationMonth
            // 
            this.m_optEvaluationMonth.Location = new System.Drawing.Point(16, 32);
            this.m_optEvaluationMonth.Name = "m_optEvaluationMonth";
            this.m_optEvaluationMonth.Size = new System.Drawing.Size(260, 16);
            this.m_optEvaluationMonth.TabIndex = 6;
            this.m_optEvaluationMonth.Text = ResourceHandler.GetValue("VehicleReport.PeriodEvaluationMonth", Globals.GetInstance().Culture);
            this.m_optEvaluationMonth.Click += new System.EventHandler(this.m_optEvaluationMonth_Click);
            this.m_optEvaluationMonth.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // 
            // m_grpVehicleList
            // 
            this.m_grpVehicleList.Controls.Add(this.m_lvwVehicleList);
            this.m_grpVehicleList.Controls.Add(this.m_optNone);
            this.m_grpVehicleList.Controls.Add(this.m_optIndividual);
            this.m_grpVehicleList.Controls.Add(this.m_optAll);
            this.m_grpVehicleList.Location = new System.Drawing.Point(303, 8);
            this.m_grpVehicleList.Name = "m_grpVehicleList";
            this.m_grpVehicleList.Size = new System.Drawing.Size(312, 382);
            this.m_grpVehicleList.TabStop = false;
            this.m_grpVehicleList.Text = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
            //
            this.m_lvwVehicleList.CheckBoxes = true;
            // A single empty placeholder row. LoadParameters calls Clear, which removes it
            // together with the columns.
            ListViewItem listViewItem1 = new ListViewItem("");
            listViewItem1.StateImageIndex = 0;
            this.m_lvwVehicleList.Items.AddRange(new ListViewItem[] {
																		listViewItem1 });


            this.m_lvwVehicleList.Location = new System.Drawing.Point(8, 56);
            this.m_lvwVehicleList.Name = "m_lvwVehicleList";
            this.m_lvwVehicleList.Size = new System.Drawing.Size(296, 320);
            this.m_lvwVehicleList.TabIndex = 4;
            this.m_lvwVehicleList.View = System.Windows.Forms.View.Details;
            // Clicking a header sorts by that column through m_LogFileListColumnSorter.
            this.m_lvwVehicleList.ColumnClick+=new ColumnClickEventHandler(m_lvwVehicleList_ColumnClicked);
            this.m_lvwVehicleList.ListViewItemSorter = this.m_LogFileListColumnSorter;
            columnHeader.Width =21;


            
            // 
            // m_optNone
            // 
            this.m_optNone.Location = new System.Drawing.Point(216, 24);
            this.m_optNone.Name = "m_optNone";
            this.m_optNone.Size = new System.Drawing.Size(92, 20);
            this.m_optNone.TabIndex = 16;
            this.m_optNone.Text = ResourceHandler.GetValue("VehicleReport.None", Globals.GetInstance().Culture);
            this.m_optNone.Click += new System.EventHandler(this.m_optNone_Click);
            // 
            // m_optIndividual
            // 
            this.m_optIndividual.Location = new System.Drawing.Point(116, 24);
            this.m_optIndividual.Name = "m_optIndividual";
            this.m_optIndividual.Size = new System.Drawing.Size(100, 20);
            this.m_optIndividual.TabIndex = 15;
            this.m_optIndividual.Text = ResourceHandler.GetValue("VehicleReport.Individual", Globals.GetInstance().Culture);
            this.m_optIndividual.Click += new System.EventHandler(this.m_optIndividual_Click);
            // 
            // m_optAll
            // 
            this.m_optAll.Location = new System.Drawing.Point(16, 24);
            this.m_optAll.Name = "m_optAll";
            this.m_optAll.Size = new System.Drawing.Size(100, 20);
            this.m_optAll.TabIndex = 14;
            this.m_optAll.Text = ResourceHandler.GetValue("VehicleReport.All", Globals.GetInstance().Culture);
            this.m_optAll.Click += new System.EventHandler(this.m_optAll_Click);
            // 
            // m_grpReportSelection
            // 
            this.m_grpReportSelection.Controls.Add(this.m_cboVehicleReportType);
            this.m_grpReportSelection.Location = new System.Drawing.Point(1, 8);
            this.m_grpReportSelection.Name = "m_grpReportSelection";
            this.m_grpReportSelection.Size = new System.Drawing.Size(296, 64);
            this.m_grpReportSelection.Text = ResourceHandler.GetValue("VehicleReport.ReportSelection", Globals.GetInstance().Culture);
            this.m_grpReportSelection.Font =
            new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
            (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
            FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grpReportSelection.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.m_grpReportSelection.TabIndex = 0;
			// Records the unscaled height here. It is recorded again after scaling at the end of
			// the constructor.
			iGrbrptHt = m_grpReportSelection.Height;
            // 
            // m_cboVehicleReportType
            // 
            this.m_cboVehicleReportType.Location = new System.Drawing.Point(16, 24);
            this.m_cboVehicleReportType.Name = "m_cboVehicleReportType";
            this.m_cboVehicleReportType.Size = new System.Drawing.Size(264, 21);
            this.m_cboVehicleReportType.TabIndex = 6;
            this.m_cboVehicleReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboVehicleReportType.SelectedIndexChanged += new System.EventHandler(this.m_cboVehicleReportType_SelectedIndexChanged);
            // 
            // UICVehicleReports
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(804, 585);
            this.Controls.Add(panelContent);
            this.Controls.Add(panelContentNavBar);
            this.Controls.Add(panelCountryIdentifier);
            this.Name = "UICVehicleReports";
            this.Text = ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture);
            // Opens maximised. MainWindow_Load then moves the panels to fixed offsets.
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainWindow_Load);
            panelCountryIdentifier.ResumeLayout(false);
            panelContentNavBar.ResumeLayout(false);
            panelContent.ResumeLayout(false);
            panelContentSubPanel.ResumeLayout(false);
            this.m_grpDateFormat.ResumeLayout(false);
            this.m_grpTimePeriod.ResumeLayout(false);
            this.m_grpVehicleList.ResumeLayout(false);
            this.m_grpReportSelection.ResumeLayout(false);
            this.ResumeLayout(false);
            //
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VHL2"]);

            
			// LoadParameters runs before scaling. It fills the combos, creates the list columns
			// and sets the default period.
			LoadParameters();
            // The ratios compare the primary screen to an 800x600 base. For example, a 1024x768
            // screen gives 1.28 on both axes, and Scale multiplies the sub-panel's and its
            // children's positions and sizes by those factors.
            float fWidth = Screen.PrimaryScreen.Bounds.Width;
            float fHeight = Screen.PrimaryScreen.Bounds.Height;
            float fHeightRatio = fHeight / 600f;
            float fWidthRatio = fWidth / 800f;
            panelContentSubPanel.Scale(new SizeF(fWidthRatio, fHeightRatio));
            // Stores the scaled height so the report-type handler restores the group to its
            // on-screen size, not the unscaled one.
            iGrbrptHt = m_grpReportSelection.Height;
		}

        /// <summary>
        /// Loads the initial selection criteria.
        /// </summary>
        public void LoadParameters()
        {
            //Line added for Version No 2.5 - Scaling - March - 14 - 2008 Line beg

            float fWidth = Screen.PrimaryScreen.Bounds.Width;
            // Width factor for the list columns. On a 1280-pixel screen it is 1.6, so the
            // registration column becomes 224 pixels and the date column 208.
            float fRatio = fWidth / 800;
            int iWidth = 0;
            //Line added for Version No 2.5 - Scaling - March - 14 - 2008 Line end

            m_optIndividual.Checked = true;
            m_lvwVehicleList.Enabled = true;

            // ListView.Clear removes the columns as well as the items. That is why the five
            // columns are added again on each call, including the call from Cancel.
            m_lvwVehicleList.Clear();
            // Line added for Version No 2.5 - Scaling - March - 14 - 2008
            m_lvwVehicleList.Columns.Add("", 20, HorizontalAlignment.Left);
            m_lvwVehicleList.Columns.Add("", (int)(140 * fRatio), HorizontalAlignment.Left);
            m_lvwVehicleList.Columns.Add("", (int)(130 * fRatio), HorizontalAlignment.Left);
            m_lvwVehicleList.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwVehicleList.Columns.Add("", 0, HorizontalAlignment.Left);


            String strMonthYear = null;
            

            // Copies the visible month into the shared field before the period is computed from it
            // at the end of this method.
            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
            m_txtFromDate.ReadOnly = true;
            m_txtToDate.ReadOnly = true;

            // Both branches leave the evaluation-month option checked.
            if (!m_bEval)
            {
                m_optEvaluationMonth.Checked = true;
            }
            else
            {
                m_optEvaluationMonth.Checked = m_bEval;

            }
            // These restored dates are replaced by the evaluation-month bounds at the end of this
            // method. AttachToContentPanel applies m_From and m_to again when the individual
            // period was saved.
            if (m_From == null)
            {
                m_txtFromDate.Text = "";
            }
            else
            {
                m_txtFromDate.Text = m_From;

            }
            if (m_to == null)
            {
                m_txtToDate.Text = "";
            }
            else
            {
                m_txtToDate.Text = m_to;

            }

            m_cmdFromDate.Enabled = true;
            m_cmdToDate.Enabled = true;

            // Binds the site combo to the site and group list. Its return value is not used here.
            FillSiteCombo(m_cboSite);

            DataSet results = new DataSet();
            BOReports objBOReport = new BOReports();
            bool IncludeVR = false;
            bool IncludeInfri = false;

            // The report types queried depend on the application flags: vehicle reports are
            // included when either VR flag is set, and infringement reports when either
            // infringement flag is set.
            if (Globals.GetInstance().VehicleReportFlag || Globals.GetInstance().VehicleReportFlagP)
            {
                IncludeVR = true;
            }
            if (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
            {
                IncludeInfri = true;
            }

            // for date format combo fill

            DataSet resultsDateFormat = new DataSet();
            // Reads the date-format parameters. A return of 0 means success, and only then is the
            // date-format combo rebuilt.
            int iReturn = objBOReport.GetVehicleDateFormat("0", ref resultsDateFormat);
            if (iReturn == 0)
            {
                m_cboDateFormat.Items.Clear();
                Hashtable htDateFormat = new Hashtable();
                // Maps each KF_PARAM_NAME to its KF_PARAM_VALUE. Hashtable.Add throws if the same
                // parameter name appears twice.
                for (int i = 0; i < resultsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
                {
                    htDateFormat.Add(resultsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"],
                        resultsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                }
                // The activity-date entry is always added, using its value as part of the resource
                // key ("ActivityDateVR." plus the value). The string cast fails if the value is a
                // non-string such as DBNull.
                string strValue = (string)htDateFormat["ActivityDateVR"];
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateVR." + strValue, Globals.GetInstance().Culture));
                strValue = (string)htDateFormat["VehReadDate"];
                // The reading-date and chart-date options are offered only when their parameter is
                // exactly the text "True".
                if (strValue == "True")
                {
                    m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ReadingDateVR." + strValue, Globals.GetInstance().Culture));
                }
                strValue = (string)htDateFormat["VehChartDate"];
                if (strValue == "True")
                {
                    m_cboDateFormat.Items.Add(ResourceHandler.GetValue("DateOfChartVR." + strValue, Globals.GetInstance().Culture));
                }
                // Selects the entry whose text matches the localised "ActivityDateVR.True" string,
                // if that entry exists.
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);
            }
            // Loading of combo ends     

            iReturn = objBOReport.GetVehicleReportType(ref results,
                true, IncludeVR, IncludeInfri);
            if (iReturn == 0)
            {
                for (int iRow = 0; iRow < results.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; iRow++)
                {
                    // Each KF_PARAM_NAME becomes the resource key "VehicleReport." plus the name.
                    // The combo therefore shows localised names, and later checks compare against
                    // those names.
                    m_cboVehicleReportType.Items.Add(ResourceHandler.GetValue("VehicleReport." +
                        results.Tables["KT_APP_PARAM_SETTINGS"].Rows[iRow]["KF_PARAM_NAME"].ToString(),
                        Globals.GetInstance().Culture));
                }
                // Sorting puts the names in alphabetical order, so index 0 is the first name
                // alphabetically in the current culture. Selecting it fires the report-type
                // handler, which shows or hides the option groups.
                m_cboVehicleReportType.Sorted = true;

                if (m_cboVehicleReportType.Items.Count > 0)
                    m_cboVehicleReportType.SelectedIndex = 0;
            }


            else
            {
                // A failed report-type query shows the error text for the return code and leaves
                // the combo empty.
                MessageBox.Show(ErrorHandler.GetErrorMessage(iReturn, Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

            // The default period is the whole evaluation month. For example, month 2 of a leap
            // year gives DaysInMonth 29, so the period runs from day 1 to day 29. The bounds go
            // into the shared fields and both text boxes.
            string strEvalDate = m_strEvaluationMonthDate;
            System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
            int iMonth = dtDate.Month;
            int iYear = dtDate.Year;
            int iDays = DateTime.DaysInMonth(iYear, iMonth);
            DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
            DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
            endDate = CommonFunctions.DateToString(dtEndDate);
            startDate = CommonFunctions.DateToString(dtStartDate);
            m_txtFromDate.Text = startDate;
            m_txtToDate.Text = endDate; 
            
        }
      
        /// <summary>
        /// This function gets invoked on form load
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // Places the three panels at fixed pixel offsets and sets their colours again when the
            // form loads. These values override the locations set in the constructor, for example
            // moving the content panel's top from 146 to 144.
            panelContentNavBar.AutoScroll = false;
            panelContent.AutoScroll = true;
            panelCountryIdentifier.Left = 144;
            panelContentNavBar.Left = 144;
            panelContent.Left = 144;
            panelCountryIdentifier.Top = 54;
            panelContentNavBar.Top = 90;
            panelContent.Top = 144;
            panelContentNavBar.Height = 54;

            panelCountryIdentifier.BackColor = Color.FromArgb(254, 153, 0);
            panelContentNavBar.BackColor = Color.FromArgb(51, 102, 153);
            panelContent.BackColor = Color.FromArgb(214, 211, 206);

        }

        /// <summary>
        /// Saves the current checks, then rebuilds the list for the new date format. FillListView
        /// uses the combo text both as the column-2 heading and as a query parameter.
        /// </summary>
        private void m_cboDateFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
           
			// This must run before the list is cleared, otherwise the checked registration numbers
			// would be lost and FillListView could not check them again.
			GetSelectedVehicles();
            m_lvwVehicleList.Items.Clear();
            FillListView();

            // With "All" selected, the reloaded rows are checked and the list is locked again, as
            // the All option does.
            if (m_optAll.Checked)
            {
                int i=m_lvwVehicleList.Items.Count;
                for (int j = 0; j < i; j++)
                {
                    m_lvwVehicleList.Items[j].Checked = true;
                }

                m_lvwVehicleList.Enabled = false;
            }

        }

        /// <summary>
        /// Here Vehicle Event and Fault will get filled.
        /// </summary>
        /// <param name="strField"></param>
        /// <param name="strName"></param>
        public void VehEventFault(String strField, String strName)
        {
            // Takes the whole evaluation month when that option is checked. Otherwise it uses
            // m_strDateFrom and m_strDateTo as set by the individual-date and calendar handlers.
            if (m_optEvaluationMonth.Checked)
            {
                string strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
            }
            else
            {
                startDate = m_strDateFrom;
                endDate = m_strDateTo;
            }
            
			
            // Hands the CSV work to UIVehicleReportsModule. strField is the field separator and
            // strName the export folder chosen in m_cmdGenerateCSV_Click.
            UIVehicleReportsModule uiVehicleReportsModule = new UIVehicleReportsModule();
            String strReportID = m_cboVehicleReportType.Text;
            
            // In this call the end date is passed before the start date. strVehicleList must
            // already hold the checked registration numbers, which the caller fills just before.
            uiVehicleReportsModule.VehEventFaultACT(strField, strName, endDate,
                startDate, strReportID,strVehicleList, m_strSelectedType);
            
        }

        /// <summary>
        /// This method to fill the listview box
        /// </summary>
        public void FillListView()
        {
            // Does nothing while either header entry ("Sites" or the vehicle-group header) is
            // shown, since those entries carry no site or group code.
            if (m_cboSite.Text != ResourceHandler.GetValue("VehicleReport.GroupSiteCombo1", Globals.GetInstance().Culture))
            {
                if (m_cboSite.Text != ResourceHandler.GetValue("VehicleReport.GroupSiteCombo2", Globals.GetInstance().Culture))
                {
                    try
                    {
                        int iReturn = 0;
                        // If the month has never been set, this call only copies the global
                        // evaluation month and does not query. The re-check step below still runs
                        // on the existing rows.
                        if(m_strEvaluationMonthDate == null)
                        {
                            m_strEvaluationMonthDate = Globals.GetInstance().EvaluationMonth;
                        }
                        else
                        {
                            m_lvwVehicleList.Items.Clear();
                            string strColum1 = ResourceHandler.GetValue("VehicleReport.RegistrationNo", Globals.GetInstance().Culture);
                            // Column indexes 1 and 2 require the five columns created in
                            // LoadParameters. Otherwise an exception is thrown, and it is caught
                            // and logged below.
                            m_lvwVehicleList.Columns[1].Text = strColum1;
                            m_lvwVehicleList.Columns[2].Text = m_cboDateFormat.Text;
                            string strcboDateFormat = m_cboDateFormat.Text;
                            
                            BOReports objBoReport = new BOReports();
                            
                            string siteCode = null;
                            // The site or group code comes from the site-value handler. m_iSiteID
                            // and m_strSiteName are kept in step for the CSV writers.
                            siteCode = m_siteCode;
                            m_strSiteName = m_cboSite.Text;
                            m_iSiteID = siteCode;

                            string strStartDate = null;
                            string strEndDate = null;
                            SqlDataReader VLReader = null;
                            // With the evaluation month, the period is the first to last day of
                            // that month. Otherwise both text boxes are parsed with
                            // Convert.ToDateTime under the current culture and reformatted with
                            // DateToString. An empty or unparsable box throws, and the error is
                            // only logged.
                            if (m_optEvaluationMonth.Checked)
                            {

                                m_strEvaluationMonthDate = m_strEvaluationMonthDate;
                                System.DateTime dtDate = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);
                                int iMonth = dtDate.Month;
                                int iYear = dtDate.Year;
                                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                                strEndDate = CommonFunctions.DateToString(dtEndDate);
                                strStartDate = CommonFunctions.DateToString(dtStartDate);
                            }
                            else
                            {
                                String strDateFrom = m_txtFromDate.Text;
                                String strDateTo = m_txtToDate.Text;
                                System.DateTime datefromDate = Convert.ToDateTime(strDateFrom);
                                System.DateTime dateToDate = Convert.ToDateTime(strDateTo);
                                strStartDate = CommonFunctions.DateToString(datefromDate);
                                strEndDate = CommonFunctions.DateToString(dateToDate);
                            }

                            strRptName=m_cboVehicleReportType.Text;
                            
                            // m_strType ("S" or "V") tells the query whether siteCode is a site or
                            // a vehicle group. The chosen date format decides which date is
                            // returned for column 2.
                            iReturn = objBoReport.GetCVehicleList(strStartDate, strEndDate, siteCode, m_strType, strcboDateFormat, out VLReader);

                            if (iReturn == 0)
                            {
                                
                                int iFieldCount = VLReader.FieldCount;
                                
                                int irowCount=0;
                                while (VLReader.Read())
                                {                                  
                                    // The array has one slot more than the reader has fields, so
                                    // reader field k lands in sub-item k+1 and column 0 stays free
                                    // for the checkbox. Fields beyond the fifth column are kept as
                                    // sub-items but have no visible column.
                                    string[] strReportArr = new string[iFieldCount + 1];

                                    for (int icolumnCount = 0; icolumnCount < iFieldCount; icolumnCount++)
                                    {
                                        // DateTime values are converted with DateToString so they
                                        // match the application's date format. Other values use
                                        // ToString, which turns DBNull into an empty string.
                                        if (VLReader.GetValue(icolumnCount).GetType().Equals
                                                (typeof(System.DateTime)))
                                            strReportArr[icolumnCount + 1] = CommonFunctions.DateToString(Convert.ToDateTime(VLReader.GetValue(icolumnCount)));
                                        else
                                            strReportArr[icolumnCount + 1] = VLReader.GetValue(icolumnCount).ToString();
                                    }

                                    ListViewItem lviVRReports = new ListViewItem(strReportArr, -1);
                                    m_lvwVehicleList.Items.Add(lviVRReports);
                                    irowCount ++;

                                }
                            }
                            else
                            {
                                // A non-zero query result shows the no-data message instead of
                                // filling the list.
                                MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                
                            }
                            VLReader.Close();

                            // With "All" selected, the new rows are checked and the list is
                            // disabled, with a white background set.
                            if (m_optAll.Checked)
                            {
                                int Count = m_lvwVehicleList.Items.Count;
                                for (int i = 0; i < Count; i++)
                                {
                                    m_lvwVehicleList.Items[i].Checked = true;
                                }

                                m_lvwVehicleList.BackColor = Color.White;
                                m_lvwVehicleList.Enabled = false;
                            }
                        }

                        // Restores the saved checks by comparing each saved code with the trimmed
                        // column-1 text. Only the first matching row is checked for each code. For
                        // example, a saved "AB1,CD2" checks the first AB1 row and the first CD2
                        // row, and codes that are no longer listed are ignored.
                        if (!string.IsNullOrEmpty(strSelectedVehicle))
                        {
                            char[] chrVehicleSplitter = { ',' };
                            string[] arrVehicleCodes = null;
                            arrVehicleCodes = strSelectedVehicle.Split(chrVehicleSplitter);
                            if (arrVehicleCodes.Length > 0)
                            {
                                for (int i = 0; i < arrVehicleCodes.Length; i++)
                                {
                                    for (int j = 0; j < m_lvwVehicleList.Items.Count; j++)
                                    {
                                        if (m_lvwVehicleList.Items[j].SubItems[1].Text.Trim().Equals(arrVehicleCodes[i].ToString().Trim()))
                                        {
                                            m_lvwVehicleList.Items[j].Checked = true;
                                            break;

                                        }
                                    }
                                }
                            }
                        }
                        
                    }
                    catch (Exception exc)
                    {
                        // Errors while loading the list are only logged. The user sees an empty or
                        // partly filled list without a message.
                        Logger.GetInstance().Log("Error: " + exc.Message,
                            "FillListView", "UICVehicleReports.cs");
                    }
                }
            }
        }


		//This function is for the cancel Button to reload the selection criteria for specific reports

        private void m_cmdCancel_Click(object sender, EventArgs e)
        {
            // Only the daily activity protocol and the historical activity protocol are reset. For
            // any other report type, Cancel only clears HtGlobal.
            HtGlobal.Clear();
            
            strRptName = m_cboVehicleReportType.Text;
            if ((strRptName.Equals(ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol",Globals.GetInstance().Culture))) ||
                (strRptName.Equals(ResourceHandler.GetValue("VehicleReport.VehicleActivityHistoricalProtocol", Globals.GetInstance().Culture))))
            {       
			strRptName=m_cboVehicleReportType.Text;
            // The combos are cleared first because LoadParameters appends report types and date
            // formats without clearing. Emptying strSelectedVehicle stops the reload from checking
            // the old vehicles again.
            m_cboVehicleReportType.Items.Clear();
            m_cboDateFormat.Items.Clear();           
			strSelectedVehicle = string.Empty; 
            LoadParameters();
            // Selects the same report again after the reload. This fires the report-type handler,
            // which sets the visible groups and date formats for it.
            m_cboVehicleReportType.Text=strRptName;
            }
            

        }

        /// <summary>
        /// Shows or hides the selection controls according to the selected report
        /// </summary>
        private void m_cboVehicleReportType_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Saves the checks first, because the date-format changes below can reload the vehicle
            // list.
            GetSelectedVehicles();
                       
            string strEquipmentList = ResourceHandler.GetValue("VehicleReport.EquipmentList", Globals.GetInstance().Culture);
            string strVehicleList = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
            string strVehicleGroupList = ResourceHandler.GetValue("VehicleReport.VehicleGroupList", Globals.GetInstance().Culture);
            string strDailyvehicleSpeedProtocol = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProtocol",
            Globals.GetInstance().Culture);
            string strVehicleDailySpeedProfile = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile",
           Globals.GetInstance().Culture);
        
            string strDailyVehicleRPMProfile = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile",
           Globals.GetInstance().Culture);        
          
            string strOverSpeedingProtocol = ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol",
            Globals.GetInstance().Culture);

            string strEventFaultProtocol = ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol",
            Globals.GetInstance().Culture);

            string strVehicleDriverActivityReport = ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport",
            Globals.GetInstance().Culture);

            string strDailyVehicleActivityProtocol = ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol",
                Globals.GetInstance().Culture);

            string strVehicleQuarterActivityProtocol = ResourceHandler.GetValue("VehicleReport.VehicleStatusProtocol",
                Globals.GetInstance().Culture);

            m_strSelectedType = m_cboVehicleReportType.Text;
            
            // The equipment, vehicle and vehicle-group lists cover a whole site or group, so the
            // vehicle list, date format, period and evaluation month are hidden for them.
            if (m_strSelectedType.Equals(strEquipmentList) || m_strSelectedType.Equals(strVehicleList)
                || m_strSelectedType.Equals(strVehicleGroupList))
            {
                m_grpVehicleList.Hide();
                m_grpDateFormat.Hide();
                m_grpTimePeriod.Hide();
                m_lblEvaluationMonth.Visible = false;
                m_txtEvaluationMonth.Visible = false;
                m_cmdMonthValue.Visible = false;
            }
           else if (m_strSelectedType.Equals(strDailyvehicleSpeedProtocol) ||
                m_strSelectedType.Equals(strVehicleDailySpeedProfile) ||
                m_strSelectedType.Equals(strDailyVehicleRPMProfile) ||
                m_strSelectedType.Equals(strEventFaultProtocol) ||
                m_strSelectedType.Equals(strOverSpeedingProtocol) || 
                m_strSelectedType.Equals(strVehicleDriverActivityReport))
            {
                m_grpVehicleList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height = iGrbrptHt;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;
                
                // Replaces the formats with the single activity-date entry and selects it by text.
                // That selection can fire the date-format handler and reload the list.
                m_cboDateFormat.Items.Clear();
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateVR.True",Globals.GetInstance().Culture));
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);
                 
            }

            else if (m_strSelectedType.Equals(strVehicleQuarterActivityProtocol))
            {
                m_grpVehicleList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height = iGrbrptHt;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;

                m_cboDateFormat.Items.Clear();
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture));
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);

            }
           else
            {
                m_grpVehicleList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height = iGrbrptHt;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;

                m_cboDateFormat.Items.Clear();
                BOReports objBOReport = new BOReports();
                // for date format combo fill
                DataSet resultsDateFormat = new DataSet();
                int iReturn = objBOReport.GetVehicleDateFormat("0", ref resultsDateFormat);
                if (iReturn == 0)
                {
                    Hashtable htDateFormat = new Hashtable();
                    for (int i = 0; i < resultsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
                    {
                        htDateFormat.Add(resultsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"],
                            resultsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                    }
                    string strValue = (string)htDateFormat["ActivityDateVR"];
                    m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateVR." + strValue, Globals.GetInstance().Culture));
                    strValue = (string)htDateFormat["VehReadDate"];
                    if (strValue == "True")
                    {
                        m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ReadingDateVR." + strValue, Globals.GetInstance().Culture));
                    }
                    strValue = (string)htDateFormat["VehChartDate"];
                    if (strValue == "True")
                    {
                        m_cboDateFormat.Items.Add(ResourceHandler.GetValue("DateOfChartVR." + strValue, Globals.GetInstance().Culture));
                    }
                    m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);

                    }
            }
        }



        /// <summary>
        ///  Function is used to select all vehicles.   
        /// </summary>
        private void m_optAll_Click(object sender, EventArgs e)
        {
            // Checks every row, then disables the list so the selection cannot be changed while
            // "All" is active. FillListView and several handlers repeat this after a reload.
            int iCount = m_lvwVehicleList.Items.Count;
            for (int i = 0; i < iCount; i++)
            {
                m_lvwVehicleList.Items[i].Checked = true;
            }

            m_lvwVehicleList.BackColor = Color.White;            
            m_lvwVehicleList.Enabled =false ;

        }

        /// <summary>
        ///  Function is used to enable the individual selection in listview.   
        /// </summary>
        private void m_optIndividual_Click(object sender, EventArgs e)
        { 
			// Enables the list again and leaves the existing checks as they are.
			m_lvwVehicleList.Enabled =true;
        }

        /// <summary>
        ///  Function is used to clear all the selection in listview.   
        /// </summary>
        private void m_optNone_Click(object sender, EventArgs e)
        {
            // Unchecks every row, disables the list, and empties the saved selection so that a
            // later reload does not check anything again.
            int itemCount = m_lvwVehicleList.Items.Count;
            for (int i = 0; i < itemCount; i++)
            {
                m_lvwVehicleList.Items[i].Checked = false;
            }

            m_lvwVehicleList.Enabled= false;
            strSelectedVehicle = string.Empty; 

        }

        /// <summary>
        ///  Function is used to fill the date text box based on evaluation month date and enable and disable the 
        ///  date text boxes with buttons.   
        /// </summary>
        private void m_optEvaluationMonth_Click(object sender, EventArgs e)
        {
			// Saves the checks, then reloads. By this point the option is already checked, so
			// FillListView uses the evaluation-month bounds, which are then written into the date
			// boxes.
			GetSelectedVehicles();
            m_txtFromDate.ReadOnly = true;
            m_txtToDate.ReadOnly = true;
            
            FillListView();
            if (m_optAll.Checked)
            {
                int i = m_lvwVehicleList.Items.Count;
                for (int j = 0; j < i; j++)
                {
                    m_lvwVehicleList.Items[j].Checked = true;
                }

                m_lvwVehicleList.Enabled = false;
            }

            string strEvalDate = m_strEvaluationMonthDate;
            System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
            int iMonth = dtDate.Month;
            int iYear = dtDate.Year;
            int iDays = DateTime.DaysInMonth(iYear, iMonth);
            DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
            DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
            endDate = CommonFunctions.DateToString(dtEndDate);
            startDate = CommonFunctions.DateToString(dtStartDate);
            m_txtFromDate.Text = startDate;
            m_txtToDate.Text = endDate;
        }


        /// <summary>
        ///  Function is to fill evaluation month in from date textbox and 
        ///  date textboxes based on enabling of radio buttons   
        /// </summary>
        private void m_optIndividualDate_Click(object sender, EventArgs e)
        {
			// Saves the checks, then switches to an individual period whose default is the month
			// before the evaluation month.
			GetSelectedVehicles();
            if (m_cmdFromDate.Enabled ==false)
            {
                m_cmdFromDate.Enabled = true;
                m_cmdToDate.Enabled = true;

            }
            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
            DateTime dt = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);
            int iMonth;
            int iYear = dt.Year;
            // Steps back one month with a year rollover. Month 1 becomes month 12 of the previous
            // year, and month 3 becomes month 2 with 28 or 29 days.
            iMonth = dt.Month-1; 
            if (iMonth == 0)
            {
                iMonth = 12;
                iYear--;
            }
            int iDays = DateTime.DaysInMonth(iYear, iMonth);
            DateTime dFrom = new DateTime(iYear, iMonth, 1);
            DateTime dTo = new DateTime(iYear, iMonth, iDays) ;
            // The boxes get ToShortDateString text in the current culture, which FillListView
            // parses back with Convert.ToDateTime. m_strDateFrom and m_strDateTo copy the same
            // text for the CSV writers.
            m_txtFromDate.Text = dFrom.ToShortDateString();
            m_txtToDate.Text = dTo.ToShortDateString();
            m_strDateTo = m_txtToDate.Text;
            m_strDateFrom = m_txtFromDate.Text;
            m_txtFromDate.Focus();
            FillListView();
        }

        /// <summary>
        /// This function will get trigger on click of from date button
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void m_cmdFromDate_Click(object sender, EventArgs e)
        {
			// Choosing a start date switches the period option to individual.
			GetSelectedVehicles();
            m_optIndividualDate.Checked = true;
            m_optEvaluationMonth.Checked = false;

            DateDialog dt = new DateDialog();

            String strDate = m_txtFromDate.Text;
            // The dialog opens on the month and day of the current start date, passed as
            // "Month,Year" plus the day number.
            DateTime dtDate = CommonFunctions.StringToDate(strDate);

            int temp = dtDate.Month;
            int year = dtDate.Year;
            int day = dtDate.Day;
            String monStr = CommonFunctions.GetMonthName(temp);
            monStr = monStr + ',' + System.Convert.ToString(year);
            dt.SetMonth(monStr, day);
            
            dt.ShowDialog();

            // An empty result from the dialog leaves the previous start date in the box.
            strDate = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
            if (strDate != "")
            {
                m_txtFromDate.Text = strDate;
                
            }
            if (m_txtFromDate.Text == null)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleReports.SelectDate", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                m_strDateFrom = m_txtFromDate.Text;
                // The list is reloaded only when an end date is also present. It is cleared before
                // the check, so an invalid range leaves it empty.
                if (m_txtToDate.Text != "")
                {
                    m_strDateTo = m_txtToDate.Text;
                    m_lvwVehicleList.Items.Clear();
                    DateTime stDate = CommonFunctions.StringToDate(m_strDateFrom);
                    DateTime enDate = CommonFunctions.StringToDate(m_strDateTo);
                    // A start date later than the end date shows the validation message, empties
                    // the end date and moves focus there instead of reloading.
                    if (stDate > enDate)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.validateDate" ,Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
                            MessageBoxButtons.OK,MessageBoxIcon.Error);
                        m_txtToDate.Text = "";
                        m_txtToDate.Focus();
                    }
                    else
                    {

                        FillListView();
                        if (m_optAll.Checked)
                        {
                            int Count = m_lvwVehicleList.Items.Count;
                            for (int i = 0; i < Count; i++)
                            {
                                m_lvwVehicleList.Items[i].Checked = true;
                            }

                            m_lvwVehicleList.BackColor = Color.White;
                            m_lvwVehicleList.Enabled = false;
                        }
                    }
                }

            }
            
        }
        /// <summary>
        /// This function checks all vehicles again when all vehicles are selected
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void m_cboSite_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps all rows checked and the list locked when "All" is selected and the site
            // changes.
            if (m_optAll.Checked)
            {
                int Count = m_lvwVehicleList.Items.Count;
                for (int i = 0; i < Count; i++)
                {
                    m_lvwVehicleList.Items[i].Checked = true;
                }

                m_lvwVehicleList.BackColor = Color.White;
                m_lvwVehicleList.Enabled = false;
            }
        }

        /// <summary>
        /// This function to show the selection criteria window - Preview
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void m_cmdPreview_Click(object sender, EventArgs e)
        {
			// m_siteCode is null until a real site or group has been chosen, and in that case
			// Preview only asks the user to select one.
			if(m_siteCode != null)
			{
				try{

				// Saves the checked vehicles before the selection state is recorded below.
				GetSelectedVehicles();

                Cursor.Current=Cursors.WaitCursor;

				HtGlobal.Clear();

                string strDailyVehicleActivityProtocol = ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol",
                    Globals.GetInstance().Culture);
                string strEquipmentList = ResourceHandler.GetValue("VehicleReport.EquipmentList", Globals.GetInstance().Culture);
                string strVehicleListName = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
                string strVehicleGroupList = ResourceHandler.GetValue("VehicleReport.VehicleGroupList", Globals.GetInstance().Culture);
                string strVehicleHistoricalActivityProtocol = ResourceHandler.GetValue("VehicleReport.VehicleActivityHistoricalProtocol",
                    Globals.GetInstance().Culture);
                string strVehicleEventFaultProtocol = ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol",
                    Globals.GetInstance().Culture);
                string strVehicleActivitySummary = ResourceHandler.GetValue("VehicleReport.VehicleActivitySummary",
                    Globals.GetInstance().Culture);

                    string strDailyvehicleSpeedProtocol = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProtocol",
                    Globals.GetInstance().Culture);
                    string strVehicleDailySpeedProfile = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile",
                   Globals.GetInstance().Culture);

                    string strDailyVehicleRPMProfile = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile",
                   Globals.GetInstance().Culture);

                string strVehicleActivityProtocol = ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol",
                    Globals.GetInstance().Culture);
                string strVehicleQuarterActivityProtocol = ResourceHandler.GetValue("VehicleReport.VehicleStatusProtocol",
                    Globals.GetInstance().Culture);
                 string strOverSpeedingProtocol = ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol",
                Globals.GetInstance().Culture);

                 string strVehicleDriverActvityReport = ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport",
                Globals.GetInstance().Culture);

                // Records the whole selection in static fields. LoadParameters and
                // AttachToContentPanel read them back when the screen is built again.
                m_strTypeOfReport = m_cboVehicleReportType.Text;

                
                m_bEval = m_optEvaluationMonth.Checked;
                m_bInd = m_optIndividualDate.Checked;
                m_From = m_txtFromDate.Text;
                m_to = m_txtToDate.Text;
                m_bAll = m_optAll.Checked;
                m_strSite = m_cboSite.Text;
                m_bNone = m_optNone.Checked;
                m_bIndCheck = m_optIndividual.Checked;
                m_strEval = m_txtEvaluationMonth.Text;
                m_strDateFormat = m_cboDateFormat.Text;


                
                // With the evaluation month, the period is that whole month. Otherwise the
                // individual dates last stored in m_strDateFrom and m_strDateTo are used.
                if (m_optEvaluationMonth.Checked)
                {
                    m_strEvaluationMonthDate = m_strEvaluationMonthDate;
                    System.DateTime dtDate = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);
                    int iMonth = dtDate.Month;
                    int iYear = dtDate.Year;
                    int iDays = DateTime.DaysInMonth(iYear, iMonth);
                    DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                    DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                    endDate = CommonFunctions.DateToString(dtEndDate);
                    startDate = CommonFunctions.DateToString(dtStartDate);
                }
                else
                {
                    endDate = m_strDateTo;
                    startDate = m_strDateFrom;
                }
				
                // strVehicleList and strVehicleCode both receive the column-1 text of each checked
                // row, in CheckedIndices order. strVehicleListDate is allocated here but its
                // entries stay null.
                strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                strVehicleListDate = new string[m_lvwVehicleList.CheckedItems.Count];
                strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count];

                int i = 0;
                IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                while (enumVehicleCheckedIndices.MoveNext())
                {
                    int index = (int)enumVehicleCheckedIndices.Current;
                    strVehicleList[i] =
                       m_lvwVehicleList.Items[index].SubItems[1].Text;
                       strVehicleCode[i] =
                      m_lvwVehicleList.Items[index].SubItems[1].Text;;
                    i++;
                }

                // The per-vehicle reports listed here need at least one checked vehicle. The
                // equipment, vehicle and group lists are not in the condition, so they go ahead
                // with an empty array.
                if (((strVehicleList.Length == 0) && ((m_strTypeOfReport.Equals(strVehicleEventFaultProtocol)
                    || m_strTypeOfReport.Equals(strVehicleQuarterActivityProtocol)
                    || m_strTypeOfReport.Equals(strVehicleActivitySummary) || m_strTypeOfReport.Equals(strDailyVehicleActivityProtocol)
                    || m_strTypeOfReport.Equals(strVehicleHistoricalActivityProtocol)
                    || m_strTypeOfReport.Equals(strVehicleActivityProtocol) || m_strTypeOfReport.Equals(strDailyvehicleSpeedProtocol)
                    || m_strTypeOfReport.Equals(strVehicleDailySpeedProfile) || m_strTypeOfReport.Equals(strDailyVehicleRPMProfile)
                    || m_strTypeOfReport.Equals(strOverSpeedingProtocol) || m_strTypeOfReport.Equals(strVehicleDriverActvityReport)))))
                {
                    MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                // After construction, the static m_flag of UICVehicleCrystalReport decides the
                // outcome. False shows the no-data message; otherwise the report view is attached
                // to the main window's panels in place of this screen.
                UICVehicleCrystalReport crystalReports = new UICVehicleCrystalReport();

                if (UICVehicleCrystalReport.m_flag == false)
                {
                    MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    crystalReports.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                }
                }

                Cursor.Current = Cursors.Default;

				}
				catch(Exception exc)
				{
                    // Any error resets the cursor, is logged, and is reported with the generic
                    // report-error message.
                    Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Error: " + exc.Message, "m_cmdPreview_Click", "UICVehicleReports");
					MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleReports.SelectSiteGroup",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
        }

        /// <summary>
        /// This function will get trigger on click of to date button
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void m_cmdToDate_Click(object sender, EventArgs e)
        {
            // Choosing an end date switches to the individual period, and it needs a start date
            // first.
            GetSelectedVehicles();
            m_optIndividualDate.Checked = true;
            m_optEvaluationMonth.Checked = false;
            if (m_txtFromDate.Text != "")
            {
                DateDialog dt = new DateDialog();

                // The dialog opens on the current end date, or on the start date if no end date
                // has been set yet.
                var dtToDate = m_txtToDate.Text;
                
                if (m_txtToDate.Text == "")
                {
                    dtToDate = m_txtFromDate.Text;
                }
                DateTime dtDate = CommonFunctions.StringToDate(dtToDate);

                int temp = dtDate.Month;
                int year = dtDate.Year;
                int day = dtDate.Day;
                String monStr = CommonFunctions.GetMonthName(temp);
                monStr = monStr + ',' + System.Convert.ToString(year);
                dt.SetMonth(monStr, day);

               
                dt.ShowDialog();

                try
                {
                    m_strDateFrom = m_txtFromDate.Text;
                    // The From text is parsed through CommonFunctions.StringToDate, like the To
                    // date.
                    System.DateTime fromDate = CommonFunctions.StringToDate(m_strDateFrom);

                    dtToDate = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
                    if (dtToDate !="" )
                    {
                        m_txtToDate.Text = dtToDate;
                    }
                    // If there is still no end date after the dialog, the handler returns without
                    // reloading.
                    if (m_txtToDate.Text == "")
                    {
                        m_txtToDate.Text = "";
                        return;
                    }
                    else
                    {
                        m_strDateTo = m_txtToDate.Text;
                        System.DateTime toDate = CommonFunctions.StringToDate(m_strDateTo);
                        // A reversed range shows the validation message and empties the end date.
                        // A valid range reloads the list and checks all rows again when "All" is
                        // selected.
                        if (fromDate > toDate)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("VehicleReports.validateDate", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,MessageBoxIcon.Error);
                            m_txtToDate.Text = "";
                            m_txtToDate.Focus();
                        }
                        else
                        {
                            FillListView();
                            if (m_optAll.Checked)
                            {
                                int Count = m_lvwVehicleList.Items.Count;
                                for (int i = 0; i < Count; i++)
                                {
                                    m_lvwVehicleList.Items[i].Checked = true;
                                }

                                m_lvwVehicleList.BackColor = Color.White;
                                m_lvwVehicleList.Enabled = false;
                            }

                        }
                    }
                }
                catch (Exception ex )
                {
                  	// Exceptions here are shown to the user as raw exception text.
                  	MessageBox.Show(ex.ToString());
               }
            }
            else
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DateFirst", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void m_cmdGenerateCSV_Click(object sender, System.EventArgs e)
        {
			// Like Preview, CSV export needs a real site or group to be selected.
			if(m_siteCode != null)
			{
				try
				{
					HtGlobal.Clear();

                    String strDailyVehicleActivityProtocol = ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol",
                        Globals.GetInstance().Culture);
                    String strEquipmentList = ResourceHandler.GetValue("VehicleReport.EquipmentList", Globals.GetInstance().Culture);
                    String strVehicleListName = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
                    String strVehicleGroupList = ResourceHandler.GetValue("VehicleReport.VehicleGroupList", Globals.GetInstance().Culture);
                    String strVehicleHistoricalActivityProtocol = ResourceHandler.GetValue("VehicleReport.VehicleActivityHistoricalProtocol",
                        Globals.GetInstance().Culture);

                    String strDailyVehicleActivityProfile = ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol",
                        Globals.GetInstance().Culture);
                    String strDailyvehicleSpeedProtocol = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProtocol",
                    Globals.GetInstance().Culture);
                    String strVehicleDailySpeedProfile = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile",
                   Globals.GetInstance().Culture);

                    String strDailyVehicleRPMProfile = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile",
                   Globals.GetInstance().Culture);
               

                    String strOverSpeedingProtocol = ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol",
                    Globals.GetInstance().Culture);

                   
                    // The field separator comes from the "FieldSeperator" setting and is trimmed.
                    // "Tab" becomes a tab character, and any other value, such as ";", is used as
                    // it is. A missing setting gives an empty string through Convert.ToString.
                    String fieldSep = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
                    String strEventFaultProtocol = ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol",
                    Globals.GetInstance().Culture);
                    String strVehicleDriverActValue= ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport",
                    Globals.GetInstance().Culture);

                    fieldSep = fieldSep.Trim();

                    switch (fieldSep)
                        
                        {
                        case "Tab":
                            fieldSep ="\t" ;
                            break;
                        }

                    // strDestinDirectory holds the selected report name, which each block below
                    // compares against one localised report name.
                    string strDestinDirectory = m_cboVehicleReportType.Text;
                    String strName = null;

                    DataSet dsGetStartupFolder = new DataSet();
                    BOReports objBOReports = new BOReports();
                    // The export folder is the first cell of KT_PARAM_SETTINGS. If the query fails
                    // or the value is empty, the KISCAN root from the registry plus "\Export" is
                    // used. It is only the initial folder of the save dialog.
                    int iReturn = objBOReports.GetDirVehicle(out dsGetStartupFolder);
                    if (iReturn == 0)
                    {
                        strName = System.Convert.ToString(dsGetStartupFolder.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
                    }
                    if ((strName == "") || (strName == null))
                    {
                        strName = RegistryHandler.GetKiscanRoot()+"\\Export";
                    }

                    // Calls module to generate CSV
                    if (strDestinDirectory.Equals(strVehicleListName))
                    {
                        VehListCSV(fieldSep, strName);
                    }
                    if (strDestinDirectory.Equals(strEquipmentList))
                    {
                        EquipListCSV(fieldSep, strName);
                        if (m_bol == false)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                       ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Collects the checked registration numbers into strVehicleList and passes
                    // them to VehEventFault. An empty selection shows the selection message.
                    if (strDestinDirectory.Equals(strEventFaultProtocol))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count];
                            
                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }
                        if (strVehicleList.Length > 0)
                        {
                        VehEventFault(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }
                    
                    // For the daily activity protocol, the column-2 date text of each row is also
                    // collected at the same index. strVehicleCode is reallocated here but its
                    // entries stay null.
                    if (strDestinDirectory.Equals(strDailyVehicleActivityProtocol))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleListDate = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            strVehicleListDate[i] =
                               m_lvwVehicleList.Items[index].SubItems[2].Text;

                            i++;
                        }

                        if (strVehicleList.Length > 0)
                        {
                        DailyVehActPCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }

                    // The driver activity report collects the registration numbers and dates in
                    // the same way and writes through VehDriverActCSV.
                    if (strDestinDirectory.Equals(strVehicleDriverActValue))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleListDate = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            strVehicleListDate[i] =
                               m_lvwVehicleList.Items[index].SubItems[2].Text;

                            i++;
                        }

                        if (strVehicleList.Length > 0)
                        {
                            VehDriverActCSV(fieldSep, strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                       ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // The group list needs no vehicles. VehGpListCSV queries by type and site
                    // only.
                    if (strDestinDirectory.Equals(strVehicleGroupList))
                    {
                        VehGpListCSV(fieldSep, strName);
                    }
                    // The historical activity protocol needs at least one vehicle and is written
                    // by VehActHistoricalPCSV.
                    if (strDestinDirectory.Equals(strVehicleHistoricalActivityProtocol))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }

                        if (strVehicleList.Length > 0)
                        {
                        VehActHistoricalPCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }
                    if (strDestinDirectory.Equals(ResourceHandler.GetValue("VehicleReport.VehicleActivitySummary", 
                        Globals.GetInstance().Culture)))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                        
                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }
                        if (strVehicleList.Length > 0)
                        {
                        VehActSummaryCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }
                    // The report named by the "VehicleActivityProtocol" resource goes to the same
                    // writer as the historical protocol.
                    if (strDestinDirectory.Equals(strDailyVehicleActivityProfile))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }
                        if (strVehicleList.Length > 0)
                        {
                        VehActHistoricalPCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }
                    // Matches either the detailed speed protocol name or the one stored under
                    // "VehicleDailySpeedProtocol".
                    if (strDestinDirectory.Equals(strDailyvehicleSpeedProtocol)
                        || strDestinDirectory.Equals(ResourceHandler.GetValue("VehicleReport.VehicleDailySpeedProtocol", Globals.GetInstance().Culture)))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }
                        if (strVehicleList.Length > 0)
                        {
                        VehSpeedProtocol(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }

                    // The RPM and speed profiles collect into strVehRegCode, because their writers
                    // read that array rather than strVehicleList.
                    if (strDestinDirectory.Equals(strDailyVehicleRPMProfile))
                    {
                        strVehRegCode = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehRegCode[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }
                        if (strVehRegCode.Length > 0)
                        {
                        VehRPMProfileCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    }
                    if (strDestinDirectory.Equals(strVehicleDailySpeedProfile))
                    {
                        strVehRegCode = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehRegCode[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }
                        if (strVehRegCode.Length > 0)
                        {
                        VehSpeedProfileCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }
                    if (strDestinDirectory.Equals(strOverSpeedingProtocol))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }

                        if (strVehicleList.Length > 0)
                        {
                        VehOverSpeedProtocolCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }
                    if (strDestinDirectory.Equals(ResourceHandler.GetValue("VehicleReport.VehicleStatusProtocol", 
                        Globals.GetInstance().Culture)))
                    {
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];

                        int i = 0;
                        IEnumerator enumVehicleCheckedIndices = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                        while (enumVehicleCheckedIndices.MoveNext())
                        {
                            int index = (int)enumVehicleCheckedIndices.Current;
                            strVehicleList[i] =
                               m_lvwVehicleList.Items[index].SubItems[1].Text;
                            i++;
                        }
                        if (strVehicleList.Length > 0)
                        {
                        VehStatusProtocolCSV(fieldSep, strName);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                   ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    }
                }
				catch(Exception exc)
				{
					// Errors from any CSV branch that are not caught inside the writers end here
					// and are shown as raw exception text.
					MessageBox.Show(exc.ToString());
				}
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleReports.SelectSiteGroup",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
        }

        /// <summary>
        /// With neither period option checked, startDate and endDate keep whatever values they held
        /// before. The individual period is taken directly from the text boxes.
        /// </summary>
        private void VehOverSpeedProtocolCSV(string strField, string strName)
        {
            if (m_optEvaluationMonth.Checked)
            {
                string strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
            }
            else if (m_optIndividualDate.Checked)
            {
		        startDate = m_txtFromDate.Text;
		        endDate = m_txtToDate.Text;
			}
		
		
			// Guards against an empty selection a second time. The caller has already checked it.
			if(strVehicleList.Length > 0)
			{
			UIVehicleReportsModule uiVehicleReportsModule = new UIVehicleReportsModule();
			uiVehicleReportsModule.VehicleOverSpeedProtocolCSV(startDate, endDate, m_strType,
				m_siteCode, strName, strVehicleList);
			}
			else
				{
				MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Error);	
				}
		
        }
        /// <summary>
        /// Computes the period like the other writers, then hands the date format, export folder,
        /// report name, selection type and vehicles to UIVehicleReportsModule. Failures are only
        /// logged.
        /// </summary>
        private void VehActSummaryCSV(string strField, string strName)
        {
            try
            {
                if (m_optEvaluationMonth.Checked)
                {
                    string strEvalDate = m_strEvaluationMonthDate;
                    System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                    int iMonth = dtDate.Month;
                    int iYear = dtDate.Year;
                    int iDays = DateTime.DaysInMonth(iYear, iMonth);
                    DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                    DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                    endDate = CommonFunctions.DateToString(dtEndDate);
                    startDate = CommonFunctions.DateToString(dtStartDate);
                }
                else
                {
                    startDate = m_strDateFrom;
                    endDate = m_strDateTo;
                }

                UIVehicleReportsModule uiVehicleReportsModule = new UIVehicleReportsModule();
                uiVehicleReportsModule.VehicleActSummaryCSV(startDate, endDate, m_cboDateFormat.Text, strField, strName,
                    m_cboVehicleReportType.Text, m_strType, strVehicleList);
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error:" + exc.Message,
                    "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
            }


        }
        /// <summary>
        /// Writes the daily vehicle activity protocol itself: one query per vehicle, then the
        /// V_DVAP1 rows are written field by field.
        /// </summary>
        private void DailyVehActPCSV(string strField, string strName)
        {
            // this function generates daily vehicle activity protocol csv file
            try
            {
                // Added for common date format.
                if (m_optEvaluationMonth.Checked)
                {
                    string strEvalDate = m_strEvaluationMonthDate;
                    System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                    int iMonth = dtDate.Month;
                    int iYear = dtDate.Year;
                    int iDays = DateTime.DaysInMonth(iYear, iMonth);
                    DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                    DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                    endDate = CommonFunctions.DateToString(dtEndDate);
                    startDate = CommonFunctions.DateToString(dtStartDate);
                }
                else
                {
                    startDate = m_strDateFrom;
                    endDate = m_strDateTo;
                }

                DataSet results = new DataSet();
                BOReports objBOReports = new BOReports();
                int iReturn = 0;
                m_strDateFormat = m_cboDateFormat.Text;
                // Called once for each selected vehicle with its index i and the same results
                // DataSet. The loop stops at the first non-zero return.
                for (int i = 0; i < strVehicleList.Length; i++)
                {
                    iReturn = objBOReports.GetDailyVehicleActivityProtocol(m_iSiteID, i, startDate, endDate, strVehicleList,
                        strVehicleListDate,  strVehicleCode, m_strDateFormat, ref results);
                    if (iReturn != 0)
                    {
                        break;
                    }
                }
                if (iReturn == 0)
                {
                    // checking whether dataset contain rows or not
                    if (results.Tables["V_DVAP1"].Rows.Count == 0)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.InitialDirectory = strName;
                    // Filter index 1 (.txt) keeps the configured separator. Index 2 (.csv) forces
                    // a comma.
                    sfd.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                    sfd.FilterIndex = 1;
                    // Following line added so as to remember the last folder from which we interacted
                    sfd.RestoreDirectory = true;
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;


                        int filterIndex = sfd.FilterIndex;

                        // check for csv or txt file
                        if (filterIndex == 2)
                        {
                            strField = ",";
                        }
                        StreamWriter sw = null;
                        try
                        {
                            // Opens the file for overwrite, not append, in UTF-8. If the file
                            // cannot be opened, for example because another program has it open,
                            // the file-in-use message is shown and nothing is written.
                            sw = new StreamWriter(sfd.FileName, false, System.Text.Encoding.UTF8);
                        }
                        catch (Exception excFile)
                        {
                            Cursor.Current = Cursors.Default;
                            Logger.GetInstance().Log("Error: " + excFile.Message,
                                "DailyVehActPCSV", "UICVehicleReports.cs");
                            MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        objBOReports.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text,
                            m_strType, ref sw);

                        int iRows = results.Tables["V_DVAP1"].Rows.Count;
                        for (int i = 0; i < iRows; i++)
                        {


                            // Columns 22, 23 and 24 hold codes that are replaced in place with
                            // localised text from the "Slot.", "DrivingStatus." and "CardStatus."
                            // resource keys before writing.
                            results.Tables["V_DVAP1"].Rows[i][22] =
                                        ResourceHandler.GetValue("Slot." +
                                        results.Tables["V_DVAP1"].Rows[i][22].ToString().Trim(),
                                        Globals.GetInstance().Culture);

                            results.Tables["V_DVAP1"].Rows[i][23] =
                                        ResourceHandler.GetValue("DrivingStatus." +
                                        results.Tables["V_DVAP1"].Rows[i][23].ToString().Trim(),
                                        Globals.GetInstance().Culture);
                                           
                            results.Tables["V_DVAP1"].Rows[i][24] =
                                        ResourceHandler.GetValue("CardStatus." +
                                        results.Tables["V_DVAP1"].Rows[i][24].ToString().Trim(),
                                        Globals.GetInstance().Culture);

                        }
                        int iCols = results.Tables["V_DVAP1"].Columns.Count;
                        String strWrite=null;
                        Object Val=null;
                        for (int i = 0; i < iRows; i++)
                        {
                            // The last column of the table is never written, and each field is
                            // followed by the separator, so rows end with a trailing separator.
                            for (int j = 0; j < iCols -1; j++ )
                            {
                                // Column 0 is a date reformatted with DateToString. A DBNull value
                                // writes neither value nor separator, so that row has one field
                                // fewer.
                                if (j == 0)
                                {
                                    strWrite=null;
                                    Val = results.Tables["V_DVAP1"].Rows[i][j];
                                    if (Val != System.DBNull.Value)
                                    {
                                     System.DateTime dtVehDateTemp = Convert.ToDateTime(results.Tables["V_DVAP1"].Rows[i][j].ToString());
                                     strWrite = CommonFunctions.DateToString(dtVehDateTemp);
                                        sw.Write(strWrite);
                                        sw.Write(strField);
                                    }
                                }
                                else if (j == 3)
                                {
                                    
                                    string strTemp = null;
                                    if (strField == ",")
                                    {
                                        strTemp = results.Tables["V_DVAP1"].Rows[i][j].ToString();
                                        j++;
                                        strTemp = strTemp + ' ' + (results.Tables["V_DVAP1"].Rows[i][j].ToString());
                                        strWrite = null;
                                        strWrite = strTemp;
                                        sw.Write(strWrite);
                                        sw.Write(strField);
                                    }
                                    else
                                    {
                                        strTemp = results.Tables["V_DVAP1"].Rows[i][j].ToString();
                                        j++;
                                        strTemp = strTemp + ',' + (results.Tables["V_DVAP1"].Rows[i][j].ToString());
                                        strWrite = null;
                                        strWrite = strTemp;
                                        sw.Write(strWrite);
                                        sw.Write(strField);
                                    }
                                }
                                else if (j == 5 || j == 21 || j == 25 || j == 26 || j == 27 || j == 28 || j == 29  )
                                {
                                    continue;
                                }
                                else
                                {
                                    strWrite =null;
                                    strWrite=results.Tables["V_DVAP1"].Rows[i][j].ToString();
                                    sw.Write(strWrite);
                                	sw.Write(strField);

                                }
                            } 
                            sw.WriteLine();
                        }
                        sw.Close();

                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                Cursor.Current = Cursors.Default;
                Logger.GetInstance().Log("Error:" + exc.Message,
                    "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
            }

        }
        /// <summary>
        /// Passes the period, separator, folder, report name and vehicles to
        /// UIVehicleReportsModule. The type argument is the literal "G" instead of m_strType.
        /// </summary>
        private void VehDriverActCSV(string strField, string strName)
        {
            try
            {
                if (m_optEvaluationMonth.Checked)
                {
                    string strEvalDate = m_strEvaluationMonthDate;
                    System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                    int iMonth = dtDate.Month;
                    int iYear = dtDate.Year;
                    int iDays = DateTime.DaysInMonth(iYear, iMonth);
                    DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                    DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                    endDate = CommonFunctions.DateToString(dtEndDate);
                    startDate = CommonFunctions.DateToString(dtStartDate);
                }
                else
                {
                    startDate = m_strDateFrom;
                    endDate = m_strDateTo;
                }

                UIVehicleReportsModule UIVehicleReportsModule = new UIVehicleReportsModule();
                UIVehicleReportsModule.VehicleDriverActivityCSV(startDate, endDate, strField, strName,
                    m_cboVehicleReportType.Text, "G", strVehicleList);
            }
            catch (Exception exc)
            {
                Cursor.Current = Cursors.Default;
                Logger.GetInstance().Log("Error:" + exc.Message,
                    "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
            }
        }
        /// <summary>
        /// Writes the vehicle list for the selected site or group. The save dialog comes first, and
        /// nothing is queried if it is cancelled.
        /// </summary>
        private void VehListCSV(String strField, String strName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = strName;
            sfd.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
            sfd.FilterIndex = 1;
            // Following line added so as to remember the last folder from which we interacted
            sfd.RestoreDirectory = true;
							
            String siteCode = null;
            siteCode = m_iSiteID;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;

                int filterIndex = sfd.FilterIndex;
                // Choosing the .csv filter (index 2) replaces the separator with a comma.
                if (filterIndex == 2)
                {
                    strField=",";
                }
                StreamWriter sw=null;
                try
                {
                    sw = new StreamWriter(sfd.FileName, false, System.Text.Encoding.UTF8);
                }
                catch (Exception excFile)
                {
                    Cursor.Current = Cursors.Default;
                    Logger.GetInstance().Log("Error: " + excFile.Message,
                        "VehListCSV", "UICVehicleReports.cs");
                    MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
			    
				BOReports objBoReport = new BOReports();
                DataSet results = new DataSet();
				
				
                // The period is always the evaluation month here, because the period group is
                // hidden for list reports.
                String strEvalDate = m_strEvaluationMonthDate; 
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
             
                // A successful query is written as the report header followed by the rows produced
                // by GenerateCSV. A failed query is logged and shows the error text for its code.
                // The file is closed in both cases.
                int iReturn = objBoReport.GetCVehicleListCSV(siteCode, startDate, endDate, m_strType, ref results);
                if (iReturn == 0)
                {

                    objBoReport.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, m_strType, ref sw);

					int iRetVal = objBoReport.GenerateCSV(strField, ref  sw, ref results);

                    if (iRetVal == 0)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;
                        Logger.GetInstance().Log("Error in writing CSV", "m_cmdGenerateCSV_click",
                            "UICVehicleReports.cs");
                    }

                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    Logger.GetInstance().Log("Query for Vehicle List Report Failed", "m_cmdGenerateCSV_click",
                        "UICVehicleReports.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(iReturn, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Cursor.Current = Cursors.Default;
                sw.Close();
            }
        }
        /// <summary>
        /// Writes three sections into one file: vehicle equipment, then the "EquipmentForDTCO"
        /// table, then "EquipmentForothers", each with its own header.
        /// </summary>
        private void EquipListCSV(String strField, String strName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = strName;
            sfd.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
            sfd.FilterIndex = 1;
            // Following line added so as to remember the last folder from which we interacted
            sfd.RestoreDirectory = true;
								
         	String siteCode = null;
            siteCode = m_iSiteID;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;

                int filterIndex = sfd.FilterIndex;
                if (filterIndex == 2)
                {
                    strField=",";
                }
                StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(sfd.FileName, false, System.Text.Encoding.UTF8);
                }
                catch (Exception excFile)
                {
                    Cursor.Current = Cursors.Default;
                    Logger.GetInstance().Log("Error: " + excFile.Message,
                        "EquipListCSV", "UICVehicleReports.cs");
                    MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
			    
				BOReports objBoReport = new BOReports();
                DataSet results = new DataSet();
				
				String strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);

                #region EQUIPMENT_FOR_VEHICLE v1.7

                // The first section is written by GenerateCSV from the same results DataSet. That
                // DataSet must also contain the KT_VEHICLE_DTCO and KT_VEHICLE_Others tables used
                // below.
                int iReturn = objBoReport.GetCEquipmentListCSV(siteCode, startDate, endDate, m_strType, ref results);
                if (iReturn == 0)
                {

                    objBoReport.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, m_strType, ref sw);

                    int iRetVal = objBoReport.GenerateCSV( strField, ref  sw, ref results);

                    sw.WriteLine();

					#endregion

					#region EQUIPMENT_FOR_DTCO v1.7

					string strDestinDir = "EquipmentForDTCO";
                        
					objBoReport.WriteCSVHeadersVehicle(strField, "EquipmentForDTCO",     
                        m_strType, ref sw);
					sw.WriteLine();
                    
                    int iRowCount = results.Tables["KT_VEHICLE_DTCO"].Rows.Count;
                    int iField = results.Tables["KT_VEHICLE_DTCO"].Columns.Count;
                    string strWrite = null;

					// In the DTCO table, columns 0 and 1 are written joined by the separator and
					// j++ then moves past column 1. Every other column follows with its own
					// separator.
					for (int i = 0; i < iRowCount; i++)
					{
						for (int j = 0; j < iField; j++ )
						{

                            strWrite = null;

                            if (j == 0)
                            {
                                if (strField == ",") 
                                {
                                    strWrite = results.Tables["KT_VEHICLE_DTCO"].Rows[i][j].ToString();
                                    j++;
                                    strWrite = strWrite + ',' + (results.Tables["KT_VEHICLE_DTCO"].Rows[i][j].ToString());
                                    sw.Write(strWrite);
                                    sw.Write(strField);
                                }
                                else
                                {
                                    strWrite = results.Tables["KT_VEHICLE_DTCO"].Rows[i][j].ToString();
                                    j++;
                                    strWrite = strWrite + strField + (results.Tables["KT_VEHICLE_DTCO"].Rows[i][j].ToString());
                                    sw.Write(strWrite);
                                    sw.Write(strField);
                                }
                            }
                            else
                            {
                                    strWrite = results.Tables["KT_VEHICLE_DTCO"].Rows[i][j].ToString();
                                    sw.Write(strWrite);
                                    sw.Write(strField);
                            }
						}
						sw.WriteLine();
					}
					#endregion

					#region EQUIPMENT_FOR_OTHERS v1.7

					strWrite = null;
					sw.WriteLine();
					strDestinDir = "EquipmentForothers";
                        
					objBoReport.WriteCSVHeadersVehicle(strField, "EquipmentForothers",           
                        m_strType, ref sw);
					sw.WriteLine();
				
					iRowCount = results.Tables["KT_VEHICLE_Others"].Rows.Count;
					iField = results.Tables["KT_VEHICLE_Others"].Columns.Count;
					strWrite = null;

					// In the others table, columns 0 and 1 are joined the same way. Columns 2, 3,
					// 6 and 7 are skipped. With nine columns a row becomes c0, c1, c4, c5, c8,
					// each followed by the separator.
					for (int i = 0; i < iRowCount; i++)
					{
						for (int j = 0; j < iField; j++ )
						{

                            strWrite = null;

                            if (j == 0)
                            {
                                if (strField == ",") 
                                {
                    strWrite=results.Tables["KT_VEHICLE_Others"].Rows[i][j].ToString();
                                    j++;
                                    strWrite = strWrite + ',' + (results.Tables["KT_VEHICLE_Others"].Rows[i][j].ToString());
                                    sw.Write(strWrite);
                                    sw.Write(strField);
                                }
                                else
                                {
					                strWrite=results.Tables["KT_VEHICLE_Others"].Rows[i][j].ToString();
                                    j++;
                                    strWrite = strWrite + strField + (results.Tables["KT_VEHICLE_Others"].Rows[i][j].ToString());
                                    sw.Write(strWrite);
                                    sw.Write(strField);
                                }

                            }

                            // After the join, j is 1, so this test also stops column 1 from being
                            // written a second time.
                            if (j == 1 || j == 2 || j == 3 || j == 6 || j ==7)
                            {
                            }
                            else
                            {
								strWrite=results.Tables["KT_VEHICLE_Others"].Rows[i][j].ToString();
								sw.Write(strWrite);
								sw.Write(strField);
                            }
						}
						sw.WriteLine();
					}

					#endregion


					// Only GenerateCSV's result from the first section decides whether the success
					// message is shown.
					if (iRetVal == 0)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;
                        Logger.GetInstance().Log("Error in writing CSV", "m_cmdGenerateCSV_click",
                            "UICVehicleReports.cs");
                    }

                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    Logger.GetInstance().Log("Query for Equipment List Report Failed", "m_cmdGenerateCSV_click",
                        "UICVehicleReports.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(iReturn, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                sw.Close();
                Cursor.Current = Cursors.Default;
            }

        }
        /// <summary>
        /// Writes the vehicle-group list into a typed dsVehGpRpt DataSet and then to the file. It
        /// needs only the selection type and site, not vehicles or a period.
        /// </summary>
        private void VehGpListCSV(String strField, String strName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = strName;
            sfd.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
            sfd.FilterIndex = 1;
            // Following line added so as to remember the last folder from which we interacted
            sfd.RestoreDirectory = true;
							
         	String siteCode = null;
            siteCode=m_iSiteID;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current=Cursors.WaitCursor;
                
                int filterIndex = sfd.FilterIndex;
                if (filterIndex == 2)
                {
                    strField = ",";
                }
				StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(sfd.FileName, false, System.Text.Encoding.UTF8);
                }
                catch (Exception excFile)
                {
                    Cursor.Current = Cursors.Default;
                    Logger.GetInstance().Log("Error: " + excFile.Message,
                        "VehGpListCSV", "UICVehicleReports.cs");
                    MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
			    
                DataSet dsVehGpListCSV = new dsVehGpRpt();
				BOReports objBoReport = new BOReports();

                int iReturn = objBoReport.GetCVehicleGpList(m_strType, siteCode, ref dsVehGpListCSV);

				int iRetVal = 0;

				if (iReturn == 0)
				{
					objBoReport.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, m_strType,
                        ref sw);
					iRetVal = objBoReport.GenerateCSV(strField, ref sw, ref dsVehGpListCSV);

                    Cursor.Current = Cursors.Default;

                    // A GenerateCSV failure shows the database message. A failed query is also
                    // logged.
                    if (iRetVal == 0)
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Query for Vehicle Group List Report Failed","m_cmdGenerateCSV_click", 
						"UICVehicleReports.cs");
                    MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				Cursor.Current = Cursors.Default;
				sw.Close();
			}
        }
        /// <summary>
        /// Writes the historical activity protocol. It queries all chosen vehicles at once and adds
        /// computed average-speed and consumption fields to each row.
        /// </summary>
        private void VehActHistoricalPCSV(String strField, String strName)
        {
			try
			{
                string strReportName = m_cboVehicleReportType.Text;
                String dateFormat = m_cboDateFormat.Text;
                if (m_optEvaluationMonth.Checked)
                {
                    String strEvalDate = m_strEvaluationMonthDate;
                    System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                    int iMonth = dtDate.Month;
		            int iYear = dtDate.Year;
                    int iDays = DateTime.DaysInMonth(iYear, iMonth);
                    DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                    DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                    endDate = CommonFunctions.DateToString(dtEndDate);
                    startDate = CommonFunctions.DateToString(dtStartDate);
    
                }
                else
                {
				    endDate = m_strDateTo;
				    startDate = m_strDateFrom;
                }

                DataSet objdsVehActHstP = new dsVehActHstP();
                BOReports objBOReport = new BOReports();
				
                int iReturn = 0;
                string strVehicleListCSV = null;
				// Builds a list of quoted values with embedded quotes doubled. For example, AB'1
				// and CD2 become N'AB''1',N'CD2'.
				for(int i=0;i<strVehicleList.Length;i++)
				{
					strVehicleListCSV =strVehicleListCSV +  
                        "N" + "'" + strVehicleList[i].Replace("'","''") + "'";	
					if (i != strVehicleList.Length -1)
					{
						strVehicleListCSV = strVehicleListCSV + ",";
					}
				}
                iReturn = objBOReport.GetCVehicleActHistoricalP(startDate, endDate, strVehicleListCSV,strReportName,
                    dateFormat, ref objdsVehActHstP);
				if (iReturn == 0)
				{
                    // An empty KT_CHART_HISTORY table shows the no-data message before the save
                    // dialog opens.
                    if (objdsVehActHstP.Tables["KT_CHART_HISTORY"].Rows.Count == 0)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),
                                           ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    #region Store file as per user path selection
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.InitialDirectory = strName;
                    sfd.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                    sfd.FilterIndex = 1;
                    // Following line added so as to remember the last folder from which we interacted
                    sfd.RestoreDirectory = true;

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        int filterIndex = sfd.FilterIndex;
                        if (filterIndex == 2)
                        {
                            strField = ",";
                        }
                        StreamWriter sw = null;
                        try
                        {
                            sw = new StreamWriter(sfd.FileName, false, System.Text.Encoding.UTF8);
                        }
                        catch (Exception excFile)
                        {
                            Cursor.Current = Cursors.Default;
                            Logger.GetInstance().Log("Error: " + excFile.Message,
                                "VehActHistoricalPCSV", "UICVehicleReports.cs");
                            MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        objBOReport.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, m_strType, ref sw);

                        int iRows = objdsVehActHstP.Tables["KT_CHART_HISTORY"].Rows.Count;
                        int iCols = objdsVehActHstP.Tables["KT_CHART_HISTORY"].Columns.Count;
                        string strWrite = null;
                        for (int i = 0; i < iRows; i++)
                        {
                            // The last three columns are not written by this loop. TotDrv, DrvDst
                            // and DrvFuel are read by name for the computed fields. Rows are read
                            // from Tables[0], which is expected to be the KT_CHART_HISTORY table.
                            for (int j = 0; j < iCols - 3; j++)
                            {
                                // Columns 3 to 7 are minute counts written as hours and minutes.
                                // For example, 135 becomes 135/60 = 2 and 135%60 = 15, giving
                                // "2:15", before FormatTimeString. DBNull is written as an empty
                                // field.
                                if (j == 3 || j == 4 || j == 5 || j == 6 || j == 7)
                                {
                                    strWrite = null;
                                    int iDurationHours = 0;
                                    int iDuration = 0;
                                    if (objdsVehActHstP.Tables[0].Rows[i][j] != System.DBNull.Value)
                                    {
                                        iDurationHours = Convert.ToInt32(objdsVehActHstP.Tables[0].Rows[i][j]) / 60;
                                        iDuration = Convert.ToInt32(objdsVehActHstP.Tables[0].Rows[i][j]) % 60;
                                        strWrite = iDurationHours.ToString() + ':' + iDuration.ToString();
                                    }
                                    else
                                        strWrite = "";
                                    strWrite = CommonFunctions.FormatTimeString(strWrite);
                                    sw.Write(strWrite);
                                    sw.Write(strField);
                                }
                                else if (j == 8)
                                {
                                    if (strField == ",")
                                    {
                                        String strTemp = 
                                            objdsVehActHstP.Tables[0].Rows[i][j].ToString();
                                        j++;
                                        strTemp = strTemp + ' ' + 
                                            (objdsVehActHstP.Tables[0].Rows[i][j].ToString());
                                        sw.Write(strTemp);
                                        sw.Write(strField);
                                    }
                                    else
                                    {
                                        String strTemp =
                                            objdsVehActHstP.Tables[0].Rows[i][j].ToString();
                                        j++;
                                        strTemp = strTemp + ',' + 
                                            (objdsVehActHstP.Tables[0].Rows[i][j].ToString());
                                        sw.Write(strTemp);
                                        sw.Write(strField);
                                    }
                                }
                                else
                                {
                                    strWrite = null;
                                    strWrite = objdsVehActHstP.Tables[0].Rows[i][j].ToString();
                                    if (objdsVehActHstP.Tables[0].Rows[i][j] != System.DBNull.Value)
                                    {
                                        sw.Write(strWrite);
                                        sw.Write(strField);
                                    }
                                    else
                                    {
                                        sw.Write("");
                                        sw.Write(strField);
                                    }


                                    // After column 10, an extra field holds DrvDst*60/TotDrv in
                                    // integer arithmetic. For example, 100*60/45 = 133. A zero
                                    // TotDrv gives 0, and a null DrvDst gives an empty field.
                                    if ((j == 10 && objdsVehActHstP.Tables[0].Rows[i]
                                        ["TotDrv"] != System.DBNull.Value) )
                                    {
                                        float fDriverAvg = 0.0f;
                                        if (objdsVehActHstP.Tables[0].Rows[i]["DrvDst"] != System.DBNull.Value)
                                        {
                                            int iDriverAvgtemp = Convert.ToInt32(objdsVehActHstP.Tables[0].Rows[i]
                                                ["DrvDst"]);
                                            int idirverAvgTempMin = Convert.ToInt32(objdsVehActHstP.Tables[0].Rows[i]
                                               ["TotDrv"]);

                                            if (idirverAvgTempMin != 0)
                                            {
                                                fDriverAvg = iDriverAvgtemp * 60 / idirverAvgTempMin;
                                            }
                                        }
                                        if (objdsVehActHstP.Tables[0].Rows[i]["DrvDst"] == System.DBNull.Value)
                                        {
                                            sw.Write("");
                                        }
                                        else
                                        {
                                            sw.Write(fDriverAvg);
                                        }

                                    }
                                    else
                                    {
                                        sw.Write("");
                                    }

                                    // Only column 10 gets a separator after the extra field. For
                                    // the other columns the empty write adds nothing.
                                    if (j == 10)
                                    {
                                        sw.Write(strField);
                                    }
                                    // After column 11, an extra field holds DrvFuel*100/DrvDst in
                                    // integer arithmetic. For example, 30*100/400 gives 7. It is 0
                                    // when the distance is 0 or the fuel is null, and empty when
                                    // the distance is null.
                                    if (j == 11)
                                    {
                                        float fConsunption = 0;

                                        if (objdsVehActHstP.Tables[0].Rows[i]["DrvDst"] != System.DBNull.Value)
                                        {
                                            int iDriverFuelTemp = Convert.ToInt32(objdsVehActHstP.Tables[0].Rows[i]
                                           ["DrvDst"]);
                                            if (objdsVehActHstP.Tables[0].Rows[i]
                                                ["DrvFuel"] != System.DBNull.Value)
                                            {

                                                int iConsumptionTemp = Convert.ToInt32(objdsVehActHstP.Tables[0].Rows[i]
                                               ["DrvFuel"]);
                                                if (iDriverFuelTemp.Equals(0))
                                                {
                                                    fConsunption = 0;

                                                }
                                                else
                                                {
                                                    fConsunption = (iConsumptionTemp * 100) /
                                                        iDriverFuelTemp;
                                                }
                                            }

                                            sw.Write(fConsunption);
                                            sw.Write(strField);

                                        }
                                        else
                                        {
                                            sw.Write("");
                                            sw.Write(strField);
                                        }
                                    }

                                }
                            }
                            sw.WriteLine();
                        }
                        sw.Close();
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    #endregion
                }
				else
				{
	                Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Query for Vehicle Group List Report Failed","m_cmdGenerateCSV_click", 
						"UICVehicleReports.cs");
					MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception exc)
			{
                Cursor.Current = Cursors.Default;
                Logger.GetInstance().Log("Error:" + exc.Message,
                    "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
            }
        }
        /// <summary>
        /// Sets the static report name to the VehicleDailySpeedProtocol text, which
        /// AttachToContentPanel later restores into the combo. The last argument is the Individual
        /// vehicle option, not the date option.
        /// </summary>
        private void VehSpeedProtocol(String strField, String strName)
        {
            if (m_optEvaluationMonth.Checked)
            {
                String strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
            }
            else if (m_optIndividualDate.Checked)
            {
                startDate = m_txtFromDate.Text ;
                endDate = m_txtToDate.Text ;
            }


            string strSelDateFormat = m_cboDateFormat.Text;

            m_strTypeOfReport = ResourceHandler.GetValue("VehicleReport.VehicleDailySpeedProtocol",
                Globals.GetInstance().Culture);

            if (strVehicleList.Length > 0)
            {
                UIVehicleReportsModule UIVehicleReportsModule = new UIVehicleReportsModule();
                // m_iSiteID is non-null here because Generate CSV runs only after a site or group
                // has set it.
                UIVehicleReportsModule.DailyVehicleSpeedProtocolCSV(startDate, endDate, strVehicleList, m_strType,
                    m_iSiteID.ToString(), strName, strField, m_strEvaluationMonthDate,
                    (m_strTypeOfReport), m_optIndividual.Checked);
            }
            else
            {
                MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture),
                    "TIS-Office",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
   
        /// <summary>
        /// Like the speed protocol, but it also passes the chosen date format and reads the
        /// vehicles from strVehRegCode.
        /// </summary>
        private void VehSpeedProfileCSV(String strField, String strName)
        {
            if (m_optEvaluationMonth.Checked)
            {
                String strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
            }
            else if (m_optIndividualDate.Checked)
            {
                startDate = m_txtFromDate.Text ;
                endDate = m_txtToDate.Text ;
            }


            string strSelDateFormat = m_cboDateFormat.Text;

            m_strTypeOfReport = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile",
                Globals.GetInstance().Culture);

            if (strVehRegCode.Length > 0)
            {
                UIVehicleReportsModule UIVehicleReportsModule = new UIVehicleReportsModule();
                UIVehicleReportsModule.DailyVehicleSpeedProfileCSV(startDate, endDate, strSelDateFormat,   strVehRegCode, m_strType,
                    m_iSiteID.ToString(), strName, strField, m_strEvaluationMonthDate, (m_strTypeOfReport), m_optIndividual.Checked);
            }
            else
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		 /// <summary>
		 /// Same flow as the speed profile, for the RPM profile, again reading the vehicles from
		 /// strVehRegCode.
		 /// </summary>
		 private void VehRPMProfileCSV(String strField, String strName)
        {
            if (m_optEvaluationMonth.Checked)
            {
                String strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
            }
            else if (m_optIndividualDate.Checked)
            {
                startDate = m_txtFromDate.Text ;
                endDate = m_txtToDate.Text ;
            }


            string strSelDateFormat = m_cboDateFormat.Text;

            m_strTypeOfReport = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile",
                Globals.GetInstance().Culture);

            if (strVehRegCode.Length > 0)
            {
                UIVehicleReportsModule UIVehicleReportsModule = new UIVehicleReportsModule();
                UIVehicleReportsModule.DailyVehicleRPMProfileCSV(startDate, endDate, strSelDateFormat,   strVehRegCode, m_strType,
                    m_iSiteID.ToString(), strName, strField, m_strEvaluationMonthDate, (m_strTypeOfReport), m_optIndividual.Checked);
            }
            else
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Opens the shared month dialog on the current evaluation month, then stores the chosen
        /// month as localised "Month, Year" text.
        /// </summary>
        private void m_cmdMonthValue_Click(object sender, System.EventArgs e)
        {
            GetSelectedVehicles();
            string str = m_txtEvaluationMonth.Text;
		   
			dt.SetMonth(str, 1);
            dt.ShowDialog();
                 
            string strYear  = dt.GetYear().ToString();
            string strMonth = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
        
            m_txtEvaluationMonth.Text = strMonth.Trim() + ", " + strYear;

            //added for v1.7
            if(Globals.GetInstance().SessionInfo ["EvaluationMonth"] != null)
            {
                Globals.GetInstance().SessionInfo ["EvaluationMonth"] = 
                    m_txtEvaluationMonth.Text;
            }

            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;

            // Choosing a month switches to the evaluation-month period before the list is
            // reloaded. The boxes are emptied and then refilled with the new month's bounds at the
            // end.
            m_optEvaluationMonth.Checked = true;
            m_optIndividualDate.Checked = false;
            m_txtFromDate.Text = "";
            m_txtToDate.Text = "";
            m_cmdFromDate.Enabled = true;
            m_cmdToDate.Enabled = true;

            FillListView();
            if (m_optAll.Checked)
            {
                int Count = m_lvwVehicleList.Items.Count;
                for (int i = 0; i < Count; i++)
                {
                    m_lvwVehicleList.Items[i].Checked = true;
                }

                m_lvwVehicleList.BackColor = Color.White;
                m_lvwVehicleList.Enabled = false;
            }

            string strEvalDate = m_strEvaluationMonthDate;
            System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
            int iMonth = dtDate.Month;
            int iYear = dtDate.Year;
            int iDays = DateTime.DaysInMonth(iYear, iMonth);
            DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
            DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
            endDate = CommonFunctions.DateToString(dtEndDate);
            startDate = CommonFunctions.DateToString(dtStartDate);
            m_txtFromDate.Text = startDate;
            m_txtToDate.Text = endDate;
        }

		#region Hint
        /// <summary>
        /// This function sets up the tool tips of the buttons when hints are enabled
        /// </summary>

        private void ToolTipUsage()
        {
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UITCOFleetSummary.cs");
                // Tooltips are created only when the "Hint" setting converts to true. A missing
                // setting converts to false.
                bool bHint = System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (bHint)
                {
                    System.Windows.Forms.ToolTip tltpToolTip = new System.Windows.Forms.ToolTip();
                    // Delays are in milliseconds: shown for 5 seconds, appearing after 10 ms, with
                    // 500 ms between tips.
                    tltpToolTip.AutoPopDelay = 5000;
                    tltpToolTip.InitialDelay = 10;
                    tltpToolTip.ReshowDelay = 500;
                    tltpToolTip.ShowAlways = true;

                    tltpToolTip.SetToolTip(m_cmdPreview, ResourceHandler.GetValue("VehicleReport.TTCmdPreview", Globals.GetInstance().Culture));
                    tltpToolTip.SetToolTip(m_cmdCancel, ResourceHandler.GetValue("VehicleReport.TTCmdCancel", Globals.GetInstance().Culture));
                    tltpToolTip.SetToolTip(m_cmdGenerateCSV, ResourceHandler.GetValue("VehicleReport.TTCmdGenerateCSV", Globals.GetInstance().Culture));
                    tltpToolTip.SetToolTip(m_cmdFromDate, ResourceHandler.GetValue("VehicleReport.TTCmdCalender", Globals.GetInstance().Culture));
                    tltpToolTip.SetToolTip(m_cmdToDate, ResourceHandler.GetValue("VehicleReport.TTCmdCalender", Globals.GetInstance().Culture));

                }
            }
            catch (Exception exception)
            {
                Logger.GetInstance().Log("Error :" + exception.Message,
                    "ToolTipUsage", "UITCOFleetSummary.cs");
                MessageBox.Show(ResourceHandler.GetValue("TcoFS.ToolTip",
                    Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This function to sort data in m_lvwVehicleList.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void m_lvwVehicleList_ColumnClicked(object sender, ColumnClickEventArgs e)
        {
            // Column 2 holds dates, so it is compared as DateTime. All other columns are compared
            // as text.
            if (e.Column == 2)
                m_LogFileListColumnSorter.DataType = typeof(DateTime);
            else
                m_LogFileListColumnSorter.DataType = typeof(String);

            // Each click flips the sort order. The order is shared across columns, so clicking a
            // new column continues from the last direction.
            if (m_LogFileListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending)
                m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
            else
                m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
            m_LogFileListColumnSorter.ColumnIndex = e.Column;
            m_lvwVehicleList.Sort();
        }
        /// <summary>
        /// This function on evaluation month
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnEditEvaluationMonth(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Any key pressed in the month box opens the month dialog.
            ChangeDate();
        }
        /// <summary>
        /// This function to change the month for evaluation
        /// </summary>
        private void ChangeDate()
        {
            try
            {
                // Unlike the month button, this dialog is new and not preset to the current month.
                // It is disposed once its values have been read.
                DateDialog dt = new DateDialog();
                dt.ShowDialog();

                string strYear = dt.GetYear().ToString();
                string strMonth = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(),
                    Globals.GetInstance().Culture);
                m_txtEvaluationMonth.Text = strMonth.Trim() + ", " + strYear;
                //added for v1.7
                if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
                {
                    Globals.GetInstance().SessionInfo["EvaluationMonth"] =
                        m_txtEvaluationMonth.Text;
                }
                dt.Dispose();

                m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
                // FillListView runs before the options are switched, so it uses whichever period
                // option was checked when the key was pressed.
                FillListView();
                m_optIndividualDate.Checked = false;
                m_optEvaluationMonth.Checked = true;
                string strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
                m_txtFromDate.Text = startDate;
                m_txtToDate.Text = endDate;

            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        #endregion


        #region AttachToContentPanel

        /// <summary>
        /// Fills the content panels of the application window
        /// </summary>
        public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent,
            ref System.Windows.Forms.Panel inPanelContentNavigation,
            ref System.Windows.Forms.Panel inPanelCountryIdentifier)
        {
            //set reference to application window
            m_AppWindow = inAppWindow;


            //Refference of the panels
            m_PanelContent = inPanelContent;
            m_PanelContentNavigation = inPanelContentNavigation;
            m_PanelCountryIdentifier = inPanelCountryIdentifier;


            //Fill the Content Panel with controls
           
            inPanelContent.SuspendLayout();
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(panelContentSubPanel);
           
            inPanelContent.ResumeLayout();

            inPanelContentNavigation.SuspendLayout();
            inPanelContentNavigation.Controls.Clear();
            inPanelContentNavigation.Controls.Add(this.m_cmdGenerateCSV);
            inPanelContentNavigation.Controls.Add(this.m_cmdCancel);
            inPanelContentNavigation.Controls.Add(this.m_cmdPreview);
            inPanelContentNavigation.ResumeLayout();
			
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
            inPanelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
            inPanelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
            inPanelCountryIdentifier.Controls.Add(this.m_lblSite);
            inPanelCountryIdentifier.Controls.Add(this.m_cboSite);
            inPanelCountryIdentifier.ResumeLayout();
			
            // set the Delaget
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			
            // Restores the report type saved by Preview. Setting the text fires the report-type
            // handler, which rebuilds the date formats.
            if (m_strTypeOfReport != null)
            this.m_cboVehicleReportType.Text = m_strTypeOfReport;
			if (m_strDateFormat != null)
            this.m_cboDateFormat.Text = m_strDateFormat;
            // Falls back to the activity-date format when no saved format matches any current
            // entry.
            if(m_cboDateFormat.Text== "")
            {
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);
            }
            if (m_bEval)
                m_optEvaluationMonth.Checked = m_bEval;
            // A saved individual period brings back its From and To text. Otherwise the boxes show
            // the evaluation-month bounds.
            if (m_bInd)
            {
                m_optIndividualDate.Checked = m_bInd;
                m_cmdFromDate.Enabled = true;
                m_cmdToDate.Enabled = true;
                if (m_From != null)
                    m_txtFromDate.Text = m_From;
                if (m_to != null)
                    m_txtToDate.Text = m_to;
            }
            else
            {
                string strEvalDate = m_strEvaluationMonthDate;
                System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                int iMonth = dtDate.Month;
                int iYear = dtDate.Year;
                int iDays = DateTime.DaysInMonth(iYear, iMonth);
                DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                endDate = CommonFunctions.DateToString(dtEndDate);
                startDate = CommonFunctions.DateToString(dtStartDate);
                m_txtFromDate.Text = startDate;
                m_txtToDate.Text = endDate;
            }
			// Radio options are restored only when their saved flag is true, since LoadParameters
			// has already set the defaults.
			if (m_bAll)
                m_optAll.Checked = m_bAll;
			if (m_bNone)
                m_optNone.Checked = m_bNone;
            if (m_bIndCheck)
                m_optIndividual.Checked = m_bIndCheck;
			// Selecting the saved site index can fire the site-value handler, which sets the type
			// and code and reloads the list for the restored period.
			this.m_cboSite.SelectedIndex=iSiteIndex;
            if (m_optAll.Checked)
            {
                int Count = m_lvwVehicleList.Items.Count;
                for (int i = 0; i < Count; i++)
                {
                    m_lvwVehicleList.Items[i].Checked = true;
                }

                m_lvwVehicleList.BackColor = Color.White;
                m_lvwVehicleList.Enabled = false;
            }
			ToolTipUsage();
        }
        #endregion

        #region FillSiteCombo
        /// <summary>
        /// Builds the site combo entries from the account's sites and vehicle groups and binds
        /// them. The ComboBox parameter hides the field of the same name, and every path returns
        /// null.
        /// </summary>
        public String FillSiteCombo(ComboBox m_cboSite)
        {
            alSiteCombo.Clear();
            DataSet results = new DataSet();
            DBGlobals objDBGlobal = new DBGlobals();
            int iReturn = objDBGlobal.GetVehicleSiteListReport(Globals.AccountId, ref results);

            // When the query fails, the combo is left unchanged and null is returned.
            if (iReturn != 0 || results == null)
            {
                results = null;
                return null;
            }
            else
            {
                string Format = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
                string sSiteID = "";
                int iSites = results.Tables["KT_SITES"].Rows.Count;
                string tempSiteName = Convert.ToString(Globals.GetInstance().SessionInfo["Site"]);

                // The header entry has the one-letter code "S", which the site-value handler
                // ignores because codes need more than one character.
                alSiteCombo.Add(new VehicleSite(ResourceHandler.GetValue("VehicleReport.GroupSiteCombo1", Globals.GetInstance().Culture), "S"));

                for (int i = 0; i < iSites; i++)
                {
                    sSiteID = Convert.ToString(results.Tables["KT_SITES"].Rows[i]["KF_SITE_ID"]);
                    // Remembers the combo index of the session's Site code. The +1 accounts for
                    // the header at index 0, and when several rows match, the last one wins.
                    if (tempSiteName == results.Tables["KT_SITES"].Rows[i]["KF_SITE_CODE"].ToString())
                    {
                        iSiteIndex = i + 1;
                    }
                    // The SiteDisplay setting must equal one of these three texts exactly. With
                    // any other value no site entries are added, although iSiteIndex is still
                    // computed.
                    if (Format.Equals("City,Site Code order by city"))
                    {
                        alSiteCombo.Add(new VehicleSite(results.Tables["KT_SITES"].Rows[i]["KF_CITY"].ToString()
                            + "," + sSiteID, "S" + results.Tables["KT_SITES"].Rows[i]["KF_SITE_CODE"].ToString()));
                    }
                    else if (Format.Equals("Site Name, Site code order by site name"))
                    {
                        alSiteCombo.Add(new VehicleSite(results.Tables["KT_SITES"].Rows[i]["KF_SITE_NAME"].ToString()
                            + "," + sSiteID, "S" + results.Tables["KT_SITES"].Rows[i]["KF_SITE_CODE"].ToString()));
                    }
                    else if (Format.Equals("Site code order by site code"))
                    {
                        alSiteCombo.Add(new VehicleSite(sSiteID, "S" + results.Tables["KT_SITES"].Rows[i]["KF_SITE_CODE"].ToString()));
                    }
                }



                iSites = results.Tables["KT_CONFIGURATION_GROUP"].Rows.Count;
                // Group entries follow their own header, whose code is "V". Each group's value is
                // "V" plus its group id.
                alSiteCombo.Add(new VehicleSite(ResourceHandler.GetValue("VehicleReport.GroupSiteCombo2", Globals.GetInstance().Culture), "V"));

                for (int i = 0; i < iSites; i++)
                {
                    alSiteCombo.Add(new VehicleSite(results.Tables["KT_CONFIGURATION_GROUP"].Rows[i]["KF_GROUP_CODE"].ToString(),
                        "V" + results.Tables["KT_CONFIGURATION_GROUP"].Rows[i]["KF_group_id"]));
                }

                // Owner draw lets m_cboSite_DrawItem show the headers in bold. The handlers are
                // attached on every call, including the one made by Cancel.
                m_cboSite.DrawMode = DrawMode.OwnerDrawVariable;
                m_cboSite.DataSource = alSiteCombo;
                m_cboSite.DisplayMember = "DisplayName";
                m_cboSite.ValueMember = "CodeName";
                m_cboSite.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_cboSite_DrawItem);
                m_cboSite.SelectedValueChanged += new System.EventHandler(m_cboSite_SelectedValueChanged);
                return null;

            }
        }
        #endregion

        /// <summary>
        /// Same delegation as VehActSummaryCSV, sending the status protocol to
        /// UIVehicleReportsModule with the period, format, separator and vehicles.
        /// </summary>
        private void VehStatusProtocolCSV(String strField, String strName)
        {
            try
            {
                // Added for common date format.
                if (m_optEvaluationMonth.Checked)
                {
                    string strEvalDate = m_strEvaluationMonthDate;
                    System.DateTime dtDate = CommonFunctions.MonthYearToDate(strEvalDate);
                    int iMonth = dtDate.Month;
                    int iYear = dtDate.Year;
                    int iDays = DateTime.DaysInMonth(iYear, iMonth);
                    DateTime dtStartDate = new DateTime(iYear, iMonth, 1);
                    DateTime dtEndDate = new DateTime(iYear, iMonth, iDays);
                    endDate = CommonFunctions.DateToString(dtEndDate);
                    startDate = CommonFunctions.DateToString(dtStartDate);
                }
                else
                {
                    startDate = m_strDateFrom;
                    endDate = m_strDateTo;
                }

                UIVehicleReportsModule uiVehicleReportsModule = new UIVehicleReportsModule();
                uiVehicleReportsModule.VehicleStatusProtocolCSV(startDate, endDate, m_cboDateFormat.Text, strField, strName,
                    m_cboVehicleReportType.Text, m_strType, strVehicleList);
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error:" + exc.Message,
                    "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
            }
        }

        private void m_cboSite_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Each new selection clears the list and resets the type and code, so a header
                // entry leaves Preview and Generate CSV without a site.
                if (m_cboSite.SelectedIndex != -1)
                {
                    m_lvwVehicleList.Items.Clear();
                    m_strType = null;
                    m_siteCode = null;
                    // The value is split after its first character. For example, "S12" gives type
                    // "S" and code "12", and "V7" gives "V" and "7". Values of length 1 are the
                    // headers.
                    string str = m_cboSite.SelectedValue.ToString();
                    if (str.Length > 1)
                    {
                        m_strType = str.Substring(0, 1);
                        m_siteCode = str.Substring(1, str.Length - 1);
                        m_iSiteID = m_siteCode;
                        FillListView();
                    }
                    // Added for v1.5 Multiple Sites
                    if (m_strType != null)
                    {
                        // Only a site choice is saved as the session Site. Choosing a group leaves
                        // the session unchanged.
                        if (m_strType.Equals("S") && m_siteCode != null)
                        {
                            Globals.GetInstance().SessionInfo ["Site"] = m_siteCode;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error: " + exc.Message, "m_cboSite_SelectedValueChanged", "UICVehicleReports.cs");
            }
        }

        protected void m_cboSite_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 draws only the background and focus, with no text.
            if (e.Index < 0)
            {
                e.DrawBackground();
                e.DrawFocusRectangle();
            }
            else
            {
                e.DrawBackground();
                e.DrawFocusRectangle();
				Brush myBrush = Brushes.Black;
				
                Rectangle myIconRect = new Rectangle(0, e.Bounds.Top + 2, e.Bounds.Height, e.Bounds.Height - 4);
				//Added for v1.5 BOLD fonts for Groups & Sites
				 System.Drawing.FontStyle fStyle = System.Drawing.FontStyle.Regular;
                // Bold is applied when the item text is exactly "Sites" or "Vehicle Groups".
                // Header entries in other languages are drawn in the regular style.
                if (m_cboSite.GetItemText(alSiteCombo[e.Index]) == "Sites" || m_cboSite.GetItemText(alSiteCombo[e.Index]) == "Vehicle Groups")
                {
                    fStyle = System.Drawing.FontStyle.Bold;
                }

                Font font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), fStyle);
				// Selected items are drawn in white on the highlight background, others in black.
				if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
				    myBrush = Brushes.White;
				}
				else
				{
					myBrush = Brushes.Black;
				}
				
                e.Graphics.DrawString(m_cboSite.GetItemText(alSiteCombo[e.Index]), font, myBrush, e.Bounds);

                e.DrawFocusRectangle();
            }
        }	


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "UICVehicleReports";
            this.Load += new System.EventHandler(this.UICVehicleReports_Load);

        }

        #endregion
        private void UICVehicleReports_Load(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Stores the registration numbers of the checked vehicles
        /// </summary>
        public void GetSelectedVehicles()
        {
            // The saved string is replaced only when at least one row is checked. With no checks,
            // the previous selection stays and is applied again on the next reload.
            if (m_lvwVehicleList.CheckedIndices.Count > 0)
            {
                IEnumerator iteratorVehicle = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                strSelectedVehicle = string.Empty;
                while (iteratorVehicle.MoveNext())
                {
                    int index = (int)iteratorVehicle.Current;
                   // Builds the trimmed registration numbers joined by commas, then removes the
                   // final comma. For example, AB1 and CD2 give "AB1,CD2".
                   strSelectedVehicle = strSelectedVehicle + m_lvwVehicleList.Items[index].SubItems[1].Text.Trim() + ",";
                }
                if (strSelectedVehicle.Length > 0)
                    strSelectedVehicle = strSelectedVehicle.Substring(0, strSelectedVehicle.Length - 1);
            }

        }

        /// <summary>
        /// Stores the registration numbers of the checked vehicles when called back from the application window
        /// </summary>
        /// <param name="objRetVal"></param>
        /// <returns></returns>
        public object ReceiveCallback(object objRetVal)
        {
            // Same as GetSelectedVehicles, except that it empties the saved selection when nothing
            // is checked. It always returns null.
            if (m_lvwVehicleList.CheckedIndices.Count > 0)
            {
                IEnumerator iteratorVehicle = m_lvwVehicleList.CheckedIndices.GetEnumerator();
                strSelectedVehicle = string.Empty;
                while (iteratorVehicle.MoveNext())
                {
                    int index = (int)iteratorVehicle.Current;
                    strSelectedVehicle = strSelectedVehicle + m_lvwVehicleList.Items[index].SubItems[1].Text.Trim() + ",";
                }
                if (strSelectedVehicle.Length > 0)
                    strSelectedVehicle = strSelectedVehicle.Substring(0, strSelectedVehicle.Length - 1);
            }
            else
                strSelectedVehicle = string.Empty;
            return null;
        }
      
    }
}
