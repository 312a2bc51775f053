// Stand-in for the report engine's PaperSize setting (CrystalDecisions.Shared.PaperSize),
// with the value the program uses.
namespace CrystalDecisions.Shared
{
	public enum PaperSize
	{
		DefaultPaperSize
	}
}
