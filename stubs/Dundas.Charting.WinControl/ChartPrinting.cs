// Stand-in for the charting control's printing (Dundas.Charting.WinControl.ChartPrinting): prints
// the chart as it is drawn on screen, on one page.
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
	public class ChartPrinting
	{
		private Chart m_Chart;

		internal ChartPrinting(Chart chart)
		{
			m_Chart = chart;
		}

		public void Print(bool showPrintDialog)
		{
			using (PrintDocument document = new PrintDocument())
			{
				document.DocumentName = m_Chart.Name;
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					m_Chart.Draw(e.Graphics, e.MarginBounds);
				};
				if (showPrintDialog)
				{
					using (PrintDialog dialog = new PrintDialog())
					{
						dialog.Document = document;
						if (dialog.ShowDialog() != DialogResult.OK)
						{
							return;
						}
					}
				}
				document.Print();
			}
		}
	}
}
