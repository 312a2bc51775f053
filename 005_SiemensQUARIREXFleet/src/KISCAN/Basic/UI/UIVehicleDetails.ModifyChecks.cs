/*
 * Keeps a snapshot of the vehicle form's field values so that later edits can be detected, and
 * prepares the form text before a save. InitForModifyGeneralChanges and
 * InitForModifyEquipmentChanges copy the current control contents into the m_str fields, while
 * InitForAddChanges loads blank or default values for a new record. CheckIfModifyDone and
 * CheckForTBEquipModify then compare those same fields with the controls and return MODIFICATION
 * or NO_MODIFICATION, so a snapshot must be taken before either check means anything.
 * MakeTextForSaving and RemoveQuotes rewrite control text and value object strings ahead of
 * saving. GetDSSaveOnAdd reloads the vehicle list and points the current-record index at its last
 * row.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIVehicleDetails.
	/// </summary>
	public partial class UIVehicleDetails: Form	

	{
		/// <summary>
		/// This function populates the DataSet with all the records
		/// </summary>
		private void  GetDSSaveOnAdd()
		{
			try
			{
				Logger.GetInstance().Log("Function called when new record added", 
					"GetDSSaveOnAdd", "UIVehicleDetails");

				// Loads the vehicles for the site chosen in cboAssignedSite into dsVehicleDetails,
				// passed by ref so the business object fills the form's own DataSet; any return
				// code other than OK is treated as failure.
				int iRetVal = this.m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(this.cboAssignedSite, this.dsSite), ref dsVehicleDetails);
				// On success m_iCurRec moves to the last row; if KT_VEHICLE comes back empty,
				// Count - 1 makes the index -1.
				if (iRetVal!=(int)eErrorLib.eResult.OK)
				{
					// On failure m_iCurRec is left untouched, so the form keeps whatever record
					// index it had before the reload.
					MessageBox.Show(ErrorHandler.GetErrorMessage((int) eErrorLib.eResult.FailedToRetrieveAllCommentsOnCountry, Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					Logger.GetInstance().Log("Could not get Site List", 
						"GetDSSaveOnAdd", "UIVehicleDetails");
				}
				else
				{
					//Get the last index of the above dataset to refer to the current record when
					//adding a new one
					this.m_iCurRec = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
				}
			}
			catch (Exception e)
			{
				// Any exception, including a missing KT_VEHICLE table in the DataSet, is shown as
				// a generic message and logged but not rethrown, so the caller carries on as if
				// the reload had run.
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"GetDSSaveOnAdd", "UIVehicleDetails");
			}
		}

		/// <summary>
		/// Writes a log entry only; no button or other control is changed by this method.
		/// </summary>
		private void  ShowButtons()
		{
			try
			{
				Logger.GetInstance().Log("Function called to show the buttons base on the privileges", 
					"ShowButtons", "UIVehicleDetails");
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"ShowButtons", "UIVehicleDetails");
			}
		}

		/// <summary>
		/// This function initializes the fields based on a different region
		/// So that these can be backedup 
		/// </summary>
		private void InitForModifyGeneralChanges()
		{
			try
			{
				Logger.GetInstance().Log("Initialising for modification changes", 
					"InitForModifyGeneralChanges", "UIVehicleDetails");

				// Each value is trimmed, matching the Trim applied to the same controls in
				// CheckIfModifyDone, so leading or trailing spaces typed into a field do not count
				// as an edit.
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
				m_strEquipComments = txtEquipmentComments.Text.Trim();
				m_strTyreSize =txtTyreSize.Text.Trim();
				m_strPuchaseDt= txtPurchaseDate.Text.Trim();
				m_strDisposalDt= txtDisposalDate.Text.Trim();
				// The country's SelectedValue is stored, not its displayed text; with nothing
				// selected, ToString on null throws, the catch shows the generic error, and the
				// fields assigned after this point keep their older values.
				m_strRegCountry=cboRegCountry.SelectedValue.ToString();
				m_strHarshBkBorder=txtHarshBreakBorder.Text.Trim();
				m_strTargetCons=txtTargetCons.Text.Trim();
				m_strFreightCap=txtFreightCap.Text.Trim();
				m_strNetLoad=txtNetLoad.Text.Trim();
				m_strMaxWeight=txtMaxWeight.Text.Trim();
				m_strGreenBandMin=txtGreenBandMin.Text.Trim();
				m_strGreenBandMax=txtGreenBandMax.Text.Trim();
				m_strIdleRangeMin=txtIdleRangeMin.Text.Trim();
				m_strIdleRangeMax=txtIdleRangeMax.Text.Trim();
				// Clearing m_bDirty makes this snapshot the new baseline for later change checks.
				m_bDirty = false;
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"InitForModifyGeneralChanges", "UIVehicleDetails");
			}
		}
		/// <summary>
		/// Sets m_iSendToOriginalTab to DONOT_SEND when tbcVehGeneral already shows tabIndex and to
		/// SEND otherwise; for example, with tab 1 selected, a call with 1 gives DONOT_SEND and a
		/// call with 0 gives SEND.
		/// </summary>
		private void SetSendToOriginal (int tabIndex)
		{
			try
			{
				Logger.GetInstance().Log("Setting SendToOriginal Flag", 
					"SetSendToOriginal", "UIVehicleDetails");
				
				if (tbcVehGeneral.SelectedIndex == tabIndex)
				{
					this.m_iSendToOriginalTab = (int) Globals.SEND_TO_ORIGINAL.DONOT_SEND;
				}
				else
				{
					this.m_iSendToOriginalTab = (int) Globals.SEND_TO_ORIGINAL.SEND;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"SetSendToOriginal", "UIVehicleDetails");
			}
		}
		#region Save on New
		//Functions used when adding a new record
		//This function initialises the variable for add
		private void InitForAddChanges()
		{
			try
			{
				Logger.GetInstance().Log("Initialising for modification changes", 
					"InitForAddChanges", "UIVehicleDetails");

				// A fresh VOVehicle replaces the previous value object so nothing from the last
				// record shown is carried into the new one.
				this.m_VehicleVO = new VOVehicle();
				this.m_strRegNo = "";
				this.m_strVehCode = "";
				this.m_strRegDate = "";
				this.m_strMake = "";
				this.m_strModel = "";
				this.m_strVIN = "";
				this.m_strLastODOEntry = "";
				this.m_strDtLastODOEntry = "";				
				this.m_strAssignSite = "";
				// Transport type and registration country are copied from the controls instead of
				// blanked, so the combo boxes' initial selections are not reported as edits by
				// CheckIfModifyDone; a null SelectedValue on the country box throws into the
				// catch.
				this.m_strTransType = cboTransportType.Text;
				this.m_strComments = "";
				this.m_strEquipComments = "";
				this.m_strTyreSize ="";
				this.m_strPuchaseDt="";
				this.m_strDisposalDt="";
				this.m_strRegCountry=cboRegCountry.SelectedValue.ToString();
				// Capacity and weight start at "0" and the band and range fields at fixed strings;
				// CheckIfModifyDone compares these with the trimmed text boxes, so a new record
				// counts as changed unless the boxes hold exactly these strings.
				this.m_strFreightCap="0";
				this.m_strNetLoad="0";
				this.m_strTargetCons="0";
				this.m_strMaxWeight="0";
				this.m_strGreenBandMin="800";
				this.m_strGreenBandMax="1200";
				this.m_strIdleRangeMin="250";
				this.m_strIdleRangeMax="500";
				this.m_strHarshBkBorder="";
				// Profile and status flags become empty strings, which match none of the "0", "1"
				// or "2" branches in the checks, so those flag comparisons cannot report a change
				// until InitForModifyEquipmentChanges sets them; the status value comparisons
				// still run.
				this.m_strRPMProfile="";
				this.m_strSpdProfile="";
				this.m_strStatusOne="";
				this.m_strStatusOneValue="";
				this.m_strStatusTwo="";
				this.m_strStatusTwoValue="";
				m_bDirty = false;

			}catch(Exception exc)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exc.Message, 
					"InitForAddChanges", "UIVehicleDetails");
			}
		}

		/// <summary>
		/// Doubles each single quote in the value object's text fields, e.g. O'Neil becomes
		/// O''Neil, the escaping used inside SQL string literals; a second call would double them
		/// again, and a null property throws with no catch in this method.
		/// </summary>
		private void RemoveQuotes()
		{
			m_VehicleVO.RegistrationNumber = m_VehicleVO.RegistrationNumber.Replace("'", "''");
			this.m_VehicleVO.VehicleIDNo = m_VehicleVO.VehicleIDNo.Replace("'" , "''");
			this.m_VehicleVO.Make = m_VehicleVO.Make.Replace("'" , "''");
			this.m_VehicleVO.Model = m_VehicleVO.Model.Replace("'" , "''");
			this.m_VehicleVO.VIN = m_VehicleVO.VIN.Replace("'" , "''");
			this.m_VehicleVO.TyreSize = m_VehicleVO.TyreSize.Replace("'" , "''");
			this.m_VehicleVO.RegCountry = m_VehicleVO.RegCountry.Replace("'" , "''");
		}

		/// <summary>
		/// This function cleans up the text before saving
		/// Example removes unwanted spaces or quotes
		/// </summary>
		private void MakeTextForSaving()
		{
			try
			{
				Logger.GetInstance().Log("Making text ready for saving", 
					"MakeTextForSaving", "UIVehicleDetails");

				// Each numeric box is cut at its first dot, e.g. "1234.56" becomes "1234" and ".5"
				// becomes empty; this runs on the untrimmed text and before the quote removal
				// below.
				if (this.txtLastOdoEntry.Text.IndexOf(".") >= 0)
					this.txtLastOdoEntry.Text = this.txtLastOdoEntry.Text.Substring(0, this.txtLastOdoEntry.Text.IndexOf("."));
				if (this.txtTyreSize.Text.IndexOf(".") >= 0)
					this.txtTyreSize.Text = this.txtTyreSize.Text.Substring(0, this.txtTyreSize.Text.IndexOf("."));
				if (this.txtFreightCap.Text.IndexOf(".") >= 0)
					this.txtFreightCap.Text = this.txtFreightCap.Text.Substring(0, this.txtFreightCap.Text.IndexOf("."));
				if (this.txtGreenBandMin.Text.IndexOf(".") >= 0)
					this.txtGreenBandMin.Text = this.txtGreenBandMin.Text.Substring(0, this.txtGreenBandMin.Text.IndexOf("."));
				if (this.txtGreenBandMax.Text.IndexOf(".") >= 0)
					this.txtGreenBandMax.Text = this.txtGreenBandMax.Text.Substring(0, this.txtGreenBandMax.Text.IndexOf("."));
				if (this.txtIdleRangeMin.Text.IndexOf(".") >= 0)
					this.txtIdleRangeMin.Text = this.txtIdleRangeMin.Text.Substring(0, this.txtIdleRangeMin.Text.IndexOf("."));
				if (this.txtIdleRangeMax.Text.IndexOf(".") >= 0)
					this.txtIdleRangeMax.Text = this.txtIdleRangeMax.Text.Substring(0, this.txtIdleRangeMax.Text.IndexOf("."));
								
				// Double quotes are removed from every editable field, combo box text included,
				// e.g. 12"A becomes 12A; because the controls themselves are rewritten, any later
				// comparison against a snapshot sees the cleaned text.
				this.txtStatusOne.Text = this.txtStatusOne.Text.Replace("\"", "");
				this.txtStatusTwo.Text = this.txtStatusTwo.Text.Replace("\"", "");
				this.txtRegistrationNo.Text = this.txtRegistrationNo.Text.Replace("\"", "");
				this.txtVehicleCode.Text = this.txtVehicleCode.Text.Replace("\"", "");
				this.txtRegistrationDate.Text = this.txtRegistrationDate.Text.Replace("\"", "");
				this.txtMake.Text = this.txtMake.Text.Replace("\"", "");
				this.txtModel.Text = this.txtModel.Text.Replace("\"", "");
				this.txtVIN.Text = this.txtVIN.Text.Replace("\"", "");
				this.txtLastOdoEntry.Text = this.txtLastOdoEntry.Text.Replace("\"", "");
				this.txtDtLastOdoEntry.Text = this.txtDtLastOdoEntry.Text.Replace("\"", "");
				this.cboAssignedSite.Text = this.cboAssignedSite.Text.Replace("\"", "");
				this.cboTransportType.Text = this.cboTransportType.Text.Replace("\"", "");
				this.txtComments.Text = this.txtComments.Text.Replace("\"", "");
				this.cboEquipmentType.Text = this.cboEquipmentType.Text.Replace("\"", "");
				this.cboTachographType.Text = this.cboTachographType.Text.Replace("\"", "");
				this.cboUsedTcoChart.Text = this.cboUsedTcoChart.Text.Replace("\"", "");
				this.cboMeasuringRange.Text = this.cboMeasuringRange.Text.Replace("\"", "");
				this.txtEquipmentComments.Text = this.txtEquipmentComments.Text.Replace("\"", "");
				this.txtTyreSize.Text = this.txtTyreSize.Text.Replace("\"", "");
				this.txtPurchaseDate.Text = this.txtPurchaseDate.Text.Replace("\"", "");
				this.txtDisposalDate.Text = this.txtDisposalDate.Text.Replace("\"", "");
				this.txtHarshBreakBorder.Text  = this.txtHarshBreakBorder.Text .Replace("\"", "");
				this.txtTargetCons.Text = this.txtTargetCons.Text.Replace("\"", "");
				this.txtFreightCap.Text = this.txtFreightCap.Text.Replace("\"", "");
				this.txtNetLoad.Text = this.txtNetLoad.Text.Replace("\"", "");
				this.txtMaxWeight.Text = this.txtMaxWeight.Text.Replace("\"", "");
				this.txtGreenBandMin.Text = this.txtGreenBandMin.Text.Replace("\"", "");
				this.txtGreenBandMax.Text = this.txtGreenBandMax.Text.Replace("\"", "");
				this.txtIdleRangeMin.Text = this.txtIdleRangeMin.Text.Replace("\"", "");
				this.txtIdleRangeMax.Text = this.txtIdleRangeMax.Text.Replace("\"", "");
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"MakeTextForSaving", "UIVehicleDetails");
			}		
		}
		#endregion
		/// <summary>
		/// Takes the snapshot for the equipment tab, storing checkbox and option states as short
		/// strings so the two change checks can compare them with the controls.
		/// </summary>
		private void InitForModifyEquipmentChanges()
		{
			try
			{
				Logger.GetInstance().Log("Initialising for modifications on Equipment tab", 
					"InitForModifyEquipmentChanges", "UIVehicleDetails");

				m_strEquipType = cboEquipmentType.Text.Trim();
				// Checkbox states are kept as "1" for checked and "0" for unchecked; the change
				// checks test both directions against these exact strings.
				if (chk2DriverTco.Checked == true)
					m_str2DrvTCO = "1";
				else
					m_str2DrvTCO = "0";
				m_strTCOType = cboTachographType.Text.Trim();
				m_strUsedTCOChart=cboUsedTcoChart.Text.Trim();
				m_strMeasRange = cboMeasuringRange.Text.Trim();
				// Consumption recording maps the option buttons to "0", "2" or "5"; if none is
				// checked, m_strConsRecord keeps whatever it held before.
				if (optNone.Checked == true)
					m_strConsRecord = "0";
				else if (opt2Litres.Checked == true)
					m_strConsRecord = "2";
				else if (opt5Liters.Checked == true)
					m_strConsRecord = "5";
				m_strEquipComments = txtEquipmentComments.Text.Trim();
				if (chkRPMProfile.Checked == true)
					m_strRPMProfile = "1";
				else
					m_strRPMProfile = "0";
				if (chkSpdProfile.Checked == true)
					m_strSpdProfile = "1";
				else
					m_strSpdProfile = "0";
				// Each status group stores "0" for off, "1" with the fuel consumption combo text,
				// or "2" with the free text; these are separate ifs, so the last checked option
				// wins, and choosing off leaves the earlier status value in place.
				if (optStatusOneOff.Checked == true)
				{
					m_strStatusOne = "0";
				}
				if (optFuelConsOne.Checked == true)
				{
					m_strStatusOne = "1";
					m_strStatusOneValue = cboFuelConsOne.Text;
				}
				if (optStatusOne.Checked == true)
				{
					m_strStatusOne = "2";
					m_strStatusOneValue = txtStatusOne.Text;
				}
				if (optStatusTwoOff.Checked == true)
				{
					m_strStatusTwo = "0";
				}
				if (optFuelConsTwo.Checked == true)
				{
					m_strStatusTwo = "1";
					m_strStatusTwoValue = cboFuelConsTwo.Text;
				}
				if (optStatusTwo.Checked == true)
				{
					m_strStatusTwo = "2";
					m_strStatusTwoValue = txtStatusTwo.Text;
				}

				// The end date box is disabled when the DTCO status is ACTIVE in any letter case
				// or the end date is blank, e.g. INACTIVE with an end date enables it, while
				// ACTIVE disables it whatever the date.
				if ((strDTCOAct.ToUpper(CultureInfo.InvariantCulture) == "ACTIVE") || (strEndDate.Trim() == ""))
					this.txtDTCOEndDate.Enabled = false;
				else
					this.txtDTCOEndDate.Enabled = true;

				// Only an INACTIVE status disables the start date box; any other status text,
				// recognised or not, leaves it enabled.
				if (strDTCOAct.ToUpper(CultureInfo.InvariantCulture) == "INACTIVE")
					this.txtDTCOStartDt.Enabled = false;
				else
					this.txtDTCOStartDt.Enabled = true;

				// Resetting m_bDirty marks the equipment snapshot as the current baseline.
				m_bDirty = false;
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"InitForModifyEquipmentChanges", "UIVehicleDetails");
			}
		}

		/// <summary>
		/// Compares every snapshot field from both tabs with the controls in one else-if chain, so
		/// the first difference sets MODIFICATION and the remaining fields are not examined; the
		/// result is also left in m_iChangesMade.
		/// </summary>
		private int CheckIfModifyDone()
		{
			try
			{
				Logger.GetInstance().Log("Function called to check  if any modifications have been made", 
					"CheckIfModifyDone", "UIVehicleDetails");
				// The indicator is reset first so a result from an earlier call cannot carry over
				// into this one.
				m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.NO_MODIFICATION;
			
				if (this.m_strRegNo != txtRegistrationNo.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strVehCode != txtVehicleCode.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strRegDate != txtRegistrationDate.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strMake != txtMake.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strModel != txtModel.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strVIN != txtVIN.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strLastODOEntry != txtLastOdoEntry.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strDtLastODOEntry != txtDtLastOdoEntry.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strAssignSite.Trim() != cboAssignedSite.Text.Trim())
				{
					// The stored site is trimmed as well as the combo text, while the transport
					// type below is compared untrimmed, matching InitForAddChanges, which stores
					// cboTransportType.Text as it is.
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strTransType != cboTransportType.Text)
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strComments != txtComments.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strTyreSize != txtTyreSize.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strPuchaseDt != txtPurchaseDate.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strDisposalDt != txtDisposalDate.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((cboRegCountry.SelectedValue != null)&&(m_strRegCountry != cboRegCountry.SelectedValue.ToString()))
				{
					// The country is compared only when the combo has a selected value, so an
					// empty selection never counts as a change and never throws here.
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strHarshBkBorder != txtHarshBreakBorder.Text.Trim())
				{
					m_iChangesMade= (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strFreightCap != txtFreightCap.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strTargetCons != txtTargetCons.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strNetLoad != txtNetLoad.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strMaxWeight != txtMaxWeight.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strGreenBandMin != txtGreenBandMin.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strGreenBandMax != txtGreenBandMax.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strIdleRangeMax != txtIdleRangeMax.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strIdleRangeMin != txtIdleRangeMin.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strEquipType != cboEquipmentType.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strTCOType != cboTachographType.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strUsedTCOChart != cboUsedTcoChart.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strMeasRange != cboMeasuringRange.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strEquipComments != txtEquipmentComments.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_str2DrvTCO == "1") &&(chk2DriverTco.Checked == false))
				{
					// A checkbox counts as changed only when the stored "1" or "0" disagrees with
					// Checked; a stored value that is neither, such as the empty string set by
					// InitForAddChanges, matches no branch.
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_str2DrvTCO == "0") &&(chk2DriverTco.Checked == true))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strConsRecord == "0") &&(optNone.Checked == false))
				{
					// The stored consumption code is checked against its own option button, e.g.
					// stored "2" with opt2Litres unchecked reports a change whichever other option
					// is now selected.
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strConsRecord == "2") &&(opt2Litres.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strConsRecord == "5") &&(opt5Liters.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strRPMProfile == "0") &&(chkRPMProfile.Checked == true))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strRPMProfile == "1") &&(chkRPMProfile.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strSpdProfile == "1") &&(chkSpdProfile.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strSpdProfile == "0") &&(chkSpdProfile.Checked == true))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOne == "0") && (optStatusOneOff.Checked == false))
				{
					// Each stored status code is checked only against its matching option, e.g.
					// stored "1" with optFuelConsOne unchecked is a change.
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOne == "1") && (optFuelConsOne.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOne == "2") && (optStatusOne.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOneValue != cboFuelConsOne.Text) && (this.m_strStatusOneValue != txtStatusOne.Text))
				{
					// A status one value counts as unchanged if it equals either the combo text or
					// the text box, e.g. stored "ABC" with combo "X" and text "ABC" gives no
					// change, while text "ABD" gives MODIFICATION.
					if (this.m_strStatusOneValue != txtStatusOne.Text)	
					{
						m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				else if ((this.m_strStatusTwo == "0") && (optStatusTwoOff.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusTwo == "1") && (optFuelConsTwo.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusTwo == "2") && (optStatusTwo.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strStatusTwoValue != cboFuelConsTwo.Text)
				{
					// Status two follows the same rule over two nested ifs: its value is a change
					// only when it differs from both cboFuelConsTwo and txtStatusTwo, both
					// compared untrimmed.
					if (this.m_strStatusTwoValue != txtStatusTwo.Text)	
					{
						m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				// NO_MODIFICATION is returned only when every comparison in the chain found the
				// snapshot and controls equal.
				return m_iChangesMade;
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"CheckIfModifyDone", "UIVehicleDetails");
				// An exception is reported as MODIFICATION, so a failed check treats the form as
				// edited rather than letting changes go unnoticed.
				return (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
			}

		}

		private void TxtCommentsKeyDown(object sender, KeyEventArgs e)
		{

		}

		private void TxtEquipmentCommentsKeyDown(object sender, KeyEventArgs e)
		{

		}

		/// <summary>
		/// Runs the equipment subset of the comparisons plus the DTCO start date, without looking
		/// at the general tab fields, and returns MODIFICATION or NO_MODIFICATION, also stored in
		/// m_iChangesMade.
		/// </summary>
		private int CheckForTBEquipModify()
		{
			try
			{
				Logger.GetInstance().Log("Function called to check if any changes have been made to the Equipment screen", 
					"CheckForTBEquipModify", "UIVehicleDetails");
				m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.NO_MODIFICATION;
			
				// The equipment type test is a stand-alone if, so the chain below is still
				// evaluated after it; since every branch only sets MODIFICATION, the result is the
				// same either way.
				if (this.m_strEquipType != cboEquipmentType.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				// The DTCO start date is compared trimmed against m_strStartDate; this comparison
				// starts the else-if chain, so a differing start date skips every later equipment
				// test.
				if (m_strStartDate != txtDTCOStartDt.Text.Trim())
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;

				else if (this.m_strTCOType != cboTachographType.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strUsedTCOChart != cboUsedTcoChart.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strMeasRange != cboMeasuringRange.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strEquipComments != txtEquipmentComments.Text.Trim())
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_str2DrvTCO == "1") &&(chk2DriverTco.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_str2DrvTCO == "0") &&(chk2DriverTco.Checked == true))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strConsRecord == "0") &&(optNone.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strConsRecord == "2") &&(opt2Litres.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strConsRecord == "5") &&(opt5Liters.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strRPMProfile == "0") &&(chkRPMProfile.Checked == true))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strRPMProfile == "1") &&(chkRPMProfile.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strSpdProfile == "1") &&(chkSpdProfile.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strSpdProfile == "0") &&(chkSpdProfile.Checked == true))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOne == "0") && (optStatusOneOff.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOne == "1") && (optFuelConsOne.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOne == "2") && (optStatusOne.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusOneValue != cboFuelConsOne.Text) && (this.m_strStatusOneValue != txtStatusOne.Text))
				{
					// As in CheckIfModifyDone, the status value is unchanged if it matches either
					// the combo or the text box.
					if (this.m_strStatusOneValue != txtStatusOne.Text)	
					{
						m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				else if ((this.m_strStatusTwo == "0") && (optStatusTwoOff.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusTwo == "1") && (optFuelConsTwo.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if ((this.m_strStatusTwo == "2") && (optStatusTwo.Checked == false))
				{
					m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
				}
				else if (this.m_strStatusTwoValue != cboFuelConsTwo.Text)
				{
					if (this.m_strStatusTwoValue != txtStatusTwo.Text)	
					{
						m_iChangesMade = (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
					}
				}
				// The returned value equals m_iChangesMade, so callers can use either the return
				// or the field.
				return m_iChangesMade;	
			}
			catch (Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e.Message, 
					"CheckForTBEquipModify", "UIVehicleDetails");
				// Failures count as MODIFICATION, so an error during the check never lets
				// equipment edits pass as unchanged.
				return (int)Globals.MODIFICATION_INDICATOR.MODIFICATION;
			}
		}
	}
}
