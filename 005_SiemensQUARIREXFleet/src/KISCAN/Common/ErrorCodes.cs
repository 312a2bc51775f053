namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Return codes of the data layer's save, update and import methods. Success is 0 (under
	/// three names); the negative codes are those the pages test for and ErrorHandler words.
	/// </summary>
	public enum ErrorCodes
	{
		Success = 0,
		SUCCESSFUL_OPERATION = 0,
		ERR_NONE = 0,
		UnknownError = -1,
		/// <summary>The DTCO is already assigned to another vehicle.</summary>
		DTCO_EXISTS = -199,
		/// <summary>The record was deleted by another user.</summary>
		DB_DELETED = -200,
		/// <summary>The record was changed by another user since it was read.</summary>
		DB_DATA_CHANGED = -201,
		/// <summary>The driver could not be assigned.</summary>
		updateFailed = -614,
		/// <summary>The chart lies before the driver's hiring date.</summary>
		HIRING_DATE = -615,
		/// <summary>Shifted charts would overlap.</summary>
		ChartOverlap = -620,
		/// <summary>An option value the method does not know.</summary>
		INVALID_OPTION = -621,
		/// <summary>The download was changed by another user since it was read.</summary>
		concurrency_Problem = -622
	}
}
