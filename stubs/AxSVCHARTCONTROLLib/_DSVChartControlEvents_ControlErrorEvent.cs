// Stand-in for the chart scanner control's error/state event data (AxSVCHARTCONTROLLib): a code
// and a message, as the control reports them to the page.
namespace AxSVCHARTCONTROLLib
{
	public class _DSVChartControlEvents_ControlErrorEvent
	{
		public int lErrorCode;
		public string szErrorMessage;

		public _DSVChartControlEvents_ControlErrorEvent(int lErrorCode, string szErrorMessage)
		{
			this.lErrorCode = lErrorCode;
			this.szErrorMessage = szErrorMessage;
		}
	}
}
