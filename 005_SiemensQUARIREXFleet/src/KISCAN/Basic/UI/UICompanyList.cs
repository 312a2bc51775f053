/*
 * Shows the company list in a data grid and lets the user add, view, modify, delete and reload
 * entries. The constructor takes over panels owned by the main window: it clears them, places the
 * grid and five buttons on them, then binds the grid through BindDataGrid and HideColumn. Rows
 * come from the business-layer list call into the shared data set's KT_ACCOUNT table. Handlers
 * read the company ID from hidden grid column 7, store it in Globals.CompanyID, and map it back to
 * a table position with GetOriginalRowId before passing the data set and position to the details
 * screen or the delete call. Each handler catches its own exceptions, shows a localized error box
 * and logs the message.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Resources;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Globalization;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UICompanyList.
	/// </summary>
	public class UICompanyList : System.Windows.Forms.Form
	{
		#region DECLARATIONS		
        /// <summary>
        /// The five navigation buttons are created in the constructor and placed on the passed
        /// nav-bar panel rather than on this form.
        /// </summary>
        internal System.Windows.Forms.Button cmdSave;
        internal System.Windows.Forms.Button cmdClear;
        internal System.Windows.Forms.Button cmdModify;
        internal System.Windows.Forms.Button cmdDelete;
        internal System.Windows.Forms.Button cmdAdd;
		/// <summary>
		/// Handlers read the company ID from column 7 and the source flag from column 20 of this
		/// grid through its indexer, so those positions must stay where the table style puts them.
		/// </summary>
		private UIDataGrid dbgrdCompanyList;
        /// <summary>
        /// Holds the KT_ACCOUNT table filled by the list call; it is passed by ref to the business
        /// layer and to the details screen, so all of them work on the same set.
        /// </summary>
        private System.Data.DataSet dsCompanyList = null;
        /// <summary>
        /// Scratch fields reused by the delete and double-click handlers when they look up a column
        /// by name.
        /// </summary>
        private System.Data.DataColumn dCol;
        private long dColIndex;
		/// <summary>
		/// Main window whose globals and binding context this screen uses.
		/// </summary>
		private MainWindow appWindow;
        /// <summary>
        /// Panels owned by the main window; this screen clears and refills them, and passes the
        /// same references on to the details screen.
        /// </summary>
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlContentNavBar;
        private System.Windows.Forms.Panel pnlCountryIdentifier;
        /// <summary>
        /// One table style reused across rebinds; HideColumn adds it to the grid's style collection
        /// only if it is not there yet.
        /// </summary>
        private System.Windows.Forms.DataGridTableStyle tsCompanyList = new DataGridTableStyle();
        /// <summary>
        /// Table position of the last clicked company, as found by GetOriginalRowId; -1 when the ID
        /// is not in the table.
        /// </summary>
        private int m_igridRowIndex = 0;
        private Font m_Font;
        /// <summary>
        /// Business-layer object that fills the data set and deletes from it; its calls count as
        /// successful only when they return 0.
        /// </summary>
        private BOUtilities m_CompanyListBO;		
        private VOPrivileges voPrivs = new VOPrivileges();
        /// <summary>
        /// Tooltip texts are only assigned when the Hint setting is on.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipCompanyList = new System.Windows.Forms.ToolTip();
		private System.ComponentModel.Container components = null;

		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Builds the screen inside the caller's panels: clears them, adds the grid and buttons,
		/// binds the data, then sets tooltips, focus and help context. The panels arrive by ref but
		/// are only stored and modified, never replaced. An exception at any step shows a generic
		/// error and skips every later step, so a failing icon load leaves the grid unbound.
		/// </summary>
		public UICompanyList(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{		
            try
            {
                Logger.GetInstance().Log("Inside the Constructor for the Company List class", "UICompanyList", "UICompanyList");
                appWindow = inAppWindow;
                pnlContent = inpnlContent;
                pnlContentNavBar = inpnlContentNavBar;
                pnlCountryIdentifier = inpnlCountryIdentifier;

                Logger.GetInstance().Log("Creating an object of the Company Details Class", "UICompanyList", "UICompanyList.cs");
                // A fresh data set that BindDataGrid fills through the business object created
                // next.
                dsCompanyList = new DataSet();
                m_CompanyListBO = new BOUtilities();
                string fontName = Convert.ToString(Globals.GetInstance().FontName["Content"]);
                float fontSize = (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
                m_Font = new Font(fontName, fontSize);
                Logger.GetInstance().Log("Set the font size as " + m_Font, "UICompanyList", "UICompanyList.cs");
                ResourceManager resMan = new ResourceManager(typeof(UICompanyList));

                //Initialize Controls.
                dbgrdCompanyList = new UIDataGrid();
                this.cmdSave = new System.Windows.Forms.Button();
                this.cmdClear = new System.Windows.Forms.Button();
                this.cmdModify = new System.Windows.Forms.Button();
                this.cmdDelete = new System.Windows.Forms.Button();
                this.cmdAdd = new System.Windows.Forms.Button();

                // Layout is suspended on all three panels and on the form while controls are added
                // and sized, and resumed together at the end, so each lays out once instead of
                // after every change.
                inpnlContent.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdCompanyList)).BeginInit();
                inpnlContentNavBar.SuspendLayout();
                inpnlCountryIdentifier.SuspendLayout();
                this.SuspendLayout();
                //
                // pnlContent-- dbgrdCompanyList
                //
                this.pnlContent.Controls.Clear();
                // The content panel is cleared first so the grid replaces whatever the previous
                // screen showed there.
                this.pnlContent.Controls.Add(this.dbgrdCompanyList);
                //
                // dbgrdCompanyList
                //
                this.dbgrdCompanyList.CaptionVisible = false;
                // The grid builds its own font from the same Content font name and size keys.
                this.dbgrdCompanyList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                this.dbgrdCompanyList.DataMember = "";
                this.dbgrdCompanyList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                this.dbgrdCompanyList.Location = new System.Drawing.Point(0, 8);
                this.dbgrdCompanyList.Name = "dbgrdCompanyList";
                this.dbgrdCompanyList.Size = new System.Drawing.Size(626, 385);
                this.dbgrdCompanyList.TabIndex = 5;
                // A double-click opens the details screen for the current row, while a single
                // click only records the selection.
                this.dbgrdCompanyList.DoubleClick += new System.EventHandler(this.DbgrdCompanyListItemDoubleClicked);
                this.dbgrdCompanyList.Click += new System.EventHandler(this.DbgrdCompanyListClicked);

                // Colours come from the global colour tables and are cast to Color, so those
                // entries must hold Color values or the cast throws and the constructor's catch
                // runs.
                this.dbgrdCompanyList.ForeColor = ((Color)Globals.GetInstance().FontColour["Content"]);
                this.dbgrdCompanyList.BackgroundColor = ((Color)Globals.GetInstance().PanelColour["Content"]);
                //
                // pnlContentNavBar
                //
                this.pnlContentNavBar.Controls.Clear();
                // All five buttons go onto the cleared nav bar at X positions that step by 72 (68
                // wide plus a 4-pixel gap): Add 16, Delete 88, Modify 160, Save 232, Clear 304,
                // matching tab indices 0 to 4.
                this.pnlContentNavBar.Controls.Add(this.cmdSave);
                this.pnlContentNavBar.Controls.Add(this.cmdClear);
                this.pnlContentNavBar.Controls.Add(this.cmdModify);
                this.pnlContentNavBar.Controls.Add(this.cmdDelete);
                this.pnlContentNavBar.Controls.Add(this.cmdAdd);
                //
                // cmdSave
                //
                this.cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                // Icons are loaded from files under the global icon folder; a missing file throws
                // and ends the constructor early through its catch.
                this.cmdSave.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "save.ico");
                this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdSave.Location = new System.Drawing.Point(232, 7);
                this.cmdSave.Name = "cmdSave";
                this.cmdSave.Size = new System.Drawing.Size(68, 40);
                this.cmdSave.TabIndex = 3;
                // Button captions are looked up from SiteList resource keys in the current
                // culture.
                this.cmdSave.Text = ResourceHandler.GetValue("SiteList.Save",Globals.GetInstance().Culture);
                this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdSave.Enabled = false;
                this.cmdSave.ForeColor = ((Color)Globals.GetInstance().FontColour["ContentNavBar"]);
                //
                // cmdClear
                //
                this.cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdClear.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                this.cmdClear.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "clear.ico");
                this.cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdClear.Location = new System.Drawing.Point(304, 7);
                this.cmdClear.Name = "cmdClear";
                this.cmdClear.Size = new System.Drawing.Size(68, 40);
                this.cmdClear.TabIndex = 4;
                this.cmdClear.Text = ResourceHandler.GetValue("SiteList.Clear",Globals.GetInstance().Culture);
                this.cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdClear.Click += new System.EventHandler(this.CmdClearClick);
                this.cmdClear.ForeColor = ((Color)Globals.GetInstance().FontColour["ContentNavBar"]);
                //
                // cmdModify
                //
                this.cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdModify.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                this.cmdModify.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "modify.ico");
                this.cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdModify.Location = new System.Drawing.Point(160, 7);
                this.cmdModify.Name = "cmdModify";
                this.cmdModify.Size = new System.Drawing.Size(68, 40);
                this.cmdModify.TabIndex = 2;
                this.cmdModify.Text = ResourceHandler.GetValue("SiteList.Modify",Globals.GetInstance().Culture);
                this.cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
                this.cmdModify.ForeColor = ((Color)Globals.GetInstance().FontColour["ContentNavBar"]);
                //
                // cmdDelete
                //
                this.cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdDelete.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                this.cmdDelete.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "delete.jpg");
                this.cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdDelete.Location = new System.Drawing.Point(88, 7);
                this.cmdDelete.Name = "cmdDelete";
                this.cmdDelete.Size = new System.Drawing.Size(68, 40);
                this.cmdDelete.TabIndex = 1;
                this.cmdDelete.Text = ResourceHandler.GetValue("SiteList.Delete",Globals.GetInstance().Culture);
                this.cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
                this.cmdDelete.ForeColor = ((Color)Globals.GetInstance().FontColour["ContentNavBar"]);
                //
                // cmdAdd
                //
                this.cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
                this.cmdAdd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                this.cmdAdd.Image = new System.Drawing.Bitmap(appWindow.Globals.IconLocation + "add.ico");
                this.cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.cmdAdd.Location = new System.Drawing.Point(16, 7);
                this.cmdAdd.Name = "cmdAdd";
                this.cmdAdd.Size = new System.Drawing.Size(68, 40);
                this.cmdAdd.TabIndex = 0;
                this.cmdAdd.Text = ResourceHandler.GetValue("SiteList.Add",Globals.GetInstance().Culture);
                this.cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
                this.cmdAdd.ForeColor = ((Color)Globals.GetInstance().FontColour["ContentNavBar"]);
                //
                // pnlCountryIdentifier
                //
                this.pnlCountryIdentifier.Controls.Clear();

                // The form's own size and title are set even though its visible controls live on
                // the main window's panels.
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.ClientSize = new System.Drawing.Size(1028, 585);
                this.Name = "UICompanyList";
                this.Text = "TISOffice";				

                // Resumes layout without forcing an immediate layout pass, pairing each
                // SuspendLayout and BeginInit above.
                inpnlContent.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.dbgrdCompanyList)).EndInit();
                inpnlContentNavBar.ResumeLayout(false);
                inpnlCountryIdentifier.ResumeLayout(false);
                this.ResumeLayout(false);

                //Bind the data grid.
                this.BindDataGrid();
                //load the tooltip
                bool showHidetip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                // Tooltips are added only when the Hint setting converts to true; a missing
                // setting converts to false.
                if (showHidetip)
                {
                    SetToolTip();
                }
                // Gives the Add button keyboard focus.
                cmdAdd.Focus();

                // Points the shared help context at the help entry stored under the UCD key.
                Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["UCD"]);
			}
			catch(Exception ex)
			{
				// Any exception from setup lands here; the user sees a generic message and the
				// rest of setup is skipped.
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "UICompanyList", "UICompanyList");   
			}
		}

		#endregion
		#region PRIVATE METHODS
        /// <summary>
        /// Function to Bind the Data grid.
        /// </summary>
        private void BindDataGrid()
        {
            // Removing the tables themselves, not just their rows, means the binding below finds
            // KT_ACCOUNT only if the list call creates it again.
            try
            {
                //Empty the tables.
                dsCompanyList.Tables.Clear();

				Logger.GetInstance().Log ("Getting Company List","BindDataGrid","UICompanyList");
                // The data set goes by ref so the business object fills it in place; any result
                // other than 0 counts as failure.
                int liRetVal = m_CompanyListBO.GetCompanyList(ref dsCompanyList);

                // On failure the user is told, but the binding below still runs on whatever the
                // data set now holds.
                if (liRetVal != 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("companyList.ListNotFound",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.GetInstance().Log("Could not get Site List", "BindDataGrid", "UICompanyList.cs");
                }
                // Binding with member KT_ACCOUNT sets the grid's DataMember, which HideColumn then
                // uses as the table style's mapping name.
                dbgrdCompanyList.SetDataBinding(dsCompanyList, "KT_ACCOUNT");
				// Runs after every bind so headers, widths and the no-new-row setting apply to the
				// fresh binding.
				HideColumn();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "BindDataGrid", "UICompanyList");
            }
        }

		/// <summary>
		/// Fires when a row has been clicked
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Args</param>
		private void DbgrdCompanyListClicked(object sender, System.EventArgs e)
		{
			try
			{
				// Ignores clicks whose current row lies outside the table: with 4 rows, index 4 or
				// -1 returns early.
				if (dbgrdCompanyList.CurrentRowIndex > dsCompanyList.Tables["KT_ACCOUNT"].Rows.Count-1 
					|| dbgrdCompanyList.CurrentRowIndex < 0)
					return;

				Logger.GetInstance().Log ("DBGrid item row clicked","DbgrdCompanyListClicked","UICompanyList");

			
				// Column 7 has zero width but still holds the ID; a null or non-numeric value
				// throws and reaches the catch.
				int temp = Convert.ToInt32 ( dbgrdCompanyList[dbgrdCompanyList.CurrentRowIndex,7]);
				Globals.CompanyID = Convert.ToString (temp);
				// Stores the table position for the ID, which can differ from the grid row once
				// the grid has been sorted.
				m_igridRowIndex = GetOriginalRowId(temp);
				
			}
			catch(Exception ex)
			{ 
				MessageBox.Show(ResourceHandler.GetValue("CompanyList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "DbgrdCompanyListClicked", "UIDriverGroupList");   
			}
		}

        /// <summary>
        /// Fires when Add Button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
                Logger.GetInstance().Log ("Add button clicked","CmdAddClick","UICompanyList");
				
                // Sets the operation flag read through the main window's globals, then builds the
                // details screen on the same panels. Unlike Modify and double-click, no Show call
                // follows, so no data set or row is handed over.
                appWindow.Globals.CurrentOperation = "Add";
				UICompanyDetails ui=new UICompanyDetails(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
			}		
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("CompanyList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "CmdAddClick", "UICompanyList");
			}
		}

        /// <summary>
        /// Fires when Delete Button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
            try
            {
                Logger.GetInstance().Log ("Delete button clicked","CmdDeleteClick","UICompanyList");
                // Defaults to S, the value the check below refuses, so a table without a Source
                // column never reaches the delete call.
                string temp = "S";
                // An empty table and a missing current row both end in the same no-records
                // message.
                if (dsCompanyList.Tables["KT_ACCOUNT"].Rows.Count != 0)
                {
                    if (dbgrdCompanyList.CurrentRowIndex >= 0)
                    {
                        // Nothing is changed unless the user answers Yes; comparing the enum names
                        // gives the same outcome as comparing the results directly.
                        DialogResult result =
                            MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        //Check to see which Button has been clicked on the Message Box
                        if (result.ToString() == DialogResult.Yes.ToString())
                        {
                            // Stays -1 when the table has no CompanyID column; otherwise the ID is
                            // read from grid column 7, not from that column's ordinal.
                            int tempCompanyID = -1;
                            dCol = dsCompanyList.Tables["KT_ACCOUNT"].Columns["CompanyID"];
                            if (null != dCol)
                            {
                                dColIndex = dCol.Ordinal;
                                tempCompanyID = Convert.ToInt32(dbgrdCompanyList[dbgrdCompanyList.CurrentRowIndex, 7]);
                            }
                            // Stored as a string so it can be compared with the logged-in account
                            // ID below.
                            Globals.CompanyID = Convert.ToString(tempCompanyID);

                            dCol = dsCompanyList.Tables["KT_ACCOUNT"].Columns["Source"];
                            if (null != dCol)
                            {
                                dColIndex = dCol.Ordinal;
                                // The source flag is read from hidden grid column 20 of the
                                // current row.
                                temp = dbgrdCompanyList[dbgrdCompanyList.CurrentRowIndex, 20].ToString();
                            }

                            // The comparison ignores case, so both s and S block the delete with
                            // the default-company message.
                            if (temp.ToUpper(CultureInfo.InvariantCulture) == "S")
                            {
                                MessageBox.Show(ResourceHandler.GetValue("CompanyList.DefaultCompany", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            else if (Globals.CompanyID == Globals.AccountId)
                            {
                                // A company whose ID string equals the logged-in account ID is
                                // also refused; for example, ID 15 read from the grid matches an
                                // AccountId of "15".
                                MessageBox.Show(ResourceHandler.GetValue("CompanyDetails.LoggedInCompany", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            // The business call gets the table position, not the ID; an ID that is
                            // not found yields position -1.
                            int liRetVal = m_CompanyListBO.DeleteCompanyDetails(GetOriginalRowId(tempCompanyID), ref dsCompanyList);
                            if (liRetVal == 0)
                            {
                                // On success the row count is read after the call; when no rows
                                // remain, the shared selection is cleared and an extra message is
                                // shown before the success message. The grid is not rebound on
                                // this path.
                                if (dsCompanyList.Tables["KT_ACCOUNT"].Rows.Count == 0)
                                {
                                    Globals.CompanyID = "";
                                    MessageBox.Show(ResourceHandler.GetValue("CompanyList.ExceptionDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                Logger.GetInstance().Log("Record deleted successfully", "CmdDeleteClick", "UICompanyList.cs");
                                MessageBox.Show(ResourceHandler.GetValue("CompanyList.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else if (liRetVal == (int)ErrorCodes.DB_DELETED)
                            {
                                // The DB_DELETED result shows the concurrency message and reloads
                                // the list so the grid reflects the current data.
                                MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.BindDataGrid();
                            }
                            else if (liRetVal == -209)
                            {
                                // Code -209 gets its own message and a reload; any other code is
                                // turned into text by ErrorHandler without a reload.
                                MessageBox.Show(ResourceHandler.GetValue("CompanyDetails.DBCorrupt", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.BindDataGrid();
                            }
                            else
                            {
                                Logger.GetInstance().Log("Record could not be deleted", "CmdDeleteClick", "UICompanyList.cs");
                                MessageBox.Show(ErrorHandler.GetErrorMessage(liRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        //Give a message. No row selected.
                        MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "CmdDeleteClick", "UICompanyList");
            }
		}

        /// <summary>
        /// Fires when Modify Button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log ("Modify button clicked","CmdModifyClick","UICompanyList");
                // Only checks that the table has rows; the ID comes from the grid's current row
                // through hidden column 7.
                if (dsCompanyList.Tables["KT_ACCOUNT"].Rows.Count != 0)
				{
                    appWindow.Globals.CurrentOperation = "Modify";
                    int temp = Convert.ToInt32(dbgrdCompanyList[dbgrdCompanyList.CurrentRowIndex, 7]);
					Globals.CompanyID = temp.ToString();
                    UICompanyDetails ui=new UICompanyDetails(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                    // The details screen receives the data set by ref and the table position found
                    // for the ID, not the grid row.
                    ui.Show(ref dsCompanyList, GetOriginalRowId(temp));
				}
				else
				{
					//Give a message. No row selected.
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsModify",Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "CmdModifyClick", "UICompanyList");
			}
		}

        /// <summary>
        /// Fires when Clear Button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			try
			{
                Logger.GetInstance().Log ("Clear button clicked","CmdClearClick","UICompanyList");

                // Clear empties the rows but keeps the tables and their columns, unlike
                // BindDataGrid, which drops the tables.
                dsCompanyList.Clear();

                int liRetVal = m_CompanyListBO.GetCompanyList(ref dsCompanyList);

                // On failure a message for the fixed code -152 is shown and the method returns,
                // leaving the data set empty.
                if (liRetVal != 0)
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
                }

              
				// The grid is removed and re-added to the content panel around the rebinding, with
				// layout suspended meanwhile.
				pnlContent.SuspendLayout();
				pnlContent.Controls.Clear();
				// HideColumn is not called here; the table style added earlier stays in the grid's
				// collection.
				dbgrdCompanyList.SetDataBinding(dsCompanyList, "KT_ACCOUNT");
				pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] { dbgrdCompanyList});
				pnlContent.ResumeLayout(false);
				// Setting DataSource to the table and then finding its currency manager in the
				// main window's binding context gives the table's DataView, whose AllowNew is
				// switched off so the grid shows no blank row for new entries.
				dbgrdCompanyList.DataSource = dsCompanyList.Tables["KT_ACCOUNT"]; 
				CurrencyManager dgCurrencyManager =
					(CurrencyManager)appWindow.BindingContext[dbgrdCompanyList.DataSource,dbgrdCompanyList.DataMember]; 
				((DataView)dgCurrencyManager.List).AllowNew=false; 
			}
			catch(Exception ex)
			{
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "CmdClearClick", "UICompanyList");
			}		
		}

        /// <summary>
        /// Fires when a row has been double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ne"></param>
		private void DbgrdCompanyListItemDoubleClicked(object sender,System.EventArgs ne)
		{ 
			try
			{
				Logger.GetInstance().Log ("DBGrid double clicked","DbgrdCompanyListItemDoubleClicked","UICompanyList");
                // Requires rows and a current index no greater than the last row; with 3 rows,
                // indices 0 to 2 pass.
                if (dsCompanyList.Tables["KT_ACCOUNT"].Rows.Count != 0 && dbgrdCompanyList.CurrentRowIndex <= dsCompanyList.Tables["KT_ACCOUNT"].Rows.Count - 1)
				{			
					// The CompanyID column must exist and the value at the current index of the
					// table must be non-empty; DBNull converts to an empty string, so such a row
					// does nothing.
					dCol = dsCompanyList.Tables["KT_ACCOUNT"].Columns["CompanyID"];
					if (null != dCol)
					{
						dColIndex = dCol.Ordinal;
						if (dsCompanyList.Tables["KT_ACCOUNT"].Rows[dbgrdCompanyList.CurrentRowIndex].ItemArray[dColIndex].ToString() != "")
						{
                            appWindow.Globals.CurrentOperation = "DoubleClick";
                            // Same flow as Modify but under the DoubleClick operation flag: the ID
                            // from column 7 goes into Globals.CompanyID and its table position
                            // goes to Show.
                            int temp = Convert.ToInt32(dbgrdCompanyList[dbgrdCompanyList.CurrentRowIndex, 7]);
							Globals.CompanyID = Convert.ToString (temp);
                            UICompanyDetails ui=new UICompanyDetails(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                            ui.Show(ref dsCompanyList, GetOriginalRowId(temp));
						}
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{			
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "DbgrdCompanyListItemDoubleClicked", "UICompanyList");  
			}
		}

        /// <summary>
        /// Sets the tool tips of the various buttons for the form.
        /// </summary>
        private void SetToolTip()
        {
            try
            {
                Logger.GetInstance().Log ("Setting the tooltip","SetToolTip","UICompanyList");
                // Tooltip texts come from SiteList resource keys; Save gets an empty tooltip.
                toolTipCompanyList.SetToolTip(cmdAdd, ResourceHandler.GetValue("SiteList.cmdAddToolTip", Globals.GetInstance().Culture));
                toolTipCompanyList.SetToolTip(cmdDelete, ResourceHandler.GetValue("SiteList.cmdDeleteToolTip", Globals.GetInstance().Culture));
                toolTipCompanyList.SetToolTip(cmdModify, ResourceHandler.GetValue("SiteList.cmdModifyToolTip", Globals.GetInstance().Culture));
                toolTipCompanyList.SetToolTip(cmdSave, "");
                toolTipCompanyList.SetToolTip(cmdClear, ResourceHandler.GetValue("SiteList.cmdClearToolTip", Globals.GetInstance().Culture));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "SetToolTip", "UICompanyList");
            }
        }

        /// <summary>
        /// Gets the row of a given code in the unsorted grid.
        /// </summary>
        /// <param name="inSiteCode">Company code to search</param>
        /// <returns></returns>
        public int GetOriginalRowId(int inSiteCode)
        {
            try
            {
                // Scans the table rows in storage order and returns the position of the first row
                // whose column 7 equals the ID, or -1. Example: column 7 values 12, 5, 9 give 1
                // for ID 5 and -1 for ID 3; a duplicated ID returns its first position.
                int liRowId = -1;
                for (int i = 0; i < dsCompanyList.Tables["KT_ACCOUNT"].Rows.Count; i++)
                {
                    // ItemArray[7] reads table column 7 directly, so the ID must sit at the same
                    // position the handlers read from the grid; a DBNull value throws
                    // InvalidCastException, which is caught below.
                    if (inSiteCode == Convert.ToInt32(dsCompanyList.Tables["KT_ACCOUNT"].Rows[i].ItemArray[7]))
                    {
                        liRowId = i;
                        break;
                    }
                }
                return liRowId;
            }
            catch (Exception ex)
            {
                // An error is reported and also yields -1, the same result as an ID that is not
                // found.
                MessageBox.Show(ResourceHandler.GetValue("CompanyList.CommonError",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message, "GetOriginalRowId", "UICompanyList");
                return -1;
            }
        }


        /// <summary>
        /// Displays all buttons in the navigation panel
        /// </summary>
        private void ShowButtons()
        {
            try
            {
                Logger.GetInstance().Log ("Showing the buttons for the previous operation performed","ShowButtons","UICompanyList");	
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "ShowButtons", "UICompanyList");
            }
        }

		/// <summary>
		/// Applies the table style: headers, read-only and widths of the columns.
		/// </summary>
		private void HideColumn()
		{

			try
			{
                Logger.GetInstance().Log("Hiding extra columns that have been selected in query", "HideColumn", "UICompanyList");
				//MapName for grid table should match with DataMember name for grid.
				tsCompanyList.MappingName = dbgrdCompanyList.DataMember;
				// The style fills its column styles from the bound table when it is first added. The
				// index-based settings below need at least 31 columns, or they throw and are
				// caught.
				if (!dbgrdCompanyList.TableStyles.Contains(this.tsCompanyList))
					dbgrdCompanyList.TableStyles.Add(this.tsCompanyList);
				//Make it as Read Only
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[4].ReadOnly = true;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[5].ReadOnly = true;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[6].ReadOnly = true;
				// Headers for the seven visible columns come from CompanyList resource keys 1 to
				// 7.
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[0].HeaderText = ResourceHandler.GetValue("CompanyList.CompanyListHeader1",Globals.GetInstance().Culture);			
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("CompanyList.CompanyListHeader2",Globals.GetInstance().Culture);
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("CompanyList.CompanyListHeader3",Globals.GetInstance().Culture);
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[3].HeaderText = ResourceHandler.GetValue("CompanyList.CompanyListHeader4",Globals.GetInstance().Culture);
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[4].HeaderText = ResourceHandler.GetValue("CompanyList.CompanyListHeader5",Globals.GetInstance().Culture);
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[5].HeaderText = ResourceHandler.GetValue("CompanyList.CompanyListHeader6",Globals.GetInstance().Culture);
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[6].HeaderText = ResourceHandler.GetValue("CompanyList.CompanyListHeader7",Globals.GetInstance().Culture);

				//Set the column size.
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[0].Width= 90;
				// The visible widths sum to 713 pixels (90+90+105+117+127+92+92), more than the
				// grid's 626-pixel width.
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[1].Width=90;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[2].Width=105;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[3].Width=117;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[4].Width=127;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[5].Width=92;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[6].Width=92;
				// Columns 7 to 30 get width 0 so they stay in the grid and can be read by index,
				// such as the ID at 7 and the source at 20, without being seen.
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[7].Width=0;
				dbgrdCompanyList.TableStyles[0].GridColumnStyles[8].Width=0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[9].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[10].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[11].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[12].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[13].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[14].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[15].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[16].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[17].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[18].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[19].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[20].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[21].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[22].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[23].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[24].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[25].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[26].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[27].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[28].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[29].Width = 0;
                dbgrdCompanyList.TableStyles[0].GridColumnStyles[30].Width = 0;
				
				// Header row colour for the company table style.
				dbgrdCompanyList.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;
				// Same no-new-row setup as in CmdClearClick, applied after every bind.
				dbgrdCompanyList.DataSource = dsCompanyList.Tables["KT_ACCOUNT"]; 
				CurrencyManager dgCurrencyManager =
					(CurrencyManager)appWindow.BindingContext[dbgrdCompanyList.DataSource,dbgrdCompanyList.DataMember]; 
				((DataView)dgCurrencyManager.List).AllowNew=false; 
			}
			catch(Exception ex)
			{
                // Settings made before a throw stay in effect; the rest of the styling is skipped.
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + ex.Message , "HideColumn", "UICompanyList"); 
			}

		}
		#endregion

		#region WINDOWS FORM CODE
        /// <summary>
        /// Disposes the designer container only when called through Dispose rather than a
        /// finalizer, then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Designer generated code       
        /// <summary>
        /// Sets the designer's form size and title; the constructor applies its own size of 1028 by
        /// 585 and its own title directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(576, 358);
            this.Name = "UICompanyList";
            this.Text = "UICompanyList";

        }
        #endregion
		#endregion
	}
}
