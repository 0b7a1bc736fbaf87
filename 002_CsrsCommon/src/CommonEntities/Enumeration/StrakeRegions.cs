namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum StrakeRegions
    {
        /// <summary>
        /// Within3MLine is 0, so an unset region does not read as None (4).
        /// </summary>
        Within3MLine,

        UpperPart,

        UpperPartAnd3MLine,

        ScantlingBallastDraught,

        None,
        // The region of a strake that is no corrosion sub-strake.
        Master,
        // Members the rule formulas use.
        WingTank,
        CenterTank,
        Ballast,
        AfterPeak,
        ForePeak,
        // Members the modeler reads.
        Above3M = 11,
        AboveVoid = 12,
        All = 13,
        Bal = 14,
        Below1M = 15,
        BelowVoid = 16,
        Between1MAnd3M = 17,
        CorrosionRegion = 18,
        LongitudinalBhd = 19,
        Lower = 20,
        Middle = 21,
        NotAssigned = 22,
        NotIdentified = 23,
        Tsc = 24,
        TscBal = 25,
        Upper = 26,
        Within1_3DepthRegion = 27,
        Within3MRegion = 28,
        Within3pt5MRegion = 29,
        // Members the ModelManager pieces use.
        OUTER, INNER_END, OUTER_END, INNER, BOTHRILLS
    }
}
