/*
 * Enumerates nation codes, with 0 meaning no information available.
 */
namespace ZentaRio
{
    public class CNation
    {
        public enum eNationNumeric
        {
            NoInformationAvailable = 0,
            /// <summary>
            /// Unnumbered members count up by one from 1 in declared order, so inserting or
            /// reordering members shifts every later value.
            /// </summary>
            A, AL, AND, ARM, AZ, B, BG, BIH, BY, CH, CY, CZ, D, DE, E, EST, F, FIN, FL, FR, UK,
            GE, GR, H, HR, I, IRL, IS, KZ, L, LT, LV, M, MC, MD, MK, N, NL, P, PL, RO, RSM, RUS, S,
            SK, SLO, TM, TR, UA, V, YU, RFU,
            EC = 253,
            EUR = 254,
            WLD = 255,
        }
    };
}
