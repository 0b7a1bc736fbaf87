/*
 * Declares Prism event types for the event aggregator. Each class binds one payload type, so
 * publishers and subscribers can exchange these messages without holding references to each other.
 * Every class body is empty, and the class itself is what identifies the event channel.
 */
namespace Csrs.Common.EventAggregator
{
    using System.Windows.Forms;
    using Microsoft.Practices.Prism.Events;
    public class CsrsMouseClickEvent : CompositePresentationEvent<CsrsMouseEventArgs>
    {
    }
    public class CADEvents : CompositePresentationEvent<CADEventArgs>
    {
    }
    /// <summary>
    /// Carries the same payload as CsrsMouseClickEvent, but it is a separate channel. Prism keys
    /// events by class, so click subscribers never see move messages.
    /// </summary>
    public class CsrsMouseMoveEvent : CompositePresentationEvent<CsrsMouseEventArgs>
    {
    }

    /// <summary>
    /// The payload is the Windows Forms KeyEventArgs, passed through unchanged.
    /// </summary>
    public class CsrsKeyboardEvent : CompositePresentationEvent<KeyEventArgs>
    {
    }

    public class ViewModelChangeEvent : CompositePresentationEvent<CsrsViewModelChangeArgs>
    {
    }

    public class LoadSectionEvent : CompositePresentationEvent<LoadSectionEventArgs>
    {
    }

    public class LoadSectionNavEvent : CompositePresentationEvent<LoadSectionNavEventArgs>
    {
    }

    public class AddGeometryEvent : CompositePresentationEvent<CreateGeometryEventArgs>
    {
    }

    public class ZoomEvent : CompositePresentationEvent<ZoomEventArgs>
    {
    }

    /// <summary>
    /// Shares ZoomEventArgs with ZoomEvent, but subscribers to one class do not receive messages
    /// published on the other.
    /// </summary>
    public class ZoomSliderEvent : CompositePresentationEvent<ZoomEventArgs>
    {
    }

    public class CsrsAssessmentEvent : CompositePresentationEvent<CsrsAssessmentEventArgs>
    {
    }
    public class CsrsHullGirderAssessmentEvent : CompositePresentationEvent<CsrsHullGirderAssessmentEventArgs>
    {
    }
    public class CsrsLocalScantAssessmentEvent : CompositePresentationEvent<CsrsLocalScantlingAssessmentEventArgs>
    {  
    }

    public class CsrsUltimateAssessmentEvent : CompositePresentationEvent<CsrsUltimateAssessmentEventArgs>
    {
    }

    public class CsrsResidualAssessmentEvent : CompositePresentationEvent<CsrsResidualAssessmentEventArgs>
    {
    }
    public class CsrsProgressEvent : CompositePresentationEvent<CsrsProgressEventArgs>
    {
    }
    public class CsrsAssessmentFileSaveEvent : CompositePresentationEvent<CsrsAssessmentFileSaveEventArgs>
    {
    }

}
