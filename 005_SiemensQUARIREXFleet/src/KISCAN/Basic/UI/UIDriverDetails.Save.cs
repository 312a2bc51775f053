/*
 * Handles the Save button of the driver details form. It checks the entered fields in a fixed
 * order and, only when every check passes, copies the form into m_DriverVO and hands it to the
 * business object m_DrvDetailsBO. The verdict of the checks is carried in m_iSaveNow. The write
 * that follows is chosen by the current operation (Add, Modify or AddLicense) together with three
 * per-tab flags, m_iTbGeneralSaved, m_iTbPersonnelSaved and m_iTbLicenseSaved, which record how
 * much of a new driver is already stored. After a successful write the license and card grids are
 * reloaded; several error codes instead reload the driver list for the assigned site and redisplay
 * a row. Every path that neither returns early nor throws ends by reloading the driver list and,
 * when blnTimeStampError is set, by switching the form back to its viewing state.
 */
using System;

using System.Data;
using System.Windows.Forms;
using CommonGlobals = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals;
using DBGlobals = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals;
using CommonFunctions = Siemens.QUARIREX.Fleet.KISCAN.Common.CommonFunctions;
using Logger = Siemens.QUARIREX.Fleet.KISCAN.Common.Logger;
using ErrorHandler = Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler;
using ResourceHandler = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler;
using Validator = Siemens.QUARIREX.Fleet.KISCAN.Common.Validator;
using BOObject = Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverDetails 
	{
		
		
		#region Save Click

		/// <summary>
		/// Its results are left in fields rather than returned: m_bResult and m_bSaveSuccess, the
		/// three saved-tab flags, appWindow.Globals.CurrentOperation and DriverCode, and the row
		/// shown on the form. The body sits in two nested try blocks. The inner one owns all the
		/// work and reports failures with a message that depends on whether the assigned site still
		/// exists. The outer one catches anything that escapes, including errors raised inside the
		/// inner catch itself.
		/// </summary>
		private void CmdSaveClick(object sender, System.EventArgs e)
		{
			try
			{
				// The current cursor is kept so it can be put back once the work is done; the wait
				// cursor stays up while the synchronous database calls run inside this click
				// handler.
				Cursor prevCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor; 

				try
				{
					
					// m_bResult and m_bSaveSuccess become true only after a full first save on Add
					// or a successful update on Modify.
					m_bResult = false;
					m_bSaveSuccess = false;
					// iRetValue stays 0 unless a driver list reload runs. Every branch that
					// reloads the list part-way through returns before the end, so the error test
					// in the end block only ever sees the result of the final reload.
					int iRetValue = 0;
					// Holds the result of the GetLicenseInfo and GetCardInfo reloads after a
					// write; 0 lets the grid be rebound, and any other value only shows a message
					// and skips the binding.
					int iInfoRetValue = 0;
					// Receives the code from the business write; 0 is success and each non-zero
					// value picks its own message and recovery below.
					int ret;
					// Receives the kf_site_valid_from cell of the current row so it can be tested
					// against DBNull before it is converted.
					object data;
					Logger.GetInstance().Log("Save button clicked","CmdSaveClick","UIDriverDetails");
					// Runs before any field is read, so every check below and the copy into
					// m_DriverVO see the controls as it leaves them.
					MakeTextForSaving ();
									
				
					// The checks form one else-if chain, so only the first failing rule is
					// reported per click. Each rejection, here and in the later rules, does the
					// same things: it sets m_iSaveNow to 0, shows a message from the resource
					// table, passes the same tab number to SetSendToOriginal and
					// tbcDrvGeneral.SelectedIndex, and focuses the offending control. Surname and
					// forename are mandatory; most other fields are only checked when they are not
					// blank after Trim.
					if (txtSurname.Text.Trim() == "")
					{
						m_iSaveNow = 0;
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SurnameMandatory",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcDrvGeneral.SelectedIndex = 0;
						txtSurname.Focus();
					}
					else if (txtForename.Text.Trim() == "")
					{
						m_iSaveNow = 0;
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ForenameMandatory",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcDrvGeneral.SelectedIndex = 0;
						txtForename.Focus();
					}
					else if (appWindow.Globals.CurrentOperation == "Add" && cboAssignedSite.Text.Trim() == "")
					{
						// The assigned site is mandatory only while adding; under Modify an empty
						// site text passes this rule.
						m_iSaveNow = 0;
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.AssignedSiteMandatory",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcDrvGeneral.SelectedIndex = 0;
						cboAssignedSite.Focus();
					}
					else if (txtChildren.Text.Trim() != "" && !Validator.CheckNumeric(txtChildren.Text.Trim()))
					{
						// Children may be blank; when filled it must pass Validator.CheckNumeric,
						// and a whitespace-only value counts as blank because of the Trim.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NumericValue",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(1);
						tbcDrvGeneral.SelectedIndex = 1;
						txtChildren.Focus();
						m_iSaveNow = 0;
					}
					else if (txtDate.Text.Trim() != "" && !Validator.CheckDate(txtDate.Text.Trim()))   
					{
						// The issue date in txtDate is checked with CheckDate, whereas the date of
						// birth below goes through CheckDate_Long, so the two fields are held to
						// different format rules.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(2);
						tbcDrvGeneral.SelectedIndex = 2;
						txtDate.Focus();
						m_iSaveNow = 0;
					}
					else if (txtDateOfBirth.Text.Trim() != "" && !Validator.CheckDate_Long(txtDateOfBirth.Text.Trim()))
					{
						// Date of birth uses the long-date validator here and the matching
						// StringToDate_Long parser in the next rule.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

						SetSendToOriginal(1);
						tbcDrvGeneral.SelectedIndex = 1;
						txtDateOfBirth.Focus();
						m_iSaveNow = 0;
					}
					else if (txtDateOfBirth.Text.Trim() != "" && CommonFunctions.StringToDate_Long(txtDateOfBirth.Text.Trim())>CommonFunctions.StringToDate_Long(m_dtCurrentDate.Date.ToLongDateString()))
					{
						// m_dtCurrentDate is rendered with ToLongDateString and parsed back, so
						// both sides go through the same long-date parser and compare as days. A
						// birth date on that same day passes; only a later day fails. The field is
						// set to DateTime.Now only further down, in the hiring-date rule, so here
						// it holds whatever value it had before this click.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DOBGreaterthanCurDate",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

						SetSendToOriginal(1);
						tbcDrvGeneral.SelectedIndex = 1;
						txtDateOfBirth.Focus();
						m_iSaveNow = 0;
					}
					else if (txtDate.Text.Trim() != "" && txtValidityDate.Text.Trim() != "" && CommonFunctions.StringToDate(txtDate.Text.Trim())>CommonFunctions.StringToDate(txtValidityDate.Text.Trim()))
					{
						// Needs both dates; an issue date later than the validity date is
						// rejected, while equal dates pass.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.IssueDateGreaterthanValDate",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(2);
						tbcDrvGeneral.SelectedIndex = 2;
						txtDate.Focus();
						m_iSaveNow = 0;
					}
					else if (txtEMail.Text.Trim() != "" && !Validator.CheckEMailID (txtEMail.Text.Trim()))
					{
						// E-mail is optional; a filled value must satisfy Validator.CheckEMailID.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.EMailFormat",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(1);
						tbcDrvGeneral.SelectedIndex = 1;
						txtEMail.Focus();
						m_iSaveNow = 0;
					}

					else if (txtValidityDate.Text.Trim() != "" && !Validator.CheckDate(txtValidityDate.Text.Trim()))
					{
						// Validity date format check; like the other optional dates it is skipped
						// when blank.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(2);
						tbcDrvGeneral.SelectedIndex = 2;
						txtValidityDate.Focus();
						m_iSaveNow = 0;

					}

					else if (txtExpiryDate.Text.Trim() != "" && !Validator.CheckDate(txtExpiryDate.Text.Trim()))
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(2);
						tbcDrvGeneral.SelectedIndex = 2;
						txtExpiryDate.Focus();
						m_iSaveNow = 0;
					}

					else if (txtExpiryDate.Text.Trim() != "" && txtValidityDate.Text.Trim() != "" && CommonFunctions.StringToDate(txtValidityDate.Text.Trim()) >= CommonFunctions.StringToDate (txtExpiryDate.Text))
					{
						// Validity on or after expiry is rejected because of the >= comparison: a
						// validity date and an expiry date on the same day fail the save, as does
						// expiry before validity.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ExpiryDateLess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(2);
						tbcDrvGeneral.SelectedIndex = 2;
						txtExpiryDate.Focus();
						m_iSaveNow = 0;
					}
					else if (txtHiringDate.Text.Trim() != "" && !Validator.CheckDate(txtHiringDate.Text.Trim()))
					{

						// Hiring and leaving dates live on tab index 0. Only their format is
						// checked in the chain; their order and their relation to today are
						// checked after it.
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcDrvGeneral.SelectedIndex = 0;
						txtHiringDate.Focus();
						m_iSaveNow = 0;

					}

					else if (txtLeavingDate.Text.Trim() != "" && !Validator.CheckDate(txtLeavingDate.Text.Trim()))
					{

						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DateFormat",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcDrvGeneral.SelectedIndex = 0;
						txtLeavingDate.Focus();
						m_iSaveNow = 0;

					}
					else if (m_iTbGeneralSaved == 0 )
					{
						// Reached only when every field rule above passed and m_iTbGeneralSaved is
						// still 0; with the flag at 1 the duplicate lookups are skipped and
						// m_iSaveNow becomes 1 directly. A hit from CheckDuplicateDriver (return
						// 1) blocks the save only if surname, forename or driver code differs from
						// m_strSurname, m_strForename or m_strDriverCode. The input is trimmed and
						// both sides are upper-cased with the invariant culture, so a stored
						// forename "abc" and a typed " ABC " compare equal and a record that only
						// finds itself passes.
						if (m_DrvDetailsBO.CheckDuplicateDriver(txtSurname.Text.ToString().Trim(),txtForename.Text.ToString().Trim(),txtDriverCode.Text.ToString().Trim()) == 1 &&
							(txtSurname.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strSurname.ToUpper(System.Globalization.CultureInfo.InvariantCulture) ||
							txtForename.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strForename.ToUpper(System.Globalization.CultureInfo.InvariantCulture) ||
							txtDriverCode.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strDriverCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
						{
							MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DuplicateDriver",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							SetSendToOriginal(0);
							tbcDrvGeneral.SelectedIndex = 0;
							txtDriverCode.Focus();
							m_iSaveNow = 0;
						}
						else if (txtDriverCode.Text.Trim() != "" && m_DrvDetailsBO.CheckDuplicateDriverReference(txtDriverCode.Text.Trim()) == 1 &&
							txtDriverCode.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strDriverCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
						{
							// The driver reference must be unique on its own as well; the lookup
							// runs only for a non-blank code, and a hit is ignored when the code
							// equals m_strDriverCode case-insensitively.
							MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SameRefNo",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							SetSendToOriginal(0);
							tbcDrvGeneral.SelectedIndex = 0;
							txtDriverCode.Focus();
							m_iSaveNow = 0;
						}
						else
							m_iSaveNow = 1;
					}else
						m_iSaveNow = 1;

					// These rules run outside the else-if chain and only while m_iSaveNow is still
					// 1. A leaving date without a hiring date is rejected; having neither date is
					// accepted.
					if (txtHiringDate.Text.Trim()=="" && m_iSaveNow == 1)
					{
					if (txtLeavingDate.Text.Trim() != "")
					{
						m_iSaveNow = 0;
					
					MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NoHiringDate",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					SetSendToOriginal(0);
					tbcDrvGeneral.SelectedIndex = 0;
					txtHiringDate.Focus();
				
					}
					}
				
					// A hiring date may not lie after now. m_dtCurrentDate is refreshed here,
					// including the time of day, just before the comparison.
					if (txtHiringDate.Text.Trim() != "" && m_iSaveNow == 1)
					{
						
						
							m_dtHiringDate = CommonFunctions.StringToDate(txtHiringDate.Text);
							m_dtCurrentDate = DateTime.Now;
							// On a hiring date in the future the box is reset rather than left as
							// typed: to today's date when adding, or to the StartDate stored in
							// row m_iCurRec of KT_DRIVER when modifying.
							if (m_dtHiringDate > m_dtCurrentDate)
							{
								m_iSaveNow = 0;
								MessageBox.Show(ResourceHandler.GetValue("DriverDetails.HiringDtMorethanCurrent",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcDrvGeneral.SelectedIndex = 0;
								if(appWindow.Globals.CurrentOperation == "Add")
								{
									txtHiringDate.Text = CommonFunctions.DateToString(DateTime.Now);
								
								}
								else if (appWindow.Globals.CurrentOperation == "Modify")
								{
									// Convert.ToDateTime throws on a DBNull StartDate, which ends
									// in the inner catch.
									txtHiringDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"]));
								}
								txtHiringDate.Focus();
							}
							else if (txtLeavingDate.Text.Trim()!="")
							{
								// The leaving date is parsed and compared only when given.
								// CompareTo above 0 means the hiring date falls after it: hiring
								// on the 10th and leaving on the 9th fails, while both on the 10th
								// passes.
								m_dtLeavingDate = CommonFunctions.StringToDate(txtLeavingDate.Text);
								if (m_dtHiringDate.CompareTo(m_dtLeavingDate)>0)
								{
									m_iSaveNow = 0;
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.HiringDtMore",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									SetSendToOriginal(0);
									tbcDrvGeneral.SelectedIndex = 0;
									// When modifying with a loaded table, both boxes go back to
									// the stored StartDate and FinishDate of the current row, each
									// left blank when the stored value prints as empty. In every
									// other case the hiring date becomes today and the leaving
									// date is cleared.
									if (m_dsDriverDetails.Tables.Count>0 && appWindow.Globals.CurrentOperation == "Modify")
									{
										if (m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"].ToString() != "")
											txtHiringDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"]));
										else
											txtHiringDate.Text = "";
										if(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"].ToString() != "")
											txtLeavingDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"]));
										else
											txtLeavingDate.Text = "";
									}
									else
									{
										txtHiringDate.Text = CommonFunctions.DateToString(DateTime.Now);
										txtLeavingDate.Text = "";

									}
									txtLeavingDate.Focus();
								}
								else if(CheckChartDates() == -1)
								{
									// A CheckChartDates result of -1 shows HiringDt_ChartDt and
									// puts the stored StartDate of the current row back into the
									// hiring box.
									m_iSaveNow = 0;
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.HiringDt_ChartDt",CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									SetSendToOriginal(0);
									tbcDrvGeneral.SelectedIndex=0;
									txtHiringDate.Text  = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"]));
									txtHiringDate.Focus();	
								}
								else if(CheckChartDates() == -2)
								{
									// The -2 case is tested with a second CheckChartDates call, so
									// the method runs twice whenever the first result is not -1;
									// here the stored FinishDate goes back into the leaving box.
									m_iSaveNow = 0;
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LeavingDt_ChartDt",CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									SetSendToOriginal(0);
									tbcDrvGeneral.SelectedIndex=0;
									txtLeavingDate.Text  = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"]));
									txtLeavingDate.Focus();	
								}
							}
						
					}

					// License rules run only when a license number is entered and nothing above
					// has failed. With both validity and expiry present, the date order is tested
					// first and the duplicate test second; with either one blank, only the
					// duplicate test runs.
					if (txtNumber.Text.Trim() != "" && m_iSaveNow == 1)
					{
						if (txtValidityDate.Text.Trim() != "" && txtExpiryDate.Text.Trim() != "")
						{
							if (CommonFunctions.StringToDate(txtValidityDate.Text.Trim()) > CommonFunctions.StringToDate(txtExpiryDate.Text.Trim()))
							{
								MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ExpiryDateLess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(2);
								m_iSaveNow = 0;
								tbcDrvGeneral.SelectedIndex = 2;
								txtExpiryDate.Focus();
							} 
							else if (m_DrvDetailsBO.CheckDuplicateLicense(txtNumber.Text.ToString().Trim(), cboState.Text.ToString().Trim(), txtAuthority.Text.ToString().Trim()) == 1 &&
								(txtNumber.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strNumber.ToUpper(System.Globalization.CultureInfo.InvariantCulture) || 
								cboState.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strState.ToUpper(System.Globalization.CultureInfo.InvariantCulture) ||
								txtAuthority.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strAuthority.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
							{
								// A license counts as a duplicate when CheckDuplicateLicense
								// returns 1 for the number, state and authority and at least one
								// of the three differs, after trimming and invariant upper-casing,
								// from m_strNumber, m_strState or m_strAuthority. An unchanged
								// license that only finds itself is let through. Focus goes to the
								// license type combo.
								MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DuplicateLicense",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(2);
								tbcDrvGeneral.SelectedIndex = 2;
								cboLicenseType.Focus();
								m_iSaveNow = 0;
							}

						}
						else if (m_DrvDetailsBO.CheckDuplicateLicense(txtNumber.Text.ToString().Trim(), cboState.Text.ToString().Trim(), txtAuthority.Text.ToString().Trim()) == 1 &&
							(txtNumber.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strNumber.ToUpper(System.Globalization.CultureInfo.InvariantCulture) || 
							cboState.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strState.ToUpper(System.Globalization.CultureInfo.InvariantCulture) ||
							txtAuthority.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strAuthority.ToUpper(System.Globalization.CultureInfo.InvariantCulture))) 
						{
							// Same duplicate rule as above, for when one of the two license dates
							// is blank.
							MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DuplicateLicense",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							SetSendToOriginal(2);
							tbcDrvGeneral.SelectedIndex = 2;
							cboLicenseType.Focus();
							m_iSaveNow = 0;
						}
					}

					// The write phase runs only when every rule passed; with m_iSaveNow at 0
					// control skips straight to the end block. bChkAddLicenseBtn is cleared before
					// any write is attempted.
					if (m_iSaveNow == 1)
					{
						bChkAddLicenseBtn = false;
						// A brand-new driver draws its code from the kf_drv_code sequence:
						// GetNextValue writes the value into iMaxValue through the ref argument
						// and it becomes the string code, so 42 becomes "42". Every other case,
						// including a later click during Add once the general data is stored,
						// reuses appWindow.Globals.DriverCode.
						if (appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 0)
						{
							DBGlobals objDBGlobals = new DBGlobals();
							int iMaxValue=0,iRetvalue;
							iRetvalue = objDBGlobals.GetNextValue("kf_drv_code",ref iMaxValue);
							m_DriverVO.DriverCode = Convert.ToString(iMaxValue);
						}
						else if (appWindow.Globals.CurrentOperation == "Modify")
							m_DriverVO.DriverCode = appWindow.Globals.DriverCode;
							
						else 
							m_DriverVO.DriverCode = appWindow.Globals.DriverCode;

					
						// DriverID takes the typed reference code, trimmed; an empty box yields an
						// empty string.
						if (txtDriverCode.Text == "")
							m_DriverVO.DriverID = "";
						else
							m_DriverVO.DriverID = txtDriverCode.Text.Trim();

						m_DriverVO.AccountID = CommonGlobals.AccountId;
						// Title, transport type, marital status and license type are mapped from
						// the displayed combo text to a stored value through the matching m_arr
						// lookup, and the looked-up object is cast to string.
						m_DriverVO.Title = (string) m_arrTitle[cboTitle.Text.Trim()];
						m_DriverVO.Forename = txtForename.Text.Trim();
						m_DriverVO.Surname = txtSurname.Text.Trim();
						m_DriverVO.MaidenName = txtMaidenName.Text.Trim();
						// SelectedValue.ToString() throws when no language is selected; the inner
						// catch then reports the common error and nothing is written.
						m_DriverVO.PrefLanguage = cboPreferedLng.SelectedValue.ToString();
						// The check box state becomes "1" or "0" through Convert.ToInt32 on the
						// bool.
						m_DriverVO.DownloadMassMemory = Convert.ToInt32(chkDownloadMassMemory.Checked).ToString();
						
						// If resolving the assigned site code against m_dsSite throws, the save is
						// abandoned. The operation is forced to Add, the driver list of the site
						// is reloaded, the last row is shown, and the method returns without
						// writing.
						try
						{
							m_DriverVO.AssignedSite=DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite);
						}
						catch
						{
							// The return at the end of this catch skips the end block, so the
							// blnTimeStampError set here is only acted on during a later click.
							blnTimeStampError = true;
							CommonGlobals.GetInstance().CurrentOperation="Add";
							SetButtons();
							// GetSelectedSiteCode is called again here; a result of "-1" skips
							// both the reload and the redisplay.
							if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
							{
								iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
								if (iRetValue != 0)
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(-152, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
									Logger.GetInstance().Log("Could not get Driver List","CmdSaveClick","UIDriverDetails");
								}
								else
								{
									// After a successful reload the current row becomes the last
									// one: with 5 rows m_iCurRec becomes 4, and with none it
									// becomes -1.
									m_iCurRec = (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count -1);

			
								}
							
								// Keeps m_iCurRec inside the table even when the reload failed and
								// the old index was kept; with 3 rows an index of 7 becomes 2.
								if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
								{
									int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
									m_iCurRec = x;
								}
								// An empty list leaves m_iCurRec at -1 and ends the click without
								// any redisplay.
								if(m_iCurRec < 0)
								{
									return;
								}
								Show(ref  m_dsDriverDetails , m_iCurRec);
			
			
							}
							// The kf_drv_code of the row now on screen becomes the current driver
							// both globally and in m_DriverVO.
							appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
							m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
						
							return;	
						}

					
						// When modifying, and the assigned site has changed to a site that still
						// exists, AssignedSiteChanged is raised and SiteValidFrom is taken from
						// the kf_site_valid_from column of the current row. A missing column or a
						// DBNull cell leaves SiteValidFrom as it was. This test reads
						// CommonGlobals.GetInstance().CurrentOperation, whereas the write dispatch
						// below reads appWindow.Globals.CurrentOperation.
						if (CommonGlobals.GetInstance().CurrentOperation == "Modify")
						{
							if (CheckSiteChange())
							{
								if(CheckSiteExists())
								{
									CommonGlobals.GetInstance().AssignedSiteChanged = true;
									dCol = m_dsDriverDetails.Tables["KT_DRIVER"].Columns["kf_site_valid_from"];
									if (dCol != null)
									{
										dColIndex = dCol.Ordinal;
										data = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex];
										dColIndex = dCol.Ordinal;
										if(data != DBNull.Value)
										{
											m_DriverVO.SiteValidFrom = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex]));
										}
									}
								}
							}
						}

						// An empty vehicle combo means no assigned vehicle; otherwise the code is
						// looked up in m_VehicleDS.
						if (cboAssignedVehicle.Text != "")
						{
							m_DriverVO.AssignedVehicle = DBGlobals.GetSelectedVehicleCode(cboAssignedVehicle, m_VehicleDS);
						}
						else
							m_DriverVO.AssignedVehicle = "";

						// The remaining fields are copied as trimmed text. Dates were validated
						// above but are not converted here, and license fields are copied even
						// when no license number is given.
						m_DriverVO.HiringDate = txtHiringDate.Text.Trim();
						m_DriverVO.LeavingDate = txtLeavingDate.Text.Trim();
						m_DriverVO.TransportType = (string) m_arrTransportType[cboTransportType.Text.Trim()];
						m_DriverVO.Comments = txtComments.Text.Trim();
						m_DriverVO.Address1 = txtAddress1.Text.Trim();
						m_DriverVO.Address2 = txtAddress2.Text.Trim();
						m_DriverVO.Street = txtStreet.Text.Trim();
						m_DriverVO.PostalCode = txtPostalCode.Text.Trim();
						m_DriverVO.City = txtCity.Text.Trim();
						m_DriverVO.EMail = txtEMail.Text.Trim();
						m_DriverVO.IDCardPassport = txtIDCardPassport.Text.Trim();
						m_DriverVO.Phone = txtPhone.Text.Trim();
						m_DriverVO.InsuranceNo = txtInsuranceNumber.Text.Trim();
						m_DriverVO.Nationality = cboNationality.Text.Trim();
						m_DriverVO.DateOfBirth = txtDateOfBirth.Text.Trim();

						m_DriverVO.MaritalStatus = (string) m_arrMaritalStatus[cboMaritalStatus.Text.Trim()];
						m_DriverVO.BirthPlace = txtBirthPlace.Text.Trim();
						m_DriverVO.Children = txtChildren.Text.Trim();

						m_DriverVO.NativeCountry = cboNativeCountry.Text.Trim();
						m_DriverVO.LicenseType = (string) m_arrLicenseType[cboLicenseType.Text.Trim()];

						m_DriverVO.Number = txtNumber.Text.Trim();
						m_DriverVO.ValidityDate = txtValidityDate.Text.Trim();
						m_DriverVO.ExpiryDate = txtExpiryDate.Text.Trim();
						m_DriverVO.LicenseComments = txtLicenseComments.Text.Trim();
						m_DriverVO.State = cboState.Text.Trim();
						m_DriverVO.Date = txtDate.Text.Trim();
						m_DriverVO.Authority = txtAuthority.Text.Trim();
						// NightWorker is "1" or "0" only while the check box is visible; a hidden
						// box sends an empty string.
						if (chkNightWorker.Visible)
							m_DriverVO.NightWorker = Convert.ToInt32(chkNightWorker.Checked).ToString();
						else
							m_DriverVO.NightWorker = string.Empty;

						// Runs after every field is in m_DriverVO and before any business call, so
						// each write below sends what it leaves.
						RemoveQuotes();
						// While adding, the three saved-tab flags decide the write. All at 0
						// stores the whole driver with SaveDriver. General stored alone updates
						// personnel and may insert a license. General and license stored updates
						// personnel only. General and personnel stored inserts a license when a
						// number is given, or just reports success when no license type is chosen.
						// Any other combination, such as all three at 1, writes nothing. Only a
						// successful SaveDriver and the empty-list paths of the -202 error set the
						// flags; every other branch leaves them as they are.
						if (appWindow.Globals.CurrentOperation == "Add")
						{
							if (m_iTbGeneralSaved == 0 && m_iTbPersonnelSaved == 0 && m_iTbLicenseSaved == 0)
							{
								// SaveDriver receives m_DriverVO by ref; its DriverCode afterwards
								// becomes the current driver.
								ret = m_DrvDetailsBO.SaveDriver(ref m_DriverVO);
								if (ret == 0)
								{
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									// m_bResult is set only by this full first save and by a
									// successful Modify update.
									m_bResult = true;
									// With all three flags at 1 no Add branch matches any more, so
									// the driver is not stored a second time.
									m_iTbGeneralSaved = 1;
									m_iTbPersonnelSaved = 1;
									m_iTbLicenseSaved = 1;
									appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
									// The operation moves to SaveOnAdd before SetButtons and
									// DisableAll, so both act on the saved state.
									appWindow.Globals.CurrentOperation = "SaveOnAdd";
									SetButtons();
									DisableAll();
									SaveScreenValues();
									GetDSDriverSaveOnAdd();
									m_bSaveSuccess = true;
									// To get driver license details info and to display
									iInfoRetValue = m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
										ref m_dsFillLicense);
									if (iInfoRetValue == 0)
									{
										// AcceptChanges marks the freshly loaded rows unchanged
										// before they are bound to dbgrdLicense.
										m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
										m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
										dbgrdLicense.SetDataBinding(m_dsFillLicense,"KT_DRIVER_LICENCE");
										MakeLicenseColsReadOnly();
									}
									else
									{
										// A failed license reload only shows a message; the save
										// has already succeeded and the flags stay set.
										MessageBox.Show(ErrorHandler.GetErrorMessage(-156, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									// To get driver card details info and display
									iInfoRetValue = m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
										ref m_dsFillCard);
									if (iInfoRetValue == 0)
									{
										// The card grid is bound to KT_DRIVER_CARD in the same
										// way, but without AcceptChanges.
										dbgrdDriverCard.SetDataBinding(m_dsFillCard,"KT_DRIVER_CARD");
										MakeCardColsReadOnly();
									}
									else
									{
										MessageBox.Show(ErrorHandler.GetErrorMessage(-157, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									// ClearTBLicense runs only after both grids have been rebound.
									ClearTBLicense();

								} 
								else if (ret == -202)
								{
									// On -202 the SiteDeleted message is shown and the driver list
									// of the assigned site is reloaded. With rows, m_iCurRec is
									// clamped to the last row and that driver is shown and made
									// current. With no rows, the screen values are kept, all three
									// flags are set to 1 and the driver list view is built
									// instead. Every path here returns and skips the end block; a
									// site code of "-1" returns without any reload.
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SiteDeleted",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;

									if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
									{
										iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
										if (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count!=0)
										{
											if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
											{
												int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
												m_iCurRec = x;
											}
											if(m_iCurRec < 0)
											{
												return;
											}
											Show(ref  m_dsDriverDetails , m_iCurRec);
											appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
											m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
										}
										else
										{
											SaveScreenValues();
											m_iTbGeneralSaved = 1;
											m_iTbPersonnelSaved = 1;
											m_iTbLicenseSaved = 1;
											UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;
										}
									}
									return;
								} 
								else
								{
									// Any other failure leaves all three flags at 0, so the next
									// click tries the full SaveDriver again.
									MessageBox.Show(ErrorHandler.GetErrorMessage(-163, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
							else if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 0 && m_iTbLicenseSaved == 0)
							{
								// General data is stored, but personnel and license are not:
								// personnel is updated first, and a license is inserted only if a
								// license type is chosen.
								ret = m_DrvDetailsBO.UpdateTBPersonnel(ref m_DriverVO);
								if (ret == 0)
								{
									// FetchNewTimeStamp is called after each successful write on
									// the driver and before the next one, here between the
									// personnel update and the license insert.
									FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
									if(cboLicenseType.Text.Trim() != "")
									{
										ret = m_DrvDetailsBO.InsertTBLicense(ref m_DriverVO);
										if (ret == 0)
										{
											FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
											// Both writes succeeded: the driver becomes current,
											// the operation moves to SaveOnAdd and both grids are
											// reloaded as after a full save.
											appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
											appWindow.Globals.CurrentOperation = "SaveOnAdd";
											MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											SetButtons();
											DisableAll();
											GetDSDriverSaveOnAdd();
											SaveScreenValues();
											m_bSaveSuccess = true;
											// To get driver license details info and to display

											iInfoRetValue = m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
												ref m_dsFillLicense);

											if (iInfoRetValue == 0)
											{
												m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
												m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
												dbgrdLicense.SetDataBinding(m_dsFillLicense,"KT_DRIVER_LICENCE");
												MakeLicenseColsReadOnly();
											}
											else
											{
												MessageBox.Show(ErrorHandler.GetErrorMessage(-156, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											}
											// To get driver card details info and display

											iInfoRetValue = m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
												ref m_dsFillCard);
											if (iInfoRetValue == 0)
											{
												dbgrdDriverCard.SetDataBinding(m_dsFillCard,"KT_DRIVER_CARD");
												MakeCardColsReadOnly();
											}
											else
											{
												MessageBox.Show(ErrorHandler.GetErrorMessage(-157, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											}
											ClearTBLicense();
										} 
										else if (ret == -200)
										{
											// On -200 the Conncurrency.delete message is shown,
											// the form switches to the DoubleClick operation and
											// the driver list of the assigned site is reloaded.
											// m_iCurRec is clamped to the last row, so 4 rows and
											// an index of 6 give 3. An empty list clears the form,
											// builds the driver list view and returns; otherwise
											// the row at m_iCurRec is shown and its kf_drv_code
											// becomes current before returning.
											MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											blnTimeStampError = true;
											CommonGlobals.GetInstance().CurrentOperation="DoubleClick";
											SetButtons();

											if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
											{
												iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
												if (iRetValue != 0)
												{
													MessageBox.Show(ErrorHandler.GetErrorMessage(-152, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
													Logger.GetInstance().Log("Could not get Driver List","CmdSaveClick","UIDriverDetails");
												}
			
			
												if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
												{
													int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
													m_iCurRec = x;
												}
												if(m_iCurRec < 0)
												{
													ClearAll ();//Clears all the fields
													UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
													return;

												}
												Show(ref  m_dsDriverDetails , m_iCurRec);
											}
											appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
											m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
											return;

										} 
										else if (ret == -201)
										{
											// -201 shows Conncurrency.error and raises
											// blnTimeStampError, which the end block turns into a
											// switch to DoubleClick and a redisplay of this
											// driver.
											MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											blnTimeStampError = true;
										} 
										else if (ret == -469)
										{
											// -469 shows the error text stored for that code and
											// clears blnTimeStampError, so the end block does not
											// redisplay.
											MessageBox.Show(ErrorHandler.GetErrorMessage(-469,CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											blnTimeStampError = false;
										} 
										else
										{
											// Any other license insert failure shows error -184.
											MessageBox.Show(ErrorHandler.GetErrorMessage(-184, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											blnTimeStampError = false;
										}
									}
									else
									{
										// No license type was chosen, so only the personnel update
										// ran. Success is reported and the operation moves to
										// SaveOnAdd, but the grids are not reloaded and
										// SaveScreenValues is not called on this path.
										appWindow.Globals.DriverCode = m_DriverVO.DriverCode;
										MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										appWindow.Globals.CurrentOperation = "SaveOnAdd";
										SetButtons();
										DisableAll();
										GetDSDriverSaveOnAdd();
										m_bSaveSuccess = true;
									}
								} 
								else if (ret == -200)
								{
									// Same -200 recovery as for the license insert, here after a
									// failed personnel update.
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
									CommonGlobals.GetInstance().CurrentOperation="DoubleClick";
									SetButtons();

									if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
									{
										iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
										if (iRetValue != 0)
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-152, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
											Logger.GetInstance().Log("Could not get Driver List","CmdSaveClick","UIDriverDetails");
										}


										if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
										{
											int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
											m_iCurRec = x;
										}
										if(m_iCurRec < 0)
										{
											ClearAll ();//Clears all the fields
											UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;

										}
										Show(ref  m_dsDriverDetails , m_iCurRec);
									}
									appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									return;

								} 
								else if (ret == -201)
								{
									// -201 on the personnel update: the message is shown and
									// blnTimeStampError is raised for the end block.
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
								} 
								else
								{
									// Any other personnel update failure shows error -182.
									MessageBox.Show(ErrorHandler.GetErrorMessage(-182, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
									blnTimeStampError = false;

								}
							} 
							else if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 0 && m_iTbLicenseSaved == 1)
							{
								// General and license are stored but personnel is not, so only
								// UpdateTBPersonnel runs. On success no message is shown; the
								// driver code is written to appWindow.Globals.VehicleCode and the
								// form moves to SaveOnAdd without reloading the grids.
								ret = m_DrvDetailsBO.UpdateTBPersonnel(ref m_DriverVO);
								if (ret == 0)
								{
									FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
									appWindow.Globals.VehicleCode = m_DriverVO.DriverCode;
									appWindow.Globals.CurrentOperation ="SaveOnAdd";
									SetButtons();
									DisableAll();
									GetDSDriverSaveOnAdd();
									SaveScreenValues();
									m_bSaveSuccess = true;

								} 
								else if (ret == -200)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
									CommonGlobals.GetInstance().CurrentOperation="DoubleClick";
									SetButtons();
									if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
									{
										iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
										if (iRetValue != 0)
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-152, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
											Logger.GetInstance().Log("Could not get Driver List","CmdSaveClick","UIDriverDetails");
										}

				
										if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
										{
											int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
											m_iCurRec = x;
										}
										if(m_iCurRec < 0)
										{
											ClearAll ();//Clears all the fields
											UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;

										}
										Show(ref  m_dsDriverDetails, m_iCurRec);
									}
									appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									return;

								} 
								else if (ret == -201)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
								} 
								else
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(-182, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
									blnTimeStampError = false;
								}
							} 
							else if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 0 && txtNumber.Text.Trim()!="")
							{

								// General and personnel are stored and a license number is given,
								// so only the license is inserted. On success the driver code goes
								// to appWindow.Globals.VehicleCode, the operation moves to
								// SaveOnAdd and both grids are reloaded.
								ret = m_DrvDetailsBO.InsertTBLicense(ref m_DriverVO);
								if (ret == 0)
								{
									FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
									appWindow.Globals.VehicleCode = m_DriverVO.DriverCode;
									appWindow.Globals.CurrentOperation = "SaveOnAdd";
									// The message depends on
									// CommonGlobals.GetInstance().CurrentOperation: LicenseSuccess
									// when it is AddLicense, SaveSuccess otherwise.
									if (CommonGlobals.GetInstance().CurrentOperation == "AddLicense")
									{
										MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									else
									{
										MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									SetButtons();
									DisableAll();
									GetDSDriverSaveOnAdd();
									SaveScreenValues();
									m_bSaveSuccess = true;
									// To get driver license details info and to display
									iInfoRetValue = m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
										ref m_dsFillLicense);

									if (iInfoRetValue == 0)
									{
										m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
										m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
										dbgrdLicense.SetDataBinding(m_dsFillLicense,"KT_DRIVER_LICENCE");
										MakeLicenseColsReadOnly();
									}
									else
									{
										MessageBox.Show(ErrorHandler.GetErrorMessage(-156, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									// To get driver card details info and display

									iInfoRetValue = m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
										ref m_dsFillCard);
									if (iInfoRetValue == 0)
									{
										dbgrdDriverCard.SetDataBinding(m_dsFillCard,"KT_DRIVER_CARD");
										MakeCardColsReadOnly();
									}
									else
									{
										MessageBox.Show(ErrorHandler.GetErrorMessage(-157, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									ClearTBLicense();
								} 
								else if (ret == -200)
								{
									// Same -200 recovery for a failed license insert.
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
									CommonGlobals.GetInstance().CurrentOperation="DoubleClick";
									SetButtons();

									if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
									{
										iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
										if (iRetValue != 0)
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-152, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
											Logger.GetInstance().Log("Could not get Driver List","CmdSaveClick","UIDriverDetails");
										}


										if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
										{
											int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
											m_iCurRec = x;
										}
										if(m_iCurRec < 0)
										{
											ClearAll ();//Clears all the fields
											UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;

										}
										Show(ref  m_dsDriverDetails , m_iCurRec);
									}
									appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									return;


								} 
								else if (ret == -201)
								{
									// -201 on the license insert: the message is shown and
									// blnTimeStampError is raised for the end block.
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
								} 
								else if (ret == -469)
								{
									// -469 shows its stored error text and clears
									// blnTimeStampError.
									MessageBox.Show(ErrorHandler.GetErrorMessage(-469,CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = false;
								} 
								else
								{
									// Any other license insert failure shows error -184.
									MessageBox.Show(ErrorHandler.GetErrorMessage(-184, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
									blnTimeStampError = false;

								}
							} 
							else if (m_iTbGeneralSaved == 1 && m_iTbPersonnelSaved == 1 && m_iTbLicenseSaved == 0 && cboLicenseType.Text.Trim()== "")
							{
								// General and personnel are stored and no license type is chosen:
								// nothing is written, success is reported and the form moves to
								// SaveOnAdd. With a license type but no number, neither this
								// branch nor the one above matches and nothing happens.
								MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								appWindow.Globals.VehicleCode = m_DriverVO.DriverCode;
								appWindow.Globals.CurrentOperation = "SaveOnAdd";
								SetButtons();
								DisableAll();
								GetDSDriverSaveOnAdd();
								SaveScreenValues();
								m_bSaveSuccess = true;
							}
						}
						else if (appWindow.Globals.CurrentOperation == "Modify")
						{
							// Under Modify the assigned-site change is detected again, this time
							// without the CheckSiteExists test used above, and SiteValidFrom is
							// filled from kf_site_valid_from in the same way.
							if (CheckSiteChange())
							{
								CommonGlobals.GetInstance().AssignedSiteChanged = true;
								dCol = m_dsDriverDetails.Tables["KT_DRIVER"].Columns["kf_site_valid_from"];
								if (dCol != null)
								{
									dColIndex = dCol.Ordinal;
									data = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex];
									dColIndex = dCol.Ordinal;
									if(data != DBNull.Value)
									{
										m_DriverVO.SiteValidFrom = CommonFunctions.DateToString(Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec].ItemArray[dColIndex]));
									}
								}

							}
							// UpdateDriver receives the new values in m_DriverVO together with
							// m_strAuthority and m_strState, the stored values that the
							// duplicate-license test compares against.
							ret = m_DrvDetailsBO.UpdateDriver (ref m_DriverVO, m_strAuthority, m_strState);
							if (ret == 0)
							{
								FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
								MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SaveSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								// m_bResult is set, and the operation becomes SaveOnModify before
								// the buttons are reset.
								m_bResult = true;
								appWindow.Globals.CurrentOperation = "SaveOnModify";
								SetButtons();
								DisableAll();
								SaveScreenValues();
								m_bSaveSuccess = true;
								// To get driver license details info and to display
								iInfoRetValue = m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
									ref m_dsFillLicense);

								if (iInfoRetValue == 0)
								{
									m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
									m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
									dbgrdLicense.SetDataBinding(m_dsFillLicense,"KT_DRIVER_LICENCE");
									MakeLicenseColsReadOnly();
								}
								else
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(-156, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								// To get driver card details info and display

								iInfoRetValue = m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
									ref m_dsFillCard);
								if (iInfoRetValue == 0)
								{
									dbgrdDriverCard.SetDataBinding(m_dsFillCard,"KT_DRIVER_CARD");
									MakeCardColsReadOnly();
								}
								else
								{
									MessageBox.Show(ErrorHandler.GetErrorMessage(-157, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								ClearTBLicense();
								// LoadLicenseInfo runs here after ClearTBLicense, and may run
								// again in the end block when the site exists.
								LoadLicenseInfo();
							} 
							else
							{
								if (ret == -200)
								{
									// -200 under Modify gets the same recovery as under Add: the
									// list is reloaded and the method returns with the clamped row
									// shown or with the list view built.
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
									CommonGlobals.GetInstance().CurrentOperation="DoubleClick";
									SetButtons();
									if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
									{
										iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
										if (iRetValue != 0)
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-152, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
											Logger.GetInstance().Log("Could not get Driver List","cmdSaveClick","UIDriverDetails");
										}


										if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
										{
											int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
											m_iCurRec = x;
										}
										if(m_iCurRec < 0)
										{
											ClearAll ();//Clears all the fields
											UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;

										}

										Show(ref  m_dsDriverDetails , m_iCurRec);
									}
									appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									return;
								}
								else if (ret == -201)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
								}
								else if (ret == -202)
								{
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SiteDeleted",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

									// -202 under Modify refills the assigned-site combo through
									// FillSiteCombo, using the site selected in cboSite, and keeps
									// the returned code in m_strSiteCode. The driver list is not
									// reloaded here; m_iCurRec is only clamped against the rows
									// already in m_dsDriverDetails.
									m_strSiteCode = DBGlobals.FillSiteCombo(DBGlobals.GetSelectedSiteCode(cboSite,m_dsSite),cboAssignedSite,ref m_dsSite);

									blnTimeStampError = true;
									if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
									{
										if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
										{
											int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
											m_iCurRec = x;
										}
										if(m_iCurRec < 0)
										{
											// With no rows, the screen values are kept, all three
											// flags are set to 1 and the driver list view is
											// built.
											SaveScreenValues();
											m_iTbGeneralSaved = 1;
											m_iTbPersonnelSaved = 1;
											m_iTbLicenseSaved = 1;
											UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;

										}
										Show(ref  m_dsDriverDetails, m_iCurRec);
										appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
										m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									}
									return;

								} 
								else if (ret == -203)
								{
									// -203 and -204 come with license messages; the license info
									// is reloaded and blnTimeStampError is raised for the end
									// block.
									MessageBox.Show(ResourceHandler.GetValue("LicenseConncurrency.delete",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									LoadLicenseInfo();
									blnTimeStampError = true;
								} 
								else if (ret == -204)
								{
									MessageBox.Show(ResourceHandler.GetValue("LicenseConncurrency.error",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);				
									LoadLicenseInfo();
									blnTimeStampError = true;
								} 
								else
								{
									// Any other Modify failure clears blnTimeStampError and shows
									// error -165.
									blnTimeStampError = false;
									MessageBox.Show(ErrorHandler.GetErrorMessage(-165, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
						} 
						else if (appWindow.Globals.CurrentOperation == "AddLicense")
						{
							// Under AddLicense only a license is inserted, and a license number is
							// required; a blank number shows LicenseNo on tab index 2 without any
							// write.
							if (txtNumber.Text.Trim() != "")
							{
								ret = m_DrvDetailsBO.InsertTBLicense(ref m_DriverVO);
								if (ret == 0)
								{
									FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
									appWindow.Globals.VehicleCode = m_DriverVO.DriverCode;
									appWindow.Globals.CurrentOperation = "SaveOnAdd";
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseSuccess",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									SetButtons();
									// The four navigation buttons are enabled after SetButtons, so
									// they end up enabled whatever SetButtons chose for them.
									cmdFirst.Enabled = true;
									cmdPrevious.Enabled = true;
									cmdNext.Enabled = true;
									cmdLast.Enabled = true;
									DisableAll();
									GetDSDriverSaveOnAdd();
									SaveScreenValues();
									m_bSaveSuccess = true;
									// To get driver license details info and to display

									iInfoRetValue = m_DrvDetailsBO.GetLicenseInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
										ref m_dsFillLicense);

									if (iInfoRetValue == 0)
									{
										m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
										m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].AcceptChanges();
										dbgrdLicense.SetDataBinding(m_dsFillLicense,"KT_DRIVER_LICENCE");
										MakeLicenseColsReadOnly();
									}
									else
									{
										MessageBox.Show(ErrorHandler.GetErrorMessage(-156, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									// To get driver card details info and display

									iInfoRetValue = m_DrvDetailsBO.GetCardInfo(Convert.ToInt32(CommonGlobals.GetInstance().DriverCode),
										ref m_dsFillCard);
									if (iInfoRetValue == 0)
									{
										dbgrdDriverCard.SetDataBinding(m_dsFillCard,"KT_DRIVER_CARD");
										MakeCardColsReadOnly();
									}
									else
									{
										MessageBox.Show(ErrorHandler.GetErrorMessage(-157, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									ClearTBLicense();
									LoadLicenseInfo();
								} 
								else if (ret == -200)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
									CommonGlobals.GetInstance().CurrentOperation="DoubleClick";
									SetButtons();
									if(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite)!="-1")
									{
										iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
										if (iRetValue != 0)
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-152, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
											Logger.GetInstance().Log("Could not get Driver List","CmdSaveClick","UIDriverDetails");
										}


										if(m_iCurRec > (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1))
										{
											int x = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
											m_iCurRec = x;
										}
										if(m_iCurRec < 0)
										{
											ClearAll ();//Clears all the fields
											UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;

										}
										Show(ref  m_dsDriverDetails , m_iCurRec);
									}
									appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
									return;
				
								} 
								else if (ret == -201)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = true;
								} 
								else if (ret == -469)
								{
									// For -469 the LicenseNo prompt is shown when the number box
									// is blank; otherwise the stored text for -469 is shown.
									if(txtNumber.Text.Trim()=="")
									{
										MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseNo",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										SetSendToOriginal(2);
										tbcDrvGeneral.SelectedIndex = 2;
										txtNumber.Focus();
									}
									else
										MessageBox.Show(ErrorHandler.GetErrorMessage(-469,CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									blnTimeStampError = false;
								} 
								else
								{
									// Other insert failures show the message looked up for code
									// 184.
									MessageBox.Show(ErrorHandler.GetErrorMessage(184, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
									blnTimeStampError = false;
								}
							} 
							else
							{
								// A blank number leaves m_iSaveNow at 1 but nothing is written;
								// the end block still runs.
								MessageBox.Show(ResourceHandler.GetValue("DriverDetails.LicenseNo",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(2);
								tbcDrvGeneral.SelectedIndex = 2;
								txtNumber.Focus();
							}
						}
					}

					// End block. It is reached after a write, after a write error that did not
					// return, and after a failed validation. The list reload runs only when the
					// assigned site still exists; otherwise iRetValue is still 0 and no error is
					// shown.
					if (CheckSiteExists())
						iRetValue = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),ref m_dsDriverDetails);
					if (iRetValue != 0)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-161, CommonGlobals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						Logger.GetInstance().Log("Could not get Driver List","CmdSaveClick","UIDriverDetails");
					}
					// blnTimeStampError is not cleared at the start of this method, so a value
					// left by an earlier click also leads here. With rows present, the driver is
					// redisplayed at the row GetOriginalRowId finds for m_DriverVO.DriverCode, and
					// its timestamp is fetched again. An empty list builds the driver list view
					// and returns.
					if (blnTimeStampError)
					{
						CommonGlobals.GetInstance().CurrentOperation = "DoubleClick";
						SetButtons();
						if (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count>0)
							Show(ref m_dsDriverDetails,GetOriginalRowId(Convert.ToInt32(m_DriverVO.DriverCode)));
						else
						{
							UIDriverList objDrvList = new UIDriverList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							return;
						}
						FetchNewTimeStamp(m_DriverVO.DriverCode.ToString());
					}
					// License info is reloaded only when the assigned site exists and either the
					// list has rows or a current driver code is set; the second if is the body of
					// the first.
					if (CheckSiteExists())
						if (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count>0 || appWindow.Globals.DriverCode != "")
					{
						// For License Information
						LoadLicenseInfo();	
					}
				}
				catch (Exception ex)
				{
					// An exception from any step is reported as SiteDeleted when the assigned site
					// no longer exists, and as the common error otherwise; in both cases the
					// exception message is logged.
					if (!CheckSiteExists())
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SiteDeleted",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

					}
					Logger.GetInstance().Log("Error : " + ex.Message,"CmdSaveClick","UIDriverDetails");
				}
				// Restores the cursor after normal completion or after the inner catch; the early
				// returns above leave before this point.
				Cursor.Current = prevCursor;
			}
			catch (Exception ex)
			{
				// Catches anything thrown outside the inner try, including from CheckSiteExists or
				// the message calls made inside the inner catch.
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",CommonGlobals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",CommonGlobals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdSaveClick","UIDriverDetails");
			}
		}

		#endregion

	}//end of class UIDriverDetails

}//end of namespace
