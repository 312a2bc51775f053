// Stand-in for the charting control's ChartArea (Dundas.Charting.WinControl.ChartArea): the
// plotting area and its four axes; the plain drawing uses AxisX and AxisY.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class ChartArea
	{
		private ChartArea3DStyle m_Area3DStyle = new ChartArea3DStyle();
		private Axis m_AxisX = new Axis();
		private Axis m_AxisX2 = new Axis();
		private Axis m_AxisY = new Axis();
		private Axis m_AxisY2 = new Axis();
		private Color m_BackColor = Color.White;
		private Color m_BackGradientEndColor;
		private GradientType m_BackGradientType;
		private Color m_BorderColor = Color.Black;
		private AreaCursor m_CursorX = new AreaCursor();
		private string m_strName = "";
		/// <summary>
		/// Starts with no colour here; a Dundas chart area's shadow colour starts as
		/// semi-transparent black.
		/// </summary>
		private Color m_ShadowColor;

		public ChartArea3DStyle Area3DStyle { get { return m_Area3DStyle; } set { m_Area3DStyle = value; } }
		public Axis AxisX { get { return m_AxisX; } set { m_AxisX = value; } }
		public Axis AxisX2 { get { return m_AxisX2; } set { m_AxisX2 = value; } }
		public Axis AxisY { get { return m_AxisY; } set { m_AxisY = value; } }
		public Axis AxisY2 { get { return m_AxisY2; } set { m_AxisY2 = value; } }
		public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; } }
		public Color BackGradientEndColor { get { return m_BackGradientEndColor; } set { m_BackGradientEndColor = value; } }
		public GradientType BackGradientType { get { return m_BackGradientType; } set { m_BackGradientType = value; } }
		public Color BorderColor { get { return m_BorderColor; } set { m_BorderColor = value; } }
		public AreaCursor CursorX { get { return m_CursorX; } set { m_CursorX = value; } }
		public string Name { get { return m_strName; } set { m_strName = value; } }
		public Color ShadowColor { get { return m_ShadowColor; } set { m_ShadowColor = value; } }
	}
}
