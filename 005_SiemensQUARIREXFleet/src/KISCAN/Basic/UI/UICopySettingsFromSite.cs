/*
 * Builds a small form for copying settings from one site to another, with a source site list, a
 * target site list and a start button. The constructor only runs InitializeComponent.
 * InitializeComponent creates those five controls, places them and wires the button's click to
 * cmbStart_Click.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data.SqlClient;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UICopySettingsFromSite : System.Windows.Forms.Form
	{
		#region Class-Global User Declarations(Program Specifics)
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// InitializeComponent creates only lblCopyFrom, lblCopyTo, cmbSiteFrom, cmbSiteTo and
		/// cmbStart; the other control fields must be assigned before any use.
		/// </summary>
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Button cmdNextRecord;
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
		private System.Windows.Forms.NumericUpDown numupdownRemindAfter;
		private System.Windows.Forms.Label lblExpiredDate;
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
		private System.Windows.Forms.ComboBox cmbSiteTo;
		/// <summary>
		/// Both site lists use DropDownList style, so only listed entries can be chosen and no text
		/// can be typed.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbSiteFrom;
		private System.Windows.Forms.Label lblCopyTo;
		private System.Windows.Forms.Label lblCopyFrom;
		/// <summary>
		/// Despite its prefix this is a Button; its Click runs cmbStart_Click.
		/// </summary>
		private System.Windows.Forms.Button cmbStart;

		private System.Data.DataColumn dCol;
		private long dColIndex; 
		#endregion

		#region Class-Shared Declarations
		/// <summary>
		/// These public panels are not set by the constructor, so the caller assigns them.
		/// </summary>
		public System.Windows.Forms.Panel m_panelContent;
		public System.Windows.Forms.Panel m_panelContentNavBar;
		public System.Windows.Forms.Panel m_panelCountryIdentifier;
		private BOUtilities m_UtilitiesBO;
		private VOCompanyDetails m_CompanyDetailsVO; 
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Creates the form with only the five copy controls in place; no data is loaded here.
		/// </summary>
		public UICopySettingsFromSite()
		{
			//
			// Required for Windows Form Designer support
			//			
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Lays out the copy controls: the source and target site combos under their labels and
		/// the start button.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCopyFrom = new System.Windows.Forms.Label();
			this.lblCopyTo = new System.Windows.Forms.Label();
			this.cmbSiteFrom = new System.Windows.Forms.ComboBox();
			this.cmbSiteTo = new System.Windows.Forms.ComboBox();
			this.cmbStart = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblCopyFrom.Location = new System.Drawing.Point(16, 16);
			this.lblCopyFrom.Name = "lblCopyFrom";
			this.lblCopyFrom.Size = new System.Drawing.Size(120, 16);
			this.lblCopyTo.Location = new System.Drawing.Point(152, 16);
			this.lblCopyTo.Name = "lblCopyTo";
			this.lblCopyTo.Size = new System.Drawing.Size(120, 16);
			this.cmbSiteFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSiteFrom.Location = new System.Drawing.Point(16, 40);
			this.cmbSiteFrom.Name = "cmbSiteFrom";
			this.cmbSiteFrom.Size = new System.Drawing.Size(120, 21);
			this.cmbSiteTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSiteTo.Location = new System.Drawing.Point(152, 40);
			this.cmbSiteTo.Name = "cmbSiteTo";
			this.cmbSiteTo.Size = new System.Drawing.Size(120, 21);
			this.cmbStart.Location = new System.Drawing.Point(197, 80);
			this.cmbStart.Name = "cmbStart";
			this.cmbStart.Size = new System.Drawing.Size(75, 23);
			this.cmbStart.Click += new System.EventHandler(this.cmbStart_Click);
			this.ClientSize = new System.Drawing.Size(292, 120);
			this.Controls.Add(this.lblCopyFrom);
			this.Controls.Add(this.lblCopyTo);
			this.Controls.Add(this.cmbSiteFrom);
			this.Controls.Add(this.cmbSiteTo);
			this.Controls.Add(this.cmbStart);
			this.Name = "UICopySettingsFromSite";
			this.ResumeLayout(false);
		}

		#region Form Methods
		private void cmbStart_Click(object sender, System.EventArgs e)
		{
			
		}
		#endregion
	
	}
}
