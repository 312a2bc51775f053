/*
 * Holds one vehicle's master data, site assignment and equipment details, mostly as strings stored
 * exactly as set. Two values are kept twice, current and earlier: RegistrationNumber beside
 * RegistrationNumber_Old, and DTCOStartDate beside DTCOStartDate_Prev. The class never fills one
 * member of a pair from the other, so whoever loads the object must set both. The nested
 * OPERATION_TYPE enum gives the numeric equipment flag passed with a save. Every property reads
 * and writes one private field with no checks or side effects.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Vehicle master data with its equipment (tachograph, DTCO); values are held as text
	/// as entered, except the DTCO start dates.
	/// </summary>
	public class VOVehicle
	{
		/// <summary>
		/// The equipment flag the vehicle page passes with a save: 0 for a DTCO, 1 for a
		/// tachograph (its details row is written too), 2 for any other equipment.
		/// </summary>
		public enum OPERATION_TYPE
		{
			/// <summary>
			/// The numbers are fixed explicitly because callers pass the value; renumbering would
			/// change which case a given number selects.
			/// </summary>
			DTCO = 0,
			INSERT = 1,
			UPDATE = 2
		}

		private string m_strVehicleCode;
		private string m_strVehicleIDNo;
		private string m_strRegistrationNumber;
		/// <summary>
		/// Separate storage; setting RegistrationNumber does not move the earlier value into this
		/// field.
		/// </summary>
		private string m_strRegistrationNumber_Old;
		private string m_strAccountID;
		/// <summary>
		/// RegistrationDate, PurchaseDate, DisposalDate, SiteValidFrom and DTCOEndDate are text in
		/// whatever format they were set in; only the two DTCO start dates are DateTime.
		/// </summary>
		private string m_strRegistrationDate;
		private string m_strMake;
		private string m_strModel;
		private string m_strVIN;
		/// <summary>
		/// The odometer reading and its date are separate strings; nothing checks that both are set
		/// together.
		/// </summary>
		private string m_strLastODOEntry;
		private string m_strDateOfLastODOEntry;
		private string m_strAssignedSite;
		private string m_strTransportType;
		private string m_strVehicleType;
		private string m_strComments;
		private string m_strRegCountry;
		private string m_strTyreSize;
		private string m_strPurchaseDate;
		private string m_strDisposalDate;
		private string m_strHarshBkBorder;
		private string m_strFreightCap;
		private string m_strTargetCons;
		private string m_strNetLoad;
		private string m_strMaxWeight;
		/// <summary>
		/// GreenBandMin/Max and IdleRangeMin/Max are range ends held as text, and their order is
		/// not checked here.
		/// </summary>
		private string m_strGreenBandMin;
		private string m_strGreenBandMax;
		private string m_strIdleRangeMin;
		private string m_strIdleRangeMax;
		private string m_strSiteValidFrom;
		/// <summary>
		/// EquipmentType through EquipmentComments describe the equipment; nothing clears them when
		/// EquipmentType changes, so values from a previous equipment type stay until overwritten.
		/// </summary>
		private string m_strEquipmentType;
		private string m_strDriverTachograph;
		private string m_strTachographType;
		private string m_strUsedTachographChart;
		private string m_strMeasuringRange;
		private string m_strConsumptionRecording;
		private string m_strEquipmentComments;
		private string m_strDTCOID;
		/// <summary>
		/// DTCOStartDate and DTCOStartDate_Prev default to DateTime.MinValue, so an unset start
		/// date reads as that value, never as null.
		/// </summary>
		private DateTime m_dtDTCOStartDate;
		private DateTime m_dtDTCOStartDate_Prev;
		/// <summary>
		/// DTCOEndDate is text while the start dates are DateTime, so a missing end can be held as
		/// null or empty text, which a DateTime field cannot hold.
		/// </summary>
		private string m_strDTCOEndDate;
		private string m_strRPMProfile;
		private string m_strSpeedProfile;
		/// <summary>
		/// StatusOne and StatusTwo each have a value field beside them; the two pairs are
		/// independent.
		/// </summary>
		private string m_strStatusOne;
		private string m_strStatusOneValue;
		private string m_strStatusTwo;
		private string m_strStatusTwoValue;

		public string VehicleCode
		{
			get { return m_strVehicleCode; }
			set { m_strVehicleCode = value; }
		}

		public string VehicleIDNo
		{
			get { return m_strVehicleIDNo; }
			set { m_strVehicleIDNo = value; }
		}

		public string RegistrationNumber
		{
			get { return m_strRegistrationNumber; }
			set { m_strRegistrationNumber = value; }
		}

		public string RegistrationNumber_Old
		{
			get { return m_strRegistrationNumber_Old; }
			set { m_strRegistrationNumber_Old = value; }
		}

		public string AccountID
		{
			get { return m_strAccountID; }
			set { m_strAccountID = value; }
		}

		public string RegistrationDate
		{
			get { return m_strRegistrationDate; }
			set { m_strRegistrationDate = value; }
		}

		public string Make
		{
			get { return m_strMake; }
			set { m_strMake = value; }
		}

		public string Model
		{
			get { return m_strModel; }
			set { m_strModel = value; }
		}

		public string VIN
		{
			get { return m_strVIN; }
			set { m_strVIN = value; }
		}

		public string LastODOEntry
		{
			get { return m_strLastODOEntry; }
			set { m_strLastODOEntry = value; }
		}

		public string DateOfLastODOEntry
		{
			get { return m_strDateOfLastODOEntry; }
			set { m_strDateOfLastODOEntry = value; }
		}

		public string AssignedSite
		{
			get { return m_strAssignedSite; }
			set { m_strAssignedSite = value; }
		}

		public string TransportType
		{
			get { return m_strTransportType; }
			set { m_strTransportType = value; }
		}

		public string VehicleType
		{
			get { return m_strVehicleType; }
			set { m_strVehicleType = value; }
		}

		public string Comments
		{
			get { return m_strComments; }
			set { m_strComments = value; }
		}

		public string RegCountry
		{
			get { return m_strRegCountry; }
			set { m_strRegCountry = value; }
		}

		public string TyreSize
		{
			get { return m_strTyreSize; }
			set { m_strTyreSize = value; }
		}

		public string PurchaseDate
		{
			get { return m_strPurchaseDate; }
			set { m_strPurchaseDate = value; }
		}

		public string DisposalDate
		{
			get { return m_strDisposalDate; }
			set { m_strDisposalDate = value; }
		}

		public string HarshBkBorder
		{
			get { return m_strHarshBkBorder; }
			set { m_strHarshBkBorder = value; }
		}

		public string FreightCap
		{
			get { return m_strFreightCap; }
			set { m_strFreightCap = value; }
		}

		public string TargetCons
		{
			get { return m_strTargetCons; }
			set { m_strTargetCons = value; }
		}

		public string NetLoad
		{
			get { return m_strNetLoad; }
			set { m_strNetLoad = value; }
		}

		public string MaxWeight
		{
			get { return m_strMaxWeight; }
			set { m_strMaxWeight = value; }
		}

		public string GreenBandMin
		{
			get { return m_strGreenBandMin; }
			set { m_strGreenBandMin = value; }
		}

		public string GreenBandMax
		{
			get { return m_strGreenBandMax; }
			set { m_strGreenBandMax = value; }
		}

		public string IdleRangeMin
		{
			get { return m_strIdleRangeMin; }
			set { m_strIdleRangeMin = value; }
		}

		public string IdleRangeMax
		{
			get { return m_strIdleRangeMax; }
			set { m_strIdleRangeMax = value; }
		}

		public string SiteValidFrom
		{
			get { return m_strSiteValidFrom; }
			set { m_strSiteValidFrom = value; }
		}

		public string EquipmentType
		{
			get { return m_strEquipmentType; }
			set { m_strEquipmentType = value; }
		}

		public string DriverTachograph
		{
			get { return m_strDriverTachograph; }
			set { m_strDriverTachograph = value; }
		}

		public string TachographType
		{
			get { return m_strTachographType; }
			set { m_strTachographType = value; }
		}

		public string UsedTachographChart
		{
			get { return m_strUsedTachographChart; }
			set { m_strUsedTachographChart = value; }
		}

		public string MeasuringRange
		{
			get { return m_strMeasuringRange; }
			set { m_strMeasuringRange = value; }
		}

		public string ConsumptionRecording
		{
			get { return m_strConsumptionRecording; }
			set { m_strConsumptionRecording = value; }
		}

		public string EquipmentComments
		{
			get { return m_strEquipmentComments; }
			set { m_strEquipmentComments = value; }
		}

		public string DTCOID
		{
			get { return m_strDTCOID; }
			set { m_strDTCOID = value; }
		}

		public DateTime DTCOStartDate
		{
			get { return m_dtDTCOStartDate; }
			set { m_dtDTCOStartDate = value; }
		}

		public DateTime DTCOStartDate_Prev
		{
			get { return m_dtDTCOStartDate_Prev; }
			set { m_dtDTCOStartDate_Prev = value; }
		}

		public string DTCOEndDate
		{
			get { return m_strDTCOEndDate; }
			set { m_strDTCOEndDate = value; }
		}

		public string RPMProfile
		{
			get { return m_strRPMProfile; }
			set { m_strRPMProfile = value; }
		}

		public string SpeedProfile
		{
			get { return m_strSpeedProfile; }
			set { m_strSpeedProfile = value; }
		}

		public string StatusOne
		{
			get { return m_strStatusOne; }
			set { m_strStatusOne = value; }
		}

		public string StatusOneValue
		{
			get { return m_strStatusOneValue; }
			set { m_strStatusOneValue = value; }
		}

		public string StatusTwo
		{
			get { return m_strStatusTwo; }
			set { m_strStatusTwo = value; }
		}

		public string StatusTwoValue
		{
			get { return m_strStatusTwoValue; }
			set { m_strStatusTwoValue = value; }
		}
	}
}
