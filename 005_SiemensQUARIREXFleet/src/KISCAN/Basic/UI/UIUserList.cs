/*
 * Shows the login records of the current account in a grid and routes add, modify, view and delete
 * actions from it. The constructor does not display this form: it puts its grid into the caller's
 * content panel and five buttons into the caller's navigation bar, empties the third panel, then
 * loads the rows through the BOSecurity object and styles the grid. The row handlers read the
 * OperCode cell of the current grid row, store it in Globals.UserDetCode, and turn it back into a
 * dataset row position with GetOriginalRowId. Add, Modify and double-click pass the same three
 * panels to a new UIUserDetails, and Modify and double-click also pass the dataset and that row
 * position. The dsUserList dataset is the shared state: BOSecurity fills it and deletes from it by
 * reference, and every handler finds the login table in it by name. Each event handler catches its
 * own exceptions, shows a localized error box and logs the message, so no failure reaches the
 * caller.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	using System;
	using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;    
	using System.Resources;
	using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
	using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;


	/// <summary>
	/// This Window list all the user detail's currently available in the database
	/// </summary>
	public class UIUserList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Contains the user list details
		/// </summary>
		private	DataSet			dsUserList		= null;

		/// <summary>
		/// DataGrid style
		/// </summary>		
		private DataGridTableStyle tsUserList   = new DataGridTableStyle();
		
		/// <summary>
		/// Save button
		/// </summary>		
		internal System.Windows.Forms.Button cmdSave;

		/// <summary>
		/// Clear button
		/// </summary>		
		internal System.Windows.Forms.Button cmdClear;

		/// <summary>
		///  Modify button
		/// </summary>		
		internal System.Windows.Forms.Button cmdModify;

		/// <summary>
		/// Delete button
		/// </summary>		
		internal System.Windows.Forms.Button cmdDelete;

		/// <summary>
		///  Add button
		/// </summary>		
		internal System.Windows.Forms.Button cmdAdd;

		/// <summary>
		///  Datagrid showing the user list details
		/// </summary>		
		private UIDataGrid dbgrdUserList;

		/// <summary>
		/// Data column object to get the column index
		/// </summary>		
		private	DataColumn				dCol;					

		/// <summary>
		/// Column index in the dataset
		/// </summary>		
		private	int						dColIndex;			

		/// <summary>
		/// Application Window object instantiated in main
		/// </summary>		
		private MainWindow              appWindow;

		/// <summary>
		/// Tooltip object
		/// </summary>		
		private ToolTip					toolTipUserList = new ToolTip();
		
		/// <summary>
		/// Container object
		/// </summary>		
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Host panel of the main window that receives the grid. It is stored so that CmdClearClick
		/// can rebuild its contents and the handlers can pass it on to UIUserDetails.
		/// </summary>
		private System.Windows.Forms.Panel pnlContent;
		
		/// <summary>
		/// The caller's navigation-bar panel. The constructor empties it and adds the five buttons,
		/// and the handlers pass it on to the details screen.
		/// </summary>
		private System.Windows.Forms.Panel pnlContentNavBar;
		
		/// <summary>
		/// The caller's third panel. The constructor empties it and this screen adds nothing to it;
		/// the reference is only passed on to UIUserDetails.
		/// </summary>
		private System.Windows.Forms.Panel pnlCountryIdentifier;		

		/// <summary>
		/// index of the row in the datagrid
		/// </summary>		
		private int						m_igridRowIndex;

		/// <summary>
		/// font
		/// </summary>
		private	System.Drawing.Font		m_Font;

		/// <summary>
		/// Business object that loads the account's users into dsUserList and deletes rows from it.
		/// This screen treats a result of 0 from its calls as success.
		/// </summary>
		private Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer.BOSecurity m_UserListBO;
		
		/// <summary>
		/// bool value to show the tooltip on the screen
		/// </summary>
		private bool m_bShowTooltip = true;

		/// <summary>
		/// UIUserList constructor
		/// </summary>				
		/// <returns>
		/// NA
		/// </returns>
		/// <param name="inAppWindow">
		/// Application window object from main
		/// </param>			
		public UIUserList(MainWindow inAppWindow, ref Panel inpnlContent, ref Panel inpnlContentNavBar, ref Panel inpnlCountryIdentifier)
		{
			// All of the set-up runs in one try block. If any step throws, for example a Bitmap
			// constructor that cannot find an icon file, the error box appears and every later
			// step (binding, tooltips, focus, help topic) is skipped, leaving the panels as far as
			// they got.
			try
			{
				Logger.GetInstance().Log("Inside the Constructor for the User List class", "UIUserList", "UIUserList");

				// Get the application window window
				appWindow = inAppWindow;
				// The three panel references are stored first, so that the button handlers can
				// later pass these same panels to UIUserDetails.
				pnlContent = inpnlContent;
				pnlContentNavBar = inpnlContentNavBar;
				pnlCountryIdentifier = inpnlCountryIdentifier;

				Logger.GetInstance().Log("Creating an object of the User Details Class", "UIUserList", "UIUserList.cs");
				// Starts as an empty DataSet. BindDataGrid passes it by ref to GetUserList, which
				// fills it with the login table.
				dsUserList = new DataSet() ;
				m_UserListBO = new Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer.BOSecurity();

				// Font name and size come from the "Content" entries of the Globals tables. The
				// size is converted to double and then to float, so a setting of 10 gives a
				// 10-point font. The grid below builds its own Font object from the same two
				// settings.
				string fName = Convert.ToString(Globals.GetInstance().FontName["Content"]);
				float fSize = (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
				m_Font = new System.Drawing.Font(fName, fSize);

				Logger.GetInstance().Log("Set the font size as " + m_Font, "UIUserList", "UIUserList.cs");

				ResourceManager resources = new ResourceManager(typeof(UIUserList));

				this.dbgrdUserList = new UIDataGrid();
				this.cmdSave = new System.Windows.Forms.Button();
				this.cmdClear = new System.Windows.Forms.Button();
				this.cmdModify = new System.Windows.Forms.Button();
				this.cmdDelete = new System.Windows.Forms.Button();
				this.cmdAdd = new System.Windows.Forms.Button();

				// 
				// pnlContent
				//				
				inpnlContent.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dbgrdUserList)).BeginInit();
				// Layout is suspended on the three host panels and on the form. The many property
				// changes below then lead to one layout pass at the matching ResumeLayout calls
				// instead of one per change.
				inpnlContentNavBar.SuspendLayout();
				inpnlCountryIdentifier.SuspendLayout();
				this.SuspendLayout();
				// Emptying the content panel removes whatever was shown there before, so the grid
				// becomes its only child control.
				inpnlContent.Controls.Clear();				
				inpnlContent.Controls.Add(this.dbgrdUserList);			

				// 
				// dbgrdUserList
				// 
				this.dbgrdUserList.CaptionVisible = false;
				// Uses the same "Content" font name and size as m_Font, with regular style,
				// measured in points.
				this.dbgrdUserList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				// An empty DataMember binds the grid to the source itself. BindDataGrid later
				// supplies the table name through SetDataBinding.
				this.dbgrdUserList.DataMember = "";
				this.dbgrdUserList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dbgrdUserList.Location = new System.Drawing.Point(0, 8);
				this.dbgrdUserList.Name = "dbgrdUserList";
				// The grid is 626 pixels wide. The six visible column widths set in HideColumn add
				// up to 581 pixels and fit inside it.
				this.dbgrdUserList.Size = new System.Drawing.Size(626, 385);
				this.dbgrdUserList.TabIndex = 5;
				// A double-click opens the details screen for the current row. A single click only
				// records the selected user code and dataset row position.
				this.dbgrdUserList.DoubleClick += new System.EventHandler(DbgrdUserListItemDoubleClicked);
				this.dbgrdUserList.Click += new System.EventHandler(DbgrdUserListClicked);
				// Colours are taken from the Globals FontColour and PanelColour tables, keyed by
				// panel name, and unboxed to Color. A missing entry or a value of another type
				// makes the cast throw and ends construction in the catch below.
				this.dbgrdUserList.ForeColor = ((System.Drawing.Color)(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().FontColour["Content"]));
			    this.dbgrdUserList.BackgroundColor = ((System.Drawing.Color)(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().PanelColour["Content"]));				
			
				//pnlBottom
				inpnlContentNavBar.Controls.Clear();			
				
				// The navigation bar is emptied and refilled with the five buttons. Their x
				// positions (16, 88, 160, 232, 304) step by 72 pixels: a 68-pixel button plus a
				// 4-pixel gap. This gives the order Add, Delete, Modify, Save, Clear, which
				// matches TabIndex 0 to 4.
				inpnlContentNavBar.Controls.Add(this.cmdSave);
				inpnlContentNavBar.Controls.Add(this.cmdClear);
				inpnlContentNavBar.Controls.Add(this.cmdModify);
				inpnlContentNavBar.Controls.Add(this.cmdDelete);
				inpnlContentNavBar.Controls.Add(this.cmdAdd);

				// 
				// cmdSave
				// 
				this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
				// Button fonts come from the "ContentNavBar" settings, so they can differ from the
				// grid's "Content" font.
				this.cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				// Icon paths are built by joining IconLocation and the file name as plain strings,
				// so IconLocation must end with a path separator for the file to be found.
				this.cmdSave.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "save.ico");
				this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdSave.Location = new System.Drawing.Point(232, 7);
				this.cmdSave.Name = "cmdSave";
				this.cmdSave.Size = new System.Drawing.Size(68, 40);
				this.cmdSave.TabIndex = 3;
				// Button captions reuse the SiteList resource keys and are looked up for the
				// culture held in Globals.
				this.cmdSave.Text = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.Save",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Save is disabled here and again in ShowButtons. Only Clear, Modify, Delete and
				// Add are wired to handlers below.
				this.cmdSave.Enabled = false;
				this.cmdSave.ForeColor = ((System.Drawing.Color)(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().FontColour["ContentNavBar"]));
				// 
				// cmdClear
				// 
				this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdClear.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdClear.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "clear.ico");
				this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdClear.Location = new System.Drawing.Point(304, 7);
				this.cmdClear.Name = "cmdClear";
				this.cmdClear.Size = new System.Drawing.Size(68, 40);
				this.cmdClear.TabIndex = 4;
				this.cmdClear.Text = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.Clear",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdClear.Click += new System.EventHandler(CmdClearClick);
				this.cmdClear.ForeColor = ((System.Drawing.Color)(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().FontColour["ContentNavBar"]));
				// 
				// cmdModify
				// 
				this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdModify.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdModify.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "modify.ico");
				this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdModify.Location = new System.Drawing.Point(160, 7);
				this.cmdModify.Name = "cmdModify";
				this.cmdModify.Size = new System.Drawing.Size(68, 40);
				this.cmdModify.TabIndex = 2;
				this.cmdModify.Text = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.Modify",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Modify opens the details screen with the current row loaded; see CmdModifyClick.
				this.cmdModify.Click += new System.EventHandler(CmdModifyClick);				
				this.cmdModify.ForeColor = ((System.Drawing.Color)(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().FontColour["ContentNavBar"]));
				// 
				// cmdDelete
				// 
				this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.cmdDelete.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdDelete.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "delete.jpg");
				this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdDelete.Location = new System.Drawing.Point(88, 7);
				this.cmdDelete.Name = "cmdDelete";
				this.cmdDelete.Size = new System.Drawing.Size(68, 40);
				this.cmdDelete.TabIndex = 1;
				this.cmdDelete.Text = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.Delete",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Delete asks for confirmation and then refuses "CMG" rows and the logged-in user
				// before anything is removed.
				this.cmdDelete.Click += new System.EventHandler(CmdDeleteClick);
				this.cmdDelete.ForeColor = ((System.Drawing.Color)(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().FontColour["ContentNavBar"]));
				// 
				// cmdAdd
				// 
				this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;	
			    this.cmdAdd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdAdd.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "add.ico");
				this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdAdd.Location = new System.Drawing.Point(16, 7);
				this.cmdAdd.Name = "cmdAdd";
				this.cmdAdd.Size = new System.Drawing.Size(68, 40);
				this.cmdAdd.TabIndex = 0;
				this.cmdAdd.Text = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.Add",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);			   	
				this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				// Add opens the details screen without passing a row; see CmdAddClick.
				this.cmdAdd.Click += new System.EventHandler(CmdAddClick);
				this.cmdAdd.ForeColor = ((System.Drawing.Color)(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().FontColour["ContentNavBar"]));
				// 
			    // pnlCountryIdentifier
				// 
				inpnlCountryIdentifier.Controls.Clear();			
				
				// These sizes apply to the form itself, which this class never shows. What the
				// user sees lives in the caller's panels.
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(1028, 585);
				this.Name = "UIUserList";
				this.Text = "DORLEVAN";

				// Layout is resumed with false, so no layout is forced at this point and the
				// panels lay out on their next pass. The grid's EndInit follows, before the
				// binding work starts.
				inpnlContent.ResumeLayout(false);	
				((System.ComponentModel.ISupportInitialize)(this.dbgrdUserList)).EndInit();			
				inpnlContentNavBar.ResumeLayout(false);
				inpnlCountryIdentifier.ResumeLayout(false);	

				// BindDataGrid runs only after the grid's EndInit and the layout resumes. The
				// binding and the table style are therefore applied to a fully initialized grid.
				this.ResumeLayout(false);			
				this.BindDataGrid();

				// check if the user wants hints to be shown on the screen
				bool nHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				// The "Hint" setting is converted with Convert.ToBoolean, so it must be a value
				// such as "True" or "False". Tooltips are attached only when it is true, and a
				// value that cannot be converted throws into the catch below.
				if(nHint == true)
				{
					//Set the tooltip for all the controls on the window
					this.SetToolTip();
				}

				// Focus goes to Add, Save is disabled again, and the shared help context id is set
				// from the HelpTopics entry keyed "SUR".
				this.cmdAdd.Focus();
				// Show the user selections to the user
				this.ShowButtons();
			    Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().HelpContextId = Convert.ToString(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().HelpTopics["SUR"]);				
			}
			catch(Exception resourceEx)
			{
				// On any failure during construction, shows the generic SiteList error text under
				// the application name, then logs the exception message.
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Siemens.QUARIREX.Fleet.DORLEVAN.Common.Logger.GetInstance().Log("Error : "+resourceEx.Message,"UIUserList", "UIUserList");
			}
		}
		
		#region BindDataGrid
		/// <summary>
		///  Method to bind the datagrid with the contents of the dataset	
		/// </summary>				
		/// <returns>
		/// NA	
		/// </returns>		
		private void BindDataGrid()
		{
			try
			{
				Logger.GetInstance().Log("Getting User List", "BindDataGrid", "UIUserList");
				// Loads the users of Globals.AccountId into dsUserList by ref. A non-zero result
				// shows an information box, but binding still goes ahead with whatever the dataset
				// then holds.
				int result=m_UserListBO.GetUserList(ref dsUserList, Globals.AccountId);
				if(result != 0)
				{
					MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.BindDataGrid",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					Logger.GetInstance().Log("Could not get User List", "BindDataGrid", "UIUserList.cs");
				}
				// Binds the grid to the "KT_LOGIN_DETAILS" table of the dataset. This table name
				// must match the table GetUserList fills, because every handler in this class
				// looks the table up by the same string.
				this.dbgrdUserList.SetDataBinding(this.dsUserList, "KT_LOGIN_DETAILS");
				// hide the columns
				this.HideColumn();
			}
			catch(Exception resourceEx)
			{
				// A failure during the load or the styling shows the generic error box. The grid
				// keeps whatever binding it had reached at that point.
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"BindDataGrid", "UIUserList");	
			}
		}
		#endregion

		#region Mouse Events
		#region DbgrdUserListClicked
		/// <summary>
		/// Method called when the datagrid is clicked	
		/// </summary>				
		/// <returns>
		/// NA	
		/// </returns>	
		/// <param name="sender">
		/// Object reference of the datagrid on which the click was performed
		/// </param>	
		/// <param name="e">
		/// Event arguments of the click
		/// </param>
		private void DbgrdUserListClicked(object sender, System.EventArgs e)
		{
			try
			{
				// Acts only when the grid's current row lies inside the table. With 5 rows,
				// indexes 0 to 4 pass, while -1 (no current row) and positions past the end are
				// ignored without a message.
				if ((dbgrdUserList.CurrentRowIndex <= (dsUserList.Tables["KT_LOGIN_DETAILS"].Rows.Count-1)) && (dbgrdUserList.CurrentRowIndex >= 0))
				{
					Logger.GetInstance().Log("DBGrid item row clicked", "DbgrdUserListClicked", "UIUserList");
					// The OperCode column is looked up by name each time. If it is missing,
					// dColIndex keeps its last value, which is 0 before any lookup has succeeded
					// because int fields start at 0.
					dCol = dsUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
					}

					// The code is read through the grid indexer, that is, from the row as
					// displayed. Convert.ToInt32 throws on a DBNull cell, and that exception is
					// caught below.
					int _iUserCode = Convert.ToInt32(dbgrdUserList[dbgrdUserList.CurrentRowIndex, dColIndex]);
				
					// The selected code is kept as a string in the static Globals.UserDetCode,
					// where code outside this class can read it. The dataset row position found
					// next is stored in m_igridRowIndex.
					Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.UserDetCode = Convert.ToString(_iUserCode);

					// get the row index from the dataset
					m_igridRowIndex = GetOriginalRowId(_iUserCode);				
				}
			}
			catch(Exception resourceEx)
			{
				// Errors in this handler use the UserList error key rather than the SiteList one.
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"DbgrdUserListClicked", "UIDriverGroupList");
			}
		}
		#endregion
		#endregion

		#region Button Events
		#region CmdAddClick
		/// <summary>
		/// Method for the add button	
		/// </summary>			
		/// <returns>
		/// NA
		/// </returns>				
		/// <param name="sender">
		/// Object reference of the button on which the click was performed
		/// </param>	
		/// <param name="e">
		/// Event arguments of the click
		/// </param>
		private void CmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UIUserList");
				// The operation name is set before UIUserDetails is constructed, so it is already
				// in place when that constructor runs.
				appWindow.Globals.CurrentOperation = "Add";
				// The details screen receives the same three panels by ref. Unlike Modify and
				// double-click, no Show call follows and no dataset or row position is passed; the
				// new object is not kept.
				UIUserDetails uiUserDetails = new UIUserDetails(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);				
			}
			catch(Exception resourceEx)
			{
				// MessageBoxIcon.Hand has the same value as MessageBoxIcon.Error, so this box
				// looks like the others.
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"CmdAddClick", "UIUserList");
			}
		}
		#endregion

		#region CmdDeleteClick
		/// <summary>
		/// Method for deleting the record from the database	
		/// </summary>								
		/// <returns>
		/// NA
		/// </returns>			
		/// <param name="sender">
		/// Object reference of the button on which the click was performed
		/// </param>	
		/// <param name="e">
		/// Event arguments of the click
		/// </param>
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete button clicked", "CmdDeleteClick", "UIUserList");
				// Starts empty. If the UserCat column is missing, the "CMG" test below fails and
				// the delete continues.
				string strUserCatg = "";
								
				// Two guards apply: the table must have rows, and the grid must have a current row
				// (index 0 or more). If either fails, the same "no records to delete" message is
				// shown.
				if (dsUserList.Tables["KT_LOGIN_DETAILS"].Rows.Count != 0)
				{
					if (dbgrdUserList.CurrentRowIndex >= 0)
					{
						//Get the user preference as Yes when the user clicks the yes button
						DialogResult uiMessageResult;
						// The confirmation comes first. The checks on the user category and on the
						// logged-in user run only after the user has answered Yes.
						uiMessageResult = MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.DeleteQuestion",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						// Compares the enum names as strings, which gives the same result as
						// comparing the DialogResult values directly.
						if (uiMessageResult.ToString() == DialogResult.Yes.ToString())
						{				
							// Starts at -1. If the OperCode column is absent, -1 stays, is written
							// to UserDetCode as "-1", and is passed to the row lookup below.
							int _iUserCode = -1;	
							dCol = dsUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];
							if (dCol != null)
							{
								dColIndex = dCol.Ordinal;									
								_iUserCode = Convert.ToInt32(dbgrdUserList[dbgrdUserList.CurrentRowIndex, dColIndex]);
							}
							Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.UserDetCode = Convert.ToString(_iUserCode);							

							// The user category is read from the same displayed row as the code.
							dCol = dsUserList.Tables["KT_LOGIN_DETAILS"].Columns["UserCat"];											
							if(dCol != null)
							{
								dColIndex = dCol.Ordinal;									
								strUserCatg =	dbgrdUserList[dbgrdUserList.CurrentRowIndex, dColIndex].ToString();
							}
							// A row whose UserCat is exactly "CMG" is refused with the DefaultUser
							// message, and nothing is deleted.
							if(strUserCatg == "CMG")
							{
								MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.DefaultUser",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);								
								return;
							}

							// Compares the selected code with the logged-in operator's code as
							// strings. For example, selecting user 7 while OperCode is 7 gives "7"
							// == "7", and the delete is refused.
							if(Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.UserDetCode.ToString() == Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.OperCode.ToString())
							{
								MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.LoggedInUser",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
														
							// DeleteUserDetails receives the dataset row position, not the grid
							// position, together with the dataset by ref. The code is translated
							// first because the displayed order can differ from the table order
							// once the grid is sorted.
							int iResult = m_UserListBO.DeleteUserDetails(this.GetOriginalRowId(_iUserCode), ref dsUserList);											
																				
							// check if it was deleted or not
							if(iResult == 0)
							{
								// When the last row has been removed, UserDetCode is cleared to an
								// empty string. Otherwise it keeps the deleted user's code.
								if(dsUserList.Tables["KT_LOGIN_DETAILS"].Rows.Count==0)
									Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.UserDetCode="";
								
								// Mono's DataGrid stops following row clicks when a row is removed under it: it is bound again.
								dbgrdUserList.DataSource = null;
								// BindDataGrid loads the list again and reapplies the column
								// style, so the success message appears only after the grid shows
								// the refreshed rows.
								this.BindDataGrid();
								Logger.GetInstance().Log("Record deleted successfully", "CmdDeleteClick", "UIUserList.cs");
								MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.DeleteSuccess",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else if(iResult == -200)
							{
								// A result of -200 gets its own message from the
								// "Conncurrency.delete" key, followed by a rebind. DataSource is
								// not cleared first on this path.
								MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Conncurrency.delete",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Information);
								this.BindDataGrid();
							}
							else
							{
								// Any other non-zero result is logged and reported through error
								// number -171. The grid is not reloaded on this path.
								Logger.GetInstance().Log("Record could not be deleted", "CmdDeleteClick", "UIUserList.cs");
								MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ErrorHandler.GetErrorMessage(-171,Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
					else
					{
						// This is reached when the table has rows but the grid has no current row.
						MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.NoRecordsDelete",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.NoRecordsDelete",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception resourceEx)
			{
				// A failure at any step of the delete shows the generic error box. Nothing already
				// done by DeleteUserDetails is undone.
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"CmdDeleteClick", "UIUserList");
			}
		}
		#endregion

		#region CmdModifyClick
		/// <summary>
		/// Method for the modify button	
		/// </summary>	
		/// <returns>
		/// NA
		/// </returns>				
		/// <param name="sender">
		/// Object reference of the button on which the click was performed
		/// </param>	
		/// <param name="e">
		/// Event arguments of the click
		/// </param>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UIUserList");				
				// Checks only that the table has rows. The grid's current row index is then used
				// as it is.
				if (dsUserList.Tables["KT_LOGIN_DETAILS"].Rows.Count != 0)
				{
					// Set before the details screen is created, as in CmdAddClick, so that its
					// constructor already sees "Modify".
					appWindow.Globals.CurrentOperation = "Modify";
							
					// The column lookup is repeated in every handler because dCol and dColIndex
					// are shared fields that other handlers overwrite.
					dCol = dsUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
					}

					// Reads the code from the displayed row and publishes it in
					// Globals.UserDetCode before the details screen is built.
					int iUserCode = Convert.ToInt32(dbgrdUserList[dbgrdUserList.CurrentRowIndex, dColIndex]);
					Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.UserDetCode = iUserCode.ToString();

					// Builds the details screen on the same panels, then calls Show with the
					// dataset by ref and the dataset row position. GetOriginalRowId returns -1
					// when no row holds the code.
					UIUserDetails TheUIUserDetail = new UIUserDetails(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);								
					TheUIUserDetail.Show(ref dsUserList, GetOriginalRowId(iUserCode));						
				}
				else
				{
					// Shown when the table is empty, so there is nothing to modify.
					MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.NoRecordsModify",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception resourceEx)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"CmdModifyClick", "UIUserList");
			}
		}
		#endregion

		#region CmdClearClick
		/// <summary>
		/// Method for the clear button	
		/// </summary>				
		/// <returns>
		/// NA
		/// </returns>				
		/// <param name="sender">
		/// Object reference of the button on which the click was performed
		/// </param>	
		/// <param name="e">
		/// Event arguments of the click
		/// </param>		
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Clear button clicked", "CmdClearClick", "UIUserList");
				// DataSet.Clear removes the rows of every table but keeps the tables and their
				// columns. GetUserList then loads the list again into the same dataset object.
				dsUserList.Clear();
				// Reloads the account's users. A non-zero result shows error number -152, and the
				// refresh of the grid still continues.
				int result=m_UserListBO.GetUserList(ref dsUserList, Globals.AccountId);
				if(result != 0)
				{
					// Unlike BindDataGrid, this path shows an error box rather than an information
					// box when loading fails.
					MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ErrorHandler.GetErrorMessage(-152,Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// Refresh the datagrid
				
				this.pnlContent.SuspendLayout();
				// The content panel is emptied, the grid is bound to the table by name and then
				// added back as the only control. Any other control that was in the panel is
				// removed.
				this.pnlContent.Controls.Clear();				
				this.dbgrdUserList.SetDataBinding(this.dsUserList, "KT_LOGIN_DETAILS");
				// Add the system controls to the content panel				
				this.pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] { this.dbgrdUserList});
				this.pnlContent.ResumeLayout(false);
				// The grid is then bound to the table object directly, the same final step
				// HideColumn takes. The CurrencyManager found through the main window's
				// BindingContext exposes a DataView, and setting its AllowNew to false removes the
				// grid's empty row for adding records.
				dbgrdUserList.DataSource = this.dsUserList.Tables["KT_LOGIN_DETAILS"];
				CurrencyManager currency = (CurrencyManager)appWindow.BindingContext[dbgrdUserList.DataSource, dbgrdUserList.DataMember];
				((DataView)currency.List).AllowNew = false;
			}
			catch(Exception resourceEx)
			{
				// A failure during the refresh shows the generic error box, and the grid keeps
				// whatever state it had reached.
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"CmdClearClick", "UIUserList");
			}
		}	
	
		#endregion
		#endregion
		#region MouseDblClick
		/// <summary>
		/// Method called the datagrid has been double clicked	
		/// </summary>				
		/// <returns>
		/// NA
		/// </returns>				
		/// <param name="sender">
		/// Object reference of the datagrid on which the double click was performed
		/// </param>	
		/// <param name="ne">
		/// Event arguments of the double click
		/// </param>
		private void DbgrdUserListItemDoubleClicked(object sender, System.EventArgs ne)
		{			
			try
			{
				Logger.GetInstance().Log("DBGrid double clicked", "DbgrdUserListItemDoubleClicked", "UIUserList");				
				// Opens the details screen only when the table has rows and the current row is not
				// past the last one. For example, 3 rows allow indexes up to 2.
				if(dsUserList.Tables["KT_LOGIN_DETAILS"].Rows.Count != 0 && dbgrdUserList.CurrentRowIndex <= (dsUserList.Tables["KT_LOGIN_DETAILS"].Rows.Count-1))
				{
					dCol = dsUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];
					if (dCol != null)
					{
						dColIndex = dCol.Ordinal;
						// The OperCode cell is tested in the table row at the grid's current
						// index. If it is blank, the double-click does nothing and shows no
						// message.
						if (dsUserList.Tables["KT_LOGIN_DETAILS"].Rows[dbgrdUserList.CurrentRowIndex].ItemArray[dColIndex].ToString() != "")
						{
							// The details screen is opened under the operation name "DoubleClick"
							// rather than "Modify", set before it is constructed.
							appWindow.Globals.CurrentOperation = "DoubleClick";
					
							int iUserCode = Convert.ToInt32(dbgrdUserList[dbgrdUserList.CurrentRowIndex, dColIndex]);
							Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.UserDetCode = iUserCode.ToString();

							UIUserDetails TheUIUserDetail = new UIUserDetails(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);								
							// As in CmdModifyClick, Show receives the dataset by ref and the
							// dataset row position of the selected code.
							TheUIUserDetail.Show(ref dsUserList, GetOriginalRowId(iUserCode));
						}	
					}	
				}
				else
				{
					// Shown when the table is empty or the current row lies past its end.
					MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.NoRecordsDetails",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception resourceEx)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"DbgrdUserListItemDoubleClicked", "UIUserList");
			}
		}
		#endregion
		#region SetToolTip
		/// <summary>
		/// Method for setting the toolTip for the window controls
		/// </summary>				
		/// <returns>
		/// NA
		/// </returns>		
		private void SetToolTip()
		{
			try
			{
				Logger.GetInstance().Log("Setting the tooltip", "SetToolTip", "UIUserList");
				// Each button's tooltip text comes from a SiteList resource key for the current
				// culture. Save is given an empty text.
				this.toolTipUserList.SetToolTip( this.cmdAdd, Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.cmdAddToolTip",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture) );
				this.toolTipUserList.SetToolTip( this.cmdDelete, Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.cmdDeleteToolTip",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture) );
				this.toolTipUserList.SetToolTip( this.cmdModify, Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.cmdModifyToolTip",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture) );			
				this.toolTipUserList.SetToolTip( this.cmdSave, "" );
				this.toolTipUserList.SetToolTip( this.cmdClear, Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.cmdClearToolTip",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture) );
			}
			catch(Exception resourceEx)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"SetToolTip", "UIUserList");
			}
		}
		#endregion
				
		#region GetOriginalRowId	
		/// <summary>
		/// Method for getting the row number of the dataset corresponding to the datagrid
		/// </summary>	
		/// <returns>
		/// Row id
		/// </returns>				
		/// <param name="inUserCode">
		/// Userdetails id of the selected row
		/// </param>
		public int GetOriginalRowId(int inUserCode)
		{
			try
			{
				// Returns -1 when no row holds the code, and also after any exception.
				int _iRowId = -1;
						
				// The column index is found by name before the scan. If OperCode is missing, the
				// previous dColIndex is used.
				dCol = dsUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];						
				
				if (dCol != null)
				{
					dColIndex = dCol.Ordinal;
				}									

				// A linear scan in table order where the first match wins. With codes [12, 7, 30]
				// and input 7, the loop stops at i = 1 and returns 1; with duplicate codes the
				// earliest row is returned.
				for (int i = 0; i < dsUserList.Tables["KT_LOGIN_DETAILS"].Rows.Count; i++)
				{								
					// ItemArray builds a new object array for the whole row on each test. A DBNull
					// code makes Convert.ToInt32 throw into the catch.
					if (inUserCode == Convert.ToInt32(dsUserList.Tables["KT_LOGIN_DETAILS"].Rows[i].ItemArray[dColIndex]))
					{
						_iRowId = i;
						break;
					}
				}
				return _iRowId;			
			}
			catch(Exception resourceEx)
			{
				// The error box is shown here before -1 is returned, so the caller receives -1
				// after the user has already seen a message.
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"GetOriginalRowId", "UIUserList");
				return -1;
			}
		}
		#endregion

		#region ShowButtons	
		/// <summary>
		/// Method to set the state of the buttons; the save button is disabled on this window
		/// </summary>				
		/// <returns>
		/// NA
		/// </returns>		
		private void ShowButtons()
		{
			try
			{
				Logger.GetInstance().Log("Showing the buttons for the previous operation performed", "ShowButtons", "UIUserList");
				// Only the Save button's state is set. The other buttons keep their enabled state.
				this.cmdSave.Enabled = false;
			}
			catch(Exception resourceEx)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"ShowButtons", "UIUserList");
			}
		}
		#endregion

		#region HideColumns		
		/// <summary>
		/// Method for hiding the columns of the dataset that we do not want to display to a user	
		/// </summary>			
		/// <returns>
		/// NA
		/// </returns>		
		private void HideColumn()
		{
			try
			{
				Logger.GetInstance().Log("Hiding extra columns that have been selected in query", "HideColumn", "UIUserList");
				// The mapping name is taken from DataMember, which is "KT_LOGIN_DETAILS" after
				// SetDataBinding, so the style applies to that table. Its column styles are filled
				// from the bound table's columns when the style is added.
				tsUserList.MappingName = dbgrdUserList.DataMember;
				// The style is added once (BindDataGrid runs again after a delete); it is the first
				// and index 0 is used.
				if (!dbgrdUserList.TableStyles.Contains(tsUserList))
					dbgrdUserList.TableStyles.Add(tsUserList);

			    // The fixed indexes here and below require at least 23 column styles. Fewer
			    // columns make an indexer throw, and the rest of the method, including the final
			    // binding, is skipped through the catch.
			    dbgrdUserList.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				dbgrdUserList.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdUserList.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
				dbgrdUserList.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
				dbgrdUserList.TableStyles[0].GridColumnStyles[4].ReadOnly = true;
				dbgrdUserList.TableStyles[0].GridColumnStyles[5].ReadOnly = true;
			
				// Headers for the first six columns come from the resource keys
				// UserList.UserListHeader1 to UserListHeader6.
				dbgrdUserList.TableStyles[0].GridColumnStyles[0].HeaderText = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.UserListHeader1",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				dbgrdUserList.TableStyles[0].GridColumnStyles[1].HeaderText = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.UserListHeader2",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				dbgrdUserList.TableStyles[0].GridColumnStyles[2].HeaderText = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.UserListHeader3",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				dbgrdUserList.TableStyles[0].GridColumnStyles[3].HeaderText = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.UserListHeader4",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				dbgrdUserList.TableStyles[0].GridColumnStyles[4].HeaderText = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.UserListHeader5",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);
				dbgrdUserList.TableStyles[0].GridColumnStyles[5].HeaderText = Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("UserList.UserListHeader6",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture);

				// The six visible widths are 110 + 110 + 75 + 97 + 97 + 92 = 581 pixels.
				dbgrdUserList.TableStyles[0].GridColumnStyles[0].Width = 110;
				dbgrdUserList.TableStyles[0].GridColumnStyles[1].Width = 110;
				dbgrdUserList.TableStyles[0].GridColumnStyles[2].Width = 75;
				dbgrdUserList.TableStyles[0].GridColumnStyles[3].Width = 97;
				dbgrdUserList.TableStyles[0].GridColumnStyles[4].Width = 97;
				dbgrdUserList.TableStyles[0].GridColumnStyles[5].Width = 92;
				
				// hiding the extra columns
				dbgrdUserList.TableStyles[0].GridColumnStyles[6].Width = 0;
				// Together with column 6 above, the seventeen columns 6 to 22 get a width of 0.
				// They stay in the binding and can still be read through the grid indexer, but
				// they take up no space.
				dbgrdUserList.TableStyles[0].GridColumnStyles[7].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[8].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[9].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[10].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[11].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[12].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[13].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[14].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[15].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[16].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[17].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[18].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[19].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[20].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[21].Width = 0;
				dbgrdUserList.TableStyles[0].GridColumnStyles[22].Width = 0;
				
				// DarkGray is set on the table style, so it replaces the grid's header back colour
				// for this table only.
				dbgrdUserList.TableStyles[0].HeaderBackColor = Color.DarkGray;	
				// The grid is bound to the table object, and then the DataView behind its
				// CurrencyManager gets AllowNew set to false, so the grid shows no empty row for
				// adding records.
				dbgrdUserList.DataSource = this.dsUserList.Tables["KT_LOGIN_DETAILS"];
				CurrencyManager currency = (CurrencyManager)appWindow.BindingContext[dbgrdUserList.DataSource, dbgrdUserList.DataMember];
				((DataView)currency.List).AllowNew = false;
			}
			catch(Exception resourceEx)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("SiteList.CommonError",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.DORLEVAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.DORLEVAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+resourceEx.Message,"HideColumn", "UIUserList");
			}
		}
		#endregion
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only when called with disposing true, that is,
			// from Dispose(). Base disposal always runs last.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// UIUserList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 342);
			this.Name = "UIUserList";
			this.Text = "UIUserList";
		}
		#endregion
	}
}
