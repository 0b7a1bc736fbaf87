// Stand-in for Prism 4 Microsoft.Practices.Prism.Interactivity.InteractionRequest: view-model to view requests.
using System;

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    /// <summary>A message shown to the user.</summary>
    public class Notification
    {
        public string Title { get; set; }

        public object Content { get; set; }
    }

    /// <summary>A question the user confirms or declines.</summary>
    public class Confirmation : Notification
    {
        public bool Confirmed { get; set; }
    }

    /// <summary>Payload of the Raised event: the notification and the callback to run when the view is done.</summary>
    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(Notification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public Notification Context { get; private set; }

        public Action Callback { get; private set; }
    }

    public interface IInteractionRequest
    {
        event EventHandler<InteractionRequestedEventArgs> Raised;
    }

    /// <summary>Raised by a view model; a trigger in the view shows the notification and calls back.</summary>
    public class InteractionRequest<T> : IInteractionRequest where T : Notification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        public void Raise(T context)
        {
            Raise(context, c => { });
        }

        public void Raise(T context, Action<T> callback)
        {
            var handler = Raised;
            if (handler != null)
                handler(this, new InteractionRequestedEventArgs(context, () => callback(context)));
        }
    }
}

// The callers import these namespaces without naming a type from them; each keeps one internal
// marker type so the namespace exists in the assembly.
namespace Microsoft.Practices.Prism
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.Prism.Interactivity
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.Prism.ViewModel
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.Prism.Mvvm
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.Prism.PubSubEvents
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.Prism.Utilities
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.Prism.Unity
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.Prism.Regions.Behaviors
{
    internal static class NamespaceMarker { }
}
