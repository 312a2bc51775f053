/*
 * Handles the Save button on the vehicle details form. It checks the general-tab and equipment-tab
 * fields in a fixed order and stops at the first failure: it shows a localized message, selects
 * the matching tab and focuses the control at fault. When every check passes, it copies the
 * controls into m_VehicleVO. It then writes through m_VehDetailsBO with SaveVehicle,
 * SaveTBEquipment or UpdateVehicle, chosen by appWindow.Globals.CurrentOperation and the
 * m_iTbGeneralSaved/m_iTbEquipmentSaved flags. Each stage runs only while m_iSaveNow is 1, and
 * negative status codes from the business layer map to specific messages and reload paths. Any
 * exception ends in one generic message plus a log entry.
 */
#region Using Directives
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.Runtime.CompilerServices;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    #region Class UIVehDetails
    public partial class UIVehicleDetails : System.Windows.Forms.Form
    {
        #region "EventDefinitions"
        /// <summary>
        /// Returns nothing; its outcome is left in fields. m_iSaveNow ends at 1 only when every
        /// check passed, and m_bResult/m_bSaveSuccess report a successful write. blnTimeStampError
        /// makes the closing block redisplay the stored record, and the CurrentOperation string
        /// moves on to SaveOnAdd, SaveOnModify or DoubleClick. A validation failure never reaches
        /// m_VehDetailsBO's save or update calls, but it can still reach the vehicle list reload
        /// near the end.
        /// </summary>
        private void CmdSaveClick(object sender, System.EventArgs e)
        {
            // Captured outside the try so it is still in scope for the restore after the catch
            // block.
            System.Windows.Forms.Cursor currCursor = System.Windows.Forms.Cursor.Current;
            try
            {
                currCursor = System.Windows.Forms.Cursor.Current;
                // Wait cursor while the checks and writes run. Several of them call the database:
                // the duplicate lookups, CheckPurDisposalDate, GetNextValue and the save or
                // update.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Filled by CheckPurDisposalDate through its ref parameter, then substituted for
                // "%s" in the purchase or disposal conflict message.
                string pstrConfFlag = null;
                // Status from business-layer calls: 0 means success, and specific negatives (-199,
                // -200, -201, -202, -180, -179, -1000) choose the error branch further down.
                int iRetVal = 0;

                // Reset on every click, so m_bResult and m_bSaveSuccess are true only when a save
                // or update in this call returns 0.
                m_bResult = false;
                m_bSaveSuccess = false;

                // A default DateTime (DateTime.MinValue) stays in these four locals when the
                // matching box is empty. The order checks further down only compare them when both
                // boxes hold text, so MinValue is never compared.
                DateTime dtRegDate = new DateTime();
                DateTime dtLstOdoEntry = new DateTime();
                DateTime dtPurDate = new DateTime();
                DateTime dtDispDate = new DateTime();

                string strResult = "";
                // Selects the equipment-specific path: 0 for DTCO, 1 for TACHOGRAPH, 2 for any
                // other name. It is passed to SaveVehicle/SaveTBEquipment/UpdateVehicle and
                // decides which equipment fields go into m_VehicleVO. The -1 start value is always
                // overwritten by one of the three branches.
                int iDateRangeCheck = -1;
                DBGlobals objDBHelper;

                // Comparison is made on the invariant upper-case form, so "dtco" or "Dtco" also
                // chooses the DTCO path. A null m_strEquipName would throw here and end in the
                // catch block.
                if (m_strEquipName.ToUpper(CultureInfo.InvariantCulture) == "DTCO")
                {
                    iDateRangeCheck = 0;
                    // With a grid row selected, the stored start and end of that
                    // KT_EQUIPMENT_MASTER row become m_strStartDate/m_strEndDate. These are the
                    // fallback and "previous" DTCO start date used below. With no selection (index
                    // below 0), the values from the last load are kept.
                    if (m_iSelIndex >= 0)
                    {
                        m_strStartDate = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_iSelIndex]["KF_START_DATE"].ToString();
                        m_strEndDate = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_iSelIndex]["KF_END_DATE"].ToString();
                    }
                }
                else if (m_strEquipName.ToUpper(CultureInfo.InvariantCulture) == "TACHOGRAPH")
                {
                    iDateRangeCheck = 1;
                }
                else
                {
                    iDateRangeCheck = 2;
                }
                // Logged before any check so every Save attempt leaves a trace, including ones
                // that are rejected.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Save button clicked", "CmdSaveClick", "UIVehicleDetails");
                // Runs before any control is read below, so every check sees the control text as
                // it is after this call.
                MakeTextForSaving();

                // First pass: the four optional general-tab dates are format-checked and the
                // method returns on the first bad one. Only text that CheckDate accepted then
                // reaches the Convert.ToDateTime calls a few lines down. Empty boxes are skipped,
                // so all four dates stay optional.
                if (txtDtLastOdoEntry.Text.Trim() != "")
                {
                    if (!(Validator.CheckDate(txtDtLastOdoEntry.Text.Trim())))
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Failure pattern used throughout: SetSendToOriginal(0) together with tab
                        // index 0 for general-tab fields, and SetSendToOriginal(1) with tab index
                        // 1 for DTCO and equipment fields.
                        SetSendToOriginal(0);
                        tbcVehGeneral.SelectedIndex = 0;
                        txtDtLastOdoEntry.Focus();
                        // Clears the save gate before returning early, so callers that read
                        // m_iSaveNow see that nothing was written.
                        m_iSaveNow = 0;
                        return;
                    }
                }
                if (txtRegistrationDate.Text.Trim() != "")
                {
                    if (!(Validator.CheckDate(txtRegistrationDate.Text.Trim())))
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SetSendToOriginal(0);
                        tbcVehGeneral.SelectedIndex = 0;
                        txtRegistrationDate.Focus();
                        m_iSaveNow = 0;
                        return;
                    }
                }
                if (txtPurchaseDate.Text.Trim() != "")
                {
                    if (!(Validator.CheckDate(txtPurchaseDate.Text.Trim())))
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SetSendToOriginal(0);
                        tbcVehGeneral.SelectedIndex = 0;
                        txtPurchaseDate.Focus();
                        m_iSaveNow = 0;
                        return;
                    }
                }
                if (txtDisposalDate.Text.Trim() != "")
                {
                    if (!(Validator.CheckDate(txtDisposalDate.Text.Trim())))
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SetSendToOriginal(0);
                        tbcVehGeneral.SelectedIndex = 0;
                        txtDisposalDate.Focus();
                        m_iSaveNow = 0;
                        return;
                    }
                }
                // Parsed only for the order checks (registration vs last odometer date, purchase
                // vs disposal). Convert.ToDateTime reads the text with the current culture.
                if (txtRegistrationDate.Text.Trim() != "")
                    dtRegDate = Convert.ToDateTime(txtRegistrationDate.Text);
                if (txtDtLastOdoEntry.Text.Trim() != "")
                    dtLstOdoEntry = Convert.ToDateTime(txtDtLastOdoEntry.Text);
                if (txtPurchaseDate.Text.Trim() != "")
                    dtPurDate = Convert.ToDateTime(txtPurchaseDate.Text);
                if (txtDisposalDate.Text.Trim() != "")
                    dtDispDate = Convert.ToDateTime(txtDisposalDate.Text);


                // For DTCO the start date is mandatory; TACHOGRAPH and other equipment skip this
                // check and the start/end format checks that follow.
                if (iDateRangeCheck == 0 && txtDTCOStartDt.Text.Trim() == "")
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.startDtBlank", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 1;
                    txtDTCOStartDt.Focus();
                    m_iSaveNow = 0;
                    return;
                }
                // DTCO start date must be a valid date. The end date is optional and is
                // format-checked only when entered.
                if (iDateRangeCheck == 0)
                {
                    if (!Validator.CheckDate(txtDTCOStartDt.Text.Trim()))
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SetSendToOriginal(0);
                        tbcVehGeneral.SelectedIndex = 1;
                        txtDTCOStartDt.Focus();
                        m_iSaveNow = 0;
                        return;
                    }
                    else if (txtDTCOEndDate.Text.Trim() != "")
                    {
                        if (!Validator.CheckDate(txtDTCOEndDate.Text.Trim()))
                        {
                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            SetSendToOriginal(0);
                            tbcVehGeneral.SelectedIndex = 1;
                            txtDTCOEndDate.Focus();
                            m_iSaveNow = 1;
                            return;
                        }
                    }
                }
                // Gives m_VehicleVO a start date before the other checks run: the typed DTCO date
                // when present, otherwise the stored m_strStartDate. The Convert.ToDateTime →
                // ToShortDateString round trip drops any time of day before StringToDate. An empty
                // m_strStartDate makes Convert.ToDateTime throw, which ends in the catch block.
                if (iDateRangeCheck == 0 && txtDTCOStartDt.Text.Trim() != "")
                    this.m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(txtDTCOStartDt.Text.Trim()).ToShortDateString());
                else
                    this.m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());
                // The previous start date always comes from m_strStartDate, the row as it was
                // loaded, whatever the user typed.
                this.m_VehicleVO.DTCOStartDate_Prev = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());
                // End date: typed DTCO end date when present, otherwise strEndDate, kept as text
                // rather than converted.
                if (iDateRangeCheck == 0 && txtDTCOEndDate.Text.Trim() != "")
                    this.m_VehicleVO.DTCOEndDate = txtDTCOEndDate.Text.Trim();
                else
                    this.m_VehicleVO.DTCOEndDate = strEndDate;

                // Snapshot of the stored end date. The check for ending an active DTCO treats an
                // empty value here as "the DTCO had no end date yet".
                m_strPrevEndDate = strEndDate;

                // Start of the main if/else-if chain: only the first failing rule is reported. If
                // none fails, the final else sets m_iSaveNow to 1. Registration number is the only
                // unconditionally mandatory text field.
                if (txtRegistrationNo.Text.Trim() == "")
                {
                    m_iSaveNow = 0;
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.RegistrationNoMandatory", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    this.tbcVehGeneral.SelectedIndex = 0;
                    txtRegistrationNo.Focus();
                }
                else if (txtRegistrationDate.Text.Trim() != "" && txtDtLastOdoEntry.Text.Trim() != "" && dtRegDate > dtLstOdoEntry)
                {
                    strResult = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.ODODateLessThanRegDate", Globals.GetInstance().Culture);
                    m_iSaveNow = 0;
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.ODODateLessThanRegDate", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtDtLastOdoEntry.Focus();
                }
                else if (txtPurchaseDate.Text.Trim() != "" && txtDisposalDate.Text.Trim() != "" && dtPurDate > dtDispDate)
                {
                    m_iSaveNow = 0;
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.PurDateGreaterThanDisposalDate", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtDisposalDate.Focus();
                }
                else if (appWindow.Globals.CurrentOperation == "Add" && cboAssignedSite.Text.Trim() == "")
                {
                    m_iSaveNow = 0;
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.AssignedSiteMandatory", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    cboAssignedSite.Focus();
                }
                else if (cboTransportType.Text.Trim() == "")
                {
                    m_iSaveNow = 0;
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.TransportTypeMandatory", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    cboTransportType.Focus();
                }
                else if (txtDtLastOdoEntry.Text.Trim() != "" && !Validator.CheckDate(txtDtLastOdoEntry.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtDtLastOdoEntry.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtDtLastOdoEntry.Text.Trim() != "" && CommonFunctions.StringToDate(txtDtLastOdoEntry.Text.Trim()) > m_dtCurrentDate)
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.LastOdoDateMorethanCurDate", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtDtLastOdoEntry.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtHarshBreakBorder.Text.Trim() != "" && !Validator.CheckNumeric(txtHarshBreakBorder.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueHarshBrk", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtHarshBreakBorder.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtTargetCons.Text.Trim() != "" && !Validator.CheckNumericSystemSettings(txtTargetCons.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueTargetCons", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtTargetCons.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtTargetCons.Text.Trim() != "" && (Convert.ToDouble(txtTargetCons.Text.Trim()) < 0.00 || Convert.ToDouble(txtTargetCons.Text.Trim()) > 99.99))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.InvalidNumberDecimal", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtTargetCons.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtFreightCap.Text.Trim() != "" && !Validator.CheckNumeric(txtFreightCap.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueFreightcap", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtFreightCap.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtFreightCap.Text.Trim() != "" && (Convert.ToDouble(txtFreightCap.Text.Trim()) < 0.00 || Convert.ToDouble(txtFreightCap.Text.Trim()) > 999.00))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.InvalidNumberInt", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtFreightCap.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtNetLoad.Text.Trim() != "" && !Validator.CheckNumericSystemSettings(txtNetLoad.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueNetLoad", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtNetLoad.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtNetLoad.Text.Trim() != "" && (Convert.ToDouble(txtNetLoad.Text.Trim()) < 0.00 || Convert.ToDouble(txtNetLoad.Text.Trim()) > 999.9))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.InvalidNumberWeight", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtNetLoad.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtMaxWeight.Text.Trim() != "" && !Validator.CheckNumericSystemSettings(txtMaxWeight.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueMaxWeight", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtMaxWeight.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtMaxWeight.Text.Trim() != "" && (Convert.ToDouble(txtMaxWeight.Text.Trim()) < 0.00 || Convert.ToDouble(txtMaxWeight.Text.Trim()) > 999.90))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.InvalidNumberWeight", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtMaxWeight.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtGreenBandMin.Text.Trim() != "" && !Validator.CheckNumeric(txtGreenBandMin.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueGreenBandMin", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtGreenBandMin.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtGreenBandMax.Text.Trim() != "" && !Validator.CheckNumeric(txtGreenBandMax.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueGreenBandMax", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtGreenBandMax.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtGreenBandMin.Text.Trim() != "" && txtGreenBandMax.Text.Trim() != "" && Convert.ToInt32(txtGreenBandMin.Text.Trim()) > Convert.ToInt32(txtGreenBandMax.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.GreenBandErr", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    txtGreenBandMax.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtIdleRangeMin.Text.Trim() != "" && !Validator.CheckNumeric(txtIdleRangeMin.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueIdleRangeMin", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtIdleRangeMin.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtIdleRangeMax.Text.Trim() != "" && !Validator.CheckNumeric(txtIdleRangeMax.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValueIdleRangeMax", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtIdleRangeMax.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtIdleRangeMin.Text.Trim() != "" && txtIdleRangeMax.Text.Trim() != "" && Convert.ToInt32(txtIdleRangeMin.Text.Trim()) > Convert.ToInt32(txtIdleRangeMax.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.IdleRangeErr", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtIdleRangeMax.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtLastOdoEntry.Text.Trim() != "" && !Validator.CheckNumeric(txtLastOdoEntry.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NumericValue", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtLastOdoEntry.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtRegistrationDate.Text.Trim() != "" && !Validator.CheckDate(txtRegistrationDate.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DateFormat", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtRegistrationDate.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtRegistrationDate.Text.Trim() != "" && CommonFunctions.StringToDate(txtRegistrationDate.Text.Trim()) > m_dtCurrentDate)
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.RegDateMoreThanCurDate", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtRegistrationDate.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtPurchaseDate.Text.Trim() != "" && CommonFunctions.StringToDate(txtPurchaseDate.Text.Trim()) > m_dtCurrentDate)
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.PurDateGreaterThanCurrDate", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtPurchaseDate.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtVehicleCode.Text.Trim() != "" && m_iTbGeneralSaved == 0 && m_VehDetailsBO.CheckDuplicateVehicleCode(txtVehicleCode.Text.Trim()) == 1 && txtVehicleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strVehCode.ToUpper(CultureInfo.InvariantCulture) && appWindow.Globals.CurrentOperation != "Modify")
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SameVehicleCode", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtVehicleCode.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtVehicleCode.Text.Trim() != "" && m_iTbGeneralSaved == 0 && m_VehDetailsBO.CheckDuplicateVehicleCode(txtVehicleCode.Text.Trim()) == 1 && txtVehicleCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strVehCode.ToUpper(CultureInfo.InvariantCulture))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SameVehicleCode", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtVehicleCode.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtRegistrationNo.Text.Trim() != "" && m_iTbGeneralSaved == 0 && m_VehDetailsBO.CheckDuplicateVehicle(txtRegistrationNo.Text.Trim(), cboAssignedSite.Text.Trim()) == 1 && txtRegistrationNo.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strRegNo.ToUpper(CultureInfo.InvariantCulture) && appWindow.Globals.CurrentOperation != "Modify")
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.sameRegNo", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtRegistrationNo.Focus();
                    m_iSaveNow = 0;
                }
                else if (txtRegistrationNo.Text.Trim() != "" && m_iTbGeneralSaved == 0 && m_VehDetailsBO.CheckDuplicateVehicle(txtRegistrationNo.Text.Trim(), cboAssignedSite.Text.Trim()) == 1 && txtRegistrationNo.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strRegNo.ToUpper(CultureInfo.InvariantCulture))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.sameRegNo", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtRegistrationNo.Focus();
                    m_iSaveNow = 0;
                }
                else if (this.CheckPurDisposalDate(ref pstrConfFlag) == 1)
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.PurchaseDtChartDt", Globals.GetInstance().Culture).Replace("%s", pstrConfFlag), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtPurchaseDate.Focus();
                    m_iSaveNow = 0;
                }
                else if (this.CheckPurDisposalDate(ref pstrConfFlag) == 2)
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DisposalDtChartDt", Globals.GetInstance().Culture).Replace("%s", pstrConfFlag), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(0);
                    tbcVehGeneral.SelectedIndex = 0;
                    txtDisposalDate.Focus();
                    m_iSaveNow = 0;
                }
                else if (m_iTbGeneralSaved == 0 && txtVehicleCode.Text.Trim() == "" && Globals.GetInstance().CurrentOperation == "Add")
                {
                    if (m_VehDetailsBO.CheckDuplicateVehicle(txtRegistrationNo.Text.Trim(), cboAssignedSite.Text.Trim()) == 1 && appWindow.Globals.CurrentOperation != "Modify")
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.sameRegNo", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SetSendToOriginal(0);
                        tbcVehGeneral.SelectedIndex = 0;
                        txtRegistrationNo.Focus();
                        m_iSaveNow = 0;
                    }
                    else
                    {
                        m_iSaveNow = 1;
                    }
                }
                else if (iDateRangeCheck == 0 && txtDTCOStartDt.Text.Trim() != "" && CommonFunctions.StringToDate(txtDTCOStartDt.Text.Trim()) > m_dtCurrentDate)
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DTCOStDateMorethanCurDate", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(1);
                    tbcVehGeneral.SelectedIndex = 1;
                    txtDTCOStartDt.Focus();
                    m_iSaveNow = 0;
                }
                else if (iDateRangeCheck == 0 && txtDTCOStartDt.Text.Trim() != "" && strEndDate != System.DBNull.Value.ToString() &&
                    CommonFunctions.StringToDate(Convert.ToDateTime(txtDTCOStartDt.Text.Trim()).ToShortDateString()) != CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.InactiveDTCO", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(1);
                    tbcVehGeneral.SelectedIndex = 1;
                    txtDTCOStartDt.Focus();
                    m_iSaveNow = 0;
                }
                else if (iDateRangeCheck == 0 && m_strPrevEndDate == "" && txtDTCOEndDate.Text.Trim() != "" && strDTCOAct.ToUpper(CultureInfo.InvariantCulture) == "ACTIVE")
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.activeDTCO", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(1);
                    tbcVehGeneral.SelectedIndex = 1;
                    txtDTCOEndDate.Focus();
                    m_iSaveNow = 0;
                }
                else if (iDateRangeCheck == 0 && txtDTCOEndDate.Text.Trim() != "" && CommonFunctions.StringToDate(txtDTCOEndDate.Text.Trim()) < CommonFunctions.StringToDate(txtDTCOStartDt.Text.Trim()))
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DTCOEdDtlessStdt", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetSendToOriginal(1);
                    tbcVehGeneral.SelectedIndex = 1;
                    txtDTCOEndDate.Focus();
                    m_iSaveNow = 0;
                }
                else
                {
                    // Every rule in the chain passed, so the later stages may run.
                    m_iSaveNow = 1;
                }

                // Second stage, only if the chain passed and the equipment combo shows the
                // localized "Analogue Tachograph" text. Tachograph type, used chart and measuring
                // range are then mandatory, checked in that order.
                if (cboEquipmentType.Text == Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Equipment.Analogue Tachograph", Globals.GetInstance().Culture) && m_iSaveNow == 1)
                {
                    if (cboTachographType.Text.Trim() == "")
                    {
                        m_iSaveNow = 0;
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.TachographTypeMandatory", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Switches to the equipment tab, and calls SetSendToOriginal(1), only when
                        // the general tab is showing; if the equipment tab is already open it
                        // stays as it is.
                        if (this.tbcVehGeneral.SelectedIndex == 0)
                        {
                            SetSendToOriginal(1);
                            this.tbcVehGeneral.SelectedIndex = 1;
                        }
                        cboTachographType.Focus();
                    }
                    else if (cboUsedTcoChart.Text.Trim() == "")
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.UsedTCOChartMandatory", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (this.tbcVehGeneral.SelectedIndex == 0)
                        {
                            SetSendToOriginal(1);
                            this.tbcVehGeneral.SelectedIndex = 1;
                        }
                        m_iSaveNow = 0;
                        cboUsedTcoChart.Focus();
                    }
                    else if (cboMeasuringRange.Text.Trim() == "")
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.MeasuringRangeMandatory", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (this.tbcVehGeneral.SelectedIndex == 0)
                        {
                            SetSendToOriginal(1);
                            this.tbcVehGeneral.SelectedIndex = 1;
                        }
                        m_iSaveNow = 0;
                        cboMeasuringRange.Focus();
                    }
                    else
                    {
                        m_iSaveNow = 1;
                    }
                }

                // Third stage for DTCO: a status slot switched to fuel consumption needs a value
                // in its combo. The test is on the raw Text, not trimmed.
                if (iDateRangeCheck == 0 && m_iSaveNow == 1)
                {
                    if (optFuelConsOne.Checked && cboFuelConsOne.Text == "")
                    {
                        m_iSaveNow = 0;

                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.FuelConsBlank", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (tbcVehGeneral.SelectedIndex == 0)
                        {
                            SetSendToOriginal(1);
                            tbcVehGeneral.SelectedIndex = 1;
                        }
                        cboFuelConsOne.Focus();
                    }
                    else if (optFuelConsTwo.Checked && cboFuelConsTwo.Text == "")
                    {
                        m_iSaveNow = 0;

                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.FuelConsBlank", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (tbcVehGeneral.SelectedIndex == 0)
                        {
                            SetSendToOriginal(1);
                            tbcVehGeneral.SelectedIndex = 1;
                        }
                        cboFuelConsTwo.Focus();
                    }
                    else
                    {
                        m_iSaveNow = 1;
                    }
                }

                // m_VehicleVO is filled and written only when all three stages left the gate at 1.
                if (m_iSaveNow == 1)
                {
                    // Vehicle code source: a first Add takes a new value from
                    // GetNextValue("kf_veh_code") through its ref parameter, e.g. 1042 becomes
                    // "1042". A second Add click reuses the code stored after the first save.
                    // Modify and AddNewEquipment use the current code, and any other operation
                    // leaves VehicleCode unchanged.
                    if (appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 0)
                    {
                        objDBHelper = new DBGlobals();
                        int mlngVeh = 0;
                        int mlngRetVal = objDBHelper.GetNextValue("kf_veh_code", ref mlngVeh);
                        m_VehicleVO.VehicleCode = Convert.ToString(mlngVeh);
                    }
                    else if (appWindow.Globals.CurrentOperation == "Add" && m_iTbGeneralSaved == 1)
                    {
                        m_VehicleVO.VehicleCode = appWindow.Globals.VehicleCode;
                    }
                    else if (appWindow.Globals.CurrentOperation == "Modify" || appWindow.Globals.CurrentOperation == "AddNewEquipment")
                    {
                        m_VehicleVO.VehicleCode = appWindow.Globals.VehicleCode;
                    }
                    // The loaded registration number is kept next to the new one, which is stored
                    // upper-cased and trimmed.
                    m_VehicleVO.RegistrationNumber_Old = m_strRegNo;
                    m_VehicleVO.RegistrationNumber = this.txtRegistrationNo.Text.ToUpper(CultureInfo.InvariantCulture).Trim();
                    m_VehicleVO.VehicleIDNo = this.txtVehicleCode.Text.Trim();
                    m_VehicleVO.AccountID = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.AccountId;
                    m_VehicleVO.RegistrationDate = this.txtRegistrationDate.Text.Trim();
                    m_VehicleVO.Make = this.txtMake.Text.Trim();
                    m_VehicleVO.Model = this.txtModel.Text.Trim();
                    m_VehicleVO.VIN = this.txtVIN.Text.Trim();
                    m_VehicleVO.LastODOEntry = this.txtLastOdoEntry.Text.Trim();
                    m_VehicleVO.DateOfLastODOEntry = this.txtDtLastOdoEntry.Text.Trim();
                    // Site code is resolved from the combo selection through dsSite, not taken
                    // from the displayed text.
                    m_VehicleVO.AssignedSite = DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite);
                    m_VehicleVO.TyreSize = this.txtTyreSize.Text.Trim();
                    m_VehicleVO.PurchaseDate = this.txtPurchaseDate.Text.Trim();
                    m_VehicleVO.DisposalDate = this.txtDisposalDate.Text.Trim();
                    // SelectedValue is null when nothing is selected; ToString then throws and the
                    // save ends in the catch block.
                    m_VehicleVO.RegCountry = cboRegCountry.SelectedValue.ToString();

                    m_VehicleVO.HarshBkBorder = this.txtHarshBreakBorder.Text.Trim();
                    m_VehicleVO.FreightCap = this.txtFreightCap.Text.Trim();
                    m_VehicleVO.TargetCons = this.txtTargetCons.Text.Trim();
                    m_VehicleVO.NetLoad = this.txtNetLoad.Text.Trim();
                    m_VehicleVO.MaxWeight = this.txtMaxWeight.Text.Trim();
                    m_VehicleVO.GreenBandMin = this.txtGreenBandMin.Text.Trim();
                    m_VehicleVO.GreenBandMax = this.txtGreenBandMax.Text.Trim();
                    m_VehicleVO.IdleRangeMax = this.txtIdleRangeMax.Text.Trim();
                    m_VehicleVO.IdleRangeMin = this.txtIdleRangeMin.Text.Trim();
                    // Runs after the plain text fields are copied and before the DTCO dates and
                    // later fields are set.
                    RemoveQuotes();
                    // DTCO dates are assigned again here for every equipment type, overwriting the
                    // earlier values. Start comes from the typed date if present, otherwise
                    // m_strStartDate. Unlike the earlier assignment, an empty end-date box now
                    // gives an empty string rather than strEndDate.
                    m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());
                    m_VehicleVO.DTCOStartDate_Prev = CommonFunctions.StringToDate(Convert.ToDateTime(m_strStartDate).ToShortDateString());
                    if (txtDTCOStartDt.Text.Trim() != "")
                        m_VehicleVO.DTCOStartDate = CommonFunctions.StringToDate(Convert.ToDateTime(txtDTCOStartDt.Text.Trim()).ToShortDateString());
                    if (txtDTCOEndDate.Text.Trim() != "")
                        m_VehicleVO.DTCOEndDate = txtDTCOEndDate.Text.Trim();
                    else
                    {
                        m_VehicleVO.DTCOEndDate = "";
                    }
                    // In Modify, a site change marks the global AssignedSiteChanged flag. It
                    // copies the site-valid-from value of the current row m_iCurRec into
                    // m_VehicleVO.
                    if (Globals.GetInstance().CurrentOperation == "Modify")
                    {
                        if (CheckSiteChange() == true)
                        {
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().AssignedSiteChanged = true;
                            dCol = this.dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_SITE_VALID_FORM"];
                            // DataColumnCollection's string indexer returns null for an unknown
                            // column name, so a missing column leaves SiteValidFrom untouched
                            // instead of failing. A DBNull cell becomes the empty string through
                            // ToString.
                            if (dCol != null)
                            {
                                dColIndex = dCol.Ordinal;
                                m_VehicleVO.SiteValidFrom = this.dsVehicleDetails.Tables["KT_VEHICLE"].Rows[this.m_iCurRec].ItemArray[dColIndex].ToString();
                            }
                        }
                    }
                    // The displayed transport type is mapped to its stored code. GOODS, PASSENGER
                    // and OTHERS (any case) become VehicleType "1", "2" and "3"; any other code
                    // leaves VehicleType as it was.
                    m_VehicleVO.TransportType = (string)m_arrTransportType[cboTransportType.Text.Trim()];
                    if (m_VehicleVO.TransportType.ToUpper(CultureInfo.InvariantCulture) == "GOODS")
                    {
                        m_VehicleVO.VehicleType = "1";
                    }
                    else if (m_VehicleVO.TransportType.ToUpper(CultureInfo.InvariantCulture) == "PASSENGER")
                    {
                        m_VehicleVO.VehicleType = "2";
                    }
                    else if (m_VehicleVO.TransportType.ToUpper(CultureInfo.InvariantCulture) == "OTHERS")
                    {
                        m_VehicleVO.VehicleType = "3";
                    }
                    // Single quotes are doubled for storage, e.g. "driver's note" becomes
                    // "driver''s note"; the equipment comments and free-text status values get the
                    // same treatment.
                    m_VehicleVO.Comments = this.txtComments.Text.Trim().Replace("'", "''");

                    // Non-DTCO equipment: tachograph fields are filled only when an equipment type
                    // is selected. The combo texts are mapped to codes through the m_arr lookup
                    // tables.
                    if (iDateRangeCheck != 0)
                    {
                        if (cboEquipmentType.Text != "")
                        {
                            m_VehicleVO.EquipmentType = (string)m_arrEquipmentType[cboEquipmentType.Text.Trim()];
                            if (this.chk2DriverTco.Checked)
                            {
                                m_VehicleVO.DriverTachograph = "true";
                            }
                            else
                            {
                                m_VehicleVO.DriverTachograph = "false";
                            }
                            m_VehicleVO.TachographType = (string)m_arrTachographType[cboTachographType.Text.Trim()];
                            m_VehicleVO.UsedTachographChart = (string)m_arrUsedTcoChart[cboUsedTcoChart.Text.Trim()];
                            // An empty measuring range is stored as "0"; otherwise the selected
                            // text is mapped to its code.
                            if (cboMeasuringRange.Text == "")
                            {
                                m_VehicleVO.MeasuringRange = "0";
                            }
                            else
                            {
                                m_VehicleVO.MeasuringRange = (string)m_arrMeasuringRange[cboMeasuringRange.Text.Trim()];
                            }
                            // Consumption recording is "2" or "5" from the option buttons, and "0"
                            // when neither is checked.
                            if (this.opt2Litres.Checked)
                            {
                                m_VehicleVO.ConsumptionRecording = "2";
                            }
                            else if (this.opt5Liters.Checked)
                            {
                                m_VehicleVO.ConsumptionRecording = "5";
                            }
                            else
                            {
                                m_VehicleVO.ConsumptionRecording = "0";
                            }
                            m_VehicleVO.EquipmentComments = this.txtEquipmentComments.Text.Replace("'", "''");
                        }
                        else if (cboEquipmentType.Text == "")
                        {
                            iRetVal = this.m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                            if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count != 0)
                            {
                                if (Globals.GetInstance().CurrentOperation != "Add")
                                {
                                    int iRec = this.dbgrdEquipment.CurrentRowIndex;
                                    FillFromDataset(iRec);
                                }
                            }
                        }
                    }
                    else if (iDateRangeCheck == 0)
                    {
                        // DTCO path: RPM and speed profile checkboxes become "1"/"0" strings.
                        if (this.chkRPMProfile.Checked)
                        {
                            this.m_VehicleVO.RPMProfile = "1";
                        }
                        else
                        {
                            this.m_VehicleVO.RPMProfile = "0";
                        }
                        if (this.chkSpdProfile.Checked)
                        {
                            this.m_VehicleVO.SpeedProfile = "1";
                        }
                        else
                        {
                            this.m_VehicleVO.SpeedProfile = "0";
                        }
                        // Each status slot is coded as "0" off (value is the literal text "null",
                        // not a C# null), "1" fuel consumption (the combo text) or "2" free text.
                        // If no option in a slot is checked, that slot keeps its previous values.
                        if (optStatusOneOff.Checked)
                        {
                            m_VehicleVO.StatusOne = "0";
                            m_VehicleVO.StatusOneValue = "null";
                        }
                        else if (optFuelConsOne.Checked)
                        {
                            m_VehicleVO.StatusOne = "1";
                            m_VehicleVO.StatusOneValue = cboFuelConsOne.Text;
                        }
                        else if (optStatusOne.Checked)
                        {
                            m_VehicleVO.StatusOne = "2";
                            m_VehicleVO.StatusOneValue = txtStatusOne.Text.Replace("'", "''");
                        }
                        if (optStatusTwoOff.Checked)
                        {
                            m_VehicleVO.StatusTwo = "0";
                            m_VehicleVO.StatusTwoValue = "null";
                        }
                        else if (optFuelConsTwo.Checked)
                        {
                            m_VehicleVO.StatusTwo = "1";
                            m_VehicleVO.StatusTwoValue = cboFuelConsTwo.Text;
                        }
                        else if (optStatusTwo.Checked)
                        {
                            m_VehicleVO.StatusTwo = "2";
                            m_VehicleVO.StatusTwoValue = txtStatusTwo.Text.Replace("'", "''");
                        }
                        // Checks run against the completed m_VehicleVO: CheckChartExists first,
                        // then CheckStartDateRange. A result of 1 from either aborts with a
                        // message on the equipment tab and returns before any write.
                        if (iDateRangeCheck == 0 && txtDTCOStartDt.Text.Trim() != "")
                        {
                            int iRet = -1;
                            iRet = CheckChartExists(m_VehicleVO);
                            if (iRet == 1)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.ChartExists", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                SetSendToOriginal(1);
                                tbcVehGeneral.SelectedIndex = 1;
                                txtDTCOStartDt.Focus();
                                m_iSaveNow = 0;
                                return;
                            }
                            else
                            {
                                int iretval = -1;
                                iretval = CheckStartDateRange(m_VehicleVO);
                                if (iretval == 1)
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.GreaterThanStDt", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    SetSendToOriginal(1);
                                    tbcVehGeneral.SelectedIndex = 1;
                                    txtDTCOStartDt.Focus();
                                    m_iSaveNow = 0;
                                    return;
                                }
                            }
                        }
                    }
                    // Add has three sub-cases chosen by the tab flags: first save of the vehicle,
                    // second save of the equipment tab, or second save with no equipment type.
                    if (appWindow.Globals.CurrentOperation == "Add")
                    {
                        //Save New Vehicle
                        if (m_iTbGeneralSaved == 0 && m_iTbEquipmentSaved == 0)
                        {
                            // iDateRangeCheck tells the business layer which equipment kind is
                            // being stored together with the vehicle.
                            iRetVal = m_VehDetailsBO.SaveVehicle(ref m_VehicleVO, iDateRangeCheck);
                            if (iRetVal == 0)
                            {
                                m_bResult = true;

                                m_bSaveSuccess = true;
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Marks the general tab saved. The next Save in Add mode then
                                // takes the m_iTbGeneralSaved == 1 branches and reuses the stored
                                // vehicle code.
                                if (m_iTbGeneralSaved != 1)
                                {
                                    m_iTbGeneralSaved = 1;
                                }
                                else
                                {
                                    m_iTbEquipmentSaved = 1;
                                }
                                appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                // After this switch the Add branches no longer match, so a further
                                // click cannot insert the same vehicle again.
                                appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                SetButtons();
                                DisableAll();
                                SaveScreenValues();
                                GetDSSaveOnAdd();
                                this.cmdAddNewEquipment.Enabled = true;
                                iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                                if (iRetVal == 0)
                                {
                                    dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                    SetColumnWidth();
                                    dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                    // The CurrencyManager for the grid's source exposes the
                                    // underlying DataView. Setting AllowNew false stops the grid
                                    // from offering a blank new row.
                                    CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource, dbgrdEquipment.DataMember];
                                    ((DataView)cm.List).AllowNew = false;
                                }
                                else
                                {
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                // -202 shows the SiteDeleted message. The form returns to
                                // DoubleClick view mode, the list for the selected site is
                                // reloaded and m_iCurRec points at its last row. An empty list
                                // gives m_iCurRec = -1, which leads to the vehicle list screen.
                                if (iRetVal == -202)
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SiteDeleted", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    blnTimeStampError = true;

                                    Globals.GetInstance().CurrentOperation = "DoubleClick";
                                    SetButtons();
                                    int retVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                    if (retVal != 0)
                                    {
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdSaveClick", "UIVehicleDetails");
                                    }
                                    else
                                    {
                                        m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                    }
                                    // Keeps m_iCurRec inside the reloaded table: e.g. with 3 rows
                                    // an index of 5 becomes 2.
                                    if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                    {
                                        int i = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                        m_iCurRec = i;
                                    }
                                    if (m_iCurRec < 0)
                                    {
                                        ClearAll();
                                        // Hands over to the vehicle list screen with the content
                                        // panels and returns without reaching the reload and
                                        // redisplay at the end.
                                        UIVehicleList vehListUI = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                        return;
                                    }
                                    // Redisplays the chosen row and takes the global and
                                    // value-object vehicle code from its kf_veh_code column.
                                    Show(ref dsVehicleDetails, m_iCurRec);
                                    appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["kf_veh_code"].ToString();
                                    m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["kf_veh_code"].ToString();
                                    return;
                                }
                                else
                                {
                                    // Any other failure from SaveVehicle shows error -172; the
                                    // flags stay unset.
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-172, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        else if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 0 && cboEquipmentType.Text != "")
                        {
                            iRetVal = m_VehDetailsBO.SaveTBEquipment(ref m_VehicleVO, iDateRangeCheck);
                            if (iRetVal == 0)
                            {
                                // Called with the vehicle code right after the successful write,
                                // before the grid is rebound.
                                FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                                appWindow.Globals.CurrentOperation = "SaveOnAdd";
                                SaveScreenValues();
                                SetButtons();
                                DisableAll();

                                GetDSSaveOnAdd();
                                m_bSaveSuccess = true;
                                //Load grid
                                iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                                if (iRetVal == 0)
                                {
                                    dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                    SetColumnWidth();
                                    dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];

                                    CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource, dbgrdEquipment.DataMember];
                                    ((DataView)cm.List).AllowNew = false;
                                }
                                else
                                {
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                // -200 shows Conncurrency.delete and takes the same
                                // reload-and-redisplay path as -202, reading the code from the
                                // Reference column. -201 sets blnTimeStampError for the redisplay
                                // at the end, -199 shows DTCOExist, and every other code shows
                                // error -179.
                                if (iRetVal == -200)
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    blnTimeStampError = true;

                                    Globals.GetInstance().CurrentOperation = "DoubleClick";
                                    SetButtons();
                                    int retVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                    if (retVal != 0)
                                    {
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdSaveClick", "UIVehicleDetails");
                                    }
                                    else
                                    {
                                        m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                    }
                                    if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                    {
                                        int i = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                        m_iCurRec = i;
                                    }
                                    if (m_iCurRec < 0)
                                    {
                                        ClearAll();
                                        UIVehicleList vehListUI = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                        return;
                                    }
                                    Show(ref dsVehicleDetails, m_iCurRec);
                                    appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                    m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                    return;
                                }
                                else if (iRetVal == -201)
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    blnTimeStampError = true;
                                }
                                else if (iRetVal == -199)
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DTCOExist", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-179, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    blnTimeStampError = false;
                                }
                            }
                        }
                        else if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 0 && cboEquipmentType.Text == "")
                        {
                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            appWindow.Globals.VehicleCode = m_VehicleVO.VehicleCode;
                            appWindow.Globals.CurrentOperation = "SaveOnAdd";
                            SetButtons();
                            DisableAll();
                            SaveScreenValues();
                            GetDSSaveOnAdd();
                        }
                    }
                    else if (appWindow.Globals.CurrentOperation == "Modify")
                    {
                        if (CheckSiteChange() == true)
                        {
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().AssignedSiteChanged = true;
                            dCol = this.dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_SITE_VALID_FROM"];
                            if (dCol != null)
                            {
                                dColIndex = dCol.Ordinal;
                                m_VehicleVO.SiteValidFrom = this.dsVehicleDetails.Tables["KT_VEHICLE"].Rows[this.m_iCurRec].ItemArray[dColIndex].ToString();
                            }
                        }

                        // The DTCO id is sent only when the first equipment table holds rows.
                        if (dsVehEquipment.Tables[0].Rows.Count != 0)
                        {
                            m_VehicleVO.DTCOID = m_strdtcoID;
                        }
                        // The operation name is passed through so the business layer can tell
                        // Modify from AddNewEquipment.
                        iRetVal = m_VehDetailsBO.UpdateVehicle(ref m_VehicleVO, iDateRangeCheck, appWindow.Globals.CurrentOperation);

                        if (iRetVal == 0)
                        {
                            // Called once after the update and again after the equipment reload
                            // below.
                            FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                            m_bResult = true;
                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            appWindow.Globals.CurrentOperation = "SaveOnModify";
                            SetButtons();
                            DisableAll();
                            SaveScreenValues();
                            m_bSaveSuccess = true;
                            iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                            if (iRetVal == 0)
                            {
                                FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                SetColumnWidth();
                                dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource, dbgrdEquipment.DataMember];
                                ((DataView)cm.List).AllowNew = false;
                            }
                            else
                            {
                                MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = false;
                            }
                        }
                        else
                        {
                            // Modify error handling: -200 reloads and redisplays as after a
                            // deleted record, and -180 shows EquipmentConcurrency.Delete and
                            // reloads the equipment grid. -201 marks a timestamp conflict, -1000
                            // handles a deleted site, -199 shows DTCOExist, and anything else
                            // shows error -180.
                            if (iRetVal == -200)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = true;

                                Globals.GetInstance().CurrentOperation = "DoubleClick";
                                SetButtons();
                                int retVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                if (retVal != 0)
                                {
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdSaveClick", "UIVehicleDetails");
                                }
                                else
                                {
                                    m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                }
                                if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                {
                                    int i = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                    m_iCurRec = i;
                                }
                                if (m_iCurRec < 0)
                                {
                                    ClearAll();
                                    UIVehicleList vehListUI = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                    return;
                                }
                                Show(ref dsVehicleDetails, m_iCurRec);
                                appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                return;
                            }
                            else if (iRetVal == -180)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("EquipmentConcurrency.Delete", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));
                                blnTimeStampError = true;
                            }
                            else if (iRetVal == -201)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = true;
                            }
                            else if (iRetVal == -1000)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SiteDeleted", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = false;
                                SetSendToOriginal(0);
                                this.tbcVehGeneral.SelectedIndex = 0;
                                // The site combo is refilled after the site removal. A null site
                                // code or data set shows error -151, but the lines after still
                                // run.
                                m_strSiteCode = DBGlobals.FillSiteCombo(cboAssignedSite, ref dsSite);
                                if (dsSite == null || m_strSiteCode == null)
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                // Resets the assigned site to the site shown in cboSite and
                                // records it in m_strAssignSite.
                                cboAssignedSite.Text = cboSite.Text;
                                m_strAssignSite = cboSite.Text;

                            }
                            else if (iRetVal == -199)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DTCOExist", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show(ErrorHandler.GetErrorMessage(-180, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                blnTimeStampError = false;
                            }
                        }
                    }
                    else if (appWindow.Globals.CurrentOperation == "AddNewEquipment")
                    {
                        if (CheckSiteChange() == true)
                        {
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().AssignedSiteChanged = true;
                            dCol = this.dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_site_valid_from"];
                            if (dCol != null)
                            {
                                dColIndex = dCol.Ordinal;
                                m_VehicleVO.SiteValidFrom = this.dsVehicleDetails.Tables["KT_VEHICLE"].Rows[this.m_iCurRec].ItemArray[dColIndex].ToString();
                            }
                        }

                        iRetVal = m_VehDetailsBO.UpdateVehicle(ref m_VehicleVO, iDateRangeCheck, appWindow.Globals.CurrentOperation);

                        if (iRetVal == 0)
                        {
                            FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                            m_bResult = true;
                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SaveSuccess", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            appWindow.Globals.CurrentOperation = "SaveOnModify";
                            SetButtons();
                            DisableAll();
                            SaveScreenValues();
                            m_bSaveSuccess = true;
                            iRetVal = m_VehDetailsBO.LoadEquipmentInfo(Convert.ToInt32(Globals.GetInstance().VehicleCode), ref dsVehEquipment);
                            if (iRetVal == 0)
                            {
                                FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                                dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                                SetColumnWidth();
                                dbgrdEquipment.DataSource = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource, dbgrdEquipment.DataMember];
                                ((DataView)cm.List).AllowNew = false;
                            }
                            else
                            {
                                MessageBox.Show(ErrorHandler.GetErrorMessage(-189, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = false;
                            }
                        }
                        else
                        {
                            if (iRetVal == -179)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = true;

                                Globals.GetInstance().CurrentOperation = "DoubleClick";
                                SetButtons();
                                int retVal = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                                if (retVal != 0)
                                {
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdSaveClick", "UIVehicleDetails");
                                }
                                else
                                {
                                    m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                }
                                if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                {
                                    int i = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                    m_iCurRec = i;
                                }
                                if (m_iCurRec < 0)
                                {
                                    ClearAll();
                                    UIVehicleList vehListUI = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                    return;
                                }
                                Show(ref dsVehicleDetails, m_iCurRec);
                                appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                return;
                            }
                            else if (iRetVal == -201)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = true;
                            }
                            else if (iRetVal == -1000)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.SiteDeleted", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                blnTimeStampError = false;
                                SetSendToOriginal(0);
                                this.tbcVehGeneral.SelectedIndex = 0;
                                m_strSiteCode = DBGlobals.FillSiteCombo(cboAssignedSite, ref dsSite);
                                if (dsSite == null || m_strSiteCode == null)
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                cboAssignedSite.Text = cboSite.Text;
                                m_strAssignSite = cboSite.Text;
                            }
                            else if (iRetVal == -199)
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DTCOExist", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show(ErrorHandler.GetErrorMessage(-180, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                blnTimeStampError = false;
                            }
                        }
                    }
                }
                // Reached by every path that did not return, including rule failures in the
                // validation chain. The vehicle list for the assigned site is reloaded in all
                // those cases, and error -169 is shown if that fails.
                int retVal1 = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
                if (retVal1 != 0)
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-169, Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdSaveClick", "UIVehicleDetails");
                }
                // After a timestamp conflict the form returns to DoubleClick view mode. It shows
                // the row found by GetOriginalRowId for the vehicle code, or the vehicle list
                // screen when the list is empty. Convert.ToInt32 on an empty code would throw and
                // end in the catch block.
                if (blnTimeStampError == true)
                {
                    Globals.GetInstance().CurrentOperation = "DoubleClick";
                    SetButtons();
                    if (dsVehicleDetails.Tables["kt_vehicle"].Rows.Count > 0)
                    {
                        Show(ref dsVehicleDetails, GetOriginalRowId(Convert.ToInt32(m_VehicleVO.VehicleCode)));
                        txtEquipmentComments.Enabled = false;
                    }
                    else
                    {
                        UIVehicleList vehListUI = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                        return;
                    }
                    FetchNewTimeStamp(m_VehicleVO.VehicleCode.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Logger.GetInstance().Log("Error : " + ex.Message, "CmdSaveClick", "UIVehicleDetails");
            }

            // Restores the cursor captured at the start; reached after normal completion and after
            // the catch block.
            System.Windows.Forms.Cursor.Current = currCursor;
        }
        #endregion
    }
    #endregion  
}
