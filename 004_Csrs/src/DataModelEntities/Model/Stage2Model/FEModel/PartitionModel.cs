namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    /// <summary>
    /// A partition node of the group tree: like project and folder nodes it is drawn black,
    /// whatever its status.
    /// </summary>
    public class PartitionModel : GroupNodeModel
    {
    }
}
