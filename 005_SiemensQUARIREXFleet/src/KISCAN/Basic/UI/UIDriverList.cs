/*
 * Builds a driver list screen inside three panels handed over by the main window: a navigation bar
 * of Add, Delete, Modify, Clear and Save buttons, a content panel holding a data grid, and a
 * country strip with a site combo box. The constructor lays out the controls and fills the site
 * combo, then calls BindDataGrid, which loads the drivers for the chosen site through BOMasterData
 * into dsDriverList, styles the grid once and hides most of its columns. A site change, Clear, and
 * the concurrency case of Delete reload the same DataSet in place. Clicks store the chosen driver
 * code in appWindow.Globals, and Add, Modify and double-click pass the same panels to
 * UIDriverDetails.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Owns no form. Each control it creates goes into panels owned by the main window, and the
	/// event handlers attached to those controls keep this instance reachable through them.
	/// </summary>
	public class UIDriverList
	{
		#region Class Variables

		internal Button cmdSave;
		internal Button cmdClear;
		internal Button cmdModify;
		internal Button cmdDelete;
		internal Button cmdAdd;
		internal Label lblSite;
		internal ComboBox cboSite;
        /// <summary>
        /// Driver rows for the current site. It is cleared and refilled in place on each reload, so
        /// the grid style built for its first schema keeps matching. BOMasterData and
        /// UIDriverDetails receive it by ref.
        /// </summary>
        private DataSet dsDriverList = null;
        /// <summary>
        /// Site rows filled by DBGlobals.FillSiteCombo. GetSelectedSiteCode reads them back to turn
        /// the combo selection into a site code.
        /// </summary>
        private DataSet dsSite = null;
        /// <summary>
        /// One table style for the whole life of the screen. CreateDataGridStyle fills it once, and
        /// HideColumn adds it to the grid once behind a Contains check.
        /// </summary>
        private System.Windows.Forms.DataGridTableStyle tsDriverList = new System.Windows.Forms.DataGridTableStyle();
		private UIDataGrid dbgrdDriverList;
		MainWindow appWindow;
		private Panel pnlContent;
		private Panel pnlContentNavBar;
		private Panel pnlCountryIdentifier;
		private bool m_bShowTooltip = true;
		/// <summary>
		/// Site text as shown in the combo, seeded from appWindow.Globals.SiteCode. When it is null
		/// or empty, BindDataGrid loads with a fallback code and Add refuses to open the details
		/// screen.
		/// </summary>
		private string m_strSiteID;
		/// <summary>
		/// Site code that matches the combo selection, taken from dsSite. This is the value passed
		/// to GetDriverList.
		/// </summary>
		private string m_strSiteCode = null;
		/// <summary>
		/// Scratch values shared by the click and delete handlers: the kf_drv_code column and its
		/// ordinal, looked up by name on each use.
		/// </summary>
		private DataColumn dCol = null;
		private long dColIndex;
		/// <summary>
		/// Table row index of the driver last clicked or restored from the globals. It is -1 when
		/// the code is not in the table.
		/// </summary>
		private int m_igridRowIndex;
		private System.Drawing.Font m_Font;
		/// <summary>
		/// Business object used for every load and every driver check. CmdDeleteClick replaces it
		/// with a fresh instance, and later loads then use that instance.
		/// </summary>
		private BOMasterData m_drvListBO;
		/// <summary>
		/// Reference reused while building column styles. Only the styles added to tsDriverList
		/// matter after that.
		/// </summary>
		private DataGridColumnStyle GridSeqStyle;
        /// <summary>
        /// The single ToolTip that SetToolTip uses for all five buttons.
        /// </summary>
        private ToolTip toolTipDriverList = new System.Windows.Forms.ToolTip();
		
		#endregion Class Variables

		#region Constructor

		/// <summary>
		/// Method name : UIDriverList
		/// Description : Constructor of UIDriverList class.
		/// </summary>
		public UIDriverList(MainWindow inAppWindow,ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			try
			{                
				Logger.GetInstance().Log("Inside the Constructor for the UIDriverList class", "UIDriverList", "UIDriverList");

				appWindow = inAppWindow;
				pnlContent = inpnlContent;
				pnlContentNavBar = inpnlContentNavBar;
				pnlCountryIdentifier = inpnlCountryIdentifier;
				// Seeds the site text from the globals, so a return to this screen reopens the
				// last site. BindDataGrid later writes the combo text back to the same global.
				m_strSiteID = appWindow.Globals.SiteCode;
                dsDriverList = new DataSet();
                dsSite = new DataSet();
				m_drvListBO = new BOMasterData();
				string fontName = Convert.ToString(Globals.GetInstance().FontName["Content"]);
				float fontSize = (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
				m_Font = new System.Drawing.Font(fontName,fontSize);
				//resourceManager can be used to access resource values from the properties file
				System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(UIDriverList));

				cmdSave = new Button();
				cmdClear = new Button();
				cmdModify = new Button();
				cmdDelete = new Button();
				cmdAdd = new Button();
				dbgrdDriverList = new UIDataGrid();
				lblSite = new Label();
				cboSite = new ComboBox();

				// Layout is suspended on all three panels while controls are added and styled. It
				// is resumed near the end, before the grid is bound.
				pnlContentNavBar.SuspendLayout();
				pnlContent.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(dbgrdDriverList)).BeginInit();
				pnlCountryIdentifier.SuspendLayout();

			#region Assemble Nav Bar

				// Clearing first drops whatever controls another screen left in the shared
				// navigation bar, then this screen's buttons go in.
				pnlContentNavBar.Controls.Clear();
				pnlContentNavBar.Controls.Add(cmdSave);
				pnlContentNavBar.Controls.Add(cmdClear);
				pnlContentNavBar.Controls.Add(cmdModify);
				pnlContentNavBar.Controls.Add(cmdDelete);
				pnlContentNavBar.Controls.Add(cmdAdd);
				
				// 
				// cmdSave
				// 

				fontName = Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]);
				fontSize = (float) Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]);

				// All five buttons use the ContentNavBar font read just above and share a 68 by 40
				// size. Their x positions step by 72 (68 wide plus a 4 pixel gap): Add at 8,
				// Delete at 80, Modify at 152, Save at 224, Clear at 296. Tab indices run 0 to 4
				// in that same left-to-right order.
				cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdSave.Font = new System.Drawing.Font(fontName,fontSize, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				// Icons are loaded from files under the configured icon folder. A missing file
				// makes the Bitmap constructor throw. The outer catch then shows the common error,
				// and the rest of the constructor does not run.
				cmdSave.Image = new Bitmap(appWindow.Globals.IconLocation + "save.ico");
				cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdSave.Location = new System.Drawing.Point(224, 9);
                cmdSave.Name = "cmdSave";
                cmdSave.Size = new System.Drawing.Size(68, 40);
                cmdSave.TabIndex = 3;
                cmdSave.Text = ResourceHandler.GetValue("DriverList.Save", Globals.GetInstance().Culture);
                cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				cmdSave.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
				

				// 
				// cmdClear
				// 

				cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdClear.Font = new System.Drawing.Font(fontName,fontSize, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				cmdClear.Image = new Bitmap(appWindow.Globals.IconLocation + "clear.ico");
				cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdClear.Location = new System.Drawing.Point(296, 9);
                cmdClear.Name = "cmdClear";
                cmdClear.Size = new System.Drawing.Size(68, 40);
                cmdClear.TabIndex = 4;
                cmdClear.Text = ResourceHandler.GetValue("DriverList.Clear", Globals.GetInstance().Culture);
                cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdClear.Click += new System.EventHandler(CmdClearClick);
				cmdClear.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];

				// 
				// cmdModify
				// 

				cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdModify.Font = new System.Drawing.Font(fontName,fontSize, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				cmdModify.Image = new Bitmap(appWindow.Globals.IconLocation + "modify.ico");
				cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdModify.Location = new System.Drawing.Point(152, 9);
                cmdModify.Name = ResourceHandler.GetValue("DriverList.Modify", Globals.GetInstance().Culture);
                cmdModify.Size = new System.Drawing.Size(68, 40);
                cmdModify.TabIndex = 2;
                cmdModify.Text = ResourceHandler.GetValue("DriverList.Modify", Globals.GetInstance().Culture);
                cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdModify.Click += new System.EventHandler(CmdModifyClick);
				cmdModify.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];

				// 
				// cmdDelete
				// 

				cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdDelete.Font = new System.Drawing.Font(fontName,fontSize, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				cmdDelete.Image = new Bitmap(appWindow.Globals.IconLocation + "delete.jpg");
				cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdDelete.Location = new System.Drawing.Point(80, 9);
                cmdDelete.Name = "cmdDelete";
                cmdDelete.Size = new System.Drawing.Size(68, 40);
                cmdDelete.TabIndex = 1;
                cmdDelete.Text = ResourceHandler.GetValue("DriverList.Delete", Globals.GetInstance().Culture);
                cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdDelete.Click += new System.EventHandler(CmdDeleteClick);
				cmdDelete.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];

				// 
				// cmdAdd
				// 

				cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdAdd.Font = new System.Drawing.Font(fontName,fontSize, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				cmdAdd.Image = new Bitmap(appWindow.Globals.IconLocation + "add.ico");
				cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdAdd.Location = new System.Drawing.Point(8, 9);
                cmdAdd.Name = "cmdAdd";
                cmdAdd.Size = new System.Drawing.Size(68, 40);
                cmdAdd.TabIndex = 0;
                cmdAdd.Text = ResourceHandler.GetValue("DriverList.Add", Globals.GetInstance().Culture);
                cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdAdd.Click += new System.EventHandler(CmdAddClick);
				cmdAdd.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];


			#endregion Assemble Nav Bar

			#region Assemble Content Panel

			// The content panel is emptied so that only this screen's grid remains in it.
			pnlContent.Controls.Clear();
			pnlContent.Controls.Add(dbgrdDriverList);
			pnlContent.Location = new System.Drawing.Point(5, 0);

			// 
			// dbgrdDriverList
			// 
			dbgrdDriverList.CaptionVisible = false;
			dbgrdDriverList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// This data member is replaced by the later SetDataBinding calls, which bind to the
			// KT_DRIVER table.
			dbgrdDriverList.DataMember = "Driver";
			dbgrdDriverList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            dbgrdDriverList.Location = new System.Drawing.Point(0, 8);
            dbgrdDriverList.Name = "dbgrdDriverList";
            dbgrdDriverList.Size = new System.Drawing.Size(626, 385);
            dbgrdDriverList.TabIndex = 5;
            // Double-click opens the selected driver's details. A single click only records which
            // driver is selected.
            dbgrdDriverList.DoubleClick += new System.EventHandler(DbgrdDriverListItemDoubleClicked);
            dbgrdDriverList.Click += new System.EventHandler(DbgrdDriverListClicked);
			dbgrdDriverList.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			dbgrdDriverList.BackgroundColor = (System.Drawing.Color)Globals.GetInstance().PanelColour["Content"];
			
		#endregion Assemble Content Panel

		#region Assemble Country Identifier

		pnlCountryIdentifier.Controls.Clear();
		pnlCountryIdentifier.Controls.Add(lblSite);
		pnlCountryIdentifier.Controls.Add(cboSite);
		// 
		// lblSite
		// 
		lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float) Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

        lblSite.Name = "lblSite";
        lblSite.Location = new System.Drawing.Point(453, 13);
        lblSite.Size = new System.Drawing.Size(69, 17);
        lblSite.TabIndex = 16;
        lblSite.Text = ResourceHandler.GetValue("DriverList.Site", Globals.GetInstance().Culture);
        lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
 

		// 
		// cboSite
		// 
		cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float) Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        
        cboSite.MaxLength = 50;
        // DropDownList restricts the combo to the site entries loaded into it; free text cannot be
        // typed.
        cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cboSite.ItemHeight = 16;
        cboSite.Location = new System.Drawing.Point(522, 10);
        cboSite.Size = new System.Drawing.Size(132, 24);
        cboSite.Name = "cboSite";
        cboSite.TabIndex = 6;
        cboSite.Text = m_strSiteID;
        // The handler is attached before FillSiteCombo runs. If filling changes the selection,
        // CboSiteSelectedValueChanged runs at that point.
        cboSite.SelectedValueChanged += new System.EventHandler(CboSiteSelectedValueChanged);

		// Fills the combo and dsSite and returns the selected site's code. If the return is null
		// or dsSite is null, the message for code -151 is shown, but setup continues.
		m_strSiteCode = DBGlobals.FillSiteCombo(cboSite,ref dsSite);

		if (dsSite == null || m_strSiteCode == null)
		{
			MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		#endregion Assemble Country Identifier

		// ResumeLayout(false) forces no layout pass here. The content panel is rescaled at the end
		// of the constructor instead.
		pnlContentNavBar.ResumeLayout(false);
		pnlContent.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(dbgrdDriverList)).EndInit();
		pnlCountryIdentifier.ResumeLayout(false);

			// The grid is bound only after all three panels are assembled. BindDataGrid reads
			// cboSite and the appWindow.Globals values set up above.
			BindDataGrid();

			// A non-blank DriverCode in the globals reselects that driver when the list is built
			// again. The code must parse as an int, or Convert throws into the catch below. A
			// result of -1 (code not in the table) skips the selection.
			if(appWindow.Globals.DriverCode.Trim()!=string.Empty)
			{
				m_igridRowIndex = GetOriginalRowId(Convert.ToInt32(appWindow.Globals.DriverCode));
				if(m_igridRowIndex > 0)
				{
					// Select highlights the row and CurrentRowIndex moves the grid cursor to it.
					// Both take the table row index, which matches the grid row only while the
					// view keeps table order.
					dbgrdDriverList.Select(m_igridRowIndex);
					dbgrdDriverList.CurrentRowIndex = m_igridRowIndex;
				}
			}
			

			// Settings - Show Tooltip
			m_bShowTooltip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);

			// Tooltips are attached only when the Hint setting converts to true. The setting must
			// be a boolean string, or Convert throws into the catch.
			if(m_bShowTooltip)
			{
				SetToolTip();
			}

			cmdAdd.Focus();
			
			// Sets the initial button states; for now this only disables Save.
			ShowButtons();

			// Retrieving Globals from application setttings.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["MDD"]);
				
			// Setting control size and location
			float displayResolutionWidth = Screen.PrimaryScreen.Bounds.Width;
            float displayResolutionHeight = Screen.PrimaryScreen.Bounds.Height;
			// Scales the content panel and its grid from an 800 by 600 layout to the primary
			// screen. At 1024 by 768 both factors are 1.28, so the grid's 626 by 385 size becomes
			// about 801 by 493.
			pnlContent.Scale(new SizeF((float)(displayResolutionWidth/800f),(float)(displayResolutionHeight/600f)));
            

		}
		catch(Exception ee)
		{
			// Any failure during setup shows one generic message and is logged. Controls added
			// before the failure stay in the panels.
			MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			Logger.GetInstance().Log("Error : " + ee.Message, "UIDriverList", "UIDriverList");
		}
		} //endprocedure UIDriverList 

		#endregion Constructor

		#region Arrange Grid

		/// <summary>
		/// Builds the column styles and inserts the leading TestColumn only when the table lacks
		/// that column. dsDriverList.Clear removes rows but keeps columns, so after the first load
		/// TestColumn is always present and every later reload reuses the styles built then. The
		/// DataSet must already hold a table, or Tables[0] throws.
		/// </summary>
		private void SetGridStyle()
		{
            if (!dsDriverList.Tables[0].Columns.Contains("TestColumn"))
            {
                CreateDataGridStyle();
                AddColumn();
            }
			
		}
		/// <summary>
		/// Moves TestColumn to ordinal 0 so each table ordinal matches the style index built by
		/// CreateDataGridStyle: the blank style sits at index 0 and original column k at k+1. This
		/// must run after CreateDataGridStyle, or TestColumn would get a second style.
		/// </summary>
		private void AddColumn()
		{
            dsDriverList.Tables[0].Columns.Add(new DataColumn("TestColumn"));
            dsDriverList.Tables[0].Columns["TestColumn"].SetOrdinal(0);
			// The style applies only to a table named KT_DRIVER, which is the member later passed
			// to SetDataBinding.
			tsDriverList.MappingName = "KT_DRIVER";
		}
		/// <summary>
		/// Adds one ColumnStyle for the leading blank column, then one text column for each loaded
		/// column, using the raw column name as its header. All start 100 wide until HideColumn
		/// resizes them. A table of 33 loaded columns yields 34 styles, indices 0 to 33.
		/// </summary>
		private void CreateDataGridStyle()
		{
			int myWidth = 0;
			GridSeqStyle = new ColumnStyle();
			GridSeqStyle.MappingName = "TestColumn";
			GridSeqStyle.HeaderText = "";
			GridSeqStyle.Width = 100;
			tsDriverList.GridColumnStyles.Add(GridSeqStyle);
            foreach (DataColumn Col in dsDriverList.Tables[0].Columns)
			{
				GridSeqStyle = new DataGridTextBoxColumn();
				GridSeqStyle.MappingName = Col.ColumnName;
				GridSeqStyle.HeaderText = Col.ColumnName;
				GridSeqStyle.Width = 100;
				tsDriverList.GridColumnStyles.Add(GridSeqStyle);
			
			}
		}

		#endregion Arrange Grid

		#region Bind Grid and Clear

		/// <summary> 
		/// Method name : BindDataGrid
		/// Description : Method to bind data in the Driver list grid.
		/// </summary> 
		private void BindDataGrid()
		{
			// Loads the driver list for the current site and binds it. With site text set, the
			// combo's current text and code are used, and the text is written back to
			// appWindow.Globals.SiteCode. With no site text, the stored code is used, falling back
			// to "0" when empty. Both paths then style, bind and format the grid the same way.
			try
			{
				// Keeps the previous cursor so it can be put back after loading.
				Cursor tempCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					Logger.GetInstance().Log("Getting Driver List and binding the data to the driver grid","BindDataGrid","UIDriverList");

					if(m_strSiteID != null && (m_strSiteID != ""))
					{					
						m_strSiteID = cboSite.Text;
						m_strSiteCode = DBGlobals.GetSelectedSiteCode(cboSite, dsSite);
						appWindow.Globals.SiteCode = m_strSiteID;
                        // Mono's DataGrid stops following row changes when its bound list is refilled under it.
                        dbgrdDriverList.DataSource = null;
                        dsDriverList.Clear();
                        int iRetCode = m_drvListBO.GetDriverList(m_strSiteCode, ref dsDriverList);
                        // A non-zero return with a blank site code ends quietly without binding.
                        // Any other non-zero return shows the error for code -161 and still binds
                        // whatever the DataSet holds.
                        if (iRetCode != 0 && m_strSiteCode.Trim() == "")
						{
							return;
						}
						else if (iRetCode != 0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-161, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						SetGridStyle();
						dbgrdDriverList.SetDataBinding(dsDriverList,"KT_DRIVER");
						HideColumn();
					}
					else if (m_strSiteID == null || m_strSiteID == "")
					{
                        // A missing code becomes "0", so GetDriverList always receives a value in
                        // this branch.
                        if (m_strSiteCode == "" || m_strSiteCode == null || m_strSiteCode.Length == 0)
                            m_strSiteCode = "0";

                        dbgrdDriverList.DataSource = null;
                        dsDriverList.Clear();
                        int iRetCode = m_drvListBO.GetDriverList(m_strSiteCode, ref dsDriverList);
                        if (iRetCode != 0 && m_strSiteCode.Trim() == "")
						{
							return;
						}
						else if (iRetCode != 0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-161, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						// Styling and binding failures in this branch are swallowed, with no
						// message and no log entry.
						try
						{
							SetGridStyle();
							dbgrdDriverList.SetDataBinding(dsDriverList,"KT_DRIVER");
							HideColumn();
						}
						catch(Exception e)
						{
							string strError = e.Message;
						}
					}
				}
				catch(Exception ee)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : " + ee.Message, "BindDataGrid", "UIDriverList");
				}
				Cursor.Current = tempCursor;
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "BindDataGrid", "UIDriverList");
			}

		} //endprocedure BindDataGrid
		
		/// <summary> 
		/// Method name : CboSiteSelectedValueChanged
		/// Description : Method to handle the value change in Site combo.
		/// </summary> 
		private void CboSiteSelectedValueChanged(object sender, EventArgs e)
		{
			// Reacts to a site change only when m_strSiteID is non-null. It reads the new site
			// text and code, stores them in appWindow.Globals and the session's Site entry, and
			// reloads dsDriverList. Unlike BindDataGrid, it binds only after a successful load and
			// does not call HideColumn. The table style that HideColumn already added stays on the
			// grid.
			try
			{
                Cursor tempCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
				{
					Logger.GetInstance().Log("Function called by the user changing the selected site", "CboSiteSelectedValueChanged", "UIDriverList");

					if(m_strSiteID != null)
					{
						m_strSiteID = cboSite.Text;
						m_strSiteCode = DBGlobals.GetSelectedSiteCode(cboSite, dsSite);
						
						appWindow.Globals.SiteCode = m_strSiteID;
						Globals.GetInstance().SessionInfo["Site"] = m_strSiteCode;

                        dbgrdDriverList.DataSource = null;
                        dsDriverList.Clear();
                        int iRetCode = m_drvListBO.GetDriverList(m_strSiteCode, ref dsDriverList);
                        if (iRetCode != 0 && m_strSiteCode.Trim() == "")
						{
							return;
						}
						else if (iRetCode != 0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-161, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						else
						{
						SetGridStyle();
                            dbgrdDriverList.SetDataBinding(dsDriverList, "KT_DRIVER");
							// After SetDataBinding, the source is switched to the table itself and
							// the new-row line is turned off through the list's DataView, in the
							// same way HideColumn does it.
							Globals.GetInstance().SessionInfo["Site"] = m_strSiteCode;
							dbgrdDriverList.DataSource = dsDriverList.Tables["KT_DRIVER"];
							CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdDriverList.DataSource,dbgrdDriverList.DataMember];
							((DataView)cm.List).AllowNew = false;
						}
					}
				}
				catch(Exception ee)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : " + ee.Message, "CboSiteSelectedValueChanged", "UIDriverList");
				}
				Cursor.Current = tempCursor;
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "CboSiteSelectedValueChanged", "UIDriverList");
			}

		} //endprocedure CboSiteSelectedValueChanged

		#endregion Bind Grid and Clear

		#region Buttons

		/// <summary> 
		/// Method name : ShowButtons
		/// Description : Method to set the state of the nav buttons on the list screen.
		/// </summary>
		private void ShowButtons()
		{
			// Only Save is changed: it starts disabled on the list screen.
			try
			{
				Logger.GetInstance().Log("Function called to show the buttons based on the previous operation", "ShowButtons", "UIDriverList");

				cmdSave.Enabled = false;
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "ShowButtons", "UIDriverList");
			}

		} //endprocedure ShowButtons
		
		/// <summary> 
		/// Method name : CmdAddClick
		/// Description : Event Handler for add button.
		/// </summary>
		private void CmdAddClick(object sender, EventArgs e)
		{
			try
			{
				// Without a site, the details screen is not opened.
				if (m_strSiteID == "" || m_strSiteID == null)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.NoSite", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}

				Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UIDriverList");
				
				// UIDriverDetails receives the operation name and the cleared driver code through
				// appWindow.Globals, and the same three panels by ref.
				appWindow.Globals.CurrentOperation = "Add";
				// A new driver has no code yet: nothing of the driver clicked before is loaded for it.
				appWindow.Globals.DriverCode = "";
				UIDriverDetails uiDriverDetails = new UIDriverDetails(appWindow,ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "CmdAddClick", "UIDriverList");
			}

		} //endprocedure CmdAddClick

		/// <summary> 
		/// Method name : CmdDeleteClick
		/// Description : Event Handler for delete button.
		/// </summary>
		private void CmdDeleteClick(object sender, EventArgs e)
		{
			try
			{
				// strAnswer stands in for a Yes when no group confirmation is needed, because
				// result may be overwritten by the group question.
				string strAnswer = "No";
				Logger.GetInstance().Log("Delete button clicked", "CmdDeleteClick", "UIDriverList");
				// Deleting needs at least one row and a current row of 0 or more. Otherwise the
				// no-records message is shown.
				if(dsDriverList.Tables["KT_DRIVER"].Rows.Count!= 0)
				{
					if(dbgrdDriverList.CurrentRowIndex >= 0)
					{
						DialogResult result = MessageBox.Show(ResourceHandler.GetValue("DriverList.DeleteQuestion", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						// DialogResult values are compared by their names, which gives the same
						// result as comparing the enum values.
						if (result.ToString() == DialogResult.Yes.ToString())
						{
							int iDriverCode = -1;
							// The driver code is read from the grid cell at the kf_drv_code
							// column's ordinal. If that column is absent, iDriverCode stays -1 and
							// the checks below run with -1.
							dCol = dsDriverList.Tables["KT_DRIVER"].Columns["kf_drv_code"];
							if (dCol != null)
							{
								dColIndex = dCol.Ordinal;
								iDriverCode = Convert.ToInt32(dbgrdDriverList[dbgrdDriverList.CurrentRowIndex, Convert.ToInt32(dColIndex)]);
							}
							string strCardSN = "";
							string strDriverName = "";
							// A fresh business object replaces the field and serves all later
							// calls, including later list loads.
							m_drvListBO = new BOMasterData();
							// A return of 0 from CheckHoursLawRun lets deletion continue. Any
							// other value shows the hours-law message, with %1 replaced by the
							// driver name and %2 by the card serial, both filled in by the call.
							if (m_drvListBO.CheckHoursLawRun(iDriverCode, ref strCardSN, ref strDriverName) == 0)
							{
							    
								// The code is stored in the globals before the checks run, so it
								// stays there even when a check below stops the deletion.
								appWindow.Globals.DriverCode =Convert.ToString(iDriverCode);
                                // Checks run in this order. A file in process (non-zero) stops
                                // with a message, and so does an archive file (1). A driver-group
                                // link (1) asks for a second confirmation.
                                if (m_drvListBO.CheckFileStatusDriver(Convert.ToInt32(appWindow.Globals.DriverCode))!=0)
                                {
                                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.FileInProcessDriver", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
                                    return;                              
                                }
													
								if(m_drvListBO.CheckAssociatedDrvArchiveFile(Convert.ToInt32(appWindow.Globals.DriverCode)) == 1)
								{
									MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ArchiveFile", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
									return;
								}

								if(m_drvListBO.CheckDriverGrpAssignedtoDriver(Convert.ToInt32(appWindow.Globals.DriverCode)) == 1)
								{
									result = MessageBox.Show(ResourceHandler.GetValue("DriverDetails.DeleteDrvGrpAssociation", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo,MessageBoxIcon.Question);
								}
								else
								{
									strAnswer = DialogResult.Yes.ToString();
								}
								// Continues if the group question was answered Yes. It also
								// continues when there was no group question, because strAnswer is
								// then Yes and result still holds the first Yes.
								if (result.ToString() == DialogResult.Yes.ToString() || strAnswer == DialogResult.Yes.ToString())
								{	
									// Without assigned charts, the driver is deleted directly.
									// With charts, the user must agree to move them, and deletion
									// follows only when MoveChartForDeleteDriver returns 0.
									if (!(m_drvListBO.CheckDriverAssignedChart(Convert.ToInt32(appWindow.Globals.DriverCode)) == 1))
									{			
										// DeleteDriver receives dsDriverList by ref. A return of 0
										// shows success. A return of -200 shows the message under
										// the concurrency key and reloads the list. Any other
										// value shows the error for code -162.
										int retValue = m_drvListBO.DeleteDriver(Convert.ToInt32(appWindow.Globals.DriverCode), ref dsDriverList);
										
										if (retValue == 0)
										{
											MessageBox.Show(ResourceHandler.GetValue("DriverList.DeleteSuccess", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
										}
										else if (retValue == -200)
										{	
											MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
											BindDataGrid();
										}
										else
										{
											MessageBox.Show(ErrorHandler.GetErrorMessage(-162, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
										}
									}
									else
									{						
										DialogResult moveresult = MessageBox.Show(ResourceHandler.GetValue("DriverList.ChartsAssigned", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
										if(moveresult.ToString() == DialogResult.Yes.ToString())
										{
											if(m_drvListBO.MoveChartForDeleteDriver(Convert.ToInt32(appWindow.Globals.DriverCode))== 0)
											{
												int retValue = m_drvListBO.DeleteDriver(Convert.ToInt32(appWindow.Globals.DriverCode), ref dsDriverList);
												
												if (retValue == 0)
												{
													MessageBox.Show(ResourceHandler.GetValue("DriverList.DeleteSuccess", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
												}
												else
												{
													// This path has no -200 case: any non-zero return
													// shows the -162 error.
													MessageBox.Show(ErrorHandler.GetErrorMessage(-162, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
												}
											}
										
										}
									}
								}
							}
							else
							{
								string strHoursLaw = ResourceHandler.GetValue("DriverDetails.HourLawEngineDriverDeletion", Globals.GetInstance().Culture);
								strHoursLaw = strHoursLaw.Replace("%1", strDriverName);
								strHoursLaw = strHoursLaw.Replace("%2", strCardSN);
								MessageBox.Show(strHoursLaw,ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDelete", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDelete", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}

			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "CmdDeleteClick", "UIDriverList");
			}

		} //endprocedure CmdDeleteClick
		
		/// <summary> 
		/// Method name : CmdModifyClick
		/// Description : Event Handler for Modify button.
		/// </summary>
		private void CmdModifyClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UIDriverList");			

				// Modify needs at least one row. The driver code comes from grid column 26, the
				// same index GetOriginalRowId reads from the table.
				if(dsDriverList.Tables["KT_DRIVER"].Rows.Count!= 0)
				{

					appWindow.Globals.CurrentOperation = "Modify";
					// Index 26 counts the leading TestColumn, so it is the loaded column at
					// ordinal 25 before TestColumn was inserted. HideColumn gives it zero width,
					// so the code is read from a hidden cell.
					int iDriverCode = Convert.ToInt32(dbgrdDriverList[dbgrdDriverList.CurrentRowIndex, 26]);
					appWindow.Globals.DriverCode = iDriverCode.ToString();
					UIDriverDetails uiDriverDetails = new UIDriverDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					// Show receives the table row index of that driver, or -1 if the driver is not
					// found.
					uiDriverDetails.Show(ref dsDriverList,GetOriginalRowId(iDriverCode));
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsModify", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "CmdModifyClick", "UIDriverList");
			}

		} //endprocedure CmdModifyClick

		/// <summary> 
		/// Method name : CmdClearClick
		/// Description : Event Handler for Clear button.
		/// </summary>
		private void CmdClearClick(object sender, EventArgs e)
		{
			// Reloads the list for the site selected in the combo, leaving m_strSiteID and the
			// site in the globals unchanged. It then rebuilds the content panel around the same
			// grid instance.
			try
			{
				Logger.GetInstance().Log("Clear button clicked", "CmdClearClick", "UIDriverList");
				{
					Cursor tempCursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						dbgrdDriverList.DataSource = null;
						dsDriverList.Clear();
                        m_strSiteCode = DBGlobals.GetSelectedSiteCode(cboSite, dsSite);
                        int iRetCode = m_drvListBO.GetDriverList(m_strSiteCode, ref dsDriverList);
                        if (iRetCode != 0 && m_strSiteCode.Trim() == "")
						{
							return;
						}
						else if (iRetCode != 0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(-161, Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						// The panel is emptied and the grid re-added around the binding. This also
						// drops anything else placed into pnlContent in the meantime.
						pnlContent.SuspendLayout();
						pnlContent.Controls.Clear();
						SetGridStyle();
						dbgrdDriverList.SetDataBinding(dsDriverList,"KT_DRIVER");
						pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] {dbgrdDriverList});
						pnlContent.ResumeLayout(false);
						// Binding is redone directly to the table, with AllowNew turned off.
						// HideColumn is not called, so widths and headers come from the existing
						// table style.
						dbgrdDriverList.DataSource = dsDriverList.Tables["KT_DRIVER"];
						CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdDriverList.DataSource,dbgrdDriverList.DataMember];
						((DataView)cm.List).AllowNew = false;
					}
					catch(Exception ee)
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						Logger.GetInstance().Log("Error : " + ee.Message, "CmdClearClick", "UIDriverList");
					}
					Cursor.Current = tempCursor;
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "CmdClearClick", "UIDriverList");
			}
		} //endprocedure CmdClearClick
		
		#endregion Buttons

		#region Event Handlers

		/// <summary> 
		/// Method name : DbgrdDriverListItemDoubleClicked
		/// Description : Event Handler for Double clicking on the grid.
		/// </summary>
		private void DbgrdDriverListItemDoubleClicked(object sender, EventArgs e)
		{
			// Requires visible rows and a current row inside the table. It sets CurrentOperation
			// to DoubleClick but does not write DriverCode itself.
			try
			{
				Logger.GetInstance().Log("Item double clicked in the Driver List grid", "DbgrdDriverListItemDoubleClicked", "UIDriverList");

				if (dbgrdDriverList.VisibleRowCount == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDetails", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}

				if(dsDriverList.Tables["KT_DRIVER"].Rows.Count!= 0)
				{
					// CurrentRowIndex must be at most Rows.Count minus 1. With 10 rows, index 9
					// passes and index 10 shows the no-records message.
					if(dbgrdDriverList.CurrentRowIndex <= dsDriverList.Tables["KT_DRIVER"].Rows.Count - 1)
					{
						appWindow.Globals.CurrentOperation = "DoubleClick";
						int iDriverCode = Convert.ToInt32(dbgrdDriverList[dbgrdDriverList.CurrentRowIndex, 26]);
						UIDriverDetails uiDriverDetails = new UIDriverDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);						
						uiDriverDetails.Show(ref dsDriverList,GetOriginalRowId(iDriverCode));
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDetails", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDetails", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "DbgrdDriverListItemDoubleClicked", "UIDriverList");
			}

		} //endprocedure DbgrdDriverListItemDoubleClicked
		
		/// <summary> 
		/// Method name : DbgrdDriverListClicked
		/// Description : Event Handler for Clicking on the grid.
		/// </summary>
		private void DbgrdDriverListClicked(object sender,EventArgs e)
		{
			try
			{
				// This is done as a quick solution for a unusual phenomena occuring with Datagrids
				if (dbgrdDriverList.VisibleRowCount == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDetails", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}

				// The row index must lie between 0 and Rows.Count - 1 before the code cell is
				// read.
				if((dbgrdDriverList.CurrentRowIndex <= dsDriverList.Tables["KT_DRIVER"].Rows.Count - 1) && dbgrdDriverList.CurrentRowIndex >=0)
				{
					Logger.GetInstance().Log("Item clicked in the Driver List grid", "DbgrdDriverListItemDoubleClicked", "UIDriverList");

					// The code is found by column name here. appWindow.Globals.DriverCode and
					// m_igridRowIndex follow the click, so the constructor of a new UIDriverList
					// can reselect this driver.
					dCol = dsDriverList.Tables["KT_DRIVER"].Columns["kf_drv_code"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						int iDriverCode = Convert.ToInt32(dbgrdDriverList[dbgrdDriverList.CurrentRowIndex, Convert.ToInt32(dColIndex)]);
						appWindow.Globals.DriverCode = Convert.ToString(iDriverCode);
						m_igridRowIndex = GetOriginalRowId(iDriverCode);
					}
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "DbgrdDriverListClicked", "UIDriverList");
			}

		} //endprocedure DbgrdDriverListClicked

		#endregion Event Handlers

		#region Other Functions

		/// <summary> 
		/// Method name : HideColumn
		/// Description : Method to hide the unwanted columns in the grid.
		/// </summary>
		private void HideColumn()
		{
			// Formats the grid through style indices fixed against the loaded layout. The table
			// must yield at least 34 styles (indices 0 to 33). Otherwise an index throws into the
			// catch after part of the formatting is done.
			try
			{
				Logger.GetInstance().Log("Function called to hide the columns, set their width and make them Read Only", "HideColumn", "UIDriverList");
				float displayResolutionWidth = Screen.PrimaryScreen.Bounds.Width;

                // The shared style is added only once. Below, TableStyles[0] is used as that
                // style.
                if (!dbgrdDriverList.TableStyles.Contains(tsDriverList))
                    dbgrdDriverList.TableStyles.Add(tsDriverList);
				//Edit Captions
				dbgrdDriverList.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				// Index 0 is the blank lead column. Indices 1 to 6 and 28 are the visible columns:
				// they are read-only and get the localized headers set below.
				dbgrdDriverList.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[4].ReadOnly = true;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[5].ReadOnly = true;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[6].ReadOnly = true;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[28].ReadOnly = true;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("DriverList.DrvListgrdHeader1", Globals.GetInstance().Culture);
				dbgrdDriverList.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("DriverList.DrvListgrdHeader2", Globals.GetInstance().Culture);
				dbgrdDriverList.TableStyles[0].GridColumnStyles[3].HeaderText = ResourceHandler.GetValue("DriverList.DrvListgrdHeader3", Globals.GetInstance().Culture);
				dbgrdDriverList.TableStyles[0].GridColumnStyles[4].HeaderText = ResourceHandler.GetValue("DriverList.DrvListgrdHeader4", Globals.GetInstance().Culture);
				dbgrdDriverList.TableStyles[0].GridColumnStyles[5].HeaderText = ResourceHandler.GetValue("DriverList.DrvListgrdHeader5", Globals.GetInstance().Culture);
				dbgrdDriverList.TableStyles[0].GridColumnStyles[6].HeaderText = ResourceHandler.GetValue("DriverList.DrvListgrdHeader6", Globals.GetInstance().Culture);
				dbgrdDriverList.TableStyles[0].GridColumnStyles[28].HeaderText = ResourceHandler.GetValue("DriverList.DrvListgrdHeader7", Globals.GetInstance().Culture);

                
				// Widths are designed for an 800 pixel screen and scale with the actual width,
				// truncated to whole pixels. At 1024 wide the factor is 1.28, so 20 becomes 25, 91
				// becomes 116 and 100 becomes 128.
				dbgrdDriverList.TableStyles[0].GridColumnStyles[0].Width = (int)(20 * (displayResolutionWidth / (float)800));
				dbgrdDriverList.TableStyles[0].GridColumnStyles[1].Width = (int)(55 * (displayResolutionWidth / (float)800));
				dbgrdDriverList.TableStyles[0].GridColumnStyles[2].Width = (int)(100 * (displayResolutionWidth / (float)800));
				dbgrdDriverList.TableStyles[0].GridColumnStyles[3].Width = (int)(100 * (displayResolutionWidth / (float)800));
				dbgrdDriverList.TableStyles[0].GridColumnStyles[4].Width = (int)(75 * (displayResolutionWidth / (float)800));
				dbgrdDriverList.TableStyles[0].GridColumnStyles[5].Width = (int)(91 * (displayResolutionWidth / (float)800));
				dbgrdDriverList.TableStyles[0].GridColumnStyles[6].Width = (int)(95 * (displayResolutionWidth / (float)800));
				dbgrdDriverList.TableStyles[0].GridColumnStyles[28].Width = (int)(70 * (displayResolutionWidth / (float)800));

				// Zero width hides a column but keeps its style, so indices 7 to 27 and 29 to 33
				// stay in the grid's column numbering. Index 26, read by Modify and double-click,
				// is among them.
				dbgrdDriverList.TableStyles[0].GridColumnStyles[7].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[8].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[9].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[10].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[11].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[12].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[13].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[14].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[15].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[16].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[17].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[18].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[19].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[20].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[21].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[22].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[23].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[24].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[25].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[27].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[26].Width = 0;
				#region CRD_SCPECIAL_CTK
				dbgrdDriverList.TableStyles[0].GridColumnStyles[29].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[30].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[31].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[32].Width = 0;
				dbgrdDriverList.TableStyles[0].GridColumnStyles[33].Width = 0;
				#endregion
				
				dbgrdDriverList.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;
				// Rebinding to the table itself and turning off AllowNew on the CurrencyManager's
				// DataView stops the grid from showing the empty row used for adding.
				dbgrdDriverList.DataSource = dsDriverList.Tables["KT_DRIVER"];
				CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdDriverList.DataSource,dbgrdDriverList.DataMember];
				((DataView)cm.List).AllowNew = false;
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "HideColumn", "UIDriverList");
			}

		} //endprocedure HideColumn

		/// <summary> 
		/// Method name : SetToolTip
		/// Description : Method to set the tool tip to the various buttons.
		/// </summary>
		private void SetToolTip()
		{
			// Attaches localized hints to the buttons through the one ToolTip instance. The
			// constructor calls this only when the Hint setting is on.
			try
			{
				Logger.GetInstance().Log("Setting the tool tip for the various buttons", "SetToolTip", "UIDriverList");

				toolTipDriverList.SetToolTip(cmdAdd, ResourceHandler.GetValue("DriverList.cmdAddToolTip", Globals.GetInstance().Culture));
				toolTipDriverList.SetToolTip(cmdDelete, ResourceHandler.GetValue("DriverList.cmdDeleteToolTip", Globals.GetInstance().Culture));
				toolTipDriverList.SetToolTip(cmdModify, ResourceHandler.GetValue("DriverList.cmdModifyToolTip", Globals.GetInstance().Culture));
				toolTipDriverList.SetToolTip(cmdSave, "");
				toolTipDriverList.SetToolTip(cmdClear, ResourceHandler.GetValue("DriverList.cmdClearToolTip", Globals.GetInstance().Culture));
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "SetToolTip", "UIDriverList");
			}

		} //endprocedure SetToolTip


		/// <summary> 
		/// Method name : GetOriginalRowId
		/// Description : Method to Get the row index of the record in dsDriverList.
		/// Inputs		: The driver code of the driver whose row index 
		///				  is to be returned.
		/// Returns		: The Row index of the driver if found else -1.
		/// </summary>
		private int GetOriginalRowId(int inDriverCode)
		{
			// Scans the table rows in order and returns the index of the first row whose value at
			// ordinal 26 equals the code, or -1 when none does. With codes 5, 9, 9 in rows 0 to 2,
			// a search for 9 returns 1. A null or non-numeric cell throws, which shows the common
			// error and returns -1.
			try
			{
				int irowIndex = -1;
				for(int i=0;i<(dsDriverList.Tables["KT_DRIVER"].Rows.Count);i++)
				{
					if (inDriverCode == Convert.ToInt32(dsDriverList.Tables["KT_DRIVER"].Rows[i].ItemArray[26]))
					{
						irowIndex = i;
						break;
					}
				}
				return irowIndex;
			}
			catch(Exception ee)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ee.Message, "GetOriginalRowId", "UIDriverList");
				return -1;
			}

		} //endprocedure GetOriginalRowId

		#endregion Other Functions

	} //endclass UIDriverList
} //endnamespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.UI
