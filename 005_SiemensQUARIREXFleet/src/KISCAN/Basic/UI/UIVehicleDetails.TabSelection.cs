/*
 * Handles a tab change on the vehicle details form and uses it as the point where pending input is
 * checked and written. Leaving tab 0 while the general data is unsaved runs a chain of date,
 * mandatory-field, numeric-range, chart-date and duplicate checks, then fills m_VehicleVO and
 * inserts or updates the vehicle through m_VehDetailsBO. Coming back to tab 0 while the equipment
 * data is unsaved does the same for the equipment kind held in iEquipmentType: an analogue
 * tachograph, a DTCO or another kind. A failed check shows a localised message, usually forces the
 * tab back and focuses the offending control. Progress between calls lives in shared form state:
 * m_iTbGeneralSaved, m_iTbEquipmentSaved, m_iSaveNow, blnTimeStampError and the operation string
 * in appWindow.Globals.CurrentOperation. Once both parts are saved the form is disabled and the
 * operation moves to a post-save state, while conflict return codes reload the vehicle list and
 * show a surviving record.
 */
using System;
using System.Data;
using System.Resources;
using System.Security;
using System.Windows.Forms;
using System.Globalization;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using AxSVDOTachoSmartCardLib;
using System.Runtime.CompilerServices;
using Crystal = CrystalDecisions.Shared;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIVehicleDetails.
	/// </summary>
	public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
        /// <summary>
        /// Runs on every change of tbcVehGeneral's selected index, including changes this method
        /// causes itself when it assigns SelectedIndex to send the user back to a tab, because
        /// WinForms raises SelectedIndexChanged for programmatic changes too. The validate-and-save
        /// work happens only when m_bSaveonTabChange is set, no send-back is pending and the
        /// operation is not "DoubleClick"; otherwise the send-back marker is reset. After the work,
        /// and unless a branch returned early, the site's vehicle list is reloaded and, if
        /// blnTimeStampError is set, the form falls back to a stored record. Exceptions from the
        /// body are logged, reported and send the user back to the general tab.
        /// </summary>
        private void TbcVehGeneralSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Holds the cursor shown before the wait cursor; it is put back only when the inner
            // try block runs to its end, so returns and exceptions skip the restore.
            Cursor lOldCursor;
            // Equipment kind code used to choose the equipment save branch and passed to
            // SaveTBEquipment and UpdateTBEquipment: 0 for a DTCO, 1 for a tachograph, 2 for
            // anything else. The initial 0 is overwritten before it is read.
            int iEquipmentType = 0;
            // Receives whichever exception is caught so that its Message can be written to the
            // log.
            Exception eError;

            try
            {
                lOldCursor = Cursor.Current;
                // The wait cursor stays up across the validation, the database calls and the
                // message boxes that follow.
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // The name tests below uppercase with the invariant culture, so "dtco", "Dtco"
                    // and "DTCO" all select type 0; the -1 seed is replaced in every branch of the
                    // if chain.
                    iEquipmentType = -1;

                    if (m_strEquipName.ToUpper(CultureInfo.InvariantCulture) == "DTCO")
                    {
                        iEquipmentType = 0;
                        // For a DTCO the end date of the equipment row at m_iSelIndex is kept in
                        // m_strEndDate. The DTCO save path later copies it into m_strPrevEndDate
                        // to tell whether an end date is being entered for the first time.
                        // m_iSelIndex must be a valid row of KT_EQUIPMENT_MASTER, otherwise the
                        // lookup throws and the inner catch handles it.
                        m_strEndDate = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_iSelIndex]["KF_END_DATE"].ToString();
                    }
                    else if (m_strEquipName.ToUpper(CultureInfo.InvariantCulture) == "TACHOGRAPH")
                    {
                        // Type 1 keeps a tachograph out of both the DTCO branch and the type 2
                        // branch; the analogue save path itself is chosen from the equipment combo
                        // and passes this 1 on to the business layer.
                        iEquipmentType = 1;
                    }
                    else
                    {
                        // Every other equipment name, including an empty one, becomes type 2; the
                        // type 2 save branch additionally requires a non-blank equipment combo.
                        iEquipmentType = 2;
                    }

                    // Records the assigned-site text as the user left it; the site-deleted path
                    // later overwrites both this field and the combo with the cboSite text.
                    m_strAssignSite = cboAssignedSite.Text;
                    eError = new Exception();

                    // iRetVal collects the status code of each business-layer call, where 0 means
                    // success throughout. strChartDate is filled by CheckPurDisposalDate through
                    // its ref parameter and replaces %s in the chart-date messages.
                    int iRetVal = 0;
                    string strChartDate = null;

                    Logger.GetInstance().Log("The tab index changed for vehicle general tab control", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                    // Called on every tab change before any check reads the controls, whether or
                    // not the validate-and-save block runs.
                    MakeTextForSaving();

                    // In Modify, when both modification flags left by an earlier pass are 1, the
                    // current screen values are stored first. The flags themselves are recomputed
                    // only inside the Modify save branches further down.
                    if (appWindow.Globals.CurrentOperation == "Modify" && CheckIfModifyDone1 == 1 && CheckIfModifyEquipDone1 == 1)
                        SaveScreenValues();

                    // Guard for the whole validate-and-save block. Each check that sends the user
                    // back calls SetSendToOriginal and then assigns SelectedIndex, which raises
                    // this event again; the m_iSendToOriginalTab test decides whether that nested
                    // call repeats the work. Whenever this guard fails, the else branch near the
                    // end resets the marker to DONOT_SEND, so the following tab change is judged
                    // afresh. With the operation at "DoubleClick" nothing here runs.
                    if ((m_bSaveonTabChange == true) && (m_iSendToOriginalTab == (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND) && appWindow.Globals.CurrentOperation != "DoubleClick")
                    {
                        // General branch: the general data has not been saved yet and the user
                        // moved off tab 0. Each failure below shows a message, clears m_iSaveNow,
                        // calls SetSendToOriginal(0) and puts the user back on tab 0 with focus on
                        // the field at fault.
                        if ((m_iTbGeneralSaved == 0) && (tbcVehGeneral.SelectedIndex != 0))
                        {
                            // The four date fields are checked for format first, and each failure
                            // returns at once, because the Convert.ToDateTime calls that follow
                            // would throw on text they cannot parse. A blank date is optional and
                            // skips its check.
                            if (txtRegistrationDate.Text.Trim() != "")
                                if (Validator.CheckDate(txtRegistrationDate.Text.Trim()) == false)
                                {
                                    // All four date-format failures share the DateFormat message;
                                    // only the focused control tells the user which date was
                                    // rejected.
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    // SetSendToOriginal runs before SelectedIndex is assigned, so
                                    // whatever state it sets is already in place when the
                                    // assignment raises this event again.
                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtRegistrationDate.Focus();
                                    m_iSaveNow = 0;
                                    // Returning here skips the save step and also the vehicle-list
                                    // reload at the end of the method.
                                    return;
                                }

                            if (txtDtLastOdoEntry.Text.Trim() != "")
                                if (Validator.CheckDate(txtDtLastOdoEntry.Text.Trim()) == false)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtDtLastOdoEntry.Focus();
                                    m_iSaveNow = 0;
                                    return;
                                }

                            if (txtPurchaseDate.Text.Trim() != "")
                                if (Validator.CheckDate(txtPurchaseDate.Text.Trim()) == false)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtPurchaseDate.Focus();
                                    m_iSaveNow = 0;
                                    return;
                                }

                            if (txtDisposalDate.Text.Trim() != "")
                                if (Validator.CheckDate(txtDisposalDate.Text.Trim()) == false)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtDisposalDate.Focus();
                                    m_iSaveNow = 0;
                                    return;
                                }

                            // Blank fields leave these at the default DateTime, midnight on 1
                            // January of year 1. Of the four, only the purchase and disposal
                            // values are compared later, and that comparison runs only when both
                            // text boxes are filled.
                            DateTime tmpRegDate, tmpDtOfLstODOEntry, tmpPurchaseDate, tmpDisposalDate;

                            tmpRegDate = new DateTime();
                            tmpDtOfLstODOEntry = new DateTime();
                            tmpPurchaseDate = new DateTime();
                            tmpDisposalDate = new DateTime();

                            // Parsing relies on Validator.CheckDate having accepted the text.
                            // Convert.ToDateTime uses the current culture, and an exception here
                            // is handled by the inner catch.
                            if (txtRegistrationDate.Text.Trim() != "")
                                tmpRegDate = Convert.ToDateTime(txtRegistrationDate.Text);

                            if (txtDtLastOdoEntry.Text.Trim() != "")
                                tmpDtOfLstODOEntry = Convert.ToDateTime(txtDtLastOdoEntry.Text);

                            if (txtPurchaseDate.Text.Trim() != "")
                                tmpPurchaseDate = Convert.ToDateTime(txtPurchaseDate.Text);

                            if (txtDisposalDate.Text.Trim() != "")
                                tmpDisposalDate = Convert.ToDateTime(txtDisposalDate.Text);

                            // Validation chain in which the first failing condition wins, so
                            // problems are reported one at a time in this order: registration
                            // number, assigned site, transport type, odometer date and value,
                            // purchase against disposal, the numeric fields, the registration and
                            // purchase dates, the chart dates and finally duplicates. These
                            // branches do not return; control falls through to the save test,
                            // which is skipped because m_iSaveNow is 0, and the vehicle list is
                            // still reloaded at the end.
                            if (txtRegistrationNo.Text.Trim() == "")
                            {
                                m_iSaveNow = 0;
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.RegistrationNoMandatory", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtRegistrationNo.Focus();
                            }
                            else if (cboAssignedSite.Text.Trim() == "")
                            {
                                m_iSaveNow = 0;
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.AssignedSiteMandatory", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                cboAssignedSite.Focus();
                            }
                            else if (cboTransportType.Text.Trim() == "")
                            {
                                m_iSaveNow = 0;
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.TransportTypeMandatory", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                cboTransportType.Focus();
                            }
                            else if ((txtDtLastOdoEntry.Text.Trim() != "") && (CommonFunctions.StringToDate(txtDtLastOdoEntry.Text.Trim()) > m_dtCurrentDate))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.LastOdoDateMorethanCurDate", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtDtLastOdoEntry.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtLastOdoEntry.Text.Trim() != "") && (Validator.CheckNumeric(txtLastOdoEntry.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValue", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtLastOdoEntry.Focus();
                                m_iSaveNow = 0;
                            }
                            else if (txtPurchaseDate.Text.Trim() != "" && txtDisposalDate.Text.Trim() != "" && tmpPurchaseDate > tmpDisposalDate)
                            {
                                m_iSaveNow = 0;
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.PurDateGreaterThanDisposalDate", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtDisposalDate.Focus();
                            }
                            else if ((txtHarshBreakBorder.Text.Trim() != "") && (Validator.CheckNumeric(txtHarshBreakBorder.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueHarshBrk", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtHarshBreakBorder.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtTargetCons.Text.Trim() != "") && (Validator.CheckNumericSystemSettings(txtTargetCons.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueTargetCons", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtTargetCons.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtTargetCons.Text.Trim() != "") && ((Convert.ToDouble(txtTargetCons.Text.Trim()) < 0.0) || (Convert.ToDouble(txtTargetCons.Text.Trim()) > 99.99)))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.InvalidNumberDecimal", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtTargetCons.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtFreightCap.Text.Trim() != "") && (Validator.CheckNumeric(txtFreightCap.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueFreightcap", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtFreightCap.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtFreightCap.Text.Trim() != "") && ((Convert.ToDouble(txtFreightCap.Text.Trim()) < 0.0) || (Convert.ToDouble(txtFreightCap.Text.Trim()) > 999.0)))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.InvalidNumberInt", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtFreightCap.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtNetLoad.Text.Trim() != "") && (Validator.CheckNumericSystemSettings(txtNetLoad.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueNetLoad", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtNetLoad.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtNetLoad.Text.Trim() != "") && ((Convert.ToDouble(txtNetLoad.Text.Trim()) < 0.0) || (Convert.ToDouble(txtNetLoad.Text.Trim()) > 999.9)))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.InvalidNumberWeight", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtNetLoad.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtMaxWeight.Text.Trim() != "") && (Validator.CheckNumericSystemSettings(txtMaxWeight.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueMaxWeight", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtMaxWeight.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtMaxWeight.Text.Trim() != "") && ((Convert.ToDouble(txtMaxWeight.Text.Trim()) < 0.0) || (Convert.ToDouble(txtMaxWeight.Text.Trim()) > 999.9)))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.InvalidNumberWeight", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtMaxWeight.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtGreenBandMin.Text.Trim() != "") && (Validator.CheckNumeric(txtGreenBandMin.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueGreenBandMin", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtGreenBandMin.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtGreenBandMax.Text.Trim() != "") && (Validator.CheckNumeric(txtGreenBandMax.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueGreenBandMax", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtGreenBandMax.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtGreenBandMin.Text.Trim() != "") && (txtGreenBandMax.Text.Trim() != "") && (Convert.ToInt32(txtGreenBandMin.Text.Trim()) > Convert.ToInt32(txtGreenBandMax.Text.Trim())))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.GreenBandErr", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtGreenBandMax.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtIdleRangeMin.Text.Trim() != "") && (Validator.CheckNumeric(txtIdleRangeMin.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueIdleRangeMin", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtIdleRangeMin.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtIdleRangeMax.Text.Trim() != "") && (Validator.CheckNumeric(txtIdleRangeMax.Text.Trim()) == false))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NumericValueIdleRangeMax", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtIdleRangeMax.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtIdleRangeMin.Text.Trim() != "") && (txtIdleRangeMax.Text.Trim() != "") && (Convert.ToInt32(txtIdleRangeMin.Text.Trim()) > Convert.ToInt32(txtIdleRangeMax.Text.Trim())))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.IdleRangeErr", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtIdleRangeMax.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtRegistrationDate.Text.Trim() != "") && (CommonFunctions.StringToDate(txtRegistrationDate.Text.Trim()) > m_dtCurrentDate))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.RegDateMoreThanCurDate", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtRegistrationDate.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtPurchaseDate.Text.Trim() != "") && (CommonFunctions.StringToDate(txtPurchaseDate.Text.Trim()) > m_dtCurrentDate))
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.PurDateGreaterThanCurrDate", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtPurchaseDate.Focus();
                                m_iSaveNow = 0;
                            }
                            else if (this.CheckPurDisposalDate(ref strChartDate) == 1)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.PurchaseDtChartDt", Globals.GetInstance().Culture).Replace("%s", strChartDate),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtPurchaseDate.Focus();
                                m_iSaveNow = 0;
                            }
                            else if (this.CheckPurDisposalDate(ref strChartDate) == 2)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DisposalDtChartDt", Globals.GetInstance().Culture).Replace("%s", strChartDate),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtDisposalDate.Focus();
                                m_iSaveNow = 0;
                            }
                            else if ((txtVehicleCode.Text.Trim() != "") && (m_iTbGeneralSaved == 0))
                            {
                                // Outside Modify, a duplicate vehicle code is reported first, then
                                // a duplicate registration.
                                if (m_VehDetailsBO.CheckDuplicateVehicleCode(txtVehicleCode.Text.Trim()) == 1 && txtVehicleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strVehCode.ToUpper(CultureInfo.InvariantCulture) && appWindow.Globals.CurrentOperation != "Modify")
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SameVehicleCode", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtVehicleCode.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (m_VehDetailsBO.CheckDuplicateVehicle(txtRegistrationNo.Text.Trim(), cboAssignedSite.Text.Trim()) == 1 && txtRegistrationNo.Text.Trim() != m_strRegNo && appWindow.Globals.CurrentOperation != "Modify")
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.sameRegNo", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName",  Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtRegistrationNo.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (m_VehDetailsBO.CheckDuplicateVehicleCode(txtVehicleCode.Text.Trim()) == 1 && txtVehicleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strVehCode.ToUpper(CultureInfo.InvariantCulture))
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SameVehicleCode", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtVehicleCode.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if (m_VehDetailsBO.CheckDuplicateVehicle(txtRegistrationNo.Text.Trim(), cboAssignedSite.Text.Trim()) == 1 && txtRegistrationNo.Text.Trim() != m_strRegNo)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.sameRegNo", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 0;
                                    txtRegistrationNo.Focus();
                                    m_iSaveNow = 0;
                                }
                                else
                                {
                                    // All checks passed, so the save step below may proceed.
                                    m_iSaveNow = 1;
                                }
                            }
                            else if ((m_VehDetailsBO.CheckDuplicateVehicle(txtRegistrationNo.Text.Trim(), cboAssignedSite.Text.Trim()) == 1) && (txtVehicleCode.Text.Trim() == "") && (txtRegistrationNo.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strRegNo) && appWindow.Globals.CurrentOperation != "Modify")
                            {
                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.sameRegNo", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);

                                SetSendToOriginal(0);
                                tbcVehGeneral.SelectedIndex = 0;
                                txtRegistrationNo.Focus();
                                m_iSaveNow = 0;
                            }
                            else
                            {
                                // Reached when the vehicle code is blank and no registration
                                // duplicate was reported, so the save may proceed.
                                m_iSaveNow = 1;
                            }

                            // Save step for the general tab. The vehicle code comes from the
                            // "kf_veh_code" sequence in Add, or from the record held in
                            // appWindow.Globals in Modify and AddNewEquipment; any other operation
                            // leaves m_VehicleVO.VehicleCode as it was.
                            if ((m_iSaveNow == 1) && (m_iTbGeneralSaved == 0))
                            {
                                if (appWindow.Globals.CurrentOperation == "Add")
                                {
                                    // Add draws the next number of the "kf_veh_code" sequence
                                    // through DBGlobals.GetNextValue and stores it as the vehicle
                                    // code string.
                                    DBGlobals dbGlobal = new DBGlobals();
                                    int iVehCode = 0;
                                    int iRetval = dbGlobal.GetNextValue("kf_veh_code", ref iVehCode);
                                    m_VehicleVO.VehicleCode = Convert.ToString(iVehCode);
                                }
                                else if ((appWindow.Globals.CurrentOperation == "Modify" || appWindow.Globals.CurrentOperation == "AddNewEquipment"))
                                {
                                    // Modify and AddNewEquipment reuse the code of the record
                                    // already shown, held in appWindow.Globals.VehicleCode.
                                    m_VehicleVO.VehicleCode = appWindow.Globals.VehicleCode;
                                }

                                // The registration the record had when it was loaded is sent along
                                // as RegistrationNumber_Old, whatever the user typed since.
                                m_VehicleVO.RegistrationNumber_Old = m_strRegNo;

                                // Each optional field is copied only when non-blank, so a cleared
                                // text box leaves whatever value m_VehicleVO already held rather
                                // than blanking it. The registration number is stored uppercased
                                // with the invariant culture.
                                if (txtRegistrationNo.Text.Trim() != "")
                                    m_VehicleVO.RegistrationNumber = txtRegistrationNo.Text.ToUpper(CultureInfo.InvariantCulture).Trim();

                                if (txtVehicleCode.Text.Trim() != "")
                                    m_VehicleVO.VehicleIDNo = txtVehicleCode.Text.Trim();

                                // The account id always comes from Globals, not from the screen.
                                m_VehicleVO.AccountID = Globals.AccountId;

                                if (txtRegistrationDate.Text.Trim() != "")
                                    m_VehicleVO.RegistrationDate = txtRegistrationDate.Text.Trim();

                                if (txtMake.Text.Trim() != "")
                                    m_VehicleVO.Make = txtMake.Text.Trim();

                                if (txtModel.Text.Trim() != "")
                                    m_VehicleVO.Model = txtModel.Text.Trim();

                                if (txtVIN.Text.Trim() != "")
                                    m_VehicleVO.VIN = txtVIN.Text.Trim();

                                if (txtLastOdoEntry.Text.Trim() != "")
                                    m_VehicleVO.LastODOEntry = txtLastOdoEntry.Text.Trim();

                                if (txtDtLastOdoEntry.Text.Trim() != "")
                                    m_VehicleVO.DateOfLastODOEntry = txtDtLastOdoEntry.Text.Trim();

                                // AssignedSite receives the site code that
                                // DBGlobals.GetSelectedSiteCode finds in dsSite for the combo
                                // selection, not the displayed name.
                                if (cboAssignedSite.Text.Trim() != "")
                                    m_VehicleVO.AssignedSite = DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite);

                                if (txtTyreSize.Text.Trim() != "")
                                    m_VehicleVO.TyreSize = txtTyreSize.Text.Trim();

                                if (txtPurchaseDate.Text.Trim() != "")
                                    m_VehicleVO.PurchaseDate = txtPurchaseDate.Text.Trim();

                                if (txtDisposalDate.Text.Trim() != "")
                                    m_VehicleVO.DisposalDate = txtDisposalDate.Text.Trim();

                                // The registration country comes from the combo's SelectedValue
                                // rather than its displayed text.
                                if (cboRegCountry.SelectedValue.ToString() != "")
                                    m_VehicleVO.RegCountry = cboRegCountry.SelectedValue.ToString();

                                if (txtHarshBreakBorder.Text.Trim() != "")
                                    m_VehicleVO.HarshBkBorder = txtHarshBreakBorder.Text.Trim();

                                if (txtFreightCap.Text.Trim() != "")
                                    m_VehicleVO.FreightCap = txtFreightCap.Text.Trim();

                                if (txtTargetCons.Text.Trim() != "")
                                    m_VehicleVO.TargetCons = txtTargetCons.Text.Trim();

                                if (txtNetLoad.Text.Trim() != "")
                                    m_VehicleVO.NetLoad = txtNetLoad.Text.Trim();

                                if (txtMaxWeight.Text.Trim() != "")
                                    m_VehicleVO.MaxWeight = txtMaxWeight.Text.Trim();

                                if (txtGreenBandMin.Text.Trim() != "")
                                    m_VehicleVO.GreenBandMin = txtGreenBandMin.Text.Trim();

                                if (txtGreenBandMax.Text.Trim() != "")
                                    m_VehicleVO.GreenBandMax = txtGreenBandMax.Text.Trim();

                                if (txtIdleRangeMin.Text.Trim() != "")
                                    m_VehicleVO.IdleRangeMin = txtIdleRangeMin.Text.Trim();

                                if (txtIdleRangeMax.Text.Trim() != "")
                                    m_VehicleVO.IdleRangeMax = txtIdleRangeMax.Text.Trim();

                                // RemoveQuotes runs once the text fields above have been copied
                                // into m_VehicleVO; free text set after this point, such as the
                                // comments, has its apostrophes doubled inline instead.
                                RemoveQuotes();

                                // The vehicle list for the assigned site is reloaded into
                                // dsVehicleDetails before the save, so the site-change lookup
                                // below reads current rows. A failure shows error -169 and is
                                // logged but does not stop the save.
                                iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                if (iRetVal != 0)
                                {
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-169, Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);
                                    Logger.GetInstance().Log("Could not get Vehicle List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                }


                                // In Modify and AddNewEquipment, a changed assigned site sets the
                                // global AssignedSiteChanged flag and copies kf_site_valid_from
                                // from row m_iCurRec of the freshly loaded list into
                                // SiteValidFrom. A missing column or an empty table leaves
                                // SiteValidFrom unchanged, and m_iCurRec must still be a valid row
                                // of the refreshed table. DataSet table lookup falls back to a
                                // case-insensitive match, so "kt_vehicle" and "KT_VEHICLE" reach
                                // the same table.
                                if ((Globals.GetInstance().CurrentOperation == "Modify" || appWindow.Globals.CurrentOperation == "AddNewEquipment"))
                                {
                                    if (CheckSiteChange() == true)
                                    {
                                        Globals.GetInstance().AssignedSiteChanged = true;
                                        dCol = dsVehicleDetails.Tables["kt_vehicle"].Columns["kf_site_valid_from"];
                                        if (dCol != null)
                                        {
                                            dColIndex = dCol.Ordinal;
                                            if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count == 0)
                                            {
                                            }
                                            else
                                                m_VehicleVO.SiteValidFrom = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                        }
                                    }
                                }

                                // The displayed text of the transport combo is the key into
                                // m_arrTransportType. The stored value then decides VehicleType,
                                // compared ignoring case: GOODS gives "1", PASSENGER "2" and
                                // OTHERS "3". Any other value leaves VehicleType as it was.
                                m_VehicleVO.TransportType = (string)m_arrTransportType[cboTransportType.Text];

                                if (m_VehicleVO.TransportType.ToUpper(CultureInfo.InvariantCulture) == "GOODS")
                                    m_VehicleVO.VehicleType = "1";
                                else if (m_VehicleVO.TransportType.ToUpper(CultureInfo.InvariantCulture) == "PASSENGER")
                                    m_VehicleVO.VehicleType = "2";
                                else if (m_VehicleVO.TransportType.ToUpper(CultureInfo.InvariantCulture) == "OTHERS")
                                    m_VehicleVO.VehicleType = "3";

                                // Comments are escaped by doubling single quotes, so "it's" is
                                // passed on as "it''s".
                                if (txtComments.Text.Trim() != "")
                                    m_VehicleVO.Comments = txtComments.Text.Trim().Replace("'", "''");

                                // Equipment data is collected together with the general data. When
                                // the equipment-type combo is visible, the tachograph fields are
                                // read from the screen through lookup tables keyed by displayed
                                // text. Otherwise a DTCO takes its profile and status settings
                                // from the screen, and any other kind is filled from the selected
                                // row of the equipment grid.
                                if (this.cboEquipmentType.Visible == true)
                                {
                                    this.m_VehicleVO.EquipmentType = (string)this.m_arrEquipmentType[this.cboEquipmentType.Text.Trim()];
                                    // The two-driver check box is stored as the strings "true" or
                                    // "false".
                                    if (this.chk2DriverTco.Checked == true)
                                        this.m_VehicleVO.DriverTachograph = "true";
                                    else
                                        this.m_VehicleVO.DriverTachograph = "false";
                                    // Tachograph type and used chart are looked up by the combo's
                                    // displayed text, so the value stored is the table's value for
                                    // that text.
                                    this.m_VehicleVO.TachographType = (string)this.m_arrTachographType[this.cboTachographType.Text.Trim()];
                                    this.m_VehicleVO.UsedTachographChart = (string)this.m_arrUsedTcoChart[this.cboUsedTcoChart.Text.Trim()];

                                    // A blank measuring range is saved as "0" instead of being
                                    // looked up.
                                    if (this.cboMeasuringRange.Text.Trim() == "")
                                        this.m_VehicleVO.MeasuringRange = "0";
                                    else
                                        this.m_VehicleVO.MeasuringRange = (string)this.m_arrMeasuringRange[this.cboMeasuringRange.Text.Trim()];

                                    // Consumption recording is "2" or "5" from the option buttons,
                                    // and "0" when neither is selected.
                                    if (this.opt2Litres.Checked == true)
                                        this.m_VehicleVO.ConsumptionRecording = "2";
                                    else if (this.opt5Liters.Checked == true)
                                        this.m_VehicleVO.ConsumptionRecording = "5";
                                    else
                                        this.m_VehicleVO.ConsumptionRecording = "0";

                                    if (this.txtEquipmentComments.Text.Trim() != "")
                                        this.m_VehicleVO.EquipmentComments = this.txtEquipmentComments.Text.Trim().Replace("'", "''");
                                }
                                else if (iEquipmentType == 0)
                                {
                                    // DTCO profile check boxes are stored as "1" for checked and
                                    // "0" for unchecked.
                                    if (this.chkRPMProfile.Checked == true)
                                        this.m_VehicleVO.RPMProfile = "1";
                                    else
                                        this.m_VehicleVO.RPMProfile = "0";

                                    if (this.chkSpdProfile.Checked == true)
                                        this.m_VehicleVO.SpeedProfile = "1";
                                    else
                                        this.m_VehicleVO.SpeedProfile = "0";

                                    // Each status slot has three modes: off stores "0" with the
                                    // literal text "null" as its value, fuel consumption stores
                                    // "1" with the fuel combo text, and free status stores "2"
                                    // with the typed text, apostrophes doubled. If none of the
                                    // three options is checked, the previous values stay in the
                                    // VO.
                                    if (this.optStatusOneOff.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusOne = "0";
                                        this.m_VehicleVO.StatusOneValue = "null";
                                    }
                                    else if (this.optFuelConsOne.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusOne = "1";
                                        this.m_VehicleVO.StatusOneValue = this.cboFuelConsOne.Text;
                                    }
                                    else if (this.optStatusOne.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusOne = "2";
                                        this.m_VehicleVO.StatusOneValue = this.txtStatusOne.Text.Replace("'", "''");
                                    }

                                    // The second status slot uses the same three-mode encoding.
                                    if (this.optStatusTwoOff.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusTwo = "0";
                                        this.m_VehicleVO.StatusTwoValue = "null";
                                    }
                                    else if (this.optFuelConsTwo.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusTwo = "1";
                                        this.m_VehicleVO.StatusTwoValue = this.cboFuelConsTwo.Text;
                                    }
                                    else if (this.optStatusTwo.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusTwo = "2";
                                        this.m_VehicleVO.StatusTwoValue = this.txtStatusTwo.Text.Replace("'", "''");
                                    }

                                    // Converting to a short date string and back through
                                    // StringToDate drops the time part, so the previous and new
                                    // start dates compare by day only. When the start-date box is
                                    // blank, the stored m_strStartDate is reused, so the DTCO
                                    // start stays as it was.
                                    m_VehicleVO.DTCOStartDate_Prev = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());

                                    if (this.txtDTCOStartDt.Text.Trim() != "")
                                        m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(txtDTCOStartDt.Text.Trim()).ToShortDateString());
                                    else
                                        m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());
                                }
                                else
                                {
                                    // Other equipment kinds take their values from the row
                                    // currently selected in dbgrdEquipment, but only when the
                                    // equipment history table has rows.
                                    if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count != 0)
                                    {
                                        int iSelRow = 0;
                                        iSelRow = this.dbgrdEquipment.CurrentRowIndex;
                                        FillFromDataset(iSelRow);
                                    }
                                }

                                // Add inserts the general data. On success the new timestamp is
                                // fetched, the general part is marked saved, the new code is
                                // published to appWindow.Globals and the general tab is disabled,
                                // leaving the equipment part still to be saved.
                                if (appWindow.Globals.CurrentOperation == "Add")
                                {
                                    iRetVal = m_VehDetailsBO.SaveTBGeneral(ref m_VehicleVO);

                                    if (iRetVal == 0)
                                    {
                                        FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                        m_iTbGeneralSaved = 1;

                                        appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                        DisableTBGeneral();
                                    }
                                    else if (iRetVal == -202)
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK, 
                                                        MessageBoxIcon.Asterisk);

                                        blnTimeStampError = true;

                                        Globals.GetInstance().CurrentOperation = "DoubleClick";
                                        SetButtons();

                                        iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                        if (iRetVal != 0)
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                            Logger.GetInstance().Log("Could not get Vehicle List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                        }
                                        else
                                            m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;

                                        if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                        {
                                            int j = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                            m_iCurRec = j;
                                        }

                                        // An empty list leaves m_iCurRec at -1: the form is
                                        // cleared, a UIVehicleList is built over the content
                                        // panels and the handler returns without the final reload.
                                        if (m_iCurRec < 0)
                                        {
                                            ClearAll();
                                            UIVehicleList objVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                            return;
                                        }
                                        else
                                        {
                                            Show(ref dsVehicleDetails, m_iCurRec);
                                            // This path reads the vehicle code from column
                                            // kf_veh_code, while the matching Modify and equipment
                                            // paths read it from column Reference.
                                            appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["kf_veh_code"].ToString();
                                            m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["kf_veh_code"].ToString();
                                        }
                                    }
                                    else
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-174, Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
                                }
                                else if (appWindow.Globals.CurrentOperation == "Modify")
                                {
                                    // In Modify the general modification flag is recomputed from
                                    // the screen, and the screen values are stored, before the
                                    // update is sent.
                                    if (CheckIfModifyDone() == 1)
                                        CheckIfModifyDone1 = 1;
                                    else
                                        CheckIfModifyDone1 = 0;

                                    SaveScreenValues();

                                    // Same site-change step as the one before the save, here
                                    // without the empty-table test, so m_iCurRec must point to a
                                    // row of the reloaded list.
                                    if (CheckSiteChange() == true)
                                    {
                                        Globals.GetInstance().AssignedSiteChanged = true;
                                        dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_site_valid_from"];
                                        if (dCol != null)
                                        {
                                            dColIndex = dCol.Ordinal;
                                            m_VehicleVO.SiteValidFrom = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                        }
                                    }

                                    // UpdateTBGeneral takes the VO by ref and returns 0 on success
                                    // or one of the codes tested below.
                                    iRetVal = m_VehDetailsBO.UpdateTBGeneral(ref m_VehicleVO);

                                    if (iRetVal == 0)
                                    {
                                        FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                        m_iTbGeneralSaved = 1;

                                        appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                        DisableTBGeneral();
                                        // The success message appears only when a modification
                                        // flag is set and both parts are saved. The block after it
                                        // disables the form and moves to "SaveOnModify" whenever
                                        // both parts are saved, with or without the message.
                                        if (CheckIfModifyDone1 == 1 || CheckIfModifyEquipDone1 == 1)
                                        {
                                            if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                            {
                                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk);
                                                DisableAll();
                                                appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                SetButtons();
                                            }
                                        }

                                        if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                        {
                                            DisableAll();
                                            appWindow.Globals.CurrentOperation = "SaveOnModify";
                                            SetButtons();
                                        }
                                    }
                                    else if (iRetVal == (int)KISEnums.General.Concurency_Constraint_delete) //-200
                                    {
                                        // Same recovery as the Add conflict path, with the
                                        // Conncurrency.delete message, and the vehicle code
                                        // afterwards read from the Reference column.
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK, 
                                                        MessageBoxIcon.Asterisk);

                                        blnTimeStampError = true;

                                        Globals.GetInstance().CurrentOperation = "DoubleClick";
                                        SetButtons();

                                        iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                        if (iRetVal != 0)
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                            Logger.GetInstance().Log("Could not get Vehicle List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                        }
                                        else
                                            m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;

                                        if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                        {
                                            int j = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                            m_iCurRec = j;
                                        }

                                        if (m_iCurRec < 0)
                                        {
                                            ClearAll();
                                            UIVehicleList objVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                            return;
                                        }
                                        else
                                        {
                                            Show(ref dsVehicleDetails, m_iCurRec);
                                            appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                        }
                                    }
                                    else if (iRetVal == (int)KISEnums.General.Concurency_Constraint) //-201								
                                    {
                                        // A plain conflict only sets blnTimeStampError; the reload
                                        // after the main block then shows the stored record again.
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK, 
                                                        MessageBoxIcon.Asterisk);

                                        blnTimeStampError = true;
                                    }
                                    else if (iRetVal == (int)KISEnums.Vehicle.SITE_DELETED) //-1001
                                    {
                                        // Site deleted: blnTimeStampError is cleared, the user
                                        // goes back to tab 0, the site combo is refilled from the
                                        // database and both the combo text and m_strAssignSite are
                                        // reset to the cboSite text. A null dataset or site code
                                        // from the refill shows error -151.
                                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SiteDeleted", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);

                                        blnTimeStampError = false;
                                        SetSendToOriginal(0);
                                        tbcVehGeneral.SelectedIndex = 0;
                                        m_strSiteCode = DBGlobals.FillSiteCombo(cboAssignedSite, ref dsSite);
                                        if (dsSite == null || m_strSiteCode == null)
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                        }
                                        cboAssignedSite.Text = cboSite.Text;
                                        m_strAssignSite = cboSite.Text;
                                    }
                                    else
                                    {
                                        // Any other update result shows error -177 and clears
                                        // blnTimeStampError.
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-177, Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
                                        blnTimeStampError = false;
                                    }
                                }
                            }
                        }
                        else if ((m_iTbEquipmentSaved == 0) && (tbcVehGeneral.SelectedIndex == 0))
                        {
                            // An analogue tachograph is recognised by the value its combo text
                            // maps to in m_arrEquipmentType, not by iEquipmentType. Its three
                            // combos are mandatory only while enabled, so a disabled empty combo
                            // passes.
                            if ((string)m_arrEquipmentType[cboEquipmentType.Text] == "Analogue Tachograph")
                            {
                                if ((cboTachographType.Text.Trim().Trim() == "") && cboTachographType.Enabled)
                                {
                                    m_iSaveNow = 0;

                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.TachographTypeMandatory", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(1);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    cboTachographType.Focus();
                                }
                                else if ((cboUsedTcoChart.Text.Trim() == "") && cboUsedTcoChart.Enabled)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.UsedTCOChartMandatory", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(1);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    m_iSaveNow = 0;
                                    cboUsedTcoChart.Focus();
                                }
                                else if ((cboMeasuringRange.Text.Trim() == "") && cboMeasuringRange.Enabled)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.MeasuringRangeMandatory", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(1);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    m_iSaveNow = 0;
                                    cboMeasuringRange.Focus();
                                }
                                else
                                {
                                    m_iSaveNow = 1;
                                }

                                // Filling the VO for an analogue tachograph repeats the lookups of
                                // the general save; equipment comments are copied even when blank,
                                // with apostrophes doubled.
                                if ((m_iSaveNow == 1) && (m_iTbEquipmentSaved == 0))
                                {
                                    // The vehicle code comes from appWindow.Globals, which the
                                    // general save sets on success, so the equipment is attached
                                    // to the vehicle just saved or currently shown.
                                    this.m_VehicleVO.VehicleCode = this.appWindow.Globals.VehicleCode;
                                    this.m_VehicleVO.EquipmentType = this.m_arrEquipmentType[this.cboEquipmentType.Text.Trim()].ToString();
                                    if (this.chk2DriverTco.Checked == true)
                                        this.m_VehicleVO.DriverTachograph = "true";
                                    else
                                        this.m_VehicleVO.DriverTachograph = "false";
                                    this.m_VehicleVO.TachographType = (string)this.m_arrTachographType[this.cboTachographType.Text.Trim()];
                                    this.m_VehicleVO.UsedTachographChart = (string)this.m_arrUsedTcoChart[this.cboUsedTcoChart.Text.Trim()];
                                    if (this.cboMeasuringRange.Text == "")
                                        this.m_VehicleVO.MeasuringRange = "0";
                                    else
                                        this.m_VehicleVO.MeasuringRange = (string)this.m_arrMeasuringRange[this.cboMeasuringRange.Text.Trim()];
                                    if (this.opt2Litres.Checked == true)
                                        this.m_VehicleVO.ConsumptionRecording = "2";
                                    else if (this.opt5Liters.Checked == true)
                                        this.m_VehicleVO.ConsumptionRecording = "5";
                                    else
                                        this.m_VehicleVO.ConsumptionRecording = "0";
                                    this.m_VehicleVO.EquipmentComments = this.txtEquipmentComments.Text.Trim().Replace("'", "''");

                                    // Add and AddNewEquipment insert the equipment;
                                    // SaveTBEquipment also receives iEquipmentType.
                                    if (appWindow.Globals.CurrentOperation == "Add" || appWindow.Globals.CurrentOperation == "AddNewEquipment")
                                    {
                                        iRetVal = m_VehDetailsBO.SaveTBEquipment(ref m_VehicleVO, iEquipmentType);

                                        if (iRetVal == 0)
                                        {
                                            FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                            m_iTbEquipmentSaved = 1;

                                            appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                            // After a successful insert the whole form is
                                            // disabled, only the add-equipment button is enabled
                                            // again, and the operation becomes "SaveOnAdd".
                                            DisableAll();
                                            cmdAddNewEquipment.Enabled = true;
                                            appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                            SetButtons();
                                            // The equipment history is reloaded for the vehicle
                                            // code in Globals and bound to dbgrdEquipment. Setting
                                            // AllowNew to false on the binding's DataView keeps
                                            // the grid from offering a new-row line. A failed
                                            // reload shows error -189 and the grid keeps its
                                            // previous binding.
                                            iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                                            if (iRetVal == 0)
                                            {
                                                #region "Set datagrid to display equipment history"
                                                dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                                SetColumnWidth();
                                                dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource,
                                                                        dbgrdEquipment.DataMember];
                                                ((DataView)cm.List).AllowNew = false;
                                                #endregion
                                            }
                                            else
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk);

                                            // With both parts saved the success message is shown
                                            // and the operation ends in "SaveOnModify" rather than
                                            // "SaveOnAdd".
                                            if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                            {
                                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK, 
                                                                MessageBoxIcon.Asterisk);
                                                DisableAll();
                                                cmdAddNewEquipment.Enabled = true;
                                                appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                SetButtons();
                                            }
                                        }
                                        else if (iRetVal == (int)KISEnums.General.Concurency_Constraint_delete) //-200
                                        {
                                            // Same recovery as the general conflict paths, reading
                                            // the vehicle code from the Reference column.
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK, 
                                                            MessageBoxIcon.Asterisk);

                                            blnTimeStampError = true;

                                            Globals.GetInstance().CurrentOperation = "DoubleClick";
                                            SetButtons();

                                            iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                            if (iRetVal != 0)
                                            {
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Error);
                                                Logger.GetInstance().Log("Could not get Vehicle List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                            }
                                            else
                                                m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;

                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                            {
                                                int j = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                m_iCurRec = j;
                                            }

                                            if (m_iCurRec < 0)
                                            {
                                                ClearAll();
                                                UIVehicleList objVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                return;
                                            }
                                            else
                                            {
                                                Show(ref dsVehicleDetails, m_iCurRec);
                                                appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                                m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            }
                                        }
                                        else if (iRetVal == (int)KISEnums.General.Concurency_Constraint) //-201								
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                                            blnTimeStampError = true;
                                        }
                                        else if (iRetVal == (int)KISEnums.Equipment.DTCO_EXIST)
                                        {
                                            // The DTCO-exists code only shows a message;
                                            // blnTimeStampError keeps whatever value it already
                                            // had.
                                            MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DTCOExist", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                        }
                                        else
                                        {
                                            // Any other insert result shows error -179 and clears
                                            // blnTimeStampError.
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-179, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                            blnTimeStampError = false;
                                        }
                                    }
                                    else if (appWindow.Globals.CurrentOperation == "Modify")
                                    {
                                        // Modify for an analogue tachograph: the equipment
                                        // modification flag is recomputed, the screen values
                                        // stored and the equipment history reloaded before the row
                                        // to update is searched for.
                                        iRetVal = 0;
                                        bool blnFlag = false;

                                        if (CheckForTBEquipModify() == 1)
                                            CheckIfModifyEquipDone1 = 1;
                                        else
                                            CheckIfModifyEquipDone1 = 0;

                                        SaveScreenValues();

                                        iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode),
                                                                          ref dsVehEquipment);
                                        if (iRetVal != 0)
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);

                                        int i = 0;

                                        // The update is issued for the first equipment row whose
                                        // first-column name, localised through ResourceHandler as
                                        // "Equipment." plus that name, equals the equipment combo
                                        // text. DTCOID is taken on each pass from the grid's
                                        // current row, not from row i. When no row matches, no
                                        // update is issued and iRetVal keeps the status of
                                        // LoadEquipmentInfo, so a successful load leads into the
                                        // success path.
                                        for (i = 0; i < dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count; i++)
                                        {
                                            string strEquipName = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i][0].ToString().Trim();

                                            m_VehicleVO.DTCOID = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[this.dbgrdEquipment.CurrentRowIndex]["KF_DTCO_ID"].ToString();

                                            if (ResourceHandler.GetValue("Equipment." + strEquipName, Globals.GetInstance().Culture) == this.cboEquipmentType.Text.Trim())
                                            {
                                                iRetVal = m_VehDetailsBO.UpdateTBEquipment(ref this.m_VehicleVO, iEquipmentType);
                                                blnFlag = true;

                                                break;
                                            }
                                        }

                                        if (iRetVal == 0)
                                        {
                                            // Success mirrors the general Modify path: timestamp
                                            // refreshed, equipment marked saved, equipment tab
                                            // disabled, history grid rebound, and the form
                                            // finishes the operation once both parts are saved.
                                            FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                            m_iTbEquipmentSaved = 1;

                                            appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                            DisableTBEquipment();
                                            iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                                            if (iRetVal == 0)
                                            {
                                                #region "Set datagrid to display equipment history"
                                                dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                                SetColumnWidth();
                                                dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource,
                                                                        dbgrdEquipment.DataMember];
                                                ((DataView)cm.List).AllowNew = false;
                                                #endregion
                                            }
                                            else
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk);

                                            if (CheckIfModifyDone1 == 1 || CheckIfModifyEquipDone1 == 1)
                                            {
                                                if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                                {
                                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                    MessageBoxButtons.OK, 
                                                                    MessageBoxIcon.Asterisk);
                                                    DisableAll();
                                                    appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                    SetButtons();
                                                }
                                            }
                                            if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                            {
                                                DisableAll();
                                                appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                SetButtons();
                                            }
                                        }
                                        else if (iRetVal == (int)KISEnums.General.Concurency_Constraint_delete)// -200
                                        {
                                            // Same recovery as the other delete-conflict paths.
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK, 
                                                            MessageBoxIcon.Asterisk);

                                            blnTimeStampError = true;

                                            Globals.GetInstance().CurrentOperation = "DoubleClick";
                                            SetButtons();

                                            iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                            if (iRetVal != 0)
                                            {
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Error);
                                                Logger.GetInstance().Log("Could not get Vehilce List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                            }
                                            else
                                                m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;

                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                            {
                                                int j = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                m_iCurRec = j;
                                            }

                                            if (m_iCurRec < 0)
                                            {
                                                ClearAll();
                                                UIVehicleList objVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                return;
                                            }
                                            else
                                            {
                                                Show(ref dsVehicleDetails, m_iCurRec);
                                                appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                                m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            }
                                        }
                                        else if (iRetVal == (int)KISEnums.General.Concurency_Constraint) //-201								
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                                            blnTimeStampError = true;
                                        }
                                        else if (iRetVal == (int)KISEnums.Equipment.DTCO_EXIST)
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DTCOExist", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                        }
                                        else
                                        {
                                            // Any other update result shows error -185 and clears
                                            // blnTimeStampError.
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-185, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                            blnTimeStampError = false;
                                        }
                                    }
                                }
                            }
                            else if (iEquipmentType == 0)
                            {
                                // A blank fuel consumption value is reported, and the tab switches
                                // to the equipment tab only when tab 0 was chosen. This check
                                // returns, so the start date checks below do not run.
                                if (optFuelConsOne.Checked == true)
                                {
                                    if (cboFuelConsOne.Text == "")
                                    {
                                        m_iSaveNow = 0;

                                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.FuelConsBlank", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);

                                        if (tbcVehGeneral.SelectedIndex == 0)
                                        {
                                            SetSendToOriginal(1);
                                            tbcVehGeneral.SelectedIndex = 1;
                                        }
                                        cboFuelConsOne.Focus();
                                        return;
                                    }
                                }
                                else if (optFuelConsTwo.Checked == true)
                                {
                                    if (cboFuelConsTwo.Text == "")
                                    {
                                        m_iSaveNow = 0;

                                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.FuelConsBlank", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);

                                        if (tbcVehGeneral.SelectedIndex == 0)
                                        {
                                            SetSendToOriginal(1);
                                            tbcVehGeneral.SelectedIndex = 1;
                                        }
                                        cboFuelConsTwo.Focus();
                                        return;
                                    }
                                }

                                // A DTCO needs a start date. The iEquipmentType test repeats the
                                // enclosing branch condition and always holds here.
                                if ((iEquipmentType == 0) && (txtDTCOStartDt.Text.Trim() == ""))
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.startDtBlank", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    txtDTCOStartDt.Focus();
                                    m_iSaveNow = 0;
                                    return;
                                }

                                // Both date formats are checked and return at once because the
                                // range checks below parse both texts.
                                if ((txtDTCOStartDt.Text.Trim() != "") && (Validator.CheckDate(txtDTCOStartDt.Text.Trim()) == false))
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    txtDTCOStartDt.Focus();
                                    m_iSaveNow = 0;
                                    return;
                                }

                                if ((txtDTCOEndDate.Text.Trim() != "") && (Validator.CheckDate(txtDTCOEndDate.Text.Trim()) == false))
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(0);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    txtDTCOEndDate.Focus();
                                    m_iSaveNow = 1;
                                    return;
                                }

                                // Date rules form a chain where the first failure wins: the start
                                // may not lie after m_dtCurrentDate, an ended DTCO may not move
                                // its start, and the end may not lie before the start. These
                                // failures do not return; they clear m_iSaveNow, so the save step
                                // below is skipped.
                                if ((txtDTCOStartDt.Text.Trim() != "") && (CommonFunctions.StringToDate(txtDTCOStartDt.Text.Trim()) > m_dtCurrentDate))
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DTCOStDateMorethanCurDate", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(1);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    txtDTCOStartDt.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if ((txtDTCOStartDt.Text.Trim() != "") && (strEndDate != DBNull.Value.ToString()) && CommonFunctions.StringToDate(Convert.ToDateTime(txtDTCOStartDt.Text.Trim()).ToShortDateString()) != CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString()))
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.InactiveDTCO", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(1);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    txtDTCOStartDt.Focus();
                                    m_iSaveNow = 0;
                                }
                                else if ((txtDTCOEndDate.Text.Trim() != "") && (CommonFunctions.StringToDate(txtDTCOStartDt.Text.Trim()) > CommonFunctions.StringToDate(txtDTCOEndDate.Text.Trim())))
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DTCOEdDtlessStdt", Globals.GetInstance().Culture),
                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                                    SetSendToOriginal(1);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    txtDTCOEndDate.Focus();
                                    m_iSaveNow = 0;
                                }
                                else
                                {
                                    m_iSaveNow = 1;
                                }

                                // Saving a DTCO: the VO is filled from the screen, with both the
                                // new and previous start dates first set from m_strStartDate and
                                // the new one then replaced by the typed date when present.
                                if ((m_iSaveNow == 1) && (m_iTbEquipmentSaved == 0))
                                {
                                    this.m_VehicleVO.VehicleCode = this.appWindow.Globals.VehicleCode;
                                    if (this.chkRPMProfile.Checked == true)
                                        this.m_VehicleVO.RPMProfile = "1";
                                    else
                                        this.m_VehicleVO.RPMProfile = "0";
                                    if (this.chkSpdProfile.Checked == true)
                                        this.m_VehicleVO.SpeedProfile = "1";
                                    else
                                        this.m_VehicleVO.SpeedProfile = "0";
                                    // Status slots use the same encoding as in the general save:
                                    // "0" with the text "null", "1" with the fuel combo text, "2"
                                    // with the typed text.
                                    if (this.optStatusOneOff.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusOne = "0";
                                        this.m_VehicleVO.StatusOneValue = "null";
                                    }
                                    else if (this.optFuelConsOne.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusOne = "1";
                                        this.m_VehicleVO.StatusOneValue = this.cboFuelConsOne.Text;
                                    }
                                    else if (this.optStatusOne.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusOne = "2";
                                        this.m_VehicleVO.StatusOneValue = this.txtStatusOne.Text.Replace("'", "''");
                                    }
                                    if (this.optStatusTwoOff.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusTwo = "0";
                                        this.m_VehicleVO.StatusTwoValue = "null";
                                    }
                                    else if (this.optFuelConsTwo.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusTwo = "1";
                                        this.m_VehicleVO.StatusTwoValue = this.cboFuelConsTwo.Text;
                                    }
                                    else if (this.optStatusTwo.Checked == true)
                                    {
                                        this.m_VehicleVO.StatusTwo = "2";
                                        this.m_VehicleVO.StatusTwoValue = this.txtStatusTwo.Text.Replace("'", "''");
                                    }

                                    this.m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());
                                    this.m_VehicleVO.DTCOStartDate_Prev = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());
                                    // DTCOID comes from m_strdtcoID here, whereas the analogue
                                    // Modify path reads KF_DTCO_ID from the grid's current row.
                                    this.m_VehicleVO.DTCOID = m_strdtcoID;

                                    if (this.txtDTCOStartDt.Text.Trim() != "")
                                        this.m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(txtDTCOStartDt.Text.Trim()).ToShortDateString());

                                    // m_strEndDate was read from the equipment row at the start of
                                    // the method. A blank previous end date combined with a newly
                                    // typed end date on a DTCO whose strDTCOAct is ACTIVE,
                                    // ignoring case, is refused with the active-DTCO message.
                                    m_strPrevEndDate = m_strEndDate;

                                    // A blank end-date box sends an empty string as DTCOEndDate.
                                    if (this.txtDTCOEndDate.Text.Trim() != "")
                                        this.m_VehicleVO.DTCOEndDate = this.txtDTCOEndDate.Text.Trim();
                                    else
                                        this.m_VehicleVO.DTCOEndDate = "";

                                    if ((iEquipmentType == 0) && (m_strPrevEndDate == "") && (txtDTCOEndDate.Text.Trim() != "") && (strDTCOAct.ToUpper(CultureInfo.InvariantCulture) == "ACTIVE"))
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.activeDTCO", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK, 
                                                        MessageBoxIcon.Asterisk);

                                        SetSendToOriginal(1);
                                        tbcVehGeneral.SelectedIndex = 1;
                                        txtDTCOEndDate.Focus();
                                        m_iSaveNow = 0;
                                        return;
                                    }

                                    // CheckChartExists and then CheckStartDateRange each receive
                                    // the filled VO; a result of 1 from either refuses the save,
                                    // sends the user to tab 1 and returns.
                                    if (iEquipmentType == 0 && this.txtDTCOStartDt.Text.Trim() != "" && this.CheckChartExists(this.m_VehicleVO) == 1)
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.ChartExists", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK, 
                                                        MessageBoxIcon.Asterisk);

                                        SetSendToOriginal(1);
                                        tbcVehGeneral.SelectedIndex = 1;
                                        txtDTCOStartDt.Focus();
                                        m_iSaveNow = 0;
                                        return;
                                    }

                                    if (iEquipmentType == 0 && this.txtDTCOStartDt.Text.Trim() != "")
                                    {
                                        if (this.CheckStartDateRange(this.m_VehicleVO) == 1)
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.GreaterThanStDt", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);

                                            SetSendToOriginal(1);
                                            tbcVehGeneral.SelectedIndex = 1;
                                            txtDTCOStartDt.Focus();
                                            m_iSaveNow = 0;
                                            return;
                                        }
                                    }

                                    // Only Modify writes a DTCO here; in any other operation the
                                    // VO is filled and checked but nothing is saved and the
                                    // equipment part stays unsaved.
                                    if (appWindow.Globals.CurrentOperation == "Modify")
                                    {
                                        iRetVal = 0;

                                        if (CheckForTBEquipModify() == 1)
                                            CheckIfModifyEquipDone1 = 1;
                                        else
                                            CheckIfModifyEquipDone1 = 0;

                                        SaveScreenValues();

                                        // The history reload refreshes dsVehEquipment only; a
                                        // failure shows error -189 and the update still follows.
                                        iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode),
                                                                          ref dsVehEquipment);
                                        if (iRetVal != 0)
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);

                                        // Unlike the other equipment kinds, a DTCO is updated
                                        // directly, without searching the equipment rows for a
                                        // match first.
                                        iRetVal = m_VehDetailsBO.UpdateTBEquipment(ref this.m_VehicleVO, iEquipmentType);
                                        if (iRetVal == 0)
                                        {
                                            FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                            m_iTbEquipmentSaved = 1;

                                            appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                            DisableTBEquipment();
                                            iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode),
                                                                          ref dsVehEquipment);
                                            if (iRetVal == 0)
                                            {
                                                #region "Set datagrid to display equipment history"
                                                dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                                SetColumnWidth();
                                                dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource,
                                                                        dbgrdEquipment.DataMember];
                                                ((DataView)cm.List).AllowNew = false;
                                                #endregion
                                            }
                                            else
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk);

                                            if (CheckIfModifyDone1 == 1 || CheckIfModifyEquipDone1 == 1)
                                            {
                                                if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                                {
                                                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                    MessageBoxButtons.OK, 
                                                                    MessageBoxIcon.Asterisk);
                                                    DisableAll();
                                                    appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                    SetButtons();
                                                }
                                            }

                                            if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                            {
                                                DisableAll();
                                                appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                SetButtons();
                                            }
                                        }
                                        else if (iRetVal == (int)KISEnums.General.Concurency_Constraint_delete) // -200
                                        {
                                            // Same recovery as the other delete-conflict paths.
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK, 
                                                            MessageBoxIcon.Asterisk);

                                            blnTimeStampError = true;

                                            Globals.GetInstance().CurrentOperation = "DoubleClick";
                                            SetButtons();

                                            iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                            if (iRetVal != 0)
                                            {
                                                MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Error);
                                                Logger.GetInstance().Log("Could not get Vehilce List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                            }
                                            else
                                                m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;

                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                            {
                                                int j = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                m_iCurRec = j;
                                            }

                                            if (m_iCurRec < 0)
                                            {
                                                ClearAll();
                                                UIVehicleList objVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                return;
                                            }
                                            else
                                            {
                                                Show(ref dsVehicleDetails, m_iCurRec);
                                                appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                                m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            }
                                        }
                                        else if (iRetVal == (int)KISEnums.General.Concurency_Constraint) //-201								
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK, 
                                                            MessageBoxIcon.Asterisk);
                                            blnTimeStampError = true;
                                        }
                                        else
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-185, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                            blnTimeStampError = false;
                                        }
                                    }
                                }
                            }
                            else if ((iEquipmentType == 2) && (cboEquipmentType.Text.Trim() != ""))
                            {
                                // Other equipment kinds with a selected type only need the type,
                                // the vehicle code and the comments; the lookup uses the trimmed
                                // combo text as the key.
                                this.m_VehicleVO.EquipmentType = this.m_arrEquipmentType[this.cboEquipmentType.Text.Trim()].ToString();
                                this.m_VehicleVO.VehicleCode = this.appWindow.Globals.VehicleCode;
                                this.m_VehicleVO.EquipmentComments = this.txtEquipmentComments.Text.Trim().Replace("'", "''");

                                if (appWindow.Globals.CurrentOperation == "Add" || appWindow.Globals.CurrentOperation == "AddNewEquipment")
                                {
                                    // The insert handling matches the analogue path except that
                                    // there is no DTCO-exists case, so that code falls into the
                                    // generic -179 message.
                                    iRetVal = m_VehDetailsBO.SaveTBEquipment(ref m_VehicleVO, iEquipmentType);

                                    if (iRetVal == 0)
                                    {
                                        FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                        m_iTbEquipmentSaved = 1;

                                        appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                        DisableAll();
                                        cmdAddNewEquipment.Enabled = true;
                                        appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                        SetButtons();
                                        iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                                        if (iRetVal == 0)
                                        {
                                            #region "Set datagrid to display equipment history"
                                            dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                            SetColumnWidth();
                                            dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                            CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource,
                                                                    dbgrdEquipment.DataMember];
                                            ((DataView)cm.List).AllowNew = false;
                                            #endregion
                                        }
                                        else
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                                        if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                                            DisableAll();
                                            cmdAddNewEquipment.Enabled = true;
                                            appWindow.Globals.CurrentOperation = "SaveOnModify";
                                            SetButtons();
                                        }
                                    }
                                    else if (iRetVal == (int)KISEnums.General.Concurency_Constraint_delete) //-200
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);

                                        blnTimeStampError = true;

                                        Globals.GetInstance().CurrentOperation = "DoubleClick";
                                        SetButtons();

                                        iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                        if (iRetVal != 0)
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                            Logger.GetInstance().Log("Could not get Vehicle List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                        }
                                        else
                                            m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;

                                        if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                        {
                                            int j = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                            m_iCurRec = j;
                                        }

                                        if (m_iCurRec < 0)
                                        {
                                            ClearAll();
                                            UIVehicleList objVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                            return;
                                        }
                                        else
                                        {
                                            Show(ref dsVehicleDetails, m_iCurRec);
                                            appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                        }
                                    }
                                    else if (iRetVal == (int)KISEnums.General.Concurency_Constraint) //-201								
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                                        blnTimeStampError = true;
                                    }
                                    else
                                    {
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-179, Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
                                        blnTimeStampError = false;
                                    }
                                }
                                else if (appWindow.Globals.CurrentOperation == "Modify")
                                {
                                    // Modify for these kinds uses the same row search as the
                                    // analogue path but leaves DTCOID untouched.
                                    iRetVal = 0;
                                    bool blnFlag = false;

                                    if (CheckForTBEquipModify() == 1)
                                        CheckIfModifyEquipDone1 = 1;
                                    else
                                        CheckIfModifyEquipDone1 = 0;

                                    SaveScreenValues();

                                    iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode),
                                                                                ref dsVehEquipment);
                                    if (iRetVal != 0)
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);

                                    int i = 0;

                                    // The first row whose localised name matches the combo text is
                                    // updated; with no match, iRetVal keeps the history load
                                    // status.
                                    for (i = 0; i < dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count; i++)
                                    {
                                        string strEquipName = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[i][0].ToString().Trim();

                                        if (ResourceHandler.GetValue("Equipment." + strEquipName, Globals.GetInstance().Culture) == this.cboEquipmentType.Text.Trim())
                                        {
                                            iRetVal = m_VehDetailsBO.UpdateTBEquipment(ref this.m_VehicleVO, iEquipmentType);
                                            blnFlag = true;

                                            break;
                                        }
                                    }

                                    if (iRetVal == 0)
                                    {
                                        FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                        m_iTbEquipmentSaved = 1;

                                        appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                        DisableTBEquipment();
                                        iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                                        if (iRetVal == 0)
                                        {
                                            #region "Set datagrid to display equipment history"
                                            dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                            SetColumnWidth();
                                            dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                            CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource,
                                                                    dbgrdEquipment.DataMember];
                                            ((DataView)cm.List).AllowNew = false;
                                            #endregion
                                        }
                                        else
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);

                                        if (CheckIfModifyDone1 == 1 || CheckIfModifyEquipDone1 == 1)
                                        {
                                            if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                            {
                                                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                DisableAll();
                                                appWindow.Globals.CurrentOperation = "SaveOnModify";
                                                SetButtons();
                                            }
                                        }

                                        if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                        {
                                            DisableAll();
                                            appWindow.Globals.CurrentOperation = "SaveOnModify";
                                            SetButtons();
                                        }
                                    }
                                    else if (iRetVal == (int)KISEnums.General.Concurency_Constraint_delete) // -200
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);

                                        blnTimeStampError = true;

                                        Globals.GetInstance().CurrentOperation = "DoubleClick";
                                        SetButtons();

                                        iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                        if (iRetVal != 0)
                                        {
                                            MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                                            Logger.GetInstance().Log("Could not get Vehilce List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                                        }
                                        else
                                            m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;

                                        if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                        {
                                            int j = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                            m_iCurRec = j;
                                        }

                                        if (m_iCurRec < 0)
                                        {
                                            ClearAll();
                                            UIVehicleList objVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                            return;
                                        }
                                        else
                                        {
                                            Show(ref dsVehicleDetails, m_iCurRec);
                                            appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                        }
                                    }
                                    else if (iRetVal == (int)KISEnums.General.Concurency_Constraint) //-201								
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                                        blnTimeStampError = true;
                                    }
                                    else if (iRetVal == (int)KISEnums.Equipment.DTCO_EXIST)
                                    {
                                        // Unlike the insert path, Modify for these kinds reports
                                        // the DTCO-exists code with its own message.
                                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DTCOExist", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-185, Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
                                        blnTimeStampError = false;
                                    }
                                }
                            }
                            else
                            {
                                // Remaining cases, such as a tachograph that is not analogue or
                                // another kind with no type chosen, have nothing to write: the
                                // equipment part is marked saved and the form finishes the
                                // operation if the general part is saved too.
                                m_iTbEquipmentSaved = 1;
                                if (appWindow.Globals.CurrentOperation == "Modify" || appWindow.Globals.CurrentOperation == "AddNewEquipment")
                                {
                                    // In Modify and AddNewEquipment the success message needs a
                                    // modification flag, while disabling the form needs only both
                                    // parts saved.
                                    if (CheckIfModifyDone1 == 1 || CheckIfModifyEquipDone1 == 1)
                                    {
                                        if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                                        }
                                    }

                                    if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                    {
                                        DisableAll();
                                        appWindow.Globals.CurrentOperation = "SaveOnModify";
                                        SetButtons();
                                        // The stored screen values are refreshed after the form
                                        // moves to the saved state.
                                        SaveScreenValues();
                                    }
                                }
                                else if (appWindow.Globals.CurrentOperation == "Add")
                                {
                                    // In Add both the message and the switch to "SaveOnAdd" depend
                                    // only on the two saved flags.
                                    if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 1)
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                                        DisableAll();
                                        appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                        SetButtons();
                                        SaveScreenValues();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached whenever the guard fails, whether because a send-back was
                        // pending, m_bSaveonTabChange was clear or the operation was
                        // "DoubleClick"; the marker goes back to DONOT_SEND so the next tab change
                        // is judged afresh.
                        m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;
                    }

                    // The vehicle list for the assigned site is reloaded after every pass that did
                    // not return, including passes where a check failed; a failure shows error
                    // -169 and is logged.
                    iRetVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                    if (iRetVal != 0)
                    {
                        MessageBox.Show(ErrorHandler.GetErrorMessage(-169, Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        Logger.GetInstance().Log("Could not get Vehicle List", "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
                    }

                    // blnTimeStampError is a form field that is not reset at the start of this
                    // method, so a value set by an earlier conflict stays until a branch clears
                    // it. While set, the form goes to "DoubleClick", shows the record that
                    // GetOriginalRowId finds for the VO's vehicle code and refreshes its
                    // timestamp; with no vehicles left it opens a vehicle list and returns.
                    if (blnTimeStampError)
                    {
                        Globals.GetInstance().CurrentOperation = "DoubleClick";
                        SetButtons();

                        if (dsVehicleDetails.Tables["kt_vehicle"].Rows.Count > 0)
                        {
                            // Convert.ToInt32 needs the vehicle code to be numeric text;
                            // GetOriginalRowId turns it into a row index of the reloaded list.
                            Show(ref dsVehicleDetails, GetOriginalRowId(Convert.ToInt32(m_VehicleVO.VehicleCode)));
                        }
                        else
                        {
                            UIVehicleList uiNewVehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                            return;
                        }

                        FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                    }
                }
                catch (Exception Ex)
                {
                    eError = Ex;
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    Logger.GetInstance().Log("Error : " + eError.Message, "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");

                    // The user is sent back to tab 0 whatever tab the exception arose on.
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    // The site combo is refilled and its text reset to the cboSite text,
                    // discarding the assigned site the user chose; a null dataset or site code
                    // shows error -151.
                    m_strSiteCode = DBGlobals.FillSiteCombo(cboAssignedSite, ref dsSite);
                    if (dsSite == null || m_strSiteCode == null)
                    {
                        MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    cboAssignedSite.Text = cboSite.Text;
                    return;
                }

                // Reached only when the body neither returned nor threw.
                Cursor.Current = lOldCursor;
            }
            catch (Exception exp)
            {
                eError = exp;
                // Catches exceptions raised outside the inner handler, including from the inner
                // catch block itself, for example while refilling the site combo; it only reports
                // the generic error and logs it.
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + eError.Message, "TbcVehGeneralSelectedIndexChanged", "UIVehicleDetails");
            }
        }
    }
}
