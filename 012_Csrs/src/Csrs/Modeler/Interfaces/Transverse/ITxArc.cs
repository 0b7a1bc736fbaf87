/*
 * An arc segment with a settable radius and a read-only centre node.
 */
namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxArc : ITxSegment, IEntity
    {
        double Radius { get; set; }

        ITxNode CentrePt { get; }
    }
}
