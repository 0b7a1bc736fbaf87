/*
 * Keeps the fine mesh screening report options in step with the UI: which groups are reported, a
 * per-group show-elements flag, the chosen load cases and the worst load case flag.
 * InitializeToCurrentModel runs on construction and on every navigation. It rebuilds the state
 * from the saved FMScrnModel: it reselects the saved groups, fills a flag cache covering the whole
 * group tree and loads the available load cases. The commands and the load case dialog callback
 * then write user choices back into that model. Save keeps only the innermost selected groups, and
 * the flag cache is then filtered down to those groups in the model's own GroupVsOptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text;

using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.ReportUIModule.View;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportFMScreeningViewModel : ReportBaseViewModel
    {
        #region constructors

        public ReportFMScreeningViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            Header = "Fine Mesh Screening Report Options";
            UnityContainer = unityContainer;
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>( "Root" );
            
            ShowElementsChecked = true;
            ShowElementsCmd        = new DelegateCommand(ShowElementsExecute);
            WorstLoadCaseCmd       = new DelegateCommand(WorstLoadCaseExecute, CanWorstLoadCaseExecute);
            OpenLDCSelectionCmd    = new DelegateCommand(OpenLDCSelectionExecute);
           
            // Passed to the load case dialog, which calls it back with the chosen load case IDs.
            this.m_loadCaseDetailsCallBack = new Action<object>(this.GetSelectedLoadCaseList);

            // Builds the model, group and load-case state at construction, so the commands and
            // CanWorstLoadCaseExecute do not start on null collections.
            this.InitializeToCurrentModel();
        } 

        #endregion

        #region properties

        public bool ShowElementsChecked
        {
            get { return m_showElements; }
            set
            {
                m_showElements = value;
                OnPropertyChanged("ShowElementsChecked");
            }
        }

        /// <summary>
        /// Stays null until InitializeToCurrentModel assigns m_ReportFMScrnModel.
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get { return m_ReportFMScrnModel; }
        }

        public ObservableCollection<LoadCase> SelectedLoadCases
        {
            get { return m_SelectedLoadCases; }
            set
            {
                m_SelectedLoadCases = value;
                OnPropertyChanged("SelectedLoadCases");
            }
        }
        
        /// <summary>
        /// Plain property with no change notification; WorstLoadCaseExecute copies it into the
        /// model.
        /// </summary>
        public bool WorstLoadCaseChecked { get; set; }
        #endregion 

        #region Command

        public DelegateCommand ShowElementsCmd { get; private set; }
        public DelegateCommand WorstLoadCaseCmd { get; private set; }
        public DelegateCommand OpenLDCSelectionCmd { get; private set; }
        
        #endregion
       
        #region methods
        /// <summary>
        /// The indexer assignment adds or overwrites the flag for each clicked group. The model
        /// dictionary is then rebuilt with only the groups in its Groups list. Example: groups 5
        /// and 7 clicked, Groups = {5}, so the model keeps only 5.
        /// </summary>
        private void ShowElementsExecute()
        {
            List<GroupNodeModel> clickedGroups = CurrentClickedGroups.ToList();
            clickedGroups.ForEach(x => m_GroupVsOptions[x.ID] = ShowElementsChecked);
            m_ReportFMScrnModel.GroupVsOptions.Clear();
            m_GroupVsOptions.Where(kvp => m_ReportFMScrnModel.Groups.Contains(kvp.Key))
                            .ToList()
                            .ForEach(x => m_ReportFMScrnModel.GroupVsOptions.Add(x.Key, x.Value));
        }

        private void WorstLoadCaseExecute()
        {
            m_ReportFMScrnModel.WorstLoadCase = WorstLoadCaseChecked;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true when more than one load case is
        /// selected, or when none is selected but load cases exist. Example: 1 selected gives
        /// false; 0 selected with 3 available gives true, because an empty selection stands for all
        /// of them.
        /// </summary>
        private bool CanWorstLoadCaseExecute()
        {
            return m_SelectedLoadCases.Count > 1 || 
                   !m_SelectedLoadCases.Any() && 
                   (m_AllLoadcases.Any());
        }
        /// <summary>
        /// Applies the same filter as ShowElementsExecute. Save calls it after replacing Groups, so
        /// flags for groups that are no longer saved are dropped.
        /// </summary>
        private void UpdateGroupOptions()
        {
            m_ReportFMScrnModel.GroupVsOptions.Clear();
            m_GroupVsOptions.Where(kvp => m_ReportFMScrnModel.Groups.Contains(kvp.Key))
                            .ToList()
                            .ForEach(x=>m_ReportFMScrnModel.GroupVsOptions.Add(x.Key, x.Value)
                                    );
        }
        private void OpenLDCSelectionExecute()
        {
            ILoadCaseView view = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>( "LoadCaseDetailsView" );
            // The dialog receives the model's current IDs and reports the new choice through
            // m_loadCaseDetailsCallBack.
            view.ShowLoadCaseDetails( m_ReportFMScrnModel.LoadCases, true, false, m_loadCaseDetailsCallBack, false, true );
            RefreshData();
            OpenLDCSelectionCmd.RaiseCanExecuteChanged(); 
        }

        public override void Save(object arg)
        {
            m_ReportFMScrnModel.Groups.Clear();
            // A selected group counts as a parent when any group in its RecurseCollection is also
            // selected. Example: parent P and its child C both selected, so only C is saved; P
            // selected alone is saved.
            var parentGroups = from g in SelectedGroups
                            where g.RecurseCollection().Any(c => SelectedGroups.Contains(c))
                            select g;

            var innermostGroups = SelectedGroups.ToList().Except(parentGroups);
            m_ReportFMScrnModel.Groups.AddRange(innermostGroups.Select(x => x.ID));
            UpdateGroupOptions();
        }

        /// <summary>
        /// A null param leaves both the model and the selection unchanged. Otherwise the model's
        /// IDs are replaced in the order given. IDs with no match in m_AllLoadcases are kept in the
        /// model but left out of SelectedLoadCases.
        /// </summary>
        private void GetSelectedLoadCaseList(object param)
        {
            if (param != null)
            {
                m_ReportFMScrnModel.LoadCases.Clear();
                m_ReportFMScrnModel.LoadCases.AddRange((param as List<int>));
                m_SelectedLoadCases.Clear();
                List<LoadCase> selectedLoadCases = new List<LoadCase>();
                if (m_ReportFMScrnModel.LoadCases.Count > 0)
                {
                    foreach (int iLoadCaseID in m_ReportFMScrnModel.LoadCases)
                    {
                        LoadCase loadCase = m_AllLoadcases.FirstOrDefault(p => p.LoadCaseID.Value == iLoadCaseID);
                        if (loadCase != null)
                        {
                            selectedLoadCases.Add(loadCase);
                        }
                    }
                    m_SelectedLoadCases.AddRange(selectedLoadCases);
                }
            }
        }

        protected override void CurrentClickedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The checkbox shows checked only when every clicked group is flagged. With no clicked
            // groups, All returns true.
            ShowElementsChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.ID]);
        }

        #endregion
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeToCurrentModel();

            base.OnNavigatedTo(navigationContext);
        }
        #region Initializations
        protected override void InitializeToCurrentModel()
        {
            // This runs before SetSelections, so later code can rely on the collection not
            // being null.
            SelectedLoadCases = new ObservableCollection<LoadCase>();
            this.SetSelections();
            m_ReportFMScrnModel = m_ReportOptionsModel.FMScrnModel;

            m_GroupVsOptions = new Dictionary<int, bool>();
            m_GroupVsOptions.Clear();

           // Lists every node below each root, then the roots themselves at the end.
           List<GroupNodeModel> AllGroupsFlattened = (from n in GroupTreeData 
                                            from m in n.RecurseCollection() 
                                            select m).Concat(GroupTreeData)
                                                     .ToList();
           
            var ReportGroups = from node in AllGroupsFlattened
                               where m_ReportFMScrnModel.Groups.Contains(node.ID)
                               select node;
            var ReportGroupList = CombineLeafNodesWithParents(GroupTreeData, ReportGroups).ToList();

           
            UpdateSelectedGroups(ReportGroupList);
            // Saved flags go in first and win; every other group in the tree defaults to false.
            m_ReportFMScrnModel.GroupVsOptions.ToList().ForEach(x => m_GroupVsOptions.Add(x.Key, x.Value));
            AllGroupsFlattened.ForEach(x =>
                                       {
                                           if (!m_GroupVsOptions.Keys.Contains(x.ID))
                                           { 
                                               m_GroupVsOptions.Add(x.ID, false); 
                                           }
                                       });
                        
            // The checkbox always starts unchecked here, whatever flags were saved.
            ShowElementsChecked = false;
            
            m_SelectedLoadCases.Clear();
            // The readonly list is reused, so it is cleared before it is refilled from
            // LoadCaseControl.
            this.m_AllLoadcases.Clear();
            LoadCaseControlModel lcSet = LoadCaseControl;
            if ( lcSet != null )
            {
                m_AllLoadcases.AddRange( lcSet.LoadCases );

                if ( m_AllLoadcases.Any() )
                {
                    List<LoadCase> savedLoadCases = null;
                    // If IDs were saved, only the matching load cases are selected. Otherwise
                    // every available ID is written into the model and the selection stays empty.
                    // Example: load cases 1, 2, 3 with none saved give model LoadCases {1, 2, 3}
                    // and SelectedLoadCases empty.
                    if ( m_ReportFMScrnModel.LoadCases.Count > 0 )
                    {
                        savedLoadCases = m_AllLoadcases.Where( lc => m_ReportFMScrnModel.LoadCases.Contains( lc.LoadCaseID.Value ) ).ToList( );
                        this.SelectedLoadCases = new ObservableCollection<LoadCase>( savedLoadCases );
                    }
                    else
                    {
                        foreach ( LoadCase lc in m_AllLoadcases )
                        {
                            m_ReportFMScrnModel.LoadCases.Add( lc.LoadCaseID.Value );
                        }
                    }
                }
            }
            // Resets the model's worst load case flag to true on every initialization, replacing
            // any saved value; WorstLoadCaseChecked is not changed.
            m_ReportFMScrnModel.WorstLoadCase = true;
        }
        #endregion
        public override void Validate()
        {
            string newLine = Environment.NewLine;
            Header = string.Empty;
            StringBuilder messages = new StringBuilder();
            // The group message appears only when neither the UI selection nor the saved model has
            // any group.
            if (!SelectedGroups.Any() && !m_ReportFMScrnModel.Groups.Any())
            {
                messages.Append( "You have not selected any group for Fine Mesh Screening Report.");
            }
            if (!m_AllLoadcases.Any())
            {
                // The newline is always added, so when only this message applies the text starts
                // with a line break.
                messages.Append( newLine );
                messages.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0004"));
            }
            // Header is reused to carry the validation messages; it is empty when there is
            // nothing to report.
            Header = messages.ToString();
        }

        #region propertiesAndProperties
        /*Using the member so that it can be overridden in different reports, if want a dynamic list*/
        protected override List<string> Available_Groups
        {
            // A new single-entry list is built on each read.
            get { return new List<string>() { "Fine Mesh Screening" }; }
        }  
        #endregion

        private readonly List<LoadCase> m_AllLoadcases = new List<LoadCase>();
        private ObservableCollection<LoadCase> m_SelectedLoadCases;
        /// <summary>
        /// Holds a show-elements flag for every group ID in the tree, so values survive while
        /// groups are deselected. The model dictionary keeps only saved groups.
        /// </summary>
        private Dictionary<int, bool> m_GroupVsOptions;
        private ReportFMScreeningModel m_ReportFMScrnModel;
        private bool m_showElements;
        private Action<object> m_loadCaseDetailsCallBack;
    }
}
