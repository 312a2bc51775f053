/*
 * A dialog for settling a time clash between a newly imported ("offending") chart and up to two
 * existing charts of the same driver. The constructor builds every control in code, reads the
 * offending chart code from the '~'-separated datastream and calls GetConflictingChartDetails,
 * which loads the three datasets through BOImportWizard. If no existing chart is returned, that
 * method settles the conflict at once. On its first paint the group box shifts all three datasets'
 * start minutes onto one 24-hour window; DrawLine then draws each timeline and records pixel
 * positions, and DrawOverlap reads those positions to draw the grey overlap bars. cmdOk_Click
 * either deletes a chart or shifts one by the entered time, and it reports the outcome through the
 * shared Globals.IsChartResolved flag and by closing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

using System.Data.SqlClient;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
    /// Summary description for UIChartConflict.
	/// </summary>
    public class UIChartConflict : Form
    {
        #region Private Variables

        /// <summary>
        /// Caption label showing the localised "driver" text; the driver's actual name is written
        /// into lblDriver by GetConflictingChartDetails once existing charts are found.
        /// </summary>
        private System.Windows.Forms.Label lblDriverWholeName;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.Label lblChartDate;
        private System.Windows.Forms.Label lblChartAdjsmnt;
        private System.Windows.Forms.Label lblExistingChart;
        private System.Windows.Forms.Label lblOffendingChart;
        private System.Windows.Forms.Label lblOverlap;
        private System.Windows.Forms.Label lblOverlapOneTime;
        private System.Windows.Forms.Label lblOverlapTwoTime;
        /// <summary>
        /// White panel that the three timelines and the overlap bars are drawn onto in
        /// grpbxCharts_Paint; it also contains the three chart selector radio buttons and the
        /// coloured legend boxes.
        /// </summary>
        private System.Windows.Forms.GroupBox grpbxCharts;
        /// <summary>
        /// The three radio buttons inside grpbxCharts pick which chart an action applies to;
        /// because WinForms groups radio buttons by container, they are checked independently of
        /// optIgnoreChart and optMoveChart, which sit directly on the form.
        /// </summary>
        private System.Windows.Forms.RadioButton optExisitingChartOne;
        private System.Windows.Forms.RadioButton optExisitingChartTwo;
        private System.Windows.Forms.RadioButton optOverlappingChart;
        /// <summary>
        /// optIgnoreChart and optMoveChart choose the action in cmdOk_Click: delete or ignore the
        /// selected chart, or move it by the time in txtTime in the direction in cboTimeShift.
        /// </summary>
        private System.Windows.Forms.RadioButton optIgnoreChart;
        private System.Windows.Forms.RadioButton optMoveChart;
        /// <summary>
        /// Shift amount typed as hh:mm; cmdOk_Click parses it by fixed character positions, so it
        /// only accepts exactly two digits, a separator and two more digits.
        /// </summary>
        private System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.TextBox txtExisitingChartOne;
        private System.Windows.Forms.TextBox txtExisitingChartTwo;
        private System.Windows.Forms.TextBox txtOverlappingChart;
        private System.Windows.Forms.TextBox txtExistingChart;
        private System.Windows.Forms.TextBox txtOffendingChart;
        private System.Windows.Forms.TextBox txtOverlap;
        /// <summary>
        /// Direction of the shift; cmdOk_Click compares its Text with the localised "Earlier"
        /// string, so any other selection counts as a later shift.
        /// </summary>
        private System.Windows.Forms.ComboBox cboTimeShift;
        private System.Windows.Forms.Button cmdOk;
        /// <summary>
        /// Update date passed in by the caller and handed through unchanged to the business-layer
        /// delete and shift calls.
        /// </summary>
        private DateTime m_dtCurrDate;

        //DATas
        private DataSet m_dsOffending = new DataSet();
        /// <summary>
        /// Each of the three datasets is read through its KT_CHART_CENTER table. Row 0 gives a
        /// chart's start and the last row gives its end, and grpbxCharts_Paint rewrites their
        /// KF_ACT_ST_TM values in place so they can be drawn on one shared window.
        /// </summary>
        private DataSet m_dsExistingOne = new DataSet();
        private DataSet m_dsExistingTwo = new DataSet();

        //Offending Chart
        private int m_iChartCodeOffending = 0;
        /// <summary>
        /// Start and end date of the offending chart; the end date moves one day on when the last
        /// activity runs past minute 1440, see GetConflictingChartDetails.
        /// </summary>
        private DateTime m_dtOffendingStart;
        private DateTime m_dtOffendingEnd;
        /// <summary>
        /// Start and end of the offending chart in minutes after midnight of the matching date
        /// field; they are sent back to the business layer as the chart's original window when it
        /// is shifted.
        /// </summary>
        private int m_iChartOffendingStTm;
        private int m_iChartOffendingEdTm;

        //Existing One
        private int m_iChartExistingOne = 0;
        /// <summary>
        /// Window of the first existing chart as dates plus minutes. Unlike the offending chart,
        /// its end minute is stored without wrapping, so a value above 1440 can occur here.
        /// </summary>
        private DateTime m_dtExistingOneStart;
        private DateTime m_dtExistingOneEnd;
        private int m_iChartExistingOneStTm;
        private int m_iChartExistingOneEdTm;
        /// <summary>
        /// Activity type of the chart's last row; cmdOk_Click uses it to choose between the chart
        /// and the event variants of the delete and shift calls.
        /// </summary>
        private int m_iChartExistingOneActType;

        //Existing Two
        private int m_iChartExistingTwo = 0;
        private DateTime m_dtExistingTwoStart;
        private DateTime m_dtExistingTwoEnd;
        private int m_iChartExistingTwoStTm;
        private int m_iChartExistingTwoEdTm;
        private int m_iChartExistingTwoActType;

        /// <summary>
        /// Driver code returned with the offending chart; it is used for the driver name lookup and
        /// for deleting existing charts or events.
        /// </summary>
        private int m_iDrvCode;
        /// <summary>
        /// Download id, import id and datastream are kept so that cmdOk_Click can reload the dialog
        /// through UIChartConflict_Refresh after an existing chart has been deleted.
        /// </summary>
        private int m_iDownloadID = 0;
        /// <summary>
        /// Passed to UIChartConflict_Refresh as its file type argument; in the code shown it is
        /// only ever set to null.
        /// </summary>
        private string m_strCurrentSource = null;
        private string m_strSelDatastream = null;
        private int m_iImportID = 0;

        /// <summary>
        /// Pixel geometry written by DrawLine and read by DrawOverlap. The start is the x of the
        /// chart's first drawn row, and the duration is the distance from there to the right edge
        /// of the last row, using bar widths rounded up.
        /// </summary>
        private float m_iChartOneExistStart = 0;
        private float m_iChartOneExistDur = 0;
        private float m_iChartOffendStart = 0;
        private float m_iChartOffendDur = 0;
        private float m_iChartTwoExistStart = 0;
        private float m_iChartTwoExistDur = 0;
        /// <summary>
        /// First hour shown at the left end of every timeline; grpbxCharts_Paint computes it so
        /// that the offending chart sits roughly centred in a 24-hour window.
        /// </summary>
        private int m_iTimeHr = 0;
        /// <summary>
        /// Set after the first paint has shifted the datasets' start minutes; without it every
        /// repaint would subtract the window offset again and move the bars.
        /// UIChartConflict_Refresh clears it after reloading data.
        /// </summary>
        private bool bFlag = false;

        /// <summary>
        /// The same extents as the fields above but built from unrounded widths (duration / 3);
        /// DrawOverlap uses them to turn the overlap length back into minutes for its labels.
        /// </summary>
        private float m_iSmallChartOffendDur = 0;
        private float m_iSmallChartTwoExistDur = 0;
        private float m_iSmallChartOneExistDur = 0;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion Private Variables

        /// <summary>
        /// Set to 1 only around the UIChartConflict_Refresh call in cmdOk_Click, so that
        /// GetConflictingChartDetails marks a now resolved conflict without showing its message or
        /// closing the form itself.
        /// </summary>
        private int iFlag = 0;

        /// <summary>
        /// strDatastream is split on '~' and its last field must parse as an integer chart code, or
        /// Convert.ToInt32 throws. Data loading runs last, so GetConflictingChartDetails may
        /// already show a message and call Close before the caller displays the form.
        /// </summary>
        public UIChartConflict(string strDatastream, int intDownloadID, DateTime indtCurUpdateDate, int inintImportID, string strFileType)
        {
            //Initialise UI
            InitializeComponent();

            // All controls are created and laid out here rather than in InitializeComponent, which
            // only sets a base size and a Load handler; the ClientSize set further down replaces
            // its 292x266.
            lblDriver = new Label();
            lblDriverWholeName = new Label();
            lblChartDate = new Label();
            lblChartAdjsmnt = new Label();
            lblExistingChart = new Label();
            lblOffendingChart = new Label();
            lblOverlap = new Label();
            lblOverlapOneTime = new Label();
            lblOverlapTwoTime = new Label();

            optExisitingChartOne = new RadioButton();
            optExisitingChartTwo = new RadioButton();
            optIgnoreChart = new RadioButton();
            optMoveChart = new RadioButton();
            optOverlappingChart = new RadioButton();

            txtTime = new TextBox();
            txtExisitingChartOne = new TextBox();
            txtExisitingChartTwo = new TextBox();
            txtExistingChart = new TextBox();
            txtOffendingChart = new TextBox();
            txtOverlap = new TextBox();
            txtOverlappingChart = new TextBox();

            cboTimeShift = new ComboBox();
            cmdOk = new Button();
            grpbxCharts = new GroupBox();

            // Paired with ResumeLayout(false) below, so the many property changes that follow do
            // not trigger a layout pass each time.
            SuspendLayout();

            // Font name and size come from the Globals "Content" entries; the size is converted
            // from its stored form to a float in points, and the same pattern is repeated for
            // every control.
            lblChartDate.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblChartDate.Location = new Point(8, 8);
            lblChartDate.Name = "lblChartDate";
            lblChartDate.Size = new Size(145, 34);
            // Visible text is looked up by resource key for the current culture; the date label is
            // overwritten with the key text plus the chart date on the first paint.
            lblChartDate.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Date", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

            lblDriverWholeName.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblDriverWholeName.Location = new Point(150, 8);
            lblDriverWholeName.Name = "lblDriverWholeName";
            lblDriverWholeName.Size = new Size(60, 24);
            lblDriverWholeName.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Driver", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

            lblDriver.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // Left without text here; GetConflictingChartDetails fills it with the driver name,
            // but only when an existing chart conflicts.
            lblDriver.Location = new Point(210, 8);
            lblDriver.Name = "lblDriver";
            lblDriver.Size = new Size(165, 34);

            lblChartAdjsmnt.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblChartAdjsmnt.Location = new Point(365, 8);
            lblChartAdjsmnt.Name = "lblChartAdjsmnt";
            lblChartAdjsmnt.Size = new Size(250, 34);
            lblChartAdjsmnt.TabIndex = 1;
            lblChartAdjsmnt.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Automatic", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

            // Placed below the group box (which spans y 42 to 352); its label switches between
            // "ignore" and "delete existing chart" when a chart selector is clicked.
            optIgnoreChart.Location = new Point(8, 360);
            optIgnoreChart.Name = "optIgnoreChart";
            optIgnoreChart.Size = new Size(320, 24);
            optIgnoreChart.TabIndex = 1;
            optIgnoreChart.TabStop = true;
            optIgnoreChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            optIgnoreChart.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Ignore", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            optIgnoreChart.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            // Deleting or ignoring is the default action until the user touches the time inputs,
            // which switch to optMoveChart through txtTime_Selected.
            optIgnoreChart.Checked = true;

            optMoveChart.Location = new Point(8, 380);
            optMoveChart.Name = "optMoveChart";
            optMoveChart.Size = new Size(220, 48);
            optMoveChart.TabIndex = 2;
            optMoveChart.TabStop = true;
            optMoveChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            optMoveChart.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.MoveEventChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            optMoveChart.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];

            // Sits beside optMoveChart; together with cboTimeShift it forms the move option's
            // parameters.
            txtTime.Location = new Point(235, 390);
            txtTime.Name = "txtTime";
            txtTime.Size = new Size(75, 20);
            txtTime.Text = "";
            txtTime.TabIndex = 3;
            txtTime.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtTime.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            // Five characters fit exactly one "hh:mm" value, which is the format the parser in
            // cmdOk_Click expects.
            txtTime.MaxLength = 5;
            // KeyPress blocks characters other than digits, ':' and backspace; LostFocus rejects
            // or normalises what was typed.
            txtTime.KeyPress += new KeyPressEventHandler(this.txtTime_KeyPress);
            txtTime.LostFocus += new EventHandler(this.txtTime_LostFocus);
            // DCMaxShiftVal is a number of minutes that also caps the shift in cmdOk_Click; it is
            // shown as hours and minutes, e.g. 150 becomes "2:30" before FormatTimeString formats
            // it.
            Int32 iTime = Convert.ToInt32(Common.Globals.GetInstance().Settings[("DCMaxShiftVal")].ToString());
            txtTime.Text = CommonFunctions.FormatTimeString(Convert.ToString(Convert.ToInt32(iTime / 60) + ":" + Convert.ToString(iTime % 60)));
            // Clicking or focusing the time box, or changing the direction, all run
            // txtTime_Selected, which selects the move option so the entered time is actually
            // used.
            txtTime.Click += new EventHandler(this.txtTime_Selected);
            txtTime.GotFocus += new EventHandler(this.txtTime_Selected);

            cboTimeShift.Location = new Point(320, 390);
            cboTimeShift.Name = "cboTimeShift";
            cboTimeShift.Size = new Size(125, 20);
            cboTimeShift.TabIndex = 4;
            // DropDownList restricts Text to one of the two localised items, which keeps the
            // string comparison with "Earlier" in cmdOk_Click reliable.
            cboTimeShift.DropDownStyle = ComboBoxStyle.DropDownList;
            cboTimeShift.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            cboTimeShift.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            cboTimeShift.Items.Add(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Earlier", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture));
            cboTimeShift.Items.Add(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Later", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture));
            // The default direction is earlier.
            cboTimeShift.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Earlier", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            cboTimeShift.SelectedIndexChanged += new EventHandler(this.txtTime_Selected);

            // The button image is loaded from the icon folder configured in Globals; a missing
            // file makes the Bitmap constructor throw while the form is being built.
            cmdOk.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "Ok.ico");
            cmdOk.ImageAlign = ContentAlignment.TopCenter;
            cmdOk.Location = new Point(270, 425);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(90, 40);
            cmdOk.TabIndex = 5;
            cmdOk.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            cmdOk.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            cmdOk.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Ok", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            cmdOk.TextAlign = ContentAlignment.BottomCenter;
            cmdOk.Click += new EventHandler(this.cmdOk_Click);

            // The chart selectors, legend swatches and overlap time labels live inside the group
            // box, so their locations below are relative to it.
            grpbxCharts.Controls.AddRange(new Control[] {this.optExisitingChartOne,
						this.optExisitingChartTwo,
						this.optOverlappingChart,
						this.lblExistingChart,
						this.lblOffendingChart,
						this.lblOverlap,
						this.txtExisitingChartOne,
						this.txtExisitingChartTwo,
						this.txtOverlappingChart,
						this.txtExistingChart,
						this.txtOffendingChart,
						this.txtOverlap,
						this.lblOverlapOneTime,
						this.lblOverlapTwoTime});
            grpbxCharts.Location = new Point(8, 42);
            grpbxCharts.Name = "grpbxCharts";
            grpbxCharts.Size = new Size(580, 310);
            grpbxCharts.TabIndex = 0;
            grpbxCharts.TabStop = false;
            grpbxCharts.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            // Timelines are drawn directly on this white surface with CreateGraphics; that drawing
            // is not kept, which is why it is repeated on every Paint.
            grpbxCharts.BackColor = Color.White;
            // Each repaint of the box, e.g. after another window covered it, runs the full drawing
            // again; the one-off data shift inside is guarded by bFlag.
            grpbxCharts.Paint += new PaintEventHandler(this.grpbxCharts_Paint);

            // Selector for the first existing chart, placed beside its timeline, which DrawLine
            // draws at y 60.
            optExisitingChartOne.Location = new Point(16, 48);
            optExisitingChartOne.Name = "optExisitingChartOne";
            optExisitingChartOne.Size = new Size(16, 16);
            optExisitingChartOne.TabIndex = 1;
            optExisitingChartOne.TabStop = true;
            optExisitingChartOne.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            optExisitingChartOne.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            optExisitingChartOne.Click += new EventHandler(this.optExisitingChartOne_Click);

            txtExisitingChartOne.Location = new Point(10, 18);
            txtExisitingChartOne.Name = "txtExisitingChartOne";
            txtExisitingChartOne.Size = new Size(24, 16);
            txtExisitingChartOne.Text = "";
            txtExisitingChartOne.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtExisitingChartOne.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            // Disabled, coloured text boxes serve as colour markers: dark blue marks an existing
            // chart and red marks the offending one.
            txtExisitingChartOne.Enabled = false;
            txtExisitingChartOne.BackColor = Color.DarkBlue;

            // Selector for the second existing chart, level with its timeline at y 240.
            optExisitingChartTwo.Location = new Point(16, 240);
            optExisitingChartTwo.Name = "optExisitingChartTwo";
            optExisitingChartTwo.Size = new Size(16, 16);
            optExisitingChartTwo.TabIndex = 2;
            optExisitingChartTwo.TabStop = true;
            optExisitingChartTwo.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            optExisitingChartTwo.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            optExisitingChartTwo.Click += new EventHandler(this.optExisitingChartTwo_Click);

            txtExisitingChartTwo.Location = new Point(10, 210);
            txtExisitingChartTwo.Name = "txtExisitingChartTwo";
            txtExisitingChartTwo.Size = new Size(24, 16);
            txtExisitingChartTwo.Text = "";
            txtExisitingChartTwo.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtExisitingChartTwo.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            txtExisitingChartTwo.Enabled = false;
            txtExisitingChartTwo.BackColor = Color.DarkBlue;

            // Selector for the offending chart, beside its timeline at y 150; it starts checked,
            // so the offending chart is the default target of delete or move.
            optOverlappingChart.Location = new Point(16, 144);
            optOverlappingChart.Name = "optOverlappingChart";
            optOverlappingChart.Size = new Size(16, 16);
            optOverlappingChart.TabIndex = 1;
            optOverlappingChart.TabStop = true;
            optOverlappingChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            optOverlappingChart.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            optOverlappingChart.Checked = true;
            optOverlappingChart.Click += new EventHandler(this.optOverlappingChart_Click);

            txtOverlappingChart.Location = new Point(10, 114);
            txtOverlappingChart.Name = "txtOverlappingChart";
            txtOverlappingChart.Size = new Size(24, 16);
            txtOverlappingChart.Text = "";
            txtOverlappingChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtOverlappingChart.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            txtOverlappingChart.Enabled = false;
            txtOverlappingChart.BackColor = Color.Red;

            // Legend row at y 270 below the timelines, pairing each swatch with its localised
            // caption.
            lblExistingChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblExistingChart.Location = new Point(48, 270);
            lblExistingChart.Name = "lblExistingChart";
            lblExistingChart.Size = new Size(130, 34);
            lblExistingChart.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.ExistingChartEvent", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

            txtExistingChart.Location = new Point(18, 270);
            txtExistingChart.Name = "txtExistingChart";
            txtExistingChart.Size = new Size(24, 16);
            txtExistingChart.Text = "";
            txtExistingChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtExistingChart.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            txtExistingChart.Enabled = false;
            txtExistingChart.BackColor = Color.DarkBlue;

            lblOffendingChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblOffendingChart.Location = new Point(248, 270);
            lblOffendingChart.Name = "lblOffendingChart";
            lblOffendingChart.Size = new Size(110, 34);
            lblOffendingChart.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Offending", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

            txtOffendingChart.Location = new Point(218, 270);
            txtOffendingChart.Name = "txtOffendingChart";
            txtOffendingChart.Size = new Size(24, 16);
            txtOffendingChart.Text = "";
            txtOffendingChart.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtOffendingChart.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            txtOffendingChart.Enabled = false;
            txtOffendingChart.BackColor = Color.Red;

            lblOverlap.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            lblOverlap.Location = new Point(456, 270);
            lblOverlap.Name = "lblOverlap";
            lblOverlap.Size = new Size(110, 34);
            lblOverlap.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Overlap", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

            txtOverlap.Location = new Point(426, 270);
            txtOverlap.Name = "txtOverlap";
            txtOverlap.Size = new Size(24, 16);
            txtOverlap.Text = "";
            txtOverlap.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            txtOverlap.ForeColor = (Color)Common.Globals.GetInstance().FontColour[("Content")];
            txtOverlap.Enabled = false;
            // Dark grey matches the brush DrawOverlap uses, so this swatch explains the overlap
            // bars.
            txtOverlap.BackColor = Color.DarkGray;

            // Holds the duration of the overlap with the first existing chart; y 90 is the overlap
            // bar row, and DrawOverlap moves the label to just right of the bar.
            lblOverlapOneTime.Location = new Point(530, 90);
            lblOverlapOneTime.Name = "lblOverlapOneTime";
            lblOverlapOneTime.Size = new Size(40, 20);
            lblOverlapOneTime.Text = "";
            lblOverlapOneTime.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

            // Same for the second existing chart, on the overlap row at y 185.
            lblOverlapTwoTime.Location = new Point(530, 185);
            lblOverlapTwoTime.Name = "lblOverlapTwoTime";
            lblOverlapTwoTime.Size = new Size(40, 20);
            lblOverlapTwoTime.Text = "";
            lblOverlapTwoTime.Font = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(600, 480);
            Controls.AddRange(new Control[] {this.lblChartAdjsmnt,
						this.lblChartDate,
						this.grpbxCharts,
						this.optIgnoreChart,
						this.optMoveChart,
						this.txtTime,
						this.cboTimeShift,
						this.cmdOk,
						this.lblDriverWholeName,
						this.lblDriver});
            // The dialog is centred on the screen, with a fixed border and no minimise or
            // maximise, so the hard-coded pixel layout is never resized.
            CenterToScreen();
            Icon = new System.Drawing.Icon(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "TISOffice.ico");

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UIChartConflict";
            Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartEventConflict.FormName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            // Closing runs for every close, whether from the OK handler or the window frame.
            Closing += new System.ComponentModel.CancelEventHandler(this.UIChartConflict_Closing);
            Load += new EventHandler(this.UIChartConflict_Load);

            ResumeLayout(false);

            //  Declare Variables
            string[] strFileDet = strDatastream.Split('~');
            // Arguments are stored so that a later UIChartConflict_Refresh call can reload the
            // same conflict after an existing chart has been removed.
            m_strSelDatastream = strDatastream;
            m_iDownloadID = intDownloadID;
            m_dtCurrDate = indtCurUpdateDate;
            m_iImportID = inintImportID;
            // The offending chart code is the last '~'-separated field of the datastream.
            m_iChartCodeOffending = Convert.ToInt32(strFileDet[strFileDet.Length - 1]);
            // The shared flag starts false, so the caller only sees it set once a path in this
            // dialog marks the conflict resolved.
            Common.Globals.GetInstance().IsChartResolved = false;   //update the content of Isresolved in globals
            // Must run after the controls exist, because it writes the driver label and may show
            // message boxes or close the form.
            GetConflictingChartDetails();

        }

        #region Overridden Functions

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls added to Controls are
            // disposed by the base Form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #endregion Overriden Functions



        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(292, 266);
            Name = "UIChartConflict";
            Load += new System.EventHandler(this.UIChartConflict_Load_1);

        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Get the conflicting chart details
        /// </summary>
        private void GetConflictingChartDetails()
        {
            // Loads the offending chart's rows and driver, works out its start and end as a date
            // plus minutes, and asks the business layer for existing charts of that driver in that
            // window. An empty first result means nothing clashes, so the offending chart is
            // committed at once; otherwise the existing charts' windows and types are copied into
            // fields.
            int iDrvCode = 0;
            //get the chart information to check
            int iResult = new BOImportWizard().GetOffendingChartDetailsGraph(m_iChartCodeOffending, out iDrvCode, out m_dsOffending);
            // The driver code is kept for the name lookup and for deleting existing charts or
            // events in cmdOk_Click.
            m_iDrvCode = iDrvCode;

            // Rows[0] and Rows[tablecount - 1] below need at least one activity row for the
            // offending chart.
            Int32 tablecount = m_dsOffending.Tables["KT_CHART_CENTER"].Rows.Count;
            DateTime dtStartDate = Convert.ToDateTime(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_DT"]);
            Int32 iStartTime = Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_TM"]);

            DateTime dtEndDate = Convert.ToDateTime(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[tablecount - 1]["KF_ACT_ST_DT"]);
            // The end is the last row's start plus its duration; e.g. start 1380 with duration 120
            // gives 1500, which the next step turns into minute 60 of the following day.
            int iEndTime = Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[tablecount - 1]["KF_ACT_ST_TM"]) + Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[tablecount - 1]["KF_ACT_DUR"]);
            // Only one day is carried, and exactly 1440 is kept as 1440 on the same date; the end
            // values found here are also the window passed to GetChartConflictDetails.
            if (iEndTime > 1440)
            {
                dtEndDate = dtEndDate.AddDays(1);
                iEndTime = iEndTime - 1440;
            }
            m_dtOffendingStart = dtStartDate;
            m_dtOffendingEnd = dtEndDate;
            m_iChartOffendingStTm = iStartTime;
            m_iChartOffendingEdTm = iEndTime;

            //Get details of conflicting charts
            int iChartDet = new BOImportWizard().GetChartConflictDetails(iDrvCode, dtStartDate.ToShortDateString(), iStartTime.ToString(), dtEndDate.ToShortDateString(), iEndTime.ToString(), out m_dsExistingOne, out m_dsExistingTwo);
            // Logs the row count of the first existing-chart table; Tables[0] is read here, while
            // the checks below look the table up by name.
            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Called GetChartConflictDetails and it has returned a dataset with rows -" + m_dsExistingOne.Tables[0].Rows.Count, "GetConflictingChartDetails", "UIChartConflict");
            // No first existing chart means no clash remains for this offending chart.
            if (m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count == 0)
            {
                // Passed by reference to ShiftOffendingChart; it stays null here unless the
                // business layer assigns a transaction.
                SqlTransaction sqlTrans = null;

                //check and delete the offending chart
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Call ShiftOffendingChart", "GetConflictingChartDetails", "UIChartConflict");
                // Called with a shift of 0, an empty direction and false as the last argument,
                // whereas the move path in cmdOk_Click passes the entered shift, the direction
                // text and true; the original window is passed as text dates plus minutes.
                int iResultDel = new BOImportWizard().ShiftOffendingChart(m_iChartCodeOffending, m_iDownloadID, m_iImportID, m_dtCurrDate, 0, string.Empty, ref sqlTrans, m_dtOffendingStart.ToString(), m_iChartOffendingStTm, m_dtOffendingEnd.ToString(), m_iChartOffendingEdTm, false);
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Called ShiftOffendingChart and the return value was " + iResultDel, "GetConflictingChartDetails", "UIChartConflict");
                // During a refresh started by cmdOk_Click (iFlag 1), success only sets the flag,
                // and cmdOk_Click then closes the form; no message is shown.
                if (iResultDel == 0 && iFlag == 1)
                {
                    //show the next conflict
                    Common.Globals.GetInstance().IsChartResolved = true;
                }
                else if (iResultDel == 0)   //Successful resolved
                {
                    // On a direct success the user is told, the shared flag is set and the form
                    // closes, which can happen while the constructor is still running.
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.SuccessResolve", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Common.Globals.GetInstance().IsChartResolved = true;
                    Close();
                }
                else if (iResultDel == -632)//record is used by another user
                {
                    // Every non-zero result leaves IsChartResolved false and the form open, with a
                    // localised message chosen per result code.
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (iResultDel == -631)//Conflicting chart cannot be found/altered
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.ExistingChartError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (iResultDel == -630)//Offending chart cannot be found
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.OffendingChartError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (iResultDel == -635)//Overlapping chart has already been resolved
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("635", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else //Error Deleting
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.ErrorProcessing", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                //Retrive details of conflicting chart, get driver name, check if conflicting chart is a chart or event
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log(" In GetConflictingChartDetails and now calling the GetDriverName", "GetConflictingChartDetails", "UIChartConflict");
                // The driver name is only looked up when there is a real conflict to show.
                lblDriver.Text = new BOImportWizard().GetDriverName(iDrvCode);
                //Chart 1 Existing
                if (m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                {
                    // The chart code comes from the first row, the start from the first row and
                    // the end from the last row's start plus duration. The end minute is not
                    // wrapped, so an end at minute 1460 stays 1460 on the last row's date.
                    m_iChartExistingOne = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_CODE"]);
                    m_dtExistingOneStart = Convert.ToDateTime(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_DT"]);
                    //Get the end date, so that if there are different dates, it knows when the chart will end
                    m_dtExistingOneEnd = Convert.ToDateTime(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_ST_DT"]);
                    //Get the chart start time
                    m_iChartExistingOneStTm = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_TM"]);
                    //Get the chart end time
                    m_iChartExistingOneEdTm = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_ST_TM"]) + Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_DUR"]);
                    // Taken from the last row, so a chart whose last row has an event type is
                    // treated as an event by cmdOk_Click.
                    m_iChartExistingOneActType = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_TYPE"]);
                }

                //Chart 2 Existing
                if (m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                {
                    // The second existing chart is optional; when its table is empty these fields
                    // keep their defaults (code 0, DateTime.MinValue, minute 0), and DrawOverlap
                    // skips its overlap bar.
                    m_iChartExistingTwo = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_CODE"]);
                    m_dtExistingTwoStart = Convert.ToDateTime(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_DT"]);
                    //Get the end date for chart ExisitingChartTwo
                    m_dtExistingTwoEnd = Convert.ToDateTime(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_ST_DT"]);
                    //Get the chart start time
                    m_iChartExistingTwoStTm = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_TM"]);
                    //Get the chart end time
                    m_iChartExistingTwoEdTm = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_ST_TM"]) + Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_DUR"]);
                    m_iChartExistingTwoActType = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count - 1]["KF_ACT_TYPE"]);
                }
            }

        }



        /// <summary>
        /// Triggered when the form is closed, to refresh hids_UIImportManager
        /// </summary>
        private void UIChartConflict_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Tells the shared Globals state that the pop-up has been dismissed. Every close,
            // after a delete, a shift or the window frame, ends with DialogResult.Cancel.
            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CheckPopOpen = true;
            // Return OK to refresh hids_UIImportManager(Datagrid in it)
            DialogResult = DialogResult.Cancel;
        }



        private void UIChartConflict_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Draw event/chart lines.
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <param name="iTime"></param>
        /// <param name="dsChart"></param>
        /// <param name="iChartNum"></param>
        private void DrawLine(int iX, int iY, int iTime, DataSet dsChart, int iChartNum)
        {
            // Draws one timeline at (iX, iY): a 480-pixel axis for 24 hours at 3 minutes per
            // pixel, an hour tick every 20 pixels labelled from iTime, a "Chart" or "Event"
            // caption, and one bar per activity row. iChartNum (1 existing one, 2 offending, 3
            // existing two) selects which geometry fields are written for DrawOverlap.
            SolidBrush solidBrush = new SolidBrush(Color.Black);

            // Uses the same configured content font as the controls for the axis labels and the
            // caption.
            Font drawFont = new Font(Convert.ToString(Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Common.Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            Pen penLine = new Pen(Color.Black);

            //  An instance of the Graphics Class
            Graphics graphicLine = grpbxCharts.CreateGraphics();
            // Axis line from x = iX to iX + 480, i.e. 1440 minutes divided by 3.
            graphicLine.DrawLine(penLine, iX, iY, iX + 480, iY);

            // The caption depends on the first row's type: above 4 is labelled an event, below 5 a
            // chart. An empty dataset gets the axis and ticks but no caption and no bars.
            if (dsChart.Tables["KT_CHART_CENTER"].Rows.Count > 0 && Convert.ToInt32(dsChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_TYPE"].ToString()) > 4)
            {
                graphicLine.DrawString(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Event", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), drawFont, solidBrush, iX - 20, iY - 10);
            }
            else if (dsChart.Tables["KT_CHART_CENTER"].Rows.Count > 0 && Convert.ToInt32(dsChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_TYPE"].ToString()) < 5)
            {
                graphicLine.DrawString(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Chart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), drawFont, solidBrush, iX - 20, iY - 10);
            }

            //  Draw Vertical Lines
            int iHour = iTime;
            // 25 ticks from 0 to 480 pixels. Hour labels count up from iTime and go from 24 back
            // to 1, so with iTime 22 the labelled even hours read 22, 24, 2, 4, and midnight is
            // shown as 24.
            for (int i = 0; i <= 480; i = i + 20)
            {
                graphicLine.DrawLine(penLine, iX + i, iY, iX + i, iY + 2);
                // Only even hours get a number, to leave room for the two-digit labels between
                // 20-pixel ticks.
                if (iHour % 2 == 0)
                    graphicLine.DrawString(iHour.ToString(), drawFont, solidBrush, iX + i - 3, iY + 10);
                iHour = iHour + 1;
                if (iHour == 25)
                    iHour = 1;
            }


            //  Draw Event/Chart
            string strXY;
            int iR;
            int iG;
            int iB;
            float fX;
            float fY;
            float fW;
            float fSmallerW;

            for (int i = 0; i < dsChart.Tables["KT_CHART_CENTER"].Rows.Count; i++)
            {
                // x = axis start + minutes / 3, using the start minutes already shifted by
                // grpbxCharts_Paint. The width is rounded up for drawing and also kept unrounded;
                // e.g. start 90 and duration 100 give x 80 past the axis start, width 34 and
                // unrounded width 33.33.
                fX = iX + (Single)(Convert.ToDouble(dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) / 3);
                fY = (Single)Math.Ceiling(Convert.ToDouble(dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_DUR"]) / 3);
                fSmallerW = (Single)(Convert.ToDouble(dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_DUR"]) / 3);

                // Clips a bar that would run past the right end of the axis to end exactly there;
                // e.g. with iX 50, start 1350 and duration 120, x is 500 and the width drops from
                // 40 to 30.
                if (fX + fY > iX + 480)
                {
                    fY = 480 - (Single)(Convert.ToDouble(dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) / 3);
                }
                // Clips a bar that starts before the window by shortening it by the overshoot;
                // e.g. iX 50, start -60 and duration 120 give x 30, and the width becomes 40 - 20
                // = 20 drawn from x 50.
                if (fX < iX)
                {
                    fY = fY + fX - iX;
                    fSmallerW = fSmallerW + fX - iX;
                    fX = iX;
                }

                // The first row's (clipped) x is stored as the chart's pixel start for
                // DrawOverlap.
                if (i == 0)
                {
                    if (iChartNum == 1)
                        m_iChartOneExistStart = fX;
                    else if (iChartNum == 2)
                        m_iChartOffendStart = fX;
                    else if (iChartNum == 3)
                        m_iChartTwoExistStart = fX;
                }

                // At the last row, the chart's extent is measured from its stored start to the end
                // of this row, in rounded and unrounded widths; this relies on the rows being in
                // time order.
                if (i == dsChart.Tables["KT_CHART_CENTER"].Rows.Count - 1)
                {
                    if (iChartNum == 1)
                    {
                        m_iSmallChartOneExistDur = fX + fSmallerW - m_iChartOneExistStart;
                        m_iChartOneExistDur = fX + fY - m_iChartOneExistStart;
                    }
                    else if (iChartNum == 2)
                    {
                        m_iSmallChartOffendDur = fX + fSmallerW - m_iChartOffendStart;
                        m_iChartOffendDur = fX + fY - m_iChartOffendStart;

                    }
                    else if (iChartNum == 3)
                    {
                        m_iSmallChartTwoExistDur = fX + fSmallerW - m_iChartTwoExistStart;
                        m_iChartTwoExistDur = fX + fY - m_iChartTwoExistStart;
                    }
                }
                // Types are compared as strings. Each colour comes from a Settings entry written
                // as "R,G,B", and the bar height stands for the kind of activity: 20 for driving,
                // 15 for available, 10 for work, 5 for rest, all drawn upward from the axis.
                if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "1") //driving
                {
                    strXY = Common.Globals.GetInstance().Settings[("AbbrForDriving")].ToString();
                    string[] strColour = strXY.Split(',');

                    iR = Convert.ToInt32(strColour[0]);
                    iG = Convert.ToInt32(strColour[1]);
                    iB = Convert.ToInt32(strColour[2]);

                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.FromArgb(iR, iG, iB));
                    graphicLine.FillRectangle(solidBrush, fX, iY - 20, fY, 20);
                }


                else if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "2") //available time
                {
                    // Available time and type 10 share the same colour setting and the 15-pixel
                    // height.
                    strXY = Common.Globals.GetInstance().Settings[("AddrForActiveTime")].ToString();
                    string[] strColour = strXY.Split(',');

                    iR = Convert.ToInt32(strColour[0]);
                    iG = Convert.ToInt32(strColour[1]);
                    iB = Convert.ToInt32(strColour[2]);

                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.FromArgb(iR, iG, iB));

                    graphicLine.FillRectangle(solidBrush, fX, iY - 15, fY, 15);
                }

                else if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "3") //work time
                {
                    strXY = Common.Globals.GetInstance().Settings[("AbbrForPassiveTime")].ToString();
                    string[] strColour = strXY.Split(',');

                    iR = Convert.ToInt32(strColour[0]);
                    iG = Convert.ToInt32(strColour[1]);
                    iB = Convert.ToInt32(strColour[2]);

                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.FromArgb(iR, iG, iB));
                    graphicLine.FillRectangle(solidBrush, fX, iY - 10, fY, 10);

                }

                else if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "4") //Rest
                {
                    strXY = Common.Globals.GetInstance().Settings[("AbbrForRestingTime")].ToString();
                    string[] strColour = strXY.Split(',');

                    iR = Convert.ToInt32(strColour[0]);
                    iG = Convert.ToInt32(strColour[1]);
                    iB = Convert.ToInt32(strColour[2]);

                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.FromArgb(iR, iG, iB));
                    graphicLine.FillRectangle(solidBrush, fX, iY - 5, fY, 5);
                }

                else if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "10") //Available Time etc(Allowable Conditions)
                {
                    // Type 10 is drawn exactly like type 2.
                    strXY = Common.Globals.GetInstance().Settings[("AddrForActiveTime")].ToString();
                    string[] strColour = strXY.Split(',');

                    iR = Convert.ToInt32(strColour[0]);
                    iG = Convert.ToInt32(strColour[1]);
                    iB = Convert.ToInt32(strColour[2]);

                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.FromArgb(iR, iG, iB));

                    graphicLine.FillRectangle(solidBrush, fX, iY - 15, fY, 15);
                }

                else if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "20") //Manual entry(Ddriving)
                {
                    // Type 20 is drawn like driving (type 1), with the same colour setting and
                    // height.
                    strXY = Common.Globals.GetInstance().Settings[("AbbrForDriving")].ToString();
                    string[] strColour = strXY.Split(',');

                    iR = Convert.ToInt32(strColour[0]);
                    iG = Convert.ToInt32(strColour[1]);
                    iB = Convert.ToInt32(strColour[2]);

                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.FromArgb(iR, iG, iB));
                    graphicLine.FillRectangle(solidBrush, fX, iY - 20, fY, 20);
                }

                else if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "30") //Ferry or Train
                {
                    // Type 30 is drawn like rest (type 4).
                    strXY = Common.Globals.GetInstance().Settings[("AbbrForRestingTime")].ToString();
                    string[] strColour = strXY.Split(',');

                    iR = Convert.ToInt32(strColour[0]);
                    iG = Convert.ToInt32(strColour[1]);
                    iB = Convert.ToInt32(strColour[2]);

                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.FromArgb(iR, iG, iB));

                    graphicLine.FillRectangle(solidBrush, fX, iY - 5, fY, 5);
                }

                else if (dsChart.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_TYPE"].ToString() == "40") //Break
                {
                    //  An instance of the Graphics Class
                    solidBrush = new SolidBrush(Color.Purple);
                    // Breaks use a fixed purple rather than a configured colour; any row with a
                    // type not listed above still counts in the geometry but draws no bar.
                    graphicLine.FillRectangle(solidBrush, fX, iY - 10, fY, 10);
                }


            }

            // The pen and the Graphics from CreateGraphics are released once the timeline is
            // drawn.
            penLine.Dispose();
            graphicLine.Dispose();

        }

        /// <summary>
        /// Works out, in pixels, where the offending bar overlaps each existing bar, using the
        /// values DrawLine stored, so it has to run after all three DrawLine calls of the same
        /// paint. It draws grey bars at y 90 and y 185 and writes the overlap length in hours and
        /// minutes beside each one.
        /// </summary>
        private void DrawOverlap()
        {
            //*******************Overlapping Charts******************************
            //variables are:
            /*  m_iChartOneExistStart
             *  m_iChartOneExistDur
             *  m_iChartOffendStart
             *  m_iChartOffendDur
             *  m_iChartTwoExistStart
             *  m_iChartTwoExistDur
             *  */

            // An instance of the Graphics Class
            Graphics graphicOverlapping = grpbxCharts.CreateGraphics();
            SolidBrush solidBrush = new SolidBrush(Color.DarkGray);
            // iX is the overlap's left pixel and iY its width; fTimeValue is the width measured
            // with unrounded bar widths, used for the label.
            float iX = 0;
            float iY = 0;
            float fTimeValue = 0;

            //If offending start is greater or equal to chart one exist start
            //                          /////////////////
            //    ////////////////


            if (m_iChartOffendStart >= m_iChartOneExistStart)
            {
                // The offending chart starts at or after the first existing chart, so the overlap
                // begins at the offending start. It ends at whichever chart ends first; e.g.
                // existing 100 to 200 and offending 150 to 250 give a width of 50 pixels.
                iX = m_iChartOffendStart;

                // if offendStart + offendDur(duration) is or >=(larger or equal to) chartOneExist start + chartOneExist Duration
                //                       /////////////////       or        //////////////////
                //    ////////////                                        //

                if (m_iChartOffendStart + m_iChartOffendDur <= m_iChartOneExistStart + m_iChartOneExistDur)
                {
                    iY = m_iChartOffendDur;
                    fTimeValue = m_iSmallChartOffendDur;
                }
                else
                {
                    iY = m_iChartOneExistStart + m_iChartOneExistDur - m_iChartOffendStart;
                    fTimeValue = (m_iChartOneExistStart + m_iSmallChartOneExistDur) - m_iChartOffendStart;
                }
            }


            // if offendStart  is < chart one exist start
            // /////////////////
            //         /////////////////
            //
            else if (m_iChartOffendStart < m_iChartOneExistStart)
            {
                // Mirror case: the existing chart starts later, so the overlap begins at its start
                // and ends at the earlier of the two ends.
                iX = m_iChartOneExistStart;

                // if chartOneExist start + chartOneExist Duration is or >= or larger or equal to offendStart + offendDur(duration) 
                //                                 /////////////////
                //   ///////////////       or    //
                //
                if (m_iChartOneExistStart + m_iChartOneExistDur <= m_iChartOffendStart + m_iChartOffendDur)
                {
                    iY = m_iChartOneExistDur;
                    fTimeValue = m_iSmallChartOneExistDur;
                }
                else
                {
                    iY = m_iChartOffendStart + m_iChartOffendDur - m_iChartOneExistStart;
                    fTimeValue = (m_iChartOffendStart + m_iSmallChartOffendDur) - m_iChartOneExistStart;
                }
            }
            // The first overlap bar sits between the first existing timeline (y 60) and the
            // offending one (y 150), 15 pixels tall.
            graphicOverlapping.FillRectangle(solidBrush, iX, 90, iY, 15);

            // The label only moves and changes when the overlap has a width; it sits 5 pixels
            // right of the bar.
            if (iY != 0)
            {
                lblOverlapOneTime.Location = new System.Drawing.Point((Convert.ToInt32(iX + iY + 5)), 90);
                Single fHour;
                Single fMinute;

                // Pixels are turned back to minutes with the 3-minutes-per-pixel scale; e.g. 25
                // pixels is 75 minutes, giving fHour 1.25 and fMinute 15, which is formatted from
                // "1:15". Under one hour the hour part is written as "00".
                fHour = fTimeValue * 3 / 60;
                fMinute = ((fTimeValue * 3) % 60);

                if (fHour < 1)
                {
                    lblOverlapOneTime.Text = CommonFunctions.FormatTimeString("00" + ":" + Convert.ToInt32(fMinute));
                }
                else
                {
                    lblOverlapOneTime.Text = CommonFunctions.FormatTimeString(Convert.ToInt32(Math.Floor(fHour)) + ":" + Convert.ToInt32(fMinute));
                }
            }

            //**********************************Existing Chart Two*****************************
            iX = 0;
            // The same calculation is repeated for the second existing chart, starting from zero
            // values.
            iY = 0;
            fTimeValue = 0;

            // A zero pixel extent means the second existing dataset was empty and DrawLine stored
            // nothing for it, so no second bar or label is drawn.
            if (m_iChartTwoExistDur > 0)
            {
                //If offending start is greater or equal to chart two exist start
                //                          /////////////////
                //    ////////////////
                if (m_iChartOffendStart >= m_iChartTwoExistStart)
                {
                    // The end test here is written the other way round from the first block but
                    // picks the same earlier end: the existing chart's end when the offending
                    // chart runs longer, otherwise the whole offending bar.
                    iX = m_iChartOffendStart;

                    // if offendStart + offendDur(duration) is or >=(larger or equal to) chartOneExist start + chartOneExist Duration
                    //                       /////////////////       or        //////////////////
                    //    ////////////                                        //

                    if (m_iChartOffendStart + m_iChartOffendDur >= m_iChartTwoExistStart + m_iChartTwoExistDur)
                    {
                        iY = m_iChartTwoExistStart + m_iChartTwoExistDur - m_iChartOffendStart;
                        fTimeValue = (m_iChartTwoExistStart + m_iSmallChartTwoExistDur) - m_iChartOffendStart;
                    }
                    else
                    {
                        iY = m_iChartOffendDur;
                        fTimeValue = m_iSmallChartOffendDur;
                    }
                }


                // if offendStart  is < chart one exist start
                // /////////////////
                //         /////////////////
                //
                else if (m_iChartOffendStart < m_iChartTwoExistStart)
                {
                    // Mirror case for the second chart: the overlap starts where the existing
                    // chart starts and ends at the earlier of the two ends.
                    iX = m_iChartTwoExistStart;

                    // if chartOneExist start + chartOneExist Duration is or >= or larger or equal to offendStart + offendDur(duration) 
                    //                                 /////////////////
                    //   ///////////////       or    //
                    //
                    if (m_iChartTwoExistStart + m_iChartTwoExistDur <= m_iChartOffendStart + m_iChartOffendDur)
                    {
                        iY = m_iChartTwoExistDur;
                        fTimeValue = m_iSmallChartTwoExistDur;
                    }
                    else
                    {
                        iY = m_iChartOffendStart + m_iChartOffendDur - m_iChartTwoExistStart;
                        fTimeValue = (m_iChartOffendStart + m_iSmallChartOffendDur) - m_iChartTwoExistStart;
                    }
                }
                // The second overlap bar sits between the offending timeline (y 150) and the
                // second existing one (y 240).
                graphicOverlapping.FillRectangle(solidBrush, iX, 185, iY, 15);
                // Same label placement and hours/minutes conversion as for the first overlap.
                if (iY > 0)
                {
                    lblOverlapTwoTime.Location = new System.Drawing.Point((Convert.ToInt32(iX + iY + 5)), 185);
                    Single fHour;
                    Single fMinute;

                    fHour = fTimeValue * 3 / 60;
                    fMinute = ((fTimeValue * 3) % 60);

                    if (fHour < 1)
                    {
                        lblOverlapTwoTime.Text = CommonFunctions.FormatTimeString("00" + ":" + Convert.ToInt32(fMinute));
                    }
                    else
                    {
                        lblOverlapTwoTime.Text = CommonFunctions.FormatTimeString(Convert.ToInt32(Math.Floor(fHour)) + ":" + Convert.ToInt32(fMinute));
                    }

                }
            }
            // Only the Graphics object is released here.
            graphicOverlapping.Dispose();
        }

        /// <summary>
        /// On the first paint after data is loaded, chooses a 24-hour window that puts the
        /// offending chart near its middle, and rewrites the start minutes of all three datasets so
        /// that minute 0 is the window's left edge (hour m_iTimeHr). Every paint then draws the
        /// three timelines at y 60, 150 and 240 and finally the overlaps.
        /// </summary>
        private void grpbxCharts_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            //  Draw Existing Chart
            if (!bFlag)
            {
                //*********************offendChart***********
                int iTimeDifference = 0;
                // Row 0 and the last row are read directly, so the offending chart must have rows
                // whenever the box paints.
                int tablecount = m_dsOffending.Tables["KT_CHART_CENTER"].Rows.Count;
                // The date shown in the title label comes from the chart start date column of the
                // first row.
                DateTime dtStartDate = Convert.ToDateTime(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_ST_DT"]);
                Int32 iStartTime = Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_TM"]);

                Int32 iEndTime = Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[tablecount - 1]["KF_ACT_ST_TM"]) + Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[tablecount - 1]["KF_ACT_DUR"]);

                // Total offending duration is the sum of its rows' durations, gaps between rows
                // not counted.
                Int32 iDuration = 0;
                for (int i = 0; i < m_dsOffending.Tables["KT_CHART_CENTER"].Rows.Count; i++)
                {
                    iDuration += Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_DUR"]);
                }
                iTimeDifference = iDuration / 2;

                bool blnChartOffSpill = false;
                // Half the unused part of the day goes before the chart. E.g. start 600 and total
                // 480 give a margin of 480 and a window start of 120, so hour 2 is the left edge
                // and the chart is drawn from pixel 160 to 320 out of 480.
                int iChartOffDifference = (1440 - iDuration) / 2;
                int iChartOffNewStartTime = iStartTime - iChartOffDifference;
                // A window start before midnight wraps to the previous evening. E.g. start 60 and
                // total 480 give -420, which becomes 1020, so m_iTimeHr is 17 and the offset below
                // is -7 hours, moving start minute 60 to 480.
                if (iChartOffNewStartTime < 0)
                {
                    iChartOffNewStartTime = 1440 + iChartOffNewStartTime;
                    blnChartOffSpill = true;
                }
                // Truncated to whole hours so that the axis labels fall on full hours; the chart
                // is therefore only roughly centred.
                m_iTimeHr = iChartOffNewStartTime / 60;

                int iChartOffsetShift = m_iTimeHr;
                if (blnChartOffSpill == true)
                {
                    iChartOffsetShift = 24 - m_iTimeHr;
                    iChartOffsetShift = -iChartOffsetShift;
                }

                // The first offending row's date is the reference day; start minutes from later
                // dates get 1440 added once, whatever the number of days, so times keep rising
                // past midnight.
                DateTime dtActStartDate = Convert.ToDateTime(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[0]["KF_ACT_ST_DT"]);
                for (int i = 0; i < m_dsOffending.Tables["KT_CHART_CENTER"].Rows.Count; i++)
                {
                    //activities of a later day continue after midnight
                    if (dtActStartDate < Convert.ToDateTime(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]))
                    {
                        m_dsOffending.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) + 1440;
                    }
                    // Subtracting the whole-hour offset puts minute 0 at the left end of the axis
                    // for every row.
                    m_dsOffending.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsOffending.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) - (iChartOffsetShift * 60);
                }

                //*******************exist chart 1 ***********
                if (m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                {
                    for (int i = 0; i < m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count; i++)
                    {
                        DateTime dtActDate = Convert.ToDateTime(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]);
                        // Existing rows dated before the reference day lose 1440 minutes, so they
                        // land left of the window or before offending bars; only one day is taken
                        // off.
                        if (dtActStartDate > dtActDate)
                        {
                            m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) - 1440;
                        }

                        if (dtActStartDate < Convert.ToDateTime(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]))
                        {
                            // Rows one or two days after the reference day get 1440 or 2880 added;
                            // rows dated further ahead keep their raw minutes.
                            if (dtActStartDate.AddDays(1) == Convert.ToDateTime(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]))
                            {
                                m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) + 1440;
                            }
                            else if (dtActStartDate.AddDays(2) == Convert.ToDateTime(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]))
                            {
                                m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) + 2880;
                            }
                        }

                        // The same window offset as for the offending chart is applied, so all
                        // three timelines share one time axis.
                        m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) - (iChartOffsetShift * 60);
                    }
                }
                //*******************exist chart 2***********
                if (m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                {
                    // The second existing chart is normalised in exactly the same way as the
                    // first.
                    for (int i = 0; i < m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count; i++)
                    {
                        DateTime dtActDate = Convert.ToDateTime(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]);
                        if (dtActStartDate > dtActDate)
                        {
                            m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) - 1440;
                        }

                        if (dtActStartDate < Convert.ToDateTime(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]))
                        {
                            if (dtActStartDate.AddDays(1) == Convert.ToDateTime(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]))
                            {
                                m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) + 1440;
                            }
                            else if (dtActStartDate.AddDays(2) == Convert.ToDateTime(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_DT"]))
                            {
                                m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) + 2880;
                            }
                        }
                        m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"] = Convert.ToInt32(m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows[i]["KF_ACT_ST_TM"]) - (iChartOffsetShift * 60);
                    }
                }


                // The date label is filled once per data load, together with the shift of the
                // start minutes.
                string strDate = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Date", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + dtStartDate.ToShortDateString();
                lblChartDate.Text = strDate;
                // Marks the shifts as done, so later repaints only redraw the timelines and
                // overlaps.
                bFlag = true;
            }

            //Draw Existing Chart One
            DrawLine(50, 60, m_iTimeHr, m_dsExistingOne, 1);
            //  Draw Offending Chart
            DrawLine(50, 150, m_iTimeHr, m_dsOffending, 2);
            //  Draw Existing Chart Two
            DrawLine(50, 240, m_iTimeHr, m_dsExistingTwo, 3);

            //  Draw Overlap between Chart
            DrawOverlap();
        }

        /// <summary>
        /// Applies the chosen action. Ignore/delete removes the selected existing chart or the
        /// offending chart; move shifts the selected chart by the entered time, but only if it then
        /// no longer overlaps either side and passes the hours-law check. The form closes on
        /// success and stays open with a message otherwise.
        /// </summary>
        private void cmdOk_Click(object sender, System.EventArgs e)
        {
            // Local copies of every window let the move branch try a shifted position without
            // touching the fields, so a rejected shift leaves the dialog's state unchanged.
            DateTime dtEOneExStDate = m_dtExistingOneStart;
            DateTime dtEOneExEdDate = m_dtExistingOneEnd;

            DateTime dtEDTwoExStDate = m_dtExistingTwoStart;
            DateTime dtEDTwoExEdDate = m_dtExistingTwoEnd;

            DateTime dtOffStDate = m_dtOffendingStart;
            DateTime dtOffEdDate = m_dtOffendingEnd;

            // Minutes are held as floats so that the shift arithmetic and AddMinutes below work on
            // the same values.
            float iEOneExistStTime = m_iChartExistingOneStTm;
            float iEOneExistEdTime = m_iChartExistingOneEdTm;

            float iEDTwoExistStTime = m_iChartExistingTwoStTm;
            float iEDTwoExistEdTime = m_iChartExistingTwoEdTm;

            float iOffendStTime = m_iChartOffendingStTm;
            float iOffendEdTime = m_iChartOffendingEdTm;

            // Filled by the hours-law checks with the driver's names and keys for the %1 to %4
            // placeholders of the error message.
            string strDrvFirst = "";
            string strDrvLast = "";
            string strDrvKey1 = "";
            string strDrvKey2 = "";

            BOImportWizard boImportWizard = new BOImportWizard();

            // With the delete/ignore option, the selector in the group box decides: an existing
            // chart is deleted after confirmation, and otherwise the offending chart itself is
            // deleted.
            if (optIgnoreChart.Checked)
            {
                if (optExisitingChartOne.Checked)
                {
                    //Management of Hours Law Runs - Check if existing chart deletion will trigger a conflict in Hours Law Runs
                    //If conflict found, chart will not be deleted.
                    int iResult = new BOImportWizard().CheckHoursLawRunDeleteChart(dtEOneExStDate, (int)iEOneExistStTime, dtEOneExEdDate, (int)iEOneExistEdTime, m_iChartCodeOffending, out strDrvLast, out strDrvFirst, out strDrvKey1, out strDrvKey2);
                    // Zero from the hours-law check means deleting the first existing chart does
                    // not clash there, so the user is asked to confirm.
                    if (iResult == 0)
                    {
                        //Ask if chart is to be deleted.
                        DialogResult result1 = MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.DeleteExistingChartQuestion", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result1 == DialogResult.Yes)
                        {
                            // Activity types below 5 are deleted as a chart, others as an event,
                            // using the type taken from the chart's last row.
                            if (m_iChartExistingOneActType < 5)//Chart
                            {
                                new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOImportWizard().DeleteExistingChart(m_iDrvCode, m_iChartExistingOne, dtEOneExStDate, (int)iEOneExistStTime, dtEOneExEdDate, (int)iEOneExistEdTime);
                            }
                            else//Event
                            {
                                new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOImportWizard().DeleteExistingEvent(m_iDrvCode, m_iChartExistingOne, dtEOneExStDate, (int)iEOneExistStTime, dtEOneExEdDate, (int)iEOneExistEdTime);
                            }
                        }
                        else
                        {
                            // Answering No leaves the dialog open with nothing changed.
                            return;
                        }

                        // After deleting, the dialog reloads the same conflict. With iFlag set, a
                        // reload that finds no clash sets IsChartResolved without its own message,
                        // and the form closes here. If another clash remains, new data is loaded
                        // and the group box repaints.
                        iFlag = 1;
                        UIChartConflict_Refresh(m_strSelDatastream, m_iDownloadID, m_dtCurrDate, m_iImportID, m_strCurrentSource);
                        iFlag = 0;
                        if (Common.Globals.GetInstance().IsChartResolved)
                        {
                            Close();
                        }
                    }
                    else
                    {
                        // The hours-law message fills %1 first name, %2 last name and %3 and %4
                        // with the two keys; the delete is not carried out.
                        string strHLErrMesg = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.HoursLawConflictChartDelete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                        strHLErrMesg = strHLErrMesg.Replace("%1", strDrvFirst);
                        strHLErrMesg = strHLErrMesg.Replace("%2", strDrvLast);
                        strHLErrMesg = strHLErrMesg.Replace("%3", strDrvKey1);
                        strHLErrMesg = strHLErrMesg.Replace("%4", strDrvKey2);
                        MessageBox.Show(strHLErrMesg, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else if (optExisitingChartTwo.Checked)
                {
                    //Management of Hours Law Runs - Check if existing chart two deletion will trigger a conflict in Hours Law Runs
                    //If conflict found, chart will not be deleted.
                    int iResult = boImportWizard.CheckHoursLawRunDeleteChart(dtEDTwoExStDate, (int)iEDTwoExistStTime, dtEDTwoExEdDate, (int)iEDTwoExistEdTime, m_iChartCodeOffending, out strDrvLast, out strDrvFirst, out strDrvKey1, out strDrvKey2);
                    // The second existing chart follows the same check, confirm, delete and reload
                    // sequence as the first.
                    if (iResult == 0)
                    {
                        //Ask if chart is to be deleted.
                        DialogResult result1 = MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.DeleteExistingChartQuestion", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result1 == DialogResult.Yes)
                        {
                            if (m_iChartExistingTwoActType < 5)//Chart
                            {
                                new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOImportWizard().DeleteExistingChart(m_iDrvCode, m_iChartExistingTwo, dtEDTwoExStDate, (int)iEDTwoExistStTime, dtEDTwoExEdDate, (int)iEDTwoExistEdTime);
                            }
                            else//Event
                            {
                                new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOImportWizard().DeleteExistingEvent(m_iDrvCode, m_iChartExistingTwo, dtEDTwoExStDate, (int)iEDTwoExistStTime, dtEDTwoExEdDate, (int)iEDTwoExistEdTime);
                            }
                        }
                        else
                        {
                            return;
                        }

                        iFlag = 1;
                        UIChartConflict_Refresh(m_strSelDatastream, m_iDownloadID, m_dtCurrDate, m_iImportID, m_strCurrentSource);
                        iFlag = 0;
                        if (Common.Globals.GetInstance().IsChartResolved)
                        {
                            Close();
                        }
                    }
                    else
                    {
                        string strHLErrMesg = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.HoursLawConflictChartDelete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                        strHLErrMesg = strHLErrMesg.Replace("%1", strDrvFirst);
                        strHLErrMesg = strHLErrMesg.Replace("%2", strDrvLast);
                        strHLErrMesg = strHLErrMesg.Replace("%3", strDrvKey1);
                        strHLErrMesg = strHLErrMesg.Replace("%4", strDrvKey2);
                        MessageBox.Show(strHLErrMesg, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else
                {
                    //delete chart
                    int iResult = new BOImportWizard().DeleteOffendingChart(m_iChartCodeOffending, m_iDownloadID, m_iImportID, m_dtCurrDate);
                    // Zero closes the form; this delete call reports a busy record with -202, a
                    // different code from the shift calls.
                    if (iResult == 0)//successful deletion
                    {
                        Close();
                    }
                    else if (iResult == -202)//record is used by another user
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else //Error Deleting
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.ErrorProcessing", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            else if (optMoveChart.Checked)
            {
                // Move option: iTime ends up as the shift in minutes, always positive; the
                // direction is applied separately from txttime.
                int iTime = 0;
                string txttime = cboTimeShift.Text;

                //  Checking if textbox is empty
                if (txtTime.Text == string.Empty)
                {
                    // An empty time box only shows a message and moves focus back to it.
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.TimeValue", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtTime.Focus();
                }
                else
                {
                    try
                    {
                        // Reads hours from characters 0-1 and minutes from characters 3-4, e.g.
                        // "01:30" gives 90. "1:30" or a shorter text throws, and the user gets the
                        // same time message.
                        iTime = Convert.ToInt32((txtTime.Text).Substring(0, 2)) * 60 + Convert.ToInt32((txtTime.Text).Substring(3, 2));
                    }
                    catch (Exception ex)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + ex.Message, "cmdOk_Click", "UIChartConflict.cs");
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.TimeValue", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    //  Checking if time is more than the maximum shift value. If so tell user shift is too big! 

                    if (iTime > Convert.ToInt32(Common.Globals.GetInstance().Settings[("DCMaxShiftVal")]))
                    {
                        // The limit is inclusive: a shift equal to DCMaxShiftVal minutes is
                        // allowed, and a larger one is refused with the limit shown in the
                        // message.
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.LargeTimeValue", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + Common.Globals.GetInstance().Settings[("DCMaxShiftVal")].ToString() + " " + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.LargeTimeValueMinutes", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)
                            , Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The chart to move is picked by the selector radio in the group box, and
                        // its rows must have been loaded.
                        if (optExisitingChartOne.Checked)
                        {
                            if (m_dsExistingOne.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                            {
                                // Earlier becomes a negative offset, applied to the start and end
                                // minutes of the chosen chart only.
                                int iShiftVal = iTime;
                                //  Checking if shift time is Earlier or Later
                                if (txttime.Equals(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Earlier", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)))
                                {
                                    iShiftVal = -iTime;
                                }
                                // The shifted start wraps by one day in either direction; e.g.
                                // start 30 moved 60 earlier gives -30, which becomes 1410 on the
                                // previous day.
                                iEOneExistStTime = iEOneExistStTime + iShiftVal;

                                //if time is going to event 1 so that the time become 12:20 (iStartTime)< 0 then a day will be deducted from the date! 
                                if (iEOneExistStTime < 0)
                                {
                                    iEOneExistStTime = 1440 + iEOneExistStTime;
                                    dtEOneExStDate = dtEOneExStDate.Subtract(new TimeSpan(1, 0, 0, 0));

                                    //  Checks if time is going to event 2 so that time becomes 00:20 (iStartTime)> 0, a day will be added to the date! 
                                }
                                else if (iEOneExistStTime > 1439)
                                {
                                    iEOneExistStTime = iEOneExistStTime - 1440;
                                    dtEOneExStDate = dtEOneExStDate.AddDays(1);
                                }


                                // The end wraps the same way. An unwrapped stored end above 1439
                                // is folded too; e.g. 1460 moved 10 earlier gives 1450, which
                                // becomes 10 on the next day.
                                iEOneExistEdTime = iEOneExistEdTime + iShiftVal;
                                //if time is going to event 1 so that the time become 12:20 (iStartTime)< 0 then a day will be deducted from the date! 
                                if (iEOneExistEdTime < 0)
                                {
                                    iEOneExistEdTime = 1440 + iEOneExistEdTime;
                                    dtEOneExEdDate = dtEOneExEdDate.Subtract(new TimeSpan(1, 0, 0, 0));

                                    //  Checks if time is going to event 2 so that time becomes 00:20 (iStartTime)> 0, a day will be added to the date! 
                                }
                                else if (iEOneExistEdTime > 1439)
                                {
                                    iEOneExistEdTime = iEOneExistEdTime - 1440;
                                    dtEOneExEdDate = dtEOneExEdDate.AddDays(1);
                                }

                                //Convert date and time of int into datetime format: dd-mm-yyyy hh:mm:ss
                                dtEOneExStDate = dtEOneExStDate.AddMinutes(iEOneExistStTime);
                                // Each window becomes a full DateTime as date plus minutes. An
                                // absent second chart stays at DateTime.MinValue, which lies
                                // before the offending start and so never blocks the test below.
                                dtEOneExEdDate = dtEOneExEdDate.AddMinutes(iEOneExistEdTime);

                                dtEDTwoExStDate = dtEDTwoExStDate.AddMinutes(iEDTwoExistStTime);
                                dtEDTwoExEdDate = dtEDTwoExEdDate.AddMinutes(iEDTwoExistEdTime);

                                dtOffStDate = dtOffStDate.AddMinutes(iOffendStTime);
                                dtOffEdDate = dtOffEdDate.AddMinutes(iOffendEdTime);

                                // The shift is only accepted when the offending window lies
                                // entirely before or after both existing windows; windows that
                                // only touch at one instant count as free.
                                if ((dtEOneExEdDate <= dtOffStDate || dtEOneExStDate >= dtOffEdDate) &&
                                    (dtEDTwoExEdDate <= dtOffStDate || dtEDTwoExStDate >= dtOffEdDate))
                                {
                                    //Management of Hours Law Runs - Check if the time adjustment of chart one exisiting will be a conflict to Hours Law Runs
                                    //If conflict found, chart will not be adjusted.
                                    int iResult = new BOImportWizard().CheckHoursLawRunShiftChart(dtEOneExStDate, (int)iEOneExistStTime, dtEOneExEdDate, (int)iEOneExistEdTime, m_iChartCodeOffending, out strDrvLast, out strDrvFirst, out strDrvKey1, out strDrvKey2);
                                    // A non-zero hours-law result blocks the shift and names the
                                    // driver in the message; nothing is changed.
                                    if (iResult != 0)
                                    {
                                        string strHLErrMesg = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.HoursLawConflictChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                                        strHLErrMesg = strHLErrMesg.Replace("%1", strDrvFirst);
                                        strHLErrMesg = strHLErrMesg.Replace("%2", strDrvLast);
                                        strHLErrMesg = strHLErrMesg.Replace("%3", strDrvKey1);
                                        strHLErrMesg = strHLErrMesg.Replace("%4", strDrvKey2);
                                        MessageBox.Show(strHLErrMesg, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    }
                                    else
                                    {
                                        SqlTransaction sqlTrans = null;
                                        int iResultShift = 0;
                                        // Here types below 10 go to ShiftExistingChart and the
                                        // rest to ShiftExistingEvent; the delete branch splits at
                                        // 5 instead.
                                        if (m_iChartExistingOneActType < 10)//Chart
                                        {
                                            // The business call gets the unsigned shift, the
                                            // direction text and the offending chart's original
                                            // window, not the locally shifted values computed
                                            // above.
                                            iResultShift = new BOImportWizard().ShiftExistingChart(m_iChartExistingOne, m_iChartCodeOffending, m_iDownloadID, m_iImportID, m_dtCurrDate, iTime, txttime, 
                                                                m_dtOffendingStart.ToString(), m_iChartOffendingStTm, m_dtOffendingEnd.ToString(), m_iChartOffendingEdTm);
                                        }
                                        else//Event
                                        {
                                            iResultShift = new BOImportWizard().ShiftExistingEvent(m_iChartExistingOne, m_iChartCodeOffending, m_iDownloadID, m_iImportID, m_dtCurrDate, iTime, txttime,
                                                                 m_dtOffendingStart.ToString(), m_iChartOffendingStTm, m_dtOffendingEnd.ToString(), m_iChartOffendingEdTm);
                                        }

                                        // Only a zero result closes the form; each error code gets
                                        // its own message and the dialog stays open for another
                                        // choice.
                                        if (iResultShift == 0)
                                        {
                                            Close();
                                        }
                                        else if (iResultShift == -632)//record is used by another user
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else if (iResultShift == -631)//Conflicting chart cannot be found/altered
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.ExistingChartError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else if (iResultShift == -630)//Offending chart cannot be found
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.OffendingChartError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else if (iResultShift == -635)//Overlapping chart has already been resolved
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("635", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else //Error Deleting
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.ErrorProcessing", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.ShiftDoesNotResolveConflict", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.SelectChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else if (optExisitingChartTwo.Checked)
                        {
                            // Moving the second existing chart uses the same arithmetic, overlap
                            // test, hours-law check and result handling as moving the first.
                            if (m_dsExistingTwo.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                            {
                                int iShiftVal = iTime;
                                //  Checking if shift time is Earlier or Later
                                if (txttime.Equals(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Earlier", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)))
                                {
                                    iShiftVal = -iTime;
                                }
                                // The shifted start wraps by one day either way, as for the first
                                // chart.
                                iEDTwoExistStTime = iEDTwoExistStTime + iShiftVal;

                                //if time is going to event 1 so that the time become 12:20 (iStartTime)< 0 then a day will be deducted from the date! 
                                if (iEDTwoExistStTime < 0)
                                {
                                    iEDTwoExistStTime = 1440 + iEDTwoExistStTime;
                                    dtEDTwoExStDate = dtEDTwoExStDate.Subtract(new TimeSpan(1, 0, 0, 0));
                                }
                                //  Checks if time is going to event 2 so that time becomes 00:20 (iStartTime)> 0, a day will be added to the date! 
                                else if (iEDTwoExistStTime > 1439)
                                {
                                    iEDTwoExistStTime = iEDTwoExistStTime - 1440;
                                    dtEDTwoExStDate = dtEDTwoExStDate.AddDays(1);
                                }


                                // The end is shifted and wrapped just like the start.
                                iEDTwoExistEdTime = iEDTwoExistEdTime + iShiftVal;
                                //if time is going to event 1 so that the time become 12:20 (iStartTime)< 0 then a day will be deducted from the date! 
                                if (iEDTwoExistEdTime < 0)
                                {
                                    iEDTwoExistEdTime = 1440 + iEDTwoExistEdTime;
                                    dtEDTwoExEdDate = dtEDTwoExEdDate.Subtract(new TimeSpan(1, 0, 0, 0));
                                }
                                //  Checks if time is going to event 2 so that time becomes 00:20 (iStartTime)> 0, a day will be added to the date! 
                                else if (iEDTwoExistEdTime > 1439)
                                {
                                    iEDTwoExistEdTime = iEDTwoExistEdTime - 1440;
                                    dtEDTwoExEdDate = dtEDTwoExEdDate.AddDays(1);
                                }


                                //Convert date and time of int into datetime format: dd-mm-yyyy hh:mm:ss
                                dtEOneExStDate = dtEOneExStDate.AddMinutes(iEOneExistStTime);
                                dtEOneExEdDate = dtEOneExEdDate.AddMinutes(iEOneExistEdTime);

                                dtEDTwoExStDate = dtEDTwoExStDate.AddMinutes(iEDTwoExistStTime);
                                dtEDTwoExEdDate = dtEDTwoExEdDate.AddMinutes(iEDTwoExistEdTime);

                                dtOffStDate = dtOffStDate.AddMinutes(iOffendStTime);
                                dtOffEdDate = dtOffEdDate.AddMinutes(iOffendEdTime);

                                if ((dtEOneExEdDate <= dtOffStDate || dtEOneExStDate >= dtOffEdDate) &&
                                    (dtEDTwoExEdDate <= dtOffStDate || dtEDTwoExStDate >= dtOffEdDate))
                                {
                                    //Management of Hours Law Runs - Check if the time adjustment of chart two existing will be a conflict to Hours Law Runs
                                    //If conflict found, chart will not be adjusted.
                                    int iResult = new BOImportWizard().CheckHoursLawRunShiftChart(dtEDTwoExStDate, (int)iEDTwoExistStTime, dtEDTwoExEdDate, (int)iEDTwoExistEdTime, m_iChartCodeOffending, out strDrvLast, out strDrvFirst, out strDrvKey1, out strDrvKey2);
                                    // Shown only when the hours-law check fails for the shifted
                                    // second chart.
                                    if (iResult != 0)
                                    {
                                        string strHLErrMesg = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.HoursLawConflictChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                                        strHLErrMesg = strHLErrMesg.Replace("%1", strDrvFirst);
                                        strHLErrMesg = strHLErrMesg.Replace("%2", strDrvLast);
                                        strHLErrMesg = strHLErrMesg.Replace("%3", strDrvKey1);
                                        strHLErrMesg = strHLErrMesg.Replace("%4", strDrvKey2);
                                        MessageBox.Show(strHLErrMesg, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    }
                                    else
                                    {
                                        int iResultShift = 0;
                                        // Same split at type 10 as for the first chart.
                                        if (m_iChartExistingTwoActType < 10)//Chart
                                        {
                                            iResultShift = new BOImportWizard().ShiftExistingChart(m_iChartExistingTwo, m_iChartCodeOffending, m_iDownloadID, m_iImportID, m_dtCurrDate, iTime, txttime,
                                                                 m_dtOffendingStart.ToString(), m_iChartOffendingStTm, m_dtOffendingEnd.ToString(), m_iChartOffendingEdTm);
                                        }
                                        else//Event
                                        {
                                            iResultShift = new BOImportWizard().ShiftExistingEvent(m_iChartExistingTwo, m_iChartCodeOffending, m_iDownloadID, m_iImportID, m_dtCurrDate, iTime, txttime,
                                                                 m_dtOffendingStart.ToString(), m_iChartOffendingStTm, m_dtOffendingEnd.ToString(), m_iChartOffendingEdTm);
                                        }

                                        if (iResultShift == 0)
                                        {
                                            Close();
                                        }
                                        else if (iResultShift == -632)//record is used by another user
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else if (iResultShift == -631)//Conflicting chart cannot be found/altered
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.ExistingChartError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else if (iResultShift == -630)//Offending chart cannot be found
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.OffendingChartError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else if (iResultShift == -635)//Overlapping chart has already been resolved
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("635", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else //Error Deleting
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.ErrorProcessing", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.ShiftDoesNotResolveConflict", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.SelectChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else if (optOverlappingChart.Checked)
                        {
                            // Moving the offending chart shifts its own window and checks it
                            // against both existing windows left where they are.
                            if (m_dsOffending.Tables["KT_CHART_CENTER"].Rows.Count > 0)
                            {
                                int iShiftVal = iTime;
                                //  Checking if shift time is Earlier or Later
                                if (txttime.Equals(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Earlier", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)))
                                {
                                    iShiftVal = -iTime;
                                }

                                // E.g. an offending start of 1400 moved 60 later gives 1460, which
                                // becomes minute 20 of the next day.
                                iOffendStTime = iOffendStTime + iShiftVal;

                                //if time is going to event 1 so that the time become 12:20 (iStartTime)< 0 then a day will be deducted from the date! 
                                if (iOffendStTime < 0)
                                {
                                    iOffendStTime = 1440 + iOffendStTime;
                                    dtOffStDate = dtOffStDate.Subtract(new TimeSpan(1, 0, 0, 0));
                                }
                                    //  Checks if time is going to event 2 so that time becomes 00:20 (iStartTime)> 0, a day will be added to the date! 
                                else if (iOffendStTime > 1439)
                                {
                                    iOffendStTime = iOffendStTime - 1440;
                                    dtOffStDate = dtOffStDate.AddDays(1);
                                }

                                // The offending end is at most 1440 after
                                // GetConflictingChartDetails, so a later shift of any size wraps
                                // it onto the next date.
                                iOffendEdTime = iOffendEdTime + iShiftVal;
                                //if time is going to event 1 so that the time become 12:20 (iStartTime)< 0 then a day will be deducted from the date! 
                                if (iOffendEdTime < 0)
                                {
                                    iOffendEdTime = 1440 + iOffendEdTime;
                                    dtOffEdDate = dtOffEdDate.Subtract(new TimeSpan(1, 0, 0, 0));
                                }
                                    //  Checks if time is going to event 2 so that time becomes 00:20 (iStartTime)> 0, a day will be added to the date! 
                                else if (iOffendEdTime > 1439)
                                {
                                    iOffendEdTime = iOffendEdTime - 1440;
                                    dtOffEdDate = dtOffEdDate.AddDays(1);
                                }

                                //Convert date and time of int into datetime format: dd-mm-yyyy hh:mm:ss
                                dtEOneExStDate = dtEOneExStDate.AddMinutes(iEOneExistStTime);
                                dtEOneExEdDate = dtEOneExEdDate.AddMinutes(iEOneExistEdTime);

                                dtEDTwoExStDate = dtEDTwoExStDate.AddMinutes(iEDTwoExistStTime);
                                dtEDTwoExEdDate = dtEDTwoExEdDate.AddMinutes(iEDTwoExistEdTime);

                                dtOffStDate = dtOffStDate.AddMinutes(iOffendStTime);
                                dtOffEdDate = dtOffEdDate.AddMinutes(iOffendEdTime);

                                if ((dtEOneExEdDate <= dtOffStDate || dtEOneExStDate >= dtOffEdDate) &&
                                    (dtEDTwoExEdDate <= dtOffStDate || dtEDTwoExStDate >= dtOffEdDate))
                                {

                                    //Management of Hours Law Runs - Check if the time adjustment of offending chart will be a conflict to Hours Law Runs
                                    //If conflict found, chart will not be adjusted.
                                    int iResult = new BOImportWizard().CheckHoursLawRunShiftChart(dtOffStDate, (int)iOffendStTime, dtOffEdDate, (int)iOffendEdTime, m_iChartCodeOffending, out strDrvLast, out strDrvFirst, out strDrvKey1, out strDrvKey2);
                                    // The hours-law check for the offending chart uses its shifted
                                    // window; a failure leaves everything unchanged.
                                    if (iResult != 0)
                                    {
                                        string strHLErrMesg = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.HoursLawConflictChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                                        strHLErrMesg = strHLErrMesg.Replace("%1", strDrvFirst);
                                        strHLErrMesg = strHLErrMesg.Replace("%2", strDrvLast);
                                        strHLErrMesg = strHLErrMesg.Replace("%3", strDrvKey1);
                                        strHLErrMesg = strHLErrMesg.Replace("%4", strDrvKey2);
                                        MessageBox.Show(strHLErrMesg, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    }
                                    else
                                    {
                                        // Passed by reference as in GetConflictingChartDetails;
                                        // here the last argument is true and the real shift and
                                        // direction are sent.
                                        SqlTransaction sqlTrans = null;
                                        int iResultShift = 0;
                                        iResultShift = new BOImportWizard().ShiftOffendingChart(m_iChartCodeOffending, m_iDownloadID, m_iImportID, m_dtCurrDate, iTime, txttime, ref sqlTrans,
                                                            m_dtOffendingStart.ToString(), m_iChartOffendingStTm, m_dtOffendingEnd.ToString(), m_iChartOffendingEdTm, true);
                                        if (iResultShift == 0)
                                        {
                                            Close();
                                        }
                                        else if (iResultShift == -632)//record is used by another user
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.error", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else if (iResultShift == -630)//Offending chart cannot be found
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.OffendingChartError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else if (iResultShift == -635)//Overlapping chart has already been resolved
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("635", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else //Error Deleting
                                        {
                                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ConflictList.ErrorProcessing", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.ShiftDoesNotResolveConflict", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                // The offending dataset had no rows, so there is nothing to move.
                                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.SelectChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Receives the Key eg. 08:20(Only numeric values are allowed)and sends it to txtTime_LostFocus via e.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTime_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Lets through only '0' to '9' (codes 48 to 57), ':' and backspace (code 8); any other
            // key press is marked handled, which keeps it out of the text box.
            if (Convert.ToInt32(e.KeyChar) <= 57 && Convert.ToInt32(e.KeyChar) >= 48 || e.KeyChar == ':' || Convert.ToInt32(e.KeyChar) == 8)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Receives the Key eg. 08:20 and validates it. eg, 08:20(Correct), 0820(Incorrect), :20(Incorrect), etc. Stops when something is incorrect and ask the user to correct.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTime_LostFocus(System.Object sender, System.EventArgs e)
        {
            // Checks and normalises the time text when the box loses focus; an empty box is left
            // for cmdOk_Click to reject.
            string sChk = txtTime.Text;

            if (sChk == "")
            {
                return;
            }
            else if (sChk.Length > 4 && Validator.CheckNumeric(sChk))
            {
                // Five digits without a colon, e.g. "01230", cannot be a time, so the user is told
                // and focus goes back to the box.
                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.TimeValue", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtTime.Focus();
            }

            else
            {
                // One or two digits are taken as whole hours, e.g. "8" becomes "8:00" before
                // formatting.
                if (Validator.CheckNumeric(sChk) && sChk.Length <= 2)
                {
                    sChk = sChk + ":00";
                }

                // All other input, with or without a colon, is passed to FormatTimeString and
                // written back into the box.
                sChk = CommonFunctions.FormatTimeString(sChk);
                txtTime.Text = sChk;
            }

        }

        private void UIChartConflict_Load_1(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Wired to the time box's Click and GotFocus and to the direction change, so touching
        /// either shift input selects the move action.
        /// </summary>
        private void txtTime_Selected(object sender, System.EventArgs e)
        {
            optMoveChart.Checked = true;
        }

        /// <summary>
        /// Selecting an existing chart relabels the first action as deleting that existing chart;
        /// the label changes only on a click, not when Checked is set in code.
        /// </summary>
        private void optExisitingChartTwo_Click(object sender, System.EventArgs e)
        {
            optIgnoreChart.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.DeleteExistingChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
        }

        private void optExisitingChartOne_Click(object sender, System.EventArgs e)
        {
            optIgnoreChart.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.DeleteExistingChart", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
        }

        /// <summary>
        /// Selecting the offending chart restores the "ignore" wording of the first action.
        /// </summary>
        private void optOverlappingChart_Click(object sender, System.EventArgs e)
        {
            optIgnoreChart.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ChartConflict.Ignore", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
        }

        /// <summary>
        /// Reloads the dialog for a datastream, e.g. after an existing chart was deleted. It resets
        /// the loaded data and geometry, reparses the offending chart code, fetches the conflict
        /// again and repaints. Any exception is only logged, leaving the form as far as it got.
        /// </summary>
        public void UIChartConflict_Refresh(string strDatastream, int intDownloadID, DateTime indtCurUpdateDate, int inintImportID, string strFileType)
        {
            try
            {

                //Offending Chart
                m_dsOffending = new DataSet();
                // New empty datasets stop the start-minute shifts of the previous paint from being
                // applied twice to the new data.
                m_dsExistingOne = new DataSet();
                m_dsExistingTwo = new DataSet();
                m_iChartCodeOffending = 0;
                m_iChartExistingOne = 0;
                m_iChartExistingTwo = 0;
                m_dtExistingTwoStart = new DateTime();
                m_dtExistingTwoEnd = new DateTime();
                m_iChartExistingTwoStTm = 0;
                m_iChartExistingTwoEdTm = 0;
                m_iChartExistingTwoActType = 0;
                m_iDownloadID = 0;
                m_strCurrentSource = null;
                m_strSelDatastream = null;
                m_iImportID = 0;
                m_iChartOneExistStart = 0;
                m_iChartOneExistDur = 0;
                m_iChartOffendStart = 0;
                m_iChartOffendDur = 0;
                m_iChartTwoExistStart = 0;
                m_iChartTwoExistDur = 0;
                m_iTimeHr = 0;
                m_iSmallChartOffendDur = 0;
                m_iSmallChartTwoExistDur = 0;
                m_iSmallChartOneExistDur = 0;
                m_dtCurrDate = new DateTime();
                //  Declare Variables
                string[] strFileDet = strDatastream.Split('~');

                // DrawOverlap only writes these labels when there is an overlap, so they are
                // cleared here to avoid showing stale times.
                lblOverlapOneTime.Text = "";
                lblOverlapTwoTime.Text = "";
                m_strSelDatastream = strDatastream;
                m_iDownloadID = intDownloadID;
                m_dtCurrDate = indtCurUpdateDate;
                m_iImportID = inintImportID;
                // As in the constructor, the chart code is the last '~' field, and the shared flag
                // restarts at false before the data is fetched again.
                m_iChartCodeOffending = Convert.ToInt32(strFileDet[strFileDet.Length - 1]);
                Common.Globals.GetInstance().IsChartResolved = false;   //update the content of Isresolved in globals
                // Lets the next paint choose a new window and shift the freshly loaded datasets.
                bFlag = false;
                // With iFlag set by cmdOk_Click, a reload that finds no clash only sets
                // IsChartResolved and leaves closing to the caller.
                GetConflictingChartDetails();
                // Invalidating asks for a new Paint of the group box, which redraws it from the
                // reloaded data.
                grpbxCharts.Invalidate();
            }
            catch (Exception ex)
            {
                // Only the message text is logged; the caller still reads IsChartResolved to
                // decide whether to close.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log(ex.Message, "UIChartConflict_Refresh", "UIChartConflict");
            }
        }
        #endregion Event Handling

    }
}
