// Stand-in for the charting control's DataPointCollection (Dundas.Charting.WinControl.DataPointCollection):
// the points of a series, in order.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;

namespace Dundas.Charting.WinControl
{
	public class DataPointCollection : Collection<DataPoint>
	{
		/// <summary>
		/// Adds one point for each pair of items: X from xField of the X items, Y from yField of the
		/// Y items (data rows, row views or objects with such a property). A missing Y value gives
		/// an empty point.
		/// </summary>
		public void DataBindXY(IEnumerable xValue, string xField, IEnumerable yValue, string yField)
		{
			IEnumerator xItems = xValue.GetEnumerator();
			IEnumerator yItems = yValue.GetEnumerator();
			while (xItems.MoveNext() && yItems.MoveNext())
			{
				object x = FieldValue(xItems.Current, xField);
				object y = FieldValue(yItems.Current, yField);
				double dX = x is DateTime ? ((DateTime)x).ToOADate() : Convert.ToDouble(x);
				DataPoint point = new DataPoint(dX, 0);
				if (y == null || y is DBNull)
				{
					point.Empty = true;
				}
				else
				{
					point.YValues[0] = Convert.ToDouble(y);
				}
				Add(point);
			}
		}

		private static object FieldValue(object item, string field)
		{
			if (string.IsNullOrEmpty(field))
			{
				return item;
			}
			if (item is DataRow)
			{
				return ((DataRow)item)[field];
			}
			if (item is DataRowView)
			{
				return ((DataRowView)item)[field];
			}
			PropertyDescriptor property = TypeDescriptor.GetProperties(item)[field];
			return property == null ? item : property.GetValue(item);
		}
	}
}
