/*
 * Lists the roles in the main window's shared panels and starts adding, viewing, modifying or
 * deleting them. The constructor fills the content panel with a grid and the navigation panel with
 * three buttons, clears the country panel and loads the roles. Add, Modify and double-click record
 * the chosen operation, and for an existing role its code, in the main window's Globals. Each then
 * builds the details page on the same panels, which replaces this list's controls. Delete runs a
 * chain of checks before removing the row through the business object and reloading the grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// List of the roles in the main window's content panel. The role details page returns here
	/// through its Back button; Add, Modify and a double-click open the details page again.
	/// </summary>
	public class UIRoleList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its Globals carries CurrentOperation and RoleDetCode to the details page.
		/// </summary>
		private MainWindow m_appWindow;
		/// <summary>
		/// These panels are kept so every details page opened from here is built on the same
		/// panels.
		/// </summary>
		private Panel m_panelContent;
		private Panel m_panelContentNavBar;
		private Panel m_panelCountryIdentifier;
		private UIDataGrid dbgrdRoleList;
		internal Button cmdAdd;
		internal Button cmdModify;
		internal Button cmdDelete;
		/// <summary>
		/// Replaced on every bind; grid row indexes are used directly as row indexes into its
		/// KT_ROLES table.
		/// </summary>
		private DataSet m_dsRoleList;
		private BOSecurity m_SecurityBO;

		/// <summary>
		/// This form is never shown itself; its controls go into the panels passed in.
		/// </summary>
		public UIRoleList(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			try
			{
				Logger.GetInstance().Log("Inside the Constructor for the Role List class", "UIRoleList", "UIRoleList");
				m_appWindow = inAppWindow;
				m_panelContent = inPanelContent;
				m_panelContentNavBar = inPanelContentNavigation;
				m_panelCountryIdentifier = inPanelCountryIdentifier;
				m_SecurityBO = new BOSecurity();
				m_dsRoleList = new DataSet();

				dbgrdRoleList = new UIDataGrid();
				dbgrdRoleList.CaptionVisible = false;
				dbgrdRoleList.Location = new System.Drawing.Point(0, 8);
				dbgrdRoleList.Size = new System.Drawing.Size(626, 385);
				dbgrdRoleList.Name = "dbgrdRoleList";
				// The grid is the sender here, so CmdModifyClick records "DoubleClick" rather than
				// "Modify".
				dbgrdRoleList.DoubleClick += new EventHandler(this.CmdModifyClick);
				// Buttons are 68 wide with left edges 16, 88 and 160, so Delete, Add and Modify
				// sit 4 pixels apart.
				cmdAdd = NavButton("cmdAdd", "SiteList.Add", 88, new EventHandler(this.CmdAddClick));
				cmdModify = NavButton("cmdModify", "SiteList.Modify", 160, new EventHandler(this.CmdModifyClick));
				cmdDelete = NavButton("cmdDelete", "SiteList.Delete", 16, new EventHandler(this.CmdDeleteClick));

				// Clearing each panel removes the previous page's controls before this list's
				// controls are added.
				inPanelCountryIdentifier.Controls.Clear();
				inPanelContent.SuspendLayout();
				inPanelContent.Controls.Clear();
				inPanelContent.Controls.Add(dbgrdRoleList);
				inPanelContent.ResumeLayout();
				inPanelContentNavigation.SuspendLayout();
				inPanelContentNavigation.Controls.Clear();
				inPanelContentNavigation.Controls.Add(cmdAdd);
				inPanelContentNavigation.Controls.Add(cmdModify);
				inPanelContentNavigation.Controls.Add(cmdDelete);
				inPanelContentNavigation.ResumeLayout();

				// Reset so a stale operation from an earlier visit to the details page does not
				// carry over.
				m_appWindow.Globals.CurrentOperation = "";
				BindDataGrid();
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message, "UIRoleList", "UIRoleList");
			}
		}

		/// <summary>
		/// Builds one 68 by 40 navigation button at top 7 with localized text and the given click
		/// handler.
		/// </summary>
		private Button NavButton(string strName, string strTextKey, int iLeft, EventHandler ehClick)
		{
			Button cmdNav = new Button();
			cmdNav.Name = strName;
			cmdNav.Text = ResourceHandler.GetValue(strTextKey, Globals.GetInstance().Culture);
			cmdNav.Location = new System.Drawing.Point(iLeft, 7);
			cmdNav.Size = new System.Drawing.Size(68, 40);
			cmdNav.Click += ehClick;
			return cmdNav;
		}

		/// <summary>
		/// Reads the roles and shows them read-only in the grid.
		/// </summary>
		private void BindDataGrid()
		{
			Logger.GetInstance().Log("Binding the role list", "BindDataGrid", "UIRoleList");
			m_dsRoleList = new DataSet();
			// Any non-zero result shows the message for the fixed code -152 rather than the
			// returned code, and the grid is not rebound.
			if (m_SecurityBO.GetRoleList(ref m_dsRoleList) != 0)
			{
				MessageBox.Show(ErrorHandler.GetErrorMessage(-152, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			dbgrdRoleList.ReadOnly = true;
			dbgrdRoleList.SetDataBinding(m_dsRoleList, "KT_ROLES");
		}

		/// <summary>
		/// Row of KT_ROLES selected in the grid, or -1 when there is none.
		/// </summary>
		private int SelectedRow()
		{
			// Guards a missing table and an index outside 0 to Count-1; with 5 rows, index 5 gives
			// -1.
			if (m_dsRoleList.Tables["KT_ROLES"] == null || dbgrdRoleList.CurrentRowIndex < 0
				|| dbgrdRoleList.CurrentRowIndex > m_dsRoleList.Tables["KT_ROLES"].Rows.Count - 1)
			{
				return -1;
			}
			return dbgrdRoleList.CurrentRowIndex;
		}

		private void CmdAddClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UIRoleList");
				// No role code or row is recorded for Add, and the new details page is not given
				// the dataset.
				m_appWindow.Globals.CurrentOperation = "Add";
				UIRoleDetails objRoleDetails = new UIRoleDetails(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message, "CmdAddClick", "UIRoleList");
			}
		}

		/// <summary>
		/// Opens the selected role on the details page; Modify opens it for editing, a double-click
		/// for viewing.
		/// </summary>
		private void CmdModifyClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Role selected for details", "CmdModifyClick", "UIRoleList");
				int iRow = SelectedRow();
				if (iRow < 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsModify", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// A click on Modify records "Modify"; a double-click, whose sender is the grid,
				// records "DoubleClick".
				m_appWindow.Globals.CurrentOperation = (sender == cmdModify) ? "Modify" : "DoubleClick";
				m_appWindow.Globals.RoleDetCode = m_dsRoleList.Tables["KT_ROLES"].Rows[iRow]["kf_role_code"].ToString();
				UIRoleDetails objRoleDetails = new UIRoleDetails(m_appWindow, ref m_panelContent, ref m_panelContentNavBar, ref m_panelCountryIdentifier);
				// The dataset and row index are passed together, so the row must match the grid
				// selection just checked.
				objRoleDetails.Show(ref m_dsRoleList, iRow);
			}
			catch (Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message, "CmdModifyClick", "UIRoleList");
			}
		}

		/// <summary>
		/// Deletes the selected role after the user confirms; roles shipped with the program
		/// (source S) stay.
		/// </summary>
		private void CmdDeleteClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete button clicked", "CmdDeleteClick", "UIRoleList");
				int iRow = SelectedRow();
				if (iRow < 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// Compared upper-case, so a source of "s" is also kept.
				if (m_dsRoleList.Tables["KT_ROLES"].Rows[iRow]["kf_source"].ToString().ToUpperInvariant() == "S")
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleList.DefaultRole", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// As on the details page: a role that users have stays.
				if (m_SecurityBO.CheckUserAssociated(m_dsRoleList.Tables["KT_ROLES"].Rows[iRow]["kf_role_code"].ToString()) == 1)
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleDetails.UsersAssociated", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// Any answer other than Yes leaves the role untouched.
				if (MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
				// The business object deletes by row index in the dataset, which it receives by
				// reference.
				int iResult = m_SecurityBO.DeleteRole(iRow, ref m_dsRoleList);
				if (iResult == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("RoleList.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// The grid is reloaded after both success and failure, so it shows the stored
				// state.
				BindDataGrid();
			}
			catch (Exception exp)
			{
				// Any exception from the checks, the delete or the reload ends here with the
				// common error message.
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message, "CmdDeleteClick", "UIRoleList");
			}
		}
	}
}
