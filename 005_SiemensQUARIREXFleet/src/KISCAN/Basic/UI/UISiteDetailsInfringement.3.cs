using System;
using KiscanCommonLibrary.Logging;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BL ;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO ;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{ 
	public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
	{
    private System.Windows.Forms.ComboBox cboDirective;


		private System.Data.DataSet m_dsSiteDetails ;
		private System.Data.DataSet m_dsSiteDrivers ;
		private System.Data.DataSet m_dsSiteVehicles ;
		private System.Data.DataSet m_dsSettings ;
		private System.Data.DataSet m_dsCheckSite ;


		private Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges voPrivs = null;
		/// <summary>
		/// Holds seven entries, one per weekday, and every day starts at zero.
		/// </summary>
		private byte[] m_arrWorkingDays = {0,0,0,0,0,0,0} ;

		private bool m_bSaveonTabChange,m_bSaveSuccess,m_bShowTooltip ;
		/// <summary>
		/// Starts true, unlike the other flags, which default to false.
		/// </summary>
		private bool m_bResult = true;
		private int m_iCurRec, m_iSaveNow, m_iTbGeneralSaved, m_iChangesMade, m_iSendToOriginalTab  ;
		private string m_strReference, m_strName, m_strComments ;
		private string m_strAddress1, m_strAddress2, m_strPostalCode, m_strLocation ;
		private string m_strEMail, m_strTelephone, m_strFax, m_strContact, m_strMonday ;
		private string m_strTuesday, m_strWednesday, m_strThursday, m_strFriday, m_strSaturday, m_strSunday ;
		private int m_iOldTabIndex, m_iNewTabIndex;
		private string m_strWHours_Active, m_strWHours_Driving, m_strWHours_Passive, m_strRefPeriod;
		private string m_strMaxhours, m_strFinishtime1, m_strFinishtime , m_strStartTime1, m_strStartTime ;
    private string m_strDirective;
        private string m_strHolidayAllocation;
        private string m_strMinWorkingTime;
        private string m_strThresHold;
        private string m_strTotalNightWorker;
        private System.Windows.Forms.DataGridTableStyle tablestyle_Driver;
        private System.Windows.Forms.DataGridTableStyle tablestyle_Vehicle;
        private System.Windows.Forms.ToolTip m_toolTipVehicleDetials;
        private bool blnTimeStampError = false;
        private System.Data.DataSet DsTimestamp;
        private string strDisplyRegulation = "";
        /// <summary>
        /// Stays null until assigned, so code that reads it must run after that assignment.
        /// </summary>
        private DBMaster m_DBMaster = null;
        private DBGlobals objDBGlobals;
        public void cboDirective_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null while the combo box has no selection or is still being bound,
            // and ToString would then throw. The value is trimmed before use, so trailing padding
            // in the stored directive key does not reach DrawUI. Every selection change redraws
            // the screen for the chosen directive.
            DrawUI(cboDirective.SelectedValue.ToString().Trim());

        }
    }
}
