/*
 * Lists a driver's charts for one evaluation month and hosts an ActiveX chart control that
 * displays, enters, modifies, shifts, saves and deletes them. The main window gets the single
 * instance from GetInstance and then calls LoadChartDetailPanel or LoadChartEntryPanel, which move
 * this form's controls into the window's shared content, navigation and identifier panels. Site,
 * driver and month choices feed GetChartList, which fills the list from the business layer;
 * picking an item loads that chart into the control in whichever pane eSelectedAttribute names.
 * Before acting on the selected chart, most action handlers ask the business layer whether it was
 * deleted, and saving an existing chart compares last-modified times read before and after
 * editing. The last site, driver and month are kept in the shared session dictionary, so reloading
 * a panel restores them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using System.Threading;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UITachographChart.
	/// </summary>
    public class UITachographChart : System.Windows.Forms.Form
    {
        /// <summary>
        /// The mode the screen is in. Modes, Faults, Info, Audit and Centre name the pane shown
        /// when a chart is picked from the list. Addition is set whenever the entry panel is
        /// loaded, both for a new chart and for an existing one being modified, and it makes site
        /// and month changes keep the control visible. Modification is set by the modify handlers
        /// just before they load the entry panel, which then replaces it with Addition.
        /// </summary>
        private enum ChartAttributeDisplayed
        {
            Modes = 0,
            Faults = 1,
            Info = 2,
            Audit = 3,
            Centre = 4,
            Modification = 5,
            Addition = 6
        }

        #region Constructors   
        /// <summary>
        /// The shift most recently applied to the chart being edited. OnShiftChart subtracts it
        /// from the next entered value to get the relative change. It is reset from the stored
        /// shift when modification starts, on cancel of an existing chart and after a save.
        /// </summary>
        public int iPrevShift = 0;
        /// <summary>
        /// The stored shift read from the business layer. It is the starting value handed to the
        /// shift dialog, so the user sees the persisted shift rather than the running one.
        /// </summary>
        public int iDisplayVal = 0;
        /// <summary>
        /// The current pane. OnChartIDSelected switches on it to choose what to show for a newly
        /// picked chart, and site and month changes read it to decide whether the control stays
        /// visible.
        /// </summary>
        private ChartAttributeDisplayed eSelectedAttribute;
        /// <summary>
        /// Set to 1 when modification starts. ChangeDate reads it to carry editing over to the
        /// first chart of the new month; only ChangeDate clears it, when the new month has no
        /// charts.
        /// </summary>
        private int iModifyFlag = 0;
        /// <summary>
        /// Last-modified time of the edited chart, read when editing starts, on cancel and after
        /// each successful save. It is the baseline for the concurrency check in OnCommandSave; 0
        /// stands for no row found.
        /// </summary>
        private int LatestModifiedTimeOfChart = 0;
        /// <summary>
        /// The last-modified time read again at save time. OnCommandSave lets the save go ahead
        /// only when it equals LatestModifiedTimeOfChart.
        /// </summary>
        private int LatestModifiedTimeOfChartFinal = 0;
        /// <summary>
        /// True while the entry panel holds a new chart and false while it holds an existing one.
        /// Cancel and save run their deletion, modification-time and shift checks only when it is
        /// false.
        /// </summary>
        bool bNeworOld = true;
        /// <summary>
        /// Code of the existing chart loaded into the entry panel. It is separate from
        /// m_iChartCode, which tracks the chart last loaded from the list; cancel and save use this
        /// one.
        /// </summary>
        int iChartCode = 0;

        /// <summary>
        /// The single live instance, replaced by each GetInstance call and returned by ObjectState.
        /// </summary>
        private static UITachographChart m_ObjReference;     
        /// <summary>
        /// Charts of the selected driver for the evaluation month, as last loaded by GetChartList.
        /// The field is static, so every instance shares it; OnChartIDSelected and SelectChart look
        /// chart codes up in it.
        /// </summary>
        private static VOChart[] m_ObjChartArr = null;
        /// <summary>
        /// Drivers of the current site. OnDriverSelected and SelectDriver index it by combo
        /// position, so its order must match the order in which the driver combo is filled.
        /// </summary>
        private static VODriverTag[] m_ObjDriverArr = null;
        /// <summary>
        /// Sites returned by the business layer in the order chosen by the site display setting.
        /// OnSiteSelected and SelectSite index it by combo position.
        /// </summary>
        private static VOSiteTag[] m_ObjSiteArr = null;
        /// <summary>
        /// Business-layer object created in the constructor and shared for list loading, card
        /// status and shift lookups. Deletion and modification-time checks create their own
        /// instances instead.
        /// </summary>
        private static BOTachograph m_ObjTachographBO = null;
        /// <summary>
        /// Scratch flag used only inside ReceiveCallback; it is set from the Save button's state
        /// and cleared before the save prompt.
        /// </summary>
        private static bool m_bDirty = false;
        /// <summary>
        /// Text of the chart analyser state label. It is assigned only when the reader type is 1 or
        /// 17, so for other reader types the label keeps whatever this field already held.
        /// </summary>
        private string strCAState;

        /// <summary>
        /// Only one instance of this screen is kept. Any previous instance is disposed before a new
        /// one is created, so callers must not hold on to an older reference.
        /// </summary>
        public static UITachographChart GetInstance(bool bFromMainMenu)
        {
            // The previous form is disposed so its hosted chart control and other components are
            // released before the replacement is built.
            if(m_ObjReference != null )
            {
                m_ObjReference.Dispose();
            }
            m_ObjReference = new UITachographChart(bFromMainMenu);

            return m_ObjReference;               
        }
       
        /// <summary>
        /// The main window and its three shared panels, captured by the panel loaders. Later
        /// handlers such as Back, modify and the month change reuse them to rebuild the layout in
        /// the same panels.
        /// </summary>
        private MainWindow              m_AppWindow;       
        private Panel                   m_NavigationPanel;
        private Panel                   m_CountryIdentifier;
        private Panel                   m_ContentPanel;
        private System.Windows.Forms.ListView lstChartList;
        /// <summary>
        /// Sorter attached to the chart list. OnChartlistSorted changes its column, data type and
        /// direction before each sort.
        /// </summary>
        private ColumnSorter            m_ChartListColumnSorter = new ColumnSorter();
        /// <summary>
        /// First day of the evaluation month at midnight. GetChartList passes it to the business
        /// layer, and it is formatted into the control's EvaluationDate.
        /// </summary>
        private DateTime                m_EvaluationPeriod;
       
        /// <summary>
        /// Starts as an empty chart and is replaced by the matching element of m_ObjChartArr when a
        /// chart is picked. Every action handler reads its ChartCode, and list reloads write -1
        /// into it.
        /// </summary>
        private VOChart					m_ObjSelectedChart;
        /// <summary>
        /// Driver whose charts are listed. GetChartList overwrites its DriverCode from
        /// m_strDriverCode before querying, and the entry panel hands that code to the control.
        /// </summary>
        private VODriverTag				m_ObjSelectedDriver;  
        private VOSiteTag               m_ObjSelectedSite;       
        private Globals                 m_ObjAppGlobals;        
        private DBGlobals                m_ObjDBGlobals;
        /// <summary>
        /// Combo index of the current site, refreshed by GetSiteList and OnSiteSelected.
        /// </summary>
        private int						m_CurrentSiteIndex;        
        /// <summary>
        /// Set true by both panel loaders and false by SelectChart when it opens a chart directly.
        /// </summary>
        private bool                    m_bFromMainMenu;       
        /// <summary>
        /// Site and driver codes as strings, returned by the combo fill and selection helpers. They
        /// are converted to numbers wherever the control or the business layer needs them.
        /// </summary>
        private string                  m_strSiteCode;          
        private string                  m_strDriverCode;
        private System.Windows.Forms.ImageList imgChartDisplay;
        #endregion Constructors

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call, not during
        /// finalisation; the base call then disposes the form and the controls it still contains.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Tooltip on the chart list as a whole. It is blanked on mouse entry and on each reload,
        /// so only the per-item tooltips set on mouse move show.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Data sets behind the site and driver combos. The selection helpers use them to map the
        /// chosen combo entry back to a code.
        /// </summary>
        private DataSet                 m_SiteDS;
        private DataSet                 m_DriverDS;
        /// <summary>
        /// Log file opened in the constructor. SetDeviceState and ReceiveCallback close it, and
        /// nothing shown here reopens it.
        /// </summary>
        private TCOLogger               m_TLogger;
        /// <summary>
        /// Outcome of the last save attempt, returned to the main window by ResultedCallback.
        /// </summary>
        bool                            m_bResult = false;        
        /// <summary>
        /// Tooltip texts for the four list icons, loaded at the end of the constructor. They follow
        /// image indices 0 to 3 in lstChartList_MouseMove.
        /// </summary>
        private string					strToolTip1 = null;
        private string					strToolTip2 = null;
        private string					strToolTip3 = null;
        private string					strToolTip4 = null;
        /// <summary>
        /// Code of the chart last loaded from the list. OnChartIDSelected reloads only when a
        /// different code is picked, and setting it to 0 forces the next pick to reload.
        /// </summary>
        private int	m_iChartCode = 0;

        /// <summary>
        /// Setup order matters: InitializeComponent must run first because it creates the list and
        /// the chart control used below, and the control gets its language file, user identity and
        /// database connection before SetupClient is called.
        /// </summary>
        public UITachographChart( bool bFromMainMenu )
        {
            m_bFromMainMenu = bFromMainMenu;
            InitializeComponent();

            float iWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            float iHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            // The list is scaled relative to an 800x600 design size. For example, at 1024x768 it
            // is scaled by 1.28 in both directions.
            lstChartList.Scale(new System.Drawing.SizeF((float)(iWidth/800f),(float)(iHeight/600f)));

            // Any failure in setup is logged and the form is still returned, with only the steps
            // before the failure applied.
            try
            {
                Cursor hcurPrevCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // The constructor sets the mode to Addition, so the chart list is not loaded here;
                // the panel loaders choose the real mode.
                eSelectedAttribute = ChartAttributeDisplayed.Addition;
                
                m_ObjAppGlobals = Globals.GetInstance();
                m_ObjDBGlobals = new DBGlobals();
				
				// Make the Resource Path dynamic
				string strResourcePath = RegistryHandler.ReadValueLM("ResourcePath","SOFTWARE\\QUARIREX\\TISOffice\\Common");
				string strLanguageFileName = RegistryHandler.ReadValueLM("LanguageFileName","SOFTWARE\\QUARIREX\\TISOffice\\Common");
				string strCulture =  m_ObjAppGlobals.Culture;
                string strLanguageFile = strResourcePath + "\\" + strLanguageFileName + "."+ strCulture + ".txt";
                // The control is given the language file for the current culture before it is set
                // up; LoadLanguageFile repeats this on every panel load.
                axSVChartControl.SetLanguageFile(strLanguageFile);

                string strLogPath = RegistryHandler.ReadValueLM("LogFilePath","SOFTWARE\\QUARIREX\\TISOffice\\Common");
				string strLogFileSize = RegistryHandler.ReadValueLM("LogFileSize","SOFTWARE\\QUARIREX\\TISOffice\\Common");
                m_TLogger = new TCOLogger();
                // The log size is read as text and converted to an unsigned number, so a
                // non-numeric registry value throws here and the catch skips everything after it.
                m_TLogger.Create(strLogPath + "\\Tachograph.log", System.Convert.ToUInt32(strLogFileSize));
               
                // Get the database details of the account
                DBConn.AccountId = Globals.AccountId;
                DBConn.DBDetails oDBDetails = new DBConn.DBDetails();
                // The account's connection details are filled in through a ref parameter and then
                // handed to the control, which opens its own database connection with them.
                DBConn.GetInstance().GetDBValues(Globals.AccountId, ref oDBDetails);
                string sDatabase = oDBDetails.m_strDBCatalog;
                string sDBServerName = oDBDetails.m_strDBServer;
                string sDBUser = oDBDetails.m_strDBUser;
                string sDBPassowrd = oDBDetails.m_strDBPassword;

                 // User category, operator, user and account are pushed to the control before
                 // InitDBInstance; both panel loaders push them again each time they run.
                 axSVChartControl.UserCategory = Globals.UserCategory;
                axSVChartControl.Operator = Convert.ToInt32(Globals.OperCode);                           
                axSVChartControl.SetUser(Globals.UserCode);
                axSVChartControl.CompanyAccount = Convert.ToInt32(Globals.AccountId);
                axSVChartControl.InitDBInstance(sDBServerName,sDatabase,sDBUser, sDBPassowrd);


                m_ObjSelectedChart   = new VOChart();
                m_ObjSelectedDriver  = new VODriverTag();
                m_ObjSelectedSite  = new VOSiteTag();
                m_ObjTachographBO    = new BOTachograph();
                m_CurrentSiteIndex   = 0;
               
                // Load the last selected evaluation period
                if (( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] != null ) &&
                    ( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ].ToString().Trim().Length > 0 ))
                {
                    txtEvaluationMonth.Text = Convert.ToString( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] );
                }
                else
                {
                    // With no stored month, the text is the localised name of the current month, a
                    // comma and a space, then the current year. It is also stored in the session
                    // so later loads reuse it.
                    txtEvaluationMonth.Text = ResourceHandler.GetValue( "EvaluationMonth." + CommonFunctions.GetMonthName(DateTime.Now.Month), Globals.GetInstance().Culture ) +
                        ", " + DateTime.Now.Year;
                    Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] = txtEvaluationMonth.Text;
                }
                // The month text is parsed back into a date, so whatever text is stored must be in
                // a form MonthYearToDate accepts.
                m_EvaluationPeriod = CommonFunctions.MonthYearToDate( txtEvaluationMonth.Text );
				
				// Fills the site array and the site combo before the evaluation date and client
				// setup are sent to the control.
				GetSiteList();

                // Setup the control to display the evaluation date
                string sDate = string.Format("{0}-{1}-{2}", m_EvaluationPeriod.Year, m_EvaluationPeriod.Month, m_EvaluationPeriod.Day);
                // Month and day are not zero-padded: month 3, day 1 gives the year followed by
                // -3-1.
                axSVChartControl.EvaluationDate = sDate;
                axSVChartControl.Operator = Convert.ToInt32(Globals.OperCode);     
                // SetupClient is called after the evaluation date and operator code have been set.
                axSVChartControl.SetupClient();
                
                // Find first usage date and add the licensed number of days to it
                DateTime dtUsageDate = m_EvaluationPeriod;
                DataSet objDSet = new DataSet();
                BOLogin objBOLogin =  new BOLogin();
                // A return value other than 0 leaves the usage date at the evaluation period.
                int iRetVal = objBOLogin.GetAllKeyDetails(out objDSet);
                if (iRetVal == 0)
                {
                    // Only the first KT_MODULE row is read; the table is expected to have at least
                    // one row whenever the call returns 0.
                    int iDuration = Convert.ToInt32(objDSet.Tables["KT_MODULE"].Rows[0]["KF_DURATION"]);
                    DateTime dtStartDate = Convert.ToDateTime(objDSet.Tables["KT_MODULE"].Rows[0]["KF_USAGE_START_DATE"]);
                    // Example: a duration of 30 and a start on day 1 of a 31-day month give a
                    // usage date of day 31 of the same month.
                    dtStartDate = dtStartDate.AddDays(Convert.ToDouble(iDuration));
                    dtUsageDate = dtStartDate;
                }

                string sUsageDate = string.Format("{0}-{1}-{2}", dtUsageDate.Year, dtUsageDate.Month, dtUsageDate.Day);
                axSVChartControl.UsageDate = sUsageDate;

                // These settings replace the designer's small-icon view with a details view with
                // gridlines and full-row selection.
                lstChartList.View				= System.Windows.Forms.View.Details;
                lstChartList.LabelEdit			= false;
                lstChartList.AllowColumnReorder = true; 
                lstChartList.CheckBoxes			= false;
                lstChartList.FullRowSelect		= true;
                lstChartList.GridLines			= true;
                lstChartList.Sorting			= System.Windows.Forms.SortOrder.Ascending;
                lstChartList.Enabled			= true;
                lstChartList.Visible			= true;
                lstChartList.Font				= new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point,((System.Byte)(0)));                               
                // The date and time columns share the list width with small adjustments. For
                // example, a width of 185 gives 185/2 = 92, so the date column is 94 pixels and
                // the time column 86.
                lstChartList.Columns.Add(ResourceHandler.GetValue("TCO.IDS_LIST_DATE", Globals.GetInstance().Culture), (lstChartList.Width/2) + 2, System.Windows.Forms.HorizontalAlignment.Left);                
                lstChartList.Columns.Add(ResourceHandler.GetValue("TCO.IDS_LIST_TIME", Globals.GetInstance().Culture), (lstChartList.Width/2) - 6, System.Windows.Forms.HorizontalAlignment.Left);                
                // This zero-width column holds the chart code without showing it.
                lstChartList.Columns.Add("ChartCode", 0, System.Windows.Forms.HorizontalAlignment.Left);                
                // The list starts sorted by date in ascending order; OnChartlistSorted flips the
                // direction on each header click.
                m_ChartListColumnSorter.ColumnIndex     = 0;
                m_ChartListColumnSorter.SortingOrder    = System.Windows.Forms.SortOrder.Ascending;
                m_ChartListColumnSorter.DataType        = typeof(System.DateTime);
                lstChartList.ListViewItemSorter		    = m_ChartListColumnSorter;           
                // The list stays hidden until GetChartList fills it and shows it.
                lstChartList.Hide();
                
                lblCOMPortNo.Text = " ";

                lblChartAnalyserState.Text = strCAState;
                lblChartAnalyserState.Image = new Bitmap(Globals.GetInstance().IconLocation + "Red.jpg");
                
                if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
                {
                    txtEvaluationMonth.Text = Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString();
                }

                // These positions replace the designer layout of the identifier strip, placing
                // month, driver and site from left to right.
                this.lblEvaluationMonth.Location = new System.Drawing.Point (0, 11);
                this.lblEvaluationMonth.Size = new System.Drawing.Size (113, 17);
                this.txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
                this.txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
                this.cmdEvaluationMonth.Location = new System.Drawing.Point(222, 10);
                this.cmdEvaluationMonth.Size = new System.Drawing.Size(24, 23);

                this.lblDriver.Location = new System.Drawing.Point (247, 13);
                this.lblDriver.Size = new System.Drawing.Size (78, 17);
                this.lblDriver.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cbxDriverList.Location = new System.Drawing.Point(325, 11);
                this.cbxDriverList.Size = new System.Drawing.Size(127, 24);
                this.lblSite.Location = new System.Drawing.Point (453, 13);
                this.lblSite.Size = new System.Drawing.Size (69, 17);
                this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cbxSiteList.Location = new System.Drawing.Point(522, 10);
                this.cbxSiteList.Size = new System.Drawing.Size(132, 24);
                // Every chart action button starts disabled because no chart is selected yet; only
                // Back is usable.
                this.cmdModes.Enabled = false;
                this.cmdChart.Enabled = false;
                this.cmdFault.Enabled = false;
                this.cmdInfo.Enabled = false;
                this.cmdAudit.Enabled = false;
                this.cmdDelete.Enabled = false;
                this.cmdModify.Enabled = false;
                this.cmdBack.Enabled = true;
                
                if (eSelectedAttribute != ChartAttributeDisplayed.Addition)
                {
                    GetChartList();
                }
                Cursor.Current = hcurPrevCursor;

                // The four icon tooltip texts are loaded last, after the list and the buttons are
                // set up.
                strToolTip1 = ResourceHandler.GetValue("TcoDO.IconToolTip0", Globals.GetInstance().Culture);
                strToolTip2 = ResourceHandler.GetValue("TcoDO.IconToolTip1", Globals.GetInstance().Culture);
                strToolTip3 = ResourceHandler.GetValue("TcoDO.IconToolTip2", Globals.GetInstance().Culture);
                strToolTip4 = ResourceHandler.GetValue("TcoDO.IconToolTip3", Globals.GetInstance().Culture);
        }
            catch (System.Exception eUiException)
            {
				// Log the exception and continue
                Logger.GetInstance().Log(eUiException.Message, "UITachographChart::UITachographChart", this.GetType().ToString());
            }
        }

		#region Initialise Components
        private AxSVCHARTCONTROLLib.AxSVChartControl axSVChartControl;
        internal System.Windows.Forms.Button cmdModes;
        internal System.Windows.Forms.Button cmdInfo;
        internal System.Windows.Forms.Button cmdChart;
        internal System.Windows.Forms.Button cmdDelete;
        internal System.Windows.Forms.Button cmdModify;
        internal System.Windows.Forms.Button cmdAudit;
        internal System.Windows.Forms.Button cmdFault;
        private System.Windows.Forms.Panel pnlCountryIdentifier;
        private System.Windows.Forms.ComboBox cbxSiteList;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.ComboBox cbxDriverList;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.Button cmdEvaluationMonth;
        private System.Windows.Forms.TextBox txtEvaluationMonth;
        private System.Windows.Forms.Label lblEvaluationMonth;
        private System.Windows.Forms.Panel pnlContentNavigationTCODetails;
        private System.Windows.Forms.Panel pnlContentNavigationTCONew;
        internal System.Windows.Forms.Button cmdSave;
        internal System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblChartAnalyserState;
        private System.Windows.Forms.Label lblCOMPortNo;
        internal System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.Button cmdShiftChart;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Designer-built layout. The constructor and the panel loaders replace several of these
        /// positions, sizes and texts at run time and move the controls into the main window's
        /// panels, while the event handlers wired here stay in effect.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UITachographChart));
            this.lstChartList = new System.Windows.Forms.ListView();
            this.pnlContentNavigationTCODetails = new System.Windows.Forms.Panel();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdModify = new System.Windows.Forms.Button();
            this.cmdAudit = new System.Windows.Forms.Button();
            this.cmdFault = new System.Windows.Forms.Button();
            this.cmdChart = new System.Windows.Forms.Button();
            this.cmdInfo = new System.Windows.Forms.Button();
            this.cmdModes = new System.Windows.Forms.Button();
            this.cmdBack = new System.Windows.Forms.Button();
            this.pnlCountryIdentifier = new System.Windows.Forms.Panel();
            this.cbxSiteList = new System.Windows.Forms.ComboBox();
            this.lblSite = new System.Windows.Forms.Label();
            this.cbxDriverList = new System.Windows.Forms.ComboBox();
            this.lblDriver = new System.Windows.Forms.Label();
            this.cmdEvaluationMonth = new System.Windows.Forms.Button();
            this.txtEvaluationMonth = new System.Windows.Forms.TextBox();
            this.lblEvaluationMonth = new System.Windows.Forms.Label();
            this.pnlContentNavigationTCONew = new System.Windows.Forms.Panel();
            this.lblCOMPortNo = new System.Windows.Forms.Label();
            this.lblChartAnalyserState = new System.Windows.Forms.Label();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdShiftChart = new System.Windows.Forms.Button();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.axSVChartControl = new AxSVCHARTCONTROLLib.AxSVChartControl();
            this.pnlContentNavigationTCODetails.SuspendLayout();
            this.pnlCountryIdentifier.SuspendLayout();
            this.pnlContentNavigationTCONew.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axSVChartControl)).BeginInit();
            this.SuspendLayout();
            // 
            // lstChartList
            // 
            this.lstChartList.FullRowSelect = true;
            this.lstChartList.GridLines = true;
            this.lstChartList.HideSelection = false;
            this.lstChartList.Location = new System.Drawing.Point(10, 13);
            this.lstChartList.MultiSelect = false;
            this.lstChartList.Name = "lstChartList";
            this.lstChartList.Size = new System.Drawing.Size(185, 378);
            this.lstChartList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstChartList.TabIndex = 4;
            this.lstChartList.UseCompatibleStateImageBehavior = false;
            this.lstChartList.View = System.Windows.Forms.View.SmallIcon;
            this.lstChartList.SelectedIndexChanged += new System.EventHandler(this.OnChartIDSelected);
            this.lstChartList.MouseEnter += new System.EventHandler(this.lstChartList_MouseEnter);
            this.lstChartList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnChartlistSorted);
            this.lstChartList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstChartList_MouseMove);
            // 
            // pnlContentNavigationTCODetails
            // 
            this.pnlContentNavigationTCODetails.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdDelete);
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdModify);
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdAudit);
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdFault);
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdChart);
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdInfo);
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdModes);
            this.pnlContentNavigationTCODetails.Controls.Add(this.cmdBack);
            this.pnlContentNavigationTCODetails.Location = new System.Drawing.Point(1, 440);
            this.pnlContentNavigationTCODetails.Name = "pnlContentNavigationTCODetails";
            this.pnlContentNavigationTCODetails.Size = new System.Drawing.Size(665, 54);
            this.pnlContentNavigationTCODetails.TabIndex = 5;
            // 
            // cmdDelete
            // 
            this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdDelete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdDelete.Location = new System.Drawing.Point(534, 7);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(69, 40);
            this.cmdDelete.TabIndex = 10;
            this.cmdDelete.Text = "&Delete";
            this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdDelete.UseVisualStyleBackColor = false;
            this.cmdDelete.Click += new System.EventHandler(this.OnCommandDeleteChart);
            // 
            // cmdModify
            // 
            this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdModify.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdModify.Location = new System.Drawing.Point(459, 7);
            this.cmdModify.Name = "cmdModify";
            this.cmdModify.Size = new System.Drawing.Size(69, 40);
            this.cmdModify.TabIndex = 9;
            this.cmdModify.Text = "Modif&y";
            this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdModify.UseVisualStyleBackColor = false;
            this.cmdModify.Click += new System.EventHandler(this.OnCommandModifyChart);
            // 
            // cmdAudit
            // 
            this.cmdAudit.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdAudit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdAudit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdAudit.Location = new System.Drawing.Point(384, 7);
            this.cmdAudit.Name = "cmdAudit";
            this.cmdAudit.Size = new System.Drawing.Size(69, 40);
            this.cmdAudit.TabIndex = 8;
            this.cmdAudit.Text = "&Audit";
            this.cmdAudit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdAudit.UseVisualStyleBackColor = false;
            this.cmdAudit.Click += new System.EventHandler(this.OnCommandAuditChart);
            // 
            // cmdFault
            // 
            this.cmdFault.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdFault.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdFault.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdFault.Location = new System.Drawing.Point(309, 7);
            this.cmdFault.Name = "cmdFault";
            this.cmdFault.Size = new System.Drawing.Size(69, 40);
            this.cmdFault.TabIndex = 7;
            this.cmdFault.Text = "&Ev./Fault";
            this.cmdFault.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdFault.UseVisualStyleBackColor = false;
            this.cmdFault.Click += new System.EventHandler(this.OnCommandChartFaults);
            // 
            // cmdChart
            // 
            this.cmdChart.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdChart.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdChart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdChart.Location = new System.Drawing.Point(234, 7);
            this.cmdChart.Name = "cmdChart";
            this.cmdChart.Size = new System.Drawing.Size(69, 40);
            this.cmdChart.TabIndex = 6;
            this.cmdChart.Text = "&Chart";
            this.cmdChart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdChart.UseVisualStyleBackColor = false;
            this.cmdChart.Click += new System.EventHandler(this.OnCommandChart);
            // 
            // cmdInfo
            // 
            this.cmdInfo.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdInfo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdInfo.Location = new System.Drawing.Point(159, 7);
            this.cmdInfo.Name = "cmdInfo";
            this.cmdInfo.Size = new System.Drawing.Size(69, 40);
            this.cmdInfo.TabIndex = 5;
            this.cmdInfo.Text = "&Info";
            this.cmdInfo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdInfo.UseVisualStyleBackColor = false;
            this.cmdInfo.Click += new System.EventHandler(this.OnCommandChartInfo);
            // 
            // cmdModes
            // 
            this.cmdModes.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdModes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdModes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdModes.Location = new System.Drawing.Point(84, 7);
            this.cmdModes.Name = "cmdModes";
            this.cmdModes.Size = new System.Drawing.Size(69, 40);
            this.cmdModes.TabIndex = 4;
            this.cmdModes.Text = "&Modes";
            this.cmdModes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdModes.UseVisualStyleBackColor = false;
            this.cmdModes.Click += new System.EventHandler(this.OnCommandChartModes);
            // 
            // cmdBack
            // 
            this.cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdBack.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdBack.Location = new System.Drawing.Point(7, 7);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(69, 40);
            this.cmdBack.TabIndex = 3;
            this.cmdBack.Text = "&Back";
            this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdBack.UseVisualStyleBackColor = false;
            this.cmdBack.Click += new System.EventHandler(this.OnCommandBackCancel);
            // 
            // pnlCountryIdentifier
            // 
            this.pnlCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(204)), ((System.Byte)(204)));
            this.pnlCountryIdentifier.Controls.Add(this.cbxSiteList);
            this.pnlCountryIdentifier.Controls.Add(this.lblSite);
            this.pnlCountryIdentifier.Controls.Add(this.cbxDriverList);
            this.pnlCountryIdentifier.Controls.Add(this.lblDriver);
            this.pnlCountryIdentifier.Controls.Add(this.cmdEvaluationMonth);
            this.pnlCountryIdentifier.Controls.Add(this.txtEvaluationMonth);
            this.pnlCountryIdentifier.Controls.Add(this.lblEvaluationMonth);
            this.pnlCountryIdentifier.Location = new System.Drawing.Point(2, 497);
            this.pnlCountryIdentifier.Name = "pnlCountryIdentifier";
            this.pnlCountryIdentifier.Size = new System.Drawing.Size (664, 36);
            this.pnlCountryIdentifier.TabIndex = 6;
            // 
            // cbxSiteList
            // 
            this.cbxSiteList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSiteList.Location = new System.Drawing.Point(491, 7);
            this.cbxSiteList.Name = "cbxSiteList";
            this.cbxSiteList.Size = new System.Drawing.Size(115, 21);
            this.cbxSiteList.TabIndex = 6;
            this.cbxSiteList.SelectedIndexChanged += new System.EventHandler(this.OnSiteSelected);
            // 
            // lblSite
            // 
            this.lblSite.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSite.Location = new System.Drawing.Point(449, 8);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(42, 23);
            this.lblSite.TabIndex = 5;
            this.lblSite.Text = "Site";
            this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxDriverList
            // 
            this.cbxDriverList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDriverList.Location = new System.Drawing.Point(331, 8);
            this.cbxDriverList.Name = "cbxDriverList";
            this.cbxDriverList.Size = new System.Drawing.Size(111, 21);
            this.cbxDriverList.TabIndex = 4;
            this.cbxDriverList.SelectedIndexChanged += new System.EventHandler(this.OnDriverSelected);
            this.cbxDriverList.DropDown += new EventHandler(cbxDriverList_DropDown);
            // 
            // lblDriver
            // 
            this.lblDriver.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDriver.Location = new System.Drawing.Point(266, 8);
            this.lblDriver.Name = "lblDriver";
            this.lblDriver.Size = new System.Drawing.Size(62, 23);
            this.lblDriver.TabIndex = 3;
            this.lblDriver.Text = "Driver";
            this.lblDriver.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmdEvaluationMonth
            // 
            this.cmdEvaluationMonth.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEvaluationMonth.Location = new System.Drawing.Point(230, 9);
            this.cmdEvaluationMonth.Name = "cmdEvaluationMonth";
            this.cmdEvaluationMonth.Size = new System.Drawing.Size(25, 23);
            this.cmdEvaluationMonth.TabIndex = 2;
            this.cmdEvaluationMonth.UseVisualStyleBackColor = false;
            this.cmdEvaluationMonth.Click += new System.EventHandler(this.OnCommandEvaluationMonth);
            // 
            // txtEvaluationMonth
            // 
            this.txtEvaluationMonth.Location = new System.Drawing.Point(121, 8);
            this.txtEvaluationMonth.Name = "txtEvaluationMonth";
            this.txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
            this.txtEvaluationMonth.TabIndex = 1;
            this.txtEvaluationMonth.Text = "March, 2004";
            this.txtEvaluationMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditEvaluationMonth);
            // 
            // lblEvaluationMonth
            // 
            this.lblEvaluationMonth.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblEvaluationMonth.Location = new System.Drawing.Point(1, 8);
            this.lblEvaluationMonth.Name = "lblEvaluationMonth";
            this.lblEvaluationMonth.Size = new System.Drawing.Size(118, 16);
            this.lblEvaluationMonth.TabIndex = 0;
            this.lblEvaluationMonth.Text = "Evaluation Month";
            this.lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlContentNavigationTCONew
            // 
            this.pnlContentNavigationTCONew.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.pnlContentNavigationTCONew.Controls.Add(this.lblCOMPortNo);
            this.pnlContentNavigationTCONew.Controls.Add(this.lblChartAnalyserState);
            this.pnlContentNavigationTCONew.Controls.Add(this.cmdSave);
            this.pnlContentNavigationTCONew.Controls.Add(this.cmdCancel);
            this.pnlContentNavigationTCONew.Controls.Add(this.cmdShiftChart);
            this.pnlContentNavigationTCONew.Location = new System.Drawing.Point(3, 539);
            this.pnlContentNavigationTCONew.Name = "pnlContentNavigationTCONew";
            this.pnlContentNavigationTCONew.Size = new System.Drawing.Size(665, 54);
            this.pnlContentNavigationTCONew.TabIndex = 27;
            // 
            // lblCOMPortNo
            // 
            this.lblCOMPortNo.BackColor = System.Drawing.SystemColors.Control;
            this.lblCOMPortNo.Location = new System.Drawing.Point(556, 7);
            this.lblCOMPortNo.Name = "lblCOMPortNo";
            this.lblCOMPortNo.Size = new System.Drawing.Size(52, 40);
            this.lblCOMPortNo.TabIndex = 6;
            this.lblCOMPortNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCOMPortNo.Visible = false;
            // 
            // lblChartAnalyserState
            // 
            this.lblChartAnalyserState.BackColor = System.Drawing.SystemColors.Control;
            this.lblChartAnalyserState.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblChartAnalyserState.Location = new System.Drawing.Point(370, 7);
            this.lblChartAnalyserState.Name = "lblChartAnalyserState";
            this.lblChartAnalyserState.Size = new System.Drawing.Size(186, 40);
            this.lblChartAnalyserState.TabIndex = 4;
            this.lblChartAnalyserState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblChartAnalyserState.Visible = false;
            // 
            // cmdSave
            // 
            this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdSave.Location = new System.Drawing.Point(8, 7);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(68, 40);
            this.cmdSave.TabIndex = 2;
            this.cmdSave.Text = "&Save";
            this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdSave.UseVisualStyleBackColor = false;
            this.cmdSave.Click += new System.EventHandler(this.OnCommandSave);
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdCancel.Location = new System.Drawing.Point(80, 7);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(68, 40);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.OnCommandCancel);
            // 
            // cmdShiftChart
            // 
            this.cmdShiftChart.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdShiftChart.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdShiftChart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdShiftChart.Location = new System.Drawing.Point(152, 7);
            this.cmdShiftChart.Name = "cmdShiftChart";
            this.cmdShiftChart.Size = new System.Drawing.Size(88, 40);
            this.cmdShiftChart.TabIndex = 7;
            this.cmdShiftChart.Text = "Shift Chart";
            this.cmdShiftChart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdShiftChart.UseVisualStyleBackColor = false;
            this.cmdShiftChart.Visible = false;
            this.cmdShiftChart.Click += new System.EventHandler(this.OnShiftChart);
            // 
            // axSVChartControl
            // 
            this.axSVChartControl.Enabled = true;
            this.axSVChartControl.Location = new System.Drawing.Point(232, 14);
            this.axSVChartControl.Name = "axSVChartControl";
            this.axSVChartControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSVChartControl.OcxState")));
            this.axSVChartControl.Size = new System.Drawing.Size(597, 411);
            this.axSVChartControl.TabIndex = 28;
            this.axSVChartControl.ChartAnalyzer += new AxSVCHARTCONTROLLib._DSVChartControlEvents_ChartAnalyzerEventHandler(this.AxEventChartAnalyzer);
            this.axSVChartControl.ControlError += new AxSVCHARTCONTROLLib._DSVChartControlEvents_ControlErrorEventHandler(this.AxControlError);
            this.axSVChartControl.ChartDeleted += new System.EventHandler(this.AxChartDeleted);
            // 
            // UITachographChart
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1028, 606);
            this.Controls.Add(this.axSVChartControl);
            this.Controls.Add(this.pnlContentNavigationTCONew);
            this.Controls.Add(this.pnlCountryIdentifier);
            this.Controls.Add(this.pnlContentNavigationTCODetails);
            this.Controls.Add(this.lstChartList);
            this.Name = "UITachographChart";
            this.Text = "UIChartDetails";
            this.Load += new System.EventHandler(this.UITachographChart_Load);
            this.pnlContentNavigationTCODetails.ResumeLayout(false);
            this.pnlCountryIdentifier.ResumeLayout(false);
            this.pnlCountryIdentifier.PerformLayout();
            this.pnlContentNavigationTCONew.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axSVChartControl)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion Initialise Components

        #region Private Member Functions
        /// <summary>
        /// Replaces the shared panels with the chart entry layout, used both for adding a chart and
        /// for modifying one.
        /// </summary>
        public void LoadChartEntryPanel(MainWindow inAppWindow,
                                                 ref Panel inPanelContent,
                                                 ref Panel inPanelContentNavigation,
                                                 ref Panel inPanelCountryIdentifier, 
                                                 int inChartCode)
        {
            // Any failure is logged, and the panels may be left partly rebuilt.
            try
            {
                // The language file is set on every load, so the culture current at that moment is
                // used.
                LoadLanguageFile();

                // In the entry layout the control takes the full content width, because no chart
                // list is placed beside it.
                axSVChartControl.Size = new System.Drawing.Size(866,415);
                
                Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["TAN"]);

                // Addition is set even when an existing chart is loaded for modification. Site and
                // month changes then keep the control visible, and Cancel skips the chart
                // selection check.
                eSelectedAttribute = ChartAttributeDisplayed.Addition;
                m_AppWindow = inAppWindow;
                m_NavigationPanel = inPanelContentNavigation;
                m_CountryIdentifier = inPanelCountryIdentifier;
                m_ContentPanel = inPanelContent;
                m_AppWindow.Invalidate(false);
                m_bFromMainMenu = true;
                
                inPanelCountryIdentifier.SuspendLayout();
                // Whatever another screen left in the identifier strip is removed; the entry
                // layout has site and month selectors but no driver combo.
                inPanelCountryIdentifier.Controls.Clear();

                cmdEvaluationMonth.Image               = new Bitmap(m_ObjAppGlobals.IconLocation + "Changemonth.jpg");
                cmdCancel.Image						   = new Bitmap(m_ObjAppGlobals.IconLocation + "cancel.ico");
                cmdSave.Image						   = new Bitmap(m_ObjAppGlobals.IconLocation + "save.ico");
                cmdShiftChart.Image						   = new Bitmap(m_ObjAppGlobals.IconLocation + "Shift.ico");
                
                cmdCancel.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONCANCEL", Globals.GetInstance().Culture);
                cmdSave.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONSAVE", Globals.GetInstance().Culture);
                cmdShiftChart.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONSHIFT", Globals.GetInstance().Culture);

                lblChartAnalyserState.Text = strCAState;
                lblSite.Text = ResourceHandler.GetValue("TCO.IDS_LABELSITE", Globals.GetInstance().Culture);
                lblEvaluationMonth.Text = ResourceHandler.GetValue("TCO.IDS_LABELMONTH", Globals.GetInstance().Culture);
                
                inPanelCountryIdentifier.Controls.Add(lblSite);
                inPanelCountryIdentifier.Controls.Add(cbxSiteList);
                inPanelCountryIdentifier.Controls.Add(lblEvaluationMonth);
                inPanelCountryIdentifier.Controls.Add(txtEvaluationMonth);
                inPanelCountryIdentifier.Controls.Add(cmdEvaluationMonth);

                inPanelCountryIdentifier.ResumeLayout();
				inPanelContentNavigation.SuspendLayout();
                inPanelContentNavigation.Controls.Clear();
                inPanelContentNavigation.Controls.Add(cmdCancel);
                inPanelContentNavigation.Controls.Add(cmdSave);
                inPanelContentNavigation.Controls.Add(cmdShiftChart);
                inPanelContentNavigation.Controls.Add(lblChartAnalyserState);
                inPanelContentNavigation.Controls.Add(lblCOMPortNo);
                inPanelContentNavigation.ResumeLayout();

                axSVChartControl.SetUser(Globals.UserCode);
                axSVChartControl.Operator = Convert.ToInt32(Globals.OperCode);
                axSVChartControl.CompanyAccount = Convert.ToInt32(Globals.AccountId);
                axSVChartControl.UserCategory = Globals.UserCategory;

                // Registering ReceiveCallback lets the main window ask this screen before leaving,
                // which prompts to save when Save is enabled.
                inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);

                System.Drawing.Icon libIcon = new Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
                this.Icon = libIcon;

                inPanelContent.SuspendLayout();
                inPanelContent.Controls.Clear();
                axSVChartControl.Location = new Point(0,10);
                // The control becomes the only content and is shown straight away.
                inPanelContent.Controls.Add(axSVChartControl);
                axSVChartControl.Show();

                inPanelContent.ResumeLayout();

                // A negative chart code means a new chart is being entered, so the control starts
                // a new one on reader port 1. Zero or more loads the existing chart for editing
                // and enables Save.
                if (inChartCode < 0)
                {
                    axSVChartControl.ReaderPort = 1;
				    bNeworOld = true;
                    // For a new chart the Save button is left as it is; AxControlError enables or
                    // disables it as the control reports error codes.
                    axSVChartControl.NewChart();

                    // Reader types 1 and 17 each have their own "off" state text. Other reader
                    // types leave strCAState as it was.
                    if (axSVChartControl.ReaderType == 1)
                    {
                        lblChartAnalyserState.Visible = true;
                        lblCOMPortNo.Visible = true;
                        strCAState = ResourceHandler.GetValue("TCO.IDS_ANALYZERSTATEOFF", Globals.GetInstance().Culture);
                    }
                    if (axSVChartControl.ReaderType == 17)
                    {
                        lblChartAnalyserState.Visible = true;
                        lblCOMPortNo.Visible = true;
                        strCAState = ResourceHandler.GetValue("TCO.IDS_QFOSSTATEOFF", Globals.GetInstance().Culture);
                    }
                    lblChartAnalyserState.Text = strCAState;
                    lblChartAnalyserState.Image = new Bitmap(Globals.GetInstance().IconLocation + "Red.jpg");
                }
                else
                {
                   
                    // The control gets the driver last chosen in the detail panel and the chart
                    // code before LoadChart is called.
                    axSVChartControl.DriverCode = m_ObjSelectedDriver.DriverCode;
                    axSVChartControl.ChartCode = inChartCode;
                    axSVChartControl.LoadChart(inChartCode);
                    
                   
                    if (axSVChartControl.ReaderType == 1)
                    {
                        lblChartAnalyserState.Visible = true;
                        lblCOMPortNo.Visible = true;
                        strCAState = ResourceHandler.GetValue("TCO.IDS_ANALYZERSTATEOFF", Globals.GetInstance().Culture);
                    }
                    if (axSVChartControl.ReaderType == 17)
                    {
                        lblChartAnalyserState.Visible = true;
                        lblCOMPortNo.Visible = true;
                        strCAState = ResourceHandler.GetValue("TCO.IDS_QFOSSTATEOFF", Globals.GetInstance().Culture);
                    }
                    lblChartAnalyserState.Text = strCAState;
                    lblChartAnalyserState.Image = new Bitmap(Globals.GetInstance().IconLocation + "Red.jpg");
                    bNeworOld = false;
                    // iChartCode records which chart is being edited. Cancel and Save use it for
                    // their deletion and modification checks.
                    iChartCode = inChartCode;
					cmdSave.Enabled = true;
                }
                
                
                axSVChartControl.Show();

                // The stored site and driver are written into the combo text; on these drop-down
                // lists, setting Text picks the item with that text if one exists.
                if(Globals.GetInstance().SessionInfo["Site"] != null)
                {
                    cbxSiteList.Text = Globals.GetInstance().SessionInfo["Site"].ToString();				
                }
                if(Globals.GetInstance().SessionInfo["Driver"] != null)
                {
                    cbxDriverList.Text = Globals.GetInstance().SessionInfo["Driver"].ToString();				
                }
                // Tooltips and fonts come from the settings and are applied again on every load.
                LoadToolTips();
                LoadFonts();
                axSVChartControl.Focus();
            }
            catch (System.Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "LoadChartEntryPanel", this.GetType().ToString());
            }
        }

        /// <summary>
        /// Replaces the shared panels with the chart list and detail layout, then loads the
        /// selected driver's charts for the evaluation month.
        /// </summary>
        public void LoadChartDetailPanel(MainWindow inAppWindow,
                                                 ref Panel inPanelContent,
                                                 ref Panel inPanelContentNavigation,
                                                 ref Panel inPanelCountryIdentifier, 
                                                 int inChartCode)
		{
            // Any failure is logged; the wait cursor set below is then not restored by this
            // method.
            try
            {

                Cursor hcurPrevCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                LoadLanguageFile();

                Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["TCD"]);

                m_AppWindow = inAppWindow;
                m_NavigationPanel = inPanelContentNavigation;
                m_CountryIdentifier = inPanelCountryIdentifier;
                m_ContentPanel = inPanelContent;
                m_AppWindow.Invalidate(false);

                eSelectedAttribute = ChartAttributeDisplayed.Modes;
                // Save is disabled in the detail view because nothing is being edited, so
                // ReceiveCallback lets the user leave without a save prompt.
                cmdSave.Enabled = false;
                m_bFromMainMenu = true;                 

                // Load the last selected evaluation period
                if (( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] != null ) &&
                    ( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ].ToString().Trim().Length > 0 ))
                {
                    txtEvaluationMonth.Text = Convert.ToString( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] );
                }
                else
                {
                    txtEvaluationMonth.Text = ResourceHandler.GetValue( "EvaluationMonth." + CommonFunctions.GetMonthName(DateTime.Now.Month), Globals.GetInstance().Culture ) +
                        ", " + DateTime.Now.Year;
                    Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] = txtEvaluationMonth.Text;
                }
                m_EvaluationPeriod = CommonFunctions.MonthYearToDate( txtEvaluationMonth.Text );
                // The list is emptied here and refilled by GetChartList at the end of this method.
                lstChartList.Items.Clear();
                lstChartList.Columns[0].Text    = ResourceHandler.GetValue("TCO.IDS_LIST_DATE", Globals.GetInstance().Culture);                
                lstChartList.Columns[1].Text   = ResourceHandler.GetValue("TCO.IDS_LIST_TIME", Globals.GetInstance().Culture);
                
                // Sites are loaded before the labels and buttons get their localised texts.
                GetSiteList();
                lblSite.Text = ResourceHandler.GetValue("TCO.IDS_LABELSITE", Globals.GetInstance().Culture);
                lblEvaluationMonth.Text = ResourceHandler.GetValue("TCO.IDS_LABELMONTH", Globals.GetInstance().Culture);
                lblDriver.Text = ResourceHandler.GetValue("TCO.IDS_LABELDRIVER", Globals.GetInstance().Culture);
                cmdAudit.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONAUDIT", Globals.GetInstance().Culture);
                cmdBack.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONBACK", Globals.GetInstance().Culture);
                cmdChart.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONCHART", Globals.GetInstance().Culture);
                cmdDelete.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONDELETE", Globals.GetInstance().Culture);
                cmdFault.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONEVENT", Globals.GetInstance().Culture);
                cmdInfo.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONINFO", Globals.GetInstance().Culture);
                cmdModes.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONMODES", Globals.GetInstance().Culture);
                cmdModify.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONMODIFY", Globals.GetInstance().Culture);
                
                inPanelCountryIdentifier.SuspendLayout();
                inPanelCountryIdentifier.Controls.Clear();
                inPanelCountryIdentifier.Controls.Add(lblDriver);
                inPanelCountryIdentifier.Controls.Add(cbxDriverList);
                inPanelCountryIdentifier.Controls.Add(lblSite);
                inPanelCountryIdentifier.Controls.Add(cbxSiteList);
                inPanelCountryIdentifier.Controls.Add(lblEvaluationMonth);
                inPanelCountryIdentifier.Controls.Add(txtEvaluationMonth);
                cmdEvaluationMonth.Image               = new Bitmap(m_ObjAppGlobals.IconLocation + "Changemonth.jpg");
                inPanelCountryIdentifier.Controls.Add(cmdEvaluationMonth);
                inPanelCountryIdentifier.ResumeLayout();

                //SET USER INFORMATION OP CODE...
                axSVChartControl.SetUser(Globals.UserCode);
                axSVChartControl.Operator = Convert.ToInt32(Globals.OperCode) ;
                axSVChartControl.CompanyAccount = Convert.ToInt32(Globals.AccountId);
                axSVChartControl.UserCategory = Globals.UserCategory;
                // The control gets the previously selected driver before the chart list is
                // rebuilt.
                axSVChartControl.DriverCode = m_ObjSelectedDriver.DriverCode;
                inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);

                // The mode is changed from Modes to Centre here, so a chart picked after opening
                // the detail panel opens in the centre-field view.
                eSelectedAttribute = ChartAttributeDisplayed.Centre;

                // A new image list is built on every detail load. The order of the four Add calls
                // is the icon index GetChartList assigns to each chart.
                imgChartDisplay = new ImageList();
                imgChartDisplay.ImageSize = new System.Drawing.Size(20, 16);
                imgChartDisplay.TransparentColor = System.Drawing.Color.Transparent;
                imgChartDisplay.Images.Add(System.Drawing.Image.FromFile(m_ObjAppGlobals.IconLocation + "Chartdetails.jpg" ));
                imgChartDisplay.Images.Add(System.Drawing.Image.FromFile(m_ObjAppGlobals.IconLocation + "Details Driver Card.jpg" ));
                imgChartDisplay.Images.Add(System.Drawing.Image.FromFile(m_ObjAppGlobals.IconLocation + "Details Vehicle Unit.jpg" ));
                imgChartDisplay.Images.Add(System.Drawing.Image.FromFile(m_ObjAppGlobals.IconLocation + "Manual Details Driver Card.jpg" ));
                lstChartList.SmallImageList = imgChartDisplay;

                inPanelContent.SuspendLayout();
                inPanelContent.Controls.Clear();
                // The control sits 10 pixels to the right of the list.
                axSVChartControl.Location = new Point(lstChartList.Right + 10,10);
                inPanelContent.Controls.Add(axSVChartControl);
                inPanelContent.Controls.Add(lstChartList);                
                inPanelContent.ResumeLayout();

                inPanelContentNavigation.SuspendLayout();
                inPanelContentNavigation.Controls.Clear();
                cmdAudit.Image             = new Bitmap(m_ObjAppGlobals.IconLocation + "Audit.jpg");
                inPanelContentNavigation.Controls.Add(cmdAudit);
                cmdBack.Image              = new Bitmap(m_ObjAppGlobals.IconLocation + "ARW04LT.ICO");
                inPanelContentNavigation.Controls.Add(cmdBack);
                cmdChart.Image             = new Bitmap(m_ObjAppGlobals.IconLocation + "Chart.jpg");
                inPanelContentNavigation.Controls.Add(cmdChart);
                cmdDelete.Image            = new Bitmap(m_ObjAppGlobals.IconLocation + "Delete.jpg");
                inPanelContentNavigation.Controls.Add(cmdDelete);
                cmdFault.Image             = new Bitmap(m_ObjAppGlobals.IconLocation + "EventsFaults.jpg");
                inPanelContentNavigation.Controls.Add(cmdFault);
                cmdInfo.Image              = new Bitmap(m_ObjAppGlobals.IconLocation + "ChartInfo.jpg");
                inPanelContentNavigation.Controls.Add(cmdInfo);
                cmdModes.Image             = new Bitmap(m_ObjAppGlobals.IconLocation + "ChartModes.jpg");
                inPanelContentNavigation.Controls.Add(cmdModes);
                cmdModify.Image            = new Bitmap(m_ObjAppGlobals.IconLocation + "Chartmodify.jpg");
                inPanelContentNavigation.Controls.Add(cmdModify);

                inPanelContentNavigation.ResumeLayout();
				
				// The control stays hidden until a chart is picked from the list.
				axSVChartControl.Hide();

                if(Globals.GetInstance().SessionInfo["Site"] != null)
                {
                    cbxSiteList.Text = Globals.GetInstance().SessionInfo["Site"].ToString();				
                }
                if(Globals.GetInstance().SessionInfo["Driver"] != null)
                {
                    cbxDriverList.Text = Globals.GetInstance().SessionInfo["Driver"].ToString();				
                }
                // The evaluation month is resolved again by the same rule: the stored value if it
                // is not blank, otherwise the current month, which is then stored.
                if ( ( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] != null ) &&
                    ( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ].ToString().Trim().Length > 0 ))
                {
                    txtEvaluationMonth.Text = Convert.ToString( Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] );
                }
                else
                {
                    txtEvaluationMonth.Text = ResourceHandler.GetValue( "EvaluationMonth." + CommonFunctions.GetMonthName(DateTime.Now.Month), Globals.GetInstance().Culture ) +
                        ", " + DateTime.Now.Year;
                    Globals.GetInstance().SessionInfo[ "EvaluationMonth" ] = txtEvaluationMonth.Text;
                }
                // A short pause between restoring the session selections and loading the month's
                // chart list.
                System.Threading.Thread.Sleep(100);

                m_EvaluationPeriod = CommonFunctions.MonthYearToDate( txtEvaluationMonth.Text );
				
				// Setup the control to display the evaluation date
				string sDate = string.Format("{0}-{1}-{2}", m_EvaluationPeriod.Year, m_EvaluationPeriod.Month, m_EvaluationPeriod.Day);
				axSVChartControl.EvaluationDate = sDate;				


                LoadToolTips();
                LoadFonts();
                cmdBack.Focus();
                
                // List and control are placed again after fonts are applied, the control 10 pixels
                // right of the list.
                lstChartList.Location = new Point(10, 13);
                axSVChartControl.Location = new Point(lstChartList.Right + 10,13);
                // GetChartList runs last, after the evaluation period and driver are set, and
                // leaves no chart selected.
                GetChartList();
                Cursor.Current = hcurPrevCursor;
            }
            catch (System.Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "LoadChartDetailPanel", this.GetType().ToString());
            }
        }

        /// <summary>
        /// Runs whenever the list selection changes, including when it is cleared; with nothing
        /// selected it does nothing.
        /// </summary>
        private void OnChartIDSelected(object sender, EventArgs e)
        {
            int iStartIndex = 0;
            int iCounter = 0;

            cmdChart.Focus();

            try
            {				
                if ( lstChartList.SelectedItems.Count > 0 )
                {					
                    // MultiSelect is off, so the first selected index is the only one.
                    iStartIndex = lstChartList.SelectedIndices[0];
                    ListViewItem oListViewItem = lstChartList.Items[iStartIndex];                    
                    // The control's ChartCode is set from the item's Tag before the code is
                    // checked against the cached array.
                    axSVChartControl.ChartCode = Convert.ToInt32(oListViewItem.Tag.ToString());

                    // The code in the list item is matched against the cached chart array. If no
                    // match is found, the chart has vanished since the list was built, and the
                    // delete-concurrency message is shown instead of loading it.
                    for(int i = 0; i < m_ObjChartArr.Length; i++)
                    {
                        if(m_ObjChartArr[i].ChartCode == axSVChartControl.ChartCode)
                        {
                            // If the same code appears more than once, the last match is kept.
                            m_ObjSelectedChart = m_ObjChartArr[i];
                            iCounter = 1;
                        }
                    }

                    if(iCounter == 0)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",  Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The pane is reloaded only when a different chart is picked. Re-selecting the
                    // same item does nothing, because m_iChartCode remembers the last one loaded;
                    // site, driver and month changes reset it to 0 to force a reload.
                    if ( m_iChartCode != Convert.ToInt32(oListViewItem.Tag.ToString()) )
				    {                    
					    m_iChartCode = Convert.ToInt32(oListViewItem.Tag.ToString());
                        m_TLogger.Log("Chart selected");
						Logger.GetInstance().Log("Loading Chart", "OnChartIDSelected", this.GetType().ToString());

                        // Reset the button states
                        cmdModes.Enabled = false;
                        cmdChart.Enabled = false;
                        cmdFault.Enabled = false;
                        cmdInfo.Enabled = false;
                        cmdAudit.Enabled = false;
                        // Delete and Modify are enabled as soon as a different chart is picked.
                        // The pane method called below enables the view buttons, except the one
                        // for its own pane.
                        cmdDelete.Enabled = true;
                        cmdModify.Enabled = true;

					    // Picking a new chart shows it in whichever pane (modes, faults, info,
					    // audit, centre field or modification) was last chosen, so the user's view
					    // carries over from chart to chart.
					    switch(eSelectedAttribute)
					    {
					    case ChartAttributeDisplayed.Audit :
                            ChartAudit();
						    break;
					    case ChartAttributeDisplayed.Centre :
						    ChartCentre();
						    break;
					    case ChartAttributeDisplayed.Faults :
						    ChartFaults();
						    break;
					    case ChartAttributeDisplayed.Info :
						    ChartInfo();
						    break;
					    case ChartAttributeDisplayed.Modes :
						    ChartModes();
						    break;					    
                        case ChartAttributeDisplayed.Modification :
						    ModifyChart();
						    break;
					    default:
						    ChartCentre();
						    break;
					    }
				    }
                }
			}
			catch ( System.Exception eChartException )
            {
                Logger.GetInstance().Log(eChartException.Message, "OnChartIDSelected", this.GetType().ToString());
			}
		}

        /// <summary>
        /// Selects the driver overview node in the main window and builds the overview screen on
        /// the same main window and shared panels.
        /// </summary>
        private void OnCommandBackCancel(object sender, System.EventArgs e)
        {
            m_AppWindow.SelectNode("DriverOverview");
            UITCODriverOverview inChart = new UITCODriverOverview(m_AppWindow ,ref m_ContentPanel, ref m_NavigationPanel, ref m_CountryIdentifier);
        }

        private void OnCommandChartModes(object sender, System.EventArgs e)
        {
            // Each action button first asks the database whether the selected chart has been
            // deleted, for example by another user. If so, the user is told and the list is
            // reloaded instead of acting on a chart that no longer exists.
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",  Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                // The selection check comes after the deletion query, so with no chart selected
                // (code -1) the database is still asked first.
                if ( !CheckValidChartId() )
                {
                    return;
                }
			    try
			    {
				    // The mode is stored before the pane is shown, so the next chart picked from
				    // the list opens in the same pane.
				    eSelectedAttribute = ChartAttributeDisplayed.Modes;
                    ChartModes();
			    }
                catch ( System.Exception eChartException )
                {
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandChartModes", this.GetType().ToString());
                }
            }

        }

        /// <summary>
        /// Shows the mode summary pane and enables every view button except Modes, so the active
        /// view's own button is disabled. ChartInfo, ChartCentre, ChartFaults and ChartAudit do the
        /// same for their panes.
        /// </summary>
        private void ChartModes()
        {
            try
            {
                axSVChartControl.DisplayModeSummaryPane();
                axSVChartControl.Show();
                cmdModes.Enabled = false;
                cmdChart.Enabled = true;
                cmdFault.Enabled = true;
                cmdInfo.Enabled = true;
                cmdAudit.Enabled = true;
            }
            catch(Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "ChartModes", this.GetType().ToString());
            }
        }
    
        /// <summary>
        /// Same check-then-show flow as OnCommandChartModes, for the info pane.
        /// </summary>
        private void OnCommandChartInfo(object sender, System.EventArgs e)
        {
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",  Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                if ( !CheckValidChartId() )
                {
                    return;
                }

                try
                {
                    eSelectedAttribute = ChartAttributeDisplayed.Info;
                    ChartInfo();
                }
                catch(Exception eChartException)
                {
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandChartInfo", this.GetType().ToString());
                }
            }
        }

        private void ChartInfo()
        {
            try
           	{
                axSVChartControl.DisplayInfoPane();
                axSVChartControl.Show();
                cmdModes.Enabled = true;
                cmdChart.Enabled = true;
                cmdFault.Enabled = true;
                cmdInfo.Enabled = false;
                cmdAudit.Enabled = true;
               }
            catch ( System.Exception eChartException )
            {
                Logger.GetInstance().Log(eChartException.Message, "ChartInfo", this.GetType().ToString());
            }
        }

        /// <summary>
        /// Same flow as the other view buttons; the Chart button shows the centre field.
        /// </summary>
        private void OnCommandChart(object sender, System.EventArgs e)
        {
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",  Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                if ( !CheckValidChartId() )
                {
                    return;
                }

                try
                {
                    eSelectedAttribute = ChartAttributeDisplayed.Centre;
                    ChartCentre();
                }
                catch(Exception eChartException)
                {
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandChart", this.GetType().ToString());
                }
            }
        }

        /// <summary>
        /// Unlike the other panes, the operator code is pushed to the control again before the
        /// centre field is drawn.
        /// </summary>
        private void ChartCentre()
        {
            try
           	{
                Logger.GetInstance().Log("Set operator code", "ChartCentre", this.GetType().ToString());
                axSVChartControl.Operator = Convert.ToInt32(Globals.OperCode);
                axSVChartControl.DisplayCenterField();
                axSVChartControl.Show();
                cmdModes.Enabled = true;
                cmdChart.Enabled = false;
                cmdFault.Enabled = true;
                cmdInfo.Enabled = true;
                cmdAudit.Enabled = true;
            }
            catch ( System.Exception eChartException )
            {
                Logger.GetInstance().Log(eChartException.Message, "ChartCenter", this.GetType().ToString());
            }
        }

        /// <summary>
        /// Same flow as the other view buttons, for the events and faults pane.
        /// </summary>
        private void OnCommandChartFaults(object sender, System.EventArgs e)
        {
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",  Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                if ( !CheckValidChartId() )
                {
                    return;
                }
                try
                {
                    eSelectedAttribute = ChartAttributeDisplayed.Faults;
                    ChartFaults();
                }
                catch(Exception eChartException)
                {
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandChartFaults", this.GetType().ToString());
                }
            }
        }

        private void ChartFaults()
        {
            try
           	{
                axSVChartControl.DisplayFaultsPane();
                axSVChartControl.Show();
                cmdModes.Enabled = true;
                cmdChart.Enabled = true;
                cmdFault.Enabled = false;
                cmdInfo.Enabled = true;
                cmdAudit.Enabled = true;  
            }
            catch ( System.Exception eChartException )
            {
                Logger.GetInstance().Log(eChartException.Message, "ChartFaults", this.GetType().ToString());
            }
        }

        /// <summary>
        /// Same flow as the other view buttons, for the audit pane.
        /// </summary>
        private void OnCommandAuditChart(object sender, System.EventArgs e)
        {
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",  Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                if ( !CheckValidChartId() )
                {
                    return;
                }
                try
                {
                    eSelectedAttribute = ChartAttributeDisplayed.Audit;
                    ChartAudit();
                }
                catch(Exception eChartException)
                {
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandAuditChart", this.GetType().ToString());
                }
            }
        }

        private void ChartAudit()
        {
            try
           	{
                axSVChartControl.DisplayAuditsPane();
                axSVChartControl.Show();
                cmdModes.Enabled = true;
                cmdChart.Enabled = true;
                cmdFault.Enabled = true;
                cmdInfo.Enabled = true;
                cmdAudit.Enabled = false;
            }
            catch ( System.Exception eChartException )
            {
                Logger.GetInstance().Log(eChartException.Message, "ChartAudit", this.GetType().ToString());
            }
        }

        private void OnCommandModifyChart(object sender, System.EventArgs e)
        {
            // iModifyFlag lets a later month change carry editing to the new month's first chart.
            // The Shift Chart button is made visible here, in the modify flow.
            iModifyFlag = 1;
            cmdShiftChart.Visible = true;
            // The shift value is read before the concurrency check so that iPrevShift matches the
            // stored shift whenever the edit panel opens; OnShiftChart depends on this baseline.
            iDisplayVal = m_ObjTachographBO.DisplayShiftValue(m_ObjSelectedChart.ChartCode);
            iPrevShift = iDisplayVal;
            Cursor.Current = Cursors.WaitCursor;
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                if ( !CheckValidChartId() )
                {
                    return;
                }
                try
                {
                    eSelectedAttribute = ChartAttributeDisplayed.Modification;
                
                    // ModifyChart reloads the chart into the entry panel. RefreshChart then makes
                    // the control visible and calls DiscardChanges on the loaded chart.
                    ModifyChart();
                    axSVChartControl.ShowFocus();
                    RefreshChart();
                    Cursor.Current = Cursors.Default;
                }
                catch(Exception eChartException)
                {
                    Cursor.Current = Cursors.Default;
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandModifyChart", this.GetType().ToString());
                }
            }
        }

        /// <summary>
        /// Same flow as OnCommandModifyChart, but it is called from ChangeDate with the first chart
        /// of the new month already placed in m_ObjSelectedChart.
        /// </summary>
        private void OnModifyChart()
        {
            iModifyFlag = 1;
            cmdShiftChart.Visible = true;
            iDisplayVal = m_ObjTachographBO.DisplayShiftValue(m_ObjSelectedChart.ChartCode);
            iPrevShift = iDisplayVal;
            Cursor.Current = Cursors.WaitCursor;
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                if ( !CheckValidChartId() )
                {
                    return;
                }
                try
                {
                    eSelectedAttribute = ChartAttributeDisplayed.Modification;
                
                    ModifyChart();
                    axSVChartControl.ShowFocus();
                    RefreshChart();
                    Cursor.Current = Cursors.Default;
                }
                catch(Exception eChartException)
                {
                    Cursor.Current = Cursors.Default;
                    Logger.GetInstance().Log(eChartException.Message, "OnModifyChart", this.GetType().ToString());
                }
            }
        }


        /// <summary>
        /// Loads the selected chart into the edit panel after recording its last-modified time for
        /// the concurrency check made on save.
        /// </summary>
        private void ModifyChart()
        {
            
            try
            {
                DataSet objDataSet = new DataSet();
                // The chart's current last-modified time is captured here, before editing starts.
                // OnCommandSave later compares against it to detect changes made by other users in
                // the meantime. An empty result is recorded as 0.
                int iRetVal = new BOTachograph().GetLastModifiedTimeOfChart(m_ObjSelectedChart.ChartCode,out objDataSet);
                // The result must contain at least one table; a table with no rows is the only
                // empty case handled, and it is recorded as 0.
                if(objDataSet.Tables[0].Rows.Count !=0)
                    LatestModifiedTimeOfChart = Convert.ToInt32(objDataSet.Tables[0].Rows[0][0]);
                else
                    LatestModifiedTimeOfChart = 0;
           
                // The control is given the same baseline time, so both it and this form compare
                // against one snapshot.
                axSVChartControl.ChartLastModifiedTime = LatestModifiedTimeOfChart;
                // The entry panel switches eSelectedAttribute to Addition and records this chart
                // in iChartCode, so Save and Cancel then work on it.
                LoadChartEntryPanel( m_AppWindow,ref m_ContentPanel,ref m_NavigationPanel, ref m_CountryIdentifier, m_ObjSelectedChart.ChartCode);
                // The main window's navigation is moved to the chart details node to match the
                // edit view.
                m_AppWindow.SelectNode("ChartDetails");
            }
            catch(Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "ModifyChart", this.GetType().ToString());  
            }
        }

        /// <summary>
        /// Deletion is left to the control; when it raises ChartDeleted, AxChartDeleted reloads the
        /// list and hides the control.
        /// </summary>
        private void OnCommandDeleteChart(object sender, System.EventArgs e)
        {
            bool bExisting = new BOTachograph().CheckChartForDeletion(m_ObjSelectedChart.ChartCode);
            if(bExisting)
            {
                MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetChartList();
            }
            else
            {
                if ( !CheckValidChartId() )
                {
                    return;
                }
                try
                {
                    axSVChartControl.DeleteChart();
                }
                catch(Exception eChartException)
                {
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandDeleteChart", this.GetType().ToString());
                }
            }
        }


        /// <summary>
        /// Runs on each change of the site combo. It reloads the site's drivers and, in the detail
        /// view, the driver combo.
        /// </summary>
        private void OnSiteSelected(object sender, System.EventArgs e)
        {
            try
            {
                // Clearing m_iChartCode forces the next pick from the list to reload, even if it
                // has the same code as before.
                m_iChartCode = 0;

                // The site array and the combo are indexed in parallel. This assumes GetSiteList
                // and FillSiteCombo produce sites in the same order.
                int iSiteCode = m_ObjSiteArr[cbxSiteList.SelectedIndex].SiteCode;
                // The session keeps the numeric site code taken from the site array.
                Globals.GetInstance().SessionInfo["Site"] = iSiteCode;

                // The site code is read again from the combo's data set; this value is the one
                // sent to the control and used for the driver query.
                m_strSiteCode = DBGlobals.GetSelectedSiteCode( cbxSiteList, m_SiteDS );
                iSiteCode = Convert.ToInt32( m_strSiteCode );
                axSVChartControl.SiteCode = iSiteCode;
                
                m_ObjSelectedSite = m_ObjSiteArr[cbxSiteList.SelectedIndex];
                m_CurrentSiteIndex = cbxSiteList.SelectedIndex;

                string DrvReference = "";
                
                string sOrderBY = "";
				string sDisplayString = "";
				DrvReference = System.Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"] ).Trim();
				// The setting text must match these strings exactly. Any other value leaves
				// sOrderBY empty, so no ORDER BY clause is passed.
				if (DrvReference.Equals("Driver Code,Surname forename Order by reference")) // Driver Code,Surname forename Order by reference
				{
					sOrderBY = "ORDER BY KF_DRV_ID_NO";
					sDisplayString = "Driver Code,Surname";
				}
				else if(DrvReference.Equals("Name,Driver Code  Order By Surname, Forname")) //Name,Driver Code  Order By Surname, Forname
				{
					sOrderBY = "ORDER BY KF_SUR_NM,KF_FOR_NM";
					sDisplayString = "Name,Driver Code";
				}
           
				// The site's drivers replace the shared driver array, in the order chosen above,
				// and the list is emptied because its charts belonged to the previous selection.
				m_ObjTachographBO.GetDriverList(iSiteCode, out m_ObjDriverArr,sOrderBY);
                lstChartList.Items.Clear();
                   
                // Build display string
                for(int i = 0 ;i < m_ObjDriverArr.Length; i++)
                {
                    string sDriverInfo = sDisplayString;                    

                    sDriverInfo = sDriverInfo.Replace("DRIVER CODE",m_ObjDriverArr[i].Reference);                    
                    sDriverInfo = sDriverInfo.Replace("SURNAME", m_ObjDriverArr[i].SurName  );
                    sDriverInfo = sDriverInfo.Replace("FORENAME", m_ObjDriverArr[i].ForeName );
                    sDriverInfo = sDriverInfo.Replace("NAME", m_ObjDriverArr[i].SurName + ", " + m_ObjDriverArr[i].ForeName );
                
                }
  				
				// A short pause before the selected chart is reset and the control's visibility is
				// changed.
				System.Threading.Thread.Sleep(200);
                m_ObjSelectedChart.ChartCode = -1;

                // When adding a chart, the control stays visible and the driver combo is not
                // refilled. In detail view the driver list is rebuilt and the control is hidden
                // until a chart is picked.
                if (eSelectedAttribute == ChartAttributeDisplayed.Addition)
                {
                    axSVChartControl.Show();
                }
		    	else
			    {
				    // The code returned by the combo fill is kept in m_strDriverCode, which
				    // GetChartList reads.
				    m_strDriverCode = DBGlobals.FillDriverCombo( cbxDriverList, m_strSiteCode, ref m_DriverDS );
                    axSVChartControl.Hide();
			    }

                Logger.GetInstance().Log("Selecting Site", "OnSiteSelected", this.GetType().ToString());
            }
            catch(Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "OnSiteSelected", this.GetType().ToString());
            }
        }
        
        /// <summary>
        /// Loads the picked driver's charts and hides the control until a chart is chosen.
        /// </summary>
        private void OnDriverSelected(object sender, System.EventArgs e)
        {
            try
            {
                m_iChartCode = 0;
                
				// m_strDriverCode must be set before GetChartList, which converts it back into the
				// driver code it queries with.
				m_strDriverCode = DBGlobals.GetSelectedDriverCode( cbxDriverList, m_DriverDS );
                long iDriverCode = Convert.ToInt32(m_strDriverCode);
                // The driver is taken from m_ObjDriverArr by combo index, which assumes
                // FillDriverCombo fills the combo in the same order as that array.
                m_ObjSelectedDriver = m_ObjDriverArr[cbxDriverList.SelectedIndex];

                GetChartList();
                m_ObjSelectedChart.ChartCode = -1;
                
                axSVChartControl.DriverCode = m_ObjSelectedDriver.DriverCode;
                axSVChartControl.Hide();

                // The session keeps the driver code of the same array element.
                Globals.GetInstance().SessionInfo["Driver"] = m_ObjDriverArr[cbxDriverList.SelectedIndex].DriverCode;

                Logger.GetInstance().Log("Selecting Driver", "OnDriverSelected", this.GetType().ToString());
            }
            catch ( System.Exception eChartException )
            {
                Logger.GetInstance().Log(eChartException.Message, "OnDriverSelected", this.GetType().ToString());
            }
        }

        /// <summary>
        /// Reloads the selected driver's charts for the evaluation month. All chart buttons are
        /// disabled until a chart is picked.
        /// </summary>
        private void GetChartList()
        {
            try
            {           
                // The list tooltip is cleared, because lstChartList_MouseMove sets one per item.
                toolTip1.SetToolTip(lstChartList, "");
                // A non-numeric driver code throws here, and the catch leaves the list and buttons
                // as they were.
                m_ObjSelectedDriver.DriverCode = Convert.ToInt32(m_strDriverCode);
                // The result replaces the shared chart array that OnChartIDSelected and
                // SelectChart search.
                m_ObjTachographBO.GetChartList(m_EvaluationPeriod, m_ObjSelectedDriver.DriverCode, out m_ObjChartArr);        
                lstChartList.Items.Clear();
				
				// Disable the Chart option
                cmdModes.Enabled = false;
                cmdChart.Enabled = false;
                cmdFault.Enabled = false;
                cmdInfo.Enabled = false;
                cmdAudit.Enabled = false;
                cmdDelete.Enabled = false;
                cmdModify.Enabled = false;
					
                System.Windows.Forms.ListViewItem oListViewItem;
                for(int i = 0; i < m_ObjChartArr.Length; i++ )
                {                   
                    DateTime inDateTime = m_ObjChartArr[i].ChartDate;
                    // ChartTime is treated as minutes since midnight. For example, 615 becomes a
                    // TimeSpan of 10:15, which is formatted as "10:15".
                    TimeSpan inTimeSpan = new TimeSpan(0,0,(int)m_ObjChartArr[i].ChartTime,0);
                    // The format "d" gives the short date pattern of the current culture.
                    string strDate = string.Format("{0}", inDateTime.ToString("d"));
                    // Hours and minutes are not padded, so 605 minutes gives "10:5" before
                    // FormatTimeString is applied. Values of 1440 or more wrap, because Hours
                    // leaves out whole days: 1500 gives "1:0".
                    string strTime = string.Format("{0}:{1}", inTimeSpan.Hours, inTimeSpan.Minutes);
                    strTime = Siemens.QUARIREX.Fleet.DORLEVAN.Common.CommonFunctions.FormatTimeString(strTime);

					// The second argument is an initial image index equal to the row number; it is
					// always overwritten by the switch below.
					oListViewItem = new ListViewItem(strDate, i);
					oListViewItem.SubItems.Add(strTime);
                    oListViewItem.SubItems.Add( Convert.ToString(m_ObjChartArr[i].ChartCode) );
                    // The chart code is stored in Tag, and OnChartIDSelected reads it back from
                    // there. The hidden zero-width third column holds the same code as text.
                    oListViewItem.Tag = m_ObjChartArr[i].ChartCode;
                    // The reading device and SourceDC choose the icon and whether the card status
                    // is looked up.
                    int iType = m_ObjChartArr[i].ReadingDevice;
                    int iSourceDC = m_ObjChartArr[i].SourceDC;
                    // This local shadows the iChartCode field; it only feeds the card status
                    // lookup.
                    int iChartCode = m_ObjChartArr[i].ChartCode;
                    string sCardStatus = "";
                    DataSet objDsCardStatus = null;

                    // Card status is looked up only for device type 2, or type 4 with SourceDC 1.
                    // The first row of the result is read unguarded, so these chart types must
                    // always return a status row.
                    if(iType == 2 || (iType == 4 && iSourceDC == 1))
                    {                        
                        m_ObjTachographBO.GetCardStatus(iChartCode,out objDsCardStatus);                        
                        sCardStatus = objDsCardStatus.Tables[0].Rows[0][0].ToString();
                    }

                    // The image index selects an icon from imgChartDisplay, in the order the
                    // images were added in LoadChartDetailPanel (0 chart, 1 driver card, 2 vehicle
                    // unit, 3 manually entered). The tooltips in lstChartList_MouseMove follow the
                    // same order, so all three must be kept aligned.
                    switch(iType)
                    {
                        case 0:
                        case 1:
                        case 16:
                        case 17:
					        oListViewItem.ImageIndex = 0; 
						    break;
					    case 2:
					        // A type 2 chart shows the manual-entry icon when its card status is
					        // "Y", and the driver-card icon otherwise.
					        if(sCardStatus == "Y")
                                oListViewItem.ImageIndex = 3;
					        else
					            oListViewItem.ImageIndex = 1;
						    break;
					    case 4:
						    oListViewItem.ImageIndex = 2;
						    break;
					    // Device types not listed fall back to the chart icon.
					    default:
						    oListViewItem.ImageIndex = 0; 
						    break;
					}

					lstChartList.Items.Add(oListViewItem);    
                }

                // The list is shown once filled, even when no charts were found.
                lstChartList.Show();
                axSVChartControl.DriverCode = m_ObjSelectedDriver.DriverCode;
                // Setting ChartCode to -1 marks that no chart is selected, so CheckValidChartId
                // rejects actions until the user picks one from the refreshed list.
                m_ObjSelectedChart.ChartCode = -1;
            }
            catch ( System.Exception eChartException )
            {
                Logger.GetInstance().Log(eChartException.Message, "GetChartList", this.GetType().ToString());
            }
        }

        private void OnCommandCancel(object sender, System.EventArgs e)
        {
            // For an existing chart, cancel restores the shift baseline from the database, undoing
            // any shifts applied during this session.
            if(!bNeworOld)
            {
                iDisplayVal = m_ObjTachographBO.DisplayShiftValue(iChartCode);
                iPrevShift = iDisplayVal;
            }

            // The entry panel always sets Addition, so Cancel there skips the chart selection
            // check.
            if (eSelectedAttribute != ChartAttributeDisplayed.Addition)
            {
                if (!CheckValidChartId())
                {
                    return;
                }
            }

            try
            {
                // If the chart has been deleted, cancel stops after the message. Otherwise the
                // baseline time is refreshed before the changes are discarded, so a later save
                // compares against the current stored state.
                bool bExising = !bNeworOld && new BOTachograph().CheckChartForDeletion(iChartCode);
                if(bExising)
                {
                    MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                    
                DataSet objDataSet = new DataSet();
                int iRetVal = new BOTachograph().GetLastModifiedTimeOfChart(iChartCode,out objDataSet);
                if(objDataSet.Tables[0].Rows.Count !=0)
                    LatestModifiedTimeOfChart = Convert.ToInt32(objDataSet.Tables[0].Rows[0][0]);
                else
                    LatestModifiedTimeOfChart = 0;
           
                axSVChartControl.ChartLastModifiedTime = LatestModifiedTimeOfChart;
            }
            catch(Exception eCancelException)
            {
                // A failure in these checks is shown as the full exception text, and the discard
                // below still runs.
                MessageBox.Show(eCancelException.ToString());
            }
            
           
            try
            {
                axSVChartControl.Visible = true;
                // The control is made visible before DiscardChanges is called on it.
                axSVChartControl.DiscardChanges();
                
                // Only reader type 17 has its state label reset to off here.
                if(axSVChartControl.ReaderType == 17)
                {
                    lblChartAnalyserState.Visible = true;
                    lblCOMPortNo.Visible = true;
                    strCAState = ResourceHandler.GetValue("TCO.IDS_QFOSSTATEOFF", Globals.GetInstance().Culture);
                }
                lblChartAnalyserState.Text = strCAState;
                lblChartAnalyserState.Image = new Bitmap(Globals.GetInstance().IconLocation + "Red.jpg");
            }
            catch(Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "OnCommandCancel", this.GetType().ToString());
            }
        }
    
        /// <summary>
        /// Makes the control visible and calls DiscardChanges on it; the modify flow runs it
        /// straight after loading the chart.
        /// </summary>
        private void RefreshChart()
        {         
            try
            {		
                axSVChartControl.Visible = true;
                axSVChartControl.DiscardChanges();
            }
            catch(Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "OnCommandCancel", this.GetType().ToString());
            }
        }

        private void OnCommandSave(object sender, System.EventArgs e)
        {             

            bool Result = true;
            // New charts (bNeworOld true) skip the deletion and modification checks, because there
            // is no stored row to compare against; Result stays true and the chart is saved
            // directly.
            if(!bNeworOld)
            {
                bool bExising = new BOTachograph().CheckChartForDeletion(iChartCode);
                if(bExising)
                {
                    MessageBox.Show(ResourceHandler.GetValue("TcoUI.DeleteConcurrency",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DataSet objDataSet = new DataSet();
                int iRetVal = new BOTachograph().GetLastModifiedTimeOfChart(iChartCode,out objDataSet);
                if(objDataSet.Tables[0].Rows.Count !=0)
                {
                    LatestModifiedTimeOfChartFinal = Convert.ToInt32(objDataSet.Tables[0].Rows[0][0]);
                }
                else
                {
                    LatestModifiedTimeOfChartFinal = 0;
                }

                // Optimistic concurrency check: the save goes ahead only if the chart's
                // last-modified time in the database still equals the value read when editing
                // began (LatestModifiedTimeOfChart). If another user saved the chart in between,
                // the two differ and the save is refused with the modify-concurrency message.
                if(LatestModifiedTimeOfChartFinal == LatestModifiedTimeOfChart)
                {
                    Result = true;
                }
                else
                {
                    Result = false;
                }
            }

            if (Result)
            {
                cmdCancel.Enabled = true;
                    
                try
                {
                    // If SaveChart throws, m_bResult becomes false and the stored time and shift
                    // are not read again.
                    axSVChartControl.SaveChart();
                }
                catch(Exception eChartException)
                {
                    Logger.GetInstance().Log(eChartException.Message, "OnCommandSave", this.GetType().ToString());
                    m_bResult = false;
                    return;
                }
            }
            else
            {

                MessageBox.Show(ResourceHandler.GetValue("TcoUI.ModifyConcurrency",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // After a successful save the stored last-modified time is re-read so that a second
            // save from this same screen compares against the time this save produced, not the one
            // from before it. Without this, every later save in the same session would be rejected
            // as a concurrent change.
            DataSet objDataSet1 = new DataSet();
            int iRetVal1 = new BOTachograph().GetLastModifiedTimeOfChart(iChartCode,out objDataSet1);
            if(objDataSet1.Tables[0].Rows.Count !=0)
                LatestModifiedTimeOfChart = Convert.ToInt32(objDataSet1.Tables[0].Rows[0][0]);
            else
                LatestModifiedTimeOfChart = 0;

            // The main window reads this back through ResultedCallback.
            m_bResult = true;
            // For an existing chart the persisted shift value is re-read after saving, and both
            // iDisplayVal and iPrevShift are reset to it, so the next shift is computed relative
            // to what is now stored.
            if(!bNeworOld)
            {
                iDisplayVal = m_ObjTachographBO.DisplayShiftValue(iChartCode);
                iPrevShift = iDisplayVal;
            }            
        }

        private void OnCommandMasterRecords(object sender, System.EventArgs e)
        {
        }

        private void OnCommandEvaluationMonth(object sender, System.EventArgs e)
        {
            ChangeDate();
        }

        /// <summary>
        /// Always returns true, so callers always treat the panel as unloadable.
        /// </summary>
        public bool PanelUnloaded()
        {
            return true;
        }

        /// <summary>
        /// Every key press in the month box opens the month dialog, and the box's text is then
        /// replaced with the chosen month.
        /// </summary>
        private void OnEditEvaluationMonth(object sender, KeyEventArgs e)
        {      
           ChangeDate();
        }
        #endregion Private Member Functions

        #region Private Helper Methods
        private bool CheckValidChartId()
        {
			// Any code below 1, including the -1 set after each list reload, counts as "no chart
			// selected".
			if(m_ObjSelectedChart.ChartCode < 1)
			{
                // The user sees the no-chart message and the calling handler stops.
                MessageBox.Show(ResourceHandler.GetValue("TCO.IDS_MSG_NOCHART", Globals.GetInstance().Culture), ResourceHandler.GetValue("TCO.IDS_APPLICATION_NAME", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
       
        /// <summary>
        /// Selects the combo entry at the site's array index. When the index changes, the combo
        /// raises OnSiteSelected, which reloads the drivers; with no match nothing changes, and
        /// with duplicate codes the last one wins.
        /// </summary>
        public void SelectSite(long sitecode)
        {
            for(int i=0;i< m_ObjSiteArr.Length;i++)
            {
                if(m_ObjSiteArr[i].SiteCode == sitecode)
                {
                    cbxSiteList.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Selects the combo entry at the driver's array index. When the index changes,
        /// OnDriverSelected loads that driver's charts; errors are shown as the full exception
        /// text.
        /// </summary>
        public void SelectDriver(long drivercode)
        {
            try
            {
                for(int i=0;i< m_ObjDriverArr.Length;i++)
                {
                    if(m_ObjDriverArr[i].DriverCode == drivercode)
                    {
                        cbxDriverList.SelectedIndex = i;
                    }
                }
            }
            catch(Exception eChartException)
            {
                MessageBox.Show(eChartException.ToString());
            }
        }

        /// <summary>
        /// Reloads the list, then finds the chart by code and shows its centre field directly,
        /// without OnChartIDSelected. The view buttons therefore stay as GetChartList left them,
        /// all disabled, and m_iChartCode is not updated, so picking this chart from the list later
        /// reloads it.
        /// </summary>
        public void SelectChart(long chartcode)
        {
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["TCD"]);

            GetChartList();
            for(int i=0;i< m_ObjChartArr.Length;i++)
            {
                if(m_ObjChartArr[i].ChartCode == chartcode)
                {
                    m_ObjSelectedChart = m_ObjChartArr[i];
                    axSVChartControl.ChartCode = m_ObjSelectedChart.ChartCode;
                    eSelectedAttribute = ChartAttributeDisplayed.Centre;
                    axSVChartControl.DisplayCenterField();
                    axSVChartControl.Show();
                    m_bFromMainMenu = false;
                }
            }
            // The chart details node is selected even when no chart matched.
            m_AppWindow.SelectNode("ChartDetails");
        }
        
        private void GetSiteList()
        {
			string sOrderBy	= "";
			
			string sDisplayString;
			sDisplayString = System.Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"] ).Trim();
			// The site display setting must match one of these strings exactly. Otherwise sOrderBy
			// stays empty and sites come back unordered.
			if(sDisplayString.Equals("City,Site Code order by city")) //  City,Site Code order by city
			{
				sOrderBy = "order by KF_CITY";
			}
			else if(sDisplayString.Equals("Site Name, Site code order by site name")) //Site Name, Site code order by site name
			{
				sOrderBy = "order by KF_SITE_NAME";
			}
			else if(sDisplayString.Equals("Site code order by site code")) //  Site code order by site code
			{
				sOrderBy = "order by KF_SITE_ID";
			}

            // The site array comes from the business layer in sOrderBy order, while the combo is
            // filled separately from its own data set.
            m_ObjTachographBO.GetSiteList(out m_ObjSiteArr,sOrderBy);   			
			m_strSiteCode = DBGlobals.FillSiteCombo( cbxSiteList, ref m_SiteDS );   
            // FindString matches the first item whose text starts with the given string, ignoring
            // case, and returns -1 when none does.
            m_CurrentSiteIndex = cbxSiteList.FindString(cbxSiteList.Text.Trim());
        }

        /// <summary>
        /// Lets the user pick a new evaluation month, then reloads drivers and charts for it and
        /// keeps the control's date in step.
        /// </summary>
        private void ChangeDate()
        {
            try
            {
                m_iChartCode = 0;

				// The driver code is saved here and restored at the end, because refilling the
				// driver combo and reloading charts can change the control's DriverCode.
				int iDriverCode = axSVChartControl.DriverCode;
                // The dialog opens on the month currently shown. After it closes, its year and
                // month are read directly, without checking the dialog result.
                DateDialog oDateDialog = new DateDialog();
                string sMonthNm = txtEvaluationMonth.Text;
                oDateDialog.SetMonth(sMonthNm,1); //Day is dummy here
                oDateDialog.ShowDialog( this );

                string strYear = oDateDialog.GetYear().ToString();
                string strResMonth = ResourceHandler.GetValue( "EvaluationMonth."+oDateDialog.GetMonthString(), Globals.GetInstance().Culture );
                // Here the month and year are joined by a comma with no space.
                txtEvaluationMonth.Text = strResMonth.Trim() + ','  + strYear;
				// The session value is updated only if it already exists; otherwise the month
				// chosen here is not stored in the session.
				if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
				{
					Globals.GetInstance().SessionInfo["EvaluationMonth"]   = txtEvaluationMonth.Text;
				}

                // The evaluation period is always the first day of the chosen month at midnight.
                DateTime inDateTime = new DateTime(oDateDialog.GetYear() , oDateDialog.GetMonth(), 1, 0, 0, 0);
				m_EvaluationPeriod = inDateTime; 
				oDateDialog.Dispose();

				// Driver order and display format come from the control's properties here, not
				// from the driver reference setting that OnSiteSelected uses.
				string driverselctioncriteria = axSVChartControl.DriverSelectionCriteria;
                // m_strSiteCode must already hold a numeric site code from an earlier site
                // selection.
                long iSiteCode	 = Convert.ToInt32(m_strSiteCode);
				m_ObjTachographBO.GetDriverList(iSiteCode, out m_ObjDriverArr,driverselctioncriteria);
                lstChartList.Items.Clear();

                string sDisplayString;
                sDisplayString = axSVChartControl.DriverDisplayCriteria;
  
                // Build display string
                for(int i = 0 ;i < m_ObjDriverArr.Length; i++)
                {
                    string sDriverInfo = sDisplayString;                    

                    sDriverInfo = sDriverInfo.Replace("DRIVER CODE",m_ObjDriverArr[i].Reference);	
                    sDriverInfo = sDriverInfo.Replace("SURNAME", m_ObjDriverArr[i].SurName  );
                    sDriverInfo = sDriverInfo.Replace("FORENAME", m_ObjDriverArr[i].ForeName );
                    sDriverInfo = sDriverInfo.Replace("NAME", m_ObjDriverArr[i].SurName + ", " + m_ObjDriverArr[i].ForeName );
                }

                // The driver combo is refilled and its code saved to the session before the charts
                // for the new month are loaded.
                m_strDriverCode = DBGlobals.FillDriverCombo( cbxDriverList, m_strSiteCode, ref m_DriverDS );
                Globals.GetInstance().SessionInfo["Driver"]   = m_strDriverCode;
                GetChartList();

                 string sDate = string.Format("{0}-{1}-{2}", inDateTime.Year, inDateTime.Month, inDateTime.Day);
				 // The control reports EvaluationDate as month/day/year, so the comparison needs
				 // this form. The yyyy-M-d form in sDate is what gets assigned afterwards.
				 string sOcxDt = string.Format("{0}/{1}/{2}", inDateTime.Month, inDateTime.Day, inDateTime.Year); // month/day/year

			
                 // In modify mode, a change of month switches editing to the first chart of the
                 // new month. If the new month has no charts, the screen leaves modify mode and
                 // falls back to the detail panel.
                 if(iModifyFlag == 1)
                 {
					// The control's date has not been updated yet, so the check sees the previous
					// month; if the control already shows this month, editing stays on the current
					// chart.
					if(axSVChartControl.EvaluationDate != sOcxDt)
					{
						if(m_ObjChartArr.Length > 0)
						{
							m_ObjSelectedChart = m_ObjChartArr[0];
							OnModifyChart();
						}
						else
						{
							iModifyFlag = 0;
                            m_iChartCode = 0;
							LoadChartDetailPanel(m_AppWindow,ref m_ContentPanel,ref m_NavigationPanel,ref m_CountryIdentifier,0);
						}
					}
                 }

				// The new date is assigned only after the modify check, so that check compares
				// against the old value.
				axSVChartControl.EvaluationDate = sDate;

				if (eSelectedAttribute == ChartAttributeDisplayed.Addition)
				{
					axSVChartControl.Show();
				}
				else
				{
					axSVChartControl.Hide();
				}
				axSVChartControl.DriverCode = iDriverCode;
                

            }
            catch(Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "ChangeDate", this.GetType().ToString());
            }
        }

        /// <summary>
        /// Tooltips are attached only when the Hint setting is on.
        /// </summary>
        private void LoadToolTips()
        {
            bool bToolTipshowns = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
            if (bToolTipshowns) //Hints are ON so tool tip must be shown
            {
                // Each button gets its own ToolTip component, and a new set is created on every
                // panel load.
                ToolTip oToolTip1 = new ToolTip();
                oToolTip1.ShowAlways = true;
                oToolTip1.SetToolTip(cmdAudit, ResourceHandler.GetValue("TCO.IDS_BUTTONAUDITTT", Globals.GetInstance().Culture));

                ToolTip oToolTip2 = new ToolTip();
                oToolTip2.ShowAlways = true;
                oToolTip2.SetToolTip(cmdBack, ResourceHandler.GetValue("TCO.IDS_BUTTONBACKTT", Globals.GetInstance().Culture));

                ToolTip ooToolTip3 = new ToolTip();
                ooToolTip3.ShowAlways = true;
                ooToolTip3.SetToolTip(cmdChart, ResourceHandler.GetValue("TCO.IDS_BUTTONCHARTTT", Globals.GetInstance().Culture));

                ToolTip oToolTip4 = new ToolTip();
                oToolTip4.ShowAlways = true;
                oToolTip4.SetToolTip(cmdDelete, ResourceHandler.GetValue("TCO.IDS_BUTTONDELETETT", Globals.GetInstance().Culture));

                ToolTip oToolTip5 = new ToolTip();
                oToolTip5.ShowAlways = true;
                oToolTip5.SetToolTip(cmdFault, ResourceHandler.GetValue("TCO.IDS_BUTTONEVENTTT", Globals.GetInstance().Culture));

                ToolTip oToolTip6 = new ToolTip();
                oToolTip6.ShowAlways = true;
                oToolTip6.SetToolTip(cmdInfo, ResourceHandler.GetValue("TCO.IDS_BUTTONINFOTT", Globals.GetInstance().Culture));

                ToolTip oToolTip7 = new ToolTip();
                oToolTip7.ShowAlways = true;
                oToolTip7.SetToolTip(cmdModes, ResourceHandler.GetValue("TCO.IDS_BUTTONMODESTT", Globals.GetInstance().Culture));

                ToolTip oToolTip8 = new ToolTip();
                oToolTip8.ShowAlways = true;
                oToolTip8.SetToolTip(cmdModify, ResourceHandler.GetValue("TCO.IDS_BUTTONMODIFYTT", Globals.GetInstance().Culture));

                ToolTip oToolTip9 = new ToolTip();
                oToolTip9.ShowAlways = true;
                oToolTip9.SetToolTip(cmdCancel, ResourceHandler.GetValue("TCO.IDS_BUTTONCANCELTT", Globals.GetInstance().Culture));

                ToolTip oToolTip10 = new ToolTip();
                oToolTip10.ShowAlways = true;
                oToolTip10.SetToolTip(cmdSave, ResourceHandler.GetValue("TCO.IDS_BUTTONSAVETT", Globals.GetInstance().Culture));

                ToolTip oToolTip11 = new ToolTip();
                oToolTip11.ShowAlways = true;
                oToolTip11.SetToolTip(lblChartAnalyserState, ResourceHandler.GetValue("TCO.IDS_ANALYZERSTATETT", Globals.GetInstance().Culture));

                ToolTip oToolTip12 = new ToolTip();
                oToolTip12.ShowAlways = true;
                oToolTip12.SetToolTip(cmdShiftChart, ResourceHandler.GetValue("TCO.IDS_BUTTONSHIFTTT", Globals.GetInstance().Culture));
            }
        }

        /// <summary>
        /// Applies three font groups from the settings: the identifier strip, the chart list and
        /// the navigation bar. A missing colour entry makes the Color cast throw, and the exception
        /// reaches the calling panel loader's catch.
        /// </summary>
        private void LoadFonts()
        {                         
            // Country identifier
            lblEvaluationMonth.Font         = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            lblEvaluationMonth.ForeColor    = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];

            txtEvaluationMonth.Font         = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            txtEvaluationMonth.ForeColor    = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            
            lblDriver.Font                  = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            lblDriver.ForeColor             = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];

            lblSite.Font                    = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            lblSite.ForeColor               = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];

            cbxDriverList.Font              = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cbxDriverList.ForeColor         = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];

            cbxSiteList.Font                = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cbxSiteList.ForeColor           = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];

            cmdEvaluationMonth.Font         = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdEvaluationMonth.ForeColor    = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];

            
            // Content
            lstChartList.Font               = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            lstChartList.ForeColor          = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

            // ContentNav
            lblChartAnalyserState.Font      = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            lblCOMPortNo.Font               = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdAudit.Font                   = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdBack.Font                    = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdCancel.Font                  = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdChart.Font                   = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdDelete.Font                  = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdFault.Font                   = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdInfo.Font                    = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdModes.Font                   = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdModify.Font                  = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdSave.Font                    = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            cmdShiftChart.Font              = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));

            lblChartAnalyserState.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            lblCOMPortNo.ForeColor          = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdAudit.ForeColor              = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdBack.ForeColor               = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdCancel.ForeColor             = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdChart.ForeColor              = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdDelete.ForeColor             = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdFault.ForeColor              = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdInfo.ForeColor               = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdModes.ForeColor              = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdModify.ForeColor             = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdSave.ForeColor               = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdShiftChart.ForeColor         = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];

       }

		/// <summary>
		/// The language file path is the registry resource path plus the file name and the current
		/// culture; for example, "Lang" with culture "en" gives "Lang.en.txt".
		/// </summary>
		private void LoadLanguageFile()
		{
			// Make the Resource Path dynamic
			string strResourcePath = RegistryHandler.ReadValueLM("ResourcePath","SOFTWARE\\QUARIREX\\TISOffice\\Common");
			string strLanguageFileName = RegistryHandler.ReadValueLM("LanguageFileName","SOFTWARE\\QUARIREX\\TISOffice\\Common");
			string strCulture =  m_ObjAppGlobals.Culture;
			string strLanguageFile = strResourcePath + "\\" + strLanguageFileName + "."+ strCulture + ".txt";
			
			// Pass the language file path to the chart control
            axSVChartControl.SetLanguageFile(strLanguageFile);
		}
		
		private void OnChartlistSorted(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{

			// The date column sorts as dates and the time column as numbers. Each click reverses
			// the current order.
			if(e.Column == 0)
			{
				m_ChartListColumnSorter.DataType = typeof(System.DateTime);
			}
			if(e.Column == 1)
			{
				m_ChartListColumnSorter.DataType = typeof(double);
			}

			if ( m_ChartListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending )
			{
					m_ChartListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
			}
			else
			{
					m_ChartListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
			}

			// A click on the hidden code column keeps whichever data type was set last.
			m_ChartListColumnSorter.ColumnIndex = e.Column;
			lstChartList.Sort();
		}

        private void AxEventChartAnalyzer(object sender, AxSVCHARTCONTROLLib._DSVChartControlEvents_ChartAnalyzerEvent e)
        {
            // Only ports 1 to 4 count as a connected analyser. It then shows as on, with its COM
            // port label and a green icon; any other value resets the display to off with a red
            // icon.
            if((e.port>0)&&(e.port<5))
            {
                // For example, port 3 shows as COM3.
                lblCOMPortNo.Text =  "COM" + System.Convert.ToString(e.port);
                if(axSVChartControl.ReaderType == 1)
                {
                    lblChartAnalyserState.Visible = true;
                    lblCOMPortNo.Visible = true;
                    strCAState = ResourceHandler.GetValue("TCO.IDS_ANALYZERSTATEON", Globals.GetInstance().Culture);
                }

                if(axSVChartControl.ReaderType == 17)
                {
                    lblChartAnalyserState.Visible = true;
                    lblCOMPortNo.Visible = true;
                    strCAState = ResourceHandler.GetValue("TCO.IDS_QFOSSTATEON", Globals.GetInstance().Culture);
                }
                lblChartAnalyserState.Text = strCAState;

                lblChartAnalyserState.Image = new Bitmap(Globals.GetInstance().IconLocation + "Green.jpg");
            }			
            else
            {
                lblCOMPortNo.Text = " ";
               
                if(axSVChartControl.ReaderType == 1)
                {
                    lblChartAnalyserState.Visible = true;
                    lblCOMPortNo.Visible = true;
                    strCAState = ResourceHandler.GetValue("TCO.IDS_ANALYZERSTATEOFF", Globals.GetInstance().Culture);
                }

                if(axSVChartControl.ReaderType == 17)
                {
                    lblChartAnalyserState.Visible = true;
                    lblCOMPortNo.Visible = true;
                    strCAState = ResourceHandler.GetValue("TCO.IDS_QFOSSTATEOFF", Globals.GetInstance().Culture);
                }
                lblChartAnalyserState.Text = strCAState;

                lblChartAnalyserState.Image = new Bitmap(Globals.GetInstance().IconLocation + "Red.jpg");
            }
        }

        /// <summary>
        /// When the control reports a deletion, the list is reloaded so the deleted chart
        /// disappears, and the control is hidden because no chart is selected.
        /// </summary>
        private void AxChartDeleted(object sender, System.EventArgs e)
        {
            try
            {
                GetChartList();
                axSVChartControl.Hide();
            }
            catch(Exception eChartException)
            {
                //  Log the exception and continue
                Logger.GetInstance().Log(eChartException.Message, "AxTCOChartDeleted", this.GetType().ToString());
            }
        }

        private void AxControlError(object sender, AxSVCHARTCONTROLLib._DSVChartControlEvents_ControlErrorEvent e)
        {
            // Error code -100 disables Save and 100 enables it. Any other code is written only to
            // the tachograph log.
            if(e.lErrorCode == -100)
            {
                cmdSave.Enabled = false;
            }
            else if(e.lErrorCode == 100)
            {
                cmdSave.Enabled = true;
                
                if(axSVChartControl.ReaderType == 17)
                {
                    lblChartAnalyserState.Visible = true;
                    lblCOMPortNo.Visible = true;
                    strCAState = ResourceHandler.GetValue("TCO.IDS_QFOSSTATEOFF", Globals.GetInstance().Culture);
                    lblChartAnalyserState.Text = strCAState;
                    
                    lblChartAnalyserState.Image = new Bitmap(Globals.GetInstance().IconLocation + "Red.jpg");
                   
                }
            }
            else
                m_TLogger.Log(e.szErrorMessage);
        }
        #endregion Private Helper Methods
      
        #region Implementation of callback methods

        /// <summary>
        /// Returns the last instance created by GetInstance, or null before the first call.
        /// </summary>
        public static UITachographChart ObjectState()
        {
            return m_ObjReference;
        }

        /// <summary>
        /// Sets the control's device state and then closes its database instance and the log, so
        /// the control is no longer usable afterwards.
        /// </summary>
        public void SetDeviceState(bool state)
        {
            axSVChartControl.DeviceState = state;
            axSVChartControl.CloseDBInstance();
            m_TLogger.Close();
        }

        /// <summary>
        /// Called when the main window leaves this screen. If Save is enabled, the user is asked
        /// whether to save. Returning cmdSave lets the caller perform the save. Returning null
        /// means the screen can close, after the database instance and log have been released.
        /// </summary>
        public System.Object ReceiveCallback(System.Object objRetVal)
        {
            // m_bDirty is taken from the Save button's state, so an enabled Save counts as unsaved
            // changes.
            m_bDirty = false;

            if(cmdSave.Enabled) m_bDirty = true;

            if ( m_bDirty )
            {
                m_bDirty = false;
                if ( MessageBox.Show( ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
                {
                    // Returning the Save button lets the main window trigger the save; the
                    // database instance and log are left open in this case.
                    return cmdSave;
                }
                else
                {
                    axSVChartControl.CloseDBInstance();
                    m_TLogger.Close();
                    return null;
                }
            }
            else
            {
                axSVChartControl.CloseDBInstance();
                m_TLogger.Close();
                return null;
            }
        }

        /// <summary>
        /// Returns the boxed outcome of the last save: true only after SaveChart succeeded and the
        /// stored time was read again.
        /// </summary>
        public System.Object ResultedCallback(System.Object objRetVal)
        {
            return m_bResult;
        }

        #endregion Implementation of callback methods

        /// <summary>
        /// Blanks the list's own tooltip so that only the per-item tooltips set on mouse move
        /// appear.
        /// </summary>
        private void lstChartList_MouseEnter(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(lstChartList, "");
        }

        private void lstChartList_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                int iImgIndex = -1;
                try
                {
                    // GetItemAt returns null over empty space. The resulting exception simply ends
                    // the handler without setting a tooltip.
                    iImgIndex = lstChartList.GetItemAt(e.X, e.Y).ImageIndex;
                }
                catch ( Exception eDummy )
                {
                    Exception eNewEx = eDummy;
                    return;
                }
                // An image index outside 0 to 3 gives an empty tooltip.
                string strToolTipText = "";

                // 0		Chart
                // 1		Driver card
                // 2		Vehicle unit
                // 3		Manually entered

                if (iImgIndex == 0)
                {
                    strToolTipText = strToolTip1;
                }
                else if (iImgIndex == 1)
                {
                    strToolTipText = strToolTip2;
                }
                else if (iImgIndex == 2)
                {
                    strToolTipText = strToolTip3;
                }
                else if (iImgIndex == 3)
                {
                    strToolTipText = strToolTip4;
                }

                // Item tooltips are switched on here on each move, not during setup.
                lstChartList.ShowItemToolTips = true;
                lstChartList.GetItemAt(e.X, e.Y).ToolTipText = strToolTipText;
            }
            catch ( Exception eDummy )
            {
                Exception eNewEx = eDummy;
                Logger.GetInstance().Log("Error : " + eNewEx.Message, "lstChartList_MouseMove", "UITachographChart");
            }
        }

        private void OnShiftChart(object sender, System.EventArgs e)
        {
            try
            {
                // The dialog starts at iDisplayVal, the stored shift, not at iPrevShift.
                UIShiftChart objUIShiftChart = new UIShiftChart(iDisplayVal);
                objUIShiftChart.ShowDialog();
                // An iCancelFlag of 1 means the shift dialog was dismissed; nothing is sent to the
                // control and iPrevShift is left unchanged.
                if(objUIShiftChart.iCancelFlag != 1)
                {
                    int iShift = objUIShiftChart.iShiftVal;
                    // The control receives the change relative to the previous shift, plus the new
                    // absolute value. For example, with a previous shift of 10 and an entered
                    // value of 25, the delta passed is 15 and iPrevShift becomes 25. Updating
                    // iPrevShift only after the subtraction keeps the next delta relative to this
                    // entry.
                    objUIShiftChart.iShiftVal = objUIShiftChart.iShiftVal - iPrevShift;
                    iPrevShift = iShift;

                    axSVChartControl.ShiftChart(objUIShiftChart.iShiftVal, iShift);
                }
            }
            catch(Exception eChartException)
            {
                Logger.GetInstance().Log(eChartException.Message, "OnShiftChart", this.GetType().ToString());
            }
        }

        private void cbxDriverList_DropDown(object sender, EventArgs e)
        {
            // The drop-down opens 250 pixels wide each time; the closed combo keeps its own width.
            cbxDriverList.DropDownWidth = 250;
        }

        private void UITachographChart_Load(object sender, EventArgs e)
        {

        }   
    }
}
