/*
 * Records the values shown on the driver form's general, personal and licence fields in member
 * strings, or resets those strings to blank defaults for a new driver, and in both cases clears
 * m_bDirty. InitForModifyGeneralChanges reads each text box and combo box text trimmed, and turns
 * check boxes into "1" or "0". InitForAddChanges writes empty strings except for the hiring date,
 * which gets today's date, and the mass-memory flag, which gets "0". Both methods log on entry. If
 * a step throws, they show a localized error box and log the message instead of rethrowing.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Interface;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This class represents the driver details user interface
    /// </summary>

    public partial class UIDriverDetails
    {
        /// <summary>
        /// Copies the current contents of the form's controls into the m_str fields, so the fields
        /// match what the user sees, then clears m_bDirty.
        /// </summary>
        private void InitForModifyGeneralChanges()
        {
            try
            {
                Logger.GetInstance().Log( "Initialising for modification in general tab", "InitForModifyGeneralChanges", "UIDriverDetails");
                m_strDriverCode = txtDriverCode.Text.Trim();
                m_strTitle = cboTitle.Text.Trim();		
                m_strSurname = txtSurname.Text.Trim();
                m_strForename = txtForename.Text.Trim();
                m_strMaidenName = txtMaidenName.Text.Trim();
                m_strAssignedSite = cboAssignedSite.Text.Trim();
                // m_strAssignSite receives the same trimmed site text as m_strAssignedSite, so
                // both fields start out equal.
                m_strAssignSite=cboAssignedSite.Text.Trim();
                m_strAssignedVehicle = cboAssignedVehicle.Text.Trim();
                m_strHiringDate = txtHiringDate.Text.Trim();
                m_strLeavingDate = txtLeavingDate.Text.Trim();
                m_strTransportType = cboTransportType.Text.Trim();
                // With no language selected SelectedValue is null, and the snapshot holds an
                // empty string as for a new driver.
                m_strPreferedLng = cboPreferedLng.SelectedValue == null ? "" : cboPreferedLng.SelectedValue.ToString();
                // Convert.ToInt32 on a bool gives 1 or 0, so a ticked box is stored as "1" and a
                // clear one as "0".
                m_strDownloadMassMemory = Convert.ToInt32(chkDownloadMassMemory.Checked).ToString();
                // When the night-worker box is hidden, m_strNightWorker is not touched and keeps
                // whatever it held before, for example the empty string written by
                // InitForAddChanges.
                if(chkNightWorker.Visible)                   
                    m_strNightWorker = Convert.ToInt32(chkNightWorker.Checked).ToString();
                m_strComments = txtComments.Text.Trim();

                m_strAddress1 = txtAddress1.Text.Trim();
                m_strAddress2 = txtAddress2.Text.Trim();
                m_strStreet = txtStreet.Text.Trim();
                m_strPostalCode = txtPostalCode.Text.Trim();
                m_strPhone = txtPhone.Text.Trim();
                m_strEMail = txtEMail.Text.Trim();
                m_strIDCardPassport = txtIDCardPassport.Text.Trim();
                m_strCity = txtCity.Text.Trim();
                m_strInsuranceNumber = txtInsuranceNumber.Text.Trim();
                m_strNationality = cboNationality.Text.Trim();
                m_strDateOfBirth = txtDateOfBirth.Text.Trim();
                m_strMaritalStatus = cboMaritalStatus.Text.Trim();
                m_strBirthPlace = txtBirthPlace.Text.Trim();
                m_strNoOfChildren = txtChildren.Text.Trim();
                m_strNativeCountry = cboNativeCountry.Text.Trim();

                m_strLicenseType = cboLicenseType.Text.Trim();
                m_strNumber = txtNumber.Text.Trim();
                m_strValidityDate = txtValidityDate.Text.Trim();
                m_strExpiryDate = txtExpiryDate.Text.Trim();
                m_strLicenseComments = txtLicenseComments.Text.Trim();
                m_strState = cboState.Text.Trim();
                m_strDate = txtDate.Text.Trim();
                m_strAuthority = txtAuthority.Text.Trim();
                // m_bDirty is reached only after every field has been copied, so an exception in
                // any earlier line leaves the flag as it was while the fields already copied keep
                // their new values.
                m_bDirty=false;
            }
            catch(Exception ex)
            {
                // Both message and title come from the resources for the current culture. The
                // exception is then logged and swallowed, so the caller carries on as if the call
                // had returned normally.
                MessageBox.Show( ResourceHandler.GetValue( "DriverDetails.CommonError" ,Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error );
                Logger.GetInstance().Log("Error : " + ex.Message, "InitForModifyGeneralChanges", "UIDriverDetails");
            }
        }
        /// <summary>
        /// This Function resets the stored values when the user adds a new driver
        /// </summary>
        private void InitForAddChanges()
        {
            try
            {
                Logger.GetInstance().Log( "Initialising for modification in general tab", "InitForAddChanges", "UIDriverDetails");
                m_strDriverCode = "";
                m_strTitle = "";		
                m_strSurname = "";
                m_strForename = "";
                m_strMaidenName = "";
                m_strAssignedSite = "";
                m_strAssignSite="";
                m_strAssignedVehicle = "";
                // Unlike the other fields, the hiring date starts as today's date, formatted by
                // CommonFunctions.DateToString, rather than as an empty string.
                m_strHiringDate = CommonFunctions.DateToString(DateTime.Now);
                m_strLeavingDate = "";
                m_strTransportType = "" ;
                m_strComments = "" ;
                m_strAddress1 = "";
                m_strAddress2 = "";
                m_strStreet = "";
                m_strPostalCode = "";
                m_strPhone = "";
                m_strEMail = "";
                m_strIDCardPassport = "";
                m_strCity = "";
                m_strInsuranceNumber = "";
                m_strNationality = "";
                m_strDateOfBirth = "";
                m_strMaritalStatus = "";
                m_strBirthPlace = "";
                m_strNoOfChildren = "";
                m_strNativeCountry = "";
                m_strLicenseType = "";
                m_strNumber = "";
                m_strValidityDate = "";
                m_strExpiryDate = "";
                m_strLicenseComments = "";
                m_strState = "";
                m_strDate = "";
                m_strAuthority = "";
                m_strPreferedLng = "";
                // "0" matches what InitForModifyGeneralChanges stores for an unticked box, while
                // m_strNightWorker below starts as an empty string instead.
                m_strDownloadMassMemory = "0";
                m_strNightWorker = "";
                // Cleared last, as in InitForModifyGeneralChanges, so the reset values count as
                // the unchanged starting point.
                m_bDirty=false;
            }
            catch(Exception ex)
            {
                // On failure the error is shown and logged but not rethrown, and the fields reset
                // before the exception keep their blank values.
                MessageBox.Show( ResourceHandler.GetValue( "DriverDetails.CommonError" ,Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error );
                Logger.GetInstance().Log("Error : " + ex.Message, "InitForAddChanges", "UIDriverDetails");
            }
        }
    }
}
