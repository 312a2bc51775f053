/*
 * Prepares and fills the driver list report form. LoadParameters sets the starting option states
 * and adds five list columns scaled to screen width. It also loads the sites and the localized
 * report types, and puts the evaluation month's first and last day into the date boxes.
 * MainWindow_Load places the header panels at fixed pixel positions. FillListView later reads the
 * chosen site, date range and date format, asks BOReports for matching drivers, turns each reader
 * row into a list item, and ticks either every driver or those named in strSelectedDriver.
 * FillListView depends on the columns, m_SiteDS and m_strEvaluationMonthDate that LoadParameters
 * sets, so LoadParameters must run first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Basic;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverListReport : System.Windows.Forms.Form
	{
		#region Functions
		/// <summary>
		/// Each call adds five more list columns and another set of report types to the combo, so a
		/// second call on the same form would duplicate them.
		/// </summary>
		public void LoadParameters()
		{
			//For Getting Screen Resolution
			float fscreenWidth = Screen.PrimaryScreen.Bounds.Width;
			// Column widths scale against an 800-pixel-wide screen. At 1280 pixels fratio is 1.6,
			// so the name column becomes 224 and the date column 208 pixels, while the first
			// column stays at 20.
			float fratio = fscreenWidth / 800;			

			m_txtFromDate.ReadOnly = true;
			m_txtToDate.ReadOnly = true;
			// Copies the evaluation month text once. The default range below and every later
			// FillListView call read this field, not the text box.
			m_strEvaluationMonthDate = m_txtEvaluationMonth.Text;
			m_txtStartDate.ReadOnly = true;
			m_txtEndDate.ReadOnly = true;

			m_optEvaluationMonth.Checked = true;
			m_cmdFromDate.Enabled = true;
			m_cmdToDate.Enabled = true;

			m_optIndividual.Checked = true;
			m_lvwDriverList.Enabled = true;			
			//Adding columns for the ListView 
			m_lvwDriverList.Columns.Add("",20,HorizontalAlignment.Left);
			// Column 0 is the narrow check column, 1 shows the driver text and 2 the date. Columns
			// 3 and 4 get zero width, so they hold reader fields without showing them.
			// FillListView matches profile driver IDs against column 3.
			m_lvwDriverList.Columns.Add("",(int)(140 * fratio),HorizontalAlignment.Left);
			m_lvwDriverList.Columns.Add("",(int)(130 * fratio),HorizontalAlignment.Left);
			m_lvwDriverList.Columns.Add("",0,HorizontalAlignment.Left);
			m_lvwDriverList.Columns.Add("",0,HorizontalAlignment.Left);

			//Fill Site Combo
			m_strSite = DBGlobals.FillSiteCombo(m_cboSite,ref m_SiteDS);

			//Filling Driver Report Type Combo
			int iResult	=0;
			HtGlobal.Clear();

			BOReports objBOr = new BOReports();
            DataSet dsRet = new System.Data.DataSet();
			bool bDailyDriver = false, bPartialDriver = false;

			// Daily driver types are requested when either driver report flag is set, and partial
			// types when either infringement flag is set. Both booleans go to GetDriverReportTypes
			// as its last two arguments.
			if( Globals.GetInstance().DriverReportFlag || Globals.GetInstance().DriverReportFlagP)
				bDailyDriver = true;

			if( Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
			{
				bPartialDriver = true;
			}
			// A result of 0 means success. Any other value is an error code that ErrorHandler
			// turns into the message shown in the else branch.
			iResult = objBOr.GetDriverReportTypes(ref dsRet, false, bDailyDriver, bPartialDriver);

			if(iResult == 0)
			{
				for (int i = 0; i < dsRet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; i++)
				{
					// Each KF_PARAM_NAME becomes a resource key by adding the DriverReport.
					// prefix, so the combo lists localized names rather than raw parameter names.
					m_cboDriverReportType.Items.Add(ResourceHandler.GetValue("DriverReport." + 
						dsRet.Tables["KT_APP_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"].ToString(),
						Globals.GetInstance().Culture));
				}
				// Sorting is switched on after all items are added, so index 0 is the
				// alphabetically first localized type. The count check avoids setting an index on
				// an empty combo.
				m_cboDriverReportType.Sorted=true;
                if (m_cboDriverReportType.Items.Count > 0) m_cboDriverReportType.SelectedIndex = 0;
			}
			else
                MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            
            /*** Calculate and set default start date & end date in date text boxes ***/
			string evaluationMonth = m_strEvaluationMonthDate;
			// For a February in a leap year, DaysInMonth returns 29, so the range runs from day 1
			// to day 29 of that month.
			DateTime dtEval = CommonFunctions.MonthYearToDate(evaluationMonth);
			int month = dtEval.Month;
			int year = dtEval.Year;
			int daysInMonth = DateTime.DaysInMonth(year, month);
			DateTime startdate = new DateTime(year, month, 1);
			DateTime enddate = new DateTime(year, month,daysInMonth);
			// Stored in fields as well as shown in the boxes, so other code on the form can read
			// the default range.
			endDate = CommonFunctions.DateToString(enddate);
			startDate = CommonFunctions.DateToString(startdate);
            // The start/end boxes and the from/to boxes all begin with the same full-month range.
            m_txtStartDate.Text = startDate;
            m_txtEndDate.Text = endDate;
            m_txtFromDate.Text = startDate;
            m_txtToDate.Text = endDate;
		}
        
        /// <summary>
        /// The panels stack vertically with no gaps. The country strip sits at top 54 with height
        /// 36, which ends at 90. The nav bar starts at 90 with height 54, which ends at 144, and
        /// the content panel starts at 144. Changing one height or top means shifting the panels
        /// below it.
        /// </summary>
        private void MainWindow_Load(object sender, System.EventArgs e)
		{
			//Setting Visibility for Panel and Scroll-bar
			panelContentNavBar.AutoScroll = false;
			panelContent.AutoScroll = true;

			//Setting Panel Locations
			panelCountryIdentifier.Left = 144;
			panelContentNavBar.Left = 144;
			panelContent.Left = 144;
			
			panelCountryIdentifier.Top = 54;
			panelContentNavBar.Top = 90;
			panelContent.Top = 144;			

			//Setting Panel Height
			panelCountryIdentifier.Height = 36;
			panelContentNavBar.Height = 54;

			//Setting Panel Colors
			panelCountryIdentifier.BackColor = Color.FromArgb(254,153,0);
			panelContentNavBar.BackColor = Color.FromArgb(51,102,153);
			panelContent.BackColor = Color.FromArgb(214,211,206);
		}

		/// <summary>
		/// Rebuilds the driver list and then sets its check marks. The whole body sits in a try
		/// whose catch discards every exception, so an unparsable date box or site code stops the
		/// fill silently, leaving whatever rows were already added.
		/// </summary>
		public void FillListView()
		{

            try
            {
                string activityDateDR = ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture);
                string dateOfChart = ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture);
                string readingDate = ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture);

                // The list is rebuilt only when the date format combo shows one of the three
                // localized date types. Otherwise neither the rows nor the check marks change.
                if (m_cboDateFormat.Text.Equals(activityDateDR) || m_cboDateFormat.Text.Equals(dateOfChart) || m_cboDateFormat.Text.Equals(readingDate))
                {
                   string resourceColumnHeading = ResourceHandler.GetValue("DriverReport.Name", Globals.GetInstance().Culture); 
                   m_lvwDriverList.Items.Clear();

                   int iResult = 0;

                   // When no evaluation month was captured, the cleared list stays empty for this
                   // call. The global evaluation month is stored in the field, so the next call
                   // can query with it.
                   if (m_strEvaluationMonthDate != null)
                   {
                       BOReports objBOr = new BOReports();

                       string strBackUpDriverReport = ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Globals.GetInstance().Culture);
                       string strBackUpMisChartDriverReport = ResourceHandler.GetValue("DriverReport.DriverMissingChartReport", Globals.GetInstance().Culture);
                       string strBackUpDetailedSpeedDriverReport = ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Globals.GetInstance().Culture);
                       

                       m_strSiteName = m_cboSite.Text;
                       string strSiteIDforSite = null;
                       strSiteIDforSite = DBGlobals.GetSelectedSiteCode(m_cboSite, m_SiteDS);
                       // Convert.ToInt32 throws on non-numeric text, which the outer catch
                       // swallows.
                       m_iSiteID = Convert.ToInt32((strSiteIDforSite));
                       SqlDataReader dr = null;

                       // The evaluation-month option always queries that whole month. The other
                       // option passes the from/to box text to the query as it stands.
                       if (m_optEvaluationMonth.Checked)
                       {
                           if (m_cboDateFormat.Text == "")
                               strDateFormat = activityDateDR;
                           else
                               strDateFormat = m_cboDateFormat.Text;

                           m_lvwDriverList.Columns[1].Text = resourceColumnHeading;
                           m_lvwDriverList.Columns[2].Text = strDateFormat;

                           // Works out the same first-to-last-day range as LoadParameters, but
                           // from the stored month string, not from the from/to boxes.
                           DateTime _Date = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);
                           int month = _Date.Month;
                           int year = _Date.Year;
                           int daysInMonth = DateTime.DaysInMonth(year, month);
                           DateTime startdate = new DateTime(year, month, 1);
                           DateTime enddate = new DateTime(year, month, daysInMonth);

                           string strBOFromDate = CommonFunctions.DateToString(startdate);
                           string strBOToDate = CommonFunctions.DateToString(enddate);

                           // dr is filled through the ref argument and is read only when iResult
                           // is 0.
                           iResult = objBOr.GetDriverList(strBOFromDate, strBOToDate, strSiteIDforSite, strDateFormat, ref dr);

                           if (iResult == 0)
                           {
                               int fieldCount = dr.FieldCount;
                               int dataRows = 0;

                               while (dr.Read())
                               {
                                   string driverNameCardUnitCode = null;

                                   // Each reader field gets one slot. Slot 0 is never written, so
                                   // the check column shows no text.
                                   string[] row = new string[fieldCount];
                                   for (int i = 0; i < fieldCount; i++)
                                   {
                                       if (i == 0)
                                           driverNameCardUnitCode = dr[i].ToString();
                                       if (i == 1)
                                           driverNameCardUnitCode = driverNameCardUnitCode + "," + dr[i].ToString();
                                   }

                                   // Added for code refinement
                                   int columnCount = 1;
                                   // The three ifs cascade within one pass, so the first pass
                                   // handles fields 0 to 3. Field 0 writes "field0,field1" to slot
                                   // 1 and j jumps to 2. Field 2 goes to slot 2, and field 3 to
                                   // slot 3, which is the hidden ID column. Once j reaches 2,
                                   // columnCount equals j, so every later field k lands in slot k.
                                   // The reader must return at least four fields, or field 3 has
                                   // no slot.
                                   for (int j = 0; j < fieldCount; )
                                   {

                                       if (j == 0)
                                       {
                                           row[columnCount] = driverNameCardUnitCode;
                                           j = j + 2;
                                           columnCount++;
                                       }
                                       if (j == 2)
                                       {
                                           // A null date shows as an empty cell instead of failing
                                           // in Convert.ToDateTime.
                                           if (dr[j] != DBNull.Value)
                                               row[columnCount] = CommonFunctions.DateToString(Convert.ToDateTime(dr[j]));
                                           else
                                               row[columnCount] = "";
                                           j++;
                                           columnCount++;
                                       }
                                       // Field 4 is skipped, so slot 4, the hidden column, stays
                                       // unset.
                                       if (j == 4)
                                       {
                                           j++;
                                           columnCount++;
                                       }
                                       else
                                       {
                                           row[columnCount] = dr[j].ToString();
                                           j++;
                                           columnCount++;
                                       }
                                   }

                                   // -1 gives the item no image.
                                   ListViewItem item = new ListViewItem(row, -1);
                                   m_lvwDriverList.Items.Add(item);
                                   dataRows++;
                               }
                           }
                           else
                               MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                           // The reader is closed only after every row has been read into the
                           // list.
                           dr.Close();
                       }
                       else
                       {
                           // Custom range taken straight from the read-only from/to boxes.
                           string strSelectedFromDate = m_txtFromDate.Text;
                           string strSelectedToDate = m_txtToDate.Text;
                           DateTime dtStartDate = Convert.ToDateTime(strSelectedFromDate);
                           DateTime dtEndDate = Convert.ToDateTime(strSelectedToDate);

                           if (m_cboDateFormat.Text == "")
                               strDateFormat = activityDateDR;
                           else
                               strDateFormat = m_cboDateFormat.Text;

                           m_lvwDriverList.Columns[1].Text = resourceColumnHeading;
                           m_lvwDriverList.Columns[2].Text = strDateFormat;

                           iResult = objBOr.GetDriverList(strSelectedFromDate, strSelectedToDate, strSiteIDforSite, strDateFormat, ref dr);

                           if (iResult == 0)
                           {
                               int fieldCount = dr.FieldCount;
                               int dataRows = 0;

                               // Same row mapping as the evaluation-month branch: combined name
                               // text in slot 1, date in slot 2, field 3 in hidden slot 3, field 4
                               // skipped.
                               while (dr.Read())
                               {
                                   string driverNameCardUnitCode = null;

                                   string[] row = new string[fieldCount];
                                   for (int i = 0; i < fieldCount; i++)
                                   {
                                       if (i == 0)
                                           driverNameCardUnitCode = dr[i].ToString();
                                       if (i == 1)
                                           driverNameCardUnitCode = driverNameCardUnitCode + "," + dr[i].ToString();
                                   }

                                   // Added for code refinement
                                   int columnCount = 1;
                                   for (int j = 0; j < fieldCount; )
                                   {

                                       if (j == 0)
                                       {
                                           row[columnCount] = driverNameCardUnitCode;
                                           j = j + 2;
                                           columnCount++;
                                       }
                                       if (j == 2)
                                       {
                                           if (dr[j] != DBNull.Value)
                                               row[columnCount] = CommonFunctions.DateToString(Convert.ToDateTime(dr[j]));
                                           else
                                               row[columnCount] = "";
                                           j++;
                                           columnCount++;
                                       }
                                       if (j == 4)
                                       {
                                           j++;
                                           columnCount++;
                                       }
                                       else
                                       {
                                           row[columnCount] = dr[j].ToString();
                                           j++;
                                           columnCount++;
                                       }
                                   }

                                   ListViewItem item = new ListViewItem(row, -1);
                                   m_lvwDriverList.Items.Add(item);
                                   dataRows++;
                               }
                           }
                           else
                               MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                           dr.Close();
                       }
                   }
                   else
                       m_strEvaluationMonthDate = Globals.GetInstance().EvaluationMonth;


                   //Checked all the items
                   if (m_optAll.Checked)
                   {
                       // In All mode every row is ticked. The list is then disabled with a white
                       // background, so it stays readable but the ticks cannot be changed.
                       int iDriverCount = m_lvwDriverList.Items.Count;
                       for (int iCount = 0; iCount < iDriverCount; iCount++)
                       {
                           m_lvwDriverList.Items[iCount].Checked = true;
                       }
                       m_lvwDriverList.BackColor = Color.White;
                       m_lvwDriverList.Enabled = false;
                   }
                   else //Checked only the selected driver
                       if (!string.IsNullOrEmpty(strSelectedDriver))
                       {
                           // If it is from profile
                           // Checks for the selected drivers
                           char[] splitchar = { ',' };
                           string[] strProfileDriverID = null;

                           // strSelectedDriver is a comma-separated list of IDs. Each one is
                           // trimmed before it is compared with hidden column 3.
                           strProfileDriverID = strSelectedDriver.Split(splitchar);
                           if (strProfileDriverID.Length > 0)
                           {
                               // Checking for the Driver Card number to Check them
                               for (int iIndex = 0; iIndex < strProfileDriverID.Length; iIndex++)
                               {
                                   //Checking for all the driver lists
                                   for (int iCounter = 0; iCounter < m_lvwDriverList.Items.Count; iCounter++)
                                   {
                                       // If the Driver is same then Check It
                                       if (m_lvwDriverList.Items[iCounter].SubItems[3].Text.Equals(strProfileDriverID[iIndex].ToString().Trim()))
                                       {
                                           // Stops at the first matching row, so when the same ID
                                           // appears on several rows, only the first is ticked.
                                           // IDs with no matching row are ignored.
                                           m_lvwDriverList.Items[iCounter].Checked = true;
                                           break;
                                       }
                                   }
                               }
                           }
                       }
                }
            }
            catch (Exception)
            { ;}
            
        }
        #endregion
    }
}
