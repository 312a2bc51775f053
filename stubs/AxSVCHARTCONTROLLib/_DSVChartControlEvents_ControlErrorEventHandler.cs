// Stand-in for the chart scanner control's error/state event handler (AxSVCHARTCONTROLLib).
namespace AxSVCHARTCONTROLLib
{
	public delegate void _DSVChartControlEvents_ControlErrorEventHandler(object sender, _DSVChartControlEvents_ControlErrorEvent e);
}
