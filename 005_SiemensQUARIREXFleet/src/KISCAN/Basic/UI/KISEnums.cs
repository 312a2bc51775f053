using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Return codes of the master data saves, grouped by the record they concern, as the vehicle
	/// details page tests them.
	/// </summary>
	public class KISEnums
	{
		public enum General
		{
			/// <summary>The record was deleted by another user.</summary>
			Concurency_Constraint_delete = ErrorCodes.DB_DELETED,
			/// <summary>The record was changed by another user since it was read.</summary>
			Concurency_Constraint = ErrorCodes.DB_DATA_CHANGED
		}

		public enum Vehicle
		{
			/// <summary>The vehicle's site was deleted by another user.</summary>
			SITE_DELETED = -1001
		}

		public enum Equipment
		{
			/// <summary>The DTCO is already assigned to another vehicle.</summary>
			DTCO_EXIST = ErrorCodes.DTCO_EXISTS
		}
	}
}
