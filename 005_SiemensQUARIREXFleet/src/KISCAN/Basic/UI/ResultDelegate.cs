namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Set by a page on MainWindow.ResultListener; MainWindow calls it after the save click and
	/// stays on the page when it returns false.
	/// </summary>
	public delegate object ResultDelegate(object objRetVal);
}
