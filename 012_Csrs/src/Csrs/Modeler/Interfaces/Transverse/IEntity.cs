/*
 * Common base of modeler entities: an ID, a name, visibility and selection flags, and a Regen call
 * that takes an accuracy.
 */
namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface IEntity
    {
        int ID { get; set; }

        string Name { get; set; }

        bool Visible { get; set; }

        bool Selected { get; set; }

        void Regen(double accuracy);
    }
}
