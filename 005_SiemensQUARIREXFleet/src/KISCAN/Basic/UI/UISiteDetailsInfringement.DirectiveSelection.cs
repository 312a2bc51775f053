using System;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO ;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{ 
	public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
	{




		private Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOPrivileges voPrivs = null;
		/// <summary>
		/// Holds seven entries, one per weekday, and every day starts at zero.
		/// </summary>
		private byte[] m_arrWorkingDays = {0,0,0,0,0,0,0} ;

		/// <summary>
		/// Starts true, unlike the other flags, which default to false.
		/// </summary>
		private bool m_bResult = true;
        private bool blnTimeStampError = false;
        private string strDisplyRegulation = "1";
        /// <summary>
        /// Stays null until assigned, so code that reads it must run after that assignment.
        /// </summary>
        public void cboDirective_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null while the combo box has no selection or is still being bound,
            // and the handler then returns without redrawing. The value is trimmed before use, so trailing padding
            // in the stored directive key does not reach DrawUI. Every change to a selected directive redraws
            // the screen for the chosen directive.
            if (cboDirective.SelectedValue == null)
                return;
            DrawUI(cboDirective.SelectedValue.ToString().Trim());

        }
    }
}
