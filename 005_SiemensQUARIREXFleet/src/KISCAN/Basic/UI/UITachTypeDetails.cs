/*
 * Runs a master-data screen for tachograph types with a name and eleven integer fields, grouped
 * into distance, consumption and mode boxes, plus navigation, add, modify, save, delete and clear
 * buttons. The constructor builds the controls and then moves them into panels owned by the main
 * window, so the screen lives inside those panels rather than in this form. Rows come from the
 * KT_TACHOGRAPH_TYPES table, which BOSettings.GetTachographTypeList fills, and m_iCurRec indexes
 * the row on display. The shared Globals.CurrentOperation string ("Add", "Modify", "DoubleClick",
 * "SaveOnAdd", "SaveOnModify") decides which buttons are enabled and how save, clear, back and
 * navigation behave. Snapshot fields hold the last loaded or saved values and are compared with
 * the text boxes to detect unsaved edits, while a per-record timestamp read through DBSettings
 * backs the concurrency outcomes of update and delete.
 */
#region Using statements
using System;
using System.Windows;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This class is the UI form for Tach Type Details. In TISOffice, this is a main part of master data handling menu
    /// </summary>
	public class UITachTypeDetails : Form
	{
		#region Private Variable Declarations 
		/// <summary>
		/// Holding panel for the three group boxes while they are built. WinForms lets a control
		/// have only one parent, so when the constructor later adds the group boxes to
		/// inPanelContent they leave this panel.
		/// </summary>
		private Panel pnlContent;
        /// <summary>
        /// The three group boxes are public, while the text boxes and labels inside them stay
        /// private; each box gets its caption from a resource key for the current culture.
        /// </summary>
        public GroupBox grpbxDistTrack;
        public GroupBox grpbxConsTrack;
		private TextBox txtName;
		private Label lblName;
		private TextBox txtMinDist;
		private Label lblMinDist;
		private TextBox txtMaxDist;
		private Label lblMaxDist;
		private TextBox txtMinCons;
		private Label lblMinCons;
		private TextBox txtMaxCons;
		private Label lblMaxCons;
		private TextBox txtConsumption;
		private Label lblConsumption;
        public GroupBox grpbxModesTrack;
		private TextBox txtMinMode;
		private Label lblMinMode;
		private TextBox txtMaxMode;
		private Label lblMaxMode;
		private TextBox txtDriving;
		private Label lblDriving;
		private TextBox txtActive;
		private Label lblActive;
		private TextBox txtPassive;
		private Label lblPassive;
		private TextBox txtRest;
		private Label lblRest;
		/// <summary>
		/// Temporary parent for the ten buttons; the constructor moves every one of them into the
		/// main window's navigation panel.
		/// </summary>
		private Panel pnlBtns;
		private Button cmdDelete;
		private Button cmdLastRec;
		private Button cmdNextRec;
		private Button cmdPrevRec;
		private Button cmdFstRec;
		private Button cmdClear;
		private Button cmdSave;
		private Button cmdModify;
		private Button cmdAdd;
		private Button cmdBack;
		/// <summary>
		/// Grey strip at the top of the form; nothing is added to it.
		/// </summary>
		private Panel pnlCommon;
		/// <summary>
		/// Starts as a fresh MainWindow so the constructor can read Globals.IconLocation for the
		/// button images before the real window is assigned; the constructor replaces it with the
		/// window it is given once the controls are built.
		/// </summary>
		private MainWindow m_appWindow = new MainWindow();
		/// <summary>
		/// Zero-based index of the row shown from KT_TACHOGRAPH_TYPES. Show, the four navigation
		/// handlers, GetDSSaveOnAdd and the delete and concurrency paths all set it, and it can
		/// become -1 when a table ends up empty.
		/// </summary>
		private int m_iCurRec = 0;
		/// <summary>
		/// Set to 0 by every failed validation in CmdSaveClick and to 1 once all checks pass.
		/// </summary>
		private int m_iSaveNow = 0;
		/// <summary>
		/// 0 while an Add or Modify has not been stored yet, and 1 after a successful save or after
		/// the save finds the record deleted. While it is 1, Back and navigation skip the
		/// unsaved-changes prompt and CmdSaveClick skips building and sending the record.
		/// </summary>
		private int m_iPageSaved = 0;
		/// <summary>
		/// Returned to the main window by ResultedCallback; CmdSaveClick clears it on entry and
		/// sets it only after a store succeeds.
		/// </summary>
		private bool m_bResult = false;
		/// <summary>
		/// Result holder shared by CheckForChanges and CheckIfModifyDone: 1 for a change and 0 for
		/// none.
		/// </summary>
		private int m_iChangesMade =0;
		/// <summary>
		/// Static, so one value is shared by every instance of this screen. ReceiveCallback sets
		/// it, and InitForAddChanges and SaveScreenValues clear it.
		/// </summary>
		private static bool m_bDirty = false;
		/// <summary>
		/// References to the main window's content, navigation and country panels, kept so that
		/// returning to the list can hand the same panels to UITachType.
		/// </summary>
		public Panel m_panelContent;
		public Panel m_panelContentNavBar;
		public Panel m_panelCountryIdentifier;
		/// <summary>
		/// Scratch column and ordinal reused by Show and GetDSSaveOnAdd to read a cell by column
		/// name.
		/// </summary>
		DataColumn dCol;
		long dColIndex;
		/// <summary>
		/// Snapshot of the record as last loaded or saved, which CheckIfModifyDone uses as its
		/// baseline. Show and SaveScreenValues fill it, InitForAddChanges resets it to blank and
		/// zero, and LoadScreenValues writes it back into the boxes.
		/// </summary>
		private string m_strName = "";
		private int m_iMinDist    = 0;
		private int m_iMaxDist    = 0;
		private int m_iMinCons    = 0;
		private int m_iMaxCons    = 0;
		private int m_iConsumption= 0;
		private int m_iMinMode    = 0;
		private int m_iMaxMode    = 0;
		private int m_iDriving    = 0;
		private int m_iActive     = 0;
		private int m_iPassive    = 0;
		private int m_iRest       = 0;
		/// <summary>
		/// Read by Back and by the navigation handlers after they start a save; only the two
		/// success branches of CmdSaveClick set it to true.
		/// </summary>
		private bool m_bSaveSuccess = false;
		/// <summary>
		/// Business object used for loading the list and for saving, updating and deleting
		/// tachograph types.
		/// </summary>
		private BOSettings m_TachTypeDetailsBO;
		/// <summary>
		/// Holds the values sent in the last save. CmdSaveClick creates a new one for each save
		/// that passes validation, and the add and concurrency paths write the record code back
		/// into it.
		/// </summary>
		private VOTachographType m_TachTypeVO;
		/// <summary>
		/// Current copy of the tachograph type list. Show replaces this reference with whatever
		/// dataset it is given, and each navigation step reloads it before showing a row.
		/// </summary>
		private DataSet m_dsTCOTypeDetails   = null;
		private DataSet m_dsAssignTachograph = null;

		#endregion

        /// <summary>
        /// Component designer variable
        /// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor for Tachograph Type Details UI. It initializes all variables and components
        /// </summary>
        /// <param name="inAppWindow"></param>
        /// <param name="inPanelContent"></param>
        /// <param name="inPanelContentNavigation"></param>
        /// <param name="inPanelCountryIdentifier"></param>
        public UITachTypeDetails(MainWindow inAppWindow,ref Panel inPanelContent,ref Panel inPanelContentNavigation,ref Panel inPanelCountryIdentifier)
		{
		    // The callbacks are registered on the window passed in. ReceiveCallback lets a menu
		    // change ask whether to save, and ResultedCallback reports whether the last save
		    // succeeded.
		    inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
		    inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);
			// The business object and datasets exist before any control is built; no rows are
			// loaded here, so the list comes later from Show or a navigation step.
			m_TachTypeDetailsBO        = new BOSettings();
			m_dsTCOTypeDetails         = new DataSet();
			m_dsAssignTachograph       = new DataSet();
			// The controls are created one by one and laid out explicitly further down. The
			// SuspendLayout calls that follow hold back layout passes until the matching
			// ResumeLayout calls.
			pnlContent = new System.Windows.Forms.Panel();
			this.grpbxConsTrack = new System.Windows.Forms.GroupBox();
			this.grpbxDistTrack = new System.Windows.Forms.GroupBox();
			this.grpbxModesTrack = new System.Windows.Forms.GroupBox();
			this.txtActive = new System.Windows.Forms.TextBox();
			this.txtConsumption = new System.Windows.Forms.TextBox();
			this.txtDriving = new System.Windows.Forms.TextBox();
			this.txtMaxCons = new System.Windows.Forms.TextBox();
			this.txtMaxDist = new System.Windows.Forms.TextBox();
			this.txtMaxMode = new System.Windows.Forms.TextBox();
			this.txtMinCons = new System.Windows.Forms.TextBox();
			this.txtMinDist = new System.Windows.Forms.TextBox();
			this.txtMinMode = new System.Windows.Forms.TextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtPassive = new System.Windows.Forms.TextBox();
			this.txtRest = new System.Windows.Forms.TextBox();
			this.lblActive = new System.Windows.Forms.Label();
			this.lblConsumption = new System.Windows.Forms.Label();
			this.lblDriving = new System.Windows.Forms.Label();
			this.lblMaxCons = new System.Windows.Forms.Label();
			this.lblMaxDist = new System.Windows.Forms.Label();
			this.lblMaxMode = new System.Windows.Forms.Label();
			this.lblMinCons = new System.Windows.Forms.Label();
			this.lblMinDist = new System.Windows.Forms.Label();
			this.lblMinMode = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblPassive = new System.Windows.Forms.Label();
			this.lblRest = new System.Windows.Forms.Label();
			pnlBtns = new System.Windows.Forms.Panel();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.cmdLastRec = new System.Windows.Forms.Button();
			this.cmdNextRec = new System.Windows.Forms.Button();
			this.cmdPrevRec = new System.Windows.Forms.Button();
			this.cmdFstRec = new System.Windows.Forms.Button();
			this.cmdClear = new System.Windows.Forms.Button();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdModify = new System.Windows.Forms.Button();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.pnlCommon = new System.Windows.Forms.Panel();
			pnlContent.SuspendLayout();
			this.grpbxConsTrack.SuspendLayout();
			this.grpbxDistTrack.SuspendLayout();
			this.grpbxModesTrack.SuspendLayout();
			pnlBtns.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContent
			// 
			pnlContent.Controls.Add(this.grpbxConsTrack);
			// Only the group boxes go in here; the name box and its label are added straight to
			// the main window's content panel later.
			pnlContent.Controls.Add(this.grpbxDistTrack);
			pnlContent.Controls.Add(this.grpbxModesTrack);
			pnlContent.Location = new System.Drawing.Point(0, 144);
			pnlContent.Name = "pnlContent";
			pnlContent.Size = new System.Drawing.Size(912, 464);
			pnlContent.TabIndex = 6;
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(150, 25);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(225, 20);
			this.txtName.TabIndex = 0;
			this.txtName.Text = "";
            // The name is limited to 50 typed characters, and each numeric box below to 4.
            // MaxLength only limits typing, so text set by Show is not cut.
            this.txtName.MaxLength = 50; 
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblName.Location = new System.Drawing.Point(25, 25);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(150, 23);
            // The leading asterisk marks the field as mandatory, which matches CmdSaveClick
            // rejecting an empty value for every box.
            this.lblName.Text = "*" + ResourceHandler.GetValue("TachographType.Name", Globals.GetInstance().Culture) + ":";
			// 
			// grpbxDistTrack
			// 
			this.grpbxDistTrack.Controls.Add(this.txtMinDist);
			// Inside each group box labels sit at x 25 and text boxes at x 150, with one row per
			// field.
			this.grpbxDistTrack.Controls.Add(this.lblMinDist);
			this.grpbxDistTrack.Controls.Add(this.txtMaxDist);
			this.grpbxDistTrack.Controls.Add(this.lblMaxDist);
			// The distance group sits at the top left, the consumption group below it at y 220,
			// and the modes group to their right at x 400.
			this.grpbxDistTrack.Location = new System.Drawing.Point(25, 75);
			this.grpbxDistTrack.Name = "grpbxDistTrack";
			this.grpbxDistTrack.Size = new System.Drawing.Size(350, 120);
			this.grpbxDistTrack.TabIndex = 1;
			this.grpbxDistTrack.TabStop = false;
			this.grpbxDistTrack.Text = ResourceHandler.GetValue("TachographTypeDetails.DistTrack",Globals.GetInstance().Culture); 
			// 
			// txtMinDist
			// 
			this.txtMinDist.Location = new System.Drawing.Point(150, 25);
			this.txtMinDist.Name = "txtMinDist";
			this.txtMinDist.Size = new System.Drawing.Size(152, 20);
			this.txtMinDist.TabIndex = 2;
			this.txtMinDist.Text = "";
            // With four characters at most, a digit-only entry tops out at 9999, which stays well
            // inside the range Convert.ToInt32 accepts in the save checks.
            this.txtMinDist.MaxLength = 4; 
			// 
			// lblMinDist
			// 
			this.lblMinDist.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMinDist.Location = new System.Drawing.Point(25, 25);
			this.lblMinDist.Name = "lblMinDist";
            this.lblMinDist.Size = new System.Drawing.Size(100, 23);
            this.lblMinDist.Text = "*" + ResourceHandler.GetValue("TachographType.MinDist", Globals.GetInstance().Culture) + ":";
			// 
			// txtMaxDist
			// 
			this.txtMaxDist.Location = new System.Drawing.Point(150, 75);
			this.txtMaxDist.Name = "txtMaxDist";
			this.txtMaxDist.Size = new System.Drawing.Size(152, 20);
			this.txtMaxDist.TabIndex = 3;
			this.txtMaxDist.Text = "";
			this.txtMaxDist.MaxLength = 4; 
			// 
			// lblMaxDist
			// 
			this.lblMaxDist.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMaxDist.Location = new System.Drawing.Point(25, 75);
			this.lblMaxDist.Name = "lblMaxDist";
            this.lblMaxDist.Size = new System.Drawing.Size(100, 23);
            this.lblMaxDist.Text = "*" + ResourceHandler.GetValue("TachographType.MaxJDist", Globals.GetInstance().Culture) + ":";
			// 
			// grpbxConsTrack
			// 
			this.grpbxConsTrack.Controls.Add(this.txtMinCons);
			this.grpbxConsTrack.Controls.Add(this.lblMinCons);
			this.grpbxConsTrack.Controls.Add(this.txtMaxCons);
			this.grpbxConsTrack.Controls.Add(this.lblMaxCons);
			this.grpbxConsTrack.Controls.Add(this.txtConsumption);
			this.grpbxConsTrack.Controls.Add(this.lblConsumption);
			this.grpbxConsTrack.Location = new System.Drawing.Point(25, 220);
			this.grpbxConsTrack.Name = "grpbxConsTrack";
			this.grpbxConsTrack.Size = new System.Drawing.Size(350, 170);
			this.grpbxConsTrack.TabIndex = 4;
			this.grpbxConsTrack.TabStop = false;
			this.grpbxConsTrack.Text = ResourceHandler.GetValue("TachographTypeDetails.ConsTrack",Globals.GetInstance().Culture);
			// 
			// txtMinCons
			// 
			this.txtMinCons.Location = new System.Drawing.Point(150, 25);
			this.txtMinCons.Name = "txtMinCons";
			this.txtMinCons.Size = new System.Drawing.Size(152, 20);
			this.txtMinCons.TabIndex = 5;
			this.txtMinCons.Text = "";
			this.txtMinCons.MaxLength = 4; 
			// 
			// lblMinCons
			// 
			this.lblMinCons.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMinCons.Location = new System.Drawing.Point(25, 25);
			this.lblMinCons.Name = "lblMinCons";
            this.lblMinCons.Size = new System.Drawing.Size(120, 23);
            this.lblMinCons.Text = "*" + ResourceHandler.GetValue("TachographType.MinCons", Globals.GetInstance().Culture) + ":";
			// 
			// txtMaxCons
			// 
			this.txtMaxCons.Location = new System.Drawing.Point(150, 75);
			this.txtMaxCons.Name = "txtMaxCons";
			this.txtMaxCons.Size = new System.Drawing.Size(152, 20);
			this.txtMaxCons.TabIndex = 6;
			this.txtMaxCons.Text = "";
			this.txtMaxCons.MaxLength = 4; 
			// 
			// lblMaxCons
			// 
			this.lblMaxCons.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMaxCons.Location = new System.Drawing.Point(25, 75);
			this.lblMaxCons.Name = "lblMaxCons";
            this.lblMaxCons.Size = new System.Drawing.Size(120, 23);
            this.lblMaxCons.Text = "*" + ResourceHandler.GetValue("TachographType.MaxCons", Globals.GetInstance().Culture) + ":";
			// 
			// txtConsumption
			// 
			this.txtConsumption.Location = new System.Drawing.Point(150, 125);
			this.txtConsumption.Name = "txtConsumption";
			this.txtConsumption.Size = new System.Drawing.Size(152, 20);
			this.txtConsumption.TabIndex = 7;
			this.txtConsumption.Text = "";
			this.txtConsumption.MaxLength = 4; 
			// 
			// lblConsumption
			// 
			this.lblConsumption.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblConsumption.Location = new System.Drawing.Point(25, 125);
			this.lblConsumption.Name = "lblConsumption";
            this.lblConsumption.Size = new System.Drawing.Size(150, 23);
            this.lblConsumption.Text = "*" + ResourceHandler.GetValue("TachographType.Cons", Globals.GetInstance().Culture) + ":";
			// 
			// grpbxModesTrack
			// 
			this.grpbxModesTrack.Controls.Add(this.txtMinMode);
			// The modes group holds six fields: the min/max pair checked for order on save, plus
			// driving, active, passive and rest, which are only checked for being present and
			// numeric.
			this.grpbxModesTrack.Controls.Add(this.lblMinMode);
			this.grpbxModesTrack.Controls.Add(this.txtMaxMode);
			this.grpbxModesTrack.Controls.Add(this.lblMaxMode);
			this.grpbxModesTrack.Controls.Add(this.txtDriving);
			this.grpbxModesTrack.Controls.Add(this.lblDriving);
			this.grpbxModesTrack.Controls.Add(this.txtActive);
			this.grpbxModesTrack.Controls.Add(this.lblActive);
			this.grpbxModesTrack.Controls.Add(this.txtPassive);
			this.grpbxModesTrack.Controls.Add(this.lblPassive);
			this.grpbxModesTrack.Controls.Add(this.txtRest);
			this.grpbxModesTrack.Controls.Add(this.lblRest);
			this.grpbxModesTrack.Location = new System.Drawing.Point(400, 75);
			this.grpbxModesTrack.Name = "grpbxModesTrack";
			this.grpbxModesTrack.Size = new System.Drawing.Size(340, 314);
			this.grpbxModesTrack.TabIndex = 8;
			this.grpbxModesTrack.TabStop = false;
			this.grpbxModesTrack.Text = ResourceHandler.GetValue("TachographTypeDetails.ModeTrack",Globals.GetInstance().Culture);
			// 
			// txtMinMode
			// 
			this.txtMinMode.Location = new System.Drawing.Point(150, 35);
			this.txtMinMode.Name = "txtMinMode";
			this.txtMinMode.Size = new System.Drawing.Size(152, 20);
			this.txtMinMode.TabIndex = 9;
			this.txtMinMode.Text = "";
			this.txtMinMode.MaxLength = 4; 
			// 
			// lblMinMode
			// 
			this.lblMinMode.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMinMode.Location = new System.Drawing.Point(25, 35);
			this.lblMinMode.Name = "lblMinMode";
            this.lblMinMode.Size = new System.Drawing.Size(100, 23);
            this.lblMinMode.Text = "*" + ResourceHandler.GetValue("TachographType.MinMode", Globals.GetInstance().Culture) + ":";
			// 
			// txtMaxMode
			// 
			this.txtMaxMode.Location = new System.Drawing.Point(150, 80);
			this.txtMaxMode.Name = "txtMaxMode";
			this.txtMaxMode.Size = new System.Drawing.Size(152, 20);
			this.txtMaxMode.TabIndex = 10;
			this.txtMaxMode.Text = "";
			this.txtMaxMode.MaxLength = 4; 
			// 
			// lblMaxMode
			// 
			this.lblMaxMode.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMaxMode.Location = new System.Drawing.Point(25, 80);
			this.lblMaxMode.Name = "lblMaxMode";
            this.lblMaxMode.Size = new System.Drawing.Size(100, 23);
            this.lblMaxMode.Text = "*" + ResourceHandler.GetValue("TachographType.MaxMode", Globals.GetInstance().Culture) + ":";
			// 
			// txtDriving
			// 
			this.txtDriving.Location = new System.Drawing.Point(150, 125);
			this.txtDriving.Name = "txtDriving";
			this.txtDriving.Size = new System.Drawing.Size(152, 20);
			this.txtDriving.TabIndex = 11;
			this.txtDriving.Text = "";
			this.txtDriving.MaxLength = 4; 
			// 
			// lblDriving
			// 
			this.lblDriving.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDriving.Location = new System.Drawing.Point(25, 125);
			this.lblDriving.Name = "lblDriving";
            this.lblDriving.Size = new System.Drawing.Size(100, 23);
            this.lblDriving.Text = "*" + ResourceHandler.GetValue("TachographType.Driving", Globals.GetInstance().Culture) + ":";
			// 
			// txtActive
			// 
			this.txtActive.Location = new System.Drawing.Point(150, 170);
			this.txtActive.Name = "txtActive";
			this.txtActive.Size = new System.Drawing.Size(152, 20);
			this.txtActive.TabIndex = 12;
			this.txtActive.Text = "";
			this.txtActive.MaxLength = 4; 
			// 
			// lblActive
			// 
			this.lblActive.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblActive.Location = new System.Drawing.Point(25, 170);
			this.lblActive.Name = "lblActive";
            this.lblActive.Size = new System.Drawing.Size(100, 23);
            this.lblActive.Text = "*" + ResourceHandler.GetValue("TachographType.Active", Globals.GetInstance().Culture) + ":";
			// 
			// txtPassive
			// 
			this.txtPassive.Location = new System.Drawing.Point(150, 215);
			this.txtPassive.Name = "txtPassive";
			this.txtPassive.Size = new System.Drawing.Size(152, 20);
			this.txtPassive.TabIndex = 13;
			this.txtPassive.Text = "";
			this.txtPassive.MaxLength = 4; 
			// 
			// lblPassive
			// 
			this.lblPassive.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPassive.Location = new System.Drawing.Point(25, 215);
			this.lblPassive.Name = "lblPassive";
            this.lblPassive.Size = new System.Drawing.Size(100, 23);
            this.lblPassive.Text = "*" + ResourceHandler.GetValue("TachographType.Passive", Globals.GetInstance().Culture) + ":";
			// 
			// txtRest
			// 
			this.txtRest.Location = new System.Drawing.Point(150, 260);
			this.txtRest.Name = "txtRest";
			this.txtRest.Size = new System.Drawing.Size(152, 20);
			this.txtRest.TabIndex = 14;
			this.txtRest.Text = "";
			this.txtRest.MaxLength = 4; 
			// 
			// lblRest
			// 
			this.lblRest.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRest.Location = new System.Drawing.Point(25, 260);
			this.lblRest.Name = "lblDriving";
            this.lblRest.Size = new System.Drawing.Size(100, 23);
            this.lblRest.Text = "*" + ResourceHandler.GetValue("TachographType.Rest", Globals.GetInstance().Culture) + ":";
			// 
			// pnlBtns
			// 
			pnlBtns.BackColor = System.Drawing.SystemColors.ControlDark;
			pnlBtns.Controls.Add(this.cmdDelete);
			pnlBtns.Controls.Add(this.cmdLastRec);
			pnlBtns.Controls.Add(this.cmdNextRec);
			pnlBtns.Controls.Add(this.cmdPrevRec);
			pnlBtns.Controls.Add(this.cmdFstRec);
			pnlBtns.Controls.Add(this.cmdClear);
			pnlBtns.Controls.Add(this.cmdSave);
			pnlBtns.Controls.Add(this.cmdModify);
			pnlBtns.Controls.Add(this.cmdAdd);
			pnlBtns.Controls.Add(this.cmdBack);
			pnlBtns.Location = new System.Drawing.Point(0, 48);
			pnlBtns.Name = "pnlBtns";
			pnlBtns.Size = new System.Drawing.Size(912, 96);
			pnlBtns.TabIndex = 15;
			// 
			// cmdDelete
			// 
			this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Images load from IconLocation plus a fixed file name. The Bitmap constructor throws
			// if the file cannot be opened, and the constructor has no try block, so that
			// exception reaches the code creating this screen.
			this.cmdDelete.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "delete.jpg");
			this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdDelete.Location = new System.Drawing.Point(291, 8);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(75, 40);
			this.cmdDelete.TabIndex = 22;
			// Button captions reuse resource keys from the DriverDetails group, so a change to
			// those texts shows on this screen too.
			this.cmdDelete.Text = ResourceHandler.GetValue("DriverDetails.Delete",Globals.GetInstance().Culture);
			this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdDelete.TextAlign= System.Drawing.ContentAlignment.BottomCenter;
			this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
			// 
			// cmdLastRec
			// 
			this.cmdLastRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// The four record navigation buttons are 32 pixels wide and show only an image, with
			// no caption text.
			this.cmdLastRec.Location = new System.Drawing.Point(176, 8);
			this.cmdLastRec.Name = "cmdLastRec";
			this.cmdLastRec.Size = new System.Drawing.Size(32, 40);
			this.cmdLastRec.TabIndex = 20;
			this.cmdLastRec.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "lastrecord.jpg");
			this.cmdLastRec.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdLastRec.Click += new System.EventHandler(this.cmdLastClick);
			// 
			// cmdNextRec
			// 
			this.cmdNextRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdNextRec.Location = new System.Drawing.Point(144, 8);
			this.cmdNextRec.Name = "cmdNextRec";
			this.cmdNextRec.Size = new System.Drawing.Size(32, 40);
			this.cmdNextRec.TabIndex = 19;
			this.cmdNextRec.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "nextrecord.jpg");
			this.cmdNextRec.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdNextRec.Click += new System.EventHandler(this.CmdNextClick);
			// 
			// cmdPrevRec
			// 
			this.cmdPrevRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdPrevRec.Location = new System.Drawing.Point(112, 8);
			this.cmdPrevRec.Name = "cmdPrevRec";
			this.cmdPrevRec.Size = new System.Drawing.Size(32, 40);
			this.cmdPrevRec.TabIndex = 18;
			this.cmdPrevRec.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "previousrecord.jpg");
			this.cmdPrevRec.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdPrevRec.Click += new System.EventHandler(this.CmdPreviousClick);
			// 
			// cmdFstRec
			// 
			this.cmdFstRec.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdFstRec.Location = new System.Drawing.Point(80, 8);
			this.cmdFstRec.Name = "cmdFstRec";
			this.cmdFstRec.Size = new System.Drawing.Size(32, 40);
			this.cmdFstRec.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "firstrecord.jpg");
			this.cmdFstRec.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdFstRec.TabIndex = 17;
			this.cmdFstRec.Click += new System.EventHandler(this.CmdFirstClick);
			// 
			// cmdClear
			// 
			this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Clear and Save load .ico files through the Bitmap constructor, while Delete and the
			// navigation buttons use .jpg files.
			this.cmdClear.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "clear.ico");
			this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdClear.Location = new System.Drawing.Point(525, 8);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(75, 40);
			this.cmdClear.TabIndex = 25;
			this.cmdClear.Text = ResourceHandler.GetValue("DriverDetails.Clear",Globals.GetInstance().Culture);
			this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
			// 
			// cmdSave
			// 
			this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdSave.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "save.ico");
			this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdSave.Location = new System.Drawing.Point(447, 8);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 40);
			this.cmdSave.TabIndex = 24;
			this.cmdSave.Text = ResourceHandler.GetValue("DriverDetails.Save",Globals.GetInstance().Culture);
			this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdSave.Click += new System.EventHandler(this.CmdSaveClick);
			// 
			// cmdModify
			// 
			this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdModify.Location = new System.Drawing.Point(369, 8);
            this.cmdModify.Name = "cmdModify";
            this.cmdModify.Size = new System.Drawing.Size(75, 40);
			this.cmdModify.TabIndex = 23;
			this.cmdModify.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "modify.ico");
			this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdModify.Text = ResourceHandler.GetValue("DriverDetails.Modify",Globals.GetInstance().Culture);
			this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
			// 
			// cmdAdd
			// 
			this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdAdd.Location = new System.Drawing.Point(216, 8);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(72, 40);
			this.cmdAdd.TabIndex = 21;
			this.cmdAdd.Text = ResourceHandler.GetValue("DriverDetails.Add",Globals.GetInstance().Culture);
			this.cmdAdd.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "add.ico");
			this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
			// 
			// cmdBack
			// 
			this.cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdBack.Location = new System.Drawing.Point(4, 8);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(75, 40);
			this.cmdBack.TabIndex = 16;
			this.cmdBack.Image= new System.Drawing.Bitmap(m_appWindow.Globals.IconLocation + "ARW04LT.ICO");
			this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdBack.Click += new System.EventHandler(this.CmdBackClick);
			this.cmdBack.Text = ResourceHandler.GetValue("DriverDetails.Back",Globals.GetInstance().Culture); 
			this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// pnlCommon
			// 
			this.pnlCommon.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.pnlCommon.Location = new System.Drawing.Point(0, 0);
			this.pnlCommon.Name = "pnlCommon";
			this.pnlCommon.Size = new System.Drawing.Size(912, 48);
			this.pnlCommon.TabIndex = 4;
			// 
			// UITachTypeDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(944, 662);
			this.Controls.Add(pnlContent);
			this.Controls.Add(pnlBtns);
			this.Controls.Add(this.pnlCommon);
			this.Name = "UITCOTypeDetails";
			this.Text = "Form2";
			// ResumeLayout(false) lifts the suspension without forcing an immediate layout pass.
			pnlContent.ResumeLayout(false);
			this.grpbxConsTrack.ResumeLayout(false);
			this.grpbxDistTrack.ResumeLayout(false);
			this.grpbxModesTrack.ResumeLayout(false);
			pnlBtns.ResumeLayout(false);
			this.ResumeLayout(false);
			
			// From here on m_appWindow is the real main window, so CurrentOperation, TCOTypeID and
			// IconLocation are read from shared application state instead of the placeholder.
			m_appWindow = inAppWindow;

			//To Hide the Country Identifier
			m_panelContent = inPanelContent;
			// These references are needed to build UITachType on the way back, because that
			// constructor takes the same three panels by ref.
			m_panelContentNavBar = inPanelContentNavigation;
			m_panelCountryIdentifier = inPanelCountryIdentifier;
			// Emptying the country identifier panel leaves no country controls on screen while
			// this form is active.
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();							
			inPanelCountryIdentifier.ResumeLayout();
			//***********************************

			//To Load Content Panel
			inPanelContent.SuspendLayout();
			// Clearing the content panel removes whatever screen was shown before. The controls
			// added next are reparented out of this form, which is never shown itself.
			inPanelContent.Controls.Clear();		
			
			// The name box and label go straight into the content panel because they were never
			// placed in a group box.
			inPanelContent.Controls.Add(this.txtName);
			inPanelContent.Controls.Add(this.lblName);
			inPanelContent.Controls.Add(this.grpbxDistTrack);
			inPanelContent.Controls.Add(this.grpbxConsTrack);
			inPanelContent.Controls.Add(this.grpbxModesTrack);
			inPanelContent.ResumeLayout();
			//*************************

			//To Load Content Panel Navigation Bar
			inPanelContentNavigation.SuspendLayout();
			// The buttons leave pnlBtns for the shared navigation bar; Add is added first and Back
			// last.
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

			//To Call function for all button Enabling and Disabling
			SetButtons();

			// SetButtons, called just before this line, reads CurrentOperation as the calling list
			// screen left it. In "Add" it also clears the fields, and in "Modify" it fetches the
			// record's timestamp, so the constructor behaves differently per mode.
			inPanelContentNavigation.ResumeLayout();
			//*********************************
            
			// check if tool tips have to be shown for this user
			m_bShowTooltip = System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			if (m_bShowTooltip)
			{
				SetToolTip();
			}

			// The name box has TabIndex 0 and is the first field validated on save, so the cursor
			// starts there.
			txtName.Focus();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is disposed here; the controls go away with their
			// parent panels.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Back button event handler. Has to check if some data has to be saved and reload the preceding form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdBackClick(object sender, System.EventArgs e)
		{
			// Leaves for the list screen, but first deals with unsaved input. In Add or Modify,
			// when nothing has been saved yet and changes exist, Yes tries to save and leaves only
			// if the save succeeded, while No resets the baseline and leaves. Every other path
			// leaves at once.
			try
			{
				Logger.GetInstance().Log("Back button clicked",
										 "CmdBackClick",
										 "UITachTypeDetails");
				// "Add" judges changes by any non-empty box, because a new record has no stored
				// baseline.
				if(m_appWindow.Globals.CurrentOperation =="Add")
				{
					// A page already saved in this session needs no prompt.
					if(m_iPageSaved == 0)
					{
						// CheckForChanges returns -1 on an exception; the test is != 0, so that
						// case is also treated as a change and prompts.
						int iTmpChanges = CheckForChanges();
						if(iTmpChanges !=0)
						{
							DialogResult result;
							result =System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges",Globals.GetInstance().Culture),
																			ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
																			MessageBoxButtons.YesNo,
																			MessageBoxIcon.Question);
							// Comparing the enum's name with "Yes" works the same as comparing
							// with DialogResult.Yes.
							if (result.ToString() == "Yes")
							{
								// The save may fail validation or hit a duplicate name. In that
								// case m_bSaveSuccess stays false and the user stays on this
								// screen to correct the input.
								m_bSaveSuccess = false;
								CmdSaveClick(sender,e);	
								if(m_bSaveSuccess)
								{
									// The new UITachType is not kept in a variable; anything it
									// does to the shared panels happens inside its constructor.
									UITachType objTCOType =
										new UITachType(m_appWindow,
													   ref m_panelContent,
													   ref m_panelContentNavBar,
													   ref m_panelCountryIdentifier);
								}
							}
							else
							{
								// On No the typed values are dropped: the boxes are blanked and
								// the blank state becomes the baseline, which also clears
								// m_bDirty.
								ClearAll();
								SaveScreenValues();
								UITachType objTCOType =
									new UITachType(m_appWindow,
												   ref m_panelContent,
												   ref m_panelContentNavBar,
												   ref m_panelCountryIdentifier);
							}
						}

						else
						{
							UITachType objTCOType =
								new UITachType(m_appWindow,
											   ref m_panelContent,
											   ref m_panelContentNavBar,
											   ref m_panelCountryIdentifier);
						}
					}
					else
					{
						UITachType objTCOType =
							new UITachType(m_appWindow,
										   ref m_panelContent,
										   ref m_panelContentNavBar,
									       ref m_panelCountryIdentifier);
					}
				}
				else if (m_appWindow.Globals.CurrentOperation =="Modify")
				{
					if(m_iPageSaved == 0)
					{
						// Here only a result of exactly 1 prompts, so a -1 from an exception
						// inside CheckIfModifyDone leaves without asking.
						if (CheckIfModifyDone() == 1)
						{
							DialogResult result;
							result =System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges",Globals.GetInstance().Culture),
																			ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
																			MessageBoxButtons.YesNo,
																			MessageBoxIcon.Question);

							// As in the Add branch, a failed save clears nothing, and the user
							// stays on the record to correct it.
							if (result.ToString() == "Yes")
							{
								m_bSaveSuccess = false;
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									UITachType objTCOType =
										new UITachType(m_appWindow,
													   ref m_panelContent,
													   ref m_panelContentNavBar,
													   ref m_panelCountryIdentifier);
								}
							}
							else
							{
								// On No the edited text becomes the baseline instead of being
								// reverted; the database row keeps its old values because nothing
								// is stored.
								SaveScreenValues();
								UITachType objTCOType =
									new UITachType(m_appWindow,
												   ref m_panelContent,
												   ref m_panelContentNavBar,
												   ref m_panelCountryIdentifier);
							}
						}
						else
						{
							UITachType objTCOType =
								new UITachType(m_appWindow,
											   ref m_panelContent,
											   ref m_panelContentNavBar,
											   ref m_panelCountryIdentifier);
						}
					}
					else
					{
						UITachType objTCOType =
							new UITachType(m_appWindow,
										   ref m_panelContent,
										   ref m_panelContentNavBar,
										   ref m_panelCountryIdentifier);
					}
				}
				else
				{
					// DoubleClick, SaveOnAdd, SaveOnModify or any other value means nothing is
					// pending, so it leaves without asking.
					UITachType objTCOType =
						new UITachType(m_appWindow,
									   ref m_panelContent,
									   ref m_panelContentNavBar,
									   ref m_panelCountryIdentifier);
				}
			}
			catch(Exception exc)
			{
				// Every handler in this class shows the same generic error text and logs the
				// exception message, so exceptions never propagate out of button clicks.
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdBackClick",
										 "UIDriverGroupDetails");
			}
		}
		
        /// <summary>
        /// First record button event handler. Has to check if some data has to be saved and sets the current record to the starting one
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdFirstClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To First button clicked",
										 "CmdFirstClick",
										 "UITachTypeDetails");
				// This step runs first so pending edits are stored or dismissed before the
				// displayed row changes; a failed Modify save stops the move.
				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;

				// When the first row is already shown nothing reloads, so the screen stays as it
				// is.
				if(m_iCurRec > 0)
				{
					m_iCurRec = 0;
					// The list is reloaded before Show, so the row displayed reflects the database
					// rather than the cached copy.
					m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
					Show(ref m_dsTCOTypeDetails,0);
					// Show sets TCOTypeID from the new row, so the timestamp fetched here belongs
					// to the record now displayed.
					FetchNewTimeStamp_1();
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdFirstClick",
										 "UITachTypeDetails");
			}
		}
		
        /// <summary>
        /// Previous record button event handler. Has to check if some data has to be saved and sets the current record to the previous one
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdPreviousClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Previous button clicked",
										 "CmdPreviousClick",
										 "UITachTypeDetails");

				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;
				
				// At row 0 the button does nothing. Otherwise it reloads, then moves back one; for
				// example, index 3 shows row 2.
				if(m_iCurRec > 0)
				{
					// The reload runs before the decrement, so the index is applied to the fresh
					// list.
					m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
					m_iCurRec --;
					Show(ref m_dsTCOTypeDetails,m_iCurRec);
					FetchNewTimeStamp_1();
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdPreviousClick",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// Offers to save pending changes before navigating to another record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void AutoSaveonNavigate(object sender, System.EventArgs e)
		{
			// Shared prompt for the four navigation buttons. It mirrors the Back logic but never
			// leaves the screen, and reports through m_bSaveSuccess whether the caller should go
			// on.
			try 
			{
				// m_bSaveSuccess is left false when a save asked for in Modify fails, so the
				// caller stays on the record.
				m_bSaveSuccess = true;
				Logger.GetInstance().Log("Any button in menu is clicked",
										 "AutoSaveonNavigate",
										 "UITachTypeDetails");
				// Only Add and Modify can carry unsaved input; other operations fall through with
				// the flag still true.
				if(m_appWindow.Globals.CurrentOperation =="Add")
				{
					if(m_iPageSaved == 0)
					{
						int iTmpChanges = CheckForChanges();
						if(iTmpChanges !=0)
						{
							DialogResult result;
							result =System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges",Globals.GetInstance().Culture),
																			ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
																			MessageBoxButtons.YesNo,
																			MessageBoxIcon.Question);
							// A Yes answer runs the full save handler, including its validation
							// messages.
							if (result.ToString() == "Yes")
							{
								CmdSaveClick(sender,e);	
							}
							else
							{
								// On No the typed values are dropped and the blank state becomes
								// the baseline.
								ClearAll();
								SaveScreenValues();
							}
						}
					}
				}
				else if (m_appWindow.Globals.CurrentOperation =="Modify")
				{
					if(m_iPageSaved == 0)
					{
						// Changes are judged against the snapshot taken when the row was shown or
						// last saved.
						if (CheckIfModifyDone() == 1)
						{
							DialogResult result;
							result =System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges",Globals.GetInstance().Culture),
																			ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
																			MessageBoxButtons.YesNo,
																			MessageBoxIcon.Question);

							if (result.ToString() == "Yes")
							{
								// The flag is reset just before the save, so only the two success
								// branches of CmdSaveClick can set it back to true.
								m_bSaveSuccess = false;
								CmdSaveClick(sender,e);
							}
							else
							{
								// On No the edits become the baseline, and the row the caller
								// shows next overwrites the boxes anyway.
								SaveScreenValues();
							}
						}
					}
				}
			} 
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "AutoSaveonNavigate",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// Callback function when some menu is changed to check if some data has been altered in the form, so that prompt could be displayed to user
        /// to save the data before loading the next form
        /// </summary>
        /// <param name="objRetVal"></param>
        /// <returns></returns>
		public object ReceiveCallback(object objRetVal)
		{
			// Recomputes the static dirty flag for Add or Modify only; under any other operation
			// it keeps its earlier value.
			if(m_appWindow.Globals.CurrentOperation =="Add")
			{
				int iTmpChanges= CheckForChanges();
				if(iTmpChanges == 1)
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
				// Only a result of exactly 1 counts as dirty, so the -1 error result counts as
				// clean.
				int iTmpChanges = CheckIfModifyDone();
				if(iTmpChanges == 1)
				{
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}
			// Returns the Save button object for Yes, and null for No or when nothing is dirty.
			if(m_bDirty)
			{
				if(MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes)
					return this.cmdSave;
				else
					return null;
			}
			else return null;
		}

        /// <summary>
        /// Callback function to get some result from the form
        /// </summary>
        /// <param name="objRetVal"></param>
        /// <returns></returns>
		public object ResultedCallback(object objRetVal)
		{
			// Boxes m_bResult; it is true only after a store that succeeded since the last Save
			// click.
			return m_bResult;
		}
		
        /// <summary>
        /// Next button event handler. Has to check if some data has to be saved and sets the current record to the next one
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdNextClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Next button clicked",
										 "CmdNextClick",
										 "UITachTypeDetails");
				// Same gate as the other navigation buttons: prompt first, and stay put if a
				// Modify save failed.
				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;

				// The index is compared with the cached row count before reloading; with 5 rows
				// and index 4 nothing happens, and with index 2 it moves to row 3.
				if(m_iCurRec != m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1)
				{
					m_iCurRec ++;
					m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
					Show(ref m_dsTCOTypeDetails,m_iCurRec);
					FetchNewTimeStamp_1();
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdNextClick",
										 "UITachTypeDetails");
			}
		}
		
        /// <summary>
        /// Last record button event handler. Has to check if some data has to be saved and sets the current record to the last one
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void cmdLastClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Last button clicked",
										 "CmdLastClick",
										 "UITachTypeDetails");
				AutoSaveonNavigate(sender,e);
				if (!m_bSaveSuccess) return;
				// The last-row test uses the cached list, while the new index is taken from the
				// reloaded one.
				if(m_iCurRec != m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1)
				{
					m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
					// For example, a reload that now has 6 rows sets the index to 5, even if the
					// cached list had fewer.
					m_iCurRec = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1;
					Show(ref m_dsTCOTypeDetails,m_iCurRec);
					FetchNewTimeStamp_1();
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdLastClick",
										 "UITachTypeDetails");
			}
		}
		
        /// <summary>
        /// Add button event handler. Has to change current operation status and clear all fields to accept entries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked",
										 "CmdAddClick",
										 "UITachTypeDetails");
				// Starting an Add always clears the saved mark, so the unsaved-changes prompts
				// apply again.
				m_iPageSaved = 0;
				// Setting the shared operation before the helpers run makes Back, Save and the
				// callbacks treat the screen as a new record.
				m_appWindow.Globals.CurrentOperation = "Add";
				// Zeroes the snapshot and clears m_bDirty; the boxes are then enabled and blanked
				// for input.
				InitForAddChanges();
				EnableAll();	
				ClearAll();		
				// Navigation, Add, Delete and Modify are off during an Add, so the user can only
				// Save, Clear or go Back.
				cmdFstRec.Enabled  = false;
				cmdPrevRec.Enabled = false;
				cmdNextRec.Enabled = false;
				cmdLastRec.Enabled = false;
				cmdAdd.Enabled     = false;
				cmdDelete.Enabled  = false;
				cmdModify.Enabled  = false;
				cmdSave.Enabled    = true;
				cmdClear.Enabled   = true;
			
			
				txtName.Focus();
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdAddClick",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// Delete button event handler. Has to delete indicated record from database table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
			try
			{	
				Logger.GetInstance().Log("Delete button clicked",
										 "CmdDeleteClick",
										 "UITachTypeDetails");
				DialogResult result;
				// Asks for confirmation first; any answer but Yes leaves the record untouched.
				result =System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteQuestion",Globals.GetInstance().Culture),
																ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
																MessageBoxButtons.YesNo,
																MessageBoxIcon.Question);
				if (result.ToString() == "Yes")
				{

					// Two data-layer checks run before the delete; a result of 1 from either
					// blocks it with an information message.
					int size;
					// The check uses TCOTypeID, which Show sets from the KF_TCO_ID of the row on
					// display.
					size=m_DBSettings.CheckTachographTypeDeletion(m_appWindow.Globals.TCOTypeID);
					if(size == 1)
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.NotDeleted",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information); 
						return;
					}

					// The association check is separate from the first one and has its own message
					// key.
					size=m_DBSettings.CheckTachographTypeAssociation(m_appWindow.Globals.TCOTypeID);
					if(size == 1)
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.Association",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information); 
						return;
					}


					int iNow;
					
					// The delete is passed the row index and the dataset by ref; 0 means success
					// and DB_DELETED means the record was already gone.
					iNow= m_TachTypeDetailsBO.DeleteTachographType(m_iCurRec,ref m_dsTCOTypeDetails);
					if(iNow == 0)
					{
						// An empty table leaves no current record, so the shared id is cleared.
						if(m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count==0)
							m_appWindow.Globals.TCOTypeID = "";

						Logger.GetInstance().Log("Record deleted successfully",
							"CmdDeleteClick",
							"UITachType.cs");				
						MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.DeleteSuccess",Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
										MessageBoxButtons.OK,
										MessageBoxIcon.Information); 
						// The index is kept in range after the delete. For example, removing index
						// 3 of 4 rows leaves 3 rows and moves the index to 2.
						if(m_iCurRec > m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1)
						{
							m_iCurRec=m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1;
						}
						// Removing the only row makes the index -1; the screen then blanks,
						// reports that no records remain, and returns to the list.
						if(m_iCurRec < 0)
						{
							ClearAll();
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteNoMore",Globals.GetInstance().Culture),
											ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
											MessageBoxButtons.OK,
											MessageBoxIcon.Error); 
							// Hands the same panels back to the list screen.
							UITachType objDriver = 
								new UITachType(m_appWindow, 
											   ref m_panelContent,
											   ref m_panelContentNavBar, 
											   ref m_panelCountryIdentifier);
						}
						else
						{
							Show(ref m_dsTCOTypeDetails,m_iCurRec);
						}
					}
					else if(iNow == (int)ErrorCodes.DB_DELETED)
					{
						// The record was deleted elsewhere before this delete ran; the screen
						// turns read-only and shows what remains.
						MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information); 
						// Show, called below while in DoubleClick, fetches a new timestamp and so
						// resets this flag to false again.
						blnTimeStampError = true;
						// DoubleClick is the read-only browsing state: boxes disabled, Save and
						// Clear off, and navigation, Add, Modify and Delete on.
						Globals.GetInstance().CurrentOperation = "DoubleClick";
						SetButtons();
						//Refreshing the original dataset
						int i= m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
						// On a failed reload the error -152 is shown and logged, but the code goes
						// on with the dataset it still holds.
						if(i != 0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
							Logger.GetInstance().Log("Could not get Tachograph Type List",
								"GetDSSaveOnAdd",
								"UITachTypeDetails");
						}
						// Keeps the index within the reloaded row count.
						if(m_iCurRec > m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1)
						{
							int iTotalRec = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1;
							m_iCurRec = iTotalRec;
						}
						// Nothing left to show, so return to the list.
						if(m_iCurRec < 0)
						{
							ClearAll();
							UITachType objDriver = 
								new UITachType(m_appWindow, 
											   ref m_panelContent,
											   ref m_panelContentNavBar, 
											   ref m_panelCountryIdentifier);
							return;
						}
						else
						{
							// Show already sets TCOTypeID from the KF_TCO_ID column; the two lines
							// after it also copy that id into the value object.
							Show(ref m_dsTCOTypeDetails, m_iCurRec);
							m_appWindow.Globals.TCOTypeID = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec]["KF_TCO_ID"].ToString(); 
							m_TachTypeVO.TachTypeCode = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec]["KF_TCO_ID"].ToString();
						}
					}
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdDeleteClick",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// Modify button event handler. Has to change current operation status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked",
										 "CmdModifyClick",
										 "UITachTypeDetails");
				// Fetching the timestamp first means a later update is judged against the record
				// as it was when editing began.
				FetchNewTimeStamp();
				// Clearing the saved mark turns the unsaved-changes prompts back on for this edit.
				m_iPageSaved=0;
				m_appWindow.Globals.CurrentOperation = "Modify";
				EnableAll();
				// Unlike Add, navigation stays enabled in Modify, and AutoSaveonNavigate then
				// offers to save before each move.
				cmdFstRec.Enabled  = true;
				cmdPrevRec.Enabled = true;
				cmdNextRec.Enabled = true;
				cmdLastRec.Enabled = true;
				cmdAdd.Enabled     = false;
				cmdDelete.Enabled  = false;
				cmdModify.Enabled  = false;
				cmdSave.Enabled    = true;
				cmdClear.Enabled   = true;
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdModifyClick",
										 "UITachTypeDetails");
			}
		}
		
        /// <summary>
        /// Retrieves the dataset after some data is saved
        /// </summary>
		private void GetDSSaveOnAdd()
		{
			try
			{
				Logger.GetInstance().Log("Function called when new record added",
										 "GetDSSaveOnAdd",
										 "UITachTypeDetails");
				// Runs after a successful add: reloads the list and takes its last row as the new
				// record, so the list's row order decides which record becomes current.
				int iReturn = m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
				if(iReturn != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Error); 
					Logger.GetInstance().Log("Could not get Driver Group List",
											 "GetDSSaveOnAdd",
											 "UITachTypeDetails");
				}
				else
				{
					// For example, 8 rows after the reload makes the current index 7.
					m_iCurRec = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1;
					// The column is looked up by name; if it is missing, TCOTypeID and the value
					// object keep their earlier values.
					dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_TCO_ID"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// The id read here becomes both the value object's code and the shared
						// TCOTypeID that timestamp fetches and later updates use.
						m_TachTypeVO.TachTypeCode = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
						m_appWindow.Globals.TCOTypeID = m_TachTypeVO.TachTypeCode; 
					}
				}
			} 
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "GetDSSaveOnAdd",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// Enables or disables navigation buttons depending upon the operation done
        /// </summary>
        public void SetButtons()
        {
            try
            {
                Logger.GetInstance().Log("Inside Set buttons function, button clicked = " + m_appWindow.Globals.CurrentOperation,
                                         "SetButtons",
                                         "UITachTypeDetails");
                // Each case sets nine buttons explicitly, and Back is never changed. An operation
                // string matching no case changes no button and leaves the text boxes as they are.
                switch (m_appWindow.Globals.CurrentOperation)
                {
                    // Add also blanks the boxes, so a constructor entered in Add mode starts with
                    // empty fields.
                    case ("Add"):
                        EnableAll();
                        ClearAll();
                        cmdAdd.Enabled = false;
                        cmdModify.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdFstRec.Enabled = false;
                        cmdPrevRec.Enabled = false;
                        cmdNextRec.Enabled = false;
                        cmdLastRec.Enabled = false;
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;
                        break;
                    // Modify leaves the displayed values in place and fetches the timestamp for
                    // TCOTypeID.
                    case ("Modify"):
                        EnableAll();
                        cmdModify.Enabled = false;
                        FetchNewTimeStamp();
                        cmdFstRec.Enabled = true;
                        cmdPrevRec.Enabled = true;
                        cmdNextRec.Enabled = true;
                        cmdLastRec.Enabled = true;
                        cmdAdd.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;
                        break;
                    // DoubleClick, SaveOnAdd and SaveOnModify produce the same state: read-only
                    // boxes, with Save and Clear off and the rest on.
                    case ("DoubleClick"):
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFstRec.Enabled = true;
                        cmdPrevRec.Enabled = true;
                        cmdNextRec.Enabled = true;
                        cmdLastRec.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        break;
                    case ("SaveOnAdd"):
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFstRec.Enabled = true;
                        cmdPrevRec.Enabled = true;
                        cmdNextRec.Enabled = true;
                        cmdLastRec.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        break;
                    case ("SaveOnModify"):
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFstRec.Enabled = true;
                        cmdPrevRec.Enabled = true;
                        cmdNextRec.Enabled = true;
                        cmdLastRec.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                                         ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exc.Message,
                                                         "SetButtons",
                                                         "UITachTypeDetails");
            }
        }

        /// <summary>
        /// Save buton event handler. Has to validate all controls and finally call appropriate SP.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdSaveClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Save button clicked" , "CmdSaveClicked", "UITachTypeDetails");
				// Cleared first so ResultedCallback reports false unless this attempt stores the
				// record.
				m_bResult = false;
				// Checks run in field order and stop at the first failure. Each failure shows a
				// message, focuses the box at fault and returns, which skips the list refresh at
				// the end and leaves m_bSaveSuccess untouched.
				if(txtName.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.NameMandatory",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtName.Focus();
					return;
				}

				// Each numeric field is checked for presence before CheckNumericBool, and the
				// three min/max pairs are converted to compare only after both halves have passed.
				if(txtMinDist.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinDistMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinDist.Focus();
					return;
				}

				// Values are trimmed before testing, so " 12 " is accepted and stored as "12".
				if(!Validator.CheckNumericBool(txtMinDist.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinDistNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinDist.Focus();
					return;
				}

				if(txtMaxDist.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MaxDistMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMaxDist.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtMaxDist.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MaxDistNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);

					txtMaxDist.Focus();
					return;
				}

				// Equal values pass because only greater-than is rejected; for example, min 5 and
				// max 5 is fine, while min 10 and max 5 is rejected with the cursor on min.
				if(Convert.ToInt32(txtMinDist.Text.Trim()) >
					Convert.ToInt32(txtMaxDist.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinKmLessMax",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinDist.Focus();
					return;
				}
				
				// The consumption pair follows the same pattern as the distance pair.
				if(txtMinCons.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinConsMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinCons.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtMinCons.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinConsNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinCons.Focus();
					return;
				}

				if(txtMaxCons.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MaxConsMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMaxCons.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtMaxCons.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MaxConsNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);

					txtMaxCons.Focus();
					return;
				}

				if(Convert.ToInt32(txtMinCons.Text.Trim()) >
					Convert.ToInt32(txtMaxCons.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinConsLessMax",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinCons.Focus();
					return;
				}

				// The single consumption value has no range check against its min and max, only
				// presence and a numeric check.
				if(txtConsumption.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.ConsMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtConsumption.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtConsumption.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.ConsNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtConsumption.Focus();
					return;
				}

				// The mode pair uses the same presence, numeric and order checks.
				if(txtMinMode.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinModeMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinMode.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtMinMode.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinModeNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinMode.Focus();
					return;
				}

				if(txtMaxMode.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MaxModeMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMaxMode.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtMaxMode.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MaxModeNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);

					txtMaxMode.Focus();
					return;
				}

				// Rejected when min mode is greater than max mode, using the MinJLessMax message
				// key.
				if(Convert.ToInt32(txtMinMode.Text.Trim()) >
					Convert.ToInt32(txtMaxMode.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.MinJLessMax",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtMinMode.Focus();
					return;
				}

				// Driving, active, passive and rest are only checked for presence and for being
				// numeric.
				if(txtDriving.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.DrivingMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtDriving.Focus();
					return;
				}
				
				if(!Validator.CheckNumericBool(txtDriving.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.DrivingNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtDriving.Focus();
					return;
				}

				if(txtActive.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.ActiveMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtActive.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtActive.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.ActiveNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);

					txtActive.Focus();
					return;
				}

				if(txtPassive.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.PassiveMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtPassive.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtPassive.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.PassiveNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtPassive.Focus();
					return;
				}

				if(txtRest.Text.Trim()=="")
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.RestMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtRest.Focus();
					return;
				}

				if(!Validator.CheckNumericBool(txtRest.Text.Trim()))
				{
					m_iSaveNow = 0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.RestNumeric",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					txtRest.Focus();
					return;
				}

				// Reaching this point means every check passed.
				m_iSaveNow = 1;
				if(m_iSaveNow == 1)
				{
					// Once the page is saved the store is skipped, but the refresh at the end
					// still runs.
					if(m_iPageSaved == 0)
					{
						// A new value object is built on each save. Add sends the code "0", and
						// Modify sends the id of the record being edited.
						m_TachTypeVO = new VOTachographType();
						if(m_appWindow.Globals.CurrentOperation == "Add")
						{
							m_TachTypeVO.TachTypeCode = "0";
						}
						else if(m_appWindow.Globals.CurrentOperation == "Modify")
						{
							m_TachTypeVO.TachTypeCode = m_appWindow.Globals.TCOTypeID;
						}
						// Double quotes are stripped from the box itself before anything is stored
						// or checked, so a name typed as ab"c is saved and duplicate-checked as
						// abc.
						txtName.Text = txtName.Text.Replace("\"", "");
						m_TachTypeVO.TachTypeName       = txtName.Text.Trim();
						m_TachTypeVO.TachTypeMinDist    = txtMinDist.Text.Trim();
						m_TachTypeVO.TachTypeMaxDist    = txtMaxDist.Text.Trim();
						m_TachTypeVO.TachTypeMinCons    = txtMinCons.Text.Trim();
						m_TachTypeVO.TachTypeConsumption= txtConsumption.Text.Trim();
						m_TachTypeVO.TachTypeMinMode    = txtMinMode.Text.Trim();
						m_TachTypeVO.TachTypeMaxMode    = txtMaxMode.Text.Trim();
						m_TachTypeVO.TachTypeMaxCons    = txtMaxCons.Text.Trim();
						m_TachTypeVO.TachTypeDriving    = txtDriving.Text.Trim();
						m_TachTypeVO.TachTypeActive     = txtActive.Text.Trim();
						m_TachTypeVO.TachTypePassive    = txtPassive.Text.Trim();
						m_TachTypeVO.TachTypeRest       = txtRest.Text.Trim();
							
						// The duplicate-name check and the store call differ between Add and
						// Modify.
						if(m_appWindow.Globals.CurrentOperation == "Add")
						{

							// A positive count means the name already exists; the method returns
							// before storing, so the caller stays on the screen.
							if(this.m_DBSettings.CheckDuplicateTachographType(txtName.Text.Trim())>0)
							{
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.Duplicate",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
								txtName.Text = txtName.Text.Replace("\"", "");
								txtName.Focus();
								return;
							}
							// The value object is passed by ref, and its TachTypeCode is read back
							// into TCOTypeID once the save returns 0.
							int iSaveSuccessful = 
								m_TachTypeDetailsBO.SaveTachographType(ref m_TachTypeVO);
							if(iSaveSuccessful == 0)
							{
								// TCOTypeID is taken from the value object here, and
								// GetDSSaveOnAdd sets it again from the last row of the reloaded
								// list.
								m_appWindow.Globals.TCOTypeID = m_TachTypeVO.TachTypeCode;
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.SaveSuccess",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
								// The result flag and the saved mark are set before the buttons
								// change, so Back and navigation no longer prompt.
								m_bResult = true;
								m_iPageSaved = 1;
								m_appWindow.Globals.TCOTypeID = m_TachTypeVO.TachTypeCode;
								// The order matters: SetButtons locks the form, SaveScreenValues
								// makes the stored values the baseline, GetDSSaveOnAdd reloads and
								// points at the new row, and only then does FetchNewTimeStamp read
								// the stamp for that row's id.
								DisableAll();
								m_appWindow.Globals.CurrentOperation = "SaveOnAdd";
								SetButtons();
								SaveScreenValues();
								// GetDSSaveOnAdd sets m_iCurRec and TCOTypeID, which the timestamp
								// fetch on the next line depends on.
								GetDSSaveOnAdd();
								FetchNewTimeStamp();
								m_bSaveSuccess = true;
							}
							else
							{
								// Any non-zero result from the store shows error -173; the form
								// stays editable and the success flag is unchanged.
								MessageBox.Show(ErrorHandler.GetErrorMessage(-173, Globals.GetInstance().Culture), 
												ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
												MessageBoxButtons.OK,
												MessageBoxIcon.Error); 
							}
						}
						else if(m_appWindow.Globals.CurrentOperation == "Modify")
						{
							// The record's own id is passed so that it can keep its current name
							// without being reported as a duplicate.
							if(this.m_DBSettings.CheckDuplicateTachographTypeName(txtName.Text.Trim(),m_appWindow.Globals.TCOTypeID)>0)
							{
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.Duplicate",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
								txtName.Text = txtName.Text.Replace("\"", "");
								txtName.Focus();
								return;
							}

							// Possible outcomes are 0 for success, -205, DB_DELETED,
							// DB_DATA_CHANGED, and any other code as a general failure.
							int iSaveSuccessful = 
								m_TachTypeDetailsBO.UpdateTachographType(ref m_TachTypeVO);
							if(iSaveSuccessful == 0)
							{
								// The stamp is refreshed before anything else, so a further edit
								// is checked against the version just written.
								FetchNewTimeStamp();
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.SaveSuccess",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
								m_bResult = true;
								// SaveOnModify locks the boxes, and SaveScreenValues makes the
								// stored values the new baseline.
								m_iPageSaved = 1;
								m_appWindow.Globals.CurrentOperation = "SaveOnModify";
								SetButtons();
								SaveScreenValues();
								m_bSaveSuccess = true;
							}

							else if(iSaveSuccessful == -205)
							{
								// For -205 the screen turns read-only and shows the current row
								// from the cached list; the saved mark stops further prompts, and
								// the refresh below then runs.
								MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.TachTypeDeleted",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Information); 
								// This sets the operation through the Globals singleton directly,
								// the same shared state as m_appWindow.Globals elsewhere in this
								// class.
								Globals.GetInstance().CurrentOperation = "DoubleClick";
								SetButtons();
								Show(ref m_dsTCOTypeDetails,m_iCurRec);
								m_iPageSaved = 1;
							}
							else if(iSaveSuccessful == (int)ErrorCodes.DB_DELETED)
							{
								// DB_DELETED: the record is gone. The screen reloads, jumps to the
								// last row and returns before the final refresh.
								MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Information); 
								// This flag is reset again when Show, running under DoubleClick,
								// fetches a timestamp.
								blnTimeStampError = true;
								Globals.GetInstance().CurrentOperation = "DoubleClick";
								SetButtons();
								// When this reload fails, the error is shown but the cached
								// dataset and index stay in use.
								int i= m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
								if(i != 0)
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
										MessageBoxButtons.OK,
										MessageBoxIcon.Error); 
									Logger.GetInstance().Log("Could not get Tachograph type List",
										"GetDSSaveOnAdd",
										"UITachTypeDetails");
								}
								else
								{
									// After a successful reload the last row becomes current; for
									// example, 4 rows gives index 3.
									m_iCurRec = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1;
								}
								// This clamp only changes anything when the reload failed and the
								// index points past the cached rows.
								if(m_iCurRec > m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1)
								{
									int iTotalRec = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count - 1;
									m_iCurRec = iTotalRec;
								}
								// An empty list after the deletion sends the user back to the list
								// screen.
								if(m_iCurRec < 0)
								{
									ClearAll();
									UITachType objDriver = 
										new UITachType(m_appWindow, 
													   ref m_panelContent,
													   ref m_panelContentNavBar, 
											           ref m_panelCountryIdentifier);
									return;
								}
								else
								{
									// The id of the row now shown is copied into both the shared
									// TCOTypeID and the value object.
									Show(ref m_dsTCOTypeDetails, m_iCurRec);
									m_appWindow.Globals.TCOTypeID = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec]["KF_TCO_ID"].ToString(); 
									m_TachTypeVO.TachTypeCode = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec]["KF_TCO_ID"].ToString();
									return;
								}
							}
							else if(iSaveSuccessful == (int)ErrorCodes.DB_DATA_CHANGED)
							{
								// DB_DATA_CHANGED means the record changed after this screen read
								// its timestamp; the flag makes the end of this method reload and
								// reselect the record.
								MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK,
									MessageBoxIcon.Information); 
								
								// Unlike the deleted case there is no return here, so the refresh
								// and reselection below handle the screen.
								blnTimeStampError = true;
							}
							else
							{
								// Any other code is shown as error -166 and the timestamp flag is
								// cleared, so no reselection happens.
								blnTimeStampError = false;
								MessageBox.Show(ErrorHandler.GetErrorMessage(-166, Globals.GetInstance().Culture), 
												ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
												MessageBoxButtons.OK,
												MessageBoxIcon.Error); 
							}
						}//for modify
					}//First time saving the data
				}//for save

				//For refreshing the dataset
				int iReturn = m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
				// This refresh runs for every path that did not return earlier, including a
				// successful save and an update failure, so the cached list matches the database.
				if(iReturn != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Error); 
					Logger.GetInstance().Log("Could not get Driver Grp List",
											 "CmdSaveClick",
											 "UITachTypeDetails");
				}
				// Only the DB_DATA_CHANGED path still has the flag set when it gets here; the
				// screen turns read-only and shows the current database version of the same
				// record.
				if(blnTimeStampError == true)
				{
					// SetButtons in DoubleClick disables the boxes, leaving Save and Clear off.
					Globals.GetInstance().CurrentOperation = "DoubleClick";
					SetButtons();
					// The row is found by id rather than by position, because other users may have
					// changed the order or row count.
					if(m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count > 0)
						Show(ref m_dsTCOTypeDetails,GetOriginalRowId(System.Convert.ToInt32(m_TachTypeVO.TachTypeCode)));
					else
					{
						// An empty table leaves nothing to show, so it returns to the list.
						UITachType objDriver = 
							new UITachType(m_appWindow, 
										   ref m_panelContent,
										   ref m_panelContentNavBar, 
										   ref m_panelCountryIdentifier);
						return;
					}
					FetchNewTimeStamp();
				}
				// Runs last on every path that reaches it, leaving the stored stamp matching
				// TCOTypeID and blnTimeStampError false.
				FetchNewTimeStamp();
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdSaveClick",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// Retrieves original row according to row id
        /// </summary>
        /// <param name="inTCOId"></param>
        /// <returns></returns>
		public int GetOriginalRowId(int inTCOId)
		{
			try
			{
				// Linear search that stops at the first match; -1 means no row has that id.
				int iNewRowId = -1;
				// For example, with first-column ids 4, 7 and 9 and inTCOId 7, the loop returns 1.
				for(int i =0 ; i< m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count; i++)
				{
					// Compares against the first column of each row by position, whereas other
					// methods find KF_TCO_ID by name.
					if(inTCOId == System.Convert.ToInt32(m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[i].ItemArray[0]))
					{
						iNewRowId = i;
						break;
					}
				}
				// The caller passes this straight to Show, which needs an index from 0 to Count-1.
				return iNewRowId;
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "GetOriginalRowId",
										 "UITachTypeDetails");
				// A conversion error, such as a non-integer first column, also returns -1 after
				// the error message.
				return -1;
			}
		}

        /// <summary>
        /// Fetches new time stamp for current record when it is modified
        /// </summary>
        private void FetchNewTimeStamp()
		{
			// DataSet.Clear empties the rows of every table but keeps their schema, so old stamps
			// cannot remain.
			this.DsTimestamp.Clear();
			// The stamp is looked up for the shared TCOTypeID, so callers must set that id,
			// usually through Show, before calling this.
			int size= m_DBSettings.GetTCOTimeStamp(this.m_appWindow.Globals.TCOTypeID,ref DsTimestamp);
			// The stored stamp only changes when the call returns 0 and the KT_TACHOGRAPH_TYPES
			// table has at least one row; otherwise the previous value in the static field stays.
			if (size == 0 && this.DsTimestamp.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count >0)
			{
				Globals.strTimeStamp_TCOType = System.Convert.ToString( this.DsTimestamp.Tables[0].Rows[0][0]);
			}
			// Every fetch clears the timestamp error flag, whether or not a stamp was found.
			blnTimeStampError =false;
		}

        /// <summary>
        /// Fetches new time stamp for current record when navigating between records
        /// </summary>
        private void FetchNewTimeStamp_1()
		{
			// Variant used by the navigation handlers after Show. It checks only the return code
			// before reading the first cell of the first table.
			this.DsTimestamp.Clear();
			int size= m_DBSettings.GetTCOTimeStamp(this.m_appWindow.Globals.TCOTypeID,ref DsTimestamp);
			// The stamp goes into the static Globals.strTimeStamp_TCOType, the same field
			// FetchNewTimeStamp writes.
			if (size == 0 )
			{
				Globals.strTimeStamp_TCOType = System.Convert.ToString( this.DsTimestamp.Tables[0].Rows[0][0]);
			}
			blnTimeStampError =false;
		}

        /// <summary>
        /// Clear button event handler. Has to clear all controls in form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Clear button clicked",
										 "CmdClearClicked",
										 "UITachTypeDetails");
				// Clear has a different meaning per operation; in any other state it does nothing.
				switch (m_appWindow.Globals.CurrentOperation)
				{
					// In Add it blanks the boxes and leaves the snapshot alone, because Add judges
					// changes by emptiness.
					case "Add":
                        ClearAll();
						txtName.Focus();
						break;

					// In Modify it abandons the edit: pending dataset changes are discarded, the
					// row is reloaded, and the form returns to read-only browsing.
					case "Modify":
						// RejectChanges undoes edits to the cached rows before the list is
						// reloaded from the database.
						m_dsTCOTypeDetails.RejectChanges();
						// Show sets the snapshot from the reloaded row, and the line after it then
						// writes that same snapshot back into the boxes through Convert.ToString.
						m_TachTypeDetailsBO.GetTachographTypeList(ref m_dsTCOTypeDetails);
						Show(ref m_dsTCOTypeDetails,m_iCurRec);
						// CurrentOperation stays "Modify", so Back, navigation and the menu
						// callback still compare the boxes with this snapshot.
						LoadScreenValues();
						// Button states match the DoubleClick set, but they are set by hand
						// instead of through SetButtons.
						DisableAll();
						cmdFstRec.Enabled  = true;
						cmdPrevRec.Enabled = true;
						cmdNextRec.Enabled = true;
						cmdLastRec.Enabled = true;
						cmdAdd.Enabled     = true;
						cmdModify.Enabled  = true;
						cmdDelete.Enabled  = true;
						cmdSave.Enabled    = false;
						cmdClear.Enabled   = false;
						Show(ref m_dsTCOTypeDetails,m_iCurRec);
						break;
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CmdClearClick",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// Tooltip handler
        /// </summary>		
		private ToolTip m_toolTipTachTypeDetials = new ToolTip();
		/// <summary>
		/// Default only; the constructor overwrites it with the "Hint" setting before deciding
		/// whether to call SetToolTip.
		/// </summary>
		private bool m_bShowTooltip = true;
        /// <summary>
        /// Tooltip handler
        /// </summary>		
		private void SetToolTip()
		{
			// Attaches one tooltip to each of the ten buttons, using text from SiteDetails
			// resource keys.
			try
			{
				Logger.GetInstance().Log("Setting the ToolTip",
										 "SetToolTip",
										 "UITachTypeDetails");
				m_toolTipTachTypeDetials.SetToolTip(this.cmdBack,
													ResourceHandler.GetValue("SiteDetails.cmdBackToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdFstRec,
													ResourceHandler.GetValue("SiteDetails.cmdFirstToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdPrevRec,
													ResourceHandler.GetValue("SiteDetails.cmdPreviousToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdNextRec,
													ResourceHandler.GetValue("SiteDetails.cmdNextToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdLastRec,
													ResourceHandler.GetValue("SiteDetails.cmdLastToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdAdd,
													ResourceHandler.GetValue("SiteDetails.cmdAddToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdDelete,
													ResourceHandler.GetValue("SiteDetails.cmdDeleteToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdModify,
													ResourceHandler.GetValue("SiteDetails.cmdModifyToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdSave,
													ResourceHandler.GetValue("SiteDetails.cmdSaveToolTip",Globals.GetInstance().Culture));
				m_toolTipTachTypeDetials.SetToolTip(this.cmdClear,
													ResourceHandler.GetValue("SiteDetails.cmdClearToolTip",Globals.GetInstance().Culture));
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "SetToolTip",
										 "UITachTypeDetails");
			}
		}
        /// <summary>
        /// This function checks if some fields has neen modified or not
        /// </summary>
        /// <returns></returns>		
		private int CheckIfModifyDone()
		{
			try
			{
				Logger.GetInstance().Log("Checking if modification has been done on screen",
										 "CheckModifyDone",
										 "UITachTypeDetails");
				// Compares each box with the snapshot and stops at the first difference, so the
				// result is 1 for changed and 0 for unchanged; an exception yields -1.
				m_iChangesMade =0;
				// The name is compared after trimming, so added spaces alone do not count as a
				// change.
				if(m_strName != txtName.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtMinDist.Text.Trim()))
				{
					// Text that CheckNumericBool rejects, such as an empty box, counts as a change
					// before Convert.ToInt32 could be handed it. Equal numbers in another form,
					// such as "010" against 10, count as unchanged.
					m_iChangesMade = 1;
				}
				else if(m_iMinDist	!= Convert.ToInt32(txtMinDist.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtMaxDist.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iMaxDist	!= Convert.ToInt32(txtMaxDist.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtMinCons.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iMinCons	!= Convert.ToInt32(txtMinCons.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtMaxCons.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iMaxCons	!= Convert.ToInt32(txtMaxCons.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtConsumption.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iConsumption	!= Convert.ToInt32(txtConsumption.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtMinMode.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iMinMode	!= Convert.ToInt32(txtMinMode.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtMaxMode.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iMaxMode	!= Convert.ToInt32(txtMaxMode.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtDriving.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iDriving	!= Convert.ToInt32(txtDriving.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtActive.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iActive	!= Convert.ToInt32(txtActive.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtPassive.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iPassive	!= Convert.ToInt32(txtPassive.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(!Validator.CheckNumericBool(txtRest.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				else if(m_iRest	!= Convert.ToInt32(txtRest.Text.Trim()))
				{
					m_iChangesMade = 1;
				}
				// Any field that differs, even one later restored by hand, affects only the
				// comparison as it is at the moment of the call.
				return m_iChangesMade;
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "CheckIfModifyDone",
										 "UITachTypeDetails");
				// Callers that test for == 1 read this error result as no change, and those
				// testing != 0 read it as a change.
				return -1;
			}
		}
        /// <summary>
        /// This function enables all fields in form
        /// </summary>		
		public void EnableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to enable all controls",
										 "EnableAll",
										 "UITachTypeDetails");
				// Only the twelve text boxes are touched; button states are set separately by the
				// caller or SetButtons.
				txtActive.Enabled	     =  true;
				txtConsumption.Enabled   =  true;
				txtDriving.Enabled       =  true;
				txtMaxCons.Enabled       =  true;
				txtMaxDist.Enabled       =  true;	
				txtMaxMode.Enabled       =  true;
				txtMinCons.Enabled       =  true;
				txtMinDist.Enabled       =  true;
				txtMinMode.Enabled       =  true;
				txtName.Enabled	         =  true;
				txtPassive.Enabled	     =  true;
				txtRest.Enabled		     =  true;			
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "EnableAll",
										 "UITachTypeDetails");
			}
		}

        /// <summary>
        /// This function disables all fields in form
        /// </summary>		
		public void DisableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to disable all controls",
										 "DisableAll",
										 "UITachTypeDetails");
				// Mirror of EnableAll, used to make the displayed record read-only.
				txtActive.Enabled	     =  false;
				txtConsumption.Enabled   =  false;
				txtDriving.Enabled       =  false;
				txtMaxCons.Enabled       =  false;
				txtMaxDist.Enabled       =  false;	
				txtMaxMode.Enabled       =  false;
				txtMinCons.Enabled       =  false;
				txtMinDist.Enabled       =  false;
				txtMinMode.Enabled       =  false;
				txtName.Enabled	         =  false;
				txtPassive.Enabled	     =  false;
				txtRest.Enabled		     =  false;			
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "DisableAll",
										 "UITachtypeDetails");
			}
		}

        /// <summary>
        /// This function handles values of variable when add button is clicked
        /// </summary>		
		private void InitForAddChanges()
		{
			try
			{
				Logger.GetInstance().Log("Initialising for additioon changes",
										 "InitForAddChanges",
										 "UITachTypeDetails");
				// A new record's baseline is blank and zero; m_bDirty is also cleared so an
				// earlier prompt state does not carry over.
				m_strName      = "";		
				m_iMinDist     = 0;		
				m_iMaxDist     = 0;		
				m_iMinCons     = 0;		
				m_iMaxCons     = 0;		
				m_iConsumption = 0;
				m_iMinMode     = 0;		
				m_iMaxMode     = 0;		
				m_iDriving     = 0;		
				m_iActive      = 0;		
				m_iPassive     = 0;		
				m_iRest        = 0;	
				// m_bDirty is static, so clearing it here also affects other instances of this
				// screen.
				m_bDirty       = false;
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "InitForAddChanges",
										 "UITachtypeDetails");
			}
		}
        /// <summary>
        /// This function displays values of selected record on to the form
        /// </summary>		
		public void Show(ref DataSet indsTCOType,int m_index)
		{
			try
			{
				Logger.GetInstance().Log("Inside the show function",
										 "Show",
										 "UITCOTypeDetails");
				// The passed dataset replaces the cached list, and m_index becomes the current
				// row; it must lie between 0 and Count-1 or the row access throws into the catch.
				m_dsTCOTypeDetails 	= indsTCOType;
				// Navigation handlers pass in the index they computed; this line makes it the
				// form's current row.
				m_iCurRec			= m_index;

				// Each column is found by name; a missing column leaves its box and snapshot field
				// unchanged.
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_TCO_TYPE"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					// The cell is copied as text; the name snapshot is taken from the trimmed box.
					txtName.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					// This snapshot is what CheckIfModifyDone compares the name against.
					m_strName = txtName.Text.Trim();
				}

				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_MIN_DIST_FROM_CENTRE"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtMinDist.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					// A DBNull cell renders as an empty string, which Convert.ToInt32 rejects; the
					// exception goes to the catch, and the fields after it keep their earlier
					// contents.
					m_iMinDist	   = Convert.ToInt32(txtMinDist.Text.Trim());
				}
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_MAX_DIST_FROM_CENTRE"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtMaxDist.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iMaxDist	   = Convert.ToInt32(txtMaxDist.Text.Trim());
				}
								
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_MIN_CONSUMPTION"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtMinCons.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iMinCons	   = Convert.ToInt32(txtMinCons.Text.Trim());
				}

				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_MAX_CONSUMPTION"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtMaxCons.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iMaxCons	   = Convert.ToInt32(txtMaxCons.Text.Trim());
				}

				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_CONSUMPTION"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtConsumption.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iConsumption    = Convert.ToInt32(txtConsumption.Text.Trim());
				}

				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_MIN_DIST_FOR_MODES"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtMinMode.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iMinMode    = Convert.ToInt32(txtMinMode.Text.Trim());
				}
				
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_MAX_DIST_FOR_MODES"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtMaxMode.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iMaxMode    = Convert.ToInt32(txtMaxMode.Text.Trim());
				}	
			
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_DRIVING_WIDTH"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtDriving.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iDriving    = Convert.ToInt32(txtDriving.Text.Trim());
				}
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_ACTIVE_WIDTH"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtActive.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iActive    = Convert.ToInt32(txtActive.Text.Trim());
				}
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_PASSIVE_WIDTH"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtPassive.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iPassive    = Convert.ToInt32(txtPassive.Text.Trim());
				}
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_REST_WIDTH"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					txtRest.Text = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_iRest    = Convert.ToInt32(txtRest.Text.Trim());
				}

				// KF_TCO_ID becomes the shared TCOTypeID, the key later used for timestamps,
				// deletion checks, updates and duplicate-name checks.
				dCol = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_TCO_ID"];
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
					// Set last, after every visible field, so an earlier conversion failure leaves
					// the previous id in place.
					m_appWindow.Globals.TCOTypeID = m_dsTCOTypeDetails.Tables["KT_TACHOGRAPH_TYPES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
				}

				// Only the read-only DoubleClick state fetches a stamp here; the navigation
				// handlers fetch theirs after Show returns.
				if(m_appWindow.Globals.CurrentOperation == "DoubleClick")
				{
					FetchNewTimeStamp();
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error); 
				Logger.GetInstance().Log("Error : "+exc.Message,
										 "Show",
										 "UITachTypeDetails");
			}
		}
		#region Changes Check
        /// <summary>
        /// Function clears all the fields in the current form when some operation is required
        /// </summary>
        public void ClearAll()
        {
            try
            {
                Logger.GetInstance().Log("Function called to clear all entries",
                                         "ClearAll",
                                         "UITachTypeDetails");
                // Blanks the twelve boxes without touching the snapshot; in Modify the cleared
                // boxes would therefore differ from the baseline.
                txtName.Text = "";
                txtMinDist.Text = "";
                txtMaxDist.Text = "";
                txtMinCons.Text = "";
                txtMaxCons.Text = "";
                txtConsumption.Text = "";
                txtMinMode.Text = "";
                txtMaxMode.Text = "";
                txtDriving.Text = "";
                txtActive.Text = "";
                txtPassive.Text = "";
                txtRest.Text = "";
            }
            catch (Exception exc)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exc.Message,
                                         "ClearAll",
                                         "UITachTypeDetails");
            }
        }
        /// <summary>
        /// Function checks for changes in the form
        /// </summary>
        /// <returns></returns>
        public int CheckForChanges()
        {
            try
            {
                Logger.GetInstance().Log("Function called to check if any changes have been made to the entries",
                                         "CheckForChanges",
                                         "UITachTypeDetails");
                m_iChangesMade = 0;
                Logger.GetInstance().Log("Checking if any changes have been made",
                                         "CheckForChanges",
                                         "UITachTypeDetails");
                // Any non-empty box, even one holding only a space, counts as a change, since the
                // text is not trimmed here; only all twelve empty gives 0.
                if (txtName.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtMinDist.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtMaxDist.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtMinCons.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtMaxCons.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtConsumption.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtMinMode.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtMaxMode.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtDriving.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtActive.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtPassive.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtRest.Text != "")
                {
                    m_iChangesMade = 1;
                }
                // Add callers treat the result as unsaved input and prompt before leaving or
                // navigating.
                return m_iChangesMade;
            }
            catch (Exception exc)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exc.Message,
                                         "CheckForChanges",
                                         "UITachTypeDetails");
                // Returns -1 on an exception, which callers testing != 0 treat as a change.
                return -1;
            }
        }
        /// <summary>
        /// Function saves displayed value into variables
        /// </summary>
        private void SaveScreenValues()
        {
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables",
                                         "SaveScreenValues",
                                         "UITachTypeDetails");
                // Copies the displayed values into the snapshot so they become the baseline for
                // CheckIfModifyDone and LoadScreenValues.
                m_strName = txtName.Text.Trim();
                // Empty or non-numeric text is stored as 0; for example, "abc" gives 0, while the
                // box still reads as changed in CheckIfModifyDone because its text is not numeric.
                if (!Validator.CheckNumericBool(txtMinDist.Text.Trim()))
                    m_iMinDist = 0;
                else
                    m_iMinDist = Convert.ToInt32(txtMinDist.Text.Trim());

                if (!Validator.CheckNumericBool(txtMaxDist.Text.Trim()))
                    m_iMaxDist = 0;
                else
                    m_iMaxDist = Convert.ToInt32(txtMaxDist.Text.Trim());

                if (!Validator.CheckNumericBool(txtMinCons.Text.Trim()))
                    m_iMinCons = 0;
                else
                    m_iMinCons = Convert.ToInt32(txtMinCons.Text.Trim());

                if (!Validator.CheckNumericBool(txtMaxCons.Text.Trim()))
                    m_iMaxCons = 0;
                else
                    m_iMaxCons = Convert.ToInt32(txtMaxCons.Text.Trim());

                if (!Validator.CheckNumericBool(txtConsumption.Text.Trim()))
                    m_iConsumption = 0;
                else
                    m_iConsumption = Convert.ToInt32(txtConsumption.Text.Trim());

                if (!Validator.CheckNumericBool(txtMinMode.Text.Trim()))
                    m_iMinMode = 0;
                else
                    m_iMinMode = Convert.ToInt32(txtMinMode.Text.Trim());

                if (!Validator.CheckNumericBool(txtMaxMode.Text.Trim()))
                    m_iMaxMode = 0;
                else
                    m_iMaxMode = Convert.ToInt32(txtMaxMode.Text.Trim());

                if (!Validator.CheckNumericBool(txtDriving.Text.Trim()))
                    m_iDriving = 0;
                else
                    m_iDriving = Convert.ToInt32(txtDriving.Text.Trim());

                if (!Validator.CheckNumericBool(txtActive.Text.Trim()))
                    m_iActive = 0;
                else
                    m_iActive = Convert.ToInt32(txtActive.Text.Trim());

                if (!Validator.CheckNumericBool(txtPassive.Text.Trim()))
                    m_iPassive = 0;
                else
                    m_iPassive = Convert.ToInt32(txtPassive.Text.Trim());

                if (!Validator.CheckNumericBool(txtRest.Text.Trim()))
                    m_iRest = 0;
                else
                    m_iRest = Convert.ToInt32(txtRest.Text.Trim());

                // The screen counts as clean once its values are the baseline.
                m_bDirty = false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exc.Message,
                                         "SaveScreenValues",
                                         "UITachTypeDetails");
            }
        }
        /// <summary>
        /// Function loads screen with value from variables
        /// </summary>
        private void LoadScreenValues()
        {
            try
            {
                Logger.GetInstance().Log("Function called to load the screen values from the variables",
                                         "LoadScreenValues",
                                         "UITachTypeDetails");
                // Writes the snapshot back into the boxes; the name is restored exactly as stored.
                txtName.Text      =  m_strName;
					
                // Numbers are formatted with Convert.ToString, so a blank baseline from Add shows
                // as "0" in every numeric box.
                txtMinDist.Text	  =  Convert.ToString(m_iMinDist);
                txtMaxDist.Text	  =  Convert.ToString(m_iMaxDist);
                txtMinCons.Text	  =  Convert.ToString(m_iMinCons);
                txtMaxCons.Text	  =  Convert.ToString(m_iMaxCons);
                txtConsumption.Text =  Convert.ToString(m_iConsumption);
                txtMinMode.Text	  =  Convert.ToString(m_iMinMode);
                txtMaxMode.Text	  =  Convert.ToString(m_iMaxMode);
                txtDriving.Text	  =  Convert.ToString(m_iDriving);
                txtActive.Text	  =  Convert.ToString(m_iActive);
                txtPassive.Text	  =  Convert.ToString(m_iPassive);
                txtRest.Text	  =  Convert.ToString(m_iRest);
            }
            catch (Exception exc)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exc.Message,
                                         "LoadScreenValues",
                                         "UITachTypeDetails");
            }
        }
        private void InitializeComponent()
        {
        }
        #endregion
		/// <summary>
		/// Reused by both timestamp fetches and cleared before each one; only its first cell is
		/// read.
		/// </summary>
		DataSet DsTimestamp = new DataSet();
		/// <summary>
		/// Set by the deleted and data-changed outcomes of update and delete. Every timestamp fetch
		/// resets it, and CmdSaveClick's final block reloads and reselects the record when it is
		/// still set.
		/// </summary>
		bool blnTimeStampError=false;
		/// <summary>
		/// Data-layer object used directly for duplicate-name, deletion, association and timestamp
		/// queries, alongside the business object that loads and stores records.
		/// </summary>
		private DBSettings m_DBSettings = new DBSettings();
	}	
}
