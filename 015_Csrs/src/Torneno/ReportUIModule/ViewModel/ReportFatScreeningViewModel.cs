/*
 * Edits the fatigue screening report options: which element groups the report covers, and a
 * show-elements flag for each group. Each navigation rebuilds the ticked groups and a local
 * id-to-flag dictionary from the stored screening model, then writes them back. When it writes the
 * groups back, it keeps only the innermost group of any ticked parent-child chain. The Show
 * Elements command applies the checkbox value to the ticked groups. The checkbox is recomputed
 * from the top-level tree groups whenever the saved group list is rebuilt, and Save and navigation
 * both go through that same rebuilding step.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using System.Collections.Specialized;


namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportFatScreeningViewModel : ReportBaseViewModel
    {
        public ReportFatScreeningViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            Header = "Fatigue Screening Report Options";
            this.UnityContainer = unityContainer;
            this.m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            //Report Command bindings
            this.ShowElementsCmd = new DelegateCommand(this.ShowElementsExecute);

            //Initializes the current view according to the model
            InitializeToCurrentModel();
            // Will be set to false for the first time when there is no group is clicked
            ShowElementsChecked = false;
        }

        /// <summary>
        /// Working copy of the show-elements flag for every group id in the tree, defaulting to
        /// false; only entries for saved groups are copied into the model.
        /// </summary>
        private Dictionary<int, bool> m_GroupVsOptions;
        /// <summary>
        /// Taken from the report options in InitializeToCurrentModel, so it is replaced on every
        /// navigation.
        /// </summary>
        private ReportFtScreeningModel m_ReportFtScrnModel;

        /// <summary>
        /// Command property for Show Elements button
        /// </summary>
        public DelegateCommand ShowElementsCmd { get; private set; }

        private bool m_showElements;

        public bool ShowElementsChecked
        {
            get
            {
                return m_showElements;
            }
            set
            {
                m_showElements = value;
                OnPropertyChanged("ShowElementsChecked");
            }
        }
        protected override ReportBaseModel ReportModel
        {
            get
            {
                return m_ReportFtScrnModel;
            }
        }
        public bool WorstLoadCaseChecked
        {
            get; set;
        }
        private void ShowElementsExecute()
        {
            // The dictionary indexer adds an entry for a clicked group that is not yet present
            // instead of throwing.
            CurrentClickedGroups.ToList().ForEach(x => { m_GroupVsOptions[x.Id] = this.ShowElementsChecked; });
            m_ReportFtScrnModel.GroupVsOptions.Clear();
            // Each saved group receives the current checkbox value rather than its own stored
            // flag, so after this runs the model's options are either all true or all false.
            m_GroupVsOptions.Where(kvp => m_ReportFtScrnModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => { m_ReportFtScrnModel.GroupVsOptions.Add(x.Key, this.ShowElementsChecked); });
        }

        /// <summary>
        /// A method to be called whenever the view is about to be rendered
        /// This method is part of INavigationAware implementation that allows us to
        /// perform tasks just before the view is rendered.
        /// </summary>
        /// <param name="navigationContext">Contains the parameter passed in the RequestNavigate of RegionManager</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeToCurrentModel();
            base.OnNavigatedTo(navigationContext);

            // Runs after the model reload so the saved group list matches the clicked groups, and
            // it refreshes the checkbox before the group options are copied.
            UpdateFatiueScrnChanges();
            //update group option if a user selects a new group.
            UpdateGroupOptions();
        }

        private void UpdateGroupOptions()
        {
            m_ReportFtScrnModel.GroupVsOptions.Clear();
            // Unlike the command, this keeps each saved group's own flag from the local
            // dictionary.
            m_GroupVsOptions.Where(kvp => m_ReportFtScrnModel.Groups.Contains(kvp.Key)).ToList().ForEach(x => { m_ReportFtScrnModel.GroupVsOptions.Add(x.Key, x.Value); });
        }
        public override void Save(object arg)
        {
            UpdateFatiueScrnChanges();
        }
        private void UpdateFatiueScrnChanges()
        {
            m_ReportFtScrnModel.Groups.Clear();
            // A clicked group counts as a parent when any group below it is also clicked; for
            // example, with A and its child A1 both clicked, A is dropped and only A1's id is
            // saved.
            List<GroupNodeModel> parentGroups = this.CurrentClickedGroups.Where(g => g.RecurseCollection().Any(c => this.CurrentClickedGroups.Contains(c)))
                                                                             .ToList();
                               
            var innermostGroups = this.CurrentClickedGroups.ToList().Except(parentGroups);
            m_ReportFtScrnModel.Groups.AddRange(innermostGroups.Select(x => x.Id));
            // Null event arguments are enough here because the handler only reads the dictionary
            // and the tree.
            this.CurrentClickedGroups_CollectionChanged(this, null);
        }

        protected override void CurrentClickedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // True only when every top-level tree group is flagged, and true for an empty tree.
            // The indexer throws for an id missing from the dictionary, which
            // InitializeToCurrentModel prevents by adding every tree group.
            ShowElementsChecked = GroupTreeData.ToList().All(x => m_GroupVsOptions[x.Id]);
        }

        protected override void InitializeToCurrentModel()
        {
            SetSelections();

            m_ReportFtScrnModel = m_ReportOptionsModel.FtScrnModel;
            // Rebuilt from scratch so flags from a previously loaded model do not carry over.
            m_GroupVsOptions = new Dictionary<int, bool>();
            m_GroupVsOptions.Clear();

            // Every node below each root, plus the roots themselves.
            List<GroupNodeModel> groupList = GroupTreeData.SelectMany(n => n.RecurseCollection()).Concat(GroupTreeData).ToList();

            IEnumerable<GroupNodeModel> filteredGroupList = groupList.Where(node => m_ReportFtScrnModel.Groups.Contains(node.Id));
            List<GroupNodeModel> filteredGroups = CombineLeafNodesWithParents(GroupTreeData, filteredGroupList).ToList();

            CurrentClickedGroups = new ObservableCollection<GroupNodeModel>(filteredGroups);
            m_ReportFtScrnModel.GroupVsOptions.ToList().ForEach(x => { m_GroupVsOptions.Add(x.Key, x.Value); });
            // Stored flags are copied first so they take priority; every remaining tree group,
            // even one listed more than once, gets a single false entry.
            groupList.ForEach(x => { if (!m_GroupVsOptions.Keys.Contains(x.Id)) { m_GroupVsOptions.Add(x.Id, false); } });
        }

        public override void Validate()
        {
            string newline = System.Environment.NewLine;

            this.ValidationMessage = string.Empty;
            StringBuilder validMsg = new StringBuilder();

            // Verify if there is no group selected

            if (this.CurrentClickedGroups.Count() == 0 && this.m_ReportFtScrnModel.IsSelectedForReport)
            {
                validMsg.Append("You have not selected any group for Fatigue Screening Report.");
            }

            ValidationMessage = validMsg.ToString();
        }
        
        protected override List<string> Available_Groups
        {
            get
            {
                return new List<string> { "Fatigue Screening" };
            }
        }

    }

}
