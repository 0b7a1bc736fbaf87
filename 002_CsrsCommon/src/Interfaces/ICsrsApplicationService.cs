namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Application-level service.
    /// </summary>
    public interface ICsrsApplicationService
    {
        /// <summary>
        /// Shuts the down application.
        /// </summary>
        /// <param name="message">The message.</param>
        void ShutDownApplication(string message);
    }
}
