/*
 * Provides the vehicle-group maintenance screen, showing one group at a time with its code,
 * description, assigned vehicles and available vehicles. The constructor builds the controls and
 * then moves them into three panels owned by the main window, so the screen lives inside those
 * panels rather than in its own window. The global CurrentOperation string ("Add", "Modify",
 * "DoubleClick", "SaveOnAdd", "SaveOnModify") decides which buttons SetButtons enables, which
 * branch CmdSaveClick takes and whether unsaved-change prompts appear. m_dsVehGrpDetails holds the
 * group list and m_iCurRec indexes the row on screen; Show loads that row and fills AvailableVehs
 * and AssignedVehs through the business object. The four move buttons shift rows between those two
 * datasets only in memory, and only a save hands AssignedVehs to the business object. After each
 * move, save or delete, the group's timestamp is read into Globals.strTimeStamp_VehGrp.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIVehicleGroupDetails.
	/// </summary>
	public class UIVehicleGroupDetails : System.Windows.Forms.Form
	{
		#region Generic Declarations		
		#region Panels
		//Declaration for Panels
		//Panel for Constant Details
		private System.Windows.Forms.Panel pnlContent;
		//Panel for Buttons
		private System.Windows.Forms.Panel pnlBtns;
		/// <summary>
		/// Added only to this form's own control collection; unlike the content and button
		/// controls, it is not moved into the panels supplied by the main window.
		/// </summary>
		private System.Windows.Forms.Panel pnlCommon;
		/// <summary>
		/// References to the main window's panels, kept so that leaving the screen can hand the
		/// same three panels to a new UIVehicleGroupList.
		/// </summary>
		public System.Windows.Forms.Panel m_panelContent;
		public System.Windows.Forms.Panel m_panelContentNavBar;
		public System.Windows.Forms.Panel m_panelCountryIdentifier;
		#endregion
		
		#region Labels
		private System.Windows.Forms.Label lblAddedVehs;
		private System.Windows.Forms.Label lblRemVehs;
		private System.Windows.Forms.Label lblGrpDesc;
		private System.Windows.Forms.Label lblGrpCode;		
		#endregion

		#region ListBoxes
		/// <summary>
		/// Bound to the KT_VEHICLE_CONFIG_GROUP table of AssignedVehs, with RegNo shown and Code as
		/// the value; the remove handlers read the selected item's text and SelectedValue from it.
		/// </summary>
		private System.Windows.Forms.ListBox lstAddedVehs;
		/// <summary>
		/// Bound to the KT_VEHICLE_CONFIG_GROUP table of AvailableVehs in the same way; the add
		/// handlers take their row data from its selection.
		/// </summary>
		private System.Windows.Forms.ListBox lstAvailableVehs;
		#endregion

		#region TextBoxes
		/// <summary>
		/// txtDesc is limited to 80 characters and txtCode to 35 by MaxLength in the constructor;
		/// their contents are compared against stored baselines to detect unsaved edits.
		/// </summary>
		TextBox txtDesc;
		TextBox txtCode;
		#endregion

		#region Buttons
		//Button for the deletion of a Vehicle Group
		private System.Windows.Forms.Button cmdDelete;
		//Button for Navigation to the last record
		private System.Windows.Forms.Button cmdLastRec;
		//Button for Navigation to the next record
		private System.Windows.Forms.Button cmdNextRec;
		//Button for Navigation to the previous record
		private System.Windows.Forms.Button cmdPrevRec;
		//Button for Navigation to the first record
		private System.Windows.Forms.Button cmdFstRec;
		//Button for clearing the entries in the controls
		private System.Windows.Forms.Button cmdClear;
		//Button to save the modified/added record
		private System.Windows.Forms.Button cmdSave;
		//Button to execute modifying a record
		private System.Windows.Forms.Button cmdModify;
		//Button to execute adding a new record
		private System.Windows.Forms.Button cmdAdd;
		//Button for the backward navigation
		private System.Windows.Forms.Button cmdBack;
		//Button to remove Vehs from the Group
		private System.Windows.Forms.Button cmdRemVeh;
		//Button to integrate Vehs to the Group
		private System.Windows.Forms.Button cmdAddVeh;
		//Button to remove all Vehs from the Group
		private System.Windows.Forms.Button cmdRemAllVeh;
		//Button to integrate all Vehs to the Group
		private System.Windows.Forms.Button cmdAddAllVeh;
		#endregion

		#region GroupBox
		//GroupBox Common
		public System.Windows.Forms.GroupBox grpbxCommon;
		#endregion

		#region Variables
		///variable storing the current record being viewed
		private int m_iCurRec = 0;
		///variable storing if record needs to be saved or not
		private int m_iSaveNow = 0;
		///variable storing result
		private bool m_bResult = false;
		///variable storing if changes have been made to the entries
		private int m_iChangesMade = 0;	
		///variable storing the original entry in the code textbox
		private String m_strCode = "";
		///variable storing the original entry in the description textbox
		private String m_strDesc = "";
		///variable to know that save is successful
		private Boolean m_bSaveSuccess=false;
		///variable set when a save requested during navigation did not succeed
		private bool m_bStayOnRecord = false;
		
		#endregion

		/// <summary>
		/// The default instance is what the constructor reads Globals.IconLocation from while it
		/// loads the button images; it is replaced by the window passed to the constructor only
		/// after the layout is built.
		/// </summary>
		MainWindow m_appWindow = new MainWindow();
		/// <summary>
		/// Scratch values for Show, which uses them to find the ordinal of the Code and Description
		/// columns before reading them from the current row's ItemArray.
		/// </summary>
		private DataColumn dCol;
		private long dColIndex;

		//business object for VehicleGroupDetails 
		Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOMasterData m_VehGrpDetailsBO;
		//Value Object for VehicleGroupDetails
		Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOVehicleGroup m_VehGrpVO;
		//Dataset to hold the details of the currently running VehicleGroup
		private DataSet   m_dsVehGrpDetails = null;

		// * To manage the resources
		private System.ComponentModel.IContainer components = null;

		//* To display Tool Tip for the Vehicle group Details
		private System.Windows.Forms.ToolTip m_toolTipVehGrpDetials = new System.Windows.Forms.ToolTip();
		///variable to control the tool tip visibility
		private bool m_bShowTooltip = true;
		/// <summary>
		/// Set to true when a delete or update reports a concurrency status. The end of
		/// CmdSaveClick checks it to switch back to read-only mode and reshow the record, and both
		/// timestamp fetchers reset it to false.
		/// </summary>
		private bool blnTimeStampError = false;
		
		/// <summary>
		/// Reused for every timestamp lookup and cleared before each GetVehGrpTimeStamp call, so it
		/// never mixes rows from an earlier group.
		/// </summary>
		DataSet DsTimestamp = new DataSet();
		//DB layer object to fetch the time stamp of the vehicle group
		Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBMaster m_DBMaster = new Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBMaster();
		/// <summary>
		/// 0 while an Add or Modify is open with edits possibly pending, 1 once a save has
		/// completed (or the Modify save took the -205 branch). When it is 1, the navigation and
		/// Back prompts are skipped and CmdSaveClick sends nothing to the business object.
		/// </summary>
		private int m_iPageSaved = 0;
		/// <summary>
		/// Holds the vehicles that can still be added, in a table named KT_VEHICLE_CONFIG_GROUP.
		/// The business object fills it; if it has no table yet, the move handlers create one with
		/// RegNo, Code, kf_update_user and kf_update_date columns.
		/// </summary>
		private DataSet AvailableVehs = new DataSet();
		/// <summary>
		/// Holds the vehicles assigned to the group shown, in the same table layout. It is the
		/// dataset CmdSaveClick passes by reference to SaveVehicleGroup and UpdateVehicleGroup.
		/// </summary>
		private DataSet AssignedVehs = new DataSet();
		/// <summary>
		/// Set to 1 by each of the four move handlers, so CheckForChanges and CheckIfModifyDone
		/// treat a list change as an edit even when both text boxes are unchanged. It is reset to 0
		/// once a prompt has been answered.
		/// </summary>
		private int intLstBoxUpdated = 0;

		#endregion
		#region UIVehicleGroup Constructor
		/// <summary>
		/// default constructor for UIVehicleGroupDetails
		/// </summary>
		public UIVehicleGroupDetails(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier) 	
		{
			
			// Assigns this screen's handlers to the main window's two callback properties before
			// any control is built. ReceiveCallback asks about unsaved changes and
			// ResultedCallback reports whether the last save succeeded.
			inAppWindow.CallbackListener =new CallbackDelegate(ReceiveCallback);	 
			inAppWindow.ResultListener =new ResultDelegate(ResultedCallback);	 

			// The business object performs every database call made by this screen except the
			// timestamp reads, which go through m_DBMaster.
			m_VehGrpVO = new Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOVehicleGroup();
			m_VehGrpDetailsBO = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOMasterData();
			m_dsVehGrpDetails = new DataSet();

			// Every control is created before any property is set, because the panel sections
			// below add controls to one another and would otherwise add null references.
			pnlContent = new System.Windows.Forms.Panel();
			cmdRemVeh = new System.Windows.Forms.Button();
			cmdAddVeh = new System.Windows.Forms.Button();
			cmdRemAllVeh = new System.Windows.Forms.Button();
			cmdAddAllVeh = new System.Windows.Forms.Button();
			lblAddedVehs = new System.Windows.Forms.Label();
			lblRemVehs = new System.Windows.Forms.Label();
			lstAddedVehs = new System.Windows.Forms.ListBox();
			lstAvailableVehs = new System.Windows.Forms.ListBox();
			grpbxCommon = new System.Windows.Forms.GroupBox();
			txtDesc = new System.Windows.Forms.TextBox();
			lblGrpDesc = new System.Windows.Forms.Label();
			txtCode = new System.Windows.Forms.TextBox();
			lblGrpCode = new System.Windows.Forms.Label();
			pnlBtns = new System.Windows.Forms.Panel();
			cmdDelete = new System.Windows.Forms.Button();
			cmdLastRec = new System.Windows.Forms.Button();
			cmdNextRec = new System.Windows.Forms.Button();
			cmdPrevRec = new System.Windows.Forms.Button();
			cmdFstRec = new System.Windows.Forms.Button();
			cmdClear = new System.Windows.Forms.Button();
			cmdSave = new System.Windows.Forms.Button();
			cmdModify = new System.Windows.Forms.Button();
			cmdAdd = new System.Windows.Forms.Button();
			cmdBack = new System.Windows.Forms.Button();
			pnlCommon = new System.Windows.Forms.Panel();
			// Layout is suspended on each container until ResumeLayout(false) below, so the many
			// size and location changes are not each laid out on their own.
			pnlContent.SuspendLayout();
			grpbxCommon.SuspendLayout();
			pnlBtns.SuspendLayout();
			this.SuspendLayout();

			#region pnlContent
			pnlContent.Controls.Add(cmdRemVeh);
			pnlContent.Controls.Add(cmdAddVeh);
			pnlContent.Controls.Add(cmdRemAllVeh);
			pnlContent.Controls.Add(cmdAddAllVeh);
			pnlContent.Controls.Add(lblAddedVehs);
			pnlContent.Controls.Add(lblRemVehs);
			pnlContent.Controls.Add(lstAddedVehs);
			pnlContent.Controls.Add(lstAvailableVehs);
			pnlContent.Controls.Add(grpbxCommon);
			
			pnlContent.Location = new System.Drawing.Point(0, 144);
			pnlContent.Name = "pnlContent";
			pnlContent.Size = new System.Drawing.Size(912, 464);
			pnlContent.TabIndex = 6;

			#endregion
				
			#region cmdRemVeh
			//Remove from the group Button.
			cmdRemVeh.Font = new System.Drawing.Font("Arial", 12.75f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The four move buttons share x = 299 between the two lists and are stacked by y: add
			// one at 264, add all at 304, remove one at 352 and remove all at 392.
			cmdRemVeh.Location = new System.Drawing.Point(299, 352);
			cmdRemVeh.Name = "cmdRemVeh";
			cmdRemVeh.Size = new System.Drawing.Size(64, 32);
			cmdRemVeh.TabIndex = 29;
			cmdRemVeh.Text = "<";
			cmdRemVeh.Click += new System.EventHandler(this.cmdRemVehClick);
			
			#endregion

			#region cmdAddVeh
			//Integrate to the Group Button.
			cmdAddVeh.Font = new System.Drawing.Font("Arial", 12.75f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdAddVeh.Location = new System.Drawing.Point(299, 264);
			cmdAddVeh.Name = "cmdAddVeh";
			cmdAddVeh.Size = new System.Drawing.Size(64, 32);
			cmdAddVeh.TabIndex = 28;
			cmdAddVeh.Text = ">";
			cmdAddVeh.Click += new System.EventHandler(this.cmdAddVehClick);
			#endregion

			#region cmdRemAllVeh
			//Remove all from the group Button.
			cmdRemAllVeh.Font = new System.Drawing.Font("Arial", 12.75f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdRemAllVeh.Location = new System.Drawing.Point(299, 392);
			cmdRemAllVeh.Name = "cmdRemAllVeh";
			cmdRemAllVeh.Size = new System.Drawing.Size(64, 32);
			cmdRemAllVeh.TabIndex = 27;
			cmdRemAllVeh.Text = "<<";
			cmdRemAllVeh.Click += new System.EventHandler(this.cmdRemAllVehClick);
			#endregion
				
			#region cmdAddAllVeh
			//Integrate all to the Group Button.
			cmdAddAllVeh.Font = new System.Drawing.Font("Arial", 12.75f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdAddAllVeh.Location = new System.Drawing.Point(299, 304);
			cmdAddAllVeh.Name = "cmdAddAllVeh";
			cmdAddAllVeh.Size = new System.Drawing.Size(64, 32);
			cmdAddAllVeh.TabIndex = 26;
			cmdAddAllVeh.Text = " >>";
			cmdAddAllVeh.Click += new System.EventHandler(this.cmdAddAllVehClick);
			#endregion

			#region lblAddedVehs			
			//Label for assigned vehicles
			lblAddedVehs.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			lblAddedVehs.Location = new System.Drawing.Point(400, 216);
			lblAddedVehs.Name = "lblAddedVehs";
			lblAddedVehs.Size = new System.Drawing.Size(200, 24);			
			lblAddedVehs.TabIndex = 17;
			// Captions come from ResourceHandler by key and the current global culture, so the
			// screen follows the language chosen in Globals.
			lblAddedVehs.Text = ResourceHandler.GetValue("VehicleGrpDetails.AssVehs", Globals.GetInstance().Culture);
			#endregion
				 
			#region lblRemVehs
			//Label for available vehicles
			lblRemVehs.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			lblRemVehs.Location = new System.Drawing.Point(56, 216);
			lblRemVehs.Name = "lblRemVehs";
			lblRemVehs.Size = new System.Drawing.Size(200, 24);
			lblRemVehs.TabIndex = 16;
			lblRemVehs.Text = ResourceHandler.GetValue("VehicleGrpDetails.AvailableVehicles", Globals.GetInstance().Culture);
			#endregion

			#region lstAddedVehs
			// Both lists are 200 by 173 at the same y, with the available list on the left at x =
			// 48 and the assigned list on the right at x = 400, matching the direction of the >
			// and < buttons.
			lstAddedVehs.Location = new System.Drawing.Point(400, 256);
			lstAddedVehs.Name = "lstAddedVehs";
			lstAddedVehs.Size = new System.Drawing.Size(200, 173);
			lstAddedVehs.TabIndex = 15;
			#endregion

			#region lstAvailableVehs
			lstAvailableVehs.Location = new System.Drawing.Point(48, 256);
			lstAvailableVehs.Name = "lstRemVehs";
			lstAvailableVehs.Size = new System.Drawing.Size(200, 173);
			lstAvailableVehs.TabIndex = 14;
			#endregion

			#region grpbxCommon			
			//Contains Code & Description 
			grpbxCommon.Controls.Add(txtDesc);
			grpbxCommon.Controls.Add(lblGrpDesc);
			grpbxCommon.Controls.Add(txtCode);
			grpbxCommon.Controls.Add(lblGrpCode);
			grpbxCommon.Location = new System.Drawing.Point(48, 40);
			grpbxCommon.Name = "grpbxCommon";
			grpbxCommon.Size = new System.Drawing.Size(480, 136);
			grpbxCommon.TabIndex = 0;
			grpbxCommon.TabStop = false;
			grpbxCommon.Text = ResourceHandler.GetValue("VehicleGrpDetails.GrpBox", Globals.GetInstance().Culture);
			#endregion
				
			#region txtDesc
			// The text boxes sit at x = 296, to the right of their labels inside grpbxCommon, with
			// code on the first row and description on the second.
			txtDesc.Location = new System.Drawing.Point(296, 72);
			txtDesc.Name = "txtDesc";
			txtDesc.Size = new System.Drawing.Size(152, 20);
			txtDesc.TabIndex = 3;
			txtDesc.Text = "";
			//TextBox maxlength as 80 character's
			txtDesc.MaxLength = 80;

			#endregion

			#region lblDesc
			//Description Label
			lblGrpDesc.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			lblGrpDesc.Location = new System.Drawing.Point(32, 72);
			lblGrpDesc.Name = "lblGrpDesc";
			lblGrpDesc.Size = new System.Drawing.Size(304, 23);
			lblGrpDesc.TabIndex = 2;
			lblGrpDesc.Text = ResourceHandler.GetValue("VehicleGrpDetails.Desc", Globals.GetInstance().Culture);
			#endregion
								
			#region txtcode
			// The code box comes first in tab order (TabIndex 1), followed by the description box
			// (TabIndex 3).
			txtCode.Location = new System.Drawing.Point(296, 32);
			txtCode.Name = "txtCode";
			txtCode.Size = new System.Drawing.Size(152, 20);
			txtCode.TabIndex = 1;
			txtCode.Text = "";
			//TextBox maxlength as 35 character's
			txtCode.MaxLength = 35;
			#endregion
				
			#region lblCode
			//Code Label
			lblGrpCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			lblGrpCode.Location = new System.Drawing.Point(32, 32);
			lblGrpCode.Name = "lblGrpCode";
			lblGrpCode.Size = new System.Drawing.Size(264, 32);
			lblGrpCode.TabIndex = 0;
			lblGrpCode.Text = ResourceHandler.GetValue("VehicleGrpDetails.Code", Globals.GetInstance().Culture);
			#endregion
				
			#region pnlBtns
			// Contains all the  control buttons
			pnlBtns.BackColor = System.Drawing.SystemColors.ControlDark;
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
			// The button strip sits directly under the 48-pixel pnlCommon bar and above
			// pnlContent, which starts at y = 144.
			pnlBtns.Location = new System.Drawing.Point(0, 48);
			pnlBtns.Name = "pnlBtns";
			pnlBtns.Size = new System.Drawing.Size(912, 96);
			pnlBtns.TabIndex = 5;
			#endregion
				
			#region cmdDelete
			cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Each image is loaded from IconLocation plus a file name. The Bitmap constructor
			// throws if the file cannot be read, and the constructor has no try block around it.
			cmdDelete.Image = new Bitmap(m_appWindow.Globals.IconLocation + "delete.jpg");
			cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdDelete.Location = new System.Drawing.Point(291, 8);
			cmdDelete.Name = "cmdDelete";
			cmdDelete.Size = new System.Drawing.Size(75, 40);
			cmdDelete.TabIndex = 14;
			cmdDelete.Text = ResourceHandler.GetValue("VehicleDetails.Delete", Globals.GetInstance().Culture);
			cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;

			cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
			#endregion

			#region cmdLastRec
			//Button for navigation to last record

			cmdLastRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdLastRec.Location = new System.Drawing.Point(176, 8);
			cmdLastRec.Name = "cmdLastRec";
			cmdLastRec.Size = new System.Drawing.Size(32, 40);			
			cmdLastRec.TabIndex = 13;
			cmdLastRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "lastrecord.jpg");
			cmdLastRec.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// All four navigation buttons route through AutoSaveonNavigate before changing
			// m_iCurRec.
			cmdLastRec.Click += new System.EventHandler(this.cmdLastClick);
			#endregion
				
			#region cmdNextRec
			//Button for Navigation to the next page
			cmdNextRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdNextRec.Location = new System.Drawing.Point(144, 8);
			cmdNextRec.Name = "cmdNextRec";
			cmdNextRec.Size = new System.Drawing.Size(32, 40);
			cmdNextRec.TabIndex = 12;
			cmdNextRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "nextrecord.jpg");
			cmdNextRec.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;

			cmdNextRec.Click += new System.EventHandler(this.CmdNextClick);
			#endregion

			#region cmdPrevRec
			//Button for navigation to previous record
			cmdPrevRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdPrevRec.Location = new System.Drawing.Point(112, 8);
			cmdPrevRec.Name = "cmdPrevRec";
			cmdPrevRec.Size = new System.Drawing.Size(32, 40);
			cmdPrevRec.TabIndex = 11;
			cmdPrevRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "previousrecord.jpg");
			cmdPrevRec.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;

			cmdPrevRec.Click += new System.EventHandler(this.CmdPreviousClick);
			#endregion

			#region cmdFstRec
			//Button for Navigation to the first record
			cmdFstRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdFstRec.Location = new System.Drawing.Point(80, 8);
			cmdFstRec.Name = "cmdFstRec";
			cmdFstRec.Size = new System.Drawing.Size(32, 40);
			cmdFstRec.Image = new Bitmap(m_appWindow.Globals.IconLocation + "firstrecord.jpg");
			cmdFstRec.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			cmdFstRec.TabIndex = 10;
			cmdFstRec.Click += new System.EventHandler(this.CmdFirstClick);
			#endregion

			#region chdClear
			//Button for clearing the entries in the form
			cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdClear.Image = new Bitmap(m_appWindow.Globals.IconLocation + "clear.ico");
			cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdClear.Location = new System.Drawing.Point(525, 8);
			cmdClear.Name = "cmdClear";
			cmdClear.Size = new System.Drawing.Size(75, 40);
			cmdClear.TabIndex = 9;
			cmdClear.Text = ResourceHandler.GetValue("VehicleDetails.Clear", Globals.GetInstance().Culture);
			cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdClear.Click += new System.EventHandler(this.CmdClearClick);
			#endregion

			#region cmdSave
			//Button to save the current record
			cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdSave.Image = new Bitmap(m_appWindow.Globals.IconLocation + "save.ico");
			cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdSave.Location = new System.Drawing.Point(447, 8);
			cmdSave.Name = "cmdSave";
			cmdSave.Size = new System.Drawing.Size(75, 40);
			cmdSave.TabIndex = 8;
			cmdSave.Text = ResourceHandler.GetValue("VehicleDetails.Save", Globals.GetInstance().Culture);
			cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdSave.Click += new System.EventHandler(this.CmdSaveClick);

			
			#endregion
				
			#region cmdModify

			//Button to execute modify button click
			cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdModify.Location = new System.Drawing.Point(369, 8);
			cmdModify.Name = "cmdModify";
			cmdModify.Size = new System.Drawing.Size(75, 40);
			cmdModify.TabIndex = 6;
			cmdModify.Image = new Bitmap(m_appWindow.Globals.IconLocation + "modify.ico");
			cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdModify.Text = ResourceHandler.GetValue("VehicleDetails.Modify", Globals.GetInstance().Culture);
			cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
			#endregion
				
			#region cmdAdd
			//Button to execute add button click
			cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdAdd.Location = new System.Drawing.Point(216, 8);
			cmdAdd.Name = "cmdAdd";
			cmdAdd.Size = new System.Drawing.Size(72, 40);
			cmdAdd.TabIndex = 5;
			cmdAdd.Text = ResourceHandler.GetValue("VehicleDetails.Add", Globals.GetInstance().Culture);
			cmdAdd.Image = new Bitmap(m_appWindow.Globals.IconLocation + "add.ico");
			cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
			#endregion

			#region cmdBack
			//Button for Backward navigation

			cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdBack.Location = new System.Drawing.Point(4, 8);
			cmdBack.Name = "cmdBack";
			cmdBack.Size = new System.Drawing.Size(75, 40);
			cmdBack.TabIndex = 0;
			cmdBack.Image = new Bitmap(m_appWindow.Globals.IconLocation + "ARW04LT.ICO");
			cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmdBack.Click += new System.EventHandler(this.CmdBackClick);
			cmdBack.Text= ResourceHandler.GetValue("VehicleDetails.Back", Globals.GetInstance().Culture);
			cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			#endregion
				
			#region pnlCommon
			pnlCommon.BackColor = System.Drawing.SystemColors.ActiveBorder;
			pnlCommon.Location = new System.Drawing.Point(0, 0);
			pnlCommon.Name = "pnlCommon";
			pnlCommon.Size = new System.Drawing.Size(912, 48);
			pnlCommon.TabIndex = 4;
			#endregion
				
			#region UIVehicleGroupDetails
			//UIVehicleGroupDetails.
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// These sizes apply to the form itself; once the controls are moved into the host
			// panels, what shows is decided by those panels.
			ClientSize = new System.Drawing.Size(944, 662);
			this.Controls.Add(pnlContent);
			this.Controls.Add(pnlBtns);		
			this.Controls.Add(pnlCommon);	
			this.Name = "UIVehicleGroupDetails";
			this.Text = "Form2";		
			// ResumeLayout(false) ends the suspension without forcing a layout pass, because the
			// controls are about to be moved to other parents anyway.
			pnlContent.ResumeLayout(false);
			grpbxCommon.ResumeLayout(false);
			pnlBtns.ResumeLayout(false);
			this.ResumeLayout(false);
			#endregion

			// The real main window replaces the placeholder here, after the constructor has
			// finished reading icon paths from the placeholder's Globals.
			m_appWindow = inAppWindow;
			m_panelContent = inPanelContent;
			m_panelContentNavBar = inPanelContentNavigation;
			m_panelCountryIdentifier = inPanelCountryIdentifier;
			
			
			#region inPanelCountryIdentifier
			// The country identifier panel is emptied and left empty while this screen is active.
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();
			#endregion
		
			#region inPanelContent
			// A Windows Forms control has only one parent, so adding these controls to the host
			// content panel takes them out of pnlContent. The panel is cleared first so the
			// previous screen's controls do not remain beside them.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(grpbxCommon);		
			inPanelContent.Controls.Add(lblAddedVehs);
			inPanelContent.Controls.Add(lblRemVehs);
			inPanelContent.Controls.Add(lstAvailableVehs);
			inPanelContent.Controls.Add(lstAddedVehs);
			inPanelContent.Controls.Add(cmdRemAllVeh);
			inPanelContent.Controls.Add(cmdAddVeh);
			inPanelContent.Controls.Add(cmdRemVeh);			
			inPanelContent.Controls.Add(cmdAddAllVeh);	
			inPanelContent.ResumeLayout();
			#endregion
		
			#region inPanelContentNavigation
			//Panel to hold the navigation buttons
			inPanelContentNavigation.SuspendLayout();
			// The navigation panel receives the action and record buttons from pnlBtns; pnlBtns
			// and pnlCommon themselves stay on the form.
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
			#endregion
			//*** Setting Help ContsxtId for this Screen

			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["MVG"]);

			//set the buttons to their initial state
			SetButtons();
			// The "Hint" setting is converted to a boolean; tooltips are attached only when it is
			// true.
			m_bShowTooltip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			// show the hint messages based upon the settings
			if (m_bShowTooltip)
			{
				SetToolTip();
			}
			// In Add mode SetButtons has already run ClearAll, which binds the available list, so
			// the first item can be selected here. In DoubleClick (read-only) mode both selections
			// are cleared instead.
			if(m_appWindow.Globals.CurrentOperation!="DoubleClick")
			{
				if(lstAddedVehs.Items.Count>0)
				{
					lstAddedVehs.SelectedIndex=0;
				}
				if(lstAvailableVehs.Items.Count>0)
				{
					lstAvailableVehs.SelectedIndex=0;
				}
			}
			else
			{
				lstAddedVehs.SelectedIndex=-1;
				lstAvailableVehs.SelectedIndex=-1;
			}
			
		}
		#endregion
		#region AutoSaveonNavigate
		/// <summary>
		/// AutoSaveonNavigate
		/// </summary>
		private void AutoSaveonNavigate(Object sender, System.EventArgs e)
		{
			// Shared prompt used by the four record-navigation buttons. It only asks about and
			// optionally saves pending changes. The caller moves to the new record afterwards
			// unless a save requested in Modify mode did not succeed.
			try
			{
				// Reset at the start of every prompt, so a value left from an earlier navigation
				// cannot block this one.
				m_bStayOnRecord = false;
				Logger.GetInstance().Log("Back button clicked","CmdBackClick","UIdVehGrpDetails");
				// In Add mode, CheckForChanges returns 1 for typed text or moved vehicles and -1
				// if it throws. Both are non-zero, so either one leads to the unsaved-changes
				// question.
				if(m_appWindow.Globals.CurrentOperation=="Add")
				{
					if (m_iPageSaved == 0)
					{
						int iRetVal;
						iRetVal = CheckForChanges();
						if (iRetVal != 0)
						{
							DialogResult retValue = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
							if (retValue.ToString() == DialogResult.Yes.ToString())
							{						
								// When the user answers Yes, the save is attempted, but this
								// branch never sets m_bStayOnRecord, so the calling button moves
								// on whatever the save's outcome.
								CmdSaveClick(sender, e);
								intLstBoxUpdated = 0;
							}
							else
							{					
								// When the user answers No, the entry is discarded: ClearAll
								// empties the fields, and SaveScreenValues then records those
								// empty values as the new baseline.
								ClearAll();
								SaveScreenValues();
								intLstBoxUpdated = 0;
							}
						}
					}
				}
				else if(m_appWindow.Globals.CurrentOperation == "Modify")
				{
					if (m_iPageSaved == 0)
					{
						// Only a result of exactly 1 prompts here. The -1 that CheckIfModifyDone
						// returns on an exception skips the question.
						if(CheckIfModifyDone() == 1)
						{
							DialogResult retValue = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
							if (retValue.ToString() == DialogResult.Yes.ToString())
							{						
								CmdSaveClick(sender,e);
								// CmdSaveClick sets m_bSaveSuccess to false first and sets it to
								// true only on a successful insert or update. A validation failure
								// or a database error therefore keeps the user on the current
								// record.
								if (!m_bSaveSuccess)
								{
									m_bStayOnRecord = true;
									return;
								}
								intLstBoxUpdated = 0;
							}
							else
							{					
								// Answering No stores the edited text as the baseline without
								// restoring the record. If the caller then cannot move (for
								// example, First while already on row 0), the edited text stays on
								// screen but no longer counts as a change.
								SaveScreenValues();
								intLstBoxUpdated = 0;
							}						
						}
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdBackClick","UIVehicleGroupDetails");
			}
		}
		#endregion
		#region CmdBackClick

		/// <summary>
		///Process the back button click 
		/// </summary>
		private void CmdBackClick(Object sender, System.EventArgs e)
		{
			// Follows the same Add/Modify prompt logic as AutoSaveonNavigate, but each path that
			// leaves the screen does so by constructing UIVehicleGroupList with the shared panels.
			// The local reference is not used afterwards.
			try
			{
				Logger.GetInstance().Log("Back button clicked","CmdBackClick","UIVehicleGroupDetails");
				// Any operation other than Add or Modify (DoubleClick, SaveOnAdd, SaveOnModify)
				// goes straight to the list without a prompt, in the final else branch.
				if(m_appWindow.Globals.CurrentOperation=="Add")
				{
					if (m_iPageSaved == 0)
					{
						int iRetVal;
						iRetVal = CheckForChanges();
						if (iRetVal != 0)
						{
							DialogResult retValue = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
							if (retValue.ToString() == DialogResult.Yes.ToString())
							{						
								CmdSaveClick(sender, e);
								// The screen is left only if the save succeeded. After a failed
								// save the user stays here with the message CmdSaveClick showed.
								if (m_bSaveSuccess)
								{
									UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
								}
							}
							else
							{					
								ClearAll();
								SaveScreenValues();
								UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							} 
						}
						else
						{
							// Nothing was typed or moved, so the screen goes back to the list
							// without a prompt.
							UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						}
					}
					else
					{
						// The Add was already saved (m_iPageSaved is 1), so no prompt is needed.
						UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
					}
				}
				else if(m_appWindow.Globals.CurrentOperation == "Modify")
				{
					if (m_iPageSaved == 0)
					{
						// In Modify mode, only a result of exactly 1 from CheckIfModifyDone counts
						// as unsaved work.
						if(CheckIfModifyDone() == 1)
						{
							DialogResult retValue = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
							if (retValue.ToString() == DialogResult.Yes.ToString())
							{						
								CmdSaveClick(sender,e);
								if (m_bSaveSuccess)
								{
									UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
								}
							}
							else
							{					
								SaveScreenValues();
								UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
						}
						else
						{
							UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						}
					}
					else
					{						
						UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
					}
				}
				else
				{	UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdBackClick","UIVehicleGroupDetails");
			}
		}
		#endregion
	
		#region CmdFirstClick
		/// <summary>
		/// Get the details of the first record
		/// </summary>
		private void CmdFirstClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To First button clicked","CmdFirstClick","UIVehicleGroupDetails");
				// The prompt must run before the index changes, because Show overwrites the text
				// boxes and both vehicle lists with the new row.
				AutoSaveonNavigate(sender, e);
				if (m_bStayOnRecord) return;
				// On row 0 nothing is reloaded and no timestamp is fetched, so the current
				// contents of the screen stay as they are.
				if(m_iCurRec > 0)
				{
					m_iCurRec = 0;
					// Show updates Globals.VehicleGrpID from the new row, so the timestamp fetch
					// must follow it to read the timestamp of the group now displayed.
					Show(ref m_dsVehGrpDetails, m_iCurRec);	
					FetchNewTimeStamp_1();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdFirstClick","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region CmdPreviousClick
		/// <summary>
		/// method to get the details of the previous record
		/// </summary>
		private void CmdPreviousClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Previous button clicked","CmdPreviousClick","UIVehicleGroupDetails");
				AutoSaveonNavigate(sender, e);
				if (m_bStayOnRecord) return;
				// Moves back one row, for example from index 3 to index 2; on row 0 the button
				// does nothing after the prompt.
				if (m_iCurRec > 0)
				{
					m_iCurRec = m_iCurRec - 1;
					Show(ref m_dsVehGrpDetails, m_iCurRec);	
					FetchNewTimeStamp_1();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdPreviousClick","UIVehicleGroupDetails");
			}
		}
		#endregion
		#region ReceiveCallback
		/// <summary>
		/// Checks the dirty flag and asks for saving when application is closing.
		/// </summary>
		/// <param name="objRetVal"></param>

		public object ReceiveCallback(object objRetVal)
		{
			
			// Recomputes the static dirty flag for the current mode and asks the user about
			// saving. It returns cmdSave itself on Yes and null on No or when there is nothing to
			// save.
			int iRetVal;
			// In any other operation m_bDirty is not recomputed here, so the question depends on
			// the value last left by this method, SaveScreenValues or InitForAddChanges.
			if(m_appWindow.Globals.CurrentOperation=="Add")
			{
				iRetVal = CheckForChanges();
				if (iRetVal == 1)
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
				iRetVal = CheckIfModifyDone();
				if (iRetVal == 1)
				{
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}
			// The question is asked only when the flag is set; otherwise null is returned at once.
			if(m_bDirty)
			{
				if(MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					// The Save button object is returned rather than clicked; this method does not
					// save anything itself.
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
		#endregion
		#region ResultedCallback
		/// <summary>
		/// Returns whether the last save succeeded on this screen. Each save attempt sets the flag
		/// back to false first.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			// The flag is set to true only after SaveVehicleGroup or UpdateVehicleGroup returns 0
			// within the latest CmdSaveClick.
			return m_bResult;
		}
		#endregion
		#region CmdNextClick
		/// <summary>
		/// Get the details of the next record w.r.t the present record
		/// </summary>
		private void CmdNextClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Next button clicked","CmdNextClick","UIVehicleGroupDetails");
				AutoSaveonNavigate(sender, e);
				if (m_bStayOnRecord) return;
				// Stops on the last row: with 5 groups the last index is 4, so at index 4 nothing
				// changes, and at index 2 the screen moves to index 3.
				if (m_iCurRec != (m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1))
				{
					m_iCurRec = m_iCurRec + 1;
					Show(ref m_dsVehGrpDetails, m_iCurRec);	
					FetchNewTimeStamp_1();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdNextClick","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region cmdLastClick
		/// <summary>
		/// Get the current record to move to the last record
		/// </summary>
		private void cmdLastClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Last button clicked","CmdLastClick","UIVehicleGroupDetails");
				AutoSaveonNavigate(sender, e);
				if (m_bStayOnRecord) return;
				if (m_iCurRec != (m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1))
				{
					// Jumps straight to index Count - 1, for example index 4 when there are 5
					// groups.
					m_iCurRec = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;

					Show(ref m_dsVehGrpDetails, m_iCurRec);	
					FetchNewTimeStamp_1();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdLastClick","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region CmdAddClick
		/// <summary>
		/// Process Add Button click
		/// </summary>

		private void CmdAddClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UIVehicleGroupDetails");
				// Clears the saved marker so the unsaved-change prompts apply to the new entry.
				m_iPageSaved = 0;
				//Sets the current operation variable to ADD
				m_appWindow.Globals.CurrentOperation = "Add";
				// Order matters here. InitForAddChanges empties the code and description baselines
				// and EnableAll switches every edit control on. ClearAll then empties the fields,
				// reloads the available list for group "0" and calls SetAddRemButtons, which turns
				// off any move button whose source list is empty.
				InitForAddChanges();
				//Enable all the controls to accept the value
				EnableAll();
				ClearAll();
				// The record buttons are disabled while a new group is being entered, because
				// there is no saved row to move away from.
				cmdFstRec.Enabled = false;
				cmdPrevRec.Enabled = false;
				cmdNextRec.Enabled = false;
				cmdLastRec.Enabled = false;				
				cmdAdd.Enabled = false;
				cmdDelete.Enabled = false;
				cmdModify.Enabled = false;
				cmdSave.Enabled = true;
				cmdClear.Enabled = true;
				// SetAddRemButtons, run inside ClearAll, clears both selections, so the first
				// entry of each non-empty list is selected again here.
				if (lstAddedVehs.Items.Count > 0)
				{
					lstAddedVehs.SelectedIndex = 0;
				}
				if (lstAvailableVehs.Items.Count > 0)
				{
					lstAvailableVehs.SelectedIndex = 0;
				}
				
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdAddClick","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region cmdRemVehClick
		/// <summary>
		/// Moves the selected vehicle from the assigned list to the available list. Both datasets
		/// change only in memory until a save sends AssignedVehs to the business object.
		/// </summary>
		private void cmdRemVehClick(object sender, System.EventArgs e)
		{
			try
			{
				// A SelectedIndex of -1 means nothing is selected. The user gets a message and no
				// rows are touched.
				if(lstAddedVehs.SelectedIndex==-1)
				{
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.AssignedSelect", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					return;
				}

				DataRow dtRow = null;
				// If the available dataset has no table yet, one is created with the same four
				// columns the assigned table uses, so the moved row has somewhere to go and the
				// list can bind to it.
				if(AvailableVehs.Tables.Count>0)
				{
					dtRow = AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}
				else
				{
					DataTable dTab=new DataTable("KT_VEHICLE_CONFIG_GROUP");
					AvailableVehs.Tables.Add(dTab);		
					dTab.Columns.Add("RegNo");
					dTab.Columns.Add("Code");							
					dTab.Columns.Add("kf_update_user");
					dTab.Columns.Add("kf_update_date");
					
					dtRow = AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}			
			
				// The new row takes its RegNo from the list's display text and its Code from
				// SelectedValue, which is the Code column because of ValueMember. It is stamped
				// with the current user and time.
				dtRow["RegNo"]=lstAddedVehs.Text;				
				dtRow["Code"]=lstAddedVehs.SelectedValue.ToString();
				dtRow["kf_update_user"]= Globals.UserCode.ToString();
				dtRow["kf_update_date"] = Convert.ToDateTime(DateTime.Now);
				AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Add(dtRow);

				// The available list is rebound to its table, so the moved vehicle appears there
				// before the source row is removed.
				lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAvailableVehs.DisplayMember = "RegNo";
				lstAvailableVehs.ValueMember = "Code";
				

				// Finds the source row by comparing its trimmed RegNo with the list's display
				// text. Only the first match is deleted, so if two rows share a RegNo, only one
				// moves.
				for(int i=0;i<AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count;i++)
				{
					if(AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["RegNo"].ToString().Trim()==lstAddedVehs.Text)
					{					
						AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i].Delete();
						break;
					}
				}

				lstAddedVehs.DataSource=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAddedVehs.DisplayMember = "RegNo";
				lstAddedVehs.ValueMember = "Code";
				
				// AcceptChanges removes rows marked Deleted and marks added rows Unchanged, so
				// Rows.Count and later row reads agree with what the lists show. Reading a field
				// of a row that is still marked Deleted would throw.
				AvailableVehs.AcceptChanges();
				AssignedVehs.AcceptChanges();

				// Updates the enabled state of the move buttons from the new list counts.
				// SetAddRemButtons also clears both selections, so index 0 is reselected below.
				SetAddRemButtons();
				// Marks the vehicle lists as changed, so the unsaved-change checks prompt even if
				// both text boxes are unchanged.
				intLstBoxUpdated = 1;
				if (lstAddedVehs.Items.Count > 0)
				{
					lstAddedVehs.SelectedIndex = 0;
				}
				if (lstAvailableVehs.Items.Count > 0)
				{
					lstAvailableVehs.SelectedIndex = 0;
				}
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region cmdAddVehClick
		/// <summary>
		/// Mirror of cmdRemVehClick: copies the selected available vehicle into AssignedVehs,
		/// deletes it from AvailableVehs, commits both datasets and rebinds both lists.
		/// </summary>
		private void cmdAddVehClick(object sender, System.EventArgs e)
		{
			try
			{
				// Without a selection in the available list, the user gets a message and nothing
				// moves.
				if(lstAvailableVehs.SelectedIndex==-1)
				{
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.AvailableSelect", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					return;
				}

				DataRow dtRow = null;
				// Creates the assigned table on first use with the four columns the save and the
				// lists expect.
				if(AssignedVehs.Tables.Count>0)
				{
					dtRow = AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}
				else
				{
					DataTable dTab=new DataTable("KT_VEHICLE_CONFIG_GROUP");
					AssignedVehs.Tables.Add(dTab);		
					dTab.Columns.Add("RegNo");
					dTab.Columns.Add("Code");					
					dTab.Columns.Add("kf_update_user");
					dTab.Columns.Add("kf_update_date");
					
					dtRow = AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}

				// RegNo and Code are read from the available list's selection before the loop
				// below deletes that row, because the selection moves once the row is gone.
				dtRow["RegNo"]=lstAvailableVehs.Text;				
				dtRow["Code"]=lstAvailableVehs.SelectedValue.ToString();
				dtRow["kf_update_user"]= Globals.UserCode.ToString();
				dtRow["kf_update_date"] = Convert.ToDateTime(DateTime.Now);
				AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Add(dtRow);

				lstAddedVehs.DataSource=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAddedVehs.DisplayMember = "RegNo";
				lstAddedVehs.ValueMember = "Code";
				
				// Same first-match delete by trimmed RegNo as in the remove handler, applied here
				// to the available table.
				for(int i=0;i<AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count;i++)
				{
					if(AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["RegNo"].ToString().Trim()==lstAvailableVehs.Text)
					{					
						AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i].Delete();
						break;
					}
				}

				lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAvailableVehs.DisplayMember = "RegNo";
				lstAvailableVehs.ValueMember = "Code";

				AvailableVehs.AcceptChanges();
				AssignedVehs.AcceptChanges();

				SetAddRemButtons();
				intLstBoxUpdated = 1;
				if (lstAddedVehs.Items.Count > 0)
				{
					lstAddedVehs.SelectedIndex = 0;
				}
				if (lstAvailableVehs.Items.Count > 0)
				{
					lstAvailableVehs.SelectedIndex = 0;
				}
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region cmdAddAllVehClick
		/// <summary>
		/// Copies every available vehicle into the assigned table, then empties the available
		/// table, and rebinds both lists.
		/// </summary>
		private void cmdAddAllVehClick(object sender, System.EventArgs e)
		{
			try
			{		
				DataRow dtRow = null;
				// The table is created up front but is added to AssignedVehs only when that
				// dataset has no table yet.
				DataTable dTab=new DataTable("KT_VEHICLE_CONFIG_GROUP");

				if(AssignedVehs.Tables.Count>0)
				{
					dtRow = AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}
				else
				{
					AssignedVehs.Tables.Add(dTab);		
					dTab.Columns.Add("RegNo");
					dTab.Columns.Add("Code");					
					dTab.Columns.Add("kf_update_user");
					dTab.Columns.Add("kf_update_date");

					dtRow = AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();

				}
				// Each source row is copied into a fresh NewRow, because a DataRow can be added to
				// a table only once. For 3 available vehicles this adds 3 assigned rows and leaves
				// one spare detached row that is never added.
				for(int i=0;i<AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count;i++)
				{
					dtRow["RegNo"]=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["RegNo"];
					dtRow["Code"]=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["Code"];
					dtRow["kf_update_user"]= Globals.UserCode.ToString();
					dtRow["kf_update_date"] = Convert.ToDateTime(DateTime.Now);
					AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Add(dtRow);
					// The next empty row is prepared after each Add, so the following iteration
					// does not write into a row that is already in the table.
					dtRow = AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}
				AssignedVehs.AcceptChanges();
				lstAddedVehs.DataSource=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAddedVehs.DisplayMember = "RegNo";
				lstAddedVehs.ValueMember = "Code";
								
				// Rows.Clear removes every available row at once; AcceptChanges then commits the
				// removal before the list is rebound.
				AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Clear();

				AvailableVehs.AcceptChanges();
				lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAvailableVehs.DisplayMember = "RegNo";
				lstAvailableVehs.ValueMember = "Code";

				SetAddRemButtons();
				intLstBoxUpdated = 1;
				if (lstAddedVehs.Items.Count > 0)
				{
					lstAddedVehs.SelectedIndex = 0;
				}
				if (lstAvailableVehs.Items.Count > 0)
				{
					lstAvailableVehs.SelectedIndex = 0;
				}
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region cmdRemAllVehClick
		/// <summary>
		/// Mirror of cmdAddAllVehClick in the other direction: every assigned vehicle is copied
		/// back to the available table, and the assigned table is emptied.
		/// </summary>
		private void cmdRemAllVehClick(object sender, System.EventArgs e)
		{
			try
			{				
				DataRow dtRow = null;
				DataTable dTab=new DataTable("KT_VEHICLE_CONFIG_GROUP");

				if(AvailableVehs.Tables.Count>0)
				{
					dtRow = AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}
				else
				{
					AvailableVehs.Tables.Add(dTab);		
					dTab.Columns.Add("RegNo");
					dTab.Columns.Add("Code");					
					dTab.Columns.Add("kf_update_user");
					dTab.Columns.Add("kf_update_date");
			
					dtRow = AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();

				}
				// For 4 assigned vehicles, 4 rows are appended to the available table, each
				// stamped with the current user and time.
				for(int i=0;i<AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count;i++)
				{
					dtRow["RegNo"]=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["RegNo"];
					dtRow["Code"]=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["Code"];
					dtRow["kf_update_user"]= Globals.UserCode.ToString();
					dtRow["kf_update_date"] = Convert.ToDateTime(DateTime.Now);
					AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Add(dtRow);
					dtRow = AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].NewRow();
				}
				AvailableVehs.AcceptChanges();
				lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAvailableVehs.DisplayMember = "RegNo";
				lstAvailableVehs.ValueMember = "Code";
								
				// Emptying the assigned table means the next save sends a group with no vehicles.
				AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Clear();

				AssignedVehs.AcceptChanges();
				lstAddedVehs.DataSource=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAddedVehs.DisplayMember = "RegNo";
				lstAddedVehs.ValueMember = "Code";

				SetAddRemButtons();
				intLstBoxUpdated = 1;
				if (lstAddedVehs.Items.Count > 0)
				{
					lstAddedVehs.SelectedIndex = 0;
				}
				if (lstAvailableVehs.Items.Count > 0)
				{
					lstAvailableVehs.SelectedIndex = 0;
				}
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region CmdDeleteClick
		/// <summary>
		/// Method to enable the delete functionality
		/// </summary>
		private void CmdDeleteClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete button clicked","CmdDeleteClick","UIVehGrpDetails");
				// The first confirmation covers the group itself; a second question follows only
				// when vehicles are still linked to it.
				DialogResult retValue = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
				if(retValue.ToString()== DialogResult.Yes.ToString())
				{	
					// Asks the business object whether the group in Globals.VehicleGrpID still has
					// vehicles; 1 means it has.
					int iStatus = m_VehGrpDetailsBO.CheckVehicleAssignedtoGroup(Convert.ToInt32(m_appWindow.Globals.VehicleGrpID));
					if(iStatus == 1)
					{
						retValue = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.VehicleAssociation", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
						if(retValue.ToString()== DialogResult.Yes.ToString())
						{
							// If the user answers No to the second question, iStatus keeps the
							// value 1, so neither branch below matches and the group remains.
							iStatus = m_VehGrpDetailsBO.DeleteVehiclesVehGrp(m_iCurRec, ref m_dsVehGrpDetails);
						}
						// 0 means the delete succeeded; the dataset passed by reference has been
						// refreshed by the business object.
						if (iStatus == 0)
						{
							// When no groups remain, the global group ID is emptied, so no later
							// lookup uses the deleted group's ID.
							if(m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count == 0) m_appWindow.Globals.VehicleGrpID = "";
							Logger.GetInstance().Log("Record deleted successfully","CmdDeleteClick","UIVehicleGroupDetails.cs");
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							
							// Clamps the index to the shorter list. Deleting index 3 of 4 groups
							// leaves 3, so the screen moves to index 2; deleting index 1 keeps
							// index 1, which now holds the next group.
							if (m_iCurRec > m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1)
							{
								m_iCurRec = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1;
							}

							// -1 means the last group was deleted. The fields are cleared and the
							// screen returns to the list.
							if (m_iCurRec < 0) 
							{
								ClearAll();
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
								UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
							else
							{
								Show(ref m_dsVehGrpDetails, m_iCurRec);
							}
							// Runs after Show so that it uses the group ID of the row now
							// displayed.
							FetchNewTimeStamp();
						}
						else if(iStatus == (int)ErrorCodes.DB_DELETED)
						{
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							// The concurrency branch switches to read-only mode, reloads the full
							// group list, clamps the index and reshows a record rather than
							// deleting anything.
							blnTimeStampError = true;
							Globals.GetInstance().CurrentOperation = "DoubleClick";
							SetButtons();
							//	Getting all vehicle details from database
							int iRetVal = m_VehGrpDetailsBO.GetVehGrpList(ref m_dsVehGrpDetails);
							if (iRetVal != 0)
							{
								System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-210, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
								Logger.GetInstance().Log("Could not get Vehicle List","GetDSSaveOnAdd","UIVehicleGroupDetails");
							}
							// Same clamping rule as the success path: an index past the reloaded
							// list is pulled back to its last row.
							if (m_iCurRec > m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1)
							{
								int iCurrentCount =  m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;
								m_iCurRec = iCurrentCount;
							}
							if (m_iCurRec < 0) 
							{
								ClearAll();
								UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
							else
							{
								Show(ref m_dsVehGrpDetails, m_iCurRec);	
								// The group ID is read by column name here; Show itself reads it
								// by position 2 of the row.
								m_appWindow.Globals.VehicleGrpID= m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["KF_Group_ID"].ToString();
								m_VehGrpVO.VehGrpID=m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["KF_Group_ID"].ToString();
							}
						}
					}
					else
					{
						// No vehicles are linked, so the group is deleted directly; the status
						// handling below mirrors the branch above.
						iStatus = m_VehGrpDetailsBO.DeleteVehGrp(m_iCurRec, ref m_dsVehGrpDetails);
						if (iStatus == 0)
						{
							if(m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count == 0) m_appWindow.Globals.VehicleGrpID = "";
							Logger.GetInstance().Log("Record deleted successfully","CmdDeleteClick","UIVehicleGroupDetails.cs");
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							
							if (m_iCurRec > m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1)
							{
								m_iCurRec = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1;
							}

							if (m_iCurRec < 0) 
							{
								ClearAll();
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteNoMore", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
								UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
							else
							{
								Show(ref m_dsVehGrpDetails, m_iCurRec);
							}
							FetchNewTimeStamp();
						}
						else if(iStatus == (int)ErrorCodes.DB_DELETED)
						{
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							blnTimeStampError = true;
							Globals.GetInstance().CurrentOperation = "DoubleClick";
							SetButtons();
							//	Getting all vehicle details from database
							int iRetVal = m_VehGrpDetailsBO.GetVehGrpList(ref m_dsVehGrpDetails);
							if (iRetVal != 0)
							{
								System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-210, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
								Logger.GetInstance().Log("Could not get Vehicle List","GetDSSaveOnAdd","UIVehicleGroupDetails");
							}
							if (m_iCurRec > m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1)
							{
								int iCurrentCount =  m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;
								m_iCurRec = iCurrentCount;
							}
							if (m_iCurRec < 0) 
							{
								ClearAll();
								UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
							else
							{
								Show(ref m_dsVehGrpDetails, m_iCurRec);	
								m_appWindow.Globals.VehicleGrpID= m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["KF_Group_ID"].ToString();
								m_VehGrpVO.VehGrpID=m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["KF_Group_ID"].ToString();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdDeleteClick","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region CmdModifyClick
		/// <summary>
		/// On multiple clicked, method to enable the modify functionality
		/// </summary>

		private void CmdModifyClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UIVehicleGroupDetails");
				m_iPageSaved = 0;
				// set the current operation to Modify
				m_appWindow.Globals.CurrentOperation = "Modify";
				//activate the controls in the form
				EnableAll();
				cmdFstRec.Enabled = true;
				cmdPrevRec.Enabled = true;
				cmdNextRec.Enabled = true;
				cmdLastRec.Enabled = true;				
				cmdAdd.Enabled = false;
				cmdDelete.Enabled = false;
				cmdModify.Enabled = false;
				cmdSave.Enabled = true;
				cmdClear.Enabled = true;
				if (lstAddedVehs.Items.Count > 0)
				{
					lstAddedVehs.SelectedIndex = 0;
				}
				if (lstAvailableVehs.Items.Count > 0)
				{
					lstAvailableVehs.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdModifyClick","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region CmdSaveClick
		/// <summary>
		/// Save the records  added by the user
		/// </summary>
		
		private void CmdSaveClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Save button clicked","CmdSaveClicked","UIVehicleGroupDetails");
				// Both result flags are cleared first, so every exit before a successful database
				// call leaves them false for AutoSaveonNavigate, CmdBackClick and
				// ResultedCallback.
				m_bSaveSuccess = false;
				m_bResult = false;
				
				// Code and description are both mandatory after trimming; each check returns
				// before any database call and puts the cursor in the missing field.
				if(txtCode.Text.Trim() == "")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.CodeMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtCode.Focus();
					return;
				}
				if(txtDesc.Text.Trim() == "")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.DescMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtDesc.Focus();
					return;
				}
				// A duplicate code is rejected only if it differs from the record's own stored
				// code. Editing a group whose baseline is "BUS" and typing "bus" uppercases to
				// "BUS", so its own record does not count as a duplicate.
				if(txtCode.Text.Trim() != "" && m_VehGrpDetailsBO.CheckDuplicateVehicleGrpCode(txtCode.Text.Trim()) == 1 && txtCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strCode)
				{
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.SameCode", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtCode.Focus();
					m_iSaveNow = 0;
					return;
				}
				// The business object is called only while the page is unsaved. When m_iPageSaved
				// is 1, execution skips to the list reload at the end of the method.
				m_iSaveNow = 1;
				if (m_iSaveNow == 1 && m_iPageSaved == 0)
				{
					// A fresh value object is built for each save. A new group is sent with ID
					// "0", and Globals.VehicleGrpID is set to "0" until the insert returns the
					// real ID.
					m_VehGrpVO = new Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOVehicleGroup();
					if(m_appWindow.Globals.CurrentOperation == "Add")
					{
						Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals objClass = new  Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals();
						m_VehGrpVO.VehGrpID="0";
						m_appWindow.Globals.VehicleGrpID= "0";
					}
					else if(m_appWindow.Globals.CurrentOperation == "Modify")
					{
						m_VehGrpVO.VehGrpID=m_appWindow.Globals.VehicleGrpID;
					}
					// The code is stored trimmed and in invariant upper case, matching the form of
					// m_strCode used by the duplicate check; the description is only trimmed.
					m_VehGrpVO.VehGrpCode = txtCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture);
					m_VehGrpVO.Description = txtDesc.Text.Trim();

					if(m_appWindow.Globals.CurrentOperation == "Add")
					{						
						// The insert takes the value object and the assigned vehicles by
						// reference. On status 0, the value object carries the new group ID.
						int iStatus = m_VehGrpDetailsBO.SaveVehicleGroup(ref m_VehGrpVO, ref AssignedVehs);
						if (iStatus == 0)
						{
							// The returned ID becomes the global current group, so the timestamp
							// and list reloads that follow refer to the new group.
							m_appWindow.Globals.VehicleGrpID= m_VehGrpVO.VehGrpID;
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							m_bResult = true;
							m_iPageSaved = 1;
							m_appWindow.Globals.VehicleGrpID = m_VehGrpVO.VehGrpID;
							// The success order matters: the fields are locked, the mode becomes
							// SaveOnAdd, SaveScreenValues records the baseline, GetDSSaveOnAdd
							// reloads the list and points at its last row, and the timestamp for
							// the new ID is fetched.
							DisableAll();
							//VehicleGroup saved successfully, so set the current operation to Save
							m_appWindow.Globals.CurrentOperation = "SaveOnAdd";

							// Set the buttons accordingly
							SetButtons();
							//Saves the screen values in variables
							SaveScreenValues();
							//Get the most recent record becuase of a new record being added to the db
							GetDSSaveOnAdd();
							//To fetch the tim stamp of the new record added
							FetchNewTimeStamp();
							
							m_bSaveSuccess=true;
							
						}
						else
						{
							// On status -205 the screen stays in Add mode with the typed text
							// kept. The assigned list is emptied and the available list is
							// reloaded for group "0", and the method returns before the final
							// reload.
							if(iStatus == -205)
							{
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehGrpDetails.VehicleDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
								if(m_appWindow.Globals.CurrentOperation == "Add")
								{									
								
									// Resets the baselines and re-enables the fields, so the user
									// can correct the entry and save again.
									InitForAddChanges();
									EnableAll();
									if(AssignedVehs.Tables.Count>0)
									{
										AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Clear();
										AssignedVehs.AcceptChanges();
										lstAddedVehs.DataSource=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
										lstAddedVehs.DisplayMember = "RegNo";
										lstAddedVehs.ValueMember = "Code";
									}
									// Group "0" is the same ID used for an unsaved group, so this
									// fetches the available vehicles as they would be for a new
									// group.
									m_VehGrpDetailsBO.FillAvailableVehiclesList(ref AvailableVehs,"0");
									lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
									lstAvailableVehs.DisplayMember = "RegNo";
									lstAvailableVehs.ValueMember = "Code";
								}
								return;
							}
							else
							{
								// Any other failure shows message -211 and falls through to the
								// shared reload, with Globals.VehicleGrpID still "0".
								System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-211, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
							}
							
						}
					}
					else if(m_appWindow.Globals.CurrentOperation == "Modify")
					{		
																		
						DataSet dsDrv = new DataSet();
						DataTable dtDrv = new DataTable("KT_VEHICLE_CONFIG_GROUP");

						dtDrv.Columns.Add("kf_group_id");						
						dtDrv.Columns.Add("Code");					
						dtDrv.Columns.Add("kf_update_user");
						dtDrv.Columns.Add("kf_update_date");
				
						for (int i=0;i<AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count;i++)
						{
							DataRow dtRow = dtDrv.NewRow();
							dtRow["kf_group_id"]= m_appWindow.Globals.VehicleGrpID;							
							dtRow["Code"]=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i]["Code"].ToString();
							dtRow["kf_update_user"]= Globals.UserCode.ToString();
							dtRow["kf_update_date"] = Convert.ToDateTime(DateTime.Now);
							dtDrv.Rows.Add(dtRow);
						}
						dsDrv.Tables.Add(dtDrv);
						dsDrv.AcceptChanges();

						
						// The update uses the value object built above, carrying the current group
						// ID, code and description, together with the assigned vehicles.
						int iStatus = m_VehGrpDetailsBO.UpdateVehicleGroup(ref m_VehGrpVO, ref AssignedVehs);
						if (iStatus == 0)
						{
							// The new timestamp is read right after the update, so the next update
							// of this group is checked against it.
							FetchNewTimeStamp();
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							m_bResult = true;
							m_iPageSaved = 1;
							DisableAll();
							//VehicleGroup saved successfully, so set the current operation to Save
							m_appWindow.Globals.CurrentOperation = "SaveOnModify";

							// Set the buttons accordingly
							SetButtons();
							//Saves the screen values in variables
							SaveScreenValues();
							m_bSaveSuccess=true;
						}
						else if(iStatus == -205)
						{
							// On -205 during a modify, the screen switches to read-only mode and
							// reshows the current row, which reloads both vehicle lists and
							// discards the unsaved list changes. m_iPageSaved is set to 1 so no
							// later prompt asks about them.
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehGrpDetails.VehicleDeleted", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							Globals.GetInstance().CurrentOperation = "DoubleClick";
							Show(ref m_dsVehGrpDetails, m_iCurRec);
							SetButtons();
							DisableAll();
							m_iPageSaved = 1;
						}
						else if(iStatus == (int)ErrorCodes.DB_DELETED)
						{
							// When the group was removed by someone else, the full list is
							// reloaded and the screen moves to its last row, or returns to the
							// list screen if no group remains.
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							blnTimeStampError = true;
							Globals.GetInstance().CurrentOperation = "DoubleClick";
							SetButtons();
							int iRetVal = m_VehGrpDetailsBO.GetVehGrpList(ref m_dsVehGrpDetails);
							if (iRetVal != 0)
							{
								System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-210, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
								Logger.GetInstance().Log("Could not get VehicleGroup List","GetDSSaveOnAdd","UIVehicleGroupDetails");
							}
							else
							{
								// After a successful reload, the index points at the last row; the
								// clamp that follows then has nothing to change.
								m_iCurRec = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;
							}
							if (m_iCurRec > m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1)
							{
								int iCurrentCount =  m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;
								m_iCurRec = iCurrentCount;
							}
							if (m_iCurRec < 0) 
							{
								ClearAll();
								UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
							}
							else
							{
								Show(ref m_dsVehGrpDetails, m_iCurRec);	
								// DataTable column lookup ignores case when no two columns differ
								// only by case, so "kf_group_id" here and "KF_Group_ID" in the
								// delete handler reach the same column.
								m_appWindow.Globals.VehicleGrpID= m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
								m_VehGrpVO.VehGrpID=m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
							}
							return;
						}
						else if (iStatus == (int)ErrorCodes.DB_DATA_CHANGED)
						{
							// When the data was changed by someone else, only the flag is set. The
							// shared tail below then reloads the list and reshows this group from
							// fresh data.
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							blnTimeStampError = true;
						}
						else
						{
							// Any other error clears the flag, so the tail only reloads lists and
							// does not reshow the row.
							blnTimeStampError = false;
							System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-207, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
						}
					}
				}
				// This tail runs after every path that did not return, including success, a failed
				// insert, a concurrency change and a page already saved. It reloads the group list
				// and both vehicle datasets for the current global group ID.
				int iRetVal1 = m_VehGrpDetailsBO.GetVehGrpList(ref m_dsVehGrpDetails);
				if (iRetVal1 != 0)
				{
					System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-210, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					Logger.GetInstance().Log("Could not get VehicleGroup List","CmdSaveClick","UIVehicleGroupDetails");
				}
				// The available and assigned datasets are refilled for the group ID now in
				// Globals, which is the new ID after an insert or the unchanged ID after an
				// update.
				int iStatusAv = m_VehGrpDetailsBO.FillAvailableVehiclesList(ref AvailableVehs,m_appWindow.Globals.VehicleGrpID);
				iStatusAv = m_VehGrpDetailsBO.FillAssignedVehiclesList(ref AssignedVehs,m_appWindow.Globals.VehicleGrpID);
				

				// After a concurrency change, the screen becomes read-only and shows the row whose
				// ID matches the value object's ID, found by GetOriginalRowId; if no groups
				// remain, the list screen is opened instead.
				if(blnTimeStampError)
				{
					Globals.GetInstance().CurrentOperation = "DoubleClick";
					SetButtons();
					if(m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count > 0)
					{
						// GetOriginalRowId searches the freshly reloaded dataset, so the row index
						// can differ from m_iCurRec if rows were added or removed meanwhile.
						Show(ref m_dsVehGrpDetails, GetOriginalRowId(Convert.ToInt32(m_VehGrpVO.VehGrpID)));	
					}
					else
					{
						UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
						return;
					}
					FetchNewTimeStamp();
					intLstBoxUpdated = 0;
				}
				// Clearing both selections afterwards prevents a later selection change from
				// overwriting the values just saved.
				FetchNewTimeStamp();
				//To avoid the overriding of the selected item value
				lstAddedVehs.SelectedIndex=-1;
				lstAvailableVehs.SelectedIndex=-1;
			}
						
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdSaveClick","UIVehicleGroupDetails");
			}
		}
		#endregion
			
		#region GetDSSaveOnAdd
		/// <summary>
		/// Fetches the recently added record from the database
		/// </summary>
		private void GetDSSaveOnAdd()
		{
			try
			{
				Logger.GetInstance().Log("Function called when new record added","GetDSSaveOnAdd","UIVehicleGroupDetails");
				// Reloads the full group list after an insert and treats its last row as the group
				// just added.
				int iRetVal = m_VehGrpDetailsBO.GetVehGrpList(ref m_dsVehGrpDetails);
				if (iRetVal != 0)
				{
					System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-210, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					Logger.GetInstance().Log("Could not get VehicleGroup List","GetDSSaveOnAdd","UIVehicleGroupDetails");
				}
				else
				{
					// For 6 groups after the insert, m_iCurRec becomes 5; it is left unchanged if
					// the reload fails.
					m_iCurRec = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"GetDSSaveOnAdd","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region GetOriginalRowId
		/// <summary>
		/// Method to return the actual row of the edited record from the database
		/// </summary>
		public int GetOriginalRowId(int inVehGrpCode)
		{
			try
			{
				int iRecId = -1;
				for (int i = 0; i < m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count; i++)
				{
					// Matches on the value at position 2 of each row, the same position Show reads
					// the group ID from, so the argument is a group ID. With IDs [7, 12, 30], an
					// argument of 12 returns 1 and 99 returns -1.
					if (inVehGrpCode == Convert.ToInt32(m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[i].ItemArray[2]))
					{
						iRecId = i;
						break;
					}
				}
				// -1 means no row has that ID; Convert.ToInt32 failing on a value also ends in -1
				// through the catch.
				return iRecId;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"GetOriginalRowId","UIVehicleGroupList");
				return -1;
			}
		}		
		#endregion
		#region FetchNewTimeStamp
		private void FetchNewTimeStamp()
		{
			// Clears the previous result, then asks the database layer for the timestamp of the
			// group in Globals.VehicleGrpID.
			DsTimestamp.Clear();
			int iReturn=m_DBMaster.GetVehGrpTimeStamp(m_appWindow.Globals.VehicleGrpID,ref DsTimestamp);
			// The global timestamp changes only when the call returns 0 and the
			// KT_Configuration_group table has a row. Otherwise the previous value stays, while
			// the error flag is reset in either case.
			if(iReturn==0 && DsTimestamp.Tables["KT_Configuration_group"].Rows.Count > 0)
			{					
				Globals.strTimeStamp_VehGrp=DsTimestamp.Tables[0].Rows[0][0].ToString();
			}
			blnTimeStampError=false;
		}
		private void FetchNewTimeStamp_1()
		{
			// Differs from FetchNewTimeStamp only in testing the return code alone before reading
			// the first cell of the first table. The navigation buttons use this variant.
			DsTimestamp.Clear();
			int iReturn=m_DBMaster.GetVehGrpTimeStamp(m_appWindow.Globals.VehicleGrpID,ref DsTimestamp);
			if(iReturn==0)
			{
				Globals.strTimeStamp_VehGrp=DsTimestamp.Tables[0].Rows[0][0].ToString();	
			}
			blnTimeStampError=false;
		}
		#endregion
		#region CmdClearClick

		/// <summary>
		/// Click method to clear the entries made for a new record addition or modification
		/// </summary>

		private void CmdClearClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Clear button clicked","CmdClearClicked","UIVehicleGroupDetails");
				// Only Add and Modify do anything; in the read-only modes the switch has no
				// matching case and Clear changes nothing.
				switch(m_appWindow.Globals.CurrentOperation)
				{
					// In Add mode, Clear empties the fields and the assigned list, reloads the
					// available vehicles and puts the cursor back on the code.
					case "Add":
						// if the operation is add, then clear the controls in the form so that the user is free to give the data again
						ClearAll();
						//To have curson at code
						txtCode.Focus();
						if (lstAddedVehs.Items.Count > 0)
						{
							lstAddedVehs.SelectedIndex = 0;
						}
						if (lstAvailableVehs.Items.Count > 0)
						{
							lstAvailableVehs.SelectedIndex = 0;
						}
						break;

					// In Modify mode, Clear discards the edits by reloading the group from the
					// database and showing it again read-only, ending in DoubleClick mode.
					case "Modify":
						//if the current operation is Modify, refill all the controls with the details of the currently selected
						//record, to make the screen display consistent
						m_dsVehGrpDetails.RejectChanges();
						// RejectChanges followed by Clear drops both pending changes and rows, so
						// the reload starts from an empty dataset.
						m_dsVehGrpDetails.Clear();
						{
							int iRetVal = m_VehGrpDetailsBO.GetVehGrpList(ref m_dsVehGrpDetails);
							if (iRetVal != 0)
							{
								System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
								Logger.GetInstance().Log("Could not get Driver List","cmdClearClick","UIDriverGroupDetails");
							}
							//display the data at the screen
							m_iCurRec =GetOriginalRowId(Convert.ToInt32(m_appWindow.Globals.VehicleGrpID));
							// -1 means the current group no longer exists. The user is told, the
							// list is reloaded and the screen moves to its last row, or returns to
							// the list screen when none remain.
							if (m_iCurRec == -1)
							{
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
								//						Getting all vehicle details from database
								iRetVal = m_VehGrpDetailsBO.GetVehGrpList(ref m_dsVehGrpDetails);
								if (iRetVal != 0)
								{
									System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-210, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
									Logger.GetInstance().Log("Could not get VehicleGroup List","GetDSSaveOnAdd","UIVehicleGroupDetails");
								}
								else
								{
									// After a successful reload the index points at the last
									// group; the clamp below handles a list that may have shrunk.
									m_iCurRec = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;
								}
								if (m_iCurRec > m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count-1)
								{
									int iCurrentCount =  m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1;
									m_iCurRec = iCurrentCount;
								}
								if (m_iCurRec < 0) 
								{
									ClearAll();
									UIVehicleGroupList vehGrpListForm = new UIVehicleGroupList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
									return;
								}
								else
								{
									Show(ref m_dsVehGrpDetails, m_iCurRec);	
									m_appWindow.Globals.VehicleGrpID= m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
									m_VehGrpVO.VehGrpID=m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec]["kf_group_id"].ToString();
								}						
							}
						}
						//Shows the current record on the screen
						Show(ref m_dsVehGrpDetails, m_iCurRec);
						//Time Stamp
						FetchNewTimeStamp();
						{
							// Show has already filled both vehicle datasets; they are refilled
							// here for the group ID as it stands after any fallback above.
							int iRetVal = m_VehGrpDetailsBO.FillAvailableVehiclesList(ref AvailableVehs,m_appWindow.Globals.VehicleGrpID);
							iRetVal = m_VehGrpDetailsBO.FillAssignedVehiclesList(ref AssignedVehs,m_appWindow.Globals.VehicleGrpID);
						}
						// Writes the baselines set by Show back into the text boxes and rebinds
						// both lists to the refilled tables.
						LoadScreenValues();
						// disable all the controls to avoid any update made to the db in this case
						DisableAll();
						// These button states match the DoubleClick case of SetButtons, but are
						// set directly here before the mode string changes.
						cmdFstRec.Enabled = true;
						cmdPrevRec.Enabled = true;
						cmdNextRec.Enabled = true;
						cmdLastRec.Enabled = true;
						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;
						cmdSave.Enabled = false;
						cmdClear.Enabled = false;
						//Current action is Double Click because Modify is cancelled
						m_appWindow.Globals.CurrentOperation = "DoubleClick";
						//To avoid the override of the selected item value
						lstAddedVehs.SelectedIndex=-1;
						lstAvailableVehs.SelectedIndex=-1;
						break;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdClearClick","UIVehicleGroupDetails");
			}
		}
		#endregion
		#region ShowButtons
		/// <summary>
		/// Shows the buttons based on the previous operation performed
		/// </summary>
		private void ShowButtons()
		{
			try
			{
				// Writes only a log entry, so an operation that SetButtons does not list leaves
				// every button as it was.
				Logger.GetInstance().Log("Function called to show the buttons based on the previous operation performed","ShowButtons","UIVehicleGroupDetails");
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"ShowButtons","UIVehicleGroupDetails");
			}
		}
		#endregion
		#region SetButtons
		/// <summary>
		/// Sets the buttons based on the current operation performed
		/// </summary>
		public void SetButtons()
		{
			try
			{
				Logger.GetInstance().Log("Inside Set buttons function, button clicked = " + m_appWindow.Globals.CurrentOperation,"SetButtons","UIVehicleGroupDetails");
				// Each case sets the full button state for one value of CurrentOperation; the
				// three read-only cases set identical states.
				switch (m_appWindow.Globals.CurrentOperation)
				{
					// Add mode enables the fields and clears them. SetAddRemButtons then disables
					// any move button whose source list is empty, and every record and action
					// button except Save and Clear is turned off.
					case "Add":
						EnableAll();
						//For the setting initally on Add/Modify screen control focus is set
						ClearAll();
						cmdAdd.Enabled = false;
						cmdModify.Enabled = false;
						cmdDelete.Enabled = false;
						cmdFstRec.Enabled = false;
						cmdPrevRec.Enabled = false;
						cmdNextRec.Enabled = false;
						cmdLastRec.Enabled = false;
						SetAddRemButtons();
						cmdClear.Enabled = true;
						cmdSave.Enabled = true;
						break;
					// Modify keeps the record's values and the record buttons, and blocks Add,
					// Delete and a second Modify until the edit is saved or cleared.
					case "Modify":
						EnableAll();
						cmdModify.Enabled = false;
						// The timestamp is read when editing starts, so the later update can
						// detect a change made by someone else in the meantime.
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
					// Read-only view: fields, lists and move buttons are off, while navigation,
					// Add, Modify and Delete are on.
					case "DoubleClick":
						DisableAll();
						cmdSave.Enabled = false;
						cmdClear.Enabled = false;
						cmdFstRec.Enabled = true;
						cmdPrevRec.Enabled = true;
						cmdNextRec.Enabled = true;
						cmdLastRec.Enabled = true;

						cmdAddAllVeh.Enabled = false;
						cmdAddVeh.Enabled = false;
						cmdRemAllVeh.Enabled = false;
						cmdRemVeh.Enabled = false;

						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;
						break;
					// After a successful insert the screen is read-only, in the same state as the
					// DoubleClick case.
					case "SaveOnAdd":
						DisableAll();
						cmdSave.Enabled = false;
						cmdClear.Enabled = false;
						cmdFstRec.Enabled = true;
						cmdPrevRec.Enabled = true;
						cmdNextRec.Enabled = true;
						cmdLastRec.Enabled = true;

						cmdAddAllVeh.Enabled = false;
						cmdAddVeh.Enabled = false;
						cmdRemAllVeh.Enabled = false;
						cmdRemVeh.Enabled = false;


						//In the save on add mode, you generally navigate to the page and click the edit button, hence kept enabled
						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;
						break;
					case "SaveOnModify":
						DisableAll();
						cmdSave.Enabled = false;
						cmdClear.Enabled = false;
						cmdFstRec.Enabled = true;
						cmdPrevRec.Enabled = true;
						cmdNextRec.Enabled = true;
						cmdLastRec.Enabled = true;

						cmdAddAllVeh.Enabled = false;
						cmdAddVeh.Enabled = false;
						cmdRemAllVeh.Enabled = false;
						cmdRemVeh.Enabled = false;

						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;
						break;
					// Any other value falls through to ShowButtons.
					default:
						ShowButtons();
						break;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"SetButtons","UIVehicleGroupDetails");
			}
		}
		#endregion
		
		#region SetToolTip
		/// <summary>
		/// Displays hint messages to the user
		/// </summary>
		private void SetToolTip()
		{
			try
			{
				Logger.GetInstance().Log("Setting the ToolTip","SetToolTip","UIVehicleGroupDetails");
				// Tooltips are attached to the Back, record and action buttons only; the four move
				// buttons get none.
				m_toolTipVehGrpDetials.SetToolTip(cmdBack, ResourceHandler.GetValue("SiteDetails.cmdBackToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdFstRec, ResourceHandler.GetValue("SiteDetails.cmdFirstToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdPrevRec, ResourceHandler.GetValue("SiteDetails.cmdPreviousToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdNextRec, ResourceHandler.GetValue("SiteDetails.cmdNextToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdLastRec, ResourceHandler.GetValue("SiteDetails.cmdLastToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdAdd, ResourceHandler.GetValue("SiteDetails.cmdAddToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdDelete, ResourceHandler.GetValue("SiteDetails.cmdDeleteToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdModify, ResourceHandler.GetValue("SiteDetails.cmdModifyToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdSave, ResourceHandler.GetValue("SiteDetails.cmdSaveToolTip", Globals.GetInstance().Culture));
				m_toolTipVehGrpDetials.SetToolTip(cmdClear, ResourceHandler.GetValue("SiteDetails.cmdClearToolTip", Globals.GetInstance().Culture));
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"SetToolTip","UIVehicleGroupDetails");
			}
		}
		#endregion
		#region CheckIfModifyDone
		/// <summary>
		/// Checks if modification has been done in the screen values when in modify mode
		/// </summary>
		private int CheckIfModifyDone()
		{
			try
			{
				Logger.GetInstance().Log("Checking if modification has been done on screen","CheckModifyDone","UIVehicleGroupDetails");
				// Counts as a change a trimmed code or description that differs from its baseline,
				// or any vehicle move. The string comparison is case-sensitive, so retyping "BUS"
				// as "bus" counts as a change.
				m_iChangesMade = 0;
				if(m_strCode != txtCode.Text.Trim() )
				{
					m_iChangesMade = 1;
				}
				else if(m_strDesc != txtDesc.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				else if(intLstBoxUpdated == 1)
				{
					m_iChangesMade = 1;
				}
				// Returns 1 for a change and 0 for none; the catch returns -1, which callers
				// testing for 1 treat as unchanged.
				return m_iChangesMade;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CheckIfModifyDone","UIVehicleGroupDetails");
				return -1;
			}
		}
		#endregion
		/// <summary>
		/// Empties the code and description baselines and the dirty flag, so that a new entry is
		/// compared against nothing and any code typed can count as new in the duplicate check.
		/// </summary>
		private void InitForAddChanges()
		{
			try
			{
				Logger.GetInstance().Log("Initialising for additioon changes","InitForAddChanges","UIVehicleGroupDetails");
				m_strCode = "";
				m_strDesc = "";
				m_bDirty = false;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"InitForAddChanges","UIVehicleGroupList");
			}
		}

		#region Show
		/// <summary>
		/// Shows the record in the controls
		/// </summary>
		public void Show(ref DataSet indsVehGrp, int m_index)
		{
			try
			{
				Logger.GetInstance().Log("Inside the show function","Show","UIVehicleGroupDetails");

				// The dataset and index passed in become the screen's current list and row, so
				// later navigation and deletes work on this same dataset.
				m_dsVehGrpDetails = indsVehGrp;
				m_iCurRec = m_index;
				// Code and Description are found by column name and skipped if absent; the group
				// ID further down is read by position 2 instead.
				dCol = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["Code"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtCode.Text = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					// The code baseline is kept in invariant upper case for the duplicate check in
					// CmdSaveClick, while the text box shows the stored value as is.
					m_strCode = txtCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture);
				}
				dCol = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["Description"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtDesc.Text = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strDesc = txtDesc.Text.Trim();
				}
				// Updating the global group ID here is what makes the vehicle list fills and every
				// later timestamp fetch refer to this row.
				m_appWindow.Globals.VehicleGrpID = m_dsVehGrpDetails.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[m_iCurRec].ItemArray[2].ToString();
				// Both vehicle datasets are refilled for this group before the lists are bound to
				// them.
				int iStatus = m_VehGrpDetailsBO.FillAvailableVehiclesList(ref AvailableVehs,m_appWindow.Globals.VehicleGrpID);
				iStatus = m_VehGrpDetailsBO.FillAssignedVehiclesList(ref AssignedVehs,m_appWindow.Globals.VehicleGrpID);

				lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAvailableVehs.DisplayMember = "RegNo";
				lstAvailableVehs.ValueMember = "Code";

				lstAddedVehs.DataSource =AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAddedVehs.DisplayMember = "RegNo";
				lstAddedVehs.ValueMember = "Code";

				// In an editing mode the move buttons follow the list counts and the first items
				// are selected. In DoubleClick or SaveOnModify the timestamp is fetched and both
				// selections are cleared.
				if(	m_appWindow.Globals.CurrentOperation!="DoubleClick" && m_appWindow.Globals.CurrentOperation!="SaveOnModify")
				{
					SetAddRemButtons();
					if(lstAddedVehs.Items.Count>0)
					{
						lstAddedVehs.SelectedIndex=0;
					}
					if(lstAvailableVehs.Items.Count>0)
					{
						lstAvailableVehs.SelectedIndex=0;
					}
				}
				else
				{
					//TO fetch the new time stamp
					FetchNewTimeStamp();	
					// Leaving nothing selected in read-only mode means a stray selection event
					// cannot change the displayed values.
					lstAddedVehs.SelectedIndex=-1;
					lstAvailableVehs.SelectedIndex=-1;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"Show","UIVehicleGroupDetails");
			}
		}

		#endregion
		#region SetAddRemButtons
		private void SetAddRemButtons()
		{
			// Each pair of move buttons is enabled only when its source list has items. With 0
			// assigned and 5 available, the remove buttons are off and the add buttons are on.
			if(lstAddedVehs.Items.Count==0)
			{
				cmdRemAllVeh.Enabled=false;
				cmdRemVeh.Enabled=false;
			}
			else
			{
				cmdRemAllVeh.Enabled=true;
				cmdRemVeh.Enabled=true;
			}

			if(lstAvailableVehs.Items.Count==0)
			{
				cmdAddAllVeh.Enabled=false;
				cmdAddVeh.Enabled=false;
			}
			else
			{
				cmdAddAllVeh.Enabled=true;
				cmdAddVeh.Enabled=true;
			}
			// Both selections are cleared on every call, so callers that want a selection set
			// SelectedIndex again afterwards.
			lstAvailableVehs.SelectedIndex=-1;
			lstAddedVehs.SelectedIndex=-1;
		}
		#endregion
		#region Clear All

		/// <summary>
		/// Clears the entries in the controls for addition of record
		/// </summary>

		public void ClearAll()
		{
			try
			{
				// sets all the controls clear
				Logger.GetInstance().Log("Function called to clear all entries","ClearAll","UIVehicleGroupDetails");
				// Clears the unsaved entry: empties both text boxes and the assigned list, and
				// reloads the available vehicles for group "0".
				txtDesc.Text = "";
				txtCode.Text = "";

				// The assigned table is emptied only if it already exists, so the first Add on a
				// fresh screen does not fail on a missing table.
				if(AssignedVehs.Tables.Count>0)
				{
					AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Clear();
					AssignedVehs.AcceptChanges();
					lstAddedVehs.DataSource=AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
					lstAddedVehs.DisplayMember = "RegNo";
					lstAddedVehs.ValueMember = "Code";
				}
			
				// "0" is the same ID CmdSaveClick gives a group that has not been saved yet.
				m_VehGrpDetailsBO.FillAvailableVehiclesList(ref AvailableVehs,"0");
				lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAvailableVehs.DisplayMember = "RegNo";
				lstAvailableVehs.ValueMember = "Code";

				// Button state follows the new counts: remove buttons off for the empty assigned
				// list, add buttons on if any vehicle is available.
				SetAddRemButtons();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"ClearAll","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region CheckForChanges

		/// <summary>
		/// Checks whether any changes have been made to the entries
		/// </summary>

		public int CheckForChanges()
		{
			try
			{
				Logger.GetInstance().Log("Function called to check if any changes have been made to the entries","CheckForChanges","UIVehicleGroupDetails");
				m_iChangesMade = 0;
				Logger.GetInstance().Log("Checking if any changes have been made","CheckForChanges","UIVehicleGroupDetails");
				// Any untrimmed text counts as a change, so a code box holding only a space
				// returns 1 even though the save would reject it as empty.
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
				// Returns 1 or 0; the -1 from the catch is non-zero, which the Add-mode callers
				// treat as a change.
				return m_iChangesMade;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"CheckForChanges","UIVehicleGroupDetails");
				return -1;
			}
		}
		#endregion
		#region Enable All
		/// <summary>
		/// Makes the controls editable to update the values in the controls
		/// </summary>
		public void EnableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to enable all controls","EnableAll","UIVehicleGroupDetails");
				// Turns every move button on regardless of list contents. Callers that need the
				// count-based state call SetAddRemButtons afterwards, which CmdModifyClick does
				// not.
				txtDesc.Enabled=true;
				txtCode.Enabled=true;
				cmdAddVeh.Enabled=true;
				cmdAddAllVeh.Enabled=true;
				cmdRemVeh.Enabled=true;
				cmdRemAllVeh.Enabled=true;
				lstAddedVehs.Enabled=true;
				lstAvailableVehs.Enabled=true;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"EnableAll","UIVehicleGroupDetails");
			}
		}
		#endregion
		#region SaveScreenValues
		///<summary>
		///Save the values in the controls on the form
		///</summary>
		
		private void SaveScreenValues()
		{
			try
			{
				Logger.GetInstance().Log("Function called to save the screen values in the variables","SaveScreenValues","UIVehicleGroupDetails");
				// Records the untrimmed code in invariant upper case and the untrimmed description
				// as the new baseline, and clears the dirty flag.
				m_strCode = txtCode.Text.ToUpper(CultureInfo.InvariantCulture);
				m_strDesc = txtDesc.Text;
				m_bDirty = false;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"SaveScreenValues","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region LoadScreenValues
		///<summary>
		///Loads the current record in the controls on the form
		///</summary>
		
		private void LoadScreenValues()
		{
			try
			{
				Logger.GetInstance().Log("Function called to save the screen values in the variables","LoadScreenValues","UIVehicleGroupDetails");
				// Restores the text boxes from the stored baselines; the code is shown in upper
				// case because the baseline is stored that way.
				txtDesc.Text = m_strDesc;
				txtCode.Text = m_strCode.ToUpper(CultureInfo.InvariantCulture);

				// Rebinds both lists to the current tables of the two vehicle datasets, which
				// CmdClearClick refilled just before calling this.
				lstAvailableVehs.DataSource=AvailableVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAvailableVehs.DisplayMember = "RegNo";
				lstAvailableVehs.ValueMember = "Code";

				lstAddedVehs.DataSource =AssignedVehs.Tables["KT_VEHICLE_CONFIG_GROUP"];
				lstAddedVehs.DisplayMember = "RegNo";
				lstAddedVehs.ValueMember = "Code";
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"LoadScreenValues","UIVehicleGroupDetails");
			}
		}
		#endregion

		#region DisableAll

		/// <summary>
		/// Method to disable to the controls on the screen
		/// </summary>
	
		public void DisableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to disable all controls","DisableAll","UIVehicleGroupDetails");
				// Locks only the fields, lists and move buttons; callers set the record and action
				// buttons themselves.
				txtCode.Enabled = false;
				txtDesc.Enabled = false;
				lstAddedVehs.Enabled = false;
				lstAvailableVehs.Enabled = false;
				cmdAddVeh.Enabled = false;
				cmdAddAllVeh.Enabled = false;
				cmdRemVeh.Enabled = false;
				cmdRemAllVeh.Enabled = false;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"DisableAll","UIVehicleGroupDetails");
			}
		}
		#endregion
		/// <summary>
		/// Writes a log entry and nothing else.
		/// </summary>
		public void DisableColumns()
		{
			try
			{
				Logger.GetInstance().Log("Disabling extra columns that have been queried","DisableColumns","UIVehicleGroupDetails");
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message,"DisableColumns","UIVehicleGroupDetails");
			}
		}
		#region Dispose
		/// <summary>
		/// Clean up the components used in this module
		/// </summary>
	
		protected override void Dispose( bool disposing )
		{
			// Disposes the component container when disposing is true and the container exists,
			// then lets Form.Dispose release the form's remaining resources.
			if( disposing )
			{
				if(components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UIVehicleGroupDetails";
			this.Text = "UIVehicleGroupDetails";
			this.Load += new System.EventHandler(this.UIVehicleGroupDetails_Load);

		}

		private void UIVehicleGroupDetails_Load(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Static, so one dirty flag is shared by every instance of this screen. ReceiveCallback
		/// sets it, and InitForAddChanges and SaveScreenValues clear it.
		/// </summary>
		private static bool m_bDirty = false;
	}
}
