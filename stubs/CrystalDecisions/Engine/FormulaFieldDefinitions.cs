// Stand-in for the report engine's formula field collection
// (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinitions). Without a report layout a
// field comes into being the first time the code names it, and keeps the order of first use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class FormulaFieldDefinitions : IEnumerable
	{
		private List<FormulaFieldDefinition> m_Fields = new List<FormulaFieldDefinition>();

		public FormulaFieldDefinition this[string fieldName]
		{
			get
			{
				foreach (FormulaFieldDefinition field in m_Fields)
				{
					if (string.Equals(field.Name, fieldName, StringComparison.OrdinalIgnoreCase))
					{
						return field;
					}
				}
				FormulaFieldDefinition newField = new FormulaFieldDefinition(fieldName);
				m_Fields.Add(newField);
				return newField;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_Fields.GetEnumerator();
		}
	}
}
