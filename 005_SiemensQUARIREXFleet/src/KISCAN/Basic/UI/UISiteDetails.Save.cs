namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI 
{
	using System;
	using System.Windows.Forms;
	using Siemens.QUARIREX.Fleet.KISCAN.Common;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
    using System.Data;

	/// <summary>
	/// Screen to maintain the site details.
	/// </summary>
	public partial class UISiteDetails : System.Windows.Forms.Form 
	{
		/// <summary>
		/// Click event of Save Button - does the following:
		///  1> Checks for mandatory controls
		///  2> Checks if another site with the same name exists
		///  3> Checks if another site with the same reference exists
		///  4> Insert/Modify a site
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdSaveClick(object sender, System.EventArgs e)
		{
			// Cursor variable
			Cursor Cur;
			// Temp. variables
			int iExists = 0;
			int heslot_code = 0;
			int iGenNextVal = 0;
            DBGlobals objDBGlobals1;

			try 
			{
				// Assigning the cursor
				Cur = Cursor.Current;
				// The wait cursor is restored only when the inner block finishes or is caught. The
				// early returns leave it set.
				Cursor.Current = Cursors.WaitCursor;
                objDBGlobals1 = new DBGlobals();
				try
				{
				// Add a entry into Logdile
				Logger.GetInstance().Log("Save button clicked","CmdSaveClicked","UISiteDetails");
				// Set again only when the site is stored, so the callers see whether this save succeeded.
				m_bSaveSuccess = false;
				m_bResult = false;
				// Build Out Text
				MakeTextForSaving();

				// Check mandatory conditions
				if (txtName.Text.Trim()=="") 
				{
					// This is needed so that the operation does not proceeds
					m_iSaveNow=0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.NameMandatory",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					SetSendToOriginal(0);
					tbcSite.SelectedIndex = 0;
					txtName.Focus();
				

				}
				else if (txtLocation.Text.Trim()=="") 
				{
					// This is needed so that the operation does not proceeds
					m_iSaveNow=0;
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.LocationMandatory",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					SetSendToOriginal(0);
					tbcSite.SelectedIndex = 0;
					txtLocation.Focus();
				

				}
				else if (txtEMail.Text.Trim()!="" && Validator.CheckEMailID(txtEMail.Text.Trim()) == false) 
				{
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.EMailMandatory",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					SetSendToOriginal(0);
					tbcSite.SelectedIndex = 0;
					m_iSaveNow=0;
					txtEMail.Focus();
				}
				else if (m_SiteDetailsBO.CheckDuplicateSite(txtName.Text.Trim())==1 && 
					txtName.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strName.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
				{
					// Show the message box 
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameName",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					SetSendToOriginal(0);
					tbcSite.SelectedIndex = 0;
					txtName.Focus();
					m_iSaveNow=0;
				} 
					// Perform this checking only if text is not already empty
				else if (txtReference.Text.Trim()!="") 
				{
					// Check for duplicate site reference
					if (m_SiteDetailsBO.CheckDuplicateSiteReference(txtReference.Text.Trim())==1 && 
						txtReference.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) != m_strReference.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
					{
						// Show the message box 
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SameRefNo",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						// This is needed so that the operation does not proceeds
						SetSendToOriginal(0);
						tbcSite.SelectedIndex = 0;
						txtReference.Focus();
						m_iSaveNow=0;
					}
					else 
					{
						// If both reference and site are checked then proceed further
						m_iSaveNow=1;
					}
				}
				else
				{
					m_iSaveNow=1;				
				}
				// Save things only if all the conditions are checked properly
				if  (m_iTbGeneralSaved==0 && m_iSaveNow==1 )
				{
					// Adding a new site
					m_SiteVO = new VOSite();
					// Set the site code if the current operation is ADD
					if (appWindow.Globals.CurrentOperation=="Add")
					{
						// A site code is taken from the sequence only when CheckSiteCount returns
						// 0. For any other result the new VO keeps its default code, and the
						// site-count branch further down shows the matching message.
						if (objDBGlobals1.CheckSiteCount() == 0)
						{
							heslot_code = 0;
							// The new code comes back through the ref argument heslot_code, not
							// through the return value. The same code is also stored in the
							// globals so that later screens refer to the new site.
							iGenNextVal = objDBGlobals.GetNextValue("kf_site_code", ref heslot_code);
							m_SiteVO.SiteCode = Convert.ToString(heslot_code);
							appWindow.Globals.SiteCode = Convert.ToString(heslot_code);

						}
					}
					else if (appWindow.Globals.CurrentOperation=="Modify")
					{
						m_SiteVO.SiteCode = appWindow.Globals.SiteCode;
					}

					m_SiteVO.Reference = txtReference.Text.Trim();
					m_SiteVO.Name = txtName.Text.Trim();
					m_SiteVO.AccountID = Globals.AccountId;
					m_SiteVO.Comments = txtComments.Text.Trim();
					m_SiteVO.Address1= txtAddress1.Text.Trim();
					m_SiteVO.Address2= txtAddress2.Text.Trim();
					m_SiteVO.PostalCode = txtPostalCode.Text.Trim();
					m_SiteVO.Location = txtLocation.Text.Trim();
					m_SiteVO.EMail = txtEMail.Text.Trim();
					m_SiteVO.Telephone = txtTelephone.Text.Trim();
					m_SiteVO.Fax = txtFax.Text.Trim();
					m_SiteVO.Contact = txtContact.Text.Trim();
					RemoveQuotes();

					// Day of week
					if (chkSunday.Checked)
						m_arrWorkingDays[0] = Convert.ToByte(1);
					else
						m_arrWorkingDays[0] = Convert.ToByte(0);

					if (chkMonday.Checked)
						m_arrWorkingDays[1] = Convert.ToByte(1);
					else
						m_arrWorkingDays[1] = Convert.ToByte(0);

					if (chkTuesday.Checked)
						m_arrWorkingDays[2] = Convert.ToByte(1);
					else
						m_arrWorkingDays[2] = Convert.ToByte(0);

					if (chkWednesday.Checked)
						m_arrWorkingDays[3] = Convert.ToByte(1);
					else
						m_arrWorkingDays[3] = Convert.ToByte(0);
					
					if (chkThursday.Checked)
						m_arrWorkingDays[4] = Convert.ToByte(1);
					else
						m_arrWorkingDays[4] = Convert.ToByte(0);
					
					if (chkFriday.Checked)
						m_arrWorkingDays[5] = Convert.ToByte(1);
					else
						m_arrWorkingDays[5] = Convert.ToByte(0);
					
					if (chkSaturday.Checked)
						m_arrWorkingDays[6] = Convert.ToByte(1);
					else
						m_arrWorkingDays[6] = Convert.ToByte(0);

					// Convert to bit field notation
					m_SiteVO.WorkingDays = Convert.ToString(CommonFunctions.BitsToByte(m_arrWorkingDays));

					// Check for the allowed site count
					if (appWindow.Globals.CurrentOperation=="Add")
					{

                        // CheckSiteCount is called again for each branch, so each comparison makes
                        // a fresh check. The code keeps these results: -1 means the site limit is
                        // reached, -2 is the company-module message, and -4 is a general error.
                        if (objDBGlobals1.CheckSiteCount() == -1)
						{
				heslot_code=0;
                // SitesLeft writes its count into heslot_code, and that number is placed between
                // the two message parts. For example, 5 reads as "<text> 5 <text2>".
                int iSitesLeft = objDBGlobals.SitesLeft(ref heslot_code);
							MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NotAllowedSites",Globals.GetInstance().Culture) + " " + heslot_code+ " "+ResourceHandler.GetValue("ContactTIS.NotAllowedSites2",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
							// These returns leave before the list reload and the timestamp
							// handling at the end of this method. The form stays in Add mode with
							// the entered values.
							return;
						}
						else if (objDBGlobals1.CheckSiteCount() == -2)
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CompanyModule",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
							return;
						}
						else if (objDBGlobals1.CheckSiteCount() == -4)
						{
							MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;
						}
						// Insert into database
						iExists = m_SiteDetailsBO.SaveSite(ref m_SiteVO);
						// SaveSite returns 0 on success. Any other value is reported with error
						// -173.
						if (iExists==0)
						{
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
							m_bResult = true;
							m_iTbGeneralSaved=1;
							appWindow.Globals.SiteCode = m_SiteVO.SiteCode;
							
							DisableAll();
							// The operation is changed before SetButtons, so the buttons match the
							// saved state and not Add mode.
							appWindow.Globals.CurrentOperation="SaveOnAdd";
							SetButtons();
							SaveScreenValues();
							// Calling a function to fill all the VO's with the saved data
							GetDSSaveOnAdd();
							//To avoid display messgage box for modules
							m_bSaveSuccess = true;

						}
						// Means the site could not be saved
						else 
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-173,Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					else if (appWindow.Globals.CurrentOperation=="Modify")
					{
						iExists = m_SiteDetailsBO.UpdateSite(ref m_SiteVO);
						if (iExists==0)
						{
							// The stored timestamp is refreshed after an update, so the next
							// Modify is compared against this version and not the one just
							// replaced. This call also clears blnTimeStampError.
							FetchNewTimeStamp();
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.SaveSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
							m_bResult = true;
							m_iTbGeneralSaved=1;

							DisableAll();
							appWindow.Globals.CurrentOperation="SaveOnModify";
							SetButtons();
							SaveScreenValues();
							//To avoid display messgage box for modules
							m_bSaveSuccess = true;
						}
                        else if (iExists == -200)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            blnTimeStampError = true;
                            Globals.GetInstance().CurrentOperation = "DoubleClick";
                            SetButtons();

                            int j = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
                            if (j != 0)
                            {
                                MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Logger.GetInstance().Log("Could not get Site List", "GetDSSaveOnAdd", "UISiteDetails");
                            }
                            else
                            {
                                // After a good reload the current position is the last row. With 3
                                // rows it is 2, and with no rows it is -1.
                                m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
                                
                            }
                            if (m_iCurRec > m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1)
                            {
                                int iLastRow = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count - 1;
                                m_iCurRec = iLastRow;
                            }
                           
                            // An empty list leaves no site to show, so the fields are cleared and
                            // the site list screen is opened instead.
                            if (m_iCurRec < 0)
                            {
                                ClearAll();
                                UISiteList UIDriver = new UISiteList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                            }
                            else
                            {
                                Show(ref m_dsSiteDetails, m_iCurRec);
                                appWindow.Globals.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();
                                m_SiteVO.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec]["kf_site_code"].ToString();
                            }
                            // The list is already reloaded and the row already chosen here, so the
                            // common reload and the timestamp block below must not run.
                            return;
                        }
                        else if (iExists == -201)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            blnTimeStampError = true;
                        }
						// Means the site could not be updated
						else 
						{
							// For any other failure the flag is cleared, so the screen keeps the
							// user's edits and does not reload.
							blnTimeStampError = false;
							MessageBox.Show(ErrorHandler.GetErrorMessage(-166,Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);

						}
					}
				}

			// The site list is reloaded after every click, including clicks that failed
			// validation, so m_dsSiteDetails always reflects the database.
			int result = 0;
                result = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails); 
				if (result != 0)
				{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-152,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",
						Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
                    Logger.GetInstance().Log("Could not get Site List", "CmdSaveClick", "UISiteDetails");

				}

				// The row is found by its site code and not by its position, because the reload
				// can change row order. If the code is not found, -1 is passed to Show.
				if(blnTimeStampError)
				{
					Globals.GetInstance().CurrentOperation = "DoubleClick";
					SetButtons();
					Show(ref m_dsSiteDetails,GetOriginalRowId(Convert.ToInt32(m_SiteVO.SiteCode)));
					FetchNewTimeStamp();
				}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+ex.Message,"CmdSaveClick","UISiteDetails");
				}
	
				// Put the cursor back where it was
				Cursor.Current = Cur; 
			}
			catch (Exception ex)
			{
					MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdSaveClick","UISiteDetails");

			}
		}

		/// <summary>
		/// Function to return the row index of a Site Code in the Site DataSet
		/// </summary>
		/// <param name="inSiteCode">int</param>
		/// <returns>int</returns>
		public int GetOriginalRowId(int inSiteCode)
		{
			try
			{
				int iRowID= -1;
				// If no row matches, the result stays -1.
				for (int i = 0; i < m_dsSiteDetails.Tables["KT_SITES"].Rows.Count ; i++)
				{

					// The site code is read by column position 6, so a change to the column order
					// of KT_SITES changes which value is compared.
					if (inSiteCode == Convert.ToInt32(m_dsSiteDetails.Tables["KT_SITES"].Rows[i].ItemArray[6]))
					{
						iRowID = i;
						break;
					}
				}
				return iRowID;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ex.Message ,"GetOriginalRowId","UISiteList");
				return -1;
			}
		}

		private void FetchNewTimeStamp()
		{
			int result;
			// The dataset is cleared so that a stamp from an earlier site cannot remain as row 0.
			DsTimestamp.Clear();
			result=m_DBMaster.GetSiteTimeStamp(appWindow.Globals.SiteCode,ref DsTimestamp);
			// The global stamp is replaced only when a row came back. The error flag is cleared in
			// every case.
			if (result == 0 && DsTimestamp.Tables["KT_SITES"].Rows.Count >0 )
			{
				Globals.strTimeStamp_Site = DsTimestamp.Tables[0].Rows[0][0].ToString();
			}

			blnTimeStampError = false;
		}

        private void FetchNewTimeStamp_1()
		{
			int result;
			DsTimestamp.Clear();
			result=m_DBMaster.GetSiteTimeStamp(appWindow.Globals.SiteCode,ref DsTimestamp);
			// Unlike FetchNewTimeStamp, this version reads row 0 without checking the row count,
			// so a success result with no rows throws.
			if (result == 0 )
			{
				Globals.strTimeStamp_Site = DsTimestamp.Tables[0].Rows[0][0].ToString();
			}

			blnTimeStampError = false;
		}
		/// <summary>
		/// Click event of Clear button - depending upon the current operation will clear all the textboxes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			try
			{
				//Add an entry into Log file
				Logger.GetInstance().Log("Clear button clicked","CmdClearClicked","UISiteDetails");

				// Check which button has caused the event to occur
				// If it was the ADD or MODIFY New button clear all the controls
				switch (appWindow.Globals.CurrentOperation)
				{
					case "Add":
						ClearAll();
						txtReference.Focus();
						break;
					case "Modify":
						// To clear all changes done and go back to original values
						m_dsSiteDetails.RejectChanges();
						// To clear all the text boxes in the modify screen
						ClearAll();
						// Reload the screen values
						LoadScreenValues();
						// Disable all the controls
						DisableAll();
						// Enable only the 4 Navigation buttons and other command buttons
						cmdFirst.Enabled = true;
						cmdPrevious.Enabled = true;
						cmdNext.Enabled = true;
						cmdLast.Enabled = true;
						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;
						cmdSave.Enabled = false;
						cmdClear.Enabled = false;
						// Set the current operation as DblClick
						appWindow.Globals.CurrentOperation = "DoubleClick";
						break;

				}		
			}
			catch(Exception ex)
			{
					MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdClearClick","UISiteDetails");

			}
		}

		/// <summary>
		/// Logs that the buttons are shown based on the previous operation performed
		/// </summary>
		private void ShowButtons()
		{
			try
			{
				Logger.GetInstance().Log("Function called to show the buttons based on the previous operation performed","ShowButtons","UISiteDetails");
			}
			catch(Exception ex)
			{
					MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ex.Message,"ShowButtons","UISiteDetails");

			}
		}

		/// <summary>Set the buttons depending upon the current operation and call a function for showing 
		/// the buttons whose visible property should be set to true or false as appropriate</summary>
		public void SetButtons()
		{
			try
			{
				Logger.GetInstance().Log("Inside Set buttons function, button clicked = "+appWindow.Globals.CurrentOperation
					,"SetButtons","UISiteDetails");
				switch (appWindow.Globals.CurrentOperation)
				{
					// A new site starts with Monday to Friday as working days.
					case "Add":
						// Enable all the controls in all the panels
						EnableAll();

						// Show the Add, Modify and Delete button as not enabled
						cmdAdd.Enabled = false;
						cmdModify.Enabled = false;
						cmdDelete.Enabled = false;

						// The [ << ], [ < ], [ > ] and [ >> ] buttons should not be enabled
						cmdFirst.Enabled = false;	
						cmdPrevious.Enabled = false;	
						cmdNext.Enabled = false;
						cmdLast.Enabled = false;

						// Clear the Saturday checkbox
						chkSaturday.Checked = false;

						// Clear the SundAY checkbox
						chkSunday.Checked = false;

						// Set the Monday checkbox
						chkMonday.Checked = true;

						// Set the Tuesday checkbox
						chkTuesday.Checked = true;

						// Set the Wednesday checkbox
						chkWednesday.Checked = true;

						// Set the Thursday checkbox
						chkThursday.Checked = true;

						// Set the Friday checkbox
						chkFriday.Checked = true;

						// Enabled the Clear and Save button
						cmdClear.Enabled = true;
						cmdSave.Enabled = true;
						cmdShift.Enabled = false;

						break;
					case "Modify":
						// Enable all the controls in all the panels
						EnableAll();

						// Make the Modify button not enabled
						cmdModify.Enabled = false;

						// Fetch New time stamp
						FetchNewTimeStamp();

						// Enable all the 4 navigation button and Clear and Save button
						cmdFirst.Enabled = true;
						cmdPrevious.Enabled = true;
						cmdNext.Enabled = true;
						cmdLast.Enabled = true;
						cmdAdd.Enabled = false;
						cmdDelete.Enabled = false;

						cmdClear.Enabled = true;
						cmdSave.Enabled = true;
						cmdShift.Enabled = true;

						break;
					case "DoubleClick":
						// Disable all the controls in all the panels
						DisableAll();

						cmdSave.Enabled = false;
						cmdShift.Enabled = false;
						cmdClear.Enabled = false;

						cmdFirst.Enabled = true;	
						cmdPrevious.Enabled = true;	
						cmdNext.Enabled = true;
						cmdLast.Enabled = true;
						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;

						break;
					case "SaveOnAdd":
						// Disable all the controls in all the panels
						DisableAll();

						cmdSave.Enabled = false;
						cmdClear.Enabled = false;

						cmdFirst.Enabled = true;	
						cmdPrevious.Enabled = true;	
						cmdNext.Enabled = true;
						cmdLast.Enabled = true;
						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;

						break;
					case "SaveOnModify":
						// Disable all the controls in all the panels
						DisableAll();

						cmdSave.Enabled = false;
						cmdClear.Enabled = false;

						cmdFirst.Enabled = true;	
						cmdPrevious.Enabled = true;	
						cmdNext.Enabled = true;
						cmdLast.Enabled = true;
						cmdAdd.Enabled = true;
						cmdModify.Enabled = true;
						cmdDelete.Enabled = true;
						break;
					// Any other operation name only writes a log entry and leaves every button as
					// it is.
					default:
						ShowButtons();
						break;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ex.Message,"SetButtons","UISiteDetails");

			}
		}


	}

}
