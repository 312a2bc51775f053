// Stand-in for the report engine's request context (CrystalDecisions.ReportSource.RequestContext).
// The program only passes it on, so it has no members.
namespace CrystalDecisions.ReportSource
{
	public class RequestContext
	{
	}
}
