/*
 * Lists the driver groups in a data grid placed in panels handed in by the main window, with Add,
 * Delete, Modify, Save and Clear buttons on the navigation panel. The constructor builds the
 * controls and wires the handlers. BindDataGrid then fills the KT_DRIVER_CONFIG_GROUP table
 * through BOMasterData, and HideColumn lays out four column styles, the last a zero-width
 * KF_GROUP_ID column. Click, Modify and Delete read that hidden id from grid column 3, store it in
 * appWindow.Globals.DriverGrpID and turn it into a dataset row position with GetOriginalRowId.
 * Add, Modify and double-click hand the same panels to UIDriverGroupDetails; Modify and
 * double-click also pass the shared dataset and that row position. AttachToContentPanel puts the
 * grid and buttons that were already built back into the panels.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI 
{
	using System;
	using System.Drawing;
	using System.Configuration;
	using System.Data;
	using System.Data.OleDb;
	using System.Resources;
	using System.Windows.Forms;

	using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
	using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;

	/// <summary>
	/// Summary description for UIDriverGroupList.
	/// </summary>
	public class UIDriverGroupList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Driver Group List Page
		/// </summary>
		internal System.Windows.Forms.Button cmdSave;
		internal System.Windows.Forms.Button cmdClear;
		internal System.Windows.Forms.Button cmdModify;
		internal System.Windows.Forms.Button cmdDelete;
		internal System.Windows.Forms.Button cmdAdd;
		private UIDataGrid dbgrdDriverGrpList;
		/// <summary>
		/// Scratch values set by the delete and double-click handlers; dColIndex keeps the ordinal
		/// of the column looked up last.
		/// </summary>
		private System.Data.DataColumn dCol;
		private long dColIndex;

		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Panel pnlContentNavBar;
		private System.Windows.Forms.Panel pnlCountryIdentifier;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Declaring the dataset.
		/// </summary>
		private System.Data.DataSet dsDriverGrpList=null;
		/// <summary>
		/// Declaring the tooltip variable.
		/// </summary>
		private Boolean m_bShowTooltip = true;
		/// <summary>
		/// The icon path, Globals.DriverGrpID and the BindingContext are all read through this
		/// window; AttachToContentPanel replaces it with the window passed in.
		/// </summary>
		private MainWindow appWindow = new MainWindow();
		/// <summary>
		/// One table style per form instance; its four column styles decide which columns the grid
		/// shows and in which order.
		/// </summary>
		private DataGridTableStyle tsDrvGrpList = new DataGridTableStyle();
		private ToolTip toolTipDriverList = new ToolTip();
		/// <summary>
		/// Dataset row position of the selected group as returned by GetOriginalRowId, so -1 when
		/// the id matched no row.
		/// </summary>
		private int m_igridRowIndex;
		private System.Drawing.Font m_Font;
		/// <summary>
		/// Business object that fills dsDriverGrpList and performs the deletes; the calls here
		/// treat a return of 0 as success.
		/// </summary>
		private Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer.BOMasterData m_DrvGrpListBO;
		/// <summary>
		/// Replaced in ShowButtons by the global privileges entry stored under "MDG".
		/// </summary>
		private Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges voPrivs = new Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges();

		/// <summary>
		/// Constructor for the UIDriverGroupList class.
		/// </summary>
		public UIDriverGroupList(MainWindow inAppWindow,
			ref System.Windows.Forms.Panel inpnlContent,
			ref System.Windows.Forms.Panel inpnlContentNavBar,ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			// The whole setup, including the data load, runs in one try, so an exception shows the
			// common error and skips every later step, such as reselecting the row, the privilege
			// checks and the scaling.
			try
			{
				Logger.GetInstance().Log("Inside the Constructor for the Driver Group List class","UIDriverGroupList","UIDriverGroupList");
				// The panel references are kept so the button handlers can pass the same panels on
				// to the details screen.
				pnlContent = inpnlContent;
				pnlContentNavBar = inpnlContentNavBar;
				pnlCountryIdentifier = inpnlCountryIdentifier;
				Logger.GetInstance().Log("Creating an object of the Driver Group List Class","UIDriverGroupList","UIDriverGroupList.cs");
				// Created before BindDataGrid runs, because BindDataGrid clears and refills this
				// dataset in place rather than making a new one.
				dsDriverGrpList = new DataSet();
				m_DrvGrpListBO = new Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer.BOMasterData();
				String strFontName = Convert.ToString(Globals.GetInstance().FontName["Content"]);
				Single fontSize = (Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
				m_Font = new Font(strFontName,fontSize); 
				Logger.GetInstance().Log("Set the font size as "+m_Font,"UIDriverGroupList","UIDriverGroupList.cs");
				//Do not remove this line. It is required to make sure that this component is loaded from proper library thatcomes with .net framework.
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UISiteList));
				dbgrdDriverGrpList = new UIDataGrid();
				cmdSave = new System.Windows.Forms.Button();
				cmdClear = new System.Windows.Forms.Button();
				cmdModify = new System.Windows.Forms.Button();
				cmdDelete = new System.Windows.Forms.Button();
				cmdAdd = new System.Windows.Forms.Button();
				// Layout is suspended on all three panels while their controls are replaced, and
				// resumed together after EndInit further down.
				inpnlContent.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(dbgrdDriverGrpList)).BeginInit();
				inpnlContentNavBar.SuspendLayout();
				inpnlCountryIdentifier.SuspendLayout();

				pnlContent.Location = new System.Drawing.Point(5,0);

				// Clearing first removes whatever the previous screen put in the shared content
				// panel, so the grid is its only control.
				inpnlContent.Controls.Clear();
				inpnlContent.Controls.Add(dbgrdDriverGrpList);
				
				//
				// dbgrdDriverGrpList
				//
				dbgrdDriverGrpList.CaptionVisible = false;
				dbgrdDriverGrpList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

				dbgrdDriverGrpList.DataMember = "";
				dbgrdDriverGrpList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				dbgrdDriverGrpList.Location = new System.Drawing.Point(0,8);
				dbgrdDriverGrpList.Name = "dbgrdDriverGrpList";
				dbgrdDriverGrpList.Size = new System.Drawing.Size(626, 385);
				dbgrdDriverGrpList.TabIndex = 5;
				// A double-click opens the selected group's details, while a single click only
				// records which group is selected.
				dbgrdDriverGrpList.DoubleClick+=new EventHandler(dbgrdDriverGrpListItemDoubleClicked);
				dbgrdDriverGrpList.Click+=new EventHandler(dbgrdDriverGrpListClicked);
				dbgrdDriverGrpList.ForeColor			= (Color)Globals.GetInstance().FontColour["Content"];
				dbgrdDriverGrpList.BackgroundColor		= (Color)Globals.GetInstance().PanelColour["Content"];

				// The navigation panel is emptied before the five buttons are added, so buttons
				// from the previous screen do not remain.
				inpnlContentNavBar.Controls.Clear();
				
				inpnlContentNavBar.Controls.Add(cmdSave);
				inpnlContentNavBar.Controls.Add(cmdClear);
				inpnlContentNavBar.Controls.Add(cmdModify);
				inpnlContentNavBar.Controls.Add(cmdDelete);
				inpnlContentNavBar.Controls.Add(cmdAdd);
				
				//
				// cmdSave
				//		 
				this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				// Icons load by file name from the configured icon folder; a missing file makes
				// the Bitmap constructor throw, which aborts the rest of the setup through the
				// catch.
				this.cmdSave.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation+"save.ico");
				this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdSave.Location = new System.Drawing.Point(232, 7);
				this.cmdSave.Name = "cmdSave";
				this.cmdSave.Size = new System.Drawing.Size(68, 40);
				this.cmdSave.TabIndex = 3;
				this.cmdSave.Text = ResourceHandler.GetValue("SiteList.Save",Globals.GetInstance().Culture);
				this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Save starts disabled and no Click handler is attached to it here; ShowButtons
				// sets it disabled again.
				this.cmdSave.Enabled = false;
				this.cmdSave.ForeColor					= (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			
				//
				// cmdClear
				//
				this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdClear.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdClear.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation+"clear.ico");
				this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdClear.Location = new System.Drawing.Point(304, 7);
				this.cmdClear.Name = "cmdClear";
				this.cmdClear.Size = new System.Drawing.Size(68, 40);
				this.cmdClear.TabIndex = 4;
				this.cmdClear.Text = ResourceHandler.GetValue("SiteList.Clear",Globals.GetInstance().Culture);
				this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
				this.cmdClear.ForeColor					= (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				
				//
				// cmdModify
				//
				this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdModify.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdModify.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation+"modify.ico");
				this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdModify.Location = new System.Drawing.Point(160, 7);
				this.cmdModify.Name = "cmdModify";
				this.cmdModify.Size = new System.Drawing.Size(68, 40);
				this.cmdModify.TabIndex = 2;
				this.cmdModify.Text = ResourceHandler.GetValue("SiteList.Modify",Globals.GetInstance().Culture);
				this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
				this.cmdModify.ForeColor				= (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				
				//
				// cmdDelete
				//
				this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdDelete.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdDelete.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation+"delete.jpg");
				this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdDelete.Location = new System.Drawing.Point(88, 7);
				this.cmdDelete.Name = "cmdDelete";
				this.cmdDelete.Size = new System.Drawing.Size(68, 40);
				this.cmdDelete.TabIndex = 1;
				this.cmdDelete.Text = ResourceHandler.GetValue("SiteList.Delete",Globals.GetInstance().Culture);
				this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
				this.cmdDelete.ForeColor				= (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				
				//
				// cmdAdd
				//
				this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdAdd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdAdd.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation+"add.ico");
				this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				// Buttons sit 72 px apart (68 px wide plus a 4 px gap): Add at 16, Delete 88,
				// Modify 160, Save 232, Clear 304, in the same order as tab indexes 0 to 4.
				this.cmdAdd.Location = new System.Drawing.Point(16, 7);
				this.cmdAdd.Name = "cmdAdd";
				this.cmdAdd.Size = new System.Drawing.Size(68, 40);
				this.cmdAdd.TabIndex = 0;
				this.cmdAdd.Text = ResourceHandler.GetValue("SiteList.Add",Globals.GetInstance().Culture);
				this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
				this.cmdAdd.ForeColor					= (Color)Globals.GetInstance().FontColour["ContentNavBar"];

				// The form's own size and title are set, although its controls were placed in the
				// caller's panels rather than on this form.
				AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				ClientSize = new System.Drawing.Size(1028, 585);
				this.Name = "UIDriverGroupList";		
				this.Text = "TISOffice";
				inpnlContent.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(dbgrdDriverGrpList)).EndInit();
				inpnlContentNavBar.ResumeLayout(false);
				inpnlCountryIdentifier.ResumeLayout(false);
				this.ResumeLayout(false);

				//Bind the datags
				BindDataGrid();

				// To retain the selected row index for Driver Group List after 
				// the user pressing back button
				if (!string.IsNullOrEmpty(appWindow.Globals.DriverGrpID))	//BT Code - 15/03/2006
				{
					// If the Driver Group ID is not null then get the row ID of the driver grp list table by 
					// passing the driver group number to the retain button press method
					m_igridRowIndex = GetOriginalRowId((Convert.ToInt32(appWindow.Globals.DriverGrpID)));
					// Only an index above 0 is applied. For example, a stored id found at dataset
					// position 3 selects row 3 and makes it current, while -1 (id not found)
					// leaves the grid on its default row.
					if(m_igridRowIndex > 0)
					{
						dbgrdDriverGrpList.Select(m_igridRowIndex);
						dbgrdDriverGrpList.CurrentRowIndex = m_igridRowIndex;
					}
				}
		
				// Focus goes to Add, the first button in tab order.
				cmdAdd.Focus();
				//Show buttons
				ShowButtons();

				//Code to set the help context for driver group list
				Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["MDG"]);

				//Code to set the tooltip for the button controls	
				Boolean isHintSelected = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				// Tooltips are set only when the "Hint" setting converts to true; otherwise the
				// buttons keep no hint text.
				if(isHintSelected)
				{
					SetToolTip();
				}

				
				// Scale factors are taken against an 800x600 base: a 1024x768 screen gives
				// SizeF(1.28, 1.28), which enlarges the content panel and the grid in it by 28% in
				// both directions.
				float currentWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
				float currentHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

				inpnlContent.Scale(new SizeF(currentWidth / 800f,currentHeight / 600f));
			}
			catch(Exception err)
			{
				// Any failure during construction ends here, after the message and log entry; the
				// form object still exists with whatever controls were already placed.
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"UIDriverGroupList","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from the finalizer,
			// before the base form releases its own resources.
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
		/// Attach the User interface to the Panels available in the
		/// HomePage.
		/// </summary>
		/// <param name="inAppWindow"> MainWindow Object.</param>
		/// <param name="inPanelContent"> Content panel.</param>
		/// <param name="inPanelContentNavigation"> Navigation panel in the content panel.</param>
		/// <param name="inPanelCountryIdentifier"> Panel for the displaying the country.</param>
		public void AttachToContentPanel(MainWindow inAppWindow,
			ref System.Windows.Forms.Panel inPanelContent,
			ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			//Code to set the help context for driver group list
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["MDG"]);

			// Unlike the constructor, this reuses the grid and buttons already built and only
			// moves them into the panels given; no data is reloaded, so the grid shows the dataset
			// as it was last left.
			pnlContent = inPanelContent;
			pnlContentNavBar = inPanelContentNavigation;
			pnlCountryIdentifier = inPanelCountryIdentifier;
			appWindow = inAppWindow;

			//Clear the search panel
			inPanelCountryIdentifier.SuspendLayout();
			// The country identifier panel is emptied, so nothing from the previous screen stays
			// there.
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			//Add the data grid to panel
			inPanelContent.Controls.Add(dbgrdDriverGrpList);
			
			inPanelContent.ResumeLayout();

			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			//Add the controls to the navigation panel
			inPanelContentNavigation.Controls.Add(cmdAdd);
			inPanelContentNavigation.Controls.Add(cmdModify);
			inPanelContentNavigation.Controls.Add(cmdDelete);
			inPanelContentNavigation.Controls.Add(cmdClear);
			inPanelContentNavigation.Controls.Add(cmdSave);	
			inPanelContentNavigation.ResumeLayout();

			// Tooltips are applied again in case the hint setting was switched on after
			// construction; the shared ToolTip overwrites each button's earlier text.
			Boolean isHintSelected = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			if(isHintSelected)
			{
				SetToolTip();
			}
		}
	
		/// <summary>
		/// Bind the data to the data grid.
		/// </summary>
		private void BindDataGrid()
		{
			try
			{
				Logger.GetInstance().Log("Getting Driver Group Panel List","BindDataGrid","UIDriverGroupList");
				// DataSet.Clear removes the rows of every table but keeps their schema, so the
				// refill lands in the same table the grid is bound to.
				dsDriverGrpList.Clear();
				// The dataset goes by ref, and the binding below uses whatever reference the
				// business object leaves in the field.
				int returnValue = m_DrvGrpListBO.GetDrvGrpList(ref dsDriverGrpList);
				// A non-zero result only shows a message and logs; binding still goes ahead, so
				// the grid shows whatever rows the dataset holds.
				if(returnValue != 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Could not get Driver Group List","BindDataGrid","UIDriverGroupList.cs");
				}
				// Sets the table name as the grid's DataMember, which HideColumn copies into the
				// table style's MappingName.
				dbgrdDriverGrpList.SetDataBinding(dsDriverGrpList,"KT_DRIVER_CONFIG_GROUP");
				
				// for hiding the columns 
				HideColumn();
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"BindDataGrid","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method called when the cmdAdd is clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">event arg.</param>
		private void CmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UIDriverGroupList");
				// CurrentOperation is set to "Add" before the details screen is built. Add passes
				// no dataset or row position, only the window and the shared panels.
				appWindow.Globals.CurrentOperation = "Add";
				// The details object is not kept in any field; building it with the shared panels
				// is the whole action.
				UIDriverGroupDetails uiDriverGroupDetails = new UIDriverGroupDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"CmdAddClick","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method called when the delete button is clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">event arg.</param>
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete button clicked","CmdDeleteClick","UIDriverGrpList");
				// An empty table shows the no-records message instead of asking to delete.
				if(dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count!=0)
				{
					// CurrentRowIndex is -1 when the grid has no current row; the handler then
					// returns without any message.
					if(dbgrdDriverGrpList.CurrentRowIndex < 0)
					{
						return;
					}
					else
					{
						DialogResult result = MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteQuestion"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if(result.ToString()==DialogResult.Yes.ToString())
						{
							// Stays -1 if the table has no KF_GROUP_ID column, and is then stored
							// globally and checked like any other id.
							int DrvGrpID = -1;
							dCol = dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["KF_GROUP_ID"];
							if (dCol != null)
							{
								dColIndex = dCol.Ordinal;
								// Grid column 3 is the zero-width KF_GROUP_ID style added in
								// HideColumn, so the id is read from the current grid row even
								// though it is not visible.
								DrvGrpID = Convert.ToInt32(dbgrdDriverGrpList[dbgrdDriverGrpList.CurrentRowIndex,3]);
							}
							// The id is kept globally so that a later rebuild of this list can
							// reselect the same group.
							appWindow.Globals.DriverGrpID = Convert.ToString(DrvGrpID);
							// A result of 1 leads to a second confirmation before
							// DeleteDriversDrvGrp is called; any other result deletes directly
							// with DeleteDrvGrp.
							int returnValue =  m_DrvGrpListBO.CheckDriverAssignedtoGroup(Convert.ToInt32(appWindow.Globals.DriverGrpID));
							if(returnValue == 1)
							{
								result = MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.DriverAssociation"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
								if(result.ToString()==DialogResult.Yes.ToString())
								{
									// The business layer gets the dataset row position from
									// GetOriginalRowId, not the group id, along with the dataset
									// by ref.
									returnValue = m_DrvGrpListBO.DeleteDriversDrvGrp((GetOriginalRowId(DrvGrpID)),ref dsDriverGrpList);			//delete driver group"DISCAN"
									if(returnValue == 0)
									{
										// After a successful delete, a table with no rows left
										// clears the stored id, so the constructor has nothing
										// stale to reselect.
										if (dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count == 0)// BT Code - 15/03/2006
											appWindow.Globals.DriverGrpID ="";
										Logger.GetInstance().Log("Record deleted successfully","CmdDeleteClick","UIDriverGroupList.cs");
										MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.DeleteSuccess"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Information);
									}
									else if(returnValue == -200)
									{
										// A result of -200 shows the "Conncurrency.delete" message
										// and reloads the list through BindDataGrid. Any other
										// non-zero result shows the text for error -171.
										MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Information);
										BindDataGrid();
									}
									else
									{
										Logger.GetInstance().Log("Record could not be deleted","CmdDeleteClick","UIDriverGroupList.cs");
										MessageBox.Show(ErrorHandler.GetErrorMessage(- 171)," TIS",MessageBoxButtons.OK,MessageBoxIcon.Information);
									}
								}
							}
							else
							{
								// Same row-position argument and the same handling of return codes
								// as the branch above, without asking about drivers.
								returnValue = m_DrvGrpListBO.DeleteDrvGrp((GetOriginalRowId(DrvGrpID)),ref dsDriverGrpList);		//delete driver group"DISCAN"
								if(returnValue == 0)
								{
									if (dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count == 0) // BT Code - 15/03/2006
										appWindow.Globals.DriverGrpID ="";
									Logger.GetInstance().Log("Record deleted successfully","CmdDeleteClick","UIDriverGroupList.cs");
									MessageBox.Show(ResourceHandler.GetValue("DriverGrpDetails.DeleteSuccess"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Information);
								}
								else if(returnValue == -200)
								{
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Information);
									BindDataGrid();
								}
								else
								{
									Logger.GetInstance().Log("Record could not be deleted","CmdDeleteClick","UIDriverGroupList.cs");
									MessageBox.Show(ErrorHandler.GetErrorMessage(- 171)," TIS",MessageBoxButtons.OK,MessageBoxIcon.Information);
								}
							}
						}
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"CmdDeleteClick","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method called when the modify button is clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">event arg.</param>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UIDriverGroupList");
				// Needs at least one row; otherwise the no-records message is shown.
				if(dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count != 0)
				{					
					// The operation mode is set before the details screen is created.
					appWindow.Globals.CurrentOperation = "Modify";
					// The hidden id of the current row is stored globally. GetOriginalRowId then
					// turns it into the row position that the details screen receives, together
					// with the shared dataset.
					int DrvGrpID = Convert.ToInt32(dbgrdDriverGrpList[dbgrdDriverGrpList.CurrentRowIndex,3]);
                    appWindow.Globals.DriverGrpID = Convert.ToString(DrvGrpID);
					UIDriverGroupDetails uiDriverGroupDetails = new UIDriverGroupDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
					uiDriverGroupDetails.Show(ref dsDriverGrpList,GetOriginalRowId(DrvGrpID));
						
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsModify",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"CmdModifyClick","UIDriverGroupList");
			}
		}


		/// <summary>
		/// Method called when the clear button is clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">event arg.</param>
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Clear button clicked","CmdClearClick","UIDriverGroupList");
				// Clear reloads from the business layer rather than emptying the grid: rows are
				// removed and fetched again, and a non-zero result shows the text for error -152
				// but the grid is still rebound.
				dsDriverGrpList.Clear();
				int returnValue = m_DrvGrpListBO.GetDrvGrpList(ref dsDriverGrpList);
				if(returnValue != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage( - 152),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}

				//Reset the datagrid properties and datasource.
				pnlContent.SuspendLayout();
				//BT-code 090706
				pnlContent.Controls.Clear();
				// The grid is taken off the content panel, rebound, and added back before layout
				// resumes.
				dbgrdDriverGrpList.SetDataBinding(dsDriverGrpList,"KT_DRIVER_CONFIG_GROUP");
				//BT-code 090706
				pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] { this.dbgrdDriverGrpList});
				pnlContent.ResumeLayout(false);
				// DataSource is then set to the table itself, as HideColumn also does, while the
				// DataMember stays the table name.
				dbgrdDriverGrpList.DataSource = dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"];
				// The CurrencyManager comes from the main window's BindingContext for the grid's
				// source and member. Its list is a DataView, and AllowNew false stops the grid
				// from offering a blank new row.
				CurrencyManager currencyManager1 = (CurrencyManager)appWindow.BindingContext[dbgrdDriverGrpList.DataSource, dbgrdDriverGrpList.DataMember];
				((System.Data.DataView)currencyManager1.List).AllowNew = false;
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError"),ResourceHandler.GetValue("Global.AppName"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"CmdClearClick","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method called when the data grid is double clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="ne">event arg.</param>
		private void dbgrdDriverGrpListItemDoubleClicked(object sender, System.EventArgs ne)
		{
			
			try
			{
				Logger.GetInstance().Log("DBGrid double clicked","dbgrdDriverGrpListItemDoubleClicked","UIDriverGroupList");
				// Runs only when rows exist and the current index is inside the table; with 5
				// rows, indexes 0 to 4 pass and anything else shows the no-records message.
				if(dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count != 0 && dbgrdDriverGrpList.CurrentRowIndex <= dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count-1)
				{
					// The Code column is looked up by name in the table schema; a table without it
					// makes the double-click do nothing.
					dCol = dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Columns["Code"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// A row whose Code value is an empty string opens nothing.
						if(dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[dbgrdDriverGrpList.CurrentRowIndex].ItemArray[dColIndex].ToString()!="")
						{
							// Unlike Modify, this path does not store the id in
							// Globals.DriverGrpID before opening the details screen.
							appWindow.Globals.CurrentOperation = "DoubleClick";
							int DrvGrpID = Convert.ToInt32(dbgrdDriverGrpList[dbgrdDriverGrpList.CurrentRowIndex,3]);
							UIDriverGroupDetails uiDriverGroupDetails = new UIDriverGroupDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
							uiDriverGroupDetails.Show(ref dsDriverGrpList,GetOriginalRowId(DrvGrpID));
						}
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+err.Message,"dbgrdDriverGrpListItemDoubleClicked","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method called when the data grid is clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">event arg.</param>
		private void dbgrdDriverGrpListClicked(object sender, System.EventArgs e)
		{
			try
			{
				// A grid showing no rows gets a message instead of the selection logic.
				if(dbgrdDriverGrpList.VisibleRowCount ==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				// Both bounds are checked, so an index of -1 or one past the last row stores
				// nothing.
				if(dbgrdDriverGrpList.CurrentRowIndex <= dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count-1 && dbgrdDriverGrpList.CurrentRowIndex>=0)
				{
					Logger.GetInstance().Log("DBGrid item row clicked","dbgrdDriverGrpListClicked","UIDriverGroupList");
					int DrvGrpID = Convert.ToInt32(dbgrdDriverGrpList[dbgrdDriverGrpList.CurrentRowIndex,3]);
					// The stored id and the row position are what let a later rebuild of this list
					// reselect the same group.
					appWindow.Globals.DriverGrpID = Convert.ToString(DrvGrpID);
					m_igridRowIndex = GetOriginalRowId(DrvGrpID);		// BT Code 150306
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"dbgrdDriverGrpListClicked","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method that sets the tooltip for every button on the screen.
		/// </summary>
		private void SetToolTip()
		{
			try
			{
				Logger.GetInstance().Log("Setting the tooltip","SetToolTip","UIDriverGroupList");
				// The same ToolTip instance is reused, so a second call overwrites each button's
				// text rather than adding another hint.
				toolTipDriverList.SetToolTip(cmdAdd,ResourceHandler.GetValue("SiteList.cmdAddToolTip",Globals.GetInstance().Culture));
				toolTipDriverList.SetToolTip(cmdDelete,ResourceHandler.GetValue("SiteList.cmdDeleteToolTip",Globals.GetInstance().Culture));
				toolTipDriverList.SetToolTip(cmdModify,ResourceHandler.GetValue("SiteList.cmdModifyToolTip",Globals.GetInstance().Culture));
				// Save gets an empty text.
				toolTipDriverList.SetToolTip(cmdSave,"");
				toolTipDriverList.SetToolTip(cmdClear,ResourceHandler.GetValue("SiteList.cmdClearToolTip",Globals.GetInstance().Culture));
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"SetToolTip","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method that gets the input driver group id and returns the row number.
		/// </summary>
		/// <param name="inDrvGrpCode"> Driver Group number</param>
		/// <returns> row number</returns>
		public int GetOriginalRowId(int inDrvGrpCode)
		{
			try
			{
				// Linear search that returns the first matching position or -1. For example, with
				// third fields 7, 12 and 9, input 12 gives 1 and input 5 gives -1.
				int curRowId=-1;
				// Position i counts dataset rows in table order, which is what the delete and
				// details calls receive.
				for (int i=0;i<dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count;i++)
				{
					//changed to ItemArray[2] for Driver group id returned
					if(inDrvGrpCode==Convert.ToInt32(dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[i].ItemArray[2]))
					{
						curRowId = i;
						break;
					}
				}
				return curRowId;
			}
			catch(Exception err)
			{
				// A conversion failure, such as a DBNull or non-numeric third field, also returns
				// -1 after the message, so callers cannot tell it apart from an id that was not
				// found.
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"GetOriginalRowId","UIDriverGroupList");
				return -1;
			}
		}

		/// <summary>
		/// Method that shows the buttons depneding on the privileges.
		/// </summary>
		private void ShowButtons()
		{
			try
			{
				Logger.GetInstance().Log("Showing the buttons for the previous operation performed","ShowButtons","UIDriverGroupList");
				// The privileges are cast from the global table entry for "MDG"; a null entry
				// makes the first property read throw, which ends in the catch and leaves the
				// buttons as the constructor set them.
				voPrivs = (Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges)Globals.GetInstance().Privileges["MDG"];
				// Buttons are only disabled here, never enabled, so any button whose privilege is
				// granted keeps the state it already had.
				if(voPrivs.AddEnabled == false)
				{
					cmdAdd.Enabled = false;
				}
				if(voPrivs.ModifyEnabled == false)
				{
					cmdModify.Enabled = false;
				}
				if(voPrivs.DeleteEnabled == false)
				{
					cmdDelete.Enabled = false;
				}
				// Clear stays usable as long as at least one of add, modify or delete is allowed.
				if(voPrivs.AddEnabled == false && voPrivs.ModifyEnabled == false && voPrivs.DeleteEnabled == false)
				{
					cmdClear.Enabled = false;
				}
				cmdSave.Enabled = false;
			}
			catch(Exception err)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+err.Message,"ShowButtons","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Method that is used to hide a particular column.
		/// </summary>
		private void HideColumn()
		{
			try
			{
				Logger.GetInstance().Log("Hiding extra columns that have been selected in query","HideColumn","UIDriverGroupList");
				// MappingName is taken from the DataMember that BindDataGrid set, which is the
				// table name, so the style applies to that table.
				tsDrvGrpList.MappingName = dbgrdDriverGrpList.DataMember;
				// BindDataGrid runs again after a delete that another user got to first: the
				// style is then filled anew and stays added once.
				tsDrvGrpList.GridColumnStyles.Clear();

				// The screen width read here is used below to scale the visible column widths.
				float currentWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
 
				DataGridTextBoxColumn tbColDrvGrpCode = new DataGridTextBoxColumn();
				tbColDrvGrpCode.MappingName = "Code";
				tbColDrvGrpCode.HeaderText = "Code";
				// The widths given here are replaced further down by scaled values, so for these
				// styles only their order and MappingNames carry over.
				tbColDrvGrpCode.Width = 60;
				tsDrvGrpList.GridColumnStyles.Add(tbColDrvGrpCode);

				DataGridTextBoxColumn tbColDrvGrpName = new DataGridTextBoxColumn();
				tbColDrvGrpName.MappingName = "Description";
				tbColDrvGrpName.HeaderText = "Description";
				tbColDrvGrpName.Width = 100;
				tsDrvGrpList.GridColumnStyles.Add(tbColDrvGrpName);
                
				DataGridTextBoxColumn tbColNoOfAssignedDrivers = new DataGridTextBoxColumn();
				tbColNoOfAssignedDrivers.MappingName = "NoOfAssignedDrivers";
				tbColNoOfAssignedDrivers.HeaderText = "NoOfAssignedDrivers";
				tbColNoOfAssignedDrivers.Width = 150;
				tsDrvGrpList.GridColumnStyles.Add(tbColNoOfAssignedDrivers);

				DataGridTextBoxColumn tbGroupId = new DataGridTextBoxColumn();
				tbGroupId.MappingName = "KF_GROUP_ID";
				tbGroupId.HeaderText = "KF_GROUP_ID";
				// Width 0 hides the group id from view while handlers can still read it as grid
				// column 3.
				tbGroupId.Width =0;
				tsDrvGrpList.GridColumnStyles.Add(tbGroupId);

				// Positions 0 to 3 used below refer to the four column styles added above.
				if (!dbgrdDriverGrpList.TableStyles.Contains(tsDrvGrpList))
					dbgrdDriverGrpList.TableStyles.Add(tsDrvGrpList);
				dbgrdDriverGrpList.DataSource = dsDriverGrpList.Tables["KT_DRIVER_CONFIG_GROUP"];
				// All four columns are read-only, so no value can be edited in the grid itself.
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
				// The three visible headers are replaced with localized text; the hidden id column
				// keeps its raw name.
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[0].HeaderText = ResourceHandler.GetValue("DriverGrpList.Code",Globals.GetInstance().Culture);
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("DriverGrpList.Description",Globals.GetInstance().Culture);
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("DriverGrpList.NoOfAssignedDrivers",Globals.GetInstance().Culture);
				// Widths scale with screen width against an 800 px base: at 1024 px, Code and
				// Description get 200 × 1.28 = 256, and the driver count gets 180 × 1.28 = 230.4,
				// truncated to 230.
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[0].Width = (int)(200F * (currentWidth / 800F));
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[1].Width = (int)(200F * (currentWidth / 800F));
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[2].Width = (int)(180F * (currentWidth / 800F));
				dbgrdDriverGrpList.TableStyles[0].GridColumnStyles[3].Width =0;//BT Code - Column hidden - 21/04/06
				dbgrdDriverGrpList.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;
				// The same AllowNew switch as in CmdClearClick, applied after every bind so the
				// grid never shows an empty new row.
				CurrencyManager currencyManager1 = (CurrencyManager)appWindow.BindingContext[dbgrdDriverGrpList.DataSource, dbgrdDriverGrpList.DataMember];
				((System.Data.DataView)currencyManager1.List).AllowNew = false;
				

			}
			catch(Exception err)
			{
				// Errors here are only logged, with no message box, so a failed layout leaves the
				// grid styled only as far as it got.
				Logger.GetInstance().Log("Error : "+err.Message,"HideColumn","UIDriverGroupList");
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UIDriverGroupList";
			this.Text = "UIDriverGroupList";
			this.Load += new System.EventHandler(this.UIDriverGroupList_Load);

		}

		private void UIDriverGroupList_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
