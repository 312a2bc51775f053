// Stand-in for the chart scanner control's analyser event data (AxSVCHARTCONTROLLib): the port
// the chart analyser is found on, 0 when none is.
namespace AxSVCHARTCONTROLLib
{
	public class _DSVChartControlEvents_ChartAnalyzerEvent
	{
		public int port;

		public _DSVChartControlEvents_ChartAnalyzerEvent(int port)
		{
			this.port = port;
		}
	}
}
