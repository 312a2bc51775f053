using System;

namespace ZentaRio
{
    /// <summary>
    /// Holds one VU fault record with the same layout as CVUEventRecord minus the similar-events
    /// count.
    /// </summary>
    public class CVUFaultRecord // 8.6.4.1 Events and Faults at VU structures
    {
        /// <summary>
        /// Member constructor
        /// </summary>
        public CVUFaultRecord()
        {
            // Defaults to the first enum members so an unfilled record still holds valid enum
            // values.
            m_FaultType = CEventFaultType.eEventFaultType.IDS_FAULTS0;
            m_FaultRecordPurpose = CEventFaultRecordPurpose.eEventFaultRecordPurpose.OneOfThe10MostRecentEventsFaults;
            // The 1970 default is only a placeholder meaning no time was set; the DateTime kind is
            // unspecified.
            m_FaultBeginTime = new DateTime(1970, 1, 1);
            m_FaultEndTime = new DateTime(1970, 1, 1);
            // All four card numbers start as separate new objects, so none is null and none is
            // shared between slots.
            m_CardNumberDriverSlotBegin = new CFullCardNumber();
            m_CardNumberCoDriverSlotBegin = new CFullCardNumber();
            m_CardNumberDriverSlotEnd = new CFullCardNumber();
            m_CardNumberCoDriverSlotEnd = new CFullCardNumber();
        }

        public CEventFaultType.eEventFaultType FaultType { get { return m_FaultType; } set { m_FaultType = value; } }
        public CEventFaultRecordPurpose.eEventFaultRecordPurpose FaultRecordPurpose { get { return m_FaultRecordPurpose; } set { m_FaultRecordPurpose = value; } }
        /// <summary>
        /// No check ensures FaultBeginTime is before FaultEndTime.
        /// </summary>
        public DateTime FaultBeginTime { get { return m_FaultBeginTime; } set { m_FaultBeginTime = value; } }
        public DateTime FaultEndTime { get { return m_FaultEndTime; } set { m_FaultEndTime = value; } }
        public CFullCardNumber CardNumberDriverSlotBegin { get { return m_CardNumberDriverSlotBegin; } set { m_CardNumberDriverSlotBegin = value; } }
        public CFullCardNumber CardNumberCoDriverSlotBegin { get { return m_CardNumberCoDriverSlotBegin; } set { m_CardNumberCoDriverSlotBegin = value; } }
        public CFullCardNumber CardNumberDriverSlotEnd { get { return m_CardNumberDriverSlotEnd; } set { m_CardNumberDriverSlotEnd = value; } }
        public CFullCardNumber CardNumberCoDriverSlotEnd { get { return m_CardNumberCoDriverSlotEnd; } set { m_CardNumberCoDriverSlotEnd = value; } }

        // Member variables
        private CEventFaultType.eEventFaultType m_FaultType;
        private CEventFaultRecordPurpose.eEventFaultRecordPurpose m_FaultRecordPurpose;
        private DateTime m_FaultBeginTime;        // Date and time when the fault began
        private DateTime m_FaultEndTime;          // Date and time when the fault ended
        private CFullCardNumber m_CardNumberDriverSlotBegin;     // Full card number of the driver card inserted in driver slot, at the beginning of the fault
        private CFullCardNumber m_CardNumberCoDriverSlotBegin;   // Full card number of the driver card inserted in co-driver slot, at the beginning of the fault
        private CFullCardNumber m_CardNumberDriverSlotEnd;       // Full card number of the driver card inserted in driver slot, at the end of the fault
        private CFullCardNumber m_CardNumberCoDriverSlotEnd;     // Full card number of the driver card inserted in co-driver slot, at the end of the fault
    };
}
