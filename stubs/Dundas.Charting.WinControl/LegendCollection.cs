// Stand-in for the charting control's LegendCollection (Dundas.Charting.WinControl.LegendCollection): the chart's Legend objects in order.
using System;
using System.Collections.ObjectModel;

namespace Dundas.Charting.WinControl
{
	public class LegendCollection : Collection<Legend>
	{
		public Legend this[string name]
		{
			get
			{
				foreach (Legend item in this)
				{
					if (item.Name == name)
					{
						return item;
					}
				}
				throw new ArgumentException("No Legend named " + name);
			}
		}
	}
}
