namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumInputType
    {
        /// <summary>
        /// UserInput is 0, so an unset value reads as user input.
        /// </summary>
        UserInput,
        Calculated,
        CalculatedNonOverridable,
        Overriden,
        Error
    }
}
