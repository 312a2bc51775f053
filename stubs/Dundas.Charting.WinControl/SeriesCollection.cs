// Stand-in for the charting control's SeriesCollection (Dundas.Charting.WinControl.SeriesCollection).
using System.Collections.ObjectModel;

namespace Dundas.Charting.WinControl
{
	public class SeriesCollection : Collection<Series>
	{
		private Chart m_Chart;

		internal SeriesCollection(Chart chart)
		{
			m_Chart = chart;
		}

		protected override void InsertItem(int index, Series item)
		{
			base.InsertItem(index, item);
			m_Chart.Invalidate();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			m_Chart.Invalidate();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			m_Chart.Invalidate();
		}

		/// <summary>
		/// Adds a new, empty series of that name and hands it back.
		/// </summary>
		public Series Add(string name)
		{
			Series series = new Series(name);
			Add(series);
			return series;
		}
	}
}
