/*
 * Saves the tachograph and scanner settings shown on the form, and handles the Cancel, Standard,
 * tool-tip and field-leave events of the same partial class. SaveParameters reads the check boxes,
 * option buttons and numeric fields into one Hashtable per settings group and attaches each table
 * to a VOTachographSetting. It passes that object with the operator code to
 * BOSettings.SaveTachographSetting. On success it refreshes the global Settings table, copies the
 * control states into the m_ member fields, and calls LoadParameters. cmdStandard_Click fetches
 * default rows and applies only the scan-chart values, leaving the form marked dirty. Scanner
 * values are written only when ScannerFlag or ScannerFlagP is set on Globals.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UITCOSettingsScanner
	{
		//This method saves the values of the controls to the DB
		private void SaveParameters()
		{
			// Any exception in the steps below, such as filter text that Convert.ToInt32 cannot
			// parse, jumps to the catch. If it happens before SaveTachographSetting, nothing is
			// saved and no member field is updated.
			try
			{
				#region InputValidations
				// The range check is inclusive, so 0 and 100 pass and 101 does not. On failure the
				// method shows a message and returns before any value object is built.
				if(lstAdjustChartOverlap.Value < 0 || lstAdjustChartOverlap.Value > 100)
				{
					MessageBox.Show(ResourceHandler.GetValue("TachographSetting.Save", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
														return;
				}					
				#endregion

				#region KeyPath

				#region HashTable
				// Filled by GetCurrentSettings only after a successful save, and then published as
				// the global settings table.
				Hashtable objHashTable = null; 
				#endregion
				                 
				#region VOTachographSetting               				
				// Each group table maps a setting name to a control state, mostly the bool Checked
				// value. The keys must match the names the settings layer stores.
				Basic.VO.VOTachographSetting voTachographSetting= new Basic.VO.VOTachographSetting();
								
				Hashtable TachoHT = new Hashtable();
				// Hashtable.Add throws on a duplicate key, so each key must stay unique within its
				// table; a repeated key would end in the catch and abort the save.
				TachoHT.Add("DriverNameFS", chkDriverNameFS.Checked);                  
				TachoHT.Add("DriverCodeFS", chkDriverCodeFS.Checked);
				TachoHT.Add("SiteFS", chkSiteFS.Checked);
				TachoHT.Add("DrivingTimeFS", chkDrivingTimeFS.Checked);
				TachoHT.Add("ActiveTimeFS", chkActiveTimeFS.Checked);
				TachoHT.Add("PassiveFS", chkPassiveFS.Checked);
				TachoHT.Add("RestingFS", chkRestingFS.Checked);		 
				TachoHT.Add("Distance", chkDistanceFS.Checked);
				TachoHT.Add("StartTime", chkStartTime.Checked);
				TachoHT.Add("ConsumptionFS", chkConsumptionFS.Checked);
				TachoHT.Add("NoChartsFS", chkNoChartsFS.Checked);
				TachoHT.Add("DateLastChartFS", chkDateLastChartFS.Checked);
				TachoHT.Add("EndLocationFS", chkEndLocationFS.Checked);
				TachoHT.Add("OdometerFS", chkOdometerFS.Checked); 

				voTachographSetting.FleetSummaryListView=TachoHT; 
  				
				// Driver overview group, built the same way as the fleet summary group above.
				Hashtable htDriverOverView = new Hashtable();
				
				htDriverOverView.Add("DriverNameDO",chkDriverNameDO.Checked ); 
				htDriverOverView.Add("DriverCodeDO", chkDriverCodeDO.Checked); 
				htDriverOverView.Add("StartingTimeDO", chkStartingTimeDO.Checked); 
				htDriverOverView.Add("FinishTimeDO", chkFinishTimeDO.Checked); 
				htDriverOverView.Add("ShiftDO", chkShiftDO.Checked); 
				htDriverOverView.Add("DrivingTime", chkDrivingTime.Checked); 
				htDriverOverView.Add("ActiveTime", chkActiveTime.Checked); 
				htDriverOverView.Add("PassiveDO", chkPassiveDO.Checked); 
				htDriverOverView.Add("RestingDO", chkRestingDO.Checked); 
				htDriverOverView.Add("DAPDO", chkDAPDO.Checked); 
				htDriverOverView.Add("DistanceDO", chkDistanceDO.Checked);  
				htDriverOverView.Add("EnteredDistanceDO", chkEnteredDistanceDO.Checked); 
				htDriverOverView.Add("ReadDistanceDO", chkReadDistanceDO.Checked); 
				htDriverOverView.Add("Consumption", chkConsumption.Checked);  
			
				voTachographSetting.DriverOverviewListview=htDriverOverView; 

				// Assignment group. The keys are stored as written, including their spelling.
				Hashtable htAssignMent = new Hashtable();
				htAssignMent.Add("VehicleAN",chkVehicleAN.Checked);  
				htAssignMent.Add("OdopmeterAN",chkOdopmeterAN.Checked);  
				htAssignMent.Add("LocationAN",chkLocationAN.Checked);  
				htAssignMent.Add("DistancePerModeAN",chkDistancePerModeAN.Checked);  
				htAssignMent.Add("ConsumptionAN",chkConsumptionAN.Checked);
				htAssignMent.Add("EventsFaultsAN",chkEventsFaultsAN.Checked);					
				htAssignMent.Add("DoubleManningAN",chkDoubleManningAN.Checked);  
				htAssignMent.Add("PortOperationsAN",chkPortOperationsAN.Checked);  
				htAssignMent.Add("OnlySelectedSiteAN",chkOnlySelectedSiteAN.Checked);  
				voTachographSetting.Assignment =htAssignMent;

				// Only two values are taken from the previous chart: location and odometer.
				Hashtable htTakeFromPreviousChart = new Hashtable();
				htTakeFromPreviousChart.Add("Location",chkLocation.Checked);  
				htTakeFromPreviousChart.Add("Odometer",chkOdometer.Checked);  
				voTachographSetting.TakeFromPreviousChart = htTakeFromPreviousChart;

				// One flag is stored for each option button, so the chosen device is the entry
				// whose value is true.
				Hashtable htAddNewDevice = new Hashtable();
				htAddNewDevice.Add("ChartAnalyser",optChartAnalyser.Checked);  
				htAddNewDevice.Add("Keyboard",optKeyboard.Checked);  
				htAddNewDevice.Add("QFOSReader",optQFOS.Checked);  
				voTachographSetting.AddNewDevice = htAddNewDevice;

				// Infringement warning switches. The numeric warning limits are set separately on
				// the value object below.
				Hashtable htInfrgWarning = new Hashtable();
 				htInfrgWarning.Add("InfringementWarnings",chkInfringementWarnings.Checked);  
				htInfrgWarning.Add("BreakWarning",chkBreakWarning.Checked);  
				htInfrgWarning.Add("DrivingWarning",chkDrivingWarning.Checked);  
				htInfrgWarning.Add("DailyDriverWarning",chkDailyDriverWarning.Checked);  
				htInfrgWarning.Add("HighLightWarnings",chkHighLightWarnings.Checked);  
				htInfrgWarning.Add("PopupMessages",chkPopupMessages.Checked);  
				voTachographSetting.InfrgWarning =htInfrgWarning; 

				// When neither scanner flag is set, this stays null, ScanSettings is never
				// assigned, and iScanFilter stays 0. The cache update below tests the same flags,
				// so that 0 is never used.
				Hashtable htScanSettings = null;
				int iScanFilter = 0;
				if (Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
				{
					htScanSettings = new Hashtable();
					htScanSettings.Add("ScanConsumptionNone", optNone.Checked);
					htScanSettings.Add("ScanConsumptionTwoL", optTwoLitres.Checked);
					htScanSettings.Add("ScanConsumptionFiveL", optFiveLitres.Checked);
					// The filter is stored as the raw text of txtFilter. It is converted to a
					// number here, before anything is saved, and reused for the cached field.
					iScanFilter = Convert.ToInt32(txtFilter.Text);
					htScanSettings.Add("ScanFilter", txtFilter.Text);
					htScanSettings.Add("ScanTemplateDateWeek", optOneWeek.Checked);
					htScanSettings.Add("ScanTemplateDateDay", optSameDay.Checked);
					htScanSettings.Add("ScanTemplatePosition1", chkPosition1.Checked);
					htScanSettings.Add("ScanTemplatePosition2", chkPosition2.Checked);
					htScanSettings.Add("ScanTemplatePosition3", chkPosition3.Checked);
					htScanSettings.Add("ScanTemplatePosition4", chkPosition4.Checked);
					htScanSettings.Add("ScanTemplatePosition5", chkPosition5.Checked);
					htScanSettings.Add("ScanTemplatePosition6", chkPosition6.Checked);
					// ScanTachograph saves the value that m_arrTachographName holds for the
					// selected item. ScanChart uses the chart combo text as the key into
					// m_arrChart.
					htScanSettings.Add("ScanTachograph", Convert.ToString(m_arrTachographName[cboTachograph.SelectedItem]));
					htScanSettings.Add("ScanChart", m_arrChart[cboChart.Text.ToString()]);
					htScanSettings.Add("ScanApplyToChartShowDialog", optShowDialog.Checked);
					htScanSettings.Add("ScanApplyToChartShowAutomatic", optApplyAutomatic.Checked);
					
					voTachographSetting.ScanSettings = htScanSettings;
				}
				// These scalar settings are set whatever the scanner flags are.
				voTachographSetting.AutomaticAdjustChartOverlapLessThan = chkAdjustChartOverlap.Checked;
				// Value is converted through its string form, so a value whose text is not an
				// integer ends in the catch.
				voTachographSetting.InsufficientBreakWarning = Convert.ToInt32(lstBreakWarning.Value.ToString());
				voTachographSetting.ExcessDailyDrivingWarning = Convert.ToInt32(lstDrivingWarning.Value.ToString());
				voTachographSetting.AutomaticAdjustChartOverlapLessThanLST = Convert.ToInt32(lstAdjustChartOverlap.Value.ToString());
				// The driver name table held by the form is handed to the value object.
				voTachographSetting.dtDriverName = m_dtDriverNameDT;
				#endregion
 
				#region CallBO
				string m_strOperCode = Globals.OperCode; 
				KISCAN.Basic.BusinessLayer.BOSettings objTachograph = new Basic.BusinessLayer.BOSettings(); 
				
				// Zero means success. Any other result is a status code handled in the else
				// branch.
				int result=objTachograph.SaveTachographSetting(m_strOperCode,voTachographSetting); 

				if (result==0)
				{  

 				// Re-reads the stored settings so that Globals.Settings matches what was just
 				// saved; ToolTipUsage, for example, reads its Hint entry from there.
 				objTachograph.GetCurrentSettings(ref objHashTable);
				Globals.GetInstance().Settings = objHashTable;

				// The success message, the clean state and the cache refresh run only while m_flag
				// is set. The flag is cleared first, so a repeat call skips them until something
				// sets it again, although Globals.Settings is refreshed either way.
				if(m_flag)
				{
					m_flag = false;
					MessageBox.Show(ResourceHandler.GetValue("TachographSetting.Save", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					// m_bDirty false marks the form as matching the stored values, and m_bResult
					// records that the save succeeded.
					m_bDirty = false;	
					m_bResult = true;	 
				               
					// These fields keep the control states as they were just saved. m_bshiftFS
					// takes chkSiteFS, as in the fleet summary table.
					m_bDriverNameFS					=	chkDriverNameFS.Checked;				//FleetSummaryListView------
					m_bDriverCodeFS					=	chkDriverCodeFS.Checked;
					m_bshiftFS						=	chkSiteFS.Checked;
					m_bDrivingFS					=	chkDrivingTimeFS.Checked;
					m_bActiveFS						=	chkActiveTimeFS.Checked;
					m_bPassiveFS					=	chkPassiveFS.Checked;
					m_bRestingFS					=	chkRestingFS.Checked;
					m_bDistanceFS					=	chkDistanceFS.Checked;
					m_bStartTime					=	chkStartTime.Checked;
					m_bConsumptionFS				=	chkConsumptionFS.Checked;
					m_bNumberOfChartFS				=	chkNoChartsFS.Checked;
					m_bDateOfLastChartFS			=	chkDateLastChartFS.Checked ;
					m_bEndLocationFS				=	chkEndLocationFS.Checked ;
					m_bEndOdometerFS				=	chkOdometerFS.Checked ;

					m_bDriverNameDO					=	chkDriverNameDO.Checked; //DriverOverView// 
					m_bDriverCodeDO					=   chkDriverCodeDO.Checked;
					m_bStartingTimeDO				=	chkStartingTimeDO.Checked;
					m_bFinishTimeDO					=	chkFinishTimeDO.Checked ;
					m_bShiftDO						=	chkShiftDO.Checked;
					m_bDrivingDO					=	chkDrivingTime.Checked;
					m_bActiveDO						=	chkActiveTime.Checked;
					m_bPassiveDO					=	chkPassiveDO.Checked;
					m_bRestingDO					=	chkRestingDO.Checked;
					m_bDAPDO						=	chkDAPDO.Checked;
					m_bDistanceDO					=	chkDistanceDO.Checked;
					m_bEnteredDistanceDO			=	chkEnteredDistanceDO.Checked;
					m_bReadDistanceDO				=	chkReadDistanceDO.Checked;
					m_bConsumptionDO				=	chkConsumption.Checked;						

					m_bVehicleAN					=	chkVehicleAN.Checked;  //Assignment-------
					m_bOdometerAN					=	chkOdopmeterAN.Checked;
					m_bLocationAN					=	chkLocationAN.Checked;   
					m_bDistancePerModuleAN			=	chkDistancePerModeAN.Checked;
					m_bConsumptionAN				=	chkConsumptionAN.Checked;
					m_bEventsFaultsAN				=	chkEventsFaultsAN.Checked;
					m_bDoubleManningAN				=	chkDoubleManningAN.Checked;
					m_bPortOperationAN				=	chkPortOperationsAN.Checked;  
					// The take-from-previous-chart values and the overlap and warning limits are
					// cached under assignment fields.
					m_bLocationChartAN				=	chkLocation.Checked ;        //Take from previous Chart
					m_bOdometerChartAN				=	chkOdometer.Checked ;
					m_bOnlyForSelectedSiteAN		=	chkOnlySelectedSiteAN.Checked;
					m_bAutoChartOverLapAN			=   chkAdjustChartOverlap.Checked;
					// Unlike the value object, these integers are converted straight from Value
					// rather than from its text.
					m_iAutoChartOverLapAN			=	Convert.ToInt32(lstAdjustChartOverlap.Value);
					m_iExcessivrDrivingWarningAN    =	Convert.ToInt32(lstDrivingWarning.Value);
					m_iInsufficientBreakWarningAN   =	Convert.ToInt32(lstBreakWarning.Value);
					m_bInfringementWarningAllAN		=	chkInfringementWarnings.Checked ;  //InfrgWarning---------
					m_bInsufficientBreakWarningAN	=	chkBreakWarning.Checked ;
					m_bExcessivrDrivingWarningAN	=	chkDrivingWarning.Checked ; 
					m_bExcessiveDailyDrivingAN		=	chkDailyDriverWarning.Checked ;
					m_bHighlightWaringAN			=	chkHighLightWarnings.Checked ;
					m_bWarningPopMessagesAN			=	chkPopupMessages.Checked ;
					m_bChartAnalyserAN				=	optChartAnalyser.Checked ;  //AddNewDevice-------
					m_bKeyboardAN					=	optKeyboard.Checked ;

					// Same flag test as when building the scan table, so the cached scan fields
					// change only when scan values were saved.
					if (Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
					{
						m_bConsumptionNoneANS = optNone.Checked;
						m_bConsumptionTwoLANS = optTwoLitres.Checked;
						m_bConsumptionFiveLANS = optFiveLitres.Checked;
						// The filter text was already converted before the save.
						m_iFliterANS = iScanFilter;
						m_bDateWeekANS = optOneWeek.Checked;
						m_bDateDayANS = optSameDay.Checked;
						m_bPosition1ANS = chkPosition1.Checked;
						m_bPosition2ANS = chkPosition2.Checked;
						m_bPosition3ANS = chkPosition3.Checked;
						m_bPosition4ANS = chkPosition4.Checked;
						m_bPosition5ANS = chkPosition5.Checked;
						m_bPosition6ANS = chkPosition6.Checked;
						// The cache keeps the displayed combo items, not the mapped values written
						// to ScanTachograph and ScanChart.
						m_strTachographANS = Convert.ToString(cboTachograph.SelectedItem);
						m_strChartANS = Convert.ToString(cboChart.SelectedItem);
						m_bDialogANS = optShowDialog.Checked;
						m_bApplyAutomaticANS = optApplyAutomatic.Checked;
 					}
  					// Runs last, after every cached field has been refreshed.
  					LoadParameters();
 				}				
				}
				else
				{
					#region Log
					// Logged for any non-zero result before the message is chosen.
					Logger.GetInstance().Log("Error :+Problem with Saving values","SaveParameters","UITCOSetting.cs");
					#endregion
					// The value -261 gets the concurrency message. Every other code is turned into
					// text by ErrorHandler.
					if(result == -261)  
						MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					else
						MessageBox.Show(ErrorHandler.GetErrorMessage(result, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Hand);
					// LoadParameters also runs after a failed save, as it does on Cancel.
					LoadParameters();
				}
				#endregion

				#endregion //End Path

			}
			catch(Exception exp)
			{
				#region Log
				// The exception text is logged, and the user sees only the general failure
				// message.
				Logger.GetInstance().Log("Error :" + exp.Message,"SaveParameters","UITCOSetting.cs");
				#endregion
				MessageBox.Show(ResourceHandler.GetValue("TachographSetting.Fail",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
  			}
		}


		#region EventHandler

		//This method is for the Cancel button that discards the changes and reloads the saved values.
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// The form is marked clean before the reload, so the values reloaded by LoadParameters
			// count as unchanged.
			m_bDirty = false;
  			LoadParameters();
		}

		//This method fills in the field with the standard(DB) values
		private void cmdStandard_Click(object sender, System.EventArgs e)
		{
			try
			{
 																			
				#region VODECLARATIONS
				System.Data.DataSet	dsTableCol		= new DataSet();
				string				m_strtOperCode  = Globals.OperCode;
				Hashtable			htGetSettings	= new Hashtable();
				// The UST entry of the global privileges is cast to VOPrivileges. Without access,
				// only a log line is written and the user sees no message.
				Basic.VO.VOPrivileges		voPrivilege		=  (Basic.VO.VOPrivileges)Globals.GetInstance().Privileges["UST"]; ;
				#endregion
				if(voPrivilege.Accessible)
				{
				#region BOClass call to Get the Default values
	 
 
				htGetSettings.Clear();//Clearing the hashtable
				KISCAN.Basic.BusinessLayer.BOSettings objTachograph= new KISCAN.Basic.BusinessLayer.BOSettings();
  
				// Fills dsTableCol with default rows; the KT_DEFAULT_PARAM_SETTINGS table is read
				// as name and value pairs.
				int result = objTachograph.GetDefaultTachographSetting(m_strtOperCode,ref dsTableCol);
 
				if (result == 0)
					{
 
						// Each row's KF_PARAM_NAME becomes a key. A repeated name makes
						// Hashtable.Add throw, and the catch then shows the load failure message.
						for(int i = 0;i < dsTableCol.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows.Count; i++)
						{
							htGetSettings.Add(dsTableCol.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"],dsTableCol.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
 						}
						#region TIS ScanChartSettings 

						// Only the scan-chart controls are set from the defaults. A key absent
						// from the table reads as null, which Convert.ToBoolean turns into false.
						bool bOptNone					=   Convert.ToBoolean(htGetSettings["ScanConsumptionNone"]);				
						optNone.Checked					=	bOptNone;
						m_bConsumptionNoneANS			=   optNone.Checked;

						bool bOptTwoLitres				=   Convert.ToBoolean(htGetSettings["ScanConsumptionTwoL"]);				
						optTwoLitres.Checked			=	bOptTwoLitres;
						m_bConsumptionTwoLANS			=   optTwoLitres.Checked;

						bool bOptFiveLitres				=	Convert.ToBoolean(htGetSettings["ScanConsumptionFiveL"]);
						optFiveLitres.Checked			=	bOptFiveLitres;					
						m_bConsumptionFiveLANS			=   optFiveLitres.Checked;

						// A missing key converts to 0, and any count outside 1 to 10 falls back to
						// 3. For example, 0 or 12 become 3, while 7 stays 7.
						int iScanCount					=   Convert.ToInt32(htGetSettings["ScanFilter"]);
						if(iScanCount<1 || iScanCount>10)
							iScanCount					=	3;
						txtFilter.Text					=	Convert.ToString(iScanCount);
						// The cached field is read back from the box text, so it equals
						// iScanCount.
						m_iFliterANS					=   Convert.ToInt32(txtFilter.Text);

						bool bOptOneWeek				=	Convert.ToBoolean(htGetSettings["ScanTemplateDateWeek"]);
						optOneWeek.Checked				=	bOptOneWeek;										
						m_bDateWeekANS					=   optOneWeek.Checked;

						bool bOptSameDay				=	Convert.ToBoolean(htGetSettings["ScanTemplateDateDay"]);
						optSameDay.Checked				=	bOptSameDay;										
						m_bDateDayANS					=   optSameDay.Checked;

						bool bScanTemplatePosition1				=	Convert.ToBoolean(htGetSettings["ScanTemplatePosition1"]);
						chkPosition1.Checked					=	bScanTemplatePosition1;										
						m_bPosition1ANS							=   chkPosition1.Checked;

						bool bScanTemplatePosition2				=	Convert.ToBoolean(htGetSettings["ScanTemplatePosition2"]);
						chkPosition2.Checked					=	bScanTemplatePosition2;										
						m_bPosition2ANS							=   chkPosition2.Checked;

						bool bScanTemplatePosition3				=	Convert.ToBoolean(htGetSettings["ScanTemplatePosition3"]);
						chkPosition3.Checked					=	bScanTemplatePosition3;										
						m_bPosition3ANS							=   chkPosition3.Checked;

						bool bScanTemplatePosition4				=	Convert.ToBoolean(htGetSettings["ScanTemplatePosition4"]);
						chkPosition4.Checked					=	bScanTemplatePosition4;										
						m_bPosition4ANS							=   chkPosition4.Checked;

						bool bScanTemplatePosition5				=	Convert.ToBoolean(htGetSettings["ScanTemplatePosition5"]);
						chkPosition5.Checked					=	bScanTemplatePosition5;										
						m_bPosition5ANS							=   chkPosition5.Checked;

						bool bScanTemplatePosition6				=	Convert.ToBoolean(htGetSettings["ScanTemplatePosition6"]);
						chkPosition6.Checked					=	bScanTemplatePosition6;										
						m_bPosition6ANS							=   chkPosition6.Checked;

						bool bOptOneSameDay						=   Convert.ToBoolean(htGetSettings["ScanTemplateDateDay"]);
						optSameDay.Checked						=	bOptOneSameDay;										
						m_bDateDayANS							=   optSameDay.Checked;

						string strScanTachograph				=   Convert.ToString(htGetSettings["ScanTachograph"]);
						// The stored tachograph value is mapped back to its display text through
						// m_arrTachographIndex. If the combo lacks that item, index 1 is selected,
						// which needs at least two items or setting SelectedIndex throws.
						string strScanToReturnTacho				=	Convert.ToString(m_arrTachographIndex[strScanTachograph]);
  						int iScanTachoComboIndex ;
						if(cboTachograph.Items.Contains(strScanToReturnTacho))
							iScanTachoComboIndex = cboTachograph.Items.IndexOf(strScanToReturnTacho);
						else
							iScanTachoComboIndex = 1;
						cboTachograph.SelectedIndex				=	iScanTachoComboIndex;
						m_strTachographANS						=   Convert.ToString(cboTachograph.SelectedItem);
						 
						string strScanComboChart				=   Convert.ToString(htGetSettings["ScanChart"]);
						string strRetValScanComboChart			= null;
						// strRetValScanComboChart is passed by ref for GetTCOText to fill from the
						// stored chart value and m_arrChart.
						GetTCOText(strScanComboChart,m_arrChart, ref strRetValScanComboChart);

						// IndexOf returns -1 when the text is not listed. SelectedIndex -1 clears
						// the selection, and Convert.ToString of the null item then gives an empty
						// m_strChartANS.
						cboChart.SelectedIndex					=	Convert.ToInt32(cboChart.Items.IndexOf(strRetValScanComboChart));
						m_strChartANS							=   Convert.ToString(cboChart.SelectedItem);

						bool bOptShowDialog						=	Convert.ToBoolean(htGetSettings["ScanApplyToChartShowDialog"]);
						optShowDialog.Checked					=	bOptShowDialog;										
						m_bDialogANS							=   optShowDialog.Checked;

						bool bOptAutomatic						=	Convert.ToBoolean(htGetSettings["ScanApplyToChartShowAutomatic"]);
						optApplyAutomatic.Checked				=	bOptAutomatic;										
						m_bApplyAutomaticANS					=   optApplyAutomatic.Checked;
					#endregion

						// The defaults are applied to the controls only. Setting the dirty flag
						// marks the form as changed, since nothing is stored until SaveParameters
						// runs.
						m_bDirty 								= true;
					 
					}
				else if(result != 0)
					{
						#region Log
						// A failed default lookup is logged and its status code shown. The
						// controls keep their current values.
						Logger.GetInstance().Log("Error :+Problem with Loading Default values in ComboBoxes","Standardclick","UITCOSetting.cs");
						#endregion

						MessageBox.Show(ErrorHandler.GetErrorMessage(result, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
  					}
			  
				#endregion

				} 
				else
				{
					#region Log
					Logger.GetInstance().Log("Error :+Problem with privileges","LoadParameters","UITCOSettingScanner.cs");
					#endregion
				}
			}
			catch(Exception exp)
			{
				#region Log
				// Errors from this handler, including a failed cast or a bad combo index, are
				// logged and reported with the page-load message.
				Logger.GetInstance().Log("Error :" + exp.Message,"Standard","UITCOSetting.cs");
				#endregion 
				MessageBox.Show(ResourceHandler.GetValue("TCOSetting.FailsToLoadPage", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
 			}

		}  		

		//This method is for Loading the Tool Tip
		private void ToolTipUsage()
		{
			try
			{
				// Tool tips are created only when the Hint entry of the global settings is true; a
				// missing entry converts to false.
				Hashtable objHash = Globals.GetInstance().Settings;
				bool objStatus  = Convert.ToBoolean (objHash["Hint"]);
				if(objStatus)
				{
					ToolTip toolTip = new ToolTip();
					// Delays are in milliseconds: a tip shows after 200, hides after 5000, and
					// waits 500 when moving between controls. ShowAlways shows tips even when the
					// form is inactive.
					toolTip.AutoPopDelay = 5000;
					toolTip.InitialDelay = 200; 
					toolTip.ReshowDelay = 500; 
					toolTip.ShowAlways = true; 
					// Only the OK and Cancel buttons get tool tips.
					toolTip.SetToolTip(this.cmdOk, ResourceHandler.GetValue("Setting.OkToolTip",Globals.GetInstance().Culture));
					toolTip.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("Setting.CancelToolTip", Globals.GetInstance().Culture));
 				}
			}
			catch(Exception exp)
			{
				#region Log
				Logger.GetInstance().Log("Error :" + exp.Message,"ToolTipUsage","UITCOSetting.cs");
				#endregion
				MessageBox.Show(ResourceHandler.GetValue("TachographSetting.ToolTip",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		#region Leave events
		//This method checks the value of the field - adjust chart overlap .
		private void lstAdjustChartOverlap_Leave(object sender, System.EventArgs e)
		{
 			// Checks 1 to 99 when focus leaves the field. It only warns and keeps the value, while
 			// SaveParameters rejects only values outside 0 to 100.
 			if(lstAdjustChartOverlap.Value < 1 || lstAdjustChartOverlap.Value > 99)
				MessageBox.Show(ResourceHandler.GetValue("SettingTCO.AdjustOverlap", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
 		}
	
		//This method checks the value of the field - break warning.
		private void lstBreakWarning_Leave(object sender, System.EventArgs e)
		{
			// Same 1 to 99 warning for the break warning limit. The value is not changed.
			if(lstBreakWarning.Value < 1  || lstBreakWarning.Value > 99)
				MessageBox.Show(ResourceHandler.GetValue("SettingTCO.BreakWarning", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
 		}

		#endregion
  		//This method checks the value of the field - driving warning.
		private void lstDrivingWarning_Leave(object sender, System.EventArgs e)
		{
			// Same 1 to 99 warning for the driving warning limit. The value is not changed.
			if(lstDrivingWarning.Value < 1 || lstDrivingWarning.Value > 99)
				MessageBox.Show(ResourceHandler.GetValue("SettingTCO.DrivingWarning", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
  		}
 		#endregion

	}
}
