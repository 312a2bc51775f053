/*
 * Builds a Windows Forms screen for choosing archived vehicle-unit downloads to retrieve. The top
 * strip holds an evaluation month and a site, and the body holds a date range, a target (a folder
 * on the client PC, or the fixed target "IFS") and a checkable vehicle list. The constructor
 * creates every control in code; LoadParameters then seeds the dates and the site combo, and
 * AttachToContentPanel moves the controls into the main window's shared panels and restores
 * earlier choices. Most date and selection handlers first save the checked vehicle identifiers,
 * then rewrite the date boxes, then call FillVehicleList, which queries BOArchive and re-checks
 * the saved identifiers. Static fields carry selections and dates from one instance to the next,
 * and the Retrieval button snapshots them before handing off to UIVUAuthArchRetrieval.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// A Form subclass whose controls are created directly in the constructor; AttachToContentPanel
	/// then moves the working controls into panels owned by the MainWindow passed in.
	/// </summary>
	public class UIVUArchiveRetrieval : System.Windows.Forms.Form
	{	
		#region CONSTANTS
		/// <summary>
		/// Line-length step used by WrapWords: a new line starts when the accumulated text would
		/// pass this value times the number of lines produced so far.
		/// </summary>
		private const int m_maxWidth = 15;
		#endregion
		#region WINDOWS CONTROLS
		private System.Windows.Forms.Button m_cmdMonthValue;
		private System.Windows.Forms.Button m_cmdCalenderEnd;
		private System.Windows.Forms.Button m_cmdCalenderStart;
		private System.Windows.Forms.Button m_cmdToDate;
		private System.Windows.Forms.Button m_cmdFromDate;
		private System.Windows.Forms.Button m_cmdRetrieval;
		private System.Windows.Forms.Button m_cmdClientPC;
		private System.Windows.Forms.GroupBox m_grpTimePeriod;
		private System.Windows.Forms.GroupBox m_grpVehicleList;
		private System.Windows.Forms.GroupBox m_grpTargetSelection;
		/// <summary>
		/// Site selector, filled from the database together with m_SiteDS.
		/// DBGlobals.GetSelectedSiteCode turns the selected entry into a site code both when the
		/// vehicle list is queried and when a retrieval is started. Unlike the other controls it is
		/// internal.
		/// </summary>
		internal System.Windows.Forms.ComboBox m_cboSite;
		private System.Windows.Forms.Label m_lblEvaluationMonth;
		private System.Windows.Forms.Label m_lblSite;
		private System.Windows.Forms.Label m_lblDateTo;
		private System.Windows.Forms.Label m_lblDateFrom;
		private System.Windows.Forms.Label m_lblEndDate;
		private System.Windows.Forms.Label m_lblStartDate;
		private System.Windows.Forms.TextBox m_txtEndDate;
		private System.Windows.Forms.TextBox m_txtStartDate;
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		private System.Windows.Forms.TextBox m_txtToDate;
		private System.Windows.Forms.TextBox m_txtFromDate;
		private System.Windows.Forms.TextBox m_txtClientPC;
		private System.Windows.Forms.RadioButton m_optIndividualDate;
		private System.Windows.Forms.RadioButton m_optEvaluationMonth;
		private System.Windows.Forms.RadioButton m_optClientPC;
        private System.Windows.Forms.RadioButton m_optForEvaluation;
		private System.Windows.Forms.RadioButton m_optNone;
		private System.Windows.Forms.RadioButton m_optIndividual;
		private System.Windows.Forms.RadioButton m_optAll;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Panel panelContentSubPanel;
		/// <summary>
		/// Checkable vehicle list. Each item's own text is empty, so column 0 shows only the check
		/// box. Subitem 1 is the display name, 2 the formatted download date, 3 a blank, and 4 the
		/// vehicle value used as the item's identity when the selection is saved, restored and
		/// handed off.
		/// </summary>
		private System.Windows.Forms.ListView m_lvwVehicleList;
        private ColumnHeader VehicleName;
        private ColumnHeader ArchieveDate;
		private System.Windows.Forms.ToolTip toolTip1; 
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region VARIABLES
		
		/// <summary>
		/// Comma-joined identifiers (subitem 4) of the vehicles that were checked when
		/// GetSelectedArchive or ReceiveCallback last ran, for example "7,12". After rebuilding the
		/// list, FillVehicleList re-checks the items whose identifier appears here. Because it is
		/// static, it also carries over into a new instance of the form.
		/// </summary>
		private static string strSelectedVehicle =null;
		/// <summary>
		/// Public static date and site values. Being static, they are shared by every instance and
		/// keep their last value after the form is replaced. The handlers below overwrite them as
		/// the user changes dates, and FillVehicleList stores the queried site in m_iSiteID.
		/// </summary>
		public static string m_strDateFrom = null;
		public static string m_strDateTo = null;
		public static int m_iSiteID = 0;
		public static string m_strSiteName = null;
		public static string m_strStartDate = null;
		public static string m_strEndDate = null;
		public static string m_strEvaluationMonthDate = null;
        public static string strVehicleName = null;
        public static string strDownloadDate = null;
		/// <summary>
		/// Comparer attached to the vehicle list. FillVehicleList resets it to column 1 ascending
		/// after each successful refill, and a click on a column header changes its column, data
		/// type and direction.
		/// </summary>
		private ColumnSorter m_VehicleListColumnSorter = new ColumnSorter();
		/// <summary>
		/// Folder picker reused across clicks on the path button; m_blnFolderBrowserOpen keeps a
		/// second click from opening it again while it is showing.
		/// </summary>
		private FolderBrowser m_FolderBrowser = new FolderBrowser();
		private bool m_blnFolderBrowserOpen = false;
		public static string startDate= null;
		public static string endDate = null;
		MainWindow appWindow = new MainWindow();
		private MainWindow m_AppWindow = null;
		/// <summary>
		/// Two form-level date dialogs: cmdDateDialog serves the start-date calendar button and dt
		/// serves the evaluation-month button, so each keeps its state between clicks. The from, to
		/// and end buttons instead create a fresh dialog on every click.
		/// </summary>
		DateDialog cmdDateDialog = new DateDialog();
		private DataSet m_SiteDS = null;
		DateDialog dt = new DateDialog();
        /// <summary>
        /// Snapshot of the screen taken by the Retrieval button. All of these are static, so when a
        /// new instance of this form runs AttachToContentPanel, they decide which radio buttons,
        /// dates and target option are restored. Before any retrieval they are false or null, and
        /// nothing is restored.
        /// </summary>
        private static bool m_blnEval = false;
        private static bool m_blnInd = false;
        private static string m_From = null;
        private static string m_to = null;
        private static string m_Start = null;
        private static string m_End = null;
        private static bool m_blnAll = false;
		private static bool m_blnNone =false;
		private static bool m_blnIndCheck =false;
		private static bool m_blnForEvlCheck = false;
		private static bool m_blnClientPCCheck = false;
		private static string m_strSite = null;
		private static string m_strEval = null;
		int m_lastItem = 0;
		int m_lastSubItem = 0;
		#endregion

        /// <summary>
        /// Retrieval target: the trimmed client-PC folder text, or the literal "IFS" when the
        /// evaluation target is chosen. AttachToContentPanel resets it to the configured folder
        /// each time the form is attached.
        /// </summary>
        private static string strTargetPath = null;
		private static bool m_blnClientPC= false;
        /// <summary>
        /// False while the constructor is attaching the form, so a site change made during setup
        /// does not query the vehicle list. The constructor sets it to true once attachment is
        /// finished, so later site changes do query.
        /// </summary>
        private bool m_bLoadForm = false;

		/// <summary>
		/// Builds every control in code, in three groups: the top strip with evaluation month and
		/// site, the navigation strip with the Retrieval button, and the content panel with the
		/// date, target and vehicle groups. The panel arguments are taken by reference and passed
		/// on to AttachToContentPanel. That call comes last so that all controls, fonts and
		/// handlers exist before they are moved and before earlier choices are restored.
		/// </summary>
		public UIVUArchiveRetrieval(MainWindow inAppWindow, ref System.Windows.Forms.Panel pnlContent, ref System.Windows.Forms.Panel pnlContentNavigation, ref System.Windows.Forms.Panel pnlCountryIdentifier)
		{
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			this.m_cmdMonthValue = new System.Windows.Forms.Button();
			this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
			this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
			this.m_lblSite = new System.Windows.Forms.Label();
			this.m_cboSite = new System.Windows.Forms.ComboBox();
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.m_cmdRetrieval = new System.Windows.Forms.Button();
			this.panelContent = new System.Windows.Forms.Panel();
			this.panelContentSubPanel = new System.Windows.Forms.Panel();
			this.m_grpTimePeriod = new System.Windows.Forms.GroupBox();
			this.m_cmdToDate = new System.Windows.Forms.Button();
			this.m_cmdFromDate = new System.Windows.Forms.Button();
			this.m_txtToDate = new System.Windows.Forms.TextBox();
			this.m_lblDateTo = new System.Windows.Forms.Label();
			this.m_txtFromDate = new System.Windows.Forms.TextBox();
			this.m_lblDateFrom = new System.Windows.Forms.Label();
			this.m_optIndividualDate = new System.Windows.Forms.RadioButton();
			this.m_optEvaluationMonth = new System.Windows.Forms.RadioButton();
			this.m_grpTargetSelection = new System.Windows.Forms.GroupBox();
			this.m_optClientPC = new System.Windows.Forms.RadioButton();
			this.m_optForEvaluation = new System.Windows.Forms.RadioButton();
			this.m_txtClientPC = new System.Windows.Forms.TextBox();
			this.m_cmdClientPC = new System.Windows.Forms.Button();
			this.m_grpVehicleList = new System.Windows.Forms.GroupBox();
			this.m_optNone = new System.Windows.Forms.RadioButton();
			this.m_optIndividual = new System.Windows.Forms.RadioButton();
			this.m_optAll = new System.Windows.Forms.RadioButton();
			this.m_cmdCalenderEnd = new System.Windows.Forms.Button();
			this.m_cmdCalenderStart = new System.Windows.Forms.Button();
			this.m_txtEndDate = new System.Windows.Forms.TextBox();
			this.m_lblEndDate = new System.Windows.Forms.Label();
			this.m_txtStartDate = new System.Windows.Forms.TextBox();
			this.m_lblStartDate = new System.Windows.Forms.Label();
			// 
			// panelCountryIdentifier
			// 
			this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
			// These five controls are added here and again by AttachToContentPanel, which moves
			// them into the main window's country-identifier panel.
			this.panelCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.m_cmdMonthValue,
																								 this.m_txtEvaluationMonth,
																								 this.m_lblEvaluationMonth,
																								 this.m_lblSite,
																								 this.m_cboSite});
			this.panelCountryIdentifier.Location = new System.Drawing.Point(147, 53);
			this.panelCountryIdentifier.Name = "panelCountryIdentifier";
			this.panelCountryIdentifier.Size = new System.Drawing.Size(656, 36);
			// 
			// m_cmdMonthValue
			// 
			this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
			// Button images are loaded when the form is constructed, from files in the folder
			// given by Globals.IconLocation.
			this.m_cmdMonthValue.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "Change Month.JPG");
			this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
			this.m_cmdMonthValue.Name = "cmdMonthValue";
			this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
			this.m_cmdMonthValue.TabIndex = 1;
			this.m_cmdMonthValue.Click += new System.EventHandler(this.m_cmdMonthValue_Click);
			// Fonts and colours come from the Globals FontName, FontSize and FontColour tables,
			// keyed by screen area: "CountryIdentifier" for the top strip, "ContentNavBar" for the
			// navigation strip and "Content" for the body. The same pattern repeats for every
			// control below.
			this.m_cmdMonthValue.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_cmdMonthValue.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_txtEvaluationMonth
			// 
			this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			this.m_txtEvaluationMonth.TabIndex = 0;
			this.m_txtEvaluationMonth.Text = Globals.GetInstance().EvaluationMonth;
			// The month text cannot be typed; it changes only through the button beside it, which
			// opens the month dialog.
			this.m_txtEvaluationMonth.ReadOnly = true;
			this.m_txtEvaluationMonth.BackColor = System.Drawing.SystemColors.Window;
			// This replaces the Globals value assigned just above. A session evaluation month wins
			// when it is present and not blank. Otherwise the current month name and year are
			// joined with a comma, giving the "Month,Year" text that
			// CommonFunctions.MonthYearToDate later parses to rebuild the month range.
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!=null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length>0) 
			{this.m_txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);}
			else
			{this.m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) +  ","  + DateTime.Now.Year;}
			this.m_txtEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_txtEvaluationMonth.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_lblEvaluationMonth
			// 
			this.m_lblEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),
					FontStyle.Regular,
					GraphicsUnit.Point,
					0	);
			this.m_lblEvaluationMonth.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("RetrievalVU.EvaluationMonth", Globals.GetInstance().Culture);
			this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_lblSite
			// 
			this.m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),
					FontStyle.Regular,
					GraphicsUnit.Point,
					0	);
			this.m_lblSite.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			this.m_lblSite.Location = new System.Drawing.Point(453, 13);
			this.m_lblSite.Name = "m_lblSite";
			this.m_lblSite.Size = new System.Drawing.Size(69, 17);
			this.m_lblSite.Text = ResourceHandler.GetValue("RetrievalVU.Site", Globals.GetInstance().Culture);
			this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cboSite
			// 
			this.m_cboSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),
					FontStyle.Regular,
					GraphicsUnit.Point,
					0	);
			this.m_cboSite.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			this.m_cboSite.Location = new System.Drawing.Point(522, 10);
			this.m_cboSite.Name = "m_cboSite";
			this.m_cboSite.Size = new System.Drawing.Size(132, 24);
			this.m_cboSite.TabIndex = 2;
			// DropDownList stops free typing, so the site text always names an entry from the
			// filled list. The handler is attached before FillSiteCombo adds the items, which is
			// why m_bLoadForm guards the refill in that handler.
			this.m_cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cboSite.SelectedIndexChanged += new System.EventHandler(this.m_cboSite_SelectedIndexChanged);
			this.m_cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// panelContentNavBar
			// 
			this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
			this.panelContentNavBar.Location = new System.Drawing.Point(144, 90);
			this.panelContentNavBar.Name = "panelContentNavBar";
			this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			this.panelContentNavBar.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),
					FontStyle.Regular,
					GraphicsUnit.Point,
					0	);
			this.panelContentNavBar.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			// The navigation strip holds only the Retrieval button; AttachToContentPanel moves
			// that button into the main window's navigation panel.
			this.panelContentNavBar.Controls.Add(this.m_cmdRetrieval);
			//
			// m_cmdRetrieval
			// 
			this.m_cmdRetrieval.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdRetrieval.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "OK.ico");
			this.m_cmdRetrieval.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdRetrieval.Location = new System.Drawing.Point(16, 7);
			this.m_cmdRetrieval.Name = "m_cmdRetrieval";
			this.m_cmdRetrieval.Size = new System.Drawing.Size(70, 40);
			this.m_cmdRetrieval.TabIndex = 0;
			this.m_cmdRetrieval.Text = ResourceHandler.GetValue("RetrievalVU.Retrieval", Globals.GetInstance().Culture);
			this.m_cmdRetrieval.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdRetrieval.Click += new System.EventHandler(this.m_cmdRetrieval_Click);
			this.m_cmdRetrieval.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_cmdRetrieval.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			//
			// panelContent
			//
			this.panelContent.AutoScroll = true;
			this.panelContent.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(211)), ((System.Byte)(206)));
			this.panelContent.Controls.Add(this.panelContentSubPanel);
			this.panelContent.Location = new System.Drawing.Point(145, 146);
			this.panelContent.Name = "panelContent";
			this.panelContent.Size = new System.Drawing.Size(880, 580);
			this.panelContent.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.panelContent.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// panelContentSubPanel
			// 
			this.panelContentSubPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.m_grpTimePeriod,
																								this.m_grpTargetSelection,
																								this.m_grpVehicleList});
			this.panelContentSubPanel.Location = new System.Drawing.Point(3, 3);
			this.panelContentSubPanel.Name = "panelContentSubPanel";
			this.panelContentSubPanel.Size = new System.Drawing.Size(620, 390);
			this.panelContentSubPanel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.panelContentSubPanel.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_grpTimePeriod
			// 
			this.m_grpTimePeriod.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.m_cmdToDate,
																						  this.m_cmdFromDate,
																						  this.m_txtToDate,
																						  this.m_lblDateTo,
																						  this.m_txtFromDate,
																						  this.m_lblDateFrom,
																						  this.m_optIndividualDate,
																						  this.m_optEvaluationMonth});
			this.m_grpTimePeriod.Location = new System.Drawing.Point(1, 8);
			this.m_grpTimePeriod.Name = "m_grpTimePeriod";
			this.m_grpTimePeriod.Size = new System.Drawing.Size(296, 145);
			this.m_grpTimePeriod.TabStop = false;
			this.m_grpTimePeriod.TabIndex = 2;
			this.m_grpTimePeriod.Text = ResourceHandler.GetValue("RetrievalVU.DateSelection", Globals.GetInstance().Culture);
			this.m_grpTimePeriod.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_grpTimePeriod.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_cmdToDate
			// 
			this.m_cmdToDate.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
			this.m_cmdToDate.Location = new System.Drawing.Point(256, 113);
			this.m_cmdToDate.Name = "m_cmdToDate";
			this.m_cmdToDate.Size = new System.Drawing.Size(24, 16);
			this.m_cmdToDate.TabIndex = 5;
			this.m_cmdToDate.Click += new System.EventHandler(this.m_cmdToDate_Click);
			this.m_cmdToDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_cmdToDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_cmdFromDate
			// 
			this.m_cmdFromDate.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
			this.m_cmdFromDate.Location = new System.Drawing.Point(256, 81);
			this.m_cmdFromDate.Name = "m_cmdFromDate";
			this.m_cmdFromDate.Size = new System.Drawing.Size(24, 16);
			this.m_cmdFromDate.TabIndex = 3;
			this.m_cmdFromDate.Click += new System.EventHandler(this.m_cmdFromDate_Click);
			this.m_cmdFromDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_cmdFromDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_txtToDate
			// 
			this.m_txtToDate.Location = new System.Drawing.Point(168, 113);
			this.m_txtToDate.Name = "m_txtToDate";
			this.m_txtToDate.Size = new System.Drawing.Size(80, 20);
			this.m_txtToDate.TabIndex = 4;
			this.m_txtToDate.Text = "";
			this.m_txtToDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_txtToDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_lblDateTo
			// 
			this.m_lblDateTo.Location = new System.Drawing.Point(80, 113);
			this.m_lblDateTo.Name = "m_lblDateTo";
			this.m_lblDateTo.Size = new System.Drawing.Size(120, 16);
			this.m_lblDateTo.Text = ResourceHandler.GetValue("RetrievalVU.DateTo", Globals.GetInstance().Culture);
			this.m_lblDateTo.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_lblDateTo.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_txtFromDate
			// 
			this.m_txtFromDate.Location = new System.Drawing.Point(168, 81);
			this.m_txtFromDate.Name = "m_txtFromDate";
			this.m_txtFromDate.Size = new System.Drawing.Size(80, 20);
			this.m_txtFromDate.TabIndex = 2;
			this.m_txtFromDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_txtFromDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_lblDateFrom
			// 
			this.m_lblDateFrom.Location = new System.Drawing.Point(80, 81);
			this.m_lblDateFrom.Name = "m_lblDateFrom";
			this.m_lblDateFrom.Size = new System.Drawing.Size(90, 16);
			this.m_lblDateFrom.Text = ResourceHandler.GetValue("RetrievalVU.DateFrom", Globals.GetInstance().Culture);
			this.m_lblDateFrom.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_lblDateFrom.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_optIndividualDate
			// 
			this.m_optIndividualDate.Checked = true;
			this.m_optIndividualDate.Location = new System.Drawing.Point(16, 64);
			this.m_optIndividualDate.Name = "m_optIndividualDate";
			this.m_optIndividualDate.Size = new System.Drawing.Size(118, 24);
			this.m_optIndividualDate.TabIndex = 1;
			this.m_optIndividualDate.TabStop = true;
			this.m_optIndividualDate.Text = ResourceHandler.GetValue("RetrievalVU.other", Globals.GetInstance().Culture);
			this.m_optIndividualDate.Click += new System.EventHandler(this.m_optIndividualDate_Click);
			this.m_optIndividualDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_optIndividualDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_optEvaluationMonth
			// 
			this.m_optEvaluationMonth.Location = new System.Drawing.Point(16, 30);
			this.m_optEvaluationMonth.Name = "m_optEvaluationMonth";
			this.m_optEvaluationMonth.Size = new System.Drawing.Size(169, 24);
			this.m_optEvaluationMonth.TabIndex = 0;
			this.m_optEvaluationMonth.Text = ResourceHandler.GetValue("RetrievalVU.EvaluationPeriod", Globals.GetInstance().Culture);
			this.m_optEvaluationMonth.Click += new System.EventHandler(this.m_optEvaluationMonth_Click);
			this.m_optEvaluationMonth.Checked = true;
			this.m_optEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_optEvaluationMonth.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_grpTargetSelection
			// 
			this.m_grpTargetSelection.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.m_optClientPC,
																								this.m_txtClientPC,
																								this.m_cmdClientPC,
                                                                                                this.m_optForEvaluation});
			this.m_grpTargetSelection.Location = new System.Drawing.Point(1, 160);
			this.m_grpTargetSelection.Name = "m_grpTargetSelection";
			this.m_grpTargetSelection.Size = new System.Drawing.Size(296, 136);
			this.m_grpTargetSelection.TabStop = false;
			this.m_grpTargetSelection.TabIndex = 3;
			this.m_grpTargetSelection.Text = ResourceHandler.GetValue("RetrievalVU.TargetSelection", Globals.GetInstance().Culture);
			this.m_grpTargetSelection.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_grpTargetSelection.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			//
			// m_optClientPC
			//
			this.m_optClientPC.Checked = true;
			this.m_optClientPC.Location = new System.Drawing.Point(16, 32);
			this.m_optClientPC.Name = "m_optIndividualDate";
			this.m_optClientPC.Size = new System.Drawing.Size(118, 24);
			this.m_optClientPC.TabIndex = 1;
			this.m_optClientPC.TabStop = true;
			this.m_optClientPC.Text = ResourceHandler.GetValue("RetrievalVU.ClientPC", Globals.GetInstance().Culture);
			this.m_optIndividualDate.Click += new System.EventHandler(this.m_optIndividualDate_Click);
			this.m_optClientPC.Click += new System.EventHandler(this.m_optClientPC_Click);
			this.m_optClientPC.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_optClientPC.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_txtReadSource
			// 
			this.m_txtClientPC.Location = new System.Drawing.Point(16, 58);
			this.m_txtClientPC.Multiline = false;
			this.m_txtClientPC.Name = "m_txtReadSource";
			this.m_txtClientPC.Size = new System.Drawing.Size(240, 24);
			this.m_txtClientPC.TabIndex = 3;
			// Read-only: the path is set only by the folder browser, by the configured default in
			// AttachToContentPanel, or by restored state.
			this.m_txtClientPC.ReadOnly = true;
			// 
			// m_cmdFilePath
			// 
			this.m_cmdClientPC.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_cmdClientPC.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			this.m_cmdClientPC.Location = new System.Drawing.Point(260, 58);
			this.m_cmdClientPC.Name = "m_cmdFilePath";
			this.m_cmdClientPC.Size = new System.Drawing.Size(32, 23);
			this.m_cmdClientPC.TabIndex = 5;
			this.m_cmdClientPC.Image =new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "FOLDER.ICO");
			// The handler for this button is m_cmdFilePath_Click.
			this.m_cmdClientPC.Click += new System.EventHandler(this.m_cmdFilePath_Click);
			// 
			// m_optForEvaluation
			// 
			this.m_optForEvaluation.Location = new System.Drawing.Point(16, 100);
			this.m_optForEvaluation.Name = "m_optIndividualDate";
			this.m_optForEvaluation.Size = new System.Drawing.Size(169, 24);
			this.m_optForEvaluation.TabIndex = 1;
			this.m_optForEvaluation.TabStop = true;
			this.m_optForEvaluation.Text = ResourceHandler.GetValue("RetrievalVU.ForEvaluation", Globals.GetInstance().Culture);
			this.m_optForEvaluation.Click += new System.EventHandler(this.m_optForEvaluation_Click);
			this.m_optForEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_optForEvaluation.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];

			// 
			// m_lvwVehicleList
			// 
            this.m_lvwVehicleList = new System.Windows.Forms.ListView();
            // Check boxes are the selection mechanism: retrieval reads CheckedIndices, and the All
            // and None options check or clear every item.
            this.m_lvwVehicleList.CheckBoxes = true;
			this.m_lvwVehicleList.Location = new System.Drawing.Point(8, 56);
			this.m_lvwVehicleList.Name = "m_lvwVehicleList";
			this.m_lvwVehicleList.Size = new System.Drawing.Size(296, 320);
			this.m_lvwVehicleList.TabIndex = 3;
			this.m_lvwVehicleList.View = System.Windows.Forms.View.Details;
            VehicleName = new ColumnHeader();
            ArchieveDate = new ColumnHeader();
			this.m_lvwVehicleList.ListViewItemSorter = m_VehicleListColumnSorter;
			this.m_lvwVehicleList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_lvwVehicleList.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			this.m_lvwVehicleList.ColumnClick += new ColumnClickEventHandler(this.m_lvwVehicleList_ColumnClicked);
            // Full-row selection and item tooltips apply to the details view set above.
            this.m_lvwVehicleList.FullRowSelect = true;
			this.m_lvwVehicleList.ShowItemToolTips = true;
            // Adding Columns to the checked list
            this.m_lvwVehicleList.Columns.Add("", 100, System.Windows.Forms.HorizontalAlignment.Left);
            this.m_lvwVehicleList.Columns[0].Width = 20;
            this.m_lvwVehicleList.Columns.Add(ResourceHandler.GetValue("RetrievalVU.VehicleList", Globals.GetInstance().Culture), 100, System.Windows.Forms.HorizontalAlignment.Left);
            this.m_lvwVehicleList.Columns[1].Width = 110;
            this.m_lvwVehicleList.Columns.Add(ResourceHandler.GetValue("RetrievalVU.DownloadDate", Globals.GetInstance().Culture), 100, System.Windows.Forms.HorizontalAlignment.Left);
            this.m_lvwVehicleList.Columns[2].Width = 170;
            this.m_lvwVehicleList.Columns.Add("", 100, System.Windows.Forms.HorizontalAlignment.Left);
            this.m_lvwVehicleList.Columns[3].Width = 0;
            this.m_lvwVehicleList.Columns.Add("", 100, System.Windows.Forms.HorizontalAlignment.Left);
            this.m_lvwVehicleList.Columns[4].Width = 0;
			// The tooltip built here is replaced again before LoadParameters runs; the tooltips
			// actually shown are set up by ToolTipUsage.
			components = new System.ComponentModel.Container();
			toolTip1 = new ToolTip(components);

			// 
			// m_grpVehicleList
			// 
			this.m_grpVehicleList.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.m_lvwVehicleList,
																							this.m_optNone,
																							this.m_optIndividual,
																							this.m_optAll});
			this.m_grpVehicleList.Location = new System.Drawing.Point(303, 8);
			this.m_grpVehicleList.Name = "m_grpVehicleList";
			this.m_grpVehicleList.Size = new System.Drawing.Size(312, 382);
			this.m_grpVehicleList.TabStop = false;
			this.m_grpVehicleList.TabIndex = 3;
			this.m_grpVehicleList.Text = ResourceHandler.GetValue("RetrievalVU.VehicleSelection", Globals.GetInstance().Culture);
			this.m_grpVehicleList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_grpVehicleList.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];

			// 
			// m_optNone
			// 
			this.m_optNone.Location = new System.Drawing.Point(216, 24);
			this.m_optNone.Name = "m_optNone";
			this.m_optNone.Size = new System.Drawing.Size(88, 20);
			this.m_optNone.TabIndex = 2;
			this.m_optNone.Text = ResourceHandler.GetValue("RetrievalVU.None", Globals.GetInstance().Culture);
			this.m_optNone.Click += new System.EventHandler(this.m_optNone_Click);
			this.m_optNone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_optNone.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_optIndividual
			// 
			this.m_optIndividual.Location = new System.Drawing.Point(120, 24);
			this.m_optIndividual.Name = "m_optIndividual";
			this.m_optIndividual.Size = new System.Drawing.Size(113, 20);
			this.m_optIndividual.TabIndex = 1;
			this.m_optIndividual.Text = ResourceHandler.GetValue("RetrievalVU.Individual", Globals.GetInstance().Culture);
			this.m_optIndividual.Click += new System.EventHandler(this.m_optIndividual_Click);
			this.m_optIndividual.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_optIndividual.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_optAll
			// 
			this.m_optAll.Location = new System.Drawing.Point(16, 24);
			this.m_optAll.Name = "m_optAll";
			this.m_optAll.Size = new System.Drawing.Size(98, 20);
			this.m_optAll.TabIndex = 0;
			this.m_optAll.Text = ResourceHandler.GetValue("RetrievalVU.All", Globals.GetInstance().Culture);
			this.m_optAll.Click += new System.EventHandler(this.m_optAll_Click);
			this.m_optAll.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_optAll.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_cmdCalenderEnd
			// 
			this.m_cmdCalenderEnd.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
			this.m_cmdCalenderEnd.Location = new System.Drawing.Point(176, 123);
			this.m_cmdCalenderEnd.Name = "m_cmdCalenderEnd";
			this.m_cmdCalenderEnd.Size = new System.Drawing.Size(24, 16);
			this.m_cmdCalenderEnd.TabIndex = 4;
			this.m_cmdCalenderEnd.Click += new System.EventHandler(this.m_cmdCalenderEnd_Click);
			this.m_cmdCalenderEnd.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_cmdCalenderEnd.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_cmdCalenderStart
			// 
			this.m_cmdCalenderStart.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
			this.m_cmdCalenderStart.Location = new System.Drawing.Point(176, 91);
			this.m_cmdCalenderStart.Name = "m_cmdCalenderStart";
			this.m_cmdCalenderStart.Size = new System.Drawing.Size(24, 16);
			this.m_cmdCalenderStart.TabIndex = 2;
			this.m_cmdCalenderStart.Click += new System.EventHandler(this.m_cmdCalenderStart_Click);
			this.m_cmdCalenderStart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_cmdCalenderStart.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_txtEndDate
			// 
			this.m_txtEndDate.Location = new System.Drawing.Point(86, 123);
			this.m_txtEndDate.Name = "m_txtEndDate";
			this.m_txtEndDate.Size = new System.Drawing.Size(83, 20);
			this.m_txtEndDate.Text = "";
			this.m_txtEndDate.TabIndex = 3;
			this.m_txtEndDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_txtEndDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_lblEndDate
			// 
			this.m_lblEndDate.Location = new System.Drawing.Point(22, 123);
			this.m_lblEndDate.Name = "m_lblEndDate";
			this.m_lblEndDate.Size = new System.Drawing.Size(70, 16);
			// This assignment chain also sets the start label's text, which is replaced when the
			// start label is set up further down.
			this.m_lblEndDate.Text = this.m_lblStartDate.Text = ResourceHandler.GetValue("RetrievalVU.EndDate", Globals.GetInstance().Culture);
			this.m_lblEndDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_lblEndDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_txtStartDate
			// 
			this.m_txtStartDate.Location = new System.Drawing.Point(86, 91);
			this.m_txtStartDate.Name = "m_txtStartDate";
			this.m_txtStartDate.Size = new System.Drawing.Size(83, 20);
			this.m_txtStartDate.TabIndex = 1;
			this.m_txtStartDate.Text = "";
			this.m_txtStartDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_txtStartDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// m_lblStartDate
			// 
			this.m_lblStartDate.Location = new System.Drawing.Point(22, 91);
			this.m_lblStartDate.Name = "m_lblStartDate";
			this.m_lblStartDate.Size = new System.Drawing.Size(70, 16);
			this.m_lblStartDate.Text = ResourceHandler.GetValue("RetrievalVU.StartDate", Globals.GetInstance().Culture);
			this.m_lblStartDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),
				FontStyle.Regular,
				GraphicsUnit.Point,
				0	);
			this.m_lblStartDate.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// 
			// UIVUArchiveRetrieval
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(804, 585);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelContent,
																		  this.panelContentNavBar,
																		  this.panelCountryIdentifier});
			this.Name = "UIVUArchiveRetrieval";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			// Sets the help topic for this screen from the "RETV" entry of the help topic table.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["RETV"]);
			toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			// Order matters: LoadParameters fills the site combo and default dates before
			// AttachToContentPanel queries the vehicle list with them. m_bLoadForm stays false
			// across the attach, so a site change it triggers does not run a second query. It
			// becomes true afterwards, so changes made by the user do query.
			LoadParameters();
            m_bLoadForm = false;
			AttachToContentPanel(inAppWindow, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
            m_bLoadForm = true;
		}
		#region EVENT HANDLERS
		/// <summary>
		/// Puts the screen in its default state: date boxes read-only, the evaluation-month and
		/// individual-vehicle options checked, and all four date boxes set to the first and last
		/// day of the evaluation month. It then fills the site combo and sets up tooltips. It runs
		/// once, from the constructor, before the form is attached.
		/// </summary>
		private void LoadParameters()
		{
			m_txtFromDate.ReadOnly = true;
			m_txtToDate.ReadOnly = true;
			m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
			m_txtStartDate.ReadOnly = true;
			m_txtEndDate.ReadOnly = true;
			m_optEvaluationMonth.Checked = true;
			m_cmdFromDate.Enabled = true ;
			m_cmdToDate.Enabled = true; 
			m_optIndividual.Checked = true; 
			m_lvwVehicleList.Enabled = true;
			// Month range: MonthYearToDate parses the "Month,Year" text and DaysInMonth gives the
			// last day. A February in a leap year therefore yields the 1st to the 29th, and any
			// other February the 1st to the 28th. Both ends are formatted with
			// CommonFunctions.DateToString.
			string strTemp =m_strEvaluationMonthDate;
			DateTime dt =CommonFunctions.MonthYearToDate(strTemp);
			int intMonth =dt.Month;
			int intYear =dt.Year;
			int intDays =DateTime.DaysInMonth(intYear,intMonth);
			DateTime dt1 = new DateTime(intYear,intMonth,1);
			DateTime dt2 = new DateTime(intYear,intMonth,intDays);
			endDate =CommonFunctions.DateToString(dt2);
			startDate =CommonFunctions.DateToString(dt1);
			m_txtStartDate.Text =startDate;
			m_txtEndDate.Text = endDate;
			m_txtFromDate.Text =startDate;
			m_txtToDate.Text =endDate;
			// FillSiteCombo fills the combo and m_SiteDS (passed by reference) and returns a
			// string kept in m_strSite; the Retrieval button later replaces m_strSite with the
			// combo text.
			m_strSite=DBGlobals.FillSiteCombo(m_cboSite,ref m_SiteDS);
			ToolTipUsage();
		}

		/// <summary>
		/// to handle directory button's event
		/// </summary>
		private void m_cmdFilePath_Click(object sender, System.EventArgs e)
		{
			// Opens the folder browser unless it is already showing, then copies its DirectoryPath
			// into the path box when that path is not null or blank. Cancelling with no path
			// therefore leaves the box unchanged. Any exception shows the cannot-open-folder
			// message and is logged.
			try
			{
				if(m_FolderBrowser == null)
				{
					m_FolderBrowser = new FolderBrowser();
				}
				if(!m_blnFolderBrowserOpen)
				{
					m_blnFolderBrowserOpen = true;
					m_FolderBrowser.ShowDialog();
					m_blnFolderBrowserOpen = false;
				}
				// DirectoryPath is checked even when the dialog was not shown on this click, so a
				// path from an earlier showing is copied again.
				if(m_FolderBrowser.DirectoryPath !=null)
				{
					if (m_FolderBrowser.DirectoryPath.Trim().Length>0)

					m_txtClientPC.Text = m_FolderBrowser.DirectoryPath;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.Cannotopenthefolder", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message, "RetrieveFile", "UIVUArchiveRetrieval.cs");
			}
		}

		/// <summary>
		/// user control event to handle calender's event
		/// </summary>
		private void m_cmdFromDate_Click(object sender, System.EventArgs e)
		{
			// Saves the checked vehicles first so FillVehicleList can re-check them, then switches
			// the date mode to individual dates. The dialog opens on the current from date, and an
			// empty result keeps the old text. The list is then refilled only when a to date
			// exists and is not earlier than the new from date.
			try
			{
				GetSelectedArchive();

				m_optIndividualDate.Checked = true;
				m_optEvaluationMonth.Checked = false;
				DateDialog dt = new DateDialog();
				string strDate = m_txtFromDate.Text;
				DateTime DateValue = CommonFunctions.StringToDate(strDate);
				int iMonth=DateValue.Month;			
				int iYear=DateValue.Year;
				int iDay=DateValue.Day;
				string monName=CommonFunctions.GetMonthName(iMonth);
				monName  = monName + ',' + System.Convert.ToString(iYear);
				dt.SetMonth(monName,iDay);
				dt.ShowDialog();
				m_txtFromDate.Text = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
				if(m_txtFromDate.Text=="")
				{m_txtFromDate.Text = strDate;}
				m_strDateFrom = m_txtFromDate.Text;
				// The list is emptied as soon as a from date is picked, and it stays empty if no
				// to date exists or the range is rejected.
				m_lvwVehicleList.Items.Clear();
				if(m_txtToDate.Text != "") 
				{
					m_strDateTo =m_txtToDate.Text;
					DateTime Date1,Date2;
					Date1 = CommonFunctions.StringToDate(m_strDateTo);
					Date2 = CommonFunctions.StringToDate(m_strDateFrom);
					// Date2 is the from date and Date1 the to date. A from date later than the to
					// date clears the to box and moves focus there instead of querying.
					if(Date2 >Date1)
					{
						MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.validateDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						m_txtToDate.Text= "";
						m_txtToDate.Focus();
					}
					else
					{
						FillVehicleList();
						// When All is the selected option, every refilled item is checked and the
						// list is disabled again, because the refill created new unchecked items.
						// The same step follows each refill below.
						if(m_optAll.Checked)
						{
							for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
							{
								m_lvwVehicleList.Items[i].Checked = true;
							}
							m_lvwVehicleList.BackColor= System.Drawing.Color.White;
							m_lvwVehicleList.Enabled = false;
						}
					}
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdFromDate_Click", "UIVUArchiveRetrieval");
			}
		}

		/// <summary>
		///  user control event to handle all radio button event
		/// </summary>
		private void m_optAll_Click(object sender, System.EventArgs e)
		{
			// Checks every current item and disables the list so the selection cannot be edited.
			// The items stay checked only until the next refill, which is why the refill paths
			// repeat this loop.
			for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
			{
				m_lvwVehicleList.Items[i].Checked = true;
			}
			m_lvwVehicleList.Enabled = false;
		}

		/// <summary>
		/// handle optIndividual for selecteing indivdual 
		/// </summary>
		private void m_optIndividual_Click(object sender, System.EventArgs e)
		{
			// Only re-enables the list; any checks already present stay as they are.
			m_lvwVehicleList.Enabled = true;
		}

		/// <summary>
		/// to handle none button click event
		/// </summary>
		private void m_optNone_Click(object sender, System.EventArgs e)
		{
			// Clears every check, disables the list and empties the saved selection, so a later
			// refill does not re-check anything.
			for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
			{
				m_lvwVehicleList.Items[i].Checked = false;
			}
			m_lvwVehicleList.Enabled = false;
			strSelectedVehicle =string.Empty;
		}

		/// <summary>
		/// to handle todate click button event
		/// </summary>
		private void m_cmdToDate_Click(object sender, System.EventArgs e)
		{
			// Needs a from date: with an empty from box it only shows the date-first message.
			// Otherwise the dialog opens on the current to date, or on the from date when the to
			// box is empty, and a non-empty result replaces the to text.
			try
			{
				GetSelectedArchive();
				m_optIndividualDate.Checked = true;
				m_optEvaluationMonth.Checked = false;
				if(m_txtFromDate.Text != "") 
				{
					DateDialog dt = new DateDialog();
					string strDate = m_txtToDate.Text;
					if(m_txtToDate.Text == "")
					{strDate = m_txtFromDate.Text;}
					DateTime DateValue = CommonFunctions.StringToDate(strDate);
					int iMonth=DateValue.Month;			
					int iYear=DateValue.Year;
					int iDay=DateValue.Day;
					string monName=CommonFunctions.GetMonthName(iMonth);
					monName  = monName + ',' + System.Convert.ToString(iYear);
					dt.SetMonth(monName,iDay);
					dt.ShowDialog();
					try
					{
						// The from date is parsed with Convert.ToDateTime under the current
						// culture, and the to date with CommonFunctions.StringToDate. A parse
						// failure lands in the inner catch, which logs it and shows the date-first
						// message.
						DateTime strsndate = System.Convert.ToDateTime(m_txtFromDate.Text);
						strDate = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
						if(strDate != "")
						{
							m_txtToDate.Text = strDate;
						}
						// Reached when the dialog returned nothing and the to box was already
						// empty; the handler stops without querying.
						if(m_txtToDate.Text == "")
						{
							m_txtToDate.Text = "";
							return;
						}	
						m_strDateTo = m_txtToDate.Text;
						DateTime EDate = CommonFunctions.StringToDate(m_strDateTo);
						// A from date later than the chosen to date clears the to box; otherwise
						// the list is refilled for the new range.
						if (strsndate > EDate)
						{
							MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.validateDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
							m_txtToDate.Text= "";
							m_txtToDate.Focus();
						}
						else
						{
							FillVehicleList();
							if(m_optAll.Checked)
							{
								for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
								{
									m_lvwVehicleList.Items[i].Checked = true;
								}
								m_lvwVehicleList.BackColor= System.Drawing.Color.White;
								m_lvwVehicleList.Enabled = false;
							}
						}
					}
					catch(Exception ex)
					{
						Logger.GetInstance().Log("Error : " + ex.Message, "RetrieveFile", "UIVUArchiveRetrieval.cs");
						MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.DateFirst", Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}	
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.DateFirst", Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			catch(Exception ex)
			{			
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdToDate_Click", "UIVUArchiveRetrieval");
			}
		}

		/// <summary>
		/// to handle radio button click event
		/// </summary>
		private void m_optEvaluationMonth_Click(object sender, System.EventArgs e)
		{
			// Saves the checked vehicles, sets the from and to boxes to the first and last day of
			// the month held in m_strEvaluationMonthDate, and refills the list for that range. It
			// reads the stored month string, not the text box, so it depends on the month button
			// and LoadParameters keeping the two in step.
			GetSelectedArchive();
			m_txtFromDate.ReadOnly = true;
			m_txtToDate.ReadOnly = true;
			string strTemp =m_strEvaluationMonthDate; 
			DateTime dt =CommonFunctions.MonthYearToDate(strTemp);
			int intMonth =dt.Month;
			int intYear =dt.Year;
			int intDays =DateTime.DaysInMonth(intYear,intMonth);
			DateTime dt1 = new DateTime(intYear,intMonth,1);
			DateTime dt2 = new DateTime(intYear,intMonth,intDays);
			endDate =CommonFunctions.DateToString(dt2);
			startDate =CommonFunctions.DateToString(dt1);
			m_txtFromDate.Text =startDate;
			m_txtToDate.Text =endDate;
			// startDate and endDate are read back from the boxes just written, so they hold the
			// same formatted strings.
			startDate =m_txtFromDate.Text;
			endDate = m_txtToDate.Text;
			FillVehicleList();
			if(m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}
				m_lvwVehicleList.Enabled = false;
			}

		}

		/// <summary>
		/// user control event to handle calender's event
		/// </summary>
		private void m_cmdCalenderEnd_Click(object sender, System.EventArgs e)
		{
			// Works on the start and end date boxes only and never refills the vehicle list. An
			// empty start box shows the date-first message. Otherwise the dialog opens on the end
			// date, or on the start date when the end is empty, and a non-empty result becomes the
			// new end date.
			try
			{
				if(m_txtStartDate.Text == "")
				{
					MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.DateFirst", Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				else
				{
					string strDate = m_txtEndDate.Text;
					if(m_txtEndDate.Text == "")
					{strDate = m_txtStartDate.Text;}
					DateDialog dt = new DateDialog();
					DateTime DateValue = CommonFunctions.StringToDate(strDate);
					int iMonth=DateValue.Month;			
					int iYear=DateValue.Year;
					int iDay=DateValue.Day;
					string monName=CommonFunctions.GetMonthName(iMonth);
					monName  = monName + ',' + System.Convert.ToString(iYear);
					dt.SetMonth(monName,iDay);
					dt.ShowDialog();
					strDate = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
					if(strDate != "")
					{
						m_txtEndDate.Text = strDate;
					}
					// The end and start box texts become the static m_strDateTo and m_strDateFrom;
					// the Retrieval button also sets them from these same boxes.
					m_strDateTo = m_txtEndDate.Text;
					m_strDateFrom = m_txtStartDate.Text;
					// Both ends are parsed with Convert.ToDateTime, and an empty end string stops
					// the handler before it is parsed. The evaluation month text is parsed the
					// same way, so a value it cannot read throws, and the catch below logs it
					// without making the range check.
					DateTime strsxdate = System.Convert.ToDateTime(m_strDateFrom);
					if(m_strDateTo == "")
					{
						return;
					}
					DateTime ssMdate = System.Convert.ToDateTime(m_strDateTo);
					m_strEvaluationMonthDate =m_txtEvaluationMonth.Text;
					DateTime sssEdate = System.Convert.ToDateTime(m_strEvaluationMonthDate);
					// A start later than the end clears the end box and moves focus to it.
					if (strsxdate > ssMdate)
					{
						MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.validateDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						m_txtEndDate.Text = "";
						m_txtEndDate.Focus();							
					}
					
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdCalenderEnd_Click", "UIVUArchiveRetrieval");
			}

		}

		/// <summary>
		/// to handle the Calender for selecting dates
		/// </summary>
		private void m_cmdCalenderStart_Click(object sender, System.EventArgs e)
		{
			// Opens the form-level cmdDateDialog on the current start date; an empty result keeps
			// the previous text. When an end date is present it is compared with the new start,
			// and a start later than the end clears the end box. Like the end button, this changes
			// no vehicle list.
			try
			{
				string strDate = m_txtStartDate.Text;
				// StringToDate runs on the current start text before the dialog opens; if it
				// throws, the catch logs the error and no dialog appears.
				DateTime DateValue = CommonFunctions.StringToDate(strDate);
				int iMonth=DateValue.Month;			
				int iYear=DateValue.Year;
				int iDay=DateValue.Day;
				string monName=CommonFunctions.GetMonthName(iMonth);
				monName  = monName + ',' + System.Convert.ToString(iYear);
				cmdDateDialog.SetMonth(monName,iDay);
				cmdDateDialog.ShowDialog();
				m_txtStartDate.Text = cmdDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if(m_txtStartDate.Text == "")
				{
					m_txtStartDate.Text = strDate;
				}
				m_strDateFrom = m_txtStartDate.Text;
				if(m_strDateFrom == null || m_strDateFrom == "")
				{
					return;
				}
				m_strDateTo = m_txtEndDate.Text;
				if(m_strDateTo !=null)
				{
					if (m_strDateTo.Trim().Length >0)
					{
						DateTime fromDate = System.Convert.ToDateTime(m_strDateFrom);
						DateTime toDate = System.Convert.ToDateTime(m_strDateTo);
						if (fromDate > toDate)
						{
							MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.validateDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
							m_txtEndDate.Text = "";
							m_txtEndDate.Focus();							
						}
					}
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdCalenderStart_Click", "UIVUArchiveRetrieval");
			}
		}

		/// <summary>
		/// handle userconrol event 
		/// </summary>
		private void m_optIndividualDate_Click(object sender, System.EventArgs e)
		{
			// Saves the checked vehicles, fills the from and to boxes with the whole month before
			// the evaluation month, and refills the list. Example: an evaluation month of January
			// gives iMonth 0, which wraps to 12 with the year reduced by one, so the range runs
			// from the 1st to the 31st of the previous December.
			GetSelectedArchive();
			if(m_cmdFromDate.Enabled == false)
			{
				m_cmdFromDate.Enabled = true;
				m_cmdToDate.Enabled = true;
			}
			m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
			DateTime dtTemp = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);				
			int iMonth;
			int iYear = dtTemp.Year;
			iMonth = dtTemp.Month-1;
			if (iMonth == 0) { iMonth = 12; iYear--; }
			int iDays = DateTime.DaysInMonth(iYear,iMonth);
			DateTime start = new DateTime(iYear,iMonth,1);
			DateTime end = new DateTime(iYear,iMonth,iDays);
			// These two boxes are written with ToShortDateString, the current culture's short
			// format, while the evaluation-month paths use CommonFunctions.DateToString.
			// FillVehicleList and the date buttons later read both back as strings.
			m_txtFromDate.Text = start.ToShortDateString();
			m_txtToDate.Text = end.ToShortDateString();
			m_strStartDate = m_txtFromDate.Text;
			m_strEndDate = m_txtToDate.Text;
			m_txtFromDate.Focus();
			startDate =m_txtFromDate.Text;
			endDate = m_txtToDate.Text;
			FillVehicleList();
			if(m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}
				m_lvwVehicleList.Enabled = false;
			}
		}

		/// <summary>
		/// to handle index changed event
		/// </summary>
		private void m_cboSite_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills the list for the new site only once construction has finished (m_bLoadForm).
			// The All handling below runs in either case, on whatever items exist.
			if(m_bLoadForm)
			{ FillVehicleList(); }
			if(m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}
				m_lvwVehicleList.Enabled = false;
			}
		}

		/// <summary>
		///handles month value changed event
		/// </summary>
		private void m_cmdMonthValue_Click(object sender, System.EventArgs e)
		{	
			// Saves the checked vehicles and opens the form-level month dialog on the current
			// month. It writes back a localized month name (resource key "EvaluationMonth." plus
			// the dialog's month string) joined to the year with a comma. The date boxes are
			// emptied, the mode returns to evaluation month, and the list is refilled twice: first
			// with empty from and to strings, then again after the new month's first and last days
			// are written. The second refill is the result that stays on screen.
			try
			{
				GetSelectedArchive();
				string strEvalMonth = m_txtEvaluationMonth.Text;
				// This uses the form-level dialog dt; the month date further down is dtMonth.
				dt.SetMonth(strEvalMonth,1);
				dt.ShowDialog();
				string sYear = dt.GetYear().ToString();
				string sMonth =ResourceHandler.GetValue("EvaluationMonth."+dt.GetMonthString(), Globals.GetInstance().Culture);
				m_txtEvaluationMonth.Text =sMonth+','+sYear;
				m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
				// The test is on the entry existing, so a session without an EvaluationMonth entry
				// is not given one here.
				if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!=null)
				{Globals.GetInstance().SessionInfo["EvaluationMonth"]=m_txtEvaluationMonth.Text;}
                m_optEvaluationMonth.Checked = true;
				m_optIndividualDate.Checked = false;
				m_txtFromDate.Text = "";
				m_txtToDate.Text = "";
				m_txtStartDate.Text = "";
				m_txtEndDate.Text = "";
				m_txtFromDate.ReadOnly = true;
				m_txtToDate.ReadOnly = true;
				m_cmdFromDate.Enabled = true;
				m_cmdToDate.Enabled = true; 
				FillVehicleList();					

				if(m_optAll.Checked)
				{
					for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
					{
						m_lvwVehicleList.Items[i].Checked = true;
					}
					m_lvwVehicleList.Enabled = false;
				}
				// Unless All is selected, the individual-vehicle option is selected so the list
				// can be edited.
				if (!m_optAll.Checked) m_optIndividual.Checked = true; 
				string strTemp =m_strEvaluationMonthDate;
				DateTime dtMonth =CommonFunctions.MonthYearToDate(strTemp);
				int intMonth =dtMonth.Month;
				int intYear =dtMonth.Year;
				int intDays =DateTime.DaysInMonth(intYear,intMonth);
				DateTime dt1 = new DateTime(intYear,intMonth,1);
				DateTime dt2 = new DateTime(intYear,intMonth,intDays);
				endDate =CommonFunctions.DateToString(dt2);
				startDate =CommonFunctions.DateToString(dt1);
				m_txtStartDate.Text =startDate;
				m_txtEndDate.Text = endDate;
				m_txtFromDate.Text =startDate;
				m_txtToDate.Text =endDate;
				FillVehicleList();	
				if(m_optAll.Checked)
				{
					for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
					{
						m_lvwVehicleList.Items[i].Checked = true;
					}
					m_lvwVehicleList.BackColor= System.Drawing.Color.White;
					m_lvwVehicleList.Enabled = false;
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdMonthValue_Click", "UIVUArchiveRetrieval");
			}

		}

		/// <summary>
		/// handle radio button option changed event
		/// </summary>
		private void m_optClientPC_Click(object sender, System.EventArgs e)
		{
			// Re-enables the path box and folder button that the evaluation target disabled.
			if(m_cmdClientPC.Enabled == false)
			{
				m_cmdClientPC.Enabled = true; 
				m_txtClientPC.Enabled = true;
			}
		}

		/// <summary>
		/// handle radio button option changed event
		/// </summary>
		private void m_optForEvaluation_Click(object sender, System.EventArgs e)
		{
			// Disables the path box and folder button while the evaluation target is chosen. The
			// Retrieval button then skips the folder-existence check, because the path box is
			// disabled, and sends "IFS" as the target.
			if(m_cmdClientPC.Enabled == true)
			{
				m_optForEvaluation.Enabled =true;
				m_cmdClientPC.Enabled =false; 
				m_txtClientPC.Enabled= false;
			}
		}
		/// <summary>
		/// to handle retrieval call event
		/// </summary>
		private void m_cmdRetrieval_Click(object sender, System.EventArgs e)
		{
                // Saves the selection, decides the target and copies the whole screen state into
                // the static snapshot fields. The next instance of this form therefore starts from
                // these choices even if this retrieval is rejected below.
                GetSelectedArchive();
				if(m_optClientPC.Checked)
				{
					strTargetPath = m_txtClientPC.Text.Trim();
				}
				else
				{
					// A fixed target string is passed instead of a folder when the evaluation
					// option is selected.
					strTargetPath = "IFS";
				}

				// The static start and end strings passed on come from the from and to boxes,
				// while m_strDateFrom and m_strDateTo take the start and end boxes.
				m_strDateFrom = m_txtStartDate.Text;
				m_strDateTo = m_txtEndDate.Text;
				m_strStartDate = m_txtFromDate.Text;
				m_strEndDate = m_txtToDate.Text;
				m_blnEval = m_optEvaluationMonth.Checked;
				m_blnInd  = m_optIndividualDate .Checked;
				m_From = m_txtFromDate.Text;
				m_to = m_txtToDate.Text;
				m_Start =m_txtStartDate.Text;
				m_End =m_txtEndDate.Text;
				m_blnAll = m_optAll.Checked;
				m_strSite = m_cboSite.Text;
				m_blnNone = m_optNone.Checked;
				m_blnIndCheck = m_optIndividual.Checked;
				m_blnForEvlCheck = m_optForEvaluation.Checked;
				m_blnClientPCCheck = m_optClientPC.Checked;
				m_blnClientPC = m_optClientPC.Checked;
				m_strEval = m_txtEvaluationMonth.Text;

				// At least one checked item is required; otherwise only the select-vehicle message
				// is shown.
				if(m_lvwVehicleList.CheckedItems.Count > 0)
				{
					try
					{
						// The folder must exist when the path box is enabled, which is when the
						// client-PC target is chosen. Path text that DirectoryInfo cannot accept
						// throws, and the outer catch reports it with the folder message.
						if(m_txtClientPC.Enabled == true)
						{
							DirectoryInfo di = new DirectoryInfo(m_txtClientPC.Text.Trim());
							if (false==di.Exists)
							{
								MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.ValidFolder", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
								m_txtClientPC.Focus();
								return;
							}
						}
						// Two arrays of equal length, indexed by m, with one entry per checked
						// item in CheckedIndices order: the registration taken from the display
						// name, and the identifier from subitem 4.
						string[] strVehlicleId = new string[m_lvwVehicleList.CheckedIndices.Count];
						string[] strVehlicles = new string[m_lvwVehicleList.CheckedIndices.Count];
						int m =0;
						string strDisplayFormat =null;
						string strVehicle =null;
						foreach (int i in m_lvwVehicleList.CheckedIndices)
						{
							// In the registration-mark format the display name is the registration
							// itself. In the code format the name is "code, registration", so the
							// text after the last comma is taken; for example "A12, XY 345" gives
							// "XY 345". Only these two setting strings are recognized.
							strDisplayFormat =  Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
							if (strDisplayFormat.Equals("Registration Mark,Order by Registration Mark"))
							{
								strVehicle = m_lvwVehicleList.Items[i].SubItems[1].Text;
							}
							else if (strDisplayFormat.Equals("Vehicle Code, Registration Number Order By Code"))
							{
								string strVehicleName = m_lvwVehicleList.Items[i].SubItems[1].Text;
								int strLen= strVehicleName.LastIndexOf(",");
								string strRegNumber = strVehicleName.Substring(strLen+1);
								strVehicle = strRegNumber.Trim();
							}
							strVehlicles[m] = strVehicle.Trim();
							// The identifier comes from subitem 4, the same value
							// GetSelectedArchive saves.
							strVehlicleId[m] = m_lvwVehicleList.Items[i].SubItems[4].Text.Trim(); 
							m++;
						}
						string strSiteCode =null;
						try
						{
							// Publishes site code, site name and evaluation month to Globals and
							// marks the current operation as Retrieval. It then constructs
							// UIVUAuthArchRetrieval with the shared panels by reference, the
							// vehicle arrays, the target kind and path, the from and to dates, and
							// the site code. Failures here show the common error message.
							strSiteCode=DBGlobals.GetSelectedSiteCode(m_cboSite ,m_SiteDS);
							Globals.GetInstance().SiteCode =strSiteCode;
							Globals.GetInstance().Site =  m_strSite;
							Globals.GetInstance().EvaluationMonth =m_strEvaluationMonthDate;
							// m_AppWindow is the main window passed to AttachToContentPanel, so
							// the operation name is set on that window's Globals.
							m_AppWindow.Globals.CurrentOperation = "Retrieval";
							UIVUAuthArchRetrieval objDetails = new UIVUAuthArchRetrieval(m_AppWindow,ref panelContent,ref panelContentNavBar,ref  panelCountryIdentifier,strVehlicles,m_blnClientPC,strTargetPath,m_strStartDate,m_strEndDate,strVehlicleId,strSiteCode);
						}
						catch(Exception ex)
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
							Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdRetrieval_Click", "UIVUArchiveRetrieval");
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show(ResourceHandler.GetValue("UtilityExport.foldExist", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);				
						Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdRetrieval_Click", "UIVUArchiveRetrieval");
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.selectVehicle", Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
		}
		#endregion 
		#region METHODS
		/// <summary>
		/// to attach this panel to the Parent's content pane
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// Points this form's panel fields at the main window's panels, empties each one and
			// moves in the sub panel, the Retrieval button and the top-strip controls. It then
			// registers ReceiveCallback, sets the target folder, restores any snapshot from an
			// earlier Retrieval click, fills the vehicle list and reapplies the vehicle options.
			// It needs every control created and the site combo filled first.
			m_AppWindow = inAppWindow;
			panelContent = inPanelContent;
			panelContentNavBar = inPanelContentNavigation;
			panelCountryIdentifier = inPanelCountryIdentifier;
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.panelContentSubPanel);
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(this.m_cmdRetrieval);
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.m_cmdMonthValue,
																							   this.m_txtEvaluationMonth,
																							   this.m_lblEvaluationMonth,
																							   this.m_lblSite,
																							   this.m_cboSite});
			// The main window keeps this delegate so it can call ReceiveCallback, which records
			// the checked vehicles.
			inAppWindow.CallbackListener = new CallbackDelegate(this.ReceiveCallback);
			string folderPath = Convert.ToString(Globals.GetInstance().Settings["VUArchTargetDirRetr"]);
			// Convert.ToString(DBNull.Value) is an empty string, so both tests catch an empty
			// setting. The fallback is the RFS folder under the home directory value read from the
			// local-machine registry key.
			if(folderPath == "" || folderPath == System.Convert.ToString(System.DBNull.Value))
			{
				folderPath = RegistryHandler.ReadValueLM("TISOffice_HOME", @"SOFTWARE\QUARIREX\TISOffice\Common")+'\\'+"RFS";
			}
			else
			{
				m_txtClientPC.Text = folderPath;
			}
			m_txtClientPC.Text = folderPath;
			// strTargetPath is taken from the folder just resolved, so the path box shows the
			// configured folder each time rather than the one used by an earlier retrieval.
			strTargetPath = m_txtClientPC.Text;

			// When the last retrieval used evaluation-month mode, the range is recomputed from the
			// current evaluation month; otherwise any saved box texts are put back. On a first
			// visit every snapshot field is false or null, and the defaults from LoadParameters
			// stay.
			if(m_blnEval==true)
			{
				m_optEvaluationMonth.Checked = m_blnEval;
				string DateValue = m_txtEvaluationMonth.Text;
				DateTime dt = CommonFunctions.MonthYearToDate(DateValue);
				int intMonth = dt.Month;
				int intYear = dt.Year;
				int intDays = DateTime.DaysInMonth(intYear,intMonth);
				DateTime dt1 = new DateTime(intYear,intMonth,1);
				DateTime dt2 = new DateTime(intYear,intMonth,intDays);
				endDate =CommonFunctions.DateToString(dt2);
				startDate =CommonFunctions.DateToString(dt1);
				m_txtStartDate.Text =startDate;
				m_txtEndDate.Text = endDate;
				m_txtFromDate.Text =startDate;
				m_txtToDate.Text =endDate;
			}
			else
			{
				// Each saved text is restored only if it is not null, so boxes keep the
				// LoadParameters dates for anything never saved.
				if(m_From !=null)m_txtFromDate.Text =m_From;
				if(m_to !=null) m_txtToDate.Text=m_to;
				if(m_Start !=null)m_txtStartDate.Text =m_Start;
				if(m_End!=null)m_txtEndDate.Text =m_End;
			}
			if(m_blnInd == true) 
			{
				m_optIndividualDate.Checked = m_blnInd;
				m_cmdFromDate.Enabled = true ;
				m_cmdToDate.Enabled = true; 
			}
			// The list is filled before the vehicle options are restored, so that the All handling
			// at the end can check the new items.
			FillVehicleList();
			if(m_blnAll == true)
			{
				// These assignments only set radio states; the matching check and disable of items
				// happens in the block at the end.
				m_optAll.Checked  = m_blnAll;
			}
			if(m_blnNone==true)
			m_optNone.Checked = m_blnNone; 
			if (m_blnIndCheck==true)
				m_optIndividual.Checked = m_blnIndCheck; 
			if(m_blnClientPCCheck ==true)
				m_optClientPC.Checked =m_blnClientPCCheck;
			m_txtClientPC.Text = strTargetPath;
			// Restoring the evaluation target also disables the path box and folder button, as
			// m_optForEvaluation_Click does.
			if(m_blnForEvlCheck==true)
			{
				m_optForEvaluation.Checked =m_blnForEvlCheck;
				m_cmdClientPC.Enabled =false; 
				m_txtClientPC.Enabled= false;
			}
			if(m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
				{
					m_lvwVehicleList.Items[i].Checked = true;
				}
				m_lvwVehicleList.BackColor= System.Drawing.Color.White;
				m_lvwVehicleList.Enabled = false;
			}
		
		}

		/// <summary>
		/// to initilize the UI
		/// </summary>
		private void InitializeComponent()
		{
				components = new System.ComponentModel.Container();
				this.Size = new System.Drawing.Size(300,300);
				this.Text = "UIVUArchiveRetrieval";
				this.Load += new System.EventHandler(UIVUArchiveRetrieval_Load);
		}

		/// <summary>
		/// to fill the vehicle list 
		/// </summary>
		private void FillVehicleList()
		{
			// Rebuilds the vehicle list for the selected site and for the dates in the from and to
			// boxes, showing a wait cursor meanwhile. BOArchive.GetVehicleList fills a DataSet
			// whose first table holds download rows (five columns) and whose second holds the
			// site's vehicles (three columns). The two are merged into a VEHICLE table, turned
			// into list items, sorted by name and re-checked from strSelectedVehicle. Any
			// exception is logged and reported with the list-failed message.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				int iQuerystatusVal=0;
				string strSiteId = null;
				DataSet dsVehicleArchive = null;
				strSiteId =DBGlobals.GetSelectedSiteCode(m_cboSite,m_SiteDS);
				// An empty site code skips everything and leaves the list as it was.
				if(strSiteId != "")
				{
					// The site code is converted to an integer for m_iSiteID, so a non-numeric
					// code throws and is reported by the catch; the query itself receives the
					// string.
					m_iSiteID = System.Convert.ToInt32(strSiteId);
					startDate =m_txtFromDate.Text;
					endDate = m_txtToDate.Text;
					string strVehicleName=null;
					DataSet dsVehicle =null;
					dsVehicle = new DataSet();
					BOArchive objBOArchive = new BOArchive();
					iQuerystatusVal =objBOArchive.GetVehicleList(strSiteId, ref dsVehicle,startDate,endDate);
					// Status 0 is taken as success. Any other value leaves the old items in place,
					// though the saved selection is still reapplied below.
					if(iQuerystatusVal==0)
					{
						m_lvwVehicleList.Items.Clear();
						dsVehicleArchive = new DataSet();
						//Sufficient to display the vehicle list with the "SUCCESS" downloads
						dsVehicleArchive.Tables.Add("VEHICLE");
						// Columns are added in the order of the query's first table, so the
						// positional indexes used later (0 id, 1 registration, 2 last download
						// date, 3 archive status, 4 code) line up for rows from both sources.
						dsVehicleArchive.Tables["VEHICLE"].Columns.Add("KF_VEH_ID_NO");
						dsVehicleArchive.Tables["VEHICLE"].Columns.Add("KF_VEH_REG_NO");
						dsVehicleArchive.Tables["VEHICLE"].Columns.Add("KF_LASTDOWNLOAD_DATE");
						dsVehicleArchive.Tables["VEHICLE"].Columns.Add("KF_ARCHIVE_STATUS");
						dsVehicleArchive.Tables["VEHICLE"].Columns.Add("KF_VEH_CODE");
						
						DataRow drVehicle =null;
						for (int i=0;i<dsVehicle.Tables[0].Rows.Count;i++)
						{
							drVehicle = dsVehicleArchive.Tables["VEHICLE"].NewRow();
							drVehicle["KF_VEH_ID_NO"] = dsVehicle.Tables["Table"].Rows[i][0];
							drVehicle["KF_VEH_REG_NO"] = dsVehicle.Tables["Table"].Rows[i][1];
							drVehicle["KF_LASTDOWNLOAD_DATE"] = dsVehicle.Tables["Table"].Rows[i][2];
							drVehicle["KF_ARCHIVE_STATUS"] = dsVehicle.Tables["Table"].Rows[i][3];
							drVehicle["KF_VEH_CODE"] =dsVehicle.Tables["Table"].Rows[i][4];
							dsVehicleArchive.Tables["VEHICLE"].Rows.Add(drVehicle);
						}
						//The vehicle stays in the list even if no download exists in that period
						string strVehicleRegnNo = null;
						// Second table: the site's vehicles. A vehicle is appended only when its
						// registration (column 1) matches no row of the first table, so every
						// vehicle appears even without a download in the range, with its date and
						// status left empty. Example: downloads for A and B plus site vehicles A,
						// B and C add one extra row, for C.
						for (int i=0;i<dsVehicle.Tables[1].Rows.Count;i++)
						{
							strVehicleRegnNo = dsVehicle.Tables[1].Rows[i][1].ToString();
							// With no download rows at all, every site vehicle is added directly.
							if(dsVehicle.Tables[0].Rows.Count==0)
							{
								drVehicle = dsVehicleArchive.Tables["VEHICLE"].NewRow();
								drVehicle["KF_VEH_ID_NO"] = dsVehicle.Tables[1].Rows[i][0];
								drVehicle["KF_VEH_REG_NO"] = dsVehicle.Tables[1].Rows[i][1];
								drVehicle["KF_VEH_CODE"] =dsVehicle.Tables[1].Rows[i][2];
								dsVehicleArchive.Tables["VEHICLE"].Rows.Add(drVehicle);
							}
							else
							{
								int iMatchCount=0;
								for(int j=0;j<dsVehicle.Tables[0].Rows.Count;j++)
								{
									if(strVehicleRegnNo.Equals(dsVehicle.Tables[0].Rows[j][1].ToString()))
									{
										iMatchCount++;
									}
								}

								if(iMatchCount==0)
								{
									drVehicle = dsVehicleArchive.Tables["VEHICLE"].NewRow();
									drVehicle["KF_VEH_ID_NO"] = dsVehicle.Tables[1].Rows[i][0];
									drVehicle["KF_VEH_REG_NO"] = dsVehicle.Tables[1].Rows[i][1];
									drVehicle["KF_VEH_CODE"] =dsVehicle.Tables[1].Rows[i][2];
									dsVehicleArchive.Tables["VEHICLE"].Rows.Add(drVehicle);
								}
							}
						}

						// add items to the listview
						string strPrevVehicle="";
							// Each merged row becomes an item unless its display name equals that
							// of the row just before it. Only neighbouring duplicates are dropped,
							// so names A, A, B give two items but A, B, A give three.
							for (int i=0;i<dsVehicleArchive.Tables[0].Rows.Count;i++)
							{
								if(dsVehicleArchive.Tables[0].Rows[i].ItemArray.Length > 0 )
								{
									ListViewItem lstItem = new ListViewItem();

									// The display name is either the registration alone, or the
									// value in column 0 followed by ", " and the registration,
									// depending on the VehicleRegistrationDisplay setting. The
									// Retrieval button reverses the second form by splitting at
									// the last comma.
									string strDisplayFormat =  Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
									if (strDisplayFormat.Equals("Registration Mark,Order by Registration Mark"))
									{
										strVehicleName = dsVehicleArchive.Tables[0].Rows[i].ItemArray[1].ToString();
									}
									else if (strDisplayFormat.Equals("Vehicle Code, Registration Number Order By Code"))
									{
										strVehicleName = dsVehicleArchive.Tables[0].Rows[i].ItemArray[0].ToString();
										strVehicleName=strVehicleName+", "+dsVehicleArchive.Tables[0].Rows[i].ItemArray[1].ToString();
									}
									strVehicleName = strVehicleName.Trim(); 
					
									if(strPrevVehicle!=strVehicleName)
									{
										strPrevVehicle=strVehicleName;
										lstItem.SubItems.Add(strVehicleName);
										// To check whether the Downloaded status is 'SUCCESS'
										int iCntSuccess=0;
										// Only a status equal to SUCCESS shows the download date;
										// the comparison is made after invariant upper-casing, so
										// "success" also counts. Any other status, including the
										// empty status of vehicles added from the second table,
										// shows a blank date.
										string strStatus =dsVehicleArchive.Tables[0].Rows[i][3].ToString();
										strStatus = strStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
										if (strStatus != "SUCCESS")
										{
											iCntSuccess=1;
										}
										else
										{
											iCntSuccess=0;
										}
										if(iCntSuccess==0)
										{
											strDownloadDate = dsVehicleArchive.Tables[0].Rows[i].ItemArray[2].ToString().Trim();
										}
										else
										{
											strDownloadDate ="";
										}
										if(strDownloadDate=="")
										{
											strDownloadDate ="";
										}
										else
										{
											DateTime dt;
											dt =new DateTime();
											// The stored date is parsed with Convert.ToDateTime
											// and re-formatted with CommonFunctions.DateToString,
											// so the column uses the application's date format.
											dt = System.Convert.ToDateTime(strDownloadDate);
											strDownloadDate = CommonFunctions.DateToString(dt);
										}
										lstItem.SubItems.Add(strDownloadDate); 
										// Subitem 3 is a single space in a hidden column; subitem
										// 4 is the merged row's column 4, the value used as the
										// vehicle's identity.
										lstItem.SubItems.Add(" ");
										lstItem.SubItems.Add(dsVehicleArchive.Tables[0].Rows[i][4].ToString());
										m_lvwVehicleList.Items.Add(lstItem);
									}
								}
							}							
						// Each successful refill sorts by the name column ascending, resetting any
						// order chosen by clicking a header.
						m_VehicleListColumnSorter.ColumnIndex = 1;
						m_VehicleListColumnSorter.SortingOrder = SortOrder.Ascending;
						m_lvwVehicleList.ListViewItemSorter = m_VehicleListColumnSorter;
						m_lvwVehicleList.Sorting = System.Windows.Forms.SortOrder.Ascending;
						m_lvwVehicleList.Sort();
					}
					// Re-checks the items whose subitem 4 equals one of the saved comma-separated
					// values; each saved value checks at most the first matching item. This runs
					// after the rebuild, so selections survive changes of date, month or site.
					if(!string.IsNullOrEmpty(strSelectedVehicle))
					{
						char[]separators =new char[]{','};
						string[] lstArchVehicles = null;
						lstArchVehicles = strSelectedVehicle.Split(separators);
						if(lstArchVehicles.Length>0)
						{
							for(int j=0;j<lstArchVehicles.Length;j++)
							{
								for (int i = 0; i < m_lvwVehicleList.Items.Count; i++)
								{
									if(m_lvwVehicleList.Items[i].SubItems[4].Text.Trim().Equals(lstArchVehicles[j].ToString().Trim()))
									{
										m_lvwVehicleList.Items[i].Checked = true;
										break;
									}
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" +ex.Message,"FillVehicleList","UIVUArchiveRetrieval.cs");
				MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// to handle tooltips
		/// </summary>
		private void ToolTipUsage()
		{
			// Adds tooltips to the Retrieval, from-date and to-date buttons only when the Hint
			// setting converts to true. A new ToolTip object is used, with a 5000 ms display time,
			// a 10 ms initial delay and a 500 ms reshow delay. ShowAlways makes tips appear even
			// when the form is not active. A failure is logged and reported with a message.
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UIVUArchiveRetrieval.cs");
				bool bool1 = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]) ;
				if (bool1 == true)
				{
					ToolTip ToolTip1 = new ToolTip();
					ToolTip1.AutoPopDelay = 5000;
					ToolTip1.InitialDelay = 10;
					ToolTip1.ReshowDelay = 500;
					ToolTip1.ShowAlways = true;
					ToolTip1.SetToolTip(this.m_cmdRetrieval, ResourceHandler.GetValue("RetrievalVU.tooltipRetrieve",Globals.GetInstance().Culture));
					ToolTip1.SetToolTip(this.m_cmdToDate, ResourceHandler.GetValue("DriverReport.TTCmdCalender", Globals.GetInstance().Culture));
					ToolTip1.SetToolTip(this.m_cmdFromDate, ResourceHandler.GetValue("DriverReport.TTCmdCalender", Globals.GetInstance().Culture));
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" +ex.Message,"ToolTipUsage","UIVUArchiveRetrieval.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoDO.ToolTip", Globals.GetInstance().Culture));
			}
		}
		#endregion

		#region FORM EVENTS
		private void UIVUArchiveRetrieval_Load(object sender, System.EventArgs e)
		{

		}
		#endregion

		/// <summary>
		/// to wrap the Word in Listview column header for display
		/// </summary>
		/// <param name="actualText"></param>
		/// <returns></returns>
		private string WrapWords(string actualText)
		{

			// Splits on single spaces and starts a new line before a word whenever the text so far
			// plus that word would exceed m_maxWidth times the line count, which raises the limit
			// by 15 per line. Example, "Last download date here": " Last" (5), then " Last
			// download" (14). Next, 14+4 exceeds 15, so "date" starts line two. Then 19+4 stays
			// under 30, giving "Last download\ndate here" after Trim.
			string[] words = actualText.Split(' ');
			string actualString = string.Empty;
			int iWordCount = 1;
			foreach (string currentWord in words)
			{
				if (actualString.Length + currentWord.Length > (m_maxWidth * iWordCount))
				{
					actualString = actualString + "\n" + currentWord;
					iWordCount++;
				}
				else actualString = actualString + ' ' + currentWord;
			}
			return actualString.Trim();
		}

		/// <summary>
		/// Sorting when the columns are clicked
		/// </summary>
		private void m_lvwVehicleList_ColumnClicked(
			object sender, 
			ColumnClickEventArgs e)
		{
			// 2 stands for download Date Column
			if(e.Column == 2)
			{
				// The download date column (index 2) is compared as DateTime and every other
				// column as text. The direction flips on each click, whatever column was clicked
				// before, so after a successful refill, which leaves ascending order, the first
				// click on any header sorts descending.
				m_VehicleListColumnSorter.DataType = typeof(DateTime); 
			}
			else
			{
				m_VehicleListColumnSorter.DataType = typeof(string);
			}
			if (m_VehicleListColumnSorter.SortingOrder == SortOrder.Descending)
			{
				m_VehicleListColumnSorter.SortingOrder = SortOrder.Ascending;
			}
			else
			{			
				m_VehicleListColumnSorter.SortingOrder = SortOrder.Descending;			
			}
			m_VehicleListColumnSorter.ColumnIndex = e.Column;
			m_lvwVehicleList.Sort();
		}
		#region PUBLIC METHODS
		/// <summary>
		/// Records the subitem 4 identifiers of all checked items as one comma-separated string
		/// with the final comma dropped: items 7 and 12 give "7,12". With nothing checked, the
		/// saved selection becomes empty, so calling it after the list has been cleared forgets the
		/// earlier choice. Handlers call it before anything that refills the list.
		/// </summary>
		public void GetSelectedArchive()
		{
			if(m_lvwVehicleList.CheckedIndices.Count>0)
			{
				strSelectedVehicle = string.Empty;
				foreach (int i in m_lvwVehicleList.CheckedIndices)
				{
					strSelectedVehicle =  string.Concat(strSelectedVehicle,m_lvwVehicleList.Items[i].SubItems[4].Text.Trim());
					strSelectedVehicle = string.Concat(strSelectedVehicle,",");
				}
				// The length test guards the Substring; with at least one checked item the string
				// always ends in a comma at this point.
				if(strSelectedVehicle.Length>0)
					strSelectedVehicle = strSelectedVehicle.Substring(0,strSelectedVehicle.Length-1); 
			}
			else
				strSelectedVehicle=string.Empty;
		}
		#endregion
		/// <summary>
		/// Callback registered with the main window in AttachToContentPanel. It saves the checked
		/// identifiers exactly as GetSelectedArchive does, ignores its argument and always returns
		/// null.
		/// </summary>
		public  object ReceiveCallback(object objRetVal)
		{
			if(m_lvwVehicleList.CheckedIndices.Count>0)
			{
				strSelectedVehicle = string.Empty;
				foreach (int i in m_lvwVehicleList.CheckedIndices)
				{
					strSelectedVehicle =  string.Concat(strSelectedVehicle,m_lvwVehicleList.Items[i].SubItems[4].Text.Trim());
					strSelectedVehicle = string.Concat(strSelectedVehicle,",");
				}
				if(strSelectedVehicle.Length>0)
					strSelectedVehicle = strSelectedVehicle.Substring(0,strSelectedVehicle.Length-1); 
			}
			else
				strSelectedVehicle=string.Empty;
			return null;
		}
	}
}
