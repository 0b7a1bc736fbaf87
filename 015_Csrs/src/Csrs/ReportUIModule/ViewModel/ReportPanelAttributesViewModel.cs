/*
 * Lets the user pick groups from a tree, set eight panel-attribute ticks for each group, and write
 * the result into the report's panel-attribute options. Initialisation loads the stored groups and
 * per-group options, gives every tree node an entry in a working map, and clears the ticks. When
 * the clicked groups change, the ticks are recomputed from that map. Each tick's command writes
 * its value onto every clicked group in both the working map and the model. Save keeps only the
 * innermost clicked groups and stores their ids, names and options.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Csrs.ReportUIModule.ViewModel
{
	/// <summary>
	/// Interaction logic for ReportPanelAttributesView
	///
	/// </summary>
	public class ReportPanelAttributesViewModel : ReportBaseViewModel
    {
        public ReportPanelAttributesViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer) : base(regionManager, eventAggregator, unityContainer)
        {
            // Created here so the map exists before InitializeToCurrentModel clears and refills
            // it; CurrentClickedGroups_CollectionChanged and every command index into it.
            m_GroupVsOptions = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();
            // Each checkbox has its own command, and every can-execute check returns true, so the
            // commands are never disabled. Each handler reads its tick property, so the property
            // must already hold the new value when the command runs.
            PnlACmd = new DelegateCommand<object>(PnlACmdExecuted, CanPnlACmdExecute);
            PnlBCmd = new DelegateCommand<object>(PnlBCmdExecuted, CanPnlBCmdExecute);
            AssessmentMthdCmd = new DelegateCommand<object>(AssessmentMethodCmdExecuted, CanAssessmentMethodCmdExecute);
            PnlNetThicknessCmd = new DelegateCommand<object>(PnlNetThicknessCmdExecuted, CanPnlNetThicknessCmdExecute);
            AlwBlkUtilFacsCmd = new DelegateCommand<object>(AlwBlkUtilFacsCmdExecuted, CanAlwBlkUtilFacsCmdExecute);
            AlwBlkUtilFacsdCmd = new DelegateCommand<object>(AlwBlkUtilFacsdCmdExecuted, CanAlwBlkUtilFacsdCmdExecute);
            FlongCmd = new DelegateCommand<object>(FlongCmdExecuted, CanFlongCmdExecute);
            StfEndTypeCmd = new DelegateCommand<object>(StfEndTypeCmdExecuted, CanStfEndTypeCmdExecute);
            // SaveCommand comes from the base class; raising CanExecuteChanged makes bound
            // controls query its can-execute state again once the commands exist.
            SaveCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand<object> PnlACmd { get; private set; }

        public DelegateCommand<object> PnlBCmd { get; private set; }

        public DelegateCommand<object> AssessmentMthdCmd { get; private set; }

        public DelegateCommand<object> PnlNetThicknessCmd { get; private set; }

        public DelegateCommand<object> AlwBlkUtilFacsCmd { get; private set; }

        public DelegateCommand<object> AlwBlkUtilFacsdCmd { get; private set; }

        public DelegateCommand<object> FlongCmd { get; private set; }

        public DelegateCommand<object> StfEndTypeCmd { get; private set; }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Save's enabled state is queried again on each navigation to the page, before the
            // base class handles the navigation.
            SaveCommand.RaiseCanExecuteChanged();
            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// Rebuilds all page state from the current report options. The base initialisation runs
        /// first, and m_ReportOptionsModel and GroupTreeData are only read after it has finished.
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
            base.InitializeToCurrentModel();
            // Cleared first so that entries from an earlier visit do not cause duplicate-key
            // exceptions in the Add calls below.
            m_GroupVsOptions.Clear();
            m_ReportPnlAttributeOptionsModel = m_ReportOptionsModel.PnlAttributesModel;

            // Every leaf under each root, plus the roots themselves, so both parent and leaf ids
            // can match stored groups. A list is needed because it is enumerated twice and
            // List.ForEach is used. A leaf shared by several roots can appear more than once.
            var allChildNodesWithinSelectedTree = GroupTreeData.SelectMany(n => n.AllLeafNodes()).Concat(GroupTreeData).ToList();

            // Lazy filter: only nodes whose GroupNodeID is among the stored group ids. It is
            // evaluated when CombineLeafNodesWithParents enumerates it.
            var alreadySelectedLeafNodesInDB =
                allChildNodesWithinSelectedTree
                .Where(node => m_ReportPnlAttributeOptionsModel.Groups.Contains(node.GroupNodeID));

            List<GroupNodeModel> alreadySelectedLeafNodesInDBCurrentTree = CombineLeafNodesWithParents(GroupTreeData, alreadySelectedLeafNodesInDB).ToList();

            // A new collection replaces the old one, so anything bound to the earlier instance no
            // longer sees changes.
            CurrentClickedGroups = new ObservableCollection<GroupNodeModel>(alreadySelectedLeafNodesInDBCurrentTree);

            // Stored options are copied in first, so they take precedence over the defaults added
            // next. The map then holds the same option instances as the model's GroupVsOptions.
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList().ForEach(x => m_GroupVsOptions.Add(x.Key, x.Value));
            // Gives every tree node a default entry, so the indexers in the change handler and the
            // commands do not throw for a clicked node. The Keys check skips stored ids and
            // repeated shared leaves, which would otherwise make Add throw on a duplicate key.
            allChildNodesWithinSelectedTree.ForEach(x => { if (!m_GroupVsOptions.Keys.Contains(x.GroupNodeID)) m_GroupVsOptions.Add(x.GroupNodeID, new ReportPanelAttrOptionsPerGroup()); });

            // All ticks start cleared. The true values appear only when
            // CurrentClickedGroups_CollectionChanged recomputes them from m_GroupVsOptions.
            PnlAChecked = false;
            PnlBChecked = false;
            AssessmentMethodChecked = false;
            PnlNetThicknessChecked = false;
            AlwBlkUtilFacsChecked = false;
            AlwBlkUtilFacsdChecked = false;
            FlongChecked = false;
            StfEndTypeChecked = false;
        }

        /// <summary>
        /// With no clicked group the message is looked up by key through the helper. Any clicked
        /// group clears the message.
        /// </summary>
        public override void Validate()
        {
            if (!CurrentClickedGroups.Any())
            {
                ValidationMessage = CsrsFrameworkHelper.GetErrorMessage("GRP0023");
                return;
            }
            ValidationMessage = string.Empty;
        }

        protected override List<string> Available_Groups
        {
            // IsNodeEnabled is read through .Value, so each tree item must carry a value or an
            // InvalidOperationException is thrown.
            get
            {
                // Only the activated model's enabled groups are offered, listed by display name.
                return FEDataModel.Instance.GroupDataInfo.GroupTreeItems.Where(p => p.IsNodeEnabled.Value).Select(p => p.DisplayText).ToList();
            }
        }

        protected override ReportBaseModel ReportModel
        {
            get
            {
                // This is the options object picked in InitializeToCurrentModel; before the first
                // initialisation it is null.
                return m_ReportPnlAttributeOptionsModel;
            }
        }

        protected override void CurrentClickedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A tick shows as checked only when every clicked group has that attribute set. With no
            // clicked groups, All returns true, so every box shows as checked.
            PnlAChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].PnlA);
            PnlBChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].PnlB);
            AssessmentMethodChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].AssessmentMethod);
            PnlNetThicknessChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].PnlNetThickness);
            AlwBlkUtilFacsChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].AlwBlkUtilFacs);
            AlwBlkUtilFacsdChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].AlwBlkUtilFacsd);
            FlongChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].Flong);
            StfEndTypeChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupNodeID].StfEndType);
        }

        /// <summary>
        /// Replaces the model's groups, name map and options with the current selection. Groups
        /// must be filled before the options filter at the end, because that filter keeps only ids
        /// in Groups.
        /// </summary>
        public override void Save(object arg)
        {
            m_ReportPnlAttributeOptionsModel.Groups.Clear();
            m_ReportPnlAttributeOptionsModel.GroupMap.Clear();

            // A clicked group counts as a parent when any of its leaf nodes is also clicked.
            // Example: P has leaves L1 and L2, and the clicked set is {P, L1}. P is a parent
            // because L1 is clicked, while L1 has no clicked leaf.
            List<GroupNodeModel> parentGroups = CurrentClickedGroups.Where((g) => g.AllLeafNodes().Any((c) => CurrentClickedGroups.Contains(c))).ToList(); //This had to be done. Because commn Leaf nodes between models that wont be highlighted in the tree also re getting into the list
            // The ToList snapshot and the parentGroups list are taken now, so enumerating this
            // lazy Except twice below gives the same result. For the example, the result is {L1}.
            IEnumerable<GroupNodeModel> innermostGroups = CurrentClickedGroups.ToList().Except(parentGroups);

            // Only innermost ids are stored, so in the example Groups becomes [L1's id] and P is
            // dropped.
            m_ReportPnlAttributeOptionsModel.Groups.AddRange(innermostGroups.Select((x) => x.GroupNodeID));

            // GroupMap.Add throws on a repeated id. Except yields distinct items, so each node in
            // the list is added once.
            foreach (GroupNodeModel x in innermostGroups)
                m_ReportPnlAttributeOptionsModel.GroupMap.Add(x.GroupNodeID, x.DisplayText);

            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            // Only options for the saved ids are written back. The options of unsaved groups stay
            // only in the working map.
            m_GroupVsOptions.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        #region Observable properties

        /// <summary>
        /// The setter raises PropertyChanged even when the value is unchanged. The change handler
        /// and InitializeToCurrentModel assign all eight ticks, so every box refreshes.
        /// </summary>
        public bool PnlAChecked
        {
            get
            {
                return m_PnlAChecked;
            }
            set
            {
                m_PnlAChecked = value;
                RaisePropertyChanged("PnlAChecked");
            }
        }


        public bool PnlBChecked
        {
            get
            {
                return m_PnlBChecked;
            }
            set
            {
                m_PnlBChecked = value;
                RaisePropertyChanged("PnlBChecked");
            }
        }

        public bool AssessmentMethodChecked
        {
            get
            {
                return m_AssessmentMthdChecked;
            }
            set
            {
                m_AssessmentMthdChecked = value;
                RaisePropertyChanged("AssessmentMethodChecked");
            }
        }

        public bool PnlNetThicknessChecked
        {
            get
            {
                return m_PnlNetThicknessChecked;
            }
            set
            {
                m_PnlNetThicknessChecked = value;
                RaisePropertyChanged("PnlNetThicknessChecked");
            }
        }

        public bool AlwBlkUtilFacsChecked
        {
            get
            {
                return m_AlwBlkUtilFacsChecked;
            }
            set
            {
                m_AlwBlkUtilFacsChecked = value;
                RaisePropertyChanged("AlwBlkUtilFacsChecked");
            }
        }

        public bool AlwBlkUtilFacsdChecked
        {
            get
            {
                return m_AlwBlkUtilFacsdChecked;
            }
            set
            {
                m_AlwBlkUtilFacsdChecked = value;
                RaisePropertyChanged("AlwBlkUtilFacsdChecked");
            }
        }

        public bool FlongChecked
        {
            get
            {
                return m_FlongChecked;
            }
            set
            {
                m_FlongChecked = value;
                RaisePropertyChanged("FlongChecked");
            }
        }

        public bool StfEndTypeChecked
        {
            get
            {
                return m_StfEndTypeChecked;
            }
            set
            {
                m_StfEndTypeChecked = value;
                RaisePropertyChanged("StfEndTypeChecked");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The model's GroupVsOptions is enumerated through a ToList snapshot because the
        /// dictionary is cleared and refilled afterwards.
        /// </summary>
        private void PnlACmdExecuted(object param)
        {
            // Applies the current tick to each clicked group. The per-group options are
            // class instances fetched through the indexer, so the change lands in the dictionary.
            // The loop below sets the same flag on the entries already in GroupVsOptions only
            // for the clicked groups; the other groups keep their own ticks.
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].PnlA = PnlAChecked);

            // tempDict rebuilds the model's option map with the same instances and keys, with the
            // tick applied to clicked groups.
            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.PnlA = PnlAChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            // The rebuild keeps only ids present in the model's Groups. Example: the model holds
            // options for 5 and 7, Groups is [5], and 7 is clicked. 7's flag is set, but only 5's
            // entry survives; 7's tick remains in m_GroupVsOptions only.
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanPnlACmdExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// Same steps as the PnlA handler, applied to PnlB: the working map is updated, then the
        /// model's map is rebuilt and filtered by Groups.
        /// </summary>
        private void PnlBCmdExecuted(object param)
        {
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].PnlB = PnlBChecked);

            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.PnlB = PnlBChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanPnlBCmdExecute(object param)
        {
            return true;
        }


        /// <summary>
        /// Same steps as the PnlA handler, applied to the assessment-method flag.
        /// </summary>
        private void AssessmentMethodCmdExecuted(object param)
        {
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].AssessmentMethod = AssessmentMethodChecked);

            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.AssessmentMethod = AssessmentMethodChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanAssessmentMethodCmdExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// Same steps as the PnlA handler, applied to PnlNetThickness.
        /// </summary>
        private void PnlNetThicknessCmdExecuted(object param)
        {
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].PnlNetThickness = PnlNetThicknessChecked);

            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.PnlNetThickness = PnlNetThicknessChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanPnlNetThicknessCmdExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// Same steps as the PnlA handler, applied to AlwBlkUtilFacs.
        /// </summary>
        private void AlwBlkUtilFacsCmdExecuted(object param)
        {
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].AlwBlkUtilFacs = AlwBlkUtilFacsChecked);

            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.AlwBlkUtilFacs = AlwBlkUtilFacsChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanAlwBlkUtilFacsCmdExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// Same steps as the PnlA handler, applied to AlwBlkUtilFacsd.
        /// </summary>
        private void AlwBlkUtilFacsdCmdExecuted(object param)
        {
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].AlwBlkUtilFacsd = AlwBlkUtilFacsdChecked);

            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.AlwBlkUtilFacsd = AlwBlkUtilFacsdChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanAlwBlkUtilFacsdCmdExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// Same steps as the PnlA handler, applied to Flong.
        /// </summary>
        private void FlongCmdExecuted(object param)
        {
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].Flong = FlongChecked);

            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.Flong = FlongChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanFlongCmdExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// Same steps as the PnlA handler, applied to StfEndType.
        /// </summary>
        private void StfEndTypeCmdExecuted(object param)
        {
            CurrentClickedGroups.ToList().ForEach(x => m_GroupVsOptions[x.GroupNodeID].StfEndType = StfEndTypeChecked);

            ReportPanelAttrOptionsPerGroup groupOptions = new ReportPanelAttrOptionsPerGroup();
            Dictionary<int, ReportPanelAttrOptionsPerGroup> tempDict = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();

            foreach (var rptGrp in m_ReportPnlAttributeOptionsModel.GroupVsOptions.ToList())
            {
                groupOptions = rptGrp.Value;
                if (CurrentClickedGroups.Any(x => x.GroupNodeID == rptGrp.Key))
                    groupOptions.StfEndType = StfEndTypeChecked;
                tempDict.Add(rptGrp.Key, groupOptions);
            }
            m_ReportPnlAttributeOptionsModel.GroupVsOptions.Clear();
            tempDict.Where(kvp => m_ReportPnlAttributeOptionsModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => m_ReportPnlAttributeOptionsModel.GroupVsOptions.Add(x.Key, x.Value));

        }

        private bool CanStfEndTypeCmdExecute(object param)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// The panel-attribute part of the report options. ReportModel exposes it, and Save writes
        /// Groups, GroupMap and GroupVsOptions back into it.
        /// </summary>
        private ReportPanelAttributeOptions m_ReportPnlAttributeOptionsModel;
        /// <summary>
        /// Working map from group id to that group's eight flags. It covers every node in the
        /// current tree plus all stored ids, and shares the option instances with the model, so
        /// changes to one appear in the other.
        /// </summary>
        private Dictionary<int, ReportPanelAttrOptionsPerGroup> m_GroupVsOptions;

        /// <summary>
        /// Backing fields for the eight tick properties. Each holds the shared value shown for the
        /// clicked groups, not a per-group value.
        /// </summary>
        bool m_PnlAChecked;
        bool m_PnlBChecked;
        bool m_AssessmentMthdChecked;
        bool m_PnlNetThicknessChecked;
        bool m_AlwBlkUtilFacsChecked;
        bool m_AlwBlkUtilFacsdChecked;
        bool m_FlongChecked;
        bool m_StfEndTypeChecked;
    }
}
