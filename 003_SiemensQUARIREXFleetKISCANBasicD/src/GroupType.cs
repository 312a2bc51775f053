namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Group kinds stored in kt_configuration_group.kf_group_type.
	/// </summary>
	public enum GroupType
	{
		VEHICLE = 1,
		DRIVER = 2
	}
}
