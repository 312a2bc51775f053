/*
 * Declares an empty value object class with only a parameterless constructor.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	public class VOStationSMFileConfiguration
	{
		public VOStationSMFileConfiguration()
		{
		}
	}
}
