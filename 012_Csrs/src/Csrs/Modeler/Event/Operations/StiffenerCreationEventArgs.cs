using Csrs.Modeler.Interfaces.Transverse;
using devDept.Geometry;
using EReferenceLocation = Csrs.Common.CommonEntities.Enumeration.TxLimitEnum;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// What the stiffener-line operation hands on when it completes (written from the operation):
    /// the two picked points, and for each end the member it lies on, its id and its kind.
    /// </summary>
    internal class StiffenerCreationEventArgs : CompletedEventArgs
    {
        internal StiffenerCreationEventArgs(string eventName) : base(eventName)
        {
        }

        internal Point3D FirstPoint { get; set; }
        internal Point3D SecondPoint { get; set; }
        internal int StartSegmentId { get; set; }
        internal int EndSegmentId { get; set; }
        internal EReferenceLocation StartType { get; set; }
        internal EReferenceLocation EndType { get; set; }
        internal IEntity StartEntity { get; set; }
        internal IEntity EndEntity { get; set; }
    }
}
