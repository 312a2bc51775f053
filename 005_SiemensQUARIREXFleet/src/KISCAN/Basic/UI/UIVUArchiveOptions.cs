/*
 * Shows the vehicle unit archive options as three tabs, Summary, Overview and Retrieval, plus a
 * target folder, loads them for the current operator code through BOSettings, and writes them back
 * one tab at a time. The constructor builds every control by hand and then calls
 * AttachToContentPanel, which puts them on the main window's panels, loads the stored values and
 * registers ReceiveCallback and ResultedCallback with MainWindow. UIVUArchiveOptions_Load fills
 * both the controls and a set of baseline fields, and ReceiveCallback compares the two to decide
 * whether to offer a save. Saving runs on OK for all three tabs in a fixed order, or on leaving a
 * tab when the AutoSave setting is on. Each successful save replaces the application-wide settings
 * in Globals.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.IO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// One instance holds every control of the options screen and the state between load, edit and
    /// save. It derives from no control class, so it appears only through the panels it fills in
    /// AttachToContentPanel.
    /// </summary>
    public class UIVUArchiveOptions
    {
        /// <summary>
        /// Each tab page holds exactly one group box, and every option control sits inside that box
        /// rather than directly on the page.
        /// </summary>
        private System.Windows.Forms.GroupBox grpbxListViewSummary;
        private System.Windows.Forms.GroupBox grpbxListViewOverview;
        private System.Windows.Forms.GroupBox grpbxRetrieval;
        /// <summary>
        /// Tabs are added in the order Summary, Overview, Retrieval, which gives them indexes 0, 1
        /// and 2. The handlers compare SelectedIndex and m_selectedIndexValue against these literal
        /// numbers.
        /// </summary>
        private System.Windows.Forms.TabControl tbcVUArchOpt;
        private System.Windows.Forms.TabPage tabSummary;
        private System.Windows.Forms.TabPage tabOverview;
        /// <summary>
        /// Controls ending in Summ belong to the Summary tab. Each one maps onto a Summ property of
        /// VOVUArchiveOptions and onto a VUArch...Summ parameter name read in
        /// UIVUArchiveOptions_Load.
        /// </summary>
        private System.Windows.Forms.CheckBox chkVUSerialNumberSumm;
        private System.Windows.Forms.CheckBox chkDownloadDateTimeSumm;
        private System.Windows.Forms.CheckBox chkStatusActivityDataSumm;
        private System.Windows.Forms.CheckBox chkFirstActivitySumm;
        private System.Windows.Forms.CheckBox chkLastActivitySumm;
        private System.Windows.Forms.CheckBox chkStatusSpeedDataSumm;
        private System.Windows.Forms.CheckBox chkStatusEventsAndFaultsDataSumm;
        private System.Windows.Forms.CheckBox chkStatusTechnicalDataSumm;
        private System.Windows.Forms.CheckBox chkArchiveDateSumm;
        /// <summary>
        /// Controls ending in Over belong to the Overview tab. It carries the same options as
        /// Summary plus four of its own: speed start, speed end, last event and last fault.
        /// </summary>
        private System.Windows.Forms.CheckBox chkVUSerialNumberOver;
        private System.Windows.Forms.Label lblSelectOptOver;
        private System.Windows.Forms.CheckBox chkDownloadDateTimeOver;
        private System.Windows.Forms.CheckBox chkStatusActivityDataOver;
        private System.Windows.Forms.CheckBox chkFirstActivityOver;
        private System.Windows.Forms.CheckBox chkLastActivityOver;
        private System.Windows.Forms.CheckBox chkStatusSpeedDataOver;
        private System.Windows.Forms.CheckBox chkStatusEventsAndFaultsDataOver;
        private System.Windows.Forms.CheckBox chkStatusTechnicalDataOver;
        private System.Windows.Forms.CheckBox chkFileSizeOver;
        private System.Windows.Forms.CheckBox chkFileNameOver;
        private System.Windows.Forms.CheckBox chkCommentOver;
        private System.Windows.Forms.CheckBox chkArchiveDateOver;
        private System.Windows.Forms.Label lblSelectOptRetr;
        /// <summary>
        /// Read-only, so only UIVUArchiveOptions_Load and the folder button can change its text.
        /// Its value is both validated and saved as the Retrieval target directory.
        /// </summary>
        private System.Windows.Forms.TextBox txtTargetDirectoryRetr;
        private System.Windows.Forms.Label lblTargetDirectoryRetr;
        private System.Windows.Forms.TabPage tabRetrieval;
        private System.Windows.Forms.CheckBox chkPromptForArchiveDeletionRetr;
        private System.Windows.Forms.CheckBox chkFileSizeSumm;
        private System.Windows.Forms.CheckBox chkFileNameSumm;
        private System.Windows.Forms.CheckBox chkCommentSumm;
        private System.Windows.Forms.CheckBox chkSpeedStartOver;
        private System.Windows.Forms.CheckBox chkSpeedEndOver;
        private System.Windows.Forms.CheckBox chkLastFaultOver;
        private System.Windows.Forms.CheckBox chkLastEventOver;
        private System.Windows.Forms.Label lblSelectOptSumm;
        /// <summary>
        /// Opens m_FolderBrowser, and its choice is copied into txtTargetDirectoryRetr.
        /// </summary>
        private System.Windows.Forms.Button m_cmdFilePath;

        /// <summary>
        /// Index of the tab the user is leaving. As an int it starts at 0, which matches the
        /// Summary tab shown first. tbcVUArchOpt_SelectedIndexChanged reads it to pick which tab to
        /// save, and moves it to the new tab only after that save succeeds.
        /// </summary>
        private int m_selectedIndexValue; //To know the Tab value...
        /// <summary>
        /// OK and Cancel live on the navigation bar panel, not inside the tab control.
        /// </summary>
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Update dates read from KT_PARAM_SETTINGS during load, one per tab. Each save method
        /// passes its tab's date to BOSettings in dtVUAOpt, and every reload reads them again.
        /// </summary>
        DateTime dtVUArchOptSumm;
        DateTime dtVUArchOptOver;
        DateTime dtVUArchOptRet;

        /// <summary>
        /// Baseline for each Summary check box: the value last loaded, or last saved by the paths
        /// that copy it. ReceiveCallback compares these with the live controls to detect edits.
        /// </summary>
        bool bVUSerialNumberSumm = false;
        bool bDownloadDateTimeSumm = false;
        bool bStatusActivityDataSumm = false;
        bool bFirstActivitySumm = false;
        bool bLastActivitySumm = false;
        bool bStatusSpeedDataSumm = false;
        bool bStatusEventsAndFaultsDataSumm = false;
        bool bStatusTechnicalDataSumm = false;
        bool bFileSizeSumm = false;
        bool bFileNameSumm = false;
        bool bCommentSumm = false;
        bool bArchiveDateSumm = false;

        /// <summary>
        /// Baseline for each Overview check box, kept the same way as the Summary baselines and
        /// compared in ReceiveCallback.
        /// </summary>
        bool bVUSerialNumberOver = false;
        bool bDownloadDateTimeOver = false;
        bool bStatusActivityDataOver = false;
        bool bFirstActivityOver = false;
        bool bLastActivityOver = false;
        bool bStatusSpeedDataOver = false;
        bool bStatusEventsAndFaultsDataOver = false;
        bool bStatusTechnicalDataOver = false;
        bool bFileSizeOver = false;
        bool bFileNameOver = false;
        bool bCommentOver = false;
        bool bSpeedStartOver = false;
        bool bSpeedEndOver = false;
        bool bLastFaultOver = false;
        bool bLastEventOver = false;
        bool bArchiveDateOver = false;

        /// <summary>
        /// Baseline for the target directory text. If no load has set it, it stays null and so
        /// differs from the empty text box, and ReceiveCallback then treats the screen as changed.
        /// </summary>
        string strTargetDirectoryRetr = null;
        bool bPromptForArchiveDeletionRetr = false;

        /// <summary>
        /// Stays false until the user leaves the Retrieval tab with AutoSave on, and nothing in
        /// this class sets it back. While it is true, a successful save in any of the three save
        /// methods also copies the controls into that tab's baselines.
        /// </summary>
        bool m_flag = false; //For Saving of specific TAB...
        /// <summary>
        /// Outcome of the latest save call. Each save method sets it false on entry and true only
        /// on success, and ResultedCallback hands it to MainWindow.
        /// </summary>
        bool m_bResult = false;
        /// <summary>
        /// Per-tab save results for the current OK press. cmdOk_Click only runs the next tab's save
        /// while every earlier one is true.
        /// </summary>
        bool m_bStatusTabSumm = false;
        bool m_bStatusTabOver = false;
        bool m_bStatusTabRetr = false;
      
        /// <summary>
        /// Created once here and re-created in m_cmdFilePath_Click only if it has become null, so a
        /// folder chosen in an earlier visit may still be in DirectoryPath.
        /// </summary>
        private FolderBrowser m_FolderBrowser = new FolderBrowser();
        /// <summary>
        /// True only while the folder dialog is showing, so a second click during that time does
        /// not open another dialog.
        /// </summary>
        private bool m_bFolderBrowserOpen = false;
       
        /// <summary>
        /// Constructor for UIVUArchiveOptions
        /// </summary>
        ///<param name="inAppWindow">Reference to the MainWindow</param>
        ///<param name="inPanelContent">Reference to Panel Content </param>
        ///<param name="inPanelContentNavBar">Reference to PanelContentNavBar</param>
        ///<param name="inPanelCountryIdentifier">Reference to Panel CountryIdentifier</param>
        public UIVUArchiveOptions(MainWindow inAppWindow,
                                  ref Panel inPanelContent,
                                  ref Panel inPanelContentNavBar,
                                  ref Panel inPanelCountryIdentifier)
        {
            InitializeComponent();

            // Every control is created here by hand. The fields declared above stay null until
            // these lines run, so no member may touch them earlier in this constructor.
            cmdOk = new Button();
            cmdCancel = new Button();
            tbcVUArchOpt = new TabControl();
            tabSummary = new TabPage();
            tabOverview = new TabPage();
            tabRetrieval = new TabPage();

            chkVUSerialNumberSumm = new CheckBox();
            lblSelectOptSumm = new Label();
            chkDownloadDateTimeSumm = new CheckBox();
            chkStatusActivityDataSumm = new CheckBox();
            chkFirstActivitySumm = new CheckBox();
            chkLastActivitySumm = new CheckBox();
            chkStatusSpeedDataSumm = new CheckBox();
            chkStatusEventsAndFaultsDataSumm = new CheckBox();
            chkStatusTechnicalDataSumm = new CheckBox();
            chkFileSizeSumm = new CheckBox(); 
            chkFileNameSumm = new CheckBox(); 
            chkCommentSumm = new CheckBox(); 
            chkArchiveDateSumm = new CheckBox();

            chkVUSerialNumberOver = new CheckBox();
            lblSelectOptOver = new Label();
            chkDownloadDateTimeOver = new CheckBox();
            chkStatusActivityDataOver = new CheckBox();
            chkFirstActivityOver = new CheckBox();
            chkLastActivityOver = new CheckBox();
            chkStatusSpeedDataOver = new CheckBox();
            chkStatusEventsAndFaultsDataOver = new CheckBox();
            chkStatusTechnicalDataOver = new CheckBox();
            chkFileSizeOver = new CheckBox();
            chkFileNameOver = new CheckBox();
            chkCommentOver = new CheckBox();
            chkLastEventOver = new CheckBox();
            chkLastFaultOver = new CheckBox();
            chkSpeedEndOver = new CheckBox();
            chkSpeedStartOver = new CheckBox();
            chkArchiveDateOver = new CheckBox();

            lblSelectOptRetr = new Label();
            txtTargetDirectoryRetr = new TextBox();
            lblTargetDirectoryRetr = new Label();
            chkPromptForArchiveDeletionRetr = new CheckBox();
            m_cmdFilePath = new Button();

            grpbxListViewSummary = new GroupBox();
            grpbxListViewOverview = new GroupBox();
            grpbxRetrieval = new GroupBox();

            // Layout is suspended on each container while children and sizes are set, so positions
            // are not recalculated after every single change.
            tbcVUArchOpt.SuspendLayout();
            tabSummary.SuspendLayout();
            tabOverview.SuspendLayout();
            tabRetrieval.SuspendLayout();
            grpbxListViewSummary.SuspendLayout();
            grpbxListViewOverview.SuspendLayout();
            grpbxRetrieval.SuspendLayout();

            // The order of these three Add calls fixes the tab indexes 0, 1 and 2 that the save
            // and validation code relies on.
            tbcVUArchOpt.Controls.Add(tabSummary);
            tbcVUArchOpt.Controls.Add(tabOverview);
            tbcVUArchOpt.Controls.Add(tabRetrieval);
            tbcVUArchOpt.Location = new System.Drawing.Point(8, 8);
            tbcVUArchOpt.Name = "tbcVUArchOpt";
            // Set before the SelectedIndexChanged handler is attached, so this assignment cannot
            // start an auto-save during construction.
            tbcVUArchOpt.SelectedIndex = 0;
            tbcVUArchOpt.Size = new System.Drawing.Size(845, 545);
            tbcVUArchOpt.TabIndex = 0;
            // From here on, every tab switch, including ones made in code by setting
            // SelectedIndex, runs tbcVUArchOpt_SelectedIndexChanged.
            tbcVUArchOpt.SelectedIndexChanged += new System.EventHandler(tbcVUArchOpt_SelectedIndexChanged);

            tabSummary.Controls.Add(grpbxListViewSummary);
            tabSummary.Location = new System.Drawing.Point(4, 22);
            tabSummary.Name = "tabSummary";
            tabSummary.Size = new System.Drawing.Size(600, 366);
            tabSummary.TabIndex = 0;
            // Captions come from ResourceHandler in the culture held by Globals when the screen is
            // constructed.
            tabSummary.Text = ResourceHandler.GetValue("Setting.Summary", Globals.GetInstance().Culture);
           
            // Where each check box appears is set by its Location further down; the order of these
            // Add calls only affects z-order.
            grpbxListViewSummary.Controls.Add(chkCommentSumm);
            grpbxListViewSummary.Controls.Add(chkFileNameSumm);
            grpbxListViewSummary.Controls.Add(chkFileSizeSumm);
            grpbxListViewSummary.Controls.Add(chkStatusTechnicalDataSumm);
            grpbxListViewSummary.Controls.Add(chkStatusEventsAndFaultsDataSumm);
            grpbxListViewSummary.Controls.Add(chkStatusSpeedDataSumm);
            grpbxListViewSummary.Controls.Add(chkLastActivitySumm);
            grpbxListViewSummary.Controls.Add(chkFirstActivitySumm);
            grpbxListViewSummary.Controls.Add(chkStatusActivityDataSumm);
            grpbxListViewSummary.Controls.Add(chkDownloadDateTimeSumm);
            grpbxListViewSummary.Controls.Add(lblSelectOptSumm);
            grpbxListViewSummary.Controls.Add(chkVUSerialNumberSumm);
            grpbxListViewSummary.Controls.Add(chkArchiveDateSumm);
            grpbxListViewSummary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            grpbxListViewSummary.Location = new System.Drawing.Point(16, 17);
            grpbxListViewSummary.Name = "grpbxListViewSummary";
            grpbxListViewSummary.Size = new System.Drawing.Size(500, 300);
            grpbxListViewSummary.TabIndex = 1;
            grpbxListViewSummary.TabStop = false;
            grpbxListViewSummary.Text = ResourceHandler.GetValue("SettingTCO.DOListView", Globals.GetInstance().Culture );

            tabOverview.Controls.Add(grpbxListViewOverview);
            tabOverview.Location = new System.Drawing.Point(4, 22);
            tabOverview.Name = "tabOverview";
            tabOverview.Size = new System.Drawing.Size(600, 366);
            tabOverview.TabIndex = 1;
            tabOverview.Text = ResourceHandler.GetValue("Setting.Overview", Globals.GetInstance().Culture);
            
            grpbxListViewOverview.Controls.Add(chkCommentOver);
            grpbxListViewOverview.Controls.Add(chkFileNameOver);
            grpbxListViewOverview.Controls.Add(chkFileSizeOver);
            grpbxListViewOverview.Controls.Add(chkStatusTechnicalDataOver);
            grpbxListViewOverview.Controls.Add(chkStatusEventsAndFaultsDataOver);
            grpbxListViewOverview.Controls.Add(chkStatusSpeedDataOver);
            grpbxListViewOverview.Controls.Add(chkLastActivityOver);
            grpbxListViewOverview.Controls.Add(chkFirstActivityOver);
            grpbxListViewOverview.Controls.Add(chkStatusActivityDataOver);
            grpbxListViewOverview.Controls.Add(chkDownloadDateTimeOver);
            grpbxListViewOverview.Controls.Add(lblSelectOptOver);
            grpbxListViewOverview.Controls.Add(chkVUSerialNumberOver);
            // These four check boxes exist only on the Overview tab and have no Summary
            // counterpart.
            grpbxListViewOverview.Controls.Add(chkSpeedStartOver);
            grpbxListViewOverview.Controls.Add(chkSpeedEndOver);
            grpbxListViewOverview.Controls.Add(chkLastEventOver);
            grpbxListViewOverview.Controls.Add(chkLastFaultOver);
            grpbxListViewOverview.Controls.Add(chkArchiveDateOver);
            grpbxListViewOverview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            grpbxListViewOverview.Location = new System.Drawing.Point(16, 17);
            grpbxListViewOverview.Name = "grpbxListViewOverview";
            grpbxListViewOverview.Size = new System.Drawing.Size(500, 300);
            grpbxListViewOverview.TabIndex = 1;
            grpbxListViewOverview.TabStop = false;
            grpbxListViewOverview.Text = ResourceHandler.GetValue("SettingTCO.DOListView", Globals.GetInstance().Culture);

            tabRetrieval.Controls.Add(grpbxRetrieval);
            tabRetrieval.Location = new System.Drawing.Point(4, 22);
            tabRetrieval.Name = "tabRetrieval";
            tabRetrieval.Size = new System.Drawing.Size(600, 366);
            tabRetrieval.TabIndex = 2;
            tabRetrieval.Text = ResourceHandler.GetValue("Setting.Retrieval",Globals.GetInstance().Culture);
          
            // Retrieval holds only the folder row and the deletion prompt option, so its group box
            // is shorter, at 600 by 150.
            grpbxRetrieval.Controls.Add(m_cmdFilePath);
            grpbxRetrieval.Controls.Add(chkPromptForArchiveDeletionRetr);
            grpbxRetrieval.Controls.Add(lblTargetDirectoryRetr);
            grpbxRetrieval.Controls.Add(txtTargetDirectoryRetr);
            grpbxRetrieval.Controls.Add(lblSelectOptRetr);
            grpbxRetrieval.FlatStyle = FlatStyle.Flat;
            grpbxRetrieval.Location = new System.Drawing.Point(16, 17);
            grpbxRetrieval.Name = "grpbxRetrieval";
            grpbxRetrieval.Size = new System.Drawing.Size(600, 150);
            grpbxRetrieval.TabIndex = 1;
            grpbxRetrieval.TabStop = false;
            grpbxRetrieval.Text = ResourceHandler.GetValue("Setting.RetrievalLabel", Globals.GetInstance().Culture);

            // The Summary left column sits at x = 18, with rows 26 pixels apart from y = 49. The
            // eighth row, technical data, therefore lands at 49 + 7 × 26 = 231.
            this.chkVUSerialNumberSumm.Location = new System.Drawing.Point(18, 49);
            this.chkVUSerialNumberSumm.Name = "chkVUSerialNumberSumm";
            this.chkVUSerialNumberSumm.Size = new System.Drawing.Size(220, 24);
            this.chkVUSerialNumberSumm.TabIndex = 0;
            this.chkVUSerialNumberSumm.Text = ResourceHandler.GetValue("Setting.VUSerialNumber", Globals.GetInstance().Culture); 
           
            this.lblSelectOptSumm.Location = new System.Drawing.Point(16, 25);
            this.lblSelectOptSumm.Name = "lblSelectOptSumm";
            this.lblSelectOptSumm.Size = new System.Drawing.Size(400, 23);
            this.lblSelectOptSumm.TabIndex = 1;
            this.lblSelectOptSumm.Text = ResourceHandler.GetValue("Setting.SelectOptions", Globals.GetInstance().Culture); 
          
            this.chkDownloadDateTimeSumm.Location = new System.Drawing.Point(18, 75);
            this.chkDownloadDateTimeSumm.Name = "chkDownloadDateTimeSumm";
            this.chkDownloadDateTimeSumm.Size = new System.Drawing.Size(224, 24);
            this.chkDownloadDateTimeSumm.TabIndex = 2;
            this.chkDownloadDateTimeSumm.Text = ResourceHandler.GetValue("Setting.DownloadDateTime", Globals.GetInstance().Culture); 
          
            this.chkStatusActivityDataSumm.Location = new System.Drawing.Point(18, 101);
            this.chkStatusActivityDataSumm.Name = "chkStatusActivityDataSumm";
            this.chkStatusActivityDataSumm.Size = new System.Drawing.Size(224, 24);
            this.chkStatusActivityDataSumm.TabIndex = 3;
            this.chkStatusActivityDataSumm.Text = ResourceHandler.GetValue("Setting.StatusActivityData", Globals.GetInstance().Culture); 
           
            this.chkFirstActivitySumm.Location = new System.Drawing.Point(18, 127);
            this.chkFirstActivitySumm.Name = "chkFirstActivitySumm";
            this.chkFirstActivitySumm.Size = new System.Drawing.Size(224, 24);
            this.chkFirstActivitySumm.TabIndex = 4;
            this.chkFirstActivitySumm.Text = ResourceHandler.GetValue("Setting.FirstActivity", Globals.GetInstance().Culture); 
           
            this.chkLastActivitySumm.Location = new System.Drawing.Point(18, 153);
            this.chkLastActivitySumm.Name = "chkLastActivitySumm";
            this.chkLastActivitySumm.Size = new System.Drawing.Size(224, 24);
            this.chkLastActivitySumm.TabIndex = 5;
            this.chkLastActivitySumm.Text = ResourceHandler.GetValue("Setting.LastActivity", Globals.GetInstance().Culture); 
           
            this.chkStatusSpeedDataSumm.Location = new System.Drawing.Point(18, 179);
            this.chkStatusSpeedDataSumm.Name = "chkStatusSpeedDataSumm";
            this.chkStatusSpeedDataSumm.Size = new System.Drawing.Size(224, 24);
            this.chkStatusSpeedDataSumm.TabIndex = 6;
            this.chkStatusSpeedDataSumm.Text = ResourceHandler.GetValue("Setting.StatusSpeedData", Globals.GetInstance().Culture); 
           
            this.chkStatusEventsAndFaultsDataSumm.Location = new System.Drawing.Point(18, 205);
            this.chkStatusEventsAndFaultsDataSumm.Name = "chkStatusEventsAndFaultsDataSumm";
            this.chkStatusEventsAndFaultsDataSumm.Size = new System.Drawing.Size(250, 24);
            this.chkStatusEventsAndFaultsDataSumm.TabIndex = 7;
            this.chkStatusEventsAndFaultsDataSumm.Text = ResourceHandler.GetValue("Setting.StatusEvents", Globals.GetInstance().Culture); 
           
            this.chkStatusTechnicalDataSumm.Location = new System.Drawing.Point(18, 231);
            this.chkStatusTechnicalDataSumm.Name = "chkStatusTechnicalData";
            this.chkStatusTechnicalDataSumm.Size = new System.Drawing.Size(224, 24);
            this.chkStatusTechnicalDataSumm.TabIndex = 8;
            this.chkStatusTechnicalDataSumm.Text = ResourceHandler.GetValue("Setting.StatusTechnicalData", Globals.GetInstance().Culture); 
           
            // The Summary right column starts at x = 274, y = 50 and also steps by 26: file size
            // 50, file name 76, comment 102, archive date 128.
            this.chkFileSizeSumm.Location = new System.Drawing.Point(274, 50);
            this.chkFileSizeSumm.Name = "chkFileSizeSumm";
            this.chkFileSizeSumm.Size = new System.Drawing.Size(224, 24);
            this.chkFileSizeSumm.TabIndex = 9;
            this.chkFileSizeSumm.Text = ResourceHandler.GetValue("Setting.FileSize", Globals.GetInstance().Culture); 
          
            this.chkFileNameSumm.Location = new System.Drawing.Point(274, 76);
            this.chkFileNameSumm.Name = "chkFileNameSumm";
            this.chkFileNameSumm.Size = new System.Drawing.Size(224, 24);
            this.chkFileNameSumm.TabIndex = 10;
            this.chkFileNameSumm.Text = ResourceHandler.GetValue("Setting.FileName", Globals.GetInstance().Culture); 
            
            this.chkCommentSumm.Location = new System.Drawing.Point(274, 102);
            this.chkCommentSumm.Name = "chkCommentSumm";
            this.chkCommentSumm.Size = new System.Drawing.Size(224, 24);
            this.chkCommentSumm.TabIndex = 11;
            this.chkCommentSumm.Text = ResourceHandler.GetValue("Setting.Comment", Globals.GetInstance().Culture); 
            
            this.chkArchiveDateSumm.Location = new System.Drawing.Point(274, 128);
            this.chkArchiveDateSumm.Name = "chkArchiveDateSumm";
            this.chkArchiveDateSumm.Size = new System.Drawing.Size(224, 24);
            this.chkArchiveDateSumm.TabIndex = 11;
            this.chkArchiveDateSumm.Text = ResourceHandler.GetValue("Setting.ArchiveDate/Time", Globals.GetInstance().Culture);
          
            // The Overview left column uses the same spacing, but starts at y = 50, so its eighth
            // row sits at 232.
            this.chkVUSerialNumberOver.Location = new System.Drawing.Point(18, 50);
            this.chkVUSerialNumberOver.Name = "chkVUSerialNumberOver";
            this.chkVUSerialNumberOver.Size = new System.Drawing.Size(224, 24);
            this.chkVUSerialNumberOver.TabIndex = 0;
            this.chkVUSerialNumberOver.Text = ResourceHandler.GetValue("Setting.VUSerialNumber", Globals.GetInstance().Culture); 
           
            this.lblSelectOptOver.Location = new System.Drawing.Point(16, 25);
            this.lblSelectOptOver.Name = "lblSelectOptOver";
            this.lblSelectOptOver.Size = new System.Drawing.Size(400, 23);
            this.lblSelectOptOver.TabIndex = 1;
            this.lblSelectOptOver.Text = ResourceHandler.GetValue("Setting.SelectOptions", Globals.GetInstance().Culture); 
            
            this.chkDownloadDateTimeOver.Location = new System.Drawing.Point(18, 76);
            this.chkDownloadDateTimeOver.Name = "chkDownloadDateTimeOver";
            this.chkDownloadDateTimeOver.Size = new System.Drawing.Size(224, 24);
            this.chkDownloadDateTimeOver.TabIndex = 2;
            this.chkDownloadDateTimeOver.Text = ResourceHandler.GetValue("Setting.DownloadDateTime", Globals.GetInstance().Culture); 
          
            this.chkStatusActivityDataOver.Location = new System.Drawing.Point(18, 102);
            this.chkStatusActivityDataOver.Name = "chkStatusActivityDataOver";
            this.chkStatusActivityDataOver.Size = new System.Drawing.Size(224, 24);
            this.chkStatusActivityDataOver.TabIndex = 3;
            this.chkStatusActivityDataOver.Text = ResourceHandler.GetValue("Setting.StatusActivityData", Globals.GetInstance().Culture); 
           
            this.chkFirstActivityOver.Location = new System.Drawing.Point(18, 128);
            this.chkFirstActivityOver.Name = "chkFirstActivityOver";
            this.chkFirstActivityOver.Size = new System.Drawing.Size(224, 24);
            this.chkFirstActivityOver.TabIndex = 4;
            this.chkFirstActivityOver.Text = ResourceHandler.GetValue("Setting.FirstActivity", Globals.GetInstance().Culture); 
            
            this.chkLastActivityOver.Location = new System.Drawing.Point(18, 154);
            this.chkLastActivityOver.Name = "chkLastActivityOver";
            this.chkLastActivityOver.Size = new System.Drawing.Size(224, 24);
            this.chkLastActivityOver.TabIndex = 5;
            this.chkLastActivityOver.Text = ResourceHandler.GetValue("Setting.LastActivity", Globals.GetInstance().Culture); 
          
            this.chkStatusSpeedDataOver.Location = new System.Drawing.Point(18, 180);
            this.chkStatusSpeedDataOver.Name = "chkStatusSpeedDataOver";
            this.chkStatusSpeedDataOver.Size = new System.Drawing.Size(224, 24);
            this.chkStatusSpeedDataOver.TabIndex = 6;
            this.chkStatusSpeedDataOver.Text = ResourceHandler.GetValue("Setting.StatusSpeedData", Globals.GetInstance().Culture); 
           
            this.chkStatusEventsAndFaultsDataOver.Location = new System.Drawing.Point(18, 206);
            this.chkStatusEventsAndFaultsDataOver.Name = "chkStatusEventsAndFaultsDataOver";
            this.chkStatusEventsAndFaultsDataOver.Size = new System.Drawing.Size(240, 24);
            this.chkStatusEventsAndFaultsDataOver.TabIndex = 7;
            this.chkStatusEventsAndFaultsDataOver.Text = ResourceHandler.GetValue("Setting.StatusEvents", Globals.GetInstance().Culture); 
            
            this.chkStatusTechnicalDataOver.Location = new System.Drawing.Point(18, 232);
            this.chkStatusTechnicalDataOver.Name = "chkStatusTechnicalDataOver";
            this.chkStatusTechnicalDataOver.Size = new System.Drawing.Size(224, 24);
            this.chkStatusTechnicalDataOver.TabIndex = 8;
            this.chkStatusTechnicalDataOver.Text = ResourceHandler.GetValue("Setting.StatusTechnicalData", Globals.GetInstance().Culture);
           
            this.chkFileSizeOver.Location = new System.Drawing.Point(274, 50);
            this.chkFileSizeOver.Name = "chkFileSizeOver";
            this.chkFileSizeOver.Size = new System.Drawing.Size(224, 24);
            this.chkFileSizeOver.TabIndex = 9;
            this.chkFileSizeOver.Text = ResourceHandler.GetValue("Setting.FileSize", Globals.GetInstance().Culture); 
           
            this.chkFileNameOver.Location = new System.Drawing.Point(274, 76);
            this.chkFileNameOver.Name = "chkFileNameOver";
            this.chkFileNameOver.Size = new System.Drawing.Size(224, 24);
            this.chkFileNameOver.TabIndex = 10;
            this.chkFileNameOver.Text = ResourceHandler.GetValue("Setting.FileName", Globals.GetInstance().Culture); 
           
            this.chkCommentOver.Location = new System.Drawing.Point(274, 102);
            this.chkCommentOver.Name = "chkCommentOver";
            this.chkCommentOver.Size = new System.Drawing.Size(224, 24);
            this.chkCommentOver.TabIndex = 11;
            this.chkCommentOver.Text = ResourceHandler.GetValue("Setting.Comment", Globals.GetInstance().Culture);
            
            // The Overview right column continues at 128, 154, 180, 206 and 232, so archive date
            // lines up with technical data in the left column.
            this.chkSpeedStartOver.Location = new System.Drawing.Point(274, 128);
            this.chkSpeedStartOver.Name = "chkSpeedStartOver";
            this.chkSpeedStartOver.Size = new System.Drawing.Size(224, 24);
            this.chkSpeedStartOver.TabIndex = 12;
            this.chkSpeedStartOver.Text = ResourceHandler.GetValue("Setting.SpeedStart", Globals.GetInstance().Culture); 
            
            this.chkSpeedEndOver.Location = new System.Drawing.Point(274, 154);
            this.chkSpeedEndOver.Name = "chkSpeedEndOver";
            this.chkSpeedEndOver.Size = new System.Drawing.Size(224, 24);
            this.chkSpeedEndOver.TabIndex = 13;
            this.chkSpeedEndOver.Text = ResourceHandler.GetValue("Setting.SpeedEnd", Globals.GetInstance().Culture); 
           
            this.chkLastEventOver.Location = new System.Drawing.Point(274, 180);
            this.chkLastEventOver.Name = "chkLastEventOver";
            this.chkLastEventOver.Size = new System.Drawing.Size(224, 24);
            this.chkLastEventOver.TabIndex = 14;
            this.chkLastEventOver.Text= ResourceHandler.GetValue("Setting.VULastEvent", Globals.GetInstance().Culture);

            this.chkLastFaultOver.Location = new System.Drawing.Point(274, 206);
            this.chkLastFaultOver.Name = "chkLastFaultOver";
            this.chkLastFaultOver.Size = new System.Drawing.Size(224, 24);
            this.chkLastFaultOver.TabIndex = 15;
            this.chkLastFaultOver.Text = ResourceHandler.GetValue("Setting.VULastFault", Globals.GetInstance().Culture);
           
            this.chkArchiveDateOver.Location = new System.Drawing.Point(274, 232);
            this.chkArchiveDateOver.Name = "chkArchiveDateOver";
            this.chkArchiveDateOver.Size = new System.Drawing.Size(224, 24);
            this.chkArchiveDateOver.TabIndex = 11;
            this.chkArchiveDateOver.Text = ResourceHandler.GetValue("Setting.ArchiveDate/Time", Globals.GetInstance().Culture);

            this.lblSelectOptRetr.Location = new System.Drawing.Point(16, 25);
            this.lblSelectOptRetr.Name = "lblSelectOptRetr";
            this.lblSelectOptRetr.Size = new System.Drawing.Size(500, 23);
            this.lblSelectOptRetr.TabIndex = 0;
            this.lblSelectOptRetr.Text = ResourceHandler.GetValue("Setting.SelectOptions", Globals.GetInstance().Culture); 
          
            // Read-only, so typing is impossible and the folder button is the only user route to a
            // new path. The background is unboxed from PanelColour["Content"], so that entry must
            // hold a Color, or construction throws.
            this.txtTargetDirectoryRetr.Location = new System.Drawing.Point(140, 60);
            this.txtTargetDirectoryRetr.ReadOnly = true;
            this.txtTargetDirectoryRetr.BackColor = (Color)(Globals.GetInstance().PanelColour["Content"]);
            this.txtTargetDirectoryRetr.Name = "txtTargetDirectoryRetr";
            this.txtTargetDirectoryRetr.Size = new System.Drawing.Size(410, 20);
            this.txtTargetDirectoryRetr.TabIndex = 1;
            this.txtTargetDirectoryRetr.Text = "";

            this.lblTargetDirectoryRetr.Location = new System.Drawing.Point(16, 60);
            this.lblTargetDirectoryRetr.Name = "lblTargetDirectoryRetr";
            this.lblTargetDirectoryRetr.Size = new System.Drawing.Size(124, 24);
            this.lblTargetDirectoryRetr.TabIndex = 2;
            this.lblTargetDirectoryRetr.Text = ResourceHandler.GetValue("Setting.TargetDirectory", Globals.GetInstance().Culture); 
            
            this.chkPromptForArchiveDeletionRetr.Location = new System.Drawing.Point(18, 98);
            this.chkPromptForArchiveDeletionRetr.Name = "chkPromptForArchiveDeletionRetr";
            this.chkPromptForArchiveDeletionRetr.Size = new System.Drawing.Size(500, 24);
            this.chkPromptForArchiveDeletionRetr.TabIndex = 3;
            this.chkPromptForArchiveDeletionRetr.Text = ResourceHandler.GetValue("Setting.PromptforArchivedeletion", Globals.GetInstance().Culture); 
            
            this.m_cmdFilePath.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
            m_cmdFilePath.ForeColor = (Color)(Globals.GetInstance().FontColour["Content"]);
            this.m_cmdFilePath.Location = new System.Drawing.Point(560, 60);
            this.m_cmdFilePath.Name = "m_cmdFilePath";
            this.m_cmdFilePath.Size = new System.Drawing.Size(32, 23);
            this.m_cmdFilePath.TabIndex = 5;
            // The icon path is plain string concatenation, so GetIconLocation must return a folder
            // ending in a separator. The Bitmap constructor throws if the file is missing.
            m_cmdFilePath.Image = new Bitmap((inAppWindow.GetIconLocation()) + "FOLDER.ICO"); 
            this.m_cmdFilePath.Click += new System.EventHandler(m_cmdFilePath_Click);

            // OK uses the "ContentNavBar" font and colour entries. It shows its icon at the top
            // and its caption at the bottom of a 68 by 40 button.
            cmdOk.BackColor = System.Drawing.SystemColors.ActiveBorder;
            cmdOk.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                                                   (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                                                    System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cmdOk.ForeColor = (Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
            cmdOk.Image = new Bitmap((inAppWindow.GetIconLocation()) + "OK.ico");
            cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            cmdOk.Location = new System.Drawing.Point(8, 9);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new System.Drawing.Size(68, 40);
            cmdOk.TabIndex = 25;
            cmdOk.Text = ResourceHandler.GetValue("Setting.Ok", Globals.GetInstance().Culture);
            cmdOk.TextAlign = ContentAlignment.BottomCenter;
            cmdOk.Click += new System.EventHandler(cmdOk_Click);

            //cmdCancel
            cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                                                      (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                                                       FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cmdCancel.ForeColor = (Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
            cmdCancel.Image = new Bitmap((inAppWindow.GetIconLocation()) + "Cancel.Ico");
            cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            // Placed at x = 80: OK starts at 8 and is 68 wide, ending at 76, which leaves a 4
            // pixel gap.
            cmdCancel.Location = new System.Drawing.Point(80, 9);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(68, 40);
            cmdCancel.TabIndex = 22;
            cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel", Globals.GetInstance().Culture); 
            cmdCancel.TextAlign = ContentAlignment.BottomCenter;
            cmdCancel.Click += new System.EventHandler(cmdCancel_Click);

            //Attach to Content Panel starts
            AttachToContentPanel(inAppWindow, ref inPanelContent, ref inPanelContentNavBar, ref inPanelCountryIdentifier);
            //Attach to Content Panel ends

        }
        /// <summary>
        ///  The Method clears all the pages and adds the UIVUArchiveOptions to the Content Page
        /// </summary>
        /// <param name="inAppWindow">Reference to MainWindow</param>
        ///<param name="inPanelContent">Reference to the Content Page</param>
        ///<param name="inPanelContentNavBar">Reference to the ContentNavBar Page</param>
        ///<param name="inPanelCountryIdentifier">Reference to the Panel CountryIdentifier</param>
        public void AttachToContentPanel( MainWindow inAppWindow,
                                          ref Panel inPanelContent,
                                          ref Panel inPanelContentNavBar,
                                          ref Panel inPanelCountryIdentifier)
        {

            // Clearing the content panel detaches whatever screen was shown before, without
            // disposing it, and leaves only this tab control.
            inPanelContent.SuspendLayout();
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(tbcVUArchOpt);
            inPanelContent.ResumeLayout();

            // The navigation bar gets only Cancel and OK, and Cancel is added first.
            inPanelContentNavBar.SuspendLayout();
            inPanelContentNavBar.Controls.Clear();
            inPanelContentNavBar.Controls.Add(cmdCancel);
            inPanelContentNavBar.Controls.Add(cmdOk);
           
            inPanelContentNavBar.ResumeLayout();

            // The country identifier panel is emptied and left blank while this screen is shown.
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();

            // Stored values are loaded only after the controls are on the panels. Tooltips are
            // added afterwards, and only if the Hint setting is on.
            UIVUArchiveOptions_Load();
            ToolTipUsage();

            // To provide context sensitive help for each User Control
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VUAS"]);
            // From now on MainWindow calls back into this instance: ReceiveCallback asks about
            // unsaved edits and ResultedCallback reports the last save result.
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
            inAppWindow.ResultListener = new ResultDelegate(ResultedCallback); 

        }
        /// <summary>
        /// Reads the stored options for Globals.OperCode into the controls and into the baseline
        /// fields, then captures each tab's update date. It runs at attach time, on Cancel, after a
        /// full OK save, after a failed save and after a successful auto-save, so it always
        /// discards unsaved edits.
        /// </summary>
        private void UIVUArchiveOptions_Load()
        {
            try
            {
                // Maps each parameter name to its value, so options below are looked up by name
                // rather than by row.
                Hashtable htbGetUserCheckBox = new Hashtable();
                DataSet odsInfo = new DataSet();

                string strOperCode = Globals.OperCode;
                htbGetUserCheckBox.Clear();
                // A result of 0 means odsInfo was filled. Any other value is an error code that
                // ErrorHandler turns into a message.
                int iResult = new BOSettings().GetVehicleUnitArchiveOptions(strOperCode, ref odsInfo);

                if (iResult == 0)
                {
                    // Hashtable.Add throws ArgumentException if a parameter name appears twice.
                    // The catch below then reports that the page failed to load.
                    for (int i = 0; i < odsInfo.Tables["KT_PARAM_SETTINGS"].Rows.Count;i++ )
                    {
                        htbGetUserCheckBox.Add(odsInfo.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"], odsInfo.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                    }

                    // Retrival inital values of Summery
                    this.chkVUSerialNumberSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchVUSerialNoSumm"]);
                    // Each option sets the control and then copies it into its baseline, so right
                    // after a load ReceiveCallback finds no changes. A name missing from the table
                    // yields null, which Convert.ToBoolean turns into false, leaving that box
                    // unchecked.
                    bVUSerialNumberSumm = chkVUSerialNumberSumm.Checked;

                    this.chkDownloadDateTimeSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchDownloadDateSumm"]);
                    bDownloadDateTimeSumm = chkDownloadDateTimeSumm.Checked;
                    
                    this.chkStatusActivityDataSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusActivityDataSumm"]);
                    bStatusActivityDataSumm = chkStatusActivityDataSumm.Checked;

                    this.chkFirstActivitySumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchFirstActivitySumm"]);
                    bFirstActivitySumm = chkFirstActivitySumm.Checked;

                    this.chkLastActivitySumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchLastActivitySumm"]);
                    bLastActivitySumm = chkLastActivitySumm.Checked;

                    this.chkStatusSpeedDataSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusSpeedDataSumm"]);
                    bStatusSpeedDataSumm = chkStatusSpeedDataSumm.Checked;
                    
                    this.chkStatusEventsAndFaultsDataSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusEventsFaultsDataSumm"]);
                    bStatusEventsAndFaultsDataSumm = chkStatusEventsAndFaultsDataSumm.Checked;
                    
                    this.chkStatusTechnicalDataSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusTechDataSumm"]);
                    bStatusTechnicalDataSumm = chkStatusTechnicalDataSumm.Checked;
                    
                    this.chkFileSizeSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchFileSizeSumm"]);
                    bFileSizeSumm = chkFileSizeSumm.Checked;
                    
                    this.chkFileNameSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchFileNameSumm"]);
                    bFileNameSumm = chkFileNameSumm.Checked;
                    
                    this.chkCommentSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchCommentSumm"]);
                    bCommentSumm = chkCommentSumm.Checked;
                    
                    this.chkArchiveDateSumm.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchArchiveDateSumm"]);
                    bArchiveDateSumm = chkArchiveDateSumm.Checked;

                    //Retrive initial values of Overview
                    this.chkVUSerialNumberOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchVUSerialNoOver"]);
                    bVUSerialNumberOver = chkVUSerialNumberOver.Checked;

                    this.chkDownloadDateTimeOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchDownloadDateOver"]);
                    bDownloadDateTimeOver = chkDownloadDateTimeOver.Checked;
                    
                    this.chkStatusActivityDataOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusActivityDataOver"]);
                    bStatusActivityDataOver = chkStatusActivityDataOver.Checked;

                    this.chkFirstActivityOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchFirstActivityOver"]);
                    bFirstActivityOver = chkFirstActivityOver.Checked;

                    this.chkLastActivityOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchLastActivityOver"]);
                    bLastActivityOver = chkLastActivityOver.Checked;

                    this.chkStatusSpeedDataOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusSpeedDataOver"]);
                    bStatusSpeedDataOver = chkStatusSpeedDataOver.Checked;
                    
                    this.chkStatusEventsAndFaultsDataOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusEventsFaultsDataOver"]);
                    bStatusEventsAndFaultsDataOver = chkStatusEventsAndFaultsDataOver.Checked;
                    
                    this.chkStatusTechnicalDataOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchStatusTechDataOver"]);
                    bStatusTechnicalDataOver = chkStatusTechnicalDataOver.Checked;
                    
                    this.chkFileSizeOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchFileSizeOver"]);
                    bFileSizeOver = chkFileSizeOver.Checked;
                    
                    this.chkFileNameOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchFileNameOver"]);
                    bFileNameOver = chkFileNameOver.Checked;
                    
                    this.chkCommentOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchCommentOver"]);
                    bCommentOver = chkCommentOver.Checked;

                    this.chkSpeedStartOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchSpeedStartOver"]);
                    bSpeedStartOver = chkSpeedStartOver.Checked;

                    this.chkSpeedEndOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchSpeedEndOver"]);
                    bSpeedEndOver = chkSpeedEndOver.Checked;

                    this.chkLastEventOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchLastEventOver"]);
                    bLastEventOver = chkLastEventOver.Checked;

                    this.chkLastFaultOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchLastFaultOver"]);
                    bLastFaultOver = chkLastFaultOver.Checked;
                    
                    this.chkArchiveDateOver.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchArchiveDateOver"]);
                    bArchiveDateOver = chkArchiveDateOver.Checked;

                    //Retrival values of Retrieval
                    this.chkPromptForArchiveDeletionRetr.Checked = System.Convert.ToBoolean(htbGetUserCheckBox["VUArchPromptForArchDelRetr"]);
                    // The same control-then-baseline pattern applies to the single Retrieval check
                    // box.
                    bPromptForArchiveDeletionRetr = chkPromptForArchiveDeletionRetr.Checked;

                    // A missing or blank parameter becomes an empty string here, because
                    // Convert.ToString of null gives "" and Trim removes padding.
                    strTargetDirectoryRetr = System.Convert.ToString(htbGetUserCheckBox["VUArchTargetDirRetr"]).Trim();

                    // With no stored directory, the text box falls back to the TISOffice_HOME
                    // registry value with "\RFS" appended. For example, a registry value of
                    // "D:\Data" gives "D:\Data\RFS".
                    if (strTargetDirectoryRetr == "")
                    {
                        this.txtTargetDirectoryRetr.Text = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common") + "\\RFS";//for fix 2729
                        // The baseline takes the fallback path as well, so showing a default does
                        // not by itself count as an edit in ReceiveCallback.
                        strTargetDirectoryRetr = txtTargetDirectoryRetr.Text;
                    }
                    else
                    {
                        this.txtTargetDirectoryRetr.Text = strTargetDirectoryRetr;
                    }

                    // Update dates are taken by row position, not by name: row 1 for Summary, row
                    // 0 for Overview and row 16 for Retrieval. This depends on the row order
                    // BOSettings returns. With fewer than 17 rows the indexer throws, and the
                    // catch reports a load failure.
                    dtVUArchOptSumm = System.Convert.ToDateTime(odsInfo.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString());

                    dtVUArchOptOver = System.Convert.ToDateTime(odsInfo.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());

                    dtVUArchOptRet = System.Convert.ToDateTime(odsInfo.Tables["KT_PARAM_SETTINGS"].Rows[16]["KF_UPDATE_DATE"].ToString());
                                             
                    
                }
                else if (iResult != 0)
                {
                    // On an error code the controls keep whatever they showed before. The user
                    // sees the ErrorHandler message for that code.
                    Logger.GetInstance().Log("Error :" + "+Problem with Loading values in CheckBoxes", "UIVUArchiveOptions_Load", "UIVUArchiveOptions.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(iResult,Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }          
            catch (Exception e)
            {
                // An exception part way through leaves earlier controls and baselines updated and
                // later ones unchanged.
                Logger.GetInstance().Log("Error :" + e.Message, "UIVUArchiveOptions_Load", "UIVUArchiveOptions.cs");
                MessageBox.Show(ResourceHandler.GetValue("VUArchiveOptions.FailsToLoadPage", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Validates the target directory first, then saves Summary, Overview and Retrieval in that
        /// order, stopping at the first tab that does not succeed. Tabs saved before the stop stay
        /// saved. For example, if Summary succeeds and Overview returns an error, Overview shows
        /// its message and reloads, Retrieval is skipped and no success message appears.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            //Save the parameters of all panels...
            m_bResult = false;
            // Clearing all three flags stops results from an earlier OK press or auto-save from
            // satisfying the checks below.
            m_bStatusTabSumm = false;
            m_bStatusTabOver = false;
            m_bStatusTabRetr = false;

            // An empty path blocks every save. Moving to tab 2 raises SelectedIndexChanged, so
            // with AutoSave on and m_selectedIndexValue at 0, the Summary tab is saved by that
            // handler before the message flow finishes.
            if(txtTargetDirectoryRetr.Text.Trim() == "")
            {
                MessageBox.Show(ResourceHandler.GetValue("UtilityExport.SelectFilePath", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                this.tbcVUArchOpt.SelectedIndex = 2;
                txtTargetDirectoryRetr.Focus();
            }
            else
            {
                // DirectoryInfo.Exists is false both for a missing folder and for a path that
                // names a file. Either case sends the user back to the Retrieval tab.
                DirectoryInfo objSourceDir = new DirectoryInfo(txtTargetDirectoryRetr.Text.Trim());
                if (!objSourceDir.Exists)
                {
                    MessageBox.Show(ResourceHandler.GetValue("Setting.ValidFolder" , Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName" , Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    this.tbcVUArchOpt.SelectedIndex = 2;
                    txtTargetDirectoryRetr.Focus();
                }
                else
                {
                    // Each later save runs only if every earlier one set its status flag. A
                    // failing save method shows its own message and reloads the page by itself.
                    SaveParametersTabSumm();
                    if (m_bStatusTabSumm)
                    {
                        SaveParametersTabOver();
                    }
                    if (m_bStatusTabSumm && m_bStatusTabOver)
                    {
                        SaveParametersTabRetr();
                    }

                    // Only a full three-tab success shows the saved message. The reload then
                    // re-reads all values and update dates, so the next save sends current dates.
                    if (m_bStatusTabSumm && m_bStatusTabOver && m_bStatusTabRetr)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("UserSetting.Save", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        UIVUArchiveOptions_Load();
                    }
                }
            }
        }
        /// <summary>
        /// Cancel saves nothing. Reloading puts back the stored values in both controls and
        /// baselines, which drops every unsaved edit on all three tabs.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            UIVUArchiveOptions_Load();
        }
        /// <summary>
        /// Sends the Summary check boxes and the Summary update date to BOSettings. It sets
        /// m_bResult and m_bStatusTabSumm true only on success. It is called by cmdOk_Click and by
        /// the tab-change handler, and both read the flags afterwards.
        /// </summary>
        public void SaveParametersTabSumm()
        {
            try
            {
                    // Both flags start false, so an exception or an error code leaves them false
                    // for the callers.
                    m_bResult = false;
                    Hashtable htbGetUserCheckBox = null;
                    m_bStatusTabSumm = false;
                    // A fresh value object; only the Summary properties and dtVUAOpt are set, and
                    // every other property keeps its default.
                    VOVUArchiveOptions objUserInput = new VOVUArchiveOptions();

                    // The update date captured at load goes back with the save, letting BOSettings
                    // compare it with the stored row.
                    objUserInput.dtVUAOpt = dtVUArchOptSumm;
                    //STARTS - For Checkbox Operations

                    objUserInput.VUSerialNumberSumm = this.chkVUSerialNumberSumm.Checked;
                    
                    objUserInput.DownloadDateTimeSumm = this.chkDownloadDateTimeSumm.Checked;
                    
                    objUserInput.StatusActivityDataSumm = this.chkStatusActivityDataSumm.Checked;
                
                    objUserInput.FirstActivitySumm = this.chkFirstActivitySumm.Checked;
                    
                    objUserInput.LastActivitySumm = this.chkLastActivitySumm.Checked;
                    
                    objUserInput.StatusSpeedDataSumm = this.chkStatusSpeedDataSumm.Checked;
                   
                    objUserInput.StatusEventsAndFaultsDataSumm = this.chkStatusEventsAndFaultsDataSumm.Checked;

                    objUserInput.StatusTechnicalDataSumm = this.chkStatusTechnicalDataSumm.Checked;
                    
                    objUserInput.FileSizeSumm = this.chkFileSizeSumm.Checked;
                   
                    objUserInput.FileNameSumm = this.chkFileNameSumm.Checked;
                    
                    objUserInput.CommentSumm = this.chkCommentSumm.Checked;

                    objUserInput.ArchiveDateTimeSumm = this.chkArchiveDateSumm.Checked;
                    
                    //ENDS - For Checkbox Operations
                
                  
                    string strOperCode = Globals.OperCode;
                    BOSettings boSettings = new BOSettings();
                    // Zero means saved. Any other value takes the branch that shows the
                    // "Conncurrency.error" message and reloads.
                    int iResult = boSettings.SaveVehicleUnitArchiveOptionsSumm(strOperCode, objUserInput);
                    
                    if (iResult == 0)
                    {
                        //Refreshing the Setting of the application.
                        boSettings.GetCurrentSettings(ref htbGetUserCheckBox);
                        // GetCurrentSettings fills a new table, and Globals.Settings is replaced
                        // with it. Later reads such as AutoSave and Hint then see the refreshed
                        // values.
                        Globals.GetInstance().Settings = htbGetUserCheckBox;
                        // m_bDirty is static, so clearing it here clears it for every instance of
                        // this class.
                        m_bDirty = false; m_bResult = true; m_bStatusTabSumm = true;
                        // Baselines are refreshed here only once m_flag is set. Otherwise the
                        // callers update them, or the next reload does.
                        if (m_flag)
                        {
                            bVUSerialNumberSumm = chkVUSerialNumberSumm.Checked;
                            bDownloadDateTimeSumm = chkDownloadDateTimeSumm.Checked;
                            bStatusActivityDataSumm = chkStatusActivityDataSumm.Checked;
                            bFirstActivitySumm = chkFirstActivitySumm.Checked;
                            bLastActivitySumm = chkLastActivitySumm.Checked;
                            bStatusSpeedDataSumm = chkStatusSpeedDataSumm.Checked;
                            bStatusEventsAndFaultsDataSumm = chkStatusEventsAndFaultsDataSumm.Checked;
                            bStatusTechnicalDataSumm = chkStatusTechnicalDataSumm.Checked;
                            bFileSizeSumm = chkFileSizeSumm.Checked;
                            bFileNameSumm = chkFileNameSumm.Checked;
                            bCommentSumm = chkCommentSumm.Checked;
                            bArchiveDateSumm = chkArchiveDateSumm.Checked;
                        }
                    }
                    else
                    {
                        // On a rejected save the reload puts back the stored values and a fresh
                        // update date. The user's unsaved Summary edits are lost.
                        Logger.GetInstance().Log("Error :" + "+Problem with Saving values", "SaveParametersTabSumm", "UIVUArchiveOptions.cs");
                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        UIVUArchiveOptions_Load();
                    }
            }
            catch (Exception e)
            {
                // After an exception the status flag stays false, so cmdOk_Click skips the
                // remaining tabs. No reload runs, so the controls keep the user's edits.
                Logger.GetInstance().Log("Error :" + e.Message, "SaveParametersTabSumm", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("VehicleUnitArchiveSettings.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        /// <summary>
        /// Same flow as SaveParametersTabSumm, but for the Overview check boxes, the Overview
        /// update date and m_bStatusTabOver.
        /// </summary>
        public void SaveParametersTabOver()
        {
            try
            {
                m_bResult = false;
                Hashtable htbGetUserCheckBox = null;
                m_bStatusTabOver = false;
                // Only the Overview properties and dtVUAOpt are filled; the Summary ones keep
                // their defaults.
                VOVUArchiveOptions objUserInput = new VOVUArchiveOptions();

                objUserInput.dtVUAOpt = dtVUArchOptOver;
                //STARTS - For Checkbox Operations
                objUserInput.VUSerialNumberOver = this.chkVUSerialNumberOver.Checked;

                objUserInput.DownloadDateTimeOver = this.chkDownloadDateTimeOver.Checked;

                objUserInput.StatusActivityDataOver = this.chkStatusActivityDataOver.Checked;

                objUserInput.FirstActivityOver = this.chkFirstActivityOver.Checked;

                objUserInput.LastActivityOver = this.chkLastActivityOver.Checked;

                objUserInput.StatusSpeedDataOver = this.chkStatusSpeedDataOver.Checked;

                objUserInput.StatusEventsAndFaultsDataOver = this.chkStatusEventsAndFaultsDataOver.Checked;

                objUserInput.StatusTechnicalDataOver = this.chkStatusTechnicalDataOver.Checked;

                objUserInput.FileSizeOver = this.chkFileSizeOver.Checked;

                objUserInput.FileNameOver = this.chkFileNameOver.Checked;

                objUserInput.CommentOver = this.chkCommentOver.Checked;

                objUserInput.SpeedStartOver = this.chkSpeedStartOver.Checked;

                objUserInput.SpeedEndOver = this.chkSpeedEndOver.Checked;

                objUserInput.LastEventOver = this.chkLastEventOver.Checked;

                objUserInput.LastFaultOver = this.chkLastFaultOver.Checked;

                objUserInput.ArchiveDateTimeOver = this.chkArchiveDateOver.Checked;

                //ENDS - For Checkbox Operations

                string strOperCode = Globals.OperCode;
                BOSettings boSettings = new BOSettings();
                // Zero means saved. Any other value shows the "Conncurrency.error" message and
                // reloads, dropping the Overview edits.
                int iResult = boSettings.SaveVehicleUnitArchiveOptionsOver(strOperCode, objUserInput);
                if (iResult == 0)
                {
                    boSettings.GetCurrentSettings(ref htbGetUserCheckBox);
                    Globals.GetInstance().Settings = htbGetUserCheckBox;
                    // The static dirty flag is cleared and the Overview status recorded. The
                    // baselines below are copied only when m_flag is set.
                    m_bDirty = false; m_bResult = true; m_bStatusTabOver = true;
                    if (m_flag)
                    {
                        bVUSerialNumberOver = chkVUSerialNumberOver.Checked;
                        bDownloadDateTimeOver = chkDownloadDateTimeOver.Checked;
                        bStatusActivityDataOver = chkStatusActivityDataOver.Checked;
                        bFirstActivityOver = chkFirstActivityOver.Checked;
                        bLastActivityOver = chkLastActivityOver.Checked;
                        bStatusSpeedDataOver = chkStatusSpeedDataOver.Checked;
                        bStatusEventsAndFaultsDataOver = chkStatusEventsAndFaultsDataOver.Checked;
                        bStatusTechnicalDataOver = chkStatusTechnicalDataOver.Checked;
                        bFileSizeOver = chkFileSizeOver.Checked;
                        bFileNameOver = chkFileNameOver.Checked;
                        bCommentOver = chkCommentOver.Checked;
                        bSpeedStartOver = chkSpeedStartOver.Checked;
                        bSpeedEndOver = chkSpeedEndOver.Checked;
                        bLastEventOver = chkLastEventOver.Checked;
                        bLastFaultOver = chkLastFaultOver.Checked;
                        bArchiveDateOver = chkArchiveDateOver.Checked;
                    }
                }
                else
                {
                    Logger.GetInstance().Log("Error :" + "+Problem with Saving values", "SaveParametersTabOver", "UIVUArchiveOptions.cs");
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UIVUArchiveOptions_Load();
                }
            }
            catch (Exception e)
            {
                // After an exception m_bStatusTabOver stays false, so cmdOk_Click does not go on
                // to Retrieval.
                Logger.GetInstance().Log("Error :" + e.Message, "SaveParametersTabSumm", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("VehUnitArchiveSetting.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Same flow as the other save methods, for the deletion prompt option, the target
        /// directory and the Retrieval update date. It sets m_bStatusTabRetr.
        /// </summary>
        public void SaveParametersTabRetr()
        {
            try
            {
                m_bResult = false;
                Hashtable htbGetUserCheckBox = null;
                m_bStatusTabRetr = false;
                VOVUArchiveOptions objUserInput = new VOVUArchiveOptions();

                objUserInput.dtVUAOpt = dtVUArchOptRet;
                //STARTS - For Checkbox Operations
                objUserInput.PromptForArchiveDelRetr = chkPromptForArchiveDeletionRetr.Checked;

                // The text goes out untrimmed, while the callers trim it only to test emptiness
                // and existence.
                objUserInput.TargetDirectoryRetr = txtTargetDirectoryRetr.Text;

                //ENDS - For Checkbox Operations

                string strOperCode = Globals.OperCode;
                BOSettings boSettings = new BOSettings();
                // Zero means saved. Any other value shows the "Conncurrency.error" message and
                // reloads, which restores the stored directory in the text box.
                int iResult = boSettings.SaveVehicleUnitArchiveOptionsRetr(strOperCode, objUserInput);
                if (iResult == 0)
                {
                    boSettings.GetCurrentSettings(ref htbGetUserCheckBox);
                    Globals.GetInstance().Settings = htbGetUserCheckBox;
                    // The dirty flag and status are set as in the other tabs. The text baseline is
                    // copied only when m_flag is set.
                    m_bDirty = false; m_bResult = true; m_bStatusTabRetr = true;
                    if (m_flag)
                    {
                        bPromptForArchiveDeletionRetr = chkPromptForArchiveDeletionRetr.Checked;
                        strTargetDirectoryRetr = txtTargetDirectoryRetr.Text;
                    }
                }
                else
                {
                    Logger.GetInstance().Log("Error :" + "+Problem with Saving values", "SaveParametersTabRetr", "UIVUArchiveOptions.cs");
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UIVUArchiveOptions_Load();
                }
            }
            catch (Exception e)
            {
                // After an exception m_bStatusTabRetr stays false, so cmdOk_Click shows no saved
                // message.
                Logger.GetInstance().Log("Error :" + e.Message, "SaveParametersTabSumm", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("VehUnitArchSetting.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// With AutoSave on, saves the tab being left, identified by m_selectedIndexValue, not by
        /// the new SelectedIndex. On success it moves m_selectedIndexValue to the new tab and
        /// reloads. If the save fails, the index stays on the old tab, so the next switch tries
        /// that tab again. With AutoSave off nothing is saved and m_selectedIndexValue does not
        /// move.
        /// </summary>
        private void tbcVUArchOpt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Save the tab being left when AutoSave is enabled
            if (Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]))
            {
                if (m_selectedIndexValue == 0)  //Summary
                {
                    //All panels implementation
                    m_bResult = true;
                    // The save resets m_bResult on entry, so after this call m_bResult holds the
                    // save's own outcome.
                    SaveParametersTabSumm();
                    //Saving the existing vales
                    bVUSerialNumberSumm = chkVUSerialNumberSumm.Checked;
                    // The baselines take the current controls whether or not the save succeeded,
                    // so an unsaved edit here no longer counts as dirty.
                    bDownloadDateTimeSumm = chkDownloadDateTimeSumm.Checked;
                    bStatusActivityDataSumm = chkStatusActivityDataSumm.Checked;
                    bFirstActivitySumm = chkFirstActivitySumm.Checked;
                    bLastActivitySumm = chkLastActivitySumm.Checked;
                    bStatusSpeedDataSumm = chkStatusSpeedDataSumm.Checked;
                    bStatusEventsAndFaultsDataSumm = chkStatusEventsAndFaultsDataSumm.Checked;
                    bStatusTechnicalDataSumm = chkStatusTechnicalDataSumm.Checked;
                    bFileSizeSumm = chkFileSizeSumm.Checked;
                    bFileNameSumm = chkFileNameSumm.Checked;
                    bCommentSumm = chkCommentSumm.Checked;
                    bArchiveDateSumm = chkArchiveDateSumm.Checked;

                    // Reloading after success re-reads the update dates, so the next save of this
                    // tab sends the date just written.
                    if ((m_bStatusTabSumm))
                    {
                        int i = tbcVUArchOpt.SelectedIndex;
                        m_selectedIndexValue = i;
                        this.UIVUArchiveOptions_Load();
                    }
                }
                else if (m_selectedIndexValue == 1) //Overview
                {
                    //All panels implementation
                    m_bResult = true;
                    // The Overview tab is being left. The save runs first, and the Overview
                    // baselines follow regardless of its result.
                    SaveParametersTabOver();
                    //Saving the existing vales
                    bVUSerialNumberOver = chkVUSerialNumberOver.Checked;
                    bDownloadDateTimeOver = chkDownloadDateTimeOver.Checked;
                    bStatusActivityDataOver = chkStatusActivityDataOver.Checked;
                    bFirstActivityOver = chkFirstActivityOver.Checked;
                    bLastActivityOver = chkLastActivityOver.Checked;
                    bStatusSpeedDataOver = chkStatusSpeedDataOver.Checked;
                    bStatusEventsAndFaultsDataOver = chkStatusEventsAndFaultsDataOver.Checked;
                    bStatusTechnicalDataOver = chkStatusTechnicalDataOver.Checked;
                    bFileSizeOver = chkFileSizeOver.Checked;
                    bFileNameOver = chkFileNameOver.Checked;
                    bCommentOver = chkCommentOver.Checked;
                    bSpeedStartOver = chkSpeedStartOver.Checked;
                    bSpeedEndOver = chkSpeedEndOver.Checked;
                    bLastEventOver = chkLastEventOver.Checked;
                    bLastFaultOver = chkLastFaultOver.Checked;
                    bArchiveDateOver = chkArchiveDateOver.Checked;

                    // Only a successful Overview save moves the remembered index and reloads.
                    if ((m_bStatusTabOver))
                    {
                        int i = tbcVUArchOpt.SelectedIndex;
                        m_selectedIndexValue = i;
                        this.UIVUArchiveOptions_Load();
                    }

                }
                else if (m_selectedIndexValue == 2) //Retrival
                {
                    //All panels implementation
                    m_bResult = true;
                    // Leaving Retrieval with AutoSave on sets m_flag. From then on the save
                    // methods refresh baselines themselves.
                    m_flag = true;

                    // An empty path cancels the save. If the user moved to another tab, the
                    // message appears and the code forces tab 2 back.
                    if (txtTargetDirectoryRetr.Text.Trim() == "")
                    {
                        // Setting SelectedIndex to 2 re-enters this handler with
                        // m_selectedIndexValue still 2 and SelectedIndex now 2. That second pass
                        // skips the message and only focuses the text box, so the message shows
                        // once.
                        if (tbcVUArchOpt.SelectedIndex != 2)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("UtilityExport.SelectFilePath", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            this.tbcVUArchOpt.SelectedIndex = 2;
                        }

                        txtTargetDirectoryRetr.Focus();
                    }
                    else
                    {
                        // A path that does not exist as a directory blocks the save the same way,
                        // pulling the user back to tab 2 once.
                        DirectoryInfo objSourceDir = new DirectoryInfo(txtTargetDirectoryRetr.Text.Trim());
                        if (!objSourceDir.Exists)
                        {
                            if (tbcVUArchOpt.SelectedIndex != 2)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("UtilityExport.foldExist" , Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName" , Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                this.tbcVUArchOpt.SelectedIndex = 2;
                            }

                            txtTargetDirectoryRetr.Focus();
                            // Returning keeps m_selectedIndexValue at 2, so the next switch
                            // validates Retrieval again.
                            return;
                        }
                        else
                        {
                            // The path exists, so Retrieval is saved. Its baselines are then set
                            // from the controls whatever the outcome.
                            SaveParametersTabRetr();
                            //Saving the existing vales
                            bPromptForArchiveDeletionRetr = chkPromptForArchiveDeletionRetr.Checked;
                            strTargetDirectoryRetr = txtTargetDirectoryRetr.Text;

                            if ((m_bStatusTabRetr))
                            {
                                int i = tbcVUArchOpt.SelectedIndex;
                                m_selectedIndexValue = i;
                                this.UIVUArchiveOptions_Load();
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Shows the folder dialog modally and copies a non-blank DirectoryPath into the read-only
        /// text box. The path check runs even when the dialog was not shown on this click, so it
        /// can reapply a path chosen earlier.
        /// </summary>
        private void m_cmdFilePath_Click(object sender, System.EventArgs e)
        {
            if (m_FolderBrowser == null)
            {
                m_FolderBrowser = new FolderBrowser();
            }
            // ShowDialog blocks until the dialog closes, and the flag is cleared straight after. A
            // click arriving while it is open skips the dialog.
            if (!m_bFolderBrowserOpen)
            {
                m_bFolderBrowserOpen = true;
                m_FolderBrowser.ShowDialog();
                m_bFolderBrowserOpen = false;
            }
            // A null or whitespace-only path leaves the text box unchanged.
            if ((m_FolderBrowser.DirectoryPath != null) && (m_FolderBrowser.DirectoryPath.Trim().Length > 0))
                txtTargetDirectoryRetr.Text = m_FolderBrowser.DirectoryPath;
        }
        /// <summary>
        /// MainWindow calls this to ask whether this screen has unsaved edits. It marks the static
        /// dirty flag if any control differs from its baseline, then asks the user. It returns
        /// cmdOk when the user answers Yes, and null when the user answers No or nothing changed.
        /// objRetVal is not read.
        /// </summary>
        public object ReceiveCallback(object objRetVal)
        {
            if (bVUSerialNumberSumm != chkVUSerialNumberSumm.Checked) m_bDirty = true;
            if (bDownloadDateTimeSumm != chkDownloadDateTimeSumm.Checked) m_bDirty = true;
            if (bStatusActivityDataSumm != chkStatusActivityDataSumm.Checked) m_bDirty = true;
            if (bFirstActivitySumm != chkFirstActivitySumm.Checked) m_bDirty = true;
            if (bLastActivitySumm != chkLastActivitySumm.Checked) m_bDirty = true;
            if (bStatusSpeedDataSumm != chkStatusSpeedDataSumm.Checked) m_bDirty = true;
            if (bStatusEventsAndFaultsDataSumm != chkStatusEventsAndFaultsDataSumm.Checked) m_bDirty = true;
            if (bStatusTechnicalDataSumm != chkStatusTechnicalDataSumm.Checked) m_bDirty = true;
            if (bFileSizeSumm != chkFileSizeSumm.Checked) m_bDirty = true;
            if (bFileNameSumm != chkFileNameSumm.Checked) m_bDirty = true;
            if (bCommentSumm != chkCommentSumm.Checked) m_bDirty = true;
            if (bArchiveDateSumm != chkArchiveDateSumm.Checked) m_bDirty = true;

            if (bVUSerialNumberOver != chkVUSerialNumberOver.Checked) m_bDirty = true;
            if (bDownloadDateTimeOver != chkDownloadDateTimeOver.Checked) m_bDirty = true;
            if (bStatusActivityDataOver != chkStatusActivityDataOver.Checked) m_bDirty = true;
            if (bFirstActivityOver != chkFirstActivityOver.Checked) m_bDirty = true;
            if (bLastActivityOver != chkLastActivityOver.Checked) m_bDirty = true;
            if (bStatusSpeedDataOver != chkStatusSpeedDataOver.Checked) m_bDirty = true;
            if (bStatusEventsAndFaultsDataOver != chkStatusEventsAndFaultsDataOver.Checked) m_bDirty = true;
            if (bStatusTechnicalDataOver != chkStatusTechnicalDataOver.Checked) m_bDirty = true;
            if (bFileSizeOver != chkFileSizeOver.Checked) m_bDirty = true;
            if (bFileNameOver != chkFileNameOver.Checked) m_bDirty = true;
            if (bCommentOver != chkCommentOver.Checked) m_bDirty = true;
            if (bSpeedStartOver != chkSpeedStartOver.Checked) m_bDirty = true;
            if (bSpeedEndOver != chkSpeedEndOver.Checked) m_bDirty = true;
            if (bLastEventOver != chkLastEventOver.Checked) m_bDirty = true;
            if (bLastFaultOver != chkLastFaultOver.Checked) m_bDirty = true;
            if (bArchiveDateOver != chkArchiveDateOver.Checked) m_bDirty = true;


            if (bPromptForArchiveDeletionRetr != chkPromptForArchiveDeletionRetr.Checked) m_bDirty = true;
            // String != compares by value, so retyping the same path counts as unchanged. A null
            // baseline against any text counts as changed.
            if (strTargetDirectoryRetr != txtTargetDirectoryRetr.Text) m_bDirty = true;

            // Only one prompt is shown, however many controls differ.
            if (m_bDirty)
            {
                // The flag is cleared before asking, so either answer resets it and the next call
                // starts again from the baselines.
                m_bDirty = false;
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The OK button object itself is returned, not a result value.
                    return cmdOk;
                }
                else
                {
                    return null;
                }
            }
            else
                return null;

        }
        /// <summary>
        /// Reports the latest save outcome to MainWindow as a boxed bool. objRetVal is not read.
        /// </summary>
        public object ResultedCallback(object objRetVal)
        {
            return m_bResult;
        }
       
       
        /// <summary>
        /// Adds hover hints to OK and Cancel when the Hint setting is on. It creates a new ToolTip
        /// on every call. Exceptions are logged and shown rather than passed to
        /// AttachToContentPanel.
        /// </summary>
        private void ToolTipUsage()
        {
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UIVUArchiveOptions.cs");
                
                // Convert.ToBoolean returns false for a missing Hint entry, so no tooltips are
                // added in that case.
                bool bToolTip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (bToolTip)
                {
                    ToolTip oToolTip = new ToolTip();
                    // Times are in milliseconds: a tip shows after 200, stays 5000, and moving
                    // between the two buttons reshows after 500. ShowAlways lets tips appear even
                    // when the window is not active.
                    oToolTip.AutoPopDelay = 5000;
                    oToolTip.InitialDelay = 200;
                    oToolTip.ReshowDelay = 500;
                    oToolTip.ShowAlways = true;
                    oToolTip.SetToolTip(cmdOk, ResourceHandler.GetValue("Setting.OkTool", Globals.GetInstance().Culture));
                    oToolTip.SetToolTip(cmdCancel, ResourceHandler.GetValue("Setting.CancelTool", Globals.GetInstance().Culture));
                }

            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error :" + e.Message, "ToolTipUsage", "UIVUArchiveOptions.cs");
                MessageBox.Show(ResourceHandler.GetValue("ComapnySetting.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
       

     
        /// <summary>
        /// Static, so it is shared by every instance of this screen. ReceiveCallback sets it from
        /// the baseline comparisons and clears it before prompting, and each successful save clears
        /// it too.
        /// </summary>
        private static bool m_bDirty=false; // This flag is used to store vaule to find any changes has been done in CheckBoxes
      
        private void InitializeComponent()
	    {
        }

    }
}
