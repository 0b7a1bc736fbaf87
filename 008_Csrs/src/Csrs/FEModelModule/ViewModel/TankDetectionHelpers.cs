using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The FE model the tank detection screens work on (the activated one) and its tanks.
    /// </summary>
    public static class OperationViewModelHelper
    {
        public static FEDataModel CurrentFEModel => CaseData.GetCaseData.FEDataModel;

        public static FEDataModel SelectedFEModel => CurrentFEModel;

        /// <summary>The detection's tanks of the model.</summary>
        public static ObservableCollectionExtention<TankDefinition> GetModelSetData(int modelId)
        {
            return new ObservableCollectionExtention<TankDefinition>(TankDetectionModel.Instance.TankDetectionData.Where(t => t.ModelId == modelId));
        }

        public static ObservableCollectionExtention<TankDefinition> GetModelSetData()
        {
            return new ObservableCollectionExtention<TankDefinition>();
        }
    }

    /// <summary>
    /// The group tree as the tank detection reads it: the compartment folders of a model and the
    /// names Patran knows the groups by.
    /// </summary>
    public static class GroupTreeHelper
    {
        public static List<int> GetGroupIds(FEDataModel model)
        {
            FolderModel compartments = model.GroupsTree.Items.FirstOrDefault(n => n.Name == "Compartments") as FolderModel;
            return compartments == null ? new List<int>() : compartments.Items.Select(n => n.FolderId).ToList();
        }

        public static string GetSystemName(GroupNodeModel node)
        {
            return node == null ? string.Empty : node.Name;
        }
    }

    public static class GroupTreeNodeHelper
    {
        /// <summary>The node and all nodes below it.</summary>
        public static IEnumerable<GroupNodeModel> EnumerateInclusive(GroupNodeModel node)
        {
            yield return node;
            foreach (GroupNodeModel child in node.Items.SelectMany(EnumerateInclusive))
            {
                yield return child;
            }
        }

        public static GroupNodeModel Convert(GroupNodeModel node)
        {
            return node;
        }
    }

    /// <summary>
    /// Marks the compartment nodes of a model's group tree that a detected tank dominates.
    /// </summary>
    public static class EnumGroupsTreeHelper
    {
        private static IEnumerable<GroupNodeModel> CompartmentNodes(int modelId, int groupId)
        {
            FEDataModel model = CaseData.GetCaseData.FEDataModel;
            if (model == null || model.ModelId.Value != modelId)
            {
                return Enumerable.Empty<GroupNodeModel>();
            }
            return model.GroupsTree.Items.SelectMany(GroupTreeNodeHelper.EnumerateInclusive).Where(n => n.FolderId == groupId);
        }

        /// <summary>The node of the group is tank-dominated, unless dominantGroupId is -1.</summary>
        public static void SetGroupsTreeTankDominantGroupId(int modelId, int groupId, int dominantGroupId = 0)
        {
            foreach (GroupNodeModel node in CompartmentNodes(modelId, groupId))
            {
                node.IsTankDominated = dominantGroupId != -1;
            }
        }

        public static void UpdateNonTankDetectionGroups(int modelId, int groupId)
        {
            SetGroupsTreeTankDominantGroupId(modelId, groupId, -1);
        }

        /// <summary>The nodes of the models' detected tanks are tank-dominated.</summary>
        public static void UpdateTankDominatedNodes(List<int> modelIds, bool dominated)
        {
            foreach (TankDefinition tank in TankDetectionModel.Instance.TankDetectionData.Where(t => modelIds.Contains(t.ModelId) && t.IsDetected))
            {
                SetGroupsTreeTankDominantGroupId(tank.ModelId, tank.CompId, dominated ? 0 : -1);
            }
        }
    }

    public static class SearchGroupHelper
    {
        /// <summary>The name Patran knows the search group by (empty for none).</summary>
        public static string GetSystemName(SearchGroup group)
        {
            return group == null ? string.Empty : group.GroupName.Value;
        }
    }

    /// <summary>The texts of the tank detection's message codes.</summary>
    public static class MessageHelper
    {
        public static string GetCaption(string code, object args)
        {
            return CsrsFrameworkHelper.GetErrorMessage(code);
        }

        public static string GetMessage(string code)
        {
            return CsrsFrameworkHelper.GetErrorMessage(code);
        }
    }

    public static class CSRSUtilites
    {
        /// <summary>A tank identifier Patran returns ("5:WBT1") as its compartment id and name; without a colon, the whole is the name.</summary>
        public static Tuple<int, string> FormTankIdentfierTuple(string identifier)
        {
            int colon = identifier.IndexOf(':');
            int id;
            if (colon > 0 && int.TryParse(identifier.Substring(0, colon), out id))
            {
                return Tuple.Create(id, identifier.Substring(colon + 1));
            }
            return Tuple.Create(0, identifier);
        }
    }

    public static class ReferenceGridHelper
    {
        /// <summary>A reference point added to the tank: the next space, at the middle of its x range.</summary>
        public static TDReferenceGridEntity CreateSingleReferenceGridRecord(TankDefinition tank)
        {
            var point = new TDReferenceGridEntity { CompartmentID = tank.CompId, RefPointName = tank.TankName, Index = tank.RefPoints.Count + 1 };
            point.RefX.Value = (tank.RefXStart.Value + tank.RefXEnd.Value) / 2;
            tank.RefPoints.Add(point);
            return point;
        }
    }

    /// <summary>The notices of the tank detection, shown in the error list.</summary>
    public static class NotificationWindowHelper
    {
        public static CsrsValidationError CreateNotificationParameters(string key, string displayName, string message, string model, bool allowNavigation,
            EnumErrorType errorType, EnumErrorCategory category, string messageFormat, string className, int modelId, int workflowId)
        {
            return new CsrsValidationError(key, displayName, message, model, allowNavigation, errorType, category, messageFormat, className, modelId, workflowId);
        }

        public static CsrsValidationError CreatePatranDataErrorNotificationParametersTankDetection(string message, object details)
        {
            return new CsrsValidationError("TankDetectionPatranError", "Patran", message, "TankDetectionModel");
        }
    }

    /// <summary>The instruction bar of the screens: the instruction shown, cleared when a screen starts over.</summary>
    public class InstructionBarViewModel
    {
        public static InstructionBarViewModel Instance { get; } = new InstructionBarViewModel();

        public string Instruction { get; set; }

        public void ClearInstruction()
        {
            Instruction = string.Empty;
        }
    }

    /// <summary>The local model tank detection's name of the project's tank detection model.</summary>
    public static class RuleDataModel
    {
        public static TankDetectionModel Instance => TankDetectionModel.Instance;
    }

    /// <summary>The local model tank detection's name of the FE model the screens work on.</summary>
    public static class TableData
    {
        public static FEDataModel Instance => CaseData.GetCaseData.FEDataModel;
    }

    /// <summary>
    /// The local model tank detection's names of the activated FE model, its group tree's top
    /// nodes, and the mark of a detected tank's node (tank-dominated, as the shell screen marks it).
    /// </summary>
    public static class Globals
    {
        public static FEDataModel CurrentModel => CaseData.GetCaseData.FEDataModel;

        public static ObservableCollection<GroupNodeModel> TreeData => CurrentModel.GroupsTree.Items;

        public static void AddRemoveCheckedItem(GroupNodeModel node, bool isChecked)
        {
            node.IsTankDominated = isChecked;
        }
    }

    /// <summary>
    /// The tank detection's errors: kept per FE model (the activated one's key), and checked when
    /// the screen is left (as the shell screen validates on leaving).
    /// </summary>
    public static class TDCommon
    {
        public static int GetCompartmentId() => CaseData.GetCaseData.FEDataModel.ModelID.Value;

        public static Dictionary<int, List<TankDefinition>> GetValidationErrors() => TankDetectionModel.Instance.ErrorListCollection;

        public static void CalloutScreenLeave()
        {
            TankDetectionModel.Instance.ValidateTankDetectionScreen();
        }
    }

    /// <summary>The tank detection's checks of its model and its log, and the node status set on the tree.</summary>
    public static class StatusIndicatorUtilities
    {
        public static void Validate(TankDetectionModel model)
        {
            model.ValidateTankDetectionScreen();
        }
    }

    public static class TBGroupLocalViewModel
    {
        public static void Logger(string message)
        {
            LogService.LogMessage(message);
        }
    }

    public static class MeshCommands
    {
        public static void ToggleExcludingSetEnableOrDisable(GroupNodeModel node, GroupTreeNodeStatus status)
        {
            node.NodeStatus = status;
        }
    }

    /// <summary>A message of Patran (its command language), shown as the shell screen shows Patran's errors.</summary>
    public class PCLMessage
    {
        private readonly string m_message;
        private readonly object m_details;

        public PCLMessage(string message, object details)
        {
            m_message = message;
            m_details = details;
        }

        public void Send()
        {
            LogService.ShowPatranErrorNotification(NotificationWindowHelper.CreatePatranDataErrorNotificationParametersTankDetection(m_message, m_details));
        }
    }
}
