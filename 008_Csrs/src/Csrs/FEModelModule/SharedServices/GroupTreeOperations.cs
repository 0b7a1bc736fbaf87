using System;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Stage2Constants;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FEModelModule.SharedServices
{
    /// <summary>
    /// The group tree operations of one node (the "groupNode" the node hands the container): its
    /// groups made, deleted, renamed and changed in Patran, and its evaluation. The module
    /// registers the kinds below for the fine mesh screening and frame group nodes (the fatigue
    /// screening and assessment nodes' mediators are in GroupTreeFatigueServices.cs).
    /// </summary>
    public abstract class GroupTreeOperations : IGroupTreeOperationsMediator
    {
        protected GroupTreeOperations(GroupNodeModel groupNode)
        {
            GroupNode = groupNode;
        }

        /// <summary>The Patran link (the application's, asked for when a command goes out).</summary>
        private static ISocketServices m_socket
        {
            get { return Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<ISocketServices>(); }
        }

        public GroupNodeModel GroupNode { get; private set; }

        public void ExecuteOperation(GroupTreeCommand command)
        {
            switch (command)
            {
                case GroupTreeCommand.CreateNode:
                    AddChild(GroupNode, CreateChild(NextName(GroupNode, ChildName)));
                    break;
                case GroupTreeCommand.DeleteNode:
                    Delete(GroupNode);
                    break;
                case GroupTreeCommand.RenameNode:
                    Send(PatranCommands.CSRSGroupRename, GroupNode.ItemIDName);
                    break;
                case GroupTreeCommand.AddToExistingGroup:
                    Send(PatranCommands.CSRSGroupModify, GroupNode.ItemIDName, PatranCommands.CSRSGroupModify_AddToCurrentGroup);
                    break;
                case GroupTreeCommand.ReplaceExistingGroup:
                    Send(PatranCommands.CSRSGroupModify, GroupNode.ItemIDName, PatranCommands.CSRSGroupModify_ReplaceCurrentGroup);
                    break;
                case GroupTreeCommand.RemoveFromExistingGroup:
                    Send(PatranCommands.CSRSGroupModify, GroupNode.ItemIDName, PatranCommands.CSRSGroupModify_RemoveFromCurrentGroup);
                    break;
                case GroupTreeCommand.RunEvaluation:
                    Evaluate();
                    break;
                case GroupTreeCommand.SelectNode:
                    Send(PatranCommands.CSRSGroupPost, GroupNode.ItemIDName);
                    break;
            }
        }

        /// <summary>An evaluation needs groups to evaluate (the node itself or the groups below it).</summary>
        public virtual bool CanExecuteOperation(GroupTreeCommand command)
        {
            return command != GroupTreeCommand.RunEvaluation || GroupNode is GroupModel || Children(GroupNode).Any();
        }

        public string GetEvalResultDescription()
        {
            switch (GroupNode.NodeStatus)
            {
                case GroupTreeNodeStatus.EvaluationPassed:
                    return "Passed";
                case GroupTreeNodeStatus.EvaluationFailed:
                    return "Failed";
                default:
                    return "Not Evaluated";
            }
        }

        /// <summary>Patran's replies about the node's group: a modified group holds elements.</summary>
        public void SubscribePatranEvents()
        {
            m_socket.MessageReceived -= OnPatranMessage;
            m_socket.MessageReceived += OnPatranMessage;
        }

        public void UnSubrscribePatranEvents()
        {
            m_socket.MessageReceived -= OnPatranMessage;
        }

        private void OnPatranMessage(object sender, MessageEventArgs e)
        {
            if (e.Message.StartsWith("Group|Modified|" + GroupNode.ItemIDName, StringComparison.Ordinal) && GroupNode.NodeStatus == GroupTreeNodeStatus.EmptyGroup)
                GroupNode.NodeStatus = GroupTreeNodeStatus.Normal;
        }

        /// <summary>The base name of the node's new groups.</summary>
        protected virtual string ChildName
        {
            get { return "Group"; }
        }

        protected virtual GroupNodeModel CreateChild(string name)
        {
            return new GroupModel { DisplayText = name };
        }

        /// <summary>Evaluates the node: its groups are evaluated (they pass once they hold elements).</summary>
        protected virtual void Evaluate()
        {
            foreach (GroupNodeModel group in Evaluated())
                group.NodeStatus = group.NodeStatus == GroupTreeNodeStatus.EmptyGroup ? GroupTreeNodeStatus.EvaluationFailed : GroupTreeNodeStatus.EvaluationPassed;
        }

        /// <summary>The node's groups: the node itself, or the groups below a folder.</summary>
        protected System.Collections.Generic.IEnumerable<GroupNodeModel> Evaluated()
        {
            return GroupNode is GroupModel ? new[] { GroupNode } : GroupNode.RecurseCollection().Concat(Children(GroupNode)).OfType<GroupModel>().Distinct();
        }

        /// <summary>Adds group under folder, in Patran first.</summary>
        protected void AddChild(GroupNodeModel folder, GroupNodeModel group)
        {
            Send(PatranCommands.CSRSGroupCreate, group.ItemIDName);
            group.Parent = folder;
            if (folder is FolderModel)
            {
                var owner = (FolderModel)folder;
                owner.Children = owner.Children ?? new ObservableCollection<GroupNodeModel>();
                owner.Children.Add(group);
            }
            else
            {
                folder.GroupTreeItems = folder.GroupTreeItems ?? new ObservableCollection<GroupNodeModel>();
                folder.GroupTreeItems.Add(group);
            }
        }

        /// <summary>Removes node from its folder, and its group from Patran.</summary>
        protected virtual void Delete(GroupNodeModel node)
        {
            var parent = node.Parent as GroupNodeModel;
            if (parent != null)
            {
                (parent as FolderModel)?.Children?.Remove(node);
                parent.GroupTreeItems?.Remove(node);
            }
            Send(PatranCommands.CSRSGroupDelete, node.ItemIDName);
        }

        protected static ObservableCollection<GroupNodeModel> Children(GroupNodeModel node)
        {
            return (node as FolderModel)?.Children ?? node.GroupTreeItems ?? new ObservableCollection<GroupNodeModel>();
        }

        /// <summary>"baseName n" with the first n no child of folder carries.</summary>
        protected static string NextName(GroupNodeModel folder, string baseName)
        {
            int index = 1;
            while (Children(folder).Any(c => c.DisplayText == baseName + " " + index))
                index++;
            return baseName + " " + index;
        }

        protected void Send(string command, params string[] arguments)
        {
            m_socket.SendCommand(command + "|" + string.Join("|", arguments) + "|");
        }
    }

    /// <summary>The fine mesh screening folders and structures ("GroupTreeFMServices", "FineMeshGTOperations").</summary>
    public class GroupTreeFMServices : GroupTreeOperations, IGTFineMeshServices
    {
        public GroupTreeFMServices(GroupNodeModel groupNode)
            : base(groupNode)
        {
        }

        protected override string ChildName
        {
            get { return "Structure"; }
        }

        protected override GroupNodeModel CreateChild(string name)
        {
            return new ScreeningNodeModel { DisplayText = name };
        }

        public void CreateFMStructure(ScreeningFolderModel folderModel, string finemeshStructure)
        {
            AddChild(folderModel, CreateChild(finemeshStructure));
        }

        /// <summary>An imported opening definition becomes a structure of the folder (its fine mesh file kept).</summary>
        public void CreateFMStructure(ScreeningFolderModel folderModel, StrengthFMSubStructure importedOpening)
        {
            AddChild(folderModel, importedOpening);
        }
    }

    /// <summary>The 2D frame section groups ("FrameGroupOperationsMediator"); a deleted frame leaves the frame properties grid too.</summary>
    public class FrameGroupOperationsMediator : GroupTreeOperations
    {
        private readonly IFrameGroupTreeInteractions m_frameProperties;

        public FrameGroupOperationsMediator(GroupNodeModel groupNode, [Unity.Dependency("FramePropertiesViewModel")] IFrameGroupTreeInteractions frameProperties)
            : base(groupNode)
        {
            m_frameProperties = frameProperties;
        }

        protected override void Delete(GroupNodeModel node)
        {
            base.Delete(node);
            m_frameProperties.Delete(node);
        }
    }
}
