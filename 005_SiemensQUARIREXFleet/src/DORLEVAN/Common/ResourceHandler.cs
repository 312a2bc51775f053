namespace Siemens.QUARIREX.Fleet.DORLEVAN.Common
{
	/// <summary>
	/// The DORLEVAN pages' name for Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler: one class, so
	/// both product lines share its members (and, where it keeps any, its state).
	/// </summary>
	public class ResourceHandler : Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler
	{
		protected ResourceHandler()
		{
		}
	}
}
