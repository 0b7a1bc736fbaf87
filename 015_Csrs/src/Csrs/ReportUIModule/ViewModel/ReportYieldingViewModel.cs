/*
 * Edits the options of a yielding report: the groups it covers, the result flags ticked for each
 * group and the load cases it uses, all stored in the ReportYieldingModel taken from
 * m_ReportOptionsModel. InitializeToCurrentModel loads that model into a working map,
 * m_GroupVsOptions, which holds an options object for every top-level group and every direct
 * child, and it also loads the load case lists. Each result command writes the matching Checked
 * property into the working map for the clicked groups and into the model's GroupVsOptions.
 * CurrentClickedGroups_CollectionChanged reads the map back into the Checked properties. Save
 * reduces the selection to its innermost groups and then copies their working options into the
 * model, and load cases change only through the dialog callback GetSelectedLoadCaseList.
 */
using Csrs.Common;
using Csrs.DataModelEntities.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System.Text;
using Stage2View = Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.ReportUIModule.ViewModel;
using Csrs.Common.StructuralObjects;
using System.Collections.ObjectModel;

namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportYieldingViewModel : ReportBaseViewModel
    {

        #region Private fields

        /// <summary>
        /// Working options keyed by GroupID, one entry per group in the flattened tree after
        /// InitializeToCurrentModel. The handlers index it without a key check, so a clicked group
        /// with no entry throws KeyNotFoundException. Because the indexer results are mutated in
        /// place, ReportYieldOptionsPerGroup is a reference type, and entries copied from the model
        /// are the same objects the model holds.
        /// </summary>
        Dictionary<int, ReportYieldOptionsPerGroup> m_GroupVsOptions;
        /// <summary>
        /// Set only in InitializeToCurrentModel, so ReportModel, Validate, Save and every command
        /// see null until that has run.
        /// </summary>
        ReportYieldingModel m_ReportYieldingModel;
        /// <summary>
        /// Backing fields for the Checked properties. They show the state of the clicked groups and
        /// are not per-group storage, which lives in m_GroupVsOptions.
        /// </summary>
        bool m_YieldFactor;
        bool m_VonMisesStress;
        bool m_NormalStressX;
        bool m_NormalStressY;
        bool m_ShearStressXY;
        bool m_AxialStress;
        bool m_WorstVonMisesStress;
        bool m_WorstYieldFactor;
        bool m_Ratio;
        /// <summary>
        /// Created once in the constructor, so every dialog opened by OpenLDCSelectionExecute
        /// reports back to the same GetSelectedLoadCaseList delegate.
        /// </summary>
        Action<Object> m_loadCaseDetailsCallBack;
        /// <summary>
        /// Every load case offered by LoadCaseControl. GetSelectedLoadCaseList uses it to resolve
        /// IDs, Validate uses it to test for emptiness and CanWorstLoadCaseExecute uses it for its
        /// no-selection case.
        /// </summary>
        List<LoadCase> m_AllLoadcases = new List<LoadCase>();
        #endregion Private fields

        #region Public fields

        /// <summary>
        /// Backing field of SelectedLoadCases. Assigning it directly skips the change notification.
        /// </summary>
        public ObservableCollection<LoadCase> m_SelectedLoadCases;

        #endregion Public fields

        #region Construction

        #region Public constructors

        public ReportYieldingViewModel(
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            Unity.IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            Logger.LogHandler(CommonMethods.GetMethodName(), "Yielding Report Options");
            this.UnityContainer = unityContainer;
            // Loaded from the container under the key "Root" when the object is built, before any
            // navigation.
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            m_GroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            this.OpenLDCSelectionCmd = new DelegateCommand(this.OpenLDCSelectionExecute);
            this.YieldFactorCmd = new DelegateCommand(this.YieldFactorExecute);
            this.VonMisesStressCmd = new DelegateCommand(this.VonMisesStressExecute);
            this.NormalStressXCmd = new DelegateCommand(this.NormalStressXExecute);
            this.NormalStressYCmd = new DelegateCommand(this.NormalStressYExecute);
            this.ShearStressXYCmd = new DelegateCommand(this.ShearStressXYExecute);
            this.AxialStressCmd = new DelegateCommand(this.AxialStressExecute);
            // Both worst-value commands share one CanExecute check. It returns true only while
            // WorstLoadCaseChecked is set, and when it returns false it also clears their Checked
            // flags.
            this.WorstVonMisesStressCmd = new DelegateCommand(this.WorstVonMisesStressExecute, CanWorsVonMisesandYldFactorCaseExecute);
            this.WorstYieldFactorCmd = new DelegateCommand(this.WorstYieldFactorExecute, CanWorsVonMisesandYldFactorCaseExecute);
            this.RatioCmd = new DelegateCommand(this.RatioExecute);
            this.WorstLoadCaseCmd = new DelegateCommand(this.WorstLoadCaseExecute, this.CanWorstLoadCaseExecute);
            // Starts as an empty collection, so CanWorstLoadCaseExecute can read Count before any
            // model has been loaded.
            this.SelectedLoadCases = new ObservableCollection<LoadCase>();
            this.m_loadCaseDetailsCallBack = new Action<object>(GetSelectedLoadCaseList);
            Logger.LogHandler(CommonMethods.GetMethodName(), "Yielding Report Options");
        }

        #endregion Public constructors

        #endregion Construction

        #region Interface implementation

        protected override void InitializeToCurrentModel()
        {
            Logger.LogHandler(CommonMethods.GetMethodName(), "Yielding Report Options");
            // SetSelections runs first and m_ReportOptionsModel is read afterwards, which keeps
            // this order for any state the base class prepares in that call.
            SetSelections();
            m_ReportYieldingModel = m_ReportOptionsModel.YieldingModel;
            m_GroupVsOptions.Clear();
            // Flattens only two levels, the top-level nodes and their direct children. For a tree
            // A(A1, A2), B the list is A1, A2, A, B, and a grandchild of A would get no working
            // entry.
            List<GroupNodeModel> DataSourceGroupNodeModels = this.GroupTreeData.SelectMany(n => n.ChildGroups).Concat(this.GroupTreeData).ToList();
            var SelectedNodes = DataSourceGroupNodeModels.Where(node => m_ReportYieldingModel.Groups.Contains(node.GroupID));
            // The saved Groups hold innermost IDs only (see Save), so the parents are merged back
            // in here to rebuild the clicked set shown in the tree.
            var SelectedNodesList = this.CombineLeafNodesWithParents(this.GroupTreeData, SelectedNodes).ToList();
            this.CurrentClickedGroups = new ObservableCollection<GroupNodeModel>(SelectedNodesList);

            // The saved options go in first, so a group that already has stored flags keeps its
            // own object and values, and the default loop below skips it.
            m_ReportYieldingModel.GroupVsOptions.ToList().ForEach(
                   x => { m_GroupVsOptions.Add(x.Key, x.Value); });

            // Adds default options for every flattened group with no saved entry. With this, the
            // All checks in CurrentClickedGroups_CollectionChanged and the per-group writes in the
            // commands find a key for every group.
            DataSourceGroupNodeModels.ForEach(x =>
            {
                if (!m_GroupVsOptions.Keys.Contains(x.GroupID))
                {
                    m_GroupVsOptions.Add(x.GroupID, new ReportYieldOptionsPerGroup());
                }
            });

            // All boxes start unticked after a reload. They take their real values again when
            // CurrentClickedGroups_CollectionChanged recomputes them from the clicked groups.
            this.YieldFactorChecked = false;
            this.VonMisesStressChecked = false;
            this.NormalStressXChecked = false;
            this.NormalStressYChecked = false;
            this.ShearStressXYChecked = false;
            this.AxialStressChecked = false;
            this.WorstVonMisesStressChecked = false;
            this.WorstYieldFactorChecked = false;
            this.RatioChecked = false;

            // Both lists are emptied even when LoadCaseControl is null. In that case no load cases
            // are offered, Validate reports the missing-load-case message and
            // CanWorstLoadCaseExecute returns false.
            m_AllLoadcases.Clear();
            SelectedLoadCases.Clear();

            if (LoadCaseControl != null)
            {
                m_AllLoadcases.AddRange(LoadCaseControl.LoadCases);

                if (m_AllLoadcases.Any())
                {
                    List<LoadCase> listLoadCase = null;
                    // Saved IDs that match no existing load case are dropped from
                    // SelectedLoadCases, but they stay in LoadCases.
                    if (m_ReportYieldingModel.LoadCases.Count > 0)
                    {
                        // LoadCaseID is read through .Value, so a load case without an ID throws
                        // InvalidOperationException here.
                        listLoadCase = m_AllLoadcases.Where(lc => m_ReportYieldingModel.LoadCases.Contains(lc.LoadCaseID.Value))
                            .ToList();

                        this.SelectedLoadCases = new ObservableCollection<LoadCase>(listLoadCase);
                    }
                    else
                    {
                        // With no saved selection, every available ID is written into the model
                        // but SelectedLoadCases stays empty. For load cases 1, 2 and 3, LoadCases
                        // becomes [1, 2, 3] and the displayed selection has no items, which
                        // CanWorstLoadCaseExecute treats as its no-selection case.
                        foreach (var item in m_AllLoadcases)
                        {
                            m_ReportYieldingModel.LoadCases.Add(item.LoadCaseID.Value);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds ValidationMessage and leaves it empty when the settings are valid. The group message
        /// and the no-ticks message exclude each other, so at most one of them appears.
        /// </summary>
        public override void Validate()
        {
            // The message is built from scratch on each call. An empty result means the settings
            // passed every check.
            string newLine = Environment.NewLine;
            this.ValidationMessage = string.Empty;
            StringBuilder errorString = new StringBuilder();
            // The tick check reads the model's GroupVsOptions, which holds entries only for IDs in
            // Groups. Ticks on groups that have not yet been saved into Groups do not count.
            if (!this.SelectedGroups.Any())
            {
                    errorString.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0022"));
            }
            else if(!m_ReportYieldingModel.GroupVsOptions.Values.Any(option =>
                option.Ratio || option.YieldFactor || option.VonMisesStress ||
                option.NormalStressX || option.NormalStressY || option.ShearStressXY ||
                option.AxialStress || option.WorstYieldFactor || option.WorstVonMisesStress))
            {
                errorString.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0018"));
            }
            // This check is independent of the group checks, so its message can appear together
            // with either of them, and it is always preceded by a line break.
            if (!m_AllLoadcases.Any())
            {
                errorString.Append(newLine);
                errorString.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0004"));
                }
            this.ValidationMessage = errorString.ToString();
        }
        /// <summary>
        /// Each box is ticked only if every clicked group has that flag set. For clicked groups 1
        /// (YieldFactor true) and 2 (YieldFactor false), YieldFactorChecked becomes false. All on
        /// an empty collection returns true, so with nothing clicked every box shows ticked.
        /// </summary>
        protected override void CurrentClickedGroups_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.YieldFactorChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].YieldFactor);
            this.VonMisesStressChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].VonMisesStress);
            this.NormalStressXChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].NormalStressX);
            this.NormalStressYChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].NormalStressY);
            this.ShearStressXYChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].ShearStressXY);
            this.AxialStressChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].AxialStress);
            this.WorstVonMisesStressChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].WorstVonMisesStress);
            this.WorstYieldFactorChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].WorstYieldFactor);
            this.RatioChecked = this.CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].Ratio);
        }
        #region Public methods

        /// <summary>
        /// Groups and GroupMap are rebuilt from the current selection each time rather than merged
        /// with the previous save. UpdateGroupOptions runs last because it filters by the new
        /// Groups.
        /// </summary>
        public override void Save(Object arg)
        {
            m_ReportYieldingModel.Groups.Clear();
            m_ReportYieldingModel.GroupMap.Clear();
            // A parent here is a selected group whose RecurseCollection contains another selected
            // group. For a selection of A and A1, where A1 is in A's collection, A is a parent and
            // only A1 is saved.
            var parentGroups = this.SelectedGroups.Where(g => g.RecurseCollection().Any(c => this.SelectedGroups.Contains(c))).ToList();
            // Except also removes repeated nodes. The sequence is lazy and is enumerated twice
            // below, which gives the same items both times because SelectedGroups is not changed
            // in between.
            IEnumerable<GroupNodeModel> innermostGroups = this.SelectedGroups.ToList().Except(parentGroups);

            m_ReportYieldingModel.Groups.AddRange(innermostGroups.Select(x => x.GroupID));

            foreach (GroupNodeModel node in innermostGroups)
            {
                // GroupMap is keyed by GroupID. A repeated ID would throw, but Except
                // above already removes repeats.
                m_ReportYieldingModel.GroupMap.Add(node.GroupID, node.GroupName);
            }
            UpdateGroupOptions();
        }
        #endregion Public methods
        #endregion Interface implementation

        #region Public properties

        /// <summary>
        /// Each Checked setter raises its change notification on every assignment, even when the
        /// value does not change. The commands read these properties when they run, so the new
        /// value has to be set before the command executes.
        /// </summary>
        public bool YieldFactorChecked
        {
            get
            {
                return m_YieldFactor;
            }
            set
            {
                m_YieldFactor = value;
                SendPropertyChanged("YieldFactorChecked");
            }
        }

        public bool VonMisesStressChecked
        {
            get
            {
                return m_VonMisesStress;
            }
            set
            {
                m_VonMisesStress = value;
                SendPropertyChanged("VonMisesStressChecked");
            }
        }

        public bool NormalStressXChecked
        {
            get
            {
                return m_NormalStressX;
            }
            set
            {
                m_NormalStressX = value;
                SendPropertyChanged("NormalStressXChecked");
            }
        }

        public bool NormalStressYChecked
        {
            get
            {
                return m_NormalStressY;
            }
            set
            {
                m_NormalStressY = value;
                SendPropertyChanged("NormalStressYChecked");
            }
        }

        public bool ShearStressXYChecked
        {
            get
            {
                return m_ShearStressXY;
            }
            set
            {
                m_ShearStressXY = value;
                SendPropertyChanged("ShearStressXYChecked");
            }
        }

        public bool AxialStressChecked
        {
            get
            {
                return m_AxialStress;
            }
            set
            {
                m_AxialStress = value;
                SendPropertyChanged("AxialStressChecked");
            }
        }

        public bool WorstVonMisesStressChecked
        {
            get
            {
                return m_WorstVonMisesStress;
            }
            set
            {
                m_WorstVonMisesStress = value;
                SendPropertyChanged("WorstVonMisesStressChecked");
            }
        }

        public bool WorstYieldFactorChecked
        {
            get
            {
                return m_WorstYieldFactor;
            }
            set
            {
                m_WorstYieldFactor = value;
                SendPropertyChanged("WorstYieldFactorChecked");
            }
        }

        public bool RatioChecked
        {
            get
            {
                return m_Ratio;
            }
            set
            {
                m_Ratio = value;
                SendPropertyChanged("RatioChecked");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, unlike the other Checked properties.
        /// WorstLoadCaseExecute copies it into the model and re-queries the two worst-value
        /// commands.
        /// </summary>
        public bool WorstLoadCaseChecked
        {
            get;
            set;
        }

        /// <summary>
        /// Replacing the collection raises SelectedLoadCases, as InitializeToCurrentModel does.
        /// GetSelectedLoadCaseList instead clears and refills the existing instance.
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
                SendPropertyChanged("SelectedLoadCases");
            }
        }

        #endregion Public properties

        #region Protected properties

        /// <summary>
        /// Offers only frame groups for this report: the activated model's groups at a frame.
        /// </summary>
        protected override List<string> Available_Groups
        {
            get
            {
                return FEDataModel.Instance.GroupDataInfo.GroupTreeItems.Where(p => p.FrameNumber > 0).Select(p => p.GroupName).ToList();
            }
        }

        /// <summary>
        /// The model the base class works on. It is null until InitializeToCurrentModel has run.
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get
            {
                return m_ReportYieldingModel;
            }
        }

        #endregion Protected properties

        #region Commands

        public DelegateCommand OpenLDCSelectionCmd
        {
            get;
            private set;
        }

        public DelegateCommand YieldFactorCmd
        {
            get;
            private set;
        }

        public DelegateCommand VonMisesStressCmd
        {
            get;
            private set;
        }

        public DelegateCommand NormalStressXCmd
        {
            get;
            private set;
        }

        public DelegateCommand NormalStressYCmd
        {
            get;
            private set;
        }

        public DelegateCommand ShearStressXYCmd
        {
            get;
            private set;
        }

        public DelegateCommand AxialStressCmd
        {
            get;
            private set;
        }

        public DelegateCommand WorstVonMisesStressCmd
        {
            get;
            private set;
        }

        public DelegateCommand WorstYieldFactorCmd
        {
            get;
            private set;
        }

        public DelegateCommand RatioCmd
        {
            get;
            private set;
        }

        public DelegateCommand WorstLoadCaseCmd
        {
            get;
            private set;
        }

        #endregion Commands

        #region private members

        /// <summary>
        /// Rebuilds GroupOptions from the working map, keeping only the groups in Groups.
        /// </summary>
        void UpdateGroupOptions()
        {
            // Values are taken from the working map by reference, so after this call the model's
            // entries and m_GroupVsOptions share objects, and later flag writes through the map
            // reach the model directly. For Groups [5] and a map with keys 4 and 5, only key 5
            // stays.
            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_GroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
                 {
                     m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
                 });
        }

        /// <summary>
        /// The same pattern is used by every result command. First the clicked groups are updated
        /// in the working map. Then the same flag is set on the clicked groups' entries already in
        /// GroupOptions. Then GroupOptions is rebuilt, keeping only the selected group IDs.
        /// </summary>
        void YieldFactorExecute()
        {
            // Only the clicked groups change, and each must have a working entry. Its value comes
            // from YieldFactorChecked as it stands at this moment.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].YieldFactor = this.YieldFactorChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            // The loop runs over a ToList snapshot because the dictionary is cleared and refilled
            // right after. The new object assigned to groupVsOptions above is replaced on the
            // first pass and never stored.
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                // groupVsOptions points to the model's own entry, so setting the flag changes that
                // entry in place, and the temporary dictionary holds the same objects.
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.YieldFactor = this.YieldFactorChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            // Groups changes only in Save, so a group selected after the last save is not in
            // GroupVsOptions yet. Its flag sits only in the working map until Save calls
            // UpdateGroupOptions.
            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void VonMisesStressExecute()
        {
            // Writes the Von Mises flag for the clicked groups from VonMisesStressChecked,
            // following the YieldFactorExecute sequence.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].VonMisesStress = this.VonMisesStressChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.VonMisesStress = this.VonMisesStressChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void NormalStressXExecute()
        {
            // The normal-stress X flag follows the YieldFactorExecute sequence, and its value
            // comes from NormalStressXChecked.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].NormalStressX = this.NormalStressXChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.NormalStressX = this.NormalStressXChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void NormalStressYExecute()
        {
            // The normal-stress Y flag follows the YieldFactorExecute sequence, and its value
            // comes from NormalStressYChecked.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].NormalStressY = this.NormalStressYChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.NormalStressY = this.NormalStressYChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void ShearStressXYExecute()
        {
            // The XY shear flag follows the YieldFactorExecute sequence, and its value comes from
            // ShearStressXYChecked.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].ShearStressXY = this.ShearStressXYChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.ShearStressXY = this.ShearStressXYChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void AxialStressExecute()
        {
            // The axial stress flag follows the YieldFactorExecute sequence, and its value comes
            // from AxialStressChecked.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].AxialStress = this.AxialStressChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.AxialStress = this.AxialStressChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void WorstVonMisesStressExecute()
        {
            // Runs only while WorstLoadCaseChecked is set, because
            // CanWorsVonMisesandYldFactorCaseExecute gates this command.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].WorstVonMisesStress = this.WorstVonMisesStressChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.WorstVonMisesStress = this.WorstVonMisesStressChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void WorstYieldFactorExecute()
        {
            // Gated like WorstVonMisesStressExecute. While WorstLoadCaseChecked is false, the
            // command cannot run and its Checked flag is forced to false.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].WorstYieldFactor = this.WorstYieldFactorChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.WorstYieldFactor = this.WorstYieldFactorChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void RatioExecute()
        {
            // The ratio flag follows the YieldFactorExecute sequence, and its value comes from
            // RatioChecked.
            this.CurrentClickedGroups.ToList().ForEach(x =>
                m_GroupVsOptions[x.GroupID].Ratio = this.RatioChecked);

            Dictionary<int, ReportYieldOptionsPerGroup> m_TempGroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            ReportYieldOptionsPerGroup groupVsOptions = new ReportYieldOptionsPerGroup();
            foreach (KeyValuePair<int, ReportYieldOptionsPerGroup> kvp in m_ReportYieldingModel.GroupVsOptions.ToList())
            {
                groupVsOptions = kvp.Value;
                if (this.CurrentClickedGroups.Any(x => x.GroupID == kvp.Key))
                    groupVsOptions.Ratio = this.RatioChecked;
                m_TempGroupVsOptions.Add(kvp.Key, groupVsOptions);
            }

            m_ReportYieldingModel.GroupVsOptions.Clear();

            m_TempGroupVsOptions.Where(kvp => m_ReportYieldingModel.Groups.Contains(kvp.Key)).ToList().ForEach(x =>
            {
                m_ReportYieldingModel.GroupVsOptions.Add(x.Key, x.Value);
            });
        }

        void WorstLoadCaseExecute()
        {
            // The model keeps the flag as it stands when the command runs. WorstLoadCaseChecked
            // raises no notification, so it must be set before this command executes.
            m_ReportYieldingModel.WorstLoadCase = WorstLoadCaseChecked;
            // Re-querying CanExecute is what runs CanWorsVonMisesandYldFactorCaseExecute. When the
            // worst load case is unticked, that check clears both worst-value Checked properties.
            WorstVonMisesStressCmd.RaiseCanExecuteChanged();
            WorstYieldFactorCmd.RaiseCanExecuteChanged();
        }

        #endregion private members

        /// <summary>
        /// All loading happens through RefreshData, which leads to InitializeToCurrentModel.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            Logger.LogHandler(CommonMethods.GetMethodName(), "Yielding Report Options");
            this.RefreshData();
        }
        /// <summary>
        /// Here &amp;&amp; binds tighter than ||. The command is enabled for two or more selected
        /// load cases, or for none selected while some exist. With one selected it is disabled, and
        /// with nothing available and nothing selected it is disabled too.
        /// </summary>
        bool CanWorstLoadCaseExecute()
        {
            return SelectedLoadCases.Count > 1
                || !SelectedLoadCases.Any()
                && m_AllLoadcases.Any();
        }
        /// <summary>
        /// The check has side effects. Every time it runs while WorstLoadCaseChecked is false, it
        /// resets both worst-value Checked properties. The per-group options in m_GroupVsOptions
        /// are not touched.
        /// </summary>
        bool CanWorsVonMisesandYldFactorCaseExecute()
        {
            if(this.WorstLoadCaseChecked)
            {
                return true;
            }
            WorstYieldFactorChecked = false;
            WorstVonMisesStressChecked = false;
            return false;
        }
        void OpenLDCSelectionExecute()
        {
            // The view is loaded from the container under "LoadCaseDetailsView" each time the
            // command runs.
            Stage2View.ILoadCaseView view = CsrsFrameworkHelper.ResolveContainerObject<Stage2View.ILoadCaseView>("LoadCaseDetailsView");
            // The dialog gets the current LoadCases to preset its selection. It reports back
            // through GetSelectedLoadCaseList.
            view.ShowLoadCaseDetails(m_ReportYieldingModel.LoadCases,
                                      true,
                                      false,
                                      m_loadCaseDetailsCallBack,
                                      false,
                                      true);
            // Sets the message to null, not to an empty string, and leaves it cleared until the
            // next Validate call.
            this.ValidationMessage = null;
            OpenLDCSelectionCmd.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// A null answer leaves both the model and the displayed selection unchanged. A non-null
        /// answer must be a List&lt;int&gt;: any other type becomes null through the as cast, and
        /// AddRange then throws ArgumentNullException.
        /// </summary>
        private void GetSelectedLoadCaseList(object param)
        {
            if (param != null)
            {
                // The dialog's list replaces the model's IDs completely, with no merge. The
                // displayed collection is cleared in place, so views bound to it see the change
                // without a property notification.
                m_ReportYieldingModel.LoadCases.Clear();
                m_ReportYieldingModel.LoadCases.AddRange(param as List<int>);
                SelectedLoadCases.Clear();
                List<LoadCase> selectedLoadCases = new List<LoadCase>();
                if (m_ReportYieldingModel.LoadCases.Count > 0)
                {
                    // Follows the order of the IDs the dialog returned. IDs with no matching load
                    // case are skipped here but stay in LoadCases.
                    foreach (var selectedLC in m_ReportYieldingModel.LoadCases)
                    {
                        int iLoadCaseID = selectedLC;
                        // IDs are matched against m_AllLoadcases, so only load cases loaded by the
                        // last InitializeToCurrentModel can be shown. For a reply of [7, 3] with
                        // load cases 3 and 7 available, the selection becomes load case 7 followed
                        // by load case 3.
                        LoadCase lc = m_AllLoadcases.FirstOrDefault(l => l.LoadCaseID.Value == iLoadCaseID);
                        if (lc != null)
                            selectedLoadCases.Add(lc);
                    }
                    SelectedLoadCases.AddRange(selectedLoadCases);
                }
            }
        }
    }
}
