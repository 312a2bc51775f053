namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Return codes of DBLogin. Success is 0; every failure is negative, which the login treats as a database error.
	/// </summary>
	public enum SYSPARAMETERS
	{
		DEFAULT_DB_SUCCESS = 0,
		DBERROR = -1,
		DEFAULT_OPER_CODE_NULL = -2,
		DEFAULT_ACCOUNT_ID_NULL = -3,
		DEFAULT_ROLE_CODE_NULL = -4,
		DEFAULT_LOGIN_ERROR = -5,
		DEFAULT_LOGOFF_ERROR = -6
	}
}
