// Stand-in for the charting control's ChartArea3DStyle (Dundas.Charting.WinControl.ChartArea3DStyle): the 3-D look of a chart area (kept, not drawn).
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class ChartArea3DStyle
	{
		private bool m_bClustered;
		private int m_iPerspective;
		/// <summary>
		/// Starts false here; Dundas starts a chart area with right-angle axes.
		/// </summary>
		private bool m_bRightAngleAxes;
		private int m_iWallWidth;
		private int m_iXAngle;
		private int m_iYAngle;

		public bool Clustered
		{
			get { return m_bClustered; }
			set { m_bClustered = value; }
		}

		public int Perspective
		{
			get { return m_iPerspective; }
			set { m_iPerspective = value; }
		}

		public bool RightAngleAxes
		{
			get { return m_bRightAngleAxes; }
			set { m_bRightAngleAxes = value; }
		}

		public int WallWidth
		{
			get { return m_iWallWidth; }
			set { m_iWallWidth = value; }
		}

		public int XAngle
		{
			get { return m_iXAngle; }
			set { m_iXAngle = value; }
		}

		public int YAngle
		{
			get { return m_iYAngle; }
			set { m_iYAngle = value; }
		}
	}
}
