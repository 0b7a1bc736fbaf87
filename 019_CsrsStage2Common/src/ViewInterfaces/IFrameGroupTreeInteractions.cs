/*
 * Group-tree callback telling the frame view to delete a node.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IFrameGroupTreeInteractions
    {
        void Delete(GroupNodeModel node);
    }
}
