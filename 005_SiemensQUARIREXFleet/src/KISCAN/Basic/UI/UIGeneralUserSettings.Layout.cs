/*
 * Builds, in its constructor, the full control tree of the general user settings screen: OK and
 * Cancel buttons for the navigation bar, and a three-page tab control with display, export/import
 * and transport type settings. Each control is created first and then given its position, size and
 * localized text from ResourceHandler, plus the font and colour from the shared Globals tables,
 * and is wired to event handlers held in other parts of the class. The finished tab control and
 * buttons then replace whatever the three panels passed in held, and the main window's callback
 * and result listeners are pointed at this object. After that, rows on the export page are hidden
 * and group boxes are moved according to the company and archive flags, and LoadParameters runs
 * last, on the completed controls. The fields declared here hold per-setting values, colour
 * components, tab selection and status flags that the other parts of this partial class work with.
 */
#region Namespaces
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{	
	// class for general user settings
	public partial class UIGeneralUserSettings
	{
		#region Local Variables

		//instance object for the folder browser
		private Common.FolderBrowser m_FolderBrowser = new Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser();

		//local flag
		private bool m_bFolderBrowserOpen = false;

		//local flag
		private bool m_flag=false;

		//reference integer to choose between the tabs based on the response
		private int m_iTabValue =0;

		//reset value
		private int  m_iRetval = -1;
		
		//hashtable variable
		private System.Collections.Hashtable HtGlobal = new System.Collections.Hashtable();
        
		//local arrays
		private string[] m_arrMainWindow = null;
		/// <summary>
		/// Like m_arrMainWindow just above, these string arrays start as null and no statement in
		/// this part of the class fills them, so reading an element before they are assigned throws
		/// NullReferenceException.
		/// </summary>
		private string[] m_arrDriverReferenceName = null;
		private string[] m_arrVehicleRegistrationDisplay = null;
		private string[] m_arrSiteDisplay = null;
		/// <summary>
		/// Field separator choices, also null until assigned elsewhere; the matching drop-down list
		/// built below is a DropDownList, so whatever fills it sets the only values a user can
		/// pick.
		/// </summary>
		private string[] m_arrFieldSeperator = null;

		//local variables
		private byte m_bBackGroundCR = 0;
		/// <summary>
		/// Each colour setting is kept as three byte fields whose names end in R, G and B; a byte
		/// spans 0 to 255, the same range as one channel of System.Drawing.Color. Every triple,
		/// including this background one, starts at 0, 0, 0 until loaded values replace it.
		/// </summary>
		private byte m_bBackGroundCG = 0;
		private byte m_bBackGroundCB = 0;
		/// <summary>
		/// Text colour triple, with the same 0 to 255 range per component and the same all-zero
		/// start as the background triple.
		/// </summary>
		private byte m_bTextColorCR = 0;
		private byte m_bTextColorCG = 0;
		private byte m_bTextColorCB = 0;
		/// <summary>
		/// Marking and selection colour triples follow the same R, G, B layout; nothing in the
		/// constructor writes them, so their values come from code run later, such as
		/// LoadParameters.
		/// </summary>
		private byte m_bMarkingColorCR = 0;
		private byte m_bMarkingColorCG = 0;
		private byte m_bMarkingColorCB = 0;
		private byte m_bSelectionColorCR = 0;
		private byte m_bSelectionColorCG = 0;
		private byte m_bSelectionColorCB = 0;
		/// <summary>
		/// Four more R, G, B triples, for the driving, active, passive and resting colours; the
		/// one-character boxes in the activities group are read-only and only have DoubleClick
		/// wired, so these values are not typed in by the user.
		/// </summary>
		private byte m_bAbbrDrivingCR = 0;
		private byte m_bAbbrDrivingCG = 0;
		private byte m_bAbbrDrivingCB = 0;
		private byte m_bAbbrActiveCR = 0;
		private byte m_bAbbrActiveCG = 0;
		private byte m_bAbbrActiveCB = 0;
		private byte m_bAbbrPassiveCR = 0;
		private byte m_bAbbrPassiveCG = 0;
		private byte m_bAbbrPassiveCB = 0;
		private byte m_bAbbrRestingCR = 0;
		private byte m_bAbbrRestingCG = 0;
		private byte m_bAbbrRestingCB = 0;
		/// <summary>
		/// Text for the four activity entries; all start as null rather than an empty string, which
		/// matters to any reader that tests for null before using them.
		/// </summary>
		private string m_strDriving = null;
		private string m_strActive = null;
		private string m_strPassive = null;
		private string m_strResting = null;
		/// <summary>
		/// Main window choice as text; the m_cboMainWindow list it is compared with is a
		/// DropDownList, so a chosen entry is always one of the items placed in that list.
		/// </summary>
		private string m_strMainWindow = null;
		/// <summary>
		/// Hint and auto-save flags both start false; the Show group's check box and the auto-save
		/// check box on the display page are the visible controls with matching names.
		/// </summary>
		private bool m_bHint = false;
		private bool m_bAutoSave = false;
		/// <summary>
		/// Display choices for driver, vehicle and site; each starts as null, and the matching
		/// combo boxes on the display page only accept listed items.
		/// </summary>
		private string m_strDriverName = null;
		private string m_strVehicleDisplay = null;
		private string m_strSiteDisplay = null;
		/// <summary>
		/// Six directory paths, one per text box on the export page; all start as null, so code
		/// that concatenates them with file names must first check that a value has been loaded.
		/// </summary>
		private string m_strDirDriverReport = null;
		private string m_strDirVehicleReport = null;
		private string m_strDirSecurityReport = null;
		private string m_strDirArchiveReport = null;
		private string m_strDirMasterDataExport = null;
		private string m_strDirMasterDataImport = null;
		/// <summary>
		/// Chosen field separator as text, null until set.
		/// </summary>
		private string m_strFieldSeperator = null;
		/// <summary>
		/// Goods, passenger and others flags; the radio buttons with these names share one group
		/// box, where Windows Forms lets only one of them be checked at a time.
		/// </summary>
		private bool m_bGoods = false;
		private bool m_bPassenger = false;
		private bool m_bOthers = false;
		/// <summary>
		/// Prompt setup flags for showing details, break details and journey details; they start
		/// false and are independent of each other, like the three check boxes in the prompt setup
		/// group.
		/// </summary>
		private bool m_bShowDetail = false;
		private bool m_bBreakDetail = false;
		private bool m_bJourneyDetail = false;
		/// <summary>
		/// National and international flags; their radio buttons share the default journey details
		/// group, so on screen at most one is checked.
		/// </summary>
		private bool m_bNational = false;
		private bool m_bInterNational = false;
		/// <summary>
		/// Regular and non-regular flags, mirroring the two radio buttons in the default service
		/// type group, which likewise allow only one checked at once.
		/// </summary>
		private bool m_bRegular = false;
		private bool m_bNonRegular = false;
		
		//Boolean variable to enable or disable Print and export function
		private bool m_bResult = false;
		
		// boolean variables for three tabs
		private bool m_statusTab1 = false;
		/// <summary>
		/// Status flags for the second and third tabs, false at start like m_statusTab1.
		/// </summary>
		private bool m_statusTab2 = false;
		private bool m_statusTab3 = false;

		#endregion Local Variables
		
		#region Constructor
		// constructor for ui General usersettings class
		public UIGeneralUserSettings(MainWindow inm_appWindow, ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
		{
			// The main window reference is stored before any control is built; the same object is
			// used further down through the parameter inm_appWindow for icon paths and for
			// registering listeners.
			m_appWindow = inm_appWindow;
			// The creation is logged before any control is made, so a failure further down, such
			// as a missing icon file, still leaves this entry behind.
			Logger.GetInstance().Log("Creating an Object for the User Setting","UIGeneralCompanySettings","UIGeneralUserSettings.cs");
			
			//create command buttons ok and cancel
			this.m_cmdOk = new System.Windows.Forms.Button();
			// Cancel is created beside OK; both end up in the navigation bar panel at the end of
			// the constructor, not inside the tab control.
			this.m_cmdCancel = new System.Windows.Forms.Button();

			//creating for the tab control
			this.m_tbcGeneralUserSettingsTab = new System.Windows.Forms.TabControl();
			// Display page and its controls; they are only created here, and their parent is set
			// later through Controls.Add, so the order of creation has no effect on where they
			// appear.
			this.m_tabDisplay = new System.Windows.Forms.TabPage();
			this.m_cboSiteDisplay = new System.Windows.Forms.ComboBox();
			this.m_lblSiteDisplay = new System.Windows.Forms.Label();
			this.m_cboVehicleRegistration = new System.Windows.Forms.ComboBox();
			this.m_lblVehicleRegistration = new System.Windows.Forms.Label();
			this.m_cboDriverName = new System.Windows.Forms.ComboBox();
			this.m_lblDriverName = new System.Windows.Forms.Label();
			this.m_chkAutoSave = new System.Windows.Forms.CheckBox();
			this.m_grpbxMainWindow = new System.Windows.Forms.GroupBox();
			this.m_imgMainWindow = new System.Windows.Forms.PictureBox();
			this.m_cboMainWindow = new System.Windows.Forms.ComboBox();
			this.m_grpbxActivities = new System.Windows.Forms.GroupBox();
			this.m_txtRestingTime = new System.Windows.Forms.TextBox();
			this.m_lblAbbrRestingTime = new System.Windows.Forms.Label();
			this.m_txtAbbrPassiveTime = new System.Windows.Forms.TextBox();
			this.m_txtAbbrActiveTime = new System.Windows.Forms.TextBox();
			this.m_lblAbbrActiveTime = new System.Windows.Forms.Label();
			this.m_lblAbbrPassiveTime = new System.Windows.Forms.Label();
			this.m_txtAbbrDriving = new System.Windows.Forms.TextBox();
			this.m_lblAbbrDriving = new System.Windows.Forms.Label();
			this.m_grpbxShow = new System.Windows.Forms.GroupBox();
			this.m_grpbxSeperator = new System.Windows.Forms.GroupBox();
			this.m_chkShow = new System.Windows.Forms.CheckBox();
			this.m_grpbxBarMonthGraph = new System.Windows.Forms.GroupBox();
			this.m_txtSelectionColour = new System.Windows.Forms.TextBox();
			this.m_lblSelectionColour = new System.Windows.Forms.Label();
			this.m_txtMarkingColour = new System.Windows.Forms.TextBox();
			this.m_txtTextColour = new System.Windows.Forms.TextBox();
			this.m_lblTextColour = new System.Windows.Forms.Label();
			this.m_lblMarkingColour = new System.Windows.Forms.Label();
			this.m_txtBackgroundColour = new System.Windows.Forms.TextBox();
			this.m_lblBackgroundColour = new System.Windows.Forms.Label();
			// Export page controls: a separator combo box, five folder buttons and the paired
			// labels and text boxes for the report and master data directories.
			this.m_tabExport = new System.Windows.Forms.TabPage();
			this.m_grpbxExport = new System.Windows.Forms.GroupBox();
			this.m_cboFieldSeperator = new System.Windows.Forms.ComboBox();
			this.m_cmdDirectoryVehicleReports = new System.Windows.Forms.Button();
			this.m_cmdDirectoryDriverReports = new System.Windows.Forms.Button();
			this.m_cmdDirectorySecurityReports = new System.Windows.Forms.Button();
			this.m_cmdDirectoryArchiveReports = new System.Windows.Forms.Button();
			this.m_cmdDirectoryExport = new System.Windows.Forms.Button();
			this.m_cmdDirectoryImport = new System.Windows.Forms.Button();
			this.m_lblDirectoryDriverReports = new System.Windows.Forms.Label();
			this.m_txtDirectoryVehicleReports = new System.Windows.Forms.TextBox();
			this.m_lblFieldSeperator = new System.Windows.Forms.Label();
			this.m_txtDirectorydriverReports		= new System.Windows.Forms.TextBox();
			this.m_lblDirectoryVehicleReports = new System.Windows.Forms.Label();
			// Transport type page with its nested group boxes, three check boxes and seven radio
			// buttons.
			this.m_tabTransportType = new System.Windows.Forms.TabPage();
			this.m_grpbxPassenger = new System.Windows.Forms.GroupBox();
			this.m_grpbxPromptSetup = new System.Windows.Forms.GroupBox();
			this.m_chkPromptJourneyDetails = new System.Windows.Forms.CheckBox();
			this.m_chkPromptBreakDetails = new System.Windows.Forms.CheckBox();
			this.m_chkShowDetails = new System.Windows.Forms.CheckBox();
			this.m_grpbxDefaultserviceType = new System.Windows.Forms.GroupBox();
			this.m_optNonRegular = new System.Windows.Forms.RadioButton();
			this.m_optRegular = new System.Windows.Forms.RadioButton();
			this.m_grpbxDefaultJourneyDetails = new System.Windows.Forms.GroupBox();
			this.m_optInternational = new System.Windows.Forms.RadioButton();
			this.m_optNational = new System.Windows.Forms.RadioButton();
			this.m_grpbxDefaultTransportType = new System.Windows.Forms.GroupBox();
			this.m_optOthers = new System.Windows.Forms.RadioButton();
			this.m_optPassenger = new System.Windows.Forms.RadioButton();
			this.m_optGoods = new System.Windows.Forms.RadioButton();
			// These labels, text boxes and the import group belong on the export page even though
			// they are created after the transport type controls; the Controls.Add calls below
			// decide their place.
			this.m_lblDirectoryExport = new System.Windows.Forms.Label();
			this.m_lblDirectoryImport = new System.Windows.Forms.Label();
			this.m_lblDirectorySecurityReports = new System.Windows.Forms.Label();
			this.m_lblDirectoryArchiveReports = new System.Windows.Forms.Label();
			this.m_grpbxImport = new System.Windows.Forms.GroupBox();
			this.m_txtDirectoryImport = new System.Windows.Forms.TextBox();
			this.m_txtDirectoryExport = new System.Windows.Forms.TextBox();
			this.m_txtDirectorySecurityReports = new System.Windows.Forms.TextBox();
			// Every control exists before any property is set; the SuspendLayout calls that follow
			// let the many Location, Size and Font changes below be applied to the containers
			// without laying each one out again on every change.
			this.m_txtDirectoryArchiveReports = new System.Windows.Forms.TextBox();

			//suspend the layout for the tab window
			m_tbcGeneralUserSettingsTab.SuspendLayout();

			//suspend the layout for the tab page1
			m_tabDisplay.SuspendLayout();
			
			//suspend the layout for the group box main window
			m_grpbxMainWindow.SuspendLayout();

			//suspend the layout for the group box activities
			m_grpbxActivities.SuspendLayout();

			//suspend the layout for the group box show
			m_grpbxShow.SuspendLayout();

			//suspend the layout for the group box bar month graph
			m_grpbxBarMonthGraph.SuspendLayout();

			//suspend the layout for the tab page2
			m_tabExport.SuspendLayout();
			
			//suspend the layout for the group box export
			m_grpbxExport.SuspendLayout();

			//suspend the layout for the tab page3
			m_tabTransportType.SuspendLayout();

			//suspend the layout for the group box passenger
			m_grpbxPassenger.SuspendLayout();

			//suspend the layout for the group box grpxbPromptSetup
			m_grpbxPromptSetup.SuspendLayout();

			//suspend the layout for the group box grpxbDefaultServiceType
			m_grpbxDefaultserviceType.SuspendLayout();

			//suspend the layout for the group box grpxbDefaultJourneyDetails
			m_grpbxDefaultJourneyDetails.SuspendLayout();

			//suspend the layout for the group box grpxbDefaultTransportType
			m_grpbxDefaultTransportType.SuspendLayout();

			//suspend the layout for the group box import
			m_grpbxImport.SuspendLayout();

			//suspend the layout for the group box Seperator
			m_grpbxSeperator.SuspendLayout();

			//ok cmdbutton
			this.m_cmdOk.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdOk.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The explicit cast means the ContentNavBar colour entry must hold a Color value;
			// anything else makes this line throw InvalidCastException.
			this.m_cmdOk.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// The icon path is built by plain concatenation, so GetIconLocation must return a
			// location ending in a directory separator; if the file is missing or unreadable the
			// Bitmap constructor throws and construction stops here.
			this.m_cmdOk.Image = new Bitmap(inm_appWindow.GetIconLocation() + "OK.ico");
			this.m_cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdOk.Location = new System.Drawing.Point(8, 9);
			this.m_cmdOk.Name = "m_cmdOk";
			// The 68 by 40 button leaves room for the icon at the top centre and the localized
			// caption at the bottom centre, set by ImageAlign and TextAlign.
			this.m_cmdOk.Size = new System.Drawing.Size(68, 40);
			// OK has TabIndex 25 and Cancel 22 in the same panel, so keyboard tabbing reaches
			// Cancel before OK.
			this.m_cmdOk.TabIndex = 25;
			this.m_cmdOk.Text = ResourceHandler.GetValue("Setting.Ok", Globals.GetInstance().Culture);
			this.m_cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// Click is handled by m_cmdOk_Click in another part of the class; nothing here checks
			// the entered values before that handler runs.
			this.m_cmdOk.Click += new System.EventHandler(this.m_cmdOk_Click);

			//cancel cmdbutton
			this.m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Cancel uses the same ContentNavBar font and colour as OK, so the two buttons stay
			// visually alike when the Globals entries change.
			this.m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			this.m_cmdCancel.Image = new Bitmap(inm_appWindow.GetIconLocation() + @"Cancel.Ico");
			this.m_cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			// OK spans x 8 to 76, so placing Cancel at x 80 leaves a 4 pixel gap; both sit at y 9
			// with the same 68 by 40 size.
			this.m_cmdCancel.Location = new System.Drawing.Point(80, 9);
			this.m_cmdCancel.Name = "m_cmdCancel";
			this.m_cmdCancel.Size = new System.Drawing.Size(68, 40);
			this.m_cmdCancel.TabIndex = 22;
			this.m_cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel", Globals.GetInstance().Culture);
			this.m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// Cancel's click goes to m_cmdCancel_Click, held in another part of the class.
			this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);

			// adding the tab pages to the tab control
			this.m_tbcGeneralUserSettingsTab.Controls.Add(this.m_tabDisplay);
			this.m_tbcGeneralUserSettingsTab.Controls.Add(this.m_tabExport);
			this.m_tbcGeneralUserSettingsTab.Controls.Add(this.m_tabTransportType);
			// The tab control and nearly every control below use the Content entries of the font
			// tables, while only the two navigation buttons use ContentNavBar.
			this.m_tbcGeneralUserSettingsTab.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_tbcGeneralUserSettingsTab.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			this.m_tbcGeneralUserSettingsTab.Location = new System.Drawing.Point(10, 10);
			this.m_tbcGeneralUserSettingsTab.Name = "generalSettingsTab";
			// Index 0 selects the display page when the screen first appears.
			this.m_tbcGeneralUserSettingsTab.SelectedIndex = 0;
			// Placed at 10, 10 with a size of 750 by 540, the tab control fills most of the
			// content panel it is added to near the end of the constructor.
			this.m_tbcGeneralUserSettingsTab.Size = new System.Drawing.Size(750, 540);
			this.m_tbcGeneralUserSettingsTab.TabIndex = 34;
			// The tab control's Click is routed to m_tbcGeneralUserSettingsTab_Click; it fires
			// when the tab strip is clicked, not when the selected page changes through the
			// keyboard.
			this.m_tbcGeneralUserSettingsTab.Click += new System.EventHandler(this.m_tbcGeneralUserSettingsTab_Click);

			//tab page display settings
			this.m_tabDisplay.Controls.Add(this.m_cboSiteDisplay);
			this.m_tabDisplay.Controls.Add(this.m_lblSiteDisplay);
			this.m_tabDisplay.Controls.Add(this.m_cboVehicleRegistration);
			this.m_tabDisplay.Controls.Add(this.m_lblVehicleRegistration);
			this.m_tabDisplay.Controls.Add(this.m_cboDriverName);
			this.m_tabDisplay.Controls.Add(this.m_lblDriverName);
			this.m_tabDisplay.Controls.Add(this.m_chkAutoSave);
			this.m_tabDisplay.Controls.Add(this.m_grpbxMainWindow);
			this.m_tabDisplay.Controls.Add(this.m_grpbxActivities);
			this.m_tabDisplay.Controls.Add(this.m_grpbxShow);
			this.m_tabDisplay.Controls.Add(this.m_grpbxBarMonthGraph);
			this.m_tabDisplay.Location = new System.Drawing.Point(4, 25);
			this.m_tabDisplay.Name = "TabPage1";
			// All three pages get the same 753 by 511 size and the same 4, 25 position, leaving
			// room for the tab strip above them.
			this.m_tabDisplay.Size = new System.Drawing.Size(753, 511);
			this.m_tabDisplay.TabIndex = 1;
			this.m_tabDisplay.Text = ResourceHandler.GetValue("Setting.Display", Globals.GetInstance().Culture);
			this.m_tabDisplay.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_tabDisplay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			// The page starts hidden; the tab control decides which page is shown from its
			// selected index.
			this.m_tabDisplay.Visible = false;

			//combo box site display
			this.m_cboSiteDisplay.Location = new System.Drawing.Point(24, 472);
			this.m_cboSiteDisplay.Name = "m_cboSiteDisplay";
			this.m_cboSiteDisplay.Size = new System.Drawing.Size(490, 24);
			// Tab order on this page runs driver 6, vehicle 7, site 8, after auto-save at 5,
			// following the top-to-bottom layout.
			this.m_cboSiteDisplay.TabIndex = 8;
			// DropDownList stops free typing, so the selection is always one of the items that
			// have been loaded into the list.
			this.m_cboSiteDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;    
			this.m_cboSiteDisplay.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cboSiteDisplay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//label site display
			this.m_lblSiteDisplay.BackColor = System.Drawing.SystemColors.Control;
			// Labels on this page take the system Control colour as background so they blend with
			// the page rather than standing out.
			this.m_lblSiteDisplay.Location = new System.Drawing.Point(24, 448);
			this.m_lblSiteDisplay.Name = "m_lblSiteDisplay";
			this.m_lblSiteDisplay.Size = new System.Drawing.Size(216, 16);
			this.m_lblSiteDisplay.Text = ResourceHandler.GetValue("Setting.SiteDisplay", Globals.GetInstance().Culture);
			this.m_lblSiteDisplay.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblSiteDisplay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// combo box vehicle registration
			this.m_cboVehicleRegistration.Location = new System.Drawing.Point(24, 408);
			this.m_cboVehicleRegistration.Name = "m_cboVehicleRegistration";
			this.m_cboVehicleRegistration.Size = new System.Drawing.Size(490, 24);
			this.m_cboVehicleRegistration.TabIndex = 7;
			this.m_cboVehicleRegistration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;			
			this.m_cboVehicleRegistration.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cboVehicleRegistration.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//label vehicle Registration
			this.m_lblVehicleRegistration.BackColor = System.Drawing.SystemColors.Control;
			this.m_lblVehicleRegistration.Location = new System.Drawing.Point(24, 384);
			this.m_lblVehicleRegistration.Name = "m_lblVehicleRegistration";
			this.m_lblVehicleRegistration.Size = new System.Drawing.Size(278, 16);
			this.m_lblVehicleRegistration.Text = ResourceHandler.GetValue("Setting.VehicleRegistration", Globals.GetInstance().Culture);
			this.m_lblVehicleRegistration.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblVehicleRegistration.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//combo box driver name
			this.m_cboDriverName.Location = new System.Drawing.Point(24, 344);
			this.m_cboDriverName.Name = "m_cboDriverName";
			this.m_cboDriverName.Size = new System.Drawing.Size(490, 24);
			this.m_cboDriverName.TabIndex = 6;
			this.m_cboDriverName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;			
			this.m_cboDriverName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cboDriverName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			//label driver name
			this.m_lblDriverName.BackColor = System.Drawing.SystemColors.Control;
			this.m_lblDriverName.Location = new System.Drawing.Point(24, 320);
			this.m_lblDriverName.Name = "m_lblDriverName";
			this.m_lblDriverName.Size = new System.Drawing.Size(246, 16);
			this.m_lblDriverName.Text = ResourceHandler.GetValue("Setting.DriverName", Globals.GetInstance().Culture);
			this.m_lblDriverName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblDriverName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			//checkbox auto save
			this.m_chkAutoSave.Location = new System.Drawing.Point(24, 272);
			this.m_chkAutoSave.Name = "m_chkAutoSave";
			// The auto-save check box is 700 pixels wide so that a long localized caption still
			// fits on one line.
			this.m_chkAutoSave.Size = new System.Drawing.Size(700, 24);
			this.m_chkAutoSave.TabIndex = 5;
			this.m_chkAutoSave.Text = ResourceHandler.GetValue("Setting.AutoSaveBetweenPages", Globals.GetInstance().Culture);
			this.m_chkAutoSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_chkAutoSave.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//group box main window
			this.m_grpbxMainWindow.Controls.Add(this.m_imgMainWindow);
			this.m_grpbxMainWindow.Controls.Add(this.m_cboMainWindow);
			this.m_grpbxMainWindow.Location = new System.Drawing.Point(16, 192);
			this.m_grpbxMainWindow.Name = "m_grpbxMainWindow";
			this.m_grpbxMainWindow.Size = new System.Drawing.Size(232, 72);
			this.m_grpbxMainWindow.TabIndex = 3;
			this.m_grpbxMainWindow.TabStop = false;
			this.m_grpbxMainWindow.Text = ResourceHandler.GetValue("Setting.MainWindow", Globals.GetInstance().Culture);
			this.m_grpbxMainWindow.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxMainWindow.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//image main window
			this.m_imgMainWindow.Image = new Bitmap(inm_appWindow.GetIconLocation() + @"NETHOOD.ICO");
			this.m_imgMainWindow.Location = new System.Drawing.Point(16, 26);
			this.m_imgMainWindow.Name = "m_imgMainWindow";
			this.m_imgMainWindow.Size = new System.Drawing.Size(23, 20);
			this.m_imgMainWindow.TabIndex = 3;
			this.m_imgMainWindow.TabStop = false;
			
			//combo box main window
			this.m_cboMainWindow.Location = new System.Drawing.Point(51, 26);
			this.m_cboMainWindow.Name = "m_cboMainWindow";
			this.m_cboMainWindow.Size = new System.Drawing.Size(168, 24);
			this.m_cboMainWindow.TabIndex = 1;
			// No font or colour is set on this combo box, so it takes the Font and ForeColor of
			// the group box that contains it, as Windows Forms passes these properties down to
			// children that do not set their own.
			this.m_cboMainWindow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;			

			//group box activities
			this.m_grpbxActivities.Controls.Add(this.m_txtRestingTime);
			this.m_grpbxActivities.Controls.Add(this.m_lblAbbrRestingTime);
			this.m_grpbxActivities.Controls.Add(this.m_txtAbbrPassiveTime);
			this.m_grpbxActivities.Controls.Add(this.m_txtAbbrActiveTime);
			this.m_grpbxActivities.Controls.Add(this.m_lblAbbrActiveTime);
			this.m_grpbxActivities.Controls.Add(this.m_lblAbbrPassiveTime);
			this.m_grpbxActivities.Controls.Add(this.m_txtAbbrDriving);
			this.m_grpbxActivities.Controls.Add(this.m_lblAbbrDriving);
			// The bar month graph group spans x 16 to 248, so this group starting at x 264 leaves
			// a 16 pixel gap between the two columns.
			this.m_grpbxActivities.Location = new System.Drawing.Point(264, 16);
			this.m_grpbxActivities.Name = "m_grpbxActivities";
			this.m_grpbxActivities.Size = new System.Drawing.Size(248, 160);
			this.m_grpbxActivities.TabIndex = 2;
			this.m_grpbxActivities.TabStop = false;
			this.m_grpbxActivities.Text = ResourceHandler.GetValue("Setting.Activities", Globals.GetInstance().Culture);
			this.m_grpbxActivities.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxActivities.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text colour restingTime
			this.m_txtRestingTime.Cursor = System.Windows.Forms.Cursors.Arrow;
			// Each colour box in this group sits at x 211, right of its label; all four are 23 by
			// 22, large enough to show a colour or a single letter.
			this.m_txtRestingTime.Location = new System.Drawing.Point(211, 125);
			this.m_txtRestingTime.Name = "m_txtRestingTime";
			this.m_txtRestingTime.Size = new System.Drawing.Size(23, 22);
			this.m_txtRestingTime.TabIndex = 4;
            // Double-click is the only interaction wired to this box; the handler lives in another
            // part of the class.
            this.m_txtRestingTime.DoubleClick += new System.EventHandler(this.m_txtRestingTime_DoubleClick);
			// MaxLength 1 limits typed input to one character, but ReadOnly below blocks typing
			// anyway; text set from code is not limited by MaxLength.
			this.m_txtRestingTime.MaxLength = 1;
			this.m_txtRestingTime.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// Read-only together with the arrow cursor makes the box act as a display swatch
			// rather than an input field.
			this.m_txtRestingTime.ReadOnly = true;

			//label colour restingTime
			this.m_lblAbbrRestingTime.Location = new System.Drawing.Point(17, 127);
			this.m_lblAbbrRestingTime.Name = "m_lblAbbrRestingTime";
			this.m_lblAbbrRestingTime.Size = new System.Drawing.Size(169, 16);
			this.m_lblAbbrRestingTime.Text = ResourceHandler.GetValue("Setting.ColourForRestingTime", Globals.GetInstance().Culture);
			this.m_lblAbbrRestingTime.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAbbrRestingTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text colour passivetime
			this.m_txtAbbrPassiveTime.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.m_txtAbbrPassiveTime.Location = new System.Drawing.Point(211, 91);
			this.m_txtAbbrPassiveTime.Name = "m_txtAbbrPassiveTime";
			this.m_txtAbbrPassiveTime.Size = new System.Drawing.Size(23, 22);
			this.m_txtAbbrPassiveTime.TabIndex = 3;
            // The passive box follows the same pattern as the resting box: a double-click handler,
            // one-character limit and read-only.
            this.m_txtAbbrPassiveTime.DoubleClick += new System.EventHandler(this.m_txtAbbrPassiveTime_DoubleClick);
			this.m_txtAbbrPassiveTime.MaxLength = 1;
			this.m_txtAbbrPassiveTime.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAbbrPassiveTime.ReadOnly = true;

			//text colour activeTime
			this.m_txtAbbrActiveTime.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.m_txtAbbrActiveTime.Location = new System.Drawing.Point(211, 61);
			this.m_txtAbbrActiveTime.Name = "m_txtAbbrActiveTime";
			this.m_txtAbbrActiveTime.Size = new System.Drawing.Size(23, 22);
			this.m_txtAbbrActiveTime.TabIndex = 2;
            // Active time box, tab index 2, with the same double-click, one-character and
            // read-only setup.
            this.m_txtAbbrActiveTime.DoubleClick += new System.EventHandler(this.m_txtAbbrActiveTime_DoubleClick);
			this.m_txtAbbrActiveTime.MaxLength = 1;
			this.m_txtAbbrActiveTime.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAbbrActiveTime.ReadOnly = true;

			//label colour activetime
			this.m_lblAbbrActiveTime.Location = new System.Drawing.Point(17, 61);
			// Labels in this group start at x 17 and are sized to their localized text, so a
			// longer translation may run under the colour box at x 211.
			this.m_lblAbbrActiveTime.Name = "m_lblAbbrActiveTime";
			this.m_lblAbbrActiveTime.Size = new System.Drawing.Size(162, 16);
			this.m_lblAbbrActiveTime.Text = ResourceHandler.GetValue("Setting.ColourForActiveTime", Globals.GetInstance().Culture);
			this.m_lblAbbrActiveTime.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAbbrActiveTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//label colour passivetime
			this.m_lblAbbrPassiveTime.Location = new System.Drawing.Point(17, 92);
			this.m_lblAbbrPassiveTime.Name = "m_lblAbbrPassiveTime";
			this.m_lblAbbrPassiveTime.Size = new System.Drawing.Size(180, 16);
			this.m_lblAbbrPassiveTime.Text = ResourceHandler.GetValue("Setting.ColourForPassiveTime", Globals.GetInstance().Culture);
			this.m_lblAbbrPassiveTime.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAbbrPassiveTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text colour driving
			this.m_txtAbbrDriving.Cursor = System.Windows.Forms.Cursors.Arrow;
			// The driving box gets the system InfoText colour for its text, unlike the other boxes
			// here, which set no ForeColor and take the group's colour.
			this.m_txtAbbrDriving.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_txtAbbrDriving.Location = new System.Drawing.Point(211, 28);
			this.m_txtAbbrDriving.Name = "m_txtAbbrDriving";
			this.m_txtAbbrDriving.Size = new System.Drawing.Size(23, 22);
			this.m_txtAbbrDriving.TabIndex = 1;
            // The driving box uses the same double-click hook as the other three activity boxes.
            this.m_txtAbbrDriving.DoubleClick += new System.EventHandler(this.m_txtAbbrDriving_DoubleClick);
			this.m_txtAbbrDriving.MaxLength = 1;
			this.m_txtAbbrDriving.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAbbrDriving.ReadOnly = true;

			//label colour driving
			this.m_lblAbbrDriving.Location = new System.Drawing.Point(17, 30);
			this.m_lblAbbrDriving.Name = "m_lblAbbrDriving";
			this.m_lblAbbrDriving.Size = new System.Drawing.Size(141, 16);
			// No ForeColor is set on this label, so it shows in the group box's ForeColor, which
			// comes from the Content colour entry.
			this.m_lblAbbrDriving.TabIndex = 2;
			this.m_lblAbbrDriving.Text = ResourceHandler.GetValue("Setting.ColourForDriving", Globals.GetInstance().Culture);
			this.m_lblAbbrDriving.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//group box show
			this.m_grpbxShow.Controls.Add(this.m_chkShow);
			this.m_grpbxShow.Location = new System.Drawing.Point(264, 192);
			this.m_grpbxShow.Name = "m_grpbxShow";
			this.m_grpbxShow.Size = new System.Drawing.Size(248, 72);
			this.m_grpbxShow.TabIndex = 4;
			this.m_grpbxShow.TabStop = false;
			this.m_grpbxShow.Text = ResourceHandler.GetValue("Setting.Show", Globals.GetInstance().Culture);
			this.m_grpbxShow.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxShow.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//checkbox hint
			this.m_chkShow.Location = new System.Drawing.Point(30, 28);
			// The hint check box is the only check box placed inside this group.
			this.m_chkShow.Size = new System.Drawing.Size(120, 28);
			this.m_chkShow.Name = "m_chkShow";
			this.m_chkShow.TabIndex = 1;
			this.m_chkShow.Text = ResourceHandler.GetValue("Setting.Hint", Globals.GetInstance().Culture);
			this.m_chkShow.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_chkShow.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//group box bar month graph
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_txtSelectionColour);
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_lblSelectionColour);
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_txtMarkingColour);
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_txtTextColour);
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_lblTextColour);
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_lblMarkingColour);
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_txtBackgroundColour);
			this.m_grpbxBarMonthGraph.Controls.Add(this.m_lblBackgroundColour);
			this.m_grpbxBarMonthGraph.Location = new System.Drawing.Point(16, 16);
			this.m_grpbxBarMonthGraph.Name = "m_grpbxBarMonthGraph";
			this.m_grpbxBarMonthGraph.Size = new System.Drawing.Size(232, 160);
			this.m_grpbxBarMonthGraph.TabIndex = 1;
			this.m_grpbxBarMonthGraph.TabStop = false;
			this.m_grpbxBarMonthGraph.Text = ResourceHandler.GetValue("Setting.BarMonthGraph", Globals.GetInstance().Culture);
			this.m_grpbxBarMonthGraph.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxBarMonthGraph.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text colour selection
			this.m_txtSelectionColour.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.m_txtSelectionColour.Location = new System.Drawing.Point(185, 123);
			this.m_txtSelectionColour.Name = "m_txtSelectionColour";
			// The four boxes in this group are read-only and start with empty text, so they show
			// nothing until code fills them, for example by setting a back colour.
			this.m_txtSelectionColour.ReadOnly = true;
			this.m_txtSelectionColour.Size = new System.Drawing.Size(23, 22);
			this.m_txtSelectionColour.TabIndex = 4;
			this.m_txtSelectionColour.Text = "";
            // The event wired is DoubleClick even though the handler's name ends in _Click; a
            // single click does nothing here.
            this.m_txtSelectionColour.DoubleClick += new System.EventHandler(this.m_txtSelectionColour_Click);
			this.m_txtSelectionColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			
			//label colour Selection
			this.m_lblSelectionColour.Location = new System.Drawing.Point(17, 123);
			this.m_lblSelectionColour.Name = "m_lblSelectionColour";
			this.m_lblSelectionColour.Size = new System.Drawing.Size(126, 16);
			this.m_lblSelectionColour.Text = ResourceHandler.GetValue("Setting.SelectionColor", Globals.GetInstance().Culture);
			this.m_lblSelectionColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblSelectionColour.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text colour marking
			this.m_txtMarkingColour.Cursor = System.Windows.Forms.Cursors.Arrow;
			// The marking colour row sits at y 91, between text at 61 and selection at 123, in
			// line with its label at 92.
			this.m_txtMarkingColour.Location = new System.Drawing.Point(185, 91);
			this.m_txtMarkingColour.Name = "m_txtMarkingColour";
			this.m_txtMarkingColour.ReadOnly = true;
			this.m_txtMarkingColour.Size = new System.Drawing.Size(23, 22);
			this.m_txtMarkingColour.TabIndex = 3;
			this.m_txtMarkingColour.Text = "";
			// Like the selection box, the marking box reacts to double-click through a handler
			// named _Click.
			this.m_txtMarkingColour.DoubleClick += new System.EventHandler(this.m_txtMarkingColour_Click);
			this.m_txtMarkingColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//text colour text
			this.m_txtTextColour.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.m_txtTextColour.Location = new System.Drawing.Point(185, 61);
			this.m_txtTextColour.Name = "m_txtTextColour";
			this.m_txtTextColour.ReadOnly = true;
			this.m_txtTextColour.Size = new System.Drawing.Size(23, 22);
			this.m_txtTextColour.TabIndex = 2;
			this.m_txtTextColour.Text = "";
			// Text colour box wired to DoubleClick, same as the other three in this group.
			this.m_txtTextColour.DoubleClick += new System.EventHandler(this.m_txtTextColour_Click);
			this.m_txtTextColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//label colour text
			this.m_lblTextColour.Location = new System.Drawing.Point(17, 61);
			this.m_lblTextColour.Name = "m_lblTextColour";
			this.m_lblTextColour.Size = new System.Drawing.Size(96, 16);
			this.m_lblTextColour.Text = ResourceHandler.GetValue("Setting.TextColor", Globals.GetInstance().Culture);
			this.m_lblTextColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblTextColour.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//label colour marking
			this.m_lblMarkingColour.Location = new System.Drawing.Point(17, 92);
			this.m_lblMarkingColour.Name = "m_lblMarkingColour";
			this.m_lblMarkingColour.Size = new System.Drawing.Size(138, 16);
			this.m_lblMarkingColour.Text = ResourceHandler.GetValue("Setting.MarkingColor", Globals.GetInstance().Culture);
			this.m_lblMarkingColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblMarkingColour.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text colour background
			this.m_txtBackgroundColour.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.m_txtBackgroundColour.Location = new System.Drawing.Point(185, 28);
			this.m_txtBackgroundColour.Name = "m_txtBackgroundColour";
			this.m_txtBackgroundColour.ReadOnly = true;
			this.m_txtBackgroundColour.Size = new System.Drawing.Size(23, 22);
			this.m_txtBackgroundColour.TabIndex = 1;
			this.m_txtBackgroundColour.Text = "";
			// The background box is the top row at y 28 and first in tab order, with TabIndex 1.
			this.m_txtBackgroundColour.DoubleClick += new System.EventHandler(this.m_txtBackgroundColour_Click);
			this.m_txtBackgroundColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//label colour background
			this.m_lblBackgroundColour.Location = new System.Drawing.Point(17, 30);
			this.m_lblBackgroundColour.Name = "m_lblBackgroundColour";
			this.m_lblBackgroundColour.Size = new System.Drawing.Size(141, 16);
			// This label's TabIndex has no effect on keyboard navigation, since labels cannot
			// receive focus.
			this.m_lblBackgroundColour.TabIndex = 2;
			this.m_lblBackgroundColour.Text = ResourceHandler.GetValue("Setting.Background", Globals.GetInstance().Culture);
			this.m_lblBackgroundColour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblBackgroundColour.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//tab page 2 export
			this.m_tabExport.Controls.Add(this.m_grpbxExport);
			this.m_tabExport.Controls.Add(this.m_grpbxImport);
			this.m_tabExport.Controls.Add(this.m_grpbxSeperator);
			this.m_tabExport.Location = new System.Drawing.Point(4, 25);
			this.m_tabExport.Name = "TabPage2";
			this.m_tabExport.Size = new System.Drawing.Size(753, 511);
			this.m_tabExport.TabIndex = 2;
			// The caption from Setting.ExportImport is replaced with Setting.Export further down
			// when either flag check hides rows.
			this.m_tabExport.Text = ResourceHandler.GetValue("Setting.ExportImport", Globals.GetInstance().Culture);
			this.m_tabExport.Visible = false;
			this.m_tabExport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_tabExport.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//group box export
			this.m_grpbxExport.Controls.Add(this.m_cboFieldSeperator);

			// Five folder buttons, one per directory row; each button's Click handler lives in
			// another part of the class.
			this.m_grpbxExport.Controls.Add(this.m_cmdDirectoryVehicleReports);
			this.m_grpbxExport.Controls.Add(this.m_cmdDirectoryDriverReports);
			this.m_grpbxExport.Controls.Add(this.m_cmdDirectorySecurityReports);
			this.m_grpbxExport.Controls.Add(this.m_cmdDirectoryArchiveReports);
			this.m_grpbxExport.Controls.Add(this.m_cmdDirectoryExport);

			this.m_grpbxExport.Controls.Add(this.m_lblDirectoryDriverReports);
			this.m_grpbxExport.Controls.Add(this.m_txtDirectoryVehicleReports);
			// The separator label, and the combo box added above, are added here but added again
			// to the separator group below; a control has only one parent, so the later Add moves
			// them there.
			this.m_grpbxExport.Controls.Add(this.m_lblFieldSeperator);
			this.m_grpbxExport.Controls.Add(this.m_txtDirectorydriverReports);
			this.m_grpbxExport.Controls.Add(this.m_lblDirectoryVehicleReports);
			this.m_grpbxExport.Controls.Add(this.m_txtDirectorySecurityReports);
			this.m_grpbxExport.Controls.Add(this.m_lblDirectorySecurityReports);
			this.m_grpbxExport.Controls.Add(this.m_txtDirectoryArchiveReports);
			this.m_grpbxExport.Controls.Add(this.m_lblDirectoryArchiveReports);
			this.m_grpbxExport.Controls.Add(this.m_txtDirectoryExport);
			this.m_grpbxExport.Controls.Add(this.m_lblDirectoryExport);
			// With its full 225 height the export group runs from y 16 to 241, leaving a 10 pixel
			// gap before the import group at 251.
			this.m_grpbxExport.Location = new System.Drawing.Point(24, 16);
			this.m_grpbxExport.Name = "m_grpbxExport";
			this.m_grpbxExport.Size = new System.Drawing.Size(700, 225);
			this.m_grpbxExport.TabIndex = 2;
			this.m_grpbxExport.TabStop = false;
			this.m_grpbxExport.Text = ResourceHandler.GetValue("Setting.Export", Globals.GetInstance().Culture);
			this.m_grpbxExport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxExport.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//group box import
			this.m_grpbxImport.Controls.Add(this.m_txtDirectoryImport);
			this.m_grpbxImport.Controls.Add(this.m_lblDirectoryImport);
			this.m_grpbxImport.Controls.Add(this.m_cmdDirectoryImport);
			// The import group runs from y 251 to 331, and the separator group below starts at
			// 341, again a 10 pixel gap.
			this.m_grpbxImport.Location = new System.Drawing.Point(24, 251);
			this.m_grpbxImport.Name = "m_grpbxImport";
			this.m_grpbxImport.Size = new System.Drawing.Size(700, 80);
			this.m_grpbxImport.TabIndex = 2;
			this.m_grpbxImport.TabStop = false;
			this.m_grpbxImport.Text = ResourceHandler.GetValue("Setting.Import", Globals.GetInstance().Culture);
			this.m_grpbxImport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxImport.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//group box seperator
			this.m_grpbxSeperator.Controls.Add(this.m_lblFieldSeperator);
			this.m_grpbxSeperator.Controls.Add(this.m_cboFieldSeperator);
			this.m_grpbxSeperator.Location = new System.Drawing.Point(24, 341);
			this.m_grpbxSeperator.Name = "m_grpbxSeperator";
			this.m_grpbxSeperator.Size = new System.Drawing.Size(700, 80);
			this.m_grpbxSeperator.TabIndex = 2;
			this.m_grpbxSeperator.TabStop = false;
			this.m_grpbxSeperator.Text = ResourceHandler.GetValue("Setting.Seperator", Globals.GetInstance().Culture);
			this.m_grpbxSeperator.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxSeperator.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//combo box field seperator
			this.m_cboFieldSeperator.Location = new System.Drawing.Point(174, 31);
			this.m_cboFieldSeperator.Name = "m_cboFieldSeperator";
			this.m_cboFieldSeperator.Size = new System.Drawing.Size(67, 24);
			this.m_cboFieldSeperator.TabIndex = 4;
			this.m_cboFieldSeperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;    
			this.m_cboFieldSeperator.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cboFieldSeperator.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//command button for directory vehicle reports
			this.m_cmdDirectoryVehicleReports.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdDirectoryVehicleReports.Image = new Bitmap(inm_appWindow.GetIconLocation() + "FOLDER.ICO");
			// Folder buttons all sit at x 610, level with their rows: driver 32, vehicle 65,
			// security 101, master data export 136, archive 171.
			this.m_cmdDirectoryVehicleReports.Location = new System.Drawing.Point(610, 65);
			this.m_cmdDirectoryVehicleReports.Name = "m_cmdDirectoryVehicleReports";
			this.m_cmdDirectoryVehicleReports.Size = new System.Drawing.Size(24, 23);
			this.m_cmdDirectoryVehicleReports.TabIndex = 3;
			this.m_cmdDirectoryVehicleReports.Click += new System.EventHandler(this.m_cmdDirectoryVehicleReports_Click);
			this.m_cmdDirectoryVehicleReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdDirectoryVehicleReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			this.m_cmdDirectoryDriverReports.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdDirectoryDriverReports.Image = new Bitmap(inm_appWindow.GetIconLocation() + "FOLDER.ICO");
			this.m_cmdDirectoryDriverReports.Location = new System.Drawing.Point(610, 32);
			this.m_cmdDirectoryDriverReports.Name = "m_cmdDirectoryDriverReports";
			this.m_cmdDirectoryDriverReports.Size = new System.Drawing.Size(24, 23);
			// Several controls in this group share TabIndex 1 or 2; Windows Forms breaks such ties
			// by the controls' order in the parent collection.
			this.m_cmdDirectoryDriverReports.TabIndex = 1;            
			this.m_cmdDirectoryDriverReports.Click += new System.EventHandler(this.m_cmdDirectoryDriverReports_Click);
			this.m_cmdDirectoryDriverReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdDirectoryDriverReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			this.m_cmdDirectorySecurityReports.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdDirectorySecurityReports.Image = new Bitmap(inm_appWindow.GetIconLocation() + "FOLDER.ICO");
			this.m_cmdDirectorySecurityReports.Location = new System.Drawing.Point(610, 101);
			this.m_cmdDirectorySecurityReports.Name = "m_cmdDirectorySecurityReports";
			this.m_cmdDirectorySecurityReports.Size = new System.Drawing.Size(24, 23);
			this.m_cmdDirectorySecurityReports.TabIndex = 1;            
			this.m_cmdDirectorySecurityReports.Click += new System.EventHandler(this.m_cmdDirectorySecurityReports_Click);
			this.m_cmdDirectorySecurityReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdDirectorySecurityReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			this.m_cmdDirectoryArchiveReports.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdDirectoryArchiveReports.Image = new Bitmap(inm_appWindow.GetIconLocation() + "FOLDER.ICO");
			// The archive row is the lowest on the page at y 171; when the security and export
			// rows are hidden below, it is moved up to 101.
			this.m_cmdDirectoryArchiveReports.Location = new System.Drawing.Point(610, 171);
			this.m_cmdDirectoryArchiveReports.Name = "m_cmdDirectoryArchiveReports";
			this.m_cmdDirectoryArchiveReports.Size = new System.Drawing.Size(24, 23);
			this.m_cmdDirectoryArchiveReports.TabIndex = 1;            			
			this.m_cmdDirectoryArchiveReports.Click += new System.EventHandler(this.m_cmdDirectoryArchiveReports_Click);
			this.m_cmdDirectoryArchiveReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdDirectoryArchiveReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			this.m_cmdDirectoryExport.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdDirectoryExport.Image = new Bitmap(inm_appWindow.GetIconLocation() + "FOLDER.ICO");
			// The master data export button sits at y 136, between the security row and the
			// archive row.
			this.m_cmdDirectoryExport.Location = new System.Drawing.Point(610, 136);
			this.m_cmdDirectoryExport.Name = "m_cmdDirectoryExport";
			this.m_cmdDirectoryExport.Size = new System.Drawing.Size(24, 23);
			this.m_cmdDirectoryExport.TabIndex = 1;
			this.m_cmdDirectoryExport.Click += new System.EventHandler(this.m_cmdDirectoryExport_Click);
			this.m_cmdDirectoryExport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdDirectoryExport.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			
			//label controls
			//lable directory driver reports
			this.m_lblDirectoryDriverReports.Location = new System.Drawing.Point(12, 32);
			// Directory labels start at x 12 with widths between 251 and 310, leaving space before
			// the text boxes at x 294.
			this.m_lblDirectoryDriverReports.Name = "m_lblDirectoryDriverReports";
			this.m_lblDirectoryDriverReports.Size = new System.Drawing.Size(260, 20);
			this.m_lblDirectoryDriverReports.Text = ResourceHandler.GetValue("Setting.DirectoryDriverReport", Globals.GetInstance().Culture);
			this.m_lblDirectoryDriverReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblDirectoryDriverReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// label directory security reports
			this.m_lblDirectorySecurityReports.Location = new System.Drawing.Point(12, 104);
			this.m_lblDirectorySecurityReports.Name = "m_lblDirectorySecurityReports";
			this.m_lblDirectorySecurityReports.Size = new System.Drawing.Size(310, 20);
			this.m_lblDirectorySecurityReports.Text = ResourceHandler.GetValue("Setting.DirectorySecurityReport", Globals.GetInstance().Culture);
			this.m_lblDirectorySecurityReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblDirectorySecurityReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//label directory archive reports
			this.m_lblDirectoryArchiveReports.Location = new System.Drawing.Point(12, 171);
			this.m_lblDirectoryArchiveReports.Name = "m_lblDirectoryArchiveReports";
			this.m_lblDirectoryArchiveReports.Size = new System.Drawing.Size(310, 20);
			this.m_lblDirectoryArchiveReports.Text = ResourceHandler.GetValue("Setting.DirectoryArchiveReport", Globals.GetInstance().Culture);
			this.m_lblDirectoryArchiveReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblDirectoryArchiveReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//label mastar data
			this.m_lblDirectoryExport.Location = new System.Drawing.Point(12, 136);
			this.m_lblDirectoryExport.Name = "m_lblDirectoryExport";
			this.m_lblDirectoryExport.Size = new System.Drawing.Size(251, 20);
			// The master data export label and the import label further down use the same resource
			// key, so both show the same caption in their own groups.
			this.m_lblDirectoryExport.Text = ResourceHandler.GetValue("Setting.DirectoryMasterData", Globals.GetInstance().Culture);
			this.m_lblDirectoryExport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblDirectoryExport.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text directory vehicle reports
			this.m_txtDirectoryVehicleReports.Location = new System.Drawing.Point(294, 65);
			this.m_txtDirectoryVehicleReports.Name = "m_txtDirectoryVehicleReports";
			this.m_txtDirectoryVehicleReports.Size = new System.Drawing.Size(310, 22);
			this.m_txtDirectoryVehicleReports.TabIndex = 2;
			// Unlike the colour boxes, the directory text boxes are enabled and editable, so a
			// path can be typed as well as picked with the folder button.
			this.m_txtDirectoryVehicleReports.Enabled = true;
			this.m_txtDirectoryVehicleReports.BackColor = System.Drawing.SystemColors.Window;
			this.m_txtDirectoryVehicleReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//text directory security reports
			this.m_txtDirectorySecurityReports.Location = new System.Drawing.Point(294, 100);
			this.m_txtDirectorySecurityReports.Name = "m_txtDirectorySecurityReports";
			this.m_txtDirectorySecurityReports.Size = new System.Drawing.Size(310, 22);
			this.m_txtDirectorySecurityReports.TabIndex = 2;
			this.m_txtDirectorySecurityReports.Enabled = true;            
			this.m_txtDirectorySecurityReports.BackColor = System.Drawing.SystemColors.Window;
			this.m_txtDirectorySecurityReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//text directory archive reports
			this.m_txtDirectoryArchiveReports.Location = new System.Drawing.Point(294, 170);
			this.m_txtDirectoryArchiveReports.Name = "m_txtDirectoryArchiveReports";
			this.m_txtDirectoryArchiveReports.Size = new System.Drawing.Size(310, 22);
			this.m_txtDirectoryArchiveReports.TabIndex = 2;
			this.m_txtDirectoryArchiveReports.Enabled = true;            
			this.m_txtDirectoryArchiveReports.BackColor = System.Drawing.SystemColors.Window;
			this.m_txtDirectoryArchiveReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//text directory export
			this.m_txtDirectoryExport.Location = new System.Drawing.Point(294, 135);
			this.m_txtDirectoryExport.Name = "m_txtDirectoryExport";
			this.m_txtDirectoryExport.Size = new System.Drawing.Size(310, 22);
			this.m_txtDirectoryExport.TabIndex = 2;
			this.m_txtDirectoryExport.Enabled = true;            
			this.m_txtDirectoryExport.BackColor = System.Drawing.SystemColors.Window;
			this.m_txtDirectoryExport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//label field seperator
			this.m_lblFieldSeperator.Location = new System.Drawing.Point(12, 32);
			// The separator label sits at 12, 32 inside the separator group, which becomes its
			// parent after the re-parenting above.
			this.m_lblFieldSeperator.Name = "m_lblFieldSeperator";
			this.m_lblFieldSeperator.Size = new System.Drawing.Size(159, 16);
			this.m_lblFieldSeperator.Text = ResourceHandler.GetValue("Setting.FieldSeperator", Globals.GetInstance().Culture);
			this.m_lblFieldSeperator.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblFieldSeperator.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text directory driver reports
			this.m_txtDirectorydriverReports.Location = new System.Drawing.Point(294, 31);
			this.m_txtDirectorydriverReports.Name = "m_txtDirectorydriverReports";
			this.m_txtDirectorydriverReports.Size = new System.Drawing.Size(310, 22);
			// The driver reports text box has TabIndex 0, so it is the first focus stop inside the
			// export group.
			this.m_txtDirectorydriverReports.TabIndex = 0;
			this.m_txtDirectorydriverReports.Enabled = true;            
			this.m_txtDirectorydriverReports.BackColor = System.Drawing.SystemColors.Window;
			this.m_txtDirectorydriverReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//label directory vehicle reports
			this.m_lblDirectoryVehicleReports.Location = new System.Drawing.Point(12, 68);
			this.m_lblDirectoryVehicleReports.Name = "m_lblDirectoryVehicleReports";
			this.m_lblDirectoryVehicleReports.Size = new System.Drawing.Size(260, 16);
			this.m_lblDirectoryVehicleReports.Text = ResourceHandler.GetValue("Setting.DirectoryVehicleReport", Globals.GetInstance().Culture);
			this.m_lblDirectoryVehicleReports.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblDirectoryVehicleReports.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			this.m_cmdDirectoryImport.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdDirectoryImport.Image = new Bitmap(inm_appWindow.GetIconLocation() + "FOLDER.ICO");
			// In the import group the text box spans x 295 to 610, so the folder button sits at
			// 615 rather than the 610 used in the export group.
			this.m_cmdDirectoryImport.Location = new System.Drawing.Point(615, 31);
			this.m_cmdDirectoryImport.Name = "m_cmdDirectoryImport";
			this.m_cmdDirectoryImport.Size = new System.Drawing.Size(24, 23);
			this.m_cmdDirectoryImport.TabIndex = 3;            
			this.m_cmdDirectoryImport.Click += new System.EventHandler(this.m_cmdDirectoryImport_Click);
			this.m_cmdDirectoryImport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdDirectoryImport.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//label directory import
			this.m_lblDirectoryImport.Location = new System.Drawing.Point(12, 33);
			this.m_lblDirectoryImport.Name = "m_lblDirectoryImport";
			this.m_lblDirectoryImport.Size = new System.Drawing.Size(251, 20);
			// Same resource key as the master data export label, so export and import directories
			// carry identical captions.
			this.m_lblDirectoryImport.Text = ResourceHandler.GetValue("Setting.DirectoryMasterData", Globals.GetInstance().Culture);
			this.m_lblDirectoryImport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblDirectoryImport.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//text directory import
			this.m_txtDirectoryImport.Location = new System.Drawing.Point(295, 31);
			this.m_txtDirectoryImport.Name = "m_txtDirectoryImport";
			this.m_txtDirectoryImport.Size = new System.Drawing.Size(315, 22);
			this.m_txtDirectoryImport.TabIndex = 0;
			this.m_txtDirectoryImport.Enabled = true;            
			this.m_txtDirectoryImport.BackColor = System.Drawing.SystemColors.Window;
			this.m_txtDirectoryImport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//tab page3 transport type
			this.m_tabTransportType.Controls.Add(this.m_grpbxPassenger);            
			// The transport type page holds two groups directly; the passenger group nests three
			// more groups of its own.
			this.m_tabTransportType.Controls.Add(this.m_grpbxDefaultTransportType);
			this.m_tabTransportType.Location = new System.Drawing.Point(4, 25);
			this.m_tabTransportType.Name = "TabPage3";
			this.m_tabTransportType.Size = new System.Drawing.Size(753, 511);
			this.m_tabTransportType.TabIndex = 3;
			this.m_tabTransportType.Text = ResourceHandler.GetValue("Setting.TransportType", Globals.GetInstance().Culture);
			this.m_tabTransportType.Visible = false;
			this.m_tabTransportType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_tabTransportType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//group box passenger
			this.m_grpbxPassenger.Controls.Add(this.m_grpbxPromptSetup);
			this.m_grpbxPassenger.Controls.Add(this.m_grpbxDefaultserviceType);
			this.m_grpbxPassenger.Controls.Add(this.m_grpbxDefaultJourneyDetails);
			// The default transport type group spans y 24 to 152, so the passenger group starting
			// at 184 sits 32 pixels below it.
			this.m_grpbxPassenger.Location = new System.Drawing.Point(24, 184);
			this.m_grpbxPassenger.Name = "m_grpbxPassenger";
			this.m_grpbxPassenger.Size = new System.Drawing.Size(728, 216);
			this.m_grpbxPassenger.TabIndex = 2;
			this.m_grpbxPassenger.TabStop = false;
			// The key Setting.Pasengers is used here and again for the passenger radio button, so
			// both show the same text.
			this.m_grpbxPassenger.Text = ResourceHandler.GetValue("Setting.Pasengers", Globals.GetInstance().Culture);
			this.m_grpbxPassenger.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxPassenger.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//group box prompt setup
			this.m_grpbxPromptSetup.Controls.Add(this.m_chkPromptJourneyDetails);
			this.m_grpbxPromptSetup.Controls.Add(this.m_chkPromptBreakDetails);
			this.m_grpbxPromptSetup.Controls.Add(this.m_chkShowDetails);
			// Flat style draws a plain group border; the three inner groups and the default
			// transport type group all use it.
			this.m_grpbxPromptSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_grpbxPromptSetup.Location = new System.Drawing.Point(24, 32);
			this.m_grpbxPromptSetup.Name = "m_grpbxPromptSetup";
			this.m_grpbxPromptSetup.Size = new System.Drawing.Size(340, 157);
			this.m_grpbxPromptSetup.TabIndex = 4;
			this.m_grpbxPromptSetup.TabStop = false;
			this.m_grpbxPromptSetup.Text = ResourceHandler.GetValue("Setting.PromptSetup", Globals.GetInstance().Culture);
			this.m_grpbxPromptSetup.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxPromptSetup.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//check box prompt journey details
			this.m_chkPromptJourneyDetails.Location = new System.Drawing.Point(29, 115);
			this.m_chkPromptJourneyDetails.Name = "m_chkPromptJourneyDetails";
			this.m_chkPromptJourneyDetails.Size = new System.Drawing.Size(300, 24);
			this.m_chkPromptJourneyDetails.TabIndex = 4;
			this.m_chkPromptJourneyDetails.Text = ResourceHandler.GetValue("Setting.PromptForJourneyDetails", Globals.GetInstance().Culture);
			this.m_chkPromptJourneyDetails.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_chkPromptJourneyDetails.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//check box prompt break details
			this.m_chkPromptBreakDetails.Location = new System.Drawing.Point(29, 75);
			this.m_chkPromptBreakDetails.Name = "m_chkPromptBreakDetails";
			this.m_chkPromptBreakDetails.Size = new System.Drawing.Size(300, 24);
			this.m_chkPromptBreakDetails.TabIndex = 3;
			this.m_chkPromptBreakDetails.Text = ResourceHandler.GetValue("Setting.PromptForBreakDetails", Globals.GetInstance().Culture);
			this.m_chkPromptBreakDetails.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_chkPromptBreakDetails.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//check box passenger details
			this.m_chkShowDetails.Location = new System.Drawing.Point(29, 38);
			// The Name string is chShowDetails rather than the field name, so any lookup by
			// control name must use that string.
			this.m_chkShowDetails.Name = "chShowDetails";
			this.m_chkShowDetails.Size = new System.Drawing.Size(186, 24);
			this.m_chkShowDetails.TabIndex = 2;
			this.m_chkShowDetails.Text = ResourceHandler.GetValue("Setting.ShowDetails", Globals.GetInstance().Culture);
			this.m_chkShowDetails.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_chkShowDetails.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//groupbox default service type
			this.m_grpbxDefaultserviceType.Controls.Add(this.m_optNonRegular);
			this.m_grpbxDefaultserviceType.Controls.Add(this.m_optRegular);
			this.m_grpbxDefaultserviceType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_grpbxDefaultserviceType.Location = new System.Drawing.Point(373, 115);
			this.m_grpbxDefaultserviceType.Name = "m_grpbxDefaultserviceType";
			this.m_grpbxDefaultserviceType.Size = new System.Drawing.Size(270, 74);
			this.m_grpbxDefaultserviceType.TabIndex = 3;
			this.m_grpbxDefaultserviceType.TabStop = false;
			this.m_grpbxDefaultserviceType.Text = ResourceHandler.GetValue("Setting.DefaultServiceType", Globals.GetInstance().Culture);
			this.m_grpbxDefaultserviceType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxDefaultserviceType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//radio button non regular
			this.m_optNonRegular.Location = new System.Drawing.Point(28, 42);
			this.m_optNonRegular.Size = new System.Drawing.Size(170, 24);
			this.m_optNonRegular.Name = "m_optNonRegular";
			this.m_optNonRegular.TabIndex = 3;
			this.m_optNonRegular.Text = ResourceHandler.GetValue("Setting.NonRegular", Globals.GetInstance().Culture);
			this.m_optNonRegular.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_optNonRegular.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//radio button regular
			this.m_optRegular.Location = new System.Drawing.Point(28, 17);
			// No Size is set for the regular button, so it keeps the RadioButton default size,
			// unlike non-regular, which is set to 170 by 24.
			this.m_optRegular.Name = "m_optRegular";
			this.m_optRegular.TabIndex = 2;
			this.m_optRegular.Text = ResourceHandler.GetValue("Setting.Regular", Globals.GetInstance().Culture);
			this.m_optRegular.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_optRegular.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//groupbox deafult journey type
			this.m_grpbxDefaultJourneyDetails.Controls.Add(this.m_optInternational);
			this.m_grpbxDefaultJourneyDetails.Controls.Add(this.m_optNational);
			this.m_grpbxDefaultJourneyDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_grpbxDefaultJourneyDetails.Location = new System.Drawing.Point(372, 32);
			this.m_grpbxDefaultJourneyDetails.Name = "m_grpbxDefaultJourneyDetails";
			this.m_grpbxDefaultJourneyDetails.Size = new System.Drawing.Size(270, 77);
			this.m_grpbxDefaultJourneyDetails.TabIndex = 2;
			this.m_grpbxDefaultJourneyDetails.TabStop = false;
			this.m_grpbxDefaultJourneyDetails.Text = ResourceHandler.GetValue("Setting.defaultJourneyDetails", Globals.GetInstance().Culture);
			this.m_grpbxDefaultJourneyDetails.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxDefaultJourneyDetails.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//radio button international
			this.m_optInternational.Location = new System.Drawing.Point(28, 45);
			this.m_optInternational.Size = new System.Drawing.Size(170, 24);
			this.m_optInternational.Name = "m_optInternational";
			this.m_optInternational.TabIndex = 3;
			this.m_optInternational.Text = ResourceHandler.GetValue("Setting.International", Globals.GetInstance().Culture);
			this.m_optInternational.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_optInternational.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//radio button national
			this.m_optNational.Location = new System.Drawing.Point(28, 22);
			this.m_optNational.Size = new System.Drawing.Size(170, 24);
			this.m_optNational.Name = "m_optNational";
			this.m_optNational.TabIndex = 2;
			this.m_optNational.Text = ResourceHandler.GetValue("Setting.National", Globals.GetInstance().Culture);
			this.m_optNational.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_optNational.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//groupbox defaults transport type
			this.m_grpbxDefaultTransportType.Controls.Add(this.m_optOthers);
			this.m_grpbxDefaultTransportType.Controls.Add(this.m_optPassenger);
			this.m_grpbxDefaultTransportType.Controls.Add(this.m_optGoods);
			this.m_grpbxDefaultTransportType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_grpbxDefaultTransportType.Location = new System.Drawing.Point(24, 24);
			this.m_grpbxDefaultTransportType.Name = "m_grpbxDefaultTransportType";
			this.m_grpbxDefaultTransportType.Size = new System.Drawing.Size(264, 128);
			this.m_grpbxDefaultTransportType.TabIndex = 1;
			this.m_grpbxDefaultTransportType.TabStop = false;
			this.m_grpbxDefaultTransportType.Text = ResourceHandler.GetValue("Setting.DefaultTransportType", Globals.GetInstance().Culture);
			this.m_grpbxDefaultTransportType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_grpbxDefaultTransportType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//radio button others
			this.m_optOthers.Location = new System.Drawing.Point(28, 90);
			this.m_optOthers.Name = "m_optOthers";
			this.m_optOthers.TabIndex = 4;
			this.m_optOthers.Text = ResourceHandler.GetValue("Setting.others", Globals.GetInstance().Culture);
			// CheckedChanged fires both on the button that becomes checked and on the one that is
			// cleared, so a single click can run two of these three handlers.
			this.m_optOthers.CheckedChanged += new System.EventHandler(this.m_optOthers_CheckedChanged);
			this.m_optOthers.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_optOthers.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//radio button passenger
			this.m_optPassenger.Location = new System.Drawing.Point(28, 59);
			this.m_optPassenger.Size = new System.Drawing.Size(138, 26);
			this.m_optPassenger.Name = "m_optPassenger";
			this.m_optPassenger.TabIndex = 3;
			this.m_optPassenger.Text = ResourceHandler.GetValue("Setting.Pasengers", Globals.GetInstance().Culture);
			this.m_optPassenger.CheckedChanged += new System.EventHandler(this.m_optPassenger_CheckedChanged);
			this.m_optPassenger.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_optPassenger.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
          
			//radio button goods
			this.m_optGoods.Location = new System.Drawing.Point(28, 30);
			this.m_optGoods.Name = "m_optGoods";
			this.m_optGoods.TabIndex = 2;
			this.m_optGoods.Text = ResourceHandler.GetValue("Setting.Goods", Globals.GetInstance().Culture);
			this.m_optGoods.CheckedChanged += new System.EventHandler(this.m_optGoods_CheckedChanged);
			this.m_optGoods.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_optGoods.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			// Suspending layout while clearing and adding avoids laying out the panel twice.
			inPanelContent.SuspendLayout();
			// Clearing first removes whatever screen the content panel held before, so only this
			// tab control remains in it.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.m_tbcGeneralUserSettingsTab);
			inPanelContent.ResumeLayout();

			// The navigation bar is handled the same way and ends up with exactly two controls, OK
			// and Cancel.
			inPanelContentNavBar.SuspendLayout();
			inPanelContentNavBar.Controls.Clear();
			inPanelContentNavBar.Controls.AddRange(new Control[]{m_cmdOk,m_cmdCancel});
			inPanelContentNavBar.ResumeLayout();

			// The country identifier panel is cleared and given an empty array, so it is left with
			// no controls while this screen is shown.
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.AddRange(new Control[]{});
			inPanelCountryIdentifier.ResumeLayout();
			
			//to recieve callback send by menu handler

			inm_appWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			inm_appWindow.ResultListener = new ResultDelegate(ResultedCallback);
			
			// The result flag and then the dirty flag are reset after all controls exist; the help
			// context set next is read from the USG entry of HelpTopics and converted to a string.
			m_bResult = false;

			//by default dirty flag should be set to false
			m_bDirty = false;
	
			//assign help context Id
			Globals.GetInstance().HelpContextId = System.Convert.ToString(Globals.GetInstance().HelpTopics["USG"]);

			//Hide the unwanted controls
			if(Globals.GetInstance().CompanyFlag == false && Globals.GetInstance().CompanyFlagP == false)
			{
				// When both company flags are false, the import group, the security reports row
				// and the master data export row are hidden, leaving only the driver and vehicle
				// rows in the export group.
				this.m_grpbxImport.Visible = false;
				this.m_lblDirectorySecurityReports.Visible = false;
				this.m_txtDirectorySecurityReports.Visible = false;
				this.m_cmdDirectorySecurityReports.Visible = false;					
				this.m_lblDirectoryExport.Visible = false;
				this.m_txtDirectoryExport.Visible = false;
				this.m_cmdDirectoryExport.Visible = false;
				// Height 122 makes the export group end at 16 + 122 = 138, so the separator group
				// at 148 keeps the usual 10 pixel gap and fills the space of the hidden import
				// group.
				this.m_grpbxExport.Size = new System.Drawing.Size(700, 122);
				this.m_grpbxSeperator.Location = new System.Drawing.Point(24, 148);
				// With import hidden, the page caption changes from the export/import text to the
				// export text.
				this.m_tabExport.Text = ResourceHandler.GetValue("Setting.Export", Globals.GetInstance().Culture);
			}

			// This check runs after the company check, so when both hold, its size and positions
			// replace the ones set above: the export group becomes 190 high and the separator
			// moves to 306.
			if(Globals.GetInstance().ArchiveFlag == false && Globals.GetInstance().ArchiveFlagP == false)
			{				
				this.m_lblDirectoryArchiveReports.Visible = false;
				this.m_txtDirectoryArchiveReports.Visible = false;
				this.m_cmdDirectoryArchiveReports.Visible = false;
				// Height 190 ends the export group at 206; import at 216 ends at 296, and the
				// separator at 306 keeps the 10 pixel gaps.
				this.m_grpbxExport.Size = new System.Drawing.Size(700, 190);
				this.m_grpbxImport.Location = new System.Drawing.Point(24, 216);
				this.m_grpbxSeperator.Location = new System.Drawing.Point(24, 306);
				this.m_tabExport.Text = ResourceHandler.GetValue("Setting.Export", Globals.GetInstance().Culture);
			}
			else
			{
				// With archive shown but company rows hidden, the archive row moves up into the
				// security row's slot at y 101, closing the gap left by the hidden rows.
				if(Globals.GetInstance().CompanyFlag == false && Globals.GetInstance().CompanyFlagP == false)
				{
					this.m_lblDirectoryArchiveReports.Location = new System.Drawing.Point(12, 101);				
					this.m_txtDirectoryArchiveReports.Location = new System.Drawing.Point(294, 100);						
					this.m_cmdDirectoryArchiveReports.Location = new System.Drawing.Point(610, 101);
					// Height 150 makes the export group end at 166, so the separator at 176 keeps
					// the 10 pixel gap; LoadParameters then runs once this layout is final.
					this.m_grpbxExport.Size = new System.Drawing.Size(700, 150);
					this.m_grpbxSeperator.Location = new System.Drawing.Point(24, 176);
				}
			}

			//load Parameters in general settings
			LoadParameters();
		}
		#endregion
	}
}
