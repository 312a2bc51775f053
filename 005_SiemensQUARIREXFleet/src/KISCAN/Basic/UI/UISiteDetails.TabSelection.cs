/*
 * Handles tab changes on the site form. It relabels and enables the shift button for the selected
 * tab. When save-on-tab-change is on and the user leaves an unsaved General tab, it validates the
 * General fields, builds a VOSite from them, and adds or updates the site through m_SiteDetailsBO.
 * Any validation failure sets the selection back to the General tab, which raises this handler
 * again. The helpers strip double quotes from the text boxes, double single quotes in the VO,
 * reset the fields to defaults, and compare the fields against those same defaults. State is
 * shared through form fields such as m_iTbGeneralSaved, m_iOldTabIndex and blnTimeStampError, and
 * through appWindow.Globals.CurrentOperation.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// 
	/// User Interface for Sites Module.
	/// 
	/// </summary>

	public partial class UISiteDetails : Form
	{
		/// <summary>
		/// Function called when the tab index in this form is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// 
		private void TbcSiteSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The outer try only catches what the inner catch cannot, such as failures while
			// swapping the cursor, building DBGlobals, or showing the inner error message itself.
			try
			{
				// The previous cursor is kept so it can be restored after the inner try/catch
				// finishes, whether or not that block threw.
				Cursor l_cursorold = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;

				DBGlobals l_objDBGlobals = new DBGlobals();

				try
				{
					Logger.GetInstance().Log("The tab index has been changed. Selected index = " + tbcSite.SelectedIndex, "TbcSelectedIndexChange" ,"UISiteDetails");

					// Tab 1 turns the shift button into a driver-shift button and tab 2 into a
					// vehicle-shift button; every other tab hides it.
					if (tbcSite.SelectedIndex.Equals(1))
					{
						/* Shift Driver */
						cmdShift.Text = ResourceHandler.GetValue("SiteDetails.ShiftDriver", Globals.GetInstance().Culture);						
						m_toolTipVehicleDetials.SetToolTip(cmdShift, ResourceHandler.GetValue("SiteDetails.ShiftDriverToolTip", Globals.GetInstance().Culture));	
						cmdShift.Visible = true;
					
					}	
					else if (tbcSite.SelectedIndex.Equals(2))
					{
						/* Shift Vehicle */
						cmdShift.Text = ResourceHandler.GetValue("SiteDetails.ShiftVehicle", Globals.GetInstance().Culture);						
						m_toolTipVehicleDetials.SetToolTip(cmdShift,ResourceHandler.GetValue("SiteDetails.ShiftVehicleTip", Globals.GetInstance().Culture));	
						cmdShift.Visible = true;
						
					}
					else
						cmdShift.Visible = false;

					// Reloads the full site list into m_dsCheckSite on every tab change. The shift
					// button is enabled only when the load succeeds and KT_SITES holds more than
					// one row; a single-site list leaves it disabled.
					int l_iResult = m_SiteDetailsBO.GetSiteList(ref m_dsCheckSite);
					if( l_iResult.Equals(Globals.DB_SUCCESS) && m_dsCheckSite.Tables["KT_SITES"].Rows.Count > 1 )
						cmdShift.Enabled = true;
					else
					{
						cmdShift.Enabled = false;
					}

					// This check runs after the site-count check and overrides it, so the shift
					// button stays disabled while a site is being added or has just been saved
					// from an add.
					if ( appWindow.Globals.CurrentOperation.Equals("Add") || appWindow.Globals.CurrentOperation.Equals("SaveOnAdd") )
					{
						cmdShift.Enabled = false;
					} //end if-else

					// The old and new indexes only move when the selection really differs. For
					// example, going from General to tab 2 gives old = General and new = 2. The
					// validation below then reads m_iOldTabIndex to know that General was just
					// left.
					if(m_iNewTabIndex != tbcSite.SelectedIndex)
					{
						m_iOldTabIndex = m_iNewTabIndex;
						m_iNewTabIndex = tbcSite.SelectedIndex;
					}


					/*To save changes before validating in any other tab.Enbles the tabs*/
					/* To save while on a tab header change */
					if(m_bSaveonTabChange && m_iSendToOriginalTab == Globals.NO && appWindow.Globals.CurrentOperation != "DoubleClick")
					{
						/* If General tab is not saved and leaving the tab */
						if(m_iTbGeneralSaved == 0 && m_iOldTabIndex == Globals.SITE_GENERAL_TAB)
						{
							// The return value is ignored here; the call only refreshes
							// m_iChangesMade. MakeTextForSaving then strips double quotes from the
							// boxes, so the checks below see the cleaned text.
							CheckForChanges();
							MakeTextForSaving();
							if(txtName.Text.Trim() == "")
							{
								m_iSaveNow = Globals.NO;
                                txtName.Text = txtName.Text.Trim();
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.NameMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							
								/*To save changes before validating in any other tab.Do not change tab*/
								SetSendToOriginal(Globals.NO);
								// Setting SelectedIndex here raises SelectedIndexChanged again.
								// That nested pass records General as the new tab before the focus
								// moves to the offending box.
								tbcSite.SelectedIndex = Globals.SITE_GENERAL_TAB;
								txtName.Focus();
							}
							else if(txtLocation.Text.Trim() == "")
							{
								m_iSaveNow = Globals.NO;
                                txtLocation.Text = txtLocation.Text.Trim();
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.LocationMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

								/*To save changes before validating in any other tab.Do not change tab*/
								SetSendToOriginal(Globals.NO);
								tbcSite.SelectedIndex = Globals.SITE_GENERAL_TAB;
								txtLocation.Focus();
							}
							else if (txtEMail.Text.Trim() != "" && !Validator.CheckEMailID(txtEMail.Text.Trim()))
							{
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.EMailMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

								/*To save changes before validating in any other tab.Do not change tab*/
								SetSendToOriginal(Globals.NO);
								tbcSite.SelectedIndex = Globals.SITE_GENERAL_TAB;
								m_iSaveNow = Globals.NO;
								txtEMail.Focus();
							}
							else if(m_SiteDetailsBO.CheckDuplicateSite(txtName.Text.Trim()) == 1 && txtName.Text.Trim() != m_strName.Trim())
							{
                                txtName.Text = txtName.Text.Trim();
								System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameName", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								
								/*To save changes before validating in any other tab.Do not change tab*/
								SetSendToOriginal(Globals.NO);
								tbcSite.SelectedIndex = Globals.SITE_GENERAL_TAB;
								txtName.Focus();

								m_iSaveNow = Globals.NO;
							}
							else if(txtReference.Text.Trim() != "")
							{	
								// Unlike the name check, the reference comparison uppercases both
								// sides with the invariant culture. So typing "ab1" for a site
								// whose m_strReference is "AB1" counts as its own reference even
								// though CheckDuplicateSite finds it.
								if(m_SiteDetailsBO.CheckDuplicateSiteReference(txtReference.Text.Trim()) == 1 && txtReference.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strReference.ToUpper(CultureInfo.InvariantCulture))
								{
									System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameRefNo", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									
									/*To save changes before validating in any other tab.Do not change tab*/
									SetSendToOriginal(Globals.NO);
									tbcSite.SelectedIndex = Globals.SITE_GENERAL_TAB;
									txtReference.Focus();

									m_iSaveNow = Globals.NO;
								}		
								else
								{
									m_iSaveNow = Globals.YES;
									// On this path the quote stripping runs a second time; the
									// other passing path (empty reference) relies on the earlier
									// call at the top of the block.
									MakeTextForSaving();
								}
							}
							else
							{
								m_iSaveNow = Globals.YES;
							}
						
						
							/* No errors occurred */
							if(m_iSaveNow == Globals.YES)
							{
								// m_SiteVO is rebuilt from scratch on each save attempt, so no
								// values from an earlier failed save carry over.
								if(m_iTbGeneralSaved == Globals.NO)
								{
									m_SiteVO = new VOSite();			
									
									if(appWindow.Globals.CurrentOperation == "Add")
									{
										// A fresh site code is drawn from the "kf_site_code"
										// sequence only when CheckSiteCount returns 0. With any
										// other result the code stays unset here, and the count
										// branches further down stop the add before SaveSite runs.
										if(l_objDBGlobals.CheckSiteCount() == 0)
										{
											DBGlobals l_objDBGlobalsNew = new DBGlobals();

											int l_iSiteCode = 0;
											int l_iReturnValue;
							
											/*Variable to contain the return value from Stored Procedure*/
											l_iReturnValue = l_objDBGlobalsNew.GetNextValue("kf_site_code" , ref l_iSiteCode);
											// The sequence returns an int, but VOSite stores the
											// code as a string, for example 42 becomes "42".
											m_SiteVO.SiteCode = Convert.ToString(l_iSiteCode);
										}
									}
									else if(appWindow.Globals.CurrentOperation == "Modify")
									{
										m_SiteVO.SiteCode = appWindow.Globals.SiteCode;
									}
					
									m_SiteVO.Reference = txtReference.Text.Trim();
									// Name is the only field copied without Trim; the other text
									// fields are trimmed as they are copied.
									m_SiteVO.Name = txtName.Text;
									m_SiteVO.AccountID = Common.Globals.AccountId;
									m_SiteVO.Comments = txtComments.Text.Trim();
									m_SiteVO.Address1 = txtAddress1.Text.Trim();
									m_SiteVO.Address2 = txtAddress2.Text.Trim();
									m_SiteVO.PostalCode = txtPostalCode.Text.Trim();
									m_SiteVO.Location = txtLocation.Text.Trim();
									m_SiteVO.EMail = txtEMail.Text.Trim();
									m_SiteVO.Telephone = txtTelephone.Text.Trim();
									m_SiteVO.Fax = txtFax.Text.Trim();
									m_SiteVO.Contact = txtContact.Text.Trim();
							

									// Quotes are doubled only after the VO is filled, and only in
									// the VO, so the text boxes keep single quotes. Running
									// RemoveQuotes twice would double them again, for example
									// O'Neil → O''Neil → O''''Neil.
									RemoveQuotes();
							
									// Index 0 is Sunday through index 6 Saturday. Each entry is 1
									// when checked and Globals.NO otherwise. For example, a
									// Monday-to-Friday site gives 1 at indexes 1 to 5 and
									// Globals.NO at 0 and 6 before BitsToByte packs them.
									if(chkSunday.Checked)
									{
										m_arrWorkingDays[0] = Convert.ToByte(1);
									}
									else
									{
										m_arrWorkingDays[0] = Convert.ToByte(Globals.NO);
									}

									if(chkMonday.Checked)
									{
										m_arrWorkingDays[1] = Convert.ToByte(1);
									}
									else
									{
										m_arrWorkingDays[1] = Convert.ToByte(Globals.NO);
									}
							
									if(chkTuesday.Checked)
									{
										m_arrWorkingDays[2] = Convert.ToByte(1);
									}
									else
									{
										m_arrWorkingDays[2] = Convert.ToByte(Globals.NO);
									}
							
									if(chkWednesday.Checked)
									{
										m_arrWorkingDays[3] = Convert.ToByte(1);
									}
									else
									{
										m_arrWorkingDays[3] = Convert.ToByte(Globals.NO);
									}
							
									if(chkThursday.Checked)
									{
										m_arrWorkingDays[4] = Convert.ToByte(1);
									}
									else
									{
										m_arrWorkingDays[4] = Convert.ToByte(Globals.NO);
									}
							
									if(chkFriday.Checked)
									{
										m_arrWorkingDays[5] = Convert.ToByte(1);
									}
									else
									{
										m_arrWorkingDays[5] = Convert.ToByte(Globals.NO);
									}
							
									if(chkSaturday.Checked)
									{
										m_arrWorkingDays[6] = Convert.ToByte(1);
									}
									else
									{
										m_arrWorkingDays[6] = Convert.ToByte(Globals.NO);
									}
					
									m_SiteVO.WorkingDays = Convert.ToString(CommonFunctions.BitsToByte(m_arrWorkingDays));
									
									if(appWindow.Globals.CurrentOperation == "Add")
									{
										// CheckSiteCount results pick the outcome. -1 shows the
										// remaining-site count from SitesLeft and opens the site
										// list. -2 shows the company-module message and opens the
										// site list. -4 shows a common error and stays. Any other
										// value goes on to SaveSite. Each of these branches
										// returns before the list reload and cursor restore below.
										if(l_objDBGlobals.CheckSiteCount() == -1)
										{
											int l_iReturnValue = 0;
											int l_iSitesLeft = 0;

											l_iReturnValue = objDBGlobals.SitesLeft(ref l_iSitesLeft);

											System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NotAllowedSites", Globals.GetInstance().Culture) + " " + l_iSitesLeft + " " + ResourceHandler.GetValue("ContactTIS.NotAllowedSites2", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
											// The UISiteList instance is built over the shared
											// content panels and is not kept afterwards; the
											// method then returns with nothing saved.
											UISiteList l_uiSiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
											return;
									
										}
										else if(l_objDBGlobals.CheckSiteCount() == -2)
										{
											System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CompanyModule", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											UISiteList l_uiSiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
											return;
										}
										else if(l_objDBGlobals.CheckSiteCount() == -4)
										{
											System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											return;
										}
										else
										{
											int l_iAddResult;
											l_iAddResult = m_SiteDetailsBO.SaveSite(ref m_SiteVO);
									
											// After a successful add, the new code becomes the
											// current global site code. The operation switches to
											// "SaveOnAdd", which also keeps the shift button
											// disabled on later tab changes until the operation
											// changes again.
											if(l_iAddResult == Globals.DB_SUCCESS)
											{
												System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										
												/* Set that General Tab saved flag */
												m_iTbGeneralSaved = Globals.YES;  
												
												appWindow.Globals.SiteCode = m_SiteVO.SiteCode;

												DisableAll();
												SaveScreenValues();

												appWindow.Globals.CurrentOperation = "SaveOnAdd";
												SetButtons();


												/* Set to true after save is successful  */
												m_bSaveSuccess = true;
											}
											else
											{
												System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-173, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											}
										}
									}
									else if(appWindow.Globals.CurrentOperation == "Modify")
									{			
										int l_iModifyResult = 0;

										// On success, the stored timestamp is refreshed first, so
										// later updates compare against the row just written. The
										// success message appears only when CheckIfModifyDone
										// returns 1, but the tab is marked saved either way.
										l_iModifyResult = m_SiteDetailsBO.UpdateSite(ref m_SiteVO);
										if(l_iModifyResult == Globals.DB_SUCCESS)
										{
											/* For Time Stamp Check */
											FetchNewTimeStamp();

											if(CheckIfModifyDone() == 1)
												System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

											/* Set that General Tab saved flag */
											m_iTbGeneralSaved = Globals.YES;

											DisableAll();
											appWindow.Globals.CurrentOperation = "SaveOnModify";
											SetButtons();

											SaveScreenValues();

											/* Set to true after save is successful  */
											m_bSaveSuccess = true;
								
										}
										else
										{
											// For -200 the form shows the "Conncurrency.delete"
											// message, switches to "DoubleClick" mode, reloads the
											// panel list and moves to its last row. For example, 5
											// reloaded rows give m_iCurRec = 4; 0 rows give -1,
											// which clears the form and opens the site list.
											if(l_iModifyResult == -200)
											{
												System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

												blnTimeStampError = true;

												Globals.GetInstance().CurrentOperation = "DoubleClick";
												SetButtons();

												int l_iListResult1 = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
												if(l_iListResult1 != Globals.DB_SUCCESS)
												{
													System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
													Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd" ,"UISiteDetails");
													
												}
												else
												{
													m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
												}

												// This clamp matters when the reload failed and
												// m_iCurRec still points past the end of the old
												// table.
												if(m_iCurRec > m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1)
												{
													m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count -1;
												}

												if(m_iCurRec < 0)
												{
													ClearAll();
													UISiteList l_uiSiteList = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);																	
													return;
												}
												else
												{
													Show(ref m_dsSiteDetails,m_iCurRec);

													appWindow.Globals.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();	
													m_SiteVO.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();	
													// Returning here skips the general reload and the
													// timestamp-error redisplay below, because the last
													// row has already been shown.
													return;
												}
											}
											else if(l_iModifyResult == -201)
											{
												System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
												// For -201 only the flag is set. The code continues
												// to the reload below, which redisplays the site's
												// stored values and fetches a fresh timestamp.
												blnTimeStampError = true;
											}
											else
											{
												System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-166, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
												// Any other failure clears blnTimeStampError, so the
												// redisplay below does not run for it.
												blnTimeStampError = false;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// When no save is attempted on this change, the send-to-original marker is
						// reset so the next tab change is validated normally.
						m_iSendToOriginalTab = Globals.NO; /*Make sure form is validate*/
					}

					// The panel dataset is reloaded after every tab change that reaches this
					// point, so Show and GetOriginalRowId below work from current rows.
					int l_iResult2 = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
					if(l_iResult2 != Globals.DB_SUCCESS)
					{
						System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						Logger.GetInstance().Log("Could not get Site List", "TbcSiteSelectedIndexChanged","UISiteDetails");
					
					}							

					// Redisplays the row matching m_SiteVO.SiteCode and refreshes the timestamp. A
					// SiteCode that Convert.ToInt32 cannot parse throws, and the catch below
					// reports it.
					if(blnTimeStampError)
					{
						Globals.GetInstance().CurrentOperation = "DoubleClick";
						SetButtons();

						Show(ref m_dsSiteDetails, GetOriginalRowId(Convert.ToInt32(m_SiteVO.SiteCode)));
						FetchNewTimeStamp();

					}
				}
				catch(Exception l_eException)
				{
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);		
					Logger.GetInstance().Log("Error : " + l_eException.Message, "TbcSiteSelectedIndexChanged","UISiteDetails");
				}
				
				Cursor.Current = l_cursorold;
			}
			catch(Exception l_eException)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);		
				Logger.GetInstance().Log("Error : " + l_eException.Message, "TbcSiteSelectedIndexChanged","UISiteDetails");
			}
		}

		/// <summary>
		/// This function is used to remove Quotes from Text Strings
		/// </summary>
		private void RemoveQuotes()
		{
			// Each value is made ready for storage by doubling its single quotes, for example
			// "O'Neil" becomes "O''Neil". EMail is the exception: its single quotes are removed
			// rather than doubled. Every field must be non-null here, since Replace is called on
			// each one.
			m_SiteVO.Reference = m_SiteVO.Reference.Replace("'", "''");
			m_SiteVO.Name = m_SiteVO.Name.Replace("'", "''");
			m_SiteVO.Comments = m_SiteVO.Comments.Replace("'", "''");
			m_SiteVO.Address1 = m_SiteVO.Address1.Replace("'", "''");
			m_SiteVO.Address2 = m_SiteVO.Address2.Replace("'", "''");
			m_SiteVO.PostalCode = m_SiteVO.PostalCode.Replace("'", "''");
			m_SiteVO.Location = m_SiteVO.Location.Replace("'", "''");
			m_SiteVO.EMail = m_SiteVO.EMail.Replace("'", "");
			m_SiteVO.Telephone = m_SiteVO.Telephone.Replace("'", "''");
			m_SiteVO.Fax = m_SiteVO.Fax.Replace("'", "''");
			m_SiteVO.Contact = m_SiteVO.Contact.Replace("'", "''");		
			m_SiteVO.AccountID = m_SiteVO.AccountID.Replace("'","''");							
		}

		/// <summary>
		/// This function is used to make and ready the values in textbox for saving them.
		/// </summary>
		private void MakeTextForSaving()
		{
			try
			{
				Logger.GetInstance().Log("Function called to make the text strings ready for saving", "MakeTextForSaving" ,"UISiteDetails");
				// Double quotes are removed from the text boxes themselves, so the user sees the
				// change. For example, "Main" Depot becomes Main Depot. AccountID and the weekday
				// boxes are untouched.
				txtReference.Text = txtReference.Text.Replace("\"","");
				txtName.Text = txtName.Text.Replace("\"","");
				txtComments.Text = txtComments.Text.Replace("\"","");
				txtAddress1.Text = txtAddress1.Text.Replace("\"","");
				txtAddress2.Text = txtAddress2.Text.Replace("\"","");
				txtPostalCode.Text = txtPostalCode.Text.Replace("\"","");
				txtLocation.Text = txtLocation.Text.Replace("\"","");
				txtEMail.Text = txtEMail.Text.Replace("\"","");
				txtTelephone.Text = txtTelephone.Text.Replace("\"","");
				txtFax.Text = txtFax.Text.Replace("\"","");
				txtContact.Text = txtContact.Text.Replace("\"","");
			}
			catch(Exception l_eException)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);		
				Logger.GetInstance().Log("Error : " + l_eException.Message, "MakeTextForSaving","UISiteDetails");
			}
		}

		/// <summary>
		/// This functions clears the fields
		/// </summary>
		/// 
		public void ClearAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to clear all entries", "ClearAll" ,"UISiteDetails");
				/*Clears all the entries*/
				txtReference.Text="";
				txtName.Text="";				
				txtComments.Text="";	
			
				// These weekday defaults, Monday to Friday on and the weekend off, are the same
				// baseline CheckForChanges treats as unchanged.
				chkMonday.Checked = true;
				chkTuesday.Checked = true;
				chkWednesday.Checked = true;
				chkThursday.Checked = true;
				chkFriday.Checked = true;
				chkSaturday.Checked = false;
				chkSunday.Checked = false;

				txtAddress1.Text="";
				txtAddress2.Text="";
				txtPostalCode.Text="";
				txtLocation.Text="";
				txtEMail.Text="";
				txtTelephone.Text="";
				txtFax.Text="";
				txtContact.Text="";
				
			}
			catch(Exception l_eException)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);		
				Logger.GetInstance().Log("Error : " + l_eException.Message, "ClearAll","UISiteDetails");
			}
		}

		/// <summary>
		/// Function to check if any changes to be saved on the screen
		/// </summary>
		public int CheckForChanges()
		{
			try
			{
				Logger.GetInstance().Log("Function called to check if any changes have been made to the entries", "CheckForChanges" ,"UISiteDetails");
				/* set the changes made flag to No */
				m_iChangesMade = Globals.NO;

				Logger.GetInstance().Log("Checking if any changes have been made", "CheckForChanges","UISiteDetails");
				// The checks run in order and stop at the first difference. Any non-empty text
				// box, or any weekday box that differs from the ClearAll defaults, sets
				// Globals.YES. For example, a blank form with Saturday ticked returns YES.
				if(txtReference.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtName.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtComments.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtAddress1.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtAddress2.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtPostalCode.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtLocation.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtEMail.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtTelephone.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtFax.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if(txtContact.Text != "")
				{
					m_iChangesMade = Globals.YES;
				}
				else if (chkMonday.Checked != true)
				{
					m_iChangesMade = Globals.YES;
				}
				else if (chkTuesday.Checked != true)
				{
					m_iChangesMade = Globals.YES;
				}
				else if (chkWednesday.Checked != true)
				{
					m_iChangesMade = Globals.YES;
				}
				else if (chkThursday.Checked != true)
				{
					m_iChangesMade = Globals.YES;
				}
				else if (chkFriday.Checked != true)
				{
					m_iChangesMade = Globals.YES;
				}
				else if (chkSaturday.Checked != false)
				{
					m_iChangesMade = Globals.YES;
				}
				else if (chkSunday.Checked != false)
				{
					m_iChangesMade = Globals.YES;
				}
				else
				{
					m_iChangesMade = Globals.NO;
				}	
		
				return m_iChangesMade;
			}
			catch(Exception l_eException)
			{
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);		
				Logger.GetInstance().Log("Error : " + l_eException.Message, "CheckForChanges","UISiteDetails");
				// -1 on failure is distinct from both Globals.YES and Globals.NO, and
				// m_iChangesMade keeps whatever value it had before the exception.
				return -1;
			}
		}
		
	}
}
