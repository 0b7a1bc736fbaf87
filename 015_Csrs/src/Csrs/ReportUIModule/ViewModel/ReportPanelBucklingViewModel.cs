/*
 * Backs the panel buckling report options screen: it keeps a checkbox state per result flag for
 * every group in the group tree, a set of load cases and a few report-wide flags, and writes them
 * into the panel buckling model taken from the shared report options. InitializeToCurrentModel
 * loads the model's stored groups, per-group options and load case ids into the working dictionary
 * and collections, and runs on construction and again on each navigation to the view. Clicking
 * groups recomputes the eight checkboxes from the per-group options, and each checkbox command
 * writes its flag back to the clicked groups and to the model's stored options. Save runs before
 * the report viewer opens and stores only the innermost selected groups and their options;
 * Validate builds the error text from the model's state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.LoadsModule;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Group ids used as keys throughout are NodeCSRSId values. Once copied, a group's option
    /// object is shared by reference between m_GroupVsOptions and the model's GroupVsOptions, so a
    /// change through either dictionary shows in both.
    /// </summary>
    public class ReportPanelBucklingViewModel : ReportBaseViewModel
    {
        private ObservableCollection<LoadCase> m_SelectedLoadCases;
        /// <summary>
        /// Working options for every tree group, keyed by NodeCSRSId; only entries whose ids are in
        /// the model's Groups are passed on to the report model.
        /// </summary>
        private Dictionary<int, ReportPanelBucklingOptionsPerGroup> m_GroupVsOptions;
        private ReportPanelBucklingModel m_ReportBucklingModel;

        /// <summary>
        /// Checkbox states; each shows whether all clicked groups have that flag, not a stored
        /// value.
        /// </summary>
        private bool m_maxUTF;
        private bool m_overallUTF;
        private bool m_plateUTF;
        private bool m_stiffenerUTF1;
        private bool m_stiffenerUTF2;
        private bool m_sigmaX;
        private bool m_sigmaY;
        private bool m_tau;
        private double m_bucklingUTFValue;
        private Action<Object> m_loadCaseDetailsCallBack;
        /// <summary>
        /// Every load case from LoadCaseControl at the last initialization; empty when no control
        /// is present.
        /// </summary>
        private List<LoadCase> m_AllLoadcases = new List<LoadCase>();
        private object RemovePopup;

        #region Constructor
        /// <summary>
        /// Builds the commands and then loads the current model, so the view model can be used
        /// right after construction. InitializeToCurrentModel calls InitCommands again, which
        /// replaces the command objects.
        /// </summary>
        public ReportPanelBucklingViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            this.Header = "Panel Buckling Report Options";
            UnityContainer = unityContainer;
            this.m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            this.InitCommands();
            this.InitializeToCurrentModel();
        }
        #endregion Constructor

        #region Properties
        
        /// <summary>
        /// The eight checkbox properties below raise PropertyChanged on each set, so the view
        /// follows changes made by CurrentClickedGroups_CollectionChanged or
        /// InitializeToCurrentModel; the matching command is what writes the value into the
        /// options.
        /// </summary>
        public bool MaxUTFChecked
        {
            get { return m_maxUTF; }
            set
            {
                m_maxUTF = value;
                this.RaisePropertyChanged("MaxUTFChecked");
            }
        }
        public bool OverallUTFChecked
        {
            get { return m_overallUTF; }
            set
            {
                m_overallUTF = value;
                this.RaisePropertyChanged("OverallUTFChecked");
            }
        }
        public bool PlateUTFChecked
        {
            get { return m_plateUTF; }
            set
            {
                m_plateUTF = value;
                this.RaisePropertyChanged("PlateUTFChecked");
            }
        }
        public bool StiffenerUTF1Checked
        {
            get { return m_stiffenerUTF1; }
            set
            {
                m_stiffenerUTF1 = value;
                this.RaisePropertyChanged("StiffenerUTF1Checked");
            }
        }
        public bool StiffenerUTF2Checked
        {
            get { return m_stiffenerUTF2; }
            set
            {
                m_stiffenerUTF2 = value;
                this.RaisePropertyChanged("StiffenerUTF2Checked");
            }
        }
        public bool SigmaXChecked
        {
            get { return m_sigmaX; }
            set
            {
                m_sigmaX = value;
                this.RaisePropertyChanged("SigmaXChecked");
            }
        }
        public bool SigmaYChecked
        {
            get { return m_sigmaY; }
            set
            {
                m_sigmaY = value;
                this.RaisePropertyChanged("SigmaYChecked");
            }
        }
        public bool TauChecked
        {
            get { return m_tau; }
            set
            {
                m_tau = value;
                this.RaisePropertyChanged("TauChecked");
            }
        }
        /// <summary>
        /// These four flags are auto-properties that raise no change notice; their commands copy
        /// the current value into the model, so the model changes only when a command runs.
        /// </summary>
        public bool WorstLoadCaseChecked { get; set; }

        public bool ResultValueChecked { get; set; }

        public bool PanelIDChecked { get; set; }

        public bool BucklingUTFChecked { get; set; }

        public double BucklingUTFValue
        {
            get { return m_bucklingUTFValue; }
            set
            {
                m_bucklingUTFValue = value;
                // The model holds the value as float, so precision is lost: 0.123456789 is kept as
                // about 0.1234568. This line needs m_ReportBucklingModel assigned, which the
                // constructor does through InitializeToCurrentModel.
                m_ReportBucklingModel.BucklingUTFValue = (float)m_bucklingUTFValue;
                this.RaisePropertyChanged("BucklingUTFValue");
            }
        }

        /// <summary>
        /// The collection is either replaced (InitializeToCurrentModel) or cleared and refilled in
        /// place (GetSelectedLoadCaseList); PropertyChanged is raised only for a replacement.
        /// </summary>
        public ObservableCollection<LoadCase> SelectedLoadCases
        {
            get
            {
                return m_SelectedLoadCases;
            }
            set
            {
                m_SelectedLoadCases = value;
                this.RaisePropertyChanged("SelectedLoadCases");
            }
        }

        /// <summary>
        /// Hands the panel buckling model to the base class as its report model, so the base acts
        /// on the same object this class edits.
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get { return m_ReportBucklingModel; }
        }
        #endregion Properties

        #region Commands
        public DelegateCommand OpenLDCSelectionCmd { get; private set; }
        public DelegateCommand MaxUTFCmd { get; private set; }
        public DelegateCommand OverallUTFCmd { get; private set; }
        public DelegateCommand PlateUTFCmd { get; private set; }
        public DelegateCommand StfUTF1Cmd { get; private set; }
        public DelegateCommand StfUTF2Cmd { get; private set; }
        public DelegateCommand SigmaXCmd { get; private set; }
        public DelegateCommand SigmaYCmd { get; private set; }
        public DelegateCommand TauCmd { get; private set; }
        public DelegateCommand WorstLoadCaseCmd { get; private set; }
        public DelegateCommand ResultValueCmd { get; private set; }
        public DelegateCommand PanelIDCmd { get; private set; }
        public DelegateCommand BucklingUTFCmd { get; private set; }
        /// <summary>
        /// Only WorstLoadCaseCmd has a can-execute check; the other commands are always enabled.
        /// The load case callback is built here as well, so it exists before
        /// OpenLDCSelectionExecute passes it to the load case view.
        /// </summary>
        private void InitCommands()
        {
            OpenLDCSelectionCmd = new DelegateCommand(OpenLDCSelectionExecute);
            MaxUTFCmd = new DelegateCommand(this.MaxUTFExecute);
            OverallUTFCmd = new DelegateCommand(this.OverallUTFExecute);
            PlateUTFCmd = new DelegateCommand(this.PlateUTFExecute);
            StfUTF1Cmd = new DelegateCommand(this.StfUTF1Execute);
            StfUTF2Cmd = new DelegateCommand(this.StfUTF2Execute);
            SigmaXCmd = new DelegateCommand(this.SigmaXExecute);
            SigmaYCmd = new DelegateCommand(this.SigmaYExecute);
            TauCmd = new DelegateCommand(this.TauExecute);
            WorstLoadCaseCmd = new DelegateCommand(this.WorstLoadCaseExecute, this.CanWorstLoadCaseExecute);
            ResultValueCmd = new DelegateCommand(ResultValueExecute);
            PanelIDCmd = new DelegateCommand(PanelIDExecute);
            BucklingUTFCmd = new DelegateCommand(BucklingUTFExecute);

            m_loadCaseDetailsCallBack = new Action<object>(GetSelectedLoadCaseList);
        }
        #endregion Commands

        /// <summary>
        /// Method to setup the option to the view
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
            // A fresh empty collection is set first, so the load case branches below always have
            // one to clear or replace.
            SelectedLoadCases = new ObservableCollection<LoadCase>();
            this.InitCommands();

            // Every later use of m_ReportBucklingModel depends on this assignment.
            SetSelections();
            m_ReportBucklingModel = m_ReportOptionsModel.PnlBucklingModel;

            // Rebuilt on every call: it first receives the model's stored options, then a default
            // entry for each tree group that lacks one.
            m_GroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            m_GroupVsOptions.Clear();

            //Get the hierarchy of groups with all panels inside the group
            List<GroupNodeModel> avaialbleGroups = GroupTreeData.SelectMany(n => n.RecurseCollection()).Concat(GroupTreeData).ToList();

            // Tree nodes whose ids are among the model's stored group ids; the query is lazy and
            // is read once by the next call.
            var alreadySelectedGroup = avaialbleGroups.Where((GroupNodeModel node) => m_ReportBucklingModel.Groups.Contains(node.NodeCSRSId));


            // Save stores only innermost groups, so those nodes go through
            // CombineLeafNodesWithParents before they become the current selection.
            List<GroupNodeModel> currentClickedGroups = CombineLeafNodesWithParents(GroupTreeData, alreadySelectedGroup).ToList();
            this.UpdateSelectedGroups(currentClickedGroups);

            // The same option objects are added, not copies, so later edits through
            // m_GroupVsOptions also change the model's stored options. Because the dictionary is
            // new, Add cannot meet a duplicate key here.
            m_ReportBucklingModel.GroupVsOptions.ToList().ForEach(x =>
            {
                m_GroupVsOptions.Add(x.Key, x.Value); //In the editing case all the groups will already be there in GroupOptions so add the same options
            });

            // Every tree group gets an entry. The indexers in
            // CurrentClickedGroups_CollectionChanged and in the checkbox commands rely on this: a
            // clicked group without one would throw KeyNotFoundException.
            avaialbleGroups.ForEach(x =>
            {
                if (!m_GroupVsOptions.Keys.Contains(x.NodeCSRSId))
                {
                    m_GroupVsOptions.Add(x.NodeCSRSId, new ReportPanelBucklingOptionsPerGroup());
                }
            });

            // Checkboxes start cleared and reflect group options again only after the clicked
            // groups change.
            MaxUTFChecked = false;
            OverallUTFChecked = false;
            PlateUTFChecked = false;
            StiffenerUTF1Checked = false;
            StiffenerUTF2Checked = false;
            SigmaXChecked = false;
            SigmaYChecked = false;
            TauChecked = false;

            // With no LoadCaseControl both lists stay empty, and Validate then reports the missing
            // load cases.
            m_AllLoadcases.Clear();
            SelectedLoadCases.Clear();
            if (LoadCaseControl != null)
            {
                m_AllLoadcases.AddRange(LoadCaseControl.LoadCases);
                if (m_AllLoadcases.Any())
                {
                    List<LoadCase> selectedLoadCases = null;
                    // Stored ids select the matching load cases. Ids with no load case in
                    // m_AllLoadcases are left out of the display but stay in the model, and
                    // LoadCaseID.Value throws if a load case has no id.
                    if (m_ReportBucklingModel.LoadCases.Count > 0)
                    {
                        selectedLoadCases = m_AllLoadcases.Where((LoadCase lc) => m_ReportBucklingModel.LoadCases.Contains(lc.LoadCaseID.Value)).ToList();
                        SelectedLoadCases = new ObservableCollection<LoadCase>(selectedLoadCases);
                    }
                    else
                    {
                        // With no stored ids, every load case id goes into the model while
                        // SelectedLoadCases stays empty, which CanWorstLoadCaseExecute treats as
                        // all selected. Example: three load cases and no stored ids give a model
                        // list of three ids and an empty display.
                        foreach (LoadCase lc in m_AllLoadcases)
                        {
                            m_ReportBucklingModel.LoadCases.Add(lc.LoadCaseID.Value);
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Perform validations on the report options
        /// </summary>
        public override void Validate()
        {
            string lineBreak = Environment.NewLine;
            ValidationMessage = string.Empty;
            StringBuilder sb = new StringBuilder();

            // The group checks exclude each other: a missing selection is reported instead of the
            // option check. The option check reads the model's stored GroupVsOptions, so it
            // reflects what Save or the checkbox commands last wrote there.
            if (!SelectedGroups.Any() && m_ReportBucklingModel.IsSelectedForReport)
            {
                sb.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0021"));
            }
            else if (!m_ReportBucklingModel.GroupVsOptions.Values.Any((ReportPanelBucklingOptionsPerGroup option) =>
                    option.MaxUtilizationFactor || option.OverallUtilizationFactor || option.PlateUtilizationFactor || option.StiffenerUtilizationFactor1 || option.StiffenerUtilizationFactor2 || option.SigmaX || option.SigmaY || option.Tau))
            {
                //none selected.
                sb.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0019"));
            }
            // Tests the full load case list, not SelectedLoadCases. The line break is added before
            // this message even when no group message precedes it.
            if (!m_AllLoadcases.Any())
            {
                sb.Append(lineBreak);
                sb.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0004"));//Please select atleast one Loadcase.
            }

            // An empty string results when no check failed.
            ValidationMessage = sb.ToString();
        }

        #region Event Handler
        /// <summary>
        /// Function to handle event for events related to group selection / collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void CurrentClickedGroups_CollectionChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Each checkbox becomes true only when every clicked group has that flag: with group A
            // (max on) and group B (max off), MaxUTFChecked is false. With no clicked groups, All
            // returns true, so all eight checkboxes turn on.
            MaxUTFChecked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].MaxUtilizationFactor));
            OverallUTFChecked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].OverallUtilizationFactor));
            PlateUTFChecked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].PlateUtilizationFactor));
            StiffenerUTF1Checked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].StiffenerUtilizationFactor1));
            StiffenerUTF2Checked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].StiffenerUtilizationFactor2));
            SigmaXChecked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].SigmaX));
            SigmaYChecked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].SigmaY));
            TauChecked = CurrentClickedGroups.All((x => m_GroupVsOptions[x.NodeCSRSId].Tau));
        }
        #endregion EventHandlers
        #region Methods

        /// <summary>
        /// List of group titles
        /// </summary>
        protected override List<string> Available_Groups
        {
            get
            {
                // Only titles are read, those of the activated model's groups.
                return FEDataModel.Instance.GroupDataInfo.GroupTreeItems.Select(p => p.DisplayText).ToList();
            }
        }

        #region Report Config Section
        public override void Save(object arg) //Function call just before opening of report viewer
        {
            // Groups and GroupMap are cleared and refilled from the current selection, so groups
            // deselected since the last save drop out.
            m_ReportBucklingModel.Groups.Clear();
            m_ReportBucklingModel.GroupMap.Clear();

            // A selected group counts as a parent when any of its descendants is also selected.
            // Example: if a deck group and one of its panels are both selected, only the panel is
            // stored.
            List<GroupNodeModel> parentGroups = this.SelectedGroups.Where(g => g.RecurseCollection().Any((GroupNodeModel c) => SelectedGroups.Contains(c))).ToList();
            // Except also removes duplicates. The lazy result is enumerated twice below over the
            // same materialized lists, so both passes see the same groups.
            IEnumerable<GroupNodeModel> innermostGroups = this.SelectedGroups.ToList().Except(parentGroups);
            m_ReportBucklingModel.Groups.AddRange(innermostGroups.Select(x => x.NodeCSRSId));

            // Maps each stored id to its display text.
            foreach (GroupNodeModel group in innermostGroups)
            {
                m_ReportBucklingModel.GroupMap.Add(group.NodeCSRSId, group.DisplayText);
            }

            // Group ids and names must be filled before the group options are kept, because only
            // the options of the stored groups are.
            this.UpdateGroupOptions();
        }

        /// <summary>
        /// The four methods below push the current checkbox value into the model, using whatever
        /// the bound property holds when the command runs.
        /// </summary>
        private void WorstLoadCaseExecute()
        {
            m_ReportBucklingModel.WorstLoadCase = this.WorstLoadCaseChecked;
        }
        private void ResultValueExecute()
        {
            m_ReportBucklingModel.ResultValue = this.ResultValueChecked;
        }
        private void PanelIDExecute()
        {
            m_ReportBucklingModel.PanelID = this.PanelIDChecked;
        }

        private void BucklingUTFExecute()
        {
            m_ReportBucklingModel.BucklingUtilizationFac = this.BucklingUTFChecked;
        }

        /// <summary>
        /// True when more than one load case is selected, or when none is selected but load cases
        /// exist, which is the state InitializeToCurrentModel leaves after storing all ids.
        /// Example: one selected gives false; none selected with five available gives true.
        /// &amp;&amp; binds tighter than ||.
        /// </summary>
        private bool CanWorstLoadCaseExecute()
        {
            return SelectedLoadCases.Count > 1 || !SelectedLoadCases.Any() && m_AllLoadcases.Any();
        }
        private void OpenLDCSelectionExecute()
        {
            // The load case view receives a copy of the stored ids together with the callback;
            // GetSelectedLoadCaseList handles the list it returns.
            CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView").ShowLoadCaseDetails(m_ReportBucklingModel.LoadCases.ToList(), true, false, this.m_loadCaseDetailsCallBack, false, true);
            this.RemovePopup = null;
            ((DelegateCommandBase)this.OpenLDCSelectionCmd).RaiseCanExecuteChanged();
        }
        #endregion
        /// <summary>
        /// Initializer function to call the corresponding functions, when navigated to this view
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Reloads from the model before the base class handles navigation, so the state is
            // rebuilt first.
            this.InitializeToCurrentModel();
            base.OnNavigatedTo(navigationContext);
        }
        #endregion

        private void GetSelectedLoadCaseList(object param)
        {
            // A null param leaves the selection unchanged. Any other value must be a List<int>:
            // for another type, the as cast gives null and AddRange then throws.
            if (param != null)
            {
                // The model keeps every id received, in order, while the display gets only ids
                // that match a load case. Example: ids 4, 7 and 9 with load cases 4 and 9 give a
                // model list of three ids and two displayed load cases.
                m_ReportBucklingModel.LoadCases.Clear();
                m_ReportBucklingModel.LoadCases.AddRange(param as List<int>);
                // Cleared and refilled in place, so the same collection instance stays bound.
                SelectedLoadCases.Clear();
                List<LoadCase> LoadCaseList = new List<LoadCase>();
                if (m_ReportBucklingModel.LoadCases.Count > 0)
                {
                    foreach (int iLoadCaseID in m_ReportBucklingModel.LoadCases)
                    {
                        LoadCase lc = m_AllLoadcases.FirstOrDefault(l => l.LoadCaseID.Value == iLoadCaseID);
                        if (lc != null)
                        {
                            LoadCaseList.Add(lc);
                        }
                    }
                    SelectedLoadCases.AddRange(LoadCaseList);
                }
            }
        }

        /// <summary>
        /// Keeps only the options of groups in the model's Groups, so Save must fill Groups first.
        /// Example: working options for groups 1, 2 and 3 with Groups holding 2 leave only group
        /// 2's options stored. The stored values are the working option objects themselves.
        /// </summary>
        private void UpdateGroupOptions()
        {
            m_ReportBucklingModel.GroupVsOptions.Clear();
            m_GroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));

        }

        /// <summary>
        /// Works in two passes. The first sets the flag on each clicked group in m_GroupVsOptions.
        /// The second sets it on every option already stored in the model, clicked or not, then
        /// rebuilds the stored dictionary keeping only ids in the model's Groups. Because those
        /// objects are shared, the second pass also changes the matching entries in
        /// m_GroupVsOptions. A group in Groups without a stored option gets one only at the next
        /// Save.
        /// </summary>
        private void MaxUTFExecute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].MaxUtilizationFactor = MaxUTFChecked; });

            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.MaxUtilizationFactor = MaxUTFChecked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            // The stored dictionary is cleared and refilled rather than edited in place; entries
            // whose ids are no longer in the model's Groups are dropped here.
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }

        /// <summary>
        /// Same two passes as MaxUTFExecute, for the overall utilization flag.
        /// </summary>
        private void OverallUTFExecute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].OverallUtilizationFactor = OverallUTFChecked; });
            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.OverallUtilizationFactor = OverallUTFChecked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }

        /// <summary>
        /// Same two passes as MaxUTFExecute, for the plate utilization flag.
        /// </summary>
        private void PlateUTFExecute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].PlateUtilizationFactor = PlateUTFChecked; });

            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.PlateUtilizationFactor = PlateUTFChecked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }

        /// <summary>
        /// Same as MaxUTFExecute, for the first stiffener flag; a clicked group missing from
        /// m_GroupVsOptions would throw at the indexer.
        /// </summary>
        private void StfUTF1Execute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].StiffenerUtilizationFactor1 = StiffenerUTF1Checked; });

            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.StiffenerUtilizationFactor1 = StiffenerUTF1Checked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }

        /// <summary>
        /// Same as MaxUTFExecute, for the second stiffener flag.
        /// </summary>
        private void StfUTF2Execute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].StiffenerUtilizationFactor2 = StiffenerUTF2Checked; });
            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.StiffenerUtilizationFactor2 = StiffenerUTF2Checked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }

        /// <summary>
        /// Same two passes as MaxUTFExecute, for the SigmaX flag.
        /// </summary>
        private void SigmaXExecute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].SigmaX = SigmaXChecked; });

            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.SigmaX = SigmaXChecked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }

        /// <summary>
        /// Same two passes as MaxUTFExecute, for the SigmaY flag.
        /// </summary>
        private void SigmaYExecute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].SigmaY = SigmaYChecked; });

            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.SigmaY = SigmaYChecked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }

        /// <summary>
        /// Same two passes as MaxUTFExecute, for the Tau flag.
        /// </summary>
        private void TauExecute()
        {
            CurrentClickedGroups.ToList().ForEach((GroupNodeModel x) => { m_GroupVsOptions[x.NodeCSRSId].Tau = TauChecked; });

            ReportPanelBucklingOptionsPerGroup val = new ReportPanelBucklingOptionsPerGroup();
            Dictionary<int, ReportPanelBucklingOptionsPerGroup> tempGroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            foreach (KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp in m_ReportBucklingModel.GroupVsOptions.ToList())
            {
                val = kvp.Value;
                val.Tau = TauChecked;

                tempGroupVsOptions.Add(kvp.Key, val);
            }
            m_ReportBucklingModel.GroupVsOptions.Clear();
            tempGroupVsOptions.Where((KeyValuePair<int, ReportPanelBucklingOptionsPerGroup> kvp) =>
            {
                return m_ReportBucklingModel.Groups.Contains(kvp.Key);
            }).ToList().ForEach((x => m_ReportBucklingModel.GroupVsOptions.Add(x.Key, x.Value)));
        }
    }
}
