/*
 * Shows one driver record on the tabbed driver details form and keeps its fields, buttons, licence
 * grid and card grid in step with the operation in progress. Show takes a row from the caller's
 * KT_DRIVER table, fills the General and Personnel tabs, then reloads licences and cards through
 * the business layer, keyed by appWindow.Globals.DriverCode. appWindow.Globals.CurrentOperation,
 * set outside these methods, decides what SetButtons enables, what ClearAll keeps and whether
 * AutoSaveonNavigate asks to save. Update stamps are read into static Globals fields when Modify
 * starts or a licence is opened. Most methods catch their own exceptions, show a message and log
 * them rather than rethrow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using System.Data.OleDb;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for Driver UI
    /// </summary>
    public partial class UIDriverDetails
    {

		/// <summary>
		/// The controls below are reached by name from the show, clear, enable and save helpers;
		/// SetEntryFields, EnableLicenseFields and MakeTextForSaving list many of them in arrays,
		/// so a renamed or added field has to be changed there too or it keeps its old state.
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
        /// <summary>
        /// Both grids get their data through SetDataBinding and their look through a table style
        /// that MakeGridReadOnly attaches after each binding.
        /// </summary>
        private UIDataGrid dbgrdDriverCard;
        private UIDataGrid dbgrdLicense;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Panel pnlContentNavBar;
		private System.Windows.Forms.Panel pnlCountryIdentifier;
		/// <summary>
		/// Owner window that supplies the shared Globals (CurrentOperation, DriverCode) and the
		/// BindingContext used to reach the grids' currency managers. Nearly every method reads it,
		/// so it has to be set before Show or any button handler runs.
		/// </summary>
		private MainWindow appWindow;
        private System.Data.DataColumn dCol;
        private long dColIndex;
        private string m_strSiteID = null;
		private System.Data.DataColumn dDataCol;
		private long m_lColIndex = 0;
        private string m_strParamCode;
		/// <summary>
		/// Values of the General tab taken when editing began, read by CheckIfTBGeneralModifyDone.
		/// Driver code, surname, forename, maiden name, both dates and comments are compared with
		/// trimmed control text without trimming the stored value, so they must be stored trimmed
		/// or they always count as changed. Title, assigned site, assigned vehicle and transport
		/// type are trimmed there, so a null in any of them throws and the check returns -1.
		/// </summary>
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
		/// <summary>
		/// Compared with cboPreferedLng.SelectedValue, whose ValueMember is KF_LANG_CODE, so it
		/// must hold a language code, not the description; the comparison is skipped while nothing
		/// is selected.
		/// </summary>
		private string m_strPreferedLng;
		/// <summary>
		/// Compared with Convert.ToInt32(chkDownloadMassMemory.Checked).ToString(), which is only
		/// ever "0" or "1"; a stored "True" (a form Show accepts from the row) would always count
		/// as a change.
		/// </summary>
		private string m_strDownloadMassMemory;
		private System.Windows.Forms.CheckBox chkNightWorker;
		private string m_strNightWorker;
        int CheckIfTBPersonnelModifyDone1 = 0;
        int CheckIfTBGeneralModifyDone1 = 0;
        int CheckIfTBLicenseModifyDone1 = 0;
        DateTime m_dtHiringDate;
        DateTime m_dtCurrentDate;
        DateTime m_dtLeavingDate;
        Font m_Font = null;
        /// <summary>
        /// Business object for the driver list, licence and card queries; each call returns 0 on
        /// success, and any other value is reported to the user as an error.
        /// </summary>
        BusinessLayer.BOMasterData m_DrvDetailsBO;
        /// <summary>
        /// Value object for the driver being edited; Show writes its DriverCode, and RemoveQuotes
        /// rewrites its name fields in place.
        /// </summary>
        private VODriver m_DriverVO = null;
        private int m_iReturnVal;
		/// <summary>
		/// Set when a field is edited and cleared once the screen values are taken as saved.
		/// </summary>
		private bool m_bDirty = false;

		#region Show and clear
		/// <summary>
		/// Shows the KT_DRIVER row at m_index of indsDriver on the General and Personnel tabs and
		/// loads the driver's licences and cards.
		/// </summary>
		public void Show(ref DataSet indsDriver, int m_index)
		{
			// The cursor is kept so it can be put back at the end; the restore sits after the
			// catch, so it also runs when filling the fields fails.
			Cursor curCursor = Cursor.Current;
			try
			{
				Logger.GetInstance().Log("Show function called to show details screen", "Show", "UIDriverDetails");
				Cursor.Current = Cursors.WaitCursor;
				// A DataSet is a reference type, so m_dsDriverDetails now refers to the caller's
				// object; later reloads in GetDSDriverSaveOnAdd and CheckDriverExists go through
				// this field.
				m_dsDriverDetails = indsDriver;
				m_iCurRec = m_index;
				// An index outside the table throws here, before any control is written, so after
				// the error message the form still shows the previous driver.
				DataRow drDriver = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec];

				// kf_drv_code is the key used for licence, card and stamp lookups and for
				// GetOriginalRowId, while the Reference column is the code the user sees and edits
				// in txtDriverCode.
				appWindow.Globals.DriverCode = drDriver["kf_drv_code"].ToString();
				m_DriverVO.DriverCode = appWindow.Globals.DriverCode;
				txtDriverCode.Text = drDriver["Reference"].ToString();
				cboTitle.Text = drDriver["Title"].ToString();
				txtSurname.Text = drDriver["Surname"].ToString();
				txtForename.Text = drDriver["Forename"].ToString();
				txtMaidenName.Text = drDriver["KF_MAIDEN_NM"].ToString();
				txtHiringDate.Text = DateText(drDriver["StartDate"]);
				txtLeavingDate.Text = DateText(drDriver["FinishDate"]);

				// The site is selected first: its change handler refills the vehicle combo, which
				// is then set to the driver's vehicle.
				string strSiteCode = drDriver["KF_SITE_CODE"].ToString();
				// The fill returns the code of the selected site; a null code or a null site
				// DataSet shows error -151, but the rest of the record is still filled.
				m_strSiteCode = DBGlobals.FillSiteCombo(strSiteCode, cboAssignedSite, ref m_dsSite);
				if (m_dsSite == null || m_strSiteCode == null)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// The vehicle list is built for the row's own site code, with the driver's vehicle
				// code as the one to select.
				DBGlobals.FillVehicleCombo(drDriver["KF_VEH_CODE"].ToString(), cboAssignedVehicle, ref m_VehicleDS, strSiteCode);

				string strTransType = drDriver["KF_TRANSPORT_TYPE"].ToString();
				// The column holds a code and the combo shows its translation: a stored value v is
				// shown as the resource text under "TransportType." + v, and an empty value shows
				// an empty combo without a lookup.
				cboTransportType.Text = (strTransType == "") ? "" : ResourceHandler.GetValue("TransportType." + strTransType, Globals.GetInstance().Culture);
				txtComments.Text = drDriver["KF_TXT"].ToString();
				// This only matches an item if GetLanguageList has already bound the combo with
				// KF_LANG_CODE as ValueMember.
				cboPreferedLng.SelectedValue = drDriver["KF_PREFERRED_LANG"].ToString();
				// A bit column read through a DataRow gives "True" or "False" from ToString, a
				// numeric one "1" or "0", so both true forms are accepted; anything else,
				// including an empty value from DBNull, leaves the box unchecked.
				chkDownloadMassMemory.Checked = (drDriver["KF_DOWNLOADMASSMEMORY"].ToString() == "1" || drDriver["KF_DOWNLOADMASSMEMORY"].ToString() == "True");
				// Whatever CheckNightWorker does to chkNightWorker for this site, the next line
				// sets Checked from the row afterwards.
				CheckNightWorker(strSiteCode);
				chkNightWorker.Checked = (drDriver["KF_NIGHTWORKER"].ToString() == "1" || drDriver["KF_NIGHTWORKER"].ToString() == "True");

				txtAddress1.Text = drDriver["KF_ADDRESS_LINE1"].ToString();
				txtAddress2.Text = drDriver["KF_address_line2"].ToString();
				txtStreet.Text = drDriver["kf_street"].ToString();
				txtPostalCode.Text = drDriver["kf_post_code"].ToString();
				txtCity.Text = drDriver["kf_city"].ToString();
				txtEMail.Text = drDriver["kf_email_id"].ToString();
				txtPhone.Text = drDriver["kf_phone_no"].ToString();
				txtIDCardPassport.Text = drDriver["KF_IDCardPassport"].ToString();
				txtInsuranceNumber.Text = drDriver["kf_National_Ins_No"].ToString();
				cboNationality.Text = drDriver["kf_nationality"].ToString();
				txtDateOfBirth.Text = DateText(drDriver["kf_dob"]);
				string strMarStatus = drDriver["kf_mar_status"].ToString();
				// Same code-to-text lookup as the transport type, under the "MaritalStatus."
				// prefix.
				cboMaritalStatus.Text = (strMarStatus == "") ? "" : ResourceHandler.GetValue("MaritalStatus." + strMarStatus, Globals.GetInstance().Culture);
				txtBirthPlace.Text = drDriver["kf_birthplace"].ToString();
				txtChildren.Text = drDriver["kf_no_children"].ToString();
				cboNativeCountry.Text = drDriver["kf_native_country"].ToString();

				InitForModifyGeneralChanges();
				// Resetting the licence selection before the grid is rebound keeps a row index
				// picked for the previous driver from being used on this driver's licences.
				ClearTBLicense();
				LoadLicenseInfo();
				LoadCardInfo();
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "Show", "UIDriverDetails");
			}
			Cursor.Current = curCursor;
		}

		/// <summary>
		/// A date cell as the screen shows it; an empty or null cell gives an empty text.
		/// </summary>
		private string DateText(object objDate)
		{
			// Three empty forms are treated alike: a null reference, DBNull from the database and
			// an empty string; anything else goes through Convert.ToDateTime, which throws on text
			// it cannot read, and the caller's catch handles that.
			if (objDate == null || objDate == DBNull.Value || objDate.ToString() == "")
				return "";
			return CommonFunctions.DateToString(Convert.ToDateTime(objDate));
		}

		/// <summary>
		/// Clears every tab of the form. Site and transport type are kept while adding or
		/// modifying.
		/// </summary>
		public void ClearAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear all controls on the screen", "ClearAll", "UIDriverDetails");
				txtDriverCode.Text = "";
				cboTitle.Text = null;
				txtSurname.Text = "";
				txtForename.Text = "";
				txtMaidenName.Text = "";
				// Any operation other than Add or Modify, including an empty one, clears the site
				// and transport type too.
				if ((appWindow.Globals.CurrentOperation != "Modify") && (appWindow.Globals.CurrentOperation != "Add"))
				{
					cboAssignedSite.Text = null;
					cboTransportType.Text = null;
				}
				// The vehicle is cleared even when the site is kept, so during Add or Modify the
				// user picks a vehicle again for the kept site.
				cboAssignedVehicle.Text = null;
				txtHiringDate.Text = "";
				txtLeavingDate.Text = "";
				txtComments.Text = "";
				chkDownloadMassMemory.Checked = false;
				chkNightWorker.Checked = false;
				// Clearing does not touch m_iCurRec or Globals.DriverCode, so the record position
				// and the driver key survive a clear.
				ClearTBPersonnel();
				ClearTBLicense();
				ClearDrvCard();
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "ClearAll", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Clears the Personnel tab.
		/// </summary>
		private void ClearTBPersonnel()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear the Personnel tab", "ClearTBPersonnel", "UIDriverDetails");
				txtAddress1.Text = "";
				txtAddress2.Text = "";
				txtStreet.Text = "";
				txtPostalCode.Text = "";
				txtCity.Text = "";
				txtEMail.Text = "";
				txtPhone.Text = "";
				txtIDCardPassport.Text = "";
				txtInsuranceNumber.Text = "";
				cboNationality.Text = null;
				txtDateOfBirth.Text = "";
				txtAge.Text = "";
				cboMaritalStatus.Text = null;
				txtBirthPlace.Text = "";
				txtChildren.Text = "";
				cboNativeCountry.Text = null;
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "ClearTBPersonnel", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Clears the licence entry fields and forgets the selected licence.
		/// </summary>
		private void ClearTBLicense()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear the License tab", "ClearTBLicense", "UIDriverDetails");
				ClearLicense();
				// -1 means no licence is selected; DbgrdLicenseItemDoubleClicked stops at a
				// negative index.
				m_iLicenseCurIndex = -1;
				// Forgets the number and type of the licence last opened by a double-click, which
				// FetchNewTimeStamp_License used as its key.
				LicenseNumber = "";
				LicenseType = "";
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "ClearTBLicense", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Empties the licence entry fields.
		/// </summary>
		private void ClearLicense()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear the License fields", "ClearLicense", "UIDriverDetails");
				cboLicenseType.Text = null;
				txtNumber.Text = "";
				txtValidityDate.Text = "";
				txtExpiryDate.Text = "";
				txtLicenseComments.Text = "";
				cboState.Text = null;
				txtDate.Text = "";
				txtAuthority.Text = "";
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "ClearLicense", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Empties the driver card fields and forgets the selected card.
		/// </summary>
		private void ClearDrvCard()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear the Driver card fields", "ClearDrvCard", "UIDriverDetails");
				txtCardNumber.Text = "";
				txtCardIssueDate.Text = "";
				txtCardValidityBegin.Text = "";
				txtCardIssueMemState.Text = "";
				txtCardExpiryDate.Text = "";
				txtCardIssueAuthority.Text = "";
				txtCardNoOfEvents.Text = "";
				txtCardNoOfFaults.Text = "";
				txtCardSerialNum.Text = "";
				txtCardManufacturer.Text = "";
				txtCardActStructLength.Text = "";
				txtCardStructVersion.Text = "";
				txtCardVehicleRecds.Text = "";
				txtCardLastDownload.Text = "";
				txtCardPlaceRecds.Text = "";
				// With -1, cmdDeleteDriverCard_Click answers with the no-selection message until a
				// card row is clicked again.
				m_iCardCurIndex = -1;
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "ClearDrvCard", "UIDriverDetails");
			}
		}
		#endregion

		#region Enable and buttons
		/// <summary>
		/// Switches the General, Personnel and License entry fields on or off together.
		/// </summary>
		private void SetEntryFields(bool bEnabled)
		{
			// txtAge, the card text boxes and the grids are not in this list, so enabling or
			// disabling the form never changes them; a new entry control on the General or
			// Personnel tab must be added here to follow the edit mode.
			Control[] arrFields = new Control[] { txtDriverCode, cboTitle, txtSurname, txtForename, txtMaidenName, cboAssignedSite,
				cboAssignedVehicle, txtHiringDate, cmdHiringDate, txtLeavingDate, cmdLeavingDate, cboTransportType, txtComments,
				cboPreferedLng, chkDownloadMassMemory, chkNightWorker, txtAddress1, txtAddress2, txtStreet, txtPostalCode, txtCity,
				txtEMail, txtPhone, txtIDCardPassport, txtInsuranceNumber, cboNationality, txtDateOfBirth, cmdDateOfBirth,
				cboMaritalStatus, txtBirthPlace, txtChildren, cboNativeCountry };
			foreach (Control ctlField in arrFields)
			{
				ctlField.Enabled = bEnabled;
			}
			// The licence fields always follow the same flag as the rest, so DisableAll also locks
			// them.
			EnableLicenseFields(bEnabled);
		}

		private void EnableLicenseFields(bool bEnabled)
		{
			Control[] arrFields = new Control[] { cboLicenseType, txtNumber, txtValidityDate, cmdValidityDate, txtExpiryDate,
				cmdExpiryDate, txtLicenseComments, cboState, txtDate, cmdDate, txtAuthority };
			foreach (Control ctlField in arrFields)
			{
				ctlField.Enabled = bEnabled;
			}
		}

		/// <summary>
		/// Enables all entry fields of the form.
		/// </summary>
		public void EnableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to enable all controls on the screen", "EnableAll", "UIDriverDetails");
				SetEntryFields(true);
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "EnableAll", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Disables all entry fields of the form; the grids stay usable for selection.
		/// </summary>
		public void DisableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to disable all controls on the screen", "DisableAll", "UIDriverDetails");
				SetEntryFields(false);
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "DisableAll", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Enables the licence entry fields for a new licence.
		/// </summary>
		private void EnableLicense()
		{
			try
			{
				Logger.GetInstance().Log("Function called to enable the License fields", "EnableLicense", "UIDriverDetails");
				EnableLicenseFields(true);
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "EnableLicense", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Sets the fields and buttons for the current operation.
		/// </summary>
		public void SetButtons()
		{
			try
			{
				Logger.GetInstance().Log("Inside Set buttons function, button clicked = " + appWindow.Globals.CurrentOperation, "SetButtons", "UIDriverDetails");
				string strOperation = appWindow.Globals.CurrentOperation;
				// Example: "AddLicense" counts as editing (Save and Clear on, Add, Modify and
				// Delete off) but matches neither branch below, so the entry fields keep whatever
				// state they had.
				bool bEditing = (strOperation == "Add" || strOperation == "Modify" || strOperation == "AddLicense");
				// Operations not named in these two branches, such as "AddLicense" or an unknown
				// value, leave the entry fields unchanged.
				if (strOperation == "Add" || strOperation == "Modify")
				{
					EnableAll();
				}
				else if (strOperation == "DoubleClick" || strOperation == "SaveOnAdd" || strOperation == "SaveOnModify")
				{
					DisableAll();
				}
				if (strOperation == "Modify")
				{
					// The driver's stamp is read as Modify starts, so the save later compares
					// against the database row as it stood when editing began.
					FetchNewTimeStamp(appWindow.Globals.DriverCode.ToString());
				}
				cmdSave.Enabled = bEditing;
				cmdClear.Enabled = bEditing;
				cmdAdd.Enabled = !bEditing;
				cmdModify.Enabled = !bEditing;
				cmdDelete.Enabled = !bEditing;
				// Navigation stays off while adding and after a save on add, as the new record is
				// not yet in the list being navigated.
				bool bNavigate = (strOperation != "Add" && strOperation != "SaveOnAdd" && strOperation != "AddLicense");
				cmdFirst.Enabled = bNavigate;
				cmdPrevious.Enabled = bNavigate;
				cmdNext.Enabled = bNavigate;
				cmdLast.Enabled = bNavigate;
				// The four licence and card buttons share one value: on for "Modify",
				// "DoubleClick" and the save states, off only for "Add" and "AddLicense".
				cmdAddLicense.Enabled = (strOperation != "Add" && strOperation != "AddLicense");
				cmdDeleteLicense.Enabled = cmdAddLicense.Enabled;
				cmdAddDriverCard.Enabled = cmdAddLicense.Enabled;
				cmdDeleteDriverCard.Enabled = cmdAddLicense.Enabled;
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "SetButtons", "UIDriverDetails");
			}
		}

		private void SetSendToOriginal(int tabIndex)
		{
			try
			{
				Logger.GetInstance().Log("Setting SendToOriginal Flag", "SetSendToOriginal", "UIDriverDetails");
				// Example: called with 2 while tab 2 is the selected tab gives DONOT_SEND; any
				// other selected tab gives SEND.
				if (tbcDrvGeneral.SelectedIndex == tabIndex)
				{
					m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;
				}
				else
				{
					m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.SEND;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "SetSendToOriginal", "UIDriverDetails");
			}
		}
		#endregion

		#region Timestamps and lookups
		/// <summary>
		/// Reads the driver's update stamp into Globals.strTimeStamp, which the save compares.
		/// </summary>
		private void FetchNewTimeStamp(string DriverCode)
		{
			// Emptying the DataSet first makes Rows[0] this driver's stamp rather than a row left
			// over from an earlier lookup.
			DsTimestamp.Clear();
			int iRetValue = m_DBMaster.GetDriverTimeStamp(DriverCode, ref DsTimestamp);
			// On a failed read or an empty result the static Globals.strTimeStamp (not
			// appWindow.Globals) keeps its previous value.
			if (iRetValue == 0 && DsTimestamp.Tables["KT_DRIVER"].Rows.Count > 0)
			{
				Globals.strTimeStamp = DsTimestamp.Tables["KT_DRIVER"].Rows[0][0].ToString();
			}
			// The stamp error flag is reset even when the read failed; this method has no try
			// block, so a database exception reaches the caller instead.
			blnTimeStampError = false;
		}

		/// <summary>
		/// Same as FetchNewTimeStamp for the driver code held in appWindow.Globals.
		/// </summary>
		private void FetchNewTimeStamp_1()
		{
			FetchNewTimeStamp(appWindow.Globals.DriverCode);
		}

		/// <summary>
		/// Reads the licence's update stamp into Globals.strLicenseTimeStamp.
		/// </summary>
		private void FetchNewTimeStamp_License(string strLicenseNumber, string strLicenseType)
		{
			DsTimestamp.Clear();
			// The stamp query fills a table spelled KT_DRIVER_LICENSE, with an S, unlike the
			// KT_DRIVER_LICENCE table that feeds the grid; the names must not be swapped. On
			// failure Globals.strLicenseTimeStamp keeps its old value.
			int iRetValue = m_DBMaster.GetLicenseTimeStamp1(strLicenseNumber, strLicenseType, ref DsTimestamp);
			if (iRetValue == 0 && DsTimestamp.Tables["KT_DRIVER_LICENSE"].Rows.Count > 0)
			{
				Globals.strLicenseTimeStamp = DsTimestamp.Tables["KT_DRIVER_LICENSE"].Rows[0][0].ToString();
			}
		}

		/// <summary>
		/// Reloads the drivers of the assigned site after an add and points m_iCurRec at the new
		/// driver.
		/// </summary>
		private void GetDSDriverSaveOnAdd()
		{
			try
			{
				Logger.GetInstance().Log("Function called when new record added", "GetDSDriverSaveOnAdd", "UIDriverDetails");
				// The list is reloaded for the site now selected on the form, which after an add
				// is the new driver's site, so the navigated list changes to that site's drivers.
				int iRetVal = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
				if (iRetVal != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-161, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					Logger.GetInstance().Log("Could not get Driver List", "GetDSDriverSaveOnAdd", "UIDriverDetails");
				}
				else
				{
					// Globals.DriverCode must be numeric here; a non-numeric code throws and ends
					// in the generic error, while a code missing from the reload makes
					// GetOriginalRowId point at the first row.
					m_iCurRec = GetOriginalRowId(Convert.ToInt32(appWindow.Globals.DriverCode));
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "GetDSDriverSaveOnAdd", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Row index in KT_DRIVER of the driver with the given kf_drv_code; 0 when none matches,
		/// -1 on error.
		/// </summary>
		private int GetOriginalRowId(int inDriverCode)
		{
			try
			{
				// A linear scan; a null or non-numeric kf_drv_code in a row checked before the
				// match throws, and the catch returns -1.
				for (int i = 0; i < m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count; i++)
				{
					if (inDriverCode == Convert.ToInt32(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[i]["kf_drv_code"]))
					{
						return i;
					}
				}
				return 0;
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "GetOriginalRowId", "UIDriverDetails");
				return -1;
			}
		}

		/// <summary>
		/// Row index in KT_DRIVER_LICENCE of the licence with the given number whose grid columns
		/// 4 and 6 hold the given type and state; -1 when none matches.
		/// </summary>
		private int GetLicenseOriginalRowId(string strLicenseNumber, string strLicenseType, string strState)
		{
			try
			{
				DataTable dtLicense = m_dsFillLicense.Tables["KT_DRIVER_LICENCE"];
				for (int i = 0; i < dtLicense.Rows.Count; i++)
				{
					// Type and state are matched by column position, not name: if the licence
					// query adds or reorders columns, columns 4 and 6 hold other data and nothing
					// matches. Errors are only logged here, with no message box.
					if (dtLicense.Rows[i]["LicenseNumber"].ToString() == strLicenseNumber
						&& dtLicense.Rows[i][4].ToString() == strLicenseType && dtLicense.Rows[i][6].ToString() == strState)
					{
						return i;
					}
				}
				return -1;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message, "GetLicenseOriginalRowId", "UIDriverDetails");
				return -1;
			}
		}

		/// <summary>
		/// True when a site is selected in the assigned site combo.
		/// </summary>
		private bool CheckSiteExists()
		{
			// "-1" is the code GetSelectedSiteCode gives when no site is selected.
			return DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite) != "-1";
		}

		/// <summary>
		/// True when the assigned site differs from the one shown when editing began.
		/// </summary>
		private bool CheckSiteChange()
		{
			try
			{
				Logger.GetInstance().Log("Checking if the user has changed the site", "CheckSiteChange", "UIDriverDetails");
				// The comparison is on the shown site names, trimmed and case-sensitive, not on
				// site codes; a null m_strAssignSite throws and the catch reports no change.
				return !m_strAssignSite.Trim().Equals(cboAssignedSite.Text.Trim());
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message, "CheckSiteChange", "UIDriverDetails");
				return false;
			}
		}

		/// <summary>
		/// Reloads the drivers of the assigned site and tells whether the current driver is still
		/// among them.
		/// </summary>
		private bool CheckDriverExists()
		{
			// The return value of the reload is not checked, and the reload replaces the contents
			// of m_dsDriverDetails, so after this call m_iCurRec indexes the freshly loaded list.
			// There is no try block, so errors reach the caller.
			m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, m_dsSite), ref m_dsDriverDetails);
			foreach (DataRow drDriver in m_dsDriverDetails.Tables["KT_DRIVER"].Rows)
			{
				// Codes are compared as trimmed strings, so "012" and "12" count as different
				// drivers.
				if (drDriver["kf_drv_code"].ToString().Trim() == appWindow.Globals.DriverCode.Trim())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Compares the General tab fields with the values taken when editing began; 1 when any
		/// differs.
		/// </summary>
		private int CheckIfTBGeneralModifyDone()
		{
			try
			{
				Logger.GetInstance().Log("Checking if any modifications have been made to the General tab", "CheckIfTBGeneralModifyDone", "UIDriverDetails");
				// Result is 1 when any field differs, 0 when none does, -1 when the check itself
				// throws.
				m_iChangesMade = 0;
				if (m_strDriverCode != txtDriverCode.Text.Trim() || m_strTitle.Trim() != cboTitle.Text.Trim()
					|| m_strSurname != txtSurname.Text.Trim() || m_strForename != txtForename.Text.Trim()
					|| m_strMaidenName != txtMaidenName.Text.Trim() || m_strAssignedSite.Trim() != cboAssignedSite.Text.Trim()
					|| m_strAssignedVehicle.Trim() != cboAssignedVehicle.Text.Trim() || m_strHiringDate != txtHiringDate.Text.Trim()
					|| m_strTransportType.Trim() != cboTransportType.Text.Trim() || m_strLeavingDate != txtLeavingDate.Text.Trim()
					|| m_strComments != txtComments.Text.Trim()
					|| (cboPreferedLng.SelectedValue != null && m_strPreferedLng != cboPreferedLng.SelectedValue.ToString())
					|| m_strDownloadMassMemory != Convert.ToInt32(chkDownloadMassMemory.Checked).ToString())
				{
					m_iChangesMade = 1;
				}
				return m_iChangesMade;
			}
			catch (Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckIfTBGeneralModifyDone", "UIDriverDetails");
				return (-1);
			}
		}

		/// <summary>
		/// Fills the preferred language combo from KT_LANGUAGE.
		/// </summary>
		private void GetLanguageList()
		{
			try
			{
				Logger.GetInstance().Log("Function called to fill the language list", "GetLanguageList", "UIDriverDetails");
				DataSet dsLanguage = new DataSet();
				// On failure the combo stays unbound, so Show's SelectedValue assignment finds
				// nothing to select.
				if (m_DBMaster.GetLanguageList(ref dsLanguage) == 0)
				{
					cboPreferedLng.DataSource = dsLanguage.Tables["KT_LANGUAGE"];
					cboPreferedLng.DisplayMember = "KF_LANG_DESC";
					cboPreferedLng.ValueMember = "KF_LANG_CODE";
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "GetLanguageList", "UIDriverDetails");
			}
		}
		#endregion

		#region Licences and cards
		/// <summary>
		/// Loads the current driver's licences into the licence grid.
		/// </summary>
		private void LoadLicenseInfo()
		{
			try
			{
				Logger.GetInstance().Log("Function called to load the license information", "LoadLicenseInfo", "UIDriverDetails");
				// A driver not saved yet has no code and no licences.
				if (appWindow.Globals.DriverCode.Trim() == "")
					return;
				if (m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(appWindow.Globals.DriverCode), ref m_dsFillLicense) == 0)
				{
					// AcceptChanges marks all loaded rows Unchanged, so any row state seen later
					// comes from edits made after this load.
					m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
					// Binding must come before MakeLicenseColsReadOnly, which maps the table style
					// to the grid's DataMember set here.
					dbgrdLicense.SetDataBinding(m_dsFillLicense, "KT_DRIVER_LICENCE");
					MakeLicenseColsReadOnly();
				}
				else
				{
					// A failed load shows error -156 as information and leaves the grid bound to
					// whatever it held before.
					MessageBox.Show(ErrorHandler.GetErrorMessage(-156, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "LoadLicenseInfo", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Loads the current driver's cards into the card grid.
		/// </summary>
		private void LoadCardInfo()
		{
			try
			{
				Logger.GetInstance().Log("Function called to load the card information", "LoadCardInfo", "UIDriverDetails");
				// Unlike LoadLicenseInfo there is no empty-code guard; an empty or non-numeric
				// DriverCode throws in Convert.ToInt32 and ends in the generic error message.
				if (m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(appWindow.Globals.DriverCode), ref m_dsFillCard) == 0)
				{
					dbgrdDriverCard.SetDataBinding(m_dsFillCard, "KT_DRIVER_CARD");
					MakeCardColsReadOnly();
				}
				else
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-157, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "LoadCardInfo", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Makes every licence grid column read-only and turns off the grid's new-row line; the columns
		/// are headed with the texts DriverDetails.&lt;column&gt;.
		/// </summary>
		private void MakeLicenseColsReadOnly()
		{
			MakeGridReadOnly(dbgrdLicense, tsLicenseList, "MakeLicenseColsReadOnly");
			// Headers come from the column mapping names; for example a column mapped to
			// LicenseNumber is headed with the text under "DriverDetails.LicenseNumber". Only
			// column styles already in tsLicenseList get headers.
			foreach (DataGridColumnStyle dgcStyle in tsLicenseList.GridColumnStyles)
				dgcStyle.HeaderText = ResourceHandler.GetValue("DriverDetails." + dgcStyle.MappingName, Globals.GetInstance().Culture);
		}

		/// <summary>
		/// Makes every card grid column read-only and turns off the grid's new-row line; the columns
		/// are headed with the texts of the card fields that show them, and the issuing state's code
		/// and RowID, which no field shows, are hidden by zero width.
		/// </summary>
		private void MakeCardColsReadOnly()
		{
			MakeGridReadOnly(dbgrdDriverCard, tsCardList, "MakeCardColsReadOnly");
			// strColumns and strKeys are parallel arrays of 15 entries: the column at index i is
			// headed with the text of key i, for example KF_ISSUE_DATE at index 8 pairs with
			// CardIssueDate. A new visible column needs an entry at the same position in both.
			string[] strColumns = { "KF_DRIVERCARD_NO", "KF_START_DATE", "KF_EXPIRY_DATE", "KF_EVENTSTYPE_NO", "KF_FAULTSTYPE_NO", "KF_ACTIVITY_LENGTH", "KF_VEHICLERECORD_NO", "KF_PLACERECORDS_NO",
				"KF_ISSUE_DATE", "KF_COUNTRY_NAME", "KF_ISSUE_AUTHORITY", "KF_IC_SERIALNUMBER", "KF_IC_MANUFACTURE", "KF_VERSION_NO", "KF_LAST_DOWNLOAD" };
			string[] strKeys = { "CardNumber", "ValidityBegin", "ExpiryDate", "EventsPerType", "FaultsPerType", "ActivityStructure", "VehicleRecords", "PlaceRecords",
				"CardIssueDate", "MemberState", "IssuingAuthority", "SerialNumber", "Manufacturer", "CardStructure", "DownloadDate" };
			foreach (DataGridColumnStyle dgcStyle in tsCardList.GridColumnStyles)
			{
				int iKey = Array.IndexOf(strColumns, dgcStyle.MappingName);
				// Any column not listed, including one a changed card query adds, is hidden by
				// zero width rather than removed.
				if (iKey < 0)
					dgcStyle.Width = 0;
				else
					dgcStyle.HeaderText = ResourceHandler.GetValue("DriverDetails." + strKeys[iKey], Globals.GetInstance().Culture);
			}
		}

		private void MakeGridReadOnly(UIDataGrid dbgrdGrid, DataGridTableStyle tsStyle, string strMethod)
		{
			try
			{
				Logger.GetInstance().Log("Making the grid columns read-only", strMethod, "UIDriverDetails");
				// The style applies only when its MappingName equals the bound table, so it is
				// (re)mapped after each binding and added once.
				tsStyle.MappingName = dbgrdGrid.DataMember;
				// Contains keeps the same style object from being added twice when the grid is
				// rebound after a reload.
				if (!dbgrdGrid.TableStyles.Contains(tsStyle))
				{
					dbgrdGrid.TableStyles.Add(tsStyle);
				}
				// Read-only is set on the table style and on every column style, so no cell in the
				// grid can be edited.
				tsStyle.ReadOnly = true;
				foreach (DataGridColumnStyle dgcStyle in tsStyle.GridColumnStyles)
				{
					dgcStyle.ReadOnly = true;
				}
				// The grid is bound to a DataSet table by name, so the currency manager's list is
				// a DataView; AllowNew false removes the empty new-row line. Any error here is
				// only logged.
				CurrencyManager cmGrid = (CurrencyManager)appWindow.BindingContext[dbgrdGrid.DataSource, dbgrdGrid.DataMember];
				((DataView)cmGrid.List).AllowNew = false;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message, strMethod, "UIDriverDetails");
			}
		}

		/// <summary>
		/// Shows the double-clicked licence in the licence fields and reads its update stamp.
		/// </summary>
		private void DbgrdLicenseItemDoubleClicked(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("An item in the License grid double clicked", "DbgrdLicenseItemDoubleClicked", "UIDriverDetails");
				// The single-click handler sets m_iLicenseCurIndex; a negative index after it
				// means no valid row, and the fields stay as they were.
				DbgrdLicenseClicked(sender, e);
				if (m_iLicenseCurIndex < 0)
				{
					return;
				}
				DataRow drLicense = m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].Rows[m_iLicenseCurIndex];
				cboLicenseType.Text = drLicense["LicenseType"].ToString();
				txtNumber.Text = drLicense["LicenseNumber"].ToString();
				txtValidityDate.Text = DateText(drLicense["ValidityDate"]);
				txtExpiryDate.Text = DateText(drLicense["ExpiryDate"]);
				cboState.Text = drLicense["IssuingNation"].ToString();
				txtDate.Text = DateText(drLicense["IssueDate"]);
				txtAuthority.Text = drLicense["IssuingAuthority"].ToString();
				txtLicenseComments.Text = drLicense["Comments"].ToString();
				// The number and type are taken from the fields just filled, and they key the
				// licence stamp lookup that follows.
				LicenseNumber = txtNumber.Text;
				LicenseType = cboLicenseType.Text;
				FetchNewTimeStamp_License(LicenseNumber, LicenseType);
				// InitialiseForTabSave runs only after every licence field and the stamp are in
				// place.
				InitialiseForTabSave();
			}
			catch (Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "DbgrdLicenseItemDoubleClicked", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Remembers the card row that was clicked.
		/// </summary>
		private void dbgrdDriverCard_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Item clicked in the Driver card grid", "dbgrdDriverCard_Click", "UIDriverDetails");
				// The table count is checked before the table is indexed by name; an index outside
				// the rows leaves m_iCardCurIndex at its previous value.
				if (m_dsFillCard.Tables.Count > 0 && dbgrdDriverCard.CurrentRowIndex >= 0
					&& dbgrdDriverCard.CurrentRowIndex <= m_dsFillCard.Tables["KT_DRIVER_CARD"].Rows.Count - 1)
				{
					m_iCardCurIndex = dbgrdDriverCard.CurrentRowIndex;
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "dbgrdDriverCard_Click", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Shows the double-clicked card in the card fields.
		/// </summary>
		private void DbgrdDriverCardItemDoubleClicked(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("An item in the Driver card grid double clicked", "DbgrdDriverCardItemDoubleClicked", "UIDriverDetails");
				// Reuses the click handler to pick the row; only a valid index reaches the field
				// fill below.
				dbgrdDriverCard_Click(sender, e);
				if (m_iCardCurIndex < 0)
				{
					return;
				}
				DataRow drCard = m_dsFillCard.Tables["KT_DRIVER_CARD"].Rows[m_iCardCurIndex];
				txtCardNumber.Text = drCard["KF_DRIVERCARD_NO"].ToString();
				txtCardValidityBegin.Text = DateText(drCard["KF_START_DATE"]);
				txtCardExpiryDate.Text = DateText(drCard["KF_EXPIRY_DATE"]);
				txtCardNoOfEvents.Text = drCard["KF_EVENTSTYPE_NO"].ToString();
				txtCardNoOfFaults.Text = drCard["KF_FAULTSTYPE_NO"].ToString();
				txtCardActStructLength.Text = drCard["KF_ACTIVITY_LENGTH"].ToString();
				txtCardVehicleRecds.Text = drCard["KF_VEHICLERECORD_NO"].ToString();
				txtCardPlaceRecds.Text = drCard["KF_PLACERECORDS_NO"].ToString();
				txtCardIssueDate.Text = DateText(drCard["KF_ISSUE_DATE"]);
				txtCardIssueMemState.Text = drCard["KF_COUNTRY_NAME"].ToString();
				txtCardIssueAuthority.Text = drCard["KF_ISSUE_AUTHORITY"].ToString();
				txtCardSerialNum.Text = drCard["KF_IC_SERIALNUMBER"].ToString();
				txtCardManufacturer.Text = drCard["KF_IC_MANUFACTURE"].ToString();
				txtCardStructVersion.Text = drCard["KF_VERSION_NO"].ToString();
				txtCardLastDownload.Text = DateText(drCard["KF_LAST_DOWNLOAD"]);
			}
			catch (Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "DbgrdDriverCardItemDoubleClicked", "UIDriverDetails");
			}
		}

		/// <summary>
		/// A card is added by downloading it through the card reader; the card list is reloaded
		/// afterwards.
		/// </summary>
		private void cmdAddDriverCard_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add card button clicked", "cmdAddDriverCard_Click", "UIDriverDetails");
				UIDCDownloadCardReader objCardReader = new UIDCDownloadCardReader();
				// ShowDialog blocks until the reader dialog closes; the card list below is
				// reloaded whatever happened in it.
				objCardReader.ShowDialog();
				// A form shown with ShowDialog is not disposed when it closes, so it is disposed
				// here.
				objCardReader.Dispose();
				// Clearing first also resets m_iCardCurIndex, so after the reload no card counts
				// as selected.
				ClearDrvCard();
				LoadCardInfo();
			}
			catch (Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "cmdAddDriverCard_Click", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Deletes the selected card, with its downloads, after the user confirms.
		/// </summary>
		private void cmdDeleteDriverCard_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete card button clicked", "cmdDeleteDriverCard_Click", "UIDriverDetails");
				// The order of the tests matters: the table count is checked before the table is
				// indexed by name, and the index is checked against both ends of the row range.
				if (m_iCardCurIndex < 0 || m_dsFillCard.Tables.Count == 0 || m_iCardCurIndex > m_dsFillCard.Tables["KT_DRIVER_CARD"].Rows.Count - 1)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NoSelection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				DataRow drCard = m_dsFillCard.Tables["KT_DRIVER_CARD"].Rows[m_iCardCurIndex];
				string strCardNo = drCard["KF_DRIVERCARD_NO"].ToString();
				string strQuestion = ResourceHandler.GetValue("DriverDetails.DeleteQuestion", Globals.GetInstance().Culture);
				// A result of 1 means archive files are linked to the card, and the warning text
				// is put in front of the delete question; any other result asks the plain
				// question.
				if (m_DBMaster.CheckAssociatedDrvCardArchiveFile(strCardNo) == 1)
				{
					strQuestion = ResourceHandler.GetValue("DriverDetails.ArchiveFile", Globals.GetInstance().Culture) + "\n" + strQuestion;
				}
				if (MessageBox.Show(strQuestion, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
				// The card is identified by its number together with KF_ISSUE_STATE, a column the
				// grid hides.
				int iRetVal = m_DBMaster.DeleteDriverCard(strCardNo, drCard["KF_ISSUE_STATE"].ToString());
				// A non-zero result is shown through ErrorHandler and the grid is not reloaded, so
				// the card still shows as listed.
				if (iRetVal != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				ClearDrvCard();
				LoadCardInfo();
			}
			catch (Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "cmdDeleteDriverCard_Click", "UIDriverDetails");
			}
		}
		#endregion

		#region Saving helpers and navigation
		/// <summary>
		/// Removes double quotes from the text fields before saving.
		/// </summary>
		private void MakeTextForSaving()
		{
			try
			{
				Logger.GetInstance().Log("Making text ready for saving", "MakeTextForSaving", "UIDriverDetails");
				// Only these text boxes are cleaned; combo boxes and the card fields are saved as
				// typed. Example: He said "hi" becomes He said hi.
				TextBox[] arrFields = new TextBox[] { txtDriverCode, txtSurname, txtForename, txtMaidenName, txtHiringDate,
					txtLeavingDate, txtComments, txtAddress1, txtAddress2, txtStreet, txtPostalCode, txtCity, txtEMail, txtPhone,
					txtIDCardPassport, txtInsuranceNumber, txtDateOfBirth, txtBirthPlace, txtChildren, txtNumber, txtValidityDate,
					txtExpiryDate, txtLicenseComments, txtDate, txtAuthority };
				foreach (TextBox txtField in arrFields)
				{
					txtField.Text = txtField.Text.Replace("\"", "");
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, "MakeTextForSaving", "UIDriverDetails");
			}
		}

		/// <summary>
		/// Doubles every single quote in the driver's name fields; call it once per save.
		/// </summary>
		private void RemoveQuotes()
		{
			// Each single quote is doubled, so a'b becomes a''b; a second call would make it
			// a''''b. There is no null check or try block, so a null field throws to the caller.
			m_DriverVO.DriverID = m_DriverVO.DriverID.Replace("'", "''");
			m_DriverVO.Surname = m_DriverVO.Surname.Replace("'", "''");
			m_DriverVO.Forename = m_DriverVO.Forename.Replace("'", "''");
			m_DriverVO.MaidenName = m_DriverVO.MaidenName.Replace("'", "''");
		}

		/// <summary>
		/// Before a navigation button moves to another record, offers to save unsaved changes.
		/// m_bSaveSuccess is left false when a save asked for here fails, so the record stays.
		/// </summary>
		private void AutoSaveonNavigate(object sender, System.EventArgs e)
		{
			try
			{
				// Starting true means that when there are no changes, or the user answers No, the
				// record still moves on.
				m_bSaveSuccess = true;
				Logger.GetInstance().Log("Navigate button clicked", "AutoSaveonNavigate", "UIDriverDetails");
				int iChanged = 0;
				// Only Add and Modify are checked; any other operation leaves iChanged at 0 and no
				// question is asked.
				if (appWindow.Globals.CurrentOperation == "Add")
				{
					iChanged = CheckForChanges();
				}
				else if (appWindow.Globals.CurrentOperation == "Modify")
				{
					iChanged = CheckIfModifyDone();
				}
				if (iChanged == 1)
				{
					DialogResult result = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges", Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.Yes)
					{
						// CmdSaveClick is expected to set m_bSaveSuccess to false when the save
						// fails.
						CmdSaveClick(sender, e);
					}
					// Trace: answer No gives SaveScreenValues; Yes with a good save gives
					// SaveScreenValues; Yes with a failed save skips it, so the unsaved values are
					// not taken as saved.
					if (result != DialogResult.Yes || m_bSaveSuccess)
					{
						SaveScreenValues();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message, "AutoSaveonNavigate", "UIDriverDetails");
			}
		}
		#endregion

		#region Date buttons
		/// <summary>
		/// The date buttons share PickDate; the method name they pass is used only in log entries.
		/// </summary>
		private void CmdDateOfBirthClick(object sender, System.EventArgs e)
		{
			PickDate(txtDateOfBirth, "CmdDateOfBirthClick");
		}

		private void CmdLeavingDateClick(object sender, System.EventArgs e)
		{
			PickDate(txtLeavingDate, "CmdLeavingDateClick");
		}

		/// <summary>
		/// Opens the date dialog and writes the chosen date into txtTarget; no choice leaves the
		/// field as it was.
		/// </summary>
		private void PickDate(TextBox txtTarget, string strMethod)
		{
			try
			{
				Logger.GetInstance().Log("Date button clicked", strMethod, "UIDriverDetails");
				DateDialog obDateDialog = new DateDialog();
				obDateDialog.ShowDialog();
				// The date is read in the current date format before the dialog is disposed; an
				// empty string means no date was chosen.
				string strDate = obDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if (strDate != "")
				{
					txtTarget.Text = strDate;
				}
				obDateDialog.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message, strMethod, "UIDriverDetails");
			}
		}

		/// <summary>
		/// Shows the age in whole years for the date of birth; an incomplete date leaves it empty.
		/// </summary>
		private void DateOfBirth_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Text that cannot be read as a date throws, and the catch empties the age; this
				// covers a partly typed date as well.
				DateTime dtBirth = CommonFunctions.StringToDate(txtDateOfBirth.Text.Trim());
				// Example: born in August, with today in March 24 years later, the year difference
				// is 24; this year's birthday has not come yet, so the age becomes 23. A leap-day
				// birth counts as reached on the last day of February in other years, as AddYears
				// gives.
				int iAge = DateTime.Now.Year - dtBirth.Year;
				if (DateTime.Now.Date < dtBirth.Date.AddYears(iAge))
				{
					iAge--;
				}
				// A date of birth in the future gives a negative age, which is shown as an empty
				// field.
				txtAge.Text = (iAge >= 0) ? iAge.ToString() : "";
			}
			catch (Exception)
			{
				txtAge.Text = "";
			}
		}
		#endregion
	}
}
