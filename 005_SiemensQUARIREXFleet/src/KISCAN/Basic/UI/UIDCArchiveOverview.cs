/*
 * Shows archived driver card files for a chosen evaluation month, site and driver in a details
 * list view, and opens a clicked file in a viewer as an XML rendering. The constructor builds the
 * controls, places them on three panels supplied by the main window, and adds list columns
 * according to display settings; LoadDCArchSite then fills the site combo and runs ListViewLoad.
 * Month and driver changes re-query the archive through BOArchive and rebuild the rows, while site
 * changes refill the driver combo. Optional cells must be filled in the same order as the headers
 * were added. Header clicks sort through a shared ColumnSorter, or through a numeric comparer on a
 * hidden column for file size, with ht recording each column's type.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using GenerateXMLStream;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for Driver Card Archiving  OVerview.
	/// </summary>
	public class UIDCArchiveOverview
	{
		/// <summary>
		/// Details list of archive files. Column 0 holds the icon and columns 1 and 2 are
		/// zero-width, carrying values the click handler reads back. When file size is shown, a
		/// final zero-width column holds the size in KB as a plain number for numeric sorting.
		/// </summary>
		private System.Windows.Forms.ListView			m_lvwDCAOverview;
		private System.Windows.Forms.Button				m_cmdBack;
		private System.Windows.Forms.Button				m_cmdMonthValue;
		private System.Windows.Forms.Label				m_lblDriver;
		private System.Windows.Forms.Label				m_lblStcEvaluationMonth;
		private System.Windows.Forms.Label				m_lblStcSite;
		private System.Windows.Forms.ComboBox			m_cboDriver;
		private System.Windows.Forms.ComboBox			m_cboSiteList;
		private System.Windows.Forms.TextBox			m_txtEvaluation;
		private BOTachograph							businessObj;
		private System.Windows.Forms.Panel      m_NavigationPanel;
		private System.Windows.Forms.Panel      m_CountryIdentifier;
		private System.Windows.Forms.Panel      m_ContentPanel;
		/// <summary>
		/// Shared sorter for most columns; its DataType, SortingOrder and ColumnIndex are set on
		/// each header click.
		/// </summary>
		private ColumnSorter                    m_DriverListColumnSorter = new ColumnSorter();
		private SortTimeAscending               m_SortTimeAscending = new SortTimeAscending();
		private SortTimeDescending              m_SortTimeDescending = new SortTimeDescending();
		ArrayList                               arrayList = null;
		private MainWindow						appWindow;
		int                                     columnwidth = 70;
		/// <summary>
		/// Copy of the evaluation month text in 'Month,Year' form, refreshed whenever the month is
		/// set.
		/// </summary>
		private string							m_strEvaluationMonth = null;
		private bool							m_flag = false;
		private bool							m_flag1 = false;
		/// <summary>
		/// Month picker reused across clicks of the month button, so it keeps its state between
		/// openings; ChangeDate creates its own short-lived dialog instead.
		/// </summary>
		DateDialog								dt = new DateDialog();
		/// <summary>
		/// Site and driver datasets, filled by ref by the DBGlobals and DBArchive helpers; the
		/// selected site and driver codes are looked up against them.
		/// </summary>
		private DataSet							m_SiteDS = null;
		private DataSet							m_DriverDS = null;
		/// <summary>
		/// Result of the last overview query, rebuilt on each ListViewLoad.
		/// </summary>
		private DataSet							m_dsFileList = null;
		private string							m_strSiteCode = null;
		private string							m_strDriverCode = null;
		/// <summary>
		/// Driver codes of the current site, rebuilt on each site change; being static, it is
		/// shared by all instances.
		/// </summary>
		private static long[]					m_lDriverCodeList;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Maps a zero-based data column index (list column minus one) to the type used for
		/// sorting. It is rebuilt for every row in ListViewLoad, and each enabled column adds
		/// exactly one entry, so every row produces the same mapping.
		/// </summary>
		private Hashtable						ht =new Hashtable();
		/// <summary>
		/// Name of the selected driver, set on each driver change; public static so other screens
		/// can read it.
		/// </summary>
		public static string					m_strDriverName;
		public static string					m_strVehicleReg;
		private Hashtable m_arrDriverCodes = new Hashtable();
		private Hashtable m_arrDriverCodes1 = new Hashtable();
		private Hashtable m_arrDriverCodes2 = new Hashtable();
		private Hashtable m_arrDriverCodes3 = new Hashtable();
		/// <summary>
		/// Scratch value for the size conversion in ListViewLoad; it holds the last converted row's
		/// size in KB.
		/// </summary>
		private decimal                         m_FileSize = 0;
		private System.Windows.Forms.ImageList	m_imgOverview;
		private System.ComponentModel.IContainer components = null;
		private int                             m_lastItem = 0;
		private int                             m_lastSubItem = 0;
		private int                             sortColumn = -1;
		/// <summary>
		/// False while the constructor's first load runs, so driver selection changes during it do
		/// not reload the list; true afterwards.
		/// </summary>
		private bool                            m_bLoadForm = false;
		/// <summary>
		/// Shows the full driver name over the driver combo, whose width can be narrower than the
		/// text.
		/// </summary>
		System.Windows.Forms.ToolTip            tpToolTip1 = new ToolTip();
		/// <summary>
		/// Line length limit, in characters, used by WrapWords.
		/// </summary>
		private const	int						m_maxWidth = 15;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inAppWindow"></param>
		/// <param name="inPanelContent"></param>
		/// <param name="inPanelContentNavBar"></param>
		/// <param name="inPanelCountryIdentifier"></param>
		public UIDCArchiveOverview(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
		{
			// Keeps the three shared panels so the Back handler can pass them on to the summary
			// screen.
			this.appWindow = inAppWindow;			
			this.m_NavigationPanel = inPanelContentNavBar;			
			this.m_CountryIdentifier = inPanelCountryIdentifier;			
			this.m_ContentPanel = inPanelContent;
			Logger.GetInstance().Log("Creating an Object for the Driver card Archive OverView", "UIDCArchiveOverview", "UIDCArchiveOverview.cs");
			businessObj=new BOTachograph();
			#region ControlDeclarations
			this.m_cmdBack = new System.Windows.Forms.Button();
			this.m_lvwDCAOverview = new System.Windows.Forms.ListView();
			this.m_lblDriver = new System.Windows.Forms.Label();
			this.m_cboDriver = new System.Windows.Forms.ComboBox();
			this.m_cmdMonthValue = new System.Windows.Forms.Button();
			this.m_txtEvaluation = new System.Windows.Forms.TextBox();
			this.m_lblStcEvaluationMonth = new System.Windows.Forms.Label();
			this.m_lblStcSite = new System.Windows.Forms.Label();
			this.m_cboSiteList = new System.Windows.Forms.ComboBox();
			#endregion
			#region m_cmdBackDefinition
			this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Font name, size and colour come from the Globals tables under the ContentNavBar key;
			// the size is converted to float for the Font constructor.
			this.m_cmdBack.Font= new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), 
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), 
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.m_cmdBack.ForeColor=(System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			// Icon files are loaded from the application's icon folder; the Bitmap constructor
			// throws if the file is missing.
			this.m_cmdBack.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "ARW04LT.ICO");
			this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdBack.Location = new System.Drawing.Point(11, 7);
			this.m_cmdBack.Name = "m_cmdBack";
			this.m_cmdBack.Size = new System.Drawing.Size(68, 40);
			this.m_cmdBack.TabIndex = 39;
			this.m_cmdBack.Text = ResourceHandler.GetValue("TcoDO.Back", Globals.GetInstance().Culture);
			this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdBack.Click += new System.EventHandler(this.CommandBack_Clicked);
			#endregion

			#region m_imgOverviewDefintion
			// Holds a single 20x20 image at index 0; every row is created with image index 0, so
			// each row shows it.
			m_imgOverview=new ImageList();
			m_imgOverview.ImageSize=new Size(20,20);
			m_imgOverview.TransparentColor=Color.Transparent;
			m_imgOverview.Images.Add(Image.FromFile(Globals.GetInstance().IconLocation + "ViewGrey.bmp"));
			#endregion

			#region m_lvwDataDefinition
			this.m_lvwDCAOverview.AllowColumnReorder = true;
			this.m_lvwDCAOverview.GridLines = true;
			this.m_lvwDCAOverview.Location = new System.Drawing.Point(7, 9);
			this.m_lvwDCAOverview.Name = "m_lvwDCAOverview";
			this.m_lvwDCAOverview.Size = new System.Drawing.Size(800, 300);
			this.m_lvwDCAOverview.SmallImageList=this.m_imgOverview;
			this.m_lvwDCAOverview.LargeImageList=this.m_imgOverview;
			this.m_lvwDCAOverview.TabIndex = 9;
			this.m_lvwDCAOverview.View = System.Windows.Forms.View.Details;
			// The sorter is attached up front; ListViewLoad sets Sorting to None before each
			// insert so rows keep query order until a header is clicked.
			this.m_lvwDCAOverview.ListViewItemSorter = m_DriverListColumnSorter; //Added for sorting
			this.m_lvwDCAOverview.ColumnClick += new ColumnClickEventHandler(m_lvwArchFileList_ColumnClicked); //Added for Sorting
			this.m_lvwDCAOverview.Click += new EventHandler(m_lvwDCAOverview_Click);
            this.m_lvwDCAOverview.ShowItemToolTips = true;

			// Three fixed columns come first: a 30-pixel icon column and two zero-width columns
			// holding values the click handler needs. The remaining headers are added one per
			// enabled setting, and their order must match the order in which ListViewLoad fills
			// cells, or values land under the wrong headers.
			this.m_lvwDCAOverview.Columns.Add("", 30, HorizontalAlignment.Left);
			this.m_lvwDCAOverview.Columns.Add("", 0, HorizontalAlignment.Left);
			this.m_lvwDCAOverview.Columns.Add("", 0, HorizontalAlignment.Left);
			// Each Convert.ToBoolean reads a display setting; a null value converts to false, so a
			// missing setting hides its column.
			bool showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDrvCardNoOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.DriverCardNumber", Globals.GetInstance().Culture),103,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDownloadDateOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.DownloadDate/Time", Globals.GetInstance().Culture),103, HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFirstActivityOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.FirstActivity", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastActivityOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.LastActivity", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileSizeOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.FileSize", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileNameOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.FileName", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchArchiveDateOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.ArchiveDate/Time", Globals.GetInstance().Culture),103,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchIssuingNationOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.IssuingNation", Globals.GetInstance().Culture),103,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastEventOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.LastEvent", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastFaultOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.LastFault", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastControlOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.LastControl", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchCommentOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add(ResourceHandler.GetValue("Setting.Comment", Globals.GetInstance().Culture),90,HorizontalAlignment.Left);
			// The FileSize setting is read a second time to add a trailing zero-width column that
			// holds the size as a plain number, since the visible size text ends in ' KB'.
			// Example: with only card number and file size enabled, the columns are icon, two
			// hidden, card number, size and hidden size, which makes the hidden size column 5.
			showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileSizeOver"]);
			if(showColumn)
				this.m_lvwDCAOverview.Columns.Add("", 0, HorizontalAlignment.Left);	//Column for Size in bytes
            #endregion m_lvwDataDefinition

			#region m_pnlParaDefinition
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			#endregion m_pnlParaDefinition

			#region lblDriverDefinition
			this.m_lblDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.m_lblDriver.ForeColor=(System.Drawing.Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			this.m_lblDriver.Location = new System.Drawing.Point(247, 13);
			this.m_lblDriver.Name = "m_lblDriver";
			this.m_lblDriver.Size = new System.Drawing.Size(78, 17);
			this.m_lblDriver.TabIndex = 21;
			this.m_lblDriver.Text = ResourceHandler.GetValue("TcoDO.Driver", Globals.GetInstance().Culture);
			this.m_lblDriver.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			#endregion lblDriverDefinition

			#region m_cboDriverDefinition
			this.m_cboDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.m_cboDriver.ForeColor=(System.Drawing.Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			this.m_cboDriver.ItemHeight = 16;
			this.m_cboDriver.Location = new System.Drawing.Point(325, 11);
			this.m_cboDriver.DropDownStyle=ComboBoxStyle.DropDownList;
			this.m_cboDriver.Name = "m_cboDriver";
			this.m_cboDriver.Size= new Size(127,24);
			this.m_cboDriver.TabIndex = 20;
			this.m_cboDriver.SelectedIndexChanged+=new EventHandler(m_cboDriver_SelectedIndexChanged);
			#endregion m_cboDriverDefinition

			#region m_cmdMonthValueDefinition
			this.m_cmdMonthValue.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point,
				((System.Byte)(0)));			
			this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdMonthValue.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "Change Month.JPG");
			this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
			this.m_cmdMonthValue.Name = "m_cmdMonthValue";
			this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
			this.m_cmdMonthValue.TabIndex = 19;
			this.m_cmdMonthValue.Click += new EventHandler(this.m_cmdMonth_Clicked);
			#endregion m_cmdMonthValueDefinition

			#region m_txtEvaluationDefinition
			this.m_txtEvaluation.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.m_txtEvaluation.Location = new System.Drawing.Point(113, 10);
			this.m_txtEvaluation.Name = "m_txtEvaluation";
			this.m_txtEvaluation.Size = new System.Drawing.Size(106, 20);			
			this.m_txtEvaluation.TabIndex = 18;
			this.m_txtEvaluation.Text = "";
			// A non-blank session evaluation month wins; otherwise the current month name and year
			// are shown, in the same 'Month,Year' form that the month dialogs produce.
			if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length>0)
				m_txtEvaluation.Text=System.Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			else
				m_txtEvaluation.Text=CommonFunctions.GetMonthName(System.DateTime.Now.Month) +  "," + System.DateTime.Now.Year;
			#endregion m_txtEvaluationDefinition

			#region m_lblStcEvaluationMonthDefinition
			this.m_lblStcEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.m_lblStcEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			this.m_lblStcEvaluationMonth.Name = "m_lblStcEvaluationMonth";
			this.m_lblStcEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			this.m_lblStcEvaluationMonth.TabIndex = 17;
			this.m_lblStcEvaluationMonth.Text = ResourceHandler.GetValue("TcoDO.EvaluationMonth", Globals.GetInstance().Culture);
			this.m_lblStcEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			#endregion m_lblStcEvaluationMonthDefinition

			#region m_lblStcSiteDefinition
			this.m_lblStcSite.Font= new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point,
				((System.Byte)(0)));
			this.m_lblStcSite.ForeColor=(System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];			
			this.m_lblStcSite.Location= new System.Drawing.Point(453, 13);
			this.m_lblStcSite.Name="m_lblStcSite";
			this.m_lblStcSite.Size= new System.Drawing.Size(69, 17);
			this.m_lblStcSite.TabIndex= 16;
			this.m_lblStcSite.Text= ResourceHandler.GetValue("TcoDO.Site", Globals.GetInstance().Culture);
			this.m_lblStcSite.TextAlign= System.Drawing.ContentAlignment.MiddleRight;			
			#endregion m_lblStcSiteDefinition

			#region m_cboSiteListDefinition
			this.m_cboSiteList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), 
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point,
				((System.Byte)(0)));
			this.m_cboSiteList.ForeColor=(System.Drawing.Color) Globals.GetInstance().FontColour["CountryIdentifier"];			
			this.m_cboSiteList.ItemHeight = 16;
			this.m_cboSiteList.Location = new System.Drawing.Point(522, 10);
			this.m_cboSiteList.Name = "m_cboSiteList";
			this.m_cboSiteList.Size = new System.Drawing.Size(132, 24);
			this.m_cboSiteList.TabIndex = 15;
			this.m_cboSiteList.DropDownStyle =ComboBoxStyle.DropDownList;
			this.m_cboSiteList.SelectedIndexChanged+=new EventHandler(m_cboSiteList_SelectedIndexChanged);
			#endregion m_cboSiteListDefinition
			//Content Panel:
			inPanelContent.Controls.Clear();
			// The content panel was just emptied, so the list view is the only control it shows.
			inPanelContent.Controls.AddRange(new Control[]{this.m_lvwDCAOverview});
			//Content NavBar:
			inPanelContentNavBar.Controls.Clear();
			// The navigation bar gets only the Back button.
			inPanelContentNavBar.Controls.AddRange(new Control[]{this.m_cmdBack});
			//Content Country Identifier
			inPanelCountryIdentifier.Controls.Clear();
			// The header panel gets the month, site and driver controls; each control's Location,
			// not the array order, fixes its position.
			inPanelCountryIdentifier.Controls.AddRange(new Control[]{
																	this.m_lblStcEvaluationMonth,
																	this.m_cmdMonthValue,
																	this.m_txtEvaluation,
																	this.m_lblStcSite,
																	this.m_cboSiteList,
																	this.m_cboDriver,																	
																	this.m_lblDriver
																	});
			// Points help at the overview topic while this screen is shown.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["OVR"]);
			// Order matters here. m_bLoadForm stays false while LoadDCArchSite fills the combos,
			// so any driver selection change raised then does not reload the list, and the
			// ListViewLoad inside LoadDCArchSite does the single first load. Only afterwards do
			// driver changes trigger reloads.
			m_bLoadForm=false;
			LoadDCArchSite();	
			this.m_bLoadForm=true;
		}
		
		/// <summary>
		/// LoadDCArchSite: This methods loads the Sites in the combo and 
		/// the files in the ListView associated with it.
		/// </summary>
		private void LoadDCArchSite()
		{
			try
			{
				// Tooltips are set up first; the driver tooltip shows the combo text, which may
				// still be empty here and is refreshed on later driver changes.
				this.ToolTipUsage();
				this.tpToolTip1.ShowAlways = true;
				this.tpToolTip1.SetToolTip(this.m_cboDriver,this.m_cboDriver.Text);
				m_strEvaluationMonth=this.m_txtEvaluation.Text;
				// FillSiteCombo fills both the combo and the site dataset and returns a site code.
				m_strSiteCode=DBGlobals.FillSiteCombo(m_cboSiteList,ref m_SiteDS);
				this.ListViewLoad();
			}
			catch(Exception exc)
			{
				// Failures are logged and reported with a generic page-load message, and the
				// screen keeps whatever was filled before the failure.
				Logger.GetInstance().Log("Error :" + exc.Message, "LoadDCArchSite","UIDCArchiveOverview.cs");				
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoadPage", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
				
		/// <summary>
		/// CommandBack_Clicked: This method is called when the Back Button is clicked
		/// </summary>
		/// <param name="sender"></param> Button
		/// <param name="e"></param> Click
		private void CommandBack_Clicked(object sender, System.EventArgs e)
		{
			// Moves the navigation tree selection to the summary node and hands the same three
			// panels to a new UIDCArchiveSummary instance.
			appWindow.SelectNode("SummaryDC");
			UIDCArchiveSummary uiDCArchiveSummary = new UIDCArchiveSummary(appWindow,ref this.m_ContentPanel,ref this.m_NavigationPanel,ref this.m_CountryIdentifier);
		}

		/// <summary>
		/// m_cboDriver_SelectedIndexChanged: This method will handle the Index changed event of drivers combo.
		/// </summary>
		/// <param name="sender"></param> object
		/// <param name="e"></param> System.EventArgs 
		private void m_cboDriver_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Resolves the driver code from the driver dataset; m_strDriverName is public static
			// and readable by other screens.
			m_strDriverCode=DBGlobals.GetSelectedDriverCode(m_cboDriver,m_DriverDS);
			m_strDriverName=m_cboDriver.Text.Trim();					
			// Reloads only once construction has finished, so the initial fill does not query the
			// archive on each selection change.
			if(this.m_bLoadForm)
			{					
				this.ListViewLoad();
			}
			// The tooltip keeps the previous name when the combo text is empty.
			if(this.m_cboDriver.Text!="")
            {
                this.tpToolTip1.SetToolTip(this.m_cboDriver,this.m_cboDriver.Text);
            }
			// The session is updated only when the Driver key already exists, so this handler
			// never creates it.
			if(Globals.GetInstance().SessionInfo["Driver"] != null)
				Globals.GetInstance().SessionInfo["Driver"]=this.m_strDriverCode;
		}

		/// <summary>
		/// This method would load the ListView with the driver details.
		/// </summary>
		private void ListViewLoad()
		{
			Logger.GetInstance().Log("Loading the ListView", "ListViewLoad", "UIDCArchiveOverview.cs");
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			string	strSite=null;
			string	strEvaluationMonth=null;
			
			// Site and driver are re-read from the combos on every load rather than taken from
			// cached codes, so the query matches what is selected.
			strSite=DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
			m_strDriverCode=DBGlobals.GetSelectedDriverCode(this.m_cboDriver,m_DriverDS);
			// Rows are cleared before the query, so a failed query leaves the list empty.
			m_lvwDCAOverview.Items.Clear();
			m_strSiteCode=strSite;
			strEvaluationMonth=m_txtEvaluation.Text;
			m_dsFileList=null;
			try
			{		
				m_dsFileList=new DataSet();
				bool showColumn;
				// GetDCAOverview fills m_dsFileList by ref and returns 0 on success; any other
				// value is an error code that ErrorHandler maps to a message.
				int nRslt=new BOArchive().GetDCAOverview(strEvaluationMonth,strSite,m_strDriverCode,ref m_dsFileList);
				if(nRslt==0)
				{
					int j=0;
					m_arrDriverCodes.Clear();
					// Row fields by position: 0 card number, 1 download date, 2 first activity, 3
					// last activity, 4 file size in bytes, 5 file name, 6 archive date, 7 issuing
					// nation, 8 last event, 9 last fault, 10 last control, 11 comment, and 12 the
					// value kept in hidden column 1 and passed to GetBinaryFile on click.
					for(int i=0;i<m_dsFileList.Tables[0].Rows.Count;i++)
					{
						ht.Clear();
						// Slot 0 stays null for the icon column. count is the next slot to fill,
						// and colcount is the matching ht key, always count minus one. The widest
						// layout fills indices 0 to 15, well within the 21 slots.
						string[] strFileList = new string[21]; 
						int count=1;
						int colcount=0;
						if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length>0)
						{
							// Hidden columns 1 and 2 are filled regardless of settings because the
							// click handler reads them.
							strFileList[count]=m_dsFileList.Tables[0].Rows[i][12].ToString();
							count++;							
							ht.Add(colcount,typeof(System.String));
							colcount++;

							strFileList[count]=m_dsFileList.Tables[0].Rows[i][5].ToString();
							count++;
							ht.Add(colcount,typeof(System.String));
							colcount++;

							// Each optional block must test the same setting, in the same order,
							// as the header code in the constructor.
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDrvCardNoOver"]);
							if(showColumn)
							{
								strFileList[count]=m_dsFileList.Tables[0].Rows[i][0].ToString();
								count++;
								ht.Add(colcount,typeof(System.String));
								colcount++;
							}
							// Non-blank dates go through CommonFunctions.StringToDateTime for
							// display; blank values are copied unchanged so the column still gets
							// its cell and later cells do not shift.
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDownloadDateOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][1].ToString().Trim();
								if(tempdate!="")
								{
									strFileList[count]=(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][1].ToString()));
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][1].ToString();
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFirstActivityOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][2].ToString().Trim();
								if(tempdate!="")
								{
									strFileList[count]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][2].ToString());
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][2].ToString();
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastActivityOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
								if(tempdate!="")
								{
									// A last-activity date in year 1900 is shown as '-1' instead
									// of a date. The cast needs the field to hold a DateTime; a
									// DBNull value never reaches it because its text is blank.
									if(((DateTime)m_dsFileList.Tables[0].Rows[i][3]).Year==1900)
									{
										string emptystring="-1";
										strFileList[count]=emptystring;
									}
									else
									{
										strFileList[count]=(CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][3].ToString()));
									}
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][3].ToString();
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileSizeOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
								if(tempdate!="")
								{
									// Bytes become KB rounded to two places: 300000 bytes gives
									// 292.96875, then 292.97, shown as '292.97 KB'. decimal.Round
									// rounds exact midpoints to even. The type is recorded as
									// Double so a header click knows to sort numerically.
									m_FileSize=Convert.ToDecimal(m_dsFileList.Tables[0].Rows[i][4].ToString());
									m_FileSize=m_FileSize/1024;
									m_FileSize=decimal.Round(m_FileSize,2);
									strFileList[count]=Convert.ToString(m_FileSize) +" KB";
									count++;
									ht.Add(colcount,typeof(System.Double));
									colcount++;
								}
								else
								{
									// A blank size stays blank but is still typed Double, so
									// clicks on this column still sort through the hidden numeric
									// column.
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][4].ToString();
									count++;
									ht.Add(colcount,typeof(System.Double));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileNameOver"]);
							if(showColumn)
							{
								strFileList[count]=m_dsFileList.Tables[0].Rows[i][5].ToString();
								count++;
								ht.Add(colcount,typeof(System.String));
								colcount++;
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchArchiveDateOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][6].ToString().Trim();
								if(tempdate!="")
								{
									strFileList[count]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][6].ToString());
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][6].ToString();
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchIssuingNationOver"]);
							if(showColumn)
							{
								strFileList[count]=m_dsFileList.Tables[0].Rows[i][7].ToString();
								count++;
								ht.Add(colcount,typeof(System.String));
								colcount++;
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastEventOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][8].ToString().Trim();
								if(tempdate!="")
								{
									strFileList[count]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][8].ToString());
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][8].ToString();
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastFaultOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][9].ToString().Trim();
								if(tempdate!="")
								{
									strFileList[count]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][9].ToString());
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][9].ToString();
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastControlOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][10].ToString().Trim();
								if(tempdate!="")
								{
									strFileList[count]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][10].ToString());
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]=m_dsFileList.Tables[0].Rows[i][10].ToString();
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchCommentOver"]);
							if(showColumn)
							{
								strFileList[count]=m_dsFileList.Tables[0].Rows[i][11].ToString();
								count++;
								ht.Add(colcount,typeof(System.String));
								colcount++;
							}
							// Fills the trailing hidden size column with the same KB value without
							// the suffix, or '0' when blank, so ListViewItemComparer can parse
							// every cell as a decimal.
							showColumn=Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileSizeOver"]);
							if(showColumn)
							{
								string tempdate;
								tempdate=m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
								if(tempdate!="")
								{
									m_FileSize=Convert.ToDecimal(m_dsFileList.Tables[0].Rows[i][4].ToString());
									m_FileSize=m_FileSize/1024;
									m_FileSize=decimal.Round(m_FileSize,2);
									strFileList[count]=Convert.ToString(m_FileSize);
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
								else
								{
									strFileList[count]="0";
									count++;
									ht.Add(colcount,typeof(System.String));
									colcount++;
								}
							}
						}
						// Image index 0 gives every row the overview icon.
						ListViewItem item=new ListViewItem(strFileList,0); 
						// Sorting is forced to None before each add so the list does not re-sort
						// on insert; rows appear in query order until a header click sorts them.
						if(this.m_lvwDCAOverview.Sorting == SortOrder.Ascending)
						{
							this.m_lvwDCAOverview.Sorting = SortOrder.None;
						}
						else if(this.m_lvwDCAOverview.Sorting == SortOrder.Descending)
						{
							this.m_lvwDCAOverview.Sorting = SortOrder.None;
						}
						else if(this.m_lvwDCAOverview.Sorting == SortOrder.None)
						{
							this.m_lvwDCAOverview.Sorting = SortOrder.None;
						}
						this.m_lvwDCAOverview.Items.Add(item);
						if(m_flag)
						{
							m_flag=false;							
							this.m_lvwDCAOverview.Items[j].ImageIndex =0;
						}
						j++;
					}

				}
				else if(nRslt!=0)
				{
					// A non-zero result adds no rows; the list stays empty and the mapped error
					// message is shown.
					Logger.GetInstance().Log("Error :+Problem with dataset", "ListViewLoad", "UIDCArchiveOverview.cs");
					MessageBox.Show(ErrorHandler.GetErrorMessage(nRslt, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exc)
			{
				// Exceptions from the query or from building rows are logged and shown as a load
				// failure; rows added before the failure stay in the list.
				Logger.GetInstance().Log("Error :" + exc.Message, "ListViewLoad", "UIDCArchiveOverview.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			finally
			{
			}
			// The cursor is restored after the try block, so this runs after both success and a
			// handled failure.
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// OnEditEvaluationMonth: This Methods would enable on a key press 
		/// on the Evaluation month to select the date.
		/// </summary>
		/// <param name="sender"></param> object
		/// <param name="e"></param> KeyEventArgs
		private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Opens the month dialog on each key press in the evaluation box.
			ChangeDate();
		}

		/// <summary>
		/// ChangeDate : This method would change the date.
		/// Creates an instance of the DateDialog class
		/// </summary>
		private void ChangeDate()
		{
			try
			{
				// A fresh dialog is preset to the text box month. The result is written back as
				// 'Month,Year', with the month name looked up from resources by the dialog's month
				// key.
				DateDialog dt=new  DateDialog();
				string tempDate=m_txtEvaluation.Text;
				dt.SetMonth(tempDate, 1);
				dt.ShowDialog();
				string tempYear=dt.GetYear().ToString();
				string tempMonth=ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
				m_txtEvaluation.Text = tempMonth.Trim()+ "," + tempYear;
				m_strEvaluationMonth = m_txtEvaluation.Text;
				// The session month is updated only when the key already exists.
				if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
					Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
				dt.Dispose();
				// Reloads with the new month but, unlike the month button, keeps the current
				// driver list.
				this.ListViewLoad();
			}
			catch(Exception exc)
			{
				// Errors are only logged; the text box may already hold the new month.
				Logger.GetInstance().Log("Error :" + exc.Message, "ChangeDate","UIDCArchiveOverview.cs");				
			}
		}

		/// <summary>
		/// ToolTipUsage: This method would give Hints using the ToolTip when it is flagged on.
		/// </summary>
		private void ToolTipUsage()
		{
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UITCODriverOverview.cs");
				bool tooltipflag;
				// Hints appear only when the Hint setting is true. Delays are in milliseconds:
				// 5000 visible, 10 before the first showing, 500 between controls.
				tooltipflag=Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(tooltipflag)
				{
					// A new ToolTip is created on each call and holds only the Back button hint.
					ToolTip toolTip1 = new ToolTip();
					toolTip1.AutoPopDelay = 5000;
					toolTip1.InitialDelay = 10;
					toolTip1.ReshowDelay = 500;
					toolTip1.ShowAlways = true;
					toolTip1.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("RetrievalDC.tooltipOverview", Globals.GetInstance().Culture));
				}
			}
			catch (Exception exc)
			{
				Logger.GetInstance().Log("Error :" + exc.Message, "ToolTipUsage", "UIDCArchiveOverview.cs");
				MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.tooltipOverview", Globals.GetInstance().Culture));
			}
		}

		/// <summary>
		/// m_cmdMonth_Clicked: This method would open the Date dialog where the 
		/// user can select the date.
		/// </summary>
		/// <param name="sender"></param> object
		/// <param name="e"></param> System.EventArgs
		private void m_cmdMonth_Clicked(object sender, System.EventArgs e)
		{
			// Uses the shared dt dialog, preset to the month currently shown.
			string tempDate=m_txtEvaluation.Text;
			dt.SetMonth(tempDate, 1);
			dt.ShowDialog();
			string tempYear=dt.GetYear().ToString();
			string tempMonth=ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
			// Writes the result in the same 'Month,Year' form set by the constructor.
			m_txtEvaluation.Text = tempMonth.Trim()+ "," + tempYear;
			m_strEvaluationMonth = m_txtEvaluation.Text;
			if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
			tempDate=m_txtEvaluation.Text;
			string tempSite = null;
			// The driver combo is refilled for the selected site and the new month, since
			// FillDriverCombo takes the month as well as the site; the returned code becomes the
			// selected driver.
			tempSite = DBGlobals.GetSelectedSiteCode(this.m_cboSiteList, this.m_SiteDS);
            m_strDriverCode = DBArchive.FillDriverCombo(m_strDriverCode, m_cboDriver, tempSite,ref m_DriverDS,tempDate);
			// Unlike the other session updates, this one writes the Driver key even when it was
			// absent.
			Globals.GetInstance().SessionInfo["Driver"]=this.m_strDriverCode;
			this.ListViewLoad();
		}

		/// <summary>
		/// UIDCArchiveOverview_Load: Load event handler.
		/// </summary>
		/// <param name="sender"></param> object
		/// <param name="e"></param> System.EventArgs
		private void UIDCArchiveOverview_Load(object sender, System.EventArgs e)
		{

		}

		public static string strname=null;


		/// <summary>
		/// SetParameters: This method would set the values for the selected driver
		/// </summary>
		/// <param name="drvName"></param>
		public void SetParameters(string drvName)
		{
			// FindStringExact returns -1 when no item matches, and setting SelectedIndex to -1
			// clears the selection; the string round trip leaves the index unchanged. Changing the
			// selection raises the driver change handler, which reloads the list once construction
			// is done.
			string temp = Convert.ToString(m_cboDriver.FindStringExact(drvName));
			m_cboDriver.SelectedIndex = Convert.ToInt32(temp); 
			string selectedSite=Convert.ToString(m_cboDriver.SelectedItem);
		}	
		
		#region  m_cboSiteList_SelectedIndexChanged
		public static bool m_flagLoad=false;

		/// <summary>
		/// m_cboSiteList_SelectedIndexChanged: This method would handle the
		/// Site's Index changed event.
		/// </summary>
		/// <param name="sender"></param> object
		/// <param name="e"></param> System.EventArgs
		private void m_cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		  	string strSite=null;
			
			// Refills the driver combo for the new site and the month shown; the returned code
			// replaces the selected driver.
			strSite=DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
            string tempDate = m_txtEvaluation.Text;
			m_strDriverCode=DBArchive.FillDriverCombo(m_strDriverCode, m_cboDriver, strSite, ref m_DriverDS,tempDate);
			// A null driver dataset leaves the list untouched.
			if(m_DriverDS==null)
				return;
			int rowCount=m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
			// With no drivers at this site, the list is cleared and an information message is
			// shown.
			if(rowCount==0)
			{
				this.m_lvwDCAOverview.Items.Clear();
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.NoDriver",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else if(rowCount!=0)
			{
				rowCount=m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
				string[] driverName=new string[rowCount];
				// Rebuilds the static code list in dataset row order; each KF_DRV_CODE must
				// convert to an unsigned 32-bit value, or Convert.ToUInt32 throws.
				m_lDriverCodeList  = new long[m_DriverDS.Tables["KT_DRIVER"].Rows.Count];
				string   driver=null;
				for (int i=0;i<rowCount;i++)
				{
					string strDrvfName		=m_DriverDS.Tables["KT_DRIVER"].Rows[i]["KF_FOR_NM"].ToString();
					string strDrvlName		=m_DriverDS.Tables["KT_DRIVER"].Rows[i]["KF_SUR_NM"].ToString();
					// Names are formed as surname,forename.
					string strDName			=strDrvlName +','+ strDrvfName;
					string strDrvCode		=m_DriverDS.Tables["KT_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString();
					m_lDriverCodeList[i]	=Convert.ToUInt32(strDrvCode);
					driver=strDName;
				}
			}
		}
		#endregion

		/// <summary>
		/// ListViewItemComparer: To Sort 
		/// </summary>
		private class ListViewItemComparer : IComparer 
		{
			/// <summary>
			/// Column whose text is compared, and the sort direction; the default constructor gives
			/// column 1, ascending.
			/// </summary>
			private int col;
			private System.Windows.Forms.SortOrder order;
			public ListViewItemComparer() 
			{
				col = 1;
				order = System.Windows.Forms.SortOrder.Ascending;
			}
			public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order) 
			{
				col = column;
				this.order = order;
			}
			public int Compare(object x, object y) 
			{
				int returnVal= -1;
				// Both cells are parsed as decimals and compared, so '292.97' against '1024' gives
				// -1; descending flips the sign. Text that is not a number throws during the sort,
				// which the header click handler catches.
				returnVal = Decimal.Compare(Convert.ToDecimal(((ListViewItem)x).SubItems[col].Text), Convert.ToDecimal(((ListViewItem)y).SubItems[col].Text));
				if(order==System.Windows.Forms.SortOrder.Descending) 
					returnVal*=-1;
				return returnVal;
			}
		}
		

		/// <summary>
		/// Handles header clicks by choosing a comparer from the column's type in ht and flipping
		/// between ascending and descending.
		/// </summary>
		private void m_lvwArchFileList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			try
			{
				string strDataType="";
				// ht keys are the list column minus one, so a click on column 4 reads ht[3].
				if(e.Column!=0)		//The first column has no data type entry in ht
				{
					m_DriverListColumnSorter.DataType=((System.Type)(ht[e.Column-1]));
					if(ht[e.Column-1]!=null)
						strDataType=ht[e.Column-1].ToString();
				}
				if(m_DriverListColumnSorter.DataType==typeof(System.Double))
				{
					//This is done because this column cannot be sorted as 'System.Double' bcoz the items are in the format (292.98 KB) and not just a double value
					m_DriverListColumnSorter.DataType=typeof(System.String);
				}
				// The order flips on the shared sorter rather than per column, so switching to
				// another column continues the alternation.
				if(this.m_DriverListColumnSorter.SortingOrder == SortOrder.Descending)
				{
					m_DriverListColumnSorter.SortingOrder=SortOrder.Ascending;
					m_lvwDCAOverview.ListViewItemSorter=m_DriverListColumnSorter;
					m_lvwDCAOverview.Sorting=SortOrder.Ascending;
				}
				else
				{
					m_DriverListColumnSorter.SortingOrder=SortOrder.Descending;
					m_lvwDCAOverview.ListViewItemSorter=m_DriverListColumnSorter;
					m_lvwDCAOverview.Sorting=SortOrder.Descending;
				}
				// ColumnIndex is set after the sorter was reassigned, so it is the explicit Sort
				// below that applies the new column.
				m_DriverListColumnSorter.ColumnIndex=e.Column;
			
				// For the size column, the sorter is replaced with a numeric comparer on the last
				// column, the hidden plain-number size. Assigning ListViewItemSorter re-sorts the
				// list, so no Sort call is needed on this path.
				if(strDataType=="System.Double")
				{
					int colNo=this.m_lvwDCAOverview.Columns.Count - 1;
					this.m_lvwDCAOverview.ListViewItemSorter=new ListViewItemComparer(colNo,m_lvwDCAOverview.Sorting);
				}
				else
				{
					this.m_lvwDCAOverview.ListViewItemSorter=m_DriverListColumnSorter;
					m_lvwDCAOverview.Sort();
				}
			}
			catch(Exception exc)
			{
				// Logs the error and shows a short message; the list keeps its previous order.
				Logger.GetInstance().Log("Error :" + exc.Message, "m_lvwDCAOverview_ColumnClicked","UIVUArchiveOverview.cs");				
				MessageBox.Show("Sorting Error");
			}
		}

		/// <summary>
		/// If the actual text is having space then it has to be wrapped.   
		/// So identifying the total length of the word based on space.
		/// Forthen limiting it to the fixed number by adding CrLf.
		/// </summary>
		/// <param name="actualText"></param>
		private string WrapWords(string actualText)
		{
			// Greedy wrap: a line break goes before a word when the text so far plus that word
			// would exceed 15 characters for each line begun. Example: 'Last activity of driver
			// card' gives 'Last activity' and 'of driver card', because ' Last activity' is 14
			// long and adding 'of' makes 16; on line two the limit becomes 30.
			string[] words = actualText.Split(' ');
			string wordsWrapped = string.Empty;
			int column = 1;
			foreach (string word in words)
			{
				// The measure counts the whole accumulated string, including leading spaces and
				// earlier line breaks, against a limit that grows by 15 per line.
				if (wordsWrapped.Length + word.Length > m_maxWidth * column) 
				{
					wordsWrapped += "\n" + word;
					column++;
				}
				else 
				{
					wordsWrapped += " " + word;
				}
			}
			// Trim removes the space added before the first word.
			return wordsWrapped.Trim(); 
		}

		/// <summary>
		/// Opens the selected row's archived file in the file viewer: it fetches the file's bytes,
		/// converts them to an XML string, writes that to a file and shows it.
		/// </summary>
		private void m_lvwDCAOverview_Click(object sender, EventArgs e)
		{
			if(m_lvwDCAOverview.SelectedItems.Count>0 && m_lvwDCAOverview.SelectedItems[0].Index>=0)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int nItemNo=this.m_lvwDCAOverview.SelectedItems[0].Index;
				string[] fileName=new string[1];
				// Hidden column 1 holds the key passed to GetBinaryFile; hidden column 2 holds the
				// file name used for display and for the XML output name.
				fileName[0]=this.m_lvwDCAOverview.Items[nItemNo].SubItems[1].Text;
				byte[] arrBytes=null;
				arrBytes = new BOArchive().GetBinaryFile(fileName);
				string displayFile=this.m_lvwDCAOverview.Items[nItemNo].SubItems[2].Text;
				string CountryCode = Globals.GetInstance().Culture;
				// The language file name, resource path and home folder are read from the
				// local-machine registry.
				string LanguageFilename = RegistryHandler.ReadValueLM("LanguageFileName", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				string CultureName = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				// Get the DateFormat of the Current Culture....
				string dateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                GenerateXMLStream.GenerateXMLStream objXMLFileStream = new GenerateXMLStream.GenerateXMLStream();
				string sb;
				string SecKeyPath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				string CodePageTech = Globals.GetInstance().Culture;
				// Falls back to the en-GB viewer resources when there is no resource file for the
				// current culture.
				if(!File.Exists(SecKeyPath+"\\XML\\FileViewerResources."+CodePageTech+".xml"))
				{
					CodePageTech = "en-GB";
				}
				sb=objXMLFileStream.GetDCXMLStream(arrBytes,CountryCode,LanguageFilename,CultureName,dateFormat,CodePageTech);
				// An empty result means the conversion produced nothing, and a generic error is
				// shown instead of the viewer.
				if (sb=="")
				{
					MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// The output name replaces everything from the last dot with .xml, so a file
					// named 'card.ddd' becomes card.xml in the XML folder under the home folder.
					int i = displayFile.LastIndexOf(".");
					string name = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common") + "\\XML\\" + displayFile.Substring(0, i) + ".xml";
					// The file is overwritten rather than appended and is written as UTF-8; the
					// using block closes it before the viewer opens it.
					using (TextWriter tw = new StreamWriter(name,false, System.Text.Encoding.UTF8)) 
					{
						tw.Write(sb);
					}

					// The viewer is modal, so the click handler returns only after it closes.
					UIDownloadFileViewer uiFileViewer = new UIDownloadFileViewer(name, displayFile);
					System.Windows.Forms.Cursor.Current = Cursors.Default;
					uiFileViewer.ShowDialog();					
				}
			}
		}
	}
}
