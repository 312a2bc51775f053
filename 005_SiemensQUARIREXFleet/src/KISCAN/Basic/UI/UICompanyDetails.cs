using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data.SqlClient;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UICompanyDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Partial class. Fields declared here are shared with the other parts of the form, so
		/// removing one breaks any part that uses it.
		/// </summary>
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Button cmdNextRecord;
		/// <summary>
		/// Internal controls are visible across this assembly, so renaming one or reducing its
		/// access can break other types in the assembly.
		/// </summary>
		internal System.Windows.Forms.Button cmdLastRecord;
		internal System.Windows.Forms.Button cmdAdd;
		internal System.Windows.Forms.Button cmdPreviousRecord;
		internal System.Windows.Forms.Button cmdFirstRecord;
		internal System.Windows.Forms.Button cmdBack;
		internal System.Windows.Forms.Button cmdModify;
		internal System.Windows.Forms.Button cmdSave;
		internal System.Windows.Forms.Button cmdClear;
		internal System.Windows.Forms.Button cmdDelete;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.GroupBox grpbxDatabase;
		private System.Windows.Forms.RadioButton optCreateNew;
		private System.Windows.Forms.RadioButton optExisting;
		private System.Windows.Forms.TextBox txtDatabase;
		private System.Windows.Forms.ComboBox cboDBName;
		private System.Windows.Forms.Label lblDays;
		/// <summary>
		/// NumericUpDown values are decimal and are clamped to the control's Minimum and Maximum,
		/// so code reading them gets a value within that range.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numupdownRemindAfter;
		private System.Windows.Forms.Label lblExpiredDate;
		/// <summary>
		/// A DomainUpDown holds text items, so its selection comes back as a string and has to be
		/// parsed before use as a date.
		/// </summary>
		private System.Windows.Forms.DomainUpDown dudExpiredDate;
		private System.Windows.Forms.Label lblRemindAfter;
		private System.Windows.Forms.NumericUpDown numupdownStorageMonth;
		internal System.Windows.Forms.Label lblStorageMonth;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.GroupBox grpContact;
		private System.Windows.Forms.TextBox txtContact;
		private System.Windows.Forms.TextBox txtFax;
		private System.Windows.Forms.TextBox txtTelephone;
		private System.Windows.Forms.TextBox txtEMail;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.TextBox txtPostalCode;
		private System.Windows.Forms.TextBox txtAddress2;
		internal System.Windows.Forms.Label lblPostalCode;
		internal System.Windows.Forms.Label lblEMail;
		internal System.Windows.Forms.Label lblTelephone;
		internal System.Windows.Forms.Label lblContact;
		internal System.Windows.Forms.Label lblAddress2;
		internal System.Windows.Forms.Label lblAddress1;
		private System.Windows.Forms.TextBox txtAddress1;
		private System.Windows.Forms.GroupBox grpGeneral;
		private System.Windows.Forms.TextBox txtCompanyDesc;
		private System.Windows.Forms.TextBox txtCompanyCode;
		internal System.Windows.Forms.Label lblCompanyDesc;
		internal System.Windows.Forms.Label lblCompanyCode;
		private System.Windows.Forms.Splitter sptCmn2;
		private System.Windows.Forms.Splitter sptCmn1;
		private System.Windows.Forms.ComboBox cboCountry;
		private System.Windows.Forms.ComboBox cboTimeZone;
		internal System.Windows.Forms.Label lblCountry;
		internal System.Windows.Forms.Label lblTimeZone;
		/// <summary>
		/// A CheckBox gives a true or false value for the daylight saving setting.
		/// </summary>
		private System.Windows.Forms.CheckBox chkDaylghtAdjstmt;
		private System.Windows.Forms.GroupBox grpRetentionPrd;
		internal System.Windows.Forms.Label lblIFSDays;
		internal System.Windows.Forms.Label lblArchiveMonths;
		internal System.Windows.Forms.Label lblIFSVUFile;
		internal System.Windows.Forms.Label lblArchiveVUFile;
		internal System.Windows.Forms.Label lblIFSDCFile;
		internal System.Windows.Forms.Label lblArchiveDCFile;
		internal System.Windows.Forms.Label lblIFSSVFile;
		private System.Windows.Forms.TextBox txtIFSVUFile;
		private System.Windows.Forms.TextBox txtIFSDCFile;
		private System.Windows.Forms.TextBox txtIFSSVFile;
		private System.Windows.Forms.TextBox txtArchiveVUFile;
		private System.Windows.Forms.TextBox txtArchiveDCFile;
		internal System.Windows.Forms.Label lblDefaultSite;
		private System.Windows.Forms.ComboBox cboDefaultSite;

		/// <summary>
		/// dCol and dColIndex live on the form instance, so their values stay between calls.
		/// </summary>
		private System.Data.DataColumn dCol;
		private long dColIndex; 

		#region Class-Shared Declarations
		/// <summary>
		/// Public panels can be reached from outside the form, so changing their names or types
		/// affects any code that uses them.
		/// </summary>
		public System.Windows.Forms.Panel m_panelContent;
		public System.Windows.Forms.Panel m_panelContentNavBar;
		public System.Windows.Forms.Panel m_panelCountryIdentifier;
		/// <summary>
		/// Both references are null until assigned; nothing in this part sets them.
		/// </summary>
		private VOCompanyDetails m_CompanyDetailsVO; 
		#endregion
	}

}
