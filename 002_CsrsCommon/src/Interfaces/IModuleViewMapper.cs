namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Interface for mappers
    /// </summary>
    public interface IModuleViewMapper
    {
        /// <summary>
        /// Pairs a module name with a view name.
        /// </summary>
        string ModuleName { get; set; }
        string ViewName { get; set; }

    }
}
