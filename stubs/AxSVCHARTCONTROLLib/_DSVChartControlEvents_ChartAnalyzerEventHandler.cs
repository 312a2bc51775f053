// Stand-in for the chart scanner control's analyser event handler (AxSVCHARTCONTROLLib).
namespace AxSVCHARTCONTROLLib
{
	public delegate void _DSVChartControlEvents_ChartAnalyzerEventHandler(object sender, _DSVChartControlEvents_ChartAnalyzerEvent e);
}
