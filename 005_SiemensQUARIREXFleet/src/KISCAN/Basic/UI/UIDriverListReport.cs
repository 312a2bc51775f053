/*
 * Drives the driver-report selection screen, where the user picks a report type, a site, an
 * evaluation month or an individual date range, and which drivers to include. Each handler keeps
 * the layout and date boxes in step with that choice and then refills the driver list. Before any
 * refill, GetSelectedDrivers saves the checked driver codes into strSelectedDriver so they can be
 * checked again afterwards. The static fields outlive a single instance of the form, and
 * AttachToContentPanel uses them to restore the last choices when the screen is shown again. A
 * two-second timer polls queued hours-of-law analyses, animates the progress bar and restarts the
 * print or CSV run that was waiting for them.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data.Odbc; 
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Drawing.Printing;
using System.Threading;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverListReport : System.Windows.Forms.Form
	{
		#region Private Variables
        internal System.Windows.Forms.Button m_cmdMonthValue;
        private System.Windows.Forms.Button m_cmdPrint;
        private System.Windows.Forms.Button m_cmdCalenderEnd;
        private System.Windows.Forms.Button m_cmdCalenderStart;
        private System.Windows.Forms.Button m_cmdGenerateCSV;
        private System.Windows.Forms.Button m_cmdToDate;
        private System.Windows.Forms.Button m_cmdFromDate;        
        private System.Windows.Forms.Button m_cmdCancel;
        private System.Windows.Forms.GroupBox m_grpDateFormat;
        private System.Windows.Forms.GroupBox m_grpTimePeriod;
        private System.Windows.Forms.GroupBox m_grpDriverList;
        private System.Windows.Forms.GroupBox m_grpReportSelection;
        private System.Windows.Forms.ComboBox m_cboDateFormat;
        internal System.Windows.Forms.ComboBox m_cboSite;
        private System.Windows.Forms.ComboBox m_cboDriverReportType;
        internal System.Windows.Forms.Label m_lblEvaluationMonth;
		internal System.Windows.Forms.Label m_lblSite;
        private System.Windows.Forms.Label m_lblDateTo;
        private System.Windows.Forms.Label m_lblDateFrom;
        private System.Windows.Forms.Label m_lblEndDate;
        private System.Windows.Forms.Label m_lblStartDate;
        private System.Windows.Forms.TextBox m_txtEndDate;
        private System.Windows.Forms.TextBox m_txtStartDate;
        private System.Windows.Forms.TextBox m_txtEvaluationMonth;
        private System.Windows.Forms.TextBox m_txtToDate;
        private System.Windows.Forms.TextBox m_txtFromDate;
        private System.Windows.Forms.RadioButton m_optIndividualDate;
        private System.Windows.Forms.RadioButton m_optEvaluationMonth;       
        private System.Windows.Forms.RadioButton m_optNone;
        private System.Windows.Forms.RadioButton m_optIndividual;
        private System.Windows.Forms.RadioButton m_optAll;        
        private System.Windows.Forms.Panel panelContentNavBar;
        private System.Windows.Forms.Panel panelCountryIdentifier;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Panel panelContentSubPanel;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView m_lvwDriverList;
        private System.Windows.Forms.Timer timer1;
        public bool bSelectInd = false;
        public string strDrvRptType;
        #endregion 
        #region Selection kept for the report screens
        // Read by the report viewers (UIDriverListCrystalReport, UIDailyDriverActivityProtocol, LAP)
        // and restored by AttachToContentPanel when the user comes back to this screen.
        public static string[] strDriverIdNumber = null;
        public static string[] strDriverName = null;
        public static string[] strDriverDate = null;
        public static string[] strDriverChartCode = null;
        public static string startDate = null;
        public static string endDate = null;
        public static string m_strTypeOfReport = null;
        public static string m_strSiteName = null;
        public static int m_iSiteID = 0;
        public static bool m_bIndCheck = false;
        public static string m_strEvaluationMonthDate = null;
        public static string m_strDateFormat = null;
        public static string m_strStartDate = null;
        public static string m_strEndDate = null;
        public static string m_strDateFrom = null;
        public static string m_strDateTo = null;
        /// <summary>
        /// These flags and strings hold the option buttons, date texts, site and format of the last
        /// run; AttachToContentPanel reads them to put the screen back as it was.
        /// </summary>
        private static bool m_bEval = false;
        private static bool m_bInd = false;
        private static bool m_bAll = false;
        private static bool m_bNone = false;
        private static string m_From = null;
        private static string m_to = null;
        private static string m_Start = null;
        private static string m_End = null;
        private static string m_strSite = null;
        private static string m_strEval = null;
        private static string m_stFormat = null;
        /// <summary>
        /// Comma-separated codes of the drivers checked before the last refill, or empty after
        /// Cancel or the None option; because it is static, it also survives a new instance of the
        /// form.
        /// </summary>
        private static string strSelectedDriver = null;
        // bHours is true while an hours-of-law analysis is being started; pBarValue is the
        // progress shown while it runs.
        private static bool bHours = false;
        private static int pBarValue = 0;
        private bool bWindow = true;
        private string[] strDriverNumber = null;
        private string[] strDrivNum = null;
        /// <summary>
        /// Last resource key built while loading date formats, in the form parameter name, a dot,
        /// then parameter value.
        /// </summary>
        private string strDateFormat = null;
        #endregion

        #region Event_Handler
        /// <summary>
        /// Stops the hours-of-law polling and resets the form's inputs in a way that depends on the
        /// chosen report type.
        /// </summary>
        private void m_cmdCancel_Click(object sender, System.EventArgs e)
        {
            // With the timer off, no further tick polls the analyses or starts a queued print or
            // CSV run.
            timer1.Enabled =false;
            m_pBar.Visible  = false;

            bRunAgain = true;
            HtGlobal.Clear();

            string strReportType= m_cboDriverReportType.Text;

            // For the driver list report, only the start and end boxes are reset, to the first and
            // last day of the evaluation month in its text box.
            if (strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport",Globals.GetInstance().Culture)))
            {

                string strMonthvalue = m_txtEvaluationMonth.Text;

                // For a month with 30 days, intDays is 30, so the range runs from day 1 to day 30
                // of that month and year.
                DateTime dtmDate = CommonFunctions.MonthYearToDate(strMonthvalue);
                int intMonth = dtmDate.Month;
                int intYear = dtmDate.Year;
                int intDays = System.DateTime.DaysInMonth(intYear,intMonth);
                DateTime startDate = new DateTime(intYear,intMonth,1);
                DateTime endDate = new DateTime(intYear,intMonth,intDays);

                UIDriverListReport.endDate = CommonFunctions.DateToString(endDate);
                UIDriverListReport.startDate = CommonFunctions.DateToString(startDate);
                m_txtStartDate.Text = UIDriverListReport.startDate;
                m_txtEndDate.Text = UIDriverListReport.endDate;

            }

            else if (strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverGroupList",Globals.GetInstance().Culture)))
            {
                // The driver group list has no date or driver inputs to reset, so nothing else is
                // done.
                return;
            }
            else
            {
                // For every other report type, both combos are emptied so that LoadParameters can
                // fill them again without duplicates.
                m_cboDriverReportType.Items.Clear();
                m_cboDateFormat.Items.Clear();

                #region "Load Values on Cancel"

                // The user's site text is kept, the site combo holds the resource value while
                // LoadParameters runs, and the kept text is then put back.
                string strSite = m_cboSite.Text;
                m_cboSite.Text = ResourceHandler.GetValue("DriverReport.GroupSiteCombo1",Globals.GetInstance().Culture);
                // Clearing the saved selection means no driver is checked again when the list is
                // refilled.
                strSelectedDriver = string.Empty;

                LoadParameters();

                m_cboSite.Text = strSite ;

                #endregion "Load Values on Cancel"
            }
        }

        /// <summary>
        /// Changes the form's layout, the date-format choices and whether CSV is allowed to match
        /// the chosen report type; the checked drivers are saved first because a later refill would
        /// lose them.
        /// </summary>
        private void m_cboDriverReportType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            string strReportType = null;
            string strFaultInfringementReport = ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph",Globals.GetInstance().Culture);
            string strInfringementReport = ResourceHandler.GetValue("DriverReport.DriverInfringementReport",Globals.GetInstance().Culture);
            string strDriverLetterReport = ResourceHandler.GetValue("DriverReport.DriverLetterReport",Globals.GetInstance().Culture);
			string strAttestation = ResourceHandler.GetValue("DriverReport.DriverAttestation",Globals.GetInstance().Culture);
            strReportType = m_cboDriverReportType.Text;

            // The start and end date controls are removed for every report type, and only the
            // driver list report adds them back.
            m_grpReportSelection.Controls.Remove(m_cmdCalenderStart);
            m_grpReportSelection.Controls.Remove(m_txtEndDate);
            m_grpReportSelection.Controls.Remove(m_lblEndDate);
            m_grpReportSelection.Controls.Remove(m_txtStartDate);
            m_grpReportSelection.Controls.Remove(m_lblStartDate);

            // The driver list report needs only the evaluation month and a start and end date, so
            // the driver, date-format and time-period groups are hidden and the selection group
            // shrinks to 200.
            if(strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport",Globals.GetInstance().Culture)))
            {
                m_grpDriverList.Hide();
                m_grpDateFormat.Hide();
                m_grpTimePeriod.Hide();
                m_grpReportSelection.Height = 200;
                m_cmdGenerateCSV.Enabled = true;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;
                m_grpReportSelection.Controls.Add(m_cmdCalenderEnd);
                m_grpReportSelection.Controls.Add(m_cmdCalenderStart);
                m_grpReportSelection.Controls.Add(m_txtEndDate);
                m_grpReportSelection.Controls.Add(m_lblEndDate);
                m_grpReportSelection.Controls.Add(m_txtStartDate);
                m_grpReportSelection.Controls.Add(m_lblStartDate);
            }
            else if(strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverGroupList",Globals.GetInstance().Culture)))
            {
                m_grpDriverList.Hide();
                m_grpDateFormat.Hide();
                m_grpTimePeriod.Hide();
                m_grpReportSelection.Height  = height;
                m_cmdGenerateCSV.Enabled = true;
                m_lblEvaluationMonth.Visible = false;
                m_txtEvaluationMonth.Visible = false;
                m_cmdMonthValue.Visible = false;

            }
            else if(strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverMissingChartReport",Globals.GetInstance().Culture)))
            {
                m_grpDriverList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height = height;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;
                m_cboDateFormat.Items.Clear();
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture));
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
                m_cmdGenerateCSV.Enabled = true;
            }
            else if(strReportType.Equals(ResourceHandler.GetValue("DriverReport.LinearActivityProtocol",Globals.GetInstance().Culture)) || strReportType.Equals(strDriverLetterReport))
            {
                m_grpDriverList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height = height;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;
                m_cboDateFormat.Items.Clear();
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture));
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
                m_cmdGenerateCSV.Enabled = false;
            }
            else if(strReportType.Equals(ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol",Globals.GetInstance().Culture))
                || strReportType.Equals(strFaultInfringementReport)
                || strReportType.Equals(strInfringementReport)
                || strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol",Globals.GetInstance().Culture))
                || strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol",Globals.GetInstance().Culture)))
            {
                m_grpDriverList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_grpReportSelection.Height = height;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;
                m_cboDateFormat.Items.Clear();
                m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture));
                m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
                m_cmdGenerateCSV.Enabled = true;

            }
			else if (strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverAttestation",Globals.GetInstance().Culture)) || strReportType.Equals(strAttestation))
			{
				m_grpDriverList.Show();
				m_grpDateFormat.Show();
				m_grpTimePeriod.Show();
				m_grpReportSelection.Height = height;
				m_lblEvaluationMonth.Visible = true;
				m_txtEvaluationMonth.Visible = true;
				m_cmdMonthValue.Visible = true;
				m_cboDateFormat.Items.Clear();
				m_cboDateFormat.Items.Add(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture));
				m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
				m_cmdGenerateCSV.Enabled = false;
			}
            else
            {
                m_grpDriverList.Show();
                m_grpDateFormat.Show();
                m_grpTimePeriod.Show();
                m_cmdGenerateCSV.Enabled = true;
                m_grpReportSelection.Height = height;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;
                m_cboDateFormat.Items.Clear();

                DataSet dsDateFormat = new DataSet();
                // A return code of 0 means success; on any other code the format combo stays empty
                // and the matching error message is shown.
                int iReturnCode = boReports.GetDriverDateFormat("0",ref dsDateFormat);

                if(iReturnCode == 0)
                {
                    for(int i=0;i<dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows.Count;i++)
                    {
                        // Each row gives a resource key of parameter name, dot, parameter value,
                        // and its display text comes from the resource for the current culture.
                        strDateFormat = dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"].ToString() + "." + dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"].ToString();

                        // A key whose resource text is empty is skipped, so only settings that
                        // have a display text become choices.
                        if (ResourceHandler.GetValue(strDateFormat,Globals.GetInstance().Culture)!="")
                            m_cboDateFormat.Items.Add(ResourceHandler.GetValue(strDateFormat,Globals.GetInstance().Culture));
                    }

                    // The format saved from the last run wins over the default, and an empty combo
                    // text falls back to the default and saves it as well.
                    if(m_strDateFormat != null)
                        m_cboDateFormat.Text = m_strDateFormat;
                    else
                        m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);

                    if(m_cboDateFormat.Text == null || m_cboDateFormat.Text == "")
                    {
                        m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
                        m_strDateFormat = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
					}
                }
                else
                {
                    // The combo is left without choices in this case.
                    MessageBox.Show(ErrorHandler.GetErrorMessage(iReturnCode,Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// Lets the user pick the start of an individual range; the list is refilled only when an
        /// end date exists and the start is not after it.
        /// </summary>
        private void m_cmdFromDate_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            m_optIndividualDate.Checked = true;
            m_optEvaluationMonth.Checked =false;

            DateDialog dt1 = new DateDialog();

            // The dialog opens on the day already in the box, parsed and split into a month name
            // with year, plus the day.
            string strToday  = m_txtFromDate.Text;
            DateTime todaysDate;
            todaysDate = CommonFunctions.StringToDate(strToday);
            int month = todaysDate.Month;
            int year = todaysDate.Year;
            int day = todaysDate.Day;

            string MonthName;
            MonthName = CommonFunctions.GetMonthName(month);
            MonthName = MonthName + ',' + Convert.ToString(year);

            dt1.SetMonth(MonthName,day);
            dt1.ShowDialog();

            m_txtFromDate.Text = dt1.GetDate(CommonFunctions.GetCurrentDateFormat());

            // An empty result from the dialog puts the previous text back.
            if(m_txtFromDate.Text == "")
            {
                m_txtFromDate.Text = strToday;
            }

            m_strDateFrom = m_txtFromDate.Text;
            // The list is cleared before the range check, so it stays empty when there is no end
            // date yet or the range is invalid.
            m_lvwDriverList.Items.Clear();

            if(m_txtToDate.Text != "")
            {
                m_strDateTo = m_txtToDate.Text;
                DateTime toDate = CommonFunctions.StringToDate(m_strDateTo);
                DateTime fromDate = CommonFunctions.StringToDate(m_strDateFrom);

                // A start later than the end clears the end date and moves focus there, so the
                // user must pick a new end before the list is filled again.
                if (fromDate > toDate)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverReport.validateDate",Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
                        MessageBoxButtons.OK,MessageBoxIcon.Stop);
                    m_txtToDate.Text="";
                    m_txtToDate.Focus();
                }
                else
                {
                    FillListView();
                    // With All selected, the new items are checked and the list is locked, the
                    // same as in m_optAll_Click.
                    if (m_optAll.Checked)
                    {
                        for(int i=0;i<m_lvwDriverList.Items.Count;i++)
                        {
                            m_lvwDriverList.Items[i].Checked = true;
                        }
                        m_lvwDriverList.BackColor = System.Drawing.Color.White;
                        m_lvwDriverList.Enabled = false ;
                    }
                }
            }
        }

        /// <summary>
        /// Checks every driver and disables the list so the selection cannot be changed by hand.
        /// </summary>
        private void m_optAll_Click(object sender, System.EventArgs e)
        {
            for(int i=0;i<m_lvwDriverList.Items.Count;i++)
            {
                m_lvwDriverList.Items[i].Checked = true;
            }
            m_lvwDriverList.Enabled = false;
        }

        private void m_optIndividual_Click(object sender, System.EventArgs e)
        {
            m_lvwDriverList.Enabled  = true;
        }

        /// <summary>
        /// Unchecks every driver, locks the list and clears strSelectedDriver so the next refill
        /// does not check the old drivers again.
        /// </summary>
        private void m_optNone_Click(object sender, System.EventArgs e)
        {
            for(int i=0;i<m_lvwDriverList.Items.Count;i++)
            {
                m_lvwDriverList.Items[i].Checked = false;
            }
            m_lvwDriverList.Enabled  = false;
            strSelectedDriver = string.Empty;
        }

        /// <summary>
        /// Lets the user pick the end of an individual range; a start date must be set first,
        /// otherwise only a message is shown.
        /// </summary>
        private void m_cmdToDate_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            m_optIndividualDate.Checked = true;
            m_optEvaluationMonth.Checked =false;

            if (m_txtFromDate.Text != "")
            {
                DateDialog dt2 = new DateDialog();

                string strToday ;
                // With no end date yet, the dialog opens on the start date.
                if(m_txtToDate.Text=="")
                    strToday = m_txtFromDate.Text;
                else
                    strToday = m_txtToDate.Text;

                DateTime todaysDate;
                todaysDate = CommonFunctions.StringToDate(strToday);
                int Month = todaysDate.Month;
                int Year = todaysDate.Year;
                int Day = todaysDate.Day;

                string MonthName;
                MonthName = CommonFunctions.GetMonthName(Month);
                MonthName = MonthName + ',' + Convert.ToString(Year);

                dt2.SetMonth(MonthName,Day);
                dt2.ShowDialog();

                    // Date parsing errors in the block below are caught and their full text is
                    // shown in a message box.
                    try
                    {
                        m_strDateFrom = m_txtFromDate.Text;
                        DateTime D1 = Convert.ToDateTime(m_strDateFrom);

                        strToday = dt2.GetDate(CommonFunctions.GetCurrentDateFormat());
                        // A cancelled dialog returns an empty string, which leaves the previous
                        // end date in place.
                        if(strToday != "")
                        {
                            m_txtToDate.Text = strToday;
                        }

                        // If there is still no end date, the method returns without filling the
                        // list.
                        if(m_txtToDate.Text == "")
                        {
                            m_txtToDate.Text = "";
                            return;
                        }

                        m_strDateTo = m_txtToDate.Text;
                        DateTime D2 = CommonFunctions.StringToDate(m_strDateTo);
                        // A start later than the end clears the end box and keeps the old list;
                        // otherwise the list is filled for the new range.
                        if (D1>D2)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.validateDate",Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,MessageBoxIcon.Stop);
                            m_txtToDate.Text = "";
                            m_txtToDate.Focus();
                        }
                        else
                        {
                            FillListView();
                            if (m_optAll.Checked)
                            {
                                for(int i=0;i<m_lvwDriverList.Items.Count;i++)
                                {
                                    m_lvwDriverList.Items[i].Checked = true;
                                }
                                m_lvwDriverList.BackColor = System.Drawing.Color.White;
                                m_lvwDriverList.Enabled = false ;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
            }
            else
            {
                MessageBox.Show(ResourceHandler.GetValue("DriverReport.DateFirst",Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Switches to evaluation-month mode: the from and to boxes become read-only and are set to
        /// the month's first and last day.
        /// </summary>
        private void m_optEvaluationMonth_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            m_txtFromDate.ReadOnly  =true;
            m_txtToDate.ReadOnly =true;
            FillListView();

            string strMonthvalue = m_strEvaluationMonthDate;
            DateTime dtmDate = CommonFunctions.MonthYearToDate(strMonthvalue);
            int intMonth = dtmDate.Month;
            int intYear = dtmDate.Year;
            // DaysInMonth gives the last day, for example 29 for February of a leap year, so the
            // range covers the whole month.
            int intDays = System.DateTime.DaysInMonth(intYear,intMonth);
            DateTime startDate = new DateTime(intYear,intMonth,1);
            DateTime endDate = new DateTime(intYear,intMonth,intDays);

            UIDriverListReport.endDate =CommonFunctions.DateToString(endDate);
            UIDriverListReport.startDate = CommonFunctions.DateToString(startDate);
            m_txtFromDate.Text = UIDriverListReport.startDate;
            m_txtToDate.Text= UIDriverListReport.endDate;

            if(m_optAll.Checked)
            {
                for(int i=0;i<m_lvwDriverList.Items.Count;i++)
                {
                    m_lvwDriverList.Items[i].Checked = true;
                }
                m_lvwDriverList.Enabled = false ;
            }
        }

        /// <summary>
        /// Lets the user pick the end date used by the driver list report; a start date must be set
        /// first.
        /// </summary>
        private void m_cmdCalenderEnd_Click(object sender, System.EventArgs e)
        {
            if (m_txtStartDate.Text=="")
            {

                MessageBox.Show(ResourceHandler.GetValue("DriverReport.DateFirst",Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Stop);
            }
            else
            {
                string strToday = m_txtEndDate.Text;
                // With no end date yet, the dialog opens on the start date.
                if(m_txtEndDate.Text=="")
                {
                    strToday = m_txtStartDate.Text;
                }

                DateDialog dt3 = new DateDialog();

                DateTime todaysDate;
                todaysDate = CommonFunctions.StringToDate(strToday);
                int Month = todaysDate.Month;
                int Year = todaysDate.Year;
                int Day = todaysDate.Day;

                string MonthName;
                MonthName = CommonFunctions.GetMonthName(Month);
                MonthName = MonthName + ',' + Convert.ToString(Year);

                dt3.SetMonth(MonthName,Day);
                dt3.ShowDialog();

                strToday = dt3.GetDate(CommonFunctions.GetCurrentDateFormat());
                // An empty result from the dialog leaves the previous end date in place.
                if(strToday!="")
                {
                    m_txtEndDate.Text = strToday;
                }

					m_strDateTo = m_txtEndDate.Text;
					m_strDateFrom = m_txtStartDate.Text;

					DateTime D1 = Convert.ToDateTime(m_strDateFrom);
					// If no end date is set, nothing is checked.
					if(m_strDateTo == "")
						return;

					DateTime D2 = Convert.ToDateTime(m_strDateTo);
                    m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
                    DateTime dtEvalMonth = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);

                    // A start later than the end clears the end box and puts focus on it.
                    if (D1>D2)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.validateDate",Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
                            MessageBoxButtons.OK,MessageBoxIcon.Stop);
                        m_txtEndDate.Text="";
                        m_txtEndDate.Focus();
                    }
            }
        }

        /// <summary>
        /// Lets the user pick the start date used by the driver list report, with the same
        /// empty-result and order rules as the end-date picker.
        /// </summary>
        private void m_cmdCalenderStart_Click(object sender, System.EventArgs e)
        {

            string strToday = m_txtStartDate.Text;

            DateTime todaysDate;
            todaysDate = CommonFunctions.StringToDate(strToday);
            int Month = todaysDate.Month;
            int Year = todaysDate.Year;
            int Day = todaysDate.Day;

            string MonthName;
            MonthName = CommonFunctions.GetMonthName(Month);
            MonthName = MonthName + ',' + Convert.ToString(Year);

            // Unlike the other pickers, this one reuses the cmdDateDialog field instead of
            // creating a new dialog.
            cmdDateDialog.SetMonth(MonthName,Day);
            cmdDateDialog.ShowDialog();

            m_txtStartDate.Text = cmdDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());

            // An empty result from the dialog puts the previous start text back.
            if(m_txtStartDate.Text == "")
            {
                m_txtStartDate.Text = strToday;
            }

            m_strDateFrom = m_txtStartDate.Text;
            if (m_strDateFrom == null || m_strDateFrom == "")
            {
            }
            else
            {
                m_strDateTo =  m_txtEndDate.Text;
                // The order is checked only when both dates are set; a blank or whitespace-only
                // end date skips it.
                if( m_strDateTo != null && m_strDateTo.Trim().Length > 0 )
                {
                    DateTime D1 = Convert.ToDateTime(m_strDateFrom);
                    DateTime D2 = Convert.ToDateTime(m_strDateTo);

                    if (D1>D2)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.validateDate",Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
                            MessageBoxButtons.OK,MessageBoxIcon.Stop);
                        m_txtEndDate.Text = "";
                        m_txtEndDate.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Switches to an individual range, enables both date buttons and sets the range to the
        /// whole month before the evaluation month.
        /// </summary>
        private void m_optIndividualDate_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            if(!m_cmdFromDate.Enabled)
            {
                m_cmdFromDate.Enabled =true;
                m_cmdToDate.Enabled =true;
            }

            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
            DateTime dtEvalMonth = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);
            int Month = dtEvalMonth.Month;
            int Year  = dtEvalMonth.Year;
            // Stepping back one month wraps January to December of the previous year, so an
            // evaluation month of January in year Y gives December 1 to 31 of year Y-1.
            int tempMonth = dtEvalMonth.Month -1;
            if (tempMonth==0)
            {
                tempMonth=12;
                Year--;
            }

            int iDays = System.DateTime.DaysInMonth(Year,tempMonth);
            DateTime startDate = new DateTime(Year,tempMonth,1);
            DateTime endDate = new DateTime(Year,tempMonth,iDays);

            // ToShortDateString formats these dates with the current thread's culture, and the
            // texts are also saved as m_strStartDate and m_strEndDate.
            m_txtFromDate.Text= startDate.ToShortDateString();
            m_txtToDate.Text = endDate.ToShortDateString();;
            m_strStartDate = m_txtFromDate.Text;
            m_strEndDate = m_txtToDate.Text;
            m_txtFromDate.Focus();
            FillListView();
        }

        /// <summary>
        /// Refills the driver list for the new site, keeping the checked drivers; with All
        /// selected, everything is checked again afterwards.
        /// </summary>
        private void m_cboSite_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // bWindow is true while the constructor fills the combo; the list is filled there.
            if (!bWindow)
            {
                GetSelectedDrivers();
                FillListView();
            }
            // This step runs even while bWindow is true, so the items already in the list are
            // checked when All is selected.
            if(m_optAll.Checked)
            {
                for(int i=0;i<m_lvwDriverList.Items.Count;i++)
                {
                    m_lvwDriverList.Items[i].Checked = true;
                }
                m_lvwDriverList.Enabled = false ;
            }
        }

        /// <summary>
        /// Opens the month picker and applies the chosen month to every date box, then refills the
        /// driver list.
        /// </summary>
        private void m_cmdMonthValue_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            // The picker opens on the month in the box, at day 1.
            string strToday = m_txtEvaluationMonth.Text;

            dt.SetMonth(strToday,1);
            dt.ShowDialog();

            string strYear = dt.GetYear().ToString();
            // The month name comes from the EvaluationMonth resource for the month string, so the
            // box reads month name, comma, year.
            string strMnth = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(),Globals.GetInstance().Culture);
            m_txtEvaluationMonth.Text  = strMnth + "," + strYear;
            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;

            // The session value is updated only when a value for EvaluationMonth is already
            // stored; otherwise none is created.
            if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!= null)
            {
                Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
            }

            m_optEvaluationMonth.Checked = true ;
            m_optIndividualDate.Checked = false ;
            // All four date boxes are cleared and, further down, set again from the new month, so
            // none keeps a date from another month.
            m_txtFromDate.Text = "";
            m_txtToDate.Text = "";
            m_txtStartDate.Text = "";
            m_txtEndDate.Text = "";
            m_txtFromDate.ReadOnly = true ;
            m_txtToDate.ReadOnly = true;
            m_cmdFromDate.Enabled = true;
            m_cmdToDate.Enabled = true;
            FillListView();

            if(m_optAll.Checked)
            {
                for(int i=0;i<m_lvwDriverList.Items.Count;i++)
                {
                    m_lvwDriverList.Items[i].Checked = true;
                }
                m_lvwDriverList.Enabled = false ;
            }

            // Both the start/end pair and the from/to pair receive the first and last day of the
            // chosen month.
            string strMonthvalue = m_strEvaluationMonthDate;
            DateTime dtmDate = CommonFunctions.MonthYearToDate(strMonthvalue);
            int intMonth = dtmDate.Month;
            int intYear = dtmDate.Year;
            int intDays = System.DateTime.DaysInMonth(intYear,intMonth);
            DateTime startDate = new DateTime(intYear,intMonth,1);
            DateTime endDate = new DateTime(intYear,intMonth,intDays);

            UIDriverListReport.endDate =CommonFunctions.DateToString(endDate);
            UIDriverListReport.startDate = CommonFunctions.DateToString(startDate);
            m_txtStartDate.Text =UIDriverListReport.startDate ;
            m_txtEndDate.Text= UIDriverListReport.endDate;
            m_txtFromDate.Text = UIDriverListReport.startDate ;
            m_txtToDate.Text= UIDriverListReport.endDate;
        }
        #endregion
		#region GetSelectedDrivers
		/// <summary>
		/// Keeps the codes of the checked drivers (sub-item 3) as a comma-separated list, so that
		/// FillListView checks them again after the list is refilled.
		/// </summary>
		public void GetSelectedDrivers()
		{
			// With nothing checked, the string is left as it was, so a refill after an empty list
			// does not lose the earlier choice.
			if (m_lvwDriverList.CheckedIndices.Count > 0)
			{
				strSelectedDriver = string.Empty;
				foreach (int iItemRequired in m_lvwDriverList.CheckedIndices)
				{
					strSelectedDriver = strSelectedDriver + m_lvwDriverList.Items[iItemRequired].SubItems[3].Text.Trim() + ",";
				}
				// The last comma is cut off, so checked codes X and Y give "X,Y".
				strSelectedDriver = strSelectedDriver.Substring(0, strSelectedDriver.Length - 1);
			}
		}
		#endregion

		#region ControlEvents
		/// <summary>
		/// Any key in the evaluation month box opens the month picker instead of editing the text.
		/// </summary>
		private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_cmdMonthValue_Click(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Sorts the driver list by the clicked column, treating column 2 as dates and every other
		/// column as text.
		/// </summary>
		private void m_lvwDriverList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == 2)
				m_LogFileListColumnSorter.DataType = typeof(DateTime);
			else
				m_LogFileListColumnSorter.DataType = typeof(string);
			// The order flips on every click, even when the click is on a different column from
			// the last one.
			if (m_LogFileListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending)
				m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
			else
				m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
			m_LogFileListColumnSorter.ColumnIndex = e.Column;
			m_lvwDriverList.Sort();
		}

		/// <summary>
		/// Refills the driver list after each date-format change, keeping the checked drivers and
		/// locking the list again when All is selected.
		/// </summary>
		private void m_cboDateFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetSelectedDrivers();
			m_lvwDriverList.Items.Clear();
			FillListView();
			if (m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwDriverList.Items.Count; i++)
				{
					m_lvwDriverList.Items[i].Checked = true;
				}
				m_lvwDriverList.Enabled = false;
			}
		}
		#endregion

		#region Hours of law analysis
		/// <summary>
		/// Number of hours-of-law analyses queued or running (KT_HLSER_PARAM status 0 or 1).
		/// </summary>
		private int CurrentThreadCount(ref int iThreadCount)
		{
			// Creates a new BOReports for each call; the count comes back through iThreadCount and
			// the return value is a status code.
			return new BOReports().CurrentThreadCount(ref iThreadCount);
		}

		/// <summary>
		/// Polls the queued hours-of-law analysis while the progress bar is shown. When no analysis
		/// is left, the bar is hidden and a run that was queued (bRunAgain) is started again with
		/// the button that queued it (iReportClick 1: print, 2: CSV).
		/// </summary>
		public void Start_Timer()
		{
			// The interval of 2000 ms polls every two seconds, and removing the handler before
			// adding it means repeated calls still leave a single tick handler.
			timer1.Interval = 2000;
			timer1.Tick -= new EventHandler(timer1_Tick);
			timer1.Tick += new EventHandler(timer1_Tick);
			timer1.Enabled = true;
		}

		/// <summary>
		/// Each tick either stops polling when no analysis is left, or advances the progress bar
		/// one step.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			int iThreadCount = 0;
			// Polling stops when the count call fails (a non-zero return) or reports no analysis,
			// so a failure does not leave the bar running.
			if (CurrentThreadCount(ref iThreadCount) != 0 || iThreadCount == 0)
			{
				timer1.Enabled = false;
				pBarValue = 0;
				m_pBar.Value = 0;
				m_pBar.Hide();
				// bRunAgain is reset before the call so that the restarted run can queue itself
				// again without repeating forever; any other iReportClick value starts nothing.
				if (bRunAgain)
				{
					bRunAgain = false;
					if (iReportClick == 1)
						m_cmdPrint_Click(this, EventArgs.Empty);
					else if (iReportClick == 2)
						m_cmdGenerateCSV_Click(this, EventArgs.Empty);
				}
				return;
			}
			// The bar wraps instead of overflowing: with Minimum 0, Maximum 100 and Step 10, a
			// value of 100 would become 110, so it goes back to 0.
			pBarValue = (m_pBar.Value + m_pBar.Step > m_pBar.Maximum) ? m_pBar.Minimum : m_pBar.Value + m_pBar.Step;
			m_pBar.Value = pBarValue;
		}
		#endregion

		#region AttachToContentPanel
		/// <summary>
		/// Moves this form's controls into the main window's three panels, restores the last report
		/// choices from the static fields and refills the driver list.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			Logger.GetInstance().Log("Enter Function", "AttachToContentPanel", "UIDriverListReport.cs");
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			// Clear removes whatever the panel showed before, and SuspendLayout and ResumeLayout
			// lay the panel out once after the change instead of after each control.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(panelContentSubPanel);
			inPanelContent.ResumeLayout();
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			// The navigation panel gets the CSV, Cancel and Print buttons and the progress bar, so
			// polling progress stays visible next to them.
			inPanelContentNavigation.Controls.Add(m_cmdGenerateCSV);
			inPanelContentNavigation.Controls.Add(m_cmdCancel);
			inPanelContentNavigation.Controls.Add(m_cmdPrint);
			inPanelContentNavigation.Controls.Add(m_pBar);
			inPanelContentNavigation.ResumeLayout();
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.Add(m_cmdMonthValue);
			inPanelCountryIdentifier.Controls.Add(m_txtEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(m_lblEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(m_lblSite);
			inPanelCountryIdentifier.Controls.Add(m_cboSite);
			inPanelCountryIdentifier.ResumeLayout();

			// The choices of the last report run are put back.
			if (m_strTypeOfReport != null)
				m_cboDriverReportType.Text = m_strTypeOfReport;
			if (m_strEval != null)
			{
				m_txtEvaluationMonth.Text = m_strEval;
				m_strEvaluationMonthDate = m_strEval;
			}
			if (m_stFormat != null)
				m_cboDateFormat.Text = m_stFormat;
			if (m_bEval)
				m_optEvaluationMonth.Checked = true;
			if (m_bInd)
			{
				m_optIndividualDate.Checked = true;
				m_cmdFromDate.Enabled = true;
				m_cmdToDate.Enabled = true;
				if (m_From != null)
					m_txtFromDate.Text = m_From;
				if (m_to != null)
					m_txtToDate.Text = m_to;
			}
			if (m_Start != null)
				m_txtStartDate.Text = m_Start;
			if (m_End != null)
				m_txtEndDate.Text = m_End;
			if (m_bAll)
				m_optAll.Checked = true;
			if (m_bNone)
				m_optNone.Checked = true;
			if (m_bIndCheck)
				m_optIndividual.Checked = true;

			// The list is filled after all options are restored, so All or None can then check or
			// lock it; with neither, the list stays editable.
			FillListView();
			if (m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwDriverList.Items.Count; i++)
				{
					m_lvwDriverList.Items[i].Checked = true;
				}
				m_lvwDriverList.BackColor = Color.White;
				m_lvwDriverList.Enabled = false;
			}
			else if (m_optNone.Checked)
				m_lvwDriverList.Enabled = false;
		}
		#endregion
	}
}
