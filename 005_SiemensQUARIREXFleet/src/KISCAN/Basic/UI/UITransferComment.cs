/*
 * Shows a small fixed dialog where the user edits a transfer comment, starting from the text
 * passed to the constructor, and publishes the result through the shared Globals instance's
 * TransferComment. The constructor applies the form settings via InitializeComponent first, then
 * builds the text box and two buttons by hand. Load copies the starting text into the box. Every
 * close, whether by OK, Cancel or the window frame, runs Form_Closing, which writes the trimmed
 * box text to the global. Cancel works by putting the starting text back into the box before
 * closing, so the global ends up holding that text, trimmed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using CrystalDecisions.CrystalReports.Engine;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
public class UITransferComment : Form
	{
        private System.Windows.Forms.TextBox m_txtComment;
        private System.Windows.Forms.Button m_cmdOk;
        private System.Windows.Forms.Button m_cmdCancel;
        /// <summary>
        /// The starting comment is kept so that Load can show it and Cancel can put it back.
        /// </summary>
        private string strTransferComment = null;
        private MainWindow m_AppWindow = null;
        private System.ComponentModel.Container components = null;
        public UITransferComment(string instrTransferComment)
        {
            strTransferComment=instrTransferComment;
            InitializeComponent();

            m_txtComment=new TextBox();
            m_cmdOk = new Button();
            m_cmdCancel = new Button();
            // A MainWindow instance is created here only to read the icon folder used for the
            // button images.
            m_AppWindow=new MainWindow();

            this.SuspendLayout();
            m_txtComment.Location=new Point(24,16);
            m_txtComment.Multiline=true;
            m_txtComment.Name="textBox1";
            m_txtComment.Size=new Size(232,112);
            m_txtComment.TabIndex=0;
            m_txtComment.Text="";
            m_txtComment.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,(byte)0);
            // Limits what the user can type to 128 characters.
            m_txtComment.MaxLength=128;

            m_cmdOk.Location=new Point(20,144);
            m_cmdOk.Size=new Size(68,40);
            m_cmdOk.Name="button1";
            m_cmdOk.TabIndex=1;
            m_cmdOk.Image=new System.Drawing.Bitmap(m_AppWindow.Globals.IconLocation+"ok.ico");
            m_cmdOk.ImageAlign = ContentAlignment.TopCenter;
            m_cmdOk.Text=ResourceHandler.GetValue("TransferComment.OK",Globals.GetInstance().Culture);
            m_cmdOk.TextAlign = ContentAlignment.BottomCenter;
            m_cmdOk.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,(byte)0); 
            m_cmdOk.Click+=new EventHandler(m_cmdOk_Click);

            m_cmdCancel.Location=new Point(180,144);
            m_cmdCancel.Size=new Size(68,40);
            m_cmdCancel.Name="m_cmdCancel";
            m_cmdCancel.TabIndex=1;
            m_cmdCancel.Image=new System.Drawing.Bitmap(m_AppWindow.Globals.IconLocation+"cancel.ico");
            m_cmdCancel.ImageAlign = ContentAlignment.TopCenter;
            m_cmdCancel.Text=ResourceHandler.GetValue("Login.Cancel",Globals.GetInstance().Culture);
            m_cmdCancel.TextAlign = ContentAlignment.BottomCenter;
            m_cmdCancel.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,(byte)0); 
            m_cmdCancel.Click+=new EventHandler(m_cmdCancel_Click);

            this.Controls.Add(this.m_cmdOk);
            this.Controls.Add(this.m_txtComment);
            this.Controls.Add(this.m_cmdCancel);
        }

        /// <summary>
        /// On click of the OK button this function stores the comment entered.
        /// </summary>
        private void m_cmdOk_Click(object sender, EventArgs e)
        {
            // to Save the comment entered.
            if (m_txtComment.Text.Trim() != String.Empty)
            {
                Globals.GetInstance().TransferComment= m_txtComment.Text.Trim();
            }
            else
            {
                // Text made only of whitespace is stored as an empty string.
                Globals.GetInstance().TransferComment= String.Empty;
            }
            // Close below also raises Form_Closing, which writes the same trimmed value to the
            // global a second time.
            this.DialogResult=DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// On clicking of the cancel button the Transfer comment is set with the initial value.
        /// </summary>
        private void m_cmdCancel_Click(object sender, EventArgs e)
        {
	        // Restoring the starting text matters because Form_Closing saves whatever the box
	        // holds. Without this line, the edited text would be kept even though the user
	        // cancelled.
	        m_txtComment.Text=strTransferComment;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing) 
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

        /// <summary>
        /// This runs before the controls exist, so it only sets form-level properties and wires up
        /// Load and Closing. The constructor lays out the controls afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(274, 190);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox=false;
            this.MinimizeBox=false;
            this.CenterToScreen();
            Icon m_AppIcon = new Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
            this.Icon = m_AppIcon ;
            this.Text = ResourceHandler.GetValue("TransferDownload.Comments",Globals.GetInstance().Culture);
            this.Name = "UITransferComment";
            this.Load += new System.EventHandler(this.UITransferComment_Load);
            this.ResumeLayout(false);
            this.Closing+=new System.ComponentModel.CancelEventHandler(Form_Closing);
        }

        /// <summary>
        /// Stores the entered comment when the form closes.
        /// </summary>
        private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // to Save the comment entered.
            if (m_txtComment.Text.Trim() != String.Empty)
            {
                Globals.GetInstance().TransferComment= m_txtComment.Text.Trim();
            }
            else
            {
                // For example, "  abc " is stored as "abc", and "   " is stored as an empty
                // string.
                Globals.GetInstance().TransferComment= String.Empty;
            }
        }

        /// <summary>
        /// This runs when the form is first shown, after the constructor has created the text box,
        /// so the box can be filled here.
        /// </summary>
        private void UITransferComment_Load(object sender, System.EventArgs e)
        {            
            if(strTransferComment!=null || strTransferComment!=String.Empty)
            {
                m_txtComment.Text=strTransferComment;
                this.Focus();
            }
            else
            {
                m_txtComment.Text=String.Empty;
                this.Focus();
            }
        }
    }
}
