// Stand-in for the charting control's DataPointAttributes (Dundas.Charting.WinControl.DataPointAttributes): the look of a series' empty points.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class DataPointAttributes
	{
		private Color m_Color;

		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}
}
