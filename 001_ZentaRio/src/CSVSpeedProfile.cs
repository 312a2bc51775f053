/*
 * Holds a count of speed profile records and an untyped ArrayList of records; the count and the
 * list are separate fields and nothing here updates one when the other changes, so whoever fills
 * the list must set the count too.
 */
using System.Collections;

namespace ZentaRio
{
    // ============================================================
    // SV Speed Profile
    // ============================================================
    public class CSVSpeedProfile
    {
        private int m_iNoOfSpeedProfileRecords;
        private ArrayList m_SpeedProfileRecordList;

        public CSVSpeedProfile()
        {
            m_iNoOfSpeedProfileRecords = 0;
            m_SpeedProfileRecordList = new ArrayList();
        }

        public int NoOfSpeedProfileRecords
        {
            get { return m_iNoOfSpeedProfileRecords; }
            set { m_iNoOfSpeedProfileRecords = value; }
        }

        public ArrayList SpeedProfileRecordList
        {
            get { return m_SpeedProfileRecordList; }
            set { m_SpeedProfileRecordList = value; }
        }
    }
}
