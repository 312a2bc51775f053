/*
 * Builds a monthly summary screen of archived files for one site. The constructor places its
 * controls on the caller's panels, fills the site list and loads the list view once. ListViewLoad
 * asks BOArchive for the month's rows, groups adjacent rows by their first column, and adds at
 * most one list item per group, preferring the first successful file whose activity touches the
 * month. Choosing a site, clicking the month button or pressing a key in the month box reloads the
 * list. Column clicks sort by text, and clicking a row that carries the overview icon opens
 * UIDCArchiveOverview for that row's key.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Resources;
    using System.Collections;
    using System.Globalization;
    using System.Xml.XPath;
    using Siemens.QUARIREX.Fleet.KISCAN.Common;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;


    /// <summary>
    /// Summary description for UIDCArchiveSummary.
    /// </summary>
    public class UIDCArchiveSummary
    {
        #region MemberVariables

        /// <summary>
        /// Serves two roles: the length of the per-row value array in ListViewLoad (15 slots, with
        /// slot 0 left empty) and the characters-per-line step in WrapWords.
        /// </summary>
        private const int m_maxWidth = 15;
        private System.Windows.Forms.ComboBox m_cboSiteList;
        private System.Windows.Forms.Button m_cmdMonth;
        private System.Windows.Forms.ImageList m_imgFleetSummary;
        private System.Windows.Forms.TextBox m_txtEvaluation;
        private System.Windows.Forms.Label m_lblEvaluation;
        private System.Windows.Forms.Label m_lblSite;
        /// <summary>
        /// Activity span of the row being examined in ListViewLoad. It is refreshed only when that
        /// row has a first-activity value, and it is read only in that same case.
        /// </summary>
        private System.DateTime dtFirstAct;
        private System.DateTime dtLastAct;
        private System.Windows.Forms.ListView m_lvwDCASummary;
        public static string strFirstActivityDate = null;
        public static string strLastActivityDate = null;
        /// <summary>
        /// Static, so every instance of this screen shares it; holds the site code of the current
        /// selection, written by LoadDCArchSite, ListViewLoad and the row click handler.
        /// </summary>
        public static string m_strCode = null;
        public static string m_strind = null;
        private System.Windows.Forms.Panel m_NavigationPanel;
        private System.Windows.Forms.Panel m_CountryIdentifier;
        private System.Windows.Forms.Panel m_ContentPanel;
        private MainWindow appWindow;
        private int columnwidth = 70;
        /// <summary>
        /// Initial item sorter; the first column click replaces it with a ListViewItemComparer.
        /// </summary>
        private ColumnSorter m_DriverListColumnSorter = new ColumnSorter();
        private string m_strEvaluationMonth = null;
        private int iDriverCode = 0;
        /// <summary>
        /// Scratch value for the KB size of the row being built; it is overwritten for each row.
        /// </summary>
        private decimal m_FileSize = 0;
        private int nFields = 0;
        private SqlDataReader dataReader = null;
        /// <summary>
        /// Result of the latest GetDCASummary call; ListViewLoad reads its rows from table 0.
        /// </summary>
        private DataSet m_dsFileList = null;
        /// <summary>
        /// Month picker reused by every click of the month button; ChangeDate creates and disposes
        /// its own dialog instead.
        /// </summary>
        private Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog dt = new Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog();
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;
        private bool m_flag = false;
        /// <summary>
        /// Site rows filled by FillSiteCombo and passed to GetSelectedSiteCode to turn the combo
        /// selection into a site code.
        /// </summary>
        private DataSet m_SiteDS = null;
        private Hashtable m_arrDriverCodes = new Hashtable();
        /// <summary>
        /// Cleared for every row in ListViewLoad and refilled with the value type of each column
        /// written for that row, keyed by the column's position.
        /// </summary>
        private Hashtable ht = new Hashtable();
        /// <summary>
        /// -1 means no column has been clicked yet, so the first click on any column sorts
        /// ascending.
        /// </summary>
        private int sortColumn = -1;
        private int m_lastItem = 0;
        private int m_lastSubItem = 0;
        /// <summary>
        /// Stays false while the constructor fills the site combo, so a SelectedIndexChanged raised
        /// during that filling does not reload the list a second time.
        /// </summary>
        private bool m_bLoadForm = false;

        #endregion

        #region Constructor


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inAppWindow">The Main Application</param>
        /// <param name="inPanelContent">The containing Content panel</param>
        /// <param name="inPanelContentNavBar">The containing navigation bar</param>
        /// <param name="inPanelCountryIdentifier">The containing country ID bar</param>
        public UIDCArchiveSummary(MainWindow inAppWindow,ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
        {
            // The three panels are kept so that the row click handler can hand them on to
            // UIDCArchiveOverview.
            appWindow = inAppWindow;
            m_NavigationPanel=inPanelContentNavBar;
            m_CountryIdentifier=inPanelCountryIdentifier;
            m_ContentPanel=inPanelContent;

            m_cmdMonth = new System.Windows.Forms.Button();
            m_txtEvaluation = new System.Windows.Forms.TextBox();
            m_lblEvaluation = new System.Windows.Forms.Label();
            m_lblSite = new System.Windows.Forms.Label();
            m_cboSiteList = new System.Windows.Forms.ComboBox();
            m_imgFleetSummary = new System.Windows.Forms.ImageList();
            this.m_cmdMonth.BackColor = System.Drawing.SystemColors.Control;
            this.m_cmdMonth.Location = new System.Drawing.Point(222, 10);
            this.m_cmdMonth.Name = "m_cmdMonth";
            this.m_cmdMonth.Size = new System.Drawing.Size(24, 23);
            this.m_cmdMonth.TabIndex = 0;
            this.m_cmdMonth.Click += new System.EventHandler(this.m_cmdMonth_Clicked);
            // The button image is read from the main window's icon folder; Bitmap throws if the
            // file is not there, which aborts construction.
            this.m_cmdMonth.Image = new Bitmap(inAppWindow.GetIconLocation() + "Change Month.JPG");
            this.m_cmdMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float) Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_cmdMonth.ForeColor =(Color) Globals.GetInstance().FontColour["CountryIdentifier"];
            this.m_txtEvaluation.Location = new System.Drawing.Point(113, 10);
            this.m_txtEvaluation.Name = "m_txtEvaluation";
            this.m_txtEvaluation.TabIndex = 1;
            this.m_txtEvaluation.Size = new System.Drawing.Size(106, 20);
            this.m_txtEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float) Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            // Reuses the session's evaluation month when one is stored and not blank. Otherwise it
            // shows the current month as "<month name>,<year>", the form that MonthYearToDate
            // reads back in ListViewLoad.
            if(Globals.GetInstance().SessionInfo["EvaluationMonth"] != null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0)
            {
                this.m_txtEvaluation.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
            }
            else
            {
                this.m_txtEvaluation.Text = CommonFunctions.GetMonthName(System.DateTime.Now.Month) + ',' + System.DateTime.Now.Year;
            }
            // Any key pressed in the month box opens the month picker through ChangeDate.
            this.m_txtEvaluation.KeyDown += new KeyEventHandler(OnEditEvaluationMonth);
            this.m_lblEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float) Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_lblEvaluation.ForeColor =(Color) Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_lblEvaluation.Location = new System.Drawing.Point(0, 11);
            this.m_lblEvaluation.Name = "m_lblEvaluation";
            this.m_lblEvaluation.Size = new System.Drawing.Size(113, 17);
            this.m_lblEvaluation.TabIndex = 2;
            this.m_lblEvaluation.Text =ResourceHandler.GetValue("TcoFS.EvaluationMonth",Globals.GetInstance().Culture);
            this.m_lblEvaluation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float) Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_lblSite.ForeColor =(Color) Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_lblSite.Location = new System.Drawing.Point(453, 13);
            this.m_lblSite.Name = "m_lblSite";
            this.m_lblSite.Size = new System.Drawing.Size(69, 17);
            this.m_lblSite.TabIndex = 3;
            this.m_lblSite.Text =ResourceHandler.GetValue("TcoFS.Site",Globals.GetInstance().Culture);
            this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cboSiteList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float) Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_cboSiteList.ForeColor =(Color) Globals.GetInstance().FontColour["CountryIdentifier"];
            this.m_cboSiteList.Location = new System.Drawing.Point(522, 10);
            this.m_cboSiteList.Name = "m_cboSiteList";
            this.m_cboSiteList.Size = new System.Drawing.Size(132, 24);
            this.m_cboSiteList.TabIndex = 15;
            this.m_cboSiteList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cboSiteList.SelectedIndexChanged += new System.EventHandler(this.m_cboSiteList_SelectedIndexChanged);
            this.m_imgFleetSummary.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imgFleetSummary.TransparentColor = System.Drawing.Color.Transparent;
            // Image order matters. Index 0 is the overview icon that marks rows which can be
            // opened, and index 1 is the blank image. ListViewLoad and the click handler rely on
            // these indexes.
            this.m_imgFleetSummary.Images.Add(Image.FromFile(inAppWindow.GetIconLocation() + "Driveroverview.jpg"));
            this.m_imgFleetSummary.Images.Add(Image.FromFile(Globals.GetInstance().IconLocation + "Icon-Blank.bmp"));
            m_lvwDCASummary = new ListView();
            m_lvwDCASummary.GridLines = true;
            m_lvwDCASummary.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, 0);
            m_lvwDCASummary.ForeColor =(Color) Globals.GetInstance().FontColour["Content"];
            m_lvwDCASummary.Location = new System.Drawing.Point(3, 4);
            m_lvwDCASummary.Name = "m_lvwDCASummary";
            m_lvwDCASummary.Size=new Size(800,300);
		    m_lvwDCASummary.SmallImageList=m_imgFleetSummary;
            m_lvwDCASummary.LargeImageList = m_imgFleetSummary;
            m_lvwDCASummary.TabIndex = 0;
            m_lvwDCASummary.View=View.Details;
            m_lvwDCASummary.ListViewItemSorter= m_DriverListColumnSorter;
            m_lvwDCASummary.Click += new EventHandler(m_lvwDCASummary_Click);
            m_lvwDCASummary.ColumnClick += new ColumnClickEventHandler(this.m_lvwArchFileList_ColumnClicked);
            m_lvwDCASummary.ShowItemToolTips = true;

            // The unnamed first column holds only the row image; ListViewLoad leaves slot 0 of
            // each row's values empty to match it.
            m_lvwDCASummary.Columns.Add("",30,HorizontalAlignment.Left);
			m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.DriverName",Globals.GetInstance().Culture),150,HorizontalAlignment.Left);
            // Each optional column is added only when its setting is true. The order of these
            // checks must match the order in which ListViewLoad fills a row's values, or values
            // land under the wrong headers.
            if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDrvCardNoSumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.DriverCardNumber",Globals.GetInstance().Culture),130,HorizontalAlignment.Left);
			}
            if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchIssuingNationSumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.IssuingNation",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
			}
            if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDownloadDateSumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.DownloadDate/Time",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
			if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFirstActivitySumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.FirstActivity",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
            if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastActivitySumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.LastActivity",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
            if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileSizeSumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.FileSize",Globals.GetInstance().Culture),100,HorizontalAlignment.Left);
			}
            if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileNameSumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.FileName",Globals.GetInstance().Culture),130,HorizontalAlignment.Left);
			}
            if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchArchiveDateSumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.ArchiveDate/Time",Globals.GetInstance().Culture),125,HorizontalAlignment.Left);
			}
			if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchCommentSumm"])==true)
			{
				m_lvwDCASummary.Columns.Add(ResourceHandler.GetValue("Setting.Comment",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
            components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);

            // Replaces whatever the panels showed before with this screen's controls; the
            // navigation bar is left empty.
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.AddRange(new Control[]{m_lvwDCASummary});
            inPanelContentNavBar.Controls.Clear();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.Controls.AddRange(new Control[]{m_cmdMonth,m_txtEvaluation,
                                                                     m_lblEvaluation,m_lblSite,m_cboSiteList});
            // Points the help system at the summary topic while this screen is shown.
            Globals.GetInstance().HelpContextId =Convert.ToString( Globals.GetInstance().HelpTopics["SUM"] );
            // LoadDCArchSite fills the site combo and loads the list once while the guard is
            // false. The guard is then set so that later site changes reload the list.
            m_bLoadForm = false;
            LoadDCArchSite();
            m_bLoadForm = true;
        }


        #endregion

        #region Private Functions/CallBacks

        /// <summary>
        /// Reloads the list for the newly chosen site, but only after construction has finished.
        /// </summary>
        private void m_cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(m_bLoadForm)
            {
                ListViewLoad();
            }
        }
		/// <summary>
		/// Month button handler. It opens the shared dialog at the month in the text box and writes
		/// the choice back as "&lt;localized month&gt;,&lt;year&gt;". It stores the choice in
		/// SessionInfo only when that key already holds a value, resets Sorting to None and
		/// reloads.
		/// </summary>
		private void m_cmdMonth_Clicked(object sender, System.EventArgs e)
		{
			string strMonthYear = m_txtEvaluation.Text;
			dt.SetMonth(strMonthYear, 1);
			dt.ShowDialog();
			string year =	dt.GetYear().ToString();
            string month = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
			m_txtEvaluation.Text = month.Trim() + ',' + year;
			m_strEvaluationMonth = m_txtEvaluation.Text;
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
			    Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
			m_lvwDCASummary.Sorting = System.Windows.Forms.SortOrder.None;
			ListViewLoad();
		}

		#endregion

		#region  Privates/Callbacks
		//Method to load the ListView
		private void ListViewLoad()
		{
			// Rebuilds the list for the selected site and month. Grouping compares each row's
			// column 0 with the previous and the next row, so only adjacent rows with the same key
			// form one group, and each group yields at most one item.
			Logger.GetInstance().Log("Loading the ListView", "ListViewLoad", "UIDCArchiveSummary.cs");

			// The wait cursor stays up for the whole load and is reset after the finally block.
			System.Windows.Forms.Cursor.Current  = System.Windows.Forms.Cursors.WaitCursor;
			string strSiteCode = null;
			string strEvalMonth = null;
			int iImage=0;

			strSiteCode =Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
            // The items are cleared before querying, so a failed query leaves the list empty.
            m_lvwDCASummary.Items.Clear();
            m_strCode=strSiteCode;
			strEvalMonth = m_txtEvaluation.Text;
			DateTime Dt ;
			// Parses the "<month>,<year>" text back into a date; only its month and year are used.
			Dt= CommonFunctions.MonthYearToDate(strEvalMonth);
			int iMonth = Dt.Month;
			int iYear= Dt.Year;
			int iNoofDays = System.DateTime.DaysInMonth(iYear,iMonth);
			// The month window runs from midnight on the first day to the end of the last day. For
			// a February 2024 choice that is 01.02.2024 00:00 to the end of 29.02.2024.
			DateTime fileRecStart = new DateTime(iYear, iMonth, 1);
			// The end is one tick before midnight after the last day, so a timestamp anywhere on
			// the last day still falls inside the window. For a 30-day month that is day 30 at
			// 23:59:59.9999999.
			DateTime fileRecEnd = new DateTime(iYear , iMonth, iNoofDays).AddDays(1).AddTicks(-1);
            string DDDatein="";
            string strActivityDate = "";

			iImage=0;
			m_dsFileList = null;
			// Key of the previous row. It starts empty, and the counters it resets are already
			// zero at the start.
			string oldCardNo = "";

			try
			{
				m_dsFileList = new DataSet();
				BOArchive m_objBOArchive = new BOArchive();
				// A result of 0 means success, with the rows in table 0; any other value is an
				// error code shown through ErrorHandler.
				int iResult = m_objBOArchive.GetDCASummary(strEvalMonth, strSiteCode,ref m_dsFileList);

				if(iResult == 0)
				{
					int iSort = 0;

					m_lvwDCASummary.SmallImageList = m_imgFleetSummary;
					m_lvwDCASummary.LargeImageList = m_imgFleetSummary;
					// fileCount counts the in-month rows of the current key and is reset at that
					// key's last row.
					int fileCount = 0;
                    // russianCardCount and totalRun count the rows of the key read since the last
                    // reset, and how many of them have KF_IS_RUSSIAN_CARD set. Together they
                    // decide the icon cell colour.
                    int russianCardCount = 0;
                    int totalRun = 0;

					for(int i =0 ;i < m_dsFileList.Tables[0].Rows.Count;i++)
					{
						ht.Clear();
						// Fixed 15 slots per row. Slot 0 stays null for the image column, and
						// values start at slot 1.
						string[] strArrDriver = new string[m_maxWidth];
						int j = 0;
						iImage=0;
						iSort=0;
						int iColsubItem=1;
                        // A row with no columns is skipped entirely.
                        if(m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
						{
							// A change of key starts a new group, so both counters restart before
							// this row is counted.
							if (oldCardNo != m_dsFileList.Tables[0].Rows[i][0].ToString())
							{
								totalRun = 0;
								russianCardCount = 0;
							}
							totalRun++;
                            oldCardNo = m_dsFileList.Tables[0].Rows[i][0].ToString();
                            // The flag is read as an integer and summed, so values of 0 and 1 make
                            // the sum a row count. A DBNull there makes Convert.ToInt32 throw,
                            // which ends the whole load in the catch.
                            int iIsRussianCard = Convert.ToInt32(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_CARD"]);
                            russianCardCount+=iIsRussianCard;
                            //to get the File activity start and end
                            string DFileActStrt = m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
                            if (DFileActStrt != "")
                            {
                                dtFirstAct = Convert.ToDateTime(m_dsFileList.Tables[0].Rows[i][4].ToString());
                                dtLastAct = Convert.ToDateTime(m_dsFileList.Tables[0].Rows[i][5].ToString());
                            }

                            // Column 10 is a status compared case-insensitively with SUCCESS. Any
                            // other status makes the row count as outside the month.
                            string DFStatus = m_dsFileList.Tables[0].Rows[i][10].ToString().Trim();
                            DFStatus = DFStatus.ToUpper(CultureInfo.InvariantCulture);

                            // iSort 0 marks a row whose file belongs to the chosen month, and 1 a
                            // row that does not. It decides both whether the row is shown and
                            // whether its details are blanked.
                            if (DFStatus != "SUCCESS")
                            {
                                iSort = 1;
                            }
                            else
                            {
                                if (DFileActStrt != "")
                                {
                                    // A successful file is in the month when its activity overlaps
                                    // the window: it starts no later than the window end and ends
                                    // no earlier than the window start. A last activity in year
                                    // 1900 counts as open-ended, and that cast is reached only
                                    // when the last activity falls before the window. Example:
                                    // activity from day 20 of the previous month to day 3 of the
                                    // chosen month overlaps and counts.
                                    if ((dtFirstAct <= fileRecEnd) && ((dtLastAct >= fileRecStart) || (((DateTime)m_dsFileList.Tables[0].Rows[i][5]).Year == 1900)))
                                    {
                                        iSort = 0;
                                        fileCount++;
                                    }
                                    else
                                        iSort = 1;
                                }
                                else
                                {
                                    // Without activity dates, the download date in column 3
                                    // decides and must lie inside the window. With no download
                                    // date either, the row is out of the month.
                                    DDDatein = m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
                                    if (DDDatein != "")
                                    {
                                        DateTime DDDate = Convert.ToDateTime(m_dsFileList.Tables[0].Rows[i][3].ToString());
                                        if (DDDate <= fileRecEnd && DDDate >= fileRecStart)
                                        {
                                            iSort = 0;
                                            fileCount++;
                                        }
                                        else
                                            iSort = 1;
                                    }
                                    else
                                        iSort = 1;
                                }
                            }

                            // Picks one row per key. Before the key's last row, an out-of-month
                            // row is skipped, and an in-month row is shown only when fileCount is
                            // 1, meaning it is the key's first in-month row. At the key's last
                            // row, an out-of-month row is shown only if the key had no in-month
                            // row. Example: rows out, in, in show only the second row; rows out,
                            // out show only the second.
                            if (i + 1 < m_dsFileList.Tables[0].Rows.Count)
                            {
                                if (iSort == 1)
                                {
                                    if (oldCardNo == m_dsFileList.Tables[0].Rows[i + 1][0].ToString().Trim())
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        // At a key's last row fileCount is reset in every branch,
                                        // so the next key starts from zero.
                                        if (fileCount >= 1)
                                        {
                                            fileCount = 0;
                                            continue;
                                        }
                                        else
                                        {
                                            fileCount = 0;
                                        }
                                    }
                                }
                                else if (iSort == 0)
                                {
                                    if (fileCount > 1)
                                    {
                                        if (oldCardNo != m_dsFileList.Tables[0].Rows[i + 1][0].ToString().Trim())
                                        {
                                            fileCount = 0;
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        if (oldCardNo != m_dsFileList.Tables[0].Rows[i + 1][0].ToString().Trim())
                                        {

                                            fileCount = 0;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Last row of the table: the same rule as a key's last row, with
                                // no reset because no row follows.
                                if (iSort == 1)
                                {
                                    if (fileCount > 0)
                                        continue;
                                }
                                else if (iSort == 0)
                                {
                                    if (fileCount > 1)
                                        continue;
                                }
                            }

							//To display the total cards archived to be archived and not to be archived
							strArrDriver[iColsubItem] =oldCardNo;
							iColsubItem++;
                            ht.Add(j, typeof(string));
							j++;
							// The key from column 0 is already in slot 1, under the driver name
							// header. Each optional value below is written only when its column
							// exists, keeping the slot index in step with the constructor's
							// columns.
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDrvCardNoSumm"])==true)
							{
								// Card number (column 1) and issuing nation (column 2) are shown
								// the same way whether or not the row is in the month.
								if(iSort == 0)
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][1].ToString();
								}
								else
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][1].ToString();
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchIssuingNationSumm"])==true)
							{
								if(iSort == 0)
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][2].ToString();
								}
								else
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][2].ToString();
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchDownloadDateSumm"])==true)
							{
								// Dates are formatted by StringToDateTime only for in-month rows.
								// An out-of-month row gets a blank, and an empty source value
								// stays empty.
								strActivityDate = m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
								if(strActivityDate != "")
								{
									if(iSort == 0)
									{
										strArrDriver[iColsubItem]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][3].ToString());
									}
									else
									{
										strArrDriver[iColsubItem]="";
									}
								}
								else
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFirstActivitySumm"])==true)
							{
								strActivityDate = m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
								if(strActivityDate !="")
								{
									if(iSort == 0)
									{
										strArrDriver[iColsubItem]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][4].ToString());
									}
									else
									{
										strArrDriver[iColsubItem]="";
									}
								}
								else
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchLastActivitySumm"])==true)
							{
								strActivityDate = m_dsFileList.Tables[0].Rows[i][5].ToString().Trim();
								if(strActivityDate !="")
								{
									if(iSort == 0)
									{
										// A last activity in year 1900 is shown as the text -1
										// rather than a date.
										if(((DateTime)m_dsFileList.Tables[0].Rows[i][5]).Year == 1900)
										{
											strArrDriver[iColsubItem]="-1";
										}
										else
										{
											strArrDriver[iColsubItem]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][5].ToString());
										}
									}
									else
									{
										strArrDriver[iColsubItem]="";
									}
								}
								else
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][5].ToString().Trim();
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileSizeSumm"])==true)
							{
                                string FileSize = m_dsFileList.Tables[0].Rows[i][6].ToString().Trim();

								if(FileSize != "")
								{
									// Column 6 is a byte count shown in KB with two decimals in
									// the current culture's number format. For example, 1536 bytes
									// gives 1.5 KB and 28672 gives 28 KB. A non-numeric value
									// throws and ends the load.
									m_FileSize=Convert.ToDecimal(m_dsFileList.Tables[0].Rows[i][6].ToString());
									m_FileSize /= 1024;
                                    m_FileSize = Decimal.Round(m_FileSize, 2);
									if(iSort == 0)
									{
										strArrDriver[iColsubItem]=Convert.ToString(m_FileSize) + " KB";
									}
									else
									{
										strArrDriver[iColsubItem]="";
									}
								}
								else
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][6].ToString();
								}
								iColsubItem++;
	                            ht.Add(j, typeof(double));
								j++;
							}

                             // Rows without a file name in column 7 get the blank image, whatever
                             // the column settings.
                             string Filename = m_dsFileList.Tables[0].Rows[i][7].ToString().Trim();
                            //	If File Name is not found, show the blank image
                            if (Filename == "") iImage = 1;

							// Out-of-month rows also get the blank image, with or without the file
							// name column. As a result, only in-month rows that have a file name
							// carry the overview icon.
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileNameSumm"])==true)
							{
								if(iSort == 0)
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][7].ToString();
								}
								else
								{
									strArrDriver[iColsubItem]="";
									iImage = 1;
								}
								iColsubItem++;
	                            ht.Add(j, typeof(double));
								j++;
							}
							else
							{
								if(iSort != 0)
								{
									iImage = 1;
								}
							}
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchArchiveDateSumm"])==true)
							{
								// Column 8 is the archive date, formatted only for in-month rows.
								string Archdate = m_dsFileList.Tables[0].Rows[i][8].ToString().Trim();
								if(Archdate != "")
								{
									if(iSort == 0)
									{
										strArrDriver[iColsubItem]=CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][8].ToString());
									}
									else
									{
										strArrDriver[iColsubItem]="";
									}
								}
								else
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][8].ToString();
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchCommentSumm"])==true)
							{
                                // Column 9 is the comment, blanked for out-of-month rows.
                                if (iSort == 0)
								{
									strArrDriver[iColsubItem]=m_dsFileList.Tables[0].Rows[i][9].ToString();
								}
								else
								{
									strArrDriver[iColsubItem]="";
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							// A second file-size value is appended after the comment. Unlike the
							// first, it holds "0" instead of a blank for out-of-month rows and for
							// empty sizes.
							if(Convert.ToBoolean(Globals.GetInstance().Settings["DCArchFileSizeSumm"])==true)
							{
                                string FileSize = m_dsFileList.Tables[0].Rows[i][6].ToString().Trim();

								if(FileSize != "")
								{
									m_FileSize=Convert.ToDecimal(m_dsFileList.Tables[0].Rows[i][6].ToString());
									m_FileSize /= 1024;
                                    m_FileSize = Decimal.Round(m_FileSize, 2);
									if(iSort == 0)
									{
										strArrDriver[iColsubItem]=Convert.ToString(m_FileSize) + " KB";
									}
									else
									{
										strArrDriver[iColsubItem]="0";
									}
								}
								else
								{
									strArrDriver[iColsubItem]="0";
								}
								iColsubItem++;
	                            ht.Add(j, typeof(string));
								j++;
							}
							// The array becomes the item's text and subitems; iImage picks the
							// overview icon (0) or the blank image (1).
							ListViewItem item1 = new ListViewItem(strArrDriver,iImage);
							// Every branch leaves Sorting at None before the item is added.
							if(m_lvwDCASummary.Sorting == System.Windows.Forms.SortOrder.Ascending)
							{
								m_lvwDCASummary.Sorting = System.Windows.Forms.SortOrder.None;
							}
							else if(m_lvwDCASummary.Sorting== System.Windows.Forms.SortOrder.Descending)
							{
								m_lvwDCASummary.Sorting = System.Windows.Forms.SortOrder.None;
							}
							else if(m_lvwDCASummary.Sorting== System.Windows.Forms.SortOrder.None)
							{
								m_lvwDCASummary.Sorting = System.Windows.Forms.SortOrder.None;
							}
							// Only rows with the overview icon are coloured, and
							// UseItemStyleForSubItems is turned off so the first cell can take its
							// own background. The cell is yellow when every counted row of the key
							// is flagged, light grey when none is, and light sky blue when some
							// are. Example: two rows counted, one of them flagged, gives light sky
							// blue.
							if(iImage.Equals(0))
							{
								item1.UseItemStyleForSubItems = false ;
								if(russianCardCount.Equals(totalRun))
									item1.SubItems[0].BackColor = Color.Yellow ;
                                if(russianCardCount.Equals(0))
									item1.SubItems[0].BackColor = Color.LightGray ;
                                if(russianCardCount > 0 & russianCardCount < totalRun)
									item1.SubItems[0].BackColor = Color.LightSkyBlue ;
							}
							this.m_lvwDCASummary.Items.Add(item1);
							// The counters restart after each added item, so any following rows of
							// the same key are counted afresh.
							totalRun=0;
							russianCardCount=0;

							if(m_flag == true)
							{
								m_flag = false;
								m_lvwDCASummary.SmallImageList = m_imgFleetSummary;
								m_lvwDCASummary.LargeImageList = m_imgFleetSummary;
							}
						}
					}

				}
				else if(iResult != 0)
				{
					// The error code returned by GetDCASummary is turned into a localized message
					// for the user.
					Logger.GetInstance().Log("Error :+Problem with dataReader", "m_cboSiteList_SelectedIndexChanged", "UIDCArchiveSummary.cs");
					System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}

				m_lvwDCASummary.Refresh();
			}
			catch(Exception ex)
			{
				// Any exception while building rows ends the load, and the items added so far stay
				// in the list.
				Logger.GetInstance().Log("Error :" + ex.Message, "m_cboSiteList_SelectedIndexChanged", "UITCOFleetSummary.cs");
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if(dataReader!=null)
					if(dataReader.IsClosed==false)
						dataReader.Close();
			}
			System.Windows.Forms.Cursor.Current  = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Opens the month picker on every key press in the month box; the key itself is not
		/// examined.
		/// </summary>
		private void OnEditEvaluationMonth (object sender, KeyEventArgs e)
		{
			ChangeDate();
		}

		/// <summary>
		/// Same month selection as the month button, but with a new dialog that is disposed after
		/// use and without resetting Sorting before the reload. Any exception here is shown in full
		/// in a message box.
		/// </summary>
		private void ChangeDate()														
		{
			try
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog dt = new Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog();
				string strMonthYear = m_txtEvaluation.Text;
				dt.SetMonth(strMonthYear, 1);
				dt.ShowDialog();
				string year =	dt.GetYear().ToString();
                string month = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture);
				m_txtEvaluation.Text = month.Trim() + ',' + year;
				m_strEvaluationMonth = m_txtEvaluation.Text;
				if(Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
					Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
				dt.Dispose();
				ListViewLoad();
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Breaks text at spaces into lines of about m_maxWidth characters. A word moves to a new
		/// line when the length built so far, counting separators and earlier breaks, plus the word
		/// would exceed 15 times the current line count. Example: "Driver card not found" becomes
		/// "Driver card not" and "found", since 16 + 5 is more than 15.
		/// </summary>
		private string WrapWords(string actualText)
		{
			string[] strWords = actualText.Split(' ');
			string strWrappedText = string.Empty;
			int iLimit = 1;
			foreach (string strWord in strWords)
			{
				if (strWrappedText.Length + strWord.Length > (m_maxWidth * iLimit))
				{
					strWrappedText += '\n' + strWord;
					iLimit ++;
				}
				else
					strWrappedText += ' ' + strWord;
			}
			// Trimming drops the space that the first word was prefixed with.
			return strWrappedText.Trim();
		}

		//Method to Sort the ListView Rows
		//The sort is based on the column number

		private void m_lvwArchFileList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			// A new column starts ascending, and another click on the same column flips the
			// direction. Sort() then runs with the sorter installed before this click, and the
			// comparer built afterwards carries the clicked column and direction.
			if(e.Column!=this.sortColumn)
			{		
				sortColumn = e.Column;		
				this.m_lvwDCASummary.Sorting=System.Windows.Forms.SortOrder.Ascending;	
			}
			else
			{
				if(m_lvwDCASummary.Sorting==System.Windows.Forms.SortOrder.Ascending)
					m_lvwDCASummary.Sorting=System.Windows.Forms.SortOrder.Descending;
				else
					m_lvwDCASummary.Sorting=System.Windows.Forms.SortOrder.Ascending;										
			}
			// Call the sort method to manually sort.
			this.m_lvwDCASummary.Sort();
			// Set the ListViewItemSorter property to a new ListViewItemComparer object.
			this.m_lvwDCASummary.ListViewItemSorter = new ListViewItemComparer(e.Column,m_lvwDCASummary.Sorting);
		}

		//Method to Implement the IComparer Interface to perform custom sorting using the column number
		private class ListViewItemComparer : System.Collections.IComparer
		{
			/// <summary>
			/// Column index to compare and the sort direction; the parameterless constructor uses
			/// column 0, ascending.
			/// </summary>
			private int col;
			private  System.Windows.Forms.SortOrder order;

			public ListViewItemComparer()
			{
				col = 0;
				order=System.Windows.Forms.SortOrder.Ascending;
			}

			public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order)
			{
				col = column;
				this.order=order;			
			}
            /// <summary>
            /// Compares the column's text with String.Compare, so dates and sizes are ordered as
            /// text rather than as values, and "28 KB" sorts before "3 KB". The result is negated
            /// for descending order.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnVal = -1;
                returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text,
                                        ((ListViewItem)y).SubItems[col].Text);
                if (order == System.Windows.Forms.SortOrder.Descending)
                    returnVal *= -1;

                return returnVal;
            }
		}
		//Method to Load the user's  sites
		private void LoadDCArchSite()
		{
			try
			{
				// Fills the site combo from the database, records the site code it returns and
				// then loads the list once. Any failure shows the page-load error instead.
				m_strEvaluationMonth = m_txtEvaluation.Text;
				m_strCode= Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.FillSiteCombo(m_cboSiteList,ref m_SiteDS);
				ListViewLoad();
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message, "LoadVUArchSite", "UIVUArchiveSummary.cs");
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoadPage", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Opens the overview screen for the clicked row, but only when the row shows the overview
		/// icon and its site still exists.
		/// </summary>
		private void m_lvwDCASummary_Click(object sender, System.EventArgs e)
		{
			DataSet dataSet = new DataSet();
            // A click that leaves no item selected does nothing.
            if (m_lvwDCASummary.SelectedItems.Count == 0) return;
            int iSelectedItem = m_lvwDCASummary.SelectedItems[0].Index;
		    int count = m_lvwDCASummary.Columns.Count;
            try
            {
                Logger.GetInstance().Log("Click the image in summary to go to overview screen", "m_lvwDCASummary_Click", "UIVUArchiveSummary.cs");
                string strSiteCode = null;
                string strEvalMonth = null;

                strSiteCode = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.GetSelectedSiteCode(m_cboSiteList, m_SiteDS);
                m_strCode = strSiteCode;
                strEvalMonth = m_txtEvaluation.Text;

                BOTachograph objBOTacho = new BOTachograph();
                // The site code is converted to an int; a non-numeric code throws, and the click
                // is then only logged.
                int iStatus = objBOTacho.CheckSiteDeleted(Convert.ToInt32(m_strCode));

                //Check if the site to be is deleted
                if (iStatus == 1)
                {
                    // A deleted site is reported, and the list is reloaded instead of navigating
                    // away.
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("FleetSummary.SiteDeleted", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ListViewLoad();
                    return;
                }

                // Only rows with image 0, the in-month rows that have a file name, lead to the
                // overview.
                if (m_lvwDCASummary.Items[iSelectedItem].ImageIndex == 0)
                {
                    string strMonth = m_strEvaluationMonth;
                    string strExportDate = null;

                    // SubItems[1] holds the key taken from column 0 of the summary row, shown
                    // under the driver name header.
                    strExportDate = m_lvwDCASummary.Items[iSelectedItem].SubItems[1].Text;
                    appWindow.SelectNode("OverviewDC");
                    // The overview is built on the same three panels; when the key is empty, it is
                    // left without parameters.
                    UIDCArchiveOverview m_DriverListOverview = new UIDCArchiveOverview(appWindow, ref m_ContentPanel, ref m_NavigationPanel, ref m_CountryIdentifier);
                    if (strExportDate == "") return;
                    m_DriverListOverview.SetParameters(strExportDate);
                }
                else return;
            }
            catch (Exception ex)
            {
                dataSet.Clear();
                Logger.GetInstance().Log("Error :" + ex.Message, "m_lvwDCASummary_Click", "UIVUArchiveSummary.cs");
            }
		}
		#endregion
	}
}
