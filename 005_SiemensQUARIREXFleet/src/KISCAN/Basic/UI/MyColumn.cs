using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// A list view column header that the import wizard pages draw themselves (DrawColumn).
	/// </summary>
	public class MyColumn : ColumnHeader
	{
	}
}
