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
        // Members the rule formulas use.
        WingTank,
        CenterTank,
        Ballast,
        AfterPeak,
        ForePeak,
        // Members the ModelManager pieces use.
        OUTER, INNER_END, OUTER_END, INNER, BOTHRILLS
    }
}
