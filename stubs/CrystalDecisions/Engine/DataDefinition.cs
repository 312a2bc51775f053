// Stand-in for the report engine's data definition of a report
// (CrystalDecisions.CrystalReports.Engine.DataDefinition): holds the report's formula fields.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class DataDefinition
	{
		private FormulaFieldDefinitions m_FormulaFields = new FormulaFieldDefinitions();

		public FormulaFieldDefinitions FormulaFields
		{
			get { return m_FormulaFields; }
		}
	}
}
