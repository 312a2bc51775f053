/*
 * Lists the import audit messages of one download in a fixed dialog and lets the user resolve
 * conflicts from it. LoadConflicts reads the rows through DBImportWizard and keeps each row in its
 * list item. A double click on a conflict row opens the resolution form that the row names,
 * passing the download's data kept by the constructor. After that form closes, the list is read
 * again. Close and Esc end the dialog with Cancel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The import messages (KT_IMPORT_AUDITLOG) of one downloaded file. A conflict opens the
	/// resolution form its row names (UIAddDriver, UIAddVehicle, UIChartConflict) on a double
	/// click; the list is then read again. Close ends the dialog with Cancel, on which the import
	/// wizard reloads its list.
	/// </summary>
	public class UIConflictList : Form
	{
		private ListView m_lvwConflicts;
		private Button m_cmdClose;
		private int m_iDownloadID;
		private string m_strFileName;
		private string m_strFileType;
		private int m_iSiteCode;
		private DataSet m_dsConflicts;

		public UIConflictList(int inDownloadID, string inFileName, string inFileType, int inSiteCode, DateTime inUpdateDate)
		{
			Logger.GetInstance().Log("Opening the conflict list of download " + inDownloadID, "UIConflictList", "UIConflictList");
			m_iDownloadID = inDownloadID;
			m_strFileName = inFileName;
			m_strFileType = inFileType;
			m_iSiteCode = inSiteCode;

			m_lvwConflicts = new ListView();
			m_lvwConflicts.View = View.Details;
			m_lvwConflicts.FullRowSelect = true;
			m_lvwConflicts.MultiSelect = false;
			m_lvwConflicts.Location = new Point(8, 8);
			m_lvwConflicts.Size = new Size(576, 300);
			m_lvwConflicts.Columns.Add(ResourceHandler.GetValue("ConflictList.Source", Globals.GetInstance().Culture), 80, HorizontalAlignment.Left);
			m_lvwConflicts.Columns.Add(ResourceHandler.GetValue("ConflictList.Code", Globals.GetInstance().Culture), 60, HorizontalAlignment.Left);
			m_lvwConflicts.Columns.Add(ResourceHandler.GetValue("ConflictList.Description", Globals.GetInstance().Culture), 330, HorizontalAlignment.Left);
			m_lvwConflicts.Columns.Add(ResourceHandler.GetValue("ConflictList.Status", Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
			m_lvwConflicts.DoubleClick += new EventHandler(m_lvwConflicts_DoubleClick);

			m_cmdClose = new Button();
			m_cmdClose.Location = new Point(496, 316);
			m_cmdClose.Size = new Size(88, 24);
			m_cmdClose.Text = ResourceHandler.GetValue("ConflictList.Close", Globals.GetInstance().Culture);
			// With this result and CancelButton set to the same button, both Close and Esc end
			// ShowDialog with Cancel.
			m_cmdClose.DialogResult = DialogResult.Cancel;

			ClientSize = new Size(592, 348);
			Controls.Add(m_lvwConflicts);
			Controls.Add(m_cmdClose);
			CancelButton = m_cmdClose;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = ResourceHandler.GetValue("ConflictList.Title", Globals.GetInstance().Culture) + " " + m_strFileName;
			LoadConflicts();
		}

		/// <summary>
		/// Reads the messages of the download and lists them; returns the data layer's code.
		/// </summary>
		private int LoadConflicts()
		{
			// The list is cleared and a new DataSet taken on every call, so reloading after a
			// resolution does not duplicate rows.
			m_lvwConflicts.Items.Clear();
			m_dsConflicts = new DataSet();
			// On a non-zero code the list stays empty and the error text for that code is shown.
			// The constructor ignores the returned code.
			int iResult = new DBImportWizard().GetConflictDetails(m_iDownloadID, ref m_dsConflicts);
			if (iResult != 0)
			{
				Logger.GetInstance().Log("Error :" + iResult, "LoadConflicts", "UIConflictList");
				MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return iResult;
			}
			foreach (DataRow row in m_dsConflicts.Tables["KT_IMPORT_AUDITLOG"].Rows)
			{
				ListViewItem item = new ListViewItem(Convert.ToString(row["KF_DATA_SOURCE"]));
				item.SubItems.Add(Convert.ToString(row["KF_MESSAGE_CODE"]));
				item.SubItems.Add(Convert.ToString(row["KF_MESSAGE_DESC"]));
				item.SubItems.Add(Convert.ToString(row["KF_MESSAGE_TYPE"]));
				// The whole DataRow is kept in Tag, because the double click reads columns that
				// are not shown in the list.
				item.Tag = row;
				m_lvwConflicts.Items.Add(item);
			}
			return 0;
		}

		private void m_lvwConflicts_DoubleClick(object sender, EventArgs e)
		{
			if (m_lvwConflicts.SelectedItems.Count == 0)
				return;
			DataRow row = (DataRow)m_lvwConflicts.SelectedItems[0].Tag;
			// Only rows whose type is "CONFLICT" and whose resolution flag is "Y", both compared
			// without regard to case, open a form; every other row does nothing.
			if (Convert.ToString(row["KF_MESSAGE_TYPE"]).ToUpper() != "CONFLICT" || Convert.ToString(row["KF_RESOLUTION_EXIST"]).ToUpper() != "Y")
				return;
			string strStream = Convert.ToString(row["KF_DATA_STREAM"]);
			// The file's update date as the data layer compares it (through its text, to the second).
			DateTime dtUpdate = Convert.ToDateTime(Convert.ToString(row["DownloadUpdateDate"]));
			int iImportID = Convert.ToInt32(row["KF_IMPORT_ID"]);
			Form resolution;
			// The form is chosen by the class name stored in the row. An unknown name returns
			// before any form is opened or the list is reloaded.
			switch (Convert.ToString(row["KF_RESOLUTION_FORM"]))
			{
				case "UIAddDriver":
					// Only the driver form also receives the message code, parsed as an int from
					// the row.
					resolution = new UIAddDriver(strStream, m_iSiteCode, m_strFileType, m_iDownloadID, dtUpdate, iImportID, Convert.ToInt32(row["KF_MESSAGE_CODE"]));
					break;
				case "UIAddVehicle":
					resolution = new UIAddVehicle(strStream, m_iDownloadID, m_iSiteCode, m_strFileType, dtUpdate, iImportID);
					break;
				case "UIChartConflict":
					resolution = new UIChartConflict(strStream, m_iDownloadID, dtUpdate, iImportID, m_strFileType);
					break;
				default:
					return;
			}
			// The resolution form is modal and owned by this dialog, and it is disposed after use.
			// The list is reloaded whatever the form's result was.
			resolution.ShowDialog(this);
			resolution.Dispose();
			LoadConflicts();
		}
	}
}
