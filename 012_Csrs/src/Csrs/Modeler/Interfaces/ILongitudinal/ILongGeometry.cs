using Csrs.Modeler.Interfaces.Transverse;

namespace Csrs.Modeler.Interfaces.ILongitudinal
{
    /// <summary>
    /// A geometry wire of the longitudinal section; strakes lie on it through their GeometryID.
    /// </summary>
    public interface ILongGeometry : ITxWire, IEntity
    {
    }
}
