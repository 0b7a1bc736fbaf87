namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// A straight segment of the transverse sketch (stiffener, seam and stringer lines build on it).
    /// </summary>
    public interface ITxLine : ITxSegment, IEntity
    {
    }
}
