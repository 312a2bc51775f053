using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The software key page of the utilities (menu entry SoftwareKey): the key grid of every module
	/// (KT_MODULE). A new key for the selected module is entered and checked in UISoftwareKey, which
	/// hands it back through SoftwareKey and SaveKeyDetails; a revocation key goes through
	/// UIRevocation. The grid's columns carry the localized headings that DBUtilities reads back.
	/// </summary>
	public class UISoftwareKeyUtility : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid m_dgKeys;
		private System.Windows.Forms.Button m_cmdAddKey;
		private System.Windows.Forms.Button m_cmdRevoke;
		private DataSet m_dsGrid = new DataSet();
		private string m_strIndex = null;
		private string m_strConfirmationKey = null;
		private MainWindow m_AppWindow;
		private Panel m_PanelContent;
		private Panel m_PanelContentNavigation;
		private Panel m_PanelCountryIdentifier;

		public UISoftwareKeyUtility()
		{
			Logger.GetInstance().Log("Enter Function", "UISoftwareKeyUtility", "UISoftwareKeyUtility.cs");
			InitializeComponent();
			LoadKeyDetails();
		}

		private void InitializeComponent()
		{
			this.m_dgKeys = new System.Windows.Forms.DataGrid();
			this.m_cmdAddKey = new System.Windows.Forms.Button();
			this.m_cmdRevoke = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_dgKeys)).BeginInit();
			// 
			// m_dgKeys
			// 
			this.m_dgKeys.CaptionVisible = false;
			this.m_dgKeys.DataMember = "";
			this.m_dgKeys.Location = new System.Drawing.Point(8, 8);
			this.m_dgKeys.Name = "m_dgKeys";
			this.m_dgKeys.ReadOnly = true;
			this.m_dgKeys.Size = new System.Drawing.Size(620, 300);
			this.m_dgKeys.TabIndex = 0;
			this.m_dgKeys.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			// 
			// m_cmdAddKey
			// 
			this.m_cmdAddKey.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdAddKey.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdAddKey.Image = new Bitmap(Globals.GetInstance().IconLocation + "add.ico");
			this.m_cmdAddKey.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdAddKey.Location = new System.Drawing.Point(16, 7);
			this.m_cmdAddKey.Name = "m_cmdAddKey";
			this.m_cmdAddKey.Size = new System.Drawing.Size(86, 40);
			this.m_cmdAddKey.TabIndex = 1;
			this.m_cmdAddKey.Text = ResourceHandler.GetValue("UtilitySoftwareKey.SoftwareKey", Globals.GetInstance().Culture);
			this.m_cmdAddKey.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdAddKey.Click += new System.EventHandler(this.m_cmdAddKey_Click);
			// 
			// m_cmdRevoke
			// 
			this.m_cmdRevoke.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdRevoke.Font = this.m_cmdAddKey.Font;
			this.m_cmdRevoke.Image = new Bitmap(Globals.GetInstance().IconLocation + "DownloadKey.ico");
			this.m_cmdRevoke.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdRevoke.Location = new System.Drawing.Point(108, 7);
			this.m_cmdRevoke.Name = "m_cmdRevoke";
			this.m_cmdRevoke.Size = new System.Drawing.Size(86, 40);
			this.m_cmdRevoke.TabIndex = 2;
			this.m_cmdRevoke.Text = ResourceHandler.GetValue("UtilitySoftwareKey.RevokeKey", Globals.GetInstance().Culture);
			this.m_cmdRevoke.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdRevoke.Click += new System.EventHandler(this.m_cmdRevoke_Click);
			((System.ComponentModel.ISupportInitialize)(this.m_dgKeys)).EndInit();
			this.Name = "UISoftwareKeyUtility";
		}

		/// <summary>
		/// Reads the key grid again; an edit not yet saved is dropped.
		/// </summary>
		private int LoadKeyDetails()
		{
			m_dsGrid = new DataSet();
			int iRetVal = new DBUtilities().GetSoftwareKeyInfo(ref m_dsGrid);
			if (iRetVal != 0)
			{
				Logger.GetInstance().Log("Error : " + iRetVal, "LoadKeyDetails", "UISoftwareKeyUtility.cs");
				MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return iRetVal;
			}
			m_dgKeys.DataSource = m_dsGrid.Tables["KT_MODULE"].DefaultView;
			return 0;
		}

		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.m_dgKeys);
			inPanelContent.ResumeLayout();

			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(this.m_cmdAddKey);
			inPanelContentNavigation.Controls.Add(this.m_cmdRevoke);
			inPanelContentNavigation.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();
		}

		/// <summary>
		/// The grid row of the module the key is entered for, or null when no module is selected.
		/// </summary>
		private DataRow SelectedRow()
		{
			if (m_dsGrid.Tables["KT_MODULE"] == null || m_dgKeys.CurrentRowIndex < 0)
				return null;
			return ((DataView)m_dgKeys.DataSource)[m_dgKeys.CurrentRowIndex].Row;
		}

		private string Heading(string strKey)
		{
			return ResourceHandler.GetValue("UtilitySoftwareKey." + strKey, Globals.GetInstance().Culture);
		}

		private void m_cmdAddKey_Click(object sender, System.EventArgs e)
		{
			DataRow row = SelectedRow();
			if (row == null)
				return;
			m_strIndex = Convert.ToString(row[Heading("ModuleID")]);
			UISoftwareKey objSoftwareKey = new UISoftwareKey(m_strIndex, this);
			objSoftwareKey.ShowDialog();
		}

		private void m_cmdRevoke_Click(object sender, System.EventArgs e)
		{
			DataRow row = SelectedRow();
			if (row == null)
				return;
			m_strIndex = Convert.ToString(row[Heading("ModuleID")]);
			UIRevocation objRevocation = new UIRevocation(m_strIndex, this);
			objRevocation.ShowDialog();
		}

		/// <summary>
		/// Called by UISoftwareKey with a key it has checked: the key and what it carries go into the
		/// grid row of the module it was entered for, SaveKeyDetails then stores the grid.
		/// </summary>
		public void SoftwareKey(string strSoftwareKey, DateTime dtStartDate, DateTime dtEndDate, int dayCount, DateTime dtUserDT, string strConcurrentUser, string daysValue, int userVersion, string softSoftwareNumber)
		{
			DataRow row = FindModuleRow(m_strIndex);
			if (row == null)
				return;
			row[Heading("SoftwareKey")] = strSoftwareKey;
			row[Heading("From")] = dtStartDate;
			row[Heading("To")] = dtEndDate;
			row[Heading("RevokeKey")] = DBNull.Value;
			row[Heading("ConfirmKey")] = DBNull.Value;
			row["KF_USAGE_START_DATE"] = dtUserDT;
			row["KF_KEY_TYPE"] = Convert.ToString(dayCount);
			row["KF_ENABLED_FLAG"] = "Y";
			row["KF_DURATION"] = daysValue;
			row["KF_MAX_USERS"] = strConcurrentUser;
			row["KF_VERSION"] = userVersion;
			row["KF_SOFTWARE_NUMBER"] = softSoftwareNumber;
		}

		/// <summary>
		/// Stores the revocation key entered for the module through UIRevocation.
		/// </summary>
		public void RevocationKey(string strIndex, string strRevocationKey)
		{
			m_strIndex = strIndex;
			DataRow row = FindModuleRow(m_strIndex);
			if (row != null)
				row[Heading("RevokeKey")] = strRevocationKey;
		}

		/// <summary>
		/// The confirmation key that UIConfimationKey generated for a revocation.
		/// </summary>
		public void ConfirmationKey(string strConfirmationKey)
		{
			m_strConfirmationKey = strConfirmationKey;
			DataRow row = FindModuleRow(m_strIndex);
			if (row != null)
				row[Heading("ConfirmKey")] = strConfirmationKey;
		}

		private DataRow FindModuleRow(string strIndex)
		{
			if (strIndex == null || m_dsGrid.Tables["KT_MODULE"] == null)
				return null;
			foreach (DataRow row in m_dsGrid.Tables["KT_MODULE"].Rows)
			{
				if (Convert.ToString(row[Heading("ModuleID")]) == strIndex)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Writes the grid to KT_MODULE and reads it again. Returns 0 or the data layer's code
		/// (-322 when another user saved in between).
		/// </summary>
		public int SaveKeyDetails()
		{
			int iRetVal = new DBUtilities().SaveKeyDetails(ref m_dsGrid);
			if (iRetVal != 0)
			{
				Logger.GetInstance().Log("Error : " + iRetVal, "SaveKeyDetails", "UISoftwareKeyUtility.cs");
				MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			LoadKeyDetails();
			return iRetVal;
		}
	}
}
