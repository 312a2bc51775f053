/*
 * Builds a settings screen in code and mounts it into panels owned by the main window. The
 * constructor creates every control and nests them into an outer tab control with three pages, the
 * third of which holds an inner tab control; each control is styled from the font and colour
 * tables in Globals and captioned from ResourceHandler. Two combo boxes are filled through
 * business objects, and the hashtables declared here keep the link between each shown text and its
 * database code. The order is fixed: controls are created, wired into containers, the combos are
 * loaded, the host panels are swapped, the window listeners are pointed at this instance, and
 * LoadParameters runs last.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Collections;
    
    using System.Windows.Forms;
    using Siemens.QUARIREX.Fleet.KISCAN.Common;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
    using Siemens.QUARIREX.Fleet.KISCAN;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
    public partial class UITCOSettingsScanner
    {
        //User Tab Variables
        //Fleet Summary 
        private bool m_bDriverNameFS = false;
        private bool m_bDriverCodeFS = false;
        private bool m_bshiftFS = false;
        private bool m_bDrivingFS = false;
        private bool m_bActiveFS = false;
        private bool m_bPassiveFS = false;
        private bool m_bRestingFS = false;
        private bool m_bDistanceFS = false;
        /// <summary>
        /// Sits among the Fleet Summary flags but lacks the FS suffix its neighbours carry; the
        /// check box chkStartTime is likewise named without the suffix, yet the constructor places
        /// it inside grpbxListViewFleetSummary.
        /// </summary>
        private bool m_bStartTime = false;
        private bool m_bConsumptionFS = false;
        private bool m_bNumberOfChartFS = false;
        private bool m_bDateOfLastChartFS = false;
        private bool m_bEndLocationFS = false;
        private bool m_bEndOdometerFS = false;

        //Driver Overview
        private bool m_bDriverNameDO = false;
        private bool m_bDriverCodeDO = false;
        private bool m_bStartingTimeDO = false;
        private bool m_bFinishTimeDO = false;
        private bool m_bShiftDO = false;
        private bool m_bDrivingDO = false;
        private bool m_bActiveDO = false;
        private bool m_bPassiveDO = false;
        private bool m_bRestingDO = false;
        private bool m_bDAPDO = false;
        private bool m_bDistanceDO = false;
        private bool m_bEnteredDistanceDO = false;
        private bool m_bReadDistanceDO = false;
        private bool m_bConsumptionDO = false;

        //AddNewTab
        private bool m_bVehicleAN = false;
        private bool m_bOdometerAN = false;
        private bool m_bLocationAN = false;
        private bool m_bDistancePerModuleAN = false;
        private bool m_bConsumptionAN = false;
        private bool m_bEventsFaultsAN = false;
        private bool m_bDoubleManningAN = false;
        private bool m_bPortOperationAN = false;
        private bool m_bOnlyForSelectedSiteAN = false;

        private bool m_bLocationChartAN = false;
        private bool m_bOdometerChartAN = false;

        /// <summary>
        /// Flag and count pairs: the Int32 companions here and at the infringement fields below
        /// start at 0, while every NumericUpDown the constructor configures accepts only 1 to 99,
        /// so 0 is never a value those up-down controls can show.
        /// </summary>
        private bool m_bAutoChartOverLapAN = false;
        private Int32 m_iAutoChartOverLapAN = 0;

        private bool m_bInfringementWarningAllAN = false;
        private bool m_bInsufficientBreakWarningAN = false;
        private Int32 m_iInsufficientBreakWarningAN = 0;
        private bool m_bExcessivrDrivingWarningAN = false;
        private Int32 m_iExcessivrDrivingWarningAN = 0;
        private bool m_bExcessiveDailyDrivingAN = false;
        private bool m_bHighlightWaringAN = false;
        private bool m_bWarningPopMessagesAN = false;

        private bool m_bChartAnalyserAN = false;
        private bool m_bKeyboardAN = false;
        private bool m_bQFOSAN = false;

        /// <summary>
        /// These three flags start false, whereas among the three consumption radio buttons built
        /// for the Scan page optNone starts checked, so field defaults and control defaults differ
        /// here.
        /// </summary>
        private bool m_bConsumptionNoneANS = false;
        private bool m_bConsumptionTwoLANS = false;
        private bool m_bConsumptionFiveLANS = false;
        private Int32 m_iFliterANS = 0;
        private bool m_bDateWeekANS = false;
        private bool m_bDateDayANS = false;
        /// <summary>
        /// The six position flags start false, whereas the six chkPosition check boxes built by the
        /// constructor all start checked.
        /// </summary>
        private bool m_bPosition1ANS = false;
        private bool m_bPosition2ANS = false;
        private bool m_bPosition3ANS = false;
        private bool m_bPosition4ANS = false;
        private bool m_bPosition5ANS = false;
        private bool m_bPosition6ANS = false;

        private string m_strTachographANS = "";
        private string m_strChartANS = "";

        /// <summary>
        /// Both start false, while on the Scan page optShowDialog starts checked and
        /// optApplyAutomatic does not.
        /// </summary>
        private bool m_bDialogANS = false;
        private bool m_bApplyAutomaticANS = false;

        /// <summary>
        /// Shared return-code holder. The constructor overwrites it with the result of
        /// FillTCOTypeCombo and then with the result of FillChartSpecsCombo; for each call only 0
        /// leads into the branch that fills a combo, and any other value shows message -186
        /// instead.
        /// </summary>
        private int iRetValue = 0;

        /// <summary>
        /// m_bResult is set back to false near the end of the constructor, after the panels are
        /// swapped and the listeners registered, and before LoadParameters runs.
        /// </summary>
        private bool m_flag = false;
        private bool m_bResult = false;

        /// <summary>
        /// Two DataSets handed by reference to the fill calls: m_dsFillCombo receives the
        /// kt_app_param_settings table for the tachograph combo, m_dsComboFill the
        /// KT_CHART_SPECIFICATION_MASTER table for the chart combo. Both are created in the
        /// constructor and cleared just before their fill call.
        /// </summary>
        private DataSet m_dsFillCombo = null;
        private DataSet m_dsComboFill = null;

        /// <summary>
        /// Lookup tables built alongside the combo items. m_arrTachographIndex maps KF_TCO_ID to
        /// KF_TCO_TYPE, and m_arrTachographName maps the same pair the other way, so either side
        /// can be found from the other. m_arrChart maps the localized chart caption shown in
        /// cboChart to KF_CHART_SPEC_CODE. Hashtable.Add throws on a key it already holds, so each
        /// key can be added only once.
        /// </summary>
        private Hashtable m_arrTachographIndex = null;
        private Hashtable m_arrTachographName = null;
        private Hashtable m_arrChart = null;

        /// <summary>
        /// Module and file identifiers passed to Logger; the constructor's first step logs with
        /// both.
        /// </summary>
        private const string m_mStrModuleName = "UITCOSettingsScanner";
        private const string m_mStrFileName = "UITCOSettingScanner.cs";


        /// <summary>
        /// Takes the main window, used for the icon folder and for the callback and result
        /// listeners, and three host panels whose contents it replaces. The panels arrive by ref
        /// but are only modified, never reassigned. An exception from a bitmap load or from one of
        /// the data calls aborts construction before the host panels are touched, because the panel
        /// swap comes after all of them.
        /// </summary>
        public UITCOSettingsScanner(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
        {
            // Logs creation before any control exists, so the entry is written even if a later
            // step throws.
            Logger.GetInstance().Log("Creating an Object for the TCO Setting", m_mStrModuleName, m_mStrFileName);

            // Every control is instantiated up front, before any is configured. The container
            // wiring below can therefore add a control to its parent before that control's own
            // block sets its properties; for example, grpbxListViewFleetSummary is filled before
            // its check boxes get their positions.
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.tbcTachographSettingsScannerTab = new System.Windows.Forms.TabControl();
            this.tbcAddNewScannerTab = new System.Windows.Forms.TabControl();
            this.tabFleetSummary = new System.Windows.Forms.TabPage();
            this.grpbxListViewFleetSummary = new System.Windows.Forms.GroupBox();
            this.chkOdometerFS = new System.Windows.Forms.CheckBox();
            this.chkEndLocationFS = new System.Windows.Forms.CheckBox();
            this.chkDateLastChartFS = new System.Windows.Forms.CheckBox();
            this.chkNoChartsFS = new System.Windows.Forms.CheckBox();
            this.chkConsumptionFS = new System.Windows.Forms.CheckBox();
            this.chkDistanceFS = new System.Windows.Forms.CheckBox();
            this.chkRestingFS = new System.Windows.Forms.CheckBox();
            this.chkPassiveFS = new System.Windows.Forms.CheckBox();
            this.chkActiveTimeFS = new System.Windows.Forms.CheckBox();
            this.chkDrivingTimeFS = new System.Windows.Forms.CheckBox();
            this.chkSiteFS = new System.Windows.Forms.CheckBox();
            this.chkDriverCodeFS = new System.Windows.Forms.CheckBox();
            this.chkDriverNameFS = new System.Windows.Forms.CheckBox();
            this.tabDriverOverview = new System.Windows.Forms.TabPage();
            this.grpbxListViewDriverOverview = new System.Windows.Forms.GroupBox();
            this.chkActiveTime = new System.Windows.Forms.CheckBox();
            this.chkDrivingTime = new System.Windows.Forms.CheckBox();
            this.chkConsumption = new System.Windows.Forms.CheckBox();
            this.chkReadDistanceDO = new System.Windows.Forms.CheckBox();
            this.chkEnteredDistanceDO = new System.Windows.Forms.CheckBox();
            this.chkDistanceDO = new System.Windows.Forms.CheckBox();
            this.chkDAPDO = new System.Windows.Forms.CheckBox();
            this.chkRestingDO = new System.Windows.Forms.CheckBox();
            this.chkPassiveDO = new System.Windows.Forms.CheckBox();
            this.chkShiftDO = new System.Windows.Forms.CheckBox();
            this.chkFinishTimeDO = new System.Windows.Forms.CheckBox();
            this.chkStartingTimeDO = new System.Windows.Forms.CheckBox();
            this.chkDriverCodeDO = new System.Windows.Forms.CheckBox();
            this.chkDriverNameDO = new System.Windows.Forms.CheckBox();
            this.tabAddNew = new System.Windows.Forms.TabPage();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.grpbxInfringementWarnings = new System.Windows.Forms.GroupBox();
            this.lstDrivingWarning = new System.Windows.Forms.NumericUpDown();
            this.lstBreakWarning = new System.Windows.Forms.NumericUpDown();
            this.chkPopupMessages = new System.Windows.Forms.CheckBox();
            this.chkHighLightWarnings = new System.Windows.Forms.CheckBox();
            this.chkDailyDriverWarning = new System.Windows.Forms.CheckBox();
            this.chkDrivingWarning = new System.Windows.Forms.CheckBox();
            this.chkBreakWarning = new System.Windows.Forms.CheckBox();
            this.chkInfringementWarnings = new System.Windows.Forms.CheckBox();
            this.lstAdjustChartOverlap = new System.Windows.Forms.NumericUpDown();
            this.chkAdjustChartOverlap = new System.Windows.Forms.CheckBox();
            this.grpbxPreviousChart = new System.Windows.Forms.GroupBox();
            this.chkOdometer = new System.Windows.Forms.CheckBox();
            this.chkLocation = new System.Windows.Forms.CheckBox();
            this.grpbxAddNewDevice = new System.Windows.Forms.GroupBox();
            this.grpbxAssignment = new System.Windows.Forms.GroupBox();
            this.chkOnlySelectedSiteAN = new System.Windows.Forms.CheckBox();
            this.chkPortOperationsAN = new System.Windows.Forms.CheckBox();
            this.chkDoubleManningAN = new System.Windows.Forms.CheckBox();
            this.chkEventsFaultsAN = new System.Windows.Forms.CheckBox();
            this.chkConsumptionAN = new System.Windows.Forms.CheckBox();
            this.chkDistancePerModeAN = new System.Windows.Forms.CheckBox();
            this.chkLocationAN = new System.Windows.Forms.CheckBox();
            this.chkOdopmeterAN = new System.Windows.Forms.CheckBox();
            this.chkVehicleAN = new System.Windows.Forms.CheckBox();
            this.chkStartTime = new System.Windows.Forms.CheckBox();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.lblMinutesOver = new System.Windows.Forms.Label();
            this.lblMinutesShort = new System.Windows.Forms.Label();
            this.lblHeading = new System.Windows.Forms.Label();
            this.tabManual = new System.Windows.Forms.TabPage();
            this.optKeyboard = new System.Windows.Forms.RadioButton();
            this.optQFOS = new System.Windows.Forms.RadioButton();
            this.optChartAnalyser = new System.Windows.Forms.RadioButton();
            this.tabScan = new System.Windows.Forms.TabPage();
            this.grpbxConsumption = new System.Windows.Forms.GroupBox();
            this.grpbxTCOFilter = new System.Windows.Forms.GroupBox();
            this.grpbxTemplOrganisation = new System.Windows.Forms.GroupBox();
            this.grpbxApplyToChart = new System.Windows.Forms.GroupBox();
            this.grpbxTemplOrgDate = new System.Windows.Forms.GroupBox();
            this.grpbxTCOChartType = new System.Windows.Forms.GroupBox();
            this.optNone = new System.Windows.Forms.RadioButton();
            this.optTwoLitres = new System.Windows.Forms.RadioButton();
            this.optFiveLitres = new System.Windows.Forms.RadioButton();
            this.optOneWeek = new System.Windows.Forms.RadioButton();
            this.optSameDay = new System.Windows.Forms.RadioButton();
            this.optShowDialog = new System.Windows.Forms.RadioButton();
            this.optApplyAutomatic = new System.Windows.Forms.RadioButton();
            this.chkPosition1 = new System.Windows.Forms.CheckBox();
            this.chkPosition2 = new System.Windows.Forms.CheckBox();
            this.chkPosition3 = new System.Windows.Forms.CheckBox();
            this.chkPosition4 = new System.Windows.Forms.CheckBox();
            this.chkPosition5 = new System.Windows.Forms.CheckBox();
            this.chkPosition6 = new System.Windows.Forms.CheckBox();
            this.cboTachograph = new System.Windows.Forms.ComboBox();
            this.cboChart = new System.Windows.Forms.ComboBox();
            this.cmdApplyParameters = new System.Windows.Forms.Button();
            this.cmdStandard = new System.Windows.Forms.Button();
            this.lblFilter = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lblTachograph = new System.Windows.Forms.Label();
            this.lblChart = new System.Windows.Forms.Label();

            // The data holders and the two BOMasterData objects are created before any fill call
            // uses them. m_TCOTachoBO feeds the tachograph combo and m_TCOScannerBO feeds the
            // chart combo; they are separate instances.
            m_dsFillCombo = new DataSet();
            m_dsComboFill = new DataSet();
            m_arrTachographIndex = new Hashtable();
            m_arrTachographName = new Hashtable();
            m_arrChart = new Hashtable();
            m_TCOScannerBO = new BOMasterData();
            m_TCOTachoBO = new BOMasterData();

            // OK and Cancel use the ContentNavBar entries of the font and colour tables, matching
            // the navigation bar panel they are added to at the end, while controls inside the tab
            // control use the Content entries.
            cmdOk.BackColor = SystemColors.ActiveBorder;
            cmdOk.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            cmdOk.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // The icon path is a plain concatenation, so GetIconLocation must return a folder path
            // that already ends in a separator: a location of Icons\ gives Icons\OK.ico. The
            // Bitmap constructor reads the file at once, so an absent icon file throws during
            // construction.
            cmdOk.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "OK.ico");
            cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;

            // The two buttons sit side by side: OK spans x 8 to 76 and Cancel starts at 80,
            // leaving a 4-pixel gap. Both are 40 pixels high, which holds the icon aligned at the
            // top and the caption aligned at the bottom.
            cmdOk.Location = new System.Drawing.Point(8, 9);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new System.Drawing.Size(68, 40);
            // Cancel has the lower TabIndex (22 against 25), so keyboard focus reaches Cancel
            // before OK inside the navigation bar.
            cmdOk.TabIndex = 25;
            cmdOk.Text = ResourceHandler.GetValue("Setting.Ok", Globals.GetInstance().Culture);
            cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // cmdOk_Click and cmdCancel_Click are attached now, but the buttons only become
            // visible once they are added to the navigation bar panel at the end of the
            // constructor.
            cmdOk.Click += new System.EventHandler(cmdOk_Click);

            cmdCancel.BackColor = SystemColors.ActiveBorder;
            cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            cmdCancel.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "Cancel.Ico");
            cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;

            cmdCancel.Location = new System.Drawing.Point(80, 9);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(68, 40);
            cmdCancel.TabIndex = 22;
            cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel", Globals.GetInstance().Culture);
            cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            cmdCancel.Click += new System.EventHandler(cmdCancel_Click);

            // Layout is suspended on the containers before their children are added and sized, so
            // the framework does not recompute layout after each of the many property assignments
            // that follow.
            this.tbcTachographSettingsScannerTab.SuspendLayout();
            this.tbcAddNewScannerTab.SuspendLayout();
            this.tabFleetSummary.SuspendLayout();
            this.grpbxListViewFleetSummary.SuspendLayout();
            this.tabDriverOverview.SuspendLayout();
            this.grpbxListViewDriverOverview.SuspendLayout();
            this.tabAddNew.SuspendLayout();
            this.grpbxInfringementWarnings.SuspendLayout();
            this.grpbxPreviousChart.SuspendLayout();
            this.grpbxAddNewDevice.SuspendLayout();
            this.grpbxAssignment.SuspendLayout();
            this.grpbxConsumption.SuspendLayout();
            this.grpbxTCOFilter.SuspendLayout();
            this.grpbxTemplOrganisation.SuspendLayout();
            this.grpbxApplyToChart.SuspendLayout();
            this.grpbxTemplOrgDate.SuspendLayout();
            this.grpbxTCOChartType.SuspendLayout();

            // 
            // tbcTachographSettingsScannerTab
            // 
            this.tbcTachographSettingsScannerTab.Controls.Add(this.tabFleetSummary);
            this.tbcTachographSettingsScannerTab.Controls.Add(this.tabDriverOverview);
            this.tbcTachographSettingsScannerTab.Controls.Add(this.tabAddNew);
            // With the three pages added in the order Fleet Summary, Driver Overview, AddNew, the
            // headers appear in that order; the font and colour set on the tab control apply to
            // the header captions.
            this.tbcTachographSettingsScannerTab.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbcTachographSettingsScannerTab.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // The header ItemSize of 101 by 21 matches the one given to the inner AddNew tab
            // control further down.
            this.tbcTachographSettingsScannerTab.ItemSize = new System.Drawing.Size(101, 21);
            this.tbcTachographSettingsScannerTab.Location = new System.Drawing.Point(10, 6);

            this.tbcTachographSettingsScannerTab.Name = "tachographSettingsScannerTab";
            // Index 0 selects Fleet Summary, the first page added, when the screen first shows.
            this.tbcTachographSettingsScannerTab.SelectedIndex = 0;
            this.tbcTachographSettingsScannerTab.Size = new System.Drawing.Size(845, 545);
            this.tbcTachographSettingsScannerTab.TabIndex = 32;
            this.tbcTachographSettingsScannerTab.Click += new System.EventHandler(this.tbcTachographSettingsScannerTab_Click);

            // 
            // tabFleetSummary
            //
            this.tabFleetSummary.Controls.Add(this.grpbxListViewFleetSummary);
            // Each control builds its own Font from the Content entries of the font name and size
            // tables, converted with Convert.ToString and Convert.ToSingle, measured in points
            // with regular style. Controls therefore hold separate Font objects rather than
            // sharing one.
            this.tabFleetSummary.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabFleetSummary.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.tabFleetSummary.Location = new System.Drawing.Point(4, 25);
            this.tabFleetSummary.Name = "TabPage1";
            this.tabFleetSummary.Size = new System.Drawing.Size(855, 536);
            this.tabFleetSummary.TabIndex = 0;
            // Captions are read from ResourceHandler once, using the culture held in Globals at
            // construction time; changing that culture afterwards does not alter text already
            // assigned here.
            this.tabFleetSummary.Text = ResourceHandler.GetValue("SettingTCO.FleetSummary", Globals.GetInstance().Culture);

            // 
            // grpbxListViewFleetSummary
            //
            this.grpbxListViewFleetSummary.Controls.Add(chkOdometerFS);
            // The Fleet Summary group box holds fourteen check boxes in two columns of seven. The
            // order of these Controls.Add calls does not decide screen position, which comes from
            // each Location, nor keyboard order, which comes from TabIndex.
            this.grpbxListViewFleetSummary.Controls.Add(chkEndLocationFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkDateLastChartFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkNoChartsFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkConsumptionFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkDistanceFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkStartTime);
            this.grpbxListViewFleetSummary.Controls.Add(chkRestingFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkPassiveFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkActiveTimeFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkDrivingTimeFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkSiteFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkDriverCodeFS);
            this.grpbxListViewFleetSummary.Controls.Add(chkDriverNameFS);

            // Every group box on the screen, all twelve of them, gets FlatStyle.Flat.
            this.grpbxListViewFleetSummary.FlatStyle = FlatStyle.Flat;

            this.grpbxListViewFleetSummary.Location = new System.Drawing.Point(16, 16);
            this.grpbxListViewFleetSummary.Name = "grpbxListViewFleetSummary";
            // 550 by 295 leaves room for the right column: its boxes start at x 185, and the
            // widest, chkNoChartsFS at 350 pixels, ends at x 535, inside the 550-pixel width.
            this.grpbxListViewFleetSummary.Size = new System.Drawing.Size(550, 295);
            this.grpbxListViewFleetSummary.TabIndex = 0;
            this.grpbxListViewFleetSummary.TabStop = false;
            this.grpbxListViewFleetSummary.Text = ResourceHandler.GetValue("SettingTCO.ListView", Globals.GetInstance().Culture);
            this.grpbxListViewFleetSummary.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxListViewFleetSummary.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkOdo
            // 
            this.chkOdometerFS.Location = new System.Drawing.Point(185, 134);
            // Right column of the group, x 185, top to bottom: date of last chart (y 31), number
            // of charts (66), consumption (99), end odometer (134), end location (169), distance
            // (204), start time (239). Rows are about 35 pixels apart, and TabIndex runs 8 to 14
            // in that top-to-bottom order.
            this.chkOdometerFS.Name = "chkOdometerFS";
            this.chkOdometerFS.Size = new System.Drawing.Size(248, 24);
            this.chkOdometerFS.TabIndex = 11;
            this.chkOdometerFS.Text = ResourceHandler.GetValue("SettingTCO.EndOdometer", Globals.GetInstance().Culture);
            this.chkOdometerFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkOdometerFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkEndLocation
            //
            this.chkEndLocationFS.Location = new System.Drawing.Point(185, 169);
            this.chkEndLocationFS.Size = new System.Drawing.Size(248, 24);
            this.chkEndLocationFS.Name = "chkEndLocationFS";
            this.chkEndLocationFS.TabIndex = 12;
            this.chkEndLocationFS.Text = ResourceHandler.GetValue("SettingTCO.EndLocation", Globals.GetInstance().Culture);
            this.chkEndLocationFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkEndLocationFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDateLastChartFS
            //
            this.chkDateLastChartFS.Location = new System.Drawing.Point(185, 31);
            this.chkDateLastChartFS.Name = "chkDateLastChartFS";
            this.chkDateLastChartFS.Size = new System.Drawing.Size(248, 24);
            this.chkDateLastChartFS.TabIndex = 8;
            this.chkDateLastChartFS.Text = ResourceHandler.GetValue("SettingTCO.DateOfLastChart", Globals.GetInstance().Culture);
            this.chkDateLastChartFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDateLastChartFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkNoChartsFS
            //
            this.chkNoChartsFS.Location = new System.Drawing.Point(185, 66);
            this.chkNoChartsFS.Name = "chkNoChartsFS";
            this.chkNoChartsFS.Size = new System.Drawing.Size(350, 24);
            this.chkNoChartsFS.TabIndex = 9;
            this.chkNoChartsFS.Text = ResourceHandler.GetValue("SettingTCO.NumberOfCharts", Globals.GetInstance().Culture);
            this.chkNoChartsFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkNoChartsFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkConsumptionFS
            //
            this.chkConsumptionFS.Name = "chkConsumptionFS";
            this.chkConsumptionFS.TabIndex = 10;
            this.chkConsumptionFS.Location = new System.Drawing.Point(185, 99);
            this.chkConsumptionFS.Size = new System.Drawing.Size(145, 24);
            this.chkConsumptionFS.Text = ResourceHandler.GetValue("SettingTCO.Consumption", Globals.GetInstance().Culture);
            this.chkConsumptionFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkConsumptionFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDistanceFS
            //
            this.chkDistanceFS.Location = new System.Drawing.Point(185, 204);
            // No Size is set here, nor on chkRestingFS, chkDrivingTimeFS and chkSiteFS, so these
            // keep the default CheckBox size of 104 by 24 pixels. AutoSize is not turned on, so a
            // longer localized caption does not widen the box.
            this.chkDistanceFS.Name = "chkDistanceFS";
            this.chkDistanceFS.TabIndex = 13;
            this.chkDistanceFS.Text = ResourceHandler.GetValue("SettingTCO.Distance", Globals.GetInstance().Culture);
            this.chkDistanceFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDistanceFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkStartTime
            //
            this.chkStartTime.Location = new System.Drawing.Point(185, 239);
            this.chkStartTime.Name = "chkStartTime";
            this.chkStartTime.TabIndex = 14;
            this.chkStartTime.Size = new System.Drawing.Size(200, 24);
            this.chkStartTime.Text = ResourceHandler.GetValue("SettingTCO.StartTime", Globals.GetInstance().Culture);
            this.chkStartTime.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkStartTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkResting
            //
            this.chkRestingFS.Location = new System.Drawing.Point(25, 236);
            // Left column, x 25, top to bottom: driver name (y 32), driver code (66), chkSiteFS
            // (100), driving (134), active (168), passive (202), resting (236). TabIndex runs 0 to
            // 6 down this column and resumes at 8 in the right column, so Tab moves down the left
            // side first; 7 is not used in this group.
            this.chkRestingFS.Name = "chkRestingFS";
            this.chkRestingFS.TabIndex = 6;
            this.chkRestingFS.Text = ResourceHandler.GetValue("SettingTCO.RestingTime", Globals.GetInstance().Culture);
            this.chkRestingFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkRestingFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPassive
            //
            this.chkPassiveFS.Location = new System.Drawing.Point(25, 202);
            this.chkPassiveFS.Name = "chkPassiveFS";
            this.chkPassiveFS.Size = new System.Drawing.Size(142, 24);
            this.chkPassiveFS.TabIndex = 5;
            this.chkPassiveFS.Text = ResourceHandler.GetValue("SettingTCO.PassiveTime", Globals.GetInstance().Culture);
            this.chkPassiveFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPassiveFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkActiveTime
            //
            this.chkActiveTimeFS.Location = new System.Drawing.Point(25, 168);
            this.chkActiveTimeFS.Name = "chkActiveTimeFS";
            this.chkActiveTimeFS.Size = new System.Drawing.Size(152, 24);
            this.chkActiveTimeFS.TabIndex = 4;
            this.chkActiveTimeFS.Text = ResourceHandler.GetValue("SettingTCO.ActiveTime", Globals.GetInstance().Culture);
            this.chkActiveTimeFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkActiveTimeFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDrivingTime
            //
            this.chkDrivingTimeFS.Location = new System.Drawing.Point(25, 134);
            this.chkDrivingTimeFS.Name = "chkDrivingTimeFS";
            this.chkDrivingTimeFS.TabIndex = 3;
            this.chkDrivingTimeFS.Text = ResourceHandler.GetValue("SettingTCO.DrivingTime", Globals.GetInstance().Culture);
            this.chkDrivingTimeFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDrivingTimeFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkSite
            //
            this.chkSiteFS.Location = new System.Drawing.Point(25, 100);
            this.chkSiteFS.Name = "chkSiteFS";
            this.chkSiteFS.TabIndex = 2;
            // The caption of chkSiteFS comes from the SettingTCO.Shift resource key, so it shows
            // whatever that key holds in the current culture.
            this.chkSiteFS.Text = ResourceHandler.GetValue("SettingTCO.Shift", Globals.GetInstance().Culture);
            this.chkSiteFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkSiteFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDriverCode
            //
            this.chkDriverCodeFS.Location = new System.Drawing.Point(25, 66);
            this.chkDriverCodeFS.Name = "chkDriverCodeFS";
            this.chkDriverCodeFS.TabIndex = 1;
            this.chkDriverCodeFS.Size = new System.Drawing.Size(150, 24);
            this.chkDriverCodeFS.Text = ResourceHandler.GetValue("SettingTCO.DriverCode", Globals.GetInstance().Culture);
            this.chkDriverCodeFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDriverCodeFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDriverName
            //
            this.chkDriverNameFS.Location = new System.Drawing.Point(25, 32);
            this.chkDriverNameFS.Name = "chkDriverNameFS";
            this.chkDriverNameFS.TabIndex = 0;
            this.chkDriverNameFS.Size = new System.Drawing.Size(150, 24);
            this.chkDriverNameFS.Text = ResourceHandler.GetValue("SettingTCO.DriverName", Globals.GetInstance().Culture);
            this.chkDriverNameFS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDriverNameFS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            // 
            //tabDriverOverview
            //
            this.tabDriverOverview.Controls.Add(this.grpbxListViewDriverOverview);
            // The Driver Overview page has the same geometry as the Fleet Summary page and holds
            // only the Driver Overview group box.
            this.tabDriverOverview.Location = new System.Drawing.Point(4, 25);
            this.tabDriverOverview.Name = "tabDriverOverview";
            this.tabDriverOverview.Size = new System.Drawing.Size(855, 536);
            this.tabDriverOverview.TabIndex = 1;
            this.tabDriverOverview.Text = ResourceHandler.GetValue("SettingTCO.DriverOverview", Globals.GetInstance().Culture);
            //for removing unwanted tabs
            this.tabDriverOverview.Visible = false;
            this.tabDriverOverview.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabDriverOverview.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            // 
            // grpbxListViewDriverOverview
            //
            this.grpbxListViewDriverOverview.Controls.Add(this.chkActiveTime);
            // Fourteen check boxes go into the Driver Overview group box; one of them,
            // chkReadDistanceDO, is hidden further down.
            this.grpbxListViewDriverOverview.Controls.Add(this.chkDrivingTime);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkConsumption);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkReadDistanceDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkEnteredDistanceDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkDistanceDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkDAPDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkRestingDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkPassiveDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkShiftDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkFinishTimeDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkStartingTimeDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkDriverCodeDO);
            this.grpbxListViewDriverOverview.Controls.Add(this.chkDriverNameDO);

            this.grpbxListViewDriverOverview.FlatStyle = FlatStyle.Flat;

            this.grpbxListViewDriverOverview.Location = new System.Drawing.Point(16, 17);
            this.grpbxListViewDriverOverview.Name = "grpbxListViewDriverOverview";
            // At 360 pixels wide the group fits the right column starting at x 185: the widest box
            // there, chkEnteredDistanceDO at 159 pixels, ends at x 344.
            this.grpbxListViewDriverOverview.Size = new System.Drawing.Size(360, 295);
            this.grpbxListViewDriverOverview.TabIndex = 1;
            this.grpbxListViewDriverOverview.TabStop = false;
            this.grpbxListViewDriverOverview.Text = ResourceHandler.GetValue("SettingTCO.DOListView", Globals.GetInstance().Culture);

            //
            // chkActiveTimeDO
            //
            this.chkActiveTime.Location = new System.Drawing.Point(23, 244);
            // Left column, x 23, top to bottom: chkDriverNameDO (y 34), driver code (69), starting
            // time (104), finish time (139), shift (175), driving time (209), active time (244).
            // TabIndex runs 1 to 7 in that order, and the right column continues from 8.
            this.chkActiveTime.Name = "chkActiveTime";
            this.chkActiveTime.Size = new System.Drawing.Size(131, 24);
            this.chkActiveTime.TabIndex = 7;
            this.chkActiveTime.Text = ResourceHandler.GetValue("SettingTCO.DOActiveTime", Globals.GetInstance().Culture);
            this.chkActiveTime.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkActiveTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDrivingTime
            //
            this.chkDrivingTime.Location = new System.Drawing.Point(23, 209);
            this.chkDrivingTime.Name = "chkDrivingTime";
            this.chkDrivingTime.Size = new System.Drawing.Size(144, 24);
            this.chkDrivingTime.TabIndex = 6;
            this.chkDrivingTime.Text = ResourceHandler.GetValue("SettingTCO.DODrivingTime", Globals.GetInstance().Culture);
            this.chkDrivingTime.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDrivingTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkConsumption
            //
            this.chkConsumption.Location = new System.Drawing.Point(185, 175);
            this.chkConsumption.Name = "chkConsumption";
            this.chkConsumption.Size = new System.Drawing.Size(155, 24);
            this.chkConsumption.TabIndex = 12;
            this.chkConsumption.Text = ResourceHandler.GetValue("SettingTCO.DOConsumption", Globals.GetInstance().Culture);
            this.chkConsumption.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkConsumption.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkReadDistanceDO
            //
            this.chkReadDistanceDO.Location = new System.Drawing.Point(185, 211);
            this.chkReadDistanceDO.Name = "chkReadDistanceDO";
            this.chkReadDistanceDO.Size = new System.Drawing.Size(158, 24);
            this.chkReadDistanceDO.TabIndex = 13;
            // Hidden but still added to the group box, so it keeps its TabIndex and its place in
            // the Controls collection; while Visible is false it can be neither seen nor focused.
            // It is given no caption.
            this.chkReadDistanceDO.Visible = false;
            this.chkReadDistanceDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkReadDistanceDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkEnteredDistanceDO
            //
            this.chkEnteredDistanceDO.Location = new System.Drawing.Point(185, 175);
            this.chkEnteredDistanceDO.Name = "chkEnteredDistanceDO";
            this.chkEnteredDistanceDO.Size = new System.Drawing.Size(159, 24);
            this.chkEnteredDistanceDO.TabIndex = 12;
            this.chkEnteredDistanceDO.Text = ResourceHandler.GetValue("SettingTCO.DOEnteredDisteance", Globals.GetInstance().Culture);
            this.chkEnteredDistanceDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkEnteredDistanceDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDistanceDO
            //
            this.chkDistanceDO.Location = new System.Drawing.Point(185, 139);
            this.chkDistanceDO.Name = "chkDistanceDO";
            this.chkDistanceDO.Size = new System.Drawing.Size(152, 24);
            this.chkDistanceDO.TabIndex = 11;
            this.chkDistanceDO.Text = ResourceHandler.GetValue("SettingTCO.DODistance", Globals.GetInstance().Culture);
            this.chkDistanceDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDistanceDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDAPDO
            //
            this.chkDAPDO.Location = new System.Drawing.Point(185, 103);
            this.chkDAPDO.Name = "chkDAPDO";
            this.chkDAPDO.Size = new System.Drawing.Size(155, 24);
            this.chkDAPDO.TabIndex = 10;

            // The current settings are read through BOSettings into a table that starts as null
            // and comes back through the ref parameter. That table then replaces the Settings held
            // in Globals wholesale, before this box's caption is looked up, so code run later in
            // the constructor, LoadParameters included, finds the freshly read table there.
            Hashtable hsttblSettings = null;
            BOSettings boSetting = new BOSettings();
            int result = boSetting.GetCurrentSettings(ref hsttblSettings);
            Globals.GetInstance().Settings = hsttblSettings;
            // This caption uses the DriverOverview.DAPAbbr key, from a different resource group
            // than its neighbours, which all use SettingTCO keys.
            this.chkDAPDO.Text = ResourceHandler.GetValue("DriverOverview.DAPAbbr", Globals.GetInstance().Culture);
            this.chkDAPDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDAPDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkRestingTime
            //
            this.chkRestingDO.Location = new System.Drawing.Point(185, 67);
            this.chkRestingDO.Name = "chkRestingDO";
            this.chkRestingDO.Size = new System.Drawing.Size(152, 24);
            this.chkRestingDO.TabIndex = 9;
            this.chkRestingDO.Text = ResourceHandler.GetValue("SettingTCO.DORestingTime", Globals.GetInstance().Culture);
            this.chkRestingDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkRestingDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPassiveTime
            //
            this.chkPassiveDO.Location = new System.Drawing.Point(185, 31);
            this.chkPassiveDO.Name = "chkPassiveDO";
            this.chkPassiveDO.Size = new System.Drawing.Size(148, 24);
            this.chkPassiveDO.TabIndex = 8;
            this.chkPassiveDO.Text = ResourceHandler.GetValue("SettingTCO.DOPassiveTime", Globals.GetInstance().Culture);
            this.chkPassiveDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPassiveDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkShift
            //
            this.chkShiftDO.Location = new System.Drawing.Point(23, 175);
            this.chkShiftDO.Name = "chkShiftDO";
            this.chkShiftDO.Size = new System.Drawing.Size(136, 24);
            this.chkShiftDO.TabIndex = 5;
            this.chkShiftDO.Text = ResourceHandler.GetValue("SettingTCO.DOShift", Globals.GetInstance().Culture);
            this.chkShiftDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkShiftDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkFinishTime
            //
            this.chkFinishTimeDO.Location = new System.Drawing.Point(23, 139);
            this.chkFinishTimeDO.Name = "chkFinishTimeDO";
            this.chkFinishTimeDO.Size = new System.Drawing.Size(139, 24);
            this.chkFinishTimeDO.TabIndex = 4;
            this.chkFinishTimeDO.Text = ResourceHandler.GetValue("SettingTCO.DOFinishTime", Globals.GetInstance().Culture);
            this.chkFinishTimeDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkFinishTimeDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkStartingTime
            //
            this.chkStartingTimeDO.Location = new System.Drawing.Point(23, 104);
            this.chkStartingTimeDO.Name = "chkStartingTimeDO";
            this.chkStartingTimeDO.Size = new System.Drawing.Size(135, 24);
            this.chkStartingTimeDO.TabIndex = 3;
            this.chkStartingTimeDO.Text = ResourceHandler.GetValue("SettingTCO.DOStartingTime", Globals.GetInstance().Culture);
            this.chkStartingTimeDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkStartingTimeDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDriverCodeDO
            //
            this.chkDriverCodeDO.Location = new System.Drawing.Point(23, 69);
            this.chkDriverCodeDO.Name = "chkDriverCodeDO";
            this.chkDriverCodeDO.Size = new System.Drawing.Size(134, 24);
            this.chkDriverCodeDO.TabIndex = 2;
            this.chkDriverCodeDO.Text = ResourceHandler.GetValue("SettingTCO.DODriverCode", Globals.GetInstance().Culture);
            this.chkDriverCodeDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDriverCodeDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDriverNameDO
            //
            this.chkDriverNameDO.Location = new System.Drawing.Point(23, 34);
            this.chkDriverNameDO.Name = "chkDriverNameDO";
            this.chkDriverNameDO.Size = new System.Drawing.Size(135, 24);
            this.chkDriverNameDO.TabIndex = 1;
            // The caption here is taken from the SettingTCO.Date key, while the control's name and
            // the m_bDriverNameDO field use the driver-name wording.
            this.chkDriverNameDO.Text = ResourceHandler.GetValue("SettingTCO.Date", Globals.GetInstance().Culture);
            this.chkDriverNameDO.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDriverNameDO.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            //tabAddNew
            //
            this.tabAddNew.Controls.Add(this.tbcAddNewScannerTab);
            // Apart from the inner tab control, the AddNew page holds no controls of its own; the
            // inner control carries the General, Manual and, conditionally, Scan pages.
            this.tabAddNew.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabAddNew.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.tabAddNew.Location = new System.Drawing.Point(4, 25);
            this.tabAddNew.Name = "tabAddNew";
            this.tabAddNew.Size = new System.Drawing.Size(855, 536);
            this.tabAddNew.TabIndex = 3;
            this.tabAddNew.Text = ResourceHandler.GetValue("SettingTCOAddNew", Globals.GetInstance().Culture);
            //for removing unwanted tabs
            this.tabAddNew.Visible = false;

            // 
            // tbcAddNewScannerTab
            //
            this.tbcAddNewScannerTab.Controls.Add(this.tabGeneral);
            this.tbcAddNewScannerTab.Controls.Add(this.tabManual);
            // The Scan page is added only when either scanner flag in Globals is true; with both
            // false the inner tab control has just General and Manual. tabScan and all its
            // children are still built below, and both combo boxes still query their business
            // objects, but this constructor places the page in no other container.
            if (Globals.GetInstance().ScannerFlag == true || Globals.GetInstance().ScannerFlagP == true)
                this.tbcAddNewScannerTab.Controls.Add(this.tabScan);
            this.tbcAddNewScannerTab.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbcAddNewScannerTab.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.tbcAddNewScannerTab.ItemSize = new System.Drawing.Size(101, 21);
            this.tbcAddNewScannerTab.Location = new System.Drawing.Point(15, 10);
            this.tbcAddNewScannerTab.Name = "AddNewScannerTab";
            this.tbcAddNewScannerTab.SelectedIndex = 0;
            this.tbcAddNewScannerTab.Size = new System.Drawing.Size(815, 505);
            this.tbcAddNewScannerTab.TabIndex = 33;
            // The inner tab control has its own click handler, tbcAddNewScannerTab_Click, separate
            // from the outer tab control's handler.
            this.tbcAddNewScannerTab.Click += new System.EventHandler(this.tbcAddNewScannerTab_Click);

            // 
            // tabGeneral
            //
            this.tabGeneral.Controls.Add(this.grpbxInfringementWarnings);
            // The General page receives its group boxes, the chart-overlap check box and up-down,
            // and the three minute labels. lblMinutesOver and lblMinutesShort are added here first
            // and again into grpbxInfringementWarnings below; a WinForms control has a single
            // parent, so the second Add moves them into the group box, and their locations are
            // read relative to it.
            this.tabGeneral.Controls.Add(this.lstAdjustChartOverlap);
            this.tabGeneral.Controls.Add(this.chkAdjustChartOverlap);
            this.tabGeneral.Controls.Add(this.grpbxPreviousChart);
            this.tabGeneral.Controls.Add(this.grpbxAssignment);
            this.tabGeneral.Controls.Add(this.lblMinutes);
            this.tabGeneral.Controls.Add(this.lblMinutesOver);
            this.tabGeneral.Controls.Add(this.lblMinutesShort);

            this.tabGeneral.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.tabGeneral.Location = new System.Drawing.Point(4, 30);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(815, 500);
            this.tabGeneral.TabIndex = 3;
            this.tabGeneral.Text = ResourceHandler.GetValue("SettingTCOGeneral", Globals.GetInstance().Culture);
            //for removing unwanted tabs
            this.tabGeneral.Visible = false;

            // 
            // tabManual
            //
            this.tabManual.Controls.Add(this.grpbxAddNewDevice);

            // The Manual page holds only the group box with the three scanner-type radio buttons.
            this.tabManual.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabManual.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.tabManual.Location = new System.Drawing.Point(4, 30);
            this.tabManual.Name = "tabManual";
            this.tabManual.Size = new System.Drawing.Size(815, 500);
            this.tabManual.TabIndex = 3;
            this.tabManual.Text = ResourceHandler.GetValue("SettingTCOManual", Globals.GetInstance().Culture);

            //for removing unwanted tabs
            this.tabManual.Visible = false;
            //
            // grpbxInfringementWarnings
            //
            this.grpbxInfringementWarnings.Controls.Add(this.lstDrivingWarning);
            // These adds must stay after the tabGeneral adds above: the last Add decides the
            // parent, so reversing the order would leave the two minute labels on the General page
            // at coordinates meant for the inside of this group. Inside it, lblMinutesShort at
            // (278, 54) sits just right of lstBreakWarning, which spans x 231 to 279, and
            // lblMinutesOver at (278, 90) does the same for lstDrivingWarning.
            this.grpbxInfringementWarnings.Controls.Add(this.lstBreakWarning);
            this.grpbxInfringementWarnings.Controls.Add(this.chkPopupMessages);
            this.grpbxInfringementWarnings.Controls.Add(this.chkHighLightWarnings);
            this.grpbxInfringementWarnings.Controls.Add(this.chkDailyDriverWarning);
            this.grpbxInfringementWarnings.Controls.Add(this.chkDrivingWarning);
            this.grpbxInfringementWarnings.Controls.Add(this.chkBreakWarning);
            this.grpbxInfringementWarnings.Controls.Add(this.chkInfringementWarnings);
            this.grpbxInfringementWarnings.Controls.Add(this.lblMinutesOver);
            this.grpbxInfringementWarnings.Controls.Add(this.lblMinutesShort);

            this.grpbxInfringementWarnings.FlatStyle = FlatStyle.Flat;

            // Starts at x 415 on the General page, to the right of the Assignment and Previous
            // Chart groups; both of those start at x 16 and are 385 wide, so they end at x 401.
            this.grpbxInfringementWarnings.Location = new System.Drawing.Point(415, 62);
            this.grpbxInfringementWarnings.Name = "grpbxInfringementWarnings";
            this.grpbxInfringementWarnings.Size = new System.Drawing.Size(380, 246);
            this.grpbxInfringementWarnings.TabIndex = 8;
            this.grpbxInfringementWarnings.TabStop = false;
            this.grpbxInfringementWarnings.Text = ResourceHandler.GetValue("SettingTCO.ANInfringementWarnings", Globals.GetInstance().Culture);
            this.grpbxInfringementWarnings.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxInfringementWarnings.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lblMinutesOver
            // 
            this.lblMinutesOver.BackColor = System.Drawing.SystemColors.Control;
            // Only Height is set, not Width, so the label keeps the default Label width; 38 pixels
            // leaves room for a caption that wraps to two lines.
            this.lblMinutesOver.Height = 38;
            this.lblMinutesOver.Location = new System.Drawing.Point(278, 90);
            this.lblMinutesOver.Name = "lblMinutesOver";
            this.lblMinutesOver.TabIndex = 23;
            this.lblMinutesOver.Text = ResourceHandler.GetValue("SettingTCO.ANMinutesOver", Globals.GetInstance().Culture);
            this.lblMinutesOver.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMinutesOver.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lstDrivingWarning
            //
            this.lstDrivingWarning.Location = new System.Drawing.Point(231, 90);
            this.lstDrivingWarning.Name = "lstDrivingWarning";
            this.lstDrivingWarning.Size = new System.Drawing.Size(48, 38);
            this.lstDrivingWarning.TabIndex = 5;
            // Leave fires when focus moves away from the up-down, for example when the user types
            // a value and then clicks elsewhere. Assigning Value from code does not raise it.
            this.lstDrivingWarning.Leave += new System.EventHandler(this.lstDrivingWarning_Leave);
            // The four-int Decimal constructor takes the low, middle and high 32 bits plus a flags
            // word, so {99, 0, 0, 0} is the whole number 99 with scale 0 and positive sign, and
            // {1, 0, 0, 0} is 1. Setting Maximum before Minimum keeps Minimum at or below Maximum
            // throughout.
            this.lstDrivingWarning.Maximum = new Decimal(new int[] {99, 0, 0, 0});
            // Raising Minimum to 1 also lifts the control's Value from its initial 0 to 1, so the
            // box shows 1 until a value is assigned. Typed entries outside 1 to 99 are brought
            // back into that range.
            this.lstDrivingWarning.Minimum = new Decimal(new int[] {1, 0, 0, 0});

            //
            // lblMinutesShort
            //
            this.lblMinutesShort.BackColor = System.Drawing.SystemColors.Control;
            // Level with lstBreakWarning at y 54, just as lblMinutesOver is level with
            // lstDrivingWarning at y 90; like that label it sets only Height and keeps the default
            // width.
            this.lblMinutesShort.Location = new System.Drawing.Point(278, 54);
            this.lblMinutesShort.Height = 38;
            this.lblMinutesShort.Name = "lblMinutes";
            this.lblMinutesShort.Text = ResourceHandler.GetValue("SettingTCO.ANMinutesShort", Globals.GetInstance().Culture);
            this.lblMinutesShort.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMinutesShort.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lstBreakWarning
            //
            this.lstBreakWarning.Location = new System.Drawing.Point(231, 54);
            // lstBreakWarning asks for 22 pixels of height where lstDrivingWarning asks for 38. A
            // NumericUpDown derives its height from its font, so the drawn heights need not match
            // these requests.
            this.lstBreakWarning.Name = "lstBreakWarning";
            this.lstBreakWarning.Size = new System.Drawing.Size(48, 22);
            this.lstBreakWarning.TabIndex = 3;
            this.lstBreakWarning.Leave += new System.EventHandler(this.lstBreakWarning_Leave);
            this.lstBreakWarning.Maximum = new Decimal(new int[] {99, 0, 0, 0});
            this.lstBreakWarning.Minimum = new Decimal(new int[] {1, 0, 0, 0});

            //
            // chkPopupMessages
            //
            this.chkPopupMessages.Location = new System.Drawing.Point(56, 186);
            // Rows inside the infringement group, top to bottom: master box at y 26, break warning
            // 47, driving warning 83, daily driving 124, highlight 155, pop-up messages 186. The
            // dependent boxes sit at x 56, indented from the master at x 33. TabIndex alternates
            // box and up-down for the first two rows (1 master, 2 break, 3 its up-down, 4 driving,
            // 5 its up-down), then 6, 7 and 8 for the rest.
            this.chkPopupMessages.Name = "chkPopupMessages";
            this.chkPopupMessages.Size = new System.Drawing.Size(265, 24);
            this.chkPopupMessages.TabIndex = 8;
            this.chkPopupMessages.Text = ResourceHandler.GetValue("SettingTCO.ANPopupMessage", Globals.GetInstance().Culture);
            this.chkPopupMessages.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPopupMessages.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkHighLightWarnings
            //
            this.chkHighLightWarnings.Location = new System.Drawing.Point(56, 155);
            this.chkHighLightWarnings.Name = "chkHighLightWarnings";
            this.chkHighLightWarnings.Size = new System.Drawing.Size(240, 24);
            this.chkHighLightWarnings.TabIndex = 7;
            this.chkHighLightWarnings.Text = ResourceHandler.GetValue("SettingTCO.ANHighlightWarning", Globals.GetInstance().Culture);
            this.chkHighLightWarnings.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkHighLightWarnings.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDailyDriverWarning
            //
            this.chkDailyDriverWarning.Location = new System.Drawing.Point(56, 124);
            this.chkDailyDriverWarning.Name = "chkDailyDriverWarning";
            this.chkDailyDriverWarning.Size = new System.Drawing.Size(240, 24);
            this.chkDailyDriverWarning.TabIndex = 6;
            this.chkDailyDriverWarning.Text = ResourceHandler.GetValue("SettingTCO.ANDailyDriverWarning", Globals.GetInstance().Culture);
            this.chkDailyDriverWarning.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDailyDriverWarning.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            // Click, not CheckedChanged, is wired here and on the break, driving and master boxes.
            // Assigning Checked from code does not raise Click, so these handlers respond when the
            // user toggles a box but not when a value is set programmatically.
            this.chkDailyDriverWarning.Click += new System.EventHandler(this.chkDailyDriverWarning_click);

            //
            // chkDrivingWarning
            //
            this.chkDrivingWarning.Location = new System.Drawing.Point(56, 83);
            this.chkDrivingWarning.Name = "chkDrivingWarning";
            this.chkDrivingWarning.Size = new System.Drawing.Size(190, 38);
            this.chkDrivingWarning.TabIndex = 4;
            this.chkDrivingWarning.Text = ResourceHandler.GetValue("SettingTCO.ANDriverWarning", Globals.GetInstance().Culture);
            this.chkDrivingWarning.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDrivingWarning.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.chkDrivingWarning.Click += new System.EventHandler(this.chkDrivingWarning_click);

            //
            // chkBreakWarning
            //
            this.chkBreakWarning.Location = new System.Drawing.Point(56, 47);
            this.chkBreakWarning.Name = "chkBreakWarning";
            this.chkBreakWarning.Size = new System.Drawing.Size(180, 38);
            this.chkBreakWarning.TabIndex = 2;
            this.chkBreakWarning.Text = ResourceHandler.GetValue("SettingTCO.ANBreakWarnings", Globals.GetInstance().Culture);
            this.chkBreakWarning.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkBreakWarning.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.chkBreakWarning.Click += new System.EventHandler(this.chkBreakWarning_click);

            //
            // chkInfringementWarnings
            //
            this.chkInfringementWarnings.Location = new System.Drawing.Point(33, 26);
            // The master check box reuses the group's caption key,
            // SettingTCO.ANInfringementWarnings, so the group title and this box show the same
            // text.
            this.chkInfringementWarnings.Name = "chkInfringementWarnings";
            this.chkInfringementWarnings.Size = new System.Drawing.Size(190, 24);
            this.chkInfringementWarnings.TabIndex = 1;
            this.chkInfringementWarnings.Text = ResourceHandler.GetValue("SettingTCO.ANInfringementWarnings", Globals.GetInstance().Culture);
            this.chkInfringementWarnings.Click += new System.EventHandler(this.chkInfringementWarnings_click);
            this.chkInfringementWarnings.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkInfringementWarnings.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lblMinutes
            //

            this.lblMinutes.BackColor = System.Drawing.SystemColors.Control;
            // lblMinutes sits on the General page itself, not in a group box, just right of
            // lstAdjustChartOverlap: the up-down spans x 703 to 743 and the label begins at x 747.
            this.lblMinutes.Location = new System.Drawing.Point(747, 30);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Size = new System.Drawing.Size(85, 38);
            this.lblMinutes.TabIndex = 23;
            this.lblMinutes.Text = ResourceHandler.GetValue("SettingTCO.ANMinutes", Globals.GetInstance().Culture);
            this.lblMinutes.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMinutes.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lstAdjustChartOverlap
            //
            this.lstAdjustChartOverlap.Location = new System.Drawing.Point(703, 29);
            this.lstAdjustChartOverlap.Name = "lstAdjustChartOverlap";
            this.lstAdjustChartOverlap.Size = new System.Drawing.Size(40, 22);
            this.lstAdjustChartOverlap.TabIndex = 7;
            // Same 1 to 99 range and Leave handling as the two warning up-downs; raising Minimum
            // likewise lifts its starting Value from 0 to 1.
            this.lstAdjustChartOverlap.Leave += new System.EventHandler(this.lstAdjustChartOverlap_Leave);
            this.lstAdjustChartOverlap.Maximum = new Decimal(new int[] {99, 0, 0, 0});
            this.lstAdjustChartOverlap.Minimum = new Decimal(new int[] {1, 0, 0, 0});

            //
            // chkAdjustChartOverlap
            //
            this.chkAdjustChartOverlap.Location = new System.Drawing.Point(415, 19);
            // Starts at x 415, the same left edge as the infringement group below it at y 62, so
            // the two line up on the right half of the General page.
            this.chkAdjustChartOverlap.Name = "chkAdjustChartOverlap";
            this.chkAdjustChartOverlap.Size = new System.Drawing.Size(308, 38);
            this.chkAdjustChartOverlap.TabIndex = 6;
            this.chkAdjustChartOverlap.Text = ResourceHandler.GetValue("SettingTCO.ANAdjustChatOverlap", Globals.GetInstance().Culture);
            this.chkAdjustChartOverlap.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkAdjustChartOverlap.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lblHeading
            //
            this.lblHeading.Location = new System.Drawing.Point(16, 410);
            this.lblHeading.Size = new System.Drawing.Size(400, 200);
            this.lblHeading.Text = ResourceHandler.GetValue("SettingTCO.Heading", Globals.GetInstance().Culture);
            this.lblHeading.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblHeading.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // grpbxPreviousChart
            //
            this.grpbxPreviousChart.Controls.Add(this.chkOdometer);
            this.grpbxPreviousChart.Controls.Add(this.chkLocation);

            this.grpbxPreviousChart.FlatStyle = FlatStyle.Flat;

            // Placed below the Assignment group, which starts at y 16 and is 264 high, ending at y
            // 280; at y 298 this group leaves an 18-pixel gap. Both share x 16 and width 385.
            this.grpbxPreviousChart.Location = new System.Drawing.Point(16, 298);
            this.grpbxPreviousChart.Name = "grpbxPreviousChart";
            this.grpbxPreviousChart.Size = new System.Drawing.Size(385, 114);
            this.grpbxPreviousChart.TabIndex = 5;
            this.grpbxPreviousChart.TabStop = false;
            this.grpbxPreviousChart.Text = ResourceHandler.GetValue("SettingTCO.ANTakeFromPreviousChart", Globals.GetInstance().Culture);
            this.grpbxPreviousChart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxPreviousChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkOdometer
            //
            this.chkOdometer.Location = new System.Drawing.Point(26, 54);
            // Inside the group the location box is on top (y 27, TabIndex 1) and the odometer box
            // below (y 54, TabIndex 2), so screen order and keyboard order agree.
            this.chkOdometer.Name = "chkOdometer";
            this.chkOdometer.Size = new System.Drawing.Size(185, 24);
            this.chkOdometer.TabIndex = 2;
            this.chkOdometer.Text = ResourceHandler.GetValue("SettingTCO.ANTakeFromPreviousChartO", Globals.GetInstance().Culture);
            this.chkOdometer.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkOdometer.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkLocation
            //
            this.chkLocation.Location = new System.Drawing.Point(27, 27);
            this.chkLocation.Name = "chkLocation";
            this.chkLocation.Size = new System.Drawing.Size(136, 24);
            this.chkLocation.TabIndex = 1;
            this.chkLocation.Text = ResourceHandler.GetValue("SettingTCO.ANTakeFromPreviousChartL", Globals.GetInstance().Culture);
            this.chkLocation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkLocation.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // grpbxAddNewDevice
            //
            this.grpbxAddNewDevice.Controls.Add(this.optKeyboard);
            // The three radio buttons share this group box as their parent, which makes them one
            // exclusive set: checking one unchecks the others. Top to bottom they sit at y 32
            // (chart analyser), 58 (keyboard) and 84 (QFOS), matching TabIndex 1, 2 and 3; the
            // keyboard option is the one checked by default.
            this.grpbxAddNewDevice.Controls.Add(this.optQFOS);
            this.grpbxAddNewDevice.Controls.Add(this.optChartAnalyser);

            this.grpbxAddNewDevice.FlatStyle = FlatStyle.Flat;

            this.grpbxAddNewDevice.Location = new System.Drawing.Point(40, 20);
            this.grpbxAddNewDevice.Name = "grpbxAddNewDevice";
            this.grpbxAddNewDevice.Size = new System.Drawing.Size(384, 130);
            this.grpbxAddNewDevice.TabIndex = 0;
            this.grpbxAddNewDevice.TabStop = false;
            this.grpbxAddNewDevice.Text = ResourceHandler.GetValue("SettingTCO.ANAddNewDevice", Globals.GetInstance().Culture);
            this.grpbxAddNewDevice.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxAddNewDevice.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optKeyboard
            //
            this.optKeyboard.Checked = true;
            this.optKeyboard.Location = new System.Drawing.Point(45, 58);
            this.optKeyboard.Name = "optKeyboard";
            this.optKeyboard.Size = new System.Drawing.Size(150, 24);
            this.optKeyboard.TabIndex = 2;
            this.optKeyboard.Text = ResourceHandler.GetValue("SettingTCO.ANKeyBoardScanner", Globals.GetInstance().Culture);
            this.optKeyboard.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optKeyboard.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optQFOS
            //
            this.optQFOS.Checked = false;
            this.optQFOS.Location = new System.Drawing.Point(45, 84);
            this.optQFOS.Name = "optQFOS";
            this.optQFOS.Size = new System.Drawing.Size(250, 24);
            this.optQFOS.TabIndex = 3;
            this.optQFOS.Text = ResourceHandler.GetValue("SettingTCO.QFOSScanner", Globals.GetInstance().Culture);
            this.optQFOS.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optQFOS.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optChartAnalyser
            //
            this.optChartAnalyser.Checked = false;
            this.optChartAnalyser.Location = new System.Drawing.Point(45, 32);
            this.optChartAnalyser.Name = "optChartAnalyser";
            this.optChartAnalyser.Size = new System.Drawing.Size(200, 24);
            this.optChartAnalyser.TabIndex = 1;
            this.optChartAnalyser.Text = ResourceHandler.GetValue("SettingTCO.ANChartAnalyserScanner", Globals.GetInstance().Culture);
            this.optChartAnalyser.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optChartAnalyser.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // grpbxAssignment
            //
            this.grpbxAssignment.Controls.Add(this.chkOnlySelectedSiteAN);
            // Nine check boxes go into the Assignment group: eight in a left column and
            // chkOnlySelectedSiteAN on the right.
            this.grpbxAssignment.Controls.Add(this.chkPortOperationsAN);
            this.grpbxAssignment.Controls.Add(this.chkDoubleManningAN);
            this.grpbxAssignment.Controls.Add(this.chkEventsFaultsAN);
            this.grpbxAssignment.Controls.Add(this.chkConsumptionAN);
            this.grpbxAssignment.Controls.Add(this.chkDistancePerModeAN);
            this.grpbxAssignment.Controls.Add(this.chkLocationAN);
            this.grpbxAssignment.Controls.Add(this.chkOdopmeterAN);
            this.grpbxAssignment.Controls.Add(this.chkVehicleAN);

            this.grpbxAssignment.FlatStyle = FlatStyle.Flat;

            this.grpbxAssignment.Location = new System.Drawing.Point(16, 16);
            this.grpbxAssignment.Name = "grpbxAssignment";
            this.grpbxAssignment.Size = new System.Drawing.Size(385, 264);
            this.grpbxAssignment.TabIndex = 4;
            this.grpbxAssignment.TabStop = false;
            this.grpbxAssignment.Text = ResourceHandler.GetValue("SettingTCO.ANAssignment", Globals.GetInstance().Culture);
            this.grpbxAssignment.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxAssignment.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkOnlySelectedSiteAN
            //
            this.chkOnlySelectedSiteAN.Location = new System.Drawing.Point(171, 30);
            // The only box on the right of the group: x 171, level with chkVehicleAN at y 30, and
            // 210 wide, so it ends at x 381, just inside the 385-pixel group. Its height of 38
            // allows a two-line caption, and with TabIndex 11 it is reached after all the
            // left-hand boxes.
            this.chkOnlySelectedSiteAN.Name = "chkOnlySelectedSiteAN";
            this.chkOnlySelectedSiteAN.Size = new System.Drawing.Size(210, 38);
            this.chkOnlySelectedSiteAN.TabIndex = 11;
            this.chkOnlySelectedSiteAN.Text = ResourceHandler.GetValue("SettingTCO.ANOnlyselectedSites", Globals.GetInstance().Culture);
            this.chkOnlySelectedSiteAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkOnlySelectedSiteAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPortOperationsAN
            //
            this.chkPortOperationsAN.Location = new System.Drawing.Point(28, 226);
            // Left column of the Assignment group, x 28, with rows every 28 pixels from top to
            // bottom: vehicle (y 30), odometer (58), location (86), distance per mode (114),
            // consumption (142), events and faults (170), double manning (198), port operations
            // (226). TabIndex runs 2, then 4 to 10 in that order; 3 is not used.
            this.chkPortOperationsAN.Name = "chkPortOperationsAN";
            this.chkPortOperationsAN.Size = new System.Drawing.Size(139, 24);
            this.chkPortOperationsAN.TabIndex = 10;
            this.chkPortOperationsAN.Text = ResourceHandler.GetValue("SettingTCO.ANPortOperationsScanner", Globals.GetInstance().Culture);
            this.chkPortOperationsAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPortOperationsAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            //
            // chkDoubleManningAN
            //
            this.chkDoubleManningAN.Location = new System.Drawing.Point(28, 198);
            this.chkDoubleManningAN.Name = "chkDoubleManningAN";
            this.chkDoubleManningAN.Size = new System.Drawing.Size(200, 24);
            this.chkDoubleManningAN.TabIndex = 9;
            this.chkDoubleManningAN.Text = ResourceHandler.GetValue("SettingTCO.ANDoubleManning", Globals.GetInstance().Culture);
            this.chkDoubleManningAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDoubleManningAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkEventsFaultsAN
            //
            this.chkEventsFaultsAN.Location = new System.Drawing.Point(28, 170);
            this.chkEventsFaultsAN.Name = "chkEventsFaultsAN";
            this.chkEventsFaultsAN.Size = new System.Drawing.Size(206, 24);
            this.chkEventsFaultsAN.TabIndex = 8;
            this.chkEventsFaultsAN.Text = ResourceHandler.GetValue("SettingTCO.ANEventsFaultsScanner", Globals.GetInstance().Culture);
            this.chkEventsFaultsAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkEventsFaultsAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkConsumptionAN
            //
            this.chkConsumptionAN.Location = new System.Drawing.Point(28, 142);
            this.chkConsumptionAN.Name = "chkConsumptionAN";
            this.chkConsumptionAN.Size = new System.Drawing.Size(139, 24);
            this.chkConsumptionAN.TabIndex = 7;
            this.chkConsumptionAN.Text = ResourceHandler.GetValue("SettingTCO.ANConsumption", Globals.GetInstance().Culture);
            this.chkConsumptionAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkConsumptionAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkDistancePerModeAN
            //
            this.chkDistancePerModeAN.Location = new System.Drawing.Point(28, 114);
            this.chkDistancePerModeAN.Name = "chkDistancePerModeAN";
            this.chkDistancePerModeAN.Size = new System.Drawing.Size(180, 24);
            this.chkDistancePerModeAN.TabIndex = 6;
            this.chkDistancePerModeAN.Text = ResourceHandler.GetValue("SettingTCO.ANDistancePerModule", Globals.GetInstance().Culture);
            this.chkDistancePerModeAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkDistancePerModeAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            //
            // chkLocationAN
            //
            this.chkLocationAN.Location = new System.Drawing.Point(28, 86);
            this.chkLocationAN.Name = "chkLocationAN";
            this.chkLocationAN.Size = new System.Drawing.Size(136, 24);
            this.chkLocationAN.TabIndex = 5;
            this.chkLocationAN.Text = ResourceHandler.GetValue("SettingTCO.ANLocation", Globals.GetInstance().Culture);
            this.chkLocationAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkLocationAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            //
            // chkOdopmeterAN
            //
            this.chkOdopmeterAN.Location = new System.Drawing.Point(28, 58);
            this.chkOdopmeterAN.Name = "chkOdopmeterAN";
            this.chkOdopmeterAN.Size = new System.Drawing.Size(139, 24);
            this.chkOdopmeterAN.TabIndex = 4;
            this.chkOdopmeterAN.Text = ResourceHandler.GetValue("SettingTCO.ANOdometer", Globals.GetInstance().Culture);
            this.chkOdopmeterAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkOdopmeterAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkVehicleAN
            //
            this.chkVehicleAN.Location = new System.Drawing.Point(28, 30);
            this.chkVehicleAN.Name = "chkVehicleAN";
            this.chkVehicleAN.Size = new System.Drawing.Size(136, 24);
            this.chkVehicleAN.TabIndex = 2;
            this.chkVehicleAN.Text = ResourceHandler.GetValue("SettingTCO.ANVehicle", Globals.GetInstance().Culture);
            this.chkVehicleAN.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkVehicleAN.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            // 
            // tabScan
            //
            this.tabScan.Controls.Add(this.grpbxTemplOrganisation);
            // The Scan page holds six group boxes, plus cmdStandard placed directly on the page.
            // All of it is built whether or not the page was added to the inner tab control.
            this.tabScan.Controls.Add(this.grpbxConsumption);
            this.tabScan.Controls.Add(this.grpbxTCOFilter);
            this.tabScan.Controls.Add(this.grpbxTCOChartType);
            this.tabScan.Controls.Add(this.grpbxApplyToChart);
            this.tabScan.Controls.Add(this.grpbxTemplOrgDate);
            this.tabScan.Controls.Add(this.cmdStandard);
            this.tabScan.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabScan.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.tabScan.Location = new System.Drawing.Point(4, 30);
            this.tabScan.Name = "tabScan";
            this.tabScan.Size = new System.Drawing.Size(815, 505);
            this.tabScan.TabIndex = 3;
            this.tabScan.Text = ResourceHandler.GetValue("SettingTCOScan", Globals.GetInstance().Culture);

            //for removing unwanted tabs
            this.tabScan.Visible = false;
            //
            // grpbxConsumption
            //
            this.grpbxConsumption.Controls.Add(this.optFiveLitres);
            // None, two litres and five litres form one exclusive radio set inside this group,
            // stacked at y 30, 60 and 90 with TabIndex 1, 2 and 3; none is checked by default.
            this.grpbxConsumption.Controls.Add(this.optNone);
            this.grpbxConsumption.Controls.Add(this.optTwoLitres);

            this.grpbxConsumption.FlatStyle = FlatStyle.Flat;

            this.grpbxConsumption.Location = new System.Drawing.Point(25, 20);
            this.grpbxConsumption.Name = "grpbxConsumption";
            this.grpbxConsumption.Size = new System.Drawing.Size(220, 120);
            this.grpbxConsumption.TabIndex = 0;
            this.grpbxConsumption.TabStop = false;
            this.grpbxConsumption.Text = ResourceHandler.GetValue("SettingTCOConsumption", Globals.GetInstance().Culture);
            this.grpbxConsumption.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxConsumption.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optNone
            //
            this.optNone.Checked = true;
            this.optNone.Location = new System.Drawing.Point(40, 30);
            this.optNone.Name = "optNone";
            this.optNone.Size = new System.Drawing.Size(136, 24);
            this.optNone.TabIndex = 1;
            this.optNone.Text = ResourceHandler.GetValue("SettingTCO.None", Globals.GetInstance().Culture);
            this.optNone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optNone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optTwoLitres
            //
            this.optTwoLitres.Checked = false;
            this.optTwoLitres.Location = new System.Drawing.Point(40, 60);
            this.optTwoLitres.Name = "optTwoLitres";
            this.optTwoLitres.Size = new System.Drawing.Size(136, 24);
            this.optTwoLitres.TabIndex = 2;

            this.optTwoLitres.Text = ResourceHandler.GetValue("SettingTCO.TwoLitres", Globals.GetInstance().Culture);
            this.optTwoLitres.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optTwoLitres.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optFiveLitres
            //
            this.optFiveLitres.Checked = false;
            this.optFiveLitres.Location = new System.Drawing.Point(40, 90);
            this.optFiveLitres.Name = "optFiveLitres";
            this.optFiveLitres.Size = new System.Drawing.Size(136, 24);
            this.optFiveLitres.TabIndex = 3;
            this.optFiveLitres.Text = ResourceHandler.GetValue("SettingTCO.FiveLitres", Globals.GetInstance().Culture);
            this.optFiveLitres.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optFiveLitres.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // grpbxTCOFilter
            //
            this.grpbxTCOFilter.Controls.Add(this.lblFilter);
            // Unlike the other group boxes on this page, the filter group is given no caption. It
            // holds a label at x 35 and a small text box at x 140 on the same row.
            this.grpbxTCOFilter.Controls.Add(this.txtFilter);

            this.grpbxTCOFilter.FlatStyle = FlatStyle.Flat;

            this.grpbxTCOFilter.Location = new System.Drawing.Point(25, 125);
            this.grpbxTCOFilter.Name = "grpbxTCOFilter";
            this.grpbxTCOFilter.Size = new System.Drawing.Size(220, 75);
            this.grpbxTCOFilter.TabIndex = 0;
            this.grpbxTCOFilter.TabStop = false;
            this.grpbxTCOFilter.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxTCOFilter.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lblFilter
            //
            this.lblFilter.BackColor = System.Drawing.SystemColors.Control;
            this.lblFilter.Location = new System.Drawing.Point(35, 30);
            this.lblFilter.Size = new System.Drawing.Size(95, 24);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.TabIndex = 4;
            this.lblFilter.Text = ResourceHandler.GetValue("SettingTCO.Filter", Globals.GetInstance().Culture);
            this.lblFilter.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFilter.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // txtFilter
            //
            this.txtFilter.Location = new System.Drawing.Point(140, 30);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(43, 20);
            this.txtFilter.Text = "";
            this.txtFilter.TabIndex = 5;
            // MaxLength 2 caps what a user can type at two characters, for example 12. It does not
            // limit text assigned from code, and nothing here restricts the characters to digits.
            this.txtFilter.MaxLength = 2;
            this.txtFilter.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtFilter.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            //
            // grpbxTemplOrgDate
            //
            this.grpbxTemplOrgDate.Controls.Add(this.optOneWeek);
            // The date choice uses the same exclusive radio arrangement: one week at y 30, checked
            // by default, and same day at y 70.
            this.grpbxTemplOrgDate.Controls.Add(this.optSameDay);

            this.grpbxTemplOrgDate.FlatStyle = FlatStyle.Flat;

            this.grpbxTemplOrgDate.Location = new System.Drawing.Point(25, 230);
            this.grpbxTemplOrgDate.Name = "grpbxTemplOrgDate";
            this.grpbxTemplOrgDate.Size = new System.Drawing.Size(220, 120);
            this.grpbxTemplOrgDate.TabIndex = 21;
            this.grpbxTemplOrgDate.TabStop = false;
            this.grpbxTemplOrgDate.Text = ResourceHandler.GetValue("SettingTCOTemplOrgDate", Globals.GetInstance().Culture);
            this.grpbxTemplOrgDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxTemplOrgDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optOneWeek
            //
            this.optOneWeek.Checked = true;
            this.optOneWeek.Location = new System.Drawing.Point(40, 30);
            this.optOneWeek.Name = "optOneWeek";
            this.optOneWeek.Size = new System.Drawing.Size(170, 30);
            this.optOneWeek.TabIndex = 6;
            this.optOneWeek.Text = ResourceHandler.GetValue("SettingTCO.OneWeek", Globals.GetInstance().Culture);
            this.optOneWeek.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optOneWeek.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optSameDay
            //
            this.optSameDay.Checked = false;
            this.optSameDay.Location = new System.Drawing.Point(40, 70);
            this.optSameDay.Name = "optSameDay";
            this.optSameDay.Size = new System.Drawing.Size(160, 30);
            this.optSameDay.TabIndex = 7;
            this.optSameDay.Text = ResourceHandler.GetValue("SettingTCO.SameDay", Globals.GetInstance().Culture);
            this.optSameDay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optSameDay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // grpbxTemplOrganisation
            //
            this.grpbxTemplOrganisation.Controls.Add(this.chkPosition1);
            // Six position boxes in a two-column grid: the even-numbered ones at x 20 and the
            // odd-numbered at x 130, on rows y 40, 80 and 120, so position 2 sits left of position
            // 1 on the top row. TabIndex rises from 3 to 8 for positions 1 to 6, so Tab zigzags
            // right, left, right, left down the grid. All six start checked.
            this.grpbxTemplOrganisation.Controls.Add(this.chkPosition2);
            this.grpbxTemplOrganisation.Controls.Add(this.chkPosition3);
            this.grpbxTemplOrganisation.Controls.Add(this.chkPosition4);
            this.grpbxTemplOrganisation.Controls.Add(this.chkPosition5);
            this.grpbxTemplOrganisation.Controls.Add(this.chkPosition6);

            this.grpbxTemplOrganisation.FlatStyle = FlatStyle.Flat;

            this.grpbxTemplOrganisation.Location = new System.Drawing.Point(260, 20);
            this.grpbxTemplOrganisation.Name = "grpbxTemplOrganisation";
            this.grpbxTemplOrganisation.Size = new System.Drawing.Size(260, 180);
            this.grpbxTemplOrganisation.TabIndex = 2;
            this.grpbxTemplOrganisation.TabStop = false;
            this.grpbxTemplOrganisation.Text = ResourceHandler.GetValue("SettingTCOTemplOrganisation", Globals.GetInstance().Culture);
            this.grpbxTemplOrganisation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxTemplOrganisation.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPosition1
            //
            this.chkPosition1.Checked = true;
            this.chkPosition1.Location = new System.Drawing.Point(130, 40);
            this.chkPosition1.Name = "chkPosition1";
            this.chkPosition1.Size = new System.Drawing.Size(100, 24);
            this.chkPosition1.TabIndex = 3;
            this.chkPosition1.Text = ResourceHandler.GetValue("SettingTCO.Position1", Globals.GetInstance().Culture);
            this.chkPosition1.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPosition1.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPosition2
            //
            this.chkPosition2.Checked = true;
            this.chkPosition2.Location = new System.Drawing.Point(20, 40);
            this.chkPosition2.Name = "chkPosition2";
            this.chkPosition2.Size = new System.Drawing.Size(110, 24);
            this.chkPosition2.TabIndex = 4;
            this.chkPosition2.Text = ResourceHandler.GetValue("SettingTCO.Position2", Globals.GetInstance().Culture);
            this.chkPosition2.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPosition2.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPosition3
            //
            this.chkPosition3.Checked = true;
            this.chkPosition3.Location = new System.Drawing.Point(130, 80);
            this.chkPosition3.Name = "chkPosition3";
            this.chkPosition3.Size = new System.Drawing.Size(100, 24);
            this.chkPosition3.TabIndex = 5;
            this.chkPosition3.Text = ResourceHandler.GetValue("SettingTCO.Position3", Globals.GetInstance().Culture);
            this.chkPosition3.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPosition3.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPosition4
            //
            this.chkPosition4.Checked = true;
            this.chkPosition4.Location = new System.Drawing.Point(20, 80);
            this.chkPosition4.Name = "chkPosition4";
            this.chkPosition4.Size = new System.Drawing.Size(110, 24);
            this.chkPosition4.TabIndex = 6;
            this.chkPosition4.Text = ResourceHandler.GetValue("SettingTCO.Position4", Globals.GetInstance().Culture);
            this.chkPosition4.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPosition4.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            //
            // chkPosition5
            //
            this.chkPosition5.Checked = true;
            this.chkPosition5.Location = new System.Drawing.Point(130, 120);
            this.chkPosition5.Name = "chkPosition5";
            this.chkPosition5.Size = new System.Drawing.Size(100, 24);
            this.chkPosition5.TabIndex = 7;
            this.chkPosition5.Text = ResourceHandler.GetValue("SettingTCO.Position5", Globals.GetInstance().Culture);
            this.chkPosition5.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPosition5.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // chkPosition6
            //
            this.chkPosition6.Checked = true;
            this.chkPosition6.Location = new System.Drawing.Point(20, 120);
            this.chkPosition6.Name = "chkPosition6";
            this.chkPosition6.Size = new System.Drawing.Size(110, 24);
            this.chkPosition6.TabIndex = 8;
            this.chkPosition6.Text = ResourceHandler.GetValue("SettingTCO.Position6", Globals.GetInstance().Culture);
            this.chkPosition6.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.chkPosition6.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // grpbxTCOChartType
            //
            this.grpbxTCOChartType.Controls.Add(this.lblTachograph);
            // The chart-type group holds the two combo boxes with their labels: tachograph on the
            // row at y 30 and chart at y 70, with labels at x 10 and combos at x 130. Each combo
            // is 130 wide, ending at x 260 inside the 280-pixel group.
            this.grpbxTCOChartType.Controls.Add(this.lblChart);
            this.grpbxTCOChartType.Controls.Add(this.cboChart);
            this.grpbxTCOChartType.Controls.Add(this.cboTachograph);

            this.grpbxTCOChartType.FlatStyle = FlatStyle.Flat;

            this.grpbxTCOChartType.Location = new System.Drawing.Point(260, 230);
            this.grpbxTCOChartType.Name = "grpbxTCOChartType";
            this.grpbxTCOChartType.Size = new System.Drawing.Size(280, 120);
            this.grpbxTCOChartType.TabStop = false;
            this.grpbxTCOChartType.Text = ResourceHandler.GetValue("SettingTCOChartType", Globals.GetInstance().Culture);
            this.grpbxTCOChartType.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxTCOChartType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lblTachograph
            //
            this.lblTachograph.BackColor = System.Drawing.SystemColors.Control;
            this.lblTachograph.Location = new System.Drawing.Point(10, 30);
            this.lblTachograph.Size = new System.Drawing.Size(120, 24);
            this.lblTachograph.Name = "lblTachograph";
            this.lblTachograph.TabIndex = 23;
            this.lblTachograph.Text = ResourceHandler.GetValue("SettingTCO.Tachograph", Globals.GetInstance().Culture);
            this.lblTachograph.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTachograph.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // lblChart
            //
            this.lblChart.BackColor = System.Drawing.SystemColors.Control;
            this.lblChart.Location = new System.Drawing.Point(10, 70);
            this.lblChart.Size = new System.Drawing.Size(80, 40);
            this.lblChart.Name = "lblChart";
            this.lblChart.TabIndex = 23;
            this.lblChart.Text = ResourceHandler.GetValue("SettingTCO.Chart", Globals.GetInstance().Culture);
            this.lblChart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // cboTachograph
            //
            this.cboTachograph.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // DropDownList makes the combo select-only: the user can pick an item but not type
            // free text, so the shown text is always one of the items added below, or empty when
            // nothing is selected.
            this.cboTachograph.DropDownStyle = ComboBoxStyle.DropDownList;

            this.cboTachograph.Location = new System.Drawing.Point(130, 30);
            this.cboTachograph.Name = "cboTachograph";
            this.cboTachograph.Size = new System.Drawing.Size(130, 24);
            this.cboTachograph.TabIndex = 1;
            this.cboTachograph.MaxLength = 50;
            this.cboTachograph.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            // Clearing right before the fill leaves the DataSet holding only rows from this call.
            m_dsFillCombo.Clear();
            // FillTCOTypeCombo fills the DataSet through the ref parameter and returns a status
            // code, which is kept in iRetValue; 0 is treated as success.
            iRetValue = m_TCOTachoBO.FillTCOTypeCombo(ref m_dsFillCombo);
            if (iRetValue == 0)
            {
                // Each row of kt_app_param_settings supplies one tachograph type from KF_TCO_TYPE,
                // with its identifier in KF_TCO_ID. For a row with ID 7 and type T, the combo
                // gains T, m_arrTachographIndex maps 7 to T, and m_arrTachographName maps T to 7.
                for (int h = 0; h < m_dsFillCombo.Tables["kt_app_param_settings"].Rows.Count; h++)
                {
                    // The check against items already in the combo runs before all three
                    // additions. Repeated type texts are therefore skipped together, which keeps
                    // the combo and both hashtables in step; m_arrTachographName could not take
                    // the same type twice anyway, since Hashtable.Add rejects an existing key.
                    if (!CommonFunctions.IsParamInCombo("TCOType", m_dsFillCombo.Tables["kt_app_param_settings"].Rows[h]["KF_TCO_TYPE"].ToString(), cboTachograph))
                    {
                        cboTachograph.Items.Add(m_dsFillCombo.Tables["kt_app_param_settings"].Rows[h]["KF_TCO_TYPE"].ToString());
                        m_arrTachographIndex.Add(m_dsFillCombo.Tables["kt_app_param_settings"].Rows[h]["KF_TCO_ID"].ToString(), m_dsFillCombo.Tables["kt_app_param_settings"].Rows[h]["KF_TCO_TYPE"].ToString());
                        m_arrTachographName.Add(m_dsFillCombo.Tables["kt_app_param_settings"].Rows[h]["KF_TCO_TYPE"].ToString(), m_dsFillCombo.Tables["kt_app_param_settings"].Rows[h]["KF_TCO_ID"].ToString());
                    }
                }
            }
            else
            {
                // On a non-zero status the tachograph combo stays empty, and the user sees the
                // localized text for error code -186 with the application name as the title.
                // Construction then carries on with the chart combo.
                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler.GetErrorMessage(-186, Globals.GetInstance().Culture),
                            Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            //
            // cboChart
            //
            this.cboChart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.cboChart.DropDownStyle = ComboBoxStyle.DropDownList;

            this.cboChart.Location = new System.Drawing.Point(130, 70);
            this.cboChart.Name = "cboChart";
            this.cboChart.Size = new System.Drawing.Size(130, 24);
            this.cboChart.TabIndex = 1;
            this.cboChart.MaxLength = 50;
            this.cboChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            // Same clear-then-fill pattern as the tachograph combo, using the scanner business
            // object and a separate DataSet.
            m_dsComboFill.Clear();
            // The parameter code for AddNew is fetched from the scanner business object and stored
            // in m_strParamCode before the chart specifications are loaded.
            m_strParamCode = m_TCOScannerBO.GetParamCode("AddNew");
            // FillChartSpecsCombo follows the same convention as FillTCOTypeCombo: it fills the
            // DataSet by reference and returns 0 on success, which selects the filling branch.
            iRetValue = m_TCOScannerBO.FillChartSpecsCombo(ref m_dsComboFill);
            if (iRetValue == 0)
            {
                // One combo item per row of KT_CHART_SPECIFICATION_MASTER, with no duplicate check
                // here. The caption is the resource text for ChartType. followed by
                // KF_CHART_SPEC_DESC, so a description D is shown as the value of the key
                // ChartType.D in the current culture.
                for (int h = 0; h < m_dsComboFill.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows.Count; h++)
                {
                    cboChart.Items.Add(ResourceHandler.GetValue("ChartType." + m_dsComboFill.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows[h]["KF_CHART_SPEC_DESC"].ToString(), Globals.GetInstance().Culture));
                    // m_arrChart is keyed by that same localized caption and holds
                    // KF_CHART_SPEC_CODE, so the text shown in cboChart is what leads back to the
                    // specification code. Two rows whose descriptions localize to the same text
                    // would give the same key, and Hashtable.Add throws on a key already present.
                    m_arrChart.Add(ResourceHandler.GetValue("ChartType." + m_dsComboFill.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows[h]["KF_CHART_SPEC_DESC"].ToString(), Globals.GetInstance().Culture), m_dsComboFill.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows[h]["KF_CHART_SPEC_CODE"].ToString());
                }

                // Preselects the first chart type by assigning its text; with DropDownList,
                // setting Text selects the matching item. Item 0 exists only if the query returned
                // at least one row.
                cboChart.Text = cboChart.Items[0].ToString();
            }
            else
            {
                // Shows the same error code -186 and message box as a failed tachograph load, so
                // the two failures look identical to the user.
                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler.GetErrorMessage(-186, Globals.GetInstance().Culture),
                            Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            //
            // grpbxApplyToChart
            //
            this.grpbxApplyToChart.Controls.Add(this.optApplyAutomatic);
            // The two apply-to-chart radio buttons share this group with cmdApplyParameters.
            // optShowDialog (y 40) starts checked, optApplyAutomatic (y 80) does not, and the
            // button sits below them at y 130.
            this.grpbxApplyToChart.Controls.Add(this.optShowDialog);
            this.grpbxApplyToChart.Controls.Add(this.cmdApplyParameters);

            this.grpbxApplyToChart.FlatStyle = FlatStyle.Flat;

            this.grpbxApplyToChart.Location = new System.Drawing.Point(530, 20);
            this.grpbxApplyToChart.Name = "grpbxApplyToChart";
            this.grpbxApplyToChart.Size = new System.Drawing.Size(270, 180);
            this.grpbxApplyToChart.TabStop = false;
            this.grpbxApplyToChart.Text = ResourceHandler.GetValue("SettingTCOApplyToChart", Globals.GetInstance().Culture);
            this.grpbxApplyToChart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpbxApplyToChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optShowDialog
            //
            this.optShowDialog.Checked = true;
            this.optShowDialog.Location = new System.Drawing.Point(35, 40);
            this.optShowDialog.Name = "optShowDialog";
            this.optShowDialog.Size = new System.Drawing.Size(220, 24);
            this.optShowDialog.TabIndex = 1;
            this.optShowDialog.Text = ResourceHandler.GetValue("SettingTCO.ShowDialog", Globals.GetInstance().Culture);
            this.optShowDialog.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optShowDialog.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // optApplyAutomatic
            //
            this.optApplyAutomatic.Checked = false;
            this.optApplyAutomatic.Location = new System.Drawing.Point(35, 80);
            this.optApplyAutomatic.Name = "optApplyAutomatic";
            this.optApplyAutomatic.Size = new System.Drawing.Size(230, 24);
            this.optApplyAutomatic.TabIndex = 2;
            this.optApplyAutomatic.Text = ResourceHandler.GetValue("SettingTCO.ApplyAutomatic", Globals.GetInstance().Culture);
            this.optApplyAutomatic.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.optApplyAutomatic.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            //
            // cmdApplyParameters
            //
            this.cmdApplyParameters.BackColor = SystemColors.ActiveBorder;
            this.cmdApplyParameters.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // Both Scan-page buttons use the Content font with the ContentNavBar colour, while OK
            // and Cancel take both font and colour from ContentNavBar.
            this.cmdApplyParameters.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

            this.cmdApplyParameters.Location = new System.Drawing.Point(35, 130);
            this.cmdApplyParameters.Name = "cmdApplyParameters";
            this.cmdApplyParameters.Size = new System.Drawing.Size(150, 40);
            this.cmdApplyParameters.TabIndex = 22;
            this.cmdApplyParameters.Text = ResourceHandler.GetValue("SettingTCO.ApplyParameters", Globals.GetInstance().Culture);
            this.cmdApplyParameters.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Unlike OK and Cancel, neither Scan-page button carries an image;
            // cmdApplyParameters_click and cmdStandard_Click handle their clicks.
            this.cmdApplyParameters.Click += new System.EventHandler(this.cmdApplyParameters_click);

            //
            // cmdStandard
            //
            this.cmdStandard.BackColor = SystemColors.ActiveBorder;
            this.cmdStandard.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdStandard.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

            // Placed directly on the Scan page below grpbxApplyToChart, which starts at y 20 and
            // is 180 high, ending at y 200.
            this.cmdStandard.Location = new System.Drawing.Point(550, 290);
            this.cmdStandard.Name = "cmdStandard";
            this.cmdStandard.Size = new System.Drawing.Size(100, 40);
            this.cmdStandard.TabIndex = 22;
            this.cmdStandard.Text = ResourceHandler.GetValue("SettingTCO.Standard", Globals.GetInstance().Culture);
            this.cmdStandard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cmdStandard.Click += new System.EventHandler(this.cmdStandard_Click);

            // resize the content window so this tab will fit in the same pannel as the above
            inPanelContent.SuspendLayout();

            // The host content panel is resized to 664 by 584, emptied of whatever it showed, and
            // given the outer tab control, so this screen replaces the previous content in place.
            inPanelContent.Size = new Size(664, 584);
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(this.tbcTachographSettingsScannerTab);

            // resize the content nav bar window so this tab will fit in the same pannel as the above
            inPanelContent.ResumeLayout();
            // The country-identifier panel is only emptied; this screen puts nothing in it.
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();
            inPanelContentNavBar.SuspendLayout();
            inPanelContentNavBar.Controls.Clear();
            // The navigation bar is emptied and given exactly the OK and Cancel buttons, in that
            // order.
            inPanelContentNavBar.Controls.AddRange(new Control[] { this.cmdOk, this.cmdCancel });
            inPanelContentNavBar.ResumeLayout();
            // Plain assignment replaces whatever listeners the main window held, so callbacks and
            // results from the main window now reach ReceiveCallback and ResultedCallback of this
            // instance only.
            inAppWindow.CallbackListener = new CallbackDelegate(this.ReceiveCallback);
            inAppWindow.ResultListener = new ResultDelegate(this.ResultedCallback);
            // Both flags are cleared after every control default has been applied and just before
            // LoadParameters runs.
            m_bResult = false;
            m_bDirty = false;

            // The help context comes from the UST entry of the help topics table; if that entry is
            // null, Convert.ToString yields an empty string instead of throwing.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["UST"]);
            // Called last, once every control exists, both combos and the lookup tables are
            // filled, and the listeners point here, so whatever it applies finds the screen fully
            // built.
            LoadParameters();
        }
    }
}
