using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.ReportUIModule.View;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportColumnBucklingViewModel : ReportBaseViewModel
    {
        /// <summary>
        ///   Gets / sets the load cases associated with the current Column Buckling Check Report.
        /// </summary>
        private ObservableCollection<LoadCase> m_SelectedLoadCases;
        public ObservableCollection<LoadCase> SelectedLoadCases
        {
            get { return m_SelectedLoadCases; }
            set {
                m_SelectedLoadCases = value;
                this.RaisePropertyChanged("SelectedLoadCases");
            }
        }

        Dictionary<string, bool> m_GroupVsOptions;
        ReportColumnBucklingModel m_ReportClmnBucklingModel;
        /// <summary>
        /// Gets the ReportModel underlying this viewmodel
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get { return m_ReportClmnBucklingModel; }
        }

        List<LoadCase> m_AllLoadcases = new List<LoadCase>();

        public Boolean WorstLoadCaseChecked { get; set; }
        bool m_columnModel;
        public bool ColumnModelChecked
        {
            get { return m_columnModel; }
            set
            {
                m_columnModel = value;
                RaisePropertyChanged("ColumnModelChecked");
            }
        }

        /// <summary>
        /// Gets the command to be fired when Column Model check box is checked
        /// </summary>
        public DelegateCommand ColumnModelCmd { get; private set; }
        /// <summary>
        /// Gets the command to be fired when Worst Load Case radio button is clicked
        /// </summary>
        public DelegateCommand WorstLoadCaseCmd { get; private set; }
        /// <summary>
        /// Gets the command to be fired when the open load case selection button is clicked
        /// </summary>
        public DelegateCommand OpenLDCSelectionCmd { get; private set; }

        private Action<object> m_loadCaseDetailsCallBack;
        private string m_LDCName;

        /// <summary>
        /// Whether the report is for beam columns; a report without groups is then invalid.
        /// </summary>
        public bool IsBeamColumnsString { get; set; }

        #region Initialization
        /// <summary>
        /// Initializes the new instance of ReportColumnBucklingViewModel class
        /// </summary>
        /// <param name="regionManager">The instance of region manager</param>
        /// <param name="eventAggregator">The event aggregator instance</param>
        /// <param name="unityContainer">The unity container instance</param>
        public ReportColumnBucklingViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IUnityContainer unityContainer) : base(regionManager, eventAggregator, unityContainer)
        {
            Header = "Column Buckling Report Options";
            UnityContainer = unityContainer;
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            this.IsBeamColumnsString = true;
            ColumnModelCmd = new DelegateCommand(ColumnModelExecute);
            WorstLoadCaseCmd = new DelegateCommand(WorstLoadCaseExecute, CanWorstLoadCaseExecute);
            OpenLDCSelectionCmd = new DelegateCommand(OpenLDCSelectionExecute);
            
            m_loadCaseDetailsCallBack = new Action<object>(GetSelectedLoadCaseList);
            SetSelections();
        }



        /// <summary>
        /// Called when the Report Option dialog gets the focus
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            SetSelections();
            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// This method is responsible or initializing the Checklist report then the user clicks the Edit option
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
            
            // A fresh collection is created before NotifyModuleSelection and the model lookups
            // run, so SelectedLoadCases is never null during initialisation.
            SelectedLoadCases = new ObservableCollection<LoadCase>();
            SetSelections();
            m_ReportClmnBucklingModel = m_ReportOptionsModel.ClmnBucklingModel;
         
            m_GroupVsOptions = new Dictionary<string, bool>();
            m_GroupVsOptions.Clear();
            
            // Both the top-level nodes and their direct children are gathered, so groups one level
            // down also get an option entry.
            var groupNodes = (from node in this.GroupTreeData.SelectMany(n => n.SubGroups).Concat(this.GroupTreeData)
                              select node).ToList();

            var availableNodes = from node in groupNodes
                                 where m_ReportClmnBucklingModel.Groups.Contains(node.strGroupName)
                                 select node;

            this.UpdateSelectedGroups(this.CombineLeafNodesWithParents(this.GroupTreeData, availableNodes).ToList());

            m_ReportClmnBucklingModel.GroupVsOptions.ToList().ForEach(x =>
            {
                m_GroupVsOptions.Add(x.Key, x.Value);
            });
            // Groups with no stored option default to false, so the lookups in ColumnModelExecute
            // and the collection-changed handler find a key. Stored options are added first and
            // win over the default.
            groupNodes.ForEach(x =>
            {
                if (!m_GroupVsOptions.Keys.Contains(x.strGroupName))
                    m_GroupVsOptions.Add(x.strGroupName, false);
            });
          
            m_columnModel = false;
            SelectedLoadCases.Clear();
            m_AllLoadcases.Clear();
            if (LoadCaseControl != null)
            {
                m_AllLoadcases.AddRange(LoadCaseControl.LoadCases);
                if (m_AllLoadcases.Any())
                {
                    List<LoadCase> loadCases = null;
                    // An empty ID list in the saved model means no earlier selection. In that case
                    // every load case ID is copied into the model, while the view list
                    // SelectedLoadCases stays empty, which CanWorstLoadCaseExecute reads as all
                    // load cases.
                    if (m_ReportClmnBucklingModel.LoadCases.Count > 0)
                    {
                        loadCases = m_AllLoadcases
                            .Where(lc => m_ReportClmnBucklingModel.LoadCases.Contains(lc.LoadCaseID.Value)).ToList();
                        SelectedLoadCases = new ObservableCollection<LoadCase>(loadCases);
                    }
                    else
                    { //Copy all load cases' in selectedLoadCases list
                        foreach (LoadCase lc in m_AllLoadcases)
                        {
                            m_ReportClmnBucklingModel.LoadCases.Add(lc.LoadCaseID.Value);
                        }
                    }
                }
            }
            

            // Worst load case is forced on every time the dialog is initialised, whatever value
            // was saved before.
            m_ReportClmnBucklingModel.WorstLoadCase = true;
        }
        #endregion Initialization

        public override void Validate()
        {
            string newLine = Environment.NewLine;
            ValidationMessage = string.Empty;
             StringBuilder msg = new StringBuilder();
            // The missing-group message is shown only when the report is for beam columns. The
            // newline is added before the load case message even when no group message precedes
            // it.
            if (!SelectedGroups.Any() && this.IsBeamColumnsString == true)
            {
                msg.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0020"));
            }
            if (!m_AllLoadcases.Any())
            {
                msg.Append(newLine);
                msg.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0004"));
            }
             ValidationMessage = msg.ToString();
        }

        #region Groups&Validating
        /// <summary>
        /// Returns the list of groups names that are eligible 
        /// for selection in this page
        /// </summary>
        protected override List<string> Available_Groups
        {
            get {
                    return new List<string>(new string[] { "Beam Column Group" });
                }
             }
        #endregion Groups

        #region Commands
        /// <summary>
        /// Handles the Open Loadcase Selection Button Click Event
        /// </summary>
        private void OpenLDCSelectionExecute()
        {
            var view = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            // The current ID list is handed to the selector so it can show the existing choice.
            // The result comes back through m_loadCaseDetailsCallBack, which is
            // GetSelectedLoadCaseList.
            view.ShowLoadCaseDetails(m_ReportClmnBucklingModel.LoadCases, true, false, m_loadCaseDetailsCallBack);

            m_LDCName = null;
            OpenLDCSelectionCmd.RaiseCanExecuteChanged();
            WorstLoadCaseCmd.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// This is the callback from the load case selector, where param is expected to be the
        /// chosen load case IDs. A null param leaves both the model and the view list unchanged.
        /// IDs with no matching load case are kept in the model but left out of the view list.
        /// </summary>
        private void GetSelectedLoadCaseList(object param)
        {
            if (param != null)
            {
                // The model's ID list is replaced before the view list is rebuilt, because the
                // rebuild reads the model's IDs.
                m_ReportClmnBucklingModel.LoadCases.Clear();
                m_ReportClmnBucklingModel.LoadCases.AddRange(param as List<Int32>);
           
                SelectedLoadCases.Clear();
                List<LoadCase> loadCases = new List<LoadCase>();
                if (m_ReportClmnBucklingModel.LoadCases.Count > 0)
                {
                    foreach (Int32 iLoadCaseID in m_ReportClmnBucklingModel.LoadCases)
                    {
                        LoadCase lc = m_AllLoadcases.Where(l => l.LoadCaseID.Value == iLoadCaseID).FirstOrDefault();
                        if (lc != null )
                        {
                            loadCases.Add(lc);
                        }
                    }
                    SelectedLoadCases.AddRange<LoadCase>(loadCases);
                }
            }
        }
        #endregion Commands

        #region SaveAndRefresh
        /// <summary>
        /// Saves the selected groups to the report model
        /// </summary>
        /// <param name="arg">The object array containing the sender object and the event arguments</param>
        /// 
        public override void Save(object arg)
        {
            m_ReportClmnBucklingModel.Groups.Clear();
            // Parents whose child groups are also selected are dropped, so only the innermost
            // selected groups are stored. For example, selecting a parent P and its child C stores
            // just C, while a lone P with no selected children is kept.
            var parentGroups = (from g in this.SelectedGroups
                                    where g.RecurseCollection().Any(c => this.SelectedGroups.Contains(c))
                                        select g).ToList();

            var innermostGroups = this.SelectedGroups.ToList().Except(parentGroups);

            
            m_ReportClmnBucklingModel.Groups.AddRange(innermostGroups.Select(x => x.strGroupName));

            // This must run after Groups is rebuilt, because it keeps options only for groups that
            // are still selected.
            UpdateGroupOptions();
        }

        private void UpdateGroupOptions()
        {
            m_ReportClmnBucklingModel.GroupVsOptions.Clear();

            m_GroupVsOptions.Where(kvp => m_ReportClmnBucklingModel.Groups.Contains(kvp.Key)).ToList()
                .ForEach(x => { m_ReportClmnBucklingModel.GroupVsOptions.Add(x.Key, x.Value); });
        }

        /// <summary>
        /// Applies the Column Model option to all the clicked groups
        /// </summary>
        private void ColumnModelExecute()
        {
            // The indexer adds a missing key as well as updating an existing one, so a clicked
            // group is recorded even if it was not seeded.
            this.CurrentClickedGroups.ToList().ForEach(x => { m_GroupVsOptions[x.strGroupName] = this.ColumnModelChecked; });
  
            m_ReportClmnBucklingModel.GroupVsOptions.Clear();
            // Every selected group in the report model is rewritten from m_GroupVsOptions, so the
            // clicked groups take the check box value and the others keep their own option.
            m_GroupVsOptions.Where(kvp => m_ReportClmnBucklingModel.Groups.Contains(kvp.Key)).ToList()
                .ForEach(x => { m_ReportClmnBucklingModel.GroupVsOptions.Add(x.Key, x.Value); });
        }

        /// <summary>
        /// Stores the Worst Load Case option in the report model
        /// </summary>
        private void WorstLoadCaseExecute()
        {
            m_ReportClmnBucklingModel.WorstLoadCase = WorstLoadCaseChecked;
        }

        private bool CanWorstLoadCaseExecute()
        {
            // Worst load case applies when more than one load case is picked. It also applies when
            // none are picked but load cases exist, meaning all are used. Exactly one selected
            // load case disables it.
            return SelectedLoadCases.Count > 1 || !SelectedLoadCases.Any() && m_AllLoadcases.Any();
        }
        #endregion

        #region GroupsCollectionChanged
        protected override void CurrentClickedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Check / uncheck the column model check box depending on whether all the groups are clicked or not
            this.ColumnModelChecked =
                this.CurrentClickedGroups.All(x => this.m_GroupVsOptions[x.strGroupName] == true);
        }  
        #endregion GroupsCollectionChanged
    }
}
