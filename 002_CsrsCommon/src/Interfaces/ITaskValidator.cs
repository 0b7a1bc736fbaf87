namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Interface for Task validation
    /// </summary>
    public interface ITaskValidator
    {
        /// <summary>
        /// Returns whether the task passes validation.
        /// </summary>
        bool IsValid();        
        
    }
}
