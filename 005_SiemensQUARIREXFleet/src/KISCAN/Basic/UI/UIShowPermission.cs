/*
 * Shows a caller-supplied message beside an error icon, with a checkbox holding a stored
 * permission flag and an OK button. The constructor lays the controls out at runtime around the
 * message height and loads the flag with BOUtilities.GetPermission. Clicking OK writes the
 * checkbox state back with SavePermission, reports any error code as a localized message, then
 * closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Security.Principal;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public class UIShowPermission : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button m_cmdOk;
        private System.Windows.Forms.CheckBox m_chkPermission;
        private System.Windows.Forms.Label m_lblPermission;
        private System.Windows.Forms.PictureBox pictureBoxError;

		private System.ComponentModel.IContainer components = null;

        public UIShowPermission(string strErrMsg)
        {
            
            InitializeComponent();
            BOUtilities boUtil = new BOUtilities();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture);

            m_lblPermission.Text = strErrMsg;
            // The label auto-sizes to the message, so its Bottom gives the message height and the
            // checkbox sits 10 px below it.
            m_chkPermission.Top = m_lblPermission.Bottom + 10;
            m_chkPermission.Text = ResourceHandler.GetValue("Setting.PermissionsMessage", Globals.GetInstance().Culture);

            // The button is 75 px wide, so subtracting 35 roughly centers it; a 300 px wide form
            // puts its left edge at 115.
            m_cmdOk.Location = new Point((this.Width / 2)-35, m_chkPermission.Bottom + 10);
            m_cmdOk.Text = ResourceHandler.GetValue("Permission.OK", Globals.GetInstance().Culture);
            
            // The client height ends 15 px below the OK button.
            this.ClientSize = new Size(0, m_cmdOk.Bottom + 15);
            this.pictureBoxError.Image = new Bitmap(Globals.GetInstance().IconLocation + "PermError.png");
            int isPermission = boUtil.GetPermission();

            // A result of 1 ticks the box and 0 clears it; any other value is an error code shown
            // as a localized message.
            if(isPermission == 1)
                m_chkPermission.Checked = true;
            else if (isPermission == 0)
                m_chkPermission.Checked = false;
            else
                MessageBox.Show(ErrorHandler.GetErrorMessage(isPermission, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",
                Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIShowPermission));
            this.m_cmdOk = new System.Windows.Forms.Button();
            this.m_lblPermission = new System.Windows.Forms.Label();
            this.m_chkPermission = new System.Windows.Forms.CheckBox();
            this.pictureBoxError = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxError)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cmdOk
            // 
            this.m_cmdOk.Location = new System.Drawing.Point(144, 231);
            this.m_cmdOk.Name = "m_cmdOk";
            this.m_cmdOk.Size = new System.Drawing.Size(75, 23);
            this.m_cmdOk.TabIndex = 0;
            this.m_cmdOk.UseVisualStyleBackColor = true;
            this.m_cmdOk.Click += new System.EventHandler(this.m_cmdOk_Click);
            // 
            // m_lblPermission
            // 
            this.m_lblPermission.AllowDrop = true;
            this.m_lblPermission.AutoSize = true;
            this.m_lblPermission.Location = new System.Drawing.Point(56, 15);
            this.m_lblPermission.Name = "m_lblPermission";
            this.m_lblPermission.Size = new System.Drawing.Size(0, 13);
            this.m_lblPermission.TabIndex = 2;
            // 
            // m_chkPermission
            // 
            this.m_chkPermission.Location = new System.Drawing.Point(60, 201);
            this.m_chkPermission.Name = "m_chkPermission";
            this.m_chkPermission.Size = new System.Drawing.Size(232, 24);
            this.m_chkPermission.TabIndex = 1;
            this.m_chkPermission.UseVisualStyleBackColor = true;
            // 
            // pictureBoxError
            // 
            this.pictureBoxError.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxError.Name = "pictureBoxError";
            this.pictureBoxError.Size = new System.Drawing.Size(38, 40);
            this.pictureBoxError.TabIndex = 3;
            this.pictureBoxError.TabStop = false;
            // 
            // UIShowPermission
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.pictureBoxError);
            this.Controls.Add(this.m_lblPermission);
            this.Controls.Add(this.m_chkPermission);
            this.Controls.Add(this.m_cmdOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIShowPermission";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        #region Event Handlers

        private void m_cmdOk_Click(object sender, System.EventArgs e)
        {
            BOUtilities boUtil = new BOUtilities();
            int iPermission;

            if (m_chkPermission.Checked)
                iPermission = 1;
            else
                iPermission = 0;

            // A nonzero result is an error code.
            int Result = boUtil.SavePermission(iPermission);

            if (Result != 0)
            {
                MessageBox.Show(ErrorHandler.GetErrorMessage(Result, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The dialog closes whether or not the save succeeded.
            this.Close();
        }
        #endregion

	}
}
