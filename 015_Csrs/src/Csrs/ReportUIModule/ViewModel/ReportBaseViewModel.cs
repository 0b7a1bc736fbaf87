using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.HelperUtil;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Base for report screens: builds a one-root group tree for the current finite-element model,
    /// holds the groups picked for the report and finds or creates the report options for that
    /// model.
    /// </summary>
    public abstract class ReportBaseViewModel : BaseViewModel
    {

        protected IUnityContainer UnityContainer;
        protected Root m_root;

        protected ObservableCollection<GroupNodeModel> m_GroupTreeData;

        protected ObservableCollection<GroupNodeModel> m_SelectedGroups;

        protected int m_ModelId;

        protected ReportOptionsGlobal m_GlobalReportOptions;

        protected ReportOptionsModel m_ReportOptionsModel;

        private bool m_IsSelectedForReport;

        public ReportBaseViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator)
        {
            this.UnityContainer = unityContainer;
            m_root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            m_GlobalReportOptions = GetGlobalReportOptionsFromRoot(m_root);
            // Set before GroupTreeData so the field is never null when the property setter raises
            // its change notice.
            this.m_GroupTreeData = new ObservableCollection<GroupNodeModel>();
            this.GroupTreeData = new ObservableCollection<GroupNodeModel>();
            this.SelectedGroups = new ObservableCollection<GroupNodeModel>();
            // Must come after SelectedGroups is assigned, since SubScribe attaches to that
            // collection.
            this.SubScribe();
            this.CurrentClickedGroups= new ObservableCollection<GroupNodeModel>();
        }

        private void SubScribe()
        {
            this.SelectedGroups.CollectionChanged += SelectedGroups_CollectionChanged;
        }

        private void UnSubScribe()
        {
            this.SelectedGroups.CollectionChanged -= SelectedGroups_CollectionChanged;
        }

        protected void SelectedGroups_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any change to the selected groups marks the report options as needing a restart.
            SetRestartFlagOnReportOptionsModel(null);  // notify this base object that the data has changed so we can cause a new "restart" option
        }

        /// <summary>
        /// Replaces the selection without raising the restart flag once for each cleared or added
        /// item; the handler is detached during the swap.
        /// </summary>
        protected void UpdateSelectedGroups(IEnumerable<GroupNodeModel> newGroups)
        {
            this.UnSubScribe();
            this.SelectedGroups.Clear();
            this.SelectedGroups.AddRange(newGroups);
            this.SubScribe();
        }

        public ObservableCollection<GroupNodeModel> GroupTreeData
        {
            get { return m_GroupTreeData; }
            set
            {
                m_GroupTreeData = value;
                this.OnPropertyChanged("GroupTreeData");
            }
        }

        public ObservableCollection<GroupNodeModel> SelectedGroups
        {
            get { return m_SelectedGroups; }
            private set
            {
                m_SelectedGroups = value;
                this.OnPropertyChanged("SelectedGroups");
            }
        }

        /// <summary>
        /// The groups clicked in the tree; a collection set in place of the current one takes over
        /// its change handler.
        /// </summary>
        public ObservableCollection<GroupNodeModel> CurrentClickedGroups
        {
            get { return m_CurrentClickedGroups; }
            set
            {
                if (m_CurrentClickedGroups != null)
                {
                    m_CurrentClickedGroups.CollectionChanged -= CurrentClickedGroups_CollectionChanged;
                }
                m_CurrentClickedGroups = value;
                m_CurrentClickedGroups.CollectionChanged += CurrentClickedGroups_CollectionChanged;
            }
        }

        private ObservableCollection<GroupNodeModel> m_CurrentClickedGroups;

        public bool IsSelectedForReport
        {
            get { return m_IsSelectedForReport; }
            set {
                m_IsSelectedForReport = value;
                // ReportModel is null in this base class, so the value then stays only on this
                // view model.
                if (ReportModel != null)
                {
                    ReportModel.IsSelectedForReport = value;
                }
            }
        }

        /// <summary>
        /// Derived screens return the part of the per-model report options they edit.
        /// </summary>
        protected virtual ReportBaseModel ReportModel { get { return null; } }
        public string ValidationMessage { get; set; }

        public override void OnModelActivated(int modelID)
        {
            this.RefreshData();
        }

        protected virtual void InitializeToCurrentModel()
        {
            this.InitializeGroupTree();
            this.InitializeReportOptions();
        }


        /// <summary>
        /// We wnat a list of all leaf-nodes and all parent nodes of those leaf-nodes
        /// </summary>
        protected IEnumerable<GroupNodeModel> CombineLeafNodesWithParents(IEnumerable<GroupNodeModel> allGroups, IEnumerable<GroupNodeModel> leafNodes) {
            // Parents of each leaf are gathered first and the leaves added after; Distinct keeps a
            // parent shared by several leaves only once.
            return leafNodes.SelectMany(n => allGroups.FindAllParents(n, Csrs.Stage2.Common.Helper.GroupTreeUtils.GetImmediateChildren)).Union(leafNodes).Distinct();
        }

        private void InitializeGroupTree()
        {
            // The tree is rebuilt from scratch on each call, and stays empty when there is no
            // finite-element model instance.
            this.GroupTreeData.Clear();

            var fe_model = Csrs.DataModel.Entities.FEDataModel.Instance;
            if (fe_model != null)
            {
                var theParentModelNode = new GroupNodeModel();
                theParentModelNode.Name = fe_model.ModelName.Value;
                theParentModelNode.IsSelected = true;

                this.m_ModelId = fe_model.ModelId.Value;
                // Sub-groups are only attached when the model has its groups; otherwise the tree
                // holds just the model root.
                if (fe_model.GroupDataInfo != null) {
                    var Special_Folders = new List<string>() { "Fine Mesh Screening", "Fatigue Screening", "Fatigue Assessment" };
                    var sub_folders = Unity.UnityContainerExtensions.Resolve<ReportGroupTreeHelper>(UnityContainer).RefreshGroupTreeItems()
                        .Where(item => Available_Groups.Contains(item.Name)).ToList();
                    theParentModelNode.SubGroups = new ObservableCollection<GroupNodeModel>(sub_folders);

                    // When one of the special folders is present, the first sub-group's children
                    // are lifted up one level and that first sub-group is removed; this assumes
                    // the special folder is at index 0.
                    if (theParentModelNode.SubGroups.Any(p => Special_Folders.Contains(p.Name))) {
                        foreach (var toAdd in theParentModelNode.SubGroups[0].SubGroups) {
                            theParentModelNode.SubGroups.Add(toAdd);
                        }
                        theParentModelNode.SubGroups.RemoveAt(0);
                    }
                }

                this.GroupTreeData.Add(theParentModelNode);
            }
        }

        protected void InitializeReportOptions()
        {
            // One options record per model ID; a missing one is created and registered so later
            // visits reuse it.
            var model = m_GlobalReportOptions.ReportOptions.FirstOrDefault(opt => opt.ModelID.Equals(m_ModelId));
            if (model == null)
            {
                model = CreateNewReportOptionsModel(m_ModelId);
                m_GlobalReportOptions.AddOptionsForGivenModel(model);
            }

            m_ReportOptionsModel = model;
        }

        /// <summary>
        /// A new empty list per call, so by default no groups pass the filter.
        /// </summary>
        protected virtual List<string> Available_Groups { get { return new List<string>(); } }



        protected virtual void CurrentClickedGroups_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        public override void Save(object arg)
        {
        }

        /// <summary>
        /// The current model's load case control (its strength and fatigue load cases), or null.
        /// </summary>
        protected LoadCaseControlModel LoadCaseControl
        {
            get { return m_root.LDCSModel.LoadCaseControlDataModels?.FirstOrDefault(m => m.ModelId.Value == m_ModelId); }
        }

        /// <summary>
        /// The transverse module rule the hull girder report screens check (GRP0015 when the
        /// transverse module is not used); null while the project has none.
        /// </summary>
        protected TransverseModuleRule Rule1ATM { get; set; }

        /// <summary>
        /// Loads the group tree and the report options of the current model: the base part of
        /// InitializeToCurrentModel, which the screens' own InitializeToCurrentModel call.
        /// </summary>
        protected void SetSelections()
        {
            this.InitializeGroupTree();
            this.InitializeReportOptions();
        }

        /// <summary>
        /// Loads the screen again for the current model (the model activated or the screen built).
        /// </summary>
        public void RefreshData()
        {
            this.InitializeToCurrentModel();
        }

        /// <summary>
        /// The report options of all models, which the project's Root keeps.
        /// </summary>
        protected ReportOptionsGlobal GetGlobalReportOptionsFromRoot(Root root)
        {
            return root.GlobalReportOptionsModel;
        }

        protected ReportOptionsModel CreateNewReportOptionsModel(int modelId)
        {
            return new ReportOptionsModel(modelId);
        }

        /// <summary>
        /// Marks the current model's report options as changed, so the report starts again from
        /// them rather than resuming.
        /// </summary>
        protected void SetRestartFlagOnReportOptionsModel(object arg)
        {
            if (m_ReportOptionsModel != null)
            {
                m_ReportOptionsModel.IsDirty = true;
            }
        }

    }

    /// <summary>
    /// Written from the hull girder report screens: whether the transverse module is used.
    /// </summary>
    public class TransverseModuleRule
    {
        public bool UseTransverseModule { get; set; }
    }
}
