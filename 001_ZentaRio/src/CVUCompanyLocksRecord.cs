/*
 * Holds one company lock period, a lock-in and a lock-out DateTime that start at the same fixed
 * value, and the company name, address and card number objects built in the constructor.
 */
using System;

namespace ZentaRio
{
    // ============================================================
    // VU Company Locks Record
    // Structure per data “VuCompanyLocksRecordArray”
    // ============================================================
    public class CVUCompanyLocksRecord
    {
        private DateTime m_LockInTime;
        /// <summary>
        /// No rule here keeps lock-out at or after lock-in.
        /// </summary>
        private DateTime m_LockOutTime;
        private CName m_CompanyName;
        private CAddress m_CompanyAddress;
        private CFullCardNumber m_CompanyCardNumber;

        public CVUCompanyLocksRecord()
        {
            m_LockInTime = new DateTime(1970, 1, 1);
            m_LockOutTime = new DateTime(1970, 1, 1);
            m_CompanyName = new CName();
            m_CompanyAddress = new CAddress();
            m_CompanyCardNumber = new CFullCardNumber();
        }

        public DateTime LockInTime
        {
            get { return m_LockInTime; }
            set { m_LockInTime = value; }
        }

        public DateTime LockOutTime
        {
            get { return m_LockOutTime; }
            set { m_LockOutTime = value; }
        }
    }
}
