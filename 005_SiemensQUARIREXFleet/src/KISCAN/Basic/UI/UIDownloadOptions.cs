/*
 * Builds a two-tab download options screen inside panels that the main window supplies, fills it
 * from stored settings, and writes the settings back per tab. The constructor creates the
 * controls, then AttachToContentPanel places them, registers this screen's callbacks and calls
 * LoadParameters. LoadParameters reads two settings tables, fills the controls and suffix combos,
 * and records the update stamps and a snapshot of the control values. OK saves the driver card tab
 * and then the transfer tab; with AutoSave on, switching tabs saves the tab being left.
 * ReceiveCallback compares the controls with the snapshot to offer a save, and ResultedCallback
 * reports whether a tab-switch save ran.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data;
using System.Globalization; 

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIDownloadOptions
	/// </summary>
	/// 
 
	public class UIDownloadOptions
	{
		
		/// <summary>
		/// Tab index 0 of m_tbcDownOptions, added first; the tab-switch handler treats index 0 as
		/// this tab when it picks which save to run.
		/// </summary>
		private TabPage m_tabDriverCard;
		/// <summary>
		/// Tab index 1, added second; it holds the read source path and the three suffix combos.
		/// </summary>
		private TabPage m_tabTransferData;
		
		private Label m_lblDownloadFormt;
		private Label m_lblEvalFormt;

		private GroupBox m_grpDownloadFormat;
		private GroupBox m_grpEvalFormt;

		private RadioButton m_optArchiveReg;
		private RadioButton m_optEvaluation;
		private RadioButton m_optPromptDownFormt;
		
		private CheckBox m_chkDownEvents;
		private CheckBox m_chkDownFaults;
		private CheckBox m_chkDownContrlActivities;

		private Label m_lblReadSource;

		private TextBox m_txtReadSource;

		private Button m_cmdReadSource;

		private CheckBox m_chkDeleteFIle;

		private Label m_lblSVDOData;
		private Label m_lblVehicleUnit;
		private Label m_lblDriverCard;

		private GroupBox m_grpDriverCard;
		private GroupBox m_grpVehicleUnit;
		private GroupBox m_grpSiemensQUARIREXData;

		private Label m_lblDrivCardFileSuffix;
		private Label m_lblSiemensQUARIREXDataFileSuffix;
		private Label m_lblVehUnitFileSuffix;

		private CheckBox m_chkVCTransDownFile;
		private CheckBox m_chkSVTransDownFile;
		
		private ComboBox m_cmbDriverCard;
		private ComboBox m_cmbVehicleUnit;
		private ComboBox m_cmbSiemensQUARIREXData;

		private TabControl m_tbcDownOptions;

		private Button m_cmdOk;
		private Button m_cmdCancel;

		/// <summary>
		/// Update stamps from the first two KT_PARAM_SETTINGS rows, overwritten on every
		/// LoadParameters and passed back unchanged with the matching save.
		/// </summary>
		DateTime dtDownOptDC;
		DateTime dtDownOptTrans;

		/// <summary>
		/// Maps each KT_APP_PARAM_SETTINGS parameter name to an ArrayList of its values, in row
		/// order; it is cleared and rebuilt on every load, and "FileSuffix" feeds the combos.
		/// </summary>
		public Hashtable htGlobal = new Hashtable();

		/// <summary>
		/// Parallel to the combo items: slot i holds the stored suffix code behind item i of the
		/// matching combo, and the save converts SelectedIndex back to that code through it.
		/// </summary>
		string[] dcFilSfx = null;
		string[] vuFilSfx = null;
		string[] svFilSfx = null;

		/// <summary>
		/// Hold the combo Text read back right after the load selects an item, that is, display
		/// text and not the stored code.
		/// </summary>
		string m_dcFilSfx = null;
		string m_vuFilSfx = null;
		string m_svFilSfx = null;

		/// <summary>
		/// Success flags of the two save methods; each is cleared at the start of its save and set
		/// only when the business layer returns 0.
		/// </summary>
		bool m_bStatusTabDC = false;
		bool m_bStatusTabTrans = false;

        /// <summary>
        /// Reused across clicks; the flag is true only while the dialog is showing.
        /// </summary>
        FolderBrowser m_FolderBrowser = new FolderBrowser();
        bool m_bFolderBrowserOpen = false;

		/// <summary>
		/// Snapshot of the control values, taken after each load or tab-switch save, which
		/// ReceiveCallback compares against; the suffix combos have no snapshot entry.
		/// </summary>
		bool m_AccoArchRegulation;
		bool m_Evaluation;
		bool m_promptDownFormat;
		bool m_Downevents;
		bool m_downFaults;
		bool m_downControlAct;
		bool m_deleteFromSrc;
		string m_readSrc;
		bool m_transVU;
		bool m_transSV;
		/// <summary>
		/// Index of the tab active before the current switch, because SelectedIndexChanged only
		/// sees the new index.
		/// </summary>
		int m_selectedIndexValue;

		/// <summary>
		/// m_flag marks a save started by a tab switch; m_bDirty holds the result of the change
		/// check; m_bResult is what ResultedCallback returns.
		/// </summary>
		bool m_flag = false;
		bool m_bDirty = false;
		bool m_bResult = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inAppWindow">The DorleVanMainWindow instance</param>
		/// <param name="inPanelContent">The content placeholder</param>
		/// <param name="inPanelContentNavBar">The content NavbarPlaceholder</param>
		/// <param name="inPanelCountryIdentifier">The Country identifier</param>
		/// 
		public UIDownloadOptions(MainWindow inAppWindow, 
									ref System.Windows.Forms.Panel inPanelContent, 
									ref System.Windows.Forms.Panel inPanelContentNavBar, 
									ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// Must run first: AttachToContentPanel adds these control instances to the panels, and
			// LoadParameters writes into them.
			InitializeComponent(inAppWindow);
			
			// Also registers the callbacks and loads the stored values, so the screen is fully
			// populated when the constructor returns.
			this.AttachToContentPanel(inAppWindow, ref inPanelContent, ref inPanelContentNavBar, ref inPanelCountryIdentifier);

			//Help FileIntegration
			Globals.GetInstance().HelpContextId
				= Convert.ToString(Globals.GetInstance().HelpTopics["DLS"]);

		}

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates and nests every control, sets its position and size, takes fonts from the
		/// "Content" or "ContentNavBar" entries of the global font tables, and takes display text
		/// for the current culture from ResourceHandler. Button images load from the main window's
		/// icon folder; the Bitmap constructor throws if a file is absent. Six handlers are wired:
		/// tab change, the two transfer checkboxes, the folder button, OK and Cancel.
		/// </summary>
		private void InitializeComponent(MainWindow inAppWindow)
		{
			m_cmdOk = new Button();
            m_cmdCancel = new Button();
			m_tbcDownOptions = new TabControl();
			m_tabDriverCard = new TabPage();
			m_grpEvalFormt = new GroupBox();
			m_chkDownContrlActivities = new CheckBox();
			m_chkDownFaults = new CheckBox();
			m_chkDownEvents = new CheckBox();
			m_grpDownloadFormat = new GroupBox();
			m_optPromptDownFormt = new RadioButton();
			m_optEvaluation = new RadioButton();
			m_optArchiveReg = new RadioButton();
			m_lblEvalFormt = new Label();
			m_lblDownloadFormt = new Label();
			m_tabTransferData = new TabPage();
			m_grpSiemensQUARIREXData = new GroupBox();
			m_chkSVTransDownFile = new CheckBox();
			m_lblSiemensQUARIREXDataFileSuffix = new Label();
			m_cmbSiemensQUARIREXData = new ComboBox();
			m_grpVehicleUnit = new GroupBox();
			m_chkVCTransDownFile = new CheckBox();
			m_lblVehUnitFileSuffix = new Label();
			m_cmbVehicleUnit = new ComboBox();
			m_grpDriverCard = new GroupBox();
			m_cmbDriverCard = new ComboBox();
			m_lblDrivCardFileSuffix = new Label();
			m_lblSVDOData = new Label();
			m_lblVehicleUnit = new Label();
			m_lblDriverCard = new Label();
			m_chkDeleteFIle = new CheckBox();
			m_cmdReadSource = new Button();
			m_txtReadSource = new TextBox();
			m_lblReadSource = new Label();
			m_tbcDownOptions.SuspendLayout();
			m_tabDriverCard.SuspendLayout();
			m_grpEvalFormt.SuspendLayout();
			m_grpDownloadFormat.SuspendLayout();
			m_tabTransferData.SuspendLayout();
			m_grpSiemensQUARIREXData.SuspendLayout();
			m_grpVehicleUnit.SuspendLayout();
			m_grpDriverCard.SuspendLayout();
			m_tbcDownOptions.Controls.Add(m_tabDriverCard);
			m_tbcDownOptions.Controls.Add(m_tabTransferData);
			m_tbcDownOptions.Location = new System.Drawing.Point(10, 10);
			m_tbcDownOptions.Name = "m_tbcDownOptions";
			m_tbcDownOptions.Padding = new Point(50, 3);
			m_tbcDownOptions.SelectedIndex = 0;
			m_tbcDownOptions.Size = new System.Drawing.Size(650, 464);
			m_tbcDownOptions.TabIndex = 0;
			m_tbcDownOptions.SelectedIndexChanged += new EventHandler(m_tbcDownOptions_SelectedIndexChanged);
			m_tabDriverCard.Controls.Add(m_grpEvalFormt);
			m_tabDriverCard.Controls.Add(m_grpDownloadFormat);
			m_tabDriverCard.Controls.Add(m_lblEvalFormt);
			m_tabDriverCard.Controls.Add(m_lblDownloadFormt);
			m_tabDriverCard.Location = new System.Drawing.Point(4, 22);
			m_tabDriverCard.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_tabDriverCard.Name = "m_tabDriverCard";
			m_tabDriverCard.Size = new System.Drawing.Size(592, 438);
			m_tabDriverCard.TabIndex = 0;
			m_tabDriverCard.Text = ResourceHandler.GetValue("DownOption.DriverCard", Globals.GetInstance().Culture);
			m_grpEvalFormt.Controls.Add(m_chkDownContrlActivities);
			m_grpEvalFormt.Controls.Add(m_chkDownFaults);
			m_grpEvalFormt.Controls.Add(m_chkDownEvents);
			m_grpEvalFormt.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_grpEvalFormt.Location = new System.Drawing.Point(8, 192);
			m_grpEvalFormt.Name = "m_grpEvalFormt";
			m_grpEvalFormt.Size = new System.Drawing.Size(552, 96);
			m_grpEvalFormt.TabIndex = 3;
			m_chkDownContrlActivities.Location = new System.Drawing.Point(16, 64);
			m_chkDownContrlActivities.Name = "m_chkDownContrlActivities";
			m_chkDownContrlActivities.Size = new System.Drawing.Size(320, 24);
			m_chkDownContrlActivities.TabIndex = 2;
			m_chkDownContrlActivities.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_chkDownContrlActivities.Text = ResourceHandler.GetValue("DownOption.DownContAct",Globals.GetInstance().Culture);
			m_chkDownFaults.Location = new System.Drawing.Point(16, 40);
			m_chkDownFaults.Name = "m_chkDownFaults";
			m_chkDownFaults.Size = new System.Drawing.Size(312, 24);
			m_chkDownFaults.TabIndex = 1;
			m_chkDownFaults.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_chkDownFaults.Text = ResourceHandler.GetValue("DownOption.DownFaults",Globals.GetInstance().Culture);
			m_chkDownEvents.Location = new System.Drawing.Point(16, 16);
			m_chkDownEvents.Name = "m_chkDownEvents";
			m_chkDownEvents.Size = new System.Drawing.Size(312, 24);
			m_chkDownEvents.TabIndex = 0;
			m_chkDownEvents.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_chkDownEvents.Text = ResourceHandler.GetValue("DownOption.DownEvents",Globals.GetInstance().Culture);
			m_grpDownloadFormat.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_grpDownloadFormat.Controls.Add(m_optPromptDownFormt);
			m_grpDownloadFormat.Controls.Add(m_optEvaluation);
			m_grpDownloadFormat.Controls.Add(m_optArchiveReg);
			m_grpDownloadFormat.Location = new System.Drawing.Point(8, 48);
			m_grpDownloadFormat.Name = "m_grpDownloadFormat";
			m_grpDownloadFormat.Size = new System.Drawing.Size(552, 96);
			m_grpDownloadFormat.TabIndex = 2;
			m_optPromptDownFormt.Location = new System.Drawing.Point(16, 64);
			m_optPromptDownFormt.Name = "m_optPromptDownFormt";
			m_optPromptDownFormt.Size = new System.Drawing.Size(312, 24);
			m_optPromptDownFormt.TabIndex = 2;
			m_optPromptDownFormt.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optPromptDownFormt.Text = ResourceHandler.GetValue("DownOption.PrompDownOpt",Globals.GetInstance().Culture);
			m_optEvaluation.Location = new System.Drawing.Point(16, 40);
			m_optEvaluation.Name = "m_optEvaluation";
			m_optEvaluation.Size = new System.Drawing.Size(312, 24);
			m_optEvaluation.TabIndex = 1;
			m_optEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optEvaluation.Text = ResourceHandler.GetValue("DownOption.Evaluation",Globals.GetInstance().Culture);
			m_optArchiveReg.Location = new System.Drawing.Point(16, 16);
			m_optArchiveReg.Name = "m_optArchiveReg";
			m_optArchiveReg.Size = new System.Drawing.Size(412, 24);
			m_optArchiveReg.TabIndex = 0;
			m_optArchiveReg.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_optArchiveReg.Text = ResourceHandler.GetValue("DownOption.AccArchReg",Globals.GetInstance().Culture);
			m_lblEvalFormt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblEvalFormt.Location = new System.Drawing.Point(8, 168);
			m_lblEvalFormt.AutoSize=true;
			m_lblEvalFormt.Name = "m_lblEvalFormt";
			m_lblEvalFormt.TabIndex = 1;
			m_lblEvalFormt.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblEvalFormt.Text = ResourceHandler.GetValue("DownOption.EvalFmt",Globals.GetInstance().Culture);
			m_lblDownloadFormt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblDownloadFormt.Location = new System.Drawing.Point(8, 24);
			m_lblDownloadFormt.Name = "m_lblDownloadFormt";
			m_lblDownloadFormt.AutoSize = true;
			m_lblDownloadFormt.TabIndex = 0;
			m_lblDownloadFormt.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblDownloadFormt.Text = ResourceHandler.GetValue("DownOption.DownFmt",Globals.GetInstance().Culture);
			m_tabTransferData.Controls.Add(m_cmdReadSource);
			m_tabTransferData.Controls.Add(m_txtReadSource);
			m_tabTransferData.Controls.Add(m_lblReadSource);
			m_tabTransferData.Controls.Add(m_grpSiemensQUARIREXData);
			m_tabTransferData.Controls.Add(m_grpVehicleUnit);
			m_tabTransferData.Controls.Add(m_grpDriverCard);
			m_tabTransferData.Controls.Add(m_lblSVDOData);
			m_tabTransferData.Controls.Add(m_lblVehicleUnit);
			m_tabTransferData.Controls.Add(m_lblDriverCard);
			m_tabTransferData.Controls.Add(m_chkDeleteFIle);
			m_tabTransferData.Location = new System.Drawing.Point(4, 22);
			m_tabTransferData.Name = "m_tabTransferData";
			m_tabTransferData.Size = new System.Drawing.Size(592, 438);
			m_tabTransferData.TabIndex = 1;
			m_tabTransferData.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            m_tabTransferData.Text = ResourceHandler.GetValue("DownOption.TransData", Globals.GetInstance().Culture);
			m_grpSiemensQUARIREXData.Controls.Add(m_chkSVTransDownFile);
			m_grpSiemensQUARIREXData.Controls.Add(m_lblSiemensQUARIREXDataFileSuffix);
			m_grpSiemensQUARIREXData.Controls.Add(m_cmbSiemensQUARIREXData);
			m_grpSiemensQUARIREXData.Location = new System.Drawing.Point(16, 245);
			m_grpSiemensQUARIREXData.Name = "m_grpSiemensQUARIREXData";
			m_grpSiemensQUARIREXData.Size = new System.Drawing.Size(550, 60);
			m_grpSiemensQUARIREXData.TabIndex = 6;
			m_chkSVTransDownFile.Location = new System.Drawing.Point(8, 8);
			m_chkSVTransDownFile.Name = "m_chkSVTransDownFile";
			m_chkSVTransDownFile.Size = new System.Drawing.Size(250, 22);
			m_chkSVTransDownFile.TabIndex = 2;
			m_chkSVTransDownFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_chkSVTransDownFile.Text = ResourceHandler.GetValue("DownOption.TransDownFile",Globals.GetInstance().Culture);
			m_chkSVTransDownFile.CheckedChanged += new EventHandler(m_chkSVTransDownFile_CheckedChanged);
			m_lblSiemensQUARIREXDataFileSuffix.Location = new System.Drawing.Point(8, 30);
			m_lblSiemensQUARIREXDataFileSuffix.Name = "m_lblSiemensQUARIREXDataFileSuffix";
			m_lblSiemensQUARIREXDataFileSuffix.Size = new System.Drawing.Size(185, 22);
			m_lblSiemensQUARIREXDataFileSuffix.TabIndex = 1;
			m_lblSiemensQUARIREXDataFileSuffix.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblSiemensQUARIREXDataFileSuffix.Text = ResourceHandler.GetValue("DownOption.FileSfx",Globals.GetInstance().Culture);
			m_cmbSiemensQUARIREXData.Location = new System.Drawing.Point(204, 30);
			m_cmbSiemensQUARIREXData.Name = "m_cmbSiemensQUARIREXData";
			m_cmbSiemensQUARIREXData.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmbSiemensQUARIREXData.Size = new System.Drawing.Size(102, 21);
			m_cmbSiemensQUARIREXData.TabIndex = 3;
			m_cmbSiemensQUARIREXData.DropDownStyle = ComboBoxStyle.DropDownList;
			m_grpVehicleUnit.Controls.Add(m_chkVCTransDownFile);
			m_grpVehicleUnit.Controls.Add(m_lblVehUnitFileSuffix);
			m_grpVehicleUnit.Controls.Add(m_cmbVehicleUnit);
			m_grpVehicleUnit.Location = new System.Drawing.Point(16, 153);
			m_grpVehicleUnit.Name = "m_grpVehicleUnit";
			m_grpVehicleUnit.Size = new System.Drawing.Size(550, 60);
			m_grpVehicleUnit.TabIndex = 5;
			m_chkVCTransDownFile.Location = new System.Drawing.Point(8, 8);
			m_chkVCTransDownFile.Name = "m_chkVCTransDownFile";
			m_chkVCTransDownFile.Size = new System.Drawing.Size(250, 22);
			m_chkVCTransDownFile.TabIndex = 1;
			m_chkVCTransDownFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_chkVCTransDownFile.Text = ResourceHandler.GetValue("DownOption.TransDownFile",Globals.GetInstance().Culture);
			m_chkVCTransDownFile.CheckedChanged += new EventHandler(m_chkVCTransDownFile_CheckedChanged);
			m_lblVehUnitFileSuffix.Location = new System.Drawing.Point(8, 30);
			m_lblVehUnitFileSuffix.Name = "m_lblVehUnitFileSuffix";
			m_lblVehUnitFileSuffix.Size = new System.Drawing.Size(185, 22);
			m_lblVehUnitFileSuffix.TabIndex = 0;
			m_lblVehUnitFileSuffix.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblVehUnitFileSuffix.Text = ResourceHandler.GetValue("DownOption.FileSfx",Globals.GetInstance().Culture);
			m_cmbVehicleUnit.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_cmbVehicleUnit.Location = new System.Drawing.Point(204, 30); 
			m_cmbVehicleUnit.Name = "m_cmbVehicleUnit";
			m_cmbVehicleUnit.Size = new System.Drawing.Size(102, 21);
			m_cmbVehicleUnit.TabIndex = 2;
			m_cmbVehicleUnit.DropDownStyle = ComboBoxStyle.DropDownList;
			m_grpDriverCard.Controls.Add(m_cmbDriverCard);
			m_grpDriverCard.Controls.Add(m_lblDrivCardFileSuffix);
			m_grpDriverCard.ForeColor = System.Drawing.SystemColors.ControlText;
			m_grpDriverCard.Location = new System.Drawing.Point(16, 83);
			m_grpDriverCard.Name = "m_grpDriverCard";
			m_grpDriverCard.Size = new System.Drawing.Size(550, 40);
			m_grpDriverCard.TabIndex = 4;
			m_cmbDriverCard.Location = new System.Drawing.Point(204, 10);
			m_cmbDriverCard.Name = "m_cmbDriverCard";
			m_cmbDriverCard.Size = new System.Drawing.Size(102, 21);
			m_cmbDriverCard.TabIndex = 1;
			m_cmbDriverCard.DropDownStyle = ComboBoxStyle.DropDownList;
			m_lblDrivCardFileSuffix.Location = new System.Drawing.Point(8, 10);
			m_lblDrivCardFileSuffix.Name = "m_lblDrivCardFileSuffix ";
			m_lblDrivCardFileSuffix.Size = new System.Drawing.Size(138, 26);
			m_lblDrivCardFileSuffix.TabIndex = 0;
			m_lblDrivCardFileSuffix.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblDrivCardFileSuffix.Text = ResourceHandler.GetValue("DownOption.FileSfx", Globals.GetInstance().Culture);
			m_lblSVDOData.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblSVDOData.Location = new System.Drawing.Point(16, 230);
			m_lblSVDOData.Name = "m_lblSVDOData";
			m_lblSVDOData.Size = new System.Drawing.Size(296, 42);
			m_lblSVDOData.TabIndex = 3;
            m_lblSVDOData.Text = ResourceHandler.GetValue("DownOption.SVSpecData",Globals.GetInstance().Culture);
			m_lblVehicleUnit.AutoSize = true;
			m_lblVehicleUnit.Location = new System.Drawing.Point(16, 140);
			m_lblVehicleUnit.Name = "m_lblVehicleUnit";
			m_lblVehicleUnit.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblVehicleUnit.TabIndex = 2;
			m_lblVehicleUnit.Text = ResourceHandler.GetValue("DownOption.VehiUnit",Globals.GetInstance().Culture);
			m_lblDriverCard.Location = new System.Drawing.Point(16, 68);
			m_lblDriverCard.Name = "m_lblDriverCard";
			m_lblDriverCard.AutoSize = true;
			m_lblDriverCard.TabIndex = 1;
			m_lblDriverCard.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblDriverCard.Text = ResourceHandler.GetValue("DownOption.DrivCard",Globals.GetInstance().Culture);
			m_chkDeleteFIle.Location = new System.Drawing.Point(24, 8);
			m_chkDeleteFIle.Name = "m_chkDeleteFIle";
			m_chkDeleteFIle.Size = new System.Drawing.Size(292, 24);
			m_chkDeleteFIle.TabIndex = 0;
			m_chkDeleteFIle.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_chkDeleteFIle.Text = ResourceHandler.GetValue("DownOption.DelFilesrc",Globals.GetInstance().Culture);
			m_cmdReadSource.Location = new System.Drawing.Point(560, 42);
            m_cmdReadSource.Name = "m_cmdReadSource";
            m_cmdReadSource.Size = new System.Drawing.Size(24, 23);
			m_cmdReadSource.Image = new Bitmap(inAppWindow.GetIconLocation() + @"FOLDER.ICO");
			m_cmdReadSource.TabIndex = 2; 
			m_cmdReadSource.Click += new EventHandler(m_cmdReadSource_Click);
			m_txtReadSource.Location = new System.Drawing.Point(116, 42);
            m_txtReadSource.ReadOnly = true;  
            m_txtReadSource.BackColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().PanelColour["Content"];
			m_txtReadSource.Name = "m_txtReadSource";
			m_txtReadSource.Size = new System.Drawing.Size(436, 20);
			m_txtReadSource.MaxLength = 100;
			m_txtReadSource.TabIndex = 1;
            m_txtReadSource.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_txtReadSource.Text = "";
			m_lblReadSource.Location = new System.Drawing.Point(16, 42);
			m_lblReadSource.Name = "m_lblReadSource";
			m_lblReadSource.AutoSize = true;
			m_lblReadSource.TabIndex = 0;
			m_lblReadSource.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
			m_lblReadSource.Text = ResourceHandler.GetValue("DownOption.ReadSrc",Globals.GetInstance().Culture);
            m_cmdOk.BackColor = System.Drawing.SystemColors.ActiveBorder;
            m_cmdOk.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            m_cmdOk.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdOk.Image=new Bitmap(inAppWindow.GetIconLocation() + @"OK.ico");
			m_cmdOk.ImageAlign=ContentAlignment.TopCenter;
			m_cmdOk.Location = new System.Drawing.Point(8, 9);
			m_cmdOk.Name = "m_cmdOk";
			m_cmdOk.Size = new System.Drawing.Size(68, 40);
			m_cmdOk.TabIndex = 25;
            m_cmdOk.Text = ResourceHandler.GetValue("Setting.Ok", Globals.GetInstance().Culture);
			m_cmdOk.TextAlign=ContentAlignment.BottomCenter;
			m_cmdOk.Click += new EventHandler(m_cmdOk_Click);
            m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            m_cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            m_cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdCancel.Image = new Bitmap(inAppWindow.GetIconLocation() + @"Cancel.Ico");
			m_cmdCancel.ImageAlign=ContentAlignment.TopCenter;
			m_cmdCancel.Location = new System.Drawing.Point(80, 9);
			m_cmdCancel.Name = "m_cmdCancel";
			m_cmdCancel.Size = new System.Drawing.Size(68, 40);
			m_cmdCancel.TabIndex = 22;
            m_cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel", Globals.GetInstance().Culture);
			m_cmdCancel.TextAlign=ContentAlignment.BottomCenter;
			m_cmdCancel.Click += new EventHandler(m_cmdCancel_Click);
		}
		
		/// <summary>
		/// This function attaches the objects to the main content panel
		/// </summary>
		/// <param name="inAppWindow">The DorleVanMainWindow</param>
		/// <param name="inPanelContent">The content placeholder</param>
		/// <param name="inPanelContentNavBar">The content Navigation bar</param>
		/// <param name="inPanelCountryIdentifier">The Country Identifier</param>
		public void AttachToContentPanel(MainWindow inAppWindow, 
											ref System.Windows.Forms.Panel inPanelContent, 
											ref System.Windows.Forms.Panel inPanelContentNavBar, 
											ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// Attach the controls to the main content panel
			inPanelContent.SuspendLayout();
			// Clears whatever screen was shown before so only these controls occupy the shared
			// panels.
			inPanelContent.Controls.Clear();
			// Only the tab control goes into the content panel; its tabs and groups carry all the
			// other option controls.
			inPanelContent.Controls.Add(m_tbcDownOptions);
			inPanelContent.ResumeLayout();

			inPanelContentNavBar.SuspendLayout();
			inPanelContentNavBar.Controls.Clear();
			// OK and Cancel live in the navigation bar panel, outside the tab control, so both
			// stay visible on either tab.
			inPanelContentNavBar.Controls.Add(m_cmdCancel);
			inPanelContentNavBar.Controls.Add(m_cmdOk);
			inPanelContentNavBar.ResumeLayout();

			// This screen puts nothing in the country identifier panel; clearing it removes
			// whatever the previous screen left there.
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			// Attach Listener Delegates
			// Since, multiple CallbackDelegates may be invoked at runtime, each parent listens to
			//	its respective child's implementation of CallbackDelegate
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			// Replaces any earlier listeners; the main window then calls back into this screen
			// only.
			inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

			// Load screen paramaters
			this.LoadParameters();
		}

		#region Other methods
		
		/// <summary>
		/// Loads the download option settings into the screen
		/// </summary>
		private void LoadParameters()
		{

			// Tool tip implemented based on setting in the user options
			this.ToolTipUsage();
			
			// Local variables
			Hashtable htValues = new Hashtable();
			// Filled by the business layer through ref: the first holds KT_PARAM_SETTINGS with
			// single values, the second KT_APP_PARAM_SETTINGS with several rows per name.
			DataSet dsDownLoadOptSettings = new DataSet();
			DataSet dsDownLoadOptSettingsVal = new DataSet();
            
            // The operator code scopes both reads here and both saves later, so loading and saving
            // address the same settings rows.
            string strOperCode=Globals.OperCode;

			htValues.Clear();

			// Load the paramater settings from KT_PARAM_SETTINGS and KT_APP_PARAM_SETTINGS
			try
			{	
				// A new business object is created for each load; no state is kept between calls.
				BODownLoadData boDownOpt = new BODownLoadData();
				int intErrorMessage=boDownOpt.GetDownloadOption(strOperCode,ref dsDownLoadOptSettings);
				int intErrorMessageVal=boDownOpt.GetDownloadMulVal(strOperCode ,ref dsDownLoadOptSettingsVal);
				
				// The first two KT_PARAM_SETTINGS rows supply the update stamps for the driver
				// card and transfer tabs. The save calls receive these stamps, and a nonzero
				// result from them is reported as a concurrency error.
				dtDownOptDC = Convert.ToDateTime(dsDownLoadOptSettings.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());
				// If the table has fewer than two rows, Rows[1] throws, and the catch below shows
				// the load failure before any control has changed.
				dtDownOptTrans = Convert.ToDateTime(dsDownLoadOptSettings.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString());
				int len = 0;
				// Builds a name-to-value table so the lookups below work no matter what order the
				// rows come in.
				for(len=0;len<dsDownLoadOptSettings.Tables["KT_PARAM_SETTINGS"].Rows.Count;len++)
				{
					// Hashtable.Add throws on a duplicate parameter name, which aborts the whole
					// load into the catch below.
					htValues.Add(dsDownLoadOptSettings.Tables["KT_PARAM_SETTINGS"].Rows[len]["KF_PARAM_NAME"],dsDownLoadOptSettings.Tables["KT_PARAM_SETTINGS"].Rows[len]["KF_PARAM_VALUE"]);
				}//for

				// A missing name gives null, which converts to false. A stored string must read
				// True or False in any case, or the conversion throws and the rest of the load is
				// skipped. Setting a radio button to true unchecks its siblings, so if both
				// AccArchReg and Evaluation are True, Evaluation ends checked.
				m_optArchiveReg.Checked = Convert.ToBoolean(htValues["AccArchReg"]);
				m_optEvaluation.Checked = Convert.ToBoolean(htValues["Evaluation"]);
				m_optPromptDownFormt.Checked = Convert.ToBoolean(htValues["PromptDownFormt"]);

				m_chkDownEvents.Checked = Convert.ToBoolean(htValues["DownEvents"]);
				m_chkDownFaults.Checked = Convert.ToBoolean(htValues["DownFaults"]);
				m_chkDownContrlActivities.Checked = Convert.ToBoolean(htValues["DownControlAct"]);

				// Setting these raises CheckedChanged, which enables or disables the suffix
				// combos, but only when the value actually changes.
				m_chkVCTransDownFile.Checked = Convert.ToBoolean(htValues["vuTransDownFIle"]);
				m_chkSVTransDownFile.Checked = Convert.ToBoolean(htValues["svTransDownFile"]);
				m_chkDeleteFIle.Checked = Convert.ToBoolean(htValues["DeleteFile"]);
				// Convert.ToString turns a missing entry into an empty string, so a missing
				// ReadSource takes the same fallback as an empty one.
				string sReadSource = Convert.ToString(htValues["ReadSource"]);
				// An empty stored read source falls back to the Download folder under the
				// installation path from the registry.
				if(sReadSource == "")
				{
					// The registry value is read from the local machine hive and "\Download" is
					// appended with no check that the folder exists; OK checks that later.
					m_txtReadSource.Text = RegistryHandler.ReadValueLM("TISOffice_HOME","SOFTWARE\\QUARIREX\\TISOffice\\Common") + @"\Download"; ;
				}
				else
				{
					m_txtReadSource.Text = sReadSource;
				}

				// Load the Application global settings
				this.htGlobal.Clear();
				int len1 = 0;
				len1 = 0;
				// Groups consecutive rows sharing a KF_PARAM_NAME into one ArrayList per name. The
				// rows must arrive sorted by name; if the same name appears again later,
				// htGlobal.Add throws on the duplicate key. Example: rows FileSuffix/DDD,
				// FileSuffix/TGD, Hint/1 give FileSuffix -> [DDD, TGD] and Hint -> [1].
				for (; len1 < (dsDownLoadOptSettingsVal.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count); len1++)
				{
					// A fresh list per name, so each htGlobal entry owns its own values.
					ArrayList arrMultipleValues= new ArrayList();
					string strSearch=dsDownLoadOptSettingsVal.Tables["KT_APP_PARAM_SETTINGS"].Rows[len1]["KF_PARAM_NAME"].ToString();
					string strCurrentValue=strSearch;
					// Names are compared after trimming, so "FileSuffix " and "FileSuffix" group
					// together under the untrimmed spelling of the first row.
					while(strCurrentValue.Trim().Equals(strSearch.Trim()))
					{
						arrMultipleValues.Add(Convert.ToString(dsDownLoadOptSettingsVal.Tables["KT_APP_PARAM_SETTINGS"].Rows[len1]["KF_PARAM_VALUE"]));
						len1++;
						// Stop at the end of the table before reading the next row's name, which
						// would index past the last row.
						if(!(len1 < (dsDownLoadOptSettingsVal.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count)))
							break;
						strCurrentValue=Convert.ToString(dsDownLoadOptSettingsVal.Tables["KT_APP_PARAM_SETTINGS"].Rows[len1]["KF_PARAM_NAME"]);
					}//while
					// A name that shows up again after another name has come in between throws on
					// Add here, which ends the load in the catch.
					htGlobal.Add(strSearch,arrMultipleValues);
					// The inner while has already advanced len1 onto the first row of the next
					// name, so step back one to keep the for loop's len1++ from skipping that row.
					len1--;
				}//for

				// Load Combobox items
				
				ArrayList arrVUSuffix = (ArrayList)htGlobal["FileSuffix"];
				// If no FileSuffix entry exists, arrVUSuffix is null and Count throws, so the
				// combos stay empty and the load failure message appears.
				dcFilSfx=new string[arrVUSuffix.Count];
				vuFilSfx=new string[arrVUSuffix.Count];
				svFilSfx=new string[arrVUSuffix.Count];
				int iDCinx=0;
				int iVUinx=0;
				int iSVinx=0;

				// Each load clears the combos, so the repeated loads after OK, Cancel or a tab
				// switch do not add duplicate items.
				m_cmbDriverCard.Items.Clear();
				m_cmbVehicleUnit.Items.Clear();
				m_cmbSiemensQUARIREXData.Items.Clear();
				// Every suffix is tested against all three lists, so DDD, TGD and *ALL FILES land
				// in all three combos while A1B, C1B and V1B each land in one. The arrays are
				// sized to the full suffix count, so unused trailing slots stay null.
				for(int j=0;j<arrVUSuffix.Count;j++)
				{
					// Suffixes with no resource text are skipped entirely, so the combo positions
					// and the array slots stay aligned with each other but not with arrVUSuffix.
					if((ResourceHandler.GetValue("DownOption."+Convert.ToString(arrVUSuffix[j]),Globals.GetInstance().Culture))!="")
					{
						// The codes are compared upper-cased with the invariant culture, so "ddd"
						// matches DDD, but the resource key is built from the code as stored.
						// Example: suffixes [DDD, C1B, V1B] give svFilSfx [DDD, null, null],
						// dcFilSfx [DDD, C1B, null] and vuFilSfx [DDD, V1B, null].
						if(((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="A1B") ||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="DDD") ||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="TGD")||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="*ALL FILES"))

						{
							m_cmbSiemensQUARIREXData.Items.Add(ResourceHandler.GetValue("DownOption."+Convert.ToString(arrVUSuffix[j]),Globals.GetInstance().Culture));
							svFilSfx[iSVinx]=Convert.ToString(arrVUSuffix[j]);
							iSVinx=iSVinx+1;
						}
						if(((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="C1B") ||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="DDD") ||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="TGD")||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="*ALL FILES"))
						{
							 // The item is added and the array slot filled in the same step, which
							 // keeps combo index and array index equal.
							 m_cmbDriverCard.Items.Add(ResourceHandler.GetValue("DownOption."+Convert.ToString(arrVUSuffix[j]),Globals.GetInstance().Culture));
							dcFilSfx[iDCinx]=Convert.ToString(arrVUSuffix[j]);
							iDCinx=iDCinx+1;
						}
						if(((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="V1B") ||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="DDD") ||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="TGD")||
							((Convert.ToString(arrVUSuffix[j])).ToUpper(CultureInfo.InvariantCulture)=="*ALL FILES"))
						{
							// iVUinx counts the items added so far, so it is always the index that
							// the next item gets.
							m_cmbVehicleUnit.Items.Add(ResourceHandler.GetValue("DownOption."+Convert.ToString(arrVUSuffix[j]),Globals.GetInstance().Culture));
							vuFilSfx[iVUinx]=Convert.ToString(arrVUSuffix[j]);
							iVUinx=iVUinx+1;

						}
					}
					
				}

			
		//Set Values of Combo
			string strdcFilSfx = (string)htValues["dcCmbFileSfx"];
			// Selection is made by display text, so the stored suffix must map to the same
			// resource text that was added as a combo item; otherwise nothing is selected.
			m_cmbDriverCard.Text=ResourceHandler.GetValue("DownOption."+strdcFilSfx,Globals.GetInstance().Culture) ;
			// Records the combo's Text as it stands after the selection by text.
			m_dcFilSfx=m_cmbDriverCard.Text;
			string strvuFilSfx = (string)htValues["vuCmbFileSfx"];
			m_cmbVehicleUnit.Text=ResourceHandler.GetValue("DownOption."+strvuFilSfx,Globals.GetInstance().Culture) ;
			m_vuFilSfx=m_cmbVehicleUnit.Text;
			string strsvFilSfx = (string)htValues["svCmbFileSfx"];
			m_cmbSiemensQUARIREXData.Text=ResourceHandler.GetValue("DownOption."+strsvFilSfx,Globals.GetInstance().Culture) ;
			m_svFilSfx=m_cmbSiemensQUARIREXData.Text;


			// Sets the enabled state directly, because the CheckedChanged handlers do not fire
			// when a loaded value equals the current one.
			m_cmbVehicleUnit.Enabled = m_chkVCTransDownFile.Checked;
			m_cmbSiemensQUARIREXData.Enabled = m_chkSVTransDownFile.Checked;

			// Snapshot of the loaded values; ReceiveCallback compares the controls against it to
			// detect unsaved changes.
			m_AccoArchRegulation = m_optArchiveReg.Checked;
			m_Evaluation = m_optEvaluation.Checked;
			m_promptDownFormat = m_optPromptDownFormt.Checked;
			m_Downevents = m_chkDownEvents.Checked;
			m_downFaults = m_chkDownFaults.Checked;
			m_downControlAct = m_chkDownContrlActivities.Checked;
			m_deleteFromSrc = m_chkDeleteFIle.Checked;
			m_readSrc = m_txtReadSource.Text;
			m_transVU = m_chkVCTransDownFile.Checked;
			m_transSV = m_chkSVTransDownFile.Checked;
			// Remembers which tab was active so the next tab switch knows which tab's settings to
			// save.
			m_selectedIndexValue = m_tbcDownOptions.SelectedIndex;
			}
			catch(Exception ex)
			{
				// The log records the exception message. Controls set before the failure keep
				// their new values, but the snapshot and m_selectedIndexValue keep their old ones.
				Logger.GetInstance().Log("Error :"+ex.Message,"LoadParameter" , "UIDownloadOptions.cs");
				MessageBox.Show(ResourceHandler.GetValue("UsetrSetting.FailsToLoadPage",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

		}
		#endregion		//Other Methods
		#region Event Handlers


		/// <summary>
		/// Event handler for the OK button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cmdOk_Click(object sender, EventArgs e)
		{
			// Clears results left from an earlier save, so the success message depends only on
			// this click.
			m_bStatusTabDC = false;
			m_bStatusTabTrans = false;

			// The read source is validated before anything is saved, so a bad path saves neither
			// tab.
			if (m_txtReadSource.Text.Trim() == "")
			{
                MessageBox.Show(ResourceHandler.GetValue("UtilityExport.SelectFilePath", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Changing SelectedIndex raises SelectedIndexChanged. With AutoSave on and tab 0
				// active, that handler saves the driver card tab at this point.
				m_tbcDownOptions.SelectedIndex = 1;
				m_txtReadSource.Focus();
				return;
			}

			 
			// Exists is false both for a path that is missing and for a path that names a file,
			// not a folder.
			System.IO.DirectoryInfo dirInfoExport = new System.IO.DirectoryInfo(m_txtReadSource.Text.Trim());
			if (!(dirInfoExport.Exists))
			{
                MessageBox.Show(ResourceHandler.GetValue("UtilityExport.foldExist",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Hand);
				m_tbcDownOptions.SelectedIndex = 1;
				m_txtReadSource.Focus();
				return;
			}

			// The transfer tab is saved only if the driver card save succeeded, and the success
			// message needs both. LoadParameters then reloads the stored values and fresh update
			// stamps either way.
			this.SaveParametersTabDC();
			// Running them in this order means the driver card stamp is checked before the
			// transfer stamp.
			if(m_bStatusTabDC == true)
			{
				this.SaveParametersTabTrans();
			}

			// A failed save already showed its own message, so this message appears only when both
			// saves return 0.
			if((m_bStatusTabDC == true) && (m_bStatusTabTrans == true))
				MessageBox.Show(ResourceHandler.GetValue("UserSetting.Save",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			LoadParameters();
		}


		// SaveParametersTabDC
	
		/// <summary>
		/// Save Parameters Driver Card Tab
		/// </summary>
		public void SaveParametersTabDC()
		{
			// Reports its outcome only through m_bStatusTabDC; callers read that flag after the
			// call.
			try{

				Hashtable htCompanySettings = null;
				m_bStatusTabDC = false;

				// Only the driver card tab's fields are set on this value object;
				// SaveParametersTabTrans fills the transfer fields on a separate one.
				VODownLoadOptions oVo = new VODownLoadOptions(); 
			
				oVo.AccArchReg = m_optArchiveReg.Checked;
				oVo.Evaluation = m_optEvaluation.Checked;
				oVo.PrompDownFmt = m_optPromptDownFormt.Checked;

				// Passes the stamp read at load time, letting the save detect a change made
				// elsewhere since then.
				oVo.dtDownOpt = dtDownOptDC;
			
				oVo.EvalFormatDLFaults = m_chkDownFaults.Checked;
				oVo.EvalFormatDLEvents = m_chkDownEvents.Checked;
				oVo.EvalFormatDLCtrlActivities = m_chkDownContrlActivities.Checked;

			

				string strOperCode =Globals.OperCode; 

				BODownLoadData boDownOpt = new BODownLoadData();
					// Zero means the row was written; any other value goes to the concurrency
					// branch below.
					int intErrorMessage=boDownOpt.SaveDownOptDC(strOperCode,oVo);

				if(intErrorMessage == 0)
				{
					m_bStatusTabDC = true;

					// Reloads the global settings table, so later readers of Globals Settings,
					// such as the AutoSave and Hint checks, see what is now stored.
					BOSettings cBO = new BOSettings();
					cBO.GetCurrentSettings(ref htCompanySettings);
					Globals.GetInstance().Settings = htCompanySettings;

					// m_flag is set only by a tab switch with AutoSave on; in that case a
					// successful save also clears the dirty state and refreshes the snapshot.
					if (m_flag)
					{
						// Clearing m_flag here means the next save from the OK button skips this
						// branch unless another tab switch sets it again.
						m_bDirty	= false;
						m_bResult	= true;
						m_flag		= false;

						// Takes the snapshot from the controls as saved, so ReceiveCallback finds
						// no difference straight after a tab-switch save.
						m_AccoArchRegulation = m_optArchiveReg.Checked;
						m_Evaluation = m_optEvaluation.Checked;
						m_promptDownFormat = m_optPromptDownFormt.Checked;
						m_Downevents = m_chkDownEvents.Checked;
						m_downFaults = m_chkDownFaults.Checked;
						m_downControlAct = m_chkDownContrlActivities.Checked;
						m_deleteFromSrc = m_chkDeleteFIle.Checked;
						m_readSrc = m_txtReadSource.Text;
						m_transVU = m_chkVCTransDownFile.Checked;
						m_transSV = m_chkSVTransDownFile.Checked;
					}
				}
				else
				{
					Logger.GetInstance().Log("Error :"+"Problem with Saving Values","SaveParametersTabDC" , "UIDownloadOptions.cs");
					MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Reloads the stored values and stamp after a rejected save, discarding the
					// operator's edits on the screen.
					LoadParameters();
				}
			}
			catch(Exception ex)
			{
				// m_bStatusTabDC stays false here, so the OK handler does not go on to save the
				// transfer tab.
				Logger.GetInstance().Log("Error :"+ex.Message,"SaveParametersTabDC" , "UIDownloadOptions.cs");
				MessageBox.Show(ResourceHandler.GetValue("UserSetting.Fail",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
			}

		}
	
		// SaveParametersTabTrans

		/// <summary>
		/// Save Parameters Transfer Tab
		/// </summary>

		public void SaveParametersTabTrans()
		{
			try
			{

				Hashtable htCompanySettings = null;

				VODownLoadOptions oVo = new VODownLoadOptions(); 

				m_bStatusTabTrans = false;

				// The second row's stamp goes with the transfer save; the two tabs are checked
				// against separate stamps.
				oVo.dtDownOpt = dtDownOptTrans;
			
				// SelectedIndex is looked up in the parallel array filled by LoadParameters in the
				// same order as the combo items. With no selection the index is -1 and the lookup
				// throws, which the catch below reports as a save failure.
				oVo.DCFileSuffixValue = dcFilSfx[m_cmbDriverCard.SelectedIndex];
				oVo.SVFileSuffixValue = svFilSfx[m_cmbSiemensQUARIREXData.SelectedIndex];
				oVo.VUFileSuffixValue = vuFilSfx[m_cmbVehicleUnit.SelectedIndex];

				// The path is saved exactly as typed, while the checks in the OK and tab-switch
				// handlers test a trimmed copy.
				oVo.ReadSource = m_txtReadSource.Text;
				// A combo's selection is saved even when its checkbox is unchecked and the combo
				// is disabled.
				oVo.VUTransferDLFile = m_chkVCTransDownFile.Checked;
				oVo.SVTransferDLFile = m_chkSVTransDownFile.Checked;
				oVo.DeleteFileFromSource = m_chkDeleteFIle.Checked;

				string strOperCode =Globals.OperCode;

				BODownLoadData boDownOpt = new BODownLoadData();
				// Same return contract as SaveDownOptDC: 0 means success.
				int intErrorMessage=boDownOpt.SaveDownOptTrans(strOperCode,oVo);

				if(intErrorMessage == 0)
				{
					// Set before the settings refresh, so an exception during the refresh still
					// counts as a saved tab but shows the failure message.
					m_bStatusTabTrans = true;

					BOSettings cBO = new BOSettings();
					cBO.GetCurrentSettings(ref htCompanySettings);
					Globals.GetInstance().Settings = htCompanySettings;

					if (m_flag)
					{
						// Same reset and snapshot refresh as in SaveParametersTabDC, so either
						// tab's successful tab-switch save leaves the screen clean.
						m_flag		= false;
						m_bDirty	= false;
						m_bResult	= true;

						m_AccoArchRegulation = m_optArchiveReg.Checked;
						m_Evaluation = m_optEvaluation.Checked;
						m_promptDownFormat = m_optPromptDownFormt.Checked;
						m_Downevents = m_chkDownEvents.Checked;
						m_downFaults = m_chkDownFaults.Checked;
						m_downControlAct = m_chkDownContrlActivities.Checked;
						m_deleteFromSrc = m_chkDeleteFIle.Checked;
						m_readSrc = m_txtReadSource.Text;
						m_transVU = m_chkVCTransDownFile.Checked;
						m_transSV = m_chkSVTransDownFile.Checked;
					}
				}
				else
				{
					Logger.GetInstance().Log("Error :"+"Problem with Saving Values","SaveParametersTabTrans" , "UIDownloadOptions.cs");
					MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Discards the screen edits and picks up the newer stamps, so a second OK
					// compares against the current rows.
					LoadParameters();
				}
			}
			catch(Exception ex)
			{
				// m_bStatusTabTrans stays false, so the OK handler shows no success message.
				Logger.GetInstance().Log("Error :"+ex.Message,"SaveParametersTabTrans" , "UIDownloadOptions.cs");
				MessageBox.Show(ResourceHandler.GetValue("UserSetting.Fail",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}

		/// <summary>
		/// Keeps the SV combo's enabled state in step with its checkbox; the combo keeps its
		/// selection while disabled.
		/// </summary>
		private void m_chkSVTransDownFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_chkSVTransDownFile.Checked)
			{
				m_cmbSiemensQUARIREXData.Enabled = true;
			}
			else
			{
				m_cmbSiemensQUARIREXData.Enabled = false;
			}
		}
		/// <summary>
		/// Same rule for the vehicle unit combo and its checkbox.
		/// </summary>
		private void m_chkVCTransDownFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_chkVCTransDownFile.Checked)
			{
				m_cmbVehicleUnit.Enabled = true;
			}
			else
			{
				m_cmbVehicleUnit.Enabled = false;
			}
		}

		private void m_cmdReadSource_Click(object sender, EventArgs e)
		{
			// Recreates the browser if the field was cleared, so the button still works.
			if(m_FolderBrowser == null)
			{
				m_FolderBrowser = new FolderBrowser();
			}
			// Guards against opening a second dialog while one is already showing.
			if(m_bFolderBrowserOpen == false)
			{
				m_bFolderBrowserOpen = true;
				// ShowDialog is modal and blocks until the dialog closes, so the flag is true only
				// while it is visible.
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}
			// Keeps the current path when the dialog returns no folder.
			if((m_FolderBrowser.DirectoryPath != null) && (m_FolderBrowser.DirectoryPath.Trim().Length >0))
			m_txtReadSource.Text = m_FolderBrowser.DirectoryPath;

		}

		/// <summary>
		/// Cancel discards unsaved edits by reloading the stored values.
		/// </summary>
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			// This also reloads the update stamps, so a save after Cancel compares against the
			// rows now stored.
			this.LoadParameters();
		}
		#endregion		//Event Handlers
		#region Global helper methods

		/// <summary>
		/// This function loads the tool tips if the setting is set as such
		/// </summary>
		private void ToolTipUsage()
		{
			// Load the ToolTips if the Paramater is set
			try
			{
				// Runs on every LoadParameters, so each load creates a new ToolTip object for the
				// two buttons.
				Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage" , "UIDownloadOptions.cs");
				// A missing Hint setting converts to false, and then no tooltips are attached.
				bool blnTool = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);

				if(blnTool == true)
				{
					System.Windows.Forms.ToolTip objToolTip = new System.Windows.Forms.ToolTip();
	
					// All delays are in milliseconds: 200 ms before the first show, 500 ms between
					// buttons, and 5000 ms before the tooltip hides.
					objToolTip.AutoPopDelay = 5000;            
					objToolTip.InitialDelay = 200;           
					objToolTip.ReshowDelay = 500;              
					objToolTip.ShowAlways = true;
	
					// Set up ToolTip text objects.
	
					objToolTip.SetToolTip(m_cmdOk, ResourceHandler.GetValue("Setting.OkTool", Globals.GetInstance().Culture));
					objToolTip.SetToolTip(m_cmdCancel, ResourceHandler.GetValue("Setting.CancelTool", Globals.GetInstance().Culture));
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message, "ToolTipUsage" , "UIDownloadOptions.cs");
				// A failure here is only reported; LoadParameters goes on loading the settings
				// afterwards.
				MessageBox.Show(ResourceHandler.GetValue("ComapnySetting.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}//ToolTipUsage
		#endregion		//Global helper Methods

		/// <summary>
		/// The main window calls this through CallbackListener; the argument is not read.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			// Any difference from the snapshot marks the screen dirty. Returning m_cmdOk tells the
			// main window to save through the OK button, and null lets it continue without saving.
			// The file suffix combos are not part of this comparison.
			if(m_AccoArchRegulation != m_optArchiveReg.Checked)	m_bDirty = true;
			if(m_Evaluation != m_optEvaluation.Checked)			m_bDirty = true;
			if(m_promptDownFormat != m_optPromptDownFormt.Checked)	m_bDirty = true;
			if(m_Downevents != m_chkDownEvents.Checked)			m_bDirty = true;
			if(m_downFaults != m_chkDownFaults.Checked)			m_bDirty = true;
			if(m_downControlAct != m_chkDownContrlActivities.Checked) m_bDirty = true;
			if(m_deleteFromSrc != m_chkDeleteFIle.Checked)		m_bDirty = true;
			if(m_readSrc != m_txtReadSource.Text)				m_bDirty = true;
			if(m_transSV != m_chkSVTransDownFile.Checked)		m_bDirty = true;
			if(m_transVU != m_chkVCTransDownFile.Checked)		m_bDirty = true;

			// Example: the check loaded True and is now False, so m_bDirty turns true and the
			// operator is asked; Yes returns m_cmdOk, No returns null.
			if (m_bDirty == true)
			{
				// Reset before asking, so declining does not prompt again for the same check.
				m_bDirty = false;
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					return m_cmdOk;
				}
				return null;
			}
			return null;
		}


		/// <summary>
		/// Reports whether a save triggered by a tab switch took place.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			// m_bResult is set to true before every AutoSave tab-switch save, whatever that save's
			// outcome, and the saves set it again when they succeed.
			return m_bResult;
		}

		/// <summary>
		/// Example with AutoSave on: the operator is on tab 0 and clicks tab 1, so SelectedIndex is
		/// 1 while m_selectedIndexValue is still 0, and the driver card tab is saved.
		/// </summary>
		public void m_tbcDownOptions_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Tab switches save only when AutoSave is set; otherwise edits stay on screen until OK
			// or Cancel.
			if(Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]))
			{
				int currentIndex;

				// m_selectedIndexValue is the tab being left, since SelectedIndex already holds
				// the new tab here.
				if(m_selectedIndexValue == 0)
				{
					// m_flag tells the save method it was started by a tab switch, so it runs its
					// snapshot branch when it succeeds.
					m_bResult	= true;
					m_flag = true;
					// The snapshot below is refreshed even when the save fails.
					// m_selectedIndexValue advances only on success, so after a failure the next
					// switch saves the same tab again.
					SaveParametersTabDC();
					
					m_AccoArchRegulation = m_optArchiveReg.Checked;
					m_Evaluation = m_optEvaluation.Checked;
					m_promptDownFormat = m_optPromptDownFormt.Checked;
					m_Downevents = m_chkDownEvents.Checked;
					m_downFaults = m_chkDownFaults.Checked;
					m_downControlAct = m_chkDownContrlActivities.Checked;
					m_deleteFromSrc = m_chkDeleteFIle.Checked;
					m_readSrc = m_txtReadSource.Text;
					m_transVU = m_chkVCTransDownFile.Checked;
					m_transSV = m_chkSVTransDownFile.Checked;
					if(m_bStatusTabDC == true)
					{
						currentIndex = m_tbcDownOptions.SelectedIndex;
						m_selectedIndexValue = currentIndex;
						// The reload also sets m_selectedIndexValue from SelectedIndex again and
						// takes fresh stamps for the next save.
						LoadParameters();
					}
				}
				else if(m_selectedIndexValue == 1)
				{
					// Leaving the transfer tab checks the read source path before saving, just as
					// the OK handler does.
					m_bResult	= true;
					m_flag = true;
					// Validation for Destination Path
					
					if (m_txtReadSource.Text.Trim() == "")
					{
						// Jumping back to the transfer tab fires this handler again. On that pass
						// SelectedIndex is 1, so the message is not shown a second time.
						if(m_tbcDownOptions.SelectedIndex != 1)
						{
							MessageBox.Show(ResourceHandler.GetValue("UtilityExport.SelectFilePath",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Hand);
							// This jump to tab 1 raises the handler again; m_selectedIndexValue is
							// still 1 at that point, so control returns through these same checks.
							m_tbcDownOptions.SelectedIndex = 1;
						}
						m_txtReadSource.Focus();
						return;
					}

            
					// The path must exist as a folder when the tab is left; otherwise the operator
					// is sent back to the transfer tab.
					System.IO.DirectoryInfo dirInfoExport = new System.IO.DirectoryInfo(m_txtReadSource.Text.Trim());
					if (!(dirInfoExport.Exists))
					{
						if(m_tbcDownOptions.SelectedIndex != 1)
						{
							MessageBox.Show(ResourceHandler.GetValue("UtilityExport.foldExist",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Hand);
							m_tbcDownOptions.SelectedIndex = 1;
						}
						m_txtReadSource.Focus();
						return;
					}


					// Only the transfer tab is saved here; unsaved driver card edits are left for
					// the next switch away from tab 0 or for OK.
					SaveParametersTabTrans();
					
					m_AccoArchRegulation = m_optArchiveReg.Checked;
					m_Evaluation = m_optEvaluation.Checked;
					m_promptDownFormat = m_optPromptDownFormt.Checked;
					m_Downevents = m_chkDownEvents.Checked;
					m_downFaults = m_chkDownFaults.Checked;
					m_downControlAct = m_chkDownContrlActivities.Checked;
					m_deleteFromSrc = m_chkDeleteFIle.Checked;
					m_readSrc = m_txtReadSource.Text;
					m_transVU = m_chkVCTransDownFile.Checked;
					m_transSV = m_chkSVTransDownFile.Checked;

					// On failure m_selectedIndexValue stays 1, so the next switch checks and saves
					// the transfer tab again.
					if(m_bStatusTabTrans == true)
					{
						currentIndex = m_tbcDownOptions.SelectedIndex;
						m_selectedIndexValue = currentIndex;
						LoadParameters();
					}
				}
			}
		}
	}
}
