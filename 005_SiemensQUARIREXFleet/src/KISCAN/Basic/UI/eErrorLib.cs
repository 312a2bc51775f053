namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Result codes a page tests and hands to ErrorHandler.GetErrorMessage.
	/// </summary>
	public class eErrorLib
	{
		public enum eResult
		{
			OK = 0,
			/// <summary>A list could not be loaded (message ErrorCode.-152).</summary>
			FailedToRetrieveAllCommentsOnCountry = -152
		}
	}
}
