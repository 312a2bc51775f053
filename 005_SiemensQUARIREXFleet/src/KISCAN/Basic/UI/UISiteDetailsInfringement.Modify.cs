/*
 * Puts the site details form into edit mode when the Modify button is clicked. The handler logs
 * the click, calls FetchNewTimeStamp, resets the saved marker, selects the first tab, records
 * "Modify" as the current operation on the main window, and enables the fields and toolbar buttons
 * for editing. It then reads the system settings and uses the ChkWTD parameter to enable or
 * disable the working time directive controls as one group. Any exception shows a localized error
 * box and is logged.
 */
using System;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Globalization;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
	{
        #region Form Controls

       
        /// <summary>
        /// Must be assigned before the Modify click, because the handler sets its
        /// Globals.CurrentOperation; while it is null, that step throws and the catch block reports
        /// the error.
        /// </summary>
        private MainWindow appWindow = null;
        #endregion
        #region UI Controls
        #region NightWorkerSettings 
        /// <summary>
        /// These night worker boxes, together with cboDirective and m_numMaxLength, are enabled or
        /// disabled as a group by the ChkWTD setting when Modify is clicked.
        /// </summary>
        private System.Windows.Forms.TextBox txtstarttime;
        private System.Windows.Forms.TextBox txtFinishtime;
        private System.Windows.Forms.TextBox txtMaxhours;
        private System.Windows.Forms.TextBox txtstarttimeHGV;
        private System.Windows.Forms.TextBox txtFinishtimeHGV;
        private System.Windows.Forms.TextBox txtHolidayAllocation;
        private System.Windows.Forms.TextBox txtMinWorkingTime;
        private System.Windows.Forms.TextBox txtTotalNightWorkers;
        #endregion
        #region Infringement Check
        private System.Windows.Forms.ComboBox cboDirective;
        private System.Windows.Forms.NumericUpDown m_numMaxLength;
        #endregion
        #endregion
        #region Control Events

			#region cmdModify Click 

        private void CmdModifyClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UISiteDetails");

                FetchNewTimeStamp();

                // Reset to 0 at the start of every modify.
                m_iTbGeneralSaved = 0;

                // Index 0 is the first tab, so editing always opens there.
                tbcSite.SelectedIndex = 0;

                appWindow.Globals.CurrentOperation = "Modify";

                EnableAll();

                txtReference.Focus();

                // Record navigation stays available while editing.
                cmdFirst.Enabled = true;
                cmdPrevious.Enabled = true;
                cmdNext.Enabled = true;
                cmdLast.Enabled = true;
                // Add, Delete and Modify are disabled so no other operation starts until the edit
                // ends, while Save and Clear are enabled.
                cmdAdd.Enabled = false;
                cmdDelete.Enabled = false;
                cmdModify.Enabled = false;
                cmdSave.Enabled = true;
                cmdClear.Enabled = true;

                #region Working Time Directive Check
                BOSystemSettingsInf oBOSettings = new BOSystemSettingsInf();

                // A return value of 0 means the settings were read. On any other value, or when
                // the dataset, table or row is missing, the directive controls keep the state
                // EnableAll gave them.
                if (oBOSettings.GetSystemSettingsInf(ref m_dsSettings, ref strDisplyRegulation) == 0)
                {
                    if (m_dsSettings != null)
                    {
                        if (m_dsSettings.Tables["KT_PARAM_SETTINGS"] != null)
                        {
                            // DataRowCollection.Find searches by the table's primary key and
                            // returns null when no row has the key "ChkWTD".
                            DataRow dr = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD");

                            if (dr != null)
                            {
                                // The value is trimmed and upper-cased with the invariant culture,
                                // so "true" or " True " match. Any other value, including an empty
                                // one, disables the group.
                                if (dr["KF_PARAM_VALUE"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "TRUE")
                                {
                                    cboDirective.Enabled = true;
                                    txtMinWorkingTime.Enabled = true;
                                    txtTotalNightWorkers.Enabled = true;
                                    txtHolidayAllocation.Enabled = true;
                                    txtMaxhours.Enabled = true;
                                    txtstarttimeHGV.Enabled = true;
                                    txtstarttime.Enabled = true;
                                    txtFinishtimeHGV.Enabled = true;
                                    txtFinishtime.Enabled = true;
                                    m_numMaxLength.Enabled = true;
                                }
                                else
                                {
                                    cboDirective.Enabled = false;
                                    txtMinWorkingTime.Enabled = false;
                                    txtTotalNightWorkers.Enabled = false;
                                    txtHolidayAllocation.Enabled = false;
                                    txtMaxhours.Enabled = false;
                                    txtstarttimeHGV.Enabled = false;
                                    txtstarttime.Enabled = false;
                                    txtFinishtimeHGV.Enabled = false;
                                    txtFinishtime.Enabled = false;
                                    m_numMaxLength.Enabled = false;
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The user sees only the localized common error text, while the exception message
                // goes only to the log.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "CmdModifyClick", "UISiteDetails");
            }
        }
        #endregion
	
        #endregion
    }
}
