// Stand-in for the report engine's Database class (CrystalDecisions.CrystalReports.Engine.Database).
// The program only declares fields of this type, so it has no members.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class Database
	{
	}
}
