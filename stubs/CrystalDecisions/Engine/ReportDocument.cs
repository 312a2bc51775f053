// Stand-in for the report engine's report document (CrystalDecisions.CrystalReports.Engine.ReportDocument).
// No report layout (.rpt) is loaded: the report holds the data source it is given, the formula
// fields, sections and subreports the code asks for, and can write its data as plain text or CSV.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument : Component
	{
		private string m_strName;
		private List<DataTable> m_Tables = new List<DataTable>();
		private DataDefinition m_DataDefinition = new DataDefinition();
		private ReportDefinition m_ReportDefinition = new ReportDefinition();
		private SummaryInfo m_SummaryInfo = new SummaryInfo();
		private PrintOptions m_PrintOptions = new PrintOptions();
		private List<ReportDocument> m_Subreports = new List<ReportDocument>();

		public ReportDocument()
		{
			m_strName = GetType().Name;
		}

		/// <summary>
		/// The report shows every table of the set, in the set's order.
		/// </summary>
		public void SetDataSource(DataSet dataSet)
		{
			m_Tables.Clear();
			if (dataSet != null)
			{
				foreach (DataTable table in dataSet.Tables)
				{
					m_Tables.Add(table);
				}
			}
		}

		public void SetDataSource(DataTable dataTable)
		{
			m_Tables.Clear();
			if (dataTable != null)
			{
				m_Tables.Add(dataTable);
			}
		}

		public DataDefinition DataDefinition
		{
			get { return m_DataDefinition; }
		}

		public ReportDefinition ReportDefinition
		{
			get { return m_ReportDefinition; }
		}

		public SummaryInfo SummaryInfo
		{
			get { return m_SummaryInfo; }
		}

		public PrintOptions PrintOptions
		{
			get { return m_PrintOptions; }
		}

		/// <summary>
		/// The subreport of that name; the first call makes it, later calls hand back the same one.
		/// </summary>
		public ReportDocument OpenSubreport(string subreportName)
		{
			foreach (ReportDocument subreport in m_Subreports)
			{
				if (string.Equals(subreport.m_strName, subreportName, StringComparison.OrdinalIgnoreCase))
				{
					return subreport;
				}
			}
			ReportDocument newSubreport = new ReportDocument();
			newSubreport.m_strName = subreportName;
			m_Subreports.Add(newSubreport);
			return newSubreport;
		}

		internal string ReportName
		{
			get { return m_strName; }
		}

		internal IList<DataTable> Tables
		{
			get { return m_Tables; }
		}

		internal IList<ReportDocument> Subreports
		{
			get { return m_Subreports; }
		}

		/// <summary>
		/// The title, each formula field's value and each table, tab separated; subreports follow.
		/// </summary>
		internal void WriteText(TextWriter writer)
		{
			if (!string.IsNullOrEmpty(m_SummaryInfo.ReportTitle))
			{
				writer.WriteLine(m_SummaryInfo.ReportTitle);
			}
			foreach (FormulaFieldDefinition field in m_DataDefinition.FormulaFields)
			{
				writer.WriteLine(field.Name + ": " + field.Value);
			}
			foreach (DataTable table in m_Tables)
			{
				writer.WriteLine();
				string[] cells = new string[table.Columns.Count];
				for (int i = 0; i < cells.Length; i++)
				{
					cells[i] = table.Columns[i].ColumnName;
				}
				writer.WriteLine(string.Join("\t", cells));
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
					{
						continue;
					}
					for (int i = 0; i < cells.Length; i++)
					{
						cells[i] = Convert.ToString(row[i]);
					}
					writer.WriteLine(string.Join("\t", cells));
				}
			}
			foreach (ReportDocument subreport in m_Subreports)
			{
				writer.WriteLine();
				writer.WriteLine("[" + subreport.m_strName + "]");
				subreport.WriteText(writer);
			}
		}

		/// <summary>
		/// Each table as CSV (a header line, then one line a row); tables and subreports are
		/// parted by an empty line.
		/// </summary>
		internal void WriteCsv(TextWriter writer)
		{
			bool bFirst = true;
			foreach (DataTable table in m_Tables)
			{
				if (!bFirst)
				{
					writer.WriteLine();
				}
				bFirst = false;
				string[] cells = new string[table.Columns.Count];
				for (int i = 0; i < cells.Length; i++)
				{
					cells[i] = CsvCell(table.Columns[i].ColumnName);
				}
				writer.WriteLine(string.Join(",", cells));
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
					{
						continue;
					}
					for (int i = 0; i < cells.Length; i++)
					{
						cells[i] = CsvCell(Convert.ToString(row[i]));
					}
					writer.WriteLine(string.Join(",", cells));
				}
			}
			foreach (ReportDocument subreport in m_Subreports)
			{
				if (subreport.m_Tables.Count > 0)
				{
					writer.WriteLine();
					subreport.WriteCsv(writer);
				}
			}
		}

		private static string CsvCell(string value)
		{
			if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
			{
				return "\"" + value.Replace("\"", "\"\"") + "\"";
			}
			return value;
		}
	}
}
