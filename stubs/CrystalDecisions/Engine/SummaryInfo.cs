// Stand-in for the report engine's summary information of a report
// (CrystalDecisions.CrystalReports.Engine.SummaryInfo): the report title.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class SummaryInfo
	{
		private string m_strReportTitle = "";

		public string ReportTitle
		{
			get { return m_strReportTitle; }
			set { m_strReportTitle = value; }
		}
	}
}
