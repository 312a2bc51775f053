/*
 * Shows an import wizard screen. It has a seven-row summary of counts, dates and days left for DC,
 * VU and SV files at the selected site, and on request a checkable list of one type's files that
 * can be queued for processing or deleted. The constructor builds every control, runs LoadList and
 * SetServiceStatus, and then places the controls into three panels supplied by the caller. The
 * display buttons, Refresh and conflict dialogs call LoadFileList or LoadFileList_Columns. These
 * rebuild a per-type column layout whose zero-width trailing columns hold ids, dates, format,
 * process flag and English status keys. The double-click, hover, delete and import handlers read
 * those back by fixed index and branch on m_strCurrentFileType and the static site code m_strCode.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
	using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
		
	/// <summary>
	/// Summary description for UIImportWizardCommon.
	/// </summary>
	public class UIImportWizardCommon : System.Windows.Forms.Form
	{
		#region Variable Declaration

		/// <summary>
		/// Target line width for WrapWords. The break test multiplies it by the current line count,
		/// so with 15 the first break comes once the text plus the next word passes 15 characters,
		/// the second once it passes 30, and so on.
		/// </summary>
		private const int m_maxWidth = 15; 
		
		/// <summary>
		/// One image list serves both the file rows and the three display buttons. Rows pick images
		/// through the index fields below, while the buttons use literal positions 0 to 2. The Add
		/// order in the constructor is therefore the only place that fixes which picture belongs to
		/// which file type.
		/// </summary>
		private System.Windows.Forms.ImageList objImageList;
		/// <summary>
		/// List of individual files for the current file type. Its columns are discarded and
		/// rebuilt on every load. The zero-width trailing columns hold the download id, update
		/// date, file format, English status keys, IFS date and process flag. The double-click,
		/// hover, delete and import handlers read them back by fixed subitem index, so the Add
		/// order in the loaders is a contract with those handlers.
		/// </summary>
		private System.Windows.Forms.ListView m_lvwFileList;
		/// <summary>
		/// Seven rows by four columns: a label, then one value each for DC, VU and SV. LoadList
		/// recreates the rows and SetSummaryListViewRows fills one data column per call.
		/// </summary>
		private System.Windows.Forms.ListView m_lvwSummary;
        /// <summary>
        /// Each of these buttons sets m_strCurrentFileType and loads the matching file list with
        /// default column widths. ShowConficts reuses the DC and VU handlers directly.
        /// </summary>
        private System.Windows.Forms.Button cmdDCFileDisplay;
        private System.Windows.Forms.Button cmdVUFileDisplay;
        private System.Windows.Forms.Button cmdSVFileDisplay;
        /// <summary>
        /// Site selector. Every summary or list load turns its selection into a site code through
        /// m_SiteDS. Changing the selection hides the file list and reloads the summary.
        /// </summary>
        private System.Windows.Forms.ComboBox m_cboSiteList;
        private MainWindow appWindow;
        /// <summary>
        /// The three panels come from the caller. This class adds its own controls into them at the
        /// end of the constructor, so what the user sees lives in the host window's panels and not
        /// in this form's client area.
        /// </summary>
        private System.Windows.Forms.Panel m_NavigationPanel;
        private System.Windows.Forms.Panel m_CountryIdentifier;
        private System.Windows.Forms.Panel m_ContentPanel;
        /// <summary>
        /// LoadList disables Import and Delete, and only the two list loaders enable them again. So
        /// they are usable only while a file list for the current site is on screen.
        /// </summary>
        private System.Windows.Forms.Button m_cmdImport;
        private System.Windows.Forms.Button m_cmdRefresh;
        private System.Windows.Forms.Button m_cmdDeleteFile;

		/// <summary>
		/// Indexes into objImageList, matching the Images.Add order in the constructor: 0 for DC, 1
		/// for VU, 2 for SV. The loaders pass them as the image index of each new ListViewItem.
		/// </summary>
		private int iDCImage =0;
		private int iVUImage =1;
		private int iQUARIREXImage =2;
		private int iNoImage =3;
		private System.Windows.Forms.Label m_lblSite;
        /// <summary>
        /// Container created by InitializeComponent. The tooltip registers itself here, and Dispose
        /// releases the container and with it the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Site rows filled by FillSiteCombo through its ref parameter. It is then passed back to
        /// GetSelectedSiteCode on every load to turn the combo selection into a site code.
        /// </summary>
        private System.Data.DataSet m_SiteDS=null;
        /// <summary>
        /// Static, so every instance of this class and any other class reading it share one value.
        /// Each summary or list load overwrites it from the combo. An empty string means no site is
        /// selected, and the double-click handler converts it with Convert.ToInt32 for the conflict
        /// dialog.
        /// </summary>
        public static string m_strCode;
        /// <summary>
        /// Null until a display button is clicked, then "DC", "VU" or "SV". Every handler picks its
        /// subitem index map by this value. Refresh reloads the list for this same type.
        /// </summary>
        private string m_strCurrentFileType=null;
        private int m_intCheckClick=-1;
        /// <summary>
        /// Service indicator in the navigation bar. The label is fixed text and SetServiceStatus
        /// puts a green or red dot image into the picture box next to it.
        /// </summary>
        private System.Windows.Forms.Label m_lblServiceStatus;
        private System.Windows.Forms.PictureBox m_picServiceIcon;
        /// <summary>
        /// Holds the file list and the three radio buttons. Showing or hiding the group shows or
        /// hides them together, which is how the site change handler takes the list off screen.
        /// </summary>
        private System.Windows.Forms.GroupBox m_grpFileList;
        /// <summary>
        /// Check-box modes for the file list. All and None set every row. Individual is the
        /// starting mode, and the ItemCheck handler returns to it when a single row is toggled.
        /// </summary>
        private System.Windows.Forms.RadioButton m_rdbNone;
        private System.Windows.Forms.RadioButton m_rdbIndividual;
        private System.Windows.Forms.RadioButton m_rdbAll;
        /// <summary>
        /// Out value of GetCommonFileList. When it is false, the DC and VU loaders skip finished
        /// files. The SV branches do not read it, and it keeps its previous value when the site
        /// code is empty and no query runs.
        /// </summary>
        private bool blnSuccessOption;
        /// <summary>
        /// Created in InitializeComponent. The loaders use it to put an empty list-wide tooltip on
        /// the file list; the per-row tooltips come from ToolTipText set in MouseMove.
        /// </summary>
        private System.Windows.Forms.ToolTip tlpListViewItemText;
        /// <summary>
        /// Text and header of the last clicked cell. MouseDown writes them and the double-click
        /// handler rewrites them. That handler compares colName with the localized status headers
        /// to decide which hidden key to read, and resets both to null when it finishes.
        /// </summary>
        private string subItemText;
        private string colName;
        /// <summary>
        /// Column of the current sort, -1 until the first header click. So the first click on any
        /// column starts ascending.
        /// </summary>
        private int sortColumn=-1;
        /// <summary>
        /// Row under the pointer at the last mouse-down, taken from GetItemAt. It is null when the
        /// press was not on a row; the double-click handler then fails at its first access and only
        /// logs the exception.
        /// </summary>
        private System.Windows.Forms.ListViewItem li;
        /// <summary>
        /// Column index under the pointer, set by the column scans in MouseDown, in the
        /// double-click handler and in MouseMove. When a scan finds no column, the index from the
        /// previous event is used again.
        /// </summary>
        private int subItemSelected;

        /// <summary>
        /// Localized status texts set once in the constructor. The loaders write them into visible
        /// status cells. MouseMove compares the visible cells against them after upper-casing both
        /// sides to decide whether a row still counts as pending.
        /// </summary>
        private string strParseFail;
        private string strResolved;
        private string strNew;
        private string strError;
        private string strDuplicate;
        private string strDeleted;
        private string strSuccess;
        private string strReadyForEval;
        private string strReadyForArch;
        private string strConflict;
        private string strInProcess;
        

        /// <summary>
        /// Retention periods in days for DC, VU and SV, read from Globals by LoadList. The
        /// summary's days-left rows and the hover tooltip both subtract the elapsed whole days from
        /// these.
        /// </summary>
        private int m_intIFSRetPerDC=0;
        private int m_intIFSRetPerVU=0;
        private int m_intIFSRetPerSV=0;
        /// <summary>
        /// Localized prefix for the hover tooltip. MouseMove appends the day count to it, so a file
        /// with 18 days left shows the prefix followed by "18".
        /// </summary>
        private string m_strDaysLeftToActTooltip="";

        /// <summary>
        /// Pointer position at the last mouse-down. The double-click handler reads X to find the
        /// clicked column, because DoubleClick passes plain EventArgs with no coordinates.
        /// </summary>
        private int X=0;
        private int Y=0;
		#endregion
	
		#region Constructor
		/// <summary>
		/// Summary description for UIImportWizardCommon
		/// </summary>
		/// <param name="inAppWindow">Instance of MainWindow</param>
		/// <param name="inpnlContent">Instance of Content</param>
		/// <param name="inpnlContentNavBar">Instance of Content Nav Bar</param>
		/// <param name="inpnlCountryIdentifier">Instance of Country Identifier</param>
		public UIImportWizardCommon(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, 
			ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
            // Status texts are localized once here. Hover checks compare cells against these
            // strings, so they must match what LoadFileListViewStatusColumn writes.
            strParseFail = ResourceHandler.GetValue("ImportWizard.ParseFailedStatus", Globals.GetInstance().Culture);
            strResolved = ResourceHandler.GetValue("ImportWizard.ResolvedStatus", Globals.GetInstance().Culture);
		    strNew = ResourceHandler.GetValue("ImportWizard.NewStatus", Globals.GetInstance().Culture);
		    // This text is written into a status cell for every ERROR status on either side. The
		    // hidden key cell then holds "Unknown Error", which neither the import handler nor the
		    // double-click handler accepts.
		    strError = ResourceHandler.GetValue("ImportWizard.UnknownError", Globals.GetInstance().Culture);
            strDuplicate = ResourceHandler.GetValue("ImportWizardCommon.DuplicateStatus", Globals.GetInstance().Culture);  
            strDeleted = ResourceHandler.GetValue("ImportWizardCommon.DeletedStatus", Globals.GetInstance().Culture);
            strSuccess = ResourceHandler.GetValue("ImportWizard.SuccessStatus", Globals.GetInstance().Culture);
            strReadyForEval = ResourceHandler.GetValue("ImportWizard.ReadyToEvaluateStatus", Globals.GetInstance().Culture);
            strReadyForArch = ResourceHandler.GetValue("ImportWizard.ReadyToArchiveStatus", Globals.GetInstance().Culture);
            strConflict = ResourceHandler.GetValue("ImportWizard.ConflictStatus", Globals.GetInstance().Culture);
            strInProcess = ResourceHandler.GetValue("ImportWizard.InProcessStatus", Globals.GetInstance().Culture);

			// Only references are stored here; the panels get their controls at the end of the
			// constructor once every control exists.
			appWindow = inAppWindow;
			m_NavigationPanel= inpnlContentNavBar; 
			m_CountryIdentifier = inpnlCountryIdentifier;
			m_ContentPanel  = inpnlContent;
			// The radio buttons are created before the group box below, because the group box adds
			// them as children straight away.
			m_rdbNone = new System.Windows.Forms.RadioButton();
			m_rdbIndividual = new System.Windows.Forms.RadioButton();
			m_rdbAll = new System.Windows.Forms.RadioButton();

			m_rdbNone.Location = new System.Drawing.Point(210,30);
			m_rdbNone.Name = "m_rdbNone";
			m_rdbNone.Size = new System.Drawing.Size(100, 20);
			m_rdbNone.TabIndex = 2;
			m_rdbNone.Text = ResourceHandler.GetValue("DriverReport.None", Globals.GetInstance().Culture);
			// Fonts and colours come from Globals dictionaries keyed by screen area ("Content",
			// "ContentNavBar", "CountryIdentifier"). The size is read as a double and narrowed to
			// float. The same pattern repeats for every control below.
			m_rdbNone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_rdbNone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			m_rdbNone.Click += new EventHandler(m_rdbNone_Click);
			m_rdbNone.Visible = true;
			
			m_rdbIndividual.Location = new System.Drawing.Point(100,30);
			m_rdbIndividual.Name = "m_rdbIndividual";
			m_rdbIndividual.Size = new System.Drawing.Size(100, 20);
			m_rdbIndividual.TabIndex = 1;
			m_rdbIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual", Globals.GetInstance().Culture);
			m_rdbIndividual.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_rdbIndividual.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			// Individual is the starting mode, and each display-button handler sets it again
			// whenever a file type is shown.
			m_rdbIndividual.Checked = true;
			m_rdbIndividual.Click += new EventHandler(m_rdbIndividual_Click);
			m_rdbIndividual.Visible = true;
			
			m_rdbAll.Location = new System.Drawing.Point(10,30);
			m_rdbAll.Name = "m_rdbAll";
			m_rdbAll.Size = new System.Drawing.Size(80, 20);
			m_rdbAll.TabIndex = 0;
			m_rdbAll.Text = ResourceHandler.GetValue("DriverReport.All", Globals.GetInstance().Culture);
			m_rdbAll.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_rdbAll.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			m_rdbAll.Click += new EventHandler(m_rdbAll_Click);
			m_rdbAll.Visible = true;
			
			
			// The bitmaps are loaded from files under the configured icon location, and new Bitmap
			// throws during construction if a file is missing.
			objImageList= new ImageList();
			// Image order must match iDCImage=0, iVUImage=1 and iQUARIREXImage=2.
			objImageList.Images.Add(new Bitmap((Globals.GetInstance().IconLocation)+"Fahrerkarten Download16.png"));
			objImageList.Images.Add(new Bitmap((Globals.GetInstance().IconLocation)+"Fahrzeugdownload16.png"));
			objImageList.Images.Add(new Bitmap((Globals.GetInstance().IconLocation)+"BigIcon-SV.BMP"));
			objImageList.ImageSize = new Size(18,15);
			
			m_lvwFileList = new System.Windows.Forms.ListView();
			
			// Details view with check boxes and full-row selection. Column reordering is off, so
			// the mouse handlers, which add up Columns[i].Width in index order to find the column
			// under the pointer, stay in step with what is drawn on screen.
			m_lvwFileList.View = System.Windows.Forms.View.Details;
			m_lvwFileList.AllowColumnReorder = false;
			m_lvwFileList.FullRowSelect = true;
			m_lvwFileList.GridLines = true;
			m_lvwFileList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_lvwFileList.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			m_lvwFileList.Location = new System.Drawing.Point(10, 60);
			m_lvwFileList.Name = "m_lvwFileList";
			m_lvwFileList.Size = new System.Drawing.Size(820, 250);
			m_lvwFileList.TabIndex = 0;
			m_lvwFileList.CheckBoxes=true;
			m_lvwFileList.SmallImageList = objImageList;
			m_lvwFileList.LargeImageList = objImageList;
			m_lvwFileList.Scrollable = true;
			// DoubleClick, not Click, runs m_lvwFileList_Click. A single click only reaches
			// MouseDown, which records the row and pointer position that the double-click handler
			// later uses.
			m_lvwFileList.DoubleClick+=new EventHandler(m_lvwFileList_Click);
			m_lvwFileList.ColumnClick+=new ColumnClickEventHandler(m_lvwFileList_ColumnClicked);
			// Hidden until a file type is chosen. LoadFileList and LoadFileList_Columns make it
			// visible, and the site change handler hides it again.
			m_lvwFileList.Visible=false;
			m_lvwFileList.MultiSelect=true;
			m_lvwFileList.MouseDown +=new MouseEventHandler(m_lvwFileList_MouseDown);
			m_lvwFileList.AllowColumnReorder =false;
			// ItemCheck moves the radio mode back to Individual when a single row is toggled while
			// All or None is active.
			m_lvwFileList.ItemCheck +=new ItemCheckEventHandler(m_lvwFileList_ItemCheck);
			m_lvwFileList.MouseMove+=new MouseEventHandler(m_lvwFileList_MouseMove);
			// Per-item tooltips are on, so the ToolTipText that MouseMove sets on the row under
			// the pointer is shown.
			m_lvwFileList.ShowItemToolTips=true;

			
	
			// Group box below the summary. Each list load sets its caption to the file-type
			// heading and makes it visible.
			m_grpFileList = new System.Windows.Forms.GroupBox();
			
			m_grpFileList.Location = new System.Drawing.Point(3,210);
			m_grpFileList.Name = "m_grpFileList";
			m_grpFileList.Size = new System.Drawing.Size(845,330);
			m_grpFileList.Controls.Add(this.m_lvwFileList);
			m_grpFileList.Controls.Add(m_rdbAll);
			m_grpFileList.Controls.Add(m_rdbIndividual);
			m_grpFileList.Controls.Add(m_rdbNone);
			m_grpFileList.Visible=false;

			
			// InitializeComponent must run before anything touches tlpListViewItemText or
			// components. It creates both, and the list loaders and Dispose rely on them.
			InitializeComponent();

			//Initializing panel controls
			m_lblSite = new System.Windows.Forms.Label();
			// Site label for the country-identifier panel, placed just left of the site combo.
			m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblSite.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_lblSite.Location = new System.Drawing.Point(453,13);
			m_lblSite.Name = "m_lblSite";
			m_lblSite.Size = new System.Drawing.Size(69, 17);
			m_lblSite.TabIndex = 2;
			m_lblSite.Text = ResourceHandler.GetValue("ImportWizard.Site", Globals.GetInstance().Culture);
			m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					
			m_cboSiteList = new System.Windows.Forms.ComboBox();
			m_cboSiteList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_cboSiteList.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			m_cboSiteList.Location = new System.Drawing.Point(522,10);
			m_cboSiteList.Name = "m_cboSiteList";
			m_cboSiteList.Size = new System.Drawing.Size(132, 24);
			m_cboSiteList.TabIndex = 3;
			// DropDownList means only listed sites can be selected and no free text can be typed.
			m_cboSiteList.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cboSiteList.SelectedIndexChanged +=new EventHandler(m_cboSiteList_SelectedIndexChanged);
			// Sets the initially selected site code; an empty code makes the loaders skip their
			// queries.
			m_strCode = DBGlobals.FillSiteCombo(m_cboSiteList,ref m_SiteDS);
	
            // Service status label and icon for the navigation bar, placed to the right of the
            // three buttons. SetServiceStatus supplies the icon image.
            m_lblServiceStatus=new Label();
			m_lblServiceStatus.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblServiceStatus.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
		    m_lblServiceStatus.Location = new System.Drawing.Point(350,7);
			m_lblServiceStatus.Name = "m_lblServiceStatus";
			m_lblServiceStatus.Size = new System.Drawing.Size(240, 19);
			m_lblServiceStatus.TabIndex = 3;
			m_lblServiceStatus.Text = ResourceHandler.GetValue("ImportWizardCommon.ServiceStatus", Globals.GetInstance().Culture);

			m_picServiceIcon=new PictureBox();
			m_picServiceIcon.Location= new System.Drawing.Point(590,7);
			m_picServiceIcon.Name = "m_picEvalServiceIcon";
			m_picServiceIcon.Size  = new System.Drawing.Size(20, 20);
			m_picServiceIcon.TabIndex = 4;
			m_picServiceIcon.TabStop = false;
				
			// The navigation-bar buttons take their images from the main window's icon location.
			// Import and Delete start enabled here, but LoadList, called later in this
			// constructor, disables them until a file type is shown.
			m_cmdImport = new System.Windows.Forms.Button();
			m_cmdImport.BackColor =System.Drawing.SystemColors.ActiveBorder;
			m_cmdImport.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_cmdImport.Location = new System.Drawing.Point(16, 7);
			m_cmdImport.Name = "m_cmdImport";
			m_cmdImport.TabIndex = 0;
			m_cmdImport.Text = ResourceHandler.GetValue("ImportWizard.Import", Globals.GetInstance().Culture);
			m_cmdImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdImport.Size = new System.Drawing.Size(75, 40);
			m_cmdImport.Click += new EventHandler(m_cmdImport_Click);
			m_cmdImport.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdImport.Visible =true;
			m_cmdImport.Image = new Bitmap(inAppWindow.GetIconLocation() + "import.ico");
			m_cmdImport.ImageAlign = ContentAlignment.TopCenter;

			// Refresh reloads the summary, the file list if one is shown, and the service status.
			m_cmdRefresh = new System.Windows.Forms.Button();
			m_cmdRefresh.BackColor =System.Drawing.SystemColors.ActiveBorder;
			m_cmdRefresh.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_cmdRefresh.Location = new System.Drawing.Point(100, 7);
			m_cmdRefresh.Name = "m_cmdRefresh";
			m_cmdRefresh.TabIndex = 1;
			m_cmdRefresh.Text = ResourceHandler.GetValue("ImportWizard.Refresh", Globals.GetInstance().Culture);
			m_cmdRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdRefresh.Size = new System.Drawing.Size(75, 40);
			m_cmdRefresh.Click += new EventHandler(m_cmdRefresh_Click);
			m_cmdRefresh.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdRefresh.Image = new Bitmap(inAppWindow.GetIconLocation() + "REFRESH.ico");
			m_cmdRefresh.ImageAlign = ContentAlignment.TopCenter;

			// Delete removes the checked files through BOImportWizard.DeleteDownloadFile and then
			// reloads both the summary and the list.
			m_cmdDeleteFile = new System.Windows.Forms.Button();
			m_cmdDeleteFile.BackColor =System.Drawing.SystemColors.ActiveBorder;
			m_cmdDeleteFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_cmdDeleteFile.Location = new System.Drawing.Point(184, 7);
			m_cmdDeleteFile.Name = "m_cmdDeleteFile";
			m_cmdDeleteFile.TabIndex = 2;
			m_cmdDeleteFile.Text = ResourceHandler.GetValue("ImportWizard.DeleteFile", Globals.GetInstance().Culture);
			m_cmdDeleteFile.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdDeleteFile.Size = new System.Drawing.Size(75, 40);
			m_cmdDeleteFile.Click += new EventHandler(m_cmdDeleteFile_Click);
			m_cmdDeleteFile.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdDeleteFile.Visible =true;
			m_cmdDeleteFile.Image = new Bitmap(inAppWindow.GetIconLocation() + "delete.jpg");
			m_cmdDeleteFile.ImageAlign = ContentAlignment.TopCenter;
			

			//Initializing content controls
		
			cmdDCFileDisplay = new System.Windows.Forms.Button();
			cmdVUFileDisplay = new System.Windows.Forms.Button();
			cmdSVFileDisplay = new System.Windows.Forms.Button();

			// The three type buttons choose which file list is shown. The Content font and colour
			// set first on each are replaced a few lines later by the ContentNavBar values, which
			// are the ones in effect.
			cmdDCFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			cmdDCFileDisplay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			cmdDCFileDisplay.Location = new System.Drawing.Point(380, 4);
			cmdDCFileDisplay.Name = "cmdDCFileDisplay";
			cmdDCFileDisplay.Size = new System.Drawing.Size(75, 40);
			cmdDCFileDisplay.TabIndex = 1;
			cmdDCFileDisplay.BackColor =System.Drawing.SystemColors.ActiveBorder;
			cmdDCFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			// Images[0] is the DC image, matching iDCImage; the VU and SV buttons use entries 1
			// and 2.
			cmdDCFileDisplay.Image = objImageList.Images[0];
			cmdDCFileDisplay.ImageAlign = ContentAlignment.TopCenter;
			cmdDCFileDisplay.Text = ResourceHandler.GetValue("ImportWizard.DCDetails", Globals.GetInstance().Culture);
			cmdDCFileDisplay.TextAlign = ContentAlignment.BottomCenter;
			cmdDCFileDisplay.ForeColor =(Color)Globals.GetInstance().FontColour["ContentNavBar"];
						
			cmdVUFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			cmdVUFileDisplay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			cmdVUFileDisplay.Location = new System.Drawing.Point(525, 4);
			cmdVUFileDisplay.Name = "cmdVUFileDisplay";
			cmdVUFileDisplay.Size = new System.Drawing.Size(75, 40);
			cmdVUFileDisplay.TabIndex = 1;
			cmdVUFileDisplay.BackColor =System.Drawing.SystemColors.ActiveBorder;
			cmdVUFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			cmdVUFileDisplay.Image = objImageList.Images[1];
			cmdVUFileDisplay.ImageAlign = ContentAlignment.TopCenter;
			cmdVUFileDisplay.Text= ResourceHandler.GetValue("ImportWizard.VUDetails", Globals.GetInstance().Culture);
			cmdVUFileDisplay.TextAlign =ContentAlignment.BottomCenter;
			cmdVUFileDisplay.ForeColor =(Color)Globals.GetInstance().FontColour["ContentNavBar"];
			
			cmdSVFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			cmdSVFileDisplay.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			cmdSVFileDisplay.Location = new System.Drawing.Point(675, 4);
			cmdSVFileDisplay.Name = "cmdSVFileDisplay";
			cmdSVFileDisplay.Size = new System.Drawing.Size(75, 40);
			cmdSVFileDisplay.TabIndex = 1;
			cmdSVFileDisplay.BackColor =System.Drawing.SystemColors.ActiveBorder;
            cmdSVFileDisplay.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			cmdSVFileDisplay.Image = objImageList.Images[2];
			cmdSVFileDisplay.ImageAlign = ContentAlignment.TopCenter;
			cmdSVFileDisplay.Text= ResourceHandler.GetValue("ImportWizard.SVDetails", Globals.GetInstance().Culture);
			cmdSVFileDisplay.TextAlign =ContentAlignment.BottomCenter;
			cmdSVFileDisplay.ForeColor =(Color)Globals.GetInstance().FontColour["ContentNavBar"];
			
			
			// Summary list in details view. Its four columns are added below and LoadList fills
			// seven rows.
			m_lvwSummary = new System.Windows.Forms.ListView();

			m_lvwSummary.View = System.Windows.Forms.View.Details;
			m_lvwSummary.AllowColumnReorder = false;
			m_lvwSummary.FullRowSelect = true;
			m_lvwSummary.GridLines = true;
			m_lvwSummary.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_lvwSummary.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			m_lvwSummary.Location = new System.Drawing.Point(3, 50);
			m_lvwSummary.Name = "m_lvwSummary";
			m_lvwSummary.Size = new System.Drawing.Size(805, 145);
			m_lvwSummary.TabIndex = 0;
			// Parent is set to this form first, but adding the list to the content panel at the
			// end moves it there, because a control has only one parent.
			m_lvwSummary.Parent=this ;
			m_lvwSummary.AllowColumnReorder =false;
			
			// Column widths 350 + 3 × 150 = 800 pixels fit inside the 805-pixel-wide summary list.
			ColumnHeader col1 = new ColumnHeader();
			col1.Text = ResourceHandler.GetValue("ImportWizardCommon.SummaryDetails", Globals.GetInstance().Culture);
			col1.Width = 350;
			ColumnHeader col2 = new ColumnHeader();
			col2.Text = ResourceHandler.GetValue("ImportWizardCommon.DC", Globals.GetInstance().Culture);
			col2.Width = 150;
			ColumnHeader col3 = new ColumnHeader();
			col3.Text = ResourceHandler.GetValue("ImportWizardCommon.VU", Globals.GetInstance().Culture);
			col3.Width = 150;
			ColumnHeader col4 = new ColumnHeader();
			col4.Text = ResourceHandler.GetValue("ImportWizardCommon.SV", Globals.GetInstance().Culture);
			col4.Width = 150;

			m_lvwSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {col1,col2,col3,col4});

			
			// The display-button handlers are attached only after all content controls exist,
			// since each handler touches the list, the group box and the navigation buttons.
			cmdDCFileDisplay.Click += new EventHandler(this.cmdDCFileDisplay_Clicked);
			cmdVUFileDisplay.Click += new EventHandler(this.cmdVUFileDisplay_Clicked);
			cmdSVFileDisplay.Click += new EventHandler(this.cmdSVFileDisplay_Clicked);

			// Loads the summary now. This also disables Import and Delete until a file type is
			// shown.
			LoadList();

			// Sets the service icon once at construction. After that only Refresh updates it.
			SetServiceStatus();
            // The tooltip prefix is loaded after LoadList. Only MouseMove reads it, and the file
            // list gets no mouse events before it is made visible.
            m_strDaysLeftToActTooltip = ResourceHandler.GetValue("ImportWizardCommon.DaysLeftToActTooltip", Globals.GetInstance().Culture);



			//Adding controls of content panel
			Control[] contentPanelControls =
				{
					m_lvwSummary,
					m_grpFileList,
					cmdDCFileDisplay,
					cmdVUFileDisplay,
					cmdSVFileDisplay
				};
			// The content, navigation and country panels receive their controls here. Until this
			// point nothing built above is visible to the user.
			inpnlContent.Controls.AddRange(contentPanelControls);

			//Adding Controls to Content Navigation Bar
			Control[] contentNavPanelControls =
				{
					m_cmdImport,
					m_cmdRefresh,
					m_lblServiceStatus,
					m_picServiceIcon,
					m_cmdDeleteFile
				};
			inpnlContentNavBar.Controls.AddRange(contentNavPanelControls);

			//Adding Controls to Country Identifier
			Control[] countryIdentifierControls =
				{
					m_lblSite,
					m_cboSiteList
				};
			inpnlCountryIdentifier.Controls.AddRange(countryIdentifierControls);

			// Sets the help topic for this screen from the "IWE" entry of the help topics table in
			// Globals.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["IWE"]);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the components container, which owns the tooltip, is disposed here. The
			// controls added to the caller's panels are children of those panels and are disposed
			// with them.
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
		/// The components container is created before the tooltip so that the tooltip is registered
		/// in it and released by Dispose.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 272);
			this.Name = "UIImportWizardCommon";
			this.Text = "UIImportWizardCommon";
			this.tlpListViewItemText = new System.Windows.Forms.ToolTip(this.components);
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Rebuilds the seven summary rows for the selected site and reloads the retention periods.
		/// It also disables Import and Delete until a file list is shown again.
		/// </summary>
		private void LoadList()
		{
			System.Windows.Forms.Cursor.Current=Cursors.WaitCursor;
			// Import and Delete are switched off on every summary reload, and only the list
			// loaders switch them on. After a site change they stay off until a file type is
			// chosen again.
			m_cmdImport.Enabled = false;
			m_cmdDeleteFile.Enabled = false;				
			m_lvwSummary.Items.Clear();
            
            // Retention values are read again on every reload, so a change stored in Globals shows
            // on the next refresh.
            m_intIFSRetPerDC=Globals.GetInstance().DC_IFS_Retention;
            m_intIFSRetPerVU=Globals.GetInstance().VU_IFS_Retention;
            m_intIFSRetPerSV=Globals.GetInstance().SV_IFS_Retention;
			
            // Reads the selected site code and stores it in the static m_strCode. An empty code
            // skips the summary query below.
            m_strCode=DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
            
			try
			{
				// Rows: 0 parse conflicts, 1 validation conflicts, 2 new files, 3–4
				// evaluation/archive last process date, 5–6 evaluation/archive days left. Each row
				// has four cells: label, DC, VU and SV.
				for (int i=0; i<7 ; i++)
				{
					System.Windows.Forms.ListViewItem objListItem; 
			
					// A new ListViewItem already has one subitem for its own text, and AddRange
					// adds four more, giving five. Index 0 gets the label and 1 to 3 the DC, VU
					// and SV values; index 4 has no column and is never shown.
					objListItem = new ListViewItem();
					string[] SubItems = new string[]
									{	"",
										"",
										"",
										""
									};
                    objListItem.SubItems.AddRange(SubItems);
			        m_lvwSummary.Items.Add(objListItem);
				}

                // Row labels by position. SetSummaryListViewRows writes the data cells of these
                // same row indexes, so a new row must be added in both places.
                m_lvwSummary.Items[0].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.ParsingConflicts", Globals.GetInstance().Culture);
                m_lvwSummary.Items[1].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.ValidationConflicts", Globals.GetInstance().Culture); 
                m_lvwSummary.Items[2].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.NewFiles", Globals.GetInstance().Culture); 
                m_lvwSummary.Items[3].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.EvaluationLastProcessDate", Globals.GetInstance().Culture);
                m_lvwSummary.Items[4].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.ArchiveLastProcessDate", Globals.GetInstance().Culture); 
                m_lvwSummary.Items[5].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.EvaluationDayslefttoact", Globals.GetInstance().Culture);
                m_lvwSummary.Items[6].SubItems[0].Text = ResourceHandler.GetValue("ImportWizardCommon.ArchiveDayslefttoact", Globals.GetInstance().Culture); 
               
                // With an empty site code, ds becomes null and SetSummaryListViewRows is not
                // called. The data cells then stay blank, and do not show the 0 and dash defaults
                // used when a file type has no row.
                DataSet ds=new DataSet();
                if(m_strCode!="")
				    ds= new BOImportWizard().GetIWSummaryCounts(Convert.ToInt32(m_strCode));
                else
                    ds=null;
                
                if (ds!=null)
                {
                    // An empty result table also leaves every data cell blank. A single missing
                    // data source instead gets the defaults through SetSummaryListViewRows(…,
                    // null).
                    if(ds.Tables[0].Rows.Count!=0)
                    {
                        // One DataView is reused. Each RowFilter assignment replaces the previous
                        // filter, so the three blocks below see only their own source's rows.
                        DataView dv=ds.Tables[0].DefaultView;
                        dv.RowFilter="KF_DATA_SOURCE = 'DC'";
                        DataRowView drDC;
                        // Exactly one summary row per data source is expected; zero or several
                        // rows show the defaults.
                        if(dv.Count==1)
                        {
                            drDC=dv[0];
                            // The first argument is the summary column to fill: 1 for DC, 2 for
                            // VU, 3 for SV. Inside SetSummaryListViewRows it also picks the
                            // retention period used for days left.
                            SetSummaryListViewRows(1,drDC);
                        }
                        else
                            SetSummaryListViewRows(1,null);

                        dv.RowFilter="KF_DATA_SOURCE = 'VU'";
                        if(dv.Count==1)
                        {
                            drDC=dv[0];
                            SetSummaryListViewRows(2,drDC);
                        }
                        else
                            SetSummaryListViewRows(2,null);

                        dv.RowFilter="KF_DATA_SOURCE = 'SV'";
                        if(dv.Count==1)
                        {
                            drDC=dv[0];
                            SetSummaryListViewRows(3,drDC);
                        }
                        else
                            SetSummaryListViewRows(3,null);
				   }
                }
                System.Windows.Forms.Cursor.Current=Cursors.Default;
               
            }
			catch (Exception ex)
			{
				// Failures, such as a site code that Convert.ToInt32 cannot parse, are logged and
				// shown as the list-load message. Rows already written keep their text.
				Logger.GetInstance().Log("Error :" + ex.Message,"LoadList","UIImportWizardCommon.cs");
				MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
        }
		
		
		/// <summary>
		/// To set the rows in the summary list view
		/// </summary>
		/// <param name="intListViewColIndex">column index of the file type in the summary list view</param>
		/// <param name="drSummary">data row of summary table</param>
        private void SetSummaryListViewRows(int intListViewColIndex,DataRowView drSummary)
		{
		
			try
			{
                // Fields are read by ordinal, not by name: 1 to 3 are the parse-conflict,
                // validation-conflict and new-file counts; 4 and 6 the evaluation and archive
                // last-process dates; 5 and 7 the dates used for days left. An empty count (DBNull
                // gives "") shows "0", so a DC row holding 4, empty and 2 shows 4, 0 and 2 in rows
                // 0 to 2.
                if (drSummary!=null)
                {
                    //ParseConflict
                    if (drSummary[1].ToString() != "")
                        m_lvwSummary.Items[0].SubItems[intListViewColIndex].Text = drSummary[1].ToString();
                    else
                        m_lvwSummary.Items[0].SubItems[intListViewColIndex].Text = "0";

                    //Validation Conflicts
                    if (drSummary[2].ToString() != "")

                        m_lvwSummary.Items[1].SubItems[intListViewColIndex].Text = drSummary[2].ToString();
                    else
                        m_lvwSummary.Items[1].SubItems[intListViewColIndex].Text = "0";


                    //New Files
                    if (drSummary[3].ToString() != "")

                        m_lvwSummary.Items[2].SubItems[intListViewColIndex].Text = drSummary[3].ToString();
                    else
                        m_lvwSummary.Items[2].SubItems[intListViewColIndex].Text = "0";


                    //Last Processed
                    if (drSummary[4].ToString() != "")
                    {
                        // The date is converted and reformatted for display with
                        // CommonFunctions.DateToString. Field 4 goes to row 3 and field 6 to row
                        // 4; an empty value shows a dash.
                        DateTime dtLastDate = Convert.ToDateTime(drSummary[4]);
                        string strLastDate = CommonFunctions.DateToString(dtLastDate);
                        m_lvwSummary.Items[3].SubItems[intListViewColIndex].Text = strLastDate;
                    }
                    else
                        m_lvwSummary.Items[3].SubItems[intListViewColIndex].Text = "-";

                    if (drSummary[6].ToString() != "")
                    {
                        DateTime dtLastDate = Convert.ToDateTime(drSummary[6]);
                        string strLastDate = CommonFunctions.DateToString(dtLastDate);
                        m_lvwSummary.Items[4].SubItems[intListViewColIndex].Text = strLastDate;
                    }
                    else
                        m_lvwSummary.Items[4].SubItems[intListViewColIndex].Text = "-";
                    
                    string strDaysLeft ;
				    TimeSpan dtperiod;
                    
                    // Row 5 uses field 5 and row 6 uses field 7. The date is formatted with
                    // DateToString and parsed back, and today is taken from ToShortDateString.
                    // Both sides of the subtraction are therefore midnight values and
                    // TimeSpan.Days counts whole calendar days.
                    if (drSummary[5].ToString() != "")
                    {
                        // strDaysLeft is reset so that, when the retention period is used up, it
                        // stays empty and the dash fallback below is written.
                        strDaysLeft="";
                        DateTime dtIFSDate = Convert.ToDateTime(drSummary[5]);
                        string strIFSDate = CommonFunctions.DateToString(dtIFSDate);
				        // Days left = retention − whole days since the IFS date, taken as
				        // date-only. Example: retention 28, IFS date 10 days ago gives 18. When
				        // the period has run out, a dash is shown and not zero or a negative
				        // number.
				        dtperiod=Convert.ToDateTime(DateTime.Now.ToShortDateString())  - Convert.ToDateTime(strIFSDate);
                        // Three separate ifs pick the retention period for the column. An index
                        // outside 1 to 3 matches none of them, leaves strDaysLeft empty, and the
                        // cell gets a dash.
                        if(intListViewColIndex==1)
                        {
                            if(m_intIFSRetPerDC>dtperiod.Days)
                                strDaysLeft=Convert.ToString(m_intIFSRetPerDC-dtperiod.Days);
                        }
                        if(intListViewColIndex==2)
                        {
                            if(m_intIFSRetPerVU>dtperiod.Days)
                                strDaysLeft=Convert.ToString(m_intIFSRetPerVU-dtperiod.Days);
                        }
                        if(intListViewColIndex==3)
                        {
                            if(m_intIFSRetPerSV>dtperiod.Days)
                                strDaysLeft=Convert.ToString(m_intIFSRetPerSV-dtperiod.Days);
                        }
                        if(strDaysLeft!="")
                            m_lvwSummary.Items[5].SubItems[intListViewColIndex].Text = strDaysLeft;
                        else
                            m_lvwSummary.Items[5].SubItems[intListViewColIndex].Text = "-";
                    }
                    else
                        m_lvwSummary.Items[5].SubItems[intListViewColIndex].Text = "-";

                    if (drSummary[7].ToString() != "")
                    {
                        // Same days-left calculation for the archive side, written to row 6.
                        // Example: VU retention 14 with an archive date 20 days ago gives 14 > 20
                        // false, so the cell shows a dash. VU retention 14 with a date 5 days ago
                        // shows 9.
                        strDaysLeft="";
                        DateTime dtIFSDate = Convert.ToDateTime(drSummary[7]);
                        string strIFSDate = CommonFunctions.DateToString(dtIFSDate);
                        dtperiod=Convert.ToDateTime(DateTime.Now.ToShortDateString())  - Convert.ToDateTime(strIFSDate);
                        if(intListViewColIndex==1)
                        {
                            if(m_intIFSRetPerDC>dtperiod.Days)
                                strDaysLeft=Convert.ToString(m_intIFSRetPerDC-dtperiod.Days);
                        }
                        if(intListViewColIndex==2)
                        {
                            if(m_intIFSRetPerVU>dtperiod.Days)
                                strDaysLeft=Convert.ToString(m_intIFSRetPerVU-dtperiod.Days);
                        }
                        if(intListViewColIndex==3)
                        {
                            // SV has no archive step, so its archive days-left is always a dash.
                            strDaysLeft="-";
                        }
                        if(strDaysLeft!="")
                            m_lvwSummary.Items[6].SubItems[intListViewColIndex].Text = strDaysLeft;
                        else
                            m_lvwSummary.Items[6].SubItems[intListViewColIndex].Text = "-";
                        
                    }
                    else
                        m_lvwSummary.Items[6].SubItems[intListViewColIndex].Text = "-";
                    
                    
                }
                else
                {
                    // A missing or ambiguous data-source row shows zeros for the three counts and
                    // dashes for both dates and both days-left cells.
                    m_lvwSummary.Items[0].SubItems[intListViewColIndex].Text = "0";
                    m_lvwSummary.Items[1].SubItems[intListViewColIndex].Text = "0";
                    m_lvwSummary.Items[2].SubItems[intListViewColIndex].Text = "0";
                    m_lvwSummary.Items[3].SubItems[intListViewColIndex].Text = "-";
                    m_lvwSummary.Items[4].SubItems[intListViewColIndex].Text = "-";
                    m_lvwSummary.Items[5].SubItems[intListViewColIndex].Text = "-";
                    m_lvwSummary.Items[6].SubItems[intListViewColIndex].Text = "-";
                }
			}
			catch (Exception ex)
			{
				// A value Convert.ToDateTime cannot parse ends up here. Cells of this column
				// written before the failing one keep their values, and the rest stay blank from
				// LoadList.
				Logger.GetInstance().Log("Error :" + ex.Message,"LoadList","UIImportWizardCommon.cs");
				
				MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Paints a cell black and draws the sender's text in yellow with the summary list's font.
		/// The sender is cast with as, so a sender of another type gives null and col.Text throws.
		/// </summary>
		private void DrawColumn(object sender, System.Windows.Forms.DrawItemEventArgs e)
		   {
			  MyColumn col = sender as MyColumn;
			  e.Graphics.FillRectangle(System.Drawing.Brushes.Black, e.Bounds);
			  e.Graphics.DrawString(col.Text, m_lvwSummary.Font, System.Drawing.Brushes.Yellow, e.Bounds);
		   }
        
        /// <summary>
        /// Shows the service state as an icon: status 1 loads the green dot, 0 the red dot, and any
        /// other value is only logged and leaves the previous image. Exceptions are logged without
        /// a message box, so a failing status query does not stop the constructor or Refresh.
        /// </summary>
        private void SetServiceStatus()
        {
            try
            {
                BOImportWizard objBOImportWizard=new BOImportWizard();
                int intServiceStatus = objBOImportWizard.GetTISServiceStatus();
                if(intServiceStatus==1)
                {
                    m_picServiceIcon.Image = new Bitmap(Globals.GetInstance().IconLocation + "greendot.jpg");
                }
                else if(intServiceStatus==0)
                {
                    m_picServiceIcon.Image = new Bitmap(Globals.GetInstance().IconLocation + "reddot.jpg");
                }
                else
                {
                    Logger.GetInstance().Log("There has been a problem checking the TIS service status.","SetServiceStatus","UIImportWizardCommonEvaluation.cs");
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message,"SetServiceStatus","UIImportWizardCommonEvaluation.cs");
            }
        }
       
        /// <summary>
        /// Same as LoadFileList, but keeps the column widths the user has set. It reads widths from
        /// the existing columns, so it needs the current layout to already exist for the same file
        /// type; with fewer columns the index throws and the catch shows the load error.
        /// </summary>
        private void LoadFileList_Columns(string m_strCurrentFileType)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // WrapWords("") gives an empty string: the single empty word becomes " ", and Trim
            // removes it. This line therefore clears any list-wide tooltip.
            tlpListViewItemText.SetToolTip(this.m_lvwFileList,WrapWords(""));
            // Buttons and list are shown before the query runs. They stay visible and enabled even
            // when the load below fails or returns an error code.
            m_cmdImport.Enabled=true;
            m_grpFileList.Visible=true;
            m_cmdDeleteFile.Enabled=true;
            m_lvwFileList.Visible=true;
            
	        // The caption key is built from the type, for example "ImportWizard.DC", and followed
	        // by the shared heading text, so each type needs its own resource entry.
	        m_grpFileList.Text=ResourceHandler.GetValue("ImportWizard."+ m_strCurrentFileType,Globals.GetInstance().Culture)+" "+ResourceHandler.GetValue("ImportWizard.FileTypeHeading",Globals.GetInstance().Culture);
            DataSet dsFileList = null;
            int intRet = 0;
            string strSiteCode= null;
            
            // Reads the site code again and stores it in the static m_strCode, which the
            // double-click handler later converts for the conflict dialog.
            strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSiteList, m_SiteDS);
            m_strCode=strSiteCode;
            try
            {
                dsFileList = new DataSet();
                if(strSiteCode!="")
                    intRet = new BOImportWizard().GetCommonFileList(m_strCurrentFileType, strSiteCode, out dsFileList, out blnSuccessOption);
                else
                    dsFileList=null;
                // intRet is 0 both on success and when no query ran because the site code was
                // empty. Any other value is only logged, and the list keeps whatever rows and
                // columns it showed before.
                if (intRet == 0)
                {
                    // Type test with invariant upper-casing on both sides; upper-casing the
                    // literal "DC" leaves it unchanged.
                    if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "DC".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        // Widths are copied before Clear(), which also removes the columns.
                        int width1 = m_lvwFileList.Columns[1].Width; 
                        int width2 = m_lvwFileList.Columns[2].Width; 
                        int width3 = m_lvwFileList.Columns[3].Width; 
                        int width4 = m_lvwFileList.Columns[4].Width; 
                        int width5 = m_lvwFileList.Columns[5].Width; 
                        int width6 = m_lvwFileList.Columns[6].Width; 
                        int width7 = m_lvwFileList.Columns[7].Width; 
                        int width8 = m_lvwFileList.Columns[8].Width;
                        int width9 = m_lvwFileList.Columns[9].Width;
						
                        // Clear removes the items and the columns, which is why the widths were
                        // copied first. Column 0 is recreated at 50 and the hidden columns at 0,
                        // so only the visible columns 1 to 9 keep the user's widths.
                        m_lvwFileList.Clear(); 
                        m_lvwFileList.Columns.Add("",50,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Surname",Globals.GetInstance().Culture),width1,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Forename",Globals.GetInstance().Culture),width2,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.CardNumber",Globals.GetInstance().Culture),width3,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName",Globals.GetInstance().Culture),width4,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate",Globals.GetInstance().Culture),width5,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FirstActivity",Globals.GetInstance().Culture),width6,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.LastActivity",Globals.GetInstance().Culture),width7,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture),width8,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture),width9,HorizontalAlignment.Left);
                        // Seven hidden columns follow the visible ones. The rows below fill
                        // subitems 10 to 16 in the same order as LoadFileList, so both methods
                        // must change together.
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);
                        System.Windows.Forms.ListViewItem objListItem; 

                        if (dsFileList != null)
                        {
                            for ( int nCount = 0; nCount < dsFileList.Tables[0].Rows.Count; nCount++)
                            {
                                if (dsFileList.Tables[0].Rows[nCount].ItemArray.Length > 0)
                                {
                                    // to hide the deleted file. for all DELETED FILE KF_ARCHIVE_DELETED=B
                                    if (dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_DELETED"].ToString()!= "B")
                                    {
                                        // Row text is empty and the image is the DC image, so
                                        // visible data starts at subitem 1.
                                        objListItem = new ListViewItem(string.Empty,iDCImage);
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_SUR_NM"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FOR_NM"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DRIVERCARD_NO"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ORIGINAL_FILENAME"].ToString());

                                        // An empty date gives a blank cell. Otherwise
                                        // StringToDateTime formats the stored value for display;
                                        // first activity follows the same rule.
                                        if(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()!=string.Empty)
                                            objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                        else
                                            objListItem.SubItems.Add(string.Empty);
                                        if(dsFileList.Tables[0].Rows[nCount]["KF_FIRSTACTIVITYDATE"].ToString()!=string.Empty)
                                            objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_FIRSTACTIVITYDATE"].ToString()));
                                        else
                                            objListItem.SubItems.Add(string.Empty);
                                        if(dsFileList.Tables[0].Rows[nCount]["KF_LAST_ACTIVITYDATE"].ToString()!=string.Empty)
                                        {
                                            // Same year-1900 rule as in LoadFileList: such a last
                                            // activity date is shown as "-1" and not as a date.
                                            if(((DateTime)dsFileList.Tables[0].Rows[nCount]["KF_LAST_ACTIVITYDATE"]).Year==1900)
                                            {
                                                System.String str = "-1";
                                                objListItem.SubItems.Add(str);
                                            }
                                            else
                                            {
                                                objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LAST_ACTIVITYDATE"].ToString()));
                                            }
                                        }
                                        else
                                            objListItem.SubItems.Add(string.Empty);

                                        string  strEvaluation = dsFileList.Tables[0].Rows[nCount]["KF_EVALUATION_STATUS"].ToString();
                                        string  strParse = dsFileList.Tables[0].Rows[nCount]["KF_PARSE_STATUS"].ToString();
                                        string  strValidation = dsFileList.Tables[0].Rows[nCount]["KF_VALIDATION_STATUS"].ToString();
                                        string  strArchive = dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_STATUS"].ToString();

                                        // Subitems 8 and 9 are placeholders for the status cells,
                                        // and 13 and 14 for their keys.
                                        // LoadFileListViewStatusColumn writes these by index, so
                                        // this Add order must not change.
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DOWNLOAD_ID"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_UPDATE_DATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString());
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_IFSDATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_PROCESS_FLAG"].ToString());
                                        
                                        if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                        {
                                            // The icon cell's background reflects
                                            // KF_IS_RUSSIAN_FILE: yellow when true, light grey
                                            // when false. It keeps the default colour while
                                            // parsing has neither succeeded nor failed.
                                            bool blnIsRussianFile=Convert.ToBoolean(dsFileList.Tables[0].Rows[nCount]["KF_IS_RUSSIAN_FILE"].ToString());
                                            if (blnIsRussianFile.Equals(true))
                                            {
                                                objListItem.SubItems[0].BackColor = Color.Yellow;
                                            }
                                            else
                                            {
                                                objListItem.SubItems[0].BackColor = Color.LightGray;
                                            }
                                        }
                                        // Status cells and keys are filled before the visibility
                                        // checks below, so even a row that ends up skipped has had
                                        // its status worked out.
                                        LoadFileListViewStatusColumn("DC", dsFileList, nCount, ref objListItem);

                                        // Same visibility rules as LoadFileList. DELETED on any
                                        // side hides the row, and finished files are hidden when
                                        // blnSuccessOption is false.
                                        if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) )
                                        {
                                            if(blnSuccessOption==false)
                                            {
                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "E" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) 
                                                    continue;

                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "B" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) 
                                                    continue;

                                                m_lvwFileList.Items.Add(objListItem);
                                            }
                                            else
                                            {
                                                m_lvwFileList.Items.Add(objListItem);    
                                            }
                                        }
                                     }
                               }
                            }
                        }
                    }
                    //end   DC 
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture)  == "VU".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        // The present and not-present texts are looked up once per load, not once
                        // per row.
                        string strBlockPresent =  ResourceHandler.GetValue("ImportWizard.BlockPresent", Globals.GetInstance().Culture);
                        string strBlockNotPresent =   ResourceHandler.GetValue("ImportWizard.BlockNotPresent", Globals.GetInstance().Culture);
                        // VU keeps the widths of its eight visible data columns, 1 to 8.
                        int width1 = m_lvwFileList.Columns[1].Width; 
                        int width2 = m_lvwFileList.Columns[2].Width; 
                        int width3 = m_lvwFileList.Columns[3].Width; 
                        int width4 = m_lvwFileList.Columns[4].Width; 
                        int width5 = m_lvwFileList.Columns[5].Width; 
                        int width6 = m_lvwFileList.Columns[6].Width; 
                        int width7 = m_lvwFileList.Columns[7].Width; 
                        int width8 = m_lvwFileList.Columns[8].Width; 
                    
                        // Clear drops the old columns after their widths were copied. Column 0 and
                        // the seven hidden columns are recreated at fixed widths.
                        m_lvwFileList.Clear(); 
                        m_lvwFileList.Columns.Add("",50 , HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration",Globals.GetInstance().Culture),width1,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName",Globals.GetInstance().Culture),width2,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate",Globals.GetInstance().Culture),width3,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.SpeedBlock",Globals.GetInstance().Culture),width4,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Event",Globals.GetInstance().Culture),width5,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.ControlActivity",Globals.GetInstance().Culture),width6,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture),width7,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture),width8,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("" , 0,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);

                        System.Windows.Forms.ListViewItem objListItem; 
                        if (dsFileList != null)
                        {
                            for ( int nCount = 0; nCount < dsFileList.Tables[0].Rows.Count; nCount++)
                            {
                                if (dsFileList.Tables[0].Rows[nCount].ItemArray.Length > 0)
                                {
                                    // to hide the deleted file. for all DELETED FILE KF_ARCHIVE_DELETED=B
                                    if (dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_DELETED"].ToString()!= "B")
                                    {
                                        // VU row with the VU image. Subitems 1 to 3 hold
                                        // registration, file name and download date.
                                        objListItem = new ListViewItem(string.Empty,iVUImage);
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_VEH_REG_NO"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ORIGINAL_FILENAME"].ToString());
										if(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()!=string.Empty)
                                            objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()));

                                        else
                                            objListItem.SubItems.Add(string.Empty);

                                        // "Y" and "N" become localized present or not-present
                                        // text. Any other stored value is shown as it is, so an
                                        // empty value gives an empty cell.
                                        if (dsFileList.Tables[0].Rows[nCount]["KF_SPEED_BLOCK"].ToString() == "Y")
                                        {
                                            objListItem.SubItems.Add(strBlockPresent);
                                        }
                                        else if(dsFileList.Tables[0].Rows[nCount]["KF_SPEED_BLOCK"].ToString()=="N")
                                        {
                                            objListItem.SubItems.Add(strBlockNotPresent);
                                        }
                                        else
                                        {
                                            objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_SPEED_BLOCK"].ToString());
                                        }

                                        if (dsFileList.Tables[0].Rows[nCount]["KF_EVENTFAULT_BLOCK"].ToString() == "Y")
                                        {
                                            objListItem.SubItems.Add(strBlockPresent);
                                        }
                                        else if(dsFileList.Tables[0].Rows[nCount]["KF_EVENTFAULT_BLOCK"].ToString()=="N")
                                        {
                                            objListItem.SubItems.Add(strBlockNotPresent);
                                        }
                                        else
                                        {
                                            objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_EVENTFAULT_BLOCK"].ToString());
                                        }

                                        if (dsFileList.Tables[0].Rows[nCount]["KF_ACTIVITY_BLOCK"].ToString() == "Y")
                                        {
                                            objListItem.SubItems.Add(strBlockPresent);
                                        }
                                        else if(dsFileList.Tables[0].Rows[nCount]["KF_ACTIVITY_BLOCK"].ToString()=="N")
                                        {
                                            objListItem.SubItems.Add(strBlockNotPresent);
                                        }
                                        else
                                        {
                                            objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ACTIVITY_BLOCK"].ToString());
                                        }
                                        // Placeholders 7 and 8 for the status cells, then download
                                        // id 9, update date 10, file format 11, blank keys 12 and
                                        // 13, IFS date 14 and process flag 15.
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DOWNLOAD_ID"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_UPDATE_DATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString());
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_IFSDATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_PROCESS_FLAG"].ToString());
                                        
                                        string  strEvaluation = dsFileList.Tables[0].Rows[nCount]["KF_EVALUATION_STATUS"].ToString();
                                        string  strParse = dsFileList.Tables[0].Rows[nCount]["KF_PARSE_STATUS"].ToString();
                                        string  strValidation = dsFileList.Tables[0].Rows[nCount]["KF_VALIDATION_STATUS"].ToString();
                                        string  strArchive = dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_STATUS"].ToString();

                                        if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture)  || strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                        {
                                            bool blnIsRussianFile=Convert.ToBoolean(dsFileList.Tables[0].Rows[nCount]["KF_IS_RUSSIAN_FILE"].ToString());
                                            if (blnIsRussianFile.Equals(true))
                                            {
                                                objListItem.SubItems[0].BackColor = Color.Yellow;
                                            }
                                            else
                                            {
                                                objListItem.SubItems[0].BackColor = Color.LightGray;
                                            }
                                        }
                                        // Fills the VU status cells at 7 and 8 and their keys at
                                        // 12 and 13.
                                        LoadFileListViewStatusColumn("VU", dsFileList, nCount, ref objListItem);

                                        if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) )
                                        {

                                            // With blnSuccessOption false, format "E" rows already
                                            // evaluated, and format "B" rows already evaluated and
                                            // archived, are left out.
                                            if(blnSuccessOption==false)
                                            {
                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "E" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                                    continue;

                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "B" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                                    continue;

                                                m_lvwFileList.Items.Add(objListItem);
                                            }
                                            else
                                            {
                                                m_lvwFileList.Items.Add(objListItem);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture)  == "SV".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                    
                        // SV keeps the widths of columns 1 to 4 only, since it has a single
                        // visible status column and no archive column.
                        int width1 = m_lvwFileList.Columns[1].Width; 
                        int width2 = m_lvwFileList.Columns[2].Width; 
                        int width3 = m_lvwFileList.Columns[3].Width; 
                        int width4 = m_lvwFileList.Columns[4].Width; 
                        m_lvwFileList.Clear();
                
                        m_lvwFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration",Globals.GetInstance().Culture),width1,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName",Globals.GetInstance().Culture),width2,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate",Globals.GetInstance().Culture),width3,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture),width4,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);

                        System.Windows.Forms.ListViewItem objListItem; 

                        if (dsFileList != null)
                        {
                            for ( int nCount = 0; nCount < dsFileList.Tables[0].Rows.Count; nCount++)
                            {
                                if (dsFileList.Tables[0].Rows[nCount].ItemArray.Length > 0)
                                {
                                    // English key for the hidden status cell; it stays null if
                                    // none of the branches below matches.
                                    System.String tmpInProcessStatus =null;
                                    // SV rows use image index 2, the third image added in the
                                    // constructor.
                                    objListItem = new ListViewItem(string.Empty,iQUARIREXImage);
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_VEH_REG_NO"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ORIGINAL_FILENAME"].ToString());
                                    // Item-wide styling is turned off so each status cell's own
                                    // colour and font are drawn.
                                    objListItem.UseItemStyleForSubItems= false;
									if(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()!=string.Empty)
                                        objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                    else
                                        objListItem.SubItems.Add(string.Empty);
                                    string  strEvaluation = dsFileList.Tables[0].Rows[nCount]["KF_EVALUATION_STATUS"].ToString();
                                    string  strParse = dsFileList.Tables[0].Rows[nCount]["KF_PARSE_STATUS"].ToString();
                                    string  strValidation = dsFileList.Tables[0].Rows[nCount]["KF_VALIDATION_STATUS"].ToString();

                                    // This is an else-if chain, unlike the DC/VU status method, so
                                    // the first match wins. Parse SUCCESS with evaluation SUCCESS
                                    // stops at the Success branch. Parse SUCCESS with empty
                                    // evaluation and validation SUCCESS reaches the
                                    // ready-for-evaluation test further down.
                                    if(strParse==string.Empty)
                                    {
                                        objListItem.UseItemStyleForSubItems= false;
                                        objListItem.SubItems.Add(strNew, Color.Green, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        tmpInProcessStatus="New";
                                    }
                                    else if(strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//1	Parse - In Process
                                    {
                                        objListItem.UseItemStyleForSubItems= false;
                                        objListItem.SubItems.Add(strInProcess, Color.Black, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        tmpInProcessStatus="In Process";
                                    }
                                    else if(strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//E	PARSE FAILED
									{
										objListItem.UseItemStyleForSubItems= false;
										objListItem.SubItems.Add(strParseFail, Color.Red, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
										tmpInProcessStatus="Parse Failed";
									}
                                    else if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//S	Success
                                    {
                                        objListItem.UseItemStyleForSubItems= false;
                                        objListItem.SubItems.Add(strSuccess, Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        tmpInProcessStatus="Success";

                                    }
                                    else if(strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//Parse Success
                                    {
                                        if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//V	Conflict Resolved
                                        {
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strResolved, Color.Blue, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="Resolved";
                                        }
                                        else if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//C	Conflict
                                        {
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strConflict, Color.Red, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="Conflict";
                                        }
                                        else if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))// "I""		Evaluation - In Process
                                        {
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strInProcess, Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="In Process";
                                        }
                                        else if(strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==string.Empty)//N "New""		Ready for Evaluation
                                        {
                                            // Field 9 of the result row is tested by position, as
                                            // in LoadFileList: "A" or "N" gives ready for
                                            // evaluation with key "New", and any other value gives
                                            // In Process.
                                            if(dsFileList.Tables[0].Rows[nCount].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="A".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || dsFileList.Tables[0].Rows[nCount].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "N".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                            {
                                                objListItem.UseItemStyleForSubItems= false;
                                                objListItem.SubItems.Add(strReadyForEval, Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                tmpInProcessStatus="New";
                                            }
                                            else
                                            {
                                                objListItem.UseItemStyleForSubItems= false;
                                                objListItem.SubItems.Add(strInProcess, Color.Black, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                tmpInProcessStatus="In Process";
                                            }
                                        }
                                        else if(strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == string.Empty)//I""		Evaluation - In Process
                                        {
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strInProcess, Color.Black, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="In Process";
                                        }
                                    }
                                    // Hidden SV cells in order: 5 download id, 6 update date, 7
                                    // file format, 8 status key, 9 IFS date, 10 process flag.
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DOWNLOAD_ID"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_UPDATE_DATE"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString());
                                    objListItem.SubItems.Add(tmpInProcessStatus);
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_IFSDATE"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_PROCESS_FLAG"].ToString());
                                    
                                    if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                    {
                                        bool blnIsRussianFile=Convert.ToBoolean(dsFileList.Tables[0].Rows[nCount]["KF_IS_RUSSIAN_FILE"].ToString());
                                        if (blnIsRussianFile.Equals(true))
                                        {
                                            objListItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            objListItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }
                                    m_lvwFileList.Items.Add(objListItem);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A type other than DC, VU or SV leaves the list as it was and shows the
                        // list-load error.
                        Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizardCommon");
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    System.Windows.Forms.Cursor.Current=Cursors.Default;
                }
                else
                {
                    // A non-zero result from GetCommonFileList is only logged here; no message box
                    // is shown.
                    Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizardCommon");
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message,"LoadList","UIImportWizardCommon.cs");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Rebuilds the file list for "DC", "VU" or "SV" with default column widths. Hidden
        /// zero-width columns at the end carry the download id, update date, file format, status
        /// keys, IFS date and process flag; the handlers read them by position. For any other type
        /// the list is already cleared of nothing and an error is shown.
        /// </summary>
        private void LoadFileList(string m_strCurrentFileType)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // Shows the list group and list and enables Import and Delete before any data is read.
            // From here on those buttons act on the rows this method adds.
            tlpListViewItemText.SetToolTip(this.m_lvwFileList,WrapWords(""));
            m_cmdImport.Enabled=true;
            m_grpFileList.Visible=true;
            m_cmdDeleteFile.Enabled=true;
            m_lvwFileList.Visible=true;
            
	        m_grpFileList.Text=ResourceHandler.GetValue("ImportWizard."+ m_strCurrentFileType,Globals.GetInstance().Culture)+" "+ResourceHandler.GetValue("ImportWizard.FileTypeHeading",Globals.GetInstance().Culture);
            DataSet dsFileList = null;
            int intRet = 0;
            string strSiteCode= null;
            // The site code is read again, so a list load always follows the combo's current
            // selection.
            strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSiteList, m_SiteDS);
            m_strCode=strSiteCode;
            try
            {
                dsFileList = new DataSet();
                // An empty site code skips the query. intRet stays 0, so the empty-list path runs
                // with a null data set and only headers are shown.
                if(strSiteCode!="")
                    intRet = new BOImportWizard().GetCommonFileList(m_strCurrentFileType, strSiteCode, out dsFileList, out blnSuccessOption);
                else
                    dsFileList=null;
                // A non-zero intRet is only logged. The group caption has already been changed to
                // the new type, but the list keeps the previous rows and columns.
                if (intRet == 0)
                {
                    if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "DC".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        // Clear drops items, columns and any widths the user set;
                        // LoadFileList_Columns is used where widths must survive a reload.
                        m_lvwFileList.Clear(); 
                        // DC layout: 0 icon, 1–4 surname/forename/card/file name, 5–7 dates, 8–9
                        // eval/arch status, 10 download id, 11 update date, 12 file format, 13–14
                        // status keys, 15 IFS date, 16 process flag.
                        m_lvwFileList.Columns.Add("",50,HorizontalAlignment.Left);
                        // Visible widths 50+65+70+87+75+100+88+90+100+100 add up to 825 pixels in
                        // a list 820 pixels wide, so a horizontal scroll bar can appear.
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Surname",Globals.GetInstance().Culture),65,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Forename",Globals.GetInstance().Culture),70,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.CardNumber",Globals.GetInstance().Culture),87,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName",Globals.GetInstance().Culture),75,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FirstActivity",Globals.GetInstance().Culture),88,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.LastActivity",Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
                        // Seven zero-width columns give subitems 10 to 16 a column each. They are
                        // not visible, and the handlers reach them through each item's SubItems by
                        // index.
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);
                        System.Windows.Forms.ListViewItem objListItem; 

                        if (dsFileList != null)
                        {
                            // Each data row becomes one list row, subject to the deleted-file
                            // check and the visibility filter below.
                            for ( int nCount = 0; nCount < dsFileList.Tables[0].Rows.Count; nCount++)
                            {
                                if (dsFileList.Tables[0].Rows[nCount].ItemArray.Length > 0)
                                {
                                    // to hide the deleted file. for all DELETED FILE KF_ARCHIVE_DELETED=B
                                    if (dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_DELETED"].ToString()!= "B")
                                    {
                                        // Row text is empty. The image index iDCImage shows the DC
                                        // icon in column 0.
                                        objListItem = new ListViewItem(string.Empty,iDCImage);
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_SUR_NM"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FOR_NM"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DRIVERCARD_NO"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ORIGINAL_FILENAME"].ToString());

                                        // Empty dates give blank cells, and StringToDateTime
                                        // formats the others. The first activity date follows the
                                        // same rule.
                                        if(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()!=string.Empty)
                                            objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                        else
                                            objListItem.SubItems.Add(string.Empty);
                                        if(dsFileList.Tables[0].Rows[nCount]["KF_FIRSTACTIVITYDATE"].ToString()!=string.Empty)
                                            objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_FIRSTACTIVITYDATE"].ToString()));
                                        else
                                            objListItem.SubItems.Add(string.Empty);
                                        if(dsFileList.Tables[0].Rows[nCount]["KF_LAST_ACTIVITYDATE"].ToString()!=string.Empty)
                                        {
                                            // A last activity date in year 1900 is shown as "-1"
                                            // and not as a date. The direct DateTime cast assumes
                                            // the column is typed as a date.
                                            if(((DateTime)dsFileList.Tables[0].Rows[nCount]["KF_LAST_ACTIVITYDATE"]).Year==1900)
                                            {
                                                System.String str = "-1";
                                                objListItem.SubItems.Add(str);
                                            }
                                            else
                                            {
                                                objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LAST_ACTIVITYDATE"].ToString()));
                                            }
                                        }
                                        else
                                            objListItem.SubItems.Add(string.Empty);

                                        string  strEvaluation = dsFileList.Tables[0].Rows[nCount]["KF_EVALUATION_STATUS"].ToString();
                                        string  strParse = dsFileList.Tables[0].Rows[nCount]["KF_PARSE_STATUS"].ToString();
                                        string  strValidation = dsFileList.Tables[0].Rows[nCount]["KF_VALIDATION_STATUS"].ToString();
                                        string  strArchive = dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_STATUS"].ToString();

                                        // These two blanks are the evaluation and archive status
                                        // cells (8, 9), filled in later by
                                        // LoadFileListViewStatusColumn.
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        // Subitems 10 to 12 hold download id, update date and file
                                        // format. The handlers convert 10 with Convert.ToInt32 and
                                        // 11 with Convert.ToDateTime, so these texts must stay
                                        // parseable.
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DOWNLOAD_ID"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_UPDATE_DATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString());
                                        // These two blanks become the hidden status keys (13, 14).
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        // Subitem 15 is the IFS date that MouseMove uses for days
                                        // left; 16 is the process flag that the import handler
                                        // passes on.
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_IFSDATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_PROCESS_FLAG"].ToString());
                                        
                                        if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                        {
                                            // Convert.ToBoolean throws on any text that is not
                                            // "True" or "False". The exception is caught by the
                                            // outer handler, which aborts the whole list load.
                                            bool blnIsRussianFile=Convert.ToBoolean(dsFileList.Tables[0].Rows[nCount]["KF_IS_RUSSIAN_FILE"].ToString());
                                            if (blnIsRussianFile.Equals(true))
                                            {
                                                objListItem.SubItems[0].BackColor = Color.Yellow;
                                            }
                                            else
                                            {
                                                objListItem.SubItems[0].BackColor = Color.LightGray;
                                            }
                                        }
                                        // Writes the status texts into subitems 8 and 9 and their
                                        // English keys into 13 and 14.
                                        LoadFileListViewStatusColumn("DC", dsFileList, nCount, ref objListItem);

                                        // Rows with any side marked DELETED are never listed. When
                                        // blnSuccessOption is false, finished files are hidden
                                        // too: format "E" once evaluated, format "B" once both
                                        // evaluated and archived.
                                        if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) )
                                        {
                                            // The status cells are filled before this filter, so a
                                            // skipped row still costs the status computation.
                                            if(blnSuccessOption==false)
                                            {
                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "E" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) 
                                                    continue;

                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "B" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) 
                                                    continue;

                                                m_lvwFileList.Items.Add(objListItem);
                                            }
                                            else
                                            {
                                                // With blnSuccessOption true, every row not marked
                                                // DELETED is listed, finished ones included.
                                                m_lvwFileList.Items.Add(objListItem);    
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //end   DC 
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "VU".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        // The present and not-present texts are looked up once for the whole load.
                        string strBlockPresent =  ResourceHandler.GetValue("ImportWizard.BlockPresent", Globals.GetInstance().Culture);
                        string strBlockNotPresent =   ResourceHandler.GetValue("ImportWizard.BlockNotPresent", Globals.GetInstance().Culture);
                    
                        m_lvwFileList.Clear(); 
                        // VU layout: 0 icon, 1 registration, 2 file name, 3 download date, 4–6
                        // block flags, 7–8 eval/arch status, 9 download id, 10 update date, 11
                        // file format, 12–13 status keys, 14 IFS date, 15 process flag.
                        m_lvwFileList.Columns.Add("",50 , HorizontalAlignment.Left);
                        // VU visible widths 50+82+122+105+90+75+100+100+100 add up to 824 pixels
                        // in the 820-pixel list.
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration",Globals.GetInstance().Culture),82,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName",Globals.GetInstance().Culture),122,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate",Globals.GetInstance().Culture),105,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.SpeedBlock",Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Event",Globals.GetInstance().Culture),75,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.ControlActivity",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("" , 0,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);

                        System.Windows.Forms.ListViewItem objListItem; 
                        if (dsFileList != null)
                        {
                            for ( int nCount = 0; nCount < dsFileList.Tables[0].Rows.Count; nCount++)
                            {
                                if (dsFileList.Tables[0].Rows[nCount].ItemArray.Length > 0)
                                {
                                    // to hide the deleted file. for all DELETED FILE KF_ARCHIVE_DELETED=B
                                    if (dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_DELETED"].ToString()!= "B")
                                    {
                                        // VU row with image index iVUImage, then registration,
                                        // file name and download date in subitems 1 to 3.
                                        objListItem = new ListViewItem(string.Empty,iVUImage);
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_VEH_REG_NO"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ORIGINAL_FILENAME"].ToString());
										if(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()!=string.Empty)
                                            objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()));

                                        else
                                            objListItem.SubItems.Add(string.Empty);

                                        // "Y"/"N" become the localized present/absent text; any
                                        // other value is shown as stored.
                                        if (dsFileList.Tables[0].Rows[nCount]["KF_SPEED_BLOCK"].ToString() == "Y")
                                        {
                                            objListItem.SubItems.Add(strBlockPresent);
                                        }
                                        else if(dsFileList.Tables[0].Rows[nCount]["KF_SPEED_BLOCK"].ToString()=="N")
                                        {
                                            objListItem.SubItems.Add(strBlockNotPresent);
                                        }
                                        else
                                        {
                                            objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_SPEED_BLOCK"].ToString());
                                        }

                                        // The event/fault and activity blocks use the same Y/N
                                        // mapping as the speed block.
                                        if (dsFileList.Tables[0].Rows[nCount]["KF_EVENTFAULT_BLOCK"].ToString() == "Y")
                                        {
                                            objListItem.SubItems.Add(strBlockPresent);
                                        }
                                        else if(dsFileList.Tables[0].Rows[nCount]["KF_EVENTFAULT_BLOCK"].ToString()=="N")
                                        {
                                            objListItem.SubItems.Add(strBlockNotPresent);
                                        }
                                        else
                                        {
                                            objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_EVENTFAULT_BLOCK"].ToString());
                                        }

                                        if (dsFileList.Tables[0].Rows[nCount]["KF_ACTIVITY_BLOCK"].ToString() == "Y")
                                        {
                                            objListItem.SubItems.Add(strBlockPresent);
                                        }
                                        else if(dsFileList.Tables[0].Rows[nCount]["KF_ACTIVITY_BLOCK"].ToString()=="N")
                                        {
                                            objListItem.SubItems.Add(strBlockNotPresent);
                                        }
                                        else
                                        {
                                            objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ACTIVITY_BLOCK"].ToString());
                                        }
                                        // Placeholders 7 and 8 for the status cells, then download
                                        // id 9, update date 10, file format 11, blank keys 12 and
                                        // 13, IFS date 14 and process flag 15.
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DOWNLOAD_ID"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_UPDATE_DATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString());
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add("");
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_IFSDATE"].ToString());
                                        objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_PROCESS_FLAG"].ToString());
                                        
                                        // The status fields are read after the cells are added.
                                        // The order does not matter, because they come from the
                                        // data row and not from the list item.
                                        string  strEvaluation = dsFileList.Tables[0].Rows[nCount]["KF_EVALUATION_STATUS"].ToString();
                                        string  strParse = dsFileList.Tables[0].Rows[nCount]["KF_PARSE_STATUS"].ToString();
                                        string  strValidation = dsFileList.Tables[0].Rows[nCount]["KF_VALIDATION_STATUS"].ToString();
                                        string  strArchive = dsFileList.Tables[0].Rows[nCount]["KF_ARCHIVE_STATUS"].ToString();

                                        if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                        {
                                            bool blnIsRussianFile=Convert.ToBoolean(dsFileList.Tables[0].Rows[nCount]["KF_IS_RUSSIAN_FILE"].ToString());
                                            if (blnIsRussianFile.Equals(true))
                                            {
                                                objListItem.SubItems[0].BackColor = Color.Yellow;
                                            }
                                            else
                                            {
                                                objListItem.SubItems[0].BackColor = Color.LightGray;
                                            }
                                        }
                                        // Fills VU status cells 7 and 8 and their keys 12 and 13.
                                        LoadFileListViewStatusColumn("VU", dsFileList, nCount, ref objListItem);

                                        // Same filters as DC: DELETED on any side hides the row,
                                        // and finished rows are hidden when blnSuccessOption is
                                        // false.
                                        if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                                            strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "DELETED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) )
                                        {

                                            if(blnSuccessOption==false)
                                            {
                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "E" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                                    continue;

                                                if (dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString() == "B" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                                    continue;

                                                m_lvwFileList.Items.Add(objListItem);
                                            }
                                            else
                                            {
                                                m_lvwFileList.Items.Add(objListItem);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (m_strCurrentFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SV".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        // The SV list has one visible status column and no archive column.
                        m_lvwFileList.Clear();
                
                        // SV layout: 0 icon, 1 registration, 2 file name, 3 download date, 4 eval
                        // status, 5 download id, 6 update date, 7 file format, 8 status key, 9 IFS
                        // date, 10 process flag. There is no archive column.
                        m_lvwFileList.Columns.Add("", 50, HorizontalAlignment.Left);
                        // SV visible widths 50+200+220+200+156 add up to 826 pixels.
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.Registration",Globals.GetInstance().Culture),200,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.FileName",Globals.GetInstance().Culture),220,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizard.DownloadDate",Globals.GetInstance().Culture),200,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add(ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture),156,HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0, HorizontalAlignment.Left);
                        m_lvwFileList.Columns.Add("", 0 , HorizontalAlignment.Left);

                        System.Windows.Forms.ListViewItem objListItem; 

                        if (dsFileList != null)
                        {
                            for ( int nCount = 0; nCount < dsFileList.Tables[0].Rows.Count; nCount++)
                            {
                                // SV rows skip the deleted and success filters that DC and VU
                                // apply, so every returned row is listed.
                                if (dsFileList.Tables[0].Rows[nCount].ItemArray.Length > 0)
                                {
                                    // English key written to hidden subitem 8. The delete, import
                                    // and double-click handlers compare it with "New", "Resolved",
                                    // "In Process", "Conflict" and "Parse Failed".
                                    System.String tmpInProcessStatus =null;
                                    // SV rows take image index 2.
                                    objListItem = new ListViewItem(string.Empty,iQUARIREXImage);
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_VEH_REG_NO"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_ORIGINAL_FILENAME"].ToString());
                                    // Item-wide styling is off so the coloured status cell added
                                    // below keeps its own colours and font.
                                    objListItem.UseItemStyleForSubItems= false;
									if(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()!=string.Empty)
                                        objListItem.SubItems.Add(CommonFunctions.StringToDateTime(dsFileList.Tables[0].Rows[nCount]["KF_LASTDOWNLOAD_DATE"].ToString()));
                                    else
                                        objListItem.SubItems.Add(string.Empty);
                                    string  strEvaluation = dsFileList.Tables[0].Rows[nCount]["KF_EVALUATION_STATUS"].ToString();
                                    string  strParse = dsFileList.Tables[0].Rows[nCount]["KF_PARSE_STATUS"].ToString();
                                    string  strValidation = dsFileList.Tables[0].Rows[nCount]["KF_VALIDATION_STATUS"].ToString();

                                    // First match wins. Parse FAILURE shows Parse Failed even when
                                    // evaluation is SUCCESS, because the failure test comes first.
                                    // A parse status such as ERROR matches none of the branches
                                    // and adds no status cell at all.
                                    if(strParse==string.Empty)
                                    {
                                        objListItem.UseItemStyleForSubItems= false;
                                        objListItem.SubItems.Add(strNew, Color.Green, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        tmpInProcessStatus="New";
                                    }
                                    else if(strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//1	Parse - In Process
                                    {
                                        objListItem.UseItemStyleForSubItems= false;
                                        objListItem.SubItems.Add(strInProcess, Color.Black, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        tmpInProcessStatus="In Process";
                                    }
                                    else if(strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//E	PARSE FAILED
									{
										objListItem.UseItemStyleForSubItems= false;
                                        objListItem.SubItems.Add(strParseFail, Color.Red, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
										tmpInProcessStatus="Parse Failed";
									}
                                    else if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//S	Success
                                    {
                                        // Evaluation SUCCESS is tested before any parse-success
                                        // check, so it wins for any parse status not caught by the
                                        // three tests above.
                                        objListItem.UseItemStyleForSubItems= false;
                                        objListItem.SubItems.Add(strSuccess, Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                        tmpInProcessStatus="Success";

                                    }
                                    else if(strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//Parse Success
                                    {
                                        if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//V	Conflict Resolved
                                        {
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strResolved, Color.Blue, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="Resolved";
                                        }
                                        else if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//C	Conflict
                                        {
                                            // Evaluation or validation CONFLICT or FAILURE all
                                            // show as Conflict in underlined red. The key
                                            // "Conflict" lets a double-click open conflict
                                            // resolution for the row.
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strConflict, Color.Red, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="Conflict";
                                        }
                                        else if(strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))// "I""		Evaluation - In Process
                                        {
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strInProcess, Color.Black, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="In Process";
                                        }
                                        else if(strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==string.Empty)//N "New""		Ready for Evaluation
                                        {
                                            // Column index 9 of the result row is read by
                                            // position, not by name; this depends on the column
                                            // order of the query result.
                                            if(dsFileList.Tables[0].Rows[nCount].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="A".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || dsFileList.Tables[0].Rows[nCount].ItemArray[9].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "N".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                            {
                                                objListItem.UseItemStyleForSubItems= false;
                                                objListItem.SubItems.Add(strReadyForEval, Color.Green, Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                tmpInProcessStatus="New";
                                            }
                                            else
                                            {
                                                objListItem.UseItemStyleForSubItems= false;
                                                objListItem.SubItems.Add(strInProcess, Color.Black, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                                tmpInProcessStatus="In Process";
                                            }
                                        }
                                        else if(strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == string.Empty)//I""		Evaluation - In Process
                                        {
                                            // An empty validation after a successful parse, with
                                            // no earlier match, shows In Process.
                                            objListItem.UseItemStyleForSubItems= false;
                                            objListItem.SubItems.Add(strInProcess, Color.Black, Color.White,new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))));
                                            tmpInProcessStatus="In Process";
                                        }
                                    }
                                    // If no status branch matched, this blank takes index 4 so the
                                    // hidden cells still land at 5 to 10. Example: parse ERROR
                                    // adds no status, so the item has 4 subitems (icon,
                                    // registration, file name, date), and the blank brings it to
                                    // 5.
                                    if(objListItem.SubItems.Count<5)
                                        objListItem.SubItems.Add(string.Empty);
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_DOWNLOAD_ID"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_UPDATE_DATE"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_FORMAT"].ToString());
                                    objListItem.SubItems.Add(tmpInProcessStatus);
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_FILE_IFSDATE"].ToString());
                                    objListItem.SubItems.Add(dsFileList.Tables[0].Rows[nCount]["KF_PROCESS_FLAG"].ToString());
                                    
                                    if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                    {
                                        bool blnIsRussianFile=Convert.ToBoolean(dsFileList.Tables[0].Rows[nCount]["KF_IS_RUSSIAN_FILE"].ToString());
                                        if (blnIsRussianFile.Equals(true))
                                        {
                                            objListItem.SubItems[0].BackColor = Color.Yellow;
                                        }
                                        else
                                        {
                                            objListItem.SubItems[0].BackColor = Color.LightGray;
                                        }
                                    }
                                    // Every SV row with data is added, whatever its status.
                                    m_lvwFileList.Items.Add(objListItem);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A type other than DC, VU or SV leaves the list unchanged and shows the
                        // list-load error.
                        Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizardCommon");
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    System.Windows.Forms.Cursor.Current=Cursors.Default;
                }
                else
                {
                    Logger.GetInstance().Log("Unable to load the file listview", "LoadFileList", "UIImportWizardCommon");
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message,"LoadList","UIImportWizardCommon.cs");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ListViewFailsToLoad", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the evaluation and archive status cells of one DC or VU row from its parse,
        /// validation, evaluation and archive status fields. The checks run top to bottom with no
        /// else between them, so a later match overwrites an earlier one; reordering the blocks
        /// changes what a row shows. For any file type other than "DC" or "VU" both column indexes
        /// stay 0, so every write lands on the icon cell.
        /// </summary>
        private void LoadFileListViewStatusColumn(string strFileType, DataSet dsFileList, int nIndex, ref ListViewItem lstItem)
        {
            // Column indexes start at 0 and are set below only for "DC" and "VU".
            int nStatusColIndex=0;
            int nToolTipIndex=0;
            int nArchStatusColIndex=0;
            int nArchToolTipIndex=0;

            // Status values come from the data row, not from the list item, so the caller must
            // pass the same data set and row index that produced lstItem.
            string  strEvaluation = dsFileList.Tables[0].Rows[nIndex]["KF_EVALUATION_STATUS"].ToString();
            string  strParse = dsFileList.Tables[0].Rows[nIndex]["KF_PARSE_STATUS"].ToString();
            string  strValidation = dsFileList.Tables[0].Rows[nIndex]["KF_VALIDATION_STATUS"].ToString();
            string  strArchive = dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_STATUS"].ToString();
            
            BOImportWizard objBOImportWizard=new BOImportWizard();

            // Visible status columns and their hidden key columns, in the layout built by
            // LoadFileList: DC uses 8/9 for evaluation/archive with keys in 13/14, VU uses 7/8
            // with keys in 12/13. The click, delete and import handlers read the same indexes, so
            // all of them must change together.
            if(strFileType == "DC")
            {
                nStatusColIndex=8;
                nToolTipIndex=13;

                nArchStatusColIndex=9;
                nArchToolTipIndex=14;
            }
            else if(strFileType=="VU")
            {
                nStatusColIndex=7;
                nToolTipIndex=12;

                nArchStatusColIndex=8;
                nArchToolTipIndex=13;
            }

            #region NORMAL_FILES_STATUS
            // The evaluation cell's background and regular font are reset first. Later blocks
            // change its text and colour, and switch to an underlined font only for failures and
            // conflicts.
            lstItem.SubItems[nStatusColIndex].BackColor = Color.White;
            lstItem.SubItems[nStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            
            // Parse not started: the evaluation cell shows New in green. For format "B" the
            // archive cell shows New too.
            if (strParse == string.Empty) 
            {
                lstItem.UseItemStyleForSubItems= false;
                lstItem.SubItems[nStatusColIndex].Text = strNew;
                lstItem.SubItems[nStatusColIndex].ForeColor = Color.Green;
                // The hidden key cell holds a fixed English token ("New", "In Process",
                // "Conflict", "Parse Failed"...). The click, delete and import handlers compare
                // against these tokens and not against the translated display text.
                lstItem.SubItems[nToolTipIndex].Text = "New";
         
                // Only format "B" rows get an archive status; other formats leave that cell blank
                // here.
                if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Text = strNew;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Green;
                    lstItem.SubItems[nArchToolTipIndex].Text = "New";
                }
            }
            
            // Parse in process: black In Process on the evaluation cell, and on the archive cell
            // for format "B".
            if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//1	Parse - In Process
            {
                lstItem.UseItemStyleForSubItems= false;
                lstItem.SubItems[nStatusColIndex].Text = strInProcess;
                lstItem.SubItems[nStatusColIndex].ForeColor = Color.Black;
                lstItem.SubItems[nToolTipIndex].Text = "In Process";

                if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Text = strInProcess;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Black;
                    lstItem.SubItems[nArchToolTipIndex].Text = "In Process";
                }
            }

            // Parse failed: red underlined text with key "Parse Failed". The double-click handler
            // accepts this key for conflict resolution, and the delete handler deletes such files
            // without asking for a process.
            if (strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//E	PARSE FAILED
            {
                lstItem.UseItemStyleForSubItems= false;
                lstItem.SubItems[nStatusColIndex].Text = strParseFail;
                lstItem.SubItems[nStatusColIndex].ForeColor = Color.Red;
                lstItem.SubItems[nStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
                lstItem.SubItems[nToolTipIndex].Text = "Parse Failed";

                if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Text = strParseFail;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nArchToolTipIndex].Text = "Parse Failed";
                }
            }

            // The evaluation SUCCESS text is looked up from the same resource key that filled
            // strSuccess in the constructor.
            if (strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//S	Success
            {
                lstItem.UseItemStyleForSubItems= false;
                lstItem.SubItems[nStatusColIndex].Text = ResourceHandler.GetValue("ImportWizard.SuccessStatus", Globals.GetInstance().Culture);
                lstItem.SubItems[nStatusColIndex].ForeColor = Color.Green;
                lstItem.SubItems[nToolTipIndex].Text = "Success";
            }

            // Archive SUCCESS is written for any file format, not only "B".
            if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//S	Success
            {
                lstItem.UseItemStyleForSubItems= false;
                lstItem.SubItems[nArchStatusColIndex].Text = strSuccess;
                lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Green;
                lstItem.SubItems[nArchToolTipIndex].Text = "Success";
            }
          
            // Runs only after a successful parse, and only while evaluation or archive is still
            // unfinished.
            if ((strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) && 
                (strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) ||strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture)))//Parse Success
            {
                // Example: validation RESOLVED with evaluation and archive both empty shows
                // Resolved on the evaluation cell, and also on the archive cell for format "B".
                if (strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="" && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="") 
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nStatusColIndex].Text = strResolved;
                    lstItem.SubItems[nStatusColIndex].ForeColor = Color.Blue;
                    lstItem.SubItems[nToolTipIndex].Text = "Resolved";

                    if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                    {
                        lstItem.UseItemStyleForSubItems= false;
                        lstItem.SubItems[nArchStatusColIndex].Text = strResolved;
                        lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Blue;
                        lstItem.SubItems[nArchToolTipIndex].Text = "Resolved";
                    }
                }

                // This overlaps the test above and can be overwritten further down. Example:
                // evaluation CONFLICT with validation RESOLVED first gets Resolved here. The
                // evaluation conflict test two blocks later then writes Conflict, and that is what
                // the row finally shows.
                if (strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//V	Conflict Resolved
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nStatusColIndex].Text = strResolved;
                    lstItem.SubItems[nStatusColIndex].ForeColor = Color.Blue;
                    lstItem.SubItems[nToolTipIndex].Text = "Resolved";
                }

                // Archive RESOLVED sets the archive cell for any file format.
                if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) =="RESOLVED")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Text = strResolved;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Blue;
                    lstItem.SubItems[nArchToolTipIndex].Text = "Resolved";
                }

                // Conflict or failure on evaluation or validation writes underlined red Conflict
                // with key "Conflict", the state the double-click handler opens for resolution.
                if (strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//C	Conflict
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nStatusColIndex].Text = strConflict;
                    lstItem.SubItems[nStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nToolTipIndex].Text = "Conflict";
                }

                // Same rule for the archive side, written to the archive cell and its key.
                if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//C	Conflict
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nArchStatusColIndex].Text = strConflict;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nArchToolTipIndex].Text = "Conflict";
                }

                // The && binds tighter than ||: this is (validation CONFLICT and archive empty) or
                // validation FAILURE.
                if ((strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="" || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))//C	Conflict
                {
                    // width3 and maxwidth are set here but never read.
                    int width3=16;
                    int maxwidth=10;
                    if(strFileType =="DC")
                    {
                        width3 = 16; 
                        maxwidth=10;
                    }
                    else if(strFileType =="VU")
                    {
                        width3 = 15;
                        maxwidth=9;
                    }
                    
                    // A format "B" file with no site code is treated as an archive conflict.
                    if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B" && 
                        dsFileList.Tables[0].Rows[nIndex]["KF_SITE_CODE"]==System.DBNull.Value)
                    {
                        lstItem.UseItemStyleForSubItems= false;
                        lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
                        lstItem.SubItems[nArchStatusColIndex].Text = strConflict;
                        lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                        lstItem.SubItems[nArchToolTipIndex].Text = "Conflict";
                    }
                    else if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B" && (dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "E" || dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) =="N"))
                    {
                        // Format "B" with process flag "E" or "N" and a site code shows Ready for
                        // archive with key "New", which the import handler accepts.
                        lstItem.UseItemStyleForSubItems= false;
                        lstItem.SubItems[nArchStatusColIndex].Text = strReadyForArch;
                        lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Green;
                        lstItem.SubItems[nArchToolTipIndex].Text = "New";
                    }
                    else if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                    {
                        // With && above ||, this matches archive CONFLICT, archive FAILURE, or
                        // validation FAILURE with an empty archive. Example: validation CONFLICT
                        // with an empty archive matches none of these and falls to In Process.
                        // Validation FAILURE with an empty archive shows Conflict.
                        if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) =="FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="")
                        {
                            lstItem.UseItemStyleForSubItems= false;
                            lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
                            lstItem.SubItems[nArchStatusColIndex].Text = strConflict;
                            lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                            lstItem.SubItems[nArchToolTipIndex].Text = "Conflict";
                        }
                        else
                        {
                            lstItem.UseItemStyleForSubItems= false;
                            lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                            lstItem.SubItems[nArchStatusColIndex].Text = strInProcess;
                            lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Black;
                            lstItem.SubItems[nArchToolTipIndex].Text = "In Process";
                        }
                    }
                } 

                // Evaluation or validation IN PROCESS replaces any earlier evaluation text with
                // black In Process.
                if (strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture))// "I""		Evaluation - In Process
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nStatusColIndex].Text = strInProcess;
                    lstItem.SubItems[nStatusColIndex].ForeColor = Color.Black;
                    lstItem.SubItems[nToolTipIndex].Text = "In Process";
                }

                // The && binds tighter than ||: the archive status IN PROCESS matches for any
                // format, but validation IN PROCESS matches only for format "B".
                if(strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || 
                    strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && 
                    dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Text = strInProcess;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Black;
                    lstItem.SubItems[nArchToolTipIndex].Text = "In Process";
                }

                // Validation SUCCESS with no evaluation yet: process flag "A" or "N" gives Ready
                // for evaluation with key "New", and any other flag gives In Process.
                if (strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==string.Empty)//N "New""		Ready for Evaluation
                {
                    if(dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "A".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) =="N".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        lstItem.UseItemStyleForSubItems= false;
                        lstItem.SubItems[nStatusColIndex].Text = strReadyForEval;
                        lstItem.SubItems[nStatusColIndex].ForeColor = Color.Green;
                        lstItem.SubItems[nToolTipIndex].Text = "New";
                    }
                    else
                    {
                        lstItem.UseItemStyleForSubItems= false;
                        lstItem.SubItems[nStatusColIndex].Text = strInProcess;
                        lstItem.SubItems[nStatusColIndex].ForeColor = Color.Black;
                        lstItem.SubItems[nToolTipIndex].Text = "In Process";
                    }
                }

                // Example for a DC format "B" row with parse SUCCESS, validation SUCCESS, empty
                // evaluation and archive, and process flag "N". The block above gives Ready for
                // evaluation, and this block gives Ready for archive, both with key "New". Both
                // sides can then be imported.
                if ((strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==string.Empty)//N "New""		Ready for Archieve
                {
                    if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B" && (dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "E" || dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "N"))
                    {
                        lstItem.UseItemStyleForSubItems= false;
                        lstItem.SubItems[nArchStatusColIndex].Text = strReadyForArch;
                        lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Green;
                        lstItem.SubItems[nArchToolTipIndex].Text = "New";
                    }
                    else if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "E" && (dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "E" || dsFileList.Tables[0].Rows[nIndex]["KF_PROCESS_FLAG"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "N"))
                    {
                        lstItem.UseItemStyleForSubItems= false;
                        // Format "E" files are not archived, so the archive cell is blanked and
                        // the hidden key is set to "Success" to keep the row out of the import and
                        // conflict paths.
                        lstItem.SubItems[nArchStatusColIndex].Text = "";
                        lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Black;
                        lstItem.SubItems[nArchToolTipIndex].Text = "Success";
                    }
                    else
                    {
                        // Format "B" with any other process flag shows In Process. Other formats
                        // leave the archive cell as an earlier block set it.
                        if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                        {
                            lstItem.UseItemStyleForSubItems= false;
                            lstItem.SubItems[nArchStatusColIndex].Text = strInProcess;
                            lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Black;
                            lstItem.SubItems[nArchToolTipIndex].Text = "In Process";
                        }
                    }
                }

                // Validation not yet set after a successful parse: the evaluation cell shows In
                // Process.
                if (strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == string.Empty)//I""		Evaluation - In Process
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nStatusColIndex].Text = strInProcess;
                    lstItem.SubItems[nStatusColIndex].ForeColor = Color.Black;
                    lstItem.SubItems[nToolTipIndex].Text = "In Process";

                    if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                    {
                        // For format "B", an archive status other than SUCCESS or DUPLICATE shows
                        // Conflict for CONFLICT or FAILURE, and In Process otherwise.
                        if(strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture)!="DUPLICATE")
                        {
                            if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAILURE".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                            {
                                lstItem.UseItemStyleForSubItems= false;
                                lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
                                lstItem.SubItems[nArchStatusColIndex].Text = strConflict;
                                lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                                lstItem.SubItems[nArchToolTipIndex].Text = "Conflict";
                            }
                            else
                            {
                                lstItem.UseItemStyleForSubItems= false;
                                lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                                lstItem.SubItems[nArchStatusColIndex].Text = strInProcess;
                                lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Black;
                                lstItem.SubItems[nArchToolTipIndex].Text = "In Process";
                            }
                            
                        }
                        else if(strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) =="DUPLICATE")
                        {
                            lstItem.UseItemStyleForSubItems= false;
                            lstItem.SubItems[nArchStatusColIndex].Text = strDuplicate;
                            lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                            // A duplicate is shown in red but its hidden key is "Success", so
                            // clicking it does not open conflict resolution.
                            lstItem.SubItems[nArchToolTipIndex].Text = "Success";
                        }
                    }
                }
            }

                // This check sits outside the parse-success block, so a duplicate archive is shown
                // whatever the parse status.
                if ((strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SUCCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED".ToUpper(System.Globalization.CultureInfo.InvariantCulture)) && strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="DUPLICATE")
            {
                lstItem.UseItemStyleForSubItems= false;
                lstItem.SubItems[nArchStatusColIndex].Text = strDuplicate;
                lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                lstItem.SubItems[nArchToolTipIndex].Text = "Success";
            }

            // KF_ARCHIVE_DELETED: "E" marks the evaluation side as deleted and "A" the archive
            // side. The list loaders never pass rows marked "B" to this method.
            if (dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() == "E")
            {
                lstItem.UseItemStyleForSubItems= false;
                // Deleted evaluation side: red Deleted text with key "Success". The row is then
                // neither imported nor opened for conflicts through this column.
                lstItem.SubItems[nStatusColIndex].Text = strDeleted; ;
                lstItem.SubItems[nStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                lstItem.SubItems[nStatusColIndex].ForeColor = Color.Red;
                lstItem.SubItems[nToolTipIndex].Text = "Success";
            }
            
            // A deleted archive side is shown only for format "B"; other formats keep whatever
            // archive text was set above.
            if (dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() == "A")
            {
                if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nArchStatusColIndex].Text = strDeleted;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nArchToolTipIndex].Text = "Success";
                }
            }
            // Error states run last so they win over any status set above, except on a side
            // already marked deleted.
            if (strValidation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ERROR".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strParse.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ERROR".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                // An ERROR on validation or parse marks the archive cell for format "B" and the
                // evaluation cell, each unless that side is marked deleted. The key "Unknown
                // Error" keeps the row out of import.
                if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B" && dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "A" && dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nArchStatusColIndex].Text = strError;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nArchToolTipIndex].Text = "Unknown Error";
                }

                if(dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "E" && dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nStatusColIndex].Text = strError ;
                    lstItem.SubItems[nStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nToolTipIndex].Text = "Unknown Error";
                }
            }

            // Archive ERROR affects only the archive cell, and only for format "B".
            if (strArchive.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ERROR")
            {
                if (dsFileList.Tables[0].Rows[nIndex]["KF_FILE_FORMAT"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "B" && dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "A" && dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nArchStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nArchStatusColIndex].Text = strError;
                    lstItem.SubItems[nArchStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nArchToolTipIndex].Text = "Unknown Error";
                }
            }
            // Evaluation ERROR; the if with braces that follows is this if's whole body.
            if (strEvaluation.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ERROR".ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                if(dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "E" && dsFileList.Tables[0].Rows[nIndex]["KF_ARCHIVE_DELETED"].ToString() != "B")
                {
                    lstItem.UseItemStyleForSubItems= false;
                    lstItem.SubItems[nStatusColIndex].Text = strError ;
                    lstItem.SubItems[nStatusColIndex].Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lstItem.SubItems[nStatusColIndex].ForeColor = Color.Red;
                    lstItem.SubItems[nToolTipIndex].Text = "Unknown Error";
                }

            #endregion
        }

        private void cmdDCFileDisplay_Clicked(object sender, EventArgs e)
		{
			// Forces Individual mode and loads with default widths, so switching to a type drops
			// any column widths the user had set.
			m_rdbIndividual.Checked = true;
			m_strCurrentFileType = "DC";
			LoadFileList(m_strCurrentFileType);
		}

		private void cmdVUFileDisplay_Clicked(object sender, EventArgs e)
		{
			m_rdbIndividual.Checked = true;
			m_strCurrentFileType = "VU";
			LoadFileList(m_strCurrentFileType);
		}

		private void cmdSVFileDisplay_Clicked(object sender, EventArgs e)
		{
			m_rdbIndividual.Checked = true;
			// SV counterpart of the two handlers above. ShowConficts does not call it; it is
			// reached only from the SV button.
			m_strCurrentFileType = "SV";
			LoadFileList(m_strCurrentFileType);
		}
		
		/// <summary>
		/// Refreshes the summary, and the file list if one is shown. It keeps column widths when
		/// columns exist. If no file type was ever chosen, m_strCurrentFileType is null and the
		/// reload throws inside its catch.
		/// </summary>
		private void m_cmdRefresh_Click(object sender, EventArgs e)
		{
			// Summary first: LoadList disables Import and Delete, and the list reload below
			// enables them again.
			LoadList();
            if( m_grpFileList.Visible == true || m_lvwFileList.Visible==true)
			{
                // Existing columns mean a list was already built for m_strCurrentFileType, so the
                // user's widths are kept. With no columns, the default layout is built.
                if (this.m_lvwFileList.Columns.Count>0)
                    LoadFileList_Columns(m_strCurrentFileType);
                else
				    LoadFileList(m_strCurrentFileType);

                m_lvwFileList.Visible=true;
			}
            // Service status is refreshed last. After construction, this is the only place it is
            // updated.
            SetServiceStatus();
		}

		/// <summary>
		/// Changing site hides the file list, so stale rows from the previous site cannot be
		/// imported or deleted.
		/// </summary>
		private void m_cboSiteList_SelectedIndexChanged(object sender, EventArgs e)
		{
			
			m_lvwFileList.Visible=false;
			m_grpFileList.Visible=false;
            // Reloads the summary for the new site. Import and Delete stay disabled until a file
            // type is chosen again.
            LoadList();
		}
		
    
		#region Multiverification

        #region MouseEvents
		/// <summary>
		/// Double-click: opens conflict resolution when the clicked status cell's hidden key is
		/// "Conflict" or "Parse Failed", and reloads the list when that dialog is cancelled.
		/// Depends on li, X and subItemSelected set by MouseDown.
		/// </summary>
		private void m_lvwFileList_Click(object sender, EventArgs e)
        {
            try
            {
                // The form's DialogResult holds the result of the conflict dialog shown below. It
                // is set to Yes first so that a Cancel from an earlier dialog does not carry over.
                DialogResult=DialogResult.Yes;
             
                Globals.GetInstance().CheckPopOpen=false;

                int m_intFileId=0;
                DateTime m_dtResolvedActivity;
                string m_strValidationStatus="";
               
                // Example with column widths 50, 65 and 70: x = 100 gives 50 < 100 < 115, so
                // column 1 is selected.
                int xPos = this.X;
                int xWedth = 0;
                int sum = 0;
                // Maps the pointer x to a column by adding up column widths. An x exactly on a
                // border matches no column and keeps the previous selection.
                for (int i = 0; i < this.m_lvwFileList.Columns.Count; i++)
                {
                    xWedth = sum;
                    sum += this.m_lvwFileList.Columns[i].Width;
                    if (xPos > xWedth && xPos < sum)
                    {
                        this.subItemSelected = i;
                        break;
                    }
                }

                // li comes from MouseDown. If that press was not on a row, li is null, this line
                // throws, and the catch only logs.
                this.subItemText = li.SubItems[this.subItemSelected].Text;
                this.colName = this.m_lvwFileList.Columns[this.subItemSelected].Text;

                // For DC the status columns are 8 and 9. Clicking one also sets Globals
                // ImportWizardType to "E" or "A" for code outside this class; clicking another
                // column leaves the previous value there.
                if (m_strCurrentFileType == "DC")
                {
                    if(subItemSelected == 8)
                    {
                        this.colName=ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture);
                        Globals.GetInstance().ImportWizardType="E";
                    }
                    else if(subItemSelected == 9)
                    {
                        this.colName=ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture);
                        Globals.GetInstance().ImportWizardType="A";
                    }
                    this.subItemText = li.SubItems[this.subItemSelected].Text;
                }
                else if (m_strCurrentFileType == "VU")
                {
                    // For VU the status columns are 7 and 8, with the same ImportWizardType
                    // values.
                    if(subItemSelected == 7)
                    {
                        this.colName=ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture);
                        Globals.GetInstance().ImportWizardType="E";
                    }
                    else if(subItemSelected == 8)
                    {
                        this.colName=ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture);
                        Globals.GetInstance().ImportWizardType="A";
                    }
                    this.subItemText = li.SubItems[this.subItemSelected].Text;
                }
                // SelectedItems[0] throws when nothing is selected; the catch only logs it.
                int intCurrselectedIndex = m_lvwFileList.SelectedItems[0].Index;
                // m_intCheckClick is never changed from -1, so this return never happens.
                if (intCurrselectedIndex == m_intCheckClick)
                    return;
                
                if (m_strCurrentFileType == "DC")
                {
                    // The clicked header decides the hidden key: evaluation reads 13 and archive
                    // reads 14. Any other column leaves m_strValidationStatus empty, so the else
                    // branch below unchecks the row and returns.
                    if (this.colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        m_strValidationStatus= m_lvwFileList.Items[intCurrselectedIndex].SubItems[13].Text;
                    }
                    else if(this.colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))    
                    {
                        m_strValidationStatus= m_lvwFileList.Items[intCurrselectedIndex].SubItems[14].Text;
                    }
                    // Subitem 4 is the original file name. The id at 10 and update date at 11 are
                    // converted before the status test, so a bad value throws even for rows that
                    // would open no dialog.
                    String strFileSummaryFileName = m_lvwFileList.Items[intCurrselectedIndex].SubItems[4].Text;
                    // A download id or update date that cannot be converted throws before the
                    // dialog opens.
                    m_intFileId = System.Convert.ToInt32(m_lvwFileList.Items[intCurrselectedIndex].SubItems[10].Text);
                    m_dtResolvedActivity = System.Convert.ToDateTime(m_lvwFileList.Items[intCurrselectedIndex].SubItems[11].Text);
                    if (m_strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || m_strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED")
                    {
                        // The row is unchecked before the conflict dialog opens.
                        m_lvwFileList.Items[intCurrselectedIndex].Checked = false;
                        UIConflictList objConflictResolutionList = new UIConflictList(m_intFileId, strFileSummaryFileName, m_strCurrentFileType, System.Convert.ToInt32(m_strCode), m_dtResolvedActivity);
                        // Only Cancel reloads the list, keeping column widths; any other result
                        // leaves the list as it is.
                        DialogResult=objConflictResolutionList.ShowDialog();
                        if(DialogResult==DialogResult.Cancel)
                        {
                            colName=null;
                            subItemText=null;
                            LoadFileList_Columns("DC");
                        }
                    }
                    else
                    {
                        m_lvwFileList.Items[intCurrselectedIndex].Checked = false;
                        colName=null;
                        subItemText=null;
                        return;
                    }
                }
                else if (m_strCurrentFileType == "VU")
                {

                    if (this.colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==ResourceHandler.GetValue("ImportWizardCommon.EvalStatus",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        // VU keys: 12 for evaluation and 13 for archive.
                        m_strValidationStatus= m_lvwFileList.Items[intCurrselectedIndex].SubItems[12].Text;
                    }
                    else if(this.colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==ResourceHandler.GetValue("ImportWizardCommon.ArchStatus",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))    
                    {
                        m_strValidationStatus= m_lvwFileList.Items[intCurrselectedIndex].SubItems[13].Text;
                    }
                    
                    if (m_strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || m_strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED")
                    {
                        // VU reads file name 2, id 9 and update date 10, and only when a dialog is
                        // about to open.
                        String strFileSummaryFileName = m_lvwFileList.Items[intCurrselectedIndex].SubItems[2].Text;

                        m_intFileId = System.Convert.ToInt32(m_lvwFileList.Items[intCurrselectedIndex].SubItems[9].Text);
                        m_dtResolvedActivity = System.Convert.ToDateTime(m_lvwFileList.Items[intCurrselectedIndex].SubItems[10].Text);
                        m_lvwFileList.Items[intCurrselectedIndex].Checked = false;
                        UIConflictList objConflictResolutionList = new UIConflictList(m_intFileId, strFileSummaryFileName, m_strCurrentFileType, System.Convert.ToInt32(m_strCode), m_dtResolvedActivity);
                        DialogResult=objConflictResolutionList.ShowDialog();
                        if(DialogResult==DialogResult.Cancel)
                        {
                            colName=null;
                            subItemText=null;
                            LoadFileList_Columns("VU");
                        }
                    }
                    else
                    {
                        m_lvwFileList.Items[intCurrselectedIndex].Checked = false;
                        colName=null;
                        subItemText=null;
                        return;
                    }
                }
                else if (m_strCurrentFileType == "SV")
                {
                    // SV has one key at 8 and no column test. A double-click anywhere on a
                    // conflict or parse-failed SV row opens resolution, and the row is not
                    // unchecked first.
                    m_strValidationStatus = m_lvwFileList.Items[intCurrselectedIndex].SubItems[8].Text;
                    if (m_strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "CONFLICT" || m_strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "PARSE FAILED")
                    {
                        
                        String strFileSummaryFileName = m_lvwFileList.Items[intCurrselectedIndex].SubItems[2].Text;
                        // SV id at 5 and update date at 6.
                        m_intFileId = System.Convert.ToInt32(m_lvwFileList.Items[intCurrselectedIndex].SubItems[5].Text);
                        m_dtResolvedActivity = System.Convert.ToDateTime(m_lvwFileList.Items[intCurrselectedIndex].SubItems[6].Text);
                        UIConflictList objConflictResolutionList = new UIConflictList(m_intFileId, strFileSummaryFileName, m_strCurrentFileType, System.Convert.ToInt32(m_strCode), m_dtResolvedActivity);
                        DialogResult=objConflictResolutionList.ShowDialog();
                        if(DialogResult==DialogResult.Cancel)
                        {
                            colName=null;
                            subItemText=null;
                            LoadFileList_Columns("SV");
                        }
                    }
                    else
                    {
                        m_lvwFileList.Items[intCurrselectedIndex].Checked = false;
                        colName=null;
                        subItemText=null;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "m_lvwEvalFileList_Click", "CommonImportWizard");
            }
        }

        /// <summary>
        /// Records the clicked row and pointer position for the double-click handler. This column
        /// scan starts sum at column 0's width and adds column i after the test, so its boundaries
        /// differ from the other handlers; a click on no row leaves li null, and the exception is
        /// swallowed.
        /// </summary>
        private void m_lvwFileList_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                li = m_lvwFileList.GetItemAt(e.X, e.Y);
                X = e.X; Y = e.Y;
                int xPos = X;
                int xWedth = 0;
                // Example with column widths 50 and 65: x = 30 selects 0, and x = 70 selects 1,
                // because the window for i = 1 is 50 to 100. x = 105 selects 2 here, while the
                // double-click scan gives 1 for the same x.
                int sum = m_lvwFileList.Columns[0].Width;
                for (int i = 0; i < m_lvwFileList.Columns.Count; i++)
                {
                    if (xPos > xWedth && xPos < sum)
                    {
                        this.subItemSelected = i;
                        break;
                    }
                    xWedth = sum;
                    sum += this.m_lvwFileList.Columns[i].Width;
                }
				
                // Fills subItemText and colName for the double-click handler. A null li throws
                // here and the empty catch discards it.
                this.subItemText = li.SubItems[this.subItemSelected].Text;
                this.colName	=	this.m_lvwFileList.Columns[this.subItemSelected].Text;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the hover tooltip on a row. Over a status or icon cell of a file still pending, it
        /// shows days left to act, clamped to 0 once retention has passed; otherwise it shows the
        /// cell text.
        /// </summary>
        private void m_lvwFileList_MouseMove(object sender, MouseEventArgs e)
        {
            String strCurFileLastDate = "";
            String strDaysLeft = "";
            int nLVIndex=0;
            
            try
            {
                strCurFileLastDate =  "";
                strDaysLeft =  "";
                nLVIndex=0;
                // An empty list has nothing to show.
                if (this.m_lvwFileList.Items.Count == 0)
                    return;
                // GetItemAt returns null when the pointer is below the last row; the exception is
                // used to clear the tooltip.
                try
                {
                    nLVIndex = m_lvwFileList.GetItemAt(e.X, e.Y).Index;
                }
                catch (Exception)
                {
                    tlpListViewItemText.SetToolTip(this.m_lvwFileList, "");
                    return;
                }

                int xPos = e.X;
                int xWedth = 0;
                int sum = 0;
                // Same scan as the double-click handler: columns of width 50 and 65 put x = 100 in
                // column 1.
                for (int i = 0; i < m_lvwFileList.Columns.Count; i++)
                {
                    xWedth = sum;
                    sum += m_lvwFileList.Columns[i].Width;
                    if (xPos > xWedth && xPos < sum)
                    {
                        this.subItemSelected = i;
                        break;
                    }
                }
                // The default tooltip is the text of the cell under the pointer. The days-left
                // text below replaces it for status and icon cells of pending rows.
                String strToolTiptext = m_lvwFileList.Items[nLVIndex].SubItems[subItemSelected].Text;
               
                if (m_strCurrentFileType == "DC")
                {
                    // DC status cells are 8 and 9, and column 0, the icon, counts as well.
                    if(subItemSelected == 8 || subItemSelected == 9 || subItemSelected == 0)
                    {
                        // && binds tighter than ||: the row counts as pending if either status
                        // cell is non-empty and not one of the final states.
                        if (m_lvwFileList.Items[nLVIndex].SubItems[8].Text != ""  && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture)
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            || m_lvwFileList.Items[nLVIndex].SubItems[9].Text != "" && m_lvwFileList.Items[nLVIndex].SubItems[9].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[9].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[9].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[9].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[9].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            // Subitem 15 is the hidden IFS date in the DC layout (14 for VU, 9 for
                            // SV).
                            DateTime dtIFSDate = Convert.ToDateTime(m_lvwFileList.Items[nLVIndex].SubItems[15].Text);
                            strCurFileLastDate = CommonFunctions.DateToString(dtIFSDate);
                            // Whole days between today and the IFS date, both as midnight values.
                            // Example: DC retention 28 with an IFS date 30 days ago gives 28 > 30
                            // false, so the tooltip shows 0; an IFS date 10 days ago shows 18.
                            TimeSpan dtperiod = Convert.ToDateTime(DateTime.Now.ToShortDateString())
                                                - Convert.ToDateTime(strCurFileLastDate);				
                        
                            if(m_intIFSRetPerDC>dtperiod.Days)
                            {
                                strDaysLeft=Convert.ToString(m_intIFSRetPerDC-dtperiod.Days);
                                strToolTiptext=m_strDaysLeftToActTooltip+strDaysLeft;
                            }
                            else if(!(m_intIFSRetPerDC>dtperiod.Days))
                            {
                                strDaysLeft="0";
                                strToolTiptext=m_strDaysLeftToActTooltip+strDaysLeft;
                            }
                        }
                    }
                }
                // VU uses status cells 7 and 8 and the IFS date in hidden subitem 14.
                if (m_strCurrentFileType == "VU")
                {
                    if (subItemSelected == 8 || subItemSelected == 7 || subItemSelected == 0)
                    {
                        if (m_lvwFileList.Items[nLVIndex].SubItems[7].Text != "" && m_lvwFileList.Items[nLVIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture)
                            && m_lvwFileList.Items[nLVIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[7].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            || m_lvwFileList.Items[nLVIndex].SubItems[8].Text != "" && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[8].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            DateTime dtIFSDate = Convert.ToDateTime(m_lvwFileList.Items[nLVIndex].SubItems[14].Text);
                            strCurFileLastDate = CommonFunctions.DateToString(dtIFSDate);
                            TimeSpan dtperiod = Convert.ToDateTime(DateTime.Now.ToShortDateString())
                                                - Convert.ToDateTime(strCurFileLastDate);				
                        
                            if(m_intIFSRetPerVU>dtperiod.Days)
                            {
                                strDaysLeft=Convert.ToString(m_intIFSRetPerVU-dtperiod.Days);
                                strToolTiptext=m_strDaysLeftToActTooltip+strDaysLeft;
                            }
                            else if(!(m_intIFSRetPerVU>dtperiod.Days))
                            {
                                strDaysLeft="0";
                                strToolTiptext=m_strDaysLeftToActTooltip+strDaysLeft;
                            }
                        }
                    }
                }
                // SV has one status cell at 4 and the IFS date in hidden subitem 9.
                if (m_strCurrentFileType == "SV")
                {
                    if (subItemSelected == 4 || subItemSelected == 0)
                    {
                        if (m_lvwFileList.Items[nLVIndex].SubItems[4].Text != "" && m_lvwFileList.Items[nLVIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strSuccess.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strParseFail.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDeleted.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strDuplicate.ToUpper(System.Globalization.CultureInfo.InvariantCulture) 
                            && m_lvwFileList.Items[nLVIndex].SubItems[4].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != strError.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            DateTime dtIFSDate = Convert.ToDateTime(m_lvwFileList.Items[nLVIndex].SubItems[9].Text);
                            strCurFileLastDate = CommonFunctions.DateToString(dtIFSDate);
                            TimeSpan dtperiod = Convert.ToDateTime(DateTime.Now.ToShortDateString())
                                                - Convert.ToDateTime(strCurFileLastDate);				
                        
                            if(m_intIFSRetPerSV>dtperiod.Days)
                            {
                                strDaysLeft=Convert.ToString(m_intIFSRetPerSV-dtperiod.Days);
                                strToolTiptext=m_strDaysLeftToActTooltip+strDaysLeft;
                            }
                             else if(!(m_intIFSRetPerSV>dtperiod.Days))
                            {
                                strDaysLeft="0";
                                strToolTiptext=m_strDaysLeftToActTooltip+strDaysLeft;
                            }
                        }
                    }
                }
                this.m_lvwFileList.ShowItemToolTips = true;			
                // The tooltip belongs to the whole row, so moving across cells of one row keeps
                // updating that item's ToolTipText. GetItemAt is called again here.
                m_lvwFileList.GetItemAt(e.X, e.Y).ToolTipText=strToolTiptext;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "m_lvwFileList_MouseMove", "ImportWizardCommon");
            }
        }
        
        #endregion

        
        /// <summary>
        /// Sorts by the text of one subitem. The download-date and activity columns (VU 3, DC 5–7,
        /// SV 3) are compared as dates; if date parsing throws, the result stays -1.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            /// <summary>
            /// Column to compare, sort direction, and file type. The type decides which columns are
            /// compared as dates.
            /// </summary>
            private int col;
            private SortOrder order;
            private string FileType="";

            /// <summary>
            /// Default comparer: column 0 ascending with no file type, so every comparison is a
            /// plain string compare.
            /// </summary>
            public ListViewItemComparer()
            {
                col = 0;
                order = SortOrder.Ascending;
            }

            public ListViewItemComparer(int column, SortOrder order, string strFileType)
            {
                col = column;
                this.order = order;
                FileType=strFileType;
            }
            public int Compare(object x, object y)
            {
                int returnVal = -1;
                // Date columns are VU 3, SV 3 and DC 5 to 7; every other column uses
                // String.Compare.
                if(!(col == 3 && FileType=="VU") && !(col == 5 && FileType=="DC") &&  !(col == 6 && FileType=="DC") && !(col == 7 && FileType=="DC") && !(col == 3 && FileType=="SV"))
                {
                    // String.Compare uses the current culture on the cell text. Numbers therefore
                    // compare as text, so "10" sorts before "9".
                    returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text);
                }
                else
                {
                    try
                    {
                        // Dates go through StringToDateTimeSort and then StringToDate_LongSort
                        // before DateTime.Compare. Text these cannot convert throws, and returnVal
                        // stays -1.
                        string strDate1 = Siemens.QUARIREX.Fleet.DORLEVAN.Common.CommonFunctions.StringToDateTimeSort(((ListViewItem)x).SubItems[col].Text.ToString());
                        string strDate2 = Siemens.QUARIREX.Fleet.DORLEVAN.Common.CommonFunctions.StringToDateTimeSort(((ListViewItem)y).SubItems[col].Text.ToString());
                        returnVal = DateTime.Compare(Siemens.QUARIREX.Fleet.DORLEVAN.Common.CommonFunctions.StringToDate_LongSort(strDate1),Siemens.QUARIREX.Fleet.DORLEVAN.Common.CommonFunctions.StringToDate_LongSort(strDate2));
                    }
                    catch (Exception)
                    {
                    }
                }
                // Descending reverses the sign, so the -1 kept after a failed date parse becomes
                // 1.
                if (order == SortOrder.Descending) returnVal *= -1;         

                return returnVal;
            }
        }
         
        private void m_lvwFileList_ColumnClicked(Object sender, ColumnClickEventArgs e)
        {
            // A new column starts ascending, and a second click on the same column toggles the
            // direction.
            if (e.Column != sortColumn)
            {
                sortColumn = e.Column;
                m_lvwFileList.Sorting = SortOrder.Ascending;
            }
            else
            {

                if (m_lvwFileList.Sorting == SortOrder.Ascending)
                    m_lvwFileList.Sorting = SortOrder.Descending;
                else
                    m_lvwFileList.Sorting = SortOrder.Ascending;
            }

            // Sort() runs before the new comparer is assigned, so this sort uses the previous
            // column's comparer.
            m_lvwFileList.Sort();
            // The comparer takes the column, direction and file type at the time of the click.
            m_lvwFileList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_lvwFileList.Sorting,this.m_strCurrentFileType);
        }

        /// <summary>
        /// Breaks text into lines of about m_maxWidth characters at spaces. Example: with width 15,
        /// "aaaa bbbbbbbbbbbb" breaks before the second word because 4+12 &gt; 15. Words are never
        /// split.
        /// </summary>
        private string WrapWords(String actualText)
        {
            String originalText = actualText;
            // Splits on single spaces only. Two spaces in a row give an empty word, which adds one
            // more space to the result.
            String[] words = originalText.Split(new char[]{' '});

            String formattedText = String.Empty;
            // Counts lines; the length limit grows by m_maxWidth for each line already started.
            int textLenght = 1;
            int currentLenght;


            foreach (String word in words)
            {
                currentLenght = formattedText.Length + word.Length;
                // formattedText.Length includes the leading space and earlier line breaks, so the
                // limit applies to the whole text so far, not to the current line. Example: "ab
                // cd" gives " ab", then " ab cd", trimmed to "ab cd".
                if (currentLenght > (m_maxWidth * textLenght))
                {
                    formattedText += "\n" + word;
                    textLenght++;
                }
                else
                {
                    formattedText +=  ' ' + word;
                }
            }
            // Trim removes the space added before the first word.
            return formattedText.Trim();
        } 
		#endregion
		
		#region Delete Importwizard FIle
        /// <summary>
        /// Deletes the checked files. First, if any checked file is in process and the service
        /// status is 1, it refuses the whole delete. Parse-failed files are deleted without a
        /// prompt. Other DC/VU files need a process choice, asked once and kept in ProcessSelected
        /// for the rest of the batch.
        /// </summary>
        private void m_cmdDeleteFile_Click(object sender, EventArgs e)
        {
            string m_strFileName = "";
            string strValidStatus = "";
            int retFileDelete = -1;
            int m_intFileId = 0;
            string strParseStatus="";
            DateTime m_dtResolvedActivity= DateTime.Now;
            BOImportWizard objBOImportWizard = new BOImportWizard();
            // ProcessSelected is cleared at the start so that the first DC or VU file needing a
            // process opens the selection dialog.
            Globals.GetInstance().ProcessSelected="";
            try
            {
                if (this.m_lvwFileList.CheckedItems.Count > 0)
                {
                    System.Windows.Forms.ListView.CheckedListViewItemCollection checkItems = this.m_lvwFileList.CheckedItems;

                    // The first pass only checks. If any checked file has an In Process key while
                    // the service status is 1, nothing is deleted.
                    foreach (ListViewItem item in checkItems)
                    {
                        if (m_strCurrentFileType == "DC")
                        {
                            // For DC and VU these two locals hold the evaluation and archive keys
                            // (13 and 14, or 12 and 13). For SV they hold only the single key at
                            // 8.
                            strParseStatus = item.SubItems[13].Text;
                            strValidStatus= item.SubItems[14].Text;
                        }
                        else if (m_strCurrentFileType == "VU")
                        {
                            strParseStatus = item.SubItems[12].Text;
                            strValidStatus= item.SubItems[13].Text;
                        }
                        else if (m_strCurrentFileType == "SV")
                        {
                            strParseStatus = item.SubItems[8].Text;
                            strValidStatus="";
                        }
                        if (strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS".ToUpper(System.Globalization.CultureInfo.InvariantCulture) || strValidStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IN PROCESS")
                        {
                            BOImportWizard objServiceStatus=new BOImportWizard();
                            // The service status is queried once for each in-process file. With
                            // any status other than 1, the delete goes ahead.
                            int intServiceStatus = objServiceStatus.GetTISServiceStatus();
                            if(intServiceStatus==1)
                            {
                                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.InprocessFileDeleteMsg", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                    return;
                            }
                        }
                    }
                    // The second pass deletes file by file. Cancelling the dialog stops here, and
                    // files already deleted stay deleted.
                    foreach (ListViewItem item in checkItems)
                    {
                        if (m_strCurrentFileType == "DC")
                        {
                            m_intFileId        = System.Convert.ToInt32(item.SubItems[10].Text);
                            // The file name passed is subitem 12, the file format in the DC layout
                            // (11 for VU, 7 for SV).
                            m_strFileName = System.Convert.ToString(item.SubItems[12].Text);
                            // The update date must convert with Convert.ToDateTime, or the catch
                            // reports a delete error for the rest of the batch.
                            m_dtResolvedActivity = System.Convert.ToDateTime(item.SubItems[11].Text);
                            strParseStatus = item.SubItems[13].Text;
                            strValidStatus= item.SubItems[14].Text;

                        }
                        else if (m_strCurrentFileType == "VU")
                        {
                            m_intFileId= System.Convert.ToInt32(item.SubItems[9].Text);
                            m_strFileName	= System.Convert.ToString(item.SubItems[11].Text);
                            m_dtResolvedActivity	= System.Convert.ToDateTime(item.SubItems[10].Text);
                            strParseStatus = item.SubItems[12].Text;
                            strValidStatus= item.SubItems[13].Text;
                        }
                        else if (m_strCurrentFileType == "SV")
                        {
                            m_intFileId	= System.Convert.ToInt32(item.SubItems[5].Text);
                            m_dtResolvedActivity	= System.Convert.ToDateTime(item.SubItems[6].Text);
                            strParseStatus = item.SubItems[8].Text;
                            strValidStatus="";
                            m_strFileName	= System.Convert.ToString(item.SubItems[7].Text);
                        }
                        // Parse-failed files are deleted with ProcessSelected set to "B" for that
                        // call and then restored, so a process chosen for the other files is kept.
                        if(strParseStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="PARSE FAILED" || strValidStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="PARSE FAILED")
                        {
                           string strPrevProcessSelected = Globals.GetInstance().ProcessSelected;
                           Globals.GetInstance().ProcessSelected="B";
                           retFileDelete = objBOImportWizard.DeleteDownloadFile(m_intFileId,m_strCurrentFileType, m_strFileName, m_dtResolvedActivity);
                           Globals.GetInstance().ProcessSelected=strPrevProcessSelected;
                           // Each handled row is unchecked, so a repeated delete does not include
                           // it.
                           item.Checked=false;
                        }
                        else
                        {
                            if(m_strCurrentFileType == "DC" || m_strCurrentFileType == "VU")
                            {
                                // Asks only while ProcessSelected is empty. Later DC or VU files
                                // reuse the stored value, and SV files are not asked.
                                if(Globals.GetInstance().ProcessSelected == "")
                                    DialogResult=new UIImportDeleteProcessSelection("D").ShowDialog();
                                else
                                    DialogResult=DialogResult.OK;
                            }
                            else
                                DialogResult=DialogResult.OK;
                            if (DialogResult == DialogResult.OK)
                            {
                                retFileDelete = objBOImportWizard.DeleteDownloadFile(m_intFileId, m_strCurrentFileType, m_strFileName, m_dtResolvedActivity);
                                item.Checked=false;
                            }
                            else if (DialogResult == DialogResult.Cancel)
                            {
                                // Cancel returns before the reload, so rows already deleted stay
                                // in the list until the next refresh.
                                return;
                            }
                        }
                    }
                    // Only the last delete's return code is reported; earlier failures in the
                    // batch are not shown.
                    if (retFileDelete == 0)
                    {
                        // ProcessSelected is cleared after a successful batch, so the next delete
                        // asks for a process again.
                        Globals.GetInstance().ProcessSelected="";   
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizardCommon.DeleteSuccess", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        // -1 is the starting value, so it means nothing was deleted. Cancel stops
                        // the batch with ProcessSelected left as chosen.
                        if (retFileDelete == -1 || DialogResult == DialogResult.Cancel)
                            return;
                        Globals.GetInstance().ProcessSelected="";
                        MessageBox.Show(ErrorHandler.GetErrorMessage(retFileDelete, Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                    }
                    // Reloads the summary and the file list, keeping the user's column widths.
                    LoadList();
                    LoadFileList_Columns(m_strCurrentFileType);
                }
                else
                {
                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.NoFileToDelete", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "DeleteImportWizardFile", "EvalImportWizard");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizard.FileDeleteError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
		#endregion
		
		#region Checkboxes
		 private void m_rdbNone_Click(object sender, System.EventArgs e)
		{
			// Each row whose state changes raises ItemCheck, which switches the radio to
			// Individual because None is checked. The line after the loop sets None again.
			// Example: three checked rows raise three events, and None ends checked.
			foreach (ListViewItem lstItem in m_lvwFileList.Items)
			{
				lstItem.Checked = false;
			}
			m_rdbNone.Checked = true;
		}

		private void m_rdbAll_Click(object sender, System.EventArgs e)
		{
			// Same pattern for All: each newly checked row moves the radio to Individual, and the
			// line after the loop restores All.
			foreach (ListViewItem lstItem in m_lvwFileList.Items)
			{
				lstItem.Checked = true;
			}
			m_rdbAll.Checked = true;
		}

		private void m_rdbIndividual_Click(object sender, System.EventArgs e)
		{
			// Individual leaves the current checks as they are.
			m_lvwFileList.Enabled = true;
		}

        /// <summary>
        /// Checking a single box switches the radio state back to Individual. Because ItemCheck
        /// also fires from the All/None loops, the All/None handlers set their own radio again
        /// afterwards.
        /// </summary>
        private void m_lvwFileList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // Any check change while All or None is active moves the mode to Individual. ItemCheck
            // runs before the row's new state is applied.
            if (m_rdbAll.Checked || m_rdbNone.Checked)
            {
                m_rdbIndividual.Checked = true;
            } 
        }
		#endregion
		
        #region AutomaticImport/DeleteImportWizard File
        /// <summary>
        /// Queues checked files whose hidden status key is "New" or "Resolved" by updating their
        /// process flag. DC/VU use the process chosen in the dialog; SV always uses "E". Ineligible
        /// files are unchecked. The first result ≤ 0 stops the loop, and files already updated stay
        /// updated.
        /// </summary>
        private void m_cmdImport_Click(object sender, EventArgs e)
        {
        
            try
            {
                // intRet holds the last UpdateFileProcessFlag result, and the messages at the end
                // depend only on it.
                int intRet = 0;
                BOImportWizard objBOImportWizard = new BOImportWizard();
                string strValidationStatus = null;
                string strArchiveStatus = null;
                if (this.m_lvwFileList.CheckedItems.Count > 0)
                {
                    if (m_strCurrentFileType == "DC" || m_strCurrentFileType == "VU")
                    {
                        // DC and VU ask for the process first; Cancel returns with nothing
                        // changed.
                        UIImportDeleteProcessSelection uiImportSelection= new UIImportDeleteProcessSelection("I");
                        DialogResult = uiImportSelection.ShowDialog();
                        if (DialogResult == DialogResult.OK)
                        {

                            System.Windows.Forms.ListView.CheckedListViewItemCollection checkItems = this.m_lvwFileList.CheckedItems;
                            if (m_strCurrentFileType == "DC")
                            {
                                foreach (ListViewItem item in checkItems)
                                {
                                    strValidationStatus = item.SubItems[13].Text;
                                    strArchiveStatus = item.SubItems[14].Text;
                                    // A row is eligible when either key is New or Resolved.
                                    // Example: evaluation key Success with archive key New is
                                    // eligible. Conflict or In Process on both sides is unchecked
                                    // and skipped.
                                    if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED" ||
                                        strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                                    {

                                        int m_intFileId = System.Convert.ToInt32(item.SubItems[10].Text);
                                        // Subitem 16 is the process flag in the DC layout (15 for
                                        // VU, 10 for SV), passed as the file name argument.
                                        string m_strFileName = System.Convert.ToString(item.SubItems[16].Text);
                                        // The process chosen in the dialog is read from
                                        // Globals.ProcessSelected and passed as the batch
                                        // argument.
                                        String m_strBatchNumber = Globals.GetInstance().ProcessSelected;
                                        // strOriginalFileName receives subitem 12, which holds
                                        // KF_FILE_FORMAT in the DC layout (11 for VU, 7 for SV).
                                        string strOriginalFileName = System.Convert.ToString(item.SubItems[12].Text);

                                        intRet = objBOImportWizard.UpdateFileProcessFlag(m_intFileId, m_strFileName, m_strBatchNumber, strOriginalFileName);
                                        // A result above 0 moves on to the next file; 0 or below
                                        // stops the batch.
                                        if (intRet > 0)
                                        {
                                            continue;
                                        }
                                        else
                                            break;
                                    }
                                    else
                                        item.Checked = false;
                                }
                            }
                            if (m_strCurrentFileType == "VU")
                            {
                                foreach (ListViewItem item in checkItems)
                                {
                                    strValidationStatus = item.SubItems[12].Text;
                                    strArchiveStatus = item.SubItems[13].Text;
                                    if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED" ||
                                        strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strArchiveStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                                    {

                                        // VU reads id 9, process flag 15 and file format 11.
                                        int m_intFileId = System.Convert.ToInt32(item.SubItems[9].Text);
                                        string m_strFileName = System.Convert.ToString(item.SubItems[15].Text);
                                        String m_strBatchNumber = Globals.GetInstance().ProcessSelected;
                                        string strOriginalFileName = System.Convert.ToString(item.SubItems[11].Text);

                                        intRet = objBOImportWizard.UpdateFileProcessFlag(m_intFileId, m_strFileName, m_strBatchNumber, strOriginalFileName);
                                        if (intRet > 0)
                                        {
                                            continue;
                                        }
                                        else
                                            break;
                                    }
                                    else
                                        item.Checked = false;

                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (m_strCurrentFileType == "SV")
                    {
                        System.Windows.Forms.ListView.CheckedListViewItemCollection checkItems = this.m_lvwFileList.CheckedItems;
                        foreach (ListViewItem item in checkItems)
                        {
                            // SV reads its one key at 8 and passes "E" as the batch argument
                            // without asking for a process.
                            strValidationStatus = item.SubItems[8].Text;
                            if (strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NEW" || strValidationStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RESOLVED")
                            {

                                int m_intFileId = System.Convert.ToInt32(item.SubItems[5].Text);
                                string m_strFileName = System.Convert.ToString(item.SubItems[10].Text);
                                string m_strBatchNumber = "E";
                                string strOriginalFileName = System.Convert.ToString(item.SubItems[7].Text);

                                intRet = objBOImportWizard.UpdateFileProcessFlag(m_intFileId, m_strFileName, m_strBatchNumber, strOriginalFileName);
                                if (intRet > 0)
                                {
                                    continue;
                                }
                                else
                                    break;
                            }
                            else
                                item.Checked = false;
                        }
                    }
                    // Example: if no checked row was eligible, intRet stays 0. The
                    // unable-to-import message then appears only when ProcessSelected is
                    // non-empty, which for SV depends on a value left in Globals.
                    if (intRet > 0)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizardCommon.ImportMessageEval", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else if (intRet == 0 && Globals.GetInstance().ProcessSelected != string.Empty)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizardCommon.UnableToImport", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else if (intRet < 0)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ImportWizardCommon.ErrorImport", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHandler.GetValue("ImportWizard.ImportMessageNoFile", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // A conversion failure, such as a non-numeric id, is logged and shown as unable to
                // import. Files updated before it stay updated, and the list is not reloaded on
                // any path of this method.
                Logger.GetInstance().Log("Error :" + ex.Message, "ImportFile", "UIImportWizardCommon.cs");
                MessageBox.Show(ResourceHandler.GetValue("ImportWizardCommon.UnableToImport", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
		#endregion

        /// <summary>
        /// Opens the DC file list for "DC"; any other value opens the VU list, SV included.
        /// </summary>
        public void ShowConficts(string conflictFile)
        {
            try
            {
                // Trims and upper-cases the argument with the invariant culture. A null argument
                // throws and is only logged.
                if (conflictFile.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture). Equals("DC"))

                    cmdDCFileDisplay_Clicked(this.cmdDCFileDisplay, null);
                else
                    cmdVUFileDisplay_Clicked(this.cmdVUFileDisplay, null);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "ShowConficts", "ImportWizardCommon");
            }
        }
		#endregion
	}
}
