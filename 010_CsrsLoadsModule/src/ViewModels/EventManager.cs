using System;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Passes a message about a view (its name and arguments) on to whoever listens: the shear
    /// force screen tells that it was left.
    /// </summary>
    public static class EventManager
    {
        public static event Action<string, object> MessageNotified;

        public static void NotifyMessage(string viewName, object args)
        {
            MessageNotified?.Invoke(viewName, args);
        }
    }
}
