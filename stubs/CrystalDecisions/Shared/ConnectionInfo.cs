// Stand-in for the report engine's ConnectionInfo class (CrystalDecisions.Shared.ConnectionInfo).
// The program only declares and creates values of this type, so it has no members.
namespace CrystalDecisions.Shared
{
	public class ConnectionInfo
	{
	}
}
