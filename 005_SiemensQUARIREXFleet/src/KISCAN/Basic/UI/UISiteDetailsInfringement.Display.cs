/*
 * Loads one site record from a site dataset into the site details form and reports any failure to
 * the user. The public display method takes the dataset and a row index and keeps both in form
 * fields. It then reads that row column by column, skipping any column the table lacks, into text
 * boxes, day check boxes and trimmed string fields. It also fills the driver and vehicle grids
 * through the site business object and writes the site code into global session state. It builds
 * the directive combo from system settings before loading the working-time fields that the stored
 * directive calls for. A separate helper records whether the form's tab control is on a given tab.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Maintains the site details.
    /// </summary>
    public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
    {
        #region Functions


        #region Public Functions

        /// <summary>
        /// Displays the sites information.
        /// </summary>
        /// <param name="indsSite">Site dataset</param>
        /// <param name="m_index">Index of current record</param>
        public void Show(ref DataSet indsSite, int m_index)
        {
            // The cursor in use is saved before the wait cursor is shown, so it can be put back
            // once loading ends. If saving or switching the cursor throws, the outer catch reports
            // it and the cursor is not restored.
            Cursor tempCursor;

            try
            {
                tempCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // Any failure while reading the record lands in the inner catch, which shows the
                // localized error and logs it; an index past the last row or a missing KT_SITES
                // table are examples. Controls filled before the failure keep their new values.
                try
                {
                    Logger.GetInstance().Log("Inside the show function", "Show", "UISiteDetails");

                    // The dataset reference and row index are kept in fields, and every read below
                    // goes through them, so each column comes from the same row of the caller's
                    // dataset object.
                    m_dsSiteDetails = indsSite;
                    m_iCurRec = m_index;

                    // Looking up a column by name in a DataColumnCollection yields null when the
                    // table has no such column, so each null check skips that field instead of
                    // throwing. dCol and dColIndex are form fields shared by every block, so each
                    // block sets them again before it reads.
                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["Name"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        // The site name read here drives both grid loads; the same column is read
                        // again further down for the name text box.
                        string siteName = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        cboSite.Text = siteName;
                        // The business object fills m_dsSiteDrivers for this site name; the count
                        // it returns is not used here.
                        int iCount = m_SiteDetailsBO.FillAssignedDrivers(siteName, ref m_dsSiteDrivers);

                        // The grid is bound to the KT_DRIVER table of the dataset just filled, so
                        // the fill must come first; the vehicles grid follows the same order with
                        // KT_VEHICLE.
                        dbgrdAssignedDrivers.SetDataBinding(m_dsSiteDrivers, "KT_DRIVER");

                        m_SiteDetailsBO.FillAssignedVehicles(siteName, ref m_dsSiteVehicles);

                        dbgrdAssignedVehicles.SetDataBinding(m_dsSiteVehicles, "KT_VEHICLE");
                        // DisableColumns is called only after both grids have been bound to their
                        // data.
                        DisableColumns();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_site_code"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        // The site code is written to two global stores, the application window's
                        // globals and the session dictionary under the key "Site", so code outside
                        // this form can read which site is open.
                        appWindow.Globals.SiteCode = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();

                        Globals.GetInstance().SessionInfo["Site"] = appWindow.Globals.SiteCode;
                    }
                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["Reference"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtReference.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        // Each m_str field keeps the trimmed value as loaded, while the text box
                        // shows it untrimmed; a DBNull value comes through ToString as an empty
                        // string.
                        m_strReference = txtReference.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["Name"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtName.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strName = txtName.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_txt"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtComments.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strComments = txtComments.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_address_line1"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtAddress1.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strAddress1 = txtAddress1.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_address_line2"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtAddress2.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strAddress2 = txtAddress2.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_post_code"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtPostalCode.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strPostalCode = txtPostalCode.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["Location"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtLocation.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strLocation = txtLocation.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_email_id"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtEMail.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strEMail = txtEMail.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_phone_no"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtTelephone.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strTelephone = txtTelephone.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_fax_no"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtFax.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strFax = txtFax.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["Contact"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        txtContact.Text = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_strContact = txtContact.Text.Trim();
                    }

                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["kf_working_days"];

                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;

                        // The working days are stored as one byte, and each element of the bit
                        // array marks one day. Index 0 is Sunday and index 6 is Saturday, as the
                        // checks below assume. A null or empty value is read as no working days. A
                        // non-numeric value, or one above 255, makes Convert.ToByte throw. The
                        // inner catch then takes over, so no working-time settings are loaded for
                        // this site.
                        string strWorkingDays = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                        m_arrWorkingDays = CommonFunctions.ByteToBits(strWorkingDays.Length == 0 ? (byte)0 : Convert.ToByte(strWorkingDays));

                        #region Working Days Decision Block

                        // Each day follows the same pattern: a bit value of 1 checks the box and
                        // stores "true", any other value clears it and stores "false". The text
                        // comes from formatting the Boolean and lower-casing it with the invariant
                        // culture, so it does not change with the machine's locale.
                        if (m_arrWorkingDays[0] == 1)
                        {
                            chkSunday.Checked = true;
                            m_strSunday = true.ToString().ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            chkSunday.Checked = false;
                            m_strSunday = false.ToString().ToLower(CultureInfo.InvariantCulture);
                        }

                        if (m_arrWorkingDays[1] == 1)
                        {
                            chkMonday.Checked = true;
                            m_strMonday = true.ToString().ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            chkMonday.Checked = false;
                            m_strMonday = false.ToString().ToLower(CultureInfo.InvariantCulture);
                        }

                        if (m_arrWorkingDays[2] == 1)
                        {
                            chkTuesday.Checked = true;
                            m_strTuesday = true.ToString().ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            chkTuesday.Checked = false;
                            m_strTuesday = false.ToString().ToLower(CultureInfo.InvariantCulture);
                        }

                        if (m_arrWorkingDays[3] == 1)
                        {
                            chkWednesday.Checked = true;
                            m_strWednesday = true.ToString().ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            chkWednesday.Checked = false;
                            m_strWednesday = false.ToString().ToLower(CultureInfo.InvariantCulture);
                        }

                        if (m_arrWorkingDays[4] == 1)
                        {
                            chkThursday.Checked = true;
                            m_strThursday = true.ToString().ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            chkThursday.Checked = false;
                            m_strThursday = false.ToString().ToLower(CultureInfo.InvariantCulture);
                        }

                        if (m_arrWorkingDays[5] == 1)
                        {
                            chkFriday.Checked = true;
                            m_strFriday = true.ToString().ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            chkFriday.Checked = false;
                            m_strFriday = false.ToString().ToLower(CultureInfo.InvariantCulture);
                        }

                        if (m_arrWorkingDays[6] == 1)
                        {
                            chkSaturday.Checked = true;
                            m_strSaturday = true.ToString().ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            chkSaturday.Checked = false;
                            m_strSaturday = false.ToString().ToLower(CultureInfo.InvariantCulture);
                        }

                        // The directive column is looked up only inside the working-days block, so
                        // a table without kf_working_days leaves the directive and every
                        // working-time field unloaded.
                        dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_DIRECTIVE"];

                        if (dCol != null)
                        {
                            dColIndex = dCol.Ordinal;
                            // Only a DBNull directive takes the else branch, which picks default
                            // settings; any other value, an empty string included, is handled as a
                            // stored directive.
                            if (!m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].Equals(DBNull.Value))
                            {

                                // The system settings are fetched again on every call, and only a
                                // return value of 0 lets the combo be rebuilt or the ChkWTD flag
                                // be read.
                                BOSystemSettingsInf boSystem = new BOSystemSettingsInf();

                                if (boSystem.GetSystemSettingsInf(ref m_dsSettings, ref strDisplyRegulation) == 0)
                                {
                                    if (m_dsSettings != null)
                                    {

                                        if (m_dsSettings.Tables["KT_WORKINGDIR"] != null)
                                        {
                                            // A fresh two-column table is built for the combo. The
                                            // display column holds localized text looked up as
                                            // "UISystemSettingsInf." plus the parameter name in
                                            // the first column of each KT_WORKINGDIR row, and the
                                            // value column holds that row's KF_PARAM_VALUE.
                                            DataTable dsNew = new DataTable();
                                            dsNew.Columns.Add("KF_PARAM_NAME");
                                            dsNew.Columns.Add("KF_PARAM_VALUE");
                                            for (int i = 0; i < m_dsSettings.Tables["KT_WORKINGDIR"].Rows.Count; i++)
                                            {

                                                DataRow dr = dsNew.NewRow();
                                                // A row is added only when its resource text is not
                                                // empty and CommonFunctions.IsParamInCombo returns
                                                // false for it against cboDirective. For example,
                                                // with three settings rows where one has no resource
                                                // text, the table gets two rows before the blank
                                                // entry.
                                                if (ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "" && !CommonFunctions.IsParamInCombo("UISystemSettingsInf", m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(), cboDirective))
                                                {
                                                    dr["KF_PARAM_NAME"] = ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(), Globals.GetInstance().Culture);
                                                    dr["KF_PARAM_VALUE"] = m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i]["KF_PARAM_VALUE"]; 
                                                    dsNew.Rows.Add(dr);
                                                }
                                            }
                                            // The blank entry with value "-1" is appended last,
                                            // and only when at least one directive was added. If
                                            // no row qualifies, the combo keeps whatever data
                                            // source it already had.
                                            if (dsNew.Rows.Count>0)
                                            {
                                                DataRow drr = dsNew.NewRow();
                                                drr["KF_PARAM_NAME"] = "";
                                                drr["KF_PARAM_VALUE"] = "-1";
                                                dsNew.Rows.Add(drr);

                                                cboDirective.DataSource = dsNew;
                                                cboDirective.DisplayMember = "KF_PARAM_NAME";
                                                cboDirective.ValueMember = "KF_PARAM_VALUE";
                                            }
                                        }

                                        // Rows.Find searches on the primary key of
                                        // KT_PARAM_SETTINGS, so that table needs a primary key for
                                        // the lookup. A missing "ChkWTD" row gives null and leaves
                                        // the controls unchanged.
                                        if (m_dsSettings.Tables["KT_PARAM_SETTINGS"] != null)
                                        {
                                            DataRow drow;
                                            drow = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD");

                                            if (drow != null)
                                            {
                                                // The value is trimmed and upper-cased with the
                                                // invariant culture before the compare, so " false "
                                                // or "False" also disable the directive combo and
                                                // the working-time inputs. Any other value leaves
                                                // their enabled state unchanged.
                                                if (drow["KF_PARAM_VALUE"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("FALSE"))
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
                                // The selection is set only after the combo has been rebuilt.
                                // dColIndex still points at KF_DIRECTIVE here because nothing
                                // since the directive lookup reassigns it. A new column lookup
                                // placed in between would make this line and the directive read
                                // below use the wrong column.
                                cboDirective.SelectedValue = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString().Trim();
                                // DrawUI receives the combo's selected value rather than the raw
                                // column text, and m_strDirective keeps the same trimmed value.
                                DrawUI(cboDirective.SelectedValue.ToString().Trim());
                                m_strDirective = cboDirective.SelectedValue.ToString().Trim();

                                string dirval = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString().Trim();
                                // The directive value decides which extra fields are loaded. "2"
                                // loads the minimum working time and the night-worker count, while
                                // "1" and "3" load holiday allocation and threshold. Every stored
                                // directive, whatever its value, loads the night start, finish and
                                // maximum fields below.
                                if (dirval.Equals("2"))
                                {
                                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_MINWORKINGTIME"];

                                    if (dCol != null)
                                    {
                                        dColIndex = dCol.Ordinal;
                                        m_strMinWorkingTime = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                        // ConvertToHours rewrites the stored value in place before
                                        // it reaches the text box, so m_strMinWorkingTime holds
                                        // the converted text, not the database value.
                                        ConvertToHours(ref m_strMinWorkingTime);
                                        txtMinWorkingTime.Text = m_strMinWorkingTime;
                                    }
                                    // Counts from 1 to 9 get a leading zero, so 7 shows as "07",
                                    // while 0 shows as "0" and 12 as "12". The padded branch asks
                                    // the business object for the count a second time instead of
                                    // reusing inCount.
                                    int inCount = m_NightWorkerBO.GetTotalNightWorker();
                                    if (inCount > 0 && inCount < 10)
                                        txtTotalNightWorkers.Text = "0" + m_NightWorkerBO.GetTotalNightWorker().ToString();
                                    else
                                        txtTotalNightWorkers.Text = inCount.ToString();
                                }
                                if (dirval.Equals("3") || dirval.Equals("1"))
                                {
                                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_HOLIDAY"];

                                    if (dCol != null)
                                    {
                                        dColIndex = dCol.Ordinal;
                                        // Holiday allocation is shown as stored, without the
                                        // ConvertToHours step applied to the threshold and the
                                        // time fields.
                                        m_strHolidayAllocation = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                        txtHolidayAllocation.Text = m_strHolidayAllocation;
                                    }

                                    dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_THRESHOLD"];

                                    if (dCol != null)
                                    {
                                        dColIndex = dCol.Ordinal;
                                        m_strThresHold = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                        ConvertToHours(ref m_strThresHold);
                                        txtThreshold.Text = m_strThresHold;
                                    }
                                }


                                // HGV values go to the fields ending in 1 and the HGV text boxes,
                                // and PCV values go to the fields without that suffix. Each value
                                // passes through ConvertToHours before it is shown.
                                dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_NGHTTMSTART_HGV"];

                                if (dCol != null)
                                {
                                    dColIndex = dCol.Ordinal;
                                    m_strStartTime1 = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                    ConvertToHours(ref m_strStartTime1);
                                    txtstarttimeHGV.Text = m_strStartTime1;
                                }

                                dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_NGHTTMSTART_PCV"];

                                if (dCol != null)
                                {
                                    dColIndex = dCol.Ordinal;
                                    m_strStartTime = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                    ConvertToHours(ref m_strStartTime);
                                    txtstarttime.Text = m_strStartTime;
                                }

                                dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_NGHTTMFINISH_HGV"];

                                if (dCol != null)
                                {
                                    dColIndex = dCol.Ordinal;
                                    m_strFinishtime1 = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                    ConvertToHours(ref m_strFinishtime1);
                                    txtFinishtimeHGV.Text = m_strFinishtime1;
                                }

                                dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_NGHTTMFINISH_PCV"];

                                if (dCol != null)
                                {
                                    dColIndex = dCol.Ordinal;
                                    m_strFinishtime = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                    ConvertToHours(ref m_strFinishtime);
                                    txtFinishtime.Text = m_strFinishtime;
                                }

                                dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_NGHTWORK_MAX"];

                                if (dCol != null)
                                {
                                    dColIndex = dCol.Ordinal;
                                    m_strMaxhours = m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
                                    ConvertToHours(ref m_strMaxhours);
                                    txtMaxhours.Text = m_strMaxhours;
                                }

                                dCol = m_dsSiteDetails.Tables["KT_SITES"].Columns["KF_WTD_REFPERIOD"];

                                if (dCol != null)
                                {
                                    dColIndex = dCol.Ordinal;
                                    // The reference period is parsed with Convert.ToInt32, so an
                                    // empty or non-numeric value throws FormatException. A number
                                    // outside the NumericUpDown's minimum and maximum throws
                                    // ArgumentOutOfRangeException; either way the inner catch
                                    // takes over. m_strRefPeriod is taken from the control's
                                    // decimal Value after the assignment.
                                    m_numMaxLength.Value = Convert.ToInt32(m_dsSiteDetails.Tables["KT_SITES"].Rows[m_iCurRec].ItemArray[dColIndex].ToString());
                                    m_strRefPeriod = m_numMaxLength.Value.ToString();
                                }


                            }
                            else
                            {
                                // With no stored directive the saved directive text is empty. The
                                // combo is rebuilt by the same rules as for a stored directive,
                                // and then a default selection is chosen from the settings.
                                m_strDirective = string.Empty;
                                BOSystemSettingsInf boSystem = new BOSystemSettingsInf();

                                if (boSystem.GetSystemSettingsInf(ref m_dsSettings, ref strDisplyRegulation) == 0)
                                {
                                    if (m_dsSettings != null)
                                    {

                                        if (m_dsSettings.Tables["KT_WORKINGDIR"] != null)
                                        {
                                            DataTable dsNew = new DataTable();
                                            dsNew.Columns.Add("KF_PARAM_NAME");
                                            dsNew.Columns.Add("KF_PARAM_VALUE");
                                            for (int i = 0; i < m_dsSettings.Tables["KT_WORKINGDIR"].Rows.Count; i++)
                                            {

                                                DataRow dr = dsNew.NewRow();
                                                if (ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "" && !CommonFunctions.IsParamInCombo("UISystemSettingsInf", m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(), cboDirective))
                                                {
                                                    dr["KF_PARAM_NAME"] = ResourceHandler.GetValue("UISystemSettingsInf." + m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i].ItemArray[0].ToString(), Globals.GetInstance().Culture);
                                                    dr["KF_PARAM_VALUE"] = m_dsSettings.Tables["KT_WORKINGDIR"].Rows[i]["KF_PARAM_VALUE"];
                                                    dsNew.Rows.Add(dr);
                                                }
                                            }
                                            if (dsNew.Rows.Count>0)
                                            {
                                                DataRow drr = dsNew.NewRow();
                                                drr["KF_PARAM_NAME"] = "";
                                                drr["KF_PARAM_VALUE"] = "-1";
                                                dsNew.Rows.Add(drr);
                                                cboDirective.DataSource = dsNew;
                                                cboDirective.DisplayMember = "KF_PARAM_NAME";
                                                cboDirective.ValueMember = "KF_PARAM_VALUE";
                                            }
                                           
                                        }
                                    }
                                    if (m_dsSettings.Tables["KT_PARAM_SETTINGS"] != null)
                                    {
                                        DataRow drow;
                                        drow = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("ChkWTD");

                                        if (drow != null)
                                        {
                                            // When ChkWTD reads TRUE (trimmed and compared
                                            // case-insensitively) and a "Directive" settings row
                                            // exists, the combo is enabled with directive "0"
                                            // selected and drawn. If that row is missing, nothing
                                            // is selected or drawn.
                                            if (drow["KF_PARAM_VALUE"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("TRUE"))
                                            {
                                                // Combo-box Directive visibility
                                                drow = null;
                                                drow = m_dsSettings.Tables["KT_PARAM_SETTINGS"].Rows.Find("Directive");

                                                if (drow != null)
                                                {
                                                    cboDirective.Enabled = true;
                                                    cboDirective.SelectedValue = "0";
                                                    DrawUI("0");
                                                }
                                            }
                                            else
                                            {
                                                // For any other ChkWTD value, the blank "-1" entry
                                                // appended when the combo was rebuilt is selected
                                                // and drawn. The combo and the working-time inputs
                                                // are then disabled.
                                                cboDirective.SelectedValue = "-1";
                                                DrawUI("-1");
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
                        }
                        #endregion
                    }
                    // This check runs after all loading, so when the current operation is
                    // "DoubleClick" the directive combo ends up disabled even if a branch above
                    // enabled it.
                    if (appWindow.Globals.CurrentOperation.Equals("DoubleClick"))
                        cboDirective.Enabled = false;
                }
                catch (Exception e)
                {
                    // The error text and caption are looked up through ResourceHandler with the
                    // culture from Globals. The exception message goes only to the log, not to the
                    // dialog.
                    MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.GetInstance().Log("Error : " + e.Message, "Show", "UISiteDetails");
                }
                // The cursor is restored after the inner catch, so the saved cursor comes back
                // whether loading succeeded or failed.
                Cursor.Current = tempCursor;
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + e.Message, "Show", "UISiteDetails");
            }
        }

        #endregion Public Functions

        #region Member Functions


        /// <summary>
        /// Sets flag to indicate the tab from which form has been loaded.
        /// </summary>
        /// <param name="tabIndex">Tab index</param>
        private void SetSendToOriginal(int tabIndex)
        {
            // The method logs the call and then sets m_iSendToOriginalTab from the tab control's
            // current selection. Any exception is shown with the shared site error text and then
            // logged.
            try
            {
                Logger.GetInstance().Log("Setting SendToOriginal Flag", "SetSendToOriginal", "UISiteDetails");

                // The flag is 0 when the selected tab matches tabIndex and 1 otherwise. For
                // example, with tabIndex 1, selected tab 1 gives 0 and selected tab 0 gives 1.
                if (tbcSite.SelectedIndex == tabIndex)
                {
                    m_iSendToOriginalTab = 0;
                }
                else
                {
                    m_iSendToOriginalTab = 1;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + e.Message, "SetSendToOriginal", "UISiteDetails");
            }
        }

        #endregion Member Functions

        #endregion Functions
    }
}
