namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// The kind of master data change that a change notice reports.
	/// </summary>
	public enum DataChangeStatus
	{
		USER_GROUP_ADD,
		USER_GROUP_EDIT,
		USER_GROUP_DELETE
	}
}
