/*
 * Holds one control activity entry: the control type byte, the control time, the control card
 * number and the begin and end of the downloaded period.
 */
using System;

namespace ZentaRio
{
    // ============================================================
    // VU Control Activity Record
    // Structure per data "VuControlActivityRecordArray"
    // ============================================================
    public class CVUControlActivityRecord
    {
        /// <summary>
        /// Raw control type byte, stored as given and starting at 0; this class does not interpret
        /// its bits.
        /// </summary>
        private byte m_yControlType;
        private DateTime m_dtControlTime;
        private CFullCardNumber m_ControlCardNumber;
        private DateTime m_dtDownloadPeriodBeginTime;
        private DateTime m_dtDownloadPeriodEndTime;

        public CVUControlActivityRecord()
        {
            m_yControlType = 0;
            m_dtControlTime = new DateTime(1970, 1, 1);
            // A fresh CFullCardNumber starts as a driver card with no issuing state and an empty
            // number, so a new record reports a driver card until a parser sets the type.
            m_ControlCardNumber = new CFullCardNumber();
            m_dtDownloadPeriodBeginTime = new DateTime(1970, 1, 1);
            m_dtDownloadPeriodEndTime = new DateTime(1970, 1, 1);
        }

        public byte ControlType
        {
            get { return m_yControlType; }
            set { m_yControlType = value; }
        }

        public DateTime ControlTime
        {
            get { return m_dtControlTime; }
            set { m_dtControlTime = value; }
        }

        public CFullCardNumber ControlCardNumber
        {
            get { return m_ControlCardNumber; }
            set { m_ControlCardNumber = value; }
        }

        public DateTime DownloadPeriodBeginTime
        {
            get { return m_dtDownloadPeriodBeginTime; }
            set { m_dtDownloadPeriodBeginTime = value; }
        }

        public DateTime DownloadPeriodEndTime
        {
            get { return m_dtDownloadPeriodEndTime; }
            set { m_dtDownloadPeriodEndTime = value; }
        }
    }
}
