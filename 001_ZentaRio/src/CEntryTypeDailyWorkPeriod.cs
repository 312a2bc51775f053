namespace ZentaRio
{
    // ============================================================
    // Entry type for daily work period (1 byte bitset)
    // ============================================================
    public class CEntryTypeDailyWorkPeriod
    {
        /// <summary>
        /// The comments name bit positions, but the members take the implicit values 0 to 5. They
        /// are bit indexes, not masks, so test a flag as (value &gt;&gt; (int)member) &amp; 1.
        /// </summary>
        public enum eEntryTypeDailyWorkPeriod
        {
            BeginRelatedTimeCardInsertionOrTimeOfEntry,   // b0
            EndRelatedTimeCardWithdrawalOrTimeOfEntry,    // b1
            BeginRelatedTimeManuallyEnteredStartTime,     // b2
            EndRelatedTimeManuallyEnteredEndOfWorkPeriod, // b3
            BeginRelatedTimeAssumedByVU,                  // b4
            EndRelatedTimeAssumedByVU                     // b5
        }
    }
}
