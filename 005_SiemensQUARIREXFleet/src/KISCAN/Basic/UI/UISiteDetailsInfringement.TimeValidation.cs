/*
 * Sets up the assigned-driver and assigned-vehicle grids on the site details form and turns typed
 * times into a fixed "hh:mm" form. DisableColumns gives each grid a read-only table style with
 * localised headers and fixed widths. It then binds the grids to the KT_DRIVER and KT_VEHICLE
 * tables with no new-row line. Each time box passes its trimmed text through validTimeVal when it
 * loses focus and gets back "hh:mm" when the input has a recognised shape. ConvertToSeconds relies
 * on that two-digit layout, and the start/finish checks compare the results as seconds.
 * CmdShiftClick opens the shift dialog for the selected drivers or vehicles tab.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;


using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UISiteDetailsInfringement : Form
    {
        private bool m_bDirty = false;

        public void DisableColumns()
        {
            try
            {
                Logger.GetInstance().Log("Disabling extra columns that have been queried", "DisableColumns", "UISiteDetails");
                // MappingName is taken from the grid's DataMember so the style applies to the list
                // the grid actually shows.
                tablestyle_Driver.MappingName = dbgrdAssignedDrivers.DataMember;
                // Added on the first call only: Show calls this for each site shown, and index 0
                // below is this style.
                if (!dbgrdAssignedDrivers.TableStyles.Contains(tablestyle_Driver))
                    dbgrdAssignedDrivers.TableStyles.Add(tablestyle_Driver);
                // Fixed column indexes assume the drivers style holds at least five column styles
                // and the vehicles style at least three; an index past them throws and lands in
                // the catch.
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[4].ReadOnly = true;

                //assgned drivers
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[0].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header1", Globals.GetInstance().Culture);
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header2", Globals.GetInstance().Culture);
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header3", Globals.GetInstance().Culture);
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[3].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header4", Globals.GetInstance().Culture);
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[4].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header5", Globals.GetInstance().Culture);
               

                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[0].Width = 100;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[1].Width = 200;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[2].Width = 200;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[3].Width = 150;
                dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[4].Width = 140;
             

                dbgrdAssignedDrivers.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;


                //assigned vehicles
                tablestyle_Vehicle.MappingName = dbgrdAssignedVehicles.DataMember;
                if (!dbgrdAssignedVehicles.TableStyles.Contains(tablestyle_Vehicle))
                    dbgrdAssignedVehicles.TableStyles.Add(tablestyle_Vehicle);
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[2].ReadOnly = true;

                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[0].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnVehiclesHeader1", Globals.GetInstance().Culture);
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnVehiclesHeader2", Globals.GetInstance().Culture);
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("SiteDetails.AssgnVehiclesHeader3", Globals.GetInstance().Culture);                
               
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[0].Width = 260;
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[1].Width = 270;
                dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[2].Width = 260;
                dbgrdAssignedVehicles.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;

                // Binding comes after the styling, and AllowNew is switched off on the DataView
                // the binding context returns for each grid, so neither grid offers an empty row
                // for adding records.
                dbgrdAssignedDrivers.DataSource = m_dsSiteDrivers.Tables["KT_DRIVER"];
                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdAssignedDrivers.DataSource, dbgrdAssignedDrivers.DataMember];
                ((DataView)cm.List).AllowNew = false;

                dbgrdAssignedVehicles.DataSource = m_dsSiteVehicles.Tables["KT_VEHICLE"];
                cm = (CurrencyManager)appWindow.BindingContext[dbgrdAssignedVehicles.DataSource, dbgrdAssignedVehicles.DataMember];
                ((DataView)cm.List).AllowNew = false;
            }
            catch (Exception exp)
            {
                // Any failure above ends here with a generic localised message and a log entry,
                // and the steps after the failing one, including the data binding, are not run.
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "DisableColumns", "UISiteDetails");
            }
        }

        /// <summary>
        /// Wires the tray icon's MouseDown and the form's Load event to the empty handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDown);
            // 
            // UISiteDetails
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "UISiteDetails";
            this.Load += new System.EventHandler(this.UISiteDetails_Load);

        }

        private void UISiteDetails_Load(object sender, System.EventArgs e)
        {

        }

        private void notifyIcon1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Each LostFocus handler writes the normalised text back into its own box, so leaving a
        /// box holding "9" shows "09:00"; text validTimeVal cannot handle comes back trimmed but
        /// otherwise unchanged.
        /// </summary>
        public void txtMinWorkingTime_LostFocus(object sender, EventArgs e)
        {
            string time = txtMinWorkingTime.Text.Trim();
            validTimeVal(ref time);
            txtMinWorkingTime.Text = time;
        }


        public void txtstarttimeHGV_LostFocus(object sender, EventArgs e)
        {
            string time = txtstarttimeHGV.Text.Trim();
            validTimeVal(ref time);
            txtstarttimeHGV.Text = time;
        }

        public void txtstarttime_LostFocus(object sender, EventArgs e)
        {
            string time = txtstarttime.Text.Trim();
            validTimeVal(ref time);
            txtstarttime.Text = time;
        }

        public void txtFinishtimeHGV_LostFocus(object sender, EventArgs e)
        {
            string time = txtFinishtimeHGV.Text.Trim();
            validTimeVal(ref time);
            txtFinishtimeHGV.Text = time;
        }

        public void txtFinishtime_LostFocus(object sender, EventArgs e)
        {
            string time = txtFinishtime.Text.Trim();
            validTimeVal(ref time);
            txtFinishtime.Text = time;
        }

        public void txtMaxhours_LostFocus(object sender, EventArgs e)
        {
            string time = txtMaxhours.Text.Trim();
            validTimeVal(ref time);
            txtMaxhours.Text = time;
        }

        /// <summary>
        /// Pads a typed time toward "hh:mm" in place, in fixed steps: a numeric one- or two-digit
        /// hour gets ":00", a single-digit hour before a colon gets a leading zero, "hh:m" gets a
        /// trailing zero, a four-digit number gets a colon after its second digit, and "hh:" gets
        /// "00". So "9" becomes "9:00" then "09:00", "0930" becomes "09:30" and "12:" becomes
        /// "12:00"; other shapes such as "930" or "12345" pass through unchanged.
        /// </summary>
        public void validTimeVal(ref string timeVal)
        {
            string strTimeValid = timeVal;
            try
            {
                // Empty text returns at once and stays empty.
                if (timeVal == "")
                {
                    return;
                }

                // The numeric checks test the untouched timeVal, not strTimeValid, so appending
                // ":00" here cannot affect the later four-digit check.
                if (Validator.CheckNumeric(timeVal))
                {
                    if (timeVal.Length <= 2)
                    {
                        strTimeValid += ":00";
                    }

                }

                // A one-character input that skipped the ":00" step makes Substring(1, 1) throw;
                // the catch logs it and timeVal keeps its passed-in text.
                if (strTimeValid.Substring(1, 1) == ":")
                {
                    strTimeValid = "0" + strTimeValid;
                }

                // "9:3" reaches this point as "09:3", which has length 4 with a colon at index 2,
                // and becomes "09:30".
                if (strTimeValid.Length == 4)
                {
                    if (strTimeValid.Substring(2, 1) == ":")
                    {
                        strTimeValid = strTimeValid + "0";
                    }
                }

                if (Validator.CheckNumeric(timeVal))
                {
                    if (timeVal.Length == 4)
                    {
                        // "0930" has no colon yet, so inserting one at index 2 gives "09:30".
                        strTimeValid = strTimeValid.Insert(2, ":");
                    }

                }



                //corrections for 00:00(1 digit)
                int iValLen = strTimeValid.Length;
                if (iValLen >= 3 && iValLen < 4)
                {
                    int iEndLen = strTimeValid.Substring(3, iValLen - 3).Length;
                    if (iEndLen < 2 && iEndLen > 0)
                    {
                        strTimeValid = strTimeValid.Substring(0, 3) + "0" + (strTimeValid.Substring(3, iValLen - 3));
                    }
                    else if (strTimeValid.Length == 3)
                    {
                        // "12:" has length 3 with a colon at index 2 and becomes "12:00"; a
                        // three-digit entry such as "930" has no colon there and is left as it is.
                        if (strTimeValid.Substring(2, 1) == ":")
                        {
                            strTimeValid = strTimeValid + "00";
                        }
                    }
                }

                // The result is written back only when every step above succeeded.
                timeVal = strTimeValid;


            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "validTimeVal", "UIReportSettings.cs");
            }
        }

        /// <summary>
        /// Returns true when the start time is later than the finish time, comparing both as
        /// seconds: start "22:00" (79200) against finish "06:00" (21600) gives true, and equal
        /// times give false. When a box lacks the "hh:mm" layout, ConvertToSeconds leaves its text
        /// as it was, so "930" is compared as the number 930, and text that isn't a number makes
        /// Convert.ToInt32 throw a FormatException that this method does not catch.
        /// </summary>
        private bool RetStartFinishTime()
        {
            string strStartTime = txtstarttime.Text.Trim();
            string strFinishTime = txtFinishtime.Text.Trim();
            ConvertToSeconds(ref strStartTime);
            ConvertToSeconds(ref strFinishTime);
            if (Convert.ToInt32(strStartTime) > Convert.ToInt32(strFinishTime))
                return true;
            else
                return false;

        }

        /// <summary>
        /// Same comparison as RetStartFinishTime, applied to the HGV start and finish boxes.
        /// </summary>
        private bool RetStartFinishTime1()
        {
            string strStartTime = txtstarttimeHGV.Text.Trim();
            string strFinishTime = txtFinishtimeHGV.Text.Trim();
            ConvertToSeconds(ref strStartTime);
            ConvertToSeconds(ref strFinishTime);
            if (Convert.ToInt32(strStartTime) > Convert.ToInt32(strFinishTime))
                return true;
            else
                return false;

        }

        /// <summary>
        /// Turns "hh:mm" into total seconds, as a string, by reading fixed positions: hours from
        /// characters 0-1 and minutes from 3-4, so it needs the two-digit layout validTimeVal
        /// produces. For example, "07:45" gives 7*3600 + 45*60 = 27900, and anything after the
        /// minutes is ignored. Text that is too short or not numeric at those positions is logged
        /// and left unchanged.
        /// </summary>
        private void ConvertToSeconds(ref string strTime)
        {
            try
            {
                int iIndex = strTime.IndexOf(":", 0);
                int iHours = Convert.ToInt32(strTime.Substring(0, 2));
                int iMinute = Convert.ToInt32(strTime.Substring(3, 2));
                iHours = iHours * 3600;
                iMinute = iMinute * 60;
                int iTotal = iHours + iMinute;
                strTime = iTotal.ToString();
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "ConvertToSeconds", "UISiteDetails");
            }
        }

        /// <summary>
        /// Reverses ConvertToSeconds: whole hours come from division by 3600 and minutes from the
        /// remainder divided by 60, each padded to two digits, and leftover seconds are dropped.
        /// For example, 27900 gives 7 and 2700/60 = 45, so "07:45"; 90000 gives "25:00" because
        /// hours are not wrapped at 24. Non-numeric input is logged and left unchanged.
        /// </summary>
        private void ConvertToHours(ref string Seconds)
        {
            try
            {
                int iHours = Convert.ToInt32(Seconds) / 3600;
                int iMinute = Convert.ToInt32(Seconds) % 3600;
                iMinute = iMinute / 60;
                string strTime;
                if (iHours < 10)
                    strTime = "0" + iHours.ToString();
                else
                    strTime = iHours.ToString();

                strTime += ":";

                if (iMinute < 10)
                    strTime = strTime + "0" + iMinute.ToString();
                else
                    strTime += iMinute.ToString();
                Seconds = strTime;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "ConvertToHours", "UISiteDetails");
            }
        }

        /// <summary>
        /// CurrentOperation is set to "Shift" before the tab is checked. On tab 1 or tab 2 the
        /// dialog opens modally only when the matching table has rows, and otherwise the no-records
        /// message is shown; any other tab does nothing more. Both branches pass the site dataset,
        /// the selected tab index as a string and the current record index.
        /// </summary>
        private void CmdShiftClick(object sender, EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Shift button clicked", "CmdShiftClick", "UISiteDetails");
                appWindow.Globals.CurrentOperation = "Shift";
                Button cmdShift = (Button)sender;
                if (tbcSite.SelectedIndex.ToString().Equals("1"))
                {
                    if (m_dsSiteDrivers.Tables["KT_DRIVER"].Rows.Count > 0)
                    {
                        UIShiftDriver objShiftDriver = new UIShiftDriver(tbcSite.SelectedIndex.ToString(), this, ref m_dsSiteDetails, m_iCurRec);
                        objShiftDriver.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsShift", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                if (tbcSite.SelectedIndex.ToString().Equals("2"))
                {
                    if (m_dsSiteVehicles.Tables["KT_VEHICLE"].Rows.Count > 0)
                    {
                        UIShiftDriver objShiftDriver = new UIShiftDriver(tbcSite.SelectedIndex.ToString(), this, ref m_dsSiteDetails, m_iCurRec);
                        objShiftDriver.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsShift", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors from the dialog, or a null table from a missing name, end here with a
                // generic localised message and a log entry.
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdShiftClick", "UISiteDetails");
            }
        }
    }
}
