/*
 * Lets the user pick a folder and passes its trimmed path to BOUtilities.AddDriverLetterText, then
 * reports the result in localized message boxes. The constructor builds every control in code.
 * Label and button captions come from ResourceHandler for the current culture, fonts and colours
 * from the Globals "Content" and "ContentNavBar" entries, and images from Globals.IconLocation.
 * The browse button runs the folder dialog and copies a non-blank chosen path into the read-only
 * text box. OK checks that box is non-blank, calls the business layer and acts on its return code.
 * Both click handlers log exceptions rather than rethrowing them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI 
{
	/// <summary>
	/// Summary description for UILangDriverLetter.
	/// </summary>
	public class UILangDriverLetter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFolderPath;
		private System.Windows.Forms.TextBox txtFolderPath;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdFolderBrowser;
		/// <summary>
		/// Folder picker kept between clicks so it is reused; the browse handler recreates it if it
		/// is null.
		/// </summary>
		private FolderBrowser m_FolderBrowser = null;
		/// <summary>
		/// True only while the picker's ShowDialog call is running, so a second click during that
		/// time does not open it again.
		/// </summary>
		private bool m_bFolderBrowserOpen = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent runs first and only sets the window icon; the layout is built
		/// afterwards between SuspendLayout and ResumeLayout, so no layout pass runs while controls
		/// are half configured.
		/// </summary>
		public UILangDriverLetter()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			System.Resources.ResourceManager objResourceManager;
			objResourceManager = new System.Resources.ResourceManager(typeof(UILangDriverLetter));
			
			this.lblFolderPath = new System.Windows.Forms.Label();
			this.txtFolderPath = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			m_FolderBrowser = new FolderBrowser();
			this.cmdFolderBrowser = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFolderPath
			// 
            this.lblFolderPath.Location = new System.Drawing.Point(16, 24);
            this.lblFolderPath.Size = new System.Drawing.Size(120, 48);
            this.lblFolderPath.Name = "lblFolderPath";
			this.lblFolderPath.TabIndex = 0;
			this.lblFolderPath.Text = ResourceHandler.GetValue("UtilityExport.FolderPath",Globals.GetInstance().Culture);
			this.lblFolderPath.Font = new Font(Convert.ToString(Globals.GetInstance().FontName ["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize ["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFolderPath.ForeColor = (Color)Globals.GetInstance().FontColour ["Content"];
			// 
			// txtFolderPath
			// 
			this.txtFolderPath.Location = new System.Drawing.Point(160, 24);
			this.txtFolderPath.Name = "txtFolderPath";
			this.txtFolderPath.Size = new System.Drawing.Size(184, 20);
			this.txtFolderPath.TabIndex = 1;
			this.txtFolderPath.Text = "";
			// Read-only, so the path can only come from the folder picker and never from typing.
			this.txtFolderPath.ReadOnly = true;
			this.txtFolderPath.Font = new Font(Convert.ToString(Globals.GetInstance().FontName ["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize ["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtFolderPath.ForeColor = (Color)Globals.GetInstance().FontColour ["Content"];
			// 
			// cmdOK
			// 
			this.cmdOK.Image=new Bitmap(Globals.GetInstance().IconLocation+"OK.ICO");
			// Image aligned to the top and text to the bottom stacks the icon above the caption
			// inside the 86x40 button.
			this.cmdOK.ImageAlign = ContentAlignment.TopCenter;
			this.cmdOK.Location = new System.Drawing.Point(112, 72);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(86, 40);
			this.cmdOK.TabIndex = 3;
			this.cmdOK.Text = ResourceHandler.GetValue("Setting.Ok",Globals.GetInstance().Culture);
			this.cmdOK.TextAlign = ContentAlignment.BottomCenter;
			this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
			this.cmdOK.Font = new Font(Convert.ToString(Globals.GetInstance().FontName ["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize ["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// 
			// cmdCancel
			// 
			this.cmdCancel.Image=new Bitmap(Globals.GetInstance().IconLocation+"cancel.ico");
			this.cmdCancel.ImageAlign = ContentAlignment.TopCenter;
			this.cmdCancel.Location = new System.Drawing.Point(264, 72);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(86, 40);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel",Globals.GetInstance().Culture);
			this.cmdCancel.TextAlign = ContentAlignment.BottomCenter;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			this.cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName ["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize ["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// 
			// cmdFolderBrowser
			// 
			this.cmdFolderBrowser.Location = new System.Drawing.Point(360, 24);
			this.cmdFolderBrowser.Name = "cmdFolderBrowser";
			this.cmdFolderBrowser.Size = new System.Drawing.Size(32, 23);
			this.cmdFolderBrowser.TabIndex = 5;
			this.cmdFolderBrowser.Click += new System.EventHandler(this.cmdFolderBrowser_Click);
			this.cmdFolderBrowser.Image=new Bitmap(Globals.GetInstance().IconLocation+"FOLDER.ICO");
			// 
			// UILangDriverLetter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// 432x126 fits the browse button, which ends at x=392, and the OK and Cancel row,
			// which spans y=72 to 112.
			this.ClientSize = new System.Drawing.Size(432, 126);
			this.Controls.Add(this.cmdFolderBrowser);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.txtFolderPath);
			this.Controls.Add(this.lblFolderPath);
			// Fixed border and no maximize box keep the hand-placed controls at their coordinates.
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "UILangDriverLetter";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ResourceHandler.GetValue("UtiltityLanguage.DriverLetter",Globals.GetInstance().Culture);
			this.m_FolderBrowser = new FolderBrowser();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			// Only when disposing is true are managed components released; the base form handles
			// the rest.
			if( disposing ) 
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Drawing.Icon TISOfficeIcon=new Icon(Globals.GetInstance().IconLocation+"TISOffice.ico");
			Icon=TISOfficeIcon;
		}
		#endregion

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cmdFolderBrowser_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (m_FolderBrowser == null) 
				{
					m_FolderBrowser = new FolderBrowser();
				}
				
				// The flag is set before the modal call and cleared after it returns.
				if(!m_bFolderBrowserOpen)
				{										
					m_bFolderBrowserOpen = true;
					m_FolderBrowser.ShowDialog();
					m_bFolderBrowserOpen = false;
				}

				// A null or whitespace-only path leaves the box unchanged, so an earlier selection
				// is kept.
				if(m_FolderBrowser.DirectoryPath!= null && m_FolderBrowser.DirectoryPath.Trim().Length > 0) 
				{
					txtFolderPath.Text = m_FolderBrowser.DirectoryPath;					
				}				
			} 
			catch(Exception ex) 
			{
				// Only the exception message is logged with the handler and file names; the user
				// sees nothing.
				Logger.GetInstance().Log(ex.Message,"cmdFolderBrowser_Click","UILangDriverLetter.cs");
			}
		}

		private void CmdOKClick(object sender, System.EventArgs e)
		{
			try
			{
				
				string strSelectedItem = txtFolderPath.Text;
				
				// A blank box means no folder was picked. Focus returns to the box, the user is
				// told to select a folder, and the business layer is not called.
				if(txtFolderPath.Text.Trim() == "")
				{
					txtFolderPath.Focus();
					Logger.GetInstance().Log("Error : Selected Folder does not have the DriverLetter file","CmdOKClick","UILangDriverLetter.cs");
					MessageBox.Show(ResourceHandler.GetValue("TransferDownload.PleaseSelectRightFolder",
							Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",
							Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}

				BOUtilities objBOUtilities = new BOUtilities();
				// The trimmed path is sent, and the integer result picks one of the three branches
				// below.
				int nRes = objBOUtilities.AddDriverLetterText(txtFolderPath.Text.Trim());
				
				// Zero means success: confirm and close the dialog.
				if(nRes == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.DriverLetterSuccess",
						Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",
						Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				
					Close();
				}
				else if(nRes == -2)
				{
					// -2 shows the "language folder empty" error and keeps the dialog open with
					// focus on the path, so another folder can be chosen.
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguagefolderEmpty",
						Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",
						Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtFolderPath.Focus();
				}
				else
				{
					// Any other value, for example 1 or -1, shows the failure message and closes
					// the dialog.
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.DriverLetterFailure",
						Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",
						Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Close();
				}
			}
			catch(Exception ex)
			{
				// Exceptions from validation, the business call or the message boxes are only
				// logged, and the dialog stays open.
				Logger.GetInstance().Log("Error: " + ex.Message,"cmdOKClick","UILangDriverLetter");
			}
		}
	}
}
