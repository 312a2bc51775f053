using System;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Lets the user pick a folder. DirectoryPath holds the chosen folder (and starts the
	/// next browse there); it is kept when the user cancels.
	/// </summary>
	public class FolderBrowser
	{
		private string m_strDirectoryPath = "";

		public FolderBrowser()
		{
		}

		/// <summary>
		/// The chosen folder.
		/// </summary>
		public string DirectoryPath
		{
			get { return m_strDirectoryPath; }
			set { m_strDirectoryPath = value; }
		}

		/// <summary>
		/// Shows the folder dialog; OK stores the folder in DirectoryPath.
		/// </summary>
		public DialogResult ShowDialog()
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (m_strDirectoryPath != null && m_strDirectoryPath.Trim().Length > 0)
				{
					dialog.SelectedPath = m_strDirectoryPath;
				}
				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					m_strDirectoryPath = dialog.SelectedPath;
				}
				return result;
			}
		}
	}
}
