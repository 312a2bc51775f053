/*
 * Event handlers for the general user settings form. Browse buttons fill directory text boxes, and
 * option buttons show or hide the passenger group. When the AutoSave setting is on, a tab click
 * saves the tab recorded in m_selectedIndexValue and copies every control's value into baseline
 * fields. ReceiveCallback later compares those baseline fields with the controls and asks whether
 * to save. Cancel reloads the stored parameters. ResultedCallback reports m_bResult, which only
 * the tab-click saves here set to true.
 */
using System;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIGeneralUserSettings
	{
		/// <summary>
		/// Marks that the controls differ from the baseline snapshot. Being static, it is one value
		/// shared by every instance of this form in the process. ReceiveCallback sets it, and the
		/// tab-click save, Cancel and the save prompt clear it.
		/// </summary>
		private static bool m_bDirty = false;	

		/// <summary>
		/// All four directory buttons share one FolderBrowser field. A fresh instance is created
		/// before each browse, so a path chosen earlier for another field is not copied into this
		/// text box.
		/// </summary>
		private void m_cmdDirectoryImport_Click(object sender, System.EventArgs e)
		{
			// Makes sure a browser object exists, so the DirectoryPath check below has an instance
			// to read even when no dialog is shown.
			if( m_FolderBrowser == null )
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
			// m_bFolderBrowserOpen stops a second dialog opening while one is showing. In that
			// case no dialog appears, and the path held by the current browser object is used
			// below.
			if( !m_bFolderBrowserOpen )
			{
				m_bFolderBrowserOpen = true;
				m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}
			// An empty or all-blank path, as when nothing is chosen, leaves the text box as it
			// was.
			if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
                m_txtDirectoryImport.Text = m_FolderBrowser.DirectoryPath;
		}

		/// <summary>
		/// Same browse steps as the import button, but the chosen folder goes into the export
		/// directory box.
		/// </summary>
		private void m_cmdDirectoryExport_Click(object sender, System.EventArgs e)
		{
			if( m_FolderBrowser == null )
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
			if( !m_bFolderBrowserOpen )
			{
				m_bFolderBrowserOpen = true;
				m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}
			if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
                m_txtDirectoryExport.Text = m_FolderBrowser.DirectoryPath;
		
		}

		/// <summary>
		/// Same browse steps, writing the chosen folder into the security reports directory box.
		/// </summary>
		private void m_cmdDirectorySecurityReports_Click(object sender, System.EventArgs e)
		{
			if( m_FolderBrowser == null )
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
			if( !m_bFolderBrowserOpen )
			{
				m_bFolderBrowserOpen = true;
				m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}
			if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
                m_txtDirectorySecurityReports.Text = m_FolderBrowser.DirectoryPath;
		}

		/// <summary>
		/// Same browse steps, writing the chosen folder into the archive reports directory box.
		/// </summary>
		private void m_cmdDirectoryArchiveReports_Click(object sender, System.EventArgs e)
		{
			if( m_FolderBrowser == null )
                m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
			if( !m_bFolderBrowserOpen )
			{
				m_bFolderBrowserOpen = true;
				m_FolderBrowser = new Siemens.QUARIREX.Fleet.DORLEVAN.Common.FolderBrowser();
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}
			if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
                m_txtDirectoryArchiveReports.Text = m_FolderBrowser.DirectoryPath;
		}

		/// <summary>
		/// These three handlers do not test Checked, so each one runs both when its option is
		/// checked and when it is unchecked.
		/// </summary>
		private void m_optGoods_CheckedChanged(object sender, System.EventArgs e)
		{
			m_grpbxPassenger.Hide();
		}

		/// <summary>
		/// Only this option shows the passenger group box; the goods and others handlers hide it.
		/// </summary>
		private void m_optPassenger_CheckedChanged(object sender, System.EventArgs e)
		{
			m_grpbxPassenger.Show();
		}

		private void m_optOthers_CheckedChanged(object sender, System.EventArgs e)
		{
			m_grpbxPassenger.Hide();
		}

		/// <summary>
		/// Runs on a click on the tab control, not on a change of selection. m_selectedIndexValue
		/// holds the tab being left, and that tab is the one saved. Example: the index is 0 and the
		/// user clicks tab 2. Tab 1's settings are saved and the snapshot is taken. If m_statusTab1
		/// is true, the index becomes 2 and the parameters reload. If it is false, the index stays
		/// 0, so the next click saves tab 1 again.
		/// </summary>
		private void m_tbcGeneralUserSettingsTab_Click(object sender, System.EventArgs e)
		{
			
			// With AutoSave off, nothing is saved, no snapshot is taken and m_selectedIndexValue
			// does not move. If the setting value is null, Convert.ToBoolean gives false.
			if(System.Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]))
			{
				int selectedIndex;
				// Indexes 0, 1 and 2 map to SaveParametersTab1, 2 and 3. Any other stored index
				// does nothing.
				if(m_selectedIndexValue == 0)
				{
					// m_bResult true is what ResultedCallback reports. m_bDirty is cleared because
					// the values are being saved and re-baselined below.
					m_bResult = true;
					m_bDirty = false;
					SaveParametersTab1();              //called to save the new settings in tab1 into the DataBase
					// Copies every control into the baseline fields that ReceiveCallback compares.
					// A control added here must also be added to the other two branches and to
					// ReceiveCallback, or its changes will not raise the save prompt.
					m_strMainWindow = m_cboMainWindow.Text;         
					m_strDriverName = m_cboDriverName.Text;
					m_strVehicleDisplay = m_cboVehicleRegistration.Text;
					m_strSiteDisplay = m_cboSiteDisplay.Text;
					m_strFieldSeperator = m_cboFieldSeperator.Text;
					// Colours are stored as separate R, G and B bytes read from each box's
					// BackColor. The alpha channel is not kept.
					m_bBackGroundCR = m_txtBackgroundColour.BackColor.R;
					m_bBackGroundCG = m_txtBackgroundColour.BackColor.G;
					m_bBackGroundCB = m_txtBackgroundColour.BackColor.B;
					m_bTextColorCR = m_txtTextColour.BackColor.R;
					m_bTextColorCG = m_txtTextColour.BackColor.G;
					m_bTextColorCB = m_txtTextColour.BackColor.B;
					m_bMarkingColorCR = m_txtMarkingColour.BackColor.R;
					m_bMarkingColorCG = m_txtMarkingColour.BackColor.G;
					m_bMarkingColorCB = m_txtMarkingColour.BackColor.B;
					m_bSelectionColorCR = m_txtSelectionColour.BackColor.R;
					m_bSelectionColorCG = m_txtSelectionColour.BackColor.G;
					m_bSelectionColorCB = m_txtSelectionColour.BackColor.B;
					m_bAbbrDrivingCR = m_txtAbbrDriving.BackColor.R;
					m_bAbbrDrivingCG = m_txtAbbrDriving.BackColor.G;
					m_bAbbrDrivingCB = m_txtAbbrDriving.BackColor.B;
					m_bAbbrActiveCR = m_txtAbbrActiveTime.BackColor.R;
					m_bAbbrActiveCG = m_txtAbbrActiveTime.BackColor.G;
					m_bAbbrActiveCB = m_txtAbbrActiveTime.BackColor.B;
					m_bAbbrPassiveCR = m_txtAbbrPassiveTime.BackColor.R;
					m_bAbbrPassiveCG = m_txtAbbrPassiveTime.BackColor.G;
					m_bAbbrPassiveCB = m_txtAbbrPassiveTime.BackColor.B;
					m_bAbbrRestingCR = m_txtRestingTime.BackColor.R;
					m_bAbbrRestingCG = m_txtRestingTime.BackColor.G;
					m_bAbbrRestingCB = m_txtRestingTime.BackColor.B;
					m_strDriving = m_txtAbbrDriving.Text;
					m_strActive = m_txtAbbrActiveTime.Text;
					m_strPassive = m_txtAbbrPassiveTime.Text;
					m_strResting = m_txtRestingTime.Text;
					m_bHint = m_chkShow.Checked;
					m_bAutoSave = m_chkAutoSave.Checked;
					m_strDirDriverReport = m_txtDirectorydriverReports.Text;
					m_strDirVehicleReport = m_txtDirectoryVehicleReports.Text;
					m_strDirSecurityReport = m_txtDirectorySecurityReports.Text;
					m_strDirArchiveReport = m_txtDirectoryArchiveReports.Text;
					m_strDirMasterDataExport = m_txtDirectoryExport.Text;
					m_strDirMasterDataImport = m_txtDirectoryImport.Text;
					m_bPassenger = m_optPassenger.Checked;
					m_bOthers = m_optOthers.Checked;
					m_bNational = m_optNational.Checked;
					m_bInterNational = m_optInternational.Checked;
					m_bRegular = m_optRegular.Checked;
					m_bNonRegular = m_optNonRegular.Checked;
					m_bShowDetail = m_chkShowDetails.Checked;
					m_bBreakDetail = m_chkPromptBreakDetails.Checked;
					m_bJourneyDetail = m_chkPromptJourneyDetails.Checked;
					m_bGoods = m_optGoods.Checked;

					// The per-tab status flag decides whether the new tab index is recorded and
					// the parameters reloaded. It has no effect on whether the save above
					// happened.
					if(m_statusTab1)

						{
							// SelectedIndex is read here, after the click, so it is the tab now
							// being shown.
							selectedIndex = m_tbcGeneralUserSettingsTab.SelectedIndex; //called to load the new settings from the DataBase
							m_selectedIndexValue = selectedIndex;
							LoadParameters();
						}

				}
				else if(m_selectedIndexValue == 1)
				{
					// Same steps as the first branch, saving with SaveParametersTab2 and gated by
					// m_statusTab2.
					m_bResult = true;
					m_bDirty = false;
					SaveParametersTab2();              //called to save the new settings in tab2 into the DataBase
					m_strMainWindow = m_cboMainWindow.Text;         
					m_strDriverName = m_cboDriverName.Text;
					m_strVehicleDisplay = m_cboVehicleRegistration.Text;
					m_strSiteDisplay = m_cboSiteDisplay.Text;
					m_strFieldSeperator = m_cboFieldSeperator.Text;
					m_bBackGroundCR = m_txtBackgroundColour.BackColor.R;
					m_bBackGroundCG = m_txtBackgroundColour.BackColor.G;
					m_bBackGroundCB = m_txtBackgroundColour.BackColor.B;
					m_bTextColorCR = m_txtTextColour.BackColor.R;
					m_bTextColorCG = m_txtTextColour.BackColor.G;
					m_bTextColorCB = m_txtTextColour.BackColor.B;
					m_bMarkingColorCR = m_txtMarkingColour.BackColor.R;
					m_bMarkingColorCG = m_txtMarkingColour.BackColor.G;
					m_bMarkingColorCB = m_txtMarkingColour.BackColor.B;
					m_bSelectionColorCR = m_txtSelectionColour.BackColor.R;
					m_bSelectionColorCG = m_txtSelectionColour.BackColor.G;
					m_bSelectionColorCB = m_txtSelectionColour.BackColor.B;
					m_bAbbrDrivingCR = m_txtAbbrDriving.BackColor.R;
					m_bAbbrDrivingCG = m_txtAbbrDriving.BackColor.G;
					m_bAbbrDrivingCB = m_txtAbbrDriving.BackColor.B;
					m_bAbbrActiveCR = m_txtAbbrActiveTime.BackColor.R;
					m_bAbbrActiveCG = m_txtAbbrActiveTime.BackColor.G;
					m_bAbbrActiveCB = m_txtAbbrActiveTime.BackColor.B;
					m_bAbbrPassiveCR = m_txtAbbrPassiveTime.BackColor.R;
					m_bAbbrPassiveCG = m_txtAbbrPassiveTime.BackColor.G;
					m_bAbbrPassiveCB = m_txtAbbrPassiveTime.BackColor.B;
					m_bAbbrRestingCR = m_txtRestingTime.BackColor.R;
					m_bAbbrRestingCG = m_txtRestingTime.BackColor.G;
					m_bAbbrRestingCB = m_txtRestingTime.BackColor.B;
					m_strDriving = m_txtAbbrDriving.Text;
					m_strActive = m_txtAbbrActiveTime.Text;
					m_strPassive = m_txtAbbrPassiveTime.Text;
					m_strResting = m_txtRestingTime.Text;
					m_bHint = m_chkShow.Checked;
					m_bAutoSave = m_chkAutoSave.Checked;
					m_strDirDriverReport = m_txtDirectorydriverReports.Text;
					m_strDirVehicleReport = m_txtDirectoryVehicleReports.Text;
					m_strDirSecurityReport = m_txtDirectorySecurityReports.Text;
					m_strDirArchiveReport = m_txtDirectoryArchiveReports.Text;
					m_strDirMasterDataExport = m_txtDirectoryExport.Text;
					m_strDirMasterDataImport = m_txtDirectoryImport.Text;
					m_bPassenger = m_optPassenger.Checked;
					m_bOthers = m_optOthers.Checked;
					m_bNational = m_optNational.Checked;
					m_bInterNational = m_optInternational.Checked;
					m_bRegular = m_optRegular.Checked;
					m_bNonRegular = m_optNonRegular.Checked;
					m_bShowDetail = m_chkShowDetails.Checked;
					m_bBreakDetail = m_chkPromptBreakDetails.Checked;
					m_bJourneyDetail = m_chkPromptJourneyDetails.Checked;
					m_bGoods = m_optGoods.Checked;

					// Only when m_statusTab2 is true does the recorded index move on to the
					// clicked tab.
					if(m_statusTab2)

					{
						selectedIndex = m_tbcGeneralUserSettingsTab.SelectedIndex; //called to load the new settings from the DataBase
                        m_selectedIndexValue = selectedIndex;
						LoadParameters();
					}
				}
				else if(m_selectedIndexValue == 2)
				{
					// Same steps again, saving with SaveParametersTab3 and gated by m_statusTab3.
					m_bResult = true;
					m_bDirty = false;
					SaveParametersTab3();              //called to save the new settings in tab3 into the DataBase
					m_strMainWindow = m_cboMainWindow.Text;         
					m_strDriverName = m_cboDriverName.Text;
					m_strVehicleDisplay = m_cboVehicleRegistration.Text;
					m_strSiteDisplay = m_cboSiteDisplay.Text;
					m_strFieldSeperator = m_cboFieldSeperator.Text;
					m_bBackGroundCR = m_txtBackgroundColour.BackColor.R;
					m_bBackGroundCG = m_txtBackgroundColour.BackColor.G;
					m_bBackGroundCB = m_txtBackgroundColour.BackColor.B;
					m_bTextColorCR = m_txtTextColour.BackColor.R;
					m_bTextColorCG = m_txtTextColour.BackColor.G;
					m_bTextColorCB = m_txtTextColour.BackColor.B;
					m_bMarkingColorCR = m_txtMarkingColour.BackColor.R;
					m_bMarkingColorCG = m_txtMarkingColour.BackColor.G;
					m_bMarkingColorCB = m_txtMarkingColour.BackColor.B;
					m_bSelectionColorCR = m_txtSelectionColour.BackColor.R;
					m_bSelectionColorCG = m_txtSelectionColour.BackColor.G;
					m_bSelectionColorCB = m_txtSelectionColour.BackColor.B;
					m_bAbbrDrivingCR = m_txtAbbrDriving.BackColor.R;
					m_bAbbrDrivingCG = m_txtAbbrDriving.BackColor.G;
					m_bAbbrDrivingCB = m_txtAbbrDriving.BackColor.B;
					m_bAbbrActiveCR = m_txtAbbrActiveTime.BackColor.R;
					m_bAbbrActiveCG = m_txtAbbrActiveTime.BackColor.G;
					m_bAbbrActiveCB = m_txtAbbrActiveTime.BackColor.B;
					m_bAbbrPassiveCR = m_txtAbbrPassiveTime.BackColor.R;
					m_bAbbrPassiveCG = m_txtAbbrPassiveTime.BackColor.G;
					m_bAbbrPassiveCB = m_txtAbbrPassiveTime.BackColor.B;
					m_bAbbrRestingCR = m_txtRestingTime.BackColor.R;
					m_bAbbrRestingCG = m_txtRestingTime.BackColor.G;
					m_bAbbrRestingCB = m_txtRestingTime.BackColor.B;
					m_strDriving = m_txtAbbrDriving.Text;
					m_strActive = m_txtAbbrActiveTime.Text;
					m_strPassive = m_txtAbbrPassiveTime.Text;
					m_strResting = m_txtRestingTime.Text;
					m_bHint = m_chkShow.Checked;
					m_bAutoSave = m_chkAutoSave.Checked;
					m_strDirDriverReport = m_txtDirectorydriverReports.Text;
					m_strDirVehicleReport = m_txtDirectoryVehicleReports.Text;
					m_strDirSecurityReport = m_txtDirectorySecurityReports.Text;
					m_strDirArchiveReport = m_txtDirectoryArchiveReports.Text;
					m_strDirMasterDataExport = m_txtDirectoryExport.Text;
					m_strDirMasterDataImport = m_txtDirectoryImport.Text;
					m_bPassenger = m_optPassenger.Checked;
					m_bOthers = m_optOthers.Checked;
					m_bNational = m_optNational.Checked;
					m_bInterNational = m_optInternational.Checked;
					m_bRegular = m_optRegular.Checked;
					m_bNonRegular = m_optNonRegular.Checked;
					m_bShowDetail = m_chkShowDetails.Checked;
					m_bBreakDetail = m_chkPromptBreakDetails.Checked;
					m_bJourneyDetail = m_chkPromptJourneyDetails.Checked;
					m_bGoods = m_optGoods.Checked;

					// Only when m_statusTab3 is true does the recorded index move on and the
					// parameters reload.
					if(m_statusTab3)

					{
						selectedIndex = m_tbcGeneralUserSettingsTab.SelectedIndex; //called to load the new settings from the DataBase
                        m_selectedIndexValue = selectedIndex;
						LoadParameters();
					}
				}
			}
		}

		/// <summary>
		/// Drops pending edits by clearing the dirty flag and reloading the stored values. The
		/// baseline fields are not re-taken here.
		/// </summary>
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			m_bDirty = false;
			// HtGlobal and the five combo item lists are emptied before LoadParameters runs, so
			// the reload starts from empty collections.
			HtGlobal.Clear();
			m_cboMainWindow.Items.Clear();
			m_cboDriverName.Items.Clear();
			m_cboVehicleRegistration.Items.Clear();
			m_cboSiteDisplay.Items.Clear();
			m_cboFieldSeperator.Items.Clear();
			// Reloads the parameters into the controls, which replaces any values the user typed.
			LoadParameters();
		}

		/// <summary>
		/// Attaches tooltips to the OK and Cancel buttons only when the Hint setting is true. The
		/// texts come from resources in the current culture.
		/// </summary>
		private void ToolTipUsage()
		{
			try
			{
				bool bUseHint;
				// A setting string that Convert.ToBoolean cannot parse throws a FormatException,
				// which the catch below logs and reports.
				bUseHint = System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(bUseHint)    
				{
					// A new ToolTip is created on each call, and the delays below are in
					// milliseconds.
					ToolTip toolTip1 = new ToolTip() ;
					// The tip stays for 5 seconds, appears after 0.2 seconds, and reappears after
					// 0.5 seconds when moving between controls. ShowAlways shows it even when the
					// form is not active.
					toolTip1.AutoPopDelay = 5000;
					toolTip1.InitialDelay = 200;
					toolTip1.ReshowDelay = 500;
					toolTip1.ShowAlways = true;
					toolTip1.SetToolTip(this.m_cmdOk, ResourceHandler.GetValue( "Setting.OkToolTip", Globals.GetInstance().Culture ));
					toolTip1.SetToolTip(this.m_cmdCancel, ResourceHandler.GetValue( "Setting.CancelToolTip", Globals.GetInstance().Culture ));
				}
			}
			catch(Exception exp)
			{
				// Failures are logged and shown as an information message. They are not rethrown,
				// so the form keeps running without tooltips.
				Logger.GetInstance().Log( "Error :" + exp.Message, "ToolTipUsage", "UIGeneralCompanySetting.cs" );
				MessageBox.Show(ResourceHandler.GetValue( "UserSetting.ToolTip", Globals.GetInstance().Culture ),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Sets m_bDirty if any control differs from the baseline taken at the last tab-click save.
		/// If changes are found and the user answers Yes, it returns the OK button object. For No,
		/// or when nothing changed, it returns null.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			/** dirty flag handle start **/
			if( m_strMainWindow != m_cboMainWindow.Text )
				m_bDirty = true;
			// String fields are compared with != on strings, which in C# compares values. Example:
			// a baseline of "A" and a combo text of "A" does not mark the form dirty.
			if( m_strDriverName != m_cboDriverName.Text )
				m_bDirty = true;
			if( m_strVehicleDisplay != m_cboVehicleRegistration.Text )
				m_bDirty = true;
			if( m_strSiteDisplay != m_cboSiteDisplay.Text )
				m_bDirty = true;
			if( m_strFieldSeperator != m_cboFieldSeperator.Text )
				m_bDirty = true;
			// Each colour channel is checked on its own. Example: a background going from
			// 255,255,255 to 255,255,0 differs only in B, and that alone sets the flag.
			if( m_bBackGroundCR != m_txtBackgroundColour.BackColor.R )
				m_bDirty = true;
			if( m_bBackGroundCG != m_txtBackgroundColour.BackColor.G )
				m_bDirty = true;
			if( m_bBackGroundCB != m_txtBackgroundColour.BackColor.B )
				m_bDirty = true;
			if( m_bTextColorCR != m_txtTextColour.BackColor.R )
				m_bDirty = true;
			if( m_bTextColorCG != m_txtTextColour.BackColor.G )
				m_bDirty = true;
			if( m_bTextColorCB != m_txtTextColour.BackColor.B )
				m_bDirty = true;
			if( m_bMarkingColorCR != m_txtMarkingColour.BackColor.R )
				m_bDirty = true;
			if( m_bMarkingColorCG != m_txtMarkingColour.BackColor.G )
				m_bDirty = true;
			if( m_bMarkingColorCB != m_txtMarkingColour.BackColor.B )
				m_bDirty = true;
			if( m_bSelectionColorCR != m_txtSelectionColour.BackColor.R )
				m_bDirty = true;
			if( m_bSelectionColorCG != m_txtSelectionColour.BackColor.G )
				m_bDirty = true;
			if( m_bSelectionColorCB != m_txtSelectionColour.BackColor.B )
				m_bDirty = true;
			if( m_bAbbrDrivingCR != m_txtAbbrDriving.BackColor.R )
				m_bDirty = true;
			if( m_bAbbrDrivingCG != m_txtAbbrDriving.BackColor.G )
				m_bDirty = true;
			if( m_bAbbrDrivingCB != m_txtAbbrDriving.BackColor.B )
				m_bDirty = true;
			if( m_bAbbrActiveCR != m_txtAbbrActiveTime.BackColor.R )
				m_bDirty = true;
			if( m_bAbbrActiveCG != m_txtAbbrActiveTime.BackColor.G )
				m_bDirty = true;
			if( m_bAbbrActiveCB != m_txtAbbrActiveTime.BackColor.B )
				m_bDirty = true;
			if( m_bAbbrPassiveCR != m_txtAbbrPassiveTime.BackColor.R )
				m_bDirty = true;
			if( m_bAbbrPassiveCG != m_txtAbbrPassiveTime.BackColor.G )
				m_bDirty = true;
			if( m_bAbbrPassiveCB != m_txtAbbrPassiveTime.BackColor.B )
				m_bDirty = true;
			if( m_bAbbrRestingCR != m_txtRestingTime.BackColor.R )
				m_bDirty = true;
			if( m_bAbbrRestingCG != m_txtRestingTime.BackColor.G )
				m_bDirty = true;
			if( m_bAbbrRestingCB != m_txtRestingTime.BackColor.B )
				m_bDirty = true;
			if( m_strDriving != m_txtAbbrDriving.Text )
				m_bDirty = true;
			if( m_strActive != m_txtAbbrActiveTime.Text )
				m_bDirty = true;
			if( m_strPassive != m_txtAbbrPassiveTime.Text )
				m_bDirty = true;
			if( m_strResting != m_txtRestingTime.Text )
				m_bDirty = true;
			// Checkbox and option states are compared as booleans against their baseline values.
			if( m_bHint != m_chkShow.Checked )
				m_bDirty = true;
			if( m_bAutoSave != m_chkAutoSave.Checked )
				m_bDirty = true;
			if( m_strDirDriverReport != m_txtDirectorydriverReports.Text )
				m_bDirty = true;
			if( m_strDirVehicleReport != m_txtDirectoryVehicleReports.Text )
				m_bDirty = true;
			if( m_strDirSecurityReport != m_txtDirectorySecurityReports.Text )
				m_bDirty = true;
			if( m_strDirArchiveReport != m_txtDirectoryArchiveReports.Text )
				m_bDirty = true;
			if( m_strDirMasterDataExport != m_txtDirectoryExport.Text )
				m_bDirty = true;
			if( m_strDirMasterDataImport != m_txtDirectoryImport.Text )
				m_bDirty = true;
			if( m_bPassenger != m_optPassenger.Checked )
				m_bDirty = true;
			if( m_bOthers != m_optOthers.Checked )
				m_bDirty = true;
			if( m_bNational != m_optNational.Checked )
				m_bDirty = true;
			if( m_bInterNational != m_optInternational.Checked )
				m_bDirty = true;
			if( m_bRegular != m_optRegular.Checked )
				m_bDirty = true;
			if( m_bNonRegular != m_optNonRegular.Checked )
				m_bDirty = true;
			if( m_bShowDetail != m_chkShowDetails.Checked )
				m_bDirty = true;
			if( m_bBreakDetail != m_chkPromptBreakDetails.Checked )
				m_bDirty = true;
			if( m_bJourneyDetail != m_chkPromptJourneyDetails.Checked )
				m_bDirty = true;
			if( m_bGoods != m_optGoods.Checked )
				m_bDirty = true;
			/** dirty flag handle end **/

			if( m_bDirty )
			{
				// The flag is cleared before the prompt, so each call judges changes afresh
				// against the unchanged baseline. Edits the user declines to save will raise the
				// prompt again on the next call.
				m_bDirty = false;
				if (MessageBox.Show(ResourceHandler.GetValue( "Common.CallBackSave", Globals.GetInstance().Culture ),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
					MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// Yes returns the m_cmdOk button itself, not a result value.
					return m_cmdOk;
				}
				else
					return null;
			}
			else
				return null;
		}// end of ReceiveCallback

		/// <summary>
		/// Returns m_bResult boxed as an object. Within these handlers it only becomes true in the
		/// tab-click auto-save path, and objRetVal is not read.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			return m_bResult;
		}
	}
}
