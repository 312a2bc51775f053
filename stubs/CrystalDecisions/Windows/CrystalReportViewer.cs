// Stand-in for the report viewer control (CrystalDecisions.Windows.Forms.CrystalReportViewer).
// It shows the report it is given as plain text (title and formula fields) above a plain grid of
// the report's data, one tab a table; its Export button writes the data to the file the user
// names (CSV for a .csv name, plain text otherwise) and its Print button prints the plain text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : UserControl
	{
		private object m_ReportSource;
		private ReportDocument m_Report;
		private int m_iZoom = 100;
		private bool m_bDisplayGroupTree = true;
		private bool m_bShowGroupTreeButton = true;
		private int m_iActiveViewIndex = -1;
		private ToolStrip m_ToolStrip;
		private TextBox m_txtHeader;
		private TabControl m_tabTables;
		private string[] m_PrintLines;
		private int m_iPrintLine;

		public CrystalReportViewer()
		{
			m_ToolStrip = new ToolStrip();
			m_ToolStrip.Dock = DockStyle.Top;
			m_ToolStrip.Items.Add(new ToolStripButton("Export", null, delegate(object sender, EventArgs e) { ExportReport(); }));
			m_ToolStrip.Items.Add(new ToolStripButton("Print", null, delegate(object sender, EventArgs e) { PrintReport(); }));
			m_txtHeader = new TextBox();
			m_txtHeader.Multiline = true;
			m_txtHeader.ReadOnly = true;
			m_txtHeader.ScrollBars = ScrollBars.Vertical;
			m_txtHeader.Dock = DockStyle.Top;
			m_txtHeader.Height = 80;
			m_tabTables = new TabControl();
			m_tabTables.Dock = DockStyle.Fill;
			Controls.Add(m_tabTables);
			Controls.Add(m_txtHeader);
			Controls.Add(m_ToolStrip);
		}

		/// <summary>
		/// A report document, or a cached report that makes one; anything else shows nothing.
		/// </summary>
		public object ReportSource
		{
			get { return m_ReportSource; }
			set
			{
				m_ReportSource = value;
				m_Report = value as ReportDocument;
				if (m_Report == null && value is ICachedReport)
				{
					m_Report = ((ICachedReport)value).CreateReport();
				}
				ShowReport();
			}
		}

		public bool DisplayGroupTree
		{
			get { return m_bDisplayGroupTree; }
			set { m_bDisplayGroupTree = value; }
		}

		public bool ShowGroupTreeButton
		{
			get { return m_bShowGroupTreeButton; }
			set { m_bShowGroupTreeButton = value; }
		}

		public int ActiveViewIndex
		{
			get { return m_iActiveViewIndex; }
			set { m_iActiveViewIndex = value; }
		}

		/// <summary>
		/// Keeps the zoom factor; the plain grid is drawn at one size.
		/// </summary>
		public void Zoom(int zoomFactor)
		{
			m_iZoom = zoomFactor;
		}

		/// <summary>
		/// Asks for a file name and writes the report's data there: CSV for a .csv name, plain text
		/// otherwise.
		/// </summary>
		public void ExportReport()
		{
			if (m_Report == null)
			{
				return;
			}
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "CSV (*.csv)|*.csv|Text (*.txt)|*.txt";
				dialog.FileName = m_Report.ReportName;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					using (StreamWriter writer = new StreamWriter(dialog.FileName, false))
					{
						if (string.Equals(Path.GetExtension(dialog.FileName), ".csv", StringComparison.OrdinalIgnoreCase))
						{
							m_Report.WriteCsv(writer);
						}
						else
						{
							m_Report.WriteText(writer);
						}
					}
				}
			}
		}

		/// <summary>
		/// Prints the report's plain text on the default printer.
		/// </summary>
		public void PrintReport()
		{
			if (m_Report == null)
			{
				return;
			}
			StringWriter writer = new StringWriter();
			m_Report.WriteText(writer);
			m_PrintLines = writer.ToString().Replace("\r", "").Split('\n');
			m_iPrintLine = 0;
			using (PrintDocument document = new PrintDocument())
			{
				document.DocumentName = m_Report.ReportName;
				document.PrintPage += PrintPage;
				document.Print();
			}
		}

		private void PrintPage(object sender, PrintPageEventArgs e)
		{
			float y = e.MarginBounds.Top;
			float lineHeight = Font.GetHeight(e.Graphics);
			while (m_iPrintLine < m_PrintLines.Length && y + lineHeight <= e.MarginBounds.Bottom)
			{
				e.Graphics.DrawString(m_PrintLines[m_iPrintLine], Font, Brushes.Black, e.MarginBounds.Left, y);
				y += lineHeight;
				m_iPrintLine++;
			}
			e.HasMorePages = m_iPrintLine < m_PrintLines.Length;
		}

		private void ShowReport()
		{
			m_tabTables.TabPages.Clear();
			m_txtHeader.Text = "";
			if (m_Report == null)
			{
				return;
			}
			List<string> header = new List<string>();
			if (!string.IsNullOrEmpty(m_Report.SummaryInfo.ReportTitle))
			{
				header.Add(m_Report.SummaryInfo.ReportTitle);
			}
			foreach (FormulaFieldDefinition field in m_Report.DataDefinition.FormulaFields)
			{
				header.Add(field.Name + ": " + field.Value);
			}
			m_txtHeader.Text = string.Join(Environment.NewLine, header.ToArray());
			AddTables(m_Report);
		}

		private void AddTables(ReportDocument report)
		{
			foreach (DataTable table in report.Tables)
			{
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Fill;
				grid.ReadOnly = true;
				grid.AllowUserToAddRows = false;
				grid.AllowUserToDeleteRows = false;
				grid.DataSource = table;
				TabPage page = new TabPage(table.TableName);
				page.Controls.Add(grid);
				m_tabTables.TabPages.Add(page);
			}
			foreach (ReportDocument subreport in report.Subreports)
			{
				AddTables(subreport);
			}
		}
	}
}
