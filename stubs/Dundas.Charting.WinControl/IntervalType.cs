// Stand-in for the charting control's IntervalType setting (Dundas.Charting.WinControl.IntervalType), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum IntervalType
	{
		Minutes
	}
}
