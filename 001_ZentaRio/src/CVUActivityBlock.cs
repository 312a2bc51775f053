/*
 * Holds one day of vehicle unit activity: the real time of the day, the odometer at midnight, four
 * counted collections of records and the signature data. Each collection is an untyped ArrayList
 * paired with a separate count field; the class keeps no link between them, so a parser must set
 * both and a reader should not assume they agree. The constructor gives every list and buffer a
 * value, so none is null on a new object.
 */
using System;

using System.Collections;

namespace ZentaRio
{
    // ============================================================
    // VU Activity Block
    // Structure per data "VuActivityDailyRecordArray"
    // ============================================================
    public class CVUActivityBlock
    {
        private DateTime m_dtTimeReal;
        private int m_iOdometerValueMidnight;
        private int m_iNoOfVUCardIWRecords;
        private ArrayList m_VUCardIWList;
        private int m_iNoOfActivityChanges;
        private ArrayList m_ActivityChangeList;
        /// <summary>
        /// A byte, unlike the int counts beside it, so it holds at most 255 place records; for
        /// example (byte)300 stores 44 in the default unchecked context.
        /// </summary>
        private byte m_yNoOfPlaceRecords;
        private ArrayList m_VUPlaceDailyWorkPeriodList;
        private int m_iNoOfSpecificConditionRecords;
        private ArrayList m_SpecificConditionList;
        private byte[] m_sSignature;

        private byte[] m_sNCMDataRussian;       //38 bytes piece holder for russian tachograph
        private byte[] m_sSignatureRussian;     //64 bytes piece holder for russian tachograph

        public CVUActivityBlock()
        {
            m_dtTimeReal = new DateTime(1970, 1, 1);
            m_iOdometerValueMidnight = 0;
            m_iNoOfVUCardIWRecords = 0;
            m_VUCardIWList = new ArrayList();
            m_iNoOfActivityChanges = 0;
            m_ActivityChangeList = new ArrayList();
            m_yNoOfPlaceRecords = 0;
            m_VUPlaceDailyWorkPeriodList = new ArrayList();
            m_iNoOfSpecificConditionRecords = 0;
            m_SpecificConditionList = new ArrayList();
            // Signature buffers are sized by constants of the ZentaRio class and start
            // zero-filled; the setters below accept arrays of any length, so the constructor size
            // is only the starting size.
            m_sSignature = new byte[ZentaRio.MAX_SIGNATURE_SIZE];

            m_sNCMDataRussian = new byte[ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN];
            m_sSignatureRussian = new byte[ZentaRio.MAX_SIGNATURE_SIZE_RUSSIAN];
        }

        public DateTime TimeReal
        {
            get { return m_dtTimeReal; }
            set { m_dtTimeReal = value; }
        }

        public int OdometerValueMidnight
        {
            get { return m_iOdometerValueMidnight; }
            set { m_iOdometerValueMidnight = value; }
        }

        public int NoOfVUCardIWRecords
        {
            get { return m_iNoOfVUCardIWRecords; }
            set { m_iNoOfVUCardIWRecords = value; }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so adding through this property changes the block;
        /// assigning a new list replaces it without touching NoOfVUCardIWRecords.
        /// </summary>
        public ArrayList VUCardIWList
        {
            get { return m_VUCardIWList; }
            set { m_VUCardIWList = value; }
        }

        public int NoOfActivityChanges
        {
            get { return m_iNoOfActivityChanges; }
            set { m_iNoOfActivityChanges = value; }
        }

        public ArrayList ActivityChangeList
        {
            get { return m_ActivityChangeList; }
            set { m_ActivityChangeList = value; }
        }

        public byte NoOfPlaceRecords
        {
            get { return m_yNoOfPlaceRecords; }
            set { m_yNoOfPlaceRecords = value; }
        }

        public ArrayList VUPlaceDailyWorkPeriodList
        {
            get { return m_VUPlaceDailyWorkPeriodList; }
            set { m_VUPlaceDailyWorkPeriodList = value; }
        }

        public int NoOfSpecificConditionRecords
        {
            get { return m_iNoOfSpecificConditionRecords; }
            set { m_iNoOfSpecificConditionRecords = value; }
        }

        public ArrayList SpecificConditionList
        {
            get { return m_SpecificConditionList; }
            set { m_SpecificConditionList = value; }
        }

        public byte[] Signature
        {
            get { return m_sSignature; }
            set { m_sSignature = value; }
        }

        public byte[] NCMDataRussian
        {
            get { return m_sNCMDataRussian; }
            set { m_sNCMDataRussian = value; }
        }

        public byte[] SignatureRussian
        {
            get { return m_sSignatureRussian; }
            set { m_sSignatureRussian = value; }
        }
    }
}
