namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// A colour as its red, green and blue parts.
	/// </summary>
	public class VORGBColor
	{
		private byte m_byRed;
		private byte m_byGreen;
		private byte m_byBlue;

		public byte Red
		{
			get { return m_byRed; }
			set { m_byRed = value; }
		}

		public byte Green
		{
			get { return m_byGreen; }
			set { m_byGreen = value; }
		}

		public byte Blue
		{
			get { return m_byBlue; }
			set { m_byBlue = value; }
		}
	}
}
