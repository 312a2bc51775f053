/*
 * Builds and runs one screen that lists archived downloads for the chosen evaluation month, site
 * and vehicle, inside three panels lent by the main window. The constructor creates the controls,
 * adds the always-present columns and then the optional ones switched on in Settings, and loads
 * the site list with reloads held off until setup ends. Changing the site or the month refills the
 * vehicle combo through DBArchive; changing the vehicle, month or date text reloads the list
 * through BOArchive.GetVUAOverview. The mouse handlers record which cell was pressed in shared
 * fields. The Click handler reads those fields to open the file viewer or the speed graph, and the
 * column-click handler sorts using a per-column type map that the list load builds.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO; 
using System.Text;
using System.Globalization;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIVUArchiveOverview.
	/// </summary>
	public class UIVUArchiveOverview
	{
		#region "ColumnSorter Class declaration"

		private int m_lastItem = 0;
		private int m_lastSubItem = 0;
		/// <summary>
		/// Scratch value reused for each row in ListViewLoad; it holds the file size in kilobytes
		/// rounded to two decimals, not the raw byte count.
		/// </summary>
		decimal m_FileSize = 0;

		/// <summary>
		/// This class is an implementation of the 'IComparer' interface.
		/// </summary>
		private class ListViewItemComparer : IComparer 
		{
			/// <summary>
			/// Subitem index to compare. This comparer only reads numbers written as a value plus a
			/// three-character unit such as " KB", so it is used only for the file-size column.
			/// </summary>
			private int col;
			private SortOrder order;

			/// <summary>
			/// The default compares subitem 1 in ascending order; the column-click handler always
			/// uses the other constructor.
			/// </summary>
			public ListViewItemComparer()
			{
				col = 1;
				order = SortOrder.Ascending;
			}
			public ListViewItemComparer(int column, SortOrder order) 
			{
				col = column;
				this.order = order;
			}
			/// <summary>
			/// Strips the last three characters from each cell and compares what is left as
			/// decimals, e.g. "1.5 KB" and "12 KB" give 1.5 and 12, so -1 is returned (or 1 once
			/// negated for descending). Text comparison would put "12 KB" first.
			/// </summary>
			public int Compare(object x, object y) 
			{
				int returnVal= -1;

				ListViewItem itemX = (ListViewItem)x;
				ListViewItem itemY = (ListViewItem)y;
				string itemSubItemX = itemX.SubItems[col].Text.Trim();
				string itemSubItemY = itemY.SubItems[col].Text.Trim();
				decimal fileSizeX =0;
				decimal fileSizeY =0;

				// A blank cell counts as zero, so rows with no file size sort below every sized
				// row when ascending. A non-blank cell must be at least three characters long and
				// parse as a decimal in the current culture once its unit is removed, or the
				// conversion throws.
				if(itemSubItemX !="")
				{
					itemSubItemX = itemSubItemX.Substring(0,itemSubItemX.Length-3);
					fileSizeX= System.Convert.ToDecimal(itemSubItemX);
				}
				if(itemSubItemY !="")
				{
					itemSubItemY = itemSubItemY.Substring(0,itemSubItemY.Length-3);
					fileSizeY =System.Convert.ToDecimal(itemSubItemY);
				}
				returnVal  = Decimal.Compare(fileSizeX,fileSizeY);

				// Descending order just negates the ascending result, so equal sizes still compare
				// as 0.
				if (order == SortOrder.Descending)
					returnVal *= -1;
				return returnVal;
			}
		}// end 'ListViewItemComparer()'

		#endregion

		#region "Components"

		/// <summary>
		/// Used both as the line width for WrapWords and, in ListViewLoad, as the data-row column
		/// index for the comment field.
		/// </summary>
		const int m_maxWidth = 15;//Maximum Width of Fields.
		private System.Windows.Forms.ComboBox m_cboVehicle;
		private System.Windows.Forms.ComboBox m_cboSiteList;
		private System.Windows.Forms.Button m_cmdBack;
		private System.Windows.Forms.Button m_cmdMonth;
		private System.Windows.Forms.TextBox m_txtEvaluation;
		private System.Windows.Forms.Label m_lblEvaluation;
		private System.Windows.Forms.Label m_lblSite;
		private System.Windows.Forms.Label m_lblVehicle;
		private System.Windows.Forms.ListView m_lvwVUAOverview;
		private int  nFields=0;//For the number of fields in the dataset.
		DataSet m_dsFileList=null;
		/// <summary>
		/// Shared date dialog reused by the month button; ChangeDate creates and disposes its own
		/// dialog instead.
		/// </summary>
		DateDialog dt= new DateDialog();
		/// <summary>
		/// Set while a row is built when its file name is non-empty and the file-name column is
		/// shown; reset once that row's icon is assigned.
		/// </summary>
		bool m_flag = false;
		DataSet m_SiteDS=null;
		DataSet m_VehicleDS=null;
        int columnwidth = 70;
		/// <summary>
		/// Site Code
		/// </summary>
		public static string m_strSiteCode = null;
		/// <summary>
		/// Vehicle Code
		/// </summary>
		public static string m_strVehCode = null;
		/// <summary>
		/// Registration passed as the vehicle filter to GetVUAOverview. It is static, so every
		/// instance of this screen shares it, and it keeps its last value until the vehicle combo
		/// handler changes it.
		/// </summary>
		public static string m_strVehicleReg = null;
		/// <summary>
		/// Cleared on each load and filled with one entry per row, keyed by the row counter as a
		/// string ("0", "1", ...).
		/// </summary>
		Hashtable m_arrVehicleCodes= new Hashtable();
		/// <summary>
		/// Maps a zero-based column index (list column minus one) to the System.Type of that
		/// column's data, so the column-click handler can choose a comparer. It is cleared and
		/// rebuilt for every row, so after a load it describes the last row's layout.
		/// </summary>
		Hashtable ht = new Hashtable();

        /// <summary>
        /// Static and overwritten for each row in ListViewLoad, so after a load these hold the
        /// first and last activity text of the final row.
        /// </summary>
        public static string strFirstActivityDate=null;
        public static string strLastActivityDate=null;

		/// <summary>
		/// Mirror of the evaluation text box, refreshed whenever the month is changed or the list
		/// is loaded.
		/// </summary>
		string m_strEvaluationMonth=null;
		private System.Windows.Forms.Panel m_NavigationPanel;
		private System.Windows.Forms.Panel m_CountryIdentifier;
		private System.Windows.Forms.Panel m_ContentPanel;
		private MainWindow appWindow;
		/// <summary>
		/// General sorter for every column except file size; its DataType, SortingOrder and
		/// ColumnIndex are set in the column-click handler.
		/// </summary>
		private ColumnSorter m_VehicleListColumnSorter = new ColumnSorter();

		/// <summary>
		/// Shows the full vehicle combo text as a tooltip and is refreshed whenever the vehicle
		/// selection changes.
		/// </summary>
		ToolTip tpToolTip1 = new ToolTip();
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolTip toolTip2;

		private System.Windows.Forms.ImageList m_imgOverview;

		/// <summary>
		/// li, X and Y record the item and point under the cursor from the last mouse move or
		/// press.
		/// </summary>
		private System.Windows.Forms.ListViewItem li;
		/// <summary>
		/// Index of the subitem under the last press or move; the Click handler reads it with
		/// subItemText to decide what to open.
		/// </summary>
		int subItemSelected;
		string subItemText;
		string colName;
		int X = 0;
		int Y = 0;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Blocks the vehicle combo handler from reloading the list while the constructor fills the
		/// combos, so the first load happens only once, from LoadVUArchSite.
		/// </summary>
		bool m_bLoadForm = false;

		#endregion

		#region "Costructor"

		/// <summary>
		/// The three panels are emptied and take this screen's controls, so whatever screen was in
		/// them before is replaced.
		/// </summary>
		public UIVUArchiveOverview(MainWindow inAppWindow,ref System.Windows.Forms.Panel inPanelContent,ref System.Windows.Forms.Panel inPanelContentNavBar,ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			this.appWindow=inAppWindow;
			m_NavigationPanel = inPanelContentNavBar;
			m_CountryIdentifier = inPanelCountryIdentifier;
			m_ContentPanel = inPanelContent;

			m_cmdBack	= new Button();
			m_cmdMonth = new Button();
			m_txtEvaluation =new System.Windows.Forms.TextBox();
			m_lblEvaluation = new Label();
			m_lblSite = new Label();
			m_lblVehicle = new Label();
			m_cboSiteList = new System.Windows.Forms.ComboBox();
			m_cboVehicle = new System.Windows.Forms.ComboBox();
			m_lvwVUAOverview = new System.Windows.Forms.ListView();
			// The container owns toolTip1 and toolTip2; toolTip2 shows the speed-graph hint on
			// mouse move.
			components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(components);
			this.toolTip2 = new System.Windows.Forms.ToolTip(components);

			//cmdBack
			this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Each control's font is built from three Globals lookups (name, point size and
			// colour) keyed by an area name: "ContentNavBar", "CountryIdentifier" or "Content".
			this.m_cmdBack.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_cmdBack.ForeColor = (Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
			// Icon files are loaded from the main window's icon folder; a missing file makes the
			// Bitmap constructor throw here.
			this.m_cmdBack.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "ARW04LT.ICO");
			this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdBack.Location = new System.Drawing.Point(11, 7);
			this.m_cmdBack.Name = "m_cmdBack";
			this.m_cmdBack.Size = new System.Drawing.Size(68, 40);
			this.m_cmdBack.TabIndex = 39;
			this.m_cmdBack.Text = ResourceHandler.GetValue("TcoDO.Back",Globals.GetInstance().Culture);
			this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdBack.Click += new System.EventHandler(this.CommandBack_Clicked);

			// m_cmdMonth
			this.m_cmdMonth.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdMonth.Location = new System.Drawing.Point(222, 10);
			this.m_cmdMonth.Name = "m_cmdMonth";
			this.m_cmdMonth.Size = new System.Drawing.Size(24, 23);
			this.m_cmdMonth.TabIndex = 0;
			this.m_cmdMonth.Click +=new EventHandler(m_cmdMonth_Clicked);
			this.m_cmdMonth.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation() + "Change Month.JPG");
			this.m_cmdMonth.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_cmdMonth.ForeColor = (Color)(Globals.GetInstance().FontColour["CountryIdentifier"]);

			#region "m_txtEvaluation"
			//m_txtEvaluation
			this.m_txtEvaluation.Location = new System.Drawing.Point(113, 10);
			this.m_txtEvaluation.Name = "m_txtEvaluation";
			this.m_txtEvaluation.TabIndex = 1;
			this.m_txtEvaluation.Size =  new System.Drawing.Size(106, 20);
			this.m_txtEvaluation.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			// A non-blank evaluation month saved in the session wins, so returning to this screen
			// keeps the month the user last picked.
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"] != null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length >0)
			{
                this.m_txtEvaluation.Text=Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			}
			else
			{
                // Otherwise the current month name, a comma with no space, and the four-digit
                // year, which is the same layout the month dialog writes back.
                this.m_txtEvaluation.Text= CommonFunctions.GetMonthName(System.DateTime.Now.Month) +","+System.DateTime.Now.Year;
			}
			// Any key pressed in the box opens the month dialog through ChangeDate instead of
			// editing the text.
			this.m_txtEvaluation.KeyDown += new KeyEventHandler(OnEditEvaluationMonth);

			#endregion

			//m_lblVehicle
			this.m_lblVehicle.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_lblVehicle.ForeColor=(Color)(Globals.GetInstance().FontColour["CountryIdentifier"]);
			this.m_lblVehicle.Location = new System.Drawing.Point(247, 13);
			this.m_lblVehicle.Name = "m_lblVehicle";
			this.m_lblVehicle.Size = new System.Drawing.Size(78, 17);
			this.m_lblVehicle.TabIndex = 21;
			this.m_lblVehicle.Text = ResourceHandler.GetValue("OverviewVU.Vehicle",Globals.GetInstance().Culture);
			this.m_lblVehicle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			//m_cboVehicle
			this.m_cboVehicle.Font =new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_cboVehicle.ForeColor=(Color)(Globals.GetInstance().FontColour["CountryIdentifier"]);
			this.m_cboVehicle.ItemHeight = 16;
			this.m_cboVehicle.Location = new System.Drawing.Point(325, 11);
			// DropDownList stops free typing, so the text always matches one of the filled entries
			// or is empty.
			this.m_cboVehicle.DropDownStyle=ComboBoxStyle.DropDownList;
			this.m_cboVehicle.Name = "m_cboVehicle";
			this.m_cboVehicle.Size = new System.Drawing.Size(127, 24);
			this.m_cboVehicle.TabIndex = 20;
			this.m_cboVehicle.SelectedIndexChanged += new EventHandler(m_cboVehicle_SelectedIndexChanged);

			//lblEvaluation
			this.m_lblEvaluation.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_lblEvaluation.ForeColor = (Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
			this.m_lblEvaluation.Location = new System.Drawing.Point(0, 11);
			this.m_lblEvaluation.Name = "m_lblEvaluation";
			this.m_lblEvaluation.Size = new System.Drawing.Size(113, 17);
			this.m_lblEvaluation.TabIndex = 2;
			this.m_lblEvaluation.Text = ResourceHandler.GetValue("TcoFS.EvaluationMonth",Globals.GetInstance().Culture);
			this.m_lblEvaluation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			//lblSite
			this.m_lblSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_lblSite.ForeColor = (Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
			this.m_lblSite.Location = new System.Drawing.Point(453, 13);
			this.m_lblSite.Name = "m_lblSite";
			this.m_lblSite.Size = new System.Drawing.Size(69, 17);
			this.m_lblSite.TabIndex = 3;
			this.m_lblSite.Text = ResourceHandler.GetValue("TcoFS.Site",Globals.GetInstance().Culture);
			this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			//cboSiteList
			this.m_cboSiteList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_cboSiteList.ForeColor = (Color)(Globals.GetInstance().FontColour["CountryIdentifier"]);
			this.m_cboSiteList.Location = new System.Drawing.Point(522, 10);
			this.m_cboSiteList.Name = "m_cboSiteList";
			this.m_cboSiteList.Size = new System.Drawing.Size(132, 24);
			this.m_cboSiteList.TabIndex = 15;
			this.m_cboSiteList.DropDownStyle=ComboBoxStyle.DropDownList;
			this.m_cboSiteList.SelectedIndexChanged += new EventHandler(m_cboSiteList_SelectedIndexChanged);

			// image list
			m_imgOverview=new ImageList();
			m_imgOverview.ImageSize = new Size(20, 20);
			m_imgOverview.TransparentColor = Color.Transparent;
			// Index 0 in this list is the icon that ListViewLoad puts on rows with a file name;
			// clicking that icon column opens the file viewer.
			m_imgOverview.Images.Add (Image.FromFile(Globals.GetInstance().IconLocation + "ViewGrey.bmp"));

			//ListView1
			this.m_lvwVUAOverview.GridLines = true;
			this.m_lvwVUAOverview.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
			this.m_lvwVUAOverview.ForeColor = (Color)(Globals.GetInstance().FontColour["Content"]);
			this.m_lvwVUAOverview.Location = new System.Drawing.Point(3, 4);
			this.m_lvwVUAOverview.Name = "m_lvwVUAOverview";
			this.m_lvwVUAOverview.Size = new System.Drawing.Size(800, 300);
			this.m_lvwVUAOverview.SmallImageList = m_imgOverview;
			this.m_lvwVUAOverview.LargeImageList = m_imgOverview;
			this.m_lvwVUAOverview.FullRowSelect = true;
			this.m_lvwVUAOverview.TabIndex = 0;
			this.m_lvwVUAOverview.View = System.Windows.Forms.View.Details;
			// The general sorter is attached from the start; the column-click handler switches to
			// ListViewItemComparer only for the file-size column.
			this.m_lvwVUAOverview.ListViewItemSorter= m_VehicleListColumnSorter;
			this.m_lvwVUAOverview.ColumnClick += new ColumnClickEventHandler(this.m_lvwVUAOverview_ColumnClicked);
			this.m_lvwVUAOverview.Click += new EventHandler(m_lvwVUAOverview_Click);
			this.m_lvwVUAOverview.MouseDown += new MouseEventHandler(ListViewMouseDown);
			this.m_lvwVUAOverview.MouseMove += new MouseEventHandler(m_lvwVUAOverview_MouseMove); //to Enable ToolTip
			this.m_lvwVUAOverview.ShowItemToolTips=false;

			//ListView Header text assign
			this.m_lvwVUAOverview.Columns.Add("",30,HorizontalAlignment.Left);
			// Column 0 (width 30) shows only the icon. Columns 1 and 2 have zero width and carry
			// the master ID and the file name that the click handlers read. Column 3 holds the
			// speed-graph link text.
			this.m_lvwVUAOverview.Columns.Add("",0,HorizontalAlignment.Left);
            this.m_lvwVUAOverview.Columns.Add("", 0, HorizontalAlignment.Left);
            this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("UIVUArchiveOverview.SpeedData", Globals.GetInstance().Culture),80,HorizontalAlignment.Left);

            // Each optional column is added only when its Settings flag is true. ListViewLoad
            // tests the same flags in the same order to fill the subitems, so the two sequences
            // must stay in step or values will appear under the wrong headers.
            bool blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchVUSerialNoOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.VUSerialNumber", Globals.GetInstance().Culture), 80, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchDownloadDateOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.DownloadDateTime", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFirstActivityOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.FirstActivity", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastActivityOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.LastActivity", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchSpeedStartOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.SpeedStart", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchSpeedEndOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.SpeedEnd", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusActivityDataOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.StatusActivityData", Globals.GetInstance().Culture), 50, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusSpeedDataOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.StatusSpeedData", Globals.GetInstance().Culture), 50, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusEventsFaultsDataOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.StatusEvents", Globals.GetInstance().Culture), 50, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusTechDataOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.StatusTechnicalData", Globals.GetInstance().Culture), 50, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastEventOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.VULastEvent", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastFaultOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.VULastFault", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileSizeOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.FileSize", Globals.GetInstance().Culture), 80, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileNameOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.FileName", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchArchiveDateOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.ArchiveDate/Time", Globals.GetInstance().Culture), 130, HorizontalAlignment.Left);
            }
            blnShow = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchCommentOver"]);
            if (blnShow)
            {
                this.m_lvwVUAOverview.Columns.Add(ResourceHandler.GetValue("Setting.Comment", Globals.GetInstance().Culture), 120, HorizontalAlignment.Left);
            }

			//Panel Content
			inPanelContent.Controls.Clear();
			// Each panel is cleared and then given its own set of controls: the list view in the
			// content area, the back button in the navigation bar, and the month, vehicle and site
			// inputs in the identifier bar.
			inPanelContent.Controls.AddRange(new System.Windows.Forms.Control[]
				{
					this.m_lvwVUAOverview
				});

			inPanelContentNavBar.Controls.Clear();
			inPanelContentNavBar.Controls.AddRange(new System.Windows.Forms.Control[]
				{
					this.m_cmdBack
				});

			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.AddRange(new System.Windows.Forms.Control[] 
				{
					this.m_cmdMonth,
					this.m_txtEvaluation,
					this.m_lblEvaluation,
					this.m_lblVehicle,
					this.m_cboVehicle,
					this.m_lblSite,
					this.m_cboSiteList
				});
			//Help Topics
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["OVRV"]);
			// m_bLoadForm stays false while the combos are filled, so vehicle selection events
			// raised during setup do not reload the list. It becomes true only after the first
			// explicit load.
			m_bLoadForm = false;
			LoadVUArchSite();
			m_bLoadForm = true;
		}
		#endregion

		#region "Functions"

		/// <summary>
		/// This Function Loads the details about the site and vehicle.
		/// </summary>
		private void LoadVUArchSite ()
		{
			try
			{
				// tooltips 
				ToolTipUsage();
				tpToolTip1.ShowAlways=true;
				tpToolTip1.SetToolTip(m_cboVehicle,m_cboVehicle.Text);
				m_strEvaluationMonth = this.m_txtEvaluation.Text;		
				// Fills the site combo and keeps its DataSet in m_SiteDS, which later site-code
				// lookups need; the returned code is stored as the current site.
				m_strSiteCode=DBGlobals.FillSiteCombo(m_cboSiteList,ref m_SiteDS);
              
				// The one load made during construction, using whatever site and vehicle the fills
				// left selected.
				ListViewLoad();
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message,"LoadVUArchSite","UIVUArchiveOverview.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoadPage",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		} //End of LoadVUArchSite

		/// <summary>
		/// This function sets fills the combobox with vehicle depending on the site selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strSelSiteCode=null;
			// Refills the vehicle list for the newly selected site. The evaluation month text is
			// passed as the cut-off date, so the combo lists only vehicles that match that month.
			strSelSiteCode =DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
			string strToDate= m_txtEvaluation.Text;
			DBArchive dbMasterDetails = new DBArchive();
			// The first argument is null and the combo plus m_VehicleDS are filled in place; a
			// null result from either means the fill failed.
			m_strVehCode = dbMasterDetails.FillVehicleCombo(null,m_cboVehicle,ref m_VehicleDS,strSelSiteCode,strToDate);
			// Error -154 is shown if either result is null, but the handler stops only when the
			// DataSet is missing; a null code with a DataSet carries on to the row count below.
			if((m_VehicleDS==null)||(m_strVehCode==null))
			{
				MessageBox.Show(ErrorHandler.GetErrorMessage(-154,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				if(m_VehicleDS==null)
					return;
			}
			// Reads the table named KT_VEHICLE, which FillVehicleCombo is expected to have put in
			// m_VehicleDS.
			int vehicleCount = m_VehicleDS.Tables["KT_VEHICLE"].Rows.Count;

			// With no vehicles the list is emptied and a notice shown; otherwise only the selected
			// vehicle code is refreshed, and this handler does not reload the list itself.
			if(vehicleCount == 0)
			{
				m_lvwVUAOverview.Items.Clear();
				MessageBox.Show(ResourceHandler.GetValue("OverviewVU.NoVehicle",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
				m_strVehCode = dbMasterDetails.GetSelectedVehicleCode(m_cboVehicle,m_VehicleDS);
		}

		/// <summary>
		/// This function fills the Vehicle List View - populated based on what appears in cboVehicle
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cboVehicle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Takes the registration from the combo text in a way that depends on the
			// "VehicleRegistrationDisplay" setting. Other setting values leave m_strVehicleReg
			// unchanged, and an empty selection clears it.
			string strVehicleCode = m_cboVehicle.Text.Trim();
			if(strVehicleCode!="")
			{
				string DisplayType =Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				// Both display setting values are matched exactly, including case and spaces.
				if(DisplayType.Equals("Registration Mark,Order by Registration Mark"))
				{
					m_strVehicleReg = m_cboVehicle.Text.Trim();
				}
				else if(DisplayType.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					string strText = m_cboVehicle.Text.Trim();
					// In code-then-registration mode the text after the last comma is the
					// registration, e.g. "V12, AB-123" gives "AB-123" once trimmed. With no comma,
					// LastIndexOf gives -1 and the whole text is kept.
					int ind= strText.LastIndexOf(",");
					string strRegNumber=strText.Substring(ind+1);
					m_strVehicleReg =strRegNumber.Trim();
				}
			}
			else
			{
				m_strVehicleReg = "";
			}

			// Reloads only after construction has finished; see m_bLoadForm.
			if (m_bLoadForm)
			{
				ListViewLoad(); //when vehicle reg changes then reload ListView
			}
			// The tooltip is refreshed only for a non-empty selection, so clearing the combo keeps
			// the previous tooltip text.
			if(m_cboVehicle.Text!="")
			{
				tpToolTip1.SetToolTip(m_cboVehicle,m_cboVehicle.Text);
			}
		}

		/// <summary>
		/// This Functions takes take of the Functionality when the back button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CommandBack_Clicked(object sender, EventArgs e)
		{
			// Selects the summary node in the main window's tree and builds the summary screen on
			// the same three panels, which replaces this screen's controls.
			appWindow.SelectNode("SummaryVU");
			UIVUArchiveSummary uiVASummary = new UIVUArchiveSummary(appWindow,ref m_ContentPanel,ref m_NavigationPanel,ref m_CountryIdentifier);
		}

		/// <summary>
		/// his Functions takes take of the Functionality when the month button is clicked and opens a dialog box.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cmdMonth_Clicked(object sender, EventArgs e)
		{
			// The shared dialog is primed with the current text; the second argument to SetMonth
			// is passed as 1, as the trailing comment marks it as the month.
			string strEvalDate = m_txtEvaluation.Text;
			dt.SetMonth(strEvalDate,1);//Month
			dt.ShowDialog();
			string year = dt.GetYear().ToString();
			// The month name is looked up through a localized "EvaluationMonth." resource key, so
			// the box shows the name in the UI culture, joined to the year with a comma.
			string month = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(),Globals.GetInstance().Culture);
			m_txtEvaluation.Text = month.Trim()+ "," + year;          
			m_strEvaluationMonth = m_txtEvaluation.Text;
			// The session copy is updated only if the key already exists; this handler never
			// creates it.
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"] !=null)
			{
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
			}
			// Turns off built-in sorting so the reload shows rows in the order the query returned
			// them.
			m_lvwVUAOverview.Sorting=System.Windows.Forms.SortOrder.None;
			
			strEvalDate = m_txtEvaluation.Text;
            string myStrSel=null;
            myStrSel=DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
            // Repeats the site handler's vehicle refill for the new month, because the set of
            // vehicles depends on the month.
            m_strVehCode = (new DBLayer.DBArchive()).FillVehicleCombo(null,m_cboVehicle,ref m_VehicleDS,myStrSel,strEvalDate);
            // A null DataSet stops here after the message, so the list keeps its old rows; a null
            // code alone continues.
            if((m_VehicleDS==null)||(m_strVehCode==null))
            {
                MessageBox.Show(ErrorHandler.GetErrorMessage(-154,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
                if(m_VehicleDS==null)
                    return;
            }
            int vehicleCount = m_VehicleDS.Tables["KT_VEHICLE"].Rows.Count;

            if(vehicleCount == 0)
            {
                m_lvwVUAOverview.Items.Clear();
                MessageBox.Show(ResourceHandler.GetValue("OverviewVU.NoVehicle",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            else
            {
                // Unlike the site handler, the month change reloads the list as soon as at least
                // one vehicle exists.
                m_strVehCode = (new DBLayer.DBArchive()).GetSelectedVehicleCode(m_cboVehicle,m_VehicleDS);
                ListViewLoad();
            }
		}

		/// <summary>
		/// This function takes care of the sorting of the ListView, based on header clicks.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_lvwVUAOverview_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			try
			{
				// Holds the column's type name as text; it stays empty for column 0 and for any
				// column with no entry in ht.
				string DataTypeInColumn="";
				// ht is keyed from the first hidden column, so list column n uses key n-1. For
				// example, if the file-size column is list column 5, it is looked up under key 4.
				if (e.Column != 0) //If e.Column equals 0 then the user is sorting on the image, so bypass.
				{
					m_VehicleListColumnSorter.DataType = (System.Type)ht[e.Column-1];
					if(ht[e.Column-1] != null)
						DataTypeInColumn=ht[e.Column-1].ToString();
				}

				// The general sorter is never left on double; numeric sizes are handled by
				// ListViewItemComparer further down.
				if(m_VehicleListColumnSorter.DataType == typeof(double))
				{
					m_VehicleListColumnSorter.DataType = typeof(string);
				}

				// The direction flips on every header click, whichever column was clicked, so
				// switching columns keeps alternating instead of starting again at ascending.
				if (m_VehicleListColumnSorter.SortingOrder == SortOrder.Descending)
				{
					m_VehicleListColumnSorter.SortingOrder = SortOrder.Ascending;
					m_lvwVUAOverview.ListViewItemSorter  = m_VehicleListColumnSorter;
					m_lvwVUAOverview.Sorting  = System.Windows.Forms.SortOrder.Ascending;
				}
				else
				{
					m_VehicleListColumnSorter.SortingOrder = SortOrder.Descending;
					m_lvwVUAOverview.ListViewItemSorter  = m_VehicleListColumnSorter;
					m_lvwVUAOverview.Sorting  = System.Windows.Forms.SortOrder.Descending;
				}
				// The sorter learns the column only after the direction is set; the Sort call
				// below uses both.
				m_VehicleListColumnSorter.ColumnIndex = e.Column;

				// For the file-size column, assigning a new ListViewItemComparer makes the
				// ListView sort again, so no explicit Sort call follows on this branch.
				if(DataTypeInColumn =="System.Double")
				{
					m_lvwVUAOverview.ListViewItemSorter  = new ListViewItemComparer(e.Column,m_lvwVUAOverview.Sorting);
				}
				else
				{
					m_lvwVUAOverview.ListViewItemSorter = m_VehicleListColumnSorter;
					m_lvwVUAOverview.Sort();
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message,"m_lvwVUAOverview_ColumnClicked","UIVUArchiveOverview.cs");
				MessageBox.Show("Sorting Error");
			}

		}

		/// <summary>
		/// This function loads the Overview ListView & sets the appropriate column values for the same.
		/// </summary>
		private void ListViewLoad()
		{
			// Rebuilds the whole list from GetVUAOverview for the selected site, vehicle
			// registration and evaluation month. Any exception is logged and reported, and the
			// cursor is reset in finally.
			Logger.GetInstance().Log("Loading the ListView","ListViewLoad","UIVUArchiveOverview.cs");
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			string myStrSel=null;
			string strEvalMonth = null;
			
			// Site and vehicle codes are read again from the combos and their DataSets, so the
			// query always follows the current selections.
			myStrSel=DBGlobals.GetSelectedSiteCode(m_cboSiteList,m_SiteDS);
			m_strVehCode=(new DBLayer.DBArchive()).GetSelectedVehicleCode(m_cboVehicle,m_VehicleDS);
			m_lvwVUAOverview.Items.Clear();
			m_strSiteCode=myStrSel;
			m_strEvaluationMonth = m_txtEvaluation.Text;
			strEvalMonth = m_txtEvaluation.Text;
			// The previous DataSet is dropped before the query, so the speed-graph handler sees
			// only this load's rows.
			m_dsFileList = null;
			try
			{
				m_dsFileList = new DataSet();
				BOArchive boArchive = new BOArchive();
				// Returns 0 on success and fills m_dsFileList in place; any other value is an
				// error code turned into a message below.
				int retVal = boArchive.GetVUAOverview(strEvalMonth,myStrSel,m_strVehicleReg,ref m_dsFileList);

				if(retVal==0)
				{
					columnwidth=130;
                    // Localized texts that replace the "Y" and "N" block-status codes.
                    string strTemp = ResourceHandler.GetValue("ImportWizard.BlockPresent", Globals.GetInstance().Culture);
                    string strBlockNotPresent = ResourceHandler.GetValue("ImportWizard.BlockNotPresent", Globals.GetInstance().Culture);

					int rowCounter=0;
					m_arrVehicleCodes.Clear();
					for(int i=0;i<m_dsFileList.Tables[0].Rows.Count;i++)
					{
						// The type map is rebuilt from zero for every row so that adding the same
						// keys again never collides.
						ht.Clear();
						// Twenty-six slots cover the icon slot plus every possible column. Slot 0
						// is never set, because column 0 shows only the icon, and filling starts
						// at slot 1.
						string[] strListItem = new string[26];
						int i1=1;
						int columnIndex=0;

                        // Data-row columns 2 and 3 are copied to the static activity fields
                        // whichever columns are shown.
                        strFirstActivityDate = m_dsFileList.Tables[0].Rows[i][2].ToString().Trim();
                        strLastActivityDate = m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
                        

                        // Only a row with at least one field gets its subitems filled; otherwise
                        // the row is added with every slot empty.
                        if (m_dsFileList.Tables[0].Rows[i].ItemArray.Length > 0)
						{
							// Hide MASTER_ID
							strListItem[i1] =m_dsFileList.Tables[0].Rows[i][16].ToString();
							i1++;			
							// Slot 1 gets data-row column 16 and slot 2 gets data-row column 13.
							// Both map to string and sit under the zero-width columns that the
							// click handlers read.
							ht.Add(columnIndex, typeof(string));
							columnIndex++;

							// Hide DEVICE ID
							strListItem[i1] =m_dsFileList.Tables[0].Rows[i][13].ToString();
							i1++;			
							ht.Add(columnIndex, typeof(string));
							columnIndex++;
							
							// Keyed by the row counter; the value is read from slot i1 before that
							// slot is filled just below.
							m_arrVehicleCodes.Add(rowCounter.ToString(),strListItem[i1]);

							// The link text is written only when the row has a speed start or a
							// speed end (data-row columns 4 and 5); otherwise the slot stays blank
							// and a click on it opens nothing.
							if(m_dsFileList.Tables[0].Rows[i][4].ToString().Trim() =="" && m_dsFileList.Tables[0].Rows[i][5].ToString().Trim() =="")
							strListItem[i1] =""; 
							else
							strListItem[i1] =ResourceHandler.GetValue("UIVUARCHIVEOVERVIEW.txtviewspeedgraph",Globals.GetInstance().Culture); 
							i1++;			
							ht.Add(columnIndex, typeof(string));
							columnIndex++;

                            // Settings are read again for every row in the constructor's order, so
                            // slot i1 keeps matching the header added for the same flag.
                            bool bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchVUSerialNoOver"]);
                            if (bln)
                            {
                                strListItem[i1] =m_dsFileList.Tables[0].Rows[i][0].ToString();
                                i1++;			
                                ht.Add(columnIndex, typeof(string));
                                columnIndex++;
                            }

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchDownloadDateOver"]);
							if (bln)
							{
								// Non-blank timestamps go through CommonFunctions.StringToDateTime
								// for display. A blank value is copied as is, and the column still
								// takes up a slot and a type-map entry so later columns do not
								// shift.
								string ss = m_dsFileList.Tables[0].Rows[i][1].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][1].ToString());
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][1].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}
						
							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFirstActivityOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][2].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][2].ToString());
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][2].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastActivityOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][3].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][3].ToString());
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][3].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchSpeedStartOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][4].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][4].ToString());
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][4].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchSpeedEndOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][5].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][5].ToString());
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][5].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusActivityDataOver"]);
							if (bln)
							{
								// Block status "Y" or "N" becomes the localized present or
								// not-present text; any other code is shown unchanged. The three
								// status columns after this one follow the same rule for data-row
								// columns 7, 8 and 9.
								if(m_dsFileList.Tables[0].Rows[i][6].ToString() == "Y")
								{
									strListItem[i1] =strTemp;
								}
								else if(m_dsFileList.Tables[0].Rows[i][6].ToString() == "N")
								{
									strListItem[i1] =strBlockNotPresent;
								}
								else
									strListItem[i1] =m_dsFileList.Tables[0].Rows[i][6].ToString();
								i1++;			
								ht.Add(columnIndex, typeof(string));
								columnIndex++;
							}
						
							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusSpeedDataOver"]);
							if (bln)
							{
								if(m_dsFileList.Tables[0].Rows[i][7].ToString() == "Y")
								{
									strListItem[i1] =strTemp;
								}
								else if(m_dsFileList.Tables[0].Rows[i][7].ToString() == "N")
								{
									strListItem[i1] =strBlockNotPresent;
								}
								else
									strListItem[i1] =m_dsFileList.Tables[0].Rows[i][7].ToString();
								i1++;			
								ht.Add(columnIndex, typeof(string));
								columnIndex++;
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusEventsFaultsDataOver"]);
							if (bln)
							{
								if(m_dsFileList.Tables[0].Rows[i][8].ToString() == "Y")
								{
									strListItem[i1] =strTemp;
								}
								else if(m_dsFileList.Tables[0].Rows[i][8].ToString() == "N")
								{
									strListItem[i1] =strBlockNotPresent;
								}
								else
									strListItem[i1] =m_dsFileList.Tables[0].Rows[i][8].ToString();
								i1++;			
								ht.Add(columnIndex, typeof(string));
								columnIndex++;
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchStatusTechDataOver"]);
							if (bln)
							{
								if(m_dsFileList.Tables[0].Rows[i][9].ToString() == "Y")
								{
									strListItem[i1] =strTemp;
								}
								else if(m_dsFileList.Tables[0].Rows[i][9].ToString() == "N")
								{
									strListItem[i1] =strBlockNotPresent;
								}
								else
									strListItem[i1] =m_dsFileList.Tables[0].Rows[i][9].ToString();
								i1++;			
								ht.Add(columnIndex, typeof(string));
								columnIndex++;
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastEventOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][10].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = (CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][10].ToString())).ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][10].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchLastFaultOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][11].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][11].ToString());
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][11].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileSizeOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][12].ToString().Trim();
								if (ss != "")
								{
									// Data-row column 12 is in bytes; dividing by 1024 and
									// rounding to two places gives kilobytes, e.g. 1536 becomes
									// "1.5 KB", the format ListViewItemComparer parses back.
									m_FileSize= Convert.ToDecimal(m_dsFileList.Tables[0].Rows[i][12].ToString());
									m_FileSize = m_FileSize/1024;
									m_FileSize = Decimal.Round(m_FileSize,2);
									strListItem[i1] = Convert.ToString(m_FileSize) +" KB";
									i1++;			
									// This column alone is typed double, and that is how the
									// column-click handler chooses the numeric comparer for it. A
									// blank size is still typed double and sorts as zero.
									ht.Add(columnIndex, typeof(double));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][12].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(double));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchFileNameOver"]);
							if (bln)
							{
								// Data-row column 13 shown as text, the same value placed in
								// hidden slot 2; a non-empty name marks the row to receive the
								// view icon.
								strListItem[i1] = m_dsFileList.Tables[0].Rows[i][13].ToString();
								i1++;			
								ht.Add(columnIndex, typeof(string));
								columnIndex++;

								string ss = m_dsFileList.Tables[0].Rows[i][13].ToString().Trim();
								if (ss != "")
								{
									m_flag = true;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchArchiveDateOver"]);
							if (bln)
							{
								string ss = m_dsFileList.Tables[0].Rows[i][14].ToString().Trim();
								if (ss != "")
								{
									strListItem[i1] = CommonFunctions.StringToDateTime(m_dsFileList.Tables[0].Rows[i][14].ToString());
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
								else
								{
									strListItem[i1] = m_dsFileList.Tables[0].Rows[i][14].ToString();
									i1++;			
									ht.Add(columnIndex, typeof(string));
									columnIndex++;
								}
							}

							bln = Convert.ToBoolean(Globals.GetInstance().Settings["VUArchCommentOver"]);
							if (bln)
							{
								// m_maxWidth is 15, so this reads data-row column 15 as the
								// comment.
								strListItem[i1] = m_dsFileList.Tables[0].Rows[i][m_maxWidth].ToString();
								i1++;			
								ht.Add(columnIndex, typeof(string));
								columnIndex++;
							}
						}

						// Image index -1 means no icon; rows with a file name get icon 0 after
						// they are added.
						System.Windows.Forms.ListViewItem LVItem = new System.Windows.Forms.ListViewItem(strListItem,-1);
						// Per-subitem styling applies only with UseItemStyleForSubItems off; slot
						// 3, the speed link, is drawn underlined in navy.
						LVItem.UseItemStyleForSubItems=false;
						LVItem.SubItems[3].Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Underline,GraphicsUnit.Point,((byte)(0)));
						LVItem.SubItems[3].ForeColor = System.Drawing.Color.Navy;
						
						// Every branch ends with Sorting set to None, so items are added in query
						// order without the built-in sort moving them.
						if (m_lvwVUAOverview.Sorting==SortOrder.Ascending)
						{
							m_lvwVUAOverview.Sorting=SortOrder.None;
						}
						else if(m_lvwVUAOverview.Sorting==SortOrder.Descending)
						{
							m_lvwVUAOverview.Sorting=SortOrder.None;
						}
						else if(m_lvwVUAOverview.Sorting==SortOrder.None)
						{							
							m_lvwVUAOverview.Sorting=SortOrder.None;
						}
			
						// The icon is set through Items[rowCounter]; with sorting off, the new
						// item sits at that index.
						m_lvwVUAOverview.Items.Add(LVItem);
						if(m_flag)
						{	
							m_flag = false;
							m_lvwVUAOverview.Items[rowCounter].ImageIndex=0;
						}
						rowCounter++;
					}

				}
				else if(retVal!=0)
				{
					// Failures reported by the business layer are logged under a fixed message,
					// and the user sees the text for the returned code.
					Logger.GetInstance().Log("Error :+Problem with dataReader","ListViewLoad","UIVUArchiveOverview.cs");
					MessageBox.Show(ErrorHandler.GetErrorMessage(retVal,Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);		
				}
			} 
			//When Any Error Occurs
			catch(Exception exp)
			{
				Logger.GetInstance().Log("Error :"+exp.Message,"ListViewLoad","UIVUArchiveOverview.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.FailsToLoad",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			finally
			{
				//Set cursor as default arrow
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// This function opens the month dialog when a key is pressed in the Evaluation Month textbox.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnEditEvaluationMonth(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The key itself is never typed into the box; it only opens the month dialog.
			ChangeDate();
		}

		private void ChangeDate()
		{
			try
			{
				// A new dialog is made and disposed on each call, separate from the shared dt used
				// by the month button.
				DateDialog dt1=new DateDialog();
				string strEvalDate = m_txtEvaluation.Text;
				dt1.SetMonth(strEvalDate,1);//Month
				dt1.ShowDialog();
				string year = dt1.GetYear().ToString();
				string month = ResourceHandler.GetValue("EvaluationMonth." + dt1.GetMonthString(),Globals.GetInstance().Culture);
				m_txtEvaluation.Text = month.Trim()+ "," +year; 
				m_strEvaluationMonth = m_txtEvaluation.Text;
				// As with the month button, the session value is overwritten only when it already
				// exists.
				if(Globals.GetInstance().SessionInfo["EvaluationMonth"] !=null)
				{
					Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluation.Text;
				}
				dt1.Dispose();
				// Reloads unconditionally, unlike the month button, which first refills the
				// vehicle combo and reloads only when vehicles exist.
				ListViewLoad();
			}
			catch(Exception e)
			{
				// Errors here are only logged, so a failed reload shows the user nothing from this
				// method.
				Logger.GetInstance().Log("Error :" + e.Message,"ChangeDate","UIVUArchiveOverview.cs");
			}
		}

		/// <summary>
		/// This function wraps the batch of string given on its input.
		/// </summary>
		/// <param name="actualText"></param>
		/// <returns></returns>
		private String WrapWords(String actualText) 
		{

			// Splits on single spaces and starts a new line before any word that would push the
			// total length past m_maxWidth times the line count. For example, "alpha beta gamma
			// delta": after "alpha beta" the length is 11, and 11+5 > 15, so "gamma" starts line
			// two; then 17+5 ≤ 30, so the result is "alpha beta\ngamma delta".
			string[] arr;
			arr = actualText.Split(new char[] {' '});
			String buildText = String.Empty;
			int counter=1;
			foreach (string word in arr) 
			{
				// The limit is compared with the total length so far, including earlier newlines
				// and spaces, not the current line's length.
				if (buildText.Length + word.Length > m_maxWidth*counter) 
				{
					buildText += "\n" + word;
					counter++;
				} 
				else 
				{
					buildText += " "+word;
				}
			}
			// Trim removes the leading space left by the first word.
			return buildText.Trim();
		}

		/// <summary> 
		/// Selects the given vehicle registration in the vehicle combo box.
		/// </summary>
		public void SetParameters(string vehicleReg)
		{
			// FindStringExact gives -1 when nothing matches, and setting -1 clears the selection.
			// Any change in selection raises the vehicle handler, which reloads the list once
			// construction is done.
			int index = m_cboVehicle.FindStringExact (vehicleReg);
			m_cboVehicle.SelectedIndex = index;
		}
		private void ToolTipUsage()
		{
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips","ToolTipUsage","UIVUArchiveOverview.cs");
				// The back-button hint is created only when the "Hint" setting is true.
				bool nHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(nHint == true)
				{
					ToolTip tTTIPhelp1 = new ToolTip();
					// Times are in milliseconds: it stays for 5 seconds, appears after 10 ms, and
					// moves to another control after 500 ms.
					tTTIPhelp1.AutoPopDelay = 5000;
					tTTIPhelp1.InitialDelay = 10;
					tTTIPhelp1.ReshowDelay = 500;
					tTTIPhelp1.ShowAlways = true;
					tTTIPhelp1.SetToolTip(this.m_cmdBack,ResourceHandler.GetValue("OverviewVU.tooltipOverview",Globals.GetInstance().Culture));//Back
				}
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message,"ToolTipUsage","UIVUArchiveOverview.cs");
				// On failure the hint text itself is shown in a message box after logging.
				MessageBox.Show(ResourceHandler.GetValue("OverviewVU.tooltipOverview",Globals.GetInstance().Culture));
			}
		}
		#endregion

		#region "Events"
		/// <summary>
		/// This function handles the processing when some item is selected in the list view.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_lvwVUAOverview_Click(object sender, System.EventArgs e)
		{
			// subItemSelected and subItemText are set by the mouse handlers before Click fires.
			// Column 0, the icon, opens the file viewer. The speed-link text opens the graph.
			// A click that leaves no item selected does nothing.
			if(m_lvwVUAOverview.SelectedItems.Count == 0) return;
			// Column 0, the icon column, opens the viewer for the selected row, including rows
			// without an icon.
			if(subItemSelected ==0)
			{
					if(!(m_lvwVUAOverview.SelectedItems[0].Index <0))
					{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					int index=m_lvwVUAOverview.SelectedItems[0].Index;
					string[] strMasterID = new string[1];
					// Hidden column 1 holds the master ID, passed as a single-element array to
					// fetch the stored download bytes.
					strMasterID[0] =m_lvwVUAOverview.Items[index].SubItems[1].Text;
					byte[] bytes=null;
					bytes = (new BusinessLayer.BOArchive()).GetBinaryFile(strMasterID);

					// Hidden column 2 supplies the file name used both for the XML file and for
					// the viewer.
					string fileName = m_lvwVUAOverview.Items[index].SubItems[2].Text;

					string Culture = Globals.GetInstance().Culture;
					// The language file name and resource path come from the local-machine
					// registry key and are passed to the XML generator.
					string LanguageXMLName =RegistryHandler.ReadValueLM("LanguageFileName","SOFTWARE\\QUARIREX\\TISOffice\\Common");
					string rPath=RegistryHandler.ReadValueLM("ResourcePath","SOFTWARE\\QUARIREX\\TISOffice\\Common");
					string shortDatePattern = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                    GenerateXMLStream.GenerateXMLStream xmlGenerator = new GenerateXMLStream.GenerateXMLStream();

					//CHANGE FOR MULTILINGUAL FILE VIEWER
					string streamString = null;
					string LanguagePath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
					string languageCode = Globals.GetInstance().Culture;
					// If no viewer resource file exists for the current culture, the viewer falls
					// back to "en-GB" texts, while Culture itself is still passed unchanged.
					if (!File.Exists(LanguagePath + @"\XML\FileViewerResources." + languageCode + ".xml"))
					{
						languageCode = "en-GB";
					}
					streamString = xmlGenerator.GetVUXMLStream(bytes,Culture,LanguageXMLName,rPath,shortDatePattern,languageCode);
					// An empty stream means the conversion failed; a message is shown and no file
					// is written.
					if(streamString=="")
					{
						MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
					else
					{
                        
                        // The name must contain a dot: the part before the last dot names the
                        // output file, e.g. "trip.ddd" becomes "trip.xml" in the XML folder under
                        // the install home.
                        int indx = fileName.LastIndexOf(".");
                        string xmlFilepath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common") + @"\XML\" + fileName.Substring(0, indx) + ".xml";

                        // The StreamWriter is opened with append set to false, so an earlier XML
                        // for the same file name is overwritten; the using block closes the file
                        // before the viewer reads it.
                        using (TextWriter tw = new StreamWriter(xmlFilepath, false, Encoding.UTF8))
                        {
                            tw.Write(streamString);
                        }

                        // The viewer gets the XML path and the original file name and is shown
                        // modally, after the wait cursor is cleared.
                        UIDownloadFileViewer dlfView=new UIDownloadFileViewer(xmlFilepath,fileName);//Changed for window management
                        
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						dlfView.ShowDialog();
						
					}
					
				}
			} 
			else if(subItemText == ResourceHandler.GetValue("UIVUARCHIVEOVERVIEW.txtviewspeedgraph",Globals.GetInstance().Culture))
			{
				// Any other column whose text equals the localized link text opens the speed graph
				// for the selected row.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				int index=m_lvwVUAOverview.SelectedItems[0].Index;
				DataView dvFilter = new DataView(m_dsFileList.Tables[0]);
				// Finds the row whose KF_DOWNLOAD_ID equals the master ID in hidden column 1; at
				// least one match is needed, because dvFilter[0] is read directly.
				dvFilter.RowFilter="KF_DOWNLOAD_ID = "+ Convert.ToInt32(m_lvwVUAOverview.Items[index].SubItems[1].Text);
				// Data-row columns 4 and 5 give the speed start and end passed to the graph with
				// the master ID.
				string startTimeStamp = dvFilter[0][4].ToString();
				string endTimeStamp=dvFilter[0][5].ToString();
				int masterId = Convert.ToInt32(m_lvwVUAOverview.Items[index].SubItems[1].Text);
				UISpeedGraph speedGraph = new UISpeedGraph(masterId,startTimeStamp,endTimeStamp);
				speedGraph.ShowDialog();
			}
		}

		/// <summary>
		/// This function handles the display of the tooltip for each of the items in the overview list view.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_lvwVUAOverview_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) //for TooltipText
		{
			try
			{
				// Records the item and point under the cursor and then finds the column by adding
				// up widths, so the speed-link hint can be shown.
				li = this.m_lvwVUAOverview.GetItemAt(e.X, e.Y);
				X = e.X;
				Y = e.Y;

				int index=0;
                // With no rows, or when the pointer is not over an item (GetItemAt gives null and
                // .Index throws), the handler returns before changing subItemSelected.
                if (m_lvwVUAOverview.Items.Count == 0)
                    return;
				try
				{
					index = this.m_lvwVUAOverview.GetItemAt(e.X, e.Y).Index;
				}
				catch(Exception)
				{
					return;
				}
				

				//
				// Iterate through all columns.
				//
				int mouseX = e.X;
				int pre =0; int current =0;
				// Every column is added, including the zero-width hidden ones; a zero-width column
				// has an empty range and can never be chosen.
				for (int i = 0; i < m_lvwVUAOverview.Columns.Count; ++i)
				{
					pre = current; 
					current += m_lvwVUAOverview.Columns[i].Width;
					// Both bounds are strict, so a pointer exactly on a column border matches
					// nothing and subItemSelected keeps its earlier value.
					if (mouseX > pre && mouseX < current)
					{
						subItemSelected =i;
						break;
					}
				}

				string toolTipDisplay = ResourceHandler.GetValue("UIVUARCHIVEOVERVIEW.tooltipspeedgraph",Globals.GetInstance().Culture);
				// Stores the hovered cell text for the Click handler and compares it with the link
				// text to decide whether to show the hint.
				subItemText = li.SubItems[subItemSelected].Text;
				colName = this.m_lvwVUAOverview.Columns[subItemSelected].Text;
				if(subItemText == ResourceHandler.GetValue("UIVUARCHIVEOVERVIEW.txtviewspeedgraph",Globals.GetInstance().Culture))
				{  
					Point p = e.Location;            
                    ListViewItem itemAtPoint = this.m_lvwVUAOverview.GetItemAt(p.X, p.Y);
                    if (itemAtPoint != null)
                    {
                        // The hint appears 30 pixels below the pointer and hides after 3000 ms.
                        this.toolTip2.Show(toolTipDisplay, this.m_lvwVUAOverview, p.X, p.Y + 30, 3000);
                       
                    } 
				}
                else
                    return;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message,"m_lvwVUAOverview_MouseMove","UIVUARCHIVEOVERVIEW");
			}
		}

		private void ListViewMouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// A press sets the subitem fields that the Click handler reads, because MouseDown
				// fires before Click.
				li = this.m_lvwVUAOverview.GetItemAt(e.X, e.Y);
				X = e.X;
				Y = e.Y;


				int mouseX = X;
				// The running width starts at column 0's width and then adds each column after
				// the two hidden ones, so a loop index i above 0 stands for column i+2.
				int pre =0; int current =m_lvwVUAOverview.Columns[0].Width;
				// Example with widths 30, 0, 0 and 80: a press at x=50 misses (0,30) when i=0,
				// then current becomes 110, and i=1 matches (30,110). Adding 2 below gives 3, the
				// speed-link column.
				for (int i = 0; i < m_lvwVUAOverview.Columns.Count - 2; ++i)
				{
					if (mouseX > pre && mouseX < current)
					{
						subItemSelected =i;	
						break;
					}
					pre = current; 
					if (i + 3 < m_lvwVUAOverview.Columns.Count)
						current += m_lvwVUAOverview.Columns[i + 3].Width;
					

				}

				// Index 0 stays 0 for the icon column; any other loop index is shifted by the two
				// hidden columns.
				if(subItemSelected != 0)
					subItemSelected =subItemSelected +2;
				// A press below the last row leaves li null, so this read throws and the empty
				// catch ignores it, leaving subItemText from the previous press.
				subItemText = li.SubItems[subItemSelected].Text;
				colName = this.m_lvwVUAOverview.Columns[subItemSelected].Text;
			}
			catch(Exception)
			{
			}
		}

		#endregion

	} 
}
