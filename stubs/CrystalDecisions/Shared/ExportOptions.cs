// Stand-in for the report engine's ExportOptions class (CrystalDecisions.Shared.ExportOptions).
// The program names this type only to find a toolbox bitmap, so it has no members.
namespace CrystalDecisions.Shared
{
	public class ExportOptions
	{
	}
}
