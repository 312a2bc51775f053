namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Return values of the site list's business calls. RetKeyViolation is the 1 that
	/// CheckDriverAssigned returns when drivers still use the site; the failures are
	/// ErrorHandler codes.
	/// </summary>
	public enum ReturnType
	{
		RetSuccess = 0,
		RetKeyViolation = 1,
		/// <summary>The record could not be deleted.</summary>
		RetDelFailure = -171,
		/// <summary>The list could not be loaded.</summary>
		RetDataNotFound = -152
	}
}
