namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ShipModeTypes
    {
        /// <summary>
        /// New is explicitly 0, so an unset mode reads as New.
        /// </summary>
        New = 0,

        Existing
    }
}
