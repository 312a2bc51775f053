// Stand-in for the charting control's SerializationContent setting (Dundas.Charting.WinControl.SerializationContent), with the values the program uses.
namespace Dundas.Charting.WinControl
{
	public enum SerializationContent
	{
		Default
	}
}
