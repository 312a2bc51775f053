// Stand-in for the charting control's TitleCollection (Dundas.Charting.WinControl.TitleCollection): the chart's Title objects in order.
using System;
using System.Collections.ObjectModel;

namespace Dundas.Charting.WinControl
{
	public class TitleCollection : Collection<Title>
	{	}
}
