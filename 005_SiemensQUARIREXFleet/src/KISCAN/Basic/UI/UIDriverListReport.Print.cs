/*
 * Handles the Print button of the driver report screen. It reads the report type chosen in the
 * combo box, collects the checked drivers from the list view, copies the date and option controls
 * into form fields, and opens the matching report view in the application's content panels. Each
 * report type is found by comparing the combo text with a localized resource label, so the branch
 * taken depends on the current culture's text. The infringement graph, infringement report and
 * letter report types first filter the drivers through several BOReports checks, write analysis
 * parameters for drivers still needing analysis, and start a timer-driven background run. The
 * other types open their view directly after their input checks, and any exception in the handler
 * is logged and shown as a generic report error.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;
    using Siemens.QUARIREX.Fleet.KISCAN.Common;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

    /// <summary>
    /// This class displays the Driver list screen.
    /// </summary>
    public partial class UIDriverListReport : System.Windows.Forms.Form {

        /// <summary>
        /// This method executes when the Print button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_cmdPrint_Click(object sender, System.EventArgs e) {
            // hrs counts the drivers that still need a new analysis and is also the next free
            // index into strDriverNumber; it is set back to zero before each path that uses it.
            int hrs = 0;
            try {
                // GetSelectedDrivers is called before the wait cursor is shown and before any
                // branch reads the list view.
                GetSelectedDrivers();
                Cursor.Current = Cursors.WaitCursor;
                // The timer and progress bar of an earlier run are stopped and hidden, and
                // HtGlobal is cleared, before a new report starts; only the infringement path
                // turns the timer and progress bar on again, and only after its parameters are
                // written.
                timer1.Enabled = false;
                m_pBar.Visible = false;
                HtGlobal.Clear();
                m_strSiteName = m_cboSite.Text;

                string strPath = null;
                string strTypeOfReport = m_cboDriverReportType.Text;

                // These labels are fetched in the current culture and compared by exact,
                // case-sensitive equality with the combo box text, so the combo items must carry
                // the same resource values for a branch to match; a type that matches none of the
                // named branches falls into the final else.
                string strDriverListReport = ResourceHandler.GetValue("DriverReport.DriverActivityProtocol", Globals.GetInstance().Culture);
                string strDriverActivitySummary = ResourceHandler.GetValue("DriverReport.DriverActivitySummary", Globals.GetInstance().Culture);
                string strDriverEventAndFaultProtocol = ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Globals.GetInstance().Culture); // DriverReport Enhancement
                string strDriverDetailedSpeedProtocol = ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Globals.GetInstance().Culture);
                string strDriverInfringementReport = ResourceHandler.GetValue("DriverReport.DriverInfringementReport", Globals.GetInstance().Culture);
                string strDriverLetterReport = ResourceHandler.GetValue("DriverReport.DriverLetterReport", Globals.GetInstance().Culture);
                //added for natvigation between graph and pdf report
                string strDriverInfringementGraph = ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph", Globals.GetInstance().Culture);
                string strDriverAttestation = ResourceHandler.GetValue("DriverReport.DriverAttestation", Globals.GetInstance().Culture);
                
                // Driver list report: the Start and End text boxes must both be non-empty, while
                // the From and To boxes are copied but not checked.
                if (strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport", Globals.GetInstance().Culture))) {
                    m_strDateFrom = m_txtStartDate.Text;
                    m_strDateTo = m_txtEndDate.Text;

                    m_strStartDate = m_txtFromDate.Text;
                    m_strEndDate = m_txtToDate.Text;
                    // The whole set of control values is copied into fields before the report form
                    // is constructed; the same block is repeated in the other branches, so a new
                    // control value has to be added to every copy.
                    m_strTypeOfReport = m_cboDriverReportType.Text;
                    m_stFormat = m_cboDateFormat.Text;
                    m_bEval = m_optEvaluationMonth.Checked;
                    m_bInd = m_optIndividualDate.Checked;
                    m_From = m_txtFromDate.Text;
                    m_to = m_txtToDate.Text;
                    m_Start = m_txtStartDate.Text;
                    m_End = m_txtEndDate.Text;
                    m_bAll = m_optAll.Checked;
                    m_strSite = m_cboSite.Text;
                    m_bNone = m_optNone.Checked;
                    m_bIndCheck = m_optIndividual.Checked;
                    m_strEval = m_txtEvaluationMonth.Text;
                    m_strDateFormat = m_cboDateFormat.Text;

                    // An empty Start or End date only shows a message; otherwise the list report
                    // form is created and attached to the shared content, navigation and country
                    // panels, which are passed by ref.
                    if (m_strDateFrom == "" || m_strDateTo == "") {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.DatePreview", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    } else {
                        UIDriverListCrystalReport UIDriverListCrystalReport = new UIDriverListCrystalReport();

                        UIDriverListCrystalReport.AttachToContentPanel(
                            this.m_AppWindow,
                            ref this.m_PanelContent,
                            ref this.m_PanelContentNavigation,
                            ref this.m_PanelCountryIdentifier);
                    }
                } else if (strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverAttestation", Globals.GetInstance().Culture))) {
                    m_strTypeOfReport = m_cboDriverReportType.Text;
                    m_strStartDate = m_txtFromDate.Text;
                    m_strEndDate = m_txtToDate.Text;
                    // Attestation needs only driver ids, taken from sub-item 3 of each checked
                    // row. The array is sized by CheckedItems.Count and filled through
                    // CheckedIndices, which describe the same checked rows, so j1 ends at exactly
                    // the array length.
                    strDriverIdNumber = new string[this.m_lvwDriverList.CheckedItems.Count];
                    int j1 = 0;
                    foreach (int i1 in this.m_lvwDriverList.CheckedIndices) {
                        strDriverIdNumber[j1] = this.m_lvwDriverList.Items[i1].SubItems[3].Text;
                        j1++;
                    }

                    // With no driver checked the id array is empty, and the selection message is
                    // shown instead of a report.
                    if (strDriverIdNumber.Length > 0) {
                        // The new report instance exposes m_iErr, and the view is attached only
                        // when it is zero; otherwise AttachToContentPanel is not called and the
                        // panels keep their current content.
                        UIDriverListCrystalReport UIDriverListCrystalReport = new UIDriverListCrystalReport();

                        //Fix for PIMS_60755
                        if (UIDriverListCrystalReport.m_iErr == 0)
                            UIDriverListCrystalReport.AttachToContentPanel(
                            this.m_AppWindow,
                            ref this.m_PanelContent,
                            ref this.m_PanelContentNavigation,
                            ref this.m_PanelCountryIdentifier);
                    } else {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                } else if (strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DailyDriverActivityProtocol", Globals.GetInstance().Culture))) {
                    // Daily activity protocol: the evaluation-month option builds a whole-month
                    // range, while the individual-date option takes the From and To text exactly
                    // as typed.
                    if (m_optEvaluationMonth.Checked) {
                        string strEvaluationMonth = m_strEvaluationMonthDate;
                        // The m_strEvaluationMonthDate field, not the text box, is parsed by
                        // CommonFunctions.MonthYearToDate, and only its month and year are used.
                        // DaysInMonth gives the last day, so a 30-day month yields day 1 to day 30
                        // and a February in a leap year yields day 1 to day 29.
                        DateTime dt = CommonFunctions.MonthYearToDate(strEvaluationMonth);
                        int month = dt.Month;
                        int year = dt.Year;

                        //Get number of days in current month and year
                        int daysInMonth = System.DateTime.DaysInMonth(year, month);

                        DateTime dFirstDay = new DateTime(year, month, 1);

                        DateTime dLastDay = new DateTime(year, month, daysInMonth);

                        endDate = CommonFunctions.DateToString(dLastDay);
                        startDate = CommonFunctions.DateToString(dFirstDay);

                        // Name, date and id come from sub-items 1, 2 and 3 of each checked row;
                        // strDriverChartCode is allocated at the same size but is not filled here.
                        strDriverName = new String[this.m_lvwDriverList.CheckedItems.Count];
                        strDriverDate = new String[this.m_lvwDriverList.CheckedItems.Count];
                        strDriverChartCode = new String[this.m_lvwDriverList.CheckedItems.Count];

                        strDriverIdNumber = new String[this.m_lvwDriverList.CheckedItems.Count];
                        int j = 0;
                        foreach (int i in this.m_lvwDriverList.CheckedIndices) {
                            strDriverName[j] = this.m_lvwDriverList.Items[i].SubItems[1].Text;
                            strDriverDate[j] = this.m_lvwDriverList.Items[i].SubItems[2].Text;
                            strDriverIdNumber[j] = this.m_lvwDriverList.Items[i].SubItems[3].Text;
                            j++;
                        }

                        // The empty-selection check runs after the arrays are allocated, so with
                        // nothing checked they are left empty and the handler returns from inside
                        // the try block with the selection message.
                        if (m_lvwDriverList.CheckedIndices.Count == 0) {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        m_strTypeOfReport = m_cboDriverReportType.Text;
                        m_stFormat = m_cboDateFormat.Text;
                        m_bEval = m_optEvaluationMonth.Checked;
                        m_bInd = m_optIndividualDate.Checked;
                        m_From = m_txtFromDate.Text;
                        m_to = m_txtToDate.Text;
                        m_Start = m_txtStartDate.Text;
                        m_End = m_txtEndDate.Text;
                        m_bAll = m_optAll.Checked;
                        m_strSite = m_cboSite.Text;
                        m_bNone = m_optNone.Checked;
                        m_bIndCheck = m_optIndividual.Checked;
                        m_strEval = m_txtEvaluationMonth.Text;
                        m_strDateFormat = m_cboDateFormat.Text;

                        // The constructor runs first, and m_flag is then read through the class
                        // name, so a static flag decides the outcome rather than a member of the
                        // new instance; the view is attached only when the flag is true.
                        UIDailyDriverActivityProtocol oDailyDriverActivityProtocol = new UIDailyDriverActivityProtocol();

                        //Fix for PIMS_60755
                        if (UIDailyDriverActivityProtocol.m_flag) {
                            oDailyDriverActivityProtocol.AttachToContentPanel(
                            this.m_AppWindow,
                            ref this.m_PanelContent,
                            ref this.m_PanelContentNavigation,
                            ref this.m_PanelCountryIdentifier);
                        }
                    } else {
                        // In the individual-date path startDate and endDate hold the raw text box
                        // strings, not values formatted by CommonFunctions.DateToString as in the
                        // month path.
                        startDate = m_txtFromDate.Text;
                        endDate = m_txtToDate.Text;

                        strDriverName = new String[this.m_lvwDriverList.CheckedItems.Count];
                        strDriverDate = new String[this.m_lvwDriverList.CheckedItems.Count];
                        strDriverChartCode = new String[this.m_lvwDriverList.CheckedItems.Count];

                        strDriverIdNumber = new String[this.m_lvwDriverList.CheckedItems.Count];
                        int j = 0;
                        hrs = 0;
                        foreach (int i in this.m_lvwDriverList.CheckedIndices) {
                            strDriverName[j] = this.m_lvwDriverList.Items[i].SubItems[1].Text;
                            strDriverDate[j] = this.m_lvwDriverList.Items[i].SubItems[2].Text;
                            strDriverIdNumber[j] = this.m_lvwDriverList.Items[i].SubItems[3].Text;
                            j++;
                        }

                        if (m_lvwDriverList.CheckedIndices.Count == 0) {
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // This field copy is the same as in the month path; the two daily branches
                        // differ only in how startDate and endDate are set.
                        m_strTypeOfReport = m_cboDriverReportType.Text;
                        m_stFormat = m_cboDateFormat.Text;
                        m_bEval = m_optEvaluationMonth.Checked;
                        m_bInd = m_optIndividualDate.Checked;
                        m_From = m_txtFromDate.Text;
                        m_to = m_txtToDate.Text;
                        m_Start = m_txtStartDate.Text;
                        m_End = m_txtEndDate.Text;
                        m_bAll = m_optAll.Checked;
                        m_strSite = m_cboSite.Text;
                        m_bNone = m_optNone.Checked;
                        m_bIndCheck = m_optIndividual.Checked;
                        m_strEval = m_txtEvaluationMonth.Text;
                        m_strDateFormat = m_cboDateFormat.Text;

                        UIDailyDriverActivityProtocol oDailyDriverActivityProtocol = new UIDailyDriverActivityProtocol();

                        //Fix for PIMS_60755
                        if (UIDailyDriverActivityProtocol.m_flag) {
                            oDailyDriverActivityProtocol.AttachToContentPanel(
                            this.m_AppWindow,
                            ref this.m_PanelContent,
                            ref this.m_PanelContentNavigation,
                            ref this.m_PanelCountryIdentifier);
                        }
                    }
                } else if (strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.LinearActivityProtocol", Globals.GetInstance().Culture))) {
                    // Linear activity protocol copies the same control values and collects ids
                    // from sub-item 3, then builds LAP from the From and To strings, not from a
                    // month range.
                    m_strTypeOfReport = m_cboDriverReportType.Text;
                    m_strDateFrom = m_txtStartDate.Text;
                    m_strDateTo = m_txtEndDate.Text;
                    m_strStartDate = m_txtFromDate.Text;
                    m_strEndDate = m_txtToDate.Text;
                    m_bEval = m_optEvaluationMonth.Checked;
                    m_bInd = m_optIndividualDate.Checked;
                    m_From = m_txtFromDate.Text;
                    m_to = m_txtToDate.Text;
                    m_Start = m_txtStartDate.Text;
                    m_End = m_txtEndDate.Text;
                    m_bAll = m_optAll.Checked;
                    m_strSite = m_cboSite.Text;
                    m_bNone = m_optNone.Checked;
                    m_bIndCheck = m_optIndividual.Checked;
                    m_strEval = m_txtEvaluationMonth.Text;
                    m_strDateFormat = m_cboDateFormat.Text;
                    strDriverIdNumber = new string[this.m_lvwDriverList.CheckedItems.Count];
                    int j1 = 0;
                    foreach (int i1 in this.m_lvwDriverList.CheckedIndices) {
                        strDriverIdNumber[j1] = this.m_lvwDriverList.Items[i1].SubItems[3].Text;
                        j1++;
                    }
                    if (strDriverIdNumber.Length > 0) {
                        int errCode = 0;
                        //Fix for PIMS_53694
                        LAP oLap = new LAP(m_strStartDate, m_strEndDate, strDriverIdNumber, "B", ref errCode);
                        if (errCode == 0) {
                            oLap.AttachToContentPanel(
                            this.m_AppWindow,
                            ref this.m_PanelContent,
                            ref this.m_PanelContentNavigation,
                            ref this.m_PanelCountryIdentifier);
                        }
                        else if (errCode == 300) {
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else {
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    } else {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                } else {
                    // Every remaining report type uses this path: ids from sub-item 3 first, then
                    // the control copy, then an optional month range.
                    strDriverIdNumber = new string[this.m_lvwDriverList.CheckedItems.Count];
                    int j1 = 0;
                    foreach (int i1 in this.m_lvwDriverList.CheckedIndices) {
                        strDriverIdNumber[j1] = this.m_lvwDriverList.Items[i1].SubItems[3].Text;
                        j1++;
                    }

                    m_strTypeOfReport = m_cboDriverReportType.Text;
                    m_strDateFrom = m_txtStartDate.Text;
                    m_strDateTo = m_txtEndDate.Text;

                    m_strStartDate = m_txtFromDate.Text;
                    m_strEndDate = m_txtToDate.Text;
                    m_bEval = m_optEvaluationMonth.Checked;
                    m_bInd = m_optIndividualDate.Checked;
                    m_From = m_txtFromDate.Text;
                    m_to = m_txtToDate.Text;
                    m_Start = m_txtStartDate.Text;
                    m_End = m_txtEndDate.Text;
                    m_bAll = m_optAll.Checked;
                    m_strSite = m_cboSite.Text;
                    m_bNone = m_optNone.Checked;
                    m_bIndCheck = m_optIndividual.Checked;
                    m_strEval = m_txtEvaluationMonth.Text;
                    m_strDateFormat = m_cboDateFormat.Text;


                    DateTime datestart = default(DateTime);
                    DateTime dateend = default(DateTime);

                    // When the evaluation month is selected, the m_strStartDate and m_strEndDate
                    // values just set from From and To are overwritten with the first and last day
                    // of that month, so every later check and insert uses the month range.
                    if (m_optEvaluationMonth.Checked) {
                        String sMonth = m_strEvaluationMonthDate;
                        DateTime dt = CommonFunctions.MonthYearToDate(sMonth);
                        int month = dt.Month;
                        int year = dt.Year;

                        //Get number of days in current month and year
                        int daysInMonth = System.DateTime.DaysInMonth(year, month);

                        datestart = new DateTime(year, month, 1);

                        dateend = new DateTime(year, month, daysInMonth);

                        m_strStartDate = CommonFunctions.DateToString(datestart);
                        m_strEndDate = CommonFunctions.DateToString(dateend);
                    }
                    // Only the infringement graph, infringement report and letter report labels go
                    // through the analysis checks below; any other type opens the list report view
                    // directly in the else further down.
                    if (strDriverIdNumber.Length > 0) {
                        if (m_strTypeOfReport.Equals(strDriverInfringementGraph)
                            || m_strTypeOfReport.Equals(strDriverInfringementReport)
                            || m_strTypeOfReport.Equals(strDriverLetterReport)) {
                            hrs = 0;
                            string strDriverID = null;
                            string strDriverID1 = null;
                            // The ids are joined with commas and no trailing comma, so
                            // {"D1","D2","D3"} becomes "D1,D2,D3" and a single id gives "D1". The
                            // array is not empty here because of the Length check above.
                            for (int i = 0; i < strDriverIdNumber.Length; i++) {
                                strDriverID += strDriverIdNumber[i];
                                if (i != (strDriverIdNumber.Length - 1)) {
                                    strDriverID += ",";
                                }
                            }
                            // The service status is read now but used only after the parameters
                            // are written, where it decides whether StartHLService is called.
                            int iHLServiceFlag = new BOReports().GetHLServiceStatus();
                            string sCompanyIdentifier = Globals.AccountId;
                            // strDrivNum, and strDriverNumber below, are sized to the full
                            // selection but filled from index 0 upward, so any unused slots stay
                            // null at the end; the joining loops rely on that packing.
                            strDrivNum = new string[strDriverIdNumber.Length];
                            DataSet dsCheckDrvHours = new DataSet();
                            // CheckDrvHours must return 0 for the analysis path to run; any other
                            // value only writes a log entry in the matching else and shows nothing
                            // to the user.
                            int iDrvHours = new BOReports().CheckDrvHours(ref dsCheckDrvHours);
                            if (iDrvHours == 0) // if hlaw engine is running for the company
                            {
                                // bRunAgain, strDrvLst and iReportClick are reset before this run
                                // fills them again, and x counts the entries written to
                                // strDrivNum.
                                this.bRunAgain = false;
                                strDrvLst = null;
                                iReportClick = 1;
                                int x = 0;
                                DataSet dsCheckEvalStatus = new DataSet();

                                strDriverNumber = new string[strDrivNum.Length];
                                bool bDrvFlag2 = false;
                                bool checkFlag = false;
                                string strDrivLst = null;
                                // A StringBuilder built from a null string starts empty, so the
                                // later comparison with "" shows the message only when at least
                                // one name was appended.
                                StringBuilder driversWithoutEvalStatus = new StringBuilder(strDrivLst);
                                // CheckEvaluationStatus is called with the joined id list and
                                // fills KT_DRIVER. A selected driver whose KF_DRV_CODE appears in
                                // that table sets bDrvFlag2, and drivers not found are copied into
                                // strDrivNum in their original order.
                                int iCheckEvalStatus = new BOReports().CheckEvaluationStatus(strDriverID, ref dsCheckEvalStatus);
                                if (iCheckEvalStatus == 0) {
                                    for (int i = 0; i < strDriverIdNumber.Length; i++) {
                                        bDrvFlag2 = false;
                                        for (int k = 0; k < dsCheckEvalStatus.Tables["KT_DRIVER"].Rows.Count; k++) {
                                            if (dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[k]["KF_DRV_CODE"].ToString() == strDriverIdNumber[i]) {
                                                bDrvFlag2 = true;
                                            } else {
                                                // Names are appended only while checkFlag is false,
                                                // which is during the pass for the first selected
                                                // driver, once for each KT_DRIVER row whose code
                                                // differs from that driver.
                                                if (!checkFlag) {
                                                    driversWithoutEvalStatus.Append("\r\n" + dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[k]["KF_SUR_NM"] +
                                                            ", " + dsCheckEvalStatus.Tables["KT_DRIVER"].Rows[k]["KF_FOR_NM"]);
                                                }
                                            }
                                        }
                                        // checkFlag becomes true after the first outer pass and is
                                        // not cleared again in this loop, so later drivers add no
                                        // names to the message.
                                        if (i == 0) {
                                            checkFlag = true;
                                        }
                                        if (bDrvFlag2 == false) {
                                            strDrivNum[x] = strDriverIdNumber[i];
                                            x++;
                                        }
                                    }
                                    if (driversWithoutEvalStatus.ToString() != "") {
                                        strDrivLst = driversWithoutEvalStatus.ToString();
                                        String strDrivers = ResourceHandler.GetValue("Driver.Evaluation", Globals.GetInstance().Culture);
                                        MessageBox.Show(strDrivers + strDrivLst, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                } else {
                                    // A non-zero status from CheckEvaluationStatus is logged,
                                    // shows the generic report error and ends the handler before
                                    // any parameters are written.
                                    Logger.GetInstance().Log("Error: ", "m_cmdPrint_Click", "UIDriverListReport");
                                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }

                                // The non-null strDrivNum entries are joined. Because entries are
                                // packed at the front, a comma is added only when the next slot is
                                // also filled, so {"D2","D3",null} gives "D2,D3". If no driver was
                                // left, strDriverID1 stays null and is passed to NewDriverList as
                                // null.
                                for (int i = 0; i < strDrivNum.Length; i++) {
                                    if (strDrivNum[i] != null) {
                                        strDriverID1 += strDrivNum[i];
                                        if (i != (strDrivNum.Length - 1) && strDrivNum[i + 1] != null) {
                                            strDriverID1 += ",";
                                        }
                                    }
                                }
                                DataSet dsResult = new DataSet();
                                // NewDriverList fills KT_INF_ANL_PARAM for the listed drivers, and
                                // each remaining driver is then matched against those rows by
                                // KF_DRV_CODE; a non-zero return is logged, shows the report error
                                // and ends the handler.
                                int retCode = new BOReports().NewDriverList(ref dsResult, strDriverID1);
                                if (retCode == 0) {
                                    for (int i = 0; i < strDrivNum.Length; i++) {
                                        checkFlag = false;
                                        for (int k = 0; k < dsResult.Tables["KT_INF_ANL_PARAM"].Rows.Count; k++) {
                                            if (dsResult.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_DRV_CODE"].ToString() == strDrivNum[i]) {
                                                // A driver counts as already analysed when one of
                                                // its rows has KF_DT_MDF equal to "0" and a stored
                                                // range covering the request. For example, a stored
                                                // range from day 1 to day 31 of a month covers a
                                                // request for days 5 to 20 and the driver is
                                                // skipped, but a request running into the next month
                                                // is not covered. Dates are parsed with
                                                // Convert.ToDateTime in the current culture, and a
                                                // value that cannot be parsed throws into the outer
                                                // catch.
                                                if (dsResult.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_DT_MDF"].ToString() == "0" &&
                                                    (System.Convert.ToDateTime(dsResult.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_RP_ST_DT"].ToString()) <= System.Convert.ToDateTime(m_strStartDate))
                                                    && (System.Convert.ToDateTime(dsResult.Tables["KT_INF_ANL_PARAM"].Rows[k]["KF_RP_FN_DT"].ToString()) >= System.Convert.ToDateTime(m_strEndDate))) {
                                                    checkFlag = true;
                                                }
                                            }
                                        }
                                        // Each uncovered driver goes into strDriverNumber at index
                                        // hrs, so after the loop hrs holds the number of drivers
                                        // that need a new analysis.
                                        if (checkFlag == false && strDrivNum[i] != null) {
                                            strDriverNumber[hrs] = strDrivNum[i];
                                            hrs++;
                                        }
                                    }
                                } else {
                                    Logger.GetInstance().Log("New Driver List not filled", "m_cmdPrint_Click", "UIDriverListReport.cs");
                                    MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                                // When hrs is zero, every remaining driver already has a covering
                                // analysis and the else branch opens the report view directly;
                                // otherwise the uncovered ids are joined into strDrvLst using the
                                // same packed-array rule as above.
                                if (hrs != 0) {
                                    for (int i = 0; i < strDriverNumber.Length; i++) {
                                        if (strDriverNumber[i] != null) {
                                            strDrvLst += strDriverNumber[i];
                                            if (i != (strDriverNumber.Length - 1) && strDriverNumber[i + 1] != null) {
                                                strDrvLst += ",";
                                            }
                                        }
                                    }
                                    if (strDrvLst == null) {
                                        MessageBox.Show(ResourceHandler.GetValue("Driver.List", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                    else {
                                        DataTable dtHLawDrivers = new DataTable();
                                        int iThreadCount= 0;
                                            // The run is refused with a message when
                                            // CurrentThreadCount reports at least MaxHLawThreads
                                            // analyses already running.
                                            CurrentThreadCount(ref iThreadCount);
                                            if (iThreadCount >= Globals.GetInstance().MaxHLawThreads)
                                            {
                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("HLAW.MaxHLThreads", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                                return;
                                            }
                                            // Each row from GetHLAnalysisDrivers holds a
                                            // comma-separated id list in column 0, and null cells
                                            // are skipped. Any selected driver found there, not
                                            // only the uncovered ones, stops the handler with a
                                            // message. A non-zero return from GetHLAnalysisDrivers
                                            // skips this check completely.
                                            if (boReports.GetHLAnalysisDrivers(ref dtHLawDrivers) == 0)
                                            {
                                                foreach (DataRow dr in dtHLawDrivers.Rows)
                                                {
                                                    if (!dr.IsNull(0))
                                                    {
                                                        for (int k = 0; k < strDriverIdNumber.Length; k++)
                                                        {
                                                            // Both the list and the searched id are wrapped in
                                                            // commas so only whole ids match. For ",D1,D12," the
                                                            // search ",D1," matches, but ",D2," does not match
                                                            // inside D12. The selected id is trimmed and the
                                                            // list cell is not.
                                                            string strDriverIDHLawRun = "," + dr[0].ToString() + ",";
                                                            if (strDriverIDHLawRun.IndexOf("," + strDriverIdNumber[k].Trim() + ",") != -1)
                                                            {
                                                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("HLAW.DriverExist", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                                                return;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // The four settings are read as strings. ChkWTD and
                                            // the two flag settings are upper-cased with the
                                            // invariant culture, so "true" and "TRUE" both match,
                                            // while CouncilRegulation must equal "0", "1" or "2"
                                            // exactly.
                                            string strCounclRegulation = Globals.GetInstance().Settings["CouncilRegulation"].ToString();
                                            string strChkWTD = Globals.GetInstance().Settings["ChkWTD"].ToString();
                                            string strCheckDriverPlanner = Globals.GetInstance().Settings["CheckDriverPlanner"].ToString();
                                            string strOutofScopeFerryOperations = Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();

                                            // Regulation "0" gives 5 when ChkWTD is "TRUE" and 1
                                            // when it is "FALSE". For regulation "1" the value is
                                            // the sum of 4 for ChkWTD "TRUE", 8 for
                                            // CheckDriverPlanner "1" and 16 for
                                            // OutofScopeFerryOperations "1", so all three give 28.
                                            // Regulation "2" uses the same sums plus 128, so the
                                            // planner flag alone gives 136. Any other combination
                                            // leaves iChkBox at 0.
                                            Int16 iChkBox = 0;
                                            if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCounclRegulation.Equals("0"))
                                                iChkBox = 5;
                                            else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && strCounclRegulation.Equals("0"))
                                                iChkBox = 1;
                                            else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCounclRegulation.Equals("1"))
                                            {
                                                iChkBox = 28;
                                            }
                                            else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("1"))
                                            {
                                                iChkBox = 12;
                                            }
                                            else if (strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCounclRegulation.Equals("1"))
                                            {
                                                iChkBox = 20;
                                            }
                                            else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("1"))
                                            {
                                                iChkBox = 24;
                                            }
                                            else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("1"))
                                                iChkBox = 8;
                                            else if (strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("1"))
                                                iChkBox = 16;
                                            else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCounclRegulation.Equals("1"))
                                                iChkBox = 4;
                                            else if (strCounclRegulation.Equals("1"))
                                                iChkBox = 0;

                                            else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCounclRegulation.Equals("2"))
                                                iChkBox = 156;
                                            else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("2"))
                                                iChkBox = 140;
                                            else if (strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCounclRegulation.Equals("2"))
                                                iChkBox = 148;
                                            else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("2"))
                                                iChkBox = 152;
                                            else if (strCheckDriverPlanner.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("2"))
                                                iChkBox = 136;
                                            else if (strOutofScopeFerryOperations.ToUpper(CultureInfo.InvariantCulture).Equals("1") && strCounclRegulation.Equals("2"))
                                                iChkBox = 144;
                                            else if (strChkWTD.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCounclRegulation.Equals("2"))
                                                iChkBox = 132;
                                            else if (strCounclRegulation.Equals("2"))
                                                iChkBox = 128;

                                            // DoubleManning and ExtendedWeeklyRest must hold
                                            // integer text; Convert.ToInt32 throws a
                                            // FormatException otherwise, and the outer catch
                                            // reports it as a report error. iInternational is
                                            // always passed as 0.
                                            int iFndNotRes = Convert.ToInt32(Globals.GetInstance().Settings["DoubleManning"].ToString());
                                            int iExtWeekRes = Convert.ToInt32(Globals.GetInstance().Settings["ExtendedWeeklyRest"].ToString());
                                            int iInternational = 0;

                                            DataSet dsIns = new DataSet();
                                            // InsertAdminParam receives the company id, the date
                                            // range, iChkBox, both integer settings and the joined
                                            // uncovered ids. Per-driver parameters are written and
                                            // the run is started only when it returns 0.
                                            int insReturn = new BOReports().InsertAdminParam(sCompanyIdentifier, m_strStartDate, m_strEndDate, iChkBox, iFndNotRes, iExtWeekRes, strDrvLst, iInternational, ref dsIns);
                                            if (insReturn == 0) {
                                                // The progress bar maximum is the full array length,
                                                // including null slots, not the hrs count of filled
                                                // ones.
                                                this.m_pBar.Maximum = strDriverNumber.Length;
                                                for (int i = 0; i < strDriverNumber.Length; i++) {
                                                    if (strDriverNumber[i] != null) {
                                                        // For each uncovered driver, a CheckDriverInTable
                                                        // result of 0 leads to UpdateInfParam and 1 leads to
                                                        // InsertInfParam, both with the same range and
                                                        // iChkBox; any other value is only logged.
                                                        // Exceptions are caught and logged per driver, so
                                                        // one failure does not stop the loop for the others.
                                                        int retCody = new BOReports().CheckDriverInTable(strDriverNumber[i]);
                                                        if (retCody == 0) {
                                                            try {
                                                                int retCodUpdt = new BOReports().UpdateInfParam(strDriverNumber[i], m_strStartDate, m_strEndDate, iChkBox);
                                                            } catch (Exception ex) {
                                                                Logger.GetInstance().Log(ex.Message, "m_cmdPrint_Click", "UIDriverListReport");
                                                            }
                                                        } else if (retCody == 1) {
                                                            try {
                                                                int retInsCody = new BOReports().InsertInfParam(strDriverNumber[i], m_strStartDate, m_strEndDate, iChkBox);
                                                            } catch (Exception ex) {
                                                                Logger.GetInstance().Log(ex.Message, "m_cmdPrint_Click", "UIDriverListReport");
                                                            }
                                                        } else {
                                                            Logger.GetInstance().Log("Error in SQL select statement", "m_cmdPrint_Click", "UIDriverListReport");
                                                        }
                                                    }
                                                }

                                                //HL Aw call is implemented here.If the timer is enabled the booleant variable bHours is set true.
                                                //To avoid this somehow the booleant variable bHours is set to TRUE here.
                                                BOReports boReport = new BOReports();
                                                try {
                                                    // StartHLService is called only when the status read
                                                    // earlier is not 1. After that, bRunAgain is set,
                                                    // the progress bar is shown and Start_Timer is
                                                    // called with bHours true.
                                                    if (iHLServiceFlag != 1)
                                                        boReport.StartHLService();    //Service Call
                                                    bRunAgain = true;
                                                    m_pBar.Show();
                                                    bHours = true;
                                                    Start_Timer();

                                                } catch (Exception ex) {
                                                    Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdPrint_Click", "UIDriverListReport");
                                                    bHours = false;
                                                } finally {
                                                    // The finally block sets bHours back to false on
                                                    // every path, so it is true only while Start_Timer
                                                    // runs; an exception from the service start or the
                                                    // timer is logged and not shown.
                                                    bHours = false;
                                                }

                                            } else {
                                                // A non-zero InsertAdminParam result is logged,
                                                // shows the generic error, and starts neither the
                                                // service nor the timer.
                                                Logger.GetInstance().Log("Error:", "m_cmdPrint_Click", "UIDriverListReport");
                                                MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            }
                                        }
                                    } else {
                                        //PR_60245- Changes -Report generation is not stopped
                                        bRunAgain = true;
                                        // No analysis is needed here, so bRunAgain is set and the
                                        // list report view is attached only if its m_iErr is zero;
                                        // the progress bar is hidden either way.
                                        UIDriverListCrystalReport UIDriverListCrystalReport = new UIDriverListCrystalReport();
                                        if (UIDriverListCrystalReport.m_iErr == 0) {
                                            UIDriverListCrystalReport.AttachToContentPanel(
                                                this.m_AppWindow,
                                                ref this.m_PanelContent,
                                                ref this.m_PanelContentNavigation,
                                                ref this.m_PanelCountryIdentifier);
                                        }
                                        m_pBar.Hide();
                                    }
                                } else {
                                    Logger.GetInstance().Log("HLAW engine running for the company", "m_cmdPrint_Click", "UIDriverListReport.cs");
                                }
                            } else {
                                // Report types outside the three analysed ones open the list
                                // report view without any of the evaluation, coverage or thread
                                // checks.
                                UIDriverListCrystalReport UIDriverListCrystalReport = new UIDriverListCrystalReport();
                                if (UIDriverListCrystalReport.m_iErr == 0) {
                                    UIDriverListCrystalReport.AttachToContentPanel(
                                        this.m_AppWindow,
                                        ref this.m_PanelContent,
                                        ref this.m_PanelContentNavigation,
                                        ref this.m_PanelCountryIdentifier);
                                }
                                m_pBar.Hide();
                            }
                        } else {
                            // This message is reached when no driver is checked for any report
                            // type handled by the final else.
                            MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                }
            } catch (Exception ex) {
                // Any exception not handled earlier is logged with its message and shown as the
                // generic report error. This includes date parse errors, bad setting values and
                // BOReports failures outside the per-driver loop.
                Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdPrint_Click", "UIDriverListReport.cs");
                MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The default cursor is restored once the try block or the catch has finished.
            Cursor.Current = Cursors.Default;
        }
    }
}
