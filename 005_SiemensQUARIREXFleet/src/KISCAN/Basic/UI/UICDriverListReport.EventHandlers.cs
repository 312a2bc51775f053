/*
 * Event handlers for a driver report form that keep its selection controls consistent with each
 * other. Changing the report type shows or hides groups, sets the CSV button and rebuilds the
 * date-format combo, in one branch from a business-layer dataset. The calendar buttons open a
 * DateDialog seeded from the current text, write the picked date back and check that the start is
 * not after the end. The evaluation-month handlers turn a "Month,Year" text into the first and
 * last day of that month, stored in the static startDate/endDate fields and the text boxes. Most
 * handlers call GetSelectedDrivers first and FillListView later, and the "all" option then
 * re-checks and locks every row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    ///    Driver Report will be generated in crystal 
    ///    using boReports obtained from business layer
    /// </summary>
    public partial class UICDriverListReport : System.Windows.Forms.Form
    {
        #region "Event_Handler"
        
        /// <summary>
        /// Cancel stops the timer, hides the progress bar, sets bRunAgain and clears HtGlobal, then
        /// resets according to the report type. The driver list report gets its start and end boxes
        /// set back to the whole evaluation month. The group list report keeps its controls as they
        /// are. Any other type has its combos reloaded through LoadParameters, and the site the
        /// user chose is kept.
        /// </summary>
        private void m_cmdCancel_Click(object sender, System.EventArgs e)
        {
            timer1.Enabled =false;
            m_pBar.Visible  = false;

            bRunAgain = true;
            HtGlobal.Clear();

            // Report types are matched against resource strings for the current culture, so the
            // branch taken depends on the localized combo text.
            string strReportType= m_cboDriverReportType.Text;

            if (strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport",Globals.GetInstance().Culture)))
            {

                string strMonthvalue = m_txtEvaluationMonth.Text;

                // The range always covers the whole month: for a February in a leap year
                // DaysInMonth returns 29, so the range runs from day 1 to day 29; for a 30-day
                // month it ends on day 30.
                DateTime dtmDate = CommonFunctions.MonthYearToDate(strMonthvalue);
                int intMonth = dtmDate.Month;
                int intYear = dtmDate.Year;
                int intDays = System.DateTime.DaysInMonth(intYear,intMonth);
                DateTime startDate = new DateTime(intYear,intMonth,1);
                DateTime endDate = new DateTime(intYear,intMonth,intDays);

                // The static fields are written first and the text boxes are then copied from
                // them, so both hold the same formatted strings.
                UICDriverListReport.endDate = CommonFunctions.DateToString(endDate);
                UICDriverListReport.startDate = CommonFunctions.DateToString(startDate);
                m_txtStartDate.Text = UICDriverListReport.startDate;
                m_txtEndDate.Text = UICDriverListReport.endDate;


            }

            else if (strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverGroupList",Globals.GetInstance().Culture))) 
            {
                // The group list report has no date range, so cancelling has nothing more to
                // restore.
                return;
            }
            else
            {
                // Clear the data in the controls
                m_cboDriverReportType.Items.Clear();
                // Both combos are emptied before LoadParameters runs, so its reload starts from
                // empty item lists.
                m_cboDateFormat.Items.Clear();

                #region "Load Values on Cancel"
    
                // Save Site 
                string strSite = m_cboSite.Text;
                m_cboSite.Text = ResourceHandler.GetValue("DriverReport.GroupSiteCombo1",Globals.GetInstance().Culture);
                // Clearing strSelectedDriver discards the remembered driver selection before the
                // parameters reload.
                strSelectedDriver = string.Empty;

                LoadParameters();

                // Load Selected Site (after LoadParameters as it will change the selected site to All)
                m_cboSite.Text = strSite ;
                
                #endregion "Load Values on Cancel"
            }
        }
        
        /// <summary>
        /// On a report type change, the current driver checks are captured first. The start/end
        /// date controls are then detached from the selection group, and only the driver list
        /// report re-adds them. Each branch decides which groups are visible, the group height,
        /// whether CSV export is enabled and which date formats the combo offers.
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

            // ControlCollection.Remove ignores a control that is not in the collection, so these
            // calls work whatever report type was selected before.
            m_grpReportSelection.Controls.Remove(m_cmdCalenderStart);
            m_grpReportSelection.Controls.Remove(m_txtEndDate);
            m_grpReportSelection.Controls.Remove(m_lblEndDate);
            m_grpReportSelection.Controls.Remove(m_txtStartDate);
            m_grpReportSelection.Controls.Remove(m_lblStartDate);

            if(strReportType.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport",Globals.GetInstance().Culture)))
            {
                m_grpDriverList.Hide();
                m_grpDateFormat.Hide();
                m_grpTimePeriod.Hide();
                // Only this report uses the fixed height of 200, which leaves room for the
                // re-added start/end rows. Every other branch uses the stored height field.
                m_grpReportSelection.Height = 200;
                m_cmdGenerateCSV.Enabled = true;
                m_lblEvaluationMonth.Visible = true;
                m_txtEvaluationMonth.Visible = true;
                m_cmdMonthValue.Visible = true;
                // The start and end date rows belong to the selection group only while the driver
                // list report is selected.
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
                // The group list report also hides the evaluation month picker, because it is
                // built without any period.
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
                // Reports with a fixed format offer only the single "ActivityDateDR.True" entry
                // and preselect it, so the user cannot pick another format.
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
                // The linear activity protocol and the driver letter report share the
                // single-format layout, but their CSV export is disabled.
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
				// Attestation reports keep CSV export disabled, like the linear activity protocol.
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
                // All remaining report types offer the date formats that the business layer
                // returns for the parameter "0".
                m_cboDateFormat.Items.Clear();

                DataSet dsDateFormat = new DataSet();
                // The dataset is filled through the ref argument. A return code of 0 means
                // success, and any other code is shown as an error message and leaves the combo
                // empty.
                int iReturnCode = boReports.GetDriverDateFormat("0",ref dsDateFormat);
                
                if(iReturnCode == 0)
                {
                    for(int i=0;i<dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows.Count;i++)
                    {
                        // Each row builds a resource key from name, a dot and value. For example,
                        // name ActivityDateDR with value True gives the key used as the default
                        // below.
                        strDateFormat = dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"].ToString() + "." + dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"].ToString();

                        // A row whose key has no localized text, that is, an empty lookup result,
                        // is skipped. The combo therefore holds only entries it can display.
                        if (ResourceHandler.GetValue(strDateFormat,Globals.GetInstance().Culture)!="")
                            m_cboDateFormat.Items.Add(ResourceHandler.GetValue(strDateFormat,Globals.GetInstance().Culture));
                    }
                
                    // The format chosen on an earlier visit to this branch takes priority over the
                    // default.
                    if(m_strDateFormat != null)
                        m_cboDateFormat.Text = m_strDateFormat;
                    else
                        m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);

                    
                    // When the stored format is not accepted as combo text and the text ends up
                    // empty, the default is applied and also saved in m_strDateFormat for the next
                    // switch.
                    if(m_cboDateFormat.Text == null || m_cboDateFormat.Text == "")
                    {	
                        m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
                        m_strDateFormat = ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
					}
                }
                else
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(iReturnCode,Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Stop);
                }
            }
        }
        
        /// <summary>
        /// The From-date button switches to individual dates, opens a DateDialog at the current
        /// From date and writes the result back. When a To date exists, it checks the order and
        /// refills the driver list.
        /// </summary>
        private void m_cmdFromDate_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            m_optIndividualDate.Checked = true;
            m_optEvaluationMonth.Checked =false;

            DateDialog dt1 = new DateDialog();

            // Set Attributes            
            string strToday  = m_txtFromDate.Text;
            DateTime todaysDate;
            todaysDate = CommonFunctions.StringToDate(strToday);
            int month = todaysDate.Month;
            int year = todaysDate.Year;
            int day = todaysDate.Day;
            
            string MonthName;
            MonthName = CommonFunctions.GetMonthName(month);			
            // The dialog is seeded with "MonthName,Year" plus the day. For example, a From date on
            // day 15 of month 3 passes GetMonthName(3) followed by ",year" and the day 15.
            MonthName = MonthName + ',' + Convert.ToString(year);

            dt1.SetMonth(MonthName,day);
            dt1.ShowDialog();

            m_txtFromDate.Text = dt1.GetDate(CommonFunctions.GetCurrentDateFormat());

            // An empty result from the dialog puts the previous text back, so this handler never
            // leaves the From box blank.
            if(m_txtFromDate.Text == "")
            {
                m_txtFromDate.Text = strToday;
            }

            m_strDateFrom = m_txtFromDate.Text;
            // The list is cleared here and refilled only for a valid range. With no To date or
            // with a reversed range, it stays empty.
            m_lvwDriverList.Items.Clear();
            
            if(m_txtToDate.Text != "")
            {
                m_strDateTo = m_txtToDate.Text;
                DateTime toDate = CommonFunctions.StringToDate(m_strDateTo);
                DateTime fromDate = CommonFunctions.StringToDate(m_strDateFrom);				
                
                // A From date after the To date clears the To box and moves focus there, so the
                // user has to pick the end again.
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
                    // After a refill in "all" mode every row is checked and the list is locked.
                    // The background is set back to white for the disabled list.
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
        /// "All" checks every row and disables the list, so no single driver can be unchecked until
        /// "individual" is chosen.
        /// </summary>
        private void m_optAll_Click(object sender, System.EventArgs e)
        {
            for(int i=0;i<m_lvwDriverList.Items.Count;i++)
            {
                m_lvwDriverList.Items[i].Checked = true;
            }
            m_lvwDriverList.Enabled = false;
        }

        /// <summary>
        /// Unlocks the list and keeps whatever checks are already set.
        /// </summary>
        private void m_optIndividual_Click(object sender, System.EventArgs e)
        {
            m_lvwDriverList.Enabled  = true;
        }

        /// <summary>
        /// "None" unchecks and locks every row and clears strSelectedDriver, so no earlier
        /// selection carries over.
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
        /// The To-date button needs a From date. The dialog opens at the existing To date, or at
        /// the From date when To is still empty.
        /// </summary>
        private void m_cmdToDate_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            m_optIndividualDate.Checked = true;
            m_optEvaluationMonth.Checked =false;

            if (m_txtFromDate.Text != "") 
            {
                DateDialog dt2 = new DateDialog();

                // Set Attributes
                string strToday ; 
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

                    try
                    {
                        m_strDateFrom = m_txtFromDate.Text;
                        // The From text is parsed with Convert.ToDateTime and the To text with
                        // CommonFunctions.StringToDate. Any parse failure goes to the catch below
                        // and shows the exception text.
                        DateTime D1 = Convert.ToDateTime(m_strDateFrom);

                        strToday = dt2.GetDate(CommonFunctions.GetCurrentDateFormat());
                        // An empty dialog result keeps the previous To text.
                        if(strToday != "")
                        {
                            m_txtToDate.Text = strToday;
                        }

                        // With no To date after the dialog, the handler returns without checking
                        // the order or refilling the list.
                        if(m_txtToDate.Text == "")
                        {
                            m_txtToDate.Text = "";
                            return;
                        }

                        m_strDateTo = m_txtToDate.Text;
                        DateTime D2 = CommonFunctions.StringToDate(m_strDateTo);
                        // The same order rule as for the From date applies: a reversed range
                        // clears To and leaves the list unrefreshed.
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
                // Picking an end date before a start date is refused with the localized "date
                // first" message.
                MessageBox.Show(ResourceHandler.GetValue("DriverReport.DateFirst",Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// The evaluation-month option makes From/To read-only, refills the list and sets the range
        /// to the whole month held in m_strEvaluationMonthDate. It reads that stored field rather
        /// than the text box, so the field must have been set earlier, for example by the month
        /// picker or the individual-date handler.
        /// </summary>
        private void m_optEvaluationMonth_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            m_txtFromDate.ReadOnly  =true;
            m_txtToDate.ReadOnly =true;
            FillListView();
            
            // Set the  From Date  & To Date
            string strMonthvalue = m_strEvaluationMonthDate;
            DateTime dtmDate = CommonFunctions.MonthYearToDate(strMonthvalue);
            int intMonth = dtmDate.Month;
            int intYear = dtmDate.Year;
            // As with Cancel, DaysInMonth gives the last day. A 31-day month yields a range from
            // day 1 to day 31.
            int intDays = System.DateTime.DaysInMonth(intYear,intMonth);
            DateTime startDate = new DateTime(intYear,intMonth,1);
            DateTime endDate = new DateTime(intYear,intMonth,intDays);

            UICDriverListReport.endDate =CommonFunctions.DateToString(endDate);
            UICDriverListReport.startDate = CommonFunctions.DateToString(startDate);
            m_txtFromDate.Text = UICDriverListReport.startDate;
            m_txtToDate.Text= UICDriverListReport.endDate;

            // "All" mode is re-applied after FillListView, because the refill produces new rows.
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
        /// The end calendar needs a start date. It seeds the dialog from the end date, or from the
        /// start date when the end is empty, writes back the pick and checks the order.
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
                if(m_txtEndDate.Text=="")
                {	
                    strToday = m_txtStartDate.Text;
                }

                DateDialog dt3 = new DateDialog();
                // Set Attributes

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
                // An empty pick keeps the existing end text.
                if(strToday!="")
                {
                    m_txtEndDate.Text = strToday;
                }

					m_strDateTo = m_txtEndDate.Text;
					m_strDateFrom = m_txtStartDate.Text;

					DateTime D1 = Convert.ToDateTime(m_strDateFrom);
					// Without an end date there is nothing to compare, so the handler stops after
					// parsing the start.
					if(m_strDateTo == "")
						return;

					DateTime D2 = Convert.ToDateTime(m_strDateTo);
                    // m_strEvaluationMonthDate is refreshed from the month text box; the
                    // evaluation-month option reads this field later.
                    m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
                    DateTime dtEvalMonth = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);

                    // A start after the end clears the end box and focuses it. The start is left
                    // unchanged.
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
        /// The start calendar reuses the cmdDateDialog field instead of creating a new dialog. It
        /// seeds the dialog from the current start text.
        /// </summary>
        private void m_cmdCalenderStart_Click(object sender, System.EventArgs e)
        {
            
            string strToday = m_txtStartDate.Text;

                // Set Attributes
            DateTime todaysDate;
            todaysDate = CommonFunctions.StringToDate(strToday);
            int Month = todaysDate.Month;
            int Year = todaysDate.Year;
            int Day = todaysDate.Day;
            
            string MonthName;
            MonthName = CommonFunctions.GetMonthName(Month);			
            MonthName = MonthName + ',' + Convert.ToString(Year);

            cmdDateDialog.SetMonth(MonthName,Day);
            cmdDateDialog.ShowDialog();

            m_txtStartDate.Text = cmdDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());


            // When the dialog returns nothing, the previous start text is restored.
            if(m_txtStartDate.Text == "")
            {
                m_txtStartDate.Text = strToday;
            }

            m_strDateFrom = m_txtStartDate.Text;
            // An empty start skips validation. Otherwise the order is checked only when an end
            // date is present, and it is not trimmed to empty.
            if (m_strDateFrom == null || m_strDateFrom == "")
            {
            }
            else
            {
                m_strDateTo =  m_txtEndDate.Text;
                if( m_strDateTo != null && m_strDateTo.Trim().Length > 0 )
                {
                    DateTime D1 = Convert.ToDateTime(m_strDateFrom);
                    DateTime D2 = Convert.ToDateTime(m_strDateTo);

                    // On a reversed range the end date is cleared, never the newly chosen start.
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
        /// The individual-date option enables the From/To buttons and fills them with the whole
        /// month before the evaluation month. It then stores that range in
        /// m_strStartDate/m_strEndDate and refills the driver list.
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
            int tempMonth = dtEvalMonth.Month -1;
            // A January evaluation month gives tempMonth 0. The month becomes 12 and the year
            // drops by one, so the range is day 1 to day 31 of December of the previous year.
            if (tempMonth==0)
            {
                tempMonth=12;
                Year--;
            }

            int iDays = System.DateTime.DaysInMonth(Year,tempMonth);
            DateTime startDate = new DateTime(Year,tempMonth,1);
            DateTime endDate = new DateTime(Year,tempMonth,iDays);


            // These dates use the current culture's short date pattern through ToShortDateString.
            // The other handlers format with CommonFunctions.DateToString.
            m_txtFromDate.Text= startDate.ToShortDateString();
            m_txtToDate.Text = endDate.ToShortDateString();;
            m_strStartDate = m_txtFromDate.Text;
            m_strEndDate = m_txtToDate.Text;
            m_txtFromDate.Focus();
            FillListView();
        }
  
        /// <summary>
        /// A site change only re-applies "all" mode to the rows already in the list. It does not
        /// refill the list.
        /// </summary>
        private void m_cboSite_SelectedIndexChanged(object sender, System.EventArgs e)
        {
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
        /// The month picker reuses the dt dialog, seeded with the month text and day 1. The pick
        /// becomes the new evaluation month and the form switches to evaluation-month mode. The
        /// driver list is refilled, and all four date boxes end up holding that month's full range.
        /// </summary>
        private void m_cmdMonthValue_Click(object sender, System.EventArgs e)
        {
            GetSelectedDrivers();

            string strToday = m_txtEvaluationMonth.Text;

            dt.SetMonth(strToday,1);
            dt.ShowDialog();

            string strYear = dt.GetYear().ToString();
            // The month part is looked up under "EvaluationMonth." plus the dialog's month string.
            // The result has the "Month,Year" shape that MonthYearToDate reads below.
            string strMnth = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(),Globals.GetInstance().Culture);
            m_txtEvaluationMonth.Text  = strMnth + "," + strYear;
            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text; 

            // The session value is updated only when the key already holds a value. A missing key
            // is not created here.
            if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!= null)
            {
                Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
            }

            //Set the radio button as datewise
            m_optEvaluationMonth.Checked = true ;
            m_optIndividualDate.Checked = false ;
            // All four date boxes are blanked here and refilled with the month's range at the end,
            // after FillListView has run.
            m_txtFromDate.Text = "";
            m_txtToDate.Text = "";
            m_txtStartDate.Text = "";
            m_txtEndDate.Text = "";
            m_txtFromDate.ReadOnly = true ;
            m_txtToDate.ReadOnly = true;
            //If the from date and to date buttons are in the disable mode then those buttons are enabled to comeback to previous state before selecting the check box option ALL
            m_cmdFromDate.Enabled = true;
            // The From/To buttons are re-enabled in case an earlier step disabled them.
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

            // Set the  From Date  & To Date
            string strMonthvalue = m_strEvaluationMonthDate;
            DateTime dtmDate = CommonFunctions.MonthYearToDate(strMonthvalue);
            int intMonth = dtmDate.Month;
            int intYear = dtmDate.Year;
            int intDays = System.DateTime.DaysInMonth(intYear,intMonth);
            DateTime startDate = new DateTime(intYear,intMonth,1);
            DateTime endDate = new DateTime(intYear,intMonth,intDays);

            // The range is written to the start/end boxes of the driver list report and to the
            // From/To boxes, so both layouts show the same month.
            UICDriverListReport.endDate =CommonFunctions.DateToString(endDate);
            UICDriverListReport.startDate = CommonFunctions.DateToString(startDate);
            m_txtStartDate.Text =UICDriverListReport.startDate ;
            m_txtEndDate.Text= UICDriverListReport.endDate;
            m_txtFromDate.Text = UICDriverListReport.startDate ;
            m_txtToDate.Text= UICDriverListReport.endDate;
        }
        #endregion "Event_Handler"
    }

}
