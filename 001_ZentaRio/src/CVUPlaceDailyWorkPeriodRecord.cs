/*
 * Pairs a full card number with a place record; the constructor creates both, so neither property
 * is null on a new record, and the setters replace the whole nested object.
 */
namespace ZentaRio
{
    // ============================================================
    // VU Place Daily Work Period Record
    // ============================================================
    public class CVUPlaceDailyWorkPeriodRecord
    {
        private CFullCardNumber m_FullCardNumber;
        private CDCPlace m_PlaceRecord;

        public CVUPlaceDailyWorkPeriodRecord()
        {
            m_FullCardNumber = new CFullCardNumber();
            m_PlaceRecord = new CDCPlace();
        }

        public CFullCardNumber FullCardNumber
        {
            get { return m_FullCardNumber; }
            set { m_FullCardNumber = value; }
        }

        public CDCPlace PlaceRecord
        {
            get { return m_PlaceRecord; }
            set { m_PlaceRecord = value; }
        }
    }
}
