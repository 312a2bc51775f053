// Stand-in for the report engine's print settings of a report
// (CrystalDecisions.CrystalReports.Engine.PrintOptions): keeps what the code sets.
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class PrintOptions
	{
		/// <summary>
		/// Fixed starting values here; the report engine reads these from the loaded report.
		/// </summary>
		private PaperOrientation m_PaperOrientation = PaperOrientation.DefaultPaperOrientation;
		private PaperSize m_PaperSize = PaperSize.DefaultPaperSize;
		private PaperSource m_PaperSource = PaperSource.Upper;
		private PrinterDuplex m_PrinterDuplex = PrinterDuplex.Default;

		public PaperOrientation PaperOrientation
		{
			get { return m_PaperOrientation; }
			set { m_PaperOrientation = value; }
		}

		public PaperSize PaperSize
		{
			get { return m_PaperSize; }
			set { m_PaperSize = value; }
		}

		public PaperSource PaperSource
		{
			get { return m_PaperSource; }
			set { m_PaperSource = value; }
		}

		public PrinterDuplex PrinterDuplex
		{
			get { return m_PrinterDuplex; }
			set { m_PrinterDuplex = value; }
		}
	}
}
