/*
 * Lets the user pick one of two security reports and its filter, then opens
 * UICSecurityCrystalReport in the same panels. The constructor builds the controls, fills the
 * roles from BOSecurity and restores the last choice from the static fields. The report type's
 * index decides which filter group is visible. Preview validates the filter and writes the static
 * fields before it constructs the report page, which must come in that order. Cancel resets only
 * the controls, not the stored fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Selection page of the security reports (menu entry SecurityReports): the report type, the
	/// roles for the list of roles with privileges and the user status for the list of users.
	/// Preview stores the choice in the static fields below and opens UICSecurityCrystalReport,
	/// which reads them; its Back button builds this page again from the same fields.
	/// </summary>
	public class UICSecurityReports : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the combo box text of the last preview, in the culture of that moment. The
		/// constructor restores it only if it is still one of the items.
		/// </summary>
		public static string m_strSelectedType = null;
		/// <summary>
		/// Holds the Tag values (role ids) of the roles checked at the last roles preview. It is
		/// null until then, and a users preview leaves it unchanged.
		/// </summary>
		public static string[] m_strRoleCode = null;
		// "A" / "I" when the active / inactive users are wanted, empty otherwise.
		public static string m_strActiveChk = "A";
		/// <summary>
		/// Both flags start set, so the first page shows both status boxes checked.
		/// </summary>
		public static string m_strInActiveChk = "I";

		private System.Windows.Forms.Panel panelContentSubPanel;
		private System.Windows.Forms.GroupBox m_grpReportSelection;
		private System.Windows.Forms.ComboBox m_cboReportType;
		private System.Windows.Forms.GroupBox m_grpRoles;
		private System.Windows.Forms.ListView m_lvwRoles;
		private System.Windows.Forms.GroupBox m_grpStatus;
		private System.Windows.Forms.CheckBox m_chkActive;
		private System.Windows.Forms.CheckBox m_chkInActive;
		private System.Windows.Forms.Button m_cmdPreview;
		private System.Windows.Forms.Button m_cmdCancel;
		private MainWindow m_AppWindow = null;
		private Panel m_PanelContent = null;
		private Panel m_PanelContentNavigation = null;
		private Panel m_PanelCountryIdentifier = null;

		public UICSecurityReports()
		{
			Logger.GetInstance().Log("Enter Function", "UICSecurityReports", "UICSecurityReports.cs");
			// These two fonts are built once and shared by all the content controls and by both
			// navigation buttons.
			Font fntContent = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Font fntNavBar = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			this.panelContentSubPanel = new System.Windows.Forms.Panel();
			this.m_grpReportSelection = new System.Windows.Forms.GroupBox();
			this.m_cboReportType = new System.Windows.Forms.ComboBox();
			this.m_grpRoles = new System.Windows.Forms.GroupBox();
			this.m_lvwRoles = new System.Windows.Forms.ListView();
			this.m_grpStatus = new System.Windows.Forms.GroupBox();
			this.m_chkActive = new System.Windows.Forms.CheckBox();
			this.m_chkInActive = new System.Windows.Forms.CheckBox();
			this.m_cmdPreview = new System.Windows.Forms.Button();
			this.m_cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();

			// DropDownList only accepts item texts. The item order matters: index 0 is the roles
			// report and index 1 the users report, and both handlers and Preview test the index.
			this.m_cboReportType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboReportType.Location = new Point(8, 24);
			this.m_cboReportType.Size = new Size(264, 21);
			this.m_cboReportType.Font = fntContent;
			this.m_cboReportType.Items.Add(ResourceHandler.GetValue("SecurityReport.ListofRoleswithPrivileges", Globals.GetInstance().Culture));
			this.m_cboReportType.Items.Add(ResourceHandler.GetValue("SecurityReport.ListofUsers", Globals.GetInstance().Culture));
			// The handler is attached before the selection is set near the end of the constructor,
			// so that assignment already shows the matching filter group.
			this.m_cboReportType.SelectedIndexChanged += new EventHandler(m_cboReportType_SelectedIndexChanged);
			this.m_grpReportSelection.Text = ResourceHandler.GetValue("VehicleReport.ReportSelection", Globals.GetInstance().Culture);
			this.m_grpReportSelection.Location = new Point(8, 8);
			this.m_grpReportSelection.Size = new Size(560, 56);
			this.m_grpReportSelection.Font = fntContent;
			this.m_grpReportSelection.Controls.Add(this.m_cboReportType);

			this.m_lvwRoles.CheckBoxes = true;
			this.m_lvwRoles.View = View.Details;
			this.m_lvwRoles.FullRowSelect = true;
			this.m_lvwRoles.Location = new Point(8, 20);
			this.m_lvwRoles.Size = new Size(544, 260);
			this.m_lvwRoles.Columns.Add(ResourceHandler.GetValue("LRP.RoleCode", Globals.GetInstance().Culture), 150, HorizontalAlignment.Left);
			this.m_lvwRoles.Columns.Add(ResourceHandler.GetValue("LRP.RoleDesc", Globals.GetInstance().Culture), 360, HorizontalAlignment.Left);
			this.m_grpRoles.Text = ResourceHandler.GetValue("SecurityReport.ListofRoleswithPrivileges", Globals.GetInstance().Culture);
			this.m_grpRoles.Location = new Point(8, 72);
			this.m_grpRoles.Size = new Size(560, 290);
			this.m_grpRoles.Font = fntContent;
			this.m_grpRoles.Controls.Add(this.m_lvwRoles);

			this.m_chkActive.Text = ResourceHandler.GetValue("SecurityReport.Active", Globals.GetInstance().Culture);
			this.m_chkActive.Location = new Point(16, 24);
			this.m_chkActive.Size = new Size(200, 20);
			this.m_chkInActive.Text = ResourceHandler.GetValue("SecurityReport.Inactive", Globals.GetInstance().Culture);
			this.m_chkInActive.Location = new Point(16, 48);
			this.m_chkInActive.Size = new Size(200, 20);
			this.m_grpStatus.Text = ResourceHandler.GetValue("LU.Status", Globals.GetInstance().Culture);
			// The status group sits at the same place as the roles group; the selection handler
			// keeps exactly one of them visible.
			this.m_grpStatus.Location = new Point(8, 72);
			this.m_grpStatus.Size = new Size(560, 80);
			this.m_grpStatus.Font = fntContent;
			this.m_grpStatus.Controls.Add(this.m_chkActive);
			this.m_grpStatus.Controls.Add(this.m_chkInActive);

			this.panelContentSubPanel.Dock = DockStyle.Fill;
			this.panelContentSubPanel.Controls.Add(this.m_grpReportSelection);
			this.panelContentSubPanel.Controls.Add(this.m_grpRoles);
			this.panelContentSubPanel.Controls.Add(this.m_grpStatus);

			this.m_cmdPreview.BackColor = SystemColors.ActiveBorder;
			this.m_cmdPreview.Font = fntNavBar;
			this.m_cmdPreview.Image = new Bitmap(Globals.GetInstance().IconLocation + "Report preview.JPG");
			this.m_cmdPreview.ImageAlign = ContentAlignment.TopCenter;
			this.m_cmdPreview.TextAlign = ContentAlignment.BottomCenter;
			this.m_cmdPreview.Location = new Point(16, 7);
			this.m_cmdPreview.Size = new Size(86, 40);
			this.m_cmdPreview.Text = ResourceHandler.GetValue("VehicleReport.Preview", Globals.GetInstance().Culture);
			this.m_cmdPreview.Click += new EventHandler(m_cmdPreview_Click);
			this.m_cmdCancel.BackColor = SystemColors.ActiveBorder;
			this.m_cmdCancel.Font = fntNavBar;
			this.m_cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation + "CANCEL.ICO");
			this.m_cmdCancel.ImageAlign = ContentAlignment.TopCenter;
			this.m_cmdCancel.TextAlign = ContentAlignment.BottomCenter;
			this.m_cmdCancel.Location = new Point(110, 7);
			this.m_cmdCancel.Size = new Size(86, 40);
			this.m_cmdCancel.Text = ResourceHandler.GetValue("VehicleReport.Cancel", Globals.GetInstance().Culture);
			this.m_cmdCancel.Click += new EventHandler(m_cmdCancel_Click);

			this.Controls.Add(this.panelContentSubPanel);
			this.Name = "UICSecurityReports";
			this.Text = "KISCAN";
			this.ResumeLayout(false);

			// The role list must be filled before the saved role checks are restored, because the
			// restore walks the list items.
			FillRoleList();
			// The choice of the last preview is shown again.
			if (m_strSelectedType != null && m_cboReportType.Items.Contains(m_strSelectedType))
				m_cboReportType.Text = m_strSelectedType;
			else
				m_cboReportType.SelectedIndex = 0;
			// "A" and "I" mean checked, and anything else (the "" stored by Preview) means
			// unchecked.
			m_chkActive.Checked = m_strActiveChk == "A";
			m_chkInActive.Checked = m_strInActiveChk == "I";
			if (m_strRoleCode != null)
			{
				foreach (ListViewItem item in m_lvwRoles.Items)
				{
					// Roles are matched by their id in Tag, not by the code shown. A role whose id
					// is no longer stored, or that is new, comes up unchecked.
					item.Checked = Array.IndexOf(m_strRoleCode, Convert.ToString(item.Tag)) >= 0;
				}
			}
			// Sets the help topic shown for this page.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["LRP3"]);
		}

		/// <summary>
		/// Lists the roles of the company; the role id (used by the report query) is kept in Tag.
		/// </summary>
		private void FillRoleList()
		{
			DataSet dsRoles = new DataSet();
			int iReturn = new BOSecurity().GetRoleList(ref dsRoles);
			// On failure the list stays empty and the error is only logged; a roles preview then
			// stops with the no-selection message.
			if (iReturn != 0 || dsRoles.Tables["KT_ROLES"] == null)
			{
				Logger.GetInstance().Log("Error: " + iReturn, "FillRoleList", "UICSecurityReports.cs");
				return;
			}
			foreach (DataRow drRole in dsRoles.Tables["KT_ROLES"].Rows)
			{
				ListViewItem item = new ListViewItem(Convert.ToString(drRole["kf_role_code"]));
				item.SubItems.Add(Convert.ToString(drRole["kf_role_desc"]));
				// The id goes into Tag as a string, and that string is what Preview stores and the
				// restore compares.
				item.Tag = Convert.ToString(drRole["kf_role_id"]);
				m_lvwRoles.Items.Add(item);
			}
		}

		/// <summary>
		/// Keeps the window and panels so Preview can hand them to the report page, then puts this
		/// page's controls into them.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			Logger.GetInstance().Log("Enter Function", "AttachToContentPanel", "UICSecurityReports.cs");
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(panelContentSubPanel);
			inPanelContent.ResumeLayout();
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			// Cancel is added before Preview in the navigation panel's control collection.
			inPanelContentNavigation.Controls.Add(m_cmdCancel);
			inPanelContentNavigation.Controls.Add(m_cmdPreview);
			inPanelContentNavigation.ResumeLayout();
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();
		}

		private void m_cboReportType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 shows the roles group; any other index, including -1, shows the status
			// group.
			bool bRoles = m_cboReportType.SelectedIndex == 0;
			m_grpRoles.Visible = bRoles;
			m_grpStatus.Visible = !bRoles;
		}

		/// <summary>
		/// Resets the controls to their first-open state: no role checked, both statuses checked,
		/// roles report. The static fields keep the last preview's choice.
		/// </summary>
		private void m_cmdCancel_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in m_lvwRoles.Items)
			{
				item.Checked = false;
			}
			m_chkActive.Checked = true;
			m_chkInActive.Checked = true;
			m_cboReportType.SelectedIndex = 0;
		}

		private void m_cmdPreview_Click(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Enter Function", "m_cmdPreview_Click", "UICSecurityReports.cs");
				// The roles report needs at least one checked role. The users report needs at
				// least one status box, since with neither there would be no user to list.
				if (m_cboReportType.SelectedIndex == 0)
				{
					if (m_lvwRoles.CheckedItems.Count == 0)
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NoSelection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					// The ids are stored in the order of the checked items in the list.
					string[] strRoles = new string[m_lvwRoles.CheckedItems.Count];
					for (int i = 0; i < strRoles.Length; i++)
					{
						strRoles[i] = Convert.ToString(m_lvwRoles.CheckedItems[i].Tag);
					}
					// Only the roles report replaces the stored roles; a users preview keeps the
					// previous ones for the next restore.
					m_strRoleCode = strRoles;
				}
				else if (!m_chkActive.Checked && !m_chkInActive.Checked)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NoSelection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// All static fields are written before the report page is constructed, because
				// that page reads them when it is built.
				m_strSelectedType = m_cboReportType.Text;
				// Both status flags are updated for either report, also from the hidden boxes of a
				// roles preview.
				m_strActiveChk = m_chkActive.Checked ? "A" : "";
				m_strInActiveChk = m_chkInActive.Checked ? "I" : "";
				Cursor.Current = Cursors.WaitCursor;
				UICSecurityCrystalReport objReport = new UICSecurityCrystalReport();
				objReport.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
			}
			catch (Exception ex)
			{
				// Any exception while building or attaching the report page is logged and shown as
				// the general report error; the cursor is reset in finally.
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdPreview_Click", "UICSecurityReports.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
