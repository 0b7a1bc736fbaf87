/*
 * Group-tree callbacks telling the fine mesh view that a structure was created, updated, renamed,
 * deleted or evaluated.
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IFineMeshGroupTreeInteractions
    {
       void GroupCreated(StrengthFMSubStructure structure);
       void GroupUpdated(StrengthFMSubStructure structure);
       void Rename(GroupNodeModel node);
       void Delete(GroupNodeModel node);
       void Evaluate(GroupNodeModel node);
    }
}
