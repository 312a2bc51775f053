/*
 * Names the specific condition codes 0 to 4; casting any other byte yields an unnamed enum value
 * instead of failing.
 */
namespace ZentaRio
{
    // ============================================================
    // Specific Condition type (1 byte)
    // ============================================================
    public class CSpecificConditionType
    {
        public enum eSpecificCondition
        {
            RFU = 0,
            OutOfScopeBegin = 1,
            OutOfScopeEnd = 2,
            FerryTrainCrossing = 3,
            FerryTrainCrossingEnd = 4
        }
    }
}
