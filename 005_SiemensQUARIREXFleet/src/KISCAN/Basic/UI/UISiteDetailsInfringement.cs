/*
 * Declares the controls and member state of a Windows Forms site-details window as one part of a
 * partial class. No methods appear here, so each field has only its declared type and starting
 * value. The record-editing and navigation buttons are internal, so other code in the same
 * assembly can reach them. The tab pages, group boxes, inputs, grids and labels stay private. Two
 * business-object references start as null, while the site value object, a data column and its
 * index start with ready values.
 */
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using System.Resources;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
    {
        #region Controls Creation
        internal System.Windows.Forms.Button cmdSave;
        internal System.Windows.Forms.Button cmdClear;
        internal System.Windows.Forms.Button cmdModify;
        internal System.Windows.Forms.Button cmdDelete;
        internal System.Windows.Forms.Button cmdAdd;
        internal System.Windows.Forms.Button cmdLast;
        internal System.Windows.Forms.Button cmdFirst;
        internal System.Windows.Forms.Button cmdPrevious;
        private System.Windows.Forms.TabControl tbcSite;
        private System.Windows.Forms.TabPage tbGeneral;
        private System.Windows.Forms.GroupBox grpbxContact;
        private System.Windows.Forms.GroupBox grpbxWorkingDay;
        private System.Windows.Forms.GroupBox grpbxGeneral;
        private System.Windows.Forms.TabPage tbAssignedDrvs;
        private System.Windows.Forms.TabPage tbAssignedVchls;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Button cmdNext;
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
        /// One check box per weekday, declared from Sunday back to Monday. Their declaration order
        /// has no effect on tab order or layout.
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
        private System.Windows.Forms.Button cmdShift;
        private UIDataGrid dbgrdAssignedDrivers;
        private UIDataGrid dbgrdAssignedVehicles;
        private System.Windows.Forms.ComboBox cboSite;
        private System.Windows.Forms.Label lblSite;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
        #region Member Variable

        /// <summary>
        /// Starts as null, so any member access on it before assignment throws a
        /// NullReferenceException.
        /// </summary>
        private BOMasterData m_NightWorkerBO = null;

        /// <summary>
        /// A fresh DataColumn is created for each form instance when the instance is built. It is
        /// not attached to any table here. Its companion index is a long that starts at zero.
        /// </summary>
        private DataColumn dCol = new DataColumn();
        private long dColIndex = 0;

        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlContentNavBar;
        private System.Windows.Forms.Panel pnlCountryIdentifier;

        /// <summary>
        /// Like the night-worker reference above, this starts as null and must be assigned before
        /// use.
        /// </summary>
        private BOMasterData m_SiteDetailsBO = null;
        /// <summary>
        /// Created eagerly, so this reference is non-null from construction until something
        /// replaces it.
        /// </summary>
        private VOSite m_SiteVO = new VOSite();
        /// <summary>
        /// A NotifyIcon stays hidden until its Visible property is set to true, because Visible
        /// defaults to false.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private Label lblrefPeriod;
        private Label lblWeeks;
        private Label lblstartTime;
        private Label lblFinishTime;
        private Label lblMaxhours;
        private Label lblgoods;
        private Label lblpassanger;
        private Label lblDirective;
        private Label lblHolidayAllocation;
        private Label lblMinWorkingTime;
        private Label lblTotalNightWorkers;
        private Label lblThreshold;
        /// <summary>
        /// The only text box among the working-hour fields declared here. Its Text is a string, so
        /// any numeric use needs a parse that can fail on empty or non-numeric input.
        /// </summary>
        private TextBox txtThreshold;
        private GroupBox grpbxWorkinghour;

        #endregion

    }
}
