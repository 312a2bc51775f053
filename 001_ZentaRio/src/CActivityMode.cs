/*
 * Value object for one activity-mode entry: which slot, single or double crew, card inserted or
 * not, the activity itself, a change time, a duration, a date, and distance and fuel figures.
 * Nested enums fix the numeric code behind each status field. The constructor sets slot Driver,
 * status Single, card Not_Inserted, activity IDS_REST, date 1970-01-01 and zero for each number.
 */
using System;

namespace ZentaRio
{
    /// <summary>
    /// This class holds each driver's mode record, 
    /// the TimeOfChange (in seconds), the date of
    /// the conversion and what was the mode change from and to.
    /// </summary>
    public class CActivityMode
    {
        public CActivityMode()
        {
            m_iChartID = 0;
            m_iActivityDailyRecordID = 0;
            m_Slot = eSlot.Driver;
            m_DrivingStatus = eDrivingStatus.Single;
            m_DriverCardStatus = eDriverCardStatus.Not_Inserted;
            m_ActivityMode = eActivityMode.IDS_REST;
            m_lTimeOfChange = 0;
            m_dtMode = new DateTime(1970, 1, 1);
            m_iDuration = 0;
            m_fDistance = 0;
            m_fFuel = 0;
        }

        /// <summary>
        /// Casting a raw number to this enum gives Driver for 0 and Codriver for 1; any other value
        /// still casts without error but matches no named member.
        /// </summary>
        public enum eSlot
        {
            Driver = 0,
            Codriver = 1
        }

        public enum eDrivingStatus
        {
            Single = 0,
            Double = 1
        }

        /// <summary>
        /// Inserted is 0, so default(eDriverCardStatus) is Inserted, while the constructor starts
        /// instances at Not_Inserted (1).
        /// </summary>
        public enum eDriverCardStatus
        {
            Inserted = 0,
            Not_Inserted = 1
        }

        /// <summary>
        /// Codes run from 0 to 3, with IDS_REST as 0, which is both the enum default and the
        /// constructor's starting value.
        /// </summary>
        public enum eActivityMode
        {
            IDS_REST = 0,
            IDS_PASSIVE = 1,
            IDS_ACTIVE = 2,
            IDS_DRIVING = 3
        }

        int m_iChartID;
        public int ChartID
        {
            get { return m_iChartID; }
            set { m_iChartID = value; }
        }

        int m_iActivityDailyRecordID;
        public int ActivityDailyRecordID
        {
            get { return m_iActivityDailyRecordID; }
            set { m_iActivityDailyRecordID = value; }
        }

        CActivityMode.eSlot m_Slot;
        public CActivityMode.eSlot Slot
        {
            get { return m_Slot; }
            set { m_Slot = value; }
        }

        CActivityMode.eDrivingStatus m_DrivingStatus;
        public CActivityMode.eDrivingStatus DrivingStatus
        {
            get { return m_DrivingStatus; }
            set { m_DrivingStatus = value; }
        }

        CActivityMode.eDriverCardStatus m_DriverCardStatus;
        public CActivityMode.eDriverCardStatus DriverCardStatus
        {
            get { return m_DriverCardStatus; }
            set { m_DriverCardStatus = value; }
        }

        CActivityMode.eActivityMode m_ActivityMode;
        public CActivityMode.eActivityMode ActivityMode
        {
            get { return m_ActivityMode; }
            set { m_ActivityMode = value; }
        }

        /// <summary>
        /// TimeOfChange is a raw 64-bit number and dtMode a separate DateTime; neither setter
        /// updates the other, so they can disagree.
        /// </summary>
        Int64 m_lTimeOfChange;
        public Int64 TimeOfChange
        {
            get { return m_lTimeOfChange; }
            set { m_lTimeOfChange = value; }
        }

        int m_iDuration;
        public int Duration
        {
            get { return m_iDuration; }
            set { m_iDuration = value; }
        }

        private DateTime m_dtMode;
        public DateTime dtMode
        {
            get { return m_dtMode; }
            set { m_dtMode = value; }
        }

        /// <summary>
        /// Distance and Fuel are single-precision floats, so above 16,777,216 not every whole
        /// number can be held exactly.
        /// </summary>
        float m_fDistance;
        public float Distance
        {
            get { return m_fDistance; }
            set { m_fDistance = value; }
        }

        float m_fFuel;
        public float Fuel
        {
            get { return m_fFuel; }
            set { m_fFuel = value; }
        }
    }
}
