/*
 * Builds and fills a grid of per-driver monthly fleet totals for the site chosen in a combo box
 * and the month shown in a text box, and opens the driver overview when a row is clicked. The
 * constructor creates the controls, adds one list column per enabled display setting, fills the
 * site combo and places everything into the panels supplied by the main window. ListViewLoad runs
 * after each site or month change. It reads one row per driver from a data reader and looks up
 * that driver's totals in a companion DataTable through FindDisplay. Each row also stores the
 * driver code in a hidden sub-item after the visible columns, which the click handler reads back
 * to check concurrency and navigate.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Shows the fleet summary of the drivers of a site for an evaluation month.
	/// </summary>
	public class UITCOFleetSummary
	{
		private Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges voPrivs = null;
		
		/// <summary>
		/// Marker colour chosen per row for the first, untitled cell; NoColor leaves the cell's
		/// default background.
		/// </summary>
		private enum BackgroundColor{Gray,Blue,Yellow,NoColor};
		/// <summary>
		/// Width in pixels of every optional column except driver name, which is created with a
		/// fixed width of 73.
		/// </summary>
		private int columnwidth=70;
		//variable declaration
		private string m_strEvaluationMonth=null;
		/// <summary>
		/// Overwritten for each row that shows the chart count, so after a load it holds the last
		/// such row's value.
		/// </summary>
		private int iNumberOfCharts=0;
		/// <summary>
		/// Set from each row's driver code during ListViewLoad; after a load it holds the last
		/// row's code.
		/// </summary>
		private int iDriverCode=0;
		private int nFields=0;
		/// <summary>
		/// Filled by BOTachograph.GetFleetSummary through a ref argument and closed by ListViewLoad
		/// on every path, including the finally block.
		/// </summary>
		private SqlDataReader dataReader = null;
		private SqlDataReader dataReader2 = null;
		/// <summary>
		/// Per-driver totals table; FindDisplay looks rows up with Rows.Find by driver code, so the
		/// table needs a primary key on that code.
		/// </summary>
		private System.Data.DataTable objDataTable = new System.Data.DataTable();
        private DateTime m_EvaluationPeriod;
        private string m_SiteName;
        /// <summary>
        /// Dialog kept for the life of this view and reused by the month button; SetMonth presets
        /// it from the text box before each showing.
        /// </summary>
        private DateDialog dt=new DateDialog();
        private ComboBox m_cboSiteList;
        private Button m_cmdMonth;
        private ImageList m_imgFleetSummary;
        private TextBox m_txtEvaluation;
        private Label m_lblEvaluation;
        private Label m_lblSite;
        private ListView m_lvwFleetSummary;
        /// <summary>
        /// Per-row flag: set when the driver has a non-zero chart count, consumed and reset right
        /// after the row is added so the driver icon is given only to that row.
        /// </summary>
        private bool m_flag=false;
		/// <summary>
		/// Site data filled together with the combo and passed back to DBGlobals to turn the
		/// selected entry into a site code.
		/// </summary>
		private DataSet m_SiteDS = null;
		/// <summary>
		/// Maps the position at which ListViewLoad added a row (0, 1, 2, ...) to that row's driver
		/// code; cleared at the start of each load.
		/// </summary>
		private Hashtable m_arrDriverCodes = new Hashtable();
		private int sortColumn = -1;//used for sorting the listview by column
		private System.Windows.Forms.Panel m_NavigationPanel;
		private System.Windows.Forms.Panel m_CountryIdentifier;
		private System.Windows.Forms.Panel m_ContentPanel;
		/// <summary>
		/// Main window used for icon paths, tree navigation and returning to the home page.
		/// </summary>
		private MainWindow appWindow;
		
		/// <summary>
		/// Static, so shared by every instance; holds the value returned when the site combo is
		/// filled and is overwritten with the selected site code on each load or row click.
		/// </summary>
		public static string m_strCode;
		public static string m_strind;

		#region constructor
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="inAppWindow"></param>
		/// <param name="inPanelContent"></param>
		/// <param name="inPanelCountryIdentifier"></param>
		/// <param name="inPanelContentNavBar"></param>
		public UITCOFleetSummary(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavBar, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// The three panels are kept so the driver overview can later be built into the same
			// content, navigation and country-identifier areas.
			appWindow=inAppWindow;
			m_NavigationPanel=inPanelContentNavBar;
			m_CountryIdentifier=inPanelCountryIdentifier;
			m_ContentPanel=inPanelContent;
			//drawing the controls
			m_cmdMonth = new Button();
			m_txtEvaluation= new TextBox();
			m_lblEvaluation = new Label();
			m_lblSite=new Label();
			m_cboSiteList= new ComboBox();
			m_imgFleetSummary = new System.Windows.Forms.ImageList();
			m_lvwFleetSummary = new System.Windows.Forms.ListView();
			///associating the properties and controls with the form
			m_cmdMonth.BackColor = System.Drawing.SystemColors.Control;
			m_cmdMonth.Location = new System.Drawing.Point(222, 10);
			m_cmdMonth.Name = "m_cmdMonth";
			m_cmdMonth.Size = new System.Drawing.Size(24, 23);
			m_cmdMonth.TabIndex = 0;
			m_cmdMonth.Click +=new EventHandler(m_cmdMonth_Clicked);
			// Both this image and the list icon are loaded from the folder returned by
			// GetIconLocation; a missing file throws from the constructor.
			m_cmdMonth.Image = new Bitmap(inAppWindow.GetIconLocation() + "Change Month.JPG");
			m_cmdMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			m_cmdMonth.ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			
			m_txtEvaluation.Location = new System.Drawing.Point(113, 10);
			m_txtEvaluation.Name = "m_txtEvaluation";
			m_txtEvaluation.TabIndex = 1;
			m_txtEvaluation.Size = new System.Drawing.Size(106, 20);
			m_txtEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			// Reuses the evaluation month kept in session info when it holds non-blank text;
			// otherwise starts with the current month as "<month name>,<year>".
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!=null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length>0)
				m_txtEvaluation.Text=Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			else
				m_txtEvaluation.Text=CommonFunctions.GetMonthName(System.DateTime.Now.Month)+ "," + System.DateTime.Now.Year;            
			// Any key press in the month box opens the date dialog through ChangeDate, so the text
			// is only set from the dialog, never typed directly.
			m_txtEvaluation.KeyDown+=new KeyEventHandler(OnEditEvaluationMonth);
			
			m_lblEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			m_lblEvaluation.ForeColor =(System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			m_lblEvaluation.Location = new System.Drawing.Point(0, 11);
			m_lblEvaluation.Name = "m_lblEvaluation";
			m_lblEvaluation.Size = new System.Drawing.Size(113, 17);
			m_lblEvaluation.TabIndex = 2;
			m_lblEvaluation.Text=ResourceHandler.GetValue("TcoFS.EvaluationMonth",Globals.GetInstance().Culture);
			m_lblEvaluation.TextAlign=System.Drawing.ContentAlignment.MiddleRight;

			m_lblSite.Location = new System.Drawing.Point(453, 13);
			m_lblSite.Size = new System.Drawing.Size(69, 17);
			m_lblSite.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			m_lblSite.ForeColor =(System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			m_lblSite.Name = "m_lblSite";
			m_lblSite.TabIndex = 3;
			m_lblSite.Text=ResourceHandler.GetValue("TcoFS.Site",Globals.GetInstance().Culture);

			m_imgFleetSummary.ImageSize = new System.Drawing.Size(16, 16);
			m_imgFleetSummary.TransparentColor = System.Drawing.Color.Transparent;
			// Only one image is added, so image index 0 is the driver-overview icon that
			// ListViewLoad puts on rows with charts.
			m_imgFleetSummary.Images.Add(System.Drawing.Image.FromFile(inAppWindow.GetIconLocation() + "Driveroverview.jpg"));

			m_lvwFleetSummary.ListViewItemSorter = null;
			m_lvwFleetSummary.GridLines =true;
			m_lvwFleetSummary.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			m_lvwFleetSummary.ForeColor =(System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			m_lvwFleetSummary.Location = new System.Drawing.Point(3, 4);
			m_lvwFleetSummary.Name = "m_lvwFleetSummary";
			m_lvwFleetSummary.Size = new System.Drawing.Size(800, 300);
			m_lvwFleetSummary.SmallImageList = m_imgFleetSummary;
			m_lvwFleetSummary.LargeImageList = m_imgFleetSummary; 
			m_lvwFleetSummary.View = System.Windows.Forms.View.Details;
			m_lvwFleetSummary.Click+=new EventHandler(m_lvwFleetSummary_Click);
			//buiding the column of the list view
			//add one column for the rectangeles and two column for driver name and driver code and rest of them are to added dynamically 
			m_lvwFleetSummary.Items.Clear();
			// Column 0 has no title and holds the coloured marker cell; every optional column
			// after it follows the same setting order that ListViewLoad uses to fill sub-items.
			m_lvwFleetSummary.Columns.Add("",30,HorizontalAlignment.Left);
            bool bSetting;
            // Each setting is read with Convert.ToBoolean, so a missing entry counts as false and
            // its column is left out.
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DriverNameFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.DriverName",Globals.GetInstance().Culture),73,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DriverCodeFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.DriverCode",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DateLastChartFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.DateOfLastChart",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["StartTime"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("TcoFS.Start",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["ShiftFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.Shift",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DrivingFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.DrivingTime",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["ActiveFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.ActiveTime",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["PassiveFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.PassiveTime",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["RestingFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.RestingTime",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DistanceFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.Distance",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["ConsumptionFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.Consumption",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["NumberOfChartsFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.NumberOfCharts",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["EndLocationFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.EndLocation",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }
            bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["EndOdometerFS"]);
            if(bSetting)
            {
                m_lvwFleetSummary.Columns.Add(ResourceHandler.GetValue("SettingTCO.EndOdometer",Globals.GetInstance().Culture),columnwidth,HorizontalAlignment.Left);
            }

			//building site combo
			//-----------------
			//Loading SitecombO
			//-----------------
			m_cboSiteList.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			m_cboSiteList.ForeColor=(System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];

			this.m_cboSiteList.Location = new System.Drawing.Point(522, 10);
			this.m_cboSiteList.Name = "m_cboSiteList";
			this.m_cboSiteList.Size = new System.Drawing.Size(132, 24);
			this.m_cboSiteList.TabIndex = 15;
			this.m_cboSiteList.DropDownStyle=ComboBoxStyle.DropDownList;
			// The handler is attached before the combo is filled, so any selection change made
			// while filling already triggers ListViewLoad.
			this.m_cboSiteList.SelectedIndexChanged +=new EventHandler(m_cboSiteList_SelectedIndexChanged);

			// Fills the combo and the site DataSet in one call; the returned value seeds the
			// static m_strCode.
			m_strCode=DBGlobals.FillSiteCombo(m_cboSiteList,ref m_SiteDS);

			// Replaces whatever the panels showed before; the navigation bar is left empty for
			// this view.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.AddRange(new System.Windows.Forms.Control[]{m_lvwFleetSummary});
			inPanelContentNavBar.Controls.Clear(); 
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[]{m_cmdMonth,m_txtEvaluation,m_lblEvaluation,m_lblSite,m_cboSiteList}); 
			// Points context help at this view's topic.
			Globals.GetInstance().HelpContextId=Convert.ToString(Globals.GetInstance().HelpTopics["TFS"]);
			ToolTipUsage();
			
			// Keeps the starting month so a row click can pass it on even if no month change has
			// happened yet.
			m_strEvaluationMonth=m_txtEvaluation.Text;
		}
		
		#endregion constructor

		#region methods
		private void LoadTCOFleetOverview()
		{
			try
			{
				if(m_strCode=="")
				{}								
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// Opens the driver overview for the clicked row, but first re-checks with the business
		/// layer that the site and driver still exist. If nothing is selected, SelectedItems[0]
		/// throws and the catch shows the exception text. When the site or driver has been deleted,
		/// a message is shown and the grid is reloaded instead of navigating.
		/// </summary>
		private void m_lvwFleetSummary_Click(object sender, EventArgs e)
		{
			string strDrvCode=null;
			DataSet objResult = new DataSet();
			try
			{
				string strSiteCode=null;
				string strEvaluationDt=null;
				int index=m_lvwFleetSummary.SelectedItems[0].Index;
				int cols= m_lvwFleetSummary.Columns.Count;
				strSiteCode=DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
				m_strCode=strSiteCode;
				strEvaluationDt=m_txtEvaluation.Text;
				// A result of 1 means the selected site is gone; the grid is reloaded so it
				// matches the database.
				int nConcResult=new BOTachograph().CheckSiteDeleted(Convert.ToInt32(m_strCode));
				if(nConcResult==1)
				{
     				MessageBox.Show(ResourceHandler.GetValue("FleetSummary.SiteDeleted",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					ListViewLoad();
					return;
				}

				// The driver code sits one past the last visible column: with name and code
				// columns enabled, Columns.Count is 3 and the code is read from SubItems[3].
				strDrvCode=m_lvwFleetSummary.Items[index].SubItems[cols].Text;
				nConcResult=new BOTachograph().CheckConcurrencyForFleetSummary(strEvaluationDt,strSiteCode,ref objResult,Convert.ToInt32(strDrvCode));
				if(nConcResult==1)
				{
					// The result set is cleared before reloading so no stale data from the
					// concurrency check is kept.
					objResult.Clear();
					MessageBox.Show(ResourceHandler.GetValue("FleetSummary.DriverDeleted",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					ListViewLoad();
					return;
				}
				strDrvCode=m_lvwFleetSummary.Items[index].SubItems[cols].Text;
				// Only rows that got image index 0 in ListViewLoad, that is drivers with at least
				// one chart, lead to the overview; other rows do nothing.
				if(m_lvwFleetSummary.Items[index].ImageIndex==0)
				{
					string evaDate=m_strEvaluationMonth;
					string drvCode=null;
					// Convert.ToString turns a missing Hashtable key into an empty string, which
					// stops navigation below after the overview has been built.
					drvCode=Convert.ToString(m_arrDriverCodes[index]);
					UITCODriverOverview.m_flagLoad=true;
					// The flag and the tree selection are set before the overview is constructed;
					// the overview then fills the shared panels, replacing this view.
					appWindow.SelectNode("DriverOverview");

					UITCODriverOverview objDrvOverview= new UITCODriverOverview(appWindow,ref m_ContentPanel,ref m_NavigationPanel,ref m_CountryIdentifier);
					if(drvCode=="")
						return;
					// Passes the hidden-column driver code and the remembered month; the Hashtable
					// value is only used for the empty check above.
					objDrvOverview.SetParameters(strDrvCode,evaDate);
				}
				else
				{
					return;
				}
			}
			catch (Exception eGeneral)
			{
				objResult.Clear();
				System.Windows.Forms.MessageBox.Show(eGeneral.ToString());
			}
		}

		//Event is fired when the site combo value get changed
		private void m_cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any change of site reloads the grid for the month currently shown in the text box.
			ListViewLoad();

		}

		/// <summary>
		/// This function gets the monthyear selected from the datedialog framew and displays it in the text box
		/// Calls ListViewLoad()
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cmdMonth_Clicked(object sender, System.EventArgs e)
		{
			string evalDateR = m_txtEvaluation.Text;
			
			// The second argument is passed unchanged to SetMonth, which presets the dialog from
			// the current text before it is shown.
			dt.SetMonth(evalDateR,1);//calling setmonth method of datedialog class
            // The dialog result is not checked, so the month and year read afterwards are used
            // however the dialog was closed.
            dt.ShowDialog();
			string strEvalDt = dt.GetYear().ToString();
			// The month name is looked up as a resource under "EvaluationMonth." plus the dialog's
			// month string, so it follows the current culture.
			string strMonth = ResourceHandler.GetValue("EvaluationMonth."+dt.GetMonthString(), Globals.GetInstance().Culture); 
			                    
			m_txtEvaluation.Text = strMonth.Trim() + "," + strEvalDt;
			m_strEvaluationMonth=m_txtEvaluation.Text;
			// Session info is updated only when it already holds a month entry, so the choice is
			// remembered only once that entry exists.
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!=null)
				Globals.GetInstance().SessionInfo["EvaluationMonth"]=m_txtEvaluation.Text;
			ListViewLoad();
		
		}

		// Method to display the tooltip.
		private void ToolTipUsage()
		{
			try
			{			
			// A missing "Hint" setting converts to false and no tooltip is created.
			bool bTooltip=Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			if (bTooltip)
			{
				ToolTip toolTip1 = new ToolTip();
				// Set up the delays for the ToolTip.
				toolTip1.AutoPopDelay = 5000;
				// Delays are in milliseconds: a tip stays 5000 ms, appears after 10 ms and
				// reappears after 500 ms when moving between controls.
				toolTip1.InitialDelay = 10;
				toolTip1.ReshowDelay = 500;
				// Force the ToolTip text to be displayed whether or not the form is active.
				toolTip1.ShowAlways = true;
			}
			}
			catch(Exception eGeneral)
			{
				// Failure is logged and reported with a localized message rather than rethrown.
				Logger.GetInstance().Log("Error :" + eGeneral.Message,"ToolTipUsage","UITCOFleetSummary.cs");
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TcoFS.ToolTip",Globals.GetInstance().Culture));
			}

		}

		//EventHandler for sorting the listview
		private void m_lvwFleetSummary_ColumnClicked(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			//ascending order if the user clicks on another column
			//or else toggle the current sort order
			if(e.Column != sortColumn){		
				// Clicking a new column always starts ascending; clicking the same column again
				// flips the order.
				sortColumn = e.Column;
				m_lvwFleetSummary.Sorting = System.Windows.Forms.SortOrder.Ascending;
			}
			else{
				if(m_lvwFleetSummary.Sorting == System.Windows.Forms.SortOrder.Ascending)
					m_lvwFleetSummary.Sorting =	System.Windows.Forms.SortOrder.Descending;
				else
					m_lvwFleetSummary.Sorting = System.Windows.Forms.SortOrder.Ascending;
			}		
			// Sorts with whatever comparer is already set; assigning the new comparer on the next
			// line makes the ListView sort again by the clicked column and order.
			m_lvwFleetSummary.Sort();
			m_lvwFleetSummary.ListViewItemSorter =new  ListViewItemComparer(e.Column,m_lvwFleetSummary.Sorting);

			try
			{
			}
			catch (Exception eGeneral)
			{
				System.Windows.Forms.MessageBox.Show(eGeneral.ToString());
			}
		}

		private void CommandBack_Clicked(object sender, EventArgs e)
		{
			// Leaves this view by letting the main window show its home page.
			appWindow.SetHomePage();
		}
		
		
		//	-------------------------------------------
		//	This methode fills the listview from the dataReader
		//	-------------------------------------------
		private void ListViewLoad()
		{
			System.Windows.Forms.Cursor backupCursor; 
			try
			{
				// Shows the wait cursor while the grid is rebuilt; the saved cursor is put back
				// once loading finishes through the normal or caught-error path. Any exception
				// inside the row loop stops the load, leaving the rows added so far, and shows the
				// load-failure message.
				backupCursor = System.Windows.Forms.Cursor.Current;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				// Re-attaches the image list so index 0 still means the driver icon for the rows
				// added below.
				m_lvwFleetSummary.SmallImageList = m_imgFleetSummary;
				m_lvwFleetSummary.LargeImageList = m_imgFleetSummary;

				string strSiteCode=null;
				string strEvaluationDt=null;
				m_lvwFleetSummary.Items.Clear();
				// The site code is resolved from the current combo selection on each load and also
				// stored in the static m_strCode used by the click handler.
				strSiteCode=DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
				m_strCode=strSiteCode;
				strEvaluationDt=m_txtEvaluation.Text;

				try
				{
					#region DataReader
					// Zero means success and gives both the per-driver reader and the totals
					// table; any other value is turned into a localized error message below.
					int retVal = new BOTachograph().GetFleetSummary(strEvaluationDt,strSiteCode,ref dataReader,ref objDataTable);
					if (retVal == 0)
					{
						//for fetching fields of Datareader
						nFields = dataReader.FieldCount;

						// With no drivers the grid stays empty; the reader is closed here and
						// again checked in the finally block.
						if (!dataReader.HasRows)
						{
							dataReader.Close();
							return;
						}

						//the color is in which the driver code should be displayed
						BackgroundColor bColor=BackgroundColor.NoColor;
						// Counts rows as they are added, giving both the Hashtable key and the
						// list index of the newest item, since Items was cleared above.
						int counter=0;
						m_arrDriverCodes.Clear();
						while (dataReader.Read())
						{
							string colData=null;
							// Sixteen slots fit the marker cell, all fourteen optional columns and
							// the hidden driver code: 1 + 14 + 1.
							string[] drow = new string[16];
							// Starts at 1 because slot 0 is the untitled marker column; col is
							// advanced only for enabled settings, keeping sub-items aligned with
							// the columns built in the constructor.
							int col=1;
							
							//to get driver name depending on user's setting
	                        Boolean bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DriverNameFS"]);
	                        if(bSetting)
	                        {
	                            // Shown as "surname,forename" with no space after the comma.
	                            colData=dataReader["KF_SUR_NM"].ToString();
	                            colData=colData + "," + dataReader["KF_FOR_NM"].ToString();
	                            drow[col]=colData;col++;
	                        }
	                        
	                        //to get driver Code
	                        bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DriverCodeFS"]);
	                        if(bSetting)
	                        {
	                            drow[col]=dataReader["KF_DRV_ID_NO"].ToString();
								col++;
	                        }

	                        //to get Date of Last Chart
	                        bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DateLastChartFS"]);
	                        if(bSetting)
	                        {
								// A null last-chart date leaves the cell as the reader's text for
								// DBNull; otherwise the date goes through
								// CommonFunctions.DateToString.
								object objData=dataReader["Chartdt"];
								if(objData!=System.DBNull.Value)
								{
									DateTime temp=Convert.ToDateTime(dataReader["Chartdt"]);
									drow[col]=CommonFunctions.DateToString(temp);
								}
								else
									drow[col]=dataReader["Chartdt"].ToString();
								col++;
	                        }

	                        //to get Start Time
	                        bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["StartTime"]);
	                        if(bSetting)
	                        { 
								// Both branches show the start time through FormatTimeString; the
								// DateTime conversions stored in temp are not used for the cell
								// text.
								object objData=dataReader["ChartStTm"];
								if(objData!=System.DBNull.Value)
								{
									DateTime temp=Convert.ToDateTime(dataReader["ChartStTm"]);
									drow[col]=CommonFunctions.FormatTimeString(dataReader["ChartStTm"].ToString());
									col++;
								}
								else
								{
									// If this conversion throws, the outer catch ends the whole
									// load with the rows added so far.
									DateTime temp=Convert.ToDateTime(CommonFunctions.FormatTimeString(dataReader["ChartStTm"].ToString(),0));
									drow[col]=CommonFunctions.FormatTimeString(dataReader["ChartStTm"].ToString());
									col++;
								}
							}
							#region Totals
							//to get shift
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["ShiftFS"]);
							if(bSetting)
							{
								// Totals come from the DataTable, not the reader; a driver with no
								// totals row shows "00:00" from FindDisplay.
								drow[col]=FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotShift");
								col++;
							}
							//to get Driving
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DrivingFS"]);
							if(bSetting)
							{
								drow[col]=FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotDriving");
								col++;
							}
							//to get Active
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["ActiveFS"]);
							if(bSetting)
							{
								drow[col]=FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotActive");
								col++;
							}
							//to get Passive
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["PassiveFS"]);
							if(bSetting)
							{
								drow[col]=FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotPassive");
								col++;
							}
							//to get Resting
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["RestingFS"]);
							if(bSetting)
							{
								drow[col]=FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotRest");
								col++;
							}
							//to get Distance
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DistanceFS"]);
							if(bSetting)
							{
								// A database null in the totals table reaches here as the text
								// DBNull.Value.ToString() produces and shows as a single-space
								// cell.
								if(FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotDrvDst")!=System.DBNull.Value.ToString())
								{
									// Decimal.Round with 0 digits rounds halves to the even
									// neighbour: 1234.5 becomes 1234 and 1235.5 becomes 1236.
									decimal TotDrvDst=Decimal.Round(Convert.ToDecimal(FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotDrvDst")),0);
									drow[col]=TotDrvDst.ToString();
								}
								else
								{
									drow[col]=" ";
								}
								col++;
							}
							
							//to get Consumption
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["ConsumptionFS"]);
							if(bSetting)
							{
								// Rounded to whole units; like distance, an empty value shows a
								// blank cell.
								string strFlUsd=FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"TotFlUsd");
								if(strFlUsd!=System.DBNull.Value.ToString())
								{
									decimal TotFlUsd=Decimal.Round(Convert.ToDecimal(strFlUsd),0);
									drow[col]=TotFlUsd.ToString();
								}
								else
								{
									drow[col]=" ";
								}
								col++;
							}
							#endregion Totals

							// Checked regardless of the chart-count setting, so the driver icon
							// and click-through work even when that column is hidden.
							if(Convert.ToInt32(FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"ChartCount"))!=0)
							{
								m_flag = true;
							}
							
							//to get Number of Charts
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["NumberOfChartsFS"]);
							if(bSetting)
							{
								// The same looked-up value feeds both the cell text and the
								// iNumberOfCharts field.
								drow[col]=FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"ChartCount");
								iNumberOfCharts=Convert.ToInt32(FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"ChartCount"));
								col++;
							}
							
							//to get End Location
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["EndLocationFS"]);
							if(bSetting)
							{ 
								drow[col]=dataReader["KF_FN_LOC"].ToString();
								col++;
							}
							
							//to get End Odometer
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["EndOdometerFS"]);
							if(bSetting)
							{ 
								drow[col]=dataReader["KF_FN_ODO"].ToString();
								col++;
							}
							
							
							// Written after all visible columns, so it becomes the hidden sub-item
							// at index Columns.Count that the click handler reads.
							drow[col]=dataReader["KF_DRV_CODE"].ToString();
							iDriverCode = Convert.ToInt32(drow[col]);
							col++;
							// Keys are unique because the table is cleared before the loop and
							// counter grows by one per row, so Hashtable.Add does not hit a
							// duplicate key.
							m_arrDriverCodes.Add(counter,dataReader["KF_DRV_CODE"]);
							#region  color
							// The marker colour is only worked out when the last-chart-date column
							// is enabled and the driver has a last chart date; otherwise the cell
							// keeps its default background.
							bSetting=Convert.ToBoolean(Globals.GetInstance().Settings["DateLastChartFS"]);
							if(bSetting)
							{
								object objData=dataReader["Chartdt"];
								if(objData!=System.DBNull.Value)
								{
									///	Calculation of color:
									///	if All files are Russian file- Yellow
									///	if few files are Russian file- Blue
									///	if no files are RussianFiles -Grey
									
									int noOfCharts = Convert.ToInt32(FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"KF_IS_RUSSIAN_FILE"));
									// noOfCharts holds the KF_IS_RUSSIAN_FILE total and rFileCount
									// the chart count, as the names stand.
									int rFileCount = Convert.ToInt32(FindDisplay(objDataTable,dataReader["KF_DRV_CODE"].ToString(),"ChartCount"));
									// Checks run in order and later ones win: 0 of 3 gives Gray, 5
									// of 5 gives Yellow, 2 of 5 gives Blue, and 0 of 0 ends Yellow
									// because the equality test overrides Gray; a first value
									// above the chart count leaves NoColor.
									if(noOfCharts.Equals(0))
										bColor=BackgroundColor.Gray;
									if(noOfCharts.Equals(rFileCount))
										bColor=BackgroundColor.Yellow;
									if(noOfCharts>0 && noOfCharts<rFileCount)
										bColor=BackgroundColor.Blue;
								}
							}
							#endregion  color
							
							ListViewItem listItem;
							// Image index -1 means no icon; the icon is added below only for rows
							// with charts.
							listItem = new ListViewItem(drow,-1);
							
							//setting background color
							listItem.UseItemStyleForSubItems=false;
							// UseItemStyleForSubItems was turned off so this background applies to
							// the first cell only, not the whole row.
							if(bColor.Equals(BackgroundColor.Gray))
								listItem.SubItems[0].BackColor=System.Drawing.Color.LightGray;
							if(bColor.Equals(BackgroundColor.Yellow))
								listItem.SubItems[0].BackColor=System.Drawing.Color.Yellow;
							if(bColor.Equals(BackgroundColor.Blue))
								listItem.SubItems[0].BackColor=System.Drawing.Color.LightSkyBlue;
							// Reset so the next row starts uncoloured even if its colour block is
							// skipped.
							bColor=BackgroundColor.NoColor;
							m_lvwFleetSummary.Items.Add(listItem);
							if(m_flag)
							{
								m_flag = false;
								// counter equals the index of the item just added, so the icon
								// lands on the current driver's row.
								m_lvwFleetSummary.Items[counter].ImageIndex=0;
							}
							counter++;
						}
						dataReader.Close();
						m_lvwFleetSummary.Refresh();
					
					}
					else if (retVal != 0)
					{
						// Reached for any non-zero result from GetFleetSummary; the grid stays
						// empty after the clear above.
						Logger.GetInstance().Log("Error :+Problem with dataReader" , "m_cboSiteList_SelectedIndexChanged" , "UITCOFleetSummary.cs");
						System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(retVal,Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					#endregion DataReader
				}
				catch (Exception eLog)
				{
					Logger.GetInstance().Log("Error :" + eLog.Message , "m_cboSiteList_SelectedIndexChanged" , "UITCOFleetSummary.cs");
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				finally
				{
					// Closes the reader on the error and early-return paths that did not reach the
					// Close calls above.
					if(dataReader!=null && !dataReader.IsClosed)
						dataReader.Close();
				}
				System.Windows.Forms.Cursor.Current = backupCursor;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message , "ListViewLoad" , "UITCOFleetSummary.cs");
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// Returns one totals value as text for a driver code, or a default when the table is empty
		/// or has no row for that driver. The numeric columns TotDrvDst, TotFlUsd, ChartCount and
		/// KF_IS_RUSSIAN_FILE default to "0", so callers can convert them with Convert.ToInt32 or
		/// Convert.ToDecimal; every other column defaults to "00:00" as a time.
		/// </summary>
		string FindDisplay(DataTable dtReader,string Drvcode,string ColumnName)
		{
			if(dtReader!=null && dtReader.Rows.Count>0)
			{
				System.Data.DataRow dr1;
				// Rows.Find searches the table's primary key, so the table must have a primary key
				// or Find throws.
				dr1=dtReader.Rows.Find(Drvcode);
				if(dr1==null && (ColumnName=="TotDrvDst"||ColumnName=="TotFlUsd"||ColumnName=="ChartCount"||ColumnName=="KF_IS_RUSSIAN_FILE"))
					return "0";
				else if(dr1==null)
				{
					return "00:00";
				}
				else
					return dr1[ColumnName].ToString();
			}
			else
			{
				// Same defaults as a missing row, so an empty totals table makes every driver show
				// zeros and "00:00".
				if(ColumnName=="TotDrvDst"||ColumnName=="TotFlUsd"||ColumnName=="ChartCount"||ColumnName=="KF_IS_RUSSIAN_FILE")
					return "0";
				else
					return "00:00";
			}
		}
		

		private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Called for every key press, including navigation keys.
			ChangeDate();
		}

		/// <summary>
		/// Opens the date dialog, shows the chosen month and year in the text box
		/// and calls ListViewLoad() 
		/// </summary>
		private void ChangeDate()
		{
			try	
			{
				DateDialog m_dateDialog;
				// A fresh dialog is used here without SetMonth, unlike the month button, which
				// presets the shared dialog.
				m_dateDialog = new DateDialog();//open the dialogbox

				// As with the month button, the dialog result is ignored and its month and year
				// are always taken.
				m_dateDialog.ShowDialog();

				string strEvalDt = m_dateDialog.GetYear().ToString();
				string strMonth = ResourceHandler.GetValue("EvaluationMonth."+m_dateDialog.GetMonthString(), Globals.GetInstance().Culture); 
			                    
				m_txtEvaluation.Text = strMonth.Trim() + "," + strEvalDt;
				m_strEvaluationMonth=m_txtEvaluation.Text;
				if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!=null)
					Globals.GetInstance().SessionInfo["EvaluationMonth"]=m_txtEvaluation.Text;
				// Disposed only after its values are read; the grid reloads with the new month
				// afterwards.
				m_dateDialog.Dispose();
				ListViewLoad();
			}

			catch(Exception eLog)
			{
				MessageBox.Show(eLog.ToString());
			}
		}
		#endregion methods
	}
}
