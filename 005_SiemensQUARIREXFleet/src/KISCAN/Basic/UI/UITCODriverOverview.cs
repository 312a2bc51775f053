/*
 * Shows a list of the charts of one driver at one site for one evaluation month, with each chart's
 * times, distance and consumption. Clicking a row opens that chart in the chart detail view. The
 * constructor builds the controls, picks the visible columns from settings and places the controls
 * into three panels supplied by the caller. The site combo, driver combo, month button, month text
 * box and SetParameters all lead to a BOTachograph.GetDriverOverview query, and each returned row
 * becomes one list item. ListViewLoad queries only while m_flag is true and m_flagLoad is false,
 * and m_flag is set only after a driver table has been read. Each row also carries hidden
 * sub-items after its visible cells, and the click handler reads them back to find the driver and
 * chart.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// The class derives only from object. It holds references to the caller's panels and replaces
    /// their child controls, so constructing an instance is what puts this view on screen.
    /// </summary>
    public class UITCODriverOverview
    {
        #region DataMembers
        /// <summary>
        /// The list shows details with column 0 holding only the source icon. The data columns
        /// chosen by settings follow it. After those, each row carries four sub-items with no
        /// header: driver code, chart code, chart data source and source. They are not shown, but
        /// DriverOverviewClick reads them.
        /// </summary>
        private ListView m_lvwDriveOverview;
        /// <summary>
        /// Holds four images in a fixed order: 0 chart details, 1 driver card, 2 vehicle unit, 3
        /// manual driver card. The icon pass after each load sets ImageIndex by these positions,
        /// and the mouse-move handler picks its tooltip text by the same positions.
        /// </summary>
        private ImageList m_imgDriverOverview;
        private Button m_cmdBack;
        private System.Windows.Forms.Button m_cmdMonthValue;
        private System.Windows.Forms.Label m_lblDriver;
        private System.Windows.Forms.Label m_lblStcEvaluationMonth;
        private System.Windows.Forms.Label m_lblStcSite;
        private System.Windows.Forms.ComboBox m_cboDriver;
        private System.Windows.Forms.ComboBox m_cboSiteList;
        private System.Windows.Forms.TextBox m_txtEdcMonthValue;
        private BOTachograph businessObj;
        /// <summary>
        /// ListViewLoad clears this tooltip's text on the list at the start of every call.
        /// ToolTipUsage creates a separate local ToolTip for the back button and does not touch
        /// this one.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();
	    /// <summary>
	    /// Holds one type tag per data column in column order, so the tag for list column n is at
	    /// index n-1. Column 0 is the icon column and has no tag. The tags used are DateTime,
	    /// string, StartTimeOnly, FinishTimeOnly, TimeSpan and int, and the column-click handler
	    /// picks its comparison from them.
	    /// </summary>
	    private ArrayList arrayList = null;
        /// <summary>
        /// This comparer sorts every column except start and finish time. Its SortingOrder is also
        /// the one ascending/descending toggle shared by all columns, including the two time
        /// columns.
        /// </summary>
        private ColumnSorter m_DriverListColumnSorter = new ColumnSorter();
        /// <summary>
        /// This comparer and the next are used only for the start and finish time columns, one for
        /// each direction. The column-click handler swaps between the two instances rather than
        /// setting a direction on one.
        /// </summary>
        private SortTimeAscending m_SortTimeAscending = new SortTimeAscending();
        private SortTimeDescending m_SortTimeDescending = new SortTimeDescending();
        private Panel m_NavigationPanel;
        private Panel m_CountryIdentifier;
        private Panel m_ContentPanel;
        private MainWindow appWindow;
        /// <summary>
        /// Width in pixels for most data columns. The icon column uses 20 pixels, and the chart
        /// start date and DAP columns use 73.
        /// </summary>
        private int columnwidth = 70;

        /// <summary>
        /// Gate for ListViewLoad. It stays false until a handler has read the driver table into
        /// m_lDriverCodeList. FillChartList clears it while setting the combo text, so the change
        /// event that raises does not reload.
        /// </summary>
        private bool m_flag = false;
        /// <summary>
        /// While true, the next ListViewLoad call runs no query and resets it to false, so setting
        /// it suppresses exactly one load. It is static, so every instance shares it.
        /// </summary>
        public static bool m_flagLoad = false;   //used for load function
        /// <summary>
        /// The site-combo handler does its work only while this is false. ListViewLoad resets it to
        /// false on every call.
        /// </summary>
        private bool m_flag1 = false;

        /// <summary>
        /// The month button reuses this dialog across clicks and seeds it with the current month
        /// text each time. The key-down path creates and disposes its own dialog instead.
        /// </summary>
        private DateDialog dt = new DateDialog();
        /// <summary>
        /// This line and the next are filled through ref parameters by DBGlobals.FillSiteCombo and
        /// FillDriverCombo. The driver code list, the no-driver checks and FillChartList's name
        /// lookup all read the KT_DRIVER table of the driver set.
        /// </summary>
        private DataSet m_SiteDS = null;
        private DataSet m_DriverDS = null;
        /// <summary>
        /// This line and the next hold the current site and driver codes as strings, and both are
        /// passed to the overview query. A row click converts the site code with Convert.ToInt32,
        /// so it must be numeric by then.
        /// </summary>
        private string m_strSiteCode = null;
        private string m_strDriverCode = null;
        /// <summary>
        /// These four tooltip texts belong to image indices 0 to 3 in that order. They are read
        /// from resources at the very end of the constructor and stay null until then.
        /// </summary>
        string strToolTip1 = null;
        string strToolTip2 = null;
        string strToolTip3 = null;
        string strToolTip4 = null;
        /// <summary>
        /// Rebuilt from KF_DRV_CODE each time the driver table is reloaded. Each code goes through
        /// Convert.ToUInt32, so a code that is not a non-negative whole number within 32 bits
        /// throws. The field is static, so it is shared by every instance.
        /// </summary>
        private static long[] m_lDriverCodeList;      //to store the driver code lists

        /// <summary>
        /// Maps row number to KF_DRV_CODE; the next three tables map it to KF_CHART_CODE,
        /// KF_CHART_DAT_SC and KF_SOURCE_DC. All four are cleared and refilled on every query. The
        /// icon pass reads them right after, and it relies on reader row n being list item n.
        /// </summary>
        Hashtable m_arrDriverCodes = new Hashtable();
        Hashtable m_arrDriverCodes1 = new Hashtable();
        Hashtable m_arrDriverCodes2 = new Hashtable();
        Hashtable m_arrDriverCodes3 = new Hashtable();

        /// <summary>
        /// FillChartList leaves the shown driver's "Surname,Forename" here, and that text is put
        /// into the driver combo.
        /// </summary>
        public static string strname = null;
        #endregion

        #region constructors
        /// <summary>
        /// Builds and lays out the view, fills the site combo, then tries a first load. The three
        /// panels are passed by ref, but only their references are stored and their child controls
        /// replaced. CommandBack_Clicked and DriverOverviewClick pass the same three references on
        /// to the next view.
        /// </summary>
        public UITCODriverOverview(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
        {
            appWindow = inAppWindow;
            m_NavigationPanel = inPanelContentNavBar;
            m_CountryIdentifier = inPanelCountryIdentifier;
            m_ContentPanel = inPanelContent;

            Logger.GetInstance().Log("Creating an Object for the Tachograph Data-Driver OverView", "UITCODriverOverview", "UITCODriverOverview.cs");
            businessObj = new BOTachograph();
            m_cmdBack = new Button();
            m_lvwDriveOverview = new ListView();
            m_imgDriverOverview = new ImageList();
            m_lblDriver = new Label();
            m_cboDriver = new ComboBox();
            m_cmdMonthValue = new Button();
            m_txtEdcMonthValue = new TextBox();
            m_lblStcEvaluationMonth = new Label();
            m_lblStcSite = new Label();
            m_cboSiteList = new ComboBox();
            //Add button to panel ("Panel in Form")
            m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
            // Each control's font name, size and colour come from the Globals tables under the key
            // of the panel it sits in. The size goes through double and then float. The same
            // pattern repeats below with the CountryIdentifier key.
            m_cmdBack.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_cmdBack.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // Icon files are loaded by appending the file name to the result of GetIconLocation,
            // so that path must already end with a separator. A missing file throws here and stops
            // construction.
            m_cmdBack.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "ARW04LT.ICO");
            m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            m_cmdBack.Location = new System.Drawing.Point(11, 7);
            m_cmdBack.Name = "m_cmdBack";
            m_cmdBack.Size = new System.Drawing.Size(68, 40);
            m_cmdBack.TabIndex = 39;
            m_cmdBack.Text = ResourceHandler.GetValue("TcoDO.Back", Globals.GetInstance().Culture);
            m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_cmdBack.Click += new System.EventHandler(CommandBack_Clicked);
            //
            //Add list control to Panel ("Panel in From")
            m_lvwDriveOverview.AllowColumnReorder = true;
            m_lvwDriveOverview.GridLines = true;
            m_lvwDriveOverview.Location = new System.Drawing.Point(7, 9);
            m_lvwDriveOverview.Name = "m_lvwDriveOverview";
            m_lvwDriveOverview.Size = new System.Drawing.Size(800, 300);
            m_lvwDriveOverview.SmallImageList = m_imgDriverOverview;
            m_lvwDriveOverview.LargeImageList = m_imgDriverOverview;
            m_lvwDriveOverview.TabIndex = 9;
            m_lvwDriveOverview.View = System.Windows.Forms.View.Details;
            // Clicking a header sorts by that column. Clicks on the icon column are ignored by the
            // handler.
            m_lvwDriveOverview.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(m_lvwDriveOverview_ColumnClicked);
            // A single click on a row opens that row's chart in the chart detail view.
            m_lvwDriveOverview.Click += new EventHandler(DriverOverviewClick);
            // On every mouse move, the row under the pointer gets a tooltip describing its source
            // icon.
            m_lvwDriveOverview.MouseMove += new MouseEventHandler(this.m_lvwDriveOverview_MouseMove);
            //

            //
            arrayList = new ArrayList();
            // The column list and the type-tag list grow together below. Each enabled setting adds
            // one header and one tag, so column n and arrayList[n-1] always describe the same
            // data.
            m_lvwDriveOverview.Items.Clear();
            // This unnamed 20-pixel column at index 0 is the icon column. It gets no tag in
            // arrayList, and the sort handler skips clicks on it.
            m_lvwDriveOverview.Columns.Add("", 20, HorizontalAlignment.Left);
            bool bShowDetails = false;
            // The DriverNameDO setting adds the chart start date column, tagged DateTime.
            // ListViewLoad and FillChartList read these same keys for every row and must fill
            // cells in this exact order, or values land under the wrong header. Example: with only
            // DriverCodeDO and DistanceDO on, the columns are icon, driver code and distance, and
            // each row fills items[1] and items[2].
            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DriverNameDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.ChartStartDate", Globals.GetInstance().Culture), 73, HorizontalAlignment.Left);
                arrayList.Add("DateTime");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DriverCodeDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DODriverCode", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                arrayList.Add("string");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["StartingTimeDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DOStartingTime", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                // Start and finish times get their own tags, so the column-click handler sends
                // them to the dedicated time comparers rather than the generic sorter.
                arrayList.Add("StartTimeOnly");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["FinishTimeDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DOFinishTime", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                arrayList.Add("FinishTimeOnly");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["shiftDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DOShift", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                // The shift, driving, active, passive, resting and DAP columns all carry the
                // TimeSpan tag, so the generic sorter compares them as durations.
                arrayList.Add("TimeSpan");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DrivingDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DODrivingTime", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                arrayList.Add("TimeSpan");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["ActiveDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DOActiveTime", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                arrayList.Add("TimeSpan");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["PassiveDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DOPassiveTime", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                arrayList.Add("TimeSpan");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["RestingDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DORestingTime", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                arrayList.Add("TimeSpan");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DAPDO"]);
            if (bShowDetails)   //changes done for field report 031007
            {
                // The DAP header text comes from the DriverOverview.DAPAbbr resource, and the
                // column is 73 pixels wide like the date column.
                string strDAP = ResourceHandler.GetValue("DriverOverview.DAPAbbr", Globals.GetInstance().Culture);
                m_lvwDriveOverview.Columns.Add(strDAP, 73, HorizontalAlignment.Left);
                arrayList.Add("TimeSpan");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DistanceDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DODistance", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                // Distance and consumption are tagged int. Their cells are filled with values
                // rounded to whole numbers, so they parse as integers when sorted.
                arrayList.Add("int");
            }

            bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["ConsumptionDO"]);
            if (bShowDetails)
            {
                m_lvwDriveOverview.Columns.Add(ResourceHandler.GetValue("SettingTCO.DOConsumption", Globals.GetInstance().Culture), columnwidth, HorizontalAlignment.Left);
                arrayList.Add("int");
            }

            //Add the ImageList to the Panel and bind images
            m_imgDriverOverview.ImageSize = new System.Drawing.Size(20, 16);
            m_imgDriverOverview.TransparentColor = System.Drawing.Color.Transparent;
            m_imgDriverOverview.Images.Add(System.Drawing.Image.FromFile(inAppWindow.GetIconLocation() + "Chart details.jpg"));
            m_imgDriverOverview.Images.Add(System.Drawing.Image.FromFile(inAppWindow.GetIconLocation() + "Details Driver Card.jpg"));
            m_imgDriverOverview.Images.Add(System.Drawing.Image.FromFile(inAppWindow.GetIconLocation() + "Details Vehicle Unit.jpg"));
            m_imgDriverOverview.Images.Add(System.Drawing.Image.FromFile(inAppWindow.GetIconLocation() + "Manual Details Driver Card.jpg"));
            m_lblDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblDriver.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            m_lblDriver.Location = new System.Drawing.Point(247, 13);
            m_lblDriver.Name = "m_lblDriver";
            m_lblDriver.Size = new System.Drawing.Size(78, 17);
            m_lblDriver.TabIndex = 21;
            m_lblDriver.Text = ResourceHandler.GetValue("TcoDO.Driver", Globals.GetInstance().Culture);
            m_lblDriver.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_cboDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_cboDriver.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            m_cboDriver.ItemHeight = 16;
            m_cboDriver.Location = new System.Drawing.Point(325, 11);
            // With the DropDownList style a driver can only be picked from the list. Setting Text,
            // as FillChartList does, selects the entry with that exact text and raises
            // SelectedIndexChanged.
            m_cboDriver.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboDriver.Name = "m_cboDriver";
            m_cboDriver.Size = new System.Drawing.Size(127, 24);
            m_cboDriver.TabIndex = 20;
            // A driver change reloads the list through ListViewLoad, subject to its m_flag and
            // m_flagLoad gate.
            m_cboDriver.SelectedIndexChanged += new System.EventHandler(this.m_cboDriver_SelectedIndexChanged);
            m_cboDriver.DropDown += new EventHandler(m_cboDriver_DropDown);
            // To change the content of the months in the month box
            m_cmdMonthValue.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
            m_cmdMonthValue.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "Change Month.JPG");
            m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
            m_cmdMonthValue.Name = "m_cmdMonthValue";
            m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
            m_cmdMonthValue.TabIndex = 19;
            m_cmdMonthValue.Click += new System.EventHandler(this.m_cmdMonthValue_Clicked);
            //To display the format Month and year
            m_txtEdcMonthValue.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_txtEdcMonthValue.Location = new System.Drawing.Point(113, 10);
            m_txtEdcMonthValue.Name = "m_txtEdcMonthValue";
            m_txtEdcMonthValue.Size = new System.Drawing.Size(106, 20);
            m_txtEdcMonthValue.TabIndex = 18;
            m_txtEdcMonthValue.Text = "";
            // The evaluation month is shared through SessionInfo. A stored value that is not blank
            // is reused.
            if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0)
            {
                m_txtEdcMonthValue.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
            }
            else
            {
                // The default is the current month name from CommonFunctions.GetMonthName, a comma
                // and the four-digit year, with no space. This is the same form the month handlers
                // write, and it is stored back so the key is never null afterwards.
                m_txtEdcMonthValue.Text = CommonFunctions.GetMonthName(System.DateTime.Now.Month) + "," + System.DateTime.Now.Year;
                Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEdcMonthValue.Text;
            }
            // Any key pressed in the month box opens the date dialog through ChangeDate, which
            // then overwrites the box with the chosen month.
            m_txtEdcMonthValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditEvaluationMonth);
            m_lblStcEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblStcEvaluationMonth.Location = new System.Drawing.Point(0, 11);
            m_lblStcEvaluationMonth.Name = "m_lblStcEvaluationMonth";
            m_lblStcEvaluationMonth.Size = new System.Drawing.Size(113, 17);
            m_lblStcEvaluationMonth.TabIndex = 17;
            m_lblStcEvaluationMonth.Text = ResourceHandler.GetValue("TcoDO.EvaluationMonth", Globals.GetInstance().Culture);
            m_lblStcEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_lblStcSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblStcSite.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            m_lblStcSite.Location = new System.Drawing.Point(453, 13);
            m_lblStcSite.Name = "m_lblStcSite";
            m_lblStcSite.Size = new System.Drawing.Size(69, 17);
            m_lblStcSite.TabIndex = 16;
            m_lblStcSite.Text = ResourceHandler.GetValue("TcoDO.Site", Globals.GetInstance().Culture);
            m_lblStcSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_cboSiteList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_cboSiteList.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            m_cboSiteList.ItemHeight = 16;
            m_cboSiteList.Location = new System.Drawing.Point(522, 10);
            m_cboSiteList.Name = "m_cboSiteList";
            m_cboSiteList.Size = new System.Drawing.Size(132, 24);
            m_cboSiteList.TabIndex = 15;
            m_cboSiteList.DropDownStyle = ComboBoxStyle.DropDownList;
            // The site handler is wired before the combo is filled, so a selection change made
            // during FillSiteCombo runs it at once. That path fills the driver combo and sets
            // m_flag before the first ListViewLoad below.
            m_cboSiteList.SelectedIndexChanged += new System.EventHandler(this.m_cboSiteList_SelectedIndexChanged);
            // The site code returned here is kept and passed to the driver fill and the overview
            // query until a site change replaces it.
            m_strSiteCode = DBGlobals.FillSiteCombo(m_cboSiteList, ref m_SiteDS);
            //

            //Visually add the panels to the main TabPage panel
            inPanelContent.SuspendLayout();
            // Clear removes whatever the previous view placed in the panel before this view's list
            // is added. Layout is suspended around the swap so the panel lays out once.
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_lvwDriveOverview });
            inPanelContent.ResumeLayout();

            inPanelContentNavBar.SuspendLayout();
            inPanelContentNavBar.Controls.Clear();
            // The navigation bar gets only the back button.
            inPanelContentNavBar.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_cmdBack });
            inPanelContentNavBar.ResumeLayout();
            
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            // The country identifier panel hosts the month label, month button, month box, and the
            // site and driver selectors with their labels.
            inPanelCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_lblStcEvaluationMonth, this.m_cmdMonthValue, this.m_txtEdcMonthValue, this.m_lblStcSite, this.m_cboSiteList, this.m_cboDriver, this.m_lblDriver });
            inPanelCountryIdentifier.ResumeLayout();
            // Help requests made while this view is shown use the TDO help topic.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["TDO"]);
            ToolTipUsage();
            // This first load fills the list only if the site fill above already set m_flag.
            // Otherwise ListViewLoad returns without querying.
            ListViewLoad(); //was calling business layer's listviewload method - want to call our own from here
            // Tooltip texts are read after the first load because only the mouse-move handler uses
            // them.
            strToolTip1 = ResourceHandler.GetValue("TcoDO.IconToolTip0", Globals.GetInstance().Culture);
            strToolTip2 = ResourceHandler.GetValue("TcoDO.IconToolTip1", Globals.GetInstance().Culture);
            strToolTip3 = ResourceHandler.GetValue("TcoDO.IconToolTip2", Globals.GetInstance().Culture);
            strToolTip4 = ResourceHandler.GetValue("TcoDO.IconToolTip3", Globals.GetInstance().Culture);
        }
        #endregion constructors
        /// <methodName>LoadTCODriverList</methodName>
        /// <createDate>11/08/2005</createDate>
        public void LoadTCODriverList(string drivername)
        {
        }
        /// <methodName>m_cboSiteList_SelectedIndexChanged</methodName>
        /// <createDate>11/08/2005</createDate>
        private void m_cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // All of the handler's work runs only while m_flag1 is false.
            if (!m_flag1)
            {
            // Reads the new site code, then refills the driver combo for that site. Refilling can
            // change the driver selection and call ListViewLoad before m_flag is set below.
            m_strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSiteList, m_SiteDS);
            m_strDriverCode = DBGlobals.FillDriverCombo(m_strDriverCode, m_cboDriver, m_strSiteCode, ref m_DriverDS);

            // An empty driver table empties the list and stops with a message. m_flag and
            // m_lDriverCodeList are left as they were.
            int driverRecordCount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
            if (driverRecordCount == 0)
            {
                m_lvwDriveOverview.Items.Clear(); 
                MessageBox.Show(ResourceHandler.GetValue("TcoFS.NoDriver", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (driverRecordCount != 0)
            {
                driverRecordCount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                string[] strDriverCode = new string[driverRecordCount];
                // The code list is sized to the driver table. Every KF_DRV_CODE must be numeric,
                // or Convert.ToUInt32 throws and the handler ends here with m_flag unchanged.
                m_lDriverCodeList = new long[m_DriverDS.Tables["KT_DRIVER"].Rows.Count];
                string strname = null;
                for (int DriverRecordIndex = 0; DriverRecordIndex < driverRecordCount; DriverRecordIndex++)
                {
                    string strDrivercode = "";
                    strDrivercode = m_DriverDS.Tables["KT_DRIVER"].Rows[DriverRecordIndex]["KF_DRV_CODE"].ToString();
                    m_lDriverCodeList[DriverRecordIndex] = Convert.ToUInt32(strDrivercode);
                }
                // Opens the ListViewLoad gate. This handler does not load itself; a later driver,
                // month or row action does.
                m_flag = true;
            }
            }
        }

        /// <methodName>m_cboDriver_SelectedIndexChanged</methodName>
        /// <createDate>11/08/2005</createDate>
        private void m_cboDriver_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reloads for the newly selected driver, subject to the gate in ListViewLoad.
            ListViewLoad();
        }
        /// <methodName> ListViewLoad</methodName>
        /// <createDate>11/08/2005</createDate>
        private void ListViewLoad()
        {
            // Queries only when m_flag is true and m_flagLoad is false, using the selected driver,
            // the month text and the current site code. Each reader row becomes one item, and
            // after the reader is closed a second pass sets each row's icon. Failures are logged
            // and shown as a message, and the list keeps any rows added before the failure.
            try
            {
                // The previous cursor is saved so it can be put back once the load has run.
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // Clears tooltip text left on the list by an earlier load.
                toolTip1.SetToolTip(m_lvwDriveOverview, "");
                m_flag1 = false;
                // m_flag is true once a driver table has been read, and m_flagLoad being true
                // skips this one call.
                if ((m_flag) && !m_flagLoad) //dated grid changed so it is loaded from here, not from choosing driver
                {
                    m_flagLoad = false;
                    // The driver code is taken from the combo's current selection and m_DriverDS,
                    // replacing the stored one.
                    m_strDriverCode = DBGlobals.GetSelectedDriverCode(m_cboDriver, m_DriverDS);
                    m_lvwDriveOverview.Items.Clear();
                    // The month is passed to the query as the exact text in the box, in the
                    // month-name, comma, year form that the month handlers write.
                    string strMonthYear = m_txtEdcMonthValue.Text;
                    // This local BOTachograph serves both the overview query and the card status
                    // lookups in the icon pass.
                    BOTachograph businessObj = new BOTachograph();
                    SqlDataReader dataReader = null;
                    // Same no-driver check as in the handlers, since this can run after the driver
                    // table was reloaded empty.
                    int drivercount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                    if (drivercount == 0)
                    {
                        m_lvwDriveOverview.Items.Clear();
                        MessageBox.Show(ResourceHandler.GetValue("TcoFS.NoDriver", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // The sorter is removed while rows are added so each Add appends at the end.
                    // The code below relies on the item at position index being the row just
                    // added, and on row n matching entry n of the four hashtables. The finally
                    // block assigns the saved sorter back, which re-sorts the list by the last
                    // chosen column.
                    IComparer savedSorter = m_lvwDriveOverview.ListViewItemSorter;
                    m_lvwDriveOverview.ListViewItemSorter = null;
                    try
                    {
                        // A return value of 0 means the reader was opened. Any other value is
                        // treated as a failure, with no reader to read.
                        int retVal = businessObj.GetDriverOverview(m_strDriverCode, strMonthYear, m_strSiteCode, ref dataReader);
                        if (retVal == 0) // in case of no exception
                        {
                            // The field count sizes each row's string array. It must leave one
                            // slot for the icon column, one for each enabled column and four for
                            // the hidden values.
                            int iFieldCount = dataReader.FieldCount;
                            if (dataReader.HasRows)
                            {
                                #region changes done on 04/10/2007
                                // index counts rows read. It is both the list position of the new
                                // item and the key in the four hashtables, and keys never repeat
                                // because the tables are cleared first and index only grows.
                                int index = 0;
                                m_arrDriverCodes.Clear();
                                m_arrDriverCodes1.Clear();
                                m_arrDriverCodes2.Clear();
                                m_arrDriverCodes3.Clear();
                                while (dataReader.Read())
                                {
                                    string[] items = new string[iFieldCount + 1];
                                    // i is the next slot to fill. It starts at 1 because slot 0 is
                                    // the icon column's text, which stays null.
                                    int i = 1;
                                    int count = 0;
                                    bool bShowDetails = false;
                                    // Each setting is read again for every row and checked in the
                                    // same order the constructor added columns, so the cells line
                                    // up with the headers.
                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DriverNameDO"]);
                                    if (bShowDetails)
                                    {
                                        // A null chart start date yields DBNull's text, which is
                                        // an empty string.
                                        object obj = dataReader["KF_CHART_ST_DT"];
                                        if (obj != System.DBNull.Value)
                                        {
                                            DateTime sdate = Convert.ToDateTime((dataReader["KF_CHART_ST_DT"]));
                                            items[i] = CommonFunctions.DateToString(sdate);
                                        }
                                        else
                                        {
                                            items[i] = (dataReader["KF_CHART_ST_DT"]).ToString();
                                        }
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DriverCodeDO"]);
                                    if (bShowDetails)
                                    {
                                        items[i] = (dataReader["DrvIdNo"]).ToString();
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["StartingTimeDO"]);
                                    if (bShowDetails)
                                    {
                                        // A present start time is first converted to DateTime, so
                                        // a value that cannot be converted throws and ends the
                                        // load. The cell itself is formatted from the raw text. A
                                        // null value goes through the two-argument
                                        // FormatTimeString with 0.
                                        object obj = dataReader["ChartStTm"];
                                        if (obj != System.DBNull.Value)
                                        {
                                            DateTime starTime = Convert.ToDateTime((dataReader["ChartStTm"]));
                                            items[i] = CommonFunctions.FormatTimeString((dataReader["ChartStTm"]).ToString());
                                            i++;
                                            count++;
                                        }
                                        else
                                        {
                                            items[i] = CommonFunctions.FormatTimeString((dataReader["ChartStTm"]).ToString(), 0);
                                            i++;
                                            count++;
                                        }
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["FinishTimeDO"]);
                                    if (bShowDetails)
                                    {
                                        // The finish time follows the same rules as the start
                                        // time.
                                        object obj = dataReader["ChartFnTm"];
                                        if (obj != System.DBNull.Value)
                                        {
                                            DateTime finishTime = Convert.ToDateTime((dataReader["ChartFnTm"]));
                                            items[i] = CommonFunctions.FormatTimeString((dataReader["ChartFnTm"]).ToString());
                                            i++;
                                            count++;
                                        }
                                        else
                                        {
                                            items[i] = CommonFunctions.FormatTimeString((dataReader["ChartFnTm"]).ToString(), 0);
                                            i++;
                                            count++;
                                        }
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["shiftDO"]);
                                    if (bShowDetails)
                                    {
                                        // Total shift, driving, active, passive, resting and DAP
                                        // times are passed to FormatTimeString as text, nulls
                                        // included.
                                        items[i] = CommonFunctions.FormatTimeString(((dataReader["TotShift"]).ToString()));
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DrivingDO"]);
                                    if (bShowDetails)
                                    {
                                        items[i] = CommonFunctions.FormatTimeString(((dataReader["TotDrv"]).ToString()));
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["ActiveDO"]);
                                    if (bShowDetails)
                                    {
                                        items[i] = CommonFunctions.FormatTimeString(((dataReader["TotAct"]).ToString()));
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["PassiveDO"]);
                                    if (bShowDetails)
                                    {
                                        items[i] = CommonFunctions.FormatTimeString(((dataReader["TotPass"]).ToString()));
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["RestingDO"]);
                                    if (bShowDetails)
                                    {
                                        items[i] = CommonFunctions.FormatTimeString(((dataReader["TotRest"]).ToString()));
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DAPDO"]);
                                    if (bShowDetails)   //changes done for field report
                                    {
                                        items[i] = CommonFunctions.FormatTimeString(((dataReader["DAP"]).ToString()));
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DistanceDO"]);
                                    if (bShowDetails)
                                    {
                                        // Distance is rounded with decimal.Round, which sends
                                        // halves to the even neighbour: 12.5 becomes 12 and 13.5
                                        // becomes 14. A null distance gives an empty cell.
                                        if (dataReader["KF_DRV_DST"] != System.DBNull.Value)
                                        {
                                            decimal distance = decimal.Round(Convert.ToDecimal((dataReader["KF_DRV_DST"]).ToString()), 0);
                                            items[i] = distance.ToString();
                                        }
                                        else
                                        {
                                            items[i] = "";
                                        }
                                        i++;
                                        count++;
                                    }

                                    bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["ConsumptionDO"]);
                                    if (bShowDetails)
                                    {
                                        // Like distance, a missing consumption gives an empty
                                        // cell.
                                        if (dataReader["KF_FL_USD"] != System.DBNull.Value)
                                        {
                                            // Rounded the same way as distance: 7.5 becomes 8 and
                                            // 6.5 becomes 6.
                                            decimal consumption = decimal.Round(Convert.ToDecimal((dataReader["KF_FL_USD"]).ToString()), 0);
                                            items[i] = consumption.ToString();
                                        }
                                        else
                                        {
                                            items[i] = "";
                                        }
                                        i++;
                                        count++;
                                    }

                                    // After the visible cells come four hidden values in fixed
                                    // order: driver code, chart code, chart data source and
                                    // source. Their slot numbers depend on how many columns are
                                    // shown, and DriverOverviewClick finds the first two by the
                                    // column count. Example: with three data columns,
                                    // Columns.Count is 4, so the driver code is sub-item 4 and the
                                    // chart code sub-item 5.
                                    items[i] = (dataReader["KF_DRV_CODE"]).ToString();
                                    i++;
                                    count++;
                                    // The same four values are also kept in the hashtables by row
                                    // number, as raw reader objects, so a DBNull source can still
                                    // be told apart later.
                                    m_arrDriverCodes.Add(index, dataReader["KF_DRV_CODE"]);
                                    items[i] = (dataReader["KF_CHART_CODE"]).ToString();
                                    i++;
                                    count++;
                                    m_arrDriverCodes1.Add(index, dataReader["KF_CHART_CODE"]);
                                    items[i] = (dataReader["KF_CHART_DAT_SC"]).ToString();
                                    i++;
                                    count++;
                                    m_arrDriverCodes2.Add(index, dataReader["KF_CHART_DAT_SC"]);
                                    items[i] = (dataReader["KF_SOURCE_DC"]).ToString();
                                    i++;
                                    count++;
                                    m_arrDriverCodes3.Add(index, dataReader["KF_SOURCE_DC"]);

                                    // The first string becomes the item text and the rest become
                                    // sub-items. The image index of -1 is replaced with 0 on the
                                    // next lines, so every row starts with the chart details icon.
                                    ListViewItem item = new ListViewItem(items, -1);
                                    m_lvwDriveOverview.Items.Add(item);
                                    m_lvwDriveOverview.Items[index].ImageIndex = 0;
                                    index++;
                                }
                                // The reader is closed before the icon pass, which runs further
                                // queries through GetCardStatus.
                                dataReader.Close();
                                // The icon pass walks every list item and looks up its row's
                                // values in the hashtables by the same position.
                                for (int iRow = 0; iRow < m_lvwDriveOverview.Items.Count; iRow++)
                                {
                                    // The chart data source, KF_CHART_DAT_SC, picks the icon.
                                    // Whether KF_SOURCE_DC is null decides if a vehicle unit row
                                    // needs a card status lookup.
                                    int iSourceDc = Convert.ToInt32(m_arrDriverCodes2[iRow]);
                                    string strSource = "";
                                    string strCardStatus = "";
                                    DataSet ds = null;
                                    if (m_arrDriverCodes3[iRow] == System.DBNull.Value)
                                        strSource = "N";
                                    else
                                        strSource = "Y";
                                    // Card status is fetched for data source 2, and for data
                                    // source 4 when the source is not null. The first cell of the
                                    // first result row is then compared with "Y", and an empty
                                    // result throws and ends the load with the error message.
                                    if ((iSourceDc == 2) || ((iSourceDc == 4) && (strSource == "Y")))
                                    {
                                        //Check if it is vu data or manual CARD DATA
                                        businessObj.GetCardStatus(Convert.ToInt32(m_arrDriverCodes1[iRow]), ref ds);
                                        strCardStatus = ds.Tables[0].Rows[0][0].ToString();
                                    }
                                    // Example: data source 2 with status "Y" gets image 3 and with
                                    // any other status image 1. Data source 4 gets image 2
                                    // whatever its status, and 0, 1, 16 and 17 get image 0.
                                    switch (iSourceDc)
                                    {
                                        case 0://manual
                                        case 1://co driver card
                                        case 16://edited in vu
                                        case 17://vu
                                            m_lvwDriveOverview.Items[iRow].ImageIndex = 0;
                                            break;
                                        case 2://driver card
                                            if (strCardStatus == "Y")
                                            { m_lvwDriveOverview.Items[iRow].ImageIndex = 3; }
                                            else
                                            { m_lvwDriveOverview.Items[iRow].ImageIndex = 1; }
                                            break;
                                        case 4://vehicle unit(VU)
                                            m_lvwDriveOverview.Items[iRow].ImageIndex = 2;
                                            break;
                                        // Any other data source keeps the image 0 given while its
                                        // row was read.
                                        default://Source 3 is graphic chart no image
                                            break;
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // With no rows the reader is only closed, and the list stays empty
                                // from the earlier Clear.
                                dataReader.Close();
                            }
                        }
                        else if (retVal != 0) // in case of any exception
                        {
                            //Error occured while executing the query
                            Logger.GetInstance().Log("Error :+Problem with dataReader", "ListViewLoad", "UITCODriverOverview.cs");
                            // A failed query shows the generic load failure text. FillChartList
                            // instead shows ErrorHandler's message for the return value.
                            MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Error retrieving data from SqlDataReader
                        Logger.GetInstance().Log("Error :" + ex.Message, "ListViewLoad", "UITCODriverOverview.cs");
                        MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Runs on every path: it closes a reader left open by an exception and
                        // puts back the sorter saved before the rows were added.
                        if (dataReader != null && !dataReader.IsClosed) dataReader.Close();
                        m_lvwDriveOverview.ListViewItemSorter = savedSorter;
                    }
                }
                else
                {
                    // When the gate is closed, any set m_flagLoad is consumed here, so the next
                    // call loads again if m_flag is true.
                    m_flagLoad = false;
                    return;
                }
                // The saved cursor is put back only on the path that passed the gate.
                Cursor.Current = currentCursor;
            }
            catch (Exception exp)
            {
                // Failures outside the query block, such as a missing KT_DRIVER table, are logged
                // and reported the same way.
                Logger.GetInstance().Log("Error :" + exp.Message, "ListViewLoad", "UITCODriverOverview.cs");
                MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }//END ListViewLoad

        /// <methodName>ToolTipUsage</methodName>
        /// <createDate>11/08/2005</createDate>
        private void ToolTipUsage()
        {
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UITCODriverOverview.cs");
                // Runs only when the Hint setting is on. The ToolTip created below is local and
                // separate from the toolTip1 field.
                bool bShowHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (bShowHint)
                {
                    ToolTip toolTip1 = new ToolTip();
                    // Set up the delays for the ToolTip.
                    toolTip1.AutoPopDelay = 5000;
                    // Delays are in milliseconds: the tip appears after 10, stays 5000, and waits
                    // 500 before showing again when the pointer moves to another control.
                    toolTip1.InitialDelay = 10;
                    toolTip1.ReshowDelay = 500;
                    // Force the ToolTip text to be displayed whether or not the form is active.
                    toolTip1.ShowAlways = true;

                    // Set up the ToolTip text for the Button.
                    toolTip1.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("TcoDO.BackTip", Globals.GetInstance().Culture));
                }
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "ToolTipUsage", "UITCODriverOverview.cs");
                // A failure here shows only the TcoDO.ToolTip resource text, and construction
                // carries on.
                MessageBox.Show(ResourceHandler.GetValue("TcoDO.ToolTip", Globals.GetInstance().Culture));
            }
        }

        /// <methodName>m_cmdMonthValue_Clicked</methodName>
        /// <createDate>11/08/2005</createDate>
        private void m_cmdMonthValue_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The dialog is seeded with the month text currently shown, with 1 as SetMonth's
                // second argument.
                string strDate = m_txtEdcMonthValue.Text;
                dt.SetMonth(strDate, 1);
                // After the dialog closes, its year and month are read without checking how it was
                // closed.
                dt.ShowDialog();
                string strYear = dt.GetYear().ToString();
                // The month name is looked up under "EvaluationMonth." plus the dialog's month
                // string, trimmed, then joined to the year with a comma.
                string strMonth = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
                m_txtEdcMonthValue.Text = strMonth.Trim() + "," + strYear;
                // SessionInfo is updated only when the key already holds a value, which the
                // constructor ensures when it runs.
                if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
                {
                    Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEdcMonthValue.Text;
                }
                // Refills the driver combo for the current site and publishes the resulting driver
                // code as SessionInfo["Driver"].
                m_strDriverCode = DBGlobals.FillDriverCombo(m_strDriverCode, m_cboDriver, m_strSiteCode, ref m_DriverDS);
                Globals.GetInstance().SessionInfo["Driver"] = m_strDriverCode;
                // The no-driver check, code list rebuild and m_flag update match the site handler,
                // so the ListViewLoad call below can pass its gate.
                int driverRecordCount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                if (driverRecordCount == 0)
                {
                    m_lvwDriveOverview.Items.Clear(); 
                    MessageBox.Show(ResourceHandler.GetValue("TcoFS.NoDriver", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (driverRecordCount != 0)
                {
                    driverRecordCount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                    string[] strDriverCode = new string[driverRecordCount];
                    m_lDriverCodeList = new long[m_DriverDS.Tables["KT_DRIVER"].Rows.Count];
                    string strname = null;
                    for (int DriverRecordIndex = 0; DriverRecordIndex < driverRecordCount; DriverRecordIndex++)
                    {
                        string strDrivercode = "";

                        strDrivercode = m_DriverDS.Tables["KT_DRIVER"].Rows[DriverRecordIndex]["KF_DRV_CODE"].ToString();
                        m_lDriverCodeList[DriverRecordIndex] = Convert.ToUInt32(strDrivercode);
                    }
                    m_flag = true;
                }
                // Unlike the site handler, this method loads explicitly, so a month change reloads
                // even when the driver selection is unchanged.
                ListViewLoad();
            }
            catch (Exception exp)
            {
                // Any failure, including a non-numeric driver code, is logged and reported with
                // the TcoDO.DateDialog text.
                Logger.GetInstance().Log("Error :" + exp.Message, "m_cmdMonthValue_Clicked", "UITCODriverOverview.cs");
                MessageBox.Show(ResourceHandler.GetValue("TcoDO.DateDialog", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }//End MonthValue_Clicked()

        /// <methodName>CommandBack_Clicked</methodName>
        /// <createDate>11/08/2005</createDate>
        private void CommandBack_Clicked(Object sender, System.EventArgs e)
        {
            // Selects the FleetSummary node in the main window, then builds the fleet summary view
            // on the same three panels. The new object is not kept here.
            appWindow.SelectNode("FleetSummary");
            UITCOFleetSummary ChartDetailPanel = new UITCOFleetSummary(appWindow, ref m_ContentPanel, ref m_NavigationPanel, ref m_CountryIdentifier);
        }

        /// <methodName>m_lvwDriveOverview_ColumnClicked</methodName>
        /// <createDate>11/08/2005</createDate>
        private void m_lvwDriveOverview_ColumnClicked(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // The tag for column n is arrayList[n-1]; column 0 has no tag.
            if (e.Column > 0) //don't sort primary first column - clicking this column crashes windows
            {
                // Chooses the comparison type for the generic sorter. The DateTime, TimeSpan and
                // int tags map to those types, and every other tag maps to string, start and
                // finish times included.
                if (arrayList.Count > 0)
                {
                    if (((string)arrayList[e.Column - 1]).Equals("DateTime"))
                        m_DriverListColumnSorter.DataType = typeof(DateTime);
                    else if (((string)arrayList[e.Column - 1]).Equals("TimeSpan"))
                        m_DriverListColumnSorter.DataType = typeof(TimeSpan);
                    else if (((string)arrayList[e.Column - 1]).Equals("int"))
                        m_DriverListColumnSorter.DataType = typeof(int);
                    else
                        m_DriverListColumnSorter.DataType = typeof(string);
                }
                else
                    m_DriverListColumnSorter.DataType = typeof(string);

                // One direction flag serves every column, and each click flips it. Clicking a
                // different column therefore continues from the last direction: if the flag is not
                // Descending, the click makes it Descending.
                if (m_DriverListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending)
                {
                    m_DriverListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
                }
                else
                {
                    m_DriverListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
                }

                m_DriverListColumnSorter.ColumnIndex = e.Column;
                
                // Start and finish time columns use the dedicated comparers, and SetCoulmn tells
                // them which sub-item to compare. Assigning ListViewItemSorter sorts the list when
                // the new comparer differs from the one in place, so this branch has no Sort call.
                if (((string)arrayList[e.Column - 1]).Equals("StartTimeOnly") || ((string)arrayList[e.Column - 1]).Equals("FinishTimeOnly"))
                {
                    if (m_DriverListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Ascending)
                    {
                        m_SortTimeAscending.SetCoulmn(e.Column);
                        m_lvwDriveOverview.ListViewItemSorter = m_SortTimeAscending;                
                    }
                    else
                    {
                        m_SortTimeDescending.SetCoulmn(e.Column);
                        m_lvwDriveOverview.ListViewItemSorter = m_SortTimeDescending;                
                    }
                }
                else
                {
                    // For other columns, assigning the generic sorter sorts when it replaces
                    // another comparer. The explicit Sort covers the case where it was already
                    // assigned.
                    m_DriverListColumnSorter.ColumnIndex = e.Column;
                    m_lvwDriveOverview.ListViewItemSorter = m_DriverListColumnSorter;
                    m_lvwDriveOverview.Sort();
                }
            }
        }//END m_lvwDriveOverview_ColumnClicked

        /// <summary>
        /// This method is to set the parameters for the second call
        /// </summary>
        /// <methodName>SetParameters</methodName>
        /// <createDate>16/08/2005</createDate>
        public void SetParameters(string drivercode, string month)
        {
            // Lets another view show a given driver and month. The code is stored first because
            // FillChartList's driver lookup, name match and query all use m_strDriverCode.
            m_strDriverCode = drivercode;
                              
            // The month must be in the month-name, comma, year text form that this view writes
            // into its month box, since it is passed straight to the query.
            FillChartList(drivercode,month);
        }//End SetParameters

        /// <methodName>FillChartList</methodName>
        /// <createDate>22/08/2005</createDate>
        private void FillChartList(string drivername, string month)
        {
            try
            {
                // Rebuilds both combos and loads the list for m_strDriverCode and the given month,
                // going around the ListViewLoad gate. The site code for the query is read back
                // from the site combo after it is refilled. m_flag ends true whatever happens in
                // the inner block, so later combo changes load through ListViewLoad.
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                Logger.GetInstance().Log("Loading the ListView", "m_cboSiteList_SelectedIndexChanged", "UITCODriverOverview.cs");
                // Refilling the site combo can raise the site handler, which may refill the driver
                // combo and load the list before the steps below run.
                m_strSiteCode = DBGlobals.FillSiteCombo(m_cboSiteList, ref m_SiteDS);
                m_strDriverCode = DBGlobals.FillDriverCombo(m_strDriverCode, m_cboDriver, m_strSiteCode, ref m_DriverDS);
                // There is no empty-table check here; with no drivers the loop does nothing and
                // the query still runs.
                int driverRecordCount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                string[] strDriverCode = new string[driverRecordCount];
                m_lDriverCodeList = new long[m_DriverDS.Tables["KT_DRIVER"].Rows.Count];
                int nTemp = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                string[] aDriverName = new string[nTemp];
                // Same code list rebuild as in the handlers, plus the name lookup for the combo
                // text.
                for (int i = 0; i < nTemp; i++)
                {
                    string strFNTemp = m_DriverDS.Tables["KT_DRIVER"].Rows[i]["KF_FOR_NM"].ToString();
                    string strSNTemp = m_DriverDS.Tables["KT_DRIVER"].Rows[i]["KF_SUR_NM"].ToString();
                    // The combo text is "Surname,Forename" of the driver row whose code matches
                    // the driver being shown.
                    string strNameTemp = strSNTemp + ',' + strFNTemp;
                    if (m_DriverDS.Tables["KT_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString() == m_strDriverCode)
                        strname = strNameTemp;
                    string strDrivercode = m_DriverDS.Tables["KT_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString();
                    m_lDriverCodeList[i] = Convert.ToUInt32(strDrivercode);
                }
                // m_flag is cleared before the combo text and month are set, so the change events
                // they raise do not call ListViewLoad with half-set state. It is set again once
                // the chart query has finished.
                m_flag = false;
                m_cboDriver.Text = strname;
                // Setting the month text triggers no reload, since the box reacts only to key
                // presses.
                m_txtEdcMonthValue.Text = month;
                string strChangedSiteCode = null; //so chart list returns when same evaluations but different sites chosen in both views
                strChangedSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSiteList, m_SiteDS);
                BOTachograph businessObj = new BOTachograph();
                SqlDataReader dataReader = null;
                // The list is cleared before the query, so a failed query leaves it empty.
                m_lvwDriveOverview.Items.Clear();
                try
                {
                    // Rows are converted exactly as in ListViewLoad. The two copies must stay in
                    // step with each other and with the headers built in the constructor when
                    // columns change.
                    int retVal = businessObj.GetDriverOverview(m_strDriverCode, month, strChangedSiteCode, ref dataReader);
                    if (retVal == 0) // in case of no exception
                    {
                        int iFieldCount = dataReader.FieldCount;
                        if (dataReader.HasRows)
                        {
                            #region changes done on 04/10/2007
                            int index = 0;
                            m_arrDriverCodes.Clear();
                            m_arrDriverCodes1.Clear();
                            m_arrDriverCodes2.Clear();
                            m_arrDriverCodes3.Clear();
                            while (dataReader.Read())
                            {
                                string[] items = new string[iFieldCount + 1];
                                int i = 1;
                                int count = 0;
                                bool bShowDetails = false;
                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DriverNameDO"]);
                                if (bShowDetails)
                                {
                                    object obj = dataReader["KF_CHART_ST_DT"];
                                    if (obj != System.DBNull.Value)
                                    {
                                        DateTime sdate = Convert.ToDateTime((dataReader["KF_CHART_ST_DT"]));
                                        items[i] = CommonFunctions.DateToString(sdate);
                                    }
                                    else
                                    {
                                        items[i] = (dataReader["KF_CHART_ST_DT"]).ToString();
                                    }
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DriverCodeDO"]);
                                if (bShowDetails)
                                {
                                    items[i] = (dataReader["DrvIdNo"]).ToString();
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["StartingTimeDO"]);
                                if (bShowDetails)
                                {
                                    object obj = dataReader["ChartStTm"];
                                    if (obj != System.DBNull.Value)
                                    {
                                        DateTime starTime = Convert.ToDateTime((dataReader["ChartStTm"]));
                                        items[i] = CommonFunctions.FormatTimeString((dataReader["ChartStTm"]).ToString());
                                        i++;
                                        count++;
                                    }
                                    else
                                    {
                                        items[i] = CommonFunctions.FormatTimeString((dataReader["ChartStTm"]).ToString(), 0);
                                        i++;
                                        count++;
                                    }
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["FinishTimeDO"]);
                                if (bShowDetails)
                                {
                                    object obj = dataReader["ChartFnTm"];
                                    if (obj != System.DBNull.Value)
                                    {
                                        DateTime finishTime = Convert.ToDateTime((dataReader["ChartFnTm"]));
                                        items[i] = CommonFunctions.FormatTimeString((dataReader["ChartFnTm"]).ToString());
                                        i++;
                                        count++;
                                    }
                                    else
                                    {
                                        items[i] = CommonFunctions.FormatTimeString((dataReader["ChartFnTm"]).ToString(), 0);
                                        i++;
                                        count++;
                                    }
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["shiftDO"]);
                                if (bShowDetails)
                                {
                                    items[i] = CommonFunctions.FormatTimeString(((dataReader["TotShift"]).ToString()));
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DrivingDO"]);
                                if (bShowDetails)
                                {
                                    items[i] = CommonFunctions.FormatTimeString(((dataReader["TotDrv"]).ToString()));
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["ActiveDO"]);
                                if (bShowDetails)
                                {
                                    items[i] = CommonFunctions.FormatTimeString(((dataReader["TotAct"]).ToString()));
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["PassiveDO"]);
                                if (bShowDetails)
                                {
                                    items[i] = CommonFunctions.FormatTimeString(((dataReader["TotPass"]).ToString()));
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["RestingDO"]);
                                if (bShowDetails)
                                {
                                    items[i] = CommonFunctions.FormatTimeString(((dataReader["TotRest"]).ToString()));
                                    i++; 
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DAPDO"]);
                                if (bShowDetails)   //changes done for field report
                                {
                                    items[i] = CommonFunctions.FormatTimeString(((dataReader["DAP"]).ToString()));
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["DistanceDO"]);
                                if (bShowDetails)
                                {
                                    if (dataReader["KF_DRV_DST"] != System.DBNull.Value)
                                    {
                                        decimal distance = decimal.Round(Convert.ToDecimal((dataReader["KF_DRV_DST"]).ToString()), 0);
                                        items[i] = distance.ToString();
                                    }
                                    else
                                    {
                                        items[i] = "";
                                    }
                                    i++;
                                    count++;
                                }

                                bShowDetails = Convert.ToBoolean(Globals.GetInstance().Settings["ConsumptionDO"]);
                                if (bShowDetails)
                                {
                                    if (dataReader["KF_FL_USD"] != System.DBNull.Value)
                                    {
                                        decimal consumption = decimal.Round(Convert.ToDecimal((dataReader["KF_FL_USD"]).ToString()), 0);
                                        items[i] = consumption.ToString();
                                    }
                                    else
                                    {
                                        items[i] = "";
                                    }
                                    i++;
                                    count++;
                                }

                                items[i] = (dataReader["KF_DRV_CODE"]).ToString();
                                i++;
                                count++;
                                m_arrDriverCodes.Add(index, dataReader["KF_DRV_CODE"]);
                                items[i] = (dataReader["KF_CHART_CODE"]).ToString();
                                i++;
                                count++;
                                m_arrDriverCodes1.Add(index, dataReader["KF_CHART_CODE"]);
                                items[i] = (dataReader["KF_CHART_DAT_SC"]).ToString();
                                i++;
                                count++;
                                m_arrDriverCodes2.Add(index, dataReader["KF_CHART_DAT_SC"]);
                                items[i] = (dataReader["KF_SOURCE_DC"]).ToString();
                                i++;
                                count++;
                                m_arrDriverCodes3.Add(index, dataReader["KF_SOURCE_DC"]);

                                ListViewItem item = new ListViewItem(items, -1);
                                m_lvwDriveOverview.Items.Add(item);
                                m_lvwDriveOverview.Items[index].ImageIndex = 0;
                                index++;
                            }
                            dataReader.Close();
                            for (int iRow = 0; iRow < m_lvwDriveOverview.Items.Count; iRow++)
                            {
                                int iSourceDc = Convert.ToInt32(m_arrDriverCodes2[iRow]);
                                string strSource = "";
                                string strCardStatus = "";
                                DataSet ds = null;
                                if (m_arrDriverCodes3[iRow] == System.DBNull.Value)
                                    strSource = "N";
                                else
                                    strSource = "Y";
                                if ((iSourceDc == 2) || ((iSourceDc == 4) && (strSource == "Y")))
                                {
                                    //Check if it is vu data or manual CARD DATA
                                    businessObj.GetCardStatus(Convert.ToInt32(m_arrDriverCodes1[iRow]), ref ds);
                                    strCardStatus = ds.Tables[0].Rows[0][0].ToString();
                                }
                                switch (iSourceDc)
                                {
                                    case 0://manual                                       
                                    case 1://co driver card                                        
                                    case 16://edited in vu                                      
                                    case 17://vu
                                        m_lvwDriveOverview.Items[iRow].ImageIndex = 0;
                                        break;
                                    case 2://driver card
                                        if (strCardStatus == "Y")
                                        { m_lvwDriveOverview.Items[iRow].ImageIndex = 3; }
                                        else
                                        { m_lvwDriveOverview.Items[iRow].ImageIndex = 1; }
                                        break;
                                    case 4://vehicle unit(VU)
                                        m_lvwDriveOverview.Items[iRow].ImageIndex = 2;
                                        break;
                                    default://Source 3 is graphic chart no image
                                        break;
                                }
                            }
                            // Set here after a successful fill, and again after the try so that
                            // failures also reopen the gate.
                            m_flag = true;
                            #endregion
                        }
                        else
                        {
                            dataReader.Close();
                        }
                    }
                    else if (retVal != 0) // in case of any exception
                    {
                        //Error occured while executing the query
                        Logger.GetInstance().Log("Error :+Problem with dataReader", "m_cboSiteList_SelectedIndexChanged", "UITCODriverOverview.cs");
                        // On a non-zero return, the message comes from ErrorHandler for that code
                        // rather than the generic load failure text.
                        MessageBox.Show(ErrorHandler.GetErrorMessage(retVal, Globals.GetInstance().Culture),
                                     ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    // Error retrieving data from SqlDataReader
                    Logger.GetInstance().Log("Error :" + ex.Message, "m_cboSiteList_SelectedIndexChanged", "UITCODriverOverview.cs");
                    // Exceptions while reading show the load failure text in a box with no title
                    // or icon.
                    MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad", Globals.GetInstance().Culture));
                }
                finally
                {
                    if (dataReader != null && !dataReader.IsClosed)
                    {
                        dataReader.Close();
                    }
                }
                m_flag = true;
                Cursor.Current = currentCursor;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "FillChartList", "UITCODriverOverview.cs");
                MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad", Globals.GetInstance().Culture));
            }
        }//End FillChartList

        /// <methodName>DriverOverviewClick</methodName>
        /// <createDate>22-08-2005</createDate>
        /// <returns>void</returns>
        private void DriverOverviewClick(object sender, EventArgs e)
        {
            // Opens the chart detail view for the clicked row. The row's driver and chart codes
            // come from its hidden sub-items at positions Columns.Count and Columns.Count+1. This
            // works because each row has one cell per column, with cell 0 for the icon, followed
            // by the hidden values.
            long strdrivercode = 0;
            long strchartcode = 0;
            string driVerCode = null;
            string chartCode = null;
            int nCount = m_lvwDriveOverview.Columns.Count;
            int nIndex = 0;
            try
            {
                // With nothing selected, SelectedItems[0] throws and the click is ignored.
                nIndex = m_lvwDriveOverview.SelectedItems[0].Index;
            }
            catch
            {
                return;
            }
            BOTachograph boObject;
            int nRet;
            //Fault Tolerance
            try
            {
                driVerCode = m_lvwDriveOverview.Items[nIndex].SubItems[nCount].Text;
                chartCode = m_lvwDriveOverview.Items[nIndex].SubItems[nCount + 1].Text;
                boObject = new BOTachograph();
                // If CheckSiteDeleted returns 1 for the current site, the user is told, the list
                // is reloaded and no chart opens.
                nRet = boObject.CheckSiteDeleted(Convert.ToInt32(m_strSiteCode));
                if (nRet == 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverOverview.SiteDeleted", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ListViewLoad();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any other failure here is shown as the full exception text. The method then goes
                // on to open the chart view with whatever codes were read.
                MessageBox.Show(ex.ToString());
            }
            // If the codes were never read, driVerCode is null and Convert.ToInt32 returns 0.
            // strchartcode receives the site code, which is what SelectSite is given.
            strdrivercode = Convert.ToInt32(driVerCode);
            strchartcode = Convert.ToInt32(m_strSiteCode);
            // GetInstance(true) returns the chart view. LoadChartDetailPanel moves it onto the
            // same three panels with 0 as its last argument, and then site, driver and chart are
            // selected in that order.
            UITachographChart chart = UITachographChart.GetInstance(true);
            chart.LoadChartDetailPanel(appWindow, ref m_ContentPanel, ref m_NavigationPanel, ref m_CountryIdentifier, 0); //reset some values like chart detail panel
            chart.SelectSite(strchartcode);
            chart.SelectDriver(strdrivercode);
            chart.SelectChart(Convert.ToInt32(chartCode));
        }//End DriverOverviewClick()

        private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
        { 
            // Any key down opens the date dialog, including navigation and modifier keys.
            ChangeDate();
        }
        /// <summary>
        /// Follows the same steps as the month button, except that the dialog is created fresh, not
        /// seeded with the current month, and disposed after use. Failures show the full exception
        /// text instead of a resource message and are not logged.
        /// </summary>
        private void ChangeDate()
        {
            try
            {

                DateDialog dt = new DateDialog();
                dt.ShowDialog();
                string strYear = dt.GetYear().ToString();
                // Builds the month text the same way as the month button: localized name, comma,
                // year.
                string strMonth = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
                m_txtEdcMonthValue.Text = strMonth.Trim() + "," + strYear;
                if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
                {
                    Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEdcMonthValue.Text;
                }
                dt.Dispose();

                // Refills the drivers, publishes the driver code, rebuilds the code list and opens
                // the gate, so the reload below can run.
                m_strDriverCode = DBGlobals.FillDriverCombo(m_strDriverCode, m_cboDriver, m_strSiteCode, ref m_DriverDS);
                Globals.GetInstance().SessionInfo["Driver"] = m_strDriverCode;
                int driverRecordCount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                if (driverRecordCount == 0)
                {
                    m_lvwDriveOverview.Items.Clear();
                    MessageBox.Show(ResourceHandler.GetValue("TcoFS.NoDriver", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (driverRecordCount != 0)
                {
                    driverRecordCount = m_DriverDS.Tables["KT_DRIVER"].Rows.Count;
                    string[] strDriverCode = new string[driverRecordCount];
                    m_lDriverCodeList = new long[m_DriverDS.Tables["KT_DRIVER"].Rows.Count];
                    string strname = null;
                    for (int DriverRecordIndex = 0; DriverRecordIndex < driverRecordCount; DriverRecordIndex++)
                    {
                        string strDrivercode = "";

                        strDrivercode = m_DriverDS.Tables["KT_DRIVER"].Rows[DriverRecordIndex]["KF_DRV_CODE"].ToString();
                        m_lDriverCodeList[DriverRecordIndex] = Convert.ToUInt32(strDrivercode);
                    }
                    m_flag = true;
                }
                ListViewLoad();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
        }////End ChangeDate()

        private void Form_Load()
        {
            m_lvwDriveOverview.Columns[4].Width = 0;
        }

        private void m_lvwDriveOverview_MouseEnter(object sender, System.EventArgs e)
        {
            //added for mantis 5536
            toolTip1.SetToolTip(this.m_lvwDriveOverview, "");
        }
        /// <summary>
        /// Sets the tooltip of the row under the pointer from that row's image index, so the text
        /// matches the source icon chosen during loading.
        /// </summary>
        private void m_lvwDriveOverview_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int start;
            try
            {
                //to display relevant tip when entered icons of new items...
                start = -1;
                try
                {
                    // With no row under the pointer, GetItemAt returns null, reading ImageIndex
                    // throws, and start stays -1.
                    start = m_lvwDriveOverview.GetItemAt(e.X, e.Y).ImageIndex;
                }
                catch (Exception e1)
                {
                }
                string strTooltip = "";
                // Image indices 0 to 3 map to the IconToolTip0 to IconToolTip3 texts in image list
                // order; any other index gives an empty tooltip.
                if (start == 0)
                {
                    strTooltip = strToolTip1;
                }
                else if (start == 1)
                {
                    strTooltip = strToolTip2;
                }
                else if (start == 2)
                {
                    strTooltip = strToolTip3;
                }
                else if (start == 3)
                {
                    strTooltip = strToolTip4;
                }
                // Item tooltips are switched on here, and the text applies to the whole row, not
                // just the icon.
                m_lvwDriveOverview.ShowItemToolTips = true;
                // With no row under the pointer this line throws, and the outer catch ends the
                // handler silently.
                m_lvwDriveOverview.GetItemAt(e.X, e.Y).ToolTipText = strTooltip;
            }
            catch (Exception e2)
            {
            }
        }
        private void m_cboDriver_DropDown(object sender, EventArgs e)
        {
            // Each time the list opens, it is widened to 250 pixels, wider than the 127-pixel
            // combo, so longer driver entries are not cut off.
            m_cboDriver.DropDownWidth = 250;
        }
	}
}
