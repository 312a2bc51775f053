// Stand-in for the charting control's DataManipulator (Dundas.Charting.WinControl.DataManipulator).
using System.Collections.Generic;

namespace Dundas.Charting.WinControl
{
	public class DataManipulator
	{
		/// <summary>
		/// Puts the series' points in X order and fills each gap wider than the interval with empty
		/// points one interval apart, so the line breaks where data is missing. The offset is
		/// taken from the first point.
		/// </summary>
		public void InsertEmptyPoints(double interval, IntervalType intervalType, double offset, IntervalType offsetType, Series series)
		{
			double dStep = interval * IntervalDays(intervalType);
			if (dStep <= 0 || series.Points.Count < 2)
			{
				return;
			}
			List<DataPoint> points = new List<DataPoint>(series.Points);
			points.Sort(delegate(DataPoint a, DataPoint b) { return a.XValue.CompareTo(b.XValue); });
			series.Points.Clear();
			for (int i = 0; i < points.Count; i++)
			{
				series.Points.Add(points[i]);
				if (i + 1 < points.Count)
				{
					for (double x = points[i].XValue + dStep; x < points[i + 1].XValue; x += dStep)
					{
						DataPoint empty = new DataPoint(x, 0);
						empty.Empty = true;
						series.Points.Add(empty);
					}
				}
			}
		}

		private static double IntervalDays(IntervalType intervalType)
		{
			switch (intervalType)
			{
				case IntervalType.Minutes:
					return 1.0 / (24 * 60);
				default:
					return 0;
			}
		}
	}
}
