namespace Siemens.QUARIREX.Fleet.DORLEVAN.Common
{
	/// <summary>
	/// The DORLEVAN pages' name for Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser.
	/// </summary>
	public class FolderBrowser : Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser
	{
		public FolderBrowser()
		{
		}
	}
}
