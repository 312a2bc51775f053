// Stand-in for the report engine's layout definition of a report
// (CrystalDecisions.CrystalReports.Engine.ReportDefinition): holds the report's sections.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDefinition
	{
		private Sections m_Sections = new Sections();

		public Sections Sections
		{
			get { return m_Sections; }
		}
	}
}
