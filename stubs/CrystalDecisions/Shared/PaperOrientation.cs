// Stand-in for the report engine's PaperOrientation setting (CrystalDecisions.Shared.PaperOrientation),
// with the value the program uses.
namespace CrystalDecisions.Shared
{
	public enum PaperOrientation
	{
		DefaultPaperOrientation
	}
}
