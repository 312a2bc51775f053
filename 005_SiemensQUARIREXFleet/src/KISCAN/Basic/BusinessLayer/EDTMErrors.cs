namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Result codes of the dongle calls of BOUtilities (PingDongle, PingDongleKey, FindDongle,
	/// FindDongleOnServer); 0 is success.
	/// </summary>
	public enum EDTMErrors
	{
		LLE_EXEC_SUCCESS = 0,
		LLE_EXEC_FAIL = 1,
		LLE_DONGLE_NOT_FOUND = 2,
		LLE_DONGLE_NUMBER_NULL = 3,
		LLE_DONGLE_PING_FAILS = 4,
		LLE_CANNOT_READ = 5,
		LLE_CANNOT_RELEASE = 6,
		LLE_CLIENT_SERVER_COMM_FAILS = 7,
		LLE_SUPERPRO_PROBLEM = 8
	}
}
