// Stand-in for the charting control's LegendStyle setting (Dundas.Charting.WinControl.LegendStyle), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum LegendStyle
	{
		Column
	}
}
