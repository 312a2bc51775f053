/*
 * Shows the list of tachograph types inside panels supplied by the main window. The constructor
 * builds a grid and five buttons, clears the caller's content and navigation panels, puts its own
 * controls there, and then loads the rows through BOSettings into dsTachographType and styles the
 * grid. A single click stores the chosen type id in appWindow.Globals. Add, Modify and
 * double-click create a UITachTypeDetails screen on the same panels; Modify and double-click also
 * pass it the shared DataSet and the row index found by GetOriginalRowId. Delete asks DBSettings
 * whether the type may be removed before the business object deletes it. AttachToContentPanel puts
 * the existing controls back when the screen is shown again. Every handler reads the type id from
 * grid column 12, so it depends on the column order that HideColumn sets.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	// Imports
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
	using Siemens.QUARIREX.Fleet.KISCAN.Common;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
	using System;
	using System.Data;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	// Window to show the Tachograph Type List
	public class UITachType : Form
	{
		#region Member Variables

		// Variable declaration
		DataSet dsTachographType = null; // For storing the Tachograph Types
		/// <summary>
		/// Set to the caller's window in the constructor and again in AttachToContentPanel. Icon
		/// paths and bindings here use this instance.
		/// </summary>
		MainWindow appWindow; // The main window
		/// <summary>
		/// HideColumn fills this table style with sixteen column styles and adds it to the grid.
		/// Other methods refer to those columns by position (0 to 15), so the order in which
		/// HideColumn adds them is a rule the rest of the class keeps.
		/// </summary>
		DataGridTableStyle tsTachographType = new DataGridTableStyle();
		/// <summary>
		/// Only SetToolTip fills this, and only when the Hint setting is true.
		/// </summary>
		ToolTip toolTipTachographType = new ToolTip();
		VOPrivileges voPrivs = new VOPrivileges();	   		// Privilege VO
		/// <summary>
		/// CmdDeleteClick uses this to ask whether a type may be deleted and whether other data is
		/// associated with it. A result of 1 from either check stops the deletion.
		/// </summary>
		DBSettings m_DBSettings = new DBSettings();
		/// <summary>
		/// Scratch column shared by the delete and double-click handlers. It holds the column
		/// looked up just before an id is read.
		/// </summary>
		DataColumn dCol; // For setting the column
		/// <summary>
		/// Ordinal of dCol. The double-click handler uses it to index the row's ItemArray.
		/// </summary>
		long dColIndex; // For setting the column index

		// UI
		internal System.Windows.Forms.Button cmdSave;
		internal System.Windows.Forms.Button cmdClear;
		internal System.Windows.Forms.Button cmdModify;
		internal System.Windows.Forms.Button cmdDelete;
		internal System.Windows.Forms.Button cmdAdd;
		/// <summary>
		/// The grid through which every selection is read. The type id comes from its column 12,
		/// which is the hidden KF_TCO_ID style in HideColumn's order.
		/// </summary>
		UIDataGrid dbgrdTachographType;
		/// <summary>
		/// These three panels belong to the main window. They are replaced in AttachToContentPanel
		/// and handed on to each UITachTypeDetails screen, which then draws into the same space.
		/// </summary>
		Panel pnlContent;
		Panel pnlContentNavBar;
		Panel pnlCountryIdentifier;
		/// <summary>
		/// Set by the click handler to the table row index of the selected id, or to -1 when the id
		/// is not found in the table.
		/// </summary>
		int m_igridRowIndex = 0;
		/// <summary>
		/// Built in the constructor from the "Content" font name and size in the global settings.
		/// </summary>
		Font m_Font;
		/// <summary>
		/// Loads the list into dsTachographType and deletes rows from it. A return value of 0 means
		/// success in both cases.
		/// </summary>
		BOSettings m_TachographTypeBO;
		/// <summary>
		/// Designer container. Dispose releases it only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
	
		#region Constructor
		/// <summary>
		/// Wires the screen into the caller's panels, loads the data, sets the help context and, if
		/// hints are on, the tooltips. Any exception shows the common error and is logged, which
		/// can leave the screen only partly built.
		/// </summary>
		public UITachType(MainWindow inAppWindow,ref Panel inpnlContent, ref Panel inpnlContentNavBar, ref Panel inpnlCountryIdentifier)
		{
			// Initialize the components
			try
			{
				// Each step is logged under this class name so a failure can be traced in the log.
				Logger.GetInstance().Log("Inside the Constructor for the Tachograph Type List class","UITachType","UITachType.cs");		

				// Set the content panel
				this.pnlContent = inpnlContent;
				this.pnlContentNavBar = inpnlContentNavBar;
				this.pnlCountryIdentifier = inpnlCountryIdentifier;
				this.appWindow = inAppWindow;

				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UISiteList));

				// Create an object for the Tachograph Type List
				Logger.GetInstance().Log("Creating an object of the Tachograph Type List Class","UITachType","UITachType.cs");		
				// All controls are created first so the layout code below can place and style them
				// in one pass.
				dbgrdTachographType = new UIDataGrid();
				cmdSave = new System.Windows.Forms.Button();
				cmdClear = new System.Windows.Forms.Button();
				cmdModify = new System.Windows.Forms.Button();
				cmdDelete = new System.Windows.Forms.Button();
				cmdAdd = new System.Windows.Forms.Button();

				// Starts empty. BindDataGrid fills it near the end of the constructor.
				dsTachographType = new DataSet();
				m_TachographTypeBO = new BOSettings();
				
				// Set the Application font
				string strFName = System.Convert.ToString(Globals.GetInstance().FontName["Content"]);
				float intFSize = (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
				m_Font = new Font(strFName,intFSize);
				// The font's string form is written to the log, which records both the name and
				// the size.
				Logger.GetInstance().Log("Set the font size as " + m_Font,"UITachType","UITachType.cs");		


				// Suspend and Add controls to the panels
				pnlContent.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dbgrdTachographType)).BeginInit();
				// Layout is suspended on each panel so the many property changes below are applied
				// once, on the matching ResumeLayout calls.
				pnlContentNavBar.SuspendLayout();

				// Add controls to the content panel.
				pnlCountryIdentifier.SuspendLayout();
				// Clearing removes whatever screen the content panel showed before. Only this grid
				// is then added.
				pnlContent.Controls.Clear();
				pnlContent.Controls.Add(this.dbgrdTachographType);
		
				// Grid
				this.dbgrdTachographType.CaptionVisible = false;
				// The grid gets the same "Content" font settings as m_Font, but as a separate Font
				// instance.
				this.dbgrdTachographType.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.dbgrdTachographType.DataMember = "";
				this.dbgrdTachographType.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dbgrdTachographType.Location = new System.Drawing.Point(0, 8);
				this.dbgrdTachographType.Name = "dbgrdTachographType";
				this.dbgrdTachographType.Size = new System.Drawing.Size(850, 300);
				this.dbgrdTachographType.TabIndex = 5;
				// Double-click opens the details screen. A single click (next line) only records
				// the selection.
				this.dbgrdTachographType.DoubleClick += new System.EventHandler(dbgrdTachographTypeItemDoubleClicked);
				this.dbgrdTachographType.Click += new System.EventHandler(dbgrdTachographTypeClicked);
				// The stored colour values are cast straight to Color. A missing or non-Color
				// entry throws, and the catch below handles it.
				this.dbgrdTachographType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				this.dbgrdTachographType.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];



				// Add Controls to the Content Navigation Bar
				pnlContentNavBar.Controls.Clear();
				// Add order does not decide where the buttons appear, because each has a fixed
				// Location. From left to right they are Add (16), Delete (88), Modify (160), Save
				// (232) and Clear (304).
				pnlContentNavBar.Controls.Add(this.cmdSave);
				pnlContentNavBar.Controls.Add(this.cmdClear);
				pnlContentNavBar.Controls.Add(this.cmdModify);
				pnlContentNavBar.Controls.Add(this.cmdDelete);
				pnlContentNavBar.Controls.Add(this.cmdAdd);

				// Save button
				this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdSave.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				// The icon path is the main window's IconLocation with a file name appended, so
				// appWindow must already be set. A missing file makes Bitmap throw, and the
				// constructor's catch handles it.
				this.cmdSave.Image = new Bitmap((appWindow.Globals.IconLocation) + "save.ico");
				this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdSave.Location = new System.Drawing.Point(232, 7);
				this.cmdSave.Name = "cmdSave";
				this.cmdSave.Size = new System.Drawing.Size(68, 40);
				this.cmdSave.TabIndex = 3;
				// Button captions reuse the SiteList resource keys, read for the current culture.
				this.cmdSave.Text = ResourceHandler.GetValue("SiteList.Save",Globals.GetInstance().Culture);
				this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Save starts disabled, and this class wires no Click handler to it.
				this.cmdSave.Enabled = false;
				this.cmdSave.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
		
			
				// Clear button
				this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdClear.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdClear.Image = new Bitmap((appWindow.Globals.IconLocation) + "clear.ico");
				this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdClear.Location = new System.Drawing.Point(304, 7);
				this.cmdClear.Name = "cmdClear";
				this.cmdClear.Size = new System.Drawing.Size(68, 40);
				this.cmdClear.TabIndex = 4;
				this.cmdClear.Text = ResourceHandler.GetValue("SiteList.Clear" ,Globals.GetInstance().Culture);
				this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Clear reloads the data from the database rather than clearing any input.
				this.cmdClear.Click += new System.EventHandler(CmdClearClick);
				this.cmdClear.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

				// Modify button
				this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdModify.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdModify.Image = new Bitmap((appWindow.Globals.IconLocation) + "modify.ico");
				this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdModify.Location = new System.Drawing.Point(160, 7);
				this.cmdModify.Name = "cmdModify";
				this.cmdModify.Size = new System.Drawing.Size(68, 40);
				this.cmdModify.TabIndex = 2;
				this.cmdModify.Text = ResourceHandler.GetValue("SiteList.Modify",Globals.GetInstance().Culture);
				this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdModify.Click += new System.EventHandler(CmdModifyClick);
				this.cmdModify.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];


				// Delete button
				this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdDelete.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				// This icon is a .jpg, unlike the .ico files used for the other buttons.
				this.cmdDelete.Image = new Bitmap((appWindow.Globals.IconLocation) + "delete.jpg");
				this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdDelete.Location = new System.Drawing.Point(88, 7);
				this.cmdDelete.Name = "cmdDelete";
				this.cmdDelete.Size = new System.Drawing.Size(68, 40);
				this.cmdDelete.TabIndex = 1;
				this.cmdDelete.Text = ResourceHandler.GetValue("SiteList.Delete",Globals.GetInstance().Culture);
				this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdDelete.Click += new System.EventHandler(CmdDeleteClick);
				this.cmdDelete.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

				// Add button
				this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdAdd.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdAdd.Image = new Bitmap((appWindow.Globals.IconLocation) + "add.ico");
				this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdAdd.Location = new System.Drawing.Point(16, 7);
				this.cmdAdd.Name = "cmdAdd";
				this.cmdAdd.Size = new System.Drawing.Size(68, 40);
				this.cmdAdd.TabIndex = 0;
				this.cmdAdd.Text = ResourceHandler.GetValue("SiteList.Add",Globals.GetInstance().Culture);
				this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdAdd.Click += new System.EventHandler(CmdAddClick);
				this.cmdAdd.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
		

				// 
				// UITachType
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				// Size and title are set on the form itself, although its controls are shown
				// inside the main window's panels.
				this.ClientSize = new System.Drawing.Size(1028, 585);
				this.Name = "UITachType";
				this.Text = "TISOffice"; // Set the title of this window
		
				// Resume with the layout set.
				pnlContent.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dbgrdTachographType)).EndInit();
				pnlContentNavBar.ResumeLayout(false);
				pnlCountryIdentifier.ResumeLayout(false);
				// Panels are resumed with false, so no layout pass is forced until the next
				// natural one.
				this.ResumeLayout(false);

				// Bind the data to the Datagrid for Data Grid View
				BindDataGrid();

				// Focus on the Add Button
				cmdAdd.Focus();

				// Set the help context id for this screen
				Globals.GetInstance().HelpContextId = System.Convert.ToString(Globals.GetInstance().HelpTopics["TTY"]);

				// Set the tooltip
				bool isHint =	System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				// if Hint true then set it
				if(isHint)
				{
					SetToolTip();
				}
				
				
			}
			catch(Exception e)
			{
				// Any failure during setup ends here with the common message. Controls created
				// before the failure stay in the panels.
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
				Logger.GetInstance().Log("Error : " + e.Message,"UITachType","UITachType");

			}

		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a call from managed code disposes the components container. The base class is
			// always called.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region AttachToContentPanel
		/// <summary>
		/// The AttachToContentPanel method is called when we double-click on the Tachograph Type
		/// Section and the content for Tachograph Type list has to be displayed.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			// Set the help context id for this screen
			Globals.GetInstance().HelpContextId = System.Convert.ToString(Globals.GetInstance().HelpTopics["TTY"]);

			// Set the panels
			this.pnlContent = inPanelContent;
			// The stored panel fields are replaced so the Add, Modify and double-click handlers
			// pass the current panels on to the details screen.
			this.pnlContentNavBar = inPanelContentNavigation;
			this.pnlCountryIdentifier = inPanelCountryIdentifier;
			this.appWindow = inAppWindow;
			
			// Clear off Country Identifier panel
			inPanelCountryIdentifier.SuspendLayout();
			// Unlike the constructor, this method empties the country identifier panel.
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			// Clear off content panel and add the content controls
			inPanelContent.SuspendLayout();
			// The grid instance is reused and the data is not reloaded here, so the grid shows
			// whatever dsTachographType holds now.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.dbgrdTachographType);
			inPanelContent.ResumeLayout();

			// Clear off Content Navigation Bar and add the appropriate buttons
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			// The order differs from the constructor's, but the buttons keep their fixed
			// Locations, so the bar looks the same.
			inPanelContentNavigation.Controls.Add(this.cmdAdd);
			inPanelContentNavigation.Controls.Add(this.cmdModify);
			inPanelContentNavigation.Controls.Add(this.cmdDelete);
			inPanelContentNavigation.Controls.Add(this.cmdClear);
			inPanelContentNavigation.Controls.Add(this.cmdSave);
			inPanelContentNavigation.ResumeLayout();

			//Set the tooltip
			bool isHint =	System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			// if Hint true then set it
			if(isHint)
			{
				// Tooltips are set again only when Hint is true. Tooltips set earlier are not
				// removed when Hint is false.
				SetToolTip();
			}
		}

		#endregion

		#region BindDataGrid
		/// <summary>
		/// The BindDataGrid method binds the columns to the dataGrid
		/// </summary>
		private void BindDataGrid()
		{
			// Loads the rows, binds the grid to the KT_TACHOGRAPH_TYPES table and lets HideColumn
			// apply the column layout. A failure is logged and reported, and leaves the grid as it
			// was.
			try
			{
				//Getting all the Tachograph Types
				Logger.GetInstance().Log("Getting Tachograph Type List","BindDataGrid","UITachType");
				// Clear removes the rows but keeps the table, so the loader can refill the same
				// DataSet that other screens were given by reference.
				this.dsTachographType.Clear();
				int intRows = m_TachographTypeBO.GetTachographTypeList(ref this.dsTachographType);
				// Any non-zero result shows an error. Binding still goes ahead with whatever rows
				// the DataSet holds.
				if(0 != intRows)
				{
					MessageBox.Show(ResourceHandler.GetValue("TachographType.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
					Logger.GetInstance().Log("Could not get Tachograph Type","BindDataGrid","UITachType.cs");
				}
				#region Tachograph Type

				// Binding by table name sets the grid's DataMember to "KT_TACHOGRAPH_TYPES", which
				// HideColumn copies into the table style's MappingName.
				dbgrdTachographType.SetDataBinding(this.dsTachographType,"KT_TACHOGRAPH_TYPES");

				// Hide extra columns
				HideColumn();
				#endregion
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message,"BindDataGrid","UITachType");
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
			}
		}

		#endregion
		
		#region CmdAddClick
		/// <summary>
		/// The CmdAddClick opens a new window for entering the tachograph type
		/// details.
		/// </summary>
		private void CmdAddClick(object sender, System.EventArgs e)
		{
			//Open the Window for entering data for a new Tachograph Type
			try
			{
				// The current operation is stored in the shared Globals before the details screen
				// is created, so it is set when that screen runs.
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UITachType");
				this.appWindow.Globals.CurrentOperation = "Add";
				UITachTypeDetails uiTachHeader;
				// Unlike Modify and double-click, Add does not call Show or pass the DataSet or a
				// row index. Only the constructor of the details screen is used.
				uiTachHeader = new UITachTypeDetails(this.appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdAddClick","UITachType");
			
			}
		}

		#endregion

		#region CmdDeleteClick
		/// <summary>
		/// The CmdDeleteClick deletes the item that has been selected and 
		/// displays the updated data grid.
		/// </summary>
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
			// Deletion goes through several gates in order: there must be rows, a current grid row
			// and a Yes answer, and DBSettings must report neither "not deletable" nor
			// "associated". Only then does the business object delete the row, and the result
			// picks the message.
			try
			{

				Logger.GetInstance().Log("Delete button clicked","CmdDeleteClick","UITachType");

				// Check whether we have any datarows.
				if(dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count != 0)
				{
					// Check for the current index.
					if(dbgrdTachographType.CurrentRowIndex >= 0)
					{
			
						// Show a confirm issue dialog
						DialogResult res = MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteQuestion",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
						// Comparing the enum's name with "Yes" gives the same result as comparing
						// with DialogResult.Yes.
						if(res.ToString() == "Yes")
						{
							// Get the id of the selected Tachograph Type
							int intTCOTypeID = -1;
							// This lookup only confirms the id column exists. The id itself is
							// read from grid column 12, and if the column is missing it stays -1.
							dCol = dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_TCO_ID"];
							// Check whether we have a valid column
							if(dCol != null)
							{
								// Get the column index.
								dColIndex = dCol.Ordinal;

								// Get the value of the Tachograph Type id
								intTCOTypeID = System.Convert.ToInt32(this.dbgrdTachographType[this.dbgrdTachographType.CurrentRowIndex,12]);
							}
							// The id is stored as a string in the shared Globals, and the two
							// checks below read it from there.
							this.appWindow.Globals.TCOTypeID = System.Convert.ToString(intTCOTypeID);
							// Check whether the tacho type may be deleted
							int intRes = m_DBSettings.CheckTachographTypeDeletion(this.appWindow.Globals.TCOTypeID);
							// A result of 1 means the type may not be deleted. Any other value
							// goes on to the association check.
							if(intRes == 1)
							{
								// The tacho type cannot be deleted
								MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.NotDeleted",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Question);
								// Returning here leaves the DataSet and the grid unchanged.
								return;
							}
							// Check for the usage of the tacho type in other tables
							intRes = m_DBSettings.CheckTachographTypeAssociation(this.appWindow.Globals.TCOTypeID);
							// A result of 1 means the type is still used elsewhere, so deletion
							// stops. Other values allow the delete.
							if(intRes == 1)
							{
								// The tacho type is in use so cannot delete
								MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.Association",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Question);
								return;
							}
							//Delete the item from the dataset and also from the database
							int intReturn = m_TachographTypeBO.DeleteTachographType(GetOriginalRowId(intTCOTypeID),ref this.dsTachographType);
							// A result of 0 is success. When the last row was deleted, the shared
							// TCOTypeID is cleared.
							if(intReturn==0)
							{	
								// Reset the tacho type id of the application
								// when no tachograph types are left
								if(dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count == 0)
									this.appWindow.Globals.TCOTypeID = "";
								Logger.GetInstance().Log("Record deleted successfully","CmdDeleteClick","UITachType.cs");
								// The grid is not rebound on success. The DataSet, passed by
								// reference, is the one the grid is bound to.
								MessageBox.Show(ResourceHandler.GetValue("TachographTypeDetails.DeleteSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
							}
							else
							{
								//Check for concurrency
								if( intReturn == (int)ErrorCodes.DB_DELETED )
								{
									// DB_DELETED means the record was already removed elsewhere,
									// so the list is reloaded to match the database.
									MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
									// Bind the records to the DataSet
									BindDataGrid();
								}
								else
								{
									Logger.GetInstance().Log("Record could not be deleted","CmdDeleteClick","UITachType.cs");
									// Any other failure shows the message for error code -502.
									MessageBox.Show(ErrorHandler.GetErrorMessage(-502,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);

								}

							}

						}

					}
					else
					{
						// CurrentRowIndex is negative when the grid has no current row, so nothing
						// is selected to delete.
						MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					}
				}
				else
				{
					// The same message covers an empty table.
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}

			}
			catch(Exception ex)
			{
				// Any exception during the gates or the delete is logged and reported. The DataSet
				// may then be in any state the business object left it.
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdDeleteClick","UITachType");
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
			}
		}

		#endregion

		#region CmdModifyClick
		/// <summary>
		/// The CmdModifyClick opens a window for viewing/editing the
		/// details of the selected item.
		/// </summary>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			// Opens the details screen for the current grid row in "Modify" mode, passing the
			// shared DataSet and the row's table index.
			try
			{
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UITachType");

				// Open a new window for modifying the selected record
				if(dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count != 0)
				{
					// Only an empty table is checked here. The current row index is used as it
					// stands.
					appWindow.Globals.CurrentOperation = "Modify";
					// Column 12 is the hidden KF_TCO_ID style. For example, a current row whose
					// hidden id is 7 gives TCOTypeID "7".
					int intTCOTypeID = System.Convert.ToInt32(this.dbgrdTachographType[this.dbgrdTachographType.CurrentRowIndex,12]);
					appWindow.Globals.TCOTypeID = System.Convert.ToString(intTCOTypeID);
					UITachTypeDetails uiTachHeader;
					uiTachHeader = new UITachTypeDetails(this.appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
					// The DataSet is passed by reference so the details screen works on the same
					// rows this grid shows.
					uiTachHeader.Show(ref dsTachographType,this.GetOriginalRowId(intTCOTypeID));
				}
				else
				{
					// Shown only when the table has no rows.
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsModify",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdModifyClick","UITachType");
			}
		}
		#endregion

		#region CmdClearClick
		/// <summary>
		/// The CmdClearClick reloads the tachograph types
		/// and binds all the records in the grid.
		/// </summary>
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			// Reloads all tachograph types into the existing DataSet and rebinds the grid. It does
			// not call HideColumn, so the table style added earlier stays in place.
			try
			{
				Logger.GetInstance().Log("Clear button clicked","CmdClearClick","UITachType");
				//Clear dataset
				this.dsTachographType.Clear();
				
				//Getting all the tachograph types
				int intRows = m_TachographTypeBO.GetTachographTypeList(ref this.dsTachographType);
				// A non-zero result shows the message for error code -152, and the rebinding below
				// still runs.
				if(0 != intRows)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(-152,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);							
				}
				
					#region Site List

				//To reset the datagrid do the following

				// Suspend the layout to make changes to the content panel
				pnlContent.SuspendLayout();

				// Remove the datagrid from the content
				pnlContent.Controls.Clear();
		
				// Set the databindings again
				this.dbgrdTachographType.SetDataBinding(this.dsTachographType,"KT_TACHOGRAPH_TYPES");

				// Add the datagrid back to the content panel
				pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] {this.dbgrdTachographType});

				// The grid is removed and added back around the rebinding, so the panel is laid
				// out again with the fresh data.
				pnlContent.ResumeLayout(false);
				
				// Set the grid to show only existing datarows
				this.dbgrdTachographType.DataSource = this.dsTachographType.Tables["KT_TACHOGRAPH_TYPES"];
				// The currency manager comes from the main window's BindingContext for the grid's
				// source. Setting AllowNew to false on its DataView hides the grid's blank append
				// row; with 3 rows the grid shows exactly 3 lines.
				CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[this.dbgrdTachographType.DataSource,this.dbgrdTachographType.DataMember];
				((DataView)cm.List).AllowNew = false;

				#endregion
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdClearClick","UITachType");
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
			}
		}

		#endregion

		#region dbgrdTachographTypeItemDoubleClicked
		/// <summary>
		/// The dbgrdTachographTypeItemDoubleClicked opens the edit window for Tachograph Type.
		/// </summary>
		private void dbgrdTachographTypeItemDoubleClicked(object sender, System.EventArgs ne)
		{
			// Opens the details screen in "DoubleClick" mode for the current row. It does so only
			// when the table has rows, the index is not past the last row and the row's first
			// column is not empty.
			try
			{
				//Open the edit window
				Logger.GetInstance().Log("DBGrid double clicked","dbgrdTachographTypeItemDoubleClicked","UITachType");

				// Check whether we have any data.
				if(dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count !=0
					&& dbgrdTachographType.CurrentRowIndex <= dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count-1)
				{
					// Column 0 of the table, not the KF_TCO_ID column, is the one tested for an
					// empty value.
					dCol = dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Columns[0];
					// Check whether we have a valid column
					if(dCol != null)
					{
						// Get the column index.
						dColIndex = dCol.Ordinal;

						// The table row is chosen by the grid's row index, so this test uses the
						// table's row order.
						if(dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows[this.dbgrdTachographType.CurrentRowIndex].ItemArray[dColIndex].ToString() != "")
						{
							// Unlike Modify, this path does not update the shared TCOTypeID before
							// opening the details screen.
							this.appWindow.Globals.CurrentOperation = "DoubleClick";
							int intTCOTypeID = System.Convert.ToInt32(this.dbgrdTachographType[this.dbgrdTachographType.CurrentRowIndex,12]);
							UITachTypeDetails uiTachHeader;
							uiTachHeader = new UITachTypeDetails(this.appWindow,ref this.pnlContent,ref this.pnlContentNavBar,ref this.pnlCountryIdentifier);
							// Same call as in Modify: shared DataSet by reference and the row
							// index found for the id.
							uiTachHeader.Show(ref dsTachographType,this.GetOriginalRowId(intTCOTypeID));
						}
					}
				}
				else
				{
					// Shown when the table is empty or the current index is past the last row.
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
				Logger.GetInstance().Log("Error : " + e.Message,"dbgrdTachographTypeItemDoubleClicked","UITAchTypeList");
			
			}
		}

		#endregion

		#region dbgrdTachographTypeClicked
		/// <summary>
		/// The dbgrdTachographTypeClicked stores the selected tachograph type.
		/// </summary>
		private void dbgrdTachographTypeClicked(object sender, System.EventArgs e)
		{
			// Records the selection in the shared Globals, and the row index in m_igridRowIndex,
			// so other screens and handlers can use them.
			try
			{
				// When the grid shows no rows, a message is shown and nothing is stored.
				if(dbgrdTachographType.VisibleRowCount == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("TachographType.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				// Only an index from 0 to the last table row is accepted. For example, with 3
				// rows, indexes 0, 1 and 2 pass and -1 or 3 store nothing.
				if(dbgrdTachographType.CurrentRowIndex <= dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count-1
					&& dbgrdTachographType.CurrentRowIndex >= 0)
				{
					Logger.GetInstance().Log("DBGrid item row clicked","dbgrdTachographTypeClicked","UITachType");

					// Setting the current TachoTypeID
					int intTCOTypeID = System.Convert.ToInt32(this.dbgrdTachographType[this.dbgrdTachographType.CurrentRowIndex,12]);
					// The id is kept as a string in Globals. The row index below is found by
					// searching the table for the same id.
					this.appWindow.Globals.TCOTypeID = System.Convert.ToString(intTCOTypeID);
					m_igridRowIndex = GetOriginalRowId(intTCOTypeID);	
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
				Logger.GetInstance().Log("Error : " + ex.Message,"dbgrdTachographTypeClicked","UITachType");
			
			}
		}
		
		#endregion
		
		#region SetToolTip
		/// <summary>
		/// The SetToolTip sets the tooltip for the buttons on the navigation
		/// bar.
		/// </summary>
		private void SetToolTip()
		{
			// Sets localized tooltips on the navigation buttons. Callers run it only when the Hint
			// setting is true.
			try
			{
				Logger.GetInstance().Log("Setting the tooltip","SetToolTip","UITachType");
				// Tooltip texts come from the SiteList resource keys for the current culture.
				toolTipTachographType.SetToolTip(this.cmdAdd,ResourceHandler.GetValue("SiteList.cmdAddToolTip",Globals.GetInstance().Culture));
				toolTipTachographType.SetToolTip(this.cmdDelete,ResourceHandler.GetValue("SiteList.cmdDeleteToolTip",Globals.GetInstance().Culture));
				toolTipTachographType.SetToolTip(this.cmdModify,ResourceHandler.GetValue("SiteList.cmdModifyToolTip",Globals.GetInstance().Culture));
				toolTipTachographType.SetToolTip(this.cmdSave,"");
				toolTipTachographType.SetToolTip(this.cmdClear,ResourceHandler.GetValue("SiteList.cmdClearToolTip",Globals.GetInstance().Culture));
			
			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
				Logger.GetInstance().Log("Error : " + e.Message,"SetToolTip","UITachType");
			}
		}
		#endregion
		
		#region GetOriginalRowId
		/// <summary>
		/// The GetOriginalRowId returns the index of the row in the table
		/// in the given dataset based on the TachoTypeID value.
		/// </summary>
		/// <param name="inTCOId">Unique ID for this tacho type.</param>
		/// <returns>Index of the row of dataset with tacho type id as the passed value</returns>
		public int GetOriginalRowId(int inTCOId)
		{
			// Searches the table rows in order and returns the index of the first row whose first
			// column equals the id, or -1 if none matches. It relies on the table's column 0
			// holding the same id that grid column 12 shows.
			try
			{   
				int rowIndex = -1;
				for(int iRow=0;iRow < dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count;iRow++)
				{
					// Example: if column 0 holds 4, 7 and 9, then inTCOId 7 gives index 1, and 5
					// gives -1.
					if(inTCOId == System.Convert.ToInt32(dsTachographType.Tables["KT_TACHOGRAPH_TYPES"].Rows[iRow].ItemArray[0]))
					{
						rowIndex = iRow;
						break;
					}
				}
				// A duplicate id cannot change the result after the first match, because the loop
				// breaks there.
				return rowIndex;
			}
			catch(Exception e)
			{
				MessageBox.Show(ResourceHandler.GetValue("TachographType.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);					
				Logger.GetInstance().Log("Error : " + e.Message,"GetOriginalRowId","UITachType");
				// A conversion failure, such as a DBNull in column 0, shows an error and returns
				// -1, the same as "not found".
				return -1;
			}
		}
		#endregion
		
		#region ShowButtons
		private void ShowButtons()
		{
			try
			{

			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message,"ShowButtons","UITachType");
			}
		}
		#endregion
				
		#region HideColumn
		/// <summary>
		/// The HideColumn sets up the grid columns and hides the id and
		/// audit columns from the user.
		/// </summary>
		private void HideColumn()
		{
			// Builds the grid's single table style with sixteen columns in a fixed order. Columns
			// 0 to 11 are visible and read-only; the id, source, date and user columns follow at
			// width 0. Errors are only logged, with no message to the user.
			try
			{
				Logger.GetInstance().Log("Hiding extra columns that have been selected in query","HideColumn","UITachType");

				// Set the tachograph type grid
				this.tsTachographType.MappingName = this.dbgrdTachographType.DataMember;

				// Name
				DataGridTextBoxColumn colName = new DataGridTextBoxColumn();
				// Each header set here is a placeholder. The loop of resource lookups further down
				// replaces the text of styles 0 to 11.
				colName.MappingName = "KF_TCO_TYPE";
				colName.HeaderText = "Name";
				colName.Width = 100;
				tsTachographType.GridColumnStyles.Add(colName);

				// Min J
				DataGridTextBoxColumn colMinJ = new DataGridTextBoxColumn();
				colMinJ.MappingName = "KF_MIN_DIST_FOR_MODES";
				colMinJ.HeaderText = "MinJ";
				colMinJ.Width = 70;
				tsTachographType.GridColumnStyles.Add(colMinJ);

				// Max J
				DataGridTextBoxColumn colMaxJ = new DataGridTextBoxColumn();
				colMaxJ.MappingName = "KF_MAX_DIST_FOR_MODES";
				colMaxJ.HeaderText = "MaxJ";
				colMaxJ.Width = 70;
				tsTachographType.GridColumnStyles.Add(colMaxJ);

				// Min JKm
				DataGridTextBoxColumn colMinJKm = new DataGridTextBoxColumn();
				colMinJKm.MappingName = "KF_MIN_DIST_FROM_CENTRE";
				colMinJKm.HeaderText = "MinJKm";
				colMinJKm.Width = 70;
				tsTachographType.GridColumnStyles.Add(colMinJKm);

				// Max JKm
				DataGridTextBoxColumn colMaxJKm = new DataGridTextBoxColumn();
				colMaxJKm.MappingName = "KF_MAX_DIST_FROM_CENTRE";
				colMaxJKm.HeaderText = "MaxJKm";
				colMaxJKm.Width = 70;
				tsTachographType.GridColumnStyles.Add(colMaxJKm);

				// Min J Cons
				DataGridTextBoxColumn colMinJCons =  new DataGridTextBoxColumn();
				colMinJCons.MappingName = "KF_MIN_CONSUMPTION";
				colMinJCons.HeaderText = "MinJCons";
				colMinJCons.Width = 70;
				tsTachographType.GridColumnStyles.Add(colMinJCons);

				// Max J Cons			
				DataGridTextBoxColumn colMaxJCons = new DataGridTextBoxColumn();
				colMaxJCons.MappingName = "KF_MAX_CONSUMPTION";
				colMaxJCons.HeaderText = "MaxJCons";
				colMaxJCons.Width = 70;
				tsTachographType.GridColumnStyles.Add(colMaxJCons);

				// Driving
				DataGridTextBoxColumn colDriving = new DataGridTextBoxColumn();
				colDriving.MappingName = "KF_DRIVING_WIDTH";
				colDriving.HeaderText = "Driving";
				colDriving.Width = 50;
				tsTachographType.GridColumnStyles.Add(colDriving);

				// Active
				DataGridTextBoxColumn colActive = new DataGridTextBoxColumn();
				colActive.MappingName = "KF_ACTIVE_WIDTH";
				colActive.HeaderText = "Active";
				colActive.Width = 50;
				tsTachographType.GridColumnStyles.Add(colActive);

				// Rest
				DataGridTextBoxColumn colRest = new DataGridTextBoxColumn();
				colRest.MappingName = "KF_REST_WIDTH";
				colRest.HeaderText = "Rest";
				colRest.Width = 40;
				tsTachographType.GridColumnStyles.Add(colRest);

				// Passive
				DataGridTextBoxColumn colPassive = new DataGridTextBoxColumn();
				colPassive.MappingName = "KF_PASSIVE_WIDTH";
				colPassive.HeaderText = "Passive";
				colPassive.Width = 60;
				tsTachographType.GridColumnStyles.Add(colPassive);

				// Cons
				DataGridTextBoxColumn colCons = new DataGridTextBoxColumn();
				colCons.MappingName = "KF_CONSUMPTION";
				colCons.HeaderText = "Consumption";
				colCons.Width = 85;
				tsTachographType.GridColumnStyles.Add(colCons);

				// TachoID
				DataGridTextBoxColumn colTachoID = new DataGridTextBoxColumn();
				// A width of 0 hides the id, but it still sits at position 12, which the handlers
				// read.
				colTachoID.MappingName = "KF_TCO_ID";
				colTachoID.HeaderText = "TCOID";
				colTachoID.Width = 0;
				tsTachographType.GridColumnStyles.Add(colTachoID);

				// Source
				DataGridTextBoxColumn colSource = new DataGridTextBoxColumn();
				// Positions 13 to 15 hold source and audit fields, and they are hidden the same
				// way.
				colSource.MappingName = "KF_SOURCE";
				colSource.HeaderText = "Source";
				colSource.Width = 0;
				tsTachographType.GridColumnStyles.Add(colSource);

				// Date
				DataGridTextBoxColumn colDate = new DataGridTextBoxColumn();
				colDate.MappingName = "KF_UPDATE_DATE";
				colDate.HeaderText = "Date";
				colDate.Width = 0;
				tsTachographType.GridColumnStyles.Add(colDate);

				// User
				DataGridTextBoxColumn colUser = new DataGridTextBoxColumn();
				colUser.MappingName = "KF_UPDATE_USER";
				colUser.HeaderText = "User";
				colUser.Width = 0;
				tsTachographType.GridColumnStyles.Add(colUser);

				// Add the tachograph type table style
				dbgrdTachographType.TableStyles.Add(tsTachographType);
				

				
				// Set the data source for the grid
				dbgrdTachographType.DataSource = this.dsTachographType.Tables["KT_TACHOGRAPH_TYPES"];
				
				// Make the visible columns read only
				dbgrdTachographType.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				// Only the twelve visible columns are marked read-only. The hidden ones are
				// reached by position only.
				dbgrdTachographType.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[4].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[5].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[6].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[7].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[8].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[9].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[10].ReadOnly = true;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[11].ReadOnly = true;

				// Set the column headers to the Culture
				dbgrdTachographType.TableStyles[0].GridColumnStyles[0].HeaderText = ResourceHandler.GetValue("TachographType.Name",Globals.GetInstance().Culture);
				// Headers are localized by position, so the resource key at each index must match
				// the column added at that position above.
				dbgrdTachographType.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("TachographType.MinMode",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("TachographType.MaxMode",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[3].HeaderText = ResourceHandler.GetValue("TachographType.MinDist",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[4].HeaderText = ResourceHandler.GetValue("TachographType.MaxJDist",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[5].HeaderText = ResourceHandler.GetValue("TachographType.MinCons",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[6].HeaderText = ResourceHandler.GetValue("TachographType.MaxCons",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[7].HeaderText =  ResourceHandler.GetValue("TachographType.Driving",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[8].HeaderText =  ResourceHandler.GetValue("TachographType.Active",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[9].HeaderText =  ResourceHandler.GetValue("TachographType.Rest",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[10].HeaderText =  ResourceHandler.GetValue("TachographType.Passive",Globals.GetInstance().Culture);
				dbgrdTachographType.TableStyles[0].GridColumnStyles[11].HeaderText = ResourceHandler.GetValue("TachographType.Cons",Globals.GetInstance().Culture);

				// The widths are applied again through TableStyles[0]. Column 11 gets 90 here
				// instead of the 85 it was given when added.
				dbgrdTachographType.TableStyles[0].GridColumnStyles[0].Width = 100;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[1].Width = 70;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[2].Width = 70;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[3].Width = 70;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[4].Width = 70;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[5].Width = 70;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[6].Width = 70;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[7].Width = 50;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[8].Width = 50;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[9].Width = 40;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[10].Width = 60;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[11].Width = 90;
				// Positions 12 to 15 are kept at width 0 so the id, source and audit values stay
				// hidden.
				dbgrdTachographType.TableStyles[0].GridColumnStyles[12].Width = 0;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[13].Width = 0;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[14].Width = 0;
				dbgrdTachographType.TableStyles[0].GridColumnStyles[15].Width = 0;

				// Set the header colour for the grid
				dbgrdTachographType.TableStyles[0].HeaderBackColor = Color.DarkGray;
		
				// As in CmdClearClick, turning off AllowNew on the bound DataView stops the grid
				// from showing an empty row for new entries.
				CurrencyManager cm =(CurrencyManager)appWindow.BindingContext[this.dbgrdTachographType.DataSource,this.dbgrdTachographType.DataMember];
				((DataView)cm.List).AllowNew = false;
			}
			catch(Exception e)
			{
				// A failure here is only logged, so the grid may be left with a partial style and
				// no message to the user.
				Logger.GetInstance().Log("Error : " + e.Message,"HideColumn","UITachType");
			}
		}
	
		#endregion
		
		#region InitializeComponent
		private void InitializeComponent()
		{
			// 
			// UITachType
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UITachType";
			this.Text = "UITachType";
			this.Load += new System.EventHandler(this.UITachType_Load);

		}
		#endregion
		
		#region UITachType_Load
		/// <summary>
		/// The UITachType_Load.
		/// </summary>
		private void UITachType_Load(object sender, System.EventArgs e)
		{
		}
		#endregion


	}
}
