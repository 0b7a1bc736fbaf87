/*
 * Defines the contract for running a GroupTreeCommand on the node in GroupNode, with a check for
 * whether each command is allowed.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public interface IGroupTreeOperationsMediator
    {
        GroupNodeModel GroupNode { get;  }
        void ExecuteOperation(GroupTreeCommand command);
        bool CanExecuteOperation(GroupTreeCommand command);
        string GetEvalResultDescription();
    }
}
