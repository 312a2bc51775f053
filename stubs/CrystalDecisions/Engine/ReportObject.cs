// Stand-in for one object placed on a report section (CrystalDecisions.CrystalReports.Engine.ReportObject):
// its name and position.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportObject
	{
		private string m_strName;
		private int m_iLeft;
		private int m_iTop;

		internal ReportObject(string name)
		{
			m_strName = name;
		}

		public string Name
		{
			get { return m_strName; }
		}

		public int Left
		{
			get { return m_iLeft; }
			set { m_iLeft = value; }
		}

		public int Top
		{
			get { return m_iTop; }
			set { m_iTop = value; }
		}
	}
}
