/*
 * Names every value a record-purpose byte can take, so a byte read from data and cast to
 * eEventFaultRecordPurpose always lands on a named member and prints as a name rather than a
 * number.
 */
namespace ZentaRio
{
    // ============================================================
    // Event Fault Record Purpose indication (one-byte unsigned integer)
    // ============================================================
    public class CEventFaultRecordPurpose
    {
        /// <summary>
        /// The underlying type is the default int, so values above 255 have no name; the names run
        /// from 0 to 255 with no gaps, each entry after the first of a group taking the previous
        /// value plus one.
        /// </summary>
        public enum eEventFaultRecordPurpose
        {
            /// <summary>
            /// Only values 0 to 7 carry a descriptive name; the two groups below fill the rest of
            /// the byte range.
            /// </summary>
            OneOfThe10MostRecentEventsFaults = 0,
            LongestEventForOneOfTheLast10Days = 1,
            OneOfThe5LongestEventsOverTheLast365Days = 2,
            LastEventForOneOfTheLast10Days = 3,
            MostSeriousEventForOneOfTheLast10Days = 4,
            OneOfThe5MostSeriousEventsOverTheLast365Days = 5,
            FirstEventOrFaultHavingOccurredAfterLastCalibration = 6,
            ActiveOngoingEventFault = 7,
            /// <summary>
            /// RFU8 is fixed at 8 and each following name adds one, so RFU127 equals 127; for
            /// example a byte of 42 casts to RFU42.
            /// </summary>
            RFU8 = 8, RFU9, RFU10, RFU11, RFU12, RFU13, RFU14, RFU15, RFU16, RFU17, RFU18, RFU19, RFU20, RFU21, RFU22, RFU23,
            RFU24, RFU25, RFU26, RFU27, RFU28, RFU29, RFU30, RFU31, RFU32, RFU33, RFU34, RFU35, RFU36, RFU37, RFU38, RFU39,
            RFU40, RFU41, RFU42, RFU43, RFU44, RFU45, RFU46, RFU47, RFU48, RFU49, RFU50, RFU51, RFU52, RFU53, RFU54, RFU55,
            RFU56, RFU57, RFU58, RFU59, RFU60, RFU61, RFU62, RFU63, RFU64, RFU65, RFU66, RFU67, RFU68, RFU69, RFU70, RFU71,
            RFU72, RFU73, RFU74, RFU75, RFU76, RFU77, RFU78, RFU79, RFU80, RFU81, RFU82, RFU83, RFU84, RFU85, RFU86, RFU87,
            RFU88, RFU89, RFU90, RFU91, RFU92, RFU93, RFU94, RFU95, RFU96, RFU97, RFU98, RFU99, RFU100, RFU101, RFU102, RFU103,
            RFU104, RFU105, RFU106, RFU107, RFU108, RFU109, RFU110, RFU111, RFU112, RFU113, RFU114, RFU115, RFU116, RFU117, RFU118, RFU119,
            RFU120, RFU121, RFU122, RFU123, RFU124, RFU125, RFU126, RFU127,
            /// <summary>
            /// MAN128 restarts the numbering at 128, right after RFU127, so MAN255 equals 255, the
            /// largest one-byte value.
            /// </summary>
            MAN128 = 128, MAN129, MAN130, MAN131, MAN132, MAN133, MAN134, MAN135, MAN136, MAN137, MAN138, MAN139, MAN140, MAN141, MAN142, MAN143,
            MAN144, MAN145, MAN146, MAN147, MAN148, MAN149, MAN150, MAN151, MAN152, MAN153, MAN154, MAN155, MAN156, MAN157, MAN158, MAN159,
            MAN160, MAN161, MAN162, MAN163, MAN164, MAN165, MAN166, MAN167, MAN168, MAN169, MAN170, MAN171, MAN172, MAN173, MAN174, MAN175,
            MAN176, MAN177, MAN178, MAN179, MAN180, MAN181, MAN182, MAN183, MAN184, MAN185, MAN186, MAN187, MAN188, MAN189, MAN190, MAN191,
            MAN192, MAN193, MAN194, MAN195, MAN196, MAN197, MAN198, MAN199, MAN200, MAN201, MAN202, MAN203, MAN204, MAN205, MAN206, MAN207,
            MAN208, MAN209, MAN210, MAN211, MAN212, MAN213, MAN214, MAN215, MAN216, MAN217, MAN218, MAN219, MAN220, MAN221, MAN222, MAN223,
            MAN224, MAN225, MAN226, MAN227, MAN228, MAN229, MAN230, MAN231, MAN232, MAN233, MAN234, MAN235, MAN236, MAN237, MAN238, MAN239,
            MAN240, MAN241, MAN242, MAN243, MAN244, MAN245, MAN246, MAN247, MAN248, MAN249, MAN250, MAN251, MAN252, MAN253, MAN254, MAN255
        }
    }
}
