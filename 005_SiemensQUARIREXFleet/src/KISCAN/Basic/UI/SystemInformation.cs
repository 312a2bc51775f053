// Opens the operating system's own system information tool (msinfo32), as the system
// information page's link asks. A host program: where the tool is not there, the failure is logged.
using System;
using System.Diagnostics;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Starts the system information tool when it is made.
	/// </summary>
	public class SystemInformation
	{
		public SystemInformation()
		{
			Logger.GetInstance().Log("Opening system information", "SystemInformation", "SystemInformation");
			try
			{
				Process.Start("msinfo32.exe");
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message, "SystemInformation", "SystemInformation");
			}
		}
	}
}
