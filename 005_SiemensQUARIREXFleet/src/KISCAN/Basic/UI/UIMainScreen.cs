/*
 * Builds the home screen's content by hand, puts it into the host window's content panel, and
 * fills it with counts and chart dates loaded through BOMainScreen. When the user has at least one
 * assigned site, the constructor also reads role privileges and runs the conflict and reminder
 * checks to decide which notification rows appear in a message list. Those checks fill fields that
 * stay on the instance: the reminder tables and the site codes for conflicts. The list's click
 * handler reads these fields later to open an archive report or the import wizard. MouseDown
 * records the clicked item and X position before Click uses them, and ReceiveCallback saves the
 * list's column widths.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public class UIMainScreen
    {
        #region Constructors and Destructors

        /// <summary>
        /// Takes the main window and its three panels, keeps them for later navigation, and
        /// replaces the content of each panel. The ref modifiers do not matter to this code,
        /// because it only stores and mutates the panel objects and never reassigns the parameters.
        /// The constructor creates the controls, loads the data, and then fills the message list,
        /// in that order.
        /// </summary>
        public UIMainScreen(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavBar, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
        {
            // The reminder tables stay null until CheckDCReminder or CheckVUReminder runs the
            // query. The conflict site codes use -1 to mean no site is known. Click handlers read
            // these values, so they must start in this defined state.
            dtDCReminder = null;
            dtVUReminder = null;
            m_smallest_DriverConflict_SiteCode = -1;
            m_smallest_VehicleConflict_SiteCode = -1;
            X = 0;
            Y = 0;
            m_bImportWizardAccess = false;
            m_bDrvReminderReportAccess = false;
            m_bVehReminderReport = false;

            m_inAppWindow = inAppWindow;
            m_inPanelContent = inPanelContent;
            m_inPanelContentNavBar = inPanelContentNavBar;
            m_inPanelCountryIdentifier = inPanelCountryIdentifier;
            // Sets the shared help context to this screen's id. Help lookups read this global, not
            // the instance.
            Globals.GetInstance().HelpContextId = "1";
            // Creates every control in code rather than with a designer. Each field below is
            // assigned here, before any property is set on it.
            lblUserName = new System.Windows.Forms.Label();
            lblUser = new System.Windows.Forms.Label();
            lblCompanyName = new System.Windows.Forms.Label();
            lblCompany = new System.Windows.Forms.Label();
            grbChartFrom = new System.Windows.Forms.GroupBox();
            grbMessage = new System.Windows.Forms.GroupBox();
            txtOldestChartFrom = new System.Windows.Forms.TextBox();
            txtNewestChartFrom = new System.Windows.Forms.TextBox();
            lblOldestChartFrom = new System.Windows.Forms.Label();
            lblNewestChartFrom = new System.Windows.Forms.Label();
            grbNo = new System.Windows.Forms.GroupBox();
            txtNoOfCharts = new System.Windows.Forms.TextBox();
            txtNoOfVehicles = new System.Windows.Forms.TextBox();
            txtNoOfDrives = new System.Windows.Forms.TextBox();
            lblNoOfCharts = new System.Windows.Forms.Label();
            lblNoOfVehicles = new System.Windows.Forms.Label();
            lblNoOfDrives = new System.Windows.Forms.Label();
            m_lvwMessage = new System.Windows.Forms.ListView();
            colMessageCode = new System.Windows.Forms.ColumnHeader();
            colMessageDesc = new System.Windows.Forms.ColumnHeader();
            colMessageLink = new System.Windows.Forms.ColumnHeader();
            // Suspends layout on the three group boxes while their children and properties are
            // set. The matching ResumeLayout(false) calls further down apply everything at once,
            // without forcing an immediate layout pass.
            grbChartFrom.SuspendLayout();
            grbMessage.SuspendLayout();
            grbNo.SuspendLayout();
            //
            // lblUserName
            // 
            this.lblUserName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Font name, size and colour come from the global style tables under the "Content"
            // key. The size is stored in a form that needs converting through double to the float
            // that Font expects.
            this.lblUserName.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            this.lblUserName.Location = new System.Drawing.Point(419, 19);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(93, 18);
            this.lblUserName.TabIndex = 39;
            // Shows the current user code from the static Globals.UserCode. The text is read once
            // here and does not follow later changes.
            this.lblUserName.Text = Globals.UserCode;

            // 
            // lblUser
            // 
            this.lblUser.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUser.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            this.lblUser.Location = new System.Drawing.Point(379, 19);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(39, 18);
            this.lblUser.TabIndex = 38;
            this.lblUser.Text = ResourceHandler.GetValue("MainScreen.User", Globals.GetInstance().Culture);

            // 
            // lblCompanyName
            // 
            this.lblCompanyName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyName.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            this.lblCompanyName.Location = new System.Drawing.Point(272, 19);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(103, 18);
            this.lblCompanyName.TabIndex = 37;
            // The company name label starts empty, and nothing in this class sets it afterwards.
            this.lblCompanyName.Text = "";

            // 
            // lblCompany
            // 
            this.lblCompany.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompany.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            this.lblCompany.Location = new System.Drawing.Point(207, 19);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(72, 18);
            this.lblCompany.TabIndex = 36;
            this.lblCompany.Text = ResourceHandler.GetValue("MainScreen.Company", Globals.GetInstance().Culture);

            // 
            // grbChartFrom
            // 
            this.grbChartFrom.Controls.Add(this.txtOldestChartFrom);
            this.grbChartFrom.Controls.Add(this.txtNewestChartFrom);
            this.grbChartFrom.Controls.Add(this.lblOldestChartFrom);
            this.grbChartFrom.Controls.Add(this.lblNewestChartFrom);
            this.grbChartFrom.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbChartFrom.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            // The three group boxes stack vertically in the content panel. grbNo sits at y 2 with
            // height 204, grbChartFrom at y 210 with height 146, and grbMessage at y 360 with
            // height 130, all 484 wide.
            this.grbChartFrom.Location = new System.Drawing.Point(2, 210);
            this.grbChartFrom.Name = "grbChartFrom";
            this.grbChartFrom.Size = new System.Drawing.Size(484, 146);
            this.grbChartFrom.TabIndex = 96;
            this.grbChartFrom.TabStop = false;

            // 
            // txtOldestChartFrom
            // 
            this.txtOldestChartFrom.Location = new System.Drawing.Point(324, 92);
            this.txtOldestChartFrom.Name = "txtOldestChartFrom";
            this.txtOldestChartFrom.Size = new System.Drawing.Size(104, 22);
            this.txtOldestChartFrom.TabIndex = 7;
            this.txtOldestChartFrom.Text = "";
            // The chart date boxes are read-only displays. They are filled from the view object
            // after the database call further down.
            this.txtOldestChartFrom.ReadOnly = true;
            this.txtOldestChartFrom.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // txtNewestChartFrom
            // 
            this.txtNewestChartFrom.Location = new System.Drawing.Point(324, 38);
            this.txtNewestChartFrom.Name = "txtNewestChartFrom";
            this.txtNewestChartFrom.Size = new System.Drawing.Size(104, 22);
            this.txtNewestChartFrom.TabIndex = 6;
            this.txtNewestChartFrom.Text = "";
            this.txtNewestChartFrom.ReadOnly = true;
            this.txtNewestChartFrom.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // 
            // lblOldestChartFrom
            // 
            this.lblOldestChartFrom.Location = new System.Drawing.Point(16, 92);
            this.lblOldestChartFrom.Name = "lblOldestChartFrom";
            this.lblOldestChartFrom.Size = new System.Drawing.Size(284, 32);
            this.lblOldestChartFrom.TabIndex = 4;
            this.lblOldestChartFrom.Text = ResourceHandler.GetValue("MainScreen.OldestChartFrom", Globals.GetInstance().Culture);
            this.lblOldestChartFrom.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOldestChartFrom.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            // 
            // lblNewestChartFrom
            // 
            this.lblNewestChartFrom.Location = new System.Drawing.Point(16, 38);
            this.lblNewestChartFrom.Name = "lblNewestChartFrom";
            this.lblNewestChartFrom.Size = new System.Drawing.Size(284, 32);
            this.lblNewestChartFrom.TabIndex = 3;
            this.lblNewestChartFrom.Text = ResourceHandler.GetValue("MainScreen.NewestChartFrom", Globals.GetInstance().Culture);
            this.lblNewestChartFrom.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewestChartFrom.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));

            // 
            // grbNo
            // 
            this.grbNo.Controls.Add(this.txtNoOfCharts);
            this.grbNo.Controls.Add(this.txtNoOfVehicles);
            this.grbNo.Controls.Add(this.txtNoOfDrives);
            this.grbNo.Controls.Add(this.lblNoOfCharts);
            this.grbNo.Controls.Add(this.lblNoOfVehicles);
            this.grbNo.Controls.Add(this.lblNoOfDrives);
            this.grbNo.Location = new System.Drawing.Point(2, 2);
            this.grbNo.Name = "grbNo";
            this.grbNo.Size = new System.Drawing.Size(484, 204);
            this.grbNo.TabIndex = 95;
            this.grbNo.TabStop = false;
            this.grbNo.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbNo.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));

            // 
            // grbMessage
            // 
            this.grbMessage.Controls.Add(this.m_lvwMessage);
            this.grbMessage.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbMessage.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            this.grbMessage.Location = new System.Drawing.Point(2, 360);
            this.grbMessage.Name = "grbMessage";
            this.grbMessage.Size = new System.Drawing.Size(484, 130);
            this.grbMessage.TabIndex = 97;
            this.grbMessage.TabStop = false;
            this.grbMessage.Text = "";

            //
            // m_lvwMessage
            //
            this.m_lvwMessage.FullRowSelect = true;
            this.m_lvwMessage.GridLines = true;
            this.m_lvwMessage.View = System.Windows.Forms.View.Details;
            this.m_lvwMessage.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lvwMessage.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            this.m_lvwMessage.Location = new System.Drawing.Point(10, 20);
            this.m_lvwMessage.Name = "m_lvwMessage";
            this.m_lvwMessage.Size = new System.Drawing.Size(460, 100);
            this.m_lvwMessage.Scrollable = false;
            // The message list starts hidden. It is shown only when at least one notification row
            // is added later in the constructor.
            this.m_lvwMessage.Hide();
            // Click and MouseDown work as a pair: MouseDown records the hit item and pointer
            // position, and Click then decides which column was hit. Both events are needed for
            // navigation to work.
            this.m_lvwMessage.Click += new EventHandler(this.m_lstview_Click);
            this.m_lvwMessage.MouseDown += new MouseEventHandler(this.m_lstview_MouseDown);
            // The width handlers keep column 0 at zero width and stop any column from growing
            // wider than the list itself.
            this.m_lvwMessage.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.m_lvwMessage_ColumnWidthChanging);
            this.m_lvwMessage.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.m_lvwMessage_ColumnWidthChanged);
            // Tooltips let a truncated message text be read in full, because scrolling is turned
            // off above.
            this.m_lvwMessage.ShowItemToolTips = true;
            //
            // colMessageCode
            //
            this.colMessageCode.Text = "";
            // Column 0 holds the message code ("1" to "4") that the click handler switches on. Its
            // zero width keeps the code invisible to the user.
            this.colMessageCode.Width = 0;
            //
            // colMessageDesc
            //
            this.colMessageDesc.Text = ResourceHandler.GetValue("UIMainScreen.LVWColMessage", Globals.GetInstance().Culture);
            this.colMessageDesc.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // The description column takes the list width minus the link column. With the list at
            // 460 wide, that gives 360 for the description and 100 for the link, so the visible
            // columns fill the list exactly.
            this.colMessageDesc.Width = m_lvwMessage.Width - 100;
            //
            // colMessageLink
            //
            this.colMessageLink.Text = "";
            this.colMessageLink.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.colMessageLink.Width = 100;
            //
            // m_lvwMessage columns
            //
            this.m_lvwMessage.Columns.AddRange(
                new System.Windows.Forms.ColumnHeader[] { 
																this.colMessageCode,
																this.colMessageDesc,
																this.colMessageLink});

            string strMessage = null;
            string strMessageForLink = null;
            // The link caption is fetched once and reused as the third column text of every
            // notification row.
            strMessageForLink = ResourceHandler.GetValue("UIMainScreen.LVWViewTxt", Globals.GetInstance().Culture);
            // 
            // txtNoOfCharts
            // 
            this.txtNoOfCharts.Location = new System.Drawing.Point(324, 148);
            this.txtNoOfCharts.Name = "txtNoOfCharts";
            this.txtNoOfCharts.Size = new System.Drawing.Size(104, 22);
            this.txtNoOfCharts.TabIndex = 5;
            this.txtNoOfCharts.Text = "";
            this.txtNoOfCharts.ReadOnly = true;
            this.txtNoOfCharts.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The count boxes are right-aligned, read-only numeric displays. The code fills them
            // with iResult.ToString().
            this.txtNoOfCharts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtNoOfVehicles
            // 
            this.txtNoOfVehicles.Location = new System.Drawing.Point(324, 94);
            this.txtNoOfVehicles.Name = "txtNoOfVehicles";
            this.txtNoOfVehicles.Size = new System.Drawing.Size(104, 22);
            this.txtNoOfVehicles.TabIndex = 4;
            this.txtNoOfVehicles.Text = "";
            this.txtNoOfVehicles.ReadOnly = true;
            this.txtNoOfVehicles.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNoOfVehicles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtNoOfDrives
            // 
            this.txtNoOfDrives.Location = new System.Drawing.Point(324, 40);
            this.txtNoOfDrives.Name = "txtNoOfDrives";
            this.txtNoOfDrives.Size = new System.Drawing.Size(104, 22);
            this.txtNoOfDrives.TabIndex = 3;
            this.txtNoOfDrives.Text = "";
            this.txtNoOfDrives.ReadOnly = true;
            this.txtNoOfDrives.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNoOfDrives.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // 
            // lblNoOfCharts
            // 
            this.lblNoOfCharts.Location = new System.Drawing.Point(16, 148);
            this.lblNoOfCharts.Name = "lblNoOfCharts";
            this.lblNoOfCharts.Size = new System.Drawing.Size(300, 32);
            this.lblNoOfCharts.TabIndex = 2;
            this.lblNoOfCharts.Text = ResourceHandler.GetValue("MainScreen.NoOfCharts", Globals.GetInstance().Culture);
            this.lblNoOfCharts.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoOfCharts.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            // 
            // lblNoOfVehicles
            // 
            this.lblNoOfVehicles.Location = new System.Drawing.Point(16, 94);
            this.lblNoOfVehicles.Name = "lblNoOfVehicles";
            this.lblNoOfVehicles.Size = new System.Drawing.Size(300, 32);
            this.lblNoOfVehicles.TabIndex = 1;
            this.lblNoOfVehicles.Text = ResourceHandler.GetValue("MainScreen.NoOfVehicles", Globals.GetInstance().Culture);
            this.lblNoOfVehicles.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoOfVehicles.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
            // 
            // lblNoOfDrives
            // 
            this.lblNoOfDrives.Location = new System.Drawing.Point(16, 40);
            this.lblNoOfDrives.Name = "lblNoOfDrives";
            this.lblNoOfDrives.Size = new System.Drawing.Size(300, 32);
            this.lblNoOfDrives.TabIndex = 0;
            this.lblNoOfDrives.Text = ResourceHandler.GetValue("MainScreen.NoOfDrivers", Globals.GetInstance().Culture);
            this.lblNoOfDrives.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoOfDrives.ForeColor = ((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));

            // Resumes layout on the group boxes now that all their children are configured. The
            // false argument skips an immediate layout, which happens anyway when the boxes are
            // added to the panel.
            grbChartFrom.ResumeLayout(false);
            grbNo.ResumeLayout(false);
            grbMessage.ResumeLayout(false);

            // Empties the country identifier panel, and the nav bar panel below, because this
            // screen puts nothing in either. Whatever the previous screen left there is removed.
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();

            inPanelContent.SuspendLayout();
            inPanelContent.Controls.Clear();
            // When the global OnlyAccessUtility flag is set, the content panel is left empty. The
            // data queries below still run and fill the controls that are not shown.
            if (!Globals.GetInstance().OnlyAccessUtility)
            {
                inPanelContent.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.grbNo,
                                                                                    this.grbChartFrom,
                                                                                    this.grbMessage});
            }
            inPanelContent.ResumeLayout();
            inPanelContentNavBar.SuspendLayout();
            inPanelContentNavBar.Controls.Clear();
            inPanelContentNavBar.ResumeLayout();

            #region Fetching data from Database
            VOMainScreen objVOMainScreen = new VOMainScreen();
            BOMainScreen objBOMainScreen = new BOMainScreen();

            // A negative result from GetMainScreenData shows an error box but does not stop the
            // constructor. The text boxes are still filled from whatever the view object holds.
            if (objBOMainScreen.GetMainScreenData(ref objVOMainScreen) < 0)
            {
                MessageBox.Show(ResourceHandler.GetValue("MainScreen.DataError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            int iResult = objVOMainScreen.GetNoOfVehicles();
            this.txtNoOfVehicles.Text = iResult.ToString();
            iResult = objVOMainScreen.GetNoOfDrivers();
            this.txtNoOfDrives.Text = iResult.ToString();
            iResult = objVOMainScreen.GetNoOfCharts();
            this.txtNoOfCharts.Text = iResult.ToString();
            this.txtNewestChartFrom.Text = objVOMainScreen.GetNewestChartFrom();
            this.txtOldestChartFrom.Text = objVOMainScreen.GetOldestChartFrom();

            bool bCompanyFlag = Globals.GetInstance().CompanyFlag;
            bool bDriverReportFlag = Globals.GetInstance().DriverReportFlag;
            bool bScannerFlag = Globals.GetInstance().ScannerFlag;
            // Re-enables the main window menu and hands the window the user and company codes. It
            // then registers ReceiveCallback so the window can call back into this screen to store
            // the column widths.
            inAppWindow.EnableMenu(true);
            inAppWindow.SetUserAndCompany(Globals.UserCode, Globals.CompanyCode);
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);

            #endregion Fetching data from Database

            // Clears the three access flags before the privilege queries. A failure part-way
            // through then leaves the affected flags false, so the matching messages stay hidden.
            m_bImportWizardAccess = false;
            m_bDrvReminderReportAccess = false;
            m_bVehReminderReport = false;
            // The message group is hidden by default. It is shown only for users with at least one
            // row in KT_USER_SITES for their operator code and category.
            grbMessage.Hide();
            DataSet dsAss = new DataSet();
            BOSecurity objBOSecurity = new BOSecurity();
            objBOSecurity.FillAssignedSitesList(ref dsAss, Globals.OperCode, Globals.UserCategory);
            if (dsAss.Tables["KT_USER_SITES"].Rows.Count > 0)
            {
                grbMessage.Show();
                try
                {
                    DataSet dsPrivs = new DataSet();
                    BOReports objBOReports = new BOReports();
                    // A zero result means the privilege query succeeded. Any other value is shown
                    // through ErrorHandler's message for that code, and the import wizard check
                    // below still runs.
                    int iResult2 = objBOReports.GetArchiveReportTypeHome(ref dsPrivs);
                    if (iResult2 == 0)
                    {
                        // Scans every role privilege row and sets a flag when the trimmed
                        // KF_SUBFEATURE_NAME exactly matches one of the two reminder names. The
                        // match is case-sensitive, and other names are ignored.
                        for (int k = 0; k < dsPrivs.Tables["KT_ROLE_PRIVS"].Rows.Count; k++)
                        {
                            string strSubPriv = dsPrivs.Tables["KT_ROLE_PRIVS"].Rows[k]["KF_SUBFEATURE_NAME"].ToString().Trim();
                            if (strSubPriv == "DriverCardDownloadReminder")    //DriverCardDownload
                            {
                                m_bDrvReminderReportAccess = true;
                            }
                            if (strSubPriv == "VehicleUnitDownloadReminder")    //VehicleUnitDownload
                            {
                                m_bVehReminderReport = true;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(ErrorHandler.GetErrorMessage(iResult2, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    dsPrivs.Dispose();

                    DataSet dsPrivs2 = new DataSet();
                    // Any row returned by the import wizard access query grants access. An empty
                    // table denies it.
                    objBOReports.CheckImportWizardAccess(ref dsPrivs2);
                    if (dsPrivs2.Tables["KT_ROLE_PRIVS"].Rows.Count > 0)
                    {
                        m_bImportWizardAccess = true;
                    }
                    else
                    {
                        m_bImportWizardAccess = false;
                    }
                }
                catch (Exception ex)
                {
                    Logger.GetInstance().Log("Error : " + ex.Message, "UIMainScreen", "UIMainScreen.cs");
                }
                try
                {
                    DataTable dtConflicts = new DataTable();
                    DataTable dtArchived = new DataTable();
                    BOReports objBOR = new BOReports();

                    // Each notification row is added only when its access flag is set and its
                    // check returns exactly 1. A 0 result (nothing found) and a -1 result (error,
                    // already logged inside the check) both add nothing. The rows go in the order
                    // codes 2, 4, 1, 3.
                    if (m_bImportWizardAccess && CheckDriverConflicts() == 1)
                    {
                        strMessage = ResourceHandler.GetValue("UIMainScreen.DCFileConflict", Globals.GetInstance().Culture);
                        // An empty resource string is logged, but the row is still added with the
                        // empty text, so the link remains clickable.
                        if (strMessage.Trim().Equals(string.Empty)) Logger.GetInstance().Log("Error : UIMainScreen.DCFileConflict missing in Resource file. ", "UIMainScreen", "UIMainScreen.cs");
                        // The row's three strings map to the columns: a hidden code, the message
                        // text, and the link caption. The code "2" sends a click to the driver
                        // conflict view.
                        m_lvwMessage.Items.Add(new ListViewItem(new string[] { "2", strMessage, strMessageForLink }));
                    }
                    if (m_bImportWizardAccess && CheckVehicleConflicts() == 1)
                    {
                        strMessage = ResourceHandler.GetValue("UIMainScreen.VUFileConflict", Globals.GetInstance().Culture);
                        if (strMessage.Trim().Equals(string.Empty)) Logger.GetInstance().Log("Error : UIMainScreen.VUFileConflict missing in Resource file. ", "UIMainScreen", "UIMainScreen.cs");
                        m_lvwMessage.Items.Add(new ListViewItem(new string[] { "4", strMessage, strMessageForLink }));
                    }
                    if (m_bDrvReminderReportAccess && CheckDCReminder() == 1)
                    {
                        strMessage = ResourceHandler.GetValue("UIMainScreen.DCDownloadDue", Globals.GetInstance().Culture);
                        if (strMessage.Trim().Equals(string.Empty)) Logger.GetInstance().Log("Error : UIMainScreen.DCDownloadDue missing in Resource file. ", "UIMainScreen", "UIMainScreen.cs");
                        m_lvwMessage.Items.Add(new ListViewItem(new string[] { "1", strMessage, strMessageForLink }));
                    }
                    if (m_bVehReminderReport && CheckVUReminder() == 1)
                    {
                        strMessage = ResourceHandler.GetValue("UIMainScreen.VUDownloadDue", Globals.GetInstance().Culture);
                        if (strMessage.Trim().Equals(string.Empty)) Logger.GetInstance().Log("Error : UIMainScreen.VUDownloadDue missing in Resource file. ", "UIMainScreen", "UIMainScreen.cs");
                        m_lvwMessage.Items.Add(new ListViewItem(new string[] { "3", strMessage, strMessageForLink }));
                    }
                    // When no row was added, the whole message group is hidden again, even though
                    // the user has assigned sites. This keeps an empty box off the screen.
                    if (m_lvwMessage.Items.Count > 0)
                    {
                        m_lvwMessage.Show();
                    }
                    else
                    {
                        m_lvwMessage.Hide();
                        grbMessage.Hide();
                    }
                    foreach (ListViewItem litem in m_lvwMessage.Items)
                    {
                        // UseItemStyleForSubItems must be false, or the ListView ignores the
                        // sub-item colour and font. Only the third column gets the blue underlined
                        // link style.
                        litem.UseItemStyleForSubItems = false;
                        litem.SubItems[2].ForeColor = Color.Blue;
                        litem.SubItems[2].Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    }
                }
                catch (Exception ex)
                {
                    Logger.GetInstance().Log("Error : " + ex.Message, "UIMainScreen", "UIMainScreen.cs");
                }
                DBGlobals objDBGlobals = new DBGlobals();
                // ltmp refers to the same ListView object, so column width changes that GetWidth
                // makes reach m_lvwMessage. It is stored under the "Messages" and "UIMainScreen"
                // keys that ReceiveCallback also uses.
                ListView ltmp = m_lvwMessage;
                if (objDBGlobals.GetWidth(ref ltmp, "Messages", "UIMainScreen") == -1)
                {
                    Logger.GetInstance().Log("Error : Unable to set ListView Column's Width.", "UIMainScreen", "UIMainScreen.cs");
                }
            }
        }
        #endregion Constructors and Destructors

        #region Fields

        /// <summary>
        /// Filled by CheckDCReminder and CheckVUReminder, these tables are handed to the archive
        /// report when the user clicks a reminder link. A reminder row exists only after its table
        /// was filled with at least one row.
        /// </summary>
        private DataTable dtDCReminder;
        private DataTable dtVUReminder;
        /// <summary>
        /// Holds the KF_SITE_CODE from the first row of the conflict query, or -1 when that row has
        /// a null or unparsable value. The click handler copies it into the session "Site" entry
        /// before opening the import wizard.
        /// </summary>
        private int m_smallest_DriverConflict_SiteCode;
        private int m_smallest_VehicleConflict_SiteCode;
        /// <summary>
        /// X and Y hold the pointer position from the last MouseDown. Click uses X to work out
        /// which column was hit.
        /// </summary>
        private int X;
        private int Y;
        /// <summary>
        /// Each access flag is set in the constructor from the privilege queries and gates whether
        /// its notification can be added.
        /// </summary>
        private bool m_bImportWizardAccess;
        private bool m_bDrvReminderReportAccess;
        private bool m_bVehReminderReport;

        #endregion Fields

        #region Methods
        /// <summary>
        /// Runs after a user resize. If the new width is larger than the list control, it is cut
        /// back to the list width. For example, a 600-wide column in a 460-wide list becomes 460.
        /// </summary>
        private void m_lvwMessage_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                if (m_lvwMessage.Columns[e.ColumnIndex].Width > (m_lvwMessage.Width))
                {
                    m_lvwMessage.Columns[e.ColumnIndex].Width = m_lvwMessage.Width;
                }
            }
            catch (Exception e1)
            {
                Logger.GetInstance().Log("Error : " + e1.Message, "m_lvwMessage_ColumnWidthChanged", "UIMainScreen.cs");
                return;
            }
        }

        /// <summary>
        /// Cancels any resize of column 0 and pins its width at 0, so the hidden code column cannot
        /// be dragged into view.
        /// </summary>
        private void m_lvwMessage_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                {
                    e.NewWidth = 0;
                    e.Cancel = true;
                }
            }
            catch (Exception e1)
            {
                Logger.GetInstance().Log("Error : " + e1.Message, "m_lvwMessage_ColumnWidthChanging", "UIMainScreen.cs");
                return;
            }
        }

        /// <summary>
        /// Registered as the main window's CallbackListener. It builds a column id and width table
        /// for the three message columns and saves it through DBGlobals under the same keys
        /// GetWidth reads, so the widths come back the next time the screen opens. The argument is
        /// ignored, null is always returned, and errors are only logged.
        /// </summary>
        public object ReceiveCallback(object objRetVal)
        {
            try
            {
                DBGlobals objDBGlobals = new DBGlobals();
                DataTable dtTmp = new DataTable();
                dtTmp.Columns.Add("KT_COLUMN_ID", System.Type.GetType("System.Int32"));
                dtTmp.Columns.Add("KF_COLUMN_WIDTH", System.Type.GetType("System.Int32"));

                // Column 0 is always saved at width 0 so it stays hidden. Column 1 is capped at
                // the list width, so a 500 width in a 460 list is saved as 460. Column 2 is saved
                // as the list width plus 10, which is 470 for a 460 list, whatever its current
                // width.
                dtTmp.Rows.Add(new object[] { 0, 0 });
                if (m_lvwMessage.Columns[1].Width > (m_lvwMessage.Width))
                {
                    dtTmp.Rows.Add(new object[] { 1, m_lvwMessage.Width });
                }
                else
                {
                    dtTmp.Rows.Add(new object[] { 1, m_lvwMessage.Columns[1].Width });
                }
                dtTmp.Rows.Add(new object[] { 2, m_lvwMessage.Width + 10 });
                objDBGlobals.SetWidth(ref dtTmp, "Messages", "UIMainScreen");
                return null;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "ReceiveCallback", "UIMainScreen.cs");
                return null;
            }
        }

        /// <summary>
        /// Returns 1 when the driver card reminder query gives rows, 0 when it gives none or when
        /// neither archive flag is set, and -1 after logging an exception. The filled table stays
        /// in dtDCReminder for the report opened by a later click.
        /// </summary>
        private int CheckDCReminder()
        {
            try
            {
                // Without either archive flag, the query is skipped and dtDCReminder keeps its
                // previous value, which is null on a new instance.
                if (!Globals.GetInstance().ArchiveFlag && !Globals.GetInstance().ArchiveFlagP) return 0;

                // A typed dataset table is used here and renamed to KT_DRIVER_CARD before being
                // filled by reference. The report method receives this same table later.
                dtDCReminder = new Dataset_DownloadReminder.KT_DRIVER_CARDDataTable();
                dtDCReminder.TableName = "KT_DRIVER_CARD";
                BOReports objBOReports = new BOReports();
                objBOReports.GetADrvDownloadReminder(ref dtDCReminder);
                if (dtDCReminder.Rows.Count > 0) return 1;
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckDCReminder", "UIMainScreen.cs");
                return -1;
            }
        }

        /// <summary>
        /// Works the same way as CheckDCReminder, but for vehicle units, filling a plain DataTable
        /// named KT_VUFILE_DETAIL. The result follows the same 1, 0 or -1 convention.
        /// </summary>
        private int CheckVUReminder()
        {
            try
            {
                if (!Globals.GetInstance().ArchiveFlag && !Globals.GetInstance().ArchiveFlagP) return 0;

                dtVUReminder = new DataTable();
                dtVUReminder.TableName = "KT_VUFILE_DETAIL";
                BOReports objBOReports = new BOReports();
                objBOReports.GetAVehicleUnitDownloadReminder(ref dtVUReminder);
                if (dtVUReminder.Rows.Count > 0) return 1;
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckVUReminder", "UIMainScreen.cs");
                return -1;
            }
        }

        /// <summary>
        /// Returns 1 when the driver conflict query gives any rows, 0 when it gives none, and -1
        /// after logging an exception. Only on 1 does it record the site code that the click
        /// handler later uses to preselect a site.
        /// </summary>
        private int CheckDriverConflicts()
        {
            try
            {
                DataTable dtConflicts = new DataTable();
                BOReports objBOReports = new BOReports();
                objBOReports.GetDriverConflicts(ref dtConflicts);
                if (dtConflicts.Rows.Count > 0)
                {
                    try
                    {
                        // Only the first row's KF_SITE_CODE is used. A null value, or text that
                        // Int32.Parse rejects, sets -1 instead, and the method still returns 1
                        // because conflicts exist.
                        if (!dtConflicts.Rows[0].IsNull("KF_SITE_CODE"))
                            m_smallest_DriverConflict_SiteCode = Int32.Parse(dtConflicts.Rows[0]["KF_SITE_CODE"].ToString());
                        else m_smallest_DriverConflict_SiteCode = -1;
                    }
                    catch (Exception)
                    {
                        m_smallest_DriverConflict_SiteCode = -1;
                    }
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckDriverConflicts", "UIMainScreen.cs");
                return -1;
            }
        }

        /// <summary>
        /// Mirrors CheckDriverConflicts for vehicle conflicts, writing
        /// m_smallest_VehicleConflict_SiteCode with the same first-row, -1-fallback rule.
        /// </summary>
        private int CheckVehicleConflicts()
        {
            try
            {
                DataTable dtConflicts = new DataTable();
                BOReports objBOReports = new BOReports();
                objBOReports.GetVehicleConflicts(ref dtConflicts);
                if (dtConflicts.Rows.Count > 0)
                {
                    try
                    {
                        if (!dtConflicts.Rows[0].IsNull("KF_SITE_CODE"))
                            m_smallest_VehicleConflict_SiteCode = Int32.Parse(dtConflicts.Rows[0]["KF_SITE_CODE"].ToString());
                        else m_smallest_VehicleConflict_SiteCode = -1;
                    }
                    catch (Exception)
                    {
                        m_smallest_VehicleConflict_SiteCode = -1;
                    }
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckVehicleConflicts", "UIMainScreen.cs");
                return -1;
            }
        }

        /// <summary>
        /// Opens the reminder archive report for "DC" or "VU". The argument is compared after
        /// trimming and upper-casing with the invariant culture, so " dc" also matches. The method
        /// moves the navigation tree to Reports and then ArchiveReports, and builds the report over
        /// the table the matching check filled. It attaches the report to the stored panels and
        /// returns 0, or -1 for any other argument or an exception.
        /// </summary>
        private int ArchiveCrystalReport(string strDCorVU)
        {
            try
            {
                Globals oGlobals = Globals.GetInstance();
                UIArchiveCrystalReport crt;
                DateTime d = DateTime.Now;
                d = d.Date;
                // Sets the shared evaluation month to the current date formatted as abbreviated
                // month name, comma, and four-digit year. The month name follows the current
                // culture.
                oGlobals.EvaluationMonth = d.ToString("MMM, yyyy");
                switch (strDCorVU.Trim().ToUpper(CultureInfo.InvariantCulture))
                {
                    case "DC":
                        Cursor.Current = Cursors.WaitCursor;
                        // Selects Reports, expands the first top-level node whose Tag text is
                        // "Reports", and then selects ArchiveReports. The loop stops at the first
                        // match.
                        m_inAppWindow.SelectNode("Reports");
                        foreach (TreeNode parentNode in m_inAppWindow.trvMenuNavigation.Nodes)
                        {
                            if (parentNode.Tag.ToString() == "Reports")
                            {
                                parentNode.Expand();
                                break;
                            }
                        }
                        m_inAppWindow.SelectNode("ArchiveReports");
                        // Sets the static home-page flag for driver card reports before the report
                        // is built. The catch block below clears both flags if anything fails.
                        MainWindow.bHomePgDC = true;
                        // Retrieval is set to 1 only while UIArchiveCrystalReport is constructed
                        // and is reset to 0 right after. The global carries the value into that
                        // constructor only.
                        Globals.GetInstance().Retrieval = 1;
                        crt = new UIArchiveCrystalReport();
                        Globals.GetInstance().Retrieval = 0;
                        // dtDCReminder was filled by CheckDCReminder in the constructor. A "DC"
                        // click is possible only when that check returned 1.
                        crt.DriverCardDownloadReminderReport(dtDCReminder);
                        crt.AttachToContentPanel(m_inAppWindow, ref m_inPanelContent, ref m_inPanelContentNavBar, ref m_inPanelCountryIdentifier);
                        break;
                    case "VU":
                        Cursor.Current = Cursors.WaitCursor;
                        m_inAppWindow.SelectNode("Reports");
                        foreach (TreeNode parentNode in m_inAppWindow.trvMenuNavigation.Nodes)
                        {
                            if (parentNode.Tag.ToString() == "Reports")
                            {
                                parentNode.Expand();
                                break;
                            }
                        }
                        m_inAppWindow.SelectNode("ArchiveReports");
                        MainWindow.bHomePgVU = true;
                        Globals.GetInstance().Retrieval = 1;
                        crt = new UIArchiveCrystalReport();
                        Globals.GetInstance().Retrieval = 0;
                        crt.VehicleUnitReminderReport(dtVUReminder);
                        crt.AttachToContentPanel(m_inAppWindow, ref m_inPanelContent, ref m_inPanelContentNavBar, ref m_inPanelCountryIdentifier);
                        break;
                    default:
                        return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // On any exception, both static home-page flags are cleared so no report screen
                // stays marked as opened from the home page.
                Logger.GetInstance().Log("Error : " + ex.Message, "ArchiveCrystalReport", "UIMainScreen.cs");
                MainWindow.bHomePgDC = false;
                MainWindow.bHomePgVU = false;
                return -1;
            }
            finally
            {
                // The finally block restores the arrow cursor on every path, including the -1
                // return for an unknown argument.
                Cursor.Current = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Finds the column under the X position saved by MouseDown and acts only when it is the
        /// link column, index 2. It then reads the hidden code from the row saved in li and routes
        /// the code: 1 and 3 open reminder reports, and 2 and 4 open the import wizard's conflict
        /// view.
        /// </summary>
        private void m_lstview_Click(object sender, EventArgs e)
        {
            string strMessageCode = "0";
            try
            {
                // Walks the columns and adds up their widths until X falls strictly inside one.
                // With the initial widths 0, 360 and 100, an X of 400 misses column 0 (0 to 0) and
                // column 1 (0 to 360) and hits column 2 (360 to 460). X exactly on a boundary such
                // as 360 matches no column in this loop.
                int curPoint = X;
                int ptstart = 0;
                int ptPrev = 0;
                for (int ind = 0; ind < m_lvwMessage.Columns.Count; ind++)
                {
                    ptstart = ptPrev;
                    ptPrev += m_lvwMessage.Columns[ind].Width;
                    if (curPoint > ptstart && curPoint < ptPrev)
                    {
                        subItemSelected = ind;
                        break;
                    }
                }
                if (subItemSelected == 2)
                    strMessageCode = li.SubItems[0].Text.Trim();
                else return;
            }
            catch
            {
                return;
            }
            try
            {
                switch (strMessageCode)
                {
                    case "1":   //DC Download Reminder
                        ArchiveCrystalReport("DC");
                        break;
                    case "2":   //DC Conflicts
                        // Moves the tree to Download, expands the first top-level node whose
                        // trimmed Tag is "Download", and then selects ImportWizard. The wizard
                        // screen is then built directly into the content panel.
                        m_inAppWindow.SelectNode("Download");
                        foreach (TreeNode parentNode in m_inAppWindow.trvMenuNavigation.Nodes)
                        {
                            if (parentNode.Tag.ToString().Trim() == "Download")
                            {
                                parentNode.Expand();
                                break;
                            }
                        }
                        m_inAppWindow.SelectNode("ImportWizard");
                        // The archive flags choose the wizard class: UIImportWizardCommon when
                        // either flag is set, and UIImportWizardEvalution otherwise. Both are
                        // asked to show the "DC" conflicts.
                        if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                        {
                            m_inPanelContent.Controls.Clear();
                            // The session "Site" entry is overwritten only when a site code was
                            // found. With -1, whatever site the session already holds is kept.
                            if (!(m_smallest_DriverConflict_SiteCode == -1)) Globals.GetInstance().SessionInfo["Site"] = m_smallest_DriverConflict_SiteCode.ToString();
                            UIImportWizardCommon waniw = new UIImportWizardCommon(m_inAppWindow, ref m_inPanelContent, ref m_inPanelContentNavBar, ref m_inPanelCountryIdentifier);
                            waniw.ShowConficts("DC");
                        }
                        else
                        {
                            m_inPanelContent.Controls.Clear();
                            if (!(m_smallest_DriverConflict_SiteCode == -1)) Globals.GetInstance().SessionInfo["Site"] = m_smallest_DriverConflict_SiteCode.ToString();
                            UIImportWizardEvalution waniw = new UIImportWizardEvalution(m_inAppWindow, ref m_inPanelContent, ref m_inPanelContentNavBar, ref m_inPanelCountryIdentifier);
                            waniw.ShowConficts("DC");
                        }
                        break;
                    case "3":   //VU Download Reminder
                        ArchiveCrystalReport("VU");
                        break;
                    case "4":   //VU Conflicts
                        m_inAppWindow.SelectNode("Download");
                        foreach (TreeNode parentNode in m_inAppWindow.trvMenuNavigation.Nodes)
                        {
                            if (parentNode.Tag.ToString().Trim() == "Download")
                            {
                                parentNode.Expand();
                                break;
                            }
                        }
                        m_inAppWindow.SelectNode("ImportWizard");
                        // Same routing as the driver conflict case, but the vehicle conflict site
                        // code is used and the wizard is asked for the "VU" conflicts.
                        if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                        {
                            m_inPanelContent.Controls.Clear();
                            if (!(m_smallest_VehicleConflict_SiteCode == -1)) Globals.GetInstance().SessionInfo["Site"] = m_smallest_VehicleConflict_SiteCode.ToString();
                            UIImportWizardCommon waniw = new UIImportWizardCommon(m_inAppWindow, ref m_inPanelContent, ref m_inPanelContentNavBar, ref m_inPanelCountryIdentifier);
                            waniw.ShowConficts("VU");
                        }
                        else
                        {
                            m_inPanelContent.Controls.Clear();
                            if (!(m_smallest_VehicleConflict_SiteCode == -1)) Globals.GetInstance().SessionInfo["Site"] = m_smallest_VehicleConflict_SiteCode.ToString();
                            UIImportWizardEvalution waniw = new UIImportWizardEvalution(m_inAppWindow, ref m_inPanelContent, ref m_inPanelContentNavBar, ref m_inPanelCountryIdentifier);
                            waniw.ShowConficts("VU");
                        }
                        break;
                }
            }
            catch (Exception e1)
            {
                Logger.GetInstance().Log("Error : " + e1.Message, "m_lstview_Click", "UIMainScreen.cs");
                return;
            }
        }

        /// <summary>
        /// Saves the item under the pointer and the coordinates, because Click receives no
        /// position. GetItemAt gives null over empty space, which Click then treats as no action.
        /// </summary>
        private void m_lstview_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                li = m_lvwMessage.GetItemAt(e.X, e.Y);
                X = e.X;
                Y = e.Y;
            }
            catch
            {
            }
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Built and styled in the constructor. These labels are internal, unlike the other
        /// controls, so code in the same assembly can reach them.
        /// </summary>
        internal Label lblUserName;
        internal Label lblUser;
        internal Label lblCompanyName;
        internal Label lblCompany;
        private GroupBox grbChartFrom;
        private GroupBox grbMessage;
        private GroupBox grbNo;
        private TextBox txtOldestChartFrom;
        private TextBox txtNewestChartFrom;
        private Label lblOldestChartFrom;
        private Label lblNewestChartFrom;
        private TextBox txtNoOfCharts;
        private TextBox txtNoOfVehicles;
        private TextBox txtNoOfDrives;
        private Label lblNoOfCharts;
        private Label lblNoOfVehicles;
        private Label lblNoOfDrives;
        private ListView m_lvwMessage;
        private ColumnHeader colMessageCode;
        private ColumnHeader colMessageDesc;
        private ColumnHeader colMessageLink;

        /// <summary>
        /// The host window and panels passed to the constructor are kept so the click handlers can
        /// clear the content panel and pass the same panels to the report or wizard screens.
        /// </summary>
        private MainWindow m_inAppWindow;
        private System.Windows.Forms.Panel m_inPanelContent;
        private System.Windows.Forms.Panel m_inPanelContentNavBar;
        private System.Windows.Forms.Panel m_inPanelCountryIdentifier;

        /// <summary>
        /// li is the row last hit by MouseDown. subItemSelected is the column index that Click's
        /// width walk last matched, and it is kept between clicks.
        /// </summary>
        private ListViewItem li;
        private int subItemSelected;

        #endregion Properties
    }
}
