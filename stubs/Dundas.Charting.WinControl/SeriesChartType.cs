// Stand-in for the charting control's SeriesChartType setting (Dundas.Charting.WinControl.SeriesChartType), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum SeriesChartType
	{
		Line
	}
}
