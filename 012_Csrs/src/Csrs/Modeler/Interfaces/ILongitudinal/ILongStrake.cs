/*
 * Declares a longitudinal strake: a wire entity with its geometry ID, member type and name.
 */
using Csrs.Modeler.Interfaces.Transverse;

namespace Csrs.Modeler.Interfaces.ILongitudinal
{
    public interface ILongStrake : ITxWire, IEntity
    {
        int GeometryID { get; set; }

        string MemberType { get; set; }

        string StrakeName { get; set; }
    }
}
