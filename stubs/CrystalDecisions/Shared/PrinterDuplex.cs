// Stand-in for the report engine's PrinterDuplex setting (CrystalDecisions.Shared.PrinterDuplex),
// with the value the program uses.
namespace CrystalDecisions.Shared
{
	public enum PrinterDuplex
	{
		Default
	}
}
