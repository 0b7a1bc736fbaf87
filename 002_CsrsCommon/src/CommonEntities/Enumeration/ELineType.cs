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
        Tbal
    }
}
