/*
 * Handles the Save button on the site details form by validating the general tab's fields, copying
 * them into a new VOSite and adding or updating the site through m_SiteDetailsBO.
 * appWindow.Globals.CurrentOperation selects the path: "Add" may take a new code from
 * GetNextValue, and "Modify" reuses the current site code. Validation runs first and ends with
 * m_iSaveNow set to 1, which gates the save; m_iTbGeneralSaved then turns away a second save of
 * the same tab. After the save attempt the site list in m_dsSiteDetails is reloaded. When
 * blnTimeStampError is set, the current row and its timestamp are shown again.
 */
using System ;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using CrystalDecisions.CrystalReports.Engine ;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource ;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UISiteDetailsInfringement.
	/// </summary>
	public partial class UISiteDetailsInfringement:Form
	{
		#region Events

		/// <summary>
		/// CmdSaveClick method is used to excute on save buttonClick in the Site details screen .
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdSaveClick(Object sender, EventArgs e)
		{
			// Holds the cursor in place at entry so it can be put back once the inner try has run.
			Cursor MyCursor;
			Int32 IResult;
			string strWorking;
			int iResult;
			// Receives the row index that GetOriginalRowId returns, which Show then uses.
			int iNextSitecode;
			string[] strMaxArr;
			// Maximum hours in minutes, worked out from the "h:m" text in txtMaxhours.
			int iMaxValue;
			string strTempStartTimeHGV;
			string strTempFinishTimeHGV;
			string strTempStartTime;
			string strTempFinishTime; 
						
			try
			{
				
				MyCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				
				// Used only for CheckSiteCount, which decides whether an add may go ahead and
				// whether a new code is fetched.
				DBGlobals objSiteCount = new DBGlobals();
				
				try
				{
					
					Logger.GetInstance().Log("Save button clicked","CmdSaveClicked","UISiteDetails");
					// Set again only when the site is stored, so the callers see whether this save succeeded.
					m_bSaveSuccess = false;
					m_bResult = false;
				
					MakeTextForSaving();

					// These four conversions run before the time fields are checked. The converted
					// strings are only parsed in the range checks, and those run after CheckTime
					// has accepted all four fields.
					strTempStartTime = txtstarttime.Text.Trim();
					ConvertToSeconds(ref strTempStartTime);
					
					strTempFinishTime = txtFinishtime.Text.Trim();
					ConvertToSeconds(ref strTempFinishTime);

					strTempStartTimeHGV = txtstarttimeHGV.Text.ToString();
					ConvertToSeconds(ref strTempStartTimeHGV);

					strTempFinishTimeHGV = txtFinishtimeHGV.Text.ToString();
					ConvertToSeconds(ref strTempFinishTimeHGV);

					// Default used when the max hours field is empty; an empty field is rejected
					// further down in any case.
					iMaxValue = 60;

				
					if ( txtMaxhours.Text.Trim() != "" )
					{
						if (!Validator.CheckTime(txtMaxhours.Text.Trim()))
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							m_iSaveNow = 0;
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							txtMaxhours.Focus();
							return;
						}
						else
						{
							strMaxArr = txtMaxhours.Text.Split(':');
							// Example: "08:30" gives 8*60+30 = 510 minutes. "00:45" gives 45 and
							// is rejected by the under-60 check below.
							iMaxValue  = Convert.ToInt32(strMaxArr[0])*60 + Convert.ToInt32(strMaxArr[1]); // Maxhours in Minutes
						}

					}

					// The name, location and e-mail failures do not return. They only leave
					// m_iSaveNow at 0, so the save is skipped but the list reload after the save
					// block still runs.
					if ( txtName.Text.Trim() == "")
					{
						m_iSaveNow = 0;
						MessageBox.Show(ResourceHandler.GetValue("SiteDetails.NameMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcSite.SelectedIndex = 0;
						txtName.Focus();
					}
					else if ( txtLocation.Text.Trim() == "")
					{
						m_iSaveNow = 0;
						MessageBox.Show(ResourceHandler.GetValue("SiteDetails.LocationMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcSite.SelectedIndex = 0;
						txtLocation.Focus();
					}
					else if (txtEMail.Text.Trim() != "" &&  !Validator.CheckEMailID(txtEMail.Text.Trim()))
					{
						MessageBox.Show(ResourceHandler.GetValue("SiteDetails.EMailMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						SetSendToOriginal(0);
						tbcSite.SelectedIndex = 0;
						m_iSaveNow = 0;
						txtEMail.Focus();
					}
					else
					{
						//Checking Duplicates by name
						if (m_SiteDetailsBO.CheckDuplicateSite(txtName.Text.Trim()) == 1 )
						{
							// A name found by the duplicate check is still accepted when it
							// matches m_strName, the name held for this site, compared in upper
							// case with the invariant culture. So re-saving "depot" as "Depot" on
							// the same site passes.
							if (txtName.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strName.Trim().ToUpper(CultureInfo.InvariantCulture))
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameName", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtName.Focus();
								m_iSaveNow = 0;
								return;
							}
						}
						
						// The PCV and HGV start fields are both required. Focus goes to the HGV
						// field when that is the empty one, otherwise to the other start field;
						// the checks below follow the same pattern.
						if (txtstarttime.Text.Trim() == "" || txtstarttimeHGV.Text.Trim() == "") 
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTimeEmpty", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							if ( txtstarttimeHGV.Text.Trim() ==  "")
							{
								txtstarttimeHGV.Focus();
							}
							else
							{
								txtstarttime.Focus();
							}
							m_iSaveNow = 0;
							return;
						}
						
						else if (!Validator.CheckTime(txtstarttime.Text.Trim()) || !Validator.CheckTime(txtstarttimeHGV.Text.Trim()))
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							if ( !Validator.CheckTime(txtstarttimeHGV.Text.Trim()) )
							{
								txtstarttimeHGV.Focus();
							}
							else
							{
								txtstarttime.Focus();
							}
							m_iSaveNow = 0;
							return;
						}
						else if (txtFinishtime.Text.Trim() == "" || txtFinishtimeHGV.Text.Trim() == "")
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FinishTimeEmpty", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							if ( txtFinishtimeHGV.Text.Trim() ==  "")
							{
								txtFinishtimeHGV.Focus();
							}
							else
							{
								txtFinishtime.Focus();
							}
							m_iSaveNow = 0;
							return;
						}
						else if (!Validator.CheckTime(txtFinishtime.Text.Trim()) || !Validator.CheckTime(txtFinishtimeHGV.Text.Trim()))
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FinishTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							if (!Validator.CheckTime(txtFinishtimeHGV.Text.Trim()) )
							{
								txtFinishtimeHGV.Focus();
							}
							else
							{
								txtFinishtime.Focus();
							}
							m_iSaveNow = 0;
							return;
						}
						
						
						else if ( txtMaxhours.Text.Trim() == "" )
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxHoursEmpty", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							txtMaxhours.Focus();
							m_iSaveNow = 0;
							return;
						}
							
						else if (!Validator.CheckTime(txtMaxhours.Text.Trim()) )
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							txtMaxhours.Focus();
							m_iSaveNow = 0;
							return;
						}

						// Max hours under one hour is refused. Example: "00:59" gives 59 and
						// fails, while "01:00" gives 60 and passes.
						if (iMaxValue <  60)
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							SetSendToOriginal(0);
							tbcSite.SelectedIndex = 0;
							txtMaxhours.Focus();
							m_iSaveNow = 0;
							return;
						}

						// Shift times are range-checked only when no directive is chosen or
						// directive "0" is chosen. The reference duplicate check and the
						// directive "1"/"2"/"3" field checks follow as separate steps after this
						// branch.
						if ( cboDirective.SelectedIndex == -1 || cboDirective.SelectedValue.Equals("0"))
						{
							// A true result from either method rejects the save. The first one's
							// message moves focus to the HGV start field, the second one's to the
							// other start field.
							if ( RetStartFinishTime1() )
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTime", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttimeHGV.Focus();
								m_iSaveNow = 0;
								return;
							}

							if ( RetStartFinishTime() )
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTime", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttime.Focus();
								m_iSaveNow = 0;
								return;
							}

						
							// Each converted time must lie between 0 and 25200 in the units
							// ConvertToSeconds produces. If a converted value is not an integer,
							// Convert.ToInt32 throws, and the inner catch shows the common error.
							if (Convert.ToInt32(strTempStartTime) < 0 || Convert.ToInt32(strTempStartTime) > 25200)
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangePCV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttime.Focus();
								m_iSaveNow = 0;
								return;
							}

						
							if (Convert.ToInt32(strTempStartTimeHGV) < 0 || Convert.ToInt32(strTempStartTimeHGV) > 25200)
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangeHGV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttimeHGV.Focus();
								m_iSaveNow = 0;
								return;
							}
						
							if (Convert.ToInt32(strTempFinishTimeHGV) < 0 || Convert.ToInt32(strTempFinishTimeHGV) > 25200)
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangeHGV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttimeHGV.Focus();
								m_iSaveNow = 0;
								return;
							}
						
							if (Convert.ToInt32(strTempFinishTime) < 0 || Convert.ToInt32(strTempFinishTime) > 25200)
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangePCV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttime.Focus();
								m_iSaveNow = 0;
								return;
							}
						
							// Finish minus start must be at least 14400. Example: start 3600 and
							// finish 14400 give 10800 and are rejected, while start 3600 and
							// finish 18000 give exactly 14400 and pass.
							if (Convert.ToInt32(strTempFinishTimeHGV) - Convert.ToInt32(strTempStartTimeHGV) < 14400 )
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FourHoursHGV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttimeHGV.Focus();
								m_iSaveNow = 0;
								return;
							}
						
							if (Convert.ToInt32(strTempFinishTime) - Convert.ToInt32(strTempStartTime) < 14400 )
							{
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FourHoursPCV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								SetSendToOriginal(0);
								tbcSite.SelectedIndex = 0;
								txtstarttime.Focus();
								m_iSaveNow = 0;
								return;
							}
							// This only marks the shift checks as passed; the reference and
							// directive checks below can still set m_iSaveNow back to 0 and
							// return.
							m_iSaveNow = 1;
						}
						
						if (txtReference.Text.Trim()!="")
						{
							// This check runs only when a reference is entered.
							if (m_SiteDetailsBO.CheckDuplicateSiteReference(txtReference.Text.Trim()) == 1 )
							{
								// As with the name, an existing reference is allowed when it
								// equals m_strReference, the reference held for this site,
								// ignoring case; here the stored value is not trimmed.
								if (txtReference.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strReference.ToUpper(CultureInfo.InvariantCulture))
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameRefNo", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									SetSendToOriginal(0);
									tbcSite.SelectedIndex = 0;
									txtReference.Focus();
									m_iSaveNow = 0;
									return;
								}
							}
							m_iSaveNow = 1;
						}
						// Directive "2" needs a valid minimum working time. For "1" or "3" the
						// holiday allocation may be empty, but if given it must pass
						// CheckNumericBool. Any other directive value goes straight to saving.
						if (cboDirective.SelectedIndex != -1)
						{
							if (cboDirective.SelectedValue.Equals("2"))
							{
								// The emptiness test uses the untrimmed text, so an entry of only
								// spaces reaches CheckTime instead of this message.
								if (txtMinWorkingTime.Text.Equals(string.Empty))
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MinWorkingTimeEmpty", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
									SetSendToOriginal(0);
									tbcSite.SelectedIndex = 0;
									txtMinWorkingTime.Focus();
									m_iSaveNow = 0;
									return;
								}
								else if (! Validator.CheckTime(txtMinWorkingTime.Text.Trim()))
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MinWorkingTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									SetSendToOriginal(0);
									txtMinWorkingTime.Focus();
									m_iSaveNow = 0;
									return;
								}
								m_iSaveNow = 1;
							}
							else if (cboDirective.SelectedValue.Equals("3") || cboDirective.SelectedValue.Equals("1"))
							{
								if(!txtHolidayAllocation.Text.Equals(string.Empty))
								{
									if(! Validator.CheckNumericBool(txtHolidayAllocation.Text.Trim()))
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.HolidayAllocationVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
										SetSendToOriginal(0);
										tbcSite.SelectedIndex = 0;
										txtHolidayAllocation.Focus();
										m_iSaveNow = 0;
										return;
									}
									m_iSaveNow = 1;
								}
								else
									m_iSaveNow = 1;
							}
							else m_iSaveNow = 1;
						}
						else
						{
							m_iSaveNow = 1;
						}
					}
					
					// Valid Data . So Save
					if (m_iSaveNow == 1)
					{
						// Only a tab that has not been saved yet is written. A successful save
						// sets this flag to 1, so clicking again skips the save and only reloads
						// the list.
						if (m_iTbGeneralSaved == 0)
						{
							m_SiteVO = new VOSite();

							// Any other value of CurrentOperation leaves SiteCode unset here, and
							// neither of the save branches below is taken.
							if (appWindow.Globals.CurrentOperation == "Add")
							{
								// A new site code is fetched only when CheckSiteCount returns 0.
								// For the results -1, -2 and -4 the add is refused below before
								// SaveSite is called.
								if (objSiteCount.CheckSiteCount() == 0)
								{
									iResult = 0;
									// GetNextValue writes the next "kf_site_code" value into
									// iResult through the ref argument. That value becomes the
									// site code in both the VO and the global state.
									IResult = objDBGlobals.GetNextValue("kf_site_code",ref iResult );
									m_SiteVO.SiteCode = Convert.ToString(iResult);
									appWindow.Globals.SiteCode = Convert.ToString(iResult);
								}
							}
							else if (appWindow.Globals.CurrentOperation == "Modify")
							{
								m_SiteVO.SiteCode = appWindow.Globals.SiteCode; 
							}

							m_SiteVO.Reference		= txtReference.Text.Trim();
							m_SiteVO.Name			= txtName.Text.Trim();
							m_SiteVO.AccountID		= Globals.AccountId;
							m_SiteVO.Comments		= txtComments.Text.Trim();
							m_SiteVO.Address1		= txtAddress1.Text.Trim();
							m_SiteVO.Address2		= txtAddress2.Text.Trim();
							m_SiteVO.PostalCode		= txtPostalCode.Text.Trim();
							m_SiteVO.Location		= txtLocation.Text.Trim();
							m_SiteVO.EMail			= txtEMail.Text.Trim();
							m_SiteVO.Telephone		= txtTelephone.Text.Trim();
							m_SiteVO.Fax			= txtFax.Text.Trim();
							m_SiteVO.Contact		= txtContact.Text.Trim();
							// Called after every text field has been copied into m_SiteVO.
							RemoveQuotes();

							// The seven checkboxes fill m_arrWorkingDays in order from index 0
							// (Sunday) to index 6 (Saturday), with 1 for checked and 0 for
							// unchecked.
							if (chkSunday.Checked)
							{
								m_arrWorkingDays[0] = Convert.ToByte(1);
							}
							else
							{
								m_arrWorkingDays[0] = Convert.ToByte(0);
							}

							if (chkMonday.Checked)
							{
								m_arrWorkingDays[1] = Convert.ToByte(1);
							}
							else
							{
								m_arrWorkingDays[1] = Convert.ToByte(0);
							}

							if (chkTuesday.Checked)
							{
								m_arrWorkingDays[2] = Convert.ToByte(1);
							}
							else
							{
								m_arrWorkingDays[2] = Convert.ToByte(0);
							}

							if (chkWednesday.Checked)
							{
								m_arrWorkingDays[3] = Convert.ToByte(1);
							}
							else
							{
								m_arrWorkingDays[3] = Convert.ToByte(0);
							}

							if (chkThursday.Checked)
							{
								m_arrWorkingDays[4] = Convert.ToByte(1);
							}
							else
							{
								m_arrWorkingDays[4] = Convert.ToByte(0);
							}

							if (chkFriday.Checked)
							{
								m_arrWorkingDays[5] = Convert.ToByte(1);
							}
							else
							{
								m_arrWorkingDays[5] = Convert.ToByte(0);
							}

							if (chkSaturday.Checked)
							{
								m_arrWorkingDays[6] = Convert.ToByte(1);
							}
							else
							{
								m_arrWorkingDays[6] = Convert.ToByte(0);
							}
							
							// BitsToByte packs the seven flags into one value, which is stored in
							// the VO as its decimal string.
							m_SiteVO.WorkingDays	= Convert.ToString(CommonFunctions.BitsToByte(m_arrWorkingDays));
							// For PCV site
							strWorking				= txtstarttime.Text.Trim();
							ConvertToSeconds( ref strWorking );
							m_SiteVO.StartTime		= strWorking;

							strWorking				= txtstarttimeHGV.Text.Trim();
							ConvertToSeconds( ref strWorking );
							m_SiteVO.StartTimeHGV	= strWorking;


							strWorking				= txtFinishtime.Text.Trim();
							ConvertToSeconds( ref strWorking );
							m_SiteVO.Finishtime		= strWorking;

							strWorking				= txtFinishtimeHGV.Text.Trim();
							ConvertToSeconds( ref strWorking );
							m_SiteVO.FinishtimeHGV	= strWorking;

							// Max hours is stored in the converted form from ConvertToSeconds,
							// while the validation above worked in minutes taken from the split
							// text.
							strWorking				= txtMaxhours.Text.Trim();
							ConvertToSeconds( ref strWorking );
							m_SiteVO.Maxhours		= strWorking;

							m_SiteVO.RefPeriod		= m_numMaxLength.Value.ToString();

							// Each directive clears the fields it does not use. For "1" and "3" an
							// empty holiday allocation is stored as "0", and the threshold is
							// always converted. For a value outside "0" to "3", none of the three
							// fields are set by this method.
							if (cboDirective.SelectedIndex != -1)
							{
								m_SiteVO.Directive = cboDirective.SelectedValue.ToString().Trim();

								if (cboDirective.SelectedValue.Equals("0"))
								{
									m_SiteVO.MinWorkingTime		= string.Empty;
									m_SiteVO.HolidayAllocation	= string.Empty;
									m_SiteVO.Threshold			= string.Empty;
								}

								if (cboDirective.SelectedValue.Equals("1"))
								{
									m_SiteVO.MinWorkingTime = string.Empty;
									if (string.IsNullOrEmpty(txtHolidayAllocation.Text))
										m_SiteVO.HolidayAllocation = "0";
									else
									{
										// The holiday allocation is converted from the untrimmed
										// text, unlike the other fields.
										strWorking = txtHolidayAllocation.Text;
										ConvertToSeconds( ref strWorking );
										m_SiteVO.HolidayAllocation = strWorking;
									}
									strWorking = txtThreshold.Text.Trim();
									ConvertToSeconds( ref strWorking );
									m_SiteVO.Threshold = strWorking;
								}

								if (cboDirective.SelectedValue.Equals("2"))
								{
									strWorking = txtMinWorkingTime.Text.Trim();
									ConvertToSeconds( ref strWorking );
									m_SiteVO.MinWorkingTime    = strWorking;
									m_SiteVO.HolidayAllocation = string.Empty;
									m_SiteVO.Threshold         = string.Empty;
								}

								if (cboDirective.SelectedValue.Equals("3"))
								{
									m_SiteVO.MinWorkingTime = string.Empty;
									if (string.IsNullOrEmpty(txtHolidayAllocation.Text))
										m_SiteVO.HolidayAllocation = "0";
									else
									{
										strWorking = txtHolidayAllocation.Text;
										ConvertToSeconds( ref strWorking );
										m_SiteVO.HolidayAllocation = strWorking;
									}
									strWorking = txtThreshold.Text.Trim();
									ConvertToSeconds( ref strWorking );
									m_SiteVO.Threshold = strWorking;
								}
							}
							else
							{
								// With nothing selected, Convert.ToString turns a null
								// SelectedValue into an empty string instead of throwing.
								m_SiteVO.Directive			= Convert.ToString(cboDirective.SelectedValue).Trim();
								m_SiteVO.MinWorkingTime		= string.Empty;
								m_SiteVO.HolidayAllocation	= string.Empty;
								m_SiteVO.Threshold			= string.Empty;
							}

							if (appWindow.Globals.CurrentOperation == "Add")
							{
								// Each comparison below calls CheckSiteCount again instead of
								// reusing one result. -1 reports through SitesLeft how many sites
								// are allowed, -2 and -4 show their own messages, and all three
								// return without saving.
								if ( objSiteCount.CheckSiteCount() == -1 )
								{
									int iCount = 0;
									int iCounts = objDBGlobals.SitesLeft(ref iCount);
									MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NotAllowedSites", Globals.GetInstance().Culture) + " " + iCount + " " + ResourceHandler.GetValue("ContactTIS.NotAllowedSites2", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
									return;
								}
								else if (objSiteCount.CheckSiteCount() == -2)
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CompanyModule", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK , MessageBoxIcon.Asterisk );
									return;
								}
								else if (objSiteCount.CheckSiteCount() == -4)
								{
									MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK , MessageBoxIcon.Hand);
									return;
								}

								// Add Funcitonality
								IResult = m_SiteDetailsBO.SaveSite(ref m_SiteVO);

								if (IResult == 0)
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									// These steps run only after a successful add: mark the result
									// and the tab as saved, lock the form, switch the operation to
									// "SaveOnAdd", refresh the buttons, keep the screen values and
									// reload through GetDSSaveOnAdd.
									m_bResult		= true;
									m_iTbGeneralSaved = 1;
									appWindow.Globals.SiteCode = m_SiteVO.SiteCode;
									DisableAll();
									appWindow.Globals.CurrentOperation = "SaveOnAdd";
									SetButtons();
									SaveScreenValues();
									GetDSSaveOnAdd();
									m_bSaveSuccess = true;
								}
								else
								{
									// Any non-zero result from SaveSite shows error -173, and no
									// state is changed.
									MessageBox.Show(ErrorHandler.GetErrorMessage(-173, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}
							}
							else if ( appWindow.Globals.CurrentOperation == "Modify" )
							{

								// UpdateSite returns 0 on success. -200 and -201 get their own
								// handling below, and every other code shows error -166.
								IResult = m_SiteDetailsBO.UpdateSite(ref m_SiteVO);
								
								if ( IResult == 0 )
								{
									int iResults = 0;
									// SetHLaw is called for the site when any value that affects
									// the schedule differs from its remembered m_str copy.
									// Directive, reference period and holiday allocation are
									// compared with the VO values, and the rest with the raw text
									// of the fields. The comparisons are exact, so " 08:00"
									// against "08:00" counts as a change.
									if (!m_strDirective.Equals(m_SiteVO.Directive) || !m_strRefPeriod.Equals(m_SiteVO.RefPeriod) ||
										!m_strMaxhours.Equals(txtMaxhours.Text) || !m_strStartTime1.Equals(txtstarttimeHGV.Text) ||
										!m_strFinishtime1.Equals(txtFinishtimeHGV.Text) || !m_strStartTime.Equals(txtstarttime.Text) ||
										!m_strFinishtime.Equals(txtFinishtime.Text) || !m_strMinWorkingTime.Equals(txtMinWorkingTime.Text) || 
										!m_strHolidayAllocation.Equals(m_SiteVO.HolidayAllocation))
									iResults = m_SiteDetailsBO.SetHLaw(Convert.ToInt32(m_SiteVO.SiteCode));

									// When the remembered directive was "2" and the new one
									// differs, the site's night worker data is deleted through
									// DeleteNightWorker.
									if (m_strDirective.Equals("2"))
									{
										int iResult2 = 0;
										if (!m_strDirective.Equals(m_SiteVO.Directive))
										iResult2 =m_SiteDetailsBO.DeleteNightWorker(Convert.ToInt32(m_SiteVO.SiteCode));
									}

									// Called only after UpdateSite returned 0, and again at the
									// end of the handler when blnTimeStampError is set.
									FetchNewTimeStamp();
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									m_bResult		= true;
									m_iTbGeneralSaved = 1;		
									DisableAll();
									appWindow.Globals.CurrentOperation = "SaveOnModify";
									SetButtons();
									SaveScreenValues();
									m_bSaveSuccess = true;
								}
								else
								{
									if (IResult == -200)
									{
										// For -200 the list is reloaded and the form moves to its
										// last row. Because this branch returns, the reload and
										// the timestamp handling at the end of the method are
										// skipped.
										MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", 
											Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										blnTimeStampError = true;

										Globals.GetInstance().CurrentOperation = "DoubleClick";
										SetButtons();
										iResult = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
										
										if (iResult != 0)
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", 
												Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
											Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
										}
										else
										{
											// If the reload fails, m_iCurRec keeps its earlier
											// value, and the clamp below brings it back within the
											// table's rows.
											m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count -1;
										}

										if(m_iCurRec > m_dsSiteDetails.Tables["KT_SITES"].Rows.Count-1)
										{
											int iRow;
											iRow = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count-1;
											m_iCurRec = iRow;
										}

										// An empty site table clears the form and builds a
										// UISiteList on the same content panels instead of showing
										// a row.
										if (m_iCurRec < 0)
										{
											ClearAll();
											UISiteList UISiteList;
											UISiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
											return;
										}

										Show(ref m_dsSiteDetails,m_iCurRec);
										appWindow.Globals.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();
										m_SiteVO.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();
										return;
									}
									else if (IResult == -201)
									{
										// -201 sets blnTimeStampError and falls through, so the
										// end of the method reloads the list and shows this site
										// again.
										MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", 
											Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										blnTimeStampError = true;
									}
									else
									{
										// Other update failures clear the flag, so the final block
										// does not show the row again.
										blnTimeStampError = false;
										MessageBox.Show(ErrorHandler.GetErrorMessage(-166, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
									}
								}
							}										
						}
					}
					
					// Runs after every path that has not returned: validation failures that did
					// not return, a skipped second save, a success, and the non-returning update
					// failures.
					IResult = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
					if (IResult != 0)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", 
							Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Logger.GetInstance().Log("Could not get Site List", "CmdSaveClick", "UISiteDetails");
					}

					// blnTimeStampError is not cleared at the start of this handler. Only the
					// modify-failure branches assign it, so a value left from an earlier click is
					// also acted on here.
					if (blnTimeStampError)
					{
						Globals.GetInstance().CurrentOperation = "DoubleClick";
						SetButtons();
						// GetOriginalRowId maps the site code to its row in the reloaded data set,
						// and Show displays that row before a fresh timestamp is fetched.
						iNextSitecode = GetOriginalRowId(Convert.ToInt32(m_SiteVO.SiteCode));
						Show(ref m_dsSiteDetails, iNextSitecode);
						FetchNewTimeStamp();
					}
				}
				catch (Exception ke)
				{
					// Any exception in the validation, save or reload steps ends here with the
					// common error message and a log entry. The form is left as it was at the
					// point of the throw.
					MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					Logger.GetInstance().Log("Error : "+ke.Message,"CmdSaveClick","UISiteDetails");
				}
				
				// Puts back the cursor saved at entry once the inner try has completed or its
				// catch has run.
				Cursor.Current = MyCursor;
			}
			catch(Exception ke)
			{
				// Catches exceptions from the cursor and DBGlobals setup before the inner try, and
				// any exception thrown by the inner catch itself.
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Logger.GetInstance().Log("Error : "+ke.Message,"CmdSaveClick","UISiteDetails");
			}
		}

		#endregion Events
	}
}
