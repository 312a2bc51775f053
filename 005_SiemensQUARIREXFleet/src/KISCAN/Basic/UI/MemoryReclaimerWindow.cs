using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Small window that MainWindow.SetWorkingSet creates while the main window is minimized on the
	/// non-admin path, so that the process's working set is trimmed; MainWindow disposes it again.
	/// </summary>
	public class MemoryReclaimerWindow : System.Windows.Forms.Form
	{
		public MemoryReclaimerWindow()
		{
			Logger.GetInstance().Log("Enter Function", "MemoryReclaimerWindow", "MemoryReclaimerWindow.cs");
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(0, 0);
			this.Size = new Size(1, 1);
			this.Name = "MemoryReclaimerWindow";
			this.Text = ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture);
		}
	}
}
