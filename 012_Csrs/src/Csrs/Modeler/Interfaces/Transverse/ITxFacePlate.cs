/*
 * A face plate wire with a thickness and a material name.
 */
namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxFacePlate : ITxWire, IEntity
    {
        double Thickness { get; set; }

        string Material { get; set; }
    }
}
