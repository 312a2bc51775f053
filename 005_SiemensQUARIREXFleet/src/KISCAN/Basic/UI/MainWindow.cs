/*
 * Hosts the application's main form. Init builds a header strip, a selection strip, a
 * page-navigation strip and a content area beside a navigation tree, taking fonts, colours, icons
 * and captions from the Globals singleton and the resource lookup. On load the form sizes its
 * panels, empties the tree and hands the panels to a Login object, and EnableMenu(true) fills the
 * tree from menu and role tables. Selecting a node first lets the open page validate itself
 * through the CallbackListener and ResultListener delegates, then clears the panels and builds the
 * next page, mostly by creating a class named in a menu table through reflection on an assembly
 * loaded from disk. A thread-pool timer polls the hardware key and ends the process when reads
 * fail, and the exit link and window closing share one logoff path that saves session data, ends
 * child processes and exits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Threading;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for MainWindow.
	/// </summary>
	public class MainWindow : System.Windows.Forms.Form
	{
        #region Windows Form Designer generated code
        /// <summary>
        /// The panels nest as follows: pnlContentBase holds the navigation tree, the splitter and
        /// pnlContentContainer, which holds pnlContent, where pages place their controls.
        /// pnlHeader, pnlCountryIdentifier and pnlContentNavigation are stacked above the base.
        /// Pages receive three of these panels and fill them themselves.
        /// </summary>
        private System.Windows.Forms.Panel pnlContentContainer;
        private System.Windows.Forms.Panel pnlContentBase;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Splitter splitterNavBar;
        /// <summary>
        /// Each node's Tag holds the menu name read from the menu table, and TreeViewNodeSelected
        /// switches on that Tag to choose the page to build. It is internal, so other classes in
        /// the assembly can reach the tree directly.
        /// </summary>
        internal System.Windows.Forms.TreeView trvMenuNavigation;
        private System.Windows.Forms.PictureBox picKeyVisual;
        private System.Windows.Forms.Label lblSiteIdentifier;
        private System.Windows.Forms.Panel pnlContentNavigation;
        private System.Windows.Forms.Panel pnlCountryIdentifier;
        private System.Windows.Forms.ComboBox cbxSiteList;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.ComboBox cbxDriverList;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.Button cmdEvaluationMonth;
        private System.Windows.Forms.TextBox txtEvaluationMonth;
        private System.Windows.Forms.Label lblEvaluationMonth;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.LinkLabel hypExit;
        private System.Windows.Forms.Label lblSeparator2;
        private System.Windows.Forms.LinkLabel hypHelp;
        private System.Windows.Forms.Label lblSeparator1;
        private System.Windows.Forms.LinkLabel hypHome;
        private System.Windows.Forms.LinkLabel hypMainMenu;
        private System.Windows.Forms.LinkLabel lblUserText;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblCompanyText;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.PictureBox picSVDOLogo;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The constructor calls Init, not this method. Only this method wires the empty
        /// MainWindow_Load_1 handler and sets the smaller 292 x 266 client size; Init sets 799 x
        /// 599 and wires MainWindow_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "MainWindow";
            this.Load += new System.EventHandler(this.MainWindow_Load_1);

        }
        #endregion

        #region Declarations
        /// <summary>
        /// Zero means the registry threshold has not been read yet. SetWorkingSet reads it on first
        /// use and keeps it, then compares it against Process.WorkingSet, which is measured in
        /// bytes. If the stored registry value is itself 0, it is read again on every call.
        /// </summary>
        private int intMemoryCleanUpThresholdValue=0;
        /// <summary>
        /// The constructor fetches this connection from the DBConn singleton using the "AdminDBSQL"
        /// and "SQLFlag" keys.
        /// </summary>
        private SqlConnection m_ObjSqlConnection = null;
        /// <summary>
        /// Ties ConfirmSave to Dispose. ConfirmSave sets it to 1 when the open page reports invalid
        /// input and back to 0 otherwise. While it is 1, Dispose does nothing except reset it to 0,
        /// so one dispose request that follows a failed validation is swallowed.
        /// </summary>
        private int iFlag = 0;

		/// <summary>
		/// Set by the page that is currently open. Calling it with null returns the control whose
		/// click runs that page's save or validate code. The control is cast to IButtonControl, so
		/// it has to be a button-like control. It is cleared once the page has been left.
		/// </summary>
		CallbackDelegate m_CallbackListener = null;
		/// <summary>
		/// Also set by the open page. After the callback's button has been clicked, this delegate
		/// returns a boxed bool: false means the page's data is invalid and navigation must stop.
		/// If the callback is set but this delegate is null, the click runs and navigation
		/// continues.
		/// </summary>
		ResultDelegate m_ResultListener = null;

		/// <summary>
		/// Node whose page is being shown. SetHomePage and SetMainMenuPage only repaint it;
		/// TreeViewNodeSelected replaces it on user-driven selections. After EnableMenu clears the
		/// tree, it can still refer to a removed node.
		/// </summary>
		private TreeNode m_CurrentNode = null;
        /// <summary>
        /// Copy of m_CurrentNode taken after the panels are reset. When the open page has a
        /// validation callback and the user picks another node, the highlight and expansion are
        /// first put back on this node, so a failed validation leaves the tree showing the page
        /// that is still open.
        /// </summary>
        private TreeNode m_LastSelectedNode = null;
        public Globals Globals = null;

        private ToolTip toolTipHyperlinks = new ToolTip();

		/// <summary>
		/// Button message sent after PerformClick with wParam 1, as described at the click sites.
		/// WM_LBUTTONDOWN and WM_LBUTTONUP are declared next to it.
		/// </summary>
		const int BM_SETSTATE = 0x00F3;
		const int WM_LBUTTONDOWN = 0x0201;
		const int WM_LBUTTONUP = 0x0202;

        ///Variables for License by Location 09 nov 05
        const string strLocationScanner = "10"; //1 location -> 2 rows formatting like 01, 02
        /// <summary>
        /// Count passed together with strLocationScanner when the scanner licence is released on
        /// the next navigation.
        /// </summary>
        const string strNumberOfLicences = "1"; //number of licences in decimal format
        ///


		private bool m_bLoggedIn = false;

        // Set once the exit path has finished its logoff work and is leaving the application.
        private bool m_bExiting = false;

        /// <summary>
        /// Read only by the ContactTISWeb case. It starts as null, and while it is null that case
        /// builds the page through the four-argument constructor rather than through
        /// AttachToContentPanel.
        /// </summary>
        private UIContactTIS m_UIContactTIS = null;

        /// <summary>
        /// Sub-menu nodes keyed by Tag. AddSubMenu adds the first node it meets for each tag and
        /// leaves later ones out of the table. EnableMenu does not clear it, so entries survive
        /// menu rebuilds and continue to reference nodes from earlier trees.
        /// </summary>
        private Hashtable m_arrNodeList = new Hashtable();
        /// <summary>
        /// Maps each menu name to the class name read from the V_MENU table. TreeViewNodeSelected
        /// prefixes the UI namespace to build the type name. A tag missing from this table gives
        /// null, and .ToString() on null throws, which ends in the common error message.
        /// </summary>
        private Hashtable arrClass = new Hashtable();
        /// <summary>
        /// Maps main menu names to their KF_ACCESSIBLE value. A top-level node is added only when
        /// its value is the string "T".
        /// </summary>
        private Hashtable arrRoles = new Hashtable();
        /// <summary>
        /// Refilled on every AddSubMenu call. Only the presence of a key decides whether a sub-node
        /// is shown; the stored KF_ACCESSIBLE value is not read.
        /// </summary>
        private Hashtable arrRolesSubFeatures = new Hashtable();
        /// <summary>
        /// True while the scan charts page holds a scanner licence. The next tree selection or
        /// user-link click releases the licence and clears the flag, whether or not the release
        /// succeeds.
        /// </summary>
        private bool m_ScanChartsFlag = false;
        /// <summary>
        /// Shared instance used for the SitesLeft checks that guard the chart, fleet, import,
        /// transfer and driver card pages.
        /// </summary>
        private DBGlobals objDBGlobals = new DBGlobals();
        
        #region dllimport
        /// <summary>
        /// Win32 SendMessage entry point, used only to send BM_SETSTATE to the validated button's
        /// window handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessageA(IntPtr hwnd, int wMsg, int wParam, int lParam);
        #endregion dllimport

        /// <summary>
        /// Static, so it outlives the form. SetWorkingSet sets it true when the working-set limits
        /// could be written and false when writing them threw.
        /// </summary>
        public static bool IsUserAbleToAdjMemory = true;

        //30Nov05
        public System.Threading.Timer stateTimer = null;
        /// <summary>
        /// Stops a second dongle failure from being handled again. It is set before the message box
        /// is shown, so a tick that was already queued when the timer was disposed returns without
        /// doing anything.
        /// </summary>
        private bool bDongleRemoved = false;
        public class s{}

        /// <summary>
        /// Cleared at the start of every tree selection. Nothing else in this class sets them.
        /// </summary>
        public static bool bHomePgDC = false;
        public static bool bHomePgVU = false;
		#endregion

		#region Constructor

		/// <summary>
		/// Init must run first because it creates the controls that SetToolTip uses. Init reads the
		/// singleton through Globals.GetInstance() directly, so the Globals field can be assigned
		/// after it.
		/// </summary>
		public MainWindow()
		{
			Init();

            this.Globals = Globals.GetInstance();

            // Taken from the DBConn singleton, which is selected by the two key names.
            m_ObjSqlConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

            SetToolTip();
		}
        
		public void CheckDemo()
		{
			if ( Globals.KeyType.Trim().Equals("0") )
			{
				string strText = ResourceHandler.GetValue( "MainWindow.Demo", Globals.GetInstance().Culture );
			}
		}
		/// <summary>
		/// Shows or hides the exit link together with the separator to its left, so the separator
		/// is never left on its own.
		/// </summary>
		public void ShowLogoff(bool bFlag)
		{
			this.hypExit.Visible = bFlag;
			this.lblSeparator2.Visible = bFlag;
		}
		/// <summary>
		/// Shows or hides the home link together with the separator that follows it.
		/// </summary>
		public void ShowHome(bool bFlag)
		{
			this.hypHome.Visible = bFlag;
			this.lblSeparator1.Visible = bFlag;
		}
		public void ShowHelp(bool bFlag)
		{
			this.hypHelp.Visible = bFlag;
		}
		public void ShowMainMenu(bool bFlag)
		{
			this.hypMainMenu.Visible = bFlag;
		}
		/// <summary>
		/// Set by code outside the form after a successful login. HyperLinkExitClicked reads it to
		/// decide whether session data and the logoff audit are written.
		/// </summary>
		public bool LoggedIn
		{
			get
			{
				return m_bLoggedIn ;
			}
			set
			{
				m_bLoggedIn = value;
			}
		}
		#endregion

		/// <summary>
		/// Normal case: disposing is true and iFlag is 0, so the designer components are released
		/// and then the base form. When iFlag is 1, or when called from a finalizer, the method
		/// only resets iFlag to 0 and returns without calling base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (iFlag == 0) )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			else
			{
				iFlag = 0;
                return;
			}
			base.Dispose( disposing );
		}

		#region Delegate Properties

		/// <summary>
		/// Pages register their save or validate button here. ConfirmSave, TreeViewNodeSelected and
		/// HyperLinkUserClicked read it when leaving a page.
		/// </summary>
		public CallbackDelegate CallbackListener
		{
			get
			{
				return this.m_CallbackListener;
			}
			set
			{
				this.m_CallbackListener = value;
			}
		}

		/// <summary>
		/// Pages register their validity check here. A false result stops Home, Main Menu, tree and
		/// user-link navigation.
		/// </summary>
		public ResultDelegate ResultListener
		{
			get
			{
				return m_ResultListener;
			}
            set
            {
                this.m_ResultListener = value;
            }
        }

		#endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void Init()
        {
            // Every control is created before any property is set, because the container AddRange
            // calls further down need all of them to exist.
            this.pnlContentContainer = new System.Windows.Forms.Panel();
            this.pnlContentBase = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.splitterNavBar = new System.Windows.Forms.Splitter();
            this.trvMenuNavigation = new System.Windows.Forms.TreeView();
            this.picKeyVisual = new System.Windows.Forms.PictureBox();
            this.lblSiteIdentifier = new System.Windows.Forms.Label();
            this.pnlContentNavigation = new System.Windows.Forms.Panel();
            this.pnlCountryIdentifier = new System.Windows.Forms.Panel();
            this.cbxSiteList = new System.Windows.Forms.ComboBox();
            this.lblSite = new System.Windows.Forms.Label();
            this.cbxDriverList = new System.Windows.Forms.ComboBox();
            this.lblDriver = new System.Windows.Forms.Label();
            this.cmdEvaluationMonth = new System.Windows.Forms.Button();
            this.txtEvaluationMonth = new System.Windows.Forms.TextBox();
            this.lblEvaluationMonth = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.hypExit = new System.Windows.Forms.LinkLabel();
            this.lblSeparator2 = new System.Windows.Forms.Label();
            this.hypHelp = new System.Windows.Forms.LinkLabel();
            this.lblSeparator1 = new System.Windows.Forms.Label();
            this.hypHome = new System.Windows.Forms.LinkLabel();
            this.hypMainMenu = new System.Windows.Forms.LinkLabel();
            this.lblUserText = new System.Windows.Forms.LinkLabel();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblCompanyText = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.picSVDOLogo = new System.Windows.Forms.PictureBox();
            // Layout is suspended on the containers so that the many size and position changes
            // below cause a single layout pass at the ResumeLayout calls at the end.
            this.pnlContentBase.SuspendLayout();
            this.pnlContentContainer.SuspendLayout();
            this.pnlCountryIdentifier.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSiteIdentifier
            // 
            this.lblSiteIdentifier.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour["SiteIdentifier"]));
            // Fonts and colours come from keyed tables on the Globals singleton. A missing colour
            // key gives null, and casting null to Color throws, so the constructor fails if a key
            // such as "SiteIdentifier" is absent.
            this.lblSiteIdentifier.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["SiteIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["SiteIdentifier"]), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSiteIdentifier.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["SiteIdentifier"]));
            this.lblSiteIdentifier.Location = new System.Drawing.Point(1, 90);
            this.lblSiteIdentifier.Name = "lblSiteIdentifier";
            this.lblSiteIdentifier.Size = new System.Drawing.Size(144, 54);
            this.lblSiteIdentifier.TabIndex = 2;

            # region Version
            // Both parts of the version come from the same machine-wide registry key and are
            // joined with a dot. For example, major "2" and minor "1" make the label read as the
            // localised caption, a space, then "2.1". ChangeCulture repeats this.
            String strMajorV = RegistryHandler.ReadValueLM("MajorClientVersion", @"SOFTWARE\QUARIREX\TISOffice\Common");
            String strMinorV = RegistryHandler.ReadValueLM("MinorClientVersion", @"SOFTWARE\QUARIREX\TISOffice\Common");
            strMajorV = strMajorV + "." + strMinorV;
            lblSiteIdentifier.Text = ResourceHandler.GetValue("MainWindow.SiteIdentifier", Globals.GetInstance().Culture) + " " + strMajorV;
            #endregion 

            this.lblSiteIdentifier.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxSiteList
            // 
            this.cbxSiteList.Location = new System.Drawing.Point(504, 7);
            this.cbxSiteList.Name = "cbxSiteList";
            this.cbxSiteList.Size = new System.Drawing.Size(99, 21);
            this.cbxSiteList.TabIndex = 6;
            // 
            // lblSite
            // 
            this.lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSite.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["CountryIdentifier"]));
            this.lblSite.Location = new System.Drawing.Point(459, 8);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(45, 23);
            this.lblSite.TabIndex = 5;
            this.lblSite.Text = ResourceHandler.GetValue("MainWindow.Site", Globals.GetInstance().Culture);
            this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxDriverList
            // 
            this.cbxDriverList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cbxDriverList.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["CountryIdentifier"]));
            this.cbxDriverList.Location = new System.Drawing.Point(321, 8);
            this.cbxDriverList.Name = "cbxDriverList";
            this.cbxDriverList.Size = new System.Drawing.Size(99, 21);
            this.cbxDriverList.TabIndex = 4;
            // 
            // lblDriver
            // 
            this.lblDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDriver.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["CountryIdentifier"]));
            this.lblDriver.Location = new System.Drawing.Point(276, 8);
            this.lblDriver.Name = "lblDriver";
            this.lblDriver.Size = new System.Drawing.Size(42, 23);
            this.lblDriver.TabIndex = 3;
            this.lblDriver.Text = ResourceHandler.GetValue("MainWindow.Driver", Globals.GetInstance().Culture);
            this.lblDriver.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmdEvaluationMonth
            // 
            this.cmdEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdEvaluationMonth.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["CountryIdentifier"]));
            this.cmdEvaluationMonth.Location = new System.Drawing.Point(228, 9);
            this.cmdEvaluationMonth.Name = "cmdEvaluationMonth";
            this.cmdEvaluationMonth.Size = new System.Drawing.Size(25, 23);
            this.cmdEvaluationMonth.TabIndex = 2;
            // 
            // txtEvaluationMonth
            // 
            this.txtEvaluationMonth.Location = new System.Drawing.Point(120, 8);
            this.txtEvaluationMonth.Name = "txtEvaluationMonth";
            this.txtEvaluationMonth.TabIndex = 1;
            this.txtEvaluationMonth.Text = "";
            // 
            // lblEvaluationMonth
            // 
            this.cmdEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblEvaluationMonth.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["CountryIdentifier"]));
            this.lblEvaluationMonth.Location = new System.Drawing.Point(8, 8);
            this.lblEvaluationMonth.Name = "lblEvaluationMonth";
            this.lblEvaluationMonth.Size = new System.Drawing.Size(115, 23);
            this.lblEvaluationMonth.TabIndex = 0;
            this.lblEvaluationMonth.Text = ResourceHandler.GetValue("MainWindow.EvaluationMonth", Globals.GetInstance().Culture);
            this.lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // picSVDOLogo
            // 
            this.picSVDOLogo.Location = new System.Drawing.Point(0, 10);
            this.picSVDOLogo.Name = "picSVDOLogo";
            this.picSVDOLogo.Size = new System.Drawing.Size(185, 36);
            this.picSVDOLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSVDOLogo.TabIndex = 14;
            this.picSVDOLogo.TabStop = false;
            // 
            // lblCompany
            // 
            this.lblCompany.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCompany.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.lblCompany.Location = new System.Drawing.Point(185, 2);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(84, 38);
            this.lblCompany.TabIndex = 15;
            this.lblCompany.Text = ResourceHandler.GetValue("MainWindow.Company", Globals.GetInstance().Culture);
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblCompanyText
            // 
            this.lblCompanyText.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCompanyText.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.lblCompanyText.Location = new System.Drawing.Point(260, 2);
            this.lblCompanyText.Name = "lblCompanyText";
            this.lblCompanyText.Size = new System.Drawing.Size(180, 47);
            this.lblCompanyText.TabIndex = 16;
            this.lblCompanyText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblUser
            // 
            this.lblUser.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblUser.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.lblUser.Location = new System.Drawing.Point(185, 38);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(74, 23);
            this.lblUser.TabIndex = 17;
            this.lblUser.Text = ResourceHandler.GetValue("MainWindow.User", Globals.GetInstance().Culture);
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblUserText
            // 
            this.lblUserText.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblUserText.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Header"]));
            this.lblUserText.LinkColor = ((System.Drawing.Color)(Globals.GetInstance().LinkColour["Header"]));
            this.lblUserText.Location = new System.Drawing.Point(260, 38);
            this.lblUserText.Name = "lblUserText";
            this.lblUserText.Size = new System.Drawing.Size(450, 47);
            this.lblUserText.TabIndex = 18;
            this.lblUserText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblUserText.VisitedLinkColor = System.Drawing.Color.Black;

            // 
            // hypHome
            // 
            this.hypHome.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.hypHome.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.hypHome.LinkColor = ((System.Drawing.Color)(Globals.GetInstance().LinkColour["Header"]));
            this.hypHome.Location = new System.Drawing.Point(501, 16);
            this.hypHome.Name = "hypHome";
            this.hypHome.Size = new System.Drawing.Size(80, 23);
            this.hypHome.TabIndex = 19;
            this.hypHome.TabStop = true;
            this.hypHome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.hypHome.VisitedLinkColor = System.Drawing.Color.Black;
            // The icon path is built by plain concatenation, so IconLocation has to end with a
            // path separator. A missing image file makes the Bitmap constructor throw during
            // construction.
            this.hypHome.Image = new Bitmap(Globals.GetInstance().IconLocation + "Home.gif");
            this.hypHome.Cursor = System.Windows.Forms.Cursors.Hand;

            //
            //lblSeparator1
            //
            this.lblSeparator1.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSeparator1.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.lblSeparator1.Location = new System.Drawing.Point(562, 16);
            this.lblSeparator1.Name = "lblSeparator1";
            this.lblSeparator1.Size = new System.Drawing.Size(1, 23);
            this.lblSeparator1.TabIndex = 20;
            // The separators are 1 pixel wide, so the "|" character is mostly clipped. ShowHome
            // and ShowLogoff toggle them together with their links.
            this.lblSeparator1.Text = "|"; 
            //
            //hype help
            //
            this.hypHelp.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.hypHelp.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.hypHelp.LinkColor = (System.Drawing.Color)Globals.GetInstance().LinkColour["Header"];
            this.hypHelp.Location = new System.Drawing.Point(563, 16);
            this.hypHelp.Name = "hypHelp";
            this.hypHelp.Size = new System.Drawing.Size(55, 23);
            this.hypHelp.TabIndex = 21;
            this.hypHelp.TabStop = true;
            this.hypHelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hypHelp.VisitedLinkColor = System.Drawing.Color.Black;
            this.lblSeparator1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hypHelp.Image = new Bitmap(Globals.GetInstance().IconLocation + "Help.gif");
            this.hypHelp.Cursor = System.Windows.Forms.Cursors.Hand;           
            //
            //lblSeparator2
            //
            this.lblSeparator2.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSeparator2.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.lblSeparator2.Location = new System.Drawing.Point(609, 16);
            this.lblSeparator2.Name = "lblSeparator2";
            this.lblSeparator2.Size = new System.Drawing.Size(1, 23);
            this.lblSeparator2.TabIndex = 22;
            this.lblSeparator2.Text = "|";
            this.lblSeparator2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            //hype exit
            //
            this.hypExit.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.hypExit.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.hypExit.LinkColor = ((System.Drawing.Color)(Globals.GetInstance().LinkColour[("Header")]));
            this.hypExit.Location = new System.Drawing.Point(610, 16);
            this.hypExit.Name = "hypExit";
            this.hypExit.Size = new System.Drawing.Size(55, 23);
            this.hypExit.TabIndex = 23;
            this.hypExit.TabStop = true;
            this.hypExit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hypExit.VisitedLinkColor = System.Drawing.Color.Black;
            this.hypExit.Image = new Bitmap(Globals.GetInstance().IconLocation + "turn_off.gif");
            this.hypExit.Cursor = System.Windows.Forms.Cursors.Hand;

            //
            // hypMainMenu
            //
            this.hypMainMenu.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.hypMainMenu.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            this.hypMainMenu.LinkColor = (System.Drawing.Color)Globals.GetInstance().LinkColour["Header"];
            this.hypMainMenu.Location = new System.Drawing.Point(601, 35);
            this.hypMainMenu.Name = "hypHome";
            this.hypMainMenu.Size = new System.Drawing.Size(82, 23);
            this.hypMainMenu.TabIndex = 24;
            this.hypMainMenu.TabStop = true;
            this.hypMainMenu.Text = ResourceHandler.GetValue("MainWindow.MainMenu", Globals.GetInstance().Culture);
            this.hypMainMenu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hypMainMenu.VisitedLinkColor = System.Drawing.Color.Black;            
            // Hidden from the start; ShowMainMenu(true) makes it visible.
            this.hypMainMenu.Visible=false;

            // The handlers are attached to MouseUp rather than LinkClicked, so each handler checks
            // the mouse button itself. Keyboard activation of a LinkLabel raises LinkClicked,
            // which none of these handlers receive.
            this.hypHome.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HyperLinkHomeClicked);
            this.hypHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HyperLinkHelpClicked);
            this.hypExit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HyperLinkExitClicked);
            this.hypMainMenu.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HyperLinkMainMenuClicked);
            this.lblUserText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HyperLinkUserClicked); 

            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour[("Header")]));
            // Header strip placed at x = 144, to the right of the 144-pixel key visual, so it
            // lines up with the tree column below.
            this.pnlHeader.Controls.AddRange(new System.Windows.Forms.Control[] {
                                             this.hypExit,
                                             this.lblSeparator2,
                                             this.hypHelp,
                                             this.lblSeparator1,
                                             this.hypHome,
                                             this.hypMainMenu,
                                             this.lblUserText,
                                             this.lblUser,
                                             this.lblCompanyText,
                                             this.lblCompany,
                                             this.picSVDOLogo});
            this.pnlHeader.Location = new System.Drawing.Point(144, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(660, 56);
            this.pnlHeader.TabIndex = 0;
            this.pnlHeader.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Header"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Header"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pnlHeader.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Header")]));
            // 
            // pnlContentNavigation
            // 
            this.pnlContentNavigation.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour[("ContentNavBar")]));
            this.pnlContentNavigation.Location = new System.Drawing.Point(144, 90);
            this.pnlContentNavigation.Name = "pnlContentNavigation";
            this.pnlContentNavigation.Size = new System.Drawing.Size(665, 54);
            this.pnlContentNavigation.TabIndex = 0;
            this.pnlContentNavigation.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pnlContentNavigation.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("ContentNavBar")]));
            // 
            // pnlCountryIdentifier
            // 
            this.pnlCountryIdentifier.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour[("CountryIdentifier")]));
            // These controls are only the initial content. ResetPanels clears this panel on every
            // page change, after which the pages supply whatever they place here.
            this.pnlCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                        this.cbxSiteList,
                                                        this.lblSite,
                                                        this.cbxDriverList,
                                                        this.lblDriver,
                                                        this.cmdEvaluationMonth,
                                                        this.txtEvaluationMonth,
                                                        this.lblEvaluationMonth});
            this.pnlCountryIdentifier.Location = new System.Drawing.Point(144, 54);
            this.pnlCountryIdentifier.Name = "pnlCountryIdentifier";
            this.pnlCountryIdentifier.Size = new System.Drawing.Size(664, 36);
            this.pnlCountryIdentifier.TabIndex = 3;
            this.pnlCountryIdentifier.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pnlCountryIdentifier.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["CountryIdentifier"]));
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.pnlContent.AutoScrollMinSize = new System.Drawing.Size(5, 5);
            this.pnlContent.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour["Content"]));
            this.pnlContent.Location = new System.Drawing.Point(5, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.TabIndex = 47;
            this.pnlContent.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pnlContent.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Content")]));
            this.pnlContent.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContent_Paint);
            // 
            // pnlContentContainer
            // 
            this.pnlContentContainer.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour["Content"]));
            // The container fills the part of the base panel that the left-docked tree and
            // splitter leave free. A Splitter docks left by default, and docking handles the last
            // item in the AddRange list first, so the tree takes the left edge, the splitter
            // follows it, and the container fills the rest.
            this.pnlContentContainer.Controls.Add(this.pnlContent);
            this.pnlContentContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContentContainer.Location = new System.Drawing.Point(147, 0);
            this.pnlContentContainer.Name = "pnlContentContainer";
            this.pnlContentContainer.TabIndex = 0;
            this.pnlContentContainer.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pnlContentContainer.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Content")]));
            // 
            // pnlContentBase
            // 
            this.pnlContentBase.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour["Content"]));
            this.pnlContentBase.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                  this.pnlContentContainer,
                                                  this.splitterNavBar,
                                                  this.trvMenuNavigation});
            this.pnlContentBase.Location = new System.Drawing.Point(0, 144);
            this.pnlContentBase.Name = "pnlContentBase";
            this.pnlContentBase.TabIndex = 0;
            this.pnlContentBase.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pnlContentBase.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("Content")]));

            // 
            // splitterNavBar
            // 
            this.splitterNavBar.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitterNavBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitterNavBar.Location = new System.Drawing.Point(144, 0);
            this.splitterNavBar.Name = "splitterNavBar";
            this.splitterNavBar.Size = new System.Drawing.Size(3, 442);
            this.splitterNavBar.TabIndex = 46;
            this.splitterNavBar.TabStop = false;
            // Moving the splitter changes the tree width, so DrawPanels recomputes the content
            // width from it.
            this.splitterNavBar.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterNavBar_SplitterMoved);
            // 
            // trvMenuNavigation
            // 
            this.trvMenuNavigation.BackColor = ((System.Drawing.Color)(Globals.GetInstance().PanelColour[("NavBar")]));
            this.trvMenuNavigation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvMenuNavigation.Dock = System.Windows.Forms.DockStyle.Left;
            this.trvMenuNavigation.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["NavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["NavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.trvMenuNavigation.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour[("NavBar")]));
            this.trvMenuNavigation.FullRowSelect = true;
            this.trvMenuNavigation.ImageIndex = -1;
            this.trvMenuNavigation.Location = new System.Drawing.Point(0, 0);
            this.trvMenuNavigation.Name = "trvMenuNavigation";
            this.trvMenuNavigation.SelectedImageIndex = -1;
            this.trvMenuNavigation.Size = new System.Drawing.Size(144, 442);
            this.trvMenuNavigation.TabIndex = 45;
            // BeforeSelect suppresses programmatic selection of the first root, AfterSelect drives
            // all page navigation, and BeforeExpand collapses other branches so that only one is
            // open at a time.
            this.trvMenuNavigation.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(TreeViewNodeBeforeSelection);
            this.trvMenuNavigation.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewNodeSelected);
            this.trvMenuNavigation.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewNodeExpanded);

            ///Key TIS Visual
            this.picKeyVisual.Location = new System.Drawing.Point(1, 1);
            this.picKeyVisual.Name = "picKeyVisual";
            this.picKeyVisual.Size = new System.Drawing.Size(144, 90);
            this.picKeyVisual.TabIndex = 1;
            this.picKeyVisual.TabStop = false;
            // 
            // MainWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

            this.BackColor = System.Drawing.Color.White;
            // Starting client size. DrawPanels later sizes the strips from the primary screen, not
            // from this size.
            this.ClientSize = new System.Drawing.Size(799, 599);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                   this.pnlCountryIdentifier,
                                   this.lblSiteIdentifier,
                                   this.picKeyVisual,
                                   this.pnlContentBase,
                                   this.pnlContentNavigation,
                                   this.pnlHeader});
            this.Name = "MainWindow";
            // This icon is replaced in MainWindow_Load by a second icon file from the same folder.
            this.Icon = new System.Drawing.Icon(Globals.GetInstance().IconLocation + "App.ico");
            this.Text = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Resize += new System.EventHandler(this.MainWindow_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainWindow_Paint);
            // Closing sends the window close button through the same logoff path as the exit link.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
            this.HelpRequested += new HelpEventHandler(MainWindow_HelpRequested);
            // ResumeLayout(false) applies no layout yet; MainWindow_Load calls DrawPanels before
            // the form is first shown.
            this.pnlContentContainer.ResumeLayout(false);
            this.pnlContentBase.ResumeLayout(false);
            this.pnlCountryIdentifier.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Resize and Drawing of Panels
        /// <summary>
        /// Paint, Resize, a splitter move and a paint of the content panel all lead to DrawPanels,
        /// so the sizes are recomputed after any of these events.
        /// </summary>
        private void MainWindow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawPanels();
        }

        private void MainWindow_Resize(object sender, System.EventArgs e)
        {
            DrawPanels();
        }

        private void splitterNavBar_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            DrawPanels();
        }

        private void pnlContent_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawPanels();
        }

        /// <summary>
        /// Empties the two upper strips and the content area before a new page is built. The
        /// container and content panel are moved back to their starting offsets (147,0) and (5,0).
        /// Clearing the container also removes pnlContent, so it is added back; any other control a
        /// page placed in the container is dropped.
        /// </summary>
        public void ResetPanels()
        {
            this.pnlCountryIdentifier.SuspendLayout();
            this.pnlCountryIdentifier.Controls.Clear();
            this.pnlCountryIdentifier.ResumeLayout(false);

            this.pnlContentNavigation.SuspendLayout();
            this.pnlContentNavigation.Controls.Clear();
            this.pnlContentNavigation.ResumeLayout(false);

            this.pnlContentContainer.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlContentContainer.Location = new Point(147, 0);
            this.pnlContent.Location = new Point(5, 0);
            this.pnlContent.Controls.Clear();
            this.pnlContent.ResumeLayout(false);
            this.pnlContentContainer.Controls.Clear();
            this.pnlContentContainer.Controls.Add(this.pnlContent);
            this.pnlContentContainer.ResumeLayout(false);
            // The help context returns to the "LMW" topic, so F1 and the help link show that topic
            // until the new page sets its own.
            Globals.GetInstance().HelpContextId = Convert.ToString( Globals.GetInstance().HelpTopics["LMW"] );        
        }

        /// <summary>
        /// The three strips and the base panel follow the primary screen's width rather than the
        /// form's, while pnlContent follows the form. With a 799 x 599 form, a 144-pixel tree and
        /// strips of 56, 36 and 54 pixels, the content becomes 799 - 144 - 16 = 639 wide and 599 -
        /// 56 - 36 - 54 - 36 = 417 high.
        /// </summary>
        public void DrawPanels()
        {
            this.pnlContentBase.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            this.pnlContentBase.Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 200;

            this.pnlHeader.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            
            this.pnlContentNavigation.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            
            this.pnlCountryIdentifier.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

            this.pnlContent.Width = this.Width - trvMenuNavigation.Width - 16;
            this.pnlContent.Height = this.Height - pnlHeader.Height - pnlCountryIdentifier.Height - pnlContentNavigation.Height - 36;
            
            // The scroll settings are applied again on every call, so a page that changes them on
            // these panels is overridden at the next resize or paint.
            this.trvMenuNavigation.Scrollable = true;
            this.pnlCountryIdentifier.AutoScroll = false;
            this.pnlHeader.AutoScroll = false;
            this.pnlContentNavigation.AutoScroll = false;
            this.pnlContent.AutoScroll = true;
            this.pnlContentBase.AutoScroll = false;
        }
        #endregion
   
#region Exit and Help
        /// <summary>
        /// Closing goes through the logoff path unless the exit link has run it already. The close
        /// itself is not cancelled here; if exit is declined, the close still continues.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_bExiting)
                return;
            // Null event args let HyperLinkExitClicked pass its button check and also tell it that
            // the window is already closing.
            HyperLinkExitClicked(sender, null);
        }

        /// <summary>
        /// F1 shows the topic in HelpContextId. ResetPanels sets it to the "LMW" topic, and pages
        /// can change it afterwards.
        /// </summary>
        private void MainWindow_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            CommonFunctions.ShowHelp( Handle, Globals.GetInstance().HelpContextId, Globals.GetInstance().Culture );
        }
#endregion 

#region Language and Setting Home Page
        /// <summary>
        /// Node texts are looked up when the menu is built, so after the culture changes the whole
        /// tree is rebuilt through EnableMenu(true). This empties the tree first and removes the
        /// current selection. The tooltips are set again because they are also localised.
        /// </summary>
        public void ChangeCulture()
        {
            #region Version
            String strMajorV = RegistryHandler.ReadValueLM("MajorClientVersion", @"SOFTWARE\QUARIREX\TISOffice\Common");
            String strMinorV = RegistryHandler.ReadValueLM("MinorClientVersion", @"SOFTWARE\QUARIREX\TISOffice\Common");
            strMajorV = strMajorV + "." + strMinorV;
            lblSiteIdentifier.Text = ResourceHandler.GetValue("MainWindow.SiteIdentifier", Globals.GetInstance().Culture) + " " + strMajorV;
            #endregion 

            this.lblSite.Text = ResourceHandler.GetValue("MainWindow.Site", Globals.GetInstance().Culture);
            this.lblDriver.Text = ResourceHandler.GetValue("MainWindow.Driver", Globals.GetInstance().Culture);
            this.lblEvaluationMonth.Text = ResourceHandler.GetValue("MainWindow.EvaluationMonth", Globals.GetInstance().Culture);
            this.lblUser.Text = ResourceHandler.GetValue("MainWindow.User", Globals.GetInstance().Culture);
            this.lblCompany.Text = ResourceHandler.GetValue("MainWindow.Company", Globals.GetInstance().Culture);
            this.hypMainMenu.Text = ResourceHandler.GetValue("MainWindow.MainMenu", Globals.GetInstance().Culture);
            this.Text = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
            SetToolTip();
            EnableMenu(true);
        }

        /// <summary>
        /// Removes the highlight from the current node and collapses the tree, but keeps
        /// m_CurrentNode. Only the content and navigation panels are cleared; the selection strip
        /// and HelpContextId stay unchanged, unlike ResetPanels.
        /// </summary>
        public void SetHomePage()
        {
            if (m_CurrentNode != null)
            {
                m_CurrentNode.BackColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["NavBar"];
            }
            trvMenuNavigation.CollapseAll();

            this.pnlContent.SuspendLayout();
            this.pnlContent.Controls.Clear();
            this.pnlContent.ResumeLayout();

            this.pnlContentNavigation.SuspendLayout();
            this.pnlContentNavigation.Controls.Clear();
            this.pnlContentNavigation.ResumeLayout();

            // Only the constructor is called. The instance is not kept, so any work that puts the
            // home page on screen has to happen inside that constructor.
            UIMainScreen objUIMainScreen = new UIMainScreen(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
        }

        /// <summary>
        /// Same clean-up as SetHomePage, but the menu page is created with no arguments and then
        /// attached to the panels in a separate call.
        /// </summary>
        public void SetMainMenuPage()
        {
            if (m_CurrentNode != null)
            {
                m_CurrentNode.BackColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["NavBar"];
            }
            trvMenuNavigation.CollapseAll();

            this.pnlContent.SuspendLayout();
            this.pnlContent.Controls.Clear();
            this.pnlContent.ResumeLayout();

            this.pnlContentNavigation.SuspendLayout();
            this.pnlContentNavigation.Controls.Clear();
            this.pnlContentNavigation.ResumeLayout();

            UIMainApplicationMenu objUIMainApplicationMenu = new UIMainApplicationMenu();
            objUIMainApplicationMenu.AttachToContentPanel(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
        }
#endregion

#region Main Window Load
        /// <summary>
        /// The panels are sized before any page is attached. The tree is emptied so that nothing
        /// can be navigated before login, and the Login object receives the panels and the form.
        /// </summary>
        private void MainWindow_Load(object sender, System.EventArgs e)
        {
            this.DrawPanels();

            // Globals here is the instance field assigned in the constructor. Both images load
            // from IconLocation, and a missing file throws out of the Load handler.
            this.picKeyVisual.Image = new Bitmap(Globals.IconLocation + "key-visual.jpg");
            this.picSVDOLogo.Image = new Bitmap(Globals.IconLocation + "SVA-Logo-color.jpg");
            
            EnableMenu(false);

            Login objLogin = new Login(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);

            Icon icTISOffice;
            icTISOffice = new Icon(Globals.IconLocation + "TISOffice.ico");
            this.Icon = icTISOffice;
        }

        //30Nov05
        public void Start_Timer()
        {
            // Create the delegate that invokes methods for the timer.           
            TimerCallback timerDelegate = new TimerCallback(Timer_Tick);
            // Create a timer that starts at once, then invokes every ten seconds.        
            stateTimer =
                new System.Threading.Timer(timerDelegate, null, 0, 10000);
           
        }
        /// <summary>
        /// Stops the dongle polling timer. A second call finds the field null and does nothing. The
        /// exit path and the dongle-failure path both call it.
        /// </summary>
        public void TimerExit()
        {
            if (stateTimer != null)
            {
                stateTimer.Dispose();
                stateTimer = null;
            }
        }

        //30Nov05
        public void Timer_Tick(Object State)
        {
            // System.Threading.Timer runs this callback on a thread-pool thread, not on the UI
            // thread. The key is not polled while UICompressDB reports a compression run in
            // progress.
            if (UICompressDB.bCompressDBRunning != true)
            {
            try
            {
                // The read uses address 0 (the string "0" parsed as hexadecimal) and writes its
                // value into par1. Only the returned status is checked: any value other than 0 is
                // taken to mean the key has stopped answering.
                ushort s, m, par1, port;
                s = 0;
                m = 0;
                par1 = 0;
                string num = "0";
                port = Convert.ToUInt16(num, 16);
                s = Superpro.RNBOsproRead(Superpro.packet, port, ref par1);
                string strvalue = par1.ToString();


                if (s != 0)
                {
                    if (!bDongleRemoved)
                    {
                        // The flag is set and the timer disposed before the blocking message box,
                        // so ticks raised while the box is open return at the flag check.
                        bDongleRemoved = true;
                        this.TimerExit();

                        MessageBox.Show(ResourceHandler.GetValue("Dongle.Remove", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        try
                        {
                            Logger.GetInstance().Log("Start read Process by name ", "Logoff", "MainWindow");
                            // Ends every process with the given name. A Kill that throws ends the
                            // loop, and only one failure line is logged for the whole attempt.
                            System.Diagnostics.Process[] scanProcs = System.Diagnostics.Process.GetProcessesByName("Optiscan");
                            Logger.GetInstance().Log("After start reading Process by name ", "Logoff", "MainWindow");
                            for (int i = 0; i < scanProcs.Length; i++)
                            {
                                Logger.GetInstance().Log("Trying to Kill OPTISCAN if any instance is running", "Logoff", "MainWindow");
                                scanProcs[i].Kill();
                            }
                        }
                        catch (Exception)
                        {
                            Logger.GetInstance().Log("Failed to Kill OPTISCAN finally", "Logoff", "MainWindow");
                        }

                        // Saves the same user session and global session data as the exit link,
                        // but no logoff audit is written on this path.
                        int iReturn = new DBGlobals().SaveSessionInfo(Globals.OperCode, Globals.GetInstance().SessionInfo);
                        if (iReturn == 0)
                        {
                            Logger.GetInstance().Log("Saved user session information", "Logoff", "MainWindow");
                            iReturn = new DBGlobals().SaveGlobalSessionInfo(System.Net.Dns.GetHostName(), Globals.GetInstance().GlobalSessionInfo);
                            if (iReturn == 0)
                            {
                                Logger.GetInstance().Log("Saved global information", "Logoff", "MainWindow");
                            }
                            else
                            {
                                Logger.GetInstance().Log("Could not save global information, errorCode=" + iReturn, "Logoff", "MainWindow");
                            }
                        }
                        else
                        {
                            Logger.GetInstance().Log("Could not save user session information, errorCode=" + iReturn, "Logoff", "MainWindow");
                        }

                        // Application.Exit only asks the message loops to end; the loop below then
                        // terminates the current process outright.
                        Application.Exit();

                        System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcesses();
                        string apptitle = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
                        string appnm = "TISOffice";

                        Logger.GetInstance().Log("user cannot logon-->licence Over", "CheckSoftwareKey", "login");
                        // Each running process is compared by main window title, using the
                        // localised title resource, and by process name. At the first match the
                        // current process is killed, whichever process matched. A process whose
                        // properties cannot be read has its exception logged and the loop moves
                        // on.
                        for (int i = 0; i < procs.Length; i++)
                        {
                            // Check for your application by main window title...
                            try
                            {
                                if (procs[i].MainWindowTitle == apptitle || procs[i].ProcessName.ToString() == appnm)
                                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                            catch (Exception AE)
                            {
                                Logger.GetInstance().Log("Exception: " + AE.Message, "CheckSoftwareKey", "Login");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the poll is logged, and the timer keeps ticking unless
                // TimerExit has already run.
                Logger.GetInstance().Log("Timer Tick" + ex.Message, "Timer_Tick", "MainWindow");
            }
            }
        }

#endregion

#region Main Menu
        private void TreeViewNodeBeforeSelection(object sender, TreeViewCancelEventArgs e)
        {//To Prevent Highlighting of Main Node During Mouse Click.
            // TreeViewAction.Unknown marks a selection made in code, such as one caused by
            // collapsing or expanding, rather than by the mouse or keyboard. Only the first root
            // is protected; other nodes can still be selected that way.
            if (e.Node == trvMenuNavigation.Nodes[0] && e.Action == TreeViewAction.Unknown)
                e.Cancel = true;
        }
        
        #region btn messagebox for set iflag
		/// <summary>
		/// Returns true when navigation must stop. If a page has registered a callback, its button
		/// is clicked so the page can save or validate, and the result delegate is then asked.
		/// False from the delegate sets iFlag to 1 and keeps both delegates, so the next attempt
		/// validates again. Otherwise both are cleared, iFlag is reset, and false is returned. A
		/// control that does not implement IButtonControl makes the cast throw back to the caller.
		/// </summary>
		bool ConfirmSave()
		{
			// this calls the validate code
			System.Windows.Forms.Control lastCntrl = null;
			if ( m_CallbackListener != null )
			{
				lastCntrl = (Control)m_CallbackListener(null);
			}

			if ( lastCntrl != null )
			{
				IntPtr hw = lastCntrl.Handle;
				// The control is clicked, then BM_SETSTATE with 1 sets its pushed state.
				((IButtonControl)lastCntrl).PerformClick();
				int iResult = SendMessageA(hw, BM_SETSTATE, 1, 0);

				if ( m_ResultListener != null )
				{
					if ( ! (bool)m_ResultListener(null) )
					{
                        // don't continue
                        iFlag = 1;
						return true;
					}
				}	
			}//if ( lastCntrl != null )
            iFlag = 0;
			m_ResultListener = null;
			m_CallbackListener = null;
			return false;
		}
			#endregion
        /// <summary>
        /// Walks the root nodes. A root with children is passed to HighlightNode; a root without
        /// children is reset to the navigation bar colour and turned white if its Tag matches.
        /// Roots that have children keep their colour. For example, with nodeName "Drivers", only
        /// leaves tagged "Drivers" end up white.
        /// </summary>
        public void SelectNode(string nodeName)
        {
            TreeNode objTreeNode;
            for (int i = 0; i < (this.trvMenuNavigation.Nodes.Count); i++)
            {
                objTreeNode = trvMenuNavigation.Nodes[i];
                if (objTreeNode.Nodes.Count > 0)
                {
                    HighlightNode(objTreeNode.Nodes, nodeName);
                }
                else
                {
                    objTreeNode.BackColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["NavBar"];
                    if (Convert.ToString(objTreeNode.Tag) == nodeName)
                        objTreeNode.BackColor = Color.FromArgb(255, 255, 255);

                }
            }
        }
        /// <summary>
        /// Depth-first over the collection: nodes with children are searched recursively, and
        /// leaves are reset and then whitened on a match. Every matching leaf is whitened, so a tag
        /// used twice is highlighted in both places.
        /// </summary>
        public void HighlightNode(TreeNodeCollection nodeCol, string nodeName)
        {
            TreeNode objTreeNode;
            for (int i = 0; i < (nodeCol.Count); i++)
            {
                objTreeNode = nodeCol[i];
                if (objTreeNode.Nodes.Count > 0)
                {
                    HighlightNode(objTreeNode.Nodes, nodeName);
                }
                else
                {
                    objTreeNode.BackColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["NavBar"];
                    if (Convert.ToString(objTreeNode.Tag) == nodeName)
                        objTreeNode.BackColor = Color.FromArgb(255, 255, 255);

                }
            }
        }

		private void TreeViewNodeSelected(object sender, TreeViewEventArgs e)
		{
            try
            {                
                // A new page is about to load, so both home-page flags are cleared before anything
                // else can fail.
                bHomePgDC = false;
                bHomePgVU = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // The first collection finds unreachable objects, WaitForPendingFinalizers lets
                // their finalizers run, and the second collection reclaims what those finalizers
                // released. This happens on every node selection, before the next page is built.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();

                if (m_ScanChartsFlag)
                {
                    // The scanner licence is released when leaving the scan page. The flag is
                    // cleared on success and on failure alike; a failure only produces a message.
                    int iReturnValue = new BOLogin().ReleaseLicence(strLocationScanner, strNumberOfLicences);

                    if (iReturnValue == 0)
                    {
                        // success message from business layer confirming licence released
                        m_ScanChartsFlag = false;
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("dongle.Release", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        m_ScanChartsFlag = false;
                    }
                } 

            
				// This code is called when the control is trying to leave the current page
				Control lastCntrl = null;
				if ( m_CallbackListener != null )
				{
					// Same leave-page check as ConfirmSave, with one difference: the delegates are
					// not cleared here if the page is invalid, so the same page is asked again on
					// the next attempt.
					lastCntrl = (Control)m_CallbackListener(null);
				}
				if ( lastCntrl != null )
				{
                        // For a user action, the highlight and expansion are moved back to the
                        // previous node before the page validates, so the tree matches the page
                        // that stays open if validation fails.
                        if (e.Action != TreeViewAction.Unknown)
                        {
                            if (m_LastSelectedNode != null)
                                m_LastSelectedNode.BackColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["NavBar"];
                            // Under Mono, collapsing the selected node's parent selects that parent
                            // and raises AfterSelect again, so the selection is cleared first.
                            trvMenuNavigation.SelectedNode = null;
                            trvMenuNavigation.CollapseAll();

                            if (m_LastSelectedNode != null)
                            {

                                m_LastSelectedNode.Checked = true;
                                if (m_LastSelectedNode.Parent != null)
                                    m_LastSelectedNode.Parent.Expand();
                                else
                                    m_LastSelectedNode.Expand();                            

                            m_LastSelectedNode.BackColor = Color.FromArgb(255, 255, 255);
                            }
                        }
					// The handle is read before the click, so the page's button has a window
					// handle when the state message is sent.
					IntPtr hw = lastCntrl.Handle;

					// this clicks the button
					((IButtonControl)lastCntrl).PerformClick();
					// and sets the state to not clicked
					// this is done to ensure that the button does not appear stuck
					int iResult = SendMessageA(hw, BM_SETSTATE, 1, 0);

					// this calls the validate code
					if ( m_ResultListener != null )
					{
						// if the last control is invalid
						if ( !(bool)m_ResultListener(null) )
						{
							// don't continue
							return ;
						}
					}
				}
                // Only mouse or keyboard selections change the current node. A selection made in
                // code skips this block but still reaches the page dispatch below with the old
                // m_CurrentNode, rebuilding that page.
                if (e.Action != TreeViewAction.Unknown)
                {
                    m_ResultListener = null;
                    m_CallbackListener = null;

                    if (m_CurrentNode != null)
                        m_CurrentNode.BackColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["NavBar"];
                    // When a validation callback was present, SelectedNode was set to null above,
                    // so this returns null and e.Node supplies the clicked node.
                    m_CurrentNode = trvMenuNavigation.SelectedNode;
                    if (m_CurrentNode == null)
                        m_CurrentNode = e.Node;
                    trvMenuNavigation.CollapseAll();
                    m_CurrentNode.Checked = true;
                    // A child node expands its parent so it stays visible after CollapseAll; a
                    // root expands itself. Expanding raises BeforeExpand, whose handler collapses
                    // the tree first, which leaves one branch open.
                    if (m_CurrentNode.Parent != null)
                        m_CurrentNode.Parent.Expand();
                    else
                        m_CurrentNode.Expand();

                    // SelectNode repaints all leaves to match the new tag. The line after it also
                    // whitens the current node, which covers a root that has children, since
                    // SelectNode does not touch those.
                    SelectNode(Convert.ToString(m_CurrentNode.Tag));
                    m_CurrentNode.BackColor = Color.FromArgb(255, 255, 255);
                }

				if ( m_CurrentNode != null )
				{					
					// Runs before the page is chosen, so a tag with no matching case leaves empty
					// panels.
					ResetPanels();
					
					// Cleared again so the page built below starts without the previous page's
					// delegates and can register its own.
					m_CallbackListener = null;
					m_ResultListener = null;

                    m_LastSelectedNode = m_CurrentNode;

                    //10-Jan-05 | Stopping Chart device timer | Start
                    UITachographChart tachChart = UITachographChart.ObjectState();
                    // A null result skips the call, so no chart device state is changed when there
                    // is no chart object.
                    if (tachChart != null)
                    {
                        tachChart.SetDeviceState(false);                        
                    }
                    //End

                    String dllname;
                    String _sourcepath;
                    // The assembly path is the install folder from the registry, plus "\\Bin\\"
                    // and the executable name. It is loaded and all its types listed on every
                    // selection, before the switch, so a missing file throws into the catch below
                    // and no page is shown, not even for cases that do not use reflection.
                    String loc = RegistryHandler.ReadValueLM("TISOffice_HOME", @"SOFTWARE\QUARIREX\TISOffice\Common");
                    dllname = "TISOffice.exe";
                    _sourcepath = loc + "\\Bin\\" + dllname;

                    Assembly a = Assembly.LoadFrom(_sourcepath);
                    Type[] t = a.GetTypes();
                    String audit = "";
                    // The Tag is compared against the case labels exactly and case-sensitively.
                    // Most cases call SetWorkingSet, repaint the highlight, and then build the
                    // page either through a four-argument constructor or through a parameterless
                    // constructor followed by AttachToContentPanel.
                    switch (Convert.ToString(m_CurrentNode.Tag))
                    {
                        // The master records node opens the home page only when chosen with the
                        // keyboard; a mouse click leaves the reset, empty panels.
                        case "MasterRecords":
                            SetWorkingSet();
                            if (e.Action == TreeViewAction.ByKeyboard)
                            {
                                SetHomePage();
                            }
                            break;

                        case "GeneralSetting":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            // The class name comes from arrClass and gets the UI namespace prefix.
                            // For example, a table value "UIDrivers" would become the prefix
                            // followed by ".UIDrivers", which is then matched against each type's
                            // FullName. If no type matches, nothing is created and the panels stay
                            // empty.
                            audit = arrClass["GeneralSetting"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    // The constructor receives the form and the same three panel
                                    // instances the form holds. An exception thrown inside the
                                    // constructor arrives as TargetInvocationException in the
                                    // outer catch, which shows the common error message.
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        case "UserSetting":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["UserSetting"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];

                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        case "ContactTISWeb":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            // The first branch builds the page through its four-argument
                            // constructor. The second branch uses a parameterless constructor and
                            // then AttachToContentPanel, whose result is cast to int.
                            if (m_UIContactTIS == null)
                            {
                                audit = arrClass["ContactTISWeb"].ToString();
                                audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                                for (int i = 0; i < (t.Length); i++)
                                {
                                    Type tp = t[i];
                                    if (tp.FullName.Equals(audit))
                                    {
                                        object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        object obj2 = Activator.CreateInstance(tp, args1);
                                    }

                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                audit = arrClass["ContactTISWeb"].ToString();
                                audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                                for (int i = 0; i < (t.Length); i++)
                                {
                                    Type tp = t[i];
                                    if (tp.FullName.Equals(audit))
                                    {
                                        object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        // Activator.CreateInstance without arguments needs a
                                        // public parameterless constructor. Failures of the attach
                                        // call, including a return value that is not an int, are
                                        // logged here and do not reach the outer catch.
                                        object obj = Activator.CreateInstance(tp);
                                        try
                                        {
                                            int iAttachResult = (int)tp.InvokeMember("AttachToContentPanel", BindingFlags.InvokeMethod, null, obj, args1);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.GetInstance().Log("Error :+Problem with Calling Contact TIS Web Class" + ex.Message, "Case", "MainWindow.cs");
                                        }
                                    }
                                }
                            }
                            break;

                        case "ContactTISWebSetting":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["ContactTISWebSetting"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "TachographDataSetting":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["TachographDataSetting"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "ReportSetting":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["ReportSetting"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "DriverCardArchiveSettings":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["DriverCardArchiveSettings"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "VehicleUnitArchiveSettings":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["VehicleUnitArchiveSettings"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        // Created directly with the panels passed by ref; the instance is not kept
                        // after construction.
                        case "SummaryVU":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                UIVUArchiveSummary objUIVUArchiveSummary = new UIVUArchiveSummary(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);   
                                break;

                        case "OverviewVU":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                UIVUArchiveOverview objUIVUArchiveOverview = new UIVUArchiveOverview(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                                break;

                        case "RetrievalVU":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["RetrievalVU"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "ScannerSetting":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["ScannerSetting"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        // The page object is built with the four-argument constructor and then
                        // attached again through AttachToContentPanel on the same instance, so
                        // both the constructor and the attach method run.
                        case "TachTypes":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["TachTypes"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        // GetMethod returns null when no public method of that
                                        // name exists, and the call on null throws. The exception
                                        // is caught and logged here, so no error message is shown.
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj1, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "Drivers":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["Drivers"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "LanguageFiles":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["LanguageFiles"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;

                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    // This style needs a public parameterless constructor, then
                                    // attaches the page by reflection. The (string) cast accepts a
                                    // null return, and any other failure is logged with a fixed
                                    // text.
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "UserUtilities":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["UserUtilities"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {                                   
                                    object obj = Activator.CreateInstance(tp);                                   
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                        
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "CompanyUtilities":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["CompanyUtilities"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                           
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "CompressDB":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["CompressDB"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "BackupDB":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["BackupDB"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "CompanyDetails":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["CompanyDetails"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    // Same constructor-only style as the settings pages: the
                                    // four-argument constructor is expected to place the page.
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        case "SoftwareKey":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["SoftwareKey"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "Vehicles":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["Vehicles"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        case "Sites":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["Sites"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        // Chart pages are gated by SitesLeft. A negative result stops the page: -3
                        // shows the common error, and any other negative value shows a message
                        // with iSitesLeft filled in twice. Zero or above continues to the page.
                        case "ChartDetails":
                            int iSitesLeft = 0;
                            int iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);
                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                // The UI thread pauses for 600 ms before the chart detail panel is
                                // loaded.
                                System.Threading.Thread.Sleep(600);
                                UITachographChart.GetInstance(true).LoadChartDetailPanel(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier, 0);
                            }
                            break;

                        case "RolesPrivileges":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["RolesPrivileges"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;
                        case "Users":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["Users"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;
                        case "AddNewChart":
                            // iSitesLeft and iValidateFlag are declared in the ChartDetails case.
                            // All switch sections share one scope, so later cases only assign
                            // them; moving or removing that case would stop this one from
                            // compiling.
                            iSitesLeft = 0;
                            iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);

                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                System.Threading.Thread.Sleep(600);
                                // The entry panel is loaded with -1, where the detail panel above
                                // used 0.
                                UITachographChart.GetInstance(true).LoadChartEntryPanel(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier, -1);
                            }
                            break;

                        case "FleetSummary":
                            iSitesLeft = 0;
                            iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);
                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                audit = arrClass["FleetSummary"].ToString();
                                audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                                for (int i = 0; i < (t.Length); i++)
                                {
                                    Type tp = t[i];
                                    if (tp.FullName.Equals(audit))
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        object obj = Activator.CreateInstance(tp,args);
                                    }
                                }
                            }
                            break;

                        case "SummaryDC":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["SummaryDC"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;
                        case "OverviewDC":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["OverviewDC"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;
                        case "RetrievalDC":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["RetrievalDC"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;
                        
                        case "DriverOverview":
                            iSitesLeft = 0;
                            iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);
                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                audit = arrClass["DriverOverview"].ToString();
                                audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                                for (int i = 0; i < (t.Length); i++)
                                {
                                    Type tp = t[i];
                                    if (tp.FullName.Equals(audit))
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        object obj = Activator.CreateInstance(tp, args);
                                    }
                                }
                            }
                            break;
                            
                        case "DriverReports":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["DriverReports"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "ArchiveReports":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["ArchiveReports"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "DriverGroup":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["DriverGroup"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        case "VehicleGroup":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["VehicleGroup"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        case "SecurityReports":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["SecurityReports"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        // ScanCharts flow: SitesLeft gate, then the licence steps only when
                        // ScannerFlagP is set. If PingDongle returns 0, the sub-licence is queried
                        // directly; a nonzero result shows a message, clears the flag, and break
                        // leaves the switch, so no page is shown. If the ping fails,
                        // BOLogin.GetSubLicence's code selects a message, and the page still loads
                        // below.
                        case "ScanCharts":
                            iSitesLeft = 0;
                            iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);
                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                if (Globals.GetInstance().ScannerFlagP == true)
                                {
                                    // Enable Scan chart menu, invoked from its menu item
                                    SetWorkingSet();
                                    // Set before the licence checks so that the next navigation
                                    // releases the scanner licence. The direct sub-licence failure
                                    // path clears it again.
                                    m_ScanChartsFlag = true;
                                   
                                    BOUtilities objBOUtilities = new BOUtilities();
                                    int iReturnValue = objBOUtilities.PingDongle();
                                    if (iReturnValue == 0)
                                    {
                                        SetWorkingSet();
                                        ushort scannerSubResult = 0;
                                        ushort scannerSubValue = 0;
                                        // "10" parsed as hexadecimal gives 16, the value passed to
                                        // the sub-licence query.
                                        scannerSubValue = Convert.ToUInt16(strLocationScanner, 16);
                                        try
                                        {
                                            // An exception is logged and scannerSubResult keeps
                                            // its initial 0, so the code below treats it like a
                                            // successful query.
                                            scannerSubResult = Superpro.RNBOsproGetSubLicense(Superpro.packet, scannerSubValue);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.GetInstance().Log("Error :" + ex.Message, "GetSubLicence", "BOLogin.cs");
                                        }
                                        if (scannerSubResult != 0)
                                        {
                                            // no licence for the scanner module
                                            MessageBox.Show(ResourceHandler.GetValue("login.canotLogonScanner", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            Logger.GetInstance().Log("Error with Getting SUB-LICENCE of Scanner Module :", "GetSubLicence", "BOLogin.cs");
                                            m_ScanChartsFlag = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        int iReturnValue1 = new BOLogin().GetSubLicence(strLocationScanner);
                                        // Codes -1 to -4 each show their own localised message.
                                        // Any other code shows nothing, and m_ScanChartsFlag stays
                                        // true in every case.
                                        switch (iReturnValue1)
                                        {
                                            case -1:
                                                MessageBox.Show(ResourceHandler.GetValue("packet.initalise", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                break;
                                            case -2:
                                                MessageBox.Show(ResourceHandler.GetValue("dongle.initalise", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                break;
                                            case -3:
                                                MessageBox.Show(ResourceHandler.GetValue("dongle.find", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                break;
                                            case -4:
                                                MessageBox.Show(ResourceHandler.GetValue("login.canotLogon", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                break;
                                        }
                                    }
                                }
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                // The UI thread pauses for 800 ms, then the singleton scan page
                                // attaches its entry panel. This is reached whether or not
                                // ScannerFlagP was set.
                                System.Threading.Thread.Sleep(800);
                                UIScanTachographChart.GetInstance().LoadChartEntryPanel(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            }
                            break;

                        case "VehicleReports":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["VehicleReports"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object obj = Activator.CreateInstance(tp);
                                    try
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                    }
                                }
                            }
                            break;

                        case "ExportFleetData":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            // These three pages are constructed with the panels and then
                            // AttachToContentPanel is called on the same instance, so both steps
                            // run.
                            UIExportFleetData objUIExportFleetData = new UIExportFleetData(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            objUIExportFleetData.AttachToContentPanel(this,ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            break;

                        case "ImportFleetData":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            UIImportFleetData objUIImportFleetData = new UIImportFleetData(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            objUIImportFleetData.AttachToContentPanel(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            break;

                        case "SystemInfo":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            UISystemInformation objUISystemInformation = new UISystemInformation(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            objUISystemInformation.AttachToContentPanel(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            break;

                        case "DownloadSettings":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["DownloadSettings"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "ImportWizardSettings":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["ImportWizardSettings"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args1 = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj1 = Activator.CreateInstance(tp, args1);
                                }
                            }
                            break;

                        case "ImportWizard":
                            iSitesLeft = 0;
                            iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);
                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                audit = arrClass["ImportWizard"].ToString();
                                audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                                for (int i = 0; i < (t.Length); i++)
                                {
                                    Type tp = t[i];
                                    if (tp.FullName.Equals(audit))
                                    {
                                        object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                        object obj = Activator.CreateInstance(tp, args);
                                    }
                                }
                            }
                            break;

                        case "TransferData":
                            iSitesLeft = 0;
                            iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);
                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                audit = arrClass["TransferData"].ToString();
                                audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                                for (int i = 0; i < (t.Length); i++)
                                {
                                    Type tp = t[i];
                                    if (tp.FullName.Equals(audit))
                                    {
                                        object obj = Activator.CreateInstance(tp);
                                        try
                                        {
                                            object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                            string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                        }
                                    }
                                }
                            }
                            break;

                        case "DriverCard":
                            iSitesLeft = 0;
                            iValidateFlag = objDBGlobals.SitesLeft(ref iSitesLeft);
                            if (iValidateFlag < 0)
                            {
                                if (iValidateFlag == -3)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("MainWindow.Access1", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access2", Globals.GetInstance().Culture) + " " + iSitesLeft + " " + ResourceHandler.GetValue("MainWindow.Access3", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                SetWorkingSet();
                                SelectNode(Convert.ToString(m_CurrentNode.Tag));
                                audit = arrClass["DriverCard"].ToString();
                                audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                                for (int i = 0; i < (t.Length); i++)
                                {
                                    Type tp = t[i];
                                    if (tp.FullName.Equals(audit))
                                    {
                                        object obj = Activator.CreateInstance(tp);
                                        try
                                        {
                                            object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                            string Name = (string)tp.GetMethod("AttachToContentPanel").Invoke(obj, args);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.GetInstance().Log("Error :+Problem with Calling Language File Class" + ex.Message, "Case", "MainWindow.cs");
                                        }
                                    }
                                }
                            }
                            break;
                        case "DriverPlanner":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["DriverPlanner"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;

                        case "DriverActivitySetup":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            audit = arrClass["DriverActivitySetup"].ToString();
                            audit = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + audit;
                            for (int i = 0; i < (t.Length); i++)
                            {
                                Type tp = t[i];
                                if (tp.FullName.Equals(audit))
                                {
                                    object[] args = { this, pnlContent, pnlContentNavigation, pnlCountryIdentifier };
                                    object obj = Activator.CreateInstance(tp, args);
                                }
                            }
                            break;


                        // The infringement settings page is created directly; only its constructor
                        // runs.
                        case "Infringement":
                            SetWorkingSet();
                            SelectNode(Convert.ToString(m_CurrentNode.Tag));
                            UISystemSettingsInf objUISystemSettingsInf = new UISystemSettingsInf(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
                            break;
                    }
                }
                // The finally block below also resets the cursor, which covers the early return
                // taken when a page fails validation.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any exception in selection, loading or page construction ends here with the
                // generic error box and a log line; the panels stay in whatever state the failure
                // left them.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "TreeViewNodeSelected", "MainWindow");
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
		} //end private void TreeViewNodeSelected
        
        /// <summary>
        /// Raised before a node expands. Root colours are reset and every branch collapsed, but the
        /// expansion is not cancelled, so the node being expanded opens afterwards as the only open
        /// branch.
        /// </summary>
        private void TreeViewNodeExpanded(object sender, TreeViewCancelEventArgs e)
        {
            for (int i = 0; i < (this.trvMenuNavigation.Nodes.Count); i++)
                this.trvMenuNavigation.Nodes[i].BackColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["NavBar"];
            trvMenuNavigation.CollapseAll();
        }
		#endregion

        #region Header Hyperlinks
		private void HyperLinkHomeClicked(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// If it's the left mouse button nothing is disabled or selected
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				// ConfirmSave returns false when there is no page validation or when it passed;
				// only then is the home page built. The scanner licence flag is not touched on
				// this path.
				if ( ! ConfirmSave() )
				{
					SetHomePage();
				}
			}

		} // End of HyperLinkHome_Clicked

		private void HyperLinkMainMenuClicked(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// If it's the left mouse button nothing is disabled or selected
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				// Same validation gate as the home link, leading to the main menu page.
				if ( ! ConfirmSave() )
				{
					SetMainMenuPage();
				}
			}

		} // End of HyperLinkMainMenuClicked

		private void HyperLinkHelpClicked(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// If it's the left mouse button nothing is disabled or selected
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
                // Same help call as the F1 handler, limited to the left mouse button.
                CommonFunctions.ShowHelp( Handle, Globals.GetInstance().HelpContextId, Globals.GetInstance().Culture );
			}
		} // End of HyperLinkHelpClicked

		private void HyperLinkExitClicked(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            // A null e comes from MainWindow_Closing. The timer is stopped before validation, and
            // it is not restarted if the page then refuses to be left or the user declines to
            // exit.
            if (e == null || (e.Button == System.Windows.Forms.MouseButtons.Left))
            {
                //30Nov05 start
                TimerExit();
                //30Nov05 End
                if ( ! ConfirmSave() )
                {
                    // Session data is written in order: user session, then global session keyed by
                    // host name, then the logoff audit. A failure in one is logged and the next
                    // step still runs.
                    if (m_bLoggedIn)
                    {
                        // insert session information
                        int iReturn = new DBGlobals().SaveSessionInfo(Globals.OperCode, Globals.GetInstance().SessionInfo);
                        if (iReturn == 0)
                        {
                            Logger.GetInstance().Log("Saved user session information", "Logoff", "MainWindow");
                            // save global information
                            iReturn = new DBGlobals().SaveGlobalSessionInfo(System.Net.Dns.GetHostName(), Globals.GetInstance().GlobalSessionInfo);
                            if (iReturn == 0)
                            {
                                Logger.GetInstance().Log("Saved global information", "Logoff", "MainWindow");
                            }
                            else
                            {
                                Logger.GetInstance().Log("Could not save global information, errorCode=" + iReturn, "Logoff", "MainWindow");
                            }
                        }
                        else
                        {
                            Logger.GetInstance().Log("Could not save user session information, errorCode=" + iReturn, "Logoff", "MainWindow");
                        }
                        iReturn = new BOLogin().Logoff(Globals.UserCode);
                        // write to log
                        if (iReturn == 0)
                        {
                            Logger.GetInstance().Log("Saved audit information", "Logoff", "MainWindow");
                        }
                        else
                        {
                            Logger.GetInstance().Log("Could not save audit information, errorCode=" + iReturn, "Logoff", "MainWindow");
                        }
                    }// if (m_bLoggedIn)
                    // kill all open notepads / word processors
                    if (Globals.GetInstance().OpenNotepads != null && Globals.GetInstance().OpenNotepads.Count > 0)
                    {
                        // Each key is looked up again after trimming. A key that has leading or
                        // trailing spaces therefore finds nothing, and its process is skipped by
                        // the null check.
                        IDictionaryEnumerator enumerate = Globals.GetInstance().OpenNotepads.GetEnumerator();
                        Process objProcess;
                        while (enumerate.MoveNext())
                        {
                            objProcess = (Process)Globals.GetInstance().OpenNotepads[enumerate.Key.ToString().Trim()];
                            if (objProcess != null && (objProcess.HasExited == false))
                            {
                                objProcess.Kill();
                            }
                        }
                    }
                    
                    // Help is closed and the chart device stopped before the in-progress question,
                    // so declining that question leaves the session already saved, logged off and
                    // with help closed.
                    CommonFunctions.CloseHelp( Handle, Globals.GetInstance().Culture );

                    //10-Jan-05 | Stopping Chart device timer
                    UITachographChart objUITachographChart = UITachographChart.ObjectState();
                    if (objUITachographChart != null)
                    {
                        objUITachographChart.SetDeviceState(false);
                    }

                    bool bToExit = true;
                    // While an operation is marked in progress, exit goes ahead only if the user
                    // answers Yes. Otherwise the method returns and the window closes or stays
                    // open depending on the caller.
                    if (Globals.GetInstance().TISOperationInProgess)
                    {
                        bToExit = false;
                        if (MessageBox.Show(ResourceHandler.GetValue("MainWindow.TISOperationInProgress", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            bToExit = true;
                        }
                    }
                    if (bToExit)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        // The UI thread is blocked for 5 seconds with a wait cursor before the
                        // exit flag is set.
                        Thread.Sleep(5000);
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        m_bExiting = true;
                        // From Closing (e null) the window is closing already; Mono's Application.Exit
                        // has no re-entry guard and would raise Closing again.
                        if (e != null) Application.Exit();
                    }
                }
            }
		} // End of HyperLinkExitClicked

		/// <summary>
		/// Unlike the other header links, this handler runs for any mouse button. It collapses the
		/// tree, releases a held scanner licence, and applies the same leave-page validation as
		/// tree selection, then attaches the user utilities page without calling ResetPanels or
		/// clearing the delegates.
		/// </summary>
		private void HyperLinkUserClicked(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            trvMenuNavigation.CollapseAll();
            //30Nov05 start
            int iReturnValue;
            if (this.m_ScanChartsFlag)
            {
                iReturnValue = new BOLogin().ReleaseLicence(strLocationScanner, strNumberOfLicences);

                if (iReturnValue == 0)
                {
                    // success message from business layer confirming licence released
                    this.m_ScanChartsFlag = false;
                }
                else
                {
                    MessageBox.Show(ResourceHandler.GetValue("dongle.Release", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.m_ScanChartsFlag = false;
                }
            }

			// This code is called when the control is trying to leave the current page

			Control lastCntrl = null;
			if ( m_CallbackListener != null )
			{
				lastCntrl = (Control)m_CallbackListener(null);
			}
			if ( lastCntrl != null )
			{
				IntPtr hw = lastCntrl.Handle;

				// this clicks the button
				((IButtonControl)lastCntrl).PerformClick();
				// and sets the state to not clicked
				// this is done to ensure that the button does not appear stuck
				int iResult = SendMessageA(hw, BM_SETSTATE, 1, 0);

				// this calls the validate code
				if ( m_ResultListener != null )
				{
					// if the last control is invalid
					if ( !(bool)m_ResultListener(null) )
					{
						// don't continue
						return ;
					}
				}
			}

			// reset the menu list
            UIUserUtilities objUIUserUtilities = new UIUserUtilities();
			// The page is created with no arguments and then attached to the current panels; the
			// object is not kept.
			objUIUserUtilities.AttachToContentPanel(this, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);

		}
		#endregion

		#region functions
		public string GetIconLocation()
		{
			Globals objGlobal = Globals.GetInstance();
			return objGlobal.IconLocation;
		}

		//Reminder Backup
		public int ReminderBackup()
		{
			// Compares the last backup time with the reminder interval in days. TimeSpan.Days
			// truncates, so a backup 9 days and 20 hours ago counts as 9, and with a RemindAfter
			// of "9" the reminder appears. Empty, null or "0" turns the reminder off, and a
			// non-numeric value throws and returns -1.
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "ReminderBackup", "MainWindow.cs");
			try
			{
				BOUtilities objBOUtilities = new BOUtilities();
				DateTime dtLastBackupTime = new DateTime();
				string strObject = null;
				string strRemindAfter = null;
				string strDBName = null;

				int iError = objBOUtilities.GetDBName(ref strDBName);
				// GetParamValue is called with the "DBName" parameter and receives the database
				// name and the last backup time by ref. The error codes of these calls are not
				// checked, so a call that leaves dtLastBackupTime at its default of year 1
				// produces a very large day count and therefore a reminder.
				iError = objBOUtilities.GetParamValue("DBName", ref strDBName, ref dtLastBackupTime);
				DateTime dtCurrentDateTime = DateTime.Now;
				
                TimeSpan dtTimeSpan = dtCurrentDateTime.Subtract(dtLastBackupTime);
				int iNumOfDays = dtTimeSpan.Days;
				
                iError = objBOUtilities.GetRemindAfter(ref strRemindAfter);
				
                if ("" != strRemindAfter && null != strRemindAfter)
				{
					if (Convert.ToInt64(strRemindAfter) != 0)
					{
						if (iNumOfDays >= Convert.ToInt64(strRemindAfter))
							MessageBox.Show(ResourceHandler.GetValue("UtiltityBackup.BackupReminder", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				// Returns 0 whether or not a reminder was shown; only an exception produces -1.
				return 0;
			}
			catch (Exception ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "ReminderBAckup", "Maindow.cs");
				return -1;
			}
		}

		//Password Valid
		public int ValidReminder()
		{
			// Return values: 0 when no reminder applies (validation off, or more than 7 days
			// left), 1 to 7 for the days left, -2 when the password has expired or expires today,
			// -1 on any read or conversion failure.
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "ValidReminder", "MainWindow.cs");
			try
			{
				BOLogin objBOLogin = new BOLogin();

                Hashtable hashValues = new Hashtable();
                DataSet objDsParam = new DataSet();

				string strOperator = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.OperCode;
				DateTime dtExpireDate = System.DateTime.Now;
                DateTime dtCurrDate = System.DateTime.Now;

				int result = objBOLogin.ValidatePassword(ref objDsParam);
				int iError = objBOLogin.ValidatePasswordLogin(strOperator, ref dtExpireDate);

				if (result != 0 || iError != 0)
				{
					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("error in getting validty days", "ValidReminder", "MainWindow.cs");
					return (-1);
				}

                for (int i = 0; i < objDsParam.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
                {
                    // Hashtable.Add throws on a repeated parameter name, and that exception leads
                    // to -1.
                    hashValues.Add(objDsParam.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"], objDsParam.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                }

				string strValidate = Convert.ToString(hashValues["ValidDays"]);
				// A missing "ValidDays" entry becomes "", and converting "" throws, which also
				// ends in -1.
				int iValidateDays = Convert.ToInt32(strValidate);

				if (strValidate.Equals("0"))
				{//No Validation
					return (0);
				}

				///Remove the time from DB DateTime Variable
				string strDate = CommonFunctions.DateToString(dtExpireDate);
				
				// The date is turned into a string and parsed back, which drops the time of day,
				// so dt below is midnight of the expiry date plus ValidDays.
				dtExpireDate = CommonFunctions.StringToDate(strDate);

				DateTime dt = dtExpireDate.AddDays(Convert.ToDouble(strValidate));

				string sessiondt = CommonFunctions.DateToString(dt);

				dt = CommonFunctions.StringToDate(sessiondt);

				TimeSpan ts = dt.Subtract(dtCurrDate);


                // Tracing with the current time at 14:00: if dt is tomorrow, ts is 10 hours, Days
                // is 0, plus 1 gives 1. If dt is today, the same date keeps Days = 0 from -14
                // hours, giving -2 below. If dt is yesterday, Days is -1, plus 1 gives 0, which
                // also returns -2.
                if (dt.Date.CompareTo(dtCurrDate.Date) == 0)
                {
                    iValidateDays = Convert.ToInt32(ts.Days);
                }
                else
                {
				    iValidateDays = Convert.ToInt32(ts.Days) + 1;
                }
				if (iValidateDays > 0)
				{
                    if (iValidateDays <= 7)
                    {
                        return iValidateDays;
                    }
                    else
                    {
                        return 0;
                    }
		        }

                else if (iValidateDays <= (0))
				{
					return (-2);
				}
				else
				{
					return (-1);
				}
			}
			catch (Exception ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "ReminderBAckup", "Maindow.cs");
				return (-1);
			}
		}

		/// <summary>
		/// Builds the child nodes of one top-level node. The sub-feature role table is reloaded
		/// first; then the sub-menu rows for strParentNode are read as XML, and each KF_MENU_NAME
		/// column becomes a node whose text is the localised "Treeview." entry and whose Tag is the
		/// trimmed name. A node is added only when its tag appears in the role table.
		/// </summary>
		private void AddSubMenu(string strParentNode, TreeNode parentNode)
		{
			string strValue = null;
			string strStatus = null;

			arrRolesSubFeatures.Clear();
			DataSet dsSubMenuRoles = new DataSet();

			string strAccountId = Globals.RoleCode;
			string strRoleCode = Globals.AccountId;

			strAccountId = Globals.GetInstance().RoleCode;

			DataSet dsSubMenu = new DataSet();
			TreeNode node = null;
			BOMainScreen objBOMainScreen = new BOMainScreen();

			int iSubMenuRoles = objBOMainScreen.GetSubMenuRoles(ref dsSubMenuRoles);

			if (iSubMenuRoles == 0)
			{
				int iCountSubMenuRoles = dsSubMenuRoles.Tables["KT_ROLE_PRIVS"].Rows.Count;
				for (int iIndex = 0; iIndex < iCountSubMenuRoles; iIndex++)
				{
					// This load is outside the try block, so a menu name repeated in the role rows
					// makes Add throw out of this method into AddMainMenu's catch.
					arrRolesSubFeatures.Add(dsSubMenuRoles.Tables["KT_ROLE_PRIVS"].Rows[iIndex]["KF_MENU_NAME"], dsSubMenuRoles.Tables["KT_ROLE_PRIVS"].Rows[iIndex]["KF_ACCESSIBLE"]);
				}
			}
			else
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Fails to get the Roles for Sub Menu", "AddSubMenu", "MainWindow");
			}

			try
			{
				int iSubMenu = objBOMainScreen.GetSubMenuModule(ref dsSubMenu, strParentNode);

				if (iSubMenu == 0)
				{
					XmlDocument strXmlDoc = new XmlDocument();
					strXmlDoc.LoadXml(dsSubMenu.GetXml());
					
					// DataSet.GetXml produces one root element for the data set, one child element
					// per row, and inside each row one element per non-null column. The loops walk
					// rows, then columns, looking for KF_MENU_NAME.
					XmlNode elemRow = strXmlDoc.FirstChild;//HARDCODED to "NewDataSet"
					XmlNodeList elemRowList = elemRow.ChildNodes;
					string strMenuName = null;
					for (int intRow = 0; intRow < elemRowList.Count; intRow++)
					{
						XmlNodeList elemColList = elemRowList[intRow].ChildNodes;
						for (int i = 0; i < (elemColList.Count); i++)
						{
							XmlNode n = elemColList.Item(i);
							if (n.Name == "KF_MENU_NAME")
							{
								// In utility-only mode, the "SoftwareKey" entry under "Utilities"
								// is the only candidate; other rows are skipped.
								if (Globals.GetInstance().OnlyAccessUtility)
								{
									// only the software key is offered below the utilities
									if (strParentNode == "Utilities" && n.InnerText.Trim().Equals("SoftwareKey"))
									{
										strMenuName = ResourceHandler.GetValue("Treeview." + n.InnerText.Trim(), Globals.GetInstance().Culture);
										if (strMenuName == null || strMenuName.Trim().Length == 0)
											strMenuName = "";

										node = new TreeNode(strMenuName);
										node.Tag = n.InnerText.Trim();

										bool haskey = arrRolesSubFeatures.ContainsKey(node.Tag.ToString());
										if (haskey)
										{
											parentNode.Nodes.Add(node);
											// The method returns after adding the software key
											// node, so later rows are not read.
											return;
										}

										// Reached when the role table does not list the software
										// key: with no child added so far, the global MessageFlag
										// is raised.
										if (parentNode.Nodes.Count == 0)
										{
											//Shows the Message Incase with no roles for the Node...
											Globals.GetInstance().MessageFlag = true;
										}
									}
								}
								else
								{
									strMenuName = ResourceHandler.GetValue("Treeview." + n.InnerText.Trim(), Globals.GetInstance().Culture);
									if (strMenuName == null || strMenuName.Trim().Length == 0)
										strMenuName = "";

									node = new TreeNode(strMenuName);
									node.Tag = n.InnerText.Trim();

									bool haskey = arrRolesSubFeatures.ContainsKey(node.Tag.ToString());
									// The first node seen for a tag is added and recorded in
									// m_arrNodeList. Later nodes with the same tag are still added
									// under their parent when permitted, but are not recorded.
									if (!m_arrNodeList.ContainsKey(node.Tag) && node != null)
									{
										if (haskey)
										{
											parentNode.Nodes.Add(node);
											m_arrNodeList.Add(node.Tag, node);
										}
									}
									else
									{
										if (haskey)
										{
											parentNode.Nodes.Add(node);
										}
									}
								}
							}
						}
					} //end for
				} //end if
				else
				{
					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Fails to get the Sub menu Modules", "AddSubMenu", "MainWindow");
				}
			}
			catch (SqlException ex)
			{
				// Database and other failures are logged, and the parent keeps whatever children
				// were added before the failure.
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "AbbSubMenu", "Maindow");
			}
			catch (Exception ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "AbbSubMenu", "Maindow");
			}
		}//end SubMenu

		/// <summary>
		/// Fills arrClass from V_MENU and arrRoles from KT_MODULE_FEATURES, then reads the main
		/// menu rows as XML. Each KF_MENU_NAME whose role value is "T" becomes a root node with its
		/// sub-menu built by AddSubMenu. Both table loads use Hashtable.Add outside the try block,
		/// so a repeated menu name throws out of this method to the caller of EnableMenu.
		/// </summary>
		private void AddMainMenu()
		{
            BOMainScreen objBOMainScreen = new BOMainScreen();
			string strValue;
            TreeNode node = null;
			DataSet dsMainMenu = new DataSet();
			DataSet dsMainMenuModule = new DataSet();
			DataSet dsMainMenuRoles = new DataSet();

			arrClass.Clear();
			arrRoles.Clear();

			string strObjectType = null;
			string strPageRef = null;

            int iGetMainMenu = objBOMainScreen.GetMainMenu(ref dsMainMenuModule);
            if (iGetMainMenu == 0)
            {
                int iCountMainMenu = dsMainMenuModule.Tables["V_MENU"].Rows.Count;
                for (int iIndex = 0; iIndex < iCountMainMenu; iIndex++)
                {
                    arrClass.Add(dsMainMenuModule.Tables["V_MENU"].Rows[iIndex]["KF_MENU_NAME"], dsMainMenuModule.Tables["V_MENU"].Rows[iIndex]["KF_CLASS_NAME"]);
                }
            }
            else
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Fails to get the Tree Menu", "AddMainMenu", "MainWindow");
            }

			int iMainMenuRoles = objBOMainScreen.GetMainMenuRoles(ref dsMainMenuRoles);

			if (iMainMenuRoles == 0)
			{
				int iCountMainMenu = dsMainMenuRoles.Tables["KT_MODULE_FEATURES"].Rows.Count;
				for (int iIndex = 0; iIndex < iCountMainMenu; iIndex++)
				{
					arrRoles.Add(dsMainMenuRoles.Tables["KT_MODULE_FEATURES"].Rows[iIndex]["KF_MENU_NAME"], dsMainMenuRoles.Tables["KT_MODULE_FEATURES"].Rows[iIndex]["KF_ACCESSIBLE"]);
				}
			}
			else
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Fails to get the Role for main Menu", "AddMainMenu", "MainWindow");
			}

			try
			{
				int iMainMenu = objBOMainScreen.GetMainMenuModule(ref dsMainMenu);

				if (iMainMenu == 0)
				{
					XmlDocument strXmlDoc = new XmlDocument();
					strXmlDoc.LoadXml(dsMainMenu.GetXml());

					XmlNode elemRow = strXmlDoc.FirstChild;//HARDCODED to "NewDataSet"
					XmlNodeList elemRowList = elemRow.ChildNodes;
					
					for (int intRow = 0; intRow < elemRowList.Count; intRow++)
					{
						XmlNodeList elemColList = elemRowList[intRow].ChildNodes;
						for (int i = 0; i < (elemColList.Count); i++)
						{
							XmlNode n = elemColList.Item(i);
							if (n.Name == "KF_MENU_NAME")
							{
								if (Globals.GetInstance().OnlyAccessUtility)
								{
									// The untrimmed InnerText is compared here, while the Tag is
									// stored trimmed, so a value with surrounding spaces is not
									// matched.
									if (n.InnerText == "Utilities")
									{
										strValue = ResourceHandler.GetValue("Treeview." + n.InnerText.Trim(), Globals.GetInstance().Culture);
										if (strValue == null || strValue.Trim().Length == 0)
											strValue = "";

										node = new TreeNode(strValue);
										node.Tag = n.InnerText.Trim();

										string tagValue = null;
										string roleValue = null;

										bool haskey = arrRoles.ContainsKey(node.Tag.ToString());
										if (haskey)
										{
											tagValue = node.Tag.ToString();
											roleValue = arrRoles[tagValue].ToString();
											if (roleValue == "T")
											{
												trvMenuNavigation.Nodes.Add(node);
												AddSubMenu(n.InnerText.Trim(), node);
											}
										}
										// In utility-only mode, reading stops at the first
										// "Utilities" row, whether or not that node was added.
										return;
									}
								}
								else
								{
									strValue = ResourceHandler.GetValue("Treeview." + n.InnerText.Trim(), Globals.GetInstance().Culture);
									if (strValue == null || strValue.Trim().Length == 0)
										strValue = "";

									node = new TreeNode(strValue);
									node.Tag = n.InnerText.Trim();

									string tagValue = null;
									string roleValue = null;

									bool haskey = arrRoles.ContainsKey(node.Tag.ToString());
									if (haskey)
									{
										tagValue = node.Tag.ToString();
										roleValue = arrRoles[tagValue].ToString();
										// Role values are compared exactly, so only an uppercase
										// "T" shows the node.
										if (roleValue == "T")
										{
											trvMenuNavigation.Nodes.Add(node);
											AddSubMenu(n.InnerText.Trim(), node);
										}
									}
								}
							}
						}
					}
				} //end if
				else
				{
					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Fails to get the Module and Classes for main Menu", "AddMainMenu", "MainWindow");
				}
			}
			catch (SqlException ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "AddMainMenu", "MainWindow");
			}
			catch (Exception ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "AddMainMenu", "MainWindow");
			}
		}

		/// <summary>
		/// The tree is always cleared, and with flag true it is rebuilt from the database.
		/// MainWindow_Load passes false, and ChangeCulture passes true.
		/// </summary>
		public void EnableMenu(bool flag)
		{
			trvMenuNavigation.Nodes.Clear();
			if (flag)
			{
				AddMainMenu();
			}
		}

		/// <summary>
		/// Reads the XML, takes the root's children as rows, and copies each row's inner text into
		/// a local array sized to the row count. Malformed XML throws XmlException to the caller,
		/// since there is no try block.
		/// </summary>
		public void SetupSiteList(string inXmlBuffer)
		{
			XmlDocument xd = new XmlDocument();
			xd.LoadXml(inXmlBuffer);
			XmlNode xn = xd.FirstChild;//HARDCODED to 'NewDataSet'
			XmlNode xn1 = xn.FirstChild;

            XmlNodeList elemRowList = xn.ChildNodes; //-HARDCODED to 'KT_MT_DOC_COD'
			string [] strCountry = new string[elemRowList.Count];
			for (int i = 0; i < elemRowList.Count; i++)
			{
				XmlNode colNode = elemRowList.Item(i);//-HARDCODED to 'KF_DOC_COD'
				string flag = colNode.InnerText;
				strCountry[i] = colNode.InnerText;

			}
		}

		public void SetupDriverList(string inXmlBuffer)
		{

		}

        /// <summary>
        /// Function to check for the scanner sub license end scanner charts module from the menus
        /// </summary>
        /// <returns>Integer 0 = success 
        /// -1 = Packet Inititialize failed
        /// -2 = Dongle Initialize failed
        /// -3 = Dongle Finding failed
        /// -4 = Error No Licences
        /// -456 = Error related to dll's
        /// </returns>
        public int GetSubLicence()
        {
            // Works through the key library calls in order: format the packet, initialise, set the
            // contact server, find the first unit, then query the sub-licence. A nonzero result at
            // a step returns that step's code. Exceptions in the wrapped steps are only logged and
            // leave their result at 0, so the next step still runs.
            uint ret;
            ushort status1, ret1, par1, port;
            string num;
            ushort scannerSubmodule;

            try
            {
            ret = 0;
            status1 = 0;
            ret1 = 0;
            par1 = 0;
            num = "<developer-id>";
            ret1 = 0;
            scannerSubmodule = 0;

            string strServerName = RegistryHandler.ReadValueLM("AdminDBServer", @"SOFTWARE\QUARIREX\TISOffice\Common");
            // Keeps the part before the last backslash: for example, "HOST\INSTANCE" becomes
            // "HOST". A name without a backslash is used as it is.
            int lastI = strServerName.LastIndexOf("\\");
            if (lastI != -1)
            {
                int strLen = strServerName.Length;
                strServerName = strServerName.Substring(0, lastI);
            }
            //Driver
            try
            {
                ret = Superpro.RNBOsproFormatPacket(Superpro.packet, 4112);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetSubLicence", "MainWindow.cs");
            }
            if (ret == (uint)0)
            {
                try
                {
                    ret1 = Superpro.RNBOsproInitialize(Superpro.packet);
                }
                catch (Exception ex)
                {
                    Logger.GetInstance().Log("Error :" + ex.Message, "GetSubLicence", "MainWindow.cs");
                }
                if (ret1 == (ushort)0)
                {
                    // This call has no inner try block, so an exception from it goes to the outer
                    // catch and returns -456.
                    status1 = Superpro.RNBOsproSetContactServer(Superpro.packet, strServerName);
                    if (status1 == (ushort)0)
                    {
                        //password to read hard key id
                        port = Convert.ToUInt16(num, 16);
                        try
                        {
                            ret1 = Superpro.RNBOsproFindFirstUnit(Superpro.packet, port);
                        }
                        catch (Exception ex)
                        {
                            Logger.GetInstance().Log("Error :" + ex.Message, "GetSubLicence", "MainWindow.cs");
                        }
                        if (ret1 == (ushort)0)
                        {
                            ushort scannersubres = 0;
                            ushort scannerSubval = 0;

                            //getting scanner submodule licences
                            string scannerlick = "0c";
                            // "0c" parsed as hexadecimal gives 12, the sub-module value passed to
                            // the query.
                            scannerSubval = Convert.ToUInt16(scannerlick, 16);
                            try
                            {
                                scannersubres = Superpro.RNBOsproGetSubLicense(Superpro.packet, scannerSubval);
                            }
                            catch (Exception ex)
                            {
                                Logger.GetInstance().Log("Error :" + ex.Message, "GetSubLicence", "MainWindow.cs");
                            }
                        }
                        else
                        {
                            return -4;
                        }
                    }
                    else
                    {
                        return -3;
                    }

                }
                else
                {
                    return -2;
                }
            }
            else
            {
                return -1;
            }
            // Reached after a unit was found and the sub-licence query ran.
            return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetSubLicence", "MainWindow.cs");
                return -456;
            }
        }

        public void SetUserAndCompany(string user, string company)
        {
            // Sets the header texts; the user text is also the link that opens the user utilities
            // page.
            lblUserText.Text = user;
            lblCompanyText.Text = company;
        }

        /// <summary>
        /// used to set the max and minimum working set memory for TIS
        /// </summary>
        public void SetWorkingSet()
        {
            // Reads the threshold once and compares the process working set, in bytes, against it.
            // For example, with a registry value of 200000000 and a working set of 250,000,000
            // bytes, the branch runs. Any exception while reading or converting is logged, and the
            // threshold stays 0, so the next call reads the registry again.
            try
            {
                if (intMemoryCleanUpThresholdValue == 0)
                {
                    intMemoryCleanUpThresholdValue = Convert.ToInt32(RegistryHandler.ReadValueLM("MemoryCleanUpThreshhold", @"SOFTWARE\QUARIREX\TISOffice\Common").ToString());
                }
                
                Process p = Process.GetCurrentProcess();
                long intCurrentWorkingSet = p.WorkingSet;
                if (intCurrentWorkingSet >= intMemoryCleanUpThresholdValue)
                {
                    try
                    {
                        // The current limits are written back to the process. If the write throws,
                        // the static flag turns false and the minimise and reclaimer-window path
                        // below runs instead.
                        p.MaxWorkingSet = p.MaxWorkingSet;
                        p.MinWorkingSet = p.MinWorkingSet;
                        MainWindow.IsUserAbleToAdjMemory = true;
                    }
                    catch (Exception ed)
                    {
                        Logger.GetInstance().Log("User is not admin so adjust memory the non admin way because " + ed.Message, "Logoff", "MainWindow");
                        MainWindow.IsUserAbleToAdjMemory = false;
                    }

                    if (!IsUserAbleToAdjMemory)
                    {
                        // The form is minimised and a reclaimer window is created. Nothing in this
                        // class sets the form's DialogResult, so from its default None the window
                        // is disposed at once and the form is maximised, not restored to its
                        // earlier state.
                        this.WindowState = FormWindowState.Minimized;
                        MemoryReclaimerWindow obj = new MemoryReclaimerWindow();
                        if (this.DialogResult == DialogResult.None || this.DialogResult == DialogResult.Cancel)
                        {
                            if (obj != null)
                            {
                                obj.Dispose();
                            }
                            this.WindowState = FormWindowState.Maximized;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "SetWorkingSet", "MainWindow");
            }
        }//end setworkingset

        /// <summary>
        /// Wired only by InitializeComponent, which the constructor does not call.
        /// </summary>
        private void MainWindow_Load_1(object sender, EventArgs e)
        {
            
        }
        #endregion

        #region tool tip diaplay
        /// <summary>
        /// Function to Set the Tooltip  for Home,exit,help,main menu,logoff
        /// </summary>
        private void SetToolTip()
        {
            // Called from the constructor and from ChangeCulture. SetToolTip replaces the existing
            // text for a control, so a second call updates the tips instead of adding to them. The
            // main menu link gets no tooltip, and a failed lookup shows the common error box.
            try
            {
                this.toolTipHyperlinks.SetToolTip(hypHome, ResourceHandler.GetValue("MainWindow.Home", Globals.GetInstance().Culture));
                this.toolTipHyperlinks.SetToolTip(hypHelp, ResourceHandler.GetValue("MainWindow.Help", Globals.GetInstance().Culture));
                this.toolTipHyperlinks.SetToolTip(hypExit, ResourceHandler.GetValue("MainWindow.Exit", Globals.GetInstance().Culture));
                this.toolTipHyperlinks.SetToolTip(lblUserText, ResourceHandler.GetValue("MainWindow.UserTp", Globals.GetInstance().Culture));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "SetToolTip", "MainWindow");
            }
        }
        #endregion //function to set the tooltip for Home,exit,help,main menu,logoff
    }
}
