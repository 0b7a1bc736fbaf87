/*
 * Declares the Prism event types the modules exchange through the event aggregator, plus two
 * payload classes. Each event class derives from CompositePresentationEvent<T> and adds nothing of
 * its own. The aggregator hands out one instance per class, and Publish on that instance reaches
 * the handlers subscribed on the same class, with T as the payload. The class, not the payload, is
 * therefore the channel, so events that share a payload type, such as the many int and bool ones,
 * never cross. Payloads are plain values (ids, flags, text) or the argument classes declared
 * alongside.
 */
namespace Csrs.Common.EventAggregator
{
    using Csrs.Common.CommonEntities.Enumeration;
    using Microsoft.Practices.Prism.Events;
    using System.Windows.Forms;

    public class RuleEngineCompletionStatusEvent : CompositePresentationEvent<RuleEngineCompletionStatusEventArgs>
    {

    }
    /// <summary>
    /// Carries bare text rather than CsrsMouseEventArgs, so the button and position are not part of
    /// this event.
    /// </summary>
    public class MouseActionEvent : CompositePresentationEvent<string>                
    {

    }
    public class GroupsImportedEvent : CompositePresentationEvent<GroupsImportedEventArgs>
    {

    }
    public class ModelImportedEvent : CompositePresentationEvent<ModelImportedEventArgs>
    {

    }        
    public class ViewPortActionEvent : CompositePresentationEvent<ViewportActionEventArgs>
    {

    }
    /// <summary>
    /// The payload is a single int and nothing else.
    /// </summary>
    public class ActiveModelDeleted : CompositePresentationEvent<int>
    {

    }
    public class DimensionActionEvent : CompositePresentationEvent<DimensionActionEventArgs>
    {

    }        
    /// <summary>
    /// The payload is a ShipModeTypes value.
    /// </summary>
    public class ProjectEvent : CompositePresentationEvent<ShipModeTypes>
    {

    }

    /// <summary>
    /// The payload is typed object, so it can be anything, including null; subscribers cast it.
    /// </summary>
    public class HomeEvent : CompositePresentationEvent<object>
    {

    }

    public class NavPaneEvent : CompositePresentationEvent<NavEventArg>
    {

    }
    /// <summary>
    /// OnSave and CsrsReportImagesGeneratedEvent share SaveEventArgs, whose only content is an
    /// object Tag.
    /// </summary>
    public class OnSave : CompositePresentationEvent<SaveEventArgs>
    {

    }

    public class MaterialMessage : CompositePresentationEvent<MaterialMessageArgs>
    {

    }

    public class RibbonMenuEvent : CompositePresentationEvent<RibbonMenuEventArgs>
    {

    }

    public class RibbonMenuHideEvent : CompositePresentationEvent<RibbonMenuHideEventArgs>
    {

    }
    /// <summary>
    /// The payload is a bare bool, so the event class alone says what the flag means.
    /// </summary>
    public class SetIDEnableEvent : CompositePresentationEvent<bool>
    {

    }

    public class CsrsLocalScantlingGraphicsEvent : CompositePresentationEvent<CsrsLocalScantlingGraphicsEventArgs>
    {

    }
    public class LocalScantligCADEvents : CompositePresentationEvent<LocalScantlingCADEventArgs>
    {

    }

    public class CsrsHullGirderCadEvents : CompositePresentationEvent<CsrsHullGirderCadEventsArgs>
    {

    }

    public class CsrsHullGirderShearEvent : CompositePresentationEvent<CsrsHullGirderShearEventArgs>
    {
    }

    public class CsrsGraphicsTabChangedEvent : CompositePresentationEvent<CsrsGraphicsTabChangedEventArgs>
    {

    }

    public class CsrsUltimateGraphicsSelectEvent : CompositePresentationEvent<CsrsUltimateGraphicsSelectEventArgs>
    {

    }
    public class CsrsUltiGraptoGridSelectEvent : CompositePresentationEvent<CsrsUltiGraptoGridSelectEventArgs>
    {

    }

    public class CsrsBendingGraphicsSelectEvent : CompositePresentationEvent<CsrsBendingGraphicsSelectEventArgs>
    {

    }

    public class CsrsReportImagesGeneratedEvent : CompositePresentationEvent<SaveEventArgs>
    {

    }

    public class CsrsReportGeneratedEvent : CompositePresentationEvent<bool>
    {

    }
    /// <summary>
    /// Message text plus CanShwMsg, which says whether it should be shown; it is false until set.
    /// </summary>
    public class MaterialMessageArgs
    {
        public MaterialMessageArgs()
        {

        }

        public string Message { get; set; }

        public bool CanShwMsg { get; set; }
    }

    /// <summary>
    /// Tag is typed object, so a subscriber must know what the publisher put there and cast it.
    /// </summary>
    public class SaveEventArgs
    {
        public SaveEventArgs()
        {

        }


        public object Tag { get; set; }

    }

    public class AddSectionEvent : CompositePresentationEvent<AddSectionEventArgs>
    {

    }

    public class WindowActiveEvent : CompositePresentationEvent<WindowActivatedArgs>
    {
    }

    /// <summary>
    /// The four BasicData events each carry one bool and are kept apart only by their classes.
    /// </summary>
    public class BasicDataBHDFTGUIEvents : CompositePresentationEvent<bool>
    {
    }
    public class BasicDataBHDInfoGUIEvents : CompositePresentationEvent<bool>
    {
    }

    public class BasicDataFrameTableGUIEvents : CompositePresentationEvent<bool>
    {
    }
    public class BasicDataWebFrameTableGUIEvents : CompositePresentationEvent<bool>
    {
    }

    public class ReportsEvent : CompositePresentationEvent<string>
    {

    }
    public class SaveGraphicsImageEvent : CompositePresentationEvent<ReportsGraphicsImageEventArgs>
    {
    }
    /// <summary>
    /// ReportNavigationEvent and ReportNavigationCompleteEvent carry the same args type, so a
    /// handler can tell them apart only by which event it subscribed to.
    /// </summary>
    public class ReportNavigationEvent : CompositePresentationEvent<ReportNavigationEventArgs>
    { }
    public class ReportNavigationCompleteEvent : CompositePresentationEvent<ReportNavigationEventArgs>
    {

    }

    public class ReportImageCaptureProgressEvent : CompositePresentationEvent<ReportImageCaptureProgressEventArgs>
    {

    }

    public class PrintOptionsEnableEvent : CompositePresentationEvent<PrintEventArgs>
    {

    }

    public class ImportEnableEvent : CompositePresentationEvent<ImportEventArgs>
    {

    }

    /// <summary>Shows (true) or hides (false) the message dialog of the stiffener library screen.</summary>
    public class EvShowHideMessageDialogueBox : CompositePresentationEvent<bool>
    {
    }

    public class SaveEnableEvent : CompositePresentationEvent<bool>
    {

    }

    public class SaveUltResGraphicsEvent : CompositePresentationEvent<UltResEventArgs>
    {

    }    

    /// <summary>
    /// From here to GroupTreeFocusEvent, each event carries one int and nothing else, so
    /// subscribers get no context beyond that number.
    /// </summary>
    public class ModelActivatedEvent : CompositePresentationEvent<int>
    {

    }

    public class CreateSectionEvent : CompositePresentationEvent<int>
    {

    }

    public class DeleteSectionEvent : CompositePresentationEvent<int>
    {

    }


    public class ProjectSavedEvent : CompositePresentationEvent<int>
    {

    }


    public class GroupTreeSelectionEvent : CompositePresentationEvent<int>
    {

    }

    public class FocusTreeEvent : CompositePresentationEvent<int>
    {

    }
    public class HullGirderTargetEvent : CompositePresentationEvent<int>
    {

    }

    public class GroupTreeFocusEvent : CompositePresentationEvent<int>
    {

    }

    /// <summary>
    /// The create events here and for fatigue take text, while import, select and delete take
    /// object payloads that subscribers must cast.
    /// </summary>
    public class FineMeshScreeningCreateEvent : CompositePresentationEvent<string>
    {
    }
    public class FineMeshScreeningImportEvent : CompositePresentationEvent<object>
    {
    }
    public class FineMeshScreeningSelectEvent : CompositePresentationEvent<object>
    {
    }
    public class FineMeshScreeningDeleteEvent : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// The fatigue screening events repeat the fine-mesh pattern, without an import event.
    /// </summary>
    public class FatigueScreeningCreateEvent : CompositePresentationEvent<string>
    {
    }
    public class FatigueScreeningSelectEvent : CompositePresentationEvent<object>
    {
    }
    public class FatigueScreeningDeleteEvent : CompositePresentationEvent<object>
    {
    }
}
