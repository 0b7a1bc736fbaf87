/*
 * Connects the group tree's commands on the beam column folder, and on each column's group, to the
 * column buckling screen. Each operation resolves the screen from the container and passes the
 * node or its column to the matching screen handler. CanExecuteOperation decides which commands
 * the tree enables. GetEvalResultDescription gives the tree its status text. The group mediator
 * derives from the folder one and overrides all three members.
 */
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// The group tree's operations on the beam column group folder ("ColumnBucklingFolderOperationsMediator"):
    /// a new node adds a column, an evaluation evaluates all columns, through the column buckling screen.
    /// </summary>
    public class ColumnBucklingFolderOperationsMediator : IGroupTreeOperationsMediator
    {
        public ColumnBucklingFolderOperationsMediator(GroupNodeModel groupNode)
        {
            GroupNode = groupNode;
        }

        public GroupNodeModel GroupNode { get; private set; }

        /// <summary>
        /// Resolved from the container on every access, not held, so each command reaches the
        /// screen registered at that moment.
        /// </summary>
        protected static ColumnBucklingViewModel Screen
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<IViewModel>("ColumnBucklingViewModel") as ColumnBucklingViewModel; }
        }

        public virtual void ExecuteOperation(GroupTreeCommand command)
        {
            // Only add and evaluate act on the folder; every other command is ignored here.
            if (command == GroupTreeCommand.CreateNode)
                Screen.AddColumnCmd_Execute(GroupNode);
            else if (command == GroupTreeCommand.RunEvaluation)
                Screen.EvaluateCmd_Execute(GroupNode);
        }

        public virtual bool CanExecuteOperation(GroupTreeCommand command)
        {
            // Adding a column is always allowed. Evaluating needs the screen to hold at least one
            // column.
            return command == GroupTreeCommand.CreateNode || (command == GroupTreeCommand.RunEvaluation && Screen.Columns != null && Screen.Columns.Count > 0);
        }

        public virtual string GetEvalResultDescription()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// The group tree's operations on a column's group ("ColumnBucklingGroupOperationsMediator"):
    /// select, delete, rename, change the group's elements in Patran and evaluate the column,
    /// through the column buckling screen.
    /// </summary>
    public class ColumnBucklingGroupOperationsMediator : ColumnBucklingFolderOperationsMediator
    {
        public ColumnBucklingGroupOperationsMediator(GroupNodeModel groupNode)
            : base(groupNode)
        {
        }

        public override void ExecuteOperation(GroupTreeCommand command)
        {
            var node = GroupNode as ColumnBucklingNodeModel;
            switch (command)
            {
                // Selecting passes the node's column, while the other commands pass the node
                // itself.
                case GroupTreeCommand.SelectNode:
                    Screen.SelectColumnCmd_Execute(node.Column);
                    break;
                case GroupTreeCommand.DeleteNode:
                    Screen.DeleteColumnCmd_Execute(node);
                    break;
                case GroupTreeCommand.RenameNode:
                    // The name passed is the one already on the node when the command arrives.
                    Screen.RenameColumn(node, node.Name);
                    break;
                case GroupTreeCommand.AddToExistingGroup:
                    Screen.AddToExistingGroupCmd_Execute(node);
                    break;
                case GroupTreeCommand.ReplaceExistingGroup:
                    Screen.ReplaceExistingGroupCmd_Execute(node);
                    break;
                case GroupTreeCommand.RemoveFromExistingGroup:
                    Screen.RemoveFromExistingGroupCmd_Execute(node);
                    break;
                case GroupTreeCommand.RunEvaluation:
                    Screen.EvaluateCmd_Execute(node);
                    break;
            }
        }

        public override bool CanExecuteOperation(GroupTreeCommand command)
        {
            // Every command except creating a node is enabled, but only while the node is a column
            // node that holds a column.
            return command != GroupTreeCommand.CreateNode && (GroupNode as ColumnBucklingNodeModel)?.Column != null;
        }

        /// <summary>Passed or Failed after the column's evaluation, else Not Evaluated.</summary>
        public override string GetEvalResultDescription()
        {
            // Not Evaluated covers both a node without a column and a column whose evaluation has
            // no results yet. Otherwise the column's pass flag chooses between Passed and Failed.
            ColumnDefinition column = (GroupNode as ColumnBucklingNodeModel)?.Column;
            if (column == null || column.Evaluation.EvalResults.Count == 0)
                return "Not Evaluated";
            return column.ColumnBucklingResult ? "Passed" : "Failed";
        }
    }
}
