// Stand-in for the report engine's Table class (CrystalDecisions.CrystalReports.Engine.Table).
// The program only declares fields of this type, so it has no members.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class Table
	{
	}
}
