namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Set by a page on MainWindow.CallbackListener; MainWindow calls it before leaving the page
	/// and clicks the control it returns (the page's save button), or nothing when it returns null.
	/// </summary>
	public delegate object CallbackDelegate(object objRetVal);
}
