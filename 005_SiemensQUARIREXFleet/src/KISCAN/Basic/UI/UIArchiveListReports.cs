/*
 * Builds a screen for choosing an archive report type, a site, a period and a set of drivers or
 * vehicles, then either opens a preview screen or writes the report to a delimited text file. The
 * constructor lays out the controls and calls LoadParameters, which fills both combos and works
 * out the evaluation month's first and last day. FillListView then asks BOReports for the rows
 * matching that period and site and fills the checkable list. Most selection state sits in static
 * fields, so Preview can save the choices and a later instance can restore them in
 * AttachToContentPanel. Each CSV writer opens a save dialog, picks the separator from settings or
 * the chosen filter, writes a header through BOReports and then one line per data-set row.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic;



namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Builds its own panels, but AttachToContentPanel later moves the sub-panel and buttons into a
	/// host window's panels. The panels created here only hold the controls until that happens.
	/// </summary>
	public class UIArchiveListReports : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_cmdGenerateCSV;
		private System.Windows.Forms.Button m_cmdMonthValue;
		private System.Windows.Forms.Button m_cmdPreview;
		private System.Windows.Forms.Button m_cmdFromDate;
		private System.Windows.Forms.Button m_cmdToDate;
		private System.Windows.Forms.Button m_cmdCancel;
		private System.Windows.Forms.GroupBox m_grpTimePeriod;
		private System.Windows.Forms.GroupBox m_grpArchiveList;
		private System.Windows.Forms.GroupBox m_grpReportSelection;
		internal System.Windows.Forms.ComboBox m_cboSite;
		private System.Windows.Forms.ComboBox m_cboArcReportType;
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
		private System.Windows.Forms.ListView m_lvwArchiveList;
		private System.Windows.Forms.ColumnHeader columnHeader;
		/// <summary>
		/// Comma-joined, trimmed first-column texts of the checked rows, for example "AB-1,CD-2".
		/// GetSelectedVehicles and ReceiveCallback rebuild it before the list is reloaded, and
		/// FillListView reads it back to re-check the matching rows. The None option and Cancel
		/// empty it, so the next reload checks nothing.
		/// </summary>
		static string strSelectedArchive = null;
		//Two Variables are used to retrieve the values by using the callback mechanism.
		public static string m_strSelectedType = null;
		/// <summary>
		/// Holds the site code text of the site combo's current selection, stored by FillListView.
		/// The CSV writers pass it through Convert.ToInt32, so it must be numeric text by the time
		/// a file is generated.
		/// </summary>
		public static string m_iSiteID = null;
		
		public static string strSiteName = null;
		/// <summary>
		/// These three arrays are reallocated to the number of checked rows by Preview and by every
		/// CSV path. Each path fills them from the hidden and visible list columns before handing
		/// them to the business layer.
		/// </summary>
		public static string[] strArchiveList = null;
		public static string m_strEvaluationMonthDate;
		public static string[] strArchiveCode = null;
		public static string[] strArchiveListDate = null;
		/// <summary>
		/// Holds the reporting range that Preview and the CSV writers pass on. In evaluation-month
		/// mode it is the month's first and last day; otherwise it is copied from m_strDateFrom and
		/// m_strDateTo.
		/// </summary>
		public static string startDate = null;
		public static string endDate = null;
		/// <summary>
		/// Holds the text of the from and to boxes as captured by the date pickers and the
		/// individual-date option. Preview and the CSV writers use these values in place of the
		/// month range when evaluation month is not selected.
		/// </summary>
		public static string m_strDateFrom;
		public static string m_strDateTo;
		public static string strSiteCode = null;
		/// <summary>
		/// Preview attaches the report screen to the host panels only while this is true. When it
		/// is false, Preview just resets the help context.
		/// </summary>
		public static bool m_status = true;
		public static string strRptName = null;
		public static bool m_bol = true;
		public static string m_strSiteName = null;
		/// <summary>
		/// The private statics below form a snapshot of the form's choices taken by Preview.
		/// Because they are static, the snapshot outlives this instance: LoadParameters and
		/// AttachToContentPanel in the next instance read it back to restore the report type,
		/// period option, dates, site and selection mode.
		/// </summary>
		private static string m_strTypeOfReport = null;
		private static bool m_bEval = false;
		private static bool m_bInd = false;
		private static string m_From = null;
		private static string m_to = null;
		private static bool m_bAll = false;
		private static bool m_bNone = false;
		private static bool m_bIndCheck = false;
		private static string m_strSite = null;
		private static string m_strEval = null;
		/// <summary>
		/// Holds the report type text saved by Preview. The site-value handler compares it with "S"
		/// before writing the site into the session.
		/// </summary>
		public static string m_strType = null;
		public static string m_siteCode = null;

		/// <summary>
		/// Assigned as the list's ListViewItemSorter in the constructor.
		/// m_lvwArchiveList_ColumnClicked sets its column, value type and order before each sort.
		/// </summary>
		private ColumnSorter m_LogFileListColumnSorter = new ColumnSorter();
		/// <summary>
		/// These host references are recorded by AttachToContentPanel. Preview passes them to the
		/// report screen it creates, so they stay null until this form has been attached.
		/// </summary>
		private MainWindow m_AppWindow = null;
		private Panel m_PanelContent = null;
		private Panel m_PanelContentNavigation = null;
		private Panel m_PanelCountryIdentifier = null;
		//To store the hascode values using variable name.
		private Hashtable HtGlobal = new Hashtable();
		//To get the date from the calender.
		DateDialog dt = new DateDialog();
		//To store the database values
		DataSet m_SiteDS = null;
		/// <summary>
		/// DrawItem takes each item's text from this list by index.
		/// </summary>
		ArrayList alSiteCombo = new ArrayList();
		/// <summary>
		/// Stays false while LoadParameters fills the combos, so the SelectedIndexChanged events
		/// raised during that setup reach FillListView and do nothing. LoadParameters sets it to
		/// true as its last step.
		/// </summary>
		private Boolean m_bFlag = false;

        public UIArchiveListReports()
		{
			// The resource manager is not read again after this line.
			ResourceManager l_objRes = new ResourceManager(typeof(UIArchiveListReports));
			// An empty placeholder row for the list. LoadParameters calls Clear on the list, which
			// removes this row again.
			ListViewItem item0 = new ListViewItem("");

			//for normal using create new object of panel 
			panelCountryIdentifier = new System.Windows.Forms.Panel();
			m_cmdMonthValue = new System.Windows.Forms.Button();
			m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
			m_lblEvaluationMonth = new System.Windows.Forms.Label();
			m_lblSite = new System.Windows.Forms.Label();
			//for normal using create new object of control
			m_cboSite = new System.Windows.Forms.ComboBox();
			panelContentNavBar = new System.Windows.Forms.Panel();
			m_cmdGenerateCSV = new System.Windows.Forms.Button();
			m_cmdPreview = new System.Windows.Forms.Button();
			m_cmdCancel = new System.Windows.Forms.Button();
			//for normal using create new object of panel 
			panelContent = new System.Windows.Forms.Panel();
			panelContentSubPanel = new System.Windows.Forms.Panel();
			m_grpTimePeriod = new System.Windows.Forms.GroupBox();
			m_cmdToDate = new System.Windows.Forms.Button();
			m_cmdFromDate = new System.Windows.Forms.Button();
			m_txtToDate = new System.Windows.Forms.TextBox();
			m_lblDateTo = new System.Windows.Forms.Label();
			m_txtFromDate = new System.Windows.Forms.TextBox();
			m_lblDateFrom = new System.Windows.Forms.Label();
			m_optIndividualDate = new System.Windows.Forms.RadioButton();
			m_optEvaluationMonth = new System.Windows.Forms.RadioButton();
			m_grpArchiveList = new System.Windows.Forms.GroupBox();
			m_lvwArchiveList = new System.Windows.Forms.ListView();
			columnHeader =  new ColumnHeader();
			m_optNone = new System.Windows.Forms.RadioButton();
			m_optIndividual = new System.Windows.Forms.RadioButton();
			m_optAll = new System.Windows.Forms.RadioButton();
			m_grpReportSelection = new System.Windows.Forms.GroupBox();
			//for normal using create new object of control 
			m_cboArcReportType = new System.Windows.Forms.ComboBox();
			// Layout is suspended on every container until the matching ResumeLayout calls near
			// the end of the constructor, so the property changes below do not each trigger a
			// relayout.
			panelCountryIdentifier.SuspendLayout();
			panelContentNavBar.SuspendLayout();
			panelContent.SuspendLayout();
			panelContentSubPanel.SuspendLayout();
			m_grpTimePeriod.SuspendLayout();
			m_grpArchiveList.SuspendLayout();
			m_grpReportSelection.SuspendLayout();
			this.SuspendLayout();

			// 
			// panelCountryIdentifier
			//
			panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
			panelCountryIdentifier.Controls.Add(m_cmdMonthValue);
			panelCountryIdentifier.Controls.Add(m_txtEvaluationMonth);
			panelCountryIdentifier.Controls.Add(m_lblEvaluationMonth);
			panelCountryIdentifier.Controls.Add(m_lblSite);
			panelCountryIdentifier.Controls.Add(m_cboSite);
			panelCountryIdentifier.Location = new System.Drawing.Point(147, 53);
			panelCountryIdentifier.Name = "panelCountryIdentifier";
			panelCountryIdentifier.Size = new System.Drawing.Size(656, 36);
			// 
			// m_txtEvaluationMonth
			//
			m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			m_txtEvaluationMonth.TabIndex = 0;
			m_txtEvaluationMonth.Text = "";
			m_txtEvaluationMonth.ReadOnly = true;
			m_txtEvaluationMonth.BackColor = System.Drawing.Color.White;
            // Uses the session's evaluation month when one is present and non-blank. Otherwise it
            // builds the current month from GetMonthName, a comma and the year with no space,
            // whereas the month dialogs write a comma followed by a space.
            if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0)
            {
                m_txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
            }
            else
            {
                m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) + "," + DateTime.Now.Year;
            
            }
			// Every control's font and colour are looked up from the Globals tables under a
			// section key: "CountryIdentifier" for the top strip, "ContentNavBar" for the buttons
			// and "Content" for the body. Each section key must exist in those tables.
			m_txtEvaluationMonth.Font= new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_txtEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// The box is read-only, so pressing any key in it does not edit the text; instead
			// ChangeDate opens a month dialog.
			m_txtEvaluationMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(OnEditEvaluationMonth);
			// 
			// m_lblEvaluationMonth
			// 
			m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			m_lblEvaluationMonth.Text = ResourceHandler.GetValue("ArchiveCrystalReport.EvaluationMonth",Globals.GetInstance().Culture);
			m_lblEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_lblEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_lblSite, m_cboSite
			// 
			m_lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			
			m_lblSite.Location = new System.Drawing.Point(453, 13);
			m_lblSite.Name = "m_lblSite";
			m_lblSite.Size = new System.Drawing.Size(69, 17);
			m_lblSite.Text= ResourceHandler.GetValue("ArchiveReport.SelectionCriteria",Globals.GetInstance().Culture);
			m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cboSite.ForeColor=(Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			m_cboSite.Location = new System.Drawing.Point(522, 10);
			m_cboSite.Name = "m_cboSite";
			m_cboSite.Size = new System.Drawing.Size(132, 24);
			m_cboSite.TabIndex = 2;
			// DropDownList lets the user choose only listed items. When code assigns Text to such
			// a combo, it selects the item with that text.
			m_cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// This handler is wired before LoadParameters fills the combo, so the fill can fire
			// it. m_bFlag keeps FillListView from querying during that setup.
			m_cboSite.SelectedIndexChanged += new System.EventHandler(m_cboSite_SelectedIndexChanged);

			// 
			// m_cmdMonthValue
			// 
			m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
			// Button images are loaded from IconLocation plus a file name. The Bitmap constructor
			// throws if the file is missing, which stops the form from being built.
			m_cmdMonthValue.Image = new Bitmap(Globals.GetInstance().IconLocation+"Change Month.JPG");
			m_cmdMonthValue.Name = "m_cmdMonthValue";
			m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
			m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
			m_cmdMonthValue.TabIndex = 1;
			
			m_cmdMonthValue.Click += new System.EventHandler(m_cmdMonthValue_Click);
			m_cmdMonthValue.Font= new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdMonthValue.ForeColor=(Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			
			// 
			// panelContentNavBar
			//
			panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
			panelContentNavBar.Controls.Add(m_cmdGenerateCSV);
			panelContentNavBar.Controls.Add(m_cmdPreview);
			panelContentNavBar.Controls.Add(m_cmdCancel);
			panelContentNavBar.Location = new System.Drawing.Point(144, 90);
			panelContentNavBar.Name = "panelContentNavBar";
			panelContentNavBar.Size = new System.Drawing.Size(666, 54);

			panelContentNavBar.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			
			panelContentNavBar.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            
			// 
			// m_cmdGenerateCSV
			//
			m_cmdGenerateCSV.BackColor = System.Drawing.SystemColors.ActiveBorder;
			m_cmdGenerateCSV.Image= new Bitmap(Globals.GetInstance().IconLocation+"CSV.png");
			m_cmdGenerateCSV.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			m_cmdGenerateCSV.Location = new System.Drawing.Point(105, 7);
			m_cmdGenerateCSV.Name = "m_cmdGenerateCSV";
			m_cmdGenerateCSV.Size = new System.Drawing.Size(120, 40);
			m_cmdGenerateCSV.TabIndex = 5;
			m_cmdGenerateCSV.Text = ResourceHandler.GetValue("ArchiveReport.GenerateCSV",Globals.GetInstance().Culture);
			m_cmdGenerateCSV.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			
			m_cmdGenerateCSV.Click += new System.EventHandler(m_cmdGenerateCSV_Click);
			m_cmdGenerateCSV.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdGenerateCSV.ForeColor=(Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// m_cmdPreview
			//
			m_cmdPreview.BackColor = System.Drawing.SystemColors.ActiveBorder;
			m_cmdPreview.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdPreview.Image= new Bitmap(Globals.GetInstance().IconLocation+"Report preview.JPG");
			m_cmdPreview.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			m_cmdPreview.Location = new System.Drawing.Point(12, 7);
			m_cmdPreview.Name = "m_cmdPreview";
			m_cmdPreview.Size = new System.Drawing.Size(86, 40);
			
			m_cmdPreview.TabIndex = 4;
			m_cmdPreview.Text = ResourceHandler.GetValue("ArchiveReport.Preview",Globals.GetInstance().Culture);
			m_cmdPreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;

			m_cmdPreview.Click += new System.EventHandler(m_cmdPreview_Click);
			m_cmdPreview.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdPreview.ForeColor=(Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// m_cmdCancel
			// 
			m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation+"CANCEL.ICO");
			
			m_cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			m_cmdCancel.Location = new System.Drawing.Point(233, 7);
			m_cmdCancel.Name = "m_cmdCancel";
			m_cmdCancel.Size = new System.Drawing.Size(86, 40);
			m_cmdCancel.TabIndex = 3;
			m_cmdCancel.Text = ResourceHandler.GetValue("ArchiveReport.Cancel",Globals.GetInstance().Culture);
			m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			
			m_cmdCancel.Click += new System.EventHandler(m_cmdCancel_Click);
			m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdCancel.ForeColor=(Color)Globals.GetInstance().FontColour["ContentNavBar"];

			// 
			// panelContent
			//
			panelContent.AutoScroll = true;
			panelContent.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(211)), ((System.Byte)(206)));
			panelContent.Controls.Add(panelContentSubPanel);
			panelContent.Location = new System.Drawing.Point(145, 146);
			panelContent.Name = "panelContent";
			panelContent.Size = new System.Drawing.Size(850, 560);
			panelContent.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			panelContent.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// panelContentSubPanel
			//
			panelContentSubPanel.Controls.Add(m_grpTimePeriod);
			panelContentSubPanel.Controls.Add(m_grpArchiveList);
			panelContentSubPanel.Controls.Add(m_grpReportSelection);
			panelContentSubPanel.Location = new System.Drawing.Point(3, 3);
			panelContentSubPanel.Name = "panelContentSubPanel";
			panelContentSubPanel.Size = new System.Drawing.Size(630, 390);
			panelContentSubPanel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			panelContentSubPanel.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_grpTimePeriod
			//
			m_grpTimePeriod.Controls.Add(m_cmdToDate);
			m_grpTimePeriod.Controls.Add(m_cmdFromDate);
			m_grpTimePeriod.Controls.Add(m_txtToDate);
			m_grpTimePeriod.Controls.Add(m_lblDateTo);
			m_grpTimePeriod.Controls.Add(m_txtFromDate);
			m_grpTimePeriod.Controls.Add(m_lblDateFrom);
			m_grpTimePeriod.Controls.Add(m_optIndividualDate);
			m_grpTimePeriod.Controls.Add(m_optEvaluationMonth);
			m_grpTimePeriod.Location = new System.Drawing.Point(1, 93);
			m_grpTimePeriod.Name = "m_grpTimePeriod";
			m_grpTimePeriod.Size = new System.Drawing.Size(296, 156);
			m_grpTimePeriod.Text = ResourceHandler.GetValue("ArchiveReport.Period",Globals.GetInstance().Culture);
			m_grpTimePeriod.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_grpTimePeriod.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_cmdToDate
			//
			m_cmdToDate.Image=new Bitmap(Globals.GetInstance().IconLocation+"ChangeMonth.JPG");
			m_cmdToDate.Location = new System.Drawing.Point(256, 124);
			m_cmdToDate.Name = "m_cmdToDate";
			m_cmdToDate.Size = new System.Drawing.Size(24, 16);
			m_cmdToDate.TabIndex = 13;
			
			m_cmdToDate.Click += new System.EventHandler(m_cmdToDate_Click);
			m_cmdToDate.Font= new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdToDate.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_cmdFromDate
			//
			m_cmdFromDate.Image=new Bitmap(Globals.GetInstance().IconLocation+"ChangeMonth.JPG");
			m_cmdFromDate.Location = new System.Drawing.Point(256, 92);
			m_cmdFromDate.Name = "m_cmdFromDate";
			m_cmdFromDate.Size = new System.Drawing.Size(24, 16);
			m_cmdFromDate.TabIndex = 11;
			m_cmdFromDate.Click += new System.EventHandler(m_cmdFromDate_Click);
			m_cmdFromDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_cmdFromDate.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_txtToDate
			// 
			m_txtToDate.Location = new System.Drawing.Point(176, 124);
			m_txtToDate.Name = "m_txtToDate";
			m_txtToDate.Size = new System.Drawing.Size(80, 20);
			m_txtToDate.TabIndex = 14;
			m_txtToDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_txtToDate.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_lblDateTo
			// 
			m_lblDateTo.Location = new System.Drawing.Point(100, 126);
			m_lblDateTo.Name = "m_lblDateTo";
			m_lblDateTo.Size = new System.Drawing.Size(98, 16);
			m_lblDateTo.Text = ResourceHandler.GetValue("ArchiveReport.DateTo",Globals.GetInstance().Culture);
			m_lblDateTo.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_lblDateTo.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_txtFromDate
			// 
			m_txtFromDate.Location = new System.Drawing.Point(176, 92);
			m_txtFromDate.Name = "m_txtFromDate";
			m_txtFromDate.Size = new System.Drawing.Size(80, 20);
			m_txtFromDate.TabIndex = 12;
			m_txtFromDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_txtFromDate.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_lblDateFrom
			// 
			m_lblDateFrom.Location = new System.Drawing.Point(100, 94);
			m_lblDateFrom.Name = "m_lblDateFrom";
			m_lblDateFrom.Size = new System.Drawing.Size(98, 16);
			m_lblDateFrom.Text = ResourceHandler.GetValue("ArchiveReport.DateFrom",Globals.GetInstance().Culture);
			m_lblDateFrom.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_lblDateFrom.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_optIndividualDate
			// 
			m_optIndividualDate.Location = new System.Drawing.Point(16, 64);
			m_optIndividualDate.Name = "m_optIndividualDate";
			m_optIndividualDate.Size = new System.Drawing.Size(260, 16);
			m_optIndividualDate.TabIndex = 9;
			m_optIndividualDate.Text = ResourceHandler.GetValue("ArchiveReport.Individual",Globals.GetInstance().Culture);
			m_optIndividualDate.Click += new System.EventHandler(m_optIndividualDate_Click);
			m_optIndividualDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_optIndividualDate.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// 
			// m_optEvaluationMonth
			//
			m_optEvaluationMonth.Location = new System.Drawing.Point(16, 32);
			m_optEvaluationMonth.Name = "m_optEvaluationMonth";
			m_optEvaluationMonth.Size = new System.Drawing.Size(260, 16);
			m_optEvaluationMonth.TabIndex = 6;
			m_optEvaluationMonth.Text = ResourceHandler.GetValue("ArchiveReport.PeriodEvaluationMonth",Globals.GetInstance().Culture);
			m_optEvaluationMonth.Click += new System.EventHandler(m_optEvaluationMonth_Click);
			m_optEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_optEvaluationMonth.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];

			// 
			// m_grpArchiveList
			// 
			m_grpArchiveList.Controls.Add(m_lvwArchiveList);
			m_grpArchiveList.Controls.Add(m_optNone);
			m_grpArchiveList.Controls.Add(m_optIndividual);
			m_grpArchiveList.Controls.Add(m_optAll);
			
			m_grpArchiveList.Location = new System.Drawing.Point(303, 8);
			m_grpArchiveList.Name = "m_grpArchiveList";
			m_grpArchiveList.Size = new System.Drawing.Size(312, 382);
			
			m_grpArchiveList.TabStop = false;
			m_grpArchiveList.Text = ResourceHandler.GetValue("ArchiveReport.ArchiveDrvList",Globals.GetInstance().Culture);

			// 
			// m_lvwArchiveList
			// 
			m_lvwArchiveList.CheckBoxes = true;

			item0.StateImageIndex = 0;
			m_lvwArchiveList.Items.AddRange(new ListViewItem[] {
																   item0});
			m_lvwArchiveList.Location = new System.Drawing.Point(8, 56);
			m_lvwArchiveList.Name = "m_lvwArchiveList";
			m_lvwArchiveList.Size = new System.Drawing.Size(296, 320);
			m_lvwArchiveList.TabIndex = 4;
			// The Details view is needed for the column headers that LoadParameters adds to appear
			// at all.
			m_lvwArchiveList.View = System.Windows.Forms.View.Details;
			
			m_lvwArchiveList.ColumnClick+=new ColumnClickEventHandler(m_lvwArchiveList_ColumnClicked);
			// With a sorter assigned, the list stays sorted by whatever the sorter last held,
			// including when FillListView adds items.
			m_lvwArchiveList.ListViewItemSorter = m_LogFileListColumnSorter;
			
			columnHeader.Width =  21;
			m_optNone.Location = new System.Drawing.Point(216, 24);
			m_optNone.Name = "m_optNone";
			m_optNone.Size = new System.Drawing.Size(92, 20);
			m_optNone.TabIndex = 16;
			m_optNone.Text = ResourceHandler.GetValue("ArchiveReport.None",Globals.GetInstance().Culture);
			// The selection options react to Click, so their handlers run when the user clicks
			// them. Assigning Checked in code, as LoadParameters and AttachToContentPanel do, does
			// not run them.
			m_optNone.Click += new System.EventHandler(this.m_optNone_Click);
			
			m_optIndividual.Location = new System.Drawing.Point(116, 24);
			m_optIndividual.Name = "m_optIndividual";
			m_optIndividual.Size = new System.Drawing.Size(100, 20);
			m_optIndividual.TabIndex = 15;
			m_optIndividual.Text = ResourceHandler.GetValue("ArchiveReport.Individual",Globals.GetInstance().Culture);
			m_optIndividual.Click += new System.EventHandler(this.m_optIndividual_Click);
			
			m_optAll.Location = new System.Drawing.Point(16, 24);
			m_optAll.Name = "m_optAll";
			m_optAll.Size = new System.Drawing.Size(100, 20);
			m_optAll.TabIndex = 14;
			m_optAll.Text = ResourceHandler.GetValue("ArchiveReport.All",Globals.GetInstance().Culture);
			m_optAll.Click += new System.EventHandler(this.m_optAll_Click);
			// 
			// m_grpReportSelection
			// 
			m_grpReportSelection.Controls.Add(m_cboArcReportType);
			m_grpReportSelection.Location = new System.Drawing.Point(1, 8);
			m_grpReportSelection.Name = "m_grpReportSelection";
			m_grpReportSelection.Size = new System.Drawing.Size(296, 64);
			
			m_grpReportSelection.Text = ResourceHandler.GetValue("ArchiveReport.ReportSelection",Globals.GetInstance().Culture);
			
			m_grpReportSelection.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))); 
			m_grpReportSelection.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			
			m_grpReportSelection.TabIndex=0;

			// 
			// m_cboArcReportType
			// 
			m_cboArcReportType.Location = new System.Drawing.Point(16, 24);
			m_cboArcReportType.Name = "m_cboArcReportType";
			m_cboArcReportType.Size = new System.Drawing.Size(264, 21);
			m_cboArcReportType.TabIndex = 6;
			m_cboArcReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// Each change of report type saves the checked names and reloads the list. The report
			// type decides whether drivers or vehicles are listed.
			m_cboArcReportType.SelectedIndexChanged += new System.EventHandler(this.m_cboArcReportType_SelectedIndexChanged);
			// 
			// UIArchiveListReports
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(804, 585);
			this.Controls.Add(panelContent);
			this.Controls.Add(panelContentNavBar);
			this.Controls.Add(panelCountryIdentifier);
			this.Name = "UIArchiveListReports";
			this.Text = ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture);
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			// The Load handler moves the three panels to fixed positions, overriding the Location
			// values set above.
			this.Load += new System.EventHandler(this.MainWindow_Load);
			panelCountryIdentifier.ResumeLayout(false);
			panelContentNavBar.ResumeLayout(false);
			panelContent.ResumeLayout(false);
			panelContentSubPanel.ResumeLayout(false);
			m_grpTimePeriod.ResumeLayout(false);
			m_grpArchiveList.ResumeLayout(false);
			m_grpReportSelection.ResumeLayout(false);
			this.ResumeLayout(false);
			// The primary screen's size is used to scale the content panel from a design size of
			// 800 by 600. For example, a 1024 by 768 screen gives factors of 1.28 and 1.28.
			float   width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			float   height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			// Selects the help topic stored under "AP4" for this screen.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["AP4"]);
			// LoadParameters runs before Scale, so the column widths it scales by width/800 are
			// then scaled again along with the panel. For example, at 1024 wide, a 140 px column
			// becomes 179 px in LoadParameters and is then scaled again.
			LoadParameters();
			panelContent.Scale(new SizeF(width/800, height/600));
		}

		#region "Local Methods"
		/// <summary>
		/// Resets the screen to its default state. It sets Individual selection mode and
		/// evaluation-month mode, rebuilds the list columns, fills the site and report type combos,
		/// and fills the from and to boxes with the evaluation month's first and last day. Cancel
		/// calls it again after clearing the report type items, because this method only appends to
		/// that combo.
		/// </summary>
		public void LoadParameters()
		{
			float width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			// Widths are scaled against an 800-pixel design width. For example, at 1280 wide the
			// factor is 1.6, so the 140 px column becomes 224 px and the 130 px column becomes 208
			// px.
			float scaleFactor = width / 800;
			int i = 0;
			
			// Blocks FillListView while the combos below raise their selection events. The flag is
			// set back to true at the end of this method.
			m_bFlag = false;
			m_optIndividual.Checked = true;
			m_lvwArchiveList.Enabled = true;
			// FillListView and the range calculations read the evaluation month from this field,
			// not from the text box.
			m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
			m_txtFromDate.ReadOnly = true;
			m_txtToDate.ReadOnly = true;
			// ListView.Clear removes the columns as well as the items, so repeated calls rebuild
			// the five columns instead of appending more.
			m_lvwArchiveList.Clear();
			// Column 0 holds the checkbox and stays empty, columns 1 and 2 show the first two
			// query fields, and columns 3 and 4 have zero width. Those hidden columns still carry
			// data: Preview and the CSV writers read SubItems[3].
			m_lvwArchiveList.Columns.Add("",20 ,HorizontalAlignment.Left);
			m_lvwArchiveList.Columns.Add("",(int)(140 * scaleFactor),HorizontalAlignment.Left);
			m_lvwArchiveList.Columns.Add("",(int)(130 * scaleFactor),HorizontalAlignment.Left);
			m_lvwArchiveList.Columns.Add("",0,HorizontalAlignment.Left);
			m_lvwArchiveList.Columns.Add("",0,HorizontalAlignment.Left);
			// Both branches leave the evaluation-month option checked, because the else branch
			// runs only when m_bEval is already true.
			if(m_bEval==false)
			{
				m_optEvaluationMonth.Checked=true;
			}
			else
			{
				m_optEvaluationMonth.Checked=m_bEval;
			}
			// The saved from and to dates are restored here, but the month range computed at the
			// end of this method overwrites both boxes.
			if(m_From==null)
				m_txtFromDate.Text="";
			else
				m_txtFromDate.Text=m_From;
			if(m_to==null)
				m_txtToDate.Text="";
			else
				m_txtToDate.Text=m_to;
			m_cmdFromDate.Enabled=true;
			m_cmdToDate.Enabled=true;
			
			// FillSiteCombo fills the site combo and m_SiteDS, which GetSelectedSiteCode later
			// uses to map the selected text to a site code. The value it returns is kept in
			// m_strSite.
			m_strSite						= DBGlobals.FillSiteCombo(m_cboSite,ref m_SiteDS);		

			//Report type combobox
			DataSet reportDS				= new DataSet();
			BOReports archiveReport			= new BOReports();
			// A return value of 0 means the report types were loaded into reportDS. Any other
			// value is an error code that ErrorHandler turns into a message.
			int retVal						= archiveReport.GetArchiveReportType(ref reportDS);
			
			if(retVal==0)
			{
                for (i = 0; i < reportDS.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; i++)
                {
                    // Each item's text is the localised resource for "ArchiveReport." plus the
                    // parameter name. FillListView and the CSV dispatch compare the combo text
                    // against these same localised names to decide which query or writer to use.
                    m_cboArcReportType.Items.Add(ResourceHandler.GetValue( "ArchiveReport."+reportDS.Tables["KT_APP_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"].ToString().Trim(), Globals.GetInstance().Culture));

                }
                // Sorting happens after the items are added, so index 0 is the alphabetically
                // first localised name. Selecting it fires SelectedIndexChanged, which saves the
                // checks and calls FillListView; that call returns early because m_bFlag is still
                // false.
                m_cboArcReportType.Sorted = true;
				m_cboArcReportType.SelectedIndex=0;
			}
			else
			{//display error message.
				MessageBox.Show(ErrorHandler.GetErrorMessage(retVal,Globals.GetInstance().Culture ),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			String date=m_strEvaluationMonthDate;
			// Turns the month text into the month's first and last day. For example, "February,
			// 2024" gives month 2 of 2024, DaysInMonth returns 29, and the range is 1 to 29
			// February 2024 in DateToString format.
			DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
			int fmonth=MyDateTime.Month;
			int fyear=MyDateTime.Year;
			int finaldate=DateTime.DaysInMonth(fyear,fmonth);
			DateTime newfirstdate=new DateTime(fyear,fmonth,1);
			DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
			endDate=CommonFunctions.DateToString(newlastdate);
			startDate=CommonFunctions.DateToString(newfirstdate);
			m_txtFromDate.Text=startDate;
			m_txtToDate.Text=endDate;
			
			// From here on, handlers that call FillListView actually run the query.
			m_bFlag = true;

		}

		/// <summary>
		/// Reloads the list for the current site, period and report type, then reapplies the All
		/// option and the saved checked names. The whole method is a no-op until LoadParameters has
		/// finished. Any exception, such as date text that does not parse, is caught here and shown
		/// as the no-data message.
		/// </summary>
		public void FillListView()
		{
			try
			{
				if(m_bFlag == true)
				{
				int retVal=0;
				// When no evaluation month is stored yet, this call only copies it from Globals
				// and runs no query. A later call does the fill.
				if(m_strEvaluationMonthDate==null)
				{
					m_strEvaluationMonthDate=Globals.GetInstance().EvaluationMonth;
				}
				else
				{
				
					m_lvwArchiveList.Items.Clear();
				    // Column 2 is always headed with the last-download text, whichever report type
				    // is chosen.
				    m_lvwArchiveList.Columns[2].Text = ResourceHandler.GetValue("Archive.LastDownload",Globals.GetInstance().Culture);


					BOReports archivedriverList		= new BOReports();
					string siteID					= null;

					// Maps the site combo selection to its code through m_SiteDS. The code is
					// stored in m_iSiteID together with the visible name.
					siteID = DBGlobals.GetSelectedSiteCode(m_cboSite,m_SiteDS);


					m_strSiteName=m_cboSite.Text;
					m_iSiteID=siteID;

					// These locals hide the static startDate and endDate, so filling the list
					// never changes the range that Preview and the CSV writers use.
					string startDate				= null;
					string endDate					= null;
					SqlDataReader reader			= null;

					if (m_optEvaluationMonth.Checked == true)
					{
						String date=m_strEvaluationMonthDate;
						DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
						int fmonth=MyDateTime.Month;
						int fyear=MyDateTime.Year;
						int finaldate=DateTime.DaysInMonth(fyear,fmonth);
						DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);
						DateTime newfirstdate=new DateTime(fyear,fmonth,1);
						
						endDate=CommonFunctions.DateToString(newlastdate);
						startDate=CommonFunctions.DateToString(newfirstdate);
					}
					else
					{
						// In individual-date mode the range comes from the box texts, parsed with
						// Convert.ToDateTime in the current culture. Text that does not parse
						// throws and ends in the no-data message.
						String fromDateText = m_txtFromDate.Text;
						String toDateText = m_txtToDate.Text;
						DateTime fromDate = Convert.ToDateTime(fromDateText);
						DateTime toDate = Convert.ToDateTime(toDateText);
						startDate=CommonFunctions.DateToString(fromDate);
						endDate=CommonFunctions.DateToString(toDate);
						
					}
					// strRptName keeps the combo text as of this fill. The two gap-overview
					// branches of the CSV dispatch compare this value rather than the combo
					// itself.
					strRptName = m_cboArcReportType.Text;
					String arcrptname1 = ResourceHandler.GetValue("ArchiveReport.DriverCardRetrievalProtocol", Globals.GetInstance().Culture);
					String arcrptname2 = ResourceHandler.GetValue("ArchiveReport.DriverCardArchiveSummary",Globals.GetInstance().Culture);
					String arcrptname3 = ResourceHandler.GetValue("ArchiveReport.DriverCardDownloadReminder",Globals.GetInstance().Culture);
					String arcrptname4 = ResourceHandler.GetValue("ArchiveReport.DriverCardGapOverView",Globals.GetInstance().Culture);

					String arcrptname5 = ResourceHandler.GetValue("ArchiveReport.VehicleUnitRetrievalProtocol", Globals.GetInstance().Culture);
					String arcrptname6 = ResourceHandler.GetValue("ArchiveReport.VehicleUnitArchiveSummary",Globals.GetInstance().Culture);
					String arcrptname7= ResourceHandler.GetValue("ArchiveReport.VehicleUnitDownloadReminder",Globals.GetInstance().Culture);
					String arcrptname8 = ResourceHandler.GetValue("ArchiveReport.VehicleUnitGapOverview",Globals.GetInstance().Culture);

					// Any of the four driver-card reports lists drivers, with column 1 headed as
					// driver name.
					if(strRptName.Equals(arcrptname1)||strRptName.Equals(arcrptname2)||strRptName.Equals(arcrptname3)||strRptName.Equals(arcrptname4))  
					{

						retVal = archivedriverList.GetArcDriverList(startDate, endDate,siteID, ref reader);
						m_lvwArchiveList.Columns[1].Text = ResourceHandler.GetValue("ArchiveReports.DriverName",Globals.GetInstance().Culture);
						m_grpArchiveList.Text = ResourceHandler.GetValue("ArchiveReport.ArchiveDrvList",Globals.GetInstance().Culture);
					}	
					else if(strRptName.Equals(arcrptname8) || strRptName.Equals(arcrptname7))
					{
						retVal = archivedriverList.GetArcVehicleList(startDate, endDate,siteID, ref reader);
						m_lvwArchiveList.Columns[1].Text = ResourceHandler.GetValue("ArchiveReports.VehicleRegistration",Globals.GetInstance().Culture);
						m_grpArchiveList.Text = ResourceHandler.GetValue("ArchiveReport.ArchiveVehList",Globals.GetInstance().Culture);
					}							 
					else
					{									
						retVal = archivedriverList.GetArcVehicleListOther(startDate, endDate,siteID, ref reader);
						m_lvwArchiveList.Columns[1].Text = ResourceHandler.GetValue("ArchiveReports.VehicleRegistration",Globals.GetInstance().Culture);
						m_grpArchiveList.Text = ResourceHandler.GetValue("ArchiveReport.ArchiveVehList",Globals.GetInstance().Culture);

					}
					if(retVal== 0)
					{
						// Each row becomes an array one longer than the field count, with index 0
						// left null for the checkbox column. For example, 4 reader fields fill
						// indexes 1 to 4 of a 5-element array, so reader field 0 appears as
						// SubItems[1].
						int fCount = reader.FieldCount;
						int i = 0;
						while(reader.Read())
						{
							string[] item1 = new string[fCount+1];
							for(int counter = 0; counter < fCount; counter++)
							{
								// DateTime values are formatted through DateToString so they match
								// the format used elsewhere on the screen. Every other value uses
								// ToString, which gives an empty string for DBNull.
								if(reader[counter].GetType().Equals(typeof(System.DateTime)))
									item1[counter+1] = CommonFunctions.DateToString(System.Convert.ToDateTime(reader[counter]));
								else
									item1[counter+1] = reader[counter].ToString();
							}

							ListViewItem item2 = new ListViewItem(item1, -1);

							m_lvwArchiveList.Items.Add(item2);
							i++;
						}
					}
					else
					{
						// A non-zero return leaves the list empty and skips the All handling and
						// the re-checking below.
						return;
					}
					reader.Close();
					// With All selected, every loaded row is checked and the list is disabled, so
					// the user cannot uncheck rows.
					if(m_optAll.Checked==true)
					{
						int count1 = m_lvwArchiveList.Items.Count;
						for(int i = 0; i<count1;i++)
						{
							m_lvwArchiveList.Items[i].Checked=true;
						}
						m_lvwArchiveList.BackColor=Color.White;
						m_lvwArchiveList.Enabled=false;
					} 
				}
				// Re-checks rows whose trimmed column-1 text equals one of the comma-separated
				// saved names. For example, "AB-1,CD-2" re-checks the rows showing AB-1 and CD-2,
				// if they are still in the new result.
				if(!string.IsNullOrEmpty(strSelectedArchive))
				{
					char[] splitter = {','};
					string[] Arr=null;
					Arr=strSelectedArchive.Split(splitter);
					if(Arr.Length>0)
					{
						for(int i=0;i<Arr.Length;i++)
						{
							for(int j=0;j<m_lvwArchiveList.Items.Count;j++)
							{
								if(m_lvwArchiveList.Items[j].SubItems[1].Text.Trim().Equals(Arr[i].ToString().Trim()))
								{
									m_lvwArchiveList.Items[j].Checked = true;
									// The break stops at the first row with that name, so if two
									// rows show the same text only the earlier one is re-checked.
									break;
								}
							}
						}
					}
				}
					
            }
			}
			catch (Exception)
			{
				MessageBox.Show(ResourceHandler.GetValue("ArchiveReports.NoData",Globals.GetInstance().Culture ), 
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				
			}

		}
		#endregion "Local Methods"

		#region "Event handlers"

		/// <summary>
		/// Moves the three panels to fixed coordinates and reapplies their colours when the form
		/// loads. These values override the locations set in the constructor.
		/// </summary>
		private void MainWindow_Load(object sender, System.EventArgs e)
		{

			panelContentNavBar.AutoScroll	= false;
			panelContent.AutoScroll			= true;

			panelCountryIdentifier.Left		= 144;
			panelContentNavBar.Left			= 144;
			panelContent.Left				= 144;
			
			panelCountryIdentifier.Top		= 54;
			panelContentNavBar.Top			= 90;
			panelContent.Top				= 144;

			panelContentNavBar.Height		= 54;


			panelCountryIdentifier.BackColor= Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
            panelContentNavBar.BackColor = Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
            panelContent.BackColor = Color.FromArgb(((System.Byte)(214)), ((System.Byte)(211)), ((System.Byte)(206)));

		}

		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Resets the screen to the state LoadParameters produces, but keeps the chosen report
			// type. The item list is cleared first because LoadParameters appends report types
			// rather than replacing them.
			HtGlobal.Clear();
			strRptName	= m_cboArcReportType.Text;
			m_cboArcReportType.Items.Clear();
			// Emptying the saved names means the FillListView below checks nothing beyond what the
			// All option sets.
			strSelectedArchive = string.Empty;
			LoadParameters();
			// Assigning the saved text to the DropDownList combo selects that item again when it
			// is still listed. If that changes the selected index, SelectedIndexChanged also
			// refreshes the list before the explicit FillListView call.
			m_cboArcReportType.Text = strRptName;
			FillListView();

		}

		/// <summary>
		/// Lets the user pick a new evaluation month through the shared dialog. It then switches to
		/// evaluation-month mode, reloads the list and refills the from and to boxes with the new
		/// month's first and last day.
		/// </summary>
		private void m_cmdMonthValue_Click(object sender, System.EventArgs e)
		{
			// Saves the current checks before the reload, so the same drivers or vehicles stay
			// checked in the new result.
			GetSelectedVehicles();
			String date1=m_txtEvaluationMonth.Text;
			// Presets the dialog to the month currently shown, at day 1.
			dt.SetMonth(date1,1);
			dt.ShowDialog();
			String year = dt.GetYear().ToString();
			// The month name is localised through the "EvaluationMonth." resources. The text is
			// then written as name, comma, space and year.
			String month = ResourceHandler.GetValue("EvaluationMonth."+dt.GetMonthString(),Globals.GetInstance().Culture);
			
			m_txtEvaluationMonth.Text = month.Trim() + ", " + year;
            // The session value is replaced only when the session already holds an evaluation
            // month entry; the key is never added here.
            if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
            {
                Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
            }
			m_strEvaluationMonthDate=m_txtEvaluationMonth.Text;
			
			m_optEvaluationMonth.Checked = true;
			m_optIndividualDate.Checked = false;
			// Both boxes are blanked here and refilled with the month range at the end of this
			// method.
			m_txtFromDate.Text="";
			m_txtToDate.Text="";
			m_cmdFromDate.Enabled=true;
			m_cmdToDate.Enabled=true;	
			FillListView();
			
			if(m_optAll.Checked==true)
			{
				int count11=m_lvwArchiveList.Items.Count;
				for(int i=0;i<count11;i++)
				{
					m_lvwArchiveList.Items[i].Checked=true;
				}
				m_lvwArchiveList.BackColor=Color.White;
				m_lvwArchiveList.Enabled=false;
			}
			
			// For example, if the new month is April 2025, DaysInMonth returns 30 and the boxes
			// become 1 and 30 April 2025 in DateToString format.
			String date=m_strEvaluationMonthDate;
			DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
			int fmonth=MyDateTime.Month;
			int fyear=MyDateTime.Year;
			int finaldate=DateTime.DaysInMonth(fyear,fmonth);
			DateTime newfirstdate=new DateTime(fyear,fmonth,1);
			DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
			endDate=CommonFunctions.DateToString(newlastdate);
			startDate=CommonFunctions.DateToString(newfirstdate);
			m_txtFromDate.Text=startDate;
			m_txtToDate.Text=endDate;
		}

		/// <summary>
		/// Saves the checked names before reloading, because a different report type can switch the
		/// list between drivers and vehicles. Names that are not in the new list are simply not
		/// re-checked.
		/// </summary>
		private void m_cboArcReportType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			m_strSelectedType = m_cboArcReportType.Text;
			FillListView();
		}

		/// <summary>
		/// Checks every row and disables the list. FillListView and the other handlers repeat this
		/// after each reload while All stays selected.
		/// </summary>
		private void m_optAll_Click(object sender, System.EventArgs e)
		{
			int count = m_lvwArchiveList.Items.Count;
			for(int i = 0; i<count;i++)
			{
								m_lvwArchiveList.Items[i].Checked=true;
			}
			m_lvwArchiveList.BackColor=Color.White;
			m_lvwArchiveList.Enabled=false;
		}

		private void m_optIndividual_Click(object sender, System.EventArgs e)
		{
			// Only re-enables the list; the current checks are kept.
			m_lvwArchiveList.Enabled=true;
		}

		private void m_optNone_Click(object sender, System.EventArgs e)
		{
			// Unchecks every row, disables the list and empties the saved names, so the next
			// reload re-checks nothing.
			int count1 = m_lvwArchiveList.Items.Count;
			for(int i = 0; i<count1;i++)
			{
				m_lvwArchiveList.Items[i].Checked=false;
			}
			m_lvwArchiveList.Enabled=false;
			strSelectedArchive = string.Empty;
		}

		/// <summary>
		/// Switches to evaluation-month mode: the boxes become read-only, the list is reloaded for
		/// the month, and the boxes are refilled with its first and last day.
		/// </summary>
		private void m_optEvaluationMonth_Click(object sender, System.EventArgs e)
		{
			// The checks are saved before the reload so they survive it.
			GetSelectedVehicles();
			m_txtFromDate.ReadOnly = true;
			m_txtToDate.ReadOnly = true;
			
			FillListView();
			if(m_optAll.Checked==true)
			{
				int count11=m_lvwArchiveList.Items.Count;
				for(int i=0;i<count11;i++)
				{
					m_lvwArchiveList.Items[i].Checked=true;
				}
				// Unlike the other All branches, this one does not reset the list's back colour.
				m_lvwArchiveList.Enabled=false;
			}
			String date=m_strEvaluationMonthDate;
			DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
			int fmonth=MyDateTime.Month;
			int fyear=MyDateTime.Year;
			int finaldate=DateTime.DaysInMonth(fyear,fmonth);
			DateTime newfirstdate=new DateTime(fyear,fmonth,1);
			DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
			endDate=CommonFunctions.DateToString(newlastdate);
			startDate=CommonFunctions.DateToString(newfirstdate);
			m_txtFromDate.Text=startDate;
			m_txtToDate.Text=endDate;
		}

		/// <summary>
		/// Switches to an individual range and presets it to the whole month before the evaluation
		/// month. The range is stored in m_strDateFrom and m_strDateTo, and the list is reloaded.
		/// </summary>
		private void m_optIndividualDate_Click(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			if(m_cmdFromDate.Enabled==false) 
			{
				m_cmdFromDate.Enabled=true;
				m_cmdToDate.Enabled=true;
				
			}
			m_strEvaluationMonthDate=m_txtEvaluationMonth.Text;
			DateTime MyDateTime=CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);
			// The month before January wraps to December of the previous year. For example,
			// "January, 2024" gives fmonth 0, which becomes 12 with year 2023, so the range is 1
			// to 31 December 2023.
			int fmonth=MyDateTime.Month-1;
			int fyear=MyDateTime.Year;
			if(fmonth==0)
			{
				fmonth=12;
				fyear=fyear-1;
			}
			int finaldate=DateTime.DaysInMonth(fyear,fmonth);
			DateTime newfirstdate=new DateTime(fyear,fmonth,1);
			DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
			// These boxes use ToShortDateString in the current culture, whereas the
			// evaluation-month paths use DateToString. FillListView reads both formats with
			// Convert.ToDateTime.
			m_txtFromDate.Text=newfirstdate.ToShortDateString();
			m_txtToDate.Text=newlastdate.ToShortDateString();
			// Preview and the CSV writers take the individual range from these fields, not from
			// the boxes.
			m_strDateTo=m_txtToDate.Text;
			m_strDateFrom=m_txtFromDate.Text;
			m_txtFromDate.Focus();
			FillListView();
		}

		/// <summary>
		/// Lets the user pick the start of an individual range. When a to-date is already present,
		/// it checks the order of the two dates and reloads the list.
		/// </summary>
		private void m_cmdFromDate_Click(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			m_optIndividualDate.Checked = true;
			m_optEvaluationMonth.Checked = false;
			DateDialog dt = new DateDialog();
			String date=m_txtFromDate.Text;
			// The current from text is parsed with StringToDate so that the dialog opens on that
			// day.
			DateTime MyDateTime=CommonFunctions.StringToDate(date);
			int month=MyDateTime.Month;
			int year=MyDateTime.Year;
			int date1=MyDateTime.Day;
			String monthName = CommonFunctions.GetMonthName(month);
			monthName =monthName +","+Convert.ToString(year);
			dt.SetMonth(monthName,date1);
			dt.ShowDialog();

			// GetDate returns an empty string when no date was taken, and then the box keeps its
			// previous text.
			date= dt.GetDate(CommonFunctions.GetCurrentDateFormat());
			if (date != "")
			{

				m_txtFromDate.Text = date;
			}
			if( m_txtFromDate.Text == null)
			{
				MessageBox.Show(ResourceHandler.GetValue("ArchiveReports.SelectDate",Globals.GetInstance().Culture ),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else
			{
				m_strDateFrom=m_txtFromDate.Text;
				// With no to-date yet, only the from-date is stored and the list is not reloaded.
				if(m_txtToDate.Text != "")
				{
					m_strDateTo = m_txtToDate.Text;
					m_lvwArchiveList.Items.Clear();
					DateTime fromFirstDate=CommonFunctions.StringToDate(m_strDateFrom);
					DateTime toSecondDate=CommonFunctions.StringToDate(m_strDateTo);
					// A start after the end is rejected. For example, from 15 March and to 10
					// March shows the validation message, blanks the to-date and leaves the list
					// cleared.
					if(fromFirstDate>toSecondDate)
					{
						MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.validateDate",Globals.GetInstance().Culture ),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
						m_txtToDate.Text="";
						m_txtToDate.Focus();
					}
					else
					{
					

						FillListView();
						if(m_optAll.Checked==true)
						{
							int count11=m_lvwArchiveList.Items.Count;
							for(int i=0;i<count11;i++)
							{
								m_lvwArchiveList.Items[i].Checked=true;
							}
							m_lvwArchiveList.BackColor=Color.White;
							m_lvwArchiveList.Enabled=false;
						}
					}
				}
			}
		}
		/// <summary>
		/// Reloads the list for the newly selected site, then reapplies the All option.
		/// </summary>
		private void m_cboSite_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			FillListView();
			if(m_optAll.Checked==true)
			{
				int count11=m_lvwArchiveList.Items.Count;
				for(int i=0;i<count11;i++)
				{
					m_lvwArchiveList.Items[i].Checked=true;
				}
				m_lvwArchiveList.BackColor=Color.White;
				m_lvwArchiveList.Enabled=false;
			}
		}

		/// <summary>
		/// Stores the current choices in the static snapshot, works out the reporting range,
		/// collects the checked rows and opens the report screen in the host panels. With nothing
		/// checked it shows the selection message instead. Any exception is logged, and a generic
		/// report error is shown.
		/// </summary>
		private void m_cmdPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				HtGlobal.Clear();
				// These values are read back by LoadParameters and AttachToContentPanel in the
				// next instance of this screen.
				m_strType = m_cboArcReportType.Text;
				m_bEval = m_optEvaluationMonth.Checked;
				m_bInd = m_optIndividualDate.Checked;
				m_From = m_txtFromDate.Text;
				m_to = m_txtToDate.Text;
				m_bAll = m_optAll.Checked;
				m_strSite = m_cboSite.Text;
				m_bNone = m_optNone.Checked;
				m_bIndCheck = m_optIndividual.Checked;
				m_strEval = m_txtEvaluationMonth.Text;

				// In evaluation-month mode the range is recomputed from the stored month, as in
				// LoadParameters.
				if(m_optEvaluationMonth.Checked==true)
				{
				String date=m_strEvaluationMonthDate;
				DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
				int fmonth=MyDateTime.Month;
				int fyear=MyDateTime.Year;
				int finaldate=DateTime.DaysInMonth(fyear,fmonth);
				DateTime newfirstdate=new DateTime(fyear,fmonth,1);
				DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
				endDate=CommonFunctions.DateToString(newlastdate);
				startDate=CommonFunctions.DateToString(newfirstdate);
					

				}
				else
				{
					// Otherwise the range is whatever the date pickers or the individual-date
					// option last stored. Both fields stay null if neither has run since the
					// process started.
					endDate= m_strDateTo;
					startDate= m_strDateFrom;
				}

				m_strSelectedType= m_cboArcReportType.Text;


				strArchiveList = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveListDate = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveCode = new String[this.m_lvwArchiveList.CheckedItems.Count];
				int i = 0;

				System.Collections.IEnumerator myEnumerator = this.m_lvwArchiveList.CheckedIndices.GetEnumerator();
				while ( myEnumerator.MoveNext() )
				{
					int indexChecked = (int) myEnumerator.Current;

					// Preview takes the hidden column 3 as the archive list and the visible name
					// in column 1 as the archive code. The CSV dispatch fills the same two arrays
					// the other way round.
					strArchiveList[i] = m_lvwArchiveList.Items[indexChecked].SubItems[3].Text;
					strArchiveCode[i] = m_lvwArchiveList.Items[indexChecked].SubItems[1].Text;
					i++;
				}//while

				m_strTypeOfReport = m_cboArcReportType.Text;
				if(strArchiveList.Length == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.selection",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,MessageBoxButtons.OK,MessageBoxIcon.Error);

				}
				else
				{
					// The report screen attaches to the host panels that AttachToContentPanel
					// recorded for this form. It reads the static arrays, range and type set
					// above.
					UIArchiveCrystalReport archiveCrystalRpt = new UIArchiveCrystalReport();
					if(m_status == true)
					{
						archiveCrystalRpt.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
					}
					else
					{
						Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["AP4"]);
					}
				}
					
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"m_cmdPreview_Click","UIArchiveListReports");
			}
			// The cursor is reset on every path, including after a caught exception.
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Lets the user pick the end of an individual range, but only once a from-date exists. It
		/// validates the order of the two dates and reloads the list.
		/// </summary>
		private void m_cmdToDate_Click(object sender, System.EventArgs e)
		{
			GetSelectedVehicles();
			m_optIndividualDate.Checked = true;
			m_optEvaluationMonth.Checked = false;
			if(m_txtFromDate.Text != "")
			{
				DateDialog dt = new DateDialog();
				String date=m_txtToDate.Text;
				// The dialog opens on the current to-date, or on the from-date when no to-date has
				// been chosen yet.
				if(m_txtToDate.Text=="")
				{
					date =m_txtFromDate.Text;
				}
				DateTime MyDateTime=CommonFunctions.StringToDate(date);
				int month=MyDateTime.Month;
				int year=MyDateTime.Year;
				int date1=MyDateTime.Day;
				String monthName = CommonFunctions.GetMonthName(month);
				monthName =monthName +","+Convert.ToString(year);
				dt.SetMonth(monthName,date1);
				dt.ShowDialog();

				try
				{
					m_strDateFrom = m_txtFromDate.Text;
					// The from-date is parsed with Convert.ToDateTime in the current culture, and
					// the to-date with StringToDate. A parse failure lands in the catch below and
					// shows the report error.
					DateTime fromFirstDate=Convert.ToDateTime(m_strDateFrom);
					date= dt.GetDate(CommonFunctions.GetCurrentDateFormat());
					if (date != "")
					{
						m_txtToDate.Text = date;
					}
					// An empty box here means no to-date was chosen, so nothing is validated or
					// reloaded.
					if( m_txtToDate.Text == "")
					{
						m_txtToDate.Text="";
						return;
					}
					else
					{
						m_strDateTo = m_txtToDate.Text;
						DateTime toSecondDate=CommonFunctions.StringToDate(m_strDateTo);
						// For example, from 20 May and to 5 May fails this check: the to-date is
						// blanked and focused, and the list keeps its old rows.
						if(fromFirstDate>toSecondDate)
						{
							MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.validateDate",Globals.GetInstance().Culture ),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
							m_txtToDate.Text="";
							m_txtToDate.Focus();
						}
						else
						{

							FillListView();
							if(m_optAll.Checked==true)
							{
								int count11=m_lvwArchiveList.Items.Count;
								for(int i=0;i<count11;i++)
								{
									m_lvwArchiveList.Items[i].Checked=true;
								}
								m_lvwArchiveList.BackColor=Color.White;
								m_lvwArchiveList.Enabled=false;
							}
						}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+ ex.Message,"m_cmdToDate_Click","UIArchiveListReports");
				}
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("ArchiveReports.DateFirst",Globals.GetInstance().Culture ), 
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Collects the checked rows and the range, then chooses a writer by comparing the report
		/// type text with the localised report names. The driver-card retrieval protocol is written
		/// inline. Exceptions are only logged, with no message to the user.
		/// </summary>
		private void m_cmdGenerateCSV_Click(object sender, System.EventArgs e)
		{
			try
			{
				HtGlobal.Clear();
				String moduleName = ResourceHandler.GetValue("ArchiveReport.DriverCardDownloadReminder",Globals.GetInstance().Culture);
				String moduleName1 = ResourceHandler.GetValue("ArchiveReport.VehicleUnitDownloadReminder",Globals.GetInstance().Culture);

				String moduleName2 = ResourceHandler.GetValue("ArchiveReport.VehicleUnitArchiveSummary",Globals.GetInstance().Culture);
				// The separator comes from the FieldSeperator setting, trimmed. "Tab" becomes a
				// tab character and any other value is used as is; each writer later switches to a
				// comma when the .csv filter is chosen.
				String strField = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				strField = strField.Trim();
				switch(strField)
				{
					case("Tab"):
					{
						strField="\t";
						break;
					}
				}
					
				String selectedReportType	= m_cboArcReportType.Text;
				// An empty or missing export directory setting falls back to the Export folder
				// under the registry root. It is only used as the save dialog's starting folder.
				String dirName=Convert.ToString(Globals.GetInstance().Settings["DirArchiveReport"]);
				if(dirName=="" || dirName==null)
					dirName=RegistryHandler.GetKiscanRoot() + "\\Export";
				
				strArchiveList = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveListDate = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveCode = new String[this.m_lvwArchiveList.CheckedItems.Count];
				int i = 0;

				System.Collections.IEnumerator myEnumerator = this.m_lvwArchiveList.CheckedIndices.GetEnumerator();
				while ( myEnumerator.MoveNext() )
				{
					int indexChecked = (int) myEnumerator.Current;
					// Here the visible name in column 1 becomes the archive list and hidden column
					// 3 becomes the archive code. The retrieval-protocol, archive-summary and gap
					// writers below receive strArchiveCode filled this way.
					strArchiveList[i] = m_lvwArchiveList.Items[indexChecked].SubItems[1].Text;
					strArchiveCode[i] = m_lvwArchiveList.Items[indexChecked].SubItems[3].Text;
					i++;
				}//while
				// Uses the same range rule as Preview: the month's first and last day, or the
				// stored individual dates.
				if(m_optEvaluationMonth.Checked==true)
				{
					String date=m_strEvaluationMonthDate;
					DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
					int fmonth=MyDateTime.Month;
					int fyear=MyDateTime.Year;
					int finaldate=DateTime.DaysInMonth(fyear,fmonth);
					DateTime newfirstdate=new DateTime(fyear,fmonth,1);
					DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
					endDate=CommonFunctions.DateToString(newlastdate);
					startDate=CommonFunctions.DateToString(newfirstdate);
				}
				else
				{
					startDate = m_strDateFrom;
					endDate = m_strDateTo;
				}
				// No checked row stops here with the selection message. Otherwise the first
				// matching report name decides the writer, and a type matching none of the names
				// writes nothing.
				if(strArchiveList.Length==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.selection",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				else if(selectedReportType.Equals(moduleName))
				{
					DriverDownloadReminderCSV(strField,dirName);
				}
				else if(selectedReportType.Equals(moduleName1))
				{
					VehicleDownloadReminderCSV(strField,dirName);
				}
				else if(selectedReportType.Equals(moduleName2))
				{
					VehicleArchiveSummaryCSV(strField, dirName);
				}
				
				else if(selectedReportType.Equals(ResourceHandler.GetValue("ArchiveReport.VehicleUnitRetrievalProtocol", Globals.GetInstance().Culture)))
				{
					VURetrievalPCSV(dirName , strField, startDate, endDate, strArchiveCode, m_iSiteID, selectedReportType);
				}
				else if(strRptName.Equals(ResourceHandler.GetValue("ArchiveReport.DriverCardGapOverView",Globals.GetInstance().Culture)))
				{
					DriverCardDownloadGapCSV(startDate, endDate, strArchiveCode, m_iSiteID, dirName);
				}
				else if(strRptName.Equals(ResourceHandler.GetValue("ArchiveReport.VehicleUnitGapOverview",Globals.GetInstance().Culture)))
				{
					VehicleUnitGapCSV(startDate, endDate, strArchiveCode, m_iSiteID, dirName);
				}
				else if(selectedReportType.Equals(ResourceHandler.GetValue("ArchiveReport.DriverCardArchiveSummary",Globals.GetInstance().Culture)))
				{
					DCArchiveSummaryCSV(dirName , strField, startDate, endDate, strArchiveCode, m_iSiteID, selectedReportType);
				}
				else if(selectedReportType.Equals(ResourceHandler.GetValue("ArchiveReport.DriverCardRetrievalProtocol",Globals.GetInstance().Culture)))
				{
					SaveFileDialog saveFileDialog1 = new SaveFileDialog();
					saveFileDialog1.InitialDirectory = dirName;
					// Filter index 1 is .txt and keeps the configured separator; index 2 is .csv
					// and switches to a comma. FilterIndex is 1-based.
					saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
					saveFileDialog1.FilterIndex = 1;
					saveFileDialog1.RestoreDirectory = true;
					StreamWriter w = null;
				
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					int index = saveFileDialog1.FilterIndex;
					
					if(index == 2)
					{
						strField="," ;
					}

					try
					{
						// The file is overwritten, not appended, and is written as UTF-8. Any
						// failure to open it shows the file-already-open message and stops.
						w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
					}
						
					catch(Exception ex)
					{
						Cursor.Current = Cursors.Default;				
						Logger.GetInstance().Log("Error: "+ex.Message, "DriverCardRetrievalProtocolCSV", "UIArchiveListReportsModule.cs");
						MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
						return;
					}

					BOReports  boArchive = new BOReports();

					DataSet archiveDataSet = new dsDCRetrP();
					//write headers of csv
					boArchive.WriteCSVHeadersArchDriver(strField,selectedReportType, ref w);
					// The header is written before the data is fetched. If no rows come back, the
					// message is shown and the method returns.
					if(strArchiveList.Length > 0)
					{
						// go generate data set //
						int generateDataSetReturnValue = boArchive.GetDriverRetrievalP(startDate, endDate, strArchiveCode,ref archiveDataSet,m_iSiteID);
					
						if(generateDataSetReturnValue == 0)
						{
							// The blank line after the header is written only when there are rows.
							if(archiveDataSet.Tables["DRV_RETRP"].Rows.Count != 0)
							{
								w.WriteLine();
							}
							else
							{
								Cursor.Current = Cursors.Default;
								MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.NoRecords",Globals.GetInstance().Culture),  
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						
							for(int j=0; j<archiveDataSet.Tables["DRV_RETRP"].Rows.Count; j++)
							{
							
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["RETR_DT"]);

								w.Write(strField);
							
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["RETR_USER"]);
								w.Write(strField);
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["DRV_SUR_NM"]);
								w.Write(strField);
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["DRV_FORE_NM"]);
								w.Write(strField);
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["DRV_CODE"]);

								w.Write(strField);
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["CARD_NM"]);

								w.Write(strField);
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["DOWN_DT"]);
				
								w.Write(strField);
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["FIRST_ACT_DT"]);

								w.Write(strField);
								{
									// A last-activity date whose year is 1900 is written as -1
									// instead of the date.
									if(((DateTime)(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["LAST_ACT_DT"])).Year == 1900)
									{
										w.Write("-1");
									}
									else
									{
										w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["LAST_ACT_DT"]);
									}
								}
								w.Write(strField);
								w.Write(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["FILE_NM"]);

								w.Write(strField);
								// kb to Mb
								String fileSize = 
									decimal.Round(Convert.ToDecimal(Convert.ToInt32(archiveDataSet.Tables["DRV_RETRP"].Rows[j]["FILE_SZ"].ToString())) / 1024, 2).ToString();
						               
								// File size is FILE_SZ divided by 1024 and rounded to two
								// decimals. For example, 1536 becomes "1.5".
								w.Write(fileSize);
								w.WriteLine();

							}
							w.Close();
							Cursor.Current = Cursors.Default;
							MessageBox.Show(ResourceHandler.GetValue("RetrProc.Success",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					

						}
				
						else
						{
							Cursor.Current = Cursors.Default;
							MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
				}

			}
			catch (Exception ex)
			{
				// This catch logs and resets the cursor but shows no message.
				Cursor.Current = Cursors.Default;
				Logger.GetInstance().Log("Error:"+ex.Message, "m_cmdGenerateCSV_Click", "UIArchiveListReports.cs");	
			}

		}
		/// <summary>
		/// Writes the vehicle-unit archive summary by column index rather than by name. It queries
		/// with the archive list taken from hidden column 3, skips column 1 and the last column,
		/// formats columns 4 to 11 as dates, and rounds column 13 to two decimals.
		/// </summary>
		private void VehicleArchiveSummaryCSV(String strField, String strName)
		{
			try
			{
				// The arrays are rebuilt from the list with the Preview mapping, so this writer
				// queries with the hidden column 3 values and not the values the dispatch stored.
				strArchiveList = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveListDate = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveCode = new String[this.m_lvwArchiveList.CheckedItems.Count];
				int i = 0;
				

				System.Collections.IEnumerator myEnumerator = this.m_lvwArchiveList.CheckedIndices.GetEnumerator();
				while ( myEnumerator.MoveNext() )
				{
					int indexChecked = (int) myEnumerator.Current;
					strArchiveList[i] = m_lvwArchiveList.Items[indexChecked].SubItems[3].Text;
					strArchiveCode[i] = m_lvwArchiveList.Items[indexChecked].SubItems[1].Text;
					i++;
				}//while
                DataSet dsArchive = new DataSet();

				// go generate data set //
				BOReports  boArchive = new BOReports();
				int retVal = 0;
				// The site ID text is converted to an int here, so non-numeric text throws and is
				// logged by the catch below.
				retVal = boArchive.GetAVehicleUnitArchivesummary(Convert.ToInt32(m_iSiteID),startDate, endDate, strArchiveList, ref dsArchive);
					
				// An empty result is reported before the save dialog opens, so the user is never
				// asked for a file name.
				if(dsArchive.Tables["KT_VUFILE_DETAIL"].Rows.Count==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleReports.NoData",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			

				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.InitialDirectory = strName;
				saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
				saveFileDialog1.FilterIndex = 1;
				saveFileDialog1.RestoreDirectory = true;
				
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					int index = saveFileDialog1.FilterIndex;
					
					if(index == 2)
					{
						strField="," ;
					}
					if (retVal == 0)
					{
						StreamWriter w = null;
						// create csv file
						
						try
						{
							w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
						}
						
						catch(Exception ex)
						{
							Cursor.Current = Cursors.Default;				
							Logger.GetInstance().Log("Error: "+ex.Message, "VehicleDownloadReminderCSV", "UIArchiveListReports.cs");
							MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
							return;
						}

						//write headers of csv
						boArchive.WriteCSVHeadersArchive(strField, m_cboArcReportType.Text, ref w);
						// Column positions below are fixed indexes into KT_VUFILE_DETAIL, so a
						// change in its column order changes which values are formatted or
						// skipped.
						int TotalRows = dsArchive.Tables["KT_VUFILE_DETAIL"].Rows.Count;
						int TotalColumn = dsArchive.Tables["KT_VUFILE_DETAIL"].Columns.Count;
						String fileSize = null;
						Object myFieldOffObject = null;
						for(int j = 0; j < TotalRows; j++)
						{
							// The loop stops one short of the column count, so the last column is
							// never written.
							for(int k = 0; k < TotalColumn - 1; k++)
							{
								// Columns 4 to 11 are dates. A non-null value is parsed and
								// written with DateTime.ToString in the current culture, and
								// DBNull is written as an empty field.
								if(k == 4 || k == 5 || k == 6 || k == 7 || k == 8 || k == 9 || k == 10 ||k==11)
								{
									fileSize = null;
								myFieldOffObject=   dsArchive.Tables["KT_VUFILE_DETAIL"].Rows[j][k];
									if(myFieldOffObject != System.DBNull.Value)
								{
									DateTime temp = Convert.ToDateTime(dsArchive.Tables["KT_VUFILE_DETAIL"].Rows[j][k].ToString());
									fileSize
										=CommonFunctions.DateToString(temp);
									w.Write(temp.ToString());
										w.Write(strField);
								}
								else
								{
									fileSize=dsArchive.Tables["KT_VUFILE_DETAIL"].Rows[j][k].ToString();

									w.Write(fileSize);
									w.Write(strField);
								}
								}
								else
								{
									// Column 1 is skipped, so the output has fewer fields than the
									// table; the header from WriteCSVHeadersArchive has to match
									// that.
									if(k==1)
									{
										continue;
									}
									if(k==13)
									{
										
										// Column 13 is rounded to two decimals. For example,
										// 12.3456 is written as 12.35.
										fileSize = decimal.Round(Convert.ToDecimal(dsArchive.Tables["KT_VUFILE_DETAIL"].Rows[j][k].ToString()), 2).ToString();
										
										
										
										w.Write(fileSize);
										w.Write(strField);
									}
									else
									{
										fileSize = null;
										fileSize=dsArchive.Tables["KT_VUFILE_DETAIL"].Rows[j][k].ToString();

										w.Write(fileSize);
										w.Write(strField);
									}
								
								}
								
							
							}
							// Every written field, the last included, is followed by the
							// separator, so each line ends with a separator before the newline.
							w.WriteLine();
						}

						w.Close();
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
                
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				Logger.GetInstance().Log("Error:"+ex.Message, "m_cmdGenerateCSV_Click", "UIArchiveListReports.cs");	
			}

		}

		/// <summary>
		/// Writes the driver-card gap overview in two sections: gap rows from DrvGAP, then a header
		/// line and either the SUBDrvGAP rows or a no-gap message. The separator is read from
		/// settings again here rather than taken from the dispatch.
		/// </summary>
		public void DriverCardDownloadGapCSV(string startDate, string endDate, string[] strArchiveCode, string m_iSiteID, string strName)
		{
			// With no archive codes it shows the selection message and opens no dialog.
			if(strArchiveCode.Length>0)
			{
				String strField = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
                strField = strField.Trim();
                switch(strField)
                {
                    case("Tab"):
                    {
                        strField="\t";
                        break;
                    }
                }

				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.InitialDirectory = strName;
				saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
				saveFileDialog1.FilterIndex = 1;
				saveFileDialog1.RestoreDirectory = true;
				
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					int index = saveFileDialog1.FilterIndex;
                    
					if(index == 2)
					{
						strField="," ;
					}

					StreamWriter w = null;
					// create csv file
						
					try
					{
						w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
					}
						
					catch(Exception ex)
					{
						Cursor.Current = Cursors.Default;				
						Logger.GetInstance().Log("Error: "+ex.Message, "DriverCardDownloadGapCSV", "UIArchiveListReport.cs");
						MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
						return;
					}
					BOReports boc = new BOReports();
					DataSet dsarcDrvGAP = new dsGAPOverView();
					String selectedReportType1	= ResourceHandler.GetValue("ArchiveReport.DriverCardGapOverView",Globals.GetInstance().Culture);
					boc.WriteCSVHeadersArchive(strField, selectedReportType1, ref w);
					// The header is written before the query runs. A non-zero result logs and
					// shows the CSV error, and the file keeps only that header.
					int archiveDrvCSV	   	= new BOReports().GetDrvGAPOverview(Convert.ToInt32(m_iSiteID), startDate, endDate, strArchiveCode, ref dsarcDrvGAP);
						
					if (archiveDrvCSV == 0)
					{

						int count = dsarcDrvGAP.Tables["DrvGAP"].Rows.Count;

						String str8 = null; //to write as char
						int rowcount = dsarcDrvGAP.Tables["DrvGAP"].Rows.Count;
						int columncount = dsarcDrvGAP.Tables["DrvGAP"].Columns.Count;

						for(int i=0; i<rowcount ; i++)
						{
							// The last DrvGAP column is never written, and column 8 is skipped in
							// the else branch below.
							for(int j=0; j<columncount-1 ; j++)
							{
								str8 = null; //to change to string
								// Columns 3 to 6 are dates, written with DateTime.ToString; DBNull
								// is written as an empty field.
								if(j == 3 || j == 5 || j == 6 || j == 4)
								{
									if(dsarcDrvGAP.Tables["DrvGAP"].Rows[i][j] != System.DBNull.Value)
									{ 
										DateTime dt=Convert.ToDateTime(dsarcDrvGAP.Tables["DrvGAP"].Rows[i][j].ToString());

										str8=CommonFunctions.FormatTimeString(dt.ToString());
										if(j.Equals(4))
										{
											
											// In column 4, a year of 1900 is written as -1 instead
											// of the date.
											if(((DateTime)(dsarcDrvGAP.Tables["DrvGAP"].Rows[i][4])).Year == 1900)
											{
												w.Write("-1");
												w.Write(strField);
											}
											else
											{
												w.Write(dt.ToString());
												w.Write(strField);
											}
										}
										else
										{
										w.Write(dt.ToString());
										w.Write(strField);
									}

				
									}
									else
									{
										str8 = dsarcDrvGAP.Tables["DrvGAP"].Rows[i][j].ToString();

										w.Write(str8);
										w.Write(strField);

									}
								}
								else
								{
									if(j.Equals(8))
										continue;
									// Non-date values are read from the data set's first table by
									// position, not from DrvGAP by name.
									str8 = dsarcDrvGAP.Tables[0].Rows[i][j].ToString();
								
									w.Write(str8);
									w.Write(strField);

								}

							}
							w.WriteLine();
						}
						//end for DrvGAP
						selectedReportType1	= "NoGapDriver";

						// One blank line and the localised gap header separate the two sections.
						// The second header is chosen with the literal type "NoGapDriver".
						w.WriteLine();
						w.WriteLine(ResourceHandler.GetValue("Archive.GapHeader",Globals.GetInstance().Culture));

						//Sub report for NodriverGap
						rowcount = dsarcDrvGAP.Tables["SUBDrvGAP"].Rows.Count;
						if(rowcount.Equals(0))
						{
							//write noGap message				
							w.WriteLine(ResourceHandler.GetValue("Archive.NoDriverGap",Globals.GetInstance().Culture));
						}
						else
						{
							boc.WriteCSVHeadersArchive(strField, selectedReportType1, ref w);
							columncount = dsarcDrvGAP.Tables["SUBDrvGAP"].Columns.Count;

							for(int k=0; k<rowcount ; k++)
							{
								// In the second section every column is written except 3 and 4,
								// including the last one, and each is followed by the separator.
								for(int l=0; l<columncount; l++)
								{
									if(l.Equals(3)||l.Equals(4))
									{}
									else
									{
										str8 = null;
										str8 = dsarcDrvGAP.Tables["SUBDrvGAP"].Rows[k][l].ToString();

										w.Write(str8);
										w.Write(strField);

									}
								}
								w.WriteLine();
							}
						}//end subdrvgap

						// The writer is closed only on the success path before the confirmation
						// message.
						Cursor.Current = Cursors.Default;
						w.Close();
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);

					}
					else
					{
						Cursor.Current = Cursors.Default;
						Logger.GetInstance().Log(ResourceHandler.GetValue("CSV.Error",Globals.GetInstance().Culture), "DriverEvntFaultsCSV", "UIDriverReportsModule.cs");
						MessageBox.Show(ResourceHandler.GetValue("CSV.Error",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.selection",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Writes the vehicle-unit gap overview in the same two-section layout as the driver
		/// version. It reads VehGAP and SUBVehGAP, and the second header uses the literal type
		/// "NoGapVehicle".
		/// </summary>
		public void VehicleUnitGapCSV(string startDate, string endDate, string[] strArchiveCode, string m_iSiteID, string strName)
		{
			if(strArchiveCode.Length>0)
			{
				String strField = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				strField = strField.Trim();
				switch(strField)
				{
					case("Tab"):
					{
						strField="\t";
						break;
					}
				}

				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.InitialDirectory = strName;
				saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
				saveFileDialog1.FilterIndex = 1;
				saveFileDialog1.RestoreDirectory = true;
				
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					int index = saveFileDialog1.FilterIndex;
					
					if(index == 2)
					{
						strField="," ;
					}

					StreamWriter w = null;
					// create csv file
						
					try
					{
						w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
					}
						
					catch(Exception ex)
					{
						Cursor.Current = Cursors.Default;				
						Logger.GetInstance().Log("Error: "+ex.Message, "DriverCardDownloadGapCSV", "UIArchiveListReport.cs");
						MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
						return;
					}
					BOReports boc = new BOReports();
					DataSet dsarcDrvGAP = new dsVehGAPOverView();
					String selectedReportType1	= ResourceHandler.GetValue("ArchiveReport.VehicleUnitGapOverview",Globals.GetInstance().Culture);
					boc.WriteCSVHeadersArchive(strField, selectedReportType1, ref w);
					int archiveDrvCSV	   	= new BOReports().GetVehGAPOverview(Convert.ToInt32(m_iSiteID), startDate, endDate, strArchiveCode, ref dsarcDrvGAP);
						
					if (archiveDrvCSV == 0)
					{
						int count = dsarcDrvGAP.Tables["VehGAP"].Rows.Count;

						String str8 = null; //to write as char
						int rowcount = dsarcDrvGAP.Tables["VehGAP"].Rows.Count;
						int columncount = dsarcDrvGAP.Tables["VehGAP"].Columns.Count;

						for(int i=0; i<rowcount ; i++)
						{
							for(int j=0; j<columncount-1 ; j++)
							{
								str8 = null; //to change to string
								// Columns 2 to 5 are dates, written with DateTime.ToString; DBNull
								// is written as an empty field. This version has no 1900 check.
								if(j == 3 || j == 4 || j == 5 || j == 2)
								{
										str8 = null;
										if(dsarcDrvGAP.Tables["VehGAP"].Rows[i][j] != System.DBNull.Value)
										{
											DateTime dt=Convert.ToDateTime(dsarcDrvGAP.Tables["VehGAP"].Rows[i][j].ToString());
											str8=CommonFunctions.FormatTimeString(dt.ToString());
											w.Write(dt.ToString());
											w.Write(strField);
					
										}
										else
										{
											str8 = dsarcDrvGAP.Tables["VehGAP"].Rows[i][j].ToString();

											w.Write(str8);
											w.Write(strField);

										}
								}
								else
								{
									// Column 7 and the last column of VehGAP are not written.
									if(j.Equals(7))
										continue;
									str8 = dsarcDrvGAP.Tables["VehGAP"].Rows[i][j].ToString();
									w.Write(str8);
									w.Write(strField);

								}

							}
							w.WriteLine();
						}
						//end for VehGAP
						selectedReportType1	= "NoGapVehicle";

						w.WriteLine();
						w.WriteLine(ResourceHandler.GetValue("Archive.VehGapHeader",Globals.GetInstance().Culture));

						//Sub report for NoVehicleGap
						rowcount = dsarcDrvGAP.Tables["SUBVehGAP"].Rows.Count;
						if(rowcount.Equals(0))
						{
							//write noGap message				
							w.WriteLine(ResourceHandler.GetValue("Archive.NoVehicleGap",Globals.GetInstance().Culture));
						}
						else
						{
							boc.WriteCSVHeadersArchive(strField, selectedReportType1, ref w);

							columncount = dsarcDrvGAP.Tables["SUBVehGAP"].Columns.Count;

							for(int k=0; k<rowcount ; k++)
							{
								for(int l=0; l<columncount; l++)
								{
									// Columns 3 and 4 of SUBVehGAP are left out, and every other
									// column is written with a trailing separator.
									if(l.Equals(3)||l.Equals(4))
									{}
									else
									{
										str8 = null;
										str8 = dsarcDrvGAP.Tables["SUBVehGAP"].Rows[k][l].ToString();

										w.Write(str8);
										w.Write(strField);

									}
								}
								w.WriteLine();
							}
						}//end subvehgap

						w.Close();
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);

					}
					else
					{
						Cursor.Current = Cursors.Default;
						Logger.GetInstance().Log(ResourceHandler.GetValue("CSV.Error",Globals.GetInstance().Culture), "DriverEvntFaultsCSV", "UIDriverReportsModule.cs");
						MessageBox.Show(ResourceHandler.GetValue("CSV.Error",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.selection",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Writes the vehicle-unit download reminder. It recomputes the range and the checked
		/// arrays itself, fetches the rows after the file is chosen, and writes KT_VUFILE_DETAIL by
		/// column index.
		/// </summary>
		private void VehicleDownloadReminderCSV(String strField, String strName)
		{

			try
			{
				// The range is recomputed here, so this writer does not depend on the values the
				// dispatch stored.
				if(m_optEvaluationMonth.Checked==true)
				{
					String date=m_strEvaluationMonthDate;
					DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
					int fmonth=MyDateTime.Month;
					int fyear=MyDateTime.Year;
					int finaldate=DateTime.DaysInMonth(fyear,fmonth);
					DateTime newfirstdate=new DateTime(fyear,fmonth,1);
					DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
					endDate=CommonFunctions.DateToString(newlastdate);
					startDate=CommonFunctions.DateToString(newfirstdate);
				}
				else
				{
					startDate = m_strDateFrom;
					endDate = m_strDateTo;
				}
				strArchiveList = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveListDate = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveCode = new String[this.m_lvwArchiveList.CheckedItems.Count];
				int i = 0;

				System.Collections.IEnumerator myEnumerator = this.m_lvwArchiveList.CheckedIndices.GetEnumerator();
				while ( myEnumerator.MoveNext() )
				{
					int indexChecked = (int) myEnumerator.Current;
					strArchiveList[i] = m_lvwArchiveList.Items[indexChecked].SubItems[3].Text;
					strArchiveCode[i] = m_lvwArchiveList.Items[indexChecked].SubItems[1].Text;
					i++;
				}//while
				DataSet driverList = new DataSet();
			
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.InitialDirectory = strName;
				saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
				saveFileDialog1.FilterIndex = 1;
				saveFileDialog1.RestoreDirectory = true;
				
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					int index = saveFileDialog1.FilterIndex;
					
					if(index == 2)
					{
						strField="," ;
					}
					BOReports rep = new BOReports();
					DataSet data=new DataSet();
					int retVal = 0;
					// The query takes the hidden column 3 values as the archive list. The result
					// goes into driverList; the data set named data is not filled.
					retVal=rep.GetAVehicleUnitDownloadReminder(Convert.ToInt32(m_iSiteID),startDate, endDate, strArchiveList,ref driverList);
					if (retVal == 0)
					{
						StreamWriter w = null;
						// create csv file
						
						try
						{
							w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
						}
						
						catch(Exception ex)
						{
							Cursor.Current = Cursors.Default;				
							Logger.GetInstance().Log("Error: "+ex.Message, "VehicleDownloadReminderCSV", "UIArchiveListReports.cs");
							MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
							return;
						}

						//write headers of csv
						rep.WriteCSVHeadersArchive(strField, m_cboArcReportType.Text, ref w);
						int TotalRows = driverList.Tables["KT_VUFILE_DETAIL"].Rows.Count;
						int TotalColumn = driverList.Tables["KT_VUFILE_DETAIL"].Columns.Count;
						String fileSize = null;
						for(int j = 0; j < TotalRows; j++)
						{
							for(int k = 0; k < TotalColumn - 1; k++)
							{
								// Columns 0, 3, 4 and 5 are dates, and DBNull becomes an empty
								// field.
								if(k == 0 || k == 3 || k == 4 || k==5)
								{
									fileSize = null;
									if(driverList.Tables["KT_VUFILE_DETAIL"].Rows[j][k] != System.DBNull.Value)
									{
										DateTime temp1 = Convert.ToDateTime(driverList.Tables["KT_VUFILE_DETAIL"].Rows[j][k].ToString());

										fileSize = CommonFunctions.DateToString(temp1);
										if(k == 0)
										{
											// A date in column 0 earlier than today gets a leading
											// asterisk. For example, yesterday's date is written
											// as "*" followed by the date, while today or later is
											// written plain.
											if(temp1 < DateTime.Today)
											{
												w.Write("*" + temp1.ToString());
												w.Write(strField);
											}
											else
											{
												w.Write(temp1.ToString());
												w.Write(strField);
											}
										}
										else
										{
											w.Write(temp1.ToString());
											w.Write(strField);
										}
									}
									else
									{
										fileSize=driverList.Tables["KT_VUFILE_DETAIL"].Rows[j][k].ToString();

										w.Write(fileSize);
										w.Write(strField);
									}
								}
								else
								{
									// Column 6 and the last column are not written.
									if(k == 6)
									{
										continue;
									}
									fileSize = null;

									fileSize=driverList.Tables["KT_VUFILE_DETAIL"].Rows[j][k].ToString();

									w.Write(fileSize);
									w.Write(strField);
								}
								
							
							}
							w.WriteLine();
						}
						w.Close();
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
                
			}
			catch (Exception ex)
			{
				
				Logger.GetInstance().Log("Error:"+ex.Message, "m_cmdGenerateCSV_Click", "UIArchiveListReports.cs");	
			}
		}
		/// <summary>
		/// Writes the driver-card download reminder from KT_DRIVER_CARD with the same steps as the
		/// vehicle version. Column 7 also turns a year of 1900 into -1, and columns 8 and 9 are
		/// skipped.
		/// </summary>
		private void DriverDownloadReminderCSV(String strField, String strName)
		{

			try
			{
				if(m_optEvaluationMonth.Checked==true)
				{
					String date=m_strEvaluationMonthDate;
					DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
					int fmonth=MyDateTime.Month;
					int fyear=MyDateTime.Year;
					int finaldate=DateTime.DaysInMonth(fyear,fmonth);
					DateTime newfirstdate=new DateTime(fyear,fmonth,1);
					DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
					endDate=CommonFunctions.DateToString(newlastdate);
					startDate=CommonFunctions.DateToString(newfirstdate);
				}
				else
				{
					startDate = m_strDateFrom;
					endDate = m_strDateTo;
				}
				strArchiveList = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveListDate = new String[this.m_lvwArchiveList.CheckedItems.Count];
				strArchiveCode = new String[this.m_lvwArchiveList.CheckedItems.Count];
				int i = 0;

				System.Collections.IEnumerator myEnumerator = this.m_lvwArchiveList.CheckedIndices.GetEnumerator();
				while ( myEnumerator.MoveNext() )
				{
					int indexChecked = (int) myEnumerator.Current;
					strArchiveList[i] = m_lvwArchiveList.Items[indexChecked].SubItems[3].Text;
					strArchiveCode[i] = m_lvwArchiveList.Items[indexChecked].SubItems[1].Text;
					i++;
				}//while
				DataSet driverList = new DataSet();
			
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.InitialDirectory = strName;
				saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
				saveFileDialog1.FilterIndex = 1;
				saveFileDialog1.RestoreDirectory = true;
				
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					int index = saveFileDialog1.FilterIndex;
					
					if(index == 2)
					{
						strField="," ;
					}
					BOReports rep = new BOReports();
					DataSet data=new DataSet();
					int retVal = 0;
					// The query takes the hidden column 3 values as the archive list. An empty
					// result still writes the header and reports success.
					retVal=rep.GetADrvDownloadReminder(Convert.ToInt32(m_iSiteID),startDate, endDate, strArchiveList,ref driverList);
					if (retVal == 0)
					{
						StreamWriter w = null;
						// create csv file
						
						try
						{
							w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
						}
						
						catch(Exception ex)
						{
							Cursor.Current = Cursors.Default;				
							Logger.GetInstance().Log("Error: "+ex.Message, "DailyVehActPCSV", "UICVehicleReports.cs");
							MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
							return;
						}

						//write headers of csv
						rep.WriteCSVHeadersArchive(strField, m_cboArcReportType.Text, ref w);
						int TotalRows = driverList.Tables["KT_DRIVER_CARD"].Rows.Count;
						int TotalColumn = driverList.Tables["KT_DRIVER_CARD"].Columns.Count;
						String fileSize = null;
						for(int j = 0; j < TotalRows; j++)
						{
							for(int k = 0; k < TotalColumn - 1; k++)
							{
								// Columns 0, 5, 6 and 7 are dates, and DBNull becomes an empty
								// field.
								if(k == 0 || k == 5 || k == 6 || k == 7)
								{
									fileSize = null;
									if(driverList.Tables["KT_DRIVER_CARD"].Rows[j][k] != System.DBNull.Value)
									{
										DateTime temp1 = Convert.ToDateTime(driverList.Tables["KT_DRIVER_CARD"].Rows[j][k].ToString());

										fileSize = CommonFunctions.DateToString(temp1);
										if(k == 0)
										{
											// A date in column 0 earlier than today's date is
											// prefixed with an asterisk.
											if(temp1 < DateTime.Today)
											{
												 
												w.Write("*" +temp1.ToString());
												w.Write(strField);
											}
											else
											{
												w.Write(temp1.ToString());
												w.Write(strField);
											}
										}
										else if(k==7)
										{
											// A date in column 7 whose year is 1900 is written as
											// -1.
											if(((DateTime)(driverList.Tables["KT_DRIVER_CARD"].Rows[j][7])).Year == 1900)
											{
												w.Write("-1");
												w.Write(strField);
											}
											else
											{
											w.Write(temp1.ToString());
											w.Write(strField);
										}
										}
										else
										{
											w.Write(temp1.ToString());
											w.Write(strField);
										}
									}
									else
									{
										fileSize=driverList.Tables["KT_DRIVER_CARD"].Rows[j][k].ToString();

										w.Write(fileSize);
										w.Write(strField);
									}
								}
								else
								{
									// Columns 8 and 9, and the last column through the loop bound,
									// are not written.
									if(k == 8 || k == 9)
									{
										continue;
									}
									fileSize = null;

									fileSize=driverList.Tables["KT_DRIVER_CARD"].Rows[j][k].ToString();

									w.Write(fileSize);
									w.Write(strField);
								}
								
							
							}
							w.WriteLine();
						}
						w.Close();
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.DataBase",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception ex)
			{
				
				Logger.GetInstance().Log("Error:"+ex.Message, "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");	
			}
		}
		/// <summary>
		/// Adds hover hints to the five command buttons, but only when the Hint setting converts to
		/// true. AttachToContentPanel calls it after moving the buttons to the host.
		/// </summary>
		private void ToolTipUsage()
		{
			Logger.GetInstance().Log("Loading the ToolTips","ToolTipUsage","UIArchiveListReports.cs");
			Boolean hintproperty = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			if(hintproperty==true)
			{
			System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
			// Delays are in milliseconds: a hint stays up for 5 seconds, appears after 10 ms and
			// reappears 500 ms after moving between buttons.
			toolTip1.AutoPopDelay= 5000;
			toolTip1.InitialDelay = 10;
			toolTip1.ReshowDelay = 500;
			toolTip1.ShowAlways = true; 
			toolTip1.SetToolTip(this.m_cmdPreview, ResourceHandler.GetValue("ArchiveReport.TTCmdPreview",Globals.GetInstance().Culture));
			toolTip1.SetToolTip(this.m_cmdCancel, ResourceHandler.GetValue("ArchiveReport.TTCmdCancel",Globals.GetInstance().Culture));
			toolTip1.SetToolTip(this.m_cmdToDate, ResourceHandler.GetValue("DriverReport.TTCmdCalender",Globals.GetInstance().Culture));
			toolTip1.SetToolTip(this.m_cmdFromDate, ResourceHandler.GetValue("DriverReport.TTCmdCalender",Globals.GetInstance().Culture));
			toolTip1.SetToolTip(this.m_cmdGenerateCSV, ResourceHandler.GetValue("ArchiveReport.TTCmdGenerateCSV",Globals.GetInstance().Culture));
			}
	
		}

		/// <summary>
		/// Column 2 is compared as dates and every other column as text. Each click flips the order
		/// whichever column is clicked, so switching to a new column starts in the opposite order
		/// from the last sort.
		/// </summary>
		private void m_lvwArchiveList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			if(e.Column==2)
			{
				m_LogFileListColumnSorter.DataType = typeof(DateTime);
			}
			else
			{
			m_LogFileListColumnSorter.DataType = typeof(System.String);
			}
			if(m_LogFileListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending)
				m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
			else
				m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
			m_LogFileListColumnSorter.ColumnIndex = e.Column;
			m_lvwArchiveList.Sort();

		}

		/// <summary>
		/// Runs on any key in the read-only month box, so a keystroke opens the month dialog rather
		/// than editing the text.
		/// </summary>
		private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ChangeDate();
		}

		/// <summary>
		/// Opens a new month dialog, stores the chosen month in the box, the session and
		/// m_strEvaluationMonthDate, reloads the list, then switches to evaluation-month mode and
		/// refills the range boxes. Any exception shows the report error and is logged.
		/// </summary>
		private void ChangeDate()
		{
			try
			{
				DateDialog dt = new DateDialog();
				// This dialog is not preset with the current month, unlike the month button's
				// shared dialog.
				dt.ShowDialog();
				String year = dt.GetYear().ToString();
				String month = ResourceHandler.GetValue("EvaluationMonth."+dt.GetMonthString(),Globals.GetInstance().Culture);
			
				m_txtEvaluationMonth.Text = month.Trim() + ", " + year;
                if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
                {
                    Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
                }
				
				dt.Dispose();
				
				m_strEvaluationMonthDate=m_txtEvaluationMonth.Text;
				
				// FillListView runs before the options are switched, so this reload uses whichever
				// period option was checked when the key was pressed.
				FillListView();
				m_optIndividualDate.Checked = false;
				m_optEvaluationMonth.Checked = true;

				String date=m_strEvaluationMonthDate;
				DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
				int fmonth=MyDateTime.Month;
				int fyear=MyDateTime.Year;
				int finaldate=DateTime.DaysInMonth(fyear,fmonth);
				DateTime newfirstdate=new DateTime(fyear,fmonth,1);
				DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
				endDate=CommonFunctions.DateToString(newlastdate);
				startDate=CommonFunctions.DateToString(newfirstdate);
				m_txtFromDate.Text=startDate;
				m_txtToDate.Text=endDate;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"ChangeDate","UIArchiveListReports");
			}

		}
		#endregion "Event handlers"

	
	
		#region "Crystal reports"
	
		/// <summary>
		/// Moves this form's controls into the host window's panels, registers ReceiveCallback with
		/// the host, restores the choices saved by the last Preview and reloads the list. Preview
		/// needs this call first, because it reuses the host references recorded here.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			m_AppWindow						= inAppWindow;
			m_PanelContent					= inPanelContent;
			m_PanelContentNavigation		= inPanelContentNavigation;
			m_PanelCountryIdentifier		= inPanelCountryIdentifier;

			//
			//Form panel is moved to content panel
			//
			inPanelContent.SuspendLayout();
			// A control can have only one parent, so adding the sub-panel and the buttons to the
			// host panels takes them out of this form's own panels.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(panelContentSubPanel);
			inPanelContent.ResumeLayout();

			//
			//content nav bar is changed to form navbar
			//

			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(m_cmdGenerateCSV);
			inPanelContentNavigation.Controls.Add(m_cmdCancel);
			inPanelContentNavigation.Controls.Add(m_cmdPreview);
			inPanelContentNavigation.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.Add(m_cmdMonthValue);
			inPanelCountryIdentifier.Controls.Add(m_txtEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(m_lblEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(m_lblSite);
			inPanelCountryIdentifier.Controls.Add(m_cboSite);
			inPanelCountryIdentifier.ResumeLayout();

			// The host calls ReceiveCallback through this delegate, which keeps strSelectedArchive
			// current with the checked rows.
			inAppWindow.CallbackListener = new CallbackDelegate(this.ReceiveCallback);
            
			Globals.GetInstance().Retrieval=0;
			// The saved report type is reselected by text. When that changes the selection,
			// SelectedIndexChanged saves the checks and reloads the list.
			if(m_strTypeOfReport != null)
				m_cboArcReportType.Text = m_strTypeOfReport;
			if(m_bEval == true)
				m_optEvaluationMonth.Checked = m_bEval;
			// A saved individual-date choice restores the saved boxes. Otherwise the boxes get the
			// evaluation month's first and last day.
			if(m_bInd == true)
			{
				m_optIndividualDate.Checked = m_bInd;
				m_cmdFromDate.Enabled = true;
				m_cmdToDate.Enabled = true;
				if(m_From != null)
					m_txtFromDate.Text = m_From;
				if(m_to != null)
					m_txtToDate.Text = m_to;
			}
			else
			{
				String date=m_strEvaluationMonthDate;
				DateTime MyDateTime=CommonFunctions.MonthYearToDate(date);
				int fmonth=MyDateTime.Month;
				int fyear=MyDateTime.Year;
				int finaldate=DateTime.DaysInMonth(fyear,fmonth);
				DateTime newfirstdate=new DateTime(fyear,fmonth,1);
				DateTime newlastdate=new DateTime(fyear,fmonth,finaldate);		
				endDate=CommonFunctions.DateToString(newlastdate);
				startDate=CommonFunctions.DateToString(newfirstdate);
				m_txtFromDate.Text = startDate;
				m_txtToDate.Text = endDate;
			}
			// Only options saved as true are re-checked. Because they are radio buttons, checking
			// one clears the others in the group.
			if(m_bAll == true)
				m_optAll.Checked = m_bAll;
			if(m_bNone == true)
				m_optNone.Checked = m_bNone;
			if(m_bIndCheck == true)
				m_optIndividual.Checked = m_bIndCheck;
			// Reloads with the restored choices, then reapplies All by checking every row and
			// disabling the list.
			FillListView();
			//if all the archives are selected.
			if(m_optAll.Checked==true)
			{
				int count11=m_lvwArchiveList.Items.Count;
				for(int i=0;i<count11;i++)
				{
					m_lvwArchiveList.Items[i].Checked=true;
				}
				m_lvwArchiveList.BackColor=Color.White;
				m_lvwArchiveList.Enabled=false;
			}

			

            // A flag set elsewhere on the main window preselects a download reminder report once.
            // The flag is cleared so later attaches keep the restored type.
            if (MainWindow.bHomePgDC)
            {
                MainWindow.bHomePgDC = false;
                m_cboArcReportType.Text = ResourceHandler.GetValue("ArchiveReport.DriverCardDownloadReminderReport",Globals.GetInstance().Culture);
            }
            else if (MainWindow.bHomePgVU)
            {
                MainWindow.bHomePgVU = false;
                m_cboArcReportType.Text = ResourceHandler.GetValue("ArchiveReport.VehicleUnitDownloadReminder",Globals.GetInstance().Culture);
            }

			//ToolTip
			ToolTipUsage();

		}

		#endregion "Crystal reports"

		#region "SiteCombo operations"

		/// <summary>
		/// When a site is selected, it clears the list, strips the first character of the selected
		/// value to get the site code and reloads. For example, "S12" gives "12" and a
		/// one-character value gives no code. The session site is updated only when m_strType
		/// equals "S"; errors are logged.
		/// </summary>
		private void m_cboSite_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_cboSite.SelectedIndex != -1)
				{
					m_lvwArchiveList.Items.Clear();
					m_siteCode = null;
					string strSiteCode = m_cboSite.SelectedValue.ToString();
					
					if(strSiteCode.Length > 1)
					{
						m_siteCode = strSiteCode.Substring(1,(strSiteCode.Length-1));
						m_iSiteID=m_siteCode;
						FillListView();
					}
					
					if(m_strType.Equals("S") && m_siteCode != null)
                    {
                        Globals.GetInstance().SessionInfo["Site"] = m_siteCode;
                    }
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_cboSite_SelectedValueChanged", "UIArchiveListReports.cs");
			}

		}

		/// <summary>
		/// Draws one site entry: the background and focus frame, then the text from alSiteCombo.
		/// The entry "Sites" is drawn bold, and the selected entry uses a white brush. A negative
		/// index draws only the background and focus frame.
		/// </summary>
		protected void m_cboSite_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{

			if (e.Index <0)
			{
				e.DrawBackground();
				e.DrawFocusRectangle();
			}
			else
			{
				e.DrawBackground();
				e.DrawFocusRectangle();
				Brush myBrush = Brushes.Black;                


				Rectangle myRectangle = new Rectangle(0, e.Bounds.Top + 2,e.Bounds.Height ,e.Bounds.Height - 4);
				FontStyle MyFontStyle = FontStyle.Regular;
                
				if(m_cboSite.GetItemText(alSiteCombo[e.Index])=="Sites")
				{
					MyFontStyle = FontStyle.Bold;
				}
                System.Drawing.Font myFont1 =  new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),MyFontStyle); 
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					myBrush = Brushes.White;
				}
				else
				{
					myBrush = Brushes.Black;
				}
				e.Graphics.DrawString(m_cboSite.GetItemText(alSiteCombo[e.Index]),myFont1, myBrush, e.Bounds );
				e.DrawFocusRectangle();
			}
		}
		#endregion "SiteCombo operations"

		#region WinForm operations

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UIArchiveListReports";

		}

		#endregion

		#region "Driver Card Archive Summary CSV"

		/// <summary>
		/// Writes the driver-card archive summary by column name. DBNull in the optional columns
		/// becomes an empty field, a last-activity year of 1900 becomes -1, and the size is divided
		/// by 1024. Unlike the index-based writers, lines end without a trailing separator.
		/// </summary>
		public void DCArchiveSummaryCSV(String strName, String strField, String startDate, 
			String endDate, String[] strArchiveCode, String m_iSiteID,
			String strSelectedReport)
		{

			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = strName;
			saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
			saveFileDialog1.FilterIndex = 1;
			saveFileDialog1.RestoreDirectory = true;
				
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				int index = saveFileDialog1.FilterIndex;
				
				// The .csv filter, index 2, replaces the passed separator with a comma.
				if(index == 2)
				{
					strField="," ;
				}
				StreamWriter w = null;

				try
				{
					w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
				}

				catch(Exception ex)
				{
					Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Error: "+ex.Message, "DCArchiveSummaryCSV", "UIArchiveListReportsModule.cs");
					MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
					return;
				}
				BOReports  boArchive = new BOReports();
				DataSet archiveDataSet = new dsDCArchiveSummary();
					
				//write headers of csv
				boArchive.WriteCSVHeadersArchive(strField, strSelectedReport, ref w);
				// This checks the shared strArchiveList rather than the strArchiveCode parameter.
				// It is non-empty whenever the dispatch got here, because the dispatch rejects an
				// empty selection.
				if(strArchiveList.Length > 0)
				{
					// go generate data set //
					int generateDataSetReturnValue = boArchive.DCArchiveSummaryReport(startDate, endDate, strArchiveCode, ref archiveDataSet,m_iSiteID);
					
					// A non-zero result returns without a message, leaving a file that holds only
					// the header.
					if(generateDataSetReturnValue != 0)
					{
						return;
					}
					int j=0;
					try
					{
						// With no rows the user gets the no-records message and the file keeps
						// only the header.
						if(archiveDataSet.Tables["DRV_ARCHIVE"].Rows.Count != 0)
						{
							w.WriteLine();
						}
						else
						{
							Cursor.Current = Cursors.Default;
							MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.NoRecords",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						String str2 = null;
						object value = null;
						j=0;
						for(; j < archiveDataSet.Tables["DRV_ARCHIVE"].Rows.Count; j++)
						{
							w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["DRV_SURNM"]);
							w.Write(strField);
							w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["DRV_FORNM"]);
							w.Write(strField);
							w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["DRV_CODE"]);

							w.Write(strField);
							w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["DC_NUM"]);

							w.Write(strField);
							w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["DOWN_DT"]);

							w.Write(strField);

							value = archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["FIRST_ACT"];
							if (value != System.DBNull.Value)
							{
								w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["FIRST_ACT"]);
							}
							else
							{
								// str2 is null, and writing a null string writes nothing, so a
								// missing value gives an empty field between separators.
								w.Write(str2);
							}
								
							w.Write(strField);
							
							value = archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_ACT"];
							if(value != System.DBNull.Value)
							{
								// A last-activity date whose year is 1900 is written as -1.
								if(((DateTime)(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_ACT"])).Year == 1900)
								{
									w.Write("-1");
								}
								else
								{
									w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_ACT"]);
								}
							}
							else
							{
								w.Write(str2);
							}
						
							w.Write(strField);

							value = archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_EVENT"];
							if(value != System.DBNull.Value)
							{
								w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_EVENT"]);
							}
							else
							{
								w.Write(str2);
							}

							w.Write(strField);

							value = archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_FAULT"];
							if(value != System.DBNull.Value)
							{
								w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_FAULT"]);
							}
							else
							{
								w.Write(str2);
							}

							w.Write(strField);
							value = archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_CONT"];
							if(value != System.DBNull.Value)
							{
								w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["LAST_CONT"]);
							}
							else
							{
								w.Write(str2);
							}

							w.Write(strField);
							value = archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["FILE_NM"];
							if(value != System.DBNull.Value)
							{
								w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["FILE_NM"]);
							}
							else
							{
								w.Write(str2);
							}

							w.Write(strField);
							// The size is divided by 1024 and rounded to two decimals. For
							// example, 2048 becomes "2".
							String fileSize = 
								decimal.Round(Convert.ToDecimal(Convert.ToInt32(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["FILE_SZ"].ToString())) / 1024, 2).ToString();

							w.Write(fileSize);
							w.Write(strField);

                            // COMMETS is the last field and is not followed by a separator.
                            w.Write(archiveDataSet.Tables["DRV_ARCHIVE"].Rows[j]["COMMETS"]);
							w.WriteLine();
						}
						w.Close();
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						Cursor.Current = Cursors.Default;
						Logger.GetInstance().Log("Error:"+ex.Message, "m_cmdGenerateCSV_Click", "UIArchiveListReports.cs");	
					}
				}
                
			}
		}

		#endregion "Driver Card Archive Summary CSV"

		#region "Vehicle Unit Retrieval Protocol CSV"

		/// <summary>
		/// Writes the vehicle-unit retrieval protocol by column name, one line per VU_RETR_PROC
		/// row, with no trailing separator. Values are written as they come from the data set,
		/// except the size, which is divided by 1024 and rounded to two decimals.
		/// </summary>
		public void VURetrievalPCSV(String strName, String strField, String startDate, 
			String endDate, String[] strArchiveCode, String m_iSiteID,
			String strSelectedReport)
		{

			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = strName;
			saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
			saveFileDialog1.FilterIndex = 1;
			saveFileDialog1.RestoreDirectory = true;
				
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				int index = saveFileDialog1.FilterIndex;
				
				if(index == 2)
				{
					strField="," ;
				}
				StreamWriter w = null;

				try
				{
					w = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
				}

				catch(Exception ex)
				{
					Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Error: "+ex.Message, "VURetrievalProtocolCSV", "UIArchiveListReportsModule.cs");
					MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);		
					return;
				}
				BOReports  boArchive = new BOReports();
				DataSet archiveDataSet = new dsVURetrProc();
					
				//write headers of csv
				boArchive.WriteCSVHeadersArchVehicleRetr(strField, strSelectedReport, ref w);
				// This depends on the shared strArchiveList being non-empty, which the dispatch
				// ensures before calling.
				if(strArchiveList.Length > 0)
				{
					// go generate data set //
					int generateDataSetReturnValue = boArchive.VURetrievalPReport(startDate, endDate, strArchiveCode, ref archiveDataSet,m_iSiteID);
				
					if(generateDataSetReturnValue != 0)
					{
						return;
					}
					try
					{
						// With no rows, the no-records message is shown after the header is
						// written, and the method returns.
						if(archiveDataSet.Tables["VU_RETR_PROC"].Rows.Count != 0)
						{
							w.WriteLine();
						}
						else
                        {
							Cursor.Current = Cursors.Default;
							MessageBox.Show(ResourceHandler.GetValue("ArchiveReport.NoRecords",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						
						for(int j=0; j < archiveDataSet.Tables["VU_RETR_PROC"].Rows.Count; j++)
						{
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["RETR_DT"]);
							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["RETR_USER"]);
							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["VEH_REG_NO"]);

							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["VEH_CODE"]);

							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["VU_IDENT_NO"]);

							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["DOWN_DT"]);

							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["FIRST_ACT"]);
							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["LAST_DOWN_ACT"]);
							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["STAT_EVENT"]);
							
							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["STAT_SPEED"]);
							
							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["STAT_CONT_ACT"]);

							w.Write(strField);
							w.Write(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["FILE_NM"]);
							w.Write(strField);

							// For example, a FILE_SZ of 3072 is written as "3".
							String fileSize = 
								decimal.Round(Convert.ToDecimal(Convert.ToInt32(archiveDataSet.Tables["VU_RETR_PROC"].Rows[j]["FILE_SZ"].ToString())) / 1024, 2).ToString();

							w.Write(fileSize);
							w.WriteLine();
						}
						Cursor.Current = Cursors.Default;
						w.Close();
						MessageBox.Show(ResourceHandler.GetValue("VehicleReports.CSVGenerated",Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						Cursor.Current = Cursors.Default;
						Logger.GetInstance().Log("Error:"+ex.Message, "m_cmdGenerateCSV_Click", "UIArchiveListReports.cs");	
					}
				}
                
			}
		}

		#endregion "Vehicle Unit Retrieval Protocol CSV"

		#region "GetSelectedVehicles"
		/// <summary>
		/// Saves the checked rows' names before a handler reloads the list. When nothing is checked
		/// the previous string is kept, so a reload can still restore the earlier checks.
		/// </summary>
		public void GetSelectedVehicles()
		{
			if(m_lvwArchiveList.CheckedIndices.Count > 0)
			{
				System.Collections.IEnumerator myEnumerator = this.m_lvwArchiveList.CheckedIndices.GetEnumerator();
				strSelectedArchive = string.Empty;
				while ( myEnumerator.MoveNext() )
				{
					int indexChecked = (int) myEnumerator.Current;
					// For example, checked rows "AB-1" and "CD-2" produce "AB-1,CD-2," before the
					// trailing comma is removed.
					strSelectedArchive = strSelectedArchive + m_lvwArchiveList.Items[indexChecked].SubItems[1].Text.Trim() + ",";
				}
				if(strSelectedArchive.Length>0)
                    strSelectedArchive = strSelectedArchive.Substring(0, strSelectedArchive.Length - 1);
			}
		}
		#endregion "GetSelectedVehicles"

		#region "Callback mech"
		/// <summary>
		/// Does the same as GetSelectedVehicles when the host calls it, except that an empty
		/// selection clears the saved string. It always returns null.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			// clear the str before taking checked values
			if(m_lvwArchiveList.CheckedIndices.Count > 0)
			{
				System.Collections.IEnumerator myEnumerator = this.m_lvwArchiveList.CheckedIndices.GetEnumerator();
				strSelectedArchive = string.Empty;
				while ( myEnumerator.MoveNext() )
				{
					int indexChecked = (int) myEnumerator.Current;
					strSelectedArchive = strSelectedArchive + m_lvwArchiveList.Items[indexChecked].SubItems[1].Text.Trim() + ",";
				}
				if(strSelectedArchive.Length>0)
                    strSelectedArchive = strSelectedArchive.Substring(0, strSelectedArchive.Length - 1);
			}
			else
				strSelectedArchive = string.Empty;
			return null;

		}
		#endregion "Callback mech"

	}

}
