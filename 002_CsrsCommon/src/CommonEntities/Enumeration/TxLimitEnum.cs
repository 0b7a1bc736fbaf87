/*
 * Codes 0 to 7 end with NONE at 7, and further members continue without gaps from 8 to 13.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum TxLimitEnum
    {
        STF = 0,
        STR = 1,
        OPN = 2,
        BND = 3,
        WRE = 4,
        TSTF = 5,
        TBK = 6,
        NONE = 7,
        // Members the modeler reads.
        Vertical = 8,
        Frame = 9,
        Deck = 10,
        BottomShell = 11,
        XBulkHead = 12,
        TrippingBracket = 13
    }
}
