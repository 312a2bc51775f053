/*
 * Builds the language list page inside the main window's panels and keeps it in step with the
 * KT_LANGUAGE rows that DBUtilities.GetLanguages returns. AttachToContentPanel creates every
 * control and then calls LoadLanguages, which fills the list view and a table of the codes already
 * present. Add opens FrmAddNewLanguage with that code table. Modify, or a double click on a row,
 * opens FrmModifyLanguage with the selected row. When a dialog succeeds, its values go into a
 * VOLanguageFile that SaveLanguage passes to AddNewLanguage. The list is then read again whether
 * the save worked or not.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The language files page of the utilities menu ("LanguageFiles"): lists the installed
	/// languages (KT_LANGUAGE rows with a file) and adds one through FrmAddNewLanguage or changes
	/// one through FrmModifyLanguage. MainWindow makes it with the parameterless constructor and
	/// then calls AttachToContentPanel.
	/// </summary>
	public class UILanguageFiles : System.Windows.Forms.Form
	{
		private ListView m_lvwLanguages;
		private Button m_cmdAdd;
		private Button m_cmdModify;
		/// <summary>
		/// Holds each listed code as both key and value, and is rebuilt by every LoadLanguages;
		/// CmdAddClick hands it to FrmAddNewLanguage.
		/// </summary>
		private Hashtable m_arrLanguageCodeList = new Hashtable();

		/// <summary>
		/// Builds no controls, so the fields stay null until AttachToContentPanel has run; the
		/// handlers and LoadLanguages need that call first.
		/// </summary>
		public UILanguageFiles()
		{
			Logger.GetInstance().Log("Enter Function", "UILanguageFiles", "UILanguageFiles");
		}

		/// <summary>
		/// Puts the page into the main window's panels; returns the page's name.
		/// </summary>
		public string AttachToContentPanel(MainWindow inAppWindow, Panel inPanelContent, Panel inPanelContentNavigation, Panel inPanelCountryIdentifier)
		{
			Logger.GetInstance().Log("Enter Function", "AttachToContentPanel", "UILanguageFiles");
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["ULF"]);
			// Clearing removes the previous page's controls from all three panels; this page adds
			// nothing to the country identifier panel.
			inPanelContent.Controls.Clear();
			inPanelContentNavigation.Controls.Clear();
			inPanelCountryIdentifier.Controls.Clear();

			m_lvwLanguages = new ListView();
			m_lvwLanguages.View = View.Details;
			m_lvwLanguages.FullRowSelect = true;
			m_lvwLanguages.MultiSelect = false;
			m_lvwLanguages.Location = new Point(0, 8);
			m_lvwLanguages.Size = new Size(626, 385);
			m_lvwLanguages.Columns.Add(ResourceHandler.GetValue("UtiltityLanguage.Code", Globals.GetInstance().Culture), 80, HorizontalAlignment.Left);
			m_lvwLanguages.Columns.Add(ResourceHandler.GetValue("UtiltityLanguage.LangaugeDesc", Globals.GetInstance().Culture), 160, HorizontalAlignment.Left);
			m_lvwLanguages.Columns.Add(ResourceHandler.GetValue("UtiltityLanguage.FilePath", Globals.GetInstance().Culture), 380, HorizontalAlignment.Left);
			m_lvwLanguages.DoubleClick += new EventHandler(CmdModifyClick);
			inPanelContent.Controls.Add(m_lvwLanguages);

			m_cmdAdd = new Button();
			m_cmdAdd.Location = new Point(16, 7);
			m_cmdAdd.Size = new Size(68, 40);
			m_cmdAdd.Text = ResourceHandler.GetValue("SiteList.Add", Globals.GetInstance().Culture);
			m_cmdAdd.Click += new EventHandler(CmdAddClick);
			m_cmdModify = new Button();
			m_cmdModify.Location = new Point(88, 7);
			m_cmdModify.Size = new Size(68, 40);
			m_cmdModify.Text = ResourceHandler.GetValue("SiteList.Modify", Globals.GetInstance().Culture);
			m_cmdModify.Click += new EventHandler(CmdModifyClick);
			inPanelContentNavigation.Controls.Add(m_cmdAdd);
			inPanelContentNavigation.Controls.Add(m_cmdModify);

			// The result code is not checked: after a failed load the list stays empty, the error
			// message has already been shown, and the page name is still returned.
			LoadLanguages();
			return "UILanguageFiles";
		}

		/// <summary>
		/// Lists the installed languages; returns the data layer's code.
		/// </summary>
		private int LoadLanguages()
		{
			m_lvwLanguages.Items.Clear();
			// Both are cleared together, so the list and the code table hold only the rows read
			// this time.
			m_arrLanguageCodeList.Clear();
			SqlDataReader drLanguages = null;
			int iResult = new DBUtilities().GetLanguages(ref drLanguages);
			// A nonzero code returns before the reader is used, with the list left empty.
			if (iResult != 0)
			{
				Logger.GetInstance().Log("Error : " + iResult, "LoadLanguages", "UILanguageFiles");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LoadFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return iResult;
			}
			try
			{
				while (drLanguages.Read())
				{
					// The code is trimmed before it becomes both the item text and the table key,
					// so padding from the column reaches neither.
					string strCode = Convert.ToString(drLanguages["KF_LANG_CODE"]).Trim();
					ListViewItem item = new ListViewItem(strCode);
					item.SubItems.Add(Convert.ToString(drLanguages["KF_LANG_DESC"]));
					item.SubItems.Add(Convert.ToString(drLanguages["KF_FILE_PATH"]));
					// Tag keeps the file version; CmdModifyClick saves it back as Version, since
					// the modify dialog returns none.
					item.Tag = Convert.ToString(drLanguages["KF_FILE_VERSION"]);
					m_lvwLanguages.Items.Add(item);
					// The indexer overwrites a repeated code where Hashtable.Add would throw.
					m_arrLanguageCodeList[strCode] = strCode;
				}
			}
			finally
			{
				// Closes the reader even when a row fails to read; the exception still goes on to
				// the caller.
				drLanguages.Close();
			}
			return 0;
		}

		private void SaveLanguage(VOLanguageFile voLanguage)
		{
			int iResult = new DBUtilities().AddNewLanguage(voLanguage);
			if (iResult != 0)
			{
				Logger.GetInstance().Log("Error : " + iResult, "SaveLanguage", "UILanguageFiles");
				MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Reloads after success and after failure alike, so the list shows what is stored.
			LoadLanguages();
		}

		private void CmdAddClick(object sender, EventArgs e)
		{
			Logger.GetInstance().Log("Add button clicked", "CmdAddClick", "UILanguageFiles");
			FrmAddNewLanguage frmAdd = new FrmAddNewLanguage();
			// Short-circuits: the code list is not passed when the form has no more languages to
			// offer, and a nonzero result from SetLanguageCodeList also ends without showing the
			// dialog.
			if (frmAdd.NoMoreLanguagesToBeAdded || frmAdd.SetLanguageCodeList(m_arrLanguageCodeList) != 0)
				return;
			frmAdd.ShowDialog();
			// Closing the dialog without success saves nothing.
			if (!frmAdd.m_bSuccess)
				return;
			VOLanguageFile voLanguage = new VOLanguageFile();
			voLanguage.LanguageCode = frmAdd.m_strLanguageCode;
			voLanguage.LanguageDescription = frmAdd.m_strLanguageDescription;
			voLanguage.LanguageFilePath = frmAdd.m_strLanguageFilePath;
			voLanguage.Version = frmAdd.m_strFileVersion;
			voLanguage.FileCode = frmAdd.m_strFileCode;
			voLanguage.dtDate = frmAdd.m_dtDateDT;
			SaveLanguage(voLanguage);
		}

		private void CmdModifyClick(object sender, EventArgs e)
		{
			Logger.GetInstance().Log("Modify button clicked", "CmdModifyClick", "UILanguageFiles");
			// With no row selected, Modify does nothing.
			if (m_lvwLanguages.SelectedItems.Count == 0)
				return;
			ListViewItem item = m_lvwLanguages.SelectedItems[0];
			FrmModifyLanguage frmModify = new FrmModifyLanguage();
			// The code, description and path come from the row's three columns, in that order.
			if (frmModify.SetParameter(item.Text, item.SubItems[1].Text, item.SubItems[2].Text) != 0)
				return;
			frmModify.ShowDialog();
			if (!frmModify.m_bSuccess)
				return;
			DataSet dsDate = null;
			// If the stored stamp can't be read, the method returns without saving and the
			// dialog's edits are lost.
			if (new BOUtilities().GetLanguagesDate(ref dsDate, item.Text) != 0)
				return;
			VOLanguageFile voLanguage = new VOLanguageFile();
			voLanguage.LanguageCode = frmModify.m_strLanguageCode;
			voLanguage.LanguageDescription = frmModify.m_strLanguageDesc;
			voLanguage.LanguageFilePath = frmModify.m_strLanguageFilePath;
			voLanguage.Version = Convert.ToString(item.Tag);
			// The stamp that AddNewLanguage compares, to find a change made meanwhile, read through
			// its text (to the second) as AddNewLanguage reads it.
			voLanguage.dtDate = Convert.ToDateTime(dsDate.Tables["KT_LANGUAGE"].Rows[0]["KF_UPDATE_DATE"].ToString());
			SaveLanguage(voLanguage);
		}
	}
}
