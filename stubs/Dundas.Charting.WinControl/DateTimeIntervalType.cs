// Stand-in for the charting control's DateTimeIntervalType setting (Dundas.Charting.WinControl.DateTimeIntervalType), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum DateTimeIntervalType
	{
		Auto,
		Milliseconds,
		Seconds
	}
}
