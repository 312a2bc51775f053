namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// ErrorHandler codes the pages raise themselves.
	/// </summary>
	public enum ExceptionConstants
	{
		/// <summary>The driver list could not be loaded.</summary>
		NO_DRIVERS = -161
	}
}
