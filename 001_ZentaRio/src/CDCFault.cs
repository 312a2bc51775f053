/*
 * Holds one fault entry: its type, a begin and an end time kept as plain long values, and the
 * registration of the vehicle concerned. The constructor sets the type to IDS_FAULTS0, both times
 * to 0 and a new registration object, so every field has a value before a caller fills it.
 */
namespace ZentaRio
{
    // ============================================================
    // DC Fault
    // ============================================================
    public class CDCFault
    {
        private CEventFaultType.eEventFaultType m_FaultType;
        private long m_lFaultBeginTime;
        private long m_lFaultEndTime;
        private CVehicleRegistrationIdentification m_FaultVehicleRegistration;

        public CDCFault()
        {
            m_FaultType = CEventFaultType.eEventFaultType.IDS_FAULTS0;
            m_lFaultBeginTime = 0;
            m_lFaultEndTime = 0;
            // Built here so FaultVehicleRegistration is not null on a new object; the setter still
            // accepts null.
            m_FaultVehicleRegistration = new CVehicleRegistrationIdentification();
        }

        public CEventFaultType.eEventFaultType FaultType
        {
            get { return m_FaultType; }
            set { m_FaultType = value; }
        }

        public long FaultBeginTime
        {
            get { return m_lFaultBeginTime; }
            set { m_lFaultBeginTime = value; }
        }

        public long FaultEndTime
        {
            get { return m_lFaultEndTime; }
            set { m_lFaultEndTime = value; }
        }

        public CVehicleRegistrationIdentification FaultVehicleRegistration
        {
            get { return m_FaultVehicleRegistration; }
            set { m_FaultVehicleRegistration = value; }
        }
    }
}
