/*
 * Enumerates region codes: 0 means no information, and the rest count up from 1 in declared order.
 */
namespace ZentaRio
{
    public class CRegion
    {
        public enum eRegionNumeric
        {
            NoInformationAvailable = 0,
            AN, AR, AST, C, CAT, CL, CM, CV, EXT, G, IB, IC, LR, M, MU, NA, PV
        }
    };
}
