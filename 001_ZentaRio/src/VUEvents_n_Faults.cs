using System;
using System.Collections;

namespace ZentaRio
{
    /// <summary>
    /// Plain data holder for one events-and-faults download block; it parses and validates nothing,
    /// so count fields and lists are set independently by the caller.
    /// </summary>
    public class CVUEventsFaultsBlock // 8.6.4 Events and Faults data
    {
        // VU Faults
        private byte m_yNoOfVUFaults;
        /// <summary>
        /// Untyped list; casts on read fail at run time if anything other than the expected record
        /// type is added.
        /// </summary>
        private ArrayList m_VUFaultRecordList;

        // VU Events
        private byte m_yNoOfVUEvents;
        private ArrayList m_VUEventRecordList;

        // VU Over Speeding Control
        private DateTime m_LastOverSpeedControlTime;
        private DateTime m_FirstOverSpeedSince;
        private byte m_yNumberOfOverSpeedSince;
        /// <summary>
        /// Count and list are separate fields, so nothing keeps this count equal to the list
        /// length; a byte caps the count at 255.
        /// </summary>
        private byte m_yNoOfVUOverSpeedingEvents;
        private ArrayList m_VUOverSpeedingEventRecordList;

        // VU Time Adjustments
        private byte m_yNoOfVUTimeAdjRecords;
        private ArrayList m_VUTimeAdjustmentRecordList;

        // Signature
        // Capacity needs to be fixed to a specific size
        private byte[] m_sSignature;

        // optional data replacing parts of the public key id and certificate sequence number
        private byte[] m_sNCMDataRussian;

        // optional digital signature for sNCMDataRussian
        private byte[] m_sSignatureRussian;

        // Constructor
        public CVUEventsFaultsBlock()
        {
            // VU Faults
            m_yNoOfVUFaults = 0;
            // Lists start empty rather than null, so readers can enumerate before anything is
            // loaded.
            m_VUFaultRecordList = new ArrayList();

            // VU Events
            m_yNoOfVUEvents = 0;
            m_VUEventRecordList = new ArrayList();

            // VU Over Speeding Control
            m_LastOverSpeedControlTime = new DateTime(1970, 1, 1);
            // The 1970 default is only a placeholder meaning no time was set; DateTime here has
            // unspecified kind, not UTC.
            m_FirstOverSpeedSince = new DateTime(1970, 1, 1);      // UTC since 1.1.1970
            m_yNumberOfOverSpeedSince = 0;
            m_yNoOfVUOverSpeedingEvents = 0;
            // Setters below can replace any list with null, which undoes this empty-list
            // guarantee.
            m_VUOverSpeedingEventRecordList = new ArrayList();

            // VU Time Adjustments
            m_yNoOfVUTimeAdjRecords = 0;
            // Counts begin at zero to match the empty lists.
            m_VUTimeAdjustmentRecordList = new ArrayList();

            // Signature
            m_sSignature = new byte[ZentaRio.MAX_SIGNATURE_SIZE];

            // optional data replacing parts of the public key id and certificate sequence number
            m_sNCMDataRussian = new byte[ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN];

            // optional digital signature for sNCMDataRussian
            m_sSignatureRussian = new byte[ZentaRio.MAX_SIGNATURE_SIZE_RUSSIAN];
        }



        /// <summary>
        /// The setter does not touch VUFaultRecordList; keep the two in step by hand.
        /// </summary>
        public byte NoOfVUFaults { get { return m_yNoOfVUFaults; } set { m_yNoOfVUFaults = value; } }
        public ArrayList VUFaultRecordList { get { return m_VUFaultRecordList; } set { m_VUFaultRecordList = value; } }

        public byte NoOfVUEvents { get { return m_yNoOfVUEvents; } set { m_yNoOfVUEvents = value; } }
        public ArrayList VUEventRecordList { get { return m_VUEventRecordList; } set { m_VUEventRecordList = value; } }

        public DateTime LastOverSpeedControlTime { get { return m_LastOverSpeedControlTime; } set { m_LastOverSpeedControlTime = value; } }
        public DateTime FirstOverSpeedSince { get { return m_FirstOverSpeedSince; } set { m_FirstOverSpeedSince = value; } }
        public byte NumberOfOverSpeedSince { get { return m_yNumberOfOverSpeedSince; } set { m_yNumberOfOverSpeedSince = value; } }
        public byte NoOfVUOverSpeedingEvents { get { return m_yNoOfVUOverSpeedingEvents; } set { m_yNoOfVUOverSpeedingEvents = value; } }
        public ArrayList VUOverSpeedingEventRecordList { get { return m_VUOverSpeedingEventRecordList; } set { m_VUOverSpeedingEventRecordList = value; } }

        public byte NoOfVUTimeAdjRecords { get { return m_yNoOfVUTimeAdjRecords; } set { m_yNoOfVUTimeAdjRecords = value; } }
        public ArrayList VUTimeAdjustmentRecordList { get { return m_VUTimeAdjustmentRecordList; } set { m_VUTimeAdjustmentRecordList = value; } }

        /// <summary>
        /// The setter accepts an array of any length, so the 128-byte size set in the constructor
        /// is not enforced.
        /// </summary>
        public byte[] Signature { get { return m_sSignature; } set { m_sSignature = value; } }
        /// <summary>
        /// Replacing this array can change its 38-byte length; nothing checks it.
        /// </summary>
        public byte[] NCMDataRussian { get { return m_sNCMDataRussian; } set { m_sNCMDataRussian = value; } }
        /// <summary>
        /// Nothing checks the 64-byte length either.
        /// </summary>
        public byte[] SignatureRussian { get { return m_sSignatureRussian; } set { m_sSignatureRussian = value; } }
    }

    /// <summary>
    /// Holds one VU event record; its card-number fields are never null after construction.
    /// </summary>
    public class CVUEventRecord // 8.6.4.1 Events and Faults at VU structures
    {
        /// <summary>
        /// Member constructor
        /// </summary>
        public CVUEventRecord()
        {
            // Defaults to the first enum members so an unfilled record still holds valid enum
            // values.
            m_EventType = CEventFaultType.eEventFaultType.IDS_FAULTS0;
            m_EventRecordPurpose = CEventFaultRecordPurpose.eEventFaultRecordPurpose.OneOfThe10MostRecentEventsFaults;
            m_EventBeginTime = new DateTime(1970, 1, 1);
            m_EventEndTime = new DateTime(1970, 1, 1);
            m_CardNumberDriverSlotBegin = new CFullCardNumber();
            m_CardNumberCoDriverSlotBegin = new CFullCardNumber();
            m_CardNumberDriverSlotEnd = new CFullCardNumber();
            m_CardNumberCoDriverSlotEnd = new CFullCardNumber();
            // Zero means no similar events were counted; a byte limits the count to 255.
            m_SimilarEventsNumber = 0;
        }

        public CEventFaultType.eEventFaultType EventType { get { return m_EventType; } set { m_EventType = value; } }
        public CEventFaultRecordPurpose.eEventFaultRecordPurpose EventRecordPurpose { get { return m_EventRecordPurpose; } set { m_EventRecordPurpose = value; } }
        public DateTime EventBeginTime { get { return m_EventBeginTime; } set { m_EventBeginTime = value; } }
        public DateTime EventEndTime { get { return m_EventEndTime; } set { m_EventEndTime = value; } }
        public CFullCardNumber CardNumberDriverSlotBegin { get { return m_CardNumberDriverSlotBegin; } set { m_CardNumberDriverSlotBegin = value; } }
        public CFullCardNumber CardNumberCoDriverSlotBegin { get { return m_CardNumberCoDriverSlotBegin; } set { m_CardNumberCoDriverSlotBegin = value; } }
        public CFullCardNumber CardNumberDriverSlotEnd { get { return m_CardNumberDriverSlotEnd; } set { m_CardNumberDriverSlotEnd = value; } }
        public CFullCardNumber CardNumberCoDriverSlotEnd { get { return m_CardNumberCoDriverSlotEnd; } set { m_CardNumberCoDriverSlotEnd = value; } }
        public byte SimilarEventsNumber { get { return m_SimilarEventsNumber; } set { m_SimilarEventsNumber = value; } }

        // Member variables
        private CEventFaultType.eEventFaultType m_EventType;
        private CEventFaultRecordPurpose.eEventFaultRecordPurpose m_EventRecordPurpose;
        private DateTime m_EventBeginTime;        // Date and time when the event began
        private DateTime m_EventEndTime;          // Date and time when the event ended
        private CFullCardNumber m_CardNumberDriverSlotBegin;     // Full card number of the driver card inserted in driver slot, at the beginning of the event
        private CFullCardNumber m_CardNumberCoDriverSlotBegin;   // Full card number of the driver card inserted in co-driver slot, at the beginning of the event
        private CFullCardNumber m_CardNumberDriverSlotEnd;       // Full card number of the driver card inserted in driver slot, at the end of the event
        private CFullCardNumber m_CardNumberCoDriverSlotEnd;     // Full card number of the driver card inserted in co-driver slot, at the end of the event
        private byte m_SimilarEventsNumber;
    };


    /// <summary>
    /// Holds one overspeeding event; only the driver slot at the start is recorded, with no
    /// co-driver or end-slot cards.
    /// </summary>
    public class CVUOverSpeedingEventRecord // 8.6.4.2 Overspeeding events by the vehicle unit structures
    {
        /// <summary>
        /// Member constructor
        /// </summary>
        public CVUOverSpeedingEventRecord()
        {
            m_EventType = CEventFaultType.eEventFaultType.IDS_FAULTS0;
            m_EventRecordPurpose = CEventFaultRecordPurpose.eEventFaultRecordPurpose.OneOfThe10MostRecentEventsFaults;
            m_EventBeginTime = new DateTime(1970, 1, 1);
            m_EventEndTime = new DateTime(1970, 1, 1);
            m_MaxSpeedValue = 0;
            m_AverageSpeedValue = 0;
            m_CardNumberDriverSlotBegin = new CFullCardNumber();
            m_SimilarEventsNumber = 0;
        }

        public CEventFaultType.eEventFaultType EventType { get { return m_EventType; } set { m_EventType = value; } }
        public CEventFaultRecordPurpose.eEventFaultRecordPurpose EventRecordPurpose { get { return m_EventRecordPurpose; } set { m_EventRecordPurpose = value; } }
        public DateTime EventBeginTime { get { return m_EventBeginTime; } set { m_EventBeginTime = value; } }
        public DateTime EventEndTime { get { return m_EventEndTime; } set { m_EventEndTime = value; } }
        /// <summary>
        /// A byte holds speed values from 0 to 255 only.
        /// </summary>
        public byte MaxSpeedValue { get { return m_MaxSpeedValue; } set { m_MaxSpeedValue = value; } }
        public byte AverageSpeedValue { get { return m_AverageSpeedValue; } set { m_AverageSpeedValue = value; } }
        public CFullCardNumber CardNumberDriverSlotBegin { get { return m_CardNumberDriverSlotBegin; } set { m_CardNumberDriverSlotBegin = value; } }
        public byte SimilarEventsNumber { get { return m_SimilarEventsNumber; } set { m_SimilarEventsNumber = value; } }

        // Member variables
        private CEventFaultType.eEventFaultType m_EventType;
        private CEventFaultRecordPurpose.eEventFaultRecordPurpose m_EventRecordPurpose;
        private DateTime m_EventBeginTime;            // Date and time when the event began
        private DateTime m_EventEndTime;              // Date and time when the event ended.
        private byte m_MaxSpeedValue;
        private byte m_AverageSpeedValue;
        private CFullCardNumber m_CardNumberDriverSlotBegin;     // Full card number of the driver card inserted in driver slot, at the beginning of the event or the over speeding.
        private byte m_SimilarEventsNumber;
    };

}
