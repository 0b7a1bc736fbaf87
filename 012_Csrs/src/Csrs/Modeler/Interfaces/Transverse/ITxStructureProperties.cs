
/*
 * Links the stiffener and strake CAD models back to their owning structure.
 */
namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxStructureProperties
    {
        int StructureID { get; }
        ITxStructure ParentStructure { get; set; }
    }
}
