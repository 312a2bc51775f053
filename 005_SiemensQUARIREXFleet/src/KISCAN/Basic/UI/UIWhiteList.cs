/*
 * Runs a whitelist send to terminals on a background thread and shows its progress in a message
 * list, with one button that first cancels and then closes. The constructor creates the window
 * handle and starts the worker at once, so the transfer runs before the dialog is shown. The
 * worker passes the two reset events and the list view to BOUtilities.SendWhiteListToTerminals
 * and, when that returns, posts ShowOkButton to the UI thread. Cancel sets the stop event and
 * waits for the stopped event while pumping messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UIWhiteList.
    /// </summary>
    public class UIWhiteList : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdOKCancel;
        private System.Windows.Forms.ListView lstMessages;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        /// <summary>
        /// Started by the constructor and ended through StopThread or by finishing its send.
        /// </summary>
        private System.Threading.Thread m_WorkerThread;
        /// <summary>
        /// Set by StopThread to ask the send to stop.
        /// </summary>
        private System.Threading.ManualResetEvent m_EventStopThread;
        /// <summary>
        /// StopThread waits on this event to learn that the send has stopped.
        /// </summary>
        private System.Threading.ManualResetEvent m_EventThreadStopped;
        private void InitializeComponent()
        {
            this.cmdOKCancel = new System.Windows.Forms.Button();
            this.lstMessages = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // cmdOKCancel
            // 
            this.cmdOKCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdOKCancel.Location = new System.Drawing.Point(152, 368);
            this.cmdOKCancel.Name = "cmdOKCancel";
            this.cmdOKCancel.Size = new System.Drawing.Size(80, 32);
            this.cmdOKCancel.TabIndex = 1;
            this.cmdOKCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdOKCancel.Click += new System.EventHandler(this.cmdOKCancel_Click);
            // 
            // lstMessages
            // 
            this.lstMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader5});
            this.lstMessages.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lstMessages.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lstMessages.FullRowSelect = true;
            this.lstMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstMessages.HoverSelection = true;
            this.lstMessages.Location = new System.Drawing.Point(0, 0);
            this.lstMessages.MultiSelect = false;
            this.lstMessages.Name = "lstMessages";
            this.lstMessages.Size = new System.Drawing.Size(400, 360);
            this.lstMessages.TabIndex = 10;
            this.lstMessages.View = System.Windows.Forms.View.Details;
            this.columnHeader5.Text = "Messages";
            this.columnHeader5.Width = 400;
            // 
            // UIWhiteList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(394, 408);
            this.ControlBox = false;
            this.Controls.Add(this.lstMessages);
            this.Controls.Add(this.cmdOKCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIWhiteList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TIS-Office";
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Handles for adding components to the form
        /// </summary>
        private System.ComponentModel.Container components = null;
   
		#region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
		public UIWhiteList()
		{
			InitializeComponent();

            Icon = new System.Drawing.Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
            cmdOKCancel.Image =new Bitmap(Globals.GetInstance().IconLocation + "Cancel.ico");

            AutoScale = true;
            float widthRatio=0;
            float heightRatio=0;

            // Holds pixel sizes until divided below, so a 1600x1200 screen scales the form by 2 in
            // both directions against the 800x600 layout.
            widthRatio = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            heightRatio = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            this.Scale(widthRatio / 800, heightRatio / 600);
		
            // Runs after scaling so the single column follows the list's new width, minus 5.
            this.lstMessages.Columns[0].Width = this.lstMessages.Width - 5;

			this.Refresh();

			this.Text = ResourceHandler.GetValue ("Global.AppName", Globals.GetInstance().Culture);
			m_EventStopThread = new ManualResetEvent(false);
			m_EventThreadStopped = new ManualResetEvent(false);

			// The configured size goes through double before becoming the float point size the
			// Font needs.
			lstMessages.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));			
			cmdOKCancel.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			cmdOKCancel.Text = ResourceHandler.GetValue ("UIWhiteList.Cancel", Globals.GetInstance().Culture);

			// The transfer begins as soon as the dialog is constructed, not when it is shown.
			// The window handle is created here so the worker can marshal its final update to the UI thread.
			IntPtr formHandle = this.Handle;
			m_WorkerThread = new Thread(new ThreadStart(this.StartSendingWhiteList));
			m_WorkerThread.Start();  
		}
  
		#endregion
		#region EventHandlers

        private void cmdOKCancel_Click(object sender, System.EventArgs e)
        {
            // The caption picks the action: if it matches the localized Cancel text, ignoring case
            // and surrounding spaces, the send is stopped; any other caption closes the dialog.
            if(cmdOKCancel.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals(ResourceHandler.GetValue ("UIWhiteList.Cancel", Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim()))
            {
                this.Cursor = Cursors.WaitCursor; 
                // Disabled while StopThread pumps messages, so a second click cannot run this
                // handler again.
                cmdOKCancel.Enabled=false; 
                this.StopThread();
                this.Cursor = Cursors.Default;
                cmdOKCancel.Enabled=true; 
                // After a cancel, the button becomes OK, so the next click closes.
                cmdOKCancel.Image= new Bitmap(Globals.GetInstance().IconLocation + "Ok.ico");
                cmdOKCancel.Text = ResourceHandler.GetValue ("UIWhiteList.Ok", Globals.GetInstance().Culture);
            }
            else
            {
                Close ();
            }
        }

		#endregion

		#region User Defined Functions
         /// <summary>
        /// This function is called to send the whitelist information to all the terminals
        /// </summary>
		private void StartSendingWhiteList()
		{
			try
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "CmdSendWhiteListClick", "UICompanyUtilities.cs");
                BOUtilities buObj = new BOUtilities();
				int returnStatus = buObj.SendWhiteListToTerminals (m_EventStopThread, m_EventThreadStopped, this.lstMessages);
				// BeginInvoke sends the button change to the UI thread without blocking the
				// worker.
				this.BeginInvoke(new MethodInvoker(this.ShowOkButton));
			}
			catch(Exception ex)
			{
				// Errors are shown from the worker thread, and the OK button is then not set.
				MessageBox.Show(ex.Message);
			}
		}

		private void ShowOkButton()
		{
			cmdOKCancel.Image = new Bitmap(Globals.GetInstance().IconLocation + "Ok.ico");
			cmdOKCancel.Text = ResourceHandler.GetValue("UIWhiteList.Ok", Globals.GetInstance().Culture);
		}

		private void StopThread()
		{
			if (this.m_WorkerThread != null)
			{
				if (m_WorkerThread.IsAlive)
				{
					m_EventStopThread.Set();
					while(m_WorkerThread.IsAlive)
					{
						ManualResetEvent[] eventSet = new ManualResetEvent[1];
						eventSet[0] =m_EventThreadStopped;

						// Waits at most 100 ms per pass, so the loop also ends once the thread is
						// no longer alive.
						if (ManualResetEvent.WaitAll(eventSet, 100, true) == true)
						{
							break;
						}
						else
						{
							// Keeps the dialog painting and handles queued calls such as
							// ShowOkButton while waiting.
							Application.DoEvents();
						}
					}
				}
			}
		}
		
		#endregion
	}
}
