/*
 * Builds a menu screen inside panels owned by a main window rather than in this form's own
 * designer panels. AttachToContentPanel clears those panels, then fills the content panel with one
 * button per module read through BOMasterData plus a Return button, or hands the panels to the
 * login screen when no user is logged in. Every button shares one click handler, which reads a
 * registry value and then shows the company utilities screen, clears the panels for utility-only
 * access, or builds the main screen. AttachToContentPanel must run before any click, since the
 * handler relies on the window and panels it stores.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIMainApplicationMenu.
	/// </summary>
	public class UIMainApplicationMenu : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlContentNavBar;
        private System.Windows.Forms.Panel pnlCountryIdentifier;
        /// <summary>
        /// Number of module buttons to build, parsed from the application info string.
        /// </summary>
        private int m_intModule;
        /// <summary>
        /// Holds only the button created most recently; earlier buttons are reachable only through
        /// the content panel.
        /// </summary>
        private System.Windows.Forms.Button cmdModule;
        private MainWindow appWindow;
        private MainWindow m_AppWindow;

        private BOMasterData m_DetailsBO = new BOMasterData();
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UIMainApplicationMenu()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Stores the caller's window and panels in the fields, so the designer-created panels are
		/// no longer used by later calls or by the click handler.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
            
			m_AppWindow = inAppWindow;

			pnlCountryIdentifier = inPanelCountryIdentifier;
			pnlContentNavBar = inPanelContentNavigation;
			pnlContent = inPanelContent; 

			// All three panels are emptied first so no controls from the previous screen remain
			// beside the new buttons.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.ResumeLayout();

			string strAppModules = "";
			string strAppDisplay = "";

			//Read Modules from Database. 
			//Database can have 4 Modules Defined ie: 1-Utilities;2-Installation;3-Check;4-Download(TIS)
			
			m_DetailsBO.GetAppInfo(ref strAppModules);

            //if statement added for the Utility only option 
            if ((!string.IsNullOrEmpty(strAppModules)) && (strAppModules == "0"))
            {
                // The main window menu is enabled only when the module setting is exactly "0"; any
                // other value, empty included, disables it.
                m_AppWindow.EnableMenu(true);
            }
            else
            {
                m_AppWindow.EnableMenu(false);
            }

			// An empty, non-numeric or out-of-range value is taken as 0.
			// The value "0" parses to 0, so no module buttons are built, only Return.
			if (!int.TryParse(strAppModules, out m_intModule))
			{
				m_intModule = 0;
			}
			
            // Add an option to return to the previous screen
            const int optionSpacing = 120;
			const int xPos = 192;                       // left
			// Buttons stack downward in steps of 120; with three modules they sit at y 80, 200 and
			// 320, and Return at 440.
			int yPos = 80;                              // top

            // When not logged in, the login screen takes over the panels and no module buttons are
            // added.
            if (Globals.GetInstance().NotLoggedIn)
            {
                // Login required                                                                                      
                UICompanyUtilities LoginScreen = new UICompanyUtilities(true);
                LoginScreen.AttachToContentPanel(m_AppWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
            }
            else
            {
                for (int i = 1; i <= m_intModule; i++)
                {
                    // A module whose lookup or button creation throws shows its message and skips
                    // the y step, so the next button takes its place.
                    try
                    {
                        string strModule = i.ToString();
                        // The module number is passed as text and the display name comes back in
                        // strAppDisplay, which becomes the button caption.
                        m_DetailsBO.GetAppName(ref strModule, ref strAppDisplay);
                        addButton(strAppDisplay, xPos, yPos);
                        yPos = yPos + optionSpacing;
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show(exp.Message.ToString());
                    }

                }

                addButton("Return", xPos, yPos);
            }
		}

		/// <summary>
		/// Creates a 304 by 56 button at the given position in the content panel, wired to the
		/// shared click handler.
		/// </summary>
		private void addButton(string cmdButton, int x, int y)
		{
			cmdModule = new System.Windows.Forms.Button();
			cmdModule.BackColor = System.Drawing.SystemColors.Control;
            cmdModule.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(177)));
			cmdModule.Location = new System.Drawing.Point(x, y);
			// Every button gets the same Name, so buttons cannot be told apart by name.
			cmdModule.Name = "cmdBasicModule";
			cmdModule.Size = new System.Drawing.Size(304, 56);
			cmdModule.TabIndex = 0;
			cmdModule.Text = cmdButton;
			cmdModule.Click += new System.EventHandler(this.cmdModule_Click);

			pnlContent.Controls.Add(cmdModule);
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
            this.pnlCountryIdentifier = new System.Windows.Forms.Panel();
            this.pnlContentNavBar = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlCountryIdentifier
            // 
            this.pnlCountryIdentifier.Location = new System.Drawing.Point(0, 0);
            this.pnlCountryIdentifier.Name = "pnlCountryIdentifier";
            this.pnlCountryIdentifier.Size = new System.Drawing.Size(1032, 72);
            this.pnlCountryIdentifier.TabIndex = 0;
            // 
            // pnlContentNavBar
            // 
            this.pnlContentNavBar.Location = new System.Drawing.Point(0, 72);
            this.pnlContentNavBar.Name = "pnlContentNavBar";
            this.pnlContentNavBar.Size = new System.Drawing.Size(872, 100);
            this.pnlContentNavBar.TabIndex = 1;
            this.pnlContentNavBar.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContentNavBar_Paint);
            // 
            // pnlContent
            // 
            this.pnlContent.Location = new System.Drawing.Point(0, 176);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(1040, 568);
            this.pnlContent.TabIndex = 2;
            this.pnlContent.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContent_Paint);
            // 
            // UIMainApplicationMenu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1016, 741);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlContentNavBar);
            this.Controls.Add(this.pnlCountryIdentifier);
            this.Name = "UIMainApplicationMenu";
            this.Text = "UIMainApplicationMenu";
            this.Load += new System.EventHandler(this.UIMainApplicationMenu_Load);
            this.ResumeLayout(false);

        }

		#endregion

		private void pnlContent_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		private void cmdModule_Click(object sender, System.EventArgs e)
        {
            // This read is outside the try, so an exception from it leaves the handler; a null
            // result makes Equals throw inside the try, and the click then does nothing.
            string strCompStatus = RegistryHandler.ReadValueLM("CompanyDetailsEntered", "SOFTWARE\\QUARIREX\\TISOffice\\Basic");
			try
            {
                // "N" sends the user to the company utilities screen before any module can open.
                if (strCompStatus.Equals("N"))
                {
                    UICompanyUtilities uicompanyUtilities = new UICompanyUtilities(true);
					uicompanyUtilities.AttachToContentPanel(m_AppWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
				}
                else
                {
					// With utility-only access the panels are cleared and only the main window
					// menu is enabled.
					if (Globals.GetInstance().OnlyAccessUtility)
					{
						pnlCountryIdentifier.SuspendLayout();
						pnlCountryIdentifier.Controls.Clear();
						pnlCountryIdentifier.ResumeLayout();

						pnlContent.SuspendLayout();
						pnlContent.Controls.Clear();
						pnlContent.ResumeLayout();

						pnlContentNavBar.SuspendLayout();
						pnlContentNavBar.Controls.Clear();
						pnlContentNavBar.ResumeLayout();
						m_AppWindow.EnableMenu(true);
						return;
					}
					
					// The UIMainScreen constructor is given the panels to work in; the instance
					// itself is not kept.
					UIMainScreen uimainscreen = new UIMainScreen(m_AppWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
				}
			}
            catch (Exception)
            {
            }
			
		}

		private void UIMainApplicationMenu_Load(object sender, System.EventArgs e)
		{
		}

		private void pnlContentNavBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
	}
}
