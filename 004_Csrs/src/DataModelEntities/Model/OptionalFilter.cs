namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Optional part of a pattern filter: the bulk carrier options and the oil tanker options.
    /// </summary>
    public class OptionalFilter
    {
        public BCOptionalFilter bcOptionalRuleFilter;
        public OTOptionalFilter otOptionalRuleFilter;
    }
}
