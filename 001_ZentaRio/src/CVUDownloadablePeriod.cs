/*
 * Holds a minimum and a maximum downloadable time as raw 64-bit numbers, both starting at 0; the
 * class does not convert them to dates or require the minimum to be at most the maximum.
 */
using System;

namespace ZentaRio
{
    public class CVUDownloadablePeriod
    {
        public CVUDownloadablePeriod()
        {
            m_MinDownloadableTime = 0;
            m_MaxDownloadableTime = 0;
        }

        private Int64 m_MinDownloadableTime;
        public Int64 MinDownloadableTime
        {
            get { return m_MinDownloadableTime; }
            set { m_MinDownloadableTime = value; }
        }

        private Int64 m_MaxDownloadableTime;
        public Int64 MaxDownloadableTime
        {
            get { return m_MaxDownloadableTime; }
            set { m_MaxDownloadableTime = value; }
        }
    }
}
