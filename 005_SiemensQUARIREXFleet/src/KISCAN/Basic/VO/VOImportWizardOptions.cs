/*
 * Holds import wizard options for DC, VU and SV files as a flat set of bools, three strings and
 * one DateTime, each behind a plain get/set property. No member validates, derives or clears
 * another. Options that read as alternatives, such as prompt, assign blank and ignore, are
 * separate bools, so enforcing a single choice is left to the caller. Property names mix lower and
 * upper initial case, and C# is case-sensitive, so callers must use each name exactly as written.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Import wizard options for driver card, vehicle unit and SV files, with the update
	/// stamp read when the page was loaded.
	/// </summary>
	public class VOImportWizardOptions
	{
		/// <summary>
		/// This field's property is named autoProcessNewDCFiles in lower camel case, while
		/// ImportDCCtrlActivities and the next three use an upper-case start.
		/// </summary>
		private bool m_bAutoProcessNewDCFiles;
		private bool m_bImportDCCtrlActivities;
		private bool m_bImportDCEvents;
		private bool m_bImportDCFaults;
		/// <summary>
		/// The field and property names keep the spelling updateBirtDate and updatedriverLisc.
		/// </summary>
		private bool m_bUpdateBirtDate;
		private bool m_bUpdatedriverLisc;
		/// <summary>
		/// unknownVehPrompt, unknownVehAssignBlank and unknownVehIgnore are independent. All three
		/// may be true or all false at once.
		/// </summary>
		private bool m_bUnknownVehPrompt;
		private bool m_bUnknownVehAssignBlank;
		private bool m_bUnknownVehIgnore;
		private bool m_bAutoAdjustChartDC;
		/// <summary>
		/// The min and max adjust values are strings. Nothing parses them or checks that min is at
		/// most max. Example: "10" and "5" are both stored as given.
		/// </summary>
		private string m_strMinDCChartAdjust;
		private string m_strMaxDCChartadjust;
		private bool m_bIncludeSuccessDCfiles;
		/// <summary>
		/// addUnknownDriverDC and unknownVehicleAddDC put their words in different orders. Look up
		/// each property by its exact name.
		/// </summary>
		private bool m_bAddUnknownDriverDC;
		private bool m_bUnknownVehicleAddDC;
		private bool m_bAutoProcessNewVUFiles;
		private bool m_bImportVUCtrlActivities;
		private bool m_bImportVUEvents;
		private bool m_bImportVUFaults;
		/// <summary>
		/// The VU unknown-driver prompt and ignore flags are separate bools, so both or neither may
		/// be set.
		/// </summary>
		private bool m_bUnknownDrivPrompt;
		private bool m_bUnknownDrivIgnore;
		private bool m_bIncludeSuccessVUfiles;
		private bool m_bAddUnknownVehicleVU;
		private bool m_bIgnDrvActVU;
		/// <summary>
		/// The value is kept apart from the ignDrvActVU flag and is stored even when the flag is
		/// false. Nothing ties the two together.
		/// </summary>
		private string m_strIgnDrvActVUVal;
		private bool m_bUnknownDriverAddVU;
		private bool m_bProcessNewSVfiles;
		/// <summary>
		/// The SV prompt and ignore flags follow the same pattern as the VU pair. Neither clears
		/// the other.
		/// </summary>
		private bool m_bUnknownSVDrivPrompt;
		private bool m_bUnknownSVDrivIgnore;
		private bool m_bSuccessSV;
		/// <summary>
		/// The property names keep the leading b: bspecialDataBlkSV and bdetailedDataBlkSV.
		/// </summary>
		private bool m_bBspecialDataBlkSV;
		private bool m_bBdetailedDataBlkSV;
		/// <summary>
		/// The only stamp for all these options. It defaults to DateTime.MinValue until set.
		/// </summary>
		private DateTime m_dtIWopt;

		public bool autoProcessNewDCFiles
		{
			get { return m_bAutoProcessNewDCFiles; }
			set { m_bAutoProcessNewDCFiles = value; }
		}

		public bool ImportDCCtrlActivities
		{
			get { return m_bImportDCCtrlActivities; }
			set { m_bImportDCCtrlActivities = value; }
		}

		public bool ImportDCEvents
		{
			get { return m_bImportDCEvents; }
			set { m_bImportDCEvents = value; }
		}

		public bool ImportDCFaults
		{
			get { return m_bImportDCFaults; }
			set { m_bImportDCFaults = value; }
		}

		public bool updateBirtDate
		{
			get { return m_bUpdateBirtDate; }
			set { m_bUpdateBirtDate = value; }
		}

		public bool updatedriverLisc
		{
			get { return m_bUpdatedriverLisc; }
			set { m_bUpdatedriverLisc = value; }
		}

		public bool unknownVehPrompt
		{
			get { return m_bUnknownVehPrompt; }
			set { m_bUnknownVehPrompt = value; }
		}

		public bool unknownVehAssignBlank
		{
			get { return m_bUnknownVehAssignBlank; }
			set { m_bUnknownVehAssignBlank = value; }
		}

		public bool unknownVehIgnore
		{
			get { return m_bUnknownVehIgnore; }
			set { m_bUnknownVehIgnore = value; }
		}

		public bool autoAdjustChartDC
		{
			get { return m_bAutoAdjustChartDC; }
			set { m_bAutoAdjustChartDC = value; }
		}

		public string minDCChartAdjust
		{
			get { return m_strMinDCChartAdjust; }
			set { m_strMinDCChartAdjust = value; }
		}

		public string maxDCChartadjust
		{
			get { return m_strMaxDCChartadjust; }
			set { m_strMaxDCChartadjust = value; }
		}

		public bool includeSuccessDCfiles
		{
			get { return m_bIncludeSuccessDCfiles; }
			set { m_bIncludeSuccessDCfiles = value; }
		}

		public bool addUnknownDriverDC
		{
			get { return m_bAddUnknownDriverDC; }
			set { m_bAddUnknownDriverDC = value; }
		}

		public bool unknownVehicleAddDC
		{
			get { return m_bUnknownVehicleAddDC; }
			set { m_bUnknownVehicleAddDC = value; }
		}

		public bool autoProcessNewVUFiles
		{
			get { return m_bAutoProcessNewVUFiles; }
			set { m_bAutoProcessNewVUFiles = value; }
		}

		public bool ImportVUCtrlActivities
		{
			get { return m_bImportVUCtrlActivities; }
			set { m_bImportVUCtrlActivities = value; }
		}

		public bool ImportVUEvents
		{
			get { return m_bImportVUEvents; }
			set { m_bImportVUEvents = value; }
		}

		public bool ImportVUFaults
		{
			get { return m_bImportVUFaults; }
			set { m_bImportVUFaults = value; }
		}

		public bool unknownDrivPrompt
		{
			get { return m_bUnknownDrivPrompt; }
			set { m_bUnknownDrivPrompt = value; }
		}

		public bool unknownDrivIgnore
		{
			get { return m_bUnknownDrivIgnore; }
			set { m_bUnknownDrivIgnore = value; }
		}

		public bool includeSuccessVUfiles
		{
			get { return m_bIncludeSuccessVUfiles; }
			set { m_bIncludeSuccessVUfiles = value; }
		}

		public bool addUnknownVehicleVU
		{
			get { return m_bAddUnknownVehicleVU; }
			set { m_bAddUnknownVehicleVU = value; }
		}

		public bool ignDrvActVU
		{
			get { return m_bIgnDrvActVU; }
			set { m_bIgnDrvActVU = value; }
		}

		public string ignDrvActVUVal
		{
			get { return m_strIgnDrvActVUVal; }
			set { m_strIgnDrvActVUVal = value; }
		}

		public bool unknownDriverAddVU
		{
			get { return m_bUnknownDriverAddVU; }
			set { m_bUnknownDriverAddVU = value; }
		}

		public bool processNewSVfiles
		{
			get { return m_bProcessNewSVfiles; }
			set { m_bProcessNewSVfiles = value; }
		}

		public bool unknownSVDrivPrompt
		{
			get { return m_bUnknownSVDrivPrompt; }
			set { m_bUnknownSVDrivPrompt = value; }
		}

		public bool unknownSVDrivIgnore
		{
			get { return m_bUnknownSVDrivIgnore; }
			set { m_bUnknownSVDrivIgnore = value; }
		}

		public bool successSV
		{
			get { return m_bSuccessSV; }
			set { m_bSuccessSV = value; }
		}

		public bool bspecialDataBlkSV
		{
			get { return m_bBspecialDataBlkSV; }
			set { m_bBspecialDataBlkSV = value; }
		}

		public bool bdetailedDataBlkSV
		{
			get { return m_bBdetailedDataBlkSV; }
			set { m_bBdetailedDataBlkSV = value; }
		}

		public DateTime dtIWopt
		{
			get { return m_dtIWopt; }
			set { m_dtIWopt = value; }
		}
	}
}
