/*
 * Builds a site-and-month summary screen of archived vehicle unit files, places its controls on
 * three panels supplied by the main window, and fills a ListView from the archive business layer.
 * The constructor creates the controls, adds one column for each enabled summary setting, and then
 * loads the site combo and the list once. Choosing another site, month or key press reloads the
 * list through ListViewLoad, which merges archived file rows with vehicles that have no file and
 * writes one item per vehicle label. Column clicks re-sort the list using column types recorded
 * during the load, and clicking a row whose vehicle icon is shown opens the archive overview
 * screen for that vehicle.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Globalization;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Monthly summary of the archived vehicle unit files of a site.
	/// </summary>
	public class UIVUArchiveSummary
	{
		/// <summary>
		/// Line-length step used by WrapWords: line k of the wrapped text may grow until the whole
		/// string passes k times this many characters.
		/// </summary>
		private const int m_maxWidth = 15;
		private System.Windows.Forms.ComboBox m_cboSiteList;
		private System.Windows.Forms.Button m_cmdMonth;
		private System.Windows.Forms.ImageList m_imgVehicleUnit;
		private System.Windows.Forms.TextBox m_txtEvaluation;
		private System.Windows.Forms.Label m_lblEvaluation;
		private System.Windows.Forms.Label m_lblSite;
		private System.Windows.Forms.ListView m_lvwVUASummary;		
		int columnwidth = 70;		
		/// <summary>
		/// Code of the currently selected site, kept as text; the combo fill, each list load and
		/// each row click overwrite it, and the click handler converts it to an int.
		/// </summary>
		public static string m_strCode;		
		public static string strFirstActivityDate=null;
		public static string strLastActivityDate=null;	
		private ColumnSorter m_VehicleListColumnSorter = new ColumnSorter();
		/// <summary>
		/// Month text ("Month,Year") last used for a load or chosen in the month dialog.
		/// </summary>
		private string m_strEvaluationMonth = null;
		private System.Windows.Forms.Panel m_NavigationPanel;
		private System.Windows.Forms.Panel m_CountryIdentifier;
		private System.Windows.Forms.Panel m_ContentPanel;
		private MainWindow appWindow;
		private System.ComponentModel.IContainer components = null;
		private int m_lastItem=0;
		private int m_lastSubItem=0;
		/// <summary>
		/// Scratch value for the file size in KB while a row is being formatted; it carries no
		/// meaning between rows.
		/// </summary>
		private Decimal m_FileSize = 0;
		int nFields = 0;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Merged VEHICLE table built by ListViewLoad; it is set to null before each load and stays
		/// null if the query fails.
		/// </summary>
		DataSet m_dsFileList = null;
		/// <summary>
		/// Month dialog reused by the month button; ChangeDate creates and disposes its own dialog
		/// instead.
		/// </summary>
		DateDialog dt = new DateDialog();
		/// <summary>
		/// Set when the vehicle label came from a recognised display setting; after the item is
		/// added it is reset and the image lists are reattached.
		/// </summary>
		bool m_flag = false;
		/// <summary>
		/// Site rows filled together with the combo; GetSelectedSiteCode needs it to turn the combo
		/// selection into a site code.
		/// </summary>
		DataSet m_SiteDS = null; 
		System.Collections.Hashtable m_arrVehicleCodes = new  System.Collections.Hashtable(); // Array For VehicleCodes		
		/// <summary>
		/// Maps the position of each displayed data column, counted from the vehicle column as 0,
		/// to the type used for sorting; it is cleared and refilled for every row that is written.
		/// </summary>
		private System.Collections.Hashtable ht=new System.Collections.Hashtable();
		/// <summary>
		/// False while the constructor fills the site combo, so SelectedIndexChanged does not start
		/// a second load before LoadVUArchSite runs its own.
		/// </summary>
		private bool m_bLoadForm = false;

		/// <summary>
		/// The three panels are cleared and refilled with this screen's controls, so it replaces
		/// whatever screen was shown before. The load runs at the end, after every control and
		/// column exists.
		/// </summary>
		public UIVUArchiveSummary(MainWindow inAppWindow,ref Panel inPanelContent,ref Panel inPanelContentNavBar,ref Panel inPanelCountryIdentifier)
		{
			appWindow = inAppWindow;
			m_NavigationPanel  = inPanelContentNavBar;
			m_CountryIdentifier = inPanelCountryIdentifier;
			m_ContentPanel       = inPanelContent;

			m_cmdMonth = new System.Windows.Forms.Button();
			m_txtEvaluation    = new System.Windows.Forms.TextBox();
			m_lblEvaluation = new System.Windows.Forms.Label();
			m_lblSite = new System.Windows.Forms.Label();
			m_cboSiteList   = new System.Windows.Forms.ComboBox();
			m_imgVehicleUnit = new ImageList();
			m_lvwVUASummary = new ListView();
			this.components = new System.ComponentModel.Container();
			toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			//
			//m_cmdMonth
			//
			m_cmdMonth.BackColor = System.Drawing.SystemColors.Control;
			m_cmdMonth.Location = new System.Drawing.Point(222, 10);
			m_cmdMonth.Name = "m_cmdMonth";
			m_cmdMonth.Size = new System.Drawing.Size(24, 23);
			m_cmdMonth.TabIndex = 0;
			m_cmdMonth.Click += new System.EventHandler(this.m_cmdMonth_Clicked);
			m_cmdMonth.Image = new Bitmap(inAppWindow.GetIconLocation()+"Change Month.JPG");
			m_cmdMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular ,GraphicsUnit.Point,(byte)0);
			m_cmdMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			
			//
			//m_txtEvaluation
			//
			m_txtEvaluation.Location = new System.Drawing.Point(113, 10);
			m_txtEvaluation.Name = "m_txtEvaluation";
			m_txtEvaluation.TabIndex = 1;
			m_txtEvaluation.Size = new System.Drawing.Size(106, 20);
			m_txtEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular ,GraphicsUnit.Point,(byte)0);

			// A non-blank evaluation month stored in the session takes priority; otherwise the
			// current month name and year are joined with a comma, the form that MonthYearToDate
			// reads in ListViewLoad.
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!= null 
				&& Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length>0)
			{
				m_txtEvaluation.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			}
			else
			{
				m_txtEvaluation.Text = CommonFunctions.GetMonthName(DateTime.Now.Month)+","+DateTime.Now.Year ;
			}
			// Any key pressed in the month box opens the month dialog, whose result then replaces
			// the box text.
			m_txtEvaluation.KeyDown+=new KeyEventHandler(OnEditEvaluationMonth);
			//
			//m_lblEvaluation
			//
			m_lblEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular ,GraphicsUnit.Point,(byte)0);
			m_lblEvaluation.ForeColor =(Color)Globals.GetInstance().FontColour["ContentNavBar"]; 
			m_lblEvaluation.Location = new System.Drawing.Point(0, 11);
			m_lblEvaluation.Name = "m_lblEvaluation";
			m_lblEvaluation.Size = new System.Drawing.Size(113, 17);
			m_lblEvaluation.TabIndex = 2;
			m_lblEvaluation.Text = ResourceHandler.GetValue("TcoFS.EvaluationMonth",Globals.GetInstance().Culture);
			m_lblEvaluation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//m_lblSite
			//
			m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular ,GraphicsUnit.Point,(byte)0);
			m_lblSite.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 
			m_lblSite.Location = new System.Drawing.Point(453, 13);
			m_lblSite.Name = "m_lblSite";
			m_lblSite.Size = new System.Drawing.Size(69, 17);
			m_lblSite.TabIndex = 3;
			m_lblSite.Text = ResourceHandler.GetValue("TcoFS.Site",Globals.GetInstance().Culture);
			m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//m_cboSiteList
			//
			m_cboSiteList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]),FontStyle.Regular ,GraphicsUnit.Point,(byte)0);
			m_cboSiteList.ForeColor =(Color)Globals.GetInstance().FontColour["CountryIdentifier"]; 
			m_cboSiteList.Location = new System.Drawing.Point(522, 10);
			m_cboSiteList.Name = "m_cboSiteList";
			m_cboSiteList.Size = new System.Drawing.Size(132, 24);
			m_cboSiteList.TabIndex = 15;
			// DropDownList stops users from typing a site name, so the selection always comes from
			// the filled site rows.
			m_cboSiteList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_cboSiteList.SelectedIndexChanged += new System.EventHandler(this.m_cboSiteList_SelectedIndexChanged);
			//
			//m_imgVehicleUnit
			//
			m_imgVehicleUnit.ImageSize = new System.Drawing.Size(16, 16);
			m_imgVehicleUnit.TransparentColor = System.Drawing.Color.Transparent;
			// Image index 0 is the vehicle unit icon and index 1 is blank; ListViewLoad picks 0 or
			// 1 for each item, and the click handler only navigates from index 0.
			m_imgVehicleUnit.Images.Add(Image.FromFile(inAppWindow.GetIconLocation()+"Details Vehicle Unit.jpg"));
			m_imgVehicleUnit.Images.Add(Image.FromFile(Globals.GetInstance().IconLocation+"Icon-Blank.bmp"));
			//
			//m_lvwVUASummary
			//
			m_lvwVUASummary.GridLines = true;
			m_lvwVUASummary.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular ,GraphicsUnit.Point,(byte)0);
			m_lvwVUASummary.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			m_lvwVUASummary.Location = new System.Drawing.Point(3, 4);
			m_lvwVUASummary.Name = "m_lvwVUASummary";
			m_lvwVUASummary.Size = new System.Drawing.Size(800,300);
			m_lvwVUASummary.SmallImageList = m_imgVehicleUnit;
			m_lvwVUASummary.LargeImageList = m_imgVehicleUnit;
			m_lvwVUASummary.TabIndex = 0;
			m_lvwVUASummary.View = System.Windows.Forms.View.Details;
			// ColumnSorter is the default sorter, and ListViewLoad uses it for its final sort on
			// the vehicle column.
			m_lvwVUASummary.ListViewItemSorter = m_VehicleListColumnSorter;
			m_lvwVUASummary.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvwVUASummary_ColumnClicked);
			m_lvwVUASummary.Click += new System.EventHandler(this.m_lvwVUASummary_Click); 
			m_lvwVUASummary.ShowItemToolTips=true;
			// Column for image added

			m_lvwVUASummary.Columns.Add("",30,HorizontalAlignment.Left);
			// Optional columns are added in the same order and under the same settings keys that
			// ListViewLoad uses to fill items[1..]. If either list is reordered, cells land under
			// the wrong header.
			m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("SummaryVU.VehReg",Globals.GetInstance().Culture),150,HorizontalAlignment.Left);
			bool flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchDownloadDateSumm"]);
			if(flag == true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.DownloadDateTime",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFirstActivitySumm"]);
			if(flag==true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.FirstActivity",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastActivitySumm"]);
			if(flag == true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.LastActivity",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusActivityDataSumm"]);
			if(flag == true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.StatusActivityData",Globals.GetInstance().Culture),50,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusSpeedDataSumm"]);
			if(flag == true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.StatusSpeedData",Globals.GetInstance().Culture),50,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusEventsFaultsDataSumm"]);
			if(flag == true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.StatusEvents",Globals.GetInstance().Culture),50,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusTechDataSumm"]);
			if(flag == true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.StatusTechnicalData",Globals.GetInstance().Culture),50,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileSizeSumm"]);
			if(flag ==true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.FileSize",Globals.GetInstance().Culture),80,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileNameSumm"]);
			if(flag ==true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.FileName",Globals.GetInstance().Culture),130,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchVUSerialNoSumm"]);
			if(flag ==true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.VUSerialNumber",Globals.GetInstance().Culture),80,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchArchiveDateSumm"]);
			if(flag == true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.ArchiveDate/Time",Globals.GetInstance().Culture),130,HorizontalAlignment.Left);
			}
			flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchCommentSumm"]);
			if(flag ==true)
			{
				m_lvwVUASummary.Columns.Add(ResourceHandler.GetValue("Setting.Comment",Globals.GetInstance().Culture),120,HorizontalAlignment.Left);
			}
			//
			// Add the controls to the content NavBar panel.
			//
			inPanelContent.Controls.Clear();		
			inPanelContent.Controls.AddRange(new System.Windows.Forms.Control[]
				{
					m_lvwVUASummary
				});
			inPanelContentNavBar.Controls.Clear();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] 
				{
					m_cmdMonth,
					m_txtEvaluation,
					m_lblEvaluation,
					m_lblSite,
					m_cboSiteList
				});
			Globals.GetInstance().HelpContextId=Convert.ToString(Globals.GetInstance().HelpTopics["SUMV"]);
			// The flag stays false during the first load so the combo fill cannot trigger an extra
			// ListViewLoad, and is set true once the first load is done.
			m_bLoadForm = false;
			LoadVUArchSite();
			m_bLoadForm = true;
		}
		//------------------------------------------------------------
		// LoadVUArchSite
		// Purpose: Load the VU Archive details based on 
		// site and Evaluation month 
		//------------------------------------------------------------
		private void LoadVUArchSite()
		{
			// Any failure while filling the combo or the list is logged and reported with a
			// generic load-failure message instead of being thrown out of the constructor.
			try
			{
				m_strEvaluationMonth = m_txtEvaluation.Text;
				// Fills the combo and site rows; the returned code is stored, and ListViewLoad
				// replaces it again with the code of the selected site.
				m_strCode=DBGlobals.FillSiteCombo(m_cboSiteList,ref m_SiteDS);                    
				ListViewLoad();
			}
			catch(Exception innerEx)
			{
				Logger.GetInstance().Log("Error :" + innerEx.Message, "LoadVUArchSite", "UIVUArchiveSummary.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoadPage",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Reloads the list for the newly selected site, but only once the constructor's first load
		/// has finished.
		/// </summary>
		private void m_cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_bLoadForm)
				ListViewLoad();
		}
		/// <summary>
		/// Seeds the shared dialog with the current month text, shows it, and rebuilds the text as
		/// localized month name, comma and year. It then reloads the list for that month.
		/// </summary>
		private void m_cmdMonth_Clicked(object sender, System.EventArgs e)
		{
			string tempEvaluation = m_txtEvaluation.Text;
			dt.SetMonth(tempEvaluation,1);
			dt.ShowDialog();
			string tmpyear = dt.GetYear().ToString();
			string tmpmonth = ResourceHandler.GetValue("EvaluationMonth."+dt.GetMonthString(),Globals.GetInstance().Culture);;
			m_txtEvaluation.Text = tmpmonth.Trim()+","+tmpyear;
			m_strEvaluationMonth = m_txtEvaluation.Text;
			// The session value is updated only if the key already holds a value, so a missing key
			// is not created here.
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
			{
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
			}
			// Clears the sort order so the reload starts unsorted before its own final ascending
			// sort.
			m_lvwVUASummary.Sorting = SortOrder.None;
			ListViewLoad();
		}


		/// <summary>
		/// Each click flips the sort order, so after a load (ascending on column 1) the first click
		/// on any column sorts descending. Numeric file size and icon columns use
		/// ListViewItemComparer; every other column uses ColumnSorter.
		/// </summary>
		private void m_lvwVUASummary_ColumnClicked(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			try
			{
				string strColumnDataType ="";
				if(e.Column!=0)
				{
					// Column e.Column maps to ht key e.Column-1 because ht counts from the vehicle
					// column, which is list column 1. Column 0 has no entry, so the previous
					// DataType is kept.
					m_VehicleListColumnSorter.DataType = (Type)ht[e.Column-1];
					if(ht[e.Column-1]!=null) strColumnDataType = ht[e.Column-1].ToString();
					
				}
				// The file size column is recorded as double, but ColumnSorter is given string for
				// it because ListViewItemComparer does the numeric comparison.
				if(m_VehicleListColumnSorter.DataType==typeof(double))
				{
					m_VehicleListColumnSorter.DataType = typeof(string);
				}
				if (m_VehicleListColumnSorter.SortingOrder == SortOrder.Descending)
				{
					m_VehicleListColumnSorter.SortingOrder = SortOrder.Ascending;
					m_lvwVUASummary.ListViewItemSorter = m_VehicleListColumnSorter;
					m_lvwVUASummary.Sorting = SortOrder.Ascending;
				}
				else
				{
					m_VehicleListColumnSorter.SortingOrder = SortOrder.Descending;
					m_lvwVUASummary.ListViewItemSorter =m_VehicleListColumnSorter;
					m_lvwVUASummary.Sorting = SortOrder.Descending;
				}
				// ColumnIndex is set after the order flip, and before the sorter below is
				// reassigned, so ColumnSorter sorts the clicked column.
				m_VehicleListColumnSorter.ColumnIndex = e.Column;
				// The file size column is registered as double; it goes through
				// ListViewItemComparer, which strips a trailing three-character unit such as " KB"
				// and parses the rest as a decimal.
				if(strColumnDataType=="System.Double")
				{
					// Assigning ListViewItemSorter makes the WinForms ListView re-sort right away,
					// so no explicit Sort call is needed in this branch.
					m_lvwVUASummary.ListViewItemSorter = new ListViewItemComparer(e.Column,m_lvwVUASummary.Sorting);
				}
				else if(e.Column == 0)
				{
					m_lvwVUASummary.ListViewItemSorter =new ListViewItemComparer(e.Column,m_lvwVUASummary.Sorting);
				}
				else
				{
					// The same ColumnSorter instance may already be assigned, so Sort is called to
					// apply the new column and order.
					m_lvwVUASummary.ListViewItemSorter = m_VehicleListColumnSorter;
					m_lvwVUASummary.Sort();
				}
			}
			catch(Exception innerEx)
			{
				Logger.GetInstance().Log("Error :"+innerEx.Message,"m_lvwVUASummary_ColumnClicked","UIVUArchiveSummary.cs");
				// Exceptions thrown by a comparer during the sort, such as a size text that cannot
				// be parsed, end here.
				MessageBox.Show("Sorting Error");
			}

		}
		/// <summary>
		/// Clears and rebuilds the list for the selected site and month text. On a zero return
		/// code, archived file rows and vehicles without files are merged into m_dsFileList. Each
		/// row then becomes one item, and the list is sorted ascending by vehicle label. A nonzero
		/// code shows the mapped error message, and an exception shows a generic load failure; the
		/// wait cursor is reset in both cases.
		/// </summary>
		private void ListViewLoad()
		{
			Logger.GetInstance().Log("Loading the ListView","ListViewLoad","UIVUArchiveSummary.cs");
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			string strSiteCode=null;
			string strEvaluationMonth=null;
			int nRetValue=0;
			// Reads the code from the combo selection each time, so the load follows whatever site
			// the combo currently shows.
			strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
			
			// Items are removed before the query runs, so a failed load leaves the list empty.
			m_lvwVUASummary.Items.Clear();			
			m_strCode = strSiteCode;
			strEvaluationMonth = m_txtEvaluation.Text;
			bool flag;

			DateTime startDate = CommonFunctions.MonthYearToDate(strEvaluationMonth);
			int month = startDate.Month;
			int year  = startDate.Year;
			int daysInMonth = System.DateTime.DaysInMonth(year, month);
			DateTime fromDate = new DateTime(year,month,1);
			DateTime toDate = new DateTime(year,month,daysInMonth);
			string tmpStrFirstActivityDate="";
			int impStatus=0;
			nRetValue =0;
			m_dsFileList=null;

			try
			{
				DataSet dsSummary = null;
				dsSummary = new DataSet();
				string strBlockPresent = ResourceHandler.GetValue("ImportWizard.BlockPresent",Globals.GetInstance().Culture);
				string strBlockNotPresent = ResourceHandler.GetValue("ImportWizard.BlockNotPresent",Globals.GetInstance().Culture);
				BOArchive boArchive= new BOArchive();
				// The month text and site code are passed as they are; the returned dataset has
				// archived file rows in table 0 and the site's vehicles in table 1.
				nRetValue = boArchive.GetVUASummary(strEvaluationMonth,strSiteCode, ref dsSummary);
				// Zero means success; any other value is an error code that ErrorHandler turns
				// into a message.
				if (nRetValue == 0)
				{
					// Sixteen columns in the same order as the fields of table 0; the display loop
					// below reads them by position, such as 9 for size and 14 for status.
					m_dsFileList = new System.Data.DataSet();
					m_dsFileList.Tables.Add("VEHICLE");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_VEH_ID_NO");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_VEH_REG_NO");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_LASTDOWNLOAD_DATE");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_FIRST_ACTIVITYDATE");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_LAST_ACTIVITYDATE");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_ACTIVITY_BLOCK");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_SPEED_BLOCK");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_EVENTFAULT_BLOCK");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_TECHNICAL_DATA");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_FILE_SIZE");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_INTERNAL_FILENAME");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_SERIAL_NO");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_ARCHIVE_DATE");
					m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_TRANSFER_COMMENT");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_ARCHIVE_STATUS");
                    m_dsFileList.Tables["VEHICLE"].Columns.Add("KF_IS_RUSSIAN_FILE");
                       
                    System.Data.DataRow dr = null;
					for(int i=0;i<dsSummary.Tables[0].Rows.Count;i++)
					{						
						dr=m_dsFileList.Tables["VEHICLE"].NewRow();
						// Table 0 is read by its name "Table", the default name a DataAdapter
						// gives the first table it fills, and its row count is taken by index.
						dr["KF_VEH_ID_NO"]=dsSummary.Tables["Table"].Rows[i][0];
						dr["KF_VEH_REG_NO"]=dsSummary.Tables["Table"].Rows[i][1];
						dr["KF_LASTDOWNLOAD_DATE"]=dsSummary.Tables["Table"].Rows[i][2];
						dr["KF_FIRST_ACTIVITYDATE"]=dsSummary.Tables["Table"].Rows[i][3];
						dr["KF_LAST_ACTIVITYDATE"]=dsSummary.Tables["Table"].Rows[i][4];
						dr["KF_ACTIVITY_BLOCK"]=dsSummary.Tables["Table"].Rows[i][5];
                        dr["KF_SPEED_BLOCK"]=dsSummary.Tables["Table"].Rows[i][6];
                        dr["KF_EVENTFAULT_BLOCK"]=dsSummary.Tables["Table"].Rows[i][7];
                        dr["KF_TECHNICAL_DATA"]=dsSummary.Tables["Table"].Rows[i][8];
                        dr["KF_FILE_SIZE"]=dsSummary.Tables["Table"].Rows[i][9];
                        dr["KF_INTERNAL_FILENAME"]=dsSummary.Tables["Table"].Rows[i][10];
                        dr["KF_SERIAL_NO"]=dsSummary.Tables["Table"].Rows[i][11];
                        dr["KF_ARCHIVE_DATE"]=dsSummary.Tables["Table"].Rows[i][12];
                        dr["KF_TRANSFER_COMMENT"]=dsSummary.Tables["Table"].Rows[i][13];
                        dr["KF_ARCHIVE_STATUS"]=dsSummary.Tables["Table"].Rows[i][14];
                        dr["KF_IS_RUSSIAN_FILE"]= dsSummary.Tables["Table"].Rows[i][15];

						m_dsFileList.Tables["VEHICLE"].Rows.Add(dr);
					}
					//Adding the remaining vehicles
					string vehicle=null;
                    // Vehicles in table 1 whose registration (field 1) matches no row of table 0
                    // are added with only id and registration set. For example, if table 0 holds
                    // files for AB12 and table 1 lists AB12 and CD34, only CD34 is added; its
                    // other fields stay DBNull, so its status is blank and its cells and icon show
                    // as not imported.
                    for (int i = 0; i < dsSummary.Tables[1].Rows.Count; i++)
                    {
                         vehicle = dsSummary.Tables[1].Rows[i][1].ToString();
                        if (dsSummary.Tables[0].Rows.Count == 0)
                        {
                            dr=m_dsFileList.Tables["VEHICLE"].NewRow();
                            dr["KF_VEH_ID_NO"]=dsSummary.Tables[1].Rows[i][0];
                            dr["KF_VEH_REG_NO"]=dsSummary.Tables[1].Rows[i][1];
                            m_dsFileList.Tables["VEHICLE"].Rows.Add(dr);
                        }
                        else
                        {
                            int FlagCount = 0;
                            // Counts matches of this registration against every file row; only a
                            // count of zero adds the vehicle.
                            for (int j = 0; j < dsSummary.Tables[0].Rows.Count; j++)
                            {
                                if (vehicle.Equals(dsSummary.Tables[0].Rows[j][1].ToString()))
                                {
                                    FlagCount = FlagCount + 1;
                                }
                            }
                            if (FlagCount == 0)
                            {
                                dr = m_dsFileList.Tables["VEHICLE"].NewRow();
                                dr["KF_VEH_ID_NO"] = dsSummary.Tables[1].Rows[i][0];
                                dr["KF_VEH_REG_NO"] = dsSummary.Tables[1].Rows[i][1];
                                m_dsFileList.Tables["VEHICLE"].Rows.Add(dr);
                            }
                        }
					}
					
					int l=0;
					m_lvwVUASummary.SmallImageList = m_imgVehicleUnit;
					m_lvwVUASummary.LargeImageList = m_imgVehicleUnit;
					string string_temp="";
					// Loops over the merged rows in order: file rows first, then the added
					// vehicles.
					for (int i = 0; i<m_dsFileList.Tables[0].Rows.Count; i++)
					{
                      
						// ht is rebuilt while writing each item, so after the load it holds the
						// column types of the last item written.
						ht.Clear();
						string vehicleInfo=null;

						// Slot 0 belongs to the icon column, and at most 13 columns follow
						// (vehicle plus 12 optional), so 14 slots always fit.
						string[] items = new string[14];
						
						int intCount=0 ;
						impStatus=0;

						l=0;
						int j=1;
						if(m_dsFileList.Tables[0].Rows[i].ItemArray.Length>0)
						{
							// Only two setting values are recognised: the registration mark alone,
							// or "code, registration". Any other value leaves vehicleInfo null.
							string getVehicleRegDateId=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
							if(getVehicleRegDateId.Equals("Registration Mark,Order by Registration Mark"))
							{
								vehicleInfo = m_dsFileList.Tables[0].Rows[i][1].ToString();
								m_flag = true;
							}
							else if(getVehicleRegDateId.Equals("Vehicle Code, Registration Number Order By Code"))
							{
							
								vehicleInfo = m_dsFileList.Tables[0].Rows[i][0].ToString();
								vehicleInfo = vehicleInfo +", "+m_dsFileList.Tables[0].Rows[i][1].ToString();
								m_flag = true;
							}
							string status = m_dsFileList.Tables[0].Rows[i][14].ToString().Trim();							
							status = status.ToUpper(CultureInfo.InvariantCulture);
							// A row is written only if its label differs from the previous row's
							// label. Consecutive rows for the same vehicle therefore give one
							// item, taken from the first of them, while separated repeats each
							// give an item.
							if(string_temp != vehicleInfo)
							{
								string_temp = vehicleInfo;
								items[j] = vehicleInfo;
								j=j+1;
								ht.Add(intCount,typeof(string));
								intCount=intCount+1;
								status = m_dsFileList.Tables[0].Rows[i][14].ToString().Trim();
								status = status.ToUpper(CultureInfo.InvariantCulture);
								// Any status other than SUCCESS after trimming and uppercasing,
								// including blank or DBNull, marks the row as not imported. Most
								// detail cells are then written empty.
								if(status !="SUCCESS")
								{
									impStatus=1;
								}
								else
								{
									impStatus=0;
								}
								// Same order as the constructor's columns; each enabled setting
								// writes one cell, advances j and records the type of that cell.
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchDownloadDateSumm"]);
								if(flag == true)
								{
									// Blank values are shown as they are; non-blank dates are
									// formatted by StringToDateTime only for imported rows and
									// shown empty for others. The same rule applies to first
									// activity, last activity and archive date.
									tmpStrFirstActivityDate = m_dsFileList.Tables[0].Rows[i][2].ToString().Trim();
									if(tmpStrFirstActivityDate!="")
									{
										if(impStatus==0)
											items[j] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][2].ToString());
										else
											items[j]="";
									}
									else
									{
										items[j] = m_dsFileList.Tables[0].Rows[i][2].ToString().Trim();
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFirstActivitySumm"]);
								if(flag ==true)
								{
									tmpStrFirstActivityDate = m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
									if(tmpStrFirstActivityDate!="")
									{
										if(impStatus==0)
											items[j] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][3].ToString());
										else
											items[j]="";
									}
									else
									{
										items[j] = m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastActivitySumm"]);
								if(flag == true)
								{
									tmpStrFirstActivityDate = m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
									if(tmpStrFirstActivityDate!="")
									{
										if(impStatus==0)
											items[j] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][4].ToString());
										else
											items[j]="";
									}
									else
									{
										items[j] = m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								// Block flags "Y" and "N" become the localized present and
								// not-present texts; any other value is shown as stored. Rows that
								// were not imported show empty cells.
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusActivityDataSumm"]);
								if(flag ==true)
								{
									if(impStatus==0)
									{
										if(m_dsFileList.Tables[0].Rows[i][5].ToString()== "Y")
										{
											items[j] = strBlockPresent;
										}
										else if(m_dsFileList.Tables[0].Rows[i][5].ToString()== "N")
										{
											items[j] = strBlockNotPresent;
										}
										else
										{
											items[j] = m_dsFileList.Tables[0].Rows[i][5].ToString();
										}
									}
									else
									{
										items[j]="";
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusSpeedDataSumm"]);
								if(flag == true)
								{
									if(impStatus==0)
									{
										if(m_dsFileList.Tables[0].Rows[i][6].ToString()== "Y")
										{
											items[j] = strBlockPresent;
										}
										else if(m_dsFileList.Tables[0].Rows[i][6].ToString()== "N")
										{
											items[j] = strBlockNotPresent;
										}
										else
										{
											items[j] = m_dsFileList.Tables[0].Rows[i][6].ToString();
										}
									}
									else
									{
										items[j]="";
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusEventsFaultsDataSumm"]);
								if(flag == true)
								{
									if(impStatus==0)
									{
										if(m_dsFileList.Tables[0].Rows[i][7].ToString() == "Y")
										{
											items[j]= strBlockPresent;
										}
										else if(m_dsFileList.Tables[0].Rows[i][7].ToString()== "N")
										{
											items[j] = strBlockNotPresent;
										}
										else
										{
											items[j] = m_dsFileList.Tables[0].Rows[i][7].ToString();
										}
									}
									else
									{
										items[j]="";
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusTechDataSumm"]);
								if(flag == true)
								{
									if(impStatus==0)
									{
										if(m_dsFileList.Tables[0].Rows[i][8].ToString() == "Y")
										{
											items[j]= strBlockPresent;
										}
										else if(m_dsFileList.Tables[0].Rows[i][8].ToString()== "N")
										{
											items[j]= strBlockNotPresent;
										}
										else 
										{
											items[j]= m_dsFileList.Tables[0].Rows[i][8].ToString();
										}
									}
									else
									{
										items[j]="";
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileSizeSumm"]);
								if(flag == true)
								{
									// Non-blank sizes are converted even for rows that were not
									// imported, so a non-numeric size throws and ends the whole
									// load in the outer catch.
									string fileSizecheck = m_dsFileList.Tables[0].Rows[i][9].ToString().Trim();
									if(fileSizecheck !="")
									{
										// Bytes are divided by 1024 and rounded to two places:
										// 1536 gives "1.5 KB" and 1000 gives "0.98 KB", formatted
										// in the current culture that the comparer also uses when
										// parsing.
										m_FileSize = System.Convert.ToDecimal(m_dsFileList.Tables[0].Rows[i][9].ToString());
										m_FileSize = m_FileSize/1024;
										m_FileSize = decimal.Round(m_FileSize , 2);
										if(impStatus==0)
											items[j] = Convert.ToString(m_FileSize) + " KB";
										else
											items[j]="";
									}
									else
									{
										items[j]=m_dsFileList.Tables[0].Rows[i][9].ToString();
									}
									j=j+1;
									// Recorded as double so that a click on this column switches
									// to ListViewItemComparer, which strips the " KB" suffix.
									ht.Add(intCount,typeof(double));
									intCount=intCount+1;
								}
								// The item shows the blank icon (1) when the internal file name is
								// empty or the row was not imported. Only items with icon 0 open
								// the overview on click.
								string strImport = m_dsFileList.Tables[0].Rows[i][10].ToString().Trim();
								if(strImport == "")
									l=1;

								flag =Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileNameSumm"]);
								if(flag == true)
								{
									if(impStatus==0)
									{
										items[j]=m_dsFileList.Tables[0].Rows[i][10].ToString();
									}
									else
									{
										items[j]="";
										l=1;
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								else
								{
									if(impStatus !=0)
										l=1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchVUSerialNoSumm"]);
								if(flag ==true)
								{
									if(impStatus==0)
									{
										items[j] = m_dsFileList.Tables[0].Rows[i][11].ToString();
									}
									else
									{
										items[j]="";
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchArchiveDateSumm"]);
								if(flag ==true)
								{
									string checkImportDate = m_dsFileList.Tables[0].Rows[i][12].ToString().Trim();
									if(checkImportDate !="")
									{
										if(impStatus==0)
											items[j] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][12].ToString());
										else
											items[j]="";
									}
									else
									{
										items[j] = m_dsFileList.Tables[0].Rows[i][12].ToString();
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								flag = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchCommentSumm"]);
								if(flag ==true)
								{
									if(impStatus==0)
									{
										items[j] = m_dsFileList.Tables[0].Rows[i][13].ToString();
									}
									else
									{
										items[j]="";
									}
									j=j+1;
									ht.Add(intCount,typeof(string));
									intCount=intCount+1;
								}
								// The item gets the icon chosen in l; its first cell is slot 0,
								// which is null.
								ListViewItem item = new ListViewItem(items, l); 
							
								// Every branch leaves Sorting at None, so items are appended in
								// row order and the list is sorted only once at the end.
								if(m_lvwVUASummary.Sorting == SortOrder.Ascending)
								{
									
									m_lvwVUASummary.Sorting = SortOrder.None;
									
								}
								else if(m_lvwVUASummary.Sorting == SortOrder.Descending)
								{
									
									m_lvwVUASummary.Sorting = SortOrder.None;
									
								}
								else if(m_lvwVUASummary.Sorting == SortOrder.None)
								{
									
									m_lvwVUASummary.Sorting = SortOrder.None;
									
								}

								// For items with the vehicle icon and a non-null flag, only the
								// icon cell is coloured: yellow when the flag is true and light
								// gray otherwise. UseItemStyleForSubItems must be false for a
								// sub-item colour to show.
								if(l.Equals(0))
								{
									if(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"]!=DBNull.Value)
									{
										item.UseItemStyleForSubItems = false;
										if(Convert.ToBoolean(m_dsFileList.Tables[0].Rows[i]["KF_IS_RUSSIAN_FILE"]).Equals(true))
											(item.SubItems[0]).BackColor = Color.Yellow;
										else
											(item.SubItems[0]).BackColor = Color.LightGray;
									}
								}
								m_lvwVUASummary.Items.Add(item);
					
								// Reattaches both image lists after adding an item whose label
								// came from a recognised setting, then clears the flag for the
								// next row.
								if(m_flag)
								{
									m_flag=false;
									m_lvwVUASummary.SmallImageList = m_imgVehicleUnit;
									m_lvwVUASummary.LargeImageList = m_imgVehicleUnit;
								}
							}
						}
					}
					// The final view is always ascending by vehicle label (column 1), which is
					// also the state the first column click flips to descending.
					m_VehicleListColumnSorter.ColumnIndex =1; 
					m_VehicleListColumnSorter.SortingOrder = SortOrder.Ascending;
					m_lvwVUASummary.ListViewItemSorter = m_VehicleListColumnSorter;
					m_lvwVUASummary.Sorting = SortOrder.Ascending;
					m_lvwVUASummary.Sort();
				}
				else if(nRetValue != 0)
				{
					// A nonzero return code leaves the list empty and m_dsFileList null.
					Logger.GetInstance().Log("Error :+Problem with dataReader","ListViewLoad","UIVUArchiveSummary.cs");
					MessageBox.Show(ErrorHandler.GetErrorMessage(nRetValue,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}

			}
			catch(Exception innerEx)
			{
				Logger.GetInstance().Log("Error :"+innerEx.Message,"ListViewLoad","UIVUArchiveSummary.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),  MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
			finally
			{
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Any key down in the month box goes straight to the month dialog.
		/// </summary>
		private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ChangeDate();
		}
		/// <summary>
		/// Works like the month button, but with a new dialog each time. Failures are only logged,
		/// and no message is shown.
		/// </summary>
		private void ChangeDate()
		{
			
			try
			{
				DateDialog d = new DateDialog();

				string tmpEvaluation = m_txtEvaluation.Text;
				d.SetMonth(tmpEvaluation,1);
				d.ShowDialog();
				
				string tmpyear = d.GetYear().ToString();
				string tmpmonth = ResourceHandler.GetValue("EvaluationMonth."+d.GetMonthString(),Globals.GetInstance().Culture);;
				m_txtEvaluation.Text = tmpmonth.Trim()+","+tmpyear;
				m_strEvaluationMonth = m_txtEvaluation.Text;
				if(Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
				{
					Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
				}
				// The dialog is disposed before the reload; if an exception is thrown earlier,
				// disposal is skipped.
				d.Dispose();
				
				ListViewLoad();
			}
			catch(Exception innerEx)
			{
				Logger.GetInstance().Log("Error :"+innerEx.Message,"ChangeDate","UIVUArchiveSummary.cs");
			}
		}
		/// <summary>
		/// Opens the archive overview for the clicked vehicle. It first checks whether the selected
		/// site was deleted, and if so shows a message and reloads instead. Items with the blank
		/// icon are ignored, and any exception is logged and swallowed.
		/// </summary>
		private void m_lvwVUASummary_Click(object sender, System.EventArgs e)
		{
			DataSet vehCode = new DataSet();
			// A click that leaves no item selected does nothing.
			if (m_lvwVUASummary.SelectedItems.Count == 0) return;
			int index = m_lvwVUASummary.SelectedItems[0].Index;
			
			int columns = m_lvwVUASummary.Columns.Count;
			try
			{
				Logger.GetInstance().Log("Click the image in summary to go to overview screen","m_lvwVUASummary_Click","UIVUArchiveSummary.cs");				
				string strSiteCode=null;
				string strEvaluationMonth=null;

				strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
				m_strCode = strSiteCode;
				strEvaluationMonth = m_txtEvaluation.Text;
				BOTachograph objBOTachograph = new BOTachograph();
				// The site code must parse as an int; a non-numeric code throws and lands in the
				// catch below. A result of 1 means the site is deleted.
				int isSiteDeleted = objBOTachograph.CheckSiteDeleted(System.Convert.ToInt32(m_strCode));		
				if(isSiteDeleted == 1)
				{
					MessageBox.Show(ResourceHandler.GetValue("FleetSummary.SiteDeleted",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					ListViewLoad();
					return;
				}
				else
				{
					// Only items showing the vehicle icon (index 0) navigate, so rows without an
					// imported file do nothing.
					if(m_lvwVUASummary.Items[index].ImageIndex == 0)
					{
						string tempStrEvaluation = m_strEvaluationMonth;
						string strVehicleCode = null;
						// Sub-item 1 holds the vehicle label exactly as displayed, which may be
						// "code, registration" depending on the display setting.
						strVehicleCode=m_lvwVUASummary.Items[index].SubItems[1].Text;

						appWindow.SelectNode("OverviewVU");
						// The overview is built on the same three panels and the tree node is
						// selected before it, so the summary's controls are replaced by the
						// overview's.
						UIVUArchiveOverview objUIVUArchiveOverview = new UIVUArchiveOverview(appWindow,ref m_ContentPanel,ref m_NavigationPanel,ref m_CountryIdentifier);
						// An empty label still leaves the overview shown, but no vehicle is passed
						// to it.
						if(strVehicleCode == "")
						{
							return;
						}
						objUIVUArchiveOverview.SetParameters(strVehicleCode);
					}
					else
					{	return;
					}
				}
			}			
			catch(Exception innerEx)
			{
				vehCode.Clear();
				Logger.GetInstance().Log("Error :"+innerEx.Message,"m_lvwVUASummary_Click","UIVUArchiveSummary.cs");
				return;
			}
		}
		/// <summary>
		/// Greedy word wrap where the limit grows with each line and is measured against the whole
		/// string, not the current line. For example, "alpha beta gamma delta" becomes "alpha
		/// beta\ngamma delta": adding gamma gives 11+5=16, which is over 15, so a line break is
		/// inserted, and delta then fits under the new limit of 30.
		/// </summary>
		private string WrapWords(string actualText)
		{
			string[] words;
			string displayString;
			int displayLength;
			char[] chars = new char[1]{' '};
			
			// Splits on single spaces only, so repeated spaces give empty words that still add a
			// separator.
			words = actualText.Split(chars);
			displayString = string.Empty;
			displayLength = 1;
			
			// Running thru each word
			foreach(string word in words)
			{
				// If current word will be added to the textbox it will cross the limit 
				// then replace the text with "+\n" and update the value of next limit (i.e. maxWidth * 2)
				if(displayString.Length + word.Length > (m_maxWidth * displayLength))
				{
					// The newline replaces the space separator and raises the limit to the next
					// multiple of m_maxWidth.
					displayString += "\n" + word;
					displayLength++;
				}
				else
				{
					displayString += ' ' + word;
				}
			}
			// Trimming drops the leading space added before the first word.
			return displayString.Trim();
		}

		/// <summary>
		/// Compares two ListView items either by icon index (column 0) or as a size in KB after
		/// removing the last three characters. Descending order negates the result.
		/// </summary>
		private class ListViewItemComparer : System.Collections.IComparer
		{
			private int col;
			private System.Windows.Forms.SortOrder order;
			/// <summary>
			/// The default compares column 1 in ascending order.
			/// </summary>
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
				int returnVal  = -1;
				ListViewItem listViewX, listViewY;
				listViewX = (ListViewItem)x;
				listViewY = (ListViewItem)y;

				// Column 0 compares icon indices, so ascending order puts rows with the vehicle
				// icon (0) before blank-icon rows (1).
				if(col == 0)
				{
					returnVal = Decimal.Compare(Convert.ToDecimal(((ListViewItem)x).ImageIndex),Convert.ToDecimal(((ListViewItem)y).ImageIndex));					
				}				
				else
				{
					string FileSize1 = listViewX.SubItems[col].Text.Trim();
					string FileSize2 = listViewY.SubItems[col].Text.Trim();
					Decimal check1=0;
					Decimal check2=0;
					
					if(FileSize1!="")
					{
						// Removes a three-character unit such as " KB": "1.5 KB" becomes "1.5".
						// Blank text counts as 0, and non-blank text shorter than three characters
						// throws.
						FileSize1 = FileSize1.Substring(0,(FileSize1.Length-3));
						check1 = Convert.ToDecimal(FileSize1);
					}
					if(FileSize2 !="")
					{
						FileSize2 = FileSize2.Substring(0,(FileSize2.Length-3));
						check2 = Convert.ToDecimal(FileSize2);
					}
				
					returnVal  = Decimal.Compare(check1,check2);
				}  
				// Negation reverses the order; equal items stay equal because 0 times -1 is still
				// 0.
				if(order == System.Windows.Forms.SortOrder.Descending)
					returnVal *= -1;
				return returnVal;  
			}
		}
	}
}
