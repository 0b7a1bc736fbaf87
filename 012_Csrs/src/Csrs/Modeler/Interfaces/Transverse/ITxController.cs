/*
 * Holds the section and structure IDs plus a nullable parent structure ID, and runs an operation
 * from its event args, returning a bool.
 */
using Csrs.Modeler.Event.Operations;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxController
    {
        int SectionID { get; set; }
        int StructureID { get; set; }

        int? ParentStructureID { get; set; }

        bool ExecuteCommand(BaseOperationEventArgs commandArgs);
    }
}
