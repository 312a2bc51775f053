// Stand-in for the charting control's GradientType setting (Dundas.Charting.WinControl.GradientType), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum GradientType
	{
		TopBottom
	}
}
