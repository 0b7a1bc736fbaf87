/*
 * Backs the options screen for the local loads report. It loads a saved ReportLocalLoadsModel into
 * three things: a tree selection of compartment groups, display options for each group and a set
 * of load cases. It then writes the user's changes back into that model. m_GroupVsOptions is a
 * working dictionary with an options entry for every group name in the tree, while the model's
 * GroupVsOptions keeps entries only for the saved compartments. The six checkbox commands and
 * UpdateGroupOptions copy from the working dictionary into the model. Validate runs after
 * initialization and on each navigation; it builds the error text, removes upper/lower tank groups
 * from the selection and fetches results into the model.
 */
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using TORNENO.RuleEngineWrapper.DAC;
using System;

using System.Collections.Generic;

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common.CommonEntities;

namespace Csrs.ReportUIModule.ViewModel
{
    using Csrs.Common.CommonEntities.Enumeration;
    using CompDictionary = System.Collections.Generic.Dictionary<string, ReportLocalLoadsOptionsPerGroup>;
    using MessageResource = Csrs.Resources.Errors;

    public class ReportLocalLoadsOptionsViewModel : ReportBaseViewModel
    {

        #region Fields and Delegates
        /// <summary>
        /// Long-term and fatigue load cases, rebuilt by each InitializeToCurrentModel; it is used
        /// to turn stored load case IDs back into LoadCase objects and to check that any exist at
        /// all.
        /// </summary>
        private List<LoadCase> m_AllLoadcases = new List<LoadCase>();
        /// <summary>
        /// Working options keyed by group name, covering every group of the tree, so options set on
        /// a group survive while it is not yet saved as a compartment.
        /// </summary>
        private CompDictionary m_GroupVsOptions;

        /// <summary>
        /// The LocalLoadsOptions part of m_ReportOptionsModel; Save, the commands, the load case
        /// callback and Validate all write into it directly.
        /// </summary>
        private ReportLocalLoadsModel m_ReportLocalLoadsModel;
        private bool m_StaticPressChecked;
        private bool m_DynamicPressChecked;
        private bool m_TotalPressChecked;
        private bool m_ShowLblChecked;
        private bool m_PressVectorChecked;
        private bool m_ContourChecked;

        #endregion
        #region Ctor
        /// <summary>
        /// The constructor ends by calling InitializeToCurrentModel, so the commands and
        /// SelectedLoadCases must exist before that call, because it clears and replaces them.
        /// </summary>
        public ReportLocalLoadsOptionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            Logger.LogHandler(CommonMethods.GetMethodName(), "Local Loads Report Options");
            UnityContainer = unityContainer;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            m_root = root;
            m_GroupVsOptions = new Dictionary<string, ReportLocalLoadsOptionsPerGroup>();
            OpenLDCSelectionCmd = new DelegateCommand(OpenLDCSelectionExecute);
            StaticPressCmd = new DelegateCommand(StaticPressCmdExecute);
            DynamicPressCmd = new DelegateCommand(DynamicPressCmdExecute);
            TotalPressCmd = new DelegateCommand(TotalPressCmdExecute);
            ShowLblCmd = new DelegateCommand(ShowLblCmdExecute);
            PressVectorCmd = new DelegateCommand(PressVectorCmdExecute);
            ContourCmd = new DelegateCommand(ContourCmdExecute);
            SelectedLoadCases = new ObservableCollection<LoadCase>();
            InitializeToCurrentModel();
        }

        #endregion
        #region Overriden methods
        /// <summary>
        /// Validates before the base navigation runs, so the error text and the results reflect the
        /// model as it stands when the screen is shown.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            Validate();
            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// Rebuilds the whole screen state from m_ReportOptionsModel: tree selection, working
        /// options, checkbox flags and load case selection, then validates.
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
            SetSelections();

            // m_ReportOptionsModel is read after SetSelections, so everything below uses the model
            // SetSelections has prepared.
            m_ReportLocalLoadsModel = m_ReportOptionsModel.LocalLoadsOptions;
            m_GroupVsOptions.Clear();

            //Setting visible groups at top
            List<GroupNodeModel> allcompartmentGroups = GroupTreeData
                .SelectMany(n => n.RecurseCollection())
                .Concat(GroupTreeData)
                .ToList();

            // Restores the tree selection by matching node names against the saved compartment
            // names; a saved name with no node in the tree is left out of the selection.
            var selectedGroups = allcompartmentGroups.Where(node => m_ReportLocalLoadsModel.Compartments.Contains(node.Name));
            List<GroupNodeModel> reportGroups = CombineLeafNodesWithParents(GroupTreeData, selectedGroups).ToList();
            CurrentClickedGroups = new ObservableCollection<GroupNodeModel>(reportGroups);

            // Saved options are copied in first, so the defaults added on the next line only fill
            // names the model had no entry for; the Contains check also keeps Add from throwing on
            // a repeated name.
            m_ReportLocalLoadsModel.GroupVsOptions.ToList().ForEach(x => m_GroupVsOptions.Add(x.Key, x.Value));
            allcompartmentGroups.ForEach(x => { if (!m_GroupVsOptions.Keys.Contains(x.Name)) { m_GroupVsOptions.Add(x.Name, new ReportLocalLoadsOptionsPerGroup()); } });

            // Every checkbox starts unchecked whatever the restored options hold; the setters
            // raise PropertyChanged, so the view is cleared too.
            StaticPressChecked = DynamicPressChecked = TotalPressChecked = false;
            ShowLblChecked = ContourChecked = PressVectorChecked = false;

            SelectedLoadCases.Clear();


            m_AllLoadcases.Clear();
            if (LoadCaseControl != null)
            {
                ObservableCollectionExtention<LoadCase> longLoadCases = LoadCaseControl.LoadCases;
                ObservableCollectionExtention<LoadCase> tranLoadCases = LoadCaseControl.FatigueLoadCases;
                if (longLoadCases != null)
                    m_AllLoadcases.AddRange(longLoadCases);
                if (tranLoadCases != null)
                    m_AllLoadcases.AddRange(tranLoadCases);
                // With a load case list available, a non-empty saved ID list selects the matching
                // cases. An empty saved list is filled with every case ID, but SelectedLoadCases
                // is left empty. For example, saved IDs [3, 7] with cases 3, 5 and 7 select cases
                // 3 and 7.
                if (m_AllLoadcases.Any())
                {
                    List<LoadCase> loadCases = null;
                    if (m_ReportLocalLoadsModel.LoadCases.Count > 0)
                    {
                        loadCases = m_AllLoadcases.Where(lc => m_ReportLocalLoadsModel.LoadCases.Contains(lc.LdId)).ToList();
                        SelectedLoadCases = new ObservableCollection<LoadCase>(loadCases);
                    }
                    else
                    {
                        foreach (LoadCase lc in m_AllLoadcases)
                        {
                            m_ReportLocalLoadsModel.LoadCases.Add(lc.LdId);
                        }
                    }


                }
            }

            // Set here so the load case dialog opened by OpenLDCSelectionExecute reports its
            // result back to GetSelectedLoadCaseIDs.
            m_loadCaseDetailsCallBack = GetSelectedLoadCaseIDs;
            Validate();
        }




        /// <summary>
        /// Besides building ValidationMessage, this removes groups from the selection, adds entries
        /// to GroupVsLoadCases and replaces the model's Results, so calling it has side effects.
        /// </summary>
        public override void Validate()
        {
            int compid; List<int> compIds; List<int> loadcases; List<ReportLocalLoadsResults> results;
            var newLine = Environment.NewLine;
            ValidationMessage = string.Empty;

            StringBuilder error = new StringBuilder();
            if (!(SelectionRulesHeader.Any()))
                error.Append(MessageResource.GRP0013);

            // Checks the saved options, not the working dictionary: an error is added when any
            // saved compartment has none of static, dynamic or total pressure set.
            if (m_ReportLocalLoadsModel.GroupVsOptions.Values.Any
                (option => (option.TankPressure_Static == false && option.TankPressure_Dynamic == false
                && option.TankPressure_Total == false)))
            {
                error.Append(newLine);
                error.Append(MessageResource.GRP0014);
            }

            if (SelectedLoadCase != null && !LoadCaseControl.LoadCases.Contains(SelectedLoadCase))
            {
                error.Append(newLine);
                error.Append(MessageResource.GRP0015);
            }

            if (!(m_AllLoadcases.Any()))
            {
                error.Append(newLine);
                error.Append(MessageResource.GRP0004);

            }

            var compartments = m_root.CompartmentInformationModel.Compartments;
            // Pairs each selected group with the compartment of the same name; a group that names
            // no compartment, such as ExternalShell, produces no pair.
            var selectedCompartmentGroups = SelectionRulesHeader
                .Join(compartments, g => g.Name, comp => comp.CompName, (gr, compart) => new Tuple<GroupNodeModel, CompartmentInformation>(gr, compart));


            // ToList freezes this list, so removing its groups from SelectionRulesHeader in the
            // loop below does not change the items being looped over.
            var compGrpUL = selectedCompartmentGroups.Where(comp => comp.Item2.CompTankType.Equals(CompartmentTankType.UpperLower)).ToList();

            if (compGrpUL.Any())
            {
                error.Append(newLine);
                error.Append(string.Format(MessageResource.GRP0016, string.Join(",", compGrpUL.Select(s => s.Item1.Name))));

                foreach(var item in compGrpUL)
                {
                    SelectionRulesHeader.Remove(item.Item1);
                }

                SelectedGroup = null;
            }

            // The error text is final at this point; everything below only gathers results.
            ValidationMessage = error.ToString();

            // The join is lazy, so this runs it again against the selection after the upper/lower
            // groups were removed. ExternalShell, which has no compartment, is added as
            // compartment ID 1.
            compIds = selectedCompartmentGroups.Except(compGrpUL).Select(comp => comp.Item2.CompId).ToList();
            if (SelectionRulesHeader.Any(p => p.Name == "ExternalShell"))
            {
                compIds.Add(1);
            }
            // The results query uses the load cases shown as selected, not the saved ID list.
            loadcases = SelectedLoadCases.Select(lc => lc.LdId).ToList();
            results = new List<ReportLocalLoadsResults>();
            new DataAccess().GetReportLocalLoadsResults(loadcases, compIds, results);

            compid = 0;
            // Walks the saved compartment names rather than the current selection. A name with no
            // matching compartment maps to ID 1, the ID used for ExternalShell above.
            foreach (var grp in m_ReportLocalLoadsModel.Compartments)
            {
                var compartment = compartments.FirstOrDefault(p => p.CompName == grp);
                if (compartment != null)
                {
                    compid = compartment.CompId;
                }
                else
                {
                    compid = 1;
                }

                var compResults = results.Where(p => p.CompartmentId == compid);
                // Where never returns null, so this test always passes.
                if (compResults != null || compid == 1)
                {
                    List<int> loadCaseIds = compResults.Select(p => p.LoadCaseId).ToList();
                    // When compartment 1 has no results, it falls back to every saved load case
                    // ID.
                    if (loadCaseIds.Count == 0 && compid == 1)
                    {
                        loadCaseIds.AddRange(m_ReportLocalLoadsModel.LoadCases);
                    }

                    // Only names with no entry yet are added, so an existing list for a name is
                    // kept as it was.
                    if (!m_ReportLocalLoadsModel.GroupVsLoadCases.Keys.Contains(grp))
                    {
                        m_ReportLocalLoadsModel.GroupVsLoadCases.Add(grp, loadCaseIds);
                    }
                }
            }
            // For DHOT ships each result receives the loading condition of its load case. The join
            // drops any result whose load case ID matches no long-term or fatigue case.
            if (m_root.PrincipleParticularsModel.ShipType() == ShipType.DHOT && LoadCaseControl != null)
            {
                List<LoadCase> allLoadCases = LoadCaseControl.LoadCases.ToList();
                ObservableCollectionExtention<LoadCase> tranLoadCases = LoadCaseControl.FatigueLoadCases;
                if (tranLoadCases != null)
                    allLoadCases.AddRange(tranLoadCases);
                results = results.Join(allLoadCases, lcr => lcr.LoadCaseId, lc => lc.LdId, (lr, lcc) =>
                           {
                               lr.loadingcondition = lcc.LoadCondition.Value;
                               return lr;
                           }).ToList();
            }

            m_ReportLocalLoadsModel.Results = new ObservableCollection<ReportLocalLoadsResults>(results);
        }

        /// <summary>
        /// Each checkbox is checked only when every selected group has that option set. All on an
        /// empty selection yields true, so with no groups selected all six come out checked. The
        /// indexer needs every selected name to be a key in m_GroupVsOptions, which
        /// InitializeToCurrentModel provides for each tree group.
        /// </summary>
        protected override void CurrentClickedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            StaticPressChecked = this.SelectionRulesHeader.All(x => m_GroupVsOptions[x.Name].TankPressure_Static);
            DynamicPressChecked = this.SelectionRulesHeader.All(x => m_GroupVsOptions[x.Name].TankPressure_Dynamic);
            TotalPressChecked = this.SelectionRulesHeader.All(x => m_GroupVsOptions[x.Name].TankPressure_Total);
            ShowLblChecked = this.SelectionRulesHeader.All(x => m_GroupVsOptions[x.Name].ShowLabels);
            ContourChecked = this.SelectionRulesHeader.All(x => m_GroupVsOptions[x.Name].Contour);
            PressVectorChecked = this.SelectionRulesHeader.All(x => m_GroupVsOptions[x.Name].PressureVector);
        }

        /// <summary>
        /// Saves only the leaf-most selection. A group is dropped when a group below it is also
        /// selected, so a parent and its child are not both stored.
        /// </summary>
        public override void Save(object arg)
        {
            m_ReportLocalLoadsModel.Compartments.Clear();
            // A selected group counts as a parent when any node returned by its RecurseCollection
            // is also selected.
            var parentGroups = this.SelectionRulesHeader.Where(g => g.RecurseCollection().Any(c => this.SelectionRulesHeader.Contains(c)))
                                                                .ToList();
            var innermostGroups = SelectionRulesHeader
                .ToList()
                .Except(parentGroups);
            m_ReportLocalLoadsModel.Compartments.AddRange(innermostGroups.Select(x => x.Name));
            // Must follow the refill of Compartments, because UpdateGroupOptions filters the
            // options by those names.
            UpdateGroupOptions();
        }


        /// <summary>
        /// Replaces the model's options with the working entries whose names are saved
        /// compartments; options of unsaved groups stay only in m_GroupVsOptions.
        /// </summary>
        private void UpdateGroupOptions()
        {
            m_ReportLocalLoadsModel.GroupVsOptions.Clear();
            m_GroupVsOptions.Where(kvp => m_ReportLocalLoadsModel.Compartments.Contains(kvp.Key)).ToList().ForEach(x => m_ReportLocalLoadsModel.GroupVsOptions.Add(x.Key, x.Value));
        }

        #endregion


        #region properties


        public DelegateCommand OpenLDCSelectionCmd { get; private set; }
        public DelegateCommand StaticPressCmd { get; private set; }
        public DelegateCommand DynamicPressCmd { get; private set; }
        public DelegateCommand TotalPressCmd { get; private set; }
        public DelegateCommand ShowLblCmd { get; private set; }
        public DelegateCommand PressVectorCmd { get; private set; }
        public DelegateCommand ContourCmd { get; private set; }

        public bool StaticPressChecked
        {
            get { return m_StaticPressChecked; }
            set { m_StaticPressChecked = value; RaisePropertyChanged("StaticPressChecked"); }
        }
        public bool DynamicPressChecked
        {
            get { return m_DynamicPressChecked; }
            set { m_DynamicPressChecked = value; RaisePropertyChanged("DynamicPressChecked"); }
        }
        public bool TotalPressChecked
        {
            get { return m_TotalPressChecked; }
            set { m_TotalPressChecked = value; RaisePropertyChanged("TotalPressChecked"); }
        }
        public bool ShowLblChecked
        {
            get { return m_ShowLblChecked; }
            set { m_ShowLblChecked = value; RaisePropertyChanged("ShowLblChecked"); }
        }
        public bool PressVectorChecked
        {
            get { return m_PressVectorChecked; }
            set { m_PressVectorChecked = value; RaisePropertyChanged("PressVectorChecked"); }
        }
        public bool ContourChecked
        {
            get { return m_ContourChecked; }
            set { m_ContourChecked = value; RaisePropertyChanged("ContourChecked"); }
        }


        /// <summary>
        /// Backing field of SelectedLoadCases; assigning it directly skips the change notification.
        /// </summary>
        public ObservableCollection<LoadCase> m_SelectedLoadCases;

        /// <summary>
        /// The groups picked for the report: the clicked groups of the tree.
        /// </summary>
        private ObservableCollection<GroupNodeModel> SelectionRulesHeader => CurrentClickedGroups;

        /// <summary>
        /// The group and the load case the screen's lists have selected.
        /// </summary>
        public GroupNodeModel SelectedGroup { get; set; }
        public LoadCase SelectedLoadCase { get; set; }
        public ObservableCollection<LoadCase> SelectedLoadCases
        {
            get { return m_SelectedLoadCases; }
            set { m_SelectedLoadCases = value; RaisePropertyChanged("SelectedLoadCases"); }
        }

        /// <summary>
        /// Returns a new list on each read, naming "Compartments" as the only group.
        /// </summary>
        protected override List<string> Available_Groups
        {
            get
            {
                return new List<string>() { "Compartments" };
            }
        }

        /// <summary>
        /// Hands the base class the local loads part of the report options.
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get
            {
                return m_ReportLocalLoadsModel;
            }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Sets the static pressure flag to StaticPressChecked on each selected group's entry and
        /// gathers all entries in newOption. It then rebuilds the model's options from the entries
        /// whose names are saved compartments. A selected group that has not been saved does not
        /// reach the model until Save. The other five commands follow the same steps for their own
        /// flag.
        /// </summary>
        private void StaticPressCmdExecute()
        {
            ReportLocalLoadsOptionsPerGroup option = new ReportLocalLoadsOptionsPerGroup();
            var newOption = new CompDictionary();
            // Loops over a copy of the working dictionary.
            foreach (var kvp in m_GroupVsOptions.ToList())
            {
                option = kvp.Value;
                if (SelectionRulesHeader.Any(x => x.Name == kvp.Key))
                    option.TankPressure_Static = StaticPressChecked;
                newOption.Add(kvp.Key, option);
            }

            m_ReportLocalLoadsModel.GroupVsOptions.Clear();
            newOption.Where(kvp => m_ReportLocalLoadsModel.Compartments.Contains(kvp.Key)).ToList().ForEach(x => m_ReportLocalLoadsModel.GroupVsOptions.Add(x.Key, x.Value));
        }
        private void DynamicPressCmdExecute()
        {
            ReportLocalLoadsOptionsPerGroup option = new ReportLocalLoadsOptionsPerGroup();
            var newOption = new CompDictionary();
            foreach (var kvp in m_GroupVsOptions.ToList())
            {
                option = kvp.Value;
                if (SelectionRulesHeader.Any(x => x.Name == kvp.Key))
                    option.TankPressure_Dynamic = DynamicPressChecked;
                newOption.Add(kvp.Key, option);
            }

            m_ReportLocalLoadsModel.GroupVsOptions.Clear();
            newOption.Where(kvp => m_ReportLocalLoadsModel.Compartments.Contains(kvp.Key)).ToList().ForEach(x => m_ReportLocalLoadsModel.GroupVsOptions.Add(x.Key, x.Value));
        }
        private void TotalPressCmdExecute()
        {
            ReportLocalLoadsOptionsPerGroup option = new ReportLocalLoadsOptionsPerGroup();
            var newOption = new CompDictionary();
            foreach (var kvp in m_GroupVsOptions.ToList())
            {
                option = kvp.Value;
                if (SelectionRulesHeader.Any(x => x.Name == kvp.Key))
                    option.TankPressure_Total = TotalPressChecked;
                newOption.Add(kvp.Key, option);
            }
            m_ReportLocalLoadsModel.GroupVsOptions.Clear();
            newOption.Where(kvp => m_ReportLocalLoadsModel.Compartments.Contains(kvp.Key)).ToList().ForEach(x => m_ReportLocalLoadsModel.GroupVsOptions.Add(x.Key, x.Value));
        }
        private void ShowLblCmdExecute()
        {
            ReportLocalLoadsOptionsPerGroup option = new ReportLocalLoadsOptionsPerGroup();
            var newOption = new CompDictionary();
            foreach (var kvp in m_GroupVsOptions.ToList())
            {
                option = kvp.Value;
                if (SelectionRulesHeader.Any(x => x.Name == kvp.Key))
                    option.ShowLabels = ShowLblChecked;
                newOption.Add(kvp.Key, option);
            }
            m_ReportLocalLoadsModel.GroupVsOptions.Clear();

            newOption.Where(kvp => m_ReportLocalLoadsModel.Compartments.Contains(kvp.Key)).ToList().ForEach(x => m_ReportLocalLoadsModel.GroupVsOptions.Add(x.Key, x.Value));
        }
        private void PressVectorCmdExecute()
        {
            ReportLocalLoadsOptionsPerGroup option = new ReportLocalLoadsOptionsPerGroup();
            var newOption = new CompDictionary();
            foreach (var kvp in m_GroupVsOptions.ToList())
            {
                option = kvp.Value;
                if (SelectionRulesHeader.Any(x => x.Name == kvp.Key))
                    option.PressureVector = PressVectorChecked;
                newOption.Add(kvp.Key, option);
            }
            m_ReportLocalLoadsModel.GroupVsOptions.Clear();
            newOption.Where(kvp => m_ReportLocalLoadsModel.Compartments.Contains(kvp.Key)).ToList().ForEach(x => m_ReportLocalLoadsModel.GroupVsOptions.Add(x.Key, x.Value));
        }
        private void ContourCmdExecute()
        {
            ReportLocalLoadsOptionsPerGroup option = new ReportLocalLoadsOptionsPerGroup();
            var newOption = new CompDictionary();
            foreach (var kvp in m_GroupVsOptions.ToList())
            {
                option = kvp.Value;
                if (SelectionRulesHeader.Any(x => x.Name == kvp.Key))
                    option.Contour = ContourChecked;
                newOption.Add(kvp.Key, option);
            }
            m_ReportLocalLoadsModel.GroupVsOptions.Clear();
            newOption.Where(kvp => m_ReportLocalLoadsModel.Compartments.Contains(kvp.Key)).ToList().ForEach(x => m_ReportLocalLoadsModel.GroupVsOptions.Add(x.Key, x.Value));
        }

        /// <summary>
        /// Opens the load case dialog on the saved IDs. The chosen IDs come back through
        /// m_loadCaseDetailsCallBack, which InitializeToCurrentModel has set.
        /// </summary>
        private void OpenLDCSelectionExecute()
        {
            ILoadCaseView lcView = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Stage2.Common.ViewInterfaces.ILoadCaseView>("LoadCaseDetailsView");
            lcView.ShowLoadCaseDetails(m_ReportLocalLoadsModel.LoadCases.ToList(), true, true, m_loadCaseDetailsCallBack, false, true);
            SelectedGroup = null;
        }

        private Action<Object> m_loadCaseDetailsCallBack;
        /// <summary>
        /// Does nothing on null. Otherwise it expects a List&lt;int&gt;: the IDs replace the saved
        /// list, and SelectedLoadCases is rebuilt in the order of those IDs. An ID with no case in
        /// m_AllLoadcases is skipped. For example, IDs [7, 99] with cases 3 and 7 select only case
        /// 7.
        /// </summary>
        private void GetSelectedLoadCaseIDs(Object param)
        {
            if (param != null)
            {
                this.m_ReportLocalLoadsModel.LoadCases.Clear();
                this.m_ReportLocalLoadsModel.LoadCases.AddRange(param as List<int>);
                SelectedLoadCases.Clear();
                List<LoadCase> loadCases = new List<LoadCase>();
                if (m_ReportLocalLoadsModel.LoadCases.Count > 0)
                {
                    foreach (var iLoadCaseID in m_ReportLocalLoadsModel.LoadCases)
                    {
                        var loadCase = m_AllLoadcases.FirstOrDefault(lc => lc.LdId == iLoadCaseID);
                        if (loadCase != null)
                            loadCases.Add(loadCase);
                    }
                    SelectedLoadCases.AddRange(loadCases);
                }
            }
        }
        #endregion
    }
}
