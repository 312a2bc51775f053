/*
 * Fills a scanner settings form from the parameter rows stored for the current operator code, and
 * checks the scan entries when OK is pressed. LoadParameters asks BOSettings for the
 * KT_PARAM_SETTINGS table and turns its name/value rows into a lookup. For each setting it sets a
 * checkbox, option button, numeric box, text box or combo, then copies the control's state into a
 * matching m_ field. GetTCOText turns a stored chart ID back into the text shown in the chart
 * combo. cmdOk_Click checks the filter and template positions when either scanner flag is set, and
 * only then calls SaveParameters.
 */
#region "Using"
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common ;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO ;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer ;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UITCOSettingsScanner 
	{
		#region "GLOBAL DECLERATIONS"


		//These Hash tables are used to maitian the values in the dropdown list

		//To display in combofill

		#endregion

		#region "LOAD PARAMETERS"
		private void LoadParameters()
		{
			// Any exception below, including conversion errors from badly stored values, is logged
			// and shown as one generic load failure message. Controls set before the failure keep
			// their new values, and the m_ fields after that point keep their old ones.
			try
			{
				DataSet l_dsFillTachographSetting = new DataSet();
				string l_strOperCode = Globals.OperCode;
				// This is a local lookup from KF_PARAM_NAME to KF_PARAM_VALUE, and every setting
				// below is read from it by name. A name missing from the table yields null, which
				// Convert.ToBoolean turns into false and Convert.ToDecimal or Convert.ToInt32 into
				// 0.
				Hashtable m_htTachograph = new Hashtable();

				VOPrivileges l_voPrivileges = (VOPrivileges)Globals.GetInstance().Privileges["UST"];
				// Without access to the UST privilege the problem is only logged, and loading
				// carries on as normal.
				if (!l_voPrivileges.Accessible)
				{
					Logger.GetInstance().Log("Error :+Problem with privileges", "LoadParameters", "UITCOSettingScanner.cs");
				}
				ToolTipUsage();
				m_htTachograph.Clear();

				// A return of 0 means the DataSet was filled. Any other code skips all control
				// setup and goes to the else branch, where ErrorHandler turns the code into a
				// message and the controls keep whatever they held.
				int l_iRetValue = new BOSettings().GetTachographSetting(l_strOperCode, ref l_dsFillTachographSetting);
				if (l_iRetValue == 0)
				{
					//To assign the values which got from the Database
					for (int i = 0; i < l_dsFillTachographSetting.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
					{
						// Hashtable.Add throws on a repeated key, so each KF_PARAM_NAME must
						// appear once in the table; a duplicate name ends the load in the catch.
						m_htTachograph.Add(l_dsFillTachographSetting.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"], l_dsFillTachographSetting.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
					}
					//Thru private access boolean variable assigned with true or false
					bool l_bDriverName = System.Convert.ToBoolean(m_htTachograph["DriverNameFS"]);
					// Each block follows the same order: convert the stored value, set the
					// control, then read the control back into its m_ field so the field matches
					// what is shown. Text such as "True" or "false" converts; other text such as
					// "1" throws FormatException, and a DBNull value throws InvalidCastException,
					// both ending in the catch.
					chkDriverNameFS.Checked = l_bDriverName;
					m_bDriverNameFS = chkDriverNameFS.Checked;

					bool l_bDriverCode = System.Convert.ToBoolean(m_htTachograph["DriverCodeFS"]);
					chkDriverCodeFS.Checked = l_bDriverCode;
					m_bDriverCodeFS = chkDriverCodeFS.Checked;

					bool l_bshift = System.Convert.ToBoolean(m_htTachograph["ShiftFS"]);
					// The ShiftFS value drives the box named chkSiteFS and the field m_bshiftFS.
					chkSiteFS.Checked = l_bshift;
					m_bshiftFS = chkSiteFS.Checked;

					bool l_bDriving = System.Convert.ToBoolean(m_htTachograph["DrivingFS"]);
					chkDrivingTimeFS.Checked = l_bDriving;
					m_bDrivingFS = chkDrivingTimeFS.Checked;

					bool l_bActive = System.Convert.ToBoolean(m_htTachograph["ActiveFS"]);
					chkActiveTimeFS.Checked = l_bActive;
					m_bActiveFS = chkActiveTimeFS.Checked;

					bool l_bPassive = System.Convert.ToBoolean(m_htTachograph["PassiveFS"]);
					chkPassiveFS.Checked = l_bPassive;
					m_bPassiveFS = chkPassiveFS.Checked;

					bool l_bResting = System.Convert.ToBoolean(m_htTachograph["RestingFS"]);
					chkRestingFS.Checked = l_bResting;
					m_bRestingFS = chkRestingFS.Checked;

					bool l_bDistance = System.Convert.ToBoolean(m_htTachograph["DistanceFS"]);
					chkDistanceFS.Checked = l_bDistance;
					m_bDistanceFS = chkDistanceFS.Checked;

					bool l_bStartTime = System.Convert.ToBoolean(m_htTachograph["StartTime"]);
					chkStartTime.Checked = l_bStartTime;
					m_bStartTime = chkStartTime.Checked;

					bool l_bConsumption = System.Convert.ToBoolean(m_htTachograph["ConsumptionFS"]);
					chkConsumptionFS.Checked = l_bConsumption;
					m_bConsumptionFS = chkConsumptionFS.Checked;

					bool l_bNoChart = System.Convert.ToBoolean(m_htTachograph["NumberOfChartsFS"]);
					chkNoChartsFS.Checked = l_bNoChart;
					m_bNumberOfChartFS = chkNoChartsFS.Checked;

					bool l_bDateLastChart = System.Convert.ToBoolean(m_htTachograph["DateLastChartFS"]);
					chkDateLastChartFS.Checked = l_bDateLastChart;
					m_bDateOfLastChartFS = chkDateLastChartFS.Checked;

					bool l_bEndLocation = System.Convert.ToBoolean(m_htTachograph["EndLocationFS"]);
					chkEndLocationFS.Checked = l_bEndLocation;
					m_bEndLocationFS = chkEndLocationFS.Checked;

					bool l_bEndOdometer = System.Convert.ToBoolean(m_htTachograph["EndOdometerFS"]);
					chkOdometerFS.Checked = l_bEndOdometer;
					m_bEndOdometerFS = chkOdometerFS.Checked;

					bool l_bDriverNameDO = System.Convert.ToBoolean(m_htTachograph["DriverNameDO"]);
					chkDriverNameDO.Checked = l_bDriverNameDO;
					m_bDriverNameDO = chkDriverNameDO.Checked;

					bool l_bDriverCodeDO = System.Convert.ToBoolean(m_htTachograph["DriverCodeDO"]);
					chkDriverCodeDO.Checked = l_bDriverCodeDO;
					m_bDriverCodeDO = chkDriverCodeDO.Checked;

					bool l_bStartingTimeDO = System.Convert.ToBoolean(m_htTachograph["StartingTimeDO"]);
					chkStartingTimeDO.Checked = l_bStartingTimeDO;
					m_bStartingTimeDO = chkStartingTimeDO.Checked;

					bool l_bFinishTimeDO = System.Convert.ToBoolean(m_htTachograph["FinishTimeDO"]);
					chkFinishTimeDO.Checked = l_bFinishTimeDO;
					m_bFinishTimeDO = chkFinishTimeDO.Checked;

					bool l_bShiftDO = System.Convert.ToBoolean(m_htTachograph["shiftDO"]);
					chkShiftDO.Checked = l_bShiftDO;
					m_bShiftDO = chkShiftDO.Checked;

					bool l_bDrivingDO = System.Convert.ToBoolean(m_htTachograph["DrivingDO"]);
					chkDrivingTime.Checked = l_bDrivingDO;
					m_bDrivingDO = chkDrivingTime.Checked;

					bool l_bActiveDO = System.Convert.ToBoolean(m_htTachograph["ActiveDO"]);
					chkActiveTime.Checked = l_bActiveDO;
					m_bActiveDO = chkActiveTime.Checked;

					bool l_bPassiveDO = System.Convert.ToBoolean(m_htTachograph["PassiveDO"]);
					chkPassiveDO.Checked = l_bPassiveDO;
					m_bPassiveDO = chkPassiveDO.Checked;

					bool l_bRestingDO = System.Convert.ToBoolean(m_htTachograph["RestingDO"]);
					chkRestingDO.Checked = l_bRestingDO;
					m_bRestingDO = chkRestingDO.Checked;

					bool l_bDAPDO = System.Convert.ToBoolean(m_htTachograph["DAPDO"]);
					chkDAPDO.Checked = l_bDAPDO;
					m_bDAPDO = chkDAPDO.Checked;

					bool l_bDistanceDO = System.Convert.ToBoolean(m_htTachograph["DistanceDO"]);
					chkDistanceDO.Checked = l_bDistanceDO;
					m_bDistanceDO = chkDistanceDO.Checked;

					bool l_bEnteredDistanceDO = System.Convert.ToBoolean(m_htTachograph["EnteredDistanceDO"]);
					chkEnteredDistanceDO.Checked = l_bEnteredDistanceDO;
					m_bEnteredDistanceDO = chkEnteredDistanceDO.Checked;

					bool l_bReadDistanceDO = System.Convert.ToBoolean(m_htTachograph["ReadDistanceDO"]);
					chkReadDistanceDO.Checked = l_bReadDistanceDO;
					m_bReadDistanceDO = chkReadDistanceDO.Checked;

					bool l_bConsumptionDO = System.Convert.ToBoolean(m_htTachograph["ConsumptionDO"]);
					chkConsumption.Checked = l_bConsumptionDO;
					m_bConsumptionDO = chkConsumption.Checked;

					bool l_bVehicleAN = System.Convert.ToBoolean(m_htTachograph["VehicleAN"]);
					chkVehicleAN.Checked = l_bVehicleAN;
					m_bVehicleAN = chkVehicleAN.Checked;

					bool l_bOdometerAN = System.Convert.ToBoolean(m_htTachograph["OdometerAN"]);
					chkOdopmeterAN.Checked = l_bOdometerAN;
					m_bOdometerAN = chkOdopmeterAN.Checked;

					bool l_bLocationAN = System.Convert.ToBoolean(m_htTachograph["LocationAN"]);
					chkLocationAN.Checked = l_bLocationAN;
					m_bLocationAN = chkLocationAN.Checked;

					bool l_bDistPerModeAN = System.Convert.ToBoolean(m_htTachograph["DistancePerModuleAN"]);
					chkDistancePerModeAN.Checked = l_bDistPerModeAN;
					m_bDistancePerModuleAN = chkDistancePerModeAN.Checked;

					bool l_bConsumptionAN = System.Convert.ToBoolean(m_htTachograph["ConsumptionAN"]);
					chkConsumptionAN.Checked = l_bConsumptionAN;
					m_bConsumptionAN = chkConsumptionAN.Checked;

					bool l_bEventsFaultsAN = System.Convert.ToBoolean(m_htTachograph["EventsFaultsAN"]);
					chkEventsFaultsAN.Checked = l_bEventsFaultsAN;
					m_bEventsFaultsAN = chkEventsFaultsAN.Checked;

					bool l_bDoubleManningAN = System.Convert.ToBoolean(m_htTachograph["DoubleManningAN"]);
					chkDoubleManningAN.Checked = l_bDoubleManningAN;
					m_bDoubleManningAN = chkDoubleManningAN.Checked;

					// The key is spelled PortOpeartionsAN here, and it must match the stored name
					// letter for letter; otherwise the lookup returns null and the box loads
					// unchecked.
					bool l_bPortOperations = System.Convert.ToBoolean(m_htTachograph["PortOpeartionsAN"]);
					chkPortOperationsAN.Checked = l_bPortOperations;
					m_bPortOperationAN = chkPortOperationsAN.Checked;

					bool l_bLocationChart = System.Convert.ToBoolean(m_htTachograph["LocationPreviousChartAN"]);
					chkLocation.Checked = l_bLocationChart;
					m_bLocationChartAN = chkLocation.Checked;

					bool l_bOdometerChart = System.Convert.ToBoolean(m_htTachograph["OdometerPreviousChartAN"]);
					chkOdometer.Checked = l_bOdometerChart;
					m_bOdometerChartAN = chkOdometer.Checked;

					bool l_bForSelSite = System.Convert.ToBoolean(m_htTachograph["OnlySelectedSiteAN"]);
					chkOnlySelectedSiteAN.Checked = l_bForSelSite;
					m_bOnlyForSelectedSiteAN = chkOnlySelectedSiteAN.Checked;

					bool l_bAdjutChartOver = System.Convert.ToBoolean(m_htTachograph["AutoChartOverlapANC"]);
					chkAdjustChartOverlap.Checked = l_bAdjutChartOver;
					m_bAutoChartOverLapAN = chkAdjustChartOverlap.Checked;

					// Numeric settings are converted to decimal before they reach the box's Value.
					// The field then takes Convert.ToInt32 of that Value, which rounds a fraction
					// to the nearest even integer: 2.5 gives 2 and 3.5 gives 4.
					decimal l_strAutoChartOver = System.Convert.ToDecimal(m_htTachograph["AutoChartOverlapANT"]);
					lstAdjustChartOverlap.Value = l_strAutoChartOver;
					m_iAutoChartOverLapAN = System.Convert.ToInt32(lstAdjustChartOverlap.Value);

					// The driving warning and break warning minutes load the same way as the chart
					// overlap above. Their boxes are then enabled or disabled by the infringement
					// flag that follows.
					decimal l_strDrivingWarning = System.Convert.ToDecimal(m_htTachograph["ExcessiveDrivingWarningANT"]);
					lstDrivingWarning.Value = l_strDrivingWarning;
					m_iExcessivrDrivingWarningAN = System.Convert.ToInt32(lstDrivingWarning.Value);

					decimal l_strBreakWarning = System.Convert.ToDecimal(m_htTachograph["InsufficientBreakWarningANT"]);
					lstBreakWarning.Value = l_strBreakWarning;
					m_iInsufficientBreakWarningAN = System.Convert.ToInt32(lstBreakWarning.Value);

					bool l_bInfringement = System.Convert.ToBoolean(m_htTachograph["InfringementWarningANAll"]);
					chkInfringementWarnings.Checked = l_bInfringement;
					m_bInfringementWarningAllAN = chkInfringementWarnings.Checked;

					//Chk the Checker box for InfringementWarning and BreakWarning,DrivingWarning,ExceddedDailyDriving,HighlightWarning,PopUpMesaages
					if (l_bInfringement==false)
					{
						// With infringement warnings off, the five dependent boxes are cleared and
						// disabled. The two minute boxes and their labels are disabled too.
						chkBreakWarning.Checked		 = false;
						chkDrivingWarning.Checked	 = false;
						chkDailyDriverWarning.Checked= false;
						chkHighLightWarnings.Checked = false;
						chkPopupMessages.Checked	 = false;

						chkBreakWarning.Enabled		 = false;
						chkDrivingWarning.Enabled	 = false;
						chkDailyDriverWarning.Enabled= false;
						chkHighLightWarnings.Enabled = false;
						chkPopupMessages.Enabled	 = false;


						lstBreakWarning.Enabled		 = false;
						lstDrivingWarning.Enabled	 = false;
						lstBreakWarning.Enabled		 = false;
						lstDrivingWarning.Enabled	 = false;

						lblMinutesOver.Enabled		 = false;
						lblMinutesShort.Enabled		 = false;
					}
					else if(l_bInfringement==true)
					{	
						// With infringement warnings on, every dependent control is enabled first.
						// The check below may then disable the highlight and popup boxes again.
						chkBreakWarning.Enabled		 = true;
						chkDrivingWarning.Enabled	 = true;
						chkDailyDriverWarning.Enabled= true;
						chkHighLightWarnings.Enabled = true;
						chkPopupMessages.Enabled	 = true;

						lstBreakWarning.Enabled		 = true;
						lstDrivingWarning.Enabled	 = true;
						lstBreakWarning.Enabled		 = true;
						lstDrivingWarning.Enabled	 = true;

						lblMinutesOver.Enabled		 = true;
						lblMinutesShort.Enabled		 = true;

						// This reads the current Checked state of the break, driving and daily
						// driving boxes. Their stored values are assigned only in the lines after
						// this block.
						if (chkBreakWarning.Checked || chkDrivingWarning.Checked || chkDailyDriverWarning.Checked)
						{
							chkHighLightWarnings.Enabled = true;
							chkPopupMessages.Enabled     = true;
						}
						else
						{
							chkHighLightWarnings.Enabled = false;
							chkPopupMessages.Enabled     = false;
						}
					}

					// These five values are loaded after the enable logic above. So when
					// infringement warnings are off, the false set above is replaced by the stored
					// value while the boxes stay disabled.
					bool l_bInsufficientBreakWarning = System.Convert.ToBoolean(m_htTachograph["InsufficientBreakWarningANC"]);
					chkBreakWarning.Checked = l_bInsufficientBreakWarning;
					m_bInsufficientBreakWarningAN = chkBreakWarning.Checked;

					bool l_bExcessiveDrivingWarning = System.Convert.ToBoolean(m_htTachograph["ExcessiveDrivingWarningANC"]);
					chkDrivingWarning.Checked = l_bExcessiveDrivingWarning;
					m_bExcessivrDrivingWarningAN = chkDrivingWarning.Checked;

					bool l_bExcessiveDailyDriving = System.Convert.ToBoolean(m_htTachograph["DailyDrivingWarningAN"]);
					chkDailyDriverWarning.Checked = l_bExcessiveDailyDriving;
					m_bExcessiveDailyDrivingAN = chkDailyDriverWarning.Checked;

					bool l_bHighLightWarnings = System.Convert.ToBoolean(m_htTachograph["WarningInColorAN"]);
					chkHighLightWarnings.Checked = l_bHighLightWarnings;
					m_bHighlightWaringAN = chkHighLightWarnings.Checked;

					bool l_bPopupMessage = System.Convert.ToBoolean(m_htTachograph["GetWarningPopupAN"]);
					chkPopupMessages.Checked = l_bPopupMessage;
					m_bWarningPopMessagesAN = chkPopupMessages.Checked;

					bool l_bChartAnalyser = System.Convert.ToBoolean(m_htTachograph["ChartAnalyserAN"]);
					// Each option button takes its own stored flag, and the matching field is read
					// back from the button.
					optChartAnalyser.Checked = l_bChartAnalyser;
					m_bChartAnalyserAN = optChartAnalyser.Checked;

					bool l_bkeyboard = System.Convert.ToBoolean(m_htTachograph["KeyboardAN"]);
					optKeyboard.Checked = l_bkeyboard;
					m_bKeyboardAN = optKeyboard.Checked;

					bool l_bQFOS = System.Convert.ToBoolean(m_htTachograph["QFOSReaderAN"]);
					optQFOS.Checked = l_bQFOS;
					m_bQFOSAN = optQFOS.Checked;

					bool l_bNone = System.Convert.ToBoolean(m_htTachograph["ScanConsumptionNone"]);
					optNone.Checked = l_bNone;
					m_bConsumptionNoneANS = optNone.Checked;

					bool l_b2L = System.Convert.ToBoolean(m_htTachograph["ScanConsumptionTwoL"]);
					optTwoLitres.Checked = l_b2L;
					m_bConsumptionTwoLANS = optTwoLitres.Checked;

					bool l_b5L = System.Convert.ToBoolean(m_htTachograph["ScanConsumptionFiveL"]);
					optFiveLitres.Checked = l_b5L;
					m_bConsumptionFiveLANS = optFiveLitres.Checked;

					// ScanFilter goes from integer to text and back. A stored "07" therefore shows
					// as "7", and non-numeric text throws FormatException into the catch.
					int l_iFilter = System.Convert.ToInt32(m_htTachograph["ScanFilter"]);
					txtFilter.Text = System.Convert.ToString(l_iFilter);
					m_iFliterANS = System.Convert.ToInt32(txtFilter.Text);

					bool l_bWeek = System.Convert.ToBoolean(m_htTachograph["ScanTemplateDateWeek"]);
					optOneWeek.Checked = l_bWeek;
					m_bDateWeekANS = optOneWeek.Checked;

					bool l_bDay = System.Convert.ToBoolean(m_htTachograph["ScanTemplateDateDay"]);
					optSameDay.Checked = l_bDay;
					m_bDateDayANS = optSameDay.Checked;

					// The six template positions load one flag each. cmdOk_Click requires at least
					// one of them to be checked when a scanner flag is set.
					bool l_bPro1 = System.Convert.ToBoolean(m_htTachograph["ScanTemplatePosition1"]);
					chkPosition1.Checked = l_bPro1;
					m_bPosition1ANS = chkPosition1.Checked;

					bool l_bPro2= System.Convert.ToBoolean(m_htTachograph["ScanTemplatePosition2"]);
					chkPosition2.Checked = l_bPro2;
					m_bPosition2ANS = chkPosition2.Checked;

					bool l_bPro3 = System.Convert.ToBoolean(m_htTachograph["ScanTemplatePosition3"]);
					chkPosition3.Checked = l_bPro3;
					m_bPosition3ANS = chkPosition3.Checked;

					bool l_bPro4 = System.Convert.ToBoolean(m_htTachograph["ScanTemplatePosition4"]);
					chkPosition4.Checked = l_bPro4;
					m_bPosition4ANS = chkPosition4.Checked;

					bool l_bPro5 = System.Convert.ToBoolean(m_htTachograph["ScanTemplatePosition5"]);
					chkPosition5.Checked = l_bPro5;
					m_bPosition5ANS = chkPosition5.Checked;

					bool l_bPro6 = System.Convert.ToBoolean(m_htTachograph["ScanTemplatePosition6"]);
					chkPosition6.Checked = l_bPro6;
					m_bPosition6ANS = chkPosition6.Checked;

					// ScanTemplateDateDay is read and applied a second time here, with the same
					// key and the same control as above.
					l_bDay = System.Convert.ToBoolean(m_htTachograph["ScanTemplateDateDay"]);
					optSameDay.Checked = l_bDay;
					m_bDateDayANS = optSameDay.Checked;

					// The stored ScanTachograph value is mapped through m_arrTachographIndex to
					// the text shown in the combo, and Convert.ToString gives empty text for a
					// null entry. When that text is not among the items, the first item is chosen.
					// An empty combo makes SelectedIndex = 0 throw, which ends in the catch.
					string l_strIndex = Convert.ToString(m_htTachograph["ScanTachograph"]);
					string l_strIndex1 = System.Convert.ToString(m_arrTachographIndex[l_strIndex]);
					int TachographIndex;
					if (cboTachograph.Items.Contains(l_strIndex1))
						TachographIndex = cboTachograph.Items.IndexOf(l_strIndex1);
					else
						TachographIndex = 0;

					cboTachograph.SelectedIndex = TachographIndex;
					m_strTachographANS = System.Convert.ToString(cboTachograph.SelectedItem);

					// ScanChart must parse as an integer, or Convert.ToInt32 throws into the
					// catch. GetTCOText then finds the m_arrChart key whose value equals this ID,
					// and the combo selects the item with that key's text. If no key matches,
					// l_strTCO1 stays null and IndexOf finds no item.
					string l_strTCO = System.Convert.ToString(m_htTachograph["ScanChart"]);
					int l_strChartIndex = System.Convert.ToInt32(l_strTCO);
					string l_strTCO1 = null;
					GetTCOText(l_strTCO,m_arrChart, ref l_strTCO1);
					cboChart.SelectedIndex = System.Convert.ToInt32(cboChart.Items.IndexOf(l_strTCO1));
					m_strChartANS = System.Convert.ToString(cboChart.SelectedItem);
					
					// The two apply-to-chart option buttons, show dialog and apply automatically,
					// each load from their own flag.
					bool l_bDialog = System.Convert.ToBoolean(m_htTachograph["ScanApplyToChartShowDialog"]);
					optShowDialog.Checked = l_bDialog;
					m_bDialogANS = optShowDialog.Checked;

					
					bool l_bPro = System.Convert.ToBoolean(m_htTachograph["ScanApplyToChartShowAutomatic"]);
					optApplyAutomatic.Checked = l_bPro;
					m_bApplyAutomaticANS = optApplyAutomatic.Checked;

					// For the after save scan settings display in the same page
					m_bDirty = false;
					// m_bDirty is set false only once every control has been loaded.
					// KF_UPDATE_DATE is taken from the second row (index 1), so the table needs at
					// least two rows or an IndexOutOfRangeException lands in the catch.
					// Convert.ToDateTime parses the text under the current culture.
					m_dtDriverName = l_dsFillTachographSetting.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString();
					m_dtDriverNameDT = Convert.ToDateTime(m_dtDriverName);
				}
				else
				{
					// This branch is reached only when GetTachographSetting returns non-zero. The
					// message text comes from the returned code in the current culture, not from
					// an exception.
					Logger.GetInstance().Log("Error :+Problem with Loading Default values in ComboBoxes", "LoadParameters", "UITCOSetting.cs");
					MessageBox.Show(ErrorHandler.GetErrorMessage(l_iRetValue, Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch(Exception ex_LoadParameters)
			{
				Logger.GetInstance().Log("Error :"+ex_LoadParameters.Message, "LoadParameters" ,"UITCOSetting.cs") ;
				MessageBox.Show(ResourceHandler.GetValue("TCOSetting.FailsToLoadPage",Globals.GetInstance().Culture), 
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		//This function used to get the Combo box Index
		void GetTCOText(string strTCOID, Hashtable m_arrTachographType, ref string strTCOType)
		{
			// The loop walks every entry of the given table and compares each value's text with
			// strTCOID; on a match the key's text goes into strTCOType. It does not stop at the
			// first match, so with several matching values the last one enumerated wins, and
			// Hashtable order is not defined. With no match, strTCOType keeps whatever the caller
			// passed in.
			IDictionaryEnumerator m_idTachoList = m_arrTachographType.GetEnumerator();

			while(m_idTachoList.MoveNext())
			{
				if (m_idTachoList.Value.ToString()==strTCOID)
					strTCOType = m_idTachoList.Key.ToString();
			}
		}
		#endregion

		#region "cmdok OKButton OnClickEvent"
		/// <summary>
		/// m_flag and m_bResult are set before any check, so they change even when validation fails
		/// and nothing is saved.
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			m_flag = true;
			m_bResult = false;
			//For the Combofill OK Mesasge
			if(Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
			{
				// Validation applies only when either scanner flag is set; otherwise the settings
				// are saved without any check. An empty or blank filter box is rejected first.
				if(txtFilter.Text.Trim()=="")
				{
					MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_Filter",Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Focus returns to the filter box so the user can correct it, and the handler
					// ends without saving.
					txtFilter.Focus();
				}
				else if(!Validator.CheckNumericBool(txtFilter.Text.Trim()))
				{
					MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_FilterNumeric",Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					txtFilter.Focus();
				}
				else
				{
					// The filter must lie from 1 to 10 inclusive. For example, "0" and "11" are
					// rejected with the same message used for non-numeric text, while "5" passes
					// on to the template check. At least one of the six template positions must
					// then be checked before SaveParameters runs.
					int iFilterSize = Convert.ToInt32(txtFilter.Text);
					if(iFilterSize > 10 || iFilterSize < 1)
					{
						MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_FilterNumeric",Globals.GetInstance().Culture), 
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						txtFilter.Focus();
					}
					else if (chkPosition1.Checked==false && chkPosition2.Checked==false && chkPosition3.Checked==false && chkPosition4.Checked==false && chkPosition5.Checked==false && chkPosition6.Checked==false)
							MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Scan_Template",Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						else
							SaveParameters();
				}
			}
			else
				SaveParameters();
		}
		#endregion
	}
}
