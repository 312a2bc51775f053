/*
 * Shows one XML file read in full at construction in a read-only text box that scrolls both ways
 * and does not wrap, titled with the application name and the downloaded file's name.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Modal viewer for a downloaded card or vehicle-unit file: it shows the XML that the caller
	/// wrote under TISOffice_HOME\XML for the file named in the title.
	/// </summary>
	public class UIDownloadFileViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_txtContent;
		private System.Windows.Forms.Button m_cmdOk;
		private string m_strXmlFile;
		private string m_strFileName;

		/// <summary>
		/// inXmlFile is the XML written for the download; inFileName is the downloaded file's name.
		/// </summary>
		public UIDownloadFileViewer(string inXmlFile, string inFileName)
		{
			Logger.GetInstance().Log("Enter Function", "UIDownloadFileViewer", "UIDownloadFileViewer.cs");
			m_strXmlFile = inXmlFile;
			m_strFileName = inFileName;
			// Runs after both fields are set, because InitializeComponent builds the title from
			// m_strFileName.
			InitializeComponent();
			try
			{
				m_txtContent.Text = File.ReadAllText(m_strXmlFile);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "UIDownloadFileViewer", "UIDownloadFileViewer.cs");
				// If the read fails, the form still opens and shows the common error text instead
				// of the file.
				m_txtContent.Text = ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture);
			}
		}

		private void InitializeComponent()
		{
			this.m_txtContent = new System.Windows.Forms.TextBox();
			this.m_cmdOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_txtContent
			// 
			this.m_txtContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_txtContent.Location = new System.Drawing.Point(8, 8);
			this.m_txtContent.Multiline = true;
			this.m_txtContent.Name = "m_txtContent";
			this.m_txtContent.ReadOnly = true;
			this.m_txtContent.ScrollBars = ScrollBars.Both;
			this.m_txtContent.WordWrap = false;
			this.m_txtContent.Size = new System.Drawing.Size(776, 512);
			this.m_txtContent.TabIndex = 0;
			// 
			// m_cmdOk
			// 
			this.m_cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_cmdOk.DialogResult = DialogResult.OK;
			this.m_cmdOk.Location = new System.Drawing.Point(709, 528);
			this.m_cmdOk.Name = "m_cmdOk";
			this.m_cmdOk.Size = new System.Drawing.Size(75, 23);
			this.m_cmdOk.TabIndex = 1;
			this.m_cmdOk.Text = ResourceHandler.GetValue("Permission.OK", Globals.GetInstance().Culture);
			// 
			// UIDownloadFileViewer
			// 
			this.AcceptButton = this.m_cmdOk;
			this.ClientSize = new System.Drawing.Size(792, 559);
			this.Controls.Add(this.m_txtContent);
			this.Controls.Add(this.m_cmdOk);
			this.Name = "UIDownloadFileViewer";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) + " - " + m_strFileName;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
