// Stand-in for the charting control (Dundas.Charting.WinControl.Chart), a commercial renderer
// that can't be had here. It keeps the chart areas, legends, titles and series the code sets and
// draws them plainly: the titles, the first chart area's X and Y axes with their titles, a few
// labels and the Y axis strip lines, each series as a line broken at empty points, and a legend
// of the series shown in it. The 3-D, gradient, cursor and scroll-bar settings are kept, not drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
	public class Chart : Control, ISupportInitialize
	{
		/// <summary>
		/// This stub picks its own colour cycle for series without a set colour; the control's
		/// default palette differs.
		/// </summary>
		private static readonly Color[] m_Palette = { Color.Blue, Color.Green, Color.Red, Color.Orange, Color.Purple, Color.Brown, Color.Teal, Color.Magenta };

		private bool m_bAlwaysRecreateHotregions;
		private GradientType m_BackGradientType;
		private Color m_BorderLineColor = Color.Black;
		private ChartDashStyle m_BorderLineStyle;
		private int m_iBorderLineWidth = 1;
		private ChartAreaCollection m_ChartAreas = new ChartAreaCollection();
		private LegendCollection m_Legends = new LegendCollection();
		private TitleCollection m_Titles = new TitleCollection();
		private SeriesCollection m_Series;
		private DataManipulator m_DataManipulator = new DataManipulator();
		private ChartPrinting m_Printing;

		public Chart()
		{
			m_Series = new SeriesCollection(this);
			m_Printing = new ChartPrinting(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Invalidate();
		}

		public bool AlwaysRecreateHotregions { get { return m_bAlwaysRecreateHotregions; } set { m_bAlwaysRecreateHotregions = value; } }
		public GradientType BackGradientType { get { return m_BackGradientType; } set { m_BackGradientType = value; } }
		public Color BorderLineColor { get { return m_BorderLineColor; } set { m_BorderLineColor = value; } }
		public ChartDashStyle BorderLineStyle { get { return m_BorderLineStyle; } set { m_BorderLineStyle = value; } }
		public int BorderLineWidth { get { return m_iBorderLineWidth; } set { m_iBorderLineWidth = value; } }
		public ChartAreaCollection ChartAreas { get { return m_ChartAreas; } }
		public LegendCollection Legends { get { return m_Legends; } }
		public TitleCollection Titles { get { return m_Titles; } }
		public SeriesCollection Series { get { return m_Series; } }
		public DataManipulator DataManipulator { get { return m_DataManipulator; } }
		public ChartPrinting Printing { get { return m_Printing; } }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Draw(e.Graphics, ClientRectangle);
		}

		internal void Draw(Graphics g, Rectangle bounds)
		{
			using (SolidBrush back = new SolidBrush(BackColor))
			{
				g.FillRectangle(back, bounds);
			}
			// The border is drawn whatever BorderLineStyle says, while the control draws none as
			// long as the style is unset.
			using (Pen border = new Pen(m_BorderLineColor, m_iBorderLineWidth))
			{
				g.DrawRectangle(border, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
			float y = bounds.Top + 4;
			foreach (Title title in m_Titles)
			{
				Font font = title.Font ?? Font;
				using (SolidBrush brush = new SolidBrush(title.Color))
				{
					SizeF size = g.MeasureString(title.Text, font);
					g.DrawString(title.Text, font, brush, bounds.Left + (bounds.Width - size.Width) / 2, y);
					y += size.Height + 2;
				}
			}

			// The legend takes one line for its title lines and one for each series shown in it.
			List<Series> legendSeries = new List<Series>();
			foreach (Series series in m_Series)
			{
				if (series.ShowInLegend)
				{
					legendSeries.Add(series);
				}
			}
			string legendTitle = m_Legends.Count > 0 ? m_Legends[0].Title : "";
			int iLegendLines = legendSeries.Count + (string.IsNullOrEmpty(legendTitle) ? 0 : legendTitle.Split('\n').Length);
			float lineHeight = Font.GetHeight(g) + 2;
			float legendTop = bounds.Bottom - 4 - iLegendLines * lineHeight;

			if (m_ChartAreas.Count > 0)
			{
				RectangleF plot = new RectangleF(bounds.Left + 60, y + 10, bounds.Width - 80, legendTop - y - 10 - 3 * lineHeight);
				if (plot.Width > 10 && plot.Height > 10)
				{
					DrawArea(g, m_ChartAreas[0], plot, lineHeight);
				}
			}

			float legendY = legendTop;
			using (SolidBrush text = new SolidBrush(ForeColor))
			{
				if (!string.IsNullOrEmpty(legendTitle))
				{
					foreach (string line in legendTitle.Split('\n'))
					{
						g.DrawString(line, Font, text, bounds.Left + 10, legendY);
						legendY += lineHeight;
					}
				}
				foreach (Series series in legendSeries)
				{
					using (SolidBrush swatch = new SolidBrush(SeriesColor(series)))
					{
						g.FillRectangle(swatch, bounds.Left + 10, legendY + 3, 16, lineHeight - 6);
					}
					g.DrawString(series.Name, Font, text, bounds.Left + 30, legendY);
					legendY += lineHeight;
				}
			}
		}

		private void DrawArea(Graphics g, ChartArea area, RectangleF plot, float lineHeight)
		{
			double dMinX = double.MaxValue, dMaxX = double.MinValue, dMinY = double.MaxValue, dMaxY = double.MinValue;
			bool bTime = false;
			foreach (Series series in m_Series)
			{
				bTime |= series.XValueType == ChartValueTypes.Time;
				foreach (DataPoint point in series.Points)
				{
					if (point.Empty)
					{
						continue;
					}
					dMinX = Math.Min(dMinX, point.XValue);
					dMaxX = Math.Max(dMaxX, point.XValue);
					dMinY = Math.Min(dMinY, point.YValues[0]);
					dMaxY = Math.Max(dMaxY, point.YValues[0]);
				}
			}
			if (dMinX > dMaxX)
			{
				dMinX = 0;
				dMaxX = 1;
				dMinY = 0;
				dMaxY = 1;
			}
			// Only the Y axis's Minimum, Maximum and StartFromZero are honoured here, so the X
			// range always comes from the data; the control also applies AxisX limits and a zoomed
			// View.
			if (!double.IsNaN(area.AxisY.Minimum))
			{
				dMinY = area.AxisY.Minimum;
			}
			else if (area.AxisY.StartFromZero)
			{
				dMinY = Math.Min(0, dMinY);
			}
			if (!double.IsNaN(area.AxisY.Maximum))
			{
				dMaxY = area.AxisY.Maximum;
			}
			if (dMaxX <= dMinX)
			{
				dMaxX = dMinX + 1;
			}
			if (dMaxY <= dMinY)
			{
				dMaxY = dMinY + 1;
			}

			// Alpha is forced to opaque here, so a translucent area colour draws solid, unlike the
			// control, which blends it.
			using (SolidBrush back = new SolidBrush(Color.FromArgb(255, area.BackColor)))
			{
				g.FillRectangle(back, plot);
			}
			using (Pen axisPen = new Pen(Color.Black))
			using (SolidBrush text = new SolidBrush(ForeColor))
			{
				g.DrawLine(axisPen, plot.Left, plot.Top, plot.Left, plot.Bottom);
				g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
				for (int i = 0; i <= 4; i++)
				{
					double dX = dMinX + (dMaxX - dMinX) * i / 4;
					float fX = plot.Left + plot.Width * i / 4;
					string label = bTime ? DateTime.FromOADate(dX).ToString(area.AxisX.LabelStyle.Format.Length > 0 ? area.AxisX.LabelStyle.Format : "HH:mm:ss") : dX.ToString("0.##");
					g.DrawLine(axisPen, fX, plot.Bottom, fX, plot.Bottom + 4);
					g.DrawString(label, Font, text, fX - g.MeasureString(label, Font).Width / 2, plot.Bottom + 4);
					double dY = dMinY + (dMaxY - dMinY) * i / 4;
					float fY = plot.Bottom - plot.Height * i / 4;
					string yLabel = dY.ToString("0.##");
					g.DrawLine(axisPen, plot.Left - 4, fY, plot.Left, fY);
					g.DrawString(yLabel, Font, text, plot.Left - 6 - g.MeasureString(yLabel, Font).Width, fY - lineHeight / 2);
				}
				g.DrawString(area.AxisX.Title, area.AxisX.TitleFont ?? Font, text, plot.Left, plot.Bottom + 4 + lineHeight);
				g.DrawString(area.AxisY.Title, area.AxisY.TitleFont ?? Font, text, plot.Left - 55, plot.Top - lineHeight - 4);
				foreach (StripLine strip in area.AxisY.StripLines)
				{
					if (strip.IntervalOffset < dMinY || strip.IntervalOffset > dMaxY)
					{
						continue;
					}
					float fY = (float)(plot.Bottom - (strip.IntervalOffset - dMinY) / (dMaxY - dMinY) * plot.Height);
					using (Pen stripPen = new Pen(strip.BorderColor))
					{
						g.DrawLine(stripPen, plot.Left, fY, plot.Right, fY);
					}
					g.DrawString(strip.Title, strip.TitleFont ?? Font, text, plot.Left + 2, fY - lineHeight);
				}
			}

			foreach (Series series in m_Series)
			{
				using (Pen pen = new Pen(SeriesColor(series), Math.Max(1, series.BorderWidth)))
				{
					PointF? previous = null;
					foreach (DataPoint point in series.Points)
					{
						if (point.Empty)
						{
							previous = null;
							continue;
						}
						// Y values past the limits are pinned to the plot edge here, which bends
						// the line, where the control clips the line at the plot area.
						double dY = Math.Max(dMinY, Math.Min(dMaxY, point.YValues[0]));
						PointF current = new PointF((float)(plot.Left + (point.XValue - dMinX) / (dMaxX - dMinX) * plot.Width), (float)(plot.Bottom - (dY - dMinY) / (dMaxY - dMinY) * plot.Height));
						if (previous.HasValue)
						{
							g.DrawLine(pen, previous.Value, current);
						}
						previous = current;
					}
				}
			}
		}

		private Color SeriesColor(Series series)
		{
			return series.Color.IsEmpty ? m_Palette[Math.Max(0, m_Series.IndexOf(series)) % m_Palette.Length] : series.Color;
		}
	}
}
