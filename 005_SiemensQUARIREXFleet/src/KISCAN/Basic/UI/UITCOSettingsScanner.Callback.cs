/*
 * Detects whether the scanner settings form has unsaved changes and asks the user whether to save
 * them before leaving. ReceiveCallback compares each stored m_ setting with the current state of
 * its check box, option button, list value, text box or combo box, and raises a shared dirty flag
 * on any mismatch. If the flag is raised, it resets the flag and shows a localized Yes/No prompt,
 * returning cmdOk on Yes and null otherwise. ResultedCallback only reports m_bResult, which is set
 * outside this file.
 */
using System;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Windows.Forms;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Callback class defined for the Common Lib Library
	/// </summary>
	public partial class UITCOSettingsScanner
	{
		/// <summary>
		/// Static, so the flag is shared by every instance of the form; it is only ever set to true
		/// below and is cleared again as soon as the prompt is shown, so it is false after each
		/// call returns.
		/// </summary>
		private static bool m_bDirty= false;
		/// <summary>
		/// Callback function.
		/// </summary>
		/// <param name="objRetVal">Should always be passed null</param>
		public object ReceiveCallback(object objRetVal)
		{
			if (m_bDriverNameFS != chkDriverNameFS.Checked)
				m_bDirty = true;
			if (m_bDriverCodeFS != chkDriverCodeFS.Checked)
				m_bDirty = true;
			if (m_bshiftFS != chkSiteFS.Checked)
				m_bDirty = true;
			if (m_bDrivingFS != chkDrivingTimeFS.Checked)
				m_bDirty = true;
			if (m_bActiveFS != chkActiveTimeFS.Checked)
				m_bDirty = true;
			if (m_bPassiveFS != chkPassiveFS.Checked)
				m_bDirty = true;
			if (m_bRestingFS != chkRestingFS.Checked)
				m_bDirty = true;
			if (m_bDistanceFS != chkDistanceFS.Checked)
				m_bDirty = true;
			if (m_bStartTime != chkStartTime.Checked)
				m_bDirty = true;
			if (m_bConsumptionFS != chkConsumptionFS.Checked)
				m_bDirty = true;
			if (m_bNumberOfChartFS != chkNoChartsFS.Checked)
				m_bDirty = true;
			if (m_bDateOfLastChartFS != chkDateLastChartFS.Checked)
				m_bDirty = true;
			if (m_bEndLocationFS != chkEndLocationFS.Checked)
				m_bDirty = true;
			if (m_bEndOdometerFS != chkOdometerFS.Checked)
				m_bDirty = true;
			if (m_bDriverNameDO != chkDriverNameDO.Checked)
				m_bDirty = true;
			if (m_bDriverCodeDO != chkDriverCodeDO.Checked)
				m_bDirty = true;
			if (m_bStartingTimeDO != chkStartingTimeDO.Checked)
				m_bDirty = true;
			if (m_bFinishTimeDO != chkFinishTimeDO.Checked)
				m_bDirty = true;
			if (m_bShiftDO != chkShiftDO.Checked)
				m_bDirty = true;
			if (m_bDrivingDO != chkDrivingTime.Checked)
				m_bDirty = true;
			if (m_bActiveDO != chkActiveTime.Checked)
				m_bDirty = true;
			if (m_bPassiveDO != chkPassiveDO.Checked)
				m_bDirty = true;
			if (m_bRestingDO != chkRestingDO.Checked)
				m_bDirty = true;
			if (m_bDAPDO != chkDAPDO.Checked)
				m_bDirty = true;
			if (m_bDistanceDO != chkDistanceDO.Checked)
				m_bDirty = true;
			if (m_bEnteredDistanceDO != chkEnteredDistanceDO.Checked)
				m_bDirty = true;
			if (m_bReadDistanceDO != chkReadDistanceDO.Checked)
				m_bDirty = true;
			if (m_bConsumptionDO != chkConsumption.Checked)
				m_bDirty = true;
			if (m_bVehicleAN != chkVehicleAN.Checked)
				m_bDirty = true;
			if (m_bOdometerAN != chkOdopmeterAN.Checked)
				m_bDirty = true;
			if (m_bLocationAN != chkLocationAN.Checked)
				m_bDirty = true;
			if (m_bDistancePerModuleAN != chkDistancePerModeAN.Checked)
				m_bDirty = true;
			// Numeric list settings are compared by Value, so moving a list to a different number
			// counts as a change just like toggling a box.
			if (m_iExcessivrDrivingWarningAN != lstDrivingWarning.Value)
				m_bDirty = true;
			if (m_iInsufficientBreakWarningAN != lstBreakWarning.Value)
				m_bDirty = true;
			if (m_bInfringementWarningAllAN != chkInfringementWarnings.Checked)
				m_bDirty = true;
			if (m_bInsufficientBreakWarningAN != chkBreakWarning.Checked)
				m_bDirty = true;
			if (m_bExcessivrDrivingWarningAN != chkDrivingWarning.Checked)
				m_bDirty = true;
			if (m_bExcessiveDailyDrivingAN != chkDailyDriverWarning.Checked)
				m_bDirty = true;
			if (m_bHighlightWaringAN != chkHighLightWarnings.Checked)
				m_bDirty = true;
			if (m_bWarningPopMessagesAN != chkPopupMessages.Checked)
				m_bDirty = true;
			if (m_bChartAnalyserAN != optChartAnalyser.Checked)
				m_bDirty = true;
			if (m_bKeyboardAN != optKeyboard.Checked)
				m_bDirty = true;
			if (m_bConsumptionAN != chkConsumptionAN.Checked)
				m_bDirty = true;
			if (m_bEventsFaultsAN != chkEventsFaultsAN.Checked)
				m_bDirty = true;
			if (m_bDoubleManningAN != chkDoubleManningAN.Checked)
				m_bDirty = true;
			if (m_bPortOperationAN != chkPortOperationsAN.Checked)
				m_bDirty = true;
			if (m_bLocationAN != chkLocationAN.Checked)
				m_bDirty = true;
			if (m_bOdometerChartAN != chkOdometer.Checked)
				m_bDirty = true;
			if (m_bOnlyForSelectedSiteAN != chkOnlySelectedSiteAN.Checked)
				m_bDirty = true;
			if (m_bAutoChartOverLapAN != chkAdjustChartOverlap.Checked)
				m_bDirty = true;
			if (m_iAutoChartOverLapAN != lstAdjustChartOverlap.Value)
				m_bDirty = true;
			if (m_iExcessivrDrivingWarningAN != lstDrivingWarning.Value)
				m_bDirty = true;
			if (m_bLocationChartAN != chkLocation.Checked)
				m_bDirty = true;
			// Consumption, filter, date, position, tachograph/chart and apply-mode settings take
			// part in the check only when either scanner flag is set; otherwise changes to those
			// controls never raise the prompt.
			if (Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
			{
				if (m_bConsumptionNoneANS != optNone.Checked)
					m_bDirty = true;
				if (m_bConsumptionTwoLANS != optTwoLitres.Checked)
					m_bDirty = true;
				if (m_bConsumptionFiveLANS != optFiveLitres.Checked)
					m_bDirty = true;
				// Non-numeric filter text is overwritten in the text box itself, so this check
				// also changes what the user sees, e.g. "abc" becomes "0" before the comparison
				// below.
				if (!Validator.CheckNumericBool(txtFilter.Text.Trim()))
				{
					txtFilter.Text = "0";
				}

				// The empty-string test comes first so that, through short-circuiting,
				// Convert.ToInt32 is not called on "" and an empty filter simply counts as a
				// change.
				if (txtFilter.Text == "" || m_iFliterANS != Convert.ToInt32(txtFilter.Text))
					m_bDirty = true;
				if (m_bDateWeekANS != optOneWeek.Checked)
					m_bDirty = true;
				if (m_bDateDayANS != optSameDay.Checked)
					m_bDirty = true;
				if (m_bPosition1ANS != chkPosition1.Checked)
					m_bDirty = true;
				if (m_bPosition2ANS != chkPosition2.Checked)
					m_bDirty = true;
				if (m_bPosition3ANS != chkPosition3.Checked)
					m_bDirty = true;
				if (m_bPosition4ANS != chkPosition4.Checked)
					m_bDirty = true;
				if (m_bPosition5ANS != chkPosition5.Checked)
					m_bDirty = true;
				if (m_bPosition6ANS != chkPosition6.Checked)
					m_bDirty = true;
				// Convert.ToString turns a null SelectedItem into an empty string, so a combo box
				// with nothing selected is compared against the stored text as "".
				if (m_strTachographANS != Convert.ToString(cboTachograph.SelectedItem))
					m_bDirty = true;
				if (m_strChartANS != Convert.ToString(cboChart.SelectedItem))
					m_bDirty = true;
				if (m_bDialogANS != optShowDialog.Checked)
					m_bDirty = true;
				if (m_bApplyAutomaticANS != optApplyAutomatic.Checked)
					m_bDirty = true;
			}
			if (m_bDirty)
			{
				// The flag is cleared before the prompt, so the next call starts clean whether the
				// user answers Yes or No.
				m_bDirty = false;
				if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// On Yes the method hands back the form's cmdOk object rather than a bool.
					return cmdOk;
				}
				else
				{
					// Both No and "nothing changed" produce null, so a null result alone does not
					// show whether the prompt appeared.
					return null;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Function which returns the value next form if needed else pass in the funciton as null
		/// </summary>
		/// <param name="objRetVal">Should always be passed null</param>
		/// <returns>Bool To Close the Form</returns>
		public object ResultedCallback(object objRetVal)
		{
			// objRetVal is ignored; the result is whatever value m_bResult holds when this is
			// called.
			return m_bResult;
		}
	}
}
