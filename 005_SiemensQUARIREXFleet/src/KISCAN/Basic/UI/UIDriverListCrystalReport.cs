/*
 * Shows one driver report picked from the selections another screen left in static fields of
 * UIDriverListReport. The constructor does all the work: it builds the header and navigation
 * controls, copies those selections into private fields, compares the selected report name with
 * localized resource strings to choose a report, fills a Crystal Reports document through
 * BOReports or UIDriverReportsModule, and assigns it to the viewer. AttachToContentPanel then
 * moves the viewer, the Back button and the month/site header controls into panels owned by a
 * MainWindow. The Back button clears the content panel and attaches a new UIDriverListReport to
 * the same panels. The public static m_iErr holds the result code of the last report build, and
 * every instance shares it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using System.Resources;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data;
using BribeRix;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIDriverListCrystalReport.
	/// </summary>
	public class UIDriverListCrystalReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Header controls for the evaluation month and the site. The constructor builds them and
		/// AttachToContentPanel moves them into the host's country identifier panel.
		/// </summary>
		internal System.Windows.Forms.Label m_lblEvaluationMonth;
		internal System.Windows.Forms.Label m_lblSite;
		internal System.Windows.Forms.ComboBox m_cboSite;
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
        internal System.Windows.Forms.Button m_cmdMonthValue;
        internal System.Windows.Forms.Button m_cmdBack;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		/// <summary>
		/// Renders whichever report document the constructor assigns to ReportSource. It stays
		/// empty if no report branch matches or the build returns a non-zero code.
		/// </summary>
		private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer;

		/// <summary>
		/// All loading happens here, so creating the form can query data, open the language dialog
		/// or show an error box. The static fields of UIDriverListReport must already hold the
		/// current selections, because they are read at construction and never read again.
		/// </summary>
		public UIDriverListCrystalReport()
		{
			// Fields start at defaults. When no exception occurs, they are overwritten with the
			// stored selections inside the try block below.
			this.components=null;
			m_AppWindow=null;
			m_PanelContent=null;
			m_PanelContentNavigation=null;
			m_PanelCountryIdentifier=null;

			ID=0;
			strNumber=null;
			strStDate=null;
			strEdDate=null;
			strRptType=null;
			strSiteName=null;
			strRptName=null;
			bSelectInd=true;

            ResourceManager resourceManager = new ResourceManager(typeof(UIDriverListCrystalReport));

            //
            // Panel: ContentNavBar
            //
            this.panelContentNavBar = new System.Windows.Forms.Panel();
            this.m_cmdBack = new System.Windows.Forms.Button();
            this.panelCountryIdentifier = new System.Windows.Forms.Panel();
            this.m_cmdMonthValue = new System.Windows.Forms.Button();
            this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
            this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
            this.m_lblSite = new System.Windows.Forms.Label();
            this.m_cboSite = new System.Windows.Forms.ComboBox();
            this.m_crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            // Layout is suspended until every control is configured. It is resumed once at the end
            // of the layout setup, so placement is computed a single time.
            this.panelContentNavBar.SuspendLayout();
            this.panelCountryIdentifier.SuspendLayout();
            this.SuspendLayout();

            //
            // panelContentNavBar
            //
            this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
            this.panelContentNavBar.Controls.Add(this.m_cmdBack);
            this.panelContentNavBar.Location = new System.Drawing.Point(144, 88);
            this.panelContentNavBar.Name = "panelContentNavBar";
            this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
            this.panelContentNavBar.TabIndex = 35;

            //
            // m_cmdBack
            //
            this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
            // The font family and size come from Globals lookup tables keyed by screen region.
            // Every control in the navigation bar therefore takes its style from the
            // "ContentNavBar" entries, and the header controls from "CountryIdentifier".
            m_cmdBack.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // The icon path is IconLocation joined directly with a file name, so IconLocation must
            // end with a separator. This line runs before the try block, so a Bitmap failure here
            // propagates out of the constructor.
            this.m_cmdBack.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "ARW04LT.ICO");
            this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_cmdBack.Location = new System.Drawing.Point(16, 7);
            this.m_cmdBack.Name = "m_cmdBack";
            this.m_cmdBack.Size = new System.Drawing.Size(86, 40);
            this.m_cmdBack.TabIndex = 15;
            // Visible text is looked up by key in the current culture through ResourceHandler, not
            // hard-coded.
            this.m_cmdBack.Text = ResourceHandler.GetValue("DriverListCrystalReport.Back", Globals.GetInstance().Culture);
            this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // Clicking Back returns the host to the report selection screen (see m_cmdBack_Click).
            this.m_cmdBack.Click += new System.EventHandler(this.m_cmdBack_Click);

            //
            // panelCountryIdentifier
            //
            this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
            // These five controls are re-added in the same order in AttachToContentPanel, which is
            // where they are actually displayed.
            this.panelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
            this.panelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
            this.panelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
            this.panelCountryIdentifier.Controls.Add(this.m_lblSite);
            this.panelCountryIdentifier.Controls.Add(this.m_cboSite);
            this.panelCountryIdentifier.Location = new System.Drawing.Point(144, 51);
            this.panelCountryIdentifier.Name = "panelCountryIdentifier";
            this.panelCountryIdentifier.Size = new System.Drawing.Size(664, 36);
            this.panelCountryIdentifier.TabIndex = 36;
            
            //
            // m_cmdMonthValue
            //
            this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
            this.m_cmdMonthValue.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "Change Month.JPG");
            this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
            this.m_cmdMonthValue.Name = "m_cmdMonthValue";
            this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
            this.m_cmdMonthValue.TabIndex = 19;
            m_cmdMonthValue.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_cmdMonthValue.ForeColor = (Color)(Globals.GetInstance().FontColour["CountryIdentifier"]);

            //
            // m_txtEvaluationMonth
            //
            this.m_txtEvaluationMonth.Enabled = false;
            this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
            this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
            this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
            this.m_txtEvaluationMonth.TabIndex = 18;
            this.m_txtEvaluationMonth.Text = "";
            m_txtEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_txtEvaluationMonth.ForeColor = (Color)(Globals.GetInstance().FontColour["CountryIdentifier"]);

            //
            // m_lblEvaluationMonth
            //
            m_lblEvaluationMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
            this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
            this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
            this.m_lblEvaluationMonth.TabIndex = 17;
            this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("DriverListCrystalReport.EvaluationMonth", Globals.GetInstance().Culture);
            this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //
            // m_lblSite
            //
            m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lblSite.Location = new System.Drawing.Point(453, 13);
            this.m_lblSite.Name = "m_lblSite";
            this.m_lblSite.Size = new System.Drawing.Size(69, 17);
            this.m_lblSite.TabIndex = 16;
            this.m_lblSite.Text = ResourceHandler.GetValue("DriverListCrystalReport.Site", Globals.GetInstance().Culture);
            this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //
            // m_cboSite
            //
            this.m_cboSite.Enabled = false;
            m_cboSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_cboSite.ForeColor = (Color)(Globals.GetInstance().FontColour["CountryIdentifier"]);
            this.m_cboSite.ItemHeight = 16;
            this.m_cboSite.Location = new System.Drawing.Point(522, 10);
            this.m_cboSite.Name = "m_cboSite";
            this.m_cboSite.Size = new System.Drawing.Size(132, 24);
            this.m_cboSite.TabIndex = 15;


            //
            // m_crystalReportViewer
            //
            this.m_crystalReportViewer.ActiveViewIndex = -1;
            this.m_crystalReportViewer.Location = new System.Drawing.Point(10, 10);
            this.m_crystalReportViewer.Name = "m_crystalReportViewer";
            this.m_crystalReportViewer.Size = new System.Drawing.Size(825, 600);
            this.m_crystalReportViewer.TabIndex = 37;

            // The group tree and its toggle button are hidden, so the report page fills the
            // viewer.
            this.m_crystalReportViewer.ShowGroupTreeButton = false;
            this.m_crystalReportViewer.DisplayGroupTree = false;
            // The same zoom call is repeated in AttachToContentPanel after the viewer moves to its
            // new parent panel.
            this.m_crystalReportViewer.Zoom(1);
            
            //
            // UIDriverListCrystalReport
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(816, 585);
            this.Controls.Add(this.m_crystalReportViewer);
            this.Controls.Add(this.panelContentNavBar);
            this.Controls.Add(this.panelCountryIdentifier);
            this.Name = "UIDriverListCrystalReport";
            this.Text = "KISCAN";
            // The form starts maximized. In the shown flow, though, its controls are moved into
            // another window's panels rather than shown here.
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panelContentNavBar.ResumeLayout(false);
            this.panelCountryIdentifier.ResumeLayout(false);
            this.ResumeLayout(false);

            //
            // TT1
            //
            System.Windows.Forms.ToolTip TT1 = new ToolTip();
            TT1.AutoPopDelay = 5000;
            TT1.InitialDelay = 1000;
            TT1.ReshowDelay = 500;
            TT1.ShowAlways = true;
            TT1.SetToolTip(this.m_cmdBack,ResourceHandler.GetValue("DriverListCrystalReport.TTCmdBack", Globals.GetInstance().Culture));

            // This assignment sits outside the try block, so it runs before any report branch. It
            // is not covered by the error handling below.
            m_txtEvaluationMonth.Text = UIDriverListReport.m_strEvaluationMonthDate;
            // Any exception while copying selections or building a report is logged and reported
            // with a generic error box. The viewer then keeps whatever source it had, which may be
            // none.
            try
            {
                m_cboSite.Text = UIDriverListReport.m_strSiteName;
                ID = UIDriverListReport.m_iSiteID;
                strNumber = UIDriverListReport.strDriverIdNumber;
                strStDate = UIDriverListReport.m_strStartDate;
                strEdDate = UIDriverListReport.m_strEndDate;
                strRptType = UIDriverListReport.m_strDateFormat;
                // Single quotes are doubled because the site name is later embedded in
                // single-quoted Crystal formula strings; for example, ab'c becomes ab''c. The
                // escaped value is also what the module methods receive.
                strSiteName = (UIDriverListReport.m_strSiteName).Replace("'", "''"); ;
                strRptName = UIDriverListReport.m_strTypeOfReport;
                bSelectInd = UIDriverListReport.m_bIndCheck;

                // The report is chosen by exact comparison with localized names, and the first
                // match wins. Some branches test UIDriverListReport.m_strTypeOfReport and others
                // test strRptName, which was copied from it just above. If nothing matches, no
                // report is built and m_iErr keeps its previous value.
                if (UIDriverListReport.m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport", Globals.GetInstance().Culture)))
                {
                    // Each branch points the global help context at its own entry in the
                    // HelpTopics table before building its report.
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["RDL1"]);

                    // The driver list is the only report built inline. Its data is fetched through
                    // BOReports into a typed Dataset1, and it uses m_strDateFrom and m_strDateTo
                    // instead of the start and end dates the other branches pass.
                    DataSet dsDriverListData = new Dataset1();
                    DriverListReport objDrvLstRep = new DriverListReport();
                    string strStDt = UIDriverListReport.m_strDateFrom, strEdDt = UIDriverListReport.m_strDateTo;
                    int iRetVal = 0;
                    // The data set is filled through the ref parameter. A return value of 0 means
                    // the query succeeded, and any other value takes the else path.
                    iRetVal = new BOReports().GetDriverListReport(strStDt, strEdDt, "S", ID, ref dsDriverListData);
                    if (iRetVal == 0)
                    {
                        // Only the KT_DRIVER table of the filled data set is bound to the report.
                        objDrvLstRep.SetDataSource(dsDriverListData.Tables["KT_DRIVER"]);

                        // Column headings and captions are localized through CrystalGetValue. They
                        // are then pushed into formula fields, because the report layout reads its
                        // labels from formulas and not from fixed text.
                        string strDate = ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture);
                        string strSite = ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture);
                        string strDriverLstDrvName = ResourceHandler.CrystalGetValue("DL.DriverName", Globals.GetInstance().Culture);
                        string strDriverLstDrvCode = ResourceHandler.CrystalGetValue("DL.DriverCode", Globals.GetInstance().Culture);
                        string strDriverLstStreet = ResourceHandler.CrystalGetValue("DL.Street", Globals.GetInstance().Culture);
                        string strDriverLstPstlCode = ResourceHandler.CrystalGetValue("DL.PostalCode", Globals.GetInstance().Culture);
                        string strDriverLstCty = ResourceHandler.CrystalGetValue("DL.City", Globals.GetInstance().Culture);
                        string strDriverLstPhone = ResourceHandler.CrystalGetValue("DL.Phone", Globals.GetInstance().Culture);
                        string strDriverLstDrvHrngDte = ResourceHandler.CrystalGetValue("DL.HiringDate", Globals.GetInstance().Culture);
                        string strDriverLstFnsDte = ResourceHandler.CrystalGetValue("DL.FinishDate", Globals.GetInstance().Culture);

                        // Formula text must be a Crystal string literal, so every value is wrapped
                        // in single quotes. With start A and end B, PeriodFrom becomes
                        // '<PeriodFrom text> A <To text> B'. An unescaped quote inside a value
                        // would end the literal early.
                        objDrvLstRep.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDt + " " + ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDt + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["Date"].Text = "'" + strDate + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["Site"].Text = "'" + strSite + " " + strSiteName + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["DriverName"].Text = "'" + strDriverLstDrvName + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["DriverCode"].Text = "'" + strDriverLstDrvCode + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["Street"].Text = "'" + strDriverLstStreet + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["PostalCode"].Text = "'" + strDriverLstPstlCode + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["City"].Text = "'" + strDriverLstCty + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["Phone"].Text = "'" + strDriverLstPhone + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["HiringDate"].Text = "'" + strDriverLstDrvHrngDte + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["FinishDate"].Text = "'" + strDriverLstFnsDte + "'";

                        // The account description and user name are escaped with the same quote
                        // doubling as the site name, because they go into the same single-quoted
                        // formulas.
                        string strCmpnyNm = ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture);
                        string strAnlsdBy = ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture);
                        string strLogUserName = (Globals.GetInstance().UserName).Replace("'", "''");
                        string strAccountDesc = (Globals.GetInstance().AccountDesc).Replace("'", "''");
                        objDrvLstRep.DataDefinition.FormulaFields["CompanyName"].Text = "'" + strCmpnyNm + " " + strAccountDesc + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + strAnlsdBy + " " + strLogUserName + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                        objDrvLstRep.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                        objDrvLstRep.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DL.Heading", Globals.GetInstance().Culture);
                        // Assigning ReportSource is what makes the viewer render the finished
                        // report.
                        m_crystalReportViewer.ReportSource = objDrvLstRep;
                    }
                    else
                    {
                        // On a failed query this branch logs and shows an error box. It does not
                        // set m_iErr, so that value still reflects an earlier build.
                        Logger.GetInstance().Log("Query For Driver List Report Failed", "UIDriverListCrystalReport", "UIDriverListCrystalReport.cs");
                        MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (UIDriverListReport.m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverActivityProtocol", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DAP1"]);
                    // This and the following branches share one pattern. A new report object is
                    // passed by ref to a UIDriverReportsModule method, which fills it and returns
                    // a code. Only 0 assigns the report, and on any other code nothing is shown
                    // and no message appears here.
                    rptDrvActP oDrvActPrpt = new rptDrvActP();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DriverActivityProtocol(strStDate, strEdDate, strRptType, strRptName, strNumber, "S", strSiteName, ref oDrvActPrpt);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvActPrpt;
                    }

                }
                else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DOSP1"]);
                    rptDriverOverSpeed objDrvOverSpdRpt = new rptDriverOverSpeed();
                    UIDriverReportsModule objDrvRptobj = new UIDriverReportsModule();
                    m_iErr = objDrvRptobj.DriverOverSpeedingReport(strStDate, strEdDate, "S", strNumber, strSiteName, ref objDrvOverSpdRpt);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = objDrvOverSpdRpt;
                    }
                }
                else if (UIDriverListReport.m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverActivitySummary", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DAS1"]);
                    RptDrvActSummary oDrvActSummary = new RptDrvActSummary();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DriverActivitySummary(strStDate, strEdDate, strNumber, "S", strSiteName, strRptType, ref oDrvActSummary);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvActSummary;
                    }
                }
                else if (UIDriverListReport.m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DEF1"]);
                    RptDrvEvntFault oDrvEvntFault = new RptDrvEvntFault();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    // The event and fault branch is one of the few that also passes the site ID
                    // and the selection flag bSelectInd.
                    m_iErr = oObj.DriverEvntFaults(strStDate, strEdDate, strNumber, "S", ID, strSiteName, strRptType, bSelectInd, ref oDrvEvntFault);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvEvntFault;
                    }
                }
                else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverLetterReport", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DLR1"]);
                    RptDrvLetter oDrvLttr = new RptDrvLetter();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DriverLetterrpt(strStDate, strEdDate, strNumber, "S", strSiteName, bSelectInd, strRptType, ref oDrvLttr);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvLttr;
                    }
                }
                else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DFIG1"]);
                    RptDrvFaultnInfringement oDrvFltInring = new RptDrvFaultnInfringement();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DrvFaultInfringement(strStDate, strEdDate, strNumber, "S", strSiteName, bSelectInd, ref oDrvFltInring);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvFltInring;
                    }
                }
                else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverInfringementReport", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DIR1"]);
                    RptDrvInfringement oDrvInring = new RptDrvInfringement();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DriverInfringementrpt(strStDate, strEdDate, strNumber, "S", strSiteName, bSelectInd, ref oDrvInring);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvInring;
                    }
                }
                else if (UIDriverListReport.m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverMissingChartReport", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DMC1"]);
                    RptMissingChart oDrvMssngChrt = new RptMissingChart();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();

                    // This branch assigns the report and sets m_iErr to 0 whatever
                    // DriverMissingChartRpt does. The site ID is read straight from the static
                    // field rather than from ID.
                    oObj.DriverMissingChartRpt(strStDate, strEdDate, strNumber, "S", strSiteName, strRptType, UIDriverListReport.m_iSiteID, ref oDrvMssngChrt);
                    m_crystalReportViewer.ReportSource = oDrvMssngChrt;
                    m_iErr = 0;
                }
                else if (UIDriverListReport.m_strTypeOfReport.Equals(ResourceHandler.GetValue("DriverReport.DriverTachographChartSummaryReport", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DTC1"]);
                    RptDrvTachoChrtSum oDrvTchGrphSum = new RptDrvTachoChrtSum();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DriverTachoChartSummary(strStDate, strEdDate, strNumber, "S", strSiteName, strRptType, ref oDrvTchGrphSum);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvTchGrphSum;
                    }
                }
                else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Globals.GetInstance().Culture)))
                {
                    // The detailed speed protocol is built in the separate DriverSpeedProtocol
                    // method at the end of the class.
                    DriverSpeedProtocol();
                }
                else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverAttestation", Globals.GetInstance().Culture)))
                {
                    // A modal language selection dialog opens before the attestation is built. Its
                    // chosen languages are read from dsLanguageList after the dialog closes.
                    RptDrvAttestation oDrvAttestn = new RptDrvAttestation();
                    UILanguageSelection oSelLang = new UILanguageSelection();
                    oSelLang.ShowDialog();
                    DataSet dsLangCodes = oSelLang.dsLanguageList;
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DAR"]);
                    // There are three outcomes. With no tables, m_iErr becomes -1 and the
                    // constructor returns. With a KT_LANGUAGE table that has zero rows, the
                    // constructor returns and m_iErr is unchanged. Otherwise the report is built.
                    // Both returns leave the constructor early, so the screen scaling below is
                    // skipped.
                    if (dsLangCodes.Tables.Count > 0)
                    {
                        if (!dsLangCodes.Tables["KT_LANGUAGE"].Equals(null))
                        {
                            if (dsLangCodes.Tables["KT_LANGUAGE"].Rows.Count.Equals(0))
                                return;
                        }
                    }
                    else
                    {
                        m_iErr = -1;
                        return;
                    }
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DriverAttestationrpt(strStDate, strEdDate, strNumber, "S", strSiteName, dsLangCodes, ref oDrvAttestn);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDrvAttestn;
                    }
                }
                else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverActivitySpecialPeriodProtocol", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DTC1"]);
                    RptDailyDrvActivitySpPeriodSummary oDailyDrvSpPeriod = new RptDailyDrvActivitySpPeriodSummary();
                    UIDriverReportsModule oObj = new UIDriverReportsModule();
                    m_iErr = oObj.DailyDriverActivitySpPeriodSummary(strStDate, strEdDate, strNumber, "S", strSiteName, strRptType, ref oDailyDrvSpPeriod);
                    if (m_iErr == 0)
                    { 
                        m_crystalReportViewer.ReportSource = oDailyDrvSpPeriod;
                    }
                }

                // The viewer is scaled against a 1024×768 baseline. On a 1920×1080 screen the
                // factors are 1920/1024 = 1.875 wide and 1080/768 = 1.40625 high, and on a
                // 1024×768 screen both are 1. This also runs when no branch matched.
                float fScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                float fScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

                this.m_crystalReportViewer.Scale(new SizeF(fScreenWidth / 1024, fScreenHeight / 768));
            }
            catch (Exception ex)
            {
                // The exception message is logged before the user sees only the localized generic
                // report error.
                Logger.GetInstance().Log("Error: " + ex.Message, "UIDriverListCrystalReport", "UIDriverListCrystalReport");
                MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When called from Dispose(), the component container is disposed and then the base
			// form releases its controls. Calls from a finalizer skip the container.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
                   
				}
			}
			base.Dispose( disposing );
		}

        #region Public Functions

        /// <summary>
        /// The constructor sets this to null and nothing shown assigns it, so the null check in
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// Because it is static, every instance writes the same value. It holds the code of
        /// whichever report build set it last, and it keeps its value across forms when a branch
        /// does not set it.
        /// </summary>
        public static int m_iErr = 0;
        /// <summary>
        /// The host window and its three panels are stored by AttachToContentPanel so the Back
        /// handler can pass them on to the selection screen.
        /// </summary>
        private MainWindow m_AppWindow;

        private System.Windows.Forms.Panel m_PanelContent;
        private System.Windows.Forms.Panel m_PanelContentNavigation;
        private System.Windows.Forms.Panel m_PanelCountryIdentifier;

        /// <summary>
        /// These are report parameters copied from UIDriverListReport at construction and passed
        /// unchanged to the report module methods. strNumber is an array forwarded as is.
        /// </summary>
        private int ID;
        private string[] strNumber;
        private string strStDate;
        private string strEdDate;
        private string strRptType;
        private string strSiteName;
        private string strRptName;
        private bool bSelectInd;

        /// <summary>
        /// Each panel is cleared and given this form's controls. In Windows Forms, adding a control
        /// to a new parent removes it from its old one, so these controls leave this form. Layout
        /// is suspended around each panel's changes, and a wait cursor shows while the method runs.
        /// The ref panels are stored but never reassigned.
        /// </summary>
        public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
        {
            Cursor.Current = Cursors.WaitCursor;
            m_AppWindow = inAppWindow;
            m_PanelContent = inPanelContent;
            m_PanelContentNavigation = inPanelContentNavigation;
            m_PanelCountryIdentifier = inPanelCountryIdentifier;

            inPanelContent.SuspendLayout();
            inPanelContent.Controls.Clear();
            // Zoom is applied again now that the viewer sits in the host's content panel.
            m_crystalReportViewer.Zoom(1);
            inPanelContent.Controls.Add(this.m_crystalReportViewer);
            inPanelContent.ResumeLayout();         

            inPanelContentNavigation.SuspendLayout();
            inPanelContentNavigation.Controls.Clear();
            inPanelContentNavigation.Controls.Add(this.m_cmdBack);
            inPanelContentNavigation.ResumeLayout();

            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            // The header controls are added in the same order as in the constructor's own panel,
            // so tab order and z-order match.
            inPanelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
            inPanelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
            inPanelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
            inPanelCountryIdentifier.Controls.Add(this.m_lblSite);
            inPanelCountryIdentifier.Controls.Add(this.m_cboSite);
            inPanelCountryIdentifier.ResumeLayout();

            
            Cursor.Current = Cursors.Default;
        }

        #endregion


        /// <summary>
        /// Only the content panel is cleared here. The new UIDriverListReport receives all three
        /// stored panels through its own AttachToContentPanel. Errors are logged and shown with the
        /// common form error message, and the cursor reset is skipped if an exception occurs.
        /// </summary>
        private void m_cmdBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_PanelContent.Controls.Clear();
                UIDriverListReport objReport = new UIDriverListReport();

                objReport.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdBack_Click", "UIDriverListCrystalReport.cs");
                MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Builds the detailed driver speed protocol from the fields copied in the constructor. It
        /// re-escapes the site name from the static field, so strSiteName ends up holding the same
        /// value the constructor produced. Like the other branches, it assigns the report only when
        /// the module returns 0.
        /// </summary>
        private void DriverSpeedProtocol()
        {
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DSP1"]);
            RptDailyDriverSpeedProtocol objSpeed = new RptDailyDriverSpeedProtocol();
            UIDriverReportsModule objDrvRptobj = new UIDriverReportsModule();

            strSiteName = (UIDriverListReport.m_strSiteName).Replace("'","''");
            m_iErr = objDrvRptobj.DriverSpeedProtocol(strStDate, strEdDate, strNumber, "S", ID, strSiteName, strRptType, bSelectInd, ref objSpeed);
            if (m_iErr == 0)
            { 
                m_crystalReportViewer.ReportSource = objSpeed;
            }
        }

    }
}
