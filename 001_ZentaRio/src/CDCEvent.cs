/*
 * Holds one event record: its fault type, begin and end times stored as long values, and the
 * vehicle registration involved, exposed through plain get/set properties with no checks.
 */
namespace ZentaRio
{
    /// <summary>
    /// 8.9.2.2 Dangerous driving structure
    /// </summary>
    public class CDCEvent
    {
        /// <summary>
        /// Member constructor
        /// </summary>
        public CDCEvent()
        {
            m_EventType = CEventFaultType.eEventFaultType.IDS_FAULTS0;
            m_lEventBeginTime = 0;
            m_lEventEndTime = 0;
            // The registration object is created up front so callers can fill its fields without a
            // null check; the setter can still replace it with any value.
            m_EventVehicleRegistration = new CVehicleRegistrationIdentification();
        }

        public CEventFaultType.eEventFaultType EventType { get { return m_EventType; } set { m_EventType = value; } }
        public long EventBeginTime { get { return m_lEventBeginTime; } set { m_lEventBeginTime = value; } }
        public long EventEndTime { get { return m_lEventEndTime; } set { m_lEventEndTime = value; } }
        public CVehicleRegistrationIdentification EventVehicleRegistration { get { return m_EventVehicleRegistration; } set { m_EventVehicleRegistration = value; } }

        // Member variables
        private CEventFaultType.eEventFaultType m_EventType;
        private long m_lEventBeginTime;                                  // BCD format
        private long m_lEventEndTime;
        private CVehicleRegistrationIdentification m_EventVehicleRegistration;
    };
}
