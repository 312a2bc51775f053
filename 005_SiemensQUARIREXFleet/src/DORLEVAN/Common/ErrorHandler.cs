namespace Siemens.QUARIREX.Fleet.DORLEVAN.Common
{
	/// <summary>
	/// The DORLEVAN pages' name for Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler: one class, so
	/// both product lines share its members (and, where it keeps any, its state).
	/// </summary>
	public class ErrorHandler : Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler
	{
		protected ErrorHandler()
		{
		}
	}
}
