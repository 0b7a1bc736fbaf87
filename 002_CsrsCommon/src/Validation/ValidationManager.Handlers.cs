/*
 * Lets callers subscribe to and unsubscribe from the static ErrorListChangedEvent. The event holds
 * each handler until it is removed.
 */
namespace Csrs.Common.Validation
{
    public partial class ValidationManager
    {
        /// <summary>
        /// Subscribes handler to ErrorListChangedEvent.
        /// </summary>
        public static void AddErrorListChangeHandler(ErrorListChangeHandler handler)
        {
            ErrorListChangedEvent += handler;
        }

        public static void RemoveErrorListChangeHandler(ErrorListChangeHandler handler)
        {
            ErrorListChangedEvent -= handler;
        }
    }
}
