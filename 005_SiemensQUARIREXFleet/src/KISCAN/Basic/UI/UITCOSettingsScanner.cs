/*
 * Declares the Windows Forms controls and a few state fields of the UITCOSettingsScanner settings
 * window, as part of a partial class. The controls are grouped by kind: two tab controls, six tab
 * pages, group boxes, buttons, checkboxes, radio buttons, spin boxes, combo boxes, labels and one
 * text box. Every field is private, so only code inside this class can reach them. Besides the
 * controls, it holds an ApplyToChart reference, a driver name string, a DateTime and a parameter
 * code string. It also holds two separate BOMasterData objects that are created whenever an
 * instance is constructed.
 */
using System;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UITCOSettingsScanner
    {
        #region Declarations

        /// <summary>
        /// Two separate TabControl containers are declared, and the six TabPage fields below are
        /// their candidate pages; the fields alone do not fix which page sits in which control.
        /// </summary>
        private System.Windows.Forms.TabControl tbcTachographSettingsScannerTab;
        private System.Windows.Forms.TabControl tbcAddNewScannerTab;
        private System.Windows.Forms.TabPage tabFleetSummary;
        private System.Windows.Forms.TabPage tabDriverOverview;
        private System.Windows.Forms.TabPage tabAddNew;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabManual;
        private System.Windows.Forms.TabPage tabScan;
        private System.Windows.Forms.GroupBox grpbxListViewDriverOverview;
        private System.Windows.Forms.GroupBox grpbxListViewFleetSummary;
        private System.Windows.Forms.GroupBox grpbxInfringementWarnings;
        private System.Windows.Forms.GroupBox grpbxAddNewDevice;
        private System.Windows.Forms.GroupBox grpbxAssignment;
        private System.Windows.Forms.GroupBox grpbxPreviousChart;
        private System.Windows.Forms.GroupBox grpbxConsumption;
        private System.Windows.Forms.GroupBox grpbxTemplOrganisation;
        private System.Windows.Forms.GroupBox grpbxApplyToChart;
        private System.Windows.Forms.GroupBox grpbxTemplOrgDate;
        private System.Windows.Forms.GroupBox grpbxTCOChartType;
        private System.Windows.Forms.GroupBox grpbxTCOFilter;
        /// <summary>
        /// The four command buttons are only declared here; none of these fields sets any click
        /// behaviour or dialog result.
        /// </summary>
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdApplyParameters;
        private System.Windows.Forms.Button cmdStandard;
        /// <summary>
        /// Checkboxes with the FS suffix form one set, those with DO below another, and those with
        /// AN a third; the suffix keeps same-named options such as driver code apart across sets.
        /// </summary>
        private System.Windows.Forms.CheckBox chkOdometerFS;
        private System.Windows.Forms.CheckBox chkEndLocationFS;
        private System.Windows.Forms.CheckBox chkDateLastChartFS;
        private System.Windows.Forms.CheckBox chkNoChartsFS;
        private System.Windows.Forms.CheckBox chkConsumptionFS;
        private System.Windows.Forms.CheckBox chkDistanceFS;
        private System.Windows.Forms.CheckBox chkRestingFS;
        private System.Windows.Forms.CheckBox chkPassiveFS;
        private System.Windows.Forms.CheckBox chkActiveTimeFS;
        private System.Windows.Forms.CheckBox chkDrivingTimeFS;
        private System.Windows.Forms.CheckBox chkSiteFS;
        private System.Windows.Forms.CheckBox chkDriverCodeFS;
        private System.Windows.Forms.CheckBox chkDriverNameFS;
        /// <summary>
        /// Unsuffixed checkboxes such as chkActiveTime and chkConsumption are distinct controls
        /// from their FS and DO namesakes, so each must be read and set on its own.
        /// </summary>
        private System.Windows.Forms.CheckBox chkActiveTime;
        private System.Windows.Forms.CheckBox chkDrivingTime;
        private System.Windows.Forms.CheckBox chkConsumption;
        private System.Windows.Forms.CheckBox chkReadDistanceDO;
        private System.Windows.Forms.CheckBox chkEnteredDistanceDO;
        private System.Windows.Forms.CheckBox chkDistanceDO;
        private System.Windows.Forms.CheckBox chkDAPDO;
        private System.Windows.Forms.CheckBox chkRestingDO;
        private System.Windows.Forms.CheckBox chkPassiveDO;
        private System.Windows.Forms.CheckBox chkShiftDO;
        private System.Windows.Forms.CheckBox chkFinishTimeDO;
        private System.Windows.Forms.CheckBox chkStartingTimeDO;
        private System.Windows.Forms.CheckBox chkDriverCodeDO;
        private System.Windows.Forms.CheckBox chkDriverNameDO;
        /// <summary>
        /// Warning-related checkboxes; three of them, chkDrivingWarning, chkBreakWarning and
        /// chkAdjustChartOverlap, have a matching NumericUpDown further down that carries their
        /// numeric value.
        /// </summary>
        private System.Windows.Forms.CheckBox chkPopupMessages;
        private System.Windows.Forms.CheckBox chkHighLightWarnings;
        private System.Windows.Forms.CheckBox chkDailyDriverWarning;
        private System.Windows.Forms.CheckBox chkDrivingWarning;
        private System.Windows.Forms.CheckBox chkBreakWarning;
        private System.Windows.Forms.CheckBox chkInfringementWarnings;
        private System.Windows.Forms.CheckBox chkAdjustChartOverlap;
        private System.Windows.Forms.CheckBox chkOdometer;
        private System.Windows.Forms.CheckBox chkLocation;
        /// <summary>
        /// The checkbox named chkOdopmeterAN is spelled as it stands, so code that refers to it
        /// must use that exact name.
        /// </summary>
        private System.Windows.Forms.CheckBox chkOnlySelectedSiteAN;
        private System.Windows.Forms.CheckBox chkPortOperationsAN;
        private System.Windows.Forms.CheckBox chkDoubleManningAN;
        private System.Windows.Forms.CheckBox chkEventsFaultsAN;
        private System.Windows.Forms.CheckBox chkConsumptionAN;
        private System.Windows.Forms.CheckBox chkDistancePerModeAN;
        private System.Windows.Forms.CheckBox chkLocationAN;
        private System.Windows.Forms.CheckBox chkOdopmeterAN;
        private System.Windows.Forms.CheckBox chkVehicleAN;
        /// <summary>
        /// Six numbered position checkboxes plus a start-time checkbox; chkPosition1 is declared
        /// after chkPosition6, so declaration order does not follow the numbers.
        /// </summary>
        private System.Windows.Forms.CheckBox chkStartTime;
        private System.Windows.Forms.CheckBox chkPosition2;
        private System.Windows.Forms.CheckBox chkPosition3;
        private System.Windows.Forms.CheckBox chkPosition4;
        private System.Windows.Forms.CheckBox chkPosition5;
        private System.Windows.Forms.CheckBox chkPosition6;
        private System.Windows.Forms.CheckBox chkPosition1;
        /// <summary>
        /// Radio buttons only exclude one another when they share a parent container, and that
        /// grouping is not set by these declarations.
        /// </summary>
        private System.Windows.Forms.RadioButton optChartAnalyser;
        private System.Windows.Forms.RadioButton optKeyboard;
        private System.Windows.Forms.RadioButton optQFOS;
        private System.Windows.Forms.RadioButton optNone;
        private System.Windows.Forms.RadioButton optTwoLitres;
        private System.Windows.Forms.RadioButton optFiveLitres;
        private System.Windows.Forms.RadioButton optOneWeek;
        private System.Windows.Forms.RadioButton optSameDay;
        private System.Windows.Forms.RadioButton optShowDialog;
        private System.Windows.Forms.RadioButton optApplyAutomatic;
        /// <summary>
        /// Despite the lst prefix, these are NumericUpDown spin boxes, so each holds a decimal
        /// Value clamped between its Minimum and Maximum rather than a list selection.
        /// </summary>
        private System.Windows.Forms.NumericUpDown lstDrivingWarning;
        private System.Windows.Forms.NumericUpDown lstBreakWarning;
        private System.Windows.Forms.NumericUpDown lstAdjustChartOverlap;
        /// <summary>
        /// Each combo box is paired by name with the label declared below it, lblTachograph and
        /// lblChart.
        /// </summary>
        private System.Windows.Forms.ComboBox cboTachograph;
        private System.Windows.Forms.ComboBox cboChart;
        /// <summary>
        /// Three minute labels are declared, matching by name the minute-based spin boxes above.
        /// </summary>
        private System.Windows.Forms.Label lblMinutes;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Label lblMinutesShort;
        private System.Windows.Forms.Label lblMinutesOver;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Label lblTachograph;
        private System.Windows.Forms.Label lblChart;
        /// <summary>
        /// Free-text filter box, paired by name with lblFilter.
        /// </summary>
        private System.Windows.Forms.TextBox txtFilter;

        /// <summary>
        /// Starts as null, so any use before it is assigned needs a null check to avoid a
        /// NullReferenceException.
        /// </summary>
        private ApplyToChart m_applyToChart = null;

        /// <summary>
        /// Despite the dt prefix, this field is a string, and it starts empty rather than null.
        /// </summary>
        private string m_dtDriverName = "";
        /// <summary>
        /// Being a DateTime struct, this field cannot be null and holds DateTime.MinValue until it
        /// is assigned.
        /// </summary>
        private DateTime m_dtDriverNameDT;
        /// <summary>
        /// Starts as an empty string, so a check for "no code" has to test for empty rather than
        /// null.
        /// </summary>
        private string m_strParamCode = "";

        /// <summary>
        /// Instantiate TCO scanner Business object
        /// </summary>
        private BOMasterData m_TCOScannerBO = new BOMasterData();
        /// <summary>
        /// Instantiate TCO tachograph Business object
        /// </summary>
        private BOMasterData m_TCOTachoBO = new BOMasterData();

        #endregion
    }
}
