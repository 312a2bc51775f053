// Stand-in for the charting control's StripLinesCollection (Dundas.Charting.WinControl.StripLinesCollection): the chart's StripLine objects in order.
using System;
using System.Collections.ObjectModel;

namespace Dundas.Charting.WinControl
{
	public class StripLinesCollection : Collection<StripLine>
	{	}
}
