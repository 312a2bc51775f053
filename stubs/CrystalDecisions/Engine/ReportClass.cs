// Stand-in for the report engine's base of generated report classes
// (CrystalDecisions.CrystalReports.Engine.ReportClass). The embedded layout that ResourceName
// names is not needed: sections and formula fields come into being as the code asks for them.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportClass : ReportDocument
	{
		private string m_strResourceName = "";

		public virtual string ResourceName
		{
			get { return m_strResourceName; }
			set { m_strResourceName = value; }
		}
	}
}
