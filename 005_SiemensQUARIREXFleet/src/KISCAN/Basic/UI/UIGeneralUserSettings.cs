/*
 * Holds state only, with no methods: Windows Forms controls sorted by kind, a MainWindow
 * reference, an int, and three string fields each paired with a DateTime field. Every field is
 * private and begins at its type's default: null for the controls, the MainWindow reference and
 * the strings, 0 for the int, and DateTime.MinValue for the DateTime fields. Nothing here creates,
 * arranges or reads any of these controls.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIGeneralUserSettings.
	/// </summary>
	public partial class UIGeneralUserSettings
	{
		// Group Box Controls
		
		private System.Windows.Forms.GroupBox m_grpbxMainWindow;
		/// <summary>
		/// A GroupBox stores no setting value itself; it frames its child controls under a caption
		/// and, as their parent container, decides which radio buttons group together.
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpbxActivities;
		private System.Windows.Forms.GroupBox m_grpbxShow;
		private System.Windows.Forms.GroupBox m_grpbxBarMonthGraph;
		private System.Windows.Forms.GroupBox m_grpbxExport;
		private System.Windows.Forms.GroupBox m_grpbxImport;
		private System.Windows.Forms.GroupBox m_grpbxSeperator;
		private System.Windows.Forms.GroupBox m_grpbxPassenger;
		private System.Windows.Forms.GroupBox m_grpbxPromptSetup;
		private System.Windows.Forms.GroupBox m_grpbxDefaultserviceType;
		private System.Windows.Forms.GroupBox m_grpbxDefaultJourneyDetails;
		private System.Windows.Forms.GroupBox m_grpbxDefaultTransportType;

		// Tab Page Controls
		
		private System.Windows.Forms.TabControl m_tbcGeneralUserSettingsTab;
		/// <summary>
		/// A TabPage appears as a tab only after it is added to a TabControl's TabPages collection;
		/// declaring these pages next to m_tbcGeneralUserSettingsTab does not add them.
		/// </summary>
		private System.Windows.Forms.TabPage m_tabDisplay;
		private System.Windows.Forms.TabPage m_tabExport;
		private System.Windows.Forms.TabPage m_tabTransportType;
		
		// CheckBox Control
		
		private System.Windows.Forms.CheckBox m_chkAutoSave;
		/// <summary>
		/// A CheckBox gives a two-state bool through Checked unless ThreeState is enabled, in which
		/// case CheckState can also be Indeterminate.
		/// </summary>
		private System.Windows.Forms.CheckBox m_chkShow;
		private System.Windows.Forms.CheckBox m_chkPromptJourneyDetails;
		private System.Windows.Forms.CheckBox m_chkPromptBreakDetails;
		private System.Windows.Forms.CheckBox m_chkShowDetails;

		// Text Box Controls

		private System.Windows.Forms.TextBox m_txtRestingTime;
		private System.Windows.Forms.TextBox m_txtAbbrPassiveTime;
		private System.Windows.Forms.TextBox m_txtAbbrActiveTime;
		private System.Windows.Forms.TextBox m_txtAbbrDriving;
		private System.Windows.Forms.TextBox m_txtMarkingColour;
		private System.Windows.Forms.TextBox m_txtTextColour;
		private System.Windows.Forms.TextBox m_txtSelectionColour;
		private System.Windows.Forms.TextBox m_txtBackgroundColour;
		private System.Windows.Forms.TextBox m_txtDirectoryVehicleReports;
		private System.Windows.Forms.TextBox m_txtDirectorydriverReports;
		private System.Windows.Forms.TextBox m_txtDirectorySecurityReports;
		private System.Windows.Forms.TextBox m_txtDirectoryArchiveReports;
		private System.Windows.Forms.TextBox m_txtDirectoryExport;
		private System.Windows.Forms.TextBox m_txtDirectoryImport;

		// Combo Box Controls

		private System.Windows.Forms.ComboBox m_cboSiteDisplay;
		/// <summary>
		/// A ComboBox reports SelectedIndex -1 when nothing is selected, and 0 for its first item.
		/// </summary>
		private System.Windows.Forms.ComboBox m_cboVehicleRegistration;
		private System.Windows.Forms.ComboBox m_cboDriverName;
		private System.Windows.Forms.ComboBox m_cboMainWindow;
		private System.Windows.Forms.ComboBox m_cboFieldSeperator;

		// Label Controls
		
		private System.Windows.Forms.Label m_lblSiteDisplay;
		private System.Windows.Forms.Label m_lblVehicleRegistration;
		private System.Windows.Forms.Label m_lblDriverName;
		private System.Windows.Forms.Label m_lblAbbrRestingTime;
		private System.Windows.Forms.Label m_lblAbbrActiveTime;
		private System.Windows.Forms.Label m_lblAbbrPassiveTime;
		private System.Windows.Forms.Label m_lblAbbrDriving;
		private System.Windows.Forms.Label m_lblSelectionColour;
		private System.Windows.Forms.Label m_lblTextColour;
		private System.Windows.Forms.Label m_lblMarkingColour;
		private System.Windows.Forms.Label m_lblBackgroundColour;
		private System.Windows.Forms.Label m_lblDirectoryDriverReports;
		private System.Windows.Forms.Label m_lblFieldSeperator;
		private System.Windows.Forms.Label m_lblDirectoryVehicleReports;
		private System.Windows.Forms.Label m_lblDirectorySecurityReports;
		private System.Windows.Forms.Label m_lblDirectoryArchiveReports;
		private System.Windows.Forms.Label m_lblDirectoryExport;
		private System.Windows.Forms.Label m_lblDirectoryImport;

		// Command button Controls

		private System.Windows.Forms.Button m_cmdOk;
		private System.Windows.Forms.Button m_cmdCancel;
		private System.Windows.Forms.Button m_cmdDirectoryVehicleReports;
		private System.Windows.Forms.Button m_cmdDirectoryDriverReports;
		private System.Windows.Forms.Button m_cmdDirectorySecurityReports;
		private System.Windows.Forms.Button m_cmdDirectoryArchiveReports;
		private System.Windows.Forms.Button m_cmdDirectoryExport;
		private System.Windows.Forms.Button m_cmdDirectoryImport;

		// PictureBox Control
		
		private System.Windows.Forms.PictureBox m_imgMainWindow;

		// Radio Button Control
		
		private System.Windows.Forms.RadioButton m_optNonRegular;
		/// <summary>
		/// RadioButtons switch each other off only within a shared parent container, so which of
		/// these seven behave as one choice depends on the container each is placed in.
		/// </summary>
		private System.Windows.Forms.RadioButton m_optRegular;
		private System.Windows.Forms.RadioButton m_optInternational;
		private System.Windows.Forms.RadioButton m_optNational;
		private System.Windows.Forms.RadioButton m_optOthers;
		private System.Windows.Forms.RadioButton m_optPassenger;
		private System.Windows.Forms.RadioButton m_optGoods;

		// MainWindow Control

		private MainWindow m_appWindow;
		/// <summary>
		/// As an int it starts at 0, which in Windows Forms selection indexes means the first item
		/// rather than no selection, since those controls use -1 for no selection.
		/// </summary>
		private int m_selectedIndexValue;
		/// <summary>
		/// dtFieldSepeartor, dtpage1 and dtpage2 each have a DateTime partner with the same name
		/// plus DT. The strings start as null. DateTime is a value type, so its fields can never be
		/// null and start as DateTime.MinValue.
		/// </summary>
		private string dtFieldSepeartor;
		private DateTime dtFieldSepeartorDT;
		private string dtpage1;
		private DateTime dtpage1DT;
		private string dtpage2;
		private DateTime dtpage2DT;
	}
}
