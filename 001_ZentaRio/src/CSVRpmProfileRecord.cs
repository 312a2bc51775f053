/*
 * Record of one card session for RPM data: a full card number, insertion and withdrawal times, and
 * a list of RPM period zones. The constructor creates a new card-number object, sets both times to
 * 1970-01-01 and makes an empty list, so no member is null after construction.
 */
using System;
using System.Collections;

namespace ZentaRio
{
    public class CSVRpmProfileRecord
    {
        public CSVRpmProfileRecord()
        {
            m_objFullCardNumber = new CFullCardNumber();
            m_CardInsertionTime = new DateTime(1970, 1, 1);
            m_CardWithDrawalTime = new DateTime(1970, 1, 1);
            // Capacity 16 preallocates room only; Count stays 0 until zones are added.
            m_RpmPeriodZoneList = new ArrayList(16);
        }

        private CFullCardNumber m_objFullCardNumber;
        public CFullCardNumber objFullCardNumber
        {
            get { return m_objFullCardNumber; }
            set { m_objFullCardNumber = value; }
        }

        private DateTime m_CardInsertionTime;
        public DateTime CardInsertionTime
        {
            get { return m_CardInsertionTime; }
            set { m_CardInsertionTime = value; }
        }

        private DateTime m_CardWithDrawalTime;
        public DateTime CardWithDrawalTime
        {
            get { return m_CardWithDrawalTime; }
            set { m_CardWithDrawalTime = value; }
        }

        private ArrayList m_RpmPeriodZoneList;
        public ArrayList RpmPeriodZoneList
        {
            get { return m_RpmPeriodZoneList; }
            set { m_RpmPeriodZoneList = value; }
        }
    }
}
