/*
 * Record of one time adjustment: old and new time values plus the workshop's name, address and
 * card number. The constructor sets both times to 1970-01-01 and creates each reference member, so
 * a new record has no null fields.
 */
using System;

namespace ZentaRio
{
    public class CVUTimeAdjustmentRecord
    {
        private DateTime m_OldTimeValue;
        public DateTime OldTimeValue
        {
            get { return m_OldTimeValue; }
            set { m_OldTimeValue = value; }
        }

        private DateTime m_NewTimeValue;
        public DateTime NewTimeValue
        {
            get { return m_NewTimeValue; }
            set { m_NewTimeValue = value; }
        }

        private CName m_WorkshopName;
        public CName WorkshopName
        {
            get { return m_WorkshopName; }
            set { m_WorkshopName = value; }
        }

        /// <summary>
        /// The address is a CAddress, a code-page byte and a string, while the name is a CName; a
        /// new CAddress starts with code page 0 and an empty string.
        /// </summary>
        private CAddress m_WorkshopAddress;
        public CAddress WorkshopAddress
        {
            get { return m_WorkshopAddress; }
            set { m_WorkshopAddress = value; }
        }

        private CFullCardNumber m_WorkshopCardNumber;
        public CFullCardNumber WorkshopCardNumber
        {
            get { return m_WorkshopCardNumber; }
            set { m_WorkshopCardNumber = value; }
        }

        public CVUTimeAdjustmentRecord()
        {
            m_OldTimeValue = new DateTime(1970, 1, 1);
            m_NewTimeValue = new DateTime(1970, 1, 1);
            m_WorkshopName = new CName();
            m_WorkshopAddress = new CAddress();
            m_WorkshopCardNumber = new CFullCardNumber();
        }
    }
}
