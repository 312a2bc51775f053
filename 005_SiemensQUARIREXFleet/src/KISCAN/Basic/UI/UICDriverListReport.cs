using System.Windows.Forms;
using System.Security.Principal;
using ZentaRio;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data.OleDb;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Form for the driver list report.
	/// </summary>	
	public partial class UICDriverListReport : System.Windows.Forms.Form
	{
		#region Variables Declaration
		/// <summary>
		/// Holds button control to select evaluation month .
		/// </summary>
		internal System.Windows.Forms.Button m_cmdMonthValue;

		/// <summary>
		/// Holds label control to show evaluation month .
		/// </summary>
		internal System.Windows.Forms.Label m_lblEvaluationMonth;

		/// <summary>
		/// Holds label control to show site .
		/// </summary>
		internal System.Windows.Forms.Label m_lblSite;

		/// <summary>
		/// Holds button control to open print form .
		/// </summary>
		private System.Windows.Forms.Button m_cmdPrint;
		
		/// <summary>
		/// Holds button control to select calendar end date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdCalenderEnd;
		
		/// <summary>
		/// Holds button control to select calendar start date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdCalenderStart;
		
		/// <summary>
		/// Holds button control to Generate CSV  .
		/// </summary>
		private System.Windows.Forms.Button m_cmdGenerateCSV;
		
		/// <summary>
		/// Holds button control to select to date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdToDate;
		
		/// <summary>
		/// Holds button control to select from date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdFromDate;
		
		/// <summary>
		/// Holds button control to unload the form .
		/// </summary>
		private System.Windows.Forms.Button m_cmdCancel;
		
		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpDateFormat;
		
		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpTimePeriod;
		
		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpDriverList; 

		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpReportSelection;

		/// <summary>
		/// Holds combo box control for date formats .
		/// </summary>
		private System.Windows.Forms.ComboBox m_cboDateFormat; 

		/// <summary>
		/// Holds combo box control for sites .
		/// </summary>
		internal System.Windows.Forms.ComboBox m_cboSite;
		
		/// <summary>
		/// Holds combo box control for driver report types .
		/// </summary>
		private System.Windows.Forms.ComboBox m_cboDriverReportType;
		
		/// <summary>
		/// Holds label control to show To date .
		/// </summary>
		private System.Windows.Forms.Label m_lblDateTo;

		/// <summary>
		/// Holds label control to show From date .
		/// </summary>
		private System.Windows.Forms.Label m_lblDateFrom;
		
		/// <summary>
		/// Holds label control to show end date .
		/// </summary>
		private System.Windows.Forms.Label m_lblEndDate;
		
		/// <summary>
		/// Holds label control to show start date .
		/// </summary>
		private System.Windows.Forms.Label m_lblStartDate;
		
		/// <summary>
		/// Holds textbox control to show calendar end date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtEndDate;
		
		/// <summary>
		/// Holds textbox control to show calendar start date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtStartDate;
		
		/// <summary>
		/// Holds textbox control to show evaluation months .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		
		/// <summary>
		/// Holds textbox control to show to date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtToDate;

		/// <summary>
		/// Holds textbox control to show from date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtFromDate; 
		
		/// <summary>
        /// Holds the optIndividualDate radio button indicating whether the individual date option has been
        /// selected from Report Selection Group
        /// </summary>
        private System.Windows.Forms.RadioButton m_optIndividualDate;

        /// <summary>
        /// Holds the optEvaluationMonth radio button indicating whether the Evaluation Month option has been
        /// selected from Report Selection Group
        /// </summary>
        private System.Windows.Forms.RadioButton m_optEvaluationMonth;

		/// <summary>
        /// Hold m_optNone Radio button indicating whether no option has been
		/// selected from Driver Group
		/// </summary>
		private System.Windows.Forms.RadioButton m_optNone;

        /// <summary>
        /// Hold m_optIndividual Radio button indicating whether individual option has been
        /// selected from Driver Group
        /// </summary>
        private System.Windows.Forms.RadioButton m_optIndividual;

        /// <summary>
        /// Hold m_optAll Radio button indicating whether all option has been
        /// selected from Driver Group
        /// </summary>
		private System.Windows.Forms.RadioButton m_optAll; 
		
		/// <summary>
		/// Holds the listview control which will show the drivers .
		/// </summary>
		private System.Windows.Forms.ListView m_lvwDriverList;
		
		/// <summary>
		/// Holds the Header Associated with The Selectall checkbox .
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader1;

		/// <summary>
		/// These panels are private fields, so only code in this form's class, including its other
		/// partial class files, can reach them or the controls placed on them.
		/// </summary>
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		/// <summary>
		/// Holds panel control for the main content area of the form.
		/// </summary>
		private System.Windows.Forms.Panel panelContent;
		/// <summary>
		/// Holds panel control nested inside the content area of the form.
		/// </summary>
		private System.Windows.Forms.Panel panelContentSubPanel;

		/// <summary>
		/// Variable to decide whether to add the dateFormat with header or not .
		/// </summary>
		public bool bSelectInd=false; 
		
		/// <summary>
		/// Holds the selected driver report type .
		/// </summary>
		public string strDrvRptType;
		
		/// <summary>
		/// Holds the system date & time .
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		#endregion
	}
}
