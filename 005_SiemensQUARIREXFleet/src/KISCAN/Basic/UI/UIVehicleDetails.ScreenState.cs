/*
 * Manages the screen state of the vehicle details form. It snapshots the control values into
 * fields and writes them back, copies a vehicle's loaded tachograph details into the shared
 * vehicle value object, and sets which fields and buttons can be used. A current-operation string
 * ("Add", "Modify", "AddNewEquipment", "DoubleClick", "SaveOnAdd", "SaveOnModify") picks the
 * button layout in SetButtons and decides what the Clear button does. Cancelling a modification
 * reverts the vehicle dataset and restores the last snapshot taken by SaveScreenValues, so the
 * restored screen is only as current as that snapshot. Entering an editing mode reloads the
 * vehicle timestamp into a global. The UI handlers, the snapshot methods, FillFromDataset and
 * GetOriginalRowId catch their own exceptions, show a localized error box and log the message,
 * while the timestamp and check helpers let exceptions reach their caller.
 */
#region Namespaces

using System;
using System.Data;
using System.IO.IsolatedStorage;
using System.ComponentModel;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

#endregion Namespaces
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    #region Class Definition

    public partial class UIVehicleDetails : System.Windows.Forms.Form
    {
        #region Private Function

        /// <summary>
        /// Hands the vehicle object straight to the business layer and returns its integer result
        /// unchanged. The parameter shadows the field of the same name, so the object the caller
        /// passes is the one checked, not the form's own field.
        /// </summary>
        private int CheckChartExists(VOVehicle m_VehicleVO)
        {
            int iRetValue = m_VehDetailsBO.CheckChartExists(m_VehicleVO);
            return iRetValue;
            
        }
        /// <summary>
        /// Same pass-through as CheckChartExists, for the start-date range check. The meaning of
        /// the returned code is decided entirely by m_VehDetailsBO.CheckStartDateRange.
        /// </summary>
        private int CheckStartDateRange(VOVehicle m_VehicleVO)
        {
            int iRetValue = m_VehDetailsBO.CheckStartDateRange(m_VehicleVO);
            return iRetValue;
        }

        /// <summary>
        /// Copies the tachograph settings for the equipment row at m_index into m_VehicleVO. Only a
        /// row whose first column reads "Tachograph" is handled, and any other type leaves the
        /// value object untouched. Every field is read from row 0 of the loaded details table. A
        /// column missing from that table is skipped, because the DataColumnCollection name indexer
        /// returns null for an unknown name. An empty details table or an out-of-range m_index
        /// throws, which ends in the catch block below.
        /// </summary>
        private void FillFromDataset(int m_index)
        {
            try
            {
                Logger.GetInstance().Log("Function called to show Equipment details", "FillFromDataset", "UIVehicleDetails");

                String sEquipType = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_index].ItemArray[0].ToString();
                if (sEquipType == "Tachograph")
                {
                    // The global flag is set before the load is attempted, so it stays 1 even when
                    // LoadTachographDetails returns an error code.
                    appWindow.Globals.m_TachographSelected = 1;
                    dsTCODetails = new DataSet();
                    // iRetValue here is the shared field. A result of 0 is taken as success, and
                    // any other code skips the whole copy. The vehicle code is converted to Int32,
                    // so a non-numeric code throws and is reported by the catch block.
                    iRetValue = m_VehDetailsBO.LoadTachographDetails(System.Convert.ToInt32(appWindow.Globals.VehicleCode), ref dsTCODetails);
                    if (iRetValue == 0)
                    {
                        m_VehicleVO.EquipmentType = "Tachograph";
                        m_VehicleVO.EquipmentType = ResourceHandler.GetValue("Equipment.Tachograph", Globals.GetInstance().Culture);
                        // dCol and dColIndex are shared fields reused for every column below. Each
                        // block looks the column up by name and then reads the cell by its ordinal
                        // position.
                        dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_two_drv_tco"];
                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            // A stored value of "1" maps to "true", and anything else, including
                            // an empty or DBNull cell (whose ToString is empty), maps to "false".
                            if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "1")
                            {
                                m_VehicleVO.DriverTachograph = "true";
                            }
                            else
                            {
                                m_VehicleVO.DriverTachograph = "false";
                            }
                        }
                        dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_tco_id"];
                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            // An empty cell gives an empty tachograph type; otherwise the raw cell
                            // text is stored unchanged.
                            if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "")
                            {
                                m_VehicleVO.TachographType = "";
                            }
                            else
                            {
                                m_VehicleVO.TachographType = dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString();
                            }
                        }
                        dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_used_tco_chart"];
                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "")
                            {
                                m_VehicleVO.UsedTachographChart = "";
                            }
                            else
                            {
                                // Two-step lookup. The cell value is appended to "UsedTCOChart."
                                // to form a resource key, that key is localized for the current
                                // culture, and the localized text is then used as the key into
                                // m_arrUsedTcoChart. For a cell holding "3", the resource key is
                                // "UsedTCOChart.3". The cast throws if the stored entry is not a
                                // string.
                                m_VehicleVO.UsedTachographChart = (string)m_arrUsedTcoChart[ResourceHandler.GetValue("UsedTCOChart." + dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString(), Globals.GetInstance().Culture)];
                            }
                        }
                        dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_meas_range"];
                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            if (dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString() == "")
                            {
                                m_VehicleVO.MeasuringRange = "";
                            }
                            else
                            {
                                // Unlike the used-chart field, the measuring range keeps the
                                // localized text from the "MeasuringRange." resource key itself,
                                // with no second table lookup.
                                m_VehicleVO.MeasuringRange = ResourceHandler.GetValue("MeasuringRange." + dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString(), Globals.GetInstance().Culture);
                            }
                        }
                        dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_equipment_comment"];
                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            // Equipment comments and consumption recording are copied without an
                            // empty check, so a DBNull cell becomes an empty string through
                            // ToString.
                            m_VehicleVO.EquipmentComments = dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString();
                        }
                        dCol = dsTCODetails.Tables["kt_vehicle_tco_details"].Columns["kf_cons_recording"];
                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            m_VehicleVO.ConsumptionRecording = dsTCODetails.Tables["kt_vehicle_tco_details"].Rows[0].ItemArray[dColIndex].ToString();
                        }
                        // Swaps the details dataset for an empty one once the values are copied,
                        // so the loaded rows are not kept on the form.
                        dsTCODetails = new DataSet();
                    }
                }
            }
            catch (Exception err)
            {
               
                // The error is shown and logged, and the method then returns normally, so
                // m_VehicleVO may be only partly filled.
                MessageBox.Show((ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture)), (ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "FillFromDataset", "UIVehicleDetails");
            }
        }

        /// <summary>
        /// Scans kt_vehicle for the row whose column at position 11 equals inVehicleCode and
        /// returns that row's index. For example, if that column holds 5, 9 and 12 in rows 0 to 2,
        /// a code of 9 gives 1. The first match wins. When nothing matches, the result is 0, the
        /// same as a match in the first row.
        /// </summary>
        private int GetOriginalRowId(int inVehicleCode)
        {
            try
            {
                int outCode = 0;
                for (int i = 0; i < dsVehicleDetails.Tables["kt_vehicle"].Rows.Count; i++)
                {
                    // Convert.ToInt32 throws on a DBNull or non-numeric cell, which ends the scan
                    // in the catch block.
                    if (inVehicleCode == System.Convert.ToInt32(dsVehicleDetails.Tables["kt_vehicle"].Rows[i].ItemArray[11]))
                    {
                        outCode = i;
                        break;
                    }
                }
                return outCode;
            }
            catch (Exception err)
            {
                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleList.CommonError", Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "GetOriginalRowId", "UIVehicleDetails");
                // -1 is returned only after an exception, once the error message has been shown
                // and logged.
                return -1;
            }

        }
        /// <summary>
        /// Reloads the vehicle's timestamp from the database into Globals.strTimeStamp_Vehicle. On
        /// a non-zero return code the global keeps its previous value, yet blnTimeStampError is
        /// still cleared whenever the last line is reached.
        /// </summary>
        private void FetchNewTimeStamp(string VehicleCode)
        {
            // Clearing first removes rows from any earlier fetch, so Tables[0].Rows[0] reflects
            // only this query's result.
            DsTimestamp.Clear();
            int iRetValue = m_DBMaster.GetVehicleTimeStamp(VehicleCode, ref DsTimestamp);
            if (iRetValue == 0)
            {
                // Takes the first cell of the first row. An empty result table throws here, and
                // since this method has no catch, the exception reaches the caller.
                Globals.strTimeStamp_Vehicle = DsTimestamp.Tables[0].Rows[0][0].ToString();
            }
            blnTimeStampError = false;
        }
        /// <summary>
        /// Same as FetchNewTimeStamp, but the vehicle code is read from
        /// appWindow.Globals.VehicleCode instead of being passed in.
        /// </summary>
        private void FetchNewTimeStamp_1()
        {
            DsTimestamp.Clear();
            int iRetValue = m_DBMaster.GetVehicleTimeStamp(appWindow.Globals.VehicleCode, ref DsTimestamp);
            if (iRetValue == 0)
            {
                Globals.strTimeStamp_Vehicle = DsTimestamp.Tables[0].Rows[0][0].ToString();
            }
            blnTimeStampError = false;
        }
        #endregion Private Function

        #region Controls Events

        #region cmdClear_Click

        // Description		: To handle the functionality associated with the event raised when Clear button is clicked
        private void CmdClearClick(System.Object sender, System.EventArgs e)
        {
            // What Clear does depends on the current operation string. In "Add" mode it clears
            // either only the equipment tab or the whole form. In "Modify" mode it discards the
            // edits and returns to read-only browsing. In "AddNewEquipment" mode it clears only
            // the equipment tab. Any other operation value does nothing.
            try
            {
                Logger.GetInstance().Log("Clear button clicked", "CmdClearClick", "UIVehicleDetails");
                String status = appWindow.Globals.CurrentOperation;
                switch (status)
                {
                    case "Add":
                        // If the general data is saved but the equipment is not, only the
                        // equipment tab is reset, and the stored general record stays on screen.
                        if (m_iTbGeneralSaved == 1 && m_iTbEquipmentSaved == 0)
                        {
                            // This section is used when Clear button is clicked after general data has already been saved
                            ClearTBEquipment();
                            // EquipmentType is reset to null together with the tab, so the value
                            // object does not keep the cleared selection.
                            m_VehicleVO.EquipmentType = null;
                            txtEquipmentComments.Enabled = false;
                        }
                        else
                        {
                            // This section is for clearing up of the general data and its corresponding controls
                            ClearAll();
                            // After a full clear, the default transport type comes from settings
                            // in a fixed priority: Others, then Goods, then Passenger. If none of
                            // them is true, the combo is not set here.
                            if (Convert.ToBoolean(Globals.GetInstance().Settings["Others"]))
                            {
                                cboTransportType.Text = ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture);
                            }
                            else if (Convert.ToBoolean(Globals.GetInstance().Settings["Goods"]))
                            {
                                cboTransportType.Text = ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture);
                            }
                            else if (Convert.ToBoolean(Globals.GetInstance().Settings["Passenger"]))
                            {
                                cboTransportType.Text = ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture);
                            }
                            txtEquipmentComments.Enabled = false;
                            txtRegistrationNo.Focus();
                        }
                        break;
                    case "Modify":
                        // RejectChanges reverts any uncommitted edits in the vehicle dataset.
                        // LoadScreenValues then puts back whatever the last SaveScreenValues call
                        // captured.
                        dsVehicleDetails.RejectChanges();
                        ClearAll();
                        LoadScreenValues();
                        DisableAll();
                        // These button states match the ones SetButtons applies for "DoubleClick",
                        // which is set as the operation just below, so the form ends in its browse
                        // state.
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdAddNewEquipment.Enabled = true;
                        cmdDeleteEquipment.Enabled = true;
                        appWindow.Globals.CurrentOperation = "DoubleClick";
                        break;
                    case "AddNewEquipment":
                        ClearTBEquipment();
                        m_VehicleVO.EquipmentType = null;
                        cboEquipmentType.Focus();
                        break;
                } //End of switch(btnStatus)
            }
            catch (Exception err)
            {
                MessageBox.Show((ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture)), (ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "CmdClearClick", "UIVehicleDetails");
            }
        }

        #endregion cmdClear_Click

        #region SaveScreenValues

        //Description			:To assign the screen values to the variables to facilitate the screen change
        private void SaveScreenValues()
        {
            // Snapshots the trimmed text of every control into the m_str fields, for
            // LoadScreenValues to restore later. Check boxes are stored as "1" or "0", the
            // consumption option as "0", "2" or "5", and each status group as "0", "1" or "2" plus
            // its value text. The dirty flag is cleared at the end, and only when no exception
            // occurred.
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables", "SaveScreenValues", "UIVehicleDetails");
                m_strRegNo = txtRegistrationNo.Text.Trim();
                m_strVehCode = txtVehicleCode.Text.Trim();
                m_strRegDate = txtRegistrationDate.Text.Trim();
                m_strMake = txtMake.Text.Trim();
                m_strModel = txtModel.Text.Trim();
                m_strVIN = txtVIN.Text.Trim();
                m_strLastODOEntry = txtLastOdoEntry.Text.Trim();
                m_strDtLastODOEntry = txtDtLastOdoEntry.Text.Trim();
                m_strAssignSite = cboAssignedSite.Text.Trim();
                m_strTransType = cboTransportType.Text.Trim();
                m_strComments = txtComments.Text.Trim();
                m_strTyreSize = txtTyreSize.Text.Trim();
                // The country is stored by SelectedValue rather than by text. A null SelectedValue
                // throws here, which skips the rest of the snapshot and leaves m_bDirty unchanged.
                m_strRegCountry = cboRegCountry.SelectedValue.ToString();
                m_strPuchaseDt = txtPurchaseDate.Text.Trim();
                m_strDisposalDt = txtDisposalDate.Text.Trim();
                m_strHarshBkBorder = txtHarshBreakBorder.Text.Trim();
                m_strTargetCons = txtTargetCons.Text.Trim();
                m_strFreightCap = txtFreightCap.Text.Trim();
                m_strNetLoad = txtNetLoad.Text.Trim();
                m_strMaxWeight = txtMaxWeight.Text.Trim();
                m_strGreenBandMin = txtGreenBandMin.Text.Trim();
                m_strGreenBandMax = txtGreenBandMax.Text.Trim();
                m_strIdleRangeMin = txtIdleRangeMin.Text.Trim();
                m_strIdleRangeMax = txtIdleRangeMax.Text.Trim();
                m_strEquipType = cboEquipmentType.Text.Trim();
                if (chk2DriverTco.Checked)
                {
                    m_str2DrvTCO = "1";
                }
                else
                {
                    m_str2DrvTCO = "0";
                }
                m_strTCOType = cboTachographType.Text.Trim();
                m_strUsedTCOChart = cboUsedTcoChart.Text.Trim();
                m_strMeasRange = cboMeasuringRange.Text.Trim();
                // When none of the three consumption options is checked, m_strConsRecord keeps its
                // previous value.
                if (optNone.Checked)
                {
                    m_strConsRecord = "0";
                }
                else if (opt2Litres.Checked)
                {
                    m_strConsRecord = "2";
                }
                else if (opt5Liters.Checked)
                {
                    m_strConsRecord = "5";
                }
                m_strEquipComments = txtEquipmentComments.Text.Trim();
                if (chkRPMProfile.Checked)
                {
                    m_strRPMProfile = "1";
                }
                else
                {
                    m_strRPMProfile = "0";
                }
                if (chkSpdProfile.Checked)
                {
                    m_strSpdProfile = "1";
                }
                else
                {
                    m_strSpdProfile = "0";
                }
                // Each status-one option is tested separately. Value text is captured only for the
                // fuel-consumption and free-text options, so with the off option the previous
                // m_strStatusOneValue stays.
                if (optStatusOneOff.Checked)
                {
                    m_strStatusOne = "0";
                }
                if (optFuelConsOne.Checked)
                {
                    m_strStatusOne = "1";
                    m_strStatusOneValue = cboFuelConsOne.Text;
                }
                if (optStatusOne.Checked)
                {
                    m_strStatusOne = "2";
                    m_strStatusOneValue = txtStatusOne.Text;
                }
                // Status two uses the same "0", "1", "2" encoding as status one.
                if (optStatusTwoOff.Checked)
                {
                    m_strStatusTwo = "0";
                }
                if (optFuelConsTwo.Checked)
                {
                    m_strStatusTwo = "1";
                    m_strStatusTwoValue = cboFuelConsTwo.Text;
                }
                if (optStatusTwo.Checked)
                {
                    m_strStatusTwo = "2";
                    m_strStatusTwoValue = txtStatusTwo.Text;
                }

                m_bDirty = false;
            }
            catch (Exception err)
            {
                MessageBox.Show((ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture)), (ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "SaveScreenValues", "UIVehicleDetails");
            }
        }

        #endregion SaveScreenValues

        #region LoadScreenValues

        // Description		: To load the previously saved overview details onto the screen
        private void LoadScreenValues()
        {
            // Reverses SaveScreenValues by writing the snapshot fields back into the controls with
            // the same encodings. A code outside the known set leaves the matching option buttons
            // as they are.
            try
            {
                Logger.GetInstance().Log("Function called to load the values in the variables onto the screen", "LoadScreenValues", "UIVehicleDetails");

                txtRegistrationNo.Text = m_strRegNo;
                txtVehicleCode.Text = m_strVehCode;
                txtRegistrationDate.Text = m_strRegDate;
                txtMake.Text = m_strMake;
                txtModel.Text = m_strModel;
                txtVIN.Text = m_strVIN;
                txtLastOdoEntry.Text = m_strLastODOEntry;
                txtDtLastOdoEntry.Text = m_strDtLastODOEntry;
                cboAssignedSite.Text = m_strAssignSite;
                cboTransportType.Text = m_strTransType;
                txtComments.Text = m_strComments;
                txtTyreSize.Text = m_strTyreSize;
                txtPurchaseDate.Text = m_strPuchaseDt;
                txtDisposalDate.Text = m_strDisposalDt;
                // The country is restored by value, matching how SaveScreenValues stored
                // SelectedValue.
                cboRegCountry.SelectedValue = m_strRegCountry;
                txtHarshBreakBorder.Text = m_strHarshBkBorder;
                txtTargetCons.Text = m_strTargetCons;
                txtFreightCap.Text = m_strFreightCap;
                txtNetLoad.Text = m_strNetLoad;
                txtMaxWeight.Text = m_strMaxWeight;
                txtGreenBandMin.Text = m_strGreenBandMin;
                txtGreenBandMax.Text = m_strGreenBandMax;
                txtIdleRangeMax.Text = m_strIdleRangeMax;
                txtIdleRangeMin.Text = m_strIdleRangeMin;
                cboEquipmentType.Text = m_strEquipType;
                if (m_str2DrvTCO == "1")
                {
                    chk2DriverTco.Checked = true;
                }
                else
                {
                    chk2DriverTco.Checked = false;
                }
                cboTachographType.Text = m_strTCOType;
                cboUsedTcoChart.Text = m_strUsedTCOChart;
                cboMeasuringRange.Text = m_strMeasRange;
                // Only visible DTCO date boxes are filled from m_strStartDate and m_strEndDate.
                // ToDateTime throws on text that is not a date, which aborts the rest of the
                // restore through the catch block.
                if (txtDTCOStartDt.Visible) txtDTCOStartDt.Text = System.Convert.ToDateTime(m_strStartDate).ToShortDateString();
                if (txtDTCOEndDate.Visible) txtDTCOEndDate.Text = System.Convert.ToDateTime(m_strEndDate).ToShortDateString();
                if (m_strConsRecord == "0")
                {
                    optNone.Checked = true;
                }
                else if (m_strConsRecord == "2")
                {
                    opt2Litres.Checked = true;
                }
                else if (m_strConsRecord == "5")
                {
                    opt5Liters.Checked = true;
                }
                txtEquipmentComments.Text = m_strEquipComments;
                if (m_strSpdProfile == "1")
                {
                    chkSpdProfile.Checked = true;
                }
                else
                {
                    chkSpdProfile.Checked = false;
                }
                if (m_strRPMProfile == "1")
                {
                    chkRPMProfile.Checked = true;
                }
                else
                {
                    chkRPMProfile.Checked = false;
                }
                if (m_strStatusOne == "0")
                {
                    optStatusOneOff.Checked = true;
                }
                // Checking fuel consumption for one status group unchecks it in the other. If both
                // snapshots hold "1", status two wins, because it is applied last and unchecks
                // status one.
                if (m_strStatusOne == "1")
                {
                    optFuelConsOne.Checked = true;
                    cboFuelConsOne.Text = m_strStatusOneValue;
                    optFuelConsTwo.Checked = false;
                }
                if (m_strStatusOne == "2")
                {
                    optStatusOne.Checked = true;
                    txtStatusOne.Text = m_strStatusOneValue;
                }
                if (m_strStatusTwo == "0")
                {
                    optStatusTwoOff.Checked = true;
                }
                if (m_strStatusTwo == "1")
                {
                    optFuelConsTwo.Checked = true;
                    cboFuelConsTwo.Text = m_strStatusTwoValue;
                    optFuelConsOne.Checked = false;
                }
                if (m_strStatusTwo == "2")
                {
                    optStatusTwo.Checked = true;
                    txtStatusTwo.Text = m_strStatusTwoValue;
                }
                // These blocks set the final text of both DTCO date boxes from strEndDate and
                // strStDate, formatted by CommonFunctions.DateToString. A blank or whitespace
                // value empties the box.
                if (strEndDate.Trim() != "")
                {
                    txtDTCOEndDate.Text = CommonFunctions.DateToString(System.Convert.ToDateTime(strEndDate));
                }
                else
                {
                    txtDTCOEndDate.Text = "";
                }
                if (strStDate.Trim() != "")
                {
                    txtDTCOStartDt.Text = CommonFunctions.DateToString(System.Convert.ToDateTime(strStDate));
                }
                else
                {
                    txtDTCOStartDt.Text = "";
                }
            }
            catch (Exception err)
            {
                MessageBox.Show((ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture)), (ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "LoadScreenValues", "UIVehicleDetails");
            }
        }

        #endregion LoadScreenValues

        #region CboEquipmentTypeSelectedIndexChanged

        // Description		: To handle the functionality associated with the event raised when different equipment is selected from the equipment combo onTabEquipment
        private void CboEquipmentTypeSelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Shows the tachograph group only when the selected entry maps to "Analogue
            // Tachograph" in m_arrEquipmentType, which is keyed by the combo's display text.
            // m_strEquipName records which branch was taken: "Tachograph", "Other" or empty.
            // Equipment comments start disabled and are enabled only while adding, modifying or
            // adding new equipment.
            try
            {
                Logger.GetInstance().Log("Equipment type changed", "CboEquipmentTypeSelectedIndexChanged", "UIVehicleDetails");
                txtEquipmentComments.Enabled = false;
                if (cboEquipmentType.Text != "")
                {
                    // The display text serves only as the key, and the comparison uses the value
                    // stored under it.
                    if (m_arrEquipmentType[cboEquipmentType.Text].ToString() == "Analogue Tachograph")
                    {
                        grpbxTachograph.Show();
                        // For the analogue type, the DTCO, calibration and additional-recording
                        // groups are hidden, and the add and delete equipment buttons are shown.
                        grpbxDTCO.Hide();
                        grpbxCalibData.Hide();
                        grpbxAddDataRecrd.Hide();
                        cmdAddNewEquipment.Show();
                        cmdDeleteEquipment.Show();
                        m_strEquipName = "Tachograph";
                        // This handler reads the operation from Globals.GetInstance(), while the
                        // other handlers here read appWindow.Globals.
                        if (Globals.GetInstance().CurrentOperation == "Add" || Globals.GetInstance().CurrentOperation == "Modify" || Globals.GetInstance().CurrentOperation == "AddNewEquipment")
                        {
                            txtEquipmentComments.Enabled = true;
                        }
                    }
                    else
                    {
                        // To display all other types of equipment as per the customer requirement
                        grpbxTachograph.Hide();
                        // For other equipment types only the tachograph group is hidden here, so
                        // the remaining groups keep their current visibility.
                        m_strEquipName = "Other";
                        if (Globals.GetInstance().CurrentOperation == "Add" || Globals.GetInstance().CurrentOperation == "Modify" || Globals.GetInstance().CurrentOperation == "AddNewEquipment")
                        {
                            txtEquipmentComments.Enabled = true;
                        }
                    }
                }
                else
                {
                    // An empty selection hides the tachograph group and locks the comments box
                    // whatever the current operation is.
                    grpbxTachograph.Hide();
                    txtEquipmentComments.Enabled = false;
                    m_strEquipName = "";
                }
            }
            catch (Exception err)
            {
                MessageBox.Show((ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture)), (ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "CboEquipmentTypeSelectedIndexChanged", "UIVehicleDetails");
            }
        }
        #endregion CboEquipmentTypeSelectedIndexChanged

        #region cboTransportType_SelectedIndexChanged

        /// <summary>
        /// Empty handler, so changing the transport type has no side effects.
        /// </summary>
        private void CboTransportTypeSelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
        }

        #endregion cboTransportType_SelectedIndexChanged

        #endregion Controls Events

        #region SetButtons

        /* Function Name	: SetButtons()
        *  Description		: This function will enable and disable the buttons
        */

        public void SetButtons()
        {
            // Maps the current operation string to an enabled state for every command button.
            // "Add" enables the fields and allows only Save and Clear. "Modify" and
            // "AddNewEquipment" enable editing with navigation and first refresh the vehicle
            // timestamp. "DoubleClick", "SaveOnAdd" and "SaveOnModify" lock the fields and allow
            // the record actions, and of these only "SaveOnAdd" also disables navigation. An
            // unrecognized operation leaves every control as it is.
            try
            {
                Logger.GetInstance().Log("Inside Set buttons function, button clicked = " + appWindow.Globals.CurrentOperation, "SetButtons", "UIVehicleDetails");
                switch (appWindow.Globals.CurrentOperation)
                {
                    case "Add":
                        EnableAll();
                        cmdAdd.Enabled = false;
                        cmdModify.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdFirst.Enabled = false;
                        cmdPrevious.Enabled = false;
                        cmdNext.Enabled = false;
                        cmdLast.Enabled = false;
                        cmdAddNewEquipment.Enabled = false;
                        cmdDeleteEquipment.Enabled = false;
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;
                        // Equipment comments stay locked until an equipment type is chosen, at
                        // which point CboEquipmentTypeSelectedIndexChanged enables them.
                        txtEquipmentComments.Enabled = false;
                        break;
                    case "Modify":
                        EnableAll();
                        // To enable some buttons & disable the other buttons
                        //Fetch from DB and store into Global.
                        FetchNewTimeStamp(appWindow.Globals.VehicleCode.ToString());
                        // Because the timestamp is fetched as editing starts,
                        // Globals.strTimeStamp_Vehicle holds the record's timestamp as of that
                        // moment.
                        cmdModify.Enabled = false;
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAdd.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdAddNewEquipment.Enabled = true;
                        cmdDeleteEquipment.Enabled = false;
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;
                        break;
                    case "AddNewEquipment":
                        EnableAll();
                        //Fetch from DB and store into Global.
                        FetchNewTimeStamp(appWindow.Globals.VehicleCode.ToString());
                        // Same button set as "Modify"; only the operation name differs.
                        cmdModify.Enabled = false;
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAdd.Enabled = false;
                        cmdDelete.Enabled = false;
                        cmdAddNewEquipment.Enabled = true;
                        cmdDeleteEquipment.Enabled = false;
                        cmdClear.Enabled = true;
                        cmdSave.Enabled = true;
                        break;
                    // Read-only browse state: fields are locked, Save and Clear are off, and all
                    // navigation and record actions are available. CmdClearClick leaves the form
                    // in this same state when it cancels a modification.
                    case "DoubleClick":
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAddNewEquipment.Enabled = true;
                        cmdDeleteEquipment.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        break;
                    // After a new vehicle is saved, navigation stays disabled, unlike
                    // "SaveOnModify" and "DoubleClick", which enable it.
                    case "SaveOnAdd":
                        DisableAll();
                        cmdSave.Enabled = false;
                        cmdClear.Enabled = false;
                        cmdFirst.Enabled = false;
                        cmdPrevious.Enabled = false;
                        cmdNext.Enabled = false;
                        cmdLast.Enabled = false;
                        cmdAddNewEquipment.Enabled = true;
                        cmdDeleteEquipment.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        break;
                    case "SaveOnModify":
                        DisableAll();
                        cmdClear.Enabled = false;
                        cmdSave.Enabled = false;
                        cmdFirst.Enabled = true;
                        cmdPrevious.Enabled = true;
                        cmdNext.Enabled = true;
                        cmdLast.Enabled = true;
                        cmdAddNewEquipment.Enabled = true;
                        cmdDeleteEquipment.Enabled = true;
                        cmdAdd.Enabled = true;
                        cmdModify.Enabled = true;
                        cmdDelete.Enabled = true;
                        break;
                }
            }
            catch (Exception err)
            {
                // The error is reported and logged, and any buttons set before the failure keep
                // their new state.
                MessageBox.Show((ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture)), (ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "SetButtons", "UIVehicleDetails");
            }
        }

        #endregion SetButtons
    }

    #endregion Class Definition
}
