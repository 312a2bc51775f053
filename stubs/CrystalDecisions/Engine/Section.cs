// Stand-in for one section of a report layout (CrystalDecisions.CrystalReports.Engine.Section):
// holds the report objects the code places on it.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class Section
	{
		private string m_strName;
		private ReportObjects m_ReportObjects = new ReportObjects();

		internal Section(string name)
		{
			m_strName = name;
		}

		public string Name
		{
			get { return m_strName; }
		}

		public ReportObjects ReportObjects
		{
			get { return m_ReportObjects; }
		}
	}
}
