namespace Siemens.QUARIREX.Fleet.DORLEVAN.Common
{
	/// <summary>
	/// The DORLEVAN pages' name for Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog.
	/// </summary>
	public class DateDialog : Siemens.QUARIREX.Fleet.KISCAN.Common.DateDialog
	{
		public DateDialog()
		{
		}
	}
}
