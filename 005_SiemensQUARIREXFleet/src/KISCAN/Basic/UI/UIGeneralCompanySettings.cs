/*
 * Builds a company-wide settings screen and places it into three panels supplied by the main
 * window. The screen has drop-down lists for currency unit, number of decimals, decimal symbol,
 * distance, speed, volume and consumption, plus up-down boxes for password maximum length and
 * validity days. LoadParameters fills the lists from the choices table of GetCompanySetting,
 * selects the stored values from GetCompanyDefaultSetting, keeps the raw values in parallel arrays
 * and records the shown texts as snapshots. The OK handler maps each selected index back to its
 * raw value, saves it through BOSettings with the update dates captured at load, and reloads;
 * Cancel only reloads. The two delegates given to the main window report unsaved changes and the
 * last save outcome, and choosing a distance unit rewrites speed, volume and consumption to match.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// The class <c>UIGeneralCompanySettings</c> builds the user interface
    /// for Companey settings in system  
    /// </summary>
    public class UIGeneralCompanySettings
    {
        /// <summary>
        /// To save the settings
        /// </summary>
        private Button m_cmdOk;
        /// <summary>
        /// To Cancel the settings
        /// </summary>
        private Button m_cmdCancel;
        /// <summary>
        /// To specify the consumption values
        /// </summary>
        private GroupBox m_grpbxConsumption;
        private GroupBox m_grpbxMeasurementUnits;
        private GroupBox m_grpbxCurreny;
        /// <summary>
        /// specifies the password settings values
        /// </summary>
        private GroupBox m_grpbxPassword;
        /// <summary>
        /// Every combo box here is a drop-down list whose items are localized display texts. The
        /// raw stored value behind item k sits at index k of the matching m_arr array, and the OK
        /// handler relies on that pairing.
        /// </summary>
        private ComboBox m_cboConsumption;
        private ComboBox m_cboCurrencyUnit;
        private ComboBox m_cboDecimalSymbol;
        private ComboBox m_cboNumberOfDecimal;
        private ComboBox m_cboVolume;
        private ComboBox m_cboSpeed;
        private ComboBox m_cboDistance;
        /// <summary>
        /// m_numMaxLength is limited to 5 through 15 in the constructor, while m_numValDays keeps
        /// the NumericUpDown default range of 0 through 100. Assigning a value outside either range
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private NumericUpDown m_numMaxLength;
        private NumericUpDown m_numValDays;
        private Label m_lblVolume;
        private Label m_lblSpeed;
        private Label m_lblDistance;
        private Label m_lblNumberOfDecimal;
        private Label m_lblCurrenyUnit;
        private Label m_lblDecimalSymbol;
        private Label m_lblMinLength;
        private Label m_lblValidityDays;
        private Label m_lblDays;

		// Update dates used for caching
		private string dtCurrencyunit;
		/// <summary>
		/// These strings receive the KF_UPDATE_DATE text of the default-settings rows in
		/// LoadParameters and are parsed into the DateTime fields below. The parsed dates of the
		/// seven list settings are handed to SaveCompanySetting along with the new values.
		/// </summary>
		private string dtNumberofdecimals;
		private string dtDecimalsymbol;
		private string dtDistance;
		private string dtSpeed;
		private string dtVolume;
		private string dtConsumption;
		private string dtMaxLength;
		private string dtValidDays;
		/// <summary>
		/// Parsed forms of the update-date strings, refreshed on every LoadParameters call, so a
		/// save always carries the dates read by the most recent successful load.
		/// </summary>
		private DateTime dtNumberofdecimalsDT;
		private DateTime dtDecimalsymbolDT;
		private DateTime dtDistanceDT;
		private DateTime dtSpeedDT;
		private DateTime dtVolumeDT;
		private DateTime dtConsumptionDT;
		private DateTime dtMaxLengthDT;
		private DateTime dtValidDaysDT;

        /*
         * Boolean variable to get the Variable and not to 
         * refresh the description while setting localization
         */
        private bool m_bResult = false;

        #region - RC Changes -
        /// <summary>
        /// Snapshots of what each box showed right after a load or a successful save.
        /// ReceiveCallback compares the current texts against them to find unsaved changes, and
        /// DistanceUnitSelected updates the speed, volume and consumption snapshots whenever it
        /// changes those boxes itself. m_strNumOfCharts is the snapshot of the number-of-decimals
        /// box.
        /// </summary>
        private string m_strCurrencyUnit = null;
        private string m_strNumOfCharts = null;
        private string m_strDecimalSymbol = null;
        private string m_strDistance = null;
        private string m_strSpeed = null;
        private string m_strVolume = null;
        private string m_strConsumption = null;
        private string m_strMaxLength = null;
        private string m_strValDays = null;
        /// <summary>
        /// Raw parameter values, in the same order as the items of the matching combo box. Each
        /// array is sized to the full row count of the choices table, so only its leading slots are
        /// filled and the rest stay null.
        /// </summary>
        private string[] m_arrCurrencyUnit = null;
        private string[] m_arrNumberOfDecimals = null;
        private string[] m_arrDecimalSymbol = null;
        private string[] m_arrDistance = null;
        private string[] m_arrSpeed = null;
        private string[] m_arrVolume = null;
        private string[] m_arrConsumption = null;
        #endregion - RC Changes -

        /// <summary>
        /// To temporarily hold the data
        /// </summary>
        private System.Collections.Hashtable HtGlobal = new System.Collections.Hashtable();
        private System.Collections.Hashtable ht = new System.Collections.Hashtable();

        private MainWindow appWindow;
        /// <summary>
        /// Stays DateTime.MinValue, the default, until LoadParameters parses the stored
        /// currency-unit update date.
        /// </summary>
        private DateTime dtCurrencyunitDT = default(DateTime);

        /// <summary>
        /// Creates and styles every control, replaces the contents of the three panels owned by the
        /// main window, registers the two callback delegates on it and then loads the stored
        /// settings. The panels are passed by ref, but only their contents are changed. Font names,
        /// sizes and colours come from Globals lookups keyed by ContentNavBar for the buttons and
        /// by Content for everything else.
        /// </summary>
        public UIGeneralCompanySettings(MainWindow inAppWindow,
            ref Panel inPanelContent, ref Panel inPanelContentNavBar,
            ref Panel inPanelCountryIdentifier)
        {
            appWindow = inAppWindow;
            Logger.GetInstance().Log("Creating an Object for the System Setting",
                "UIGeneralCompanySettings", "UIGeneralCompanySetting.cs");

            
            m_cmdOk = new Button();
            m_cmdCancel = new Button();
            m_grpbxConsumption = new GroupBox();
            m_cboConsumption = new ComboBox();
            m_grpbxMeasurementUnits = new GroupBox();
            m_cboVolume = new ComboBox();
            m_cboSpeed = new ComboBox();
            m_lblVolume = new Label();
            m_lblSpeed = new Label();
            m_lblDistance = new Label();
            m_cboDistance = new ComboBox();
            m_grpbxCurreny = new GroupBox();
            m_grpbxPassword = new GroupBox();
            m_cboCurrencyUnit = new ComboBox();
            m_cboDecimalSymbol = new ComboBox();
            m_cboNumberOfDecimal = new ComboBox();
            m_numValDays = new NumericUpDown();
            m_numMaxLength = new NumericUpDown();
            m_lblDecimalSymbol = new Label();
            m_lblNumberOfDecimal = new Label();
            m_lblCurrenyUnit = new Label();
            m_lblMinLength = new Label();
            m_lblValidityDays = new Label();
            m_lblDays = new Label();

            // Layout of the four group boxes is suspended while their children and properties are
            // set, so no layout pass runs on half-configured groups.
            m_grpbxConsumption.SuspendLayout();
            m_grpbxMeasurementUnits.SuspendLayout();
            m_grpbxCurreny.SuspendLayout();
            m_grpbxPassword.SuspendLayout();


            // The font size stored in Globals is converted through double to float. The colour
            // entry is unboxed directly, so it must hold a Color value or the cast throws.
            m_cmdOk.BackColor = SystemColors.ActiveBorder;
            m_cmdOk.Font = new Font(
                Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cmdOk.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"]);
            // The icon file is read from the folder returned by GetIconLocation. The Bitmap
            // constructor throws if the file does not exist, and since nothing here catches it,
            // the exception reaches whoever creates this screen.
            m_cmdOk.Image = new Bitmap(inAppWindow.GetIconLocation() + "OK.ico");
            m_cmdOk.ImageAlign = ContentAlignment.TopCenter;
            m_cmdOk.Location = new Point(8, 9);
            m_cmdOk.Name = "m_cmdOk";
            m_cmdOk.Size = new Size(68, 40);
            // Tab order runs currency unit 1, number of decimals 2, decimal symbol 3, distance 4,
            // speed 5, volume 6, consumption 7, Cancel 8 and OK 9.
            m_cmdOk.TabIndex = 9;
            m_cmdOk.Text = ResourceHandler.GetValue("Setting.Ok", Globals.GetInstance().Culture);
            m_cmdOk.TextAlign = ContentAlignment.BottomCenter;
            // Saving happens in m_cmdOk_Click. This button object is also what ReceiveCallback
            // hands back when the user agrees to save pending changes.
            m_cmdOk.Click += new EventHandler(m_cmdOk_Click);
         
            m_cmdCancel.BackColor = SystemColors.ActiveBorder;
            m_cmdCancel.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cmdCancel.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"]);
            m_cmdCancel.Image = new Bitmap(inAppWindow.GetIconLocation() + "Cancel.Ico");
            m_cmdCancel.ImageAlign = ContentAlignment.TopCenter;
            m_cmdCancel.Location = new Point(80, 9);
            m_cmdCancel.Name = "m_cmdCancel";
            m_cmdCancel.Size = new Size(68, 40);
            m_cmdCancel.TabIndex = 8;
            m_cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel", Globals.GetInstance().Culture);
            m_cmdCancel.TextAlign = ContentAlignment.BottomCenter;
            // Cancel discards unsaved choices by reloading everything from the database.
            m_cmdCancel.Click += new EventHandler(m_cmdCancel_Click);


            // The three top groups are laid out left to right at x = 8, 358 and 595, each 144
            // pixels high. The password group sits below them at y = 170.
            m_grpbxConsumption.Controls.Add(m_cboConsumption);
            m_grpbxConsumption.FlatStyle = FlatStyle.Flat;
            m_grpbxConsumption.Location = new Point(595, 16);
            m_grpbxConsumption.Name = "m_grpbxConsumption";
            m_grpbxConsumption.Size = new Size(148, 144);
            m_grpbxConsumption.TabStop = false;
            m_grpbxConsumption.Text = ResourceHandler.GetValue("Setting.Consumption", Globals.GetInstance().Culture);
            m_grpbxConsumption.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(
                Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_grpbxConsumption.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_cboConsumption.Location = new Point(22, 28);
            m_cboConsumption.Name = "m_cboConsumption";
            m_cboConsumption.Size = new Size(96, 24);
            m_cboConsumption.TabIndex = 7;
            // DropDownList stops free typing, so the box can only hold one of its items. Assigning
            // Text later selects the item whose text matches.
            m_cboConsumption.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboConsumption.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboConsumption.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            // The measurement group stacks distance, speed and volume at y = 28, 60 and 95, with
            // the labels at x = 20 and the boxes to their right.
            m_grpbxMeasurementUnits.Controls.Add(m_cboVolume);
            m_grpbxMeasurementUnits.Controls.Add(m_cboSpeed);
            m_grpbxMeasurementUnits.Controls.Add(m_lblVolume);
            m_grpbxMeasurementUnits.Controls.Add(m_lblSpeed);
            m_grpbxMeasurementUnits.Controls.Add(m_lblDistance);
            m_grpbxMeasurementUnits.Controls.Add(m_cboDistance);
            m_grpbxMeasurementUnits.FlatStyle = FlatStyle.Flat;
            m_grpbxMeasurementUnits.Location = new Point(358, 16);
            m_grpbxMeasurementUnits.Name = "m_grpbxMeasurementUnits";
            m_grpbxMeasurementUnits.Size = new Size(229, 144);
            m_grpbxMeasurementUnits.TabStop = false;
            m_grpbxMeasurementUnits.Text = ResourceHandler.GetValue("Setting.MeasurementUnits", Globals.GetInstance().Culture);
            m_grpbxMeasurementUnits.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_grpbxMeasurementUnits.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_cboVolume.Location = new Point(122, 95);
            m_cboVolume.Name = "m_cboVolume";
            m_cboVolume.Size = new Size(92, 24);
            m_cboVolume.TabIndex = 6;
            m_cboVolume.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboVolume.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboVolume.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_cboSpeed.Location = new Point(122, 60);
            m_cboSpeed.Name = "m_cboSpeed";
            m_cboSpeed.Size = new Size(92, 24);
            m_cboSpeed.TabIndex = 5;
            m_cboSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboSpeed.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboSpeed.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblVolume.Location = new Point(20, 98);
            m_lblVolume.Name = "m_lblVolume";
            m_lblVolume.Size = new Size(96, 16);
            m_lblVolume.Text = ResourceHandler.GetValue("Setting.Volume", Globals.GetInstance().Culture);
            m_lblVolume.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblVolume.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblSpeed.Location = new Point(20, 65);
            m_lblSpeed.Name = "m_lblSpeed";
            m_lblSpeed.Size = new Size(97, 16);
            m_lblSpeed.Text = ResourceHandler.GetValue("Setting.Speed", Globals.GetInstance().Culture);
            m_lblSpeed.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblSpeed.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblDistance.Location = new Point(20, 32);
            m_lblDistance.Name = "lbDistance";
            m_lblDistance.Size = new Size(96, 16);
            m_lblDistance.Text = ResourceHandler.GetValue("Setting.Distance", Globals.GetInstance().Culture);
            m_lblDistance.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblDistance.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_cboDistance.Location = new Point(122, 28);
            m_cboDistance.Name = "m_cboDistance";
            m_cboDistance.Size = new Size(92, 24);
            m_cboDistance.TabIndex = 4;
            m_cboDistance.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboDistance.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboDistance.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            // The currency group holds the unit, number-of-decimals and decimal-symbol lists at y
            // = 28, 62 and 95, with their labels on the left.
            m_grpbxCurreny.Controls.Add(m_cboCurrencyUnit);
            m_grpbxCurreny.Controls.Add(m_cboDecimalSymbol);
            m_grpbxCurreny.Controls.Add(m_cboNumberOfDecimal);
            m_grpbxCurreny.Controls.Add(m_lblDecimalSymbol);
            m_grpbxCurreny.Controls.Add(m_lblNumberOfDecimal);
            m_grpbxCurreny.Controls.Add(m_lblCurrenyUnit);
            m_grpbxCurreny.FlatStyle = FlatStyle.Flat;
            m_grpbxCurreny.Location = new Point(8, 16);
            m_grpbxCurreny.Name = "m_grpbxCurreny";
            m_grpbxCurreny.Size = new Size(342, 144);
            m_grpbxCurreny.TabStop = false;
            m_grpbxCurreny.Text = ResourceHandler.GetValue("Setting.Curreny", Globals.GetInstance().Culture);
            m_grpbxCurreny.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_grpbxCurreny.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            // The password group carries the maximum-length and validity-days boxes, their two
            // labels and a trailing days label.
            m_grpbxPassword.Controls.Add(m_numMaxLength);
            m_grpbxPassword.Controls.Add(m_numValDays);
            m_grpbxPassword.Controls.Add(m_lblMinLength);
            m_grpbxPassword.Controls.Add(m_lblValidityDays);
            m_grpbxPassword.Controls.Add(m_lblDays);


            m_grpbxPassword.FlatStyle = FlatStyle.Flat;
            m_grpbxPassword.Location = new Point(8, 170);
            m_grpbxPassword.Name = "m_grpbxPassword";
            m_grpbxPassword.Size = new Size(360, 112);
            m_grpbxPassword.TabStop = false;
            m_grpbxPassword.Text = ResourceHandler.GetValue("Setting.PasswordSettings", Globals.GetInstance().Culture);
            m_grpbxPassword.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_grpbxPassword.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_cboCurrencyUnit.Location = new Point(227, 28);
            m_cboCurrencyUnit.Name = "m_cboCurrencyUnit";
            m_cboCurrencyUnit.Size = new Size(102, 24);
            m_cboCurrencyUnit.TabIndex = 1;
            m_cboCurrencyUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboCurrencyUnit.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboCurrencyUnit.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_cboDecimalSymbol.Location = new Point(228, 95);
            m_cboDecimalSymbol.Name = "m_cboDecimalSymbol";
            m_cboDecimalSymbol.Size = new Size(102, 24);
            m_cboDecimalSymbol.TabIndex = 3;
            m_cboDecimalSymbol.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboDecimalSymbol.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboDecimalSymbol.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_cboNumberOfDecimal.Location = new Point(228, 62);
            m_cboNumberOfDecimal.Name = "m_cboNumberOfDecimal";
            m_cboNumberOfDecimal.Size = new Size(102, 24);
            m_cboNumberOfDecimal.TabIndex = 2;
            m_cboNumberOfDecimal.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboNumberOfDecimal.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboNumberOfDecimal.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            // The Distance box is configured a second time here. These later values take effect,
            // placing it at x = 142 with width 72 inside the measurement group.
            m_cboDistance.Location = new Point(142, 28);
            m_cboDistance.Name = "m_cboDistance";
            m_cboDistance.Size = new Size(72, 24);
            m_cboDistance.TabIndex = 4;
            m_cboDistance.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cboDistance.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_cboDistance.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_numMaxLength.Location = new Point(228, 24);
            m_numMaxLength.Name = "m_numMaxLength";
            m_numMaxLength.Size = new Size(48, 20);
            m_numMaxLength.TabIndex = 4;
            m_numMaxLength.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_numMaxLength.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            // Both limits are fixed here. A stored MaxLength outside 5 to 15 cannot be shown and
            // makes LoadParameters fall into its catch block.
            m_numMaxLength.Maximum = 15;
            m_numMaxLength.Minimum = 5;

            // ReadOnly blocks typing in the text part. The value therefore changes only through
            // the up and down buttons, which keep it inside the range.
            m_numMaxLength.ReadOnly = true;
            m_numMaxLength.BackColor = Color.White;

            // No range is set for this box, so it uses the NumericUpDown defaults of 0 to 100
            // days.
            m_numValDays.Location = new Point(228, 64);
            m_numValDays.Name = "m_numValDays";
            m_numValDays.Size = new Size(48, 20);
            m_numValDays.TabIndex = 4;
            m_numValDays.ReadOnly = true;
            m_numValDays.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_numValDays.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_numValDays.BackColor = Color.White;

            m_lblDecimalSymbol.Location = new Point(16, 98);
            m_lblDecimalSymbol.Name = "m_lblDecimalSymbol";
            m_lblDecimalSymbol.Size = new Size(156, 16);
            m_lblDecimalSymbol.Text = ResourceHandler.GetValue("Setting.DecimalSymbol", Globals.GetInstance().Culture);
            m_lblDecimalSymbol.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblDecimalSymbol.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblNumberOfDecimal.Location = new Point(16, 65);
            m_lblNumberOfDecimal.Name = "m_lblNumberOfDecimal";
            m_lblNumberOfDecimal.Size = new Size(236, 33);
            m_lblNumberOfDecimal.Text = ResourceHandler.GetValue("Setting.NumberOfDecimals", Globals.GetInstance().Culture);
            m_lblNumberOfDecimal.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblNumberOfDecimal.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblMinLength.Location = new Point(16, 24);
            m_lblMinLength.Name = "m_lblMinLength";
            m_lblMinLength.Size = new Size(136, 23);
            m_lblMinLength.Text = ResourceHandler.GetValue("Setting.Maximum_Length", Globals.GetInstance().Culture);
            m_lblMinLength.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblMinLength.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblValidityDays.Location = new Point(16, 64);
            m_lblValidityDays.Name = "m_lblNumberOfDecimal";
            m_lblValidityDays.Size = new Size(136, 23);
            m_lblValidityDays.Text = ResourceHandler.GetValue("Setting.Validity_Days", Globals.GetInstance().Culture);
            m_lblValidityDays.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblValidityDays.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblDays.Location = new Point(284, 64);
            m_lblDays.Name = "m_lblNumberOfDecimal";
            m_lblDays.Size = new Size(68, 16);
            m_lblDays.Text = ResourceHandler.GetValue("Setting.Days", Globals.GetInstance().Culture);
            m_lblDays.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblDays.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);

            m_lblCurrenyUnit.Location = new Point(15, 32);
            m_lblCurrenyUnit.Name = "m_lblCurrenyUnit";
            m_lblCurrenyUnit.Size = new Size(156, 16);
            m_lblCurrenyUnit.Text = ResourceHandler.GetValue("Setting.CurrenyUnit", Globals.GetInstance().Culture);
            m_lblCurrenyUnit.Font =
                new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lblCurrenyUnit.ForeColor = ((System.Drawing.Color)Globals.GetInstance().FontColour["Content"]);


            /**
             * Loading Controls to the Custome Defined Panels
             */
            inPanelContent.SuspendLayout();
            // Clearing first replaces whatever screen was shown in the content panel. Layout is
            // resumed once, after all four groups have been added.
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.AddRange(new Control[]{m_grpbxCurreny,
								m_grpbxMeasurementUnits,
								m_grpbxConsumption,
								m_grpbxPassword});
            inPanelContent.ResumeLayout();

            inPanelContentNavBar.SuspendLayout();
            inPanelContentNavBar.Controls.Clear();
            inPanelContentNavBar.Controls.AddRange(new Control[] { m_cmdOk, m_cmdCancel });
            inPanelContentNavBar.ResumeLayout();

            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            // An empty array leaves the country identifier panel blank for this screen.
            inPanelCountryIdentifier.Controls.AddRange(new Control[] { });
            inPanelCountryIdentifier.ResumeLayout();

            // Setting the Call back listner s for messagebox
            inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
            // Both delegates are stored on the main window so it can query this screen:
            // ReceiveCallback checks for pending changes and ResultedCallback gives the outcome of
            // the last save.
            inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

            // m_bDirty is static, so it is reset here for the new screen. LoadParameters resets it
            // again after filling the boxes.
            m_bResult = false;
            m_bDirty = false;
            // The help topic for this screen is looked up under the SSG key.
            Globals.GetInstance().HelpContextId =
                Convert.ToString(Globals.GetInstance().HelpTopics["SSG"]);

            // Loading must come last because it fills and selects items in the controls created
            // above.
            LoadParameters();
        }

        /// <summary>
        /// Static, so a single flag is shared by every instance of this screen. ReceiveCallback
        /// sets it from the snapshot comparisons and clears it before asking; loads, saves and
        /// Cancel clear it too.
        /// </summary>
        private static bool m_bDirty = false;

        /// <summary>
        /// to initialize all the objects of the page with the
        /// values from database.
        /// </summary>
        private void LoadParameters()
        {
            // Reads two data sets for the account. The choices table KT_APP_PARAM_SETTINGS gives a
            // parameter name in column 0 and one allowed value in column 1 on each row. The
            // defaults table KT_PARAM_SETTINGS maps each KF_PARAM_NAME to its stored
            // KF_PARAM_VALUE and KF_UPDATE_DATE. Choices fill the lists, defaults select the shown
            // values, and the shown texts become the snapshots.
            try
            {
                int resultDefault = 0, result = 0;

                #region - declaring varibles -
                string strUnitlocale = null;
                string strDecimalLocale = null;
                string strSymbolSepLocale = null;
                string strDistanceLocale = null;
                string strSpeedlocale = null;
                string strVolumelocale = null;
                string strConsumptionlocale = null;
                #endregion - declaring varibles -

                int i = 0;
                System.Collections.Hashtable htCompanySetting = new System.Collections.Hashtable();
                Logger.GetInstance().Log("Loading the ComboBoxes",
                    "LoadParameters", "UIGeneralCompanySetting.cs");

                // This method runs from the constructor, after a save and on Cancel, so every list
                // and map is emptied before refilling. Otherwise items would be appended a second
                // time and would no longer pair by index with the m_arr arrays.
                ht.Clear();
                htCompanySetting.Clear();
                HtGlobal.Clear();

                m_cboCurrencyUnit.Items.Clear();
                m_cboNumberOfDecimal.Items.Clear();
                m_cboDecimalSymbol.Items.Clear();
                m_cboDistance.Items.Clear();
                m_cboSpeed.Items.Clear();
                m_cboVolume.Items.Clear();
                m_cboConsumption.Items.Clear();

                DataSet dsCompanySetting = null;
                DataSet dsDefaultResult = null;


                // Tooltips are attached on each load, before the database is read.
                ToolTipUsage();

                String strOperCode = Globals.AccountId;
                // Both reads use Globals.AccountId and return 0 on success. The data sets come
                // back through the ref arguments.
                result = new BOSettings().GetCompanySetting(strOperCode,
                    ref dsCompanySetting);
                resultDefault = new BOSettings().GetCompanyDefaultSetting(strOperCode,
                    ref dsDefaultResult);

                // The boxes are refilled only when both reads succeed. If the first read fails,
                // its error is shown even when the second failed too; the second read's error is
                // shown only when the first succeeded.
                if (result == 0 && resultDefault == 0)
                {
                    // Builds a name-to-value map of the stored defaults. A repeated KF_PARAM_NAME
                    // makes Hashtable.Add throw, which lands in the catch block below.
                    for (i = 0; i < dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
                    {
                        htCompanySetting.Add(dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"],
                            dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                    }//end oif for

                    /*
                     * Populating the Multiple Values into the Combo boxes
                     */
                    #region - declaring arrays and initializing the variables -
                    // Array declarations.
                    m_arrCurrencyUnit = new string[dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count];
                    // All seven arrays get the total row count as their length, because the number
                    // of rows per parameter is not known in advance. The counters below fill each
                    // array from index 0.
                    m_arrConsumption = new string[dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count];
                    m_arrDecimalSymbol = new string[dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count];
                    m_arrVolume = new string[dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count];
                    m_arrSpeed = new string[dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count];
                    m_arrDistance = new string[dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count];
                    m_arrNumberOfDecimals = new string[dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count];
                    // Array declarations.

                    // Variable declarations
                    int intCurrencyUnit = 0, intConsumption = 0, intDecimalSymbol = 0, intVolume = 0, intSpeed = 0;
                    // There is one write counter per parameter, plus intIterator for the row being
                    // read.
                    int intDistance = 0, intNumberOfDecimal = 0, intIterator = 0;
                    // Variable declarations
                    #endregion - declaring arrays and initializing the variables -

                    while (intIterator < dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count)
                    {
                        // Column 0 holds the parameter name, which picks the target list. In each
                        // case the raw value is stored first. The row's value cell is then
                        // overwritten with the localized text, looked up under the name and the
                        // raw value joined by a dot, and that text becomes the next item.
                        switch (dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][0].ToString())
                        {
                            case "CurrencyUnit":
                                // Example: if the CurrencyUnit rows are the 3rd and 5th rows of
                                // the table, their raw values land in m_arrCurrencyUnit[0] and [1]
                                // and their texts become Items[0] and Items[1]. Selecting index 1
                                // later maps back to the 5th row's raw value.
                                m_arrCurrencyUnit[intCurrencyUnit++] = dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString();
                                dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1] =
                                    ResourceHandler.GetValue("CurrencyUnit." + dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1],
                                    Globals.GetInstance().Culture);
                                m_cboCurrencyUnit.Items.Add(dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString());
                                break;

                            case "NumberOfDecimals":
                                m_arrNumberOfDecimals[intNumberOfDecimal++] = dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString();
                                dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1] =
                                    ResourceHandler.GetValue("NumberOfDecimals." + dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString(),
                                    Globals.GetInstance().Culture);
                                m_cboNumberOfDecimal.Items.Add(dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString());
                                break;

                            case "DecimalSymbol":
                                m_arrDecimalSymbol[intDecimalSymbol++] = dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString();
                                dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1] =
                                    ResourceHandler.GetValue("DecimalSymbol." + dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString(),
                                    Globals.GetInstance().Culture);
                                m_cboDecimalSymbol.Items.Add(dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString());
                                break;

                            case "Distance":
                                m_arrDistance[intDistance++] = dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString();
                                dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1] =
                                    ResourceHandler.GetValue("Distance." + dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString(),
                                    Globals.GetInstance().Culture);
                                m_cboDistance.Items.Add(dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString());
                                break;

                            case "Speed":
                                m_arrSpeed[intSpeed++] = dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString();
                                dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1] =
                                    ResourceHandler.GetValue("Speed." + dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString(),
                                    Globals.GetInstance().Culture);
                                m_cboSpeed.Items.Add(dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString());
                                break;

                            case "Volume":
                                m_arrVolume[intVolume++] = dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString();
                                dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1] =
                                    ResourceHandler.GetValue("Volume." + dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString(),
                                    Globals.GetInstance().Culture);
                                m_cboVolume.Items.Add(dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString());
                                break;

                            case "Consumption":
                                m_arrConsumption[intConsumption++] = dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString();
                                dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1] =
                                    ResourceHandler.GetValue("Consumption." + dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString(),
                                    Globals.GetInstance().Culture);
                                m_cboConsumption.Items.Add(dsCompanySetting.Tables["KT_APP_PARAM_SETTINGS"].Rows[intIterator][1].ToString());
                                break;
                            // Rows with any other name are skipped and feed no list.
                            default:
                                break;
                        }// end of switch
                        intIterator++;
                    }// end of while

                    #region - Settings Combo Boxes to Corresponding Values -
                    // The stored default is looked up the same way as the item texts, so assigning
                    // it as Text selects the matching item.
                    strUnitlocale = (string)htCompanySetting["CurrencyUnit"];
                    m_cboCurrencyUnit.Text = ResourceHandler.GetValue("CurrencyUnit." + strUnitlocale,
                        Globals.GetInstance().Culture);
                    // The snapshot is taken from what the box actually shows after the assignment,
                    // not from the lookup result.
                    m_strCurrencyUnit = m_cboCurrencyUnit.Text;

                    // Number Of Decimals.
                    strDecimalLocale = (string)htCompanySetting["NumberOfDecimals"];
                    m_cboNumberOfDecimal.Text = ResourceHandler.GetValue("NumberOfDecimals." + strDecimalLocale,
                        Globals.GetInstance().Culture);
                    m_strNumOfCharts = m_cboNumberOfDecimal.Text;

                    // Decimal Symbol.
                    strSymbolSepLocale = (string)htCompanySetting["DecimalSymbol"];
                    m_cboDecimalSymbol.Text = ResourceHandler.GetValue("DecimalSymbol." + strSymbolSepLocale,
                        Globals.GetInstance().Culture);
                    m_strDecimalSymbol = m_cboDecimalSymbol.Text;

                    // Distance.
                    strDistanceLocale = (string)htCompanySetting["Distance"];
                    m_cboDistance.Text = ResourceHandler.GetValue("Distance." + strDistanceLocale,
                        Globals.GetInstance().Culture);
                    m_strDistance = m_cboDistance.Text;

                    // Speed.
                    strSpeedlocale = (string)htCompanySetting["Speed"];
                    m_cboSpeed.Text = ResourceHandler.GetValue("Speed." + strSpeedlocale,
                        Globals.GetInstance().Culture);
                    m_strSpeed = m_cboSpeed.Text;

                    // Volume.
                    strVolumelocale = (string)htCompanySetting["Volume"];
                    m_cboVolume.Text = ResourceHandler.GetValue("Volume." + strVolumelocale,
                        Globals.GetInstance().Culture);
                    m_strVolume = m_cboVolume.Text;

                    // Consumption.
                    strConsumptionlocale = (string)htCompanySetting["Consumption"];
                    m_cboConsumption.Text = ResourceHandler.GetValue("Consumption." + strConsumptionlocale,
                        Globals.GetInstance().Culture);
                    m_strConsumption = m_cboConsumption.Text;

                    // Max Length
                    m_numMaxLength.Value = Convert.ToInt32(htCompanySetting["MaxLength"]);
                    // The Value just assigned must fall within 5 to 15. A missing MaxLength
                    // converts to 0 and throws, sending control to the catch block. Value is a
                    // decimal, so a stored 8 gives the snapshot text "8".
                    m_strMaxLength = m_numMaxLength.Value.ToString();

                    // Validation Days.
                    m_numValDays.Value = Convert.ToInt32(htCompanySetting["ValidDays"]);
                    // ValidDays must lie within 0 to 100 for the assignment above. Its snapshot is
                    // formed the same way.
                    m_strValDays = m_numValDays.Value.ToString();

                    // Loading is not a user change, so the shared flag is cleared after all boxes
                    // are set.
                    m_bDirty = false;
                    #endregion - Settings Combo Boxes to Corresponding Values -

                    // Currenyl Disabling the following comboboxes, as the Preset / Supported 
                    // values are fixed for the system.
                    m_cboSpeed.Enabled = false;
                    // With these three boxes disabled, their values change only through
                    // DistanceUnitSelected, when the distance unit changes.
                    m_cboConsumption.Enabled = false;
                    m_cboVolume.Enabled = false;

					// Update dates used for caching
					dtConsumption = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString();
					// Update dates, including the Consumption one above, are taken by fixed row
					// position. The defaults table must therefore return its rows in exactly this
					// order: Consumption, CurrencyUnit, DecimalSymbol, Distance, MaxLength,
					// NumberOfDecimals, Speed, ValidDays, Volume. A table with fewer than nine
					// rows throws and ends in the catch block.
					dtCurrencyunit = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString();
					dtDecimalsymbol = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[2]["KF_UPDATE_DATE"].ToString();
					dtDistance = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[3]["KF_UPDATE_DATE"].ToString();
					dtMaxLength = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[4]["KF_UPDATE_DATE"].ToString();
					dtNumberofdecimals = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[5]["KF_UPDATE_DATE"].ToString();
					dtSpeed = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[6]["KF_UPDATE_DATE"].ToString();
					dtValidDays = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[7]["KF_UPDATE_DATE"].ToString();
					dtVolume = dsDefaultResult.Tables["KT_PARAM_SETTINGS"].Rows[8]["KF_UPDATE_DATE"].ToString();
					
					// Convert.ToDateTime parses the text with the current culture. Text that does
					// not parse throws FormatException, which the catch block below handles.
					dtCurrencyunitDT           = Convert.ToDateTime(dtCurrencyunit);
					dtNumberofdecimalsDT       = Convert.ToDateTime(dtNumberofdecimals);
					dtDecimalsymbolDT          = Convert.ToDateTime(dtDecimalsymbol);
					dtDistanceDT               = Convert.ToDateTime(dtDistance);
					dtSpeedDT                  = Convert.ToDateTime(dtSpeed);
					dtVolumeDT                 = Convert.ToDateTime(dtVolume);
					dtConsumptionDT            = Convert.ToDateTime(dtConsumption);
					dtMaxLengthDT              = Convert.ToDateTime(dtMaxLength);
					dtValidDaysDT              = Convert.ToDateTime(dtValidDays);

					// Event handling on the Distance Combo Box
					m_cboDistance.SelectedIndexChanged -= new EventHandler(DistanceUnitSelected);
					// Removing the handler before adding it keeps exactly one subscription, even
					// though this method runs many times. On the first run the handler is attached
					// only after the distance text has been set, so the initial selection does not
					// trigger it.
					m_cboDistance.SelectedIndexChanged +=new EventHandler(DistanceUnitSelected);
                }// end of if
                else if (result != 0)
                {
                    // A failed read leaves the lists empty, because they were cleared above and
                    // not refilled.
                    Logger.GetInstance().Log("Error :+Problem with Loading Multiple values in ComboBoxes",
                        "LoadParameters", "UIGeneralCompanySetting.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(result,
                        Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else if (resultDefault != 0)
                {
                    Logger.GetInstance().Log("Error :+Problem with Loading Default values in ComboBoxes",
                        "LoadParameters", "UIGeneralCompanySetting.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(resultDefault,
                        Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }// end of else if
            }// end of try
            catch (Exception e)
            {
                // No exception leaves this method. If a step throws, the snapshots and update
                // dates not yet reached keep the values from an earlier load.
                Logger.GetInstance().Log("Error :" + e.Message,
                    "LoadParameters", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("CompanySetting.FailsToLoadPage",
                    Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            } // end of catch
        }//end of loadparameters

        /// <summary>
        /// save the user selections in the combo boxes 
        /// to modify the locale.
        /// </summary>
        private void m_cmdOk_Click(object sender, EventArgs e)
        {
            // Builds a VOGeneralCompanySetting from the selections and saves it. htGlobalDBValues
            // receives the refreshed global settings after a successful save.
            System.Collections.Hashtable htGlobalDBValues = null;

            try
            {
                // The result flag is cleared first, so ResultedCallback reports false unless this
                // save completes.
                m_bResult = false;

                VOGeneralCompanySetting objVOGeneralCompanySetting = new VOGeneralCompanySetting();
                // Each selected index is mapped back to its raw value through the parallel array.
                // A SelectedIndex of -1, when nothing is selected, makes the array access throw
                // IndexOutOfRangeException, which the catch block below handles with the
                // CompanySetting.Fail message.
                objVOGeneralCompanySetting.CurrencyUnit = m_arrCurrencyUnit[m_cboCurrencyUnit.SelectedIndex];
                // The raw number-of-decimals value must be an integer string, and the decimal
                // symbol must be a string of exactly one character; otherwise Convert throws
                // FormatException.
                objVOGeneralCompanySetting.NumberOfDecimal = Convert.ToInt32(m_arrNumberOfDecimals[m_cboNumberOfDecimal.SelectedIndex]);
                objVOGeneralCompanySetting.DecimalSymbol = Convert.ToChar(m_arrDecimalSymbol[m_cboDecimalSymbol.SelectedIndex]);
                objVOGeneralCompanySetting.Distance = m_arrDistance[m_cboDistance.SelectedIndex];
                objVOGeneralCompanySetting.Speed = m_arrSpeed[m_cboSpeed.SelectedIndex];
                objVOGeneralCompanySetting.Volume = m_arrVolume[m_cboVolume.SelectedIndex];
                objVOGeneralCompanySetting.Consumption = m_arrConsumption[m_cboConsumption.SelectedIndex];

				// The update dates captured at load go with the values, one for each of the seven
				// list settings.
				objVOGeneralCompanySetting.dtCurrencyUnit     = dtCurrencyunitDT;
				objVOGeneralCompanySetting.dtNumberOfDecimal  = dtNumberofdecimalsDT;
				objVOGeneralCompanySetting.dtDecimalSymbol    = dtDecimalsymbolDT;
				objVOGeneralCompanySetting.dtDistance         = dtDistanceDT;
				objVOGeneralCompanySetting.dtSpeed            = dtSpeedDT;
				objVOGeneralCompanySetting.dtVolume           = dtVolumeDT;
				objVOGeneralCompanySetting.dtConsumption      = dtConsumptionDT;
				

                // The two password numbers travel as their decimal text, for example "8".
                objVOGeneralCompanySetting.ValidityDays = m_numValDays.Value.ToString();
                objVOGeneralCompanySetting.MaxLength = m_numMaxLength.Value.ToString();

                String strOperCode = Globals.AccountId;
                BOSettings boGeneralCompanySetting = new BOSettings();
                // SaveCompanySetting returns 0 on success; any other value takes the else branch
                // below.
                int result = boGeneralCompanySetting.SaveCompanySetting(strOperCode, objVOGeneralCompanySetting);

                if (result == 0) // Checks for other exceptions
                {
                    // After a save, the settings held in Globals are replaced by a fresh read, so
                    // later lookups of Globals.Settings, such as the Hint check in ToolTipUsage,
                    // see the new values.
                    boGeneralCompanySetting.GetCurrentSettings(ref htGlobalDBValues);
                    Globals.GetInstance().Settings = htGlobalDBValues;

                    MessageBox.Show(ResourceHandler.GetValue("CompanySetting.Save",
                        Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    m_bDirty = false;

                    // Set only after the save and the refresh succeed. ResultedCallback returns
                    // this flag to the main window.
                    m_bResult = true;

                    #region - RC Changes -
                    // The snapshots move to the saved texts; the reload below takes them again
                    // from the refreshed boxes.
                    m_strCurrencyUnit = m_cboCurrencyUnit.Text;
                    m_strNumOfCharts = m_cboNumberOfDecimal.Text;
                    m_strDecimalSymbol = m_cboDecimalSymbol.Text;
                    m_strDistance = m_cboDistance.Text;
                    m_strSpeed = m_cboSpeed.Text;
                    m_strVolume = m_cboVolume.Text;
                    m_strConsumption = m_cboConsumption.Text;
                    m_strValDays = m_numValDays.Value.ToString();
                    m_strMaxLength = m_numMaxLength.Value.ToString();
                    #endregion - RC Changes -

                    // to avoid the setting Diry variable as true when we the form
                    // is re-loaded woth the changed language
                    LoadParameters();
                }// end of if valiadation
                else
                {
                    // A non-zero save result is logged and reported under the Conncurrency.error
                    // message key. The form is then reloaded so it shows the values now stored.
                    Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes", "LoadParameters", "UIGeneralCompanySetting.cs");
                    MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",
                        Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName",
                        Globals.GetInstance().Culture),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    LoadParameters();
                }// end of else
            }//end of try  
            catch (Exception ex)
            {
                // An exception during mapping, conversion or saving leaves m_bResult false and
                // skips the reload, so the user's selections stay on screen.
                Logger.GetInstance().Log("Error :" + ex.Message,
                    "LoadParameters", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("CompanySetting.Fail",
                    Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }//end of catch
        }

        /// <summary>
        /// On cancel the firm will poin to default values
        /// no changes will be updated.
        /// </summary>
        private void m_cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancel throws away unsaved choices. The lists are emptied and LoadParameters refills
            // them from the database, which also retakes every snapshot and clears the dirty flag.
            HtGlobal.Clear();

            m_cboCurrencyUnit.Items.Clear();
            m_cboDistance.Items.Clear();
            m_cboDecimalSymbol.Items.Clear();
            m_cboNumberOfDecimal.Items.Clear();
            m_cboSpeed.Items.Clear();
            m_cboVolume.Items.Clear();
            m_cboConsumption.Items.Clear();
            m_cboNumberOfDecimal.Items.Clear();
            m_bDirty = false;

            LoadParameters();
        }//end of cancel

        /// <summary>
        /// To use the Tool Tip instance of the .NET Windows form.
        /// Shall disply the text upon focus.
        /// </summary>
        private void ToolTipUsage()
        {
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips",
                    "ToolTipUsage", "UIGeneralCompanySetting.cs");
                // Tooltips are added only when the Hint entry of Globals.Settings converts to
                // true. A missing entry converts to false, and text that is not a boolean throws
                // FormatException into the catch block below.
                bool blnIsHintOn = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (blnIsHintOn) // boolean condn
                {
                    // A new ToolTip is created on each call and covers the OK and Cancel buttons.
                    ToolTip objToolTip = new ToolTip();
                    // Delays are in milliseconds. A tip appears 200 ms after hovering, stays for 5
                    // seconds, and takes 500 ms to appear when the pointer moves to another
                    // control. ShowAlways shows tips even when the form is not active.
                    objToolTip.AutoPopDelay = 5000;
                    objToolTip.InitialDelay = 200;
                    objToolTip.ReshowDelay = 500;
                    objToolTip.ShowAlways = true;

                    objToolTip.SetToolTip(m_cmdOk, ResourceHandler.GetValue("Setting.OkTool",
                        Globals.GetInstance().Culture));
                    objToolTip.SetToolTip(m_cmdCancel, ResourceHandler.GetValue("Setting.CancelTool",
                        Globals.GetInstance().Culture));
                }// end of boolean condn
            }// end of try
            catch (Exception e)
            {
                // A failure here is reported but does not stop LoadParameters, which continues
                // after the call.
                Logger.GetInstance().Log("Error :" + e.Message,
                    "ToolTipUsage", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("ComapnySetting.ToolTip",
                    Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture),
                    MessageBoxButtons.OK,
					MessageBoxIcon.Information);
            }// end of catch
        }//end of ToolTipUsage

        /// <summary>
        /// Delegate handed to the main window as CallbackListener. It returns the OK button when
        /// there are unsaved changes and the user answers Yes, and null otherwise; the argument is
        /// not used.
        /// </summary>
        public object ReceiveCallback(object objRetVal)
        {
            #region - RC Changes -
            // Changes are found by comparing shown texts with the snapshots taken at load or after
            // a save. Password field values are compared with their snapshots as well.
            if (m_strCurrencyUnit != m_cboCurrencyUnit.Text)
                m_bDirty = true;
            if (m_strNumOfCharts != m_cboNumberOfDecimal.Text)
                m_bDirty = true;
            if (m_strDecimalSymbol != m_cboDecimalSymbol.Text)
                m_bDirty = true;
            if (m_strDistance != m_cboDistance.Text)
                m_bDirty = true;
            if (m_strSpeed != m_cboSpeed.Text)
                m_bDirty = true;
            if (m_strVolume != m_cboVolume.Text)
                m_bDirty = true;
            if (m_strConsumption != m_cboConsumption.Text)
                m_bDirty = true;
            if (m_strMaxLength != m_numMaxLength.Value.ToString())
                m_bDirty = true;
            if (m_strValDays != m_numValDays.Value.ToString())
                m_bDirty = true;
            #endregion - RC Changes -

            // The flag is cleared before the question, so each call decides afresh from the
            // comparisons above.
            if (m_bDirty)
            {
                m_bDirty = false;
                if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",
                    Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName",
                    Globals.GetInstance().Culture),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Example: after the user changes the currency unit and answers Yes, the
                    // caller receives m_cmdOk. Answering No returns null, and the changes stay on
                    // screen unsaved.
                    return m_cmdOk;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the boxed m_bResult. It is true only after the last OK click saved and refreshed
        /// successfully, and false after a failed save or before any save.
        /// </summary>
        public object ResultedCallback(object objRetVal)
        {
            return m_bResult;
        }//end of ResultedCallback

		/// <summary>
		/// Runs when the distance selection changes and sets speed, volume and consumption to units
		/// that match it. It reads the defaults, groups the choices table by parameter name, and
		/// compares the shown distance with the localized text of the first Distance choice to pick
		/// one of two unit families. Nothing here is caught, so an exception from either read or
		/// from a repeated name leaves the handler.
		/// </summary>
		private void DistanceUnitSelected(object sender, EventArgs e)
		{
			string strDisKm = null;
			string strDisMi = null;
			
			DataSet objDataSet = new DataSet();
			int i = 0;

			BOReports objBOReports = new BOReports();

			Hashtable htCompanySetting = new Hashtable();

			DataSet objDSDefaultSet = null;
			
			// Defaults are read under Globals.OperCode, while LoadParameters and the OK handler
			// use Globals.AccountId.
			int result = new BOSettings().GetCompanyDefaultSetting(Globals.OperCode,
				ref objDSDefaultSet);

			Hashtable objHTDefVals = new Hashtable();
			// Builds the same name-to-value map of stored defaults that LoadParameters builds.
			// Within each unit family, the stored default decides which unit is shown.
			for(int k=0; k<objDSDefaultSet.Tables["KT_PARAM_SETTINGS"].Rows.Count;k++)
			{
				objHTDefVals.Add(objDSDefaultSet.Tables["KT_PARAM_SETTINGS"].Rows[k]["KF_PARAM_NAME"],
					objDSDefaultSet.Tables["KT_PARAM_SETTINGS"].Rows[k]["KF_PARAM_VALUE"]);
			}

			// The screen changes only when this read of the choices table returns 0.
			int intResult = new BOSettings().GetCompanySetting(Globals.OperCode,
				ref objDataSet);

			if(intResult == 0)
			{
				// Groups consecutive rows with the same KF_PARAM_NAME into one list. Example with
				// rows Distance/a, Distance/b, Speed/c: the inner loop adds a and b, stops with i
				// = 2 on Speed, and stores the Distance group. i-- and the outer i++ bring i back
				// to 2; the Speed group then collects c, breaks at i = 3 and is stored, and the
				// loop ends.
				for(i = 0; i < objDataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; i++)
				{
					ArrayList arrlst = new ArrayList();
					string strParam = objDataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"].ToString();
					string temp = strParam;

					while(temp.Trim().Equals(strParam.Trim()))
					{
						arrlst.Add(Convert.ToString(objDataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]));

						i++;

						if(i >= objDataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count)
							break;

						temp = Convert.ToString(objDataSet.Tables["KT_APP_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"]);
					}

					// Names are compared after trimming, but the key is the untrimmed name. A name
					// that appears again later in a separate run makes Add throw
					// ArgumentException.
					htCompanySetting.Add(strParam, arrlst);
					// The inner loop already advanced i to the first row of the next group, so
					// this step back lets the for statement's i++ land on that row.
					i--;
				}

				// Holds the Distance choices in table order. A table without Distance rows yields
				// null here, and the indexing below then throws.
				ArrayList distance = (ArrayList)htCompanySetting["Distance"];
				
				#region - RC Changes -
				// Both texts stay null when the lookup for the first Distance choice returns an
				// empty string; the comparison below then fails and the second family is chosen.
				// At least two Distance choices must exist, because distance[1] is read.
				if(ResourceHandler.GetValue("Distance." + Convert.ToString(distance[0]),
					Globals.GetInstance().Culture) != "")
				{
					strDisKm = ResourceHandler.GetValue("Distance." + Convert.ToString(distance[0]),
						Globals.GetInstance().Culture);

					strDisMi = ResourceHandler.GetValue("Distance." + Convert.ToString(distance[1]),
						Globals.GetInstance().Culture);
				}

				// When the shown distance equals the text of the first Distance choice, speed
				// becomes Km/hr and volume becomes Litre. Consumption keeps a stored UnitPerLitre
				// or UnitPerKm, and a stored MilePerGallon or GallonPerMile turns into
				// UnitPerLitre. Any other stored value leaves its box as it is.
				if(m_cboDistance.Text.Equals(strDisKm))
				{
					#region - Speed -
					string strMphSpeed = (string)objHTDefVals["Speed"];

					// Example: a stored Speed of Miles/hr, with the first distance chosen, is
					// rewritten to Km/hr before the lookup. Updating m_strSpeed keeps
					// ReceiveCallback from counting this automatic change as unsaved.
					if(strMphSpeed == "Km/hr")
					{
						m_cboSpeed.Text = ResourceHandler.GetValue("Speed." + strMphSpeed,
							Globals.GetInstance().Culture);
						m_strSpeed = m_cboSpeed.Text;
					}
					else if(strMphSpeed == "Miles/hr")
					{
						strMphSpeed = "Km/hr";
						m_cboSpeed.Text = ResourceHandler.GetValue("Speed." + strMphSpeed,
							Globals.GetInstance().Culture);
						m_strSpeed = m_cboSpeed.Text;
					}
					#endregion - Speed -

					#region - Consumption -
					string strLtrCon = (string)objHTDefVals["Consumption"];

					// Both the per-litre and the per-km forms are kept as stored; either per-mile
					// form is replaced by UnitPerLitre.
					if(strLtrCon == "UnitPerLitre" || strLtrCon == "UnitPerKm")
					{
						m_cboConsumption.Text = ResourceHandler.GetValue("Consumption." + strLtrCon,
							Globals.GetInstance().Culture);
						m_strConsumption = m_cboConsumption.Text;
					}
					else if(strLtrCon == "MilePerGallon" || strLtrCon == "GallonPerMile")
					{
						strLtrCon = "UnitPerLitre";
						m_cboConsumption.Text = ResourceHandler.GetValue("Consumption." + strLtrCon,
							Globals.GetInstance().Culture);
						m_strConsumption = m_cboConsumption.Text;
					}
					#endregion - Consumption -

					#region - Volume -
					string strLtrVol = (string)objHTDefVals["Volume"];

					// Volume follows the same rule: Litre stays, Gallon becomes Litre, and the
					// snapshot is updated together with the box.
					if(strLtrVol == "Litre")
					{
						m_cboVolume.Text = ResourceHandler.GetValue("Volume." + strLtrVol,
							Globals.GetInstance().Culture);
						m_strVolume = m_cboVolume.Text;
					}
					else if(strLtrVol == "Gallon")
					{
						strLtrVol = "Litre";

						m_cboVolume.Text = ResourceHandler.GetValue("Volume." + strLtrVol,
							Globals.GetInstance().Culture);
						m_strVolume = m_cboVolume.Text;
					}
					#endregion - Volume -
				}
				else
				{
					#region - Speed -
					// In the other family, reached for any other distance text, speed becomes
					// Miles/hr, and a stored Km/hr is replaced.
					string strMphSpeed = (string)objHTDefVals["Speed"];

					if(strMphSpeed == "Miles/hr")
					{
						m_cboSpeed.Text = ResourceHandler.GetValue("Speed." + strMphSpeed,
							Globals.GetInstance().Culture);
						m_strSpeed = m_cboSpeed.Text;
					}
					else if(strMphSpeed == "Km/hr")
					{
						strMphSpeed = "Miles/hr";
						m_cboSpeed.Text = ResourceHandler.GetValue("Speed." + strMphSpeed,
							Globals.GetInstance().Culture);
						m_strSpeed = m_cboSpeed.Text;
					}
					#endregion - Speed -

					#region - Consumption -
					// MilePerGallon and GallonPerMile stay as stored; UnitPerLitre or UnitPerKm is
					// replaced by MilePerGallon.
					string strLtrCon = (string)objHTDefVals["Consumption"];

					if(strLtrCon == "MilePerGallon" || strLtrCon == "GallonPerMile")
					{
						m_cboConsumption.Text = ResourceHandler.GetValue("Consumption." + strLtrCon,
							Globals.GetInstance().Culture);
						m_strConsumption = m_cboConsumption.Text;
					}
					else if(strLtrCon == "UnitPerLitre" || strLtrCon == "UnitPerKm")
					{
						strLtrCon = "MilePerGallon";
						m_cboConsumption.Text = ResourceHandler.GetValue("Consumption." + strLtrCon,
							Globals.GetInstance().Culture);
						m_strConsumption = m_cboConsumption.Text;
					}
					#endregion - Consumption -

					#region - Volume -
					// Gallon stays and Litre becomes Gallon. These updates start from the stored
					// defaults, not from the current box texts, so switching the distance back and
					// forth always derives each box again from the database values.
					string strLtrVol = (string)objHTDefVals["Volume"];

					if(strLtrVol == "Gallon")
					{
						m_cboVolume.Text = ResourceHandler.GetValue("Volume." + strLtrVol,
							Globals.GetInstance().Culture);
						m_strVolume = m_cboVolume.Text;
					}
					else if(strLtrVol == "Litre")
					{
						strLtrVol = "Gallon";

						m_cboVolume.Text = ResourceHandler.GetValue("Volume." + strLtrVol,
							Globals.GetInstance().Culture);
						m_strVolume = m_cboVolume.Text;
					}
					#endregion - Volume -
				}
			#endregion - RC Changes -
			}
		}
    }
}// end of namespace
