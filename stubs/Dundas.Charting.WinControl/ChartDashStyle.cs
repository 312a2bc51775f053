// Stand-in for the charting control's ChartDashStyle setting (Dundas.Charting.WinControl.ChartDashStyle), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum ChartDashStyle
	{
		Solid,
		Dot
	}
}
