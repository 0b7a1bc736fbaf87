/*
 * Base of transverse segments: ID, name, reference segment ID, start and end nodes, and render
 * points. GetPointAt returns a node at a distance. GetClosestPointTo returns a bool and gives t
 * through out. GetOffset returns a segment offset by an amount along a three-component direction.
 */
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxSegment : IEntity
    {
        int SegmentID { get; set; }

        string SegmentName { get; set; }

        int RefSegmentID { get; set; }

        ITxNode StartPt { get; }

        ITxNode EndPt { get; }

        List<ITxNode> RenderPoints { get; }

        ITxNode GetPointAt(double dist);

        bool GetClosestPointTo(ITxNode point, out double t);

        ITxSegment GetOffset(double amount, double xDir, double yDir, double zDir);
    }
}
