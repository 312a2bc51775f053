namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Values that the business objects pass with their change notices.
	/// </summary>
	public class Constants
	{
		/// <summary>The change was made on a master data page (as a number in text).</summary>
		public const string CHANGE_FROMPAGE_VALUE = "1";
	}
}
