/*
 * Loads one site record into the site detail screen and tracks whether the user has edited it.
 * Show takes the sites DataSet and a row index and copies that row of KT_SITES into the text boxes
 * and the seven day check boxes. It loads the drivers and vehicles assigned to that site name into
 * two grids and publishes the site code. While filling each control, it stores the trimmed value
 * in a matching m_str snapshot field. CheckIfModifyDone compares the controls against those
 * snapshots, so either Show or InitForAddChanges (which sets empty/"false" snapshots for a new
 * site) must run before it. Every method catches its own exceptions, shows a localized error box
 * and logs the message instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// This Class is used to show the Site details relted to KISCAN.
	/// </summary>
	public partial class UISiteDetails : System.Windows.Forms.Form
	{
		#region UserDefinedFunctions

        #region SetToolTip
		/// <summary>
		/// Sets ToolTip for controls.
		/// </summary>
		private void SetToolTip()
		{
			// Setting the tooltip for all the command buttons
			try
			{
				Logger.GetInstance().Log("Setting the ToolTip", "SetToolTip", 
					"UISiteDetails") ;
				
				// All ten buttons share one tooltip component and the current culture's resource
				// text. Every call sits in one try block, so if a lookup throws, the buttons after
				// it get no tooltip.
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdBack, 
					ResourceHandler.GetValue("SiteDetails.cmdBackToolTip", 
					Globals.GetInstance().Culture));

				this.m_toolTipVehicleDetials.SetToolTip (this.cmdFirst, 
					ResourceHandler.GetValue("SiteDetails.cmdFirstToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdPrevious, 
					ResourceHandler.GetValue("SiteDetails.cmdPreviousToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdNext, 
					ResourceHandler.GetValue("SiteDetails.cmdNextToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdLast, 
					ResourceHandler.GetValue("SiteDetails.cmdLastToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdAdd, 
					ResourceHandler.GetValue("SiteDetails.cmdAddToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdDelete, 
					ResourceHandler.GetValue("SiteDetails.cmdDeleteToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdModify, 
					ResourceHandler.GetValue("SiteDetails.cmdModifyToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdSave, 
					ResourceHandler.GetValue("SiteDetails.cmdSaveToolTip", 
					Globals.GetInstance().Culture));
				
				this.m_toolTipVehicleDetials.SetToolTip (this.cmdClear, 
					ResourceHandler.GetValue("SiteDetails.cmdClearToolTip", 
					Globals.GetInstance().Culture));

			}
			catch (Exception objExcep)
			{
				// The user sees only the localized common error text. The exception message goes
				// to the log alone.
				MessageBox.Show (ResourceHandler.GetValue 
					("SiteDetails.CommonError", 
					Globals.GetInstance().Culture), ResourceHandler.GetValue(
					"Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log ("Error : " + objExcep.Message, 
					"SetToolTip", "UISiteDetails") ;
			}
		}
		#endregion SetToolTip

        #region CheckIfModifyDone
		/// <summary>
		/// Function Used to check whether the modification has been done by the 
		/// user.
		/// </summary>
		/// <returns>Returns '0' if no modification has been done else returns 
		/// '1'.</returns>
		private int CheckIfModifyDone()
		{
			try
			{
				Logger.GetInstance().Log 
					("Checking if modification has been done on screen", 
						"CheckModifyDone", "UISiteDetails") ;
				
				// Reinitialises the value of iChangesMade back to zero
				m_iChangesMade = Globals.NO ;

				// The else-if chain stops at the first difference it finds, so later fields are
				// not examined once one differs. The result is the same either way: any single
				// difference yields YES. Text is trimmed before comparing, which matches the
				// trimmed snapshots stored by Show. Adding only leading or trailing spaces
				// therefore does not count as a change.
				if (m_strReference != txtReference.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strName != txtName.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strComments != txtComments.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strAddress1 != txtAddress1.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strAddress2 != txtAddress2.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strPostalCode != txtPostalCode.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strLocation != txtLocation.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strEMail != txtEMail.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strTelephone != txtTelephone.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strFax != txtFax.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (m_strContact != txtContact.Text.Trim ())
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (chkMonday.Checked && m_strMonday != "true")
				{
					// Each day is checked in both directions against its string snapshot. For
					// example, if Monday is unchecked but m_strMonday is "true", this branch is
					// skipped, the next one matches and a change is reported. A snapshot holding
					// anything other than "true" or "false" always counts as changed.
					m_iChangesMade = Globals.YES ;
				}
				else if (!chkMonday.Checked && m_strMonday != "false")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (chkTuesday.Checked && m_strTuesday != "true")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (!chkTuesday.Checked && m_strTuesday != "false")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (chkWednesday.Checked && m_strWednesday != "true")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (!chkWednesday.Checked && m_strWednesday != "false")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (chkThursday.Checked && m_strThursday != "true")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (!chkThursday.Checked && m_strThursday != "false")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (chkFriday.Checked && m_strFriday != "true")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (!chkFriday.Checked && m_strFriday != "false")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (chkSaturday.Checked && m_strSaturday != "true")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (!chkSaturday.Checked && m_strSaturday != "false")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (chkSunday.Checked && m_strSunday != "true")
				{
					m_iChangesMade = Globals.YES ;
				}
				else if (!chkSunday.Checked && m_strSunday != "false")
				{
					m_iChangesMade = Globals.YES ;
				}

				// The result is Globals.YES or Globals.NO, and it is also kept in m_iChangesMade.
				return m_iChangesMade;
			}
			catch(System.Exception objExcep)
			{
				MessageBox.Show (ResourceHandler.GetValue ("SiteDetails.CommonError", 
					Globals.GetInstance().Culture), ResourceHandler.GetValue(
					"Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log ("Error : " + objExcep.Message, 
					"CheckIfModifyDone", "UISiteDetails") ;
				// Returns -1 when the comparison itself failed. Callers must tell this apart from
				// both YES and NO.
				return -1 ;
			}
		}
		#endregion CheckIfModifyDone

        #region InitForAddChanges
		/// <summary>
		/// Function Used to initialise the form's control when the user is Added.
		/// This helps in moniroting the changes when modified or saved.
		/// </summary>
		private void InitForAddChanges()
		{
			try
			{
				Logger.GetInstance().Log ("Initialising for additioon changes", 
					"InitForAddChanges", "UISiteDetails") ;
				
				// Initialise all the variables with empty values when the Add 
				// mode is entered
				m_strReference = "" ;
				// Empty strings and "false" describe a blank record. If the controls are also
				// blank, CheckIfModifyDone reports a change only once the user types into a field
				// or ticks a day. m_bDirty is cleared together with the snapshots.
				m_strName = "" ;
				m_strComments = "" ;
				m_strAddress1 = "" ; 
				m_strAddress2 = "" ;
				m_strPostalCode = "" ;
				m_strLocation = "" ; 
				m_strEMail = "" ;
				m_strTelephone = "" ;
				m_strFax = "" ;
				m_strContact = "" ;
				m_strMonday = "false" ;
				m_strTuesday = "false" ;
				m_strWednesday = "false" ;
				m_strThursday = "false" ;
				m_strFriday = "false" ;
				m_strSaturday = "false" ;
				m_strSunday = "false" ;
				m_bDirty = false ;
			}
			catch(Exception objExcep)
			{
				MessageBox.Show (ResourceHandler.GetValue (
					"VehicleDetails.CommonError", Globals.GetInstance().Culture), 
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log ("Error : " + objExcep.Message, 
					"InitForAddChanges", "UISiteList") ;
			}
		}
		#endregion InitForAddChanges

        #region Show
		/// <summary>
		/// Public Function that is used for other classes to refer to this form.
		/// </summary>
		/// <param name="indsSite">Dataset containing the list of sites.</param>
		/// <param name="m_index">Current index of the list of site.</param>
		public void Show (ref DataSet indsSite, int m_index)
		{
			try
			{
				// The current cursor is saved so it can be put back after the load, because
				// filling the grids and fields may take a while.
				System.Windows.Forms.Cursor currentCursor = System.Windows.Forms.Cursor.Current;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				try
				{
					Logger.GetInstance().Log ("Inside the show function", "Show", 
						"UISiteDetails") ;
					
					// Initialise the dataset with the changed dataset
					m_dsSiteDetails = indsSite;

					// Initialse the index with the currently selected index
					m_iCurRec = m_index;

					// Fill all the fields using the changed index
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["Name"];
					// Every column is looked up by name and skipped if it is absent. A missing
					// column leaves its control and snapshot holding whatever they had before.
					// Rows are read at m_iCurRec, so an index outside the table throws. The inner
					// catch then ends the load, leaving the later fields unchanged.
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						string strSiteName = m_dsSiteDetails.Tables["KT_SITES"].
							Rows[m_iCurRec].ItemArray[(int) dColIndex].ToString();
						cboSite.Text = strSiteName;
						// Assigned drivers and vehicles are fetched by site name, not by site
						// code. Each grid is bound to a named table of the returned DataSet, and
						// DisableColumns runs only after both grids are bound.
						int iRowValue = m_SiteDetailsBO.FillAssignedDrivers(
							strSiteName, ref m_dsSiteDrivers) ;
						this.dbgrdAssignedDrivers.SetDataBinding
							(m_dsSiteDrivers, "KT_DRIVER");
						m_SiteDetailsBO.FillAssignedVehicles(strSiteName, 
							ref m_dsSiteVehicles) ;
						this.dbgrdAssignedVehicles.SetDataBinding(m_dsSiteVehicles, 
							"KT_VEHICLE");
						DisableColumns();
					}

					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_site_code"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// The site code is written both to appWindow.Globals.SiteCode and to the
						// session under the key "Site", so the selected site is available outside
						// this form.
						appWindow.Globals.SiteCode = 
							m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].
							ItemArray[(int) dColIndex].ToString();
						Globals.GetInstance().SessionInfo["Site"] = 
							appWindow.Globals.SiteCode;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["Reference"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// Each field follows the same pattern: the cell's ToString() goes into the
						// control, and a DBNull cell shows as an empty string. The trimmed text
						// then becomes the snapshot for CheckIfModifyDone. This keeps a freshly
						// loaded record from reporting changes.
						txtReference.Text = 
							m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].
							ItemArray[(int) dColIndex].ToString();
						m_strReference = txtReference.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["Name"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtName.Text = m_dsSiteDetails.Tables["KT_SITES"].
							Rows[m_iCurRec].ItemArray[(int) dColIndex].ToString();
						m_strName = txtName.Text.Trim() ;
					}
					this.dCol = m_dsSiteDetails.Tables
						["KT_SITES"].Columns["kf_txt"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtComments.Text = m_dsSiteDetails.Tables["KT_SITES"].
							Rows[m_iCurRec].ItemArray[(int) dColIndex].ToString();
						m_strComments = txtComments.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_address_line1"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtAddress1.Text = 
							m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].
							ItemArray[(int) dColIndex].ToString();
						m_strAddress1 = txtAddress1.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_address_line2"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtAddress2.Text = 
							m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].
							ItemArray[(int) dColIndex].ToString();
						m_strAddress2 = txtAddress2.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_post_code"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtPostalCode.Text = 
							m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].
							ItemArray[(int) dColIndex].ToString();
						m_strPostalCode = txtPostalCode.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["Location"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtLocation.Text = m_dsSiteDetails.Tables
							["KT_SITES"].Rows[m_iCurRec].ItemArray
							[(int) dColIndex].ToString();
						m_strLocation = txtLocation.Text.Trim() ;
					}
					this.dCol = m_dsSiteDetails.Tables
						["KT_SITES"].Columns["kf_email_id"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtEMail.Text = m_dsSiteDetails.Tables["KT_SITES"].
							Rows[m_iCurRec].ItemArray[(int) dColIndex].ToString();
						m_strEMail = txtEMail.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns
						["kf_phone_no"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtTelephone.Text = 
							m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].
							ItemArray[(int) dColIndex].ToString();
						m_strTelephone = txtTelephone.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_fax_no"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtFax.Text = m_dsSiteDetails.Tables["KT_SITES"].
							Rows[m_iCurRec].ItemArray[(int) dColIndex].ToString();
						m_strFax = txtFax.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["Contact"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						txtContact.Text = m_dsSiteDetails.Tables["KT_SITES"].
							Rows[m_iCurRec].ItemArray[(int) dColIndex].ToString();
						m_strContact = txtContact.Text.Trim() ;
					}
					this.dCol =
						m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_working_days"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// The working-days value is parsed as a byte, so the stored text must be a
						// whole number from 0 to 255. A null cell or an empty string is read as no
						// working days. A larger value throws, and the outer catch stops the load,
						// leaving the remaining day boxes as they were.
						string strWorkingDays = 
							m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].
							ItemArray[(int) dColIndex].ToString();
						// The byte is split into a bit array. Element 0 drives Sunday, elements 1
						// to 5 drive Monday to Friday, and element 6 drives Saturday. No other
						// element is read.
						m_arrWorkingDays = CommonFunctions.
							ByteToBits(strWorkingDays.Length == 0 ? (byte) 0 : 
							System.Convert.ToByte(strWorkingDays));
						// Each check box and its snapshot are set together. Otherwise a loaded
						// record would compare as changed against stale day values.
						if (m_arrWorkingDays[0] == 1)
						{
							chkSunday.Checked = true;
							m_strSunday = "true" ;
						}
						else 
						{
							chkSunday.Checked = false;
							m_strSunday = "false" ;
						}
						if (m_arrWorkingDays[1] == 1)
						{
							chkMonday.Checked = true;
							m_strMonday = "true" ;
						}
						else 
						{
							chkMonday.Checked = false;
							m_strMonday = "false" ;
						}
						if (m_arrWorkingDays[2] == 1)
						{
							chkTuesday.Checked = true;
							m_strTuesday = "true" ;
						}
						else 
						{
							chkTuesday.Checked = false;
							m_strTuesday = "false" ;
						}
						if (m_arrWorkingDays[3] == 1)
						{						
							chkWednesday.Checked = true;
							m_strWednesday = "true" ;
						}
						else 
						{
							chkWednesday.Checked = false;
							m_strWednesday = "false" ;
						}
						if (m_arrWorkingDays[4] == 1)
						{
							chkThursday.Checked = true;
							m_strThursday = "true" ;
						}
						else 
						{
							chkThursday.Checked = false;
							m_strThursday = "false" ;
						}
						if (m_arrWorkingDays[5] == 1)
						{
							chkFriday.Checked = true;
							m_strFriday = "true" ;
						}
						else 
						{
							chkFriday.Checked = false;
							m_strFriday = "false" ;
						}
						if (m_arrWorkingDays[6] == 1)
						{
							chkSaturday.Checked = true;
							m_strSaturday = "true" ;
						}
						else 
						{
							chkSaturday.Checked = false;
							m_strSaturday = "false" ;
						}
					}
				}
				catch(Exception objError)
				{
					MessageBox.Show (ResourceHandler.GetValue 
						("SiteDetails.CommonError", Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName", 
						Globals.GetInstance().Culture), MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
					Logger.GetInstance().Log ("Error : " + objError.Message, 
						"Show", "UISiteDetails") ;
				}

				// This restore runs after the inner catch, so the cursor comes back whether the
				// load finished or stopped partway through.
				System.Windows.Forms.Cursor.Current = currentCursor;
			}
			catch(Exception objExcep)
			{
				MessageBox.Show (ResourceHandler.GetValue ("SiteDetails.CommonError", 
					Globals.GetInstance().Culture), ResourceHandler.GetValue(
					"Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log ("Error : " + objExcep.Message, "Show", 
					"UISiteDetails") ;
			}
		}
		#endregion Show

        #region SetSendToOriginal
		/// <summary>
		/// Function used to set the send to original flag.
		/// This flag helps in moving back to the screen where we have started when
		/// we have made changes using other screens from the current screen using
		/// the SendToOrginial button.The moment we change the tabindex after knowing
		/// the tabindex of the originating screen,this flag indicated whether we 
		/// have to move back to the originating screen or continue working on the
		/// target screen.
		/// </summary>
		/// <param name="tabIndex">Tab Index to which it has to be compared to.</param>
		private void SetSendToOriginal(int tabIndex)
		{
			try
			{
				Logger.GetInstance().Log ("Setting SendToOriginal Flag", 
					"SetSendToOriginal", "UISiteDetails") ;
				
				// checks if the currently selected tab index is same as the tab
				// index of originating screen otherwise user has to remain back
				// in the same target screen after
				// the moment the changes have been made and sendtooriginal is clicked
                if (tbcSite.SelectedIndex == tabIndex)
				{
					// If tabIndex is 0 and the first tab is still selected, the flag becomes NO.
					// If tab 2 is selected instead, the flag becomes YES.
					m_iSendToOriginalTab = Globals.NO ;
				}
				else 
				{
					m_iSendToOriginalTab = Globals.YES ;
				}
			}
			catch(Exception objExcep)
			{
				MessageBox.Show (ResourceHandler.GetValue ("SiteDetails.CommonError", 
					Globals.GetInstance().Culture), ResourceHandler.GetValue(
					"Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// When this fails, m_iSendToOriginalTab keeps its earlier value.
				Logger.GetInstance().Log ("Error : " + objExcep.Message, 
					"SetSendToOriginal", "UISiteDetails") ;
			}
		}
		#endregion SetSendToOriginal

		#endregion UserDefinedFunctions
	}
}
