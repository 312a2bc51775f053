// Stand-in for the charting control's TickMark (Dundas.Charting.WinControl.TickMark): the tick marks of an axis.
namespace Dundas.Charting.WinControl
{
	public class TickMark : Grid
	{
	}
}
