/*
 * Builds the vehicle details screen entirely inside the constructor and puts its controls into
 * three panels owned by the host window, not onto the form itself. The constructor clears each
 * panel, then creates and positions every control. It loads lookup lists through the business
 * object into combo boxes and fills Hashtables that map each shown text back to its stored code
 * for later handlers. Fonts, colours and captions come from the Globals singleton and from
 * ResourceHandler for the current culture. SetButtons, InitForAddChanges and the host callbacks
 * run only after layout resumes, and a single catch reports any failure.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This form class handles all Update and Retrieval process for Vehicle Details
    /// </summary>
    public partial class UIVehicleDetails : System.Windows.Forms.Form
    {
        #region variable declaration
        //variable declaration

        #region constructor parame
        /// <summary>
        /// constructor variable declare
        /// </summary>
        //Constructor variable declare
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts null and is replaced by an empty DataSet early in the constructor, before any
        /// control is built. Code that runs after a successful construction can therefore treat it
        /// as non-null even when no vehicle has been loaded yet.
        /// </summary>
        private DataSet dsVehicleDetails;
        /// <summary>
        /// Site list shared by both site combos. The constructor passes it by reference to
        /// DBGlobals.FillSiteCombo twice, first for cboAssignedSite and then for cboSite, so after
        /// construction it holds whatever the second call left. A null value after either call is
        /// one of the two conditions that raise error -151.
        /// </summary>
        private DataSet dsSite;
        /// <summary>
        /// Scratch DataSet reused for every master-list lookup in the constructor: transport type,
        /// measuring range, chart specification, tachograph type and equipment type. Each use
        /// starts with Clear, which removes rows but keeps tables. Each lookup then reads its own
        /// named table and never sees rows from the previous one.
        /// </summary>
        private DataSet dsFillCombo;
        /// <summary>
        /// Created empty in the constructor next to dsVehicleDetails; no rows are put into it while
        /// the screen is being built.
        /// </summary>
        private DataSet dsVehEquipment;
        private DataSet dsEquipmentComment;
        private DataSet dsTCODetails;
        private DataSet dsDTCODetails;
        private VOPrivileges voPrivs;
        private int m_iCurRec;
        private int m_iSaveNow;
        /// <summary>
        /// Copied from the AutoSave setting when the form is built. A missing setting converts to
        /// false. A value that Convert.ToBoolean cannot parse throws, which ends construction in
        /// the catch block before any control is created.
        /// </summary>
        private bool m_bSaveonTabChange;
        private int						m_iTbGeneralSaved;
        private int						m_iTbEquipmentSaved;
        private int						m_iTbLicenseSave;
        private int						m_iSendToOriginalTab;
        /// <summary>
        /// Defaults to true but is overwritten near the end of the constructor from the Hint
        /// setting. The initializer only survives when construction fails before that point. When
        /// the final value is true, the constructor calls SetToolTip.
        /// </summary>
        private bool					m_bShowTooltip				= true;

        /// <summary>
        /// This string field and those below it start as empty strings rather than null.
        /// Comparisons, concatenations and Length checks on them therefore cannot throw before a
        /// record has been read into them.
        /// </summary>
        private string					m_strRegNo					= "";
        private string					m_strVehCode				= "";
        private string					m_strRegDate				= "";
        private string					m_strMake					= "";
        private string					m_strModel					= "";
        private string					m_strVIN					= "";
        private string					m_strLastODOEntry			= "";
        private string					m_strDtLastODOEntry			= "";
        private string					m_strAssignSite				= "";
        private string					m_strTransType				= "";
        private string					m_strComments				= "";
        private string					m_strEquipType				= "";
        private string					m_str2DrvTCO				= "";
        private string					m_strTCOType				= "";
        private string					m_strUsedTCOChart			= "";
        private string					m_strMeasRange      		= "";
        private string					m_strConsRecord				= "";
        private string					m_strEquipComments			= "";
        private string					m_strRegCountry				= "";
        private string					m_strTyreSize				= "";
        private string					m_strPuchaseDt				= "";
        private string					m_strDisposalDt				= "";
        private string					m_strHarshBkBorder			= "";
        /// <summary>
        /// These four start at "0", the same text the constructor puts into txtTargetCons,
        /// txtFreightCap, txtNetLoad and txtMaxWeight, so each field and its box agree before any
        /// record is loaded.
        /// </summary>
        private string					m_strTargetCons				= "0";
        private string					m_strFreightCap				= "0";
        private string					m_strNetLoad				= "0";
        private string					m_strMaxWeight				= "0";
        /// <summary>
        /// Same pairing for the fields shown with the RPM unit label. "800" and "1200" equal the
        /// initial text of txtGreenBandMin and txtGreenBandMax. "250" and "500" equal
        /// txtIdleRangeMin and txtIdleRangeMax, whose MaxLength of 3 still admits both idle
        /// defaults.
        /// </summary>
        private string					m_strGreenBandMin			= "800";
        private string					m_strGreenBandMax			= "1200";
        private string					m_strIdleRangeMin			= "250";
        private string                  m_strIdleRangeMax           = "500";
        private string                  m_strRPMProfile				= "";
        private string					m_strSpdProfile				= "";
        private string					m_strStatusOne				= "";
        private string					m_strStatusOneValue			= "";
        private string					m_strStatusTwo				= "";
        private string					m_strStatusTwoValue			= "";
        private StringBuilder			m_strXMLString;
        private string					m_strEquipName				= "";

        private bool					m_bResult					= false;
        /// <summary>
        /// Receives the return value of DBGlobals.FillSiteCombo. It stays null until the first call
        /// and is overwritten by the second. A null return, or a null dsSite, makes the constructor
        /// show error -151 and then carry on building the screen.
        /// </summary>
        private string					m_strSiteCode				= null;
        private int						m_index						= -1;
        private int                     m_iSelIndex                 = -1;
        /// <summary>
        /// Single ToolTip shared by the whole screen. The constructor sets ShowAlways so hints
        /// appear even while the form is not the active window. SetToolTip is reached only when the
        /// Hint setting converts to true.
        /// </summary>
        private ToolTip					m_toolTipVehicleDetails		= new ToolTip();
        /// <summary>
        /// Both table styles exist from field initialization, before the constructor body runs. Any
        /// code that styles dbgrdEquipment or dbgrdCalibData can use them, but neither style is
        /// applied during construction.
        /// </summary>
        private DataGridTableStyle		m_tsEquipmentList			= new DataGridTableStyle();
        private DataGridTableStyle		m_tsCalibData				= new DataGridTableStyle();
        /// <summary>
        /// Lookup tables from the text shown in a combo box to the code stored for that item. They
        /// start null and are created at the top of the constructor, ahead of the combo fills that
        /// call Add on them. A fill running before that point would throw NullReferenceException.
        /// </summary>
        private Hashtable				m_arrEquipmentType			= null;
        private Hashtable				m_arrMeasuringRange			= null;
        /// <summary>
        /// Unlike the transport, measuring range and equipment lookups, this one is keyed by the
        /// raw KF_TCO_TYPE column value, not a resource text, and maps it to KF_TCO_ID.
        /// </summary>
        private Hashtable				m_arrTachographType			= null;
        private Hashtable				m_arrTransportType			= null;
        /// <summary>
        /// Keyed by the culture text for "ChartType." plus KF_CHART_SPEC_DESC and mapped to
        /// KF_CHART_SPEC_CODE. That key is the same string added to cboUsedTcoChart, so the
        /// selected text finds its code.
        /// </summary>
        private Hashtable				m_arrUsedTcoChart			= null;
        private string					strDTCOAct					= "";        
        private string					strEndDate					= "";
        private string					strStDate					= "";
        private bool					blnTimeStampError			= false;
        private DataSet                 DsTimestamp                 = new DataSet();        
        private DBMaster				m_DBMaster					= new DBMaster();
        /// <summary>
        /// Filled in the constructor with the culture's texts for the Others, Goods and Passenger
        /// transport types. These are the same resource keys used to preselect cboTransportType, so
        /// they can be compared directly with that combo's Text.
        /// </summary>
        private string					strOthers					= null;
        private string					strGoods					= null;
        private string					strPass						= null;
        private	bool					blnDoubleClick				= false;


        #endregion

        #region variable parame
        /// <summary>
        /// Vehicle value object, created empty in the constructor; nothing is copied into it while
        /// the controls are being built.
        /// </summary>
        private Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOVehicle m_VehicleVO;
        #endregion
        #endregion

        /// <summary>
        /// This method used to initialize the form and its related controls
        /// </summary>
        /// <param name="inAppWindow"></param>
        /// <param name="inpnlContent"></param>
        /// <param name="inpnlContentNavBar"></param>
        /// <param name="inpnlCountryIdentifier"></param>
        public UIVehicleDetails(MainWindow inAppWindow, ref Panel inpnlContent ,ref Panel inpnlContentNavBar,ref Panel inpnlCountryIdentifier)
        {		
			// One try covers the whole constructor. An exception at any step, such as a missing
			// icon file, an unparsable setting or an empty fuel list, jumps to the catch at the
			// end. Everything after the failing step is then skipped, including layout resume,
			// SetButtons, InitForAddChanges, callback registration and tooltips, and the caller
			// still receives the partly built form.
			try
			{
                // Logged first so the log shows the screen was entered even when a later step
                // throws.
                Logger.GetInstance().Log("Inside the constructor for the UIVehicleDetails class","UIVehicleDetails",
                    "UIVehicleDetails");

				// The panels arrive by ref, but the constructor never assigns to those parameters.
				// It changes the panels in place through Controls.Clear and Controls.Add, so the
				// host window's own panels end up holding this screen's controls.
				appWindow			= inAppWindow;
				pnlContent			= inpnlContent;
				pnlContentNavBar	= inpnlContentNavBar;
				pnlCountryIdentifier= inpnlCountryIdentifier;

				// Culture texts cached for the three transport types, read with the same keys that
				// later choose the preselected cboTransportType item.
				strOthers			= ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture);
				strGoods			= ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture);
				strPass				= ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture);

				// One business object serves the parameter-code lookup and the transport,
				// measuring range, chart, tachograph and equipment fills. The country list and the
				// fuel consumption list each use a separate BOMasterData instance.
				m_VehDetailsBO		= new BOMasterData();
				dsVehicleDetails	= new DataSet();
				dsVehEquipment		= new DataSet();
				m_VehicleVO			= new VOVehicle();
				// The global AssignedSiteChanged flag is cleared each time this screen is built,
				// so a value left by earlier use does not carry over into this instance.
				Globals.GetInstance().AssignedSiteChanged = false;
				// The Hashtables must exist before the combo fills below, which add one entry per
				// item shown.
				m_arrEquipmentType	= new Hashtable();
				m_arrMeasuringRange	= new Hashtable();
				m_arrTachographType	= new Hashtable();
				m_arrTransportType	= new Hashtable();
				m_arrUsedTcoChart	= new Hashtable();

				// The current date is taken once, at construction time, and is not refreshed while
				// the form stays open.
				m_dtCurrentDate		= DateTime.Now;
				
				// Both branches copy the converted AutoSave value. Convert.ToBoolean accepts
				// "true" or "false" in any letter case, and null gives false.
				if(Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"])==true)
				{
					m_bSaveonTabChange = true;
				}
				else
				{
					m_bSaveonTabChange = false;
				}

				//Select the Site Combo from the CountryIdentifier Panel
				m_strSiteID = appWindow.Globals.SiteCode;
				// New, empty site DataSet, filled by reference through DBGlobals.FillSiteCombo
				// later in the constructor.
				dsSite = new DataSet();			

                dsFillCombo = new DataSet();
				// The "Application" parameter code is passed to the transport type and measuring
				// range fills. A result of "-1" shows error -452, but construction does not stop,
				// so those fills then run with "-1" as their code.
				strParamCode = m_VehDetailsBO.GetParamCode("Application");
				if(strParamCode == "-1")
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-452,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
				}

				string strFontName = Convert.ToString(Globals.GetInstance().FontName["Content"]);
				float fltFontSize = (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"]));
				m_Font = new Font(strFontName,fltFontSize);

				// ShowAlways lets hints appear even while the form is not the active window; the
				// hints themselves are attached only in SetToolTip.
				m_toolTipVehicleDetails.ShowAlways		= true;
				//Create the ResourceManager object
				ResourceManager objResourceMgr = new ResourceManager(typeof(UIVehicleDetails));
				
				// Every control is created before any property is set or any layout is suspended.
				// The property assignments that follow, and the Controls.Add calls that come
				// before some of them, all need these references to be non-null.
				this.cmdBack = new System.Windows.Forms.Button();
				this.cmdSave = new System.Windows.Forms.Button();
				this.cmdClear = new System.Windows.Forms.Button();
				this.cmdModify = new System.Windows.Forms.Button();
				this.cmdDelete = new System.Windows.Forms.Button();
				this.cmdAdd = new System.Windows.Forms.Button();
				this.cmdLast = new System.Windows.Forms.Button();
				this.cmdNext = new System.Windows.Forms.Button();
				this.cmdFirst = new System.Windows.Forms.Button();
				this.cmdPrevious = new System.Windows.Forms.Button();
				this.cmdRegistrationDate = new System.Windows.Forms.Button();
				this.cmdLastOdoMeterEntryDate = new System.Windows.Forms.Button();
				this.cmdAddNewEquipment = new System.Windows.Forms.Button();
				this.cmdDeleteEquipment = new System.Windows.Forms.Button();
				this.opt5Liters = new System.Windows.Forms.RadioButton();
				this.opt2Litres = new System.Windows.Forms.RadioButton();
				this.optNone = new System.Windows.Forms.RadioButton();
				this.tbcVehGeneral = new System.Windows.Forms.TabControl();
				this.tbGeneral = new System.Windows.Forms.TabPage();
				this.tbEquipment = new System.Windows.Forms.TabPage();
				this.grpbxSite = new System.Windows.Forms.GroupBox();
				this.grpbxGeneral = new System.Windows.Forms.GroupBox();
				this.grpbxTachograph = new System.Windows.Forms.GroupBox();
				this.txtComments = new System.Windows.Forms.TextBox();
				this.txtDtLastOdoEntry = new System.Windows.Forms.TextBox();
				this.txtLastOdoEntry = new System.Windows.Forms.TextBox();
				this.txtVIN = new System.Windows.Forms.TextBox();
				this.txtModel = new System.Windows.Forms.TextBox();
				this.txtMake = new System.Windows.Forms.TextBox();
				this.txtRegistrationDate = new System.Windows.Forms.TextBox();
				this.txtVehicleCode = new System.Windows.Forms.TextBox();
				this.txtRegistrationNo = new System.Windows.Forms.TextBox();
				this.txtEquipmentComments = new System.Windows.Forms.TextBox();
				this.cboTransportType = new System.Windows.Forms.ComboBox();
				this.cboAssignedSite = new System.Windows.Forms.ComboBox();
				this.cboMeasuringRange = new System.Windows.Forms.ComboBox();
				this.cboUsedTcoChart = new System.Windows.Forms.ComboBox();
				this.cboTachographType = new System.Windows.Forms.ComboBox();
				this.cboEquipmentType = new System.Windows.Forms.ComboBox();
				this.cboSite = new System.Windows.Forms.ComboBox();
				this.lblComments = new System.Windows.Forms.Label();
				this.lblTransportType = new System.Windows.Forms.Label();
				this.lblAssignedSite = new System.Windows.Forms.Label();
				this.lblDtLastOdoEntry = new System.Windows.Forms.Label();
				this.lblLastOdoEntry = new System.Windows.Forms.Label();
				this.lblVIN = new System.Windows.Forms.Label();
				this.lblModel = new System.Windows.Forms.Label();
				this.lblMake = new System.Windows.Forms.Label();
				this.lblRegistrationDate = new System.Windows.Forms.Label();
				this.lblVehicleCode = new System.Windows.Forms.Label();
				this.lblRagistrationNo = new System.Windows.Forms.Label();
				this.lblEquipmentComments = new System.Windows.Forms.Label();
				this.llblMeasuringRange = new System.Windows.Forms.Label();
                this.lblConsumptionRecording = new System.Windows.Forms.Label();
                this.lblUsedTcoChart = new System.Windows.Forms.Label();
				this.lblTachographType = new System.Windows.Forms.Label();
				this.lblEquipmentType = new System.Windows.Forms.Label();
				this.lblSite = new System.Windows.Forms.Label();
				// Both grids are UIDataGrid instances. dbgrdEquipment is later cast to
				// ISupportInitialize so its BeginInit and EndInit bracket the whole setup.
				this.dbgrdEquipment = new UIDataGrid();
				this.lblTyreSize = new System.Windows.Forms.Label();
				this.lblPurchaseDate = new System.Windows.Forms.Label();
				this.lblDisposalDate = new System.Windows.Forms.Label();
				this.lblRegCountry = new System.Windows.Forms.Label();
				this.lblHarshBreakBorder = new System.Windows.Forms.Label();
				this.lblTargetCons = new System.Windows.Forms.Label();
				this.lblFreightCap = new System.Windows.Forms.Label();
				this.lblNetLoad = new System.Windows.Forms.Label();
				this.lblMaxWeight = new System.Windows.Forms.Label();
				this.lblGreenBandMin = new System.Windows.Forms.Label();
				this.lblGreenBandMax = new System.Windows.Forms.Label();
				this.lblHarshBreakUnit = new System.Windows.Forms.Label();
				this.lblFuelConsUnit = new System.Windows.Forms.Label();
				this.lblNetLoadUnit = new System.Windows.Forms.Label();
				this.lblMaxWeightUnit = new System.Windows.Forms.Label();
				this.lblMinRevUnit = new System.Windows.Forms.Label();
				this.lblMaxRevUnit = new System.Windows.Forms.Label();
				this.lblTyreSize = new System.Windows.Forms.Label();
				this.lblFreightCapUnit = new System.Windows.Forms.Label();
				this.lblFreightCapUnitPower = new System.Windows.Forms.Label();
				this.txtTyreSize = new System.Windows.Forms.TextBox();
				this.txtPurchaseDate = new System.Windows.Forms.TextBox();
				this.txtDisposalDate = new System.Windows.Forms.TextBox();
				this.cmdDTCOStartDate = new System.Windows.Forms.Button();
				this.cmdDTCOEndDate = new System.Windows.Forms.Button();
				this.cmdPurchaseDate = new System.Windows.Forms.Button();
				this.cmdDisposalDate = new System.Windows.Forms.Button();
				this.cboRegCountry = new System.Windows.Forms.ComboBox();
				this.txtHarshBreakBorder = new System.Windows.Forms.TextBox();
				this.txtTargetCons = new System.Windows.Forms.TextBox();
				this.txtFreightCap = new System.Windows.Forms.TextBox();
				this.txtNetLoad = new System.Windows.Forms.TextBox();
				this.txtMaxWeight = new System.Windows.Forms.TextBox();
				this.txtGreenBandMin = new System.Windows.Forms.TextBox();
				this.txtGreenBandMax = new System.Windows.Forms.TextBox();
				this.grpbxDTCO = new System.Windows.Forms.GroupBox();
				this.lblDTCOStartDt = new System.Windows.Forms.Label();
				this.lblApprovalNo = new System.Windows.Forms.Label();
				this.lblManufacturerName = new System.Windows.Forms.Label();
				this.lblPartNo = new System.Windows.Forms.Label();
				this.lblSoftwareVer = new System.Windows.Forms.Label();
				this.lblSerialNo = new System.Windows.Forms.Label();
				this.lblAuthSpeed = new System.Windows.Forms.Label();
				this.txtDTCOStartDt = new System.Windows.Forms.TextBox();
				this.txtApprovalNo = new System.Windows.Forms.TextBox();
				this.txtManufacturerName = new System.Windows.Forms.TextBox();
				this.txtPartNo = new System.Windows.Forms.TextBox();
				this.txtSoftwareVer = new System.Windows.Forms.TextBox();
				this.txtSerialNo = new System.Windows.Forms.TextBox();
				this.txtAuthSpeed = new System.Windows.Forms.TextBox();
				this.grpbxAddDataRecrd = new System.Windows.Forms.GroupBox();
				this.grpbxProfile = new System.Windows.Forms.GroupBox();
				this.chkRPMProfile = new System.Windows.Forms.CheckBox();
				this.chkSpdProfile = new System.Windows.Forms.CheckBox();
				this.grpbxStatusOne = new System.Windows.Forms.GroupBox();
				this.optStatusOneOff = new System.Windows.Forms.RadioButton();
				this.optFuelConsOne = new System.Windows.Forms.RadioButton();
				this.optStatusOne = new System.Windows.Forms.RadioButton();
				this.cboFuelConsOne = new System.Windows.Forms.ComboBox();
				this.txtStatusOne = new System.Windows.Forms.TextBox();
				this.grpbxStatusTwo = new System.Windows.Forms.GroupBox();
				this.optStatusTwoOff = new System.Windows.Forms.RadioButton();
				this.optFuelConsTwo = new System.Windows.Forms.RadioButton();
				this.optStatusTwo = new System.Windows.Forms.RadioButton();
				this.cboFuelConsTwo = new System.Windows.Forms.ComboBox();
				this.txtStatusTwo = new System.Windows.Forms.TextBox();
				this.grpbxCalibData = new System.Windows.Forms.GroupBox();
				this.dbgrdCalibData = new UIDataGrid();
				this.lblLitreOne = new System.Windows.Forms.Label();
				this.lblLitreTwo = new System.Windows.Forms.Label();
				this.lblIdleRangeMax = new System.Windows.Forms.Label();
				this.lblIdleRangeMaxUnit = new System.Windows.Forms.Label();
				this.lblIdleRangeMinUnit = new System.Windows.Forms.Label();
				this.lblIdleRangeMin = new System.Windows.Forms.Label();
				this.txtIdleRangeMin = new System.Windows.Forms.TextBox();
				this.txtIdleRangeMax = new System.Windows.Forms.TextBox();
				this.txtDTCOEndDate = new System.Windows.Forms.TextBox();
				this.lblDTCOEndDate = new System.Windows.Forms.Label();
				this.chk2DriverTco = new System.Windows.Forms.CheckBox();
                // Layout is suspended on the three host panels, the form and most containers, so
                // the hundreds of Location and Size changes below do not each trigger a layout
                // pass. The matching ResumeLayout(false) calls come after every control is
                // configured.
                inpnlContentNavBar.SuspendLayout();
                inpnlContent.SuspendLayout();
                this.tbcVehGeneral.SuspendLayout();
                this.tbGeneral.SuspendLayout();
                this.grpbxSite.SuspendLayout();
                this.grpbxGeneral.SuspendLayout();
                this.tbEquipment.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdEquipment)).BeginInit();
                this.grpbxDTCO.SuspendLayout();
                this.grpbxAddDataRecrd.SuspendLayout();
                this.grpbxProfile.SuspendLayout();
                this.grpbxStatusOne.SuspendLayout();
                this.grpbxStatusTwo.SuspendLayout();
                this.grpbxCalibData.SuspendLayout();
                this.grpbxTachograph.SuspendLayout();
                inpnlCountryIdentifier.SuspendLayout();
                this.SuspendLayout();

                // Clearing the navigation bar removes whatever buttons the host had there before.
                // Controls.Clear only detaches them; it does not dispose them.
                inpnlContentNavBar.Controls.Clear();
				// The ten navigation buttons are added before they are configured. Each one's
				// position comes from its own Location, not from the order it was added.
				inpnlContentNavBar.Controls.Add(this.cmdBack);
				inpnlContentNavBar.Controls.Add(this.cmdSave);
				inpnlContentNavBar.Controls.Add(this.cmdClear);
				inpnlContentNavBar.Controls.Add(this.cmdModify);
				inpnlContentNavBar.Controls.Add(this.cmdDelete);
				inpnlContentNavBar.Controls.Add(this.cmdAdd);
				inpnlContentNavBar.Controls.Add(this.cmdLast); 
				inpnlContentNavBar.Controls.Add(this.cmdNext);
				inpnlContentNavBar.Controls.Add(this.cmdFirst);
				inpnlContentNavBar.Controls.Add(this.cmdPrevious);
                // 
                // cmdBack
                // 
                this.cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
                // Each navigation button builds its own Font from the ContentNavBar name and size,
                // so changing those settings changes every button, while the content area uses the
                // separate Content font.
                this.cmdBack.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Each Bitmap is read from the icon folder plus a fixed file name. If a file is
                // missing or unreadable, the Bitmap constructor throws and the rest of the screen
                // is never built.
                this.cmdBack.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation + "ARW04LT.ICO");
				this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                // Navigation bar x positions: Back 8, First 80, Previous 110, Next 140, Last 170,
                // Add 210, Delete 282, Modify 354, Save 426, Clear 498. The wide buttons are 68
                // pixels apart plus a 4 pixel gap, for example 210 + 68 + 4 = 282.
                this.cmdBack.Location = new System.Drawing.Point(8, 7);
                this.cmdBack.Name = "cmdBack";
                this.cmdBack.Size = new System.Drawing.Size(68, 40);
                // Tab indices run 23 for Back, 24 to 27 for First, Previous, Next and Last, then
                // 28 to 32 for Add, Delete, Modify, Save and Clear, matching their left-to-right
                // order.
                this.cmdBack.TabIndex = 23;
                this.cmdBack.Text = ResourceHandler.GetValue("VehicleDetails.Back", Globals.GetInstance().Culture);
				this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // Each navigation button is wired to its own Click handler here; adding another
                // button needs both the Controls.Add above and a handler like this.
                this.cmdBack.Click += new System.EventHandler(this.CmdBackClick);
                // FontColour holds objects, and the cast unboxes a Color. A stored value of
                // another type or a missing key throws and ends construction.
                this.cmdBack.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdSave
				// 
				this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdSave.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdSave.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation + "save.ico");
				this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdSave.Location = new System.Drawing.Point(426, 7);
                this.cmdSave.Name = "cmdSave";
                this.cmdSave.Size = new System.Drawing.Size(68, 40);
                this.cmdSave.TabIndex = 31;
                this.cmdSave.Text = ResourceHandler.GetValue("VehicleDetails.Save", Globals.GetInstance().Culture);
				this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdSave.Click += new System.EventHandler(this.CmdSaveClick);
                this.cmdSave.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdClear
				// 
				this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdClear.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])), 
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));

                this.cmdClear.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation + "clear.ico");
				this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdClear.Location = new System.Drawing.Point(498, 7);
                this.cmdClear.Name = "cmdClear";
                this.cmdClear.Size = new System.Drawing.Size(68, 40);
                this.cmdClear.TabIndex = 32;
                this.cmdClear.Text = ResourceHandler.GetValue("VehicleDetails.Clear", Globals.GetInstance().Culture);
				this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
                this.cmdClear.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdModify
				// 
				this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;

                this.cmdModify.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                this.cmdModify.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation + "modify.ico");
				this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdModify.Location = new System.Drawing.Point(354, 7);
                this.cmdModify.Name = "cmdModify";
                this.cmdModify.Size = new System.Drawing.Size(68, 40);
                this.cmdModify.TabIndex = 30;
                this.cmdModify.Text = ResourceHandler.GetValue("VehicleDetails.Modify", Globals.GetInstance().Culture);
				this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
                this.cmdModify.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdDelete
				// 
				this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdDelete.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                // Delete and the four record-navigation buttons load .jpg images while the others
                // load .ico files. Bitmap reads both formats.
                this.cmdDelete.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"delete.jpg");
				this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdDelete.Location = new System.Drawing.Point(282, 7);
                this.cmdDelete.Name = "cmdDelete";
                this.cmdDelete.Size = new System.Drawing.Size(68, 40);
                this.cmdDelete.TabIndex = 29;
                this.cmdDelete.Text = ResourceHandler.GetValue("VehicleDetails.Delete", Globals.GetInstance().Culture);
				this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
                this.cmdDelete.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdAdd
				// 
				this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdAdd.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])), 
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));

				this.cmdAdd.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"add.ico");
				this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdAdd.Location = new System.Drawing.Point(210, 7);
                this.cmdAdd.Name = "cmdAdd";
                this.cmdAdd.Size = new System.Drawing.Size(68, 40);
                this.cmdAdd.TabIndex = 28;
                this.cmdAdd.Text = ResourceHandler.GetValue("VehicleDetails.Add", Globals.GetInstance().Culture);
				this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
                this.cmdAdd.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdLast
				// 
				this.cmdLast.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdLast.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])),
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));

				this.cmdLast.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"lastrecord.jpg");
				this.cmdLast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.cmdLast.Location = new System.Drawing.Point(170, 7);
                this.cmdLast.Name = "cmdLast";
                // The record-navigation buttons are 30 wide and sit edge to edge: 80 + 30 = 110,
                // 110 + 30 = 140, 140 + 30 = 170. Last ends at 200, leaving a 10 pixel gap before
                // Add at 210.
                this.cmdLast.Size = new System.Drawing.Size(30, 41);
                this.cmdLast.TabIndex = 27;
				this.cmdLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cmdLast.Click += new System.EventHandler(this.CmdLastClick);
                this.cmdLast.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdNext
				// 
				this.cmdNext.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdNext.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])),
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
				this.cmdNext.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"nextrecord.jpg");
				this.cmdNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cmdNext.Location = new System.Drawing.Point(140, 7);
                this.cmdNext.Name = "cmdNext";
                this.cmdNext.Size = new System.Drawing.Size(30, 41);
                this.cmdNext.TabIndex = 26;
                this.cmdNext.Click += new System.EventHandler(this.CmdNextClick);
                this.cmdNext.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdFirst
				// 
				this.cmdFirst.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdFirst.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])),
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
				this.cmdFirst.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"firstrecord.jpg");
				this.cmdFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cmdFirst.Location = new System.Drawing.Point(80, 7);
                this.cmdFirst.Name = "cmdFirst";
                this.cmdFirst.Size = new System.Drawing.Size(30, 41);
                this.cmdFirst.TabIndex = 24;
				this.cmdFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.cmdFirst.Click += new System.EventHandler(this.CmdFirstClick);
                this.cmdFirst.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// cmdPrevious
				// 
				this.cmdPrevious.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdPrevious.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])), 
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
				this.cmdPrevious.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"previousrecord.jpg");
                this.cmdPrevious.Location = new System.Drawing.Point(110, 7);
                this.cmdPrevious.Name = "cmdPrevious";
                this.cmdPrevious.Size = new System.Drawing.Size(30, 41);
                this.cmdPrevious.TabIndex = 25;
                this.cmdPrevious.Click += new System.EventHandler(this.CmdPreviousClick);
                this.cmdPrevious.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
               //
               // Panel inpnlcontentpanel
               //

                inpnlContent.Controls.Clear();
				// The content panel is emptied and receives only the tab control. Both tab pages
				// are attached to it before either page is laid out.
				inpnlContent.Controls.Add(this.tbcVehGeneral);
				this.tbcVehGeneral.Controls.Add(this.tbGeneral);
				this.tbcVehGeneral.Controls.Add(this.tbEquipment);

                // 
                // tbcVehGeneral
                // 
                this.tbcVehGeneral.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
               // The tab control is 856 by 560 at y 8. Each page sits at (4, 25) inside it and is
               // 848 by 533, leaving room for the tab headers.
               this.tbcVehGeneral.Location = new System.Drawing.Point(0,8);
                this.tbcVehGeneral.Name = "tbcVehGeneral";
                // The pages are already added, so index 0 is tbGeneral. The index is set before
                // SelectedIndexChanged is wired, so this assignment does not call
                // TbcVehGeneralSelectedIndexChanged; later tab switches do.
                this.tbcVehGeneral.SelectedIndex = 0;
                this.tbcVehGeneral.Size = new System.Drawing.Size(856, 560);
                this.tbcVehGeneral.TabIndex = 94;
                this.tbcVehGeneral.SelectedIndexChanged += new System.EventHandler(this.TbcVehGeneralSelectedIndexChanged);
                this.tbcVehGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				// 
				// tbGeneral
				// 
				this.tbGeneral.Controls.Add(this.grpbxSite);
				this.tbGeneral.Controls.Add(this.grpbxGeneral);
				this.tbGeneral.Location = new System.Drawing.Point(4, 25);
				this.tbGeneral.Name = "tbGeneral";
				this.tbGeneral.Size = new System.Drawing.Size(848, 533);
				this.tbGeneral.TabIndex = 0;
				this.tbGeneral.Text = ResourceHandler.GetValue("VehicleDetails.GeneralTab", Globals.GetInstance().Culture);
				this.tbGeneral.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.tbGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				// 
				// grpbxSite
				// 
				this.grpbxSite.Controls.Add(this.txtComments);
				this.grpbxSite.Controls.Add(this.lblComments);
				this.grpbxSite.Controls.Add(this.lblAssignedSite);
				this.grpbxSite.Controls.Add(this.cboAssignedSite);
                // y 358 places the site group three pixels below the general group, which starts
                // at 8 and is 347 high.
                this.grpbxSite.Location = new System.Drawing.Point(0,358);
                this.grpbxSite.Name = "grpbxSite";
                this.grpbxSite.Size = new System.Drawing.Size(847, 172);
                this.grpbxSite.TabIndex = 1;
                this.grpbxSite.TabStop = false;
                this.grpbxSite.Text = ResourceHandler.GetValue("VehicleDetails.SiteGroupBox", Globals.GetInstance().Culture);
                this.grpbxSite.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.grpbxSite.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtComments
                // 
                this.txtComments.Location = new System.Drawing.Point(16, 96);
                this.txtComments.Multiline = true;
                this.txtComments.Name = "txtComments";
                this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                this.txtComments.Size = new System.Drawing.Size(800, 60);
                this.txtComments.TabIndex = 27;
                this.txtComments.Text = "";
                // MaxLength limits what the user types or pastes to 255 characters; Text assigned
                // from code is not cut to that length by the TextBox.
                this.txtComments.MaxLength = 255;
                this.txtComments.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));

                this.txtComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // cboTransportType
                // 
                this.cboTransportType.Location = new System.Drawing.Point(206, 170);
                // As a DropDownList the combo accepts no free text. Setting Text only selects an
                // item whose text matches an existing entry.
                this.cboTransportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboTransportType.Name = "cboTransportType";
                this.cboTransportType.Size = new System.Drawing.Size(144, 24);
                this.cboTransportType.TabIndex = 12;
                // The handler is attached before the list is filled. Adding items does not fire
                // it, but the preselection after the fill goes through it whenever it changes the
                // selected item.
                this.cboTransportType.SelectedIndexChanged += new System.EventHandler(this.CboTransportTypeSelectedIndexChanged);
                this.cboTransportType.MaxLength = 50;
                this.cboTransportType.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cboTransportType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                
				// Rows from any earlier use of dsFillCombo are removed, and its tables are kept,
				// so the named table read below holds only this fill's rows.
				this.dsFillCombo.Clear();
				// Zero means success. Any other value shows error -186 with an information icon
				// and leaves the combo and m_arrTransportType empty.
				iRetValue = m_VehDetailsBO.FillMasterCombo(strParamCode,"TransportType",ref dsFillCombo);
				if(iRetValue == 0)
				{
					//LDTCO: Filling combo box date not equal to country code-  Replacement of row level hard code with button code.
					for(int l_iIndex = 0;l_iIndex < dsFillCombo.Tables["kt_app_param_settings"].Rows.Count;l_iIndex ++)
					{
						// Each row's first column is used as a code. Rows whose culture text is
						// empty are skipped, so only codes with a resource entry become items.
						if (ResourceHandler.GetValue("TransportType."+dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString()
							,Globals.GetInstance().Culture)!="" )
						{
							// Codes that CommonFunctions.IsParamInCombo reports are skipped. A
							// repeated Hashtable key would make Add throw ArgumentException and
							// end construction.
							if(!CommonFunctions.IsParamInCombo("TransportType",
								dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString(),cboTransportType))
							{
								// The item text and the Hashtable key are the same culture string.
								// For a row whose first column is X, the combo shows the text for
								// "TransportType.X" and m_arrTransportType maps that text back to
								// X.
								cboTransportType.Items.Add(ResourceHandler.GetValue("TransportType."+dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString()
									,Globals.GetInstance().Culture));
								m_arrTransportType.Add(ResourceHandler.GetValue("TransportType."+dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString()
									,Globals.GetInstance().Culture),dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString());
							}
						}
					}
					//LDTCO: End
				}
				else
				{
					// Failure does not stop construction; the user sees error -186 and the screen
					// is built with an empty transport list.
					MessageBox.Show(ErrorHandler.GetErrorMessage(-186,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Information);
				}
				// The first of the Others, Goods and Passenger settings that converts to true
				// chooses the preselected item, in that order. If none is true, nothing is
				// selected and the list shows blank.
				if(Convert.ToBoolean(Globals.GetInstance().Settings["Others"]))
				{
					cboTransportType.Text = ResourceHandler.GetValue("TransportType.Others",  Globals.GetInstance().Culture);
				}
				else if (Convert.ToBoolean(Globals.GetInstance().Settings["Goods"]))
				{
					cboTransportType.Text = ResourceHandler.GetValue("TransportType.Goods",  Globals.GetInstance().Culture);
				}
				else if(Convert.ToBoolean(Globals.GetInstance().Settings["Passenger"]))
				{
					cboTransportType.Text = ResourceHandler.GetValue("TransportType.Passenger",  Globals.GetInstance().Culture);
				}
                // 
				// cboAssignedSite
				// 
                this.cboAssignedSite.Location = new System.Drawing.Point(246, 30);
                // DropDownList again, so the assigned site can only be one of the entries
                // FillSiteCombo puts into the combo.
                this.cboAssignedSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboAssignedSite.Name = "cboAssignedSite";
                this.cboAssignedSite.Size = new System.Drawing.Size(192, 24);
                this.cboAssignedSite.TabIndex = 26;
                this.cboAssignedSite.MaxLength = 50;
                this.cboAssignedSite.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));

                this.cboAssignedSite.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // FillSiteCombo fills cboAssignedSite, writes its data into dsSite through the ref
                // argument and returns a site code. A null code or a null dsSite shows error -151,
                // and construction carries on.
                m_strSiteCode = DBGlobals.FillSiteCombo(this.cboAssignedSite, ref this.dsSite);
				if((dsSite == null) || (m_strSiteCode == null))
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-151,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
				}
                this.cboAssignedSite.Text = this.cboSite.Text;
                
				// 
				// lblComments
				// 
                this.lblComments.Location = new System.Drawing.Point(16, 64);
                this.lblComments.Name = "lblComments";
				this.lblComments.Size = new System.Drawing.Size(180, 24);
				this.lblComments.Text = ResourceHandler.GetValue("VehicleDetails.Comments", Globals.GetInstance().Culture);
                this.lblComments.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));

                this.lblComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblTransportType
				// 
                this.lblTransportType.Location = new System.Drawing.Point(16, 170);
                this.lblTransportType.Name = "lblTransportType";
                this.lblTransportType.AutoSize = true;
				this.lblTransportType.Text = ResourceHandler.GetValue("VehicleDetails.TransportType", Globals.GetInstance().Culture);
                this.lblTransportType.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblTransportType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblAssignedSite
				// 
                this.lblAssignedSite.Location = new System.Drawing.Point(16, 30);
                this.lblAssignedSite.Name = "lblAssignedSite";
				this.lblAssignedSite.Size = new System.Drawing.Size(198, 24);
				this.lblAssignedSite.Text = ResourceHandler.GetValue("VehicleDetails.AssignedSite", Globals.GetInstance().Culture);
                this.lblAssignedSite.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblAssignedSite.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// grpbxGeneral
				// 
				this.grpbxGeneral.Controls.Add(this.cmdRegistrationDate);
				this.grpbxGeneral.Controls.Add(this.cmdLastOdoMeterEntryDate);
				this.grpbxGeneral.Controls.Add(this.txtDtLastOdoEntry);
				this.grpbxGeneral.Controls.Add(this.txtLastOdoEntry);
				this.grpbxGeneral.Controls.Add(this.txtVIN);
				this.grpbxGeneral.Controls.Add(this.txtModel);
				this.grpbxGeneral.Controls.Add(this.txtMake);
				this.grpbxGeneral.Controls.Add(this.txtRegistrationDate);
				this.grpbxGeneral.Controls.Add(this.txtVehicleCode);
				this.grpbxGeneral.Controls.Add(this.txtRegistrationNo);
				this.grpbxGeneral.Controls.Add(this.lblDtLastOdoEntry);
				this.grpbxGeneral.Controls.Add(this.lblLastOdoEntry);
				this.grpbxGeneral.Controls.Add(this.lblVIN);
				this.grpbxGeneral.Controls.Add(this.lblModel);
				this.grpbxGeneral.Controls.Add(this.lblMake);
				this.grpbxGeneral.Controls.Add(this.lblRegistrationDate);
				this.grpbxGeneral.Controls.Add(this.lblVehicleCode);
				this.grpbxGeneral.Controls.Add(this.lblRagistrationNo);
				this.grpbxGeneral.Controls.Add(this.lblTyreSize);
				this.grpbxGeneral.Controls.Add(this.lblPurchaseDate);
				this.grpbxGeneral.Controls.Add(this.lblDisposalDate);
				this.grpbxGeneral.Controls.Add(this.lblRegCountry);
				this.grpbxGeneral.Controls.Add(this.lblHarshBreakBorder);
				this.grpbxGeneral.Controls.Add(this.lblTargetCons);
				this.grpbxGeneral.Controls.Add(this.lblFreightCap);
				this.grpbxGeneral.Controls.Add(this.lblNetLoad);
				this.grpbxGeneral.Controls.Add(this.lblMaxWeight);
				this.grpbxGeneral.Controls.Add(this.lblGreenBandMin);
				this.grpbxGeneral.Controls.Add(this.lblGreenBandMax);
				this.grpbxGeneral.Controls.Add(this.lblHarshBreakUnit);
				this.grpbxGeneral.Controls.Add(this.lblFuelConsUnit);
				this.grpbxGeneral.Controls.Add(this.lblNetLoadUnit);
				this.grpbxGeneral.Controls.Add(this.lblMaxWeightUnit);
				this.grpbxGeneral.Controls.Add(this.lblMinRevUnit);
				this.grpbxGeneral.Controls.Add(this.lblMaxRevUnit);
				this.grpbxGeneral.Controls.Add(this.lblTransportType);
				this.grpbxGeneral.Controls.Add(this.cboTransportType);
				this.grpbxGeneral.Controls.Add(this.txtDisposalDate);
				this.grpbxGeneral.Controls.Add(this.txtPurchaseDate);
				this.grpbxGeneral.Controls.Add(this.txtTyreSize);
				this.grpbxGeneral.Controls.Add(this.cmdDisposalDate);
				this.grpbxGeneral.Controls.Add(this.cmdPurchaseDate);
				this.grpbxGeneral.Controls.Add(this.cboRegCountry);
				this.grpbxGeneral.Controls.Add(this.txtHarshBreakBorder);
				this.grpbxGeneral.Controls.Add(this.txtTargetCons);
				this.grpbxGeneral.Controls.Add(this.txtFreightCap);
				this.grpbxGeneral.Controls.Add(this.txtNetLoad);
				this.grpbxGeneral.Controls.Add(this.txtMaxWeight);
				this.grpbxGeneral.Controls.Add(this.txtGreenBandMin);
				this.grpbxGeneral.Controls.Add(this.txtGreenBandMax);
				this.grpbxGeneral.Controls.Add(this.lblFreightCapUnit);
				this.grpbxGeneral.Controls.Add(this.lblFreightCapUnitPower);
				this.grpbxGeneral.Controls.Add(this.lblIdleRangeMax);
				this.grpbxGeneral.Controls.Add(this.lblIdleRangeMin);
				this.grpbxGeneral.Controls.Add(this.lblIdleRangeMinUnit);
				this.grpbxGeneral.Controls.Add(this.lblIdleRangeMaxUnit);
                this.grpbxGeneral.Controls.Add(this.txtIdleRangeMax);
                this.grpbxGeneral.Controls.Add(this.txtIdleRangeMin);
               
                // The group spans y 8 to 355 inside tbGeneral; its last row of inputs, at y 320
                // and 22 high, ends at 342.
                this.grpbxGeneral.Location = new System.Drawing.Point(0, 8);
                // The Name comes from the resource table, so it changes with the culture, unlike
                // the fixed names given to the other controls; any lookup of this group by Name
                // depends on the culture.
                this.grpbxGeneral.Name = ResourceHandler.GetValue("VehicleDetails.GeneralGroup", Globals.GetInstance().Culture);
                this.grpbxGeneral.Size = new System.Drawing.Size(847, 347);
                this.grpbxGeneral.TabIndex = 0;
                this.grpbxGeneral.TabStop = false;
                this.grpbxGeneral.Text = ResourceHandler.GetValue("VehicleDetails.GeneralGroupBox", Globals.GetInstance().Culture);
                this.grpbxGeneral.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.grpbxGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cmdPurchaseDate
				// 
                this.cmdPurchaseDate.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"changemonth.jpg");
                // 358 = 206 + 144 + 8: the button sits 8 pixels to the right of a 144 wide date
                // box that starts at 206.
                this.cmdPurchaseDate.Location = new System.Drawing.Point(358, 290);
                this.cmdPurchaseDate.Name = "cmdPurchaseDate";
                this.cmdPurchaseDate.Size = new System.Drawing.Size(24, 23);
                this.cmdPurchaseDate.TabIndex = 21;
                this.cmdPurchaseDate.Click += new System.EventHandler(this.CmdPurchaseDateClick);
                this.cmdPurchaseDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cmdPurchaseDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cmdDisposalDate
				// 
                this.cmdDisposalDate.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"changemonth.jpg");
                this.cmdDisposalDate.Location = new System.Drawing.Point(358, 320);
                this.cmdDisposalDate.Name = "cmdDisposalDate";
                this.cmdDisposalDate.Size = new System.Drawing.Size(24, 23);
                this.cmdDisposalDate.TabIndex = 24;
                this.cmdDisposalDate.Click += new System.EventHandler(this.CmdDisposalDateClick);
                this.cmdDisposalDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cmdDisposalDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cmdRegistrationDate
				// 
                this.cmdRegistrationDate.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"changemonth.jpg");
                // Registration date button on row y 80, next to txtRegistrationDate. Its TabIndex
                // 5 follows the box's 4, so Tab reaches the button straight after the date.
                this.cmdRegistrationDate.Location = new System.Drawing.Point(358, 80);
                this.cmdRegistrationDate.Name = "cmdRegistrationDate";
                this.cmdRegistrationDate.Size = new System.Drawing.Size(24, 23);
                this.cmdRegistrationDate.TabIndex = 5;
                this.cmdRegistrationDate.Click += new System.EventHandler(this.CmdRegistrationDateClick);
                this.cmdRegistrationDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), 
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cmdRegistrationDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cmdLastOdoMeterEntryDate
				// 
                this.cmdLastOdoMeterEntryDate.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"changemonth.jpg");
                // Button for the last odometer entry date, on row y 140 next to txtDtLastOdoEntry,
                // with TabIndex 10 following the box's 9.
                this.cmdLastOdoMeterEntryDate.Location = new System.Drawing.Point(358, 140);
                this.cmdLastOdoMeterEntryDate.Name = "cmdLastOdoMeterEntryDate";
                this.cmdLastOdoMeterEntryDate.Size = new System.Drawing.Size(24, 23);
                this.cmdLastOdoMeterEntryDate.TabIndex = 10;
                this.cmdLastOdoMeterEntryDate.Click += new System.EventHandler(this.cmdLastOdoMeterEntryDateClick);
                this.cmdLastOdoMeterEntryDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));

                this.cmdLastOdoMeterEntryDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtDtLastOdoEntry
				// 
                this.txtDtLastOdoEntry.Location = new System.Drawing.Point(206, 140);
                this.txtDtLastOdoEntry.Name = "txtDtLastOdoEntry";
                this.txtDtLastOdoEntry.Size = new System.Drawing.Size(144, 22);
                this.txtDtLastOdoEntry.TabIndex = 9;
				this.txtDtLastOdoEntry.Text = "";
				// Up to 21 characters may be typed, the same limit as txtRegistrationDate; the
				// purchase and disposal date boxes allow 20.
				this.txtDtLastOdoEntry.MaxLength = 21;
                this.txtDtLastOdoEntry.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtDtLastOdoEntry.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtLastOdoEntry
				// 
                this.txtLastOdoEntry.Location = new System.Drawing.Point(206, 110);
                this.txtLastOdoEntry.Name = "txtLastOdoEntry";
                this.txtLastOdoEntry.Size = new System.Drawing.Size(144, 22);
                this.txtLastOdoEntry.TabIndex = 7;
				this.txtLastOdoEntry.Text = "";
				// At most seven characters can be typed, for example 9999999. MaxLength limits
				// only length, not which characters are entered.
				this.txtLastOdoEntry.MaxLength = 7;
                this.txtLastOdoEntry.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtLastOdoEntry.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtVIN
				// 
                this.txtVIN.Location = new System.Drawing.Point(610, 20);
                this.txtVIN.Name = "txtVIN";
                this.txtVIN.Size = new System.Drawing.Size(125, 22);
                this.txtVIN.TabIndex = 1;
				this.txtVIN.Text = "";
				// Typing stops at 17 characters.
				this.txtVIN.MaxLength = 17;
                this.txtVIN.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtVIN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtModel
				// 
                this.txtModel.Location = new System.Drawing.Point(206, 260);
                this.txtModel.Name = "txtModel";
                this.txtModel.Size = new System.Drawing.Size(144, 22);
                this.txtModel.TabIndex = 18;
				this.txtModel.Text = "";
				// Model and make are each limited to 10 typed characters.
				this.txtModel.MaxLength = 10;
                this.txtModel.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtModel.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtMake
				// 
                this.txtMake.Location = new System.Drawing.Point(206, 230);
                this.txtMake.Name = "txtMake";
                this.txtMake.Size = new System.Drawing.Size(144, 22);
                this.txtMake.TabIndex = 16;
				this.txtMake.Text = "";
				this.txtMake.MaxLength = 10;
                this.txtMake.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtMake.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtRegistrationDate
				// 
                this.txtRegistrationDate.Location = new System.Drawing.Point(206, 80);
                this.txtRegistrationDate.Name = "txtRegistrationDate";
                this.txtRegistrationDate.Size = new System.Drawing.Size(144, 22);
                this.txtRegistrationDate.TabIndex = 4;
				this.txtRegistrationDate.Text = "";
				this.txtRegistrationDate.MaxLength = 21;
                this.txtRegistrationDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), 
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));

                this.txtRegistrationDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtVehicleCode
				// 
                this.txtVehicleCode.Location = new System.Drawing.Point(206, 50);
                this.txtVehicleCode.Name = "txtVehicleCode";
                this.txtVehicleCode.Size = new System.Drawing.Size(144, 22);
                this.txtVehicleCode.TabIndex = 2;
				this.txtVehicleCode.Text = "";
				// The vehicle code accepts up to 35 typed characters, more than the registration
				// number's 15.
				this.txtVehicleCode.MaxLength = 35;
                this.txtVehicleCode.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), 
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtVehicleCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtRegistrationNo
				// 
                this.txtRegistrationNo.Location = new System.Drawing.Point(206, 20);
                this.txtRegistrationNo.Name = "txtRegistrationNo";
                this.txtRegistrationNo.Size = new System.Drawing.Size(144, 22);
                // Tab order alternates between the columns row by row: registration number 0, VIN
                // 1, vehicle code 2, country 3, registration date 4 and its button 5, harsh break
                // border 6, last odometer 7, target consumption 8, and so on. It ends at idle
                // range maximum 25, assigned site 26 and comments 27.
                this.txtRegistrationNo.TabIndex = 0;
				this.txtRegistrationNo.Text = "";
				this.txtRegistrationNo.MaxLength = 15;
                this.txtRegistrationNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtRegistrationNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtTyreSize
				// 
                this.txtTyreSize.Location = new System.Drawing.Point(206, 200);
                this.txtTyreSize.Name = "txtTyreSize";
                this.txtTyreSize.Size = new System.Drawing.Size(144, 22);
                this.txtTyreSize.TabIndex = 14;
				this.txtTyreSize.Text = "";
				// Tyre size accepts up to 15 typed characters.
				this.txtTyreSize.MaxLength = 15;
                this.txtTyreSize.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtTyreSize.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtPurchaseDate
				// 
                this.txtPurchaseDate.Location = new System.Drawing.Point(206, 290);
                this.txtPurchaseDate.Name = "txtPurchaseDate";
                this.txtPurchaseDate.Size = new System.Drawing.Size(144, 22);
                this.txtPurchaseDate.TabIndex = 20;
				this.txtPurchaseDate.Text = "";
				// Purchase and disposal dates accept 20 typed characters, one fewer than the
				// registration and odometer date boxes.
				this.txtPurchaseDate.MaxLength = 20;
                this.txtPurchaseDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), 
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtPurchaseDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtDisposalDate
				// 
                this.txtDisposalDate.Location = new System.Drawing.Point(206, 320);
                this.txtDisposalDate.Name = "txtDisposalDate";
                this.txtDisposalDate.Size = new System.Drawing.Size(144, 22);
                this.txtDisposalDate.TabIndex = 23;
				this.txtDisposalDate.Text = "";
				this.txtDisposalDate.MaxLength = 20;
                this.txtDisposalDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtDisposalDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cboRegCountry
				// 
                this.cboRegCountry.Location = new System.Drawing.Point(610, 50);
                // DropDownList, so the registration country can only be one of the countries bound
                // below.
                this.cboRegCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboRegCountry.Name = "cboRegCountry";
                this.cboRegCountry.Size = new System.Drawing.Size(125, 22);
                this.cboRegCountry.TabIndex = 3;
                this.cboRegCountry.MaxLength = 50;
                this.cboRegCountry.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cboRegCountry.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//fill the vehicle country			
				DataSet dsTemp = new DataSet();
				BOMasterData vehicleMasterDataObject = new BOMasterData();

				// Zero means success, and the first table of dsTemp becomes the data source. Any
				// other value logs the failure, shows a message and leaves the combo empty.
				iRetValue = vehicleMasterDataObject.GetCountryList(ref dsTemp);
				if(iRetValue == 0)
				{				
					//LDTCO: Country List Correction
					cboRegCountry.DataSource = dsTemp.Tables[0];
					// Each item shows KF_COUNTRY_NAME, while SelectedValue returns
					// KF_COUNTRY_CODE. Code that stores the country must read SelectedValue, not
					// Text.
					cboRegCountry.DisplayMember = "KF_COUNTRY_NAME";
					cboRegCountry.ValueMember = "KF_COUNTRY_CODE";
				}
				else
				{
					// Both the log entry and the message box are produced, and construction
					// continues with no countries to choose from.
					Logger.GetInstance().Log("Error in getting list of Countries from database",
						"UIVehicleDetails", "UIVehicleDetails.cs");
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.CountryComboError"
						,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName"
						,Globals.GetInstance().Culture),
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
					
				}
                // 
				// txtHarshBreakBorder
				// 
                this.txtHarshBreakBorder.Location = new System.Drawing.Point(610, 80);
                this.txtHarshBreakBorder.Name = "txtHarshBreakBorder";
                this.txtHarshBreakBorder.Size = new System.Drawing.Size(125, 22);
                this.txtHarshBreakBorder.TabIndex = 6;
                this.txtHarshBreakBorder.Text = "";
                // Harsh break border, target consumption, freight capacity, net load, max weight
                // and the two green band fields each accept up to five typed characters.
                this.txtHarshBreakBorder.MaxLength = 5;
                this.txtHarshBreakBorder.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtHarshBreakBorder.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtTargetCons
				// 
				
                this.txtTargetCons.Location = new System.Drawing.Point(610, 110);
                this.txtTargetCons.Name = "txtTargetCons";
                this.txtTargetCons.Size = new System.Drawing.Size(125, 22);
                this.txtTargetCons.TabIndex = 8;
                // Initial "0", the same as m_strTargetCons; freight capacity, net load and max
                // weight follow the same pattern below.
                this.txtTargetCons.Text = "0";
                this.txtTargetCons.MaxLength = 5;
                this.txtTargetCons.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtTargetCons.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtFreightCap
				// 
                this.txtFreightCap.Location = new System.Drawing.Point(610, 140);
                this.txtFreightCap.Name = "txtFreightCap";
                this.txtFreightCap.Size = new System.Drawing.Size(125, 22);
                this.txtFreightCap.TabIndex = 11;
                this.txtFreightCap.Text = "0";
                this.txtFreightCap.MaxLength = 5;
                this.txtFreightCap.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtFreightCap.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtNetLoad
				// 
                this.txtNetLoad.Location = new System.Drawing.Point(610, 170);
                this.txtNetLoad.Name = "txtNetLoad";
                this.txtNetLoad.Size = new System.Drawing.Size(125, 22);
                this.txtNetLoad.TabIndex = 13;
                this.txtNetLoad.Text = "0";
                this.txtNetLoad.MaxLength = 5;
                this.txtNetLoad.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtNetLoad.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtMaxWeight
				// 
                this.txtMaxWeight.Location = new System.Drawing.Point(610, 200);
                this.txtMaxWeight.Name = "txtMaxWeight";
                this.txtMaxWeight.Size = new System.Drawing.Size(125, 22);
                this.txtMaxWeight.TabIndex = 15;
                this.txtMaxWeight.Text = "0";
                this.txtMaxWeight.MaxLength = 5;
                this.txtMaxWeight.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtMaxWeight.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtGreenBandMin
				// 
                this.txtGreenBandMin.Location = new System.Drawing.Point(610, 230);
                this.txtGreenBandMin.Name = "txtGreenBandMin";
                this.txtGreenBandMin.Size = new System.Drawing.Size(125, 22);
                this.txtGreenBandMin.TabIndex = 17;
                // Initial "800" and, for the maximum, "1200", matching m_strGreenBandMin and
                // m_strGreenBandMax.
                this.txtGreenBandMin.Text = "800";
                this.txtGreenBandMin.MaxLength = 5;
                this.txtGreenBandMin.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtGreenBandMin.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtGreenBandMax
				// 
                this.txtGreenBandMax.Location = new System.Drawing.Point(610, 260);
                this.txtGreenBandMax.Name = "txtGreenBandMax";
                this.txtGreenBandMax.Size = new System.Drawing.Size(125, 22);
                this.txtGreenBandMax.TabIndex = 19;
                this.txtGreenBandMax.Text = "1200";
                this.txtGreenBandMax.MaxLength = 5;
                this.txtGreenBandMax.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtGreenBandMax.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblDtLastOdoEntry
				// 
                this.lblDtLastOdoEntry.Location = new System.Drawing.Point(16, 140);
                this.lblDtLastOdoEntry.Name = "lblDtLastOdoEntry";
                // This label is 216 wide instead of the usual 180, still ending before the date
                // box at x 206 plus its 16 pixel start, since it begins at x 16.
                this.lblDtLastOdoEntry.Size = new System.Drawing.Size(216, 24);
				this.lblDtLastOdoEntry.Text = ResourceHandler.GetValue("VehicleDetails.DateLastODOEntry", Globals.GetInstance().Culture);
                this.lblDtLastOdoEntry.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblDtLastOdoEntry.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblLastOdoEntry
				// 
                this.lblLastOdoEntry.Location = new System.Drawing.Point(16, 110);
                this.lblLastOdoEntry.Name = "lblLastOdoEntry";
                // With AutoSize the label's width follows its culture text instead of a fixed
                // Size.
                this.lblLastOdoEntry.AutoSize = true;
                this.lblLastOdoEntry.Text = ResourceHandler.GetValue("VehicleDetails.LastODOEntry", Globals.GetInstance().Culture);
                this.lblLastOdoEntry.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblLastOdoEntry.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblVIN
				// 
                this.lblVIN.Location = new System.Drawing.Point(390, 20);
                this.lblVIN.Name = "lblVIN";
                this.lblVIN.Size = new System.Drawing.Size(180, 24);
                this.lblVIN.Text = ResourceHandler.GetValue("VehicleDetails.VIN", Globals.GetInstance().Culture);
                this.lblVIN.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));

                this.lblVIN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblModel
				// 
                this.lblModel.Location = new System.Drawing.Point(16, 260);
                this.lblModel.Name = "lblModel";
                this.lblModel.Size = new System.Drawing.Size(180, 24);
                this.lblModel.Text = ResourceHandler.GetValue("VehicleDetails.Model", Globals.GetInstance().Culture);
                this.lblModel.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblModel.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblMake
				// 
                this.lblMake.Location = new System.Drawing.Point(16, 230);
                this.lblMake.Name = "lblMake";
                this.lblMake.Size = new System.Drawing.Size(180, 24);
                this.lblMake.Text = ResourceHandler.GetValue("VehicleDetails.Make", Globals.GetInstance().Culture);
                this.lblMake.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblMake.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblRegistrationDate
				// 
                this.lblRegistrationDate.Location = new System.Drawing.Point(16, 80);
                this.lblRegistrationDate.Name = "lblRegistrationDate";
                this.lblRegistrationDate.AutoSize = true;
                this.lblRegistrationDate.Text = ResourceHandler.GetValue("VehicleDetails.RegistrationDate", Globals.GetInstance().Culture);
                this.lblRegistrationDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblRegistrationDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblVehicleCode
				// 
                this.lblVehicleCode.Location = new System.Drawing.Point(16, 50);
                this.lblVehicleCode.Name = "lblVehicleCode";
                this.lblVehicleCode.AutoSize = true;
                this.lblVehicleCode.Text = ResourceHandler.GetValue("VehicleDetails.VehicleCode", Globals.GetInstance().Culture);
                this.lblVehicleCode.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblVehicleCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblRagistrationNo
				// 
                this.lblRagistrationNo.Location = new System.Drawing.Point(16, 20);
                this.lblRagistrationNo.Name = "lblRagistrationNo";
                this.lblRagistrationNo.AutoSize = true;
                this.lblRagistrationNo.Text = ResourceHandler.GetValue("VehicleDetails.RegistrationNo", Globals.GetInstance().Culture);
                this.lblRagistrationNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblRagistrationNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblTyreSize
				// 
                this.lblTyreSize.Location = new System.Drawing.Point(16, 200);
                this.lblTyreSize.Name = "lblTyreSize";
                this.lblTyreSize.AutoSize = true;
                this.lblTyreSize.Text = ResourceHandler.GetValue("VehicleDetails.TyreSize", Globals.GetInstance().Culture);
                this.lblTyreSize.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblTyreSize.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblPurchaseDate
				// 
                this.lblPurchaseDate.Location = new System.Drawing.Point(16, 290);
                this.lblPurchaseDate.Name = "lblPurchaseDate";
                this.lblPurchaseDate.AutoSize = true;
                this.lblPurchaseDate.Text = ResourceHandler.GetValue("VehicleDetails.PurchaseDate", Globals.GetInstance().Culture);
                this.lblPurchaseDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblPurchaseDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblDisposalDate
				// 
                this.lblDisposalDate.Location = new System.Drawing.Point(16, 320);
                this.lblDisposalDate.Name = "lblDisposalDate";
                this.lblDisposalDate.AutoSize = true;
                this.lblDisposalDate.Text = ResourceHandler.GetValue("VehicleDetails.DisposalDate", Globals.GetInstance().Culture);
                this.lblDisposalDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblDisposalDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblRegCountry
				// 
                this.lblRegCountry.Location = new System.Drawing.Point(390, 50);
                this.lblRegCountry.Name = "lblRegCountry";
                this.lblRegCountry.Size = new System.Drawing.Size(180, 24);
                this.lblRegCountry.Text = ResourceHandler.GetValue("VehicleDetails.RegCountry", Globals.GetInstance().Culture);
                this.lblRegCountry.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblRegCountry.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblHarshBreakBorder
				// 
                this.lblHarshBreakBorder.Location = new System.Drawing.Point(390, 80);
                this.lblHarshBreakBorder.Name = "lblHarshBreakBorder";
                this.lblHarshBreakBorder.Size = new System.Drawing.Size(216, 24);
                this.lblHarshBreakBorder.Text = ResourceHandler.GetValue("VehicleDetails.HarshBreakBorder", Globals.GetInstance().Culture);
                this.lblHarshBreakBorder.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));

                this.lblHarshBreakBorder.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblHarshBreakUnit
				// 
                this.lblHarshBreakUnit.Location = new System.Drawing.Point(742, 80);
                this.lblHarshBreakUnit.Name = "lblHarshBreakUnit";
                this.lblHarshBreakUnit.AutoSize = true;
				// Shared unit text holder, reused for the harsh break and fuel consumption unit
				// labels.
				string l_strUnitText = null;
				// Only the exact, case-sensitive string "Km" selects the Km texts. Any other
				// value, including a missing setting (which Convert.ToString turns into an empty
				// string), selects the M texts.
				if(Convert.ToString(Globals.GetInstance().Settings["Distance"]) == "Km")
				{
					l_strUnitText = ResourceHandler.GetValue("VehicleDetails.HarshBreakUnitKm", Globals.GetInstance().Culture);
				}
				else
				{
					l_strUnitText = ResourceHandler.GetValue("VehicleDetails.HarshBreakUnitM", Globals.GetInstance().Culture);
				}
                this.lblHarshBreakUnit.Text = l_strUnitText;
                this.lblHarshBreakUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblHarshBreakUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblTargetCons
				// 
                this.lblTargetCons.Location = new System.Drawing.Point(390, 110);
                this.lblTargetCons.Name = "lblTargetCons";
                this.lblTargetCons.AutoSize = true;
                this.lblTargetCons.Text = ResourceHandler.GetValue("VehicleDetails.TargetCons", Globals.GetInstance().Culture);
                this.lblTargetCons.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblTargetCons.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblFuelConsUnit
				// 
                this.lblFuelConsUnit.Location = new System.Drawing.Point(742, 110);
                this.lblFuelConsUnit.Name = "lblFuelConsUnit";
                this.lblFuelConsUnit.AutoSize = true;
				// The same Distance test is repeated for the consumption unit, and l_strUnitText
				// is overwritten with the consumption unit text.
				if(Convert.ToString(Globals.GetInstance().Settings["Distance"]) == "Km")
				{
					l_strUnitText = ResourceHandler.GetValue("VehicleDetails.TargetConsUnitKm", Globals.GetInstance().Culture);
				}
				else
				{
					l_strUnitText = ResourceHandler.GetValue("VehicleDetails.TargetConsUnitM", Globals.GetInstance().Culture);
				}
                this.lblFuelConsUnit.Text = l_strUnitText;
                this.lblFuelConsUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblFuelConsUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblFreightCap
				// 
                this.lblFreightCap.Location = new System.Drawing.Point(390, 140);
                this.lblFreightCap.Name = "lblFreightCap";
                // AutoSize is set after Size, so the 216 by 24 size is replaced by a size computed
                // from the label text.
                this.lblFreightCap.Size = new System.Drawing.Size(216, 24);
				this.lblFreightCap.AutoSize = true;
				this.lblFreightCap.Text = ResourceHandler.GetValue("VehicleDetails.FreightCapacity", Globals.GetInstance().Culture);
                this.lblFreightCap.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblFreightCap.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblFreightCapUnit
				// 
                this.lblFreightCapUnit.Location = new System.Drawing.Point(742,140);
                this.lblFreightCapUnit.Name = "lblFreightCapUnit";
                this.lblFreightCapUnit.Size = new System.Drawing.Size(150, 24);
				this.lblFreightCapUnit.AutoSize = true;
				this.lblFreightCapUnit.Text = ResourceHandler.GetValue("VehicleDetails.FreightCap", Globals.GetInstance().Culture);
                this.lblFreightCapUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblFreightCapUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblFreightCapUnitPower
				// 
                this.lblFreightCapUnitPower.Location = new System.Drawing.Point(760,130);
                this.lblFreightCapUnitPower.Name = "lblFreightCapUnitPower";
				this.lblFreightCapUnitPower.AutoSize = true;
				this.lblFreightCapUnitPower.Text = ResourceHandler.GetValue("VehicleDetails.FreightCapPower", Globals.GetInstance().Culture);
                this.lblFreightCapUnitPower.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblFreightCapUnitPower.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblNetLoadUnit
				// 
                this.lblNetLoadUnit.Location = new System.Drawing.Point(742, 170);
                this.lblNetLoadUnit.Name = "lblNetLoadUnit";
                this.lblNetLoadUnit.AutoSize = true;
				// Net load and maximum weight share the same LoadUnit resource text.
				this.lblNetLoadUnit.Text = ResourceHandler.GetValue("VehicleDetails.LoadUnit", Globals.GetInstance().Culture);
                this.lblNetLoadUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblNetLoadUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblNetLoad
				// 
                this.lblNetLoad.Location = new System.Drawing.Point(390, 170);
                this.lblNetLoad.Name = "lblNetLoad";
                this.lblNetLoad.Size = new System.Drawing.Size(180, 24);
				this.lblNetLoad.Text = ResourceHandler.GetValue("VehicleDetails.NetLoad", Globals.GetInstance().Culture);
                this.lblNetLoad.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), 
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblNetLoad.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblMaxWeight
				// 
                this.lblMaxWeight.Location = new System.Drawing.Point(390, 200);
                this.lblMaxWeight.Name = "lblMaxWeight";
                this.lblMaxWeight.Size = new System.Drawing.Size(180, 24);
                this.lblMaxWeight.Text = ResourceHandler.GetValue("VehicleDetails.MaxWeight", Globals.GetInstance().Culture);
                this.lblMaxWeight.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblMaxWeight.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblMaxWeightUnit
				// 
                this.lblMaxWeightUnit.Location = new System.Drawing.Point(742, 200);
                this.lblMaxWeightUnit.Name = "lblMaxWeightUnit";
                this.lblMaxWeightUnit.AutoSize = true;
                this.lblMaxWeightUnit.Text = ResourceHandler.GetValue("VehicleDetails.LoadUnit", Globals.GetInstance().Culture);
                this.lblMaxWeightUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));

                this.lblMaxWeightUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblMinRevUnit
				// 
                this.lblMinRevUnit.Location = new System.Drawing.Point(742, 230);
                this.lblMinRevUnit.Name = "lblMinRevUnit";
                this.lblMinRevUnit.AutoSize = true;
				// The same RPM resource text labels green band minimum and maximum and idle range
				// minimum and maximum.
				this.lblMinRevUnit.Text = ResourceHandler.GetValue("VehicleDetails.RPM", Globals.GetInstance().Culture);
                this.lblMinRevUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblMinRevUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblMaxRevUnit
				// 
                this.lblMaxRevUnit.Location = new System.Drawing.Point(742, 260);
                this.lblMaxRevUnit.Name = "lblMaxRevUnit";
                this.lblMaxRevUnit.AutoSize = true;
				this.lblMaxRevUnit.Text = ResourceHandler.GetValue("VehicleDetails.RPM", Globals.GetInstance().Culture);
                this.lblMaxRevUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));

                this.lblMaxRevUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblGreenBandMin
				// 
                this.lblGreenBandMin.Location = new System.Drawing.Point(390, 230);
                this.lblGreenBandMin.Name = "lblGreenBandMin";
                this.lblGreenBandMin.AutoSize = true;
                this.lblGreenBandMin.Text = ResourceHandler.GetValue("VehicleDetails.GreenBandMin", Globals.GetInstance().Culture);
                this.lblGreenBandMin.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblGreenBandMin.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblGreenBandMax
				// 
                this.lblGreenBandMax.Location = new System.Drawing.Point(390, 260);
                this.lblGreenBandMax.Name = "lblGreenBandMax";
                this.lblGreenBandMax.AutoSize = true;
                this.lblGreenBandMax.Text = ResourceHandler.GetValue("VehicleDetails.GreenBandMax", Globals.GetInstance().Culture);
                this.lblGreenBandMax.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblGreenBandMax.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblIdleRangeMin
				// 
                this.lblIdleRangeMin.Location = new System.Drawing.Point(390, 290);
                this.lblIdleRangeMin.Name = "lblIdleRangeMin";
                this.lblIdleRangeMin.AutoSize = true;
                this.lblIdleRangeMin.Text = ResourceHandler.GetValue("VehicleDetails.IdleRangeMin", Globals.GetInstance().Culture);
                this.lblIdleRangeMin.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));

                this.lblIdleRangeMin.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblIdleRangeMax
				// 
                this.lblIdleRangeMax.Location = new System.Drawing.Point(390,320);
                this.lblIdleRangeMax.Name = "lblIdleRangeMax";
                this.lblIdleRangeMax.AutoSize = true;
                this.lblIdleRangeMax.Text = ResourceHandler.GetValue("VehicleDetails.IdleRangeMax", Globals.GetInstance().Culture);
                this.lblIdleRangeMax.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblIdleRangeMax.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtIdleRangeMin
				// 
                this.txtIdleRangeMin.Location = new System.Drawing.Point(610, 290);
                this.txtIdleRangeMin.Name = "txtIdleRangeMin";
                this.txtIdleRangeMin.Size = new System.Drawing.Size(125, 22);
                this.txtIdleRangeMin.TabIndex = 22;
                this.txtIdleRangeMin.Text = "250";
                // Typing stops at three characters, so the box holds at most 999. The defaults 250
                // here and 500 for the maximum both fit.
                this.txtIdleRangeMin.MaxLength = 3;
                this.txtIdleRangeMin.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtIdleRangeMin.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtIdleRangeMax
				// 
                this.txtIdleRangeMax.Location = new System.Drawing.Point(610, 320);
                this.txtIdleRangeMax.Name = "txtIdleRangeMax";
                this.txtIdleRangeMax.Size = new System.Drawing.Size(125, 22);
                this.txtIdleRangeMax.TabIndex = 25;
				this.txtIdleRangeMax.Text = "500";
				this.txtIdleRangeMax.MaxLength = 3;
                this.txtIdleRangeMax.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.txtIdleRangeMax.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblIdleRangeMinUnit
				// 
                this.lblIdleRangeMinUnit.Location = new System.Drawing.Point(742, 290);
                this.lblIdleRangeMinUnit.Name = "lblIdleRangeMinUnit";
                this.lblIdleRangeMinUnit.AutoSize = true;
                this.lblIdleRangeMinUnit.Text = ResourceHandler.GetValue("VehicleDetails.RPM", Globals.GetInstance().Culture);
                this.lblIdleRangeMinUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblIdleRangeMinUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblIdleRangeMaxUnit
				// 
                this.lblIdleRangeMaxUnit.Location = new System.Drawing.Point(742,320);
                this.lblIdleRangeMaxUnit.Name = "lblIdleRangeMaxUnit";
                this.lblIdleRangeMaxUnit.AutoSize = true;
                this.lblIdleRangeMaxUnit.Text = ResourceHandler.GetValue("VehicleDetails.RPM", Globals.GetInstance().Culture);
                this.lblIdleRangeMaxUnit.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblIdleRangeMaxUnit.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				// 
				// tbEquipment
				// 
				this.tbEquipment.Controls.Add(this.cmdAddNewEquipment);
				this.tbEquipment.Controls.Add(this.cmdDeleteEquipment);
				this.tbEquipment.Controls.Add(this.dbgrdEquipment);
				this.tbEquipment.Controls.Add(this.txtEquipmentComments);
				this.tbEquipment.Controls.Add(this.lblEquipmentComments);
				this.tbEquipment.Controls.Add(this.grpbxTachograph);
				this.tbEquipment.Controls.Add(this.cboEquipmentType);
				this.tbEquipment.Controls.Add(this.lblEquipmentType);
				this.tbEquipment.Controls.Add(this.grpbxDTCO);
				this.tbEquipment.Controls.Add(this.grpbxAddDataRecrd);
				this.tbEquipment.Controls.Add(this.grpbxCalibData);
				this.tbEquipment.Location = new System.Drawing.Point(4, 25);
				// As with grpbxGeneral, the page's Name is taken from the resource table, so it
				// matches its Text and varies with the culture.
				this.tbEquipment.Name = ResourceHandler.GetValue("VehicleDetails.EquipmentTab", Globals.GetInstance().Culture);
				this.tbEquipment.Size = new System.Drawing.Size(848, 533);
				this.tbEquipment.TabIndex = 1;
				this.tbEquipment.Text = ResourceHandler.GetValue("VehicleDetails.EquipmentTab", Globals.GetInstance().Culture);
				// The page starts not visible; tbGeneral is the selected page at index 0.
				this.tbEquipment.Visible = false;
                this.tbEquipment.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.tbEquipment.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cmdAddNewEquipment
				// 
                this.cmdAddNewEquipment.Location = new System.Drawing.Point(8, 190);
                this.cmdAddNewEquipment.Name = "cmdAddNewEquipment";
                this.cmdAddNewEquipment.Size = new System.Drawing.Size(168, 36);
                this.cmdAddNewEquipment.TabIndex = 22;
				this.cmdAddNewEquipment.Text = ResourceHandler.GetValue("VehicleDetails.AddNewEquipment", Globals.GetInstance().Culture);
                this.cmdAddNewEquipment.Click += new System.EventHandler(this.cmdAddNewEquipmentClick);
                this.cmdAddNewEquipment.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.cmdAddNewEquipment.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cmdDeleteEquipment
				// 
                this.cmdDeleteEquipment.Location = new System.Drawing.Point(188, 190);
                this.cmdDeleteEquipment.Name = "cmdDeleteEquipment";
                this.cmdDeleteEquipment.Size = new System.Drawing.Size(168, 36);
                // Both equipment buttons have TabIndex 22, so their relative tab order comes from
                // their order in the Controls collection.
                this.cmdDeleteEquipment.TabIndex = 22;
				this.cmdDeleteEquipment.Text = ResourceHandler.GetValue("VehicleDetails.DeleteEquipment", Globals.GetInstance().Culture);
                this.cmdDeleteEquipment.Click += new System.EventHandler(this.cmdDeleteEquipmentClick);
                this.cmdDeleteEquipment.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.cmdDeleteEquipment.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// dbgrdEquipment
				// 
                this.dbgrdEquipment.CaptionFont = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.dbgrdEquipment.CaptionVisible = false;
                // The grid is told to show the table named "Equipment" of whatever DataSource it
                // receives. No DataSource is set while the screen is built, so the grid starts
                // empty.
                this.dbgrdEquipment.DataMember = "Equipment";
                this.dbgrdEquipment.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdEquipment.Location = new System.Drawing.Point(16, 8);
                this.dbgrdEquipment.Name = "dbgrdEquipment";
                this.dbgrdEquipment.Size = new System.Drawing.Size(816, 110);
                // Single click and double click use separate handlers on the same grid.
                this.dbgrdEquipment.Click += new System.EventHandler(this.dbgrdEquipment_Click);
                this.dbgrdEquipment.DoubleClick += new System.EventHandler(this.dbgrdEquipmentItemDoubleClicked);
                this.dbgrdEquipment.TabIndex = 21;
                this.dbgrdEquipment.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.dbgrdEquipment.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // The grid's background takes the Content panel colour instead of a font colour,
                // matching the panel it sits on.
                this.dbgrdEquipment.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
                // 
				// txtEquipmentComments
				// 
                this.txtEquipmentComments.Location = new System.Drawing.Point(232, 286);
                this.txtEquipmentComments.Name = "txtEquipmentComments";
                this.txtEquipmentComments.Size = new System.Drawing.Size(312, 22);
                this.txtEquipmentComments.TabIndex = 31;
				this.txtEquipmentComments.Text = "";
				this.txtEquipmentComments.MaxLength = 255;
                this.txtEquipmentComments.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), 
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtEquipmentComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // The equipment comment box starts disabled, as does cboEquipmentType; both stay
                // read-only until other code enables them.
                this.txtEquipmentComments.Enabled = false;
                // 
				// lblEquipmentComments
				// 
                this.lblEquipmentComments.Location = new System.Drawing.Point(32, 286);
                this.lblEquipmentComments.Name = "lblEquipmentComments";
                this.lblEquipmentComments.Size = new System.Drawing.Size(180, 24);
                this.lblEquipmentComments.TabIndex = 20;
				this.lblEquipmentComments.Text = ResourceHandler.GetValue("VehicleDetails.EquipComments", Globals.GetInstance().Culture);
                this.lblEquipmentComments.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblEquipmentComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// grpbxTachograph
				// 
				this.grpbxTachograph.Controls.Add(this.cboMeasuringRange);
				this.grpbxTachograph.Controls.Add(this.llblMeasuringRange);
				this.grpbxTachograph.Controls.Add(this.lblConsumptionRecording);
				this.grpbxTachograph.Controls.Add(this.opt5Liters);
				this.grpbxTachograph.Controls.Add(this.opt2Litres);
				this.grpbxTachograph.Controls.Add(this.optNone);
				this.grpbxTachograph.Controls.Add(this.chk2DriverTco);
				this.grpbxTachograph.Controls.Add(this.cboUsedTcoChart);
				this.grpbxTachograph.Controls.Add(this.cboTachographType);
				this.grpbxTachograph.Controls.Add(this.lblUsedTcoChart);
				this.grpbxTachograph.Controls.Add(this.lblTachographType);
                // The hidden groups overlap. The tachograph group spans y 320 to 472, across the
                // additional data group (265 to 405) and the calibration group (404 to 520). Only
                // one set can be shown without covering another, and none is shown at start.
                this.grpbxTachograph.Location = new System.Drawing.Point(16, 320);
                this.grpbxTachograph.Name = "grpbxTachograph";
                this.grpbxTachograph.Size = new System.Drawing.Size(824, 152);
                this.grpbxTachograph.TabIndex = 17;
                this.grpbxTachograph.TabStop = false;
                this.grpbxTachograph.Text = ResourceHandler.GetValue("VehicleDetails.TachographGroup", Globals.GetInstance().Culture);
                this.grpbxTachograph.Hide();
                this.grpbxTachograph.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.grpbxTachograph.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // grpbxDTCO
                // 
                this.grpbxDTCO.Controls.Add(this.lblDTCOStartDt);
                this.grpbxDTCO.Controls.Add(this.lblApprovalNo);
                this.grpbxDTCO.Controls.Add(this.lblManufacturerName);
                this.grpbxDTCO.Controls.Add(this.lblPartNo);
                this.grpbxDTCO.Controls.Add(this.lblSoftwareVer);
                this.grpbxDTCO.Controls.Add(this.lblSerialNo);
                this.grpbxDTCO.Controls.Add(this.lblAuthSpeed);
                this.grpbxDTCO.Controls.Add(this.txtDTCOStartDt);
                this.grpbxDTCO.Controls.Add(this.txtApprovalNo);
                this.grpbxDTCO.Controls.Add(this.txtManufacturerName);
                this.grpbxDTCO.Controls.Add(this.txtPartNo);
                this.grpbxDTCO.Controls.Add(this.txtSoftwareVer);
                this.grpbxDTCO.Controls.Add(this.txtSerialNo);
                this.grpbxDTCO.Controls.Add(this.txtAuthSpeed);
                this.grpbxDTCO.Controls.Add(this.cmdDTCOStartDate);
                this.grpbxDTCO.Controls.Add(this.txtDTCOEndDate);
                this.grpbxDTCO.Controls.Add(this.lblDTCOEndDate);
                this.grpbxDTCO.Controls.Add(this.cmdDTCOEndDate);
                // The group spans y 115 to 265, over the add and delete buttons at 190 and the
                // equipment type row at 256, so showing it hides those controls behind it.
                this.grpbxDTCO.Location = new System.Drawing.Point(16, 115);
                this.grpbxDTCO.Name = "grpbxDTCO";
                this.grpbxDTCO.Size = new System.Drawing.Size(816, 150);
                this.grpbxDTCO.TabIndex = 20;
                this.grpbxDTCO.TabStop = false;
                // Hide runs after Visible is set to true, so the group ends up hidden.
                this.grpbxDTCO.Visible = true;
                this.grpbxDTCO.Hide();
                this.grpbxDTCO.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.grpbxDTCO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblDTCOStartDt
				// 
                this.lblDTCOStartDt.Location = new System.Drawing.Point(16, 20);
                this.lblDTCOStartDt.Name = "lblDTCOStartDt";
                this.lblDTCOStartDt.Size = new System.Drawing.Size(180, 24);
                this.lblDTCOStartDt.TabIndex = 25;
				this.lblDTCOStartDt.Text = ResourceHandler.GetValue("VehicleDetails.DTCOStDate", Globals.GetInstance().Culture);
                this.lblDTCOStartDt.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblDTCOStartDt.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblDTCOEndDate
				// 
                this.lblDTCOEndDate.Location = new System.Drawing.Point(400, 20);
                this.lblDTCOEndDate.Name = "lblDTCOEndDate";
                this.lblDTCOEndDate.Size = new System.Drawing.Size(180, 24);
                this.lblDTCOEndDate.TabIndex = 27;
				this.lblDTCOEndDate.Text = ResourceHandler.GetValue("VehicleDetails.DTCOEdDt", Globals.GetInstance().Culture);
                this.lblDTCOEndDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblDTCOEndDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtDTCOEndDate
				// 
                this.txtDTCOEndDate.Location = new System.Drawing.Point(610, 20);
                this.txtDTCOEndDate.Name = "txtDTCOEndDate";
                this.txtDTCOEndDate.Size = new System.Drawing.Size(150, 22);
                this.txtDTCOEndDate.TabIndex = 28;
                // The end date box allows 10 typed characters and, unlike the other DTCO boxes, is
                // not disabled here.
                this.txtDTCOEndDate.MaxLength = 10;
				this.txtDTCOEndDate.Text = "";
                this.txtDTCOEndDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtDTCOEndDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cmdDTCOStartDate
				// 
                this.cmdDTCOStartDate.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"changemonth.jpg");
                // 360 = 200 + 150 + 10: ten pixels to the right of the 150 wide start date box.
                this.cmdDTCOStartDate.Location = new System.Drawing.Point(360, 20);
                this.cmdDTCOStartDate.Name = "cmdDTCOStartDate";
                this.cmdDTCOStartDate.Size = new System.Drawing.Size(24, 23);
                this.cmdDTCOStartDate.TabIndex = 21;
                this.cmdDTCOStartDate.Click += new System.EventHandler(this.cmdDTCOStartDateClick);
                this.cmdDTCOStartDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cmdDTCOStartDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // Both DTCO date buttons start disabled.
                this.cmdDTCOStartDate.Enabled = false;
                // 
				// cmdDTCOEndDate
				// 
                this.cmdDTCOEndDate.Image = new System.Drawing.Bitmap(this.appWindow.Globals.IconLocation+"changemonth.jpg");
                // 770 = 610 + 150 + 10, mirroring the start date button's offset.
                this.cmdDTCOEndDate.Location = new System.Drawing.Point(770, 20);
                this.cmdDTCOEndDate.Name = "cmdDTCOEndDate";
                this.cmdDTCOEndDate.Size = new System.Drawing.Size(24, 23);
                this.cmdDTCOEndDate.TabIndex = 21;
                this.cmdDTCOEndDate.Click += new System.EventHandler(this.cmdDTCOEndDateClick);
                this.cmdDTCOEndDate.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cmdDTCOEndDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.cmdDTCOEndDate.Enabled = false;
                // 
				// lblApprovalNo
				// 
                this.lblApprovalNo.Location = new System.Drawing.Point(16, 50);
                this.lblApprovalNo.Name = "lblApprovalNo";
                this.lblApprovalNo.Size = new System.Drawing.Size(180, 24);
                this.lblApprovalNo.TabIndex = 25;
				this.lblApprovalNo.Text = ResourceHandler.GetValue("VehicleDetails.ApprovalNo", Globals.GetInstance().Culture);
                this.lblApprovalNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblApprovalNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblManufacturerName
				// 
                this.lblManufacturerName.Location = new System.Drawing.Point(400, 50);
                this.lblManufacturerName.Name = "lblManufacturerName";
                this.lblManufacturerName.Size = new System.Drawing.Size(180, 24);
                this.lblManufacturerName.TabIndex = 25;
				this.lblManufacturerName.Text = ResourceHandler.GetValue("VehicleDetails.ManufacturerName", Globals.GetInstance().Culture);
                this.lblManufacturerName.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblManufacturerName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblPartNo
				// 
                this.lblPartNo.Location = new System.Drawing.Point(16, 80);
                this.lblPartNo.Name = "lblPartNo";
                this.lblPartNo.Size = new System.Drawing.Size(180, 24);
                this.lblPartNo.TabIndex = 25;
				this.lblPartNo.Text = ResourceHandler.GetValue("VehicleDetails.PartNumber", Globals.GetInstance().Culture);
                this.lblPartNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblPartNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblSoftwareVer
				// 
                this.lblSoftwareVer.Location = new System.Drawing.Point(400, 80);
                this.lblSoftwareVer.Name = "lblSoftwareVer";
                this.lblSoftwareVer.Size = new System.Drawing.Size(180, 24);
                this.lblSoftwareVer.TabIndex = 25;
				this.lblSoftwareVer.Text = ResourceHandler.GetValue("VehicleDetails.SoftwareVer", Globals.GetInstance().Culture);
                this.lblSoftwareVer.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblSoftwareVer.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblSerialNo
				// 
                this.lblSerialNo.Location = new System.Drawing.Point(16, 110);
                this.lblSerialNo.Name = "lblSerialNo";
                this.lblSerialNo.Size = new System.Drawing.Size(180, 24);
                this.lblSerialNo.TabIndex = 25;
				this.lblSerialNo.Text = ResourceHandler.GetValue("VehicleDetails.SerialNum", Globals.GetInstance().Culture);
                this.lblSerialNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblSerialNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblAuthSpeed
				// 
                this.lblAuthSpeed.Location = new System.Drawing.Point(400, 110);
                this.lblAuthSpeed.Name = "lblAuthSpeed";
                this.lblAuthSpeed.Size = new System.Drawing.Size(180, 24);
                this.lblAuthSpeed.TabIndex = 25;
				this.lblAuthSpeed.Text = ResourceHandler.GetValue("VehicleDetails.AuthSpeed", Globals.GetInstance().Culture);
                this.lblAuthSpeed.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.lblAuthSpeed.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtDTCOStartDt
				// 
                this.txtDTCOStartDt.Location = new System.Drawing.Point(200, 20);
                this.txtDTCOStartDt.Name = "txtDTCOStartDt";
                this.txtDTCOStartDt.Size = new System.Drawing.Size(150, 22);
                this.txtDTCOStartDt.TabIndex = 31;
				this.txtDTCOStartDt.Text = "";
				this.txtDTCOStartDt.MaxLength = 255;
                this.txtDTCOStartDt.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtDTCOStartDt.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // The DTCO start date and the approval, manufacturer, part, software, serial and
                // speed boxes all start disabled, so their values can only be set by code.
                this.txtDTCOStartDt.Enabled = false;
                // 
				// txtApprovalNo
				// 
                this.txtApprovalNo.Location = new System.Drawing.Point(200, 50);
                this.txtApprovalNo.Name = "txtApprovalNo";
                this.txtApprovalNo.Size = new System.Drawing.Size(150, 22);
                this.txtApprovalNo.TabIndex = 31;
				this.txtApprovalNo.Text = "";
				this.txtApprovalNo.MaxLength = 255;
                this.txtApprovalNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtApprovalNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.txtApprovalNo.Enabled = false;
                // 
				// txtManufacturerName
				// 
                this.txtManufacturerName.Location = new System.Drawing.Point(610, 50);
                this.txtManufacturerName.Name = "txtManufacturerName";
                this.txtManufacturerName.Size = new System.Drawing.Size(150, 22);
                this.txtManufacturerName.TabIndex = 31;
				this.txtManufacturerName.Text = "";
				this.txtManufacturerName.MaxLength = 255;
                this.txtManufacturerName.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtManufacturerName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.txtManufacturerName.Enabled = false;
                // 
				// txtPartNo
				// 
                this.txtPartNo.Location = new System.Drawing.Point(200, 80);
                this.txtPartNo.Name = "txtPartNo";
                this.txtPartNo.Size = new System.Drawing.Size(150, 22);
                this.txtPartNo.TabIndex = 31;
				this.txtPartNo.Text = "";
				this.txtPartNo.MaxLength = 255;
                this.txtPartNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtPartNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.txtPartNo.Enabled = false;
                // 
				// txtSoftwareVer
				// 
                this.txtSoftwareVer.Location = new System.Drawing.Point(610, 80);
                this.txtSoftwareVer.Name = "txtSoftwareVer";
                this.txtSoftwareVer.Size = new System.Drawing.Size(150, 22);
                this.txtSoftwareVer.TabIndex = 31;
				this.txtSoftwareVer.Text = "";
				this.txtSoftwareVer.MaxLength = 255;
                this.txtSoftwareVer.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtSoftwareVer.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.txtSoftwareVer.Enabled = false;
                // 
				// txtSerialNo
				// 
                this.txtSerialNo.Location = new System.Drawing.Point(200, 110);
                this.txtSerialNo.Name = "txtSerialNo";
                this.txtSerialNo.Size = new System.Drawing.Size(150, 22);
                this.txtSerialNo.TabIndex = 31;
				this.txtSerialNo.Text = "";
				this.txtSerialNo.MaxLength = 255;
                this.txtSerialNo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtSerialNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.txtSerialNo.Enabled = false;
                // 
				// txtAuthSpeed
				// 
                this.txtAuthSpeed.Location = new System.Drawing.Point(610, 110);
                this.txtAuthSpeed.Name = "txtAuthSpeed";
                this.txtAuthSpeed.Size = new System.Drawing.Size(150, 22);
                this.txtAuthSpeed.TabIndex = 31;
				this.txtAuthSpeed.Text = "";
				this.txtAuthSpeed.MaxLength = 255;
                this.txtAuthSpeed.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtAuthSpeed.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.txtAuthSpeed.Enabled = false;
                // 
				// grpbxAddDataRecrd
				// 
				this.grpbxAddDataRecrd.Controls.Add(this.grpbxProfile);
				this.grpbxAddDataRecrd.Controls.Add(this.grpbxStatusOne);
				this.grpbxAddDataRecrd.Controls.Add(this.grpbxStatusTwo);
                this.grpbxAddDataRecrd.Location = new System.Drawing.Point(16, 265);
                this.grpbxAddDataRecrd.Name = "grpbxAddDataRecrd";
                this.grpbxAddDataRecrd.Size = new System.Drawing.Size(816, 140);
                this.grpbxAddDataRecrd.TabIndex = 20;
                this.grpbxAddDataRecrd.TabStop = false;
                this.grpbxAddDataRecrd.Text = ResourceHandler.GetValue("VehicleDetails.AddDataRecrd", Globals.GetInstance().Culture);
                this.grpbxAddDataRecrd.Hide();
                this.grpbxAddDataRecrd.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.grpbxAddDataRecrd.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// grpbxProfile
				// 
				this.grpbxProfile.Controls.Add(this.chkSpdProfile);
				this.grpbxProfile.Controls.Add(this.chkRPMProfile);
                this.grpbxProfile.Location = new System.Drawing.Point(16, 17);
                this.grpbxProfile.Name = "grpbxProfile";
                this.grpbxProfile.Size = new System.Drawing.Size(150, 110);
                this.grpbxProfile.TabIndex = 20;
                this.grpbxProfile.TabStop = false;
                this.grpbxProfile.Text = ResourceHandler.GetValue("VehicleDetails.Profile", Globals.GetInstance().Culture);
                this.grpbxProfile.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.grpbxProfile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// chkSpdProfile
				// 
                this.chkSpdProfile.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.chkSpdProfile.Location = new System.Drawing.Point(10, 30);
                this.chkSpdProfile.Name = "chkSpdProfile";
                this.chkSpdProfile.Size = new System.Drawing.Size(130, 34);
                this.chkSpdProfile.TabIndex = 13;
                this.chkSpdProfile.Text = ResourceHandler.GetValue("VehicleDetails.SpeedProfile", Globals.GetInstance().Culture);
                this.chkSpdProfile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// chkRPMProfile
				// 
                this.chkRPMProfile.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.chkRPMProfile.Location = new System.Drawing.Point(10, 70);
                this.chkRPMProfile.Name = "chkRPMProfile";
                this.chkRPMProfile.Size = new System.Drawing.Size(130, 24);
                this.chkRPMProfile.TabIndex = 13;
                this.chkRPMProfile.Text = ResourceHandler.GetValue("VehicleDetails.RPMProfile", Globals.GetInstance().Culture);
                this.chkRPMProfile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// grpbxStatusOne
				// 
				this.grpbxStatusOne.Controls.Add(this.optStatusOneOff);
				this.grpbxStatusOne.Controls.Add(this.optFuelConsOne);
				this.grpbxStatusOne.Controls.Add(this.optStatusOne);
				this.grpbxStatusOne.Controls.Add(this.cboFuelConsOne);
				this.grpbxStatusOne.Controls.Add(this.txtStatusOne);
				this.grpbxStatusOne.Controls.Add(this.lblLitreOne);
				this.grpbxStatusOne.Location = new System.Drawing.Point(180, 17);
				this.grpbxStatusOne.Name = "grpbxStatusOne";
                this.grpbxStatusOne.Size = new System.Drawing.Size(310, 110);
                this.grpbxStatusOne.TabIndex = 20;
                this.grpbxStatusOne.TabStop = false;
                this.grpbxStatusOne.Text = ResourceHandler.GetValue("VehicleDetails.Status1", Globals.GetInstance().Culture);
                this.grpbxStatusOne.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.grpbxStatusOne.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// optStatusOneOff
				// 
                this.optStatusOneOff.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.optStatusOneOff.Location = new System.Drawing.Point(10, 20);
                this.optStatusOneOff.Name = "optStatusOneOff";
                this.optStatusOneOff.Size = new System.Drawing.Size(144, 24);
                this.optStatusOneOff.TabIndex = 19;
                this.optStatusOneOff.Text = ResourceHandler.GetValue("VehicleDetails.Status1Off", Globals.GetInstance().Culture);
                // Checked is set before the CheckedChanged handler is attached, so this initial
                // "off" state does not run optStatusOneOff_CheckedChanged.
                this.optStatusOneOff.Checked = true;
                this.optStatusOneOff.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.optStatusOneOff.CheckedChanged += new System.EventHandler(this.optStatusOneOff_CheckedChanged);
                // 
				// optFuelConsOne
				// 
                this.optFuelConsOne.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                // Radio rows are at y 20, 50 and 80. The fuel combo and the status text box sit on
                // rows 50 and 80 at x 180, beside the option each one belongs to.
                this.optFuelConsOne.Location = new System.Drawing.Point(10, 50);
                this.optFuelConsOne.Name = "optFuelConsOne";
                this.optFuelConsOne.Size = new System.Drawing.Size(164, 24);
                this.optFuelConsOne.TabIndex = 19;
				this.optFuelConsOne.Text = ResourceHandler.GetValue("VehicleDetails.FuelCons", Globals.GetInstance().Culture);
                this.optFuelConsOne.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.optFuelConsOne.CheckedChanged += new System.EventHandler(this.optFuelConsOne_CheckedChanged);
                // 
				// optStatusOne
				// 
                this.optStatusOne.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), 
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.optStatusOne.Location = new System.Drawing.Point(10, 80);
                this.optStatusOne.Name = "optStatusOne";
                this.optStatusOne.Size = new System.Drawing.Size(144, 24);
                this.optStatusOne.TabIndex = 19;
				this.optStatusOne.Text = ResourceHandler.GetValue("VehicleDetails.Status1As", Globals.GetInstance().Culture);
                this.optStatusOne.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.optStatusOne.CheckedChanged += new System.EventHandler(this.optStatusOne_CheckedChanged);
                // 
				// cboFuelConsOne
				// 
                this.cboFuelConsOne.Location = new System.Drawing.Point(180, 50);
                this.cboFuelConsOne.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                // The Name ends with an asterisk, as do the names of the measuring range, used
                // chart, tachograph type and equipment type combos. Code that finds controls by
                // Name must include that character.
                this.cboFuelConsOne.Name = "cboFuelConsOne*";
                this.cboFuelConsOne.Size = new System.Drawing.Size(40, 24);
                this.cboFuelConsOne.TabIndex = 16;
                this.cboFuelConsOne.MaxLength = 4;
                this.cboFuelConsOne.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cboFuelConsOne.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblLitreOne
				// 
                this.lblLitreOne.Location = new System.Drawing.Point(225, 52);
                this.lblLitreOne.Name = "lblLitreOne";
                this.lblLitreOne.Size = new System.Drawing.Size(80, 24);
                this.lblLitreOne.TabIndex = 25;
				this.lblLitreOne.Text = ResourceHandler.GetValue("TCO.IDS_LITRE", Globals.GetInstance().Culture);
                this.lblLitreOne.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblLitreOne.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtStatusOne
				// 
                this.txtStatusOne.Location = new System.Drawing.Point(180, 80);
                this.txtStatusOne.Name = "txtStatusOne";
                this.txtStatusOne.Size = new System.Drawing.Size(110, 22);
                this.txtStatusOne.TabIndex = 31;
				this.txtStatusOne.Text = "";
				this.txtStatusOne.MaxLength = 255;
                this.txtStatusOne.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtStatusOne.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// grpbxStatusTwo
				// 
				this.grpbxStatusTwo.Controls.Add(this.optStatusTwoOff);
				this.grpbxStatusTwo.Controls.Add(this.optFuelConsTwo);
				this.grpbxStatusTwo.Controls.Add(this.optStatusTwo);
				this.grpbxStatusTwo.Controls.Add(this.cboFuelConsTwo);
				this.grpbxStatusTwo.Controls.Add(this.txtStatusTwo);
				this.grpbxStatusTwo.Controls.Add(this.lblLitreTwo);
				this.grpbxStatusTwo.Location = new System.Drawing.Point(500, 17);
				this.grpbxStatusTwo.Name = "grpbxStatusTwo";
                this.grpbxStatusTwo.Size = new System.Drawing.Size(310, 110);
                this.grpbxStatusTwo.TabIndex = 20;
                this.grpbxStatusTwo.TabStop = false;
                this.grpbxStatusTwo.Text = ResourceHandler.GetValue("VehicleDetails.Status2", Globals.GetInstance().Culture);
                this.grpbxStatusTwo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.grpbxStatusTwo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// optStatusTwoOff
				// 
                this.optStatusTwoOff.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.optStatusTwoOff.Location = new System.Drawing.Point(10, 20);
                this.optStatusTwoOff.Name = "optStatusTwoOff";
                this.optStatusTwoOff.Size = new System.Drawing.Size(144, 24);
                this.optStatusTwoOff.TabIndex = 19;
                // As with status one, "off" is checked before the handler is attached, so the
                // initial state does not run optStatusTwoOff_CheckedChanged.
                this.optStatusTwoOff.Checked = true;
                this.optStatusTwoOff.Text = ResourceHandler.GetValue("VehicleDetails.Status2Off", Globals.GetInstance().Culture);
                this.optStatusTwoOff.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.optStatusTwoOff.CheckedChanged += new System.EventHandler(this.optStatusTwoOff_CheckedChanged);
                // 
				// optFuelConsTwo
				// 
                this.optFuelConsTwo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.optFuelConsTwo.Location = new System.Drawing.Point(10, 50);
                this.optFuelConsTwo.Name = "optFuelConsTwo";
                this.optFuelConsTwo.Size = new System.Drawing.Size(164, 24);
                this.optFuelConsTwo.TabIndex = 19;
				this.optFuelConsTwo.Text = ResourceHandler.GetValue("VehicleDetails.FuelCons", Globals.GetInstance().Culture);
                this.optFuelConsTwo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.optFuelConsTwo.CheckedChanged += new System.EventHandler(this.optFuelConsTwo_CheckedChanged);
                // 
				// optStatusTwo
				// 
                this.optStatusTwo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), 
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.optStatusTwo.Location = new System.Drawing.Point(10, 80);
                this.optStatusTwo.Name = "optStatusTwo";
                this.optStatusTwo.Size = new System.Drawing.Size(144, 24);
                this.optStatusTwo.TabIndex = 19;
				this.optStatusTwo.Text = ResourceHandler.GetValue("VehicleDetails.Status2As", Globals.GetInstance().Culture);
                this.optStatusTwo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.optStatusTwo.CheckedChanged += new System.EventHandler(this.optStatusTwo_CheckedChanged);
                // 
				// cboFuelConsTwo
				// 
                this.cboFuelConsTwo.Location = new System.Drawing.Point(180, 50);
                this.cboFuelConsTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboFuelConsTwo.Name = "cboFuelConsTwo*";
                this.cboFuelConsTwo.Size = new System.Drawing.Size(40, 24);
                this.cboFuelConsTwo.TabIndex = 16;
                this.cboFuelConsTwo.MaxLength = 4;
                this.cboFuelConsTwo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cboFuelConsTwo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				// The fuel consumption list is read once and used for both status combos.
				DataSet dsFuelCons = new DataSet();
				BOMasterData companyMasterDataObject = new BOMasterData();
				int l_iRetValue = companyMasterDataObject.GetFuelConsumtion(ref dsFuelCons );
				// The loop reads the first table of dsFuelCons without consulting l_iRetValue.
				for(int l_iIndex= 0; l_iIndex < dsFuelCons.Tables[0].Rows.Count; l_iIndex++)
				{	
					// The raw first-column value of each row is added as the item, not a resource
					// text, and the same values go into both combos in the same order.
					cboFuelConsOne.Items.Add(dsFuelCons.Tables[0].Rows[l_iIndex][0]);
					cboFuelConsTwo.Items.Add(dsFuelCons.Tables[0].Rows[l_iIndex][0]);
				}

					// Both combos start on their first entry. If the list has no rows,
					// SelectedIndex = 0 throws ArgumentOutOfRangeException and the rest of
					// construction is skipped through the catch.
					cboFuelConsOne.SelectedIndex=0;
					cboFuelConsTwo.SelectedIndex=0;

                // 
				// lblLitreTwo
				// 
                this.lblLitreTwo.Location = new System.Drawing.Point(225, 52);
                this.lblLitreTwo.Name = "lblLitreTwo";
                this.lblLitreTwo.Size = new System.Drawing.Size(80, 24);
                this.lblLitreTwo.TabIndex = 25;
				this.lblLitreTwo.Text = ResourceHandler.GetValue("TCO.IDS_LITRE", Globals.GetInstance().Culture);
                this.lblLitreTwo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblLitreTwo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// txtStatusTwo
				// 
                this.txtStatusTwo.Location = new System.Drawing.Point(180, 80);
                this.txtStatusTwo.Name = "txtStatusTwo";
                this.txtStatusTwo.Size = new System.Drawing.Size(110, 22);
                this.txtStatusTwo.TabIndex = 31;
				this.txtStatusTwo.Text = "";
				this.txtStatusTwo.MaxLength = 255;
                this.txtStatusTwo.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.txtStatusTwo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// grpbxCalibData
				// 
				this.grpbxCalibData.Controls.Add(this.dbgrdCalibData);
                // The calibration group sits at y 404, at the bottom of the Equipment tab, under
                // the additional data group that ends at 405.
                this.grpbxCalibData.Location = new System.Drawing.Point(16, 404);
                this.grpbxCalibData.Name = "grpbxCalibData";
                this.grpbxCalibData.Size = new System.Drawing.Size(816, 116);
                this.grpbxCalibData.TabIndex = 20;
                this.grpbxCalibData.TabStop = false;
                // As with grpbxDTCO, Visible is set to true and then overridden by Hide, so the
                // group starts hidden.
                this.grpbxCalibData.Visible = true;
                this.grpbxCalibData.Text = ResourceHandler.GetValue("VehicleDetails.CalibData", Globals.GetInstance().Culture);
                this.grpbxCalibData.Hide();
                this.grpbxCalibData.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));

                this.grpbxCalibData.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// dbgrdCalibData
				// 
                this.dbgrdCalibData.CaptionFont = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), 
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                // The calibration grid gets no DataMember and no DataSource here, so it starts
                // empty.
                this.dbgrdCalibData.CaptionVisible = false;
                this.dbgrdCalibData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdCalibData.Location = new System.Drawing.Point(10, 20);
                this.dbgrdCalibData.Name = "dbgrdCalibData";
                this.dbgrdCalibData.Size = new System.Drawing.Size(800, 90);
                this.dbgrdCalibData.TabIndex = 21;
                this.dbgrdCalibData.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), 
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.dbgrdCalibData.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.dbgrdCalibData.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
                // 
				// cboMeasuringRange
				// 
                this.cboMeasuringRange.Location = new System.Drawing.Point(254, 120);
                this.cboMeasuringRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                // MaxLength is set, but the DropDownList style means the user only picks from the
                // loaded entries.
                this.cboMeasuringRange.Name = "cboMeasuringRange*";
                this.cboMeasuringRange.Size = new System.Drawing.Size(168, 24);
                this.cboMeasuringRange.TabIndex = 16;
                this.cboMeasuringRange.MaxLength = 4;
                this.cboMeasuringRange.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cboMeasuringRange.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				
				// dsFillCombo is emptied again so the measuring range table holds only the rows
				// from the fill below.
				this.dsFillCombo.Clear();
				// The fill uses the "Application" parameter code read earlier and the
				// "MeasuringRange" category. Zero means success.
				iRetValue =	m_VehDetailsBO.FillMeasuringRangeCombo(strParamCode,"MeasuringRange",ref dsFillCombo);
				if(iRetValue == 0)
				{
					// Loading Combo by Language File method LDTCO
					for(int l_iIndex = 0;l_iIndex < dsFillCombo.Tables["kt_app_param_settings"].Rows.Count;l_iIndex ++)
					{
						// Same rules as the transport list: rows without a culture text are
						// skipped, and codes reported by IsParamInCombo are not added twice.
						if (ResourceHandler.GetValue("MeasuringRange."+dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString()
							,Globals.GetInstance().Culture)!="" )
						{
							if(!CommonFunctions.IsParamInCombo("MeasuringRange",
								dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString(),cboMeasuringRange))
							{
								cboMeasuringRange.Items.Add(ResourceHandler.GetValue("MeasuringRange."+dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString()
									,Globals.GetInstance().Culture));
								// For a row whose first column is X, the combo shows the text for
								// "MeasuringRange.X" and m_arrMeasuringRange maps that text back
								// to X.
								m_arrMeasuringRange.Add(ResourceHandler.GetValue("MeasuringRange."+dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString()
									,Globals.GetInstance().Culture),dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex].ItemArray[0].ToString());
							}
						}
					}
					//LDTCO: End
				}
				else
				{
					// A failed fill shows error -187, not the -186 used for transport type, chart
					// and tachograph, and leaves the combo empty.
					MessageBox.Show(ErrorHandler.GetErrorMessage(-187,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Information);
				}
                // 
				// llblMeasuringRange
				// 
                this.llblMeasuringRange.Location = new System.Drawing.Point(10, 120);
                this.llblMeasuringRange.Name = "llblMeasuringRange";
				this.llblMeasuringRange.AutoSize = true;
				this.llblMeasuringRange.TabIndex = 25;
				this.llblMeasuringRange.Text = ResourceHandler.GetValue("VehicleDetails.MeasuringRange", Globals.GetInstance().Culture);
                this.llblMeasuringRange.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.llblMeasuringRange.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblConsumptionRecording
				// 
                this.lblConsumptionRecording.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                // The consumption heading sits at (604, 24), above a column of radios at x 624:
                // none at y 48, two litres at 72 and five litres at 96, 24 apart.
                this.lblConsumptionRecording.Location = new System.Drawing.Point(604, 24);
                this.lblConsumptionRecording.Name = "lblConsumptionRecording";
                this.lblConsumptionRecording.Size = new System.Drawing.Size(160, 16);
                this.lblConsumptionRecording.TabIndex = 24;
				this.lblConsumptionRecording.Text = ResourceHandler.GetValue("VehicleDetails.ConsumptionRecord", Globals.GetInstance().Culture);
                this.lblConsumptionRecording.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// opt5Liters
				// 
                this.opt5Liters.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.opt5Liters.Location = new System.Drawing.Point(624, 96);
                this.opt5Liters.Name = "opt5Liters";
                this.opt5Liters.Size = new System.Drawing.Size(144, 24);
                this.opt5Liters.TabIndex = 19;
				this.opt5Liters.Text = ResourceHandler.GetValue("VehicleDetails.5Litres", Globals.GetInstance().Culture);
                this.opt5Liters.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// opt2Litres
				// 
                this.opt2Litres.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.opt2Litres.Location = new System.Drawing.Point(624, 72);
                this.opt2Litres.Name = "opt2Litres";
                this.opt2Litres.Size = new System.Drawing.Size(144, 24);
                this.opt2Litres.TabIndex = 18;
				this.opt2Litres.Text = ResourceHandler.GetValue("VehicleDetails.2Litres", Globals.GetInstance().Culture);
                this.opt2Litres.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// optNone
				// 
                this.optNone.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.optNone.Location = new System.Drawing.Point(624, 48);
                this.optNone.Name = "optNone";
                this.optNone.Size = new System.Drawing.Size(144, 24);
                this.optNone.TabIndex = 17;
				this.optNone.Text = ResourceHandler.GetValue("VehicleDetails.None", Globals.GetInstance().Culture);
                // optNone starts checked. Because the three radios are the only ones in
                // grpbxTachograph, checking either litre option clears it.
                this.optNone.Checked = true;
                this.optNone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// chk2DriverTco
				// 
                this.chk2DriverTco.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                // Tachograph group rows on the left: two-driver check box at y 24, then type at
                // 56, used chart at 88 and measuring range at 120, 32 apart, with their combos at
                // x 254.
                this.chk2DriverTco.Location = new System.Drawing.Point(10, 24);
                this.chk2DriverTco.Name = "chk2DriverTco";
                this.chk2DriverTco.Size = new System.Drawing.Size(252, 24);
                this.chk2DriverTco.TabIndex = 13;
				this.chk2DriverTco.Text = ResourceHandler.GetValue("VehicleDetails.2DriverTachograph", Globals.GetInstance().Culture);
                // The two-driver option starts ticked.
                this.chk2DriverTco.Checked = true;
                this.chk2DriverTco.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cboUsedTcoChart
				// 
                this.cboUsedTcoChart.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cboUsedTcoChart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboUsedTcoChart.ItemHeight = 16;
                this.cboUsedTcoChart.Location = new System.Drawing.Point(254, 88);
                this.cboUsedTcoChart.Name = "cboUsedTcoChart*";
                this.cboUsedTcoChart.Size = new System.Drawing.Size(168, 24);
                this.cboUsedTcoChart.TabIndex = 15;
                this.cboUsedTcoChart.MaxLength = 20;
                this.cboUsedTcoChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				// dsFillCombo is cleared once more before the chart specification fill, which
				// reads a different table than the two parameter fills.
				this.dsFillCombo.Clear();
				// The chart fill takes no parameter code. Zero means success; anything else shows
				// error -186 and leaves the list empty.
				iRetValue =	m_VehDetailsBO.FillChartSpecsCombo(ref dsFillCombo);
				if(iRetValue == 0)
				{
					// Every row is added: unlike the transport, measuring range and equipment
					// fills, there is no empty-text filter and no IsParamInCombo check.
					for(int l_iIndex = 0;l_iIndex < dsFillCombo.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows.Count;l_iIndex ++)
					{
						// Each item shows the culture text for "ChartType." plus
						// KF_CHART_SPEC_DESC.
						cboUsedTcoChart.Items.Add(ResourceHandler.GetValue(("ChartType."+
										dsFillCombo.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows[l_iIndex]["KF_CHART_SPEC_DESC"].ToString()),
										Globals.GetInstance().Culture));
						// The same culture text is the key, mapped to KF_CHART_SPEC_CODE. Two rows
						// with the same text would make Hashtable.Add throw and end construction.
						m_arrUsedTcoChart.Add(ResourceHandler.GetValue(("ChartType."+
										dsFillCombo.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows[l_iIndex]["KF_CHART_SPEC_DESC"].ToString()),
										Globals.GetInstance().Culture),
							dsFillCombo.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows[l_iIndex]["KF_CHART_SPEC_CODE"].ToString());
					}
				}
				else
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-186,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Information);
				}
                // 
				// cboTachographType
				// 
                this.cboTachographType.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.cboTachographType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboTachographType.ItemHeight = 16;
                this.cboTachographType.Location = new System.Drawing.Point(254, 56);
                this.cboTachographType.Name = "cboTachographType*";
                this.cboTachographType.Size = new System.Drawing.Size(168, 24);
                this.cboTachographType.TabIndex = 14;
                this.cboTachographType.MaxLength = 50;
                this.cboTachographType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				this.dsFillCombo.Clear();
				// Tachograph types come from their own query, still read from the table named
				// kt_app_param_settings, and success is again signalled by zero.
				iRetValue =	m_VehDetailsBO.FillTCOTypeCombo(ref dsFillCombo);
				if(iRetValue == 0)
				{
					for(int l_iIndex = 0;l_iIndex < dsFillCombo.Tables["kt_app_param_settings"].Rows.Count;l_iIndex ++)
					{
						// KF_TCO_TYPE is shown exactly as stored, without a resource lookup, and
						// m_arrTachographType maps that text to KF_TCO_ID. Repeated type texts
						// would make Add throw.
						cboTachographType.Items.Add(dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex]["KF_TCO_TYPE"].ToString());
						m_arrTachographType.Add(dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex]["KF_TCO_TYPE"].ToString(),
							dsFillCombo.Tables["kt_app_param_settings"].Rows[l_iIndex]["KF_TCO_ID"].ToString());
					}	
				}
				else
				{
					// A failed fill shows the same -186 message as the transport and chart lists.
					MessageBox.Show(ErrorHandler.GetErrorMessage(-186,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Information);
				}
                // 
				// lblUsedTcoChart
				// 
                this.lblUsedTcoChart.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblUsedTcoChart.Location = new System.Drawing.Point(10, 88);
                this.lblUsedTcoChart.Name = "lblUsedTcoChart";
				this.lblUsedTcoChart.AutoSize = true;
                this.lblUsedTcoChart.TabIndex = 17;
				this.lblUsedTcoChart.Text = ResourceHandler.GetValue("VehicleDetails.UsedTCOChart", Globals.GetInstance().Culture);
                this.lblUsedTcoChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// lblTachographType
				// 
                this.lblTachographType.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblTachographType.Location = new System.Drawing.Point(10, 56);
                this.lblTachographType.Name = "lblTachographType";
                this.lblTachographType.Size = new System.Drawing.Size(198, 24);
                this.lblTachographType.TabIndex = 16;
				this.lblTachographType.Text = ResourceHandler.GetValue("VehicleDetails.TachographType", Globals.GetInstance().Culture);
                this.lblTachographType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
				// cboEquipmentType
				// 
                this.cboEquipmentType.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                // DropDownList with an empty Text, so the equipment type has no selection until
                // one is made.
                this.cboEquipmentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cboEquipmentType.Location = new System.Drawing.Point(232, 256);
                this.cboEquipmentType.Name = "cboEquipmentType*";
                this.cboEquipmentType.Size = new System.Drawing.Size(208, 24);
                this.cboEquipmentType.TabIndex = 12;
				this.cboEquipmentType.Text = "";
                // The handler is wired while the combo is disabled. Disabling blocks the user, not
                // code, so selections made by code still run CboEquipmentTypeSelectedIndexChanged.
                this.cboEquipmentType.SelectedIndexChanged += new System.EventHandler(this.CboEquipmentTypeSelectedIndexChanged);
                this.cboEquipmentType.MaxLength = 50;
                this.cboEquipmentType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.cboEquipmentType.Enabled = false;
                 
				this.dsFillCombo.Clear();
				// A nonzero result shows error -453 and leaves the list empty; otherwise each row
				// of KT_EQUIPMENT_MASTER is a candidate item.
				int l_iEquipRetValue = m_VehDetailsBO.GetEquipmentType(ref dsFillCombo);
				if(l_iEquipRetValue != 0)
				{
					//Show Error Message
					MessageBox.Show(ErrorHandler.GetErrorMessage(-453,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
				}
				else
				{
					// Loading Combo by Language File method LDTCO - Start
					for(int l_iIndex = 0;l_iIndex < dsFillCombo.Tables["KT_EQUIPMENT_MASTER"].Rows.Count;l_iIndex ++)
					{
						// Rows are filtered the same way as transport types: no culture text for
						// "Equipment." plus the first column means no item.
						if (ResourceHandler.GetValue("Equipment."+dsFillCombo.Tables["KT_EQUIPMENT_MASTER"].Rows[l_iIndex].ItemArray[0].ToString()
							,Globals.GetInstance().Culture)!="" )
						{
							if(!CommonFunctions.IsParamInCombo("Equipment",
								dsFillCombo.Tables["KT_EQUIPMENT_MASTER"].Rows[l_iIndex].ItemArray[0].ToString(),cboEquipmentType))
							{
								cboEquipmentType.Items.Add(ResourceHandler.GetValue("Equipment."+dsFillCombo.Tables["KT_EQUIPMENT_MASTER"].Rows[l_iIndex].ItemArray[0].ToString()
									,Globals.GetInstance().Culture));
								// For a row whose first column is X, the combo shows the text for
								// "Equipment.X" and m_arrEquipmentType maps that text back to X.
								m_arrEquipmentType.Add(ResourceHandler.GetValue("Equipment."+dsFillCombo.Tables["KT_EQUIPMENT_MASTER"].Rows[l_iIndex].ItemArray[0].ToString()
									,Globals.GetInstance().Culture),dsFillCombo.Tables["KT_EQUIPMENT_MASTER"].Rows[l_iIndex].ItemArray[0].ToString());
							}
						}
					}
					//LDTCO:End
				}
                // 
				// lblEquipmentType
				// 
                this.lblEquipmentType.Location = new System.Drawing.Point(32, 256);
                // The label at (32, 256) pairs with cboEquipmentType at (232, 256); the comment
                // pair follows 30 pixels lower at y 286.
                this.lblEquipmentType.Name = "lblEquipmentType";
                this.lblEquipmentType.Size = new System.Drawing.Size(200, 24);
                this.lblEquipmentType.TabIndex = 0;
				this.lblEquipmentType.Text = ResourceHandler.GetValue("VehicleDetails.EquipmentType", Globals.GetInstance().Culture);
                this.lblEquipmentType.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblEquipmentType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// Panel Country Identifier
				//
                inpnlCountryIdentifier.Controls.Clear();
				// The country identifier panel is emptied and given only the site combo and its
				// label.
				inpnlCountryIdentifier.Controls.Add(this.cboSite);
				inpnlCountryIdentifier.Controls.Add(this.lblSite);
                // 
				// cboSite
				// 
                this.cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cboSite.Location = new System.Drawing.Point(522, 10);
                this.cboSite.Size = new System.Drawing.Size(132, 24);
                this.cboSite.Name = "cboSite";
                this.cboSite.TabIndex = 33;
                this.cboSite.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
                    (float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"])),
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                    ((System.Byte)(0)));
                this.cboSite.MaxLength = 50;
                //Select the Site Combo from the CountryIdentifier Panel
                m_strSiteID = appWindow.Globals.SiteCode;
				// The second FillSiteCombo call fills cboSite, reuses dsSite and overwrites
				// m_strSiteCode. A null result shows error -151 a second time, independently of
				// the first call.
				m_strSiteCode = DBGlobals.FillSiteCombo(this.cboSite, ref this.dsSite); 			
				if((dsSite == null) || (m_strSiteCode == null))
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-151,  Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture), 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Error);
				}

                // The site code from the host's globals is shown and the combo is locked, so the
                // site cannot be changed from this screen.
                this.cboSite.Text = m_strSiteID;
                this.cboSite.Enabled = false;
				this.lblSite.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["CountryIdentifier"]),
					(float)(System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["CountryIdentifier"])),
                    System.Drawing.FontStyle.Regular, 
                    System.Drawing.GraphicsUnit.Point, 
                    ((System.Byte)(0)));
                this.lblSite.Name = "lblSite";
                // The label starts at x 453 and is 69 wide, ending at 522 where cboSite begins.
                // With MiddleRight alignment its text ends right next to the combo.
                this.lblSite.Location = new System.Drawing.Point(453,13);
                this.lblSite.Size = new System.Drawing.Size(69, 17);
                this.lblSite.TabIndex = 0;
				this.lblSite.Text = ResourceHandler.GetValue("VehicleDetails.Site", Globals.GetInstance().Culture);
				this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				// The current site code is appended and Text is set again. A DropDownList can only
				// show text that matches an item, so this makes the code visible even if the fill
				// added no matching entry.
				this.cboSite.Items.Add(m_strSiteID);
				this.cboSite.Text = m_strSiteID;
				this.cboSite.Enabled = false;
				m_strSiteID = appWindow.Globals.SiteCode;
				// Only the form's own size, scaling base, caption and maximized state are set. Its
				// Controls collection receives nothing here; every visible control lives in the
				// host panels.
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(1028, 783);
				this.Name = "UIVehicleDetails";
				this.Text = "KISCAN";
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                // ResumeLayout(false) ends the suspensions without forcing a layout now; pending
                // layout happens at the next layout event.
                inpnlContentNavBar.ResumeLayout(false);
                inpnlContent.ResumeLayout(false);
                this.tbcVehGeneral.ResumeLayout(false);
                this.tbGeneral.ResumeLayout(false);
                this.grpbxSite.ResumeLayout(false);
                this.grpbxGeneral.ResumeLayout(false);
                this.tbEquipment.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdEquipment)).EndInit();
                this.grpbxTachograph.ResumeLayout(false);
                inpnlCountryIdentifier.ResumeLayout(false);
                this.ResumeLayout(false);

				

				// SetButtons and InitForAddChanges run only after every control exists and is
				// configured, so they can change enabled state and values without meeting null
				// controls.
				SetButtons();
				InitForAddChanges();

                
				// m_bResult is set to false after the screen is built.
				m_bResult = false;
				
				// The host window's callback and result listeners are pointed at this form's
				// ReceiveCallback and ResultedCallback, only after the controls exist.
				inAppWindow.CallbackListener = new CallbackDelegate(this.ReceiveCallback);
				inAppWindow.ResultListener = new ResultDelegate(this.ResultedCallback);
				
				// The Hint setting replaces the true default of m_bShowTooltip. SetToolTip runs
				// only when it converts to true.
				m_bShowTooltip = Convert.ToBoolean(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["Hint"]);

				if(m_bShowTooltip)
				{
					SetToolTip();
				}
				
				// Focus goes to the registration number box, which also has TabIndex 0 and opens
				// the tab order.
				txtRegistrationNo.Focus();
				// The global help context is set from the HelpTopics entry "MVD", so help opened
				// while this screen is showing uses that topic.
				Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().HelpContextId=Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().HelpTopics["MVD"]);
			}
            catch (Exception exp)
			{		
				// The catch shows one generic message no matter which step failed and does not
				// rethrow. The detail goes only to the log as the exception message.
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error); 
                // Only exp.Message is logged, not the stack trace, so the log records what failed
                // but not where in the constructor.
                Logger.GetInstance().Log("Error : " + exp.Message, "UIVehicleDetails", "UIVehicleDetails");
			}
		}
    }
}
