using Microsoft.Practices.Prism.Events;

namespace Csrs.Common.EventAggregator
{
    /// <summary>
    /// Sets the header text of the left navigation bar (an empty text clears it).
    /// </summary>
    public class LeftNavigationEvent : CompositePresentationEvent<string>
    {
    }
}
