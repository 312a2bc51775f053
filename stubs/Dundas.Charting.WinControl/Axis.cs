// Stand-in for the charting control's Axis (Dundas.Charting.WinControl.Axis): title, limits,
// labels and strip lines of one axis. Minimum and Maximum are NaN until set, which means the
// data's own range.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class Axis
	{
		/// <summary>
		/// This stub's enum has only Triangle, so that is the default, while the charting control
		/// defaults to no arrows.
		/// </summary>
		private ArrowsType m_Arrows;
		private bool m_bLabelsAutoFit = true;
		private int m_iLabelsAutoFitMinFontSize;
		private LabelStyle m_LabelStyle = new LabelStyle();
		private Color m_LineColor = Color.Black;
		private Grid m_MajorGrid = new Grid();
		private TickMark m_MajorTickMark = new TickMark();
		private Grid m_MinorGrid = new Grid();
		private AxisScrollBar m_ScrollBar = new AxisScrollBar();
		private bool m_bStartFromZero = true;
		private StripLinesCollection m_StripLines = new StripLinesCollection();
		private string m_strTitle = "";
		private StringAlignment m_TitleAlignment;
		/// <summary>
		/// Null until set here, unlike the control's default font; drawing then uses the chart's
		/// own font.
		/// </summary>
		private Font m_TitleFont;
		private double m_dMaximum = double.NaN;
		private double m_dMinimum = double.NaN;
		private AxisDataView m_View = new AxisDataView();

		public ArrowsType Arrows { get { return m_Arrows; } set { m_Arrows = value; } }
		public bool LabelsAutoFit { get { return m_bLabelsAutoFit; } set { m_bLabelsAutoFit = value; } }
		public int LabelsAutoFitMinFontSize { get { return m_iLabelsAutoFitMinFontSize; } set { m_iLabelsAutoFitMinFontSize = value; } }
		public LabelStyle LabelStyle { get { return m_LabelStyle; } set { m_LabelStyle = value; } }
		public Color LineColor { get { return m_LineColor; } set { m_LineColor = value; } }
		public Grid MajorGrid { get { return m_MajorGrid; } set { m_MajorGrid = value; } }
		public TickMark MajorTickMark { get { return m_MajorTickMark; } set { m_MajorTickMark = value; } }
		public Grid MinorGrid { get { return m_MinorGrid; } set { m_MinorGrid = value; } }
		public AxisScrollBar ScrollBar { get { return m_ScrollBar; } set { m_ScrollBar = value; } }
		public bool StartFromZero { get { return m_bStartFromZero; } set { m_bStartFromZero = value; } }
		public StripLinesCollection StripLines { get { return m_StripLines; } }
		public string Title { get { return m_strTitle; } set { m_strTitle = value; } }
		public StringAlignment TitleAlignment { get { return m_TitleAlignment; } set { m_TitleAlignment = value; } }
		public Font TitleFont { get { return m_TitleFont; } set { m_TitleFont = value; } }
		public double Maximum { get { return m_dMaximum; } set { m_dMaximum = value; } }
		public double Minimum { get { return m_dMinimum; } set { m_dMinimum = value; } }
		public AxisDataView View { get { return m_View; } }
	}
}
