namespace ZentaRio
{
    using System;

    /// <summary>Main class of the library offering buffer parsing routines.</summary>
    public class ZentaRio
    {
        /// <summary>
        /// Buffer sizes for the standard download format. The Russian variant uses the *_RUSSIAN
        /// sizes further down.
        /// </summary>
        public const int MAX_CERTIFICATE_SIZE = 194;

        public const int MAX_SIGNATURE_SIZE = 128;

        /// <summary>
        /// The Russian certificate can be up to 1000 bytes, against 194 in the standard format.
        /// Buffers for it must use this size, or a Russian certificate will not fit.
        /// </summary>
        public const int MAX_CERTIFICATE_SIZE_RUSSIAN = 1000;

        public const int MAX_SIGNATURE_SIZE_RUSSIAN = 64;


        /// <summary>Maximum number of elements in security record containing detailed speed</summary>
        public const int MAX_SPEEDRPM_PROFILE_BORDERZONES = 15;

        /// <summary>
        /// Maximum number of elements in the card vehicles-used record and the card place record.
        /// </summary>
        public const int MAX_SIZE_OF_CARD_VEHICLE_USED_RECORD = 31;

        public const int MAX_SIZE_OF_CARD_PLACE_RECORD = 10;

        /// <summary>Maximum number of elements in card event record</summary>
        public const int MAX_SIZE_OF_CARD_EVENT_RECORD = 24;

        /// <summary>Maximum number of elements of card fault records</summary>
        public const int MAX_SIZE_OF_CARD_FAULT_RECORD = 24;

        /// <summary>Maximum number of elements of control card download activity data record</summary>
        public const int MAX_SIZE_OF_CONTROL_RECORD = 46;

        /// <summary>Length of VU control activity record</summary>
        public const int LENGTH_OF_VU_CONTROL_ACTIVITY_RECORD = 31;

        /// <summary>Length of VU company lock record</summary>
        public const int LENGTH_OF_VU_COMPANY_LOCK_RECORD = 98;

        /// <summary>Length of VU event record</summary>
        public const int LENGTH_OF_VU_EVENT_RECORD = 83;

        /// <summary>Length of VU fault record</summary>
        public const int LENGTH_OF_VU_FAULT_RECORD = 82;

        /// <summary>Length of VU overspeeding event record</summary>
        public const int LENGTH_OF_VU_OVERSPEEDING_EVENT_RECORD = 31;

        /// <summary>Length of VU detailed speed record</summary>
        public const int LENGTH_OF_VU_DETAILED_SPEED_BLOCK = 64;

        /// <summary>Maximum number of elements in security record containing specified conditions</summary>
        public const int MAX_SIZE_OF_SPECIFIC_CONDTION_RECORD = 5;

        /// <summary>
        /// The Russian NCM data block is 38 bytes and its signature is 64 bytes.
        /// CVUDetailedSpeedBlock uses these sizes for its NCMDataRussian and SignatureRussian
        /// buffers.
        /// </summary>
        public const int VEH_NCM_DATA_RUSSIAN_LEN = 38;
        public const int VEH_SIGNATURE_RUSSIAN_LEN = 64;
        public const int VEH_RESERVE_LEN_RUSSIA = 26;
    }

    /// <summary>Class contain blocks detailed speed added to the VU.<br/>
    /// Also contain the signatures used to detect any tampering.<br/>
    /// Have 5 properties:<br/>
    /// NoOfSpeedBlocks Integer indicating no of speed blocks.<br/>
    /// VUDetailedSpeedBlockList Array list of detailed speed data.
    /// Each element of the list is object of CVUDetailedSpeed class<br/>
    /// Signature, NCMDataRussian and SignatureRussian byte arrays of the signature data.<br/>
    /// </summary>
    public class CVUDetailedSpeedBlock
    {
        private int m_iNoOfSpeedBlocks;
        private System.Collections.ArrayList m_VUDetailedSpeedBlockList;
        /// <summary>
        /// The constructor allocates all three arrays. The setters accept any array, including
        /// null, and never check its length against these constants.
        /// </summary>
        private byte[] m_sSignature;
        private byte[] m_sNCMDataRussian;
        private byte[] m_sSignatureRussian;

        /// <summary>Constructor for the class</summary>
        public CVUDetailedSpeedBlock()
        {
            // The count starts at 0 and is kept apart from the list. Nothing here keeps it equal
            // to VUDetailedSpeedBlockList.Count, so whoever fills the list has to set the count as
            // well.
            m_iNoOfSpeedBlocks = 0;
            m_VUDetailedSpeedBlockList = new System.Collections.ArrayList();
            // The signature buffer always has the non-Russian size, 128 bytes, even for a Russian
            // download. The Russian signature goes in its own 64-byte buffer, so a parser has to
            // write to the buffer that matches the format.
            m_sSignature = new byte[ZentaRio.MAX_SIGNATURE_SIZE];
            m_sNCMDataRussian = new byte[ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN];
            // This buffer is sized by MAX_SIGNATURE_SIZE_RUSSIAN, while VEH_SIGNATURE_RUSSIAN_LEN
            // holds the same value of 64. If either constant is changed, the other has to change
            // with it.
            m_sSignatureRussian = new byte[ZentaRio.MAX_SIGNATURE_SIZE_RUSSIAN];
        }

        /// <summary>Property NoOfSpeedBlocks Integer indicating no of speed blocks.</summary>
        public int NoOfSpeedBlocks
        {
            get { return m_iNoOfSpeedBlocks; }
            set { m_iNoOfSpeedBlocks = value; }
        }

        /// <summary>Property VUDetailedSpeedBlockList Array list of detailed speed data.
        /// Each element of the list is object of CVUDetailedSpeed class</summary>
        public System.Collections.ArrayList VUDetailedSpeedBlockList
        {
            get { return m_VUDetailedSpeedBlockList; }
            set { m_VUDetailedSpeedBlockList = value; }
        }

        /// <summary>Property Signature Byte array of detailed speeds data signature.</summary>
        public byte[] Signature
        {
            get { return m_sSignature; }
            set { m_sSignature = value; }
        }


        /// <summary>Property NCMDataRussian Byte array of detailed speeds data NCMDataRussian.</summary>
        public byte[] NCMDataRussian
        {
            get { return m_sNCMDataRussian; }
            set { m_sNCMDataRussian = value; }
        }

        /// <summary>Property SignatureRussian Byte array of detailed speeds data SignatureRussian.</summary>
        public byte[] SignatureRussian
        {
            get { return m_sSignatureRussian; }
            set { m_sSignatureRussian = value; }
        }
    }

    /// <summary>One element of CVUDetailedSpeedBlock class containing the second by second speed of the
    /// vehicle in one minute <br/>
    /// Have 2 properties:<br/>
    /// SpeedBlockBeginDate Minute for which the speed is recorded.<br/>
    /// SpeedsPerSecond Array list containing one entry per second.<br/></summary>
    public class CVUDetailedSpeed
    {
        private System.DateTime m_SpeedBlockBeginDate;
        private System.Collections.ArrayList m_SpeedsPerSecondList;

        /// <summary>Constructor for the class</summary>
        public CVUDetailedSpeed()
        {
            // 1 January 1970 is the default when no date has been parsed yet. Code that reads this
            // value cannot tell an unset date from a real one at that moment.
            m_SpeedBlockBeginDate = new DateTime(1970, 1, 1);
            // Each block covers one minute, so a complete block would hold 60 entries, one per
            // second. The list is not capped at that number, and a shorter block simply holds
            // fewer entries.
            m_SpeedsPerSecondList = new System.Collections.ArrayList();
        }

        /// <summary>Property SpeedBlockBeginDate The start date and time of the minute for which the
        /// speed is recorded</summary>
        public System.DateTime SpeedBlockBeginDate
        {
            get { return m_SpeedBlockBeginDate; }
            set { m_SpeedBlockBeginDate = value; }
        }

        /// <summary>Property SpeedsPerSecond Array list of speed per second</summary>
        public System.Collections.ArrayList SpeedsPerSecond
        {
            get { return m_SpeedsPerSecondList; }
            set { m_SpeedsPerSecondList = value; }
        }
    }

    /// <summary>Rpm profile data<br/>
    /// Contain 2 properties:<br/>
    /// NoOfRpmProfileRecords number of the records.<br/>
    /// RpmProfileRecordList array list of the records.<br/></summary>
    public class CSVRpmProfile
    {
        private int m_iNoOfRpmProfileRecords;
        private System.Collections.ArrayList m_RpmProfileRecordList;

        /// <summary>Constructor for the class</summary>
        public CSVRpmProfile()
        {
            // As in CVUDetailedSpeedBlock, this count is stored apart from
            // RpmProfileRecordList.Count and has to be updated by the code that fills the list.
            m_iNoOfRpmProfileRecords = 0;
            m_RpmProfileRecordList = new System.Collections.ArrayList();
        }

        /// <summary>Property NoOfRpmProfileRecords Contain the number of the records in the record list</summary>
        public int NoOfRpmProfileRecords
        {
            get { return m_iNoOfRpmProfileRecords; }
            set { m_iNoOfRpmProfileRecords = value; }
        }

        /// <summary>Property RpmProfileRecordList Array list of the rpm profile records</summary>
        public System.Collections.ArrayList RpmProfileRecordList
        {
            get { return m_RpmProfileRecordList; }
            set { m_RpmProfileRecordList = value; }
        }
    }

    /// <summary>One speed profile record for one card insertion<br/>
    /// Contain 4 properties:<br/>
    /// objFullCardNumber the card, CardInsertionTime and CardWithDrawalTime the period,<br/>
    /// SpeedPeriodZoneList the speed/rpm borderzones.<br/></summary>
    public class CSVSpeedProfileRecord
    {
        private CFullCardNumber m_objFullCardNumber;
        private System.DateTime m_CardInsertionTime;
        private System.DateTime m_CardWithDrawalTime;
        private System.Collections.ArrayList m_SpeedPeriodZoneList;

        /// <summary>Constructor for the class </summary>
        public CSVSpeedProfileRecord()
        {
            m_objFullCardNumber = new CFullCardNumber();
            // Insertion and withdrawal both start at the same 1970 default. A record that was
            // never filled therefore shows an insertion-to-withdrawal period of zero.
            m_CardInsertionTime = new DateTime(1970, 1, 1);
            m_CardWithDrawalTime = new DateTime(1970, 1, 1);
            // Capacity is one more than the borderzone maximum, so a full set of 15 zones plus one
            // extra entry fits without the list growing. This sets only the starting capacity; the
            // list never limits how many zones are added.
            m_SpeedPeriodZoneList = new System.Collections.ArrayList(ZentaRio.MAX_SPEEDRPM_PROFILE_BORDERZONES + 1);
        }

        /// <summary>Property objFullCardNumber Contain the type and the number of the card for which the information
        ///is returned.</summary>
        public CFullCardNumber objFullCardNumber
        {
            get { return m_objFullCardNumber; }
            set { m_objFullCardNumber = value; }
        }

        /// <summary>Property CardInsertionTime TimeDate of the insertion of the card</summary>
        public System.DateTime CardInsertionTime
        {
            get { return m_CardInsertionTime; }
            set { m_CardInsertionTime = value; }
        }

        /// <summary>Property CardWithDrawalTime TimeDate of the withdrawal of the card</summary>
        public System.DateTime CardWithDrawalTime
        {
            get { return m_CardWithDrawalTime; }
            set { m_CardWithDrawalTime = value; }
        }

        /// <summary>Property SpeedPeriodZoneList Array list containing the speed/rpm borderzones</summary>
        public System.Collections.ArrayList SpeedPeriodZoneList
        {
            get { return m_SpeedPeriodZoneList; }
            set { m_SpeedPeriodZoneList = value; }
        }
    }
}
