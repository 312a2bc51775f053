/*
 * Builds the site-details screen inside panels owned by the main window, not in the form's own
 * client area. The constructor clears the shared navigation, content and site-identifier panels
 * and fills them with record buttons, a three-tab control and a disabled site combo. Fonts,
 * colours, icons and captions are read at run time from the Globals singleton and ResourceHandler
 * for the current culture. The working-hours group and its directive combo are shown only when an
 * infringement flag is set; otherwise the day check boxes are restacked to fill that space. Any
 * exception is shown to the user and logged, not rethrown.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UISiteDetails.
    /// </summary>
    public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
    {
        #region Local Variable declarations

        #region Varaiable s

        /// <summary>
        /// Created empty in the constructor, like the other DataSet fields here, so they are
        /// non-null once construction passes that point, even before any data is loaded.
        /// </summary>
        DataSet m_dsSiteDetails = null;
        /// <summary>
        /// Column positions in the KT_SITES table of GetSitePanelList: kf_site_code stands at 6.
        /// </summary>
        private enum siteColumns { SiteKey = 6 }
        DataSet m_dsSiteDrivers = null;
        DataSet m_dsSiteVehicles = null;
        /// <summary>
        /// In Add mode GetSystemSettingsInf fills this set. Its KT_WORKINGDIR table supplies the
        /// directive list, and its KT_PARAM_SETTINGS table supplies the ChkWTD and Directive rows.
        /// </summary>
        DataSet m_dsSettings = null;
        DataSet m_dsCheckSite = null;
        byte m_strWeeklyDatvolatility;
        byte m_strFortNightlyDatvolatility;
        /// <summary>
        /// Defaults to false, but the constructor always overwrites it from the AutoSave
        /// configuration setting when it gets that far.
        /// </summary>
        bool m_bSaveonTabChange = false;
        bool m_bSaveSuccess = false;
        /// <summary>
        /// Starts true. The constructor decides whether to call SetToolTip from the Hint setting
        /// and does not read this flag.
        /// </summary>
        bool m_bShowTooltip = true;
        /// <summary>
        /// These counters and indexes start at zero, and the constructor never assigns them, so any
        /// other value comes from other members of the class.
        /// </summary>
        int m_iCurRec = 0;
        int m_iSaveNow = 0;
        int m_iTbGeneralSaved = 0;
        int m_iChangesMade = 0;
        /// <summary>
        /// These text fields all start empty, and none of them is assigned during construction.
        /// </summary>
        String m_strReference = "";
        String m_strName = "";
        String m_strComments = "";

        String m_strAddress1 = "";
        String m_strAddress2 = "";
        String m_strPostalCode = "";
        String m_strLocation = "";
        String m_strEMail = "";
        String m_strTelephone = "";
        String m_strFax = "";
        String m_strContact = "";

        String m_strMonday = "";
        String m_strTuesday = "";
        String m_strWednesday = "";
        String m_strThursday = "";
        String m_strFriday = "";
        String m_strSaturday = "";
        String m_strSunday = "";
        /// <summary>
        /// Both tab indexes start at 0, which is the General tab: it is added first and selected
        /// first.
        /// </summary>
        int m_iOldTabIndex = 0;
        int m_iNewTabIndex = 0;
        String m_strWHours_Active = "";
        String m_strWHours_Driving = "";
        String m_strWHours_Passive = "";
        int m_iSendToOriginalTab = 0;
        /// <summary>
        /// Set in the constructor from the Content font name and size, and null until then. The
        /// controls below each build their own Font from the same settings and do not share this
        /// one.
        /// </summary>
        Font m_Font = null;
        String m_strRefPeriod = "";
        string m_strMaxhours = "";
        String m_strFinishtime1 = "";
        String m_strFinishtime = "";
        String m_strStartTime1 = "";
        String m_strStartTime = "";
        string m_strDirective = string.Empty;
        string m_strHolidayAllocation = string.Empty;
        string m_strMinWorkingTime = string.Empty;
        string m_strThresHold = string.Empty;
        string m_strTotalNightWorker = string.Empty;
        /// <summary>
        /// Field initializers run before the constructor body, so these table styles, the tooltip,
        /// the timestamp set and the database helpers exist even if the try block fails on its
        /// first statement.
        /// </summary>
        DataGridTableStyle tablestyle_Driver = new DataGridTableStyle();
        DataGridTableStyle tablestyle_Vehicle = new DataGridTableStyle();
        ToolTip m_toolTipVehicleDetials = new ToolTip();
        DataSet DsTimestamp = new DataSet();
        DBMaster m_DBMaster = new DBMaster();
        DBGlobals objDBGlobals = new DBGlobals();

        #endregion

        /// <summary>
        /// The three panels belong to the main window and are shared between screens; each is
        /// cleared and refilled here. The ref modifier passes the caller's variables directly, but
        /// the constructor only copies them into fields and never reassigns the parameters.
        /// </summary>
        public UISiteDetailsInfringement(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
        {
            // The whole constructor, including control creation, sits in one try block. A failure
            // at any step jumps to the catch, so the controls after that step stay unconfigured
            // and the callbacks are never registered.
            try
            {


                // Logged before anything else, so the log records the entry even when a later step
                // throws.
                Logger.GetInstance().Log("Inside the constructor for the UISiteDetails class", "UISiteDetails", "UISiteDetails");
                // Stored first because the icon paths and the CurrentOperation test below read
                // appWindow.Globals.
                this.appWindow = inAppWindow;
                this.pnlContent = inpnlContent;
                this.pnlContentNavBar = inpnlContentNavBar;
                this.pnlCountryIdentifier = inpnlCountryIdentifier;

                Logger.GetInstance().Log("Creating an object of the UI Site Details class", "UISiteDetails", "UISiteDetails");
                // Two separate BOMasterData instances are kept, one for site details and one for
                // night workers, so their state does not mix.
                m_SiteDetailsBO = new BOMasterData();
                m_dsSiteDetails = new DataSet();
                m_dsSiteDrivers = new DataSet();
                m_dsSiteVehicles = new DataSet();
                m_dsSettings = new DataSet();
                m_NightWorkerBO = new BOMasterData();
                m_dsCheckSite = new DataSet();

                //Font for Content Area.
                String strFontName = Convert.ToString(Globals.GetInstance().FontName["Content"]);
                // The configured size is converted through double to the float that Font needs. A
                // value that cannot be converted throws, and construction ends in the catch below.
                float fSize = (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
                m_Font = new Font(strFontName, fSize);

                //Read AutoSave setting from Configuration

                bool bAutoSave = Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]);

                // The converted AutoSave value is copied into m_bSaveonTabChange; each branch
                // assigns it explicitly.
                if (bAutoSave == true)
                {
                    m_bSaveonTabChange = true;
                }
                else
                {
                    m_bSaveonTabChange = false;
                }


                System.Resources.ResourceManager objResourceManager = new ResourceManager(typeof(UISiteDetails));
                // Every control is created before any is configured. This lets the property blocks
                // below add a control to a container before that control's own block has run.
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
                this.tbcSite = new System.Windows.Forms.TabControl();
                this.tbGeneral = new System.Windows.Forms.TabPage();
                this.grpbxContact = new System.Windows.Forms.GroupBox();
                this.txtContact = new System.Windows.Forms.TextBox();
                this.txtFax = new System.Windows.Forms.TextBox();
                this.txtTelephone = new System.Windows.Forms.TextBox();
                this.txtEMail = new System.Windows.Forms.TextBox();
                this.txtLocation = new System.Windows.Forms.TextBox();
                this.txtPostalCode = new System.Windows.Forms.TextBox();
                this.txtAddress2 = new System.Windows.Forms.TextBox();
                this.txtAddress1 = new System.Windows.Forms.TextBox();
                this.cmdShift = new System.Windows.Forms.Button();
                this.lblContact = new System.Windows.Forms.Label();
                this.lblTelephone = new System.Windows.Forms.Label();
                this.lblEMail = new System.Windows.Forms.Label();
                this.lblPostalCode = new System.Windows.Forms.Label();
                this.lblAddress2 = new System.Windows.Forms.Label();
                this.lblAddress1 = new System.Windows.Forms.Label();
                this.grpbxWorkingDay = new System.Windows.Forms.GroupBox();
                this.grpbxWorkinghour = new System.Windows.Forms.GroupBox();
                this.chkSunday = new System.Windows.Forms.CheckBox();
                this.chkSaturday = new System.Windows.Forms.CheckBox();
                this.chkFriday = new System.Windows.Forms.CheckBox();
                this.chkThursday = new System.Windows.Forms.CheckBox();
                this.chkWednesday = new System.Windows.Forms.CheckBox();
                this.chkTuesday = new System.Windows.Forms.CheckBox();
                this.chkMonday = new System.Windows.Forms.CheckBox();
                this.grpbxGeneral = new System.Windows.Forms.GroupBox();
                this.txtComments = new System.Windows.Forms.TextBox();
                this.txtName = new System.Windows.Forms.TextBox();
                this.txtReference = new System.Windows.Forms.TextBox();
                this.lblComments = new System.Windows.Forms.Label();
                this.lblName = new System.Windows.Forms.Label();
                this.lblReference = new System.Windows.Forms.Label();
                this.tbAssignedDrvs = new System.Windows.Forms.TabPage();
                // Both grids are UIDataGrid instances, and their initialization is bracketed by
                // BeginInit and EndInit below.
                this.dbgrdAssignedDrivers = new UIDataGrid();
                this.tbAssignedVchls = new System.Windows.Forms.TabPage();
                this.dbgrdAssignedVehicles = new UIDataGrid();
                this.lblrefPeriod = new System.Windows.Forms.Label();
                this.lblWeeks = new System.Windows.Forms.Label();
                this.lblstartTime = new System.Windows.Forms.Label();
                this.lblFinishTime = new System.Windows.Forms.Label();
                this.lblMaxhours = new System.Windows.Forms.Label();
                this.lblgoods = new System.Windows.Forms.Label();
                this.lblpassanger = new System.Windows.Forms.Label();
                this.txtstarttime = new System.Windows.Forms.TextBox();
                this.txtFinishtime = new System.Windows.Forms.TextBox();
                this.txtMaxhours = new System.Windows.Forms.TextBox();
                this.txtstarttimeHGV = new System.Windows.Forms.TextBox();
                this.txtFinishtimeHGV = new System.Windows.Forms.TextBox();
                // The numeric box is created with the other working-hours controls, but it gets a
                // parent only when an infringement flag is set.
                this.m_numMaxLength = new System.Windows.Forms.NumericUpDown();

                this.lblDirective = new System.Windows.Forms.Label();
                this.lblHolidayAllocation = new System.Windows.Forms.Label();
                this.lblMinWorkingTime = new System.Windows.Forms.Label();
                this.lblThreshold = new System.Windows.Forms.Label();
                this.lblTotalNightWorkers = new System.Windows.Forms.Label();
                this.txtMinWorkingTime = new System.Windows.Forms.TextBox();
                this.txtHolidayAllocation = new System.Windows.Forms.TextBox();
                this.txtThreshold = new System.Windows.Forms.TextBox();
                this.txtTotalNightWorkers = new System.Windows.Forms.TextBox();
                this.cboDirective = new System.Windows.Forms.ComboBox();
                this.cboSite = new System.Windows.Forms.ComboBox();
                this.lblSite = new System.Windows.Forms.Label();
                // Layout is suspended on every container filled below, so the many adds and moves
                // cause one layout pass per container at its ResumeLayout, not one per change.
                this.pnlContentNavBar.SuspendLayout();
                this.pnlContent.SuspendLayout();
                this.tbcSite.SuspendLayout();
                this.tbGeneral.SuspendLayout();
                this.grpbxContact.SuspendLayout();
                this.grpbxWorkingDay.SuspendLayout();
                this.grpbxGeneral.SuspendLayout();
                this.tbAssignedDrvs.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdAssignedDrivers)).BeginInit();
                this.tbAssignedVchls.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdAssignedVehicles)).BeginInit();
                this.pnlCountryIdentifier.SuspendLayout();
                this.SuspendLayout();
                // 
                // pnlContentNavBar
                // 
                this.pnlContentNavBar.Controls.Clear();
                this.pnlContentNavBar.Controls.Add(this.cmdBack);
                this.pnlContentNavBar.Controls.Add(this.cmdSave);
                this.pnlContentNavBar.Controls.Add(this.cmdClear);
                this.pnlContentNavBar.Controls.Add(this.cmdModify);
                this.pnlContentNavBar.Controls.Add(this.cmdDelete);
                this.pnlContentNavBar.Controls.Add(this.cmdAdd);
                this.pnlContentNavBar.Controls.Add(this.cmdLast);
                this.pnlContentNavBar.Controls.Add(this.cmdNext);
                this.pnlContentNavBar.Controls.Add(this.cmdFirst);
                this.pnlContentNavBar.Controls.Add(this.cmdPrevious);
                this.pnlContentNavBar.Controls.Add(this.cmdShift);
                // 
                // cmdBack
                // 
                this.cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
                // The trailing byte 0 is the GDI character-set argument of this Font constructor.
                // The point size comes from configuration converted through double to float.
                this.cmdBack.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                // The Bitmap constructor reads the file immediately, so a missing or unreadable
                // icon throws here and the catch ends construction.
                this.cmdBack.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "ARW04LT.ICO");
                this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                // All buttons share the row at y 8. Back is at x 8 and the four arrows are at x 87
                // to 174. Add, Delete, Modify, Save and Clear then step by 76 pixels from x 210 to
                // 514, and Shift follows at 590.
                this.cmdBack.Location = new System.Drawing.Point(8, 8);
                this.cmdBack.Name = "cmdBack";
                this.cmdBack.Size = new System.Drawing.Size(73, 40);
                // TabIndex runs 18 for Back, 19 to 22 for First, Previous, Next and Last, and 23
                // to 28 for Add, Delete, Modify, Save, Clear and Shift. Keyboard tabbing therefore
                // follows the left-to-right order on screen.
                this.cmdBack.TabIndex = 18;
                // Captions are looked up by SiteDetails.* resource keys for the current culture.
                // The four arrow buttons get no caption and show only their icon.
                this.cmdBack.Text = ResourceHandler.GetValue("SiteDetails.Back", Globals.GetInstance().Culture);
                this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // The buttons are new on every construction, so each Click handler is attached to
                // a fresh button and never ends up attached twice.
                this.cmdBack.Click += new System.EventHandler(this.CmdBackClick);
                this.cmdBack.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdSave
                // 
                this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                // Save's icon follows the same file pattern. Its Click goes to CmdSaveClick, and
                // it sits between Modify at 362 and Clear at 514.
                this.cmdSave.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "save.ico");
                this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdSave.Location = new System.Drawing.Point(438, 8);
                this.cmdSave.Name = "cmdSave";
                this.cmdSave.Size = new System.Drawing.Size(73, 40);
                this.cmdSave.TabIndex = 26;
                this.cmdSave.Text = ResourceHandler.GetValue("SiteDetails.Save", Globals.GetInstance().Culture);
                this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // Save and Clear are wired here. Whether they are enabled is decided later by
                // SetButtons and ShowButtons.
                this.cmdSave.Click += new System.EventHandler(this.CmdSaveClick);
                this.cmdSave.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdClear
                // 
                this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdClear.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdClear.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "clear.ico");
                this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdClear.Location = new System.Drawing.Point(514, 8);
                this.cmdClear.Name = "cmdClear";
                this.cmdClear.Size = new System.Drawing.Size(73, 40);
                this.cmdClear.TabIndex = 27;
                this.cmdClear.Text = ResourceHandler.GetValue("SiteDetails.Clear", Globals.GetInstance().Culture);
                this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
                this.cmdClear.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdModify
                // 
                this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdModify.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdModify.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "modify.ico");
                this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdModify.Location = new System.Drawing.Point(362, 8);
                this.cmdModify.Name = "cmdModify";
                this.cmdModify.Size = new System.Drawing.Size(73, 40);
                this.cmdModify.TabIndex = 25;
                this.cmdModify.Text = ResourceHandler.GetValue("SiteDetails.Modify", Globals.GetInstance().Culture);
                this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
                this.cmdModify.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdDelete
                // 
                this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdDelete.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                // Delete's icon is a JPEG while its neighbours use .ico files; Bitmap decodes both
                // formats from the file contents.
                this.cmdDelete.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "delete.jpg");
                this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdDelete.Location = new System.Drawing.Point(286, 8);
                this.cmdDelete.Name = "cmdDelete";
                this.cmdDelete.Size = new System.Drawing.Size(73, 40);
                this.cmdDelete.TabIndex = 24;
                this.cmdDelete.Text = ResourceHandler.GetValue("SiteDetails.Delete", Globals.GetInstance().Culture);
                this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
                this.cmdDelete.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdAdd
                // 
                this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdAdd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                // Add is the first captioned button after the arrows, at x 210, just past Last,
                // which ends at 204.
                this.cmdAdd.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "add.ico");
                this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdAdd.Location = new System.Drawing.Point(210, 8);
                this.cmdAdd.Name = "cmdAdd";
                this.cmdAdd.Size = new System.Drawing.Size(73, 40);
                this.cmdAdd.TabIndex = 23;
                this.cmdAdd.Text = ResourceHandler.GetValue("SiteDetails.Add", Globals.GetInstance().Culture);
                this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
                this.cmdAdd.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdLast
                // 
                this.cmdLast.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdLast.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdLast.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "lastrecord.jpg");
                this.cmdLast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.cmdLast.Location = new System.Drawing.Point(174, 8);
                this.cmdLast.Name = "cmdLast";
                // The arrow buttons are 30 by 41, narrow enough for four to fit between Back,
                // which ends at 81, and Add at 210.
                this.cmdLast.Size = new System.Drawing.Size(30, 41);
                this.cmdLast.TabIndex = 22;
                this.cmdLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cmdLast.Click += new System.EventHandler(this.CmdLastClick);
                this.cmdLast.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdNext
                // 
                this.cmdNext.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdNext.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdNext.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "nextrecord.jpg");
                this.cmdNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cmdNext.Location = new System.Drawing.Point(144, 8);
                this.cmdNext.Name = "cmdNext";
                this.cmdNext.Size = new System.Drawing.Size(30, 41);
                this.cmdNext.TabIndex = 21;
                this.cmdNext.Click += new System.EventHandler(this.CmdNextClick);
                this.cmdNext.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdFirst
                // 
                this.cmdFirst.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdFirst.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                // First, Previous, Next and Last each load their own JPEG arrow. Their handlers
                // move between records without any caption text.
                this.cmdFirst.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "firstrecord.jpg");
                this.cmdFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.cmdFirst.Location = new System.Drawing.Point(87, 8);
                this.cmdFirst.Name = "cmdFirst";
                this.cmdFirst.Size = new System.Drawing.Size(30, 41);
                this.cmdFirst.TabIndex = 19;
                this.cmdFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.cmdFirst.Click += new System.EventHandler(this.CmdFirstClick);
                this.cmdFirst.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdPrevious
                // 
                this.cmdPrevious.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdPrevious.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdPrevious.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "previousrecord.jpg");
                this.cmdPrevious.Location = new System.Drawing.Point(110, 8);
                this.cmdPrevious.Name = "cmdPrevious";
                this.cmdPrevious.Size = new System.Drawing.Size(30, 41);
                this.cmdPrevious.TabIndex = 20;
                this.cmdPrevious.Click += new System.EventHandler(this.CmdPreviousClick);
                this.cmdPrevious.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // cmdShift
                // 
                this.cmdShift.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdShift.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                // Shift uses a wider 78-pixel button for its longer caption, and it is the last
                // button in the row.
                this.cmdShift.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "Shift.jpg");
                this.cmdShift.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdShift.Location = new System.Drawing.Point(590, 8);
                this.cmdShift.Name = "cmdShift";
                this.cmdShift.Size = new System.Drawing.Size(78, 40);
                this.cmdShift.TabIndex = 28;
                this.cmdShift.Text = ResourceHandler.GetValue("SiteDetails.ShiftDriver", Globals.GetInstance().Culture);
                this.cmdShift.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdShift.Click += new System.EventHandler(this.CmdShiftClick);
                this.cmdShift.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // Shift is positioned and wired but hidden at creation, so its Click handler can
                // fire only after some code makes it visible.
                this.cmdShift.Visible = false;
                // 
                // m_numMaxLength
                // 
                this.m_numMaxLength.Location = new System.Drawing.Point(200, 58);
                this.m_numMaxLength.Name = "m_numMaxLength";
                this.m_numMaxLength.Size = new System.Drawing.Size(40, 22);
                this.m_numMaxLength.TabIndex = 10;
                this.m_numMaxLength.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // ReadOnly on a NumericUpDown blocks typed text, but the arrows and arrow keys
                // still change the value, so the value stays within the range set below.
                this.m_numMaxLength.ReadOnly = true;
                // Maximum is set before Minimum. The default Value 0 is below the new Minimum, so
                // the control raises Value to 17 when Minimum is applied; e.g. a freshly built
                // form shows 17.
                this.m_numMaxLength.Maximum = 26;
                this.m_numMaxLength.Minimum = 17;
                this.m_numMaxLength.BackColor = System.Drawing.SystemColors.Window;
                // 
                // pnlContent
                // 
                this.pnlContent.Controls.Clear();
                this.pnlContent.Controls.Add(this.tbcSite);
                // 
                // tbcSite
                // 
                this.tbcSite.Controls.Add(this.tbGeneral);
                this.tbcSite.Controls.Add(this.tbAssignedDrvs);
                this.tbcSite.Controls.Add(this.tbAssignedVchls);
                this.tbcSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.tbcSite.Location = new System.Drawing.Point(0, 8);
                this.tbcSite.Name = "tbcSite";
                // The SelectedIndexChanged handler is attached only after the pages are added and
                // index 0 is selected, so these initial selection changes do not reach
                // TbcSiteSelectedIndexChanged.
                this.tbcSite.SelectedIndex = 0;
                this.tbcSite.Size = new System.Drawing.Size(865, 550);
                this.tbcSite.TabIndex = 110;
                this.tbcSite.SelectedIndexChanged += new System.EventHandler(this.TbcSiteSelectedIndexChanged);
                this.tbcSite.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // tbGeneral
                // 
                this.tbGeneral.Controls.Add(this.grpbxContact);
                this.tbGeneral.Controls.Add(this.grpbxWorkingDay);
                // The working-hours group joins the General tab only if either infringement flag
                // is true. Otherwise it is still configured below but has no parent and is never
                // displayed.
                if ((Globals.GetInstance().InfringementFlag == true) || (Globals.GetInstance().InfringementFlagP == true))
                {
                    this.tbGeneral.Controls.Add(this.grpbxWorkinghour);
                }
                this.tbGeneral.Controls.Add(this.grpbxGeneral);
                this.tbGeneral.Location = new System.Drawing.Point(4, 25);
                this.tbGeneral.Name = "tbGeneral";
                this.tbGeneral.Size = new System.Drawing.Size(848, 523);
                this.tbGeneral.TabIndex = 0;
                this.tbGeneral.Text = ResourceHandler.GetValue("SiteDetails.GeneralTab", Globals.GetInstance().Culture);
                this.tbGeneral.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.tbGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // grpbxContact
                // 
                this.grpbxContact.Controls.Add(this.txtContact);
                this.grpbxContact.Controls.Add(this.txtFax);
                this.grpbxContact.Controls.Add(this.txtTelephone);
                this.grpbxContact.Controls.Add(this.txtEMail);
                this.grpbxContact.Controls.Add(this.txtLocation);
                this.grpbxContact.Controls.Add(this.txtPostalCode);
                this.grpbxContact.Controls.Add(this.txtAddress2);
                this.grpbxContact.Controls.Add(this.txtAddress1);
                this.grpbxContact.Controls.Add(this.lblContact);
                this.grpbxContact.Controls.Add(this.lblTelephone);
                this.grpbxContact.Controls.Add(this.lblEMail);
                this.grpbxContact.Controls.Add(this.lblPostalCode);
                this.grpbxContact.Controls.Add(this.lblAddress2);
                this.grpbxContact.Controls.Add(this.lblAddress1);
                // The contact group fills the right half of the tab, from x 440 to 850 and from y
                // 160 to 520, beside the working-day and working-hours groups.
                this.grpbxContact.Location = new System.Drawing.Point(440, 160);
                this.grpbxContact.Name = "grpbxContact";
                this.grpbxContact.Size = new System.Drawing.Size(410, 360);
                this.grpbxContact.Name = "grpbxContact";
                this.grpbxContact.TabIndex = 2;
                this.grpbxContact.TabStop = false;
                this.grpbxContact.Text = ResourceHandler.GetValue("SiteDetails.ContactGroup", Globals.GetInstance().Culture);
                this.grpbxContact.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.grpbxContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtContact
                // 
                this.txtContact.Location = new System.Drawing.Point(170, 274);
                this.txtContact.Name = "txtContact";
                this.txtContact.Size = new System.Drawing.Size(219, 22);
                this.txtContact.TabIndex = 23;
                this.txtContact.Text = "";
                // MaxLength limits only what the user types or pastes. Text assigned in code is
                // not cut, so values loaded from the database can exceed these limits.
                this.txtContact.MaxLength = 40;
                this.txtContact.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtFax
                // 
                this.txtFax.Location = new System.Drawing.Point(290, 224);
                this.txtFax.Name = "txtFax";
                this.txtFax.Size = new System.Drawing.Size(97, 22);
                this.txtFax.TabIndex = 22;
                this.txtFax.Text = "";
                // Fax allows 35 characters, like Telephone and Location.
                this.txtFax.MaxLength = 35;
                this.txtFax.MaxLength = 35;
                this.txtFax.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtFax.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtTelephone
                // 
                this.txtTelephone.Location = new System.Drawing.Point(170, 224);
                this.txtTelephone.Name = "txtTelephone";
                this.txtTelephone.Size = new System.Drawing.Size(97, 22);
                this.txtTelephone.TabIndex = 21;
                this.txtTelephone.Text = "";
                this.txtTelephone.MaxLength = 35;
                this.txtTelephone.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtTelephone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                //
                // txtEMail
                // 
                this.txtEMail.Location = new System.Drawing.Point(170, 169);
                this.txtEMail.Name = "txtEMail";
                this.txtEMail.Size = new System.Drawing.Size(219, 22);
                this.txtEMail.TabIndex = 20;
                this.txtEMail.Text = "";
                // E-mail allows 255 characters, the most of any contact field. Postal code allows
                // only 10.
                this.txtEMail.MaxLength = 255;
                this.txtEMail.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtEMail.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtLocation
                // 
                this.txtLocation.Location = new System.Drawing.Point(290, 123);
                this.txtLocation.Name = "txtLocation";
                this.txtLocation.Size = new System.Drawing.Size(98, 26);
                this.txtLocation.TabIndex = 19;
                this.txtLocation.Text = "";
                this.txtLocation.MaxLength = 35;
                this.txtLocation.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtLocation.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtPostalCode
                // 
                this.txtPostalCode.Location = new System.Drawing.Point(170, 123);
                this.txtPostalCode.Name = "txtPostalCode";
                this.txtPostalCode.Size = new System.Drawing.Size(98, 26);
                this.txtPostalCode.TabIndex = 18;
                this.txtPostalCode.Text = "";
                // At 10 characters, Postal code is the tightest limit in the contact group; longer
                // typed input is refused, not truncated.
                this.txtPostalCode.MaxLength = 10;
                this.txtPostalCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtPostalCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtAddress2
                // 
                this.txtAddress2.Location = new System.Drawing.Point(170, 76);
                this.txtAddress2.Name = "txtAddress2";
                this.txtAddress2.Size = new System.Drawing.Size(219, 22);
                this.txtAddress2.TabIndex = 17;
                this.txtAddress2.Text = "";
                this.txtAddress2.MaxLength = 40;
                this.txtAddress2.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtAddress2.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtAddress1
                // 
                this.txtAddress1.Location = new System.Drawing.Point(170, 35);
                this.txtAddress1.Name = "txtAddress1";
                this.txtAddress1.Size = new System.Drawing.Size(219, 22);
                this.txtAddress1.TabIndex = 16;
                this.txtAddress1.Text = "";
                this.txtAddress1.MaxLength = 40;
                this.txtAddress1.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtAddress1.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblContact
                // 
                this.lblContact.Location = new System.Drawing.Point(12, 274);
                this.lblContact.Name = "lblContact";
                this.lblContact.Size = new System.Drawing.Size(176, 24);
                this.lblContact.Text = ResourceHandler.GetValue("SiteDetails.Contact", Globals.GetInstance().Culture);
                this.lblContact.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblTelephone
                // 
                this.lblTelephone.Location = new System.Drawing.Point(12, 224);
                this.lblTelephone.Name = "lblTelephone";
                this.lblTelephone.Size = new System.Drawing.Size(176, 24);
                // One label covers both Telephone and Fax, because both boxes share its row at y
                // 224.
                this.lblTelephone.Text = ResourceHandler.GetValue("SiteDetails.TelephoneFax", Globals.GetInstance().Culture);
                this.lblTelephone.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblTelephone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblEMail
                // 
                this.lblEMail.Location = new System.Drawing.Point(12, 169);
                this.lblEMail.Name = "lblEMail";
                this.lblEMail.Size = new System.Drawing.Size(176, 24);
                this.lblEMail.Text = ResourceHandler.GetValue("SiteDetails.Email", Globals.GetInstance().Culture);
                this.lblEMail.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblEMail.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblPostalCode
                // 
                this.lblPostalCode.Location = new System.Drawing.Point(12, 123);
                this.lblPostalCode.Name = "lblPostalCode";
                // This label is 38 pixels high, leaving room for its combined postal-code and
                // location caption to take two lines.
                this.lblPostalCode.Size = new System.Drawing.Size(200, 38);
                this.lblPostalCode.Text = ResourceHandler.GetValue("SiteDetails.PostalCodeLocation", Globals.GetInstance().Culture);
                this.lblPostalCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblPostalCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblAddress2
                // 
                this.lblAddress2.Location = new System.Drawing.Point(12, 76);
                this.lblAddress2.Name = "lblAddress2";
                this.lblAddress2.Size = new System.Drawing.Size(176, 24);
                this.lblAddress2.Text = ResourceHandler.GetValue("SiteDetails.Address2", Globals.GetInstance().Culture);
                this.lblAddress2.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblAddress2.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblAddress1
                // 
                this.lblAddress1.Location = new System.Drawing.Point(12, 35);
                this.lblAddress1.Name = "lblAddress1";
                this.lblAddress1.Size = new System.Drawing.Size(176, 24);
                this.lblAddress1.Text = ResourceHandler.GetValue("SiteDetails.Address1", Globals.GetInstance().Culture);
                this.lblAddress1.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblAddress1.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // grpbxWorkingDay
                // 
                this.grpbxWorkingDay.Controls.Add(this.chkSunday);
                this.grpbxWorkingDay.Controls.Add(this.chkSaturday);
                this.grpbxWorkingDay.Controls.Add(this.chkFriday);
                this.grpbxWorkingDay.Controls.Add(this.chkThursday);
                this.grpbxWorkingDay.Controls.Add(this.chkWednesday);
                this.grpbxWorkingDay.Controls.Add(this.chkTuesday);
                this.grpbxWorkingDay.Controls.Add(this.chkMonday);
                this.grpbxWorkingDay.Location = new System.Drawing.Point(8, 160);
                this.grpbxWorkingDay.Name = "grpbxWorkingDay";
                this.grpbxWorkingDay.Size = new System.Drawing.Size(420, 90);
                this.grpbxWorkingDay.TabIndex = 1;
                this.grpbxWorkingDay.TabStop = false;
                this.grpbxWorkingDay.Text = ResourceHandler.GetValue("SiteDetails.WorkingDayGroup", Globals.GetInstance().Culture);
                this.grpbxWorkingDay.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.grpbxWorkingDay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                // 
                // grpbxWorkinghour
                // 
                if ((Globals.GetInstance().InfringementFlag == true) || (Globals.GetInstance().InfringementFlagP == true))
                {
                    this.grpbxWorkinghour.Controls.AddRange(new System.Windows.Forms.Control[] {
					 										   this.lblHolidayAllocation,
					 										   this.lblThreshold,
					 										   this.lblDirective,
					 										   this.lblMinWorkingTime,
															   this.lblrefPeriod,
															   this.lblWeeks,
                                        this.m_numMaxLength,
                                                              this.lblstartTime,
                                                              this.lblFinishTime,
                                                              this.lblpassanger,
                                                               this.lblgoods,
                                                               this.lblMaxhours,
                                                               this.lblTotalNightWorkers,
                                         this.txtstarttime,
                                                             this.txtFinishtime,
                                                             this.txtMaxhours,
                                                             this.txtstarttimeHGV,
                                                             this.txtFinishtimeHGV,
                                                             this.txtMinWorkingTime,
                                                             this.txtTotalNightWorkers,
                                                             this.txtTotalNightWorkers,
                                                             this.txtHolidayAllocation,
                                                             this.txtThreshold,
					 										   this.cboDirective
														   });
                }
                // Placed directly under the working-day group: 160 plus 90 is 250, and its height
                // of 268 takes it to y 518, just above the contact group's bottom at 520.
                this.grpbxWorkinghour.Location = new System.Drawing.Point(8, 250);
                this.grpbxWorkinghour.Name = "grpbxWorkinghour";
                this.grpbxWorkinghour.Size = new System.Drawing.Size(420, 268);
                this.grpbxWorkinghour.TabIndex = 8;
                this.grpbxWorkinghour.TabStop = false;
                this.grpbxWorkinghour.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.grpbxWorkinghour.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.grpbxWorkinghour.Text = ResourceHandler.GetValue("SiteDetails.lblworkinghrs", Globals.GetInstance().Culture);
                // 
                // lblDirective
                // 
                this.lblDirective.Location = new System.Drawing.Point(10, 29);
                this.lblDirective.Name = "lblDirective";
                this.lblDirective.Size = new System.Drawing.Size(130, 24);
                this.lblDirective.Text = ResourceHandler.GetValue("SiteDetails.Directive", Globals.GetInstance().Culture);
                this.lblDirective.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblDirective.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // cboDirective
                // 
                this.cboDirective.Location = new System.Drawing.Point(200, 29);
                this.cboDirective.Name = "cboDirective";
                this.cboDirective.Size = new System.Drawing.Size(190, 50);
                this.cboDirective.TabIndex = 6;
                this.cboDirective.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboDirective.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // DropDownList allows only listed entries, so a user choice is always one of the
                // bound KF_PARAM_VALUE strings.
                this.cboDirective.DropDownStyle = ComboBoxStyle.DropDownList;
                // The handler is attached before the list is bound and a value selected, so the
                // SelectedValue assignments below reach cboDirective_SelectedIndexChanged while
                // the form is still being built.
                this.cboDirective.SelectedIndexChanged += new EventHandler(cboDirective_SelectedIndexChanged);
                // Directive defaults are loaded only when the current operation is Add. In any
                // other operation this constructor leaves the combo unbound.
                if (appWindow.Globals.CurrentOperation.Equals("Add"))
                {
                    BOSystemSettingsInf objBOSystemSettingsInf = new BOSystemSettingsInf();
                    // A return of 0 is taken as success, and any other value skips the whole
                    // directive setup. strDisplyRegulation is passed by ref, so the call may
                    // replace it.
                    if (objBOSystemSettingsInf.GetSystemSettingsInf(ref m_dsSettings, ref strDisplyRegulation) == 0)
                    {
                        if (m_dsSettings != null)
                        {
                            // Indexing a DataSet's tables by a name that does not exist returns
                            // null instead of throwing, and this check relies on that.
                            if (m_dsSettings.Tables["KT_WORKINGDIR"] != null)
                            {
                                // A separate two-column table holds each directive's display name
                                // and stored value, so the settings data set itself is not bound
                                // to the combo.
                                DataTable objDataTable = new DataTable();
                                objDataTable.Columns.Add("KF_PARAM_NAME");
                                objDataTable.Columns.Add("KF_PARAM_VALUE");
                                // For each KT_WORKINGDIR row, column 0 is the key for the resource
                                // lookup, and the value comes from its KF_PARAM_VALUE column.
                                for (int iCounter = 0; iCounter < m_dsSettings.Tables["KT_WORKINGDIR"].Rows.Count; iCounter++)
                                {
                                    // A new row is created on every pass but added only when its
                                    // key passes both tests. Rows that are not added are
                                    // discarded.
                                    DataRow objDRow = objDataTable.NewRow();
                                    // A directive is listed only when its
                                    // UISystemSettingsInf.<key> resource lookup returns non-empty
                                    // text for the current culture and
                                    // CommonFunctions.IsParamInCombo does not report it as already
                                    // in cboDirective.
                                    if (ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[iCounter].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "" && !CommonFunctions.IsParamInCombo("UISystemSettingsInf", m_dsSettings.Tables["KT_WORKINGDIR"].Rows[iCounter].ItemArray[0].ToString(), cboDirective))
                                    {
                                        objDRow["KF_PARAM_NAME"] = ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[iCounter].ItemArray[0].ToString(), Globals.GetInstance().Culture);
                                        objDRow["KF_PARAM_VALUE"] = m_dsSettings.Tables["KT_WORKINGDIR"].Rows[iCounter]["KF_PARAM_VALUE"];
                                        objDataTable.Rows.Add(objDRow);
                                    }
                                }
                                // The blank entry with value -1 is appended only when at least one
                                // real directive was listed. If none was, the combo stays unbound.
                                if (objDataTable.Rows.Count > 0)
                                {
                                    DataRow objBlankrow = objDataTable.NewRow();
                                    objBlankrow["KF_PARAM_NAME"] = "";
                                    // -1 is the value the else branch below selects and passes to
                                    // DrawUI when ChkWTD is not TRUE.
                                    objBlankrow["KF_PARAM_VALUE"] = "-1";
                                    objDataTable.Rows.Add(objBlankrow);
                                    // SelectedValue matches against ValueMember, so the value
                                    // selections further down work only after all three of these
                                    // assignments.
                                    cboDirective.DataSource = objDataTable;
                                    cboDirective.DisplayMember = "KF_PARAM_NAME";
                                    cboDirective.ValueMember = "KF_PARAM_VALUE";
                                }
                            }
                        }

                        // This check runs whether or not any directive rows were bound, and it
                        // uses the same settings data set.
                        if (m_dsSettings.Tables["KT_PARAM_SETTINGS"] != null)
                        {
                            // Rows.Find searches by primary key, so KT_PARAM_SETTINGS must have a
                            // primary key whose values include ChkWTD. Without a key, Find throws
                            // and the catch ends construction.
                            DataRow objWTDrow = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD");
                            if (objWTDrow != null)
                            {
                                // Only the text TRUE, ignoring surrounding spaces and letter case,
                                // counts: " true " is trimmed and upper-cased to TRUE and matches,
                                // while "yes" or "1" go to the else branch.
                                if (objWTDrow["KF_PARAM_VALUE"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE"))
                                {
                                    // The same variable is reused for the Directive row. If that
                                    // row is missing, the combo keeps its default state and DrawUI
                                    // is not called.
                                    objWTDrow = null;
                                    objWTDrow = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("Directive");
                                    if (objWTDrow != null)
                                    {
                                        cboDirective.Enabled = true;
                                        // DrawUI gets the same trimmed stored value, whether or
                                        // not it matched a bound entry.
                                        cboDirective.SelectedValue = objWTDrow["KF_PARAM_VALUE"].ToString().Trim();
                                        // DrawUI runs before the working-hours labels below are
                                        // positioned and captioned, so any Location, Size or Text
                                        // it gives those labels is replaced by the assignments
                                        // that follow.
                                        DrawUI(objWTDrow["KF_PARAM_VALUE"].ToString().Trim());
                                    }
                                }
                                else
                                {
                                    // Selects the blank -1 entry. The combo is then disabled, so
                                    // no directive can be chosen while ChkWTD is not TRUE.
                                    cboDirective.SelectedValue = "-1";
                                    cboDirective.Enabled = false;
                                    DrawUI("-1");
                                }
                            }
                        }
                    }
                }
                // 
                // lblrefPeriod
                // 
                this.lblrefPeriod.Location = new System.Drawing.Point(10, 57);
                this.lblrefPeriod.Name = "lblrefPeriod";
                this.lblrefPeriod.Size = new System.Drawing.Size(130, 24);
                this.lblrefPeriod.Text = ResourceHandler.GetValue("SiteDetails.lblrefPeriod", Globals.GetInstance().Culture);
                this.lblrefPeriod.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblrefPeriod.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblWeeks
                // 
                this.lblWeeks.Location = new System.Drawing.Point(247, 58);
                this.lblWeeks.Name = "lblWeeks";
                this.lblWeeks.Size = new System.Drawing.Size(80, 24);
                this.lblWeeks.Text = ResourceHandler.GetValue("SiteDetails.lblWeeks", Globals.GetInstance().Culture);
                this.lblWeeks.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblWeeks.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // chkSunday
                // 
                this.chkSunday.Location = new System.Drawing.Point(330, 54);
                this.chkSunday.Name = "chkSunday";
                this.chkSunday.Size = new System.Drawing.Size(80, 24);
                this.chkSunday.TabIndex = 6;
                this.chkSunday.Text = ResourceHandler.GetValue("SiteDetails.Sunday", Globals.GetInstance().Culture);
                this.chkSunday.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.chkSunday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // chkSaturday
                // 
                this.chkSaturday.Location = new System.Drawing.Point(228, 54);
                this.chkSaturday.Name = "chkSaturday";
                this.chkSaturday.Size = new System.Drawing.Size(145, 24);
                this.chkSaturday.TabIndex = 5;
                this.chkSaturday.Text = ResourceHandler.GetValue("SiteDetails.Saturday", Globals.GetInstance().Culture);
                this.chkSaturday.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.chkSaturday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // chkFriday
                // 
                this.chkFriday.Location = new System.Drawing.Point(126, 54);
                this.chkFriday.Name = "chkFriday";
                this.chkFriday.Size = new System.Drawing.Size(160, 24);
                this.chkFriday.TabIndex = 4;
                this.chkFriday.Text = ResourceHandler.GetValue("SiteDetails.Friday", Globals.GetInstance().Culture);
                this.chkFriday.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.chkFriday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // chkThursday
                // 
                this.chkThursday.Location = new System.Drawing.Point(24, 54);
                this.chkThursday.Name = "chkThursday";
                this.chkThursday.Size = new System.Drawing.Size(160, 24);
                this.chkThursday.TabIndex = 3;
                this.chkThursday.Text = ResourceHandler.GetValue("SiteDetails.Thursday", Globals.GetInstance().Culture);
                this.chkThursday.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.chkThursday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // chkWednesday
                // 
                this.chkWednesday.Location = new System.Drawing.Point(228, 24);
                this.chkWednesday.Name = "chkWednesday";
                this.chkWednesday.Size = new System.Drawing.Size(145, 24);
                this.chkWednesday.TabIndex = 2;
                this.chkWednesday.Text = ResourceHandler.GetValue("SiteDetails.Wednesday", Globals.GetInstance().Culture);
                this.chkWednesday.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.chkWednesday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // chkTuesday
                // 
                this.chkTuesday.Location = new System.Drawing.Point(126, 24);
                this.chkTuesday.Name = "chkTuesday";
                this.chkTuesday.Size = new System.Drawing.Size(160, 24);
                this.chkTuesday.TabIndex = 1;
                this.chkTuesday.Text = ResourceHandler.GetValue("SiteDetails.Tuesday", Globals.GetInstance().Culture);
                this.chkTuesday.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.chkTuesday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // chkMonday
                // 
                this.chkMonday.Location = new System.Drawing.Point(24, 24);
                this.chkMonday.Name = "chkMonday";
                this.chkMonday.Size = new System.Drawing.Size(160, 24);
                this.chkMonday.TabIndex = 0;
                this.chkMonday.Text = ResourceHandler.GetValue("SiteDetails.Monday", Globals.GetInstance().Culture);
                this.chkMonday.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.chkMonday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // Without either infringement flag, the days are stacked in one column at x 32,
                // roughly 40 pixels apart. The group grows from 90 to 358 high, and 160 plus 358
                // is 518, the same bottom edge the working-hours group would have had.
                if ((Globals.GetInstance().InfringementFlag == false) && (Globals.GetInstance().InfringementFlagP == false))
                {
                    this.chkSunday.Location = new System.Drawing.Point(32, 274);
                    this.chkSaturday.Location = new System.Drawing.Point(32, 234);
                    this.chkFriday.Location = new System.Drawing.Point(32, 194);
                    this.chkThursday.Location = new System.Drawing.Point(32, 159);
                    this.chkWednesday.Location = new System.Drawing.Point(32, 117);
                    this.chkTuesday.Location = new System.Drawing.Point(32, 74);
                    this.chkMonday.Location = new System.Drawing.Point(32, 35);
                    this.grpbxWorkingDay.Size = new System.Drawing.Size(420, 358);
                }
                // 
                // grpbxGeneral
                // 
                this.grpbxGeneral.Controls.Add(this.txtComments);
                this.grpbxGeneral.Controls.Add(this.txtName);
                this.grpbxGeneral.Controls.Add(this.txtReference);
                this.grpbxGeneral.Controls.Add(this.lblComments);
                this.grpbxGeneral.Controls.Add(this.lblName);
                this.grpbxGeneral.Controls.Add(this.lblReference);
                this.grpbxGeneral.Location = new System.Drawing.Point(8, 16);
                this.grpbxGeneral.Name = "grpbxGeneral";
                this.grpbxGeneral.Size = new System.Drawing.Size(842, 136);
                this.grpbxGeneral.TabIndex = 0;
                this.grpbxGeneral.TabStop = false;
                this.grpbxGeneral.Text = ResourceHandler.GetValue("SiteDetails.GeneralGroup", Globals.GetInstance().Culture);
                this.grpbxGeneral.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.grpbxGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtComments
                // 
                this.txtComments.Location = new System.Drawing.Point(16, 88);
                // Comments is the only multi-line box, with a vertical scroll bar. Its 32-pixel
                // height shows little at once, so longer text scrolls.
                this.txtComments.Multiline = true;
                this.txtComments.Name = "txtComments";
                this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                this.txtComments.Size = new System.Drawing.Size(808, 32);
                this.txtComments.TabIndex = 2;
                this.txtComments.Text = "";
                // Comments, like E-mail, allows 255 characters.
                this.txtComments.MaxLength = 255;
                this.txtComments.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtName
                // 
                this.txtName.Location = new System.Drawing.Point(590, 28);
                this.txtName.Name = "txtName";
                this.txtName.Size = new System.Drawing.Size(216, 22);
                this.txtName.TabIndex = 1;
                this.txtName.Text = "";
                this.txtName.MaxLength = 35;
                this.txtName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // txtReference
                // 
                this.txtReference.Location = new System.Drawing.Point(208, 28);
                this.txtReference.Name = "txtReference";
                this.txtReference.Size = new System.Drawing.Size(216, 22);
                // Reference has TabIndex 0 and is focused at the end of the constructor, so input
                // starts there.
                this.txtReference.TabIndex = 0;
                this.txtReference.Text = "";
                this.txtReference.MaxLength = 35;
                this.txtReference.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.txtReference.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblComments
                // 
                this.lblComments.Location = new System.Drawing.Point(24, 64);
                this.lblComments.Name = "lblComments";
                this.lblComments.Size = new System.Drawing.Size(160, 24);
                this.lblComments.Text = ResourceHandler.GetValue("SiteDetails.Comments", Globals.GetInstance().Culture);
                this.lblComments.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblName
                // 
                this.lblName.Location = new System.Drawing.Point(24, 64);
                this.lblName.Location = new System.Drawing.Point(435, 32);
                this.lblName.Name = "lblName";
                this.lblName.Size = new System.Drawing.Size(160, 24);
                this.lblName.Text = ResourceHandler.GetValue("SiteDetails.Name", Globals.GetInstance().Culture);
                this.lblName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // lblReference
                // 
                this.lblReference.Location = new System.Drawing.Point(24, 32);
                this.lblReference.Name = "lblReference";
                this.lblReference.Size = new System.Drawing.Size(160, 24);
                this.lblReference.Text = ResourceHandler.GetValue("SiteDetails.Reference", Globals.GetInstance().Culture);
                this.lblReference.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblReference.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // tbAssignedDrvs
                // 
                this.tbAssignedDrvs.Controls.Add(this.dbgrdAssignedDrivers);
                this.tbAssignedDrvs.Location = new System.Drawing.Point(4, 25);
                this.tbAssignedDrvs.Name = "tbAssignedDrvs";
                this.tbAssignedDrvs.Size = new System.Drawing.Size(848, 523);
                this.tbAssignedDrvs.TabIndex = 1;
                this.tbAssignedDrvs.Text = ResourceHandler.GetValue("SiteDetails.AssignedDriversTab", Globals.GetInstance().Culture);
                this.tbAssignedDrvs.Visible = false;
                this.tbAssignedDrvs.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.tbAssignedDrvs.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // dbgrdAssignedDrivers
                // 
                this.dbgrdAssignedDrivers.CaptionVisible = false;
                // DataMember selects a table by name only once a DataSource holding a table of
                // that name is assigned. This constructor assigns none, so the grid starts empty.
                this.dbgrdAssignedDrivers.DataMember = "Assigned_Drivers";
                this.dbgrdAssignedDrivers.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdAssignedDrivers.Location = new System.Drawing.Point(8, 8);
                this.dbgrdAssignedDrivers.Name = "dbgrdAssignedDrivers";
                this.dbgrdAssignedDrivers.Size = new System.Drawing.Size(832, 480);
                this.dbgrdAssignedDrivers.TabIndex = 28;
                this.dbgrdAssignedDrivers.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.dbgrdAssignedDrivers.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // The grid background takes the Content panel colour, so empty grid space blends
                // with the content area.
                this.dbgrdAssignedDrivers.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
                // 
                // tbAssignedVchls
                // 
                this.tbAssignedVchls.Controls.Add(this.dbgrdAssignedVehicles);
                this.tbAssignedVchls.Location = new System.Drawing.Point(4, 25);
                this.tbAssignedVchls.Name = "tbAssignedVchls";
                this.tbAssignedVchls.Size = new System.Drawing.Size(848, 523);
                this.tbAssignedVchls.TabIndex = 2;
                this.tbAssignedVchls.Text = ResourceHandler.GetValue("SiteDetails.AssignedVehiclesTab", Globals.GetInstance().Culture);
                this.tbAssignedVchls.Visible = false;
                this.tbAssignedVchls.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.tbAssignedVchls.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // 
                // dbgrdAssignedVehicles
                // 
                this.dbgrdAssignedVehicles.CaptionVisible = false;
                // Like the drivers grid, this one shows the Assigned_Vehicles table only after a
                // DataSource is bound.
                this.dbgrdAssignedVehicles.DataMember = "Assigned_Vehicles";
                this.dbgrdAssignedVehicles.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdAssignedVehicles.Location = new System.Drawing.Point(8, 8);
                this.dbgrdAssignedVehicles.Name = "dbgrdAssignedVehicles";
                this.dbgrdAssignedVehicles.Size = new System.Drawing.Size(832, 480);
                this.dbgrdAssignedVehicles.TabIndex = 29;
                this.dbgrdAssignedVehicles.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.dbgrdAssignedVehicles.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.dbgrdAssignedVehicles.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
                // 
                // pnlCountryIdentifier
                // 
                this.pnlCountryIdentifier.Controls.Clear();
                this.pnlCountryIdentifier.Controls.Add(this.cboSite);
                this.pnlCountryIdentifier.Controls.Add(this.lblSite);
                // 
                // cboSite
                // 
                this.cboSite.Enabled = false;
                this.cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cboSite.Name = "cboSite";
                this.cboSite.Location = new System.Drawing.Point(519, 10);
                this.cboSite.Size = new System.Drawing.Size(227, 24);
                this.cboSite.TabIndex = 1;
                this.cboSite.MaxLength = 50;
                // 
                // lblSite
                // 
                this.lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.lblSite.Name = "lblSite";
                // The label sits just left of the combo, at x 479 to 510, and its text is
                // right-aligned against the combo at 519.
                this.lblSite.Location = new System.Drawing.Point(479, 14);
                this.lblSite.Size = new System.Drawing.Size(31, 19);
                this.lblSite.Text = ResourceHandler.GetValue("DriverDetails.Site", Globals.GetInstance().Culture);
                this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // UISiteDetails
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.ClientSize = new System.Drawing.Size(1028, 725);
                this.Name = "UISiteDetails";
                this.Text = "KISCAN";
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                // ResumeLayout(false) ends each suspension without forcing an immediate layout;
                // each container lays out on its next layout pass.
                this.pnlContentNavBar.ResumeLayout(false);
                this.pnlContent.ResumeLayout(false);
                this.tbcSite.ResumeLayout(false);
                this.tbGeneral.ResumeLayout(false);
                this.grpbxContact.ResumeLayout(false);
                this.grpbxWorkingDay.ResumeLayout(false);
                this.grpbxGeneral.ResumeLayout(false);
                this.tbAssignedDrvs.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdAssignedDrivers)).EndInit();
                this.tbAssignedVchls.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdAssignedVehicles)).EndInit();
                this.pnlCountryIdentifier.ResumeLayout(false);
                this.ResumeLayout(false);

                // SetButtons runs only after all buttons are built and laid out. m_bResult is
                // reset to false for this screen.
                SetButtons();
                m_bResult = false;

                // These assignments replace any listeners the main window held, so later callbacks
                // and results go to this form's ReceiveCallback and ResultedCallback.
                inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
                inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);
                // Tooltips are set only when the Hint setting converts to true.
                bool bHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (bHint == true)
                {
                    SetToolTip();
                }

                txtReference.Focus();
                ShowButtons();
                // The help context is switched to the MSD topic from HelpTopics, so help opened
                // from this screen uses that topic.
                Globals.GetInstance().HelpContextId = System.Convert.ToString(Globals.GetInstance().HelpTopics["MSD"]);
            }
            catch (Exception e1)
            {
                // Shows a generic localized message, then logs only the exception's message,
                // without a stack trace. Nothing is rethrown, so the caller gets a form that may
                // be only partly built.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + e1.Message, "UISiteDetails", "UISiteDetails");
            }

        }

        #endregion Local Variable declarations
    }
}
