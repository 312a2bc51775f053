namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Rejections of DBLogin.ValidateLogin, as the login screen tells them apart (3 is an expired user and 4 a wrong password).
	/// </summary>
	public enum VALIDATION
	{
		INVALID_COMPANY = 1,
		INVALID_USER = 2
	}
}
