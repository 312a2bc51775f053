/*
 * Builds a Windows Forms screen where the user picks a vehicle report type, a site, a period (an
 * evaluation month or a from/to range), a date format and a set of vehicles. From there the user
 * either opens a preview form or exports the data as a delimited .txt/.csv file. The constructor
 * builds the controls and calls LoadParameters, which fills the report types and the period
 * defaults. AttachToContentPanel moves the controls into the main window's shared panels and
 * restores the last selection from static fields. Several handlers first save the checked
 * registration numbers with GetSelectedVehicles, and FillListView then reloads the list for the
 * current site and period and re-checks those names. The static strings and arrays carry the
 * chosen dates, vehicles and report type over to the preview and export code.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;  
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer; 

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIVehicleReports.
	/// </summary>
	public class UIVehicleReports : System.Windows.Forms.Form
	{
		#region variable declaration
			/// <summary>
			/// Controls are created and wired in the constructor. AttachToContentPanel later moves
			/// the buttons, the evaluation-month strip and panel1 into the main window's panels, so
			/// these instances keep their handlers wherever they end up.
			/// </summary>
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
			internal System.Windows.Forms.ComboBox  m_cboSite ;
			private System.Windows.Forms.ComboBox m_cboDateFormat ;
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
			private System.Windows.Forms.Panel panel1;
			/// <summary>
			/// Filled by reference in DBGlobals.FillSiteCombo during LoadParameters. It is later
			/// passed with m_cboSite to DBGlobals.GetSelectedSiteCode to turn the combo selection
			/// into the site code used in queries.
			/// </summary>
			private DataSet m_SiteDS =null;
			/// <summary>
			/// Set by AttachToContentPanel and passed on unchanged when the preview form is
			/// attached, so the preview replaces this screen inside the same three panels.
			/// </summary>
			private MainWindow m_AppWindow=null;
			private System.Windows.Forms.Panel m_PanelContent=null;
			private System.Windows.Forms.Panel m_PanelContentNavigation=null;
			private System.Windows.Forms.Panel m_PanelCountryIdentifier=null;
			private System.Windows.Forms.ListView m_lvwVehicleList;
			/// <summary>
			/// Static comma-separated list of trimmed registration numbers, e.g. "AB1,CD2". Because
			/// it is static it survives the form being rebuilt. After every reload FillListView
			/// re-checks each listed name that it can find in column 1.
			/// </summary>
			private static string strSelectedVehicle  = null;
			public string val;  
			/// <summary>
			/// Installed as the ListViewItemSorter of the vehicle list.
			/// m_lvwVehicleList_ColumnClicked changes its column, data type and order before
			/// calling Sort.
			/// </summary>
			private ColumnSorter m_LogFileListColumnSorter = new ColumnSorter();
			private System.Windows.Forms.ColumnHeader columnHeader1;
			/// <summary>
			/// Cleared at the start of the cancel, report-type, preview and CSV handlers; nothing
			/// else in this class reads or fills it.
			/// </summary>
			private Hashtable HtGlobal = new Hashtable();
			/// <summary>
			/// Public statics describing the current selection. The preview and CSV paths fill them
			/// from the controls just before handing work to other forms or to
			/// UIVehicleReportsModule. They need no instance and keep their values between screens.
			/// </summary>
			public static string m_strEvaluationMonthDate;
			public static string m_strDateFrom;
			public static string m_strDateFormat;
			public static string m_strDateTo ;
			public static string m_strSelectedType=null;
			/// <summary>
			/// Set only in FillListView from the selected site's code. VehicleOverSpeedProtocolCSV
			/// and the speed and RPM exports read it, so the list must have been loaded at least
			/// once before those exports run.
			/// </summary>
			public static string m_iSiteID = null;
			public static string strSiteName=null;						 
			/// <summary>
			/// Rebuilt on each preview or export with one slot per checked list row. Slot i holds
			/// data from the i-th checked row in index order: registration numbers from column 1
			/// and, for strVehicleListDate, the column-2 date text.
			/// </summary>
			public static string[] strVehicleList=null;	 
			public static string[] strVehicleCode =null;
			public static string[] strVehRegCode=null ;
			public static string[] strVehicleListDate=null;  
			/// <summary>
			/// Period bounds shared by the preview and export code. For an evaluation month they
			/// are CommonFunctions.DateToString of the month's first and last day. For an
			/// individual period they are copied from m_strDateFrom/m_strDateTo or from the date
			/// textboxes, whichever the calling path uses.
			/// </summary>
			public static string startDate=null;
			public static string endDate=null;	
			/// <summary>
			/// Scratch value used while building the date-format combo; it holds each parameter
			/// value read from the date-format settings in turn.
			/// </summary>
			public static string strActivityDate=null; 
			public static string m_strSiteName =null;
			public static string m_strTypeOfReport =null;
			/// <summary>
			/// Shared date dialog, reused by m_cmdMonthValue_Click on every click. The other date
			/// handlers create a fresh DateDialog each time instead.
			/// </summary>
			private Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog dt = new Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog();  
			/// <summary>
			/// Snapshot of the last previewed selection, written in m_cmdPreview_Click. Being
			/// static, it outlives this instance, so LoadParameters and AttachToContentPanel can
			/// bring back the period option, dates, vehicle option and site when the screen is
			/// shown again.
			/// </summary>
			private static bool m_bEval = false;
			private static bool m_bInd = false;
			private static string m_From = null;
			private static string m_to = null;
			private static bool m_bAll = false;
			private static bool m_bNone = false;
			public static bool m_bIndCheck =false; 
			private static string m_strSite = null;
			private static string m_strEval = null;
			/// <summary>
			/// Height of the report-selection group box. It is taken again after panel1 is scaled,
			/// and the report-type handler writes it back so the group keeps its scaled height when
			/// the other groups are shown.
			/// </summary>
			public int iGrbrptHt = 0;
		#endregion 
		#region constructor
		/// <summary>
		/// Builds every control by hand with fonts, colours and icons from the Globals singleton,
		/// then loads the combo contents through LoadParameters and scales panel1 to the screen
		/// resolution. The order matters: LoadParameters needs the controls to exist, and the
		/// scaling is applied to panel1 after its children have been added.
		/// </summary>
		public UIVehicleReports()
		{ 
			// Each screen area (country identifier strip, navigation bar, content) has its own
			// font name, size and colour entry. The colour entry is cast straight to Color, so the
			// FontColour entry must hold a Color or the constructor throws InvalidCastException.
			string l_strCountryFont = Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]);
			float l_fCountrySize = (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]);
			Color l_clrCountry = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			string l_strNavBarFont = Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]);
			float l_fNavBarSize = (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]);
			Color l_clrNavBar = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			string l_strContentFont = Convert.ToString(Globals.GetInstance().FontName["Content"]);
			float l_fContentSize = (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
			Color l_clrContent = (Color)Globals.GetInstance().FontColour["Content"];
			string l_strIconLocation = Globals.GetInstance().IconLocation;

			// Placeholder row with empty text. LoadParameters calls m_lvwVehicleList.Clear, which
			// removes it together with the columns before the real columns are added.
			ListViewItem listViewItem1 = new ListViewItem("");
			panelCountryIdentifier = new Panel();
			m_cmdMonthValue = new Button();
			m_txtEvaluationMonth = new TextBox();
			m_lblEvaluationMonth = new Label();
			m_lblSite = new Label();
			m_cboSite = new ComboBox();
			panelContentNavBar = new Panel();
			m_cmdGenerateCSV = new Button();
			m_cmdPreview = new Button();
			m_cmdCancel = new Button();
			panelContent = new Panel();
			panel1 = new Panel();
			m_grpDateFormat = new GroupBox();
			m_cboDateFormat = new ComboBox();
			m_grpTimePeriod = new GroupBox();
			m_cmdToDate = new Button();
			m_cmdFromDate = new Button();
			m_txtToDate = new TextBox();
			m_lblDateTo = new Label();
			m_txtFromDate = new TextBox();
			m_lblDateFrom = new Label();
			m_optIndividualDate = new RadioButton();
			m_optEvaluationMonth = new RadioButton();
			m_grpVehicleList = new GroupBox();
			m_lvwVehicleList = new ListView();
			columnHeader1 = new ColumnHeader();
			m_optNone = new RadioButton();
			m_optIndividual = new RadioButton();
			m_optAll = new RadioButton();
			m_grpReportSelection = new GroupBox();
			m_cboVehicleReportType = new ComboBox();
			// Layout is suspended for every container while children are added and sized. The
			// matching ResumeLayout(false) calls near the end of the constructor apply it once,
			// without an immediate layout pass.
			panelCountryIdentifier.SuspendLayout();
			panelContentNavBar.SuspendLayout();
			panelContent.SuspendLayout();
			panel1.SuspendLayout();
			m_grpDateFormat.SuspendLayout();
			m_grpTimePeriod.SuspendLayout();
			m_grpVehicleList.SuspendLayout();
			m_grpReportSelection.SuspendLayout();
			this.SuspendLayout();

			// panelCountryIdentifier
			panelCountryIdentifier.BackColor = Color.FromArgb(254, 153, 0);
			panelCountryIdentifier.Controls.Add(m_cmdMonthValue);
			panelCountryIdentifier.Controls.Add(m_txtEvaluationMonth);
			panelCountryIdentifier.Controls.Add(m_lblEvaluationMonth);
			panelCountryIdentifier.Controls.Add(m_lblSite);
			panelCountryIdentifier.Controls.Add(m_cboSite);
			panelCountryIdentifier.Location = new Point(147, 53);
			panelCountryIdentifier.Name = "panelCountryIdentifier";
			panelCountryIdentifier.Size = new Size(656, 36);

			// m_cmdMonthValue
			m_cmdMonthValue.BackColor = SystemColors.Control;
			// Icons are loaded from IconLocation joined directly to the file name, so IconLocation
			// must end with a path separator. A missing file makes the Bitmap constructor throw
			// and the form cannot be built.
			m_cmdMonthValue.Image = new Bitmap(l_strIconLocation + "Change Month.JPG");
			m_cmdMonthValue.Location = new Point(222, 10);
			m_cmdMonthValue.Name = "m_cmdMonthValue";
			m_cmdMonthValue.Size = new Size(24, 23);
			m_cmdMonthValue.TabIndex = 1;
			m_cmdMonthValue.Click += new EventHandler(m_cmdMonthValue_Click);
			m_cmdMonthValue.Font = new Font(l_strCountryFont, l_fCountrySize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cmdMonthValue.ForeColor = l_clrCountry;

			// m_txtEvaluationMonth
			m_txtEvaluationMonth.Location = new Point(113, 10);
			m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			m_txtEvaluationMonth.Size = new Size(106, 20);
			m_txtEvaluationMonth.TabIndex = 0;
			m_txtEvaluationMonth.Text = "";
			m_txtEvaluationMonth.ReadOnly = true;
			m_txtEvaluationMonth.BackColor = Color.White;
			// The session's evaluation month wins when it holds non-blank text. Otherwise the text
			// becomes the current month's name, a comma and the year. MonthYearToDate later parses
			// this text to get the month's range.
			if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null &&
				Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0)
			{
				m_txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			}
			else
			{
				m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) + "," + DateTime.Now.Year;
			}
			m_txtEvaluationMonth.Font = new Font(l_strCountryFont, l_fCountrySize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_txtEvaluationMonth.ForeColor = l_clrCountry;
			// Any key press in this read-only box opens a fresh month dialog through ChangeDate,
			// so the month can only be changed through a dialog, never by typing.
			m_txtEvaluationMonth.KeyDown += new KeyEventHandler(OnEditEvaluationMonth);

			// m_lblEvaluationMonth
			m_lblEvaluationMonth.Location = new Point(0, 11);
			m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			m_lblEvaluationMonth.Size = new Size(113, 17);
			// Every caption comes from ResourceHandler with the culture stored in Globals, so the
			// visible texts depend on the configured culture. Several handlers compare combo texts
			// with these same localized strings.
			m_lblEvaluationMonth.Text = ResourceHandler.GetValue("VehicleReport.EvaluationMonth", Globals.GetInstance().Culture);
			m_lblEvaluationMonth.Font = new Font(l_strCountryFont, l_fCountrySize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_lblEvaluationMonth.ForeColor = l_clrCountry;
			m_lblEvaluationMonth.TextAlign = ContentAlignment.MiddleRight;

			// m_lblSite
			m_lblSite.Font = new Font(l_strCountryFont, l_fCountrySize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_lblSite.Location = new Point(453, 13);
			m_lblSite.Name = "m_lblSite";
			m_lblSite.Size = new Size(69, 17);
			m_lblSite.Text = ResourceHandler.GetValue("VehicleReport.Site", Globals.GetInstance().Culture);
			m_lblSite.TextAlign = ContentAlignment.MiddleRight;

			// m_cboSite
			m_cboSite.Font = new Font(l_strCountryFont, l_fCountrySize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cboSite.ForeColor = l_clrCountry;
			m_cboSite.Location = new Point(522, 10);
			m_cboSite.Name = "m_cboSite";
			m_cboSite.Size = new Size(132, 24);
			m_cboSite.TabIndex = 2;
			// DropDownList means Text can only take the value of an existing item.
			// AttachToContentPanel relies on this: assigning Text selects the matching item and
			// raises SelectedIndexChanged.
			m_cboSite.DropDownStyle = ComboBoxStyle.DropDownList;
			// Changing the site reloads the vehicle list for the new site and re-applies the "all"
			// selection if that option is on.
			m_cboSite.SelectedIndexChanged += new EventHandler(m_cboSite_SelectedIndexChanged);

			// panelContentNavBar
			panelContentNavBar.BackColor = Color.FromArgb(51, 102, 153);
			panelContentNavBar.Controls.Add(m_cmdGenerateCSV);
			panelContentNavBar.Controls.Add(m_cmdPreview);
			panelContentNavBar.Controls.Add(m_cmdCancel);
			panelContentNavBar.Location = new Point(144, 90);
			panelContentNavBar.Name = "panelContentNavBar";
			panelContentNavBar.Size = new Size(666, 54);
			panelContentNavBar.Font = new Font(l_strNavBarFont, l_fNavBarSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			panelContentNavBar.ForeColor = l_clrNavBar;

			// m_cmdGenerateCSV
			m_cmdGenerateCSV.BackColor = SystemColors.ActiveBorder;
			m_cmdGenerateCSV.Image = new Bitmap(l_strIconLocation + "CSV.png");
			m_cmdGenerateCSV.ImageAlign = ContentAlignment.TopCenter;
			m_cmdGenerateCSV.Location = new Point(105, 7);
			m_cmdGenerateCSV.Name = "m_cmdGenerateCSV";
			m_cmdGenerateCSV.Size = new Size(120, 40);
			m_cmdGenerateCSV.TabIndex = 5;
			m_cmdGenerateCSV.Text = ResourceHandler.GetValue("VehicleReport.GenerateCSV", Globals.GetInstance().Culture);
			m_cmdGenerateCSV.TextAlign = ContentAlignment.BottomCenter;
			// Each navigation button is wired to its handler here. Moving the button to another
			// panel in AttachToContentPanel keeps this wiring.
			m_cmdGenerateCSV.Click += new EventHandler(m_cmdGenerateCSV_Click);
			m_cmdGenerateCSV.Font = new Font(l_strNavBarFont, l_fNavBarSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cmdGenerateCSV.ForeColor = l_clrNavBar;

			// m_cmdPreview
			m_cmdPreview.BackColor = SystemColors.ActiveBorder;
			m_cmdPreview.Image = new Bitmap(l_strIconLocation + "Report preview.JPG");
			m_cmdPreview.ImageAlign = ContentAlignment.TopCenter;
			m_cmdPreview.Location = new Point(12, 7);
			m_cmdPreview.Name = "m_cmdPreview";
			m_cmdPreview.Size = new Size(86, 40);
			m_cmdPreview.TabIndex = 4;
			m_cmdPreview.Text = ResourceHandler.GetValue("VehicleReport.Preview", Globals.GetInstance().Culture);
			m_cmdPreview.TextAlign = ContentAlignment.BottomCenter;
			m_cmdPreview.Click += new EventHandler(m_cmdPreview_Click);
			m_cmdPreview.Font = new Font(l_strNavBarFont, l_fNavBarSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cmdPreview.ForeColor = l_clrNavBar;

			// m_cmdCancel
			m_cmdCancel.BackColor = SystemColors.ActiveBorder;
			m_cmdCancel.Image = new Bitmap(l_strIconLocation + "CANCEL.ICO");
			m_cmdCancel.ImageAlign = ContentAlignment.TopCenter;
			m_cmdCancel.Location = new Point(233, 7);
			m_cmdCancel.Name = "m_cmdCancel";
			m_cmdCancel.Size = new Size(86, 40);
			m_cmdCancel.TabIndex = 3;
			m_cmdCancel.Text = ResourceHandler.GetValue("VehicleReport.Cancel", Globals.GetInstance().Culture);
			m_cmdCancel.TextAlign = ContentAlignment.BottomCenter;
			m_cmdCancel.Click += new EventHandler(m_cmdCancel_Click);
			m_cmdCancel.Font = new Font(l_strNavBarFont, l_fNavBarSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cmdCancel.ForeColor = l_clrNavBar;

			// panelContent
			panelContent.AutoScroll = true;
			panelContent.BackColor = Color.FromArgb(214, 211, 206);
			panelContent.Controls.Add(panel1);
			panelContent.Location = new Point(145, 146);
			panelContent.Name = "panelContent";
			panelContent.Size = new Size(850, 560);
			panelContent.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			panelContent.ForeColor = l_clrContent;

			// panel1
			panel1.Controls.Add(m_grpDateFormat);
			panel1.Controls.Add(m_grpTimePeriod);
			panel1.Controls.Add(m_grpVehicleList);
			panel1.Controls.Add(m_grpReportSelection);
			panel1.Location = new Point(3, 3);
			panel1.Name = "panel1";
			panel1.Size = new Size(630, 390);
			panel1.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			panel1.ForeColor = l_clrContent;

			// m_grpDateFormat
			m_grpDateFormat.Controls.Add(m_cboDateFormat);
			m_grpDateFormat.Location = new Point(1, 93);
			m_grpDateFormat.Name = "m_grpDateFormat";
			m_grpDateFormat.Size = new Size(296, 72);
			m_grpDateFormat.TabStop = false;
			m_grpDateFormat.Text = ResourceHandler.GetValue("VehicleReport.DateFormat", Globals.GetInstance().Culture);

			// m_cboDateFormat
			m_cboDateFormat.Location = new Point(16, 24);
			m_cboDateFormat.Name = "m_cboDateFormat";
			m_cboDateFormat.Size = new Size(264, 21);
			m_cboDateFormat.TabIndex = 7;
			m_cboDateFormat.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cboDateFormat.ForeColor = l_clrContent;
			m_cboDateFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			// A change of date format reloads the list, because column 2 shows the date chosen by
			// the format and the query receives the format text.
			m_cboDateFormat.SelectedIndexChanged += new EventHandler(m_cboDateFormat_SelectedIndexChanged);
			m_grpDateFormat.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_grpDateFormat.ForeColor = l_clrContent;

			// m_grpTimePeriod
			m_grpTimePeriod.Controls.Add(m_cmdToDate);
			m_grpTimePeriod.Controls.Add(m_cmdFromDate);
			m_grpTimePeriod.Controls.Add(m_txtToDate);
			m_grpTimePeriod.Controls.Add(m_lblDateTo);
			m_grpTimePeriod.Controls.Add(m_txtFromDate);
			m_grpTimePeriod.Controls.Add(m_lblDateFrom);
			m_grpTimePeriod.Controls.Add(m_optIndividualDate);
			m_grpTimePeriod.Controls.Add(m_optEvaluationMonth);
			m_grpTimePeriod.Location = new Point(1, 184);
			m_grpTimePeriod.Name = "m_grpTimePeriod";
			m_grpTimePeriod.Size = new Size(296, 156);
			m_grpTimePeriod.Text = ResourceHandler.GetValue("VehicleReport.Period", Globals.GetInstance().Culture);
			m_grpTimePeriod.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_grpTimePeriod.ForeColor = l_clrContent;

			// m_cmdToDate
			m_cmdToDate.Image = new Bitmap(l_strIconLocation + "ChangeMonth.JPG");
			m_cmdToDate.Location = new Point(256, 124);
			m_cmdToDate.Name = "m_cmdToDate";
			m_cmdToDate.Size = new Size(24, 16);
			m_cmdToDate.TabIndex = 13;
			// The calendar buttons open a DateDialog preset to the current textbox date and switch
			// the period to individual dates.
			m_cmdToDate.Click += new EventHandler(m_cmdToDate_Click);
			m_cmdToDate.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cmdToDate.ForeColor = l_clrContent;

			// m_cmdFromDate
			m_cmdFromDate.Image = new Bitmap(l_strIconLocation + "ChangeMonth.JPG");
			m_cmdFromDate.Location = new Point(256, 92);
			m_cmdFromDate.Name = "m_cmdFromDate";
			m_cmdFromDate.Size = new Size(24, 16);
			m_cmdFromDate.TabIndex = 11;
			m_cmdFromDate.Click += new EventHandler(m_cmdFromDate_Click);
			m_cmdFromDate.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_cmdFromDate.ForeColor = l_clrContent;

			// m_txtToDate
			m_txtToDate.Location = new Point(176, 124);
			m_txtToDate.Name = "m_txtToDate";
			m_txtToDate.Size = new Size(80, 20);
			m_txtToDate.TabIndex = 14;
			m_txtToDate.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_txtToDate.ForeColor = l_clrContent;

			// m_lblDateTo
			m_lblDateTo.Location = new Point(100, 126);
			m_lblDateTo.Name = "m_lblDateTo";
			m_lblDateTo.Size = new Size(98, 16);
			m_lblDateTo.Text = ResourceHandler.GetValue("VehicleReport.DateTo", Globals.GetInstance().Culture);
			m_lblDateTo.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_lblDateTo.ForeColor = l_clrContent;

			// m_txtFromDate
			m_txtFromDate.Location = new Point(176, 92);
			m_txtFromDate.Name = "m_txtFromDate";
			m_txtFromDate.Size = new Size(80, 20);
			m_txtFromDate.TabIndex = 12;
			m_txtFromDate.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_txtFromDate.ForeColor = l_clrContent;

			// m_lblDateFrom
			m_lblDateFrom.Location = new Point(100, 94);
			m_lblDateFrom.Name = "m_lblDateFrom";
			m_lblDateFrom.Size = new Size(98, 16);
			m_lblDateFrom.Text = ResourceHandler.GetValue("VehicleReport.DateFrom", Globals.GetInstance().Culture);
			m_lblDateFrom.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_lblDateFrom.ForeColor = l_clrContent;

			// m_optIndividualDate
			m_optIndividualDate.Location = new Point(16, 64);
			m_optIndividualDate.Name = "m_optIndividualDate";
			m_optIndividualDate.Size = new Size(260, 16);
			m_optIndividualDate.TabIndex = 9;
			m_optIndividualDate.Text = ResourceHandler.GetValue("VehicleReport.PeriodIndividual", Globals.GetInstance().Culture);
			// Click, not CheckedChanged, is used for the option buttons, so code that sets Checked
			// directly does not run these handlers.
			m_optIndividualDate.Click += new EventHandler(m_optIndividualDate_Click);
			m_optIndividualDate.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_optIndividualDate.ForeColor = l_clrContent;

			// m_optEvaluationMonth
			m_optEvaluationMonth.Location = new Point(16, 32);
			m_optEvaluationMonth.Name = "m_optEvaluationMonth";
			m_optEvaluationMonth.Size = new Size(260, 16);
			m_optEvaluationMonth.TabIndex = 6;
			m_optEvaluationMonth.Text = ResourceHandler.GetValue("VehicleReport.PeriodEvaluationMonth", Globals.GetInstance().Culture);
			m_optEvaluationMonth.Click += new EventHandler(m_optEvaluationMonth_Click);
			m_optEvaluationMonth.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_optEvaluationMonth.ForeColor = l_clrContent;

			// m_grpVehicleList
			m_grpVehicleList.Controls.Add(m_lvwVehicleList);
			m_grpVehicleList.Controls.Add(m_optNone);
			m_grpVehicleList.Controls.Add(m_optIndividual);
			m_grpVehicleList.Controls.Add(m_optAll);
			m_grpVehicleList.Location = new Point(303, 8);
			m_grpVehicleList.Name = "m_grpVehicleList";
			m_grpVehicleList.Size = new Size(312, 382);
			m_grpVehicleList.TabStop = false;
			m_grpVehicleList.Text = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);

			// m_lvwVehicleList
			m_lvwVehicleList.CheckBoxes = true;
			listViewItem1.StateImageIndex = 0;
			m_lvwVehicleList.Items.AddRange(new ListViewItem[] { listViewItem1 });
			m_lvwVehicleList.Location = new Point(8, 56);
			m_lvwVehicleList.Name = "m_lvwVehicleList";
			m_lvwVehicleList.Size = new Size(296, 320);
			m_lvwVehicleList.TabIndex = 4;
			// Details view is needed for the column headers that FillListView renames and for
			// sorting by column click.
			m_lvwVehicleList.View = View.Details;
			m_lvwVehicleList.ColumnClick += new ColumnClickEventHandler(m_lvwVehicleList_ColumnClicked);
			// Assigning a sorter makes the ListView sort items as they are added, using the
			// sorter's current column and order.
			m_lvwVehicleList.ListViewItemSorter = m_LogFileListColumnSorter;

			// columnHeader1
			columnHeader1.Width = 21;

			// m_optNone
			m_optNone.Location = new Point(216, 24);
			m_optNone.Name = "m_optNone";
			m_optNone.Size = new Size(92, 20);
			m_optNone.TabIndex = 16;
			m_optNone.Text = ResourceHandler.GetValue("VehicleReport.None", Globals.GetInstance().Culture);
			// "None" unchecks and locks the list; "Individual" only unlocks it; "All" checks and
			// locks it. Reload handlers re-apply "All" after each FillListView, because fresh rows
			// start unchecked.
			m_optNone.Click += new EventHandler(m_optNone_Click);

			// m_optIndividual
			m_optIndividual.Location = new Point(116, 24);
			m_optIndividual.Name = "m_optIndividual";
			m_optIndividual.Size = new Size(100, 20);
			m_optIndividual.TabIndex = 15;
			m_optIndividual.Text = ResourceHandler.GetValue("VehicleReport.Individual", Globals.GetInstance().Culture);
			m_optIndividual.Click += new EventHandler(m_optIndividual_Click);

			// m_optAll
			m_optAll.Location = new Point(16, 24);
			m_optAll.Name = "m_optAll";
			m_optAll.Size = new Size(100, 20);
			m_optAll.TabIndex = 14;
			m_optAll.Text = ResourceHandler.GetValue("VehicleReport.All", Globals.GetInstance().Culture);
			m_optAll.Click += new EventHandler(m_optAll_Click);

			// m_grpReportSelection
			m_grpReportSelection.Controls.Add(m_cboVehicleReportType);
			m_grpReportSelection.Location = new Point(1, 8);
			m_grpReportSelection.Name = "m_grpReportSelection";
			m_grpReportSelection.Size = new Size(296, 64);
			m_grpReportSelection.Text = ResourceHandler.GetValue("VehicleReport.ReportSelection", Globals.GetInstance().Culture);
			m_grpReportSelection.Font = new Font(l_strContentFont, l_fContentSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			m_grpReportSelection.ForeColor = l_clrContent;
			m_grpReportSelection.TabIndex = 0;
			// First reading of the group height, before scaling. It is read again once panel1 has
			// been scaled.
			iGrbrptHt = m_grpReportSelection.Height;

			// m_cboVehicleReportType
			m_cboVehicleReportType.Location = new Point(16, 24);
			m_cboVehicleReportType.Name = "m_cboVehicleReportType";
			m_cboVehicleReportType.Size = new Size(264, 21);
			m_cboVehicleReportType.TabIndex = 6;
			m_cboVehicleReportType.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cboVehicleReportType.SelectedIndexChanged += new EventHandler(m_cboVehicleReportType_SelectedIndexChanged);

			// UIVehicleReports
			AutoScaleBaseSize = new Size(5, 13);
			// ClientSize is the design size. The window is maximized below, and MainWindow_Load
			// places the panels at fixed offsets.
			ClientSize = new Size(804, 585);
			this.Controls.Add(panelContent);
			this.Controls.Add(panelContentNavBar);
			this.Controls.Add(panelCountryIdentifier);
			this.Name = "UIVehicleReports";
			this.Text = ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture);
			WindowState = FormWindowState.Maximized;
			// The Load handler only resets panel positions and colours. Data loading has already
			// run from the constructor through LoadParameters.
			Load += new EventHandler(MainWindow_Load);
			panelCountryIdentifier.ResumeLayout(false);
			panelContentNavBar.ResumeLayout(false);
			panelContent.ResumeLayout(false);
			panel1.ResumeLayout(false);
			m_grpDateFormat.ResumeLayout(false);
			m_grpTimePeriod.ResumeLayout(false);
			m_grpVehicleList.ResumeLayout(false);
			m_grpReportSelection.ResumeLayout(false);
			this.ResumeLayout(false);

		    // Points the global help context at the topic stored under this screen's key in
		    // HelpTopics, so the help shown while this screen is active matches it.
		    Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().HelpContextId =Convert.ToString( Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().HelpTopics["VHL2"]); 
			// Runs before the scaling below, so the list column widths it sets use its own factor
			// (screen width / 800) and are not rescaled by panel1.Scale.
			LoadParameters(); 
            // to support different screen resolutions
            float fHres = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            float fVres = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			// Scales panel1 and its children from an 800x600 design. On a 1024x768 screen both
			// factors are 1.28, so a 296-pixel-wide group box becomes about 379 pixels.
			panel1.Scale(new SizeF (fHres/800, fVres/600));
            // Reportselection groupbox height
			iGrbrptHt = m_grpReportSelection.Height ;
		}
		#endregion 
		#region loadparameters
        /// <summary>
        /// Resets the screen to its defaults. It rebuilds the list columns, makes the date boxes
        /// read-only, checks the evaluation-month option, fills the site and report-type combos,
        /// and finally writes the evaluation month's first and last day into the from/to boxes.
        /// Callers that re-run it, such as the cancel handler, must clear the report-type combo
        /// first, because items are only added here.
        /// </summary>
        public void LoadParameters()
        {
            float fHres = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            // Width factor for the list columns. At 1280 pixels, fScal is 1.6, so column 1 becomes
            // 224 pixels and column 2 becomes 208.
            float fScal = fHres / 800;

            m_optIndividual.Checked = true;
            m_lvwVehicleList.Enabled = true;
            // Clear removes both items and columns. The five columns are added back: column 0
            // holds the checkbox, column 1 the registration, column 2 the date. Columns 3 and 4
            // have width 0, so they hold data the user cannot see.
            m_lvwVehicleList.Clear();
            m_lvwVehicleList.Columns.Add("", 20, HorizontalAlignment.Left);
            m_lvwVehicleList.Columns.Add("", (int)(140 * fScal), HorizontalAlignment.Left);
			m_lvwVehicleList.Columns.Add("", (int)(130 * fScal), HorizontalAlignment.Left); 
            m_lvwVehicleList.Columns.Add("", 0, HorizontalAlignment.Left);
            m_lvwVehicleList.Columns.Add("", 0, HorizontalAlignment.Left);

			// The month text is copied into the static before anything else. FillListView and all
			// period calculations read the static, not the textbox.
			m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
            m_txtFromDate.ReadOnly=true;
            m_txtToDate.ReadOnly=true;

            // Whatever m_bEval holds, the evaluation-month option ends up checked here.
            if (!m_bEval)
                m_optEvaluationMonth.Checked = true;
            else 
			{
				m_optEvaluationMonth.Checked = m_bEval;
			}

            // These restored texts are replaced at the end of this method by the evaluation
            // month's first and last day.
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

            // Fills the site combo and m_SiteDS by reference. The returned site string is kept in
            // the static m_strSite.
            m_strSite = DBGlobals.FillSiteCombo(m_cboSite, ref m_SiteDS);

			DataSet l_objDSVehcile=new DataSet();
			BOReports l_objBOReports=new BOReports();
			bool bDailyVehAct=false;
			bool bVehHisAct=false;
			// bDailyVehAct becomes true when either vehicle-report flag is set. bVehHisAct becomes
			// true when either infringement flag is set. Both go to GetVehicleReportType, together
			// with false as its second argument.
			if(Globals.GetInstance().VehicleReportFlag||Globals.GetInstance().VehicleReportFlagP)
				bDailyVehAct=true;
			if(Globals.GetInstance().InfringementFlag||Globals.GetInstance().InfringementFlagP)
				bVehHisAct=true;

			int l_iRetVal=l_objBOReports.GetVehicleReportType(ref l_objDSVehcile,false,bDailyVehAct,bVehHisAct);
			if(l_iRetVal==(int)ErrorCodes.Success)
			{
			// Each KF_PARAM_NAME row becomes a resource key "VehicleReport." + name, so the combo
			// holds localized display names. The report-type, preview and CSV handlers match
			// against the same localized strings.
			for(int i=0; i <  l_objDSVehcile.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; i++)
			{
				m_cboVehicleReportType.Items.Add(ResourceHandler.GetValue("VehicleReport." + l_objDSVehcile.Tables["KT_APP_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"].ToString(), Globals.GetInstance().Culture)); 
			}
			// Setting Sorted after the items are added sorts them alphabetically by display text,
			// so index 0 below is the first name in alphabetical order, not the first database
			// row.
			m_cboVehicleReportType.Sorted = true;
			// Select the first item in the combo as the default one.
			if (m_cboVehicleReportType.Items.Count > 0)
				m_cboVehicleReportType.SelectedIndex = 0;
			}
			else
			{
				// When the report types cannot be read, the combo stays empty and only the error
				// text mapped from the return code is shown. The period defaults below still run.
				MessageBox.Show(ErrorHandler.GetErrorMessage(l_iRetVal,Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);	
			}

			// Values for Evaluation Month and Individual Date 
                string strEvalMon = m_strEvaluationMonthDate;
                // MonthYearToDate turns the month text into a date in that month. For February of
                // a leap year, DaysInMonth returns 29, so the range runs from day 1 to day 29.
                DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                int month = dt.Month ;
                int year = dt.Year ;

                int days  = DateTime.DaysInMonth(year, month);
                DateTime Start = new DateTime(year,month,1);
                DateTime End=  new DateTime(year,month,days);
                
                // DateToString gives the text format that the period fields and queries use. The
                // same conversion appears in every evaluation-month calculation in this class.
                endDate =CommonFunctions.DateToString(End);
                startDate =CommonFunctions.DateToString(Start);

                m_txtFromDate.Text= startDate;
                m_txtToDate.Text=endDate;
         }
		#endregion
		#region Form1_load
		/// <summary>
		/// Places the three panels at fixed positions and sets their colours when the form loads.
		/// Sizes set in the constructor stay as they are, except the navigation bar height.
		/// </summary>
		private void MainWindow_Load(object sender, System.EventArgs e)
		{
			panelContentNavBar.AutoScroll = false;
			panelContent.AutoScroll = true; 
			//Giving the size and locations for the panels
			panelCountryIdentifier.Left = 144;
			panelContentNavBar.Left = 144;
			panelContent.Left = 144; 
			panelCountryIdentifier.Top = 54;
			panelContentNavBar.Top= 90;
			panelContent.Top = 144; 

			panelContentNavBar.Height = 54; 

			panelCountryIdentifier.BackColor = Color.FromArgb(254,153,0);
			panelContentNavBar.BackColor =  Color.FromArgb(51,102,153);
			panelContent.BackColor = Color.FromArgb(214,211,206);
		}
		#endregion
		#region fillListView
		/// <summary>
		/// Reloads the vehicle rows for the selected site and period, then re-checks the vehicles
		/// named in strSelectedVehicle. The evaluation-month option uses the first and last day of
		/// m_strEvaluationMonthDate; otherwise the two date textboxes are used. The site code and
		/// site name are stored in statics here, so other exports depend on this running first.
		/// </summary>
		public void FillListView()
		{
            try
            {
                // When the static month text is still null, it is only seeded from Globals and no
                // rows are loaded. The re-check step below still runs against whatever rows are
                // present.
                if (m_strEvaluationMonthDate == null)
                {
                    m_strEvaluationMonthDate = Globals.GetInstance().EvaluationMonth;
                }
                else
                {
                    string strSelectedType;
                    strSelectedType = m_cboVehicleReportType.Text;

                    // Old rows are removed first, so a failed query leaves an empty list rather
                    // than the previous site's vehicles.
                    m_lvwVehicleList.Items.Clear();

                    string strRegistrationNo = ResourceHandler.GetValue("VehicleReport.RegistrationNo", Globals.GetInstance().Culture);
                    // Header 1 gets the localized registration label. Header 2 shows the chosen
                    // date-format text, naming the date that column 2 holds.
                    m_lvwVehicleList.Columns[1].Text = strRegistrationNo;
                    m_lvwVehicleList.Columns[2].Text = m_cboDateFormat.Text;

                    BOReports l_objBOReports = new BOReports();
                    string l_strSite = null;
                    l_strSite = DBGlobals.GetSelectedSiteCode(m_cboSite, m_SiteDS);
                    m_strSiteName = m_cboSite.Text;
                    // Both statics are refreshed on every reload: m_iSiteID holds the code for
                    // queries and CSV exports, and m_strSiteName holds the display name.
                    m_iSiteID=l_strSite;
                    SqlDataReader dr = null;
                    // The date-format display text is passed to GetCVehicleList as is, so it must
                    // match what the data layer expects for choosing the date shown in column 2.
                    string selectedActDate = m_cboDateFormat.Text;

                    if (m_optEvaluationMonth.Checked)
                    {
                        //********** Evaluation Month ******************
                        string strEvalMon = m_strEvaluationMonthDate;
                        DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                        int month = dt.Month;
                        int year = dt.Year;
                        int days = DateTime.DaysInMonth(year, month);
                        DateTime End = new DateTime(year, month, days);
                        DateTime Start = new DateTime(year, month, 1);

                        string l_endDate = CommonFunctions.DateToString(End);
                        string l_startDate = CommonFunctions.DateToString(Start);
                        // The month range is passed to the data layer as DateToString text,
                        // together with the site code and the literal "S".
                        int l_iRetVal = l_objBOReports.GetCVehicleList(l_startDate, l_endDate, l_strSite, "S", selectedActDate, out dr);
                        if (l_iRetVal == (int)ErrorCodes.Success)
                        {
                            int l_iNumCols = dr.FieldCount;
                            int l_iListCount = 0;
                            while (dr.Read())
                            {
                                // The array is one longer than the reader's column count, and
                                // reader field k goes to slot k+1. Slot 0 stays null, so the item
                                // text under the checkbox is empty and field 0 becomes subitem 1
                                // (the registration).
                                string[] strColArray = new string[l_iNumCols + 1];
                                for (int k = 0; k < l_iNumCols; k++)
                                {
                                    // DateTime values are formatted with DateToString so that
                                    // column 2 matches the date format used elsewhere.
                                    // DBNull.ToString() yields an empty string, so null fields
                                    // show blank.
                                    if(dr[k].GetType().Equals(typeof(DateTime)))
                                        strColArray[k + 1] =  CommonFunctions.DateToString(Convert.ToDateTime(dr[k]));
                                    else
                                        strColArray[k + 1] = dr[k].ToString();
                                }
                                ListViewItem lstViewItem = new ListViewItem(strColArray, -1);
                                m_lvwVehicleList.Items.Add(lstViewItem);
                                l_iListCount++;
                            }
                        }
                        else
                        {
                            // When the query fails in month mode, the method returns with no
                            // message and an empty list, and the re-check step is skipped.
                            return;
                        }
                        dr.Close();
                    }
                    else
                    {
                        //********** Individual Date **********
                        string strFrom = m_txtFromDate.Text;
                        string strTo = m_txtToDate.Text;
                        // With either date box empty nothing is queried, so the list stays empty
                        // until both dates are set.
                        if (strFrom == "" || strTo == "")
                        {

                        }
                        else
                        {
                            // The textboxes are parsed with Convert.ToDateTime, which uses the
                            // current culture. Text written by ToShortDateString or by the date
                            // dialog is expected to round-trip this way.
                            DateTime dtFrom = Convert.ToDateTime(strFrom);
                            DateTime dtTo = Convert.ToDateTime(strTo);
                            string l_endDate = CommonFunctions.DateToString(dtTo);
                            string l_startDate = CommonFunctions.DateToString(dtFrom);  
                            int l_iRetVal = l_objBOReports.GetCVehicleList(l_startDate, l_endDate, l_strSite, "S", selectedActDate, out dr);
                            if (l_iRetVal == (int)ErrorCodes.Success)
                            {
                                int l_iNumCols = dr.FieldCount;
                                int l_iListCount = 0;
                                while (dr.Read())
                                {
                                    string[] strColArray = new string[l_iNumCols + 1];
                                    for (int k = 0; k < l_iNumCols; k++)
                                    {
                                        if (dr[k].GetType().Equals(typeof(DateTime)))
                                            strColArray[k + 1] = CommonFunctions.DateToString(Convert.ToDateTime(dr[k]));
                                        else
                                            strColArray[k + 1] = dr[k].ToString();
                                    }
                                    ListViewItem lstViewItem = new ListViewItem(strColArray, -1);

                                    m_lvwVehicleList.Items.Add(lstViewItem);
                                    l_iListCount++;
                                }
                            }
                            else
                            {
                                // Unlike month mode, a failed query with individual dates shows a
                                // no-data message.
                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", 
                                    Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error); 
                            }
                            dr.Close();
                        }
                    }
                }

                // Added for Multiselect
                if (!string.IsNullOrEmpty(strSelectedVehicle))
                {
                    // Re-check pass: for each saved name, the first row whose column-1 text
                    // matches after trimming is checked, and the search moves to the next name.
                    // For "AB1,CD2", up to two rows end up checked; a name missing from the new
                    // list is skipped.
                    char[] delimiterChars = { ',' };
                    string[] strtmpSelectedVehicle = null;
                    strtmpSelectedVehicle = strSelectedVehicle.Split(delimiterChars);
                    if (strtmpSelectedVehicle.Length > 0)
                    {
                        for (int i = 0; i < strtmpSelectedVehicle.Length; i++)
                        {
                            for (int k = 0; k < m_lvwVehicleList.Items.Count; k++)
                            {
                                if (m_lvwVehicleList.Items[k].SubItems[1].Text.Trim().Equals(strtmpSelectedVehicle[i].ToString().Trim()))
                                {
                                    m_lvwVehicleList.Items[k].Checked = true;
                                    break;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Any exception during the reload shows the same message. Rows added before the
                // failure stay in the list.
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.Nosite", 
                    Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }     
		}
        #endregion
		#region cmdCancel_Click
		/// <summary>
		/// Resets the screen only when the Daily Vehicle Activity Protocol or the Vehicle Activity
		/// Historical Protocol is selected. For any other type the click only clears HtGlobal.
		/// </summary>
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
            HtGlobal.Clear();

			string strSelType  =m_cboVehicleReportType.Text;
			if(strSelType.Equals(ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol", Globals.GetInstance().Culture)) || strSelType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleActivityHistoricalProtocol", Globals.GetInstance().Culture)))
			{
				strSelType  =m_cboVehicleReportType.Text;
				// LoadParameters adds the report types again, so both combos are emptied first;
				// otherwise every cancel would duplicate their items.
				m_cboVehicleReportType.Items.Clear(); 
				m_cboDateFormat.Items.Clear();
				
				// Forgetting the saved names means the reload triggered through LoadParameters
				// checks no vehicle.
				strSelectedVehicle = string.Empty;

				LoadParameters();

				// LoadParameters selected index 0. Assigning the saved display text selects the
				// previous type again and raises its SelectedIndexChanged, which rebuilds the
				// visible groups and the date formats.
				m_cboVehicleReportType.Text = strSelType;
			}

		}
		#endregion
		#region cboVehicleReportType_SelectedIndexChanged
		/// <summary>
		/// Adjusts the visible groups and the date-format choices to the newly selected report
		/// type. The checked vehicles are saved first so that the reload raised by the date-format
		/// change can check them again.
		/// </summary>
		private void m_cboVehicleReportType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
            HtGlobal.Clear();
            string l_adpType = ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol", Globals.GetInstance().Culture);
            string l_eqlType = ResourceHandler.GetValue("VehicleReport.EquipmentList", Globals.GetInstance().Culture);
            string l_vehType = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
            string l_vspType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProtocol", Globals.GetInstance().Culture);
            string l_vsprType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile", Globals.GetInstance().Culture);
            string l_vrpmType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile", Globals.GetInstance().Culture);
            string l_voeType = ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol", Globals.GetInstance().Culture);
            string l_vdaaType = ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport", Globals.GetInstance().Culture);
            string l_veftType = ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol", Globals.GetInstance().Culture);
			m_strSelectedType = m_cboVehicleReportType.Text;
            // The Equipment List and Vehicle List types hide the vehicle list, date format, period
            // and month controls. Their exports only take the site, plus the stored evaluation
            // month for their date range.
            if (m_strSelectedType.Equals(l_eqlType) || m_strSelectedType.Equals(l_vehType))
            {
                m_grpVehicleList.Hide();
                m_grpDateFormat.Hide();
                m_grpTimePeriod.Hide();
                m_lblEvaluationMonth.Visible=false;
                m_txtEvaluationMonth.Visible=false;
                m_cmdMonthValue.Visible=false;

            }
            else if (m_strSelectedType.Equals(l_vspType) || m_strSelectedType.Equals(l_vrpmType) || m_strSelectedType.Equals(l_vsprType) || m_strSelectedType.Equals(l_veftType) || m_strSelectedType.Equals(l_voeType) || m_strSelectedType.Equals(l_vdaaType))
            {
                m_grpVehicleList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height =iGrbrptHt;
                m_lblEvaluationMonth.Visible=true;
                m_txtEvaluationMonth.Visible=true;
                m_cmdMonthValue.Visible=true;
                m_cboDateFormat.Items.Clear(); 
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)); //DateOfActivity is always true
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);
            }
            else if(m_strSelectedType.Equals(ResourceHandler.GetValue("VehicleReport.VehicleStatusProtocol", Globals.GetInstance().Culture)))
            {
                m_grpVehicleList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height =iGrbrptHt;
                m_lblEvaluationMonth.Visible=true;
                m_txtEvaluationMonth.Visible=true;
                m_cmdMonthValue.Visible=true;
                
                m_cboDateFormat.Items.Clear(); 
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)); //DateOfActivity is always true
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture);
            }
            else
            {
                m_grpVehicleList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
               
                m_grpReportSelection.Height =iGrbrptHt;
                m_lblEvaluationMonth.Visible=true;
                m_txtEvaluationMonth.Visible=true;
                m_cmdMonthValue.Visible=true;
                m_cboDateFormat.Items.Clear();
                 DataSet l_objDataSet=new DataSet();
			    BOReports l_objBOReports=new BOReports();
			    int l_iRetVal = l_objBOReports.GetVehicleDateFormat("0",ref l_objDataSet);
			    if (l_iRetVal == (int)ErrorCodes.Success)
			    {
				    m_cboDateFormat.Items.Clear();
				    
                    Hashtable ht= new Hashtable();
				    for(int i=0; i < l_objDataSet.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
				    {
					    // Maps KF_PARAM_NAME to KF_PARAM_VALUE. Hashtable.Add throws on a repeated
					    // name, and nothing in this handler catches it.
					    ht.Add(l_objDataSet.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"],l_objDataSet.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
				    }

				    // The activity-date entry is always added, using its stored value as the
				    // resource suffix. The reading-date and chart-date entries are added only when
				    // their value is exactly "True". The (string) casts need the values to be
				    // strings.
				    strActivityDate = (string)ht["ActivityDateVR"];

                    m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateVR." + strActivityDate, Globals.GetInstance().Culture));
                    strActivityDate = (string)ht["VehReadDate"];
                    if(strActivityDate == "True")
                    {
                        m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ReadingDateVR."+strActivityDate, Globals.GetInstance().Culture));
                    }
                    strActivityDate = (string)ht["VehChartDate"];
                    if ( strActivityDate == "True")
                    {
                        m_cboDateFormat.Items.Add(ResourceHandler.GetValue("DateOfChartVR."+strActivityDate, Globals.GetInstance().Culture));
                    }

				    //Default
				    m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture); 
			    } 
            }
        }
        #endregion
        #region m_optAll_Click
		/// <summary>
		/// Checks every current row and locks the list so the selection cannot be changed by hand.
		/// The white background keeps the disabled list looking like the enabled one.
		/// </summary>
		private void m_optAll_Click(object sender, System.EventArgs e)
		{
			int iItemcount = m_lvwVehicleList.Items.Count;
			for (int i = 0; i < iItemcount; i++)
			{
				m_lvwVehicleList.Items[i].Checked = true;
			}
            m_lvwVehicleList.BackColor = Color.White;
            m_lvwVehicleList.Enabled = false; 
		}
        #endregion
        #region m_optIndividual_Click
		/// <summary>
		/// Only unlocks the list. Existing checks stay as they were, so switching from All keeps
		/// every row checked until the user unchecks rows.
		/// </summary>
		private void m_optIndividual_Click(object sender, System.EventArgs e)
		{
             m_lvwVehicleList.Enabled=true;
		}

        /// <summary>
        /// Unchecks and locks the list and clears the saved names, so later reloads check nothing.
        /// </summary>
        private void m_optNone_Click(object sender, System.EventArgs e)
        {
			int iItemcount = m_lvwVehicleList.Items.Count;
			for (int i = 0; i < iItemcount; i++)
			{
				m_lvwVehicleList.Items[i].Checked = false;
			}
			m_lvwVehicleList.Enabled = false;
            strSelectedVehicle = string.Empty;			
        }
		#endregion
		#region m_optEvaluationMonth_Click
		/// <summary>
		/// Switches to the evaluation-month period. It saves the checks, reloads the list for the
		/// whole month, re-applies All when selected, and then writes the month's first and last
		/// day into the read-only date boxes.
		/// </summary>
		private void m_optEvaluationMonth_Click(object sender, System.EventArgs e)
		{	
			GetSelectedVehicles();
			m_txtFromDate.ReadOnly=true;
			m_txtToDate.ReadOnly=true;
			// FillListView reads m_strEvaluationMonthDate in this mode, so the date boxes are only
			// updated after the reload.
			FillListView();
            int l_iItemcount;
            int i;
            if (m_optAll.Checked)
            {
                l_iItemcount = m_lvwVehicleList.Items.Count;
                for (i = 0; i < l_iItemcount; i++)
                {
                    m_lvwVehicleList.Items[i].Checked = true;
                }
                m_lvwVehicleList.Enabled = false;
            }
            string strEvalMon = m_strEvaluationMonthDate;
            DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
            int month = dt.Month;
            int year = dt.Year;
            int days = DateTime.DaysInMonth(year, month);
            DateTime Start = new DateTime(year, month, 1);
            DateTime End = new DateTime(year, month, days);

            endDate = CommonFunctions.DateToString(End);
            startDate = CommonFunctions.DateToString(Start);

            m_txtFromDate.Text = startDate;
            m_txtToDate.Text = endDate;
		}
		#endregion
        #region m_optIndividualDate_Click
		/// <summary>
		/// Switches to an individual period that starts as the whole month before the evaluation
		/// month. It writes that range to the date boxes and to m_strDateFrom/m_strDateTo, then
		/// reloads the list.
		/// </summary>
		private void m_optIndividualDate_Click(object sender, System.EventArgs e)
		{
            GetSelectedVehicles();
            if (m_cmdFromDate.Enabled == false)
            {
                m_cmdFromDate.Enabled = true;
                m_cmdToDate.Enabled = true;
            }
            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
            DateTime dt = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);
            // previous month of the evaluation month
            int month;
            int year = dt.Year;
            // When the evaluation month is January, month becomes 0 here and is corrected to
            // December of the previous year, so the range runs from December 1 to December 31.
            month = dt.Month - 1;
            if (month == 0)
            {
                month = 12;
                year--;
            }
            int days = DateTime.DaysInMonth(year, month);
            DateTime Start = new DateTime(year, month, 1);
            DateTime End = new DateTime(year, month, days);
            // ToShortDateString uses the current culture. FillListView parses this text back with
            // Convert.ToDateTime, and preview and exports use it as m_strDateFrom/m_strDateTo.
            m_txtFromDate.Text = Start.ToShortDateString();
            m_txtToDate.Text = End.ToShortDateString();

            m_strDateTo = m_txtToDate.Text;
            m_strDateFrom = m_txtFromDate.Text;	
			m_txtFromDate.Focus(); 

			FillListView();
		}
		#endregion
		#region cmdFromDate_Click
		/// <summary>
		/// Lets the user pick the start date of an individual period. The dialog opens on the date
		/// now in the from box. When a to date exists, the list reloads unless the new start lies
		/// after it, in which case the to date is cleared.
		/// </summary>
		private void m_cmdFromDate_Click(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			// Picking a date always switches the period option to individual dates, so
			// FillListView and the exports use the textboxes.
			m_optEvaluationMonth.Checked = false;
			m_optIndividualDate.Checked = true;

			Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog dt = new Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog();  

			string strInd = m_txtFromDate.Text; 
			DateTime dtInd = CommonFunctions.StringToDate(strInd);
			int month = dtInd.Month;
			int year  = dtInd.Year;
			int day   = dtInd.Day;
			
			// The dialog is preset with "MonthName,Year" plus the day, rebuilt from the current
			// from date; in month mode that is the month's first day.
			string strMonth = CommonFunctions.GetMonthName(month);
			strMonth =  strMonth + ',' +  System.Convert.ToString(year);
			
			dt.SetMonth(strMonth , day);
			
			dt.ShowDialog();
			// An empty result leaves the from box unchanged.
			strInd  = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
            if (strInd != "")
                m_txtFromDate.Text = strInd;
            if (m_txtFromDate.Text == null)   
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleReports.SelectDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Hand);	
			}
			else
			{
				m_strDateFrom = m_txtFromDate.Text;								
				// The list only reloads once both ends are set; picking just a start date leaves
				// the list as it was.
				if (m_txtToDate.Text != "")
				{
					m_strDateTo = m_txtToDate.Text;
					// The list is cleared before the order check, so a rejected range leaves it
					// empty until a valid to date is picked.
					m_lvwVehicleList.Items.Clear();
					DateTime m_t1 = CommonFunctions.StringToDate(m_strDateFrom);
					DateTime m_t2 = CommonFunctions.StringToDate(m_strDateTo);
                    // A start after the end is rejected: the to box is emptied and focused, and
                    // m_strDateTo keeps the rejected value until the next valid pick.
                    if (m_t1 > m_t2)
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.validateDate", Globals.GetInstance().Culture), 
                           ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        
                        m_txtToDate.Text = "";
                        m_txtToDate.Focus(); 
                    }
				    else
					{		    
						FillListView();	 
						if (m_optAll.Checked)
						{  
							int  l_item=m_lvwVehicleList.Items.Count;
							for (int i = 0; i < l_item; i++)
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
		#endregion
        #region cboSite_SelectedIndexChanged
		/// <summary>
		/// Reloads the vehicles for the newly selected site and re-applies All. It does not call
		/// GetSelectedVehicles first, so the names saved by the last capture decide which rows get
		/// checked.
		/// </summary>
		private void m_cboSite_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FillListView();
			if (m_optAll.Checked)
			{
				int iItemcount = m_lvwVehicleList.Items.Count;
				for (int i = 0; i < iItemcount; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}
                m_lvwVehicleList.BackColor = Color.White;

				m_lvwVehicleList.Enabled = false; 
			}
		}
        #endregion
        #region cboDateFormat_SelectedIndexChanged
		/// <summary>
		/// A new date format changes the query and the column-2 content, so the checks are saved,
		/// the list is cleared and reloaded, and All is re-applied.
		/// </summary>
		private void m_cboDateFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			m_lvwVehicleList.Items.Clear();
			FillListView();
			if (m_optAll.Checked)
			{
				int iItemcount = m_lvwVehicleList.Items.Count;
				for (int i = 0; i < iItemcount; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}	

				m_lvwVehicleList.Enabled = false; 
			} 
		}
        #endregion
        #region cmdPreview_Click
		/// <summary>
		/// Copies the current selection into the statics and opens the preview form. The two
		/// branches differ only in where the period comes from: the evaluation month's first and
		/// last day, or m_strDateFrom/m_strDateTo as last set by the date handlers.
		/// </summary>
		private void m_cmdPreview_Click(object sender, System.EventArgs e)
        {
            try
            {
                    GetSelectedVehicles();
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    HtGlobal.Clear();

                    string l_adpType = ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol", Globals.GetInstance().Culture);
                    string l_eqlType = ResourceHandler.GetValue("VehicleReport.EquipmentList", Globals.GetInstance().Culture);
                    string l_vehType = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
                    string l_vapType = ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol", Globals.GetInstance().Culture);
                    string l_vspType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProtocol", Globals.GetInstance().Culture);
                    string l_vsprType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile", Globals.GetInstance().Culture);
                    string l_vrpmType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile", Globals.GetInstance().Culture);
                    string l_vsType = ResourceHandler.GetValue("VehicleReport.VehicleStatusProtocol", Globals.GetInstance().Culture);
                    string l_veftType = ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol", Globals.GetInstance().Culture);
                    string l_vasType = ResourceHandler.GetValue("VehicleReport.VehicleActivitySummary", Globals.GetInstance().Culture);
                    string l_vdaaType = ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport", Globals.GetInstance().Culture);

                    if (m_optEvaluationMonth.Checked)
                    {
                        string strEvalMon = m_strEvaluationMonthDate;
                        DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                        int month = dt.Month;
                        int year = dt.Year;
                        int days = DateTime.DaysInMonth(year, month);
                        DateTime Start = new DateTime(year, month, 1);
                        DateTime End = new DateTime(year, month, days);

                        endDate = CommonFunctions.DateToString(End);
                        startDate = CommonFunctions.DateToString(Start);

                        // Fresh arrays sized to the checked count are built on every preview, so
                        // no data from an earlier preview is left in them.
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehRegCode = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleListDate = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count];

                        // At least one vehicle must be checked, except for Equipment List and
                        // Vehicle List, which work without a vehicle selection.
                        if (m_lvwVehicleList.CheckedItems.Count == 0 && !m_cboVehicleReportType.Text.Equals(l_eqlType) && !m_cboVehicleReportType.Text.Equals(l_vehType))
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        int i = 0;
                        // CheckedIndices lists rows in index order, so slot i in each array
                        // belongs to the same row. Column 1 gives the registration and column 2
                        // the date text.
                        foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
                        {
                            strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
                            strVehRegCode[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
                            strVehicleListDate[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[2].Text;
                            i++;
                        }

                        // The snapshot is what AttachToContentPanel and LoadParameters restore
                        // when this screen is shown again after the preview.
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
                        // The new form's static m_flag is read right after the instance is
                        // created. It decides whether that form is attached to the panels this
                        // screen received from AttachToContentPanel, or a no-data message is shown
                        // instead.
                        UIVehicleCrystalReport l_CToObj = new UIVehicleCrystalReport();
                        if (UIVehicleCrystalReport.m_flag)
                        {
                            l_CToObj.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", 
                                Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                        }
                    }
                    else
                    {
                        // In individual mode the dates are the ones stored by the date handlers,
                        // not re-read from the textboxes.
                        endDate = m_strDateTo;
                        startDate = m_strDateFrom;
                        strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehRegCode = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleListDate = new string[m_lvwVehicleList.CheckedItems.Count];
                        strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count];

                        if (m_lvwVehicleList.CheckedItems.Count == 0 && !m_cboVehicleReportType.Text.Equals(l_eqlType) && !m_cboVehicleReportType.Text.Equals(l_vehType))
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        int i = 0;
                        foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
                        {
                            strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
                            strVehRegCode[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
                            strVehicleListDate[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[2].Text;
                            i++;
                        }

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

                        UIVehicleCrystalReport l_CToObj = new UIVehicleCrystalReport();
                        if(UIVehicleCrystalReport.m_flag)
                        {
                            l_CToObj.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", 
                                Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                        }
                    }

                    // The wait cursor is also reset on each early return and in the catch block,
                    // so no path leaves it on.
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
          }
         catch(Exception ex)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // Any failure is logged with this handler's name and shown to the user as a
                // generic report error.
                Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdPreview_Click", "UIVehicleReports");
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
		#endregion
        #region cmdToDate_Click
		/// <summary>
		/// Lets the user pick the end date of an individual period. A start date is required first.
		/// The dialog opens on the current end date, or on the start date when no end date exists.
		/// A valid range reloads the list and re-applies All.
		/// </summary>
		private void m_cmdToDate_Click(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			m_optEvaluationMonth.Checked = false;
			m_optIndividualDate.Checked = true;

            if (m_txtFromDate.Text != "")
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog dt = new Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog();
                // Preset date for the dialog: the current to date, or the from date when no to
                // date exists yet.
                string strInd = m_txtToDate.Text;
                if (m_txtToDate.Text == "")
                {
                    strInd = m_txtFromDate.Text;
                }
                DateTime dtInd = CommonFunctions.StringToDate(strInd);
                int month = dtInd.Month;
                int year = dtInd.Year;
                int day = dtInd.Day;

                string strMonth = CommonFunctions.GetMonthName(month);
                strMonth = strMonth + ',' + System.Convert.ToString(year);

                dt.SetMonth(strMonth, day);

                dt.ShowDialog();

                try
                {
                      m_strDateFrom = m_txtFromDate.Text;

                      // The from text is parsed with Convert.ToDateTime (current culture) while
                      // the to text goes through CommonFunctions.StringToDate. A from value that
                      // does not parse lands in the catch block below and its exception text is
                      // shown.
                      DateTime dt1 = Convert.ToDateTime(m_strDateFrom);

                    strInd = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
                    if (strInd != "")
                        m_txtToDate.Text = strInd;
                    if (m_txtToDate.Text == "")
                    {
                        m_txtToDate.Text = "";
                    }
                    else
                    {
                        m_strDateTo = m_txtToDate.Text;
                        DateTime dt2 = CommonFunctions.StringToDate(m_strDateTo);

                        // A start after the end clears the to box again. The list keeps its
                        // previous rows because it is not reloaded in this case.
                        if (dt1 > dt2)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.validateDate", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            m_txtToDate.Text = "";
                            m_txtToDate.Focus();
                        }
                        else
                        {
                            FillListView();
                            if (m_optAll.Checked)
                            {
                                int iItemcount = m_lvwVehicleList.Items.Count;
                                for (int i = 0; i < iItemcount; i++)
                                {
                                    m_lvwVehicleList.Items[i].Checked = true;
                                }
                                m_lvwVehicleList.BackColor = Color.White;
                                m_lvwVehicleList.Enabled = false;
                            }
                        }
                    }
                }
                catch (Exception l_ex)
                {
                    System.Windows.Forms.MessageBox.Show(l_ex.ToString(),
                                  ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DateFirst", Globals.GetInstance().Culture),
                                  ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

		}
		#endregion
        #region m_cmdGenerateCSV_Click
		/// <summary>
		/// Writes the export for the selected report type. Each report type has its own independent
		/// if block that compares the combo text with the type's localized name; a block either
		/// writes the file inline or hands off to a helper. Any exception that escapes is shown in
		/// full in a message box.
		/// </summary>
		private void m_cmdGenerateCSV_Click(object sender, System.EventArgs e)
		{ 
			try
			{
				HtGlobal.Clear();
				string l_adpType = ResourceHandler.GetValue("VehicleReport.DailyVehicleActivityProtocol", Globals.GetInstance().Culture);
				string l_eqlType = ResourceHandler.GetValue("VehicleReport.EquipmentList", Globals.GetInstance().Culture);
				string l_vehType = ResourceHandler.GetValue("VehicleReport.VehicleList", Globals.GetInstance().Culture);
				// The field separator comes from the FieldSeperator setting. The value "Tab"
				// becomes a tab character; anything else is used as written after trimming. Each
				// save dialog can still switch to a comma by choosing its second filter.
				string strField = System.Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				string l_vapType = ResourceHandler.GetValue("VehicleReport.VehicleActivityProtocol", Globals.GetInstance().Culture);
				string l_vspType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProtocol", Globals.GetInstance().Culture);
				string l_vsprType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile", Globals.GetInstance().Culture);
				string l_vrpmType = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile", Globals.GetInstance().Culture);
				string l_veftType = ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol", Globals.GetInstance().Culture);
                string l_vdaaType = ResourceHandler.GetValue("VehicleReport.VehicleAndDriverActivityReport", Globals.GetInstance().Culture);
                strField = strField.Trim();
				if (strField == "Tab")
                   {
					    strField = "\t";
				   }

				// The Vehicle Activity Protocol type exports through VehActHistoricalPCSV, using
				// only the checked registration numbers; strVehRegCode is reallocated but not
				// filled here.
				if (m_cboVehicleReportType.Text.Equals(l_vapType))
				{ 
					strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count]; 
					strVehRegCode = new string[m_lvwVehicleList.CheckedItems.Count]; 
					int i = 0;
					foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
					{
						strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
						i++;
					}
					if (strVehicleList.Length > 0)
                        VehActHistoricalPCSV(strField);
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
				}

				if (m_cboVehicleReportType.Text.Equals(l_veftType))
				{
					strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count]; 
					int i = 0;
					foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
					{
						strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
						i++;
					}
					if (strVehicleList.Length > 0)
                        VehEventFaultCSV(strField);
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
				}

				// The vehicle-and-driver export reads the export folder and passes it, with the
				// checked registrations, to VehDriverActCSV.
				if (m_cboVehicleReportType.Text.Equals(l_vdaaType))
				{
                    strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                    strVehicleListDate = new string[m_lvwVehicleList.CheckedItems.Count];
                    strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count];
                    int i = 0;

                    string l_strDirVehicle = null;
                    DataSet l_DS = new DataSet();
                    BOReports l_objBOReports = new BOReports();
                    int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

                    if (iRetVal == (int)ErrorCodes.Success)
                    {
                        // The export folder is taken from the first column of the first
                        // KT_PARAM_SETTINGS row returned by GetDirVehicle.
                        l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
                    }
                    foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
                    {
                        strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
                        strVehicleListDate[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[2].Text;
                        i++;
                    }
                    if (strVehicleList.Length > 0)
                        VehDriverActCSV(strField, l_strDirVehicle);
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
				}
			                                           
				// Vehicle List, Equipment List and Daily Vehicle Activity Protocol share this
				// block, which looks up the export folder once; each type then has its own
				// sub-block below.
				if ((m_cboVehicleReportType.Text.Equals(l_vehType)) || (m_cboVehicleReportType.Text.Equals(l_eqlType)) 
                    || (m_cboVehicleReportType.Text.Equals(l_adpType)))
				{
					string strSelReportType = m_cboVehicleReportType.Text ; 
					string l_strDirVehicle = null;
					DataSet l_DS = new DataSet();
					BOReports l_objBOReports = new BOReports();
					int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

					if (iRetVal == (int)ErrorCodes.Success)
					{
                        l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
					}
                    // When no folder is configured, an "\Export" folder under the root path from
                    // RegistryHandler is used as the dialog's starting folder.
                    if (l_strDirVehicle == "" || l_strDirVehicle == null)
                    {
                        l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
                    }

                    if (strSelReportType.Equals(l_vehType))
                    {
                        SaveFileDialog l_obSave = new SaveFileDialog();
                        l_obSave.InitialDirectory = l_strDirVehicle;
                        // Filter index 1 is .txt and index 2 is .csv. Choosing index 2 replaces
                        // the configured separator with a comma for this file.
                        l_obSave.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                        l_obSave.FilterIndex = 1;
                        l_obSave.RestoreDirectory = true;

                        string l_strSiteCode = null;
                        l_strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSite, m_SiteDS);
                        if (l_obSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            int iFilterIndex = l_obSave.FilterIndex;
                            if(iFilterIndex == 2)
                            {
                                strField = ",";
                            }
                            StreamWriter sw = null;
                            try
                            {
                                // The file is overwritten (append is false) and written as UTF-8.
                                // If it cannot be opened, for example because another program
                                // holds it, a message is shown and the export stops before any
                                // query runs.
                                sw = new StreamWriter(l_obSave.FileName, false, Encoding.UTF8);
                            }
                            catch (Exception err)
                            {
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + err.Message, "m_cmdGenerateCSV_Click", "UIVehicleReports.cs");
                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            BOReports l_obReport = new BOReports();
                            DataSet l_myDataSet = new DataSet();
                            // The vehicle list always covers the evaluation month, whatever period
                            // option is selected, because its period controls are hidden.
                            string strEvalMon = m_strEvaluationMonthDate;
                            DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                            int month = dt.Month;
                            int year = dt.Year;
                            int days = DateTime.DaysInMonth(year, month);
                            DateTime Start = new DateTime(year, month, 1);
                            DateTime End = new DateTime(year, month, days);

                            endDate = CommonFunctions.DateToString(End);
                            startDate = CommonFunctions.DateToString(Start);

                            int iRetVal1 = l_obReport.GetVehicleListCSV( l_strSiteCode, startDate, endDate, out l_myDataSet);
                            if (iRetVal1 == (int)ErrorCodes.Success)
                            {
                                l_objBOReports.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, "S", ref sw);
                                // Despite its name, l_iNumCols is the row count. Rows are counted
                                // in KT_VEHICLE but read from Tables[0], so KT_VEHICLE must be the
                                // dataset's first table.
                                int l_iNumCols = l_myDataSet.Tables["KT_VEHICLE"].Rows.Count;
                                int l_iaCols = l_myDataSet.Tables["KT_VEHICLE"].Columns.Count;
                                // write vehicle list to csv file							
                                for (int k = 0; k < l_iNumCols; k++)
                                {
                                    for (int j = 0; j < l_iaCols; j++)
                                    {
                                        string strFieldText = null;
                                        strFieldText = l_myDataSet.Tables[0].Rows[k][j].ToString();

                                        // Each value is written as its ToString text followed by
                                        // the separator, with no quoting, so every line ends with
                                        // a separator.
                                        sw.Write(strFieldText);
                                        sw.Write(strField);
                                    }
                                    sw.WriteLine();
                                }
                                sw.Close();
                                System.Windows.Forms.Cursor.Current = Cursors.Default;

                                MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture), 
                                          ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal1, Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }

                    if (strSelReportType.Equals(l_eqlType))
                    {
                        SaveFileDialog l_obSave = new SaveFileDialog();
                        l_obSave.InitialDirectory = l_strDirVehicle;
                        l_obSave.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                        l_obSave.FilterIndex = 1;
                        l_obSave.RestoreDirectory = true;

                        string l_strSiteCode = null;
                        l_strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSite, m_SiteDS);

                        if (l_obSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            int iFilterIndex = l_obSave.FilterIndex;
                            if (iFilterIndex == 2)
                            {
                                strField = ",";
                            }
                            StreamWriter sw = null;
                            try
                            {
                                sw = new StreamWriter(l_obSave.FileName, false, Encoding.UTF8);
                            }
                            catch (Exception err)
                            {
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + err.Message, "m_cmdGenerateCSV_Click", "UIVehicleReports.cs");
                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            BOReports l_obReport = new BOReports();
                            DataSet l_myDataSet = new DataSet();
                            string strEvalMon = m_strEvaluationMonthDate;
                            DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                            int l_month = dt.Month;
                            int l_year = dt.Year;
                            int l_days = DateTime.DaysInMonth(l_year, l_month);
                            DateTime Start = new DateTime(l_year, l_month, 1);
                            DateTime End = new DateTime(l_year, l_month,l_days);
                            endDate = CommonFunctions.DateToString(End);
                            startDate = CommonFunctions.DateToString(Start);

                            // One call returns three tables for the Equipment List: KT_VEHICLE for
                            // the main list, KT_VEHICLE_DTCO and KT_VEHICLE_Others for the two
                            // extra sections written after it.
                            int iRetVal1 = l_obReport.GetCEquipmentListCSV( l_strSiteCode, startDate, endDate, "S", ref l_myDataSet);
                            if (iRetVal1 == (int)ErrorCodes.Success)
                            {
                                l_objBOReports.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, "S", ref sw);  
                                int l_iNumCols = l_myDataSet.Tables["KT_VEHICLE"].Rows.Count;
                                int l_iaCols = l_myDataSet.Tables["KT_VEHICLE"].Columns.Count;

                                // write vehicle list to csv file							
                                for (int k = 0; k < l_iNumCols; k++)
                                {
                                    for (int j = 0; j < l_iaCols; j++)
                                    {
                                        string strFieldText = null;
                                        strFieldText = l_myDataSet.Tables[0].Rows[k][j].ToString();

                                        sw.Write(strFieldText);
                                        sw.Write(strField);
                                    }
                                    sw.WriteLine();
                                }

                                // A blank line separates each section. Every section gets its own
                                // header from WriteCSVHeadersVehicle, keyed by a section name
                                // instead of the report type.
                                sw.WriteLine();

                                // equipment values of the digital tachographs
                                string strEquipmentDTCO = "EquipmentForDTCO";
                                l_obReport.WriteCSVHeadersVehicle(strField, "EquipmentForDTCO", "S", ref sw);
                                sw.WriteLine();
                                int DTCOquiNo = l_myDataSet.Tables["KT_VEHICLE_DTCO"].Rows.Count;
                                int DTCOCols = l_myDataSet.Tables["KT_VEHICLE_DTCO"].Columns.Count;
                                string DTCOstr = null;

                                for (int k = 0; k < DTCOquiNo; k++)
                                {
                                    for (int j = 0; j < DTCOCols; j++)
                                    {
                                        DTCOstr = null;
                                        // Columns 0 and 1 are written as two fields in one step;
                                        // both branches put the separator between them. The j++
                                        // and continue then move the loop on to column 2.
                                        if (j == 0) //this is for date field
                                        {
                                            if (strField == ",")
                                            {
                                                DTCOstr = l_myDataSet.Tables["KT_VEHICLE_DTCO"].Rows[k][j].ToString();
                                                j++;
                                                DTCOstr = DTCOstr + ',' + l_myDataSet.Tables["KT_VEHICLE_DTCO"].Rows[k][j].ToString();
                                                sw.Write(DTCOstr);
                                                sw.Write(strField);
                                            }
                                            else
                                            {
                                                DTCOstr = l_myDataSet.Tables["KT_VEHICLE_DTCO"].Rows[k][j].ToString();
                                                j++;
                                                DTCOstr = DTCOstr + strField + l_myDataSet.Tables["KT_VEHICLE_DTCO"].Rows[k][j].ToString();
                                                sw.Write(DTCOstr);
                                                sw.Write(strField);
                                            }
                                            continue;
                                        }

                                        DTCOstr = l_myDataSet.Tables["KT_VEHICLE_DTCO"].Rows[k][j].ToString();
                                        sw.Write(DTCOstr);
                                        sw.Write(strField);
                                    }
                                    sw.WriteLine();
                                }

                                sw.WriteLine();

                                // other details (W-factor, ABB, build year & VIN)
                                string strEquipmentothers = "EquipmentForothers";
                                l_obReport.WriteCSVHeadersVehicle(strField, "EquipmentForothers", "S", ref sw);
                                sw.WriteLine();
                                int othersquiNo = l_myDataSet.Tables["KT_VEHICLE_Others"].Rows.Count;
                                int otherCols = l_myDataSet.Tables["KT_VEHICLE_Others"].Columns.Count;
                                string otherstr = null;

                                for (int k = 0; k < othersquiNo; k++)
                                {
                                    for (int j = 0; j < otherCols; j++)
                                    {
                                        otherstr = null;
                                        // Columns 0 and 1 are written together here as in the
                                        // section above, but without continue. The checks below
                                        // skip column 1 (already written) and columns 2, 3, 6 and
                                        // 7, so with 10 columns a row holds 0, 1, 4, 5, 8 and 9.
                                        if (j == 0) //this is for date field
                                        {
                                            if (strField == ",")
                                            {
                                                otherstr = l_myDataSet.Tables["KT_VEHICLE_Others"].Rows[k][j].ToString();
                                                j++;
                                                otherstr = otherstr + ',' + l_myDataSet.Tables["KT_VEHICLE_Others"].Rows[k][j].ToString();
                                                sw.Write(otherstr);
                                                sw.Write(strField);
                                            }
                                            else
                                            {
                                                otherstr = l_myDataSet.Tables["KT_VEHICLE_Others"].Rows[k][j].ToString();
                                                j++;
                                                otherstr = otherstr + strField + l_myDataSet.Tables["KT_VEHICLE_Others"].Rows[k][j].ToString();
                                                sw.Write(otherstr);
                                                sw.Write(strField);
                                            }
                                        }

                                        if (j == 1)
                                        {
                                            continue;
                                        }

                                        if (j == 2)
                                        {
                                            continue;
                                        }

                                        if (j == 3)
                                        {
                                            continue;
                                        }

                                        if (j == 6)
                                        {
                                            continue;
                                        }

                                        if (j == 7)
                                        {
                                            continue;
                                        }

                                        otherstr = l_myDataSet.Tables["KT_VEHICLE_Others"].Rows[k][j].ToString();
                                        sw.Write(otherstr);
                                        sw.Write(strField);
                                    }
                                    sw.WriteLine();
                                }
                                sw.Close();

                                System.Windows.Forms.Cursor.Current = Cursors.Default;

                                MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                                       ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal1, Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }
                
					// Daily Vehicle Activity Protocol: loads data for the checked vehicles over
					// the chosen period and asks for a file only when rows exist. Columns 22 to 24
					// are localized before writing. The rows are then written with per-column
					// formatting, and the last column is never written.
					if (strSelReportType.Equals(l_adpType))
					{
						strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count]; 
						strVehicleListDate = new string[m_lvwVehicleList.CheckedItems.Count]; 
						strVehicleCode = new string[m_lvwVehicleList.CheckedItems.Count]; 
						int i = 0;
						foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
						{
							strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
							strVehicleListDate[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[2].Text;
							i++;
						}
						// Both arrays come from the same checked rows; index j in the data call
						// refers to the same vehicle in strVehicleList and strVehicleListDate.
						if (strVehicleList.Length > 0)
						{
                                if (m_optEvaluationMonth.Checked)
                                {
                                    string strEvalMon = m_strEvaluationMonthDate;
                                    DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                                    int month = dt.Month;
                                    int year = dt.Year;
                                    int days = DateTime.DaysInMonth(year, month);
                                    DateTime Start = new DateTime(year, month, 1);
                                    DateTime End = new DateTime(year, month, days);

                                    endDate = CommonFunctions.DateToString(End);
                                    startDate = CommonFunctions.DateToString(Start);
                                }
                                else
                                {
                                    startDate = m_strDateFrom;
                                    endDate = m_strDateTo;
                                }

                                DataSet l_myDataSet = new DataSet(); 
                                BOReports l_obReport = new BOReports();
                                string l_strSiteCode = null;
                                l_strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSite, m_SiteDS);
                                // The static date format is updated from the combo before the
                                // query, so the data layer and later screens see the format used
                                // for this export.
                                m_strDateFormat = m_cboDateFormat.Text;

                                int l_iRetValDVAP = 0;
                                // Each call adds the rows of one checked vehicle to l_myDataSet.
                                // The loop stops at the first failure, whose code then decides
                                // the message, so no export leaves out a vehicle that failed.
                                for (int j = 0; j < strVehicleList.Length; j++)
                                {
                                    l_iRetValDVAP = l_obReport.GetDailyVehicleActivityProtocol(l_strSiteCode, j, startDate, endDate, strVehicleList, strVehicleListDate, strVehicleCode, m_strDateFormat, ref l_myDataSet);
                                    if (l_iRetValDVAP != (int)ErrorCodes.Success)
                                    {
                                        break;
                                    }
                                }

                                if (l_iRetValDVAP == (int)ErrorCodes.Success)
                                {
                                    // No rows for any checked vehicle gives a no-data message, and
                                    // no file dialog is shown.
                                    if (l_myDataSet.Tables["V_DVAP1"].Rows.Count == 0)
                                    {
                                        // if no data, displays a message box
                                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }

                                    SaveFileDialog l_obSave = new SaveFileDialog();
                                    l_obSave.InitialDirectory = l_strDirVehicle;
                                    l_obSave.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                                    l_obSave.FilterIndex = 1;
                                    l_obSave.RestoreDirectory = true;

                                    if (l_obSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                        int iFilterIndex = l_obSave.FilterIndex;
                                        if (iFilterIndex == 2)
                                        {
                                            strField = ",";
                                        }
                                        StreamWriter sw = null;
                                        try
                                        {
                                            sw = new StreamWriter(l_obSave.FileName, false, Encoding.UTF8);
                                        }
                                        catch (Exception err)
                                        {
                                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + err.Message, "m_cmdGenerateCSV_Click", "UIVehicleReports.cs");
                                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            return;
                                        }

                                        l_objBOReports.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, "S", ref sw);

                                        int l_iNumCols = l_myDataSet.Tables["V_DVAP1"].Rows.Count;

                                        // Columns 22, 23 and 24 hold codes that are replaced in
                                        // the dataset by localized text, using keys such as
                                        // "Slot." + trimmed code. Any later reader of this dataset
                                        // sees the translated text.
                                        for (int l_strCtr = 0; l_strCtr < l_iNumCols; l_strCtr++)
                                        {
                                            l_myDataSet.Tables["V_DVAP1"].Rows[l_strCtr][22] = ResourceHandler.GetValue("Slot." + l_myDataSet.Tables["V_DVAP1"].Rows[l_strCtr][22].ToString().Trim(), Globals.GetInstance().Culture);
                                            l_myDataSet.Tables["V_DVAP1"].Rows[l_strCtr][23] = ResourceHandler.GetValue("DrivingStatus." + l_myDataSet.Tables["V_DVAP1"].Rows[l_strCtr][23].ToString().Trim(), Globals.GetInstance().Culture);
                                            l_myDataSet.Tables["V_DVAP1"].Rows[l_strCtr][24] = ResourceHandler.GetValue("CardStatus." + l_myDataSet.Tables["V_DVAP1"].Rows[l_strCtr][24].ToString().Trim(), Globals.GetInstance().Culture);
                                        }

                                        // write the activities grouped by start date to csv file
                                        for (int k = 0; k < l_iNumCols; )
                                        {
                                            // Rows are written once each, in table order. The
                                            // outer loop starts a new run each time KF_ACT_ST_DT
                                            // changes, and the inner loop writes rows while the
                                            // value stays the same. DataRow column lookup by name
                                            // ignores case, so both spellings find the same
                                            // column.
                                            string previousRow = System.Convert.ToString(l_myDataSet.Tables["V_DVAP1"].Rows[k]["KF_ACT_ST_DT"]);
                                            while (k < l_iNumCols && previousRow.Trim().Equals(System.Convert.ToString(l_myDataSet.Tables["V_DVAP1"].Rows[k]["kf_act_st_dt"]).Trim()))
                                            {
                                                int l_iaCols = l_myDataSet.Tables["V_DVAP1"].Columns.Count;
                                                // The loop stops one column short, so the table's
                                                // last column is never exported.
                                                for (int j = 0; j < l_iaCols - 1; j++)
                                                {
                                                    // Column 0 is a date formatted with DateToString.
                                                    // Only non-null values are written.
                                                    if (j == 0)
                                                    {
                                                        string strFieldText1 = null;
                                                        object l_objChk = l_myDataSet.Tables["V_DVAP1"].Rows[k][j];

                                                        if (!l_objChk.Equals(DBNull.Value))
                                                        {
                                                            DateTime l_objCheck = System.Convert.ToDateTime(l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString());
                                                            strFieldText1 = CommonFunctions.DateToString(l_objCheck);
                                                            sw.Write(strFieldText1);
                                                            sw.Write(strField);
                                                        }
                                                    }

                                                    else if (j == 3)
                                                    {
                                                        // Columns 3 and 4 are merged into one field: joined
                                                        // with a space when the separator is a comma,
                                                        // otherwise with a comma. For "A" and "B" the result
                                                        // is "A B," with a comma separator and "A,B" plus a
                                                        // tab with tab separation.
                                                        if (strField == ",")
                                                        {
                                                            string strFieldText1 = l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString();
                                                            j++;
                                                            strFieldText1 = strFieldText1 + ' ' + l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString();

                                                            sw.Write(strFieldText1);
                                                            sw.Write(strField);
                                                        }
                                                        else
                                                        {
                                                            string strFieldText1 = l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString();
                                                            j++;
                                                            strFieldText1 = strFieldText1 + ',' + l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString();

                                                            sw.Write(strFieldText1);
                                                            sw.Write(strField);
                                                        }
                                                    }
                                                    // duration as "HH:MM:SS"
                                                    else if (j == 5)
                                                    {
                                                        string strFieldText = null;
                                                        object l_objChk = l_myDataSet.Tables["V_DVAP1"].Rows[k][j];

                                                        if (!l_objChk.Equals(DBNull.Value))
                                                        {
                                                            DateTime l_objCheck = System.Convert.ToDateTime(l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString());
                                                            TimeSpan l_objCheckTimeSpan;
                                                            // Only the time-of-day part of the stored DateTime
                                                            // is kept, and TimeSpan.ToString prints it as
                                                            // hh:mm:ss, for example 01:30:00.
                                                            l_objCheckTimeSpan = l_objCheck.Subtract(l_objCheck.Date);
                                                            strFieldText = l_objCheckTimeSpan.ToString();
                                                            sw.Write(strFieldText);
                                                            sw.Write(strField);
                                                        }
                                                    }
                                                    else if (j == 21)
                                                    {
                                                        string strFieldText = null;
                                                        object l_objChk = l_myDataSet.Tables["V_DVAP1"].Rows[k][j];

                                                        if (!l_objChk.Equals(DBNull.Value))
                                                        {
                                                            DateTime l_objCheck = System.Convert.ToDateTime(l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString());
                                                            // Column 21 is printed with the time format returned
                                                            // by CommonFunctions.GetCurrentTimeFormat.
                                                            strFieldText = l_objCheck.ToString(CommonFunctions.GetCurrentTimeFormat());
                                                            sw.Write(strFieldText);
                                                            sw.Write(strField);
                                                        }
                                                    }
                                                    else if (j == 25)
                                                    {
                                                        string strFieldText = null;
                                                        strFieldText = l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString();
                                                        sw.Write(strFieldText);
                                                        sw.Write(strField);
                                                    }
                                                    else if (j == 26 || j == 27 || j == 28 || j == 29)
                                                    {
                                                        string strFieldText = null;
                                                        object l_objChk = l_myDataSet.Tables["V_DVAP1"].Rows[k][j];

                                                        if (!l_objChk.Equals(DBNull.Value))
                                                        {
                                                            strFieldText = l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString();
                                                            sw.Write(strFieldText);
                                                            sw.Write(strField);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string strFieldText = null;
                                                        strFieldText = l_myDataSet.Tables["V_DVAP1"].Rows[k][j].ToString();
                                                        sw.Write(strFieldText);
                                                        sw.Write(strField);
                                                    }
                                                }
                                                sw.WriteLine();
                                                k++;
                                            }
                                        }
                                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        // The writer is closed after the success message. The
                                        // method then returns so none of the blocks further down
                                        // run for this click.
                                        sw.Close();
                                        return;
                                    }
                                }
                                else
                                {
                                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                                    // When any per-vehicle call fails, the loop above stops and
                                    // only this database message is shown; no file is written.
                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
				}

				// Overspeeding protocol: looks up the export folder and hands the checked
				// registrations to VehicleOverSpeedProtocolCSV.
				if (m_cboVehicleReportType.Text.Equals(ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol", Globals.GetInstance().Culture)))
				{
					string l_strDirVehicle = null;
					DataSet l_DS = new DataSet();
					BOReports l_objBOReports = new BOReports();
					int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

					if (iRetVal == (int)ErrorCodes.Success)
					{
						l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
					}
                    if (l_strDirVehicle == "" || l_strDirVehicle == null)
                    {
                        l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
                    }

					strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count]; 
					int i = 0;
					foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
					{
						strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
						i++;
					}
					if (strVehicleList.Length > 0)
						VehicleOverSpeedProtocolCSV(strField, l_strDirVehicle);
					else
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}

				// Detailed Vehicle Speed Protocol: same folder lookup, then VehSpeedProtocol with
				// the checked registrations in strVehicleList.
				if (m_cboVehicleReportType.Text.Equals(l_vspType))
				{
					string l_strDirVehicle = null;
					DataSet l_DS = new DataSet();
					BOReports l_objBOReports = new BOReports();
					int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

					if (iRetVal == (int)ErrorCodes.Success)
					{
						l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
					}
                    if (l_strDirVehicle == "" || l_strDirVehicle == null)
                    {
                        l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
                    }

					strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
					int i = 0;
					foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
					{
						strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
						i++;
					}
					
					if (strVehicleList.Length > 0)
						VehSpeedProtocol(strField, l_strDirVehicle);
					else
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}

				// The speed-profile export reads its vehicles from strVehRegCode, not
				// strVehicleList, so that array is the one filled here.
				if (m_cboVehicleReportType.Text.Equals(l_vsprType))
				{ 
					string l_strDirVehicle = null;
					DataSet l_DS = new DataSet();
					BOReports l_objBOReports = new BOReports();
					int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

					if (iRetVal == (int)ErrorCodes.Success)
					{
						l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
					}
                    if (l_strDirVehicle == "" || l_strDirVehicle == null)
                    {
                        l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
                    }

					strVehRegCode = new string[m_lvwVehicleList.CheckedItems.Count]; 
					int i = 0;
					foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
					{
						strVehRegCode[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
						i++;
					}
					if (strVehRegCode.Length > 0)
						VehSpeedProfileCSV(strField, l_strDirVehicle);
					else
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}

				// The RPM-profile export also uses strVehRegCode filled from the checked rows.
				if (m_cboVehicleReportType.Text.Equals(l_vrpmType))
				{ 
					string l_strDirVehicle = null;
					DataSet l_DS = new DataSet();
					BOReports l_objBOReports = new BOReports();
					int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

					if (iRetVal == (int)ErrorCodes.Success)
					{
						l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
					}
                    if (l_strDirVehicle == "" || l_strDirVehicle == null)
                    {
                        l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
                    }

					strVehRegCode = new string[m_lvwVehicleList.CheckedItems.Count]; 
					int i = 0;
					foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
					{
						strVehRegCode[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
						i++;
					}

					if (strVehRegCode.Length> 0)
						VehRPMProfileCSV(strField, l_strDirVehicle);
					else
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}

				// Vehicle Status Protocol: folder lookup, then VehStatusProtocolCSV with
				// strVehicleList.
				if (m_cboVehicleReportType.Text.Equals(ResourceHandler.GetValue("VehicleReport.VehicleStatusProtocol", Globals.GetInstance().Culture)))
				{
					string l_strDirVehicle = null;
					DataSet l_DS = new DataSet();
					BOReports l_objBOReports = new BOReports();
					int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

					if (iRetVal == (int)ErrorCodes.Success)
					{
						l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
					}
                    if (l_strDirVehicle == "" || l_strDirVehicle == null)
                    {
                        l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
                    }

                    strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count];
                    int i = 0;
                    foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
                    {
                        strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
                        i++;
                    }
                 
					if (strVehicleList.Length > 0)
						VehStatusProtocolCSV(strField, l_strDirVehicle);
					else
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}

				// Vehicle Activity Summary: folder lookup, then VehActivitySummaryCSV with
				// strVehicleList.
				if (m_cboVehicleReportType.Text.Equals(ResourceHandler.GetValue("VehicleReport.VehicleActivitySummary", Globals.GetInstance().Culture)))
				{
					string l_strDirVehicle = null;
					DataSet l_DS = new DataSet();
					BOReports l_objBOReports = new BOReports();
					int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

					if (iRetVal == (int)ErrorCodes.Success)
					{
						l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
					}
                    if (l_strDirVehicle == "" || l_strDirVehicle == null)
                    {
                        l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
                    }
					strVehicleList = new string[m_lvwVehicleList.CheckedItems.Count]; 
					int i = 0;
					foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
					{
						strVehicleList[i] = m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text;
						i++;
					}
					if (strVehicleList.Length > 0)
						VehActivitySummaryCSV(strField, l_strDirVehicle);
					else
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.selection", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
		}
		catch ( Exception err)
		{
			System.Windows.Forms.MessageBox.Show(err.ToString(), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
				MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		}

		/// <summary>
		/// Works out the period (evaluation month or stored dates) and passes it, with the site
		/// code from FillListView, the folder and the checked vehicles, to UIVehicleReportsModule,
		/// which handles the rest of the export. Exceptions are only logged.
		/// </summary>
		private void VehicleOverSpeedProtocolCSV(string strField, string strName)
		{
			try
			{ 
                if (m_optEvaluationMonth.Checked)
                {
                    string strEvalMon = m_strEvaluationMonthDate;
                  DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                  int month = dt.Month;
                  int year = dt.Year;
                  int days = DateTime.DaysInMonth(year, month);
                  DateTime Start = new DateTime(year, month, 1);
                  DateTime End = new DateTime(year, month, days);

                  endDate = CommonFunctions.DateToString(End);
                  startDate = CommonFunctions.DateToString(Start);
                }
                else
                {
                    startDate = m_strDateFrom;
                    endDate = m_strDateTo;
                }
				new UIVehicleReportsModule().VehicleOverSpeedProtocolCSV(startDate, endDate, "S", m_iSiteID, strName, 
                    strVehicleList);
			}
			catch(Exception l_e)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error:" + l_e.Message, "m_cmdGenerateCSV_Click",
					"UIVehicleReports.cs");
			}
		}
		#endregion 
		#region cmdMonthValue_Click
		/// <summary>
		/// Lets the user pick a new evaluation month with the shared dialog. The month is saved in
		/// the session when the key already holds a value. The handler then switches to month mode,
		/// reloads the list, re-applies All and fills the date boxes with the month's first and
		/// last day.
		/// </summary>
		private void m_cmdMonthValue_Click(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			string strInd = m_txtEvaluationMonth.Text;            
			// The shared dialog is preset to the month now shown, on day 1.
			dt.SetMonth(strInd,1);
			dt.ShowDialog();
			string s = dt.GetYear().ToString();
			// The month name is localized through "EvaluationMonth." plus the dialog's month
			// string. The stored text has the form "Name, Year", and MonthYearToDate later turns
			// it back into a date.
			string snew = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
			m_txtEvaluationMonth.Text = snew.Trim() + ", " + s;

            // store the current evaluation month in the session
            if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
            {
                Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
            }

			m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
			m_optEvaluationMonth.Checked = true;
			m_optIndividualDate.Checked = false;
			// The date boxes are cleared before the reload. FillListView uses the month in this
			// mode, and the boxes are refilled with the month's first and last day at the end.
			m_txtFromDate.Text = "";
			m_txtToDate.Text = "";
			m_cmdFromDate.Enabled = true;
			m_cmdToDate.Enabled = true;
			FillListView();
            int item;
            int i;
			if (m_optAll.Checked)
			{
				item = m_lvwVehicleList.Items.Count;
				for (i = 0; i < item ; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}
				m_lvwVehicleList.BackColor = Color.White;
				m_lvwVehicleList.Enabled = false; 
			}
			string strEvalMon = m_strEvaluationMonthDate;
			DateTime l_dtEval = CommonFunctions.MonthYearToDate(strEvalMon);
			int month = l_dtEval.Month;
			int year = l_dtEval.Year;
			int days   = DateTime.DaysInMonth(year, month);
			DateTime Start = new DateTime(year,month,1);
			DateTime End=  new DateTime(year,month,days);
			endDate = CommonFunctions.DateToString(End);
			startDate = CommonFunctions.DateToString(Start);
			m_txtFromDate.Text= startDate;
			m_txtToDate.Text=endDate; 
		}
		#endregion
		#region tooltip
		/// <summary>
		/// Adds tooltips to the navigation and calendar buttons when the Hint setting is true.
		/// Convert.ToBoolean returns false for a missing (null) setting, so no tooltips appear
		/// then. Failures are logged and reported.
		/// </summary>
		private void ToolTipUsage()
		{
			try
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UITCOFleetSummary.cs");
				bool l_bolHint;
              
				l_bolHint=Convert.ToBoolean(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["Hint"]); 

				if(l_bolHint) 
				{
					ToolTip toolTip1 = new ToolTip();
					// The tooltip appears after 10 ms, stays 5 seconds and takes 500 ms to
					// reappear, and ShowAlways shows it even when the form is not active.
					toolTip1.AutoPopDelay =5000;
					toolTip1.InitialDelay = 10;
					toolTip1.ReshowDelay = 500; 
					toolTip1.ShowAlways = true;
                    
					toolTip1.SetToolTip(this.m_cmdPreview, ResourceHandler.GetValue("VehicleReport.TTCmdPreview", Globals.GetInstance().Culture));
					toolTip1.SetToolTip(this.m_cmdCancel, ResourceHandler.GetValue("VehicleReport.TTCmdCancel", Globals.GetInstance().Culture));
					toolTip1.SetToolTip(this.m_cmdGenerateCSV, ResourceHandler.GetValue("VehicleReport.TTCmdGenerateCSV", Globals.GetInstance().Culture));
					toolTip1.SetToolTip(this.m_cmdFromDate, ResourceHandler.GetValue("VehicleReport.TTCmdCalender", Globals.GetInstance().Culture));
					toolTip1.SetToolTip(this.m_cmdToDate,ResourceHandler.GetValue("VehicleReport.TTCmdCalender", Globals.GetInstance().Culture));
				}
			}
			catch(Exception l_e)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error :" + l_e.Message, "ToolTipUsage", "UITCOFleetSummary.cs");
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TcoFS.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion
		#region m_lvwVehicleList_ColumnClicked
        /// <summary>
        /// Sorts the list by the clicked column. Column 2 is compared as DateTime and every other
        /// column as text. Each click flips the order, whichever column is clicked, so a click on a
        /// new column continues from the previous direction.
        /// </summary>
        private void m_lvwVehicleList_ColumnClicked(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == 2)
            {
                // Column 2 holds DateToString text, so the sorter must be able to read that text
                // as DateTime.
                m_LogFileListColumnSorter.DataType = typeof(DateTime);
            }
            else
            {
            m_LogFileListColumnSorter.DataType = typeof(string);
            }
            if (m_LogFileListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending)
                m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
            else
                m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
            m_LogFileListColumnSorter.ColumnIndex = e.Column;
            m_lvwVehicleList.Sort();
        }
		#endregion  
		#region ControlEvents
		/// <summary>
		/// Any key pressed in the read-only month box opens the month dialog.
		/// </summary>
		private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ChangeDate();
		}
		#endregion
		#region	ChangeDate
		/// <summary>
		/// Opens a new month dialog without preselection, stores the chosen month in the textbox,
		/// the static and, when already set, the session. It then reloads the list and switches to
		/// month mode. The reload happens before the options change, so when individual dates were
		/// active it still uses the date boxes.
		/// </summary>
		private void ChangeDate()
		{
			try
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog dt = new Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog();  
				dt.ShowDialog();
				string s = dt.GetYear().ToString();
				string snew = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
				m_txtEvaluationMonth.Text = snew.Trim() + ", " + s;

                // store the current evaluation month in the session
                if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
                {
                    Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
                }

				// The dialog is disposed straight after its values are read, since a new one is
				// created on every call.
				dt.Dispose();
				m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
				FillListView();
				this.m_optIndividualDate.Checked = false;
				this.m_optEvaluationMonth.Checked = true; 

				string strEvalMon = m_strEvaluationMonthDate;
				DateTime dt1 = CommonFunctions.MonthYearToDate(strEvalMon);
				int month = dt1.Month;
				int year = dt1.Year;
				int days   = DateTime.DaysInMonth(year, month);
				DateTime Start = new DateTime(year,month,1);
				DateTime End=  new DateTime(year,month,days);
				endDate = CommonFunctions.DateToString(End);
				startDate = CommonFunctions.DateToString(Start);
				m_txtFromDate.Text= startDate;
				m_txtToDate.Text=endDate; 
			}
			catch (Exception l_ex)
			{
				System.Windows.Forms.MessageBox.Show(l_ex.ToString(), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion
			#region AttachToPanels
		/// <summary>
		/// Takes over the main window's three panels. After this, the panel1 content, the three
		/// buttons and the month/site strip are children of the shared panels, because each control
		/// can have only one parent. The method then restores the last report type, date format,
		/// period and vehicle option from the statics, reloads the list and adds tooltips.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, 
			ref Panel inPanelContent, 
			ref Panel inPanelContentNavigation, 
			ref Panel inPanelCountryIdentifier)
		{
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			inPanelContent.SuspendLayout();
			// Clearing the shared panels drops whatever screen was shown before. The controls
			// added here keep their handlers because they still belong to this instance.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(panel1);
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
			//Receive callback from the form ReportFilter
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);

			// Assigning Text selects the saved type and raises its SelectedIndexChanged, which
			// rebuilds the date-format items before the saved format is applied below.
			if (m_strTypeOfReport!=null )
				m_cboVehicleReportType.Text = m_strTypeOfReport;
            
            if (m_strDateFormat != null)
                m_cboDateFormat.Text = m_strDateFormat;
			
			// Falls back to the localized activity-date text when no format is selected; nothing
			// changes if that text is not in the combo.
			if (m_cboDateFormat.Text == "")
			{
				m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture); 
			}

			// Only true flags are applied. Setting Checked in code does not raise the Click
			// handlers, so the list's enabled state is only handled for All further down.
			if (m_bEval)
				m_optEvaluationMonth.Checked = m_bEval;
			if (m_bInd)
			{
				m_optIndividualDate.Checked = m_bInd;
				m_cmdFromDate.Enabled =true;
				m_cmdToDate.Enabled =true;
				if(m_From != null)
                    m_txtFromDate.Text = m_From;
				if (m_to != null)
                    m_txtToDate.Text = m_to;
			}
			else
			{
				// When individual dates were not saved, the date boxes show the first and last day
				// of the static evaluation month.
				string strEvalMon = m_strEvaluationMonthDate;
				DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
				int month = dt.Month;
				int year = dt.Year;
				int days = DateTime.DaysInMonth(year, month);
				DateTime End = new DateTime(year, month, days);
				DateTime Start = new DateTime(year, month, 1);
				endDate = CommonFunctions.DateToString(End);
				startDate = CommonFunctions.DateToString(Start);
				m_txtFromDate.Text = startDate;
				m_txtToDate.Text = endDate; 
			}
			if (m_bAll)
				m_optAll.Checked = m_bAll;
			if (m_bNone)
				m_optNone.Checked = m_bNone;
			if (m_bIndCheck)
				m_optIndividual.Checked = m_bIndCheck;
            // The format is applied a second time, after the period and vehicle options.
            if (m_strDateFormat != null)
                m_cboDateFormat.Text = m_strDateFormat;	

			FillListView();
			if (m_optAll.Checked)
			{
				int itemCount = m_lvwVehicleList.Items.Count;
				for (int i = 0; i < itemCount; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}
		 
				m_lvwVehicleList.BackColor = Color.White;
				m_lvwVehicleList.Enabled = false; 
			}
			// Tooltips are added every time the screen is attached.
			ToolTipUsage();
		}

		#endregion
    #region VehEventFaultCSV
    /// <summary>
    /// Builds the event/fault export. It works out the period and the folder, loads the events for
    /// the checked registrations, and after a file is chosen writes columns 0 to 10 of each row,
    /// with column 6 turned from seconds into h:m:s and columns 7 and 8 merged into one field.
    /// </summary>
    private void VehEventFaultCSV(string strField)
    {
		try
		{
			if(m_optEvaluationMonth.Checked)
			{
                string strEvalMon = m_strEvaluationMonthDate;
                DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                int month = dt.Month;
                int year = dt.Year;
                int days = DateTime.DaysInMonth(year, month);
                DateTime Start = new DateTime(year, month, 1);
                DateTime End = new DateTime(year, month, days);

                endDate = CommonFunctions.DateToString(End);
                startDate = CommonFunctions.DateToString(Start);
			}
			else
			{
				startDate = m_strDateFrom;
				endDate = m_strDateTo;
			}
            string l_strDirVehicle = null;
            DataSet l_dsEvent = new DataSet();
            BOReports l_objBOReports = new BOReports();
            DataSet l_DS = new DataSet();
            int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

            if (iRetVal == (int)ErrorCodes.Success)
            {
                l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
            }
            if (l_strDirVehicle == "" || l_strDirVehicle == null)
            {
                l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
            }

            int itVal = 0;
            string strReportName = m_cboVehicleReportType.Text;
            itVal = l_objBOReports.GetCVehicleEventFault(startDate, endDate, strVehicleList, strReportName, ref l_dsEvent);
			// Zero is the success code from GetCVehicleEventFault; any other value shows the
			// database message.
			if(itVal == 0)
			{
				// Rows are counted in Tables[0] but written from KT_Vehicle_Event, so these must
				// be the same table.
				if(l_dsEvent.Tables[0].Rows.Count == 0)
				{
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
                SaveFileDialog l_obSave = new SaveFileDialog();
                l_obSave.InitialDirectory = l_strDirVehicle;
                l_obSave.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                l_obSave.FilterIndex = 1;
                l_obSave.RestoreDirectory = true;

				if (l_obSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					int iFilterIndex = l_obSave.FilterIndex;
					if(iFilterIndex == 2)
					{
						strField = ",";
					}
					StreamWriter sw = null;
					try
					{
						sw = new StreamWriter(l_obSave.FileName, false, Encoding.UTF8);
					}
					catch(Exception err)
					{
						System.Windows.Forms.Cursor.Current = Cursors.Default;
						Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + err.Message, "DailyVehActPCSV", "UICVehicleReports.cs");
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
							MessageBoxIcon.Hand);
						return;
					}
					l_objBOReports.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, "S", ref sw);
					int l_iNumCols = l_dsEvent.Tables["KT_Vehicle_Event"].Rows.Count;
					int l_iaCols = l_dsEvent.Tables["KT_Vehicle_Event"].Columns.Count;
					string strFieldText = null;
					
					for(int k = 0; k < l_iNumCols; k++)
					{
						// Columns after 10 are never written, whatever the loop bound; only the
						// 7/8 pair and 0 to 10 are handled.
						for(int j = 0; j < l_iaCols-1; j++)
						{
							if(j == 6)
							{
								strFieldText = null;
								object dur = l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j];
								// A boxed Int32 zero prints as "00:00:00". Other values are split
								// into hours, minutes and seconds without zero padding: 3725 gives
								// 1 hour, remainder 125, so 2 minutes 5 seconds, written as
								// "1:2:5".
								if(dur.Equals(0))
								{
									strFieldText = "00:00:00";
									
									sw.Write(strFieldText);
									sw.Write(strField);
								}
								else if(!dur.Equals(DBNull.Value))
								{
									int iHr = 0;
									int iM = 0;
									int iMin = 0;
									int iSec = 0;

									iHr = (System.Convert.ToInt32(l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j]))/3600;
									iM =(System.Convert.ToInt32(l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j]))%3600;
									iMin = iM/60;
									iSec = iM%60;
									strFieldText = iHr.ToString()+":"+iMin.ToString()+":"+iSec.ToString();
							
									sw.Write(strFieldText);
									sw.Write(strField);
								}
							}
							else if(j == 7)
							{
								string strFieldText1;
								// Columns 7 and 8 become one field: joined with a space when the
								// separator is a comma, otherwise with a comma. The j++ skips
								// column 8 in the loop.
								if(strField == ",")
								{
									strFieldText1 = l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j].ToString();
									j++;
									strFieldText1 = strFieldText1+' '+l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j].ToString();
							
									strFieldText = null;
									strFieldText = strFieldText1;
									sw.Write(strFieldText);
									sw.Write(strField);
								}
								else
								{
									strFieldText1 = l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j].ToString();
									j++;
									strFieldText1 = strFieldText1+','+l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j].ToString();
							
									strFieldText = null;
									strFieldText = strFieldText1;
									sw.Write(strFieldText);
									sw.Write(strField);
								}
							}
							else if(j <= 10)
							{
								strFieldText = null;
								strFieldText = l_dsEvent.Tables["KT_Vehicle_Event"].Rows[k][j].ToString();
								sw.Write(strFieldText);
								sw.Write(strField);
							}
						}
						sw.WriteLine();
					}
					sw.Close();
				
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				
					MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;

				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		catch(Exception l_e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.Default;
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error:" + l_e.Message, "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
		}
	}
	#endregion 
    #region InitializeComponent
    /// <summary>
    /// Designer-style setup that only sets the base scaling size, a small client size and the form
    /// name.
    /// </summary>
    private void InitializeComponent()
    {
        AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        ClientSize = new System.Drawing.Size(292, 266);
        Name = "UIVehicleReports";
    }
    #endregion
    #region VehActHistoricalPCSV
    /// <summary>
    /// Builds the Vehicle Activity Protocol export. It turns the checked registrations into a
    /// quoted list, loads the rows into a dsVehActHstP dataset, and writes each row with minute
    /// counts shown as hours and minutes, columns 8 and 9 merged, and two derived fields (average
    /// speed and fuel consumption) placed after columns 10 and 11.
    /// </summary>
    private void VehActHistoricalPCSV(string strField)
    {
        try
        {
            string m_strReportType = m_cboVehicleReportType.Text;
            // These locals hide the statics with the same names, so the static m_strDateFormat is
            // not changed by this export.
            string m_strDateFormat = m_cboDateFormat.Text;

            if (m_optEvaluationMonth.Checked)
            {
                string strEvalMon = m_strEvaluationMonthDate;
                DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                int month = dt.Month;
                int year = dt.Year;
                int days = DateTime.DaysInMonth(year, month);
                DateTime Start = new DateTime(year, month, 1);
                DateTime End = new DateTime(year, month, days);

                endDate = CommonFunctions.DateToString(End);
                startDate = CommonFunctions.DateToString(Start);
            }
            else
            {
                startDate = m_strDateFrom;
                endDate = m_strDateTo;
            }
            string l_strDirVehicle = null;
            BOReports l_objBOReports = new BOReports();
            DataSet l_DS = new DataSet();
            int iRetVal = l_objBOReports.GetDirVehicle(out l_DS);

            if (iRetVal == (int)ErrorCodes.Success)
            {
                l_strDirVehicle = System.Convert.ToString(l_DS.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
            }
            if (l_strDirVehicle == "" || l_strDirVehicle == null)
            {
                l_strDirVehicle = Common.RegistryHandler.GetKiscanRoot() + @"\Export";
            }

            DataSet dsVehAHistP = new dsVehActHstP();
            string strReportName = m_cboVehicleReportType.Text;
            string str = null;
            // Each name becomes an N'...' literal with single quotes doubled, joined by commas.
            // For O'B and X1 the text is N'O''B',N'X1'.
            for (int b = 0; b < strVehicleList.Length; b++)
            {
                str += "N'" + strVehicleList[b].Replace("'", "''") + "'";
                if (b != strVehicleList.Length - 1)
                {
                    str += ",";
                }
            }
            int itVal = l_objBOReports.GetCVehicleActHistoricalP(startDate, endDate, str,
                strReportName, m_strDateFormat, ref dsVehAHistP);
            if (itVal == 0)
            {
                // Both an empty result and a failed query stop the export before any file dialog
                // is shown; the failure is also logged.
                if (dsVehAHistP.Tables["KT_CHART_HISTORY"].Rows.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }
                else
                {
                    SaveFileDialog l_obSave = new SaveFileDialog();
                    l_obSave.InitialDirectory = l_strDirVehicle;
                    l_obSave.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                    l_obSave.FilterIndex = 1;
                    l_obSave.RestoreDirectory = true;

                    if (l_obSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        // generate csv file with the user selected delimiter
                        int iFilterIndex = l_obSave.FilterIndex;
                        if (iFilterIndex == 2)
                        {
                            strField = ",";
                        }

                        StreamWriter sw = null;
                        try
                        {
                            sw = new StreamWriter(l_obSave.FileName, false, Encoding.UTF8);
                        }
                        catch (Exception err)
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + err.Message, "VehActHistoricalPCSV", "UICVehicleReports.cs");
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        l_objBOReports.WriteCSVHeadersVehicle(strField, m_cboVehicleReportType.Text, "S", ref sw);

                        int l_iNumCols = dsVehAHistP.Tables["KT_CHART_HISTORY"].Rows.Count;
                        int l_iaCols = dsVehAHistP.Tables["KT_CHART_HISTORY"].Columns.Count;
                        string strFieldText = null;

                        for (int k = 0; k < l_iNumCols; k++)
                        {
                            // The last three columns are not written by position. Two of them are
                            // used by name for the derived fields.
                            for (int j = 0; j < (l_iaCols - 3); j++)
                            {
                                if ((j == 3) || (j == 4) || (j == 5) || (j == 6) || (j == 7))
                                {
                                    strFieldText = null;
                                    int hour = 0;
                                    int minute = 0;
                                    if (!(dsVehAHistP.Tables[0].Rows[k][j] == DBNull.Value))
                                    {
                                        // Columns 3 to 7 hold minute counts. 135 gives 2 hours and
                                        // 15 minutes, so "2:15" is passed to FormatTimeString. A
                                        // null value passes an empty string.
                                        hour = System.Convert.ToInt32(dsVehAHistP.Tables[0].Rows[k][j]) / 60;
                                        minute = System.Convert.ToInt32(dsVehAHistP.Tables[0].Rows[k][j]) % 60;
                                        strFieldText = hour.ToString() + ":" + minute.ToString();
                                    }
                                    else
                                        strFieldText = "";
                                    strFieldText = CommonFunctions.FormatTimeString(strFieldText);
                                    sw.Write(strFieldText);
                                    sw.Write(strField);
                                }
                                else if (j == 8)
                                {
                                    // Columns 8 and 9 are merged as in the other exports; the j++
                                    // makes the loop continue with column 10.
                                    if (strField == ",")
                                    {
                                        strFieldText = dsVehAHistP.Tables[0].Rows[k][j].ToString();
                                        j++;
                                        strFieldText = strFieldText + ' ' + dsVehAHistP.Tables[0].Rows[k][j].ToString();
                                        sw.Write(strFieldText);
                                        sw.Write(strField);
                                    }
                                    else
                                    {
                                        strFieldText = dsVehAHistP.Tables[0].Rows[k][j].ToString();
                                        j++;
                                        strFieldText = strFieldText + ',' + dsVehAHistP.Tables[0].Rows[k][j].ToString();
                                        sw.Write(strFieldText);
                                        sw.Write(strField);
                                    }
                                }
                                else
                                {
                                    strFieldText = null;
                                    strFieldText = dsVehAHistP.Tables[0].Rows[k][j].ToString();
                                    if (!(dsVehAHistP.Tables[0].Rows[k][j] == DBNull.Value))
                                    {
                                        sw.Write(strFieldText);
                                        sw.Write(strField);
                                    }
                                    else
                                    {
                                        sw.Write("");
                                        sw.Write(strField);
                                    }

                                    if (j == 10) //Average speed
                                    {
                                        if (!(dsVehAHistP.Tables[0].Rows[k]["TotDrv"] == DBNull.Value))
                                        {
                                            float AvgSpeed = 0;
                                            if (!(dsVehAHistP.Tables[0].Rows[k]["DrvDst"] == DBNull.Value))
                                            {
                                                int DriveDist = System.Convert.ToInt32(dsVehAHistP.Tables[0].Rows[k]["DrvDst"]);
                                                int TotHrDrive = System.Convert.ToInt32(dsVehAHistP.Tables[0].Rows[k]["TotDrv"]);
                                                if (TotHrDrive != 0)
                                                {
                                                    // Integer arithmetic is done before the float
                                                    // assignment: DrvDst 250 and TotDrv 130 give
                                                    // 250*60/130 = 115, with the fraction dropped. With
                                                    // TotDrv 0 the value stays 0.
                                                    AvgSpeed = DriveDist * 60 / TotHrDrive;
                                                }
                                            }
                                            if (dsVehAHistP.Tables[0].Rows[k]["DrvDst"] == DBNull.Value)
                                            {
                                                sw.Write("");
                                            }
                                            else
                                            {
                                                sw.Write(AvgSpeed);
                                            }
                                        }
                                        else
                                        {
                                            sw.Write("");
                                        }

                                        sw.Write(strField);
                                    }
                                    if (j == 11) //Fuel Cons
                                    {
                                        float FuelCons = 0;
                                        if (!(dsVehAHistP.Tables[0].Rows[k]["DrvDst"] == DBNull.Value))
                                        {
                                            int DriveDist = System.Convert.ToInt32(dsVehAHistP.Tables[0].Rows[k]["DrvDst"]);
                                            if (!(dsVehAHistP.Tables[0].Rows[k]["DrvFuel"] == DBNull.Value))
                                            {
                                                int DriveFuel = System.Convert.ToInt32(dsVehAHistP.Tables[0].Rows[k]["DrvFuel"]);

                                                if (DriveDist.Equals(0))
                                                {
                                                    FuelCons = 0;
                                                }
                                                else
                                                {
                                                    // Integer arithmetic again: DrvFuel 73 and DrvDst
                                                    // 250 give 7300/250 = 29. A zero distance writes 0,
                                                    // and a null fuel value also leaves 0.
                                                    FuelCons = DriveFuel * 100 / DriveDist;
                                                }
                                            }
                                            sw.Write(FuelCons);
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

                        System.Windows.Forms.Cursor.Current = Cursors.Default;

                        MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query for Vehicle Group List Report Failed",
                    "m_cmdGenerateCSV_click", "UICVehicleReports.cs");

                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        catch (Exception l_e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error:" + l_e.Message, "m_cmdGenerateCSV_Click",
                "UICVehicleReports.cs");
        }
    }
    #endregion
    #region VehSpeedProtocol
    /// <summary>
    /// Sets the period and hands the speed-protocol export to UIVehicleReportsModule with the
    /// checked registrations, site code, folder, separator and month. If neither period option is
    /// checked, startDate and endDate keep their previous values.
    /// </summary>
    private void VehSpeedProtocol(string strField, string strName)
    {
        if (m_optEvaluationMonth.Checked)
        {
            string strEvalMon = m_strEvaluationMonthDate;
            DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
            int month = dt.Month;
            int year = dt.Year;
            int days = DateTime.DaysInMonth(year, month);
            DateTime Start = new DateTime(year, month, 1);
            DateTime End = new DateTime(year, month, days);

            endDate = CommonFunctions.DateToString(End);
            startDate = CommonFunctions.DateToString(Start);
        }
        else if (m_optIndividualDate.Checked)
        {
            startDate = m_txtFromDate.Text;
            endDate = m_txtToDate.Text;
        }
        string l_strDateFormat = m_cboDateFormat.Text;

        // The static report type is overwritten with the daily speed protocol name, so the next
        // AttachToContentPanel tries to reselect that name.
        m_strTypeOfReport = ResourceHandler.GetValue("VehicleReport.VehicleDailySpeedProtocol", Globals.GetInstance().Culture);

        if (strVehicleList.Length > 0)
        {
            new UIVehicleReportsModule().DailyVehicleSpeedProtocolCSV(startDate, endDate, strVehicleList,
                "S", m_iSiteID.ToString(), strName, strField, m_strEvaluationMonthDate, m_strTypeOfReport, 
                m_optIndividual.Checked);
        }
        else
        {
            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture),
                "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
    #endregion
    #region VehSpeedProfileCSV
    /// <summary>
    /// Same flow for the speed profile, using strVehRegCode and the literal "S" in two argument
    /// positions. The static report type becomes the speed-profile name.
    /// </summary>
    private void VehSpeedProfileCSV(string strField, string strName)
    {
        if (m_optEvaluationMonth.Checked)
        {
            string strEvalMon = m_strEvaluationMonthDate;
            DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
            int month = dt.Month;
            int year = dt.Year;
            int days = DateTime.DaysInMonth(year, month);
            DateTime Start = new DateTime(year, month, 1);
            DateTime End = new DateTime(year, month, days);

            endDate = CommonFunctions.DateToString(End);
            startDate = CommonFunctions.DateToString(Start);
        }
        else if (m_optIndividualDate.Checked)
        {
            startDate = m_txtFromDate.Text;
            endDate = m_txtToDate.Text;
        }
        string l_strDateFormat = m_cboDateFormat.Text;
        m_strTypeOfReport = ResourceHandler.GetValue("VehicleReport.DetailedVehicleSpeedProfile", Globals.GetInstance().Culture);

        if (strVehRegCode.Length > 0)
        {
            new UIVehicleReportsModule().DailyVehicleSpeedProfileCSV(startDate, endDate, "S", strVehRegCode, 
                "S", m_iSiteID.ToString(), strName, strField, m_strEvaluationMonthDate, m_strTypeOfReport, 
                m_optIndividual.Checked);
        }
        else
        {
            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture),
                "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
    #endregion
    #region VehRPMProfileCSV
    /// <summary>
    /// Same flow for the RPM profile, with the static report type set to the RPM-profile name.
    /// </summary>
    private void VehRPMProfileCSV(string strField, string strName)
    {
        if (m_optEvaluationMonth.Checked)
        {
            string strEvalMon = m_strEvaluationMonthDate;
            DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
            int month = dt.Month;
            int year = dt.Year;
            int days = DateTime.DaysInMonth(year, month);
            DateTime Start = new DateTime(year, month, 1);
            DateTime End = new DateTime(year, month, days);

            endDate = CommonFunctions.DateToString(End);
            startDate = CommonFunctions.DateToString(Start);
        }
        else if (m_optIndividualDate.Checked)
        {
            startDate = m_txtFromDate.Text;
            endDate = m_txtToDate.Text;
        }
        string l_strDateFormat = m_cboDateFormat.Text;
        m_strTypeOfReport = ResourceHandler.GetValue("VehicleReport.DetailedVehicleRPMProfile", Globals.GetInstance().Culture);
        if (strVehRegCode.Length > 0)
        {
            new UIVehicleReportsModule().DailyVehicleRPMProfileCSV(startDate, endDate, "S", strVehRegCode, 
                "S", m_iSiteID.ToString(), strName, strField, m_strEvaluationMonthDate, m_strTypeOfReport, 
                m_optIndividual.Checked);
        }
        else
        {
            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture),
                "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
    #endregion
    #region VehStatusProtocolCSV
    /// <summary>
    /// Uses the evaluation month or the stored individual dates, then passes the date format,
    /// separator, folder, report name and checked vehicles to UIVehicleReportsModule for the status
    /// protocol. Exceptions are only logged.
    /// </summary>
    private void VehStatusProtocolCSV(string strField, string strName)
    {
        UIVehicleReportsModule l_objVehicleManagementReports;
        try
        {
            if (m_optEvaluationMonth.Checked)
            {
                string strEvalMon = m_strEvaluationMonthDate;
                DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                int month = dt.Month;
                int year = dt.Year;
                int days = DateTime.DaysInMonth(year, month);
                DateTime Start = new DateTime(year, month, 1);
                DateTime End = new DateTime(year, month, days);

                endDate = CommonFunctions.DateToString(End);
                startDate = CommonFunctions.DateToString(Start);
            }
            else
            {
                startDate = m_strDateFrom;
                endDate = m_strDateTo;
            }

            l_objVehicleManagementReports = new UIVehicleReportsModule();
            l_objVehicleManagementReports.VehicleStatusProtocolCSV(startDate, endDate, m_cboDateFormat.Text,
                strField, strName, m_cboVehicleReportType.Text, "S", strVehicleList);
        }
        catch (Exception l_e)
        {
            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error:" + l_e.Message,
                "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
        }
    }
    #endregion
    #region VehActivitySummaryCSV
    /// <summary>
    /// Same flow for the activity summary, through VehicleActSummaryCSV.
    /// </summary>
    private void VehActivitySummaryCSV(string strField, string strName)
    {
        UIVehicleReportsModule l_objVehicleManagementReports;

        try
        {
            if (m_optEvaluationMonth.Checked)
            {
                string strEvalMon = m_strEvaluationMonthDate;
                DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                int month = dt.Month;
                int year = dt.Year;
                int days = DateTime.DaysInMonth(year, month);
                DateTime Start = new DateTime(year, month, 1);
                DateTime End = new DateTime(year, month, days);

                endDate = CommonFunctions.DateToString(End);
                startDate = CommonFunctions.DateToString(Start);
            }
            else
            {
                startDate = m_strDateFrom;
                endDate = m_strDateTo;
            }

            l_objVehicleManagementReports = new UIVehicleReportsModule();
            l_objVehicleManagementReports.VehicleActSummaryCSV(startDate, endDate, m_cboDateFormat.Text, 
                strField, strName, m_cboVehicleReportType.Text, "S", strVehicleList);
        }
        catch (Exception l_e)
        {
            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error:" + l_e.Message, "m_cmdGenerateCSV_Click",
                "UICVehicleReports.cs");
        }
    }
    #endregion
    #region VehDriverActCSV
    /// <summary>
    /// Same flow for the vehicle-and-driver activity export, which takes no date format; on failure
    /// the cursor is reset and the error logged.
    /// </summary>
    private void VehDriverActCSV(string strField, string strName)
    {
        UIVehicleReportsModule l_objVehicleManagementReports;

        try
        {
            if (m_optEvaluationMonth.Checked)
            {
                string strEvalMon = m_strEvaluationMonthDate;
                DateTime dt = CommonFunctions.MonthYearToDate(strEvalMon);
                int month = dt.Month;
                int year = dt.Year;
                int days = DateTime.DaysInMonth(year, month);
                DateTime Start = new DateTime(year, month, 1);
                DateTime End = new DateTime(year, month, days);

                endDate = CommonFunctions.DateToString(End);
                startDate = CommonFunctions.DateToString(Start);
            }
            else
            {
                startDate = m_strDateFrom;
                endDate = m_strDateTo;
            }

            l_objVehicleManagementReports = new UIVehicleReportsModule();
            l_objVehicleManagementReports.VehicleDriverActivityCSV(startDate, endDate, strField, strName,
                m_cboVehicleReportType.Text, "S", strVehicleList);
        }
        catch (Exception l_e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error:" + l_e.Message,
                "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
        }
    }
    #endregion
    #region GetSelectedVehicles
    // Gets the selected vehicle names from the vehicle list
    public void GetSelectedVehicles()
    {
        // The saved names are only replaced when something is checked. An empty selection keeps
        // the previous names, so a reload that produced unchecked rows can still check them again.
        // Rows "AB1 " and "CD2" give "AB1,CD2".
        if (m_lvwVehicleList.CheckedIndices.Count > 0)
        {
            strSelectedVehicle = string.Empty;
            foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
            {
                strSelectedVehicle = strSelectedVehicle +
                    m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text.Trim()
                    + ",";
            }
            // Removes the trailing comma added after the last name.
            if (strSelectedVehicle.Length > 0)
                strSelectedVehicle = strSelectedVehicle.Substring(0, strSelectedVehicle.Length - 1);
        }
    }
    #endregion
    #region ReceiveCallback
    /// <summary>
    /// Called through the main window's callback registered in AttachToContentPanel. It saves the
    /// checked names like GetSelectedVehicles, but clears them when nothing is checked, and always
    /// returns null.
    /// </summary>
    public object ReceiveCallback(object objRetVal)
    {
        if (m_lvwVehicleList.CheckedIndices.Count > 0)
        {
            strSelectedVehicle = string.Empty;
            foreach (int iItemRequired in m_lvwVehicleList.CheckedIndices)
            {
                strSelectedVehicle = strSelectedVehicle +
                    m_lvwVehicleList.Items[iItemRequired].SubItems[1].Text.Trim() + ",";
            }
            if (strSelectedVehicle.Length > 0)
                strSelectedVehicle = strSelectedVehicle.Substring(0, strSelectedVehicle.Length - 1);
        }
        else
            strSelectedVehicle = string.Empty;

        return null;
    }
    #endregion
	}
}
