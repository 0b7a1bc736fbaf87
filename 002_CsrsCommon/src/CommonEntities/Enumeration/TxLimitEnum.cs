namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Member values are set by hand, with NONE last at 7; add new members after it only by giving
    /// them explicit numbers.
    /// </summary>
    public enum TxLimitEnum
    {
        STF = 0,
        STR = 1,
        OPN = 2,
        BND = 3,
        WRE = 4,
        TSTF = 5,
        TBK = 6,
        NONE = 7
    }
}
