/*
 * Drives the site details form's record navigation, Back, Add, Delete and Modify buttons over the
 * KT_SITES table in m_dsSiteDetails, with m_iCurRec as the index of the site on screen.
 * appWindow.Globals.CurrentOperation ("Add" or "Modify") and m_iTbGeneralSaved decide whether
 * leaving a record first checks for unsaved edits and asks the user. The First, Previous, Next and
 * Last handlers call AutoSaveonNavigate before moving and stay put when m_bSaveSuccess comes back
 * false. Back repeats the same prompts and then builds a UISiteList over the shared content
 * panels. ReceiveCallback and ResultedCallback answer the main window when it asks whether a tab
 * change needs a save.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UISiteDetails.
	/// </summary>
	public partial class UISiteDetails : System.Windows.Forms.Form
	{
		#region Designer Generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				// components can be null, so it is checked before disposing.
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region CodeToGetDSSaveOnAdd
		/// <summary>
		///To Get Datasets to save after New record is added.
		/// </summary>
		private void GetDSSaveOnAdd()
		{
			// Reloads the site list after an insert and moves the cursor to the end of it;
			// failures are reported and logged, never rethrown.
			try 
			{	
				Logger.GetInstance().Log("Function called when new record added","GetDSSaveOnAdd","UISiteDetails");
				// The business object refills m_dsSiteDetails through the ref argument; any
				// nonzero return is treated as failure and leaves m_iCurRec unchanged.
				int iRetVal = m_SiteDetailsBO.GetSitePanelList(ref m_dsSiteDetails);
				if(iRetVal!=0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-152,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Could not get Site List","GetDSSaveOnAdd","UISiteDetails");
				}
				else 
				{
					// Points at the last row: with 5 sites m_iCurRec becomes 4, and with an empty
					// table it becomes -1.
					m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count-1;
				}
						
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"GetDSSaveOnAdd","UISiteDetails");
			}
		}
		#endregion

		/// <summary>
		/// Runs the same unsaved-change prompts as CmdBackClick but does not leave the form, so the
		/// navigation buttons can check for edits before moving.
		/// </summary>
		private void AutoSaveonNavigate(Object sender ,System.EventArgs e)
		{
			try
			{
				// Left false by a save asked for here that fails, so the caller stays on the record.
				m_bSaveSuccess = true;
				// These log entries carry the CmdBackClick labels, so in the log they read the
				// same as the Back button's.
				Logger.GetInstance().Log("Back button clicked","CmdBackClick","UISiteDetails");
				if(appWindow.Globals.CurrentOperation=="Add")
				{
					// A nonzero m_iTbGeneralSaved skips the prompt entirely; CmdAddClick and
					// CmdModifyClick reset it to 0.
					if(m_iTbGeneralSaved==0)
					{
						int iRes = CheckForChanges();
						// Any nonzero result from CheckForChanges counts as an edit here, while
						// ReceiveCallback counts only a result of 1.
						if(iRes!=0)
						{	
							DialogResult dlgAdd = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							// Comparing the enum names gives the same answer as dlgAdd ==
							// DialogResult.Yes.
							if(dlgAdd.ToString()==DialogResult.Yes.ToString())
							{
								// When saving from here, the caller moves on only if m_bSaveSuccess
								// shows that the save succeeded, as CmdBackClick does.
								CmdSaveClick(sender,e);
							}	
							else
							{
								// Declining in Add mode wipes the entered fields before
								// SaveScreenValues, so the unsaved new record is dropped.
								ClearAll();
								SaveScreenValues();
							}
							
						}
					}
				}
				else if(appWindow.Globals.CurrentOperation =="Modify") 
				{
					if(m_iTbGeneralSaved==0)
					{
						int iCheckModify =CheckIfModifyDone();
						// Only a result of 1 from CheckIfModifyDone counts as an edit; any other
						// value moves on without asking.
						if(iCheckModify==1)
						{
							DialogResult dlgModify = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dlgModify.ToString()==DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
							}
							else
							{
								// Declining in Modify mode keeps the fields as they are and only
								// calls SaveScreenValues.
								SaveScreenValues();
							
							}
						}
					}
				}
				
			}
			catch(Exception objException)
			{
				// An exception caught here is reported, but by itself it does not clear
				// m_bSaveSuccess, so the caller can still move.
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdBackClick","UISiteDetails");
			}
			
		}


		#region CodeToClickBackButton
		/// <summary>
		/// Code doen on clicking Back 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdBackClick(Object sender ,System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Back button clicked","CmdBackClick","UISiteDetails");
				// Every path that neither hits an exception nor a save leaving m_bSaveSuccess
				// false ends by constructing UISiteList with the same panels; the instance is not
				// kept.
				if(appWindow.Globals.CurrentOperation=="Add")
				{
					// Once m_iTbGeneralSaved is nonzero, Back returns to the list without checking
					// for changes.
					if(m_iTbGeneralSaved==0)
					{
						int iRes = CheckForChanges();
						if(iRes!=0)
						{	
							DialogResult dlgAdd = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dlgAdd.ToString()==DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								// A failed save leaves the user on this form with the entered
								// data.
								if(m_bSaveSuccess)
								{
									UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}//dlgAdd yes
							else
							{
								// Same as AutoSaveonNavigate: Add discards the fields before
								// leaving, Modify does not.
								ClearAll();
								SaveScreenValues();
								UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
							
						}//iRes!=0
						else
						{
							UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
					}//m_iTbGeneralSaved==0
					else
					{
						UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					}
				}
				else if(appWindow.Globals.CurrentOperation =="Modify") 
				{
					if(m_iTbGeneralSaved==0)
					{
						int iCheckModify =CheckIfModifyDone();
						if(iCheckModify==1)
						{
							DialogResult dlgModify = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnsavedChanges", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							if(dlgModify.ToString()==DialogResult.Yes.ToString())
							{
								CmdSaveClick(sender,e);
								if(m_bSaveSuccess)
								{
									UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								}
							}//dlgModify yes
							else
							{
								SaveScreenValues();
								UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							}
						}//iCheckModify ==1
						else
						{
							UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
						
					}//m_iTbGeneralSaved==0
					else
					{
						UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					}
				}
				else
				{
					// With no Add or Modify operation in progress, nothing can be unsaved, so Back
					// leaves at once.
					UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
				}
				
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdBackClick","UISiteDetails");
			}
			
		}
		#endregion

		#region CodeToClickFirstRecord
		/// <summary>
		/// Code write on clicking first record
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdFirstClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To First button clicked","CmdFirstClick","UISiteDetails");	
				// The save check must come first: if the user chose to save and it failed, the
				// move is abandoned.
				AutoSaveonNavigate(sender,e);
				if(!m_bSaveSuccess) return;
				// Already on row 0 means nothing is redrawn and no timestamp is fetched.
				if(m_iCurRec>0)
				{
					//Show first Record
					m_iCurRec = 0;
					Show(ref m_dsSiteDetails,0);
					// The timestamp is fetched again after every move to a different record, as
					// CmdModifyClick also does before editing.
					FetchNewTimeStamp();
				}
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdFirstClick","UISiteDetails");
			}
		}
		#endregion

		#region CodeToClickPreviousRecord
		/// <summary>
		/// Code write on clicking Previous record
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdPreviousClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Previous button clicked","CmdPreviousClick","UISiteDetails");
				AutoSaveonNavigate(sender,e);
				if(!m_bSaveSuccess) return;
				// Decrements by one, for example from 3 to 2; at row 0 the click does nothing.
				if(m_iCurRec>0)
				{
					//Show previous record
					m_iCurRec--;
					Show(ref m_dsSiteDetails,m_iCurRec);
				FetchNewTimeStamp();
				}
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdPreviousClick","UISiteDetails");
			}
		}
		#endregion

	

	#region SendCallBackInformation
	/// <summary>
	/// Function to send back CallBack Data from Delegate Call in mainWindow
	/// to check whether save is require while change of tab
	/// </summary>
	/// <param name="objRetVal"></param>
	/// <returns></returns>
	public object  ReceiveCallback (object  objRetVal)
	{
		// Asks the user whether to save before the main window changes tab, and returns the Save
		// button on Yes and null otherwise.
		int iRes;
		// Outside Add and Modify, m_bDirty is not recalculated and keeps whatever value it had
		// from the previous call.
		if(appWindow.Globals.CurrentOperation=="Add")
		{
			iRes = CheckForChanges();
			if(iRes ==1)
			{
				m_bDirty = true;
			}
			else
			{
				m_bDirty = false;
			}
					
		}
		else if(appWindow.Globals.CurrentOperation =="Modify") 
		{
			iRes =CheckIfModifyDone();
			if(iRes==1)
			{
				m_bDirty = true;
			}
			else
			{
				m_bDirty =false;
			}
		}

		if(m_bDirty)
		{
			DialogResult dlgAdd = MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(dlgAdd == DialogResult.Yes)
			{
				// Returns the button object itself, not a result, so the caller decides what to do
				// with it.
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
	#endregion

	#region PassBoolValToMainWindow
	/// <summary>
	/// To Pass bool value whether change of tab can be performed without saving
	/// </summary>
	/// <param name="objRetVal"></param>
	/// <returns></returns>
	public object  ResultedCallback (object  objRetVal)
		{
			// objRetVal is ignored; the boxed value of m_bResult, which is set outside these
			// methods, is returned.
			return m_bResult;
		}	
		#endregion

		
		#region CodeToClickNextRecord
		/// <summary>
		/// Code Write when clicking Next Record
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdNextClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Next button clicked","CmdNextClick","UISiteDetails");
				AutoSaveonNavigate(sender,e);
				// Stops at the last row: with 5 sites, index 4 is Count-1 and the click does
				// nothing.
				if(!m_bSaveSuccess) return;
				if(m_iCurRec != (m_dsSiteDetails.Tables["kt_sites"].Rows.Count-1))
				{
					//Show next record
					m_iCurRec ++;
					Show(ref m_dsSiteDetails,m_iCurRec);
					FetchNewTimeStamp();
				}
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdNextClick","UISiteDetails");
			}
		}
		#endregion
		
		#region CodeToClickLastRecord
		/// <summary>
		/// Code Write when Clicking Last
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdLastClick(Object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Go To Last button clicked","CmdLastClick","UISiteDetails");
				AutoSaveonNavigate(sender,e);
				if(!m_bSaveSuccess) return;
				// Jumps straight to Count-1, so with 5 sites m_iCurRec becomes 4 whatever it was
				// before.
				if(m_iCurRec !=(m_dsSiteDetails.Tables["KT_SITES"].Rows.Count-1))
				{
					//Show last record
					m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count-1;
					Show(ref m_dsSiteDetails,m_iCurRec);
					FetchNewTimeStamp();
				}
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdLastClick","UISiteDetails");
			}
		}
		#endregion

		
		#region CodeToClick_AddButton
		/// <summary>
		/// Code Write when newly added 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdAddClick(Object sender, System.EventArgs e)
		{
			// Puts the form into Add mode with empty fields and only Save and Clear active.
			try
			{
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UISiteDetails");
				// Resetting the flag makes Back ask about unsaved changes again for this new
				// record.
				m_iTbGeneralSaved =0;
				// The driver and vehicle datasets of the previous site are emptied so none of them
				// is shown against the new one.
				m_dsSiteDrivers.Clear();
				m_dsSiteVehicles.Clear();
				appWindow.Globals.CurrentOperation = "Add";
				InitForAddChanges();
				EnableAll();
				ClearAll();
				// With the record-navigation buttons disabled, a new unsaved record can't be
				// navigated away from with them.
				cmdFirst.Enabled = false;
				cmdPrevious.Enabled = false;
				cmdNext.Enabled = false;
				cmdLast.Enabled = false;
				cmdAdd.Enabled = false;
				cmdDelete.Enabled = false;
				cmdModify.Enabled = false;
				cmdSave.Enabled = true;
				cmdClear.Enabled = true;
				txtReference.Focus();
				
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdAddClick","UISiteDetails");	
			}
		}
		#endregion

		#region CodeToClick_DeleteButton
		/// <summary>
		/// Code Write to clicking Delete
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdDeleteClick(Object sender, System.EventArgs e)
		{
			// Deletes the current site only after confirmation and only when no check finds it
			// still in use.
			try
			{
				Logger.GetInstance().Log("Delete button clicked","CmdDeleteClick","UISiteDetails");
				DialogResult dlgRes = MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteQuestion", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(dlgRes.ToString()==DialogResult.Yes.ToString())
				{
					// Each setting is compared case-insensitively to "TRUE"; if any of the four is
					// on, a site flagged by CheckSiteAssigned is kept and the method returns.
					if(Globals.GetInstance().Settings["DCAddUnDriver"].ToString().ToUpper(CultureInfo.InvariantCulture)=="TRUE" || Globals.GetInstance().Settings["DCAddUnVehicle"].ToString().ToUpper(CultureInfo.InvariantCulture)=="TRUE" || Globals.GetInstance().Settings["VUAddUnDriver"].ToString().ToUpper(CultureInfo.InvariantCulture)=="TRUE" || Globals.GetInstance().Settings["VUAddUnVehicle"].ToString().ToUpper(CultureInfo.InvariantCulture)=="TRUE")
					{
						bool bSite = m_SiteDetailsBO.CheckSiteAssigned(appWindow.Globals.SiteCode);
						if(bSite)
						{
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnknownDrvVehChecked", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information); 
							return;
						}
					}		
					
					// A result of 1 from either the driver or the vehicle check blocks deletion;
					// any other value lets the next step run.
					int iRetVal = m_SiteDetailsBO.CheckDriverAssigned(Convert.ToInt32(appWindow.Globals.SiteCode));
					if(iRetVal == 1)
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DriversAssigned", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information); 
					}	// if iRetVal = 1
					else
					{
						iRetVal=m_SiteDetailsBO.CheckVehicleAssigned(Convert.ToInt32(appWindow.Globals.SiteCode));
						if(iRetVal == 1)
						{
							System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.VehiclesAssigned", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information); 
						}	// if iRetVal = 1
						else
						{
							iRetVal = m_SiteDetailsBO.DeleteSite(Convert.ToInt32(appWindow.Globals.SiteCode),ref m_dsSiteDetails);
						}
					}
					// At this point iRetVal is either 1 from a blocking check or the result of
					// DeleteSite, so only a successful delete enters this block.
					if(iRetVal == 0)
					{					
						// The global site code is cleared once the last site is gone.
						if(m_dsSiteDetails.Tables["KT_SITES"].Rows.Count ==0)
							appWindow.Globals.SiteCode ="";
						Logger.GetInstance().Log("Record deleted successfully","CmdDeleteClick","UISiteDetails.cs");					
						MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteSuccess", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);					
						// Keeps the index in range after the row is removed: deleting the last of
						// 5 rows at index 4 leaves 4 rows, and the index becomes 3.
						if(m_iCurRec > (m_dsSiteDetails.Tables["KT_SITES"].Rows.Count-1))
						{
							m_iCurRec = m_dsSiteDetails.Tables["KT_SITES"].Rows.Count-1;				
						}
						// Deleting the only site leaves Count-1 at -1, so the form is cleared and
						// the user is sent back to the list.
						if(m_iCurRec < 0)
						{
							ClearAll();
							MessageBox.Show(ResourceHandler.GetValue("SiteDetails.DeleteNoMore", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							UISiteList objSiteList = new UISiteList(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						}
						else
						{
							Show(ref m_dsSiteDetails,m_iCurRec);
						}
					}
				}			
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdDeleteClick","UISiteDetails");
			}
		}
		#endregion


		#region CodeToClickModify
		/// <summary>
		/// Code Write to clicking Modify 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdModifyClick(Object sender, System.EventArgs e)
		{
			// Switches the current record into edit mode; unlike Add, navigation stays enabled.
			try
			{	
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UISiteDetails");
				// The timestamp is fetched before editing starts, so it matches the record as
				// loaded.
				FetchNewTimeStamp();
				// Resetting the flag makes navigation and Back check CheckIfModifyDone again for
				// this edit.
				m_iTbGeneralSaved=0;
				tbcSite.SelectedIndex =0;
				appWindow.Globals.CurrentOperation ="Modify";
				EnableAll();
				txtReference.Focus();
				// Moving to another record in Modify mode goes through AutoSaveonNavigate, which
				// offers to save pending edits first.
				cmdFirst.Enabled = true;
				cmdPrevious.Enabled = true;
				cmdNext.Enabled = true;
				cmdLast.Enabled = true;
				cmdAdd.Enabled = false;
				cmdDelete.Enabled = false;
				cmdModify.Enabled = false;
				cmdSave.Enabled = true;
				cmdClear.Enabled = true;
				cmdShift.Enabled = true;
			}
			catch(Exception objException)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objException.Message,"CmdModifyClick","UISiteDetails");
			}
		}
		#endregion
    }


}
