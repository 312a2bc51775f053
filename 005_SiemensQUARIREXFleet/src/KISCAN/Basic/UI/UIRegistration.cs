/*
 * A Windows Forms dialog that asks for a 20-character software key, shows the details of module
 * "1" read through BOUtilities.GetKeyDetails, and checks the key with
 * BORegistration.ValidateSoftwareKey. The constructor builds and styles every control from the
 * Globals font, colour and icon settings and from localized strings. It then runs RegionalSettings
 * and kills processes with a fixed name if the culture is rejected, fills the read-only fields,
 * and prefills the key from a demo-key file when one exists. CmdOKClick checks the key's shape
 * locally, looks up a dongle number, validates the key, and on success stores the key type in
 * Globals and closes the form. The outcome is held in m_bSuccess and read through
 * IsRegistrationSuccessful. The flag is cleared on Cancel, on any failed OK, and whenever the form
 * closes without m_bCheckSuccess having been set.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIRegistration.
	/// </summary>
	public class UIRegistration : System.Windows.Forms.Form
	{
		#region Private Members
		/// <summary>
		/// Controls are created and laid out by hand in the constructor, which places them all on
		/// pnlSoftwareKey; lblScreenInfor1 gets a font and position but no text there.
		/// </summary>
		private System.Windows.Forms.Label lblScreenInfor1;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.PictureBox picKey;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.TextBox txtSoftwareKey;
		private System.Windows.Forms.TextBox txtVersion;
		private System.Windows.Forms.TextBox txtInstallationDate;
		/// <summary>
		/// The five text boxes below the key box only show data read by ReadromDB and are made
		/// read-only once it has filled them.
		/// </summary>
		private System.Windows.Forms.TextBox txtInstallationDongleNo;

		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtModuleId;

		private System.Windows.Forms.Label lblSoftwareKey;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblInstallationDate;
		private System.Windows.Forms.Label lblInstallationDongleNo;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblModuleId;
		private System.Windows.Forms.Label lblScreenInfo;
		private System.Windows.Forms.Panel pnlSoftwareKey;
		/// <summary>
		/// Starts as true and is only ever set to false: by Cancel, by a failed OK click, or by
		/// cmdClosing when the form closes without a validated key.
		/// </summary>
		private bool m_bSuccess = true;
		/// <summary>
		/// Installation date parsed in ReadromDB from the KF_INSTALL_DATE column; it is kept only
		/// to be formatted for txtInstallationDate.
		/// </summary>
		private System.DateTime dtInstDate;
		/// <summary>
		/// Is the registration successfull
		/// </summary>
		/// <returns></returns>
		public bool IsRegistrationSuccessful()
		{
			// Because m_bSuccess starts true, this returns true if read before the dialog has been
			// OK'd, cancelled or closed; it is only meaningful once the form has closed.
			return m_bSuccess;
		}
		/// <summary>
		/// Set to true only after ValidateSoftwareKey accepts the key in CmdOKClick. cmdClosing
		/// reads it to tell a validated close from every other kind of close.
		/// </summary>
		private bool m_bCheckSuccess = false;
		/// <summary>
		/// Holds the key details loaded by ReadromDB. The KT_MODULE table supplies the displayed
		/// fields, and some validation failures clear the set.
		/// </summary>
		private System.Data.DataSet dsKeyScreen1=null;
		/// <summary>
		/// Raw installation-date text taken from the data set before it is parsed into dtInstDate.
		/// </summary>
		private string strInstDate=null;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
 
		#region Constructor
		/// <summary>
		/// Builds the whole form in code between SuspendLayout and ResumeLayout, then runs the
		/// regional check, loads the module data, locks the info fields, adds tooltips and prefills
		/// a demo key. Globals must already hold FontName, FontSize, FontColour, IconLocation and
		/// Culture, because nearly every control reads them. A missing icon or image file under
		/// IconLocation makes the Bitmap or Icon constructor throw, and nothing here catches that.
		/// </summary>
		public UIRegistration()
		{  
			ResourceManager myImage = new ResourceManager(typeof(UIRegistration));
			this.lblScreenInfor1 = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.picKey = new System.Windows.Forms.PictureBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.txtSoftwareKey = new System.Windows.Forms.TextBox();
			this.txtVersion = new System.Windows.Forms.TextBox();
			this.txtInstallationDate = new System.Windows.Forms.TextBox();
			this.txtInstallationDongleNo = new System.Windows.Forms.TextBox();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtModuleId = new System.Windows.Forms.TextBox();
			this.lblSoftwareKey = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblInstallationDate = new System.Windows.Forms.Label();
			this.lblInstallationDongleNo = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblModuleId = new System.Windows.Forms.Label();
			this.lblScreenInfo = new System.Windows.Forms.Label();
			this.pnlSoftwareKey = new System.Windows.Forms.Panel();
			// Layout is suspended on both the panel and the form so the many property changes
			// below cause a single layout pass when ResumeLayout runs.
			this.pnlSoftwareKey.SuspendLayout();
			this.SuspendLayout();

            Common.Logger.GetInstance().Log("Inside Registration", "UIRegistration", "UIRegistration");

            Common.Logger.GetInstance().Log("Icon Location = " + Globals.GetInstance().IconLocation, "UIRegistration", "UIRegistration");

 
			// 
			// lblScreenInfor1
			// 
			this.lblScreenInfor1.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point,
				((System.Byte)(0)));
			// FontColour["Content"] must hold a System.Drawing.Color; any other value type makes
			// this unboxing cast throw InvalidCastException.
			this.lblScreenInfor1.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			this.lblScreenInfor1.Location = new System.Drawing.Point(112, 56);
			this.lblScreenInfor1.Name = "lblScreenInfor1";
			this.lblScreenInfor1.Size = new System.Drawing.Size(120, 16);
			this.lblScreenInfor1.TabIndex = 17;
			// 
			// cmdOK
			// 
			cmdOK.Image = new Bitmap(Globals.GetInstance().IconLocation + "save.ICO"); //07-Sep-05: CR added for Software key
			// Image is pinned to the top and text to the bottom, so on the 68x40 button the icon
			// sits above the caption.
			this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.TopCenter; //07-Sep-05: CR added for Software key
			this.cmdOK.Location = new System.Drawing.Point(88, 408);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(68, 40);
			this.cmdOK.TabIndex = 2;
			// The caption comes from the "DriverDetails.Save" resource key in the current Globals
			// culture.
			this.cmdOK.Text = ResourceHandler.GetValue("DriverDetails.Save", Globals.GetInstance().Culture);
			this.cmdOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter; //07-Sep-05: CR added for Software key
			// The OK handler does the whole validation; the form is closed only from inside it on
			// success.
			this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
            this.cmdOK.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            // The buttons use the "ContentNavBar" font entries but still take their colour from
            // the "Content" entry.
            this.cmdOK.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// 
			// cmdCancel
			// 
			cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation + "cancel.ico");
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter; //07-Sep-05: CR added for Software key
			this.cmdCancel.Location = new System.Drawing.Point(192, 408);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(68, 40);
			// Within the panel the key box has TabIndex 0, Cancel 1 and OK 2, and the info boxes
			// have TabStop off, so Tab moves from the key box to Cancel and then OK.
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = ResourceHandler.GetValue("SwKey.Cancel", Globals.GetInstance().Culture);
			this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter; //07-Sep-05: CR added for Software key
			// Cancel marks failure and closes; cmdClosing still runs afterwards.
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.cmdCancel.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// 
			// picKey
			// 
            picKey.Image = new Bitmap(Globals.GetInstance().IconLocation + "key.jpg");
			// The key picture is a fixed 24x24 box placed just left of the address label, which
			// starts one pixel to its right.
			this.picKey.Location = new System.Drawing.Point(65, 340);
			this.picKey.Name = "picKey";
			this.picKey.Size = new System.Drawing.Size(24, 24);
			this.picKey.TabIndex = 14;
			this.picKey.TabStop = false;
			// 
			// lblAddress
			// 
			this.lblAddress.Location = new System.Drawing.Point(90, 320);
			this.lblAddress.Name = "lblAddress";
			// The 300x90 size gives room for multi-line address text from the "SwKey.Address"
			// resource.
			this.lblAddress.Size = new System.Drawing.Size(300, 90);
			this.lblAddress.Text = ResourceHandler.GetValue("SwKey.Address", Globals.GetInstance().Culture);
            this.lblAddress.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.lblAddress.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// 
			// txtSoftwareKey
			// 
            this.txtSoftwareKey.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
			this.txtSoftwareKey.Location = new System.Drawing.Point(160, 256);
			// MaxLength 20 matches the exact length CmdOKClick requires, so typing can never
			// produce an over-long key.
			this.txtSoftwareKey.MaxLength = 20;
			this.txtSoftwareKey.Name = "txtSoftwareKey";
			this.txtSoftwareKey.Size = new System.Drawing.Size(200, 20);
			// TabIndex 0 makes the key box the first focus stop on the panel.
			this.txtSoftwareKey.TabIndex = 0;
			this.txtSoftwareKey.Text = "";
			// 
			// txtVersion
			// 
			this.txtVersion.Location = new System.Drawing.Point(160, 224);
			// MaxLength has no effect on user input once the box is made read-only in the
			// constructor; text assigned in code is not limited by it.
			this.txtVersion.MaxLength = 10;
			this.txtVersion.Name = "txtVersion";
			this.txtVersion.Size = new System.Drawing.Size(200, 20);
			// TabStop is off for every display-only box so keyboard navigation skips them.
			this.txtVersion.TabStop = false;
            this.txtVersion.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
			// 
			// txtInstallationDate
			// 
			this.txtInstallationDate.Location = new System.Drawing.Point(160, 192);
			this.txtInstallationDate.MaxLength = 20;
			this.txtInstallationDate.Name = "txtInstallationDate";
			this.txtInstallationDate.Size = new System.Drawing.Size(200, 20);
			this.txtInstallationDate.TabStop = false;
            this.txtInstallationDate.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
			// 
			// txtInstallationDongleNo
			// 
			this.txtInstallationDongleNo.Location = new System.Drawing.Point(160, 160);
			this.txtInstallationDongleNo.MaxLength = 20;
			this.txtInstallationDongleNo.Name = "txtInstallationDongleNo";
			this.txtInstallationDongleNo.Size = new System.Drawing.Size(200, 20);
			this.txtInstallationDongleNo.TabStop = false;
            this.txtInstallationDongleNo.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(160, 128);
			this.txtDescription.MaxLength = 50;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(200, 20);
			this.txtDescription.TabStop = false;
            this.txtDescription.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
			// 
			// txtModuleId
			// 
			this.txtModuleId.Location = new System.Drawing.Point(160, 96);
			// The module id box is narrower (99 px) than the other 200 px fields and allows 2
			// characters.
			this.txtModuleId.MaxLength = 2;
			this.txtModuleId.Name = "txtModuleId";
			this.txtModuleId.Size = new System.Drawing.Size(99, 20);
			this.txtModuleId.TabStop = false;
            this.txtModuleId.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
			// 
			// lblSoftwareKey
			// 
			this.lblSoftwareKey.Location = new System.Drawing.Point(1, 256);
			this.lblSoftwareKey.Name = "lblSoftwareKey";
			this.lblSoftwareKey.Size = new System.Drawing.Size(200, 30);
			this.lblSoftwareKey.TabIndex = 6;
			this.lblSoftwareKey.Text = ResourceHandler.GetValue("SwKey.SwKey", Globals.GetInstance().Culture);
            this.lblSoftwareKey.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.lblSoftwareKey.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(1, 224);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(200, 32);
			this.lblVersion.TabIndex = 5;
			this.lblVersion.Text = ResourceHandler.GetValue("SwKey.Version", Globals.GetInstance().Culture);
            this.lblVersion.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.lblVersion.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// 
			// lblInstallationDate
			// 
			this.lblInstallationDate.Location = new System.Drawing.Point(1, 192);
			this.lblInstallationDate.Name = "lblInstallationDate";
			this.lblInstallationDate.Size = new System.Drawing.Size(200, 30);
			this.lblInstallationDate.TabIndex = 4;
			this.lblInstallationDate.Text = ResourceHandler.GetValue("SwKey.InstallationDate", Globals.GetInstance().Culture);
            this.lblInstallationDate.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.lblInstallationDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// 
			// lblInstallationDongleNo
			// 
			this.lblInstallationDongleNo.Location = new System.Drawing.Point(1, 160);
			this.lblInstallationDongleNo.Name = "lblInstallationDongleNo";
			this.lblInstallationDongleNo.Size = new System.Drawing.Size(165, 30);
			this.lblInstallationDongleNo.TabIndex = 3;
			// The label text comes from the "UtilitySoftwareKey.SoftwareNumber" resource; the box
			// beside it shows KF_SOFTWARE_NUMBER.
			this.lblInstallationDongleNo.Text = ResourceHandler.GetValue("UtilitySoftwareKey.SoftwareNumber", Globals.GetInstance().Culture); //07-Sep-05: CR modified for Software key
            this.lblInstallationDongleNo.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.lblInstallationDongleNo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(1, 128);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(200, 24);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = ResourceHandler.GetValue("SwKey.Description", Globals.GetInstance().Culture);
            this.lblDescription.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.lblDescription.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			// 
			// lblModuleId
			// 
			this.lblModuleId.Location = new System.Drawing.Point(1, 96);
			this.lblModuleId.Name = "lblModuleId";
			this.lblModuleId.Size = new System.Drawing.Size(200, 24);
			this.lblModuleId.TabIndex = 1;
			this.lblModuleId.Text = ResourceHandler.GetValue("RevokeKeypopup.ModuleId", Globals.GetInstance().Culture);
            this.lblModuleId.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
            this.lblModuleId.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			// 
			// lblScreenInfo
			// 
            this.lblScreenInfo.Font = new System.Drawing.Font(
                Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular,
                GraphicsUnit.Point,
                ((Byte)(0)));
			this.lblScreenInfo.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			this.lblScreenInfo.Location = new System.Drawing.Point(16, 32);
			this.lblScreenInfo.Name = "lblScreenInfo";
			this.lblScreenInfo.Size = new System.Drawing.Size(328, 16);
			this.lblScreenInfo.TabIndex = 0;            
			// The run of leading spaces pushes the localized prompt to the right inside the 328-px
			// label, since the label has no alignment set.
			this.lblScreenInfo.Text = "                   " + ResourceHandler.GetValue("SwKey.PleaseEnter1", Globals.GetInstance().Culture);
			// 
			// pnlSoftwareKey
			// 
			this.pnlSoftwareKey.Controls.Add(this.lblScreenInfor1);
			this.pnlSoftwareKey.Controls.Add(this.cmdOK);
			this.pnlSoftwareKey.Controls.Add(this.cmdCancel);
			this.pnlSoftwareKey.Controls.Add(this.picKey);
			this.pnlSoftwareKey.Controls.Add(this.lblAddress);
			this.pnlSoftwareKey.Controls.Add(this.txtSoftwareKey);
			this.pnlSoftwareKey.Controls.Add(this.txtVersion);
			this.pnlSoftwareKey.Controls.Add(this.txtInstallationDate);
			this.pnlSoftwareKey.Controls.Add(this.txtInstallationDongleNo);
			this.pnlSoftwareKey.Controls.Add(this.txtDescription);
			this.pnlSoftwareKey.Controls.Add(this.txtModuleId);
			this.pnlSoftwareKey.Controls.Add(this.lblSoftwareKey);
			this.pnlSoftwareKey.Controls.Add(this.lblVersion);
			this.pnlSoftwareKey.Controls.Add(this.lblInstallationDate);
			this.pnlSoftwareKey.Controls.Add(this.lblInstallationDongleNo);
			this.pnlSoftwareKey.Controls.Add(this.lblDescription);
			this.pnlSoftwareKey.Controls.Add(this.lblModuleId);
			this.pnlSoftwareKey.Controls.Add(this.lblScreenInfo);
			// The panel starts 14 px above the client area, so its top strip is hidden and the
			// 472-px panel fits a 469-px client height.
			this.pnlSoftwareKey.Location = new System.Drawing.Point(8, -14);
			this.pnlSoftwareKey.Name = "pnlSoftwareKey";
			this.pnlSoftwareKey.Size = new System.Drawing.Size(370, 472);
			this.pnlSoftwareKey.TabIndex = 1;
			// The attached Paint handler has an empty body, so the panel only gets its default
			// painting.
			this.pnlSoftwareKey.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSoftwareKey_Paint);
			// 
			// UIRegistration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 469);
			// The control box stays enabled, so the user can close through the title bar; that
			// path reaches cmdClosing without m_bCheckSuccess set and counts as failure.
			this.ControlBox = true;
			this.Controls.Add(this.pnlSoftwareKey);
			// Disabling maximize and minimize, together with the FixedSingle border and hidden
			// size grip below, keeps the form at its fixed size.
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Icon = new Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "UIRegistration";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ResourceHandler.GetValue("SwKey.Header", Globals.GetInstance().Culture);
			// Closing fires for every way the form closes, including the this.Close() calls in the
			// OK and Cancel handlers, so cmdClosing always has the last word on m_bSuccess.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.cmdClosing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UIRegistration_HelpRequested);
			// ResumeLayout(false) re-enables layout without forcing an immediate layout pass.
			this.pnlSoftwareKey.ResumeLayout(false);
			this.ResumeLayout(false);

			// RegionalSettings has already shown its own message box and written a log entry
			// before returning -1, so this branch only logs and acts.
			int intRegionalSettingsFlag=RegionalSettings();
			if (intRegionalSettingsFlag == -1)
			{
				Common.Logger.GetInstance().Log("Application exiting due to Incompatible Regional Settings","UIRegistration","UIRegistration");

				// Kills every process with this hard-coded name. If the current application runs
				// under that name, this ends it too; otherwise construction carries on to
				// ReadromDB.
				Process[] p = Process.GetProcessesByName("TISOffice");
				for (int k = 0; k < p.Length; k++)
				{
					try
					{
						// Kill can throw, for example when the process has already exited or
						// access is denied. Each failure is logged on its own so the loop still
						// reaches the remaining processes.
						p[k].Kill();
					}
					catch(Exception loginExp)
					{
						Common.Logger.GetInstance().Log("Exception: " + loginExp.Message, "UIRegistration", "Login");
					}
				}
			}
			// Must run after the controls exist because it writes into the text boxes. It has no
			// try/catch, so an exception from it escapes the constructor.
			ReadromDB();
			
			// Only the software key box stays editable; the other fields show what ReadromDB
			// loaded.
			txtModuleId.ReadOnly = true;
			txtDescription.ReadOnly = true;
			txtInstallationDate.ReadOnly = true;
			txtVersion.ReadOnly = true;
			txtInstallationDongleNo.ReadOnly = true;
			
			//Shows the ToolTips on the screen
			ShowToolTips();

            //Prefills the demo key from the file in the installation directory
            try
            {
                // The installation directory comes from a local-machine registry value. The demo
                // key file is expected directly inside that directory.
                string strInstallDir = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");

                // If the file is missing, the key box is left empty and no message is shown.
                if (File.Exists(strInstallDir + "\\Basic_Demo_Key.txt"))
                {
                    using (StreamReader sr = new StreamReader
                        (strInstallDir + "\\Basic_Demo_Key.txt"))
                    {
                        String line;
                        // Read the first line of the file
                        while ((line = sr.ReadLine()) != null)
                        {
                            txtSoftwareKey.Text = line;
                            break;
                        }
                    }
                }
            }
            catch (Exception errExp)
            {
                // A failure reading the registry or the file is only logged and does not stop the
                // form from opening.
                Common.Logger.GetInstance().Log("Exception: " + errExp.Message, "UIRegistration", "Login");
            }
		}
		#endregion

		#region Public Method
		/// <summary>
		/// Returns 0 when the current culture's formats are accepted and -1 otherwise. The checks
		/// run in a fixed order: date separator, time separator, date and time separators
		/// differing, no quote in the long time pattern, decimal separator, short date pattern
		/// whitelist, then long time pattern whitelist. The first failing check shows its own
		/// localized message box, logs it and returns, so at most one message appears. It is static
		/// and public, so it can be run without an instance.
		/// </summary>
		public static int RegionalSettings()
		{
			try
			{
				// CurrentCulture is the calling thread's culture, which normally reflects the
				// user's Windows regional settings.
				string strDateSeparator=System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
				string strDateFormat=System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString();
				
				string strTimeSeparator=System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
				string strTimeFormat=System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.ToString();
				string strNumberSeparator=System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToString();
				int inSetting=0;
				//Check For type of date separator
				if((strDateSeparator.Trim()!=".") && (strDateSeparator.Trim()!="/") && (strDateSeparator.Trim()!="-"))
				{
					MessageBox.Show(ResourceHandler.GetValue("Login.DateSeparator", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					
                    Common.Logger.GetInstance().Log(ResourceHandler.GetValue("Login.DateSeparator", Globals.GetInstance().Culture),"UIRegistration","RegionalSettings");
					
                    return -1;

					
				}
				//Check for type of time separator
				if((strTimeSeparator.Trim()!=".") && (strTimeSeparator.Trim()!=":"))
				{
					MessageBox.Show(ResourceHandler.GetValue("Login.TimeSeparator", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                    Common.Logger.GetInstance().Log(ResourceHandler.GetValue("Login.TimeSeparator", Globals.GetInstance().Culture),"UIRegistration","RegionalSettings");
					
                    return -1;

				}
				//Check for both time & date separator are not same
				if(strDateSeparator.Trim()==strTimeSeparator.Trim())
				{
					MessageBox.Show(ResourceHandler.GetValue("Login.DateTimeSeparator", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                    Common.Logger.GetInstance().Log(ResourceHandler.GetValue("Login.DateTimeSeparator", Globals.GetInstance().Culture),"UIRegistration","RegionalSettings");
					
                    return -1;

				}

				//Check for the time format i.e. ' is not present in string
				if(strTimeFormat.IndexOf("'")!=-1)
				{
					MessageBox.Show(ResourceHandler.GetValue("Login.RegionalSettings", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                    Common.Logger.GetInstance().Log(ResourceHandler.GetValue("Login.RegionalSettings", Globals.GetInstance().Culture),"UIRegistration","RegionalSettings");
					
                    return -1;
				}

				//Check for the separtor in number value
				if ((strNumberSeparator.Trim()!=",")&& (strNumberSeparator.Trim()!="."))
				{
                    MessageBox.Show(ResourceHandler.GetValue("Login.NumberSettings", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    Common.Logger.GetInstance().Log(ResourceHandler.GetValue("Login.NumberSettings", Globals.GetInstance().Culture), "UIRegistration", "RegionalSettings");
                    
                    return -1;
				}

				// inSetting is reused as a flag: each whitelist switch sets it to 1 on a match and
				// leaves it at 0 otherwise.
				inSetting=0;

				// Matching is exact after trimming only the ends, so inner spaces count. Example:
				// "M/d/yyyy" is accepted, while "d/M/yyyy" is not listed and is rejected. The
				// entry "yyyy/ MM/ dd" only matches a pattern with those exact spaces.
				switch (strDateFormat.Trim())
				{
					case "dd.MM.yyyy":
						inSetting=1;
						break;
					case "d. M. yyyy":
						inSetting=1;
						break;
					case "d.M.yyyy":
						inSetting=1;
						break;
					case "dd/MM/yyyy":
						inSetting=1;
						break;
					case "d/MM/yyyy":
						inSetting=1;
						break;
					case "dd-MM-yyyy":
						inSetting=1;
						break;
					case "d-M-yyyy":
						inSetting=1;
						break;
					case "yyyy-MM-dd":
					    inSetting=1;
					    break;
					case "yyyy.MM.dd":
					    inSetting=1;
					    break;
                    case "yyyy/ MM/ dd":
                        inSetting = 1;
                        break;
                    case "yyyy-M-d":
                        inSetting = 1;
                        break;
                    case "M/d/yyyy":
                        inSetting = 1;
                        break;
                    case "MM/dd/yyyy":
                        inSetting = 1;
                        break;
					default:
						inSetting=0;
						break;

				}
                if (inSetting == 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("Login.RegionalSettingsDate", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    Common.Logger.GetInstance().Log(ResourceHandler.GetValue("Login.RegionalSettingsDate", Globals.GetInstance().Culture), "UIRegistration", "RegionalSettings");

                    return -1;
                }

				inSetting = 0;

				// The long time pattern must also match a listed string exactly. Example: "h:mm:ss
				// tt" is accepted, but "HH:mm:ss tt" is not in the list and is rejected.
				switch (strTimeFormat.Trim())
				{
					case "HH:mm:ss":
						inSetting=1;
						break;
					case "H:mm:ss":
						inSetting=1;
						break;
					case "H.mm":
						inSetting=1;
						break;
					case "HH.mm":
						inSetting=1;
						break;
					case "HH.mm.ss":
						inSetting=1;
						break;
					case "H:mm":
						inSetting=1;
						break;
					case "H.mm.ss":
						inSetting=1;
						break;
					case "HH:mm":
						inSetting=1;
						break;
                    case "h:mm:ss tt":
                        inSetting = 1;
                        break;
                    case "h.mm.ss tt":
                        inSetting = 1;
                        break;
                    case "hh:mm:ss tt":
                        inSetting = 1;
                        break;

                    default:
                        inSetting = 0;
                        break;
                }

                if (inSetting == 0)
                {
                    // A time pattern missing from the list reuses the same message key as the
                    // quote check above.
                    MessageBox.Show(ResourceHandler.GetValue("Login.RegionalSettings", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					Common.Logger.GetInstance().Log(ResourceHandler.GetValue("Login.RegionalSettings", Globals.GetInstance().Culture),"UIRegistration","RegionalSettings");
					
                    return -1;
                }

                return 0;
			}
			catch(Exception exp)
			{
				// An exception, for example from a resource or Globals lookup, is only logged. The
				// method returns -1 without a message box, so the caller treats it like any other
				// rejection.
				Common.Logger.GetInstance().Log("Error : "+ exp.Message,"RegionalSettings","UIRegistration.cs");

				return -1;
			}
		}
		#endregion
		
		#region Private Method
		/// <summary>
		/// Before  ending  the  screen checks for the return type of the form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdClosing(object sender, System.ComponentModel.CancelEventArgs  e)
		{
			// Because Closing also fires for the successful OK close, m_bSuccess is cleared only
			// when m_bCheckSuccess is false. A close from the title bar, Alt+F4 or Cancel
			// therefore ends as a failure, while a validated OK keeps true. The close itself is
			// never cancelled.
			if (!m_bCheckSuccess)
			{
				m_bSuccess = false;	
			}
		}

		/// <summary>
		/// Getting help from the CHM file
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="hlpevent"></param>
		private void UIRegistration_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Passes the window handle, the fixed help id "10" and the current culture to
			// CommonFunctions.ShowHelp.
			CommonFunctions.ShowHelp(this.Handle,"10",Globals.GetInstance().Culture);	
		}

		/// <summary>
		/// Loads the tooltips of all the buttons in the form
		/// </summary>
		public void ShowToolTips()
		{
			try
			{
				Common.Logger.GetInstance().Log("Loading the ToolTips","ShowToolTips","UIRegistration");

				// A new ToolTip component is created on each call and attached only to the OK and
				// Cancel buttons.
				ToolTip buttonToolTip = new ToolTip();
				// AutoPopDelay keeps a tip up for 5000 ms (5 s), InitialDelay 10 ms shows it
				// almost at once, and ShowAlways shows tips even when the form is not the active
				// window.
				buttonToolTip.AutoPopDelay = 5000;
				buttonToolTip.InitialDelay = 10;
				buttonToolTip.ReshowDelay = 500;
				buttonToolTip.ShowAlways = true;
				
				buttonToolTip.SetToolTip(this.cmdOK, ResourceHandler.GetValue("SwKey.ToolTipOK", Globals.GetInstance().Culture));
	buttonToolTip.SetToolTip( this.cmdCancel, ResourceHandler.GetValue("SwKey.ToolTipCancel", Globals.GetInstance().Culture));
				
                Common.Logger.GetInstance().Log("Loaded the ToolTips", "ShowToolTips", "UIRegistration");
			}
			catch(Exception exp)
			{
				// A failure here is only logged, so the form still works without tooltips.
				Common.Logger.GetInstance().Log("Error :" + exp.Message ,"ShowToolTips","UIRegistration");
			}
		}

		/// <summary>
		/// Validates the entered software key
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdOKClick(object sender, System.EventArgs e)
		{
			string strKey;
			// Upper-casing with the invariant culture makes the local check and the validator
			// accept a lowercase final letter, such as a key ending in "b".
			strKey=txtSoftwareKey.Text.ToUpper(CultureInfo.InvariantCulture);
			// The local rule is exactly 20 characters with "A" or "B" as the 20th. The length test
			// runs before strKey[19], so short keys never index past the end. Example: a
			// 19-character key fails on length; a 20-character key ending in "C" fails on the last
			// character.
			if((strKey==null)||(strKey.Equals("")|| strKey.Length!=20
				|| (strKey[19]!= 'A' && strKey[19]!= 'B')))
			{
				Common.Logger.GetInstance().Log("Key Entered Not Correct","CheckSWKey","Login");

				MessageBox.Show(ResourceHandler.GetValue("SwKey.InvalidKey", Globals.GetInstance().Culture), 
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtSoftwareKey.Text="";
				txtSoftwareKey.Focus();
				// Both flags are cleared after a local rejection. The form stays open with focus
				// back in the emptied key box.
				m_bSuccess = false;
				m_bCheckSuccess = false;
			}
			else
			{
				BORegistration objBORegistration =new BORegistration();
				int inRetVal=0;
				VOKey objKeyDetails = new VOKey();
				objKeyDetails.SoftwareNumber = txtInstallationDongleNo.Text;
				objKeyDetails.Version = txtVersion.Text;
				VORegistry objVORegistry = null;

                string strDongleNumber = null;
                // FindDongleOnServer fills strDongleNumber by reference. strSelectedKey is
                // replaced only when it returns 0; otherwise the string "0" is passed on to the
                // validator.
                int intReturnValue = new BOUtilities().FindDongleOnServer(ref strDongleNumber);
                string strSelectedKey = "0";

                if (intReturnValue == 0)
                {
                    // BOLogin.DongleNumber turns the found dongle number into the key string
                    // passed to the validator.
                    strSelectedKey = new BOLogin().DongleNumber(strDongleNumber);
                }
                // The validator returns a status code and fills objVORegistry by reference; the
                // code below reads both.
                inRetVal = objBORegistration.ValidateSoftwareKey(strKey, true, ref objVORegistry, strSelectedKey);

				// Failure means a negative code or no registry object. A non-negative code with a
				// null object therefore falls into the final generic branch.
				if (inRetVal <0 || objVORegistry == null  )
				{
					// Each known negative code gets its own log text and message. Codes -200,
					// -140, -121 and -125 also clear dsKeyScreen1, which empties the loaded data
					// set while the text boxes keep the values already copied from it.
					if(inRetVal == -200)
					{
						dsKeyScreen1.Clear();
						Common.Logger.GetInstance().Log("Software is of different version","CheckSWKey","Login");
					
                        MessageBox.Show(ResourceHandler.GetValue("Login.VersionRelease", Globals.GetInstance().Culture), 
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
                    //Demo key entered has already expired
					else if( (inRetVal == -140) )
					{
						dsKeyScreen1.Clear();
						Common.Logger.GetInstance().Log("Software Number demo is Not Correct","CheckSWKey","Login");

                        MessageBox.Show(ResourceHandler.GetValue("Login.DemoWrong", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if( inRetVal == -121)
					{
						dsKeyScreen1.Clear();
						Common.Logger.GetInstance().Log("Software is valid from a later date","CheckSWKey","Login");
					
                        MessageBox.Show(ResourceHandler.GetValue("Login.SoftwareValidLater", Globals.GetInstance().Culture), 
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else if( inRetVal == -125)
					{
						dsKeyScreen1.Clear();
						Common.Logger.GetInstance().Log("Error saving registration details, may be the software was registered earlier","CheckSWKey","Login");
					
                        MessageBox.Show(ResourceHandler.GetValue("SwKey.SaveError", Globals.GetInstance().Culture), 
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if (inRetVal == -112)
					{
						// Codes -112 and -108 log and show a message but leave dsKeyScreen1
						// untouched.
						Common.Logger.GetInstance().Log("Key Entered Not Correct","CheckSWKey","Login");
					
                        MessageBox.Show(ResourceHandler.GetValue("SwKey.InvalidKey", Globals.GetInstance().Culture), 
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(inRetVal == -108)
					{
						Common.Logger.GetInstance().Log("Key Entered is Not Correct or Dongle is Not Attached","CheckSWKey","Login");
					
                        MessageBox.Show(ResourceHandler.GetValue("SoftwareKeyPopup.IncorrectBasicPKey", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else 
					{
						// Any other negative code, or a null registry object with a non-negative
						// code, gets the generic invalid-key message and no log entry.
						MessageBox.Show(ResourceHandler.GetValue("SwKey.InvalidKey", Globals.GetInstance().Culture), 
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// Every validation failure empties the key box, returns focus to it and clears
					// both flags, leaving the dialog open for another try.
					txtSoftwareKey.Text="";
					txtSoftwareKey.Focus();
					m_bSuccess = false;
					m_bCheckSuccess = false;
				}
				else
				{
					// The key type is copied into Globals before closing so the rest of the
					// application can read it after the dialog ends.
					Globals.GetInstance().KeyType = objVORegistry.KeyType;
					// m_bCheckSuccess must be set before Close, because Close raises Closing at
					// once and cmdClosing would otherwise turn m_bSuccess back to false.
					m_bCheckSuccess = true;
					m_bSuccess = true;
					this.Close() ;
				}
			}
		}

		/// <summary>
		/// Sets the flag if operation is canceled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// m_bSuccess is cleared here before Close, so the result is failure whatever
			// cmdClosing then finds.
			m_bSuccess = false;
			this.Close();
		}

		/// <summary>
		/// Draws the screen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnlSoftwareKey_Paint(object sender, System.Windows.Forms.PaintEventArgs e)  //07-Sep-05: CR modified for Software key
		{
		}

		/// <summary>
		/// Reads the dongle for the various parameters reqd for screen & also informs user if no dongle or dongle is corrupted
		/// </summary>
		private void ReadromDB() 
		{
			int retval;
			// Each call replaces dsKeyScreen1 with a new DataSet, which GetKeyDetails fills by
			// reference for module "1".
			dsKeyScreen1 =new System.Data.DataSet();
			BOUtilities objBOUtilities = new BOUtilities();
			// The return value is stored but not checked. The lines below need table KT_MODULE to
			// exist with at least one row; otherwise indexing throws, and the exception leaves the
			// constructor.
			retval=objBOUtilities.GetKeyDetails("1",ref dsKeyScreen1);

				
				// Only the first row of KT_MODULE is read; any further rows are ignored.
				this.txtModuleId.Text=Convert.ToString(dsKeyScreen1.Tables["KT_MODULE"].Rows[0]["KF_MODULE_ID"]);
				this.txtInstallationDongleNo.Text=Convert.ToString(dsKeyScreen1.Tables["KT_MODULE"].Rows[0]["KF_SOFTWARE_NUMBER"]);
				this.txtVersion.Text=Convert.ToString(dsKeyScreen1.Tables["KT_MODULE"].Rows[0]["KF_VERSION"]);

				//Retrieve the installation date from ds and convert it into DateTime format
				strInstDate = Convert.ToString(dsKeyScreen1.Tables["KT_MODULE"].Rows[0]["KF_INSTALL_DATE"]);
				// Convert.ToDateTime(string) parses with the current culture, so the stored text
				// must be readable in it. An empty value, which is what a database null becomes
				// after Convert.ToString, throws a FormatException.
				dtInstDate =Convert.ToDateTime(strInstDate);
				
				//Assignment to installation date text field to locale format using DateToString method of CommonFunctions class
				//i.e Method assist to convert it from US to locale format
				this.txtInstallationDate.Text = CommonFunctions.DateToString(dtInstDate);
				// The description is not shown raw. It is the localized resource found under
				// "Module." plus KF_MODULE_NAME, so each module name needs a matching resource
				// entry.
				this.txtDescription.Text=ResourceHandler.GetValue("Module."+ Convert.ToString(dsKeyScreen1.Tables["KT_MODULE"].Rows[0]["KF_MODULE_NAME"]), Globals.GetInstance().Culture);
			
			
		}
		#endregion

	}
}
