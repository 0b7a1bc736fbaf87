using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.Stage2Constants;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

namespace Csrs.FEModelModule.SharedServices
{
    /// <summary>
    /// Written from its callers (FEModelModule registers it as "GroupTreeFtAssessmentservices" and
    /// "FatigueAssessmentGTOperations"; the fatigue assessment screen creates its folders and hot
    /// spots through it): a new folder or hot spot goes under the given folder of the group tree
    /// and the fatigue assessment screen (IFatigueAsmentGTinteractions "FatigueAssessmentViewModel")
    /// takes it into its lists. As a node's mediator it deletes the node from the tree.
    /// </summary>
    public class GroupTreeFtAssessmentservices : IGTFatigueAssessmentServices, IGroupTreeOperationsMediator
    {
        public GroupTreeFtAssessmentservices()
        {
        }

        public GroupTreeFtAssessmentservices(GroupNodeModel groupNode)
        {
            GroupNode = groupNode;
        }

        public GroupNodeModel GroupNode { get; private set; }

        private static IFatigueAsmentGTinteractions Screen
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<IFatigueAsmentGTinteractions>("FatigueAssessmentViewModel"); }
        }

        public void CreateFatigueAssessmentGroup(FolderModel folder, string foldername)
        {
            if (folder == null)
            {
                return;
            }
            var group = new FatigueAssessmentFolderDefinition { GroupName = foldername, Children = new ObservableCollection<GroupNodeModel>() };
            GroupTreeFatigueNodes.Add(folder, group);
            Screen.Refresh(group);
        }

        public void CreateFatigueHotSpot(FolderModel folder, string grpname)
        {
            if (folder == null)
            {
                return;
            }
            var hotSpot = new FatigueHotSpotDefinition { DisplayText = grpname };
            hotSpot.GroupName.Value = grpname;
            GroupTreeFatigueNodes.Add(folder, hotSpot);
            Screen.Refresh(hotSpot);
        }

        /// <summary>
        /// Patran's group messages reach the group tree (ModelTreeViewModel); the fatigue nodes
        /// take none of their own.
        /// </summary>
        public void SubscribePatranEvents()
        {
        }

        public void UnSubrscribePatranEvents()
        {
        }

        public void ExecuteOperation(GroupTreeCommand command)
        {
            if (command == GroupTreeCommand.ModelDeleted && GroupNode != null)
            {
                GroupTreeFatigueNodes.Remove(GroupNode);
                Screen.RefreshAfterDelete();
            }
        }

        public bool CanExecuteOperation(GroupTreeCommand command)
        {
            return GroupNode != null;
        }

        public string GetEvalResultDescription()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Written from its callers (FEModelModule registers it as "GroupTreeFatigueScrnServices" and
    /// "FatigueScrnGTOperations", each FatigueFMSubStructure gets one as its mediator, the fatigue
    /// screening screen adds structures and calculates through it): a new structure goes under
    /// the detail folder; Calculate screens the node through the engine (ManagedFatigueScreen)
    /// and ModelDeleted takes it out of the tree.
    /// </summary>
    public class GroupTreeFatigueScrnServices : IGTFatigueScrnServices, IGroupTreeOperationsMediator
    {
        private string m_evalResult = string.Empty;

        public GroupTreeFatigueScrnServices()
        {
        }

        public GroupTreeFatigueScrnServices(GroupNodeModel groupNode)
        {
            GroupNode = groupNode;
        }

        public GroupNodeModel GroupNode { get; private set; }

        /// <summary>The detail type of each detail folder of the tree's "Fatigue Screening" folder.</summary>
        private static readonly Dictionary<string, StructureDetailType> s_detailTypes = new Dictionary<string, StructureDetailType>
        {
            { DefaultNamesForGroupTree.ToeOfStringerGroup, StructureDetailType.ToeOfStringer },
            { DefaultNamesForGroupTree.BrktToeTransWFrame, StructureDetailType.BracketToeOfTransverseWebFrame },
            { DefaultNamesForGroupTree.HopperKnuckle, StructureDetailType.LowerHopperWeldedKnuckle },
            { DefaultNamesForGroupTree.LwrStlInrBtm, StructureDetailType.LowerStoolInnerBottom },
        };

        public void CreateFatigueScrnStructure(ScreeningFolderModel folderModel, string structureName)
        {
            var structure = new FatigueFMSubStructure { Name = structureName, ParentName = folderModel.Name };
            s_detailTypes.TryGetValue(folderModel.Name, out StructureDetailType type);
            structure.StrDetailType.Value = type;
            GroupTreeFatigueNodes.Add(folderModel, structure);
            CsrsFrameworkHelper.ResolveContainerObject<IFatigueScrnGTInteractions>("FatigueFMScreeningViewModel").Refresh(type, structure);
        }

        /// <summary>The add-new flow starts on the fatigue screening screen.</summary>
        public void TriggerAddNew()
        {
            CsrsFrameworkHelper.ResolveContainerObject<INavigationMediator>().NavigateTo(ModuleName.FatigueAssessmentModule, "FatigueFMScreening");
        }

        public void SubscribePatranEvents()
        {
        }

        public void UnSubrscribePatranEvents()
        {
        }

        public void ExecuteOperation(GroupTreeCommand command)
        {
            var structure = GroupNode as FatigueFMSubStructure;
            if (structure == null)
            {
                return;
            }
            // The group tree's "calculate fatigue life" on one structure asks for RunEvaluation.
            if (command == GroupTreeCommand.Calculate || command == GroupTreeCommand.RunEvaluation)
            {
                Screen(structure);
            }
            else if (command == GroupTreeCommand.ModelDeleted)
            {
                GroupTreeFatigueNodes.Remove(structure);
            }
        }

        /// <summary>
        /// Screens the structure; on the engine's error the structure stays unscreened, its node
        /// failed, and the evaluation result tells the error.
        /// </summary>
        private void Screen(FatigueFMSubStructure structure)
        {
            var structures = new ObservableCollection<FatigueFMSubStructure> { structure };
            using (var screen = new ManagedFatigueScreen())
            {
                screen.FatigueScreenData(structures, new List<CompartmentInformation>(), TankDetectionModel.GetTankDefinitions().ToList());
                int errCode = screen.Execute();
                if (errCode == 0)
                {
                    structure.NodeStatus = GroupTreeNodeStatus.Complete;
                    m_evalResult = string.Empty;
                }
                else
                {
                    structure.NodeStatus = GroupTreeNodeStatus.GroupFailed;
                    m_evalResult = "Fatigue screening of " + structure.Name + " failed (RFS" + errCode.ToString("D4") + ").";
                    CsrsFrameworkHelper.Log(m_evalResult, EnumCategory.Error, EnumPriority.High);
                }
            }
        }

        public bool CanExecuteOperation(GroupTreeCommand command)
        {
            return GroupNode is FatigueFMSubStructure;
        }

        public string GetEvalResultDescription()
        {
            return m_evalResult;
        }
    }

    /// <summary>Adds and removes the fatigue nodes of the activated model's group tree.</summary>
    internal static class GroupTreeFatigueNodes
    {
        public static void Add(GroupNodeModel folder, GroupNodeModel node)
        {
            if (folder.Children == null)
            {
                folder.Children = new ObservableCollection<GroupNodeModel>();
            }
            folder.Children.Add(node);
        }

        /// <summary>Takes the node out of whichever node of the tree holds it.</summary>
        public static void Remove(GroupNodeModel node)
        {
            ObservableCollection<GroupNodeModel> roots = FEModelRepository.Instance.GroupTree.Nodes;
            foreach (GroupNodeModel parent in roots.Concat(roots.SelectMany(n => n.RecurseCollection())).ToList())
            {
                parent.Children?.Remove(node);
            }
            roots.Remove(node);
        }
    }
}
