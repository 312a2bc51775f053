/*
 * Shows a dialog where the user changes their password by entering the old password, a new one and
 * a confirmation. The constructor first builds the controls with InitializeComponent1. It then
 * restyles them from the Globals font and colour tables, fills their texts from ResourceHandler
 * for the current culture, and adds tooltips when the "Hint" setting is on. The OK click checks
 * the old password against the value BOUtilities supplies. It then validates the new entry and
 * saves it through BOUtilities. Passwords are upper-cased with the invariant culture and trimmed
 * before encryption, so entries differing only in letter case or outer spaces give Encrypt the
 * same input.
 */
using System;
using System.Drawing; 
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
using System.Resources;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for ChangePassword.
    /// </summary>
    public class UtilChangePassword : System.Windows.Forms.Form {
        /// <summary>
        /// These controls are created in InitializeComponent1, and the constructor restyles them
        /// right after that call, so that call must come before any font, colour or text
        /// assignment.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.TextBox txtConfirmPassword;
        private System.Windows.Forms.TextBox txtNewPassword;
        private System.Windows.Forms.TextBox txtOldPassword;
        private System.Windows.Forms.Label lblConfirmPwd;
        private System.Windows.Forms.Label lblNewPwd;
        private System.Windows.Forms.Label lblOldPwd;
        /// <summary>
        /// The constructor sets this label's text, but InitializeComponent1 makes it invisible, so
        /// it is never shown unless a caller with access to the public field makes it visible
        /// again.
        /// </summary>
        public System.Windows.Forms.Label lblHeader;
        /// <summary>
        /// This method is implemented to load tooltip controls
        /// </summary>
        private void ToolTipUsage()
        {
            // Any failure here is caught below, so the form still opens, only without tooltips.
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UtilChangePassword.cs");
                bool status;
                // Convert.ToBoolean gives false for a null setting and throws FormatException for
                // text other than true or false, which the catch below handles.
                status = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (status == true)
                {
                    System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
                    //Set up the delays for the ToolTip.
                    toolTip1.AutoPopDelay = 5000;
                    // Delays are in milliseconds: a tip appears 10 ms after hovering, stays 5000
                    // ms, and waits 500 ms before showing again on another control.
                    toolTip1.InitialDelay = 10;
                    toolTip1.ReshowDelay = 500;
                    // Force the ToolTip text to be displayed whether or not the form is active.
                    toolTip1.ShowAlways = true;
                    // Only the two buttons get tips; the text boxes and labels have none.
                    toolTip1.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("UtilityUser.ToolTipPwdCancel", Globals.GetInstance().Culture));
                    toolTip1.SetToolTip(this.cmdOK, ResourceHandler.GetValue("UtilityUser.ToolTipPwdOK", Globals.GetInstance().Culture));
                }
            }
            catch (Exception exc)
            {
                // The error is logged and reported with a localized message rather than thrown, so
                // construction of the form continues.
                Logger.GetInstance().Log("Error :" + exc.Message, "ToolTipUsage", "UtilChangePassword.cs");
                MessageBox.Show(ResourceHandler.GetValue("UtilityUser.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Builds the form, then overrides the designer fonts with the configured ones. Any
        /// exception, including a missing icon file inside InitializeComponent1, skips all later
        /// styling and text steps but still returns a usable form.
        /// </summary>
        public UtilChangePassword ()
        {
			Logger.GetInstance().Log("Enter Function","UtilChangePassword","UtilChangePassword");
			try
            {               
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent1();

				// Each font is rebuilt from the "Content" entries; the size passes through double
				// to float, so a stored 9.75 becomes 9.75F. The colour entry must hold a Color or
				// the cast throws.
				lblOldPwd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				
				lblOldPwd.ForeColor  = (Color) Globals.GetInstance().FontColour["Content"];

				lblNewPwd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				

				lblNewPwd.ForeColor  = (Color) Globals.GetInstance().FontColour["Content"];

				lblConfirmPwd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				
				lblConfirmPwd.ForeColor  = (Color) Globals.GetInstance().FontColour["Content"];
				
				// The text boxes take the configured font in place of the designer's Arial 9.75,
				// but keep the default text colour.
				txtConfirmPassword.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				
				txtNewPassword.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				
				txtOldPassword.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				

				// Buttons use the separate "ContentNavBar" entries, repeating the font already set
				// for them in InitializeComponent1 and adding the colour.
				cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				
				cmdCancel.ForeColor  = (Color) Globals.GetInstance().FontColour["ContentNavBar"];

				cmdOK.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				
				cmdOK.ForeColor  = (Color) Globals.GetInstance().FontColour["ContentNavBar"];

                // Every visible caption comes from resource keys for Globals' culture, so the
                // designer leaves these labels without text.
                lblOldPwd.Text = ResourceHandler.GetValue("UtilityUser.OldPassword", Globals.GetInstance().Culture);
                lblNewPwd.Text = ResourceHandler.GetValue("UtilityUser.NewPassword", Globals.GetInstance().Culture);
                lblConfirmPwd.Text = ResourceHandler.GetValue("UtilityUser.ConfirmPassword", Globals.GetInstance().Culture);
                cmdCancel.Text = ResourceHandler.GetValue("UtilityUser.Cancel", Globals.GetInstance().Culture);
                cmdOK.Text = ResourceHandler.GetValue("UtilityUser.OK", Globals.GetInstance().Culture);
                lblHeader.Text = ResourceHandler.GetValue("UtilityUser.Header", Globals.GetInstance().Culture);
				//Set the tooltip text for the toolbar buttons. 
 				ToolTipUsage();
			}
			catch(Exception exc)
			{
				// Steps after the failing one are skipped, so some controls may keep their
				// designer fonts or have no caption.
				Logger.GetInstance().Log("Error :" + exc.Message, "UtilChangePassword", "UtilChangePassword");
                MessageBox.Show(ResourceHandler.GetValue("UtilityUser.PasswordInitializeError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the base form's cleanup
			// runs in both cases.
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
		private void InitializeComponent1()
		{
            System.Resources.ResourceManager m = new System.Resources.ResourceManager(typeof(UtilChangePassword));

			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtConfirmPassword = new System.Windows.Forms.TextBox();
			this.txtNewPassword = new System.Windows.Forms.TextBox();
			this.txtOldPassword = new System.Windows.Forms.TextBox();
			this.lblConfirmPwd = new System.Windows.Forms.Label();
			this.lblNewPwd = new System.Windows.Forms.Label();
			this.lblOldPwd = new System.Windows.Forms.Label();
			this.lblHeader = new System.Windows.Forms.Label();
			// Layout is suspended while controls are added and sized, and resumed at the end of
			// this method.
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cmdCancel);
			this.panel1.Controls.Add(this.cmdOK);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.lblHeader);
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(384, 264);
			this.panel1.TabIndex = 0;
			
			//Form icon
			System.Drawing.Icon icon = new Icon(Globals.GetInstance().IconLocation + @"TISOffice.ico");
			// The icon path is IconLocation joined directly to the file name, so IconLocation must
			// already end with a separator. A missing file throws into the constructor's catch.
			this.Icon = icon;

			// 
			// cmdCancel
			// 
			this.cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				

			// The button image is read from an .ico file as a Bitmap and drawn above the caption,
			// which is aligned to the bottom.
			this.cmdCancel.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + @"cancel.ico");
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdCancel.Location = new System.Drawing.Point(224, 208);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(86, 40);
			// Tab order runs old password 1, new 2, confirm 3, OK 4, Cancel 5, so the keyboard
			// moves through the fields before reaching the buttons.
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
			// 
			// cmdOK
			// 
			this.cmdOK.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,GraphicsUnit.Point, ((System.Byte)(0)));				
			this.cmdOK.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + @"OK.ico");
			this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdOK.Location = new System.Drawing.Point(72, 208);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(86, 40);
			this.cmdOK.TabIndex = 4;
			this.cmdOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtConfirmPassword);
			this.groupBox1.Controls.Add(this.txtNewPassword);
			this.groupBox1.Controls.Add(this.txtOldPassword);
			this.groupBox1.Controls.Add(this.lblConfirmPwd);
			this.groupBox1.Controls.Add(this.lblNewPwd);
			this.groupBox1.Controls.Add(this.lblOldPwd);
			this.groupBox1.Location = new System.Drawing.Point(16, 34);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(350, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// txtConfirmPassword
			// 
			this.txtConfirmPassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtConfirmPassword.Location = new System.Drawing.Point(182, 96);
			// MaxLength stops typing at 80 characters; the save path also enforces the separate
			// upper limit from BOSecurity.
			this.txtConfirmPassword.MaxLength = 80;
			this.txtConfirmPassword.Name = "txtConfirmPassword";
			// Each entry is masked with asterisks; the Text property still holds the plain
			// characters that CmdOKClick reads.
			this.txtConfirmPassword.PasswordChar = '*';
			this.txtConfirmPassword.Size = new System.Drawing.Size(152, 22);
			this.txtConfirmPassword.TabIndex = 3;
			this.txtConfirmPassword.Text = "";
			// 
			// txtNewPassword
			// 
			this.txtNewPassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtNewPassword.Location = new System.Drawing.Point(182, 56);
			this.txtNewPassword.MaxLength = 80;
			this.txtNewPassword.Name = "txtNewPassword";
			this.txtNewPassword.PasswordChar = '*';
			this.txtNewPassword.Size = new System.Drawing.Size(152, 22);
			this.txtNewPassword.TabIndex = 2;
			this.txtNewPassword.Text = "";
			// 
			// txtOldPassword
			// 
			this.txtOldPassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtOldPassword.Location = new System.Drawing.Point(182, 24);
			this.txtOldPassword.MaxLength = 80;
			this.txtOldPassword.Name = "txtOldPassword";
			this.txtOldPassword.PasswordChar = '*';
			this.txtOldPassword.Size = new System.Drawing.Size(152, 22);
			this.txtOldPassword.TabIndex = 1;
			this.txtOldPassword.Text = "";
			// 
			// lblConfirmPwd
			// 
			this.lblConfirmPwd.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblConfirmPwd.Location = new System.Drawing.Point(16, 96);
			this.lblConfirmPwd.Name = "lblConfirmPwd";
			this.lblConfirmPwd.Size = new System.Drawing.Size(150, 24);
			this.lblConfirmPwd.TabIndex = 2;
			// 
			// lblNewPwd
			// 
			this.lblNewPwd.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNewPwd.Location = new System.Drawing.Point(16, 64);
			this.lblNewPwd.Name = "lblNewPwd";
			this.lblNewPwd.Size = new System.Drawing.Size(170, 24);
			this.lblNewPwd.TabIndex = 1;
			// 
			// lblOldPwd
			// 
			this.lblOldPwd.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOldPwd.Location = new System.Drawing.Point(16, 32);
			this.lblOldPwd.Name = "lblOldPwd";
			this.lblOldPwd.Size = new System.Drawing.Size(150, 16);
			this.lblOldPwd.TabIndex = 0;
			// 
			// lblHeader
			// 
			this.lblHeader.Location = new System.Drawing.Point(55, 5);
			// The control's Name stays "label1" even though the field is lblHeader.
			this.lblHeader.Name = "label1";
			this.lblHeader.Size = new System.Drawing.Size(300, 50);
			this.lblHeader.TabIndex = 4;
			this.lblHeader.Text = "lblHeader";
			
			// 
			// ChangePassword
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(400, 285);
			// ControlBox is set to true again further down, and the later value wins, so the title
			// bar keeps its system menu with maximize and minimize disabled.
			this.ControlBox=false;
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UtilChangePassword";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text="X";
			this.ControlBox = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			// The header is hidden after layout, so its localized text from the constructor does
			// not appear.
			this.lblHeader.Visible =false;
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This method is implemented on the Cancel button click to close the window.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdCancelClick(object sender, System.EventArgs e)
		{
			// Closes without saving anything; fields typed so far are discarded with the form.
			Logger.GetInstance().Log("Enter Function","CmdCancelClick","UtilChangePassword");
			Close();
		}

		/// <summary>
		/// This method is implemented on the OK button click to save all the changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdOKClick(object sender, System.EventArgs e)
		{			
            // Validation stops at the first failed check, focuses the field concerned, shows one
            // message and leaves the form open. The form closes only after a successful save.
            Logger.GetInstance().Log("Enter Function", "CmdOKClick", "UtilChangePassword");
			// Only a truly empty box is rejected here; a box holding spaces passes, is trimmed to
			// empty before encryption, and fails the comparison below.
			if(txtOldPassword.Text=="")
			{
				txtOldPassword.Focus();
                MessageBox.Show(ResourceHandler.GetValue("UtilityUser.NullOldPassword", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				BOUtilities boUtilities= new BOUtilities();
				BOSecurity  boSecurity = new BOSecurity();
				string oldPassword=null;
				// The stored password is written into oldPassword by reference. It is compared
				// with the encrypted, upper-cased, trimmed entry, so typing "abc" matches a stored
				// password set as "ABC".
				boUtilities.VerifyOldPassword(ref oldPassword);
				if(oldPassword == Siemens.QUARIREX.Fleet.DORLEVAN.Common.EncryptionHandler.Encrypt(txtOldPassword.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim()))
				{

					// New-password checks run in order: empty, shorter than 5 raw characters, then
					// a confirmation match that ignores case.
					if(txtNewPassword.Text.Length ==0)
					{
						Logger.GetInstance().Log("Error : New password should not be blank", "CmdOKClick", "ChangePassword");
						txtNewPassword.Focus();
                        MessageBox.Show(ResourceHandler.GetValue("UtilityUser.EnterNewPassword", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(txtNewPassword.Text.Length <5)
					{
						Logger.GetInstance().Log("Error : Password Length should be atleast 5 characters long", "CmdOKClick", "UtilChangePassword");
						txtNewPassword.Focus();
						MessageBox.Show(ResourceHandler.GetValue("UtilityUser.PasswordLengthExccedError",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if((txtNewPassword.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture))==(txtConfirmPassword.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
					{
						//Save New Password
						VOUser voUser =new VOUser();
						// Double quotes are stripped and the cleaned text is written back to the
						// box, so 'ab"cdef' becomes 'abcdef' and the length checks below see the
						// stripped value.
						txtNewPassword.Text=txtNewPassword.Text.Replace("\"","");

						// After stripping, an entry made only of quotes or spaces can be blank
						// even though it passed the earlier length check.
						if(txtNewPassword.Text.Trim() =="")
						{
                            MessageBox.Show(ResourceHandler.GetValue("UtilityUser.NewPasswordChg", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
							txtNewPassword .Focus();
						}
                        else if (txtNewPassword.Text.Length > boSecurity.GetPasswordLength() || txtNewPassword.Text.Trim().Length < 5)
                        {
                            // The upper limit from GetPasswordLength applies to the untrimmed
                            // length and the lower limit 5 to the trimmed length. For example, "
                            // abc  " has length 7 and passes the earlier check, but trimmed to
                            // "abc" it has 3 and is rejected here. The message appends the maximum
                            // length.
                            MessageBox.Show(ResourceHandler.GetValue("UserDetails.PwdLength", Globals.GetInstance().Culture) + boSecurity.GetPasswordLength().ToString(), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            txtNewPassword.Focus();
                        }
						else
						{
							// Only Password is set on the VOUser. It is stored in the same
							// upper-cased, trimmed, encrypted form that the old-password
							// comparison expects.
							voUser.Password=Siemens.QUARIREX.Fleet.DORLEVAN.Common.EncryptionHandler.Encrypt(txtNewPassword.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim());
							// A return of 0 is treated as success; any other value keeps the form
							// open with a failure message.
							int err = boUtilities.SaveNewPassword(voUser);
							if (err == 0) 	
							{
								txtOldPassword.Focus();
                                MessageBox.Show(ResourceHandler.GetValue("UtilityUser.PasswordSavedSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
								// The form closes only after the success message has been
								// acknowledged.
								Close();
							}
							else
							{
                                Logger.GetInstance().Log("Error : Error in storing the Password", "CmdOKClick", "UtilChangePassword");
                                MessageBox.Show(ResourceHandler.GetValue("UtilityUser.PasswordSavedFailure", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					}
					else 
					{
						// The confirmation differs from the new password beyond letter case, so
						// focus returns to the confirmation box for re-entry.
						txtConfirmPassword.Focus();
						Logger.GetInstance().Log("Error : Confirm Password should be same as New Password", "CmdOKClick", "UtilChangePassword");
                        MessageBox.Show(ResourceHandler.GetValue("UtilityUser.PasswordConfirmError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					// The old password did not match the stored value, so none of the new-password
					// checks run.
					txtOldPassword.Focus();
					Logger.GetInstance().Log("Error : Invalid Old Password", "CmdOKClick", "UtilChangePassword");
                    MessageBox.Show(ResourceHandler.GetValue("UtilityUser.InvalidOldPasswordError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	}
}
