// Stand-in for the charting control's Legend (Dundas.Charting.WinControl.Legend): the legend: the names of the series shown in it, under its title.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class Legend
	{
		/// <summary>
		/// Starts false here; a Dundas legend fits its text by default.
		/// </summary>
		private bool m_bAutoFitText;
		private Color m_BackColor;
		private Color m_BackGradientEndColor;
		private int m_iBorderWidth;
		/// <summary>
		/// Starts at Bottom here; a Dundas legend docks at the right by default.
		/// </summary>
		private LegendDocking m_Docking;
		private Font m_Font;
		private LegendStyle m_LegendStyle;
		private string m_strName = "";
		private LegendTableStyle m_TableStyle;
		/// <summary>
		/// Starts at 0 here; Dundas wraps legend text at 25 characters by default.
		/// </summary>
		private int m_iTextWrapThreshold;
		private StringAlignment m_TitleAlignment;
		private Font m_TitleFont;
		private string m_strTitle = "";

		public bool AutoFitText
		{
			get { return m_bAutoFitText; }
			set { m_bAutoFitText = value; }
		}

		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}

		public Color BackGradientEndColor
		{
			get { return m_BackGradientEndColor; }
			set { m_BackGradientEndColor = value; }
		}

		public int BorderWidth
		{
			get { return m_iBorderWidth; }
			set { m_iBorderWidth = value; }
		}

		public LegendDocking Docking
		{
			get { return m_Docking; }
			set { m_Docking = value; }
		}

		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public LegendStyle LegendStyle
		{
			get { return m_LegendStyle; }
			set { m_LegendStyle = value; }
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public LegendTableStyle TableStyle
		{
			get { return m_TableStyle; }
			set { m_TableStyle = value; }
		}

		public int TextWrapThreshold
		{
			get { return m_iTextWrapThreshold; }
			set { m_iTextWrapThreshold = value; }
		}

		public StringAlignment TitleAlignment
		{
			get { return m_TitleAlignment; }
			set { m_TitleAlignment = value; }
		}

		public Font TitleFont
		{
			get { return m_TitleFont; }
			set { m_TitleFont = value; }
		}

		public string Title
		{
			get { return m_strTitle; }
			set { m_strTitle = value; }
		}
	}
}
