/*
 * Holds one specific condition entry: an entry time kept as a long and its condition type, which
 * start at 0 and at RFU, the zero member of eSpecificCondition, until a caller sets them.
 */
namespace ZentaRio
{
    // ============================================================
    // Specific Condition
    // ============================================================
    public class CSpecificCondition
    {
        private long m_lEntryTime;
        private CSpecificConditionType.eSpecificCondition m_SpecificConditionType;

        public CSpecificCondition()
        {
            m_lEntryTime = 0;
            m_SpecificConditionType = CSpecificConditionType.eSpecificCondition.RFU;
        }

        public long EntryTime
        {
            get { return m_lEntryTime; }
            set { m_lEntryTime = value; }
        }

        public CSpecificConditionType.eSpecificCondition SpecificConditionType
        {
            get { return m_SpecificConditionType; }
            set { m_SpecificConditionType = value; }
        }
    }
}
