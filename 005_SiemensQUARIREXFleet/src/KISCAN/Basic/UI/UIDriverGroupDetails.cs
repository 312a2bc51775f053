/*
 * Builds a driver group editing screen, then moves its controls into panels the main window
 * supplies, so the host shows them rather than this form's own panels. A DataSet of driver groups
 * is browsed through the index m_iCurRec. Show copies that row into the code and description boxes
 * and reloads two tables, available and assigned drivers, through BOMasterData; these back the two
 * list boxes, and the picklist buttons move rows between them. The string Globals.CurrentOperation
 * ("Add", "Modify", "DoubleClick", "SaveOnAdd", "SaveOnModify") decides which buttons SetButtons
 * enables and how save, clear, back and navigation behave. Change checks compare the text boxes
 * with values captured by Show and SaveScreenValues, plus the intLstBoxUpdated flag. Saves and
 * deletes go through the business object, whose status codes choose the follow-up, including
 * reloading the list after a concurrency conflict.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This class is to provide the user with the right to Edit / View / Delete Driver Group details
    /// </summary>
    public class UIDriverGroupDetails : System.Windows.Forms.Form
    {
        #region internal variables
        /// <summary>
        /// The controls from here to pnlCommon are all created in the constructor. The picklist
        /// buttons, the two list boxes, the labels and the group box end up in the host content
        /// panel, and the command buttons end up in the host navigation panel.
        /// </summary>
        private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Button cmdRemDrv;
		private System.Windows.Forms.Button cmdAddDrv;
		private System.Windows.Forms.Button cmdRemAllDrv;
		private System.Windows.Forms.Button cmdAddAllDrv;
		private System.Windows.Forms.Label lblAddedDrvs;
		private System.Windows.Forms.Label lblRemDrvs;
		private System.Windows.Forms.ListBox lstAddedDrvs;
		private System.Windows.Forms.ListBox lstAvailableDrvs;
        /// <summary>
        /// The group box holds the code and description text boxes and their labels, so moving it
        /// into the host panel moves all four with it.
        /// </summary>
        public System.Windows.Forms.GroupBox grpbxCommon;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.Label lblGrpDesc;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.Label lblGrpCode;
        private System.Windows.Forms.Panel pnlBtns;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdLastRec;
        private System.Windows.Forms.Button cmdNextRec;
        private System.Windows.Forms.Button cmdPrevRec;
        private System.Windows.Forms.Button cmdFstRec;
        private System.Windows.Forms.Button cmdClear;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdModify;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Panel pnlCommon;
        #endregion

        #region public variables
        /// <summary>
        /// These keep the host panels given to the constructor. They are passed on by ref whenever
        /// UIDriverGroupList is built, so the list screen takes over the same panels.
        /// </summary>
        public System.Windows.Forms.Panel m_panelContent;
        public System.Windows.Forms.Panel m_panelContentNavBar;
        public System.Windows.Forms.Panel m_panelCountryIdentifier;
        #endregion
        //Primitive Objects
        DataColumn dCol;
        /// <summary>
        /// dCol and dColIndex are scratch values used only by Show to find the Code and Description
        /// columns by name and read them by ordinal.
        /// </summary>
        long dColIndex;
        /// <summary>
        /// This first MainWindow instance serves the bitmap loading in the constructor, which reads
        /// IconLocation from its Globals; it is replaced by the host window near the end of the
        /// constructor, and every handler after that uses the host's Globals.
        /// </summary>
        MainWindow m_appWindow = new MainWindow();
        /// <summary>
        /// Index of the shown row in the KT_DRIVER_CONFIG_GROUP table. Navigation keeps it between
        /// 0 and Rows.Count - 1. After a delete or a reload it is clamped to the last row, and a
        /// value of -1 means no rows are left, which sends the user back to the list screen.
        /// </summary>
        int m_iCurRec = 0;
        /// <summary>
        /// Set to 0 when save validation fails and to 1 once the code, description and duplicate
        /// checks pass.
        /// </summary>
        int m_iSaveNow = 0;
        bool m_bResult = false;
        /// <summary>
        /// Scratch result shared by CheckForChanges and CheckIfModifyDone: 1 means a change was
        /// found and 0 means none.
        /// </summary>
        int m_iChangesMade = 0;
        /// <summary>
        /// Baseline code for change detection and the duplicate check. Show and SaveScreenValues
        /// store it uppercased, and InitForAddChanges resets it to an empty string.
        /// </summary>
        string m_strCode = "";
        /// <summary>
        /// Baseline description. Show stores it trimmed, and SaveScreenValues stores the raw text.
        /// </summary>
        string m_strDesc = "";
       
        //Boolean variables to check for Tool Tip changes
        private bool m_bShowTooltip = true;

        //flag used to check for save event
        bool m_bSaveSuccess = false;
        //flag set when a save requested during navigation did not succeed
        bool m_bStayOnRecord = false;

        //flag used to check for unsaved changes
        private static bool m_bDirty = false;

        //Private objects
        DataSet m_dsDrvGrpDetails = null;        //Holds the DataSet for the classes
        /// <summary>
        /// The business object behind all group data: it reads the group list, fills the available
        /// and assigned driver tables, runs the duplicate and assignment checks, and saves, updates
        /// or deletes groups.
        /// </summary>
        BOMasterData m_DrvGrpDetailsBO;         //Holds the BO obj
        /// <summary>
        /// CmdSaveClick rebuilds this object on each save attempt. After SaveDriverGroup returns 0,
        /// its DrvGrpID is copied into Globals.DriverGrpID.
        /// </summary>
        VODriverGroup m_DrvGrpVO;
        /// <summary>
        /// Nothing is ever added to this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// This tooltip is filled in only when the Hint setting is true.
        /// </summary>
        private System.Windows.Forms.ToolTip m_toolTipDrvGrpDetials = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// Set by the concurrency outcomes of save and delete. At the end of CmdSaveClick it forces
        /// a reload into view mode. FetchNewTimeStamp and FetchNewTimeStamp_1 both reset it to
        /// false.
        /// </summary>
        bool blnTimeStampError = false;
        /// <summary>
        /// Reused for every timestamp read; it is cleared before each fetch.
        /// </summary>
        private DataSet DsTimestamp = new DataSet();
        /// <summary>
        /// Used here only to read the driver group timestamp.
        /// </summary>
        private DBMaster m_DBMaster = new DBMaster();
        /// <summary>
        /// 0 while an Add or Modify session still has unsaved work, and 1 after a successful save
        /// (or after the Modify -205 outcome). The Add and Modify buttons reset it to 0. While it
        /// is 1, Back and navigation skip the unsaved-changes prompt, and CmdSaveClick skips
        /// writing but still reloads.
        /// </summary>
        private int m_iPageSaved = 0;
        /// <summary>
        /// Table KT_DRIVER_CONFIG_GROUP behind the left list, with at least Name and kf_drv_code.
        /// FillAvailableDrvrs fills it, or a picklist handler creates it with four columns when it
        /// has no table yet.
        /// </summary>
        private DataSet AvailableDrvs = new DataSet();
        /// <summary>
        /// Table KT_DRIVER_CONFIG_GROUP behind the right list. It is the driver set handed to
        /// SaveDriverGroup and UpdateDriverGroup, so the picklist state at save time is what gets
        /// written.
        /// </summary>
        private DataSet AssignedDrvs = new DataSet();
        /// <summary>
        /// Set to 1 by every picklist move, and both change checks treat 1 as a change. It goes
        /// back to 0 after the navigation prompt is handled and after a timestamp-error reload in
        /// CmdSaveClick.
        /// </summary>
        int intLstBoxUpdated = 0;
        #region Constructor, Destructor
        /// <summary>
        /// Constructor of the class. Initialises all the primitive objects
        /// </summary>
        /// <param name="inAppWindow">Application window object</param>
        /// <param name="inPanelContent">Content panel</param>
        /// <param name="inPanelContentNavigation">Navigation panel</param>
        /// <param name="inPanelCountryIdentifier">Country identifier panel</param>
        public UIDriverGroupDetails(MainWindow inAppWindow, ref Panel inPanelContent,
            ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
        {
            // The main window calls ReceiveCallback before leaving this screen. It returns cmdSave
            // when the user chooses to keep pending changes, and null otherwise.
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
            // ResultedCallback reports m_bResult, which is set to true after a save succeeds. Each
            // save attempt sets it back to false first.
            inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);
            // Business object, empty DataSet and value object exist before any handler can run.
            // Show later replaces m_dsDrvGrpDetails with the DataSet the caller passes in.
            m_DrvGrpDetailsBO = new BOMasterData();
            m_dsDrvGrpDetails = new DataSet();
            m_DrvGrpVO = new VODriverGroup();

            //Create the controls
            pnlContent = new Panel();
            // All controls are created before any properties are set, because the containers below
            // add them to their Controls collections.
            cmdRemDrv = new Button();
            cmdAddDrv = new Button();
            cmdRemAllDrv = new Button();
            cmdAddAllDrv = new Button();
            lblAddedDrvs = new Label();
            lblRemDrvs = new Label();
            lstAddedDrvs = new ListBox();
            lstAvailableDrvs = new ListBox();
            grpbxCommon = new GroupBox();
            txtDesc = new TextBox();
            lblGrpDesc = new Label();
            txtCode = new TextBox();
            lblGrpCode = new Label();
            pnlBtns = new Panel();
            cmdDelete = new Button();
            cmdLastRec = new Button();
            cmdNextRec = new Button();
            cmdPrevRec = new Button();
            cmdFstRec = new Button();
            cmdClear = new Button();
            cmdSave = new Button();
            cmdModify = new Button();
            cmdAdd = new Button();
            cmdBack = new Button();
            pnlCommon = new Panel();
            // Layout is suspended on each container while properties are set and resumed together
            // after the form is assembled, so the many property changes do not each trigger a
            // layout pass.
            pnlContent.SuspendLayout();
            grpbxCommon.SuspendLayout();
            pnlBtns.SuspendLayout();
            this.SuspendLayout();

            //pnlContent
            pnlContent.Controls.Add(cmdRemDrv);
            // These additions to pnlContent are later undone when the same controls are added to
            // the host content panel.
            pnlContent.Controls.Add(cmdAddDrv);
            pnlContent.Controls.Add(cmdRemAllDrv);
            pnlContent.Controls.Add(cmdAddAllDrv);
            pnlContent.Controls.Add(lblAddedDrvs);
            pnlContent.Controls.Add(lblRemDrvs);
            pnlContent.Controls.Add(lstAddedDrvs);
            pnlContent.Controls.Add(lstAvailableDrvs);
            pnlContent.Controls.Add(grpbxCommon);
            pnlContent.Location = new Point(0, 144);
            pnlContent.Name = "pnlContent";
            pnlContent.Size = new Size(912, 464);
            pnlContent.TabIndex = 6;

            //cmdRemDrv
            cmdRemDrv.Font = new Font("Arial", 12.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // The four picklist buttons form a column between the two lists: ">" at y 264, ">>" at
            // 304, "<" at 352 and "<<" at 392, all 64 by 32.
            cmdRemDrv.Location = new Point(299, 352);
            cmdRemDrv.Name = "cmdRemDrv";
            cmdRemDrv.Size = new Size(64, 32);
            cmdRemDrv.TabIndex = 29;
            cmdRemDrv.Text = "<";
            // "<" moves the selected assigned driver back to the available list.
            cmdRemDrv.Click += new EventHandler(cmdRemDrvClick);

            //cmdAddDrv
            cmdAddDrv.Font = new Font("Arial", 12.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            cmdAddDrv.Location = new Point(299, 264);
            cmdAddDrv.Name = "cmdAddDrv";
            cmdAddDrv.Size = new Size(64, 32);
            cmdAddDrv.TabIndex = 28;
            cmdAddDrv.Text = ">";
            // ">" moves the selected available driver into the assigned list.
            cmdAddDrv.Click += new EventHandler(cmdAddDrvClick);

            //cmdRemAllDrv
            cmdRemAllDrv.Font = new Font("Arial", 12.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            cmdRemAllDrv.Location = new Point(299, 392);
            cmdRemAllDrv.Name = "cmdRemAllDrv";
            cmdRemAllDrv.Size = new Size(64, 32);
            cmdRemAllDrv.TabIndex = 27;
            cmdRemAllDrv.Text = "<<";
            // "<<" moves every assigned driver back to the available list.
            cmdRemAllDrv.Click += new EventHandler(cmdRemAllDrvClick);

            //cmdAddAllDrv
            cmdAddAllDrv.Font = new Font("Arial", 12.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            cmdAddAllDrv.Location = new Point(299, 304);
            cmdAddAllDrv.Name = "cmdAddAllDrv";
            cmdAddAllDrv.Size = new Size(64, 32);
            cmdAddAllDrv.TabIndex = 26;
            cmdAddAllDrv.Text = " >>";
            // ">>" moves every available driver into the assigned list.
            cmdAddAllDrv.Click += new EventHandler(cmdAddAllDrvClick);

            //lblAddedDrvs
            lblAddedDrvs.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblAddedDrvs.Location = new Point(400, 216);
            lblAddedDrvs.Name = "lblAddedDrvs";
            lblAddedDrvs.Size = new Size(200, 24);
            lblAddedDrvs.TabIndex = 17;
            // Visible texts are looked up by resource key for the current culture instead of being
            // fixed strings.
            lblAddedDrvs.Text = ResourceHandler.GetValue("DriverGrpDetails.AssDrvs", Globals.GetInstance().Culture);

            //lblRemDrvs
            lblRemDrvs.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblRemDrvs.Location = new Point(56, 216);
            lblRemDrvs.Name = "lblRemDrvs";
            lblRemDrvs.Size = new Size(200, 24);
            lblRemDrvs.TabIndex = 16;
            lblRemDrvs.Text = ResourceHandler.GetValue("DriverGrpDetails.AvailableDrivers", Globals.GetInstance().Culture);

            //lstAddedDrvs
            lstAddedDrvs.Location = new Point(400, 256);
            lstAddedDrvs.Name = "lstAddedDrvs";
            lstAddedDrvs.Size = new Size(200, 173);
            lstAddedDrvs.TabIndex = 15;

            //lstAvailableDrvs
            lstAvailableDrvs.Location = new Point(48, 256);
            lstAvailableDrvs.Name = "lstRemDrvs";
            lstAvailableDrvs.Size = new Size(200, 173);
            lstAvailableDrvs.TabIndex = 14;

            //grpbxCommon
            grpbxCommon.Controls.Add(txtDesc);
            grpbxCommon.Controls.Add(lblGrpDesc);
            grpbxCommon.Controls.Add(txtCode);
            grpbxCommon.Controls.Add(lblGrpCode);
            grpbxCommon.Location = new Point(48, 40);
            grpbxCommon.Name = "grpbxCommon";
            grpbxCommon.Size = new Size(480, 136);
            grpbxCommon.TabIndex = 0;
            grpbxCommon.TabStop = false;
            grpbxCommon.Text = ResourceHandler.GetValue("DriverGrpDetails.GrpBox", Globals.GetInstance().Culture);

            //txtDesc
            txtDesc.Location = new Point(296, 72);
            txtDesc.Name = "txtDesc";
            txtDesc.Size = new Size(152, 20);
            txtDesc.TabIndex = 3;
            txtDesc.Text = "";
            // The description accepts at most 80 characters; the save trims it but does not change
            // its case.
            txtDesc.MaxLength = 80;

            //lblGrpDesc
            lblGrpDesc.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblGrpDesc.Location = new Point(32, 72);
            lblGrpDesc.Name = "lblGrpDesc";
            lblGrpDesc.Size = new Size(274, 23);
            lblGrpDesc.TabIndex = 2;
            lblGrpDesc.Text = ResourceHandler.GetValue("DriverGrpDetails.Desc", Globals.GetInstance().Culture);

            //txtCode
            txtCode.Location = new Point(296, 32);
            txtCode.Name = "txtCode";
            txtCode.Size = new Size(152, 20);
            txtCode.TabIndex = 1;
            txtCode.Text = "";
            // The code accepts at most 35 characters; the save trims it and uppercases it with the
            // invariant culture before it reaches the value object.
            txtCode.MaxLength = 35;

            //lblGrpCode
            lblGrpCode.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblGrpCode.Location = new Point(32, 32);
            lblGrpCode.Name = "lblGrpCode";
            lblGrpCode.Size = new Size(264, 32);
            lblGrpCode.TabIndex = 0;
            lblGrpCode.Text = ResourceHandler.GetValue("DriverGrpDetails.Code", Globals.GetInstance().Culture);

            //pnlBtns
            pnlBtns.BackColor = SystemColors.ControlDark;
            pnlBtns.Controls.Add(cmdDelete);
            pnlBtns.Controls.Add(cmdLastRec);
            pnlBtns.Controls.Add(cmdNextRec);
            pnlBtns.Controls.Add(cmdPrevRec);
            pnlBtns.Controls.Add(cmdFstRec);
            pnlBtns.Controls.Add(cmdClear);
            pnlBtns.Controls.Add(cmdSave);
            pnlBtns.Controls.Add(cmdModify);
            pnlBtns.Controls.Add(cmdAdd);
            pnlBtns.Controls.Add(cmdBack);
            // The button strip sits under the 48-pixel pnlCommon bar and above the content panel,
            // which starts at y 144.
            pnlBtns.Location = new Point(0, 48);
            pnlBtns.Name = "pnlBtns";
            pnlBtns.Size = new Size(912, 96);
            pnlBtns.TabIndex = 5;

            //cmdDelete
            cmdDelete.BackColor = SystemColors.ActiveBorder;
            // Each image is loaded from the icon folder in Globals.IconLocation. The Bitmap
            // constructor throws when the file cannot be loaded, and the constructor has no catch,
            // so a missing icon stops the screen from being built.
            cmdDelete.Image = new Bitmap(m_appWindow.Globals.IconLocation + "delete.jpg");
            cmdDelete.ImageAlign = ContentAlignment.TopCenter;
            cmdDelete.Location = new Point(291, 8);
            cmdDelete.Name = "cmdDelete";
            cmdDelete.Size = new Size(75, 40);
            cmdDelete.TabIndex = 14;
            cmdDelete.Text = ResourceHandler.GetValue("DriverDetails.Delete", Globals.GetInstance().Culture);
            cmdDelete.TextAlign = ContentAlignment.BottomCenter;
            cmdDelete.TextAlign = ContentAlignment.BottomCenter;
            // Delete asks for confirmation and then runs one of two delete paths depending on
            // whether drivers are assigned to the group.
            cmdDelete.Click += new EventHandler(CmdDeleteClick);

            //cmdLastRec
            cmdLastRec.BackColor = SystemColors.ActiveBorder;
            // Record navigation buttons run left to right: first at x 80, previous at 112, next at
            // 144, last at 176. Each one offers to save unsaved work before it moves.
            cmdLastRec.Location = new Point(176, 8);
            cmdLastRec.Name = "cmdLastRec";
            cmdLastRec.Size = new Size(32, 40);
            cmdLastRec.TabIndex = 13;
            cmdLastRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "lastrecord.jpg");
            cmdLastRec.ImageAlign = ContentAlignment.MiddleLeft;
            cmdLastRec.Click += new EventHandler(cmdLastClick);

            //cmdNextRec
            cmdNextRec.BackColor = SystemColors.ActiveBorder;
            cmdNextRec.Location = new Point(144, 8);
            cmdNextRec.Name = "cmdNextRec";
            cmdNextRec.Size = new Size(32, 40);
            cmdNextRec.TabIndex = 12;
            cmdNextRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "nextrecord.jpg");
            cmdNextRec.ImageAlign = ContentAlignment.MiddleRight;
            cmdNextRec.Click += new EventHandler(CmdNextClick);

            //cmdPrevRec
            cmdPrevRec.BackColor = SystemColors.ActiveBorder;
            cmdPrevRec.Location = new Point(112, 8);
            cmdPrevRec.Name = "cmdPrevRec";
            cmdPrevRec.Size = new Size(32, 40);
            cmdPrevRec.TabIndex = 11;
            cmdPrevRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "previousrecord.jpg");
            cmdPrevRec.ImageAlign = ContentAlignment.MiddleRight;
            cmdPrevRec.Click += new EventHandler(CmdPreviousClick);

            //cmdFstRec
            cmdFstRec.BackColor = SystemColors.ActiveBorder;
            cmdFstRec.Location = new Point(80, 8);
            cmdFstRec.Name = "cmdFstRec";
            cmdFstRec.Size = new Size(32, 40);
            cmdFstRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "firstrecord.jpg");
            cmdFstRec.ImageAlign = ContentAlignment.MiddleRight;
            cmdFstRec.TabIndex = 10;
            cmdFstRec.Click += new EventHandler(CmdFirstClick);

            //cmdClear
            cmdClear.BackColor = SystemColors.ActiveBorder;
            cmdClear.Image = new Bitmap(m_appWindow.Globals.IconLocation + "clear.ico");
            cmdClear.ImageAlign = ContentAlignment.TopCenter;
            cmdClear.Location = new Point(525, 8);
            cmdClear.Name = "cmdClear";
            cmdClear.Size = new Size(75, 40);
            cmdClear.TabIndex = 9;
            cmdClear.Text = ResourceHandler.GetValue("DriverDetails.Clear", Globals.GetInstance().Culture);
            cmdClear.TextAlign = ContentAlignment.BottomCenter;
            // Clear blanks the inputs in Add mode; in Modify mode it reloads the record and
            // returns the screen to view mode.
            cmdClear.Click += new EventHandler(CmdClearClick);

            //cmdSave
            cmdSave.BackColor = SystemColors.ActiveBorder;
            cmdSave.Image = new Bitmap(m_appWindow.Globals.IconLocation + "save.ico");
            cmdSave.ImageAlign = ContentAlignment.TopCenter;
            cmdSave.Location = new Point(447, 8);
            cmdSave.Name = "cmdSave";
            cmdSave.Size = new Size(75, 40);
            cmdSave.TabIndex = 8;
            cmdSave.Text = ResourceHandler.GetValue("DriverDetails.Save", Globals.GetInstance().Culture);
            cmdSave.TextAlign = ContentAlignment.BottomCenter;
            // Save validates, then adds or updates depending on CurrentOperation.
            cmdSave.Click += new EventHandler(CmdSaveClick);

            //cmdModify
            cmdModify.BackColor = SystemColors.ActiveBorder;
            cmdModify.ImageAlign = ContentAlignment.TopCenter;
            cmdModify.Location = new Point(369, 8);
            cmdModify.Name = "cmdModify";
            cmdModify.Size = new Size(75, 40);
            cmdModify.TabIndex = 6;
            cmdModify.Image = new Bitmap(m_appWindow.Globals.IconLocation + "modify.ico");
            cmdModify.ImageAlign = ContentAlignment.TopCenter;
            cmdModify.Text = ResourceHandler.GetValue("DriverDetails.Modify", Globals.GetInstance().Culture);
            cmdModify.TextAlign = ContentAlignment.BottomCenter;
            cmdModify.TextAlign = ContentAlignment.BottomCenter;
            // Modify enables editing of the current record in place.
            cmdModify.Click += new EventHandler(CmdModifyClick);

            //cmdAdd
            cmdAdd.BackColor = SystemColors.ActiveBorder;
            cmdAdd.ImageAlign = ContentAlignment.TopCenter;
            cmdAdd.Location = new Point(216, 8);
            cmdAdd.Name = "cmdAdd";
            cmdAdd.Size = new Size(72, 40);
            cmdAdd.TabIndex = 5;
            cmdAdd.Text = ResourceHandler.GetValue("DriverDetails.Add", Globals.GetInstance().Culture);
            cmdAdd.Image = new Bitmap(m_appWindow.Globals.IconLocation + "add.ico");
            cmdAdd.ImageAlign = ContentAlignment.TopCenter;
            cmdAdd.TextAlign = ContentAlignment.BottomCenter;
            // Add switches to a blank record with the full available list.
            cmdAdd.Click += new EventHandler(CmdAddClick);

            //cmdBack
            cmdBack.BackColor = SystemColors.ActiveBorder;
            cmdBack.ImageAlign = ContentAlignment.TopCenter;
            cmdBack.Location = new Point(4, 8);
            cmdBack.Name = "cmdBack";
            cmdBack.Size = new Size(75, 40);
            cmdBack.TabIndex = 0;
            cmdBack.Image = new Bitmap(m_appWindow.Globals.IconLocation + "ARW04LT.ICO");
            cmdBack.ImageAlign = ContentAlignment.TopCenter;
            // Back returns to the group list, offering to save unsaved work first.
            cmdBack.Click += new EventHandler(CmdBackClick);
            cmdBack.Text = ResourceHandler.GetValue("DriverDetails.Back", Globals.GetInstance().Culture);
            cmdBack.TextAlign = ContentAlignment.BottomCenter;

            //pnlCommon
            pnlCommon.BackColor = SystemColors.ActiveBorder;
            pnlCommon.Location = new Point(0, 0);
            pnlCommon.Name = "pnlCommon";
            pnlCommon.Size = new Size(912, 48);
            pnlCommon.TabIndex = 4;

            //UIDriverGroupDetails
            AutoScaleBaseSize = new Size(5, 13);
            // The form's own client area is laid out, but its panels lose their children below
            // when the controls are moved to the host panels.
            ClientSize = new Size(944, 662);
            this.Controls.Add(pnlContent);
            this.Controls.Add(pnlBtns);
            this.Controls.Add(pnlCommon);
            this.Name = "UIDriverGroupDetails";
            this.Text = "Form2";
            pnlContent.ResumeLayout(false);
            grpbxCommon.ResumeLayout(false);
            pnlBtns.ResumeLayout(false);
            this.ResumeLayout(false);

            // From here on every reference to m_appWindow.Globals reads the host window's globals,
            // including CurrentOperation and DriverGrpID.
            m_appWindow = inAppWindow;
            //Make Panels
            m_panelContent = inPanelContent;
            m_panelContentNavBar = inPanelContentNavigation;
            m_panelCountryIdentifier = inPanelCountryIdentifier;

            // This screen adds nothing to the country identifier panel; it only clears whatever
            // the previous screen left there.
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();

            //Add panel
            inPanelContent.SuspendLayout();
            // Adding a control to a new parent's Controls collection removes it from its old
            // parent. The controls therefore leave pnlContent and appear in the host panel at the
            // coordinates set above.
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(grpbxCommon);
            inPanelContent.Controls.Add(lblAddedDrvs);
            inPanelContent.Controls.Add(lblRemDrvs);
            inPanelContent.Controls.Add(lstAvailableDrvs);
            inPanelContent.Controls.Add(lstAddedDrvs);
            inPanelContent.Controls.Add(cmdRemAllDrv);
            inPanelContent.Controls.Add(cmdAddDrv);
            inPanelContent.Controls.Add(cmdRemDrv);
            inPanelContent.Controls.Add(cmdAddAllDrv);
            inPanelContent.ResumeLayout();

            //edit panel
            inPanelContentNavigation.SuspendLayout();
            // The command buttons move the same way into the host navigation panel, after its
            // previous contents are cleared.
            inPanelContentNavigation.Controls.Clear();
            inPanelContentNavigation.Controls.Add(cmdAdd);
            inPanelContentNavigation.Controls.Add(cmdClear);
            inPanelContentNavigation.Controls.Add(cmdDelete);
            inPanelContentNavigation.Controls.Add(cmdSave);
            inPanelContentNavigation.Controls.Add(cmdModify);
            inPanelContentNavigation.Controls.Add(cmdFstRec);
            inPanelContentNavigation.Controls.Add(cmdFstRec);
            inPanelContentNavigation.Controls.Add(cmdPrevRec);
            inPanelContentNavigation.Controls.Add(cmdLastRec);
            inPanelContentNavigation.Controls.Add(cmdNextRec);
            inPanelContentNavigation.Controls.Add(cmdBack);
            inPanelContentNavigation.ResumeLayout();

            //Set Buttons
            SetButtons();

            // Tooltips are set only when the Hint setting converts to true. Convert.ToBoolean
            // throws on text other than a boolean string, and that exception is not caught here.
            m_bShowTooltip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
            if (m_bShowTooltip)
            {
                SetToolTip();
            }
            // After SetButtons has run, the starting selection depends on the mode. Outside
            // DoubleClick the first item of each non-empty list is selected, so ">" and "<" have a
            // target. In DoubleClick, the view mode, nothing is selected. In Add mode the lists
            // are already bound, because SetButtons calls ClearAll.
            if (m_appWindow.Globals.CurrentOperation != "DoubleClick")
            {
                if (lstAvailableDrvs.Items.Count > 0)
                {
                    lstAvailableDrvs.SelectedIndex = 0;
                }
                if (lstAddedDrvs.Items.Count > 0)
                {
                    lstAddedDrvs.SelectedIndex = 0;
                }
            }
            else
            {
                // View mode shows the lists without a highlighted item.
                lstAvailableDrvs.SelectedIndex = -1;
                lstAddedDrvs.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container would need disposing, and it stays null, so in practice
            // just the base form is disposed.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region event handler

        /// <summary>
        /// Save the Changes if New/Modify is done before moving on to next record and hides the 
        /// cmdSave button 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AutoSaveonNavigate(object sender, System.EventArgs e)
        {
            // Shared by the four navigation handlers. If there is unsaved work it asks the user,
            // then either saves, discards or rebaselines. On return, m_bStayOnRecord tells the
            // caller whether to stay on the current row.
            try
            {
                // Reset first so that a failed save on an earlier move does not block this one.
                m_bStayOnRecord = false;
                Logger.GetInstance().Log("Back button clicked", "CmdBackClick", "UIdDrvGrpDetails");
                int result;
                System.Windows.Forms.DialogResult resultmsg;
                // Add mode prompts only while the new record is unsaved and CheckForChanges sees
                // typed text or a picklist move.
                if (m_appWindow.Globals.CurrentOperation == "Add")
                {
                    if (m_iPageSaved == 0)
                    {
                        result = CheckForChanges();
                        if (result != 0)
                        {
                            resultmsg = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            // The dialog result is compared through its string form, which gives
                            // the same outcome as comparing the enum values.
                            if (resultmsg.ToString() == DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                                intLstBoxUpdated = 0;
                            }
                            else
                            {
                                // Declining in Add mode throws the new entry away. ClearAll blanks
                                // the fields, empties the assigned list and reloads the available
                                // list, and SaveScreenValues then records the blank state as the
                                // new baseline.
                                ClearAll();
                                SaveScreenValues();
                                intLstBoxUpdated = 0;
                            }
                        }
                    }
                }
                else if (m_appWindow.Globals.CurrentOperation == "Modify")
                {
                    // Modify mode compares against the baseline captured when the record was shown
                    // or last saved.
                    if (m_iPageSaved == 0)
                    {
                        if (CheckIfModifyDone() == 1)
                        {
                            resultmsg = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (resultmsg.ToString() == DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                                // If the save failed (validation, duplicate code or a
                                // business-object error), the caller is told to stay. The return
                                // skips the intLstBoxUpdated reset, so the picklist edits still
                                // count as changes.
                                if (!m_bSaveSuccess)
                                {
                                    m_bStayOnRecord = true;
                                    return;
                                }
                                intLstBoxUpdated = 0;
                            }
                            else
                            {
                                // Declining in Modify mode only rebaselines to the current text.
                                // The caller's Show then overwrites the boxes with the next row,
                                // so the unsaved edits are dropped.
                                SaveScreenValues();
                                intLstBoxUpdated = 0;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception shows a generic error and is logged. m_bStayOnRecord keeps the
                // value it had when the exception happened.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdBackClick", "UIDriverGroupDetails");
            }
        }


        /// <summary>
        /// Event handle for Back button. This brings back the List screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CmdBackClick(object sender, System.EventArgs e)
        {
            // Every path that gets past the prompts constructs UIDriverGroupList on the same host
            // panels, which is how the screen switches; the new instance is not kept in a field.
            try
            {
                Logger.GetInstance().Log("Back button clicked", "CmdBackClick", "UIDriverGroupDetails");

                int result;
                System.Windows.Forms.DialogResult resultmsg;
                UIDriverGroupList frmDriverGroupList;

                // Add mode has four outcomes: save and leave only if the save worked, discard and
                // leave, leave directly when nothing was entered, or leave directly when the
                // record is already saved.
                if (m_appWindow.Globals.CurrentOperation == "Add")
                {
                    if (m_iPageSaved == 0)
                    {
                        result = CheckForChanges();
                        if (result != 0)
                        {
                            resultmsg = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (resultmsg.ToString() == DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                                // A failed save keeps the user on this screen with the entry
                                // intact, so the validation message can be acted on.
                                if (m_bSaveSuccess)
                                {
                                    frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                        ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                                }
                            }
                            else
                            {
                                // Discarding in Add mode clears the inputs and rebaselines before
                                // the list screen takes over the panels.
                                ClearAll();
                                SaveScreenValues();
                                frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                      ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                            }

                        }
                        else
                        {
                            frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                  ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                        }
                    }
                    else
                    {
                        frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                              ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                    }
                }
                else if (m_appWindow.Globals.CurrentOperation == "Modify")
                {
                    // Modify mode follows the same pattern, but uses CheckIfModifyDone against the
                    // loaded baseline.
                    if (m_iPageSaved == 0)
                    {
                        if (CheckIfModifyDone() == 1)
                        {
                            resultmsg = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (resultmsg.ToString() == DialogResult.Yes.ToString())
                            {
                                CmdSaveClick(sender, e);
                                if (m_bSaveSuccess)
                                {
                                    frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                        ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                                }
                            }
                            else
                            {
                                // Declining in Modify mode rebaselines without restoring the
                                // record's stored values, then leaves.
                                SaveScreenValues();
                                frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                      ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                            }

                        }
                        else
                        {
                            frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                  ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                        }
                    }
                    else
                    {
                        frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                    }
                }
                else
                {
                    // DoubleClick, SaveOnAdd, SaveOnModify and any other mode go straight back
                    // without prompting.
                    frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                          ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                }
            }
            catch (Exception exp)
            {
                // Errors here are reported and logged, and the user stays on the screen.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdBackClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// Event handle for Move to First Record button. This moves the data reader to first record of data reader.
        /// Depending on the permission allowed to the user the controls are enabled/disabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdFirstClick(object sender, System.EventArgs e)
        {
            // The same three steps as the other navigation handlers: offer to save, stop if asked
            // to stay, then move and refresh the timestamp.
            try
            {
                Logger.GetInstance().Log("Go To First button clicked", "CmdFirstClick", "UIDriverGroupDetails");
                // Unsaved work is offered for saving before the pointer moves. The pointer stays
                // when that save fails in Modify.
                AutoSaveonNavigate(sender, e);
                if (m_bStayOnRecord) return;

                //if previous record available
                if (m_iCurRec > 0)
                {
                    // On row 0 nothing is reloaded. Otherwise Show loads row 0 and its driver
                    // lists and sets Globals.DriverGrpID, and FetchNewTimeStamp_1 then reads the
                    // timestamp for that new ID, so Show has to come first.
                    m_iCurRec = 0;
                    Show(ref m_dsDrvGrpDetails, 0);
                    FetchNewTimeStamp_1();
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdFirstClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// Event handle for Move to Previous Record button. This moves the data reader to previous record of data reader.
        /// Depending on the permission allowed to the user the controls are enabled/disabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void CmdPreviousClick(object sender, System.EventArgs e)
        {
            // Moves back one row, for example from index 3 to 2. On row 0 it only runs the save
            // prompt.
            try
            {
                Logger.GetInstance().Log("Go To Previous button clicked", "CmdPreviousClick", "UIDriverGroupDetails");
                AutoSaveonNavigate(sender, e);
                if (m_bStayOnRecord) return;

                //if previous record available
                if (m_iCurRec > 0)
                {
                    // The index is changed before Show, and Show stores it again from its own
                    // argument.
                    m_iCurRec -= 1;
                    Show(ref m_dsDrvGrpDetails, m_iCurRec);
                    FetchNewTimeStamp_1();
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdPreviousClick", "UIDriverGroupDetails");
            }
        }

        #endregion

        #region Callback function

        /// <summary>
        /// This function is called from the UINavigationPanel to save the updations if they are done.
        /// </summary>
        /// <param name="objRetVal"></param>
        /// <returns></returns>
        public object ReceiveCallback(object objRetVal)
        {
            // Works out whether there are unsaved changes for the current mode and, if so, lets
            // the user choose between saving and discarding.
            int result;

            //check if any changes done in Add Mode
            if (m_appWindow.Globals.CurrentOperation == "Add")
            {
                // A result of -1 from an exception in the check is treated the same as no change.
                result = CheckForChanges();
                if (result == 1) m_bDirty = true;
                else m_bDirty = false;
            }

            //Check if any changes done in Modify Mode
            else if (m_appWindow.Globals.CurrentOperation == "Modify")
            {
                // In modes other than Add and Modify, m_bDirty is not recomputed and keeps its
                // last value. InitForAddChanges and SaveScreenValues set it to false, and it is
                // static, so every instance of this screen shares it.
                result = CheckIfModifyDone();
                if (result == 1) m_bDirty = true;
                else m_bDirty = false;
            }

            //if changes done , then give a choice of saving it or discarding it
            if (m_bDirty)
            {
                // A Yes answer returns the save button object itself to the caller; No, or no
                // changes at all, returns null.
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),
                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.Yes)
                {
                    //save the changes
                    return this.cmdSave;
                }
                else
                {
                    //discard the changes
                    return null;
                }
            }

            return null;

        }

        /// <summary>
        /// This function returns whether the last save was successful.
        /// </summary>
        /// <param name="objRetVal"></param>
        /// <returns></returns>
        public object ResultedCallback(object objRetVal)
        {
            // Returns the boxed m_bResult: true only if the most recent save attempt reached a
            // success branch.
            return m_bResult;
        }
        #endregion
        #region Private member functions

        /// <summary>
        /// This will be executed when you click this button.
        /// Show the next record in the DataSet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdNextClick(object sender, System.EventArgs e)
        {
            // Moves forward one row unless already on the last one, after the same save prompt as
            // the other navigation handlers.
            try
            {                
                Logger.GetInstance().Log("Go To Next button clicked", "CmdNextClick", "UIDriverGroupDetails");
                AutoSaveonNavigate(sender, e);
                if (m_bStayOnRecord) return;

                //if next record available
                if (m_iCurRec != m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1)
                {
                    // With 5 rows and m_iCurRec at 2, the index becomes 3; at 4, the condition
                    // fails and the row stays.
                    m_iCurRec += 1;
                    Show(ref m_dsDrvGrpDetails, m_iCurRec);
                    FetchNewTimeStamp_1();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdNextClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This will be executed when you click this button
        /// This will move the data reader to the last record of the data reader.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdLastClick(object sender, System.EventArgs e)
        {
            // Jumps to the last row. If already there, only the save prompt runs.
            try
            {
                Logger.GetInstance().Log("Go To Last button clicked", "CmdLastClick", "UIDriverGroupDetails");
                AutoSaveonNavigate(sender, e);
                if (m_bStayOnRecord) return;

                //if next record available
                if (m_iCurRec != m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1)
                {
                    // With 5 rows the index becomes 4, whatever row was shown before.
                    m_iCurRec = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                    Show(ref m_dsDrvGrpDetails, m_iCurRec);
                    FetchNewTimeStamp_1();
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdLastClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This will be executed when you click this button
        /// Sets the screen to the mode "Add", clears the controls and
        /// loads the available drivers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdAddClick(object sender, System.EventArgs e)
        {
            // Starts a new record: saved flag and mode first, then baselines, enabling and
            // clearing, then the button set for entry.
            try
            {
                Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UIDriverGroupDetails");
                // The page is marked unsaved, so Back and navigation will prompt once something is
                // entered.
                m_iPageSaved = 0;
                m_appWindow.Globals.CurrentOperation = "Add";

                // An empty baseline means the duplicate check in CmdSaveClick refuses any code
                // that already exists.
                InitForAddChanges();
                // EnableAll turns every picklist button on. ClearAll runs after it and ends in
                // SetAddRemButtons, which turns them off again where a list is empty, so the order
                // matters.
                EnableAll();
                ClearAll();
                // Record navigation, Add, Delete and Modify are locked while a new record is being
                // entered; only Save and Clear stay available.
                cmdFstRec.Enabled = false;
                cmdPrevRec.Enabled = false;
                cmdNextRec.Enabled = false;
                cmdLastRec.Enabled = false;
                cmdAdd.Enabled = false;
                cmdDelete.Enabled = false;
                cmdModify.Enabled = false;
                cmdSave.Enabled = true;
                cmdClear.Enabled = true;
                // SetAddRemButtons inside ClearAll left nothing selected, so the first items are
                // selected here to give ">" and "<" a target.
                if (lstAvailableDrvs.Items.Count > 0)
                {
                    lstAvailableDrvs.SelectedIndex = 0;
                }
                if (lstAddedDrvs.Items.Count > 0)
                {
                    lstAddedDrvs.SelectedIndex = 0;
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdAddClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This will be executed when User click RemoveSingle Button
        /// Actually it will call the Remove from ListBox(rigth side PickLists)) and add to another ListBox(Left side PickLists)
        /// Enable ""<<" and "<" buttons according to the Count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdRemDrvClick(object sender, System.EventArgs e)
        {
            // Moves the selected assigned driver back to the available table: a new available row
            // is built from the selection, the matching assigned row is deleted, and both lists
            // are rebound.
            try
            {
                    
                // Without a selection the user is told to pick an assigned driver, and nothing
                // changes.
                if (lstAddedDrvs.SelectedIndex == -1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.AssignedSelect", 
                        Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DataRow newRow = null;
                    // If AvailableDrvs has no table yet, one is created with the four columns the
                    // rows need. The table is looked up by the name KT_DRIVER_CONFIG_GROUP in both
                    // branches.
                    if (AvailableDrvs.Tables.Count > 0)
                    {
                        newRow = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                    }
                    else
                    {
                        DataTable aTable = new DataTable("KT_DRIVER_CONFIG_GROUP");
                        AvailableDrvs.Tables.Add(aTable);
                        aTable.Columns.Add("Name");
                        aTable.Columns.Add("kf_drv_code");
                        aTable.Columns.Add("kf_update_user");
                        aTable.Columns.Add("kf_update_date");
                        newRow = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                    }


                    // The list's Text is the Name of the selected row and SelectedValue is its
                    // kf_drv_code, because of the DisplayMember and ValueMember bindings.
                    newRow["Name"] = lstAddedDrvs.Text;
                    newRow["kf_drv_code"] = lstAddedDrvs.SelectedValue.ToString();
                    // The update user and time stamp the row with the current user and the moment
                    // of the move.
                    newRow["kf_update_user"] = Globals.UserCode.ToString();
                    newRow["kf_update_date"] = Convert.ToDateTime(System.DateTime.Now);

                    AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Add(newRow);

                    // Rebinding the data source after adding the row makes the left list show it.
                    lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                    lstAvailableDrvs.DisplayMember = "Name";
                    lstAvailableDrvs.ValueMember = "kf_drv_code";

                    // Only the first assigned row whose trimmed code equals the selected value is
                    // deleted; the loop stops there.
                    for (int i = 0; i < AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count; i++)
                    {
                        if (AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["kf_drv_code"].ToString().Trim() == lstAddedDrvs.SelectedValue.ToString())
                        {
                            AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i].Delete();
                            break;
                        }
                    }

                    lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                    lstAddedDrvs.DisplayMember = "Name";
                    lstAddedDrvs.ValueMember = "kf_drv_code";

                    // AcceptChanges commits the Delete, so the row leaves the table, and marks the
                    // new available row Unchanged; the tables never carry pending row states into
                    // a later save.
                    AvailableDrvs.AcceptChanges();
                    AssignedDrvs.AcceptChanges();
                    // SetAddRemButtons recomputes the picklist buttons for the new counts and
                    // clears both selections. The flag then records the move for the change
                    // checks.
                    SetAddRemButtons();
                    intLstBoxUpdated = 1;

                    // The first items are selected again after SetAddRemButtons cleared the
                    // selections, so repeated clicks keep moving the top entry.
                    if (lstAvailableDrvs.Items.Count > 0)
                    {
                        lstAvailableDrvs.SelectedIndex = 0;
                    }
                    if (lstAddedDrvs.Items.Count > 0)
                    {
                        lstAddedDrvs.SelectedIndex = 0;
                    }
                    
                }
            }
            catch
            {
                // Any exception is absorbed without a message or log entry, and the tables stay as
                // they were when it happened.
                string a = "";
            }
        }

        /// <summary>
        /// This will be executed when User click AddSingle Button
        /// Actually it will call the Remove from ListBox(Left side PickLists) and add to another ListBox(rigth side PickLists))
        /// Enable ">>" and ">" Buttons according to the Count
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdAddDrvClick(object sender, System.EventArgs e)
        {
            // Mirror image of cmdRemDrvClick: the selected available driver is copied into the
            // assigned table and removed from the available table.
            try
            {      
                // Without a selection the user is asked to pick an available driver first.
                if (lstAvailableDrvs.SelectedIndex == -1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.AvailableSelect", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DataRow newRow = null;
                    // The assigned table is created with the same four columns if AssignedDrvs has
                    // none yet.
                    if (AssignedDrvs.Tables.Count > 0)
                    {
                        newRow = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                    }
                    else
                    {
                        DataTable aTable = new DataTable("KT_DRIVER_CONFIG_GROUP");
                        AssignedDrvs.Tables.Add(aTable);
                        aTable.Columns.Add("Name");
                        aTable.Columns.Add("kf_drv_code");
                        aTable.Columns.Add("kf_update_user");
                        aTable.Columns.Add("kf_update_date");
                        newRow = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                    }


                    // Name and code come from the selected item through the list bindings; user
                    // and time come from the current session and clock.
                    newRow["Name"] = lstAvailableDrvs.Text;
                    newRow["kf_drv_code"] = lstAvailableDrvs.SelectedValue.ToString();
                    newRow["kf_update_user"] = Globals.UserCode.ToString();
                    newRow["kf_update_date"] = Convert.ToDateTime(System.DateTime.Now);

                    // The new row goes into the table that SaveDriverGroup or UpdateDriverGroup
                    // will receive.
                    AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Add(newRow);

                    lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                    lstAddedDrvs.DisplayMember = "Name";
                    lstAddedDrvs.ValueMember = "kf_drv_code";

                    // Only the first available row with a matching trimmed code is deleted.
                    for (int i = 0; i < AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count; i++)
                    {
                        if (AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["kf_drv_code"].ToString().Trim() == lstAvailableDrvs.SelectedValue.ToString())
                        {
                            AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i].Delete();
                            break;
                        }
                    }

                    lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                    lstAvailableDrvs.DisplayMember = "Name";
                    lstAvailableDrvs.ValueMember = "kf_drv_code";

                    // Both tables are committed so that the deleted row is gone and the added row
                    // is no longer in the Added state.
                    AvailableDrvs.AcceptChanges();
                    AssignedDrvs.AcceptChanges();
                    // The picklist buttons follow the new counts, for example ">" and ">>" turn
                    // off once the available list is empty.
                    SetAddRemButtons();
                    intLstBoxUpdated = 1;

                    if (lstAvailableDrvs.Items.Count > 0)
                    {
                        lstAvailableDrvs.SelectedIndex = 0;
                    }
                    if (lstAddedDrvs.Items.Count > 0)
                    {
                        lstAddedDrvs.SelectedIndex = 0;
                    }

                }
            }
            catch 
            {
                // Exceptions are absorbed silently, as in the other picklist handlers.
                string a = "";
            }
        }

        /// <summary>
        ///This function will be executed when User click AddALL Button
        ///Actually it will move the ALL items from ListBox(Left side PickLists) to another ListBox(rigth side PickLists))
        ///Enables(">>" and "<") buttons according to the Count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdAddAllDrvClick(object sender, System.EventArgs e)
        {
            // Copies every available row into the assigned table, then empties the available
            // table.
            try
            {       
                DataRow newRow = null;
                // This table is used only when AssignedDrvs has none; otherwise it is left unused.
                DataTable aTable = new DataTable("KT_DRIVER_CONFIG_GROUP");
                if (AssignedDrvs.Tables.Count > 0)
                {
                    newRow = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                }
                else
                {                    
                    AssignedDrvs.Tables.Add(aTable);
                    aTable.Columns.Add("Name");
                    aTable.Columns.Add("kf_drv_code");
                    aTable.Columns.Add("kf_update_user");
                    aTable.Columns.Add("kf_update_date");
                    newRow = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                }


                // A DataRow can be added to only one table once, so a fresh row is created after
                // each Add. With 3 available rows, 3 rows are added, and the spare row from the
                // final NewRow is never attached.
                for (int i = 0; i < AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count; i++)
                {
                    newRow["Name"] = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["Name"];
                    newRow["kf_drv_code"] = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["kf_drv_code"]; ;
                    newRow["kf_update_user"] = Globals.UserCode.ToString();
                    newRow["kf_update_date"] = Convert.ToDateTime(System.DateTime.Now);

                    AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Add(newRow);
                    newRow = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();

                 }

                // Committing marks the copied rows Unchanged before the list is rebound.
                AssignedDrvs.AcceptChanges();

                lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAddedDrvs.DisplayMember = "Name";
                lstAddedDrvs.ValueMember = "kf_drv_code";

                // Rows.Clear removes the available rows outright rather than marking them deleted,
                // and AcceptChanges leaves the table empty and clean.
                AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Clear();
                AvailableDrvs.AcceptChanges();

                lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAvailableDrvs.DisplayMember = "Name";
                lstAvailableDrvs.ValueMember = "kf_drv_code";
                // With the available list now empty, SetAddRemButtons turns ">" and ">>" off and
                // "<" and "<<" on, if any rows were copied.
                SetAddRemButtons();
                // Any Add All, even with an empty source, marks the picklists as changed for the
                // save prompts.
                intLstBoxUpdated = 1;

                if (lstAvailableDrvs.Items.Count > 0)
                {
                    lstAvailableDrvs.SelectedIndex = 0;
                }
                if (lstAddedDrvs.Items.Count > 0)
                {
                    lstAddedDrvs.SelectedIndex = 0;
                }

            }
            catch
            {
                // Exceptions, for example when AvailableDrvs has no table yet, are absorbed with
                // no message.
                string a = "";
            }
        }

         /// <summary>
        /// This function will be executed when User click RemoveALL Button
        /// Actually it will move the ALL items from ListBox(rigth side PickLists) to another ListBox(left side PickLists))
        /// Enables(">>" and "<") buttons according to the Count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdRemAllDrvClick(object sender, System.EventArgs e)
        {
            // Moves every assigned driver back to the available table, in the same way Add All
            // works in the other direction.
            try
            {
                DataRow newRow = null;
                DataTable aTable = new DataTable("KT_DRIVER_CONFIG_GROUP");
                // The available table is created with four columns if it does not exist yet.
                if (AvailableDrvs.Tables.Count > 0)
                {
                    newRow = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                }
                else
                {
                    AvailableDrvs.Tables.Add(aTable);
                    aTable.Columns.Add("Name");
                    aTable.Columns.Add("kf_drv_code");
                    aTable.Columns.Add("kf_update_user");
                    aTable.Columns.Add("kf_update_date");
                    newRow = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();
                }

                // A new row is taken after each Add because a row can belong to one table only;
                // the last spare row stays detached.
                for (int i = 0; i < AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count; i++)
                {
                    newRow["Name"] = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["Name"];
                    newRow["kf_drv_code"] = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["kf_drv_code"];
                    newRow["kf_update_user"] = Globals.UserCode.ToString();
                    newRow["kf_update_date"] = Convert.ToDateTime(System.DateTime.Now);

                    AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Add(newRow);
                    newRow = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].NewRow();

                }

                // The copied rows are committed before the left list is rebound.
                AvailableDrvs.AcceptChanges();

                lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAvailableDrvs.DisplayMember = "Name";
                lstAvailableDrvs.ValueMember = "kf_drv_code";

                // The assigned table is emptied and committed, so a later save receives no drivers
                // for the group.
                AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Clear();
                AssignedDrvs.AcceptChanges();

                lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAddedDrvs.DisplayMember = "Name";
                lstAddedDrvs.ValueMember = "kf_drv_code";
                // With the assigned list empty, SetAddRemButtons disables "<" and "<<".
                SetAddRemButtons();
                intLstBoxUpdated = 1;

                if (lstAvailableDrvs.Items.Count > 0)
                {
                    lstAvailableDrvs.SelectedIndex = 0;
                }
                if (lstAddedDrvs.Items.Count > 0)
                {
                    lstAddedDrvs.SelectedIndex = 0;
                }
            }
            catch
            {
                // Exceptions are absorbed without notice.
                string a = "";
            }
        }

        /// <summary>
        /// This will be executed when you click this button
        /// Users have the permission to delete then this will delete the current record(data reader ).
        /// First this call the shoe confirm message for confirmation
        /// Then this call the appropriate method to delete the primary record from Data Base.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void CmdDeleteClick(object sender, System.EventArgs e)
        {
            // Deletes the current group after confirmation. If drivers are assigned, a second
            // confirmation is needed and a different business-object call is used. The status code
            // then decides between showing the next row, returning to the list, or reloading after
            // a concurrent delete.
            try
            {
                Logger.GetInstance().Log("Delete button clicked", "CmdDeleteClick", "UIDrvGrpDetails");
                DialogResult result = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteQuestion",
                    Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // A No answer to the first question ends the handler with nothing changed.
                if (result.ToString() == DialogResult.Yes.ToString())
                {
                    // The check gets the current group ID as an int, and Convert.ToInt32 throws on
                    // an empty ID, which ends in the catch below. A result of 1 means the group
                    // still has drivers.
                    int delRecordStatus = m_DrvGrpDetailsBO.CheckDriverAssignedtoGroup(Convert.ToInt32(m_appWindow.Globals.DriverGrpID));
                    if(delRecordStatus == 1)
                    {
                        result = MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.DriverAssociation",
                            Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        // If the user declines the second question, delRecordStatus keeps the
                        // value 1, which matches neither result branch below, so nothing is
                        // deleted and no message follows.
                        if (result.ToString() == DialogResult.Yes.ToString())
                        {
                            // This path removes the group together with its driver links; both
                            // delete calls receive the row index and the DataSet by ref.
                            delRecordStatus = m_DrvGrpDetailsBO.DeleteDriversDrvGrp(m_iCurRec, ref m_dsDrvGrpDetails);
                        }
                    }
                    else
                    {
                        delRecordStatus = m_DrvGrpDetailsBO.DeleteDrvGrp(m_iCurRec, ref m_dsDrvGrpDetails);
                    }
                    // Status 0 means the delete succeeded.
                    if (delRecordStatus == 0)
                    {

                        // When the table comes back empty, the global group ID is cleared so
                        // nothing later refers to the deleted group.
                        if (m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count == 0)
                                m_appWindow.Globals.DriverGrpID = "";
                        Logger.GetInstance().Log("Record deleted successfully", "CmdDeleteClick", "UIDriverGroupDetails.cs");
                        
                        MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.DeleteSuccess", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        //delete_success
                        if (m_iCurRec > m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1)
                        {
                            // The index is clamped to the rows that are left. With 3 rows left and
                            // m_iCurRec at 3, it becomes 2; with none left it becomes -1.
                            m_iCurRec = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                        }

                        // With no rows left the inputs are cleared, the user is told nothing
                        // remains, and the list screen takes over the panels.
                        if (m_iCurRec < 0)
                        {
                            ClearAll();
                            MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteNoMore", Globals.GetInstance().Culture),
                              ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
                            UIDriverGroupList frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                            ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                        }
                        else
                        {
                            // Otherwise the row now at the index is shown, which also updates
                            // Globals.DriverGrpID and reloads the driver lists.
                            Show(ref m_dsDrvGrpDetails, m_iCurRec);
                        }	
                        // The timestamp is read for whatever group ID is now current, or for an
                        // empty ID if none is left.
                        FetchNewTimeStamp();
                    }
                    else if (delRecordStatus == (int)ErrorCodes.DB_DELETED)
                    {

                        // DB_DELETED means the row was already gone in the database. The screen
                        // goes back to view mode and reloads the list from scratch.
                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                              ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        blnTimeStampError = true;

                        Globals.GetInstance().CurrentOperation = "DoubleClick";
                        SetButtons();
                        //Bind the recordset again
                        int iStatus = 0;
                        // If the reload fails, an error is shown and the old DataSet contents are
                        // used for the clamp below.
                        iStatus = m_DrvGrpDetailsBO.GetDrvGrpList(ref m_dsDrvGrpDetails);
                        if (iStatus != 0)
                        {
                            MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Logger.GetInstance().Log("Could not get Driver List", "GetDSSaveOnAdd", "UIDriverGroupDetails");
                        }

                        //Moving record pointer to the last available record .
                        if (m_iCurRec > m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1)
                        {
                            int j;
                            j = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                            m_iCurRec = j;
                        }
                        if (m_iCurRec < 0)
                        {
                            ClearAll();
                            UIDriverGroupList frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                            ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                            return;
                        }
                        Show(ref m_dsDrvGrpDetails, m_iCurRec);

                        // The group ID is refreshed from the row now shown. DataTable column
                        // lookup by name ignores case when the name is unique, so KF_Group_ID and
                        // kf_group_id reach the same column.
                        m_appWindow.Globals.DriverGrpID = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec]["KF_Group_ID"].ToString();
                        m_DrvGrpVO.DrvGrpID = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec]["KF_Group_ID"].ToString();
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception, including a failed ID conversion, is reported and logged, and the
                // record stays on screen.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdDeleteClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This will be executed when you click this button
        /// Sets the screen to Modify Mode
        /// This enables all the controls for editing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdModifyClick(object sender, System.EventArgs e)
        {
            // Puts the current record into edit mode without reloading it; the values already
            // shown become the ones being edited.
            try
            {
                Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UIDriverGroupDetails");
                // Marks the page unsaved so navigation and Back will compare against the baseline
                // that Show captured.
                m_iPageSaved = 0;
                m_appWindow.Globals.CurrentOperation = "Modify";
                // EnableAll turns on all four picklist buttons whatever the list counts, because
                // this handler does not call SetAddRemButtons.
                EnableAll();
                // Navigation stays available in Modify mode, and each move first goes through the
                // save prompt in AutoSaveonNavigate.
                cmdFstRec.Enabled = true;
                cmdPrevRec.Enabled = true;
                cmdNextRec.Enabled = true;
                cmdLastRec.Enabled = true;
                cmdAdd.Enabled = false;
                cmdDelete.Enabled = false;
                cmdModify.Enabled = false;
                cmdSave.Enabled = true;
                cmdClear.Enabled = true;

                // The first item of each non-empty list is selected so single moves have a target.
                if (lstAvailableDrvs.Items.Count > 0)
                {
                    lstAvailableDrvs.SelectedIndex = 0;
                }
                if (lstAddedDrvs.Items.Count > 0)
                {
                    lstAddedDrvs.SelectedIndex = 0;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdModifyClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function saves the newly added/modified driver group.
        /// It checks whether code and description are entered, if not the respective msg will be displayed.
        /// Then it checks whether the code already exists, if that is the case then the 
        /// relevant msg gets displayed. Based on the Add/Modify operation (taken from the Global Variable "CurrentOperation")
        /// the appropriate function is called.
        /// If another user deleted or changed the record meanwhile, the concurrency check reports a timestamp error.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdSaveClick(object sender, System.EventArgs e)
        {
            // Validates input, checks for a duplicate code, then adds or updates through the
            // business object. Afterwards it reloads the group list and the driver tables and,
            // after a timestamp conflict, returns to view mode.
            try
            {
                Logger.GetInstance().Log("Save button clicked", "CmdSaveClicked", "UIDriverGroupDetails");
                // Both result flags start false, so anything that reads them after an early return
                // or a failure sees an unsuccessful save.
                m_bSaveSuccess = false;
                m_bResult = false;
                // The code is required. A blank or whitespace-only code stops the save, and focus
                // goes to the code box.
                if (txtCode.Text.Trim() == "")
                {
                    m_iSaveNow = 0;
                    MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.CodeMandatory", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);	
                    txtCode.Focus();
                    return;
                }

                // The description is required in the same way.
                if (txtDesc.Text.Trim() == "")
                {
                    m_iSaveNow = 0;
                    MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.DescMandatory", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtDesc.Focus();
                    return;
                }

                //check for duplicate
                if (txtCode.Text.Trim() != "" && m_DrvGrpDetailsBO.CheckDuplicateDriverGrpCode(txtCode.Text.Trim()) == 1 && txtCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strCode)
                {
                    // The business object reports 1 for a code that already exists. It is allowed
                    // when the uppercased entry equals m_strCode, the record's own code, so
                    // editing group GRP1 and keeping "grp1" passes, while another group's code is
                    // refused. In Add mode the baseline is empty, so every existing code is
                    // refused.
                    MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.SameCode", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Information);

                    txtCode.Focus();
                    m_iSaveNow = 0;
                    return;
                }		

                // Validation passed, so the save is allowed to proceed.
                m_iSaveNow = 1;

                // The m_iPageSaved test stops a second click after a successful save from writing
                // again; in that case only the reload below runs.
                if (m_iSaveNow == 1 && m_iPageSaved == 0)
                {
                    // A fresh value object is built for each attempt, so nothing is left over from
                    // an earlier one.
                    m_DrvGrpVO = new VODriverGroup();
                    if (m_appWindow.Globals.CurrentOperation == "Add")
                    {
                        DBGlobals dbGlobal = new DBGlobals();
                        int iCode;
                        iCode = 0;
                        // A new group is sent with ID "0"; once SaveDriverGroup succeeds, the ID
                        // read back from the value object replaces it.
                        m_DrvGrpVO.DrvGrpID = "0";
                        m_appWindow.Globals.DriverGrpID = "0";
                    }
                    else if (m_appWindow.Globals.CurrentOperation == "Modify")
                    {
                        // An update targets the group ID currently held in the globals, which Show
                        // set from the displayed row.
                        m_DrvGrpVO.DrvGrpID = m_appWindow.Globals.DriverGrpID;
                    }

                    // The code is stored trimmed and uppercased, for example " grp-a " becomes
                    // "GRP-A"; the description is only trimmed.
                    m_DrvGrpVO.DrvGrpCode = txtCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture);
                    m_DrvGrpVO.Description = txtDesc.Text.Trim();

                    int result = 0;
                    if (m_appWindow.Globals.CurrentOperation == "Add")
                    {
                        // The assigned driver table goes along with the new group, so whatever the
                        // right list holds is what gets saved.
                        result = m_DrvGrpDetailsBO.SaveDriverGroup(ref m_DrvGrpVO, ref AssignedDrvs);

                        if (result == 0)
                        {

                            // The order matters. The new ID must be in the globals before
                            // GetDSSaveOnAdd and FetchNewTimeStamp, and the mode must be SaveOnAdd
                            // before SetButtons so the view button set is chosen. m_bSaveSuccess
                            // is set last, so an exception partway through leaves it false while
                            // m_bResult is already true.
                            m_appWindow.Globals.DriverGrpID = m_DrvGrpVO.DrvGrpID;
                            MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.SaveSuccess", Globals.GetInstance().Culture), 
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                                MessageBoxIcon.Information);
                            m_bResult = true;
                            m_iPageSaved = 1;
                            m_appWindow.Globals.DriverGrpID = m_DrvGrpVO.DrvGrpID;
                            DisableAll();
                            m_appWindow.Globals.CurrentOperation = "SaveOnAdd";                            
                            SetButtons();
                            SaveScreenValues();
                            // GetDSSaveOnAdd reloads the list and points m_iCurRec at the last
                            // row.
                            GetDSSaveOnAdd();
                            FetchNewTimeStamp();
                            m_bSaveSuccess = true;
                        }
                        else if (result == -205)
                        {
                            // On status -205 in Add mode, the typed code and description stay, the
                            // assigned list is emptied and the available list is reloaded, so the
                            // user rebuilds the driver selection before saving again.
                            MessageBox.Show(ResourceHandler.GetValue("DrvGrpDetails.DriverDeleted", Globals.GetInstance().Culture), 
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                                MessageBoxIcon.Information);
                            if (m_appWindow.Globals.CurrentOperation == "Add")
                            {
                                InitForAddChanges();
                                EnableAll();
                                if (AssignedDrvs.Tables.Count > 0)
                                {
                                    AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Clear();
                                    AssignedDrvs.AcceptChanges();
                                    lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                                    lstAddedDrvs.DisplayMember = "Name";
                                    lstAddedDrvs.ValueMember = "kf_drv_code";
                                }
                                // The available list is refilled with group ID "0", as ClearAll
                                // does for a blank record.
                                m_DrvGrpDetailsBO.FillAvailableDrvrs(ref AvailableDrvs, "0");
                                lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                                lstAvailableDrvs.DisplayMember = "Name";
                                lstAvailableDrvs.ValueMember = "kf_drv_code";
                            }
                        }
                        else
                        {
                            // Any other status shows the generic add error, and the screen stays
                            // in Add mode with the entry intact.
                            MessageBox.Show(ErrorHandler.GetErrorMessage(-173, Globals.GetInstance().Culture), 
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);	
                        }
                    }

                    //If the page is in Modify mode then call the Modify Driver Group method
                    else if (m_appWindow.Globals.CurrentOperation == "Modify")
                    {
                        DataSet dsAssigned = new DataSet();
                        DataTable objTable = new DataTable("KT_DRIVER_CONFIG_GROUP");
                        objTable.Columns.Add("kf_group_id");
                        objTable.Columns.Add("kf_drv_code");
                        objTable.Columns.Add("kf_update_user");
                        objTable.Columns.Add("kf_update_date");
                        for (int i = 0; i < AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count; i++)
                        {
                            DataRow objRow = objTable.NewRow();
                            objRow["kf_group_id"] = m_appWindow.Globals.DriverGrpID;
                            objRow["kf_drv_code"] = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i]["kf_drv_code"].ToString();
                            objRow["kf_update_user"] = Globals.UserCode.ToString();
                            objRow["kf_update_date"] = Convert.ToDateTime(System.DateTime.Now);
                            objTable.Rows.Add(objRow);
                        }
                        dsAssigned.Tables.Add(objTable);
                        dsAssigned.AcceptChanges();
                        // The value object and the assigned driver table are sent as the update.
                        result = m_DrvGrpDetailsBO.UpdateDriverGroup(ref m_DrvGrpVO, ref AssignedDrvs);
                        if (result == 0)
                        {
                            // On success the timestamp is read again first, since the stored
                            // record has just changed; then the screen switches to SaveOnModify
                            // view mode and rebaselines.
                            FetchNewTimeStamp();
                            MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.SaveSuccess", Globals.GetInstance().Culture), 
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            m_bResult = true;
                            m_iPageSaved = 1;

                            DisableAll();
                            m_appWindow.Globals.CurrentOperation = "SaveOnModify";
                            SetButtons();
                            SaveScreenValues();
                            m_bSaveSuccess = true;
                        }
                        else if (result == -205)
                        {
                            // On status -205 in Modify mode the screen returns to view mode. Show
                            // reloads the record and its driver lists from the business object,
                            // which drops the picklist edits, and the page is marked saved so no
                            // prompt follows.
                            MessageBox.Show(ResourceHandler.GetValue("DrvGrpDetails.DriverDeleted", Globals.GetInstance().Culture), 
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                                MessageBoxIcon.Information);
                            
                            Globals.GetInstance().CurrentOperation = "DoubleClick";
                            Show(ref m_dsDrvGrpDetails, m_iCurRec);
                            SetButtons();
                            DisableAll();
                            m_iPageSaved = 1;
                        }
                        //if this error comes then, its assumed that record has been deleted from another system
                        //set the page to double click mode
                        else if (result == (int)ErrorCodes.DB_DELETED)
                        {
                            // DB_DELETED means another session removed the group. The list is
                            // reloaded, the last row is shown, or the user goes back to the list
                            // screen when no rows remain.
                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            blnTimeStampError = true;							

                            Globals.GetInstance().CurrentOperation = "DoubleClick";
                            SetButtons();

                            //Bind the recordset again
                            int iStatus = 0;
                            iStatus = m_DrvGrpDetailsBO.GetDrvGrpList(ref m_dsDrvGrpDetails);
                            if (iStatus != 0)
                            {
                                MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Logger.GetInstance().Log("Could not get Driver Group List", "GetDSSaveOnAdd", "UIDriverGroupDetails");
                            }
                                else
                                {
                                    // After a successful reload the pointer moves to the last row,
                                    // so the clamp below only matters when the reload failed.
                                    m_iCurRec = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                                }

                            //Moving record pointer to the last available record .
                            if (m_iCurRec > m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1)
                            {
                                int j;
                                j = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                                m_iCurRec = j;
                            }
                            if (m_iCurRec < 0)
                            {
                                ClearAll();
                                UIDriverGroupList frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                                return;
                            }
                            Show(ref m_dsDrvGrpDetails, m_iCurRec);

                            // The globals and the value object take the ID of the row now shown,
                            // so the timestamp-error block below finds that row.
                            m_appWindow.Globals.DriverGrpID = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
                            m_DrvGrpVO.DrvGrpID = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
 
                        }
                        //if some other error occurs
                        else if (result == (int)ErrorCodes.DB_DATA_CHANGED)
                        {
                            // DB_DATA_CHANGED means the record changed in the database since it
                            // was read. Only the message and the flag are set here; the block
                            // after the reload shows the fresh data.
                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            blnTimeStampError = true;	
                        }
                        else
                        {
                            // Any other failure clears the flag so no conflict reload happens,
                            // shows the generic modify error, and stays in Modify mode.
                            blnTimeStampError = false;	
                            MessageBox.Show(ErrorHandler.GetErrorMessage(-166, Globals.GetInstance().Culture), 
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);	
                        }
                    }
                }

                //Bind the recordset again
                int i1 = 0;
                // Every attempt that passed validation ends by reloading the group list and both
                // driver tables for the current group ID, whatever the result.
                i1 = m_DrvGrpDetailsBO.GetDrvGrpList(ref m_dsDrvGrpDetails);
                if (i1 != 0)
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    Logger.GetInstance().Log("Could not get Driver Grp List", "CmdSaveClick", "UIDriverGroupDetails");
                }
                int x1 = m_DrvGrpDetailsBO.FillAvailableDrvrs(ref AvailableDrvs, m_appWindow.Globals.DriverGrpID);
                x1 = m_DrvGrpDetailsBO.FillAssignedDrvrs(ref AssignedDrvs, m_appWindow.Globals.DriverGrpID);

                // After a conflict, the screen goes back to view mode and shows the row that holds
                // the edited group's ID. If the group moved from row 4 to row 2 in the reload, row
                // 2 is shown. An empty list sends the user to the list screen instead.
                if (blnTimeStampError == true)
                {
                    Globals.GetInstance().CurrentOperation = "DoubleClick";
                    SetButtons();
                    if (m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count > 0)
                    {
                        Show(ref m_dsDrvGrpDetails, GetOriginalRowId(Convert.ToInt32(m_DrvGrpVO.DrvGrpID)));
                    }
                    else
                    {
                        UIDriverGroupList frmDriverGrppList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                  ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                        return;
                    }
                    FetchNewTimeStamp();
                    // The reload replaced the picklists, so earlier moves no longer count as
                    // changes.
                    intLstBoxUpdated = 0;
                }
                // A final timestamp read for the current ID, then both lists are left without a
                // selection.
                FetchNewTimeStamp();
                lstAddedDrvs.SelectedIndex = -1;
                lstAvailableDrvs.SelectedIndex = -1;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdSaveClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is called when a new record is been saved in the database
        /// This will move the data reader pointer to the currently added record
        /// </summary>
        private void GetDSSaveOnAdd()
        {
            // Reloads the group list after an add and treats the last row as the newly added
            // record, so later navigation starts from there.
            try
            {
                Logger.GetInstance().Log("Function called when new record added", "GetDSSaveOnAdd", "UIDriverGroupDetails");
                //Bind the recordset again
                int iStatus = 0;
                iStatus = m_DrvGrpDetailsBO.GetDrvGrpList(ref m_dsDrvGrpDetails);
                if (iStatus != 0)
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    Logger.GetInstance().Log("Could not get Driver Group List", "GetDSSaveOnAdd", "UIDriverGroupDetails");
                }
                    else
                    {
                        // The pointer only moves when the reload succeeded; on failure it keeps
                        // its old value.
                        m_iCurRec = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                    }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "GetDSSaveOnAdd", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is used to fetch back the dataset row position back to the original
        /// position after it was disturbed by some other transaction
        /// </summary>
        /// <param name="inDrvGrpCode">Id which was modified by the current user</param>
        /// <returns>index of the dataset row</returns>
        public int GetOriginalRowId(int inDrvGrpCode)
        {
            // Linear search for the row whose third column (ItemArray[2]) converts to the given
            // ID. For example, with values 7, 12 and 15 and an input of 12, it returns 1. It
            // returns -1 when nothing matches or when the conversion or table lookup throws.
            try
            {
                int RowCount = -1;
                for (int i = 0; i < m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count; i++)
                {
                    if (inDrvGrpCode == Convert.ToInt32(m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i].ItemArray[2]))
                    {
                        RowCount = i;
                        // The first match wins, so a repeated ID resolves to its earliest row.
                        break;
                    }
                }
                return RowCount;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "GetOriginalRowId", "UIDriverGroupDetails");

                return -1;
            }
        }

        /// <summary>
        /// This function will fetch the latest timestamp for the Drivergroup
        /// </summary>
        private void FetchNewTimeStamp()
        {
            // Reads the timestamp for Globals.DriverGrpID into the static
            // Globals.strTimeStamp_DrvGrp. The value changes only when the read returns 0 and
            // KT_Configuration_group has a row, otherwise the previous timestamp stays. The error
            // flag is always reset, and exceptions go to the caller.
            DsTimestamp.Clear();
            int i = m_DBMaster.GetDrvGrpTimeStamp(m_appWindow.Globals.DriverGrpID, ref DsTimestamp);
            if (i == 0 && DsTimestamp.Tables["KT_Configuration_group"].Rows.Count > 0)
            {
                Globals.strTimeStamp_DrvGrp = DsTimestamp.Tables[0].Rows[0][0].ToString();
            }
            blnTimeStampError = false;
        }
        private void FetchNewTimeStamp_1()
        {
            // Same read without the row-count check. An empty result makes Rows[0] throw, and that
            // exception reaches the calling navigation handler's catch after Show has already
            // displayed the row.
            DsTimestamp.Clear();
            int i = m_DBMaster.GetDrvGrpTimeStamp(m_appWindow.Globals.DriverGrpID, ref DsTimestamp);
            if (i == 0)
            {
                Globals.strTimeStamp_DrvGrp = DsTimestamp.Tables[0].Rows[0][0].ToString();
            }
            blnTimeStampError = false;
        }
        /// <summary>
        /// This will be executed when you click this button
        /// If the operation is Add then the controls are cleared.
        /// If the operation is Modify then the current record is reloaded from the database
        /// and the screen is set back to the view mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdClearClick(object sender, System.EventArgs e)
        {
            // In Add mode this blanks the inputs again. In Modify mode it discards the edits by
            // reloading the record from the database and returns to view mode. In other modes
            // nothing happens.
            try
            {
                Logger.GetInstance().Log("Clear button clicked", "CmdClearClicked", "UIDriverGroupDetails");

                string operation = m_appWindow.Globals.CurrentOperation;//get the current operation

                //clear screen according to operations
                switch (operation)
                {
                    case "Add":
                        {
                            // ClearAll resets the text boxes and both lists. The baselines and
                            // intLstBoxUpdated are left as they were.
                            ClearAll();
                            //refresh fields to blank
                            txtCode.Focus();
                            //Refresh the values in the picklists
                            if (lstAvailableDrvs.Items.Count > 0)
                            {
                                lstAvailableDrvs.SelectedIndex = 0;
                            }
                            if (lstAddedDrvs.Items.Count > 0)
                            {
                                lstAddedDrvs.SelectedIndex = 0;
                            }
                            break;

                        }
                    case "Modify":
                        {
                            //refresh the dataset
                            m_dsDrvGrpDetails.RejectChanges();
                            // RejectChanges drops pending edits in the DataSet and Clear empties
                            // every table, so the reload starts from nothing.
                            m_dsDrvGrpDetails.Clear();
                            //Bind the recordset again
                            int iStatus = m_DrvGrpDetailsBO.GetDrvGrpList(ref m_dsDrvGrpDetails);
                            if (iStatus != 0)
                            {
                                MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), 
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                Logger.GetInstance().Log("Could not get Driver List", "cmdClearClick", "UIDriverGroupDetails");
                            }

                            // The current group is found again by ID in the reloaded rows. The ID
                            // conversion throws on an empty value, which ends in the catch.
                            m_iCurRec = GetOriginalRowId(Convert.ToInt32(m_appWindow.Globals.DriverGrpID));
                            if (m_iCurRec == -1)
                            {
                                // A result of -1 means the group no longer exists. The same
                                // recovery as a concurrent delete runs: view mode, reload, last
                                // row, or the list screen when empty.
                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, 
                                    MessageBoxIcon.Information);
                                blnTimeStampError = true;

                                Globals.GetInstance().CurrentOperation = "DoubleClick";
                                SetButtons();

                                //Bind the recordset again
                                iStatus = m_DrvGrpDetailsBO.GetDrvGrpList(ref m_dsDrvGrpDetails);
                                if (iStatus != 0)
                                {
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Logger.GetInstance().Log("Could not get Driver Group List", "GetDSSaveOnAdd", "UIDriverGroupDetails");
                                }
                                else
                                {
                                    m_iCurRec = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                                }

                                //Moving record pointer to the last available record .
                                if (m_iCurRec > m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1)
                                {
                                    int j;
                                    j = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count - 1;
                                    m_iCurRec = j;
                                }
                                if (m_iCurRec < 0)
                                {
                                    ClearAll();
                                    UIDriverGroupList frmDriverGroupList = new UIDriverGroupList(m_appWindow, ref m_panelContent,
                                    ref m_panelContentNavBar, ref m_panelCountryIdentifier);
                                    return;
                                }
                                Show(ref m_dsDrvGrpDetails, m_iCurRec);

                                // The globals follow the row shown, so the fills below load that
                                // group's drivers.
                                m_appWindow.Globals.DriverGrpID = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
                                m_DrvGrpVO.DrvGrpID = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
                            }
                            //Show the current Record
                            Show(ref m_dsDrvGrpDetails, m_iCurRec);
                            //Get the new time stamp
                            FetchNewTimeStamp();

                            // Show already filled the driver tables. They are filled again for the
                            // current ID before LoadScreenValues rebinds the lists to them.
                            m_DrvGrpDetailsBO.FillAvailableDrvrs(ref AvailableDrvs, m_appWindow.Globals.DriverGrpID);
                            m_DrvGrpDetailsBO.FillAssignedDrvrs(ref AssignedDrvs, m_appWindow.Globals.DriverGrpID);
                            // LoadScreenValues writes the baseline back to the text boxes. Show
                            // set the baseline from the database row, so the boxes end up with the
                            // stored values.
                            LoadScreenValues();

                            //disable controls for modify operations
                            DisableAll();
                            // View-mode button set: navigation, Add, Modify and Delete on, Save
                            // and Clear off. The mode is set to DoubleClick only after Show, so
                            // Show ran with Modify behaviour and its selections are cleared here.
                            cmdFstRec.Enabled = true;
                            cmdPrevRec.Enabled = true;
                            cmdNextRec.Enabled = true;
                            cmdLastRec.Enabled = true;
                            cmdAdd.Enabled = true;
                            cmdModify.Enabled = true;
                            cmdDelete.Enabled = true;
                            cmdSave.Enabled = false;
                            cmdClear.Enabled = false;
                            m_appWindow.Globals.CurrentOperation = "DoubleClick";
                            lstAvailableDrvs.SelectedIndex = -1;
                            lstAddedDrvs.SelectedIndex = -1;
                            break;
                        }
                    default:
                        {
                            // In view or post-save modes there is nothing to clear.
                            break;
                        }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdClearClick", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is called for operations that are not handled in SetButtons
        /// </summary>
        private void ShowButtons()
        {
            // Only logs. SetButtons' default case therefore leaves every button as it was when the
            // mode string matches none of the known operations.
            try
            {
                Logger.GetInstance().Log("Function called to show the buttons based on the previous operation performed", "ShowButtons", "UIDriverGroupDetails");
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "ShowButtons", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function sets the control for Add,Modify operation. Based on the value of the m_CurrentOperation we set the buttons accordingly.
        /// </summary>
        public void  SetButtons()
        {
            // Maps CurrentOperation to enabled controls. Add and Modify open the inputs, and
            // DoubleClick, SaveOnAdd and SaveOnModify give the same view-mode set. Unknown modes
            // change nothing.
            try
            {
                Logger.GetInstance().Log("Inside Set buttons function, button clicked = "+m_appWindow.Globals.CurrentOperation, "SetButtons", "UIDriverGroupDetails");

                switch (m_appWindow.Globals.CurrentOperation)
                {
                    //if operation Add , then show the buttons meant for add operation
                    case "Add":
                        // Calling this in Add mode also clears the inputs and reloads the
                        // available list through ClearAll, so any typed entry is lost.
                        EnableAll();
                        ClearAll();
                        cmdAdd.Enabled = false;
                        cmdModify.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdFstRec.Enabled = false;
                        cmdPrevRec.Enabled = false;
                        cmdNextRec.Enabled = false;
                        cmdLastRec.Enabled = false;
                        // SetAddRemButtons runs after EnableAll so the picklist buttons follow the
                        // list counts rather than staying on.
                        SetAddRemButtons();
                       
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;
                        break;

                    //if operation Modify , then show the buttons meant for Modify operation
                    case "Modify":
                        EnableAll();
                        //disable controls which should be disabled in modify operation
                        cmdModify.Enabled = false;
                        // Entering Modify mode reads a fresh timestamp for the current group.
                        FetchNewTimeStamp();
                        cmdFstRec.Enabled = true;
                        cmdPrevRec.Enabled = true;
                        cmdNextRec.Enabled = true;
                        cmdLastRec.Enabled = true;
                        
                        SetAddRemButtons();
                        cmdAdd.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;                    
                        break;

                    case "DoubleClick":
                        {
                            // View mode: inputs and picklists are locked, navigation, Add, Modify
                            // and Delete are open, Save and Clear are off.
                            DisableAll();
                            cmdSave.Enabled = false;
                            cmdClear.Enabled = false;
                            cmdFstRec.Enabled = true;
                            cmdPrevRec.Enabled = true;
                            cmdNextRec.Enabled = true;
                            cmdLastRec.Enabled = true;
                            cmdAddAllDrv.Enabled = false;
                            cmdAddDrv.Enabled = false;
                            cmdRemAllDrv.Enabled = false;
                            cmdRemDrv.Enabled = false;
                            cmdAdd.Enabled = true;
                            cmdModify.Enabled = true;
                            cmdDelete.Enabled = true;
                            break;
                        }

                    //if it is called from save on Add then do the below process.
                    case "SaveOnAdd" :
                        {
                            // After a successful add, the button set is identical to view mode.
                            DisableAll();
                            cmdSave.Enabled = false;
                            cmdClear.Enabled = false;
                            cmdFstRec.Enabled = true;
                            cmdPrevRec.Enabled = true;
                            cmdNextRec.Enabled = true;
                            cmdLastRec.Enabled = true;
                            cmdAddAllDrv.Enabled = false;
                            cmdAddDrv.Enabled = false;
                            cmdRemAllDrv.Enabled = false;
                            cmdRemDrv.Enabled = false;
                            cmdAdd.Enabled = true;
                            cmdModify.Enabled = true;
                            cmdDelete.Enabled = true;
                            break;
                        }
                    //if it is called from save on Modify then do the below process.
                    case "SaveOnModify" :
                        {
                            // After a successful update, the button set is again identical to view
                            // mode.
                            DisableAll();
                            cmdSave.Enabled = false;
                            cmdClear.Enabled = false;
                            cmdFstRec.Enabled = true;
                            cmdPrevRec.Enabled = true;
                            cmdNextRec.Enabled = true;
                            cmdLastRec.Enabled = true;
                            cmdAddAllDrv.Enabled = false;
                            cmdAddDrv.Enabled = false;
                            cmdRemAllDrv.Enabled = false;
                            cmdRemDrv.Enabled = false;
                            cmdAdd.Enabled = true;
                            cmdModify.Enabled = true;
                            cmdDelete.Enabled = true;
                            break;
                        }
                    default:
                    {
                        //call the function to show the buttons according to the current operation
                        ShowButtons();
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "SetButtons", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is used to set the tooltip to each control on the screen
        /// </summary>
        private void SetToolTip()
        {
            try
            {
                Logger.GetInstance().Log("Setting the ToolTip", "SetToolTip", "UIDriverGroupDetails");
				// Only the ten command buttons get tooltips; the picklist buttons and text boxes
				// get none.
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdBack,ResourceHandler.GetValue("SiteDetails.cmdBackToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdFstRec,ResourceHandler.GetValue("SiteDetails.cmdFirstToolTip", Globals.GetInstance().Culture));	
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdPrevRec,ResourceHandler.GetValue("SiteDetails.cmdPreviousToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdNextRec,ResourceHandler.GetValue("SiteDetails.cmdNextToolTip", Globals.GetInstance().Culture));	
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdLastRec,ResourceHandler.GetValue("SiteDetails.cmdLastToolTip", Globals.GetInstance().Culture));	
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdAdd,ResourceHandler.GetValue("SiteDetails.cmdAddToolTip", Globals.GetInstance().Culture));	
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdDelete,ResourceHandler.GetValue("SiteDetails.cmdDeleteToolTip", Globals.GetInstance().Culture));	
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdModify,ResourceHandler.GetValue("SiteDetails.cmdModifyToolTip", Globals.GetInstance().Culture));	
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdSave,ResourceHandler.GetValue("SiteDetails.cmdSaveToolTip", Globals.GetInstance().Culture));	
				m_toolTipDrvGrpDetials.SetToolTip(this.cmdClear,ResourceHandler.GetValue("SiteDetails.cmdClearToolTip", Globals.GetInstance().Culture));		
			}
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "SetToolTip", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function will check for modifications that is done against the record
        /// </summary>
        /// <returns></returns>
        private int CheckIfModifyDone()
        {
            // Modify-mode change test: trimmed code and description against the baseline, then the
            // picklist flag. The first difference returns 1 and none returns 0. An exception
            // returns -1, which callers testing for 1 treat as unchanged.
            try
            {
                Logger.GetInstance().Log("Checking if modification has been done on screen", "CheckModifyDone", "UIDriverGroupDetails");

                m_iChangesMade = 0;


                // The comparison is case-sensitive against the uppercased baseline, so typing
                // "grp1" where the baseline is "GRP1" reports a change.
                if (m_strCode != txtCode.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                else if (m_strDesc != txtDesc.Text.Trim())
                {
                    m_iChangesMade = 1;
                }
                
                else if (intLstBoxUpdated == 1)
                {
                    m_iChangesMade = 1;
                }              
                return m_iChangesMade;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckIfModifyDone", "UIDriverGroupDetails");
                return -1;
            }
        }


        /// <summary>
        /// Initialise the values for the global variables related to add operation
        /// </summary>
        private void InitForAddChanges()
        {
            try
            {
                Logger.GetInstance().Log("Initialising for additioon changes", "InitForAddChanges", "UIDriverGroupDetails");

                // Empty baselines mean any entered code counts as new for the duplicate check.
                // m_bDirty is reset as well, and it is static, so every instance sees the reset.
                m_strCode = "";
                m_strDesc = "";
                m_bDirty = false;
            }
            catch(Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "InitForAddChanges", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is to show the dataset values into the UI
        /// </summary>
        /// <param name="indsDrvGrp">Driver group dataset</param>
        /// <param name="m_index">Index to the row in the dataset that is being displayed</param>
        public void Show(ref DataSet indsDrvGrp, int m_index)
        {
            // Shows row m_index of the given DataSet. It copies code and description into the
            // boxes and baselines, sets the group ID from the third column, reloads and binds both
            // driver tables, and then sets selections by mode. An index outside the rows throws
            // inside and is reported by the catch, after m_iCurRec has already been updated.
            try
            {
                Logger.GetInstance().Log("Inside the show function", "Show", "UIDriverGroupDetails");
                // The field now refers to the caller's DataSet, so later reloads through
                // m_dsDrvGrpDetails affect that same object.
                m_dsDrvGrpDetails = indsDrvGrp;
                m_iCurRec = m_index;

                // If the Code column is missing, the code box and baseline keep their previous
                // values; the same applies to Description below.
                dCol = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["Code"];
                if (dCol != null)
                {
                    dColIndex = dCol.Ordinal;
                    txtCode.Text = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec].ItemArray[(int)dColIndex].ToString();
                    // The baseline is uppercased while the box shows the stored text as it is.
                    m_strCode = txtCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture);
                }

                dCol = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["Description"];
                if (dCol != null)
                {
                    dColIndex = dCol.Ordinal;
                    txtDesc.Text = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec].ItemArray[(int)dColIndex].ToString();
                    m_strDesc = txtDesc.Text.Trim();
                }

                // The group ID is taken by position from the third column, the same column
                // GetOriginalRowId searches.
                m_appWindow.Globals.DriverGrpID = m_dsDrvGrpDetails.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[m_iCurRec].ItemArray[2].ToString();
                // Both driver tables are refilled for this group before the lists are bound to
                // them.
                m_DrvGrpDetailsBO.FillAvailableDrvrs(ref AvailableDrvs, m_appWindow.Globals.DriverGrpID);
                m_DrvGrpDetailsBO.FillAssignedDrvrs(ref AssignedDrvs, m_appWindow.Globals.DriverGrpID);

                lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAvailableDrvs.DisplayMember = "Name";
                lstAvailableDrvs.ValueMember = "kf_drv_code";


                lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAddedDrvs.DisplayMember = "Name";
                lstAddedDrvs.ValueMember = "kf_drv_code";
                
                // SaveOnAdd is not named in this test, so it takes the editing branch. That branch
                // sets the picklist buttons and selects first items; the view branch reads a
                // timestamp and leaves the lists unselected.
                if ((m_appWindow.Globals.CurrentOperation != "DoubleClick") && (m_appWindow.Globals.CurrentOperation != "SaveOnModify")) 
                {
                    SetAddRemButtons();
                    if (lstAvailableDrvs.Items.Count > 0)
                    {
                        lstAvailableDrvs.SelectedIndex = 0;
                    }
                    if (lstAddedDrvs.Items.Count > 0)
                    {
                        lstAddedDrvs.SelectedIndex = 0;
                    }
                }
                else
                {
                    FetchNewTimeStamp();
                    lstAvailableDrvs.SelectedIndex = -1;
                    lstAddedDrvs.SelectedIndex = -1;
                }                
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "Show", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function enables the add/remove buttons according to the list box contents.
        /// </summary>
		private void SetAddRemButtons()
		{
			// Turns the remove buttons on only when the assigned list has items and the add
			// buttons on only when the available list has items. With 0 assigned and 5 available,
			// "<" and "<<" are off and ">" and ">>" are on.
			if(lstAddedDrvs.Items.Count == 0)
			{
                cmdRemAllDrv.Enabled = false;
                cmdRemDrv.Enabled = false; 
			}
			else
			{
                cmdRemAllDrv.Enabled = true;
                cmdRemDrv.Enabled = true; 
			}

			if(lstAvailableDrvs.Items.Count == 0)
			{
                cmdAddAllDrv.Enabled = false;
                cmdAddDrv.Enabled = false; 
			}
			else
			{
                cmdAddAllDrv.Enabled = true;
                cmdAddDrv.Enabled = true; 
			}

            // Both selections are always cleared at the end, so callers that want a preselected
            // item must set it afterwards.
            lstAvailableDrvs.SelectedIndex = -1;
            lstAddedDrvs.SelectedIndex = -1;
		}

        /// <summary>
        /// This function is used to clear the controls on the screen
        /// </summary>
        public void ClearAll()
        {
            // Blanks both text boxes, empties the assigned table if one exists, refills the
            // available table with group ID "0", and resets the picklist buttons. Baselines and
            // intLstBoxUpdated are left unchanged.
            try
            {
                Logger.GetInstance().Log("Function called to clear all entries", "ClearAll", "UIDriverGroupDetails");

                txtDesc.Text = "";
                txtCode.Text = "";


                // With no assigned table yet there is nothing to clear, and the right list stays
                // as it was.
                if (AssignedDrvs.Tables.Count > 0)
                {
                    AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Clear();
                    AssignedDrvs.AcceptChanges();
                    lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                    lstAddedDrvs.DisplayMember = "Name";
                    lstAddedDrvs.ValueMember = "kf_drv_code";
                }
                // The available list is rebuilt from the business object rather than from the
                // drivers that were just unassigned.
                m_DrvGrpDetailsBO.FillAvailableDrvrs(ref AvailableDrvs, "0");
                lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAvailableDrvs.DisplayMember = "Name";
                lstAvailableDrvs.ValueMember = "kf_drv_code";
                SetAddRemButtons();

            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "ClearAll", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is to check whether any changes have been made to the entries in the UI
        /// </summary>
        /// <returns></returns>
        public int CheckForChanges()
        {
            // Add-mode change test: any text in either box, without trimming, so a single space
            // counts, or any picklist move returns 1. An empty entry with no moves returns 0, and
            // an exception returns -1.
            try
            {
                Logger.GetInstance().Log("Function called to check if any changes have been made to the entries", "CheckForChanges", "UIDriverGroupDetails");

                m_iChangesMade = 0;

                Logger.GetInstance().Log("Checking if any changes have been made", "CheckForChanges", "UIDriverGroupDetails");

                // The code box is tested first; the description and the picklist flag are checked
                // only while nothing has been found.
                if (txtCode.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtDesc.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (intLstBoxUpdated == 1)
                {
                    m_iChangesMade = 1;
                }

                return m_iChangesMade;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckForChanges", "UIDriverGroupDetails");

                return -1;
            }
        }

        /// <summary>
        /// This function is  used to enable all the controls on the UI
        /// </summary>
        public void EnableAll()
        {
            // Turns every input and picklist control on whatever the list counts. Callers that
            // care about empty lists call SetAddRemButtons afterwards.
            try
            {
                Logger.GetInstance().Log("Function called to enable all controls", "EnableAll", "UIDriverGroupDetails");
                txtDesc.Enabled = true;
                txtCode.Enabled = true;
                cmdAddDrv.Enabled = true;
                cmdAddAllDrv.Enabled = true;
                cmdRemDrv.Enabled = true;
                cmdRemAllDrv.Enabled = true;
                lstAddedDrvs.Enabled = true;
                lstAvailableDrvs.Enabled = true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "EnableAll", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is to save the values in the UI to global variables. This is necessary to compare
        /// to changes when save button is clicked.
        /// </summary>
        private void SaveScreenValues()
        {
            // Records the current entry as the baseline for CheckIfModifyDone and the duplicate
            // check. The code is uppercased but not trimmed, the description is stored as typed,
            // and m_bDirty is reset.
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables", "SaveScreenValues", "UIDriverGroupDetails");

                m_strCode = txtCode.Text.ToUpper(CultureInfo.InvariantCulture);
                m_strDesc = txtDesc.Text;              
                m_bDirty = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "SaveScreenValues", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is used to load back all the values in the global variable to the UI
        /// </summary>
        private void LoadScreenValues()
        {
            // Writes the baseline back into the text boxes and rebinds both lists to the current
            // driver tables without reloading them.
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables", "LoadScreenValues", "UIDriverGroupDetails");
                txtDesc.Text = m_strDesc;               
                txtCode.Text = m_strCode.ToUpper(CultureInfo.InvariantCulture);

                lstAvailableDrvs.DataSource = AvailableDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAvailableDrvs.DisplayMember = "Name";
                lstAvailableDrvs.ValueMember = "kf_drv_code";

                lstAddedDrvs.DataSource = AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"];
                lstAddedDrvs.DisplayMember = "Name";
                lstAddedDrvs.ValueMember = "kf_drv_code";

            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "LoadScreenValues", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function is used to disable all controls on the UI
        /// </summary>
        public void DisableAll()
        {
            // Locks the text boxes, both lists and the picklist buttons. The command buttons are
            // left for SetButtons or the caller to set.
            try
            {
                Logger.GetInstance().Log("Function called to disable all controls", "DisableAll", "UIDriverGroupDetails");
                txtCode.Enabled = false;
                txtDesc.Enabled = false;
                lstAddedDrvs.Enabled  = false;
                lstAvailableDrvs.Enabled = false;
                cmdAddDrv.Enabled = false;
                cmdAddAllDrv.Enabled = false;
                cmdRemDrv.Enabled = false;
                cmdRemAllDrv.Enabled = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "DisableAll", "UIDriverGroupDetails");
            }
        }

        /// <summary>
        /// This function only logs the call; no columns are disabled on this screen
        /// </summary>
        public void DisableColumns()
        {
            try
            {
                Logger.GetInstance().Log("Disabling extra columns that have been queried", "DisableColumns", "UIDriverGroupDetails");				
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "DisableColumns", "UIDriverGroupDetails");
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
