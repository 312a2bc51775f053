// Stand-in for the charting control's ChartValueTypes setting (Dundas.Charting.WinControl.ChartValueTypes), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum ChartValueTypes
	{
		Time
	}
}
