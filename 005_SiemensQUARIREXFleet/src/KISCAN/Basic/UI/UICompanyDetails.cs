using System;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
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

		/// <summary>
		/// Set when the shown values differ from the saved ones; the main window's callback asks
		/// to save then.
		/// </summary>
		private bool m_bDirty = false;

		#region Buttons and fields
		/// <summary>
		/// Sets the fields and buttons for the current operation.
		/// </summary>
		public void SetButtons()
		{
			try
			{
				Logger.GetInstance().Log("Inside Set buttons function, button clicked = " + m_appWindow.Globals.CurrentOperation, "SetButtons", "UICompanyDetails");
				string strOperation = m_appWindow.Globals.CurrentOperation;
				bool bEditing = (strOperation == "Add" || strOperation == "Modify");
				if (bEditing)
				{
					EnableAll();
					// Entering Modify reads the company's time stamp, which the update is checked
					// against.
					if (strOperation == "Modify")
					{
						FetchNewTimeStamp();
					}
				}
				else
				{
					DisableFileds();
					cboCountry.Enabled = false;
					cboTimeZone.Enabled = false;
					chkDaylghtAdjstmt.Enabled = false;
					numupdownRemindAfter.Enabled = false;
					dudExpiredDate.Enabled = false;
					cboDefaultSite.Enabled = false;
					cboDBName.Enabled = false;
					txtDatabase.Enabled = false;
					txtIFSVUFile.Enabled = false;
					txtIFSDCFile.Enabled = false;
					txtIFSSVFile.Enabled = false;
					txtArchiveVUFile.Enabled = false;
					txtArchiveDCFile.Enabled = false;
				}
				cmdSave.Enabled = bEditing;
				cmdClear.Enabled = bEditing;
				cmdAdd.Enabled = !bEditing;
				cmdModify.Enabled = !bEditing;
				cmdDelete.Enabled = !bEditing;
				bool bNavigate = (strOperation != "Add" && strOperation != "SaveOnAdd");
				cmdFirstRecord.Enabled = bNavigate;
				cmdPreviousRecord.Enabled = bNavigate;
				cmdNextRecord.Enabled = bNavigate;
				cmdLastRecord.Enabled = bNavigate;
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + exp.Message, "SetButtons", "UICompanyDetails");
			}
		}

		/// <summary>
		/// Enables every entry field of the form.
		/// </summary>
		private void EnableAll()
		{
			Logger.GetInstance().Log("Function called to enable all controls on the screen", "EnableAll", "UICompanyDetails");
			Control[] arrFields = new Control[] { txtCompanyCode, txtCompanyDesc, numupdownStorageMonth, numupdownRemindAfter,
				dudExpiredDate, txtAddress1, txtAddress2, txtPostalCode, txtCity, txtEMail, txtTelephone, txtFax, txtContact,
				cboCountry, cboTimeZone, chkDaylghtAdjstmt, cboDefaultSite, txtIFSVUFile, txtIFSDCFile, txtIFSSVFile,
				txtArchiveVUFile, txtArchiveDCFile };
			foreach (Control ctlField in arrFields)
			{
				ctlField.Enabled = true;
			}
		}

		/// <summary>
		/// Empties the fields and puts the retention values back to their defaults.
		/// </summary>
		private void ClearAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear all controls on the screen", "ClearAll", "UICompanyDetails");
				txtCompanyCode.Text = "";
				txtCompanyDesc.Text = "";
				txtAddress1.Text = "";
				txtAddress2.Text = "";
				txtPostalCode.Text = "";
				txtCity.Text = "";
				txtEMail.Text = "";
				txtTelephone.Text = "";
				txtFax.Text = "";
				txtContact.Text = "";
				txtDatabase.Text = "";
				numupdownStorageMonth.Value = 13;
				numupdownRemindAfter.Value = 5;
				chkDaylghtAdjstmt.Checked = false;
				txtIFSVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod", Globals.GetInstance().Culture);
				txtIFSDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod", Globals.GetInstance().Culture);
				txtIFSSVFile.Text = ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod", Globals.GetInstance().Culture);
				txtArchiveVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod", Globals.GetInstance().Culture);
				txtArchiveDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod", Globals.GetInstance().Culture);
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + exp.Message, "ClearAll", "UICompanyDetails");
			}
		}

		/// <summary>
		/// Resets the remembered values to those of an empty new company.
		/// </summary>
		private void InitForAddChanges()
		{
			Logger.GetInstance().Log("Initialising for add changes", "InitForAddChanges", "UICompanyDetails");
			m_strCode = "";
			m_strDesc = "";
			m_strAddress1 = "";
			m_strAddress2 = "";
			m_strCity = "";
			m_strContact = "";
			m_strDatabase = "";
			m_strEMail = "";
			m_strFax = "";
			m_strPostalCode = "";
			m_strTelephone = "";
			m_strnumupdownStorageMonth = "13";
			m_strnumupdownRemindAfter = "5";
			m_bDirty = false;
		}

		/// <summary>
		/// In Add mode: 1 when anything was entered in the company's text fields.
		/// </summary>
		private int CheckForChanges()
		{
			m_iChangesMade = 0;
			if (txtCompanyCode.Text.Trim() != "" || txtCompanyDesc.Text.Trim() != "" || txtAddress1.Text.Trim() != ""
				|| txtAddress2.Text.Trim() != "" || txtPostalCode.Text.Trim() != "" || txtCity.Text.Trim() != ""
				|| txtEMail.Text.Trim() != "" || txtTelephone.Text.Trim() != "" || txtFax.Text.Trim() != "" || txtContact.Text.Trim() != "")
			{
				m_iChangesMade = 1;
			}
			return m_iChangesMade;
		}

		/// <summary>
		/// In Modify mode: 1 when a field differs from the value shown when the record was loaded.
		/// </summary>
		private int CheckIfModifyDone()
		{
			m_iChangesMade = 0;
			if (m_strCode != txtCompanyCode.Text.Trim() || m_strDesc != txtCompanyDesc.Text.Trim()
				|| m_strAddress1 != txtAddress1.Text.Trim() || m_strAddress2 != txtAddress2.Text.Trim()
				|| m_strPostalCode != txtPostalCode.Text.Trim() || m_strCity != txtCity.Text.Trim()
				|| m_strEMail != txtEMail.Text.Trim() || m_strTelephone != txtTelephone.Text.Trim()
				|| m_strFax != txtFax.Text || m_strContact != txtContact.Text.Trim()
				|| m_strnumupdownStorageMonth != numupdownStorageMonth.Value.ToString().Trim()
				|| m_strnumupdownRemindAfter != numupdownRemindAfter.Value.ToString().Trim()
				|| m_strIFSVUFile != txtIFSVUFile.Text.Trim() || m_strIFSDCFile != txtIFSDCFile.Text.Trim()
				|| m_strIFSSVFile != txtIFSSVFile.Text.Trim() || m_strArchiveVUFile != txtArchiveVUFile.Text.Trim()
				|| m_strArchiveDCFile != txtArchiveDCFile.Text.Trim() || m_strTimeZone_text != cboTimeZone.Text.Trim()
				|| m_strCountryName != cboCountry.Text || m_strDeleteExpired != dudExpiredDate.Text)
			{
				m_iChangesMade = 1;
			}
			return m_iChangesMade;
		}

		/// <summary>
		/// Reads the shown company's update stamp into Globals.strTimeStamp_CompanyDet, which the
		/// update compares.
		/// </summary>
		private void FetchNewTimeStamp()
		{
			DsTimestamp.Clear();
			int iRetValue = new DBUtilities().GetCompanyDetTimeStamp(Globals.CompanyID, ref DsTimestamp);
			if (iRetValue == 0 && DsTimestamp.Tables.Count > 0 && DsTimestamp.Tables[0].Rows.Count > 0)
			{
				Globals.strTimeStamp_CompanyDet = DsTimestamp.Tables[0].Rows[0][0].ToString();
			}
			blnTimeStampError = false;
		}
		#endregion

		#region Lists
		private void PopulateCountryList()
		{
			try
			{
				m_dsCountryList = new DataSet();
				if (m_UtilitiesBO.GetCountryList(ref m_dsCountryList) == 0)
				{
					cboCountry.DataSource = m_dsCountryList.Tables[0];
					cboCountry.DisplayMember = "KF_COUNTRY_NAME";
					cboCountry.ValueMember = "KF_COUNTRY_CODE";
				}
				else
				{
					Logger.GetInstance().Log("Error in getting Country Name from database", "PopulateCountryList", "UICompanyDetails");
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.CountryComboError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error: " + e.Message, "PopulateCountryList", "UICompanyDetails");
				MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.CountryComboError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Fills the time zone combo, shown by localized name, and notes the GMT zone that a new
		/// company starts with.
		/// </summary>
		private void GetTimeZonesData()
		{
			try
			{
				m_dsTimeZone = new DataSet();
				if (m_UtilitiesBO.GetTimeZone(ref m_dsTimeZone) == 0)
				{
					foreach (DataRow drZone in m_dsTimeZone.Tables["KT_TIMEZONES"].Rows)
					{
						drZone["TimeZone_Name"] = ResourceHandler.GetValue("TimeZone." + drZone["KF_TIMEZONE"], Globals.GetInstance().Culture).Trim();
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilties.TimeZoneError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				DataView dvTimezone = m_dsTimeZone.Tables[0].DefaultView;
				dvTimezone.Sort = "TimeZone_Name";
				cboTimeZone.DataSource = dvTimezone;
				cboTimeZone.DisplayMember = "TimeZone_Name";
				cboTimeZone.ValueMember = "KF_TIMEZONE";
				DataView dvGMT = new DataView(m_dsTimeZone.Tables[0]);
				dvGMT.RowFilter = "KF_TIMEZONE = 'GMTStandardTime'";
				m_strCurrentTimeZone = dvGMT[0]["KF_TIMEZONE"].ToString();
				m_strCurrentTimeZone_GMT = m_strCurrentTimeZone;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error: " + e.Message, "GetTimeZonesData", "UICompanyDetails");
			}
		}

		/// <summary>
		/// Fills the default site combo with the sites of the given company database.
		/// </summary>
		private void GetSiteList(string strDBName)
		{
			try
			{
				m_dsSiteList = new DataSet();
				if (m_UtilitiesBO.GetSiteListComp(strDBName, ref m_dsSiteList) == 0)
				{
					cboDefaultSite.DataSource = m_dsSiteList.Tables[0];
					cboDefaultSite.DisplayMember = "KF_SITE_NAME";
					cboDefaultSite.ValueMember = "KF_SITE_CODE";
				}
				else
				{
					Logger.GetInstance().Log("Error in getting site list from database", "GetSiteList", "UICompanyDetails");
					MessageBox.Show(ResourceHandler.GetValue("SiteList.SiteError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error: " + e.Message, "GetSiteList", "UICompanyDetails");
				MessageBox.Show(ResourceHandler.GetValue("SiteList.SiteError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Fills the control with every time of day from 23:59 down to 00:00.
		/// </summary>
		private void FillTime(DomainUpDown dudTime)
		{
			for (int i = 23; i >= 0; i--)
			{
				for (int j = 59; j >= 0; j--)
				{
					dudTime.Items.Add(i.ToString("00") + ":" + j.ToString("00"));
				}
			}
		}

		private void cboTimeZone_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboTimeZone.Text != "")
			{
				tpTimeZone.SetToolTip(this.cboTimeZone, cboTimeZone.Text);
			}
		}

		/// <summary>
		/// A change of country resets the retention periods to their defaults.
		/// </summary>
		private void cboCountry_SelectedValueChanged(object sender, EventArgs e)
		{
			txtIFSVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod", Globals.GetInstance().Culture);
			txtIFSDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod", Globals.GetInstance().Culture);
			txtIFSSVFile.Text = ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod", Globals.GetInstance().Culture);
			txtArchiveVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod", Globals.GetInstance().Culture);
			txtArchiveDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod", Globals.GetInstance().Culture);
		}

		/// <summary>
		/// Choosing an existing database offers that database's sites as default site.
		/// </summary>
		private void cboDBName_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboDBName.Enabled && cboDBName.Text != "")
			{
				GetSiteList(cboDBName.Text);
			}
		}
		#endregion

		#region Navigation
		private void CmdFirstClick(object sender, EventArgs e)
		{
			ShowRecord(0, "CmdFirstClick");
		}

		private void CmdPreviousClick(object sender, EventArgs e)
		{
			ShowRecord(m_iCurRec - 1, "CmdPreviousClick");
		}

		private void CmdNextClick(object sender, EventArgs e)
		{
			ShowRecord(m_iCurRec + 1, "CmdNextClick");
		}

		private void cmdLastClick(object sender, EventArgs e)
		{
			ShowRecord(dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count - 1, "cmdLastClick");
		}

		/// <summary>
		/// Shows the company at iRecord when it lies within the list and is not the one shown.
		/// </summary>
		private void ShowRecord(int iRecord, string strMethod)
		{
			try
			{
				Logger.GetInstance().Log("Navigation button clicked", strMethod, "UICompanyDetails");
				if (dsCompanyDetails == null || iRecord < 0 || iRecord > dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count - 1 || iRecord == m_iCurRec)
				{
					return;
				}
				ClearAll();
				Show(ref dsCompanyDetails, iRecord);
				Globals.CompanyID = dsCompanyDetails.Tables["KT_ACCOUNT"].Rows[m_iCurRec]["CompanyID"].ToString();
				FetchNewTimeStamp();
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + exp.Message, strMethod, "UICompanyDetails");
			}
		}

		/// <summary>
		/// Goes back to the company list.
		/// </summary>
		private void CmdBackClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Back button clicked", "CmdBackClick", "UICompanyDetails");
				UICompanyList objCompanyList = new UICompanyList(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + exp.Message, "CmdBackClick", "UICompanyDetails");
			}
		}

		/// <summary>
		/// Add: empties the fields. Modify: shows the stored record again and leaves editing.
		/// </summary>
		private void cmdClear_Click(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Clear button clicked", "cmdClear_Click", "UICompanyDetails");
				if (m_appWindow.Globals.CurrentOperation == "Add")
				{
					ClearAll();
					txtCompanyCode.Focus();
				}
				else if (m_appWindow.Globals.CurrentOperation == "Modify")
				{
					m_appWindow.Globals.CurrentOperation = "DoubleClick";
					ClearAll();
					Show(ref dsCompanyDetails, m_iCurRec);
					SetButtons();
				}
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + exp.Message, "cmdClear_Click", "UICompanyDetails");
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Checks the entries, then adds the company or updates the shown one, reloads the list
		/// and shows the saved company.
		/// </summary>
		private void CmdSaveClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Save button clicked", "CmdSaveClick", "UICompanyDetails");
				m_bSaveSuccess = false;
				m_bResult = false;
				string strOperation = m_appWindow.Globals.CurrentOperation;
				txtCompanyCode.Text = txtCompanyCode.Text.Replace("\"", "");
				txtCompanyDesc.Text = txtCompanyDesc.Text.Replace("\"", "");
				if (txtCompanyCode.Text.Trim() == "")
				{
					SaveMessage("UtilityCompany.CompanmyCodeNull", txtCompanyCode);
					return;
				}
				if (txtCompanyDesc.Text.Trim() == "")
				{
					SaveMessage("UtilityCompany.CompanyDescNull", txtCompanyDesc);
					return;
				}
				if (m_UtilitiesBO.CheckDuplicateCompanyCode(txtCompanyCode.Text.Trim()) == 1
					&& txtCompanyCode.Text.Trim().ToUpperInvariant() != m_strCode.Trim().ToUpperInvariant())
				{
					SaveMessage("CompanyDetails.SameCode", txtCompanyCode);
					return;
				}
				if (txtEMail.Text != "" && !Validator.CheckEMailID(txtEMail.Text))
				{
					SaveMessage("UtilityCompany.EMailIDFormatError", txtEMail);
					return;
				}
				TextBox[] arrRetention = new TextBox[] { txtIFSVUFile, txtIFSDCFile, txtIFSSVFile, txtArchiveVUFile, txtArchiveDCFile };
				foreach (TextBox txtRetention in arrRetention)
				{
					if (txtRetention.Text.Trim() == "")
					{
						SaveMessage("CompanyUtilities.DataRetentionPeriodMandatory", txtRetention);
						return;
					}
					if (!Validator.CheckNumericBool(txtRetention.Text.Trim()))
					{
						SaveMessage("CompanyUtilities.NumericValue", txtRetention);
						return;
					}
					if (Convert.ToInt32(txtRetention.Text.Trim()) == 0)
					{
						SaveMessage("CompanyUtilities.ZeroNotAllowed", txtRetention);
						return;
					}
				}

				m_CompanyDetailsVO = new VOCompanyDetails();
				m_CompanyDetailsVO.CompanyID = (strOperation == "Add") ? "0" : Globals.CompanyID;
				m_CompanyDetailsVO.CompanyCode = txtCompanyCode.Text.Trim();
				m_CompanyDetailsVO.CompanyDescription = txtCompanyDesc.Text.Trim();
				m_CompanyDetailsVO.Address1 = txtAddress1.Text.Replace("\"", "");
				m_CompanyDetailsVO.Address2 = txtAddress2.Text.Replace("\"", "");
				m_CompanyDetailsVO.Postalcode = txtPostalCode.Text;
				m_CompanyDetailsVO.City = txtCity.Text.Replace("\"", "");
				m_CompanyDetailsVO.EMail = txtEMail.Text;
				m_CompanyDetailsVO.Telephone = txtTelephone.Text;
				m_CompanyDetailsVO.FAX = txtFax.Text;
				m_CompanyDetailsVO.Contact = txtContact.Text.Replace("\"", "");
				m_CompanyDetailsVO.StorageMonths = Convert.ToUInt16(numupdownStorageMonth.Value);
				m_CompanyDetailsVO.RemindAfter = Convert.ToUInt16(numupdownRemindAfter.Value);
				// A new database is typed in txtDatabase; an existing one is chosen in cboDBName,
				// except for company 1, whose database is only shown in txtDatabase.
				bool bTypedDB = (strOperation == "Add") ? optCreateNew.Checked : (Convert.ToInt32(Globals.CompanyID) == 1);
				m_CompanyDetailsVO.DBName = bTypedDB ? txtDatabase.Text.Trim() : cboDBName.Text.Trim();
				m_CompanyDetailsVO.CountryCode = (cboCountry.SelectedValue == null) ? "" : cboCountry.SelectedValue.ToString();
				m_CompanyDetailsVO.TimeZone = (cboTimeZone.SelectedValue == null) ? "" : cboTimeZone.SelectedValue.ToString();
				DataRow[] arrZone = m_dsTimeZone.Tables[0].Select("KF_TIMEZONE = '" + m_CompanyDetailsVO.TimeZone.Replace("'", "''") + "'");
				m_CompanyDetailsVO.TimeZoneOffset = (arrZone.Length > 0) ? arrZone[0]["KF_TIMEZONE_OFFSET"].ToString() : "";
				m_CompanyDetailsVO.DaylightChange = chkDaylghtAdjstmt.Checked;
				m_CompanyDetailsVO.DefSiteCode = (cboDefaultSite.SelectedValue == null) ? "0" : cboDefaultSite.SelectedValue.ToString();
				m_CompanyDetailsVO.IFSVUFile = Convert.ToUInt16(txtIFSVUFile.Text.Trim());
				m_CompanyDetailsVO.IFSDCFile = Convert.ToUInt16(txtIFSDCFile.Text.Trim());
				m_CompanyDetailsVO.IFSSVFile = Convert.ToUInt16(txtIFSSVFile.Text.Trim());
				m_CompanyDetailsVO.ArchiveVUFile = Convert.ToUInt16(txtArchiveVUFile.Text.Trim());
				m_CompanyDetailsVO.ArchiveDCFile = Convert.ToUInt16(txtArchiveDCFile.Text.Trim());

				DBUtilities objDBUtilities = new DBUtilities();
				// "Create new" makes the database and runs DBScripts\NewCompany.XML in it; "existing"
				// joins the company to a database the server already has.
				int iResult = (strOperation != "Add")
					? objDBUtilities.UpdateCompanyDetails(ref m_CompanyDetailsVO, Globals.CompanyID)
					: optCreateNew.Checked ? objDBUtilities.InsertCompanyDetails(ref m_CompanyDetailsVO)
					: objDBUtilities.InsertCompanyDetailsUpdateDB(ref m_CompanyDetailsVO);
				if (iResult == (int)ReturnValues.RC_NOREC_UPD || iResult == (int)ReturnValues.RC_COMPANY_UPD_NOREC)
				{
					MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					blnTimeStampError = true;
				}
				else if (iResult != 0)
				{
					Logger.GetInstance().Log("Record could not be saved : " + iResult, "CmdSaveClick", "UICompanyDetails");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.CompanyDetailSaveFailure", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else
				{
					m_bSaveSuccess = true;
					m_bResult = true;
					Globals.CompanyID = m_CompanyDetailsVO.CompanyID;
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.CompanyDetailSaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				m_appWindow.Globals.CurrentOperation = (strOperation == "Add") ? "SaveOnAdd" : "SaveOnModify";
				if (blnTimeStampError)
				{
					m_appWindow.Globals.CurrentOperation = "DoubleClick";
				}
				if (m_UtilitiesBO.GetCompanyList(ref dsCompanyDetails) != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				m_iCurRec = 0;
				for (int i = 0; i < dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count; i++)
				{
					if (dsCompanyDetails.Tables["KT_ACCOUNT"].Rows[i]["CompanyID"].ToString() == Globals.CompanyID)
					{
						m_iCurRec = i;
						break;
					}
				}
				m_iPageSaved = 1;
				ClearAll();
				SetButtons();
				if (dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count > 0)
				{
					Show(ref dsCompanyDetails, m_iCurRec);
					Globals.CompanyID = dsCompanyDetails.Tables["KT_ACCOUNT"].Rows[m_iCurRec]["CompanyID"].ToString();
					FetchNewTimeStamp();
				}
				m_bDirty = false;
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + exp.Message, "CmdSaveClick", "UICompanyDetails");
			}
		}

		/// <summary>
		/// Shows the message under strKey and puts the focus on the field to correct.
		/// </summary>
		private void SaveMessage(string strKey, Control ctlField)
		{
			Logger.GetInstance().Log("Save refused : " + strKey, "CmdSaveClick", "UICompanyDetails");
			MessageBox.Show(ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
			ctlField.Focus();
		}
		#endregion
	}

}
