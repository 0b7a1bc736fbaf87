/*
 * One bit each from Cwv (1) to Czp (4096); CXG to CYS alias those bits, and the other codes are
 * sequential numbers.
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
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
        ACCXG = 4097,
        /// <summary>
        /// ACCXG (4097) equals Czp | Cwv and ACCYG (4098) equals Czp | Cqw, so Czp | Cwv prints as
        /// ACCXG and each such code reports HasFlag(Czp) as true.
        /// </summary>
        ACCYG = 4098,
        ACCYR = 4099,
        ACCYS = 4100,
        CXG = Cxg,
        CYG = Cyg,
        CYR = Cyr,
        CYS = Cys,
        HullGirder_ALPHA_VBMDynamicLCFNotRelevant = 4101,
        HullGirder_VBM_CombinedVBMDynamicLCFNotRelevant = 4102,
        Hw = 4103,
        LCF2 = 4104,
        Mwt = 4105,
        Vw = 4106
    }
}
