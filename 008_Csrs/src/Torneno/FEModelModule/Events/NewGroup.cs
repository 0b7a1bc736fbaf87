/*
 * Prism events: one carries a newly created group node, and the other an integer payload
 * announcing an added shape point.
 */
using Microsoft.Practices.Prism.Events;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FEModelModule.Events
{
    public class NewGroupEvent : CompositePresentationEvent<GroupNodeModel>
    {
        public NewGroupEvent() : base() { }
    }

    public class ShapePointAddedEvent : CompositePresentationEvent<int>
    {
        public ShapePointAddedEvent() : base() { }
    }
}
