namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// How passive time counts for breaks under the working time directive: 0 when passive
	/// time counts as work time (only resting is a break), 1 when it counts as rest.
	/// </summary>
	public enum BreakModes
	{
		PassiveAsWorkTime = 0,
		PassiveAsRestTime = 1
	}
}
