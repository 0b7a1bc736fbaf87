namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ELineType
    {
        /// <summary>
        /// None is 0, so an unset field reads as None.
        /// </summary>
        None,
        ThreeMeterBelow,
        OneThird,
        Tsc,
        Tbal,
        // Members the ModelManager pieces use.
        Undefined, Inner, Outer1st, Outer, Inner1st
    }
}
