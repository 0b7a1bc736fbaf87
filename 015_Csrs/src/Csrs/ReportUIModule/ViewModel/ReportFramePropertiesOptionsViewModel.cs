/*
 * Backs a report page that picks frame section groups from a tree and keeps three on/off options
 * per group: include frame properties, shear flow and bulkhead frame. InitializeToCurrentModel
 * loads the saved selection and options from the report options model into m_GroupVsOptions and
 * gives every other tree node all-false defaults. When the clicked groups change, each checkbox
 * shows whether all clicked groups have that option set. The three commands copy a checkbox value
 * onto the clicked groups and rebuild the model's Options. Save writes only the innermost selected
 * groups and their options back to the model.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportFramePropertiesOptionsViewModel : ReportBaseViewModel
    {
        #region Private

        private ReportFrameInfoOptions m_ReportFrameInfoOptionsModel;
        /// <summary>
        /// Keyed by each node's GetSubNodeNameForReport name. The entries are reference objects,
        /// because the commands assign through the indexer, so the model's Options share these same
        /// instances after each rebuild.
        /// </summary>
        private Dictionary<string, ReportFrameOptionsPerGroup> m_GroupVsOptions;
        private bool m_IncludeFramePropertiesChecked;
        private bool m_ShearFlowChecked;
        private bool m_BulkheadFrameChecked;
        #endregion

        #region Constructor

        public ReportFramePropertiesOptionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer) : base(regionManager, eventAggregator, unityContainer)
        {
            this.m_GroupVsOptions = new Dictionary<string, ReportFrameOptionsPerGroup>();

            this.IncludeFramePropertiesCmd = new DelegateCommand<object>(IncludeFramePropertiesCmdExecuted, CanIncludeFramePropertiesCmdExecute);
            this.ShearFlowCmd = new DelegateCommand<object>(ShearFlowCmdExecuted, CanShearFlowCmdExecute);
            this.BulkHeadFrameCmd = new DelegateCommand<object>(BulkHeadFrameCmdExecuted, CanBulkHeadFrameCmdExecute);
            this.SetSelections();
        }


        #endregion

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.SetSelections();
            base.OnNavigatedTo(navigationContext);
        }

        protected override void InitializeToCurrentModel()
        {
            this.SetSelections();
            this.m_GroupVsOptions.Clear();
            // The frame options model stays null until this runs, so ReportModel and the commands
            // depend on this load happening first.
            this.m_ReportFrameInfoOptionsModel = this.m_ReportOptionsModel.FrameInfoOptions;
            // Collects the descendants of every root and then the roots themselves, so top-level
            // groups can also match a saved name.
            var nodes = this.GroupTreeData.SelectMany(n => n.RecurseCollection()).Concat(this.GroupTreeData).ToList();
            var checkedNodes = from node in nodes
                where this.m_ReportFrameInfoOptionsModel.SelectedGroups.Contains(node.GetSubNodeNameForReport())
                select node;

            // Widens the saved names, which Save stores as innermost groups only, back into a tree
            // selection that includes their parents.
            var clickedNodes = this.CombineLeafNodesWithParents(this.GroupTreeData, checkedNodes).ToList();
            this.UpdateSelectedGroups(clickedNodes);

            // The Clear above ensures these Adds never meet a key left from an earlier load.
            this.m_ReportFrameInfoOptionsModel.Options.ToList().ForEach(x => 
                                                        this.m_GroupVsOptions.Add(x.Key, x.Value));

            // Every node gets an entry, so the lookups in CurrentClickedGroups_CollectionChanged
            // and the commands find a key for any clicked node in the tree; a clicked node without
            // one would throw KeyNotFoundException.
            nodes.ForEach(x =>
                {
                    if (!this.m_GroupVsOptions.Keys.Contains(x.GetSubNodeNameForReport()))
                    {
                        this.m_GroupVsOptions.Add(x.GetSubNodeNameForReport(), new ReportFrameOptionsPerGroup()
                        {
                            IncludeFrameProperties = false,
                            ShearFlow = false,
                            BulkHeadFrame = false
                        });
                    }
                });

            this.IncludeFramePropertiesChecked = false;
            this.ShearFlowChecked = false;
            this.BulkHeadFrameChecked = false;
        }

        public override void Validate()
        {
            // Passes when at least one group is selected; otherwise the message for code GRP0006
            // is shown.
            bool atleastOneItemHasToBeSelected = this.SelectedGroups.Any();
            if (!atleastOneItemHasToBeSelected)
            {
                this.ValidationMessage = CsrsFrameworkHelper.GetErrorMessage("GRP0006");
                return;
            }

            this.ValidationMessage = string.Empty;
        }

        #region Properties

        protected override ReportBaseModel ReportModel
        {
            get { return this.m_ReportFrameInfoOptionsModel; }
        }

        protected override List<string> Available_Groups
        {
            // A new one-item list is built on every read.
            get { return new List<string>() { "2D Frame Sections" }; }
        }


        protected override void CurrentClickedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // All returns true on an empty sequence, so clearing the clicked groups leaves every
            // checkbox checked. Example: clicked A (flag true) and B (flag false) gives false, and
            // clicked A alone gives true.
            this.IncludeFramePropertiesChecked = this.CurrentClickedGroups.All(x => this.m_GroupVsOptions[x.GetSubNodeNameForReport()].IncludeFrameProperties);
            this.ShearFlowChecked = this.CurrentClickedGroups.All(x => this.m_GroupVsOptions[x.GetSubNodeNameForReport()].ShearFlow);
            this.BulkHeadFrameChecked = this.CurrentClickedGroups.All(x => this.m_GroupVsOptions[x.GetSubNodeNameForReport()].BulkHeadFrame);
        }
        #endregion


        #region Command Execution

        public override void Save(object arg)
        {
            this.m_ReportFrameInfoOptionsModel.SelectedGroups.Clear();
            // A selected group counts as a parent when any of its descendants is also selected.
            // Example: with group G and its child H both selected, G is dropped and only H's name
            // is saved.
            var parentGroups = this.SelectedGroups.Where(g =>
            {
                var children = g.RecurseCollection();
                return children.Any(c => this.SelectedGroups.Contains(c));
            }).ToList();
            var innermostGroups = this.SelectedGroups.ToList().Except(parentGroups).ToList();
            this.m_ReportFrameInfoOptionsModel.SelectedGroups.AddRange(innermostGroups.Select(x => x.GetSubNodeNameForReport()));
            this.m_ReportFrameInfoOptionsModel.Options.Clear();
            // Options keeps only entries whose names were just saved, so options for unselected
            // groups stay in m_GroupVsOptions but leave the model.
            this.m_GroupVsOptions.Where(kvp => m_ReportFrameInfoOptionsModel.SelectedGroups.Contains(kvp.Key)).ToList().ForEach(x => this.m_ReportFrameInfoOptionsModel.Options.Add(x.Key, x.Value));
        }

        #region Command Registrations

        public DelegateCommand<object> IncludeFramePropertiesCmd { get; private set; }
        public DelegateCommand<object> ShearFlowCmd { get; private set; }
        public DelegateCommand<object> BulkHeadFrameCmd { get; private set; }
        #endregion

        #region Individual Command Implementations

        private void IncludeFramePropertiesCmdExecuted(object param)
        {
            // Reads IncludeFramePropertiesChecked, so the property must already hold the new
            // checkbox state when the command runs.
            this.CurrentClickedGroups.ToList().ForEach(x => this.m_GroupVsOptions[x.GetSubNodeNameForReport()].IncludeFrameProperties = this.IncludeFramePropertiesChecked);
            this.m_ReportFrameInfoOptionsModel.Options.Clear();
            // Filters by the model's SelectedGroups, which only Save changes, so Options follows
            // the last saved selection rather than the current tree selection.
            this.m_GroupVsOptions.Where(kvp => m_ReportFrameInfoOptionsModel.SelectedGroups.Contains(kvp.Key)).ToList().ForEach(x => this.m_ReportFrameInfoOptionsModel.Options.Add(x.Key, x.Value));
        }
        private bool CanIncludeFramePropertiesCmdExecute(object param)
        {
            return true;
        }

        private void ShearFlowCmdExecuted(object param)
        {
            var groupOptions = new ReportFrameOptionsPerGroup();
            Dictionary<string, ReportFrameOptionsPerGroup> groupNameVsOptions = new Dictionary<string, ReportFrameOptionsPerGroup>();
            foreach (var kvp in this.m_GroupVsOptions.ToList())
            {
                // groupOptions refers to the same object held in m_GroupVsOptions, so setting
                // ShearFlow here also updates the shared dictionary, and the new dictionary holds
                // the same instances.
                groupOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GetSubNodeNameForReport() == kvp.Key))
                    groupOptions.ShearFlow = this.ShearFlowChecked;
                groupNameVsOptions.Add(kvp.Key, groupOptions);
            }

            this.m_ReportFrameInfoOptionsModel.Options.Clear();

            groupNameVsOptions.Where(kvp => m_ReportFrameInfoOptionsModel.SelectedGroups.Contains(kvp.Key)).ToList().ForEach(x => this.m_ReportFrameInfoOptionsModel.Options.Add(x.Key, x.Value));
        }

        private bool CanShearFlowCmdExecute(object param)
        {
            return true;
        }

        private void BulkHeadFrameCmdExecuted(object param)
        {
            // Works like the other two commands: BulkHeadFrame is set from BulkHeadFrameChecked
            // for each clicked group, then the model's Options are rebuilt.
            this.CurrentClickedGroups.ToList().ForEach(x => this.m_GroupVsOptions[x.GetSubNodeNameForReport()].BulkHeadFrame = this.BulkHeadFrameChecked);
            this.m_ReportFrameInfoOptionsModel.Options.Clear();
            this.m_GroupVsOptions.Where(kvp => m_ReportFrameInfoOptionsModel.SelectedGroups.Contains(kvp.Key)).ToList().ForEach(x => this.m_ReportFrameInfoOptionsModel.Options.Add(x.Key, x.Value));
        }

        private bool CanBulkHeadFrameCmdExecute(object param)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// The setter only stores the value and raises change notification; group options change
        /// only when IncludeFramePropertiesCmd runs.
        /// </summary>
        public bool IncludeFramePropertiesChecked
        {
            get { return this.m_IncludeFramePropertiesChecked; }
            set
            {
                this.m_IncludeFramePropertiesChecked = value;
                // The name string must match the property name exactly, or bound views will not
                // refresh.
                OnPropertyChanged("IncludeFramePropertiesChecked");
            }
        }

        public bool ShearFlowChecked
        {
            get { return this.m_ShearFlowChecked; }
            set
            {
                this.m_ShearFlowChecked = value;
                OnPropertyChanged("ShearFlowChecked");
            }
        }

        public bool BulkHeadFrameChecked
        {
            get { return this.m_BulkheadFrameChecked; }
            set
            {
                this.m_BulkheadFrameChecked = value;
                OnPropertyChanged("BulkHeadFrameChecked");
            }
        }

        #endregion

    }
}
