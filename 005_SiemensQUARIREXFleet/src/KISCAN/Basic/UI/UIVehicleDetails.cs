/*
 * Declares the state of a Windows Forms vehicle-details form: its tab control, tab pages, group
 * boxes, labels, text boxes, combo boxes, check boxes, radio buttons, two custom grids and its
 * navigation and action buttons, plus a few plain values for site, dates, fonts and modification
 * tracking. Every field here is declared without an initializer except the two integer counters
 * near the end. So each reference field starts as null, and each value field starts at its type's
 * default, until code assigns it. The class is declared partial, so these fields are shared by
 * every partial declaration of UIVehicleDetails in the same namespace and assembly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Resources;



namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Outermost tab control field; tbGeneral and tbEquipment below are the tab page fields of
		/// this form, and neither is linked to it by anything declared here.
		/// </summary>
		private System.Windows.Forms.TabControl tbcVehGeneral;
		private System.Windows.Forms.TabPage tbGeneral;
		private System.Windows.Forms.GroupBox grpbxSite;
		private System.Windows.Forms.GroupBox grpbxGeneral;
		private System.Windows.Forms.TabPage tbEquipment;
		private System.Windows.Forms.GroupBox grpbxTachograph;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.Label lblTransportType;
		private System.Windows.Forms.Label lblAssignedSite;
		private System.Windows.Forms.Label lblDtLastOdoEntry;
		private System.Windows.Forms.Label lblLastOdoEntry;
		private System.Windows.Forms.Label lblVIN;
		private System.Windows.Forms.Label lblModel;
		private System.Windows.Forms.Label lblMake;
		private System.Windows.Forms.Label lblRegistrationDate;
		private System.Windows.Forms.Label lblVehicleCode;
		private System.Windows.Forms.Label lblRagistrationNo;
		private System.Windows.Forms.ComboBox cboSite;
		private System.Windows.Forms.Label lblSite;
		private System.Windows.Forms.Button cmdAddNewEquipment;
		/// <summary>
		/// Uses the custom UIDataGrid type rather than a stock Windows Forms grid, the same type as
		/// dbgrdCalibData further down.
		/// </summary>
		private UIDataGrid dbgrdEquipment;
		private System.Windows.Forms.Button cmdDeleteEquipment;
		private System.Windows.Forms.Label lblTyreSize;
		private System.Windows.Forms.Label lblPurchaseDate;
		private System.Windows.Forms.Label lblDisposalDate;
		private System.Windows.Forms.Label lblRegCountry;
		private System.Windows.Forms.Label lblHarshBreakBorder;
		private System.Windows.Forms.Label lblTargetCons;
		private System.Windows.Forms.Label lblFreightCap;
		private System.Windows.Forms.Label lblNetLoad;
		private System.Windows.Forms.Label lblMaxWeight;
		private System.Windows.Forms.Label lblGreenBandMin;
		private System.Windows.Forms.Label lblGreenBandMax;
		private System.Windows.Forms.Label lblHarshBreakUnit;
		private System.Windows.Forms.Label lblFuelConsUnit;
		private System.Windows.Forms.Label lblNetLoadUnit;
		private System.Windows.Forms.Label lblMaxWeightUnit;
		private System.Windows.Forms.Label lblMinRevUnit;
		private System.Windows.Forms.Label lblMaxRevUnit;
		private System.Windows.Forms.Label lblFreightCapUnit;
		private System.Windows.Forms.Label lblFreightCapUnitPower;
		private System.Windows.Forms.TextBox txtTyreSize;
		private System.Windows.Forms.TextBox txtPurchaseDate;
		private System.Windows.Forms.TextBox txtDisposalDate;
		/// <summary>
		/// The date buttons declared from here on pair by name with text boxes such as
		/// txtPurchaseDate and txtDisposalDate, but nothing in these declarations links a button to
		/// its box.
		/// </summary>
		private System.Windows.Forms.Button cmdDTCOStartDate;
        private System.Windows.Forms.Button cmdDTCOEndDate;
		private System.Windows.Forms.Button cmdPurchaseDate;
		private System.Windows.Forms.Button cmdDisposalDate;
		private System.Windows.Forms.ComboBox cboRegCountry;
		private System.Windows.Forms.TextBox txtHarshBreakBorder;
		private System.Windows.Forms.TextBox txtTargetCons;
		private System.Windows.Forms.TextBox txtFreightCap;
		private System.Windows.Forms.TextBox txtNetLoad;
		private System.Windows.Forms.TextBox txtMaxWeight;
		private System.Windows.Forms.TextBox txtGreenBandMin;
		private System.Windows.Forms.TextBox txtGreenBandMax;
		private System.Windows.Forms.GroupBox grpbxDTCO;
		private System.Windows.Forms.Label lblDTCOStartDt;
        private System.Windows.Forms.Label lblApprovalNo;
		private System.Windows.Forms.Label lblManufacturerName;
		private System.Windows.Forms.Label lblPartNo;
		private System.Windows.Forms.Label lblSoftwareVer;
		private System.Windows.Forms.Label lblSerialNo;
		private System.Windows.Forms.Label lblAuthSpeed;
		private System.Windows.Forms.TextBox txtDTCOStartDt;
        private System.Windows.Forms.TextBox txtApprovalNo;
		private System.Windows.Forms.TextBox txtManufacturerName;
		private System.Windows.Forms.TextBox txtPartNo;
		private System.Windows.Forms.TextBox txtSoftwareVer;
		private System.Windows.Forms.TextBox txtSerialNo;
		private System.Windows.Forms.TextBox txtAuthSpeed;
		private System.Windows.Forms.GroupBox grpbxAddDataRecrd;
		private System.Windows.Forms.GroupBox grpbxProfile;
		private System.Windows.Forms.CheckBox chkSpdProfile;
		private System.Windows.Forms.CheckBox chkRPMProfile;
		private System.Windows.Forms.GroupBox grpbxStatusOne;
		/// <summary>
		/// If these three radio buttons share one parent container such as grpbxStatusOne, Windows
		/// Forms allows only one of them to be checked at a time.
		/// </summary>
		private System.Windows.Forms.RadioButton optStatusOneOff;
		private System.Windows.Forms.RadioButton optFuelConsOne;
		private System.Windows.Forms.RadioButton optStatusOne;
		private System.Windows.Forms.ComboBox cboFuelConsOne;
		private System.Windows.Forms.TextBox txtStatusOne;
		private System.Windows.Forms.Label lblLitreOne;
		private System.Windows.Forms.GroupBox grpbxStatusTwo;
		/// <summary>
		/// The second status set mirrors the first, with its own radio buttons, combo box, text box
		/// and label, so the two sets can hold different settings.
		/// </summary>
		private System.Windows.Forms.RadioButton optStatusTwoOff;
		private System.Windows.Forms.RadioButton optFuelConsTwo;
		private System.Windows.Forms.RadioButton optStatusTwo;
		private System.Windows.Forms.ComboBox cboFuelConsTwo;
		private System.Windows.Forms.TextBox txtStatusTwo;
		private System.Windows.Forms.Label lblLitreTwo;
		private System.Windows.Forms.GroupBox grpbxCalibData;
		private UIDataGrid dbgrdCalibData;
		private System.Windows.Forms.Label lblIdleRangeMin;
		private System.Windows.Forms.Label lblIdleRangeMax;
		private System.Windows.Forms.Label lblIdleRangeMinUnit;
		private System.Windows.Forms.Label lblIdleRangeMaxUnit;
		private System.Windows.Forms.TextBox txtIdleRangeMin;
		private System.Windows.Forms.TextBox txtIdleRangeMax;
		private System.Windows.Forms.TextBox txtEquipmentComments;
		private System.Windows.Forms.Label lblEquipmentComments;
		private System.Windows.Forms.ComboBox cboMeasuringRange;
		private System.Windows.Forms.Label llblMeasuringRange;
		private System.Windows.Forms.Label lblConsumptionRecording;
		/// <summary>
		/// If these three radio buttons share one parent, checking one clears the other two
		/// automatically.
		/// </summary>
		private System.Windows.Forms.RadioButton opt5Liters;
		private System.Windows.Forms.RadioButton opt2Litres;
		private System.Windows.Forms.RadioButton optNone;
		private System.Windows.Forms.CheckBox chk2DriverTco;
		private System.Windows.Forms.ComboBox cboUsedTcoChart;
		private System.Windows.Forms.ComboBox cboTachographType;
		private System.Windows.Forms.Label lblUsedTcoChart;
		private System.Windows.Forms.Label lblTachographType;
		private System.Windows.Forms.ComboBox cboEquipmentType;
		private System.Windows.Forms.Label lblEquipmentType;
		private System.Windows.Forms.Button cmdRegistrationDate;
		private System.Windows.Forms.Button cmdLastOdoMeterEntryDate;
		private System.Windows.Forms.Button cmdBack;
        /// <summary>
        /// Declared internal, so any code in the same assembly can reach these buttons, while
        /// cmdNext and cmdBack stay private to the form.
        /// </summary>
        internal System.Windows.Forms.Button cmdSave;
        internal System.Windows.Forms.Button cmdClear;
        internal System.Windows.Forms.Button cmdModify;
        internal System.Windows.Forms.Button cmdDelete;
        internal System.Windows.Forms.Button cmdAdd;
        internal System.Windows.Forms.Button cmdLast;
        private System.Windows.Forms.Button cmdNext;
        internal System.Windows.Forms.Button cmdFirst;
        internal System.Windows.Forms.Button cmdPrevious;
		private System.Windows.Forms.TextBox txtComments;
		private System.Windows.Forms.ComboBox cboTransportType;
		private System.Windows.Forms.ComboBox cboAssignedSite;
		private System.Windows.Forms.TextBox txtDtLastOdoEntry;
		private System.Windows.Forms.TextBox txtLastOdoEntry;
		private System.Windows.Forms.TextBox txtVIN;
		private System.Windows.Forms.TextBox txtModel;
		private System.Windows.Forms.TextBox txtMake;
		private System.Windows.Forms.TextBox txtRegistrationDate;
		private System.Windows.Forms.TextBox txtVehicleCode;
		private System.Windows.Forms.TextBox txtRegistrationNo;
		/// <summary>
		/// A DataColumn reference that starts as null; it needs the System.Data namespace, which is
		/// named in full here rather than imported.
		/// </summary>
		private System.Data.DataColumn dCol;
		/// <summary>
		/// Declared as a long, so it starts at 0 and has a far larger range than an int column
		/// position would need.
		/// </summary>
		private long dColIndex;
		/// <summary>
		/// Holds the site ID as a string and starts as null, so code reading it before assignment
		/// must allow for null.
		/// </summary>
		private string m_strSiteID;
		/// <summary>
		/// Reference to the MainWindow instance; it is null until set, so any call through it
		/// before assignment throws NullReferenceException.
		/// </summary>
		private MainWindow appWindow;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Panel pnlContentNavBar;
		private System.Windows.Forms.Panel pnlCountryIdentifier;
		private string strParamCode;
        
		/// <summary>
		/// Font field that starts as null; Font is disposable, so whichever code creates one owns
		/// its disposal.
		/// </summary>
		private Font m_Font ;
		private string m_strStartDate;
		/// <summary>
		/// Has no access modifier, so C# makes it private by default.
		/// </summary>
		BOMasterData m_VehDetailsBO;
		/// <summary>
		/// A DateTime field without an initializer starts at DateTime.MinValue, not at the current
		/// time.
		/// </summary>
		DateTime m_dtCurrentDate;
		private System.Windows.Forms.TextBox txtDTCOEndDate;
		private System.Windows.Forms.Label lblDTCOEndDate;
		/// <summary>
		/// Stored as strings rather than DateTime, so any date comparison on these values needs
		/// parsing first.
		/// </summary>
		private string m_strEndDate;
		private string m_strPrevEndDate;
		/// <summary>
		/// Explicitly initialized to 0, so every new form instance starts with both counters at
		/// zero; as ints they can hold values other than 0 and 1.
		/// </summary>
		int CheckIfModifyDone1 = 0;
		int CheckIfModifyEquipDone1 = 0;
		/// <summary>
		/// ID string that starts as null until assigned.
		/// </summary>
		private string m_strdtcoID;
	}
}
