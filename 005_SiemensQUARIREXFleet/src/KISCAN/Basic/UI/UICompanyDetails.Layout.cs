/*
 * Builds the company details screen and places its controls into panels owned by the main window.
 * InitializeComponent creates and positions every control and wires their events. The constructor
 * then moves the group boxes and the navigation buttons into the host panels and registers the
 * window callbacks. It also fills the database, country and time zone lists before any time zone
 * selection is made. When both archive flags are off, it compacts the layout and hides the archive
 * inputs.
 */
using System;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UICompanyDetails : System.Windows.Forms.Form
	{
        #region Member Variables (Private)

        #region UI_CompanyDetails

        private string m_strDeleteExpired = "";
        private int m_iCurRec = 0;
        private int m_iSaveNow = 0;
        private bool m_bResult = false;
        private int m_iChangesMade = 0;
        private string m_strCode = "";
        private string m_strDesc = "";
        private bool m_bSaveSuccess = false;

        #endregion

        #region Others

        private int m_iPageSaved = 0;
        private MainWindow m_appWindow = new MainWindow();
        private bool blnTimeStampError = false;

        protected VOPrivileges voPrivs = null;

        #endregion

        #region ControlStrings

        private string m_strAddress1 = "";
        private string m_strAddress2 = "";
        private string m_strCity = "";
        private string m_strCompanyCode = "";
        private string m_strCompanyDesc = "";
        private string m_strContact = "";
        private string m_strDatabase = "";
        private string m_strEMail = "";
        private string m_strFax = "";
        private string m_strPostalCode = "";
        private string m_strTelephone = "";
        /// <summary>
        /// Both defaults match the starting values InitializeComponent gives the numeric up-downs:
        /// 13 months for storage and 5 days for the reminder.
        /// </summary>
        private string m_strnumupdownStorageMonth = "13";
        private string m_strnumupdownRemindAfter = "5";

        #endregion

        #region DataSets
        /// <summary>
        /// Stays null until InitializeComponent creates an empty DataSet, which happens before any
        /// other constructor step.
        /// </summary>
        private DataSet dsCompanyDetails = null;
        private DataSet DsTimestamp = new DataSet();
        private DataSet dsDatabases = new DataSet();
        #endregion

        #region IFS Retention Period

        /// <summary>
        /// The three IFS fields and the two archive fields below start from the same localized
        /// resource text, looked up once per field when the form is created.
        /// </summary>
        private String m_strIFSVUFile = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod",Globals.GetInstance().Culture);
        private String m_strIFSDCFile = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod",Globals.GetInstance().Culture);
        private String m_strIFSSVFile = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod",Globals.GetInstance().Culture);

        #endregion

        #region Archive Retention Period

        private String m_strArchiveVUFile = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod",Globals.GetInstance().Culture);
        private String m_strArchiveDCFile = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod",Globals.GetInstance().Culture);

        #endregion
        private String m_strCountryName = null;
        private String m_strCountryCode = null;
        

        #region Tooltip

        protected System.Windows.Forms.ToolTip m_toolTipDrvGrpDetials = new System.Windows.Forms.ToolTip();
        protected bool m_bShowTooltip = true;

        #endregion

        #region Country
        private DataSet m_dsCountryList = null;
        #endregion

        #region Time Zone
        /// <summary>
        /// Read by the constructor's Add branch, so GetTimeZonesData must have filled it by then.
        /// </summary>
        private DataSet m_dsTimeZone = null;
        /// <summary>
        /// Shows the full time zone name, which the combo box can cut off.
        /// </summary>
        private ToolTip tpTimeZone = new ToolTip();

        #endregion

        #region Database

        Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals objDBGlobals = new DBGlobals();

        #endregion Database

        #region Site

        private DataSet m_dsSiteList = null;

        #endregion

        #region BO Member Variables

        private BOUtilities m_UtilitiesBO = new BOUtilities();
        
        #endregion

        #region Controls

        private System.ComponentModel.Container components = null;


        #endregion

        #endregion Member Variables (Private)

        #region Constructor

		//------------------------------------------------------------------------------
		// Method name		: UICompanyDetails()
		// Creation Date	: 8-Dec-05
		// Description		: constructor		
		// Return Value		: nil
		//-------------------------------------------------------------------------------
        public UICompanyDetails(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
        {
            // Must run first, because every control the following steps move or modify is created
            // here.
            InitializeComponent();

            m_appWindow = inAppWindow;
            m_panelContent = inPanelContent;
            m_panelContentNavBar = inPanelContentNavigation;
            m_panelCountryIdentifier = inPanelCountryIdentifier;
            //	Save panel content [4]
            inPanelCountryIdentifier.SuspendLayout();
            // Leaves the country identifier panel empty while this screen is shown.
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();
            //	Save panel content [5]
            inPanelContent.SuspendLayout();
            // Adding the group boxes to the host panel moves them out of pnlContent, since a
            // WinForms control has only one parent.
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(grpbxDatabase);
            inPanelContent.Controls.Add(grpContact);
            inPanelContent.Controls.Add(grpGeneral);
            inPanelContent.Controls.Add(grpbxDatabase);
            inPanelContent.ResumeLayout();
            //	Save navigation bar content
            inPanelContentNavigation.SuspendLayout();
            // Adding the buttons to the host navigation panel moves them out of this form's own
            // panelContentNavBar in the same way.
            inPanelContentNavigation.Controls.Clear();

            inPanelContentNavigation.Controls.Add(this.cmdAdd);
            inPanelContentNavigation.Controls.Add(this.cmdClear);
            inPanelContentNavigation.Controls.Add(this.cmdDelete);
            inPanelContentNavigation.Controls.Add(this.cmdSave);
            inPanelContentNavigation.Controls.Add(this.cmdModify);
            inPanelContentNavigation.Controls.Add(this.cmdFirstRecord);
            inPanelContentNavigation.Controls.Add(this.cmdPreviousRecord);
            inPanelContentNavigation.Controls.Add(this.cmdLastRecord);
            inPanelContentNavigation.Controls.Add(this.cmdNextRecord);
            inPanelContentNavigation.Controls.Add(this.cmdBack);

            // Runs after the buttons are placed, so their state is set on the controls the user
            // actually sees.
            SetButtons();

            //Set Callbacks
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
            inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

            // The "UCD" entry of the HelpTopics table selects the help context for this screen.
            Globals.GetInstance().HelpContextId = Convert.ToString((Globals.GetInstance().HelpTopics)["UCD"]);

            // Tooltips are attached only when the "Hint" setting converts to true.
            m_bShowTooltip = Convert.ToBoolean((Globals.GetInstance().Settings)["Hint"]);
            if (m_bShowTooltip == true)
            {
                SetToolTip();
            }

            // GetDBList fills dsDatabases through the ref parameter, and table 0 is read from it
            // directly.
            m_UtilitiesBO.GetDBList(ref dsDatabases);

            // With no rows, the combo box keeps no items and no text.
            if (dsDatabases.Tables[0].Rows.Count != 0)
            {
                cboDBName.Items.Clear();
                for (int iCounter = 0; iCounter < dsDatabases.Tables[0].Rows.Count; iCounter++)
                {
                    cboDBName.Items.Add(dsDatabases.Tables[0].Rows[iCounter]["DBName"].ToString());
                }
                // Preselects the first database, so a DropDownList box with rows never starts
                // blank.
                cboDBName.Text = cboDBName.Items[0].ToString();
            }

            //populate all countries list box
            PopulateCountryList();

            // Must come before the Add branch, which builds a view over m_dsTimeZone.Tables[0].
            GetTimeZonesData();

            if (inAppWindow.Globals.CurrentOperation == "Add")
            {
                // Filters the time zone table down to the row whose KF_TIMEZONE equals the current
                // GMT zone. dv[0] then supplies its display name, so this step depends on such a
                // row existing.
                DataView dv = new DataView(m_dsTimeZone.Tables[0]);
                dv.RowFilter = "KF_TIMEZONE = '"+ m_strCurrentTimeZone_GMT + "'";

                cboTimeZone.SelectedValue = m_strCurrentTimeZone_GMT.Trim();
                cboTimeZone.Text = dv[0]["TimeZone_Name"].ToString();
                // A new company has no default site to choose yet.
                cboDefaultSite.Enabled = false;
            }

            // When neither archive flag is set, the archive row is removed and everything below
            // moves up. grpGeneral shrinks from 358 to 298 pixels in height, 60 pixels less.
            // grpContact moves from y 374 to 314 and grpbxDatabase from 600 to 540, each 60 pixels
            // higher. The expired-date row moves from y 143 to 84, the slot the archive-months
            // label used to occupy.
            if(((!Globals.GetInstance().ArchiveFlag)) && (!Globals.GetInstance().ArchiveFlagP))
            {
                grpGeneral.Size = new System.Drawing.Size(685, 298);
				grpRetentionPrd.Size = new System.Drawing.Size(620, 113);
				grpContact.Location = new System.Drawing.Point(19, 314);
                grpbxDatabase.Location = new System.Drawing.Point(19, 540);
				lblArchiveMonths.Visible = false;
				txtArchiveDCFile.Visible = false;
				txtArchiveVUFile.Visible = false;
				lblExpiredDate.Location = new System.Drawing.Point(27, 84);
				dudExpiredDate.Location = new System.Drawing.Point(330, 84);
			}
			else
			{
				lblArchiveMonths.Visible = true;
				txtArchiveDCFile.Visible = true;
				txtArchiveVUFile.Visible = true;
			}

            // The tooltip is set to the text chosen above, so in Add mode it shows the current
            // zone's name.
            tpTimeZone.ShowAlways = true;
            tpTimeZone.SetToolTip(this.cboTimeZone, this.cboTimeZone.Text);

            // The handler is attached last, so the selection made during construction does not
            // trigger cboTimeZone_SelectedIndexChanged.
            this.cboTimeZone.SelectedIndexChanged += new EventHandler(cboTimeZone_SelectedIndexChanged);
        }

		#endregion Constructor

        #region Layout

        //------------------------------------------------------------------------------
        // Method name		: InitializeComponent()
        // Description		: creates and lays out the controls of the screen
        // Return Value		: nil
        //-------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            Globals objGlobals = Globals.GetInstance();
            string strNavBarFontName = Convert.ToString(objGlobals.FontName["ContentNavBar"]);
            float fNavBarFontSize = (float)Convert.ToDouble(objGlobals.FontSize["ContentNavBar"]);
            Color clrNavBarFont = (Color)objGlobals.FontColour["ContentNavBar"];
            string strContentFontName = Convert.ToString(objGlobals.FontName["Content"]);
            float fContentFontSize = (float)Convert.ToDouble(objGlobals.FontSize["Content"]);
            Color clrContentFont = (Color)objGlobals.FontColour["Content"];

            m_CompanyDetailsVO = new VOCompanyDetails();
            dsCompanyDetails = new DataSet();

            this.panelCountryIdentifier = new Panel();
            this.panelContentNavBar = new Panel();
            this.cmdNextRecord = new Button();
            this.cmdLastRecord = new Button();
            this.cmdAdd = new Button();
            this.cmdPreviousRecord = new Button();
            this.cmdFirstRecord = new Button();
            this.cmdBack = new Button();
            this.cmdModify = new Button();
            this.cmdSave = new Button();
            this.cmdClear = new Button();
            this.cmdDelete = new Button();
            this.pnlContent = new Panel();
            this.grpbxDatabase = new GroupBox();
            this.optCreateNew = new RadioButton();
            this.optExisting = new RadioButton();
            this.txtDatabase = new TextBox();
            this.cboDBName = new ComboBox();
            this.lblDays = new Label();
            this.lblExpiredDate = new Label();
            this.dudExpiredDate = new DomainUpDown();
            this.numupdownRemindAfter = new NumericUpDown();
            this.lblRemindAfter = new Label();
            this.numupdownStorageMonth = new NumericUpDown();
            this.lblStorageMonth = new Label();
            this.lblDatabase = new Label();
            this.grpContact = new GroupBox();
            this.txtContact = new TextBox();
            this.txtFax = new TextBox();
            this.txtTelephone = new TextBox();
            this.txtEMail = new TextBox();
            this.txtCity = new TextBox();
            this.txtPostalCode = new TextBox();
            this.txtAddress2 = new TextBox();
            this.lblPostalCode = new Label();
            this.lblEMail = new Label();
            this.lblTelephone = new Label();
            this.lblContact = new Label();
            this.lblAddress2 = new Label();
            this.lblAddress1 = new Label();
            this.txtAddress1 = new TextBox();
            this.grpGeneral = new GroupBox();
            this.txtCompanyDesc = new TextBox();
            this.txtCompanyCode = new TextBox();
            this.lblCompanyDesc = new Label();
            this.lblCompanyCode = new Label();
            this.sptCmn2 = new Splitter();
            this.sptCmn1 = new Splitter();
            this.cboCountry = new ComboBox();
            this.cboTimeZone = new ComboBox();
            this.lblCountry = new Label();
            this.lblTimeZone = new Label();
            this.chkDaylghtAdjstmt = new CheckBox();
            this.grpRetentionPrd = new GroupBox();
            this.lblIFSDays = new Label();
            this.lblArchiveMonths = new Label();
            this.lblIFSVUFile = new Label();
            this.lblArchiveVUFile = new Label();
            this.lblIFSDCFile = new Label();
            this.lblArchiveDCFile = new Label();
            this.lblIFSSVFile = new Label();
            this.txtIFSDCFile = new TextBox();
            this.txtIFSVUFile = new TextBox();
            this.txtIFSSVFile = new TextBox();
            this.txtArchiveDCFile = new TextBox();
            this.txtArchiveVUFile = new TextBox();
            this.lblDefaultSite = new Label();
            this.cboDefaultSite = new ComboBox();
            this.panelContentNavBar.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.grpbxDatabase.SuspendLayout();
            this.grpContact.SuspendLayout();
            this.grpGeneral.SuspendLayout();
            this.SuspendLayout();

            // panelCountryIdentifier
            this.panelCountryIdentifier.BackColor = Color.FromArgb(254, 153, 0);
            this.panelCountryIdentifier.Location = new Point(-16, 0);
            this.panelCountryIdentifier.Name = "panelCountryIdentifier";
            this.panelCountryIdentifier.Size = new Size(832, 56);
            this.panelCountryIdentifier.TabIndex = 42;

            // panelContentNavBar
            this.panelContentNavBar.BackColor = Color.FromArgb(51, 102, 153);
            this.panelContentNavBar.Controls.Add(this.cmdNextRecord);
            this.panelContentNavBar.Controls.Add(this.cmdLastRecord);
            this.panelContentNavBar.Controls.Add(this.cmdAdd);
            this.panelContentNavBar.Controls.Add(this.cmdPreviousRecord);
            this.panelContentNavBar.Controls.Add(this.cmdFirstRecord);
            this.panelContentNavBar.Controls.Add(this.cmdBack);
            this.panelContentNavBar.Controls.Add(this.cmdModify);
            this.panelContentNavBar.Controls.Add(this.cmdSave);
            this.panelContentNavBar.Controls.Add(this.cmdClear);
            this.panelContentNavBar.Controls.Add(this.cmdDelete);
            this.panelContentNavBar.Location = new Point(0, 64);
            this.panelContentNavBar.Name = "panelContentNavBar";
            this.panelContentNavBar.Size = new Size(816, 70);
            this.panelContentNavBar.TabIndex = 41;

            // cmdNextRecord
            this.cmdNextRecord.BackColor = SystemColors.ActiveBorder;
            this.cmdNextRecord.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdNextRecord.Image = new Bitmap(m_appWindow.Globals.IconLocation + "nextrecord.jpg");
            this.cmdNextRecord.ImageAlign = ContentAlignment.MiddleRight;
            this.cmdNextRecord.Location = new Point(140, 7);
            this.cmdNextRecord.Name = "cmdNext";
            this.cmdNextRecord.Size = new Size(30, 41);
            this.cmdNextRecord.TabIndex = 40;
            this.cmdNextRecord.Click += new EventHandler(CmdNextClick);
            this.cmdNextRecord.ForeColor = clrNavBarFont;

            // cmdLastRecord
            this.cmdLastRecord.BackColor = SystemColors.ActiveBorder;
            this.cmdLastRecord.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdLastRecord.Image = new Bitmap(m_appWindow.Globals.IconLocation + "lastrecord.jpg");
            this.cmdLastRecord.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdLastRecord.Location = new Point(170, 7);
            this.cmdLastRecord.Name = "cmdLast";
            this.cmdLastRecord.Size = new Size(30, 41);
            this.cmdLastRecord.TabIndex = 41;
            this.cmdLastRecord.TextAlign = ContentAlignment.MiddleRight;
            this.cmdLastRecord.Click += new EventHandler(cmdLastClick);
            this.cmdLastRecord.ForeColor = clrNavBarFont;

            // cmdAdd
            this.cmdAdd.BackColor = SystemColors.ActiveBorder;
            this.cmdAdd.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdAdd.Image = new Bitmap(m_appWindow.Globals.IconLocation + "add.ico");
            this.cmdAdd.ImageAlign = ContentAlignment.TopCenter;
            this.cmdAdd.Location = new Point(210, 7);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new Size(68, 40);
            this.cmdAdd.TabIndex = 42;
            this.cmdAdd.Text = ResourceHandler.GetValue("DriverDetails.Add", objGlobals.Culture);
            this.cmdAdd.TextAlign = ContentAlignment.BottomCenter;
            this.cmdAdd.Click += new EventHandler(cmdAdd_Click);
            this.cmdAdd.ForeColor = clrNavBarFont;

            // cmdPreviousRecord
            this.cmdPreviousRecord.BackColor = SystemColors.ActiveBorder;
            this.cmdPreviousRecord.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdPreviousRecord.Image = new Bitmap(m_appWindow.Globals.IconLocation + "previousrecord.jpg");
            this.cmdPreviousRecord.Location = new Point(110, 7);
            this.cmdPreviousRecord.Name = "cmdPrevious";
            this.cmdPreviousRecord.Size = new Size(30, 41);
            this.cmdPreviousRecord.TabIndex = 39;
            this.cmdPreviousRecord.Click += new EventHandler(CmdPreviousClick);
            this.cmdPreviousRecord.ForeColor = clrNavBarFont;

            // cmdFirstRecord
            this.cmdFirstRecord.BackColor = SystemColors.ActiveBorder;
            this.cmdFirstRecord.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdFirstRecord.Image = new Bitmap(m_appWindow.Globals.IconLocation + "firstrecord.jpg");
            this.cmdFirstRecord.ImageAlign = ContentAlignment.MiddleRight;
            this.cmdFirstRecord.Location = new Point(80, 7);
            this.cmdFirstRecord.Name = "cmdFirstRecord";
            this.cmdFirstRecord.Size = new Size(30, 41);
            this.cmdFirstRecord.TabIndex = 38;
            this.cmdFirstRecord.TextAlign = ContentAlignment.MiddleLeft;
            this.cmdFirstRecord.Click += new EventHandler(CmdFirstClick);
            this.cmdFirstRecord.ForeColor = clrNavBarFont;

            // cmdBack
            this.cmdBack.BackColor = SystemColors.ActiveBorder;
            this.cmdBack.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdBack.Image = new Bitmap(m_appWindow.Globals.IconLocation + "ARW04LT.ICO");
            this.cmdBack.ImageAlign = ContentAlignment.TopCenter;
            this.cmdBack.Location = new Point(8, 7);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new Size(68, 40);
            this.cmdBack.TabIndex = 37;
            this.cmdBack.Text = ResourceHandler.GetValue("DriverDetails.Back", objGlobals.Culture);
            this.cmdBack.TextAlign = ContentAlignment.BottomCenter;
            this.cmdBack.Click += new EventHandler(CmdBackClick);
            this.cmdBack.ForeColor = clrNavBarFont;

            // cmdModify
            this.cmdModify.BackColor = SystemColors.ActiveBorder;
            this.cmdModify.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdModify.Image = new Bitmap(m_appWindow.Globals.IconLocation + "modify.ico");
            this.cmdModify.ImageAlign = ContentAlignment.TopCenter;
            this.cmdModify.Location = new Point(354, 7);
            this.cmdModify.Name = "cmdModify";
            this.cmdModify.Size = new Size(68, 40);
            this.cmdModify.TabIndex = 44;
            this.cmdModify.Text = ResourceHandler.GetValue("DriverDetails.Modify", objGlobals.Culture);
            this.cmdModify.TextAlign = ContentAlignment.BottomCenter;
            this.cmdModify.Click += new EventHandler(CmdModifyClick);
            this.cmdModify.ForeColor = clrNavBarFont;

            // cmdSave
            this.cmdSave.BackColor = SystemColors.ActiveBorder;
            this.cmdSave.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdSave.Image = new Bitmap(m_appWindow.Globals.IconLocation + "save.ico");
            this.cmdSave.ImageAlign = ContentAlignment.TopCenter;
            this.cmdSave.Location = new Point(426, 7);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new Size(68, 40);
            this.cmdSave.TabIndex = 45;
            this.cmdSave.Text = ResourceHandler.GetValue("DriverDetails.Save", objGlobals.Culture);
            this.cmdSave.TextAlign = ContentAlignment.BottomCenter;
            this.cmdSave.Click += new EventHandler(CmdSaveClick);
            this.cmdSave.ForeColor = clrNavBarFont;

            // cmdClear
            this.cmdClear.BackColor = SystemColors.ActiveBorder;
            this.cmdClear.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdClear.Image = new Bitmap(m_appWindow.Globals.IconLocation + "clear.ico");
            this.cmdClear.ImageAlign = ContentAlignment.TopCenter;
            this.cmdClear.Location = new Point(498, 7);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new Size(68, 40);
            this.cmdClear.TabIndex = 46;
            this.cmdClear.Text = ResourceHandler.GetValue("DriverDetails.Clear", objGlobals.Culture);
            this.cmdClear.TextAlign = ContentAlignment.BottomCenter;
            this.cmdClear.Click += new EventHandler(cmdClear_Click);
            this.cmdClear.ForeColor = clrNavBarFont;

            // cmdDelete
            this.cmdDelete.BackColor = SystemColors.ActiveBorder;
            this.cmdDelete.Font = new Font(strNavBarFontName, fNavBarFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdDelete.Image = new Bitmap(m_appWindow.Globals.IconLocation + "delete.jpg");
            this.cmdDelete.ImageAlign = ContentAlignment.TopCenter;
            this.cmdDelete.Location = new Point(282, 7);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new Size(68, 40);
            this.cmdDelete.TabIndex = 43;
            this.cmdDelete.Text = ResourceHandler.GetValue("DriverDetails.Delete", objGlobals.Culture);
            this.cmdDelete.TextAlign = ContentAlignment.BottomCenter;
            this.cmdDelete.Click += new EventHandler(cmdDelete_Click);
            this.cmdDelete.ForeColor = clrNavBarFont;

            // pnlContent
            this.pnlContent.AutoScroll = true;
            this.pnlContent.BackColor = SystemColors.Control;
            this.pnlContent.Controls.Add(this.grpbxDatabase);
            this.pnlContent.Controls.Add(this.grpContact);
            this.pnlContent.Controls.Add(this.grpGeneral);
            this.pnlContent.Controls.Add(this.sptCmn2);
            this.pnlContent.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.pnlContent.Location = new Point(0, 136);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new Size(816, 576);
            this.pnlContent.TabIndex = 43;

            // grpbxDatabase
            this.grpbxDatabase.Controls.Add(this.optCreateNew);
            this.grpbxDatabase.Controls.Add(this.optExisting);
            this.grpbxDatabase.Controls.Add(this.txtDatabase);
            this.grpbxDatabase.Controls.Add(this.cboDBName);
            this.grpbxDatabase.Controls.Add(this.lblDays);
            this.grpbxDatabase.Controls.Add(this.numupdownRemindAfter);
            this.grpbxDatabase.Controls.Add(this.lblRemindAfter);
            this.grpbxDatabase.Controls.Add(this.numupdownStorageMonth);
            this.grpbxDatabase.Controls.Add(this.lblStorageMonth);
            this.grpbxDatabase.Controls.Add(this.lblDatabase);
            this.grpbxDatabase.Location = new Point(19, 600);
            this.grpbxDatabase.Name = "grpbxDatabase";
            this.grpbxDatabase.Size = new Size(685, 178);
            this.grpbxDatabase.TabIndex = 48;
            this.grpbxDatabase.TabStop = false;
            this.grpbxDatabase.Text = ResourceHandler.GetValue("CompanyDetails.comDatabase", objGlobals.Culture);

            // optCreateNew
            this.optCreateNew.Checked = true;
            this.optCreateNew.Location = new Point(45, 35);
            this.optCreateNew.Name = "optCreateNew";
            this.optCreateNew.Size = new Size(258, 24);
            this.optCreateNew.TabIndex = 52;
            this.optCreateNew.TabStop = true;
            this.optCreateNew.Text = ResourceHandler.GetValue("CompanyDetails.CreateNew", objGlobals.Culture);
            this.optCreateNew.CheckedChanged += new EventHandler(optCreateNew_CheckedChanged);

            // optExisting
            this.optExisting.Location = new Point(375, 34);
            this.optExisting.Name = "optExisting";
            this.optExisting.Size = new Size(295, 24);
            this.optExisting.TabIndex = 53;
            this.optExisting.Text = ResourceHandler.GetValue("CompanyDetails.ChooseExisting", objGlobals.Culture);
            this.optExisting.CheckedChanged += new EventHandler(optExisting_CheckedChanged);

            // txtDatabase
            this.txtDatabase.Location = new Point(332, 102);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new Size(310, 22);
            this.txtDatabase.TabIndex = 55;
            this.txtDatabase.Text = "";
            this.txtDatabase.MaxLength = 50;

            // cboDBName
            this.cboDBName.Location = new Point(332, 101);
            this.cboDBName.Name = "cboDBName";
            this.cboDBName.Size = new Size(310, 24);
            this.cboDBName.TabIndex = 56;
            this.cboDBName.Visible = false;
            this.cboDBName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDBName.SelectedIndexChanged += new EventHandler(cboDBName_SelectedIndexChanged);

            // lblDays
            this.lblDays.Location = new Point(409, 140);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new Size(63, 23);
            this.lblDays.TabIndex = 59;
            this.lblDays.Text = ResourceHandler.GetValue("CompanyDetails.Days", objGlobals.Culture);

            // numupdownRemindAfter
            this.numupdownRemindAfter.Location = new Point(332, 138);
            this.numupdownRemindAfter.Name = "numericUpDown1";
            this.numupdownRemindAfter.Size = new Size(55, 22);
            this.numupdownRemindAfter.TabIndex = 58;
            this.numupdownRemindAfter.ReadOnly = true;
            this.numupdownRemindAfter.Value = new decimal(5);
            this.numupdownRemindAfter.Minimum = new decimal(0);
            this.numupdownRemindAfter.Maximum = new decimal(60);
            this.numupdownRemindAfter.BackColor = Color.White;

            // lblRemindAfter
            this.lblRemindAfter.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblRemindAfter.Location = new Point(53, 139);
            this.lblRemindAfter.Name = "lblRemindAfter";
            this.lblRemindAfter.Size = new Size(173, 23);
            this.lblRemindAfter.TabIndex = 57;
            this.lblRemindAfter.Text = ResourceHandler.GetValue("CompanyDetails.CompanyRemindAfter", objGlobals.Culture);

            // numupdownStorageMonth
            this.numupdownStorageMonth.Location = new Point(332, 72);
            this.numupdownStorageMonth.Name = "numupdownStorageMonth";
            this.numupdownStorageMonth.Size = new Size(56, 22);
            this.numupdownStorageMonth.TabIndex = 54;
            this.numupdownStorageMonth.Value = new decimal(13);
            this.numupdownStorageMonth.Maximum = new decimal(24);
            this.numupdownStorageMonth.Minimum = new decimal(3);
            this.numupdownStorageMonth.ReadOnly = true;
            this.numupdownStorageMonth.BackColor = Color.White;

            // lblStorageMonth
            this.lblStorageMonth.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStorageMonth.Location = new Point(52, 73);
            this.lblStorageMonth.Name = "lblStorageMonth";
            this.lblStorageMonth.Size = new Size(196, 16);
            this.lblStorageMonth.TabIndex = 55;
            this.lblStorageMonth.Text = ResourceHandler.GetValue("CompanyDetails.lblStorageMonth", objGlobals.Culture);

            // lblDatabase
            this.lblDatabase.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDatabase.Location = new Point(52, 103);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new Size(187, 16);
            this.lblDatabase.TabIndex = 56;
            this.lblDatabase.Text = ResourceHandler.GetValue("CompanyDetails.DataBase", objGlobals.Culture);

            // grpContact
            this.grpContact.Controls.Add(this.txtContact);
            this.grpContact.Controls.Add(this.txtFax);
            this.grpContact.Controls.Add(this.txtTelephone);
            this.grpContact.Controls.Add(this.txtEMail);
            this.grpContact.Controls.Add(this.txtCity);
            this.grpContact.Controls.Add(this.txtPostalCode);
            this.grpContact.Controls.Add(this.txtAddress2);
            this.grpContact.Controls.Add(this.lblPostalCode);
            this.grpContact.Controls.Add(this.lblEMail);
            this.grpContact.Controls.Add(this.lblTelephone);
            this.grpContact.Controls.Add(this.lblContact);
            this.grpContact.Controls.Add(this.lblAddress2);
            this.grpContact.Controls.Add(this.lblAddress1);
            this.grpContact.Controls.Add(this.txtAddress1);
            this.grpContact.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.grpContact.Location = new Point(19, 374);
            this.grpContact.Name = "grpContact";
            this.grpContact.Size = new Size(685, 220);
            this.grpContact.TabIndex = 44;
            this.grpContact.TabStop = false;
            this.grpContact.Text = ResourceHandler.GetValue("CompanyDetails.Contact", objGlobals.Culture);

            // txtContact
            this.txtContact.Font = new Font("Arial", 9.75f);
            this.txtContact.Location = new Point(222, 171);
            this.txtContact.MaxLength = 50;
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new Size(310, 22);
            this.txtContact.TabIndex = 11;
            this.txtContact.Text = "";

            // txtFax
            this.txtFax.Font = new Font("Arial", 9.75f);
            this.txtFax.Location = new Point(377, 143);
            this.txtFax.MaxLength = 35;
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new Size(155, 22);
            this.txtFax.TabIndex = 10;
            this.txtFax.Text = "";

            // txtTelephone
            this.txtTelephone.Font = new Font("Arial", 9.75f);
            this.txtTelephone.Location = new Point(222, 143);
            this.txtTelephone.MaxLength = 35;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new Size(145, 22);
            this.txtTelephone.TabIndex = 9;
            this.txtTelephone.Text = "";

            // txtEMail
            this.txtEMail.Font = new Font("Arial", 9.75f);
            this.txtEMail.Location = new Point(222, 113);
            this.txtEMail.MaxLength = 255;
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new Size(310, 22);
            this.txtEMail.TabIndex = 8;
            this.txtEMail.Text = "";

            // txtCity
            this.txtCity.Font = new Font("Arial", 9.75f);
            this.txtCity.Location = new Point(306, 82);
            this.txtCity.MaxLength = 35;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new Size(226, 22);
            this.txtCity.TabIndex = 7;
            this.txtCity.Text = "";

            // txtPostalCode
            this.txtPostalCode.Font = new Font("Arial", 9.75f);
            this.txtPostalCode.Location = new Point(222, 82);
            this.txtPostalCode.MaxLength = 35;
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.Size = new Size(74, 22);
            this.txtPostalCode.TabIndex = 6;
            this.txtPostalCode.Text = "";

            // txtAddress2
            this.txtAddress2.Font = new Font("Arial", 9.75f);
            this.txtAddress2.Location = new Point(222, 51);
            this.txtAddress2.MaxLength = 40;
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new Size(309, 22);
            this.txtAddress2.TabIndex = 5;
            this.txtAddress2.Text = "";

            // lblPostalCode
            this.lblPostalCode.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPostalCode.Location = new Point(27, 85);
            this.lblPostalCode.Name = "lblPostalCode";
            this.lblPostalCode.Size = new Size(189, 16);
            this.lblPostalCode.TabIndex = 42;
            this.lblPostalCode.Text = ResourceHandler.GetValue("CompanyDetails.PostalCodeCity", objGlobals.Culture);

            // lblEMail
            this.lblEMail.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblEMail.Location = new Point(27, 116);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new Size(188, 16);
            this.lblEMail.TabIndex = 41;
            this.lblEMail.Text = ResourceHandler.GetValue("CompanyDetails.CompanyEMail", objGlobals.Culture);

            // lblTelephone
            this.lblTelephone.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTelephone.Location = new Point(27, 146);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new Size(190, 16);
            this.lblTelephone.TabIndex = 40;
            this.lblTelephone.Text = ResourceHandler.GetValue("CompanyDetails.TelephoneFax", objGlobals.Culture);

            // lblContact
            this.lblContact.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblContact.Location = new Point(27, 174);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new Size(187, 16);
            this.lblContact.TabIndex = 39;
            this.lblContact.Text = ResourceHandler.GetValue("CompanyDetails.Contact", objGlobals.Culture);

            // lblAddress2
            this.lblAddress2.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAddress2.Location = new Point(27, 54);
            this.lblAddress2.Name = "lblAddress2";
            this.lblAddress2.Size = new Size(188, 16);
            this.lblAddress2.TabIndex = 38;
            this.lblAddress2.Text = ResourceHandler.GetValue("CompanyDetails.Address2", objGlobals.Culture);

            // lblAddress1
            this.lblAddress1.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAddress1.Location = new Point(27, 25);
            this.lblAddress1.Name = "lblAddress1";
            this.lblAddress1.Size = new Size(190, 16);
            this.lblAddress1.TabIndex = 37;
            this.lblAddress1.Text = ResourceHandler.GetValue("CompanyDetails.Address1", objGlobals.Culture);

            // txtAddress1
            this.txtAddress1.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtAddress1.Location = new Point(222, 22);
            this.txtAddress1.MaxLength = 40;
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new Size(309, 22);
            this.txtAddress1.TabIndex = 4;
            this.txtAddress1.Text = "";

            // grpGeneral
            this.grpGeneral.Controls.Add(this.txtCompanyDesc);
            this.grpGeneral.Controls.Add(this.txtCompanyCode);
            this.grpGeneral.Controls.Add(this.lblCompanyDesc);
            this.grpGeneral.Controls.Add(this.lblCompanyCode);
            this.grpGeneral.Controls.Add(this.lblCountry);
            this.grpGeneral.Controls.Add(this.lblTimeZone);
            this.grpGeneral.Controls.Add(this.cboCountry);
            this.grpGeneral.Controls.Add(this.cboTimeZone);
            this.grpGeneral.Controls.Add(this.chkDaylghtAdjstmt);
            this.grpGeneral.Controls.Add(this.grpRetentionPrd);
            this.grpGeneral.Controls.Add(this.lblDefaultSite);
            this.grpGeneral.Controls.Add(this.cboDefaultSite);
            this.grpGeneral.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.grpGeneral.Location = new Point(19, 8);
            this.grpGeneral.Name = "grpGeneral";
            this.grpGeneral.Size = new Size(684, 358);
            this.grpGeneral.TabIndex = 43;
            this.grpGeneral.TabStop = false;
            this.grpGeneral.Text = ResourceHandler.GetValue("CompanyDetails.General", objGlobals.Culture);

            // grpRetentionPrd
            this.grpRetentionPrd.Controls.Add(this.lblIFSDays);
            this.grpRetentionPrd.Controls.Add(this.lblArchiveMonths);
            this.grpRetentionPrd.Controls.Add(this.lblIFSVUFile);
            this.grpRetentionPrd.Controls.Add(this.lblIFSDCFile);
            this.grpRetentionPrd.Controls.Add(this.lblIFSSVFile);
            this.grpRetentionPrd.Controls.Add(this.lblArchiveDCFile);
            this.grpRetentionPrd.Controls.Add(this.lblArchiveVUFile);
            this.grpRetentionPrd.Controls.Add(this.txtIFSDCFile);
            this.grpRetentionPrd.Controls.Add(this.txtIFSVUFile);
            this.grpRetentionPrd.Controls.Add(this.txtIFSSVFile);
            this.grpRetentionPrd.Controls.Add(this.txtArchiveDCFile);
            this.grpRetentionPrd.Controls.Add(this.txtArchiveVUFile);
            this.grpRetentionPrd.Controls.Add(this.lblExpiredDate);
            this.grpRetentionPrd.Controls.Add(this.dudExpiredDate);
            this.grpRetentionPrd.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.grpRetentionPrd.ForeColor = clrContentFont;
            this.grpRetentionPrd.Location = new Point(27, 165);
            this.grpRetentionPrd.Name = "grpRetentionPrd";
            this.grpRetentionPrd.Size = new Size(620, 184);
            this.grpRetentionPrd.TabIndex = 6;
            this.grpRetentionPrd.TabStop = false;
            this.grpRetentionPrd.Text = ResourceHandler.GetValue("CompanyUtilities.RetentionPeriod", objGlobals.Culture);

            // txtIFSVUFile
            this.txtIFSVUFile.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtIFSVUFile.ForeColor = clrContentFont;
            this.txtIFSVUFile.Location = new Point(140, 54);
            this.txtIFSVUFile.MaxLength = 3;
            this.txtIFSVUFile.Name = "txtIFSVUFile";
            this.txtIFSVUFile.Size = new Size(50, 22);
            this.txtIFSVUFile.TabIndex = 7;
            this.txtIFSVUFile.Text = "";

            // txtArchiveVUFile
            this.txtArchiveVUFile.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtArchiveVUFile.ForeColor = clrContentFont;
            this.txtArchiveVUFile.Location = new Point(140, 110);
            this.txtArchiveVUFile.MaxLength = 2;
            this.txtArchiveVUFile.Name = "txtArchiveVUFile";
            this.txtArchiveVUFile.Size = new Size(50, 22);
            this.txtArchiveVUFile.TabIndex = 10;
            this.txtArchiveVUFile.Text = "";

            // txtIFSDCFile
            this.txtIFSDCFile.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtIFSDCFile.ForeColor = clrContentFont;
            this.txtIFSDCFile.Location = new Point(330, 54);
            this.txtIFSDCFile.MaxLength = 3;
            this.txtIFSDCFile.Name = "txtIFSDCFile";
            this.txtIFSDCFile.Size = new Size(50, 22);
            this.txtIFSDCFile.TabIndex = 8;
            this.txtIFSDCFile.Text = "";

            // txtIFSSVFile
            this.txtIFSSVFile.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtIFSSVFile.ForeColor = clrContentFont;
            this.txtIFSSVFile.Location = new Point(520, 54);
            this.txtIFSSVFile.MaxLength = 3;
            this.txtIFSSVFile.Name = "txtIFSSVFile";
            this.txtIFSSVFile.Size = new Size(50, 22);
            this.txtIFSSVFile.TabIndex = 9;
            this.txtIFSSVFile.Text = "";

            // txtArchiveDCFile
            this.txtArchiveDCFile.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtArchiveDCFile.ForeColor = clrContentFont;
            this.txtArchiveDCFile.Location = new Point(330, 110);
            this.txtArchiveDCFile.MaxLength = 2;
            this.txtArchiveDCFile.Name = "txtArchiveDCFile";
            this.txtArchiveDCFile.Size = new Size(50, 22);
            this.txtArchiveDCFile.TabIndex = 11;
            this.txtArchiveDCFile.Text = "";

            // lblIFSDays
            this.lblIFSDays.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblIFSDays.ForeColor = clrContentFont;
            this.lblIFSDays.Location = new Point(27, 28);
            this.lblIFSDays.Name = "lblIFSDays";
            this.lblIFSDays.Size = new Size(450, 16);
            this.lblIFSDays.TabIndex = 1;
            this.lblIFSDays.Text = ResourceHandler.GetValue("CompanyUtilities.IFSDays", objGlobals.Culture);

            // lblArchiveMonths
            this.lblArchiveMonths.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblArchiveMonths.ForeColor = clrContentFont;
            this.lblArchiveMonths.Location = new Point(27, 84);
            this.lblArchiveMonths.Name = "lblArchiveMonths";
            this.lblArchiveMonths.Size = new Size(450, 16);
            this.lblArchiveMonths.TabIndex = 1;
            this.lblArchiveMonths.Text = ResourceHandler.GetValue("CompanyUtilities.ArchiveMonths", objGlobals.Culture);

            // lblIFSVUFile
            this.lblIFSVUFile.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblIFSVUFile.Location = new Point(27, 56);
            this.lblIFSVUFile.Name = "lblIFSVUFile";
            this.lblIFSVUFile.Size = new Size(110, 16);
            this.lblIFSVUFile.TabIndex = 7;
            this.lblIFSVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.VUFile", objGlobals.Culture);

            // lblIFSDCFile
            this.lblIFSDCFile.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblIFSDCFile.Location = new Point(220, 56);
            this.lblIFSDCFile.Name = "lblIFSDCFile";
            this.lblIFSDCFile.Size = new Size(110, 16);
            this.lblIFSDCFile.TabIndex = 8;
            this.lblIFSDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.DCFile", objGlobals.Culture);

            // lblIFSSVFile
            this.lblIFSSVFile.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblIFSSVFile.Location = new Point(410, 56);
            this.lblIFSSVFile.Name = "lblIFSSVFile";
            this.lblIFSSVFile.Size = new Size(110, 16);
            this.lblIFSSVFile.TabIndex = 9;
            this.lblIFSSVFile.Text = ResourceHandler.GetValue("CompanyUtilities.SVFile", objGlobals.Culture);

            // lblArchiveVUFile
            this.lblArchiveVUFile.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblArchiveVUFile.Location = new Point(27, 112);
            this.lblArchiveVUFile.Name = "lblArchiveVUFile";
            this.lblArchiveVUFile.Size = new Size(110, 16);
            this.lblArchiveVUFile.TabIndex = 10;
            this.lblArchiveVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.VUFile", objGlobals.Culture);

            // lblArchiveDCFile
            this.lblArchiveDCFile.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblArchiveDCFile.Location = new Point(220, 112);
            this.lblArchiveDCFile.Name = "lblArchiveDCFile";
            this.lblArchiveDCFile.Size = new Size(110, 16);
            this.lblArchiveDCFile.TabIndex = 11;
            this.lblArchiveDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.DCFile", objGlobals.Culture);

            // chkDaylghtAdjstmt
            this.chkDaylghtAdjstmt.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkDaylghtAdjstmt.ForeColor = clrContentFont;
            this.chkDaylghtAdjstmt.Location = new Point(27, 138);
            this.chkDaylghtAdjstmt.Name = "chkDaylghtAdjstmt";
            this.chkDaylghtAdjstmt.Size = new Size(620, 20);
            this.chkDaylghtAdjstmt.TabIndex = 5;
            this.chkDaylghtAdjstmt.Text = ResourceHandler.GetValue("CompanyUtilities.Daylight", objGlobals.Culture);

            // lblCountry
            this.lblCountry.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCountry.ForeColor = clrContentFont;
            this.lblCountry.Location = new Point(350, 28);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new Size(100, 16);
            this.lblCountry.TabIndex = 2;
            this.lblCountry.Text = ResourceHandler.GetValue("CompanyUtilities.Country", objGlobals.Culture);

            // lblTimeZone
            this.lblTimeZone.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTimeZone.ForeColor = clrContentFont;
            this.lblTimeZone.Location = new Point(22, 86);
            this.lblTimeZone.Name = "lblTimeZone";
            this.lblTimeZone.Size = new Size(100, 16);
            this.lblTimeZone.TabIndex = 4;
            this.lblTimeZone.Text = ResourceHandler.GetValue("CompanyUtilities.TimeZone", objGlobals.Culture);

            // cboCountry
            this.cboCountry.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cboCountry.Location = new Point(450, 26);
            this.cboCountry.MaxLength = 35;
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new Size(200, 22);
            this.cboCountry.TabIndex = 2;
            this.cboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCountry.SelectedValueChanged += new EventHandler(cboCountry_SelectedValueChanged);

            // cboTimeZone
            this.cboTimeZone.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cboTimeZone.Location = new Point(185, 83);
            this.cboTimeZone.MaxLength = 35;
            this.cboTimeZone.Name = "cboTimeZone";
            this.cboTimeZone.Size = new Size(465, 22);
            this.cboTimeZone.TabIndex = 4;
            this.cboTimeZone.DropDownStyle = ComboBoxStyle.DropDownList;

            // txtCompanyDesc
            this.txtCompanyDesc.Font = new Font("Arial", 9.75f);
            this.txtCompanyDesc.Location = new Point(185, 54);
            this.txtCompanyDesc.MaxLength = 35;
            this.txtCompanyDesc.Name = "txtCompanyDesc";
            this.txtCompanyDesc.Size = new Size(150, 22);
            this.txtCompanyDesc.TabIndex = 3;
            this.txtCompanyDesc.Text = "";

            // txtCompanyCode
            this.txtCompanyCode.Font = new Font("Arial", 9.75f);
            this.txtCompanyCode.Location = new Point(185, 26);
            this.txtCompanyCode.MaxLength = 20;
            this.txtCompanyCode.Name = "txtCompanyCode";
            this.txtCompanyCode.Size = new Size(150, 22);
            this.txtCompanyCode.TabIndex = 1;
            this.txtCompanyCode.Text = "";

            // lblCompanyDesc
            this.lblCompanyDesc.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCompanyDesc.Location = new Point(22, 61);
            this.lblCompanyDesc.Name = "lblCompanyDesc";
            this.lblCompanyDesc.Size = new Size(187, 16);
            this.lblCompanyDesc.TabIndex = 3;
            this.lblCompanyDesc.Text = ResourceHandler.GetValue("CompanyDetails.CompanyDesignation", objGlobals.Culture);

            // lblExpiredDate
            this.lblExpiredDate.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblExpiredDate.ForeColor = clrContentFont;
            this.lblExpiredDate.Location = new Point(27, 143);
            this.lblExpiredDate.Name = "lblExpiredDate";
            this.lblExpiredDate.Size = new Size(300, 22);
            this.lblExpiredDate.TabIndex = 2;
            this.lblExpiredDate.Text = ResourceHandler.GetValue("CompanyUtilities.ExpiredDate", objGlobals.Culture);

            // dudExpiredDate
            this.dudExpiredDate.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dudExpiredDate.ForeColor = clrContentFont;
            this.dudExpiredDate.Location = new Point(330, 143);
            this.dudExpiredDate.Name = "dudExpiredDate";
            this.dudExpiredDate.Size = new Size(60, 22);
            this.dudExpiredDate.TabIndex = 2;
            FillTime(this.dudExpiredDate);
            this.dudExpiredDate.SelectedItem = "05:00";

            // lblCompanyCode
            this.lblCompanyCode.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCompanyCode.Location = new Point(22, 33);
            this.lblCompanyCode.Name = "lblCompanyCode";
            this.lblCompanyCode.Size = new Size(190, 16);
            this.lblCompanyCode.TabIndex = 1;
            this.lblCompanyCode.Text = ResourceHandler.GetValue("CompanyDetails.CompanyCode", objGlobals.Culture);

            // lblDefaultSite
            this.lblDefaultSite.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDefaultSite.ForeColor = clrContentFont;
            this.lblDefaultSite.Location = new Point(22, 115);
            this.lblDefaultSite.Name = "lblDefaultSite";
            this.lblDefaultSite.Size = new Size(450, 16);
            this.lblDefaultSite.TabIndex = 4;
            this.lblDefaultSite.Text = ResourceHandler.GetValue("CompanyUtilties.DefaultSite", objGlobals.Culture);

            // cboDefaultSite
            this.cboDefaultSite.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDefaultSite.Font = new Font(strContentFontName, fContentFontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cboDefaultSite.Location = new Point(490, 115);
            this.cboDefaultSite.Name = "cboDefaultSite";
            this.cboDefaultSite.Size = new Size(160, 16);
            this.cboDefaultSite.TabIndex = 4;

            // sptCmn2
            this.sptCmn2.Location = new Point(0, 0);
            this.sptCmn2.Name = "sptCmn2";
            this.sptCmn2.Size = new Size(3, 576);
            this.sptCmn2.TabIndex = 42;
            this.sptCmn2.TabStop = false;

            // sptCmn1
            this.sptCmn1.AccessibleRole = AccessibleRole.Slider;
            this.sptCmn1.Location = new Point(0, 0);
            this.sptCmn1.Name = "sptCmn1";
            this.sptCmn1.Size = new Size(5, 746);
            this.sptCmn1.TabIndex = 44;
            this.sptCmn1.TabStop = false;

            // UICompanyDetails
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(928, 746);
            this.Controls.Add(this.panelContentNavBar);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.sptCmn1);
            this.Controls.Add(this.panelCountryIdentifier);
            this.Name = "UICompanyDetails";
            this.Text = "UICompanyDetails";
            this.panelContentNavBar.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.grpbxDatabase.ResumeLayout(false);
            this.grpContact.ResumeLayout(false);
            this.grpGeneral.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Layout

	}
}
