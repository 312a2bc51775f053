/*
 * Supports the equipment part of the vehicle details form. It loads a vehicle's equipment rows
 * into a grid, styles that grid, reacts when a row is double-clicked and disables whole groups of
 * input controls. LoadEquipmentInfo fills the shared dataset dsVehEquipment through the business
 * object, binds it and then calls SetColumnWidth, which relies on the grid's DataMember already
 * being set. The double-click handler reads from the same dataset and switches the global current
 * operation to "DoubleClick" unless a modify is already in progress. ReceiveCallback and
 * ResultedCallback answer an outside caller: the first decides from the current operation whether
 * there are unsaved changes and may return the save button as the control to focus, and the second
 * reports m_bResult.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    #region Namespaces

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
    using Siemens.QUARIREX.Fleet.KISCAN.Common;
    using System.Resources;

    #endregion

    public partial class UIVehicleDetails : System.Windows.Forms.Form
    {
        #region Callback Functions

        /// <summary>
        /// Returns the save button only when there are unsaved changes and the user answers Yes to
        /// the save prompt; in every other case it returns null, so a caller can treat a non-null
        /// result as the control to focus before saving.
        /// </summary>
        public object ReceiveCallback(object objRetVal)
        {
            int saveFlag;
            // Dirty state is recomputed only for the three operations below; for any other
            // operation value m_bDirty keeps whatever it held before. "Add" and "Modify" are
            // matched exactly, while the new-equipment case is matched after lower-casing, so
            // "AddNewEquipment" also qualifies.
            if (appWindow.Globals.CurrentOperation == "Add")
            {
                // A flag of 1 means changes were found; any other value counts as clean.
                saveFlag = CheckForChanges();
                if (saveFlag == 1)
                {
                    m_bDirty = true;
                }
                else
                {
                    m_bDirty = false;
                }
            }
            else if (appWindow.Globals.CurrentOperation == "Modify")
            {
                // Modify mode uses CheckIfModifyDone instead of CheckForChanges, but the same rule
                // applies: only 1 marks the form dirty.
                saveFlag = CheckIfModifyDone();
                if (saveFlag == 1)
                {
                    m_bDirty = true;
                }
                else
                {
                    m_bDirty = false;
                }
            }
            else if (appWindow.Globals.CurrentOperation.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "addnewequipment")
            {
                // Adding new equipment reuses the Add-mode check.
                saveFlag = CheckForChanges();
                if (saveFlag == 1)
                {
                    m_bDirty = true;
                }
                else
                {
                    m_bDirty = false;
                }
            }

            // Example: with operation "Modify" and CheckIfModifyDone returning 1, m_bDirty becomes
            // true and the localized prompt appears; Yes returns cmdSave and No returns null.
            if (m_bDirty)
            {
                // Used to store the control to which the focus is to be transferred
                // if this button is maintained in the Track across the object, when one object is 
                // closed, the reference will become NULL and there will be no reference track
                Control transferFocusCtrl = this.cmdSave;
                //Get the message box
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    return transferFocusCtrl;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Hands back the boxed m_bResult whatever the argument is; its value is whatever the rest
        /// of the form last stored there.
        /// </summary>
        public object ResultedCallback(object objRetVal)
        {
            return m_bResult;
        }

        #endregion

        #region Equipment Functions

        /// <summary>
        /// Fills dsVehEquipment with the equipment for the given vehicle code through the business
        /// object and shows it in the grid; any failure is logged and reported with the common
        /// error message instead of being thrown.
        /// </summary>
        private void LoadEquipmentInfo(int inVehCode)
        {
            try
            {
                Logger.GetInstance().Log("Function called to load the equipment information", "LoadEquipmentInfo", "UIVehicleDetails");
                // The dataset is passed by ref, so the business object may fill or replace the
                // form's field; the returned record count is kept only in a local.
                int maxRecords = m_VehDetailsBO.LoadEquipmentInfo(inVehCode, ref this.dsVehEquipment);
                // Binding with the table name must come before SetColumnWidth, because that method
                // maps its table style to the grid's DataMember.
                dbgrdEquipment.SetDataBinding(dsVehEquipment, "KT_EQUIPMENT_MASTER");
                this.SetColumnWidth();
                dbgrdEquipment.DataSource = this.dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"];
                // The currency manager is looked up on appWindow's binding context with the grid's
                // current source and member. For a DataTable source its list is a DataView, and
                // turning off AllowNew stops the grid from offering an empty row for new entries.
                CurrencyManager currencyMgr = (CurrencyManager)appWindow.BindingContext[dbgrdEquipment.DataSource, dbgrdEquipment.DataMember];
                ((DataView)currencyMgr.List).AllowNew = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "LoadEquipmentInfo", "UIVehicleDetails");
            }
        }

        /// <summary>
        /// Configures the grid's table style. The indexing below needs at least eight column
        /// styles; with fewer, the index throws, the catch runs and the common error is shown.
        /// </summary>
        private void SetColumnWidth()
        {
            try
            {
                Logger.GetInstance().Log("Function called to set the column width in Equipment grid", "SetColumnWidth", "UIVehicleDetails");
                // Mapping to the current DataMember is what ties this style to the bound table; a
                // style whose mapping name matches no table is not applied by the grid.
                m_tsEquipmentList.MappingName = dbgrdEquipment.DataMember;
                // The style is added on the first load only; the column settings below always
                // address TableStyles[0], the first style in the collection.
                if (!dbgrdEquipment.TableStyles.Contains(m_tsEquipmentList))
                    dbgrdEquipment.TableStyles.Add(m_tsEquipmentList);
                // Only the first four columns get localized headers, and the header of column 4 is
                // blanked.
                dbgrdEquipment.TableStyles[0].GridColumnStyles[0].HeaderText = ResourceHandler.GetValue("VehicleDetails.EquipHeader1", Globals.GetInstance().Culture); 
                dbgrdEquipment.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdStartDate", Globals.GetInstance().Culture);				
                dbgrdEquipment.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdEndDate", Globals.GetInstance().Culture);		
                dbgrdEquipment.TableStyles[0].GridColumnStyles[3].HeaderText = ResourceHandler.GetValue("VehicleDetails.GrdComments", Globals.GetInstance().Culture);
                dbgrdEquipment.TableStyles[0].GridColumnStyles[4].HeaderText = "";
                // Widths of zero hide columns 4 to 7 while they stay in the style; the
                // double-click handler still reads column 4 through the grid indexer.
                dbgrdEquipment.TableStyles[0].GridColumnStyles[0].Width = 250;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[1].Width = 100;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[2].Width = 100;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[3].Width = 350;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[4].Width = 0;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[5].Width = 0;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[6].Width = 0;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[7].Width = 0;
                // The four visible columns are made read-only, so their cells cannot be edited in
                // place.
                dbgrdEquipment.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
                dbgrdEquipment.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
                dbgrdEquipment.TableStyles[0].HeaderBackColor = Color.DarkGray;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), 
                                  ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "SetColumnWidth", "UIVehicleDetails");
            }
        }

        /// <summary>
        /// Loads the clicked equipment row into the Transaction tab and, unless the form is already
        /// modifying, moves it into "DoubleClick" mode.
        /// </summary>
        private void dbgrdEquipmentItemDoubleClicked(object sender, System.EventArgs ne)
        {
            try
            {
                Logger.GetInstance().Log("An item in the Equipment grid double clicked","dbgrdEquipmentItemDoubleClicked", "UIVehicleDetails");
                // With no tables nothing happens at all. With an empty table the no-records
                // message is shown, yet the saved-tab block further down still runs.
                if (dsVehEquipment.Tables.Count > 0)
                {
                    if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count != 0)
                    {
                        // The hidden fifth grid column holds a number that is used as the row
                        // index into KT_EQUIPMENT_MASTER, not the grid's own row position; for
                        // example, if that cell holds 3, the start date is read from table row 3.
                        m_iSelIndex = Convert.ToInt32(dbgrdEquipment[dbgrdEquipment.CurrentRowIndex, 4]);
                        // The second item of that row is parsed as a date and stored in short-date
                        // form for the current culture; a value that does not parse throws into
                        // the catch.
                        m_strStartDate = Convert.ToDateTime(dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_iSelIndex].ItemArray[1].ToString()).ToShortDateString();
                           
                        // Display the details of the equipement in the Transaction tab
                        ShowEquipmentDetails(m_iSelIndex);
                        // Details are shown before InitForModifyEquipmentChanges is called, and
                        // both run whatever the current operation is.
                        InitForModifyEquipmentChanges();
                        // If already in the 'Modify Mode, the operation is not changed to Double Click'
                        if (appWindow.Globals.CurrentOperation.ToLower(System.Globalization.CultureInfo.InvariantCulture) != "modify")
                        {
                            appWindow.Globals.CurrentOperation = "DoubleClick";
                            chkSpdProfile.Enabled = false; 
                            chkRPMProfile.Enabled = false;
                            SetButtons(); 
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.NoRecordsShow", Globals.GetInstance().Culture), 
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // If the records are already saved (i.e. Add Mode is Allowed, not either in Add or Modify)
                    // Set transaction tab box's enabling after OnDoubleClick issue resolution
                    if (m_iTbEquipmentSaved == 1)
                    {
                        // When the Equipment tab counts as saved, blnDoubleClick is set and every
                        // Transaction tab input is locked against editing, including the DTCO
                        // start date, which DisableTBEquipment leaves alone.
                        blnDoubleClick = true;
                        cboEquipmentType.Enabled = false;
                        chk2DriverTco.Enabled = false;
                        cboTachographType.Enabled = false;
                        cboUsedTcoChart.Enabled = false;
                        cboMeasuringRange.Enabled = false;
                        txtEquipmentComments.Enabled = false;
                        optNone.Enabled = false;
                        opt2Litres.Enabled = false;
                        opt5Liters.Enabled = false;
                        chkSpdProfile.Enabled = false;
                        chkRPMProfile.Enabled = false;
                        optStatusOneOff.Enabled = false;
                        optFuelConsOne.Enabled = false;
                        optStatusOne.Enabled = false;
                        cboFuelConsOne.Enabled = false;
                        txtStatusOne.Enabled = false;
                        optStatusTwoOff.Enabled = false;
                        optFuelConsTwo.Enabled = false;
                        optStatusTwo.Enabled = false;
                        cboFuelConsTwo.Enabled = false;
                        txtStatusTwo.Enabled = false;
                        txtDTCOStartDt.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "dbgrdEquipmentItemDoubleClicked", "UIVehicleDetails");
            }
        }
        #endregion

        #region Utility Functions

        /// <summary>
        /// Puts the form back into its initial tab state: the first tab is selected, both tab-saved
        /// flags are cleared to 0 and the send-to-original setting becomes DONOT_SEND.
        /// </summary>
        private void InitialiseForTabSave()
        {
            try
            {
                Logger.GetInstance().Log("Initialising for tab save", "InitialiseForTabSave", "UIVehicleDetails");
                // initialise logic
                tbcVehGeneral.SelectedIndex = 0;
                m_iTbGeneralSaved = 0;
                // Clearing this flag to 0 also means the double-click handler skips its locking
                // block until the flag is set back to 1.
                m_iTbEquipmentSaved = 0;
                m_iSendToOriginalTab = (int)Globals.SEND_TO_ORIGINAL.DONOT_SEND;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), 
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "InitialiseForTabSave", "UIVehicleDetails");
            }
        }
        /// <summary>
        /// Returns true when the trimmed text of the assigned-site box differs from
        /// m_strAssignSite. The comparison is case-sensitive, so "North " against "North" gives
        /// false, while "north" against "North" gives true. If any exception is raised, such as
        /// when m_strAssignSite is null, the error is shown and false is returned, the same answer
        /// as no change.
        /// </summary>
        private bool CheckSiteChange()
        {
            try
            {
                Logger.GetInstance().Log("Checking if the user has changed the site", "CheckSiteChange", "UIVehicleDetails");
                if (m_strAssignSite.Trim().Equals(this.cboAssignedSite.Text.Trim()))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), 
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckSiteChange", "UIVehicleDetails");
                return false;
            }
        }

        /// <summary>
        /// Disables every General tab input listed, including the buttons beside the registration,
        /// odometer, purchase and disposal dates; this method only ever disables and never
        /// re-enables.
        /// </summary>
        public void DisableTBGeneral()
        {
            try
            {
                Logger.GetInstance().Log("Disabling the general tab controls", "DisableTBGeneral", "UIVehicleDetails");
                txtRegistrationNo.Enabled = false;
                txtVehicleCode.Enabled = false;
                txtRegistrationDate.Enabled = false;
                txtMake.Enabled = false;
                txtModel.Enabled = false;
                txtVIN.Enabled = false;
                txtLastOdoEntry.Enabled = false;
                txtDtLastOdoEntry.Enabled = false;
                cboAssignedSite.Enabled = false;
                cboTransportType.Enabled = false;
                txtComments.Enabled = false;
                cmdRegistrationDate.Enabled = false;
                cmdLastOdoMeterEntryDate.Enabled = false;
                txtTyreSize.Enabled = false;
                txtPurchaseDate.Enabled = false;
                txtDisposalDate.Enabled = false;		
                cmdPurchaseDate.Enabled = false;
                cmdDisposalDate.Enabled = false;
                cboRegCountry.Enabled = false;
                txtHarshBreakBorder.Enabled = false;
                txtTargetCons.Enabled = false;
                txtFreightCap.Enabled = false;
                txtNetLoad.Enabled = false;
                txtMaxWeight.Enabled = false; 
                txtGreenBandMin.Enabled = false;
                txtGreenBandMax.Enabled = false;
                txtIdleRangeMax.Enabled=false;
                txtIdleRangeMin.Enabled=false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "DisableTBGeneral", "UIVehicleDetails");
            }
        }

        /// <summary>
        /// Disables the Equipment tab inputs, the same set the double-click handler locks apart
        /// from txtDTCOStartDt; unlike that handler, it does not touch blnDoubleClick or the
        /// current operation.
        /// </summary>
        public void DisableTBEquipment()
        {
            try
            {
                Logger.GetInstance().Log("Disabling the Equipment tab controls", "DisableTBEquipment", "UIVehicleDetails");
                chk2DriverTco.Enabled = false;
                cboTachographType.Enabled = false;
                cboUsedTcoChart.Enabled = false;
                cboMeasuringRange.Enabled = false;
                txtEquipmentComments.Enabled = false;
                optNone.Enabled = false;
                opt2Litres.Enabled = false;
                opt5Liters.Enabled = false;
                cboEquipmentType.Enabled = false;
                chkSpdProfile.Enabled = false; 
                chkRPMProfile.Enabled = false;
                optStatusOneOff.Enabled = false;
                optFuelConsOne.Enabled = false;
                optStatusOne.Enabled = false;
                cboFuelConsOne.Enabled = false;
                txtStatusOne.Enabled = false;
                optStatusTwoOff.Enabled = false;
                optFuelConsTwo.Enabled = false;
                optStatusTwo.Enabled = false;
                cboFuelConsTwo.Enabled = false;
                txtStatusTwo.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "DisableTBEquipment", "UIVehicleDetails");
            }
        }

        #endregion
    }
}
