/*
 * Builds and runs a modal Windows Forms dialog for editing the TIS connection settings: URL,
 * account, user, password and XML directory. These values live in the shared Globals Settings
 * table. The constructor creates every control by hand. It styles them from the Globals font
 * tables and the culture's resource strings, then copies the current settings into the boxes with
 * FillValues and adds tooltips. Pressing OK validates the input, writes the values back to
 * Settings, clears m_bCancelled and closes the form. The hiding ShowDialog turns that flag into OK
 * or Cancel, so any other way of closing the form counts as Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Dialog for the TIS connection settings.
	/// </summary>
	public class UIContactTISDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdXmlDirectory;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtReEnterPassword;
        private System.Windows.Forms.TextBox txtXmlDirectory;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Label lblReEnterPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.Label lblXmlDirectory;
        private System.Windows.Forms.CheckBox chkXmlFilePerDriver;

		/// <summary>
		/// Keeps a second click from opening the folder browser again while it is already showing.
		/// It is true only for the length of the ShowDialog call in cmdXmlDirectory_Click.
		/// </summary>
		private bool m_bFolderBrowserOpen = false;
		/// <summary>
		/// When true, cmdOk_Click skips the URL, account, user and password checks and requires
		/// only an existing XML directory.
		/// </summary>
		private bool m_bForCreate = false;
		/// <summary>
		/// Starts true, so any close that does not end in a successful OK makes ShowDialog return
		/// Cancel. That covers the Cancel button, Escape and the window's close box. Only
		/// cmdOk_Click sets it to false.
		/// </summary>
		private bool m_bCancelled = true;

       /// <summary>
       /// Created once at the end of the constructor and reused on every click, so the same browser
       /// instance and its DirectoryPath persist for the dialog's lifetime.
       /// </summary>
       Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser m_FolderBrowser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor

        /**
            *  Constructor. 
        */
        public UIContactTISDialog(bool bForCreate)
        {
            //Get the context ID for Help.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["CTW"]);

            // Stored before any controls are built. It is read only when OK is pressed, where it
            // decides which validations run.
            m_bForCreate = bForCreate;
            //
            // Required for Windows Form Designer support
            //
            cmdOK = new System.Windows.Forms.Button();
            cmdCancel = new System.Windows.Forms.Button( );
            cmdXmlDirectory = new System.Windows.Forms.Button();
            txtPassword = new System.Windows.Forms.TextBox();
            txtReEnterPassword = new System.Windows.Forms.TextBox();
            lblReEnterPassword = new System.Windows.Forms.Label();
            lblPassword = new System.Windows.Forms.Label();
            chkXmlFilePerDriver = new System.Windows.Forms.CheckBox();
            txtXmlDirectory = new System.Windows.Forms.TextBox();
            txtAccount = new System.Windows.Forms.TextBox();
            txtUser = new System.Windows.Forms.TextBox();
            txtUrl = new System.Windows.Forms.TextBox();
            lblXmlDirectory = new System.Windows.Forms.Label();
            lblUser = new System.Windows.Forms.Label();
            lblAccount = new System.Windows.Forms.Label();
            lblUrl = new System.Windows.Forms.Label();
            // Paired with the ResumeLayout(false) call after the controls are added, so layout is
            // not recalculated for each property change while the form is assembled.
            this.SuspendLayout();

            // Labels sit in a 168-pixel column at x 48 and their text boxes at x 245. Rows step
            // down by 25 pixels, giving y 20, 45, 70, 95, 120 and 145 for URL through XML
            // directory.
            lblUrl.Location = new System.Drawing.Point(48, 20);
            lblUrl.Name = "lblUrl";
            lblUrl.Size = new System.Drawing.Size(168, 26);
            lblUrl.Text = ResourceHandler.GetValue("ContactTISDialog.URL", Globals.GetInstance().Culture);
            lblUrl.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblUrl.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            txtUrl.Location = new System.Drawing.Point(245, 19);
            txtUrl.Name = "txtUrl";
            txtUrl.Size = new System.Drawing.Size(358, 20);
            txtUrl.TabIndex = 1;
            txtUrl.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtUrl.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            txtUrl.Leave += new EventHandler(txtUrl_Leave);


            lblAccount.Location = new System.Drawing.Point(48, 45);
            lblAccount.Name = "lblAccount";
            lblAccount.Size = new System.Drawing.Size(168, 24);
            lblAccount.Text = ResourceHandler.GetValue("ContactTISDialog.Account", Globals.GetInstance().Culture);
            lblAccount.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblAccount.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            txtAccount.Location = new System.Drawing.Point(245, 44);
            txtAccount.Name = "txtAccount";
            txtAccount.Size = new System.Drawing.Size(261, 20);
            txtAccount.TabIndex = 2;
            txtAccount.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));


            lblUser.Location = new System.Drawing.Point(48, 70);
            lblUser.Name = "lblUser";
            lblUser.Size = new System.Drawing.Size(168, 24);
            lblUser.Text = ResourceHandler.GetValue("ContactTISDialog.User", Globals.GetInstance().Culture);
            lblUser.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblUser.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            txtUser.Location = new System.Drawing.Point(245, 69);
            txtUser.Name = "txtUser";
            txtUser.Size = new System.Drawing.Size(261, 20);
            txtUser.TabIndex = 3;
            txtUser.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));


            lblPassword.Location = new System.Drawing.Point(48, 95);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(168, 24);
            lblPassword.Text = ResourceHandler.GetValue("ContactTISDialog.Password", Globals.GetInstance().Culture);
            lblPassword.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblPassword.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            txtPassword.Location = new System.Drawing.Point(245, 94);
            txtPassword.Name = "txtPassword";
            // Masks the typed characters. MaxLength below limits only what the user types, not
            // text assigned in code, so a longer stored password still appears in full.
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(261, 20);
            txtPassword.TabIndex = 4;
            txtPassword.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtPassword.MaxLength = 50;


            lblReEnterPassword.Location = new System.Drawing.Point(48, 120);
            lblReEnterPassword.Name = "lblReEnterPassword";
            lblReEnterPassword.Size = new System.Drawing.Size(168, 24);
            lblReEnterPassword.Text = ResourceHandler.GetValue("ContactTISDialog.ReEnterPassword", Globals.GetInstance().Culture);
            lblReEnterPassword.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblReEnterPassword.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            txtReEnterPassword.Location = new System.Drawing.Point(245, 119);
            txtReEnterPassword.Name = "txtReEnterPassword";
            txtReEnterPassword.PasswordChar = '*';
            txtReEnterPassword.Size = new System.Drawing.Size(261, 20);
            txtReEnterPassword.TabIndex = 5;
            txtReEnterPassword.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

            txtReEnterPassword.Leave += new EventHandler(txtReEnterPassword_Leave);
            txtReEnterPassword.MaxLength = 50;


            lblXmlDirectory.Location = new System.Drawing.Point(48, 145);
            lblXmlDirectory.Name = "lblXmlDirectory";
            lblXmlDirectory.Size = new System.Drawing.Size(168, 24);
            lblXmlDirectory.Text = ResourceHandler.GetValue("ContactTISDialog.XmlDirectory", Globals.GetInstance().Culture);
            lblXmlDirectory.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblXmlDirectory.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            txtXmlDirectory.Location = new System.Drawing.Point(245, 144);
            txtXmlDirectory.Name = "txtXmlDirectory";
            // Narrower than the other boxes to leave room for the folder button placed at x 478 on
            // the same row.
            txtXmlDirectory.Size = new System.Drawing.Size(221, 20);
            txtXmlDirectory.TabIndex = 6;
            txtXmlDirectory.Text = "";
            txtXmlDirectory.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));


            cmdXmlDirectory.Location = new System.Drawing.Point ( 478, 144 );
            // The icon path is made by plain string concatenation, so IconLocation must already
            // end with a directory separator. The Bitmap constructor throws if the file cannot be
            // loaded, which aborts construction of the dialog.
            cmdXmlDirectory.Image = new Bitmap (Globals.GetInstance().IconLocation + "FOLDER.ICO");
            cmdXmlDirectory.Name = "cmdXmlDirectory";
            cmdXmlDirectory.Size = new System.Drawing.Size(40, 18);
            // A TabIndex of 55 places the folder button after every other tab stop in the form.
            cmdXmlDirectory.TabIndex = 55;
            cmdXmlDirectory.Click += new System.EventHandler(this.cmdXmlDirectory_Click);
            cmdXmlDirectory.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            cmdXmlDirectory.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

            // The checkbox is hidden, and cmdOk_Click does not write its Checked state to
            // Settings.
            chkXmlFilePerDriver.CheckAlign = ContentAlignment.MiddleRight;
            chkXmlFilePerDriver.Image = new Bitmap (Globals.GetInstance().IconLocation + "FOLDER.ICO");
            chkXmlFilePerDriver.Location = new System.Drawing.Point(47, 169);
            chkXmlFilePerDriver.Name = "chkXmlFilePerDriver";
            chkXmlFilePerDriver.Size = new System.Drawing.Size(250, 40);
            chkXmlFilePerDriver.TabIndex = 7;
            chkXmlFilePerDriver.Text = ResourceHandler.GetValue("ContactTISDialog.XmlFilePerDriver", Globals.GetInstance().Culture);
            chkXmlFilePerDriver.Visible = false;
            chkXmlFilePerDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            chkXmlFilePerDriver.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];


            cmdOK.BackColor = System.Drawing.SystemColors.ActiveBorder;
            cmdOK.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            cmdOK.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            cmdOK.Image = new Bitmap (Globals.GetInstance().IconLocation + "OK.ico");
            cmdOK.ImageAlign = ContentAlignment.TopCenter;
            // OK at x 180 and Cancel at x 340, each 110 pixels wide, sit side by side on the row
            // at y 175 beneath the fields.
            cmdOK.Location = new System.Drawing.Point(180, 175);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(110, 30);
            cmdOK.TabIndex = 9;
            cmdOK.Text = ResourceHandler.GetValue("ContactTISDialog.OK", Globals.GetInstance().Culture);
            cmdOK.TextAlign = ContentAlignment.BottomCenter;
            cmdOK.Click += new System.EventHandler(this.cmdOk_Click);


            cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            cmdCancel.Image = new Bitmap (Globals.GetInstance().IconLocation + "Cancel.Ico");
            cmdCancel.ImageAlign = ContentAlignment.TopCenter;
            cmdCancel.Location = new System.Drawing.Point(340, 175);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(110, 30);
            // Cancel has a lower TabIndex than OK, so tabbing from the last field reaches Cancel
            // before OK.
            cmdCancel.TabIndex = 8;
            cmdCancel.Text = ResourceHandler.GetValue("ContactTISDialog.Cancel", Globals.GetInstance().Culture);
            cmdCancel.TextAlign = ContentAlignment.BottomCenter;
            // Replaces the Content font assigned a few lines above with a fixed Arial 9.75 pt, so
            // this button does not follow the configured font.
            cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
           



            this.Text = ResourceHandler.GetValue("ContactTISDialog.Header", Globals.GetInstance().Culture);
            // SetBounds together with identical minimum and maximum sizes pins the form at 680 by
            // 250 pixels, so the user cannot resize it.
            this.AutoScaleBaseSize = new System.Drawing.Size(10, 10);
            this.SetBounds(10, 10, 680, 250);
            this.MaximumSize = new System.Drawing.Size(680, 250);
            this.MinimumSize = new System.Drawing.Size(680, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {cmdXmlDirectory,
                                                                  txtPassword,txtReEnterPassword,lblReEnterPassword,lblPassword,chkXmlFilePerDriver,
                                                                  txtXmlDirectory,txtAccount,txtUser,txtUrl,
                                                                  lblXmlDirectory,lblUser,lblAccount,lblUrl});
            this.Controls.Add(cmdOK);
            this.Controls.Add(cmdCancel); 
            this.Load += new EventHandler(UIContactTISDialog_Load);
		    this.HelpRequested += new HelpEventHandler(UIContactTISDialog_HelpRequested);

            this.ResumeLayout( false );		
		    
            // Enter triggers cmdOk_Click and its validation. Escape triggers cmdCancel_Click.
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;

            // Loaded the same way as the button images, so a missing icon file also throws here.
            Icon icn = new Icon (Globals.GetInstance().IconLocation + "TISOffice.ico");
            this.Icon = icn;

            // Runs only after all controls exist and are styled. FillValues needs the text boxes,
            // and SetToolTips needs the OK and Cancel buttons.
            FillValues();
            SetToolTips();
            m_FolderBrowser = new Common.FolderBrowser();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: managed components are released only when called from
            // Dispose() rather than from the finalizer, and the base class always runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Declared with new, so it hides Form.ShowDialog(IWin32Window) rather than overriding it.
        /// Only calls made through a UIContactTISDialog reference reach it. The base result is
        /// ignored and the return value depends solely on m_bCancelled. The parameterless
        /// ShowDialog() or a call through a Form reference returns the base result instead.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {   
           DialogResult result = base.ShowDialog(owner);

           if (m_bCancelled) return DialogResult.Cancel;

           return DialogResult.OK;
        }




        /// <summary>
        /// Copies the stored values into the boxes, and Convert.ToString turns a null setting into
        /// an empty string. Both password boxes get the same stored password, so an untouched
        /// password passes the match check on OK. It can be called again to discard edits.
        /// </summary>
        public void FillValues()
        {       
           txtUrl.Text = Convert.ToString(Globals.GetInstance().Settings["URL"]);
           txtAccount.Text = Convert.ToString(Globals.GetInstance().Settings["Account"]);
           txtUser.Text = Convert.ToString(Globals.GetInstance().Settings["User"]);
           txtPassword.Text = Convert.ToString(Globals.GetInstance().Settings["Password"]);
           txtReEnterPassword.Text = Convert.ToString(Globals.GetInstance().Settings["Password"]);
           txtXmlDirectory.Text = Convert.ToString(Globals.GetInstance().Settings["XmlDirectory"]);
        }


        /**
            * This method is for displaying the help topic of this window in the Help File
            * 
        */
        private void UIContactTISDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {   
           // Uses the HelpContextId that the constructor placed in Globals, so F1 opens the topic
           // looked up under "CTW".
           CommonFunctions.ShowHelp(this.Handle,Globals.GetInstance().HelpContextId,Globals.GetInstance().Culture );
        }


        /// <summary>
        /// Each failed check shows a localized error, focuses the offending box and returns. The
        /// dialog stays open with m_bCancelled still true, so the user can correct the value and
        /// press OK again.
        /// </summary>
        private void cmdOk_Click(object sender, System.EventArgs e)
        {
            if ( !m_bForCreate)
            {
                // Emptiness checks use Trim, so a value of only spaces is rejected. The values
                // saved afterwards, however, are the untrimmed texts.
                if (txtUrl.Text.Trim().Length < 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyURL", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtUrl.Focus();
                    return;
                }

                Regex rx = new Regex("^(http|https)://?");

                MatchCollection mc = rx.Matches(txtUrl.Text);

                // Zero matches means the text does not begin with the required scheme prefix.
                if (mc.Count <= 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.InvalidURL", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtUrl.Focus();
                    return;
                }

                
                if (txtAccount.Text.Trim().Length < 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyAccount", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtAccount.Focus();
                    return;
                }

                if (txtUser.Text.Trim().Length < 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyUser", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtUser.Focus();
                    return;
                }

                if (txtPassword.Text.Trim().Length < 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyPassword", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtPassword.Focus();
                    return;
                }

                if (txtReEnterPassword.Text.Trim().Length < 1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyReEnterPassword", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtReEnterPassword.Focus();
                    return;
                }

                string password = txtPassword.Text;
                string reEnterPassword = txtReEnterPassword.Text;
                // String.Equals is an ordinal, case-sensitive comparison. On a mismatch only the
                // re-entry box is cleared, and focus returns to the first password box so both can
                // be retyped.
                if (!password.Equals(reEnterPassword))
                {
                    MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.PasswordsNotMatching", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtReEnterPassword.Text = "";
                    txtPassword.Focus();
                    return;
                }

            }

            // This check runs in both modes, so even in create mode OK needs a directory.
            if (txtXmlDirectory.Text.Trim().Length < 1)
            {
                MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.EmptyXmlDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtXmlDirectory.Focus();
                return ;
            }
            // The path is trimmed before checking. A relative path resolves against the process's
            // current directory. Exists is false both for a missing folder and for one that cannot
            // be accessed.
            DirectoryInfo dt = new DirectoryInfo(txtXmlDirectory.Text.Trim());
            if ( dt == null || !dt.Exists)
            {
                MessageBox.Show(ResourceHandler.GetValue("ContactTISDialog.InvalidXmlDirectory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtXmlDirectory.Focus();
                return ;
            }

            string webAddress = txtUrl.Text;
            bool slash =  webAddress.EndsWith ( "/");
            if ( !slash)
            {
                webAddress+="/";
            }

            // Only the in-memory Settings entries are updated here. The directory is stored as
            // typed, including any surrounding spaces that the existence check trimmed away.
            Globals.GetInstance().Settings["URL"] =  webAddress;
            Globals.GetInstance().Settings["Account"]= txtAccount.Text;
            Globals.GetInstance().Settings["User"] = txtUser.Text;
            Globals.GetInstance().Settings["Password"] = txtPassword.Text;
            Globals.GetInstance().Settings["XmlDirectory"] = txtXmlDirectory.Text ;
            // The flag must be cleared before Close, because ShowDialog reads it once the modal
            // loop ends.
            m_bCancelled = false;

            this.Close();
        }
        
            
        /// <summary>
        /// Opens the folder browser and copies its chosen path into the XML directory box.
        /// </summary>
        private void cmdXmlDirectory_Click ( object sender, EventArgs e)
        {
        // Recreates the browser if the field has been cleared.
        if ( m_FolderBrowser == null ) m_FolderBrowser = new Common.FolderBrowser();

            // The flag brackets the modal call so that a repeated click cannot stack a second
            // browser over the first.
            if(!m_bFolderBrowserOpen)		
            {
                m_bFolderBrowserOpen = true;
                m_FolderBrowser.ShowDialog();
                m_bFolderBrowserOpen = false;
            }
            
            // A null or blank DirectoryPath leaves the current text untouched. Otherwise the box
            // takes the browser's path.
            if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length >0)
                txtXmlDirectory.Text = m_FolderBrowser.DirectoryPath; 
        }

        /// <summary>
        /// Leaves the settings unchanged. Setting the flag makes the hiding ShowDialog report
        /// Cancel.
        /// </summary>
        private void cmdCancel_Click ( object sender, EventArgs e )
        {
            m_bCancelled = true;
            this.Close ( );
        }


        private void txtUrl_Leave(object sender, System.EventArgs e)
        {

        }


        private void txtReEnterPassword_Leave(object sender, System.EventArgs e)
        {
        }
        

        #endregion Methods
   
       /**
      * This function is for generating tool tip.
     */
        private void SetToolTips()
        {
            

            // Any exception from reading the Hint setting or creating the tips is caught here, so
            // the constructor continues without tooltips.
            try
            {
                // Convert.ToBoolean treats a null setting as false, so a missing Hint entry means
                // no tooltips. A non-Boolean string throws and is handled by the catch below.
                if (Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]))
                {

                    Logger.GetInstance().Log("Loading the ToolTips", "SetToolTips", "UIContactTISDialog");
                    ToolTip tip = new ToolTip();
                    // Delays are in milliseconds. A tip appears 10 ms after hovering, stays for 5
                    // seconds, and waits 500 ms before showing on the next control. ShowAlways
                    // shows tips even while the form is inactive.
                    tip.AutoPopDelay = 5000;
                    tip.InitialDelay = 10;
                    tip.ReshowDelay = 500;
                    tip.ShowAlways = true;

                    // Only the OK and Cancel buttons get tips.
                    tip.SetToolTip(cmdOK, ResourceHandler.GetValue("ContactTISDialog.ToolTipOK", Globals.GetInstance().Culture));
                    tip.SetToolTip(cmdCancel, ResourceHandler.GetValue("ContactTISDialog.ToolTipCancel", Globals.GetInstance().Culture));
                   
                    Logger.GetInstance().Log("Loaded the ToolTips", "SetToolTips", "UIContactTISDialog");
                }
            }
            catch (Exception e)
            {
                // Logs the failure and shows a localized message, after which the dialog opens
                // normally without tips.
                Logger.GetInstance().Log("Error :" + e.Message, "SetToolTips", "UIContactTISDialog.cs");
                MessageBox.Show(ResourceHandler.GetValue("TISWeb.ToolTip", Globals.GetInstance().Culture));
            }
        }
		
        private void UIContactTISDialog_Load(object sender, EventArgs e)
        {
            

        }
    }
}
