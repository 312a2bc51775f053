/*
 * Runs the infringement and driver-letter settings screen. The constructor builds every control in
 * code, then moves them into panels that the main window owns, so the form itself stays empty.
 * LoadParameters reads a three-table DataSet through BOSystemSettingsInf, copies the stored values
 * into the controls and takes a snapshot in m_OldValues. When the main window asks through
 * ReceiveCallback, CheckForChanges compares the live controls with that snapshot. The Ok button,
 * or a tab switch when auto-save is on, packs the controls into a VOSystemSettingsInf, saves it
 * and reloads, so the snapshot again matches the stored state; a successful infringement save also
 * derives an analysis-rule number from global settings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
 namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UISystemSettingsInf.
	/// </summary>
	public class UISystemSettingsInf: System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage tabInfringement;
		private System.Windows.Forms.TabPage tabDriverLetter;
		/// <summary>
		/// Holds two pages, infringement and driver letter. Its SelectedIndexChanged handler does
		/// the auto-save, and it decides which page is being left from the new index.
		/// </summary>
		private System.Windows.Forms.TabControl tabInfringementandDriverLetter;
		private System.Windows.Forms.GroupBox groupBoxLegislation;
		private System.Windows.Forms.CheckBox chkBoxWorkTimeDirectives;
		private System.Windows.Forms.GroupBox groupBoxCouncilRegulation;
		private System.Windows.Forms.GroupBox groupBoxModesForBreaks;
		private System.Windows.Forms.RadioButton radioButtonRestingPassive;
		private System.Windows.Forms.RadioButton radioButtonResting;
		private System.Windows.Forms.CheckBox chkBoxDoubleManning;
		private System.Windows.Forms.RadioButton radioBtnCouncilRegulationNo561;
		private System.Windows.Forms.RadioButton radioBtnCouncilRegulationNo3820;
		/// <summary>
		/// These three letter texts belong to the language selected in cboDriverLanguage. They are
		/// filled from the KT_LANGUAGE row on load and on every language change, and saved through
		/// SaveSettingsDriverLetterTab.
		/// </summary>
		private System.Windows.Forms.TextBox txtConclusion;
		private System.Windows.Forms.TextBox txtIntroductory;
		private System.Windows.Forms.TextBox txtSalutation;
		/// <summary>
		/// Bound to KT_LANGUAGE with the language code as both the display and the value column.
		/// Its Text therefore doubles as the key that the save and load code pass to Rows.Find on
		/// that table.
		/// </summary>
		private System.Windows.Forms.ComboBox cboDriverLanguage;
		private System.Windows.Forms.GroupBox groupBoxDriverLetter;		
		private System.Windows.Forms.Button m_cmdCancel;
		private System.Windows.Forms.GroupBox groupBoxCmd;
		/// <summary>
		/// Update date read from the first KT_PARAM_SETTINGS row in LoadParameters and sent back
		/// unchanged as Last_Update_Date on every infringement save. It keeps the default DateTime
		/// value until a load finds rows.
		/// </summary>
		private DateTime m_InfringementTab_Last_Update_Date;
		/// <summary>
		/// Host window that supplies the icon folder path and receives the two callback delegates
		/// registered at the end of construction.
		/// </summary>
		private MainWindow m_MainWindow=null;		
		/// <summary>
		/// These three panels belong to the main window. AttachToContentPanel empties all three and
		/// moves this form's controls into two of them, so they must be non-null before the
		/// constructor reaches that call.
		/// </summary>
		private System.Windows.Forms.Panel m_PanelContentNavBar=null;
		private System.Windows.Forms.Panel m_PanelContent=null;
		private System.Windows.Forms.Panel m_PanelCountryIdentifier=null;
		private System.Windows.Forms.Label lblConclusion;
		private System.Windows.Forms.Label lblIntroductory;
		private System.Windows.Forms.Label lblSalutation;
		private System.Windows.Forms.Label lblDriverLanguage;
		private System.Windows.Forms.PictureBox pictureFlagCountry;
		/// <summary>
		/// Replaced on every LoadParameters call. Its tables are looked up by name:
		/// KT_PARAM_SETTINGS, KT_LANGUAGE and KT_WORKINGDIR. The Ok, tab-switch, language and
		/// directive handlers all read from it, so each of them relies on an earlier load that
		/// produced these tables.
		/// </summary>
		private DataSet m_dsSettings = null;
		/// <summary>
		/// Taken from the global AutoSave setting. While it is true, switching tabs saves the page
		/// being left and then reloads both pages.
		/// </summary>
		private bool m_AutoSave = false;
		private System.Windows.Forms.CheckBox chkScopeFerry;
		private System.Windows.Forms.CheckBox chkboxAllowExtendedWeeklyResting;
		private System.Windows.Forms.Button m_cmdOk;
		private System.Windows.Forms.CheckBox chkDriverPlanner;
		/// <summary>
		/// Set true at the end of every Ok click that gets past the -2 check, even when an error
		/// message was shown. It is handed to the main window through ResultedCallback, and nothing
		/// in this class sets it back to false.
		/// </summary>
		private bool m_bResult=false;
		private System.Windows.Forms.RadioButton radioBtnECCouncilRegulation561Dir2009;
		private System.Windows.Forms.Label lblDirective;
		/// <summary>
		/// BindDirective binds it to a two-column table of localized directive names and stored
		/// values. It is unbound and disabled whenever the working-time directive box is unticked.
		/// </summary>
		private System.Windows.Forms.ComboBox cboWorkingDirective;
		private System.Windows.Forms.GroupBox groupBoxSetting;
		private System.Windows.Forms.GroupBox groupBoxWorkingTime;
		private System.Windows.Forms.RadioButton radioBtnAETRAccord;
		/// <summary>
		/// Saved as CommissionImplementingDecision. LoadParameters ticks it only when that
		/// parameter reads "1".
		/// </summary>
		private System.Windows.Forms.CheckBox chkComm2011;

		//	To check whether any fields in infringement tab or driver letter tab has been modified by user
		//	Whether in Infringement tab any field has been changed or not
		private Hashtable m_OldValues  = new Hashtable();
		//Added for driver planner checkbox towards US 461
		public	bool bDrvPl = false;
		//Added for ferry operations checkbox towards US 461
		public	bool bFerryOp = false;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent is empty, so all controls are created and laid out here by hand.
		/// Afterwards they get localized captions and fonts, move into the main window's panels,
		/// are filled from the database and get tool tips, in that order. The panel parameters are
		/// passed by ref but are only read.
		/// </summary>
		public UISystemSettingsInf(MainWindow inm_MainWindow, ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
		{
			// The host window and panels are stored before anything else because
			// AttachToContentPanel and the image-loading handlers work through these fields.
			m_MainWindow=inm_MainWindow;
			m_PanelContentNavBar=inPanelContentNavBar;
			m_PanelContent=inPanelContent;
			m_PanelCountryIdentifier=inPanelCountryIdentifier; 
			InitializeComponent();
				
			//Create the controls.
			tabInfringementandDriverLetter = new System.Windows.Forms.TabControl();
			// The control fields are assigned in this block. Every later step, including the
			// resource captions and LoadParameters, dereferences them, so a control added to the
			// layout must also be created here.
			tabInfringement = new System.Windows.Forms.TabPage();
			groupBoxLegislation = new System.Windows.Forms.GroupBox();
			chkBoxWorkTimeDirectives = new System.Windows.Forms.CheckBox();
			groupBoxCouncilRegulation = new System.Windows.Forms.GroupBox();
			chkScopeFerry = new System.Windows.Forms.CheckBox();
			chkboxAllowExtendedWeeklyResting = new System.Windows.Forms.CheckBox();
			groupBoxModesForBreaks = new System.Windows.Forms.GroupBox();
			radioButtonRestingPassive = new System.Windows.Forms.RadioButton();
			radioButtonResting = new System.Windows.Forms.RadioButton();
			chkBoxDoubleManning = new System.Windows.Forms.CheckBox();
			radioBtnCouncilRegulationNo561 = new System.Windows.Forms.RadioButton();
			radioBtnCouncilRegulationNo3820 = new System.Windows.Forms.RadioButton();
			tabDriverLetter = new System.Windows.Forms.TabPage();
			groupBoxDriverLetter = new System.Windows.Forms.GroupBox();
			pictureFlagCountry = new System.Windows.Forms.PictureBox();
			txtConclusion = new System.Windows.Forms.TextBox();
			lblConclusion = new System.Windows.Forms.Label();
			lblIntroductory = new System.Windows.Forms.Label();
			txtIntroductory = new System.Windows.Forms.TextBox();
			txtSalutation = new System.Windows.Forms.TextBox();
			lblSalutation = new System.Windows.Forms.Label();
			cboDriverLanguage = new System.Windows.Forms.ComboBox();
			lblDriverLanguage = new System.Windows.Forms.Label();
			groupBoxCmd = new System.Windows.Forms.GroupBox();
			m_cmdOk = new System.Windows.Forms.Button();
			m_cmdCancel = new System.Windows.Forms.Button();
			chkDriverPlanner = new System.Windows.Forms.CheckBox();
			groupBoxSetting = new System.Windows.Forms.GroupBox();
			groupBoxWorkingTime = new System.Windows.Forms.GroupBox();
			radioBtnECCouncilRegulation561Dir2009 = new System.Windows.Forms.RadioButton();
			lblDirective = new System.Windows.Forms.Label();
			cboWorkingDirective = new System.Windows.Forms.ComboBox();
			groupBoxSetting.SuspendLayout();
			groupBoxWorkingTime.SuspendLayout();	
			radioBtnAETRAccord = new System.Windows.Forms.RadioButton();
			chkComm2011 = new System.Windows.Forms.CheckBox();
			// Layout is suspended on the containers before children are added and resumed after
			// all positions are set, so positions are computed once instead of after every
			// AddRange.
			tabInfringementandDriverLetter.SuspendLayout();
			tabInfringement.SuspendLayout();
			groupBoxLegislation.SuspendLayout();
			groupBoxCouncilRegulation.SuspendLayout();
			groupBoxModesForBreaks.SuspendLayout();
			tabDriverLetter.SuspendLayout();
			groupBoxDriverLetter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureFlagCountry)).BeginInit();
			groupBoxCmd.SuspendLayout();
			this.SuspendLayout();
			//
			// tabInfringementandDriverLetter
			//
			this.tabInfringementandDriverLetter.Controls.AddRange(new System.Windows.Forms.Control[] {
																										  this.tabInfringement,
																										  this.tabDriverLetter});
			// The tab control starts at the origin of this form. AttachToContentPanel later moves
			// it to (10, 10) inside the content panel.
			this.tabInfringementandDriverLetter.Location = new System.Drawing.Point(0, 0);
			this.tabInfringementandDriverLetter.Name = "tabInfringementandDriverLetter";
			this.tabInfringementandDriverLetter.SelectedIndex = 0;
			this.tabInfringementandDriverLetter.Size = new System.Drawing.Size(512, 415);
			// The handler is subscribed after the initial SelectedIndex assignment, so building
			// the control cannot trigger an auto-save.
			this.tabInfringementandDriverLetter.SelectedIndexChanged += new System.EventHandler(this.TbcSettingsSelectedIndexChanged);
			this.tabInfringementandDriverLetter.TabIndex = 1;			
			//Infringement & Workingtiem tab
			this.tabInfringement.Controls.Add(this.groupBoxLegislation);
			// Both tab pages sit at (4, 22) inside the 512x415 tab control, below the row of tab
			// headers.
			this.tabInfringement.Location = new System.Drawing.Point(4, 22);
			this.tabInfringement.Name = "tabInfringement";
			this.tabInfringement.Size = new System.Drawing.Size(504, 385);
			this.tabInfringement.TabIndex = 0;
			//
			// groupBoxLegislation
			//
			this.groupBoxLegislation.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.groupBoxCouncilRegulation,
																							   this.groupBoxSetting,
																							   this.groupBoxWorkingTime,
																							   this.groupBoxModesForBreaks});
		
			// Stacks four group boxes by their Y positions: council regulation at 15, settings at
			// 111, working time at 268 and break modes at 322. Their heights keep them from
			// overlapping within the 380-pixel box.
			this.groupBoxLegislation.Location = new System.Drawing.Point(12, 3);
			this.groupBoxLegislation.Name = "groupBoxLegislation";
			this.groupBoxLegislation.Size = new System.Drawing.Size(480, 380);
			this.groupBoxLegislation.TabIndex = 0;
			this.groupBoxLegislation.TabStop = false;
			//
			// chkBoxWorkTimeDirectives
			//
			this.chkBoxWorkTimeDirectives.Location = new System.Drawing.Point(40, 354);
			// The position assigned just above is overwritten further down, where this box gets
			// (24, 97) inside groupBoxSetting.
			this.chkBoxWorkTimeDirectives.Name = "chkBoxWorkTimeDirectives";
			this.chkBoxWorkTimeDirectives.Size = new System.Drawing.Size(320, 32);
			this.chkBoxWorkTimeDirectives.TabIndex = 1;
			//
			// groupBoxCouncilRegulation
			//
			this.groupBoxCouncilRegulation.Controls.AddRange(new System.Windows.Forms.Control[] {
																									this.radioBtnCouncilRegulationNo561,
																									this.radioBtnCouncilRegulationNo3820,
																									this.radioBtnECCouncilRegulation561Dir2009,
																									this.radioBtnAETRAccord});
			// The four regulation radio buttons share this box, so checking one clears the other
			// three. LoadParameters and both save paths rely on at most one of them being checked.
			this.groupBoxCouncilRegulation.Location = new System.Drawing.Point(16, 15);
			this.groupBoxCouncilRegulation.Name = "groupBoxCouncilRegulation";
			this.groupBoxCouncilRegulation.Size = new System.Drawing.Size(448, 94);
			this.groupBoxCouncilRegulation.TabIndex = 0;
			this.groupBoxCouncilRegulation.TabStop = false;
			//
			// chkboxAllowExtendedWeeklyResting
			//
			this.chkboxAllowExtendedWeeklyResting.Location = new System.Drawing.Point(24, 34);
			// LoadParameters ticks this box when the ExtendedWeeklyRest parameter is "1", and
			// saves copy it to AllowExtendedWeeklyRest.
			this.chkboxAllowExtendedWeeklyResting.Name = "chkboxAllowExtendedWeeklyResting";
			this.chkboxAllowExtendedWeeklyResting.Size = new System.Drawing.Size(392, 30);
			this.chkboxAllowExtendedWeeklyResting.TabIndex = 9;
			this.chkboxAllowExtendedWeeklyResting.CheckedChanged += new System.EventHandler(this.chkboxAllowExtendedWeeklyResting_CheckedChanged);
			//
			// groupBoxModesForBreaks
			//
			this.groupBoxModesForBreaks.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.radioButtonRestingPassive,
																								 this.radioButtonResting});
			// Resting and RestingPassive share this box and cannot both be checked. Saves turn
			// Resting into BreakModes 0 and anything else into 1.
			this.groupBoxModesForBreaks.Location = new System.Drawing.Point(16, 322);
			this.groupBoxModesForBreaks.Name = "groupBoxModesForBreaks";
			this.groupBoxModesForBreaks.Size = new System.Drawing.Size(448, 35);
			this.groupBoxModesForBreaks.TabIndex = 0;
			this.groupBoxModesForBreaks.TabStop = false;
			//
			// radioButtonRestingPassive
			//
			this.radioButtonRestingPassive.Checked = true;
			// RestingPassive starts checked, so a break mode is selected even before
			// LoadParameters. LoadParameters then picks RestingPassive when
			// IncludePassiveAsRestActivity is "1" and Resting otherwise.
			this.radioButtonRestingPassive.Location = new System.Drawing.Point(230, 15);
			this.radioButtonRestingPassive.Name = "radioButtonRestingPassive";
			this.radioButtonRestingPassive.Size = new System.Drawing.Size(152, 15);
			this.radioButtonRestingPassive.TabIndex = 18;
			this.radioButtonRestingPassive.TabStop = true;
			//
			// radioButtonResting
			//
			this.radioButtonResting.Location = new System.Drawing.Point(24, 15);
			this.radioButtonResting.Name = "radioButtonResting";
			this.radioButtonResting.Size = new System.Drawing.Size(144, 15);
			this.radioButtonResting.TabIndex = 17;
			//
			// chkBoxDoubleManning
			//
			this.chkBoxDoubleManning.Location = new System.Drawing.Point(24, 13);
			this.chkBoxDoubleManning.Name = "chkBoxDoubleManning";
			this.chkBoxDoubleManning.Size = new System.Drawing.Size(392, 30);
			this.chkBoxDoubleManning.TabIndex = 8;
			//
			// radioBtnCouncilRegulationNo561
			//
			this.radioBtnCouncilRegulationNo561.Checked = false;
			// Both this button and the 3820 one start unchecked. The stored CouncilRegulation
			// value read in LoadParameters decides which of the four regulation buttons ends up
			// checked.
			this.radioBtnCouncilRegulationNo561.Location = new System.Drawing.Point(24, 14);
			this.radioBtnCouncilRegulationNo561.Name = "radioBtnCouncilRegulationNo561";
			this.radioBtnCouncilRegulationNo561.Size = new System.Drawing.Size(384, 30);
			this.radioBtnCouncilRegulationNo561.TabIndex = 5;
			//
			// radioBtnCouncilRegulationNo3820
			//
			this.radioBtnCouncilRegulationNo3820.Checked = false;
			this.radioBtnCouncilRegulationNo3820.Location = new System.Drawing.Point(24, 13);
			this.radioBtnCouncilRegulationNo3820.Name = "radioBtnCouncilRegulationNo3820";
			this.radioBtnCouncilRegulationNo3820.Size = new System.Drawing.Size(392, 30);
			this.radioBtnCouncilRegulationNo3820.TabIndex = 4;
			// Hidden from the user, yet LoadParameters can still check it when the stored
			// regulation is "0". Both save paths then send CouncilRegulation 0.
			this.radioBtnCouncilRegulationNo3820.Visible=false;
			//
			//DriverLetter tab
			//
			this.tabDriverLetter.Controls.Add(this.groupBoxDriverLetter);
			this.tabDriverLetter.Location = new System.Drawing.Point(4, 22);
			this.tabDriverLetter.Name = "tabDriverLetter";
			this.tabDriverLetter.Size = new System.Drawing.Size(504, 390);
			this.tabDriverLetter.TabIndex = 3;
			//
			// groupBoxDriverLetter
			//
			this.groupBoxDriverLetter.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.pictureFlagCountry,
																							   this.txtConclusion,
																							   this.lblConclusion,
																							   this.lblIntroductory,
																							   this.txtIntroductory,
																							   this.txtSalutation,
																							   this.lblSalutation,
																							   this.cboDriverLanguage,
																							   this.lblDriverLanguage});
			// Holds the language picker with its flag, the one-line salutation and the two
			// multi-line text boxes for the introductory and concluding texts.
			this.groupBoxDriverLetter.Location = new System.Drawing.Point(8, 8);
			this.groupBoxDriverLetter.Name = "groupBoxDriverLetter";
			this.groupBoxDriverLetter.Size = new System.Drawing.Size(488, 376);
			this.groupBoxDriverLetter.TabIndex = 0;
			this.groupBoxDriverLetter.TabStop = false;			
			//
			// pictureFlagCountry
			//
			this.pictureFlagCountry.Location = new System.Drawing.Point(216, 28);
			// AutoSize makes the box take the size of whichever flag icon is loaded, so the 19x16
			// size only applies until an image is set.
			this.pictureFlagCountry.Name = "pictureFlagCountry";
			this.pictureFlagCountry.Size = new System.Drawing.Size(19, 16);
			this.pictureFlagCountry.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureFlagCountry.TabIndex = 9;
			this.pictureFlagCountry.TabStop = false;
			//
			// txtConclusion
			//
			this.txtConclusion.Location = new System.Drawing.Point(248, 128);
			// Each letter text is limited to 1024 characters in the editor: introductory,
			// conclusion and salutation alike.
			this.txtConclusion.MaxLength=1024;
			this.txtConclusion.Multiline = true;
			this.txtConclusion.Name = "txtConclusion";
			this.txtConclusion.Size = new System.Drawing.Size(232, 240);
			this.txtConclusion.TabIndex = 7;
			//
			// lblConclusion
			//
			this.lblConclusion.Location = new System.Drawing.Point(248, 104);
			this.lblConclusion.Name = "lblConclusion";
			this.lblConclusion.Size = new System.Drawing.Size(160, 16);
			this.lblConclusion.TabIndex = 0;
			//
			// lblIntroductory
			//
			this.lblIntroductory.Location = new System.Drawing.Point(8, 104);
			this.lblIntroductory.Name = "lblIntroductory";
			this.lblIntroductory.Size = new System.Drawing.Size(160, 16);
			this.lblIntroductory.TabIndex = 0;
			//
			// txtIntroductory
			//
			this.txtIntroductory.Location = new System.Drawing.Point(8, 128);
			this.txtIntroductory.MaxLength=1024;
			this.txtIntroductory.Multiline = true;
			this.txtIntroductory.Name = "txtIntroductory";
			this.txtIntroductory.Size = new System.Drawing.Size(232, 240);
			this.txtIntroductory.TabIndex = 4;
			//
			// txtSalutation
			//
			this.txtSalutation.Location = new System.Drawing.Point(152, 64);
			// The salutation is single-line, unlike the two multi-line texts below it, but has the
			// same 1024-character limit.
			this.txtSalutation.MaxLength=1024;
			this.txtSalutation.Name = "txtSalutation";
			this.txtSalutation.Size = new System.Drawing.Size(320, 20);
			this.txtSalutation.TabIndex = 3;
			//
			// lblSalutation
			//
			this.lblSalutation.Location = new System.Drawing.Point(8, 64);
			this.lblSalutation.Name = "lblSalutation";
			this.lblSalutation.Size = new System.Drawing.Size(128, 16);
			this.lblSalutation.TabIndex = 2;
			//
			// cboDriverLanguage
			//
			this.cboDriverLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// With DropDownList only listed codes can be chosen. When LoadParameters assigns Text,
			// the list selects the matching item instead of accepting free text.
			this.cboDriverLanguage.Location = new System.Drawing.Point(152, 24);
			this.cboDriverLanguage.Name = "cboDriverLanguage";
			this.cboDriverLanguage.Size = new System.Drawing.Size(64, 21);
			this.cboDriverLanguage.TabIndex = 1;
			// Every selection change rebinds the list and refreshes the flag and the three letter
			// texts from KT_LANGUAGE.
			this.cboDriverLanguage.SelectedIndexChanged += new System.EventHandler(this.m_cboLanguageChanged);	
			//
			// lblDriverLanguage
			//
			this.lblDriverLanguage.Location = new System.Drawing.Point(8, 24);
			this.lblDriverLanguage.Name = "lblDriverLanguage";
			this.lblDriverLanguage.Size = new System.Drawing.Size(136, 23);
			this.lblDriverLanguage.TabIndex = 0;
			//
			// groupBoxCmd put commands <Ok> and <Cancel>
			//
			this.groupBoxCmd.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.m_cmdOk,
																					  this.m_cmdCancel});
			// The Ok and Cancel buttons are built inside this box, but AttachToContentPanel moves
			// them into the main window's navigation panel.
			this.groupBoxCmd.Location = new System.Drawing.Point(8, 424);
			this.groupBoxCmd.Name = "groupBoxCmd";
			this.groupBoxCmd.Size = new System.Drawing.Size(200, 56);
			this.groupBoxCmd.TabIndex = 3;
			this.groupBoxCmd.TabStop = false;		
			//
			// m_cmdOk
			//
			this.m_cmdOk.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdOk.Location = new System.Drawing.Point(8, 10);
			this.m_cmdOk.Name = "m_cmdOk";
			this.m_cmdOk.Size = new System.Drawing.Size(68, 40);
			this.m_cmdOk.TabIndex = 6;
			// The ampersand marks the mnemonic letter. This text is replaced by the resource
			// caption set later in the constructor.
			this.m_cmdOk.Text = "&Ok";
			this.m_cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdOk.UseVisualStyleBackColor = false;
			// Ok saves both pages through the business layer; Cancel only reloads from the
			// database, which throws away any edits.
			this.m_cmdOk.Click += new System.EventHandler(this.m_cmdOk_Click);
			//
			// m_cmdCancel
			//
			this.m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdCancel.Location = new System.Drawing.Point(80, 10);
			this.m_cmdCancel.Name = "m_cmdCancel";
			this.m_cmdCancel.Size = new System.Drawing.Size(68, 40);
			this.m_cmdCancel.TabIndex = 5;
			this.m_cmdCancel.Text = "&Cancel";
			this.m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdCancel.UseVisualStyleBackColor = false;
			this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
			//
			// chkDriverPlanner
			//
			this.chkDriverPlanner.Location = new System.Drawing.Point(24, 55);
			this.chkDriverPlanner.Name = "chkDriverPlanner";
			this.chkDriverPlanner.Size = new System.Drawing.Size(392, 30);
			this.chkDriverPlanner.TabIndex = 10;
			// The caption comes from ResourceHandler for the culture held in Globals. Checkbox
			// captions set here are not overwritten later, except chkComm2011's, which is assigned
			// again with the other captions.
			this.chkDriverPlanner.Text = ResourceHandler.GetValue("Infringement.DrvPlanner", Globals.GetInstance().Culture);
			//
			// chkScopeFerry
			//
			this.chkScopeFerry.Location = new System.Drawing.Point(24, 76);
			this.chkScopeFerry.Name = "chkScopeFerry";
			this.chkScopeFerry.Size = new System.Drawing.Size(392, 30);
			this.chkScopeFerry.TabIndex = 11;
			this.chkScopeFerry.Text = ResourceHandler.GetValue("Infringement.FerryOpr", Globals.GetInstance().Culture);
			//
			// radioBtnECCouncilRegulation561Dir2009
			//
			this.radioBtnECCouncilRegulation561Dir2009.Location = new System.Drawing.Point(24, 34);
			// This third regulation choice is saved as code 2 and checked by LoadParameters when
			// the stored regulation is "2".
			this.radioBtnECCouncilRegulation561Dir2009.Name = "radioBtnECCouncilRegulation561Dir2009";
			this.radioBtnECCouncilRegulation561Dir2009.Size = new System.Drawing.Size(392, 30);
			this.radioBtnECCouncilRegulation561Dir2009.TabIndex = 6;
			this.radioBtnECCouncilRegulation561Dir2009.TabStop = true;
			//
			// chkBoxWorkTimeDirectives
			//
			this.chkBoxWorkTimeDirectives.Location = new System.Drawing.Point(24, 97);
			this.chkBoxWorkTimeDirectives.Name = "chkBoxWorkTimeDirectives";
			this.chkBoxWorkTimeDirectives.Size = new System.Drawing.Size(392, 30);
			this.chkBoxWorkTimeDirectives.TabIndex = 12;
			// Ticking or unticking this box rebinds and enables, or unbinds and disables, the
			// directive combo box in groupBoxWorkingTime.
			this.chkBoxWorkTimeDirectives.CheckedChanged += new System.EventHandler(this.chkBoxWorkTimeDirectives_CheckedChanged);
			//
			// lblDirective
			//
			this.lblDirective.Location = new System.Drawing.Point(24, 20);
			this.lblDirective.Name = "lblDirective";
			this.lblDirective.Size = new System.Drawing.Size(80, 24);
			this.lblDirective.TabIndex = 0;
			//
			// cboWorkingDirective
			//
			this.cboWorkingDirective.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// Also a DropDownList, so SelectedValue can only take a value that exists in the table
			// bound by BindDirective.
			this.cboWorkingDirective.Location = new System.Drawing.Point(110, 20);
			this.cboWorkingDirective.Name = "cboDriverLanguage";
			this.cboWorkingDirective.Size = new System.Drawing.Size(145, 24);
			this.cboWorkingDirective.TabIndex = 14;
			//
			// groupBoxSetting
			//
			this.groupBoxSetting.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.chkBoxDoubleManning,
																						  this.chkboxAllowExtendedWeeklyResting,
																						  this.chkDriverPlanner,
																						  this.chkScopeFerry,
																						  this.chkBoxWorkTimeDirectives,
																					      this.chkComm2011});
			// Holds six checkboxes spaced about 21 pixels apart, from Y 13 to 118: double manning,
			// extended weekly rest, driver planner, ferry, working-time directive and chkComm2011.
			this.groupBoxSetting.Location = new System.Drawing.Point(16, 111);
			this.groupBoxSetting.Name = "groupBoxSetting";
			this.groupBoxSetting.Size = new System.Drawing.Size(448, 154);
			this.groupBoxSetting.TabIndex = 0;
			this.groupBoxSetting.TabStop = false;			
			//
			// groupBoxWorkingTime
			//
			this.groupBoxWorkingTime.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.lblDirective,
																							  this.cboWorkingDirective});
			// Holds only the directive label and combo box; LoadParameters and the directive
			// checkbox handler enable or disable the combo.
			this.groupBoxWorkingTime.Location = new System.Drawing.Point(16, 268);
			this.groupBoxWorkingTime.Name = "groupBoxWorkingTime";
			this.groupBoxWorkingTime.Size = new System.Drawing.Size(448, 50);
			this.groupBoxWorkingTime.TabIndex = 0;
			this.groupBoxWorkingTime.TabStop = false;
			//
			// chkComm2011
			//
			this.chkComm2011.Location = new System.Drawing.Point(24, 118);
			this.chkComm2011.Name = "chkComm2011";
			this.chkComm2011.Size = new System.Drawing.Size(392, 30);
			this.chkComm2011.TabIndex = 13;
			this.chkComm2011.Text = ResourceHandler.GetValue("UISystemSettingsInf.chkComm2011",Globals.GetInstance().Culture); 
			//
			// radioBtnAETRAccord 
			//
			this.radioBtnAETRAccord.Location = new System.Drawing.Point(24, 52);
			// The AETR button is 40 pixels high, taller than its neighbours, and is saved as
			// regulation code 3.
			this.radioBtnAETRAccord.Name = "radioBtnAETRAccord";
			this.radioBtnAETRAccord.Size = new System.Drawing.Size(392, 40);
			this.radioBtnAETRAccord.TabIndex = 7;
			this.radioBtnAETRAccord.TabStop = true;
			//
			// UISystemSettingsInf
			//
			this.ClientSize = new System.Drawing.Size(512, 470);
			this.Controls.Add(this.groupBoxCmd);
			this.Controls.Add(this.tabInfringementandDriverLetter);
			this.Name = "UISystemSettingsInf";
			this.Load += new System.EventHandler(this.UISystemSettingsInf_Load);
			tabInfringementandDriverLetter.ResumeLayout(false);			
			tabInfringement.ResumeLayout(false);			
			groupBoxLegislation.ResumeLayout(false);
			groupBoxCouncilRegulation.ResumeLayout(false);
			groupBoxModesForBreaks.ResumeLayout(false);
			tabDriverLetter.ResumeLayout(false);
			groupBoxDriverLetter.ResumeLayout(false);
			groupBoxDriverLetter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureFlagCountry)).EndInit();
			groupBoxCmd.ResumeLayout(false);
			this.ResumeLayout(false);
			this.AutoScale = true;
			// Scale factors are relative to an 800x600 screen. On a 1280x1024 primary screen the
			// tab control is scaled by 1.6 horizontally and about 1.71 vertically; the Ok and
			// Cancel buttons are not scaled.
			float local_width=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			float local_height=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			this.tabInfringementandDriverLetter.Scale(local_width / 800, local_height / 600);
			// Registers this screen with the main window. CallbackListener lets the host ask about
			// unsaved edits; ResultListener lets it read m_bResult.
			m_MainWindow.CallbackListener=new CallbackDelegate(this.ReceiveCallback);
			m_MainWindow.ResultListener=new ResultDelegate(this.ResultedCallback);
			// If the AutoSave lookup yields null, Convert.ToBoolean returns false, and auto-save
			// stays off.
			m_AutoSave = Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]);
			// Starts on the infringement page. The index is already 0, so this assignment raises
			// no SelectedIndexChanged and triggers no auto-save.
			tabInfringementandDriverLetter.SelectedIndex = 0;
			// Buttons take the ContentNavBar font and everything else takes the Content font. Both
			// fonts are built from font name and size settings kept in Globals.
			Font fontControl=new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]));
			Font fontGroupbox=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]));
			//Load Contol Values
			groupBoxLegislation.Text=ResourceHandler.GetValue("UISystemSettingsInf.LegislationUnderConsiderationGroupBox",Globals.GetInstance().Culture);
			groupBoxLegislation.Font=fontGroupbox;
			groupBoxCouncilRegulation.Text=ResourceHandler.GetValue("UISystemSettingsInf.CouncilRegulationGroupBox",Globals.GetInstance().Culture);
			groupBoxCouncilRegulation.Font=fontGroupbox;
			groupBoxModesForBreaks.Text=ResourceHandler.GetValue("UISystemSettingsInf.ModesForBreaksGroupBox",Globals.GetInstance().Culture);
			groupBoxModesForBreaks.Font=fontGroupbox;
			tabInfringement.Text=ResourceHandler.GetValue("UISystemSettingsInf.InfringementTab",Globals.GetInstance().Culture);
			tabInfringement.Font=fontGroupbox;
			tabDriverLetter.Text=ResourceHandler.GetValue("UISystemSettingsInf.DriverLetterTab",Globals.GetInstance().Culture);
			tabDriverLetter.Font=fontGroupbox;
			radioBtnCouncilRegulationNo3820.Text=ResourceHandler.GetValue("UISystemSettingsInf.CouncilRegulationNo3820Text",Globals.GetInstance().Culture);
			radioBtnCouncilRegulationNo3820.Font=fontGroupbox;
			radioBtnCouncilRegulationNo561.Text=ResourceHandler.GetValue("UISystemSettingsInf.CouncilRegulationNo561",Globals.GetInstance().Culture);
			radioBtnCouncilRegulationNo561.Font=fontGroupbox;
			radioButtonResting.Text=ResourceHandler.GetValue("UISystemSettingsInf.Resting",Globals.GetInstance().Culture);
			radioButtonResting.Font=fontGroupbox;
			radioButtonRestingPassive.Text=ResourceHandler.GetValue("UISystemSettingsInf.RestingPassive",Globals.GetInstance().Culture);
			radioButtonRestingPassive.Font=fontGroupbox;
			chkBoxDoubleManning.Text=ResourceHandler.GetValue("UISystemSettingsInf.DoubleManning",Globals.GetInstance().Culture);
			chkBoxDoubleManning.Font=fontGroupbox;
			chkboxAllowExtendedWeeklyResting.Text=ResourceHandler.GetValue("UISystemSettingsInf.AllowExtendedWeeklyResting",Globals.GetInstance().Culture);
			chkboxAllowExtendedWeeklyResting.Font=fontGroupbox;
			chkBoxWorkTimeDirectives.Text=ResourceHandler.GetValue("UISystemSettingsInf.WorkTimeDirectives",Globals.GetInstance().Culture);
			chkBoxWorkTimeDirectives.Font=fontGroupbox;
			lblDriverLanguage.Text=ResourceHandler.GetValue("UISystemSettingsInf.DriverLanguage",Globals.GetInstance().Culture);
			lblDriverLanguage.Font=fontGroupbox;
			lblSalutation.Text=ResourceHandler.GetValue("UISystemSettingsInf.Salutation",Globals.GetInstance().Culture);
			lblSalutation.Font=fontGroupbox;
			// The salutation starts empty; LoadParameters fills it from the KT_LANGUAGE row of the
			// stored language.
			txtSalutation.Text="";
			txtSalutation.Font=fontGroupbox;
			lblIntroductory.Text=ResourceHandler.GetValue("UISystemSettingsInf.Introductory",Globals.GetInstance().Culture);
			lblIntroductory.Font=fontGroupbox;
			txtIntroductory.Font=fontGroupbox;
			lblConclusion.Text=ResourceHandler.GetValue("UISystemSettingsInf.Conclusion",Globals.GetInstance().Culture);
			lblConclusion.Font=fontGroupbox;
			txtConclusion.Font=fontGroupbox;
			m_cmdOk.Text=ResourceHandler.GetValue("UISystemSettingsInf.Ok",Globals.GetInstance().Culture);
			// Button images are read from "OK.Ico" and "Cancel.Ico" in the main window's icon
			// folder, so those files must exist there when the screen is built.
			m_cmdOk.Image = new Bitmap(inm_MainWindow.GetIconLocation() + "OK.Ico");
			m_cmdOk.BackColor = SystemColors.ActiveBorder;
			m_cmdOk.Font=fontControl;
			m_cmdOk.ForeColor=(Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdCancel.Text=ResourceHandler.GetValue("UISystemSettingsInf.Cancel",Globals.GetInstance().Culture);
			m_cmdCancel.Image = new Bitmap(inm_MainWindow.GetIconLocation() + "Cancel.Ico");
			m_cmdCancel.BackColor = SystemColors.ActiveBorder;
			m_cmdCancel.Font=fontControl;
			m_cmdCancel.ForeColor= (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			groupBoxSetting.Text=ResourceHandler.GetValue("UISystemSettingsInf.SettingGroupBox",Globals.GetInstance().Culture);
			groupBoxSetting.Font=fontGroupbox;
			groupBoxWorkingTime.Text=ResourceHandler.GetValue("UISystemSettingsInf.WorkingTimeGroupBox",Globals.GetInstance().Culture);
			groupBoxWorkingTime.Font=fontGroupbox;
			radioBtnECCouncilRegulation561Dir2009.Text=ResourceHandler.GetValue("UISystemSettingsInf.radioBtnECCouncilRegulation561Dir2009",Globals.GetInstance().Culture);
			radioBtnECCouncilRegulation561Dir2009.Font=fontGroupbox;
			lblDirective.Text=ResourceHandler.GetValue("UISystemSettingsInf.Directive",Globals.GetInstance().Culture);
			lblDirective.Font=fontGroupbox;
			chkComm2011.Text=ResourceHandler.GetValue("UISystemSettingsInf.chkComm2011",Globals.GetInstance().Culture);
			chkComm2011.Font=fontGroupbox;
			radioBtnAETRAccord.Text=ResourceHandler.GetValue("UISystemSettingsInf.radioBtnAETRAccord",Globals.GetInstance().Culture);
			radioBtnAETRAccord.Font=fontGroupbox;

			// AttachToContentPanel must run after every control exists, because it moves them.
			// LoadParameters then fills the moved controls and records the change snapshot, and
			// ToolTipUsage attaches hints to the buttons in their new panel.
			AttachToContentPanel();
			LoadParameters();
			ToolTipUsage();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		
		#endregion

		/// <summary>
		/// Rehosts the screen. It sets the help context, empties this form, puts the tab control
		/// into the content panel and the two buttons into the navigation bar, and leaves the
		/// country identifier panel empty.
		/// </summary>
		private void AttachToContentPanel()
		{
			// The help context becomes the topic stored under "INFSS" in the global help topics.
			Globals.GetInstance().HelpContextId=Convert.ToString(Globals.GetInstance().HelpTopics["INFSS"]);
			// Clearing the form first leaves nothing on the form itself. From here on the controls
			// live only in the main window's panels.
			this.Controls.Clear();
			m_PanelContent.SuspendLayout();
			m_PanelContent.Controls.Clear();
			tabInfringementandDriverLetter.Location = new System.Drawing.Point(10, 10);
			// Any previous content of the panel was removed just above, so the settings tab
			// control becomes its only child.
			m_PanelContent.Controls.Add(tabInfringementandDriverLetter);
			m_PanelContent.ResumeLayout();
			m_PanelContentNavBar.SuspendLayout();
			m_PanelContentNavBar.Controls.Clear();
			// Ok is added before Cancel, keeping the positions each button was given inside
			// groupBoxCmd.
			m_PanelContentNavBar.Controls.Add(m_cmdOk);
			m_PanelContentNavBar.Controls.Add(m_cmdCancel);			
			m_PanelContentNavBar.ResumeLayout();
			m_PanelCountryIdentifier.SuspendLayout();
			// The country identifier panel is cleared and nothing is added, so it stays empty
			// while this screen is shown.
			m_PanelCountryIdentifier.Controls.Clear();
			m_PanelCountryIdentifier.ResumeLayout();
		
		}	
	
		private void UISystemSettingsInf_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Saves both pages from the current controls. The infringement settings go first and then,
		/// unless that call returns -2, the driver letter. A 0 from the infringement save also
		/// updates the analysis rule. Afterwards the screen reloads from the database and m_bResult
		/// is set.
		/// </summary>
		private void m_cmdOk_Click(object sender, System.EventArgs e)
		{
			BOSystemSettingsInf objBOSystemSettingsInf = new BOSystemSettingsInf();
			// The regulation radios map to CouncilRegulation codes: radioBtnCouncilRegulationNo561
			// gives 1, radioBtnCouncilRegulationNo3820 gives 0,
			// radioBtnECCouncilRegulation561Dir2009 gives 2 and radioBtnAETRAccord gives 3. These
			// are the codes LoadParameters reads back. If none is checked, the VO keeps its
			// initial value. BreakModes is 0 for Resting and 1 otherwise.
			VOSystemSettingsInf objVOSystemSettingsInf = new VOSystemSettingsInf();

			//Populate Council Regulation
			if(radioBtnCouncilRegulationNo561.Checked)
				objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)1;
			else if(radioBtnCouncilRegulationNo3820.Checked)
				objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)0;
			else if(radioBtnECCouncilRegulation561Dir2009.Checked)
				objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)2;
			else if(radioBtnAETRAccord.Checked)
				objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)3;

			//Populate Mode for break on WTD
			objVOSystemSettingsInf.BreakModes=(BreakModes)(radioButtonResting.Checked?0:1);


			//Populate Checkboxes
			objVOSystemSettingsInf.DoubleManning=chkBoxDoubleManning.Checked;
			objVOSystemSettingsInf.AllowExtendedWeeklyRest=chkboxAllowExtendedWeeklyResting.Checked;
			objVOSystemSettingsInf.WorkingTimeDirective=chkBoxWorkTimeDirectives.Checked;
			// The date from the last load travels back with the save, so the business layer
			// receives the update date of the data this screen last read.
			objVOSystemSettingsInf.Last_Update_Date=m_InfringementTab_Last_Update_Date;
			// The directive is sent only while the working-time box is ticked, as the trimmed
			// SelectedValue of the bound directive table. Otherwise an empty string is stored.
			if ((chkBoxWorkTimeDirectives.Checked).Equals(true)) 
				objVOSystemSettingsInf.Directive=cboWorkingDirective.SelectedValue.ToString().Trim();
			else
				objVOSystemSettingsInf.Directive=String.Empty;
			// Planner, ferry and chkComm2011 states are copied as booleans. LoadParameters reads
			// them back as "1" for ticked.
			objVOSystemSettingsInf.DriverPlanner=chkDriverPlanner.Checked;
			objVOSystemSettingsInf.OutofScopeFerryOperations=chkScopeFerry.Checked;
			objVOSystemSettingsInf.CommissionImplementingDecision =chkComm2011.Checked;
			//Populate Label and textboxes			
			objVOSystemSettingsInf.DriverLanguage=cboDriverLanguage.Text.Trim();
			// The language code is trimmed, but the three letter texts are sent exactly as typed.
			objVOSystemSettingsInf.Salutation=txtSalutation.Text;
			objVOSystemSettingsInf.Introductory=txtIntroductory.Text;
			objVOSystemSettingsInf.Conclusion=txtConclusion.Text;		
			// The driver-letter update date comes from the KT_LANGUAGE row of the selected
			// language, found by primary key, and is sent as a lower-cased invariant string. It is
			// set only when KT_PARAM_SETTINGS has rows.
			if(m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Count>0)
				objVOSystemSettingsInf.Driver_Settings_Last_Update_Date=m_dsSettings.Tables["KT_LANGUAGE"].Rows.Find(cboDriverLanguage.Text.Trim())["KF_UPDATE_DATE"].ToString().ToLower(CultureInfo.InvariantCulture);

			
			// Return codes handled below: 0 leads to the analysis-rule update, -2 ends the click
			// with an error, and -1 is reported as an infringement failure. Any other value counts
			// as success in the message logic.
			int returnValueInfringementTab=objBOSystemSettingsInf.SaveSettingsInfTab(objVOSystemSettingsInf);
			
			// The analysis rule is updated only after a 0 return, before the driver letter is
			// saved.
			if (returnValueInfringementTab.Equals(0))
			{
				// The rule number is chosen from the global Settings table, not from the controls
				// just saved.
				String council_regulation=Globals.GetInstance().Settings["CouncilRegulation"].ToString();
				// AETR ("3") is folded into "1" here, so it gets the same numbers as the 561
				// branches.
				if(council_regulation.Equals("3"))
					council_regulation=council_regulation="1";
				// The branches compare WTD, upper-cased, with "TRUE" or "FALSE", and the planner
				// and ferry flags with "1".
				String WTD    =Globals.GetInstance().Settings["ChkWTD"].ToString();
				String driver_planner =Globals.GetInstance().Settings["CheckDriverPlanner"].ToString();
				String ferry_Opr  =Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();
				// Starts at 0, which is also the result for a regulation code other than "0", "1"
				// or "2". The branches are tried top to bottom and the first match wins.
				// Regulation "0" is decided by WTD alone, whatever the planner and ferry flags
				// say. Within "1" and "2", combinations with more flags on come before those with
				// fewer.
				Int16 value=0;
				//WTD ON, CR ON 3820, DP off, FO off
				if(WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && council_regulation.Equals("0"))
					value=5;
					//WTD off, CR ON 3820, DP off, FO off
				else if(WTD.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && council_regulation.Equals("0"))
					value=1;
					//WTD ON, CR ON 561, DP on, FO on
				else if(driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && council_regulation.Equals("1"))
					value=28;
					//WTD ON, CR ON 561, DP on, FO off
				else if(WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("1"))
					value=12;
					//WTD ON, CR ON 561, DP off, FO on
				else if(ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && council_regulation.Equals("1"))
					value=20;
					//WTD off, CR ON 561, DP on, FO on
				else if(driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("1"))
					value=24;
					//WTD off, CR ON 561, DP on, FO off
				else if(driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("1"))
					value=8;
					//WTD off, CR ON 561, DP off, FO on
				else if(ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("1"))
					value=16;
					//WTD ON, CR ON 561, DP off, FO off
				else if(WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && council_regulation.Equals("1"))
					value=4;
					//WTD off, CR ON 561, DP off, FO off
				else if(council_regulation.Equals("1"))
					value=0;					
				//CR 2009/3820, WTD on, DP on, FO on
				else if(driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && council_regulation.Equals("2"))
					value=156;
					//CR 2009/3820, WTD on, DP on, FO off
				else if(WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("2"))
					value=140;
					//CR 2009/3820, WTD on, DP off, FO on
				else if(ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && council_regulation.Equals("2"))
					value=148;
					//CR 2009/3820, WTD off, DP on, FO on
				else if(driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("2"))
					value=152;
					//CR 2009/3820, WTD off, DP on, FO off
				else if(driver_planner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("2"))
					value=136;
					//CR 2009/3820, WTD off, DP off, FO on
				else if(ferry_Opr.ToUpper(CultureInfo.InvariantCulture).Equals("1") && council_regulation.Equals("2"))
					value=144;
					//CR 2009/3820, WTD on, DP off, FO off
				else if(WTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && council_regulation.Equals("2"))
					value=132;
					//CR 2009/3820, WTD off, DP off, FO off
				else if(council_regulation.Equals("2"))
					value=128;
				// Within each regulation the chosen numbers add up: planner, ferry and WTD all on
				// gives 28, that is 8 + 16 + 4, the values of the branches where only one of them
				// is on. Each "2" value is the matching "1" value plus 128, for example 156 = 28 +
				// 128.
				BOReports objBOReports=new BOReports();
				int ret = objBOReports.UpdateAnalysisRule(value);
			}

			// On -2 the click ends here. The driver letter is not saved, the screen is not
			// reloaded and m_bResult keeps its value.
			if (returnValueInfringementTab.Equals(-2))
			{
				MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageErrorParameterSettingsNotFound",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// The driver letter is saved even when the infringement save returned -1, so one page
			// can be stored while the other fails.
			int returnValueDriverTab=objBOSystemSettingsInf.SaveSettingsDriverLetterTab(objVOSystemSettingsInf);

			// Each combination of -1 returns gets its own message. Only when neither save returned
			// -1 is the hour law engine flagged and success shown.
			if(returnValueInfringementTab==-1 && returnValueDriverTab==-1)
			{
				MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageErrorInfringementDriverUpdation",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else if(returnValueInfringementTab==-1 && returnValueDriverTab!=-1)
			{				
				MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageErrorInfringementUpdation",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else if(returnValueInfringementTab!=-1 && returnValueDriverTab==-1)
			{
				MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageErrorDriverUpdation",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				// SetFlagHourLawEngine runs on this path only, after both saves have returned
				// something other than -1.
				objBOSystemSettingsInf.SetFlagHourLawEngine();			
				MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageInfoSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			// Reloading refreshes the controls and the m_OldValues snapshot, so a following
			// CheckForChanges sees no difference.
			LoadParameters();
		    // Set after any outcome that reaches this point, including the -1 error messages
		    // above.
		    m_bResult = true;
		}

		/// <summary>
		/// Auto-save on tab switch. It saves only the page being left and then reloads both pages
		/// from the database.
		/// </summary>
		private void TbcSettingsSelectedIndexChanged(object sender, System.EventArgs e)
		{			
			// With auto-save off, switching tabs does nothing, and edits stay pending until Ok,
			// Cancel or the main window's callback.
			if(m_AutoSave)
			{
				BOSystemSettingsInf objBOSystemSettingsInf = new BOSystemSettingsInf();
				// With two pages, arriving at page 0 means leaving page 1, the driver letter; any
				// other index means leaving the infringement page.
				if (tabInfringementandDriverLetter.SelectedIndex == 0) // Leaving tab: Driver Letter
				{
					VOSystemSettingsInf objVOSystemSettingsInf = new VOSystemSettingsInf();
									
					// Only the driver-letter fields are filled, and SaveSettingsDriverLetterTab is
					// the only save called on this branch.
					objVOSystemSettingsInf.DriverLanguage=cboDriverLanguage.Text.Trim();
					objVOSystemSettingsInf.Salutation=txtSalutation.Text;
					objVOSystemSettingsInf.Introductory=txtIntroductory.Text;
					objVOSystemSettingsInf.Conclusion=txtConclusion.Text;
					// This uses the same KT_LANGUAGE lookup of the update date as the Ok click,
					// keyed by the trimmed language code.
					if(m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Count>0)
						objVOSystemSettingsInf.Driver_Settings_Last_Update_Date=m_dsSettings.Tables["KT_LANGUAGE"].Rows.Find(cboDriverLanguage.Text.Trim())["KF_UPDATE_DATE"].ToString().ToLower(CultureInfo.InvariantCulture);
					
					int returnValueDriverTab=objBOSystemSettingsInf.SaveSettingsDriverLetterTab(objVOSystemSettingsInf);
					// Only -1 is reported; any other return value passes silently.
					if(returnValueDriverTab==-1)
					{
						MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageErrorDriverUpdation",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				else
				{ // Leaving tab : Infringements
					// The infringement VO uses the same regulation and break-mode mapping as the
					// Ok click.
					VOSystemSettingsInf objVOSystemSettingsInf = new VOSystemSettingsInf();

					//Populate Council Regulation
					if(radioBtnCouncilRegulationNo561.Checked)
						objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)1;
					else if(radioBtnCouncilRegulationNo3820.Checked)
						objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)0;
					else if(radioBtnECCouncilRegulation561Dir2009.Checked)
						objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)2;
					else if(radioBtnAETRAccord.Checked)
						objVOSystemSettingsInf.CouncilRegulation=(CouncilRegulation)3;

					//Populate Mode for break on WTD
					objVOSystemSettingsInf.BreakModes=(BreakModes)(radioButtonResting.Checked?0:1);
			
					//Populate Checkboxes
					objVOSystemSettingsInf.DoubleManning=chkBoxDoubleManning.Checked;
					objVOSystemSettingsInf.AllowExtendedWeeklyRest=chkboxAllowExtendedWeeklyResting.Checked;
					objVOSystemSettingsInf.WorkingTimeDirective=chkBoxWorkTimeDirectives.Checked;
					objVOSystemSettingsInf.Last_Update_Date=m_InfringementTab_Last_Update_Date;
					objVOSystemSettingsInf.DriverPlanner=chkDriverPlanner.Checked;
					objVOSystemSettingsInf.OutofScopeFerryOperations=chkScopeFerry.Checked;
					objVOSystemSettingsInf.CommissionImplementingDecision =	chkComm2011.Checked;
					// As in the Ok click, the directive value is sent only while the directive box
					// is ticked.
					if ((chkBoxWorkTimeDirectives.Checked).Equals(true)) 
						objVOSystemSettingsInf.Directive=cboWorkingDirective.SelectedValue.ToString().Trim();
					else
						objVOSystemSettingsInf.Directive=String.Empty;
					
					int returnValueInfringementTab=objBOSystemSettingsInf.SaveSettingsInfTab(objVOSystemSettingsInf);
					// Only -1 is reported here; a -2 return shows nothing on this path.
					if(returnValueInfringementTab==-1)
					{				
						MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageErrorInfringementUpdation",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					// Unlike the Ok click, this path flags the hour law engine even after a -1,
					// and it makes no analysis-rule update.
					objBOSystemSettingsInf.SetFlagHourLawEngine();			
				}
				// Reloading overwrites both pages with stored values and refreshes the m_OldValues
				// snapshot.
				LoadParameters();
			}			
		}

		/// <summary>
		/// Discards edits by re-reading everything from the database and re-taking the change
		/// snapshot.
		/// </summary>
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			LoadParameters();
		}

		/// <summary>
		/// Refreshes the flag and the three letter texts for the newly selected language. It then
		/// re-snapshots only the driver-letter values, so changing language alone does not count as
		/// an unsaved edit.
		/// </summary>
		private void m_cboLanguageChanged(object sender, System.EventArgs e)
		{
			try
			{				
				// The same KT_LANGUAGE table is bound again on each change, with the language code
				// as both display and value.
				cboDriverLanguage.DataSource=m_dsSettings.Tables["KT_LANGUAGE"];
				cboDriverLanguage.DisplayMember="KF_LANG_CODE";
				cboDriverLanguage.ValueMember="KF_LANG_CODE";

				// The index is -1 when nothing is selected, for example with an empty language
				// table. In that case the texts are left as they were.
				if(!cboDriverLanguage.SelectedIndex.Equals(-1))
				{
					try
					{
						// For a code X the flag file is "X.Ico" in the main window's icon folder.
						pictureFlagCountry.Image = new Bitmap(m_MainWindow.GetIconLocation() + cboDriverLanguage.SelectedValue.ToString() + ".Ico");
					}
					catch(Exception ex)
					{
						// A missing or unreadable flag image is only logged. The letter texts
						// below are still refreshed.
						Logger.GetInstance().Log("Error : " + ex.Message,"m_cboLanguageChanged","UISystemSettingsInf");

					}

					//Populate Label and textboxes 
					DataRow dr=m_dsSettings.Tables["KT_LANGUAGE"].Rows.Find(cboDriverLanguage.SelectedValue.ToString());

					// Null columns become empty text. Unlike LoadParameters, these values are not
					// trimmed, but CheckForChanges trims both sides when comparing.
					if(!dr.IsNull("KF_SALUTATION_TEXT"))
						txtSalutation.Text=dr["KF_SALUTATION_TEXT"].ToString();
					else
						txtSalutation.Text="";
					if(!dr.IsNull("KF_INTRODUCTORY_TEXT"))
						txtIntroductory.Text=dr["KF_INTRODUCTORY_TEXT"].ToString();
					else
						txtIntroductory.Text="";
					if(!dr.IsNull("KF_CONCLUSION_TEXT"))
						txtConclusion.Text=dr["KF_CONCLUSION_TEXT"].ToString();
					else
						txtConclusion.Text="";
				}				
				// Mode 2 overwrites only the driver-letter keys without clearing, so the
				// infringement keys of the snapshot stay as they were.
				FillCurrentFomValuesInHashTable(ref m_OldValues, 2);
			}
			catch(Exception ex)				
			{
				// Any failure, such as a selected code missing from the table, shows a generic
				// error and is logged.
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message ,"LoadParameters","UISystemSettingsInf");
			}
		}
		/// <summary>
		/// Reads the settings, fills both pages, records the m_OldValues snapshot and applies the
		/// login-level rules to the regulation buttons. It needs a 0 return and exactly three
		/// tables; otherwise it shows an error and leaves the controls as they were.
		/// </summary>
		private void LoadParameters()
		{
			try
			{
				// The old snapshot is dropped first. If the load fails, m_OldValues stays empty
				// until the next successful load.
				m_OldValues.Clear();
				m_dsSettings=null;
				m_dsSettings=new DataSet();
				// Passed by ref. GetSystemSettingsInf may change it, and its final value selects
				// the login-level branch near the end.
				String grpLabel1="1";
				BOSystemSettingsInf objBOSystemSettingsInf=new BOSystemSettingsInf();

				int returnValue=objBOSystemSettingsInf.GetSystemSettingsInf(ref m_dsSettings,ref grpLabel1);

				if(returnValue.Equals(0))
				{
					// Exactly three tables are required. Any other count shows a generic error
					// without touching the controls.
					if(m_dsSettings!=null && m_dsSettings.Tables.Count==3)
					{							
						// Binding here raises SelectedIndexChanged, so m_cboLanguageChanged can
						// already refresh the texts from the new DataSet.
						cboDriverLanguage.DataSource=m_dsSettings.Tables["KT_LANGUAGE"];
						cboDriverLanguage.DisplayMember="KF_LANG_CODE";					

						if (cboDriverLanguage.Items.Count>0)
						{
							// Setting Text on the DropDownList selects the item whose code matches
							// GetLanguageCode. With no match the selection is not changed to that
							// code.
							cboDriverLanguage.Text=objBOSystemSettingsInf.GetLanguageCode();
							try
							{
								// A flag image that cannot be loaded is only logged, so the letter
								// texts still load.
								pictureFlagCountry.Image = new Bitmap(m_MainWindow.GetIconLocation() + cboDriverLanguage.SelectedValue.ToString() + ".Ico");
							}
							catch(Exception ex)
							{
								Logger.GetInstance().Log("Error : " + ex.Message ,"m_cboLanguageChanged","UISystemSettingsInf");

							}

							//Populate Label and textboxes 
							DataRow dr=m_dsSettings.Tables["KT_LANGUAGE"].Rows.Find(cboDriverLanguage.Text.Trim());
							
							// The row is found by the displayed code. If that code is missing,
							// Find returns null and the next access throws into the catch below.
							// Texts are trimmed here.
							if(!dr.IsNull("KF_SALUTATION_TEXT"))
								txtSalutation.Text=dr["KF_SALUTATION_TEXT"].ToString().Trim();
							else
								txtSalutation.Text="";
							if(!dr.IsNull("KF_INTRODUCTORY_TEXT"))
								txtIntroductory.Text=dr["KF_INTRODUCTORY_TEXT"].ToString().Trim();
							else
								txtIntroductory.Text="";
							if(!dr.IsNull("KF_CONCLUSION_TEXT"))
								txtConclusion.Text=dr["KF_CONCLUSION_TEXT"].ToString().Trim();
							else
								txtConclusion.Text="";
						}

						// The directive list is bound only while ChkWTD reads "true". Otherwise
						// the combo is unbound, before the checkbox state is set further down.
						if(m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD")["KF_PARAM_VALUE"].ToString().ToLower(CultureInfo.InvariantCulture).Equals("true"))
							BindDirective(m_dsSettings);
						else
							cboWorkingDirective.DataSource=null;

						if(m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Count >0) 
						{
							// The update date of the first parameter row stands for the whole
							// infringement page and is sent back on save.
							m_InfringementTab_Last_Update_Date =Convert.ToDateTime(m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());
							
							//Load Council Regulation Checkbox
							String checkRegulation=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("CouncilRegulation")["KF_PARAM_VALUE"].ToString().ToLower(CultureInfo.InvariantCulture);							
							// Stored codes map to the radios as 3 to AETR, 2 to 561 with the 2009
							// directive, 1 to 561 and 0 to 3820. Any other value leaves the
							// current radio selection unchanged.
							if(checkRegulation.Equals("3"))//AETR Accord
							{
								radioBtnAETRAccord.Checked=true;
							}
							else if(checkRegulation.Equals("2")) //EC 561/2006 with Directive 2009
							{
								radioBtnECCouncilRegulation561Dir2009.Checked=true;
							}
							else if(checkRegulation.Equals("1")) //EC 561/2006 No Directive
							{
								radioBtnCouncilRegulationNo561.Checked=true;
							}
							else if(checkRegulation.Equals("0")) //EC 3820
							{
								radioBtnCouncilRegulationNo3820.Checked=true;
							}


							//Load DoublemM anning Checkbox
							String checkDouble=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("DoubleManning")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);							
							// Flags stored as "1" tick their checkbox, and any other value, empty
							// included, unticks it.
							if(checkDouble.Equals("1"))
								chkBoxDoubleManning.Checked=true;
							else
								chkBoxDoubleManning.Checked=false;

							//Load ExtendedWeeklyRest
							String checkExtendedWeeklyRest=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ExtendedWeeklyRest")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);							
							if(checkExtendedWeeklyRest.Equals("1"))
								chkboxAllowExtendedWeeklyResting.Checked=true;
							else
								chkboxAllowExtendedWeeklyResting.Checked=false;

							//Load IncludePassiveAsRestActivity
							String checkIncludePassiveAsRestActivity=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("IncludePassiveAsRestActivity")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);							
							// "1" selects RestingPassive, and any other value selects Resting.
							if(checkIncludePassiveAsRestActivity.Equals("1"))
								radioButtonRestingPassive.Checked=true;
							else
								radioButtonResting.Checked=true;

							//Load ChkWTD									
							String checkWTD=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);
							// The value is lower-cased when read and upper-cased here, so "True",
							// "TRUE" and "true" all tick the box.
							if(checkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE"))
								chkBoxWorkTimeDirectives.Checked=true;
							else
								chkBoxWorkTimeDirectives.Checked=false;

							//Driver Planner
							String checkDriverPlanner=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("CheckDriverPlanner")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);
							if(checkDriverPlanner.Equals("1"))
							{
								chkDriverPlanner.Checked=true;
								// The public flags bDrvPl and bFerryOp copy the loaded state and
								// are set only here, so later clicks on the checkboxes do not
								// change them.
								bDrvPl=true;
							}
							else
							{
								chkDriverPlanner.Checked=false;
								bDrvPl=false;
							}
				
							//Ferry operations
							String checkFerryOpr=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("OutofScopeFerryOperations")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);
							if(checkFerryOpr.Equals("1"))
							{
								chkScopeFerry.Checked=true;
								bFerryOp=true;
							}
							else
							{
								chkScopeFerry.Checked=false;
								bFerryOp=false;
							}

							//Commission Implementing Decision (EU) 2358/2011
							String checkComm2011=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("CommissionImplementingDecision")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);
							if(checkComm2011.Equals("1"))
								chkComm2011.Checked=true;
							else
								chkComm2011.Checked=false;
							

							//Directive
							String checkWTDforDirective=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD")["KF_PARAM_VALUE"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture);
							// Ticking or unticking the box again raises its CheckedChanged handler
							// only when the state actually changes. That handler binds or unbinds
							// the combo before the stored directive is selected below.
							if(checkWTDforDirective.Equals("TRUE"))
							{
								chkBoxWorkTimeDirectives.Checked=true;
								cboWorkingDirective.Enabled=true;
								// When a Directive row exists, its trimmed value is selected. A
								// value that is not in the bound table leaves no matching
								// selection.
								if(m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("Directive")["KF_PARAM_VALUE"]!=null )
								{
									checkWTDforDirective=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("Directive")["KF_PARAM_VALUE"].ToString().Trim();
									cboWorkingDirective.SelectedValue=checkWTDforDirective;
								}
							}
							else
							{
								// With WTD off the combo is disabled, and "0" is written to
								// SelectedValue, which only takes effect when the bound table
								// contains that value.
								chkBoxWorkTimeDirectives.Checked=false;
								cboWorkingDirective.Enabled=false;
								if(!cboWorkingDirective.Items.Equals(null))
									cboWorkingDirective.SelectedValue="0";
							}		
							// Mode 0 records both pages, so CheckForChanges compares every key
							// against these loaded values.
							FillCurrentFomValuesInHashTable(ref m_OldValues, 0);

							//Enable or Disable Buttons according to Login Level
							if(grpLabel1=="1")
							{
								// Group label "1" enables both the 3820 and the 561 buttons. Any
								// other value takes the else branch, which forces the regulation
								// away from 3820.
								radioBtnCouncilRegulationNo3820.Enabled=true;
								radioBtnCouncilRegulationNo561.Enabled=true;
							}
							else								
							{
								//Driver Regulation 3820 is added to 561. It will work only with 3A or 3
								radioBtnCouncilRegulationNo3820.Enabled=false;
								// The 561 button is checked only when neither the 2009-directive
								// nor the AETR button is, and 3820 is then unchecked.
								if(!radioBtnECCouncilRegulation561Dir2009.Checked && !radioBtnAETRAccord.Checked)
									radioBtnCouncilRegulationNo561.Checked=true;
								radioBtnCouncilRegulationNo3820.Checked=false;
							}

						}
						else
						{
							// With no parameter rows the infringement page cannot be filled, so
							// the method stops after the message.
							MessageBox.Show(ResourceHandler.GetValue("UISystemSettingsInf.MessageErrorParameterSettingsNotFound",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;							
						}
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}

			}
			catch(Exception ex)
			{
				// Reached, for example, when a Find for a parameter name returns null. The cursor
				// is reset before the error is shown.
				this.Cursor=Cursors.Default;
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message ,"LoadParameters","UISystemSettingsInf");
			}			
		}

		/// <summary>
		/// Attaches hover hints to the two buttons when the global Hint setting is true. Any
		/// failure is logged and reported with a message box.
		/// </summary>
		private void ToolTipUsage()
		{
			try
			{				
				// A Hint value that cannot be converted throws into the catch below.
				bool hint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(hint)
				{	
					Logger.GetInstance().Log("Loading the ToolTips","ToolTipUsage","UISystemSettingsInf.cs");
					ToolTip  toolTip1 = new ToolTip();
					// Set up the delays for the ToolTip.
					toolTip1.AutoPopDelay = 5000;
					// Delays are in milliseconds: a 10 ms wait before showing, 5000 ms visible and
					// 500 ms between tips.
					toolTip1.InitialDelay = 10;
					toolTip1.ReshowDelay = 500;
					// Force the ToolTip text to be displayed whether or not the form is active.
					toolTip1.ShowAlways = true; 	
					// The hints go to the buttons after they have been moved to the navigation
					// panel, so they work there.
					toolTip1.SetToolTip(m_cmdCancel, ResourceHandler.GetValue("UISystemSettingsInf.ToolTipCancel",Globals.GetInstance().Culture)); 				
					toolTip1.SetToolTip(m_cmdOk, ResourceHandler.GetValue("UISystemSettingsInf.ToolTipOk",Globals.GetInstance().Culture)); 				
				}				
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message ,"ToolTipUsage","UISystemSettingsInf.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.ToolTip",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,MessageBoxButtons.OK ,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Called by the main window through CallbackListener. It returns the Ok button when there
		/// are unsaved edits and the user chooses to save, and null otherwise.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			// CheckForChanges returns 1 for changed, 0 for unchanged and -1 on error. Only 1 leads
			// to the question, so an error counts as unchanged.
			int nChanged = CheckForChanges();

			if(nChanged==1)
			{
				// Returning m_cmdOk gives the host the control whose click performs the save.
				if(MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
				{
					//Save the Control
					return m_cmdOk;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		public object ResultedCallback(object objRetVal)
		{
			// Returns m_bResult boxed, true once an Ok click has gone past the -2 check.
			return m_bResult;
		}
		/// <summary>
		/// Rebuilds the current values of both pages and compares them key by key with the
		/// m_OldValues snapshot. It returns 1 at the first difference, 0 when all match and -1 if
		/// anything throws.
		/// </summary>
		public int CheckForChanges()
		{			
			try
			{
				Logger.GetInstance().Log("Checking for changes in the fields" ,"CheckForChanges","UISystemSettingsInf");
				// A fresh table is used each call, so the snapshot in m_OldValues is never changed
				// here.
				Hashtable htCurrent=new Hashtable();

				//Check settings in InfringementTab
				FillCurrentFomValuesInHashTable(ref htCurrent, 0);
				foreach (DictionaryEntry de in htCurrent)
				{
					// Values are compared as trimmed strings. Booleans compare as "True" or
					// "False", so a box ticked at load and unticked now gives 1. A key missing
					// from the snapshot, as after a failed load, makes the lookup null and lands
					// in the catch.
					if(de.Value.ToString().Trim() != m_OldValues[de.Key].ToString().Trim())
						return 1;
				}
				
				return 0;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message ,"CheckForChanges","UIDriverDetails");
				// The error is logged under the names "CheckForChanges" and "UIDriverDetails", and
				// -1 is returned.
				return -1;
			}
		}
		/// <summary>
		/// Writes the control values into the given table. Mode 1 writes the infringement keys
		/// after clearing, mode 2 writes the driver-letter keys without clearing, and mode 0 does
		/// both.
		/// </summary>
		private void FillCurrentFomValuesInHashTable(ref System.Collections.Hashtable hashTable, int bothTab)
		{	
			if(bothTab==1 || bothTab==0)
			{
				// Only modes 0 and 1 clear the table, which lets mode 2 update the letter keys of
				// an existing snapshot.
				hashTable.Clear();
				hashTable["CR3820"]=radioBtnCouncilRegulationNo3820.Checked;
				hashTable["CR561"]=radioBtnCouncilRegulationNo561.Checked;
				hashTable["DM"]=chkBoxDoubleManning.Checked;
				hashTable["EWR"]=chkboxAllowExtendedWeeklyResting.Checked;
				hashTable["R"]=radioButtonResting.Checked;
				hashTable["RP"]=radioButtonRestingPassive.Checked;
				hashTable["CWTD"]=chkBoxWorkTimeDirectives.Checked;
				hashTable["DP"]=chkDriverPlanner.Checked;
				hashTable["FROP"]=chkScopeFerry.Checked;
				hashTable["CR2009/5"]=radioBtnECCouncilRegulation561Dir2009.Checked;
				// The directive counts only while its combo is enabled. When disabled, an empty
				// string is stored, so changes to a disabled combo are never reported.
				if(cboWorkingDirective.Enabled.Equals(true))
					hashTable["DIR"]=cboWorkingDirective.SelectedValue;
				else
					hashTable["DIR"]="";
				hashTable["CID"]=chkComm2011.Checked;
			    // The AETR button is recorded under the key "CR246".
			    hashTable["CR246"] = radioBtnAETRAccord.Checked;
			}
			if(bothTab==2 || bothTab==0)
			{
				//Populate Driver Letter Tab
				hashTable["DriverLanguage"]=cboDriverLanguage.Text;
				// Letter values are stored untrimmed; CheckForChanges trims them when comparing.
				hashTable["DriverLanguage"]=cboDriverLanguage.Text;
				hashTable["Salation"]=txtSalutation.Text;
				hashTable["Introductory"]=txtIntroductory.Text;
				hashTable["Conclusion"]=txtConclusion.Text;
			}
		}

		private void chkboxAllowExtendedWeeklyResting_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void RegulationNo3820Changed(object sender, System.EventArgs e)
		{

		}
		
		private void RegulationNo561Changed(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Binds the working directive combo-box with the directives in the KT_WORKINGDIR table in the DataSet passed.
		/// </summary>
		/// <param name="dsSettings">Dataset with working directive table</param>
		public void BindDirective(DataSet dsSettings)			
		{
			// Builds a two-column table from KT_WORKINGDIR with localized names for display and
			// the stored values, and binds it only if at least one row survives the filter.
			// Nothing happens unless both tables exist.
			if(dsSettings.Tables["KT_WORKINGDIR"]!=null && dsSettings.Tables["KT_PARAM_SETTINGS"]!=null)
			{
				//create DataTable
				DataTable objTable=new DataTable();
				// These column names match the DisplayMember and ValueMember assigned at the end
				// of this method.
				objTable.Columns.Add("KF_PARAM_NAME");
				objTable.Columns.Add("KF_PARAM_VALUE");
				//Store Names in local Datatable
				DataRow objRow;
				// The first column of each KT_WORKINGDIR row forms the resource key
				// "UISystemSettingsInf." plus that value.
				for(int i =0;i<dsSettings.Tables["KT_WORKINGDIR"].Rows.Count;i++)
				{
					objRow=objTable.NewRow();
					// A row is skipped when its resource text is empty or when
					// CommonFunctions.IsParamInCombo returns true for it.
					if(!ResourceHandler.GetValue("UISystemSettingsInf." + dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(),Globals.GetInstance().Culture).Equals("")
						&& !CommonFunctions.IsParamInCombo("UISystemSettingsInf",dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(),cboWorkingDirective))
					{
						// The display text is the localized name, while the value is copied
						// unchanged from the row's KF_PARAM_VALUE.
						objRow["KF_PARAM_NAME"]=ResourceHandler.GetValue("UISystemSettingsInf." + dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(),Globals.GetInstance().Culture);
						objRow["KF_PARAM_VALUE"]=dsSettings.Tables["KT_WORKINGDIR"].Rows[i]["KF_PARAM_VALUE"];
						objTable.Rows.Add(objRow);
					}
				}
				//Bind KF_PARAM_NAME and value KF_PARAM_VALUE
				if(objTable.Rows.Count>0)
				{
					// Binding happens only when rows were added; with none, the combo keeps
					// whatever binding it had before.
					cboWorkingDirective.DataSource=objTable;
					cboWorkingDirective.DisplayMember="KF_PARAM_NAME";
					cboWorkingDirective.ValueMember="KF_PARAM_VALUE";
				}			
			}
			
		}

		/// <summary>
		/// Keeps the directive combo in step with the working-time checkbox. LoadParameters also
		/// triggers it when it sets the box. It reads m_dsSettings, which the constructor fills
		/// before the box can change.
		/// </summary>
		private void chkBoxWorkTimeDirectives_CheckedChanged(object sender, EventArgs e)
		{
			if((chkBoxWorkTimeDirectives.Checked).Equals(true))
			{
				// The combo is enabled before it is bound or selected, so its later values count
				// in the change snapshot.
				cboWorkingDirective.Enabled=true;
				// The table check allows binding only after a load has produced KT_PARAM_SETTINGS.
				if(m_dsSettings.Tables.Count>0 && m_dsSettings.Tables["KT_PARAM_SETTINGS"]!=null)
				{					
						// If the combo already has items, the stored directive, trimmed and
						// lower-cased, is selected. Otherwise the list is bound first, which does
						// not select the stored value.
						if(cboWorkingDirective.Items.Count>0)
							cboWorkingDirective.SelectedValue=m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("Directive")["KF_PARAM_VALUE"].ToString().Trim().ToLower(CultureInfo.InvariantCulture);
						else
							BindDirective(m_dsSettings);
				}		
			}
			else
			{
				// Unticking unbinds the list before disabling it, so the next tick has to bind it
				// again through BindDirective.
				cboWorkingDirective.DataSource=null;				
				cboWorkingDirective.Enabled=false;
			}
		}
	}
}
