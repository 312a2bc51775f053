// Stand-in for the charting control's LegendTableStyle setting (Dundas.Charting.WinControl.LegendTableStyle), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum LegendTableStyle
	{
		Wide
	}
}
