/*
 * Builds the user detail screen at run time inside panels that belong to the main window, so it
 * never shows itself as a form. The constructor clears those panels and lays out labelled fields,
 * loads the role and language lists, and in Add mode also loads the site lists. For an existing
 * user, Show is called after construction to fill the fields and load that user's sites. Assign
 * and unassign move rows between two site data sets. Save checks the entries and inserts or
 * updates the user together with its assigned sites through DBSecurity, using the shared
 * Globals.UserDetCode, then gives the panels back to a new UIUserList.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Siemens.QUARIREX.Fleet.KISCAN.Common;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

	/// <summary>
	/// The details of one user of the account, opened from the user list: added ("Add"),
	/// changed ("Modify") or only shown ("DoubleClick"), as appWindow.Globals.CurrentOperation
	/// says. Globals.UserDetCode holds the operator code of the user; Save writes the user and
	/// the sites assigned to it and returns to the user list.
	/// </summary>
	public class UIUserDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// The main window and its three panels are kept so that Save and Cancel can pass them on
		/// to the UIUserList that replaces this screen.
		/// </summary>
		private MainWindow appWindow;
		private Panel pnlContent;
		private Panel pnlContentNavBar;
		private Panel pnlCountryIdentifier;

		private TextBox m_txtUserCode;
		private TextBox m_txtUserName;
		private TextBox m_txtPassword;
		private TextBox m_txtConfirmPassword;
		private ComboBox m_cboRole;
		private ComboBox m_cboLanguage;
		private TextBox m_txtActiveFrom;
		private TextBox m_txtActiveTo;
		private CheckBox m_chkActive;
		private TextBox m_txtEmail;
		private TextBox m_txtPosition;
		private TextBox m_txtRemarks;
		private ListBox m_lstAvailableSites;
		private ListBox m_lstAssignedSites;
		private Button m_cmdAssign;
		private Button m_cmdUnassign;
		private Button m_cmdSave;
		private Button m_cmdCancel;

		private DataSet m_dsRoles = new DataSet();
		private DataSet m_dsLanguages = new DataSet();
		private DataSet m_dsAvailableSites = new DataSet();
		private DataSet m_dsAssignedSites = new DataSet();
		/// <summary>
		/// This is read once in the constructor, so later changes to Globals.CurrentOperation do
		/// not affect a screen that is already open.
		/// </summary>
		private string m_strOperation;
		/// <summary>
		/// Show fills this from the list row. SaveUser writes it back unchanged when the password
		/// box is left blank, so changing a user without typing a password keeps the old one.
		/// </summary>
		private string m_strPassword = "";

		public UIUserDetails(MainWindow inAppWindow, ref Panel inpnlContent, ref Panel inpnlContentNavBar, ref Panel inpnlCountryIdentifier)
		{
			Logger.GetInstance().Log("Enter Function", "UIUserDetails", "UIUserDetails");
			try
			{
				appWindow = inAppWindow;
				pnlContent = inpnlContent;
				pnlContentNavBar = inpnlContentNavBar;
				pnlCountryIdentifier = inpnlCountryIdentifier;
				m_strOperation = appWindow.Globals.CurrentOperation;

				// Layout stays suspended while the controls are added. The country identifier
				// panel is only emptied and gets no controls.
				pnlContent.SuspendLayout();
				pnlContentNavBar.SuspendLayout();
				pnlContent.Controls.Clear();
				pnlContentNavBar.Controls.Clear();
				pnlCountryIdentifier.Controls.Clear();

				// This vertical offset is shared by the Add helpers, and each one advances it by
				// 28. User code sits at 8, name at 36 and so on, the check box at 232, and remarks
				// at 316.
				int iTop = 8;
				m_txtUserCode = AddTextBox("txtUserCode", "UserDetails.UserCode", ref iTop);
				m_txtUserName = AddTextBox("txtUserName", "UtilityUser.Username", ref iTop);
				m_txtPassword = AddTextBox("txtPassword", "UtilityUser.Password", ref iTop);
				m_txtPassword.PasswordChar = '*';
				m_txtConfirmPassword = AddTextBox("txtConfirmPassword", "UtilityUser.ConfirmPassword", ref iTop);
				m_txtConfirmPassword.PasswordChar = '*';
				m_cboRole = AddComboBox("cboRole", "UserDetails.Role", ref iTop);
				m_cboLanguage = AddComboBox("cboLanguage", "UtilityUser.SelectedLanguage", ref iTop);
				m_txtActiveFrom = AddTextBox("txtActiveFrom", "UserDetails.ActiveFrom", ref iTop);
				m_txtActiveTo = AddTextBox("txtActiveTo", "UserDetails.ActiveTo", ref iTop);
				m_chkActive = new CheckBox();
				m_chkActive.Name = "chkActive";
				m_chkActive.Location = new Point(160, iTop);
				m_chkActive.Size = new Size(200, 20);
				m_chkActive.Text = ResourceHandler.GetValue("SecurityReport.Active", Globals.GetInstance().Culture);
				// The box starts checked, so a new user defaults to active. Show overwrites this
				// for an existing user.
				m_chkActive.Checked = true;
				pnlContent.Controls.Add(m_chkActive);
				iTop += 28;
				m_txtEmail = AddTextBox("txtEmail", "UserDetails.EMail", ref iTop);
				m_txtPosition = AddTextBox("txtPosition", "UserDetails.Position", ref iTop);
				m_txtRemarks = AddTextBox("txtRemarks", "UserDetails.Remarks", ref iTop);

				m_lstAvailableSites = new ListBox();
				m_lstAvailableSites.Name = "lstAvailableSites";
				m_lstAvailableSites.Location = new Point(380, 8);
				m_lstAvailableSites.Size = new Size(180, 300);
				m_lstAssignedSites = new ListBox();
				m_lstAssignedSites.Name = "lstAssignedSites";
				m_lstAssignedSites.Location = new Point(620, 8);
				m_lstAssignedSites.Size = new Size(180, 300);
				// The arrow buttons sit between the available list at x 380 and the assigned list
				// at x 620.
				m_cmdAssign = AddButton(pnlContent, "cmdAssign", ">", new Point(568, 100), new Size(44, 24), new EventHandler(CmdAssignClick));
				m_cmdUnassign = AddButton(pnlContent, "cmdUnassign", "<", new Point(568, 132), new Size(44, 24), new EventHandler(CmdUnassignClick));
				pnlContent.Controls.Add(m_lstAvailableSites);
				pnlContent.Controls.Add(m_lstAssignedSites);

				m_cmdSave = AddButton(pnlContentNavBar, "cmdSave", ResourceHandler.GetValue("SiteList.Save", Globals.GetInstance().Culture), new Point(16, 7), new Size(68, 40), new EventHandler(CmdSaveClick));
				m_cmdCancel = AddButton(pnlContentNavBar, "cmdCancel", ResourceHandler.GetValue("UtilityUser.Cancel", Globals.GetInstance().Culture), new Point(88, 7), new Size(68, 40), new EventHandler(CmdCancelClick));

				pnlContent.ResumeLayout(false);
				pnlContentNavBar.ResumeLayout(false);

				// The combos must be bound before Show selects entries in them. A load failure is
				// only logged here, so its return code is ignored.
				LoadLists();
				if (m_strOperation == "Add")
				{
					// The code stays empty until SaveUser takes a new operator code for the user.
					Globals.UserDetCode = "";
					m_txtActiveFrom.Text = CommonFunctions.DateToString(DateTime.Now);
					// Operator code 0 is no user: every site is available and none assigned.
					LoadSites("0");
				}
				// DoubleClick opens the screen read-only. Show does not change this, so a viewed
				// user stays locked.
				SetEditable(m_strOperation != "DoubleClick");
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "UIUserDetails", "UIUserDetails");
				MessageBox.Show(ResourceHandler.GetValue("UserList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Shows the user of row inRowIndex of the user list's table KT_LOGIN_DETAILS.
		/// </summary>
		public void Show(ref DataSet indsUserList, int inRowIndex)
		{
			Logger.GetInstance().Log("Enter Function", "Show", "UIUserDetails");
			try
			{
				// A missing table or row index throws here; the catch below turns that into the
				// common error message.
				DataRow row = indsUserList.Tables["KT_LOGIN_DETAILS"].Rows[inRowIndex];
				Globals.UserDetCode = Convert.ToString(row["OperCode"]);
				// The stamp that UpdateUserDetails compares against, to find changes made meanwhile.
				Globals.strTimeStamp_User = Convert.ToString(row["UpdateDate"]);
				m_txtUserCode.Text = Convert.ToString(row["UserCode"]);
				m_txtUserName.Text = Convert.ToString(row["UserName"]);
				m_strPassword = Convert.ToString(row["Password"]);
				// FindStringExact returns -1 when nothing matches, which leaves the combo empty.
				// SaveUser then rejects the entry as missing a mandatory field.
				m_cboRole.SelectedIndex = m_cboRole.FindStringExact(Convert.ToString(row["RoleCode"]));
				m_cboLanguage.SelectedIndex = m_cboLanguage.FindStringExact(Convert.ToString(row["LangDesc"]));
				// A null date shows as blank. A blank Active To is accepted on save, but a blank
				// Active From is refused.
				m_txtActiveFrom.Text = row["ActiveFrom"] == DBNull.Value ? "" : CommonFunctions.DateToString(Convert.ToDateTime(row["ActiveFrom"]));
				m_txtActiveTo.Text = row["ActiveTo"] == DBNull.Value ? "" : CommonFunctions.DateToString(Convert.ToDateTime(row["ActiveTo"]));
				// The status column is compared with the localized Active text, not with the A/I
				// code that SaveUser writes.
				m_chkActive.Checked = Convert.ToString(row["OperStatus"]) == ResourceHandler.GetValue("SecurityReport.Active", Globals.GetInstance().Culture);
				m_txtEmail.Text = Convert.ToString(row["EmailID"]);
				m_txtPosition.Text = Convert.ToString(row["PositionTaken"]);
				m_txtRemarks.Text = Convert.ToString(row["Remarks"]);
				// An existing user's code cannot be edited; SaveUser passes it to
				// UpdateUserDetails unchanged.
				m_txtUserCode.ReadOnly = true;
				LoadSites(Globals.UserDetCode);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "Show", "UIUserDetails");
				MessageBox.Show(ResourceHandler.GetValue("UserList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private TextBox AddTextBox(string strName, string strLabelKey, ref int iTop)
		{
			AddLabel(strLabelKey, iTop);
			TextBox txtBox = new TextBox();
			txtBox.Name = strName;
			txtBox.Location = new Point(160, iTop);
			txtBox.Size = new Size(200, 20);
			pnlContent.Controls.Add(txtBox);
			iTop += 28;
			return txtBox;
		}

		private ComboBox AddComboBox(string strName, string strLabelKey, ref int iTop)
		{
			AddLabel(strLabelKey, iTop);
			ComboBox cboBox = new ComboBox();
			cboBox.Name = strName;
			cboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			cboBox.Location = new Point(160, iTop);
			cboBox.Size = new Size(200, 21);
			pnlContent.Controls.Add(cboBox);
			iTop += 28;
			return cboBox;
		}

		private void AddLabel(string strLabelKey, int iTop)
		{
			Label lblText = new Label();
			lblText.Location = new Point(8, iTop + 3);
			lblText.Size = new Size(150, 20);
			lblText.Text = ResourceHandler.GetValue(strLabelKey, Globals.GetInstance().Culture);
			pnlContent.Controls.Add(lblText);
		}

		private Button AddButton(Panel pnlParent, string strName, string strText, Point ptLocation, Size szSize, EventHandler evtClick)
		{
			Button cmdButton = new Button();
			cmdButton.Name = strName;
			cmdButton.Location = ptLocation;
			cmdButton.Size = szSize;
			cmdButton.Text = strText;
			cmdButton.Click += evtClick;
			pnlParent.Controls.Add(cmdButton);
			return cmdButton;
		}

		/// <summary>
		/// Every control in the content panel except labels is switched, including the site lists
		/// and arrow buttons. Cancel sits in the navigation bar and stays enabled, so a read-only
		/// view can always be left.
		/// </summary>
		private void SetEditable(bool bEditable)
		{
			foreach (Control ctlContent in pnlContent.Controls)
			{
				if (!(ctlContent is Label))
					ctlContent.Enabled = bEditable;
			}
			m_cmdSave.Enabled = bEditable;
		}

		/// <summary>
		/// Fills the role and language lists; returns the first failing code, or 0.
		/// </summary>
		private int LoadLists()
		{
			// Languages load only when roles succeeded. If roles fail, neither combo is bound; if
			// only languages fail, the role combo is already bound.
			int iResult = new DBSecurity().GetRoleList(ref m_dsRoles);
			if (iResult == 0)
			{
				m_cboRole.DataSource = m_dsRoles.Tables["KT_ROLES"];
				m_cboRole.DisplayMember = "kf_role_id";
				m_cboRole.ValueMember = "kf_role_code";
				iResult = new DBUtilities().GetLanguageListCombo(ref m_dsLanguages);
			}
			if (iResult == 0)
			{
				m_cboLanguage.DataSource = m_dsLanguages.Tables["KT_LANGUAGE"];
				m_cboLanguage.DisplayMember = "LangDesc";
				m_cboLanguage.ValueMember = "LangCode";
			}
			else
			{
				Logger.GetInstance().Log("Error : " + iResult, "LoadLists", "UIUserDetails");
			}
			return iResult;
		}

		/// <summary>
		/// Fills the site lists of the user strOperCode.
		/// </summary>
		private int LoadSites(string strOperCode)
		{
			DBSecurity dbSecurity = new DBSecurity();
			// The assigned sites are read only when the available sites loaded. On failure the
			// lists keep their previous binding.
			int iResult = dbSecurity.FillAvailableSitesList(ref m_dsAvailableSites, strOperCode);
			if (iResult == 0)
				iResult = dbSecurity.FillAssignedSitesList(ref m_dsAssignedSites, strOperCode, "USR");
			if (iResult != 0)
			{
				Logger.GetInstance().Log("Error : " + iResult, "LoadSites", "UIUserDetails");
				return iResult;
			}
			BindSites();
			return 0;
		}

		private void BindSites()
		{
			// Clearing DataSource first forces the list to bind again even when the same table is
			// assigned. This is what shows the rows that MoveSite added or removed.
			m_lstAvailableSites.DataSource = null;
			m_lstAvailableSites.DataSource = m_dsAvailableSites.Tables["KT_USER_SITES"];
			m_lstAvailableSites.DisplayMember = "SiteNm";
			m_lstAssignedSites.DataSource = null;
			m_lstAssignedSites.DataSource = m_dsAssignedSites.Tables["KT_USER_SITES"];
			m_lstAssignedSites.DisplayMember = "SiteNm";
		}

		/// <summary>
		/// ImportRow copies the selected row into the target table, and Rows.Remove then takes it
		/// out of the source. The assigned table's rows are the sites that SaveUser stores.
		/// </summary>
		private void MoveSite(ListBox lstFrom, DataSet dsFrom, DataSet dsTo)
		{
			if (lstFrom.SelectedIndex < 0)
				return;
			DataRow row = ((DataRowView)lstFrom.SelectedItem).Row;
			dsTo.Tables["KT_USER_SITES"].ImportRow(row);
			dsFrom.Tables["KT_USER_SITES"].Rows.Remove(row);
			BindSites();
		}

		private void CmdAssignClick(object sender, EventArgs e)
		{
			MoveSite(m_lstAvailableSites, m_dsAvailableSites, m_dsAssignedSites);
		}

		private void CmdUnassignClick(object sender, EventArgs e)
		{
			MoveSite(m_lstAssignedSites, m_dsAssignedSites, m_dsAvailableSites);
		}

		private void ShowMessage(string strKey, MessageBoxIcon icon)
		{
			MessageBox.Show(ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, icon);
		}

		/// <summary>
		/// Checks the entries and writes the user; returns 0 when saved.
		/// </summary>
		private int SaveUser()
		{
			// The password is mandatory only when adding. Active To, e-mail, position and remarks
			// may stay blank.
			if (m_txtUserCode.Text.Trim() == "" || m_txtUserName.Text.Trim() == "" || m_cboRole.SelectedIndex < 0
				|| m_cboLanguage.SelectedIndex < 0 || m_txtActiveFrom.Text.Trim() == "" || (m_strOperation == "Add" && m_txtPassword.Text.Trim() == ""))
			{
				ShowMessage("UtilityUser.mandatory", MessageBoxIcon.Hand);
				return -1;
			}
			// The two boxes are compared before trimming, so "abc " and "abc" count as different
			// even though only the trimmed value is stored.
			if (m_txtPassword.Text != m_txtConfirmPassword.Text)
			{
				ShowMessage("UtilityUser.PasswordConfirmError", MessageBoxIcon.Hand);
				return -1;
			}
			// A length of 0 or less turns the check off. With a limit of 8, a nine-character
			// password is refused.
			int iMaxLength = new DBSecurity().GetPasswordLength();
			if (iMaxLength > 0 && m_txtPassword.Text.Trim().Length > iMaxLength)
			{
				ShowMessage("UserDetails.PwdLength", MessageBoxIcon.Hand);
				return -1;
			}
			VOUser voUser = new VOUser();
			voUser.UserCode = m_txtUserCode.Text.Trim();
			voUser.UserName = m_txtUserName.Text.Trim();
			// A new password is upper-cased with the invariant culture and trimmed before
			// encryption. "Abc" and "ABC" therefore store the same value.
			voUser.Password = m_txtPassword.Text.Trim() == "" ? m_strPassword
				: EncryptionHandler.Encrypt(m_txtPassword.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim());
			voUser.AccountId = Globals.AccountId;
			voUser.RoleCode = Convert.ToString(m_cboRole.SelectedValue);
			voUser.LanguageCode = Convert.ToString(m_cboLanguage.SelectedValue);
			voUser.ActiveFrom = m_txtActiveFrom.Text.Trim();
			voUser.ActiveTo = m_txtActiveTo.Text.Trim();
			voUser.Status = m_chkActive.Checked ? "A" : "I";
			voUser.EMail = m_txtEmail.Text.Trim();
			voUser.PositionUnsertaking = m_txtPosition.Text.Trim();
			voUser.Remarks = m_txtRemarks.Text.Trim();

			DBSecurity dbSecurity = new DBSecurity();
			int iResult;
			if (m_strOperation == "Add")
			{
				// A result of 1 means the code is already taken; that message replaces the general
				// one and the non-zero result stops the save. Other non-zero results go on to the
				// error message below.
				iResult = dbSecurity.CheckDuplicateUserCode(voUser.UserCode, voUser.AccountId);
				if (iResult == 1)
				{
					ShowMessage("UserDetails.DuplicateUserCode", MessageBoxIcon.Hand);
					return iResult;
				}
				// The new operator code comes from the admin database sequence before the insert
				// and also becomes Globals.UserDetCode.
				int iOperCode = 0;
				if (iResult == 0)
					iResult = new DBGlobals().GetNextValueAdminDB("KF_OPER_CODE", ref iOperCode);
				if (iResult == 0)
				{
					Globals.UserDetCode = iOperCode.ToString();
					voUser.OperCode = Globals.UserDetCode;
					iResult = dbSecurity.InsertUserDetails(voUser, ref m_dsAssignedSites);
				}
			}
			else
			{
				// The update uses the code and the time stamp that Show placed in Globals.
				voUser.OperCode = Globals.UserDetCode;
				iResult = dbSecurity.UpdateUserDetails(ref voUser, voUser.UserCode, ref m_dsAssignedSites);
			}
			// Any data layer code is shown through ErrorHandler, and the screen stays open with
			// the entries kept.
			if (iResult != 0)
			{
				Logger.GetInstance().Log("Error : " + iResult, "SaveUser", "UIUserDetails");
				MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return iResult;
		}

		/// <summary>
		/// Only a result of 0 leads back to the user list. Exceptions are logged and shown as the
		/// common error.
		/// </summary>
		private void CmdSaveClick(object sender, EventArgs e)
		{
			Logger.GetInstance().Log("Save button clicked", "CmdSaveClick", "UIUserDetails");
			try
			{
				if (SaveUser() == 0)
				{
					ShowMessage("UserDetails.SaveSuccess", MessageBoxIcon.Information);
					new UIUserList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdSaveClick", "UIUserDetails");
				ShowMessage("UserList.CommonError", MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The entries are dropped without saving, and the shared panels go to a new user list.
		/// </summary>
		private void CmdCancelClick(object sender, EventArgs e)
		{
			Logger.GetInstance().Log("Cancel button clicked", "CmdCancelClick", "UIUserDetails");
			new UIUserList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
		}
	}
}
