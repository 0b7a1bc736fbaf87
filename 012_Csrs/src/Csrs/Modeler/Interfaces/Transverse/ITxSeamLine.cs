/*
 * A seam line segment between a start and an end segment, held both as IDs and as entity
 * references, with an angle and an offset method.
 */
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxSeamLine : ITxLine, ITxSegment, IEntity
    {
        int StartSegmentID { get; set; }

        int EndSegmentID { get; set; }

        double Angle { get; set; }

        OffsetMethodsEnum Offset { get; set; }

        IEntity StartSegment { get; set; }

        IEntity EndSegment { get; set; }
    }
}
