/*
 * Drives a tachograph chart scanning screen that wraps an ActiveX chart control and an external
 * Optiscan process. GetInstance kills any running Optiscan processes, disposes the previous screen
 * and its chart control, and builds a fresh one. The constructor empties OptiScan.ini, sizes chart
 * tabs to the localized chart name, and passes database, language, evaluation and usage settings
 * to the chart control. LoadChartEntryPanel must then receive the host window's panels: it moves
 * the form's controls into them, hooks the window's callbacks, rewrites the ini file and starts
 * the scanner. CreateTabClickImage uses the window stored there and keeps a sorted list of shown
 * chart indices (0 to 5) in m_ChartTabIndex, with its count in iNoOfCharts, rebuilding the tabs
 * and six chart pictures from it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;

using Siemens.QUARIREX.Fleet.KISCAN.Common ;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO ;
using Siemens.QUARIREX.Fleet.KISCAN.Basic ;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// This is a Form designer class
	/// </summary>
    public partial class UIScanTachographChart : System.Windows.Forms.Form
    {
        /// <summary>
        /// profile containing the setting info
        /// </summary>
        private  Profile m_Profile;
		/// <summary>
		/// count of charts
		/// </summary>
		private int iNoOfCharts;
		/// <summary> 
		/// Used to store previous scanned chart count
		/// </summary>
		private int iPrevCountOfCharts;
		/// <summary>
		/// Used for optiscan process
		/// </summary>
		private bool bKillOptiScan;
        /// <summary>
        /// Instance of main window
        /// </summary>
        private MainWindow myWindow;
		/// <summary>
		/// Apply to chart dialog
		/// </summary>
		private ApplyToChart m_applyToChart;
		/// <summary>
		/// Used to store all tacho types
		/// </summary>
		private DataSet dsTachoTypes;
		/// <summary>
		///used to store all chart types
		/// </summary>
        private DataSet dsChartTypes;
		/// <summary>
		/// Indexes of charts
		/// </summary>
        private int[] m_ChartTabIndex;
		/// <summary>
		/// indexes of charts
		/// </summary>
        private int[] m_AllChartTabIndex;
		/// <summary>
		/// Tab size for charts
		/// </summary>
        private int TabSize = 9;
		/// <summary>
		/// Prev index of tab
		/// </summary>
        int iPreviousIndex;
		/// <summary>
		/// Current index of tab
		/// </summary>
        int iCurrentIndex;
		/// <summary>
		/// instance of Vochart
		/// </summary>
        private VOChart m_ObjSelectedChart;
		/// <summary>
		/// Instance of vodrivertag
		/// </summary>
        private VODriverTag m_ObjSelectedDriver;
		/// <summary>
		/// Instance of vositetag
		/// </summary>
        private VOSiteTag m_ObjSelectedSite;
		/// <summary>
		/// Used to check whether the ini needs to be changed or not
		/// </summary>
		private bool m_bCheckIniForChange = true;
		/// <summary>
		/// Instance of global class used for calling single objects across the namspace
		/// </summary>
        private Globals m_ObjAppGlobals;
		/// <summary>
		/// used to read/write data to database
		/// </summary>
        private DBGlobals m_ObjDBGlobals;
		/// <summary>
		/// Get site list for the first time
		/// </summary>
        private DataSet m_SiteDS;
		/// <summary>
		///Writing logfile data
		/// </summary>
        private TCOLogger m_TLogger1;
		/// <summary>
		/// Instance of mainwindow careted to set the panels on the first screen
		/// </summary>
		private MainWindow m_AppWindow;
		/// <summary>
		/// Panel containing the navigation charts
		/// </summary>
        private Panel m_NavigationPanel;
		/// <summary>
		/// Panel containing the Country Country Identifier
		/// </summary>
        private Panel m_CountryIdentifier;
		/// <summary>
		/// Panel containing the content
		/// </summary>
        private Panel m_ContentPanel;
		/// <summary>
		/// Evaluation period
		/// </summary>
        private DateTime m_EvaluationPeriod;
		/// <summary>
		/// Used to check whether the database is updated with site data
		/// </summary>
        private bool m_bResult;
		/// <summary>
		/// Index of first Chart
		/// </summary>
        private int iFirstChart = 7;
		/// <summary>
		/// Index of second chart
		/// </summary>
        private int iSecondChart = 7;
		/// <summary>
		/// Index of third chart
		/// </summary>
        private int iThirdChart = 7;
		/// <summary>
		/// Index of fourth chart
		/// </summary>
        private int iFourthChart = 7;
		/// <summary>
		/// Index of fifth chart
		/// </summary>
        private int iFifthChart = 7;
		/// <summary>
		/// Index of sixth chart
		/// </summary>
        private int iSixthChart = 7;
        /// <summary>
        /// Chart selection
        /// </summary>
        private int iChartSelection = 0;
		/// <summary>
		/// Flag to indicate which chart needs to be shown or not
		/// </summary>
		private int iShowChart1 = 0;
		/// <summary>
		/// Flag to indicate which chart needs to be shown or not
		/// </summary>
        private int iShowChart2 = 0;
		/// <summary>
		/// Flag to indicate which chart needs to be shown or not
		/// </summary>
        private int iShowChart3 = 0;
		/// <summary>
		/// Flag to indicate which chart needs to be shown or not
		/// </summary>
        private int iShowChart4 = 0;
		/// <summary>
		/// Flag to indicate which chart needs to be shown or not
		/// </summary>
        private int iShowChart5 = 0;
		/// <summary>
		/// Flag to indicate which chart needs to be shown or not
		/// </summary>
        private int iShowChart6 = 0;
        /// <summary>
        /// Used to store the current site index in the site combobox
        /// </summary>
        private int m_CurrentSiteIndex = 0;
        /// <summary>
        /// To store the site name selected in the combobox
        /// </summary>
        private string m_strSiteCode;

		/// <summary>
		/// To store the value read from OP.INI file for the scan sequence direction.   
		/// </summary>
		private char m_cScanDirection;

		/// <summary>
		/// Chart control used for scanning and displaying the charts
		/// </summary>
		private AxSVCHARTCONTROLLib.AxSVChartControl axSVChartControl;
		/// <summary>
		/// Reader for text files
		/// </summary>
		private System.IO.TextReader tr;
		/// <summary>
		/// Label text
		/// </summary>
		private string label;
		/// <summary>
		/// Path of the OptiScan text file
		/// </summary>
		private string strOptiTxtPath;

		/// <summary>
		/// Save starts disabled: both the constructor and LoadChartEntryPanel turn it off, and
		/// nothing in this class turns it back on.
		/// </summary>
		internal System.Windows.Forms.Button cmdSave;
		internal System.Windows.Forms.Button cmdCancel;
		/// <summary>
		/// These three panel fields are overwritten in LoadChartEntryPanel with the host window's
		/// panels, so after that call they refer to the main window's containers.
		/// </summary>
		private System.Windows.Forms.Panel pnlContentNavigationTCOScanNew;
		private System.Windows.Forms.Panel pnlCountryIdentifier;
		private System.Windows.Forms.ComboBox cbxSiteList;
		private System.Windows.Forms.Label lblSite;
		private System.Windows.Forms.Button cmdEvaluationMonth;
		private System.Windows.Forms.TextBox txtEvaluationMonth;
		private System.Windows.Forms.Label lblEvaluationMonth;
		private System.Windows.Forms.Button cmdApplyToChart;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Button cmdScan;
		/// <summary>
		/// The first tab page is kept and renamed on every rebuild, while CreateTabClickImage
		/// removes and re-adds every other page.
		/// </summary>
		private System.Windows.Forms.TabControl tabChart;
		private System.Windows.Forms.TabPage tabPage1;
		/// <summary>
		/// pictureBox1 to pictureBox6 show charts 1 to 6 in order when ScanDirection is N, and in
		/// reverse order (chart 1 in pictureBox6) when it is Y.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox6;
		/// <summary>
		/// The six chart labels are set to empty text in LoadChartEntryPanel.
		/// </summary>
		private System.Windows.Forms.Label ChartImgLbl2;
		private System.Windows.Forms.Label ChartImgLbl4;
		private System.Windows.Forms.Label ChartImgLbl6;
		private System.Windows.Forms.Label ChartImgLbl1;
		private System.Windows.Forms.Label ChartImgLbl3;
		private System.Windows.Forms.Label ChartImgLbl5;
		private System.ComponentModel.IContainer components;

		/// <summary>
        /// Get Instance of UIScanTachographChart
		/// Created to kill the existing processes and create a new instance
		/// </summary>
        public static UIScanTachographChart GetInstance()
		{
			// If listing or killing an Optiscan process fails, the error is only logged, so a new
			// screen is built even if an old process is still running.
			try
			{
                Logger.GetInstance().Log("Start read Process by name ", "GetInstance", "UIScanTachographChart");
				System.Diagnostics.Process[] localByName = System.Diagnostics.Process.GetProcessesByName("Optiscan");
                Logger.GetInstance().Log("After start reading Process by name ", "GetInstance", "UIScanTachographChart");
				// Every process with that name is killed, not only one started by this screen.
				for(int i=0;i<localByName.Length;i++)
				{
					localByName[i].Kill();
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Exception: " + ex.Message,"GetInstance",
                                "UIScanTachographChart" );
			}


            // The previous screen, held in the static m_ObjScanReference, is torn down first, with
            // its chart control disposed before the form itself.
            if (m_ObjScanReference != null)
			{
                if (m_ObjScanReference.axSVChartControl != null)
				{
                    // Close all objects related to COM interface
                        m_ObjScanReference.axSVChartControl.Dispose();
				}
				     m_ObjScanReference.Dispose();
			}
            // Replacing the static reference means each call returns a new form, and any caller
            // still holding the old one has a disposed object.
            m_ObjScanReference = new UIScanTachographChart();
            return m_ObjScanReference;
		}

	
		/// <summary>
        /// Constructor for UIScanTachographChart
		/// </summary>
        public UIScanTachographChart()
		{

			#region "Tab size"

			// TabSize grows with the character count of the localized chart name, using a slightly
			// smaller factor for longer names: 5 characters give 5.7 × 9.5 = 54, 8 give 8.7 × 9.4
			// = 81, and 10 give 10.7 × 9.4 − 10 = 90, each truncated by the int cast.
			// CreateTabClickImage multiplies this by the tab count.
			String sTabSize = ResourceHandler.GetValue("TCO.IDS_CHARTNAME", Globals.GetInstance().Culture);
			
			if((sTabSize.Length <= Int32.Parse("0005")))
				TabSize = (int)((sTabSize.Length+0.7)*9.5);
			else if((sTabSize.Length <= Int32.Parse("0008")))
				TabSize = (int)((sTabSize.Length+0.7)*9.4);
			else
				TabSize = (int)((sTabSize.Length+0.7)*9.4-sTabSize.Length);

			#endregion

            // Both Optiscan paths are built from the installation directory read from the
            // local-machine registry. strOptiTxtPath is only stored here.
            string strInstallationDir = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");

            string strOptiIni = strInstallationDir + "\\Optiscan\\OptiScan.ini";

            strOptiTxtPath = strInstallationDir + "\\Optiscan\\OptiScan.txt";

            // Any existing OptiScan.ini is deleted, with its attributes reset first so that a
            // read-only file can still be removed. The profile opened next therefore starts empty
            // until WriteOptiScanIniFile runs in LoadChartEntryPanel.
            if (File.Exists(strOptiIni))
            {
                File.SetAttributes(strOptiIni, FileAttributes.Normal);
                File.Delete(strOptiIni);
            }
            m_Profile = new Ini(strOptiIni);
            // The chart control and the other designer fields are used only after
            // InitializeComponent runs.
            InitializeComponent();

            m_ObjAppGlobals = Globals.GetInstance();
            m_ObjDBGlobals = new DBGlobals();

            string resourcePath = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            string languageFile = RegistryHandler.ReadValueLM("LanguageFileName", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            string culture = m_ObjAppGlobals.Culture;
            // The language file path has the form resourcePath\languageFile.culture.txt, so a file
            // name Lang with culture de-DE gives ...\Lang.de-DE.txt.
            string languageFilePath = resourcePath + "\\" + languageFile + "." + culture + ".txt";

            axSVChartControl.SetLanguageFile(languageFilePath);

            string logfilePath = RegistryHandler.ReadValueLM("LogFilePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            string logfileSize = RegistryHandler.ReadValueLM("LogFileSize", "SOFTWARE\\QUARIREX\\TISOffice\\Common");

            m_TLogger1 = new TCOLogger();
            // The log goes to Tachograph.log in the configured folder. Convert.ToUInt32 throws if
            // LogFileSize is not a non-negative integer, and that exception leaves the
            // constructor.
            m_TLogger1.Create(logfilePath + "\\Tachograph.log", Convert.ToUInt32(logfileSize));

            DBConn.AccountId = Globals.AccountId;
            DBConn.DBDetails _DBDetail = new DBConn.DBDetails();
            // GetDBValues fills _DBDetail by reference for the current account. Its server,
            // catalog, user and password go straight to the chart control's own database instance.
            DBConn.GetInstance().GetDBValues(Globals.AccountId, ref _DBDetail);

            string strDbName = _DBDetail.m_strDBCatalog;
            string strServname = _DBDetail.m_strDBServer;
            string strUser = _DBDetail.m_strDBUser;
            string strPassword = _DBDetail.m_strDBPassword;
            axSVChartControl.InitDBInstance(strServname, strDbName, strUser, strPassword);
            axSVChartControl.SetScannerDevice();
            cmdSave.Enabled = false;

            m_ObjSelectedChart = new VOChart();
            m_ObjSelectedDriver = new VODriverTag();
            m_ObjSelectedSite = new VOSiteTag();


            m_ObjTachographBO = new BOTachograph();

            m_CurrentSiteIndex = 0;
            // A non-blank evaluation month already in the session takes priority. Otherwise the
            // current month's name is read from resources and paired with the year, and that text
            // is saved back to the session so that later screens see the same month.
            if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0)
            {
                txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
            }
            else
            {
                txtEvaluationMonth.Text = ResourceHandler.GetValue("EvaluationMonth." + CommonFunctions.GetMonthName(DateTime.Now.Month), Globals.GetInstance().Culture) + ", " + DateTime.Now.Year;
                Globals.GetInstance().SessionInfo["EvaluationMonth"] = txtEvaluationMonth.Text;
            }

            // m_EvaluationPeriod is parsed from the text shown in the box, so the field and the
            // display come from the same string.
            m_EvaluationPeriod = CommonFunctions.MonthYearToDate(txtEvaluationMonth.Text);
            GetSiteList();

            // Year, month and day are joined with dashes and no zero padding, so month 3 and day 1
            // give a tail of 3-1.
            string startDate = string.Format("{0}-{1}-{2}", m_EvaluationPeriod.Year, m_EvaluationPeriod.Month, m_EvaluationPeriod.Day);
            axSVChartControl.EvaluationDate = startDate;

            DataSet _usageDs = new DataSet();
            BOLogin boLogin = new BOLogin();
            // GetAllKeyDetails returning 0 is treated as success, and only then is the first
            // KT_MODULE row read.
            int iResult = boLogin.GetAllKeyDetails(ref _usageDs);
            DateTime usageStartDate = m_EvaluationPeriod;
            if (iResult == 0)
            {
                // The usage date is the module's usage start date plus KF_DURATION days, so a
                // duration of 30 moves it 30 days later. If KT_MODULE has no rows, Rows[0] throws
                // and the exception leaves the constructor.
                int iDuration = Convert.ToInt32(_usageDs.Tables["KT_MODULE"].Rows[0]["KF_DURATION"]);
                usageStartDate = Convert.ToDateTime(_usageDs.Tables["KT_MODULE"].Rows[0]["KF_USAGE_START_DATE"]);
                usageStartDate = usageStartDate.AddDays(Convert.ToDouble(iDuration));
            }
            else
                usageStartDate = m_EvaluationPeriod;

            // This uses the same unpadded year-month-day format as the evaluation date.
            string usageDate = string.Format("{0}-{1}-{2}", usageStartDate.Year, usageStartDate.Month, usageStartDate.Day);
            axSVChartControl.UsageDate = usageDate;
            m_TLogger1.Log("Scanner Module");
        }

		/// <summary>
		/// Loads the chart selection panel
		/// </summary>
        public void LoadChartEntryPanel(MainWindow inAppWindow, ref Panel inPanelContent, 
            ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
        {

            // Any exception in this block is only logged, so the screen can be left partly built,
            // with later steps such as starting the scanner or building the tabs skipped.
            try
            {
				#region "Remote Read and TCO Mode Switch Login Handling "
				// Operator and user category are set before SetupClient, then set again together
				// with the company account after SetUser further down.
				axSVChartControl.Operator = Convert.ToInt32(Globals.OperCode);
				axSVChartControl.UserCategory = Globals.UserCategory;
				#endregion

                axSVChartControl.SetupClient();

                // From here the host window's panels replace the form's own panel fields. The same
                // panels are also kept in m_NavigationPanel, m_CountryIdentifier and
                // m_ContentPanel.
                this.pnlContent = inPanelContent;
                this.pnlContentNavigationTCOScanNew = inPanelContentNavigation;
                this.pnlCountryIdentifier = inPanelCountryIdentifier;

                Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["TDC"]);

                this.myWindow = inAppWindow;

                m_AppWindow = inAppWindow;

                m_NavigationPanel = inPanelContentNavigation;

                m_CountryIdentifier = inPanelCountryIdentifier;

                m_ContentPanel = inPanelContent;

                m_AppWindow.Invalidate(false);

                    // The icons are loaded from files in the configured icon folder. If a file
                    // cannot be loaded, the Bitmap constructor throws and setup ends in the catch
                    // below.
                    cmdEvaluationMonth.Image = new Bitmap(m_ObjAppGlobals.IconLocation + "Changemonth.jpg");
				    cmdCancel.Image     = new Bitmap(m_ObjAppGlobals.IconLocation + "cancel.ico");
				    cmdSave.Image       = new Bitmap(m_ObjAppGlobals.IconLocation + "save.ico");
				    cmdScan.Image       = new Bitmap(m_ObjAppGlobals.IconLocation + "Scanner.gif");						
	
				    cmdSave.Enabled = false;

				    //External Resource handling Done
				    cmdCancel.Text       = ResourceHandler.GetValue("TCO.IDS_BUTTONCANCEL",  Globals.GetInstance().Culture); 
			        cmdSave.Text         = ResourceHandler.GetValue("TCO.IDS_BUTTONSAVE",    Globals.GetInstance().Culture);	
			        cmdScan.Text         = ResourceHandler.GetValue("TCO.IDS_BUTTONSCAN",    Globals.GetInstance().Culture);	
			        cmdApplyToChart.Text = ResourceHandler.GetValue("TCO.IDS_BUTTONAPPLYCHART",    Globals.GetInstance().Culture);	

			        lblSite.Text = ResourceHandler.GetValue    ("TCO.IDS_LABELSITE",    Globals.GetInstance().Culture);	
			        lblEvaluationMonth.Text = ResourceHandler.GetValue ("TCO.IDS_LABELMONTH",   Globals.GetInstance().Culture);			
                   
				    // Clearing and refilling the host panels re-parents the form's controls,
				    // because a Windows Forms control added to a new container leaves its old one.
				    // The site, month, button, picture and label controls then belong to the main
				    // window.
				    this.pnlCountryIdentifier.SuspendLayout();
				    this.pnlCountryIdentifier.Controls.Clear();
				    this.pnlCountryIdentifier.Controls.Add(this.lblSite);
				    this.pnlCountryIdentifier.Controls.Add(this.cbxSiteList);
				    this.pnlCountryIdentifier.Controls.Add(this.lblEvaluationMonth);
				    this.pnlCountryIdentifier.Controls.Add(this.txtEvaluationMonth);
				    this.pnlCountryIdentifier.Controls.Add(this.cmdEvaluationMonth);
				    this.pnlCountryIdentifier.ResumeLayout();

				    inPanelContentNavigation.SuspendLayout();
				    inPanelContentNavigation.Controls.Clear();
				    inPanelContentNavigation.Controls.Add(this.cmdCancel);
				    inPanelContentNavigation.Controls.Add(this.cmdSave);
				    inPanelContentNavigation.Controls.Add(this.cmdApplyToChart);
				    inPanelContentNavigation.Controls.Add(this.cmdScan);
                
				    inPanelContentNavigation.Controls.Add(this.pictureBox1);
				    inPanelContentNavigation.Controls.Add(this.pictureBox2);
				    inPanelContentNavigation.Controls.Add(this.pictureBox3);
				    inPanelContentNavigation.Controls.Add(this.pictureBox4);
				    inPanelContentNavigation.Controls.Add(this.pictureBox5);
				    inPanelContentNavigation.Controls.Add(this.pictureBox6);
				    inPanelContentNavigation.Controls.Add(this.ChartImgLbl1);
				    inPanelContentNavigation.Controls.Add(this.ChartImgLbl2);
				    inPanelContentNavigation.Controls.Add(this.ChartImgLbl3);
				    inPanelContentNavigation.Controls.Add(this.ChartImgLbl4);
				    inPanelContentNavigation.Controls.Add(this.ChartImgLbl5);
				    inPanelContentNavigation.Controls.Add(this.ChartImgLbl6);
				    inPanelContentNavigation.ResumeLayout();

                    // The main window's callback and result listeners are pointed at this screen,
                    // which replaces any screen that registered before.
                    inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
                	inAppWindow.ResultListener   = new ResultDelegate(ResultedCallback);
				
                // Added to resolve an issue of 05 hours display.
                    axSVChartControl.SetUser(Globals.UserCode);
                #region "Remote Read and TCO Mode Switch Login Handling "
					axSVChartControl.Operator = Convert.ToInt32(Globals.OperCode);
					axSVChartControl.CompanyAccount = Convert.ToInt32(Globals.AccountId);
					axSVChartControl.UserCategory = Globals.UserCategory;
				#endregion

                // The chart control is placed at (10, 28) in the content panel, next to tabChart,
                // which CreateTabClickImage resizes.
                inPanelContent.SuspendLayout();

                inPanelContent.Controls.Clear();
                axSVChartControl.Location = new Point(10, 28);
                inPanelContent.Controls.Add(this.axSVChartControl);
                inPanelContent.Controls.Add(this.tabChart);
                inPanelContent.ResumeLayout();

			    axSVChartControl.ReaderPort = 16;
                axSVChartControl.NewChart();
                axSVChartControl.Show();
                ChartImgLbl1.Text = "";
                ChartImgLbl2.Text = "";
                ChartImgLbl3.Text = "";
                ChartImgLbl4.Text = "";
                ChartImgLbl5.Text = "";
                ChartImgLbl6.Text = "";
                // A site saved in the session is restored into the combo box by its text.
                if (Globals.GetInstance().SessionInfo["Site"]!=null)
                {
                    cbxSiteList.Text = Globals.GetInstance().SessionInfo["Site"].ToString();
                }
                LoadToolTips();

                LoadFonts();
                axSVChartControl.CopyChartsData();
                axSVChartControl.Focus();

                // Scanner files are copied, and OptiScan.ini, which the constructor deleted, is
                // written again before StartScanner is called.
                CopyFilesForScanner();
                WriteOptiScanIniFile();

                axSVChartControl.StartScanner();

                // Tabs are built only after the scanner starts, and Scan and Apply to chart are
                // enabled last, so an exception above leaves both buttons as they were.
                CreateChartTabs();
                cmdScan.Enabled = true;
                cmdApplyToChart.Enabled = true;


            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log(exp.Message,"LoadChartEntryPanel"
                            , this.GetType().ToString());
            }
        }


        /// <summary>
        /// Create image tab for chart
        /// </summary>
        /// <param name="iChartShow"></param>
        private void CreateTabClickImage(int iChartShow)
        {
			String sChartName = ResourceHandler.GetValue("TCO.IDS_CHARTNAME",  Globals.GetInstance().Culture);
		    // Convert.ToChar accepts only a one-character string, so ScanDirection must be exactly
		    // one character after trimming. It is upper-cased invariantly so that y and n also
		    // match.
		    m_cScanDirection =  Convert.ToChar(RegistryHandler.ReadValueLM("ScanDirection", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture));

            // Every chart's tab position is reset to 7, which lies beyond the six possible
            // positions 0 to 5. The loop further down sets it again for each chart that is still
            // shown.
            iFirstChart = Int32.Parse("0007");
			iSecondChart = Int32.Parse("0007");
			iThirdChart = Int32.Parse("0007");
			iFourthChart = Int32.Parse("0007");
			iFifthChart = Int32.Parse("0007");
			iSixthChart = Int32.Parse("0007");

			// Every picture is first shown disabled, mirrored when the direction is Y. A direction
			// other than N or Y leaves the pictures as they were.
			if(m_cScanDirection.Equals('N'))
			{
				pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img1_disable.bmp");
				pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img2_disable.bmp");
				pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img3_disable.bmp");
				pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img4_disable.bmp");
				pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img5_disable.bmp");
				pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img6_disable.bmp");
			}
			else if(m_cScanDirection.Equals('Y'))
			{
				pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img1_disable.bmp");
				pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img2_disable.bmp");
				pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img3_disable.bmp");
				pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img4_disable.bmp");
				pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img5_disable.bmp");
				pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img6_disable.bmp");
			}
            
            // All tab pages except the first are removed, highest first, so with 3 charts
            // RemoveAt(2) and then RemoveAt(1) run and page 0 remains for reuse.
            for (int i = iNoOfCharts; i > Int32.Parse("0001"); i--)
            {
                if (i != Int32.Parse("0001"))
                    tabChart.TabPages.RemoveAt(i - Int32.Parse("0001"));
            }


            // The current indices are copied so the loops below can read the old list while
            // m_ChartTabIndex is being rewritten.
            int[] iIndexArr = new int[iNoOfCharts];
            for (int iTemp = Int32.Parse("0000"); iTemp < iNoOfCharts; iTemp++)
            {
                iIndexArr[iTemp] = m_ChartTabIndex[iTemp];
            }
            // An iChartShow of 1 to 6 adds chart iChartShow-1 in its sorted place, so the array
            // grows by one unless that chart is already shown. A larger value removes the chart
            // numbered iChartShow-7, and the array keeps its old length.
            bool bAlreadyShown = Array.IndexOf(iIndexArr, iChartShow - Int32.Parse("0001")) >= Int32.Parse("0000");
            // Only a genuine addition gets a longer array. An already shown chart, or a removal,
            // rewrites the existing array in place.
            if (iChartShow <= Int32.Parse("0006") && !bAlreadyShown)
            {
                m_ChartTabIndex = new int[iNoOfCharts + Int32.Parse("0001")];
            }
            int index = Int32.Parse("0000");
            int pos = Int32.Parse("0000");
            // Insertion walks the old list once. At each step the new chart is written first if it
            // belongs before the current old entry, and then that entry is copied. For old [0, 2]
            // and iChartShow 2 (index 1), pos 0 copies 0, and pos 1 writes 1 and then 2, giving
            // [0, 1, 2] with pos ending at 3.
            if (iChartShow <= Int32.Parse("0006"))
            {
                for (pos = Int32.Parse("0000"); pos < (iNoOfCharts + (bAlreadyShown ? Int32.Parse("0000") : Int32.Parse("0001"))); pos++)
                {
                    if (index == Int32.Parse("0000"))
                    {
                        // Before the first entry: for old [2] and iChartShow 1, index 0 is written
                        // at pos 0, and pos moves on so the old 2 is copied to pos 1.
                        if (iChartShow < (iIndexArr[index] + Int32.Parse("0001")))
                        {
                            m_ChartTabIndex[pos] = iChartShow - Int32.Parse("0001");
                            pos++;
                        }
                    }
                    else if (index == iNoOfCharts)
                    {
                        // After the last old entry, the new chart is appended if it is larger, so
                        // [0] with iChartShow 3 becomes [0, 2].
                        if (iChartShow > (iIndexArr[index - Int32.Parse("0001")] + Int32.Parse("0001")))
                        {
                            m_ChartTabIndex[pos] = iChartShow - Int32.Parse("0001");
                        }
                    }
                    else
                    {
                        if ((iChartShow < (iIndexArr[index] + Int32.Parse("0001"))) && (iChartShow > (iIndexArr[index - Int32.Parse("0001")] + Int32.Parse("0001"))))
                        {
                            m_ChartTabIndex[pos] = iChartShow - Int32.Parse("0001");
                            pos++;
                        }
                    }
                    // While old entries remain, the current one is copied after any chart just
                    // inserted.
                    if (index < iNoOfCharts)
                    {
                        m_ChartTabIndex[pos] = iIndexArr[index];
                        index++;
                    }
                }
            }
            else
            {
                // For removal, iChartShow 7 to 12 names chart index iChartShow − 7, which is
                // skipped while the rest are copied forward. For [0, 2, 4] and iChartShow 9, pos 0
                // copies 0, and pos 1 skips 2 and copies 4. This leaves [0, 4] with a count of 2,
                // while the third slot keeps its old value beyond the new count.
                for (pos = Int32.Parse("0000"); pos < (iNoOfCharts - Int32.Parse("0001")); pos++)
                {
                    if (iChartShow == (iIndexArr[index] + Int32.Parse("0007")))
                    {
                        index++;
                    }
                    m_ChartTabIndex[pos] = iIndexArr[index];
                    index++;
                }
            }
            // pos ends as the new chart count, and every later loop relies on iNoOfCharts rather
            // than the array length.
            iNoOfCharts = pos;

            String chartStr;
            TabPage chartPage;
            String strChart;
            // The chart on the first tab becomes both the current and the previous index.
            iCurrentIndex = iPreviousIndex = m_ChartTabIndex[Int32.Parse("0000")];
            for (int i = Int32.Parse("0000"); i < iNoOfCharts; i++)
            {
                if (i != Int32.Parse("0000"))
                {
                    // Each added tab widens tabChart to tab count × TabSize by 25 pixels, so three
                    // tabs with a TabSize of 54 give a width of 162. With a single chart only the
                    // first page is renamed, and the width is not changed.
                    tabChart.Size = new Size(((i + Int32.Parse("0001")) * TabSize), Int32.Parse("0025"));
                    // Tab text is the chart name followed by the one-based chart number, so index
                    // 2 is labelled with 3.
                    chartStr = sChartName + (m_ChartTabIndex[i] + Int32.Parse("0001"));
                    chartPage = new TabPage(chartStr);
                    tabChart.TabPages.Add(chartPage);
                }
                else
                {
                    strChart = sChartName + (m_ChartTabIndex[i] + Int32.Parse("0001"));
                    tabChart.TabPages[i].Text = strChart;
                }

                // Each shown chart gets its enabled picture, in the mirrored box when the
                // direction is Y and in the same-numbered box for any other direction. Its tab
                // position is recorded in the matching field from iFirstChart to iSixthChart.
                if (m_ChartTabIndex[i] + Int32.Parse("0001") == Int32.Parse("0001"))
                {
					if(m_cScanDirection.Equals('Y'))
						pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img1_enable.bmp");
					else
						pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img1_enable.bmp");

					iFirstChart = i;
                }
                if (m_ChartTabIndex[i] + Int32.Parse("0001") == Int32.Parse("0002"))
                {
					if(m_cScanDirection.Equals('Y'))
						pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img2_enable.bmp");
					else
						pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img2_enable.bmp");

					iSecondChart = i;
                }
                if (m_ChartTabIndex[i] + Int32.Parse("0001") == Int32.Parse("0003"))
                {
					if(m_cScanDirection.Equals('Y'))
						pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img3_enable.bmp");
					else
						pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img3_enable.bmp");

					iThirdChart = i;
                }
                if (m_ChartTabIndex[i] + Int32.Parse("0001") == Int32.Parse("0004"))
                {
					if(m_cScanDirection.Equals('Y'))
						pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img4_enable.bmp");
					else
						pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img4_enable.bmp");

					iFourthChart = i;    
                }
                if (m_ChartTabIndex[i] + Int32.Parse("0001") == Int32.Parse("0005"))
                {
					if(m_cScanDirection.Equals('Y'))
						pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img5_enable.bmp");
					else
						pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img5_enable.bmp");

					iFifthChart = i;
                }
                if (m_ChartTabIndex[i] + Int32.Parse("0001") == Int32.Parse("0006"))
                {
					if(m_cScanDirection.Equals('Y'))
						pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img6_enable.bmp");
					else
						pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img6_enable.bmp");
					

					iSixthChart = i;    
                }

            }

            // The chart on the first tab then gets its selected picture, which replaces the
            // enabled one set above.
            if (m_ChartTabIndex[Int32.Parse("0000")] + Int32.Parse("0001") == Int32.Parse("0001"))
            {

				if(m_cScanDirection.Equals('Y'))
					pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img1_select.bmp");
				else
					pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img1_select.bmp");
            }

            if (m_ChartTabIndex[Int32.Parse("0000")] + Int32.Parse("0001") == Int32.Parse("0002"))
            {
				if(m_cScanDirection.Equals('Y'))
					pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img2_select.bmp");
				else
					pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img2_select.bmp");
            }

            if (m_ChartTabIndex[Int32.Parse("0000")] + Int32.Parse("0001") == Int32.Parse("0003"))
            {
				if(m_cScanDirection.Equals('Y'))
					pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img3_select.bmp");
				else
					pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img3_select.bmp");
            }

            if (m_ChartTabIndex[Int32.Parse("0000")] + Int32.Parse("0001") == Int32.Parse("0004"))
            {
				if(m_cScanDirection.Equals('Y'))
					pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img4_select.bmp");
				else
					pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img4_select.bmp");
            }

            if (m_ChartTabIndex[Int32.Parse("0000")] + Int32.Parse("0001") == Int32.Parse("0005"))
            {
				if(m_cScanDirection.Equals('Y'))
					pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img5_select.bmp");
				else
					pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img5_select.bmp");
            }

            if (m_ChartTabIndex[Int32.Parse("0000")] + Int32.Parse("0001") == Int32.Parse("0006"))
            {
				if(m_cScanDirection.Equals('Y'))
					pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img6_select.bmp");
				else
					pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img6_select.bmp");
            }
        }
    }

}
