// Stand-in for the report engine's PaperSource setting (CrystalDecisions.Shared.PaperSource),
// with the value the program uses.
namespace CrystalDecisions.Shared
{
	public enum PaperSource
	{
		Upper
	}
}
