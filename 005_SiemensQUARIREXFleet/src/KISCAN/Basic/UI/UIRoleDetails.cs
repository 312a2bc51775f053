/*
 * Drives a Windows Forms screen that shows, adds, modifies and deletes roles and the per-module
 * feature privileges of each role. The constructor moves its group box and navigation buttons into
 * panels owned by the main window and registers callbacks there. After that, the shared
 * CurrentOperation string decides button states and which branch each handler takes. Roles are
 * rows of KT_ROLES in m_dsRoleDetails, indexed by m_iCurRec, and two list boxes are bound to the
 * available and assigned module tables. Choosing a module redraws feature checkboxes, and saving
 * turns them, in layout order, into a VOPrivileges array for BOSecurity.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Resources;
using System.Globalization;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIRoleDetails.
	/// </summary>
	public class UIRoleDetails : System.Windows.Forms.Form
	{
		#region Control Declarations

		private System.Windows.Forms.Panel pnlContent;

		private System.Windows.Forms.Label lblAssMods;

		private System.Windows.Forms.Label lblAvailableMods;

		private System.Windows.Forms.TextBox txtRoleDescription;

		private System.Windows.Forms.TextBox txtRoleCode;

		private System.Windows.Forms.Label lblRoleDescription;

		private System.Windows.Forms.Label lblRoleCode;

		private System.Windows.Forms.GroupBox grpModuleAccess;

		private System.Windows.Forms.CheckBox chkSelectAll;

		private System.Windows.Forms.Label lblUserRole;

		private System.Windows.Forms.ComboBox cboRole;

		private System.Windows.Forms.Panel pnlContentNavigation;

		private System.Windows.Forms.Button cmdLastRec;

		private System.Windows.Forms.Button cmdNextRec;

		private System.Windows.Forms.Button cmdPrevRec;

		private System.Windows.Forms.Button cmdFstRec;

		private System.Windows.Forms.Button cmdAdd;

		internal System.Windows.Forms.Button cmdBack;

		internal System.Windows.Forms.Button cmdModify;

		internal System.Windows.Forms.Button cmdSave;

		internal System.Windows.Forms.Button cmdClear;

		internal System.Windows.Forms.Button cmdDelete;

		private System.Windows.Forms.Panel pnlCountryIdentifier;

        private System.Windows.Forms.GroupBox grpbxCommon;

		private System.Windows.Forms.GroupBox grpbxModulesList;

        private System.Windows.Forms.GroupBox grpbxRoles;

		private System.Windows.Forms.Button cmdRemModules;

		private System.Windows.Forms.Button cmdAddModule;

		private System.Windows.Forms.ListBox lstAssigned;

		private System.Windows.Forms.ListBox lstAvailable;

		/// <summary>
		/// Scratch column that Show uses to look up a KT_ROLES column by name. It is null when the
		/// table lacks that column, and Show then leaves the matching text box unchanged.
		/// </summary>
		private DataColumn dCol;

		/// <summary>
		/// Ordinal of dCol, used by Show to index the row's ItemArray.
		/// </summary>
		private long dColIndex;

		/// <summary>
		/// Nothing in this class assigns a container here, so Dispose finds it null and goes
		/// straight to the base call.
		/// </summary>
		private System.ComponentModel.Container components = null;

        //Adding Private Members 
        private bool m_bSaveSuccess = false;
        
		/// <summary>
		/// Host panel from the main window that receives grpbxCommon. It is kept so that UIRoleList
		/// can be built on the same panels when this screen hands back.
		/// </summary>
		public Panel m_panelContent;
		/// <summary>
		/// Host navigation panel that receives the command buttons. It is passed on to UIRoleList
		/// when the screen is left.
		/// </summary>
		public Panel m_panelContentNavBar;
		/// <summary>
		/// Host panel that the constructor empties. It is passed on to UIRoleList when the screen
		/// is left.
		/// </summary>
		public Panel m_panelCountryIdentifier;
		
		/// <summary>
		/// Field initializers run before the constructor body. The button images are loaded during
		/// layout, so their Globals.IconLocation is read from this fresh MainWindow. The
		/// constructor replaces it with the caller's window only after layout.
		/// </summary>
		private MainWindow m_appWindow = new MainWindow();
		
		/// <summary>
		/// Index of the displayed role among the KT_ROLES rows. Navigation, delete and reload paths
		/// move it and clamp it to Rows.Count - 1.
		/// </summary>
		private int	m_iCurRec=0;
		/// <summary>
		/// Set to 1 once the code, description and duplicate checks pass, and to 0 when one of them
		/// fails.
		/// </summary>
		private int	m_iSaveNow=0;
		/// <summary>
		/// Returned by ResultedCallback. CmdSaveClick sets it false on entry and true only after a
		/// successful add or modify.
		/// </summary>
		private bool m_bResult=false;

		/// <summary>
		/// Result holder shared by CheckForChanges and CheckIfModifyDone. Each of them resets it to
		/// 0 at the start.
		/// </summary>
		private int m_iChangesMade=0;

		/// <summary>
		/// Upper-cased role code that the screen last showed or saved. CheckIfModifyDone compares
		/// the text box with it, and the duplicate checks accept a code equal to it, so a role can
		/// keep its own code.
		/// </summary>
		private  string m_strRoleCode="";
		/// <summary>
		/// Upper-cased description baseline for CheckIfModifyDone. Show and SaveScreenValues set
		/// it, and InitForAddChanges empties it.
		/// </summary>
		private  string m_strRoleDesc="";

        /// <summary>
        /// Business object behind every database call on this screen: role lists, module lists,
        /// features, privilege values, saves, deletes and timestamps.
        /// </summary>
        private BOSecurity m_SecurityBO; 
        /// <summary>
        /// Role list in table KT_ROLES. Show adopts the caller's dataset here, and the reload paths
        /// refill it through GetRoleList.
        /// </summary>
        private DataSet m_dsRoleDetails=null;

        /// <summary>
        /// Role code and description handed to SaveRole or UpdateRole when no privileges are saved.
        /// Its RoleCode also follows the id returned by a save.
        /// </summary>
        private VOPrivileges m_RolePrivilegesVO; 
        
        /// <summary>
        /// Set to 1 after a successful save and to 0 when Add or Modify is pressed. While it is 1,
        /// CmdBackClick and AutoSaveonNavigate skip the unsaved-changes prompt, and CmdSaveClick
        /// skips the save step.
        /// </summary>
        private int m_iPageSaved =0;
       /// <summary>
       /// Raised when a save or delete reports a concurrency code; the tail of the save and remove
       /// paths then reloads the role list and reshows the role. FetchNewTimeStamp clears it, so it
       /// has to be tested before that call.
       /// </summary>
       private bool blnTimeStampError=false;
		#endregion
        /// <summary>
        /// Modules not yet assigned to the role, bound to lstAvailable through table KT_MODULE.
        /// </summary>
        private DataSet AvailableModules = new DataSet();
        /// <summary>
        /// Modules assigned to the role, bound to lstAssigned. It holds no table until
        /// FillAssignedModules or cmdAddModulesClick creates one, which is why code that uses it
        /// tests Tables.Count first.
        /// </summary>
        private DataSet AssignedModules = new DataSet();
		/// <summary>
		/// Set to 1 after a module is moved between the lists without a save. CheckForChanges and
		/// CheckIfModifyDone reset it when they reach it.
		/// </summary>
		private int intLstBoxUpdated=0;
		/// <summary>
		/// Set to 1 after a feature or sub-feature checkbox is clicked, and reset by the Display
		/// methods. While it is set, the move and double-click handlers offer to save the displayed
		/// module.
		/// </summary>
		private int intChkBoxUpdated=0;
        /// <summary>
        /// Receives the role's timestamp row in FetchNewTimeStamp.
        /// </summary>
        private DataSet DsTimestamp = new DataSet();
		private DataSet dsDatabases= new DataSet(); 
		// Adding Tool Tip 
		private ToolTip m_toolTipDrvGrpDetials = new ToolTip();
		// Variable to show the toolTip	
		private bool m_bShowTooltip = true;
		/// <summary>
		/// Number of feature (heading) checkboxes, from GetMasterPrivileges. The loops in
		/// DisableAll, ClearAll and EnableAll run to this count, so before the first draw the count
		/// of 0 keeps them off the arrays, which are still null.
		/// </summary>
		private int iMasterFields=0;
		/// <summary>
		/// For each feature, how many sub-feature checkboxes were drawn under it. The save code
		/// walks it in order so that sub-feature slot j lines up with its feature. For example,
		/// {2,0,3} puts slots 0-1 under the first feature and slots 2-4 under the third.
		/// </summary>
		private int[] iInnerCount=null;
		/// <summary>
		/// Number of sub-feature checkbox slots allocated, one for each feature row that
		/// GetFeatures returns.
		/// </summary>
		private int iSubMasterFields=0;
		/// <summary>
		/// Feature heading checkboxes, created anew on each draw. Their index order is the order in
		/// which the headings appear on screen.
		/// </summary>
		private System.Windows.Forms.CheckBox[] chkMasterFeatures=null;
		/// <summary>
		/// Sub-feature checkboxes in drawing order. The slices given by iInnerCount map them to
		/// their feature.
		/// </summary>
		private System.Windows.Forms.CheckBox[] chkSubMasterFeatures=null;
		/// <summary>
		/// Set to 1 when a list double-click redraws the checkboxes, and to 0 in view mode.
		/// </summary>
		private int	listFlag=0;
		/// <summary>
		/// Set to 1 while a module moved into the assigned list is not yet saved, or after
		/// fncSavePermissions stopped. Callers read it right after fncSavePermissions to decide
		/// whether to stop.
		/// </summary>
		private int intAssignedLstBxAdded=0;

		/// <summary>
		/// Privilege records that fncSavePermissions and CmdSaveClick build from the checkboxes:
		/// one per sub-feature plus one per feature without sub-features.
		/// </summary>
		VOPrivileges[] vo=null;

		/// <summary>
		/// Id of the module whose checkboxes are on screen; the next save writes it into each
		/// record's ModuleId. It is set when a module is added, or when a checkbox or Select All is
		/// used while an assigned module is selected.
		/// </summary>
		private string strPrevModuleID="";
		private int intPrevIndex=0;
		/// <summary>
		/// Module id that the last save wrote. cmdRemModulesClick compares it with strPrevModuleID
		/// to detect an added module that was never saved.
		/// </summary>
		private string strSavedModuleID ="";
		/// <summary>
		/// In Add mode it is 0 until the first privilege save has created the role. From then on,
		/// saves reuse the returned role code instead of sending "0".
		/// </summary>
		private int intSavedOnce=0;
		/// <summary>
		/// 1 when the checkboxes on screen came from DisplayUserPrivilegesAssigned, 0 after a
		/// preview of an available module. Saves build privilege records only when it is 1.
		/// </summary>
		private int ChkBxDisplayed=0;
		/// <summary>
		/// Size of the vo array, recounted before each build.
		/// </summary>
		private int voCount=0;   
        /// <summary>
        /// Value of the last double-clicked assigned module, which fncSavePermissions can fall back
        /// on as the module id. "0" means none yet.
        /// </summary>
        private string strAssSelectedVal = "0";
        /// <summary>
        /// Value of the last double-clicked available module.
        /// </summary>
        private string strAvailableSelectedVal="0";
       //Added For Delete
        private DataSet dsdataPrivileges = new DataSet();

		/// <summary>
		/// The field is static, so every instance of this form shares one flag. ReceiveCallback
		/// sets it from the change checks, and InitForAddChanges and SaveScreenValues clear it.
		/// </summary>
		private static bool m_bDirty = false;
		
		/// <summary>
		/// Standard constructor of the 'UIRoleDetails' class.
		///</summary>
		public UIRoleDetails(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent,ref System.Windows.Forms.Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			ResourceManager rm = new ResourceManager(typeof(Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UIRoleDetails));
            // The business object and role dataset exist before layout because InitForAddChanges
            // and SetButtons, called at the end, use them.
            m_SecurityBO = new BOSecurity(); 
            m_dsRoleDetails = new DataSet();
		

			#region Constructor part

			#region Layout
			this.pnlContent = new System.Windows.Forms.Panel();
			this.grpbxCommon = new System.Windows.Forms.GroupBox();
			this.grpbxModulesList = new System.Windows.Forms.GroupBox();
			this.cmdRemModules = new System.Windows.Forms.Button();
			this.cmdAddModule = new System.Windows.Forms.Button();
			this.lblAssMods = new System.Windows.Forms.Label();
			this.lblAvailableMods = new System.Windows.Forms.Label();
			this.lstAssigned = new System.Windows.Forms.ListBox();
			this.lstAvailable = new System.Windows.Forms.ListBox();
			this.grpbxRoles = new System.Windows.Forms.GroupBox();
			this.txtRoleDescription = new System.Windows.Forms.TextBox();
			this.txtRoleCode = new System.Windows.Forms.TextBox();
			this.lblRoleDescription = new System.Windows.Forms.Label();
			this.lblRoleCode = new System.Windows.Forms.Label();
			this.grpModuleAccess = new System.Windows.Forms.GroupBox();
			this.chkSelectAll = new System.Windows.Forms.CheckBox();
			this.lblUserRole = new System.Windows.Forms.Label();
			this.cboRole = new System.Windows.Forms.ComboBox();
			this.pnlContentNavigation = new System.Windows.Forms.Panel();
			this.cmdLastRec = new System.Windows.Forms.Button();
			this.cmdNextRec = new System.Windows.Forms.Button();
			this.cmdPrevRec = new System.Windows.Forms.Button();
			this.cmdFstRec = new System.Windows.Forms.Button();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.cmdModify = new System.Windows.Forms.Button();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdClear = new System.Windows.Forms.Button();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.pnlCountryIdentifier = new System.Windows.Forms.Panel();
			// Layout is suspended on each container while its children are added, and resumed for
			// all of them after the last property is set, so positions are applied in one pass.
			this.pnlContent.SuspendLayout();
			this.grpbxCommon.SuspendLayout();
			this.grpbxModulesList.SuspendLayout();
			this.grpbxRoles.SuspendLayout();
			this.grpModuleAccess.SuspendLayout();
			this.pnlContentNavigation.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContent
			// 
			this.pnlContent.Controls.Add(this.grpbxCommon);
			this.pnlContent.Controls.Add(this.lblUserRole);
			this.pnlContent.Controls.Add(this.cboRole);
			this.pnlContent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pnlContent.Location = new System.Drawing.Point(0, 168);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(1040, 584);
			this.pnlContent.TabIndex = 5;
			// 
			// grpbxCommon
			// 
			this.grpbxCommon.Controls.Add(this.grpbxModulesList);
			this.grpbxCommon.Controls.Add(this.grpbxRoles);
			this.grpbxCommon.Controls.Add(this.grpModuleAccess);
			this.grpbxCommon.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpbxCommon.Location = new System.Drawing.Point(16, 8);
			this.grpbxCommon.Name = "grpbxCommon";
			this.grpbxCommon.Size = new System.Drawing.Size(1220, 576);
			this.grpbxCommon.TabIndex = 1;
			this.grpbxCommon.TabStop = false;
			// 
			// grpbxModulesList
			// 
			this.grpbxModulesList.Controls.Add(this.cmdRemModules);
			this.grpbxModulesList.Controls.Add(this.cmdAddModule);
			this.grpbxModulesList.Controls.Add(this.lblAssMods);
			this.grpbxModulesList.Controls.Add(this.lblAvailableMods);
			this.grpbxModulesList.Controls.Add(this.lstAssigned);
			this.grpbxModulesList.Controls.Add(this.lstAvailable);
			this.grpbxModulesList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpbxModulesList.Location = new System.Drawing.Point(360, 16);
			this.grpbxModulesList.Name = "grpbxModulesList";
			this.grpbxModulesList.Size = new System.Drawing.Size(835, 140);
			this.grpbxModulesList.TabIndex = 19;
			this.grpbxModulesList.TabStop = false;
			// Captions come from ResourceHandler for the culture current at construction time.
			this.grpbxModulesList.Text = ResourceHandler.GetValue("RoleDetails.Module", Globals.GetInstance().Culture);
			// 
			// cmdRemModules
			// 
			this.cmdRemModules.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdRemModules.Location = new System.Drawing.Point(192, 95);
			this.cmdRemModules.Name = "cmdRemModules";
			this.cmdRemModules.Size = new System.Drawing.Size(32, 23);
			this.cmdRemModules.TabIndex = 5;
			this.cmdRemModules.Text = "<";
			// "<" removes the selected assigned module; ">" moves the selected available module
			// into the assigned list.
			this.cmdRemModules.Click += new System.EventHandler(this.cmdRemModulesClick);
			// 
			// cmdAddModule
			// 
			this.cmdAddModule.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdAddModule.Location = new System.Drawing.Point(192, 64);
			this.cmdAddModule.Name = "cmdAddModule";
			this.cmdAddModule.Size = new System.Drawing.Size(32, 23);
			this.cmdAddModule.TabIndex = 4;
			this.cmdAddModule.Text = ">";
			this.cmdAddModule.Click += new System.EventHandler(this.cmdAddModulesClick);
			// 
			// lblAssMods
			// 
			this.lblAssMods.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAssMods.Location = new System.Drawing.Point(260, 32);
			this.lblAssMods.Name = "lblAssMods";
			this.lblAssMods.Size = new System.Drawing.Size(152, 16);
			this.lblAssMods.TabIndex = 3;
			this.lblAssMods.Text = ResourceHandler.GetValue("RoleDetails.AssignedModules", Globals.GetInstance().Culture);
			// 
			// lblAvailableMods
			// 
			this.lblAvailableMods.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAvailableMods.Location = new System.Drawing.Point(40, 32);
			this.lblAvailableMods.Name = "lblAvailableMods";
			this.lblAvailableMods.Size = new System.Drawing.Size(152, 16);
			this.lblAvailableMods.TabIndex = 2;
			this.lblAvailableMods.Text = ResourceHandler.GetValue("RoleDetails.AvailableModules", Globals.GetInstance().Culture);
			// 
			// lstAssigned
			// 
			this.lstAssigned.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstAssigned.ItemHeight = 16;
			this.lstAssigned.Location = new System.Drawing.Point(256, 56);
			this.lstAssigned.Name = "lstAssigned";
			this.lstAssigned.Size = new System.Drawing.Size(128, 68);
			this.lstAssigned.TabIndex = 1;
			// Double-clicking an assigned module shows its stored privileges. Double-clicking an
			// available module previews its features unticked.
			this.lstAssigned.DoubleClick += new System.EventHandler(this.lstAssigned_DoubleClicked);
			// 
			// lstAvailable
			// 
			this.lstAvailable.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstAvailable.ItemHeight = 16;
			this.lstAvailable.Location = new System.Drawing.Point(40, 56);
			this.lstAvailable.Name = "lstAvailable";
			this.lstAvailable.Size = new System.Drawing.Size(120, 68);
			this.lstAvailable.TabIndex = 0;
			this.lstAssigned.SelectedIndexChanged += new System.EventHandler(this.lstAvailable_SelectedIndexChanged);
			this.lstAvailable.DoubleClick += new System.EventHandler(this.lstAvailable_DoubleClicked);
			// 
			// grpbxRoles
			// 
			this.grpbxRoles.Controls.Add(this.txtRoleDescription);
			this.grpbxRoles.Controls.Add(this.txtRoleCode);
			this.grpbxRoles.Controls.Add(this.lblRoleDescription);
			this.grpbxRoles.Controls.Add(this.lblRoleCode);
			this.grpbxRoles.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpbxRoles.Location = new System.Drawing.Point(16, 16);
			this.grpbxRoles.Name = "grpbxRoles";
			this.grpbxRoles.Size = new System.Drawing.Size(328, 136);
			this.grpbxRoles.TabIndex = 18;
			this.grpbxRoles.TabStop = false;
			this.grpbxRoles.Text = ResourceHandler.GetValue("RoleDetails.GrpBxRole", Globals.GetInstance().Culture);
			// 
			// txtRoleDescription
			// 
			this.txtRoleDescription.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtRoleDescription.Location = new System.Drawing.Point(175, 88);
			this.txtRoleDescription.Name = "txtRoleDescription";
			this.txtRoleDescription.Size = new System.Drawing.Size(136, 22);
			this.txtRoleDescription.TabIndex = 15;
			this.txtRoleDescription.Text = "";
			// MaxLength limits typed input to 40 characters for the description and 10 for the
			// code. Text set from code is not cut to these lengths.
			this.txtRoleDescription.MaxLength = 40;
			// 
			// txtRoleCode
			// 
			this.txtRoleCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtRoleCode.Location = new System.Drawing.Point(175, 48);
			this.txtRoleCode.Name = "txtRoleCode";
			this.txtRoleCode.Size = new System.Drawing.Size(136, 22);
			this.txtRoleCode.TabIndex = 14;
			this.txtRoleCode.Text = "";
			this.txtRoleCode.MaxLength = 10;
			// 
			// lblRoleDescription
			// 
			this.lblRoleDescription.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRoleDescription.Location = new System.Drawing.Point(16, 88);
			this.lblRoleDescription.Name = "lblRoleDescription";
			this.lblRoleDescription.Size = new System.Drawing.Size(150, 16);
			this.lblRoleDescription.TabIndex = 13;
			this.lblRoleDescription.Text = ResourceHandler.GetValue("RoleDetails.RoleDescription", Globals.GetInstance().Culture);
			// 
			// lblRoleCode
			// 
			this.lblRoleCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRoleCode.Location = new System.Drawing.Point(16, 48);
			this.lblRoleCode.Name = "lblRoleCode";
			this.lblRoleCode.Size = new System.Drawing.Size(150, 16);
			this.lblRoleCode.TabIndex = 12;
			this.lblRoleCode.Text = ResourceHandler.GetValue("RoleDetails.RoleCode", Globals.GetInstance().Culture);
			// 
			// grpModuleAccess
			// 
			this.grpModuleAccess.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpModuleAccess.Location = new System.Drawing.Point(16, 159);
			this.grpModuleAccess.Name = "grpModuleAccess";
			this.grpModuleAccess.Size = new System.Drawing.Size(1190, 408);
			this.grpModuleAccess.TabIndex = 16;
			this.grpModuleAccess.TabStop = false;
			this.grpModuleAccess.Text = ResourceHandler.GetValue("RoleDetails.Module_List", Globals.GetInstance().Culture);
			// 
			// chkSelectAll
			// 
			this.chkSelectAll.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkSelectAll.Location = new System.Drawing.Point(24, 40);
			this.chkSelectAll.Name = "chkSelectAll";
			this.chkSelectAll.Size = new System.Drawing.Size(154, 16);
			this.chkSelectAll.TabIndex = 6;
			this.chkSelectAll.Text = ResourceHandler.GetValue("RoleDetails.Select_All", Globals.GetInstance().Culture);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			// 
			// lblUserRole
			// 
			this.lblUserRole.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// Only grpbxCommon is later moved into the host panel, so lblUserRole and cboRole stay
			// on this form's own pnlContent.
			this.lblUserRole.Location = new System.Drawing.Point(296, 552);
			this.lblUserRole.Name = "lblUserRole";
			this.lblUserRole.Size = new System.Drawing.Size(64, 24);
			this.lblUserRole.TabIndex = 12;
			this.lblUserRole.Text = "lblAvailableMods";
			// 
			// cboRole
			// 
			this.cboRole.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboRole.Location = new System.Drawing.Point(408, 552);
			this.cboRole.Name = "cboRole";
			this.cboRole.Size = new System.Drawing.Size(128, 24);
			this.cboRole.TabIndex = 15;
			// 
			// pnlContentNavigation
			// 
			this.pnlContentNavigation.Controls.Add(this.cmdLastRec);
			this.pnlContentNavigation.Controls.Add(this.cmdNextRec);
			this.pnlContentNavigation.Controls.Add(this.cmdPrevRec);
			this.pnlContentNavigation.Controls.Add(this.cmdFstRec);
			this.pnlContentNavigation.Controls.Add(this.cmdAdd);
			this.pnlContentNavigation.Controls.Add(this.cmdBack);
			this.pnlContentNavigation.Controls.Add(this.cmdModify);
			this.pnlContentNavigation.Controls.Add(this.cmdSave);
			this.pnlContentNavigation.Controls.Add(this.cmdClear);
			this.pnlContentNavigation.Controls.Add(this.cmdDelete);
			this.pnlContentNavigation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pnlContentNavigation.Location = new System.Drawing.Point(0, 80);
			this.pnlContentNavigation.Name = "pnlContentNavigation";
			this.pnlContentNavigation.Size = new System.Drawing.Size(872, 100);
			this.pnlContentNavigation.TabIndex = 4;
			// 
			// cmdLastRec
			// 
			this.cmdLastRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Button images are loaded from files under IconLocation. Bitmap throws if a file
			// cannot be loaded, and that aborts construction.
			this.cmdLastRec.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "lastrecord.jpg");
			this.cmdLastRec.Location = new System.Drawing.Point(176, 8);
			this.cmdLastRec.Name = "cmdLastRec";
			this.cmdLastRec.Size = new System.Drawing.Size(32, 40);
			this.cmdLastRec.TabIndex = 32;
			this.cmdLastRec.Click += new System.EventHandler(this.cmdLastClick);
			// 
			// cmdNextRec
			// 
			this.cmdNextRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdNextRec.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "nextrecord.jpg");
			this.cmdNextRec.Location = new System.Drawing.Point(144, 8);
			this.cmdNextRec.Name = "cmdNextRec";
			this.cmdNextRec.Size = new System.Drawing.Size(32, 40);
			this.cmdNextRec.TabIndex = 31;
			this.cmdNextRec.Click += new System.EventHandler(this.CmdNextClick);
			// 
			// cmdPrevRec
			// 
			this.cmdPrevRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdPrevRec.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "previousrecord.jpg");
			this.cmdPrevRec.Location = new System.Drawing.Point(112, 8);
			this.cmdPrevRec.Name = "cmdPrevRec";
			this.cmdPrevRec.Size = new System.Drawing.Size(32, 40);
			this.cmdPrevRec.TabIndex = 30;
			this.cmdPrevRec.Click += new System.EventHandler(this.CmdPreviousClick);
			// 
			// cmdFstRec
			// 
			this.cmdFstRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdFstRec.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "firstrecord.jpg");
			this.cmdFstRec.Location = new System.Drawing.Point(80, 8);
			this.cmdFstRec.Name = "cmdFstRec";
			this.cmdFstRec.Size = new System.Drawing.Size(32, 40);
			this.cmdFstRec.TabIndex = 29;
			this.cmdFstRec.Click += new System.EventHandler(this.CmdFirstClick);
			// 
			// cmdAdd
			// 
			this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Navigation-bar buttons use the "ContentNavBar" font settings and place the icon
			// above a localized caption.
			this.cmdAdd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdAdd.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "add.ico");
			this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdAdd.Location = new System.Drawing.Point(214, 8);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(68, 40);
			this.cmdAdd.TabIndex = 28;
			this.cmdAdd.Text = ResourceHandler.GetValue("SiteList.Add", Globals.GetInstance().Culture);
			this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdAdd.Click += new System.EventHandler(this.cmdAddClick);
			// 
			// cmdBack
			// 
			this.cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdBack.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdBack.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "ARW04LT.ICO");
			this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdBack.Location = new System.Drawing.Point(8, 8);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(68, 40);
			this.cmdBack.TabIndex = 27;
			this.cmdBack.Text = ResourceHandler.GetValue("DriverDetails.Back", Globals.GetInstance().Culture);
			this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdBack.Click += new System.EventHandler(this.CmdBackClick);
			// 
			// cmdModify
			// 
			this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdModify.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdModify.Location = new System.Drawing.Point(358, 8);
			this.cmdModify.Name = "cmdModify";
			this.cmdModify.Size = new System.Drawing.Size(68, 40);
			this.cmdModify.TabIndex = 6;
			this.cmdModify.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "modify.ico");
			this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdModify.Text = ResourceHandler.GetValue("DriverDetails.Modify", Globals.GetInstance().Culture);
			this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
			// 
			// cmdSave
			// 
			this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdSave.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "save.ico");
			this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdSave.Location = new System.Drawing.Point(430, 8);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(68, 40);
			this.cmdSave.TabIndex = 25;
			this.cmdSave.Text = ResourceHandler.GetValue("DriverDetails.Save", Globals.GetInstance().Culture);
			this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdSave.Click += new System.EventHandler(this.CmdSaveClick);
			// 
			// cmdClear
			// 
			this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdClear.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdClear.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "clear.ico");
			this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdClear.Location = new System.Drawing.Point(502, 8);
			this.cmdClear.Name = "cmdClear";
			this.cmdClear.Size = new System.Drawing.Size(68, 40);
			this.cmdClear.TabIndex = 24;
			this.cmdClear.Text = ResourceHandler.GetValue("DriverDetails.Clear", Globals.GetInstance().Culture);
			this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdClear.Click += new System.EventHandler(this.cmdClearClick);
			// 
			// cmdDelete
			// 
			this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdDelete.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdDelete.Image = new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "delete.jpg");
			this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdDelete.Location = new System.Drawing.Point(286, 8);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.Size = new System.Drawing.Size(68, 40);
			this.cmdDelete.TabIndex = 23;
			this.cmdDelete.Text = ResourceHandler.GetValue("DriverDetails.Delete", Globals.GetInstance().Culture);
			this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// pnlCountryIdentifier
			// 
			this.pnlCountryIdentifier.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pnlCountryIdentifier.Location = new System.Drawing.Point(0, 8);
			this.pnlCountryIdentifier.Name = "pnlCountryIdentifier";
			this.pnlCountryIdentifier.Size = new System.Drawing.Size(1032, 72);
			this.pnlCountryIdentifier.TabIndex = 3;
			// 
			// UIRoleDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(968, 746);
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.pnlContentNavigation);
			this.Controls.Add(this.pnlCountryIdentifier);
			this.Name = "UIRoleDetails";
			this.Text = "UIRoleDetails";
			this.pnlContent.ResumeLayout(false);
			this.grpbxCommon.ResumeLayout(false);
			this.grpbxModulesList.ResumeLayout(false);
			this.grpbxRoles.ResumeLayout(false);
			this.grpModuleAccess.ResumeLayout(false);
			this.pnlContentNavigation.ResumeLayout(false);
			this.ResumeLayout(false);
			#endregion


			// From here on the caller's window replaces the initializer's instance, so every later
			// Globals read, including CurrentOperation, goes through the host window.
			m_appWindow       		 = inAppWindow;
			m_panelContent	     = inPanelContent;				
			m_panelContentNavBar     = inPanelContentNavigation;
			m_panelCountryIdentifier = inPanelCountryIdentifier;

			//Clearing the CountryIndicator Panel
			inPanelCountryIdentifier.SuspendLayout();
			// The country identifier panel is emptied and left empty; this screen adds nothing to
			// it.
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			inPanelContent.SuspendLayout();
			// Adding grpbxCommon to the host panel takes it out of this form's pnlContent, because
			// a Windows Forms control has only one parent. The role editor therefore lives inside
			// the host panel.
			inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(this.grpbxCommon);
			inPanelContent.ResumeLayout();

			inPanelContentNavigation.SuspendLayout();
			// Clearing removes the previous screen's buttons. The buttons added next keep the
			// Location values set above, so the order of the Add calls only sets their stacking
			// order.
			inPanelContentNavigation.Controls.Clear();

			//Add new buttons to PanelContentNav
			inPanelContentNavigation.Controls.Add(this.cmdAdd);
			inPanelContentNavigation.Controls.Add(this.cmdClear);
			inPanelContentNavigation.Controls.Add(this.cmdDelete);
			inPanelContentNavigation.Controls.Add(this.cmdSave);
			inPanelContentNavigation.Controls.Add(this.cmdModify);
			inPanelContentNavigation.Controls.Add(this.cmdFstRec);
			inPanelContentNavigation.Controls.Add(this.cmdPrevRec);
			inPanelContentNavigation.Controls.Add(this.cmdLastRec);
			inPanelContentNavigation.Controls.Add(this.cmdNextRec);
			inPanelContentNavigation.Controls.Add(this.cmdBack);

			//Initialise the role details to an add state
			InitForAddChanges();
			//Set the buttons to an add state
			m_bResult       = false;

			// SetButtons reads CurrentOperation as left by whoever opened the screen, after
			// InitForAddChanges has rebound the lists and emptied the baselines. In "Add" it also
			// enables and clears the inputs and previews the first available module.
			SetButtons();

			//Add these delegates to be invoked by the back forward helper
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);
	

			//Set the HelpContext for this page
			
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["SRP"]);
			
			
			//Set Tooltip For the Buttons
			m_bShowTooltip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			// Tooltips are attached only when the "Hint" setting converts to true.
			if(m_bShowTooltip)
			{
				SetToolTip();
			}
		
			// The privilege group is disabled here even after SetButtons enabled it for Add, so a
			// freshly opened Add screen shows its preview checkboxes inactive until EnableAll or a
			// later draw enables the group.
			grpModuleAccess.Enabled=false;
			
			// Fresh value object for role-level saves; CmdSaveClick replaces it before each save.
			m_RolePrivilegesVO = new VOPrivileges(); 		
			#endregion
			
		}


		/// <summary>
		/// Controls moved into the host panels are no longer children of this form, so base
		/// disposal does not reach them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
      
		/// <summary>
		/// Function to configure the buttons on the page.
		/// </summary>		
		public void SetButtons()
		{
			try
			{
				Logger.GetInstance().Log("Inside Set buttons function, button clicked = "+m_appWindow.Globals.CurrentOperation,"SetButtons","UIRoleDetails");

				// A value outside the five cases leaves every button as it was. In each case the
				// Enabled flags are set after EnableAll or DisableAll, so these explicit settings
				// win.
				switch(m_appWindow.Globals.CurrentOperation)
				{
					// Add: EnableAll runs before ClearAll so the inputs are live when ClearAll
					// redraws. ClearAll then previews the first available module.
					case "Add" : EnableAll();
						ClearAll();
						cmdAdd.Enabled   	= false;
						cmdModify.Enabled	= false;
						cmdDelete.Enabled	= false;
						cmdFstRec.Enabled	= false;
						cmdPrevRec.Enabled	= false;
						cmdNextRec.Enabled	= false;
						cmdLastRec.Enabled	= false;
						cmdClear.Enabled    = true;
						cmdSave.Enabled     = true;
						
						
						break;

					// Modify keeps navigation on so the user can move between roles while editing,
					// and refreshes the shared role timestamp.
					case "Modify" : EnableAll();
						cmdModify.Enabled	= false;
						FetchNewTimeStamp();
						cmdFstRec.Enabled	= true;
						cmdPrevRec.Enabled	= true;
						cmdNextRec.Enabled	= true;
						cmdLastRec.Enabled	= true;
						cmdAdd.Enabled		= false;
						cmdDelete.Enabled	= false;
						cmdClear.Enabled    = true;
						cmdSave.Enabled     = true;
						break;

					// DoubleClick is the read-only view: inputs are off, while navigation, Add,
					// Modify and Delete are on.
					case "DoubleClick" : DisableAll();
						cmdSave.Enabled	    = false;
						cmdClear.Enabled    = false;
						cmdFstRec.Enabled	= true;
						cmdPrevRec.Enabled	= true;
						cmdNextRec.Enabled	= true;
						cmdLastRec.Enabled	= true;
						cmdAdd.Enabled		= true;
						cmdModify.Enabled	= true;
						cmdDelete.Enabled	= true;
						break;

					// Both post-save states set the buttons exactly as the view state does.
					case "SaveOnAdd" : DisableAll();
						cmdSave.Enabled     = false;
						cmdClear.Enabled    = false;
						cmdFstRec.Enabled	= true;
						cmdPrevRec.Enabled	= true;
						cmdNextRec.Enabled	= true;
						cmdLastRec.Enabled	= true;
						cmdAdd.Enabled		= true;
						cmdModify.Enabled	= true;
						cmdDelete.Enabled	= true;
						break;
					case "SaveOnModify" : DisableAll();
						cmdSave.Enabled     = false;
						cmdClear.Enabled    = false;
						cmdFstRec.Enabled	= true;
						cmdPrevRec.Enabled	= true;
						cmdNextRec.Enabled	= true;
						cmdLastRec.Enabled	= true;
						cmdAdd.Enabled		= true;
						cmdModify.Enabled	= true;
						cmdDelete.Enabled	= true;
						break;
				}
			}
			catch( Exception exc )
			{
				// A failure shows a generic localized error and is logged. The buttons keep
				// whatever state had been reached.
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "SetButtons", "UIRoleDetails");
			}

		}

		/// <summary>
		/// Switches the screen to a blank new role. It resets the save flags, marks the role code
		/// as "0" so that the next save inserts, rebinds the lists and sets the buttons for data
		/// entry.
		/// </summary>
		private void cmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UIRoleDetails");
                
				// Both flags go back to 0 so that Back and navigation prompt again, and so that
				// the first privilege save sends "0" as the role code.
				m_iPageSaved = 0;
				intSavedOnce = 0;
				//Set the current operation to Add.
				m_appWindow.Globals.CurrentOperation = "Add";
			
				// "0" marks a role not yet stored. The first save passes it to the business layer
				// and replaces it with the code that comes back.
				m_appWindow.Globals.RoleDetCode = "0";

				//Initialise all the values for Add...
				InitForAddChanges();
				//Enable all the controls on the page
				EnableAll();
				//Clear all the controls on screen
				ClearAll();

				//Make the navigation satisfied for an Add Operation...
				cmdFstRec.Enabled	= false;
				cmdPrevRec.Enabled	= false;
				cmdNextRec.Enabled	= false;
				cmdLastRec.Enabled	= false;
				cmdAdd.Enabled		= false;
				cmdDelete.Enabled	= false;
				cmdModify.Enabled	= false;
                cmdSave.Enabled     = true;
                cmdClear.Enabled    = true;
               
				
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdAddClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Deletes the current role after three checks: no users may be linked to it, the user must
		/// confirm, and it must not be a system role ("S" in kf_source). Afterwards it shows the
		/// row that now holds the deleted row's index, or returns to the role list when no roles
		/// are left.
		/// </summary>
		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete button clicked", "CmdDelete_Click", "UIRoleDetails");
				// CheckUserAssociated returning 1 blocks the delete with an information message;
				// any other value lets it continue.
				if (m_SecurityBO.CheckUserAssociated(m_appWindow.Globals.RoleDetCode) == 1)
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.UsersAssociated", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				System.Windows.Forms.DialogResult r= MessageBox.Show( ResourceHandler.GetValue("SiteList.DeleteQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				// The DialogResult values are compared by their names, which gives the same answer
				// as comparing the enum values.
				if(r.ToString() == DialogResult.Yes.ToString())
				{
					// RoleDetCode must parse as an integer. An empty or non-numeric code throws
					// here and ends in the catch's generic message.
					int m_rowid = Convert.ToInt32(m_appWindow.Globals.RoleDetCode);

					// Row index of the role in KT_ROLES. A code missing from the table gives -1,
					// and the row lookup below then throws into the catch.
					int m_iDriverGroupOriginalRowID = GetOriginalRowId(m_rowid);
					m_iCurRec = m_iDriverGroupOriginalRowID;
					// Roles whose kf_source is "S", compared upper-cased with the invariant
					// culture, are refused with the default-role message.
					if(m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iDriverGroupOriginalRowID]["kf_source"].ToString().ToUpper(CultureInfo.InvariantCulture) == "S")
					{
						MessageBox.Show(ResourceHandler.GetValue("RoleList.DefaultRole", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					
					
					// DeleteRole receives the row index, not the role code, and gets the dataset
					// by reference so it can update it.
					int ret = m_SecurityBO.DeleteRole(m_iCurRec,ref m_dsRoleDetails);
					if(ret == Globals.GetInstance().EXIT_SUCCESS)
					{
						ClearAll();
						MessageBox.Show(ResourceHandler.GetValue("RoleList.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
				
						#region Writing similar to post delete event
						// Clamps the index once the table has shrunk. If 5 rows became 4 and index
						// 4 was deleted, the index becomes 3. Deleting a middle row keeps the
						// index, which now points at the role that followed it.
						if(m_iCurRec > m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count-1)
						{
							m_iCurRec = m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1;
						}	

						// With the last role gone the index is -1: the screen is cleared and a
						// UIRoleList is built on the same host panels.
						if(m_iCurRec < 0) // means all records deleted - lets err gracefully
						{	
							//We need to go back to the role list to make the control structure right
							ClearAll();
							MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							UIRoleList UIRListInst = new UIRoleList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						}
						else
						{	
							Show(ref m_dsRoleDetails, m_iCurRec);
							// Show set RoleDetCode from column 0; this line replaces it with the
							// row's kf_role_code value.
							m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
						}				
						#endregion

						// Refreshes the shared timestamp for the role now on screen.
						FetchNewTimeStamp();
					}
					else
					{
						// DB_DELETED means the role changed under this user. The screen switches
						// to view mode, reloads the role list, clamps the index and shows the
						// nearest remaining row.
						if(ret == (int)ErrorCodes.DB_DELETED) // Means someone had modified the record before this user tried to modify the same record -  lets catch this and do the modification work after displaying the 'Conncurrency' error message to the user
						{
							
							MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							blnTimeStampError=true;

							Globals.GetInstance().CurrentOperation = "DoubleClick";
							SetButtons();
					
							//Re populate the dataset

							int retVal= m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
							if(retVal != Globals.GetInstance().EXIT_SUCCESS)
							{
								MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
								Logger.GetInstance().Log("Could not get Role List", "GetDSSaveOnAdd", "UIRoleDetails");
							}

							if(m_iCurRec > m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count-1)
							{
								int rowId = 	m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1;
								m_iCurRec = rowId;
							}

							if(m_iCurRec < 0) // means all records deleted - lets err gracefully
							{	
								//We need to go back to the role list to make the control structure right
								ClearAll();
								UIRoleList UIRListInst = new UIRoleList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
							else
							{		
								Show(ref m_dsRoleDetails, m_iCurRec);
								m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
								// Keeps the role-level value object pointing at the role now
								// shown.
								m_RolePrivilegesVO.RoleCode = m_appWindow.Globals.RoleDetCode;
							}
						}
						else
						{
							// Any other failure is logged and reported, and the record stays on
							// screen unchanged.
							Logger.GetInstance().Log("Record could not be deleted", "CmdDeleteClick", "UIRoleDetails.cs");
							MessageBox.Show(ErrorHandler.GetErrorMessage(-171, Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}				
              
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdDeleteClick", "UISiteList");
			}
		}
      
		
        /// <summary>
        /// Clears DsTimestamp, asks the business layer for the current role's timestamp and copies
        /// the first cell into the static Globals.strTimeStamp_Role. If the call fails or returns
        /// no rows, the previous timestamp is kept.
        /// </summary>
        private void FetchNewTimeStamp()
        {


			DsTimestamp.Clear();


			int val
				=m_SecurityBO.GetRoleTimeStamp(m_appWindow.Globals.RoleDetCode,ref DsTimestamp );

			if(val == Globals.GetInstance().EXIT_SUCCESS)
			{
				if(DsTimestamp.Tables["KT_ROLES"].Rows.Count > 0)
					Globals.strTimeStamp_Role
						= DsTimestamp.Tables[0].Rows[0][0].ToString();
			}
			
			// The concurrency flag is cleared on every call, so callers must read
			// blnTimeStampError before calling this method.
			blnTimeStampError=false;

		}


		/// <summary>
		///Function to disable all input controls on role details
		/// </summary>
		public void DisableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to disable all controls", "DisableAll", "UIRoleDetails");

				//Disable the Text boxes
				txtRoleCode.Enabled = false;
				txtRoleDescription.Enabled = false;
				lstAssigned.Enabled  = false;
				lstAvailable.Enabled  = false;
                cmdAddModule.Enabled  = false;
                cmdRemModules.Enabled  = false;
				// Select All is disabled together with the generated boxes, so no edit is possible
				// in the view states.
				chkSelectAll.Enabled  = false;
				int i=0;
				// These loops run to the recorded counts rather than the array lengths. Before any
				// checkboxes are drawn both counts are 0, so the null arrays are never touched.
				for(i=0; i<iMasterFields;i++)
				{
					chkMasterFeatures[i].Enabled = false;
				}

				for(i=0; i<iSubMasterFields;i++)
				{
					chkSubMasterFeatures[i].Enabled = false;
				}

			}catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "DisableAll", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Function to clear all the entries in role details
		/// </summary>
		public void ClearAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear all entries", "ClearAll", "UIRoleDetails");
			
				// Empties the text boxes, unticks the current checkboxes, empties the assigned
				// list and refills the available list for a new role. In Add it also redraws the
				// preview.
				txtRoleCode.Text = "";
				txtRoleDescription.Text= "";
				int i=0;
				// Unticking from code raises no Click events, so intChkBoxUpdated is not set and
				// the heading logic does not run.
				for(i=0; i<iMasterFields;i++)
				{
					chkMasterFeatures[i].Checked = false;
				}

				for(i=0; i<iSubMasterFields;i++)
				{
					chkSubMasterFeatures[i].Checked = false;
				}


				// AssignedModules has no table until it has been filled once; the clear is skipped
				// in that case.
				if(AssignedModules.Tables.Count > 0)
				{
					// Rows.Clear followed by AcceptChanges leaves an empty table with no pending
					// changes, and rebinding refreshes lstAssigned. Table names are matched
					// regardless of case, so "KT_MODULE" here and "KT_Module" elsewhere reach the
					// same table.
					AssignedModules.Tables["KT_MODULE"].Rows.Clear();
					AssignedModules.AcceptChanges();
					lstAssigned.DataSource = AssignedModules.Tables["KT_MODULE"];
					lstAssigned.DisplayMember = "KF_MODULE_NAME";
					lstAssigned.ValueMember = "KF_MODULE_ID";
				}
				// "0" asks for the available modules of a role that does not exist yet, the same
				// call InitForAddChanges makes.
				m_SecurityBO.FillAvailableModules(ref AvailableModules,"0");
				lstAvailable.DataSource = AvailableModules.Tables["KT_MODULE"];
				lstAvailable.DisplayMember = "KF_MODULE_NAME";
				lstAvailable.ValueMember = "KF_MODULE_ID";

				// In Add mode the checkboxes preview the first available module, unticked and
				// disabled. It is read from the refilled table: under Mono the list keeps no
				// selection after its rows were cleared. No available module throws, and the catch
				// reports it.
				if(m_appWindow.Globals.CurrentOperation=="Add")
					DisplayUserPrivilegesAvailable(m_appWindow.Globals.RoleDetCode,AvailableModules.Tables["KT_MODULE"].Rows[0]["KF_MODULE_ID"].ToString(),0);
				
				

			}catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "ClearAll", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Function to Set the tool Tip for Buttons
		/// </summary>
		private void SetToolTip()
		{
			try
			{
				Logger.GetInstance().Log("Setting the ToolTip","SetToolTip","UIRoleDetails");
				// One ToolTip component carries all the button hints; the texts come from the
				// SiteDetails resource keys for the current culture.
				m_toolTipDrvGrpDetials.SetToolTip(cmdBack,ResourceHandler.GetValue("SiteDetails.cmdBackToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdFstRec,ResourceHandler.GetValue("SiteDetails.cmdFirstToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdPrevRec,ResourceHandler.GetValue("SiteDetails.cmdPreviousToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdNextRec,ResourceHandler.GetValue("SiteDetails.cmdNextToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdLastRec,ResourceHandler.GetValue("SiteDetails.cmdLastToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdAdd,ResourceHandler.GetValue("SiteDetails.cmdAddToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdDelete,ResourceHandler.GetValue("SiteDetails.cmdDeleteToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdModify,ResourceHandler.GetValue("SiteDetails.cmdModifyToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdSave,ResourceHandler.GetValue("SiteDetails.cmdSaveToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdClear,ResourceHandler.GetValue("SiteDetails.cmdClearToolTip", Globals.GetInstance().Culture));

			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "SetToolTip", "UIRoleDetails");
			}
		}

		/// <summary>
		///			This function Navigates to the last record in the role details
		/// </summary>
		private void cmdLastClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Last button clicked","CmdLastClick","UIRoleDetails");
				// AutoSaveonNavigate may prompt and save. If a save it started fails,
				// m_bSaveSuccess is false and the current record stays on screen.
				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;
				//Navigate to last record
				if(m_iCurRec != m_dsRoleDetails.Tables["kt_roles"].Rows.Count - 1)
				{
					// The table is looked up as "kt_roles", which finds KT_ROLES because table
					// names match regardless of case. Show then takes RoleDetCode from column 0 of
					// the last row.
					m_iCurRec = m_dsRoleDetails.Tables["kt_roles"].Rows.Count - 1;
					Show(ref m_dsRoleDetails,m_iCurRec);
					// Refreshes the timestamp for the newly shown role.
					FetchNewTimeStamp();
				}
			}

			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdLastClick", "UIVehicleList");
			}
		}

		/// <summary>
		///			Function to enable all input controls on role details
		/// </summary>
		public void EnableAll()
		{
			try
			{				
				Logger.GetInstance().Log("Function called to enable all controls","EnableAll","UIRoleDetails");

				//Enable all input controls on screen
				txtRoleCode.Enabled			= true;
				txtRoleDescription.Enabled	= true;
				cmdAddModule.Enabled = true;
                cmdRemModules.Enabled = true;
				lstAssigned.Enabled = true;
				lstAvailable.Enabled = true;
				// In Add, the feature checkboxes keep the disabled state the preview gave them;
				// only the group box is enabled below.
				if(m_appWindow.Globals.CurrentOperation != "Add")
				{
					
					int i=0;
					for(i=0; i<iMasterFields;i++)
					{
						chkMasterFeatures[i].Enabled = true;
					}

					for(i=0; i<iSubMasterFields;i++)
					{
						chkSubMasterFeatures[i].Enabled = true;
					}
					
				}
				
				// Enabling the group lets each child follow its own Enabled flag, so a child
				// disabled earlier stays disabled.
				grpModuleAccess.Enabled = true;

			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "EnableAll", "UIRoleDetails");
			}
		}
	
		/// <summary>
		///	Function to show the values in the Current Record. It will retrieve the values by providing the index of the Dataset.
		/// </summary>	
		/// <param name="indsRoleGrp">Dataset containing the Role records</param>
		/// <param name="m_index">Index of the row of dataset that has to be retrieved</param>
		public void Show(ref DataSet indsRoleGrp, int m_index)
		{
			try
			{
				Logger.GetInstance().Log("Inside the show function","Show","UIRoleDetails");

				// The caller's dataset object is adopted. Later reloads through GetRoleList(ref
				// m_dsRoleDetails) update this field, not the caller's variable.
				m_dsRoleDetails = indsRoleGrp;

				// m_index must be a valid row index. -1 or an index past the end throws at the
				// first row access and ends in the catch.
				m_iCurRec       = m_index;

				//Display the values at the specified index of the dataset
				dCol = m_dsRoleDetails.Tables["KT_ROLES"].Columns["kf_role_id"];

				// The code box shows kf_role_id and the description box kf_role_desc. Both values
				// are stored trimmed and upper-cased as the change baselines. Example: " adm "
				// becomes "ADM".
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtRoleCode.Text = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strRoleCode = txtRoleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture);
				}

				dCol = m_dsRoleDetails.Tables["KT_ROLES"].Columns["kf_role_desc"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtRoleDescription.Text = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strRoleDesc = txtRoleDescription.Text.Trim().ToUpper(CultureInfo.InvariantCulture);
				}
				
				// RoleDetCode comes from column 0 of the row, the same column GetOriginalRowId
				// matches, so the two lookups agree.
				m_appWindow.Globals.RoleDetCode=m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec].ItemArray[0].ToString();


				// Both module lists are fetched again for this role, so any unsaved moves between
				// the lists are discarded.
				m_SecurityBO.FillAvailableModules(ref AvailableModules,m_appWindow.Globals.RoleDetCode);
				m_SecurityBO.FillAssignedModules(ref AssignedModules,m_appWindow.Globals.RoleDetCode);
				

				lstAvailable.DataSource = AvailableModules.Tables["KT_Module"];
                  
				lstAvailable.DisplayMember = "KF_MODULE_NAME";
				lstAvailable.ValueMember  = "KF_MODULE_ID";
                
				lstAssigned.DataSource = AssignedModules.Tables["KT_Module"];
                  
				lstAssigned.DisplayMember = "KF_MODULE_NAME";
				lstAssigned.ValueMember  = "KF_MODULE_ID";
				
				// In the view states the checkboxes show the first assigned module, or the first
				// available one when none is assigned; SelectedValue is the current item of the
				// freshly bound list. If both lists are empty, SelectedValue is null and the call
				// throws into the catch.
				if(m_appWindow.Globals.CurrentOperation == "DoubleClick" || m_appWindow.Globals.CurrentOperation=="SaveOnModify")
				{
					if(lstAssigned.Items.Count > 0)
					{
                        lstAvailable.SelectedIndex=-1;
						DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAssigned.SelectedValue.ToString() );
					}
					else
					{
                        
                        lstAssigned.SelectedIndex=-1;
						DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAvailable.SelectedValue.ToString() );

					}
				}
				
				else if(m_appWindow.Globals.CurrentOperation == "Modify")
				{

					// Modify makes the same choice, and when the module is an assigned one it also
					// records the module in strPrevModuleID so that a save knows which module the
					// checkboxes belong to.
					if(lstAssigned.Items.Count > 0)
					{
                        lstAvailable.SelectedIndex=-1;
						grpModuleAccess.Controls.Clear();
						DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAssigned.SelectedValue.ToString() );
				        ChkBxDisplayed=1;
						strPrevModuleID = lstAssigned.SelectedValue.ToString();
					}
					else
					{
                        lstAssigned.SelectedIndex=-1;
                        grpModuleAccess.Controls.Clear();
						DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAvailable.SelectedValue.ToString() );
					    ChkBxDisplayed=1;
					}
					
					// A system role ("S") stays browsable but cannot be edited: everything except
					// the two lists is disabled, and Save is turned off.
					if(m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_index]["kf_source"].ToString().ToUpper(CultureInfo.InvariantCulture)=="S")
					{
						chkSelectAll.Enabled = false;
						DisableAll();
						lstAvailable.Enabled=true;
						lstAssigned.Enabled=true;
						cmdSave.Enabled=false;
					}
					else
					{
					   // EnableAll runs while the state is Modify, so the feature checkboxes
					   // become editable as well.
					   EnableAll();
					    cmdSave.Enabled=true;
					}
					
				}
				else if(m_appWindow.Globals.CurrentOperation == "Add")
				{
                   
                    // In Add, the first available module is previewed with unticked, disabled
                    // checkboxes.
                    DisplayUserPrivilegesAvailable(m_appWindow.Globals.RoleDetCode,lstAvailable.SelectedValue.ToString(),0  );

				}
				// Outside view mode, and for roles that are not system roles, SetAddRemButtons
				// sets the move buttons and clears both list selections. Otherwise only the
				// timestamp is refreshed.
				if(m_appWindow.Globals.CurrentOperation != "DoubleClick" && m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_index]["kf_source"].ToString().ToUpper(CultureInfo.InvariantCulture) != "S")
				{
					SetAddRemButtons();
				}
				else
					FetchNewTimeStamp();

			}

			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "Show", "UIRoleDetails");
			}
		}

		/// <summary>
		/// A function that keeps track if any user changes have been made on the role add screen. 
		/// If any information has been entered in the input fields on the screen it returns an int value of 1.
		/// Else it returns 0.
		/// </summary>
		/// <returns>Int value indicating the (m_iChangesMade)</returns>
		public int CheckForChanges()
		{
			try
			{
				Logger.GetInstance().Log("Function called to check if any changes have been made to the entries", "CheckForChanges", "UIRoleDetails");

				// Add-mode check. Any typed code or description, or a pending checkbox or list
				// edit, counts as a change.
				m_iChangesMade=0;	
				Logger.GetInstance().Log("Checking if any changes have been made","CheckForChanges","UIRoleDetails");

				// The conditions are tested in order and only the first true one runs, so a flag
				// is reset only when it is the one reached. While the code box holds text, a set
				// intChkBoxUpdated stays set.
				if (txtRoleCode.Text != "")
				{
					m_iChangesMade		=1;
				}
				else if(txtRoleDescription.Text != "")
				{
					m_iChangesMade      =1;
				}
				else if(intChkBoxUpdated == 1)
				{
					// Reading a flag consumes it, so a second call right after returns 0 unless a
					// text box holds text.
					m_iChangesMade	=1;
					intChkBoxUpdated=0;
				}
				else if(intLstBoxUpdated == 1)
				{
					m_iChangesMade	=1;
					intLstBoxUpdated=0;
				}

				
				return m_iChangesMade;

			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CheckForChanges", "UIRoleDetails");
				// Returns -1 on failure. Callers that test "!= 0" treat that as a change, while
				// ReceiveCallback, which tests "== 1", treats it as none.
				return -1;
			}

		}
		/// <summary>
		///  Clicking Back buttons takes user back to the role list if there are no changes made
		///on the screen. If changes are made and acknowledge to save is made then the changes get
		///saved. Else the role list comes up again.
		/// </summary>
		private void CmdBackClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Back button clicked","CmdBackClick","UIRoleDetails");
				int chk=0;
				System.Windows.Forms.DialogResult dResult;

				UIRoleList VG;

				// In Add, an unsaved page with changes raises a Yes/No prompt. Yes saves and
				// leaves only if the save succeeds; No clears the screen, resets the baselines and
				// leaves. With no changes, or once the page is saved, the screen is left at once.
				if(m_appWindow.Globals.CurrentOperation == "Add")
				{
					if(m_iPageSaved == 0)
					{
						chk = CheckForChanges();
						if(chk != 0)
						{
							dResult = MessageBox.Show( ResourceHandler.GetValue("Forms.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							if(dResult.ToString() == DialogResult.Yes.ToString())
							{
								
								// CmdSaveClick sets m_bSaveSuccess. When the save fails, the
								// screen stays open so the user can correct the input.
								CmdSaveClick(sender,e);

								if(m_bSaveSuccess)
								{
									VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
								}
							}

							else
							{
								// Clearing runs before SaveScreenValues, so the stored baselines
								// become empty.
								ClearAll();
								SaveScreenValues();
                                VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
						}
						else
						{
							VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						}
					}
					else
					{
						VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
					}
				}

                

				else if(m_appWindow.Globals.CurrentOperation == "Modify")
				{
					// Modify compares against the baselines through CheckIfModifyDone. Only a
					// result of 1 prompts, so an error result of -1 leaves without asking.
					if(m_iPageSaved == 0)
					{
						if(CheckIfModifyDone() == 1)
						{
							dResult = MessageBox.Show( ResourceHandler.GetValue("Forms.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							if(dResult.ToString() == DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
                                    VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
								}
							}
							else
							{
								// No: the edited text becomes the new baseline, and nothing is
								// saved.
								SaveScreenValues();
                                VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
						}
						else
						{
                            VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						}
					}
					else
					{
                        VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
					}
				}
				else
				{
                    // The view and post-save states return to the list directly. Each exit builds
                    // a UIRoleList on the shared host panels.
                    VG = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
				}
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdBackClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// A function that keeps track if any user changes have been made on the role modify screen. 
		/// If any information has been changed in the input fields on the screen it returns an int value of 1.
		/// Else it returns 0.
		/// </summary>
		/// <returns>1 : Data Dirty, Comparison FAILED, => some User changes have been made to the Details.
		///			 0 : Data !Dirty, No change                    => No user changes have been made to the Details
		///		    -1 : Error occured</returns>	
		private int CheckIfModifyDone()
		{	
			try
			{
				Logger.GetInstance().Log("Checking if modification has been done on screen","CheckModifyDone","UIRoleDetails");

				// Modify-mode counterpart of CheckForChanges. The text is compared upper-cased
				// against the baselines, so a change of letter case alone is not a change: a
				// baseline "ADMIN" and a box holding "admin" give 0. Flags are consumed the same
				// way.
				m_iChangesMade=0;

				if (m_strRoleCode.ToUpper(CultureInfo.InvariantCulture) != txtRoleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture))
				{
					m_iChangesMade		=1;
				}
				else if(m_strRoleDesc.ToUpper(CultureInfo.InvariantCulture)    != txtRoleDescription.Text.Trim().ToUpper(CultureInfo.InvariantCulture) )
				{
					m_iChangesMade = 1;
				}
				else if(intChkBoxUpdated == 1)
				{
					m_iChangesMade	=1;
					intChkBoxUpdated=0;
				}
				else if(intLstBoxUpdated == 1)
				{
					m_iChangesMade	=1;
					intLstBoxUpdated=0;
				}


				return m_iChangesMade;
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CheckIfModifyDone", "UIRoleDetails");
				return -1;
			}
		}

		/// <summary>
		/// Moves the selected available module into the assigned list and draws its checkboxes from
		/// the role's stored privileges. If checkbox edits or an earlier added module are pending,
		/// it first offers to save them. Declining reloads both lists from the database, which
		/// drops the pending addition.
		/// </summary>
		private void cmdAddModulesClick(object sender, System.EventArgs e)
		{
			try
			{
				// When available modules exist but none is selected, the user is asked to pick
				// one.
				if(lstAvailable.SelectedIndex == -1 && AvailableModules.Tables["KT_MODULE"].Rows.Count >0 )
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.AvailableSelect", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

			
				// The id is kept so the selection can be restored after a save rebinds the lists.
				// With an empty list, SelectedValue is null and this throws into the catch, which
				// ends the handler.
				string strModuleID =lstAvailable.SelectedValue.ToString();


				// With nothing pending, only the selection check is repeated.
				if(intAssignedLstBxAdded == 0 && intChkBoxUpdated==0)
				{
					if(lstAvailable.SelectedIndex == -1)
					{
						MessageBox.Show(ResourceHandler.GetValue("RoleDetails.AvailableSelect", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
						return; 
					}
				}
				else
				{
				
					// With edits pending and at least one assigned module, the user chooses
					// between saving the displayed module's privileges first and discarding them.
					if(AssignedModules.Tables["KT_Module"].Rows.Count >0)
					{
						
						System.Windows.Forms.DialogResult r= MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SavePermissions", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				
						if(r.ToString() == DialogResult.Yes.ToString())
						{
							// fncSavePermissions sets intAssignedLstBxAdded to 1 when validation
							// or a concurrency result stopped the save. The move then stops and
							// the edits stay on screen.
							fncSavePermissions();
							if(intAssignedLstBxAdded == 1)
								return;
							
							// The save rebound lstAvailable, so the remembered module is selected
							// again before it is moved.
							lstAvailable.SelectedValue =strModuleID;
						}
						else
						{
							// Declining draws a preview, then fetches both lists again for the
							// role, which removes any unsaved additions. The move itself is not
							// carried out.
							intAssignedLstBxAdded = 0;
							DisplayUserPrivilegesAvailable(m_appWindow.Globals.RoleDetCode,lstAvailable.SelectedValue.ToString(),0 );
							int rVal
								= m_SecurityBO.FillAvailableModules(ref AvailableModules,m_appWindow.Globals.RoleDetCode); 
							rVal
								= m_SecurityBO.FillAssignedModules(ref AssignedModules,m_appWindow.Globals.RoleDetCode);
							
							
							lstAvailable.DataSource = AvailableModules.Tables["KT_Module"];
				  
							lstAvailable.DisplayMember = "KF_MODULE_NAME";
							lstAvailable.ValueMember  = "KF_MODULE_ID";

							lstAssigned.DataSource = AssignedModules.Tables["KT_Module"];
				  
							lstAssigned.DisplayMember = "KF_MODULE_NAME";
							lstAssigned.ValueMember  = "KF_MODULE_ID";

							return;
		
						}
					

						// If the restore left nothing selected, the user is asked to pick a module
						// again.
						if(lstAvailable.SelectedIndex == -1)
						{
							MessageBox.Show(ResourceHandler.GetValue("RoleDetails.AvailableSelect", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							return; 
						}
						intAssignedLstBxAdded = 0;
					}
		
				}


				// Redraws the checkboxes for the chosen module from its stored values. The Display
				// method also resets intChkBoxUpdated.
				grpModuleAccess.Controls.Clear();
		
				DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAvailable.SelectedValue.ToString());
				
				ChkBxDisplayed=1;

				DataRow dr=null;
                
                // The assigned dataset may still have no table. In that case one is created with
                // the two columns the list binds to.
                if (AssignedModules.Tables.Count > 0)
                {
                    dr = AssignedModules.Tables["KT_MODULE"].NewRow();
                }
                else
                {
                    DataTable dt = new DataTable("KT_MODULE");
                    AssignedModules.Tables.Add(dt);

                    dt.Columns.Add("KF_MODULE_NAME");
                    dt.Columns.Add("KF_MODULE_ID");

                    dr = AssignedModules.Tables["KT_MODULE"].NewRow();
                }
                
				// The display text and value of the selected available item become the new
				// assigned row.
				dr["KF_MODULE_NAME"]=lstAvailable.Text;
				dr["KF_MODULE_ID"] = lstAvailable.SelectedValue.ToString();
                
				// Saves after this point target the newly added module.
				strPrevModuleID = lstAvailable.SelectedValue.ToString();

               AssignedModules.Tables["KT_MODULE"].Rows.Add(dr);


               lstAssigned.DataSource = AssignedModules.Tables["KT_MODULE"];
				  
               lstAssigned.DisplayMember = "KF_MODULE_NAME";
               lstAssigned.ValueMember  = "KF_MODULE_ID";
					
               // The available row is found by matching its trimmed name against the list text,
               // and only the first match is removed. Example: with rows "A" and "B" and "B"
               // selected, j = 1 matches and is marked deleted.
               for(int j=0; j<AvailableModules.Tables["KT_MODULE"].Rows.Count;j++)
               {
					if( AvailableModules.Tables["KT_MODULE"].Rows[j]["KF_MODULE_NAME"].ToString().Trim() == lstAvailable.Text)
                    {
                        AvailableModules.Tables["KT_MODULE"].Rows[j].Delete();
                        break;
                    }
               }
					
				lstAvailable.DataSource = AvailableModules.Tables["KT_MODULE"];
				
				lstAvailable.DisplayMember = "KF_MODULE_NAME";
				lstAvailable.ValueMember  = "KF_MODULE_ID";
                
				// AcceptChanges commits both the new assigned row and the deleted available row,
				// so later row counts and indexes match what the lists show.
				AvailableModules.AcceptChanges();	
               
				AssignedModules.AcceptChanges();
				lstAssigned.DataSource = AssignedModules.Tables["KT_MODULE"];
				  
				lstAssigned.DisplayMember = "KF_MODULE_NAME";
				lstAssigned.ValueMember  = "KF_MODULE_ID";

				lstAvailable.DataSource = AvailableModules.Tables["KT_MODULE"];
				
				lstAvailable.DisplayMember = "KF_MODULE_NAME";
				lstAvailable.ValueMember  = "KF_MODULE_ID";
				// Updates the move buttons and clears both selections.
				SetAddRemButtons();
			
                // Both flags mark the move as unsaved: one for the change checks, the other for
                // the prompts in the other list handlers.
                intLstBoxUpdated = 1;
				intAssignedLstBxAdded=1;

				
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Removes the role's stored privileges for one module through the business layer, then
		/// refreshes the timestamp. The refresh clears blnTimeStampError before the caller sets it
		/// from the returned code.
		/// </summary>
		private int fncSaveDelPermissions(string RoleCode,string strModuleID)
		{
			int rval = m_SecurityBO.fncSaveDelPermissions(RoleCode, strModuleID);
			FetchNewTimeStamp();
			return rval;

		}

		/// <summary>
		/// Saves the privileges shown for one module before the user moves on, with the same
		/// validation as CmdSaveClick. A validation failure, a -205 result or a DB_DATA_CHANGED
		/// result sets intAssignedLstBxAdded to 1, which callers read in order to stop; otherwise
		/// it is 0 on return.
		/// </summary>
		private void fncSavePermissions()
		{
			try
			{
				
				// Each validation failure puts focus on the box that needs correcting.
				if(txtRoleCode.Text.Trim() == "")
				{
					m_iSaveNow = 0;
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.CodeMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					txtRoleCode.Focus();
					intAssignedLstBxAdded=1;
					return;
				}
				if(txtRoleDescription.Text.Trim() == "")
				{
					m_iSaveNow = 0;
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.DescMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					txtRoleDescription.Focus();
					intAssignedLstBxAdded=1;
					return;
				}

				// CheckDuplicateRoleCode returning 1 means the code already exists. The code is
				// still accepted when it equals the baseline, so a role can keep its own code:
				// baseline "ADMIN" with "admin" typed passes.
				if (txtRoleCode.Text.Trim() != "" && m_SecurityBO.CheckDuplicateRoleCode(txtRoleCode.Text.Trim()) == 1  && txtRoleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strRoleCode.ToUpper(CultureInfo.InvariantCulture) )
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SameCode", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtRoleCode.Focus();
					m_iSaveNow = 0;
					intAssignedLstBxAdded=1;
					return;
				}
			
				m_iSaveNow = 1;

				intAssignedLstBxAdded=0;
				


				if(m_iSaveNow == 1)
				{
					//To avoid adding the module again
				
					if(lstAssigned.Items.Count > 0 && ChkBxDisplayed == 1)
					{
						// When no module is recorded yet but an assigned item is selected, the
						// module comes from that selection, which overrides the remembered
						// double-click value.
						if(strPrevModuleID =="" && lstAssigned.SelectedIndex !=-1)
						{
							if(lstAssigned.Items.Count > 0)
							{
                                if(strAssSelectedVal != "0" )
                                {
                                    strPrevModuleID = strAssSelectedVal.ToString();
                                }
                                if(lstAssigned.SelectedIndex !=-1)
                                {
                                    strPrevModuleID = lstAssigned.SelectedValue.ToString();
                                }
                                    
                            }
						}
					}
					

					

					if(m_appWindow.Globals.CurrentOperation == "Add")
					{

						// The first privilege save of a new role sends "0" as the role code. The
						// code that SaveRolePrivs returns is then reused by later saves in the
						// same session.
						if(intSavedOnce == 0)
						{
							DBGlobals m_dbGlobals = new DBGlobals();

							m_RolePrivilegesVO.RoleCode					= "0";
							m_appWindow.Globals.RoleDetCode    = "0";

							intSavedOnce=1;
						}
						
					}

					else
						intSavedOnce=0;


					// One record per drawn sub-feature, plus one for each feature that has none.
					// Example: iInnerCount {3,0,2} gives 3 + 1 + 2 = 6 records.
					voCount=0;
					for(int x=0;x<chkMasterFeatures.Length;x++)
					{
						for(int y=0;y<iInnerCount[x];y++)
						{
							voCount++;
						}
						if(iInnerCount[x]==0)
						{
							voCount++;
						}

					}

					//Assign the privilege values to be saved
					vo = new VOPrivileges[voCount];

					// i indexes vo and j indexes the sub-feature checkboxes. j advances only
					// inside the inner loop, so it stays aligned with the drawing order.
					int i=-1;
					int j=-1;
					string temp;

					for(int x=0;x<chkMasterFeatures.Length;x++)
					{
						for(int y=0;y<iInnerCount[x];y++)
						{
							i++;
							j++;
							vo[i] = new VOPrivileges();

							// Every record repeats the role's code text and description, so the
							// business layer receives them with each privilege.
							vo[i].RoleID       = txtRoleCode.Text.ToUpper(CultureInfo.InvariantCulture).Trim();

							vo[i].RoleDesc      = txtRoleDescription.Text.Trim();

							//Setting the values of the privileges
							temp=strPrevModuleID ;

							// The module is the one recorded in strPrevModuleID, not the current
							// list selection.
							vo[i].ModuleId = temp;

							
							// FeatureCode is the heading's position (x + 1), and SubFeatureCode is
							// the checkbox's position within that heading (y + 1), so both depend
							// on the order in which the features were drawn. Example: the third
							// sub-feature under the second heading gives 2 and 3.
							temp=(x +1).ToString();
							// For module "1", every feature number from 7 upward is sent one
							// higher, as CmdSaveClick does.
							if(strPrevModuleID.Equals("1")&&(x+1)>=7)
								temp=Convert.ToString(Convert.ToInt32(temp)+1);
							vo[i].FeatureCode = Convert.ToString(temp);
							
							temp=(y+1).ToString();
							vo[i].SubFeatureCode = Convert.ToString(temp);

							temp=m_appWindow.Globals.RoleDetCode;
							vo[i].RoleCode=Convert.ToString(temp);

							// Accessible follows the sub-feature's tick.
							if(chkSubMasterFeatures[j].Checked) 
								temp="True";
							else 
								temp="False" ;
							vo[i].Accessible=Convert.ToBoolean(temp);	

						}
						//if there's no features in a module
						if(iInnerCount[x]==0)
						{
							// A feature without sub-features gets one record. Its SubFeatureCode
							// is "0" (its count), its FeatureCode is x + 1 with no module shift,
							// and Accessible comes from the heading checkbox.
							i++;	
							temp="";
							vo[i] = new VOPrivileges();

							vo[i].RoleID       = txtRoleCode.Text.ToUpper(CultureInfo.InvariantCulture).Trim();

							vo[i].RoleDesc      = txtRoleDescription.Text.Trim();


							

							//Setting the values of the privileges
							temp=strPrevModuleID ;

							vo[i].ModuleId = temp;

							
							temp=(x +1).ToString();
							vo[i].FeatureCode = Convert.ToString(temp);
							
							temp=iInnerCount[x].ToString();
							vo[i].SubFeatureCode = Convert.ToString(temp);

							temp=m_appWindow.Globals.RoleDetCode;
							vo[i].RoleCode=Convert.ToString(temp);

							if(chkMasterFeatures[x].Checked) 
								temp="True";
							else 
								temp="False" ;
							vo[i].Accessible=Convert.ToBoolean(temp);	


						}

					}

					// Remembers which module was just written, for the pending-addition test in
					// cmdRemModulesClick.
					strSavedModuleID =strPrevModuleID;
					//Insert the values into the database


					string outRoleID = m_appWindow.Globals.RoleDetCode;

					// outRoleID comes back with the role's stored code, which replaces both
					// RoleDetCode and the value object's code. dsdataPrivileges is the feature set
					// loaded for the displayed module.
					int iRetVal = m_SecurityBO.SaveRolePrivs(ref outRoleID, vo,dsdataPrivileges);

					m_appWindow.Globals.RoleDetCode = outRoleID;

					 m_RolePrivilegesVO.RoleCode = outRoleID ;

					//Display appropriate message to the user
					if(iRetVal == Globals.GetInstance().EXIT_SUCCESS)
					{

                        // Success refreshes the timestamp, resets the baselines and fetches both
                        // module lists again, so the saved module appears as assigned from the
                        // database.
                        MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
						FetchNewTimeStamp();
						m_appWindow.Globals.RoleDetCode = m_RolePrivilegesVO.RoleCode;

						SaveScreenValues();

						int rVal
							= m_SecurityBO.FillAvailableModules(ref AvailableModules,m_appWindow.Globals.RoleDetCode); 
						rVal
							= m_SecurityBO.FillAssignedModules(ref AssignedModules,m_appWindow.Globals.RoleDetCode);

						lstAvailable.DataSource = AvailableModules.Tables["KT_Module"];
				  
						lstAvailable.DisplayMember = "KF_MODULE_NAME";
						lstAvailable.ValueMember  = "KF_MODULE_ID";

						lstAssigned.DataSource = AssignedModules.Tables["KT_Module"];
				  
						lstAssigned.DisplayMember = "KF_MODULE_NAME";
						lstAssigned.ValueMember  = "KF_MODULE_ID";
					}
					else
					{
						// A -205 result shows the RoleDetails.RoleDeleted message, and in Add the
						// screen is reset to a blank new role.
						if(iRetVal == -205)
						{
							
							MessageBox.Show(ResourceHandler.GetValue("RoleDetails.RoleDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);

							if( m_appWindow.Globals.CurrentOperation == "Add" )
							{
								InitForAddChanges();
								EnableAll();
								
								if(AssignedModules.Tables.Count > 0)
								{
									AssignedModules.Tables["KT_MODULE"].Rows.Clear();
									AssignedModules.AcceptChanges();
									lstAssigned.DataSource = AssignedModules.Tables["KT_MODULE"];
									lstAssigned.DisplayMember = "KF_MODULE_NAME";
									lstAssigned.ValueMember = "KF_MODULE_ID";
								}
								m_SecurityBO.FillAvailableModules(ref AvailableModules,"0");
								lstAvailable.DataSource = AvailableModules.Tables["KT_MODULE"];
								lstAvailable.DisplayMember = "KF_MODULE_NAME";
								lstAvailable.ValueMember  = "KF_MODULE_ID";	
							}
							intAssignedLstBxAdded=1;
							return;
						}
						else
						{
							// DB_DATA_CHANGED raises blnTimeStampError, so the block below reloads
							// the role.
							if(iRetVal == (int)ErrorCodes.DB_DATA_CHANGED)
							{
								MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
								blnTimeStampError=true;
								intAssignedLstBxAdded=1;
							}
						}
					}
				}

				// Reload after a concurrency result: switch to view mode, fetch the role list
				// again and show the role at its new index; an empty list returns to the role
				// list. If the role is gone, GetOriginalRowId gives -1 and Show reports its
				// generic error.
				if(blnTimeStampError)
				{
					Globals.GetInstance().CurrentOperation = "DoubleClick";
					SetButtons();


					//Re populate the dataset

					int retVal= m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
					if(retVal != Globals.GetInstance().EXIT_SUCCESS)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
						Logger.GetInstance().Log("Could not get Role List", "GetDSSaveOnAdd", "UIRoleDetails");
					}
					

					if(m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count > 0)
					{
								
						Show(ref m_dsRoleDetails, GetOriginalRowId(Convert.ToInt32(m_appWindow.Globals.RoleDetCode)));
					}
					else
					{
                        UIRoleList VehicleGroupList = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						return;
					}
					FetchNewTimeStamp();
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdModifyClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Moves the selected assigned module back to the available list. Pending checkbox edits or
		/// an unsaved added module are offered for saving first. Removing the unsaved addition
		/// itself needs no database call, while removing a stored module deletes its privileges
		/// after the user confirms.
		/// </summary>
		private void cmdRemModulesClick(object sender, System.EventArgs e)
		{
			try
			{
				int iRetVal=0;
				// A local copy of the selection, restored after a save rebinds the list.
				int intPrevIndex = lstAssigned.SelectedIndex;
				if(intChkBoxUpdated == 1)
				{
						System.Windows.Forms.DialogResult r= MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SavePermissions", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						if(r.ToString() == DialogResult.Yes.ToString())
						{
							fncSavePermissions();
							if(intPrevIndex!=-1)
								lstAssigned.SelectedIndex =intPrevIndex;

							if(intAssignedLstBxAdded == 1)
								return;
						}
				}
				
				// When assigned modules exist but none is selected, the user is asked to pick one.
				if(lstAssigned.SelectedIndex == -1 && AssignedModules.Tables["KT_MODULE"].Rows.Count >0 )
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.AssignedSelect", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					return;
				}
		
				// An added module is unsaved (its id differs from strSavedModuleID) and the user
				// picked a different module. Yes saves the added one first: it was appended last,
				// so selecting the last item selects it before the save. No abandons the removal.
				if(strSavedModuleID != strPrevModuleID && lstAssigned.SelectedValue.ToString() != strPrevModuleID && intAssignedLstBxAdded==1)
				{
						string tempStr = lstAssigned.SelectedValue.ToString();
						
						System.Windows.Forms.DialogResult r= MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SavePermissions", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				
						
						if(r.ToString() == DialogResult.Yes.ToString())
						{
							lstAssigned.SelectedIndex = lstAssigned.Items.Count -1;
							fncSavePermissions();
                            if(intAssignedLstBxAdded == 1)
								return;

							// The module originally chosen is selected again for the removal
							// below.
							lstAssigned.SelectedValue = tempStr;
						}
						else
						{
							return;
						}

				}
				else if( lstAssigned.SelectedValue.ToString() != strSavedModuleID && lstAssigned.SelectedValue.ToString() != strPrevModuleID  && intAssignedLstBxAdded==1)
				{
						string tempStr = lstAssigned.SelectedValue.ToString();
						System.Windows.Forms.DialogResult r= MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SavePermissions", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				
						
						if(r.ToString() == DialogResult.Yes.ToString())
						{
							lstAssigned.SelectedIndex = lstAssigned.Items.Count -1;
							fncSavePermissions();
							if(intAssignedLstBxAdded == 1)
								return;

							lstAssigned.SelectedValue = tempStr;
						}
						else
						{
							return;
						}

				}




				// The selected module is the unsaved addition. Nothing is deleted from the
				// database, the recorded module falls back to the last saved one, and iRetVal
				// keeps its initial 0 for the result test below.
				if(lstAssigned.SelectedValue.ToString() == strPrevModuleID && lstAssigned.SelectedValue.ToString() != strSavedModuleID)
				{
					strPrevModuleID = strSavedModuleID;
					intAssignedLstBxAdded=0;
				}
				else
				{
					System.Windows.Forms.DialogResult r= MessageBox.Show(ResourceHandler.GetValue("RoleDetails.DeleteRolePermissions", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if(r.ToString() == DialogResult.Yes.ToString())
					{
						// A confirmed removal of a stored module deletes that module's privileges
						// for this role.
						iRetVal = fncSaveDelPermissions(m_appWindow.Globals.RoleDetCode,lstAssigned.SelectedValue.ToString());
						intAssignedLstBxAdded=0;
					}
					else
						return;
				}
				


				// On success the row moves across. The preview shows the module with unticked,
				// disabled boxes, a row is added to the available table (created if missing), and
				// the first assigned row with the same trimmed name is deleted.
				if(iRetVal == Globals.GetInstance().EXIT_SUCCESS)
				{
					grpModuleAccess.Controls.Clear();
                    DisplayUserPrivilegesAvailable(m_appWindow.Globals.RoleDetCode,lstAssigned.SelectedValue.ToString() ,0);
					ChkBxDisplayed=0;
					intLstBoxUpdated=0;

					DataRow dr=null;
                
                    if (AvailableModules.Tables.Count > 0)
                    {
                        dr = AvailableModules.Tables["KT_MODULE"].NewRow();
                    }
                    else
                    {
                        DataTable dt = new DataTable("KT_MODULE");
                        AvailableModules.Tables.Add(dt);

                        dt.Columns.Add("KF_MODULE_NAME");
                        dt.Columns.Add("KF_MODULE_ID");

                        dr = AvailableModules.Tables["KT_MODULE"].NewRow();
                    }
				
					// Name and id come from the assigned item that is still selected, read before
					// its row is removed.
					dr["KF_MODULE_NAME"]=lstAssigned.Text;
					dr["KF_MODULE_ID"] = lstAssigned.SelectedValue.ToString();
                AvailableModules.Tables["KT_MODULE"].Rows.Add(dr);					
					lstAvailable.DataSource = AvailableModules.Tables["KT_MODULE"];
				
					lstAvailable.DisplayMember = "KF_MODULE_NAME";
					lstAvailable.ValueMember  = "KF_MODULE_ID";
                
				
					int i=0;
					for(i=0; i<AssignedModules.Tables["KT_MODULE"].Rows.Count;i++)
					{
						if( AssignedModules.Tables["KT_MODULE"].Rows[i]["KF_MODULE_NAME"].ToString().Trim() == lstAssigned.Text)
						{
							AssignedModules.Tables["KT_MODULE"].Rows[i].Delete();
							break;
						}
					}
				
					lstAssigned.DataSource = AssignedModules.Tables["KT_MODULE"];
				
					lstAssigned.DisplayMember = "KF_MODULE_NAME";
					lstAssigned.ValueMember  = "KF_MODULE_ID";
				

					// Committing both tables removes the deleted row and settles the added one.
					AvailableModules.AcceptChanges();	
               
					AssignedModules.AcceptChanges();

					SetAddRemButtons();

					// Unticks and disables every drawn checkbox and Select All, so nothing can be
					// edited until another module is chosen.
					int k=0;
					for(k=0; k<iMasterFields;k++)
					{
						chkMasterFeatures[k].Enabled = false;
						chkMasterFeatures[k].Checked=false;
					}

					for(k=0; k<iSubMasterFields;k++)
					{
						chkSubMasterFeatures[k].Enabled = false;
						chkSubMasterFeatures[k].Checked=false;
					}
					chkSelectAll.Enabled=false;
					chkSelectAll.Checked=false;

					// Marks the list change for the change checks.
					intLstBoxUpdated = 1;
				}
				else
				{
					// -205 shows the RoleDetails.RoleDeleted message; in Add the screen is reset
					// to a blank new role with fresh module lists.
					if(iRetVal == -205)
					{
						
						MessageBox.Show(ResourceHandler.GetValue("RoleDetails.RoleDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);

						if( m_appWindow.Globals.CurrentOperation == "Add" )
						{
							InitForAddChanges();
							EnableAll();
							
							if(AssignedModules.Tables.Count > 0)
							{
								AssignedModules.Tables["KT_MODULE"].Rows.Clear();
								AssignedModules.AcceptChanges();
								lstAssigned.DataSource = AssignedModules.Tables["KT_MODULE"];
								lstAssigned.DisplayMember = "KF_MODULE_NAME";
								lstAssigned.ValueMember = "KF_MODULE_ID";
							}
							m_SecurityBO.FillAvailableModules(ref AvailableModules,"0");
							lstAvailable.DataSource = AvailableModules.Tables["KT_MODULE"];
								lstAvailable.DisplayMember = "KF_MODULE_NAME";
							lstAvailable.ValueMember  = "KF_MODULE_ID";	
						}
						return;
					}
					else
					{
						// DB_DATA_CHANGED raises the flag for the reload below; other failures
						// show a general error and leave the lists as they were.
						if(iRetVal == (int)ErrorCodes.DB_DATA_CHANGED)
						{
							MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							blnTimeStampError=true;
						}
						else
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-173, Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						
					}
				}
				// The same reload as in fncSavePermissions. It also clears intLstBoxUpdated,
				// because the reload discards list changes.
				if(blnTimeStampError)
				{
					Globals.GetInstance().CurrentOperation = "DoubleClick";
					SetButtons();


					//Re populate the dataset

					int retVal= m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
					if(retVal != Globals.GetInstance().EXIT_SUCCESS)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
						Logger.GetInstance().Log("Could not get Role List", "GetDSSaveOnAdd", "UIRoleDetails");
					}
					

					if(m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count > 0)
					{
								
						Show(ref m_dsRoleDetails, GetOriginalRowId(Convert.ToInt32(m_appWindow.Globals.RoleDetCode)));
					}
					else
					{
                        UIRoleList VehicleGroupList = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						return;
					}
					FetchNewTimeStamp();
					intLstBoxUpdated = 0;
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Enables each move button only when its source list has items, then clears both
		/// selections. Callers that need a selection must set one afterwards.
		/// </summary>
		private void SetAddRemButtons()
		{
			
			if(lstAssigned.Items.Count == 0)
			{
				cmdRemModules.Enabled = false;
			}
			else
			{
				cmdRemModules.Enabled = true;
			}
				
			if(lstAvailable.Items.Count == 0)
			{
				cmdAddModule.Enabled = false;
			}
			else
			{
				cmdAddModule.Enabled = true;
			}
            lstAvailable.SelectedIndex=-1;
            lstAssigned.SelectedIndex=-1;

		}

		/// <summary>
		/// Runs after the clicked heading's Checked value has already toggled. It walks every
		/// feature, not only the clicked one: a ticked heading ticks all its sub-features, and an
		/// unticked heading leaves them alone while any of them is still ticked.
		/// </summary>
		private void chkMasterFeatures_Click(object sender, System.EventArgs e)
		{
			int i=0;
			int j=0;
			int k=0;
			intChkBoxUpdated=1;

			

			// A selected assigned module becomes the module that the next save targets.
			if(lstAssigned.SelectedValue !=null)
				strPrevModuleID = lstAssigned.SelectedValue.ToString();
				
			for(int m=0;m<iMasterFields;m++)
			{
				k=0;
				// i..j is the slice of sub-feature boxes under feature m. Example: with
				// iInnerCount {2,3}, feature 0 covers slots 0-1 and feature 1 covers slots 2-4.
				i=j;
				j+=iInnerCount[m];
				if((j-i)!=0)
				{
					if(chkMasterFeatures[m].Checked)
					{
						for(int l=i;l<j;l++)
						{
							chkSubMasterFeatures[l].Checked=true;
						}
					}

					else
					{
						for(int l=i;l<j;l++)
						{
							if(chkSubMasterFeatures[l].Checked==true)
							{
								k=1;
								break;
							}//if
						}//for
						if(k==0)
						{
							for(int l=i;l<j;l++)
							{
								chkSubMasterFeatures[l].Checked=false;
							}
								
						}//if

					}//else
				
				}//if

			}//for

		}

		/// <summary>
		/// Ticks a heading exactly when all its sub-features are ticked; headings without
		/// sub-features keep their state. Example: sub-features (ticked, unticked) leave the
		/// heading unticked.
		/// </summary>
		private void chkMasterFeaturesAffected()
		{
			int i=0;
			int j=0;

			for(int m=0;m<iMasterFields;m++)
			{
				i=j;
				j+=iInnerCount[m];
				if((j-i)!=0)
				{
					chkMasterFeatures[m].Checked=true;

					for(int k=i;k<j;k++)
					
					{
						if(chkSubMasterFeatures[k].Checked==false)
						{
							chkMasterFeatures[m].Checked=false;
							break;

						}
					}
				}
			}
		}

		/// <summary>
		/// Recomputes every heading from its sub-features after a sub-feature click. count adds 1
		/// for each ticked box and subtracts 1 for each unticked one, and only a count equal to the
		/// slice size ticks the heading. Example: 3 sub-features with 2 ticked give 1, so the
		/// heading is unticked.
		/// </summary>
		private void chkSubMasterFeatures_Click(object sender, System.EventArgs e)
		{
			
			int i=0;
			int j=0;

			intChkBoxUpdated=1;

			if(lstAssigned.SelectedValue !=null)
				strPrevModuleID = lstAssigned.SelectedValue.ToString();

			for(int m=0;m<iMasterFields;m++)
			{
				int count=0;

				i=j;
				j+=iInnerCount[m];
				if((j-i)!=0)
				{
					while(i<j)					
					{
						if(chkSubMasterFeatures[i].Checked==false)
							count--;
						else
							count++;
						i++;
					}
					if(count==iInnerCount[m])
						chkMasterFeatures[m].Checked=true;
					if(-count==iInnerCount[m])
						chkMasterFeatures[m].Checked=false;
					if(count!=iInnerCount[m])
						chkMasterFeatures[m].Checked=false;
				}
			}
		}

		#region Privileges_management_CheckBox_Methods
		
		/// <summary>
		/// Rebuilds the module-access group for one module. The checkbox arrays are recreated from
		/// the feature rows, headings and sub-features are laid out in columns, and each box is
		/// ticked from the role's stored privilege. Afterwards the headings are synced with their
		/// sub-features, and system roles are locked.
		/// </summary>
		private void DisplayUserPrivilegesAssigned(string strRoleID, string strModuleID )
		{
			Logger.GetInstance().Log("Enter Function","DisplayUserPrivileges","UIUserUtilities");

            // New boxes replace the old ones, so pending checkbox edits are dropped here.
            intChkBoxUpdated = 0;

            // Clearing removes the old generated boxes from the group, and Select All is added
            // back unticked. If it was ticked, unticking it raises CheckedChanged, which unticks
            // the old arrays before they are replaced.
            grpModuleAccess.Controls.Clear();  
			int maxSubMasterWidth=0;

            grpModuleAccess.Controls.Add(chkSelectAll);
			chkSelectAll.Enabled=true;
			chkSelectAll.Checked=false;

			// The feature count sizes the heading array. iSubMasterFields is the number of feature
			// rows returned, with one slot per row.
			iMasterFields = m_SecurityBO.GetMasterPrivileges(strModuleID);

			//Getting the number of features from the database which can be allotted to the Role
			int DDLPrivsBO_retval = m_SecurityBO.GetFeatures( strRoleID, strModuleID, ref dsdataPrivileges );
			
			if(dsdataPrivileges.Tables.Count >=0)
				iSubMasterFields = dsdataPrivileges.Tables[0].Rows.Count;
			else
				iSubMasterFields = 0;

			chkMasterFeatures = new System.Windows.Forms.CheckBox[iMasterFields];

			chkSubMasterFeatures = new System.Windows.Forms.CheckBox[iSubMasterFields+1];

			chkSubMasterFeatures = new System.Windows.Forms.CheckBox[iSubMasterFields];

			iInnerCount = new int[iMasterFields];

            
			int i=0;
			// Each draw creates fresh checkboxes with their Click handlers; the old ones are only
			// removed from the group.
			for( i=0;i<iMasterFields;i++)
			{
				chkMasterFeatures[i] = new CheckBox();
				chkMasterFeatures[i].Click += new System.EventHandler(chkMasterFeatures_Click);

			}
			for(i=0;i<iSubMasterFields;i++)
			{
				chkSubMasterFeatures[i] = new CheckBox();
				chkSubMasterFeatures[i].Click += new System.EventHandler(chkSubMasterFeatures_Click);

			}


			try
			{
				System.Windows.Forms.Label lblgroupHeader = new System.Windows.Forms.Label();

				lblgroupHeader.Width=150;
				lblgroupHeader.Height=17;
				lblgroupHeader.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				lblgroupHeader.ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				lblgroupHeader.Location= new System.Drawing.Point(40,16);
				lblgroupHeader.Text =ResourceHandler.GetValue("UtilityUser.ModuleAccess", Globals.GetInstance().Culture);

				//Getting the number of features from the database which can be allotted to the user
				DDLPrivsBO_retval = m_SecurityBO.GetFeatures( strRoleID, strModuleID, ref dsdataPrivileges );

				// Columns are read by position. Column 0 groups rows into features, column 2 names
				// the heading resource, column 3 is the feature code for the privilege lookup, and
				// column 5 names the sub-feature resource when column 4 is reached. The loop
				// otherwise skips columns 2, 3 and 5.
				int Columncnt = dsdataPrivileges.Tables[0].Columns.Count;

				//Displaying the acquired Features and Sub-Features as CheckBoxes on the screen
				if(DDLPrivsBO_retval != 0 || iMasterFields == -1 || iSubMasterFields == -1)
				{
					//Display appropriate messages indicating if getting the privileges failed
					MessageBox.Show(ErrorHandler.GetErrorMessage(DDLPrivsBO_retval, Globals.GetInstance().Culture), "KISCAN",	MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					grpModuleAccess.Controls.Add(lblgroupHeader);
					//dsdataPrivileges Table Column Names = MODULE_CODE, MODULE_NAME, FEATURE_NAME, FEATURE_CODE, SUB_FEATURE_CODE, SUB_FEATURE_NAME

					string[] tempMasterFeatures = new string[Columncnt];


					int NumberOfSubmasterfeatures=dsdataPrivileges.Tables[0].Rows.Count;
					
					// With no feature rows, the method returns before it sets the group's enabled
					// state, syncs the headings or locks system roles.
					if(NumberOfSubmasterfeatures==0)
					{
						Logger.GetInstance().Log("Error : No Data Found in the database","DisplayUserPrivileges","UIUserUtilities");
						return ;
					}

					// The layout cursor starts at left 48, top 40. Each heading adds 10 before it
					// is placed, and its sub-features are indented 16 pixels.
					int top= 40;
					int left=48;
					int intCntr=1;
					int laysCnt=0;
					int subLayCnt=0;
					string tmpmastFetr=null;
					bool laymast=true;
					string mdCode = null;
					string fnCode=null;



					for(int r=0;r<iMasterFields;r++)
						iInnerCount[r]=0;

					// Each row is scanned column by column. Column 0, compared with the previous
					// row's value, decides whether a new heading starts: the first row keeps
					// laymast true, a repeat sets it false, and a change moves left back by 16 to
					// undo the previous indent. Example: rows A, A, B draw headings on rows 0 and
					// 2.
					for(int j=0;j<NumberOfSubmasterfeatures;j++)
					{
						for(int k=0;k<Columncnt;k++)
						{	
							tempMasterFeatures[k] = dsdataPrivileges.Tables[0].Rows[j][k].ToString();
							if(k==2 || k == 3 || k==5)
								continue;

							if(k==0)
							{
								if(intCntr==1)
								{
									tmpmastFetr=tempMasterFeatures[k];
									intCntr++;
								}
								else if(tempMasterFeatures[k]!=tmpmastFetr)
								{
									left=left-16;
									laymast=true;
								}
								else
									laymast=false;
								tmpmastFetr=tempMasterFeatures[k];

							}
							
							// A heading moves down 10 and takes its text from the "UtilityUser."
							// resource named by column 2, or a space when that text is missing. It
							// is ticked when GetPrivilegeValue returns 1.
							if(k==1 && laymast)
							{
								top=top+10;
								chkMasterFeatures[laysCnt].Text=ResourceHandler.GetValue("UtilityUser."+dsdataPrivileges.Tables[0].Rows[j][2].ToString(), Globals.GetInstance().Culture);
								if(chkMasterFeatures[laysCnt].Text == "")
									chkMasterFeatures[laysCnt].Text = " ";
								chkMasterFeatures[laysCnt].Location= new System.Drawing.Point(left,top);
								chkMasterFeatures[laysCnt].Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
								chkMasterFeatures[laysCnt].ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
								chkMasterFeatures[laysCnt].Width=200;
								chkMasterFeatures[laysCnt].Checked=false;

								//Only if any text is loaded initially
								if(chkMasterFeatures[laysCnt].Text != "")
								{
									grpModuleAccess.Controls.Add(chkMasterFeatures[laysCnt]);
									mdCode= dsdataPrivileges.Tables[0].Rows[j][0].ToString();
									fnCode= dsdataPrivileges.Tables[0].Rows[j][3].ToString();

									int retCode = m_SecurityBO.GetPrivilegeValue(strRoleID,strModuleID,mdCode,fnCode);


									if (retCode == 1)
										chkMasterFeatures[laysCnt].Checked=true;
									else
										chkMasterFeatures[laysCnt].Checked=false;
									// laysCnt counts the headings drawn; sub-features are credited
									// to heading laysCnt - 1.
									laysCnt++;
								}
								// The sub-features that follow start 16 pixels to the right and 25
								// pixels lower.
								left=left+16;
								top=top+25;

							}

							if(k==4 )
							{
								// Rows with a blank sub-feature name draw nothing at column 4.
								if(dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_NAME"] !=null && dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_NAME"].ToString().Trim().Length != 0)
								{
									// When the next column would pass the right edge, both group
									// boxes grow by 240. Example: width 1190 and left 1000 give
									// 1240 > 1190, so the width becomes 1430.
									if(grpModuleAccess.Width < left+240)
									{
										grpModuleAccess.Width= grpModuleAccess.Width + 240;
                                        grpbxCommon.Width = grpbxCommon.Width + 240;
									}
										chkSubMasterFeatures[subLayCnt].Text=ResourceHandler.GetValue("UtilityUser."+dsdataPrivileges.Tables[0].Rows[j][k+1].ToString(), Globals.GetInstance().Culture);
										// Missing resource text becomes " ". That skips the layout
										// and the add below, so the slot is not counted and the
										// next sub-feature reuses it.
										if(chkSubMasterFeatures[subLayCnt].Text == "")
											chkSubMasterFeatures[subLayCnt].Text = " ";
										else
										{
											chkSubMasterFeatures[subLayCnt].Location= new System.Drawing.Point(left,top);
											chkSubMasterFeatures[subLayCnt].Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
											chkSubMasterFeatures[subLayCnt].ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
											// Width grows with long captions: up to 30 characters
											// it is 262; from 31 to 44 characters it is 262 plus
											// the length (40 gives 302); from 45 characters it is
											// 300 plus the length. maxSubMasterWidth tracks the
											// widest box in the current column, and a caption of
											// 45 or more characters sets it outright.
											if(chkSubMasterFeatures[subLayCnt].Text.Length >30)
											{
												if(chkSubMasterFeatures[subLayCnt].Text.Length < 36)
												{
													chkSubMasterFeatures[subLayCnt].Width=262+chkSubMasterFeatures[subLayCnt].Text.Length;
													if(maxSubMasterWidth <chkSubMasterFeatures[subLayCnt].Width)
														maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
												}
												else if(chkSubMasterFeatures[subLayCnt].Text.Length < 45)
												{
													chkSubMasterFeatures[subLayCnt].Width=262+chkSubMasterFeatures[subLayCnt].Text.Length;
													if(maxSubMasterWidth <chkSubMasterFeatures[subLayCnt].Width)
														maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
												}
												else
												{
													chkSubMasterFeatures[subLayCnt].Width=300+chkSubMasterFeatures[subLayCnt].Text.Length;
													maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
												}
											}
											else
											{
												chkSubMasterFeatures[subLayCnt].Width=262;

												if(maxSubMasterWidth <chkSubMasterFeatures[subLayCnt].Width)
													maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
											}
											chkSubMasterFeatures[subLayCnt].Checked=false;

											// Rows whose KF_SUBFEATURE_KEY ends in 1, 2 or 3 and
											// that have a menu name are hidden.
											// DBNull.Value.ToString() is an empty string, so the
											// test is for a non-empty name. Hidden boxes are still
											// added and counted, so they still produce privilege
											// records.
											if(
												dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("1") ||
												dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("2") ||
												dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("3")
												)
											{

												if(dsdataPrivileges.Tables[0].Rows[j]["KF_MENU_NAME"].ToString() != System.DBNull.Value.ToString())
												{
													chkSubMasterFeatures[subLayCnt].Visible = false;
												}

											}
												

												//Only if any text is loaded initially
											if(chkSubMasterFeatures[subLayCnt].Text != " ")
											{
												grpModuleAccess.Controls.Add(chkSubMasterFeatures[subLayCnt]);
												mdCode= dsdataPrivileges.Tables[0].Rows[j][0].ToString();
												fnCode= dsdataPrivileges.Tables[0].Rows[j][3].ToString();

												// The stored value decides the tick: 1 ticks the
												// box, and any other value leaves it unticked.
												int retCode = m_SecurityBO.GetPrivilegeValue(strRoleID,strModuleID,mdCode,fnCode);

												if (retCode == 1)
													chkSubMasterFeatures[subLayCnt].Checked=true;
												else
													chkSubMasterFeatures[subLayCnt].Checked=false;

												subLayCnt++;
												// The count goes to the most recent heading, which
												// ties this sub-feature slot to that feature in the
												// save loops.
												iInnerCount[laysCnt-1]++;
											}

										}//second if

											


										// Hidden rows take no vertical space. Each visible row
										// moves the cursor down 20. Once top passes 320, the
										// cursor jumps to a new column at left plus the widest
										// width plus 16 (or plus 270 when no width was recorded),
										// and top restarts at 38. Example: left 64 and widest 262
										// move left to 342.
										if(
											dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("1") ||
											dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("2") ||
											dsdataPrivileges.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("3")
											)
										{

											if(dsdataPrivileges.Tables[0].Rows[j]["KF_MENU_NAME"].ToString() != System.DBNull.Value.ToString())
											{
											}
											else
											{
												if(top > 320)
												{
													if(maxSubMasterWidth != 0)
														left=left+maxSubMasterWidth+16;
													else
														left = left+270;
													top =38;
													maxSubMasterWidth=0;
												}
												top=top+20;
												
											}

										}
										else
										{
											if(top > 320)
											{
												if(maxSubMasterWidth != 0)
													left=left+maxSubMasterWidth+16;
												else
													left = left+270;
												top =38;
												maxSubMasterWidth=0;
											}
											top=top+20;
											
										}
										
									}//Firstif

							}//if

						}
				
				
					}
				}
				// The group's enabled state follows the operation: it is off in the view and
				// post-modify states.
				if(m_appWindow.Globals.CurrentOperation=="DoubleClick" || m_appWindow.Globals.CurrentOperation=="SaveOnModify")
					grpModuleAccess.Enabled = false;
				else
					grpModuleAccess.Enabled = true;


				// A heading with sub-features ends up ticked only when every sub-feature is
				// ticked, whatever its stored heading value said.
				chkMasterFeaturesAffected();

				//System roles can not be changed
				if(m_appWindow.Globals.CurrentOperation != "Add")
				{
					// The role's row is found by its code. In any state other than Add, a role
					// code missing from the table gives -1 and the row access throws into the
					// catch.
					int iRoleRowID = GetOriginalRowId(Convert.ToInt32(strRoleID));
					// For system roles, Select All and every drawn checkbox are disabled; these
					// loops use the array lengths.
					if(m_dsRoleDetails.Tables["KT_ROLES"].Rows[iRoleRowID]["kf_source"].ToString().ToUpper(CultureInfo.InvariantCulture)=="S")
					{
						chkSelectAll.Enabled = false;
						for(i=0; i<chkMasterFeatures.Length; i++)
						{
							chkMasterFeatures[i].Enabled = false;
						}
						for(i=0; i<chkSubMasterFeatures.Length; i++)
						{
							chkSubMasterFeatures[i].Enabled = false;
						}
					}
				}
			}
			catch( System.Exception exc )
			{
				// A failure is logged and then reported twice: first as a localized message, then
				// as the full exception text.
				Logger.GetInstance().Log("Error : " + exc.Message, "DisplayUserPrivileges1", "UIUserRoles");
				//Display appropriate messages indicating if getting the privileges failed
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.GetPrivilageFailed", Globals.GetInstance().Culture), "KISCAN",MessageBoxButtons.OK, MessageBoxIcon.Error);
				MessageBox.Show(exc.ToString());
			}

		}

		/// <summary>
		/// Draws the same layout as DisplayUserPrivilegesAssigned for a module not yet assigned,
		/// but every box stays unticked and is enabled only when flag is 1; each caller in this
		/// class passes 0. The features go into a local dataset, so dsdataPrivileges, which the
		/// saves send, keeps the last assigned module's features. No heading sync or system-role
		/// lock follows.
		/// </summary>
		private void DisplayUserPrivilegesAvailable(string strRoleID, string strModuleID, int flag)
		{
			Logger.GetInstance().Log("Enter Function","DisplayUserPrivileges","UIUserUtilities");

            intChkBoxUpdated = 0;

			grpModuleAccess.Controls.Clear();  
			int maxSubMasterWidth=0;

			// Select All is disabled for a preview.
			chkSelectAll.Enabled=false;
			chkSelectAll.Checked=false; 
			grpModuleAccess.Controls.Add(chkSelectAll);

			DataSet dsFeatures = new DataSet();
			
			iMasterFields = m_SecurityBO.GetMasterPrivileges(strModuleID);

			//Getting the number of features from the database which can be allotted to the Role
			int DDLPrivsBO_retval = m_SecurityBO.GetFeatures( strRoleID, strModuleID, ref dsFeatures );
			
			if(dsFeatures.Tables.Count >=0)
				iSubMasterFields = dsFeatures.Tables[0].Rows.Count;
			else
				iSubMasterFields = 0;

			chkMasterFeatures = new System.Windows.Forms.CheckBox[iMasterFields];

			chkSubMasterFeatures = new System.Windows.Forms.CheckBox[iSubMasterFields+1];

			chkSubMasterFeatures = new System.Windows.Forms.CheckBox[iSubMasterFields];

			iInnerCount = new int[iMasterFields];


			int i=0;
			for( i=0;i<iMasterFields;i++)
			{
				chkMasterFeatures[i] = new CheckBox();
				chkMasterFeatures[i].Click += new System.EventHandler(chkMasterFeatures_Click);

			}
			for(i=0;i<iSubMasterFields;i++)
			{
				chkSubMasterFeatures[i] = new CheckBox();
				chkSubMasterFeatures[i].Click += new System.EventHandler(chkSubMasterFeatures_Click);

			}


			try
			{
				System.Windows.Forms.Label lblgroupHeader = new System.Windows.Forms.Label();

				lblgroupHeader.Width=150;
				lblgroupHeader.Height=17;
				lblgroupHeader.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				lblgroupHeader.ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				lblgroupHeader.Location= new System.Drawing.Point(40,16);
				lblgroupHeader.Text =ResourceHandler.GetValue("UtilityUser.ModuleAccess", Globals.GetInstance().Culture);

				//Getting the number of features from the database which can be allotted to the user
				DDLPrivsBO_retval = m_SecurityBO.GetFeatures( strRoleID, strModuleID, ref dsFeatures );

				int Columncnt = dsFeatures.Tables[0].Columns.Count;

				//Displaying the acquired Features and Sub-Features as CheckBoxes on the screen
				if(DDLPrivsBO_retval != 0 || iMasterFields == -1 || iSubMasterFields == -1)
				{
					//Display appropriate messages indicating if getting the privileges failed
					MessageBox.Show(ErrorHandler.GetErrorMessage(DDLPrivsBO_retval, Globals.GetInstance().Culture), "KISCAN",	MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					grpModuleAccess.Controls.Add(lblgroupHeader);
					//dsFeatures Table Column Names = MODULE_CODE, MODULE_NAME, FEATURE_NAME, FEATURE_CODE, SUB_FEATURE_CODE, SUB_FEATURE_NAME

					string[] tempMasterFeatures = new string[Columncnt];


					int NumberOfSubmasterfeatures=dsFeatures.Tables[0].Rows.Count;

						
					
					if(NumberOfSubmasterfeatures==0)
					{
						Logger.GetInstance().Log("Error : No Data Found in the database","DisplayUserPrivileges","UIUserUtilities");
						return ;
					}

					int top= 40;
					int left=48;
					int intCntr=1;
					int laysCnt=0;
					int subLayCnt=0;
					string tmpmastFetr=null;
					bool laymast=true;
					string mdCode = null;
					string fnCode=null;

					for(int r=0;r<iMasterFields;r++)
						iInnerCount[r]=0;

					for(int j=0;j<NumberOfSubmasterfeatures;j++)
					{
						for(int k=0;k<Columncnt;k++)
						{	
							tempMasterFeatures[k] = dsFeatures.Tables[0].Rows[j][k].ToString();
							if(k==2 || k == 3 || k==5)
								continue;

							if(k==0)
							{
								if(intCntr==1)
								{
									tmpmastFetr=tempMasterFeatures[k];
									intCntr++;
								}
								else if(tempMasterFeatures[k]!=tmpmastFetr)
								{
									left=left-16;
									laymast=true;
								}
								else
									laymast=false;
								tmpmastFetr=tempMasterFeatures[k];

							}
							
							if(k==1 && laymast)
							{
								top=top+10;
								chkMasterFeatures[laysCnt].Text=ResourceHandler.GetValue("UtilityUser."+dsFeatures.Tables[0].Rows[j][2].ToString(), Globals.GetInstance().Culture);
								if(chkMasterFeatures[laysCnt].Text == "")
									chkMasterFeatures[laysCnt].Text = " ";
								chkMasterFeatures[laysCnt].Location= new System.Drawing.Point(left,top);
								chkMasterFeatures[laysCnt].Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
								chkMasterFeatures[laysCnt].ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
								chkMasterFeatures[laysCnt].Width=200;
								chkMasterFeatures[laysCnt].Checked=false;
								// flag alone decides whether the preview boxes can be edited.
								if(flag == 1 )
									chkMasterFeatures[laysCnt].Enabled=true;
								else
									chkMasterFeatures[laysCnt].Enabled=false;
								//Only if any text is loaded initially
								if(chkMasterFeatures[laysCnt].Text != "")
								{
									grpModuleAccess.Controls.Add(chkMasterFeatures[laysCnt]);
									mdCode= dsFeatures.Tables[0].Rows[j][0].ToString();
									fnCode= dsFeatures.Tables[0].Rows[j][3].ToString();
									laysCnt++;
								}
								left=left+16;
								top=top+25;

							}
							if( k==4 )
							{									  
								// Here the width check runs before the blank-name test, so rows
								// without a sub-feature can widen the groups too.
								if(grpModuleAccess.Width < left+240)
								{
									grpModuleAccess.Width= grpModuleAccess.Width + 240;
                                    grpbxCommon.Width = grpbxCommon.Width + 240;
								}
									
								if(dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_NAME"] !=null && dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_NAME"].ToString().Trim().Length != 0)
								{
									chkSubMasterFeatures[subLayCnt].Text=ResourceHandler.GetValue("UtilityUser."+dsFeatures.Tables[0].Rows[j][k+1].ToString(), Globals.GetInstance().Culture);
									if(chkSubMasterFeatures[subLayCnt].Text == "")
										chkSubMasterFeatures[subLayCnt].Text = " ";
									else
									{
										chkSubMasterFeatures[subLayCnt].Location= new System.Drawing.Point(left,top);
										chkSubMasterFeatures[subLayCnt].Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
										chkSubMasterFeatures[subLayCnt].ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
										if(chkSubMasterFeatures[subLayCnt].Text.Length >30)
										{
											if(chkSubMasterFeatures[subLayCnt].Text.Length < 36)
											{
												chkSubMasterFeatures[subLayCnt].Width=262+chkSubMasterFeatures[subLayCnt].Text.Length;
												if(maxSubMasterWidth <chkSubMasterFeatures[subLayCnt].Width)
													maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
											}
											else if(chkSubMasterFeatures[subLayCnt].Text.Length < 45)
											{
												chkSubMasterFeatures[subLayCnt].Width=262+chkSubMasterFeatures[subLayCnt].Text.Length;
												if(maxSubMasterWidth <chkSubMasterFeatures[subLayCnt].Width)
													maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
											}
											else
											{
												chkSubMasterFeatures[subLayCnt].Width=300+chkSubMasterFeatures[subLayCnt].Text.Length;
												maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
											}
										}
										else
										{
											chkSubMasterFeatures[subLayCnt].Width=262;

											if(maxSubMasterWidth <chkSubMasterFeatures[subLayCnt].Width)
												maxSubMasterWidth=chkSubMasterFeatures[subLayCnt].Width;
										}
										chkSubMasterFeatures[subLayCnt].Checked=false;
										if(flag == 1 )
											chkSubMasterFeatures[subLayCnt].Enabled=true;
										else
											chkSubMasterFeatures[subLayCnt].Enabled=false;

										if(
											dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("1") ||
											dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("2") ||
											dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("3")
											)
										{

											if(dsFeatures.Tables[0].Rows[j]["KF_MENU_NAME"].ToString() != System.DBNull.Value.ToString())
											{
												chkSubMasterFeatures[subLayCnt].Visible = false;
											}

										}
                                                                            
										// Boxes are added and counted as in the assigned version,
										// but no stored privilege is fetched, so every box stays
										// unticked.
										if(chkSubMasterFeatures[subLayCnt].Text != " ")
										{
											grpModuleAccess.Controls.Add(chkSubMasterFeatures[subLayCnt]);
											mdCode= dsFeatures.Tables[0].Rows[j][0].ToString();
											fnCode= dsFeatures.Tables[0].Rows[j][3].ToString();
											subLayCnt++;
											iInnerCount[laysCnt-1]++;
										}

											
										if(
											dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("1") ||
											dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("2") ||
											dsFeatures.Tables[0].Rows[j]["KF_SUBFEATURE_KEY"].ToString().EndsWith("3")
											)
										{

											if(dsFeatures.Tables[0].Rows[j]["KF_MENU_NAME"].ToString() != System.DBNull.Value.ToString())
											{
											}
											else
											{
												if(top > 320)
												{
													if(maxSubMasterWidth != 0)
														left=left+maxSubMasterWidth+16;
													else
														left = left+270;
													top =38;
													maxSubMasterWidth=0;
												}
												top=top+20;
												
											}

										}
										else
										{
											if(top > 320)
											{
												if(maxSubMasterWidth != 0)
													left=left+maxSubMasterWidth+16;
												else
													left = left+270;
												top =38;
												maxSubMasterWidth=0;
											}
											top=top+20;
											
										}
									}//first if
								}//Initial if
							}//if Main

						}
				
				
					}
				}
				// The same enabled rule as in the assigned version; the flag-based Enabled values
				// of the boxes still apply inside the group.
				if(m_appWindow.Globals.CurrentOperation=="DoubleClick" || m_appWindow.Globals.CurrentOperation=="SaveOnModify")
					grpModuleAccess.Enabled = false;
				else
					grpModuleAccess.Enabled = true;
			}
			catch( System.Exception exc )
			{
				Logger.GetInstance().Log("Error : " + exc.Message, "DisplayUserPrivileges1", "UIUserRoles");
				//Display appropriate messages indicating if getting the privileges failed
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.GetPrivilageFailed", Globals.GetInstance().Culture), "KISCAN",MessageBoxButtons.OK, MessageBoxIcon.Error);
				MessageBox.Show(exc.ToString());
			}
		

		}
		#endregion

		/// <summary>
		/// Outside view mode, shows the stored privileges of the double-clicked assigned module,
		/// after offering to save any pending checkbox edits.
		/// </summary>
		private void lstAssigned_DoubleClicked(object sender, System.EventArgs e)
		{
			try
			{
				// Double-clicking an empty list does nothing.
				if(lstAssigned.Items.Count == 0)
					return;
				int intPrevIndex = lstAssigned.SelectedIndex;
				// Yes saves and then restores the selection, and a stopped save ends the handler
				// with the edits still on screen. No discards the edits and continues.
				if(intChkBoxUpdated == 1)
				{
					System.Windows.Forms.DialogResult r= MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SavePermissions", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if(r.ToString() == DialogResult.Yes.ToString())
					{
						fncSavePermissions();
						if(intPrevIndex!=-1)
							lstAssigned.SelectedIndex =intPrevIndex;

						if(intAssignedLstBxAdded == 1)
							return;
					}
				}
				// Clearing the other list's selection leaves only the module being shown
				// highlighted.
				if(lstAvailable.SelectedIndex != -1)
					lstAvailable.SelectedIndex=-1;

				// In view mode the checkboxes are not redrawn.
				if(m_appWindow.Globals.CurrentOperation != "DoubleClick")
				{
					listFlag=1;
					grpModuleAccess.Controls.Clear();
					DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAssigned.SelectedValue.ToString());
					
					ChkBxDisplayed=1;
				}
				else
					listFlag=0;

				// Remembered as a fallback module for fncSavePermissions. With nothing selected
				// this throws into the catch, which only logs.
				strAssSelectedVal = lstAssigned.SelectedValue.ToString();
			}

			catch( Exception exc )
			{
				Logger.GetInstance().Log("Error : " + exc.Message , "lstAssigned_DoubleClicked", "UIRoleDetails");
			}
		
		}

		/// <summary>
		/// Previews an available module's features, unticked and disabled. With an unsaved addition
		/// or checkbox edits pending, it first asks whether to save them; declining reloads both
		/// lists from the database, which drops the addition.
		/// </summary>
		private void lstAvailable_DoubleClicked(object sender, System.EventArgs e)
		{
			try
			{
                if (lstAvailable.Items.Count==0)
                    return;
                strAvailableSelectedVal = lstAvailable.SelectedValue.ToString();
                if(lstAssigned.SelectedIndex != -1)
					lstAssigned.SelectedIndex=-1;

				if(m_appWindow.Globals.CurrentOperation != "DoubleClick")
				{
					listFlag=1;
                    // With nothing pending, the preview is redrawn directly.
                    if ( intAssignedLstBxAdded == 0 && intChkBoxUpdated==0)
                    {
                        grpModuleAccess.Controls.Clear();
                        ChkBxDisplayed = 0;
                        DisplayUserPrivilegesAvailable(m_appWindow.Globals.RoleDetCode, lstAvailable.SelectedValue.ToString(), 0);

                    }
                    else
                    {
                        System.Windows.Forms.DialogResult r = MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SavePermissions", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);


                        if (r.ToString() == DialogResult.Yes.ToString())
                        {
                            // The flag is reset before the save because fncSavePermissions sets it
                            // to 1 when validation or a concurrency result stops the save. A value
                            // of 1 afterwards therefore ends the handler.
                            intAssignedLstBxAdded = 0;
                            fncSavePermissions();
                            if (intAssignedLstBxAdded == 0)
                            {
                                grpModuleAccess.Controls.Clear();
                                ChkBxDisplayed = 0;

                                DisplayUserPrivilegesAvailable(m_appWindow.Globals.RoleDetCode, lstAvailable.SelectedValue.ToString(), 0);
                            }
                            else
                                return;

                        }
                        else
                        {
                            // Declining draws the preview, then fetches both lists again for the
                            // role, as declining does in cmdAddModulesClick.
                            intAssignedLstBxAdded = 0;
                            DisplayUserPrivilegesAvailable(m_appWindow.Globals.RoleDetCode, lstAvailable.SelectedValue.ToString(), 0);
                            int rVal
                                = m_SecurityBO.FillAvailableModules(ref AvailableModules, m_appWindow.Globals.RoleDetCode);
                            rVal
                                = m_SecurityBO.FillAssignedModules(ref AssignedModules, m_appWindow.Globals.RoleDetCode);


                            lstAvailable.DataSource = AvailableModules.Tables["KT_Module"];

                            lstAvailable.DisplayMember = "KF_MODULE_NAME";
                            lstAvailable.ValueMember = "KF_MODULE_ID";

                            lstAssigned.DataSource = AssignedModules.Tables["KT_Module"];

                            lstAssigned.DisplayMember = "KF_MODULE_NAME";
                            lstAssigned.ValueMember = "KF_MODULE_ID";

                            return;
                        }
                    }

						
				}
                else
                {
                    listFlag = 0;
                    
                }

				

			}

			catch( Exception exc )
			{
				Logger.GetInstance().Log("Error : " + exc.Message , "lstAvailable_DoubleClicked", "UIRoleDetails");
			}
		}

		private void lstAvailable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Enters Modify. It enables the inputs and navigation, disables Add, Delete and Modify,
		/// and draws the checkboxes for the first assigned module, or for the first available
		/// module when none is assigned. A system role falls back to browse-only with Save off.
		/// </summary>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UIRoleDetails");

				m_iPageSaved = 0;

				m_appWindow.Globals.CurrentOperation = "Modify";
				EnableAll();
                
				cmdFstRec.Enabled	= true;
				cmdPrevRec.Enabled	= true;
				cmdNextRec.Enabled	= true;
				cmdLastRec.Enabled	= true;
				cmdAdd.Enabled		= false;
				cmdDelete.Enabled	= false;
				cmdModify.Enabled	= false;
				cmdSave.Enabled		= true;
				cmdClear.Enabled    = true;



				intSavedOnce=1;
				// Clears the pending-addition flag so the list handlers do not prompt about an
				// earlier session.
				intAssignedLstBxAdded=0;
                
				// Selecting index 0 makes the first module the SelectedValue passed to the draw.
				if(lstAssigned.Items.Count > 0)
				{
                    lstAvailable.SelectedIndex=-1;
					grpModuleAccess.Controls.Clear();
					lstAssigned.SelectedIndex=0;
					DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAssigned.SelectedValue.ToString() );
					ChkBxDisplayed=1;
				}
				else
				{
					lstAssigned.SelectedIndex=-1;
					// If both lists are empty, index 0 is out of range here and the catch shows
					// the generic error.
					lstAvailable.SelectedIndex=0;

					grpModuleAccess.Controls.Clear();
					DisplayUserPrivilegesAssigned(m_appWindow.Globals.RoleDetCode,lstAvailable.SelectedValue.ToString());
					
					ChkBxDisplayed=1;
				}
				// The same system-role lock as in Show: the lists stay usable for browsing, and
				// everything else, including Save, is off.
				int m_iRODetsOriginalRowID = GetOriginalRowId(Convert.ToInt32(m_appWindow.Globals.RoleDetCode));
				if(m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iRODetsOriginalRowID]["kf_source"].ToString().ToUpper(CultureInfo.InvariantCulture)=="S")
				{
					chkSelectAll.Enabled = false;
					DisableAll();
					lstAvailable.Enabled=true;
					lstAssigned.Enabled=true;
					cmdSave.Enabled=false;
				}
			}

			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdModifyClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Save button saves any inputted user data on the role details screen. 
		/// </summary>
		private void CmdSaveClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Save button clicked", "CmdSaveClicked", "UIRoleDetails");
				// Both results start false, so any early return reports failure to callers such as
				// CmdBackClick and AutoSaveonNavigate.
				m_bSaveSuccess = false;
				m_bResult = false;

				if(txtRoleCode.Text.Trim() == "")
				{
					m_iSaveNow = 0;
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.CodeMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					txtRoleCode.Focus();
					return;
				}

				if(txtRoleDescription.Text.Trim() == "")
				{
					m_iSaveNow = 0;
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.DescMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					txtRoleDescription.Focus();
					return;
				}
				// The duplicate check matches fncSavePermissions, except that the baseline is
				// trimmed here before the comparison.
				if (txtRoleCode.Text.Trim() != "" && m_SecurityBO.CheckDuplicateRoleCode(txtRoleCode.Text.Trim()) == 1  && txtRoleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strRoleCode.Trim().ToUpper(CultureInfo.InvariantCulture) )
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.SameCode", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtRoleCode.Focus();
					m_iSaveNow = 0;
					return;
				}
				

				m_iSaveNow		 =1;
				
				// Once the page has been saved, the save step is skipped and only the refresh
				// below runs.
				if(m_iSaveNow == 1 && m_iPageSaved == 0)
				{
					m_RolePrivilegesVO = new VOPrivileges();

					if(m_appWindow.Globals.CurrentOperation == "Add")
					{
						// The first save of a new role sends "0". After fncSavePermissions has
						// already created the role, the stored code is reused.
						if(intSavedOnce == 0)
						{
							DBGlobals m_dbGlobals = new DBGlobals();

							m_RolePrivilegesVO.RoleCode					= "0";
							m_appWindow.Globals.RoleDetCode    = "0";
						}
						else
						{
							m_RolePrivilegesVO.RoleCode					= m_appWindow.Globals.RoleDetCode ;
						}
					}
                    else if (m_appWindow.Globals.CurrentOperation == "Modify")
					{
						m_RolePrivilegesVO.RoleCode					= m_appWindow.Globals.RoleDetCode ;
					}

					// Records are built only when assigned modules exist and the displayed
					// checkboxes belong to one of them (ChkBxDisplayed is 1).
					if(lstAssigned.Items.Count > 0 && ChkBxDisplayed == 1)
					{
						//To avoid adding the module again
						
						if(strPrevModuleID =="" || lstAssigned.SelectedIndex!=-1)
						{
							if(lstAssigned.Items.Count > 0)
							{
                                if(lstAssigned.SelectedIndex !=-1)
                                {
                                    strPrevModuleID = lstAssigned.SelectedValue.ToString();
                                }
                                    
                            }
						}
						// Counting and filling follow fncSavePermissions: one record per
						// sub-feature plus one per feature without sub-features, in drawing order.
						voCount=0;
						for(int x=0;x<chkMasterFeatures.Length;x++)
						{
							for(int y=0;y<iInnerCount[x];y++)
							{
								voCount++;
							}
							if(iInnerCount[x]==0)
							{
								voCount++;
							}

						}

						//Assign the privilege values to be saved
						vo = new VOPrivileges[voCount];

						int i=-1;
						string temp="";
						int j=-1;
						for(int x=0;x<chkMasterFeatures.Length;x++)
						{
							for(int y=0;y<iInnerCount[x];y++)
							{
								i++;
								j++;
								vo[i] = new VOPrivileges();

								vo[i].RoleID       = txtRoleCode.Text.ToUpper(CultureInfo.InvariantCulture).Trim();

								vo[i].RoleDesc      = txtRoleDescription.Text.Trim();

								

								//Setting the values of the privileges
								temp=strPrevModuleID ;

								vo[i].ModuleId = temp;

							
								temp=(x +1).ToString();
							    if(strPrevModuleID.Equals("1")&&(x+1)>=7)
								    temp=Convert.ToString(Convert.ToInt32(temp)+1);
								vo[i].FeatureCode = Convert.ToString(temp);
							
								temp=(y+1).ToString();
								vo[i].SubFeatureCode = Convert.ToString(temp);

								temp=m_appWindow.Globals.RoleDetCode;
								vo[i].RoleCode=Convert.ToString(temp);

								if(chkSubMasterFeatures[j].Checked) 
									temp="True";
								else 
									temp="False" ;
								vo[i].Accessible=Convert.ToBoolean(temp);	
							
							}

							if(iInnerCount[x]==0)
							{
								i++;	
								temp="";
								vo[i] = new VOPrivileges();

								vo[i].RoleID       = txtRoleCode.Text.ToUpper(CultureInfo.InvariantCulture).Trim();

								vo[i].RoleDesc      = txtRoleDescription.Text.Trim();


							

								//Setting the values of the privileges
								temp=strPrevModuleID ;

								vo[i].ModuleId = temp;

							
								temp=(x +1).ToString();
                                vo[i].FeatureCode = Convert.ToString(temp);
							
								temp=iInnerCount[x].ToString();
								vo[i].SubFeatureCode = Convert.ToString(temp);

								temp=m_appWindow.Globals.RoleDetCode;
								vo[i].RoleCode=Convert.ToString(temp);

								if(chkMasterFeatures[x].Checked) 
									temp="True";
								else 
									temp="False" ;
								vo[i].Accessible=Convert.ToBoolean(temp);	

				}
						}
					}
					//Obtaining the Data of the Role entered in the screen and assigning the values to the private members
					m_RolePrivilegesVO.RoleID       = txtRoleCode.Text.ToUpper(CultureInfo.InvariantCulture).Trim();

					m_RolePrivilegesVO.RoleDesc      = txtRoleDescription.Text.Trim();
					if(m_appWindow.Globals.CurrentOperation == "Add")
					{
						int iRetVal = 0;

						// Uses the same condition as the record build above, so vo holds records
						// built in this call.
						if(lstAssigned.Items.Count > 0 && ChkBxDisplayed == 1)
						{
							string outRoleID = m_appWindow.Globals.RoleDetCode;
							// outRoleID comes back holding the stored role code.
							iRetVal = m_SecurityBO.SaveRolePrivs(ref outRoleID, vo, dsdataPrivileges);

							m_appWindow.Globals.RoleDetCode = outRoleID;
							m_RolePrivilegesVO.RoleCode = outRoleID ;
															
						}
						else
						{
							string outRoleID = m_appWindow.Globals.RoleDetCode;

							iRetVal = m_SecurityBO.SaveRole(ref outRoleID, m_RolePrivilegesVO );

							m_appWindow.Globals.RoleDetCode = outRoleID;
							m_RolePrivilegesVO.RoleCode = outRoleID ;


						}

						// A successful add disables input, switches to "SaveOnAdd", resets the
						// baselines and refreshes the timestamp before reporting success through
						// m_bSaveSuccess.
						if(iRetVal == Globals.GetInstance().EXIT_SUCCESS)
						{
						    MessageBox.Show(ResourceHandler.GetValue("RoleDetails.RoleSaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							m_bResult = true;
							m_iPageSaved = 1;
							m_appWindow.Globals.RoleDetCode = m_RolePrivilegesVO.RoleCode ;
							DisableAll();

							m_appWindow.Globals.CurrentOperation = "SaveOnAdd";
							SetButtons();
							SaveScreenValues();

							FetchNewTimeStamp();
							m_bSaveSuccess=true;
						}
						else
						{
				
							// A -205 result shows the RoleDetails.RoleDeleted message and resets
							// the screen to a blank new role.
							if(iRetVal == -205)
							{
								
								MessageBox.Show(ResourceHandler.GetValue("RoleDetails.RoleDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
								if( m_appWindow.Globals.CurrentOperation == "Add" )
								{
									InitForAddChanges();
									EnableAll();
									
									if(AssignedModules.Tables.Count > 0)
									{
										AssignedModules.Tables["KT_MODULE"].Rows.Clear();
										AssignedModules.AcceptChanges();
										lstAssigned.DataSource = AssignedModules.Tables["KT_MODULE"];
										lstAssigned.DisplayMember = "KF_MODULE_NAME";
										lstAssigned.ValueMember = "KF_MODULE_ID";
									}
									m_SecurityBO.FillAvailableModules(ref AvailableModules,"0");
									lstAvailable.DataSource = AvailableModules.Tables["KT_MODULE"];
									lstAvailable.DisplayMember = "KF_MODULE_NAME";
									lstAvailable.ValueMember  = "KF_MODULE_ID";	
								}
								return;
							}
							else
							{
								// DB_DATA_CHANGED raises the flag for the reload below; any other
								// code shows a general error, and the input stays editable.
								if(iRetVal == (int)ErrorCodes.DB_DATA_CHANGED)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
									blnTimeStampError=true;
								}
								else
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(-173, Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
						
							}
						}
					}
					else if(m_appWindow.Globals.CurrentOperation == "Modify")
					{
						DataSet m_dataidDS = new DataSet();

						DataTable dtdataid = new DataTable("KT_MODULE");
						dtdataid.Columns.Add("KF_MODULE_NAME");
						dtdataid.Columns.Add("KF_MODULE_ID");


						if(AssignedModules.Tables.Count > 0)
						{
							for(int i=0; i<AssignedModules.Tables["KT_MODULE"].Rows.Count; i++ )
							{
								DataRow drdataid = dtdataid.NewRow();
						
								drdataid["KF_MODULE_NAME"]	= m_appWindow.Globals.RoleDetCode;
					
								drdataid["KF_MODULE_ID"]	= AssignedModules.Tables["KT_MODULE"].Rows[i]["KF_MODULE_ID"].ToString();
					
						
								dtdataid.Rows.Add(drdataid);
							}
						}
						m_dataidDS.Tables.Add(dtdataid);
						m_dataidDS.AcceptChanges();

						int iRetVal = 0;
						// Modify uses UpdateRolePrivs with the built records, or UpdateRole with
						// only the code and description.
						if(lstAssigned.Items.Count > 0 && ChkBxDisplayed == 1)
						{
							iRetVal = m_SecurityBO.UpdateRolePrivs(vo);
						}
						else
						{
							iRetVal = m_SecurityBO.UpdateRole(m_RolePrivilegesVO);
						}

						// A successful modify switches to "SaveOnModify", disables input and
						// resets the baselines.
						if(iRetVal == Globals.GetInstance().EXIT_SUCCESS)
						{
							FetchNewTimeStamp();
							MessageBox.Show(ResourceHandler.GetValue("RoleDetails.RoleSaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							m_bResult = true;
							m_iPageSaved = 1;
							DisableAll();
							m_appWindow.Globals.CurrentOperation = "SaveOnModify";
							SetButtons();
							SaveScreenValues();
							m_bSaveSuccess = true;
						}
						else if(iRetVal == -205)
						{
							
							// A -205 result in Modify returns to view mode and shows the current
							// row again.
							MessageBox.Show(ResourceHandler.GetValue("RoleDetails.RoleDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							Globals.GetInstance().CurrentOperation = "DoubleClick";
							Show(ref m_dsRoleDetails, m_iCurRec);
							SetButtons();
							DisableAll();
							m_iPageSaved = 1;
						}
						else 
						{
							// DB_DELETED reloads the list, moves to the last row, clamps the index
							// and shows that row, or returns to the role list when no roles
							// remain. This path returns before the refresh at the end of the
							// method.
							if(iRetVal == (int)ErrorCodes.DB_DELETED)
							{
								MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
								blnTimeStampError=true;


								Globals.GetInstance().CurrentOperation = "DoubleClick";
								SetButtons();

								//Re populate the dataset

								int retVal= m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
								if(retVal != Globals.GetInstance().EXIT_SUCCESS)
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
									Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UIRoleDetails");
								}
								else
								{
									m_iCurRec = m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1;
								}

					
								if(m_iCurRec > m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count-1)
								{
									int rowid =	m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1;
									m_iCurRec = rowid;
								}

								if(m_iCurRec < 0) // means all records deleted - lets err gracefully
								{	
									//We need to go back to the role list to make the control structure right
									ClearAll();

									UIRoleList VehicleGroupList = new UIRoleList(m_appWindow, ref this.m_panelContent,ref this.m_panelContentNavBar, ref this.m_panelCountryIdentifier);
									return;
								}
								else
								{							
									Show(ref m_dsRoleDetails, m_iCurRec);
									m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
									m_RolePrivilegesVO.RoleCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
									return;
								}//if -else brackets
					

							}
							else
							{
								// DB_DATA_CHANGED raises the flag for the reload below. Other
								// codes clear the flag and report a general error.
								if(iRetVal == (int)ErrorCodes.DB_DATA_CHANGED)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
									blnTimeStampError=true;
								}
								else
								{
									blnTimeStampError=false;
									MessageBox.Show(ErrorHandler.GetErrorMessage(-166, Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
								}

							}

						}
					}

				}
				// The role list is fetched again after every call that gets past validation,
				// including failed saves.
				int iListRetVal = m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
				if(iListRetVal != Globals.GetInstance().EXIT_SUCCESS)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
					Logger.GetInstance().Log("Could not get Site List", "CmdSaveClick", "UIRoleDetails");
				}

				// Rebinding shows whatever the module datasets hold now.
				lstAvailable.DataSource = AvailableModules.Tables["KT_Module"];
				  
				lstAvailable.DisplayMember = "KF_MODULE_NAME";
				lstAvailable.ValueMember  = "KF_MODULE_ID";

				lstAssigned.DataSource = AssignedModules.Tables["KT_Module"];
				  
				lstAssigned.DisplayMember = "KF_MODULE_NAME";
				lstAssigned.ValueMember  = "KF_MODULE_ID";

				// The reload shows the role found by the value object's code. An empty role list
				// returns to the list screen.
				if(blnTimeStampError)
				{
					Globals.GetInstance().CurrentOperation = "DoubleClick";
					SetButtons();


					//Re populate the dataset

					int retVal= m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
					if(retVal != Globals.GetInstance().EXIT_SUCCESS)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
						Logger.GetInstance().Log("Could not get Role List", "GetDSSaveOnAdd", "UIRoleDetails");
					}
					

					if(m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count > 0)
					{
								
						Show(ref m_dsRoleDetails, GetOriginalRowId(Convert.ToInt32(m_RolePrivilegesVO.RoleCode)));
					}
					else
					{
                        UIRoleList VehicleGroupList = new UIRoleList(m_appWindow, ref m_panelContent,ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						return;
					}
					FetchNewTimeStamp();
					intLstBoxUpdated = 0;
				}


				// The final refresh also clears blnTimeStampError. The pending-addition flag is
				// cleared, and the recorded module now counts as saved.
				FetchNewTimeStamp();
				intAssignedLstBxAdded=0;
				strSavedModuleID=strPrevModuleID;
                
			}


			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdSaveClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Function to initialise the role details values to that of an Add state
		/// </summary>
		private void InitForAddChanges()
		{
			try
			{
				Logger.GetInstance().Log("Initialising for additioon changes", "InitForAddChanges", "UIRoleDetails");

				// Empty baselines mean that any typed text counts as a change in
				// CheckIfModifyDone.
				m_strRoleCode  = "";
				m_strRoleDesc       = "";

				

				// "0" fetches the available modules for a role that is not stored yet.
				m_SecurityBO.FillAvailableModules(ref AvailableModules,"0");
				// DataSet.Clear removes the rows but keeps the tables, so lstAssigned binds to an
				// empty table. Before the first fill there is no table, so the list is bound to
				// null, which empties it.
				AssignedModules.Clear();

				lstAvailable.DataSource = AvailableModules.Tables["KT_Module"];
				  
				lstAvailable.DisplayMember = "KF_MODULE_NAME";
				lstAvailable.ValueMember  = "KF_MODULE_ID";

				lstAssigned.DataSource = AssignedModules.Tables["KT_Module"];
				  
				lstAssigned.DisplayMember = "KF_MODULE_NAME";
				lstAssigned.ValueMember  = "KF_MODULE_ID";


				//Assign dirty flag to false
				m_bDirty  = false;

			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "InitForAddChanges", "UISiteList");
			}
		}
		
		/// <summary>
		///   This function gets the original position of the dataset
		/// </summary>
		/// <param name="inRoleCode">Role Code</param>
		/// <returns>the original ID of the record (m_iDriverGroupVOOriginalRowID)</returns>
		public int GetOriginalRowId(int inRoleCode)
		{
			try
			{
				// Searches KT_ROLES row by row, comparing column 0 as an integer, and returns the
				// first matching index or -1. Example: column 0 values 3, 7, 9 with code 7 give 1.
				// A column 0 value that cannot be converted throws, shows a message and gives -1.
				int m_iDriverGroupVOOriginalRowID = -1;

				for(int m_iCntr = 0 ; m_iCntr < m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count ; m_iCntr++)
				{
                    
					if(inRoleCode == Convert.ToInt32(m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCntr].ItemArray[0]))
					{
						m_iDriverGroupVOOriginalRowID = m_iCntr;
						break;
					}
				}
				return m_iDriverGroupVOOriginalRowID;
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "GetOriginalRowId", "UIRoleList");
				return -1;
			}
		}

		/// <summary>
		///Function to initialise the variables of the role in order to keep track of any user changes
		/// </summary>
		private void SaveScreenValues()
		{
			try
			{
				Logger.GetInstance().Log("Function called to save the screen values in the variables","SaveScreenValues","UIRoleDetails");

				// The baselines take the current text upper-cased but not trimmed, and the shared
				// dirty flag is cleared.
				m_strRoleCode  = txtRoleCode.Text.ToUpper(CultureInfo.InvariantCulture);
				m_strRoleDesc       = txtRoleDescription.Text.ToUpper(CultureInfo.InvariantCulture);
	
				m_bDirty		  = false;
				
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "SaveScreenValues", "UIRoleDetails");
			}
		}


		/// <summary>
		/// Go to previous click function
		/// </summary>
		private void CmdPreviousClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Previous button clicked", "CmdPreviousClick", "UIRoleDetails");

				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;

				//Navigate to previous record
				if(m_iCurRec > 0)
				{
					// At the first row nothing moves. After Show, RoleDetCode is replaced by the
					// row's kf_role_code.
					m_iCurRec--;
					Show(ref m_dsRoleDetails,m_iCurRec);
					m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
					FetchNewTimeStamp();
				}
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdPreviousClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Go to First Click event
		/// </summary>
		private void CmdFirstClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To First button clicked", "CmdFirstClick", "UIRoleDetails");
				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;
				//Navigate to first record
				if(m_iCurRec > 0)
				{
					// Moves only when the current row is not already 0. RoleDetCode is set from
					// kf_role_code before Show, and Show then sets it from column 0.
					m_iCurRec = 0;
					m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
					Show(ref m_dsRoleDetails,0);
					FetchNewTimeStamp();
				}
			}

			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdFirstClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Go to Next click event
		/// </summary>
		private void CmdNextClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Next button clicked", "CmdNextClick", "UIRoleDetails");
				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;
				//Navigate to next record
				if(m_iCurRec != m_dsRoleDetails.Tables["kt_roles"].Rows.Count - 1)
				{
					// Moves unless the current row is the last. RoleDetCode is set from
					// kf_role_code before Show runs.
					m_iCurRec++;
					m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
					Show(ref m_dsRoleDetails,m_iCurRec);
					FetchNewTimeStamp();
				}
			}

			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdNextClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Go to Last Click event
		/// </summary>
		private void CmdLastClick(object sender, System.EventArgs e)
		{
			// Same steps as cmdLastClick, except that RoleDetCode is set from the last row's
			// kf_role_code before Show.
			try
			{
				Logger.GetInstance().Log("Go To Last button clicked", "CmdLastClick", "UIRoleDetails");
				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;
				//Navigate to last record
				if(m_iCurRec != m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1)
				{
					// The last index is Rows.Count - 1; the check above skips the move when that
					// row is already shown.
					m_iCurRec = m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1;
					m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
					Show(ref m_dsRoleDetails,m_iCurRec);
					FetchNewTimeStamp();
				}
			}

			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdLastClick", "UIRoleDetails");
			}
		}

		/// <summary>
		/// Asks to save unsaved changes before navigating to another record
		/// </summary>
		private void AutoSaveonNavigate(object sender, EventArgs e)
		{
			// In Add mode, declining to save clears the screen. In Modify mode the edits stay on
			// screen, but the tracked values are reset to the edited text, so the change no longer
			// counts as pending. m_bSaveSuccess is left false when a save asked for here fails,
			// so the record stays.
			try
			{
				// The flag starts true, so view states, saved pages and unchanged screens let
				// navigation go ahead.
				m_bSaveSuccess = true;
				Logger.GetInstance().Log("Navigate button clicked", "CmdNavigateClick", "UIRoleDetails");
				int chk=0;
				System.Windows.Forms.DialogResult dResult;


				if(m_appWindow.Globals.CurrentOperation == "Add")
				{
					
					if(m_iPageSaved == 0)
					{
						chk = CheckForChanges();
						if(chk != 0)
						{
							dResult = MessageBox.Show( ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							
							if(dResult.ToString() == DialogResult.Yes.ToString())
							{
								// CmdSaveClick sets m_bSaveSuccess to false on entry and to true
								// only on success, and that value decides whether the caller
								// navigates.
								CmdSaveClick(sender,e);
							}
							else
							{
								ClearAll();
								SaveScreenValues();
							}
						}
					}
				}

				else if(m_appWindow.Globals.CurrentOperation == "Modify")
				{
					if(m_iPageSaved == 0)
					{
						if(CheckIfModifyDone() == 1)
						{
							dResult = MessageBox.Show( ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							if(dResult.ToString() == DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
							}
							else
							{
								SaveScreenValues();
							}
						}
					}
				}
			}
			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdBackClick", "UIRoleDetails");
			}


		}
		
		/// <summary>
		/// Information sent back from MainWindow for the Navigation controls.
		/// </summary>
		/// <param name="objRetVal">objRetVal.</param>
		public object ReceiveCallback(object objRetVal)
		{
			// Holds the change-check result, 1 meaning changes are pending.
			int chk;


			// In Add and Modify the static dirty flag is recomputed, and running the change checks
			// consumes the pending edit flags. In other states the flag keeps its previous value,
			// which another instance of the form may have set.
			if(m_appWindow.Globals.CurrentOperation == "Add")
			{
				chk = CheckForChanges();
				if(chk == 1)
				{
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}



			else if(m_appWindow.Globals.CurrentOperation == "Modify")
			{
				chk = CheckIfModifyDone();
				if(chk == 1)
				{
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}

			if(m_bDirty)
			{
				// Yes returns the Save button object to the caller; No, or no pending change,
				// returns null.
				if(MessageBox.Show( ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					return cmdSave;
				}
				else
				{
					return null;
				}
			}
			else
                return null;
		}

		/// <summary>
		/// Returns m_bResult boxed as an object; it is true only after the last save succeeded.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			return m_bResult;
		}                

		/// <summary>
		///  Clear button click event
		/// </summary>
		private void cmdClearClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Clear button clicked", "CmdClearClicked", "UIUserDetails");

				// Add: blanks the screen and forgets the role codes. Modify: discards the edits by
				// reloading the role list and showing the role again in view mode.
				switch(m_appWindow.Globals.CurrentOperation)
				{
					case "Add":

						ClearAll();
						// Emptying dsdataPrivileges removes the feature rows that the next
						// privilege save would send.
						dsdataPrivileges.Clear();
						m_appWindow.Globals.RoleDetCode="";
						m_appWindow.Globals.RoleCode="";
						intAssignedLstBxAdded = 0;
						intChkBoxUpdated=0;
						txtRoleCode.Focus();
						break;

					case "Modify":
						//Clear the table
						m_dsRoleDetails.RejectChanges();
						m_dsRoleDetails.Clear();

						//Re populate the dataset
						int retVal = m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
						if(retVal != Globals.GetInstance().EXIT_SUCCESS)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
							Logger.GetInstance().Log("Could not get Role List", "GetDSSaveOnAdd", "UIRoleDetails");
						}
						

						// A role missing after the reload gives -1. The path then follows the
						// delete-concurrency handling and shows the last remaining row, or returns
						// to the list when no roles remain.
						m_iCurRec = GetOriginalRowId(Convert.ToInt32(m_appWindow.Globals.RoleDetCode));
						if(m_iCurRec == -1)
						{
							MessageBox.Show( ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Information);
							blnTimeStampError=true;

							Globals.GetInstance().CurrentOperation = "DoubleClick";
							SetButtons();

							//Re populate the dataset

							retVal= m_SecurityBO.GetRoleList(ref m_dsRoleDetails);
							if(retVal != Globals.GetInstance().EXIT_SUCCESS)
							{
								MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
								Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UIRoleDetails");
							}
							else
							{
								m_iCurRec = m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1;
							}

					
							if(m_iCurRec > m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count-1)
							{
								int rowid =	m_dsRoleDetails.Tables["KT_ROLES"].Rows.Count - 1;
								m_iCurRec = rowid;
							}

							if(m_iCurRec < 0) // means all records deleted - lets err gracefully
							{	
								//We need to go back to the role list to make the control structure right
								ClearAll();

								UIRoleList UIRListInst = new UIRoleList(m_appWindow, ref this.m_panelContent,ref this.m_panelContentNavBar, ref this.m_panelCountryIdentifier);
								return;
							}
							else
							{							
								Show(ref m_dsRoleDetails, m_iCurRec);
								m_appWindow.Globals.RoleDetCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
								m_RolePrivilegesVO.RoleCode = m_dsRoleDetails.Tables["KT_ROLES"].Rows[m_iCurRec]["kf_role_code"].ToString();
							}//if -else brackets


						}

						// Show runs again for m_iCurRec. DisableAll and the button settings after
						// it override any editing state Show enabled, and the operation becomes
						// DoubleClick.
						Show(ref m_dsRoleDetails, m_iCurRec);
						FetchNewTimeStamp();
						DisableAll();
						cmdFstRec.Enabled	= true;
						cmdPrevRec.Enabled	= true;
						cmdNextRec.Enabled	= true;
						cmdLastRec.Enabled	= true;
						cmdAdd.Enabled		= true;
						cmdModify.Enabled	= true;
						cmdDelete.Enabled	= true;
						cmdSave.Enabled		= false;
						cmdClear.Enabled	= false;

						m_appWindow.Globals.CurrentOperation = "DoubleClick";

						break;
				}

			}

			catch( Exception exc )
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message , "CmdClearClick", "UIRoleDetails");
			}
		}


		/// <summary>
		/// Ticks or unticks every generated checkbox to match Select All. It fires on changes made
		/// from code as well as on clicks. Setting Checked from code raises no Click events, so
		/// intChkBoxUpdated is not set and the heading logic does not run.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{

			

			if(lstAssigned.SelectedValue !=null)
				strPrevModuleID = lstAssigned.SelectedValue.ToString();

			
			// The arrays are null until the first draw, and then nothing is changed.
			if(chkMasterFeatures !=null)
			{
				if (this.chkSelectAll.Checked == true)
				{
					for(int i=0;i<chkMasterFeatures.Length;i++)
					{
						chkMasterFeatures[i].Checked = true;
					}
            
					for(int i=0;i<chkSubMasterFeatures.Length;i++)
					{
						chkSubMasterFeatures[i].Checked = true;
					}
				}
				else
				{
					for(int i=0;i<chkMasterFeatures.Length;i++)
					{
						chkMasterFeatures[i].Checked = false;

					}
                
					for(int i=0;i<chkSubMasterFeatures.Length;i++)
					{
						chkSubMasterFeatures[i].Checked = false;
					}
				}
			}

		}
        #region Windows Form Designer generated code
        /// <summary>
        /// Designer method that sets only the form's base size and name and hooks the Load handler;
        /// the constructor lays out the controls itself.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // UIRoleDetails
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(760, 494);
            this.Name = "UIRoleDetails";
            this.Load += new System.EventHandler(UIRoleDetails_Load);

        }
        #endregion
		private void UIRoleDetails_Load(object sender, System.EventArgs e)
		{
			
		}
    }

}
