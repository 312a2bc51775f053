/*
 * Records a daily work period entry: its time, whether it is a begin or end entry, country, region
 * and odometer reading, all as plain get/set properties.
 */
namespace ZentaRio
{
    /// <summary>
    /// 8.9.2.1 Dangerous place structure
    /// </summary>
    public class CDCPlace
    {
        /// <summary>
        /// Member constructor
        /// </summary>
        public CDCPlace()
        {
            m_EntryTypeDailyWorkPeriod = CEntryTypeDailyWorkPeriod.eEntryTypeDailyWorkPeriod.BeginRelatedTimeAssumedByVU;
            m_DailyWorkPeriodCountry = CNation.eNationNumeric.NoInformationAvailable;
            // Country and region both default to their NoInformationAvailable member, which is 0
            // in each enum, so an unfilled place carries 0 in both.
            m_DailyWorkPeriodRegion = CRegion.eRegionNumeric.NoInformationAvailable;
            // Entry time is not assigned here; as a long field it starts at 0, like the odometer.
            m_iVehicleOdometerValue = 0;
        }

        public long EntryTime { get { return m_lEntryTime; } set { m_lEntryTime = value; } }
        public CEntryTypeDailyWorkPeriod.eEntryTypeDailyWorkPeriod EntryTypeDailyWorkPeriod { get { return m_EntryTypeDailyWorkPeriod; } set { m_EntryTypeDailyWorkPeriod = value; } }
        public CNation.eNationNumeric DailyWorkPeriodCountry { get { return m_DailyWorkPeriodCountry; } set { m_DailyWorkPeriodCountry = value; } }
        public CRegion.eRegionNumeric DailyWorkPeriodRegion { get { return m_DailyWorkPeriodRegion; } set { m_DailyWorkPeriodRegion = value; } }
        /// <summary>
        /// The odometer value is a signed int with no range check, so negative values are accepted.
        /// </summary>
        public int VehicleOdometerValue { get { return m_iVehicleOdometerValue; } set { m_iVehicleOdometerValue = value; } }


        // Member variables
        private long m_lEntryTime;                                                  // BCD format
        private CEntryTypeDailyWorkPeriod.eEntryTypeDailyWorkPeriod m_EntryTypeDailyWorkPeriod;  // 'BEGIN' or 'END' of last Daily Work Period
        private CNation.eNationNumeric m_DailyWorkPeriodCountry;
        private CRegion.eRegionNumeric m_DailyWorkPeriodRegion;
        private int m_iVehicleOdometerValue;
    };
}
