using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using System.Data.OleDb;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for Driver UI
    /// </summary>
    public partial class UIDriverDetails
    {

		/// <summary>
		/// The four tab pages declared below are the general, personnel, driving licence and driver
		/// card pages of this screen.
		/// </summary>
		private System.Windows.Forms.TabControl tbcDrvGeneral;
		private System.Windows.Forms.TabPage tbGeneral;
		private System.Windows.Forms.TabPage tbPersonnel;		
		private System.Windows.Forms.TabPage tbDrvLicense;
		private System.Windows.Forms.TabPage tbDrvCard;
		private System.Windows.Forms.GroupBox grpbxSite;
		private System.Windows.Forms.GroupBox grpbxGeneral;
		private System.Windows.Forms.GroupBox grpbxOtherPersonal;
		private System.Windows.Forms.GroupBox grpbxAddress;
		private System.Windows.Forms.GroupBox grpbxLicIssue;
		private System.Windows.Forms.GroupBox grpbxLicense;
		private System.Windows.Forms.GroupBox grpbxDriverCard;
		private System.Windows.Forms.Button cmdAddDriverCard;
		private System.Windows.Forms.Button cmdBack;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Button cmdClear;
		private System.Windows.Forms.Button cmdAddLicense;
		private System.Windows.Forms.Button cmdDeleteLicense;
		private System.Windows.Forms.Button cmdModify;
		private System.Windows.Forms.Button cmdDelete;
		private System.Windows.Forms.Button cmdAdd;
		private System.Windows.Forms.Button cmdLast;
		private System.Windows.Forms.Button cmdNext;
		private System.Windows.Forms.Button cmdFirst;
		private System.Windows.Forms.Button cmdPrevious;
		private System.Windows.Forms.Button cmdLeavingDate;
		private System.Windows.Forms.Button cmdHiringDate;
		private System.Windows.Forms.Button cmdDateOfBirth;
		private System.Windows.Forms.Button cmdDeleteDriverCard;
		private System.Windows.Forms.Button cmdValidityDate;
		private System.Windows.Forms.Button cmdExpiryDate;
		private System.Windows.Forms.Button cmdDate;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.Label lblTransportType;
		private System.Windows.Forms.Label lblAssignedVehicle;
		private System.Windows.Forms.Label lblLeavingDate;
		private System.Windows.Forms.Label lblHiringDate;
		private System.Windows.Forms.Label lblAssignedSite;
		private System.Windows.Forms.Label lblMaidenName;
		private System.Windows.Forms.Label lblForename;
		private System.Windows.Forms.Label lblSurname;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDriverCode;
		private System.Windows.Forms.Label lblNativeCountry;
		private System.Windows.Forms.Label lblBirthPlace;
		private System.Windows.Forms.Label lblChildren;
		private System.Windows.Forms.Label lblMaritalStatus;
		private System.Windows.Forms.Label lblNationality;
		private System.Windows.Forms.Label lblInsuranceNumber;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.Label lblPhone;
		private System.Windows.Forms.Label lblEMail;
		private System.Windows.Forms.Label lblPostalCode;
		private System.Windows.Forms.Label lblStreet;
		private System.Windows.Forms.Label lblAddress2;
		private System.Windows.Forms.Label lblAddress1;
		private System.Windows.Forms.Label lblAuthority;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblState;
		private System.Windows.Forms.Label lblExpiryDate;
		private System.Windows.Forms.Label lblLicenseComments;
		private System.Windows.Forms.Label lblValidityDate;
		private System.Windows.Forms.Label lblNumber;
		private System.Windows.Forms.Label lblLicenseType;
		private System.Windows.Forms.Label lblSite;
		private System.Windows.Forms.Label lblDateOfBirth;
		private System.Windows.Forms.Label lblPreferedLng;
		private System.Windows.Forms.Label lblAge;
		private System.Windows.Forms.Label lblCardNumber;
		private System.Windows.Forms.Label lblCardIssueDate;
		private System.Windows.Forms.Label lblCardValidityBegin;
		private System.Windows.Forms.Label lblCardIssueMemState;
		private System.Windows.Forms.Label lblCardExpiryDate;
		private System.Windows.Forms.Label lblCardIssueAuthority;
		private System.Windows.Forms.Label lblCardNoOfEvents;
		private System.Windows.Forms.Label lblCardNoOfFaults;
		private System.Windows.Forms.Label lblCardSerialNum;
		private System.Windows.Forms.Label lblCardManufacturer;
		private System.Windows.Forms.Label lblCardActStructLength;
		private System.Windows.Forms.Label lblCardStructVersion;
		private System.Windows.Forms.Label lblCardVehicleRecds;
		private System.Windows.Forms.Label lblCardLastDownload;
		private System.Windows.Forms.Label lblCardPlaceRecds;
		private System.Windows.Forms.TextBox txtComments;
		private System.Windows.Forms.TextBox txtLeavingDate;
		private System.Windows.Forms.TextBox txtHiringDate;
		private System.Windows.Forms.TextBox txtMaidenName;
		private System.Windows.Forms.TextBox txtForename;
		private System.Windows.Forms.TextBox txtSurname;
		private System.Windows.Forms.TextBox txtDriverCode;
		private System.Windows.Forms.TextBox txtBirthPlace;
		private System.Windows.Forms.TextBox txtChildren;
		private System.Windows.Forms.TextBox txtDateOfBirth;
		private System.Windows.Forms.TextBox txtInsuranceNumber;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.Label lblIDCardPassport;
        private System.Windows.Forms.TextBox txtIDCardPassport;
        private string m_strIDCardPassport;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.TextBox txtPostalCode;
		private System.Windows.Forms.TextBox txtStreet;
		private System.Windows.Forms.TextBox txtAddress2;
		private System.Windows.Forms.TextBox txtAddress1;
		private System.Windows.Forms.TextBox txtAuthority;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.TextBox txtExpiryDate;
		private System.Windows.Forms.TextBox txtValidityDate;
		private System.Windows.Forms.TextBox txtLicenseComments;
		private System.Windows.Forms.TextBox txtNumber;
		private System.Windows.Forms.TextBox txtAge;
		private System.Windows.Forms.TextBox txtCardNumber;
		private System.Windows.Forms.TextBox txtCardIssueDate;
		private System.Windows.Forms.TextBox txtCardValidityBegin;
		private System.Windows.Forms.TextBox txtCardIssueMemState;
		private System.Windows.Forms.TextBox txtCardExpiryDate;
		private System.Windows.Forms.TextBox txtCardIssueAuthority;
		private System.Windows.Forms.TextBox txtCardNoOfEvents;
		private System.Windows.Forms.TextBox txtCardNoOfFaults;
		private System.Windows.Forms.TextBox txtCardSerialNum;
		private System.Windows.Forms.TextBox txtCardManufacturer;
		private System.Windows.Forms.TextBox txtCardActStructLength;
		private System.Windows.Forms.TextBox txtCardStructVersion;
		private System.Windows.Forms.TextBox txtCardVehicleRecds;
		private System.Windows.Forms.TextBox txtCardLastDownload;
		private System.Windows.Forms.TextBox txtCardPlaceRecds;
        private System.Windows.Forms.ComboBox cboSite;
        private System.Windows.Forms.ComboBox cboTransportType;
        private System.Windows.Forms.ComboBox cboAssignedVehicle;
        private System.Windows.Forms.ComboBox cboAssignedSite;
        private System.Windows.Forms.ComboBox cboTitle;
        private System.Windows.Forms.ComboBox cboNativeCountry;
		private System.Windows.Forms.ComboBox cboMaritalStatus;
        private System.Windows.Forms.ComboBox cboNationality;
        private System.Windows.Forms.ComboBox cboState;
        private System.Windows.Forms.ComboBox cboLicenseType;
		private System.Windows.Forms.ComboBox cboPreferedLng;
 		private System.Windows.Forms.CheckBox chkDownloadMassMemory;
        private UIDataGrid dbgrdDriverCard;
        private UIDataGrid dbgrdLicense;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Panel pnlContentNavBar;
		private System.Windows.Forms.Panel pnlCountryIdentifier;
		private MainWindow appWindow;
        private System.Data.DataColumn dCol;
        private long dColIndex;
        /// <summary>
        /// This starts as null, so any code that reads it must handle the null before a site has
        /// been assigned.
        /// </summary>
        private string m_strSiteID = null;
		private System.Data.DataColumn dDataCol;
		/// <summary>
		/// This starts at zero. It is a long, so it is wider than the int counters declared further
		/// down.
		/// </summary>
		private long m_lColIndex = 0;
        private string m_strParamCode;
		private string m_strDriverCode;
		private string m_strTitle;
		private string m_strSurname;
		private string m_strForename;
		private string m_strMaidenName;
		private string m_strAssignedSite;
		private string m_strAssignedVehicle;
		private string m_strHiringDate;
		private string m_strTransportType;
		private string m_strLeavingDate;
		private string m_strComments;
		private string m_strAddress1;
		private string m_strAddress2;
		private string m_strStreet;
		private string m_strPostalCode;
		private string m_strPhone;
		private string m_strEMail;
		private string m_strCity;
		private string m_strInsuranceNumber;
		private string m_strNationality;
		private string m_strDateOfBirth;
		private string m_strMaritalStatus;
		private string m_strBirthPlace;
		private string m_strNoOfChildren;
		private string m_strNativeCountry;
		private string m_strLicenseType;
		private string m_strNumber;
		private string m_strValidityDate;
		private string m_strExpiryDate;
		private string m_strLicenseComments;
		private string m_strState;
		private string m_strDate;
		private string m_strAuthority;
		private string m_strPreferedLng;
		private string m_strDownloadMassMemory;
		private System.Windows.Forms.CheckBox chkNightWorker;
		private string m_strNightWorker;
        /// <summary>
        /// These three counters start at zero. They are ints rather than bools, so they can hold
        /// values other than 0 and 1.
        /// </summary>
        int CheckIfTBPersonnelModifyDone1 = 0;
        int CheckIfTBGeneralModifyDone1 = 0;
        int CheckIfTBLicenseModifyDone1 = 0;
        /// <summary>
        /// These three DateTime fields are value types and are never null. Until they are assigned
        /// they hold DateTime.MinValue, so a comparison against an unassigned field always treats
        /// it as earlier than any real date.
        /// </summary>
        DateTime m_dtHiringDate;
        DateTime m_dtCurrentDate;
        DateTime m_dtLeavingDate;
        /// <summary>
        /// This is null until a font is assigned, so it must be checked for null before use.
        /// </summary>
        Font m_Font = null;
        BusinessLayer.BOMasterData m_DrvDetailsBO;
        /// <summary>
        /// This is null until a driver value object is assigned, so it must be checked for null
        /// before its members are read.
        /// </summary>
        private VODriver m_DriverVO = null;
        /// <summary>
        /// This is an int field, so it defaults to zero until the first assignment.
        /// </summary>
        private int m_iReturnVal;
	}
}
