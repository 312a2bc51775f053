/*
 * Builds the driver details screen in code. It reads auto-save, hint, font, colour and icon
 * settings, creates the record buttons and a four-page tab control, fills the drop-down lists
 * through BOMasterData and DBGlobals, and places everything into the host window's content,
 * navigation and country-identifier panels. m_dsFillCombo is a scratch dataset cleared before each
 * lookup, one country table feeds three lists, and Hashtables map the text a list shows back to
 * the code it came from. Sites are filled before vehicles, because vehicles are fetched for the
 * returned site code, and callbacks and button setup come last. Exceptions in the body are caught,
 * shown as one generic message and logged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;

/// <summary>
/// This file is used for handling the user interactions on the Driver Details Screen
/// </summary>
/// 
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Purpose			: This Class is used for the Driver Details Functionality
    /// </summary>
    public partial class UIDriverDetails
    {
        #region Variable Declaration

        #region Control Variables

        /// <summary>
        /// A second BOMasterData instance, separate from m_DrvDetailsBO. The constructor creates it
        /// among the control allocations but calls no method on it, so anything that uses it
        /// depends on the constructor having reached that allocation.
        /// </summary>
        private Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOMasterData m_DrvWorkingDir;
        #endregion End of Control Variables section


        #region Data Member
        /// <summary>
        /// Scratch dataset shared by the transport type, title, marital status and license type
        /// lookups, and cleared before each fill. Title and marital status both read the
        /// kt_app_param_settings table from it, so the Clear between those two fills empties the
        /// title rows before the marital status rows are read.
        /// </summary>
        private DataSet m_dsFillCombo = null;
        /// <summary>
        /// Holds the country lookup. GetCountry fills it once, and its rows then feed three lists:
        /// native country, nationality and license-issuing state. It is created just before that
        /// fill, not with the other datasets at the top of the constructor.
        /// </summary>
        private DataSet m_dsFillComboAdmin = null;
        /// <summary>
        /// Created empty in the constructor; no step of the constructor fills it.
        /// </summary>
        private DataSet m_dsDriverDetails = null;
        /// <summary>
        /// Receives site rows from DBGlobals.FillSiteCombo. It is passed by reference for both the
        /// assigned-site combo and the header site combo, so after construction it holds whatever
        /// the second call left. GetSelectedSiteCode reads it to turn the assigned-site selection
        /// into a code, and a null value after either fill leads to error -151.
        /// </summary>
        private DataSet m_dsSite = null;
        /// <summary>
        /// Created empty in the constructor; not filled during construction.
        /// </summary>
        private DataSet m_dsFillLicense = null;
        /// <summary>
        /// Created empty in the constructor like the license dataset; no card rows are loaded
        /// during construction.
        /// </summary>
        private DataSet m_dsFillCard = null;
        /// <summary>
        /// Filled through DBGlobals.FillVehicleCombo with the vehicles for the site code returned
        /// by the header site fill. A null dataset after that call, like a null vehicle code, leads
        /// to message -154.
        /// </summary>
        private DataSet m_VehicleDS = null;
        private int m_iSaveNow = 0;
        private int m_iCurRec = 0;
        /// <summary>
        /// Mirrors the AutoSave setting. The constructor sets it true only when that setting
        /// converts to true, and false otherwise, including when the setting is missing, because
        /// Convert.ToBoolean of null gives false.
        /// </summary>
        private bool m_bSaveonTabChange = false;
        private bool m_bSaveSuccess = false;
        /// <summary>
        /// Status of the most recent lookup, reused for the transport type, title, marital status
        /// and license type fills. 0 means success. Any other value skips filling that list and
        /// shows a message, and construction goes on.
        /// </summary>
        private int iRetValue = 0;
        /// <summary>
        /// Starts at -1, a value no zero-based row index can take, so it cannot match a real
        /// license row before one is chosen.
        /// </summary>
        private int m_iLicenseCurIndex = -1;
        /// <summary>
        /// Starts at -1 for the same reason as the license index: it cannot equal the index of any
        /// card row until one is set.
        /// </summary>
        private int m_iCardCurIndex = -1;
        /// <summary>
        /// Per-tab markers that start at 0; the constructor never changes them, so every tab begins
        /// in the same unmarked state.
        /// </summary>
        private int m_iTbGeneralSaved = 0;
        private int m_iTbPersonnelSaved = 0;
        private int m_iTbLicenseSaved = 0;
        private int m_iSendToOriginalTab = 0;
        private int m_iChangesMade = 0;
        /// <summary>
        /// Both tab indexes start at 0, which is the index of the General page the tab control
        /// selects during construction.
        /// </summary>
        private int m_iOldTabIndex = 0;
        private int m_iNewTabIndex = 0;
        /// <summary>
        /// Defaults to true but is overwritten near the end of the constructor from the Hint
        /// setting. SetToolTip runs only when that setting converts to true.
        /// </summary>
        private bool m_bShowTooltip = true;
        /// <summary>
        /// Maps license type text, as shown in cboLicenseType, to the stored value. Key and value
        /// are both the first column of the same KT_LICENSE_TYPE row, so the mapping is one to one
        /// with no translation in between.
        /// </summary>
        private Hashtable m_arrLicenseType = null;
        /// <summary>
        /// Maps the translated marital status text shown in cboMaritalStatus back to its code. For
        /// a row with code A, the text found under resource key MaritalStatus.A is the key and A is
        /// the value.
        /// </summary>
        private Hashtable m_arrMaritalStatus = null;
        /// <summary>
        /// Maps the translated title text shown in cboTitle back to its code. For code A, the key
        /// is the text stored under Title.A and the value is A.
        /// </summary>
        private Hashtable m_arrTitle = null;
        /// <summary>
        /// Maps the translated transport type text shown in cboTransportType back to its code,
        /// built in the same way from the TransportType.&lt;code&gt; resource keys.
        /// </summary>
        private Hashtable m_arrTransportType = null;
        /// <summary>
        /// Code returned by DBGlobals.FillVehicleCombo; null means the vehicle fill failed, and
        /// message -154 is then shown.
        /// </summary>
        private string m_strVehicleCode = null;
        private string m_strAssignSite = "";
        /// <summary>
        /// Starts as the local clock time and is passed by reference to GetServerDate at the end of
        /// the constructor. It holds the server date when that call writes it and keeps the local
        /// time otherwise.
        /// </summary>
        private DateTime m_dtCurrentDateServer = DateTime.Now;
        /// <summary>
        /// Reset to false after InitForAddChanges and before SetButtons at the end of the
        /// constructor.
        /// </summary>
        private bool m_bResult = false;
        /// <summary>
        /// Site code returned by DBGlobals.FillSiteCombo. It is assigned twice: first by the
        /// assigned-site fill, then by the header site fill. The second value is the one passed to
        /// the vehicle fill.
        /// </summary>
        private string m_strSiteCode = null;

        /// <summary>
        /// Created by a field initializer, so it exists before the constructor body and outside its
        /// try block; the constructor body does not call it.
        /// </summary>
        private DBMaster m_DBMaster = new DBMaster();

        //VOPrivileges object for holding the privileges for the current screen
        VOPrivileges voPrivs = null;
        #endregion End of Data Member section

        #region Object Variables
        /// <summary>
        /// Grid table styles created by field initializers; the constructor does not attach either
        /// one to a grid.
        /// </summary>
        private DataGridTableStyle tsLicenseList = new DataGridTableStyle();
        private DataGridTableStyle tsCardList = new DataGridTableStyle();
        /// <summary>
        /// The screen's single ToolTip. The constructor sets ShowAlways so hints appear even when
        /// the form holding these controls is not the active window.
        /// </summary>
        private ToolTip m_toolTipDriverDetails = new ToolTip();
        /// <summary>
        /// Fixed to the de-DE culture, independent of Globals.GetInstance().Culture, which every
        /// resource lookup in the constructor uses. Because it is a field initializer, it is
        /// created before the constructor's try block runs.
        /// </summary>
        private CultureInfo m_Culture = new CultureInfo("de-DE");
        private bool blnTimeStampError = false;
        private string LicenseNumber = "";
        private string LicenseType = "";
        private bool bChkAddLicenseBtn = false;
        /// <summary>
        /// Allocated by a field initializer, unlike the other datasets, which the constructor
        /// creates; the constructor does not fill it.
        /// </summary>
        private DataSet DsTimestamp = new DataSet();
        private string m_strSiteText ="";
        #endregion End of Object Variables

        #endregion End of Vaiable Declaration section

        #region Constructor
        /// <summary>
        /// Takes the host window and three of its panels and builds every control of the screen. It
        /// puts the tab control into the content panel, the site selector into the
        /// country-identifier panel and the record buttons into the navigation bar, then registers
        /// this screen's callbacks on the window. The panels arrive by ref, but the body never
        /// reassigns the parameters; it replaces their contents and keeps the same references in
        /// fields. The window's Globals must already supply the icon folder and site code, because
        /// both are read during the build.
        /// </summary>
        public UIDriverDetails(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
        {
            // The whole build runs inside one try block. The first exception stops it at that
            // point, and the catch at the bottom shows a generic error and logs the message. The
            // object is still returned, holding the controls created so far, and without callbacks
            // if the failure came before they were registered.
            try
            {
                // Logged first, before any setting or database call, so the log shows that
                // construction started even when a later step fails.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Entering the Constructor of UIDriverDetails", "UIDriverDetails", "UIDriverDetails");
                // The window and panels are stored in fields shared with the rest of the partial
                // class. Later calls go through both these fields and the parameters, which refer
                // to the same objects.
                appWindow = inAppWindow;
                pnlContent = inpnlContent;
                pnlContentNavBar = inpnlContentNavBar;
                pnlCountryIdentifier = inpnlCountryIdentifier;

                // Business object behind most lookups in the constructor: the parameter code,
                // transport types, titles, marital statuses, countries and license types. Site and
                // vehicle lists come from DBGlobals instead.
                m_DrvDetailsBO = new BOMasterData();
                m_dsDriverDetails = new DataSet();
                m_dsFillLicense = new DataSet();
                m_dsFillCard = new DataSet();
                m_VehicleDS = new DataSet();
                m_arrLicenseType = new Hashtable();
                m_arrMaritalStatus = new Hashtable();
                m_arrTitle = new Hashtable();
                m_arrTransportType = new Hashtable();

                // Taken from the local clock; the server's date is fetched separately into
                // m_dtCurrentDateServer at the end.
                m_dtCurrentDate = DateTime.Now;
                // A fresh value object. Its AssignedSite is set from the assigned-site combo as
                // soon as that combo has been filled.
                m_DriverVO = new VODriver();

                // Convert.ToBoolean turns a missing setting into false. It throws FormatException
                // for text other than true or false in any letter case, and the outer catch would
                // then show the generic error before a single control exists.
                bool AutoSave = Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]);
                // Only a setting that converts to true turns saving on tab change on; both
                // branches just copy the converted value.
                if (AutoSave == true)
                {
                    m_bSaveonTabChange = true;
                }
                else
                {
                    m_bSaveonTabChange = false;
                }

                // Site code of the running session. It later becomes the preselected text of both
                // the assigned-site combo and the locked header site combo.
                m_strSiteID = appWindow.Globals.SiteCode;
                m_dsSite = new DataSet();
                m_dsFillCombo = new DataSet();
                // The application parameter code scopes the title and marital status lookups made
                // through FillMasterCombo. "-1" is the failure value checked next.
                m_strParamCode = m_DrvDetailsBO.GetParamCode("Application");
                if (m_strParamCode == "-1")
                {
                    // Error -452 is only reported. Construction continues, and the later
                    // FillMasterCombo calls receive "-1" as the parameter code.
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-452, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // m_Font is built from the Content font name and size and later serves as the
                // caption font of both grids. A missing size converts to 0, which the Font
                // constructor rejects with ArgumentException, sending control to the catch before
                // any control is created.
                string strFont = Convert.ToString(Globals.GetInstance().FontName["Content"]);
                float fSize = (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
                m_Font = new Font(strFont, fSize);
                m_toolTipDriverDetails.ShowAlways = true;

                // Every control is created first, before any property is set or any parent gets
                // children. This way the SuspendLayout and Controls.Add calls below never meet a
                // null field.
                cmdAddDriverCard = new System.Windows.Forms.Button();
                cmdBack = new System.Windows.Forms.Button();
                cmdSave = new System.Windows.Forms.Button();
                cmdClear = new System.Windows.Forms.Button();
                cmdAddLicense = new System.Windows.Forms.Button();
                cmdDeleteLicense = new System.Windows.Forms.Button();
                cmdModify = new System.Windows.Forms.Button();
                cmdDelete = new System.Windows.Forms.Button();
                cmdAdd = new System.Windows.Forms.Button();
                cmdLast = new System.Windows.Forms.Button();
                cmdNext = new System.Windows.Forms.Button();
                cmdFirst = new System.Windows.Forms.Button();
                cmdPrevious = new System.Windows.Forms.Button();
                tbcDrvGeneral = new System.Windows.Forms.TabControl();
                tbGeneral = new System.Windows.Forms.TabPage();
                grpbxSite = new System.Windows.Forms.GroupBox();
                cmdLeavingDate = new System.Windows.Forms.Button();
                cmdHiringDate = new System.Windows.Forms.Button();
                cmdValidityDate = new System.Windows.Forms.Button();
                cmdExpiryDate = new System.Windows.Forms.Button();
                cmdDate = new System.Windows.Forms.Button();
                cmdDeleteDriverCard = new System.Windows.Forms.Button();
                txtComments = new System.Windows.Forms.TextBox();
                cboTransportType = new System.Windows.Forms.ComboBox();
                cboAssignedVehicle = new System.Windows.Forms.ComboBox();
                txtLeavingDate = new System.Windows.Forms.TextBox();
                txtHiringDate = new System.Windows.Forms.TextBox();
                cboAssignedSite = new System.Windows.Forms.ComboBox();
                lblComments = new System.Windows.Forms.Label();
                lblTransportType = new System.Windows.Forms.Label();
                lblAssignedVehicle = new System.Windows.Forms.Label();
                lblLeavingDate = new System.Windows.Forms.Label();
                lblHiringDate = new System.Windows.Forms.Label();
                lblAssignedSite = new System.Windows.Forms.Label();
                grpbxGeneral = new System.Windows.Forms.GroupBox();
                cboTitle = new System.Windows.Forms.ComboBox();
                txtMaidenName = new System.Windows.Forms.TextBox();
                txtForename = new System.Windows.Forms.TextBox();
                txtSurname = new System.Windows.Forms.TextBox();
                lblMaidenName = new System.Windows.Forms.Label();
                lblForename = new System.Windows.Forms.Label();
                lblSurname = new System.Windows.Forms.Label();
                lblTitle = new System.Windows.Forms.Label();
                lblPreferedLng = new System.Windows.Forms.Label();
                cboPreferedLng = new System.Windows.Forms.ComboBox();
                chkDownloadMassMemory = new System.Windows.Forms.CheckBox();
                txtDriverCode = new System.Windows.Forms.TextBox();
                lblDriverCode = new System.Windows.Forms.Label();
                tbPersonnel = new System.Windows.Forms.TabPage();
                chkNightWorker = new System.Windows.Forms.CheckBox();
                m_DrvWorkingDir = new BOMasterData();
                grpbxOtherPersonal = new System.Windows.Forms.GroupBox();
                cmdDateOfBirth = new System.Windows.Forms.Button();
                txtBirthPlace = new System.Windows.Forms.TextBox();
                cboNativeCountry = new System.Windows.Forms.ComboBox();
                txtDateOfBirth = new System.Windows.Forms.TextBox();
                lblNativeCountry = new System.Windows.Forms.Label();
                lblBirthPlace = new System.Windows.Forms.Label();
                lblDateOfBirth = new System.Windows.Forms.Label();
                txtChildren = new System.Windows.Forms.TextBox();
                cboMaritalStatus = new System.Windows.Forms.ComboBox();
                cboNationality = new System.Windows.Forms.ComboBox();
                txtInsuranceNumber = new System.Windows.Forms.TextBox();
                lblChildren = new System.Windows.Forms.Label();
                lblMaritalStatus = new System.Windows.Forms.Label();
                lblNationality = new System.Windows.Forms.Label();
                lblInsuranceNumber = new System.Windows.Forms.Label();
                lblAge = new System.Windows.Forms.Label();
                txtAge = new System.Windows.Forms.TextBox();
                grpbxAddress = new System.Windows.Forms.GroupBox();
                txtCity = new System.Windows.Forms.TextBox();
                lblCity = new System.Windows.Forms.Label();
                lblPhone = new System.Windows.Forms.Label();
                lblEMail = new System.Windows.Forms.Label();
                txtEMail = new System.Windows.Forms.TextBox();
                lblIDCardPassport = new System.Windows.Forms.Label();
                txtIDCardPassport = new System.Windows.Forms.TextBox();
                txtPhone = new System.Windows.Forms.TextBox();
                txtPostalCode = new System.Windows.Forms.TextBox();
                txtStreet = new System.Windows.Forms.TextBox();
                txtAddress2 = new System.Windows.Forms.TextBox();
                txtAddress1 = new System.Windows.Forms.TextBox();
                lblPostalCode = new System.Windows.Forms.Label();
                lblStreet = new System.Windows.Forms.Label();
                lblAddress2 = new System.Windows.Forms.Label();
                lblAddress1 = new System.Windows.Forms.Label();
                tbDrvLicense = new System.Windows.Forms.TabPage();

                tbDrvCard = new System.Windows.Forms.TabPage();
                lblCardNumber = new System.Windows.Forms.Label();
                lblCardIssueDate = new System.Windows.Forms.Label();
                lblCardValidityBegin = new System.Windows.Forms.Label();
                lblCardIssueMemState = new System.Windows.Forms.Label();
                lblCardExpiryDate = new System.Windows.Forms.Label();
                lblCardIssueAuthority = new System.Windows.Forms.Label();
                lblCardNoOfEvents = new System.Windows.Forms.Label();
                lblCardNoOfFaults = new System.Windows.Forms.Label();
                lblCardSerialNum = new System.Windows.Forms.Label();
                lblCardManufacturer = new System.Windows.Forms.Label();
                lblCardActStructLength = new System.Windows.Forms.Label();
                lblCardStructVersion = new System.Windows.Forms.Label();
                lblCardVehicleRecds = new System.Windows.Forms.Label();
                lblCardLastDownload = new System.Windows.Forms.Label();
                lblCardPlaceRecds = new System.Windows.Forms.Label();
                txtCardNumber = new System.Windows.Forms.TextBox();
                txtCardIssueDate = new System.Windows.Forms.TextBox();
                txtCardValidityBegin = new System.Windows.Forms.TextBox();
                txtCardIssueMemState = new System.Windows.Forms.TextBox();
                txtCardExpiryDate = new System.Windows.Forms.TextBox();
                txtCardIssueAuthority = new System.Windows.Forms.TextBox();
                txtCardNoOfEvents = new System.Windows.Forms.TextBox();
                txtCardNoOfFaults = new System.Windows.Forms.TextBox();
                txtCardSerialNum = new System.Windows.Forms.TextBox();
                txtCardManufacturer = new System.Windows.Forms.TextBox();
                txtCardActStructLength = new System.Windows.Forms.TextBox();
                txtCardStructVersion = new System.Windows.Forms.TextBox();
                txtCardVehicleRecds = new System.Windows.Forms.TextBox();
                txtCardLastDownload = new System.Windows.Forms.TextBox();
                txtCardPlaceRecds = new System.Windows.Forms.TextBox();

                // UIDataGrid instances for the card and license lists. The BeginInit and EndInit
                // calls cast them to ISupportInitialize, so UIDataGrid must implement that
                // interface, or the casts throw InvalidCastException.
                dbgrdDriverCard = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UIDataGrid();
                dbgrdLicense = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UIDataGrid();
                grpbxDriverCard = new System.Windows.Forms.GroupBox();
                grpbxLicIssue = new System.Windows.Forms.GroupBox();
                cboState = new System.Windows.Forms.ComboBox();
                txtAuthority = new System.Windows.Forms.TextBox();
                txtDate = new System.Windows.Forms.TextBox();
                lblAuthority = new System.Windows.Forms.Label();
                lblDate = new System.Windows.Forms.Label();
                lblState = new System.Windows.Forms.Label();
                grpbxLicense = new System.Windows.Forms.GroupBox();
                txtExpiryDate = new System.Windows.Forms.TextBox();
                txtValidityDate = new System.Windows.Forms.TextBox();
                txtLicenseComments = new System.Windows.Forms.TextBox();
                txtNumber = new System.Windows.Forms.TextBox();
                cboLicenseType = new System.Windows.Forms.ComboBox();
                lblExpiryDate = new System.Windows.Forms.Label();
                lblLicenseComments = new System.Windows.Forms.Label();
                lblValidityDate = new System.Windows.Forms.Label();
                lblNumber = new System.Windows.Forms.Label();
                lblLicenseType = new System.Windows.Forms.Label();
                lblSite = new System.Windows.Forms.Label();
                cboSite = new System.Windows.Forms.ComboBox();

                // Layout is suspended on the tab control, its pages and their group boxes. The
                // many Controls.Add, Location and Size assignments below then do not each trigger
                // a layout pass; the matching ResumeLayout(false) calls come after all properties
                // are set.
                tbcDrvGeneral.SuspendLayout();
                tbGeneral.SuspendLayout();
                grpbxSite.SuspendLayout();
                grpbxGeneral.SuspendLayout();
                tbPersonnel.SuspendLayout();
                grpbxOtherPersonal.SuspendLayout();
                grpbxAddress.SuspendLayout();
                tbDrvLicense.SuspendLayout();
                grpbxDriverCard.SuspendLayout();
                tbDrvCard.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdDriverCard)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdLicense)).BeginInit();
                grpbxLicIssue.SuspendLayout();
                grpbxLicense.SuspendLayout();

                //
                // cmdAddDriverCard
                // 
                this.cmdAddDriverCard.BackColor = System.Drawing.SystemColors.ActiveBorder;
                // Icon files are loaded from appWindow.Globals.IconLocation by plain string
                // concatenation, so that folder path must end with a separator. A missing file
                // makes the Bitmap constructor throw ArgumentException, which ends the build
                // through the catch.
                this.cmdAddDriverCard.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"addcard.ico");
                this.cmdAddDriverCard.ImageAlign = System.Drawing.ContentAlignment.TopRight;
                
                // Positions are relative to tbDrvCard, which holds this button. At x 16 with width
                // 120 it ends at 136, leaving a 10 pixel gap before the delete-card button at x
                // 146.
                this.cmdAddDriverCard.Location = new System.Drawing.Point(16, 170);
                this.cmdAddDriverCard.Name = "cmdAddDriverCard";
                this.cmdAddDriverCard.Size = new System.Drawing.Size(120, 40);
                this.cmdAddDriverCard.TabIndex = 47;
                // Captions come from ResourceHandler in the culture held by Globals at
                // construction time, so the screen's language is fixed once it has been built.
                this.cmdAddDriverCard.Text = ResourceHandler.GetValue("DriverDetails.AddCard", Globals.GetInstance().Culture);
                this.cmdAddDriverCard.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                // FontColour holds boxed Color values. The cast throws InvalidCastException for
                // any other type and NullReferenceException for a missing key; either one ends the
                // build through the catch.
                this.cmdAddDriverCard.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // Handlers are attached while the button is still outside any parent, so they are
                // in place before it can be shown or clicked.
                this.cmdAddDriverCard.Click += new System.EventHandler(this.cmdAddDriverCard_Click);
                // 
                // cmdDeleteDriverCard
                // 
                this.cmdDeleteDriverCard.BackColor = System.Drawing.SystemColors.ActiveBorder;
                // The card buttons use the Content font, while the buttons bound for the
                // navigation bar use the ContentNavBar font.
                this.cmdDeleteDriverCard.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdDeleteDriverCard.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"delete.jpg");
                this.cmdDeleteDriverCard.ImageAlign = System.Drawing.ContentAlignment.TopRight;
                
                // 146 is the add-card button's x of 16, plus its width of 120, plus a 10 pixel
                // gap.
                this.cmdDeleteDriverCard.Location = new System.Drawing.Point(146, 170);
                this.cmdDeleteDriverCard.Name = "cmdDeleteDriverCard";
                this.cmdDeleteDriverCard.Size = new System.Drawing.Size(120, 40);
                this.cmdDeleteDriverCard.TabIndex = 47;
                this.cmdDeleteDriverCard.Text = ResourceHandler.GetValue("DriverDetails.DeleteCard", Globals.GetInstance().Culture);
                this.cmdDeleteDriverCard.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                this.cmdDeleteDriverCard.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                this.cmdDeleteDriverCard.Click += new System.EventHandler(this.cmdDeleteDriverCard_Click);
                // 
                // cmdBack
                // 
                this.cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
                // Back is the left-most button of the navigation bar and takes the ContentNavBar
                // font like the other nine buttons placed there.
                this.cmdBack.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdBack.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"ARW04LT.ICO");
                this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                
                // Back spans x 8 to 76. The first-record button starts at 80, leaving a 4 pixel
                // gap.
                this.cmdBack.Location = new System.Drawing.Point(8, 7);
                this.cmdBack.Name = "cmdBack";
                this.cmdBack.Size = new System.Drawing.Size(68, 40);
                this.cmdBack.TabIndex = 37;
                this.cmdBack.Text = ResourceHandler.GetValue("DriverDetails.Back", Globals.GetInstance().Culture);
                this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // Wired here, before the button is placed in pnlContentNavBar near the end of the
                // constructor.
                this.cmdBack.Click += new System.EventHandler(this.CmdBackClick);
                this.cmdBack.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdSave
                // 
                this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdSave.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"save.ico");
                this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                
                // Save at 426 follows Modify, which spans 354 to 422, with the same 4 pixel gap
                // used between all the 68-pixel action buttons.
                this.cmdSave.Location = new System.Drawing.Point(426, 7);
                this.cmdSave.Name = "cmdSave";
                this.cmdSave.Size = new System.Drawing.Size(68, 40);
                this.cmdSave.TabIndex = 45;
                this.cmdSave.Text = ResourceHandler.GetValue("DriverDetails.Save", Globals.GetInstance().Culture);
                this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdSave.Click += new System.EventHandler(this.CmdSaveClick);
                this.cmdSave.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdAddLicense
                // 
                this.cmdAddLicense.BackColor = System.Drawing.SystemColors.ActiveBorder;
                // The license buttons use the Content font and sit on tbDrvLicense, not in the
                // navigation bar.
                this.cmdAddLicense.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdAddLicense.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"addcard.ico");
                this.cmdAddLicense.ImageAlign = System.Drawing.ContentAlignment.TopRight;
                
                // Add-license spans x 16 to 106 (width 90), and delete-license starts at 116. This
                // repeats the 10 pixel spacing of the card buttons with narrower buttons.
                this.cmdAddLicense.Location = new System.Drawing.Point(16, 170);
                this.cmdAddLicense.Name = "cmdAddLicense";
                this.cmdAddLicense.Size = new System.Drawing.Size(90, 40);
                this.cmdAddLicense.TabIndex = 47;
                this.cmdAddLicense.Text = ResourceHandler.GetValue("DriverDetails.AddLicense", Globals.GetInstance().Culture);
                this.cmdAddLicense.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                this.cmdAddLicense.Click += new System.EventHandler(this.CmdAddLicenseClick);
                this.cmdAddLicense.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdDeleteLicense
                // 
                this.cmdDeleteLicense.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdDeleteLicense.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdDeleteLicense.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"delete.jpg");
                this.cmdDeleteLicense.ImageAlign = System.Drawing.ContentAlignment.TopRight;
                
                this.cmdDeleteLicense.Location = new System.Drawing.Point(116, 170);
                this.cmdDeleteLicense.Name = "cmdDeleteLicense";
                this.cmdDeleteLicense.Size = new System.Drawing.Size(90, 40);
                this.cmdDeleteLicense.TabIndex = 47;
                this.cmdDeleteLicense.Text = ResourceHandler.GetValue("DriverDetails.DeleteLicense", Globals.GetInstance().Culture);
                this.cmdDeleteLicense.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                this.cmdDeleteLicense.Click += new System.EventHandler(this.CmdDeleteLicenseClick);
                this.cmdDeleteLicense.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdClear
                // 
                this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdClear.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdClear.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"clear.ico");
                this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                // Clear is the right-most action button: 498 = 426 + 68 + 4.
                this.cmdClear.Location = new System.Drawing.Point(498, 7);
                this.cmdClear.Name = "cmdClear";
                this.cmdClear.Size = new System.Drawing.Size(68, 40);
                this.cmdClear.TabIndex = 46;
                this.cmdClear.Text = ResourceHandler.GetValue("DriverDetails.Clear", Globals.GetInstance().Culture);
                this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
                this.cmdClear.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdModify
                // 
                this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdModify.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdModify.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"modify.ico");
                this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                // Modify at 354 = 282 + 68 + 4, directly after Delete.
                this.cmdModify.Location = new System.Drawing.Point(354, 7);
                this.cmdModify.Name = "cmdModify";
                this.cmdModify.Size = new System.Drawing.Size(68, 40);
                this.cmdModify.TabIndex = 44;
                this.cmdModify.Text = ResourceHandler.GetValue("DriverDetails.Modify", Globals.GetInstance().Culture);
                this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
                this.cmdModify.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdDelete
                // 
                this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdDelete.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdDelete.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"delete.jpg");
                this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                // Delete at 282 = 210 + 68 + 4, directly after Add.
                this.cmdDelete.Location = new System.Drawing.Point(282, 7);
                this.cmdDelete.Name = "cmdDelete";
                this.cmdDelete.Size = new System.Drawing.Size(68, 40);
                this.cmdDelete.TabIndex = 43;
                this.cmdDelete.Text = ResourceHandler.GetValue("DriverDetails.Delete", Globals.GetInstance().Culture);
                this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
                this.cmdDelete.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdAdd
                // 
                this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdAdd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdAdd.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"add.ico");
                this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                // Add at x 210 opens the action group. The record buttons end at 200 (Last at 170
                // plus width 30), which leaves a 10 pixel gap.
                this.cmdAdd.Location = new System.Drawing.Point(210, 7);
                this.cmdAdd.Name = "cmdAdd";
                this.cmdAdd.Size = new System.Drawing.Size(68, 40);
                this.cmdAdd.TabIndex = 42;
                this.cmdAdd.Text = ResourceHandler.GetValue("DriverDetails.Add", Globals.GetInstance().Culture);
                this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
                this.cmdAdd.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdLast
                // 
                this.cmdLast.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdLast.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdLast.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"lastrecord.jpg");
                this.cmdLast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // Last is the fourth 30-pixel record button, with no gaps in the run: First at 80,
                // Previous at 110, Next at 140, Last at 170.
                this.cmdLast.Location = new System.Drawing.Point(170, 7);
                this.cmdLast.Name = "cmdLast";
                // The record buttons are 30 wide and 41 high, one pixel taller than the 40-high
                // action buttons. They carry no caption text, only an image.
                this.cmdLast.Size = new System.Drawing.Size(30, 41);
                this.cmdLast.TabIndex = 41;
                this.cmdLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cmdLast.Click += new System.EventHandler(this.CmdLastClick);
                this.cmdLast.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdNext
                // 
                this.cmdNext.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdNext.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdNext.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"nextrecord.jpg");
                this.cmdNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                // Next at 140 = 110 + 30, directly after Previous.
                this.cmdNext.Location = new System.Drawing.Point(140, 7);
                this.cmdNext.Name = "cmdNext";
                this.cmdNext.Size = new System.Drawing.Size(30, 41);
                this.cmdNext.TabIndex = 40;
                this.cmdNext.Click += new System.EventHandler(this.CmdNextClick);
                this.cmdNext.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdFirst
                // 
                this.cmdFirst.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdFirst.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdFirst.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"firstrecord.jpg");
                this.cmdFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                // First at 80 begins the record group, 4 pixels to the right of Back's end at 76.
                this.cmdFirst.Location = new System.Drawing.Point(80, 7);
                this.cmdFirst.Name = "cmdFirst";
                this.cmdFirst.Size = new System.Drawing.Size(30, 41);
                this.cmdFirst.TabIndex = 38;
                this.cmdFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.cmdFirst.Click += new System.EventHandler(this.CmdFirstClick);
                this.cmdFirst.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // cmdPrevious
                // 
                this.cmdPrevious.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdPrevious.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdPrevious.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"previousrecord.jpg");
                // Previous at 110 = 80 + 30, directly after First. Unlike its neighbours it sets
                // no ImageAlign, so its image keeps the default MiddleCenter alignment.
                this.cmdPrevious.Location = new System.Drawing.Point(110, 7);
                this.cmdPrevious.Name = "cmdPrevious";
                this.cmdPrevious.Size = new System.Drawing.Size(30, 41);
                this.cmdPrevious.TabIndex = 39;
                this.cmdPrevious.Click += new System.EventHandler(this.CmdPreviousClick);
                this.cmdPrevious.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                
                // 
                // pnlDrvDetails
                // 
                inpnlContent.Controls.Clear();
                // Removes the controls the content panel held before, then adds the tab control.
                // The tab control is added again near the end, once all its pages are built.
                inpnlContent.Controls.Add(this.tbcDrvGeneral);
                inpnlContent.Name = "inpnlContent";
                inpnlContent.TabIndex = 35;
                // 
                // tbcDrvGeneral
                // 
                this.tbcDrvGeneral.Controls.Add(this.tbGeneral);
                this.tbcDrvGeneral.Controls.Add(this.tbPersonnel);
                this.tbcDrvGeneral.Controls.Add(this.tbDrvLicense);
                this.tbcDrvGeneral.Controls.Add(this.tbDrvCard);
                // The tab control's font also sizes the tab headers; each page sets its own
                // Content font below.
                this.tbcDrvGeneral.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                
                // The 856 by 550 tab control sits 8 pixels below the top of the content panel.
                // Each page is 840 by 531 at offset (4, 25) inside it, and the 25 leaves room for
                // the tab headers.
                this.tbcDrvGeneral.Location = new System.Drawing.Point(0, 8);
                this.tbcDrvGeneral.Name = "tbcDrvGeneral";
                // Starts on the General page, which holds the driver code box that gets focus at
                // the end.
                this.tbcDrvGeneral.SelectedIndex = 0;
                this.tbcDrvGeneral.Size = new System.Drawing.Size(856, 550);
                this.tbcDrvGeneral.TabIndex = 46;
                // Attached after SelectedIndex is set to 0, so that assignment does not reach
                // TbcDrvGeneralSelectedIndexChanged.
                this.tbcDrvGeneral.SelectedIndexChanged += new System.EventHandler(this.TbcDrvGeneralSelectedIndexChanged);
                this.tbcDrvGeneral.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // tbGeneral
                // 
                this.tbGeneral.Controls.Add(this.grpbxSite);
                this.tbGeneral.Controls.Add(this.grpbxGeneral);
                
                this.tbGeneral.Location = new System.Drawing.Point(4, 25);
                this.tbGeneral.Name = "tbGeneral";
                this.tbGeneral.Size = new System.Drawing.Size(840, 531);
                this.tbGeneral.TabIndex = 0;
                this.tbGeneral.Text = ResourceHandler.GetValue("DriverDetails.GeneralTab", Globals.GetInstance().Culture);
                this.tbGeneral.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.tbGeneral.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // 
                // grpbxSite
                // 
                this.grpbxSite.Controls.Add(this.cmdLeavingDate);
                this.grpbxSite.Controls.Add(this.cmdHiringDate);
                this.grpbxSite.Controls.Add(this.txtComments);
                this.grpbxSite.Controls.Add(this.cboTransportType);
                this.grpbxSite.Controls.Add(this.cboAssignedVehicle);
                this.grpbxSite.Controls.Add(this.txtLeavingDate);
                this.grpbxSite.Controls.Add(this.txtHiringDate);
                this.grpbxSite.Controls.Add(this.cboAssignedSite);
                this.grpbxSite.Controls.Add(this.lblComments);
                this.grpbxSite.Controls.Add(this.lblTransportType);
                this.grpbxSite.Controls.Add(this.lblAssignedVehicle);
                this.grpbxSite.Controls.Add(this.lblLeavingDate);
                this.grpbxSite.Controls.Add(this.lblHiringDate);
                this.grpbxSite.Controls.Add(this.lblAssignedSite);
                this.grpbxSite.Controls.Add(this.chkDownloadMassMemory);
                this.grpbxSite.Controls.Add(this.chkNightWorker);
                // Placed at y 198, 8 pixels below grpbxGeneral, which starts at y 16 and is 174
                // high, ending at 190. With height 312 it ends at 510 inside the 531-high page.
                this.grpbxSite.Location = new System.Drawing.Point(16, 198);
                this.grpbxSite.Name = "grpbxSite";
                this.grpbxSite.Size = new System.Drawing.Size(824, 312);
                this.grpbxSite.TabIndex = 1;
                this.grpbxSite.TabStop = false;
                // The group caption reuses the ImportWizard.Site resource key, not a DriverDetails
                // key.
                this.grpbxSite.Text = ResourceHandler.GetValue("ImportWizard.Site", Globals.GetInstance().Culture);
                this.grpbxSite.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // cmdLeavingDate
                // 
                this.cmdLeavingDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdLeavingDate.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"changemonth.jpg");
                
                // Each date button sits just right of its read-only text box. txtLeavingDate
                // starts at x 200 and is 136 wide, ending at 336, so the button at 352 leaves 16
                // pixels.
                this.cmdLeavingDate.Location = new System.Drawing.Point(352, 130);
                this.cmdLeavingDate.Name = "cmdLeavingDate";
                this.cmdLeavingDate.Size = new System.Drawing.Size(32, 24);
                this.cmdLeavingDate.TabIndex = 11;
                // Because txtLeavingDate is read-only, this button's handler is the screen's way
                // for the user to change the leaving date.
                this.cmdLeavingDate.Click += new System.EventHandler(this.CmdLeavingDateClick);
                this.cmdLeavingDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cmdHiringDate
                // 
                this.cmdHiringDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdHiringDate.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"changemonth.jpg");
                
                // Same column as the leaving-date button, one row up at y 82, next to
                // txtHiringDate.
                this.cmdHiringDate.Location = new System.Drawing.Point(352, 82);
                this.cmdHiringDate.Name = "cmdHiringDate";
                this.cmdHiringDate.Size = new System.Drawing.Size(32, 24);
                this.cmdHiringDate.TabIndex = 8;
                // txtHiringDate is read-only too, so the user changes the hiring date only through
                // this handler.
                this.cmdHiringDate.Click += new System.EventHandler(this.CmdHiringDateClick);
                this.cmdHiringDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cmdValidityDate
                // 
                this.cmdValidityDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdValidityDate.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"changemonth.jpg");
                
                // Belongs to grpbxLicense. txtValidityDate spans x 150 to 232, so this button at
                // 235 leaves 3 pixels.
                this.cmdValidityDate.Location = new System.Drawing.Point(235, 113);
                this.cmdValidityDate.Name = "cmdValidityDate";
                this.cmdValidityDate.Size = new System.Drawing.Size(32, 24);
                this.cmdValidityDate.TabIndex = 31;
                this.cmdValidityDate.Click += new System.EventHandler(this.CmdValidityDateClick);
                this.cmdValidityDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cmdExpiryDate
                // 
                this.cmdExpiryDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdExpiryDate.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"changemonth.jpg");
                
                // txtExpiryDate spans x 400 to 470, so the expiry button at 473 sits 3 pixels to
                // its right.
                this.cmdExpiryDate.Location = new System.Drawing.Point(473, 113);
                this.cmdExpiryDate.Name = "cmdExpiryDate";
                this.cmdExpiryDate.Size = new System.Drawing.Size(32, 24);
                this.cmdExpiryDate.TabIndex = 33;
                this.cmdExpiryDate.Click += new System.EventHandler(this.CmdExpiryDateClick);
                this.cmdExpiryDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cmdDate
                // 
                this.cmdDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdDate.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"changemonth.jpg");
                
                // Added to grpbxLicIssue. txtDate spans x 132 to 260, so this button at 266 leaves
                // 6 pixels.
                this.cmdDate.Location = new System.Drawing.Point(266, 72);
                this.cmdDate.Name = "cmdDate";
                this.cmdDate.Size = new System.Drawing.Size(32, 24);
                this.cmdDate.TabIndex = 37;
                this.cmdDate.Click += new System.EventHandler(this.CmdDateClick);
                this.cmdDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtComments
                // 
                this.txtComments.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // The comments box spans almost the whole group width, from x 12 to 772 of the
                // 824-wide grpbxSite, below its label at y 204.
                this.txtComments.Location = new System.Drawing.Point(12, 228);
                // Multi-line with a vertical scroll bar; MaxLength 250 caps typed and pasted text
                // at 250 characters.
                this.txtComments.Multiline = true;
                this.txtComments.Name = "txtComments";
                this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                this.txtComments.Size = new System.Drawing.Size(760, 66);
                this.txtComments.TabIndex = 14;
                this.txtComments.Text = "";
                this.txtComments.MaxLength = 250;
                this.txtComments.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cboTransportType
                // 
                this.cboTransportType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // DropDownList restricts the combo to listed items, so a chosen entry is one of
                // the texts that the loop below also adds to m_arrTransportType.
                this.cboTransportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboTransportType.Location = new System.Drawing.Point(625, 83);
                this.cboTransportType.Name = "cboTransportType";
                this.cboTransportType.Size = new System.Drawing.Size(179, 24);
                this.cboTransportType.TabIndex = 9;
                this.cboTransportType.MaxLength = 50;
                this.cboTransportType.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
  
                //Retrieve the Driver Transport Type code from transport_type table and fill it in the combo box
                m_dsFillCombo.Clear();
                // GetTransportType fills the KT_TRANSPORT_TYPE table of the scratch dataset and
                // returns 0 on success. Any other value skips the loop, shows message -153 and
                // leaves the combo empty.
                iRetValue = m_DrvDetailsBO.GetTransportType(ref m_dsFillCombo);
                if (iRetValue == 0)
                {
                    // The first column of each row is the transport type code, which is used to
                    // build a resource key.
                    for (int iCount = 0; iCount < m_dsFillCombo.Tables["KT_TRANSPORT_TYPE"].Rows.Count; iCount++)
                    {
                        // A row is listed only when its code has a non-empty translation under
                        // TransportType.<code> and IsParamInCombo reports it absent from the
                        // combo. A code without a translation is left out entirely. For a row
                        // whose code is A, the user sees the text stored under TransportType.A.
                        if ((ResourceHandler.GetValue("TransportType." + m_dsFillCombo.Tables["KT_TRANSPORT_TYPE"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "") && (!CommonFunctions.IsParamInCombo("TransportType", m_dsFillCombo.Tables["KT_TRANSPORT_TYPE"].Rows[iCount].ItemArray[0].ToString(), this.cboTransportType)))
                        {
                            // The combo shows the translated text, not the code;
                            // m_arrTransportType turns a selection back into the code.
                            cboTransportType.Items.Add(ResourceHandler.GetValue("TransportType." + m_dsFillCombo.Tables["KT_TRANSPORT_TYPE"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture));
                            // Keys are the translated texts. If the same text arrived twice,
                            // Hashtable.Add would throw ArgumentException and the outer catch
                            // would end construction.
                            m_arrTransportType.Add(ResourceHandler.GetValue("TransportType." + m_dsFillCombo.Tables["KT_TRANSPORT_TYPE"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture), m_dsFillCombo.Tables["KT_TRANSPORT_TYPE"].Rows[iCount].ItemArray[0].ToString());
                        }
                    }
                }
                else
                {
                    // A failed lookup is reported as information, and construction continues with
                    // an empty transport type list.
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-153, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // 
                // cboAssignedVehicle
                // 
                this.cboAssignedVehicle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Styled here but filled only near the end of the constructor, after the header
                // site fill has produced the site code the vehicle list is fetched for.
                this.cboAssignedVehicle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                
                this.cboAssignedVehicle.Location = new System.Drawing.Point(625, 35);
                this.cboAssignedVehicle.Name = "cboAssignedVehicle";
                this.cboAssignedVehicle.Size = new System.Drawing.Size(179, 24);
                this.cboAssignedVehicle.TabIndex = 6;
                this.cboAssignedVehicle.MaxLength = 35;
                this.cboAssignedVehicle.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtLeavingDate
                // 
                this.txtLeavingDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Left-column inputs of grpbxSite start at x 200. Their labels at x 12 are 178
                // wide and end at 190.
                this.txtLeavingDate.Location = new System.Drawing.Point(200, 131);
                this.txtLeavingDate.Name = "txtLeavingDate";
                this.txtLeavingDate.Size = new System.Drawing.Size(136, 22);
                this.txtLeavingDate.TabIndex = 10;
                this.txtLeavingDate.Text = "";
                this.txtLeavingDate.MaxLength = 11;
                this.txtLeavingDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // Read-only, so the user cannot type a leaving date; it is set through
                // cmdLeavingDate's handler or by code.
                this.txtLeavingDate.ReadOnly = true;
                // 
                // txtHiringDate
                // 
                this.txtHiringDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtHiringDate.Location = new System.Drawing.Point(200, 83);
                this.txtHiringDate.Name = "txtHiringDate";
                this.txtHiringDate.Size = new System.Drawing.Size(136, 22);
                this.txtHiringDate.TabIndex = 7;
                this.txtHiringDate.MaxLength = 11;
                this.txtHiringDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // Defaults to today's date from the local clock, formatted by
                // CommonFunctions.DateToString, so a new driver starts with the day the screen
                // opened as hiring date.
                this.txtHiringDate.Text = CommonFunctions.DateToString(DateTime.Now);
                this.txtHiringDate.ReadOnly = true;
                // 
                // cboAssignedSite
                // 
                this.cboAssignedSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboAssignedSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                
                this.cboAssignedSite.Location = new System.Drawing.Point(200, 35);
                this.cboAssignedSite.Name = "cboAssignedSite";
                this.cboAssignedSite.Size = new System.Drawing.Size(160, 24);
                this.cboAssignedSite.TabIndex = 5;
                this.cboAssignedSite.MaxLength = 50;
                this.cboAssignedSite.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // The handler is attached before the combo is filled. Any selection change made by
                // FillSiteCombo, or by setting the combo's text to the session site just after,
                // reaches cboAssignedSiteChanged while the rest of the screen is still being
                // built.
                this.cboAssignedSite.SelectedIndexChanged += new System.EventHandler(this.cboAssignedSiteChanged);
                // FillSiteCombo loads the sites into the combo and into the dataset passed by
                // reference, then returns a site code; null signals failure.
                m_strSiteCode = DBGlobals.FillSiteCombo(cboAssignedSite, ref m_dsSite);
                // The code of the site the fill left selected is stored on m_DriverVO, read back
                // from the combo's selection through the site dataset.
                m_DriverVO.AssignedSite = DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite);
                // The night-worker check runs for that initial site, before the combo's text is
                // switched to the session site below.
                CheckNightWorker(m_DriverVO.AssignedSite);

                // A null dataset or a null code shows error -151, and the build goes on. The
                // combo's text is then set to the session's site code, which selects the matching
                // item when the list contains it.
                if ((m_dsSite == null) || (m_strSiteCode == null))
                {
                        MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                //Set the Assigned Site to Current Site
                cboAssignedSite.Text = m_strSiteID;
                // 
                // lblComments
                // 
                this.lblComments.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                
                // Left-column labels sit at x 12. lblComments is placed above its box instead:
                // label at y 204, comments box at 228.
                this.lblComments.Location = new System.Drawing.Point(12, 204);
                this.lblComments.Name = "lblComments";
                this.lblComments.Size = new System.Drawing.Size(180, 24);
                this.lblComments.TabIndex = 5;
                this.lblComments.Text = ResourceHandler.GetValue("DriverDetails.Comments", Globals.GetInstance().Culture);
                this.lblComments.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblTransportType
                // 
                this.lblTransportType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Right-column labels of grpbxSite start at x 411 or 412 and are 220 wide; their
                // combos start at x 625.
                this.lblTransportType.Location = new System.Drawing.Point(412, 88);
                this.lblTransportType.Name = "lblTransportType";
                this.lblTransportType.Size = new System.Drawing.Size(220, 24);
                this.lblTransportType.TabIndex = 4;
                this.lblTransportType.Text = ResourceHandler.GetValue("DriverDetails.TransportType", Globals.GetInstance().Culture);
                this.lblTransportType.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblAssignedVehicle
                // 
                this.lblAssignedVehicle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblAssignedVehicle.Location = new System.Drawing.Point(411, 40);
                this.lblAssignedVehicle.Name = "lblAssignedVehicle";
                this.lblAssignedVehicle.Size = new System.Drawing.Size(220, 24);
                this.lblAssignedVehicle.TabIndex = 3;
                this.lblAssignedVehicle.Text = ResourceHandler.GetValue("DriverDetails.AssignedVehicle", Globals.GetInstance().Culture);
                this.lblAssignedVehicle.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblLeavingDate
                // 
                this.lblLeavingDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblLeavingDate.Location = new System.Drawing.Point(12, 136);
                this.lblLeavingDate.Name = "lblLeavingDate";
                this.lblLeavingDate.Size = new System.Drawing.Size(178, 24);
                this.lblLeavingDate.TabIndex = 2;
                this.lblLeavingDate.Text = ResourceHandler.GetValue("DriverDetails.LeavingDate", Globals.GetInstance().Culture);
                this.lblLeavingDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblHiringDate
                // 
                this.lblHiringDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblHiringDate.Location = new System.Drawing.Point(12, 88);
                this.lblHiringDate.Name = "lblHiringDate";
                this.lblHiringDate.Size = new System.Drawing.Size(178, 24);
                this.lblHiringDate.TabIndex = 1;
                this.lblHiringDate.Text = ResourceHandler.GetValue("DriverDetails.HiringDate", Globals.GetInstance().Culture);
                this.lblHiringDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblAssignedSite
                // 
                this.lblAssignedSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // The rows of grpbxSite step down in 48-pixel intervals: assigned site at y 40,
                // hiring date at 88, leaving date at 136.
                this.lblAssignedSite.Location = new System.Drawing.Point(12, 40);
                this.lblAssignedSite.Name = "lblAssignedSite";
                this.lblAssignedSite.Size = new System.Drawing.Size(178, 24);
                this.lblAssignedSite.TabIndex = 0;
                this.lblAssignedSite.Text = ResourceHandler.GetValue("DriverDetails.AssignedSite", Globals.GetInstance().Culture);
                this.lblAssignedSite.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                
                // 
                // grpbxGeneral
                // 
                this.grpbxGeneral.BackColor = System.Drawing.SystemColors.Control;
                // grpbxGeneral is the only group box here given an explicit BackColor,
                // SystemColors.Control.
                this.grpbxGeneral.Controls.Add(this.cboTitle);
                this.grpbxGeneral.Controls.Add(this.txtMaidenName);
                this.grpbxGeneral.Controls.Add(this.txtForename);
                this.grpbxGeneral.Controls.Add(this.txtSurname);
                this.grpbxGeneral.Controls.Add(this.lblMaidenName);
                this.grpbxGeneral.Controls.Add(this.lblForename);
                this.grpbxGeneral.Controls.Add(this.lblSurname);
                this.grpbxGeneral.Controls.Add(this.lblTitle);
                this.grpbxGeneral.Controls.Add(this.txtDriverCode);
                this.grpbxGeneral.Controls.Add(this.lblDriverCode);
                this.grpbxGeneral.Controls.Add(this.lblPreferedLng);
                this.grpbxGeneral.Controls.Add(this.cboPreferedLng);
                
                // Sits at the top of the General page at (16, 16), 824 by 174, leaving room below
                // for grpbxSite at y 198.
                this.grpbxGeneral.Location = new System.Drawing.Point(16, 16);
                this.grpbxGeneral.Name = "grpbxGeneral";
                this.grpbxGeneral.Size = new System.Drawing.Size(824, 174);
                this.grpbxGeneral.TabIndex = 0;
                // Group boxes are not tab stops themselves; tabbing moves straight into their
                // children.
                this.grpbxGeneral.TabStop = false;
                this.grpbxGeneral.Text = ResourceHandler.GetValue("DriverDetails.GeneralGrpbox", Globals.GetInstance().Culture);
                this.grpbxGeneral.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // cboTitle
                // 
                this.cboTitle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboTitle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                
                // cboTitle shares x 625 and y 35 with cboAssignedVehicle, but the two sit in
                // different group boxes, so the coordinates do not clash.
                this.cboTitle.Location = new System.Drawing.Point(625, 35);
                this.cboTitle.Name = "cboTitle";
                this.cboTitle.Size = new System.Drawing.Size(179, 24);
                this.cboTitle.TabIndex = 1;
                this.cboTitle.MaxLength = 35;
                this.cboTitle.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                //Retrieve the Title code from app_param_settings table and fill it in the combo box
                m_dsFillCombo.Clear();
                // FillMasterCombo is called with the application parameter code and Title and
                // fills kt_app_param_settings. A nonzero result skips the loop and shows message
                // -186.
                iRetValue = m_DrvDetailsBO.FillMasterCombo(m_strParamCode, "Title", ref m_dsFillCombo);
                if (iRetValue == 0)
                {
                    for (int iCount = 0; iCount < m_dsFillCombo.Tables["kt_app_param_settings"].Rows.Count; iCount++)
                    {
                        // Same filter as for transport types: a code is listed only if
                        // Title.<code> has a non-empty translation and IsParamInCombo does not
                        // already find it in cboTitle.
                        if ((ResourceHandler.GetValue("Title." + m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "") && (!CommonFunctions.IsParamInCombo("Title", m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), this.cboTitle)))
                        {
                            cboTitle.Items.Add(ResourceHandler.GetValue("Title." + m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture));
                            // Translated title text maps back to its code. A repeated translated
                            // text would make Hashtable.Add throw and end construction through the
                            // catch.
                            m_arrTitle.Add(ResourceHandler.GetValue("Title." + m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture), m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString());
                        }
                    }
                }
                else
                {
                    // The same message -186 also reports a failed marital status lookup further
                    // down.
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-186, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // 
                // txtMaidenName
                // 
                this.txtMaidenName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Maiden name sits on the third row at y 122, below the surname box at y 80.
                this.txtMaidenName.Location = new System.Drawing.Point(200, 122);
                this.txtMaidenName.Name = "txtMaidenName";
                this.txtMaidenName.Size = new System.Drawing.Size(199, 22);
                this.txtMaidenName.TabIndex = 4;
                this.txtMaidenName.Text = "";
                // The name fields (surname, forename, maiden name) and the driver code each accept
                // at most 35 typed characters.
                this.txtMaidenName.MaxLength = 35;
                this.txtMaidenName.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtForename
                // 
                this.txtForename.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtForename.Location = new System.Drawing.Point(625, 80);
                this.txtForename.Name = "txtForename";
                this.txtForename.Size = new System.Drawing.Size(179, 22);
                this.txtForename.TabIndex = 3;
                this.txtForename.Text = "";
                this.txtForename.MaxLength = 35;
                this.txtForename.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtSurname
                // 
                this.txtSurname.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtSurname.Location = new System.Drawing.Point(200, 80);
                this.txtSurname.Name = "txtSurname";
                this.txtSurname.Size = new System.Drawing.Size(199, 22);
                this.txtSurname.TabIndex = 2;
                this.txtSurname.Text = "";
                this.txtSurname.MaxLength = 35;
                this.txtSurname.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblMaidenName
                // 
                this.lblMaidenName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblMaidenName.Location = new System.Drawing.Point(12, 125);
                this.lblMaidenName.Name = "lblMaidenName";
                this.lblMaidenName.Size = new System.Drawing.Size(178, 24);
                this.lblMaidenName.TabIndex = 5;
                this.lblMaidenName.Text = ResourceHandler.GetValue("DriverDetails.MaidenName", Globals.GetInstance().Culture);
                this.lblMaidenName.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblForename
                // 
                this.lblForename.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblForename.Location = new System.Drawing.Point(411, 80);
                this.lblForename.Name = "lblForename";
                this.lblForename.Size = new System.Drawing.Size(178, 27);
                this.lblForename.TabIndex = 4;
                this.lblForename.Text = ResourceHandler.GetValue("DriverDetails.Forename", Globals.GetInstance().Culture);
                this.lblForename.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblSurname
                // 
                this.lblSurname.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblSurname.Location = new System.Drawing.Point(12, 80);
                this.lblSurname.Name = "lblSurname";
                this.lblSurname.Size = new System.Drawing.Size(178, 24);
                this.lblSurname.TabIndex = 3;
                this.lblSurname.Text = ResourceHandler.GetValue("DriverDetails.Surname", Globals.GetInstance().Culture);
                this.lblSurname.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblTitle
                // 
                this.lblTitle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblTitle.Location = new System.Drawing.Point(411, 40);
                this.lblTitle.Name = "lblTitle";
                this.lblTitle.Size = new System.Drawing.Size(178, 24);
                this.lblTitle.TabIndex = 2;
                this.lblTitle.Text = ResourceHandler.GetValue("DriverDetails.Title", Globals.GetInstance().Culture);
                this.lblTitle.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtDriverCode
                // 
                this.txtDriverCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Driver code is first in the tab order (TabIndex 0) and gets focus at the end of
                // the constructor.
                this.txtDriverCode.Location = new System.Drawing.Point(200, 40);
                this.txtDriverCode.Name = "txtDriverCode";
                this.txtDriverCode.Size = new System.Drawing.Size(144, 22);
                this.txtDriverCode.TabIndex = 0;
                this.txtDriverCode.Text = "";
                this.txtDriverCode.MaxLength = 35;
                this.txtDriverCode.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblDriverCode
                // 
                this.lblDriverCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblDriverCode.Location = new System.Drawing.Point(12, 40);
                this.lblDriverCode.Name = "lblDriverCode";
                this.lblDriverCode.Size = new System.Drawing.Size(178, 24);
                this.lblDriverCode.TabIndex = 0;
                this.lblDriverCode.Text = ResourceHandler.GetValue("DriverDetails.DriverCode", Globals.GetInstance().Culture);
                this.lblDriverCode.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblPreferedLng
                // 
                this.lblPreferedLng.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblPreferedLng.Location = new System.Drawing.Point(411, 125);
                this.lblPreferedLng.Name = "lblPreferedLng";
                this.lblPreferedLng.Size = new System.Drawing.Size(210, 24);
                this.lblPreferedLng.TabIndex = 5;
                this.lblPreferedLng.Text = ResourceHandler.GetValue("DriverDetails.PreferedLanguage", Globals.GetInstance().Culture);
                this.lblPreferedLng.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cboPreferedLng
                // 
                this.cboPreferedLng.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboPreferedLng.Location = new System.Drawing.Point(625, 122);
                this.cboPreferedLng.Size = new System.Drawing.Size(128, 24);
                this.cboPreferedLng.Name = "cboPreferedLng";
                this.cboPreferedLng.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.cboPreferedLng.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                // GetLanguageList runs after the combo's style is set, so whatever it adds becomes
                // the fixed set of choices of a DropDownList.
                GetLanguageList();
                
                // 
                // chkDownloadMassMemory
                // 
                this.chkDownloadMassMemory.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Added to grpbxSite, not grpbxGeneral. At y 172 it falls between the leaving-date
                // row at 130 and the comments label at 204.
                this.chkDownloadMassMemory.Location = new System.Drawing.Point(12, 172);
                
                this.chkDownloadMassMemory.Size = new System.Drawing.Size(400, 24);
                this.chkDownloadMassMemory.Name = "chkDownloadMassMemory";
                this.chkDownloadMassMemory.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.chkDownloadMassMemory.Text = ResourceHandler.GetValue("DownloadMassMemory.Text", Globals.GetInstance().Culture);
                this.chkDownloadMassMemory.TabIndex = 12;
                // 
                // tbPersonnel
                // 
                this.tbPersonnel.Controls.Add(this.grpbxOtherPersonal);
                this.tbPersonnel.Controls.Add(this.grpbxAddress);
                
                this.tbPersonnel.Location = new System.Drawing.Point(4, 25);
                this.tbPersonnel.Name = "tbPersonnel";
                this.tbPersonnel.Size = new System.Drawing.Size(840, 531);
                this.tbPersonnel.TabIndex = 1;
                this.tbPersonnel.Text = ResourceHandler.GetValue("DriverDetails.PersonnelDataTab", Globals.GetInstance().Culture);
                // Pages other than General start with Visible false; General is the page selected
                // at construction.
                this.tbPersonnel.Visible = false;
                this.tbPersonnel.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.tbPersonnel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // 
                // grpbxOtherPersonal
                // 
                this.grpbxOtherPersonal.Controls.Add(this.cmdDateOfBirth);
                this.grpbxOtherPersonal.Controls.Add(this.txtBirthPlace);
                this.grpbxOtherPersonal.Controls.Add(this.cboNativeCountry);
                this.grpbxOtherPersonal.Controls.Add(this.txtDateOfBirth);
                this.grpbxOtherPersonal.Controls.Add(this.lblNativeCountry);
                this.grpbxOtherPersonal.Controls.Add(this.lblBirthPlace);
                this.grpbxOtherPersonal.Controls.Add(this.lblDateOfBirth);
                this.grpbxOtherPersonal.Controls.Add(this.txtChildren);
                this.grpbxOtherPersonal.Controls.Add(this.cboMaritalStatus);
                this.grpbxOtherPersonal.Controls.Add(this.cboNationality);
                this.grpbxOtherPersonal.Controls.Add(this.txtInsuranceNumber);
                this.grpbxOtherPersonal.Controls.Add(this.lblChildren);
                this.grpbxOtherPersonal.Controls.Add(this.lblMaritalStatus);
                this.grpbxOtherPersonal.Controls.Add(this.lblNationality);
                this.grpbxOtherPersonal.Controls.Add(this.lblInsuranceNumber);
                this.grpbxOtherPersonal.Controls.Add(this.lblAge);
                this.grpbxOtherPersonal.Controls.Add(this.txtAge);
                // Setting the group's font lets its children that have no Font of their own, such
                // as the birth place, country, marital status and age fields, inherit the Content
                // font.
                this.grpbxOtherPersonal.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Placed at y 248, 8 pixels below grpbxAddress, which starts at 16 and is 224
                // high, ending at 240. 248 + 272 = 520 fits inside the 531-high page.
                this.grpbxOtherPersonal.Location = new System.Drawing.Point(16, 248);
                this.grpbxOtherPersonal.Name = "grpbxOtherPersonal";
                this.grpbxOtherPersonal.Size = new System.Drawing.Size(824, 272);
                this.grpbxOtherPersonal.TabIndex = 1;
                this.grpbxOtherPersonal.TabStop = false;

                this.grpbxOtherPersonal.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                

                // 
                // cmdDateOfBirth
                // 
                this.cmdDateOfBirth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdDateOfBirth.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + @"changemonth.jpg");
                
                // Right of txtDateOfBirth, which spans x 236 to 436, with a 4 pixel gap.
                this.cmdDateOfBirth.Location = new System.Drawing.Point(440, 162);
                this.cmdDateOfBirth.Name = "cmdDateOfBirth";
                this.cmdDateOfBirth.Size = new System.Drawing.Size(32, 24);
                this.cmdDateOfBirth.TabIndex = 24;
                // txtDateOfBirth is disabled, so this button's handler is how the user sets a
                // birth date.
                this.cmdDateOfBirth.Click += new System.EventHandler(this.CmdDateOfBirthClick);
                this.cmdDateOfBirth.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtBirthPlace
                // 
                this.txtBirthPlace.Location = new System.Drawing.Point(236, 224);
                this.txtBirthPlace.Name = "txtBirthPlace";
                this.txtBirthPlace.Size = new System.Drawing.Size(200, 22);
                this.txtBirthPlace.TabIndex = 25;
                this.txtBirthPlace.Text = "";
                this.txtBirthPlace.MaxLength = 30;
                this.txtBirthPlace.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cboNativeCountry
                // 
                this.cboNativeCountry.Location = new System.Drawing.Point(648, 224);
                this.cboNativeCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboNativeCountry.Name = "cboNativeCountry";
                this.cboNativeCountry.Size = new System.Drawing.Size(160, 24);
                this.cboNativeCountry.TabIndex = 26;
                this.cboNativeCountry.MaxLength = 50;
                this.cboNativeCountry.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // Created here, just before its only fill, rather than with the other datasets at
                // the top of the constructor.
                m_dsFillComboAdmin = new DataSet();
                // Retrieve the Nationality code from table and fill it in the combo box
                int iCountryRetValue = m_DrvDetailsBO.GetCountry(ref m_dsFillComboAdmin);
                // GetCountry returns 0 on success. Any other value shows message -158 and leaves
                // the native country list empty.
                if (iCountryRetValue == 0)
                {
                    // The table is named kt_country here and KT_COUNTRY elsewhere.
                    // DataTableCollection matches names regardless of case when only one table
                    // matches, so both names reach the same table.
                    for (int iCount = 0; iCount < m_dsFillComboAdmin.Tables["kt_country"].Rows.Count; iCount++)
                    {
                        // Adds the first column of each country row as shown, untranslated and
                        // without a Hashtable, unlike the title and status lists.
                        cboNativeCountry.Items.Add(m_dsFillComboAdmin.Tables["KT_COUNTRY"].Rows[iCount].ItemArray[0].ToString());
                    }
                }
                else
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-158, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                
                // 
                // txtDateOfBirth
                // 
                this.txtDateOfBirth.Location = new System.Drawing.Point(236, 162);
                // Date of birth sits on the row at y 162, which it shares with the age label and
                // age box in the right column.
                this.txtDateOfBirth.Name = "txtDateOfBirth";
                this.txtDateOfBirth.Size = new System.Drawing.Size(200, 22);
                this.txtDateOfBirth.TabIndex = 22;
                this.txtDateOfBirth.Text = "";
                // Disabled, so its text changes only from code, and each such change raises
                // DateOfBirth_TextChanged, attached just below.
                this.txtDateOfBirth.MaxLength = 21;
                this.txtDateOfBirth.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.txtDateOfBirth.Enabled = false;
                this.txtDateOfBirth.TextChanged += new EventHandler(this.DateOfBirth_TextChanged);
                // 
                // lblNativeCountry
                // 
                this.lblNativeCountry.Location = new System.Drawing.Point(475, 224);
                this.lblNativeCountry.Name = "lblNativeCountry";
                this.lblNativeCountry.Size = new System.Drawing.Size(178, 24);
                this.lblNativeCountry.TabIndex = 10;
                this.lblNativeCountry.Text = ResourceHandler.GetValue("DriverDetails.NativeCountry", Globals.GetInstance().Culture);
                this.lblNativeCountry.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblBirthPlace
                // 
                this.lblBirthPlace.Location = new System.Drawing.Point(14, 224);
                this.lblBirthPlace.Name = "lblBirthPlace";
                this.lblBirthPlace.Size = new System.Drawing.Size(148, 24);
                this.lblBirthPlace.TabIndex = 9;
                this.lblBirthPlace.Text = ResourceHandler.GetValue("DriverDetails.BirthPlace", Globals.GetInstance().Culture);
                this.lblBirthPlace.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblDateOfBirth
                // 
                this.lblDateOfBirth.Location = new System.Drawing.Point(14, 162);
                this.lblDateOfBirth.Name = "lblDateOfBirth";
                this.lblDateOfBirth.Size = new System.Drawing.Size(148, 24);
                this.lblDateOfBirth.TabIndex = 8;
                this.lblDateOfBirth.Text = ResourceHandler.GetValue("DriverDetails.DOB", Globals.GetInstance().Culture);
                this.lblDateOfBirth.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtChildren
                // 
                this.txtChildren.Location = new System.Drawing.Point(648, 104);
                // MaxLength 4 limits the number of children to four typed characters; nothing here
                // restricts the box to digits.
                this.txtChildren.Name = "txtChildren";
                this.txtChildren.Size = new System.Drawing.Size(64, 22);
                this.txtChildren.TabIndex = 23;
                this.txtChildren.Text = "";
                this.txtChildren.MaxLength = 4;
                this.txtChildren.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cboMaritalStatus
                // 
                this.cboMaritalStatus.Location = new System.Drawing.Point(236, 100);
                // A DropDownList of translated texts whose codes are recorded in
                // m_arrMaritalStatus.
                this.cboMaritalStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboMaritalStatus.Name = "cboMaritalStatus";
                this.cboMaritalStatus.Size = new System.Drawing.Size(200, 24);
                this.cboMaritalStatus.TabIndex = 22;
                this.cboMaritalStatus.MaxLength = 10;
                this.cboMaritalStatus.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                //Load the marital status combo box with the data from DB
                m_dsFillCombo.Clear();
                // The same FillMasterCombo call as for titles, with MaritalStatus instead. The
                // Clear just above first removes the title rows from the shared
                // kt_app_param_settings table.
                iRetValue = m_DrvDetailsBO.FillMasterCombo(m_strParamCode, "MaritalStatus", ref m_dsFillCombo);
                if (iRetValue == 0)
                {
                    for (int iCount = 0; iCount < m_dsFillCombo.Tables["kt_app_param_settings"].Rows.Count; iCount++)
                    {
                        // A status is listed only when MaritalStatus.<code> translates to
                        // non-empty text and IsParamInCombo does not find the code in the combo.
                        if ((ResourceHandler.GetValue("MaritalStatus." + m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "") && (!CommonFunctions.IsParamInCombo("MaritalStatus", m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), this.cboMaritalStatus)))
                        {
                            cboMaritalStatus.Items.Add(ResourceHandler.GetValue("MaritalStatus." + m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture));
                            // Translated text maps back to its code, as for titles and transport
                            // types; a repeated text would make Hashtable.Add throw.
                            m_arrMaritalStatus.Add(ResourceHandler.GetValue("MaritalStatus." + m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString(), Globals.GetInstance().Culture), m_dsFillCombo.Tables["kt_app_param_settings"].Rows[iCount].ItemArray[0].ToString());
                        }
                    }
                }
                else
                {
                    // Failure leaves the marital status list empty, and construction continues.
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-186, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // 
                // cboNationality
                // 
                this.cboNationality.Location = new System.Drawing.Point(648, 48);
                this.cboNationality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboNationality.Name = "cboNationality";
                this.cboNationality.Size = new System.Drawing.Size(160, 24);
                this.cboNationality.TabIndex = 21;
                this.cboNationality.MaxLength = 50;
                this.cboNationality.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                //Reuse the country table to populate the Nationality
                for (int iCount = 0; iCount < m_dsFillComboAdmin.Tables["KT_COUNTRY"].Rows.Count; iCount++)
                {
                    // Nationality reuses the country rows loaded for native country, so both lists
                    // hold the same values in the same order.
                    cboNationality.Items.Add(m_dsFillComboAdmin.Tables["KT_COUNTRY"].Rows[iCount].ItemArray[0].ToString());
                }
                // 
                // txtInsuranceNumber
                // 
                this.txtInsuranceNumber.Location = new System.Drawing.Point(236, 48);
                this.txtInsuranceNumber.Name = "txtInsuranceNumber";
                this.txtInsuranceNumber.Size = new System.Drawing.Size(200, 22);
                this.txtInsuranceNumber.TabIndex = 20;
                this.txtInsuranceNumber.Text = "";
                this.txtInsuranceNumber.MaxLength = 20;
                this.txtInsuranceNumber.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblChildren
                // 
                this.lblChildren.Location = new System.Drawing.Point(475, 104);
                this.lblChildren.Name = "lblChildren";
                this.lblChildren.Size = new System.Drawing.Size(270, 24);
                this.lblChildren.TabIndex = 3;
                this.lblChildren.Text = ResourceHandler.GetValue("DriverDetails.NoOfChildren", Globals.GetInstance().Culture);
                this.lblChildren.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblMaritalStatus
                // 
                this.lblMaritalStatus.Location = new System.Drawing.Point(14, 104);
                this.lblMaritalStatus.Name = "lblMaritalStatus";
                this.lblMaritalStatus.Size = new System.Drawing.Size(270, 24);
                this.lblMaritalStatus.TabIndex = 2;
                this.lblMaritalStatus.Text = ResourceHandler.GetValue("DriverDetails.MaritalStatus", Globals.GetInstance().Culture);
                this.lblMaritalStatus.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblNationality
                // 
                this.lblNationality.Location = new System.Drawing.Point(475, 48);
                this.lblNationality.Name = "lblNationality";
                this.lblNationality.Size = new System.Drawing.Size(270, 24);
                this.lblNationality.TabIndex = 1;
                this.lblNationality.Text = ResourceHandler.GetValue("DriverDetails.Nationality", Globals.GetInstance().Culture);
                this.lblNationality.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblInsuranceNumber
                // 
                this.lblInsuranceNumber.Location = new System.Drawing.Point(14, 48);
                this.lblInsuranceNumber.Name = "lblInsuranceNumber";
                this.lblInsuranceNumber.Size = new System.Drawing.Size(250, 24);
                this.lblInsuranceNumber.TabIndex = 0;
                this.lblInsuranceNumber.Text = ResourceHandler.GetValue("DriverDetails.InsuranceNumber", Globals.GetInstance().Culture);
                this.lblInsuranceNumber.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblAge
                // 
                this.lblAge.Location = new System.Drawing.Point(475, 162);
                this.lblAge.Name = "lblAge";
                this.lblAge.Size = new System.Drawing.Size(130, 24);
                this.lblAge.TabIndex = 0;
                this.lblAge.Text = ResourceHandler.GetValue("DriverDetails.Age", Globals.GetInstance().Culture);
                this.lblAge.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtAge
                // 
                this.txtAge.Location = new System.Drawing.Point(648, 162);
                this.txtAge.Name = "txtAge";
                this.txtAge.Size = new System.Drawing.Size(64, 22);
                this.txtAge.TabIndex = 25;
                this.txtAge.Text = "";
                this.txtAge.MaxLength = 30;
                this.txtAge.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.txtAge.Enabled = false;
                // 
                // grpbxAddress
                // 
                this.grpbxAddress.Controls.Add(this.txtCity);
                this.grpbxAddress.Controls.Add(this.lblCity);
                this.grpbxAddress.Controls.Add(this.lblPhone);
                this.grpbxAddress.Controls.Add(this.lblEMail);
                this.grpbxAddress.Controls.Add(this.txtEMail);
                this.grpbxAddress.Controls.Add(this.lblIDCardPassport);
                this.grpbxAddress.Controls.Add(this.txtIDCardPassport);
                this.grpbxAddress.Controls.Add(this.txtPhone);
                this.grpbxAddress.Controls.Add(this.txtPostalCode);
                this.grpbxAddress.Controls.Add(this.txtStreet);
                this.grpbxAddress.Controls.Add(this.txtAddress2);
                this.grpbxAddress.Controls.Add(this.txtAddress1);
                this.grpbxAddress.Controls.Add(this.lblPostalCode);
                this.grpbxAddress.Controls.Add(this.lblStreet);
                this.grpbxAddress.Controls.Add(this.lblAddress2);
                this.grpbxAddress.Controls.Add(this.lblAddress1);
                this.grpbxAddress.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Top group of the Personnel page, 824 by 224 at (16, 16).
                this.grpbxAddress.Location = new System.Drawing.Point(16, 16);
                this.grpbxAddress.Name = "grpbxAddress";
                this.grpbxAddress.Size = new System.Drawing.Size(824, 224);
                this.grpbxAddress.TabIndex = 0;
                this.grpbxAddress.TabStop = false;
                this.grpbxAddress.Text = ResourceHandler.GetValue("DriverDetails.AddressGroup", Globals.GetInstance().Culture);
                this.grpbxAddress.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtCity
                // 
                this.txtCity.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // City shares the bottom row with postal code. Postal code spans x 155 to 323,
                // lblCity starts at 368, and txtCity runs from 480 to 808.
                this.txtCity.Location = new System.Drawing.Point(480, 173);
                this.txtCity.Name = "txtCity";
                this.txtCity.Size = new System.Drawing.Size(328, 22);
                this.txtCity.TabIndex = 20;
                this.txtCity.Text = "";
                this.txtCity.MaxLength = 35;
                this.txtCity.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblCity
                // 
                this.lblCity.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCity.Location = new System.Drawing.Point(368, 176);
                this.lblCity.Name = "lblCity";
                this.lblCity.Size = new System.Drawing.Size(100, 24);
                this.lblCity.TabIndex = 12;
                this.lblCity.Text = ResourceHandler.GetValue("DriverDetails.City", Globals.GetInstance().Culture);
                this.lblCity.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblPhone
                // 
                this.lblPhone.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Right-column labels of the address group start at x 516 and are 105 wide; their
                // inputs start at x 648.
                this.lblPhone.Location = new System.Drawing.Point(516, 32);
                this.lblPhone.Name = "lblPhone";
                this.lblPhone.Size = new System.Drawing.Size(105, 24);
                this.lblPhone.TabIndex = 8;
                this.lblPhone.Text = ResourceHandler.GetValue("DriverDetails.Phone", Globals.GetInstance().Culture);
                this.lblPhone.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            
                // 
                // lblEMail
                // 
                this.lblEMail.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblEMail.Location = new System.Drawing.Point(516, 80);
                this.lblEMail.Name = "lblEMail";
                this.lblEMail.Size = new System.Drawing.Size(105, 24);
                this.lblEMail.TabIndex = 9;
                this.lblEMail.Text = ResourceHandler.GetValue("DriverDetails.Email", Globals.GetInstance().Culture);
                this.lblEMail.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtEMail
                // 
                this.txtEMail.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.txtEMail.Location = new System.Drawing.Point(648, 74);
                this.txtEMail.Name = "txtEMail";
                this.txtEMail.Size = new System.Drawing.Size(160, 22);
                this.txtEMail.TabIndex = 16;
                this.txtEMail.Text = "";
                // E-mail accepts up to 255 typed characters, the longest limit in this group.
                this.txtEMail.MaxLength = 255;
                this.txtEMail.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblIDCardPassport
                // 
                this.lblIDCardPassport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblIDCardPassport.Location = new System.Drawing.Point(516, 123);
                this.lblIDCardPassport.Name = "lblIDCardPassport";
                this.lblIDCardPassport.Size = new System.Drawing.Size(132, 45);
                this.lblIDCardPassport.TabIndex = 9;
                // Two resource texts joined by a carriage return and line feed put the ID card and
                // passport captions on two lines, which is why this label is 45 high instead of
                // 24.
                this.lblIDCardPassport.Text = ResourceHandler.GetValue("DriverDetails.IDCardPassport", Globals.GetInstance().Culture) + "\r\n" + ResourceHandler.GetValue("DriverDetails.Passport", Globals.GetInstance().Culture);
                this.lblIDCardPassport.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtIDCardPassport
                // 
                this.txtIDCardPassport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.txtIDCardPassport.Location = new System.Drawing.Point(648, 123);
                this.txtIDCardPassport.Name = "txtIDCardPassport";
                this.txtIDCardPassport.Size = new System.Drawing.Size(160, 22);
                this.txtIDCardPassport.TabIndex = 18;
                this.txtIDCardPassport.Text = "";
                this.txtIDCardPassport.MaxLength = 25;
                this.txtIDCardPassport.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtPhone
                // 
                this.txtPhone.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.txtPhone.Location = new System.Drawing.Point(648, 31);
                this.txtPhone.Name = "txtPhone";
                this.txtPhone.Size = new System.Drawing.Size(160, 22);
                this.txtPhone.TabIndex = 14;
                this.txtPhone.Text = "";
                this.txtPhone.MaxLength = 35;
                this.txtPhone.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtPostalCode
                // 
                this.txtPostalCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Left-column address inputs start at x 155. Street and both address lines are 344
                // wide and take 40 characters; postal code is 168 wide and takes 35.
                this.txtPostalCode.Location = new System.Drawing.Point(155, 172);
                this.txtPostalCode.Name = "txtPostalCode";
                this.txtPostalCode.Size = new System.Drawing.Size(168, 22);
                this.txtPostalCode.TabIndex = 19;
                this.txtPostalCode.Text = "";
                this.txtPostalCode.MaxLength = 35;
                this.txtPostalCode.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtStreet
                // 
                this.txtStreet.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.txtStreet.Location = new System.Drawing.Point(155, 123);
                this.txtStreet.Name = "txtStreet";
                this.txtStreet.Size = new System.Drawing.Size(344, 22);
                this.txtStreet.TabIndex = 17;
                this.txtStreet.Text = "";
                this.txtStreet.MaxLength = 40;
                this.txtStreet.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtAddress2
                // 
                this.txtAddress2.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // The address lines step down the group at y 29, 76 and 123, for address 1,
                // address 2 and street.
                this.txtAddress2.Location = new System.Drawing.Point(155, 76);
                this.txtAddress2.Name = "txtAddress2";
                this.txtAddress2.Size = new System.Drawing.Size(344, 22);
                this.txtAddress2.TabIndex = 15;
                this.txtAddress2.Text = "";
                this.txtAddress2.MaxLength = 40;
                this.txtAddress2.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtAddress1
                // 
                this.txtAddress1.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.txtAddress1.Location = new System.Drawing.Point(155, 29);
                this.txtAddress1.Name = "txtAddress1";
                this.txtAddress1.Size = new System.Drawing.Size(344, 22);
                this.txtAddress1.TabIndex = 13;
                this.txtAddress1.Text = "";
                this.txtAddress1.MaxLength = 40;
                this.txtAddress1.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblPostalCode
                // 
                this.lblPostalCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Left-column address labels start at x 14 and are 178 wide.
                this.lblPostalCode.Location = new System.Drawing.Point(14, 176);
                this.lblPostalCode.Name = "lblPostalCode";
                this.lblPostalCode.Size = new System.Drawing.Size(178, 24);
                this.lblPostalCode.TabIndex = 3;
                this.lblPostalCode.Text = ResourceHandler.GetValue("DriverDetails.PostalCode", Globals.GetInstance().Culture);
                this.lblPostalCode.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblStreet
                // 
                this.lblStreet.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblStreet.Location = new System.Drawing.Point(14, 128);
                this.lblStreet.Name = "lblStreet";
                this.lblStreet.Size = new System.Drawing.Size(178, 24);
                this.lblStreet.TabIndex = 2;
                this.lblStreet.Text = ResourceHandler.GetValue("DriverDetails.Street", Globals.GetInstance().Culture);
                this.lblStreet.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblAddress2
                // 
                this.lblAddress2.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblAddress2.Location = new System.Drawing.Point(14, 80);
                this.lblAddress2.Name = "lblAddress2";
                this.lblAddress2.Size = new System.Drawing.Size(178, 24);
                this.lblAddress2.TabIndex = 1;
                this.lblAddress2.Text = ResourceHandler.GetValue("DriverDetails.Address2", Globals.GetInstance().Culture);
                this.lblAddress2.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblAddress1
                // 
                this.lblAddress1.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblAddress1.Location = new System.Drawing.Point(14, 32);
                this.lblAddress1.Name = "lblAddress1";
                this.lblAddress1.Size = new System.Drawing.Size(178, 24);
                this.lblAddress1.TabIndex = 0;
                this.lblAddress1.Text = ResourceHandler.GetValue("DriverDetails.Address1", Globals.GetInstance().Culture);
                this.lblAddress1.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // tbDrvCard
                // 
                this.tbDrvCard.Controls.Add(this.dbgrdDriverCard);
                this.tbDrvCard.Controls.Add(this.cmdAddDriverCard);
                this.tbDrvCard.Controls.Add(this.cmdDeleteDriverCard);
                this.tbDrvCard.Controls.Add(this.grpbxDriverCard);
                
                this.tbDrvCard.Location = new System.Drawing.Point(4, 25);
                this.tbDrvCard.Name = "tbDrvCard";
                this.tbDrvCard.Size = new System.Drawing.Size(840, 531);
                this.tbDrvCard.TabIndex = 3;
                this.tbDrvCard.Text = ResourceHandler.GetValue("DriverDetails.DriverCardTab", Globals.GetInstance().Culture);
                this.tbDrvCard.Visible = false;
                this.tbDrvCard.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.tbDrvCard.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // 
                // tbDrvLicense
                // 
                this.tbDrvLicense.Controls.Add(this.dbgrdLicense);
                this.tbDrvLicense.Controls.Add(this.grpbxLicIssue);
                this.tbDrvLicense.Controls.Add(this.grpbxLicense);
                this.tbDrvLicense.Controls.Add(this.cmdDeleteLicense);
                this.tbDrvLicense.Controls.Add(this.cmdAddLicense);
                
                this.tbDrvLicense.Location = new System.Drawing.Point(4, 25);
                this.tbDrvLicense.Name = "tbDrvLicense";
                this.tbDrvLicense.Size = new System.Drawing.Size(840, 531);
                this.tbDrvLicense.TabIndex = 2;
                this.tbDrvLicense.Text = ResourceHandler.GetValue("DriverDetails.DriverLicenseTab", Globals.GetInstance().Culture);
                this.tbDrvLicense.Visible = false;
                this.tbDrvLicense.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.tbDrvLicense.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // 
                // dbgrdDriverCard
                // 
                this.dbgrdDriverCard.CaptionFont = this.m_Font;
                this.dbgrdDriverCard.CaptionVisible = false;
                // DataMember names a member within a data source; no DataSource is assigned to
                // either grid in this constructor.
                this.dbgrdDriverCard.DataMember = "License";
                this.dbgrdDriverCard.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.dbgrdDriverCard.HeaderForeColor = System.Drawing.Color.White;
                // The grid spans x 16 to 840 and y 8 to 150 (8 + 142), above the buttons at y 170.
                this.dbgrdDriverCard.Location = new System.Drawing.Point(16, 8);
                this.dbgrdDriverCard.Name = "dbgrdDriverCard";
                this.dbgrdDriverCard.Size = new System.Drawing.Size(824, 142);
                this.dbgrdDriverCard.TabIndex = 3;
                // A double click raises Click before DoubleClick, so both dbgrdDriverCard_Click
                // and DbgrdDriverCardItemDoubleClicked run for a double click.
                this.dbgrdDriverCard.Click += new System.EventHandler(this.dbgrdDriverCard_Click);
                this.dbgrdDriverCard.DoubleClick += new System.EventHandler(this.DbgrdDriverCardItemDoubleClicked);
                this.dbgrdDriverCard.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // The grid background takes the Content panel colour, so the empty area matches
                // the page.
                this.dbgrdDriverCard.BackgroundColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["Content"];
                // 
                // dbgrdLicense
                // 
                this.dbgrdLicense.CaptionFont = this.m_Font;
                this.dbgrdLicense.CaptionVisible = false;
                this.dbgrdLicense.DataMember = "Driving_Card";
                this.dbgrdLicense.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.dbgrdLicense.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdLicense.Location = new System.Drawing.Point(16, 8);
                this.dbgrdLicense.Name = "dbgrdLicense";
                this.dbgrdLicense.Size = new System.Drawing.Size(824, 142);
                this.dbgrdLicense.TabIndex = 2;
                // As with the card grid, a double click reaches DbgrdLicenseClicked before
                // DbgrdLicenseItemDoubleClicked.
                this.dbgrdLicense.Click += new System.EventHandler(this.DbgrdLicenseClicked);
                this.dbgrdLicense.DoubleClick += new System.EventHandler(this.DbgrdLicenseItemDoubleClicked);
                this.dbgrdLicense.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                this.dbgrdLicense.BackgroundColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["Content"];
                // 
                // grpbxLicIssue
                // 
                this.grpbxLicIssue.Controls.Add(this.cboState);
                this.grpbxLicIssue.Controls.Add(this.txtAuthority);
                this.grpbxLicIssue.Controls.Add(this.txtDate);
                this.grpbxLicIssue.Controls.Add(this.lblAuthority);
                this.grpbxLicIssue.Controls.Add(this.lblDate);
                this.grpbxLicIssue.Controls.Add(this.lblState);
                this.grpbxLicIssue.Controls.Add(this.cmdDate);
                // Placed at x 540, 8 pixels right of grpbxLicense, which spans 16 to 532. Both
                // groups start at y 228 and are 208 high, ending at 436.
                this.grpbxLicIssue.Location = new System.Drawing.Point(540, 228);
                this.grpbxLicIssue.Name = "grpbxLicIssue";
                this.grpbxLicIssue.Size = new System.Drawing.Size(300, 208);
                this.grpbxLicIssue.TabIndex = 1;
                this.grpbxLicIssue.TabStop = false;
                this.grpbxLicIssue.Text = ResourceHandler.GetValue("DriverDetails.IssueGroup", Globals.GetInstance().Culture);
                this.grpbxLicIssue.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // cboState
                // 
                this.cboState.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                
                this.cboState.Location = new System.Drawing.Point(132, 32);
                this.cboState.Name = "cboState";
                this.cboState.Size = new System.Drawing.Size(128, 24);
                this.cboState.TabIndex = 35;
                this.cboState.MaxLength = 50;
                this.cboState.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                //Reuse the country table to populate the State
                for (int iCount = 0; iCount < m_dsFillComboAdmin.Tables["KT_COUNTRY"].Rows.Count; iCount++)
                {
                    // The issuing-state list is filled from the same country rows as native
                    // country and nationality.
                    cboState.Items.Add(m_dsFillComboAdmin.Tables["KT_COUNTRY"].Rows[iCount].ItemArray[0].ToString());
                }
                // 
                // txtAuthority
                // 
                this.txtAuthority.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Issue group rows run at y 32 (state), 72 (date) and 113 (authority), with inputs
                // at x 132 and labels at x 16.
                this.txtAuthority.Location = new System.Drawing.Point(132, 113);
                this.txtAuthority.Name = "txtAuthority";
                this.txtAuthority.Size = new System.Drawing.Size(128, 22);
                this.txtAuthority.TabIndex = 38;
                this.txtAuthority.Text = "";
                this.txtAuthority.MaxLength = 35;
                this.txtAuthority.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtDate
                // 
                this.txtDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Unlike the hiring and leaving dates, the issue date box is editable, and it
                // takes up to 21 typed characters.
                this.txtDate.Location = new System.Drawing.Point(132, 72);
                this.txtDate.Name = "txtDate";
                this.txtDate.Size = new System.Drawing.Size(128, 22);
                this.txtDate.TabIndex = 36;
                this.txtDate.Text = "";
                this.txtDate.MaxLength = 21;
                this.txtDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblAuthority
                // 
                this.lblAuthority.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblAuthority.Location = new System.Drawing.Point(16, 113);
                this.lblAuthority.Name = "lblAuthority";
                this.lblAuthority.Size = new System.Drawing.Size(178, 24);
                this.lblAuthority.TabIndex = 2;
                this.lblAuthority.Text = ResourceHandler.GetValue("DriverDetails.Authority", Globals.GetInstance().Culture);
                this.lblAuthority.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblDate
                // 
                this.lblDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblDate.Location = new System.Drawing.Point(16, 72);
                this.lblDate.Name = "lblDate";
                this.lblDate.Size = new System.Drawing.Size(178, 24);
                this.lblDate.TabIndex = 1;
                this.lblDate.Text = ResourceHandler.GetValue("DriverDetails.Date", Globals.GetInstance().Culture);
                this.lblDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblState
                // 
                this.lblState.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblState.Location = new System.Drawing.Point(16, 32);
                this.lblState.Name = "lblState";
                this.lblState.Size = new System.Drawing.Size(178, 24);
                this.lblState.TabIndex = 0;
                this.lblState.Text = ResourceHandler.GetValue("DriverDetails.State", Globals.GetInstance().Culture);
                this.lblState.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // grpbxLicense
                // 
                this.grpbxLicense.Controls.Add(this.txtExpiryDate);
                this.grpbxLicense.Controls.Add(this.txtValidityDate);
                this.grpbxLicense.Controls.Add(this.txtLicenseComments);
                this.grpbxLicense.Controls.Add(this.txtNumber);
                this.grpbxLicense.Controls.Add(this.cboLicenseType);
                this.grpbxLicense.Controls.Add(this.lblExpiryDate);
                this.grpbxLicense.Controls.Add(this.lblLicenseComments);
                this.grpbxLicense.Controls.Add(this.lblValidityDate);
                this.grpbxLicense.Controls.Add(this.lblNumber);
                this.grpbxLicense.Controls.Add(this.lblLicenseType);
                this.grpbxLicense.Location = new System.Drawing.Point(16, 228);
                this.grpbxLicense.Name = "grpbxLicense";
                this.grpbxLicense.Size = new System.Drawing.Size(516, 208);
                this.grpbxLicense.TabIndex = 0;
                this.grpbxLicense.TabStop = false;
                
                this.grpbxLicense.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // The validity and expiry date buttons join the license group last, after its text
                // colour is set.
                this.grpbxLicense.Controls.Add(this.cmdValidityDate);
                this.grpbxLicense.Controls.Add(this.cmdExpiryDate);
                // 
                // txtExpiryDate
                // 
                this.txtExpiryDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Validity and expiry share the row at y 113. In order: validity box at 150, its
                // button at 235, expiry label at 270, expiry box at 400, its button at 473.
                this.txtExpiryDate.Location = new System.Drawing.Point(400, 113);
                this.txtExpiryDate.Name = "txtExpiryDate";
                this.txtExpiryDate.Size = new System.Drawing.Size(70, 22);
                this.txtExpiryDate.TabIndex = 32;
                this.txtExpiryDate.Text = "";
                this.txtExpiryDate.MaxLength = 21;
                this.txtExpiryDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtValidityDate
                // 
                this.txtValidityDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.txtValidityDate.Location = new System.Drawing.Point(150, 113);
                this.txtValidityDate.Name = "txtValidityDate";
                this.txtValidityDate.Size = new System.Drawing.Size(82, 22);
                this.txtValidityDate.TabIndex = 30;
                this.txtValidityDate.Text = "";
                this.txtValidityDate.MaxLength = 21;
                this.txtValidityDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtLicenseComments
                // 
                this.txtLicenseComments.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // License comments run from x 150 to 494 at y 168, the bottom row of the group,
                // and accept up to 255 typed characters.
                this.txtLicenseComments.Location = new System.Drawing.Point(150, 168);
                this.txtLicenseComments.Name = "txtLicenseComments";
                this.txtLicenseComments.Size = new System.Drawing.Size(344, 22);
                this.txtLicenseComments.TabIndex = 34;
                this.txtLicenseComments.Text = "";
                this.txtLicenseComments.MaxLength = 255;
                this.txtLicenseComments.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtNumber
                // 
                this.txtNumber.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // License number sits on the second row at y 67 and accepts up to 20 typed
                // characters.
                this.txtNumber.Location = new System.Drawing.Point(150, 67);
                this.txtNumber.Name = "txtNumber";
                this.txtNumber.Size = new System.Drawing.Size(168, 22);
                this.txtNumber.TabIndex = 29;
                this.txtNumber.Text = "";
                this.txtNumber.MaxLength = 20;
                this.txtNumber.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // cboLicenseType
                // 
                this.cboLicenseType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboLicenseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                
                // License type is the first field of the group, at y 27.
                this.cboLicenseType.Location = new System.Drawing.Point(150, 27);
                this.cboLicenseType.Name = "cboLicenseType";
                this.cboLicenseType.Size = new System.Drawing.Size(168, 24);
                this.cboLicenseType.TabIndex = 28;
                this.cboLicenseType.MaxLength = 40;
                this.cboLicenseType.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                //Retrieve the Licence type value from license_type table and fill it in the Licence type combo box
                m_dsFillCombo.Clear();
                // GetLicenseType loads KT_LICENSE_TYPE into the cleared scratch dataset. A nonzero
                // result skips the loop and shows message -155.
                iRetValue = m_DrvDetailsBO.GetLicenseType(ref m_dsFillCombo);
                if (iRetValue == 0)
                {
                    for (int iCount = 0; iCount < m_dsFillCombo.Tables["KT_LICENSE_TYPE"].Rows.Count; iCount++)
                    {
                        // Unlike titles and statuses, license types are shown exactly as read,
                        // with no resource lookup and no check for an entry already in the combo.
                        cboLicenseType.Items.Add(m_dsFillCombo.Tables["KT_LICENSE_TYPE"].Rows[iCount].ItemArray[0].ToString());
                        // Key and value are the same text, so the mapping returns what it is
                        // given. A repeated license type text would make Hashtable.Add throw
                        // ArgumentException and end construction through the catch.
                        m_arrLicenseType.Add(m_dsFillCombo.Tables["KT_LICENSE_TYPE"].Rows[iCount].ItemArray[0].ToString(), m_dsFillCombo.Tables["KT_LICENSE_TYPE"].Rows[iCount].ItemArray[0].ToString());
                    }
                }
                else
                {
                    // Failure leaves the license type list empty, and construction continues.
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-155, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // 
                // lblExpiryDate
                // 
                this.lblExpiryDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblExpiryDate.Location = new System.Drawing.Point(270, 113);
                this.lblExpiryDate.Name = "lblExpiryDate";
                this.lblExpiryDate.Size = new System.Drawing.Size(178, 24);
                this.lblExpiryDate.TabIndex = 4;
                this.lblExpiryDate.Text = ResourceHandler.GetValue("DriverDetails.ExpiryDate", Globals.GetInstance().Culture);
                this.lblExpiryDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblLicenseComments
                // 
                this.lblLicenseComments.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblLicenseComments.Location = new System.Drawing.Point(6, 170);
                this.lblLicenseComments.Name = "lblLicenseComments";
                this.lblLicenseComments.Size = new System.Drawing.Size(178, 24);
                this.lblLicenseComments.TabIndex = 3;
                this.lblLicenseComments.Text = ResourceHandler.GetValue("DriverDetails.LicenseComments", Globals.GetInstance().Culture);
                this.lblLicenseComments.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblValidityDate
                // 
                this.lblValidityDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // License labels start at x 6. lblExpiryDate at x 270 sits between the validity
                // button and the expiry box.
                this.lblValidityDate.Location = new System.Drawing.Point(6, 113);
                this.lblValidityDate.Name = "lblValidityDate";
                this.lblValidityDate.Size = new System.Drawing.Size(178, 24);
                this.lblValidityDate.TabIndex = 2;
                this.lblValidityDate.Text = ResourceHandler.GetValue("DriverDetails.ValidityDate", Globals.GetInstance().Culture);
                this.lblValidityDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblNumber
                // 
                this.lblNumber.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblNumber.Location = new System.Drawing.Point(6, 72);
                this.lblNumber.Name = "lblNumber";
                this.lblNumber.Size = new System.Drawing.Size(178, 24);
                this.lblNumber.TabIndex = 1;
                this.lblNumber.Text = ResourceHandler.GetValue("DriverDetails.Number", Globals.GetInstance().Culture);
                this.lblNumber.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblLicenseType
                // 
                this.lblLicenseType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblLicenseType.Location = new System.Drawing.Point(6, 32);
                this.lblLicenseType.Name = "lblLicenseType";
                this.lblLicenseType.Size = new System.Drawing.Size(178, 24);
                this.lblLicenseType.TabIndex = 0;
                this.lblLicenseType.Text = ResourceHandler.GetValue("DriverDetails.LicenseType", Globals.GetInstance().Culture);
                this.lblLicenseType.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardNumber
                // 
                this.lblCardNumber.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Left-column card labels start at x 16, one row every 30 pixels from y 32 to 242
                // (32 + 7 × 30), eight rows in all: number, validity begin, expiry, events,
                // faults, activity structure, vehicle records, place records.
                this.lblCardNumber.Location = new System.Drawing.Point(16, 32);
                this.lblCardNumber.Name = "lblCardNumber";
                this.lblCardNumber.Size = new System.Drawing.Size(242, 24);
                this.lblCardNumber.TabIndex = 0;
                this.lblCardNumber.Text = ResourceHandler.GetValue("DriverDetails.CardNumber", Globals.GetInstance().Culture);
                this.lblCardNumber.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardValidityBegin
                // 
                this.lblCardValidityBegin.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardValidityBegin.Location = new System.Drawing.Point(16, 62);
                this.lblCardValidityBegin.Name = "lblCardValidityBegin";
                this.lblCardValidityBegin.Size = new System.Drawing.Size(270, 24);
                this.lblCardValidityBegin.TabIndex = 0;
                this.lblCardValidityBegin.Text = ResourceHandler.GetValue("DriverDetails.ValidityBegin", Globals.GetInstance().Culture);
                this.lblCardValidityBegin.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardExpiryDate
                // 
                this.lblCardExpiryDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardExpiryDate.Location = new System.Drawing.Point(16, 92);
                this.lblCardExpiryDate.Name = "lblCardExpiryDate";
                this.lblCardExpiryDate.Size = new System.Drawing.Size(270, 24);
                this.lblCardExpiryDate.TabIndex = 0;
                this.lblCardExpiryDate.Text = ResourceHandler.GetValue("DriverDetails.ExpiryDate", Globals.GetInstance().Culture);
                this.lblCardExpiryDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardNoOfEvents
                // 
                this.lblCardNoOfEvents.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardNoOfEvents.Location = new System.Drawing.Point(16, 122);
                this.lblCardNoOfEvents.Name = "lblCardNoOfEvents";
                this.lblCardNoOfEvents.Size = new System.Drawing.Size(270, 24);
                this.lblCardNoOfEvents.TabIndex = 0;
                this.lblCardNoOfEvents.Text = ResourceHandler.GetValue("DriverDetails.EventsPerType", Globals.GetInstance().Culture);
                this.lblCardNoOfEvents.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardNoOfFaults
                // 
                this.lblCardNoOfFaults.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardNoOfFaults.Location = new System.Drawing.Point(16, 152);
                this.lblCardNoOfFaults.Name = "lblCardNoOfFaults";
                this.lblCardNoOfFaults.Size = new System.Drawing.Size(270, 24);
                this.lblCardNoOfFaults.TabIndex = 0;
                this.lblCardNoOfFaults.Text = ResourceHandler.GetValue("DriverDetails.FaultsPerType", Globals.GetInstance().Culture);
                this.lblCardNoOfFaults.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardActStructLength
                // 
                this.lblCardActStructLength.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardActStructLength.Location = new System.Drawing.Point(16, 182);
                this.lblCardActStructLength.Name = "lblCardActStructLength";
                this.lblCardActStructLength.Size = new System.Drawing.Size(260, 24);
                this.lblCardActStructLength.TabIndex = 0;
                this.lblCardActStructLength.Text = ResourceHandler.GetValue("DriverDetails.ActivityStructure", Globals.GetInstance().Culture);
                this.lblCardActStructLength.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardVehicleRecds
                // 
                this.lblCardVehicleRecds.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardVehicleRecds.Location = new System.Drawing.Point(16, 212);
                this.lblCardVehicleRecds.Name = "lblCardVehicleRecds";
                this.lblCardVehicleRecds.Size = new System.Drawing.Size(270, 24);
                this.lblCardVehicleRecds.TabIndex = 0;
                this.lblCardVehicleRecds.Text = ResourceHandler.GetValue("DriverDetails.VehicleRecords", Globals.GetInstance().Culture);
                this.lblCardVehicleRecds.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardPlaceRecds
                // 
                this.lblCardPlaceRecds.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardPlaceRecds.Location = new System.Drawing.Point(16, 242);
                this.lblCardPlaceRecds.Name = "lblCardPlaceRecds";
                this.lblCardPlaceRecds.Size = new System.Drawing.Size(242, 24);
                this.lblCardPlaceRecds.TabIndex = 0;
                this.lblCardPlaceRecds.Text = ResourceHandler.GetValue("DriverDetails.PlaceRecords", Globals.GetInstance().Culture);
                this.lblCardPlaceRecds.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardNumber
                // 
                this.txtCardNumber.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Card detail boxes are disabled display fields at x 285, 120 wide. The user
                // cannot type into them, so their text comes only from code.
                this.txtCardNumber.Location = new System.Drawing.Point(285, 32);
                this.txtCardNumber.Name = "txtCardNumber";
                this.txtCardNumber.Size = new System.Drawing.Size(120, 22);
                // All fifteen card detail boxes share TabIndex 30; being disabled, none of them
                // takes focus by tabbing.
                this.txtCardNumber.TabIndex = 30;
                this.txtCardNumber.Text = "";
                this.txtCardNumber.MaxLength = 16;
                this.txtCardNumber.Enabled = false;
                this.txtCardNumber.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardValidityBegin
                // 
                this.txtCardValidityBegin.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardValidityBegin.Location = new System.Drawing.Point(285, 62);
                this.txtCardValidityBegin.Name = "txtCardValidityBegin";
                this.txtCardValidityBegin.Size = new System.Drawing.Size(120, 22);
                this.txtCardValidityBegin.TabIndex = 30;
                this.txtCardValidityBegin.Text = "";
                this.txtCardValidityBegin.MaxLength = 16;
                this.txtCardValidityBegin.Enabled = false;
                this.txtCardValidityBegin.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardExpiryDate
                // 
                this.txtCardExpiryDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardExpiryDate.Location = new System.Drawing.Point(285, 92);
                this.txtCardExpiryDate.Name = "txtCardExpiryDate";
                this.txtCardExpiryDate.Size = new System.Drawing.Size(120, 22);
                this.txtCardExpiryDate.TabIndex = 30;
                this.txtCardExpiryDate.Text = "";
                this.txtCardExpiryDate.MaxLength = 16;
                this.txtCardExpiryDate.Enabled = false;
                this.txtCardExpiryDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardNoOfEvents
                // 
                this.txtCardNoOfEvents.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardNoOfEvents.Location = new System.Drawing.Point(285, 122);
                this.txtCardNoOfEvents.Name = "txtCardNoOfEvents";
                this.txtCardNoOfEvents.Size = new System.Drawing.Size(120, 22);
                this.txtCardNoOfEvents.TabIndex = 30;
                this.txtCardNoOfEvents.Text = "";
                this.txtCardNoOfEvents.MaxLength = 16;
                this.txtCardNoOfEvents.Enabled = false;
                this.txtCardNoOfEvents.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardNoOfFaults
                // 
                this.txtCardNoOfFaults.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardNoOfFaults.Location = new System.Drawing.Point(285, 152);
                this.txtCardNoOfFaults.Name = "txtCardNoOfFaults";
                this.txtCardNoOfFaults.Size = new System.Drawing.Size(120, 22);
                this.txtCardNoOfFaults.TabIndex = 30;
                this.txtCardNoOfFaults.Text = "";
                this.txtCardNoOfFaults.MaxLength = 16;
                this.txtCardNoOfFaults.Enabled = false;
                this.txtCardNoOfFaults.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardActStructLength
                // 
                this.txtCardActStructLength.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardActStructLength.Location = new System.Drawing.Point(285, 182);
                this.txtCardActStructLength.Name = "txtCardActStructLength";
                this.txtCardActStructLength.Size = new System.Drawing.Size(120, 22);
                this.txtCardActStructLength.TabIndex = 30;
                this.txtCardActStructLength.Text = "";
                this.txtCardActStructLength.MaxLength = 16;
                this.txtCardActStructLength.Enabled = false;
                this.txtCardActStructLength.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardVehicleRecds
                // 
                this.txtCardVehicleRecds.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardVehicleRecds.Location = new System.Drawing.Point(285, 212);
                this.txtCardVehicleRecds.Name = "txtCardVehicleRecds";
                this.txtCardVehicleRecds.Size = new System.Drawing.Size(120, 22);
                this.txtCardVehicleRecds.TabIndex = 30;
                this.txtCardVehicleRecds.Text = "";
                this.txtCardVehicleRecds.MaxLength = 16;
                this.txtCardVehicleRecds.Enabled = false;
                this.txtCardVehicleRecds.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardPlaceRecds
                // 
                this.txtCardPlaceRecds.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardPlaceRecds.Location = new System.Drawing.Point(285, 242);
                this.txtCardPlaceRecds.Name = "txtCardPlaceRecds";
                this.txtCardPlaceRecds.Size = new System.Drawing.Size(120, 22);
                this.txtCardPlaceRecds.TabIndex = 30;
                this.txtCardPlaceRecds.Text = "";
                this.txtCardPlaceRecds.MaxLength = 16;
                this.txtCardPlaceRecds.Enabled = false;
                this.txtCardPlaceRecds.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblCardIssueDate
                // 
                this.lblCardIssueDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Right-column card labels start at x 420 and are 265 wide, ending where the boxes
                // start at 685. This column has seven rows, y 32 to 212.
                this.lblCardIssueDate.Location = new System.Drawing.Point(420, 32);
                this.lblCardIssueDate.Name = "lblCardIssueDate";
                this.lblCardIssueDate.Size = new System.Drawing.Size(265, 24);
                this.lblCardIssueDate.TabIndex = 0;
                this.lblCardIssueDate.Text = ResourceHandler.GetValue("DriverDetails.CardIssueDate", Globals.GetInstance().Culture);
                this.lblCardIssueDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardIssueMemState
                // 
                this.lblCardIssueMemState.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardIssueMemState.Location = new System.Drawing.Point(420, 62);
                this.lblCardIssueMemState.Name = "lblCardIssueMemState";
                this.lblCardIssueMemState.Size = new System.Drawing.Size(265, 24);
                this.lblCardIssueMemState.TabIndex = 0;
                this.lblCardIssueMemState.Text = ResourceHandler.GetValue("DriverDetails.MemberState", Globals.GetInstance().Culture);
                this.lblCardIssueMemState.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardIssueAuthority
                // 
                this.lblCardIssueAuthority.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardIssueAuthority.Location = new System.Drawing.Point(420, 92);
                this.lblCardIssueAuthority.Name = "lblCardIssueAuthority";
                this.lblCardIssueAuthority.Size = new System.Drawing.Size(265, 24);
                this.lblCardIssueAuthority.TabIndex = 0;
                this.lblCardIssueAuthority.Text = ResourceHandler.GetValue("DriverDetails.IssuingAuthority", Globals.GetInstance().Culture);
                this.lblCardIssueAuthority.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardSerialNum
                // 
                this.lblCardSerialNum.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardSerialNum.Location = new System.Drawing.Point(420, 122);
                this.lblCardSerialNum.Name = "lblCardSerialNum";
                this.lblCardSerialNum.Size = new System.Drawing.Size(265, 24);
                this.lblCardSerialNum.TabIndex = 0;
                this.lblCardSerialNum.Text = ResourceHandler.GetValue("DriverDetails.SerialNumber", Globals.GetInstance().Culture);
                this.lblCardSerialNum.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardManufacturer
                // 
                this.lblCardManufacturer.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardManufacturer.Location = new System.Drawing.Point(420, 152);
                this.lblCardManufacturer.Name = "lblCardManufacturer";
                this.lblCardManufacturer.Size = new System.Drawing.Size(265, 24);
                this.lblCardManufacturer.TabIndex = 0;
                this.lblCardManufacturer.Text = ResourceHandler.GetValue("DriverDetails.Manufacturer", Globals.GetInstance().Culture);
                this.lblCardManufacturer.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardStructVersion
                // 
                this.lblCardStructVersion.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardStructVersion.Location = new System.Drawing.Point(420, 182);
                this.lblCardStructVersion.Name = "lblCardStructVersion";
                this.lblCardStructVersion.Size = new System.Drawing.Size(265, 24);
                this.lblCardStructVersion.TabIndex = 0;
                this.lblCardStructVersion.Text = ResourceHandler.GetValue("DriverDetails.CardStructure", Globals.GetInstance().Culture);
                this.lblCardStructVersion.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // lblCardLastDownload
                // 
                this.lblCardLastDownload.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.lblCardLastDownload.Location = new System.Drawing.Point(420, 212);
                this.lblCardLastDownload.Name = "lblCardLastDownload";
                this.lblCardLastDownload.Size = new System.Drawing.Size(265, 24);
                this.lblCardLastDownload.TabIndex = 0;
                this.lblCardLastDownload.Text = ResourceHandler.GetValue("DriverDetails.DownloadDate", Globals.GetInstance().Culture);
                this.lblCardLastDownload.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardIssueDate
                // 
                this.txtCardIssueDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // Right-column card boxes are 125 wide from x 685, ending at 810 inside the
                // 824-wide group.
                this.txtCardIssueDate.Location = new System.Drawing.Point(685, 32);
                this.txtCardIssueDate.Name = "txtCardIssueDate";
                this.txtCardIssueDate.Size = new System.Drawing.Size(125, 22);
                this.txtCardIssueDate.TabIndex = 30;
                this.txtCardIssueDate.Text = "";
                this.txtCardIssueDate.MaxLength = 16;
                this.txtCardIssueDate.Enabled = false;
                this.txtCardIssueDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardIssueMemState
                // 
                this.txtCardIssueMemState.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardIssueMemState.Location = new System.Drawing.Point(685, 62);
                this.txtCardIssueMemState.Name = "txtCardIssueMemState";
                this.txtCardIssueMemState.Size = new System.Drawing.Size(125, 22);
                this.txtCardIssueMemState.TabIndex = 30;
                this.txtCardIssueMemState.Text = "";
                this.txtCardIssueMemState.MaxLength = 16;
                this.txtCardIssueMemState.Enabled = false;
                this.txtCardIssueMemState.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardIssueAuthority
                // 
                this.txtCardIssueAuthority.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardIssueAuthority.Location = new System.Drawing.Point(685, 92);
                this.txtCardIssueAuthority.Name = "txtCardIssueAuthority";
                this.txtCardIssueAuthority.Size = new System.Drawing.Size(125, 22);
                this.txtCardIssueAuthority.TabIndex = 30;
                this.txtCardIssueAuthority.Text = "";
                this.txtCardIssueAuthority.MaxLength = 16;
                this.txtCardIssueAuthority.Enabled = false;
                this.txtCardIssueAuthority.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardSerialNum
                // 
                this.txtCardSerialNum.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardSerialNum.Location = new System.Drawing.Point(685, 122);
                this.txtCardSerialNum.Name = "txtCardSerialNum";
                this.txtCardSerialNum.Size = new System.Drawing.Size(125, 22);
                this.txtCardSerialNum.TabIndex = 30;
                this.txtCardSerialNum.Text = "";
                this.txtCardSerialNum.MaxLength = 16;
                this.txtCardSerialNum.Enabled = false;
                this.txtCardSerialNum.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardManufacturer
                // 
                this.txtCardManufacturer.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardManufacturer.Location = new System.Drawing.Point(685, 152);
                this.txtCardManufacturer.Name = "txtCardManufacturer";
                this.txtCardManufacturer.Size = new System.Drawing.Size(125, 22);
                this.txtCardManufacturer.TabIndex = 30;
                this.txtCardManufacturer.Text = "";
                this.txtCardManufacturer.MaxLength = 16;
                this.txtCardManufacturer.Enabled = false;
                this.txtCardManufacturer.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardStructVersion
                // 
                this.txtCardStructVersion.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardStructVersion.Location = new System.Drawing.Point(685, 182);
                this.txtCardStructVersion.Name = "txtCardStructVersion";
                this.txtCardStructVersion.Size = new System.Drawing.Size(125, 22);
                this.txtCardStructVersion.TabIndex = 30;
                this.txtCardStructVersion.Text = "";
                this.txtCardStructVersion.MaxLength = 16;
                this.txtCardStructVersion.Enabled = false;
                this.txtCardStructVersion.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // txtCardLastDownload
                // 
                this.txtCardLastDownload.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtCardLastDownload.Location = new System.Drawing.Point(685, 212);
                this.txtCardLastDownload.Name = "txtCardLastDownload";
                this.txtCardLastDownload.Size = new System.Drawing.Size(125, 22);
                this.txtCardLastDownload.TabIndex = 30;
                this.txtCardLastDownload.Text = "";
                this.txtCardLastDownload.MaxLength = 16;
                this.txtCardLastDownload.Enabled = false;
                this.txtCardLastDownload.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                
                // 
                // grpbxDriverCard
                // 
                this.grpbxDriverCard.Controls.Add(this.lblCardNumber);
                this.grpbxDriverCard.Controls.Add(this.lblCardIssueDate);
                this.grpbxDriverCard.Controls.Add(this.lblCardValidityBegin);
                this.grpbxDriverCard.Controls.Add(this.lblCardIssueMemState);
                this.grpbxDriverCard.Controls.Add(this.lblCardExpiryDate);
                this.grpbxDriverCard.Controls.Add(this.lblCardIssueAuthority);
                this.grpbxDriverCard.Controls.Add(this.lblCardNoOfEvents);
                this.grpbxDriverCard.Controls.Add(this.lblCardNoOfFaults);
                this.grpbxDriverCard.Controls.Add(this.lblCardSerialNum);
                this.grpbxDriverCard.Controls.Add(this.lblCardManufacturer);
                this.grpbxDriverCard.Controls.Add(this.lblCardActStructLength);
                this.grpbxDriverCard.Controls.Add(this.lblCardStructVersion);
                this.grpbxDriverCard.Controls.Add(this.lblCardVehicleRecds);
                this.grpbxDriverCard.Controls.Add(this.lblCardLastDownload);
                this.grpbxDriverCard.Controls.Add(this.lblCardPlaceRecds);
                this.grpbxDriverCard.Controls.Add(this.txtCardNumber);
                this.grpbxDriverCard.Controls.Add(this.txtCardIssueDate);
                this.grpbxDriverCard.Controls.Add(this.txtCardValidityBegin);
                this.grpbxDriverCard.Controls.Add(this.txtCardIssueMemState);
                this.grpbxDriverCard.Controls.Add(this.txtCardExpiryDate);
                this.grpbxDriverCard.Controls.Add(this.txtCardIssueAuthority);
                this.grpbxDriverCard.Controls.Add(this.txtCardNoOfEvents);
                this.grpbxDriverCard.Controls.Add(this.txtCardNoOfFaults);
                this.grpbxDriverCard.Controls.Add(this.txtCardSerialNum);
                this.grpbxDriverCard.Controls.Add(this.txtCardManufacturer);
                this.grpbxDriverCard.Controls.Add(this.txtCardActStructLength);
                this.grpbxDriverCard.Controls.Add(this.txtCardStructVersion);
                this.grpbxDriverCard.Controls.Add(this.txtCardVehicleRecds);
                this.grpbxDriverCard.Controls.Add(this.txtCardLastDownload);
                this.grpbxDriverCard.Controls.Add(this.txtCardPlaceRecds);
                // Starts at y 225, 15 pixels below the card buttons, which end at y 210, and
                // reaches 510.
                this.grpbxDriverCard.Location = new System.Drawing.Point(16, 225);
                this.grpbxDriverCard.Name = "grpbxDriverCard";
                this.grpbxDriverCard.Size = new System.Drawing.Size(824, 285);
                this.grpbxDriverCard.TabIndex = 1;
                this.grpbxDriverCard.TabStop = false;
                this.grpbxDriverCard.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // The country-identifier panel is cleared of its previous controls and receives
                // the site label and combo, which are configured just below.
                inpnlCountryIdentifier.Controls.Clear();
                inpnlCountryIdentifier.Controls.Add(this.lblSite);
                inpnlCountryIdentifier.Controls.Add(this.cboSite);
                // 
                // lblSite
                // 
                this.lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblSite.Name = "lblSite";
                this.lblSite.Location = new System.Drawing.Point(453, 13);

                this.lblSite.Size = new System.Drawing.Size(69, 17);

                // The label is right-aligned and ends at x 522 (453 + 69), exactly where cboSite
                // begins.
                this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.lblSite.TabIndex = 16;
                this.lblSite.Text = ResourceHandler.GetValue("DriverDetails.Site", Globals.GetInstance().Culture);
                
                // 
                // cboSite
                // 
                this.cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboSite.MaxLength = 50;
                this.cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboSite.Name = "cboSite";

                this.cboSite.Location = new System.Drawing.Point(522, 10);
                this.cboSite.Size = new System.Drawing.Size(132, 24);

                this.cboSite.TabIndex = 36;
                
                //Lock the current Site and disable the site combo box
                m_strSiteID = appWindow.Globals.SiteCode;
                // The header site combo is filled through the same m_dsSite reference as the
                // assigned-site combo, and its returned code replaces m_strSiteCode. That code
                // then selects the vehicles below.
                m_strSiteCode = DBGlobals.FillSiteCombo(cboSite, ref m_dsSite);
                // Same -151 check as for the assigned-site fill; construction continues after the
                // message.
                if ((m_dsSite == null) || (m_strSiteCode == null))
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Shows the session's site and then disables the combo, so the header site cannot
                // be changed on this screen.
                cboSite.Text = m_strSiteID;
                cboSite.Enabled = false;
                
                // 
                // cboAssignedVehicle
                // 
                this.m_dsFillCombo.Clear();
                // FillVehicleCombo fills the assigned-vehicle combo and m_VehicleDS with the
                // vehicles for m_strSiteCode and returns a vehicle code; null signals failure.
                m_strVehicleCode = DBGlobals.FillVehicleCombo(cboAssignedVehicle, ref m_VehicleDS, m_strSiteCode);
                // Failure is reported as information (-154). Right after, the combo's text is
                // cleared so no vehicle appears selected, and GetServerDate writes the server's
                // date into m_dtCurrentDateServer.
                if ((this.m_VehicleDS == null) || (m_strVehicleCode == null))
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-154, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                //To keep Assigned vehicle Combobox empty
                cboAssignedVehicle.Text = null;
                // Get the current date from the server
                int retValue = new BOMasterData().GetServerDate(ref m_dtCurrentDateServer);

                // ResumeLayout(false) runs no layout pass now; the pending changes take effect at
                // the next layout, once all children are in place.
                pnlContentNavBar.ResumeLayout(false);
                pnlContent.ResumeLayout(false);

                // With false, none of these calls lays out at once, so the order in which they
                // resume does not change the final layout.
                tbcDrvGeneral.ResumeLayout(false);
                tbGeneral.ResumeLayout(false);
                
                grpbxSite.ResumeLayout(false);
                grpbxGeneral.ResumeLayout(false);
                
                tbPersonnel.ResumeLayout(false);
                grpbxOtherPersonal.ResumeLayout(false);
                grpbxAddress.ResumeLayout(false);
                
                tbDrvLicense.ResumeLayout(false);
                tbDrvCard.ResumeLayout(false);
                grpbxDriverCard.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdDriverCard)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdLicense)).EndInit();
                
                grpbxLicIssue.ResumeLayout(false);
                
                grpbxLicense.ResumeLayout(false);

                // The navigation bar is rebuilt under its own SuspendLayout: the previous buttons
                // are removed, and this screen's ten buttons are added.
                pnlContentNavBar.SuspendLayout();
                pnlContentNavBar.Controls.Clear();
                pnlContentNavBar.Controls.Add(this.cmdBack);
                pnlContentNavBar.Controls.Add(this.cmdSave);
                pnlContentNavBar.Controls.Add(this.cmdClear);
                pnlContentNavBar.Controls.Add(this.cmdModify);
                pnlContentNavBar.Controls.Add(this.cmdDelete);
                pnlContentNavBar.Controls.Add(this.cmdAdd);
                pnlContentNavBar.Controls.Add(this.cmdLast);
                pnlContentNavBar.Controls.Add(this.cmdNext);
                pnlContentNavBar.Controls.Add(this.cmdFirst);
                pnlContentNavBar.Controls.Add(this.cmdPrevious);
                // ResumeLayout() with no argument performs the pending layout at once, so the
                // navigation bar is laid out before the callbacks are registered.
                this.pnlContentNavBar.ResumeLayout();
                // The window's listeners are replaced by delegates to this screen's
                // ReceiveCallback and ResultedCallback, so callbacks from the window reach this
                // instance and not the screen shown before.
                inAppWindow.CallbackListener = new CallbackDelegate(this.ReceiveCallback);
                inAppWindow.ResultListener = new ResultDelegate(this.ResultedCallback);
                // Added again now that all four pages are complete; the tab control already became
                // the panel's child when the panel was cleared at the start.
                inpnlContent.Controls.Add(this.tbcDrvGeneral);
                // InitForAddChanges runs only after every control exists and every list is filled.
                // m_bResult is then reset to false before SetButtons runs.
                InitForAddChanges();
                
                m_bResult = false;
                SetButtons();// Set buttons as per the user roles.

                // The Hint setting decides whether SetToolTip attaches hints through
                // m_toolTipDriverDetails; a missing setting converts to false, so no hints are
                // shown.
                m_bShowTooltip = System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);

                if (m_bShowTooltip == true)
                {
                    this.SetToolTip();
                }
                // Focus goes to the driver code box on the General page, which is selected from
                // construction onward.
                txtDriverCode.Focus();
                //Enable or disable existing buttons if necessary.
                ShowButtons();
                // The help context for this screen is taken from the MDD entry of HelpTopics.
                Globals.GetInstance().HelpContextId = System.Convert.ToString(Globals.GetInstance().HelpTopics["MDD"]);

            }
            catch (System.Exception err)
            {
                // Any failure in the build ends here. The user sees one generic error text, the
                // exception's message goes only to the log, and the partly built screen stays in
                // place.
                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Logged with the same class and method names as the entry line written at the
                // start, so the two log entries can be matched.
                Logger.GetInstance().Log("Error : " + err.Message, "UIDriverDetails", "UIDriverDetails");

            }
        }
        #endregion
    }
}
