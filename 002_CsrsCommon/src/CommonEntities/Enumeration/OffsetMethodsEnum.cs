namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum OffsetMethodsEnum
    {
        /// <summary>
        /// BaseLine is 0 and is the default.
        /// </summary>
        [Localize("BaseLine")]
        BaseLine,
        [Localize("CenterLine")]
        CenterLine
    }
}
