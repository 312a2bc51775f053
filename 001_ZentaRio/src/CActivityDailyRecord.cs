/*
 * Plain data holder for one day of activity: a chart id, the lengths of the current and preceding
 * record, a long date value, a presence counter, a day distance and an untyped list of mode
 * entries. The constructor sets every number to zero and creates an empty list, so ModeList is not
 * null on a new instance.
 */
using System.Collections;

namespace ZentaRio
{
    /// <summary>
    /// Holds each day's activity record
    /// </summary>
    public class CActivityDailyRecord
    {
        public CActivityDailyRecord()
        {
            m_ActivityModeList = new ArrayList();
            m_iChartID = 0;
            m_iActivityPreviousRecordLength = 0;
            m_iActivityRecordLength = 0;
            m_lActivityRecordDate = 0;
            m_iActivityDailyPresenceCounter = 0;
            m_iActivityDayDistance = 0;
        }

        int m_iChartID;
        public int ChartID
        {
            get { return m_iChartID; }
            set { m_iChartID = value; }
        }

        int m_iActivityPreviousRecordLength;
        public int ActivityPreviousRecordLength
        {
            get { return m_iActivityPreviousRecordLength; }
            set { m_iActivityPreviousRecordLength = value; }
        }

        int m_iActivityRecordLength;
        public int ActivityRecordLength
        {
            get { return m_iActivityRecordLength; }
            set { m_iActivityRecordLength = value; }
        }

        long m_lActivityRecordDate;
        public long ActivityRecordDate
        {
            get { return m_lActivityRecordDate; }
            set { m_lActivityRecordDate = value; }
        }

        int m_iActivityDailyPresenceCounter;
        public int ActivityDailyPresenceCounter
        {
            get { return m_iActivityDailyPresenceCounter; }
            set { m_iActivityDailyPresenceCounter = value; }
        }

        int m_iActivityDayDistance;
        public int ActivityDayDistance
        {
            get { return m_iActivityDayDistance; }
            set { m_iActivityDayDistance = value; }
        }

        /// <summary>
        /// ModeList is an ArrayList, so the element type is not checked and readers must cast each
        /// item; the setter stores the given reference as it is, and can set it to null.
        /// </summary>
        private ArrayList m_ActivityModeList;
        public ArrayList ModeList
        {
            get { return m_ActivityModeList; }
            set { m_ActivityModeList = value; }
        }
    }
}
