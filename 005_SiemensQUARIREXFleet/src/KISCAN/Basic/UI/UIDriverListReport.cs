using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data.Odbc; 
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Drawing.Printing;
using System.Threading;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverListReport : System.Windows.Forms.Form
	{
		#region Private Variables
        /// <summary>
        /// This and the other internal controls can be reached by code elsewhere in the assembly,
        /// so making them private or renaming them can break callers outside this form.
        /// </summary>
        internal System.Windows.Forms.Button m_cmdMonthValue;
        private System.Windows.Forms.Button m_cmdPrint;
        private System.Windows.Forms.Button m_cmdCalenderEnd;
        private System.Windows.Forms.Button m_cmdCalenderStart;
        private System.Windows.Forms.Button m_cmdGenerateCSV;
        private System.Windows.Forms.Button m_cmdToDate;
        private System.Windows.Forms.Button m_cmdFromDate;        
        private System.Windows.Forms.Button m_cmdCancel;
        private System.Windows.Forms.GroupBox m_grpDateFormat;
        private System.Windows.Forms.GroupBox m_grpTimePeriod;
        private System.Windows.Forms.GroupBox m_grpDriverList;
        private System.Windows.Forms.GroupBox m_grpReportSelection;
        private System.Windows.Forms.ComboBox m_cboDateFormat;
        /// <summary>
        /// Internal like the month button, so the site choice may be read or set from outside the
        /// form.
        /// </summary>
        internal System.Windows.Forms.ComboBox m_cboSite;
        private System.Windows.Forms.ComboBox m_cboDriverReportType;
        internal System.Windows.Forms.Label m_lblEvaluationMonth;
		internal System.Windows.Forms.Label m_lblSite;
        private System.Windows.Forms.Label m_lblDateTo;
        private System.Windows.Forms.Label m_lblDateFrom;
        private System.Windows.Forms.Label m_lblEndDate;
        private System.Windows.Forms.Label m_lblStartDate;
        private System.Windows.Forms.TextBox m_txtEndDate;
        private System.Windows.Forms.TextBox m_txtStartDate;
        private System.Windows.Forms.TextBox m_txtEvaluationMonth;
        private System.Windows.Forms.TextBox m_txtToDate;
        private System.Windows.Forms.TextBox m_txtFromDate;
        private System.Windows.Forms.RadioButton m_optIndividualDate;
        private System.Windows.Forms.RadioButton m_optEvaluationMonth;       
        private System.Windows.Forms.RadioButton m_optNone;
        private System.Windows.Forms.RadioButton m_optIndividual;
        private System.Windows.Forms.RadioButton m_optAll;        
        private System.Windows.Forms.Panel panelContentNavBar;
        private System.Windows.Forms.Panel panelCountryIdentifier;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Panel panelContentSubPanel;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView m_lvwDriverList;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Starts false and is a public field, so any caller can change it at any time with no
        /// notification to the form.
        /// </summary>
        public bool bSelectInd = false;
        /// <summary>
        /// Stays null until something assigns it, so code that reads it must handle null.
        /// </summary>
        public string strDrvRptType;
        #endregion 
	}
}
