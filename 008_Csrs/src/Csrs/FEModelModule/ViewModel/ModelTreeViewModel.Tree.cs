using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelModule;
using Csrs.FEModelModule.Views;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.Stage2Constants;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The model tree and the group tree as the pieces of this class name them: the project's FE
    /// models, the activated model's group tree under one project folder, the tree's selection, its
    /// commands and context menus, and Patran's replies.
    /// </summary>
    public partial class ModelTreeViewModel
    {
        private readonly FolderModel m_projectFolder = new FolderModel { DisplayText = "Groups", IsRootNode = true };
        private readonly LocalizeDictionary _localizeDictionary = new LocalizeDictionary();
        private readonly object _authService = null;
        private readonly object _aboutService = null;
        private object m_selectedItem;
        private string m_folderName;

        #region Model and project

        private static Root Root
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"); }
        }

        /// <summary>The activated FE model (null when none is).</summary>
        private FEDataModel CurrentModel
        {
            get { return Root == null ? null : CaseData.GetCaseData.FEDataModel; }
        }

        /// <summary>The project's ship type, tankers (with or without corrosion) as DHOT.</summary>
        private ShipType ProjectShipType
        {
            get
            {
                ShipType type = Root.ProjectModel.GetShipType();
                return type == ShipType.DHOTWithCorr || type == ShipType.DHOTWithoutCorr ? ShipType.DHOT : type;
            }
        }

        #endregion

        #region Trees

        /// <summary>The model tree: the project's FE model node, whose FEDataModels are the models.</summary>
        public ObservableCollection<FEModel> FeModels
        {
            get { return m_FeModels; }
            set { m_FeModels = value; RaisePropertyChanged("FeModels"); }
        }

        /// <summary>The group data of the activated model.</summary>
        public ObservableCollection<ModelGroupData> GroupTreeNode
        {
            get { return m_GroupTreeNode; }
            set { m_GroupTreeNode = value; RaisePropertyChanged("GroupTreeNode"); }
        }

        /// <summary>The group tree's top folder, whose children are the activated model's groups and folders.</summary>
        public ObservableCollection<FolderModel> RawDataList { get; } = new ObservableCollection<FolderModel>();

        /// <summary>The top nodes of the group tree (the project folder until a model's tree is built).</summary>
        private ObservableCollection<GroupNodeModel> LstSubStructureGroups { get; set; }

        public ObservableCollection<GroupNodeModel> GroupTreeData
        {
            get { return m_GroupTreeData; }
            set { m_GroupTreeData = value; RaisePropertyChanged("GroupTreeData"); }
        }

        public ObservableCollection<GroupNodeModel> SelectedGroupTreeData
        {
            get { return SelectedGroups; }
        }

        public ObservableCollection<GroupNodeModel> SelectedGroups
        {
            get { return m_SelectedGroups; }
            set { m_SelectedGroups = value; RaisePropertyChanged("SelectedGroups"); }
        }

        public bool SelectGroupTree
        {
            get { return m_selectGroupTree; }
            set { m_selectGroupTree = value; RaisePropertyChanged("SelectGroupTree"); }
        }

        public object ToTreeSelectedNodes
        {
            get { return toTreeSelectedNodes; }
            set { toTreeSelectedNodes = value; RaisePropertyChanged("ToTreeSelectedNodes"); }
        }

        /// <summary>The tree's selected nodes; setting it selects them.</summary>
        public ObservableCollection<object> SelectedItems
        {
            get { return fromTreeSelectedNodes; }
            set
            {
                fromTreeSelectedNodes = value ?? new ObservableCollection<object>();
                SelectedGroups.Clear();
                foreach (GroupNodeModel node in fromTreeSelectedNodes.OfType<GroupNodeModel>())
                    SelectedGroups.Add(node);
                RaisePropertyChanged("SelectedItems");
            }
        }

        /// <summary>The node the user acted on last (the right-clicked or active node).</summary>
        public object SelectedItem
        {
            get { return m_selectedItem; }
            set { m_selectedItem = value; RaisePropertyChanged("SelectedItem"); }
        }

        /// <summary>The selected nodes of the group tree.</summary>
        private IEnumerable<GroupNodeModel> IsCompartmentOrGoldSelected
        {
            get { return SelectedItems.OfType<GroupNodeModel>(); }
        }

        public int ActiveTabIndex
        {
            get { return m_selectedTab; }
            set { m_selectedTab = value; RaisePropertyChanged("ActiveTabIndex"); }
        }

        public void SubcribeGroupSelection()
        {
            SelectedGroups.CollectionChanged -= SelectedGroups_CollectionChanged;
            SelectedGroups.CollectionChanged += SelectedGroups_CollectionChanged;
        }

        public void UnsubcribeGroupSelection()
        {
            SelectedGroups.CollectionChanged -= SelectedGroups_CollectionChanged;
        }

        private void InitializeTreeNodes()
        {
            RawDataList.Add(m_projectFolder);
            LstSubStructureGroups = new ObservableCollection<GroupNodeModel> { m_projectFolder };
            eventAggregator().GetEvent<ProjectEvent>().Subscribe(args => RefreshTreeModel());
            eventAggregator().GetEvent<ModelActivatedEvent>().Subscribe(id => RefreshTreeModel());
            RefreshTreeModel();
        }

        private Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator()
        {
            return m_eventAggregator;
        }

        private void InitializeSelection()
        {
            SelectedItems = new ObservableCollection<object>();
            SubcribeGroupSelection();
        }

        /// <summary>
        /// Shows the project's models and the activated model's groups: the project folder holds
        /// the model's top groups and folders.
        /// </summary>
        private void RefreshTreeModel()
        {
            Root root = Root;
            FeModels = root == null ? new ObservableCollection<FEModel>() : new ObservableCollection<FEModel> { root.FEModel };
            FEDataModel model = CurrentModel;
            GroupTreeNode.Clear();
            if (model == null)
            {
                m_projectFolder.Children = null;
                GroupTreeData = new ObservableCollection<GroupNodeModel>();
                return;
            }
            model.GroupDataInfo.GroupTreeItems = model.GroupDataInfo.GroupTreeItems ?? new ObservableCollection<GroupNodeModel>();
            model.GroupDataInfo.ModelName = model.ModelName.Value;
            GroupTreeNode.Add(model.GroupDataInfo);
            m_projectFolder.DisplayText = model.ModelName.Value;
            m_projectFolder.Children = model.GroupDataInfo.GroupTreeItems;
            GroupTreeData = new ObservableCollection<GroupNodeModel>(model.GroupDataInfo.GroupTreeItems.SelectMany(n => n.RecurseCollection()).Concat(model.GroupDataInfo.GroupTreeItems));
        }

        /// <summary>
        /// Builds the group tree of a new model: the default groups and folders, then the screening,
        /// buckling, fatigue and relative displacement folders, and the frame and inner bottom states.
        /// </summary>
        private void CreateStructureTree(FEDataModel model)
        {
            PopulateDefaultModelInformation(model);
            ObservableCollection<GroupNodeModel> tree = model.GroupDataInfo.GroupTreeItems;
            CreateFineMeshScreeningFolder(tree);
            CreateFatigueScreeningFolder(tree);
            if (ProjectShipType == ShipType.BulkCarrier)
                CreateColumnBucklingFolder(tree);
            CreateFatigueAssessmentFolder(tree);
            CreateRelativeDispFolder(tree);
            EnableInnerbottomHopperSlantLowerStoolPlate(tree);
            SyncFrameGroupNodeStatus(tree);
        }

        /// <summary>The group tree of a tank fatigue model: its fatigue screening and assessment folders.</summary>
        private void CreatePrimaryFatigueStructure(FEDataModel model)
        {
            model.GroupDataInfo.GroupTreeItems = new ObservableCollection<GroupNodeModel>();
            CreateFatigueScreeningFolder(model.GroupDataInfo.GroupTreeItems);
            CreateFatigueAssessmentFolder(model.GroupDataInfo.GroupTreeItems);
        }

        /// <summary>The folder under root whose children hold node (null when node is not below root).</summary>
        private static GroupNodeModel FindImmediateParent(IEnumerable<GroupNodeModel> root, GroupNodeModel node, Func<GroupNodeModel, IEnumerable<GroupNodeModel>> children)
        {
            foreach (GroupNodeModel item in root ?? Enumerable.Empty<GroupNodeModel>())
            {
                if (children(item).Contains(node))
                    return item;
                GroupNodeModel parent = FindImmediateParent(children(item), node, children);
                if (parent != null)
                    return parent;
            }
            return null;
        }

        /// <summary>The first name "baseName n" (n = 1, 2 ...) that no node below root carries.</summary>
        private static string FindCompatibleName(GroupNodeModel root, string baseName)
        {
            var names = new HashSet<string>(((root as FolderModel)?.Children ?? Enumerable.Empty<GroupNodeModel>())
                .SelectMany(n => n.RecurseCollection().Concat(((n as FolderModel)?.Children ?? Enumerable.Empty<GroupNodeModel>()))).Concat((root as FolderModel)?.Children ?? Enumerable.Empty<GroupNodeModel>())
                .Select(n => n.DisplayText));
            int index = 1;
            while (names.Contains(baseName + " " + index))
                index++;
            return baseName + " " + index;
        }

        /// <summary>A new group of the tree.</summary>
        private static GroupModel CreateGroup()
        {
            return new GroupModel { Permissions = new NodePermissions(true) };
        }

        #endregion

        #region Model tree commands

        public DelegateCommand<object> AddModelCommand { get; private set; }
        public DelegateCommand<FEDataModel> DeleteModelCommand { get; private set; }
        public DelegateCommand<FEDataModel> ImportModelCommand { get; private set; }
        public DelegateCommand<FEDataModel> OpenFolderCommand { get; private set; }
        public DelegateCommand<FEDataModel> RenameModelCommand { get; private set; }
        public DelegateCommand<object> ModelEnteringEditModeCommand { get; private set; }
        public DelegateCommand<object> ModelExitingEditModeCommand { get; private set; }

        private bool AddModelCommand_CanExecute(object parent)
        {
            return Root != null;
        }

        /// <summary>
        /// Opens the add model screen for a model under parent (a new global model when parent is
        /// no model).
        /// </summary>
        private void AddModelCommand_Execute(object parent)
        {
            m_AddModelSharedService.ParentModel = parent as FEDataModel ?? new FEDataModel { ModelId = new DataAttribute<int>(-1) };
            m_AddModelSharedService.NavigatedFrom = SharedServicesEnumeration_FEModel.LaunchedFromModelTree;
            m_navMediator.Navigate("FEModelModule", "AddModelView", null);
        }

        /// <summary>
        /// Activates model: the project closes the other models, Patran opens this one
        /// (FEModel_Activated follows) and the tree shows its groups.
        /// </summary>
        public void ActivateModel(FEDataModel model)
        {
            ModelManager.ActivateModel(model);
            model.ModelState.Value = FEDataModelState.NotOpen;
            m_SocketComm.SendCommand(PatranCommands.CSRSActivateModel + "|" + model.GetDataModelFolder() + "|" + model.ModelName.Value + "|");
            RefreshTreeModel();
        }

        private bool DeleteModelCommand_CanExecute(FEDataModel model)
        {
            return model != null && !ModelManager.ChildModelActiveCheck(model);
        }

        /// <summary>
        /// Deletes model after the user agrees: the activated model is closed in Patran first
        /// (csrs_model|closed| then deletes it), any other model at once.
        /// </summary>
        private void DeleteModelCommand_Execute(FEDataModel model)
        {
            if (m_dialogService.Show(StringTable.CSRSFEA, string.Format("Do you want to delete the model {0}?", model.ModelName.Value), MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            ModelToBeDeleted = model;
            if (model.IsActivated.Value)
                ModelManager.ClosePatranModel();
            else
                DeleteFEModel(this, model);
        }

        /// <summary>Removes model and its data from the project and tells the model screens.</summary>
        private void DeleteFEModel(ModelTreeViewModel tree, FEDataModel model)
        {
            ModelManager.DeleteModel(model);
            ModelManager.DeletingCurrentModel = false;
            ModelToBeDeleted = null;
            m_UnityContainer.Resolve<IGTDeleteModel>("AddModelViewModel").RefreshModels();
            tree.RefreshTreeModel();
        }

        private bool ImportModelCommand_CanExecute(FEDataModel model)
        {
            return model != null && model.IsActivated.Value;
        }

        /// <summary>Opens the import FE model dialog for model.</summary>
        private void ImportModelCommand_Execute(FEDataModel model)
        {
            m_callForImport = true;
            m_navMediator.Navigate("FEModelModule", "ImportFEModelView", null);
        }

        /// <summary>Shows the model's folder in the file explorer.</summary>
        private void OpenFolderCommand_Execute(FEDataModel model)
        {
            System.Diagnostics.Process.Start(model.GetDataModelFolder());
        }

        /// <summary>Whether another model than model is named name.</summary>
        private bool IsFEModelNameExists(string name, FEDataModel model)
        {
            return ModelManager.CheckModelNameAlreadyExists(name, model);
        }

        /// <summary>Whether another model carries the name of model.</summary>
        private bool IsFEModelNameExists(FEDataModel model)
        {
            return ModelManager.GetAllFEDataModels().Any(m => m != model && string.Equals(m.ModelName.Value, model.ModelName.Value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The text of the tree node being edited.</summary>
        private void SetTreeNodeText(string text)
        {
            EditingName = text;
        }

        #endregion

        #region Group tree commands

        public DelegateCommand<object> NewFolderCommand { get; private set; }
        public CSRSDelegateCommand<GroupNodeModel> DeleteCommand { get; private set; }
        public DelegateCommand<object> NewGroupCommand { get; private set; }
        public CSRSDelegateCommand<GroupNodeModel> AddGroupTankSearchCommand { get; private set; }
        public CSRSDelegateCommand<GroupModel> AddToCurrentGroupCommand { get; private set; }
        public CSRSDelegateCommand<GroupModel> RemoveFromCurrentCommand { get; private set; }
        public CSRSDelegateCommand<GroupModel> ReplaceCurrentCommand { get; private set; }
        public CSRSDelegateCommand ShowFullModelCommand { get; private set; }
        public DelegateCommand<GroupModel> ShowElementsCommand { get; private set; }
        public DelegateCommand<object> EnteringEditModeCommand { get; private set; }
        public DelegateCommand<object> ExitingEditModeCommand { get; private set; }
        public DelegateCommand<object> MultiSelectKeyDownCommand { get; private set; }
        public DelegateCommand<object> MultiSelectKeyUpCommand { get; private set; }
        public CSRSDelegateCommand<GroupNodeModel> ImportGroupsCommand { get; private set; }
        public CSRSDelegateCommand<GroupNodeModel> RenameCommand { get; private set; }
        public CSRSDelegateCommand<FolderModel> CreateSectionCommand { get; private set; }
        public DelegateCommand<FolderModel> CreateDefaultSectionsCommand { get; private set; }
        public DelegateCommand<FolderModel> ImportSectionsCommand { get; private set; }
        public CSRSDelegateCommand<GroupModel> ImportElementsCommand { get; private set; }
        public DelegateCommand<ScreeningFolderModel> CreateCommand { get; private set; }
        public CSRSDelegateCommand<GroupNodeModel> EvaluateCommand { get; private set; }
        public CSRSDelegateCommand<ScreeningFolderModel> EvaluateAllCommand { get; private set; }
        public CSRSDelegateCommand<ColumnBucklingFolderModel> CreateColumnCommand { get; private set; }
        public CSRSDelegateCommand<ColumnBucklingNodeModel> EvaluateColumnCommand { get; private set; }
        public CSRSDelegateCommand<ColumnBucklingFolderModel> EvaluateAllColumnsCommand { get; private set; }
        public CSRSDelegateCommand<ScreeningFolderModel> ImportOpeningCommand { get; private set; }
        public CSRSDelegateCommand OKOpenDefCommand { get; private set; }
        public DelegateCommand<ScreeningFolderModel> CancelOpenDefCommand { get; private set; }
        public DelegateCommand<object> SelectionChanged { get; private set; }
        public CSRSDelegateCommand<GroupModel> AddToInnerBottomCommand { get; private set; }
        public CSRSDelegateCommand<GroupModel> AddToHopperSlantLowerStoolPlateCommand { get; private set; }
        public CSRSDelegateCommand<GroupModel> RemoveFromINBorHSPLowerSTPCommand { get; private set; }

        /// <summary>Raised to start editing the name of the node the user right-clicked.</summary>
        public event EventHandler TriggerGroupRename;

        /// <summary>The name typed for a new folder.</summary>
        public string FolderName
        {
            get { return m_folderName; }
            set { m_folderName = value; RaisePropertyChanged("FolderName"); }
        }

        /// <summary>The text of the tree node being edited.</summary>
        public string EditingName
        {
            get { return fmStructureName; }
            set { fmStructureName = value; RaisePropertyChanged("EditingName"); }
        }

        /// <summary>Whether the new folder's popup may be confirmed.</summary>
        public bool ShowNavigatePreventionPopup { get; set; } = true;

        /// <summary>The opening definition chosen for a new screening folder.</summary>
        public StrengthFMSubStructure SelectedScreeningType
        {
            get { return m_SelectedOpening; }
            set { m_SelectedOpening = value; RaisePropertyChanged("SelectedScreeningType"); }
        }

        /// <summary>The opening definitions read for the fine mesh screening.</summary>
        public ObservableCollection<StrengthFMSubStructure> OpeningDefs
        {
            get { return m_OpeningDefs; }
        }

        /// <summary>The structures of the fatigue screening folder being evaluated.</summary>
        public ObservableCollection<GroupNodeModel> Structures { get; set; } = new ObservableCollection<GroupNodeModel>();

        private bool NewFolderCommand_CanExecute(object parent)
        {
            return CurrentModel != null;
        }

        /// <summary>Adds a new folder under parent (the top of the tree when parent is no folder).</summary>
        private void NewFolderCommand_Execute(object parent)
        {
            FolderModel folder = parent as FolderModel ?? m_projectFolder;
            var newFolder = new FolderModel { DisplayText = FindCompatibleName(m_projectFolder, "Folder"), Permissions = new NodePermissions(true), IsSystemDefined = new DataAttribute<bool>(false) };
            folder.Children = folder.Children ?? new ObservableCollection<GroupNodeModel>();
            folder.Children.Add(newFolder);
            SetSelectedNode(newFolder);
        }

        private bool NewGroupCommand_CanExecute(object parent)
        {
            return CurrentModel != null;
        }

        /// <summary>Creates a new group under parent in Patran and the tree (csrs_group.create).</summary>
        private void NewGroupCommand_Execute(object parent)
        {
            FolderModel folder = parent as FolderModel ?? m_projectFolder;
            GroupModel group = CreateGroup();
            group.DisplayText = FindCompatibleName(m_projectFolder, "Group");
            group.IsSystemDefined.Value = false;
            folder.Children = folder.Children ?? new ObservableCollection<GroupNodeModel>();
            m_SocketComm.SendCommand(PatranCommands.CSRSGroupCreate + "|" + group.ItemIDName + "|");
            folder.Children.Add(group);
            RaiseAddGroupEvent(new[] { group });
        }

        /// <summary>Dispatches a context menu entry (its label) to the command of the selected node.</summary>
        private void TreeOperations(object label)
        {
            var node = SelectedItem as GroupNodeModel;
            string key = Convert.ToString(label);
            Func<string, bool> isLabel = name => key == _localizeDictionary.GetStringLocalizedValue(name) || key == name;
            if (isLabel("labelShowFullModel")) ShowFullModelCommand.Execute(null);
            else if (isLabel("labelImportGroups")) ImportGroupsCommand.Execute(node ?? m_projectFolder);
            else if (isLabel("labelRemoveFromCurrent") && node != null && node.DisplayText == "INB & HSP/Lower STP") RemoveFromINBorHSPLowerSTPCommand.Execute(node as GroupModel);
            else if (isLabel("labelRemoveFromCurrent")) RemoveFromCurrentCommand.Execute(node as GroupModel);
            else if (isLabel("labelRename")) RenameCommand.Execute(node);
            else if (isLabel("labelDelete")) DeleteCommand.Execute(node);
            else if (isLabel("labelAddToCurrentGroup")) AddToCurrentGroupCommand.Execute(node as GroupModel);
            else if (isLabel("labelReplaceCurrentGroup")) ReplaceCurrentCommand.Execute(node as GroupModel);
            else if (isLabel("labelImportElements") || isLabel("labelImportGroup")) ImportElementsCommand.Execute(node as GroupModel);
            else if (isLabel("labelCreateSection")) CreateSectionCommand.Execute(node as FolderModel);
            else if (isLabel("labelCreateDefaultSection")) CreateDefaultSectionsCommand.Execute(node as FolderModel);
            else if (isLabel("labelImportSections")) ImportSectionsCommand.Execute(node as FolderModel);
            else if (isLabel("labelAddToInnerBottom")) AddToInnerBottomCommand.Execute(node as GroupModel);
            else if (isLabel("labelAddToHopperSlantLowerStoolPlate")) AddToHopperSlantLowerStoolPlateCommand.Execute(node as GroupModel);
            else if (isLabel("labelAddTankSearch")) AddGroupTankSearchCommand.Execute(node);
            else if (isLabel("labelAddStructure")) CreateCommand.Execute(node as ScreeningFolderModel);
            else if (isLabel("labelImportOpeningGroup")) ImportOpeningCommand.Execute(node as ScreeningFolderModel);
            else if (isLabel("labelEvaluateScreening") && node is ScreeningFolderModel) EvaluateAllCommand.Execute((ScreeningFolderModel)node);
            else if (isLabel("labelEvaluateScreening")) EvaluateCommand.Execute(node);
            else if (isLabel("labelAddColumn")) CreateColumnCommand.Execute(node as ColumnBucklingFolderModel);
            else if (isLabel("labelEvaluateColumnBkling") && node is ColumnBucklingFolderModel) EvaluateAllColumnsCommand.Execute((ColumnBucklingFolderModel)node);
            else if (isLabel("labelEvaluateColumnBkling")) EvaluateColumnCommand.Execute(node as ColumnBucklingNodeModel);
            else if (isLabel("labelCalculateFatigueLife")) EvaluateFatigueScreening(node);
            else if (isLabel("labelAddHotSpot")) m_UnityContainer.Resolve<IGTFatigueAssessmentServices>("GroupTreeFtAssessmentservices").CreateFatigueHotSpot(node as FolderModel, FindCompatibleName(node, "Hot Spot"));
            else if (isLabel("labelCalcRelDisp")) CalculateRelativeDisplacementOf(node);
            else if (key == "ViewExportFile") System.Diagnostics.Process.Start(CurrentModel.GetDataModelFolder());
        }

        /// <summary>Creates a folder or group (the menu's label) under the selected folder.</summary>
        private void CreateIGroup(object label)
        {
            string key = Convert.ToString(label);
            var folder = SelectedItem as FolderModel;
            if (key == _localizeDictionary.GetStringLocalizedValue("labelNewFolder"))
                NewFolderCommand.Execute(folder);
            else if (folder is FatigueAssessmentRootFolderDefinition || folder is FatigueAssessmentFolderDefinition)
                m_UnityContainer.Resolve<IGTFatigueAssessmentServices>("GroupTreeFtAssessmentservices").CreateFatigueAssessmentGroup(folder, FindCompatibleName(folder, "Group"));
            else
                NewGroupCommand.Execute(folder);
        }

        /// <summary>
        /// Asks Patran for the bulkheads of a fatigue assessment group; its Calculate reply starts
        /// the relative displacement export.
        /// </summary>
        private void CalculateRelativeDisplacementOf(GroupNodeModel group)
        {
            m_SocketComm.SendCommand(PatranCommands.RELDISPCONSTRUCT);
            m_SocketComm.SendCommand(PatranCommands.RELDISPSETCURNTGRP + group.ItemIDName + "|");
            m_SocketComm.SendCommand(PatranCommands.RELDISPGETBHDS);
        }

        private bool AddGroupTankSearchCommand_CanExecute(GroupNodeModel group)
        {
            return group != null && CurrentModel != null;
        }

        /// <summary>Makes group a search group of the model's tank detection.</summary>
        private void AddGroupTankSearchCommand_Execute(GroupNodeModel group)
        {
            int modelId = CurrentModel.ModelId.Value;
            if (!TankDetectionModel.Instance.SearchGroups.ContainsKey(modelId))
                TankDetectionModel.Instance.SearchGroups[modelId] = new ObservableCollection<SearchGroup>();
            if (!TankDetectionModel.Instance.SearchGroups[modelId].Any(g => g.Id == group.ID))
                TankDetectionModel.Instance.SearchGroups[modelId].Add(new SearchGroup { Id = group.ID, Name = group.DisplayText });
        }

        private bool AddToCurrentGroupCommand_CanExecute(GroupModel group)
        {
            return group != null && CurrentModel != null;
        }

        /// <summary>Adds the elements selected in Patran to group (csrs_group.modify ADD).</summary>
        private void AddToCurrentGroupCommand_Execute(GroupModel group)
        {
            ModifyGroup(group, PatranCommands.CSRSGroupModify_AddToCurrentGroup);
        }

        private bool RemoveFromCurrentCommand_CanExecute(GroupModel group)
        {
            return group != null && CurrentModel != null;
        }

        /// <summary>Removes the elements selected in Patran from group (csrs_group.modify REM).</summary>
        private void RemoveFromCurrentCommand_Execute(GroupModel group)
        {
            ModifyGroup(group, PatranCommands.CSRSGroupModify_RemoveFromCurrentGroup);
        }

        private bool ReplaceCurrentCommand_CanExecute(GroupModel group)
        {
            return group != null && CurrentModel != null;
        }

        /// <summary>Makes the elements selected in Patran the elements of group (csrs_group.modify REP).</summary>
        private void ReplaceCurrentCommand_Execute(GroupModel group)
        {
            ModifyGroup(group, PatranCommands.CSRSGroupModify_ReplaceCurrentGroup);
        }

        private void ModifyGroup(GroupModel group, string mode)
        {
            m_SocketComm.SendCommand(PatranCommands.CSRSGroupModify + "|" + group.ItemIDName + "|" + mode + "|");
        }

        private bool AddToInnerBottomCommand_CanExecute(GroupModel group)
        {
            return CurrentModel != null;
        }

        /// <summary>Adds the selected elements to the inner bottom group (csrs_group.add_to_inb_or_hsp_lstp 1).</summary>
        private void AddToInnerBottomCommand_Execute(GroupModel group)
        {
            m_SocketComm.SendCommand(PatranCommands.CSRSGroup_AddToINR_OR_HSP_LSTP + "|" + PatranCommands.CSRSGroup_INR_Constant + "|");
        }

        private bool AddToHopperSlantLowerStoolPlateCommand_CanExecute(GroupModel group)
        {
            return CurrentModel != null;
        }

        /// <summary>Adds the selected elements to the hopper slant / lower stool plate group (2).</summary>
        private void AddToHopperSlantLowerStoolPlateCommand_Execute(GroupModel group)
        {
            m_SocketComm.SendCommand(PatranCommands.CSRSGroup_AddToINR_OR_HSP_LSTP + "|" + PatranCommands.CSRSGroup_HSP_Constant + "|");
        }

        private bool RemoveFromINBorHSPLowerSTPCommand_CanExecute(GroupModel group)
        {
            return CurrentModel != null;
        }

        /// <summary>Removes the selected elements from the inner bottom and hopper slant groups.</summary>
        private void RemoveFromINBorHSPLowerSTPCommand_Execute(GroupModel group)
        {
            m_SocketComm.SendCommand(PatranCommands.CSRSGroupModify_RemoveFromINR_or_HSP_LSTP + "|");
        }

        private bool ShowFullModelCommand_CanExecute(object parameter)
        {
            return CurrentModel != null;
        }

        /// <summary>Posts the whole model in Patran (no group posted).</summary>
        private void ShowFullModelCommand_Execute(object parameter)
        {
            SelectedItems = new ObservableCollection<object>();
            PostSelectedGroups();
        }

        private bool ShowElementsCommand_CanExecute(GroupModel group)
        {
            return group != null && CurrentModel != null;
        }

        /// <summary>Highlights the elements of group in Patran.</summary>
        private void ShowElementsCommand_Execute(GroupModel group)
        {
            m_SocketComm.SendCommand(PatranCommands.CSRSGroupHilight + "|" + group.ItemIDName + "|");
        }

        private bool EnteringEditModeCommand_CanExecute(object param)
        {
            return true;
        }

        /// <summary>Keeps the name of the group whose editing starts, to restore it on a refused name.</summary>
        private void EnteringEditModeCommand_Execute(object param)
        {
            var args = param as Infragistics.Controls.Menus.BeginEditingNodeEventArgs;
            var node = args == null ? null : args.Node.Data as GroupNodeModel;
            if (node != null)
            {
                SetTreeNodeText(node.DisplayText);
                nameBeforeEdit = node.DisplayText;
            }
        }

        /// <summary>A user selection in the tree: the selected nodes become the tree's selection.</summary>
        private void SelectionChangedByUser(object selection)
        {
            var nodes = selection as System.Collections.IEnumerable;
            SelectedItems = new ObservableCollection<object>(nodes == null ? new[] { selection } : nodes.Cast<object>());
            SelectedItem = SelectedItems.LastOrDefault();
            if (!isMultiSelection)
                SyncGroupTreeSelection();
        }

        private void SelectedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("SelectedGroupTreeData");
        }

        /// <summary>Posts the selected groups in Patran and selects their rows in the open grid.</summary>
        private void SyncGroupTreeSelection()
        {
            PostSelectedGroups();
            CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync").SelectGridBasedonGroupTree();
        }

        private void SetSelectedNode(GroupNodeModel node)
        {
            SelectedItem = node;
        }

        /// <summary>
        /// Tells the tree view of the groups added to the tree (NewGroupEvent: the view makes the
        /// last one active and opens it for its name). Not GroupsImportedEvent: this view model
        /// answers that event with this call, so raising it here would never end.
        /// </summary>
        private void RaiseAddGroupEvent(IEnumerable<GroupNodeModel> groups)
        {
            GroupNodeModel last = groups.LastOrDefault();
            if (last != null)
                m_eventAggregator.GetEvent<Events.NewGroupEvent>().Publish(last);
        }

        /// <summary>Evaluates the screening of each group of an opening definition folder.</summary>
        private void BulkEvaluateOpenDefSubgrpsScreening(ScreeningFolderModel folder)
        {
            foreach (GroupNodeModel group in folder.GroupTreeItems.ToList())
                EvaluateOpenDefSubgrpsScreening(group);
        }

        private void EvaluateOpenDefSubgrpsScreening(GroupNodeModel group)
        {
            group.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.RunEvaluation);
        }

        /// <summary>Deletes the fatigue assessment folders and hot spots through their mediators.</summary>
        private void AddNotExistTypesToSearchGroup(IEnumerable<GroupNodeModel> items)
        {
            foreach (GroupNodeModel item in items.Where(i => i is FatigueAssessmentFolderDefinition || i is FatigueHotSpotDefinition))
                item.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.DeleteNode);
        }

        /// <summary>Deletes relative displacement groups from their folders and from Patran.</summary>
        private void DeleteTankRelDisp(IEnumerable<RelDispGroup> groups)
        {
            foreach (RelDispGroup group in groups.ToList())
            {
                (group.Parent as FolderModel)?.Children?.Remove(group);
                m_SocketComm.SendCommand(PatranCommands.CSRSGroupDelete + "|" + group.ItemIDName + "|");
            }
        }

        #endregion

        #region Patran

        /// <summary>Patran's replies are handled on the UI thread (at once when no application runs).</summary>
        private void m_SocketComm_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatron), e.Message);
            else
                HandleMessageFromPatron(e.Message);
        }

        private void m_SocketComm_ErrorDetected(object sender, MessageEventArgs e)
        {
            HandleErrorMessageFromPatron(e.Message);
        }

        /// <summary>The activated model is open in Patran; Patran is asked for its bounds.</summary>
        private void HandleModelFormPatron(string message)
        {
            CurrentModel.ModelState.Value = FEDataModelState.Loaded;
            m_SocketComm.SendCommand("csrs_model.get_model_bounds|");
        }

        /// <summary>
        /// The element counts of the groups ("csrs_group_elem_counts|name|count|..."): a group
        /// without elements is shown empty.
        /// </summary>
        private void HandleGroupModelCount(string message)
        {
            string[] fields = message.Split('|');
            var groups = GroupTreeData.OfType<GroupModel>().ToList();
            for (int i = 1; i + 1 < fields.Length; i += 2)
            {
                int count;
                GroupModel group = groups.FirstOrDefault(g => g.ItemIDName == fields[i] || g.DisplayText == fields[i]);
                if (group != null && int.TryParse(fields[i + 1], out count))
                    group.NodeStatus = count == 0 ? GroupTreeNodeStatus.EmptyGroup : GroupTreeNodeStatus.Normal;
            }
        }

        /// <summary>A group changed in Patran ("Group|Modified|name|"): it holds elements again.</summary>
        private void ApplyFilterOnGroups(string message)
        {
            string[] fields = message.Split('|');
            foreach (GroupModel group in GroupTreeData.OfType<GroupModel>().Where(g => fields.Length > 2 && (g.ItemIDName == fields[2] || g.DisplayText == fields[2])))
                group.NodeStatus = GroupTreeNodeStatus.Normal;
        }

        /// <summary>Shows the groups read from Patran in the tree and tells the screens of them.</summary>
        private void PerformModelSync(ModelTreeViewModel tree, ObservableCollection<GroupNodeModel> nodes)
        {
            tree.RefreshTreeModel();
            RaiseAddGroupEvent(nodes.SelectMany(n => n.RecurseCollection()).Concat(nodes).OfType<GroupModel>());
        }

        /// <summary>A group's state follows its status: groups without elements show empty.</summary>
        private void UpdateGroupStates(ObservableCollection<GroupNodeModel> nodes)
        {
            NotifyNodes(nodes, "NodeStatus");
        }

        private void UpdateGroupMaterials(ObservableCollection<GroupNodeModel> nodes)
        {
            NotifyNodes(nodes, "DisplayText");
        }

        private void UpdateGroupProperties(ObservableCollection<GroupNodeModel> nodes)
        {
            NotifyNodes(nodes, "IsNodeEnabled");
        }

        private void UpdateGroupLoads(ObservableCollection<GroupNodeModel> nodes)
        {
            NotifyNodes(nodes, "IsEdit");
        }

        private void UpdateGroupToolTips(ObservableCollection<GroupNodeModel> nodes)
        {
            NotifyNodes(nodes, "ItemIDName");
        }

        /// <summary>Makes the tree show property of every node again.</summary>
        private static void NotifyNodes(IEnumerable<GroupNodeModel> nodes, string property)
        {
            foreach (GroupNodeModel node in nodes.SelectMany(n => n.RecurseCollection()).Concat(nodes))
                node.NotifyPropertyChange(property);
        }

        /// <summary>The groups of a model read from Patran are editable once their meshes are read.</summary>
        private void UpdateMeshingAndPerformDirection(IEnumerable<GroupModel> groups)
        {
            foreach (GroupModel group in groups)
                group.IsNodeEnabled.Value = true;
        }

        /// <summary>Tells the screens that a section was created or changed (the cross-section view redraws).</summary>
        private void RefreshCrossSectionViewCommand()
        {
            m_eventAggregator.GetEvent<CreateSectionEvent>().Publish(1);
        }

        /// <summary>The element attributes of the imported model are initialised: the stiffener profiles follow.</summary>
        private void ElemAttribComplete(ModelTreeViewModel tree)
        {
            m_SocketComm.SendCommand(PatranCommands.CSRSWriteStiffenerProfiles + "|");
        }

        /// <summary>The stiffener map of the imported model is written: the import is done.</summary>
        private void StifnrMapComplete(ModelTreeViewModel tree)
        {
            m_callForImport = false;
            m_eventAggregator.GetEvent<ModelImportedEvent>().Publish(new ModelImportedEventArgs());
            tree.RefreshTreeModel();
        }

        /// <summary>Patran's name of a coated tank group is the group's name (0001-Name).</summary>
        private void UpdateCoatedTankGroup(ObservableCollection<GroupNodeModel> nodes)
        {
            NotifyNodes(nodes.Where(n => n.DisplayText == "Compartments"), "ItemIDName");
        }

        private void UpdateLongFrameGroup(ObservableCollection<GroupNodeModel> nodes)
        {
            NotifyNodes(nodes.Where(n => n.DisplayText == "Longitudinals"), "ItemIDName");
        }

        /// <summary>Tells the load screens of the model's groups.</summary>
        private void SendAllGroupsToPostLoads(ObservableCollection<GroupNodeModel> nodes)
        {
            RaiseAddGroupEvent(nodes.OfType<GroupModel>());
        }

        /// <summary>Models whose folder is missing are shown disabled.</summary>
        private void DisableInvalidModel(object models)
        {
            m_invalidModel = (models as IEnumerable<FEDataModel>)?.ToList() ?? new List<FEDataModel>();
            InvalidModelChecker();
        }

        private void InvalidModelChecker()
        {
            foreach (FEDataModel model in m_invalidModel ?? new List<FEDataModel>())
                model.IsNodeEnable.Value = false;
            m_strInvalidModel = string.Join(",", (m_invalidModel ?? new List<FEDataModel>()).Select(m => m.ModelName.Value));
        }

        #endregion

        #region Context menus

        public DelegateCommand<object> TreeOperationsCommand { get; private set; }
        public DelegateCommand<object> CreateIGroupCommand { get; private set; }
        public ObservableCollection<MenuItemViewModel> HotSpotFolderOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FatigueScreeningGroupOperations { get; private set; }
        public ObservableCollection<MenuItemViewModel> FatigueExportFileOperations { get; private set; }

        /// <summary>The tree's menus: the commands the entries run and the entries of each kind of node.</summary>
        private void InitializeRegions()
        {
            TreeOperationsCommand = new DelegateCommand<object>(TreeOperations);
            CreateIGroupCommand = new DelegateCommand<object>(CreateIGroup);
            PopulateGroupTreeContextMenuOperations();
        }

        public ObservableCollection<MenuItemViewModel> GetColumnBuckilingContextMenu() { return ColumnBucklingFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetColumnBucklingAllContextMenu() { return ColumnBucklingGroupOperations; }
        public ObservableCollection<MenuItemViewModel> GetFrameGrpUpdatePropContextMenu() { return FrameGroupOperations; }
        public ObservableCollection<MenuItemViewModel> GetScreeningSubNodeContextMenu() { return ScreeningGroupOperations; }
        public ObservableCollection<MenuItemViewModel> GetScreeningFolderSubNodeContextMenu() { return FMScreeningFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetScreeningFMFolderSubNodeContextMenu() { return FMSmallOpeningFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetFatigueFMFolderSubNodeContextMenu() { return FatigueScreeningFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetCreateFatigueRootFolderContextMenu() { return FatigueAssessRootFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetFatigueFolderContextMenu() { return FatigueAssessFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetFatigueHotspotContextMenu() { return HotSpotFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetRelDispRootFolderContextMenu() { return UserDefinedFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetRelDispFolderContextMenu() { return FatigueAssessFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetRelDispGroupContextMenu() { return FatigueAssessGroupOperations; }
        public ObservableCollection<MenuItemViewModel> GetStructureSectionContextMenu() { return DefaultStrucSectionOperations; }
        public ObservableCollection<MenuItemViewModel> GetUserDefinedContextMenu() { return UserDefinedFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetGroupMenuToolTip() { return UserDefinedGroupOperations; }
        public ObservableCollection<MenuItemViewModel> GetLoadConditionGroupContextMenu() { return StructSectionsFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetINBgrpUpdatePropContextMenu() { return InnerBottomAndHopperSlantFolderOperations; }
        public ObservableCollection<MenuItemViewModel> GetGroupContextMenu() { return SysDefinedGroupOperations; }
        public ObservableCollection<MenuItemViewModel> GetAnalysisResultContextMenu() { return FatigueExportFileOperations; }

        /// <summary>The menu texts: the FE model labels of the resources.</summary>
        private class LocalizeDictionary
        {
            public string GetStringLocalizedValue(string key)
            {
                return CsrsFrameworkHelper.GetResourceText(key, Csrs.Common.Resources.FeModelResources);
            }
        }

        /// <summary>
        /// The group tree operations the user may run, by node name; every operation is open here
        /// (the program has no user roles).
        /// </summary>
        private class LoadSetVisibilityConfiguration
        {
            public LoadSetVisibilityConfiguration(object authService, object aboutService)
            {
            }

            public void BuildMenuVisibilityMap(ModelTreeViewModel tree, Dictionary<string, List<string>> map)
            {
                List<string> all = typeof(ResourceKeys).GetFields().Select(f => (string)f.GetValue(null)).ToList();
                map["User Defined Folder"] = all;
                map["User Defined Group"] = all;
            }
        }

        #endregion

        /// <summary>
        /// Whether the elements of model iModelID cross xMin or xMax (its X bounds lie outside
        /// them); the groups of the activated model are then highlighted in Patran.
        /// </summary>
        public bool ResolveFramesandCompartments(double xMin, double xMax, int iModelID, bool isCalledForDirty = false)
        {
            FEDataModel model = ModelManager.GetFEDataModel(iModelID);
            bool crossing = model != null && (model.XMinBound.Value < xMin || model.XMaxBound.Value > xMax);
            if (crossing && !isCalledForDirty && model == CurrentModel)
            {
                foreach (GroupModel group in GroupTreeData.OfType<GroupModel>())
                    m_SocketComm.SendCommand(PatranCommands.CSRSGroupHilight + "|" + group.ItemIDName + "|");
            }
            return crossing;
        }

        #region Closures

        /// <summary>A stiffener's profile mapping, as kept for the project database (no member is read).</summary>
        private class Stiffener_MappingModel
        {
        }

        /// <summary>Matches the node it holds in a selection.</summary>
        private class GroupNodeMatcher
        {
            public GroupNodeModel item;

            public bool Matches(GroupNodeModel node)
            {
                return node == item;
            }
        }

        /// <summary>Leaves the folder kinds it holds out of a post.</summary>
        private class PostContext
        {
            public List<Type> folders;

            public bool IsPosted(GroupNodeModel node)
            {
                return !folders.Contains(node.GetType());
            }
        }

        #endregion
    }
}
