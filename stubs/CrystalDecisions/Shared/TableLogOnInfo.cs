// Stand-in for the report engine's TableLogOnInfo class (CrystalDecisions.Shared.TableLogOnInfo).
// The program only declares and creates values of this type, so it has no members.
namespace CrystalDecisions.Shared
{
	public class TableLogOnInfo
	{
	}
}
