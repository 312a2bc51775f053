namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Return codes of the vehicle, vehicle group and licence methods of DBMaster, as the pages
	/// and DBMaster's own callers test them.
	/// </summary>
	public enum RetCode
	{
		SUCCESS = 0,
		VehList_RETRIEVED = 0,
		VehList_NOT_Retrieved = -169,
		VEHICLE_NOT_DELETED = -170,
		FAULTS_NOT_DELETED = -170,
		vehicle_ASSIGNED = -171,
		/// <summary>The group was removed by another user.</summary>
		NOT_EXISTS = -200,
		/// <summary>The group was changed by another user since it was read.</summary>
		EXISTS = -201,
		/// <summary>The licence was removed by another user.</summary>
		LICENSE_NOT_EXISTS = -203,
		/// <summary>The licence was changed by another user since it was read.</summary>
		LICENSE_EXISTS = -204,
		/// <summary>A member vehicle no longer exists (SQL Server error 547).</summary>
		KEY_CONSTRAINT = -205,
		DRV_LICENSE_UPDATE_FAIL = -175,
		PSNLGRP_UPDATE_FAILED = -166,
		VehGrp_UPDATE_FAILED = -207,
		/// <summary>Compared with SqlException.Number: SQL Server's primary key violation.</summary>
		PRIMARYKEY_VIOLATED = 2627
	}
}
