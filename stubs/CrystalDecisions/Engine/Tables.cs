// Stand-in for the report engine's Tables class (CrystalDecisions.CrystalReports.Engine.Tables).
// The program only declares fields of this type, so it has no members.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class Tables
	{
	}
}
