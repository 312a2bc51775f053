// Stand-in for the charting control's ArrowsType setting (Dundas.Charting.WinControl.ArrowsType), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum ArrowsType
	{
		Triangle
	}
}
