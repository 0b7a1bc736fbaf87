using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// These are ulong bit flags, one bit per factor, from Cwv = 1 to Czp = 4096. For example, Cwv
    /// | Cwh = 5.
    /// </summary>
    [Flags]
    public enum EnumLCF : ulong
    {
        None = 0,

        Cwv = 1,

        Cqw = 2,

        Cwh = 4,

        Cwt = 8,

        Cxs = 16,

        Cxp = 32,                

        Cxg = 64,

        Cys = 128,

        Cyr = 256,

        Cyg = 512,

        Czh = 1024,

        Czr = 2048,

        Czp = 4096,
        // Members the rule engine uses.
        ACCXG,
        ACCYG,
        ACCYR,
        ACCYS,
        CXG = Cxg,
        CYG = Cyg,
        CYR = Cyr,
        CYS = Cys,
        HullGirder_ALPHA_VBMDynamicLCFNotRelevant,
        HullGirder_VBM_CombinedVBMDynamicLCFNotRelevant,
        Hw,
        LCF2,
        Mwt,
        Vw
    }
}
