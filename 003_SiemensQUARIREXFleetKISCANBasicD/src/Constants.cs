namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Return codes of DBMaster's driver, licence and vehicle updates, as the driver and vehicle
	/// pages test them: -200 the record is gone, -201 it was changed by another user, -203 and
	/// -204 the same for the licence.
	/// </summary>
	public class Constants
	{
		public enum ERROR_CODE
		{
			RECORD_NOT_EXISTS = -200,
			RECORD_DELETED = -201,
			LICENSE_NOT_EXISTS = -203,
			LICENSE_DELETED = -204,
			UPDATE_DRIVER_FAILED = -165,
			UPDATE_VEHICLE_FAILED = -174,
			INSERT_LICENSE_FAILED = -175,
			LICENSE_NUMBER_EXISTS = -175,
			UPDATE_LICENSE_FAILED = -182
		}

		public enum SUCCESS_CODE
		{
			STATUS_SUCCESS = 0
		}

		/// <summary>
		/// What DBMaster.SaveLicense returns on success.
		/// </summary>
		public enum DATABASE_RESULT
		{
			SUCCESS = 0
		}
	}
}
