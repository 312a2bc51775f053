/*
 * Sets up a driver-selection form for batch report runs and fills its driver list from the
 * database. LoadParameters runs first: it scales and creates the five list columns, loads the
 * report-type and date-format combos, and sets the default month range. FillListView then uses the
 * site, the date range, the report type and the date format already on the form to query drivers.
 * It writes one row per driver and checks rows either for the "all" option or from a
 * comma-separated driver string. MainWindow_Load only places and colours the page panels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;  
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// This class handles selecting of driver for batch processing of reports
	/// </summary>
	public partial class UICDriverListReport : System.Windows.Forms.Form
	{
		#region "D. Event handler and internal methods."

		//This method is called when the form is loaded. This function sets the default
		//values to the form's controls.
        public void LoadParameters()
        {
            int count; 

            float horResValue = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
  
            // Column widths are designed for an 800-pixel-wide screen and scaled by this ratio;
            // for example, a 1600-pixel primary screen gives 2.0, so the name and date columns
            // become 280 and 260 pixels wide.
            float resRatio = (horResValue/800);

            m_txtFromDate.ReadOnly = true;
            m_txtToDate.ReadOnly = true;

            // The evaluation month text is captured here so the month range below and later
            // FillListView calls start from the same value.
            m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
            //Only read permission can be assigned to these textboxes
            m_txtStartDate.ReadOnly = true;
            m_txtEndDate.ReadOnly = true;
            //Set the default report usage type as reporting use
            m_optEvaluationMonth.Checked = true;
            //As the report usage type is reporting use then enable the from and to date buttons.
            m_cmdFromDate.Enabled = true;
            m_cmdToDate.Enabled = true;
            //Set the default radio button checked in the driver boundry.
            m_optIndividual.Checked = true;
            //This radio button can be enabled because individual radio button is checked.
            m_lvwDriverList.Enabled = true;
            //Initialize the columns and insert coulumn names in to the list vew.

            //new size
            m_lvwDriverList.Columns.Add("", 20, HorizontalAlignment.Left);
            // The first column keeps a fixed 20 pixels because it only holds the row check box; it
            // stays empty because FillListView leaves index 0 of each row unset.
            m_lvwDriverList.Columns.Add("", (int)(140 * resRatio), HorizontalAlignment.Left);
            m_lvwDriverList.Columns.Add("",  (int)(130 * resRatio), HorizontalAlignment.Left);
            // These two zero-width columns are hidden, but column 3 keeps the driver key that
            // FillListView compares against the previously selected drivers.
            m_lvwDriverList.Columns.Add("",  0, HorizontalAlignment.Left);
            m_lvwDriverList.Columns.Add("",  0, HorizontalAlignment.Left);
            FillSiteCombo(m_cboSite);
            //Fill report type
            count = 0;
            HtGlobal.Clear();
            // Modified to fill the combo box with valid report type
            DataSet dsReport = new DataSet();
            // The report-type query is narrowed by two flags: one set when either driver-report
            // permission flag is on, and one set when either infringement flag is on.
            bool flag = false;
            bool FlagCP = false;
            if ((Globals.GetInstance().DriverReportFlag) || (Globals.GetInstance().DriverReportFlagP))

                flag = true;
            if ((Globals.GetInstance().InfringementFlag) || (Globals.GetInstance().InfringementFlagP)) 
            {

                FlagCP = true;


            }

            

            int ret = boReports.GetDriverReportTypes(ref dsReport,true, flag, FlagCP);
            if (ret == 0)
            {
                for (count = 0; count < dsReport.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; count++)
                {
                    // Each database parameter name becomes a resource key prefixed with
                    // "DriverReport.", so the combo shows translated text rather than the stored
                    // name.
                    m_cboDriverReportType.Items.Add(ResourceHandler.GetValue("DriverReport."+
                        dsReport.Tables["KT_APP_PARAM_SETTINGS"].Rows[count]["KF_PARAM_NAME"].ToString(), Globals.GetInstance().Culture));
                }
               
                // Sorting is switched on only after all items are added, so index 0 selected below
                // is the first entry alphabetically, not the first row returned.
                m_cboDriverReportType.Sorted = true;

                if (m_cboDriverReportType.Items.Count > 0)
                    m_cboDriverReportType.SelectedIndex = 0;

            }
            else
            {

                MessageBox.Show(ErrorHandler.GetErrorMessage(ret,Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
            // The evaluation month is expanded to its first and last day; for a 30-day month such
            // as April, date1 is the 1st and date2 is the 30th.
            string strMonthYear = m_strEvaluationMonthDate;
            DateTime dateinMonthYear = CommonFunctions.MonthYearToDate(strMonthYear);
            int month1 = dateinMonthYear.Month;
            int year1 = dateinMonthYear.Year;

            //Get the last date of the month
            int days = System.DateTime.DaysInMonth(year1, month1);
            //Create the date
            DateTime date1 = new DateTime(year1, month1, 1);
            //Create the last date of the month
            DateTime date2 = new DateTime(year1, month1, days);
            
            //Set the date to the global variables
            endDate = CommonFunctions.DateToString(date2);

            startDate = CommonFunctions.DateToString(date1);
            // The same month range is written to both pairs of date boxes, so switching to
            // individual dates starts from the evaluation month.
            m_txtStartDate.Text = startDate;
            m_txtEndDate.Text = endDate;
            m_txtFromDate.Text = startDate;
            m_txtToDate.Text = endDate;
            // Fill Date Format of Driver In Combo Box
            DataSet dsDateFormat = new DataSet();
            int retVal = boReports.GetDriverDateFormat("0", ref dsDateFormat);
            if (retVal == 0)
            {
                // Existing combo items are cleared only when the query returns rows, so an empty
                // result leaves any earlier entries in place.
                if (dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows.Count > 0)
                {
                    m_cboDateFormat.Items.Clear();
                }
                for (count = 0; count < dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows.Count; count++)
                {
                    // The resource key is built as name plus "." plus value, for example a name
                    // "ActivityDateDR" with value "True" gives the key "ActivityDateDR.True".
                    strDateFormat = dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[count]["KF_PARAM_NAME"].ToString() + "." + dsDateFormat.Tables["KT_PARAM_SETTINGS"].Rows[count]["KF_PARAM_VALUE"].ToString();
                    // Formats with no translated text (empty resource) are left out of the combo.
                    if (ResourceHandler.GetValue(strDateFormat, Globals.GetInstance().Culture) != "")
                        m_cboDateFormat.Items.Add(ResourceHandler.GetValue(strDateFormat, Globals.GetInstance().Culture));
                }
                // A date format stored on the form from an earlier selection is restored;
                // otherwise the activity-date format is the default.
                if (m_strDateFormat != null)
                    m_cboDateFormat.Text = m_strDateFormat;
                else
                    m_cboDateFormat.Text = ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture);

            }
            else
            {
                MessageBox.Show(ErrorHandler.GetErrorMessage(retVal, Globals.GetInstance().Culture), "TIS-Office",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
        }


		//Handle the load form for TIS window.
		private void MainWindow_Load(object sender, System.EventArgs e)
		{
				// The three page panels are stacked at fixed pixel positions: the identifier strip
				// from top 54 with height 36, the navigation bar from 90 with height 54, and the
				// content from 144, all starting at left 144.
				panelContentNavBar.AutoScroll = false;
				panelContent.AutoScroll = true;
				panelCountryIdentifier.Left = 144;   
				panelContentNavBar.Left = 144;	  
				panelContent.Left = 144;
				panelCountryIdentifier.Top = 54;	  
				panelContentNavBar.Top = 90;	  
				panelContent.Top = 144;	
				panelCountryIdentifier.Height = 36;
				panelContentNavBar.Height = 54;
				panelCountryIdentifier.BackColor = Color.FromArgb(254,153,0);
				panelContentNavBar.BackColor = Color.FromArgb(51,102,153);
				panelContent.BackColor = Color.FromArgb(214,211,206);
			
		}


		public void FillListView()
		{
            // The two group-site entries do not name a real site, so no driver query runs and the
            // list is left as it is when either one is selected.
            if (m_cboSite.Text != ResourceHandler.GetValue("DriverReport.GroupSiteCombo1", Globals.GetInstance().Culture) &&
                m_cboSite.Text != ResourceHandler.GetValue("DriverReport.GroupSiteCombo2", Globals.GetInstance().Culture))
            {
                try
                {
                    //variables for converting gridview to string as per datetime format
                    string errMsg = ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture);
                    string errMsg1 = ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture);
                    string errMsg2 = ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture);

                    // Only the rows are cleared; the five columns created in LoadParameters are
                    // reused and only their header texts change.
                    m_lvwDriverList.Items.Clear();

                    string strHeader1 = ResourceHandler.GetValue("DriverReport.Name", Globals.GetInstance().Culture);
                    string strHeader2 = m_cboDateFormat.Text;


                    string MsgDateTime = null;
                    string MsgDateTime1 = null;


                    //Columns set for OlistView
                    m_lvwDriverList.Columns[1].Text = strHeader1;
                    // The date column header shows the chosen date format, and the same text is
                    // passed to the driver query as the format argument.
                    m_lvwDriverList.Columns[2].Text = strHeader2;

                    SqlDataReader reader = null;
                    int retVal = 0;
                    // When no evaluation month was captured yet, the global evaluation month is
                    // used instead.
                    if (m_strEvaluationMonthDate == null)
                    {
                        m_strEvaluationMonthDate = Globals.GetInstance().EvaluationMonth;
                    }
                    //Check whether the report usage type is evaluation month or
                    //from and to date.
                    //Create the start and end date.
                    if (m_optEvaluationMonth.Checked)
                    {
                        // This repeats the first-to-last-day calculation from LoadParameters. If
                        // neither date option is checked, both range values stay null.
                        string strMonthYear = m_strEvaluationMonthDate;
                        DateTime dateinMonthYear = CommonFunctions.MonthYearToDate(strMonthYear);
                        int month1 = dateinMonthYear.Month;
                        int year1 = dateinMonthYear.Year;

                        //Get the last date of the month
                        int days = System.DateTime.DaysInMonth(year1, month1);
                        //Create the date
                        DateTime date1 = new DateTime(year1, month1, 1);
                        //Create the last date of the month
                        DateTime date2 = new DateTime(year1, month1, days);
                        //Set the date to the local variables
                        MsgDateTime1 = CommonFunctions.DateToString(date2);

                        MsgDateTime = CommonFunctions.DateToString(date1);
                    }
                    else if (m_optIndividualDate.Checked)
                    {
                        //In case of from and to date assign it from the datfrom and dateto labels
                        MsgDateTime = m_txtFromDate.Text;
                        MsgDateTime1 = m_txtToDate.Text;

                    }
                    //Setting the radio button value to local variable
                    string strActivityHistoric = ResourceHandler.GetValue("DriverReport.DriverActivityHistoricalProtocol", Globals.GetInstance().Culture);
                    string strEventProtocol = ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Globals.GetInstance().Culture);
                    string strMissingChart = ResourceHandler.GetValue("DriverReport.DriverMissingChartReport", Globals.GetInstance().Culture);
                    string strDriverSpeedProtocol = ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Globals.GetInstance().Culture);
                    string strOverSpeeding = ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol", Globals.GetInstance().Culture);

                    //Call the function to get driver name and request date for the below format by passing the data range
                    retVal = boReports.GetCDriverList(MsgDateTime, MsgDateTime1, m_siteCode, m_strType, strHeader2, ref reader);
                    //If the function executed successfully fill the list view
                    if (retVal == 0)
                    {
                        
                        // Rows are written from the reader with a fixed column layout: reader
                        // columns 0 and 1 form the name, column 2 is a date, and column 3 is the
                        // driver key.
                        int numCols = reader.FieldCount;
                        int i = 0;

                        while (reader.Read())
                        {
                            string MsgDateTime3 = null;

                            string[] aisRow = new string[numCols];
                            // Reader columns 0 and 1 are joined with a comma into one display
                            // name, for example "A" and "B" give "A,B".
                            for (int k = 0; k < numCols; k++)
                            {

                                {
                                    if(k==0)
                                    MsgDateTime3 = reader[k].ToString();
                                    if (k == 1)
                                        MsgDateTime3 = MsgDateTime3 + ',' + reader[k].ToString();

                                }

                            }

                            // g starts at 1 because list index 0 is the check-box column and stays
                            // null.
                            int g = 1;

                            // One pass of this loop can run several blocks in sequence. With five
                            // reader columns: j=0 writes the joined name to aisRow[1], then j=2
                            // writes the date to aisRow[2], then the else branch copies column 3
                            // to aisRow[3]. The next pass with j=4 only advances the indexes, so
                            // aisRow[4] stays null.
                            for (int j = 0; j < numCols; )
                            {
                               

                                if (j == 0)
                                {
                                    aisRow[g] = MsgDateTime3;
                                    j += 2;
                                    g++;

                                }
                                //for creation date coulmn
                                if (j == 2)
                                {
                                    // A null date becomes an empty cell; any other value is
                                    // converted to DateTime and formatted with the shared date
                                    // formatter.
                                    if (reader[j] != DBNull.Value)
                                    {
                                        aisRow[g] = CommonFunctions.DateToString(Convert.ToDateTime(reader[j]));
                                    }
                                    else
                                    {
                                        aisRow[g] = "";
                                    }

                                    j++;
                                    g++;
                                }



                                //Skip the column at position 4.
                                if (j == 4)
                                {
                                    // Reader column 4 is not copied; its hidden list column stays
                                    // empty.
                                    j++;
                                    g++;
                                }

                                else
                                {
                                    aisRow[g] = reader[j].ToString();
                                    j++;
                                    g++;
                                }
                            }

                            // An image index of -1 means the row shows no image.
                            ListViewItem aisItem = new ListViewItem(aisRow, -1);
                            m_lvwDriverList.Items.Add(aisItem);
                            i++;
                        }//while


                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture), "TIS-Office",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    reader.Close();

                    // With the "all drivers" option, every row is checked, and the list is then
                    // disabled so the selection cannot change, with a white background kept.
                    if (m_optAll.Checked)
                    {
                        int cnt = m_lvwDriverList.Items.Count;
                        for (int i = 0; i < cnt; i++)
                        {
                            m_lvwDriverList.Items[i].Checked = true;
                        }
                        m_lvwDriverList.BackColor = Color.White;
                        m_lvwDriverList.Enabled = false;
                    }
                    else if (!string.IsNullOrEmpty(strSelectedDriver))
                    {

                        // Previously selected drivers come as a comma-separated string of driver
                        // keys. Each trimmed key checks the first row whose hidden column 3
                        // matches it exactly; keys with no matching row are ignored.
                        char[] delimiterChar = { ',' };
                        string[] driverList = null;
                        driverList = strSelectedDriver.Split(delimiterChar);
                        if (driverList.Length > 0)
                        {
                            for (int i = 0; i < driverList.Length; i++)
                            {
                                for (int z = 0; z < m_lvwDriverList.Items.Count; z++)
                                {
                                    if (m_lvwDriverList.Items[z].SubItems[3].Text.Equals(driverList[i].ToString().Trim()))
                                    {

                                        m_lvwDriverList.Items[z].Checked = true;
                                        break;

                                    }
                                }

                            }
                        }
                    }
                }
                catch (Exception e1)
                {
                    // Any failure during the query or the row filling is only logged with the
                    // method and file name; the list keeps whatever rows were added before the
                    // error.
                    Logger.GetInstance().Log("Error: " + e1.Message, "FillListView", "UICDriverListReport.cs");
                }
            }
		}
		#endregion
	}
}
