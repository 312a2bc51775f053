/*
 * Dialog that asks for a signed whole number of minutes, starting with the value passed to the
 * constructor. OK validates the text and, if it passes, stores the signed value in iShiftVal and
 * closes. Cancel sets iCancelFlag to 1 and closes. The caller reads these public fields after the
 * form closes. Exceptions in either button handler are logged and the dialog stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Dialog to enter the number of minutes a chart is shifted by.
    /// </summary>
    public class UIShiftChart : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblshift;
        private System.Windows.Forms.TextBox txtShift;
        private System.Windows.Forms.Label lblMin;
        /// <summary>
        /// Accepted shift, sign included. It stays 0 unless OK passes every check.
        /// </summary>
        public int iShiftVal;
        /// <summary>
        /// Copy of the constructor's display value; within this class it is only stored.
        /// </summary>
        public int iDispVal;
        /// <summary>
        /// Set to 1 only by Cancel. Closing the form any other way leaves it 0, with iShiftVal also
        /// 0 unless OK succeeded.
        /// </summary>
        public int iCancelFlag;
          
        private System.ComponentModel.Container components = null;
          
        /// <summary>
        /// Function to initialise class variables.
        /// </summary>
        public UIShiftChart(int iDisplayVal)
        {
            iCancelFlag = 0;
            iShiftVal = 0;
            iDispVal = iDisplayVal;
            // The display value pre-fills the text box, so the user starts from the current shift.
            InitializeComponent(iDisplayVal);            
        }

        /// <summary>
        /// Function to dispose UI.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method to initialise components.
        /// </summary>
        private void InitializeComponent(int idisplayVal)
        {
            string iconPath = Globals.GetInstance().IconLocation;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(625, 400);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Icon = new System.Drawing.Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblshift = new System.Windows.Forms.Label();
            this.txtShift = new System.Windows.Forms.TextBox();
            this.lblMin = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.cmdOK.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdOK.Location = new System.Drawing.Point(40, 88);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(69, 40);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = ResourceHandler.GetValue("ShiftChart.OK", Globals.GetInstance().Culture);
            this.cmdOK.TextAlign = ContentAlignment.BottomCenter;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            this.cmdOK.Image = new Bitmap(iconPath + "Ok.ico");
            this.cmdOK.ImageAlign = ContentAlignment.TopCenter;

            this.cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdCancel.Location = new System.Drawing.Point(136, 88);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(69, 40);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = ResourceHandler.GetValue("ShiftChart.Cancel", Globals.GetInstance().Culture);
            this.cmdCancel.TextAlign = ContentAlignment.BottomCenter;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.cmdCancel.Image = new Bitmap(iconPath + "Cancel.ico");
            this.cmdCancel.ImageAlign = ContentAlignment.TopCenter;


            this.lblshift.Location = new System.Drawing.Point(24, 40);
            this.lblshift.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblshift.Name = "lblshift";
            this.lblshift.Size = new System.Drawing.Size(80, 24);
            this.lblshift.TabIndex = 2;
            this.lblshift.Text = ResourceHandler.GetValue("ShiftChart.ShiftBy", Globals.GetInstance().Culture);

            this.txtShift.Location = new System.Drawing.Point(96, 40);
            this.txtShift.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtShift.Name = "txtShift";
            this.txtShift.Size = new System.Drawing.Size(126, 20);
            this.txtShift.TabIndex = 7;
            this.txtShift.Text = Convert.ToString(idisplayVal);
            this.txtShift.MaxLength = 4;

            this.lblMin.Location = new System.Drawing.Point(236, 40);
            this.lblMin.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(60, 24);
            this.lblMin.TabIndex = 4;
            this.lblMin.Text = ResourceHandler.GetValue("ShiftChart.Minutes", Globals.GetInstance().Culture);

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(296, 158);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.txtShift);
            this.Controls.Add(this.lblshift);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Name = "UIShiftChart";
            this.Text = ResourceHandler.GetValue("ShiftChart.ShiftChartFormText", Globals.GetInstance().Culture); ;
            this.ResumeLayout(false);


        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strShiftedVal = txtShift.Text.Trim();
                VOImportWizardOptions objVOImpOptions = new VOImportWizardOptions();

                // The maximum shift is read from settings as a string because it serves both as
                // the %1 text in the range message and as the number for the range comparison.
                string ShiftedVal = Convert.ToString(Globals.GetInstance().Settings["DCMaxShiftVal"]);
                // A leading + or - is removed so the checks below see only the magnitude, e.g.
                // "-30" is checked as "30".
                if (txtShift.Text.Trim().StartsWith("+") || txtShift.Text.Trim().StartsWith("-"))
                {
                    strShiftedVal = txtShift.Text.Trim().Substring(1, strShiftedVal.Length - 1);
                }
                // The numeric check is skipped for an empty magnitude, so blank input falls
                // through to the mandatory-value message instead.
                if ((strShiftedVal != "") && (!Validator.CheckNumeric(strShiftedVal)))
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverDetails.NumericValue", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtShift.Focus();
                }
                else if (txtShift.Text.Trim() == "")
                {

                    MessageBox.Show(ResourceHandler.GetValue("ShiftChart.ShiftMandatory", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtShift.Focus();
                }
                else if (strShiftedVal.Contains("."))
                {

                    MessageBox.Show(ResourceHandler.GetValue("ShiftChart.ShiftInteger", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtShift.Focus();

                }
                else
                {
                    // Longer than four characters is reported as out of range before any
                    // conversion is attempted.
                    if (strShiftedVal.Length > 4)
                    {
                        string strMsg = ResourceHandler.GetValue("ShiftChart.ShiftRange", Globals.GetInstance().Culture);
                        strMsg = strMsg.Replace("%1", ShiftedVal);
                        MessageBox.Show(strMsg, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtShift.Focus();
                    }
                    else if (Convert.ToInt32(strShiftedVal) > Convert.ToInt32(ShiftedVal))
                    {
                        string strMsg = ResourceHandler.GetValue("ShiftChart.ShiftRange", Globals.GetInstance().Culture);
                        strMsg = strMsg.Replace("%1", ShiftedVal);
                        MessageBox.Show(strMsg, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtShift.Focus();
                    }
                    else
                    {
                        // The value is converted from the full trimmed text, so the sign is kept:
                        // "-30" stores -30.
                        iShiftVal = Convert.ToInt32(txtShift.Text.Trim());
                        this.Close();
                    }
                }
                    
                
                
                
            }
            catch (Exception ex)
            {
                // A failure, such as a conversion exception, is only logged; the dialog remains
                // open and iShiftVal keeps its previous value.
                Logger.GetInstance().Log("Exception: " + ex.Message, "cmdOK_Click", "UIConfigureDB");
            }
        }
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The flag is set before closing so the caller can tell a cancel apart from an
                // accepted value of 0.
                iCancelFlag = 1;
                this.Close();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Exception: " + ex.Message, "cmdOK_Click", "UIConfigureDB");
            }
        }
        
    }
}
