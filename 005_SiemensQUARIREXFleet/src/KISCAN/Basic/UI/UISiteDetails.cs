/*
 * Declares the controls and state of a Windows Forms dialog for site records: command buttons, a
 * tab control with three pages, grouped text boxes and labels for address and contact data, seven
 * weekday check boxes, two UIDataGrid grids and a site combo box. Alongside them sit a data column
 * with a long index, a font, a MainWindow reference, three panels, a notification icon, and a
 * business object and a value object that both start as null and must be assigned before use.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;



using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UISiteDetails : System.Windows.Forms.Form
    {

        #region "Generated Code"

        // Microsoft Windows Form Designer Generated Code
        internal System.Windows.Forms.Button cmdSave;
        /// <summary>
        /// These command buttons are internal rather than private, so other types in the same
        /// assembly can reach them directly.
        /// </summary>
        internal System.Windows.Forms.Button cmdClear;
        internal System.Windows.Forms.Button cmdModify;
        internal System.Windows.Forms.Button cmdDelete;
        internal System.Windows.Forms.Button cmdAdd;
        internal System.Windows.Forms.Button cmdLast;
        internal System.Windows.Forms.Button cmdFirst;
        internal System.Windows.Forms.Button cmdPrevious;
        /// <summary>
        /// The tab control and its three TabPage fields are declared separately, and a page appears
        /// only once it is added to the control's TabPages collection.
        /// </summary>
        private System.Windows.Forms.TabControl tbcSite;
        private System.Windows.Forms.TabPage tbGeneral;
        private System.Windows.Forms.GroupBox grpbxContact;
        private System.Windows.Forms.GroupBox grpbxWorkingDay;
        private System.Windows.Forms.GroupBox grpbxGeneral;
        private System.Windows.Forms.TabPage tbAssignedDrvs;
        private System.Windows.Forms.TabPage tbAssignedVchls;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Button cmdNext;
        private System.Windows.Forms.Button cmdShift;
        private System.Windows.Forms.TextBox txtContact;
        private System.Windows.Forms.TextBox txtFax;
        private System.Windows.Forms.TextBox txtTelephone;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.TextBox txtPostalCode;
        private System.Windows.Forms.TextBox txtAddress2;
        private System.Windows.Forms.TextBox txtAddress1;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label lblTelephone;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Label lblPostalCode;
        private System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.Label lblAddress1;
        /// <summary>
        /// There are seven check boxes, one per weekday from Monday to Sunday, and each holds its
        /// own checked state, so any combination of days can be set.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtReference;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblReference;
        /// <summary>
        /// Both grids use the project's UIDataGrid type rather than a stock Windows Forms grid.
        /// </summary>
        private UIDataGrid dbgrdAssignedDrivers;
        private UIDataGrid dbgrdAssignedVehicles;
        private System.Windows.Forms.ComboBox cboSite;
        private System.Windows.Forms.Label lblSite;
        #endregion
        #region "Declaration Section"
        //Required Variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This DataColumn field is paired with dColIndex, which is a long rather than an int.
        /// </summary>
        private System.Data.DataColumn dCol;
        //Local DataColums Object
        private long dColIndex;
        //Local DataColumns Object Index
        private System.Drawing.Font m_Font;
        private MainWindow appWindow;
        /// <summary>
        /// These three Panel containers only group child controls and draw no border by default.
        /// </summary>
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlContentNavBar;
        private System.Windows.Forms.Panel pnlCountryIdentifier;
        #region "Customized Declarations"
        /// <summary>
        /// Starts as null, so any member that dereferences it before assignment throws a
        /// NullReferenceException.
        /// </summary>
        private BOMasterData m_SiteDetailsBO = null;
        /// <summary>
        /// Also null at construction, like the business object above.
        /// </summary>
        private VOSite m_SiteVO = null;
        #endregion
        #endregion
        #region "User Defined Methods"
        /// <summary>
        /// A NotifyIcon shows in the taskbar notification area only while its Visible property is
        /// true.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon1;



        #endregion

    }
}
