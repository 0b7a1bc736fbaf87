namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ResourceType
    {
        /// <summary>
        /// RuleDefined is 0 and is the default resource source.
        /// </summary>
        RuleDefined,

        UserDefined,

        Import,
        // Members the data-model entities use.
        LibraryResource
    }
}
