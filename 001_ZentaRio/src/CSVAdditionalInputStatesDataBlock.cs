using System;
using System.Collections;

namespace ZentaRio
{
    /// <summary>
    /// Holds details on what was the additional input
    /// state at any given time, in the order. Values
    /// mentioned in enum e_AdditionalInputState
    /// </summary>
    public class CSVAdditionalInputStatesDataBlock
    {
        /// <summary>
        /// The count and the list are kept apart; nothing here keeps NoOfAdditionalInputRecords
        /// equal to the list's Count.
        /// </summary>
        public CSVAdditionalInputStatesDataBlock()
        {
            m_iNoOfAdditionalInputRecords = 0;
            m_AdditionalInputRecordList = new ArrayList();
        }

        private int m_iNoOfAdditionalInputRecords;
        public int NoOfAdditionalInputRecords
        {
            get { return m_iNoOfAdditionalInputRecords; }
            set { m_iNoOfAdditionalInputRecords = value; }
        }

        private ArrayList m_AdditionalInputRecordList;
        public ArrayList AdditionalInputRecordList
        {
            get { return m_AdditionalInputRecordList; }
            set { m_AdditionalInputRecordList = value; }
        }
    }

    /// <summary>
    /// The structure for each input state record
    /// </summary>
    public class CSVAdditionalInputRecord
    {
        /// <summary>
        /// Record time defaults to 1970-01-01, the base that decoded seconds are added to.
        /// </summary>
        public CSVAdditionalInputRecord()
        {
            m_InputStateRecordTime = new DateTime(1970, 1, 1);
        }

        /// <summary>
        /// Holds a raw state value; it is not checked against any enum here.
        /// </summary>
        private int m_iInputState;
        public int InputState
        {
            get { return m_iInputState; }
            set { m_iInputState = value; }
        }

        private DateTime m_InputStateRecordTime;
        public DateTime InputStateRecordTime
        {
            get { return m_InputStateRecordTime; }
            set { m_InputStateRecordTime = value; }
        }
    }
}
