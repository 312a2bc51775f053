/*
 * Loads the archived driver card files for the given drivers and date range into a checkable list,
 * and retrieves the checked files marked Ready to a target path through BOArchive. The constructor
 * builds the controls, moves them into the host window's shared panels through
 * AttachToContentPanel, and then fills the list. FillDCFilelist keeps the DataSet, and each list
 * item's Tag holds its row index in that DataSet. Start leads to RetriveFile, which sends one
 * string array per Ready item to GetRetrivalFile, updates the counters and progress bar, and opens
 * the retrieval protocol report after any success. Both Back and the report path replace this
 * screen within the same panels.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Microsoft.Win32;
using System.Drawing;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Collections;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UIDCAuthArchRetrieval.
    /// </summary>
    public class UIDCAuthArchRetrieval
    {
        /// <summary>
        /// Maximum characters per line in WrapWords; RetriveFile also uses it as array index 15.
        /// </summary>
        private const int m_maxWidth = 15;
        private Panel pnlContent;
        private Panel pnlContentNavBar;
        private Panel pnlCountryIdentifier;

        /// <summary>
        /// Subitem layout of every item: 0 is the empty item text under the checkbox column, 1
        /// name, 2 original file name, 3 driver card number, 4 size with a " KB" suffix, 5
        /// formatted archive date, 6 status text, 7 download ID, 8 transfer comment. RetriveFile
        /// reads these positions directly, so the column order must stay in step with
        /// FillDCFilelist.
        /// </summary>
        private System.Windows.Forms.ListView m_lvwDCDownloadfiles;
        /// <summary>
        /// Replaced by the window passed to the constructor and again in AttachToContentPanel.
        /// </summary>
        private MainWindow m_AppWindow = new MainWindow();
        private System.Windows.Forms.TextBox m_txtKBTransfered;
        private System.Windows.Forms.TextBox m_txtFileTransfered;
        private System.Windows.Forms.Label m_lblKBTransfered;
        private System.Windows.Forms.Label m_lblFileTransfered;
        private System.Windows.Forms.TextBox m_txtKBtoTransfered;
        private System.Windows.Forms.TextBox m_txtFiletotransfered;
        private System.Windows.Forms.Label m_lblKBtoTransfered;
        private System.Windows.Forms.Label m_lblFiletoTransfered;
        private System.Windows.Forms.GroupBox m_grpDCDownloadfiles;
        private System.Windows.Forms.Button m_cmdStart;
        private System.Windows.Forms.Button m_cmdBack;
        private System.Windows.Forms.TextBox m_txtStatus;
        private System.Windows.Forms.Label m_lblStatus;
        private System.Windows.Forms.Label m_lblRetStatus;
        private System.Windows.Forms.Panel m_PanelContent;
        private System.Windows.Forms.Panel m_PanelContentNavigation;
        private System.Windows.Forms.Panel m_PanelCountryIdentifier;
        /// <summary>
        /// Hidden until Start is pressed. RetriveFile advances it by ten per retrieved file and
        /// hides it again at the end or on any error.
        /// </summary>
        private System.Windows.Forms.ProgressBar m_prgbrTransferFile;
        private DateTime m_dtCurrentDateServer = System.DateTime.Now;
        /// <summary>
        /// Passed unchanged to the retrieval protocol report after a successful run.
        /// </summary>
        private string m_strSiteID;
        /// <summary>
        /// Set to true when the target path is the literal "IFS" and never reset on this instance.
        /// It is passed to every later GetRetrivalFile call.
        /// </summary>
        private bool IsForEvaluation = false;
        private DBMaster m_DBMaster = new DBMaster();
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Driver list, target path and date range come from the constructor. They are reused both
        /// for the file query and for the report.
        /// </summary>
        private string[] m_arrDriverList = null;
        private string m_strTargetPath = null;
        private string m_strStartDate;
        private string m_strEndDate;
        DataSet DsTimestamp = new DataSet();
        /// <summary>
        /// Scratch value reused for each row while the list fills; it holds that row's size in KB
        /// rounded to two places.
        /// </summary>
        private decimal m_FileSize = 0;
        /// <summary>
        /// Running sum of the rounded KB sizes of Ready rows. It starts at zero and is only added
        /// to in FillDCFilelist, which the constructor calls once.
        /// </summary>
        private decimal m_fileSizeinKB = 0;
        /// <summary>
        /// KB total of files sent for retrieval on this screen. It carries over across repeated
        /// Start clicks because it is never reset.
        /// </summary>
        private decimal fileSizeTrans = 0;
        /// <summary>
        /// Static, so it is shared by every instance. After the list fills, it holds the formatted
        /// archive date of the last row that was read.
        /// </summary>
        public static string strArchiveDate = null;
        /// <summary>
        /// Count of successful retrievals on this screen. Like fileSizeTrans, it accumulates across
        /// Start clicks.
        /// </summary>
        private int m_fileTransfered = 0;

        
        /// <summary>
        /// All, None and Individual bulk-check or uncheck the list. ItemCheck switches the choice
        /// back to Individual once the user changes a single box.
        /// </summary>
        private RadioButton m_rdbNone;
        private RadioButton m_rdbIndividual;
        private RadioButton m_rdbAll;
        /// <summary>
        /// Decides whether each request carries "Y" or "N" in slot 5 and is passed to
        /// GetRetrivalFile. When the prompt setting is off it is false, and on the "IFS" path it
        /// keeps its previous value.
        /// </summary>
        private bool IsDeleteArcFile = false;
        /// <summary>
        /// Rows from GetDCFilelist. The index in each list item's Tag points into Tables[0], so
        /// this DataSet must stay unchanged while the list exists.
        /// </summary>
        private DataSet m_dsFilelist = null;
        private DataView dvLockStatus = null;
        /// <summary>
        /// Holds the last lock flag read or written: "Y" means locked, and any other value is shown
        /// as Ready.
        /// </summary>
        private string m_strLockstatus = null;
        private string strDownloadID = null;
        /// <summary>
        /// Last BOArchive result. It is overwritten by every call, so only the most recent outcome
        /// is kept.
        /// </summary>
        private int retVal = 0;
        private int m_lastItem = 0;
        private int m_lastSubItem = 0;
        /// <summary>
        /// Public and static, so code outside this class can clear it. RetriveFile sets it to true
        /// before each run and reads it after the report is built, to choose between the report and
        /// the previous screen.
        /// </summary>
        public static bool m_status = true;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The host panels arrive by ref and are stored for later screen swaps. If anything throws
        /// during setup, the exception is logged with a generic error box, and whatever was already
        /// built stays on screen.
        /// </summary>
        public UIDCAuthArchRetrieval(MainWindow inAppWindow, ref Panel inpnlContent, ref Panel inpnlContentNavBar, ref Panel inpnlCountryIdentifier, string[] arrDriverList,bool m_ClientPC,string strTargetPath, string strStartDate, string strEndDate, string strSiteCode)
        {
            try
            {
                // These must be stored before FillDCFilelist runs at the end, because the query
                // and later the report read them.
                m_arrDriverList = arrDriverList;
                m_strTargetPath = strTargetPath;
                m_strStartDate = strStartDate;
                m_strEndDate = strEndDate;
                m_strSiteID = strSiteCode;

                // These private panels get the controls first, but adding the same controls to the
                // host panels in AttachToContentPanel moves them out, because a WinForms control
                // has only one parent.
                pnlContent = new Panel();
                pnlContentNavBar = new Panel();
                pnlCountryIdentifier = new Panel();

                m_txtKBTransfered = new System.Windows.Forms.TextBox();
                m_txtFileTransfered = new System.Windows.Forms.TextBox();
                m_lblKBTransfered = new System.Windows.Forms.Label();
                m_lblFileTransfered = new System.Windows.Forms.Label();
                m_txtKBtoTransfered = new System.Windows.Forms.TextBox();
                m_txtFiletotransfered = new System.Windows.Forms.TextBox();
                m_lblKBtoTransfered = new System.Windows.Forms.Label();
                m_lblFiletoTransfered = new System.Windows.Forms.Label();
                m_grpDCDownloadfiles = new System.Windows.Forms.GroupBox();
                m_cmdStart = new System.Windows.Forms.Button();
                m_cmdBack = new System.Windows.Forms.Button();
                m_txtStatus = new System.Windows.Forms.TextBox();
                m_lblStatus = new System.Windows.Forms.Label();
                m_lblRetStatus = new System.Windows.Forms.Label();
                m_prgbrTransferFile = new System.Windows.Forms.ProgressBar();
                m_rdbNone = new RadioButton();
                m_rdbIndividual = new RadioButton();
                m_rdbAll = new RadioButton();

                // The radios sit in one row inside the group box, at x 20 (All), 120 (Individual)
                // and 230 (None). Individual starts checked, so the list opens with nothing
                // ticked.
                m_rdbNone.Location = new System.Drawing.Point(230, 30);
                m_rdbNone.Name = "m_rdbNone";
                m_rdbNone.Size = new System.Drawing.Size(100, 20);
                m_rdbNone.TabIndex = 2;
                m_rdbNone.Text = ResourceHandler.GetValue("DriverReport.None", Globals.GetInstance().Culture);
                m_rdbNone.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_rdbNone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.m_rdbNone.Click += new System.EventHandler(this.m_rdbNone_Click);
                m_rdbNone.Visible = true;

                m_rdbIndividual.Location = new System.Drawing.Point(120, 30);
                m_rdbIndividual.Name = "m_rdbIndividual";
                m_rdbIndividual.Size = new System.Drawing.Size(100, 20);
                m_rdbIndividual.TabIndex = 1;
                m_rdbIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual", Globals.GetInstance().Culture);
                m_rdbIndividual.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_rdbIndividual.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_rdbIndividual.Checked = true;
                this.m_rdbIndividual.Click += new System.EventHandler(this.m_rdbIndividual_Click);
                m_rdbIndividual.Visible = true;

                m_rdbAll.Location = new System.Drawing.Point(20, 30);
                m_rdbAll.Name = "m_rdbAll";
                m_rdbAll.Size = new System.Drawing.Size(80, 20);
                m_rdbAll.TabIndex = 0;
                m_rdbAll.Text = ResourceHandler.GetValue("DriverReport.All", Globals.GetInstance().Culture);
                m_rdbAll.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_rdbAll.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                this.m_rdbAll.Click += new System.EventHandler(this.m_rdbAll_Click);
                m_rdbAll.Visible = true;

                m_AppWindow = inAppWindow;

                // Details view with gridlines and per-row checkboxes. Checked items are what Start
                // works on.
                m_lvwDCDownloadfiles = new System.Windows.Forms.ListView();
                m_lvwDCDownloadfiles.Location = new System.Drawing.Point(23, 70);
                m_lvwDCDownloadfiles.Name = "m_lvwDCDownloadfiles";
                m_lvwDCDownloadfiles.Size = new System.Drawing.Size(730, 230);
                m_lvwDCDownloadfiles.TabIndex = 0;
                m_lvwDCDownloadfiles.View = System.Windows.Forms.View.Details;
                m_lvwDCDownloadfiles.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_lvwDCDownloadfiles.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_lvwDCDownloadfiles.GridLines = true;
                m_lvwDCDownloadfiles.CheckBoxes = true;
                // Column clicks re-sort the list with the string comparer defined below.
                m_lvwDCDownloadfiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvwArchFileList_ColumnClicked);
                m_lvwDCDownloadfiles.FullRowSelect = true;
                // Any change to a box, including the bulk changes made by the radios, goes through
                // this handler.
                m_lvwDCDownloadfiles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_lvwDCDownloadfiles_ItemCheck);
                m_lvwDCDownloadfiles.ShowItemToolTips = true;

                // Column 0 is kept 20 pixels wide because it only shows the checkbox; the item
                // text itself stays empty.
                m_lvwDCDownloadfiles.Columns.Add("", 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[0].Width = 20;

                m_lvwDCDownloadfiles.Columns.Add(ResourceHandler.GetValue("RetrievalDC.Name", Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[1].Width = 120;

                m_lvwDCDownloadfiles.Columns.Add(ResourceHandler.GetValue("RetrievalDC.FileName", Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[2].Width = 130;

                m_lvwDCDownloadfiles.Columns.Add(ResourceHandler.GetValue("RetrievalDC.DriverCardNo", Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[3].Width = 120;

                m_lvwDCDownloadfiles.Columns.Add(ResourceHandler.GetValue("RetrievalDC.FileSize", Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[4].Width = 120;

                m_lvwDCDownloadfiles.Columns.Add(ResourceHandler.GetValue("RetrievalDC.ArchiveDate", Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[5].Width = 120;

                m_lvwDCDownloadfiles.Columns.Add(ResourceHandler.GetValue("RetrievalDC.RetStatus", Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[6].Width = 100;

                // Columns 7 and 8 have zero width. They carry the download ID and transfer comment
                // so RetriveFile can read them from the item without showing them.
                m_lvwDCDownloadfiles.Columns.Add("", 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[7].Width = 0;

                m_lvwDCDownloadfiles.Columns.Add("", 100, HorizontalAlignment.Left);
                m_lvwDCDownloadfiles.Columns[8].Width = 0;

                components = new System.ComponentModel.Container();
                toolTip1 = new System.Windows.Forms.ToolTip(this.components);

                // The counter boxes are read-only and laid out in two rows, files at y 447 and KB
                // at y 503. The left pair shows what remains and the right pair shows what has
                // been transferred.
                m_txtKBTransfered.Location = new System.Drawing.Point(540, 503);
                m_txtKBTransfered.Name = "m_txtKBTransfered";
                m_txtKBTransfered.TabIndex = 25;
                m_txtKBTransfered.Text = "";
                m_txtKBTransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_txtKBTransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_txtKBTransfered.ReadOnly = true;

                m_txtFileTransfered.Location = new System.Drawing.Point(540, 447);
                m_txtFileTransfered.Name = "m_txtFileTransfered";
                m_txtFileTransfered.TabIndex = 24;
                m_txtFileTransfered.Text = "";
                m_txtFileTransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_txtFileTransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_txtFileTransfered.ReadOnly = true;

                m_lblKBTransfered.Location = new System.Drawing.Point(388, 503);
                m_lblKBTransfered.Size=new System.Drawing.Size(210,23);
                m_lblKBTransfered.Name = "m_lblKBTransfered";
                m_lblKBTransfered.TabIndex = 23;
                m_lblKBTransfered.Text = ResourceHandler.GetValue("RetrievalDC.Kbytestransferred", Globals.GetInstance().Culture);
                m_lblKBTransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_lblKBTransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                m_lblFileTransfered.Location = new System.Drawing.Point(388, 447);
                m_lblFileTransfered.Size=new System.Drawing.Size(210,23);
                m_lblFileTransfered.Name = "m_lblFileTransfered";
                m_lblFileTransfered.TabIndex = 22;
                m_lblFileTransfered.Text = ResourceHandler.GetValue("RetrievalDC.Filestransferred", Globals.GetInstance().Culture);
                m_lblFileTransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_lblFileTransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                m_txtKBtoTransfered.Location = new System.Drawing.Point(256, 503);
                m_txtKBtoTransfered.Name = "m_txtKBtoTransfered";
                m_txtKBtoTransfered.TabIndex = 21;
                m_txtKBtoTransfered.Text = "";
                m_txtKBtoTransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_txtKBtoTransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_txtKBtoTransfered.ReadOnly = true;

                m_txtFiletotransfered.Location = new System.Drawing.Point(256, 447);
                m_txtFiletotransfered.Name = "m_txtFiletotransfered";
                m_txtFiletotransfered.TabIndex = 20;
                m_txtFiletotransfered.Text = "";
                m_txtFiletotransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_txtFiletotransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_txtFiletotransfered.ReadOnly = true;

                m_lblKBtoTransfered.Location = new System.Drawing.Point(92, 503);
                m_lblKBtoTransfered.Size = new System.Drawing.Size(210, 23);
                m_lblKBtoTransfered.Name = ResourceHandler.GetValue("RetrievalDC.Kbytestransferred", Globals.GetInstance().Culture);
                m_lblKBtoTransfered.TabIndex = 19;
                m_lblKBtoTransfered.Text = ResourceHandler.GetValue("RetrievalDC.KBytestobetransferred", Globals.GetInstance().Culture);
                m_lblKBtoTransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_lblKBtoTransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                m_lblFiletoTransfered.Location = new System.Drawing.Point(92, 447);
                m_lblFiletoTransfered.Size = new System.Drawing.Size(210, 23);
                m_lblFiletoTransfered.Name = "m_lblFiletoTransfered";
                m_lblFiletoTransfered.TabIndex = 18;
                m_lblFiletoTransfered.Text = ResourceHandler.GetValue("RetrievalDC.Filestobetransferred", Globals.GetInstance().Culture);
                m_lblFiletoTransfered.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_lblFiletoTransfered.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                // The group box holds the list and the three radios, so those controls move
                // together with it.
                m_grpDCDownloadfiles.Controls.Add(this.m_lvwDCDownloadfiles);
                m_grpDCDownloadfiles.Location = new System.Drawing.Point(48, 120);
                m_grpDCDownloadfiles.Name = "m_grpDCDownloadfiles";
                m_grpDCDownloadfiles.Size = new System.Drawing.Size(780, 315);
                m_grpDCDownloadfiles.TabIndex = 17;
                m_grpDCDownloadfiles.TabStop = false;
                m_grpDCDownloadfiles.Text = ResourceHandler.GetValue("RetrievalDC.DCArchivedfiles", Globals.GetInstance().Culture);
                m_grpDCDownloadfiles.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_grpDCDownloadfiles.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_grpDCDownloadfiles.Controls.Add(m_rdbAll);
                m_grpDCDownloadfiles.Controls.Add(m_rdbIndividual);
                m_grpDCDownloadfiles.Controls.Add(m_rdbNone);

                // The Start button is not placed on either private panel; it only appears once
                // AttachToContentPanel puts it in the host navigation panel.
                m_cmdStart.BackColor = System.Drawing.SystemColors.ActiveBorder;
                // The icon path is built by plain concatenation, so IconLocation must already end
                // with a path separator or the Bitmap load throws into the constructor's catch.
                m_cmdStart.Image = new Bitmap(Globals.GetInstance().IconLocation + "OK.ico");
                m_cmdStart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                m_cmdStart.Location = new System.Drawing.Point(113, 9);
                m_cmdStart.Name = "m_cmdCancel";
                m_cmdStart.Size = new System.Drawing.Size(68, 40);
                m_cmdStart.TabIndex = 0;
                m_cmdStart.Text = ResourceHandler.GetValue("RetrievalDC.Start", Globals.GetInstance().Culture);
                m_cmdStart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                m_cmdStart.Click += new System.EventHandler(this.m_cmdStart_Click);
                m_cmdStart.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_cmdStart.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

                m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
                m_cmdBack.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_cmdBack.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                m_cmdBack.Image = new Bitmap(inAppWindow.GetIconLocation() + "ARW04LT.ICO");
                m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                m_cmdBack.Location = new System.Drawing.Point(21, 9);
                m_cmdBack.Name = "m_cmdBack";
                m_cmdBack.Size = new System.Drawing.Size(68, 40);
                m_cmdBack.TabIndex = 39;
                m_cmdBack.Text = ResourceHandler.GetValue("TcoDO.Back", Globals.GetInstance().Culture);
                m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                m_cmdBack.Click += new System.EventHandler(this.CommandBack_Clicked);

                m_txtStatus.Location = new System.Drawing.Point(200, 66);
                m_txtStatus.Name = "m_txtStatus";
                m_txtStatus.Size = new System.Drawing.Size(380, 24);
                m_txtStatus.TabIndex = 15;
                m_txtStatus.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_txtStatus.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_txtStatus.Text = "";
                m_txtStatus.ReadOnly = true;

                m_lblStatus.Location = new System.Drawing.Point(60, 66);
                m_lblStatus.Name = "m_lblStatus";
                m_lblStatus.TabIndex = 14;
                m_lblStatus.Text = ResourceHandler.GetValue("RetrievalDC.RetStatus", Globals.GetInstance().Culture);
                m_lblStatus.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["Content"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                m_lblStatus.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                m_lblStatus.Size = new System.Drawing.Size(398, 24);
                
                // For Progress Bar 
                m_prgbrTransferFile.Location = new System.Drawing.Point(200, 33);
                m_prgbrTransferFile.Name = "m_prgbrTransferFile";
                m_prgbrTransferFile.Size = new System.Drawing.Size(380, 23);
                m_prgbrTransferFile.Minimum = 0;
                m_prgbrTransferFile.Maximum = 100;
                m_prgbrTransferFile.Value = 0;
                m_prgbrTransferFile.Step = 1;
                m_prgbrTransferFile.Visible = false;

                this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
                // These are the same control instances later added to the host panel, so this list
                // and the one in AttachToContentPanel should be kept in step.
                pnlContent.Controls.AddRange(new Control[] { m_txtKBTransfered, m_txtFileTransfered, m_lblKBTransfered, m_lblFileTransfered, m_txtKBtoTransfered, m_txtFiletotransfered, m_txtFiletotransfered, m_lblKBtoTransfered, m_lblFiletoTransfered, m_grpDCDownloadfiles, m_txtStatus, m_lblStatus,m_prgbrTransferFile });

                pnlContent.Location = new System.Drawing.Point(200, 146);
                pnlContent.Name = "pnlContent";
                pnlContent.Size = new System.Drawing.Size(880, 580);
                pnlContent.TabIndex = 0;

                // The navigation bar gets a fixed blue background with the navigation font, and
                // the Back button is placed on it first.
                pnlContentNavBar.BackColor = Color.FromArgb(51, 102, 153);
                pnlContentNavBar.Location = new System.Drawing.Point(144, 90);
                pnlContentNavBar.Name = "panelContentNavBar";
                pnlContentNavBar.Size = new System.Drawing.Size(666, 54);
                pnlContentNavBar.Font = new Font(
                    Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                    (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                    FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                pnlContentNavBar.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
                pnlContentNavBar.Controls.Add(m_cmdBack);

                // The controls are attached before the list is filled, so the wait cursor and any
                // load error box appear with the screen already in place.
                AttachToContentPanel(m_AppWindow,  ref inpnlContent, ref inpnlContentNavBar, ref inpnlCountryIdentifier);

                // The tooltips are added after both buttons exist, since ToolTipUsage refers to
                // them.
                FillDCFilelist();
                ToolTipUsage();

                // Points context-sensitive help at the topic stored under "RET" for as long as
                // this screen is shown.
                Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["RET"]); //Assigning Context ID for Context Sensitive Help
            }
            catch (Exception ex)
            {
                // Only the generic message reaches the user; the exception text goes to the log.
                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "UIDCAuthArchRetrieval", "UIDCAuthArchRetrieval");
            }
        }
        
        /// <summary>
        /// Swaps this screen into the host window. Each host panel is cleared before the new
        /// controls are added, and the country panel is left empty. The window's callback and
        /// result listeners are also replaced, so only this instance answers them afterwards.
        /// </summary>
        public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
        {
            m_AppWindow = inAppWindow;

            m_PanelContent = inPanelContent;
            m_PanelContentNavigation = inPanelContentNavigation;
            m_PanelCountryIdentifier = inPanelCountryIdentifier;

            // Clearing first removes the previous screen's controls so they cannot overlap this
            // layout.
            inPanelContent.Controls.Clear();
            
            inPanelContent.Controls.AddRange(new Control[] { m_txtKBTransfered, m_txtFileTransfered, m_lblKBTransfered, m_lblFileTransfered, m_txtKBtoTransfered, m_txtFiletotransfered, m_txtFiletotransfered, m_lblKBtoTransfered, m_lblFiletoTransfered, m_grpDCDownloadfiles, m_txtStatus, m_lblStatus, m_prgbrTransferFile });

            inPanelContentNavigation.Controls.Clear();

            // Start is added before Back, and both keep the positions set in the constructor: Back
            // at x 21 and Start at x 113.
            inPanelContentNavigation.Controls.Add(this.m_cmdStart);
            inPanelContentNavigation.Controls.Add(this.m_cmdBack);

            inPanelCountryIdentifier.Controls.Clear();

            // Any listeners set by an earlier screen are overwritten. ResultedCallback then
            // reports m_bResult to the window.
            m_AppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
            m_AppWindow.ResultListener = new ResultDelegate(ResultedCallback);
        }
        
        #region Fill ListView
        /// <summary>
        /// This methods fill the list with the values based on the seleted driver..
        /// </summary>
        private void FillDCFilelist()
        {
            // The wait cursor is shown while the query runs.
            Cursor.Current = Cursors.WaitCursor;
            string strStatusReady = ResourceHandler.GetValue("RetrievalDC.Ready", Globals.GetInstance().Culture);
            string strLocked = ResourceHandler.GetValue("RetrievalDC.LockedForRetrieval", Globals.GetInstance().Culture);
            // Counts the rows marked Ready; this count becomes the files-to-transfer figure.
            int iFileAvailableForTransfer = 0;

            try
            {
                m_dsFilelist = new DataSet();
                // Fills m_dsFilelist for the stored drivers and date range. Any result other than
                // SUCCESS leaves the list empty and both to-transfer boxes blank, with no message.
                retVal = (new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOArchive()).GetDCFilelist(ref m_dsFilelist, m_arrDriverList, m_strStartDate, m_strEndDate);
                if (retVal == Globals.SUCCESS)
                {
                    // Rows with no columns are skipped. Every other row becomes one list item in
                    // table order, and the item's Tag keeps its row index for the lookup in RetriveFile.
                    for (int counter = 0; counter < m_dsFilelist.Tables[0].Rows.Count; counter++)
                    {
                        if (m_dsFilelist.Tables[0].Rows[counter].ItemArray.Length > 0)
                        {
                            ListViewItem li = new ListViewItem();
                            li.Tag = counter;
                            li.SubItems.Add(m_dsFilelist.Tables[0].Rows[counter]["WholeName"].ToString());
                            li.SubItems.Add(m_dsFilelist.Tables[0].Rows[counter]["KF_ORIGINAL_FILENAME"].ToString());
                            li.SubItems.Add(m_dsFilelist.Tables[0].Rows[counter]["KF_DRIVERCARD_NO"].ToString());
                            // Sizes come from the database in bytes and are converted here. For
                            // example, 1536 bytes becomes 1.5 and 1000 bytes becomes 0.9765625,
                            // rounded to 0.98. An empty size or date value makes Convert throw,
                            // which ends the fill at that row through the catch below, and the
                            // totals boxes are then never set.
                            m_FileSize = Convert.ToDecimal(m_dsFilelist.Tables[0].Rows[counter]["KF_FILE_SIZE"].ToString());
                            // In dBase size is maintained in Bytes
                            m_FileSize = m_FileSize / 1024;
                            // decimal.Round with two places uses round-half-to-even, so 0.125
                            // becomes 0.12 and 0.135 becomes 0.14.
                            m_FileSize = decimal.Round(m_FileSize, 2);
                            li.SubItems.Add(Convert.ToString(m_FileSize) + " KB");
                            // The stored date is parsed and then reformatted through
                            // CommonFunctions.DateToString, so the list shows the application's
                            // own date format.
                            strArchiveDate = m_dsFilelist.Tables[0].Rows[counter]["KF_ARCHIVE_DATE"].ToString();
                            DateTime dt = Convert.ToDateTime(strArchiveDate);
                            strArchiveDate = CommonFunctions.DateToString(dt);
                            li.SubItems.Add(strArchiveDate);
                            m_strLockstatus = m_dsFilelist.Tables[0].Rows[counter]["KF_LOCK_STATUS"].ToString();

                            // Only "Y" counts as locked. Any other value, including an empty one,
                            // is shown as Ready and is added to the KB and file totals.
                            if (m_strLockstatus == "Y")
                            {
                                li.SubItems.Add(strLocked);
                            }
                            else
                            {
                                // Locked rows are left out of both totals. For example, Ready
                                // files of 1.5 KB and 0.98 KB with one locked file give 2.48 and
                                // 2.
                                m_fileSizeinKB = m_fileSizeinKB + m_FileSize;
                                li.SubItems.Add(strStatusReady);
                                iFileAvailableForTransfer++;
                            }
                            // The download ID goes into hidden column 7, and RetriveFile passes it
                            // on as the first array entry.
                            strDownloadID = m_dsFilelist.Tables[0].Rows[counter]["KF_DOWNLOAD_ID"].ToString();


                            li.SubItems.Add(strDownloadID);
                            li.SubItems.Add(m_dsFilelist.Tables[0].Rows[counter]["KF_TRANSFER_COMMENT"].ToString());
                            m_lvwDCDownloadfiles.Items.Add(li);
                        }
                    }
                    // These texts are parsed back as numbers in RetriveFile, so they must stay
                    // plain numbers without units.
                    m_txtKBtoTransfered.Text = Convert.ToString(m_fileSizeinKB);
                    m_txtFiletotransfered.Text = Convert.ToString(iFileAvailableForTransfer);
                }
            }
            catch (Exception ex)
            {
                // The load error is logged and shown; the items added before the failure stay in
                // the list.
                Logger.GetInstance().Log("Error :" + ex.Message, "LoadList", "UIDCAuthArchRetrieval.cs");
                MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Writes lock flags through BOArchive for the rows of the given view, passing each row's
        /// sixth column (index 5) and the new flag. The RowFilter it sets remains on the caller's
        /// view afterwards.
        /// </summary>
        private void UpdateLockOnFile(DataView indvFileList, bool blnToLock)
        {
            if (blnToLock)
            {
                // Setting the lock marks the result as true, which ResultedCallback then returns
                // to the main window.
                m_bResult = true;
                // Only rows currently marked 'N' are selected, and each is written as 'Y'. retVal
                // ends up holding only the last row's result.
                indvFileList.RowFilter = "KF_LOCK_STATUS = 'N'";
                foreach (DataRowView drvFileList in indvFileList)
                {
                    m_strLockstatus = "Y";
                    retVal = (new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOArchive()).UpdateLockstatus(drvFileList[5].ToString(), m_strLockstatus);
                }
            }
            else
            {
                // The same 'N' filter selects the rows here, and each selected row is written as
                // 'N'.
                indvFileList.RowFilter = "KF_LOCK_STATUS = 'N'";
                foreach (DataRowView drvFileList in indvFileList)
                {

                    m_strLockstatus = "N";
                    retVal = (new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOArchive()).UpdateLockstatus(drvFileList[5].ToString(), m_strLockstatus);

                }
            }
        }
        #endregion


        #region Tool Tip Usage
        /// <summary>
        /// This is logic to implement the tooltip for text and icon display
        /// </summary>
        private void ToolTipUsage()
        {
            // Adds hover text to Start and Back only when the "Hint" setting converts to true.
            // Otherwise no tooltip is attached.
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UITCODriverOverview.cs");
                bool hint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (hint)
                {
                    // This local ToolTip is separate from the toolTip1 field. It appears after 10
                    // ms, hides after 5 seconds, reshows after 500 ms, and shows even when the
                    // form is inactive.
                    ToolTip toolTip1 = new ToolTip();
                    toolTip1.AutoPopDelay = 5000;
                    toolTip1.InitialDelay = 10;
                    toolTip1.ReshowDelay = 500;
                    toolTip1.ShowAlways = true;

                    // Set up the ToolTip text for the controls.
                    toolTip1.SetToolTip(this.m_cmdStart, ResourceHandler.GetValue("RetrievalDC.tooltipStart", Globals.GetInstance().Culture));
                    toolTip1.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("RetrievalDC.tooltipback", Globals.GetInstance().Culture));

                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "ToolTipUsage", "UITCODriverOverview.cs");
                MessageBox.Show(ResourceHandler.GetValue("TcoDO.ToolTip", Globals.GetInstance().Culture));
            }
        }

        #endregion

        /// <summary>
        /// This function is used to wrap the text.
        /// </summary>
        /// <param name="actualText"></param>
        /// <returns></returns>
        private string WrapWords(string actualText)
        {
            // Splits on single spaces and joins the words into lines of about m_maxWidth
            // characters. The limit grows as m_maxWidth times the line number, measured against
            // the whole accumulated string, including earlier lines, newlines and the leading
            // space. A null argument throws at Split.
            string[] words = actualText.Split(new char[] { ' ' });
            string lines = string.Empty;
            int x = 1;
            foreach (string word in words)
            {
                // For example, "Driver card archive file" builds " Driver" (7), then " Driver
                // card" (12). Adding "archive" would reach 19, which is over 15, so a newline
                // starts line two and the length becomes 20. Adding "file" gives 24, which is
                // within 30, so it joins the second line, and the result is "Driver card\narchive
                // file".
                if (lines.Length + word.Length > m_maxWidth * x)
                {
                    lines = lines + "\n" + word;
                    x++;
                }
                else
                {
                    lines = lines + " " + word;
                }
            }
            // Trim drops the leading space added before the first word. An empty input becomes a
            // single space and then trims to an empty string.
            return lines.Trim();
        }

        /// <summary>
        /// Returns to the retrieval selection screen. The tree node is selected, the content panel
        /// is cleared, and a new UIDCArchiveRetrieval is attached to the same stored panels.
        /// </summary>
        private void CommandBack_Clicked(object sender, System.EventArgs e)
        {
            // When a file table exists, it is wrapped in a view and stored in dvLockStatus.
            if (m_dsFilelist != null && m_dsFilelist.Tables.Count > 0)
                dvLockStatus = new DataView(m_dsFilelist.Tables[0]);

            // The tree node is selected before the panel swap, so the navigation and the content
            // stay in step.
            m_AppWindow.SelectNode("RetrievalDC");
            m_PanelContent.Controls.Clear();
            UIDCArchiveRetrieval m_uiRetrieval = new UIDCArchiveRetrieval(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
            m_uiRetrieval.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
        }

        // In winforms ListView, there is no Sorting At SubItem level. So Sorting on Name column need to be written
        int sortColumn = -1;

        /// <summary>
        /// Clicking a new column sorts it ascending, and clicking the same column again flips the
        /// direction. The new comparer sorts items by that column's text as strings.
        /// </summary>
        private void m_lvwArchFileList_ColumnClicked(object sender, ColumnClickEventArgs e)
        {
            // sortColumn starts at -1, so the first click on any column always sorts ascending.
            if (e.Column != sortColumn)
            {
                // Set the sort column to the new column.
                sortColumn = e.Column;
                // Set the sort order to ascending by default.
                m_lvwDCDownloadfiles.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it.
                if (m_lvwDCDownloadfiles.Sorting == SortOrder.Ascending)
                    m_lvwDCDownloadfiles.Sorting = SortOrder.Descending;
                else
                    m_lvwDCDownloadfiles.Sorting = SortOrder.Ascending;
            }
            // Call the sort method to manually sort.
            m_lvwDCDownloadfiles.Sort();

            // Set the ListViewItemSorter property to a new ListViewItemComparer
            // object.
            this.m_lvwDCDownloadfiles.ListViewItemSorter = new ListViewItemComparer(e.Column, m_lvwDCDownloadfiles.Sorting);

        }

        /// <summary>
        /// Refreshes the global ParentID and then runs RetriveFile for the checked items. The
        /// delete question is asked only when the target is not "IFS" and the
        /// DCArchPromptForArchDelRetr setting is true. With nothing checked, only an information
        /// box appears, although the progress bar has already been made visible.
        /// </summary>
        private void m_cmdStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_prgbrTransferFile.Visible = true;
                m_prgbrTransferFile.Minimum = 0;
                m_prgbrTransferFile.Maximum = 100;
                m_prgbrTransferFile.Value = 0;
                m_prgbrTransferFile.Step = 10;
                int iParentID = 0;
                // The parent ID is fetched and stored globally on every click, even when nothing
                // is checked.
                iParentID = (new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOArchive()).GetParentid();
                Globals.GetInstance().ParentID = iParentID;
                if (m_lvwDCDownloadfiles.CheckedItems.Count > 0)
                {
                    // The literal target "IFS" switches to evaluation mode and skips the delete
                    // prompt. IsDeleteArcFile keeps whatever value it already had, which is false
                    // unless an earlier click set it.
                    if (m_strTargetPath != "IFS")
                    {
                        ListView.CheckedListViewItemCollection chkCollection = m_lvwDCDownloadfiles.CheckedItems;

                        // The delete flag is chosen before the run starts, so one answer applies
                        // to every checked file in this run.
                        if (Convert.ToBoolean(Globals.GetInstance().Settings["DCArchPromptForArchDelRetr"]))
                        {
                            DialogResult dialogResult = MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.Deletearchivefile", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            // Yes sets the delete flag and any other answer clears it; both
                            // branches then retrieve the files.
                            if (dialogResult.ToString() == DialogResult.Yes.ToString())
                            {
                                IsDeleteArcFile = true;
                                RetriveFile();
                            }
                            else
                            {
                                IsDeleteArcFile = false;
                                RetriveFile();
                            }
                        }
                        else
                        {
                            IsDeleteArcFile = false;
                            RetriveFile();
                        }
                    }
                    else
                    {
                        IsForEvaluation = true;
                        RetriveFile();
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.Pleaseselecttoretrivefile", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


            }
            catch (Exception ex)
            {
                // An exception whose message contains "denied" at a position above zero is shown
                // as missing access permissions. Every other exception gets the generic
                // cannot-retrieve message, and all of them are logged.
                if (ex.Message.IndexOf("denied", 0) > 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.AccessPermissionsNotAvailable", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.Filecannotretrive", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Logger.GetInstance().Log("Error :" + ex.Message, "LoadList", "UIDcArchiveRetrieval.cs");
            }
        }

        /// <summary>
        /// Walks the checked items and, for each one whose status text equals the localized Ready
        /// text, fills a 17-slot string array and calls GetRetrivalFile. Locked, Retrieved and
        /// Failed items are skipped even if checked. Result 0 counts as success; 2, 3 and 4 show an
        /// error and end the whole run at once, without the summary or report; any other result
        /// marks that file Failed and moves on.
        /// </summary>
        private void RetriveFile()
        {
            // The checked collection is read live, so unchecking a retrieved item inside the loop
            // affects it.
            ListView.CheckedListViewItemCollection chkCollection = m_lvwDCDownloadfiles.CheckedItems;
            try
            {
                // m_status is reset before the run so that the check after the report reflects
                // only this run.
                m_status = true;
                // One timestamp is taken per run and sent as slot 11 with every file in it.
                string now = Convert.ToString(System.DateTime.Now);
                // Becomes true after the first success. It controls both the success status text
                // and whether the protocol report is built.
                bool m_blnPolling = false;
                foreach (ListViewItem li in chkCollection)
                {
                    // Matching is done on the displayed, localized text, so the status column has
                    // to keep the exact resource string for a file to be retried.
                    if (li.SubItems[6].Text == ResourceHandler.GetValue("RetrievalDC.Ready", Globals.GetInstance().Culture))
                    {
                        string m_strMessage = null;
                        // Slots 12, 13, 14 and 16 stay null; GetRetrivalFile receives them as they
                        // are.
                        string[] arrData = new string[17];
                        // Slot 0 takes the hidden download ID, and slot 1 takes the formatted
                        // archive date as shown.
                        arrData[0] = li.SubItems[7].Text;//DownloadID
                        arrData[1] = li.SubItems[5].Text;//szArchiveDate
                        // Slot 2 receives the status column text, which in this branch is always
                        // the Ready text. Slot 4 receives the hidden transfer comment from subitem
                        // 8.
                        arrData[2] = li.SubItems[6].Text;//szTransferComment
                        arrData[3] = li.SubItems[1].Text;//szFileName
                        arrData[4] = li.SubItems[8].Text;//szDownload(Date)
                        // Slot 5 carries the delete choice as "Y" or "N", alongside the flag
                        // passed separately to GetRetrivalFile.
                        if (IsDeleteArcFile)
                        {
                            arrData[5] = "Y";
                        }
                        else
                        {
                            arrData[5] = "N";
                        }
                        // Removing the last two characters strips "KB" from "1.5 KB" and leaves
                        // "1.5 " with a trailing space. Convert.ToDecimal accepts that space, so
                        // later arithmetic works on 1.5.
                        arrData[6] = li.SubItems[4].Text.Remove(li.SubItems[4].Text.Length - 2, 2); //szFileSize
                        // A backslash is appended to the target, so "D:\Data" becomes "D:\Data\".
                        arrData[7] = m_strTargetPath + "\\"; //szDestinationDrive
                        arrData[8] = li.SubItems[2].Text; //szRealFileName
                        // Index 15 (m_maxWidth) receives the original file name as well as slot 8.
                        arrData[m_maxWidth] = li.SubItems[2].Text;                   
                        // The source row is looked up by the row index stored in the item's Tag,
                        // so the byte size belongs to this file whatever the list order.
                        arrData[9] = m_dsFilelist.Tables[0].Rows[(int)li.Tag]["KF_FILE_SIZE"].ToString();//Used to Archive Protocol
                        // Slot 10 tags the request with the "DC" type code, and slot 11 carries
                        // the run timestamp.
                        arrData[10] = "DC";
                        arrData[11] = now;
                        // The file's KB size is added to the running total before the call,
                        // whatever the outcome.
                        fileSizeTrans = fileSizeTrans + Convert.ToDecimal(arrData[6]);

                        // m_strMessage is passed by value as null.
                        retVal = (new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOArchive()).GetRetrivalFile(arrData, IsDeleteArcFile, m_strMessage, IsForEvaluation);
                        // Zero means the file was retrieved. The status column changes to
                        // Retrieved, so a second Start click will not send the file again.
                        if (retVal == 0)
                        {
                            m_blnPolling = true;
                            m_txtStatus.Text = ResourceHandler.GetValue("RetrievalDC.Retrieving File", Globals.GetInstance().Culture) + li.SubItems[2].Text;
                            li.SubItems[6].Text = ResourceHandler.GetValue("RetrievalDC.Retrieved", Globals.GetInstance().Culture);
                            // Each success adds 10 to the bar, so ten files fill it. PerformStep
                            // stops at Maximum, so further files leave it at 100.
                            if (m_prgbrTransferFile.Value != 99)
                            {
                                m_prgbrTransferFile.PerformStep();
                            }
                            m_fileTransfered++;
                            int countTotal = m_lvwDCDownloadfiles.Items.Count;
                            m_txtFileTransfered.Text = Convert.ToString(m_fileTransfered);
                            // Both remaining counters are parsed back from their text boxes and
                            // reduced. For example, "2" and "2.48" become "1" and "0.98" after a
                            // 1.5 KB file.
                            m_txtFiletotransfered.Text = Convert.ToString(Convert.ToInt32(m_txtFiletotransfered.Text) - 1);
                            m_txtKBtoTransfered.Text = Convert.ToString(Convert.ToDecimal(m_txtKBtoTransfered.Text) - Convert.ToDecimal(arrData[6]));
                            m_txtKBTransfered.Text = fileSizeTrans.ToString();
                            // Unchecking the item fires ItemCheck, which switches the radio
                            // selection to Individual if All was selected.
                            li.Checked = false;
                        }
                        else
                        {
                            // Results 2 and 3 show the access-permission message, and 4 shows the
                            // cannot-retrieve message. Each returns at once, so the remaining
                            // checked files, the summary box and the report are all skipped for
                            // this run.
                            if (retVal == 2)
                            {
                                Logger.GetInstance().Log("Problem in fetching the path", "RetriveFile", "UIDCArchiveRetrieval.cs");
                                MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.AccessPermissionsNotAvailable", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                m_prgbrTransferFile.Visible = false;
                                return;
                            }
                            else if (retVal == 3)
                            {
                                Logger.GetInstance().Log("Problem in fetching the path", "RetriveFile", "UIVUArchiveRetrieval.cs");
                                MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.AccessPermissionsNotAvailable", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                m_prgbrTransferFile.Visible = false;
                                return;
                            }
                            else if (retVal == 4)
                            {
                                Logger.GetInstance().Log("Some problem in file", "RetriveFile", "UIVUArchiveRetrieval.cs");
                                MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.Filecannotretrive", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                m_prgbrTransferFile.Visible = false;
                                return;
                            }
                            // Any other non-zero result marks the item Failed. It stays checked,
                            // but the Ready test skips it on later runs.
                            Logger.GetInstance().Log("Fails to load list", "RetriveFile", "UIDcArchiveRetrieval.cs");
                            li.SubItems[6].Text = ResourceHandler.GetValue("RetrievalDC.Failed", Globals.GetInstance().Culture);
                        }
                    }
                }
                // The success status text is shown only when at least one file was retrieved;
                // otherwise the last file name or an empty status remains.
                if (m_blnPolling)
                {
                    m_txtStatus.Text = ResourceHandler.GetValue("RetrievalDC.FileTransferedSuccessfully", Globals.GetInstance().Culture);
                }
                // The bar is shown full while the summary box is open, then reset to 0 and hidden
                // once the user closes it.
                m_prgbrTransferFile.Value = 100;
                MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.SelectedFileWithStatusReadyForTransfer", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                m_prgbrTransferFile.Value = 0;
                m_prgbrTransferFile.Visible = false;
                m_strSiteID = m_strSiteID;

                // The report is built only after a successful run. Globals.Retrieval is set to 2
                // first, and the report is built from the same date range, drivers and site as the
                // query.
                if (m_blnPolling)
                {
                    Globals.GetInstance().Retrieval = 2;
                    UIArchiveCrystalReport uiarcCry = new UIArchiveCrystalReport();
                    uiarcCry.DCRetrievalProtocol(m_strStartDate, m_strEndDate, m_arrDriverList, m_strSiteID);
                    // If m_status was cleared while the report was being built, the user goes back
                    // to the selection screen as Back does; otherwise the report screen takes over
                    // the panels.
                    if (!m_status)
                    {
                        m_AppWindow.SelectNode("RetrievalDC");
                        m_PanelContent.Controls.Clear();
                        UIDCArchiveRetrieval m_uiRetrieval = new UIDCArchiveRetrieval(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                        m_uiRetrieval.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                    }
                    else
                    {
                        uiarcCry.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
                    }
                }
            }
            catch (Exception ex)
            {
                // This uses the same message split as the Start handler. In addition, the progress
                // bar is hidden so it does not stay on screen after a failure.
                if (ex.Message.IndexOf("denied", 0) > 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.AccessPermissionsNotAvailable", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.Filecannotretrive", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Logger.GetInstance().Log("Error :" + ex.Message, "LoadList", "UIDcArchiveRetrieval.cs");
                m_prgbrTransferFile.Visible = false;
            }
        }

        /// <summary>
        /// Registered as the main window's callback listener; it always returns null.
        /// </summary>
        public object ReceiveCallback(object objRetVal)
        {
            return null;
        }
        /// <summary>
        /// Registered as the result listener. It returns m_bResult, which is false until
        /// UpdateLockOnFile is called with blnToLock set.
        /// </summary>
        public object ResultedCallback(object objRetVal)
        {
            return m_bResult;
        }
        private bool m_bResult = false;

        /// <summary>
        /// Orders list items by the text of one subitem, with the direction set at construction. It
        /// is installed as the ListViewItemSorter on each column click.
        /// </summary>
        class ListViewItemComparer : IComparer
        {
            private int col;
            private SortOrder order;
            /// <summary>
            /// The default constructor sorts column 0 ascending, which is the empty item text.
            /// </summary>
            public ListViewItemComparer()
            {
                col = 0;
                order = SortOrder.Ascending;
            }
            public ListViewItemComparer(int column, SortOrder order)
            {
                col = column;
                this.order = order;
            }
            /// <summary>
            /// Both arguments are cast to ListViewItem, so the comparer only works as a ListView
            /// sorter, and the column index must exist on every item.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnVal = -1;
                // This is a text comparison, so in ascending order "10 KB" comes before "9.5 KB"
                // because '1' sorts before '9'. Descending multiplies the result by -1. Column 0
                // compares equal for all items, because their text is empty.
                returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                if (order == SortOrder.Descending) returnVal *= -1;
                return returnVal;
            }
        }

        /// <summary>
        /// Unchecks every item. Each change fires ItemCheck, which switches the radio selection to
        /// Individual.
        /// </summary>
        private void m_rdbNone_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem li in m_lvwDCDownloadfiles.Items)
            {
                li.Checked = false;
            }
            // Selects None again after the loop, because the ItemCheck events fired during it
            // moved the selection to Individual.
            m_rdbNone.Checked = true;
        }

        /// <summary>
        /// Checks every item, including locked ones; RetriveFile later skips any item whose status
        /// is not Ready.
        /// </summary>
        private void m_rdbAll_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem li in m_lvwDCDownloadfiles.Items)
            {
                li.Checked = true;
            }
            // Selects All again for the same reason as None: the ItemCheck events fired by the
            // loop moved the selection to Individual.
            m_rdbAll.Checked = true;
        }

        /// <summary>
        /// Only enables the list, which is already enabled when built. The existing checks are
        /// kept.
        /// </summary>
        private void m_rdbIndividual_Click(object sender, System.EventArgs e)
        {
            m_lvwDCDownloadfiles.Enabled = true;
        }

        /// <summary>
        /// Runs before each single checkbox change. If All or None was selected, choosing
        /// Individual marks the list as a hand-made selection.
        /// </summary>
        private void m_lvwDCDownloadfiles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if ((m_rdbAll.Checked == true) || (m_rdbNone.Checked == true))
            {
                m_rdbIndividual.Checked = true;
            }
        }
    }
}
