/*
 * Fills a vehicle-details form from one row of the KT_VEHICLE table in a caller's DataSet, and
 * resets, enables, disables and sets tooltips on the form's controls. Show stores the dataset and
 * row index in form fields, reads each column by name and skips any column that is missing,
 * formats date columns, and maps transport-type codes to localized text. It then refills the
 * assigned-site combo, clears the equipment controls and loads equipment for the vehicle whose
 * Reference value it put in appWindow.Globals.VehicleCode. ClearAll and ClearTBEquipment reset
 * controls to empty or default values, and EnableAll and DisableAll switch Enabled across the
 * form. Every method catches all exceptions, shows a localized error box and logs the message
 * instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// UI for viewing and editing vehicle details
	/// </summary>
	public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
        #region UIVehicleDetails Methods
        /// <summary>
		/// UIVehicleDetails.Show() sets a specific record corresponding to m_iCurRec to form controls.
		/// Also fills necessary drop downs.
		/// </summary>
		public void Show(ref DataSet indsVehicle,int m_index)
		{
            // The current cursor is saved here so it can be put back at the end of the inner
            // block, after the wait cursor has been shown during loading.
            Cursor curCursor;
            try
            {
                curCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // Visibility is reset first so each call starts from the same layout, whatever an
                // earlier add, DTCO or calibration step left showing: the detail group boxes are
                // hidden and the equipment add/delete buttons, type combo and comment box are
                // shown.
                grpbxAddDataRecrd.Hide();
                grpbxDTCO.Hide();
                grpbxCalibData.Hide();
                grpbxTachograph.Hide();
                cmdAddNewEquipment.Show();
                cmdDeleteEquipment.Show();
                txtEquipmentComments.Show();
                lblEquipmentType.Show();
                cboEquipmentType.Show();
                lblEquipmentComments.Show();
                try
                {
                    Logger.GetInstance().Log("Show function called to show details screen", "Show", "UIVehicleDetails");
                    // The dataset and index are kept in form fields so other methods of the form
                    // work on the same record. The index must be a valid row number; if it is not,
                    // Rows[m_iCurRec] throws and the inner catch reports it, leaving any controls
                    // filled before that point unchanged.
                    dsVehicleDetails = indsVehicle;
                    m_iCurRec = m_index;

                    // Each column is looked up by name, and Columns[name] gives null for a missing
                    // column, so that control keeps its previous text. The Reference value goes
                    // into appWindow.Globals.VehicleCode as a string, and LoadEquipmentInfo later
                    // needs it as an integer.
                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["Reference"];
                    if (dCol != null)
                    {

                        dColIndex = dCol.Ordinal;

                        appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();

                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["RegistrationNumber"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtRegistrationNo.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["VehicleCode"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtVehicleCode.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();

                    }

                    // Date columns are checked on their string form first, because a DBNull value
                    // turns into an empty string and would fail Convert.ToDateTime. An empty value
                    // leaves the box blank; anything else is converted and then formatted by
                    // CommonFunctions.DateToString.
                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_veh_reg_date"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() != "")
                        {
                            txtRegistrationDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex]));
                        }
                        else
                        {
                            txtRegistrationDate.Text = "";
                        }
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["Make"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtMake.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();

                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["Model"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtModel.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();

                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_vin"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtVIN.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_last_odometer_entry"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtLastOdoEntry.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_last_odometer_date"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() != "")
                        {
                            txtDtLastOdoEntry.Text = CommonFunctions.DateToString(Convert.ToDateTime(dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex]));
                        }
                        else
                        {
                            txtDtLastOdoEntry.Text = "";
                        }
                    }

                    // This column's value is not read. If the column is present, cboAssignedSite
                    // is refilled through FillSiteCombo, using the site selected in cboSite. A
                    // null dsSite or a null returned code brings up error -151, but loading
                    // continues with the remaining columns.
                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_site_code"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        m_strSiteCode = DBGlobals.FillSiteCombo(DBGlobals.GetSelectedSiteCode(cboSite, dsSite), cboAssignedSite, ref dsSite);

                        if (dsSite == null || m_strSiteCode == null)
                        {
                            MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Stored codes are compared with the strOthers, strGoods and strPass fields,
                    // and a match shows the localized resource text. An empty value blanks the
                    // combo, and any other value leaves its previous text in place.
                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["TransportType"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() == "")
                        {
                            cboTransportType.Text = "";
                        }
                        else if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() == strOthers)
                            cboTransportType.Text = ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture);
                        else if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() == strGoods)
                            cboTransportType.Text = ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture);
                        else if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() == strPass)
                            cboTransportType.Text = ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture);

                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_txt"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtComments.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_TYRE_SIZE"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtTyreSize.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_PURCHASE_DATE"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() != "")
                        {
                            txtPurchaseDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex]));
                        }
                        else
                        {
                            txtPurchaseDate.Text = "";
                        }
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_DISPOSAL_DATE"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() != "")
                        {
                            txtDisposalDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex]));
                        }
                        else
                        {
                            txtDisposalDate.Text = "";
                        }
                    }

                    // The country is chosen by SelectedValue and not by Text, so the stored string
                    // must equal the combo's value member for an item to be selected.
                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_REG_COUNTRY"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        cboRegCountry.SelectedValue = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    // These numeric columns are shown with plain ToString, so a DBNull value shows
                    // as an empty box and no range is checked here.
                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_HARSHBRK_BORDER"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtHarshBreakBorder.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_TARGET_CONS"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtTargetCons.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_FREIGHT_CAP"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtFreightCap.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_NET_LOAD"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtNetLoad.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_MAXIMUM_WEIGHT"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtMaxWeight.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_GREENBAND_RPMMIN"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtGreenBandMin.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_GREENBAND_RPMMAX"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtGreenBandMax.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_IDLERANGE_RPMMAX"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtIdleRangeMax.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["KF_IDLERANGE_RPMMIN"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtIdleRangeMin.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    dCol = dsVehicleDetails.Tables["KT_VEHICLE"].Columns["kf_equipment_comment"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtEquipmentComments.Text = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                    }

                    // This check runs before ClearTBEquipment at the next steps, so it tests the
                    // equipment type the combo held before this call, and it must match the
                    // literal text "Tachograph".
                    if (cboEquipmentType.Text == "Tachograph")
                    {
                        grpbxTachograph.Visible = true;
                    }
                    else
                    {
                        grpbxTachograph.Visible = false;
                    }

                    InitForModifyGeneralChanges();

                    ClearTBEquipment();

                    // The equipment type held in m_VehicleVO is cleared together with the
                    // equipment controls, so nothing from the previous vehicle's equipment is left
                    // before this vehicle's equipment is loaded.
                    m_VehicleVO.EquipmentType = null;

                    // VehicleCode must parse as an integer: for example "1042" gives 1042. If the
                    // Reference column was missing, the value still comes from an earlier record.
                    // A value that is not numeric throws here, and the inner catch reports it.
                    LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));

                    // The comparison ignores case because both sides are upper-cased with the
                    // invariant culture, so "AddNewEquipment" keeps the type combo usable. Every
                    // other operation locks it, and this method never turns it back on.
                    if (appWindow.Globals.CurrentOperation.ToUpper(CultureInfo.InvariantCulture) != "ADDNEWEQUIPMENT")
                    {
                        cboEquipmentType.Enabled = false;
                    }

                }
                catch (Exception e)
                {
                    // After the error is shown and logged, execution goes on to restore the
                    // cursor. Controls already filled keep their new values, and the rest keep
                    // their old ones.
                    MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.GetInstance().Log("Error : " + e.Message, "Show", "UIVehicleDetails");
                }
                Cursor.Current = curCursor;
            }
            catch (Exception e)
            {
                // Covers failures outside the inner block, such as in saving the cursor or in the
                // visibility calls at the start.
                MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + e.Message, "Show", "UIVehicleDetails");
            }
        }

        /// <summary>
		/// UIVehicleDetails.ClearAll () clears all controls in the form
		/// </summary>
		public void ClearAll()
		{
			// Text fields are emptied. The numeric load and consumption fields are set to "0", the
			// green band to 800–1200 and the idle range to 250–500, so a new record starts with
			// these defaults instead of blanks.
			try
			{
				Logger.GetInstance().Log("Function called to clear all controls on the screen","ClearAll","UIVehicleDetails");
				
				txtRegistrationNo.Text		= "";
				txtVehicleCode.Text			= "";
				txtRegistrationDate.Text	= "";
				txtMake.Text				= "";
				txtModel.Text				= "";
				txtVIN.Text					= "";
				txtLastOdoEntry.Text		= "";
				txtDtLastOdoEntry.Text		= "";
				txtTyreSize.Text			= "";
				txtPurchaseDate.Text		= "";
				txtDisposalDate.Text		= "";
				txtHarshBreakBorder.Text	= "";
				txtTargetCons.Text			= "0";
				txtFreightCap.Text			= "0";
				txtNetLoad.Text				= "0";
				txtMaxWeight.Text			= "0";
				txtGreenBandMax.Text		= "1200";
				txtGreenBandMin.Text		= "800";
				txtIdleRangeMax.Text		= "500";
				txtIdleRangeMin.Text		= "250";
                // The site and transport combos are kept only when CurrentOperation is exactly
                // "Modify" or "Add". This comparison is case-sensitive, unlike the one in Show, so
                // "modify" in lower case would clear them.
                if ((appWindow.Globals.CurrentOperation != "Modify") && (appWindow.Globals.CurrentOperation != "Add"))
                {
                    cboAssignedSite.Text = null;
                    cboTransportType.Text = null;
                }
				txtComments.Text			= "";
				    
				// The equipment controls get the same defaults as in ClearTBEquipment, but this
				// method does not reset the RPM and speed profile boxes or the status and
				// fuel-consumption controls.
				cboEquipmentType.Text       = null;
				// The defaults are a checked two-driver box and the "none" option, with the
				// 2-litre and 5-litre options cleared.
				chk2DriverTco.Checked		= true;
				cboTachographType.Text      = null;
				cboUsedTcoChart.Text        = null;
                cboMeasuringRange.Text      = null;
                txtEquipmentComments.Text   = "";
				optNone.Checked				= true;
				opt2Litres.Checked			= false;
				opt5Liters.Checked			= false;

			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message,"ClearAll","UIVehicleDetails");
			}
		}

        /// <summary>
		/// UIVehicleDetails.ClearTBEquipment() clears all equipment related controls in the form
		/// </summary>
		public void ClearTBEquipment()
		{
			// Show calls this just before LoadEquipmentInfo, so any equipment control that the
			// load does not fill is left at these defaults and not at the previous vehicle's
			// values.
			try
			{
				Logger.GetInstance().Log("Function called to clear the Equipment screen","ClearTBEquipment","UIVehicleDetails");
				
				cboEquipmentType.Text		= null;
				chk2DriverTco.Checked		= true;
				cboTachographType.Text		= null;
                cboUsedTcoChart.Text		= null;
                cboMeasuringRange.Text		= null;
				optNone.Checked				= true;
				opt2Litres.Checked			= false;
				opt5Liters.Checked			= false;
				txtEquipmentComments.Text	= null;

				// The profile boxes are unchecked. In each of the two status groups the status
				// option is selected and its fuel combo and text are emptied.
				chkRPMProfile.Checked = false;
				chkSpdProfile.Checked = false;

				optStatusOne.Checked = true;
				optStatusTwo.Checked = true;
				
				cboFuelConsOne.Text = null;
				cboFuelConsTwo.Text= null;
				txtStatusOne.Text = null;
				txtStatusTwo.Text = null;
			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message,"ClearTBEquipment","UIVehicleDetails");
			}
		}
        
        /// <summary>
		/// UIVehicleDetails.EnableAll() enables all controls on the form
		/// </summary>
		public void EnableAll()
		{	
			// After a successful call every listed control accepts input, including the equipment
			// and DTCO controls, so this also opens equipment editing and not only the general
			// vehicle fields.
			try
			{
				Logger.GetInstance().Log("Function called to enable all controls on the screen","EnableAll","UIVehicleDetails");
				
				txtRegistrationNo.Enabled	= true;
				txtVehicleCode.Enabled		= true;
				txtRegistrationDate.Enabled = true;
				txtMake.Enabled				= true;
				txtModel.Enabled			= true;
				txtVIN.Enabled				= true;					
				txtLastOdoEntry.Enabled		= true;
				txtDtLastOdoEntry.Enabled	= true;
                cboAssignedSite.Enabled		= true;
				cboTransportType.Enabled	= true;
				txtComments.Enabled			= true;
				cmdRegistrationDate.Enabled	= true;
				cmdLastOdoMeterEntryDate.Enabled	= true;
				txtTyreSize.Enabled			= true;
				txtPurchaseDate.Enabled		= true;
				txtDisposalDate.Enabled		= true;
				cboRegCountry.Enabled		= true;
				txtHarshBreakBorder.Enabled	= true;
				txtTargetCons.Enabled		= true;
				txtFreightCap.Enabled		= true;
				txtNetLoad.Enabled			= true;
				txtMaxWeight.Enabled		= true;
				txtGreenBandMin.Enabled		= true;
				txtGreenBandMax.Enabled		= true;
				txtIdleRangeMax.Enabled		= true;
				txtIdleRangeMin.Enabled		= true;
				cmdPurchaseDate.Enabled		= true;
				cmdDisposalDate.Enabled		= true;
				
				// The equipment-type combo is enabled here without regard to CurrentOperation,
				// unlike in Show, which locks it for every operation other than adding equipment.
				cboEquipmentType.Enabled	= true;
				chk2DriverTco.Enabled		= true;
				cboTachographType.Enabled	= true;
				cboUsedTcoChart.Enabled		= true;
                cboMeasuringRange.Enabled	= true;
                optNone.Enabled				= true;
				opt2Litres.Enabled			= true;
				opt5Liters.Enabled			= true;

				chkSpdProfile.Enabled = true;
				chkRPMProfile.Enabled = true;
				optStatusOneOff.Enabled = true;
                optFuelConsOne.Enabled	= true;
				optStatusOne.Enabled = true;
				cboFuelConsOne.Enabled = true;
				txtStatusOne.Enabled = true;
				optStatusTwoOff.Enabled = true;
				optFuelConsTwo.Enabled	= true;
				optStatusTwo.Enabled = true;
				cboFuelConsTwo.Enabled = true;
				txtStatusTwo.Enabled = true;
				lblDTCOStartDt.Enabled = true;
				cmdDTCOStartDate.Enabled = true;
				txtDTCOStartDt.Enabled = true;
				cmdDTCOStartDate.Enabled = true;
				lblDTCOEndDate.Enabled = true;
				txtDTCOEndDate.Enabled = true;
				cmdDTCOEndDate.Enabled = true;
			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message,"EnableAll","UIVehicleDetails");
			}
		}
        
        /// <summary>
		/// UIVehicleDetails.DisableAll() disables all controls on the form
		/// </summary>
		public void DisableAll()
		{
			// Puts the form into view-only mode by disabling the general, equipment, status and
			// DTCO inputs together with their date-picker buttons.
			try
			{
				Logger.GetInstance().Log("Function called to disable all controls on the screen","DisableAll","UIVehicleDetails");
				
				txtRegistrationNo.Enabled	= false;
				txtVehicleCode.Enabled		= false;
				txtRegistrationDate.Enabled = false;
				txtMake.Enabled				= false;
				txtModel.Enabled			= false;
				txtVIN.Enabled				= false;					
				txtLastOdoEntry.Enabled		= false;
				txtDtLastOdoEntry.Enabled	= false;
				cboAssignedSite.Enabled		= false;
				cboTransportType.Enabled	= false;
				txtComments.Enabled			= false;
				cmdRegistrationDate.Enabled	= false;
				cmdLastOdoMeterEntryDate.Enabled	= false;
				txtTyreSize.Enabled			= false;
				txtPurchaseDate.Enabled		= false;
				txtDisposalDate.Enabled		= false;
				cmdPurchaseDate.Enabled		= false;
				cmdDisposalDate.Enabled		= false;
				cboRegCountry.Enabled		= false;
				txtHarshBreakBorder.Enabled	= false;
				txtTargetCons.Enabled		= false;
				txtFreightCap.Enabled		= false;
				txtNetLoad.Enabled			= false;
				txtMaxWeight.Enabled		= false;
				txtGreenBandMin.Enabled		= false;
				txtGreenBandMax.Enabled		= false;
				txtIdleRangeMin.Enabled		= false;
				txtIdleRangeMax.Enabled		= false;

				// The equipment comment box is disabled here together with the other equipment
				// controls.
				cboEquipmentType.Enabled	= false;
				chk2DriverTco.Enabled		= false;
				cboTachographType.Enabled	= false;
				cboUsedTcoChart.Enabled		= false;
                cboMeasuringRange.Enabled   = false;
                txtEquipmentComments.Enabled = false;
				optNone.Enabled				= false;
				opt2Litres.Enabled			= false;
				opt5Liters.Enabled			= false;
				chkSpdProfile.Enabled = false;
				chkRPMProfile.Enabled = false;
				optStatusOneOff.Enabled = false;
                optFuelConsOne.Enabled		= false;
				optStatusOne.Enabled = false;
				cboFuelConsOne.Enabled = false;
				txtStatusOne.Enabled = false;
				optStatusTwoOff.Enabled = false;
				optFuelConsTwo.Enabled		= false;
				optStatusTwo.Enabled = false;
				cboFuelConsTwo.Enabled = false;
				txtStatusTwo.Enabled = false;
				txtDTCOStartDt.Enabled = false;
				cmdDTCOStartDate.Enabled = false;
				cmdDTCOEndDate.Enabled = false;
				txtDTCOEndDate.Enabled = false;
			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message,"DisableAll","UIVehicleDetails");
			}
		}

        /// <summary>
		/// SetToolTip() sets the tool tip of all controls on the form
		/// </summary>
		private void SetToolTip()
		{
			// Tooltip text is looked up with the culture in effect at call time, so the texts stay
			// in that language until this method runs again. Each key follows the pattern
			// "VehicleDetails.<button>ToolTip".
			try
			{
				Logger.GetInstance().Log("Function called to set tool tips","SetToolTip","UIVehicleDetails");
				
				// Only the navigation buttons (back, first, previous, next, last) and the add,
				// delete, modify, save and clear buttons get tooltips. No other control is given
				// one here.
				m_toolTipVehicleDetails.SetToolTip(cmdBack,ResourceHandler.GetValue("VehicleDetails.cmdBackToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdFirst,ResourceHandler.GetValue("VehicleDetails.cmdFirstToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdPrevious,ResourceHandler.GetValue("VehicleDetails.cmdPreviousToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdNext,ResourceHandler.GetValue("VehicleDetails.cmdNextToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdLast,ResourceHandler.GetValue("VehicleDetails.cmdLastToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdAdd,ResourceHandler.GetValue("VehicleDetails.cmdAddToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdDelete,ResourceHandler.GetValue("VehicleDetails.cmdDeleteToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdModify,ResourceHandler.GetValue("VehicleDetails.cmdModifyToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdSave,ResourceHandler.GetValue("VehicleDetails.cmdSaveToolTip",Globals.GetInstance().Culture));
				m_toolTipVehicleDetails.SetToolTip(cmdClear,ResourceHandler.GetValue("VehicleDetails.cmdClearToolTip",Globals.GetInstance().Culture));
				
			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message,"SetToolTip","UIVehicleDetails");
			}
		}
        #endregion        
}
}
