/*
 * Shows the vehicles of one site in a grid and handles adding, modifying, deleting and switching
 * sites. It places its buttons, site combo and grid into three panels that the main window
 * supplies. The constructor fills the site combo. BindDataGrid then loads the KT_VEHICLE table for
 * the chosen site, builds the table style once through SetGridStyle and binds it, and HideColumn
 * sizes, titles and hides the columns. The handlers share dsVehicleList, the two site fields and
 * appWindow.Globals, where VehicleCode and CurrentOperation carry the chosen vehicle and action on
 * to UIVehicleDetails. A leading TestColumn keeps grid positions, table ordinals and column styles
 * in step, so several handlers can read the vehicle code from position 12.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Resources;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The constructor adds none of the controls it creates to the form itself; each one goes into
	/// a panel passed in, so what the user works with lives inside the main window.
	/// </summary>
	public class UIVehicleList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Laid out left to right as Add, Delete, Modify, Save and Clear at x positions 16, 88,
		/// 160, 232 and 304, and their TabIndex values 0 to 4 follow the same order.
		/// </summary>
		internal System.Windows.Forms.Button cmdSave;
		internal System.Windows.Forms.Button cmdClear;
		internal System.Windows.Forms.Button cmdModify;
		internal System.Windows.Forms.Button cmdDelete;
		internal System.Windows.Forms.Button cmdAdd;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the KT_VEHICLE table that GetVehicleList fills. It is created once in the
		/// constructor and emptied with Clear before each reload. It is passed by ref to the
		/// business object's load and delete calls and to UIVehicleDetails.Show.
		/// </summary>
		private System.Data.DataSet dsVehicleList = null;
		/// <summary>
		/// Filled by DBGlobals.FillSiteCombo and read back by GetSelectedSiteCode, which turns the
		/// combo's current entry into a site code.
		/// </summary>
		private System.Data.DataSet dsSite = null;
		private System.Windows.Forms.ContextMenu m_contextMenu;
		private Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UIDataGrid dbgrdVehicleList;
		private System.Windows.Forms.ComboBox cboSite;
		private System.Windows.Forms.Label lblSite;
		
		System.Drawing.Font m_Font;
		/// <summary>
		/// One business object serves every vehicle query, check and delete on this screen for the
		/// form's whole life.
		/// </summary>
		private Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOMasterData m_vehListBO;
		/// <summary>
		/// dCol and dColIndex are scratch fields that the delete and click handlers reuse to find
		/// the ordinal of the Reference column.
		/// </summary>
		private System.Data.DataColumn dCol;
		private long dColIndex;
		/// <summary>
		/// Its Globals carry SiteCode, VehicleCode and CurrentOperation between this list and the
		/// details screen, and its binding context supplies the currency manager for the grid
		/// hosted in its panels.
		/// </summary>
		private MainWindow appWindow;
		
		/// <summary>
		/// Overwritten in the constructor from the Hint setting, just before the constructor
		/// decides whether SetToolTip runs.
		/// </summary>
		private bool m_bShowTooltip = true;
		private System.Windows.Forms.ToolTip toolTipVehicleList = new System.Windows.Forms.ToolTip();

		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Panel pnlContentNavBar;
		private System.Windows.Forms.Panel pnlCountryIdentifier;
		/// <summary>
		/// m_strSiteCode is the code passed to GetVehicleList, while m_strSiteID holds the combo's
		/// display text. BindDataGrid and the site handler write m_strSiteID back to
		/// appWindow.Globals.SiteCode, so that global holds the text, not the code.
		/// </summary>
		private string m_strSiteCode = null;
		private string m_strSiteID;

		/// <summary>
		/// Position of the selected vehicle's row in the KT_VEHICLE table as found by
		/// GetOriginalRowId, or -1 when no row matched.
		/// </summary>
		private int m_igridRowIndex;

		/// <summary>
		/// Built once by CreateDataGridStyle and added to the grid once by HideColumn; its mapping
		/// name KT_VEHICLE ties it to the bound table.
		/// </summary>
		private System.Windows.Forms.DataGridTableStyle tsVehicleList = new DataGridTableStyle();
		/// <summary>
		/// Scratch reference, reused for each column style while the table style is being built.
		/// </summary>
		private System.Windows.Forms.DataGridColumnStyle GridSeqStyle;


		/// <summary>
		/// The panels are kept in fields so that the add, modify and double-click handlers can hand
		/// the same three panels on to UIVehicleDetails.
		/// </summary>
		public UIVehicleList(MainWindow inAppWindow,ref System.Windows.Forms.Panel inpnlContent,ref System.Windows.Forms.Panel inpnlContentNavBar,ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			try
			{
				Logger.GetInstance().Log("Inside the Constructor for the Vehicle List class","UIVehicleList","UIVehicleList");
				
				appWindow = inAppWindow;
				pnlContent=inpnlContent;
				pnlContentNavBar=inpnlContentNavBar;
				pnlCountryIdentifier=inpnlCountryIdentifier;

				// Seeds the site text from the global value, which BindDataGrid and the site
				// handler keep updating. A null or empty value sends BindDataGrid down its
				// default-site path and makes CmdAddClick refuse to open the details screen.
				m_strSiteID = appWindow.Globals.SiteCode;

				dsVehicleList = new DataSet();
				dsSite = new DataSet();
				m_vehListBO = new BOMasterData();
				string fontname=Convert.ToString(Globals.GetInstance().FontName["Content"]);
				float fontsize=(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
				m_Font=new Font(fontname,fontsize);

				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIVehicleList));
				this.m_contextMenu = new System.Windows.Forms.ContextMenu();
				this.cmdSave = new System.Windows.Forms.Button();
				this.cmdClear = new System.Windows.Forms.Button();
				this.cmdModify = new System.Windows.Forms.Button();
				this.cmdDelete = new System.Windows.Forms.Button();
				this.cmdAdd = new System.Windows.Forms.Button();
				this.cboSite = new System.Windows.Forms.ComboBox();
				this.lblSite = new System.Windows.Forms.Label();
				this.dbgrdVehicleList = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UIDataGrid();
				


				// Layout of the three panels, the grid and the form is suspended while controls
				// are added and set up, then resumed near the end so it runs once. The grid's
				// BeginInit pairs with the EndInit further down.
				inpnlContentNavBar.SuspendLayout();
				inpnlCountryIdentifier.SuspendLayout();
				inpnlContent.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dbgrdVehicleList)).BeginInit();
				this.SuspendLayout();
			
		
			
				// 
				// pnlContentNavBar
				// 
				inpnlContentNavBar.Controls.Clear();
				// The navigation bar was emptied just above, so these five buttons replace
				// whatever the previous screen left there.
				inpnlContentNavBar.Controls.Add(this.cmdSave);
				inpnlContentNavBar.Controls.Add(this.cmdClear);
				inpnlContentNavBar.Controls.Add(this.cmdModify);
				inpnlContentNavBar.Controls.Add(this.cmdDelete);				
				inpnlContentNavBar.Controls.Add(this.cmdAdd);
				
				// 
				// cmdSave
				// 
				this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
				// Each button font comes from the ContentNavBar entries of the shared font tables.
				// A missing size entry converts to 0, the Font constructor rejects a size of 0,
				// and the outer catch then shows the common error with the rest of the screen
				// unbuilt.
				this.cmdSave.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				// The icon path is a plain concatenation, so IconLocation must end with a path
				// separator. Bitmap throws when the file is missing, and that also lands in the
				// outer catch.
				this.cmdSave.Image = new Bitmap(appWindow.Globals.IconLocation+"save.ico");
				this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;

				this.cmdSave.Location = new System.Drawing.Point(232, 7);
				this.cmdSave.Name = "cmdSave";
				this.cmdSave.Size = new System.Drawing.Size(68, 40);
				this.cmdSave.TabIndex = 3;
				this.cmdSave.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleList.Save",Globals.GetInstance().Culture);
				this.cmdSave.TextAlign = ContentAlignment.BottomCenter;
				// Save starts disabled, and ShowButtons later sets the same state again.
				this.cmdSave.Enabled=false;
				this.cmdSave.ForeColor=(System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
				// 
				// cmdClear
				// 
				this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdClear.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

				this.cmdClear.Image = new Bitmap(appWindow.Globals.IconLocation+"clear.ico");
				this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdClear.Location = new System.Drawing.Point(304, 7);
				this.cmdClear.Name = "cmdClear";
				this.cmdClear.Size = new System.Drawing.Size(68, 40);
				this.cmdClear.TabIndex = 4;
				this.cmdClear.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleList.Clear",Globals.GetInstance().Culture);
				this.cmdClear.TextAlign = ContentAlignment.BottomCenter;
				// Clear reloads the list for whatever site the combo currently shows.
				this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
				this.cmdClear.ForeColor=(System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
				// 
				// cmdModify
				// 
				this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdModify.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

				this.cmdModify.Image = new Bitmap(appWindow.Globals.IconLocation+"modify.ico");
				this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdModify.Location = new System.Drawing.Point(160, 7);
				this.cmdModify.Name = "cmdModify";
				this.cmdModify.Size = new System.Drawing.Size(68, 40);
				this.cmdModify.TabIndex = 2;
				this.cmdModify.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleList.Modify",Globals.GetInstance().Culture);
				this.cmdModify.TextAlign = ContentAlignment.BottomCenter;
				this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
				this.cmdModify.ForeColor=(System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
				// 
				// cmdDelete
				// 
				this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdDelete.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

				this.cmdDelete.Image = new Bitmap(appWindow.Globals.IconLocation+"delete.jpg");
				this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdDelete.Location = new System.Drawing.Point(88, 7);
				this.cmdDelete.Name = "cmdDelete";
				this.cmdDelete.Size = new System.Drawing.Size(68, 40);
				this.cmdDelete.TabIndex = 1;
				this.cmdDelete.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleList.Delete",Globals.GetInstance().Culture);
				this.cmdDelete.TextAlign = ContentAlignment.BottomCenter;
				this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
				this.cmdDelete.ForeColor=(System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
				// 
				// cmdAdd
				// 
				this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdAdd.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

				this.cmdAdd.Image = new Bitmap(appWindow.Globals.IconLocation+"add.ico");
				this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdAdd.Location = new System.Drawing.Point(16, 7);
				this.cmdAdd.Name = "cmdAdd";
				this.cmdAdd.Size = new System.Drawing.Size(68, 40);
				this.cmdAdd.TabIndex = 0;
				this.cmdAdd.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleList.Add",Globals.GetInstance().Culture);
				this.cmdAdd.TextAlign = ContentAlignment.BottomCenter;
				this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
				this.cmdAdd.ForeColor=(System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]);

				pnlContent.Location = new System.Drawing.Point(5, 0);
				inpnlContent.Controls.Clear();
				inpnlContent.Controls.Add(this.dbgrdVehicleList);
					// 
					// dbgrdVehicleList
					// 
				this.dbgrdVehicleList.CaptionVisible = false;
				this.dbgrdVehicleList.ContextMenu = m_contextMenu;
				this.dbgrdVehicleList.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				// KT_VEHICLE here, the table name GetVehicleList fills and the table style's
				// mapping name must all agree, or the style will not apply to the bound rows.
				this.dbgrdVehicleList.DataMember = "KT_VEHICLE";
				this.dbgrdVehicleList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dbgrdVehicleList.Location = new System.Drawing.Point(0, 8);
				this.dbgrdVehicleList.Name = "dbgrdVehicleList";
				
				this.dbgrdVehicleList.Size = new System.Drawing.Size(626, 385);
				this.dbgrdVehicleList.TabIndex = 5;

				// A single click records the vehicle under the cursor in the globals, and a double
				// click opens that row in the details screen.
				this.dbgrdVehicleList.DoubleClick += new System.EventHandler(this.DbgrdVehicleListItemDoubleClicked);
				this.dbgrdVehicleList.Click += new System.EventHandler(this.DbgrdVehicleListClicked);

				this.dbgrdVehicleList.ForeColor=(System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]);
				this.dbgrdVehicleList.BackgroundColor=(System.Drawing.Color)(Globals.GetInstance().PanelColour["Content"]);

			
				// The country identifier panel is emptied and receives only the site combo and its
				// label.
				inpnlCountryIdentifier.Controls.Clear();
				inpnlCountryIdentifier.Controls.Add(this.cboSite);
				inpnlCountryIdentifier.Controls.Add(this.lblSite);
				// 
				// cboSite
				// 
				this.cboSite.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

				this.cboSite.MaxLength = 50;
				// DropDownList limits the combo to the entries FillSiteCombo supplies, so
				// cboSite.Text is either a listed entry or empty.
				this.cboSite.DropDownStyle = ComboBoxStyle.DropDownList;
				this.cboSite.Location = new System.Drawing.Point(522, 10);
				this.cboSite.Size = new System.Drawing.Size(132, 24);
				this.cboSite.Name = "cboSite";
				this.cboSite.TabIndex = 6;
				this.cboSite.Text=m_strSiteID;
				// The change handler is attached before the combo is filled, so any selection
				// change made by the fill already reaches CboSiteSelectedValueChanged, which
				// reloads the grid whenever m_strSiteID is not null.
				this.cboSite.SelectedValueChanged += new System.EventHandler(this.CboSiteSelectedValueChanged);
				
				// FillSiteCombo fills both the combo and dsSite and returns a site code. A null
				// result or a null DataSet shows an error message, but construction still carries
				// on to BindDataGrid.
				m_strSiteCode = DBGlobals.FillSiteCombo(cboSite,ref dsSite);
				if(dsSite==null || m_strSiteCode==null)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-151,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			
				// 
				// lblSite
				// 
				this.lblSite.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

				this.lblSite.Name = "lblSite";
				this.lblSite.Location = new System.Drawing.Point(453, 13);
				this.lblSite.Size = new System.Drawing.Size(69, 17);
				this.lblSite.TabIndex = 0;
				this.lblSite.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleList.Site",Globals.GetInstance().Culture);
				this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

				// 
				// UIVehicleList
				//
				AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				ClientSize = new System.Drawing.Size(936, 677);

				this.Name = "UIVehicleList";
				this.Text="KISCAN";
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				inpnlContentNavBar.ResumeLayout(false);
				inpnlContent.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dbgrdVehicleList)).EndInit();
				inpnlCountryIdentifier.ResumeLayout(false);
				this.ResumeLayout(false); 

				// Must come after the combo is filled, because BindDataGrid reads cboSite.Text and
				// looks its code up in dsSite.
				BindDataGrid();
				//! Used to select the row in the data grid after saving the changes made to the same row to make the user aware that the changes are getting saved for that particular row
				if(appWindow.Globals.VehicleCode!=null)
				{
					// VehicleCode was set earlier by a click, modify or delete. GetOriginalRowId
					// turns it into a table row position: a code of 42 stored in the third row
					// gives 2, which is then selected and made current. A result of -1, for a code
					// no longer listed, fails the positive test and leaves the selection alone.
					m_igridRowIndex = GetOriginalRowId(Convert.ToInt32(appWindow.Globals.VehicleCode));
					if(m_igridRowIndex > 0)
					{
						dbgrdVehicleList.Select(m_igridRowIndex);
						dbgrdVehicleList.CurrentRowIndex = m_igridRowIndex;
					}
				}
				//!To check the Hint setting
				m_bShowTooltip=Convert.ToBoolean(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["Hint"]);
				//!If m_bShowTooltip is true then display the tool tip for the controls
				if(m_bShowTooltip)
				{
					SetToolTip();
				}
				cmdAdd.Focus();
				ShowButtons();
				Globals.GetInstance().HelpContextId= System.Convert.ToString(Globals.GetInstance().HelpTopics["MVD"]);
					
				//Scaling Panel according to Screen Resolution
				System.Single CurrentXResolution=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
					System.Single CurrentYResolution=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
					// Scales the content panel and its children by the screen size relative to 800
					// by 600. On a 1024 by 768 screen both factors are 1.28; on 800 by 600 both
					// are 1 and nothing changes.
					inpnlContent.Scale(new System.Drawing.SizeF(CurrentXResolution/800, CurrentYResolution/600));
			}
			catch(Exception ex)
			{
				// Any failure during construction lands here. The user sees the common error text
				// and the message is logged, while controls already placed in the panels stay
				// where they are.
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"UIVehicleList","UIVehicleList");		
			}
		}

		/// <summary>
		/// !to create the column styles and add the leading column to the grid's datasource
		/// </summary>
		private void SetGridStyle()
		{
			// TestColumn doubles as the marker that the style was already built, because it is
			// added to the table only after the styles exist. DataSet.Clear removes rows but keeps
			// columns, so as long as the table survives reloads this block runs once per form.
			if (!dsVehicleList.Tables[0].Columns.Contains("TestColumn"))
			{
				// The order matters. CreateDataGridStyle loops over the table's columns, so if
				// AddColumn ran first, TestColumn would get a second, plain text style after its
				// leading one.
				CreateDataGridStyle();
				AddColumn();
			}
		}
		/// <summary>
		/// ! to add a new column in the datagrid
		/// </summary>
		private void AddColumn()
		{
			// Adds an empty column and moves it to ordinal 0, shifting every loaded column one
			// place right. This matches the style list, where style 0 is TestColumn and style n
			// maps table column n. For example, the column loaded at ordinal 11 moves to 12, the
			// position that Modify, double-click and GetOriginalRowId read.
			dsVehicleList.Tables[0].Columns.Add(new DataColumn("TestColumn"));
			dsVehicleList.Tables[0].Columns["TestColumn"].SetOrdinal(0);
			// The mapping name must equal the bound table's name for the grid to pick this style
			// up.
			tsVehicleList.MappingName = "KT_VEHICLE";
		}

		/// <summary>
		/// ! create a table style for the datagrid
		/// </summary>
		private void CreateDataGridStyle()
		{
			// The first style, for TestColumn, uses ColumnStyle1 with a blank header. Every loaded
			// column then gets a text box style titled with its column name and 100 wide, which
			// HideColumn later resizes or hides.
			GridSeqStyle = new ColumnStyle1();
			GridSeqStyle.MappingName = "TestColumn";
			GridSeqStyle.HeaderText = "";
			GridSeqStyle.Width = 100;

			this.tsVehicleList.GridColumnStyles.Add(GridSeqStyle);

			foreach(DataColumn Col in dsVehicleList.Tables[0].Columns)
			{
				GridSeqStyle = new DataGridTextBoxColumn();
				GridSeqStyle.MappingName = Col.ColumnName;
				GridSeqStyle.HeaderText = Col.ColumnName;
				GridSeqStyle.Width = 100;
				this.tsVehicleList.GridColumnStyles.Add(GridSeqStyle);
			}
		}
		//! Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// ! to load the vehicles of the selected site into the DataSet and bind them to the grid
		/// </summary>
		private void BindDataGrid()
		{
			System.Windows.Forms.Cursor currentCursor;
			try
			{
				currentCursor=System.Windows.Forms.Cursor.Current;
				// The wait cursor shows during the load and is put back after the inner try. That
				// try catches its own errors, so an exception does not skip the restore.
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;

				try
				{
					Logger.GetInstance().Log("Getting the data in the DataSet and setting its binding to the grid","BindDataGrid","UIVehicleList");
					int retval;
					// A non-empty m_strSiteID means a site is chosen: the combo's current text and
					// its looked-up code replace the stored values, and the text is written back
					// to the global site. A null or empty value falls to the else branch.
					if(m_strSiteID!=null && m_strSiteID!="")
					{
						m_strSiteID=cboSite.Text;
						m_strSiteCode = DBGlobals.GetSelectedSiteCode(cboSite,dsSite);
						appWindow.Globals.SiteCode = m_strSiteID;

						// Mono's DataGrid stops following row changes when its bound list is refilled under it.
						dbgrdVehicleList.DataSource = null;
						// Clear empties every table's rows but keeps the schema, so TestColumn and
						// the style built on the first load still fit the reloaded rows.
						dsVehicleList.Clear();
						// GetVehicleList returns 0 on success; any other value is treated as a
						// failed load.
						retval = m_vehListBO.GetVehicleList(m_strSiteCode,ref dsVehicleList);
						// A failed load for a blank site code returns without any message, leaving
						// the grid unbound. A failed load for a real code shows the load error
						// instead.
						if(retval != 0 && m_strSiteCode.Trim()=="")
						{
							return;
						}
						if(retval !=0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-169,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						else
						{
							// On success the style is built if needed, the grid is bound to
							// KT_VEHICLE, and HideColumn lays out the columns and re-points the
							// grid at the table itself.
							SetGridStyle();
							dbgrdVehicleList.SetDataBinding(dsVehicleList,"KT_VEHICLE");
							HideColumn();
						}
					}
				
					else if(m_strSiteID==null || m_strSiteID=="")
					{
						// A null or empty code becomes "0", which is passed to GetVehicleList as
						// the site code when no site has been chosen.
						if(m_strSiteCode == "" || m_strSiteCode == null || m_strSiteCode.Length == 0)
							m_strSiteCode = "0";
						dbgrdVehicleList.DataSource = null;
						dsVehicleList.Clear();
						retval = m_vehListBO.GetVehicleList(m_strSiteCode,ref dsVehicleList);
						// Errors from the binding steps on this path are caught here without a
						// message or log entry.
						try
						{
							if(retval != 0 && m_strSiteCode.Trim()=="")
							{
								return;
							}
							if(retval !=0)
							{
								MessageBox.Show(ErrorHandler.GetErrorMessage(-169,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							else
							{
								SetGridStyle();
								dbgrdVehicleList.SetDataBinding(dsVehicleList,"KT_VEHICLE");
								HideColumn();
							}
						}
						catch(Exception)
						{
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+ ex.Message,"BindDataGrid","UIVehicleList");
				}
				System.Windows.Forms.Cursor.Current=currentCursor;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"BindDataGrid","UIVehicleList");
			}
		}
		/// <summary>
		/// Opens the details screen only when a site text is held, showing the NoSite message
		/// otherwise. It marks the operation as Add and builds UIVehicleDetails with the same three
		/// panels. Unlike Modify and double-click, no Show call with the DataSet and a row follows.
		/// </summary>
		private void CmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
				//! used to display the UIVehicleDetails.cs where the new vehicle record can be added
				if(m_strSiteID == ""||m_strSiteID==null)
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.NoSite",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UIVehicleList");
				appWindow.Globals.CurrentOperation = "Add";
				UIVehicleDetails uivehDetail = new UIVehicleDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"CmdAddClick","UIVehicleList");
			}
		}

		/// <summary>
		/// Runs a chain of checks before deleting: there must be rows and a current row, then the
		/// user confirms, then there must be no file in process and no archive file. Optional
		/// confirmations follow for a vehicle group, a chart and an assigned driver. Chart and
		/// driver links are released through UpdateChartForDeleteVehicle and
		/// UpdateDriverForDeleteVehicle before DeleteVehicle runs, and a release step returning
		/// non-zero ends the chain without a message.
		/// </summary>
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
			try
			{
				// Stands in for a Yes answer when no group question is asked, so the later test
				// passes on either path.
				string strretVal = "No";
				Logger.GetInstance().Log("Delete button clicked","CmdDeleteClick","UIVehicleList");
				if(dsVehicleList.Tables["KT_VEHICLE"].Rows.Count!=0)
				{
					// CurrentRowIndex is -1 when the grid has no current row, and that case shows
					// the NoRecordsDelete message below.
					if (!(dbgrdVehicleList.CurrentRowIndex < 0))
					{
						//! To check if the yes button is clicked in the message dialog box 
						System.Windows.Forms.DialogResult result = MessageBox.Show(ResourceHandler.GetValue("VehicleList.DeleteQuestion",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if(result.ToString()== DialogResult.Yes.ToString())
						{
							int iVehicleCode = -1;
							//!Get the value in the vehicle code column for the selected row in the datagrid
							dCol = dsVehicleList.Tables["KT_VEHICLE"].Columns["Reference"];
							if(dCol != null)
							{
								dColIndex = dCol.Ordinal;
								iVehicleCode = Convert.ToInt32(dbgrdVehicleList[dbgrdVehicleList.CurrentRowIndex,Convert.ToInt32(dColIndex)]);
							}
							// The checks below read the code back from
							// appWindow.Globals.VehicleCode, so this assignment must come before
							// them.
							appWindow.Globals.VehicleCode = Convert.ToString(iVehicleCode);
							//!To check if the vehicle is in some processing state since deleting a vehicle in such a state leads to file processing errors
							if (m_vehListBO.CheckFileStatusVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) != 0)
							{
								MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.FileInProcessVehicle",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}
							//!If the vehicle has an associated archive file then it cannot be deleted
							else if (m_vehListBO.CheckAssociatedVehArchiveFile(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 1)
							{
								MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.ArchiveFile",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							else
							{
								// A group link needs its own Yes, which replaces result. Without a
								// link, strretVal supplies the Yes and result still holds the
								// first confirmation.
								if (m_vehListBO.CheckVehicleGrpAssignedtoVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 1)
								{
									result = MessageBox.Show(ResourceHandler.GetValue("VehicleDetails.DeleteVehGrpAssociation",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
								}
								else
									strretVal = DialogResult.Yes.ToString();
								if(result.ToString()== DialogResult.Yes.ToString() || strretVal == DialogResult.Yes.ToString())
								{
									// Any value other than 1 takes this no-chart branch. A result
									// of 1 goes to the chart branch, which releases the chart
									// before the driver.
									if (m_vehListBO.CheckVehicleAssignedChart(Convert.ToInt32(appWindow.Globals.VehicleCode)) != 1)
									{
										//!if the selected vehicle does not have any chart assigned then the driver assigned can be seen by the user and the option to 
										//!un-assign the driver first from the vehicle is given
										if (m_vehListBO.CheckVehicleDriverAssigned(iVehicleCode) == 1)
										{
											result = MessageBox.Show(ResourceHandler.GetValue("VehicleList.DriverAssigned",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
											if(result.ToString()== DialogResult.Yes.ToString())
											{
												// The driver link is released first. Only a result
												// of 0 lets DeleteVehicle run; any other value ends
												// here silently.
												if (m_vehListBO.UpdateDriverForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
												{
													int retval = m_vehListBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode),ref dsVehicleList);
													if(retval==0)
													{
														MessageBox.Show(ResourceHandler.GetValue("VehicleList.DeleteSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
													}
													else
													{
														// On failure this branch shows the message for error
														// -170 and leaves the grid as it is. The other
														// delete branches show the concurrency message and
														// reload through BindDataGrid.
														MessageBox.Show(ErrorHandler.GetErrorMessage(-170,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
													}
												}
											}
										}
											//! this else block is to be executed when the driver has not been assigned to the vehicle when the vehicle is going to be deleted
										else
										{
											int retval = m_vehListBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode),ref dsVehicleList);
											if(retval==0)
											{
												MessageBox.Show(ResourceHandler.GetValue("VehicleList.DeleteSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
											}
											else
											{
												MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
												// Reloads the list so the grid shows the rows the
												// database now holds for the site.
												BindDataGrid();
												return;
											}
										}
									}
									else
									{
										//!if the selected vehicle has chart assigned then the driver assigned can be seen by the user and the option to 
										//!un-assign the driver first from the vehicle is given
										if (m_vehListBO.CheckVehicleDriverAssigned(iVehicleCode) == 1)
										{
											// This prompt covers both chart and driver. A Yes
											// releases the chart, then the driver, and deletes
											// only if both steps return 0.
											result = MessageBox.Show(ResourceHandler.GetValue("VehicleList.ChartDriverAssigned",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
											if(result.ToString()== DialogResult.Yes.ToString())
											{
												if (m_vehListBO.UpdateChartForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
												{
													if (m_vehListBO.UpdateDriverForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
													{
														int retval = m_vehListBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode),ref dsVehicleList);
														if(retval==0)
														{
															MessageBox.Show(ResourceHandler.GetValue("VehicleList.DeleteSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
														}
														else
														{
															MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
															BindDataGrid();
															return;
														}
													}
												}
											}
										}
											//! this else if block is to be executed when the driver has not been assigned to the vehicle when the vehicle is going to be deleted
										else if (m_vehListBO.CheckVehicleDriverAssigned(iVehicleCode) == 0)
										{
											// Asked only when the second
											// CheckVehicleDriverAssigned call returns exactly 0.
											// Any other value leaves the vehicle in place with no
											// message.
											result = MessageBox.Show(ResourceHandler.GetValue("VehicleList.ChartAssigned",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
											if(result.ToString()== DialogResult.Yes.ToString())
											{
												if (m_vehListBO.UpdateChartForDeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
												{
													int retval = m_vehListBO.DeleteVehicle(Convert.ToInt32(appWindow.Globals.VehicleCode),ref dsVehicleList);
													if(retval==0)
													{
														MessageBox.Show(ResourceHandler.GetValue("VehicleList.DeleteSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
													}
													else
													{
														MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
														BindDataGrid();
														return;
													}
												}
											}
										}
									}
		
								}
							}
						}
					}
					else
					{
						// Reached when the table has rows but the grid has no current row.
						MessageBox.Show(ResourceHandler.GetValue("VehicleList.NoRecordsDelete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				else
				{
					// Reached when the KT_VEHICLE table is empty.
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.NoRecordsDelete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"CmdDeleteClick","UIVehicleList");
			}
		}

		
		/// <summary>
		/// Reloads the grid for the newly chosen site without rebuilding the style, so it relies on
		/// the table style and TestColumn set up by an earlier BindDataGrid. It does nothing while
		/// m_strSiteID is null.
		/// </summary>
		private void CboSiteSelectedValueChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor currentCursor;
			try
			{
				currentCursor=System.Windows.Forms.Cursor.Current;
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
				try
				{
					Logger.GetInstance().Log("Selected site changed","CboSiteSelectedValueChanged","UIVehicleList");
					if(m_strSiteID!=null)
					{
						m_strSiteID=cboSite.Text;
						m_strSiteCode = DBGlobals.GetSelectedSiteCode(cboSite,dsSite);
						// SessionInfo["Site"] receives the site code, while
						// appWindow.Globals.SiteCode receives the combo text, so the two globals
						// hold different forms of the same site.
						Globals.GetInstance().SessionInfo["Site"] = m_strSiteCode;
						appWindow.Globals.SiteCode = m_strSiteID;

						dbgrdVehicleList.DataSource = null;
						dsVehicleList.Clear();
						int retval = m_vehListBO.GetVehicleList(m_strSiteCode,ref dsVehicleList);
						if(retval != 0 && m_strSiteCode.Trim()=="")
						{
							return;
						}

						if(retval !=0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-169,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						else
						{

							// Binds through the DataSet, then re-points DataSource at the table
							// itself, matching what HideColumn does after a full load.
							dbgrdVehicleList.SetDataBinding(dsVehicleList,"KT_VEHICLE");
							dbgrdVehicleList.DataSource = dsVehicleList.Tables["KT_VEHICLE"];
							// Turning AllowNew off on the bound DataView removes the grid's blank
							// row for typing a new record. The cast expects the list to be a
							// DataView, which holds for a DataTable source.
							CurrencyManager cm = (System.Windows.Forms.CurrencyManager) this.appWindow.BindingContext[dbgrdVehicleList.DataSource,dbgrdVehicleList.DataMember];
							((System.Data.DataView)cm.List).AllowNew = false;
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+ ex.Message,"CboSiteSelectedValueChanged","UIVehicleList");
				}
				System.Windows.Forms.Cursor.Current=currentCursor;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"CboSiteSelectedValueChanged","UIVehicleList");
			}
		}

		/// <summary>
		/// Its body only disables Save; it does not read the previous operation.
		/// </summary>
		private void ShowButtons()
		{
			try
			{
				Logger.GetInstance().Log("Showing the buttons based on the previous operation performed","ShowButtons","UIVehicleList");
				cmdSave.Enabled = false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"ShowButtons","UIVehicleList");
			}
		}

		/// <summary>
		/// Stores the current row's vehicle code and the Modify operation in the globals, then
		/// opens UIVehicleDetails on the matching table row found by GetOriginalRowId.
		/// </summary>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UIVehicleList");
				if(dsVehicleList.Tables["KT_VEHICLE"].Rows.Count!=0)
				{
					appWindow.Globals.CurrentOperation = "Modify";
					// Grid column 12 here and ItemArray[12] in GetOriginalRowId must be the same
					// column. The leading TestColumn keeps grid style 12 mapped to table ordinal
					// 12.
					int veh_code = Convert.ToInt32(dbgrdVehicleList[dbgrdVehicleList.CurrentRowIndex,12]);
					appWindow.Globals.VehicleCode= veh_code.ToString();
					UIVehicleDetails uivehDetail = new UIVehicleDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					// Show receives the shared DataSet by ref and the table row position: 2 for a
					// vehicle in the third row, or -1 if the code is not found.
					uivehDetail.Show(ref dsVehicleList,GetOriginalRowId(veh_code));
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.NoRecordsModify",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"CmdModifyClick","UIVehicleList");
			}
		}

		/// <summary>
		/// Reloads the current site's vehicles and puts the grid back into an emptied content
		/// panel, which removes anything else the panel held. Unlike BindDataGrid, it still binds
		/// after a failed load for a real code, once the error message has been shown.
		/// </summary>
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor currentCursor;
			try
			{
				currentCursor=System.Windows.Forms.Cursor.Current;
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
				try
				{
					Logger.GetInstance().Log("Clear button clicked","CmdClearClick","UIVehicleList");
					dbgrdVehicleList.DataSource = null;
					dsVehicleList.Clear();
					m_strSiteCode = DBGlobals.GetSelectedSiteCode(cboSite,dsSite);
					int retval = m_vehListBO.GetVehicleList(m_strSiteCode,ref dsVehicleList);
					// This blank test has no Trim, so a code made only of spaces takes the error
					// message path rather than the silent return.
					if(retval != 0 && m_strSiteCode=="")
					{
						return;
					}
					if(retval != 0)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-169,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					pnlContent.SuspendLayout();
					// Clearing and re-adding inside SuspendLayout leaves the grid as the panel's
					// only control, with a single layout pass.
					pnlContent.Controls.Clear();
					dbgrdVehicleList.SetDataBinding(dsVehicleList,"KT_VEHICLE");
					pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] {this.dbgrdVehicleList});
					pnlContent.ResumeLayout(false);
					dbgrdVehicleList.DataSource = dsVehicleList.Tables["KT_VEHICLE"];
					// The same AllowNew step as the site handler and HideColumn, applied to the
					// table-bound list.
					CurrencyManager cm = (System.Windows.Forms.CurrencyManager) this.appWindow.BindingContext[dbgrdVehicleList.DataSource,dbgrdVehicleList.DataMember];
					((System.Data.DataView)cm.List).AllowNew = false;
				}
				catch(Exception ex)
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+ ex.Message,"CmdClearClick","UIVehicleList");
				}
				System.Windows.Forms.Cursor.Current=currentCursor;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"CmdClearClick","UIVehicleList");
			}
		}

		/// <summary>
		/// Opens the details screen for the current row with the DoubleClick operation. Unlike
		/// Modify, it does not write VehicleCode, so the global keeps whatever the last click or
		/// other handler stored.
		/// </summary>
		private void DbgrdVehicleListItemDoubleClicked(object sender, System.EventArgs ne)
		{
			try
			{
				Logger.GetInstance().Log("Item double clicked in the Vehicle List Grid","DbgrdVehicleListItemDoubleClicked","UIVehicleList");
				// A VisibleRowCount of 0 means no row is drawn, as for a site with no vehicles, so
				// the message shows instead.
				if(dbgrdVehicleList.VisibleRowCount==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				// Accepts current indexes up to the last table row: with 5 rows, indexes 0 to 4
				// pass and 5 is refused with the NoRecordsDetails message.
				if(dsVehicleList.Tables["KT_VEHICLE"].Rows.Count!=0 && ((dbgrdVehicleList.CurrentRowIndex <= dsVehicleList.Tables["KT_VEHICLE"].Rows.Count-1)))
				{
					appWindow.Globals.CurrentOperation = "DoubleClick";

					int veh_code = Convert.ToInt32(dbgrdVehicleList[dbgrdVehicleList.CurrentRowIndex,12]);

					UIVehicleDetails uivehDetail = new UIVehicleDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					uivehDetail.Show(ref dsVehicleList,GetOriginalRowId(veh_code));
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"DbgrdVehicleListItemDoubleClicked","UIVehicleList");
			}
		}

		/// <summary>
		/// Records the clicked row's vehicle code in the globals and its table position in
		/// m_igridRowIndex. Indexes outside 0 to rows-1 are ignored without a message.
		/// </summary>
		private void DbgrdVehicleListClicked(object sender, System.EventArgs e)
		{
			try
			{
				if(dbgrdVehicleList.VisibleRowCount==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("VehicleList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				
			//! to perform checks against the rows that are not selected in the grid
				if((dbgrdVehicleList.CurrentRowIndex <=  dsVehicleList.Tables["KT_VEHICLE"].Rows.Count-1) && (dbgrdVehicleList.CurrentRowIndex >= 0))
			{
				Logger.GetInstance().Log("Vehicle list item clicked","DbgrdVehicleListClicked","UIVehicleList");
				
				// Finds the code by the Reference column's name and ordinal, while Modify and
				// double-click read it by the fixed position 12.
				dCol = dsVehicleList.Tables["KT_VEHICLE"].Columns["Reference"];
				if(dCol != null)
				{
					dColIndex = dCol.Ordinal;
					int inVehicleCode = Convert.ToInt32(dbgrdVehicleList[dbgrdVehicleList.CurrentRowIndex,Convert.ToInt32(dColIndex)]);
					appWindow.Globals.VehicleCode = Convert.ToString(inVehicleCode); 

					m_igridRowIndex = GetOriginalRowId(inVehicleCode);
				}
			}
		}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"DbgrdVehicleListClicked","UIVehicleList");
			}
		}

		private void SetToolTip()
		{
			try
			{
				Logger.GetInstance().Log("Setting the tool tip for the various buttons","SetToolTip","UIVehicleList");
				toolTipVehicleList.SetToolTip(cmdAdd,ResourceHandler.GetValue("VehicleList.cmdAddToolTip",Globals.GetInstance().Culture));
				toolTipVehicleList.SetToolTip(cmdDelete,ResourceHandler.GetValue("VehicleList.cmdDeleteToolTip",Globals.GetInstance().Culture));
				toolTipVehicleList.SetToolTip(cmdModify,ResourceHandler.GetValue("VehicleList.cmdModifyToolTip",Globals.GetInstance().Culture));
				// Save gets an empty tooltip, so it shows no hint. The other buttons take their
				// text from the resources for the current culture.
				toolTipVehicleList.SetToolTip(cmdSave,"");
				toolTipVehicleList.SetToolTip(cmdClear,ResourceHandler.GetValue("VehicleList.cmdClearToolTip",Globals.GetInstance().Culture));
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"SetToolTip","UIVehicleList");
			}
		}
		
		//!<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<>>>>>>><<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
			//               For checking a grid image selected The list items index for a grid is not the same as
			//               the index of the row in the dataset therefore to convert the  list item index
			//               into the row index of the dataset the followin function is defined
		//>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>><<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
		private int GetOriginalRowId(int inVehicleCode)
		{
			try
			{
				// Scans the table in row order and returns the first row whose column 12 equals
				// the code, or -1 when none does. With column 12 values 7, 42 and 9, a code of 42
				// gives 1 and a code of 5 gives -1.
				int getOriginalRowId=-1;
				for(int i=0;i<dsVehicleList.Tables["KT_VEHICLE"].Rows.Count;i++)
				{
					// A DBNull or non-numeric value in column 12 makes Convert.ToInt32 throw; the
					// catch then shows the common error and also returns -1.
					if(inVehicleCode ==Convert.ToInt32(dsVehicleList.Tables["KT_VEHICLE"].Rows[i].ItemArray[12]))
					{
						getOriginalRowId = i;
						break;
					}
				}
		
				return getOriginalRowId;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"GetOriginalRowId","UIVehicleList");
				return -1;
			}
		}

		/// <summary>
		/// ! to set the width for the column,title of the datagrid and to set the table style to the datagrid
		/// </summary>
		private void HideColumn()
		{
			try
			{
				Logger.GetInstance().Log("Hiding the extra columns, setting the width, headers and read only property","HideColumn","UIVehicleList");
				// Widths are designed for an 800-pixel-wide screen and scaled by the real width.
				// On a 1280-wide screen the factor is 1.6, so the leading column gets
				// (int)(20*1.6) = 32 and style 1 gets (int)(109*1.6) = 174.
				float width=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
				// Added on the first load only. SetGridStyle keeps tsVehicleList from being rebuilt,
				// and later loads find the style already on the grid.
				if (!dbgrdVehicleList.TableStyles.Contains(tsVehicleList))
					dbgrdVehicleList.TableStyles.Add(tsVehicleList);
				// Styles 1, 2, 4, 5, 10 and 14 are the six shown data columns: each is made
				// read-only, sized, and given the localized headers VehListHeader1 to
				// VehListHeader6 in that order. Indexes run up to 28, so the table needs at least
				// 29 columns including TestColumn; otherwise the catch reports the common error.
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[4].ReadOnly = true;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[5].ReadOnly = true;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[10].ReadOnly = true;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[14].ReadOnly = true;

				dbgrdVehicleList.TableStyles[0].GridColumnStyles[0].Width = (int)(20*(width/800));
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[1].Width = (int)(109*(width/800));
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[2].Width = (int)(132*(width/800));
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[4].Width = (int)(85*(width/800));
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[5].Width = (int)(75*(width/800));
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[10].Width = (int)(98*(width/800));
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[14].Width = (int)(88*(width/800));
				
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("VehicleList.VehListHeader1",Globals.GetInstance().Culture);
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("VehicleList.VehListHeader2",Globals.GetInstance().Culture);
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[4].HeaderText = ResourceHandler.GetValue("VehicleList.VehListHeader3",Globals.GetInstance().Culture);
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[5].HeaderText = ResourceHandler.GetValue("VehicleList.VehListHeader4",Globals.GetInstance().Culture);
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[10].HeaderText = ResourceHandler.GetValue("VehicleList.VehListHeader5",Globals.GetInstance().Culture);
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[14].HeaderText = ResourceHandler.GetValue("VehicleList.VehListHeader6",Globals.GetInstance().Culture);
				
				// Width 0 hides styles 3, 6 to 9, 11 to 13 and 15 to 28. Their data stays in the
				// table for handlers that read by position, such as column 12.
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[3].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[6].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[7].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[8].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[9].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[11].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[12].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[13].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[15].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[16].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[17].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[18].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[19].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[20].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[21].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[22].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[23].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[24].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[25].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[26].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[27].Width = 0;
				dbgrdVehicleList.TableStyles[0].GridColumnStyles[28].Width = 0;

				dbgrdVehicleList.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;

				// Re-points the grid at the table itself. The currency manager's DataView then has
				// AllowNew turned off, removing the blank row for typing a new record.
				dbgrdVehicleList.DataSource = dsVehicleList.Tables["KT_VEHICLE"];

				CurrencyManager cm = (System.Windows.Forms.CurrencyManager) this.appWindow.BindingContext[dbgrdVehicleList.DataSource,dbgrdVehicleList.DataMember];
				((System.Data.DataView)cm.List).AllowNew = false;

			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ ex.Message,"HideColumn","UIVehicleList");
			}
		}

		#region Not used
		private void InitializeComponent()
		{
			// 
			// UIVehicleList
			//
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(496, 350);

			this.Name = "UIVehicleList";
			
			this.Load += new System.EventHandler(this.UIVehicleList_Load);
			
		}
		#endregion


		private void UIVehicleList_Load(object sender, System.EventArgs e)
		{
		}
	}
}
