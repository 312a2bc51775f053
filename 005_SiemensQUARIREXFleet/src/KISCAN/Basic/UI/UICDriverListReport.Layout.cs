/*
 * Builds the whole driver-list report form in its constructor. The form has a header strip with
 * the evaluation month and a site selector, a navigation bar with preview, CSV and cancel buttons
 * and a progress bar, and a scrolling content area with four group boxes. Each control reads its
 * font name, size and colour from the Globals dictionaries under the key "CountryIdentifier",
 * "ContentNavBar" or "Content", and each caption from ResourceHandler for the current culture.
 * Layout is suspended while controls are configured and resumed afterwards. Only then does
 * LoadParameters run, after which the content panel is scaled to the primary screen against an 800
 * by 600 design size.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UICDriverListReport : System.Windows.Forms.Form
	{
		public string strDrvLst=null;		
		Hashtable HtGlobal = new Hashtable();
		/// <summary>
		/// The list view gets this instance as its ListViewItemSorter. Assigning a new object to
		/// this field later does not change the sorter the list view already holds.
		/// </summary>
		private ColumnSorter m_LogFileListColumnSorter = new ColumnSorter();
		DateDialog cmdDateDialog = new DateDialog();
		DateDialog dt = new DateDialog();
		/// <summary>
		/// The constructor replaces this instance with a new ProgressBar before setting anything on
		/// it, so the bar placed on the navigation bar is the constructor's one.
		/// </summary>
		ProgressBar m_pBar = new ProgressBar();
		private ArrayList alSiteCombo = new ArrayList();
		BOReports boReports = new BOReports();
		public int iReportClick = 0;
		bool bRunAgain = true;
		private string strName = null;
		public int height = 0;
		private MainWindow m_AppWindow = null;
		private Panel m_PanelContent = null;
		private Panel m_PanelContentNavigation = null;
		private Panel m_PanelCountryIdentifier = null;
		/// <summary>
		/// These hold the primary screen size in pixels and are read again at the end of the
		/// constructor. They are floats so that dividing by 800 and 600 gives a fractional scale
		/// factor rather than integer division.
		/// </summary>
		float fWidth = Screen.PrimaryScreen.Bounds.Width;
		float fHeight = Screen.PrimaryScreen.Bounds.Height;
		public UICDriverListReport()
		{			
			// Fonts, colours, icon paths, culture and the help topic below all come from this
			// object. A missing FontSize key gives size 0, which the Font constructor rejects with
			// an ArgumentException. A missing FontColour key makes the (Color) unboxing throw.
			Globals globals = Globals.GetInstance();
			// This is a placeholder row with empty text. It is added to the checkbox list view
			// further down with StateImageIndex 0.
			ListViewItem listViewItem1 = new ListViewItem("");
			// Every control is created before any is configured, because the containers below add
			// children in their Controls calls and those children must already exist.
			panelCountryIdentifier = new Panel();
			m_cmdMonthValue = new Button();
			m_txtEvaluationMonth = new TextBox();
			m_lblEvaluationMonth = new Label();
			m_lblSite = new Label();
			m_cboSite = new ComboBox();
			panelContentNavBar = new Panel();
			m_cmdGenerateCSV = new Button();
			m_cmdCancel = new Button();
			m_cmdPrint = new Button();
			panelContent = new Panel();
			panelContentSubPanel = new Panel();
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
			m_grpDriverList = new GroupBox();
			m_lvwDriverList = new ListView();
			columnHeader1 = new ColumnHeader();
			m_optNone = new RadioButton();
			m_optIndividual = new RadioButton();
			m_optAll = new RadioButton();
			m_grpReportSelection = new GroupBox();
			m_cmdCalenderEnd = new Button();
			m_cmdCalenderStart = new Button();
			m_txtEndDate = new TextBox();
			m_lblEndDate = new Label();
			m_txtStartDate = new TextBox();
			m_lblStartDate = new Label();
			m_cboDriverReportType = new ComboBox();
			m_pBar = new ProgressBar();
			// Layout is suspended on each container before children are added and sized, so the
			// many Location and Size assignments do not each trigger a layout pass. Each call is
			// matched by a ResumeLayout(false) near the end.
			panelCountryIdentifier.SuspendLayout();
			panelContentNavBar.SuspendLayout();
			panelContent.SuspendLayout();
			panelContentSubPanel.SuspendLayout();
			m_grpDateFormat.SuspendLayout();
			m_grpTimePeriod.SuspendLayout();
			m_grpDriverList.SuspendLayout();
			m_grpReportSelection.SuspendLayout();
			this.SuspendLayout();

			// country identifier panel
			panelCountryIdentifier.BackColor = Color.FromArgb(254, 153, 0);
			// The three top-level panels are stacked by fixed pixel positions. This header starts
			// at y 53 and is 36 high, ending at 89. The navigation bar starts at 90 and is 54
			// high, ending at 144. The content panel starts at 146, so changing one height means
			// moving the panels below by hand.
			panelCountryIdentifier.Controls.Add(m_cmdMonthValue);
			panelCountryIdentifier.Controls.Add(m_txtEvaluationMonth);
			panelCountryIdentifier.Controls.Add(m_lblEvaluationMonth);
			panelCountryIdentifier.Controls.Add(m_lblSite);
			panelCountryIdentifier.Controls.Add(m_cboSite);
			panelCountryIdentifier.Location = new Point(147, 53);
			panelCountryIdentifier.Name = "panelCountryIdentifier";
			panelCountryIdentifier.Size = new Size(656, 36);

			m_cmdMonthValue.BackColor = SystemColors.Control;
			// Bitmap(string) loads the path formed by plain concatenation, so IconLocation has to
			// end with a path separator. A missing file throws and aborts construction of the
			// form.
			m_cmdMonthValue.Image = new Bitmap(globals.IconLocation + "Change Month.JPG");
			m_cmdMonthValue.Location = new Point(222, 10);
			m_cmdMonthValue.Name = "cmdMonthValue";
			m_cmdMonthValue.Size = new Size(24, 23);
			m_cmdMonthValue.TabIndex = 1;
			m_cmdMonthValue.Click += new EventHandler(m_cmdMonthValue_Click);
			m_cmdMonthValue.Font = new Font(Convert.ToString(globals.FontName["CountryIdentifier"]), (float)Convert.ToDouble(globals.FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdMonthValue.ForeColor = (Color)globals.FontColour["CountryIdentifier"];

			// The box is read-only, so the month cannot be typed. The displayed value changes only
			// through the adjacent button's click handler or the KeyDown handler wired below.
			m_txtEvaluationMonth.Location = new Point(113, 10);
			m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			m_txtEvaluationMonth.Size = new Size(106, 20);
			m_txtEvaluationMonth.TabIndex = 0;
			// One of the two branches that follow always overwrites this value from
			// globals.EvaluationMonth.
			m_txtEvaluationMonth.Text = globals.EvaluationMonth;
			m_txtEvaluationMonth.ReadOnly = true;
			m_txtEvaluationMonth.BackColor = SystemColors.Window;
			// A session value is used only when it is non-null and not blank after trimming.
			// Otherwise the text becomes the GetMonthName result for the current month, a comma
			// with no space, and the current year.
			if (globals.SessionInfo["EvaluationMonth"] != null && globals.SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0)
			{
				m_txtEvaluationMonth.Text = Convert.ToString(globals.SessionInfo["EvaluationMonth"]);
			}
			else
			{
				m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) + "," + DateTime.Now.Year;
			}
			m_txtEvaluationMonth.Font = new Font(Convert.ToString(globals.FontName["CountryIdentifier"]), (float)Convert.ToDouble(globals.FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_txtEvaluationMonth.ForeColor = (Color)globals.FontColour["CountryIdentifier"];
			m_txtEvaluationMonth.KeyDown += new KeyEventHandler(OnEditEvaluationMonth);

			m_lblEvaluationMonth.Font = new Font(Convert.ToString(globals.FontName["CountryIdentifier"]), (float)Convert.ToDouble(globals.FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			// This label takes its font from the CountryIdentifier settings but its colour from
			// the ContentNavBar settings; the site label below uses the same mix.
			m_lblEvaluationMonth.ForeColor = (Color)globals.FontColour["ContentNavBar"];
			m_lblEvaluationMonth.Location = new Point(0, 11);
			m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			m_lblEvaluationMonth.Size = new Size(113, 17);
			m_lblEvaluationMonth.Text = ResourceHandler.GetValue("DriverReport.EvaluationMonth", globals.Culture);
			m_lblEvaluationMonth.TextAlign = ContentAlignment.MiddleRight;

			m_lblSite.Font = new Font(Convert.ToString(globals.FontName["CountryIdentifier"]), (float)Convert.ToDouble(globals.FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblSite.ForeColor = (Color)globals.FontColour["ContentNavBar"];
			m_lblSite.Location = new Point(407, 13);
			m_lblSite.Name = "m_lblSite";
			m_lblSite.Size = new Size(115, 17);
			m_lblSite.Text = ResourceHandler.GetValue("DriverReport.SelectionCriteria", globals.Culture);
			m_lblSite.TextAlign = ContentAlignment.MiddleRight;

			m_cboSite.Font = new Font(Convert.ToString(globals.FontName["CountryIdentifier"]), (float)Convert.ToDouble(globals.FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cboSite.ForeColor = (Color)globals.FontColour["CountryIdentifier"];
			m_cboSite.Location = new Point(522, 10);
			m_cboSite.Name = "m_cboSite";
			m_cboSite.Size = new Size(132, 24);
			m_cboSite.TabIndex = 2;
			// With DropDownList the user cannot enter free text, so SelectedIndexChanged fires
			// only for entries in Items. The constructor adds none, so the combo stays empty until
			// something fills it.
			m_cboSite.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cboSite.SelectedIndexChanged += new EventHandler(m_cboSite_SelectedIndexChanged);
			m_cboSite.DropDownStyle = ComboBoxStyle.DropDownList;

			// navigation bar
			panelContentNavBar.BackColor = Color.FromArgb(51, 102, 153);
			// The buttons run left to right by X: Print at 12, CSV at 105, Cancel at 233, then the
			// progress bar at 330. Tab order differs from this, with Cancel at TabIndex 0, Print
			// at 1 and CSV at 5.
			panelContentNavBar.Controls.Add(m_cmdGenerateCSV);
			panelContentNavBar.Controls.Add(m_cmdCancel);
			panelContentNavBar.Controls.Add(m_cmdPrint);
			panelContentNavBar.Controls.Add(m_pBar);
			panelContentNavBar.Location = new Point(144, 90);
			panelContentNavBar.Name = "panelContentNavBar";
			panelContentNavBar.Size = new Size(666, 54);
			// The panel font set here is not inherited by the buttons below, because each of them
			// assigns its own Font.
			panelContentNavBar.Font = new Font(Convert.ToString(globals.FontName["ContentNavBar"]), (float)Convert.ToDouble(globals.FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			panelContentNavBar.ForeColor = (Color)globals.FontColour["ContentNavBar"];

			m_cmdGenerateCSV.BackColor = SystemColors.ActiveBorder;
			m_cmdGenerateCSV.Image = new Bitmap(globals.IconLocation + "CSV.png");
			m_cmdGenerateCSV.ImageAlign = ContentAlignment.TopCenter;
			m_cmdGenerateCSV.Location = new Point(105, 7);
			m_cmdGenerateCSV.Name = "m_cmdGenerateCSV";
			m_cmdGenerateCSV.Size = new Size(120, 40);
			m_cmdGenerateCSV.TabIndex = 5;
			m_cmdGenerateCSV.Text = ResourceHandler.GetValue("DriverReport.GenerateCSV", globals.Culture);
			m_cmdGenerateCSV.TextAlign = ContentAlignment.BottomCenter;
			m_cmdGenerateCSV.Click += new EventHandler(m_cmdGenerateCSV_Click);
			m_cmdGenerateCSV.Font = new Font(Convert.ToString(globals.FontName["ContentNavBar"]), (float)Convert.ToDouble(globals.FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdGenerateCSV.ForeColor = (Color)globals.FontColour["ContentNavBar"];

			m_pBar.Location = new Point(330, 7);
			m_pBar.Name = "m_pBar";
			m_pBar.Size = new Size(290, 30);
			m_pBar.Minimum = 0;
			m_pBar.Step = 1;
			// pBarValue must lie between Minimum 0 and Maximum, which stays at the ProgressBar
			// default of 100 here, or the Value setter throws ArgumentOutOfRangeException. The bar
			// is visible only when bHours is true.
			m_pBar.Value = pBarValue;
			if (!bHours)
				m_pBar.Hide();
			else
				m_pBar.Show();

			m_cmdCancel.BackColor = SystemColors.ActiveBorder;
			m_cmdCancel.Image = new Bitmap(globals.IconLocation + "CANCEL.ICO");
			m_cmdCancel.ImageAlign = ContentAlignment.TopCenter;
			m_cmdCancel.Location = new Point(233, 7);
			m_cmdCancel.Name = "m_cmdCancel";
			m_cmdCancel.Size = new Size(86, 40);
			m_cmdCancel.TabIndex = 0;
			m_cmdCancel.Text = ResourceHandler.GetValue("DriverReport.Cancel", globals.Culture);
			m_cmdCancel.TextAlign = ContentAlignment.BottomCenter;
			m_cmdCancel.Click += new EventHandler(m_cmdCancel_Click);
			m_cmdCancel.Font = new Font(Convert.ToString(globals.FontName["ContentNavBar"]), (float)Convert.ToDouble(globals.FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdCancel.ForeColor = (Color)globals.FontColour["ContentNavBar"];

			m_cmdPrint.BackColor = SystemColors.ActiveBorder;
			m_cmdPrint.Image = new Bitmap(globals.IconLocation + "Report preview.JPG");
			m_cmdPrint.ImageAlign = ContentAlignment.TopCenter;
			m_cmdPrint.Location = new Point(12, 7);
			m_cmdPrint.Name = "m_cmdPrint";
			m_cmdPrint.Size = new Size(86, 40);
			m_cmdPrint.TabIndex = 1;
			m_cmdPrint.Text = ResourceHandler.GetValue("DriverReport.Preview", globals.Culture);
			m_cmdPrint.TextAlign = ContentAlignment.BottomCenter;
			m_cmdPrint.Click += new EventHandler(m_cmdPrint_Click);
			m_cmdPrint.Font = new Font(Convert.ToString(globals.FontName["ContentNavBar"]), (float)Convert.ToDouble(globals.FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdPrint.ForeColor = (Color)globals.FontColour["ContentNavBar"];

			// content panel
			panelContent.AutoScroll = true;
			// The design size is 880 by 580. The Scale call at the end of the constructor changes
			// this size together with everything inside the panel.
			panelContent.BackColor = Color.FromArgb(214, 211, 206);
			panelContent.Controls.Add(panelContentSubPanel);
			panelContent.Location = new Point(145, 146);
			panelContent.Name = "panelContent";
			panelContent.Size = new Size(880, 580);
			panelContent.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			panelContent.ForeColor = (Color)globals.FontColour["Content"];

			// The sub-panel is laid out on a fixed grid. The left column starts at x 1 and is 296
			// wide. It holds report selection (y 8, height 64, ending at 72), date format (y 93,
			// height 72, ending at 165) and time period (y 184, height 156, ending at 340). The
			// driver list fills the right column from x 303, 312 wide and 382 high. It therefore
			// ends at y 390, exactly the sub-panel height, and at x 615, inside the 620 width.
			panelContentSubPanel.Controls.Add(m_grpDateFormat);
			panelContentSubPanel.Controls.Add(m_grpTimePeriod);
			panelContentSubPanel.Controls.Add(m_grpDriverList);
			panelContentSubPanel.Controls.Add(m_grpReportSelection);
			panelContentSubPanel.Location = new Point(3, 3);
			panelContentSubPanel.Name = "panelContentSubPanel";
			panelContentSubPanel.Size = new Size(620, 390);
			panelContentSubPanel.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			panelContentSubPanel.ForeColor = (Color)globals.FontColour["Content"];

			// date format
			m_grpDateFormat.Controls.Add(m_cboDateFormat);
			m_grpDateFormat.Location = new Point(1, 93);
			m_grpDateFormat.Name = "m_grpDateFormat";
			m_grpDateFormat.Size = new Size(296, 72);
			m_grpDateFormat.TabStop = false;
			m_grpDateFormat.TabIndex = 1;
			m_grpDateFormat.Text = ResourceHandler.GetValue("DriverReport.DateFormat", globals.Culture);
			m_grpDateFormat.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_grpDateFormat.ForeColor = (Color)globals.FontColour["Content"];

			m_cboDateFormat.Location = new Point(8, 24);
			m_cboDateFormat.Name = "m_cboDateFormat";
			m_cboDateFormat.Size = new Size(264, 21);
			m_cboDateFormat.TabIndex = 0;
			// Like the site combo, this one gets no items in the constructor, so its
			// SelectedIndexChanged handler runs only after something fills the list.
			m_cboDateFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cboDateFormat.SelectedIndexChanged += new EventHandler(m_cboDateFormat_SelectedIndexChanged);
			m_cboDateFormat.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cboDateFormat.ForeColor = (Color)globals.FontColour["Content"];

			// time period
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
			m_grpTimePeriod.TabStop = false;
			m_grpTimePeriod.TabIndex = 2;
			m_grpTimePeriod.Text = ResourceHandler.GetValue("DriverReport.Period", globals.Culture);
			m_grpTimePeriod.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_grpTimePeriod.ForeColor = (Color)globals.FontColour["Content"];

			// This icon name has no space, unlike "Change Month.JPG" used for the header button.
			// Both files must exist under IconLocation, or the Bitmap constructor throws.
			m_cmdToDate.Image = new Bitmap(globals.IconLocation + "ChangeMonth.JPG");
			m_cmdToDate.Location = new Point(256, 124);
			m_cmdToDate.Name = "m_cmdToDate";
			m_cmdToDate.Size = new Size(24, 16);
			m_cmdToDate.TabIndex = 5;
			m_cmdToDate.Click += new EventHandler(m_cmdToDate_Click);
			m_cmdToDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdToDate.ForeColor = (Color)globals.FontColour["Content"];

			m_cmdFromDate.Image = new Bitmap(globals.IconLocation + "ChangeMonth.JPG");
			m_cmdFromDate.Location = new Point(256, 92);
			m_cmdFromDate.Name = "m_cmdFromDate";
			m_cmdFromDate.Size = new Size(24, 16);
			m_cmdFromDate.TabIndex = 3;
			m_cmdFromDate.Click += new EventHandler(m_cmdFromDate_Click);
			m_cmdFromDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdFromDate.ForeColor = (Color)globals.FontColour["Content"];

			// The "to" row sits 32 pixels below the "from" row at y 92. Text boxes are at x 168
			// and 80 wide, with their calendar buttons just right of them at x 256.
			m_txtToDate.Location = new Point(168, 124);
			m_txtToDate.Name = "m_txtToDate";
			m_txtToDate.Size = new Size(80, 20);
			m_txtToDate.TabIndex = 4;
			m_txtToDate.Text = "";
			m_txtToDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_txtToDate.ForeColor = (Color)globals.FontColour["Content"];

			m_lblDateTo.Location = new Point(70, 126);
			m_lblDateTo.Name = "m_lblDateTo";
			m_lblDateTo.Size = new Size(98, 16);
			m_lblDateTo.Text = ResourceHandler.GetValue("DriverReport.DateTo", globals.Culture);
			m_lblDateTo.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblDateTo.ForeColor = (Color)globals.FontColour["Content"];
			m_lblDateTo.TextAlign = ContentAlignment.MiddleLeft;

			m_txtFromDate.Location = new Point(168, 92);
			m_txtFromDate.Name = "m_txtFromDate";
			m_txtFromDate.Size = new Size(80, 20);
			m_txtFromDate.TabIndex = 2;
			m_txtFromDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_txtFromDate.ForeColor = (Color)globals.FontColour["Content"];

			m_lblDateFrom.Location = new Point(70, 94);
			m_lblDateFrom.Name = "m_lblDateFrom";
			m_lblDateFrom.Size = new Size(98, 16);
			m_lblDateFrom.Text = ResourceHandler.GetValue("DriverReport.DateFrom", globals.Culture);
			m_lblDateFrom.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblDateFrom.ForeColor = (Color)globals.FontColour["Content"];
			m_lblDateFrom.TextAlign = ContentAlignment.MiddleLeft;

			// Both time-period radio buttons are set Checked, and both already have
			// m_grpTimePeriod as parent. With the default AutoCheck, the later assignment on
			// m_optEvaluationMonth unchecks this one, so the form opens with the evaluation-month
			// option selected. Swapping the two assignments would open it with individual dates
			// selected.
			m_optIndividualDate.Checked = true;
			m_optIndividualDate.Location = new Point(16, 64);
			m_optIndividualDate.Name = "m_optIndividualDate";
			m_optIndividualDate.Size = new Size(260, 16);
			m_optIndividualDate.TabIndex = 1;
			m_optIndividualDate.TabStop = true;
			m_optIndividualDate.Text = ResourceHandler.GetValue("DriverReport.PeriodIndividual", globals.Culture);
			m_optIndividualDate.Click += new EventHandler(m_optIndividualDate_Click);
			m_optIndividualDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optIndividualDate.ForeColor = (Color)globals.FontColour["Content"];

			m_optEvaluationMonth.Location = new Point(16, 32);
			m_optEvaluationMonth.Name = "m_optEvaluationMonth";
			m_optEvaluationMonth.Size = new Size(260, 16);
			m_optEvaluationMonth.TabIndex = 0;
			m_optEvaluationMonth.Text = ResourceHandler.GetValue("DriverReport.PeriodEvaluationMonth", globals.Culture);
			m_optEvaluationMonth.Click += new EventHandler(m_optEvaluationMonth_Click);
			m_optEvaluationMonth.Checked = true;
			m_optEvaluationMonth.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optEvaluationMonth.ForeColor = (Color)globals.FontColour["Content"];

			// driver list
			m_grpDriverList.Controls.Add(m_lvwDriverList);
			m_grpDriverList.Controls.Add(m_optNone);
			m_grpDriverList.Controls.Add(m_optIndividual);
			m_grpDriverList.Controls.Add(m_optAll);
			m_grpDriverList.Location = new Point(303, 8);
			m_grpDriverList.Name = "m_grpDriverList";
			m_grpDriverList.Size = new Size(312, 382);
			m_grpDriverList.TabStop = false;
			m_grpDriverList.TabIndex = 3;
			m_grpDriverList.Text = ResourceHandler.GetValue("DriverReport.DriverList", globals.Culture);
			m_grpDriverList.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_grpDriverList.ForeColor = (Color)globals.FontColour["Content"];

			// CheckBoxes puts a tick box on every row, including the blank placeholder added on
			// the next lines.
			m_lvwDriverList.CheckBoxes = true;
			listViewItem1.StateImageIndex = 0;
			m_lvwDriverList.Items.AddRange(new ListViewItem[] { listViewItem1 });
			m_lvwDriverList.Location = new Point(8, 56);
			m_lvwDriverList.Name = "m_lvwDriverList";
			m_lvwDriverList.Size = new Size(296, 320);
			m_lvwDriverList.TabIndex = 3;
			m_lvwDriverList.View = View.Details;
			// Assigning ListViewItemSorter makes the list view sort its current items at once,
			// which here is only the placeholder row. Column clicks are routed to the handler
			// wired on the line above.
			m_lvwDriverList.ColumnClick += new ColumnClickEventHandler(m_lvwDriverList_ColumnClicked);
			m_lvwDriverList.ListViewItemSorter = m_LogFileListColumnSorter;
			m_lvwDriverList.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lvwDriverList.ForeColor = (Color)globals.FontColour["Content"];
			columnHeader1.Width = 21;

			// The three driver-selection radios sit in one row at x 16, 116 and 216, with widths
			// 100, 100 and 92. None therefore ends at x 308, just inside the 312-wide group. The
			// constructor checks none of the three.
			m_optNone.Location = new Point(216, 24);
			m_optNone.Name = "m_optNone";
			m_optNone.Size = new Size(92, 20);
			m_optNone.TabIndex = 2;
			m_optNone.Text = ResourceHandler.GetValue("DriverReport.None", globals.Culture);
			m_optNone.Click += new EventHandler(m_optNone_Click);
			m_optNone.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optNone.ForeColor = (Color)globals.FontColour["Content"];

			m_optIndividual.Location = new Point(116, 24);
			m_optIndividual.Name = "m_optIndividual";
			m_optIndividual.Size = new Size(100, 20);
			m_optIndividual.TabIndex = 1;
			m_optIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual", globals.Culture);
			m_optIndividual.Click += new EventHandler(m_optIndividual_Click);
			m_optIndividual.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optIndividual.ForeColor = (Color)globals.FontColour["Content"];

			m_optAll.Location = new Point(16, 24);
			m_optAll.Name = "m_optAll";
			m_optAll.Size = new Size(100, 20);
			m_optAll.TabIndex = 0;
			m_optAll.Text = ResourceHandler.GetValue("DriverReport.All", globals.Culture);
			m_optAll.Click += new EventHandler(m_optAll_Click);
			m_optAll.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optAll.ForeColor = (Color)globals.FontColour["Content"];

			// report selection
			m_grpReportSelection.Controls.Add(m_cboDriverReportType);
			// Report selection sits at the top of the left column. Its only child is the
			// report-type combo.
			m_grpReportSelection.Location = new Point(1, 8);
			m_grpReportSelection.Name = "m_grpReportSelection";
			m_grpReportSelection.Size = new Size(296, 64);
			m_grpReportSelection.TabIndex = 0;
			m_grpReportSelection.Text = ResourceHandler.GetValue("DriverReport.ReportSelection", globals.Culture);
			m_grpReportSelection.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_grpReportSelection.ForeColor = (Color)globals.FontColour["Content"];

			m_cmdCalenderEnd.Image = new Bitmap(globals.IconLocation + "ChangeMonth.JPG");
			// The start and end date rows use y 91 and y 123, 32 pixels apart. Text boxes are at x
			// 126 and 83 wide, with calendar buttons at x 216.
			m_cmdCalenderEnd.Location = new Point(216, 123);
			m_cmdCalenderEnd.Name = "m_cmdCalenderEnd";
			m_cmdCalenderEnd.Size = new Size(24, 16);
			m_cmdCalenderEnd.TabIndex = 4;
			m_cmdCalenderEnd.Click += new EventHandler(m_cmdCalenderEnd_Click);
			m_cmdCalenderEnd.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdCalenderEnd.ForeColor = (Color)globals.FontColour["Content"];

			m_cmdCalenderStart.Image = new Bitmap(globals.IconLocation + "ChangeMonth.JPG");
			m_cmdCalenderStart.Location = new Point(216, 91);
			m_cmdCalenderStart.Name = "m_cmdCalenderStart";
			m_cmdCalenderStart.Size = new Size(24, 16);
			m_cmdCalenderStart.TabIndex = 2;
			m_cmdCalenderStart.Click += new EventHandler(m_cmdCalenderStart_Click);
			m_cmdCalenderStart.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmdCalenderStart.ForeColor = (Color)globals.FontColour["Content"];

			m_txtEndDate.Location = new Point(126, 123);
			m_txtEndDate.Name = "m_txtEndDate";
			m_txtEndDate.Size = new Size(83, 20);
			m_txtEndDate.Text = "";
			m_txtEndDate.TabIndex = 3;
			m_txtEndDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_txtEndDate.ForeColor = (Color)globals.FontColour["Content"];

			m_lblEndDate.Location = new Point(16, 125);
			m_lblEndDate.Name = "m_lblEndDate";
			m_lblEndDate.Size = new Size(110, 16);
			// The chained assignment gives both the end and the start label the EndDate caption.
			// The start label gets its own StartDate caption further down, so that later
			// assignment must stay after this one.
			m_lblEndDate.Text = m_lblStartDate.Text = ResourceHandler.GetValue("DriverReport.EndDate", globals.Culture);
			m_lblEndDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblEndDate.ForeColor = (Color)globals.FontColour["Content"];
			m_lblEndDate.TextAlign = ContentAlignment.MiddleLeft;

			m_txtStartDate.Location = new Point(126, 91);
			m_txtStartDate.Name = "m_txtStartDate";
			m_txtStartDate.Size = new Size(83, 20);
			m_txtStartDate.TabIndex = 1;
			m_txtStartDate.Text = "";
			m_txtStartDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_txtStartDate.ForeColor = (Color)globals.FontColour["Content"];

			m_lblStartDate.Location = new Point(16, 93);
			m_lblStartDate.Name = "m_lblStartDate";
			m_lblStartDate.Size = new Size(110, 16);
			m_lblStartDate.Text = ResourceHandler.GetValue("DriverReport.StartDate", globals.Culture);
			m_lblStartDate.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblStartDate.ForeColor = (Color)globals.FontColour["Content"];
			m_lblStartDate.TextAlign = ContentAlignment.MiddleLeft;

			m_cboDriverReportType.Location = new Point(8, 24);
			m_cboDriverReportType.Name = "m_cboDriverReportType";
			m_cboDriverReportType.Size = new Size(264, 21);
			m_cboDriverReportType.TabIndex = 0;
			m_cboDriverReportType.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cboDriverReportType.SelectedIndexChanged += new EventHandler(m_cboDriverReportType_SelectedIndexChanged);
			m_cboDriverReportType.Font = new Font(Convert.ToString(globals.FontName["Content"]), (float)Convert.ToDouble(globals.FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cboDriverReportType.ForeColor = (Color)globals.FontColour["Content"];

			// The timer is created with default settings: disabled, with a 100 ms interval and no
			// Tick handler attached here.
			timer1 = new System.Windows.Forms.Timer();

			// form
			AutoScaleBaseSize = new Size(5, 13);
			// ClientSize 804 by 585 is only the design size. WindowState Maximized, set below,
			// makes the form fill the screen when it is shown.
			ClientSize = new Size(804, 585);
			this.Controls.Add(panelContent);
			this.Controls.Add(panelContentNavBar);
			this.Controls.Add(panelCountryIdentifier);
			this.Name = "UICDriverListReport";
			this.Text = "KISCAN";
			WindowState = FormWindowState.Maximized;
			// Load fires when the form is first shown, after the constructor has finished
			// LoadParameters and scaling, so the handler sees the scaled layout.
			Load += new EventHandler(MainWindow_Load);
			// Creating the form, even without showing it, sets the help context id on the Globals
			// object to the DRR1 topic.
			globals.HelpContextId = Convert.ToString(globals.HelpTopics["DRR1"]);
			// ResumeLayout(false) lifts the suspension without forcing an immediate layout pass.
			// Pending layout runs later, when the form is shown or when Scale resizes controls.
			panelCountryIdentifier.ResumeLayout(false);
			panelContentNavBar.ResumeLayout(false);
			panelContent.ResumeLayout(false);
			panelContentSubPanel.ResumeLayout(false);
			m_grpDateFormat.ResumeLayout(false);
			m_grpTimePeriod.ResumeLayout(false);
			m_grpDriverList.ResumeLayout(false);
			m_grpReportSelection.ResumeLayout(false);
			this.ResumeLayout(false);

			// While LoadParameters runs, height holds the report group's design height of 64. The
			// last statement replaces it with the scaled value.
			height = m_grpReportSelection.Height;
			// LoadParameters runs after every control exists and layout has resumed, but before
			// scaling. Any position or size it sets inside panelContent is therefore scaled with
			// the rest.
			LoadParameters();
			bWindow = false;
			// The bounds are re-read from the primary screen at construction time. A form later
			// moved to a monitor of another size keeps this scale.
			fWidth = Screen.PrimaryScreen.Bounds.Width;
			fHeight = Screen.PrimaryScreen.Bounds.Height;
			// Scale multiplies the location and size of panelContent and every control inside it.
			// At 1280 by 1024 the factors are 1.6 and about 1.707, so 880 by 580 becomes 1408 by
			// about 990, the position 145,146 moves to 232 and about 249, and the 64-high report
			// group becomes about 109. At exactly 800 by 600 nothing changes. The header and
			// navigation panels lie outside panelContent and keep their pixel sizes.
			panelContent.Scale(new SizeF(fWidth / 800f, fHeight / 600f));
			// After scaling, height now holds the report-selection group's scaled height, for
			// example about 109 on a 1024-high screen.
			height = m_grpReportSelection.Height;
		}
	}
				
}
