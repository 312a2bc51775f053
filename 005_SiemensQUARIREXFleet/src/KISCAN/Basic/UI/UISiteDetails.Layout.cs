/*
 * Builds the whole site-maintenance screen in code and hangs it into three panels owned by the
 * main window, not into the form itself. The constructor creates every control first, then
 * suspends layout and styles each control from the shared Globals font, colour and culture tables.
 * It fills the nav-bar panel with buttons, the content panel with a three-page tab control and the
 * identifier panel with a disabled site combo. Only after layout resumes does it call SetButtons,
 * route the main window's callback and result delegates to this instance, attach tooltips if the
 * Hint setting is on, and call ShowButtons.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UISiteDetails.
    /// </summary>
    public partial class UISiteDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts null, but the constructor replaces it with an empty DataSet while it creates the
        /// controls. It is therefore non-null once construction gets that far.
        /// </summary>
        DataSet  m_dsCheckSite = null;
        /// <summary>
        /// Driver and vehicle DataSets both start null and are replaced with empty DataSets early
        /// in the constructor, before any control is built. They exist even when later control
        /// setup throws into the catch block.
        /// </summary>
        DataSet m_dsSiteDrivers = null;
        DataSet m_dsSiteVehicles = null;

       
        /// <summary>
        /// Left null by the field initializer, and the constructor never assigns it.
        /// </summary>
        VOPrivileges voPrivs = null;
        /// <summary>
        /// The flag starts false. The DataSet below is created by its field initializer, which runs
        /// before the constructor body, unlike the other DataSets that the constructor creates
        /// itself.
        /// </summary>
        private bool blnTimeStampError = false;
        DataSet DsTimestamp = new DataSet();
        /// <summary>
        /// Eight bytes, all zero as in any new byte array. The General tab shows only seven weekday
        /// check boxes, so the array is one slot longer than the number of days shown.
        /// </summary>
        byte[] m_arrWorkingDays = new byte[8];
        /// <summary>
        /// Copied from the AutoSave setting in the constructor. It stays false if construction
        /// fails before that step.
        /// </summary>
        bool m_bSaveonTabChange=false;
        /// <summary>
        /// Starts false. The constructor never sets it.
        /// </summary>
        bool m_bSaveSuccess = false;
        DataSet m_dsSiteDetails = null;
        /// <summary>
        /// Both table styles are created by field initializers. The constructor adds neither of
        /// them to the TableStyles of either grid.
        /// </summary>
        DataGridTableStyle tablestyle_Driver = new DataGridTableStyle();
        DataGridTableStyle tablestyle_Vehicle = new DataGridTableStyle();
        /// <summary>
        /// Created for every instance, but tooltips are only attached in the constructor when the
        /// Hint setting is true.
        /// </summary>
        ToolTip m_toolTipVehicleDetials = new ToolTip();
        bool m_bShowTooltip=true;
		#region Declarations
        /// <summary>
        /// Each form instance gets its own data-layer objects from these initializers, built before
        /// the constructor body runs.
        /// </summary>
        private Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBMaster m_DBMaster = new DBMaster();
        private Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals objDBGlobals = new Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals();

        /// <summary>
        /// The constructor resets this to false again at its end, after the control setup.
        /// </summary>
        private bool m_bResult = false;
        private int m_iCurRec = 0;
        /// <summary>
        /// Starts at 0, a value the inline list gives no meaning to.
        /// </summary>
        private int m_iSaveNow = 0;//1-first rec 2-prev rec 3-next rec 4-last rec

        private int m_iTbGeneralSaved = 0;
        /// <summary>
        /// Starts at 0, the "cursor not moved" state described alongside.
        /// </summary>
        private int m_iChangesMade = 0;//0-cursor not moved.. 
                                       //1-cursor moved-but changes not saved.. 
                                       //2-cursor moved-but changes saved..
        private int m_iSendToOriginalTab = 0;//0-Allow 1-No

        /// <summary>
        /// These text fields start as empty strings instead of null, so string calls on them before
        /// any assignment cannot throw a null reference.
        /// </summary>
        private string m_strReference = "";
        private string m_strName = "";
        private string m_strComments = "";
        private string m_strAddress1 = "";
        private string m_strAddress2 = "";
        private string m_strPostalCode = "";
        private string m_strLocation = "";
        private string m_strEMail = "";
        private string m_strTelephone = "";
        private string m_strFax = "";
        private string m_strContact = "";

        /// <summary>
        /// One string per weekday, each starting empty, to match the seven day check boxes on the
        /// General tab.
        /// </summary>
        private string m_strMonday = "";
        private string m_strTuesday = "";
        private string m_strWednesday = "";
        private string m_strThursday = "";
        private string m_strFriday = "";
        private string m_strSaturday = "";
        private string m_strSunday = "";

        /// <summary>
        /// Both start at 0. This matches the tab control's initial SelectedIndex of 0, the General
        /// page.
        /// </summary>
        private int m_iOldTabIndex = 0;
        private int m_iNewTabIndex = 0;		


        #endregion

        /// <summary>
        /// The three panels are only read and stored, never reassigned. Passing them by ref
        /// therefore changes nothing for the caller, although the contents of the panels do change:
        /// each is cleared and refilled below. A null panel would throw at its first SuspendLayout,
        /// and the catch block would handle it.
        /// </summary>
        public UISiteDetails(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar,ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			// One try block covers the whole setup. Any exception, such as a missing icon file or
			// an unconvertible setting, ends construction at that point and jumps to the catch
			// block.
			try
			{
				// Logger.Log receives the message, then the class name, then the method name. The
				// constructor's own name is passed as the method.
				Logger.GetInstance().Log("Inside the constructor for the UISiteDetails class", "UISiteDetails", "UISiteDetails");
				// These assignments must come before any layout code. Every later step that
				// touches pnlContentNavBar, pnlContent or pnlCountryIdentifier goes through these
				// fields, and icon paths are read through appWindow.
				this.appWindow = inAppWindow;
				this.pnlContent = inpnlContent;
				this.pnlContentNavBar = inpnlContentNavBar;
                this.pnlCountryIdentifier = inpnlCountryIdentifier;
				Logger.GetInstance().Log("Creating an object of the UI Site Details class", "UISiteDetails", "UISiteDetails");
				// The business object for master data is created once per screen, before the
				// DataSets and controls.
				m_SiteDetailsBO = new BOMasterData();
                m_dsSiteDetails = new DataSet();
				m_dsSiteDrivers = new DataSet();
				m_dsSiteVehicles = new DataSet();
			
				// The font name and size come from the Content entries of the Globals tables. A
				// stored size of "9" becomes the double 9.0, then the float 9f, and Font(string,
				// float) treats that as 9 points. A string value is parsed with the current
				// culture.
				string f = Convert.ToString(Globals.GetInstance().FontName["Content"]);
				float fheight = (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"]));
				this.m_Font = new Font(f,fheight);

                // The if/else below only copies this bool into m_bSaveonTabChange. A stored "True"
                // or "False" string converts directly, and an object value that arrives as null
                // converts to false.
                bool bIsAutoSaveOn = Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]);
                if(bIsAutoSaveOn)
                    m_bSaveonTabChange=true ;
                else
                    m_bSaveonTabChange=false;

                // The visible texts below are fetched through ResourceHandler.GetValue with a key
                // and the culture from Globals, not through this resource manager.
                System.Resources.ResourceManager res_man;	// Declare Resource manager to access to specific cultureInfo
                res_man = new System.Resources.ResourceManager(typeof(UISiteDetails));
		
				// Every control is constructed before any container is filled. The Controls.Add
				// calls further down reference controls by field, so all of them must exist before
				// layout begins.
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
                this.cmdShift = new System.Windows.Forms.Button();
                // This second assignment gives m_dsCheckSite its empty DataSet; the field
                // initializer left it null.
                this.m_dsCheckSite = new System.Data.DataSet(); 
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
				this.lblContact = new System.Windows.Forms.Label();
				this.lblTelephone = new System.Windows.Forms.Label();
				this.lblEMail = new System.Windows.Forms.Label();
				this.lblPostalCode = new System.Windows.Forms.Label();
				this.lblAddress2 = new System.Windows.Forms.Label();
				this.lblAddress1 = new System.Windows.Forms.Label();
				this.grpbxWorkingDay = new System.Windows.Forms.GroupBox();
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
                // Both grids are UIDataGrid instances. They are cast to ISupportInitialize below,
                // so the type implements that interface.
                this.dbgrdAssignedDrivers = new UIDataGrid();
                this.tbAssignedVchls = new System.Windows.Forms.TabPage();
                this.dbgrdAssignedVehicles = new UIDataGrid();
                // The combo and label are built with the form but end up in the identifier panel
                // supplied by the caller.
                this.cboSite = new System.Windows.Forms.ComboBox();
                this.lblSite = new System.Windows.Forms.Label();

				// Each container that gets children is suspended here. Each one gets a matching
				// ResumeLayout(false) after setup, and each grid gets a matching EndInit. Layout
				// recalculation is held back until every property is set. If an exception fires in
				// between, these containers stay suspended.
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
				// The form itself is suspended last and resumed last, so it brackets the panel and
				// control changes.
				this.pnlCountryIdentifier.SuspendLayout();
				this.SuspendLayout();
				//
				// pnlContentNavBar
				//
                this.pnlContentNavBar.Controls.Clear();
                // Clearing the panel just before removes whatever buttons the previous screen left
                // there. The add order only sets z-order. Keyboard order follows TabIndex from 18
                // for Back to 28 for Shift, and that order also runs left to right on screen.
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
				// Each nav-bar button builds its own Font from the ContentNavBar settings, in
				// points and with character set 0. Content controls use the Content settings
				// instead, so the two areas can be sized apart.
				this.cmdBack.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				// The icon path is a plain string concatenation, so IconLocation must already end
				// with a path separator. If the file is missing or unreadable, the Bitmap
				// constructor throws, and the rest of the setup is skipped through the catch
				// block.
				this.cmdBack.Image = new Bitmap(appWindow.Globals.IconLocation + "ARW04LT.ICO");
                this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				// All nav buttons sit on the row y = 8. The wide buttons are 73 pixels wide and
				// spaced 76 apart, which leaves a 3-pixel gap between neighbours.
				this.cmdBack.Location = new System.Drawing.Point(8, 8);
				this.cmdBack.Name = "cmdBack";
				this.cmdBack.Size = new System.Drawing.Size(73, 40);
				this.cmdBack.TabIndex = 18;
				// Button captions come from culture-specific resources keyed by the SiteDetails
				// prefix. The image sits at the top and the caption at the bottom of each 73x40
				// button.
				this.cmdBack.Text = ResourceHandler.GetValue("SiteDetails.Back",Globals.GetInstance().Culture);
                this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Each button's Click is wired to its own handler, so these handlers run only
				// after construction, when the user clicks.
				this.cmdBack.Click += new System.EventHandler(this.CmdBackClick);
                this.cmdBack.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdSave
				//
				this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdSave.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				// Save sits at 438, which is Modify's 362 plus the 76-pixel step.
				this.cmdSave.Image = new Bitmap(appWindow.Globals.IconLocation + "save.ico");
                this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdSave.Location = new System.Drawing.Point(438, 8);
				this.cmdSave.Name = "cmdSave";
				this.cmdSave.Size = new System.Drawing.Size(73, 40);
				this.cmdSave.TabIndex = 26;
				this.cmdSave.Text = ResourceHandler.GetValue("SiteDetails.Save",Globals.GetInstance().Culture);
                this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Wired to CmdSaveClick. This is the explicit save, separate from the AutoSave
				// flag read earlier.
				this.cmdSave.Click += new System.EventHandler(this.CmdSaveClick);
                this.cmdSave.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdClear
				//
				this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdClear.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				this.cmdClear.Image = new Bitmap(appWindow.Globals.IconLocation + "clear.ico");
                this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				// Clear sits at 514, which is 438 plus 76.
				this.cmdClear.Location = new System.Drawing.Point(514, 8);
				this.cmdClear.Name = "cmdClear";
				this.cmdClear.Size = new System.Drawing.Size(73, 40);
				this.cmdClear.TabIndex = 27;
				this.cmdClear.Text = ResourceHandler.GetValue("SiteDetails.Clear",Globals.GetInstance().Culture);
                this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
                this.cmdClear.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdModify
				//
				this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdModify.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				this.cmdModify.Image = new Bitmap(appWindow.Globals.IconLocation + "modify.ico");
                this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				// Modify sits at 362, which is Delete's 286 plus 76.
				this.cmdModify.Location = new System.Drawing.Point(362, 8);
				this.cmdModify.Name = "cmdModify";
				this.cmdModify.Size = new System.Drawing.Size(73, 40);
				this.cmdModify.TabIndex = 25;
				this.cmdModify.Text = ResourceHandler.GetValue("SiteDetails.Modify",Globals.GetInstance().Culture);
                this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
                this.cmdModify.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdDelete
				//
				this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdDelete.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				this.cmdDelete.Image = new Bitmap(appWindow.Globals.IconLocation + "delete.jpg");
                this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				// Delete sits at 286, which is Add's 210 plus 76. Its icon is a jpg file, not an
				// ico file.
				this.cmdDelete.Location = new System.Drawing.Point(286, 8);
				this.cmdDelete.Name = "cmdDelete";
				this.cmdDelete.Size = new System.Drawing.Size(73, 40);
				this.cmdDelete.TabIndex = 24;
				this.cmdDelete.Text = ResourceHandler.GetValue("SiteDetails.Delete",Globals.GetInstance().Culture);
                this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
                this.cmdDelete.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdAdd
				//
				this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdAdd.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
				this.cmdAdd.Image = new Bitmap(appWindow.Globals.IconLocation + "add.ico");
                this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				// Add starts the wide-button block at 210. The last record button ends at 174 plus
				// 30, which is 204, so there is a 6-pixel gap.
				this.cmdAdd.Location = new System.Drawing.Point(210, 8);
				this.cmdAdd.Name = "cmdAdd";
                this.cmdAdd.Size = new System.Drawing.Size(73, 40);
				this.cmdAdd.TabIndex = 23;
				this.cmdAdd.Text = ResourceHandler.GetValue("SiteDetails.Add",Globals.GetInstance().Culture);
                this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
                this.cmdAdd.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdLast
				//
				this.cmdLast.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdLast.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				// The four record-movement buttons carry only images. No Text is assigned to any
				// of them, so their TextAlign settings have no visible effect.
				this.cmdLast.Image = new Bitmap(appWindow.Globals.IconLocation + "lastrecord.jpg");
                this.cmdLast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.cmdLast.Location = new System.Drawing.Point(174, 8);
				this.cmdLast.Name = "cmdLast";
				// The record buttons are 30x41, narrower and one pixel taller than the 73x40
				// action buttons.
				this.cmdLast.Size = new System.Drawing.Size(30, 41);
				this.cmdLast.TabIndex = 22;
                this.cmdLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.cmdLast.Click += new System.EventHandler(this.CmdLastClick);
                this.cmdLast.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdNext
				//
				this.cmdNext.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdNext.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				this.cmdNext.Image = new Bitmap(appWindow.Globals.IconLocation + "nextrecord.jpg");
                this.cmdNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
				// Next at 144 is Previous's 114 plus 30, and Last at 174 is 144 plus 30. The three
				// buttons touch edge to edge.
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
				this.cmdFirst.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				this.cmdFirst.Image = new Bitmap(appWindow.Globals.IconLocation + "firstrecord.jpg");
                this.cmdFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
				// First sits at 87, just right of Back, which spans 8 to 81.
				this.cmdFirst.Location = new System.Drawing.Point(87, 8);
				this.cmdFirst.Name = "cmdFirst";
				this.cmdFirst.Size = new System.Drawing.Size(30, 41);
				// The TabIndex values 19 to 22 for First, Previous, Next and Last follow their
				// left-to-right order, even though they were added to the panel in a different
				// order.
				this.cmdFirst.TabIndex = 19;
                this.cmdFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.cmdFirst.Click += new System.EventHandler(this.CmdFirstClick);
                this.cmdFirst.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				//
				// cmdPrevious
				//
				this.cmdPrevious.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdPrevious.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
				this.cmdPrevious.Image = new Bitmap(appWindow.Globals.IconLocation + "previousrecord.jpg");
				this.cmdPrevious.Location = new System.Drawing.Point(114, 8);
				this.cmdPrevious.Name = "cmdPrevious";
				this.cmdPrevious.Size = new System.Drawing.Size(30, 41);
				this.cmdPrevious.TabIndex = 20;
				this.cmdPrevious.Click += new System.EventHandler(this.CmdPreviousClick);
                this.cmdPrevious.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                //
                // cmdShift
                //
                this.cmdShift.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdShift.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                            (float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.cmdShift.Image = new Bitmap(appWindow.Globals.IconLocation + "Shift.jpg");
                this.cmdShift.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                // Shift sits at 590, which is Clear's 514 plus 76. It is 78 pixels wide, slightly
                // wider than the other action buttons, to fit its caption.
                this.cmdShift.Location = new System.Drawing.Point(590, 8);
                this.cmdShift.Name = "cmdShift";
                this.cmdShift.Size = new System.Drawing.Size(78, 40);
                this.cmdShift.TabIndex = 28;
                this.cmdShift.Text = ResourceHandler.GetValue("SiteDetails.ShiftDriver", Globals.GetInstance().Culture);
                this.cmdShift.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdShift.Click += new System.EventHandler(this.CmdShiftClick);
                this.cmdShift.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // The Shift button is built and wired but starts hidden, and nothing in this
                // constructor sets it visible.
                this.cmdShift.Visible = false;
				//
				// pnlContent
				//
                this.pnlContent.Controls.Clear();
                // The content panel is cleared first, so the tab control becomes its only child.
                this.pnlContent.Controls.Add(this.tbcSite);
				//
				// tbcSite
				//
				this.tbcSite.Controls.Add(this.tbGeneral);
				this.tbcSite.Controls.Add(this.tbAssignedDrvs);
				this.tbcSite.Controls.Add(this.tbAssignedVchls);
				this.tbcSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
				// The tab control is 856x550 and starts 8 pixels down in the content panel. Each
				// page inside is 848x523 at (4, 25): 4 pixels of border on each side and a
				// 25-pixel header strip, with 2 pixels left at the bottom.
				this.tbcSite.Location = new System.Drawing.Point(0, 8);
				this.tbcSite.Name = "tbcSite";
				// SelectedIndex is set before the SelectedIndexChanged handler is attached on the
				// next lines. Choosing the first page here therefore does not run
				// TbcSiteSelectedIndexChanged during construction.
				this.tbcSite.SelectedIndex = 0;
				this.tbcSite.Size = new System.Drawing.Size(856, 550);
				this.tbcSite.TabIndex = 110;
				// TbcSiteSelectedIndexChanged runs on every later page switch, whether the user or
				// code changes SelectedIndex.
				this.tbcSite.SelectedIndexChanged += new System.EventHandler(this.TbcSiteSelectedIndexChanged);
                this.tbcSite.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// tbGeneral
				//
				this.tbGeneral.Controls.Add(this.grpbxContact);
				this.tbGeneral.Controls.Add(this.grpbxWorkingDay);
				this.tbGeneral.Controls.Add(this.grpbxGeneral);
				this.tbGeneral.Location = new System.Drawing.Point(4, 25);
				this.tbGeneral.Name = "tbGeneral";
				this.tbGeneral.Size = new System.Drawing.Size(848, 523);
				this.tbGeneral.TabIndex = 0;
				// Page captions come from the same SiteDetails resource keys as the rest of the
				// screen, looked up for the culture in Globals.
				this.tbGeneral.Text = ResourceHandler.GetValue("SiteDetails.GeneralTab",Globals.GetInstance().Culture);
				this.tbGeneral.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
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
				// The contact group spans x 240 to 840 and y 216 to 520, inside the page's
				// 523-pixel height. It starts 8 pixels right of the working-day group, which ends
				// at x 232.
				this.grpbxContact.Location = new System.Drawing.Point(240, 216);
				this.grpbxContact.Name = "grpbxContact";
				this.grpbxContact.Size = new System.Drawing.Size(600, 304);
				this.grpbxContact.TabIndex = 2;
				// Group boxes are not tab stops themselves. Focus moves straight to the first
				// child control by TabIndex.
				this.grpbxContact.TabStop = false;
				this.grpbxContact.Text = ResourceHandler.GetValue("SiteDetails.ContactGroup",Globals.GetInstance().Culture);
				this.grpbxContact.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));					
                this.grpbxContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtContact
				//
				this.txtContact.Location = new System.Drawing.Point(213, 274);
				this.txtContact.Name = "txtContact";
				this.txtContact.Size = new System.Drawing.Size(379, 22);
				this.txtContact.TabIndex = 17;
				this.txtContact.Text = "";
                // MaxLength limits only what the user types or pastes. Text assigned from code is
                // not cut to 40 characters.
                this.txtContact.MaxLength = 40;
				this.txtContact.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.txtContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtFax
				//
                this.txtFax.Location = new System.Drawing.Point(415, 224);
				this.txtFax.Name = "txtFax";
				this.txtFax.Size = new System.Drawing.Size(177, 22);
				this.txtFax.TabIndex = 16;
				this.txtFax.Text = "";
                this.txtFax.MaxLength = 35;
                this.txtFax.MaxLength = 35;
				this.txtFax.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.txtFax.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtTelephone
				//
                this.txtTelephone.Location = new System.Drawing.Point(213, 224);
				this.txtTelephone.Name = "txtTelephone";
				this.txtTelephone.Size = new System.Drawing.Size(177, 22);
				this.txtTelephone.TabIndex = 15;
				this.txtTelephone.Text = "";
                this.txtTelephone.MaxLength = 35;
				this.txtTelephone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.txtTelephone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtEMail
				//
				this.txtEMail.Location = new System.Drawing.Point(213, 169);
				this.txtEMail.Name = "txtEMail";
				this.txtEMail.Size = new System.Drawing.Size(379, 22);
				this.txtEMail.TabIndex = 14;
				this.txtEMail.Text = "";
                this.txtEMail.MaxLength = 255;
				this.txtEMail.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
                this.txtEMail.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtLocation
				//
                this.txtLocation.Location = new System.Drawing.Point(408, 123);
				this.txtLocation.Name = "txtLocation";
				this.txtLocation.Size = new System.Drawing.Size(184, 22);
				this.txtLocation.TabIndex = 13;
				this.txtLocation.Text = "";
                this.txtLocation.MaxLength = 35;
				this.txtLocation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.txtLocation.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtPostalCode
				//
				this.txtPostalCode.Location = new System.Drawing.Point(213, 123);
				this.txtPostalCode.Name = "txtPostalCode";
				this.txtPostalCode.Size = new System.Drawing.Size(177, 22);
				this.txtPostalCode.TabIndex = 12;
				this.txtPostalCode.Text = "";
                // The postal code allows at most 10 typed characters, the tightest limit on the
                // screen.
                this.txtPostalCode.MaxLength = 10;
				this.txtPostalCode.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
                this.txtPostalCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtAddress2
				//
				this.txtAddress2.Location = new System.Drawing.Point(213, 76);
				this.txtAddress2.Name = "txtAddress2";
				this.txtAddress2.Size = new System.Drawing.Size(379, 22);
				this.txtAddress2.TabIndex = 11;
				this.txtAddress2.Text = "";
                this.txtAddress2.MaxLength = 40;
				this.txtAddress2.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.txtAddress2.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtAddress1
				//
				this.txtAddress1.Location = new System.Drawing.Point(213, 35);
				this.txtAddress1.Name = "txtAddress1";
				this.txtAddress1.Size = new System.Drawing.Size(379, 22);
				this.txtAddress1.TabIndex = 10;
				this.txtAddress1.Text = "";
                this.txtAddress1.MaxLength = 40;
				this.txtAddress1.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.txtAddress1.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblContact
				//
				this.lblContact.Location = new System.Drawing.Point(12, 274);
				this.lblContact.Name = "lblContact";
				this.lblContact.Size = new System.Drawing.Size(176, 24);
				this.lblContact.TabIndex = 5;
				this.lblContact.Text = ResourceHandler.GetValue("SiteDetails.Contact",Globals.GetInstance().Culture);
				this.lblContact.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.lblContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblTelephone
				//
                this.lblTelephone.Location = new System.Drawing.Point(12, 224);
				this.lblTelephone.Name = "lblTelephone";
				this.lblTelephone.Size = new System.Drawing.Size(176, 24);
				this.lblTelephone.TabIndex = 4;
				// One label with the TelephoneFax key captions both the telephone box and the fax
				// box on its row.
				this.lblTelephone.Text = ResourceHandler.GetValue("SiteDetails.TelephoneFax",Globals.GetInstance().Culture);
				this.lblTelephone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.lblTelephone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblEMail
				//
				this.lblEMail.Location = new System.Drawing.Point(12, 169);
				this.lblEMail.Name = "lblEMail";
				this.lblEMail.Size = new System.Drawing.Size(176, 24);
				this.lblEMail.TabIndex = 3;
				this.lblEMail.Text = ResourceHandler.GetValue("SiteDetails.Email",Globals.GetInstance().Culture);
				this.lblEMail.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
                this.lblEMail.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblPostalCode
				//
				this.lblPostalCode.Location = new System.Drawing.Point(12, 123);
				this.lblPostalCode.Name = "lblPostalCode";
				// This label is 200x38, larger than its 176x24 siblings, because it captions both
				// Postal Code and Location. Starting at x 12, it ends at 212, one pixel before the
				// text box at 213.
				this.lblPostalCode.Size = new System.Drawing.Size(200, 38);
				this.lblPostalCode.TabIndex = 2;
				this.lblPostalCode.Text = ResourceHandler.GetValue("SiteDetails.PostalCodeLocation",Globals.GetInstance().Culture);
				this.lblPostalCode.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
                this.lblPostalCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblAddress2
				//
				this.lblAddress2.Location = new System.Drawing.Point(12, 76);
				this.lblAddress2.Name = "lblAddress2";
				this.lblAddress2.Size = new System.Drawing.Size(176, 24);
				this.lblAddress2.TabIndex = 1;
				this.lblAddress2.Text = ResourceHandler.GetValue("SiteDetails.Address2",Globals.GetInstance().Culture);
				this.lblAddress2.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.lblAddress2.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblAddress1
				//
				this.lblAddress1.Location = new System.Drawing.Point(12, 35);
				this.lblAddress1.Name = "lblAddress1";
				this.lblAddress1.Size = new System.Drawing.Size(176, 24);
				this.lblAddress1.TabIndex = 0;
				this.lblAddress1.Text = ResourceHandler.GetValue("SiteDetails.Address1",Globals.GetInstance().Culture);
				this.lblAddress1.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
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
				// The working-day group spans x 8 to 232 and has the same y 216 and height 304 as
				// the contact group, so the two sit side by side.
				this.grpbxWorkingDay.Location = new System.Drawing.Point(8, 216);
				this.grpbxWorkingDay.Name = "grpbxWorkingDay";
				this.grpbxWorkingDay.Size = new System.Drawing.Size(224, 304);
				this.grpbxWorkingDay.TabIndex = 1;
				this.grpbxWorkingDay.TabStop = false;
				this.grpbxWorkingDay.Text = ResourceHandler.GetValue("SiteDetails.WorkingDayGroup",Globals.GetInstance().Culture);
				this.grpbxWorkingDay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.grpbxWorkingDay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// chkSunday
				//
				this.chkSunday.Location = new System.Drawing.Point(32, 274);
				this.chkSunday.Name = "chkSunday";
				this.chkSunday.Size = new System.Drawing.Size(160, 24);
				this.chkSunday.TabIndex = 9;
				this.chkSunday.Text = ResourceHandler.GetValue("SiteDetails.Sunday",Globals.GetInstance().Culture);
				this.chkSunday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.chkSunday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// chkSaturday
				//
				this.chkSaturday.Location = new System.Drawing.Point(32, 234);
				this.chkSaturday.Name = "chkSaturday";
				this.chkSaturday.Size = new System.Drawing.Size(160, 24);
				this.chkSaturday.TabIndex = 8;
				this.chkSaturday.Text = ResourceHandler.GetValue("SiteDetails.Saturday",Globals.GetInstance().Culture);
				this.chkSaturday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.chkSaturday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// chkFriday
				//
				this.chkFriday.Location = new System.Drawing.Point(32, 194);
				this.chkFriday.Name = "chkFriday";
				this.chkFriday.Size = new System.Drawing.Size(160, 24);
				this.chkFriday.TabIndex = 7;
				this.chkFriday.Text = ResourceHandler.GetValue("SiteDetails.Friday",Globals.GetInstance().Culture);
				this.chkFriday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.chkFriday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// chkThursday
				//
				this.chkThursday.Location = new System.Drawing.Point(32, 159);
				this.chkThursday.Name = "chkThursday";
				this.chkThursday.Size = new System.Drawing.Size(160, 24);
				this.chkThursday.TabIndex = 6;
				this.chkThursday.Text = ResourceHandler.GetValue("SiteDetails.Thursday",Globals.GetInstance().Culture);
				this.chkThursday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
                this.chkThursday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// chkWednesday
				//
				this.chkWednesday.Location = new System.Drawing.Point(32, 117);
				this.chkWednesday.Name = "chkWednesday";
				this.chkWednesday.Size = new System.Drawing.Size(160, 24);
				this.chkWednesday.TabIndex = 5;
				this.chkWednesday.Text = ResourceHandler.GetValue("SiteDetails.Wednesday",Globals.GetInstance().Culture);
				this.chkWednesday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.chkWednesday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// chkTuesday
				//
				this.chkTuesday.Location = new System.Drawing.Point(32, 74);
				this.chkTuesday.Name = "chkTuesday";
				this.chkTuesday.Size = new System.Drawing.Size(160, 24);
				this.chkTuesday.TabIndex = 4;
				this.chkTuesday.Text = ResourceHandler.GetValue("SiteDetails.Tuesday",Globals.GetInstance().Culture);
				this.chkTuesday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.chkTuesday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// chkMonday
				//
				this.chkMonday.Location = new System.Drawing.Point(32, 35);
				this.chkMonday.Name = "chkMonday";
				this.chkMonday.Size = new System.Drawing.Size(160, 24);
				this.chkMonday.TabIndex = 3;
				this.chkMonday.Text = ResourceHandler.GetValue("SiteDetails.Monday",Globals.GetInstance().Culture);
				this.chkMonday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.chkMonday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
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
				this.grpbxGeneral.Size = new System.Drawing.Size(832, 192);
				this.grpbxGeneral.TabIndex = 0;
				this.grpbxGeneral.TabStop = false;
				this.grpbxGeneral.Text = ResourceHandler.GetValue("SiteDetails.GeneralGroup",Globals.GetInstance().Culture);
				this.grpbxGeneral.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
                this.grpbxGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtComments
				//
				this.txtComments.Location = new System.Drawing.Point(16, 120);
				// Comments is the only multi-line box. It is 56 pixels tall with a vertical scroll
				// bar and spans x 16 to 824 within the 832-wide group.
				this.txtComments.Multiline = true;
				this.txtComments.Name = "txtComments";
				this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				this.txtComments.Size = new System.Drawing.Size(808, 56);
				this.txtComments.TabIndex = 2;
				this.txtComments.Text = "";
                // Comments accepts up to 255 typed characters, the same limit as e-mail.
                this.txtComments.MaxLength = 255;
				this.txtComments.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.txtComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtName
				//
				this.txtName.Location = new System.Drawing.Point(208, 60);
				this.txtName.Name = "txtName";
				this.txtName.Size = new System.Drawing.Size(216, 22);
				this.txtName.TabIndex = 1;
				this.txtName.Text = "";
                // Name and Reference both allow 35 typed characters and sit 32 pixels apart, at y
                // 28 and 60.
                this.txtName.MaxLength = 35;
				this.txtName.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.txtName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// txtReference
				//
				this.txtReference.Location = new System.Drawing.Point(208, 28);
				this.txtReference.Name = "txtReference";
				this.txtReference.Size = new System.Drawing.Size(216, 22);
				this.txtReference.TabIndex = 0;
				this.txtReference.Text = "";
                this.txtReference.MaxLength = 35;
				this.txtReference.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.txtReference.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblComments
				//
				this.lblComments.Location = new System.Drawing.Point(24, 96);
				this.lblComments.Name = "lblComments";
				this.lblComments.Size = new System.Drawing.Size(160, 24);
				this.lblComments.TabIndex = 2;
				this.lblComments.Text = ResourceHandler.GetValue("SiteDetails.Comments",Globals.GetInstance().Culture);
				this.lblComments.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.lblComments.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblName
				//
				this.lblName.Location = new System.Drawing.Point(24, 64);
				this.lblName.Name = "lblName";
				this.lblName.Size = new System.Drawing.Size(160, 24);
				this.lblName.TabIndex = 1;
				this.lblName.Text = ResourceHandler.GetValue("SiteDetails.Name",Globals.GetInstance().Culture);
				this.lblName.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.lblName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// lblReference
				//
				this.lblReference.Location = new System.Drawing.Point(24, 32);
				this.lblReference.Name = "lblReference";
				this.lblReference.Size = new System.Drawing.Size(160, 24);
				this.lblReference.TabIndex = 0;
				this.lblReference.Text = ResourceHandler.GetValue("SiteDetails.Reference",Globals.GetInstance().Culture);
				this.lblReference.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.lblReference.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// tbAssignedDrvs
				//
                this.tbAssignedDrvs.Controls.Add(this.dbgrdAssignedDrivers);
				this.tbAssignedDrvs.Location = new System.Drawing.Point(4, 25);
				this.tbAssignedDrvs.Name = "tbAssignedDrvs";
				this.tbAssignedDrvs.Size = new System.Drawing.Size(848, 523);
				this.tbAssignedDrvs.TabIndex = 1;
				this.tbAssignedDrvs.Text = ResourceHandler.GetValue("SiteDetails.AssignedDriversTab",Globals.GetInstance().Culture);
				// Only the General page starts selected. Both grid pages are marked not visible
				// here.
				this.tbAssignedDrvs.Visible = false;
				this.tbAssignedDrvs.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));		
                this.tbAssignedDrvs.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// dbgrdAssignedDrivers
				//
				this.dbgrdAssignedDrivers.CaptionVisible = false;
				// DataMember names a table, but the constructor assigns no DataSource. The grid
				// shows nothing until a data source that holds a table with this name is attached.
				this.dbgrdAssignedDrivers.DataMember = "Assigned_Drivers";
				this.dbgrdAssignedDrivers.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdAssignedDrivers.Location = new System.Drawing.Point(8, 8);
				this.dbgrdAssignedDrivers.Name = "dbgrdAssignedDrivers";
                this.dbgrdAssignedDrivers.Size = new System.Drawing.Size(832, 480);
				this.dbgrdAssignedDrivers.TabIndex = 28;
				this.dbgrdAssignedDrivers.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.dbgrdAssignedDrivers.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // The empty area of the grid takes the panel background colour from Globals
                // instead of the grid's default.
                this.dbgrdAssignedDrivers.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
				//
				// tbAssignedVchls
				//
				this.tbAssignedVchls.Controls.Add(this.dbgrdAssignedVehicles);
				this.tbAssignedVchls.Location = new System.Drawing.Point(4, 25);
				this.tbAssignedVchls.Name = "tbAssignedVchls";
				this.tbAssignedVchls.Size = new System.Drawing.Size(848, 523);
				this.tbAssignedVchls.TabIndex = 2;
				this.tbAssignedVchls.Text = ResourceHandler.GetValue("SiteDetails.AssignedVehiclesTab",Globals.GetInstance().Culture);
				this.tbAssignedVchls.Visible = false;
				this.tbAssignedVchls.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
                this.tbAssignedVchls.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				//
				// dbgrdAssignedVehicles
				//
				this.dbgrdAssignedVehicles.CaptionVisible = false;
				// The vehicles grid mirrors the drivers grid in position, size and styling. Only
				// its DataMember, Assigned_Vehicles, and its TabIndex differ.
				this.dbgrdAssignedVehicles.DataMember = "Assigned_Vehicles";
				this.dbgrdAssignedVehicles.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdAssignedVehicles.Location = new System.Drawing.Point(8, 8);
				this.dbgrdAssignedVehicles.Name = "dbgrdAssignedVehicles";
                this.dbgrdAssignedVehicles.Size = new System.Drawing.Size(832, 480);
				this.dbgrdAssignedVehicles.TabIndex = 29;
				this.dbgrdAssignedVehicles.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
							(float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));	
                this.dbgrdAssignedVehicles.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.dbgrdAssignedVehicles.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
				//
				// pnlCountryIdentifier
				//
                this.pnlCountryIdentifier.Controls.Clear();
                // The identifier panel is cleared just before, then receives only the site combo
                // and its label.
                this.pnlCountryIdentifier.Controls.Add(this.cboSite);
                this.pnlCountryIdentifier.Controls.Add(this.lblSite);

                // The site combo is created disabled, so the user cannot pick a site from it at
                // this point.
                this.cboSite.Enabled = false;
                this.cboSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                        (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
                this.cboSite.Name = "cboSite";
                // The label runs from x 453 to 522, where the combo begins, and its text is
                // right-aligned. The caption therefore ends against the combo.
                this.cboSite.Location = new System.Drawing.Point(522, 10);
                this.cboSite.Size = new System.Drawing.Size(132, 24);
                this.cboSite.TabIndex = 1;
                // MaxLength 50 limits what can be typed into the combo's edit portion.
                this.cboSite.MaxLength = 50;
                this.lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                        (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
                this.lblSite.Name = "lblSite";
                this.lblSite.Location = new System.Drawing.Point(453, 13);
                this.lblSite.Size = new System.Drawing.Size(69, 17);
                this.lblSite.TabIndex = 0;
                // The caption is looked up under a DriverDetails key, not a SiteDetails key.
                this.lblSite.Text = ResourceHandler.GetValue("DriverDetails.Site",Globals.GetInstance().Culture);
                this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

				//
				// UISiteDetails
				//
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(1028, 725);
				this.Name = "UISiteDetails";
				this.Text = "KISCAN";
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				// ResumeLayout(false) lifts each suspension without forcing an immediate layout
				// pass. The panels lay out again at their next natural layout event.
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
				// The form is resumed last, matching its SuspendLayout call, which came last at
				// the start.
				this.ResumeLayout(false);
				// SetButtons runs only after every button exists and layout has resumed, so it can
				// change buttons that are already fully built.
				this.SetButtons();
                // m_bResult is reset here after the setup, whatever its initializer left.
                this.m_bResult = false;
                //Assign necessary Delegates
				inAppWindow.CallbackListener=new CallbackDelegate(this.ReceiveCallback);
                inAppWindow.ResultListener = new ResultDelegate(this.ResultedCallback);
                // Tooltips are attached only when the Hint setting converts to true. If it is
                // false, the ToolTip field stays unused.
                bool bToolTip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (bToolTip)
                    this.SetToolTip();
                // Focus succeeds only if the text box can receive focus at this moment. Its bool
                // result is not checked.
                txtReference.Focus();
                // ShowButtons runs after SetButtons and the delegate hookup, as the last
                // button-related step.
                this.ShowButtons();
                // The help topic for this screen is stored globally under the MSD key, so the
                // shared help lookup opens the page for this screen.
                Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["MSD"]);
            }
			catch(Exception exp)
			{
				// The user sees one localized generic error, and the constructor then returns
				// normally. The caller gets an instance whose controls may be partly built, whose
				// layout may still be suspended and whose callbacks may not be wired.
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Only the exception message is logged, under the constructor's name, so the stack
				// trace and inner exceptions are lost.
				Logger.GetInstance().Log("Error : " + exp.Message, "UISiteDetails", "UISiteDetails");
			}
		}
    

    }
}
