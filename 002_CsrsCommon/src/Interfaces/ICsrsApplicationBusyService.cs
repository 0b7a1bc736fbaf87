namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Toggles the application busy state with a message shown to the user.
    /// </summary>
    public interface ICsrsApplicationBusyService
    {
        /// <summary>
        /// Sets the busy state of the application.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="isBusy">if set to <c>true</c> the application is busy.</param>
        void SetApplicationState(string message, bool isBusy);
    }
}
