/*
 * Shows every vehicle group in a data grid and lets the user start adding, modifying or deleting
 * one, drawing into panels that the main window passes in rather than onto this form's own
 * surface. The constructor builds the grid and five navigation buttons, puts them into those
 * panels, loads the groups through BOMasterData into one shared DataSet, and restores the
 * selection from the group id kept in appWindow.Globals. Row clicks, Delete and Modify write the
 * chosen group id back into that setting, so later views start from it. GetOriginalRowId turns a
 * group id into the row's index in the DataSet table, and that index is what the details view and
 * the delete calls receive. HideColumn runs after each load so the grid shows three read-only
 * columns and keeps the id in a zero-width fourth one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Form listing the vehicle groups.
    /// </summary>
    public class UIVehicleGroupList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only disposed when it is not null; nothing in this class assigns it, so Dispose normally
        /// skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Created in the constructor, not in InitializeComponent, and hosted in the passed content
        /// panel; its fourth column holds the group id that every handler reads.
        /// </summary>
        private UIDataGrid dbgrdVehicleGrpList;
        internal System.Windows.Forms.Button cmdSave;
        internal System.Windows.Forms.Button cmdClear;
        internal System.Windows.Forms.Button cmdModify;
        internal System.Windows.Forms.Button cmdDelete;
        internal System.Windows.Forms.Button cmdAdd;

        /// <summary>
        /// Holds the group list for the whole life of the view. It is refilled in place by
        /// GetVehGrpList and passed by ref to the business object and the details view, so they all
        /// work on the same rows.
        /// </summary>
        private DataSet dsVehicleGrpList = null;
        /// <summary>
        /// Scratch holders for a column lookup in the delete and double-click handlers; they only
        /// keep the last lookup and carry no state between calls.
        /// </summary>
        private DataColumn dCol;
        private long dColIndex;
        private MainWindow appWindow = new MainWindow();
        private BOMasterData m_VehGrpListBO;
        /// <summary>
        /// Row position of the current group in the DataSet table, as returned by GetOriginalRowId;
        /// -1 means the id was not found.
        /// </summary>
        private int m_igridRowIndex;
        private bool m_bShowTooltip = true;
        /// <summary>
        /// One table style reused across every rebind; HideColumn refills its columns and adds it
        /// to the grid only once.
        /// </summary>
        private DataGridTableStyle tsVehGrpList = new DataGridTableStyle();
        private Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges voPrivs = new Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges();
        /// <summary>
        /// Carries the button hints; SetToolTip fills it only when the "Hint" setting is true.
        /// </summary>
        private ToolTip toolTipVehicleList = new ToolTip();
        private System.Drawing.Font m_Font;
        private System.Windows.Forms.Panel pnlContent;
        private Panel pnlContentNavBar;
        private Panel pnlCountryIdentifier;
        /// <summary>
        /// The panels come from the main window and are filled here: any controls already in the
        /// content panel and the navigation bar are removed first, so this view replaces whatever
        /// was shown. Errors anywhere in the setup are caught, shown as a generic message and
        /// logged, which can leave the view partly built.
        /// </summary>
        public UIVehicleGroupList(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
        {
            //Required for Windows Form Designer support
            InitializeComponent();
            try
            {
                Logger.GetInstance().Log("Inside the Constructor for the Vehicle Group List class", "UIVehicleGroupList", "UIVehicleGroupList");
                // Replaces the MainWindow created by the field initializer; later handlers read
                // and write shared settings, such as the current operation and group id, through
                // this instance.
                appWindow = inAppWindow;
                pnlContent=inpnlContent;
                pnlContentNavBar=inpnlContentNavBar;
                pnlCountryIdentifier=inpnlCountryIdentifier;
                Logger.GetInstance().Log("Creating an object of the Vehicle Group List Class", "UIVehicleGroupList", "UIVehicleGroupList.cs");
                // The DataSet and business object must exist before BindDataGrid runs near the end
                // of this constructor.
                dsVehicleGrpList = new DataSet();
                m_VehGrpListBO = new BOMasterData();
                m_Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]));
                Logger.GetInstance().Log("Set the font size as " + m_Font, "UIVehicleGroupList", "UIVehicleGroupList.cs");
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UISiteList));
                // The grid and buttons are created here rather than in InitializeComponent because
                // they are placed in the external panels, not in this form's Controls.
                dbgrdVehicleGrpList = new UIDataGrid();
                cmdSave = new System.Windows.Forms.Button();
                cmdClear = new System.Windows.Forms.Button();
                cmdModify = new System.Windows.Forms.Button();
                cmdDelete = new System.Windows.Forms.Button();
                cmdAdd = new System.Windows.Forms.Button();

                /* Panel Content */
                inpnlContent.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(dbgrdVehicleGrpList)).BeginInit();
                // Layout is suspended on all three panels while controls are added and restyled,
                // and resumed further down in matching calls, so each panel lays out once.
                inpnlContentNavBar.SuspendLayout();
                inpnlCountryIdentifier.SuspendLayout();
                inpnlContent.Location = new System.Drawing.Point(5, 0);

                // Clearing the content panel drops the previous view's controls before the grid is
                // added as its only child.
                inpnlContent.Controls.Clear();
                inpnlContent.Controls.Add(dbgrdVehicleGrpList);

                /* DataGrid Vehicle Group List*/
                dbgrdVehicleGrpList.CaptionVisible = false;
                // Font name and size come from the "Content" entries of the global font settings;
                // a missing or non-numeric size would throw here and end the constructor in its
                // catch block.
                dbgrdVehicleGrpList.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                dbgrdVehicleGrpList.DataMember = "";
                dbgrdVehicleGrpList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                dbgrdVehicleGrpList.Location = new System.Drawing.Point(0, 8);
                dbgrdVehicleGrpList.Name = "dbgrdVehicleGrpList";
                dbgrdVehicleGrpList.Size = new System.Drawing.Size(626, 385);
                dbgrdVehicleGrpList.TabIndex = 5;
                // Double-click opens the details view; a single click only records which group is
                // selected.
                dbgrdVehicleGrpList.DoubleClick += new System.EventHandler(this.dbgrdVehicleGrpListItemDoubleClicked);
                dbgrdVehicleGrpList.Click += new System.EventHandler(this.dbgrdVehicleGrpListClicked);
                // Colours are read from global lookups and cast to Color, so those entries must
                // hold Color values.
                dbgrdVehicleGrpList.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["Content"];
                dbgrdVehicleGrpList.BackgroundColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().PanelColour["Content"];
                /* Panel Content Navigation Bar */
                inpnlContentNavBar.Controls.Clear();
                // The buttons are added without a layout manager; their fixed X positions (16, 88,
                // 160, 232, 304) put them in the order Add, Delete, Modify, Save, Clear, which
                // also matches their TabIndex values 0 to 4.
                inpnlContentNavBar.Controls.Add(cmdSave);
                inpnlContentNavBar.Controls.Add(cmdClear);
                inpnlContentNavBar.Controls.Add(cmdModify);
                inpnlContentNavBar.Controls.Add(cmdDelete);
                inpnlContentNavBar.Controls.Add(cmdAdd);

                /* Cmd Save */
                cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
                cmdSave.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // The icon path is the configured icon folder joined directly to a file name, so
                // the folder setting must already end with a path separator; a missing file throws
                // and the constructor falls into its catch block.
                cmdSave.Image = new Bitmap(appWindow.Globals.IconLocation + "save.ico");
                cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdSave.Location = new System.Drawing.Point(232, 7);
                cmdSave.Name = "cmdSave";
                cmdSave.Size = new System.Drawing.Size(68, 40);
                cmdSave.TabIndex = 3;
                // Button captions are looked up under the shared "SiteList" resource keys in the
                // current culture.
                cmdSave.Text = ResourceHandler.GetValue("SiteList.Save", Globals.GetInstance().Culture);
                cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // Save starts disabled and no click handler is attached to it in this class;
                // ShowButtons disables it again.
                cmdSave.Enabled = false;
                cmdSave.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];
                /*Cmd Clear*/
                cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
                cmdClear.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                cmdClear.Image = new Bitmap(appWindow.Globals.IconLocation + "clear.ico");
                cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdClear.Location = new System.Drawing.Point(304, 7);
                cmdClear.Name = "cmdClear";
                cmdClear.Size = new System.Drawing.Size(68, 40);
                cmdClear.TabIndex = 4;
                cmdClear.Text = ResourceHandler.GetValue("SiteList.Clear", Globals.GetInstance().Culture);
                cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdClear.Click += new System.EventHandler(this.CmdClearClick);
                cmdClear.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];

                /* Cmd Modify */
                cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
                cmdModify.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                cmdModify.Image = new Bitmap(appWindow.Globals.IconLocation + "modify.ico");
                cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdModify.Location = new System.Drawing.Point(160, 7);
                cmdModify.Name = "cmdModify";
                cmdModify.Size = new System.Drawing.Size(68, 40);
                cmdModify.TabIndex = 2;
                cmdModify.Text = ResourceHandler.GetValue("SiteList.Modify", Globals.GetInstance().Culture);
                cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
                cmdModify.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];

                /* Cmd Delete */
                cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
                cmdDelete.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                cmdDelete.Image = new Bitmap(appWindow.Globals.IconLocation + "delete.jpg");
                cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdDelete.Location = new System.Drawing.Point(88, 7);
                cmdDelete.Name = "cmdDelete";
                cmdDelete.Size = new System.Drawing.Size(68, 40);
                cmdDelete.TabIndex = 1;
                cmdDelete.Text = ResourceHandler.GetValue("SiteList.Delete", Globals.GetInstance().Culture);
                cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
                cmdDelete.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];

                /* Cmd Add */
                cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
                cmdAdd.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                cmdAdd.Image = new Bitmap(appWindow.Globals.IconLocation + "add.ico");
                cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                cmdAdd.Location = new System.Drawing.Point(16, 7);
                cmdAdd.Name = "cmdAdd";
                cmdAdd.Size = new System.Drawing.Size(68, 40);
                cmdAdd.TabIndex = 0;
                cmdAdd.Text = ResourceHandler.GetValue("SiteList.Add", Globals.GetInstance().Culture);
                cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
                cmdAdd.ForeColor = (System.Drawing.Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];

                // These sizes override the ones InitializeComponent set a few lines earlier.
                AutoScaleBaseSize = new Size(5, 13);
                ClientSize = new System.Drawing.Size(1028, 585);
                this.Name = "UIVehicleGroupList";
                this.Text = "TISOffice";

                // Matches the SuspendLayout and BeginInit calls above; resuming with false applies
                // no layout pass right now.
                inpnlContent.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(dbgrdVehicleGrpList)).EndInit();
                inpnlContentNavBar.ResumeLayout(false);
                inpnlCountryIdentifier.ResumeLayout(false);
                this.ResumeLayout(false);

                // Loading the data and styling the columns must come before the selection is
                // restored, because GetOriginalRowId searches the freshly loaded table.
                BindDataGrid();
                // A group id left in the shared settings by an earlier click, delete or modify is
                // used to put the selection back on that group when the list opens again.
                if (!string.IsNullOrEmpty(appWindow.Globals.VehicleGrpID))
                {
                    // Convert.ToInt32 throws on a non-numeric stored id, which drops into the
                    // catch block below.
                    m_igridRowIndex = GetOriginalRowId(Convert.ToInt32(appWindow.Globals.VehicleGrpID));
                    // Only a position above zero is selected: -1 (id not found) and 0 both leave
                    // the grid on its default current row.
                    if (m_igridRowIndex > 0)
                    {
                        dbgrdVehicleGrpList.Select(m_igridRowIndex);
                        dbgrdVehicleGrpList.CurrentRowIndex = m_igridRowIndex;
                    }
                }
                // Focus goes to Add before ShowButtons runs, even if ShowButtons then disables
                // that button.
                cmdAdd.Focus();
                // Button states depend on the user's privileges for the "MVG" entry; see
                // ShowButtons.
                ShowButtons();
                Globals.GetInstance().HelpContextId = Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().HelpTopics["MVG"]);
                // Hints are shown only when the global "Hint" setting converts to true.
                bool bShowTooltip = System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (bShowTooltip){
                    SetToolTip();
                }
                // Scales the whole content panel from an 800 x 600 design size to the primary
                // screen; for example, 1024 x 768 gives factors of 1.28 in both directions.
                float width = Screen.PrimaryScreen.Bounds.Width;
                float height = Screen.PrimaryScreen.Bounds.Height;
                inpnlContent.Scale(new SizeF(width / 800, height / 600));
            }
            catch (System.Exception err)
            {
                // Any failure during construction is reported with one generic message and logged;
                // no partial cleanup of the panels is done.
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "UIVehicleGroupList", "UIVehicleGroupList");
            }
        }

        /// <summary>
        /// Dispose the components.
        /// </summary>
        /// <param name="disposing">Disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: managed components are released only on an explicit
            // Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form is always disposed, whatever the disposing flag.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Function to bind datagrid with vehicle group list
        /// </summary>
        private void BindDataGrid()
        {
            // Loads the groups and styles the grid; called from the constructor and again after a
            // delete finds that the record was already removed elsewhere.
            try
            {
                Logger.GetInstance().Log("Getting Vehicle Group Panel List", "BindDataGrid", "UIVehicleGroupList");
                // Emptying the DataSet first keeps the refill from adding to rows that are already
                // loaded.
                dsVehicleGrpList.Clear();
                // A non-zero return code is treated as failure, but binding still goes ahead
                // below, so the grid may show an empty or partly filled table.
                int iRetCode = m_VehGrpListBO.GetVehGrpList(ref dsVehicleGrpList);
                if (iRetCode != 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("SiteList.VehicleGroupError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Logger.GetInstance().Log("Could not get Vehicle Group List", "BindDataGrid", "UIVehicleGroupList.cs");
                }

                // Binds to the table by name; that name must match the table that GetVehGrpList
                // creates, since every handler looks it up with the same string.
                dbgrdVehicleGrpList.SetDataBinding(dsVehicleGrpList, "KT_VEHICLE_CONFIG_GROUP");
                // Column styles are applied after each binding; without this call the id column
                // would be visible and editable.
                HideColumn();
            }
            catch (System.Exception e)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + e.Message, "BindDataGrid", "UIVehicleGroupList");
            }
        }
        /// <summary>
        /// Add button on the navigation bar is clicked
        /// </summary>
        /// <param name="sender">Arguments</param>
        /// <param name="e">Arguments</param>
        private void CmdAddClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UIVehicleGroupList");
                // The current operation is stored in the shared settings so the details view can
                // tell an add from a modify or a double-click.
                this.appWindow.Globals.CurrentOperation = "Add";
                // The details view is only constructed here and receives the same panels by ref;
                // unlike Modify and double-click, no Show call with a row position follows.
                UIVehicleGroupDetails objVehGrpDetails = new UIVehicleGroupDetails(this.appWindow, ref this.pnlContent, ref this.pnlContentNavBar, ref this.pnlCountryIdentifier);
            }
            catch (System.Exception err)
            {
                // Errors while the details view is being built are caught here, so the list stays
                // in place.
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "CmdAddClick", "UIVehicleGroupList");
            }
        }
        /// <summary>
        /// Delete button on the navigation bar is clicked
        /// </summary>
        /// <param name="sender">Arguments</param>
        /// <param name="e">Arguments</param>
        private void CmdDeleteClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Delete button clicked", "CmdDeleteClick", "UIVehicleGrpList");
                // An empty table gets a message instead of a delete; the same message is shown
                // when no row is current.
                if (dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count != 0)
                {

                    // CurrentRowIndex is -1 when the grid has no current row.
                    if (dbgrdVehicleGrpList.CurrentRowIndex >= 0)
                    {
                        DialogResult iAnswer;
                        iAnswer = MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        // Only a Yes answer goes on to the delete; No leaves everything unchanged.
                        if (iAnswer.ToString() == DialogResult.Yes.ToString())
                        {
                            // Stays -1 if the id column is missing from the table, and that value
                            // is then passed to the checks below.
                            int iVehGrpID = -1;
                            // The lookup only confirms that the KF_GROUP_ID column exists; the id
                            // itself is read from grid column 3, which HideColumn maps to
                            // KF_GROUP_ID at zero width.
                            dCol = dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["KF_GROUP_ID"];
                            if (dCol != null)
                            {
                                dColIndex = dCol.Ordinal;
                                iVehGrpID = Convert.ToInt32(this.dbgrdVehicleGrpList[dbgrdVehicleGrpList.CurrentRowIndex, 3]);
                            }
                            // The chosen id is stored in the shared settings before the delete, so
                            // the next list view restores the selection to it unless the table
                            // becomes empty.
                            this.appWindow.Globals.VehicleGrpID = Convert.ToString(iVehGrpID);
                            // A return value of 1 means vehicles are still assigned to the group;
                            // any other value falls through to a plain delete of the group.
                            int x = m_VehGrpListBO.CheckVehicleAssignedtoGroup(Convert.ToInt32(this.appWindow.Globals.VehicleGrpID));
                            // With vehicles attached, a second confirmation is asked before both
                            // the group and its vehicle links are deleted; answering No cancels
                            // the whole delete.
                            if (x == 1)
                            {
                                iAnswer = MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.VehicleAssociation", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (iAnswer.ToString() == DialogResult.Yes.ToString())
                                {
                                    // The business object receives the group's row position in the
                                    // DataSet, not its id, together with the DataSet by ref.
                                    x = m_VehGrpListBO.DeleteVehiclesVehGrp(GetOriginalRowId(iVehGrpID), ref dsVehicleGrpList);
                                    // 0 means success, DB_DELETED means the record was already
                                    // gone from the database, and any other code is shown as a
                                    // general delete failure.
                                    if (x == 0)
                                    {
                                        // Once the last group is gone, the stored id is cleared so
                                        // the constructor does not try to restore a selection that
                                        // no longer exists.
                                        if (dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count == 0)
                                            appWindow.Globals.VehicleGrpID = "";
                                        Logger.GetInstance().Log("Record deleted successfully", "CmdDeleteClick", "UIVehicleGroupList.cs");
                                        MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else if (x == (int)ErrorCodes.DB_DELETED)
                                    {
                                        // The record was removed elsewhere first, so the list is
                                        // reloaded from the database to show the current state.
                                        MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        BindDataGrid();
                                    }
                                    else
                                    {
                                        Logger.GetInstance().Log("Record could not be deleted", "CmdDeleteClick", "UIVehicleGroupList.cs");
                                        // Error code -212 is shown through the error handler's
                                        // message lookup; the grid is not reloaded in this case.
                                        MessageBox.Show(ErrorHandler.GetErrorMessage(-212, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }

                            }
                            else
                            {
                                // Groups with no assigned vehicles take the simpler delete; the
                                // result codes are handled the same way as in the branch above.
                                int i = m_VehGrpListBO.DeleteVehGrp(GetOriginalRowId(iVehGrpID), ref dsVehicleGrpList);
                                if (i == 0)
                                {
                                    // Same rule as in the vehicle branch: an emptied table clears
                                    // the stored group id.
                                    if (dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count == 0)
                                        appWindow.Globals.VehicleGrpID = "";
                                    Logger.GetInstance().Log("Record deleted successfully", "CmdDeleteClick", "UIVehicleGroupList.cs");
                                    MessageBox.Show(ResourceHandler.GetValue("VehicleGrpDetails.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (i == (int)ErrorCodes.DB_DELETED)
                                {
                                    // Reloads the grid because its rows no longer match the
                                    // database.
                                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.delete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    BindDataGrid();
                                }
                                else
                                {
                                    Logger.GetInstance().Log("Record could not be deleted", "CmdDeleteClick", "UIVehicleGroupList.cs");
                                    MessageBox.Show(ErrorHandler.GetErrorMessage(-212, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when the table has rows but none is current in the grid.
                        MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Reached when the table is empty.
                    MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "CmdDeleteClick", "UIVehicleGroupList");
            }
        }
        /// <summary>
        /// Modify button on the navigation bar is clicked
        /// </summary>
        /// <param name="sender">Arguments</param>
        /// <param name="e">Arguments</param>
        private void CmdModifyClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UIVehicleGroupList");
                // Modify needs at least one loaded row; it does not check CurrentRowIndex, so a -1
                // index would throw and be caught below.
                if (dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count != 0)
                {
                    // The operation and the group id are both set in the shared settings before
                    // the details view is built, because that view reads them.
                    appWindow.Globals.CurrentOperation = "Modify";
                    // Grid column 3 is the hidden KF_GROUP_ID column styled by HideColumn.
                    int iVehGrpID = Convert.ToInt32(dbgrdVehicleGrpList[dbgrdVehicleGrpList.CurrentRowIndex, 3]);
                    appWindow.Globals.VehicleGrpID = iVehGrpID.ToString();
                    UIVehicleGroupDetails objVehGrpDetails = new UIVehicleGroupDetails(this.appWindow, ref this.pnlContent, ref this.pnlContentNavBar, ref this.pnlCountryIdentifier);
                    // The details view works on this same DataSet by ref and is given the row
                    // position found for the id, not the id itself.
                    objVehGrpDetails.Show(ref dsVehicleGrpList, GetOriginalRowId(iVehGrpID));
                }
                else
                {
                    // Shown only when the table is empty.
                    MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsModify", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "CmdModifyClick", "UIVehicleGroupList");
            }
        }

        /// <summary>
        /// Clear button on the navigation bar is clicked
        /// </summary>
        /// <param name="sender">Arguments</param>
        /// <param name="e">Arguments</param>
        private void CmdClearClick(object sender, System.EventArgs e)
        {
            try
            {
                Logger.GetInstance().Log("Clear button clicked", "CmdClearClick", "UIVehicleGroupList");
                // Clear reloads the list from the database, dropping any local state of the grid's
                // rows.
                dsVehicleGrpList.Clear();
                // A failed reload shows error code -210 but still rebinds whatever the DataSet
                // holds.
                int iRetCode = m_VehGrpListBO.GetVehGrpList(ref dsVehicleGrpList);
                if (iRetCode != 0)
                {
                    // The message text comes from the error handler's table for code -210 in the
                    // current culture.
                    MessageBox.Show(ErrorHandler.GetErrorMessage(-210, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The grid is taken out of and put back into the content panel while layout is
                // suspended, so the panel ends up holding only the grid.
                pnlContent.SuspendLayout();
                pnlContent.Controls.Clear();
                // The table name here differs only in letter case from the one used elsewhere;
                // DataSet table lookups by name ignore case when only one table matches.
                dbgrdVehicleGrpList.SetDataBinding(dsVehicleGrpList, "KT_Vehicle_CONFIG_GROUP");
                this.pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] { this.dbgrdVehicleGrpList });
                pnlContent.ResumeLayout(false);
                // Binding the table directly as DataSource follows the same pattern HideColumn
                // uses.
                dbgrdVehicleGrpList.DataSource = dsVehicleGrpList.Tables["KT_Vehicle_CONFIG_GROUP"];
                // The currency manager's list is the DataView behind the grid; turning off
                // AllowNew removes the empty append row at the bottom, so the user cannot type in
                // a new group here.
                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdVehicleGrpList.DataSource, dbgrdVehicleGrpList.DataMember];
                ((DataView)cm.List).AllowNew = false;
            }
            catch (System.Exception err)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "CmdClearClick", "UIVehicleGroupList");
            }
        }
        /// <summary>
        /// Function to open the vehicle group details window on double click of
        /// any of the records in the datagrid
        /// </summary>
        /// <param name="sender">Arguments</param>
        /// <param name="ne">Arguments</param>
        private void dbgrdVehicleGrpListItemDoubleClicked(object sender, System.EventArgs ne)
        {
            try
            {
                Logger.GetInstance().Log("DBGrid double clicked", "dbgrdVehicleGrpListItemDoubleClicked", "UIVehicleGroupList");
                // Opens details only for a row inside the table; a current row past the last
                // loaded row shows the no-records message instead.
                if ((dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count != 0) && (dbgrdVehicleGrpList.CurrentRowIndex <= (dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1)))
                {
                    // A row whose Code is empty opens nothing, and no message is shown for it.
                    dCol = dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Columns["Code"];
                    if (dCol != null)
                    {
                        dColIndex = dCol.Ordinal;
                        // The grid's current row index is used directly as the table row index,
                        // which assumes the grid shows rows in table order.
                        if (dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[dbgrdVehicleGrpList.CurrentRowIndex].ItemArray[dColIndex].ToString() != "")
                        {
                            // Marks the operation as a double-click for the details view; unlike
                            // Modify, the stored group id is not updated here.
                            appWindow.Globals.CurrentOperation = "DoubleClick";
                            // The id comes from the hidden fourth grid column, as in the other
                            // handlers.
                            int iVehGrpID = Convert.ToInt32(dbgrdVehicleGrpList[dbgrdVehicleGrpList.CurrentRowIndex, 3]);
                            UIVehicleGroupDetails objVehGrpDetails = new UIVehicleGroupDetails(this.appWindow, ref this.pnlContent, ref this.pnlContentNavBar, ref this.pnlCountryIdentifier);
                            // As in Modify, the details view gets the shared DataSet and the row
                            // position found for the id.
                            objVehGrpDetails.Show(ref dsVehicleGrpList, GetOriginalRowId(iVehGrpID));
                        }
                    }
                }
                else
                {
                    // Shown when the table is empty or the current row lies beyond the loaded
                    // rows.
                    MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDetails", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "dbgrdVehicleGrpListItemDoubleClicked", "UIVehicleGroupList");
            }
        }
      
        /// <summary>
        /// A single click records the selected group in the shared settings and in m_igridRowIndex;
        /// it opens nothing.
        /// </summary>
        private void dbgrdVehicleGrpListClicked(object sender, EventArgs e)
        {
            try
            {
                // No visible rows means there is nothing to select, so a message is shown and
                // nothing is stored.
                if (dbgrdVehicleGrpList.VisibleRowCount == 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDetails", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Only a current row within 0 and the last table row updates the stored selection;
                // clicks elsewhere are ignored.
                if (dbgrdVehicleGrpList.CurrentRowIndex <= (dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count - 1) && dbgrdVehicleGrpList.CurrentRowIndex >= 0)
                {
                    Logger.GetInstance().Log("DBGrid item row clicked", "dbgrdVehicleGrpListClicked", "UIVehicleGroupList");
                    // The clicked row's id is written to the shared settings so Delete and the
                    // next list view use it.
                    int iVehGrpID = Convert.ToInt32(dbgrdVehicleGrpList[dbgrdVehicleGrpList.CurrentRowIndex, 3]);
                    this.appWindow.Globals.VehicleGrpID = Convert.ToString(iVehGrpID);
                    // Stored so the position matches the id that was just recorded.
                    m_igridRowIndex = GetOriginalRowId(iVehGrpID);
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "dbgrdVehicleGrpListClicked", "UIVehicleGroupList");
            }
        }

        /// <summary>
        /// Function to set the tooltip for the buttons
        /// </summary>
        private void SetToolTip()
        {
            try
            {
                Logger.GetInstance().Log("Setting the tooltip", "SetToolTip", "UIVehicleGroupList");
                // Each hint is looked up under the shared "SiteList" keys in the current culture.
                toolTipVehicleList.SetToolTip(cmdAdd, ResourceHandler.GetValue("SiteList.cmdAddToolTip", Globals.GetInstance().Culture));
                toolTipVehicleList.SetToolTip(cmdDelete, ResourceHandler.GetValue("SiteList.cmdDeleteToolTip", Globals.GetInstance().Culture));
                toolTipVehicleList.SetToolTip(cmdModify, ResourceHandler.GetValue("SiteList.cmdModifyToolTip", Globals.GetInstance().Culture));
                // Save gets an empty hint, matching its disabled state in this view.
                toolTipVehicleList.SetToolTip(cmdSave, "");
                toolTipVehicleList.SetToolTip(cmdClear, ResourceHandler.GetValue("SiteList.cmdClearToolTip", Globals.GetInstance().Culture));
            }
            catch (System.Exception err)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "SetToolTip", "UIVehicleGroupList");
            }
        }
        /// <summary>
        /// Function to get the position corresponding to the record on the DataGrid
        /// </summary>
        /// <param name="inVehGrpCode">Unique VehGrpCode</param>
        /// <returns>Row Id</returns>
        public int GetOriginalRowId(int inVehGrpCode)
        {
            // Linear search of the loaded table for a group id; the first matching row wins. For
            // rows whose third field holds 7, 12 and 9, input 12 returns 1 and input 5 returns -1.
            try
            {
                // -1 is returned when nothing matches and also when the table is empty.
                int iRowCounter = -1;
                for (int iRows = 0; iRows < dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count; iRows++)
                {
                    // The match uses field index 2 of the table row, not a column name, so it
                    // depends on the column order produced by GetVehGrpList; a null or non-numeric
                    // value throws and leads to the catch block.
                    if (inVehGrpCode == Convert.ToInt32(dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows[iRows].ItemArray[2]))
                    {
                        iRowCounter = iRows;
                        break;
                    }
                }
                // Callers treat -1 as not found; the constructor, for example, then skips
                // restoring the selection.
                return iRowCounter;
            }
            catch (System.Exception err)
            {
                // On any error the user sees a message and -1 is returned, so callers go on as if
                // nothing matched.
                MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "GetOriginalRowId", "UIVehicleGroupList");
                return -1;
            }
        }

        /// <summary>
        /// Function to initially display the buttons depending on the access permissions
        /// </summary>
        private void ShowButtons()
        {
            try
            {
                Logger.GetInstance().Log("Showing the buttons for the previous operation performed", "ShowButtons", "UIVehicleGroupList");
                // The privileges object is read from the global table under the "MVG" key; a
                // missing entry makes the checks below throw, and the catch block reports it.
                voPrivs = (Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges)Globals.GetInstance().Privileges["MVG"];
                // Each of Add, Modify and Delete is disabled on its own missing right; buttons are
                // only ever disabled here, never enabled.
                if (voPrivs.AddEnabled == false)
                {
                    cmdAdd.Enabled = false;
                }
                if (voPrivs.ModifyEnabled == false)
                {
                    cmdModify.Enabled = false;
                }
                if (voPrivs.DeleteEnabled == false)
                {
                    cmdDelete.Enabled = false;
                }
                // Clear stays usable as long as the user holds at least one of the three rights.
                if ((voPrivs.AddEnabled == false) && (voPrivs.ModifyEnabled == false) && (voPrivs.DeleteEnabled == false))
                {
                    cmdClear.Enabled = false;
                }
                // Save is disabled whatever the privileges.
                cmdSave.Enabled = false;
            }
            catch (System.Exception err)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance().Log("Error : " + err.Message, "ShowButtons", "UIVehicleGroupList");
            }
        }
        /// <summary>
        /// Function to hide columns that have been selected in query
        ///  used for identification
        /// </summary>
        private void HideColumn()
        {
            try
            {
                Logger.GetInstance().Log("Hiding extra columns that have been selected in query", "HideColumn", "UIVehicleGroupList");
                // The style maps to the grid's current DataMember, which was set by the
                // SetDataBinding call just before this method runs.
                tsVehGrpList.MappingName = dbgrdVehicleGrpList.DataMember;
                // BindDataGrid runs again after a delete that another user got to first: the
                // style is then filled anew and stays added once.
                tsVehGrpList.GridColumnStyles.Clear();
                float width = Screen.PrimaryScreen.Bounds.Width;
                DataGridTextBoxColumn textboxcolumn = new DataGridTextBoxColumn();
                // The four column styles are added in a fixed order, and the index-based settings
                // below (0 to 3) depend on that order.
                textboxcolumn.MappingName = "Code";
                textboxcolumn.HeaderText = "Code";
                textboxcolumn.Width = 60;
                tsVehGrpList.GridColumnStyles.Add(textboxcolumn);
                DataGridTextBoxColumn textboxcolumn2 = new DataGridTextBoxColumn();
                textboxcolumn2.MappingName = "Description";
                textboxcolumn2.HeaderText = "Description";
                textboxcolumn2.Width = 100;
                tsVehGrpList.GridColumnStyles.Add(textboxcolumn2);
                DataGridTextBoxColumn textboxcolumn3 = new DataGridTextBoxColumn();
                textboxcolumn3.MappingName = "NoOfAssignedVehicles";
                textboxcolumn3.HeaderText = "NoOfAssignedVehicles";
                textboxcolumn3.Width = 150;
                tsVehGrpList.GridColumnStyles.Add(textboxcolumn3);
                DataGridTextBoxColumn textboxcolumn4 = new DataGridTextBoxColumn();
                // KF_GROUP_ID is added as the fourth column so handlers can read the id with
                // grid[row, 3] while users do not see it.
                textboxcolumn4.MappingName = "KF_GROUP_ID";
                textboxcolumn4.HeaderText = "KF_GROUP_ID";
                // A width of zero keeps the id column in the grid but hides it; it is set to zero
                // again below.
                textboxcolumn4.Width = 0;
                tsVehGrpList.GridColumnStyles.Add(textboxcolumn4);
                // The Contains check keeps the shared style from being added twice when this
                // method runs again after a reload.
                if (!dbgrdVehicleGrpList.TableStyles.Contains(tsVehGrpList))
                    dbgrdVehicleGrpList.TableStyles.Add(tsVehGrpList);
                // The data source is set to the table itself after the style is in place.
                dbgrdVehicleGrpList.DataSource = dsVehicleGrpList.Tables["KT_VEHICLE_CONFIG_GROUP"];
                // All four columns are made read-only, so cell edits cannot change the loaded
                // groups from this list.
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
                // The code-defined header texts are replaced with localized ones; the hidden id
                // column keeps its plain header.
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[0].HeaderText = ResourceHandler.GetValue("VehicleGrpList.Code", Globals.GetInstance().Culture);
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("VehicleGrpList.Description", Globals.GetInstance().Culture);
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("VehicleGrpList.NoOfAssignedVehicles", Globals.GetInstance().Culture);
                // Widths scale with the screen width against an 800-pixel design; at 1024 pixels
                // the factor is 1.28, giving 256, 256 and 230 (180 × 1.28 = 230.4, truncated).
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[0].Width = (int)(200 * (width  / 800));
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[1].Width = (int)(200 * (width  / 800));
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[2].Width = (int)(180 * (width  / 800));
                // Index 0 in TableStyles is assumed to be the style added above, since it is the
                // only one this class adds.
                dbgrdVehicleGrpList.TableStyles[0].GridColumnStyles[3].Width = 0;
                // Sets the header row colour for the style the grid uses.
                dbgrdVehicleGrpList.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;
                // Turns off the grid's append row, as CmdClearClick also does after it rebinds.
                CurrencyManager cm = (CurrencyManager)appWindow.BindingContext[dbgrdVehicleGrpList.DataSource, dbgrdVehicleGrpList.DataMember];
                ((DataView)cm.List).AllowNew = false;
            }
            catch (System.Exception err)
            {
                // Errors here are only logged; the grid stays bound without the full styling and
                // no message is shown.
                Logger.GetInstance().Log("Error : " + err.Message, "HideColumn", "UIVehicleGroupList");
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; the handler is empty, so loading does nothing
        /// beyond the constructor's work.
        /// </summary>
        private void UIVehicleGroupList_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets only the form's own size, name and Load handler; the constructor later overrides
        /// the size and title, and all visible controls are built there instead.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // UIVehicleGroupList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "UIVehicleGroupList";
            this.Text = "UIVehicleGroupList";
            this.Load += new System.EventHandler(this.UIVehicleGroupList_Load);
        }
    }
}
