/*
 * Builds one of two Crystal security reports, a list of roles with their privileges or a list of
 * users, and shows it in a report viewer. The choice of report and its filters are read from
 * static fields on UICSecurityReports. The constructor creates every control in code, calls
 * ShowReport to bind the report, and then scales the viewer to the primary screen.
 * AttachToContentPanel later moves the viewer and the Back button into a host window's panels and
 * keeps references to those panels. The Back handler needs those references to put a fresh
 * UICSecurityReports screen back into the same panels, so AttachToContentPanel must run before
 * Back is clicked.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	#region "----------------- Namespace References -----------------"

	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
	using Siemens.QUARIREX.Fleet.KISCAN.Common;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

	#endregion

	#region "----------------- UICSecurityCrystalReport class -----------------"

	/// <summary>
	/// Summary description for UICSecurityCrystalReport.
	/// </summary>
	public class UICSecurityCrystalReport : System.Windows.Forms.Form
    {
		#region "----------------- Class-level declarations -----------------"
        /// <summary>
        /// Internal so the host can reach it; it is placed in the form's own nav bar first and then
        /// moved into the host's navigation panel by AttachToContentPanel.
        /// </summary>
        internal System.Windows.Forms.Button m_cmdBack;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
        /// <summary>
        /// Holds the report bound in ShowReport; it is re-parented into the host content panel, so
        /// the report stays bound after the move.
        /// </summary>
        private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer;
        private CrystalDecisions.CrystalReports.Engine.Tables crTables;
        private CrystalDecisions.CrystalReports.Engine.Table crTable;
        private CrystalDecisions.Shared.TableLogOnInfo crTableLogOnInfo;
        private CrystalDecisions.CrystalReports.Engine.Database crDatabase = null;
        private CrystalDecisions.Shared.TableLogOnInfo dbConn = null;
        private CrystalDecisions.Shared.ConnectionInfo crConnectionInfo = new ConnectionInfo();
		/// <summary>
		/// Host window and panels are null until AttachToContentPanel sets them; m_cmdBack_Click
		/// passes them on to the next screen.
		/// </summary>
		private MainWindow m_AppWindow = null;
        private System.Windows.Forms.Panel m_PanelContent = null;
        private System.Windows.Forms.Panel m_PanelContentNavigation = null;
        private System.Windows.Forms.Panel m_PanelCountryIdentifier = null;
        private Hashtable HtGlobal = new Hashtable();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region "----------------- Constructor / Destructor -----------------"

		public UICSecurityCrystalReport()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager(typeof(UIVehicleCrystalReport));
            
            // InitializeComponent only creates the components container and sets a size and title,
            // so the visible controls are all built here, and the Text and ClientSize set below
            // override its values.
            this.panelContentNavBar = new System.Windows.Forms.Panel();
            this.m_cmdBack = new System.Windows.Forms.Button();
            this.panelCountryIdentifier = new System.Windows.Forms.Panel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.m_crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            // Layout is suspended while the controls are configured and added; the matching
            // ResumeLayout(false) calls come after the form's own properties are set.
            this.panelCountryIdentifier.SuspendLayout();
            this.panelContentNavBar.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();

            // 
            // panelContentNavBar
            // 
            this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
            // The Back button sits in this nav bar panel until AttachToContentPanel adds it to the
            // host navigation panel, which removes it from here.
            this.panelContentNavBar.Controls.Add(this.m_cmdBack);
            this.panelContentNavBar.Location = new System.Drawing.Point(144, 88);
            this.panelContentNavBar.Name = "panelContentNavBar";
            this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
            this.panelContentNavBar.TabIndex = 37;
            // 
            // m_cmdBack
            // 
            this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
            // Font family and size come from the Globals FontName and FontSize tables under the
            // "ContentNavBar" key; the size is converted to double and then cast to float, as the
            // Font constructor needs.
            this.m_cmdBack.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            // The icon path is IconLocation with the file name appended; if the file cannot be
            // loaded the Bitmap constructor throws, and since the constructor has no try block,
            // creating the form fails.
            this.m_cmdBack.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "ARW04LT.ICO");
            this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_cmdBack.Location = new System.Drawing.Point(16, 7);
            this.m_cmdBack.Name = "m_cmdBack";
            this.m_cmdBack.Size = new System.Drawing.Size(86, 40);
            this.m_cmdBack.TabIndex = 15;
            this.m_cmdBack.Text = ResourceHandler.GetValue("SecurityCrystalReport.Back", Globals.GetInstance().Culture);
            this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdBack.Click += new System.EventHandler(this.m_cmdBack_Click);
            // Timings are in milliseconds: the tip appears after 1 s, stays for 5 s and reappears
            // after 0.5 s between controls; ShowAlways shows it even when the form is not active.
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.AutoPopDelay = 5000;
            ToolTip1.InitialDelay = 1000;
            ToolTip1.ReshowDelay = 500;
            ToolTip1.ShowAlways = true;
            // Button text and tooltip are both looked up in the resource table for the current
            // Globals culture.
            ToolTip1.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("SecurityCrystalReport.TTCmdBack", Globals.GetInstance().Culture));     
            // 
            // panelCountryIdentifier
            // 
            this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
            this.panelCountryIdentifier.Location = new System.Drawing.Point(144, 51);
            this.panelCountryIdentifier.Name = "panelCountryIdentifier";
            this.panelCountryIdentifier.Size = new System.Drawing.Size(664, 36);
            this.panelCountryIdentifier.TabIndex = 38;
            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            // AutoScroll on this panel lets the 825x600 viewer, which is taller than the 560-high
            // panel, be scrolled.
            this.panelContent.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(211)), ((System.Byte)(206)));
            this.panelContent.Controls.Add(this.m_crystalReportViewer);
            this.panelContent.Location = new System.Drawing.Point(145, 146);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(850, 560);
            // Content font and colour come from the same Globals tables under the "Content" key;
            // the colour entry is cast directly to Color, so it must hold a Color value.
            this.panelContent.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.panelContent.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            // 
            // m_crystalReportViewer
            //
            this.m_crystalReportViewer.ActiveViewIndex = -1;
            this.m_crystalReportViewer.Location = new System.Drawing.Point(10, 10);
            this.m_crystalReportViewer.Name = "m_crystalReportViewer";
            this.m_crystalReportViewer.Size = new System.Drawing.Size(825, 600);
            this.m_crystalReportViewer.TabIndex = 39;
            // The group tree and its toolbar button are both hidden, so only the report pages are
            // shown.
            this.m_crystalReportViewer.ShowGroupTreeButton = false;            
            this.m_crystalReportViewer.DisplayGroupTree =  false;
            // The same zoom is applied again in AttachToContentPanel after the viewer is moved to
            // the host panel.
            this.m_crystalReportViewer.Zoom(1);                        
            // 
            // UICSecurityCrystalReport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(816, 585);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelContentNavBar);
            this.Controls.Add(this.panelCountryIdentifier);
            this.Name = "UICSecurityCrystalReport";
            this.Text = "KISCAN";
            // The form opens maximized, although it is normally shown through the host panels that
            // AttachToContentPanel fills.
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panelContent.ResumeLayout(false);
            this.panelContentNavBar.ResumeLayout(false);
            this.panelCountryIdentifier.ResumeLayout(false);
            this.ResumeLayout(false);

            // The report is bound during construction, so the static selections on
            // UICSecurityReports must already be set when this form is created.
            ShowReport();

            // The viewer is scaled by the ratio of the screen size to 1024x768; a 1280x1024 screen
            // gives factors 1.25 and about 1.333, turning the 825x600 viewer into about 1031x800,
            // while a 1024x768 screen leaves it unchanged.
            float Width1 = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            float Width = Width1 / 1024;
            float Height1 = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            float Height = Height1/768;
            m_crystalReportViewer.Scale(new SizeF((Width), (Height)));            
        }

		#endregion

		#region "----------------- Class Methods -----------------"

		/// <summary>
		/// This function attaches the usercontrol to the content panel.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
            // The wait cursor is reset to Default at the end of the method.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			
            // Keeps the host window and panels so that m_cmdBack_Click can later hand them to the
            // next screen.
            m_AppWindow = inAppWindow;
            m_PanelContent = inPanelContent;
            m_PanelContentNavigation = inPanelContentNavigation;
            m_PanelCountryIdentifier = inPanelCountryIdentifier;

            // Each host panel is emptied before this form's control is added, so this form's
            // content replaces whatever screen was showing there.
            inPanelContent.SuspendLayout();
            inPanelContent.Controls.Clear();
            m_crystalReportViewer.Zoom(1);
            // Adding the viewer to the host panel removes it from panelContent on this form, which
            // is how the report moves into the main window.
            inPanelContent.Controls.Add(m_crystalReportViewer);
            inPanelContent.ResumeLayout();
            inPanelContentNavigation.SuspendLayout();
            inPanelContentNavigation.Controls.Clear();
            inPanelContentNavigation.Controls.Add(m_cmdBack);
            inPanelContentNavigation.ResumeLayout();
            // The country identifier panel is only emptied, because this screen has nothing to
            // show there.
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;            						
		}
        /// <summary>
        /// Two separate if blocks compare the selected type with the localized names of the two
        /// report types; a match builds that report, and if neither matches the viewer is left
        /// without a report. Errors are logged and never rethrown.
        /// </summary>
        public void ShowReport()
        {
            try
            {
                Logger.GetInstance().Log("Enter Function", "ShowReport", "UICSecurityCrystalReport.cs");
                BOReports objBOReports = new BOReports();
                DataSet dsData;
                // The comparison is against localized resource text, so m_strSelectedType must
                // hold the name in the same culture as Globals.Culture.
                if (UICSecurityReports.m_strSelectedType.Equals(ResourceHandler.GetValue("SecurityReport.ListofRoleswithPrivileges", Globals.GetInstance().Culture)))
                {
                    // Sets the help topic used for this report from the HelpTopics table.
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["LRP3"]);
                    // The typed dataset is passed by ref to the business layer, which fills it; a
                    // return of 0 means the query succeeded, and any other value takes the error
                    // branch.
                    dsData = new dsRolesWithPriv();
                    BribeRix.RptRoleswithPrivs crReport = new BribeRix.RptRoleswithPrivs();  
                    crReport.SummaryInfo.ReportTitle = ResourceHandler.GetValue("LRP.Heading", Globals.GetInstance().Culture); 
                    int intResult = 0;
                    string[] strArrRoleCode = UICSecurityReports.m_strRoleCode;
                    intResult = objBOReports.GetRoleReport(strArrRoleCode, ref dsData);
                    if (0 == intResult)
                    {
                        // Module, feature and sub-feature columns hold keys that are replaced in
                        // place with localized text; a module value M is looked up as "Module.M",
                        // and feature values are looked up with the "UtilityUser." prefix.
                        for (int iCount = 0; iCount < dsData.Tables["KT_ROLE_PRIVS"].Rows.Count; iCount++)
                        {
                            dsData.Tables["KT_ROLE_PRIVS"].Rows[iCount]["KF_MODULE_NAME"] = ResourceHandler.CrystalGetValue("Module." + dsData.Tables["KT_ROLE_PRIVS"].Rows[iCount]["KF_MODULE_NAME"].ToString(), Globals.GetInstance().Culture);
                            dsData.Tables["KT_ROLE_PRIVS"].Rows[iCount]["KF_FEATURE_NAME"] = ResourceHandler.CrystalGetValue("UtilityUser." + dsData.Tables["KT_ROLE_PRIVS"].Rows[iCount]["KF_FEATURE_NAME"].ToString(), Globals.GetInstance().Culture);
                            dsData.Tables["KT_ROLE_PRIVS"].Rows[iCount]["KF_SUBFEATURE_NAME"] = ResourceHandler.CrystalGetValue("UtilityUser." + dsData.Tables["KT_ROLE_PRIVS"].Rows[iCount]["KF_SUBFEATURE_NAME"].ToString(), Globals.GetInstance().Culture);
                        }

                        // Single quotes are doubled because these values are embedded in
                        // single-quoted Crystal formula string literals; a name a'b becomes a''b
                        // inside the quotes.
                        string strPrintedBy = Globals.GetInstance().UserName.Replace("'", "''");
                        string strHeaderDesc = Globals.GetInstance().AccountDesc.Replace("'", "''");


                        // Only the KT_ROLE_PRIVS table is bound, so the report reads its rows from
                        // that table alone.
                        crReport.SetDataSource(dsData.Tables["KT_ROLE_PRIVS"]);

                        // Each formula field is set to a quoted string literal, which the report
                        // shows as a localized caption; the company and analysed-by fields append
                        // the escaped account description and user name after the caption.
                        crReport.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + " " + strHeaderDesc + "'";
                        crReport.DataDefinition.FormulaFields["RoleCode"].Text = "'" + ResourceHandler.CrystalGetValue("LRP.RoleCode", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["RoleDesc"].Text = "'" + ResourceHandler.CrystalGetValue("LRP.RoleDesc", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["ModuleName"].Text = "'" + ResourceHandler.CrystalGetValue("LRP.ModuleName", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["FeatureName"].Text = "'" + ResourceHandler.CrystalGetValue("LRP.Feature", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["SubFeatureName"].Text = "'" + ResourceHandler.CrystalGetValue("LRP.SubFeature", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Access"].Text = "'" + ResourceHandler.CrystalGetValue("LRP.Access", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + " " + strPrintedBy + "'";
                        crReport.DataDefinition.FormulaFields["Date"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";

                        // Assigning ReportSource is what makes the viewer display the report.
                        m_crystalReportViewer.ReportSource = crReport;
                    }
                    else
                    {
                        // On a failed query the failure is logged and a localized error box is
                        // shown; ReportSource is not changed.
                        Logger.GetInstance().Log("Query For List of Roles with Privileges Report Failed", "ShowReport", "UICSecurityCrystalReport.cs");
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // This is a separate if, not an else, so the selected type is checked against both
                // report names.
                if (UICSecurityReports.m_strSelectedType.Equals(ResourceHandler.GetValue("SecurityReport.ListofUsers", Globals.GetInstance().Culture)))
                {
                    Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["LUS3"]);
                    dsData = new dsUsrList();
                    BribeRix.RptUserList crReport = new BribeRix.RptUserList();
                    crReport.SummaryInfo.ReportTitle = ResourceHandler.GetValue("LU.Heading", Globals.GetInstance().Culture); 
                    // The active and inactive selections from the report screen are passed
                    // unchanged as strings to GetCUserList, which fills the user list dataset.
                    string strActive = UICSecurityReports.m_strActiveChk;
                    string strInActive = UICSecurityReports.m_strInActiveChk;
                    int intResult = 0;
                    intResult = objBOReports.GetCUserList(strActive, strInActive, ref dsData);
                    if (0 == intResult)
                    {
                        string strPrintedBy = Globals.GetInstance().UserName.Replace("'", "''");
                        string strHeaderDesc = Globals.GetInstance().AccountDesc.Replace("'", "''");

                        // The user report is bound to the KT_LOGIN_DETAILS table, with the same
                        // escaping and caption pattern as the roles report.
                        crReport.SetDataSource(dsData.Tables["KT_LOGIN_DETAILS"]);

                        crReport.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + " " + strHeaderDesc + "'";
                        crReport.DataDefinition.FormulaFields["UserID"].Text = "'" + ResourceHandler.CrystalGetValue("LU.UserID", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["UserName"].Text = "'" + ResourceHandler.CrystalGetValue("LU.UserName", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Role"].Text = "'" + ResourceHandler.CrystalGetValue("LU.Role", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["ActiveFrom"].Text = "'" + ResourceHandler.CrystalGetValue("LU.ActiveFrom", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["ActiveTo"].Text = "'" + ResourceHandler.CrystalGetValue("LU.ActiveTo", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Status"].Text = "'" + ResourceHandler.CrystalGetValue("LU.Status", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Email"].Text = "'" + ResourceHandler.CrystalGetValue("LU.Email", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + " " + strPrintedBy + "'";
                        crReport.DataDefinition.FormulaFields["Date"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                        crReport.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";

                        m_crystalReportViewer.ReportSource = crReport;
                    }
                    else
                    {
                        // Same failure handling as the roles report: a log entry and an error box,
                        // with no report bound.
                        Logger.GetInstance().Log("Query For List of Users Report Failed", "ShowReport", "UICSecurityCrystalReport.cs");
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception during building or binding is only logged with its message; the
                // user sees no dialog and the viewer stays empty or unchanged.
                Logger.GetInstance().Log("Error : " + Ex.Message, "ShowReport", "UICSecurityCrystalReport.cs");
            }
        }
		#endregion

		#region "----------------- Event Handler(s) -----------------"
	
        /// <summary>
        /// Returns to the report selection screen by building a new UICSecurityReports and
        /// attaching it to the same host panels; if AttachToContentPanel was never called, the null
        /// panel references cause an exception that is caught and logged.
        /// </summary>
        private void m_cmdBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // The content panel is cleared before the new screen attaches, so the report
                // viewer is removed from the host.
                m_PanelContent.Controls.Clear();
                UICSecurityReports objUICSecurityReports = new UICSecurityReports();
                // The stored host references are passed by ref, as that method's signature
                // requires.
                objUICSecurityReports.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "m_cmdBack_Click", "UICSecurityCrystalReport.cs");
            }
        }

		#endregion

		#region "----------------- Windows Form Designer generated code -----------------"

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed when disposing is true; the base Form then
			// disposes its own resources.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(300, 300);
            this.Text = "UICSecurityCrystalReport";
        }
		#endregion
	}
	#endregion
}
