/*
 * Handles the CSV button on the driver report form: it reads the chosen report type, the field
 * separator, the export folder and the date range, collects the checked drivers from the list
 * view, and hands them to the matching CSV writer. Most report types go straight to a writer on
 * UIDriverReportsModule or a form method. The Driver Fault Infringement Graph and Driver
 * Infringement Report types first work out which selected drivers still lack a stored analysis
 * covering the range. If any do, they write analysis parameters through BOReports, start the HL
 * service if needed and start the form's timer instead of writing a file. Results pass between
 * steps through form fields such as startDate, endDate, strName, strDriverNumber and strDrvLst, so
 * they remain set after the handler returns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Text;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UICDriverListReport : System.Windows.Forms.Form
    {
		/// <summary>
		/// Runs only when a site or group code is set; otherwise it only shows an information
		/// message. Every failure inside the try block is logged and reported through one generic
		/// error box. The finally block runs on each early return as well.
		/// </summary>
		private void m_cmdGenerateCSV_Click(object sender, System.EventArgs e)
		{
            // m_siteCode is the only precondition checked before any work starts; a null code
            // means nothing is read from the form.
            if (m_siteCode != null)
            {
                try
                {
                    // The timer is stopped and the progress bar hidden at the start, so a tick
                    // from an earlier analysis run cannot fire while this click is processed; only
                    // the analysis paths further down start it again through Start_Timer.
                    timer1.Enabled = false;
                    m_pBar.Visible = false;
                    // strDrvRptType is a form field, so the chosen report type stays available
                    // after this handler ends.
                    strDrvRptType = m_cboDriverReportType.Text.ToString();
                    // Convert.ToString returns an empty string for a null setting, so a missing
                    // FieldSeperator entry becomes an empty separator here rather than throwing on
                    // Trim.
                    string sFieldSeperator = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
                    sFieldSeperator = sFieldSeperator.Trim();

                    bSelectInd = m_optIndividual.Checked;

                    // Only the word "Tab" is translated into a tab character; any other configured
                    // value, for example ";" or ",", is passed to the writers as it stands.
                    switch (sFieldSeperator)
                    {
                        case "Tab":
                            sFieldSeperator = "\t";
                            break;
                    }
                    DataSet dsDriverSettings = new DataSet();
                    // GetDirriver fills the dataset by reference, and a return of 0 is treated as
                    // success; only then is the configured export location read from it.
                    int iExist = boReports.GetDirriver(ref dsDriverSettings);
                    if (iExist == 0)
                    {
                        // This reads the first column of the first row of KT_PARAM_SETTINGS. An
                        // empty table throws here and ends in the outer catch. A DBNull cell
                        // converts to an empty string and so falls through to the default folder
                        // below.
                        strName = Convert.ToString(dsDriverSettings.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
                    }
                    // strName is a field: if GetDirriver did not return 0, it keeps whatever value
                    // it held before and is replaced only when that value is empty or null.
                    if (((strName == "")) || (strName == null))
                    {
                        // The fallback export folder is the Export subfolder of the root returned
                        // by RegistryHandler.GetKiscanRoot.
                        strName = RegistryHandler.GetKiscanRoot() + "\\Export";
                    }

                    // In the evaluation-month mode the range always covers the whole month. For a
                    // 30-day month DaysInMonth returns 30, so startdate is day 1 and enddate is
                    // day 30 of that month and year.
                    if (m_optEvaluationMonth.Checked)
                    {
                        string sMonthYear = m_strEvaluationMonthDate;
                        // MonthYearToDate turns the stored month/year text into a DateTime; only
                        // its Month and Year are used, so the day it carries does not matter.
                        DateTime date = CommonFunctions.MonthYearToDate(sMonthYear);
                        int month = date.Month;
                        int year = date.Year;
                        int days = System.DateTime.DaysInMonth(year, month);
                        DateTime startdate = new DateTime(year, month, 1);
                        DateTime enddate = new DateTime(year, month, days);

                        // startDate and endDate are kept as strings produced by
                        // CommonFunctions.DateToString, and later code converts them back with
                        // Convert.ToDateTime under the current culture, so both conversions must
                        // agree on the format.
                        endDate = CommonFunctions.DateToString(enddate);
                        startDate = CommonFunctions.DateToString(startdate);

                    }
                    else if (m_optIndividualDate.Checked)
                    {
                        // In individual-date mode the text boxes are copied as typed with no
                        // parsing here; an unparsable value only fails later where
                        // Convert.ToDateTime is applied. If neither option is checked, startDate
                        // and endDate keep their previous values.
                        startDate = m_txtFromDate.Text;
                        endDate = m_txtToDate.Text;
                    }

                    // All four arrays are sized to the number of checked rows, so an empty
                    // selection gives zero-length arrays; the per-report checks below use that
                    // length to detect "no driver selected".
                    strDriverName = new String[m_lvwDriverList.CheckedItems.Count];
                    strDriverDate = new String[m_lvwDriverList.CheckedItems.Count];
                    strDriverChartCode = new String[m_lvwDriverList.CheckedItems.Count];
                    strDriverIdNumber = new String[m_lvwDriverList.CheckedItems.Count];
                    
                    int ictr = 0;
                    // CheckedIndices yields row indices in list order, so ictr fills the arrays
                    // from index 0 without gaps. Sub-item 1 is the driver name, sub-item 2 the
                    // date and sub-item 3 the driver ID number used by most writers.
                    foreach (int item in m_lvwDriverList.CheckedIndices)
                    {
                        strDriverName[ictr] = m_lvwDriverList.Items[item].SubItems[1].Text;
                        strDriverDate[ictr] = m_lvwDriverList.Items[item].SubItems[2].Text;
                        strDriverIdNumber[ictr] = m_lvwDriverList.Items[item].SubItems[3].Text;
                        ictr++;
                    }

                    // Report types are matched against resource strings looked up in the current
                    // culture, so the combo text must equal the localized resource exactly. A text
                    // that matches none of the branches does nothing apart from the finally block.
                    if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport", Globals.GetInstance().Culture)))
                    {
                        // The driver list report needs both m_txtStartDate and m_txtEndDate
                        // filled; if either is empty, only the date message is shown and no file
                        // is written.
                        if (((m_txtStartDate.Text == "")) || ((m_txtEndDate.Text == "")))
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.DatePreview", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // DrvLstRpt receives only the separator and export folder; it does not
                            // need checked drivers.
                            DrvLstRpt(sFieldSeperator, strName);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DailyDriverActivityProtocol", Globals.GetInstance().Culture)))
                    {
                        // The daily activity protocol is gated on strDriverName, which has the
                        // same length as the other selection arrays, so it requires at least one
                        // checked driver.
                        if (strDriverName.Length > 0)
                        {
                            DailyDrvActProtocol(sFieldSeperator, strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                        
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverGroupList", Globals.GetInstance().Culture)))
                    {
                        // The driver group list is written without any selection or date check
                        // here.
                        DrvGpLstRpt(sFieldSeperator, strName);
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol", Globals.GetInstance().Culture)))
                    {
                        string dateformat = m_cboDateFormat.Text.ToString();
                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();
                            // The overspeeding export gets the date range, m_strType, all checked
                            // driver IDs and the export folder; it does not receive the field
                            // separator.
                            driverreport.DriverOverSpeedCSV(startDate, endDate, m_strType, strDriverIdNumber, strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph", Globals.GetInstance().Culture)))
                    {
                        // Driver Fault Infringement Graph: drivers whose stored analysis already
                        // covers the range are written directly, while the others need a new
                        // analysis run, which is started instead of writing the file.
                        if (strDriverIdNumber.Length > 0)
                        {
                            // Builds dr as a comma-joined list of every selected ID. dr starts
                            // null, and null plus a string is that string, so IDs "A", "B", "C"
                            // give "A,B,C" with no leading or trailing comma.
                            int i = 0;
                            String dr = null, drNumber = null;
                            int iDriverWindow = 0;
                            for (i = 0; i < strDriverIdNumber.Length; i++)
                            {
                                dr = dr + strDriverIdNumber[i];
                                if (i != (strDriverIdNumber.Length - 1))
                                {
                                    dr = dr + ",";
                                }

                            }

                            // The HL service status is read here but re-read before use at the
                            // point where the service may be started.
                            int inthlstatus = new BOReports().GetHLServiceStatus();
                            string sAccId = Globals.AccountId;

                            // strDrivNum has one slot per selected driver; only drivers that pass
                            // the evaluation check are copied in, packed from index 0, so any null
                            // slots are at the end.
                            strDrivNum = new string[strDriverIdNumber.Length];
                            DataSet CheckDrvHoursExist = new DataSet();
                            // Everything below runs only when CheckDrvHours returns 0; any other
                            // result just logs a line and the user sees no message.
                            int iReturn1 = new BOReports().CheckDrvHours(ref CheckDrvHoursExist);
                            if (iReturn1 == 0)
                            {
                                // bRunAgain, iReportClick and strDrvLst are form fields reset for
                                // this run: bRunAgain stays false unless a file is written or an
                                // analysis is started, and strDrvLst is rebuilt from null below.
                                bRunAgain = false;
                                iReportClick = 2;
                                strDrvLst = null;
                                DataSet dsCheckEvalStatus = new DataSet();
                                strDriverNumber = new String[strDrivNum.Length];
                                int j = 0;
                                bool bEvalExists = true;
                                String sEvalMessage = null;
                                // A StringBuilder built from a null string starts empty, so
                                // sEvalDrvList stays empty unless a selected driver is found in
                                // the evaluation result.
                                StringBuilder sEvalDrvList = new StringBuilder(sEvalMessage);
                                // CheckEvaluationStatus is given the full comma list of selected
                                // IDs and returns KT_DRIVER rows; a nonzero result aborts the
                                // handler with an error box.
                                int iCEvalStatus = new BOReports().CheckEvaluationStatus(dr, ref dsCheckEvalStatus);
                                if (iCEvalStatus == 0)
                                {
                                    // Each selected ID is searched in KT_DRIVER. A match adds
                                    // "surname, forename" on a new line to the message and keeps
                                    // the driver out of strDrivNum. No match copies the ID into
                                    // the next free slot. For selected A, B, C with only B
                                    // returned, strDrivNum becomes [A, C, null].
                                    for (int k = 0; k < strDriverIdNumber.Length; k++)
                                    {
                                        // The flag is reset for every driver, so a match for one
                                        // driver never excludes the next one. The inner break
                                        // stops at the first matching row.
                                        bEvalExists = true;
                                        for (int n = 0; n < dsCheckEvalStatus.Tables["KT_DRIVER"].Rows.Count; n++)
                                        {
                                            if (dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[n]["KF_DRV_CODE"].ToString() == strDriverIdNumber[k])
                                            {
                                                sEvalDrvList.Append("\r\n" + dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[n]["KF_SUR_NM"] + ", " + dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[n]["KF_FOR_NM"]);
                                                bEvalExists = false;
                                                break;
                                            }
                                            else
                                            {
                                                bEvalExists = true;
                                            }
                                        }
                                        if (bEvalExists == true)
                                        {
                                            strDrivNum[j] = strDriverIdNumber[k];
                                            j++;
                                        }
                                    }
                                    // The message lists every excluded driver after the localized
                                    // note, but processing still continues with the drivers that
                                    // remain in strDrivNum.
                                    if (sEvalDrvList.ToString() != "")
                                    {
                                        sEvalMessage = sEvalDrvList.ToString();
                                        String sPleaseNote = ResourceHandler.GetValue("Driver.Evaluation", Globals.GetInstance().Culture);
                                        MessageBox.Show(sPleaseNote + sEvalMessage, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    // If the status query fails, the error is logged, the user
                                    // is told and no file is written.
                                    Logger.GetInstance().Log("Error: ", "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }

                                // Joins the non-null entries of strDrivNum. Because nulls only sit
                                // at the tail, a comma is added only when the next slot holds a
                                // value, so [A, C, null] gives "A,C". If every driver was
                                // excluded, drNumber stays null.
                                for (i = 0; i < strDrivNum.Length; i++)
                                {
                                    if (strDrivNum[i] != null)
                                    {
                                        drNumber = drNumber + strDrivNum[i];

                                        if (i != strDrivNum.Length - 1 && strDrivNum[i + 1] != null)
                                        {
                                            drNumber = drNumber + ",";
                                        }
                                    }

                                }

                                DataSet dsNewDriverList = new DataSet();
                                // NewDriverList fetches the stored KT_INF_ANL_PARAM rows for the
                                // remaining drivers; any result other than 0 logs, shows the error
                                // box and returns.
                                int iNewDriverList = new BOReports().NewDriverList(ref dsNewDriverList, drNumber);
                                if (iNewDriverList == 0)
                                {
                                    // Each remaining driver goes into strDriverNumber unless some
                                    // row of that driver marks an existing analysis that can be
                                    // reused. Reused drivers are not re-analysed. iDriverWindow
                                    // counts the drivers that still need analysis and fills
                                    // strDriverNumber from index 0.
                                    for (int l = 0; l < strDrivNum.Length; l++)
                                    {
                                        bool bExists = false;
                                        for (int m = 0; m < dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows.Count; m++)
                                        {

                                            if (dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_DRV_CODE"].ToString() == strDrivNum[l])
                                            {
                                                // A row counts as covering only if KF_DT_MDF is "0"
                                                // and its stored range encloses the requested one.
                                                // For example, a stored start on day 1 and finish on
                                                // day 31 of a month covers a request for days 5 to
                                                // 20, while a stored finish on day 15 does not.
                                                if (dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_DT_MDF"].ToString() == "0" && Convert.ToDateTime(dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_RP_ST_DT"].ToString()) <= Convert.ToDateTime(startDate) && Convert.ToDateTime(dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_RP_FN_DT"].ToString()) >= Convert.ToDateTime(endDate))
                                                {
                                                    bExists = true;
                                                }
                                            }
                                        }
                                        // The null test skips the empty tail slots of strDrivNum,
                                        // so only real IDs reach strDriverNumber.
                                        if (bExists == false && strDrivNum[l] != null)
                                        {
                                            strDriverNumber[iDriverWindow] = strDrivNum[l];
                                            iDriverWindow++;
                                        }
                                    }
                                }
                                else
                                {
                                    Logger.GetInstance().Log("New Driver List not filled", "m_cmdGenerateCSV_Click", "UICDriverListReport.cs");
                                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }

                                // If iDriverWindow is 0, no remaining driver needs a new analysis
                                // and the else branch writes the CSV at once. Otherwise parameters
                                // are stored and the HL service and timer are started instead.
                                if (iDriverWindow != 0)
                                {
                                    // HLServiceRunning decides whether the analysis may proceed at
                                    // all; when it returns false the handler ends here, before any
                                    // parameters are written.
                                    if (!HLServiceRunning())
                                        return;
                                    // strDrvLst is joined the same way as drNumber.
                                    // strDriverNumber is packed from index 0, so checking the next
                                    // slot for null is enough to avoid a trailing comma.
                                    for (int j1 = 0; j1 < strDriverNumber.Length; j1++)
                                    {
                                        if (strDriverNumber[j1] != null)
                                        {
                                            strDrvLst = strDrvLst + strDriverNumber[j1];

                                            if (j1 != strDriverNumber.Length - 1 && strDriverNumber[j1 + 1] != null)
                                            {
                                                strDrvLst = strDrvLst + ",";
                                            }
                                        }
                                    }
                                    // These four settings select iReqParams below. A setting that
                                    // comes back null throws on ToString and ends in the outer
                                    // catch.
                                    String strSchedule = Globals.GetInstance().Settings["CouncilRegulation"].ToString();
                                    String strChkWTD = Globals.GetInstance().Settings["ChkWTD"].ToString();
                                    String strCheckDriverPlanner = Globals.GetInstance().Settings["CheckDriverPlanner"].ToString();
                                    String strOutOfScopeFerryOps = Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();
                                    // The branches are tested in order and the first match wins.
                                    // ChkWTD is compared case-insensitively, while the other
                                    // settings must equal "0", "1" or "2" exactly. Example: ChkWTD
                                    // "true", CouncilRegulation "1", CheckDriverPlanner "1" and
                                    // OutofScopeFerryOperations "0" fail the first three tests and
                                    // take the fourth, giving 12.
                                    short iReqParams = 0;
                                    // With CouncilRegulation "0", only ChkWTD is consulted; the
                                    // planner and ferry settings are ignored. A ChkWTD value that
                                    // is neither TRUE nor FALSE leaves iReqParams at 0.
                                    if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("0"))
                                    {
                                        iReqParams = 5;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && strSchedule.Equals("0"))
                                    {
                                        iReqParams = 1;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 28;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 12;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 20;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 24;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 8;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 16;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 4;
                                    }
                                    else if (strSchedule.Equals("1"))
                                    {
                                        // With CouncilRegulation "1" and none of the other options
                                        // set, the value stays 0. Any CouncilRegulation value
                                        // other than "0", "1" or "2" also leaves it at 0.
                                        iReqParams = 0;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 156;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 140;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 148;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 152;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 136;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 144;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 132;
                                    }
                                    else if (strSchedule.Equals("2"))
                                    {
                                        iReqParams = 128;
                                    }
                                    // Both settings go through Convert.ToInt32 on their string
                                    // form, so a non-numeric value throws FormatException and ends
                                    // in the outer catch.
                                    int iDblMng = Convert.ToInt32(Globals.GetInstance().Settings["DoubleManning"].ToString());
                                    int iExtWR = Convert.ToInt32(Globals.GetInstance().Settings["ExtendedWeeklyRest"].ToString());
                                    // The relief-driver argument is always passed as 0 from this
                                    // handler.
                                    int iReliefDriver = 0;

                                    DataSet dsInsAnalParam = new DataSet();
                                    // InsertAdminParam stores one parameter set for the account,
                                    // range and joined list strDrvLst. Only a return of 0 leads on
                                    // to the per-driver rows and the service start; any other
                                    // value logs and shows the error box.
                                    int iInsAnalParam = new BOReports().InsertAdminParam(sAccId, startDate, endDate, iReqParams, iDblMng, iExtWR, strDrvLst, iReliefDriver, ref dsInsAnalParam);
                                    if (iInsAnalParam == 0)
                                    {
                                        // The progress bar maximum is the full array length, which
                                        // also counts the empty tail slots of strDriverNumber.
                                        m_pBar.Maximum = strDriverNumber.Length;
                                        for (int k = 0; k < strDriverNumber.Length; k++)
                                        {
                                            if (strDriverNumber[k] != null)
                                            {
                                                // CheckDriverInTable decides per driver: 0 updates
                                                // the existing parameter row with the new range and
                                                // iReqParams, 1 inserts a new one, and any other
                                                // value only logs. A failure for one driver is
                                                // caught and logged, so the loop still handles the
                                                // rest.
                                                int iCheckDriverInTable = new BOReports().CheckDriverInTable(strDriverNumber[k]);
                                                if (iCheckDriverInTable == 0)
                                                {
                                                    try
                                                    {
                                                        int iUpdateDriverInTable = new BOReports().UpdateInfParam(strDriverNumber[k], startDate, endDate, iReqParams);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Logger.GetInstance().Log(ex.Message, "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                                    }
                                                }
                                                else if (iCheckDriverInTable == 1)
                                                {
                                                    try
                                                    {
                                                        int iInsertDriverInTable = new BOReports().InsertInfParam(strDriverNumber[k], startDate, endDate, iReqParams);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Logger.GetInstance().Log(ex.Message, "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                                    }
                                                }
                                                else
                                                {
                                                    Logger.GetInstance().Log("Error in SQL select statement", "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                                }
                                            }
                                        }
                                        BOReports objBOReports = new BOReports();
                                        try
                                        {
                                            // The service status is read again just before use.
                                            // StartHLService is called whenever the status is
                                            // anything other than 1, so a status read before the
                                            // parameter writes cannot cause a duplicate start
                                            // request.
                                            inthlstatus = new BOReports().GetHLServiceStatus();
                                            if (inthlstatus != 1)
                                            {
                                                objBOReports.StartHLService();
                                            }
                                            // No file is written on this path: bRunAgain is set,
                                            // the progress bar is shown and Start_Timer is called,
                                            // so the form's timer code drives the rest of the run.
                                            bRunAgain = true;
                                            m_pBar.Show();
                                            bHours = true;
                                            Start_Timer();
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure while starting the service or the timer is
                                            // only logged; the user gets no message from this
                                            // block.
                                            Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                            bHours = false;
                                        }
                                        finally
                                        {
                                            bHours = false;
                                        }
                                    }
                                    else
                                    {
                                        Logger.GetInstance().Log("Error:", "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                        MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                }
                                else
                                {
                                    // Direct path: every remaining driver already has a covering
                                    // analysis, so the CSV is written immediately. The full
                                    // selected ID list is passed, including drivers excluded by
                                    // the evaluation check, along with the individual-option flag.
                                    bRunAgain = true;
                                    UIDriverReportsModule driverreport = new UIDriverReportsModule();
                                    driverreport.DrvFaultInfringementCSV(startDate, endDate, strDriverIdNumber, strName, bSelectInd);
                                    m_pBar.Hide();
                                }
                            }
                            else
                            {
                                // This runs when CheckDrvHours returns nonzero; the event is only
                                // logged and no file or analysis is produced.
                                Logger.GetInstance().Log("HLAW engine running for the company", "m_cmdGenerateCSV_Click", "UICDriverListReport.cs");
                            }
                        }
                        else
                        {
                            // An empty selection only shows the selection message.
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverActivityProtocol", Globals.GetInstance().Culture)) || strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverActivityHistoricalProtocol", Globals.GetInstance().Culture)))
                    {
                        // The activity protocol and the historical activity protocol share one
                        // writer; strDrvRptType is passed through so the writer receives which of
                        // the two was chosen. The date format combo text is passed as well.
                        string dateformat = m_cboDateFormat.Text.ToString();
                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();
                            driverreport.DriverActivityProtocolCSV(startDate, endDate, dateformat, strDrvRptType, strDriverIdNumber, strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverActivitySummary", Globals.GetInstance().Culture)))
                    {
                        // The activity summary passes the date-format combo text along with the
                        // range, the selected IDs and the export folder.
                        string dateformat = m_cboDateFormat.Text.ToString();

                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();
                            driverreport.DriverActivitySummaryCSV(startDate, endDate, dateformat, strDriverIdNumber, strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverActivitySpecialPeriodProtocol", Globals.GetInstance().Culture))
                        || strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DailyDriverActivitySpecialPeriodSummary", Globals.GetInstance().Culture)))
                    {
                        // Both special-period report types use the same summary writer with
                        // identical arguments, so the writer is not told which of the two was
                        // chosen.
                        string dateformat = m_cboDateFormat.Text.ToString();

                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();
                            driverreport.DriverActivitySpecialPeriodSummaryCSV(startDate, endDate, dateformat, strDriverIdNumber, strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Globals.GetInstance().Culture)))
                    {
                        string dateformat = m_cboDateFormat.Text.ToString();
                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();
                            // The event and fault protocol also receives m_strType, the site ID
                            // and whether the individual option is checked.
                            driverreport.DriverEvntFaultsCSV(startDate, endDate, dateformat, strDriverIdNumber, m_strType, m_iSiteID, strName, m_optIndividual.Checked);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverTachographChartSummaryReport", Globals.GetInstance().Culture)))
                    {
                        string dateformat = m_cboDateFormat.Text.ToString();

                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();
                            // The tachograph chart summary writer receives the range, the date
                            // format, the selected IDs and the export folder.
                            driverreport.DriverTachoChartSummaryCSV(startDate, endDate, dateformat, strDriverIdNumber, strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverInfringementReport", Globals.GetInstance().Culture)))
                    {
                        // Driver Infringement Report follows the same steps as the fault
                        // infringement graph above. It adds a limit on running HL threads and a
                        // refusal when a selected driver is already part of an analysis, and it
                        // writes through DrvInfringementCSV.
                        if (strDriverIdNumber.Length > 0)
                        {
                            int i = 0;
                            String dr = null, drNumber = null;
                            int iDriverWindow = 0;
                            // Same comma join as before: IDs "A", "B" give "A,B".
                            for (i = 0; i < strDriverIdNumber.Length; i++)
                            {
                                dr = dr + strDriverIdNumber[i];
                                if (i != (strDriverIdNumber.Length - 1))
                                {
                                    dr = dr + ",";
                                }

                            }

                            // In this branch this first status read is the one used later to
                            // decide whether StartHLService is called; it is not read again.
                            int inthlstatus = new BOReports().GetHLServiceStatus();
                            string sAccId = Globals.AccountId;

                            strDrivNum = new string[strDriverIdNumber.Length];
                            DataSet CheckDrvHoursExist = new DataSet();
                            int iReturn1 = new BOReports().CheckDrvHours(ref CheckDrvHoursExist);
                            if (iReturn1 == 0)
                            {
                                bRunAgain = false;
                                iReportClick = 2;
                                strDrvLst = null;
                                DataSet dsCheckEvalStatus = new DataSet();
                                strDriverNumber = new String[strDrivNum.Length];
                                int j = 0;
                                bool bEvalExists = true;
                                String sEvalMessage = null;
                                StringBuilder sEvalDrvList = new StringBuilder(sEvalMessage);
                                // Drivers returned in KT_DRIVER are listed in the message and left
                                // out of strDrivNum, exactly as in the graph branch; a nonzero
                                // result aborts with an error box.
                                int iCEvalStatus = new BOReports().CheckEvaluationStatus(dr, ref dsCheckEvalStatus);
                                if (iCEvalStatus == 0)
                                {
                                    for (int k = 0; k < strDriverIdNumber.Length; k++)
                                    {
                                        bEvalExists = true;
                                        for (int n = 0; n < dsCheckEvalStatus.Tables["KT_DRIVER"].Rows.Count; n++)
                                        {
                                            if (dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[n]["KF_DRV_CODE"].ToString() == strDriverIdNumber[k])
                                            {
                                                sEvalDrvList.Append("\r\n" + dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[n]["KF_SUR_NM"] + ", " + dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[n]["KF_FOR_NM"]);
                                                bEvalExists = false;
                                                break;
                                            }
                                            else
                                            {
                                                bEvalExists = true;
                                            }
                                        }
                                        if (bEvalExists == true)
                                        {
                                            strDrivNum[j] = strDriverIdNumber[k];
                                            j++;
                                        }
                                    }
                                    if (sEvalDrvList.ToString() != "")
                                    {
                                        sEvalMessage = sEvalDrvList.ToString();
                                        String sPleaseNote = ResourceHandler.GetValue("Driver.Evaluation", Globals.GetInstance().Culture);
                                        MessageBox.Show(sPleaseNote + sEvalMessage, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    Logger.GetInstance().Log("Error: ", "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }

                                // The tail of strDrivNum holds only nulls, so the next-slot test
                                // keeps the joined drNumber free of a trailing comma.
                                for (i = 0; i < strDrivNum.Length; i++)
                                {
                                    if (strDrivNum[i] != null)
                                    {
                                        drNumber = drNumber + strDrivNum[i];

                                        if (i != strDrivNum.Length - 1 && strDrivNum[i + 1] != null)
                                        {
                                            drNumber = drNumber + ",";
                                        }
                                    }
                                }

                                DataSet dsNewDriverList = new DataSet();
                                int iNewDriverList = new BOReports().NewDriverList(ref dsNewDriverList, drNumber);
                                if (iNewDriverList == 0)
                                {
                                    // A driver is kept for new analysis unless a stored row has
                                    // KF_DT_MDF "0" and a range enclosing startDate to endDate;
                                    // iDriverWindow counts the kept drivers.
                                    for (int l = 0; l < strDrivNum.Length; l++)
                                    {
                                        bool bExists = false;
                                        for (int m = 0; m < dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows.Count; m++)
                                        {
                                            if (dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_DRV_CODE"].ToString() == strDrivNum[l])
                                            {
                                                if (dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_DT_MDF"].ToString() == "0" && Convert.ToDateTime(dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_RP_ST_DT"].ToString()) <= Convert.ToDateTime(startDate) && Convert.ToDateTime(dsNewDriverList.Tables["KT_INF_ANL_PARAM"].Rows[m]["KF_RP_FN_DT"].ToString()) >= Convert.ToDateTime(endDate))
                                                {
                                                    bExists = true;
                                                }
                                            }
                                        }
                                        if (bExists == false && strDrivNum[l] != null)
                                        {
                                            strDriverNumber[iDriverWindow] = strDrivNum[l];
                                            iDriverWindow++;
                                        }
                                    }
                                }
                                else
                                {
                                    Logger.GetInstance().Log("New Driver List not filled", "m_cmdGenerateCSV_Click", "UICDriverListReport.cs");
                                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }

                                if (iDriverWindow != 0)
                                {
                                    // HLServiceRunning returning false ends the handler before the
                                    // thread check or any parameter write.
                                    if (!HLServiceRunning())
                                        return;
                                    for (int j1 = 0; j1 < strDriverNumber.Length; j1++)
                                    {
                                        if (strDriverNumber[j1] != null)
                                        {
                                            strDrvLst = strDrvLst + strDriverNumber[j1];

                                            if (j1 != strDriverNumber.Length - 1 && strDriverNumber[j1 + 1] != null)
                                            {
                                                strDrvLst = strDrvLst + ",";
                                            }
                                        }
                                    }
                                    // CurrentThreadCount fills iThreadCount by reference. When it
                                    // has reached Globals.MaxHLawThreads, the user is told and
                                    // nothing is written. For example, with a maximum of 3 and 3
                                    // threads counted, the run is refused.
                                    DataTable dtHLAnalysisDriver = new DataTable();
                                    int iThreadCount = 0;
                                    CurrentThreadCount(ref iThreadCount);
                                    if (iThreadCount >= Globals.GetInstance().MaxHLawThreads)
                                    {
                                        MessageBox.Show(ResourceHandler.GetValue("HLAW.MaxHLThreads", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }

                                    // The overlap check runs only when GetHLAnalysisDrivers
                                    // returns 0; otherwise it is skipped and processing continues.
                                    if (boReports.GetHLAnalysisDrivers(ref dtHLAnalysisDriver) == 0)
                                    {
                                        foreach (DataRow drHLAnalYSISPARAMCODE in dtHLAnalysisDriver.Rows)
                                        {
                                            // Column 0 holds a comma-separated driver list, and
                                            // null cells are skipped. Wrapping both sides in
                                            // commas makes only whole IDs match. For a cell
                                            // "12,345", the ID "34" searches ",34," in ",12,345,"
                                            // and is not found, while "345 " is trimmed to ",345,"
                                            // and found.
                                            if (!drHLAnalYSISPARAMCODE.IsNull(0))
                                            {
                                                // This loop checks every selected ID, not only those
                                                // needing new analysis. One hit anywhere shows the
                                                // message and ends the handler before any parameters
                                                // are stored.
                                                for (int l = 0; l < strDriverIdNumber.Length; l++)
                                                {
                                                    string driver = "," + drHLAnalYSISPARAMCODE[0].ToString() + ",";
                                                    if (driver.IndexOf("," + strDriverIdNumber[l].Trim() + ",") != -1)
                                                    {
                                                        MessageBox.Show(ResourceHandler.GetValue("HLAW.DriverExist", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        return;
                                                    }
                                                }

                                            }
                                        }

                                    }
                                    String strSchedule = Globals.GetInstance().Settings["CouncilRegulation"].ToString();
                                    String strChkWTD = Globals.GetInstance().Settings["ChkWTD"].ToString();
                                    String strCheckDriverPlanner = Globals.GetInstance().Settings["CheckDriverPlanner"].ToString();
                                    String strOutOfScopeFerryOps = Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();
                                    // The same ordered chain as in the graph branch. For example,
                                    // ChkWTD "TRUE" with CouncilRegulation "0" yields 5 whatever
                                    // the other two settings hold.
                                    short iReqParams = 0;
                                    if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("0"))
                                    {
                                        iReqParams = 5;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && strSchedule.Equals("0"))
                                    {
                                        iReqParams = 1;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 28;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 12;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 20;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 24;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 8;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 16;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("1"))
                                    {
                                        iReqParams = 4;
                                    }
                                    else if (strSchedule.Equals("1"))
                                    {
                                        iReqParams = 0;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 156;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 140;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 148;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 152;
                                    }
                                    else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 136;
                                    }
                                    else if (strOutOfScopeFerryOps.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 144;
                                    }
                                    else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strSchedule.Equals("2"))
                                    {
                                        iReqParams = 132;
                                    }
                                    else if (strSchedule.Equals("2"))
                                    {
                                        iReqParams = 128;
                                    }
                                    int iDblMng = Convert.ToInt32(Globals.GetInstance().Settings["DoubleManning"].ToString());
                                    int iExtWR = Convert.ToInt32(Globals.GetInstance().Settings["ExtendedWeeklyRest"].ToString());
                                    int iReliefDriver = 0;

                                    DataSet dsInsAnalParam = new DataSet();
                                    // Only a return of 0 from InsertAdminParam leads to the
                                    // per-driver rows and the service start; anything else logs
                                    // and shows the error box.
                                    int iInsAnalParam = new BOReports().InsertAdminParam(sAccId, startDate, endDate, iReqParams, iDblMng, iExtWR, strDrvLst, iReliefDriver, ref dsInsAnalParam);
                                    if (iInsAnalParam == 0)
                                    {
                                        m_pBar.Maximum = strDriverNumber.Length;
                                        for (int k = 0; k < strDriverNumber.Length; k++)
                                        {
                                            if (strDriverNumber[k] != null)
                                            {
                                                // Per driver, 0 means update and 1 means insert.
                                                // Exceptions are caught per driver, so one failing
                                                // row does not stop the others.
                                                int iCheckDriverInTable = new BOReports().CheckDriverInTable(strDriverNumber[k]);
                                                if (iCheckDriverInTable == 0)
                                                {
                                                    try
                                                    {
                                                        int iUpdateDriverInTable = new BOReports().UpdateInfParam(strDriverNumber[k], startDate, endDate, iReqParams);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Logger.GetInstance().Log(ex.Message, "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                                    }
                                                }
                                                else if (iCheckDriverInTable == 1)
                                                {
                                                    try
                                                    {
                                                        int iInsertDriverInTable = new BOReports().InsertInfParam(strDriverNumber[k], startDate, endDate, iReqParams);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Logger.GetInstance().Log(ex.Message, "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                                    }
                                                }
                                                else
                                                {
                                                    Logger.GetInstance().Log("Error in SQL select statement", "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                                }
                                            }
                                        }
                                        BOReports objBOReports = new BOReports();

                                        try
                                        {
                                            // Unlike the graph branch, the decision to call
                                            // StartHLService uses the status read at the start of
                                            // this branch, before the parameter writes.
                                            if (inthlstatus != 1)
                                            {
                                                objBOReports.StartHLService();
                                            }
                                            // As in the graph branch, no file is written here; the
                                            // timer started by Start_Timer continues the run, with
                                            // bRunAgain and strDrvLst holding its inputs.
                                            bRunAgain = true;
                                            m_pBar.Show();
                                            bHours = true;
                                            Start_Timer();
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                            bHours = false;
                                        }
                                        finally
                                        {
                                            bHours = false;
                                        }
                                    }
                                    else
                                    {
                                        Logger.GetInstance().Log("Error:", "m_cmdGenerateCSV_Click", "UICDriverListReport");
                                        MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                }
                                else
                                {
                                    // All remaining drivers already have a covering analysis, so
                                    // the infringement CSV is written at once for the whole
                                    // selected ID list.
                                    bRunAgain = true;
                                    UIDriverReportsModule driverreport = new UIDriverReportsModule();
                                    driverreport.DrvInfringementCSV(startDate, endDate, strDriverIdNumber, strName, bSelectInd);
                                    m_pBar.Hide();
                                }
                            }
                            else
                            {
                                // A nonzero CheckDrvHours result is only logged, and the user sees
                                // no message.
                                Logger.GetInstance().Log("HLAW engine running for the company", "m_cmdGenerateCSV_Click", "UICDriverListReport.cs");
                            }
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverMissingChartReport", Globals.GetInstance().Culture)))
                    {
                        string dateformat = m_cboDateFormat.Text.ToString();
                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();
                            // The missing chart writer gets the site ID as a string plus
                            // m_strType, but no date format.
                            driverreport.DriverMissingChartRptCSV(startDate, endDate, strDriverIdNumber, m_strType, m_iSiteID.ToString(), strName);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    else if (strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Globals.GetInstance().Culture)))
                    {
                        string dateformat = m_cboDateFormat.Text.ToString();
                        if (strDriverIdNumber.Length > 0)
                        {
                            UIDriverReportsModule driverreport = new UIDriverReportsModule();

                            // The detailed speed protocol, like the event and fault protocol,
                            // receives the individual-option flag together with the site ID as a
                            // string.
                            driverreport.DriverSpeedProtocolCSV(startDate, endDate, strDriverIdNumber, m_strType, m_iSiteID.ToString(), strName, m_optIndividual.Checked);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                }
                catch (Exception err)
                {
                    // Any exception not handled inside a branch is logged with its message and
                    // shown as the generic report error, so the form stays open.
                    Logger.GetInstance().Log("Error: " + err.Message, "m_cmdGenerateCSV_Click", "UICDriverListReport");
                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The print button is re-enabled and the cursor reset on every exit from the
                    // try block, including the early returns inside the analysis branches.
                    m_cmdPrint.Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                // Without a site or group code nothing is read from the form; only this
                // information message is shown.
                MessageBox.Show(ResourceHandler.GetValue("DriverReport.SelectSiteGroup", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
