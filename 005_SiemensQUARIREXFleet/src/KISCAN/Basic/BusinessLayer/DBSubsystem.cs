namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// The part of the master data that a change notice is about.
	/// </summary>
	public enum DBSubsystem
	{
		Vehicle
	}
}
