/*
 * Deletes and modifies driver records on the driver details form, and checks edited hiring and
 * leaving dates against the driver's chart dates. Delete runs a chain of business-object checks on
 * the current driver code, each of which must pass before the next runs. It then deletes the
 * driver and moves the current-record index m_iCurRec back inside the returned KT_DRIVER table,
 * falling back to the driver list when no rows remain. Modify refreshes timestamps, resets the
 * per-tab saved flags and puts the form into edit mode. CheckChartDates compares the stored start
 * and finish dates of the current row with m_dtHiringDate and m_dtLeavingDate.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
using System;

using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

    using Microsoft.Win32;

using CrystalDecisions.Shared;


using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;



	public partial class UIDriverDetails
	{
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
			// Stays "No" when the driver has a driver group, so the second confirmation decides.
			// It becomes "Yes" when there is no group, so deletion goes ahead without a second
			// question.
			string		strDrvGrpDel		= "No";
			string		strDriverName		= "";
			string		strEmployeeCode	= "";

			DialogResult result = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteQuestion",Globals.GetInstance().Culture),
				ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);

			// Dialog results are compared through their string names here and in the later checks.
			if (result.ToString() == DialogResult.Yes.ToString())
			{
				Logger.GetInstance().Log("Delete button clicked","CmdDeleteClick","UIDriverDetails");

				try 
				{

					// The hours-law check must return 0 before any other check runs. On a non-zero
					// result, the name and employee code filled through the ref arguments are used
					// in the message at the end of this chain.
					if(m_DrvDetailsBO.CheckHoursLawRun(Convert.ToInt32(appWindow.Globals.DriverCode), 
						ref strDriverName, ref strEmployeeCode)==0)
					{

						// A driver with a file still in process cannot be deleted; any value other
						// than 0 shows the in-process error.
						if(m_DrvDetailsBO.CheckFileStatusDriver(Convert.ToInt32(appWindow.Globals.DriverCode))== 0)
						{
							// Here to check whether the Driver has any Associated Archive file
							if(m_DrvDetailsBO.CheckAssociatedDrvArchiveFile(
								Convert.ToInt32(appWindow.Globals.DriverCode))== 0)
							{
								// A return of 1 means the driver belongs to a group, and the user
								// is asked again. The answer replaces the first dialog result.
								if (m_DrvDetailsBO.CheckDriverGrpAssignedtoDriver(Convert.ToInt32(appWindow.Globals.DriverCode))== 1)
								{
									result = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteDrvGrpAssociation",Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
								}
								else
								{
									strDrvGrpDel = DialogResult.Yes.ToString();
								}

								// When there is no group, result still holds the Yes from the
								// first question, so either side of this test lets deletion
								// continue. A No to the group question stops here silently.
								if ((result.ToString() == DialogResult.Yes.ToString())||(strDrvGrpDel == DialogResult.Yes.ToString()))
								{
									// Any value other than 1 deletes straight away. A value of 1
									// means charts are assigned, and the user is offered a chart
									// move first.
									if (m_DrvDetailsBO.CheckDriverAssignedChart(Convert.ToInt32(appWindow.Globals.DriverCode))!= 1)
									{
										// The dataset is passed by ref, so the row counts read
										// below come from the dataset as it stands after the
										// delete call.
										int iRetVal = m_DrvDetailsBO.DeleteDriver(Convert.ToInt32(appWindow.Globals.DriverCode),ref m_dsDriverDetails);
                        
										if(iRetVal == 0)
										{
											ClearTBLicense();
											MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteSuccess",Globals.GetInstance().Culture),
												ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
											// Clamps the index after a row is removed. For
											// example, with 5 rows and the last one (index 4)
											// deleted, 4 rows remain, 4 > 3, and m_iCurRec becomes
											// 3.
											if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1 )
											{      
												m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
											}
											// Only an empty table leaves m_iCurRec at -1. The form
											// is then cleared and the driver list is shown over
											// the same content panels.
											if (m_iCurRec < 0)
											{
												ClearAll();
												MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteNoMore",Globals.GetInstance().Culture),
													ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                                
												UIDriverList uiDrv = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
											}
											else
											{
												Show(ref m_dsDriverDetails, m_iCurRec);
											}
										}
										else if(iRetVal == -200)
										{
											MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),
												ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,
												MessageBoxIcon.Asterisk);
											blnTimeStampError = true;
											Globals.GetInstance().CurrentOperation = "DoubleClick";
											SetButtons();
											// The driver list is reloaded only for a real site
											// selection; "-1" skips the reload and keeps the
											// current dataset and index.
											if (DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite) != "-1")
											{
												int iRetValGdl = m_DrvDetailsBO.GetDriverList(DBGlobals.GetSelectedSiteCode(cboAssignedSite,m_dsSite),
													ref m_dsDriverDetails);
												// A failed reload is shown and logged, but the code
												// still goes on to reposition within whatever
												// m_dsDriverDetails holds.
												if (iRetValGdl != 0)
												{
													MessageBox.Show(ErrorHandler.GetErrorMessage(-152,Globals.GetInstance().Culture),
														ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
													Logger.GetInstance().Log("Could not get Driver List",
														"CmdDeleteClick","UIDriverDetails");
												}
												if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1 )
												{
													int iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
													m_iCurRec = iCurRec;
												}
												// Returns early because no row exists for the
												// driver-code lookup below.
												if (m_iCurRec < 0)
												{
													ClearAll();
                                
													UIDriverList uiDrv = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
													return;
												}
											
												Show(ref m_dsDriverDetails, m_iCurRec);
											}
											// Keeps the global driver code and the value object in
											// step with the row now shown.
											appWindow.Globals.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
											m_DriverVO.DriverCode = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["kf_drv_code"].ToString();
											return;
										}
									}
									else
									{
										// Reached only when the chart check returned 1; a No
										// leaves the driver untouched.
										DialogResult res = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ChartsAssigned",Globals.GetInstance().Culture),
											ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);

										if (res.ToString() == DialogResult.Yes.ToString())
										{
											// Charts must be moved successfully (return 0) before
											// deletion. The activity-log result is overwritten at
											// once by the DeleteDriver result.
											if (m_DrvDetailsBO.MoveChartForDeleteDriver(Convert.ToInt32(appWindow.Globals.DriverCode))== 0)
											{
												int iRetVal = m_DrvDetailsBO.UpdateActivityLog();
												iRetVal = m_DrvDetailsBO.DeleteDriver(Convert.ToInt32(appWindow.Globals.DriverCode),ref m_dsDriverDetails);
                                            
												// Only a 0 result is handled in this branch; other
												// return values show no message.
												if(iRetVal == 0)
												{
													ClearTBLicense();
													MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteSuccess",Globals.GetInstance().Culture),
														ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
													if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1 )
													{      
														m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
													}
													if (m_iCurRec < 0)
													{
														ClearAll();
														MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteNoMore",Globals.GetInstance().Culture),
															ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                                    
														UIDriverList uiDrv = new UIDriverList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
													}
													else
													{
														Show(ref m_dsDriverDetails, m_iCurRec);
													}
												}
											}
											else
											{
												// Error -457 is shown when the chart move does not
												// return 0.
												MessageBox.Show(ErrorHandler.GetErrorMessage(-457,Globals.GetInstance().Culture),
													ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
											}
										}	
									}
                   
								}
							}
							else
							{
								// A driver with an associated archive file is refused.
								MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ArchiveFile",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						else
						{
							MessageBox.Show(ResourceHandler.GetValue("DriverDetails.FileInProcessDriver",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					else
					{
						string	strMessage = ResourceHandler.GetValue("DriverDetails.HourLawEngineDriverDeletion",Globals.GetInstance().Culture);
						// The resource text uses %1 for the employee code and %2 for the driver
						// name, as returned by the hours-law check.
						strMessage = strMessage.Replace("%1",strEmployeeCode);
						strMessage = strMessage.Replace("%2",strDriverName);
						MessageBox.Show(strMessage,
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				catch(Exception Ex)
				{
					// Any exception from the checks or the deletion ends the whole operation with
					// a generic message and a log entry.
					MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : " + Ex.Message, "CmdDeleteClick","UIDriverDetails");
				}
			}
		}
		/// <summary>
		/// Switches the form into edit mode for the current driver.
		/// </summary>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{   
			try
			{
				bChkAddLicenseBtn	= false;
				// Refreshes the stored timestamps before editing starts: always for the driver,
				// and for the license only when a license number is present.
				FetchNewTimeStamp(appWindow.Globals.DriverCode.ToString());
				if (LicenseNumber.ToString() != "")
					FetchNewTimeStamp_License(LicenseNumber.ToString(),LicenseType.ToString());
				
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UIDriverDetails");
				/*This flag will be set when modify any field */
				appWindow.Globals.CurrentOperation = "Modify";
				// Clears the per-tab saved flags so each tab starts unsaved for this edit. The
				// same reset is repeated after the controls are set.
				m_iTbGeneralSaved = 0;
				m_iTbPersonnelSaved = 0;
				m_iTbLicenseSaved = 0;
				m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;
	
				// Enables every control first. The lines below then override individual buttons
				// and license fields.
				EnableAll();
				txtDriverCode.Focus();
				/* --NAVIGATION BUTTONS **/
				cmdFirst.Enabled = true;
				cmdPrevious.Enabled = true;
				cmdNext.Enabled = true;
				cmdLast.Enabled = true;
				/* --ADD BUTTON**/
				cmdAdd.Enabled = false;
				/* --DELETE BUTTON**/
				cmdDelete.Enabled = false;
				/* --MODIFY BUTTON**/
				cmdModify.Enabled = false;
				/* --ADDLICENSE BUTTON**/
				cmdAddLicense.Enabled = true;
				/* --DELETELICENSE BUTTON**/
				cmdDeleteLicense.Enabled = true;
				/* --ADDDRIVERCARD BUTTON**/
				cmdAddDriverCard.Enabled = true;
				/* --DELETEDRIVERCARD BUTTON**/
				cmdDeleteDriverCard.Enabled = true;
				/* --SAVE BUTTON**/
				cmdSave.Enabled = true;
				/* --CLEAR BUTTON**/
				cmdClear.Enabled = true;
				/******To make the License Tab Disable on click of Modify 
					if there is no license number present in the textbox*********************/
				if (txtNumber.Text == "" || txtNumber.Text == null)
				{
					// Without a license number, every license detail field stays disabled even
					// after EnableAll.
					txtValidityDate.Enabled = false;
					cmdValidityDate.Enabled= false;
					txtExpiryDate.Enabled =false;
					cmdExpiryDate.Enabled =false;
					cboState.Enabled =false;
					txtDate.Enabled =false;
					cmdDate.Enabled =false;
					txtAuthority.Enabled =false;
					txtLicenseComments.Enabled = false;
					cboLicenseType.Enabled = false;
				}
				// The license number itself is always locked during modify.
				txtNumber.Enabled = false;
				m_iTbGeneralSaved = 0;
				m_iTbPersonnelSaved = 0;
				m_iTbLicenseSaved = 0;

			}
			catch(Exception Ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + Ex.Message, "CmdModifyClick","UIDriverDetails");
			}
		}

		/// <summary>
		/// Returns 0 when the dates are acceptable or the check does not apply. It returns -1 when
		/// a later hiring date would leave chart dates outside the employment period, and -2 when
		/// an earlier leaving date would do the same.
		/// </summary>
		private int CheckChartDates()
		{
			DataSet dsChartDates = new DataSet();
			// The check is skipped in Add mode, without a driver code, or when the driver table is
			// empty.
			if (appWindow.Globals.CurrentOperation != "Add" && appWindow.Globals.DriverCode != "" &&
				appWindow.Globals.DriverCode != null && m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count > 0)
			{
				if (m_iCurRec > m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1 )
				{      
					m_iCurRec = m_dsDriverDetails.Tables["KT_DRIVER"].Rows.Count - 1;
				}
				// With at least one row, the clamp above keeps the index at most at the last row.
				// A -1 that was set while the table was empty is moved to the first row.
				if (m_iCurRec == -1){m_iCurRec = 0;}
				// Fills dsChartDates with the driver's chart rows; both loops below read
				// KF_CHART_ST_DT and KF_CHART_FN_DT from KT_DRIVER_CHART.
				m_DBMaster.CheckDriverChart(appWindow.Globals.DriverCode,ref dsChartDates);
				// An empty stored start date skips the check entirely and returns 0; an empty
				// stored finish date skips only the leaving-date check.
				if (m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"].ToString() == "") return 0;
				bool bHasFinishDate = m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"].ToString() != "";
				DateTime dtStartDate = Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["StartDate"].ToString());
				// Without a stored finish date, MaxValue is used, and bHasFinishDate keeps the
				// leaving-date check from running.
				DateTime dtFinishDate = bHasFinishDate ? Convert.ToDateTime(m_dsDriverDetails.Tables["KT_DRIVER"].Rows[m_iCurRec]["FinishDate"].ToString()) : DateTime.MaxValue;
				// Charts are scanned only when the new hiring date is later than the stored start
				// date.
				if(m_dtHiringDate.CompareTo(dtStartDate) > 0)
				{
					if (dsChartDates.Tables["KT_DRIVER_CHART"].Rows.Count > 0)
					{
						for(int iCounter = 0; iCounter < dsChartDates.Tables["KT_DRIVER_CHART"].Rows.Count; iCounter++)
						{
							DateTime dtChartStartDate = Convert.ToDateTime(dsChartDates.Tables["KT_DRIVER_CHART"].Rows[iCounter]["KF_CHART_ST_DT"].ToString());
							DateTime dtChartFinishDate = Convert.ToDateTime(dsChartDates.Tables["KT_DRIVER_CHART"].Rows[iCounter]["KF_CHART_FN_DT"].ToString());
                    
							// A chart start or finish falling after the stored start but before
							// the new hiring date fails. For example, with a stored start of 1
							// January, a hiring date of 1 March and a chart starting 1 February, 1
							// March > 1 February and 1 January < 1 February, so the result is -1.
							if((m_dtHiringDate.CompareTo(dtChartStartDate) > 0 && dtStartDate.CompareTo(dtChartStartDate) < 0) || (m_dtHiringDate.CompareTo(dtChartFinishDate) > 0 && dtStartDate.CompareTo(dtChartFinishDate) < 0))
							{
								return -1;
							}
						}
					}
				}
				// Charts are scanned only when the new leaving date is earlier than the stored
				// finish date.
				if (bHasFinishDate && m_dtLeavingDate.CompareTo(dtFinishDate) < 0 )
				{
					if (dsChartDates.Tables["KT_DRIVER_CHART"].Rows.Count > 0)
					{
						for(int iCounter = 0; iCounter < dsChartDates.Tables["KT_DRIVER_CHART"].Rows.Count; iCounter++)
						{
							DateTime dtChartStartDate = Convert.ToDateTime(dsChartDates.Tables["KT_DRIVER_CHART"].Rows[iCounter]["KF_CHART_ST_DT"].ToString());
							DateTime dtChartFinishDate = Convert.ToDateTime(dsChartDates.Tables["KT_DRIVER_CHART"].Rows[iCounter]["KF_CHART_FN_DT"].ToString());
                    
							// A chart start or finish falling after the new leaving date but
							// before the stored finish fails. For example, with a stored finish of
							// 31 December, a leaving date of 30 September and a chart ending 31
							// October, the result is -2.
							if((m_dtLeavingDate.CompareTo(dtChartStartDate) < 0 && dtFinishDate.CompareTo(dtChartStartDate) > 0) || (m_dtLeavingDate.CompareTo(dtChartFinishDate) < 0 && dtFinishDate.CompareTo(dtChartFinishDate) > 0))
							{
								return -2;
							}
						}
					}
				}
			}
			return 0;
		}
	}
}
