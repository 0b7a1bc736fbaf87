namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// ICsrsCommand Enables single methods to take overall control of 
    /// client information and business logic.
    /// </summary>
    public interface ICsrsCommand
    {
        /// <summary>
        /// Determines whether this instance can execute.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </returns>
        bool CanExecute();

        /// <summary>
        /// Executes this instance.
        /// </summary>
        void Execute();

        /// <summary>
        /// Undoes the last executed operation.
        /// </summary>
        void Undo();

        /// <summary>
        /// Redoes the last executed undo operation.
        /// </summary>
        void Redo();
    }
}
