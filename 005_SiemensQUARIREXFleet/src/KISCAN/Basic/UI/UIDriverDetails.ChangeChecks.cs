/*
 * Tracks whether the driver details form holds unsaved input, using two kinds of test. The
 * CheckFor methods count any non-empty field as a change, but only for tabs whose saved flag
 * (m_iTbGeneralSaved, m_iTbPersonnelSaved, m_iTbLicenseSaved) is still 0. The CheckIf...ModifyDone
 * methods instead compare the current control text with the m_str snapshot fields. Every check
 * clears and then writes the shared m_iChangesMade, returning 1 for a change, 0 for none, or -1
 * after showing an error. InitialiseForTabSave clears the saved flags, and DbgrdLicenseClicked
 * maps the clicked license grid row back to a row id.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UIDriverDetails.
    /// </summary>
    public partial class UIDriverDetails : System.Windows.Forms.Form
    {
        	#region DriverDetails Methods
		/// <summary>
		/// Sets the tool tips for all the buttons
		/// </summary>
		/// <returns></returns>
		private void SetToolTip()
		{
			// A failure in any lookup below shows the common error and logs it; tooltips set
			// before the failure stay in place and the later ones are skipped.
			try
			{
				Logger.GetInstance().Log("Setting the tool tips", "SetToolTip", "UIDriverDetails");
				// Each text is looked up by resource key in the culture held by Globals at call
				// time, so the tooltips follow whatever culture is current when this runs.
				m_toolTipDriverDetails.SetToolTip(cmdBack, ResourceHandler.GetValue("DriverDetails.cmdBackToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdFirst, ResourceHandler.GetValue("DriverDetails.cmdFirstToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdPrevious, ResourceHandler.GetValue("DriverDetails.cmdPreviousToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdNext, ResourceHandler.GetValue("DriverDetails.cmdNextToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdLast, ResourceHandler.GetValue("DriverDetails.cmdLastToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdAdd, ResourceHandler.GetValue("DriverDetails.cmdAddToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdDelete, ResourceHandler.GetValue("DriverDetails.cmdDeleteToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdModify, ResourceHandler.GetValue("DriverDetails.cmdModifyToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdSave, ResourceHandler.GetValue("DriverDetails.cmdSaveToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdClear, ResourceHandler.GetValue("DriverDetails.cmdClearToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdAddLicense, ResourceHandler.GetValue("DriverDetails.cmdAddLicenseToolTip",Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdDeleteLicense, ResourceHandler.GetValue("DriverDetails.cmdDeleteLicenseToolTip",Globals.GetInstance().Culture));
				// Smart Card
				m_toolTipDriverDetails.SetToolTip(cmdAddDriverCard, ResourceHandler.GetValue("DriverDetails.cmdAddCardToolTip", Globals.GetInstance().Culture));
				m_toolTipDriverDetails.SetToolTip(cmdDeleteDriverCard, ResourceHandler.GetValue("DriverDetails.cmdDeleteCardToolTip", Globals.GetInstance().Culture));
			}
			catch(Exception exc)
			{
				// The same error path recurs in every method here: a localised common error box
				// titled with the application name, then the exception message written to the log.
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "SetToolTip", "UIDriverDetails");
			}
		}// end of SetToolTip method


		/// <summary>
		/// Chooses the first screen to be displayed
		/// </summary>
		/// <returns></returns>
		private void InitialiseForTabSave()
		{
			try
			{
                Logger.GetInstance().Log("Initialising for tab save", "InitialiseForTabSave", "UIDriverDetails");
				// Selecting the first tab happens before the flags are reset, so any
				// SelectedIndexChanged handler raised by this assignment still sees the previous
				// flag values.
				tbcDrvGeneral.SelectedIndex=0;
				// A saved flag of 0 marks its tab as unsaved, which switches on that tab's
				// emptiness tests in CheckForChanges, CheckForTBPersonnelChanges and the two
				// license checks.
				m_iTbGeneralSaved = 0;
				m_iTbPersonnelSaved = 0;
				m_iTbLicenseSaved = 0;
				// The send-to-original marker is set back to the DONOT_SEND member of
				// Globals.SEND_TO_ORIGINAL.
				m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;
				
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "InitialiseForTabSave", "UIDriverDetails");
				
			}// end of catch
		}// end of InitialiseForTabSave method


		/// <summary>
		/// Checks to see if any changes have been made to the fields
		/// </summary>
		/// <returns>status</returns>
		public int CheckForChanges()
		{
			// This is a presence test, not a comparison with stored values. The flag is cleared
			// once and each test can only raise it to 1, so the result is 1 if at least one test
			// passes. For example, with the general flag at 1 and the personnel flag at 0, text in
			// txtCity alone gives 1.
			try
			{
				Logger.GetInstance().Log("Checking for changes in the fields", "CheckForChanges", "UIDriverDetails");
				// m_iChangesMade is shared with every other check in this class, so it holds only
				// the result of whichever check ran last.
				m_iChangesMade = 0;
				// The general tab fields are counted only while m_iTbGeneralSaved is 0; once that
				// flag is nonzero, nothing in them raises the result.
				if(txtDriverCode.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboTitle.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtSurname.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtForename.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtMaidenName.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				// The assigned site is not tested for emptiness. It counts as changed when it
				// differs from cboSite after trimming both. For example, "North" in both boxes
				// gives no change, and a blank assigned site against a filled cboSite gives a
				// change.
				if(cboAssignedSite.Text.Trim() != cboSite.Text.Trim() && m_iTbGeneralSaved == 0)
                {
					m_iChangesMade = 1;
				}

				if(cboAssignedVehicle.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				// The hiring date is compared with m_strHiringDate without trimming, so a trailing
				// space in the box counts as a change here even though CheckIfModifyDone trims the
				// box text.
				if(txtHiringDate.Text != m_strHiringDate && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboTransportType.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtLeavingDate.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtComments.Text != "" && m_iTbGeneralSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				// The personnel fields from here on are gated by m_iTbPersonnelSaved. They are the
				// same fifteen fields that CheckForTBPersonnelChanges tests.
				if(txtAddress1.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtAddress2.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtStreet.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtPostalCode.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtPhone.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtEMail.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtIDCardPassport.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtCity.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtInsuranceNumber.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboNationality.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtDateOfBirth.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboMaritalStatus.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtBirthPlace.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtChildren.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboNativeCountry.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				// The license fields from here on are gated by m_iTbLicenseSaved. They are the
				// same eight tests found in CheckForLicenseChanges and CheckForTBLicenseChanges.
				if(cboLicenseType.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtNumber.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtValidityDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtExpiryDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtLicenseComments.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboState.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtAuthority.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				// Only 0 or 1 can be returned from this point; -1 comes only from the catch block.
				return m_iChangesMade;
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckForChanges", "UIDriverDetails");
				// Returning -1 after the message lets a caller tell a failed check apart from a
				// result of "no changes".
				return (-1);
			}// end of catch
		}// end of CheckForChanges method


		/// <summary>
		/// Checks to see if any changes have been made to the licensing fields
		/// </summary>
		/// <returns>status</returns>
		public int CheckForLicenseChanges()
		{
			// The body is identical to CheckForTBLicenseChanges: eight emptiness tests on the
			// license tab, active only while m_iTbLicenseSaved is 0.
			try
			{
				Logger.GetInstance().Log("Checking for changes in the fields", "CheckForLicenseChanges", "UIDriverDetails");
				// Clearing the shared flag here discards any result left by an earlier check.
				m_iChangesMade = 0;
				
				if(cboLicenseType.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtNumber.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtValidityDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtExpiryDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtLicenseComments.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboState.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtAuthority.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				return m_iChangesMade;
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckForLicenseChanges", "UIDriverDetails");
				return (-1);
			}// end of catch
		}// end of CheckForLicenseChanges method


		/// <summary>
		/// Displays the details when user clicks on a row in the datagrid
		/// </summary>
		/// <param name="sender">Sender</param> 
		/// <param name="e">Event</param> 
		private void DbgrdLicenseClicked(object sender, System.EventArgs e)
		{
			try
			{
                //this if condition added beacuse to remove runtime error
                if(m_dsFillLicense.Tables.Count > 0)
                {
                    // CurrentRowIndex must lie in the range 0 to the row count minus 1 of
                    // KT_DRIVER_LICENCE. With three rows, only 0, 1 and 2 pass; -1, meaning no
                    // current row, is ignored.
                    if(dbgrdLicense.CurrentRowIndex <= (m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].Rows.Count-1)
                        && dbgrdLicense.CurrentRowIndex >= 0)
                    {
                        Logger.GetInstance().Log("Item clicked in the License grid", "DbgrdLicenseClicked", "UIDriverDetails");
                        // The license number cell is found by the table column's ordinal, so this
                        // read is correct only while the grid shows the columns in the same order
                        // as the table.
                        dCol = m_dsFillLicense.Tables["KT_DRIVER_LICENCE"].Columns["LicenseNumber"];
                        // If no LicenseNumber column exists, the click is ignored silently and
                        // m_iLicenseCurIndex keeps its previous value.
                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            string strLicenseNumber = dbgrdLicense[dbgrdLicense.CurrentRowIndex, System.Convert.ToInt32(dColIndex)].ToString();
                            // Type and state are read from the fixed grid columns 4 and 6, unlike
                            // the number, so adding or reordering columns moves them without any
                            // error.
                            string strLicenseType = dbgrdLicense[dbgrdLicense.CurrentRowIndex, 4].ToString();
                            string strState = dbgrdLicense[dbgrdLicense.CurrentRowIndex, 6].ToString();
                            // The three cell values are passed to GetLicenseOriginalRowId, and its
                            // result becomes the current license index that the rest of the form
                            // works with.
                            m_iLicenseCurIndex = GetLicenseOriginalRowId(strLicenseNumber, strLicenseType, strState);
                            LicenseNumber = strLicenseNumber;
                        }
                    }
                }
       
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "DbgrdLicenseClicked", "UIDriverDetails");
			}// end of catch
		}// end of dbgrdLicenseClicked method


		/// <summary>
		/// Checks to see if any changes have been made to the Personnel tab fields
		/// </summary> 
		/// <returns></returns> 
		public int CheckForTBPersonnelChanges()
		{
			try
			{
				Logger.GetInstance().Log("Checking for Personnel Tab changes", "CheckForTBPersonnelChanges", "UIDriverDetails");
				// This checks only the fifteen personnel tab fields, each counted when non-empty
				// while m_iTbPersonnelSaved is 0; the shared flag is cleared first.
				m_iChangesMade = 0;
				if(txtAddress1.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}

				if(txtAddress2.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}

				if(txtStreet.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}

				if(txtPostalCode.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}

				if(txtPhone.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtEMail.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtIDCardPassport.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtCity.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtInsuranceNumber.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboNationality.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtDateOfBirth.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboMaritalStatus.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtBirthPlace.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtChildren.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboNativeCountry.Text != "" && m_iTbPersonnelSaved == 0)
				{
					m_iChangesMade = 1;
				}
				return m_iChangesMade;
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckForTBPersonnelChanges", "UIDriverDetails");
				return (-1);
			}// end of catch
		}// end of CheckForTBPersonnelChanges method


		/// <summary>
		/// Checks to see if any changes have been made to the License tab fields
		/// </summary> 
		/// <returns></returns> 
		public int CheckForTBLicenseChanges()
		{
			try
			{
				Logger.GetInstance().Log("Checking for License Tab changes", "CheckForTBLicenseChanges", "UIDriverDetails");
				// The eight license tab fields are tested here, each counted when non-empty while
				// m_iTbLicenseSaved is 0.
				m_iChangesMade = 0;
				
				if(cboLicenseType.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtNumber.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtValidityDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtExpiryDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtLicenseComments.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(cboState.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtDate.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				
				if(txtAuthority.Text != "" && m_iTbLicenseSaved == 0)
				{
					m_iChangesMade = 1;
				}
				return m_iChangesMade;
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckForTBLicenseChanges", "UIDriverDetails");
				return (-1);
			}// end of catch
		}// end of CheckForTBLicenseChanges method


		/// <summary>
		/// Checks to see if any data has been modified and needs saving. If the General screen data has been modified
		/// m_iChangesMade is set to 1.
		/// </summary> 
		/// <returns>status</returns> 
		private int CheckIfModifyDone()
		{
			// Compares every tab against the m_str snapshot fields, plus the preferred language
			// and the check boxes. Most tests trim only the control text. Where the snapshot is
			// also trimmed, a null snapshot throws and the method returns -1. Where it is not
			// trimmed, a null snapshot never equals the text, so it counts as a change.
			try
			{
				Logger.GetInstance().Log("Checking if any modifications have been made", "CheckIfModifyDone", "UIDriverDetails");
				m_iChangesMade = 0;
				// The driver code is compared with no trimming on either side, so "AB1 " against a
				// stored "AB1" counts as a change.
				if(m_strDriverCode != txtDriverCode.Text)
				{
					m_iChangesMade = 1;
				}
				
				// The combo boxes are compared with both sides trimmed, so padding in either the
				// stored value or the displayed text is ignored.
				if(m_strTitle.Trim() != cboTitle.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strSurname != txtSurname.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strForename != txtForename.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strMaidenName != txtMaidenName.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strAssignedSite.Trim() != cboAssignedSite.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strAssignedVehicle.Trim() != cboAssignedVehicle.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strHiringDate != txtHiringDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strTransportType.Trim() != cboTransportType.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strLeavingDate != txtLeavingDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strComments != txtComments.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strAddress1 != txtAddress1.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strAddress2 != txtAddress2.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strStreet != txtStreet.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strPostalCode != txtPostalCode.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strPhone != txtPhone.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strEMail != txtEMail.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strIDCardPassport != txtIDCardPassport.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strCity != txtCity.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strInsuranceNumber != txtInsuranceNumber.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNationality.Trim() != cboNationality.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strDateOfBirth != txtDateOfBirth.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strMaritalStatus.Trim() != cboMaritalStatus.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strBirthPlace != txtBirthPlace.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNoOfChildren != txtChildren.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNativeCountry.Trim() != cboNativeCountry.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strLicenseType.Trim() != cboLicenseType.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNumber != txtNumber.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strValidityDate != txtValidityDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strExpiryDate != txtExpiryDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strLicenseComments != txtLicenseComments.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strState.Trim() != cboState.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strDate != txtDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strAuthority != txtAuthority.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				// When no language is selected, SelectedValue is null and the test is skipped
				// entirely, so clearing the selection never counts as a change.
				if(cboPreferedLng.SelectedValue != null && m_strPreferedLng != cboPreferedLng.SelectedValue.ToString())
				{
					m_iChangesMade = 1;
				}
				// Convert.ToInt32 turns the check state into 1 or 0, and its string form is
				// compared with the stored value. For example, a stored "1" with the box unchecked
				// gives "0" and counts as a change.
				if(m_strDownloadMassMemory != (Convert.ToInt32(chkDownloadMassMemory.Checked)).ToString())
				{
					m_iChangesMade = 1;
				}
				
				// The night worker check box is compared only while it is visible; when it is
				// hidden, its state never counts as a change.
				if(chkNightWorker.Visible == true)
				{
					if(m_strNightWorker != (Convert.ToInt32(chkNightWorker.Checked)).ToString())
					{
						m_iChangesMade = 1;
					}
				}

				return m_iChangesMade;
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckIfModifyDone", "UIDriverDetails");
				return (-1);
			}// end of catch
		}// end of CheckIfModifyDone method


		/// <summary>
		/// Checks to see if any data has been modified and needs saving. If the license screen data has been modified
		/// m_iChangesMade is set to 1.
		/// </summary> 
		/// <returns>status</returns> 
		private int CheckIfTBLicenseModifyDone()
		{
			try
			{
				Logger.GetInstance().Log("Checking if any modifications have been made to the License tab", "CheckIfTBLicenseModifyDone", "UIDriverDetails");
				// Only the eight license tab snapshots are compared here, using the same trimming
				// rules as the matching tests in CheckIfModifyDone.
				m_iChangesMade = 0;
				if(m_strLicenseType.Trim() != cboLicenseType.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNumber != txtNumber.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strValidityDate != txtValidityDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strExpiryDate != txtExpiryDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strLicenseComments != txtLicenseComments.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strState.Trim() != cboState.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strDate != txtDate.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strAuthority != txtAuthority.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				return m_iChangesMade;
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckIfTBLicenseModifyDone", "UIDriverDetails");
				return (-1);
			}// end of catch
		}//end of CheckIfTBLicenseModifyDone method


		/// <summary>
		/// Checks to see if any data has been modified and needs saving. If the personnel screen data has been modified
		/// m_iChangesMade is set to 1.
		/// </summary> 
		/// <returns>status</returns> 
		private int CheckIfTBPersonnelModifyDone()
		{
			try
			{
				Logger.GetInstance().Log("Checking if any modifications have been made to the Personnel tab", "CheckIfTBPersonnelModifyDone", "UIDriverDetails");
				// Only the fifteen personnel tab snapshots are compared here, using the same
				// trimming rules as the matching tests in CheckIfModifyDone.
				m_iChangesMade = 0;
				if(m_strAddress1 != txtAddress1.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strAddress2 != txtAddress2.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strStreet != txtStreet.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strPostalCode != txtPostalCode.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strPhone != txtPhone.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strEMail != txtEMail.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strIDCardPassport != txtIDCardPassport.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strCity != txtCity.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strInsuranceNumber != txtInsuranceNumber.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNationality.Trim() != cboNationality.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strDateOfBirth != txtDateOfBirth.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strMaritalStatus.Trim() != cboMaritalStatus.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strBirthPlace != txtBirthPlace.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNoOfChildren != txtChildren.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				
				if(m_strNativeCountry.Trim() != cboNativeCountry.Text.Trim())
				{
					m_iChangesMade = 1;
				}
				return m_iChangesMade;
			}// end of try
			catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, "CheckIfTBPersonnelModifyDone", "UIDriverDetails");
				return (-1);
			}// end of catch
		}//end of CheckIfTBPersonnelModifyDone method
		#endregion
    }
}
