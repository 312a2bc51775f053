namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Return codes of the company and database maintenance. The checks of a new company's database
	/// answer RC_SUCCESS (1, found and set) or RC_NOREC_SAVE (0, not found): InsertCompanyDetails
	/// goes on when checkSiteExists is above 0 and CheckDBAssociated is 0. The negative values are
	/// error codes with their message in ErrorHandler (ErrorCode.&lt;value&gt;).
	/// </summary>
	public enum ReturnValues
	{
		RC_SUCCESS = 1,
		/// <summary>No such record: nothing saved (or the database is not found).</summary>
		RC_NOREC_SAVE = 0,
		/// <summary>The record was changed by another user since it was read: not updated.</summary>
		RC_NOREC_UPD = -972,
		/// <summary>The company could not be updated.</summary>
		RC_COMPANY_UPD = -973,
		/// <summary>The company no longer exists.</summary>
		RC_COMPANY_UPD_NOREC = -974,
		/// <summary>The database could not be checked or created.</summary>
		RC_DB_CREATE = -975,
		/// <summary>The database could not be dropped or updated.</summary>
		RC_DROP_DB = -976
	}
}
