// Stand-in for the charting control's LegendDocking setting (Dundas.Charting.WinControl.LegendDocking), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum LegendDocking
	{
		Bottom
	}
}
