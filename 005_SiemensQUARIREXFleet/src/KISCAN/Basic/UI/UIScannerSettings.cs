/*
 * Shows a scanner settings page inside the main window's panels and keeps its four values in the
 * registry under SOFTWARE\QUARIREX\TISOffice\Scanner: scan direction, memory transfer and
 * use-bitmap as 'Y'/'N', and a numeric threshold. The constructor builds the controls, moves them
 * into the panels it is given, registers ReceiveCallback and ResultedCallback with the main
 * window, and then calls LoadParameters to fill the controls from the registry. OK checks the
 * threshold and writes all four values. Cancel reloads them. The char and int fields hold the last
 * loaded or saved values, and ReceiveCallback compares them with the controls to find unsaved
 * edits. The static dirty flag and m_bResult carry that state between the button handlers and the
 * two callbacks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Description for UIScannerSettings.
	/// </summary>
    public class UIScannerSettings
	{
		private System.Windows.Forms.Button m_cmdOk;
		private System.Windows.Forms.Button m_cmdCancel; 
		private System.Windows.Forms.GroupBox m_grpbxScannerDirections;
		private System.Windows.Forms.GroupBox m_grpbxScannerConfigurations;
        private System.Windows.Forms.RadioButton m_optToptoBottom;
		private System.Windows.Forms.RadioButton m_optBottomtoTop;
		private System.Windows.Forms.CheckBox m_chkMemoryTransfer;
		private System.Windows.Forms.CheckBox m_chkUseBitmap;
		private System.Windows.Forms.Label m_lblThreshold;
		private System.Windows.Forms.TextBox m_txtThreshold;
        MainWindow appWindow;

		/// <summary>
		/// Each char holds 'Y' or 'N' as last loaded or saved; for m_cScanDirection, 'Y' means top
		/// to bottom and 'N' bottom to top. A char stays '\0' until a valid value is read, and then
		/// ReceiveCallback skips that field.
		/// </summary>
		private char    m_cScanDirection, m_cMemoryTransfer, m_cUseBitmap;
		/// <summary>
		/// Last loaded or saved threshold. OK only stores values from 1 to 256, but LoadParameters
		/// keeps an out-of-range registry value here while showing 110 in the box.
		/// </summary>
		private int     m_iThreshold;
		/// <summary>
		/// True only after the last OK click wrote all four registry values; ResultedCallback
		/// reports it to the main window.
		/// </summary>
		private bool    m_bResult = false;
		/// <summary>
		/// Static, so all instances share it; the constructor resets it for each new page.
		/// </summary>
		private static bool m_bDirty = false;

        /// <summary>
        /// constructor for creating the UIScannerSettings 
        /// </summary>
        /// <param name="inAppWindow">reference to the components registered with main window</param>        
        /// <param name="inPanelContent">reference to the content panel</param>        
        /// <param name="inPanelContentNavBar">reference to the contentNavBar panel</param>        
        /// <param name="inPanelCountryIdentifier">reference to the CountryIdentifier panel</param>        
		public UIScannerSettings(MainWindow inAppWindow,ref Panel inPanelContent,ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
		{	
            Logger.GetInstance().Log("Creating an Object for the Report Setting", "UIReportSettings", "UIReportSettings.cs");
			this.m_cmdOk					=	new System.Windows.Forms.Button();
			this.m_cmdCancel				=	new System.Windows.Forms.Button();
			this.m_grpbxScannerDirections	=	new System.Windows.Forms.GroupBox();
			this.m_chkMemoryTransfer		=	new System.Windows.Forms.CheckBox();
			this.m_grpbxScannerConfigurations=	new System.Windows.Forms.GroupBox();
			this.m_optToptoBottom			=	new System.Windows.Forms.RadioButton();
			this.m_optBottomtoTop			=	new System.Windows.Forms.RadioButton();
			this.m_chkUseBitmap				=	new System.Windows.Forms.CheckBox();
			this.m_lblThreshold				=	new System.Windows.Forms.Label();
			this.m_txtThreshold				=	new System.Windows.Forms.TextBox();
  
			this.m_grpbxScannerDirections.SuspendLayout();
			this.m_grpbxScannerConfigurations.SuspendLayout();
            this.m_cmdOk.BackColor = System.Drawing.SystemColors.ActiveBorder;
            // Fonts and colours come from the Globals tables keyed by panel name; the cast on the
            // next line needs the stored entry to be a Color.
            this.m_cmdOk.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["ContentNavBar"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_cmdOk.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            // The file name is appended directly, so the icon location must already end with a
            // path separator.
            this.m_cmdOk.Image = new Bitmap(inAppWindow.GetIconLocation()+ "OK.ico");
            this.m_cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdOk.Location = new System.Drawing.Point(8, 9);
			this.m_cmdOk.Name = "m_cmdOk";
            this.m_cmdOk.Size = new System.Drawing.Size(68, 40);
			this.m_cmdOk.TabIndex = 25;
            this.m_cmdOk.Text = ResourceHandler.GetValue("Setting.Ok", Globals.GetInstance().Culture);
            this.m_cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdOk.Click += new System.EventHandler(this.m_cmdOk_Click);
			
            this.m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["ContentNavBar"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
            this.m_cmdCancel.Image = new Bitmap(inAppWindow.GetIconLocation()+ "Cancel.Ico");
            this.m_cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdCancel.Location = new System.Drawing.Point(80, 9);
			this.m_cmdCancel.Name = "m_cmdCancel";
            this.m_cmdCancel.Size = new System.Drawing.Size(68, 40);
			this.m_cmdCancel.TabIndex = 22;
            this.m_cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel", Globals.GetInstance().Culture);
            this.m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
            
			// Child locations below are relative to this group box, not to the content panel.
			this.m_grpbxScannerConfigurations.Controls.AddRange(new System.Windows.Forms.Control[] { m_lblThreshold,m_txtThreshold,this.m_chkMemoryTransfer,this.m_chkUseBitmap});
			this.m_grpbxScannerConfigurations.Location = new System.Drawing.Point(49, 180);
			this.m_grpbxScannerConfigurations.Name = "m_grpbxScannerConfigurations";
			this.m_grpbxScannerConfigurations.Size = new System.Drawing.Size(255, 120);
			this.m_grpbxScannerConfigurations.TabIndex = 36;
			this.m_grpbxScannerConfigurations.TabStop = false;
            this.m_grpbxScannerConfigurations.Text = ResourceHandler.GetValue("Setting.ScannerConfigurations", Globals.GetInstance().Culture);
            this.m_grpbxScannerConfigurations.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["Content"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_grpbxScannerConfigurations.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			this.m_chkMemoryTransfer.Location = new System.Drawing.Point(15, 50);
			this.m_chkMemoryTransfer.Name = "m_chkMemoryTransfer";
			this.m_chkMemoryTransfer.Size = new System.Drawing.Size(195, 24);
			this.m_chkMemoryTransfer.TabIndex = 2;
            this.m_chkMemoryTransfer.Text = ResourceHandler.GetValue("Setting.MemoryTransfer", Globals.GetInstance().Culture);
            this.m_chkMemoryTransfer.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["Content"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_chkMemoryTransfer.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			// Both radio buttons share this group box, so checking one in LoadParameters clears
			// the other.
			this.m_grpbxScannerDirections.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_optToptoBottom,this.m_optBottomtoTop});
			this.m_grpbxScannerDirections.Location = new System.Drawing.Point(49, 45);
			this.m_grpbxScannerDirections.Name = "m_grpbxScannerDirections";
			this.m_grpbxScannerDirections.Size = new System.Drawing.Size(255, 110);
			this.m_grpbxScannerDirections.TabIndex = 35;
			this.m_grpbxScannerDirections.TabStop = false;
            this.m_grpbxScannerDirections.Text = ResourceHandler.GetValue("Setting.ScannerDirection", Globals.GetInstance().Culture);
            this.m_grpbxScannerDirections.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["Content"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_grpbxScannerDirections.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			// Top to bottom is only the default until LoadParameters applies the registry value.
			this.m_optToptoBottom.Checked = true;
			this.m_optToptoBottom.Location = new System.Drawing.Point(15, 30);
			this.m_optToptoBottom.Name = "m_optToptoBottom";
			this.m_optToptoBottom.Size = new System.Drawing.Size(220, 30);
			this.m_optToptoBottom.TabIndex = 1;
			this.m_optToptoBottom.TabStop = true;
            this.m_optToptoBottom.Image = new Bitmap(inAppWindow.GetIconLocation() + "ToptoBot.jpg");
            this.m_optToptoBottom.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_optToptoBottom.Text = ResourceHandler.GetValue("Setting.ToptoBottom", Globals.GetInstance().Culture);
            this.m_optToptoBottom.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["Content"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_optToptoBottom.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			this.m_optBottomtoTop.Checked = false;
			this.m_optBottomtoTop.Location = new System.Drawing.Point(15, 70);
			this.m_optBottomtoTop.Name = "m_optBottomtoTop";
			this.m_optBottomtoTop.Size = new System.Drawing.Size(220, 30);
			this.m_optBottomtoTop.TabIndex = 1;
			this.m_optBottomtoTop.TabStop = true;
            this.m_optBottomtoTop.Image = new Bitmap(inAppWindow.GetIconLocation() + "BottoTop.jpg");
            this.m_optBottomtoTop.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_optBottomtoTop.Text = ResourceHandler.GetValue("Setting.BottomtoTop", Globals.GetInstance().Culture);
            this.m_optBottomtoTop.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["Content"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_optBottomtoTop.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			this.m_chkUseBitmap.Location = new System.Drawing.Point(15, 80);
			this.m_chkUseBitmap.Name = "m_chkUseBitmap";
			this.m_chkUseBitmap.Size = new System.Drawing.Size(155, 24);
			this.m_chkUseBitmap.TabIndex = 6;
			this.m_chkUseBitmap.Text = ResourceHandler.GetValue("Setting.UseBitmap", Globals.GetInstance().Culture);
			this.m_chkUseBitmap.Font					= new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["Content"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_chkUseBitmap.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
            // The label uses the CountryIdentifier font but the ContentNavBar colour.
            this.m_lblThreshold.Font = new System.Drawing.Font(Convert.ToString( Globals.GetInstance().FontName["CountryIdentifier"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lblThreshold.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			this.m_lblThreshold.Location = new System.Drawing.Point(17, 25);
			this.m_lblThreshold.Name = "m_lblThreshold";
            this.m_lblThreshold.Size = new System.Drawing.Size(120, 15);
            this.m_lblThreshold.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Setting.Threshold", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
			
            this.m_txtThreshold.Location = new System.Drawing.Point(140, 25);
            this.m_txtThreshold.Name = "m_txtThreshold";
            this.m_txtThreshold.Size = new System.Drawing.Size(83, 20);
            this.m_txtThreshold.Text = "";
            this.m_txtThreshold.TabIndex = 3;
            // Three characters let values up to 999 reach OK, where the range check rejects
            // anything above 256.
            this.m_txtThreshold.MaxLength = 3;
            this.m_txtThreshold.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), System.Convert.ToSingle(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_txtThreshold.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			
			// Each panel is cleared first so that the controls of the previous page are removed
			// before this page's controls are added.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.AddRange(new System.Windows.Forms.Control[]{m_grpbxScannerConfigurations,m_grpbxScannerDirections});
			inPanelContent.ResumeLayout();

			inPanelContentNavBar.SuspendLayout();
			inPanelContentNavBar.Controls.Clear();
			inPanelContentNavBar.Controls.AddRange(new System.Windows.Forms.Control[]{m_cmdOk,m_cmdCancel});
			inPanelContentNavBar.ResumeLayout();

            // The country identifier panel is only emptied; this page puts nothing in it.
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();

            // From here on, the main window routes its save prompt and result queries to this
            // instance.
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
            inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

            m_bResult=false;
            // The flag is static, so it is reset here so that a previous page's state does not
            // carry into this one.
            m_bDirty=false;

            Globals.GetInstance().HelpContextId =Convert.ToString(Globals.GetInstance().HelpTopics["SSC"]);
			// Runs last because it sets Checked and Text on controls that must already exist.
			LoadParameters();
		}

        
        /// <summary>
        /// Loading the parameters read from Registry.
        /// </summary>
        private void LoadParameters()
        {
            // Records how far the reads got: 0 before ScanDirection, 1 before MemoryTransfer, 2
            // before UseBitmap, 3 before Threshold, 4 after all reads. For example, if the
            // Threshold read throws, the level is 3, the catch writes "110" and the method calls
            // itself again.
            int iCheckLevel = 0;
            try
            {
                iCheckLevel = 0;
                Logger.GetInstance().Log("Loading the registry", "LoadParameters", "UIScannerSettings.cs");
                string strScanDirection = RegistryHandler.ReadValueLM("ScanDirection", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
                iCheckLevel = 1;
                string strMemoryTransfer = RegistryHandler.ReadValueLM("MemoryTransfer", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
                iCheckLevel = 2;
                string strUseBitmap = RegistryHandler.ReadValueLM("UseBitmap", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
                iCheckLevel = 3;
                string strThreshold = RegistryHandler.ReadValueLM("Threshold", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
                iCheckLevel = 4;

                // Convert.ToChar(string) throws unless the string has exactly one character, so a
                // stored "Yes" fails at level 4. The error is then only logged, the later fields
                // stay unloaded and no tooltips are set.
                if ((Convert.ToChar(strScanDirection.ToUpper(CultureInfo.InvariantCulture)) == 'Y') || (Convert.ToChar(strScanDirection.ToUpper(CultureInfo.InvariantCulture)) == 'N'))
                {
                    m_cScanDirection = (Convert.ToChar(strScanDirection.ToUpper(CultureInfo.InvariantCulture)));
                    // The outer test already limits the char to 'Y' or 'N', so one of these
                    // branches always runs.
                    if (m_cScanDirection.Equals('Y'))
                        m_optToptoBottom.Checked = true;
                    else
                        if (m_cScanDirection.Equals('N'))
                            m_optBottomtoTop.Checked = true;
                }
                else
                    MessageBox.Show(ResourceHandler.GetValue("Setting.InvalidValues", Globals.GetInstance().Culture) + " " + ResourceHandler.GetValue("Setting.ScannerDirection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A valid 'Y' or 'N' sets the check box either way. Any other single character
                // only shows an error and leaves the box as it was.
                if ((Convert.ToChar(strMemoryTransfer.ToUpper(CultureInfo.InvariantCulture)) == 'Y') || (Convert.ToChar(strMemoryTransfer.ToUpper(CultureInfo.InvariantCulture)) == 'N'))
                {
                    m_cMemoryTransfer = (Convert.ToChar(strMemoryTransfer.ToUpper(CultureInfo.InvariantCulture)));
                    if (m_cMemoryTransfer.Equals('Y'))
                        m_chkMemoryTransfer.Checked = true;
                    else
                        m_chkMemoryTransfer.Checked = false;
                }
                else
                    MessageBox.Show(ResourceHandler.GetValue("Setting.InvalidValues", Globals.GetInstance().Culture) + " " + ResourceHandler.GetValue("Setting.MemoryTransfer", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                if ((Convert.ToChar(strUseBitmap.ToUpper(CultureInfo.InvariantCulture)) == 'Y') || (Convert.ToChar(strUseBitmap.ToUpper(CultureInfo.InvariantCulture)) == 'N'))
                {
                    m_cUseBitmap = (Convert.ToChar(strUseBitmap.ToUpper(CultureInfo.InvariantCulture)));
                    if (m_cUseBitmap.Equals('Y'))
                        m_chkUseBitmap.Checked = true;
                    else
                        m_chkUseBitmap.Checked = false;
                }
                else
                    MessageBox.Show(ResourceHandler.GetValue("Setting.InvalidValues", Globals.GetInstance().Culture) + " " + ResourceHandler.GetValue("Setting.UseBitmap", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                // A non-numeric threshold leaves the text box unchanged and shows no message.
                if (Validator.CheckNumeric(strThreshold))
                {
                    m_iThreshold = Convert.ToInt32(strThreshold, 10);
                    // For example, a stored 300 shows an error and puts 110 in the box while
                    // m_iThreshold stays 300. ReceiveCallback then sees a difference and offers to
                    // save.
                    if (m_iThreshold > 256 || m_iThreshold < 1)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("Setting.InvalidValues", Globals.GetInstance().Culture) + " " + ResourceHandler.GetValue("Setting.Threshold", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_txtThreshold.Text = "110";
                        m_txtThreshold.Focus();
                    }
                    else
                       m_txtThreshold.Text = Convert.ToString(m_iThreshold);
                }
                // Tooltips are only set up when all four values were processed without an
                // exception.
                ToolTipUsage();
            }
            catch (Exception exc)
            {
                Logger.GetInstance().Log("Error :" + exc.Message, "LoadParameters", "UIScannerSettings.cs");
                if (iCheckLevel == 0)
                {
                    // At level 0 the first read failed, so the Scanner key is created and all four
                    // defaults are written: Y, N, Y and 110.
                    RegistryHandler.CreateSubKeyLM("Scanner", "SOFTWARE\\QUARIREX\\TISOffice");
                    RegistryHandler.WriteValueLM("ScanDirection", "Y", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
                    RegistryHandler.WriteValueLM("MemoryTransfer", "N", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
                    RegistryHandler.WriteValueLM("UseBitmap", "Y", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
                    RegistryHandler.WriteValueLM("Threshold", "110", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
                }
                else if (iCheckLevel == 1)
                {
                    RegistryHandler.WriteValueLM("MemoryTransfer", "N", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
                }
                else if (iCheckLevel == 2)
                {
                    RegistryHandler.WriteValueLM("UseBitmap", "Y", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
                }
                else if (iCheckLevel == 3)
                {
                    RegistryHandler.WriteValueLM("Threshold", "110", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
                }
                // Level 4 means the failure came from parsing, not reading, so writing defaults
                // would not help and there is no retry. At lower levels the method calls itself
                // again, so each missing value gets its default in turn.
                if (iCheckLevel < 4)
                    LoadParameters();

            }
        }

        /// <summary>
        /// Validating the  Parameters and save it in Registry
        /// </summary>
        /// <param name="sender"> the sender object</param>
        /// <param name="e">  the EvenTArgs  </param>
		private void m_cmdOk_Click(object sender, System.EventArgs e)
		{		
			try
			{
                // Cleared first so that any rejected or failed attempt reports false to
                // ResultedCallback.
                m_bResult = false;
                // The checks run in order: empty, then non-numeric, then out of range. Each
                // failure shows its message and returns focus to the box without writing anything.
                if (m_txtThreshold.Text.Trim() == "")
				{	
		
					MessageBox.Show(ResourceHandler.GetValue("Setting.Mandatory", Globals.GetInstance().Culture) ,ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error);
					m_txtThreshold.Focus();
				}
				else if (!Validator.CheckNumericBool(m_txtThreshold.Text.Trim()))
				{
					MessageBox.Show(ResourceHandler.GetValue("Setting.NumericError", Globals.GetInstance().Culture) ,ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error);
					m_txtThreshold.Focus();
				}
				else 
				{
                    // The fields are updated only after the range check passes, so after a
                    // rejected value ReceiveCallback still compares against the stored values.
                    int iThreshold = Convert.ToInt32(m_txtThreshold.Text);

					if (iThreshold >256 || iThreshold <1)
					{
                        // Cleared so that ReceiveCallback decides afresh, from the unchanged
                        // stored values, whether to offer a save.
                        m_bDirty = false;
						MessageBox.Show(ResourceHandler.GetValue("Setting.ThreshError", Globals.GetInstance().Culture) ,ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error);	
						m_txtThreshold.Focus();
					}
					else
					{
                        m_iThreshold = iThreshold;
					// Only one radio button can be checked, so exactly one of these two
					// assignments runs.
					if(m_optToptoBottom.Checked)
						m_cScanDirection = 'Y';
					if(m_optBottomtoTop.Checked)
						m_cScanDirection = 'N';
					if (m_chkMemoryTransfer.Checked)
						m_cMemoryTransfer = 'Y';
					else
						m_cMemoryTransfer = 'N';
					if (m_chkUseBitmap.Checked)
						m_cUseBitmap = 'Y';
					else
						m_cUseBitmap = 'N';
                        // The dirty flag is cleared before the registry writes. If a write
                        // fails, the catch sets the dirty flag again. The result is set only
                        // after all writes succeed.
                        m_bDirty = false;
						// The return codes are OR-ed together, so all four writes are attempted
						// and any nonzero result becomes an exception handled by the catch below.
						int iRet = RegistryHandler.WriteValueLM("ScanDirection",Convert.ToString(m_cScanDirection), "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
						iRet |= RegistryHandler.WriteValueLM("MemoryTransfer",Convert.ToString(m_cMemoryTransfer), "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
						iRet |= RegistryHandler.WriteValueLM("UseBitmap",Convert.ToString(m_cUseBitmap), "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
						iRet |= RegistryHandler.WriteValueLM("Threshold",Convert.ToString(m_iThreshold), "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
						if (iRet != 0)
							throw new Exception("Registry write failed");
                        m_bResult = true;
                        MessageBox.Show(ResourceHandler.GetValue("Setting.Success", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The controls are unchanged since the same derivation above, so these
                        // assignments give the same values.
                        if (m_optToptoBottom.Checked)
                            m_cScanDirection = 'Y';
                        else
                            m_cScanDirection = 'N';

                        if (m_chkMemoryTransfer.Checked)
                            m_cMemoryTransfer = 'Y';
                        else
                            m_cMemoryTransfer = 'N';

                        if (m_chkUseBitmap.Checked)
                            m_cUseBitmap = 'Y';
                        else
                            m_cUseBitmap = 'N';

                        // Normalises the text to the parsed number: " 007" becomes 7 and is shown
                        // as "7", so a later ReceiveCallback compares equal.
                        m_iThreshold = Convert.ToInt32(m_txtThreshold.Text.Trim());
                        m_txtThreshold.Text = Convert.ToString(m_iThreshold);
					}
				}
			}
			catch(Exception exc)
			{       
                // Set so the next ReceiveCallback offers to save again. The char and threshold
                // fields may already hold the new values even though the registry may not.
                m_bDirty = true;               
                Logger.GetInstance().Log("Error :" + exc.Message, "LoadParameters in Registry", "UIScannerSettings.cs");
                MessageBox.Show(ResourceHandler.GetValue("Setting.Invalidsave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

        /// <summary>
        /// To DisplayToolTip.
        /// </summary>
        private void ToolTipUsage()
        {
            try
            {
                // Convert.ToBoolean throws if the Hint setting cannot be converted; the catch then
                // logs the error and shows a message instead of tooltips.
                bool m_bHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (m_bHint)
                {
                    ToolTip toolTip1 = new ToolTip();
                    // Delays are in milliseconds: the tip stays 5 s, appears after 0.2 s and takes
                    // 0.5 s to reappear on another control.
                    toolTip1.AutoPopDelay = 5000;
                    toolTip1.InitialDelay = 200;
                    toolTip1.ReshowDelay = 500;
                    // Shows the tips even when the window is not active.
                    toolTip1.ShowAlways = true;

                    toolTip1.SetToolTip(m_cmdOk, ResourceHandler.GetValue("Setting.OkToolTip", Globals.GetInstance().Culture));
                    toolTip1.SetToolTip(m_cmdCancel, ResourceHandler.GetValue("Setting.CancelToolTip", Globals.GetInstance().Culture));
                }
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "ToolTipUsage", "UIScannerSetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("Setting.ToolTip", Globals.GetInstance().Culture));
            }
        }

        /// <summary>
        /// Reloads the saved settings.
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the EvenTArgs </param>
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
            // Discards edits by clearing the flag and reloading the controls from the registry, so
            // a following ReceiveCallback finds no difference.
            m_bDirty = false;
		    LoadParameters();
		}

        /// <summary>
        /// Handles the callback from content.
        /// </summary>
        /// <param name="objRetVal">object needs to return</param>
        /// <returns>retval with instance or null reference</returns>
        public object ReceiveCallback(object objRetVal)
        {
            // Each bare "else;" closes the inner if, so the following "else if" belongs to the
            // outer char test. Without it, the "else if" would bind to the inner if and the 'N'
            // case would never be checked.
            if (m_cScanDirection == 'Y')
                if (!m_optToptoBottom.Checked)
                    m_bDirty = true;
                else;

            else if (m_cScanDirection == 'N')
                if (!m_optBottomtoTop.Checked)
                    m_bDirty = true;
                else;

            // Same pattern as the direction test: the flag is set when the check box disagrees
            // with the stored 'Y' or 'N'. Tests here only ever set the flag and never clear it.
            if (m_cMemoryTransfer == 'Y')
                if (!m_chkMemoryTransfer.Checked)
                    m_bDirty = true;
                else;

            else if (m_cMemoryTransfer == 'N')
                if (m_chkMemoryTransfer.Checked)
                    m_bDirty = true;
                else;

            if (m_cUseBitmap == 'Y')
                if (!m_chkUseBitmap.Checked)
                    m_bDirty = true;
                else;

            else if (m_cUseBitmap == 'N')
                if (m_chkUseBitmap.Checked)
                    m_bDirty = true;
                else;

            // Non-numeric text always counts as a change. Otherwise the box is compared with
            // m_iThreshold, so after a load that replaced 300 with 110 the page is dirty.
            if (!Validator.CheckNumeric(m_txtThreshold.Text.Trim()))
                m_bDirty = true;

            else if ((m_txtThreshold.Text.Trim() == "") || (m_iThreshold != Convert.ToInt32(m_txtThreshold.Text)))
                m_bDirty = true;

            // The flag may already be set by a failed OK or a stored out-of-range value, even when
            // the controls match.
            if (m_bDirty)
            {
                // Cleared before asking, so the next callback evaluates the controls again from
                // scratch.
                m_bDirty = false;
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo ,MessageBoxIcon.Question)==DialogResult.Yes)
                {
                    // Yes hands the OK button back to the main window; No, or no changes, returns
                    // null.
                    return m_cmdOk;
                }
                else
                {
                    return null;
                }
            }
            else
                return null;	
        }

        /// <summary>
        /// Handles the Resulted callback from content.
        /// </summary>
        /// <param name="objRetVal">object needs to return</param>
        /// <returns>retval with instance or null reference</returns>
        public object ResultedCallback(object objRetVal)
        {
            // Boxed bool: true only if the last OK click saved all values successfully.
            return m_bResult;
        }
    }
}
