/*
 * Drives the driver-details screen's navigation and mode changes, using a shared current operation
 * string ("Add", "Modify" or "AddLicense") and per-tab saved flags. Record navigation always calls
 * AutoSaveonNavigate first and moves only if m_bSaveSuccess stays true. It then redraws in a fixed
 * order: ClearAll, move m_iCurRec, Show the row from m_dsDriverDetails, ClearDrvCard,
 * FetchNewTimeStamp_1. The back button and the host callback check for unsaved edits and offer a
 * save before leaving. Changing the assigned site updates the driver's site, the night-worker box
 * and the vehicle list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient ;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using RIL = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIDriverDetails.
	/// </summary>
	public partial class UIDriverDetails  
	{
		#region Variable Declaration

     


		

		



		
		
		#endregion Variable Declaration
			
		
		#region Methods_Handlers
		
		//to decide whether to have the nightworker
		private void CheckNightWorker(string strSiteCode)
		{
			// Asks the working-directive object about the trimmed site code; -1 and any value
			// other than 2 both hide the night-worker box.
			int iWorkDir = m_DrvWorkingDir.CheckWorkingDirectiveAssigned(strSiteCode.Trim());
			if(!iWorkDir.Equals(-1))
			{
				// Only result 2 shows the box, and it is restyled from the global "Content" font,
				// size and colour each time, so a culture or font change takes effect on the next
				// site change.
				if(iWorkDir.Equals(2))
				{						
					chkNightWorker.Visible = true;
					chkNightWorker.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
					chkNightWorker.Location = new System.Drawing.Point(412, 172);
					chkNightWorker.Size = new System.Drawing.Size(150,24);
					chkNightWorker.Name = "chkNightWorker";
					chkNightWorker.ForeColor =  (Color)Globals.GetInstance().FontColour["Content"];
					// The label comes from the resource table for the current culture.
					chkNightWorker.Text = ResourceHandler.GetValue("DriverDetails.NightWorker",Globals.GetInstance().Culture);
					chkNightWorker.TabIndex = 13;
					
				}
				else
					chkNightWorker.Visible = false;
			}
			else
				chkNightWorker.Visible = false;
		}

		/// <summary>
		/// Handles a change of the assigned-site combo by working out which part of the text to
		/// use, then reloading the vehicle combo for that site.
		/// </summary>
		private void cboAssignedSiteChanged(object sender, System.EventArgs e)
		{
			// The combo text is expected as "part0, part1", and the display setting decides which
			// part is the site text.
			string[] astrSite = new string[2];
			int iDisplay = 0;			
			try
			{
				//to check whether the user wants the display with site code or without			
				string strDisplay = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();

				// Example: "Berlin, 0042" splits into "Berlin" and " 0042".
				string strSite = cboAssignedSite.Text;
				//to parse the site code and the site text
				char[] chrSite = new char[1] ;
				chrSite[0] = ',' ;			
				astrSite = strSite.Split(chrSite);
				// Only non-blank text updates the driver's site and the night-worker box; blank
				// text just falls through to clearing the vehicle text.
				if(cboAssignedSite.Text.Trim()!="" && cboAssignedSite.Text.Trim()!=null)
				{
					// For the city layout: if the second part is non-blank, that part is used with
					// mode 1 (with "Berlin, 0042" the site text is "0042"); otherwise the first
					// part is used with mode 3.
					if(strDisplay.Equals("City,Site Code order by city"))
					{
						if(astrSite[1].Trim()!="")
						{  
							iDisplay = 1;
							m_strSiteText = astrSite[1].Trim();						
						}
						else
						{							
							iDisplay = 3;
							m_strSiteText = astrSite[0].Trim();
						}
					}
					else if(strDisplay.Equals("Site Name, Site code order by site name"))
					{
						// Same choice as the city layout, but the fallback is mode 2 instead of 3,
						// so the vehicle fill can tell the two layouts apart.
						if(astrSite[1].Trim()!="")
						{  
							iDisplay = 1;							
							m_strSiteText = astrSite[1].Trim();
						}
						else
						{
							iDisplay = 2;							
							m_strSiteText = astrSite[0].Trim();
						}
					}
					else if(strDisplay.Equals("Site code order by site code"))
					{
						// For the code-only layout the first part is the site text; if it is
						// blank, iDisplay stays 0 and no vehicle fill happens.
						if(astrSite[0].Trim()!="")
						{  
							iDisplay = 1;							
							m_strSiteText = astrSite[0].Trim();
						}
					}

					// Resolves the site code from the combo selection and the site dataset, not
					// from the split text, and stores it on the driver value object.
					m_DriverVO.AssignedSite = DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite);
					// Must run after AssignedSite is set, because the night-worker check reads
					// that code.
					CheckNightWorker(m_DriverVO.AssignedSite);
					// Resets the box whenever it is shown, so a tick from the previous site is not
					// carried over.
					if(chkNightWorker.Visible.Equals(true))
						chkNightWorker.Checked = false;
				}
				//checking whether there is a site name or not when the vehicle column is clicked
				string strReturn = null ;
				// Modes 1 to 3 are the only ones that fill the vehicle combo; m_VehicleDS is
				// refilled by reference.
				if(iDisplay ==1 || iDisplay ==2  || iDisplay ==3)
					strReturn = DBGlobals.FillVehicleCombo_SiteCode(cboAssignedVehicle,ref m_VehicleDS,m_strSiteText,iDisplay);				
				// The vehicle selection is always cleared, because it may not belong to the new
				// site.
				cboAssignedVehicle.Text = null;
			}
			catch(Exception CboDrvError)
			{
				// Failures here are only logged; the user sees no message.
				Logger.GetInstance().Log("Error : " + CboDrvError.Message,"cboAssignedSiteChanged","UIDriverDetails");
			}
		}
		
				
		/// <summary>
		/// Passes straight to the business object, which writes the transport type for the given
		/// vehicle back through the ref parameter.
		/// </summary>
		private void FillcboTransportType(string strVehicle, ref string strTransType)
		{
			m_DrvDetailsBO.FillcboTransportType(strVehicle, ref strTransType);
		}

		/// <summary>
		/// Called by the host window before it leaves this screen. It sets m_bDirty from the change
		/// check that matches the current operation, and returns cmdSave if the user agrees to
		/// save, otherwise null.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			int iRetVal;
			if(appWindow.Globals.CurrentOperation == "Add")
			{
				// A result of 1 counts as dirty; any other value clears the flag.
				iRetVal = CheckForChanges();
				if(iRetVal == 1)
				{	
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}
			else if(appWindow.Globals.CurrentOperation == "Modify")
			{
				iRetVal = CheckIfModifyDone();
				if(iRetVal == 1)
				{	
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}
			else if(appWindow.Globals.CurrentOperation == "AddLicense")
			{
				// The license-add mode checks only the license fields.
				iRetVal = CheckForLicenseChanges();
				if(iRetVal == 1)
				{	
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}



			// If the operation is none of the three, m_bDirty keeps the value it had before this
			// call.
			if(m_bDirty == true)
			{
				if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Returns the save button itself, not a result, so the caller can run the
					// save.
					return cmdSave;
				}
				else
				{									
					return null;
				}
			}
			else
				return null;		
		}


		/// <summary>
		/// Lets the host read the result of the last operation, boxed as an object.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			return m_bResult;
		}

		/// <summary>
		/// Goes back to the driver list, first offering to save any unsaved edits. Without tab
		/// saving the whole form is checked; with tab saving only the selected tab is checked, and
		/// only if that tab has not been saved yet.
		/// </summary>
		private void CmdBackClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Back button clicked","CmdBackClick","UIDriverDetails");
				int iRetVal;
				DialogResult dr =  new DialogResult();
				UIDriverList driverList;

				// When each tab saves on its own (m_bSaveonTabChange), the else branch below
				// checks only the selected tab.
				if(m_bSaveonTabChange == false)
				{
					if(appWindow.Globals.CurrentOperation == "Add")
					{
						// The add check counts any non-zero result as a change, while the modify
						// checks below compare with 1.
						iRetVal = CheckForChanges();
						if(iRetVal != 0)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								// Runs the normal save handler; the list is opened only if the
								// save succeeded, so a failed validation keeps the user on this
								// screen.
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									// Creating the list screen with the shared content,
									// navigation-bar and country panels is what leaves this
									// screen; the local variable is not used afterwards.
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								
								// Declining in add mode clears the form before the screen values
								// are stored.
								ClearAll();
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify")
					{
						if(CheckIfModifyDone() == 1)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								// Declining in modify mode keeps the edited fields on screen and
								// only stores the screen values.
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else
					{
						// Any other operation, such as plain viewing, goes straight back.
						driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
					}
				}
				else
				{	
					// Tab index 0 is the general tab; the prompt appears only while
					// m_iTbGeneralSaved is 0, so a tab that has already been saved is not asked
					// about again.
					if(appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 0 && tbcDrvGeneral.SelectedIndex == 0)
					{
						iRetVal = CheckForChanges();
						if(iRetVal != 0)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								
								ClearAll();
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Add" && m_iTbPersonnelSaved == 0 && tbcDrvGeneral.SelectedIndex == 1)
					{
						// Tab index 1 is the personnel tab, which has its own change check.
						iRetVal = CheckForTBPersonnelChanges();
						if(iRetVal != 0)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else if((appWindow.Globals.CurrentOperation == "Add" || appWindow.Globals.CurrentOperation == "AddLicense") && m_iTbLicenseSaved == 0 && tbcDrvGeneral.SelectedIndex == 2)
					{
						iRetVal = CheckForTBLicenseChanges();
						if(iRetVal != 0)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify" && m_iTbGeneralSaved == 0 && tbcDrvGeneral.SelectedIndex == 0)
					{
						// The modify branches repeat the tab checks using the modify-specific
						// change functions.
						if(CheckIfModifyDone() == 1)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify" && m_iTbPersonnelSaved == 0 && tbcDrvGeneral.SelectedIndex == 1)
					{
						if(CheckIfTBPersonnelModifyDone() == 1)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else if(appWindow.Globals.CurrentOperation == "Modify" && m_iTbLicenseSaved == 0 && tbcDrvGeneral.SelectedIndex == 2)
					{
						if(CheckIfTBLicenseModifyDone() == 1)
						{
							dr = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.UnsavedChanges",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dr.ToString()== DialogResult.Yes.ToString())
							{		
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess == true)
								{
									SaveScreenValues();
									driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
								}
							}
							else
							{			
								SaveScreenValues();
								driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							}
						}
						else
						{
							driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
						}
					}
					else
					{
						// An already saved tab, or a mode and tab that match no branch, goes back
						// without asking.
						driverList = new UIDriverList(appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
					}
				}
			}
			catch(Exception BackClkError)
			{
				// Any error shows a generic message and is logged, and the screen stays where it
				// is.
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + BackClkError.Message,"CmdBackClick","UIDriverDetails");
			}
		}

		/// <summary>
		/// Moves to the first row of the loaded driver set.
		/// </summary>
		private void CmdFirstClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go ToFirst button clicked","CmdFirstClick","UIDriverDetails");
				// The auto-save sets m_bSaveSuccess; if it is false (for example, the save
				// failed), navigation stops and the edits stay.
				AutoSaveonNavigate(sender, e);
				if (!m_bSaveSuccess) return;
				// Already on row 0 means nothing to do, so the form is not cleared or reloaded.
				if(m_iCurRec > 0)
				{    
					// ClearAll comes before Show so fields left over from the previous record
					// cannot stay on screen.
					ClearAll ();
					m_iCurRec = 0;
					Show(ref m_dsDriverDetails, 0);
					// Card fields are cleared after Show, then a new time stamp is fetched for the
					// displayed driver.
					ClearDrvCard ();
					FetchNewTimeStamp_1 ();
					
				}
			}
			catch(Exception FirstClkError)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + FirstClkError.Message,"CmdFirstClick","UIDriverDetails");
			}
		}

		private void CmdPreviousClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Previous button clicked","CmdPreviousClick","UIDriverDetails");
				AutoSaveonNavigate(sender, e);
				if (!m_bSaveSuccess) return;
				// Moves back one row only when not on the first, so m_iCurRec never drops below 0.
				if(m_iCurRec > 0)
				{    
					ClearAll ();
					m_iCurRec --;
					Show(ref m_dsDriverDetails, m_iCurRec);
					ClearDrvCard();
					FetchNewTimeStamp_1 ();
				}
			}
			catch(Exception PreviousClkError)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + PreviousClkError.Message,"CmdPreviousClick","UIDriverDetails");
			}
		}

		private void CmdNextClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Next button clicked","CmdNextClick","UIDriverDetails");
				AutoSaveonNavigate(sender, e);
				if (!m_bSaveSuccess) return;
				// The last valid index is Rows.Count - 1 of the KT_DRIVER table; with 5 rows the
				// indices are 0 to 4, and at 4 the click does nothing.
				if(m_iCurRec != (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count-1))
				{    
					ClearAll ();
					m_iCurRec ++;
					Show(ref m_dsDriverDetails, m_iCurRec);
					ClearDrvCard ();
					FetchNewTimeStamp_1 ();
				}
			}
			catch(Exception NextClkError )
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + NextClkError.Message,"CmdNextClick","UIDriverDetails");
			}
		}

		private void CmdLastClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Last button clicked","CmdLastClick","UIDriverDetails");
				AutoSaveonNavigate(sender, e);
				if (!m_bSaveSuccess) return;
				if(m_iCurRec != (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count-1))
				{    
					ClearAll ();	
					// Jumps straight to the last index, for example 4 when there are 5 rows.
					m_iCurRec = (m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count-1);
					Show(ref m_dsDriverDetails, m_iCurRec);
					ClearDrvCard ();
					FetchNewTimeStamp_1 ();
				}
			}
			catch(Exception LastClkError)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + LastClkError.Message,"CmdLastClick","UIDriverDetails");
			}
		}

		/// <summary>
		/// Puts the screen into add mode for a new driver.
		/// </summary>
		private void CmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UIDriverDetails");
				// Tab-save state is reset first, and the operation is set to "Add" before any
				// other step, because the back button and the host callback read it to choose
				// their change checks.
				InitialiseForTabSave();
				appWindow.Globals.CurrentOperation = "Add";  
				appWindow.Globals.DriverCode = "";
				// EnableAll runs before ClearAll, so the fields are editable and empty;
				// InitForAddChanges then sets the state that later add-mode change checks compare
				// against.
				EnableAll (); 
				ClearAll ();
				InitForAddChanges();
				// License and card data left from the previously shown driver are dropped, so they
				// are not shown for the new one.
				m_dsFillLicense.Clear();			
				m_dsFillCard.Clear();
			
				/*Disable the Navigation buttons in ADD mode */
				cmdFirst.Enabled = false;
				// Record navigation and the other modes stay off until the new driver is saved or
				// the user leaves, so m_iCurRec cannot move during an add.
				cmdPrevious.Enabled = false;
				cmdNext.Enabled = false;
				cmdLast.Enabled = false;
				cmdAdd.Enabled = false;
				cmdAddLicense.Enabled = false;
				cmdDelete.Enabled = false;
				cmdDeleteLicense.Enabled = false;
				cmdModify.Enabled = false;
				/*Enable Save, Clear button in ADD mode */
				cmdSave.Enabled = true;
				cmdClear.Enabled = true;
				// Card buttons also stay off, since a card has no saved driver to attach to yet.
				cmdAddDriverCard.Enabled = false;
				cmdDeleteDriverCard.Enabled = false;
				
				// The hiring date starts as today, formatted by the shared date helper, so a
				// change check sees it as the starting value and not as a user edit.
				txtHiringDate.Text = CommonFunctions.DateToString(DateTime.Now);
			}
			catch(Exception AddClkError)
			{
				// Errors show the common message and are logged under this handler's name.
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + AddClkError.Message,"CmdAddClick","UIDriverDetails");
			}
		}
		#endregion Methods_Handlers
	}
}
