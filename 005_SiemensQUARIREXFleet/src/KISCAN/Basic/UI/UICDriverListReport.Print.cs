/*
 * Handles the Print button of the driver report form: it checks that a site or group is chosen,
 * copies the form's control values into fields, and works out the report period from either an
 * evaluation month or two individual dates. It then compares the selected report type text with
 * localized resource names and opens the matching report object in the application's content
 * panel. For the infringement, letter and fault-infringement-graph types, the checked drivers are
 * first filtered through an evaluation check and a check of stored analysis periods. Analysis
 * parameters are then written for the remaining drivers, the analysis service is started if
 * needed, and a timer is started to follow the run. Every exception inside the handler is logged
 * and shown to the user as one generic error, and the Print button and cursor are always restored
 * at the end.
 */
#region usings

using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UICDriverListReport.
	/// </summary>
	public partial class UICDriverListReport : System.Windows.Forms.Form
	{

        /// <summary>
        /// Does its work only when m_siteCode is non-null; otherwise it shows the select-site
        /// message. Any exception in the try block is logged and shown as a report error. The
        /// finally block re-enables m_cmdPrint and restores the default cursor on every exit,
        /// including the early returns further down.
        /// </summary>
        private void m_cmdPrint_Click(object sender, System.EventArgs e)
        {
            if (m_siteCode != null)
            {
                //Ref V2.4.4:Use Cursor.Current=Cursors.WaitCursor
                try
                {
                    // Called before the wait cursor is set and before any control value is copied
                    // into the fields below.
                    GetSelectedDrivers();

                    Cursor.Current = Cursors.WaitCursor;
                    // The timer and progress bar are switched off before a report is chosen. Of
                    // the paths below, only the hours-of-law analysis path shows the bar again and
                    // calls Start_Timer; some of the other paths hide it again.
                    timer1.Enabled = false;
                    m_pBar.Visible = false;
                    // Localized display names of the report types. The combo box text is compared
                    // with these strings, so which branch runs depends on the resource text for
                    // the current culture, not on a fixed key.
                    string strReportType_DailyProt;
                    string strReportType_Driver;
                    string strReportType_Historical;
                    string strReportType_Summary;
                    string strReportType_EventFault;
                    string strReportType_DetailSpeed;
                    string strReportType_Infringement;
                    string strReportType_Letter;
                    string strReportType_FaultInfrgmnt;
                    string strReportType_DriverAttestation;

                    strReportType_DailyProt = ResourceHandler.GetValue("DriverReport.DailyDriverActivityProtocol", Globals.GetInstance().Culture);
                    strReportType_Driver = ResourceHandler.GetValue("DriverReport.DriverActivityProtocol", Globals.GetInstance().Culture);
                    strReportType_Historical = ResourceHandler.GetValue("DriverReport.DriverActivityHistoricalProtocol", Globals.GetInstance().Culture);
                    strReportType_Summary = ResourceHandler.GetValue("DriverReport.DriverActivitySummary", Globals.GetInstance().Culture);
                    strReportType_EventFault = ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Globals.GetInstance().Culture);
                    strReportType_DetailSpeed = ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Globals.GetInstance().Culture);
                    strReportType_Infringement = ResourceHandler.GetValue("DriverReport.DriverInfringementReport", Globals.GetInstance().Culture);
                    strReportType_Letter = ResourceHandler.GetValue("DriverReport.DriverLetterReport", Globals.GetInstance().Culture);
                    strReportType_FaultInfrgmnt = ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph", Globals.GetInstance().Culture);
                    strReportType_DriverAttestation = ResourceHandler.GetValue("DriverReport.DriverAttestation", Globals.GetInstance().Culture);
                    // Snapshot of the current control values. Several fields get the same text,
                    // for example m_strDateFrom and m_Start both come from m_txtStartDate, and
                    // m_strStartDate and m_From both come from m_txtFromDate.
                    m_strSiteName = m_cboSite.Text;
                    m_strTypeOfReport = m_cboDriverReportType.Text;
                    m_strDateFrom = m_txtStartDate.Text;
                    m_strDateTo = m_txtEndDate.Text;
                    m_bEval = m_optEvaluationMonth.Checked;
                    m_bInd = m_optIndividualDate.Checked;
                    // m_strStartDate and m_strEndDate start as the individual-date text and are
                    // replaced below when an evaluation month is chosen.
                    m_strStartDate = m_txtFromDate.Text; //For Hours of law
                    m_strEndDate = m_txtToDate.Text;    //For Hours of law
                    m_From = m_txtFromDate.Text;    //For Hours of law
                    m_to = m_txtToDate.Text;    //For Hours of law
                    m_Start = m_txtStartDate.Text;  //For Hours of law
                    m_End = m_txtEndDate.Text;  //For Hours of law
                    m_bAll = m_optAll.Checked;   //For Hours of law
                    m_strSite = m_cboSite.Text; //For Hours of law
                    m_bNone = m_optNone.Checked;    //For Hours of law
                    m_bIndCheck = m_optIndividual.Checked;  //For Hours of law
                    m_strEval = m_txtEvaluationMonth.Text;  //For Hours of law
                    m_strDateFormat = m_cboDateFormat.Text;
                    // In evaluation-month mode the period is derived from
                    // m_strEvaluationMonthDate, not from the m_txtEvaluationMonth text copied
                    // above. The start date becomes the 1st of that month and the end date becomes
                    // its last day.
                    if (m_optEvaluationMonth.Checked)
                    {
                        string strTemp = m_strEvaluationMonthDate;

                        DateTime dt = CommonFunctions.MonthYearToDate(strTemp);
                        int month = dt.Month;
                        int year = dt.Year;
                        // DaysInMonth gives the last day. Example: a February in a leap year gives
                        // 29, so the period runs from the 1st to the 29th.
                        int nDays = DateTime.DaysInMonth(year, month);
                        DateTime dtStartDate = new DateTime(year, month, 1);
                        DateTime dtEndDate = new DateTime(year, month, nDays);
                        m_strEndDate = CommonFunctions.DateToString(dtEndDate);
                        m_strStartDate = CommonFunctions.DateToString(dtStartDate);
                    }
                    else if (m_optIndividualDate.Checked)
                    {
                        // In individual-date mode the from/to text is also copied into startDate
                        // and endDate. m_strStartDate and m_strEndDate already hold the same text
                        // from above.
                        startDate = m_txtFromDate.Text;
                        endDate = m_txtToDate.Text;
                    }


                    // The driver list report needs no checked drivers, but both the start and end
                    // date boxes must be non-empty.
                    if (m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport", Globals.GetInstance().Culture)))
                    {
                        if (m_strDateFrom == "" || m_strDateTo == "")
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.DatePreview", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                            // Builds the report object and hands it the application window and the
                            // content panels, passed by reference, so that it can place itself in
                            // them.
                            UICDriverListCrystalReport objDriverListCrystal = new UICDriverListCrystalReport();
                            objDriverListCrystal.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation, ref this.m_PanelCountryIdentifier);
                        }

                    }
                    else if (m_strTypeOfReport.Equals(strReportType_DailyProt))
                    {
                        // For the daily protocol, the arrays are sized to the number of checked
                        // items. Each checked row supplies its name (sub-item 1), date (sub-item
                        // 2) and ID number (sub-item 3), in the order the checked indices are
                        // enumerated.
                        strDriverName = new string[m_lvwDriverList.CheckedItems.Count];
                        strDriverDate = new string[m_lvwDriverList.CheckedItems.Count];
                        strDriverChartCode = new string[m_lvwDriverList.CheckedItems.Count];
                        strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
                        int i = 0;
                        foreach (int index in m_lvwDriverList.CheckedIndices)
                        {
                            strDriverName[i] = m_lvwDriverList.Items[index].SubItems[1].Text;
                            strDriverDate[i] = m_lvwDriverList.Items[index].SubItems[2].Text;
                            strDriverIdNumber[i] = m_lvwDriverList.Items[index].SubItems[3].Text;
                            i++;
                        }
                        // A length of zero means no driver was checked, so the selection message
                        // is shown instead.
                        if (strDriverName.Length > 0)
                        {
                            UICDailyDriverActivityProtocol objDailyDriverActivityProtocol = new UICDailyDriverActivityProtocol();

                            // The static m_flag is read after the constructor has run. When it is
                            // false, the handler returns without a message; the finally block
                            // still restores the button and cursor.
                            if (UICDailyDriverActivityProtocol.m_flag)
                            {
                                objDailyDriverActivityProtocol.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }

                    else if (m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverGroupList", Globals.GetInstance().Culture)))
                    {
                        // The group list opens straight away, with no check of checked drivers or
                        // dates.
                        UICDriverListCrystalReport objDriverGroupList = new UICDriverListCrystalReport();
                        objDriverGroupList.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation, ref this.m_PanelCountryIdentifier);
                    }
                    else if (m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverAttestation", Globals.GetInstance().Culture)))
                    {
                        // Attestation uses only the ID numbers (sub-item 3) of the checked rows.
                        strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
                        int i = 0;
                        foreach (int index in m_lvwDriverList.CheckedIndices)
                        {
                            strDriverIdNumber[i] = m_lvwDriverList.Items[index].SubItems[3].Text;
                            i++;
                        }
                        if (strDriverIdNumber.Length > 0)
                        {
                            UICDriverListCrystalReport objDriverGroupList = new UICDriverListCrystalReport();
                            // The static m_iErr is read after the constructor; a non-zero value
                            // means the report is not attached, and no message is shown here.
                            if (UICDriverListCrystalReport.m_iErr == 0)
                                objDriverGroupList.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation, ref this.m_PanelCountryIdentifier);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    else if (m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.LinearActivityProtocol", Globals.GetInstance().Culture)))
                    {
                        // Same ID collection as above, passed to LAP together with the derived
                        // start and end dates.
                        strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
                        int i = 0;
                        foreach (int index in m_lvwDriverList.CheckedIndices)
                        {
                            strDriverIdNumber[i] = m_lvwDriverList.Items[index].SubItems[3].Text;
                            i++;
                        }
                        if (strDriverIdNumber.Length > 0)
                        {
                            int iRetVal = 0;

                            //For LinearActiovity Report the parameters should u send are:
                            //    From Date and To Date are in string format
                            //    DriversArray is the array will have you list of drivers selcected and it will have IDNumber
                            //    As in StoredProcedure in Linear you are having old and new format, u sent value "C" for new format.
                            //    also you need to send iRetVal of type variable in which you will be getting values No error(0), 
                            //        No Data(300) or else it has some DBerror or other errors.
                            LAP objLAP = new LAP(m_strStartDate, m_strEndDate, strDriverIdNumber, "C", ref iRetVal);
                            // iRetVal is filled through the ref parameter during construction: 0
                            // attaches the report, 300 shows the no-data notice, and any other
                            // value shows the general error.
                            if (iRetVal == 0)
                            {
                                objLAP.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation, ref this.m_PanelCountryIdentifier);
                            }
                            else if (iRetVal == 300)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(ResourceHandler.GetValue("DriverReport.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    else
                    {
                        // All remaining report types. drvCount counts the drivers that still need
                        // a new hours-of-law analysis once the filters below have run.
                        int drvCount = 0;
                        strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
                        int i = 0;
                        foreach (int index in m_lvwDriverList.CheckedIndices)
                        {
                            strDriverIdNumber[i] = m_lvwDriverList.Items[index].SubItems[3].Text;
                            i++;
                        }
                        if (strDriverIdNumber.Length > 0)
                        {
                            // Only these three types go through the analysis path; every other
                            // type in this branch opens directly.
                            if (m_strTypeOfReport.Equals(strReportType_FaultInfrgmnt) || m_strTypeOfReport.Equals(strReportType_Infringement) || m_strTypeOfReport.Equals(strReportType_Letter)) //Hours of law.
                            {
                                string strDriverCodes = null;
                                string strDriverList = null;

                                //Form the comma separated list of the drivers selected...
                                for (int i1 = 0; i1 < strDriverIdNumber.Length; i1++)
                                {
                                    strDriverCodes += strDriverIdNumber[i1];
                                    if (i1 != strDriverIdNumber.Length - 1)
                                    {
                                        strDriverCodes += ",";
                                    }
                                }

                                int iReturn = new BOReports().GetHLServiceStatus();
                                string strMgmtGrpCode = Globals.AccountId;
                                // strDrivNum has one slot per checked driver. The drivers that
                                // pass the evaluation check are packed into its front, and any
                                // unused slots at the end stay null.
                                strDrivNum = new string[strDriverIdNumber.Length];
                                DataSet ddsWtd = new DataSet();
                                // Only a return value of 0 continues. Any other value just writes
                                // a log entry (see the final else of this block), and no message
                                // is shown to the user.
                                int iCheckDrv = new BOReports().CheckDrvHours(ref  ddsWtd);
                                if (iCheckDrv == 0)
                                {
                                    // Resets the run state before a new request. strDrvLst is set
                                    // to null so that the += concatenation below starts from an
                                    // empty list.
                                    bRunAgain = false;
                                    strDrvLst = null;
                                    iReportClick = 1;
                                    DataSet ddsCheckEval = new DataSet();
                                    strDriverNumber = new string[strDrivNum.Length];
                                    int j = 0;
                                    bool bAdd = true;
                                    string strMessage = null;
                                    StringBuilder sbDrvNames = new StringBuilder(strMessage);
                                    // Drivers returned in KT_DRIVER are left out of the analysis,
                                    // and their names are collected for a warning. A failed check
                                    // logs, warns and returns before anything is written.
                                    int iCheckEval = new BOReports().CheckEvaluationStatus(strDriverCodes, ref ddsCheckEval);
                                    // If the evaluation check fails, the error is logged, the user
                                    // is told and no report is opened.
                                    if (iCheckEval == 0)
                                    {
                                        // Example: checked IDs A, B, C, and KT_DRIVER holds a row
                                        // for B. strDrivNum then becomes [A, C, null], and the
                                        // warning lists B as "Surname, Forename" on its own line.
                                        for (int iCount = 0; iCount < strDriverIdNumber.Length; iCount++)
                                        {
                                            bAdd = true;
                                            // bAdd is reset for each driver and stays true when
                                            // KT_DRIVER is empty or has no matching code. The
                                            // break stops at the first matching row.
                                            for (int jCount = 0; jCount < ddsCheckEval.Tables["KT_DRIVER"].Rows.Count; jCount++)
                                            {
                                                if (ddsCheckEval.Tables["KT_DRIVER"].Rows[jCount]["KF_DRV_CODE"].ToString() == strDriverIdNumber[iCount])
                                                {
                                                    sbDrvNames.Append("\r\n" + ddsCheckEval.Tables["KT_DRIVER"].Rows[jCount]["KF_SUR_NM"] + ", " + ddsCheckEval.Tables["KT_DRIVER"].Rows[jCount]["KF_FOR_NM"]);
                                                    bAdd = false;
                                                    break;
                                                }
                                                else
                                                    bAdd = true;
                                            }
                                            if (bAdd)
                                            {
                                                strDrivNum[j] = strDriverIdNumber[iCount];
                                                j = j + 1;
                                            }
                                        }
                                        // The warning only informs the user; processing goes on
                                        // with the drivers that remain.
                                        if (sbDrvNames.ToString() != "")
                                        {
                                            strMessage = sbDrvNames.ToString();
                                            string sMsg = ResourceHandler.GetValue("Driver.Evaluation", Globals.GetInstance().Culture); ;
                                            MessageBox.Show(sMsg + strMessage, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        }
                                    }
                                    else
                                    {
                                        Logger.GetInstance().Log("Error: ", "m_cmdPrint_Click", this.GetType().Name);
                                        MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }

                                    // Joins the non-null entries. A comma is added only when the
                                    // next slot is non-null. Because the non-null entries are
                                    // packed at the front, [A, C, null] gives "A,C". When every
                                    // slot is null, strDriverList stays null.
                                    for (int k1 = 0; k1 < strDrivNum.Length; k1++)
                                    {
                                        if (strDrivNum[k1] != null)
                                        {
                                            strDriverList += strDrivNum[k1];
                                            if (k1 != strDrivNum.Length - 1 && strDrivNum[k1 + 1] != null)
                                            {
                                                strDriverList += ",";
                                            }
                                        }
                                    }

                                    DataSet ddsDrivers = new DataSet();
                                    //Calling NewDriverList to eliminate drivers in KT_INF_ANL_PARAM
                                    int iRetVal = new BOReports().NewDriverList(ref ddsDrivers, strDriverList);
                                    if (iRetVal == 0)
                                    {
                                        // A driver is dropped (b_Update becomes true) when a row
                                        // with its code has KF_DT_MDF equal to "0" and its stored
                                        // period covers the requested one. Example: stored
                                        // 1st–31st and requested 5th–20th drops the driver; a
                                        // request that ends after the 31st keeps it. Drivers that
                                        // are kept are packed into strDriverNumber.
                                        for (int i1 = 0; i1 < strDrivNum.Length; i1++)
                                        {
                                            bool b_Update = false;

                                            for (int k = 0; k < ddsDrivers.Tables["KT_INF_ANL_PARAM"].Rows.Count; k++)
                                            {
                                                if (ddsDrivers.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_DRV_CODE"].ToString() == strDrivNum[i1])
                                                {

                                                    if (ddsDrivers.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_DT_MDF"].ToString() == "0")
                                                    {
                                                        // Convert.ToDateTime parses with the current
                                                        // culture. Text that cannot be parsed throws, and
                                                        // the outer catch then shows the report error.
                                                        if (Convert.ToDateTime(ddsDrivers.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_RP_ST_DT"].ToString()) <= Convert.ToDateTime(m_strStartDate))
                                                        {
                                                            if (Convert.ToDateTime(ddsDrivers.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_RP_FN_DT"].ToString()) >= Convert.ToDateTime(m_strEndDate))
                                                            {
                                                                b_Update = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (!b_Update && strDrivNum[i1] != null)
                                            {
                                                strDriverNumber[drvCount] = strDrivNum[i1];
                                                drvCount++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Logger.GetInstance().Log("New Driver List not filled", "m_cmdPrint_Click", "UICDriverListReport.cs");
                                        MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }
                                    // When no driver is left to analyze, the report opens directly
                                    // (see the else below) and no parameters are written.
                                    if (drvCount != 0)
                                    {
                                        // Same packed comma-join as above, this time producing
                                        // strDrvLst from the drivers that still need analysis;
                                        // strDrvLst is passed to InsertAdminParam.
                                        for (int i1 = 0; i1 < strDriverNumber.Length; i1++)
                                        {
                                            if (strDriverNumber[i1] != null)
                                            {
                                                strDrvLst += strDriverNumber[i1];
                                                if (i1 != strDriverNumber.Length - 1 && strDriverNumber[i1 + 1] != null)
                                                {
                                                    strDrvLst += ",";
                                                }
                                            }
                                        }

                                        // HLServiceRunning decides whether to go on; a false
                                        // result ends the handler here.
                                        if (!HLServiceRunning())
                                            return;
                                        DataTable dtDrivers = new DataTable();
                                        //** HLAW engine need not start always. When it is already running, no new call should be
                                        // made to HLAW engine.

                                        int i_ReturnValue = 0;

                                        // i_ReturnValue is filled by reference. At or above the
                                        // configured MaxHLawThreads, the user is told and no new
                                        // run is requested.
                                        CurrentThreadCount(ref i_ReturnValue);
                                        if (i_ReturnValue >= Globals.GetInstance().MaxHLawThreads)
                                        {
                                            MessageBox.Show(ResourceHandler.GetValue("HLAW.MaxHLThreads", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            return;
                                        }
                                        // Each row's first column holds a comma list of drivers.
                                        // Wrapping the list in commas makes the search match whole
                                        // codes only: for "12,345", the search ",34," fails and
                                        // ",345," succeeds. Every checked ID is tested, not just
                                        // the filtered ones, and one match aborts the run.
                                        if (boReports.GetHLAnalysisDrivers(ref dtDrivers) == 0)
                                        {
                                            foreach (DataRow drDriver in dtDrivers.Rows)
                                            {
                                                if (!drDriver.IsNull(0))
                                                {
                                                    for (int i1 = 0; i1 < strDriverIdNumber.Length; i1++)
                                                    {
                                                        string s1 = "," + drDriver[0].ToString() + ",";
                                                        if (s1.IndexOf("," + strDriverIdNumber[i1].Trim() + ",") != -1)
                                                        {
                                                            MessageBox.Show(ResourceHandler.GetValue("HLAW.DriverExist", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        //********Get params

                                        string strCouncilReglns = Globals.GetInstance().Settings["CouncilRegulation"].ToString(); //Council reglns of the corporate
                                        // Settings values are compared as text: "0", "1" or "2"
                                        // for the regulation, "TRUE"/"FALSE" for WTD (any case),
                                        // and "1" for planner and ferry.
                                        string strWTD = Globals.GetInstance().Settings["ChkWTD"].ToString(); //WTD of the corporate
                                        string strDriverPlanner = Globals.GetInstance().Settings["CheckDriverPlanner"].ToString(); //DriverPlanner of the corporate
                                        string strFerryOperations = Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString(); //FERRY operatons of the corporate
                                        // AnalysisLogic stays 0 when the regulation setting is not
                                        // "0", "1" or "2", or when WTD is neither "TRUE" nor
                                        // "FALSE".
                                        short AnalysisLogic = 0; //assigning 0 to analysis logic 

                                        string strSeriousind = Globals.GetInstance().Settings["SeriousnessInd"].ToString();
                                        string strArticleno = Globals.GetInstance().Settings["ArticleNo"].ToString();

                                        // Under this regulation the planner and ferry settings are
                                        // ignored: WTD false gives 1 and WTD true gives 5.
                                        if (strCouncilReglns.Equals("0"))   //For 561/2006 Regln
                                        {
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE")) AnalysisLogic = 1;   //WTD=false   Driver_Planner=false   and    ferry operations=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE")) AnalysisLogic = 1 + 4;    //WTD=true    Driver_Planner=false   and    ferry operations=false
                                        }
                                        // The assignments run in order, and a later match
                                        // overwrites an earlier one, so the most specific
                                        // combination wins. Example: WTD "true", planner "1",
                                        // ferry "0" is matched by 404 (4) and then 405 (12), and
                                        // 406 and 407 do not match, so the result is 12.
                                        if (strCouncilReglns.Equals("1"))   //For 3821/85 Regln
                                        {
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE")) AnalysisLogic = 0 + 0; //WTD=false   Planner=false  ferry=false   and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 8 + 0;   //WTD=false   Planner=true    ferry=false   and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 16 + 0;  //WTD=false   Planner=false   ferry=true    and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 24 + 0;    //WTD=false   Planner=true    ferry=true    and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE")) AnalysisLogic = 0 + 4;  //WTD=true    Planner=false   ferry=false and drivetime=true
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 8 + 4;    //WTD=true    Planner=true    ferry=false  and drivetime=true
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 16 + 4;    //WTD=true   Planner=false    ferry=true   and drivetime=true
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 24 + 4;  //WTD=true    Planner=true    ferry=true   and drivetime=true

                                        }
                                        // Same ordering as above, with 128 added. Example: WTD
                                        // "false", planner "1", ferry "1" ends at 128 + 24 = 152.
                                        if (strCouncilReglns.Equals("2"))   //For CR 3820 regln
                                        {
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE")) AnalysisLogic = 128 + 0;//WTD=false   Planner=false  ferry=false   and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 128 + 8;   //WTD=false   Planner=true    ferry=false   and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 128 + 16; //WTD=false   Planner=false    ferry=true    and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 128 + 24; //WTD=false   Planner=true    ferry=true    and drivetime=false
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE")) AnalysisLogic = 128 + 4;  //WTD=true    Planner=false   ferry=false and drivetime=true
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 128 + 8 + 4;    //WTD=true    Planner=true    ferry=false  and drivetime=true
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 128 + 16 + 4;    //WTD=true   Planner=false    ferry=true   and drivetime=true
                                            if (strWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE") && strDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1") && strFerryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1")) AnalysisLogic = 128 + 24 + 4;  //WTD=true    Planner=true    ferry=true   and drivetime=true
                                        }

                                        // Convert.ToInt32 throws on non-numeric settings text,
                                        // which the outer catch reports as a general error.
                                        int iDoubleManning = Convert.ToInt32(Globals.GetInstance().Settings["DoubleManning"].ToString());
                                        int iExtWeekRest = Convert.ToInt32(Globals.GetInstance().Settings["ExtendedWeeklyRest"].ToString());
                                        /****End Params retrieval**/

                                        int iSATDRestFlag = 0;
                                        DataSet ddsHrsLaw = new DataSet();

                                        // iDel starts at 0, so this branch runs. The same variable
                                        // later receives the result of InsertAdminParam.
                                        int iDel = 0;
                                        if (iDel == 0)
                                        {
                                            // The maximum counts every slot of strDriverNumber,
                                            // including null slots at the end.
                                            m_pBar.Maximum = strDriverNumber.Length;

                                            for (int i1 = 0; i1 < strDriverNumber.Length; i1++)
                                            {
                                                if (strDriverNumber[i1] != null)
                                                {
                                                    // A return value of 0 updates the driver's existing
                                                    // parameter row and 1 inserts a new one; any other
                                                    // value is only logged. A failure for one driver is
                                                    // logged and the loop moves on to the next.
                                                    int i2 = new BOReports().CheckDriverInTable(strDriverNumber[i1]);
                                                    if (i2 == 0)
                                                    {
                                                        try
                                                        {
                                                            int index = new BOReports().UpdateInfParam(strDriverNumber[i1], m_strStartDate, m_strEndDate, AnalysisLogic);
                                                        }
                                                        catch (Exception redUp)
                                                        {
													       	Logger.GetInstance().Log(redUp.Message, "m_cmdPrint_Click", this.GetType().Name);
                                                        }
                                                    }
                                                    else if (i2 == 1)
                                                    {
                                                        try
                                                        {
                                                            int index = new BOReports().InsertInfParam(strDriverNumber[i1], m_strStartDate, m_strEndDate, AnalysisLogic);
                                                        }
                                                        catch (Exception redIns)
                                                        {
                                                            Logger.GetInstance().Log(redIns.Message, "m_cmdPrint_Click", this.GetType().Name);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        Logger.GetInstance().Log("Error in SQL select statement", "m_cmdPrint_Click", this.GetType().Name);
                                                    }
                                                }
                                            }
                                            BOReports objBOReport = new BOReports();

                                            // Stores the run request: management group code,
                                            // period, AnalysisLogic, the double-manning and
                                            // extended-weekly-rest settings, the comma list
                                            // strDrvLst and a rest flag that is always 0. A
                                            // non-zero result aborts the run with an error.
                                            iDel = new BOReports().InsertAdminParam(strMgmtGrpCode, m_strStartDate, m_strEndDate, AnalysisLogic, iDoubleManning, iExtWeekRest, strDrvLst, iSATDRestFlag, ref ddsHrsLaw);
                                            if (iDel != 0)
                                            {
                                                Logger.GetInstance().Log("Error: Unable to Stote Data to start new HLawEngine Thead ", "m_cmdPrint_Click", this.GetType().Name);
                                                MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                                return;
                                            }
                                            //Ref V2.4.4 :ExceptionManagement & bHours = false in finally.

                                            try
                                            {
                                                // The service status is read again right before
                                                // starting. A value of 1 means the service is
                                                // already running, so no start call is made.
                                                iReturn = new BOReports().GetHLServiceStatus();
                                                if (iReturn != 1)//Start service only if its not running
                                                {
                                                    objBOReport.StartHLService();

                                                }
                                                // Marks the run as started and shows the progress
                                                // bar before Start_Timer. bHours is true only while
                                                // these calls run, because the finally block sets it
                                                // back to false on success and on failure alike.
                                                bRunAgain = true;
                                                m_pBar.Show();
                                                bHours = true;

                                                Start_Timer();
                                            }
                                            catch (Exception ex)
                                            {
                                               
                                                Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdPrint_Click", this.GetType().Name);
                                                bHours = false;
                                            }
                                            finally
                                            {
                                                bHours = false;
                                            }
                                        }
                                        else
                                        {
                                            Logger.GetInstance().Log("Error:", "m_cmdPrint_Click", this.GetType().Name);
                                            MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        }
                                    }
                                    else
                                    {
                                        // Reached when drvCount is 0. bRunAgain is set, the report
                                        // is attached if m_iErr is 0, and the progress bar is
                                        // hidden.
                                        bRunAgain = true;
                                        UICDriverListCrystalReport objDriverListCrystal = new UICDriverListCrystalReport();
                                        if (UICDriverListCrystalReport.m_iErr == 0)
                                        {
                                            objDriverListCrystal.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation, ref this.m_PanelCountryIdentifier);
                                        }
                                        m_pBar.Hide();
                                    }
                                }
                                else
                                {
                                    // Reached when CheckDrvHours returned non-zero; only a log
                                    // entry is written.
                                    Logger.GetInstance().Log("HLAW engine running for the company", "m_cmdPrint_Click", "UICDriverListReport.cs");
                                }
                            }
                            else
                            {
                                // Non-analysis report types open directly, gated by the static
                                // m_iErr after construction.
                                UICDriverListCrystalReport objDriverListCrystal = new UICDriverListCrystalReport();
                                if (UICDriverListCrystalReport.m_iErr == 0)
                                {
                                    objDriverListCrystal.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation, ref this.m_PanelCountryIdentifier);
                                }

                                m_pBar.Hide();
                            }
                        }
                        else
                        {

                            // Shown when no driver row is checked for a type that needs drivers.
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                catch (Exception crystalRead)
                {

                    // Covers parse, conversion and report-construction failures alike: the message
                    // is logged, and the user sees a single generic report error.
                    Logger.GetInstance().Log("Error: " + crystalRead.Message, "m_cmdPrint_Click", this.GetType().Name);   //log the error

                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    // Runs on every exit from the try, including the early returns, so the button
                    // is usable again and the wait cursor is cleared.
                    m_cmdPrint.Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
                //Ref V2.4.4:Use Cursor.Current=Cursors.Default
                Cursor.Current = Cursors.Default;

            }
            else
            {
                // Without a selected site or group, nothing is read or opened.
                MessageBox.Show(ResourceHandler.GetValue("DriverReport.SelectSiteGroup", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }//m_cmdPrint_Click
    }
}
