/*
 * Prism event whose payload announces a changed parent FE data model.
 */
using Microsoft.Practices.Prism.Events;
using Csrs.Stage2.Common.EventArgs;

namespace Csrs.Stage2.Common.Event
{
    public class ParentFEDataModelChangedEvent : CompositePresentationEvent<ParentFEModelChangedEventArgs>
    {
    }
}
