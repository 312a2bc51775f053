// Stand-in for the outside security client library (BRARERIX.Library.Security.Client), which
// can't be had. StructuralParse's CDTCOVUFile only declares a field of this type and never
// calls it, so the stand-in holds no members and checks nothing.
namespace BRARERIX.Library.Security.Client
{
	public class ClientSecurity3
	{
	}
}
