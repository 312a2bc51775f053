/*
 * Handles a tab change on the site details form: it relabels and enables the shift button for the
 * tab now shown. When the user leaves the first tab before its data has been saved, it validates
 * the general fields and saves the site. Validation stops at the first failing field, shows a
 * message, sends the tab control back to index 0, focuses that field and clears m_iSaveNow. A
 * valid form becomes a VOSite built from the text boxes and day check boxes, passed to SaveSite on
 * Add or UpdateSite on Modify. Form fields carry state between calls: tab indexes, save flags, the
 * site dataset and the shared current operation. Every run that does not return early reloads the
 * site panel list and, after a time-stamp error, redisplays the stored values.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Setting tbcSite.SelectedIndex inside this method raises the control's
		/// SelectedIndexChanged event synchronously, so when this method is that event's handler it
		/// runs again before the assignment returns.
		/// </summary>
		private void TbcSiteSelectedIndexChanged(object sender, System.EventArgs e)
		{
			 
				Cursor currentCursor;
			try
			{
				// Keeps the current cursor so it can be put back near the end, and shows the wait
				// cursor while lists are queried and the site may be saved.
				currentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;


				try
				{

					Logger.GetInstance().Log("The tab index has been changed. Selected index = "+ tbcSite.SelectedIndex, "TbcSelectedIndexChange", "UISiteDetails");

					// Tab 1 turns the shift button into the driver action and tab 2 into the
					// vehicle action, each with its own text and tooltip; any other tab hides the
					// button.
					if(tbcSite.SelectedIndex.Equals(1))
					{
						cmdShift.Text = ResourceHandler.GetValue("SiteDetails.ShiftDriver", Globals.GetInstance().Culture);
						m_toolTipVehicleDetials.SetToolTip(this.cmdShift, ResourceHandler.GetValue("SiteDetails.ShiftDriverToolTip", Globals.GetInstance().Culture)); 
						cmdShift.Visible = true;
					}
					else if(tbcSite.SelectedIndex.Equals(2))
					{
						cmdShift.Text = ResourceHandler.GetValue("SiteDetails.ShiftVehicle", Globals.GetInstance().Culture);
						m_toolTipVehicleDetials.SetToolTip(this.cmdShift, ResourceHandler.GetValue("SiteDetails.ShiftVehicleTip", Globals.GetInstance().Culture)); 
						cmdShift.Visible = true;
					}
					else
						cmdShift.Visible = false;
					// The button is enabled only when the site list loads with result 0 and holds
					// at least two rows; one site, or a failed query, leaves it disabled.
					int iResult = m_SiteDetailsBO.GetSiteList(ref m_dsCheckSite);
					if(!iResult.Equals(0) || m_dsCheckSite.Tables["KT_SITES"].Rows.Count < 2)
						cmdShift.Enabled = false;
					else
						cmdShift.Enabled = true;
					// During Add or SaveOnAdd the button is disabled whatever the site count, so
					// this check has to come after the one above.
					if(appWindow.Globals.CurrentOperation.Equals("Add") || appWindow.Globals.CurrentOperation.Equals("SaveOnAdd"))
						cmdShift.Enabled = false;

					
					// These converted copies serve only the range and four-hour checks further
					// down; the values stored in the VO are read and converted again after
					// validation.
					string pStartTime = txtstarttime.Text.Trim();
					ConvertToSeconds(ref pStartTime);
					string pFinishTime = txtFinishtime.Text.Trim();
					ConvertToSeconds(ref pFinishTime);
					string pStartTimeHGV = txtstarttimeHGV.Text.ToString();
					ConvertToSeconds(ref pStartTimeHGV);
					string pFinishTimeHGV = txtFinishtimeHGV.Text.ToString();
					ConvertToSeconds(ref pFinishTimeHGV);

					// The old index changes only when the selection really changes, so
					// m_iOldTabIndex holds the tab just left; the save block below needs it to be
					// 0.
					if (m_iNewTabIndex != tbcSite.SelectedIndex)
					{
						m_iOldTabIndex = m_iNewTabIndex;
						m_iNewTabIndex = tbcSite.SelectedIndex;
					}
	
					// The save path needs saving on tab change to be on, no pending return to the
					// original tab, and an operation other than DoubleClick; otherwise the else
					// branch far below clears the pending flag.
					if(m_bSaveonTabChange == true && m_iSendToOriginalTab == 0 && appWindow.Globals.CurrentOperation != "DoubleClick")
					{

                        // Validation and saving happen only when leaving tab 0 while its data is
                        // unsaved; once a save succeeds m_iTbGeneralSaved is 1 and later tab
                        // changes skip this block.
                        if(m_iTbGeneralSaved == 0 && m_iOldTabIndex == 0)
						{
							MakeTextForSaving();

							// Defaults to 60 so an empty max-hours box does not trip the one-hour
							// minimum; the empty case is rejected by its own check further down.
							int pintMaxHourTotal = 60;
							if(txtMaxhours.Text.Trim() != "")
							{
								// The format is checked before splitting, because the split below
								// reads two parts as integers.
								if(!Validator.CheckTime(txtMaxhours.Text.Trim()))
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
									m_iSaveNow = 0;
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;
									txtMaxhours.Focus();
									return;
								}
									
								string[] arrTime = txtMaxhours.Text.Split(':');
								// Total in minutes: an entry such as "01:30" gives 1 * 60 + 30 =
								// 90, while "00:45" gives 45 and is later rejected as under 60.
								pintMaxHourTotal = Convert.ToInt32(arrTime[0])* 60 + Convert.ToInt32(arrTime[1]);
								
							}

							// Name, location and e-mail failures do not return; they fall through
							// with m_iSaveNow at 0 to the save check below, whose else branch
							// calls SetSendToOriginal(0) again.
							if(txtName.Text.Trim() == "")
							{
								m_iSaveNow = 0;
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.NameMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
								SetSendToOriginal(0);
								this.tbcSite.SelectedIndex = 0;
								txtName.Focus();
							}
							else if(txtLocation.Text.Trim() == "")
							{
								m_iSaveNow = 0;
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.LocationMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
								SetSendToOriginal(0);
								this.tbcSite.SelectedIndex = 0;
								txtLocation.Focus();
							}
							else if(txtEMail.Text.Trim() != "" && !Validator.CheckEMailID(txtEMail.Text.Trim()))
							{
								// An empty e-mail is allowed; only a non-empty address that fails
								// CheckEMailID reaches this message.
								MessageBox.Show(ResourceHandler.GetValue("SiteDetails.EMailMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
								SetSendToOriginal(0);
								this.tbcSite.SelectedIndex = 0;
								m_iSaveNow = 0;
								txtEMail.Focus();
							}
							else
							{							

								// A name already in the database is accepted only when it equals
								// this site's stored name ignoring case, so a modified site can be
								// saved under its own name.
								if((m_SiteDetailsBO.CheckDuplicateSite(txtName.Text.Trim()) == 1) && (txtName.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strName.Trim().ToUpper(CultureInfo.InvariantCulture)))
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameName", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;
									txtName.Focus();
									m_iSaveNow = 0;
									return;
								}

								// Added for Start/Finish Time on Panel/Ticket
								if((this.txtstarttime.Text.Trim() == "") || (this.txtstarttimeHGV.Text.Trim() == ""))
								{
									// Both the standard and HGV start times are required; focus
									// goes to the HGV box when it is empty, otherwise to the
									// standard box.
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTimeEmpty", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;

									if(this.txtstarttimeHGV.Text.Trim() == "")
									{
										this.txtstarttimeHGV.Focus();
									}
									else
									{
										this.txtstarttime.Focus();
									}									
									m_iSaveNow = 0;
									return;
								}


								// The same focus rule applies to the format: the HGV box is chosen
								// when it fails, otherwise the standard box must be the one that
								// failed.
								if( !Validator.CheckTime(this.txtstarttime.Text.Trim()) ||
									!Validator.CheckTime(this.txtstarttimeHGV.Text.Trim()) )
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTimeVal", 
										Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", 
										Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop); 
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;

									if(!Validator.CheckTime(this.txtstarttimeHGV.Text.Trim()))
									{
										this.txtstarttimeHGV.Focus();
									}
									else
									{
										this.txtstarttime.Focus();
									}

									m_iSaveNow = 0;
									return;
								}

								
								if((this.txtFinishtime.Text.Trim() == "") || (this.txtFinishtimeHGV.Text.Trim() == ""))
								{
									// Finish times follow the same rule as start times, first for
									// emptiness and then for format.
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FinishTimeEmpty", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;

									if(this.txtFinishtimeHGV.Text.Trim() == "")
									{
										this.txtFinishtimeHGV.Focus();
									}
									else
									{
										this.txtFinishtime.Focus();
									}

									m_iSaveNow = 0;
									return;
								}


								if( !Validator.CheckTime(this.txtFinishtime.Text.Trim()) ||
									!Validator.CheckTime(this.txtFinishtimeHGV.Text.Trim()) )
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FinishTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
									SetSendToOriginal(0);

									this.tbcSite.SelectedIndex = 0;

									if(!Validator.CheckTime(this.txtFinishtimeHGV.Text.Trim()))
									{
										this.txtFinishtimeHGV.Focus();
									}
									else
									{
										this.txtFinishtime.Focus();
									}

									m_iSaveNow = 0;
									return;
								}							
								
								if (this.txtMaxhours.Text.Trim() == "")
								{
									// Needed even though a non-empty entry was format-checked
									// earlier, because an empty box skipped that check and left
									// pintMaxHourTotal at 60.
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxHoursEmpty", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;
									txtMaxhours.Focus();
									m_iSaveNow = 0;
									return;
								}

								if (!Validator.CheckTime(this.txtMaxhours.Text.Trim()))
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;
									txtMaxhours.Focus();
									m_iSaveNow = 0;
									return;
								}

								// Uses the minute total computed above, so "00:59", giving 59, is
								// refused.
								if (pintMaxHourTotal < 60) // must be at least 1 hour
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.MaxTimeVal", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;
									txtMaxhours.Focus();
									m_iSaveNow = 0;
									return;
								}
					
								// A true result from either helper counts as a failure; the first
								// sends focus to the HGV start time, the second to the standard
								// start time.
								if(RetStartFinishTime1())
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTime", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;
									txtstarttimeHGV.Focus();
									m_iSaveNow = 0;
									return;
								}
								if(RetStartFinishTime())
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.StartTime", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
									SetSendToOriginal(0);
									this.tbcSite.SelectedIndex = 0;
									txtstarttime.Focus();
									m_iSaveNow = 0;
									return;
								}


								if(txtReference.Text.Trim() != "")
								{
									// A duplicate reference is rejected unless it equals this
									// site's stored reference, compared case-insensitively. The
									// range and four-hour checks below run with or without a
									// reference.
									if((m_SiteDetailsBO.CheckDuplicateSiteReference(txtReference.Text.Trim()) == 1) && (txtReference.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strReference.ToUpper(CultureInfo.InvariantCulture)))
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameRefNo", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										SetSendToOriginal(0);
										this.tbcSite.SelectedIndex = 0;
										txtReference.Focus();
										m_iSaveNow = 0;
										return;
									}
									else
									{
										// Marks the form ready to save and rebuilds the save text;
										// the range checks that follow can still set m_iSaveNow
										// back to 0.
										m_iSaveNow = 1;
										MakeTextForSaving();
									}
								}
								{
									// Each start and finish value must lie between 0 and 25200,
									// seven hours when the values are seconds as the four-hour
									// checks assume; a string Convert.ToInt32 cannot read throws
									// into the catch near the end.
									if(Convert.ToInt32(pStartTime) < 0 || Convert.ToInt32(pStartTime) > 25200)
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangePCV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										SetSendToOriginal(0);
										this.tbcSite.SelectedIndex = 0;
										txtstarttime.Focus();
										m_iSaveNow = 0;
										return;
									}

									if(Convert.ToInt32(pStartTimeHGV) < 0 || Convert.ToInt32(pStartTimeHGV) > 25200)
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangeHGV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										SetSendToOriginal(0);
										this.tbcSite.SelectedIndex = 0;
										txtstarttimeHGV.Focus();
										m_iSaveNow = 0;
										return;
									}

									if(Convert.ToInt32(pFinishTimeHGV) < 0 || Convert.ToInt32(pFinishTimeHGV) > 25200)
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangeHGV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										SetSendToOriginal(0);
										this.tbcSite.SelectedIndex = 0;
										txtstarttimeHGV.Focus();
										m_iSaveNow = 0;
										return;
									}

									if(Convert.ToInt32(pFinishTime) < 0 || Convert.ToInt32(pFinishTime) > 25200)
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.RangePCV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										SetSendToOriginal(0);
										this.tbcSite.SelectedIndex = 0;
										txtstarttime.Focus();
										m_iSaveNow = 0;
										return;
									}

									// Each schedule must span at least 14400, four hours in
									// seconds: start 3600 with finish 16200 differs by 12600 and
									// is rejected, while finish 18000 differs by exactly 14400 and
									// passes.
									if(Convert.ToInt32(pFinishTimeHGV) - Convert.ToInt32(pStartTimeHGV) < 14400)
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FourHoursHGV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										SetSendToOriginal(0);
										this.tbcSite.SelectedIndex = 0;
										txtstarttimeHGV.Focus();
										m_iSaveNow = 0;
										return;
									}


									if(Convert.ToInt32(pFinishTime) - Convert.ToInt32(pStartTime) < 14400)
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.FourHoursPCV", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										SetSendToOriginal(0);
										this.tbcSite.SelectedIndex = 0;
										txtstarttime.Focus();
										m_iSaveNow = 0;
										return;
									}
									// Every check passed, so the save below may run.
									m_iSaveNow = 1;									
								}
							}
					
							// Name, location and e-mail failures also arrive here; only m_iSaveNow
							// 1 on an unsaved form leads to a save, otherwise the else calls
							// SetSendToOriginal(0).
							if(m_iSaveNow == 1 && m_iTbGeneralSaved == 0)
							{
								// A new VO is built for each save attempt, so values from an
								// earlier attempt do not carry over.
								m_SiteVO = new VOSite();
					
								if(appWindow.Globals.CurrentOperation == "Add")
								{
									// On Add a new site code is drawn only when CheckSiteCount
									// returns 0, and it arrives through the ref argument; the -1,
									// -2 and -4 results are turned away before SaveSite further
									// down.
									if(objDBGlobals.CheckSiteCount() == 0)
									{
										DBGlobals dBGlobals = new DBGlobals();
										Int32 intSiteCode = 0 ;
										Int32 intValue = dBGlobals.GetNextValue("kf_site_code", ref intSiteCode);
										m_SiteVO.SiteCode = Convert.ToString(intSiteCode);
									}
								}
								else if(appWindow.Globals.CurrentOperation == "Modify")
								{
									// Modify keeps the code of the site being edited, held in the
									// shared globals.
									m_SiteVO.SiteCode = appWindow.Globals.SiteCode;
								}
                    
								m_SiteVO.Reference			= this.txtReference.Text.Trim();
								m_SiteVO.Name				= this.txtName.Text;
								m_SiteVO.AccountID			= Globals.AccountId; 
								m_SiteVO.Comments			= this.txtComments.Text.Trim();
								m_SiteVO.Address1			= this.txtAddress1.Text.Trim();
								m_SiteVO.Address2			= this.txtAddress2.Text.Trim();
								m_SiteVO.PostalCode			= this.txtPostalCode.Text.Trim();
								m_SiteVO.Location			= this.txtLocation.Text.Trim();
								m_SiteVO.EMail				= this.txtEMail.Text.Trim();
								m_SiteVO.Telephone			= this.txtTelephone.Text.Trim();
								m_SiteVO.Fax				= this.txtFax.Text.Trim();
								m_SiteVO.Contact			= this.txtContact.Text.Trim();
							
								this.RemoveQuotes();
                    
								// Index 0 is Sunday through index 6 Saturday, 1 for a checked day
								// and 0 otherwise; Monday to Friday checked gives 0,1,1,1,1,1,0,
								// which BitsToByte packs into one value stored as text.
								if(this.chkSunday.Checked)
									m_arrWorkingDays[0] = Convert.ToByte(1);
								else
									m_arrWorkingDays[0] = Convert.ToByte(0);
                    
								if(this.chkMonday.Checked)
									m_arrWorkingDays[1] = Convert.ToByte(1);
								else
									m_arrWorkingDays[1] = Convert.ToByte(0);

								if(this.chkTuesday.Checked)
									m_arrWorkingDays[2] = Convert.ToByte(1);
								else
									m_arrWorkingDays[2] = Convert.ToByte(0);

								if(this.chkWednesday.Checked)
									m_arrWorkingDays[3] = Convert.ToByte(1);
								else
									m_arrWorkingDays[3] = Convert.ToByte(0);

								if(this.chkThursday.Checked)
									m_arrWorkingDays[4] = Convert.ToByte(1);
								else
									m_arrWorkingDays[4] = Convert.ToByte(0);

								if(this.chkFriday.Checked)
									m_arrWorkingDays[5] = Convert.ToByte(1);
								else
									m_arrWorkingDays[5] = Convert.ToByte(0);

								if(this.chkSaturday.Checked)
									m_arrWorkingDays[6] = Convert.ToByte(1);
								else
									m_arrWorkingDays[6] = Convert.ToByte(0);

								m_SiteVO.WorkingDays			= Convert.ToString(CommonFunctions.BitsToByte(m_arrWorkingDays));

								// Times are read again, trimmed and converted for storage, apart
								// from the copies used by the checks above.
								string pStartTime1 = txtstarttime.Text.Trim();
								ConvertToSeconds(ref pStartTime1);
								m_SiteVO.StartTime				= pStartTime1;

								string pStartTimeHGV1 = txtstarttimeHGV.Text.Trim();
								ConvertToSeconds(ref pStartTimeHGV1);
								m_SiteVO.StartTimeHGV			= pStartTimeHGV1;
								
								string pFinishTime1 = txtFinishtime.Text.Trim();
								ConvertToSeconds(ref pFinishTime1);
								m_SiteVO.Finishtime				= pFinishTime1;
								
								string pFinishTimeHGV1 = txtFinishtimeHGV.Text.Trim();
								ConvertToSeconds(ref pFinishTimeHGV1);
								m_SiteVO.FinishtimeHGV			= pFinishTimeHGV1;

								string pMaxHours = txtMaxhours.Text.Trim();
								ConvertToSeconds(ref pMaxHours);
								m_SiteVO.Maxhours			= pMaxHours;

								// RefPeriod stores the numeric control's value as text.
								m_SiteVO.RefPeriod			= m_numMaxLength.Value.ToString();

								if(appWindow.Globals.CurrentOperation == "Add")
								{								
									int Left = 0;

									// CheckSiteCount results: -1 shows the allowed-site limit, -2
									// a company-module message, -4 a general error; each returns
									// without saving, and any other result goes on to SaveSite.
									if(objDBGlobals.CheckSiteCount() == -1)
									{
										int Allowed = 0;

										// SitesLeft fills Allowed through its ref argument, and
										// that number is placed between the two message parts.
										Left = this.objDBGlobals.SitesLeft(ref Allowed);

										MessageBox.Show 
											( ResourceHandler.GetValue("ContactTIS.NotAllowedSites", Globals.GetInstance().Culture) + 
											" " + Allowed +
											" " + ResourceHandler.GetValue("ContactTIS.NotAllowedSites2", Globals.GetInstance().Culture), 
											ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
											MessageBoxButtons.OK, MessageBoxIcon.Information );

										UISiteList objSiteDetails = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
										return;
									}
									else if (objDBGlobals.CheckSiteCount() == -2)
									{
										MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CompanyModule", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
										UISiteList objSiteDetails = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
										return;
									}
									else if (objDBGlobals.CheckSiteCount() == -4)
									{
										MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), 
											ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									
										return;
										
									}
									else
									{
										int iRetVal = m_SiteDetailsBO.SaveSite(ref m_SiteVO);
                                                                                 
										if(iRetVal == 0)
										{
											MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information); 
											// Setting the saved flag stops later tab changes from
											// saving again, and the new site code goes to the
											// shared globals for the other tabs.
											m_iTbGeneralSaved = 1;
											appWindow.Globals.SiteCode = m_SiteVO.SiteCode;
 
											DisableAll();       
											SaveScreenValues();
											// Switching to SaveOnAdd before SetButtons also keeps
											// the shift button disabled on later tab changes,
											// through the check near the top.
											appWindow.Globals.CurrentOperation = "SaveOnAdd";
											SetButtons();
											m_bSaveSuccess = true;
										}
										else
										{
											// The saved flag stays 0 on failure, so the next
											// change away from tab 0 validates and tries again.
											MessageBox.Show(ErrorHandler.GetErrorMessage(-173, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                                      
										}                   
                              
									}    
								}
								else if(appWindow.Globals.CurrentOperation == "Modify")
								{
									int iRetVal = m_SiteDetailsBO.UpdateSite(ref m_SiteVO);

									if(iRetVal == 0)
									{
										FetchNewTimeStamp();

										// The success message appears only when CheckIfModifyDone
										// returns 1; the saved state below is set either way.
										if (CheckIfModifyDone() == 1)
										{
											//Modify Success Message if anything has been modified
											MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information); 
										}
											
										m_iTbGeneralSaved = 1;                            
								
										DisableAll();
										appWindow.Globals.CurrentOperation = "SaveOnModify";
										SetButtons();
										SaveScreenValues();						
										m_bSaveSuccess = true;
									}
									else
									{
										// On -200 the form switches to DoubleClick mode and
										// reloads the site list, showing its last row or the site
										// list view when no rows remain; it returns early,
										// skipping the reload further down.
										if(iRetVal == -200)
										{
											MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
											blnTimeStampError = true;

											Globals.GetInstance().CurrentOperation = "DoubleClick";
											SetButtons();
			
											// Fill all the Details screen with old values if any
											int retvla = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
											if (retvla != 0)
											{
												MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
												Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
											}
											else
												m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
									
											// Matters only when the reload failed and m_iCurRec
											// kept an earlier index that may lie past the table's
											// last row.
											if(m_iCurRec > m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1)
											{
												int nax = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
												m_iCurRec = nax;
											}

											// A value of -1 here means the reloaded table has no
											// rows.
											if(m_iCurRec < 0)
											{
												this.ClearAll();

												Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteList objSiteDetails = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteList(appWindow, ref this.pnlContent, ref this.pnlContentNavBar, ref this.pnlCountryIdentifier);
                  
											}
											else
											{
												this.Show(ref m_dsSiteDetails, m_iCurRec);	
												appWindow.Globals.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();
												m_SiteVO.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();
											}
											return;
										}
										else if(iRetVal == -201)
										{
											// On -201 the time-stamp flag is set, so the block
											// after the reload below redisplays the stored row.
											MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
											blnTimeStampError = true;
										}
										else
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-166, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);   
											// blnTimeStampError is a field; in this method only
											// this generic failure path sets it back to false.
											blnTimeStampError = false;
										}
									}

								} //if current operations is Modify...
							}
							else
								SetSendToOriginal(0);
						}
						
					}
					else
					{
						// Clears the pending return-to-original-tab flag when the save block is
						// skipped, so the next tab change can enter it again.
						m_iSendToOriginalTab = 0;
					}
			
					// Reloaded after every path that gets this far, whether or not a save took
					// place.
					int iSiteRetVal = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);

					if(iSiteRetVal != 0)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						Logger.GetInstance().Log("Could not get Site List", "TbcSiteSelectedIndexChanged", "UISiteDetails");
					}

                    // Shows the row that GetOriginalRowId finds for m_SiteVO.SiteCode and fetches
                    // a new time stamp after the update was refused.
                    if(blnTimeStampError == true)
					{
						Globals.GetInstance().CurrentOperation = "DoubleClick";
						SetButtons();

						// Fill all the Details screen with old values
						this.Show(ref m_dsSiteDetails, GetOriginalRowId(Convert.ToInt32(m_SiteVO.SiteCode)));
						FetchNewTimeStamp();
					}
				}
				catch(Exception ex)
				{
					// Any exception from the steps above, such as a time string Convert.ToInt32
					// cannot read, ends here with a general message and a log entry.
					MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);  	
					Logger.GetInstance().Log("Error : " + ex.Message, "TbcSiteSelectedIndexChanged", "UISiteDetails");
				}

				// Placed after the inner catch so that exceptions caught there still restore the
				// cursor saved at the start.
				Cursor.Current = currentCursor;

			}
			catch(Exception ex)
			{
				// Catches what escapes the inner block, such as an exception raised while the
				// inner catch shows its message or logs.
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);  	
				Logger.GetInstance().Log("Error : " + ex.Message, "TbcSiteSelectedIndexChanged", "UISiteDetails");
			}
		}
	}
}
