// Stand-in for the charting control's ChartAreaCollection (Dundas.Charting.WinControl.ChartAreaCollection): the chart's ChartArea objects in order.
using System;
using System.Collections.ObjectModel;

namespace Dundas.Charting.WinControl
{
	public class ChartAreaCollection : Collection<ChartArea>
	{
		public ChartArea this[string name]
		{
			get
			{
				foreach (ChartArea item in this)
				{
					if (item.Name == name)
					{
						return item;
					}
				}
				throw new ArgumentException("No ChartArea named " + name);
			}
		}
	}
}
