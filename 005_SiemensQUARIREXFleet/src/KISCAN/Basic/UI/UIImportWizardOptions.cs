/*
 * Builds an options page with three tabs whose controls hold the import wizard's DC, VU and SV
 * settings, plus archive settings when Globals' ArchiveFlag or ArchiveFlagP is set. The
 * constructor creates and lays out the controls, then AttachToContentPanel places them in the main
 * window's panels, registers two callbacks and fills the controls from BOImportWizard through the
 * two load methods. Saving goes tab by tab through SaveParametersTabDC, SaveParametersTabVU and
 * SaveParametersTabSV, either from OK or, with AutoSave on, when a tab is left. Snapshot fields
 * record the shown values after each load, and ReceiveCallback compares them with the controls to
 * decide whether to offer a save.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This class will impelment the Frm Import Wizard
    /// </summary>
    public class UIImportWizardOptions
    {
        #region Local  Variable
        /// <summary>
        /// Tab pages of m_tbcImportWizardOpt. The constructor adds them to the tab control in the
        /// order m_tabDriverCard, m_tabVehicleUnit, m_tabSV, so their positions are 0, 1 and 2.
        /// Those are the numbers that m_cmdOk_Click and m_tbcImportWizardOpt_SelectedIndexChanged
        /// use to pick a tab to validate, save or return to. Their TabIndex values only set
        /// keyboard focus order and do not decide the position.
        /// </summary>
        private TabPage m_tabDriverCard;
        private TabPage m_tabSV;
        private TabPage m_tabVehicleUnit;
        /// <summary>
        /// Snapshot of the SV special and detailed data-block check boxes as last loaded or saved.
        /// ReceiveCallback compares them with m_chkSplDataBlock and m_chkDeltdSpeedBlock to spot
        /// unsaved edits. The detailed value is kept as false whenever the special block is off,
        /// the same rule SaveParametersTabSV follows when it fills its value object.
        /// </summary>
        private bool m_bDetailedDataBlockSV = false;
        private bool m_bSplDataBlockSV = false;
        private CheckBox m_chkBirthDate;
        private CheckBox m_chkProcessNewSV;
        private CheckBox m_chkDrivingLic;
        private GroupBox m_grbSVUnknownDrivers;
        private GroupBox m_grbUnknownVeh;
        private GroupBox m_grbImpDataOpt;
        /// <summary>
        /// Radio buttons for unknown vehicles on tab 0. Together with m_optAddUnVehicle they all
        /// sit in m_grbUnknownVeh, so the default AutoCheck behaviour allows at most one of the
        /// four to be checked. Each one is still loaded from and saved to its own stored parameter.
        /// </summary>
        private RadioButton m_optPrompUnkwowVeh;
        private RadioButton m_optAssignUnknown;
        /// <summary>
        /// SV radio buttons for unknown drivers. Both live in m_grbSVUnknownDrivers and therefore
        /// exclude each other, but they are stored as two separate parameters, SVPromptUnknownDriv
        /// and SVIgnoreUnknownDriv.
        /// </summary>
        private RadioButton m_optSVIgnoreUnknownDri;
        private RadioButton m_optSVPrompUnknowDri;
        private RadioButton m_optIgnoreUnknowVeh;
        private CheckBox m_chkEvents;
        private CheckBox m_chkFaults;
        private CheckBox m_chkContAct;
        private GroupBox m_grbImportAct;
        private GroupBox m_grbDCImportEvaluation;
        private GroupBox m_grbUnknownDrivers;
        private GroupBox m_grbDCImportArchive;
        private GroupBox m_grbVUImpAddData;
        private GroupBox m_grbVUImportEvaluation;
        private GroupBox m_grbVUImportArchive;
        /// <summary>
        /// VU radio buttons for unknown drivers. Together with m_optAddUnDriver they share
        /// m_grbUnknownDrivers on tab 1, so checking one of the three clears the other two.
        /// </summary>
        private RadioButton m_optPrompUnknowDri;
        private RadioButton m_optIgnoreUnknownDri;
        private CheckBox m_chkVUEvents;
        private CheckBox m_chkVUContAct;
        private CheckBox m_chkVUFaults;
        private CheckBox m_chkVUIncludeSuccess;
        private CheckBox m_chkProcSVFileAuto;
        private CheckBox m_chkSVIncludeSuccess;
        private TabControl m_tbcImportWizardOpt;
        private Label m_lblSVSelectOpt;
        private Label m_lblDCSelectOpt;
        private CheckBox m_chkProcessNewDC;
        private GroupBox m_grbUpdateDriMasterDT;
        private Label m_lblMaxShift;
        private CheckBox m_chkAutoAdjChartOverlap;
        /// <summary>
        /// Minute values entered on tab 0. Both boxes take at most three characters, and
        /// m_cmdOk_Click and the tab-change handler accept only numbers from 0 to 720. The overlap
        /// box is checked only while m_chkAutoAdjChartOverlap is ticked; the max-shift box is
        /// checked every time. Their text is stored as a string, not as a number.
        /// </summary>
        private TextBox m_txtAutoAdjChartOverlap;
        private TextBox m_txtMaxShift;
        private Label m_lblMinDC1;
        private Label m_lblDCMin2;
        private Label m_lblMinVU1;
        private CheckBox m_chkIncludSuccess;
        private Label m_lblVUSelectOpt;
        private CheckBox m_chkProcVUFileAuto;
        private GroupBox m_grbVURequiredData;
        /// <summary>
        /// Archive block check boxes inside m_grbVURequiredData. They reach the screen only through
        /// m_grbVUImportArchive, which the constructor places on the VU tab only when ArchiveFlag
        /// or ArchiveFlagP is set. Loading, saving and the dirty check read them only under that
        /// same condition.
        /// </summary>
        private CheckBox m_chkArchiveBlock;
        private CheckBox m_chkSpeedBlock;
        private CheckBox m_chkEventFaultBlock;
        private CheckBox m_chkTechnicalBlock;
        /// <summary>
        /// Archive auto-process check boxes, one for each archive group.
        /// UIImportWizardArchiveOption_Load fills them, and they are saved through
        /// SaveIWizardArchDC and SaveIWizardArchVU.
        /// </summary>
        private CheckBox m_chkProcDCArchFileAuto;
        private CheckBox m_chkProcVUArchFileAuto;
        private RadioButton m_optAddUnVehicle;
        private RadioButton m_optAddUnDriver;
        /// <summary>
        /// Check boxes that sit directly on a tab rather than in a radio group: m_chkAddUnDriver on
        /// tab 0, stored as DCAddUnDriver, and m_chkAddUnVehicle on tab 1, stored as
        /// VUAddUnVehicle. The radio buttons m_optAddUnVehicle and m_optAddUnDriver, whose names
        /// are similar, are each in a group on the other tab.
        /// </summary>
        private CheckBox m_chkAddUnDriver;
        private CheckBox m_chkAddUnVehicle;

        private CheckBox m_chkIgnDrvAct;
        /// <summary>
        /// Minutes box tied to m_chkIgnDrvAct on tab 1. It holds at most two characters and starts
        /// at "10" until the load replaces it. While the check box is ticked, only whole numbers
        /// from 1 to 99 are accepted, so "0" and an empty box are both rejected.
        /// </summary>
        private TextBox m_txtAllowAct;
        /// <summary>
        /// Snapshot fields begin here. These booleans and strings, together with the archive and
        /// add-unknown fields further down, copy the control values after each load and after
        /// saves. They are never sent to storage: ReceiveCallback only compares each one with its
        /// control to decide whether the page holds unsaved edits.
        /// </summary>
        private bool m_ProcessNewDC;
        private bool m_Birthdate;
        private bool m_DrivingLisc;
        private bool m_PromptUnknownVeh;
        private bool m_AssignunBlankVeh;
        private bool m_IgnoreUnknownVeh;
        private bool m_eventsDC;
        private bool m_faultsDC;
        private bool m_ControlActDC;
        private bool m_autoAdjOverLap;
        /// <summary>
        /// The two minute values are kept as raw text, so the dirty check compares strings.
        /// Changing "5" to "05" counts as an edit even though the number is the same.
        /// </summary>
        private string m_autoAdjOverLapVal;
        private string m_maxShift;
        private bool m_includesuccessDC;

        private bool m_ProcessNewVU;
        private bool m_PromptUnknownDriVU;
        private bool m_IgnoreDriVU;
        private bool m_eventsVU;
        private bool m_faultsVU;
        private bool m_ControlActVU;
        private bool m_includesuccessVU;

        private bool m_ProcessNewSV;
        private bool m_PromptUnknownDriSV;
        private bool m_IgnoreDriSV;
        private bool m_includesuccessSV;
        private GroupBox m_grbSpecialData;

        /// <summary>
        /// Update dates that UIImportWizardOption_Load reads from fixed rows of KT_PARAM_SETTINGS:
        /// rows 0, 19 and 15 for DC, VU and SV. Each save sends its date back unchanged in
        /// VOImportWizardOptions.dtIWopt. When a save returns nonzero, the page shows
        /// Conncurrency.error and reloads, which reads fresh dates.
        /// </summary>
        private System.DateTime dtIWOptionsDC;

        private System.DateTime dtIWOptionsVU;

        private System.DateTime dtIWOptionsSV;

        /// <summary>
        /// Index of the tab whose values wait to be auto-saved; every load sets it from
        /// SelectedIndex. m_tbcImportWizardOpt_SelectedIndexChanged runs after SelectedIndex has
        /// already moved to the new tab, so this field, not SelectedIndex, tells the handler which
        /// tab the user is leaving.
        /// </summary>
        private int m_selectedIndexValue;

        /// <summary>
        /// Outcome of the latest SaveParametersTabDC, SaveParametersTabSV and SaveParametersTabVU
        /// calls. Each save first sets its own flag to false and sets it to true only after every
        /// storage call returned 0. A thrown exception or a nonzero result therefore leaves the
        /// flag false, and m_cmdOk_Click uses the flags to chain the saves.
        /// </summary>
        private bool m_bStatusTabDC = false;

        private bool m_bStatusTabSV = false;

        private bool m_bStatusTabVU = false;

        /// <summary>
        /// Update dates of the archive options. UIImportWizardArchiveOption_Load reads them from
        /// rows 0 and 2, and the DC and VU saves send them back in VOImportArchiveOptions.dtIWAOpt.
        /// </summary>
        private System.DateTime dtIWAOptionsDC;

        private System.DateTime dtIWAOptionsVU;

        /// <summary>
        /// Archive snapshot fields. They are set and compared only when ArchiveFlag or ArchiveFlagP
        /// is set.
        /// </summary>
        private bool m_ProcessNewArchDC;

        private bool m_ProcessNewArchVU;

        private bool m_ArchiveDTBlock;

        private bool m_SpeedDTBlock;

        private bool m_EventFaultBlock;

        private bool m_TechnicalBlock;

        /// <summary>
        /// Snapshots of the add-unknown check boxes and radio buttons on both tabs. They are
        /// compared with their controls in ReceiveCallback like the other snapshot fields.
        /// </summary>
        private bool m_AddUnknownVehVU;

        private bool m_AddUnknownDriVU;

        private bool m_AddUnknownVehDC;

        private bool m_AddUnknownDriDC;

        private Label m_lblSplData;

        /// <summary>
        /// Snapshot of the ignore-activity check box and its minutes text; the text is compared as
        /// a string.
        /// </summary>
        private bool m_IgnDrvAct;

        private string m_IgnDrvActVal;

        /// <summary>
        /// Set by m_cmdOk_Click and by leaving tab 0 with AutoSave on. A save method that finds it
        /// set after success copies every control into the snapshot fields and then clears it.
        /// </summary>
        private bool m_flag = false;

        private int m_iStatusTransferQUARIREX = 0;



        /// <summary>
        /// Master check box of the special data group on the SV tab. Its CheckedChanged handler
        /// enables m_chkDeltdSpeedBlock when ticked, and disables and clears it when not, so the
        /// detailed block can only be on while this one is.
        /// </summary>
        private CheckBox m_chkSplDataBlock;

        /// <summary>
        /// The constructor shows this box ticked and disabled, so the user sees it but cannot
        /// change it.
        /// </summary>
        private CheckBox m_ckhOthrDataBlock;

        private CheckBox m_chkDeltdSpeedBlock;

        /// <summary>
        /// OK and Cancel are placed in the navigation-bar panel, not in the tab control, so they
        /// act on all three tabs at once. ReceiveCallback returns the OK button object when the
        /// user agrees to save.
        /// </summary>
        private Button m_cmdOk;

        private Button m_cmdCancel;



        /// <summary>
        /// Value handed out by ResultedCallback. It starts false, and the code here only ever sets
        /// it to true: on a successful DC save, in the m_flag blocks of the saves, and at the start
        /// of each AutoSave tab change.
        /// </summary>
        private bool m_bResult = false;

        private System.ComponentModel.Container components = null;
        #endregion

        #region UIImportWizardOptions Constructor To Initialize Controls Array
        /// <summary>
        /// Builds every control in code. Fonts come from the Content entries of Globals' FontName
        /// and FontSize, the OK and Cancel buttons use the ContentNavBar entries, and all captions
        /// come from ResourceHandler for the current culture. The controls are nested into group
        /// boxes and tabs, and then AttachToContentPanel puts them into the caller's panels and
        /// loads the stored values. Nothing in the constructor catches exceptions, so a failure
        /// such as an unreadable icon file escapes to the caller.
        /// </summary>
        public UIImportWizardOptions(MainWindow inAppWindow, ref Panel inPanelContent,
            ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
        {
            this.m_cmdOk = new System.Windows.Forms.Button();
            this.m_cmdCancel = new System.Windows.Forms.Button();
            this.m_tbcImportWizardOpt = new System.Windows.Forms.TabControl();
            this.m_tabDriverCard = new System.Windows.Forms.TabPage();
            this.m_tabSV = new System.Windows.Forms.TabPage();
            this.m_tabVehicleUnit = new System.Windows.Forms.TabPage();
            this.m_lblDCSelectOpt = new System.Windows.Forms.Label();
            this.m_lblSVSelectOpt = new System.Windows.Forms.Label();
            this.m_chkProcessNewDC = new System.Windows.Forms.CheckBox();
            this.m_grbUpdateDriMasterDT = new System.Windows.Forms.GroupBox();
            this.m_chkBirthDate = new System.Windows.Forms.CheckBox();
            this.m_chkProcessNewSV = new System.Windows.Forms.CheckBox();
            this.m_chkDrivingLic = new System.Windows.Forms.CheckBox();
            this.m_grbUnknownVeh = new System.Windows.Forms.GroupBox();
            this.m_grbImpDataOpt = new System.Windows.Forms.GroupBox();
            this.m_optPrompUnkwowVeh = new System.Windows.Forms.RadioButton();
            this.m_optSVPrompUnknowDri = new System.Windows.Forms.RadioButton();
            this.m_optSVIgnoreUnknownDri = new System.Windows.Forms.RadioButton();
            this.m_optAssignUnknown = new System.Windows.Forms.RadioButton();
            this.m_optIgnoreUnknowVeh = new System.Windows.Forms.RadioButton();
            this.m_chkEvents = new System.Windows.Forms.CheckBox();
            this.m_chkProcSVFileAuto = new System.Windows.Forms.CheckBox();
            this.m_chkFaults = new System.Windows.Forms.CheckBox();
            this.m_chkContAct = new System.Windows.Forms.CheckBox();
            this.m_grbSVUnknownDrivers = new System.Windows.Forms.GroupBox();
            this.m_grbImportAct = new System.Windows.Forms.GroupBox();
            this.m_lblMaxShift = new System.Windows.Forms.Label();
            this.m_chkAutoAdjChartOverlap = new System.Windows.Forms.CheckBox();
            this.m_txtAutoAdjChartOverlap = new System.Windows.Forms.TextBox();
            this.m_txtMaxShift = new System.Windows.Forms.TextBox();
            this.m_lblMinDC1 = new System.Windows.Forms.Label();
            this.m_lblMinVU1 = new System.Windows.Forms.Label();
            this.m_lblDCMin2 = new System.Windows.Forms.Label();
            this.m_grbDCImportEvaluation = new System.Windows.Forms.GroupBox();
            this.m_chkIncludSuccess = new System.Windows.Forms.CheckBox();
            this.m_lblVUSelectOpt = new System.Windows.Forms.Label();
            this.m_chkProcVUFileAuto = new System.Windows.Forms.CheckBox();
            this.m_grbUnknownDrivers = new System.Windows.Forms.GroupBox();
            this.m_grbDCImportArchive = new System.Windows.Forms.GroupBox();
            this.m_grbVUImpAddData = new System.Windows.Forms.GroupBox();
            this.m_grbVUImportEvaluation = new System.Windows.Forms.GroupBox();
            this.m_grbVUImportArchive = new System.Windows.Forms.GroupBox();
            this.m_optPrompUnknowDri = new System.Windows.Forms.RadioButton();
            this.m_optIgnoreUnknownDri = new System.Windows.Forms.RadioButton();
            this.m_chkVUEvents = new System.Windows.Forms.CheckBox();
            this.m_chkVUContAct = new System.Windows.Forms.CheckBox();
            this.m_chkVUFaults = new System.Windows.Forms.CheckBox();
            this.m_chkVUIncludeSuccess = new System.Windows.Forms.CheckBox();
            this.m_chkSVIncludeSuccess = new System.Windows.Forms.CheckBox();
            this.m_grbVURequiredData = new System.Windows.Forms.GroupBox();
            this.m_chkArchiveBlock = new System.Windows.Forms.CheckBox();
            this.m_chkSpeedBlock = new System.Windows.Forms.CheckBox();
            this.m_chkEventFaultBlock = new System.Windows.Forms.CheckBox();
            this.m_chkTechnicalBlock = new System.Windows.Forms.CheckBox();
            this.m_chkProcDCArchFileAuto = new System.Windows.Forms.CheckBox();
            this.m_chkProcVUArchFileAuto = new System.Windows.Forms.CheckBox();
            this.m_chkAddUnDriver = new System.Windows.Forms.CheckBox();
            this.m_chkAddUnVehicle = new System.Windows.Forms.CheckBox();
            this.m_optAddUnVehicle = new System.Windows.Forms.RadioButton();
            this.m_optAddUnDriver = new System.Windows.Forms.RadioButton();
            this.m_chkIgnDrvAct = new System.Windows.Forms.CheckBox();
            this.m_txtAllowAct = new System.Windows.Forms.TextBox();
            this.m_grbSpecialData = new System.Windows.Forms.GroupBox();
            this.m_lblSplData = new System.Windows.Forms.Label();
            this.m_chkSplDataBlock = new System.Windows.Forms.CheckBox();
            this.m_ckhOthrDataBlock = new CheckBox();
            this.m_chkDeltdSpeedBlock = new System.Windows.Forms.CheckBox();
            // Layout of each container is suspended while its children, positions and sizes are
            // set, and resumed near the end. This way a container lays itself out once instead of
            // after every change.
            this.m_grbSpecialData.SuspendLayout();
            //
            
            // m_tbcImportWizardOpt
            //
            this.m_tbcImportWizardOpt.SuspendLayout();
            this.m_tabDriverCard.SuspendLayout();
            this.m_tabSV.SuspendLayout();
            this.m_tabVehicleUnit.SuspendLayout();
            this.m_grbUpdateDriMasterDT.SuspendLayout();
            this.m_grbUnknownVeh.SuspendLayout();
            this.m_grbImpDataOpt.SuspendLayout();
            this.m_grbImportAct.SuspendLayout();
            this.m_grbDCImportEvaluation.SuspendLayout();
            this.m_grbUnknownDrivers.SuspendLayout();
            this.m_grbDCImportArchive.SuspendLayout();
            this.m_grbVUImpAddData.SuspendLayout();
            this.m_grbVUImportEvaluation.SuspendLayout();
            this.m_grbVUImportArchive.SuspendLayout();
            // The special data group holds the three SV data-block check boxes and is added to the
            // SV tab. Its location (15, 195) puts it below m_grbSVUnknownDrivers, which starts at
            // y = 80 with height 96 and so ends at y = 176.
            this.m_grbSpecialData.Controls.Add(m_chkSplDataBlock);
            this.m_grbSpecialData.Controls.Add(m_ckhOthrDataBlock);
            this.m_grbSpecialData.Controls.Add(m_chkDeltdSpeedBlock);
            this.m_grbSpecialData.Name = "m_grbSpecialData";
            this.m_grbSpecialData.Location = new System.Drawing.Point(15, 195);
            this.m_grbSpecialData.Size = new System.Drawing.Size(580, 118);
            this.m_grbSpecialData.Text = Common.ResourceHandler.GetValue("IWOption.SpecialData",
                Globals.GetInstance().Culture);
            //
            // chk_SplDataBlock
            // 
            this.m_chkSplDataBlock.Location = new System.Drawing.Point(40, 20);
            this.m_chkSplDataBlock.Name = "m_chkSplDataBlock";
            this.m_chkSplDataBlock.Size = new System.Drawing.Size(400, 35);
            this.m_chkSplDataBlock.Enabled = true;
            this.m_chkSplDataBlock.TabIndex = 4;
            this.m_chkSplDataBlock.Text = Common.ResourceHandler.GetValue("IWOption.SpecialDataBlock",
                Globals.GetInstance().Culture);
            // Wired before any value is loaded, so when UIImportWizardOption_Load changes
            // m_chkSplDataBlock.Checked, the handler runs and sets the enabled state of
            // m_chkDeltdSpeedBlock. CheckedChanged also fires for changes made in code, unlike the
            // Click events used for the two minute boxes.
            this.m_chkSplDataBlock.CheckedChanged += new System.EventHandler(this.m_chkSplDataBlock_CheckedChanged);
            //
            //chk_OtherDataBlock
            //
            this.m_ckhOthrDataBlock.Location = new System.Drawing.Point(85, 45);
            this.m_ckhOthrDataBlock.Name = "m_ckhOthrDataBlock";
            this.m_ckhOthrDataBlock.Size = new System.Drawing.Size(360, 35);
            this.m_ckhOthrDataBlock.TabIndex = 5;
            // Fixed as checked and disabled: the box only shows its caption and cannot be edited.
            this.m_ckhOthrDataBlock.Checked = true;
            this.m_ckhOthrDataBlock.Enabled = false;
            this.m_ckhOthrDataBlock.Text = Common.ResourceHandler.GetValue("IWOption.OtherDataBlock",
                Globals.GetInstance().Culture);
            //
            // chk_DetailedSpeedDataBlock
            // 
            this.m_chkDeltdSpeedBlock.Location = new System.Drawing.Point(85, 70);
            this.m_chkDeltdSpeedBlock.Name = "m_chkDeltdSpeedBlock";
            this.m_chkDeltdSpeedBlock.Size = new System.Drawing.Size(360, 35);
            this.m_chkDeltdSpeedBlock.TabIndex = 6;
            this.m_chkDeltdSpeedBlock.Text = Common.ResourceHandler.GetValue("IWOption.DetailedDataBlock",
                Globals.GetInstance().Culture);
            //
            //m_tbcImportWizardOpt
            //
            this.m_tbcImportWizardOpt.Controls.Add(this.m_tabDriverCard);
            this.m_tbcImportWizardOpt.Controls.Add(this.m_tabVehicleUnit);
            this.m_tbcImportWizardOpt.Controls.Add(this.m_tabSV);
            this.m_tbcImportWizardOpt.Location = new System.Drawing.Point(10, 10);
            this.m_tbcImportWizardOpt.Name = "m_tbcImportWizardOpt";
            // Tab 0 is selected first, so the first load records m_selectedIndexValue as 0.
            this.m_tbcImportWizardOpt.SelectedIndex = 0;
            this.m_tbcImportWizardOpt.Size = new System.Drawing.Size(774, 565);
            this.m_tbcImportWizardOpt.TabIndex = 0;
            // Raised after every change of the selected tab, including changes made by code
            // setting SelectedIndex. The validation paths in this class rely on that when they
            // send the user back to a tab, which re-enters the handler.
            this.m_tbcImportWizardOpt.SelectedIndexChanged += new System.EventHandler(this.m_tbcImportWizardOpt_SelectedIndexChanged);
            // 
            // m_tabDriverCard
            // 
            this.m_tabDriverCard.Controls.Add(this.m_grbDCImportEvaluation);
            this.m_tabDriverCard.Controls.Add(this.m_lblDCSelectOpt);
            this.m_tabDriverCard.Controls.Add(this.m_chkIncludSuccess);
            this.m_tabDriverCard.Controls.Add(this.m_chkAddUnDriver);
            // The archive group is created in any case but added to the tab only when one of the
            // two archive flags is set. Without the flags its check boxes stay off screen, and the
            // save and dirty-check code skip them under the same test.
            if ((Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP))
            {
                this.m_tabDriverCard.Controls.Add(this.m_grbDCImportArchive);
            }
            this.m_tabDriverCard.Location = new System.Drawing.Point(4, 22);
            this.m_tabDriverCard.Name = "m_tabDriverCard";
            this.m_tabDriverCard.Size = new System.Drawing.Size(616, 474);
            this.m_tabDriverCard.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_tabDriverCard.TabIndex = 0;
            this.m_tabDriverCard.Text = Common.ResourceHandler.GetValue("IWOption.DriverCard",
                Globals.GetInstance().Culture);
            this.m_tbcImportWizardOpt.TabIndex = 0;
            // 
            // m_tabSV
            // 
            this.m_tabSV.Controls.Add(this.m_grbSpecialData);
            this.m_tabSV.Controls.Add(this.m_chkSVIncludeSuccess);
            this.m_tabSV.Controls.Add(this.m_grbSVUnknownDrivers);
            this.m_tabSV.Controls.Add(this.m_chkProcessNewSV);
            this.m_tabSV.Controls.Add(this.m_lblSVSelectOpt);
            this.m_tabSV.Location = new System.Drawing.Point(4, 22);
            this.m_tabSV.Name = "m_tabSV";
            this.m_tabSV.Size = new System.Drawing.Size(616, 412);
            this.m_tabSV.TabIndex = 2;
            this.m_tabSV.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_tabSV.Text = Common.ResourceHandler.GetValue("IWOption.SVFiles", Globals.GetInstance().Culture );

            // m_tabVehicleUnit
            //
            this.m_tabVehicleUnit.Controls.Add(this.m_lblVUSelectOpt);
            this.m_tabVehicleUnit.Controls.Add(this.m_grbVUImportEvaluation);
            this.m_tabVehicleUnit.Controls.Add(this.m_chkVUIncludeSuccess);
            this.m_tabVehicleUnit.Controls.Add(this.m_chkAddUnVehicle);

            // Same archive-flag test as for tab 0: the VU archive group, with its four
            // required-data check boxes, is shown only when one of the flags is set.
            if ((Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP))
            {
                this.m_tabVehicleUnit.Controls.Add(this.m_grbVUImportArchive);
            }
            this.m_tabVehicleUnit.Location = new System.Drawing.Point(4, 22);
            this.m_tabVehicleUnit.Name = "m_tabVehicleUnit";
            this.m_tabVehicleUnit.Size = new System.Drawing.Size(616, 412);
            this.m_tabVehicleUnit.TabIndex = 1;
            this.m_tabVehicleUnit.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_tabVehicleUnit.Text = Common.ResourceHandler.GetValue("IWOption.VU",
                Globals.GetInstance().Culture);

            //m_lblDCSelectOpt
            // 
            this.m_lblDCSelectOpt.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                   FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblDCSelectOpt.AutoSize = true;
            this.m_lblDCSelectOpt.Location = new System.Drawing.Point(32, 16);
            this.m_lblDCSelectOpt.Name = "m_lblDCSelectOpt";
            this.m_lblDCSelectOpt.TabIndex = 0;
            this.m_lblDCSelectOpt.Text = Common.ResourceHandler.GetValue("IWOption.SelectOption",
                Globals.GetInstance().Culture);
            //
            // chk_ProcessNewDC
            // 
            this.m_chkProcessNewDC.Location = new System.Drawing.Point(8, 24);
            this.m_chkProcessNewDC.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkProcessNewDC.Name = "m_chkProcessNewDC";
            this.m_chkProcessNewDC.Size = new System.Drawing.Size(350, 24);
            this.m_chkProcessNewDC.TabIndex = 0;
            this.m_chkProcessNewDC.Text = Common.ResourceHandler.GetValue("IWOption.ProcessNewDC",
                Globals.GetInstance().Culture);
            //
            // chk_AddUnDriver
            // 
            this.m_chkAddUnDriver.Location = new System.Drawing.Point(40, 40);
            this.m_chkAddUnDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkAddUnDriver.Name = "m_chkAddUnDriver";
            this.m_chkAddUnDriver.Size = new System.Drawing.Size(400, 34);
            this.m_chkAddUnDriver.TabIndex = 1;
            this.m_chkAddUnDriver.Text = Common.ResourceHandler.GetValue("IWOption.AddUnDrivers",
                Globals.GetInstance().Culture); 
            // 
            // chkProcessNewSV
            // 

            this.m_chkProcessNewSV.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkProcessNewSV.Location = new System.Drawing.Point(40, 40);
            this.m_chkProcessNewSV.Name = "m_chkProcessNewSV";
            this.m_chkProcessNewSV.Size = new System.Drawing.Size(450, 24);
            this.m_chkProcessNewSV.TabIndex = 1;
            this.m_chkProcessNewSV.Text = Common.ResourceHandler.GetValue("IWOption.ProcessNewSV",
                Globals.GetInstance().Culture);
          //
            //  m_grbUpdateDriMasterDT
            //
            this.m_grbUpdateDriMasterDT.Controls.Add(this.m_chkDrivingLic);
            this.m_grbUpdateDriMasterDT.Controls.Add(this.m_chkBirthDate);
            this.m_grbUpdateDriMasterDT.Location = new System.Drawing.Point(8, 52);
            this.m_grbUpdateDriMasterDT.Name = "m_grbUpdateDriMasterDT";
            this.m_grbUpdateDriMasterDT.Size = new System.Drawing.Size(726, 80);
            this.m_grbUpdateDriMasterDT.TabIndex = 2;
            this.m_grbUpdateDriMasterDT.TabStop = false;
            this.m_grbUpdateDriMasterDT.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grbUpdateDriMasterDT.Text = Common.ResourceHandler.GetValue("IWOption.UpdateDriver",
                Globals.GetInstance().Culture);
            //
            // chk_BirthDate
            // 
            this.m_chkBirthDate.Location = new System.Drawing.Point(24, 24);
            this.m_chkBirthDate.Name = "m_chkBirthDate";
            this.m_chkBirthDate.Size = new System.Drawing.Size(200, 24);
            this.m_chkBirthDate.TabIndex = 0;
            this.m_chkBirthDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkBirthDate.Text = Common.ResourceHandler.GetValue("IWOption.BirthDate",
                Globals.GetInstance().Culture);
            this.m_chkBirthDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            // 
            // chk_DrivingLic
            // 
            this.m_chkDrivingLic.Location = new System.Drawing.Point(24, 48);
            this.m_chkDrivingLic.Name = "m_chkDrivingLic";
            this.m_chkDrivingLic.Size = new System.Drawing.Size(200, 24);
            this.m_chkDrivingLic.TabIndex = 1;
            this.m_chkDrivingLic.Text = Common.ResourceHandler.GetValue("IWOption.DrivingLicence",
                Globals.GetInstance().Culture);
            //  grb_UnknownVeh
            //
            this.m_grbUnknownVeh.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            // All four unknown-vehicle choices go into this one group box, which makes them
            // mutually exclusive. UIImportWizardOption_Load relies on this when it sets them one
            // after another, so that only the last one set to true stays checked.
            this.m_grbUnknownVeh.Controls.Add(this.m_optIgnoreUnknowVeh);
            this.m_grbUnknownVeh.Controls.Add(this.m_optAssignUnknown);
            this.m_grbUnknownVeh.Controls.Add(this.m_optPrompUnkwowVeh);
            this.m_grbUnknownVeh.Controls.Add(this.m_optAddUnVehicle);
            this.m_grbUnknownVeh.Location = new System.Drawing.Point(8, 140);
            this.m_grbUnknownVeh.Name = "m_grbUnknownVeh";
            this.m_grbUnknownVeh.Size = new System.Drawing.Size(462, 144);
            this.m_grbUnknownVeh.TabIndex = 3;
            this.m_grbUnknownVeh.TabStop = false;
            this.m_grbUnknownVeh.Text = Common.ResourceHandler.GetValue("IWOption.UnknownVeh",
                Globals.GetInstance().Culture);
            //
            //  grb_ImportAdditionalData
            // 
            this.m_grbImpDataOpt.Controls.Add(this.m_chkFaults);
            this.m_grbImpDataOpt.Controls.Add(this.m_chkContAct);
            this.m_grbImpDataOpt.Controls.Add(this.m_chkEvents);
            this.m_grbImpDataOpt.Location = new System.Drawing.Point(476, 140);
            this.m_grbImpDataOpt.Name = "m_grbImpDataOpt";
            this.m_grbImpDataOpt.Size = new System.Drawing.Size(258, 100);
            this.m_grbImpDataOpt.TabIndex = 4;
            this.m_grbImpDataOpt.TabStop = false;
            this.m_grbImpDataOpt.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grbImpDataOpt.Text = Common.ResourceHandler.GetValue("IWOption.ImportAdditionalData",
                Globals.GetInstance().Culture);
            //
            // opt_PromptUnkwowVeh
            // 
            this.m_optPrompUnkwowVeh.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                   FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optPrompUnkwowVeh.Location = new System.Drawing.Point(16, 24);
            this.m_optPrompUnkwowVeh.Name = "m_optPrompUnkwowVeh";
            this.m_optPrompUnkwowVeh.Size = new System.Drawing.Size(400, 24);
            this.m_optPrompUnkwowVeh.TabIndex = 0;
            this.m_optPrompUnkwowVeh.Text = Common.ResourceHandler.GetValue("IWOption.PromptUnknownVeh",
                Globals.GetInstance().Culture);
            // 
            // opt_AssignUnknown
            // 
            this.m_optAssignUnknown.Location = new System.Drawing.Point(16, 48);
            this.m_optAssignUnknown.Name = "m_optAssignUnknown";
            this.m_optAssignUnknown.Size = new System.Drawing.Size(440, 24);
            this.m_optAssignUnknown.TabIndex = 1;
            this.m_optPrompUnkwowVeh.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                   FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optAssignUnknown.Text = Common.ResourceHandler.GetValue("IWOption.AssignUnknownVeh",
                Globals.GetInstance().Culture);
            // 
            // opt_IgnoreUnknowVeh
            // 
            this.m_optIgnoreUnknowVeh.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optIgnoreUnknowVeh.Location = new System.Drawing.Point(16, 72);
            this.m_optIgnoreUnknowVeh.Name = "m_optIgnoreUnknowVeh";
            this.m_optIgnoreUnknowVeh.Size = new System.Drawing.Size(400, 24);
            this.m_optIgnoreUnknowVeh.TabIndex = 2;
            this.m_optIgnoreUnknowVeh.Text = Common.ResourceHandler.GetValue("IWOption.IgnoreUnknownVeh",
                Globals.GetInstance().Culture);
            //
            // opt_AddUnVehicle
            // 
            this.m_optAddUnVehicle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                   FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optAddUnVehicle.Location = new System.Drawing.Point(16, 96);
            this.m_optAddUnVehicle.Name = "m_optAddUnVehicle";
            this.m_optAddUnVehicle.Size = new System.Drawing.Size(420, 32);
            this.m_optAddUnVehicle.TabIndex = 0;
            this.m_optAddUnVehicle.Text = Common.ResourceHandler.GetValue("IWOption.UnknowVehicle",
                Globals.GetInstance().Culture); 
            // 
            // chk_Events
            // 
            this.m_chkEvents.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkEvents.Location = new System.Drawing.Point(16, 24);
            this.m_chkEvents.Size = new System.Drawing.Size(180, 24);
            this.m_chkEvents.Name = "m_chkEvents";
            this.m_chkEvents.TabIndex = 1;
            this.m_chkEvents.Text = Common.ResourceHandler.GetValue("IWOption.Events",
                Globals.GetInstance().Culture);
            //
            // chk_Faults
            // 
            this.m_chkFaults.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkFaults.Location = new System.Drawing.Point(16, 72);
            this.m_chkFaults.Size = new System.Drawing.Size(180, 24);
            this.m_chkFaults.Name = "m_chkFaults";
            this.m_chkFaults.TabIndex = 3;
            this.m_chkFaults.Text = Common.ResourceHandler.GetValue("IWOption.Faults",
                Globals.GetInstance().Culture);
            // 
            // chk_ContAct
            // 
            this.m_chkContAct.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkContAct.Location = new System.Drawing.Point(16, 48);
            this.m_chkContAct.Name = "m_chkContAct";
            this.m_chkContAct.Size = new System.Drawing.Size(208, 24);
            this.m_chkContAct.TabIndex = 2;
            this.m_chkContAct.Text = Common.ResourceHandler.GetValue("IWOption.ControlActivities",
                Globals.GetInstance().Culture);
            // 
            // grb_ImportActivities
            // 
            this.m_grbImportAct.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            // Groups the overlap check box and its minutes box with the max-shift label, the
            // max-shift box and the two minute labels. The group sits inside
            // m_grbDCImportEvaluation at y = 290.
            this.m_grbImportAct.Controls.Add(this.m_lblDCMin2); 
            this.m_grbImportAct.Controls.Add(this.m_lblMinDC1);
            this.m_grbImportAct.Controls.Add(this.m_txtMaxShift); 
            this.m_grbImportAct.Controls.Add(this.m_txtAutoAdjChartOverlap);
            this.m_grbImportAct.Controls.Add(this.m_chkAutoAdjChartOverlap);
            this.m_grbImportAct.Controls.Add(this.m_lblMaxShift);
            this.m_grbImportAct.Location = new System.Drawing.Point(8, 290);
            this.m_grbImportAct.Name = "m_grbImportAct";
            this.m_grbImportAct.Size = new System.Drawing.Size(726, 80);
            this.m_grbImportAct.TabIndex = 5;
            this.m_grbImportAct.TabStop = false; 
            this.m_grbImportAct.Text = Common.ResourceHandler.GetValue("IWOption.ImportActivities", Globals.GetInstance().Culture);
            //            
            // lbl_MaxShift
            // 
            this.m_lblMaxShift.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblMaxShift.Location = new System.Drawing.Point(8, 48);
            this.m_lblMaxShift.Name = "m_lblMaxShift";
            this.m_lblMaxShift.Size = new System.Drawing.Size(540, 23);
            this.m_lblMaxShift.TabIndex = 0;
            this.m_lblMaxShift.Text = Common.ResourceHandler.GetValue("IWOption.MaxShiftResolve",
                Globals.GetInstance().Culture);
            // 
            // chk_AutoAdjChartOverlap
            // 
            this.m_chkAutoAdjChartOverlap.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkAutoAdjChartOverlap.Location = new System.Drawing.Point(8, 24);
            this.m_chkAutoAdjChartOverlap.Name = "m_chkAutoAdjChartOverlap";
            this.m_chkAutoAdjChartOverlap.Size = new System.Drawing.Size(540, 24);
            this.m_chkAutoAdjChartOverlap.TabIndex = 1;
            this.m_chkAutoAdjChartOverlap.Text = Common.ResourceHandler.GetValue("IWOption.AutoAdjustChart", Globals.GetInstance().Culture);
            // Click rather than CheckedChanged: it fires when the user clicks the box but not when
            // code sets Checked. For that reason UIImportWizardOption_Load sets the minutes box's
            // enabled state itself after loading.
            this.m_chkAutoAdjChartOverlap.Click += new System.EventHandler(this.m_chkAutoAdjChartOverlap_click);
            //
            //  txt_AutoAdjChartOverlap
            // 
            this.m_txtAutoAdjChartOverlap.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_txtAutoAdjChartOverlap.Location = new System.Drawing.Point(555, 24);
            this.m_txtAutoAdjChartOverlap.Name = "m_txtAutoAdjChartOverlap";
            this.m_txtAutoAdjChartOverlap.Size = new System.Drawing.Size(35, 20);
            // Three characters let a user type up to 999. The OK and tab-change checks narrow this
            // to 0 to 720, so "800" fits in the box but is rejected with IWOption.TimeVal.
            this.m_txtAutoAdjChartOverlap.MaxLength = 3;
            this.m_txtAutoAdjChartOverlap.TabIndex = 2;
            this.m_txtAutoAdjChartOverlap.Text = ""; 
            // 
            // txt_MaxShift
            // 
            this.m_txtMaxShift.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_txtMaxShift.Location = new System.Drawing.Point(555, 48);
            // Unlike the overlap box, this one is validated on every OK press and every AutoSave
            // exit from tab 0, whatever state the check box is in.
            this.m_txtMaxShift.MaxLength=3;
            this.m_txtMaxShift.Name = "m_txtMaxShift";
            this.m_txtMaxShift.Size = new System.Drawing.Size(35, 20);
            this.m_txtMaxShift.TabIndex = 3;
            this.m_txtMaxShift.Text = "";
            // 
            // lbl_MinDC1
            //  
            
            this.m_lblMinDC1.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblMinDC1.Location = new System.Drawing.Point(607, 24);
            this.m_lblMinDC1.Name = "m_lblMinDC1";
            this.m_lblMinDC1.TabIndex = 4;
            this.m_lblMinDC1.Text = Common.ResourceHandler.GetValue("IWOption.Minutes",
                Globals.GetInstance().Culture);
            // 
            // lbl_DCMin2
            // 
            this.m_lblDCMin2.Location = new System.Drawing.Point(607, 48);
            this.m_lblDCMin2.Name = "m_lblDCMin2";
            this.m_lblDCMin2.TabIndex = 5;
            this.m_lblDCMin2.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblDCMin2.Text = Common.ResourceHandler.GetValue("IWOption.Minutes",
                Globals.GetInstance().Culture);
            // grb_DCImportEvaluation
            // 
            this.m_grbDCImportEvaluation.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            // The DC evaluation group gathers the process-new check box and the four sub-groups.
            // Its height of 380 from y = 74 ends at 454, just above the archive group at y = 460.
            this.m_grbDCImportEvaluation.Controls.Add(this.m_chkProcessNewDC); 
            this.m_grbDCImportEvaluation.Controls.Add(this.m_grbImportAct);
            this.m_grbDCImportEvaluation.Controls.Add(this.m_grbImpDataOpt);
            this.m_grbDCImportEvaluation.Controls.Add(this.m_grbUnknownVeh);
            this.m_grbDCImportEvaluation.Controls.Add(this.m_grbUpdateDriMasterDT);
            this.m_grbDCImportEvaluation.Location = new System.Drawing.Point(8, 74);
            this.m_grbDCImportEvaluation.Name = "m_grbDCImportEvaluation";
            this.m_grbDCImportEvaluation.Size = new System.Drawing.Size(750, 380);
            this.m_grbDCImportEvaluation.TabIndex = 3;
            this.m_grbDCImportEvaluation.TabStop = false;
            this.m_grbDCImportEvaluation.Text = Common.ResourceHandler.GetValue("IWOption.ImpWizardEval",
                Globals.GetInstance().Culture); 
            // 
            // grb_DCImportArchive
            // 
            this.m_grbDCImportArchive.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grbDCImportArchive.Controls.Add(this.m_chkProcDCArchFileAuto);
            this.m_grbDCImportArchive.Location = new System.Drawing.Point(8, 460);
            this.m_grbDCImportArchive.Name = "m_grbDCImportArchive";
            this.m_grbDCImportArchive.Size = new System.Drawing.Size(750, 60);
            this.m_grbDCImportArchive.TabIndex = 6;
            this.m_grbDCImportArchive.TabStop = false;
            this.m_grbDCImportArchive.Text = Common.ResourceHandler.GetValue("IWOption.ImpWizardArch",
                Globals.GetInstance().Culture);
            //
            //  chk_ProcDCArchFileAuto
            //
            this.m_chkProcDCArchFileAuto.Location = new System.Drawing.Point(8, 24);
            this.m_chkProcDCArchFileAuto.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkProcDCArchFileAuto.Name = "m_chkProcDCArchFileAuto";
            this.m_chkProcDCArchFileAuto.Size = new System.Drawing.Size(350, 24);
            this.m_chkProcDCArchFileAuto.TabIndex = 13;
            this.m_chkProcDCArchFileAuto.Text = Common.ResourceHandler.GetValue("IWOption.ProcessNewDC",
                Globals.GetInstance().Culture);
            // 
            // chk_IncludSuccess
            // 
            this.m_chkIncludSuccess.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                   FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkIncludSuccess.Location = new System.Drawing.Point(475, 40);
            this.m_chkIncludSuccess.Name = "m_chkIncludSuccess";
            this.m_chkIncludSuccess.Size = new System.Drawing.Size(280, 34);
            this.m_chkIncludSuccess.TabIndex = 2;
            this.m_chkIncludSuccess.Text = Common.ResourceHandler.GetValue("IWOption.SuccessIFS",
                Globals.GetInstance().Culture);
            // 
            // lbl_VUSelectOpt
            // 
            this.m_lblVUSelectOpt.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblVUSelectOpt.Location = new System.Drawing.Point(16, 16);
            this.m_lblVUSelectOpt.Name = "m_lblVUSelectOpt";
            this.m_lblVUSelectOpt.AutoSize = true;
            this.m_lblVUSelectOpt.TabIndex = 0;
            this.m_lblVUSelectOpt.Text = Common.ResourceHandler.GetValue("IWOption.SelectOption",
                Globals.GetInstance().Culture);   
            // lbl_SVSelectOpt
            // 
            //
            this.m_lblSVSelectOpt.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblSVSelectOpt.Location = new System.Drawing.Point(16, 16);
            this.m_lblSVSelectOpt.Name = "m_lblSVSelectOpt";
            this.m_lblSVSelectOpt.AutoSize = true;
            this.m_lblSVSelectOpt.TabIndex = 0;
            this.m_lblSVSelectOpt.Text =Common.ResourceHandler.GetValue("IWOption.SelectOption",
                Globals.GetInstance().Culture);
            // 
            // chk_ProcVUFileAuto
            // 
            this.m_chkProcVUFileAuto.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkProcVUFileAuto.Location = new System.Drawing.Point(16, 16);
            this.m_chkProcVUFileAuto.Name = "m_chkProcVUFileAuto";
            this.m_chkProcVUFileAuto.Size = new System.Drawing.Size(350, 28);
            this.m_chkProcVUFileAuto.TabIndex = 0;
            this.m_chkProcVUFileAuto.Text = Common.ResourceHandler.GetValue("IWOption.ProcessNewVU",
                Globals.GetInstance().Culture);
            this.m_chkProcSVFileAuto.Size = new System.Drawing.Size(500, 28);
            // 
            // chk_vUUnknownVeh
            // 
            this.m_chkAddUnVehicle.Location = new System.Drawing.Point(32, 32);
            this.m_chkAddUnVehicle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkAddUnVehicle.Name = "m_chkAddUnVehicle";
            this.m_chkAddUnVehicle.Size = new System.Drawing.Size(400, 50);
            this.m_chkAddUnVehicle.TabIndex = 1;
            this.m_chkAddUnVehicle.Text = Common.ResourceHandler.GetValue("IWOption.UnknowVehicle",
                Globals.GetInstance().Culture);
            // 
            // chk_IgnDrvAct
            // 
            this.m_chkIgnDrvAct.Location = new System.Drawing.Point(16,44);
            this.m_chkIgnDrvAct.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_chkIgnDrvAct.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_chkIgnDrvAct.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkIgnDrvAct.Name = "m_chkIgnDrvAct";
            this.m_chkIgnDrvAct.Size = new System.Drawing.Size(450, 48);
            this.m_chkIgnDrvAct.TabIndex = 1;
            this.m_chkIgnDrvAct.Text = Common.ResourceHandler.GetValue("IWOption.IgnoreActivity", Globals.GetInstance().Culture);
            // Also a Click handler: the minutes box is enabled or disabled only on user clicks,
            // and by UIImportWizardOption_Load, which disables it when the loaded value is false.
            this.m_chkIgnDrvAct.Click += new System.EventHandler(m_chkIgnDrvAct_click);
            // 
            // grb_UnknownDrivers
            // 
            this.m_grbUnknownDrivers.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

            // The VU unknown-driver group holds three mutually exclusive choices. m_optAddUnDriver
            // is stored as VUAddUnDriver, separately from the tab-0 check box m_chkAddUnDriver.
            this.m_grbUnknownDrivers.Controls.Add(this.m_optIgnoreUnknownDri);
            this.m_grbUnknownDrivers.Controls.Add(this.m_optPrompUnknowDri);
            this.m_grbUnknownDrivers.Controls.Add(this.m_optAddUnDriver);
            this.m_grbUnknownDrivers.Location = new System.Drawing.Point(16, 90);
            this.m_grbUnknownDrivers.Name = "m_grbUnknownDrivers";
            this.m_grbUnknownDrivers.Size = new System.Drawing.Size(350, 150);
            this.m_grbUnknownDrivers.TabIndex = 4;
            this.m_grbUnknownDrivers.TabStop = false;
            this.m_grbUnknownDrivers.Text = Common.ResourceHandler.GetValue("IWOption.UnknownDrivers", Globals.GetInstance().Culture);
            // 
            // grb_SVUnknownDrivers
            // 
            this.m_grbSVUnknownDrivers.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                   FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grbSVUnknownDrivers.Controls.Add(this.m_optSVIgnoreUnknownDri);
            this.m_grbSVUnknownDrivers.Controls.Add(this.m_optSVPrompUnknowDri);
            this.m_grbSVUnknownDrivers.Location = new System.Drawing.Point(16, 80);
            this.m_grbSVUnknownDrivers.Name = "m_grbSVUnknownDrivers";
            this.m_grbSVUnknownDrivers.Size = new System.Drawing.Size(576, 96);
            this.m_grbSVUnknownDrivers.TabIndex = 3;
            this.m_grbSVUnknownDrivers.TabStop = false;
            this.m_grbSVUnknownDrivers.Text = Common.ResourceHandler.GetValue("IWOption.UnknownDrivers",
               Globals.GetInstance().Culture);
            // 
            // grb_VUImpAddData
            // 
            this.m_grbVUImpAddData.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grbVUImpAddData.Controls.Add(this.m_chkVUEvents);
            this.m_grbVUImpAddData.Controls.Add(this.m_chkVUFaults);
            this.m_grbVUImpAddData.Controls.Add(this.m_chkVUContAct);
            this.m_grbVUImpAddData.Location = new System.Drawing.Point(376, 90);
            this.m_grbVUImpAddData.Name = "m_grbVUImpAddData";
            this.m_grbVUImpAddData.Size = new System.Drawing.Size(325, 150);
            this.m_grbVUImpAddData.TabIndex = 4;
            this.m_grbVUImpAddData.TabStop = false;
            this.m_grbVUImpAddData.Text = Common.ResourceHandler.GetValue("IWOption.ImportAdditionalData",
                Globals.GetInstance().Culture);
            // 
            // grb_VUImportEvaluation
            // 
            this.m_grbVUImportEvaluation.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            // VU evaluation group: the process-new check box, the unknown-driver group, the
            // additional-data group, and the ignore-activity check box with its minutes box and
            // label.
            this.m_grbVUImportEvaluation.Controls.Add(this.m_chkProcVUFileAuto);
            this.m_grbVUImportEvaluation.Controls.Add(this.m_grbUnknownDrivers);
            this.m_grbVUImportEvaluation.Controls.Add(this.m_grbVUImpAddData);
            this.m_grbVUImportEvaluation.Controls.Add(this.m_chkIgnDrvAct);
            this.m_grbVUImportEvaluation.Controls.Add(this.m_txtAllowAct);
            this.m_grbVUImportEvaluation.Controls.Add(this.m_lblMinVU1);
            this.m_grbVUImportEvaluation.Location = new System.Drawing.Point(16, 80);
            this.m_grbVUImportEvaluation.Name = "m_grbVUImportEvaluation";
            this.m_grbVUImportEvaluation.Size = new System.Drawing.Size(720, 256);
            this.m_grbVUImportEvaluation.TabIndex = 3;
            this.m_grbVUImportEvaluation.TabStop = false;
            this.m_grbVUImportEvaluation.Text = Common.ResourceHandler.GetValue("IWOption.ImpWizardEval",
                Globals.GetInstance().Culture);
            // 
            // grb_VUImportArchive
            // 
            this.m_grbVUImportArchive.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            // The VU archive group holds the process-new archive check box and the required-data
            // group. It is put on the VU tab only when an archive flag is set.
            this.m_grbVUImportArchive.Controls.Add(this.m_chkProcVUArchFileAuto);
            this.m_grbVUImportArchive.Controls.Add(this.m_grbVURequiredData);
            this.m_grbVUImportArchive.Location = new System.Drawing.Point(16, 346);
            this.m_grbVUImportArchive.Name = "m_grbVUImportArchive";
            this.m_grbVUImportArchive.Size = new System.Drawing.Size(720, 170);
            this.m_grbVUImportArchive.TabIndex = 5;
            this.m_grbVUImportArchive.TabStop = false;
            this.m_grbVUImportArchive.Text = Common.ResourceHandler.GetValue("IWOption.ImpWizardArch",
                Globals.GetInstance().Culture);
            // 
            // chk_ProcVUArchFileAuto
            // 
            this.m_chkProcVUArchFileAuto.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkProcVUArchFileAuto.Location = new System.Drawing.Point(16, 16);
            this.m_chkProcVUArchFileAuto.Name = "m_chkProcVUFileAuto";
            this.m_chkProcVUArchFileAuto.Size = new System.Drawing.Size(350, 28);
            this.m_chkProcVUArchFileAuto.TabIndex = 0;
            this.m_chkProcVUArchFileAuto.Text = Common.ResourceHandler.GetValue("IWOption.ProcessNewVU",
                Globals.GetInstance().Culture);
            this.m_chkProcVUArchFileAuto.Size = new System.Drawing.Size(500, 28);
            //
            // txt_AllowAct
            // 
            this.m_txtAllowAct.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_txtAllowAct.Location = new System.Drawing.Point(555, 44);
            // Two characters cap typed input at 99, which matches the upper bound of the 1 to 99
            // check. "10" is only the initial text until the load overwrites it with
            // VUIgnoreDrvCardActVal.
            this.m_txtAllowAct.MaxLength = 2;
            this.m_txtAllowAct.Name = "m_txtAllowAct";
            this.m_txtAllowAct.Size = new System.Drawing.Size(35, 20);
            this.m_txtAllowAct.TabIndex = 2;
            this.m_txtAllowAct.Text = "10";
            // 
            // lbl_MinVU1
            // 
            this.m_lblMinVU1.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_lblMinVU1.Location = new System.Drawing.Point(607, 48);
            this.m_lblMinVU1.Name = "m_lblMinVU1";
            this.m_lblMinVU1.TabIndex = 3;
            this.m_lblMinVU1.Text = Common.ResourceHandler.GetValue("IWOption.Minutes",
                Globals.GetInstance().Culture);
            // 
            // opt_PrompUnknowDri
            // 
            this.m_optPrompUnknowDri.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optPrompUnknowDri.Location = new System.Drawing.Point(16, 24);
            this.m_optPrompUnknowDri.Name = "m_optPrompUnknowDri";
            this.m_optPrompUnknowDri.Size = new System.Drawing.Size(325, 40);
            this.m_optPrompUnknowDri.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_optPrompUnknowDri.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_optPrompUnknowDri.TabIndex = 0;
            this.m_optPrompUnknowDri.Text = Common.ResourceHandler.GetValue("IWOption.PromptUnknownDriv",
                Globals.GetInstance().Culture);    
            // 
            // opt_IgnoreUnknownDri
            // 
            this.m_optIgnoreUnknownDri.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optIgnoreUnknownDri.Location = new System.Drawing.Point(16, 60);
            this.m_optIgnoreUnknownDri.Name = "m_optIgnoreUnknownDri";
            this.m_optIgnoreUnknownDri.Size = new System.Drawing.Size(325, 40);
            this.m_optIgnoreUnknownDri.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_optIgnoreUnknownDri.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_optIgnoreUnknownDri.TabIndex = 1;
            this.m_optIgnoreUnknownDri.Text = Common.ResourceHandler.GetValue("IWOption.IgnoreUnknownDriv",
                Globals.GetInstance().Culture);
            // 
            // opt_AddUnDriver
            // 
            this.m_optAddUnDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                   FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optAddUnDriver.Location = new System.Drawing.Point(16, 97);
            this.m_optAddUnDriver.Name = "m_optAddUnDriver";
            this.m_optAddUnDriver.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_optAddUnDriver.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_optAddUnDriver.Size = new System.Drawing.Size(325, 40);
            this.m_optAddUnDriver.TabIndex = 2;
            this.m_optAddUnDriver.Text = Common.ResourceHandler.GetValue("IWOption.AddUnDrivers",
                Globals.GetInstance().Culture);
            // 
            // opt_SVPrompUnknowDri
            // 
            this.m_optSVPrompUnknowDri.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optSVPrompUnknowDri.Location = new System.Drawing.Point(16, 24);
            this.m_optSVPrompUnknowDri.Name = "m_optPrompUnknowDri";
            this.m_optSVPrompUnknowDri.Size = new System.Drawing.Size(350, 24);
            this.m_optSVPrompUnknowDri.TabIndex = 0;
            this.m_optSVPrompUnknowDri.Text = Common.ResourceHandler.GetValue("IWOption.PromptUnknownDriv",
                Globals.GetInstance().Culture);
            // 
            // opt_SVIgnoreUnknownDri
            // 
            this.m_optSVIgnoreUnknownDri.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_optSVIgnoreUnknownDri.Location = new System.Drawing.Point(16, 56);
            this.m_optSVIgnoreUnknownDri.Name = "m_optIgnoreUnknownDri";
            this.m_optSVIgnoreUnknownDri.Size = new System.Drawing.Size(450, 24);
            this.m_optSVIgnoreUnknownDri.TabIndex = 1;
            this.m_optSVIgnoreUnknownDri.Text = Common.ResourceHandler.GetValue("IWOption.IgnoreUnknownDriv",
                Globals.GetInstance().Culture);
            // 
            // chk_VUEvents
            // 
            this.m_chkVUEvents.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkVUEvents.Location = new System.Drawing.Point(16, 25);
            this.m_chkVUEvents.Size = new System.Drawing.Size(200, 24);
            this.m_chkVUEvents.Name = "m_chkVUEvents";
            this.m_chkVUEvents.TabIndex = 0;
            this.m_chkVUEvents.Text = Common.ResourceHandler.GetValue("IWOption.Events",
                Globals.GetInstance().Culture);
            // 
            // chk_VUContAct
            // 
            this.m_chkVUContAct.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkVUContAct.Location = new System.Drawing.Point(16, 55);
            this.m_chkVUContAct.Name = "m_chkVUContAct";
            this.m_chkVUContAct.Size = new System.Drawing.Size(200, 24);
            this.m_chkVUContAct.TabIndex = 2;
            this.m_chkVUContAct.Text = Common.ResourceHandler.GetValue("IWOption.ControlActivities",
                Globals.GetInstance().Culture);
            // 
            // chk_VUFaults
            // 
            this.m_chkVUFaults.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkVUFaults.Location = new System.Drawing.Point(16, 85);
            this.m_chkVUFaults.Size = new System.Drawing.Size(200, 24);
            this.m_chkVUFaults.Name = "m_chkVUFaults";
            this.m_chkVUFaults.TabIndex = 3;
            this.m_chkVUFaults.Text = Common.ResourceHandler.GetValue("IWOption.Faults",
                Globals.GetInstance().Culture);
            // 
            // chk_VUIncludeSuccess
            // 
            this.m_chkVUIncludeSuccess.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkVUIncludeSuccess.Location = new System.Drawing.Point(475, 32);
            this.m_chkVUIncludeSuccess.Name = "m_chkVUIncludeSuccess";
            this.m_chkVUIncludeSuccess.Size = new System.Drawing.Size(250, 50);
            this.m_chkVUIncludeSuccess.TabIndex = 2;
            this.m_chkVUIncludeSuccess.Text = Common.ResourceHandler.GetValue("IWOption.SuccessIFS",
                Globals.GetInstance().Culture);
            // 
            // chk_SVIncludeSuccess
            //
            this.m_chkSVIncludeSuccess.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkSVIncludeSuccess.Location = new System.Drawing.Point(475, 40);
            this.m_chkSVIncludeSuccess.Name = "m_chkSVIncludeSuccess";
            this.m_chkSVIncludeSuccess.Size = new System.Drawing.Size(280, 34);
            this.m_chkSVIncludeSuccess.TabIndex = 2;
            this.m_chkSVIncludeSuccess.Text = Common.ResourceHandler.GetValue("IWOption.SuccessIFS",
                Globals.GetInstance().Culture);
            // 
            // grb_VURequiredData
            // 
            this.m_grbVURequiredData.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_grbVURequiredData.Controls.Add(this.m_chkTechnicalBlock);
            this.m_grbVURequiredData.Controls.Add(this.m_chkEventFaultBlock);
            this.m_grbVURequiredData.Controls.Add(this.m_chkSpeedBlock);
            this.m_grbVURequiredData.Controls.Add(this.m_chkArchiveBlock);
            this.m_grbVURequiredData.Location = new System.Drawing.Point(16, 44);
            this.m_grbVURequiredData.Name = "m_grbVURequiredData";
            this.m_grbVURequiredData.Size = new System.Drawing.Size(684, 120);
            this.m_grbVURequiredData.TabIndex = 1;
            this.m_grbVURequiredData.TabStop = false;
            this.m_grbVURequiredData.Text = Common.ResourceHandler.GetValue("IWOption.RequiredData",
                Globals.GetInstance().Culture);
            // 
            // chk_ArchiveBlock
            // 
            this.m_chkArchiveBlock.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkArchiveBlock.Location = new System.Drawing.Point(8, 16);
            this.m_chkArchiveBlock.Name = "m_chkArchiveBlock";
            this.m_chkArchiveBlock.Size = new System.Drawing.Size(500, 24);
            this.m_chkArchiveBlock.TabIndex = 0;
            this.m_chkArchiveBlock.Text = Common.ResourceHandler.GetValue("IWOption.ArchiveData",
                Globals.GetInstance().Culture);
            // 
            // chk_SpeedBlock
            // 
            this.m_chkSpeedBlock.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkSpeedBlock.Location = new System.Drawing.Point(8, 40);
            this.m_chkSpeedBlock.Name = "m_chkSpeedBlock";
            this.m_chkSpeedBlock.Size = new System.Drawing.Size(500, 24);
            this.m_chkSpeedBlock.TabIndex = 1;
            this.m_chkSpeedBlock.Text = Common.ResourceHandler.GetValue("IWOption.SpeedData",
                Globals.GetInstance().Culture);
            // 
            // chk_EventFaultBlock
            // 
            this.m_chkEventFaultBlock.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                     FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkEventFaultBlock.Location = new System.Drawing.Point(8, 64);
            this.m_chkEventFaultBlock.Name = "m_chkEventFaultBlock";
            this.m_chkEventFaultBlock.Size = new System.Drawing.Size(500, 24);
            this.m_chkEventFaultBlock.TabIndex = 2;
            this.m_chkEventFaultBlock.Text = Common.ResourceHandler.GetValue("IWOption.EventFault",
                Globals.GetInstance().Culture);
            // 
            // chk_TechnicalBlock
            // 
            this.m_chkTechnicalBlock.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                   "Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_chkTechnicalBlock.Location = new System.Drawing.Point(8, 88);
            this.m_chkTechnicalBlock.Name = "m_chkTechnicalBlock";
            this.m_chkTechnicalBlock.Size = new System.Drawing.Size(500, 24);
            this.m_chkTechnicalBlock.TabIndex = 3;
            this.m_chkTechnicalBlock.Text = Common.ResourceHandler.GetValue("IWOption.TechnicalData",
                Globals.GetInstance().Culture);  
            //
            // m_tbcImportWizardOpt
            // 
            this.m_tbcImportWizardOpt.ResumeLayout(false);
            this.m_tabDriverCard.ResumeLayout(false);
            this.m_tabSV.ResumeLayout(false);
            this.m_tabVehicleUnit.ResumeLayout(false);
            this.m_grbUpdateDriMasterDT.ResumeLayout(false);
            this.m_grbUnknownVeh.ResumeLayout(false);
            this.m_grbImpDataOpt.ResumeLayout(false);
            this.m_grbImportAct.ResumeLayout(false);
            this.m_grbDCImportEvaluation.ResumeLayout(false);
            this.m_grbUnknownDrivers.ResumeLayout(false);
            this.m_grbVUImpAddData.ResumeLayout(false);
            this.m_grbVUImportEvaluation.ResumeLayout(false);
            this.m_grbDCImportArchive.ResumeLayout(false);
            this.m_grbVUImportArchive.ResumeLayout(false);
            //
            // cmd_Ok
            // 
            this.m_cmdOk.BackColor = System.Drawing.SystemColors.ActiveBorder;
            // The navigation-bar buttons use the ContentNavBar font, size and colour entries
            // instead of Content. FontColour must hold a System.Drawing.Color under that key,
            // because the value is cast directly and any other type throws InvalidCastException.
            this.m_cmdOk.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                  "ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize[
                  "ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdOk.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // Loads the icon from the folder returned by GetIconLocation. If the file cannot be
            // opened, the Bitmap constructor throws ArgumentException and the page is not built.
            this.m_cmdOk.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "OK.ico");
            this.m_cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_cmdOk.Location = new System.Drawing.Point(8, 9);
            this.m_cmdOk.Name = "m_cmdOk";
            this.m_cmdOk.Size = new System.Drawing.Size(68, 40);
            this.m_cmdOk.TabIndex = 25;
            this.m_cmdOk.Text = Common.ResourceHandler.GetValue("Setting.Ok",
                Globals.GetInstance().Culture); 
            this.m_cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // OK validates the minute boxes and then saves all three tabs; see m_cmdOk_Click.
            this.m_cmdOk.Click += new System.EventHandler(m_cmdOk_Click);
            //  
            // cmd_Cancel
            // 
            this.m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName[
                    "ContentNavBar"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), 
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_cmdCancel.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // Same icon rule as for OK: the Cancel icon file must be readable from the icon
            // folder, or construction stops here.
            this.m_cmdCancel.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() +
                "Cancel.Ico");
            this.m_cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_cmdCancel.Location = new System.Drawing.Point(80, 9);
            this.m_cmdCancel.Name = "m_cmdCancel";
            this.m_cmdCancel.Size = new System.Drawing.Size(68, 40);
            this.m_cmdCancel.TabIndex = 22;
            this.m_cmdCancel.Text = Common.ResourceHandler.GetValue("Setting.Cancel",
                Globals.GetInstance().Culture);
            this.m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // Cancel reloads stored values without asking; see m_cmdCancel_Click.
            this.m_cmdCancel.Click += new System.EventHandler(m_cmdCancel_Click);
            // Attached only after every control exists, because AttachToContentPanel immediately
            // loads stored values into the controls and registers the callbacks.
            AttachToContentPanel(inAppWindow, ref inPanelContent, ref inPanelContentNavBar,
                 ref inPanelCountryIdentifier);

            // Runs after AttachToContentPanel, so IMWE replaces the IMWA help topic that
            // UIImportWizardArchiveOption_Load sets when an archive flag is on. Later reloads from
            // OK or Cancel set IMWA again and leave it in place.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics[
                    "IMWE"]);
        }
        #endregion

        /// <summary>
        /// Shows this page in the main window. It empties the three panels, puts the tab control
        /// into the content panel and the two buttons into the navigation bar, and leaves the
        /// country identifier panel empty. It then registers the callbacks, loads the stored
        /// options (archive options only with an archive flag) and sets up tooltips. The panels are
        /// passed by ref, but only their Controls collections change.
        /// </summary>
        public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent,
            ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
        {
            inPanelContent.SuspendLayout();
            // Clearing removes whatever page was shown before, so the tab control becomes the only
            // child of the content panel.
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(m_tbcImportWizardOpt);
            inPanelContent.ResumeLayout();
            inPanelContentNavBar.SuspendLayout();
            inPanelContentNavBar.Controls.Clear();
            // The buttons keep the locations set in the constructor, OK at x = 8 and Cancel at x =
            // 80, whatever order they are added in.
            inPanelContentNavBar.Controls.Add(this.m_cmdCancel);
            inPanelContentNavBar.Controls.Add(this.m_cmdOk);
            inPanelContentNavBar.ResumeLayout();

            inPanelCountryIdentifier.SuspendLayout();
            // Emptied and left empty, since this page shows nothing in the country identifier
            // panel.
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();

            // Stores delegates to this instance's ReceiveCallback and ResultedCallback on the main
            // window, replacing whatever listeners were stored there before.
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
            inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

            // Loads after the callbacks are set; the load also takes the snapshot that
            // ReceiveCallback compares against.
            UIImportWizardOption_Load();
            if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
            {
                UIImportWizardArchiveOption_Load();
            }
            // Tooltips are added last, once the buttons are in their panel.
            ToolTipUsage();
        }

        /// <summary>
        /// Reads the stored import wizard options for the current operator code, copies them into
        /// the DC, VU and SV controls, and then takes the snapshot that ReceiveCallback uses. It is
        /// called at attach time, after OK, from Cancel, after a failed save and after a successful
        /// auto-save, and each call overwrites unsaved edits in the non-archive controls. Any
        /// exception is logged and reported with UsetrSetting.FailsToLoadPage, and the controls
        /// then keep whatever was assigned before the failure.
        /// </summary>
        public void UIImportWizardOption_Load()
        {

            // Map from parameter name to value, built from the table rows. It lets each control
            // look up its own parameter by name, whatever the row order.
            Hashtable hasImpWiz = new Hashtable();
            DataSet dsImpWiz = new DataSet();
            // Options are read and saved per operator code taken from Globals.OperCode; the save
            // methods use the same value.
            String strCompanycode =      Globals.OperCode;
            hasImpWiz.Clear();

            try
            {
                BOImportWizard objImportWizard = new BOImportWizard();
                // Fills dsImpWiz through the ref argument. The code below expects a
                // KT_PARAM_SETTINGS table with KF_PARAM_NAME, KF_PARAM_VALUE and KF_UPDATE_DATE
                // columns.
                int iImpResult = objImportWizard.GetImportWizardOptions(strCompanycode, ref dsImpWiz);
                // Unlike the values, the three update dates come from fixed row positions, so the
                // table must have at least 20 rows in a stable order. With fewer rows, Rows[19]
                // throws and the catch block runs before any control is filled. The date text is
                // parsed by Convert.ToDateTime using the current culture.
                dtIWOptionsDC = Convert.ToDateTime(dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());
                dtIWOptionsVU = Convert.ToDateTime(dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[19]["KF_UPDATE_DATE"].ToString());
                dtIWOptionsSV = Convert.ToDateTime(dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[15]["KF_UPDATE_DATE"].ToString());

                // Hashtable.Add throws ArgumentException on a repeated key, so two rows with the
                // same KF_PARAM_NAME make the whole load fail into the catch block.
                for (int i = 0; i < dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
                {
                    hasImpWiz.Add(dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"],
                        dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                }
                //  DC
                m_chkProcessNewDC.Checked =  Convert.ToBoolean(hasImpWiz["DCProcNewDCAuto"]);
                m_chkBirthDate.Checked = Convert.ToBoolean(hasImpWiz["DCBirthDate"]);
                m_chkDrivingLic.Checked =  Convert.ToBoolean(hasImpWiz["DCDriveLic"]);
                // These three radio buttons and m_optAddUnVehicle further down share one group
                // box, so setting one to true unchecks the others and the last one set to true
                // wins. Example: if DCPromptUnknownVeh and DCAssignBlkVeh are both True, the
                // prompt option is checked first and then cleared when the assign option is set.
                // If DCAddUnVehicle is also True, it is set last and ends up the only one checked.
                m_optPrompUnkwowVeh.Checked =  Convert.ToBoolean(hasImpWiz["DCPromptUnknownVeh"]);
                m_optIgnoreUnknowVeh.Checked =   Convert.ToBoolean(hasImpWiz["DCIgnoreUnknownVeh"]);
                m_optAssignUnknown.Checked =    Convert.ToBoolean(hasImpWiz["DCAssignBlkVeh"]);
                // The DC Events, Faults and control-activity flags are independent check boxes;
                // any combination loads as stored.
                m_chkEvents.Checked =  Convert.ToBoolean(hasImpWiz["DCEvents"]);
                m_chkFaults.Checked =  Convert.ToBoolean(hasImpWiz["DCFaults"]);
                m_chkContAct.Checked =   Convert.ToBoolean(hasImpWiz["DCContAct"]);
                m_chkAutoAdjChartOverlap.Checked = Convert.ToBoolean(hasImpWiz["DCAutoAdjChart"]);
                // Convert.ToString of an absent value gives an empty string, so the box is blank.
                // With the overlap option ticked, OK would then reject it with IWOption.TimeVal.
                m_txtAutoAdjChartOverlap.Text = Convert.ToString(hasImpWiz["DCAutoAdjChartval"]);
                // An absent or empty DCMaxShiftVal leaves this box blank, and since the max-shift
                // value is validated on every OK press, OK cannot save until a number from 0 to
                // 720 is entered.
                m_txtMaxShift.Text =  Convert.ToString(hasImpWiz["DCMaxShiftVal"]);
                m_chkIncludSuccess.Checked =  Convert.ToBoolean(hasImpWiz[
                        "DCIncludSucc"]);

                //  VU
              m_chkProcVUFileAuto.Checked =  Convert.ToBoolean(hasImpWiz["VUProcNewVUAuto"]);
                // VU unknown-driver radio buttons. m_optAddUnDriver, set near the end from
                // VUAddUnDriver, belongs to the same group, so it wins if its stored value is also
                // True.
                m_optPrompUnknowDri.Checked =   Convert.ToBoolean(hasImpWiz[
                         "VUPromptUnknownDriv"]);
                m_optIgnoreUnknownDri.Checked =  Convert.ToBoolean(hasImpWiz[
                        "VUIgnoreUnknownDriv"]);
                // The VU Events, Faults and control-activity flags load into their own check
                // boxes, independently of the DC ones above.
                m_chkVUEvents.Checked =    Convert.ToBoolean(hasImpWiz["VUEvents"]);
                m_chkVUFaults.Checked =     Convert.ToBoolean(hasImpWiz["VUFaults"]);
                m_chkVUContAct.Checked =   Convert.ToBoolean(hasImpWiz["VUContAct"]);
                m_chkVUIncludeSuccess.Checked = Convert.ToBoolean(hasImpWiz["VUIncludSucc"]);

                //  SV
                m_chkSVIncludeSuccess.Checked =  Convert.ToBoolean(hasImpWiz["SVIncludSucc"]);
                // The two SV radio buttons exclude each other. If both stored values are True, the
                // ignore option, set second, is the one that stays checked.
                m_optSVPrompUnknowDri.Checked =  Convert.ToBoolean(hasImpWiz[
                        "SVPromptUnknownDriv"]);
                m_optSVIgnoreUnknownDri.Checked =  Convert.ToBoolean(hasImpWiz[
                         "SVIgnoreUnknownDriv"]);
                m_chkProcessNewSV.Checked =    Convert.ToBoolean(hasImpWiz["SVProcNewAuto"]);
               
                // The DC add-unknown-driver value goes into a check box, so it does not interact
                // with any radio group.
                m_chkAddUnDriver.Checked =  Convert.ToBoolean(hasImpWiz[
                         "DCAddUnDriver"]);
              

                // The VU add-unknown-vehicle value also uses a plain check box on tab 1.
                m_chkAddUnVehicle.Checked =  Convert.ToBoolean(hasImpWiz[
                         "VUAddUnVehicle"]);

                // Set after the other three unknown-vehicle radio buttons, so a True here clears
                // whichever of them was checked.
                m_optAddUnVehicle.Checked = Convert.ToBoolean(hasImpWiz["DCAddUnVehicle"]);

                m_optAddUnDriver.Checked =  Convert.ToBoolean(hasImpWiz[
                         "VUAddUnDriver"]);

                // The ignore-activity flag and its minutes text. A blank VUIgnoreDrvCardActVal
                // leaves the box empty, which OK rejects only while the check box is ticked.
                m_chkIgnDrvAct.Checked = Convert.ToBoolean(hasImpWiz["VUIgnoreDrvCardAct"]);

                m_txtAllowAct.Text = Convert.ToString(hasImpWiz["VUIgnoreDrvCardActVal"]);

                
                // Changing Checked here runs m_chkSplDataBlock_CheckedChanged, which either
                // enables the detailed block or disables and clears it.
                m_chkSplDataBlock.Checked = Convert.ToBoolean(hasImpWiz["SVSplDataBlock"]);
                // The explicit branches cover the case where Checked did not change and the
                // handler therefore did not run. On a reload that keeps the special block off,
                // this still clears and disables the detailed block. The detailed value is read
                // from storage only while the special block is on.
                if (m_chkSplDataBlock.Checked)
                {
                    m_chkDeltdSpeedBlock.Checked =Convert.ToBoolean(hasImpWiz["SVDetailedDataBlock"]);
                }

                else if (!m_chkSplDataBlock.Checked)
                {
                    m_chkDeltdSpeedBlock.Checked = false;
                    m_chkDeltdSpeedBlock.Enabled = false;
                }
                
                // The load only disables the minutes boxes when their option is off; the Click
                // handlers enable them again when the user ticks the option.
                if (!this.m_chkAutoAdjChartOverlap.Checked)
                {
                    this.m_txtAutoAdjChartOverlap.Enabled = false;
                }
                if (!this.m_chkIgnDrvAct.Checked)
                {
                    this.m_txtAllowAct.Enabled = false;
                }

                // Records the current tab as the one whose values are now loaded, so the next
                // AutoSave tab change knows which tab it is leaving.
                m_selectedIndexValue = m_tbcImportWizardOpt.SelectedIndex;
                //DC
                m_ProcessNewDC = this.m_chkProcessNewDC.Checked;
                m_Birthdate = this.m_chkBirthDate.Checked;
                m_DrivingLisc = this.m_chkDrivingLic.Checked;
                m_PromptUnknownVeh = this.m_optPrompUnkwowVeh.Checked;
                m_AssignunBlankVeh = this.m_optAssignUnknown.Checked;
                m_IgnoreUnknownVeh = this.m_optIgnoreUnknowVeh.Checked;
                m_eventsDC = this.m_chkEvents.Checked;
                m_faultsDC = this.m_chkFaults.Checked;
                m_ControlActDC = this.m_chkContAct.Checked;
                m_autoAdjOverLap = this.m_chkAutoAdjChartOverlap.Checked;
                m_autoAdjOverLapVal = this.m_txtAutoAdjChartOverlap.Text;
                m_maxShift = this.m_txtMaxShift.Text;
                m_includesuccessDC = this.m_chkIncludSuccess.Checked;
                //VU
                m_ProcessNewVU = this.m_chkProcVUFileAuto.Checked;
                m_PromptUnknownDriVU = this.m_optPrompUnknowDri.Checked;
                m_IgnoreDriVU = this.m_optIgnoreUnknownDri.Checked;
                m_eventsVU = this.m_chkVUEvents.Checked;
                m_faultsVU = this.m_chkVUFaults.Checked;
                m_ControlActVU = this.m_chkVUContAct.Checked;
                m_includesuccessVU = this.m_chkVUIncludeSuccess.Checked;
                //SV
                m_ProcessNewSV = this.m_chkProcessNewSV.Checked;
                m_PromptUnknownDriSV = this.m_optSVPrompUnknowDri.Checked;
                m_IgnoreDriSV = this.m_optSVIgnoreUnknownDri.Checked;
                m_includesuccessSV = this.m_chkSVIncludeSuccess.Checked;

                // Snapshots of the add-unknown and ignore-activity controls on both tabs.
                // ReceiveCallback checks these together with the tab-specific fields above.
                m_AddUnknownDriDC = m_chkAddUnDriver.Checked;
                m_AddUnknownVehDC = m_optAddUnVehicle.Checked;
                m_AddUnknownVehVU = m_chkAddUnVehicle.Checked;
                m_IgnDrvAct = m_chkIgnDrvAct.Checked;
                m_IgnDrvActVal = m_txtAllowAct.Text;
                m_AddUnknownDriVU = m_optAddUnDriver.Checked;

                // Same rule as in SaveParametersTabSV: with the special block off, the detailed
                // snapshot is false whatever the control shows.
                m_bSplDataBlockSV = m_chkSplDataBlock.Checked;
                if (m_chkSplDataBlock.Checked)
                {
                    m_bDetailedDataBlockSV = m_chkDeltdSpeedBlock.Checked;
                }
                else
                {
                    m_bDetailedDataBlockSV = false; 
                }

                m_selectedIndexValue = m_tbcImportWizardOpt.SelectedIndex;

                
            }

            catch (Exception exp)
            {
                // On any failure the snapshot fields keep their earlier values while some controls
                // may already show new ones. The next ReceiveCallback can therefore find
                // differences and offer a save.
                Logger.GetInstance().Log("Error :" + exp.Message,
                    "UIImportWizardOptions_Load", "UIImportWizardOptions.cs.cs");
                MessageBox.Show(Common.ResourceHandler.GetValue("UsetrSetting.FailsToLoadPage",
                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// This function is used to Load Import wizard Archive
        /// </summary>
        public void UIImportWizardArchiveOption_Load()
        {
            
            // Loads the archive options the same way as the main load: parameter rows into a
            // name-to-value map, then into the archive check boxes, then into the archive snapshot
            // fields. It also switches the help topic to IMWA. Every caller in this class invokes
            // it only when ArchiveFlag or ArchiveFlagP is set.
            Hashtable hasImpWiz = new Hashtable();
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics[
                "IMWA"]);
            DataSet dsImpWiz = new DataSet();
            String strCompanycode =   Globals.OperCode;
            
            hasImpWiz.Clear();
            
            try
            {
                BOImportWizard objImportWizard = new BOImportWizard();
                // Reads the archive parameters through a separate call; the same KT_PARAM_SETTINGS
                // table and column names are expected.
                int iImpResult = objImportWizard.GetImportWizardArchiveOptions(strCompanycode, ref dsImpWiz);
                
               
               
                // Rows 0 and 2 supply the DC and VU archive update dates, so the result needs at
                // least three rows; otherwise the catch block runs before any box is filled.
                dtIWAOptionsDC = Convert.ToDateTime(dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());
                dtIWAOptionsVU = Convert.ToDateTime(dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[2]["KF_UPDATE_DATE"].ToString());

                for (int i = 0; i < dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
                {
                    // A repeated parameter name throws here, as in the main load.
                    hasImpWiz.Add(dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"], dsImpWiz.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                }
                // DC
                m_chkProcDCArchFileAuto.Checked =Convert.ToBoolean(hasImpWiz["DCProcNewAutoArchive"]);
                
                // VU
                m_chkProcVUArchFileAuto.Checked =Convert.ToBoolean(hasImpWiz["VUProcNewAutoArchive"]);
                // The four required-data block check boxes are independent, so any combination can
                // be stored and shown.
                m_chkArchiveBlock.Checked = Convert.ToBoolean(hasImpWiz["VUArchiveBlock"]);
                m_chkSpeedBlock.Checked =Convert.ToBoolean(hasImpWiz["VUSpeedBlockArchive"]);
                m_chkEventFaultBlock.Checked =Convert.ToBoolean(hasImpWiz[
                        "VUEventFaultBlockArchive"]);
                m_chkTechnicalBlock.Checked =Convert.ToBoolean(hasImpWiz[
                        "VUTechnicalBlockArchive"]);

                // Archive snapshot, read back from the controls after they were assigned.
                m_ProcessNewArchDC = this.m_chkProcDCArchFileAuto.Checked;

                m_ProcessNewArchVU = this.m_chkProcVUArchFileAuto.Checked;

                m_ArchiveDTBlock = this.m_chkArchiveBlock.Checked;

                m_SpeedDTBlock = this.m_chkSpeedBlock.Checked;

                m_EventFaultBlock = this.m_chkEventFaultBlock.Checked;

                m_TechnicalBlock = this.m_chkTechnicalBlock.Checked;
              
            }

            catch (Exception exp)
            {
                // Logged and reported with the same FailsToLoadPage message as the main load; the
                // archive snapshot then keeps its earlier values.
                Logger.GetInstance().Log("Error :" + exp.Message,
                    "UIImportWizardArchiveOptions_Load",
                    "UIImportWizardArchiveOptions.cs.cs");
                MessageBox.Show(Common.ResourceHandler.GetValue("UsetrSetting.FailsToLoadPage",
                        Globals.GetInstance().Culture),
                    Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// This function validates the entries and saves the Import Wizard options of all tabs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void m_cmdOk_Click(object sender, System.EventArgs e)
        {
            // Marks the save as started from OK, so the m_flag blocks in the save methods refresh
            // the snapshot.
            m_flag = true;
            // The overlap minutes are checked only while their option is ticked. Example: "" or
            // text failing Validator.CheckNumericBool stops at the first branch; "800" passes that
            // check but fails the 0 to 720 range; "720" and "0" pass. On failure the user is taken
            // to tab 0, the box gets focus, and nothing is saved.
            if (m_chkAutoAdjChartOverlap.Checked)
            {
                if (m_txtAutoAdjChartOverlap.Text.Trim() == "" || !Validator.CheckNumericBool(m_txtAutoAdjChartOverlap.Text.Trim()))
                {
                    MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Setting SelectedIndex raises SelectedIndexChanged. With AutoSave on, that
                    // handler first validates, and may save, the tab the user was on before the
                    // switch.
                    m_tbcImportWizardOpt.SelectedIndex = 0;
                    m_txtAutoAdjChartOverlap.Focus();
                    return;
                }
                else if (Convert.ToInt32(m_txtAutoAdjChartOverlap.Text.ToString()) > 720 || Convert.ToInt32(m_txtAutoAdjChartOverlap.Text.Trim().ToString()) < 0)
                {
                    MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    m_tbcImportWizardOpt.SelectedIndex = 0;
                    m_txtAutoAdjChartOverlap.Focus();
                    return;
                }
            }

            // Max shift is checked on every OK press, with the same checks and the same 0 to 720
            // range as the overlap box.
            if (m_txtMaxShift.Text.Trim() == "" || !Validator.CheckNumericBool(m_txtMaxShift.Text.Trim()))
            {
                MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_tbcImportWizardOpt.SelectedIndex = 0;
                m_txtMaxShift.Focus();
                return;
            }
            else if (Convert.ToInt32(m_txtMaxShift.Text.ToString()) > 720 || Convert.ToInt32(m_txtMaxShift.Text.Trim().ToString()) < 0)
            {
                MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_tbcImportWizardOpt.SelectedIndex = 0;
                m_txtMaxShift.Focus();
                return;
            }
            // The activity minutes are validated only while m_chkIgnDrvAct is ticked, against the
            // range 1 to 99, and a failure sends the user to tab 1. For example "0" or "" fails
            // and "99" passes.
            if (m_chkIgnDrvAct.Checked)
            {
                if (m_txtAllowAct.Text.Trim() == "" || !Validator.CheckNumericBool(m_txtAllowAct.Text.Trim()))
                {
                    MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeValDrv",
                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    m_tbcImportWizardOpt.SelectedIndex = 1;
                    m_txtAllowAct.Focus();
                    return;
                }
                else if (Convert.ToInt32(m_txtAllowAct.Text.ToString()) > 99 || Convert.ToInt32(m_txtAllowAct.Text.Trim().ToString()) < 1)
                {
                    MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeValDrv",
                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    m_tbcImportWizardOpt.SelectedIndex = 1;
                    m_txtAllowAct.Focus();
                    return;
                }
            }
            // Saves run in the order DC, VU, SV, and each later one runs only if every earlier one
            // succeeded. A failure on DC therefore leaves VU and SV unsaved; each failing save
            // shows its own message.
            SaveParametersTabDC();
            if (m_bStatusTabDC)
            {
                SaveParametersTabVU();
            }
            if (m_bStatusTabDC && m_bStatusTabVU)
            {
                SaveParametersTabSV();

            }

            // The success message appears only when all three saves of this press succeeded. Each
            // save method resets its flag first, so a flag left over from an earlier press cannot
            // complete the condition.
            if (m_bStatusTabDC && m_bStatusTabVU && m_bStatusTabSV )
            {
               
                MessageBox.Show(Common.ResourceHandler.GetValue("UserSetting.Save",
                  Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                      Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }

             // Reloads afterwards in every case, refreshing the update dates and snapshots from
             // storage. When a save failed with a nonzero result, the save method has already
             // reloaded once.
             UIImportWizardOption_Load();
             if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
             {
                 UIImportWizardArchiveOption_Load();
             }
        }

        /// <summary>
        /// This function is used to Save Operator Paramters for Import Wizard  
        /// </summary>
        public void SaveParametersTabDC()
        {
            // Filled through the ref argument of BOSettings.GetCurrentSettings after a successful
            // save.
            Hashtable hasCommonSettings = null;
            // Cleared first, so any exit other than full success leaves the DC status false for
            // m_cmdOk_Click.
            this.m_bStatusTabDC = false;
            try
            {
                // The DC value object carries only tab-0 values plus the update date read at load.
                // The texts of the two minute boxes go as strings, and this method does not
                // validate them, so callers must do that first.
                VOImportWizardOptions objVOImportWizardOptions = new VOImportWizardOptions();
                objVOImportWizardOptions.autoProcessNewDCFiles = m_chkProcessNewDC.Checked;
                objVOImportWizardOptions.dtIWopt = this.dtIWOptionsDC;
                objVOImportWizardOptions.ImportDCCtrlActivities = m_chkContAct.Checked;
                objVOImportWizardOptions.ImportDCEvents = m_chkEvents.Checked;
                objVOImportWizardOptions.ImportDCFaults = m_chkFaults.Checked;
                objVOImportWizardOptions.updateBirtDate = m_chkBirthDate.Checked;
                objVOImportWizardOptions.updatedriverLisc = m_chkDrivingLic.Checked;
                objVOImportWizardOptions.unknownVehPrompt = m_optPrompUnkwowVeh.Checked;
                objVOImportWizardOptions.unknownVehAssignBlank = m_optAssignUnknown.Checked;
                objVOImportWizardOptions.unknownVehIgnore = m_optIgnoreUnknowVeh.Checked;
                objVOImportWizardOptions.autoAdjustChartDC = m_chkAutoAdjChartOverlap.Checked;
                objVOImportWizardOptions.minDCChartAdjust = m_txtAutoAdjChartOverlap.Text;
                objVOImportWizardOptions.maxDCChartadjust = m_txtMaxShift.Text;
                objVOImportWizardOptions.includeSuccessDCfiles = m_chkIncludSuccess.Checked;

                // The archive value object is always created, but it is filled and sent only when
                // an archive flag is set.
                VOImportArchiveOptions objVOImportArchiveOptions = new VOImportArchiveOptions();

                objVOImportWizardOptions.addUnknownDriverDC = m_chkAddUnDriver.Checked;
                objVOImportWizardOptions.unknownVehicleAddDC =m_optAddUnVehicle.Checked;

                // These VU-side snapshot fields are refreshed from the controls even before the
                // save is attempted.
                m_AddUnknownVehVU = m_chkAddUnVehicle.Checked;
                m_IgnDrvAct = m_chkIgnDrvAct.Checked;
                m_IgnDrvActVal = m_txtAllowAct.Text;
                m_AddUnknownDriVU = m_optAddUnDriver.Checked;
               

                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                {
                    objVOImportArchiveOptions.dtIWAOpt = this.dtIWAOptionsDC;
                    objVOImportArchiveOptions.ProcessNewDCFilesAuto = m_chkProcDCArchFileAuto.Checked;
                }

                String strCompanycode = Globals.OperCode;

                BOImportWizard objBOImportWizard = new BOImportWizard();
                // A result of 0 means success; anything else goes to the Conncurrency.error branch
                // further down.
                int iResSaveIWData = objBOImportWizard.SaveIWizardDC(strCompanycode, objVOImportWizardOptions);

                if  (iResSaveIWData==0)
                {
                    // The archive save runs only after the main DC save succeeded, and its result
                    // replaces iResSaveIWData so that one test covers both. If only the archive
                    // save fails, the main DC options have already been written.
                    if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                    {
                        BOImportWizard objBOImportWizard1 = new BOImportWizard();
                        iResSaveIWData = objBOImportWizard1.SaveIWizardArchDC(strCompanycode, objVOImportArchiveOptions);
                    }
                    if (iResSaveIWData == 0)
                    {
                        // Success: clears m_flag and the static dirty flag, records a result for
                        // ResultedCallback, and reports the tab as saved.
                        this.m_flag = false;
                        m_bDirty = false;
                        m_bResult = true;
                        m_bStatusTabDC = true; 


                        //update the globals objects
                        BOSettings objUserSettings = new BOSettings();
                        // Re-reads the common settings into Globals, so later reads of
                        // Globals.GetInstance().Settings, such as the AutoSave and Hint entries
                        // used in this class, see the stored state.
                        objUserSettings.GetCurrentSettings(ref hasCommonSettings);
                        Globals.GetInstance().Settings = hasCommonSettings;
                        // While m_flag is set, refreshes the full snapshot from the controls,
                        // including the archive fields when an archive flag is set.
                        if (this.m_flag)
                        {
                            this.m_flag = false;
                            m_bDirty = false;
                            m_bResult = true;
                            m_ProcessNewDC = this.m_chkProcessNewDC.Checked;
                            m_Birthdate = this.m_chkBirthDate.Checked;
                            m_DrivingLisc = this.m_chkDrivingLic.Checked;
                            m_PromptUnknownVeh = this.m_optPrompUnkwowVeh.Checked;
                            m_AssignunBlankVeh = this.m_optAssignUnknown.Checked;
                            m_IgnoreUnknownVeh = this.m_optIgnoreUnknowVeh.Checked;
                            m_eventsDC = this.m_chkEvents.Checked;
                            m_faultsDC = this.m_chkFaults.Checked;
                            m_ControlActDC = this.m_chkContAct.Checked;
                            m_autoAdjOverLap = this.m_chkAutoAdjChartOverlap.Checked;
                            m_autoAdjOverLapVal = this.m_txtAutoAdjChartOverlap.Text;
                            m_maxShift = this.m_txtMaxShift.Text;
                            m_includesuccessDC = this.m_chkIncludSuccess.Checked;
                            //VU
                            m_ProcessNewVU = this.m_chkProcVUFileAuto.Checked;
                            m_PromptUnknownDriVU = this.m_optPrompUnknowDri.Checked;
                            m_IgnoreDriVU = this.m_optIgnoreUnknowVeh.Checked;
                            m_eventsVU = this.m_chkVUEvents.Checked;
                            m_faultsVU = this.m_chkVUFaults.Checked;
                            m_ControlActVU = this.m_chkVUContAct.Checked;
                            m_includesuccessVU = this.m_chkVUIncludeSuccess.Checked;
                            //SV
                            m_ProcessNewSV = this.m_chkProcessNewSV.Checked;
                            m_PromptUnknownDriSV = this.m_optSVPrompUnknowDri.Checked;
                            m_IgnoreDriSV = this.m_optSVIgnoreUnknownDri.Checked;
                            m_includesuccessSV = this.m_chkSVIncludeSuccess.Checked;

                            m_AddUnknownDriDC = m_chkAddUnDriver.Checked;
                            m_AddUnknownVehDC = m_optAddUnVehicle.Checked;
                            m_AddUnknownVehVU = m_chkAddUnVehicle.Checked;
                            m_IgnDrvAct = m_chkIgnDrvAct.Checked;
                            m_IgnDrvActVal = m_txtAllowAct.Text;
                            m_AddUnknownDriVU = m_optAddUnDriver.Checked;

                            if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                            {
                                m_ProcessNewArchDC = this.m_chkProcDCArchFileAuto.Checked;
                                m_ProcessNewArchVU = this.m_chkProcVUArchFileAuto.Checked;
                                m_ArchiveDTBlock = this.m_chkArchiveBlock.Checked;
                                m_SpeedDTBlock = this.m_chkSpeedBlock.Checked;
                                m_EventFaultBlock = this.m_chkEventFaultBlock.Checked;
                                m_TechnicalBlock = this.m_chkTechnicalBlock.Checked;
                            }

                        }
                    }
                    else
                    {
                        // Nonzero result from the archive save: logs, shows Conncurrency.error and
                        // reloads everything from storage. This replaces the user's unsaved edits
                        // on all tabs, not only this one.
                        Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes",
                            "SaveParametersTabDC", "UIImportWizardOptions.cs");
                        MessageBox.Show(Common.ResourceHandler.GetValue(
                            "Conncurrency.error", Globals.GetInstance().Culture),
                            Common.ResourceHandler.GetValue("Global.AppName",
                            Globals.GetInstance().Culture), MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        UIImportWizardOption_Load();
                        if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                        {
                            UIImportWizardArchiveOption_Load();
                        }
                    }

                }
                else
                {
                    // Nonzero result from the main DC save: the same handling, and the archive
                    // save is not attempted.
                    Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes",
                        "SaveParametersTabDC", "UIImportWizardOptions.cs");
                    MessageBox.Show(Common.ResourceHandler.GetValue(
                        "Conncurrency.error", Globals.GetInstance().Culture),
                        Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    UIImportWizardOption_Load();
                    if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                    {
                        UIImportWizardArchiveOption_Load();
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception leaves m_bStatusTabDC false and, unlike the nonzero branches, does
                // not reload, so the controls keep the user's values.
                Logger.GetInstance().Log("Error :" + exp.Message,
                    "SaveParametersTabDC", "UIImportWizardOptions.cs");
                MessageBox.Show(Common.ResourceHandler.GetValue(
                    "UserSetting.Fail", Globals.GetInstance().Culture), 
                    Common.ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Saves the VU tab the same way SaveParametersTabDC saves tab 0. It builds a value object
        /// from the VU controls and the VU update date, then saves the archive VU options when an
        /// archive flag is set; 0 means success for each call. Success sets m_bStatusTabVU and
        /// refreshes Globals' settings, a nonzero result reloads the page, and an exception only
        /// logs and reports.
        /// </summary>
        public void SaveParametersTabVU()
        {
            try
            {
                Hashtable hasCommonSettings = null;
                // Reset before anything else, so any failure leaves it false.
                this.m_bStatusTabVU = false;

                VOImportWizardOptions objVOImportWizardOptions = new VOImportWizardOptions();
                objVOImportWizardOptions.dtIWopt = this.dtIWOptionsVU;
                objVOImportWizardOptions.autoProcessNewVUFiles = m_chkProcVUFileAuto.Checked;
                objVOImportWizardOptions.ImportVUCtrlActivities = m_chkVUContAct.Checked;
                objVOImportWizardOptions.ImportVUEvents = m_chkVUEvents.Checked;
                objVOImportWizardOptions.ImportVUFaults = m_chkVUFaults.Checked;
                objVOImportWizardOptions.unknownDrivPrompt = m_optPrompUnknowDri.Checked;
                objVOImportWizardOptions.unknownDrivIgnore = m_optIgnoreUnknownDri.Checked;
                objVOImportWizardOptions.includeSuccessVUfiles = m_chkVUIncludeSuccess.Checked;
                // Includes the VU add-unknown-vehicle check box and the ignore-activity flag with
                // its minutes text, sent as a raw string; callers check the 1 to 99 range first.
                objVOImportWizardOptions.addUnknownVehicleVU = m_chkAddUnVehicle.Checked;
                objVOImportWizardOptions.ignDrvActVU = m_chkIgnDrvAct.Checked;
                objVOImportWizardOptions.ignDrvActVUVal = m_txtAllowAct.Text;
                objVOImportWizardOptions.unknownDriverAddVU = m_optAddUnDriver.Checked;

                VOImportArchiveOptions objVOImportArchiveOptions = new VOImportArchiveOptions();

                // The four required-data blocks and the archive auto-process flag go into the
                // archive value object, together with the archive VU update date read at load.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                {
                    objVOImportArchiveOptions.dtIWAOpt = this.dtIWAOptionsVU;
                    objVOImportArchiveOptions.ProcessNewVUFilesAuto = m_chkProcVUArchFileAuto.Checked;
                    objVOImportArchiveOptions.VUArchiveBlock = m_chkArchiveBlock.Checked;
                    objVOImportArchiveOptions.VUSpeedBlock = m_chkSpeedBlock.Checked;
                    objVOImportArchiveOptions.VUEventFaultBlock = m_chkEventFaultBlock.Checked;
                    objVOImportArchiveOptions.VUTechnicalBlock = m_chkTechnicalBlock.Checked;
                }
               

                String strCompanycode = Globals.OperCode;

                BOImportWizard objBOImportWizard = new BOImportWizard();
                int iResSaveIWData = objBOImportWizard.SaveIWizardVU(strCompanycode, objVOImportWizardOptions);

                if  (iResSaveIWData==0)
                {
                    if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                    {
                        BOImportWizard objBOImportWizard1 = new BOImportWizard();
                        // Attempted only after the main VU save returned 0; its result decides the
                        // branch below.
                        iResSaveIWData = objBOImportWizard1.SaveIWizardArchVU(strCompanycode, objVOImportArchiveOptions);
                    }
                    if (iResSaveIWData == 0)
                    {
                        // Success marks the VU tab as saved; m_bDirty and m_bResult are changed
                        // only in the m_flag block here.
                        this.m_bStatusTabVU = true;

                        //update the globals objects
                        BOSettings objUserSettings = new BOSettings();
                        objUserSettings.GetCurrentSettings(ref hasCommonSettings);
                        Globals.GetInstance().Settings = hasCommonSettings;
                        // While m_flag is set, copies every control into the snapshot fields and
                        // clears the flag, as the DC save does.
                        if (this.m_flag)
                        {
                            this.m_flag = false;
                            m_bDirty = false;
                            m_bResult = true;
                            m_ProcessNewDC = this.m_chkProcessNewDC.Checked;
                            m_Birthdate = this.m_chkBirthDate.Checked;
                            m_DrivingLisc = this.m_chkDrivingLic.Checked;
                            m_PromptUnknownVeh = this.m_optPrompUnkwowVeh.Checked;
                            m_AssignunBlankVeh = this.m_optAssignUnknown.Checked;
                            m_IgnoreUnknownVeh = this.m_optIgnoreUnknowVeh.Checked;
                            m_eventsDC = this.m_chkEvents.Checked;
                            m_faultsDC = this.m_chkFaults.Checked;
                            m_ControlActDC = this.m_chkContAct.Checked;
                            m_autoAdjOverLap = this.m_chkAutoAdjChartOverlap.Checked;
                            m_autoAdjOverLapVal = this.m_txtAutoAdjChartOverlap.Text;
                            m_maxShift = this.m_txtMaxShift.Text;
                            m_includesuccessDC = this.m_chkIncludSuccess.Checked;
                            //VU
                            m_ProcessNewVU = this.m_chkProcVUFileAuto.Checked;
                            m_PromptUnknownDriVU = this.m_optPrompUnknowDri.Checked;
                            m_IgnoreDriVU = this.m_optIgnoreUnknownDri.Checked;
                            m_eventsVU = this.m_chkVUEvents.Checked;
                            m_faultsVU = this.m_chkVUFaults.Checked;
                            m_ControlActVU = this.m_chkVUContAct.Checked;
                            m_includesuccessVU = this.m_chkVUIncludeSuccess.Checked;
                            //SV
                            m_ProcessNewSV = this.m_chkProcessNewSV.Checked;
                            m_PromptUnknownDriSV = this.m_optSVPrompUnknowDri.Checked;
                            m_IgnoreDriSV = this.m_optSVIgnoreUnknownDri.Checked;
                            m_includesuccessSV = this.m_chkSVIncludeSuccess.Checked;

                            m_AddUnknownDriDC = this.m_chkAddUnDriver.Checked;
                            m_AddUnknownVehDC = this.m_optAddUnVehicle.Checked;
                            m_AddUnknownVehVU = this.m_chkAddUnVehicle.Checked;
                            m_IgnDrvAct = this.m_chkIgnDrvAct.Checked;
                            m_IgnDrvActVal = this.m_txtAllowAct.Text;
                            m_AddUnknownDriVU = this.m_optAddUnDriver.Checked;

                            if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                            {
                                m_ProcessNewArchDC = this.m_chkProcDCArchFileAuto.Checked;
                                m_ProcessNewArchVU = this.m_chkProcVUArchFileAuto.Checked;

                                m_ArchiveDTBlock = this.m_chkArchiveBlock.Checked;

                                m_SpeedDTBlock = this.m_chkSpeedBlock.Checked;

                                m_EventFaultBlock = this.m_chkEventFaultBlock.Checked;

                                m_TechnicalBlock = this.m_chkTechnicalBlock.Checked;
                            }

                        }
                    }
                    else
                    {
                        // Nonzero result from the archive VU save: logs, reports and reloads,
                        // which discards unsaved edits on every tab.
                        Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes",
                            "SaveParametersTabVU", "UIImportWizardOptions.cs");
                        MessageBox.Show(Common.ResourceHandler.GetValue(
                            "Conncurrency.error", Globals.GetInstance().Culture),
                            Common.ResourceHandler.GetValue("Global.AppName",
                            Globals.GetInstance().Culture), MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        UIImportWizardOption_Load();
                        if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                        {
                            UIImportWizardArchiveOption_Load();
                        }
                    }
                }
                else
                {
                    // Nonzero result from the main VU save: same handling, with no archive save
                    // attempted.
                    Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes",
                        "SaveParametersTabVU", "UIImportWizardOptions.cs");
                    MessageBox.Show(Common.ResourceHandler.GetValue(
                        "Conncurrency.error", Globals.GetInstance().Culture),
                        Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    UIImportWizardOption_Load();
                    if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                    {
                        UIImportWizardArchiveOption_Load();
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception leaves m_bStatusTabVU false without a reload.
                Logger.GetInstance().Log("Error :" + exp.Message,
                    "SaveParametersTabVU", "UIImportWizardOptions.cs");
                MessageBox.Show(Common.ResourceHandler.GetValue(
                    "UserSetting.Fail", Globals.GetInstance().Culture),
                    Common.ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Saves the SV tab: the process, unknown-driver, include-success and data-block options,
        /// with the SV update date, through a single storage call that has no archive part. Success
        /// sets m_bStatusTabSV and refreshes Globals' settings. A nonzero result reports
        /// Conncurrency.error and reloads, and an exception only logs and reports.
        /// </summary>
        public void SaveParametersTabSV()
        {
            try
            {
                Hashtable hasCommonSettings = null;
                // Reset first, so an exception or a nonzero result leaves the SV status false.
                this.m_bStatusTabSV = false;

                VOImportWizardOptions objVOImportWizardOptions = new VOImportWizardOptions();
                objVOImportWizardOptions.dtIWopt = this.dtIWOptionsSV;
                objVOImportWizardOptions.processNewSVfiles = this.m_chkProcessNewSV.Checked;
                objVOImportWizardOptions.unknownSVDrivPrompt = this.m_optSVPrompUnknowDri.Checked;
                objVOImportWizardOptions.unknownSVDrivIgnore = this.m_optSVIgnoreUnknownDri.Checked;
                objVOImportWizardOptions.successSV = this.m_chkSVIncludeSuccess.Checked;
                // The detailed block is sent as false whenever the special block is unchecked,
                // whatever m_chkDeltdSpeedBlock shows, so this method never stores detailed on
                // with special off.
                objVOImportWizardOptions.bspecialDataBlkSV = this.m_chkSplDataBlock.Checked;
                if (m_chkSplDataBlock.Checked)
                {
                    objVOImportWizardOptions.bdetailedDataBlkSV = m_chkDeltdSpeedBlock.Checked;
                }
                else
                {
                    objVOImportWizardOptions.bdetailedDataBlkSV = false;
                }

                String strCompanycode =  Globals.OperCode;

                BOImportWizard objBOImportWizard = new BOImportWizard();
                int iResSaveIWData = objBOImportWizard.SaveIWizardSV(strCompanycode, objVOImportWizardOptions);

                // 0 means the SV options were stored; there is no second call to combine with.
                if  (iResSaveIWData==0)
                {
                    this.m_bStatusTabSV = true;

                    //update the globals objects
                    BOSettings objUserSettings = new BOSettings();
                    objUserSettings.GetCurrentSettings(ref hasCommonSettings);
                    Globals.GetInstance().Settings = hasCommonSettings;
                    // While m_flag is set, refreshes every snapshot field, including the SV
                    // data-block pair under the same special/detailed rule.
                    if (this.m_flag)
                    {
                        this.m_flag = false;
                        m_bDirty = false;
                        m_bResult = true;
                        m_ProcessNewDC = this.m_chkProcessNewDC.Checked;
                        m_Birthdate = this.m_chkBirthDate.Checked;
                        m_DrivingLisc = this.m_chkDrivingLic.Checked;
                        m_PromptUnknownVeh = this.m_optPrompUnkwowVeh.Checked;
                        m_AssignunBlankVeh = this.m_optAssignUnknown.Checked;
                        m_IgnoreUnknownVeh = this.m_optIgnoreUnknowVeh.Checked;
                        m_eventsDC = this.m_chkEvents.Checked;
                        m_faultsDC = this.m_chkFaults.Checked;
                        m_ControlActDC = this.m_chkContAct.Checked;
                        m_autoAdjOverLap = this.m_chkAutoAdjChartOverlap.Checked;
                        m_autoAdjOverLapVal = this.m_txtAutoAdjChartOverlap.Text;
                        m_maxShift = this.m_txtMaxShift.Text;
                        m_includesuccessDC = this.m_chkIncludSuccess.Checked;
                        //VU
                        m_ProcessNewVU = this.m_chkProcVUFileAuto.Checked;
                        m_PromptUnknownDriVU = this.m_optPrompUnknowDri.Checked;
                        m_IgnoreDriVU = this.m_optIgnoreUnknowVeh.Checked;
                        m_eventsVU = this.m_chkVUEvents.Checked;
                        m_faultsVU = this.m_chkVUFaults.Checked;
                        m_ControlActVU = this.m_chkVUContAct.Checked;
                        m_includesuccessVU = this.m_chkVUIncludeSuccess.Checked;
                        //SV
                        m_ProcessNewSV = this.m_chkProcessNewSV.Checked;
                        m_PromptUnknownDriSV = this.m_optSVPrompUnknowDri.Checked;
                        m_IgnoreDriSV = this.m_optSVIgnoreUnknownDri.Checked;
                        m_includesuccessSV = this.m_chkSVIncludeSuccess.Checked;
                        m_AddUnknownDriDC = this.m_chkAddUnDriver.Checked;
                        m_AddUnknownVehDC = this.m_optAddUnVehicle.Checked;
                        m_AddUnknownVehVU = this.m_chkAddUnVehicle.Checked;
                        m_IgnDrvAct = this.m_chkIgnDrvAct.Checked;
                        m_IgnDrvActVal = this.m_txtAllowAct.Text;
                        m_AddUnknownDriVU = this.m_optAddUnDriver.Checked;
                        // The special and detailed snapshots follow the rule used when saving:
                        // detailed is false whenever special is off.
                        m_bSplDataBlockSV = this.m_chkSplDataBlock.Checked;
                        if (m_chkSplDataBlock.Checked)
                        {
                            m_bDetailedDataBlockSV = m_chkDeltdSpeedBlock.Checked;
                        }
                        else
                        {

                            m_bDetailedDataBlockSV = false;
                        }

                         if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                        {
                            m_ProcessNewArchDC = this.m_chkProcDCArchFileAuto.Checked;
                            m_ProcessNewArchVU = this.m_chkProcVUArchFileAuto.Checked;

                            m_ArchiveDTBlock = this.m_chkArchiveBlock.Checked;

                            m_SpeedDTBlock = this.m_chkSpeedBlock.Checked;

                            m_EventFaultBlock = this.m_chkEventFaultBlock.Checked;

                            m_TechnicalBlock = this.m_chkTechnicalBlock.Checked;
                        }

                    }

                }
                else
                {
                    // Nonzero result: logs, shows Conncurrency.error and reloads all options from
                    // storage.
                    Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes",
                        "SaveParametersTabSV", "UIGeneralUserSettings.cs");
                    MessageBox.Show(Common.ResourceHandler.GetValue(
                        "Conncurrency.error", Globals.GetInstance().Culture),
                        Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    UIImportWizardOption_Load();
                    if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)                    
                    {
                        UIImportWizardArchiveOption_Load();
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception leaves m_bStatusTabSV false and keeps the controls as they are.
                Logger.GetInstance().Log("Error :" + exp.Message,
                    "SaveParametersTabSV", "UIImportWizardOptions.cs");
                MessageBox.Show(Common.ResourceHandler.GetValue(
                    "UserSetting.Fail", Globals.GetInstance().Culture),
                    Common.ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// This function discards the changes by reloading the saved options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel asks nothing. It reloads every option from storage, dropping unsaved edits on
            // all tabs, and when the load succeeds it resets the snapshots so ReceiveCallback
            // finds no changes.
            UIImportWizardOption_Load();
            if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
            {                
                UIImportWizardArchiveOption_Load();
            }
        }

        /// <summary>
        /// With the AutoSave setting on, leaving a tab validates and saves the tab being left,
        /// found through m_selectedIndexValue because SelectedIndex already names the new tab. Tab
        /// 0 checks the overlap and max-shift minutes, tab 1 checks the activity minutes, and tab 2
        /// has no checks. On a failed check the user is sent back to the old tab and nothing is
        /// saved. After a successful save the new tab is recorded and the page reloads.
        /// </summary>
        private void m_tbcImportWizardOpt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With AutoSave off, switching tabs does nothing here, and m_selectedIndexValue stays
            // at the tab recorded by the last load.
            if (Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]))
            {

                // Leaving tab 0: sets m_flag so that a successful DC save refreshes the whole
                // snapshot.
                if (m_selectedIndexValue == 0)
                {
                    this.m_bResult = true;
                    this.m_flag = true;
                    if (this.m_chkAutoAdjChartOverlap.Checked)
                    {
                        if (this.m_txtAutoAdjChartOverlap.Text.Trim() == "" || !Validator.CheckNumericBool(this.m_txtAutoAdjChartOverlap.Text))
                        {
                            // The message and the switch back happen only when the new tab is not
                            // 0. Switching back raises this event again with SelectedIndex 0 while
                            // m_selectedIndexValue is still 0. In that second call the check fails
                            // again, but this guard skips the message, so the user sees it once.
                            if (m_tbcImportWizardOpt.SelectedIndex != 0)
                            {
                                MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                                                                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                                                                                                                                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                m_tbcImportWizardOpt.SelectedIndex = 0;
                            }
                            // Focus goes to the box in both calls, and the return prevents any
                            // save.
                            m_txtAutoAdjChartOverlap.Focus();
                            return;
                        }
                        else if (Convert.ToInt32(m_txtAutoAdjChartOverlap.Text.ToString()) > 720 ||
                                          Convert.ToInt32(m_txtAutoAdjChartOverlap.Text.ToString()) < 0)
                        {
                            if (m_tbcImportWizardOpt.SelectedIndex != 0)
                            {
                                MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                m_tbcImportWizardOpt.SelectedIndex = 0;
                            }
                            m_txtAutoAdjChartOverlap.Focus();
                            return;
                        }
                    }
                     
                     // Max shift is validated whatever the overlap state. A failure only sends the
                     // user back and sets focus; since no code follows this if-else chain, nothing
                     // is saved.
                     if (m_txtMaxShift.Text.Trim()=="" || !Validator.CheckNumericBool(m_txtMaxShift.Text))
                     {
                         if (m_tbcImportWizardOpt.SelectedIndex != 0)
                         {
                         MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                         m_tbcImportWizardOpt.SelectedIndex = 0;
                         }
                         m_txtMaxShift.Focus();
                     }
                     else if (Convert.ToInt32(m_txtMaxShift.Text.ToString())>720 || Convert.ToInt32(m_txtMaxShift.Text.ToString())<0)
                     {
                         if (m_tbcImportWizardOpt.SelectedIndex != 0)
                         {
                         MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeVal",
                                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                         m_tbcImportWizardOpt.SelectedIndex = 0;
                         m_txtMaxShift.Focus();
                         }
                     }
                     else
                     {
                         // Saves tab 0. The snapshot below is taken from the controls after the
                         // call, whatever its outcome.
                         SaveParametersTabDC();
                         //update the saved values in the local variable.
                         m_ProcessNewDC = this.m_chkProcessNewDC.Checked;
                         m_Birthdate = this.m_chkBirthDate.Checked;
                         m_DrivingLisc = this.m_chkDrivingLic.Checked;
                         m_PromptUnknownVeh = this.m_optPrompUnkwowVeh.Checked;
                         m_AssignunBlankVeh = this.m_optAssignUnknown.Checked;
                         m_IgnoreUnknownVeh = this.m_optIgnoreUnknowVeh.Checked;
                         m_eventsDC = this.m_chkEvents.Checked;
                         m_faultsDC = this.m_chkFaults.Checked;
                         m_ControlActDC = this.m_chkContAct.Checked;
                         m_autoAdjOverLap = this.m_chkAutoAdjChartOverlap.Checked;
                         m_autoAdjOverLapVal = this.m_txtAutoAdjChartOverlap.Text;
                         m_maxShift = this.m_txtMaxShift.Text;
                         m_includesuccessDC = this.m_chkIncludSuccess.Checked;
                         //VU
                         m_ProcessNewVU = this.m_chkProcVUFileAuto.Checked;
                         m_PromptUnknownDriVU = this.m_optPrompUnknowDri.Checked;
                         m_IgnoreDriVU = this.m_optIgnoreUnknownDri.Checked;
                         m_eventsVU = this.m_chkVUEvents.Checked;
                         m_faultsVU = this.m_chkVUFaults.Checked;
                         m_ControlActVU = this.m_chkVUContAct.Checked;
                         m_includesuccessVU = this.m_chkVUIncludeSuccess.Checked;
                         //SV
                         m_ProcessNewSV = this.m_chkProcessNewSV.Checked;
                         m_PromptUnknownDriSV = this.m_optSVPrompUnknowDri.Checked;
                         m_IgnoreDriSV = this.m_optSVIgnoreUnknownDri.Checked;
                         m_includesuccessSV = this.m_chkSVIncludeSuccess.Checked;

                         m_AddUnknownDriDC = this.m_chkAddUnDriver.Checked;
                         m_AddUnknownVehDC = this.m_optAddUnVehicle.Checked;
                         m_AddUnknownVehVU = this.m_chkAddUnVehicle.Checked;
                         m_IgnDrvAct = this.m_chkIgnDrvAct.Checked;
                         m_IgnDrvActVal = this.m_txtAllowAct.Text;
                         m_AddUnknownDriVU = this.m_optAddUnDriver.Checked;

                         // Archive snapshot fields are refreshed only under the archive flags,
                         // matching the test in ReceiveCallback.
                         if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                         {
                             m_ProcessNewArchDC = this.m_chkProcDCArchFileAuto.Checked;
                             m_ProcessNewArchVU = m_chkProcVUArchFileAuto.Checked;
                             m_ArchiveDTBlock = m_chkArchiveBlock.Checked;
                             m_SpeedDTBlock = m_chkSpeedBlock.Checked;
                             m_EventFaultBlock = m_chkEventFaultBlock.Checked;
                             m_TechnicalBlock = m_chkTechnicalBlock.Checked;
                         }
                         //
                         if (this.m_bStatusTabDC)
                         {
                             // Only after a successful DC save is the new tab recorded and the
                             // page reloaded, which refreshes the update dates for the next save.
                             this.m_selectedIndexValue = m_tbcImportWizardOpt.SelectedIndex;
                             UIImportWizardOption_Load();
                             if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                             {                                 
                                 UIImportWizardArchiveOption_Load();
                             }
                         }
                     }
                }
                else if (m_selectedIndexValue == 1)
                {
                    // Leaving tab 1: sets m_bResult but not m_flag, then checks the activity
                    // minutes only while their check box is ticked.
                    m_bResult = true;
                    if (this.m_chkIgnDrvAct.Checked)
                    {
                        if (this.m_txtAllowAct.Text.Trim() == "" || !Validator.CheckNumericBool(this.m_txtAllowAct.Text.Trim()))
                        {
                            // Same guard as on tab 0: the message appears in the first call only,
                            // not in the re-raised one after SelectedIndex is set back to 1.
                            if (m_tbcImportWizardOpt.SelectedIndex != 1)
                            {
                                MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeValDrv",
                                                                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                                                                                                                                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                m_tbcImportWizardOpt.SelectedIndex = 1;
                            }
                            m_txtAllowAct.Focus();
                            return;
                        }
                        else if (Convert.ToInt32(m_txtAllowAct.Text.ToString()) > 99 ||
                                          Convert.ToInt32(m_txtAllowAct.Text.Trim().ToString()) < 1)
                        {
                            if (m_tbcImportWizardOpt.SelectedIndex != 1)
                            {
                                MessageBox.Show(Common.ResourceHandler.GetValue("IWOption.TimeValDrv",
                                        Globals.GetInstance().Culture), Common.ResourceHandler.GetValue("Global.AppName",
                                        Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                m_tbcImportWizardOpt.SelectedIndex = 1;
                                m_txtAllowAct.Focus();
                            }
                            return;
                        }
                    }
                    // Saves tab 1 after validation; the snapshot below is taken whatever the
                    // result.
                    SaveParametersTabVU();
                    //update the saved values in the local variable.
                    m_ProcessNewDC = this.m_chkProcessNewDC.Checked;
                    m_Birthdate = this.m_chkBirthDate.Checked;
                    m_DrivingLisc = this.m_chkDrivingLic.Checked;
                    m_PromptUnknownVeh = this.m_optPrompUnkwowVeh.Checked;
                    m_AssignunBlankVeh = this.m_optAssignUnknown.Checked;
                    m_IgnoreUnknownVeh = this.m_optIgnoreUnknowVeh.Checked;
                    m_eventsDC = this.m_chkEvents.Checked;
                    m_faultsDC = this.m_chkFaults.Checked;
                    m_ControlActDC = this.m_chkContAct.Checked;
                    m_autoAdjOverLap = this.m_chkAutoAdjChartOverlap.Checked;
                    m_autoAdjOverLapVal = this.m_txtAutoAdjChartOverlap.Text;
                    m_maxShift = this.m_txtMaxShift.Text;
                    m_includesuccessDC = this.m_chkIncludSuccess.Checked;
                    //VU
                    m_ProcessNewVU = this.m_chkProcVUFileAuto.Checked;
                    m_PromptUnknownDriVU = this.m_optPrompUnknowDri.Checked;
                    m_IgnoreDriVU = this.m_optIgnoreUnknownDri.Checked;
                    m_eventsVU = this.m_chkVUEvents.Checked;
                    m_faultsVU = this.m_chkVUFaults.Checked;
                    m_ControlActVU = this.m_chkVUContAct.Checked;
                    m_includesuccessVU = this.m_chkVUIncludeSuccess.Checked;
                    //SV
                    m_ProcessNewSV = this.m_chkProcessNewSV.Checked;
                    m_PromptUnknownDriSV = this.m_optSVPrompUnknowDri.Checked;
                    m_IgnoreDriSV = this.m_optSVIgnoreUnknownDri.Checked;

                    m_AddUnknownDriDC = this.m_chkAddUnDriver.Checked;
                    m_AddUnknownVehDC = this.m_optAddUnVehicle.Checked;
                    m_AddUnknownVehVU = this.m_chkAddUnVehicle.Checked;
                    m_IgnDrvAct = this.m_chkIgnDrvAct.Checked;
                    m_IgnDrvActVal = this.m_txtAllowAct.Text;
                    m_AddUnknownDriVU = this.m_optAddUnDriver.Checked;

                     // Archive snapshot fields, refreshed only when an archive flag is set.
                     if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                     {
                         m_ProcessNewArchDC = this.m_chkProcDCArchFileAuto.Checked;
                         m_ProcessNewArchVU = this.m_chkProcVUArchFileAuto.Checked;
                         m_ArchiveDTBlock = m_chkArchiveBlock.Checked;
                         m_SpeedDTBlock = m_chkSpeedBlock.Checked;
                         m_EventFaultBlock = m_chkEventFaultBlock.Checked;
                         m_TechnicalBlock = m_chkTechnicalBlock.Checked;
                     }
                    
                    if (this.m_bStatusTabVU)
                    {
                        // After a successful VU save the new tab is recorded and the page reloads.
                        this.m_selectedIndexValue = m_tbcImportWizardOpt.SelectedIndex;
                        UIImportWizardOption_Load();
                        if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                        {                            
                            UIImportWizardArchiveOption_Load();
                        }
                    }
                }
                else if (m_selectedIndexValue == 2)
                {
                    // Leaving tab 2 needs no validation, since the SV tab has no numeric fields.
                    m_bResult = true;
                    
                    // Saves tab 2; the snapshot below is refreshed regardless of the outcome.
                    SaveParametersTabSV();
                    //update the saved values in the local variable.
                    m_ProcessNewDC = this.m_chkProcessNewDC.Checked;
                    m_Birthdate = this.m_chkBirthDate.Checked;
                    m_DrivingLisc = this.m_chkDrivingLic.Checked;
                    m_PromptUnknownVeh = this.m_optPrompUnkwowVeh.Checked;
                    m_AssignunBlankVeh = this.m_optAssignUnknown.Checked;
                    m_IgnoreUnknownVeh = this.m_optIgnoreUnknowVeh.Checked;
                    m_eventsDC = this.m_chkEvents.Checked;
                    m_faultsDC = this.m_chkFaults.Checked;
                    m_ControlActDC = this.m_chkContAct.Checked;
                    m_autoAdjOverLap = this.m_chkAutoAdjChartOverlap.Checked;
                    m_autoAdjOverLapVal = this.m_txtAutoAdjChartOverlap.Text;
                    m_maxShift = this.m_txtMaxShift.Text;
                    m_includesuccessDC = this.m_chkIncludSuccess.Checked;
                    //VU
                    m_ProcessNewVU = this.m_chkProcVUFileAuto.Checked;
                    m_PromptUnknownDriVU = this.m_optPrompUnknowDri.Checked;
                    m_IgnoreDriVU = this.m_optIgnoreUnknownDri.Checked;
                    m_eventsVU = this.m_chkVUEvents.Checked;
                    m_faultsVU = this.m_chkVUFaults.Checked;
                    m_ControlActVU = this.m_chkVUContAct.Checked;
                    m_includesuccessVU = this.m_chkVUIncludeSuccess.Checked;
                    //SV
                    m_ProcessNewSV = this.m_chkProcessNewSV.Checked;
                    m_PromptUnknownDriSV = this.m_optSVPrompUnknowDri.Checked;
                    m_IgnoreDriSV = this.m_optSVIgnoreUnknownDri.Checked;
                    m_includesuccessSV = this.m_chkSVIncludeSuccess.Checked;
                    m_AddUnknownDriDC = this.m_chkAddUnDriver.Checked;
                    m_AddUnknownVehDC = this.m_optAddUnVehicle.Checked;
                    m_AddUnknownVehVU = this.m_chkAddUnVehicle.Checked;
                    m_IgnDrvAct = this.m_chkIgnDrvAct.Checked;
                    m_IgnDrvActVal = this.m_txtAllowAct.Text;
                    m_AddUnknownDriVU = this.m_optAddUnDriver.Checked;

                     if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                     {
                         m_ProcessNewArchDC =this.m_chkProcDCArchFileAuto.Checked;
                         m_ProcessNewArchVU = m_chkProcVUArchFileAuto.Checked;
                         m_ArchiveDTBlock = m_chkArchiveBlock.Checked;
                         m_SpeedDTBlock = m_chkSpeedBlock.Checked;
                         m_EventFaultBlock = m_chkEventFaultBlock.Checked;
                         m_TechnicalBlock = m_chkTechnicalBlock.Checked;
                     }
                    //
                    
                    if (this.m_bStatusTabSV)
                    {
                        // After a successful SV save the new tab is recorded and the page reloads.
                        this.m_selectedIndexValue = m_tbcImportWizardOpt.SelectedIndex;
                        UIImportWizardOption_Load();
                        if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                        {                            
                            UIImportWizardArchiveOption_Load();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callback function.
        /// </summary>
        /// <param name="objRetVal"></param>
        /// <returns></returns>
        public object ReceiveCallback(object objRetVal)
        {

            // Compares every snapshot field with its control and sets the static m_bDirty on any
            // difference; m_bDirty may also already be true from before. Example: after DCEvents
            // loads as True, unticking m_chkEvents makes m_eventsDC (true) differ from Checked
            // (false), so the page counts as dirty even if every other value matches.
            if (this.m_ProcessNewDC != this.m_chkProcessNewDC.Checked) { m_bDirty = true; }
            if (this.m_Birthdate != this.m_chkBirthDate.Checked) { m_bDirty = true; }
            if (this.m_DrivingLisc != this.m_chkDrivingLic.Checked) { m_bDirty = true; }
            //
            if (this.m_PromptUnknownVeh != this.m_optPrompUnkwowVeh.Checked) { m_bDirty = true; }
            if (this.m_AssignunBlankVeh != this.m_optAssignUnknown.Checked) { m_bDirty = true; }
            if (this.m_IgnoreUnknownVeh != this.m_optIgnoreUnknowVeh.Checked) { m_bDirty = true; }
            //
            if (this.m_eventsDC != this.m_chkEvents.Checked) { m_bDirty = true; }
            if (this.m_faultsDC != this.m_chkFaults.Checked) { m_bDirty = true; }
            if (this.m_ControlActDC != this.m_chkContAct.Checked) { m_bDirty = true; }
            //
            if (this.m_autoAdjOverLap != this.m_chkAutoAdjChartOverlap.Checked) { m_bDirty = true; }
            // Compared as strings: "5" against "05" is dirty, and typing back exactly the snapshot
            // text clears that difference.
            if (m_autoAdjOverLapVal != this.m_txtAutoAdjChartOverlap.Text) { m_bDirty = true; }
            if (m_maxShift != this.m_txtMaxShift.Text) { m_bDirty = true; }
            if (this.m_includesuccessDC != this.m_chkIncludSuccess.Checked) { m_bDirty = true; }
            //
            if (this.m_ProcessNewVU != this.m_chkProcVUFileAuto.Checked) { m_bDirty = true; }
            if (this.m_PromptUnknownDriVU != this.m_optPrompUnknowDri.Checked) { m_bDirty = true; }
            if (this.m_IgnoreDriVU != this.m_optIgnoreUnknownDri.Checked) { m_bDirty = true; }
            if (this.m_eventsVU != this.m_chkVUEvents.Checked) { m_bDirty = true; }
            if (this.m_faultsVU != this.m_chkVUFaults.Checked) { m_bDirty = true; }
            if (this.m_ControlActVU != this.m_chkVUContAct.Checked) { m_bDirty = true; }
            if (this.m_includesuccessVU != this.m_chkVUIncludeSuccess.Checked) { m_bDirty = true; }
            //
            if (this.m_ProcessNewSV != this.m_chkProcessNewSV.Checked) { m_bDirty = true; }
            if (this.m_PromptUnknownDriSV != this.m_optSVPrompUnknowDri.Checked) { m_bDirty = true; }
            if (this.m_IgnoreDriSV != this.m_optSVIgnoreUnknownDri.Checked) { m_bDirty = true; }
            if (this.m_includesuccessSV != this.m_chkSVIncludeSuccess.Checked) { m_bDirty = true; }

            // Add-unknown and ignore-activity fields of both tabs; the minutes text is again
            // compared as a string.
            if (this.m_AddUnknownDriDC != this.m_chkAddUnDriver.Checked) { m_bDirty = true; }
            if (this.m_AddUnknownVehDC != this.m_optAddUnVehicle.Checked) { m_bDirty = true; }
            if (this.m_AddUnknownVehVU != this.m_chkAddUnVehicle.Checked) { m_bDirty = true; }
            if (this.m_IgnDrvAct != this.m_chkIgnDrvAct.Checked) { m_bDirty = true; }
            if (this.m_IgnDrvActVal != this.m_txtAllowAct.Text) { m_bDirty = true; }
            if (this.m_AddUnknownDriVU != this.m_optAddUnDriver.Checked) { m_bDirty = true; }

            // The SV data-block pair is compared directly. The snapshot stores detailed as false
            // when special is off, and the handler clears the control in that case, so the two
            // agree whenever special is off.
            if (this.m_bSplDataBlockSV != this.m_chkSplDataBlock.Checked) { m_bDirty = true; }

            if (this.m_bDetailedDataBlockSV != this.m_chkDeltdSpeedBlock.Checked) { m_bDirty = true; }

            // Archive controls are compared only when an archive flag is set, the same condition
            // under which they are shown and loaded.
            if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
            {
                if (this.m_ArchiveDTBlock != this.m_chkArchiveBlock.Checked) { m_bDirty = true; }
                if (this.m_EventFaultBlock != this.m_chkEventFaultBlock.Checked) { m_bDirty = true; }
                if (this.m_ProcessNewArchVU != this.m_chkProcVUArchFileAuto.Checked) { m_bDirty = true; }
                if (this.m_ProcessNewArchDC != this.m_chkProcDCArchFileAuto.Checked) { m_bDirty = true; }
                if (this.m_SpeedDTBlock != this.m_chkSpeedBlock.Checked) { m_bDirty = true; }
                if (this.m_TechnicalBlock != this.m_chkTechnicalBlock.Checked) { m_bDirty = true; }
            }

            // The flag is cleared before asking, so each dirty state prompts once; a later call
            // prompts again only if it still finds a difference.
            if (m_bDirty)
            {
                m_bDirty = false;
                  if (MessageBox.Show(Common.ResourceHandler.GetValue(
                        "Common.CallBackSave", Globals.GetInstance().Culture),
                        Common.ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                  {
                      // Yes returns the OK button object itself; No returns null, and a page with
                      // no differences returns null without asking.
                      return this.m_cmdOk;
                  }
                  else
                  {
                      return null;
                  }
                }
                  else return null;
        }

        /// <summary>
        /// Returns m_bResult boxed as an object and ignores objRetVal. Once the value has become
        /// true, it stays true for the life of this instance.
        /// </summary>
        public object ResultedCallback(object objRetVal)
        {
                return m_bResult;
        }

        #region ToolTip Declaration

        /// <summary>
        /// Adds tooltips to the OK and Cancel buttons only, and only when the Hint setting converts
        /// to true. The tip appears 200 ms after hovering, disappears after 5000 ms, and shows
        /// again 500 ms after moving between the two buttons. Any exception is logged and shown
        /// with ComapnySetting.ToolTip instead of stopping the attach.
        /// </summary>
        private void ToolTipUsage()
        {
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips",
                    "ToolTipUsage", "UIImportWizardOptions.cs");

                // Converted with Convert.ToBoolean, so the stored Hint value must read True or
                // False; any other text throws and ends in the catch block.
                bool tooltipactivated =
                    Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);

                if (tooltipactivated)
                {

                    //Declare The ToolTip
                    System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
                    //Set the Time That you want it to be displayed
                    tip.AutoPopDelay = 5000;
                    //Set the Initial time
                    tip.InitialDelay = 200;
                    //Set the Reshow time
                    tip.ReshowDelay = 500;
                    //Allow the Tool Tip to Show if the associated form is not active
                    tip.ShowAlways = true;

                    //Set the controls and the text
                    tip.SetToolTip(this.m_cmdOk,
                        Common.ResourceHandler.GetValue("Setting.OkTool",
                        Globals.GetInstance().Culture));
                    tip.SetToolTip(this.m_cmdCancel,
                        Common.ResourceHandler.GetValue("Setting.CancelTool",
                        Globals.GetInstance().Culture));
                }
            }
            catch (Exception exp)
            {
                // A failure here only loses the tooltips; the page stays usable.
                Logger.GetInstance().Log("Error :" + exp.Message,
                     "ToolTipUsage", "UIDownloadOptions.cs");
                MessageBox.Show(Common.ResourceHandler.GetValue(
                    "ComapnySetting.ToolTip", Globals.GetInstance().Culture),
                    Common.ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion


        /// <summary>
        /// Enables the overlap minutes box only while its check box is ticked. As a Click handler
        /// it runs on user clicks, not when a load sets Checked.
        /// </summary>
        private void m_chkAutoAdjChartOverlap_click(Object sender, System.EventArgs e)
        {
            if (this.m_chkAutoAdjChartOverlap.Checked)
            {
                this.m_txtAutoAdjChartOverlap.Enabled = true;

            }
            else
            {
                this.m_txtAutoAdjChartOverlap.Enabled = false;

            }
        }
        /// <summary>
        /// Same toggle for the activity minutes box, driven by m_chkIgnDrvAct clicks.
        /// </summary>
        private void m_chkIgnDrvAct_click(Object sender, System.EventArgs e)
        {
            if (this.m_chkIgnDrvAct.Checked)
            {
                this.m_txtAllowAct.Enabled = true;

            }
            else
            {
                this.m_txtAllowAct.Enabled = false;

            }
        }
       /// <summary>
       /// Runs on both user and code changes of m_chkSplDataBlock. Unchecking disables and clears
       /// the detailed block; checking only enables it and leaves its value as it was, which is
       /// false after any earlier uncheck.
       /// </summary>
       public void m_chkSplDataBlock_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_chkSplDataBlock.Checked)
            {
                this.m_chkDeltdSpeedBlock.Enabled = false;
                this.m_chkDeltdSpeedBlock.Checked = false;
            }
            else
            {
                
                this.m_chkDeltdSpeedBlock.Enabled = true;
            }
           
        }

       /// <summary>
       /// Static, so one flag is shared by every instance of this page. ReceiveCallback sets it,
       /// and it is cleared there before the prompt and by the successful save paths.
       /// </summary>
       private static bool m_bDirty = false;

       
    }
    //end of the class
}
//end of the Namespace
