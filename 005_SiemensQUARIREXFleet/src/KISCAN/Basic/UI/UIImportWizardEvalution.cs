/*
 * Builds an evaluation import screen in code and places its controls into three panels handed in
 * by the main window, then lets the user review downloaded files of one type (DC, VU or SV) for
 * the site chosen in the combo. LoadList fills a five-row summary of per-type counts and dates
 * from BOImportWizard. A display button sets m_strCurrentFileType and calls LoadFileList, which
 * rebuilds the checkbox list's columns and rows and derives each row's status through
 * LoadFileListViewStatusColumn or, for SV, an inline copy of that chain. Each row also carries
 * zero-width columns (download id, update date, file format, English status and more) that the
 * import, delete, double-click and tooltip handlers read back by fixed per-type index, so the
 * column layouts and those indexes must change together. Shared state lives in fields: the static
 * site code m_strCode, m_strEngLangStatus written while a row is built, and the hit item and
 * position recorded on mouse-down for the double-click handler.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UIImportWizard.
    /// </summary>
    public class UIImportWizardEvalution : System.Windows.Forms.Form
    {
        #region Members
        /// <summary>
        /// Serves two roles: it is the image height given to evalImageList (18 by 15) and the
        /// per-line character budget in WrapWords, so changing it resizes the row icons and rewraps
        /// every tooltip.
        /// </summary>
        private const int m_maxWidth = 15;
        
        /// <summary>
        /// Row icons for the file list, used as both its small and large image list, and the
        /// pictures on the three display buttons; its three images sit at indexes 0, 1 and 2.
        /// </summary>
        private System.Windows.Forms.ImageList evalImageList;
        private System.Windows.Forms.ListView m_lvwEvalFileList;
        private System.Windows.Forms.ListView m_lvwEvalSummary;
        private System.Windows.Forms.Button cmdDCFileDisplay;
        private System.Windows.Forms.Button cmdVUFileDisplay;
        private System.Windows.Forms.Button cmdSVFileDisplay;
        private System.Windows.Forms.ComboBox m_cboSiteList;
        private MainWindow appWindow;
        private System.Windows.Forms.Panel m_NavigationPanel = null;
        private System.Windows.Forms.Panel m_CountryIdentifier = null;
        private System.Windows.Forms.Panel m_ContentPanel = null;
        private System.Windows.Forms.Button m_cmdImport;
        private System.Windows.Forms.Button m_cmdRefresh;
        private System.Windows.Forms.Button m_cmdDeleteFile;

        /// <summary>
        /// Image indexes into evalImageList passed to each new ListViewItem: 0 for DC rows, 1 for
        /// VU rows and 2 for SV rows, matching the order in which the constructor adds the bitmaps.
        /// </summary>
        private int iDCImage = 0, iVUImage = 1, iQUARIREXImage = 2, iNoImage = 3;
        private System.Windows.Forms.Label m_lblSite;
        /// <summary>
        /// Site data set filled by DBGlobals.FillSiteCombo and passed back with the combo to
        /// DBGlobals.GetSelectedSiteCode, which turns the current selection into a site code.
        /// </summary>
        private DataSet m_SiteDS = null;
        /// <summary>
        /// Public and static, so one value is shared by every instance and is visible outside the
        /// class. LoadList and both file-list loaders overwrite it from the combo on each call. An
        /// empty string skips the data queries. The double-click handler converts it with
        /// Convert.ToInt32 for UIConflictList, so it must hold digits when a conflict is opened.
        /// </summary>
        public static string m_strCode = null;
        /// <summary>
        /// Holds "DC", "VU" or "SV" and is set only by the three display button handlers. Until one
        /// of them is clicked it is null, so the import, delete and double-click handlers match
        /// none of their type branches, and the sort comparer treats every column as text.
        /// </summary>
        private string m_strCurrentFileType = null;
        private int m_intCheckClick = -1;
        private System.Windows.Forms.Label m_lblEvalServiceStatus;
        private System.Windows.Forms.PictureBox m_picEvalServiceIcon;
        private System.Windows.Forms.GroupBox m_grpFileList;
        /// <summary>
        /// Created in InitializeComponent and owned by the components container. The file loaders
        /// reset it with WrapWords(""), which returns an empty string, and MouseMove clears it when
        /// the pointer is not over a row.
        /// </summary>
        private System.Windows.Forms.ToolTip tlpListViewItemText;
        /// <summary>
        /// Last header clicked. The value -1 means none yet, so the first header click always
        /// starts an ascending sort.
        /// </summary>
        private int sortColumn = -1;
        /// <summary>
        /// Text and heading of the cell resolved from the last mouse position. The double-click
        /// handler sets both to null once it is done with a row.
        /// </summary>
        private string subItemText, colName;
        /// <summary>
        /// Item under the pointer at the last mouse-down, taken from ListView.GetItemAt. It is null
        /// when the press lands outside any row, and the later li.SubItems access then throws into
        /// the handlers' catch blocks.
        /// </summary>
        private ListViewItem li;
        /// <summary>
        /// Column index last resolved from an X coordinate by MouseDown, the double-click handler
        /// or MouseMove. When X sits exactly on a column boundary none of those loops match, and
        /// the old value stays.
        /// </summary>
        private int subItemSelected = 0;
        /// <summary>
        /// Localized status texts, read once in the constructor. LoadFileListViewStatusColumn
        /// writes them into the visible status column, and MouseMove compares that column against
        /// them to decide whether to show the days-left tooltip.
        /// </summary>
        private string strParseFail, strResolved, strNew, strError, strDuplicate, strDeleted, strSuccess, strConflict, strInProcess;
        
        /// <summary>
        /// Retention periods in days for each file type, copied from Globals at the start of each
        /// LoadList. SetSummaryListViewRows and MouseMove subtract the elapsed days from them to
        /// get the days left to act.
        /// </summary>
        private int m_intIFSRetPerDC = 0;
        private int m_intIFSRetPerVU = 0;
        private int m_intIFSRetPerSV = 0;
        /// <summary>
        /// Localized prefix that MouseMove puts in front of the days-left number in a row tooltip.
        /// </summary>
        private string m_strDaysLeftToActTooltip = "";

        /// <summary>
        /// Pointer position at the last mouse-down. The double-click handler re-resolves the
        /// clicked column from X because a DoubleClick EventHandler receives plain EventArgs with
        /// no coordinates.
        /// </summary>
        private int X = 0;
        private int Y = 0;
        /// <summary>
        /// English status of the row being built, set by the status chain and copied into a hidden
        /// column right after. The import, delete and double-click handlers compare that hidden
        /// text against English words such as "NEW" or "CONFLICT", so their decisions do not depend
        /// on the display culture. The status step must therefore run before the hidden column is
        /// appended.
        /// </summary>
        private string m_strEngLangStatus = null;

        /// <summary>
        /// Selection-mode radios inside m_grpFileList. All checks every row, None unchecks every
        /// row, and Individual is the default mode for manual checking.
        /// </summary>
        private System.Windows.Forms.RadioButton m_rdbNone;
        private System.Windows.Forms.RadioButton m_rdbIndividual;
        private System.Windows.Forms.RadioButton m_rdbAll;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds every control in code rather than in InitializeComponent, wires their events,
        /// loads data and adds the controls to the three panels the main window passed in. Order
        /// matters: LoadList sets Enabled on m_cmdImport and m_cmdDeleteFile and reads the site
        /// combo, and SetServiceStatus sets m_picEvalServiceIcon, so both calls come only after
        /// those controls exist.
        /// </summary>
        public UIImportWizardEvalution(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
            // The status texts use the culture set in Globals at construction time. A later
            // culture change reaches them only through a new instance.
            strParseFail = ResourceHandler.GetValue("ImportWizard.ParseFailedStatus", Globals.GetInstance().Culture);
            strResolved = ResourceHandler.GetValue("ImportWizard.ResolvedStatus", Globals.GetInstance().Culture);
            strNew = ResourceHandler.GetValue("ImportWizard.NewStatus", Globals.GetInstance().Culture);
            strError = ResourceHandler.GetValue("ImportWizard.UnknownError", Globals.GetInstance().Culture);
            strDuplicate = ResourceHandler.GetValue("ImportWizardCommon.DuplicateStatus", Globals.GetInstance().Culture);
            strDeleted = ResourceHandler.GetValue("ImportWizardCommon.DeletedStatus", Globals.GetInstance().Culture);
            strSuccess = ResourceHandler.GetValue("ImportWizard.SuccessStatus", Globals.GetInstance().Culture);
            strConflict = ResourceHandler.GetValue("ImportWizard.ConflictStatus", Globals.GetInstance().Culture);
            strInProcess = ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture);

            // Keeps the main window and the three host panels. The controls created below are
            // added to these panels at the end of the constructor.
            this.appWindow = inAppWindow;
            this.m_NavigationPanel = inpnlContentNavBar;
            this.m_CountryIdentifier = inpnlCountryIdentifier;
            this.m_ContentPanel = inpnlContent;

            //Initializing controls
            m_rdbNone = new RadioButton();
            // All three radios are created here but are configured further down, after the list
            // view and the buttons.
            m_rdbIndividual = new RadioButton();
            m_rdbAll = new RadioButton();

            //Initializing all objects
            this.evalImageList = new System.Windows.Forms.ImageList();
            // Images are added in the order that iDCImage (0), iVUImage (1) and iQUARIREXImage (2)
            // index into, and the display buttons use Images[0] to [2]. Reordering them breaks
            // both.
            this.evalImageList.Images.Add(new Bitmap(Globals.GetInstance().IconLocation + "Fahrerkarten Download16.png"));
            this.evalImageList.Images.Add(new Bitmap(Globals.GetInstance().IconLocation + "Fahrzeugdownload16.png"));
            this.evalImageList.Images.Add(new Bitmap(Globals.GetInstance().IconLocation + "BigIcon-SV.BMP"));
            // Images are drawn at 18 by 15 pixels whatever the size of the source bitmaps; the
            // height comes from m_maxWidth.
            this.evalImageList.ImageSize = new Size(18, m_maxWidth);
            Logger.GetInstance().Log("Creating an object of import wizard main screen","UIImportWizard","UIImportWizard.cs");
            // The file list is a details view with checkboxes, and the checked rows are the input
            // to Import and Delete File. It starts hidden and is filled by LoadFileList or
            // LoadFileList_Columns once a file type is chosen.
            this.m_lvwEvalFileList = new System.Windows.Forms.ListView();
            this.m_lvwEvalFileList.View = System.Windows.Forms.View.Details;
            this.m_lvwEvalFileList.AllowColumnReorder = true;
            this.m_lvwEvalFileList.FullRowSelect = true;
            this.m_lvwEvalFileList.GridLines = true;
            this.m_lvwEvalFileList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lvwEvalFileList.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            this.m_lvwEvalFileList.Location = new System.Drawing.Point(10, 60);
            this.m_lvwEvalFileList.Name = "m_lvwFileList";
            this.m_lvwEvalFileList.Size = new System.Drawing.Size(820, 260);
            
            // Name and Size are set a second time. These later values, m_lvwEvalFileList and 820
            // by 280, are the ones that stay.
            this.m_lvwEvalFileList.Name = "m_lvwEvalFileList";
            this.m_lvwEvalFileList.Size = new System.Drawing.Size(820, 280);
            this.m_lvwEvalFileList.TabIndex = 0;
            // Checkboxes give each row a Checked flag. CheckedItems is the collection the import
            // and delete handlers walk, and each change of a row's flag raises ItemCheck.
            this.m_lvwEvalFileList.CheckBoxes = true;
            this.m_lvwEvalFileList.Scrollable = true;
            this.m_lvwEvalFileList.SmallImageList = this.evalImageList;
            this.m_lvwEvalFileList.LargeImageList = this.evalImageList;
            // Wires the list's behaviour. ItemCheck moves the radios back to Individual,
            // DoubleClick opens the conflict dialog for a row, ColumnClick sorts, MouseDown
            // records the hit item and position, and MouseMove builds the row tooltip.
            this.m_lvwEvalFileList.ItemCheck += new ItemCheckEventHandler(m_lvwEvalFileList_ItemCheck);
            this.m_lvwEvalFileList.DoubleClick += new EventHandler(this.m_lvwEvalFileList_Click);
            this.m_lvwEvalFileList.ColumnClick += new ColumnClickEventHandler(this.m_lvwEvalFileList_ColumnClicked);
            this.m_lvwEvalFileList.Visible = false;
            this.m_lvwEvalFileList.MultiSelect = true;
            this.m_lvwEvalFileList.MouseDown += new MouseEventHandler(m_lvwEvalFileList_MouseDown);
            // The false set here overrides the true set above. The hit-test loops walk Columns in
            // collection order, which matches the order on screen only while the user cannot drag
            // columns around.
            this.m_lvwEvalFileList.AllowColumnReorder = false;
            
            // Item tooltips let MouseMove put a wrapped text, including the days-left hint, on the
            // row under the pointer.
            this.m_lvwEvalFileList.ShowItemToolTips = true;
            this.m_lvwEvalFileList.MouseMove += new MouseEventHandler(m_lvwEvalFileList_MouseMove);
            
			// Runs after the list view is set up and before anything uses tlpListViewItemText,
			// which it creates.
			InitializeComponent();

            // The site label and combo go into the country identifier panel at the end of the
            // constructor.
            this.m_lblSite = new System.Windows.Forms.Label();
            this.m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lblSite.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_lblSite.Location = new System.Drawing.Point(453, 13);
            this.m_lblSite.Name = "m_lblSite";
            this.m_lblSite.Size = new System.Drawing.Size(69, 17);
            this.m_lblSite.TabIndex = 2;
            this.m_lblSite.Text = ResourceHandler.GetValue("ImportWizard.Site", Globals.GetInstance().Culture);
            this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.m_cboSiteList = new System.Windows.Forms.ComboBox();
            this.m_cboSiteList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_cboSiteList.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            this.m_cboSiteList.Location = new System.Drawing.Point(522, 10);
            this.m_cboSiteList.Name = "m_cboSiteList";
            this.m_cboSiteList.Size = new System.Drawing.Size(132, 24);
            this.m_cboSiteList.TabIndex = 3;
            // DropDownList stops free text, so the selection is always one of the listed sites.
            this.m_cboSiteList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboSiteList.SelectedIndexChanged += new EventHandler(this.m_cboSiteList_SelectedIndexChanged);
            // Fills the combo and m_SiteDS (by ref) and stores the returned site code in the
            // shared static. LoadList later re-reads the code from the selection through
            // GetSelectedSiteCode.
            m_strCode = DBGlobals.FillSiteCombo(m_cboSiteList, ref m_SiteDS);

            // The service status label and its icon sit in the navigation panel; SetServiceStatus
            // sets the icon image.
            this.m_lblEvalServiceStatus = new System.Windows.Forms.Label();
            this.m_lblEvalServiceStatus.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lblEvalServiceStatus.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_lblEvalServiceStatus.Location = new System.Drawing.Point(375, 7);
            this.m_lblEvalServiceStatus.Name = "m_lblEvalServiceStatus";
            this.m_lblEvalServiceStatus.Size = new System.Drawing.Size(180, 19);
            this.m_lblEvalServiceStatus.TabIndex = 3;
            this.m_lblEvalServiceStatus.Text = ResourceHandler.GetValue("ImportWizard.EvaluationServiceStatus", Globals.GetInstance().Culture);

            this.m_picEvalServiceIcon = new System.Windows.Forms.PictureBox();
            this.m_picEvalServiceIcon.Location = new System.Drawing.Point(590, 7);
            this.m_picEvalServiceIcon.Name = "m_picEvalServiceIcon";
            this.m_picEvalServiceIcon.Size = new System.Drawing.Size(20, 20);
            this.m_picEvalServiceIcon.TabIndex = 4;
            this.m_picEvalServiceIcon.TabStop = false;

            // The Import, Refresh and Delete File buttons go into the navigation panel. LoadList
            // disables Import and Delete File, and each file-list load enables them again.
            this.m_cmdImport = new System.Windows.Forms.Button();
			this.m_cmdImport.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdImport.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_cmdImport.Location = new System.Drawing.Point(16, 7);
            this.m_cmdImport.Name = "m_cmdImport";
            this.m_cmdImport.TabIndex = 0;
            this.m_cmdImport.Text=ResourceHandler.GetValue("ImportWizard.Import", Globals.GetInstance().Culture);
			this.m_cmdImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdImport.Size = new System.Drawing.Size(75, 40);
            this.m_cmdImport.Click += new EventHandler(this.m_cmdImport_Click);
            this.m_cmdImport.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_cmdImport.Visible = true;
            // Bitmap(string) throws when the file cannot be opened, which would abort the
            // constructor, so each icon file must exist under the app window's icon location.
            this.m_cmdImport.Image = new Bitmap(inAppWindow.GetIconLocation() + "import.ico");
            this.m_cmdImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;

            this.m_cmdRefresh = new System.Windows.Forms.Button();
			this.m_cmdRefresh.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdRefresh.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_cmdRefresh.Location = new System.Drawing.Point(100, 7);
            this.m_cmdRefresh.Name = "m_cmdRefresh";
            this.m_cmdRefresh.TabIndex = 1;
            this.m_cmdRefresh.Text=ResourceHandler.GetValue("ImportWizard.Refresh", Globals.GetInstance().Culture);
			this.m_cmdRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdRefresh.Size = new System.Drawing.Size(75, 40);
            this.m_cmdRefresh.Click += new EventHandler(this.m_cmdRefresh_Click);
            this.m_cmdRefresh.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_cmdRefresh.Image = new Bitmap(inAppWindow.GetIconLocation() + "REFRESH.ico");
            this.m_cmdRefresh.ImageAlign = System.Drawing.ContentAlignment.TopCenter;

            this.m_cmdDeleteFile = new System.Windows.Forms.Button();
			this.m_cmdDeleteFile.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdDeleteFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_cmdDeleteFile.Location = new System.Drawing.Point(184, 7);
            this.m_cmdDeleteFile.Name = "m_cmdDeleteFile";
            this.m_cmdDeleteFile.TabIndex = 2;
            this.m_cmdDeleteFile.Text=ResourceHandler.GetValue("ImportWizard.DeleteFile", Globals.GetInstance().Culture);
			this.m_cmdDeleteFile.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cmdDeleteFile.Size = new System.Drawing.Size(75, 40);
			this.m_cmdDeleteFile.Click += new EventHandler(this.m_cmdDeleteFile_Click);
			this.m_cmdDeleteFile.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_cmdDeleteFile.Visible = true;
            this.m_cmdDeleteFile.Image = new Bitmap(inAppWindow.GetIconLocation() + "delete.jpg");
            this.m_cmdDeleteFile.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            
            // Group box below the summary that holds the file list and the three radios. It stays
            // hidden until a file type is shown and is hidden again when the site changes. The
            // loaders set its caption.
            this.m_grpFileList = new System.Windows.Forms.GroupBox();
            this.m_grpFileList.Location = new System.Drawing.Point(3, 180);
            this.m_grpFileList.Name = "m_grpFileList";
            this.m_grpFileList.Size = new System.Drawing.Size(845, 360);
            this.m_grpFileList.Controls.Add(m_lvwEvalFileList);
            this.m_grpFileList.Visible = false;

            // 
            // Radio for None
            // 
            this.m_rdbNone.Location = new System.Drawing.Point(210,30);
            this.m_rdbNone.Name = "m_rdbNone";
            this.m_rdbNone.Size = new System.Drawing.Size(100, 20);
            this.m_rdbNone.TabIndex = 2;
            this.m_rdbNone.Text = ResourceHandler.GetValue("DriverReport.None", Globals.GetInstance().Culture);
            this.m_rdbNone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_rdbNone.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            this.m_rdbNone.Click += new EventHandler(this.m_rdbNone_Click);
            this.m_rdbNone.Visible = true;
            // 
            // Radio for Individual
            // 
            this.m_rdbIndividual.Location = new System.Drawing.Point(100,30);
            this.m_rdbIndividual.Name = "m_rdbIndividual";
            this.m_rdbIndividual.Size = new System.Drawing.Size(100, 20);
            this.m_rdbIndividual.TabIndex = 1;
            this.m_rdbIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual", Globals.GetInstance().Culture);
            this.m_rdbIndividual.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_rdbIndividual.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            // Individual is the starting mode. The display buttons reset to it each time a type is
            // loaded.
            this.m_rdbIndividual.Checked = true;
            this.m_rdbIndividual.Click += new EventHandler(this.m_rdbIndividual_Click);
            this.m_rdbIndividual.Visible = true;
            // 
            // Radio for All
            // 
            this.m_rdbAll.Location = new System.Drawing.Point(15, 30);
            this.m_rdbAll.Name = "m_rdbAll";
            this.m_rdbAll.Size = new System.Drawing.Size(80, 20);
            this.m_rdbAll.TabIndex = 0;
            this.m_rdbAll.Text = ResourceHandler.GetValue("DriverReport.All", Globals.GetInstance().Culture);
            this.m_rdbAll.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_rdbAll.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            this.m_rdbAll.Click += new EventHandler(this.m_rdbAll_Click);
            this.m_rdbAll.Visible = true;
            // Adding all three radios to the same group box makes them one exclusive group, so
            // checking Individual from the ItemCheck handler clears All or None.
            this.m_grpFileList.Controls.Add(m_rdbAll);
            this.m_grpFileList.Controls.Add(m_rdbIndividual);
            this.m_grpFileList.Controls.Add(m_rdbNone);


            // The DC, VU and SV display buttons each set m_strCurrentFileType and load that type's
            // file list with default widths. Font and ForeColor are assigned twice below; the
            // ContentNavBar values set later are the ones that stay.
            this.cmdDCFileDisplay = new System.Windows.Forms.Button();
            this.cmdDCFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdDCFileDisplay.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            this.cmdDCFileDisplay.Location = new System.Drawing.Point(380, 4);
            this.cmdDCFileDisplay.Name = "cmdDCFileDisplay";
            this.cmdDCFileDisplay.Size = new System.Drawing.Size(75, 40);
            this.cmdDCFileDisplay.TabIndex = 1;


            this.cmdDCFileDisplay.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdDCFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // Reuses the DC row icon at index 0. The VU and SV buttons below take images 1 and 2.
            this.cmdDCFileDisplay.Image = evalImageList.Images[0];
            this.cmdDCFileDisplay.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdDCFileDisplay.Text = ResourceHandler.GetValue("ImportWizard.DCDetails", Globals.GetInstance().Culture);
            this.cmdDCFileDisplay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdDCFileDisplay.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];



            this.cmdVUFileDisplay = new System.Windows.Forms.Button();
            this.cmdVUFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdVUFileDisplay.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            this.cmdVUFileDisplay.Location = new System.Drawing.Point(525, 4);
            this.cmdVUFileDisplay.Name = "cmdVUFileDisplay";
            this.cmdVUFileDisplay.Size = new System.Drawing.Size(75, 40);
            this.cmdVUFileDisplay.TabIndex = 1;

            this.cmdVUFileDisplay.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdVUFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdVUFileDisplay.Image = evalImageList.Images[1];
            this.cmdVUFileDisplay.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdVUFileDisplay.Text = ResourceHandler.GetValue("ImportWizard.VUDetails", Globals.GetInstance().Culture);
            this.cmdVUFileDisplay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdVUFileDisplay.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];



            this.cmdSVFileDisplay = new System.Windows.Forms.Button();
            this.cmdSVFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdSVFileDisplay.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            this.cmdSVFileDisplay.Location = new System.Drawing.Point(675, 4);
            this.cmdSVFileDisplay.Name = "cmdSVFileDisplay";
            this.cmdSVFileDisplay.Size = new System.Drawing.Size(75, 40);
            this.cmdSVFileDisplay.TabIndex = 1;

            this.cmdSVFileDisplay.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdSVFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdSVFileDisplay.Image = evalImageList.Images[2];
            this.cmdSVFileDisplay.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdSVFileDisplay.Text = ResourceHandler.GetValue("ImportWizard.SVDetails", Globals.GetInstance().Culture);
            this.cmdSVFileDisplay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdSVFileDisplay.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];



            // Summary grid with four columns (headings, DC, VU, SV) and five rows created by
            // LoadList. SetSummaryListViewRows writes its cells by these fixed row and column
            // positions.
            this.m_lvwEvalSummary = new System.Windows.Forms.ListView();
            this.m_lvwEvalSummary.View = System.Windows.Forms.View.Details;
            this.m_lvwEvalSummary.AllowColumnReorder = true;
            this.m_lvwEvalSummary.FullRowSelect = true;
            this.m_lvwEvalSummary.GridLines = true;
            this.m_lvwEvalSummary.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lvwEvalSummary.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
            this.m_lvwEvalSummary.Location = new System.Drawing.Point(3, 50);
            this.m_lvwEvalSummary.Name = "m_lvwEvalSummary";
            this.m_lvwEvalSummary.Size = new System.Drawing.Size(805,112);


            this.m_lvwEvalSummary.TabIndex = 0;
            // All three display buttons follow one pattern. ShowConficts also calls the DC and VU
            // handlers directly.
            this.cmdDCFileDisplay.Click += new EventHandler(this.cmdDCFileDisplay_Clicked);
            this.cmdVUFileDisplay.Click += new EventHandler(this.cmdVUFileDisplay_Clicked);
            this.cmdSVFileDisplay.Click += new EventHandler(this.cmdSVFileDisplay_Clicked);
            this.m_lvwEvalSummary.AllowColumnReorder = false;

            // Column order is the contract with SetSummaryListViewRows: index 1 is DC, 2 is VU and
            // 3 is SV, matching the numbers LoadList passes for each KF_DATA_SOURCE value.
            ColumnHeader columnHeader1 = new ColumnHeader();
            columnHeader1.Text = ResourceHandler.GetValue("ImportWizardCommon.SummaryDetails", Globals.GetInstance().Culture);
            columnHeader1.Width = 350;
            ColumnHeader columnHeader2 = new ColumnHeader();
            columnHeader2.Text = ResourceHandler.GetValue("ImportWizardCommon.DC", Globals.GetInstance().Culture);
            columnHeader2.Width = 150;
            ColumnHeader columnHeader3 = new ColumnHeader();
            columnHeader3.Text = ResourceHandler.GetValue("ImportWizardCommon.VU", Globals.GetInstance().Culture);
            columnHeader3.Width = 150;
            ColumnHeader columnHeader4 = new ColumnHeader();
            columnHeader4.Text = ResourceHandler.GetValue("ImportWizardCommon.SV", Globals.GetInstance().Culture);
            columnHeader4.Width = 150;

            m_lvwEvalSummary.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4 });
            
            // First data load. It comes after every control it touches has been created.
            this.LoadList();

            // Sets the red or green icon from the current service status.
            SetServiceStatus();

            // Only MouseMove reads this prefix, so loading it after LoadList is fine.
            m_strDaysLeftToActTooltip = ResourceHandler.GetValue("ImportWizardCommon.DaysLeftToActTooltip", Globals.GetInstance().Culture);
            
            // The controls are added to the host panels that were passed in, not to this form's
            // own Controls collection.
            this.m_ContentPanel.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_lvwEvalSummary,m_grpFileList, this.cmdDCFileDisplay, this.cmdVUFileDisplay, this.cmdSVFileDisplay});

            this.m_NavigationPanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_cmdImport, this.m_cmdRefresh, this.m_lblEvalServiceStatus, this.m_picEvalServiceIcon, this.m_cmdDeleteFile });

            this.m_CountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_lblSite, this.m_cboSiteList });

            // Points the application's help at the topic stored under the key IWE.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["IWE"]);

            // Sets the shared wizard type in Globals to "E". Import and double-click set it again,
            // and a double-click on VU column 8 sets "A".
            Globals.GetInstance().ImportWizardType = "E";
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the components container, which owns the tooltip created in
            // InitializeComponent. The controls built in the constructor are children of the host
            // panels.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                this.components = new System.ComponentModel.Container();
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.ClientSize = new System.Drawing.Size(292, 272);
                this.Name = "UIImportWizard";
                this.Text = "UIImportWizard";
                this.tlpListViewItemText = new System.Windows.Forms.ToolTip(this.components);
            }
            catch (Exception ex)
            {
                string p = ex.Message;
            }

        }
        #endregion

        #region methods
        /// <summary>
        /// LoadList for main summary screen
        /// </summary>
        private void LoadList()
        {
            // Shows the wait cursor while the summary is queried; the success path resets it at
            // the end of the try.
            Cursor.Current = Cursors.WaitCursor;
            // Import and Delete File act on the file list, so they stay disabled until a loader
            // shows a list again. A refresh while the list is visible re-enables them through
            // LoadFileList_Columns.
            m_cmdImport.Enabled = false;
            m_cmdDeleteFile.Enabled = false; 
            m_lvwEvalSummary.Items.Clear();

            //To get IFS retention period for each file type
            m_intIFSRetPerDC = Globals.GetInstance().DC_IFS_Retention;
            m_intIFSRetPerVU = Globals.GetInstance().VU_IFS_Retention;
            m_intIFSRetPerSV = Globals.GetInstance().SV_IFS_Retention;

            // Reads the site code from the current combo selection and stores it in the shared
            // static. An empty code means no query below.
            m_strCode = DBGlobals.GetSelectedSiteCode(this.m_cboSiteList, this.m_SiteDS);
            try
            {

                // Builds five blank rows of five cells each: the item text plus four added
                // subitems. Row order is fixed: 0 parsing conflicts, 1 validation conflicts, 2 new
                // files, 3 last process date and 4 days left to act. SetSummaryListViewRows writes
                // by these numbers.
                for (int i = 0; i < 5; i++)
                {
                    ListViewItem lvItem = new ListViewItem();
                    string[] strTemp = { "", "", "", "" };
                    lvItem.SubItems.AddRange(strTemp);
                    m_lvwEvalSummary.Items.Add(lvItem);
                }

                //Setting the Summary Row headings
                m_lvwEvalSummary.Items[0].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.ParsingConflicts", Globals.GetInstance().Culture);
                m_lvwEvalSummary.Items[1].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.ValidationConflicts", Globals.GetInstance().Culture);
                m_lvwEvalSummary.Items[2].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.NewFiles", Globals.GetInstance().Culture);
                m_lvwEvalSummary.Items[3].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.EvaluationLastProcessDate", Globals.GetInstance().Culture);
                m_lvwEvalSummary.Items[4].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.EvaluationDayslefttoact", Globals.GetInstance().Culture);
                //Setting the Summary Row headings - End
                DataSet m_dsSummary = new DataSet();
                // With no site code the data set is set to null, so only the row headings show and
                // the count cells stay blank.
                if(m_strCode!="")
                    m_dsSummary = new BOImportWizard().GetEvalImportWizardMainSummary(m_strCode);
                else
                    m_dsSummary=null;
                if (m_dsSummary != null)
                {
                    // An empty first table also leaves the count cells blank, because
                    // SetSummaryListViewRows is not called at all. It fills zeros only for a
                    // source that is missing from a non-empty table.
                    if (m_dsSummary.Tables[0].Rows.Count != 0)
                    {
                        // One DataView is reused for all three sources. Each RowFilter assignment
                        // replaces the previous filter rather than narrowing it.
                        DataView dv = m_dsSummary.Tables[0].DefaultView;
                        dv.RowFilter = "KF_DATA_SOURCE = 'DC'";
                        DataRowView drSummary;
                        // Exactly one summary row per source is expected. With none, or with more
                        // than one, the column is filled with zeros and dashes.
                        if (dv.Count == 1)
                        {
                            drSummary = dv[0];
                            SetSummaryListViewRows(1, drSummary);
                        }
                        else
                        {
                            SetSummaryListViewRows(1, null);
                        }
                        dv.RowFilter = "KF_DATA_SOURCE = 'VU'";
                        if (dv.Count == 1)
                        {
                            drSummary = dv[0];
                            SetSummaryListViewRows(2, drSummary);
                        }
                        else
                        {
                            SetSummaryListViewRows(2, null);
                        }
                        dv.RowFilter = "KF_DATA_SOURCE = 'SV'";
                        if (dv.Count == 1)
                        {
                            drSummary = dv[0];
                            SetSummaryListViewRows(3, drSummary);
                        }
                        else
                        {
                            SetSummaryListViewRows(3, null);
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exp)
            {
                // Any exception here, including a missing Tables[0], is logged and reported with
                // one generic load-failure message.
                Logger.GetInstance().Log("Error :" + exp.Message, "LoadList", "UIImportWizardEvaluation");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes one column of the summary grid from one summary row. intListViewColIndex is 1, 2
        /// or 3 for DC, VU or SV, and it also picks which retention period applies. Fields are read
        /// by position: 1 to 3 fill the three count rows, 4 is the last process date and 5 is the
        /// date the days-left figure counts from. A null row fills zeros for the counts and dashes
        /// for both dates.
        /// </summary>
        private void SetSummaryListViewRows(int intListViewColIndex, DataRowView drSummary)
        {
            try
            {
                if (drSummary != null)
                {
                    // An empty field, including DBNull, which gives an empty string, is shown as 0
                    // so the count cell is not left blank.
                    if (drSummary[1].ToString() != "")
                        this.m_lvwEvalSummary.Items[0].SubItems[intListViewColIndex].Text = drSummary[1].ToString();
                    else this.m_lvwEvalSummary.Items[0].SubItems[intListViewColIndex].Text = "0";

                    if (drSummary[2].ToString() != "")
                        this.m_lvwEvalSummary.Items[1].SubItems[intListViewColIndex].Text = drSummary[2].ToString();
                    else this.m_lvwEvalSummary.Items[1].SubItems[intListViewColIndex].Text = "0";

                    if (drSummary[3].ToString() != "")
                        this.m_lvwEvalSummary.Items[2].SubItems[intListViewColIndex].Text = drSummary[3].ToString();
                    else this.m_lvwEvalSummary.Items[2].SubItems[intListViewColIndex].Text = "0";

                    
                    // The stored date is formatted through CommonFunctions.DateToString for
                    // display; an empty value shows a dash.
                    if (drSummary[4].ToString() != "")
                    {
                        DateTime dtLastProcessDate = Convert.ToDateTime(drSummary[4]);
                        string strDateOnly = CommonFunctions.DateToString(dtLastProcessDate);

                        this.m_lvwEvalSummary.Items[3].SubItems[intListViewColIndex].Text = strDateOnly;
                    }
                    else this.m_lvwEvalSummary.Items[3].SubItems[intListViewColIndex].Text = "-";

                    // For days left to act, the date in field 5 is turned into a date-only string
                    // and parsed back, so the time of day is dropped before it is subtracted from
                    // today's date.
                    if (drSummary[5].ToString() != "")
                    {
                        string strDaysLeftToAct = "";
                        DateTime dtLastProcessDate = Convert.ToDateTime(drSummary[5]);
                        string strDateOnly = CommonFunctions.DateToString(dtLastProcessDate);

                        // Both sides are midnight values, so days.Days counts whole calendar days.
                        // Example: with retention 28 and a field-5 date ten days ago, there are 10
                        // elapsed days and 28 - 10 = 18 is shown in row 4.
                        TimeSpan days = Convert.ToDateTime(DateTime.Now.ToShortDateString()) - Convert.ToDateTime(strDateOnly);

                        // Each column uses its own retention: 1 uses DC, 2 uses VU and 3 uses SV.
                        // When the elapsed days reach or pass the retention, strDaysLeftToAct
                        // stays empty and the cell shows a dash. For example, retention 28 with 30
                        // days elapsed gives -.
                        if (intListViewColIndex == 1)
                        {
                            if (m_intIFSRetPerDC > days.Days)
                            {
                                strDaysLeftToAct = Convert.ToString(m_intIFSRetPerDC - days.Days);
                            }
                        }

                        if (intListViewColIndex == 2)
                        {
                            if (m_intIFSRetPerVU > days.Days)
                            {
                                strDaysLeftToAct = Convert.ToString(m_intIFSRetPerVU - days.Days);
                            }
                        }

                        if (intListViewColIndex == 3)
                        {
                            if (m_intIFSRetPerSV > days.Days)
                            {
                                strDaysLeftToAct = Convert.ToString(m_intIFSRetPerSV - days.Days);
                            }
                        }

                        if (strDaysLeftToAct != "")
                        {
                            //Duration Remains Days: 
                            this.m_lvwEvalSummary.Items[4].SubItems[intListViewColIndex].Text = strDaysLeftToAct;

                        }
                        else this.m_lvwEvalSummary.Items[4].SubItems[intListViewColIndex].Text = "-";
                    }
                    else this.m_lvwEvalSummary.Items[4].SubItems[intListViewColIndex].Text = "-";

                     
                }
                else
                {
                    // A null row means no summary for this source, so the counts are 0 and both
                    // date rows are dashes.
                    this.m_lvwEvalSummary.Items[0].SubItems[intListViewColIndex].Text = "0";
                    this.m_lvwEvalSummary.Items[1].SubItems[intListViewColIndex].Text = "0";
                    this.m_lvwEvalSummary.Items[2].SubItems[intListViewColIndex].Text = "0";
                    this.m_lvwEvalSummary.Items[3].SubItems[intListViewColIndex].Text = "-";
                    this.m_lvwEvalSummary.Items[4].SubItems[intListViewColIndex].Text = "-";
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and shown with the same load-failure message as LoadList.
                // Cells written before the failure keep their values.
                Logger.GetInstance().Log("Error :" + exp.Message, "LoadList", "UIImportWizardEvaluationcs");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Owner-draw helper that paints a MyColumn header in yellow text on black, using the
        /// summary grid's font. sender must be a MyColumn; otherwise col is null and the DrawString
        /// call throws.
        /// </summary>
        private void DrawColumn(object sender, DrawItemEventArgs e)
        {
            MyColumn col = sender as MyColumn;
            e.Graphics.FillRectangle(Brushes.Black, e.Bounds);
            e.Graphics.DrawString(col.Text, this.m_lvwEvalSummary.Font,
                Brushes.Yellow, e.Bounds);
        }


        /// <summary>
        /// Asks BOImportWizard for the service status and sets the navigation icon: 1 gives the
        /// green dot and 0 the red dot. Any other value, or an exception, is only logged, and the
        /// previous icon stays.
        /// </summary>
        private void SetServiceStatus()
        {
            try
            {
                BOImportWizard selectedList = new BOImportWizard();
                int intChkSvrSts = selectedList.GetTISServiceStatus();

                if (intChkSvrSts == 1)
                {
                    this.m_picEvalServiceIcon.Image = new Bitmap(Globals.GetInstance().IconLocation + "greendot.jpg");
                }
                else if (intChkSvrSts == 0)
                {
                    this.m_picEvalServiceIcon.Image = new Bitmap(Globals.GetInstance().IconLocation + "reddot.jpg");
                }
                else
                {
                    Logger.GetInstance().Log("There has been a problem checking the TIS service status.", "SetServiceStatus", "UIImportWizardEvaluation.cs");
                }
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "SetServiceStatus", "UIImportWizardEvaluation.cs");
            }
        }

        /// <summary>
        /// Rebuilds the file list for one type while keeping the widths the user gave the visible
        /// columns. It reads those widths by position from the current columns before clearing, so
        /// the list must already hold that type's layout: DC reads Columns[1] to [8], VU [1] to [7]
        /// and SV [1] to [4]. With fewer columns the index throws and the catch shows a load
        /// failure. Refresh, DeleteFile and the conflict dialog's Cancel path use this method; the
        /// display buttons use LoadFileList.
        /// </summary>
        private void LoadFileList_Columns(string m_strCurrentFileType)
        {
            Cursor.Current = Cursors.WaitCursor;

            // WrapWords of an empty string returns an empty string, so this clears any tooltip
            // left from the previous list.
            tlpListViewItemText.SetToolTip(this.m_lvwEvalFileList, WrapWords(""));
            this.m_lvwEvalFileList.Visible = true;
            // Showing a list enables Import and Delete File again, after LoadList disabled them.
            this.m_cmdImport.Enabled = true;
            this.m_grpFileList.Visible = true;
            this.m_cmdDeleteFile.Enabled = true; 
            // The group caption is the resource under "ImportWizard." plus the type code, followed
            // by the file-type heading.
            m_grpFileList.Text = ResourceHandler.GetValue("ImportWizard." + m_strCurrentFileType, Globals.GetInstance().Culture) + " " + ResourceHandler.GetValue("ImportWizard.FileTypeHeading", Globals.GetInstance().Culture);

            DataSet m_dsFileList = null;
            int nRetVal = 0;

            string m_strCode1 = null;
            // Re-reads the site code and also updates the shared static, so the list matches the
            // current combo selection.
            m_strCode1 = DBGlobals.GetSelectedSiteCode(this.m_cboSiteList, this.m_SiteDS);
            m_strCode = m_strCode1;
            try
            {
                m_dsFileList = new DataSet();
                // With no site, nRetVal stays 0 and the data set is null, so the columns are
                // rebuilt but no rows are added.
                if (m_strCode1 != "")
                    nRetVal = new BOImportWizard().GetFilesList(m_strCurrentFileType, m_strCode1, ref m_dsFileList);
                else m_dsFileList = null;
                // A nonzero result from GetFilesList is only logged, and the list keeps its
                // previous rows and columns.
                if (nRetVal == 0)
                {
                    if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "DC")
                    {
                        // Widths are captured before Clear because ListView.Clear removes the
                        // columns as well as the items. Column 0, the checkbox and icon column, is
                        // re-added at a fixed 50.
                        int WIDTH_COLUMN = m_lvwEvalFileList.Columns[1].Width;
                        int WIDTH_COLUMN_EX = m_lvwEvalFileList.Columns[2].Width;
                        int WIDTH_COLUMN1 = m_lvwEvalFileList.Columns[3].Width;
                        int WIDTH_COLUMN2 = m_lvwEvalFileList.Columns[4].Width;
                        int WIDTH_COLUMN3 = m_lvwEvalFileList.Columns[5].Width;
                        int WIDTH_COLUMN4 = m_lvwEvalFileList.Columns[6].Width;
                        int WIDTH_COLUMN5 = m_lvwEvalFileList.Columns[7].Width;
                        int WIDTH_COLUMN6 = m_lvwEvalFileList.Columns[8].Width;
                        m_lvwEvalFileList.Clear();
                        this.m_lvwEvalFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Surname", Globals.GetInstance().Culture), WIDTH_COLUMN, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Forename", Globals.GetInstance().Culture), WIDTH_COLUMN_EX, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.CardNumber", Globals.GetInstance().Culture), WIDTH_COLUMN1, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName", Globals.GetInstance().Culture), WIDTH_COLUMN2, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate", Globals.GetInstance().Culture), WIDTH_COLUMN3, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FirstActivity", Globals.GetInstance().Culture), WIDTH_COLUMN4, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.LastActivity", Globals.GetInstance().Culture), WIDTH_COLUMN5, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture), WIDTH_COLUMN6, HorizontalAlignment.Left);
                        //Add columns to hide
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        // Zero-width columns for the hidden subitems, 9 to 14 in the DC layout:
                        // download id, update date, file format, archive status, English status
                        // and IFS date. Import, delete, double-click and MouseMove read them by
                        // these indexes.
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);

                        if (m_dsFileList != null)
                        {
                            // One list row per data row. The subitem order below must follow the
                            // column order above.
                            for (int i = 0; i < m_dsFileList.Tables[0].Rows.Count; i++)
                            {
                                if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
                                {

                                    // Cell 0 has no text, only the DC icon. Subitems 1 to 4 are
                                    // surname, forename, card number and original file name.
                                    ListViewItem lvItem = new ListViewItem(string.Empty, iDCImage);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_SUR_NM"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FOR_NM"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DRIVERCARD_NO"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ORIGINAL_FILENAME"].ToString());
                                    // Empty dates stay empty; the others go through
                                    // CommonFunctions.StringToDateTime for display.
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString() != string.Empty)
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                    else lvItem.SubItems.Add(string.Empty);
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_FIRSTACTIVITYDATE"].ToString() != string.Empty)
                                    {
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_FIRSTACTIVITYDATE"].ToString()));
                                    }
                                    else lvItem.SubItems.Add(string.Empty);
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LAST_ACTIVITYDATE"].ToString() != string.Empty)
                                    {
                                        // The cast needs KF_LAST_ACTIVITYDATE to be typed as
                                        // DateTime. A value in year 1900 is shown as -1 instead of
                                        // a date.
                                        DateTime tmpLAD = (DateTime)m_dsFileList.Tables[0].Rows[i]["KF_LAST_ACTIVITYDATE"];
                                        if (tmpLAD.Year == 1900)
                                        {
                                            string temp = "-1";
                                            lvItem.SubItems.Add(temp);
                                        }
                                        else
                                        {
                                            lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_LAST_ACTIVITYDATE"].ToString()));
                                        }
                                    }
                                    else lvItem.SubItems.Add(string.Empty);
                                    String strEvalStatus = m_dsFileList.Tables[0].Rows[i]["KF_EVALUATION_STATUS"].ToString();
                                    String strParseStatus = m_dsFileList.Tables[0].Rows[i]["KF_PARSE_STATUS"].ToString();
                                    String strValidationStatus = m_dsFileList.Tables[0].Rows[i]["KF_VALIDATION_STATUS"].ToString();
                                    String strArchiveStatus = m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString();

                                    // Adds the visible status at subitem 8 and sets
                                    // m_strEngLangStatus, which is written into hidden subitem 13
                                    // a few lines down, so this call must come before that append.
                                    this.LoadFileListViewStatusColumn("DC", m_dsFileList, i, ref lvItem);

                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DOWNLOAD_ID"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_UPDATE_DATE"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_FORMAT"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString());
                                    lvItem.SubItems.Add(m_strEngLangStatus);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_IFSDATE"].ToString());

                                    // Only rows whose parse status is SUCCESS or FAILURE get a
                                    // background on cell 0: yellow when KF_IS_RUSSIAN_FILE is true
                                    // and light gray otherwise.
                                    if ((strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS") ||
                                        (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE"))
                                    {
                                        // The text must parse as a Boolean (True or False, in any
                                        // case). An empty or other value throws, and the catch
                                        // ends the whole load with the failure message.
                                        if (Convert.ToBoolean(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"].ToString()).Equals(true))
                                        {
                                            lvItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            lvItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }

                                    // DC rows whose archive, validation or evaluation status is
                                    // DELETED, in any case, are built but not added, so deleted
                                    // files do not appear.
                                    if (strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED" && strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED")
                                    {
                                        this.m_lvwEvalFileList.Items.Add(lvItem);
                                    }
                                }
                            }
                        }
                    }
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "VU")
                    {
                        // The block flags map Y to the localized present text and N to the
                        // not-present text. Any other value, including empty, is shown raw.
                        string strBlockYes = ResourceHandler.GetValue("ImportWizard.BlockPresent", Globals.GetInstance().Culture);
                        string strBlockNo = ResourceHandler.GetValue("ImportWizard.BlockNotPresent", Globals.GetInstance().Culture);
                        // VU keeps the current widths of Columns[1] to [7], the same way the DC
                        // branch does.
                        int WIDTH_COLUMN = m_lvwEvalFileList.Columns[1].Width;
                        int WIDTH_COLUMN_EX = m_lvwEvalFileList.Columns[2].Width;
                        int WIDTH_COLUMN1 = m_lvwEvalFileList.Columns[3].Width;
                        int WIDTH_COLUMN2 = m_lvwEvalFileList.Columns[4].Width;
                        int WIDTH_COLUMN3 = m_lvwEvalFileList.Columns[5].Width;
                        int WIDTH_COLUMN4 = m_lvwEvalFileList.Columns[6].Width;
                        int WIDTH_COLUMN5 = m_lvwEvalFileList.Columns[7].Width;
                        
                        m_lvwEvalFileList.Clear();
                        
                        this.m_lvwEvalFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration", Globals.GetInstance().Culture), WIDTH_COLUMN, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName", Globals.GetInstance().Culture), WIDTH_COLUMN_EX, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate", Globals.GetInstance().Culture), WIDTH_COLUMN1, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.SpeedBlock", Globals.GetInstance().Culture), WIDTH_COLUMN2, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Event", Globals.GetInstance().Culture), WIDTH_COLUMN3, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.ControlActivity", Globals.GetInstance().Culture), WIDTH_COLUMN4, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture), WIDTH_COLUMN5, HorizontalAlignment.Left);
                        //Add columns to hide
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        // Hidden VU subitems 8 to 13 hold download id, update date, file format,
                        // archive status, English status and IFS date.
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);


                        if (m_dsFileList != null)
                        {
                            for (int i = 0; i < m_dsFileList.Tables[0].Rows.Count; i++)
                            {
                                if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
                                {
                                    // VU cell 0 carries the VU icon. Subitems 1 to 6 are
                                    // registration, file name, download date and the speed,
                                    // event/fault and activity block flags, and the status follows
                                    // at 7.
                                    ListViewItem lvItem = new ListViewItem(string.Empty, iVUImage);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_VEH_REG_NO"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ORIGINAL_FILENAME"].ToString());
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString() != string.Empty)
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                    else lvItem.SubItems.Add(string.Empty);

                                    if (m_dsFileList.Tables[0].Rows[i]["KF_SPEED_BLOCK"].ToString() == "Y")
                                    {
                                        lvItem.SubItems.Add(strBlockYes);
                                    }
                                    else if (m_dsFileList.Tables[0].Rows[i]["KF_SPEED_BLOCK"].ToString() == "N")
                                    {
                                        lvItem.SubItems.Add(strBlockNo);
                                    }
                                    else
                                        lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_SPEED_BLOCK"].ToString());

                                    if (m_dsFileList.Tables[0].Rows[i]["KF_EVENTFAULT_BLOCK"].ToString() == "Y")
                                    {
                                        lvItem.SubItems.Add(strBlockYes);
                                    }
                                    else if (m_dsFileList.Tables[0].Rows[i]["KF_EVENTFAULT_BLOCK"].ToString() == "N")
                                    {
                                        lvItem.SubItems.Add(strBlockNo);
                                    }
                                    else
                                        lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_EVENTFAULT_BLOCK"].ToString());

                                    if (m_dsFileList.Tables[0].Rows[i]["KF_ACTIVITY_BLOCK"].ToString() == "Y")
                                    {
                                        lvItem.SubItems.Add(strBlockYes);
                                    }
                                    else if (m_dsFileList.Tables[0].Rows[i]["KF_ACTIVITY_BLOCK"].ToString() == "N")
                                    {
                                        lvItem.SubItems.Add(strBlockNo);
                                    }
                                    else
                                        lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ACTIVITY_BLOCK"].ToString());

                                    string strEvalStatus = m_dsFileList.Tables[0].Rows[i]["KF_EVALUATION_STATUS"].ToString();
                                    string strParseStatus = m_dsFileList.Tables[0].Rows[i]["KF_PARSE_STATUS"].ToString();
                                    string strValidationStatus = m_dsFileList.Tables[0].Rows[i]["KF_VALIDATION_STATUS"].ToString();
                                    string strArchiveStatus = m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString();

                                    // The status lands at subitem 7 and sets m_strEngLangStatus
                                    // for hidden subitem 12.
                                    this.LoadFileListViewStatusColumn("VU", m_dsFileList, i, ref lvItem);

                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DOWNLOAD_ID"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_UPDATE_DATE"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_FORMAT"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString());
                                    lvItem.SubItems.Add(m_strEngLangStatus);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_IFSDATE"].ToString());

                                    if ((strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS") ||
                                        (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE"))
                                    {
                                        if (Convert.ToBoolean(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"].ToString()).Equals(true))
                                        {
                                            lvItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            lvItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }

                                    // The same DELETED filter as DC keeps deleted VU files out of
                                    // the list.
                                    if (strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED" && strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED")
                                    {
                                        this.m_lvwEvalFileList.Items.Add(lvItem);
                                    }
                                }
                            }
                        }
                    }
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SV")
                    {
                        // SV keeps the widths of Columns[1] to [4]: registration, file name,
                        // download date and status.
                        int WIDTH_COLUMN = m_lvwEvalFileList.Columns[1].Width;
                        int WIDTH_COLUMN_EX = m_lvwEvalFileList.Columns[2].Width;
                        int WIDTH_COLUMN2 = m_lvwEvalFileList.Columns[3].Width;
                        int WIDTH_COLUMN2b = m_lvwEvalFileList.Columns[4].Width;

                        m_lvwEvalFileList.Clear();
                       
                        this.m_lvwEvalFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration", Globals.GetInstance().Culture), WIDTH_COLUMN, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName", Globals.GetInstance().Culture), WIDTH_COLUMN_EX, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate", Globals.GetInstance().Culture), WIDTH_COLUMN2, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture), WIDTH_COLUMN2b, HorizontalAlignment.Left);
                        //Add hidden columns
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        // SV has five hidden columns, 5 to 9. It carries no archive-status column,
                        // so its hidden layout is one column shorter than DC and VU.
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);


                        if (m_dsFileList != null)
                        {
                            for (int i = 0; i < m_dsFileList.Tables[0].Rows.Count; i++)
                            {
                                if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
                                {
                                    // An SV row has the icon in cell 0, then registration, file
                                    // name and download date at 1 to 3, and the status at 4.
                                    ListViewItem lvItem = new ListViewItem(string.Empty, iQUARIREXImage);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_VEH_REG_NO"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ORIGINAL_FILENAME"].ToString());
                                    // The emptiness test uses KF_LASTDOWNLOAD_DATE, but the text
                                    // shown is taken from position 2 of the row's ItemArray.
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString() != string.Empty)
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i].ItemArray[2].ToString()));
                                    else
                                        lvItem.SubItems.Add(string.Empty);

                                    string strEvalStatus = m_dsFileList.Tables[0].Rows[i]["KF_EVALUATION_STATUS"].ToString();
                                    string strParseStatus = m_dsFileList.Tables[0].Rows[i]["KF_PARSE_STATUS"].ToString();
                                    string strValidationStatus = m_dsFileList.Tables[0].Rows[i]["KF_VALIDATION_STATUS"].ToString();

                                    // SV builds its status inline instead of calling
                                    // LoadFileListViewStatusColumn. The top-level order matches
                                    // the helper, but the inner chain differs: the conflict test
                                    // does not look at archive status, validation SUCCESS with an
                                    // empty evaluation status depends on position 9 of the row,
                                    // and there is no separate ERROR check.
                                    if (strParseStatus == string.Empty)
                                    {
                                        lvItem.UseItemStyleForSubItems = false;
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.NewStatus", Globals.GetInstance().Culture), Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "New";
                                    }
                                    else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
                                    {
                                        lvItem.UseItemStyleForSubItems = false;
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "In Process";
                                    }
                                    else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE")
                                    {
                                        lvItem.UseItemStyleForSubItems = false; 
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ParseFailedStatus", Globals.GetInstance().Culture), Color.Red, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "Parse Failed";
                                    }
                                    else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS")
                                    {
                                        lvItem.UseItemStyleForSubItems = false;
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.SuccessStatus", Globals.GetInstance().Culture), Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "Success";
                                    }
                                    else if(strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS")
                                    {
                                        if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                                        {
                                            lvItem.UseItemStyleForSubItems = false; 
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ResolvedStatus", Globals.GetInstance().Culture), Color.Blue, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "Resolved";
                                        }
                                        else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT"
                                                 || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE")
                                        {
                                            lvItem.UseItemStyleForSubItems = false;
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ConflictStatus", Globals.GetInstance().Culture), Color.Red, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "Conflict";
                                        }
                                        else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
                                        {
                                            lvItem.UseItemStyleForSubItems = false;
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "In Process";
                                        }
                                        else if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == String.Empty)
                                        {
                                            // When position 9 of the row equals A or N, in any
                                            // case, the row shows the ready-to-evaluate text with
                                            // English status New, which Import accepts. Any other
                                            // value shows In Process, which Import unchecks.
                                            if (m_dsFileList.Tables[0].Rows[i].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "A" ||
                                                             m_dsFileList.Tables[0].Rows[i].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "N")
                                            {
                                                lvItem.UseItemStyleForSubItems = false;
                                                lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ReadyToEvaluateStatus", Globals.GetInstance().Culture), Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                m_strEngLangStatus = "New";
                                            }
                                            else
                                            {
                                                lvItem.UseItemStyleForSubItems = false; 
                                                lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                m_strEngLangStatus = "In Process";
                                            }
                                        }
                                        else if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == String.Empty)
                                        {
                                            lvItem.UseItemStyleForSubItems = false; 
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "In Process";
                                        }

                                    }
                                    //End of building the status column

                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DOWNLOAD_ID"].ToString());
                                    // With the download id just added at 5, these lines fill 6
                                    // with the update date, 7 with the file format, 8 with the
                                    // English status and 9 with the IFS date. The SV branches of
                                    // Import, Delete and double-click use these indexes.
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_UPDATE_DATE"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_FORMAT"].ToString());
                                    lvItem.SubItems.Add(m_strEngLangStatus);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_IFSDATE"].ToString());

                                    if ((strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS") ||
                                        (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE"))
                                    {
                                        if (Convert.ToBoolean(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"].ToString()).Equals(true))
                                        {
                                            lvItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            lvItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }

                                     // SV rows are added without the DELETED filter used for DC
                                     // and VU.
                                     this.m_lvwEvalFileList.Items.Add(lvItem);
                                    

                                }
                            }
                        }
                    }
                    else
                    {
                        // A type other than DC, VU or SV shows the load-failure message, and the
                        // list is not cleared in that case.
                        Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizard");
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizard");
                }


            }
            catch (Exception exp)
            {
                // Any exception while building lands here, such as a missing column name, a failed
                // date cast or a bad Boolean. Rows added before it stay in the list.
                Logger.GetInstance().Log("Error :" + exp.Message, "LoadList", "UIImportWizard.cs");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        /// <summary>
        /// Performs the same rebuild as LoadFileList_Columns, but with fixed starting widths
        /// instead of the current ones. The display buttons call it whenever a type is shown,
        /// because the previous layout may belong to another type with a different column count.
        /// Row building, hidden columns and status logic are identical to LoadFileList_Columns.
        /// </summary>
        private void LoadFileList(string m_strCurrentFileType)
        {
            Cursor.Current = Cursors.WaitCursor;

            tlpListViewItemText.SetToolTip(this.m_lvwEvalFileList, WrapWords(""));
            this.m_lvwEvalFileList.Visible = true;
            this.m_cmdImport.Enabled = true;
            this.m_grpFileList.Visible = true;
            this.m_cmdDeleteFile.Enabled = true; 
            m_grpFileList.Text = ResourceHandler.GetValue("ImportWizard." + m_strCurrentFileType, Globals.GetInstance().Culture) + " " + ResourceHandler.GetValue("ImportWizard.FileTypeHeading", Globals.GetInstance().Culture);

            DataSet m_dsFileList = null;
            int nRetVal = 0;

            string m_strCode1 = null;
            m_strCode1 = DBGlobals.GetSelectedSiteCode(this.m_cboSiteList, this.m_SiteDS);
            m_strCode = m_strCode1;
            try
            {
                m_dsFileList = new DataSet();
                if (m_strCode1 != "")
                    nRetVal = new BOImportWizard().GetFilesList(m_strCurrentFileType, m_strCode1, ref m_dsFileList);
                else m_dsFileList = null;
                if (nRetVal == 0)
                {
                    if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "DC")
                    {
                        // Default DC widths. With the 50-pixel first column, the visible total is
                        // 50+70+70+105+130+100+90+90+120 = 825 pixels, slightly wider than the
                        // 820-pixel list.
                        int WIDTH_COLUMN = 70;
                        int WIDTH_COLUMN_EX = 70;
                        int WIDTH_COLUMN1 = 105;
                        int WIDTH_COLUMN2 = 130;
                        int WIDTH_COLUMN3 = 100;
                        int WIDTH_COLUMN4 = 90;
                        int WIDTH_COLUMN5 = 90;
                        int WIDTH_COLUMN6 = 120;
           
                        // Clear removes all columns and items before the DC layout is rebuilt.
                        m_lvwEvalFileList.Clear();
                        this.m_lvwEvalFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Surname", Globals.GetInstance().Culture), WIDTH_COLUMN, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Forename", Globals.GetInstance().Culture), WIDTH_COLUMN_EX, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.CardNumber", Globals.GetInstance().Culture), WIDTH_COLUMN1, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName", Globals.GetInstance().Culture), WIDTH_COLUMN2, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate", Globals.GetInstance().Culture), WIDTH_COLUMN3, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FirstActivity", Globals.GetInstance().Culture), WIDTH_COLUMN4, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.LastActivity", Globals.GetInstance().Culture), WIDTH_COLUMN5, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture), WIDTH_COLUMN6, HorizontalAlignment.Left);
                        //Add columns to hide
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        // Hidden DC columns 9 to 14, laid out as in LoadFileList_Columns.
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);

                        if (m_dsFileList != null)
                        {
                            for (int i = 0; i < m_dsFileList.Tables[0].Rows.Count; i++)
                            {
                                if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
                                {

                                    // Same DC row layout as LoadFileList_Columns: the icon cell,
                                    // four text subitems, three dates, the status at 8 and the
                                    // hidden values at 9 to 14.
                                    ListViewItem lvItem = new ListViewItem(string.Empty, iDCImage);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_SUR_NM"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FOR_NM"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DRIVERCARD_NO"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ORIGINAL_FILENAME"].ToString());
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString() != string.Empty)
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                    else lvItem.SubItems.Add(string.Empty);
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_FIRSTACTIVITYDATE"].ToString() != string.Empty)
                                    {
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_FIRSTACTIVITYDATE"].ToString()));
                                    }
                                    else lvItem.SubItems.Add(string.Empty);
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LAST_ACTIVITYDATE"].ToString() != string.Empty)
                                    {
                                        DateTime tmpLAD = (DateTime)m_dsFileList.Tables[0].Rows[i]["KF_LAST_ACTIVITYDATE"];
                                        if (tmpLAD.Year == 1900)
                                        {
                                            string temp = "-1";
                                            lvItem.SubItems.Add(temp);
                                        }
                                        else
                                        {
                                            lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_LAST_ACTIVITYDATE"].ToString()));
                                        }
                                    }
                                    else lvItem.SubItems.Add(string.Empty);
                                    String strEvalStatus = m_dsFileList.Tables[0].Rows[i]["KF_EVALUATION_STATUS"].ToString();
                                    String strParseStatus = m_dsFileList.Tables[0].Rows[i]["KF_PARSE_STATUS"].ToString();
                                    String strValidationStatus = m_dsFileList.Tables[0].Rows[i]["KF_VALIDATION_STATUS"].ToString();
                                    String strArchiveStatus = m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString();

                                    // Puts the status at subitem 8 and keeps its English text in
                                    // m_strEngLangStatus for hidden subitem 13.
                                    this.LoadFileListViewStatusColumn("DC", m_dsFileList, i, ref lvItem);


                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DOWNLOAD_ID"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_UPDATE_DATE"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_FORMAT"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString());
                                    lvItem.SubItems.Add(m_strEngLangStatus);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_IFSDATE"].ToString());
                                    if ((strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS") ||
                                        (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE"))
                                    {
                                        if (Convert.ToBoolean(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"].ToString()).Equals(true))
                                        {
                                            lvItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            lvItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }

                                    // Deleted DC rows are left out, as in LoadFileList_Columns.
                                    if ((strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED") && (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED") && (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED"))
                                    {
                                        m_lvwEvalFileList.Items.Add(lvItem);
                                    }

                                }
                            }
                        }
                    }
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "VU")
                    {
                        string strBlockYes = ResourceHandler.GetValue("ImportWizard.BlockPresent", Globals.GetInstance().Culture);
                        string strBlockNo = ResourceHandler.GetValue("ImportWizard.BlockNotPresent", Globals.GetInstance().Culture);
                        // The default VU widths give 50+90+150+140+100+75+100+120 = 825 pixels of
                        // visible columns.
                        int WIDTH_COLUMN = 90;
                        int WIDTH_COLUMN_EX = 150;
                        int WIDTH_COLUMN1 = 140;
                        int WIDTH_COLUMN2 = 100;
                        int WIDTH_COLUMN3 = 75;
                        int WIDTH_COLUMN4 = 100;
                        int WIDTH_COLUMN5 = 120;
                      
                        m_lvwEvalFileList.Clear();
                        this.m_lvwEvalFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration", Globals.GetInstance().Culture), WIDTH_COLUMN, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName", Globals.GetInstance().Culture), WIDTH_COLUMN_EX, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate", Globals.GetInstance().Culture), WIDTH_COLUMN1, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.SpeedBlock", Globals.GetInstance().Culture), WIDTH_COLUMN2, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Event", Globals.GetInstance().Culture), WIDTH_COLUMN3, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.ControlActivity", Globals.GetInstance().Culture), WIDTH_COLUMN4, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture), WIDTH_COLUMN5, HorizontalAlignment.Left);
                        //Add columns to hide
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        // Hidden VU columns 8 to 13, laid out as in LoadFileList_Columns.
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);


                        if (m_dsFileList != null)
                        {
                            for (int i = 0; i < m_dsFileList.Tables[0].Rows.Count; i++)
                            {
                                if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
                                {
                                    ListViewItem lvItem = new ListViewItem(string.Empty, iVUImage);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_VEH_REG_NO"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ORIGINAL_FILENAME"].ToString());
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString() != string.Empty)
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                    else lvItem.SubItems.Add(string.Empty);

                                    if (m_dsFileList.Tables[0].Rows[i]["KF_SPEED_BLOCK"].ToString() == "Y")
                                    {
                                        lvItem.SubItems.Add(strBlockYes);
                                    }
                                    else if (m_dsFileList.Tables[0].Rows[i]["KF_SPEED_BLOCK"].ToString() == "N")
                                    {
                                        lvItem.SubItems.Add(strBlockNo);
                                    }
                                    else
                                        lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_SPEED_BLOCK"].ToString());

                                    if (m_dsFileList.Tables[0].Rows[i]["KF_EVENTFAULT_BLOCK"].ToString() == "Y")
                                    {
                                        lvItem.SubItems.Add(strBlockYes);
                                    }
                                    else if (m_dsFileList.Tables[0].Rows[i]["KF_EVENTFAULT_BLOCK"].ToString() == "N")
                                    {
                                        lvItem.SubItems.Add(strBlockNo);
                                    }
                                    else
                                        lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_EVENTFAULT_BLOCK"].ToString());

                                    if (m_dsFileList.Tables[0].Rows[i]["KF_ACTIVITY_BLOCK"].ToString() == "Y")
                                    {
                                        lvItem.SubItems.Add(strBlockYes);
                                    }
                                    else if (m_dsFileList.Tables[0].Rows[i]["KF_ACTIVITY_BLOCK"].ToString() == "N")
                                    {
                                        lvItem.SubItems.Add(strBlockNo);
                                    }
                                    else
                                        lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ACTIVITY_BLOCK"].ToString());

                                    string strEvalStatus = m_dsFileList.Tables[0].Rows[i]["KF_EVALUATION_STATUS"].ToString();
                                    string strParseStatus = m_dsFileList.Tables[0].Rows[i]["KF_PARSE_STATUS"].ToString();
                                    string strValidationStatus = m_dsFileList.Tables[0].Rows[i]["KF_VALIDATION_STATUS"].ToString();
                                    string strArchiveStatus = m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString();

                                    // Puts the status at subitem 7; its English text goes later
                                    // into hidden subitem 12.
                                    this.LoadFileListViewStatusColumn("VU", m_dsFileList, i, ref lvItem);

                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DOWNLOAD_ID"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_UPDATE_DATE"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_FORMAT"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ARCHIVE_STATUS"].ToString());
                                    lvItem.SubItems.Add(m_strEngLangStatus);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_IFSDATE"].ToString());

                                    if ((strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS") ||
                                        (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE"))
                                    {
                                        if (Convert.ToBoolean(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"].ToString()).Equals(true))
                                        {
                                            lvItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            lvItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }

                                    // Deleted VU rows are left out, matching the DC branch.
                                    if ((strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED") && (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED") && (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED"))
                                    {
                                        this.m_lvwEvalFileList.Items.Add(lvItem);
                                    }
                                }

                            }
                        }
                    }
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SV")
                    {
                        // The default SV widths give 50+200+220+200+156 = 826 pixels of visible
                        // columns.
                        int WIDTH_COLUMN = 200;
                        int WIDTH_COLUMN_EX = 220;
                        int WIDTH_COLUMN2 = 200;
                        int WIDTH_COLUMN2b = 156;
    
                        m_lvwEvalFileList.Clear();
                        this.m_lvwEvalFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration", Globals.GetInstance().Culture), WIDTH_COLUMN, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName", Globals.GetInstance().Culture), WIDTH_COLUMN_EX, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate", Globals.GetInstance().Culture), WIDTH_COLUMN2, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture), WIDTH_COLUMN2b, HorizontalAlignment.Left);
                        //Add hidden columns
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        // Hidden SV columns 5 to 9, one fewer than DC and VU because there is no
                        // archive-status value.
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        this.m_lvwEvalFileList.Columns.Add("", 0, HorizontalAlignment.Left);

                        if (m_dsFileList != null)
                        {
                            for (int i = 0; i < m_dsFileList.Tables[0].Rows.Count; i++)
                            {
                                if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
                                {
                                    ListViewItem lvItem = new ListViewItem(string.Empty, iQUARIREXImage);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_VEH_REG_NO"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_ORIGINAL_FILENAME"].ToString());
                                    if (m_dsFileList.Tables[0].Rows[i]["KF_LASTDOWNLOAD_DATE"].ToString() != string.Empty)
                                        lvItem.SubItems.Add(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i].ItemArray[2].ToString()));
                                    else
                                        lvItem.SubItems.Add(string.Empty);

                                    string strEvalStatus = m_dsFileList.Tables[0].Rows[i]["KF_EVALUATION_STATUS"].ToString();
                                    string strParseStatus = m_dsFileList.Tables[0].Rows[i]["KF_PARSE_STATUS"].ToString();
                                    string strValidationStatus = m_dsFileList.Tables[0].Rows[i]["KF_VALIDATION_STATUS"].ToString();

                                    // Same inline SV status chain as in LoadFileList_Columns. A
                                    // change to one copy has to be made in the other as well, and
                                    // kept in step with LoadFileListViewStatusColumn where the
                                    // rules overlap.
                                    if (strParseStatus == string.Empty)
                                    {
                                        lvItem.UseItemStyleForSubItems = false;
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.NewStatus", Globals.GetInstance().Culture), Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "New";
                                    }
                                    else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
                                    {
                                        lvItem.UseItemStyleForSubItems = false;
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "In Process";
                                    }
                                    else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE")
                                    {
                                        lvItem.UseItemStyleForSubItems = false;
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ParseFailedStatus", Globals.GetInstance().Culture), Color.Red, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "Parse Failed";
                                    }
                                    else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS")
                                    {
                                        lvItem.UseItemStyleForSubItems = false;
                                        lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.SuccessStatus", Globals.GetInstance().Culture), Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        m_strEngLangStatus = "Success";
                                    }
                                    else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS")
                                    {
                                        if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                                        {
                                            lvItem.UseItemStyleForSubItems = false;
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ResolvedStatus", Globals.GetInstance().Culture), Color.Blue, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "Resolved";
                                        }
                                        else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT"
                                                 || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE")
                                        {
                                            lvItem.UseItemStyleForSubItems = false;
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ConflictStatus", Globals.GetInstance().Culture), Color.Red, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "Conflict";
                                        }
                                        else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
                                        {
                                            lvItem.UseItemStyleForSubItems = false;
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "In Process";
                                        }
                                        else if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == String.Empty)
                                        {
                                            // Position 9 equal to A or N gives the
                                            // ready-to-evaluate text with English status New;
                                            // anything else gives In Process.
                                            if (m_dsFileList.Tables[0].Rows[i].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "A" ||
                                                             m_dsFileList.Tables[0].Rows[i].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "N" )
                                            {
                                                lvItem.UseItemStyleForSubItems = false;
                                                lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.ReadyToEvaluateStatus", Globals.GetInstance().Culture), Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                m_strEngLangStatus = "New";
                                            }
                                            else
                                            {
                                                lvItem.UseItemStyleForSubItems = false;
                                                lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                m_strEngLangStatus = "In Process";
                                            }
                                        }
                                        else if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == String.Empty)
                                        {
                                            lvItem.UseItemStyleForSubItems = false;
                                            lvItem.SubItems.Add(ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture), Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            m_strEngLangStatus = "In Process";
                                        }

                                    }
                                    //End of building the status column

                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_DOWNLOAD_ID"].ToString());
                                    // Hidden SV values follow the download id at 5: update date 6,
                                    // file format 7, English status 8 and IFS date 9.
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_UPDATE_DATE"].ToString());
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_FORMAT"].ToString());
                                    lvItem.SubItems.Add(m_strEngLangStatus);
                                    lvItem.SubItems.Add(m_dsFileList.Tables[0].Rows[i]["KF_FILE_IFSDATE"].ToString());

                                    if ((strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS") ||
                                                                            (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE"))
                                    {
                                        if (Convert.ToBoolean(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"].ToString()).Equals(true))
                                        {
                                            lvItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            lvItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }

                                    // As in LoadFileList_Columns, SV rows are not filtered on
                                    // DELETED.
                                    this.m_lvwEvalFileList.Items.Add(lvItem);

                                }

                            }
                        }
                    }
                    else
                    {
                        // An unknown type reports a load failure without clearing the list.
                        Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizard");
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizard");
                }


            }
            catch (Exception exp)
            {
                // A build failure is logged and reported; rows added before it remain.
                Logger.GetInstance().Log("Error :" + exp.Message, "LoadList", "UIImportWizard.cs");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }
        /// <summary>
        /// To load the eval status column in the file list view screen
        /// </summary>
        /// <param name="strFileType"></param>
        /// <param name="m_dsFileList"></param>
        /// <param name="nIndex"></param>
        /// <param name="lstItem"></param>
        private void LoadFileListViewStatusColumn(string strFileType, DataSet m_dsFileList, int nIndex, ref ListViewItem lstItem)
        {
            //Building the EvalStatus column based on the values of parse, validation resolve and archived statuses
            m_strEngLangStatus = "";
            // Reads the four statuses again from the row at nIndex; these are the same values the
            // callers read. m_strEngLangStatus was reset just above, so a row that matches no
            // branch gets an empty English status.
            String strEvalStatus = m_dsFileList.Tables[0].Rows[nIndex]["KF_EVALUATION_STATUS"].ToString();
            String strParseStatus = m_dsFileList.Tables[0].Rows[nIndex]["KF_PARSE_STATUS"].ToString();
            String strValidationStatus = m_dsFileList.Tables[0].Rows[nIndex]["KF_VALIDATION_STATUS"].ToString();
            String strArchiveStatus = m_dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_STATUS"].ToString();

            
            // Decision order, where the first match wins: an empty parse status is New, parse IN
            // PROCESS is In Process, parse FAILURE is Parse Failed, evaluation SUCCESS is Success,
            // and only a parse SUCCESS row reaches the inner chain. Example: parse Success,
            // evaluation empty and validation Conflict pass the first four tests and end as
            // Conflict, shown red and underlined.
            if (strParseStatus == string.Empty)
            {
                lstItem.UseItemStyleForSubItems = false;
                lstItem.SubItems.Add(strNew, Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                m_strEngLangStatus = "New";
            }
            else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
            {
                lstItem.UseItemStyleForSubItems = false;
                lstItem.SubItems.Add(strInProcess, Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                m_strEngLangStatus = "In Process";
            }
            else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE")
            {
               lstItem.UseItemStyleForSubItems = false;
                lstItem.SubItems.Add(strParseFail, Color.Red, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                m_strEngLangStatus = "Parse Failed";
            }
            else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS")
            {
                lstItem.UseItemStyleForSubItems = false;
                lstItem.SubItems.Add(strSuccess, Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                m_strEngLangStatus = "Success";
            }
            else if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS")
            {
                // Resolved is tested before conflict, so a row with evaluation Resolved and
                // validation Conflict shows Resolved.
                if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                {
                    lstItem.UseItemStyleForSubItems = false;
                    lstItem.SubItems.Add(strResolved, Color.Blue, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                    m_strEngLangStatus = "Resolved";
                }
                else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" 
                        || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE" || strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE")
                {
                    lstItem.UseItemStyleForSubItems = false;
                    lstItem.SubItems.Add(strConflict, Color.Red, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                    m_strEngLangStatus = "Conflict";
                }
                else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
                {
                    lstItem.UseItemStyleForSubItems = false;
                    lstItem.SubItems.Add(strInProcess, Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                    m_strEngLangStatus = "In Process";
                }
                else if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS" && strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == String.Empty)
                {
                    lstItem.UseItemStyleForSubItems = false;
                    lstItem.SubItems.Add(strInProcess, Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                    m_strEngLangStatus = "In Process";
                }
                else if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == String.Empty)
                {
                    // An empty validation status on a parsed row also shows In Process.
                    lstItem.UseItemStyleForSubItems = false;
                    lstItem.SubItems.Add(strInProcess, Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                    m_strEngLangStatus = "In Process";
                }
            }

            // Runs after the chain whatever the chain chose. ERROR in the validation, parse or
            // evaluation status adds the Unknown Error text in red and sets the English status to
            // Unknown Error, which Import neither flags nor unchecks. Example: parse status Error
            // matches nothing in the chain above, so this adds the row's only status cell.
            if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ERROR" || strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ERROR" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ERROR")
            {
                lstItem.UseItemStyleForSubItems = false;
                lstItem.SubItems.Add(strError, Color.Red, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                m_strEngLangStatus = "Unknown Error";
            }
        }
        #endregion methods

        #region Button click Events

        /// <summary>
        /// Flags each checked row whose English status is New or Resolved for processing. Rows
        /// reading In Process, Conflict, Parse Failed or Success are unchecked and skipped. Any
        /// other text, such as Unknown Error or empty, is left checked and is not flagged. The list
        /// is not reloaded afterwards.
        /// </summary>
        private void m_cmdImport_Click(object sender, System.EventArgs e)
		{
         
            // Any exception, such as a hidden id that is not a number, ends the loop silently:
            // rows before it are already flagged and no message appears.
            try
            {
                Globals.GetInstance().ImportWizardType = "E";
                String strEvalStatus = null;
                if (m_lvwEvalFileList.CheckedItems.Count > 0)
                {
                    ListView.CheckedListViewItemCollection drdownloadtorecord = m_lvwEvalFileList.CheckedItems;
                    foreach (ListViewItem lsSuccessStatus in drdownloadtorecord)
                    {
                        // The English status sits at a different hidden index per type: 13 for DC,
                        // 12 for VU and 8 for SV.
                        if (m_strCurrentFileType == "DC")
                        {
                            strEvalStatus = lsSuccessStatus.SubItems[13].Text;
                            if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS")
                            {
                                lsSuccessStatus.Checked = false;
                            }
                            else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                            {
                                // The DC download id and update date come from hidden subitems 9
                                // and 10 and must convert to an int and a DateTime.
                                int nDownoadID = System.Convert.ToInt32(lsSuccessStatus.SubItems[9].Text);
                                System.DateTime nUpdateDate = System.Convert.ToDateTime(lsSuccessStatus.SubItems[10].Text);
                                UpdateProcessFlag(nDownoadID, nUpdateDate);
                            }
                        }
                        else if (m_strCurrentFileType == "VU")
                        {
                            strEvalStatus = lsSuccessStatus.SubItems[12].Text;
                            if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS")
                            {
                                lsSuccessStatus.Checked = false;
                            }
                            else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                            {
                                // VU reads the download id and update date from hidden subitems 8
                                // and 9.
                                int nDownoadID = System.Convert.ToInt32(lsSuccessStatus.SubItems[8].Text);
                                System.DateTime nUpdateDate = System.Convert.ToDateTime(lsSuccessStatus.SubItems[9].Text);
                                UpdateProcessFlag(nDownoadID, nUpdateDate);
                            }
                        }
                        else if (m_strCurrentFileType == "SV")
                        {
                            strEvalStatus = lsSuccessStatus.SubItems[8].Text;
                            if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS")
                            {
                                lsSuccessStatus.Checked = false;
                            }
                            else if (strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strEvalStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                            {
                                // SV reads the download id and update date from hidden subitems 5
                                // and 6.
                                int nDownoadID = System.Convert.ToInt32(lsSuccessStatus.SubItems[5].Text);
                                System.DateTime nUpdateDate = System.Convert.ToDateTime(lsSuccessStatus.SubItems[6].Text);
                                UpdateProcessFlag(nDownoadID, nUpdateDate);
                            }
                        }
                    }
                    // Shown once after the loop whenever at least one row was checked, even if
                    // none of them was flagged.
                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ImportMessageEval", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Pressing Import with nothing checked shows an error message instead.
                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ImportMessageNoFile", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Confirms, then deletes the checked rows through DeleteFile. If a checked row has B in
        /// the subitem read as strArchStatus and SUCCESS in the one read as strParseStatus, the
        /// archived-file question is asked once; otherwise the plain delete question is asked.
        /// Answering No unchecks every row.
        /// </summary>
        private void m_cmdDeleteFile_Click(object sender, System.EventArgs e)
        {
            // ProcessSelected is cleared here and is set to E by DeleteFile only when deletion
            // goes ahead.
            Globals.GetInstance().ProcessSelected = "";
            String strArchStatus = "";
            String strParseStatus = "";
            try
            {
                if (m_lvwEvalFileList.CheckedItems.Count > 0)
                {
                    ListView.CheckedListViewItemCollection deletesource = m_lvwEvalFileList.CheckedItems;
                    bool bConfirmArchDelete=false;
                    foreach (ListViewItem lvselectedList in deletesource)
                    {
                        // In the DC layout, subitems 11 and 12 are the file format and archive
                        // status, and VU uses 10 and 11 for the same values. SV has no archive
                        // column and uses 7 (file format) and 8 (English status).
                        if (m_strCurrentFileType == "DC")
                        {
                            strArchStatus = Convert.ToString(lvselectedList.SubItems[11].Text);
                            strParseStatus = lvselectedList.SubItems[12].Text;
                        }
                        else if (m_strCurrentFileType == "VU")
                        {
                            strArchStatus = Convert.ToString(lvselectedList.SubItems[10].Text);
                            strParseStatus = lvselectedList.SubItems[11].Text;
                        }
                        else if (m_strCurrentFileType == "SV")
                        {
                            strParseStatus = lvselectedList.SubItems[8].Text;
                            strArchStatus = Convert.ToString(lvselectedList.SubItems[7].Text);
                        }

                        // Example: a DC row with file format b and archive status Success matches,
                        // because the comparison ignores case, and triggers the archived-file
                        // question.
                        if (strArchStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B" && strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS")
                        {
                            bConfirmArchDelete = true;
                            if (bConfirmArchDelete)
                            {
                                DialogResult dr7 = MessageBox.Show(ResourceHandler.GetValue("ImportWizard.DeleteCheckArchivedFile", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dr7.ToString() == DialogResult.Yes.ToString())
                                {
                                    this.DeleteFile();
                                }
                                else
                                {
                                    ListView.CheckedListViewItemCollection drdeletesource1 = m_lvwEvalFileList.CheckedItems;
                                    foreach (ListViewItem lvCheckedItem in drdeletesource1)
                                    {
                                        lvCheckedItem.Checked = false;
                                    }
                                }
                                // Breaks after the first match, so only one question is shown and
                                // its answer applies to all checked rows.
                                break;
                            }
                        }
                    }
                    // No row matched, so the plain question decides for all checked rows.
                    if (!bConfirmArchDelete)
                    {
                        DialogResult dr8 = MessageBox.Show(ResourceHandler.GetValue("ImportWizard.DeleteCheck", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr8.ToString() == DialogResult.Yes.ToString())
                        {
                            this.DeleteFile();
                        }
                        else
                        {
                            ListView.CheckedListViewItemCollection drdeletesource1 = m_lvwEvalFileList.CheckedItems;
                            foreach (ListViewItem lvselectedList in drdeletesource1)
                            {
                                lvselectedList.Checked = false;
                            }
                        }
                    }
                }
                else
                {
                    // Delete with nothing checked shows an error message.
                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.NoFileToDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exp1)
            {
                Logger.GetInstance().Log("Error : " + exp1.Message, "DeleteImportWizardFile", "EvalImportWizard");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.FileDeleteError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes every checked row through BOImportWizard.DeleteDownloadFile, using the download
        /// id, type, file format and update date from the hidden subitems. It then reloads the
        /// summary and the list with the current widths. A row reading In Process is deleted only
        /// when the service status is not 1. With status 1 a message is shown and the method
        /// returns at once, leaving earlier rows deleted and nothing reloaded.
        /// </summary>
        private void DeleteFile()
        {
            // ProcessSelected is set to E before any delete call.
            Globals.GetInstance().ProcessSelected = "E";
            int nDownoadID = 0, intRetVal = 0;
            string strFileType = "", strReturnVal = "", strParseStatus = "";
            DateTime nUpdateDate = System.DateTime.Now;
            BOImportWizard objBO = new BOImportWizard();
            try
            {
                // Per-type values: DC uses id 9, update date 10, file format 11 and English status
                // 13; VU uses id 8, update date 9, file format 10 and English status 12.
                ListView.CheckedListViewItemCollection drdeletesource = m_lvwEvalFileList.CheckedItems;
                foreach (ListViewItem lvselectedList in drdeletesource)
                {
                    if (m_strCurrentFileType == "DC")
                    {
                        nDownoadID = Convert.ToInt32(lvselectedList.SubItems[9].Text);
                        strFileType = Convert.ToString(lvselectedList.SubItems[11].Text);
                        nUpdateDate = System.Convert.ToDateTime(lvselectedList.SubItems[10].Text);
                        strParseStatus = lvselectedList.SubItems[13].Text;
                        strReturnVal = lvselectedList.SubItems[12].Text;
                    }
                    else if (m_strCurrentFileType == "VU")
                    {
                        nDownoadID = System.Convert.ToInt32(lvselectedList.SubItems[8].Text);
                        strFileType = Convert.ToString(lvselectedList.SubItems[10].Text);
                        nUpdateDate = System.Convert.ToDateTime(lvselectedList.SubItems[9].Text);
                        strParseStatus = lvselectedList.SubItems[12].Text;
                        strReturnVal = lvselectedList.SubItems[11].Text;
                    }
                    else if (m_strCurrentFileType == "SV")
                    {
                        // For SV, subitem 8 (the English status) is used for the return value and
                        // the status; the file type comes from subitem 7 (the file format).
                        strReturnVal = lvselectedList.SubItems[8].Text;
                        nDownoadID = Convert.ToInt32(lvselectedList.SubItems[5].Text);
                        nUpdateDate = System.Convert.ToDateTime(lvselectedList.SubItems[6].Text);
                        strParseStatus = lvselectedList.SubItems[8].Text;
                        strFileType = Convert.ToString(lvselectedList.SubItems[7].Text);
                    }
                    // The In Process test uses the English status from the hidden column, not the
                    // localized visible one.
                    if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
                    {
                        BOImportWizard bWiz = new BOImportWizard();
                        // Service status 1 gives the in-process message and returns; any other
                        // value lets the delete go ahead.
                        int intChkSvrSts = bWiz.GetTISServiceStatus();
                        if (intChkSvrSts == 1)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("ImportWizard.InprocessFileDeleteMsg", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        else
                        {
                            intRetVal = objBO.DeleteDownloadFile(nDownoadID, m_strCurrentFileType, strFileType, nUpdateDate);
                            lvselectedList.Checked = false;
                        }
                    }
                    else
                    {
                        intRetVal = objBO.DeleteDownloadFile(nDownoadID, m_strCurrentFileType, strFileType, nUpdateDate);
                        lvselectedList.Checked = false;
                    }
                }
                // intRetVal holds only the result of the last DeleteDownloadFile call, so the
                // success or error message reflects that row. On an error, ErrorHandler maps the
                // code to message text.
                if (intRetVal == 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.SuccessfulFileDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
     
                }
                else
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(intRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Reloads the summary counts, then the file list with the current widths. LoadList
                // disables Import and Delete File, and LoadFileList_Columns enables them again.
                LoadList();
                LoadFileList_Columns(m_strCurrentFileType); 
               
            }
            catch (Exception exp1)
            {
                Logger.GetInstance().Log("Error : " + exp1.Message, "DeleteImportWizardFile", "EvalImportWizard");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.FileDeleteError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion Button click Events

        #region Event handlers
        /// <summary>
        /// Reloads the summary and the service icon. When a file list is showing, it is reloaded
        /// too, keeping the column widths if columns exist and using the defaults otherwise.
        /// </summary>
        private void m_cmdRefresh_Click(object sender, System.EventArgs e)
        {
            this.LoadList();
            if (m_grpFileList.Visible || m_lvwEvalFileList.Visible)
            {
                // Columns exist once any list has been shown, so a normal refresh keeps the user's
                // widths.
                if (m_lvwEvalFileList.Columns.Count > 0)
                    this.LoadFileList_Columns(this.m_strCurrentFileType);
                else  
                    this.LoadFileList(this.m_strCurrentFileType);
                this.m_lvwEvalFileList.Visible = true;
            }
            SetServiceStatus();
        }

        /// <summary>
        /// Resets the radios to Individual, records DC as the current type and loads its list with
        /// default widths. The VU and SV handlers below do the same for their types.
        /// </summary>
        private void cmdDCFileDisplay_Clicked(object sender, System.EventArgs e)
        {
            this.m_rdbIndividual.Checked = true;
            this.m_strCurrentFileType = "DC";
            this.LoadFileList(this.m_strCurrentFileType);
            
        }

        private void cmdVUFileDisplay_Clicked(object sender, System.EventArgs e)
        {
            this.m_rdbIndividual.Checked = true;
            this.m_strCurrentFileType = "VU";
            this.LoadFileList(this.m_strCurrentFileType);
            
        }

        private void cmdSVFileDisplay_Clicked(object sender, System.EventArgs e)
        {
            this.m_rdbIndividual.Checked = true;
            this.m_strCurrentFileType = "SV";
            this.LoadFileList(this.m_strCurrentFileType);
        }

        /// <summary>
        /// Changing site hides the file list and its group and reloads the summary for the new
        /// site. The list comes back only when a display button is clicked, because Refresh reloads
        /// it only while it is visible.
        /// </summary>
        private void m_cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.m_lvwEvalFileList.Visible = false;
            this.m_grpFileList.Visible=false;
            this.LoadList();
        }

        /// <summary>
        /// Opens the conflict dialog for the double-clicked row when its English status is Conflict
        /// or Parse Failed; any other status unchecks the row and clears colName and subItemText.
        /// For DC and VU this happens only when the resolved column is the status column, while SV
        /// checks the status whatever column was hit. Cancel from the dialog reloads the list with
        /// the current widths.
        /// </summary>
        private void m_lvwEvalFileList_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Yes;
                Globals.GetInstance().CheckPopOpen = false;
                int nDownloadID = 0;
                Globals.GetInstance().ImportWizardType = "E";

                DateTime newUpdateDate;
                string strError = "";
                int intX = X;
                int intWidthCurCol = 0,
                     intWidthEnd = 0;
                // Finds the column under the last mouse-down X by summing widths left to right.
                // Example with the default DC widths 50, 70 and 70: X = 130 is past 120 and below
                // 190, so column 2 is selected. X exactly 120 matches no column, and the previous
                // index stays.
                for (int i = 0; i < this.m_lvwEvalFileList.Columns.Count; i++)
                {
                    intWidthCurCol = intWidthEnd;
                    intWidthEnd += this.m_lvwEvalFileList.Columns[i].Width;
                    if (intX > intWidthCurCol && intX < intWidthEnd)
                    {
                        subItemSelected = i;
                        break;
                    }
                }
                // li comes from MouseDown. If the press was outside any row it is null, and the
                // catch logs the exception.
                subItemText = li.SubItems[subItemSelected].Text;
                colName = m_lvwEvalFileList.Columns[subItemSelected].Text;
                if (m_strCurrentFileType == "DC")
                {
                    // DC column 8 is the status column, so its heading is set to the localized
                    // EvalStatus text that the check further down compares against.
                    if (subItemSelected == 8) // Status Column
                    {
                        colName = ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture);
                        Globals.GetInstance().ImportWizardType = "E";
                    }
                    subItemText = li.SubItems[subItemSelected].Text;
                }
                else if (m_strCurrentFileType == "VU")
                {
                    // VU column 7 is the status column. Column 8, the first hidden one, sets the
                    // wizard type to A and the heading to the archive-status text, which the later
                    // check does not match, so that row is unchecked.
                    if (subItemSelected == 7) //status Column
                    {
                        colName = ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture);
                        Globals.GetInstance().ImportWizardType = "E";
                    }
                    else if (subItemSelected == 8) // Status Column
                    {
                        colName = ResourceHandler.GetValue("ImportWizardCommon.ArchStatus", Globals.GetInstance().Culture);
                        Globals.GetInstance().ImportWizardType = "A";
                    }
                    subItemText = li.SubItems[subItemSelected].Text;
                }

                // The row is the first selected item, not li. With no selection this index throws
                // and the catch logs it.
                int nIndex = this.m_lvwEvalFileList.SelectedItems[0].Index;
                if (nIndex != this.m_intCheckClick)
                {
                    if (m_strCurrentFileType == "DC")
                    {
                        // The English status at hidden subitem 13 is read only when the resolved
                        // column is the status column. Otherwise strError stays empty and the row
                        // is unchecked below.
                        if (colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            strError = m_lvwEvalFileList.Items[nIndex].SubItems[13].Text;
                        }
                        if (strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED")
                        {
                            string m_strTachoWorkName = m_lvwEvalFileList.Items[nIndex].SubItems[4].Text;
                            nDownloadID = Convert.ToInt32(m_lvwEvalFileList.Items[nIndex].SubItems[9].Text);
                            newUpdateDate = Convert.ToDateTime(m_lvwEvalFileList.Items[nIndex].SubItems[10].Text);
                            this.m_lvwEvalFileList.Items[nIndex].Checked = false;
                            // UIConflictList gets the download id from hidden subitem 9, the file
                            // name from subitem 4, the type, the site code as an integer and the
                            // update date from hidden subitem 10.
                            UIConflictList conflictList = new UIConflictList(nDownloadID, m_strTachoWorkName, this.m_strCurrentFileType, Convert.ToInt32(m_strCode), newUpdateDate);
                            // The dialog is modal. Its result is stored as this form's
                            // DialogResult, and only Cancel triggers a reload that keeps the
                            // current widths.
                            this.DialogResult = conflictList.ShowDialog();
                            if (this.DialogResult == DialogResult.Cancel)
                            {
                                colName = null;
                                subItemText = null;
                                LoadFileList_Columns("DC");
                            }
                        }
                        else
                        {
                            // Any other status, or a click outside the status column, unchecks the
                            // row and stops.
                            this.m_lvwEvalFileList.Items[nIndex].Checked = false;
                            colName = null;
                            subItemText = null;
                            return;
                        }
                    }
                    else if (m_strCurrentFileType == "VU")
                    {
                        if (colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("ImportWizardCommon.EvalStatus", Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            strError = m_lvwEvalFileList.Items[nIndex].SubItems[12].Text;
                        }
                        if (strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED")
                        {

                            // VU passes the file name from subitem 2 and the id and update date
                            // from hidden subitems 8 and 9.
                            string m_strTachoWorkName = m_lvwEvalFileList.Items[nIndex].SubItems[2].Text;
                            nDownloadID = Convert.ToInt32(m_lvwEvalFileList.Items[nIndex].SubItems[8].Text);
                            newUpdateDate = Convert.ToDateTime(m_lvwEvalFileList.Items[nIndex].SubItems[9].Text);
                            this.m_lvwEvalFileList.Items[nIndex].Checked = false;
                            UIConflictList conflictList = new UIConflictList(nDownloadID, m_strTachoWorkName, this.m_strCurrentFileType, Convert.ToInt32(m_strCode), newUpdateDate);
                            this.DialogResult = conflictList.ShowDialog();
                            if (this.DialogResult == DialogResult.Cancel)
                            {
                                colName = null;
                                subItemText = null;
                                LoadFileList_Columns("VU");
                            }
                        }
                        else
                        {
                            this.m_lvwEvalFileList.Items[nIndex].Checked = false;
                            colName = null;
                            subItemText = null;
                            return;
                        }
                    }
                    else if (m_strCurrentFileType == "SV")
                    {
                        // SV reads the English status from hidden subitem 8 whatever column was
                        // hit, then passes the file name from subitem 2 and the id and update date
                        // from hidden subitems 5 and 6.
                        strError = m_lvwEvalFileList.Items[nIndex].SubItems[8].Text;
                        if (strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED")
                        {
                            string m_strTachoWorkName = m_lvwEvalFileList.Items[nIndex].SubItems[2].Text;
                            nDownloadID = Convert.ToInt32(m_lvwEvalFileList.Items[nIndex].SubItems[5].Text);
                            newUpdateDate = Convert.ToDateTime(m_lvwEvalFileList.Items[nIndex].SubItems[6].Text);
                            UIConflictList conflictList = new UIConflictList(nDownloadID, m_strTachoWorkName, this.m_strCurrentFileType, Convert.ToInt32(m_strCode), newUpdateDate);
                            this.DialogResult = conflictList.ShowDialog();
                            if (this.DialogResult == DialogResult.Cancel)
                            {
                                colName = null;
                                subItemText = null;
                                LoadFileList_Columns("SV");
                            }
                        }
                        else
                        {
                            this.m_lvwEvalFileList.Items[nIndex].Checked = false;
                            colName = null;
                            subItemText = null;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "m_lvwEvalFileList_Click", "EvalImportWizard");
            }
        }

        #endregion

        /// <summary>
        /// Records the item and position under the pointer for the double-click handler, and
        /// resolves the column and its cell text. Any exception, such as a press outside a row, is
        /// ignored.
        /// </summary>
        void m_lvwEvalFileList_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // GetItemAt returns null when no row is under the point; li.SubItems below then
                // throws into the empty catch.
                li = m_lvwEvalFileList.GetItemAt(e.X, e.Y);
                X = e.X;
                Y = e.Y;
                int intX = X;
                int intWidthCurCol = 0,
                     intWidthEnd = m_lvwEvalFileList.Columns[0].Width;
                // Compares X against a running span that starts at column 0's width. The
                // double-click handler later recomputes the column itself from X.
                for (int i = 0; i < this.m_lvwEvalFileList.Columns.Count; i++)
                {
                    if (intX > intWidthCurCol && intX < intWidthEnd)
                    {
                        subItemSelected = i;
                        break;
                    }
                    intWidthCurCol = intWidthEnd;
                    intWidthEnd += m_lvwEvalFileList.Columns[i].Width;
                }
                subItemText = li.SubItems[subItemSelected].Text;
                colName = m_lvwEvalFileList.Columns[subItemSelected].Text;
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Unchecks every row. Each change raises ItemCheck, which selects Individual while None is
        /// checked, so None is selected again after the loop.
        /// </summary>
        private void m_rdbNone_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvItem in m_lvwEvalFileList.Items)
            {
                lvItem.Checked = false;
            }
            m_rdbNone.Checked = true;

        }

        /// <summary>
        /// Checks every row. ItemCheck moves the radio selection to Individual during the loop, so
        /// All is selected again at the end. Rows in a blocked status are checked too and are
        /// unchecked later by Import.
        /// </summary>
        private void m_rdbAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvItem in m_lvwEvalFileList.Items)
            {
                lvItem.Checked = true;
            }
            m_rdbAll.Checked = true;
        }

        /// <summary>
        /// Makes sure the list accepts input; manual checking is the Individual mode.
        /// </summary>
        private void m_rdbIndividual_Click(object sender, EventArgs e)
        {
            m_lvwEvalFileList.Enabled = true;
        }

        /// <summary>
        /// Any check change while All or None is selected switches the radios to Individual, since
        /// the rows no longer follow that mode.
        /// </summary>
        private void m_lvwEvalFileList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_rdbAll.Checked == true || m_rdbNone.Checked == true)
            {
                m_rdbIndividual.Checked = true;
            }
        }

        /// <summary>
        /// Flags one download for processing through BOImportWizard.UpdateFileProcessFlag, keyed by
        /// download id and update date. A nonzero result or an exception shows the failure message
        /// but does not stop the caller's loop over the other checked rows.
        /// </summary>
        private void UpdateProcessFlag(int inDownloadID, DateTime inUpdateDate)
        {
            try
            {
                int nRetVal = new BOImportWizard().UpdateFileProcessFlag(inDownloadID, inUpdateDate);
                if (nRetVal != 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.UpdateProcessFlagFail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exp1)
            {
                Logger.GetInstance().Log("Error :" + exp1.Message, "LoadList", "UIImportWizard.cs");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.UpdateProcessFlagFail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string WrapWords(string actualText)
        {
            string[] wordsToWrap = actualText.Split(' ');
            string wrappedText = "";
            int lineLength = 1;
            foreach (string word in wordsToWrap)
            {
                // The running length includes earlier lines and their breaks, so the budget grows
                // by m_maxWidth per line rather than resetting. A single word longer than the
                // budget stays whole.
                if (wrappedText.Length + word.Length > m_maxWidth * lineLength)
                {
                    wrappedText += "\n" + word;
                    lineLength++;
                }
                else
                {
                    wrappedText += " " + word;
                }
            }
            // Trim drops the leading space added before the first word. An empty input returns an
            // empty string.
            return wrappedText.Trim();
        }

        #region Attempt to sort listview
        // Implements the manual sorting of items by columns.
        class ListViewItemComparer : IComparer
        {
            /// <summary>
            /// Column index, direction and file type are captured on each header click; the type
            /// decides which columns are compared as dates.
            /// </summary>
            private int col;
            private SortOrder order;
            private string FileType = "";
            /// <summary>
            /// The default comparer uses column 0, ascending, with an empty type, so every column
            /// compares as text.
            /// </summary>
            public ListViewItemComparer()
            {
                col = 0;
                order = SortOrder.Ascending;

            }
            /// <summary>
            /// Built by the ColumnClick handler with the clicked column, the list's new Sorting
            /// value and m_strCurrentFileType.
            /// </summary>
            public ListViewItemComparer(int column, SortOrder order, string strFileType)
            {
                col = column;
                this.order = order;
                FileType = strFileType;
            }
            /// <summary>
            /// Returns a negative, zero or positive value for the ListView's sort, inverted when
            /// the order is descending.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnVal = -1;
                // Date columns by type: VU and SV column 3 (download date), and DC columns 5, 6
                // and 7 (download, first activity and last activity). Each cell is converted
                // through CommonFunctions.StringToDateTimeSort and StringToDate_LongSort and
                // compared with DateTime.Compare. If either conversion throws, returnVal stays -1,
                // so that pair is reported as x before y.
                if ((col == 3 && FileType == "VU") || (col == 5 && FileType == "DC") || (col == 6 && FileType == "DC") ||
                    (col == 7 && FileType == "DC") || (col == 3 && FileType == "SV") )
                {
                    try
                    {
                        String strDate1 = CommonFunctions.StringToDateTimeSort(((ListViewItem)x).SubItems[col].Text.ToString());
                        String strDate2 = CommonFunctions.StringToDateTimeSort(((ListViewItem)y).SubItems[col].Text.ToString());

                        returnVal = System.DateTime.Compare(CommonFunctions.StringToDate_LongSort(strDate1), CommonFunctions.StringToDate_LongSort(strDate2));
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    // Other columns use String.Compare, which is culture-sensitive and
                    // case-sensitive, so numbers sort as text: "10" comes before "9".
                    returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text,
                ((ListViewItem)y).SubItems[col].Text);
                }
                // Determine whether the sort order is descending.
                if (order == SortOrder.Descending)
                    // Invert the value returned by String.Compare.
                    returnVal *= -1;
                // Descending negates the result; for example, DateTime.Compare returning 1 becomes
                // -1.
                return returnVal;
            }
        }
        //sorting ends

        private void m_lvwEvalFileList_ColumnClicked(object sender, ColumnClickEventArgs e)
        {
            // Clicking a new header sorts it ascending, and clicking the same header again flips
            // the order. Sort() runs with the comparer assigned by the previous click. Assigning
            // the new ListViewItemComparer then makes the ListView sort again with the chosen
            // column, order and file type.
            if (e.Column != sortColumn)
            {
                // Set the sort column to the new column.
                sortColumn = e.Column;
                // Set the sort order to ascending by default.
                m_lvwEvalFileList.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it.
                if (m_lvwEvalFileList.Sorting == SortOrder.Ascending)
                    m_lvwEvalFileList.Sorting = SortOrder.Descending;
                else
                    m_lvwEvalFileList.Sorting = SortOrder.Ascending;
            }
            // Call the sort method to manually sort.
            m_lvwEvalFileList.Sort();
            // Set the ListViewItemSorter property to a new ListViewItemComparer object.
            this.m_lvwEvalFileList.ListViewItemSorter = new ListViewItemComparer(e.Column, this.m_lvwEvalFileList.Sorting, m_strCurrentFileType);
        }
        #endregion
        /// <summary>
        /// Builds the tooltip for the row under the pointer. By default it is the text of the cell
        /// below the pointer. Over the status column or column 0 of a row still waiting for action,
        /// it is the localized prefix plus the days left before the retention period ends. The days
        /// are counted from the hidden IFS date: subitem 14 for DC, 13 for VU and 9 for SV.
        /// </summary>
        private void m_lvwEvalFileList_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                String strTime = "";
                String strDaysLeftToAct = "";
                int nIndex = 0;
                // With no rows there is nothing to show.
                if (m_lvwEvalFileList.Items.Count == 0) return;
                try
                {
                    // GetItemAt returns null over empty space, so .Index throws; the catch clears
                    // the tooltip and returns.
                    nIndex = m_lvwEvalFileList.GetItemAt(e.X, e.Y).Index;
                }
                catch (Exception)
                {
                    tlpListViewItemText.SetToolTip(this.m_lvwEvalFileList, "");
                    return;
                }

                int col = e.X;
                int cw = 0,
                     cw2 = 0;
                // The same left-to-right width walk as the double-click handler. X on a boundary
                // leaves the previous subItemSelected.
                for (int j = 0; j < m_lvwEvalFileList.Columns.Count; j++)
                {
                    cw = cw2;
                    cw2 += m_lvwEvalFileList.Columns[j].Width;
                    if (col > cw && col < cw2)
                    {
                        subItemSelected = j; 
                        break;
                    }
                }

                // The default tooltip is the plain text of the hovered cell.
                String strToolTip = m_lvwEvalFileList.Items[nIndex].SubItems[subItemSelected].Text;
                if (m_strCurrentFileType == "DC")
                {
                     // Column 8 is the DC status column and column 0 holds the icon, so hovering
                     // either one can show the days-left hint.
                     if (subItemSelected == 8 || subItemSelected == 0)
                    {
                        // The hint is skipped when the status cell is empty or reads the localized
                        // success, parse-failed, deleted, duplicate or unknown-error text,
                        // compared without case.
                        if (m_lvwEvalFileList.Items[nIndex].SubItems[8].Text != "" && m_lvwEvalFileList.Items[nIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            // Hidden subitem 14 holds KF_FILE_IFSDATE. It must parse with
                            // Convert.ToDateTime; otherwise the outer catch logs the error and no
                            // tooltip is set.
                            DateTime lastActivityDate = Convert.ToDateTime(m_lvwEvalFileList.Items[nIndex].SubItems[14].Text);
                            strTime = CommonFunctions.DateToString(lastActivityDate);
                            TimeSpan days = Convert.ToDateTime(DateTime.Now.ToShortDateString()) - Convert.ToDateTime(strTime);

                            // Example: retention 30 and an IFS date 12 days ago give 30 - 12 = 18,
                            // so the tooltip is the prefix followed by 18. With 30 or more days
                            // elapsed, the cell text is kept instead.
                            if (m_intIFSRetPerDC > days.Days)
                            {
                                strDaysLeftToAct = Convert.ToString(m_intIFSRetPerDC - days.Days);
                                strToolTip = m_strDaysLeftToActTooltip + strDaysLeftToAct;
                            }
                        }
                    }
                }
                // For VU the status is column 7 and the IFS date is hidden subitem 13.
                if (m_strCurrentFileType == "VU")
                {
                    if (subItemSelected == 7 || subItemSelected==0)
                    {
                        if (m_lvwEvalFileList.Items[nIndex].SubItems[7].Text != "" && m_lvwEvalFileList.Items[nIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            DateTime lastActivityDate = Convert.ToDateTime(m_lvwEvalFileList.Items[nIndex].SubItems[13].Text);
                            strTime = CommonFunctions.DateToString(lastActivityDate);
                            TimeSpan days = Convert.ToDateTime(DateTime.Now.ToShortDateString()) - Convert.ToDateTime(strTime);

                            if (m_intIFSRetPerVU > days.Days)
                            {
                                strDaysLeftToAct = Convert.ToString(m_intIFSRetPerVU - days.Days);
                                strToolTip = m_strDaysLeftToActTooltip + strDaysLeftToAct;
                            }
                        }
                    }
                }
                // For SV the status is column 4 and the IFS date is hidden subitem 9.
                if (m_strCurrentFileType == "SV")
                {
                    if (subItemSelected == 4 || subItemSelected == 0)
                    {
                        if (m_lvwEvalFileList.Items[nIndex].SubItems[4].Text != "" && m_lvwEvalFileList.Items[nIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) &&
                            m_lvwEvalFileList.Items[nIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            DateTime lastActivityDate = Convert.ToDateTime(m_lvwEvalFileList.Items[nIndex].SubItems[9].Text);
                            strTime = CommonFunctions.DateToString(lastActivityDate);
                            TimeSpan days = Convert.ToDateTime(DateTime.Now.ToShortDateString()) - Convert.ToDateTime(strTime);

                            if (m_intIFSRetPerSV > days.Days)
                            {
                                strDaysLeftToAct = Convert.ToString(m_intIFSRetPerSV - days.Days);
                                strToolTip = m_strDaysLeftToActTooltip + strDaysLeftToAct;
                            }
                        }
                    }
                }
                
                this.m_lvwEvalFileList.ShowItemToolTips = true;
                // The text is wrapped into lines of roughly m_maxWidth characters before it is set
                // on the row under the pointer.
                this.m_lvwEvalFileList.GetItemAt(e.X, e.Y).ToolTipText = WrapWords(strToolTip);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "m_lvwEvalFileList_MouseMove", "ImportWizardEvaluation");
            }
        }

        /// <summary>
        /// To see conflicts when prompted by Sql
        /// </summary>
        /// <param name="conflictFile"></param>
        public void ShowConficts(string conflictFile)
        {
            // Public entry point that shows the DC list when the argument trims to DC, in any
            // case, and the VU list for any other value, SV included. It calls the display
            // handlers directly with null EventArgs, which they do not read.
            try 
	        {	        
		        // A null argument throws at Trim; the catch logs it and no list is shown.
		        if(conflictFile.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("DC"))
                {
                    cmdDCFileDisplay_Clicked(cmdDCFileDisplay, null);
                }
                else
                {
                    cmdVUFileDisplay_Clicked(cmdVUFileDisplay, null);
                }
	        }
	        catch (System.Exception exp)
	        {
                Logger.GetInstance().Log("Error : " + exp.Message, "ShowConficts", "ImportWizardCommon");
	        }
        }
    }
   
}
