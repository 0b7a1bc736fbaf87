/*
 * Backs the load case control screen: it exposes a LoadCaseControlModel holding load patterns and
 * load cases, together with option lists, visibility flags and tooltip texts for binding. Commands
 * built in the constructor filter which grid cells accept pasted values and delete selected rows.
 * A row deletion goes ahead only when every selected item is user defined and the dialog service
 * gets a confirmation. Deleting a pattern also deletes its audit trail entry, every load case that
 * matches it, and marks the model as changed for strength analysis. SaveData clears validation
 * messages only once the pattern and case collections pass its checks.
 */
using System;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Csrs.LoadsModule.Views;
using Csrs.Common.Base;
using System.Windows;
using System.Collections.ObjectModel;
using Csrs.DataModelEntities.Model;
using Csrs.Common;
using System.Text;
using Csrs.Common.Command;
using Csrs.Common.StructuralObjects;
using Csrs.Common.EventAggregator;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Windows.DataPresenter;
using Csrs.DataModel.Entities;
using Infragistics.Windows.Editors;

using Csrs.Common.CommonEntities;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common.Constants;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using Microsoft.Practices.ServiceLocation;
using Csrs.Interfaces;
using Csrs.LDCSDataAccessWrapper;
using ModelProcessMaster = Csrs.LoadsModule.ViewModels.DACWrapperInstance;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LoadCaseViewModel : BaseViewModel
    {
        #region members
        /// <summary>
        /// Model that holds the pattern and case collections; the delete handlers and SaveData work
        /// on whatever instance is current at call time.
        /// </summary>
        DataModelEntities.Model.LoadCaseControlModel m_LoadCaseControlModel = new DataModelEntities.Model.LoadCaseControlModel();
        ObservableCollection<LoadPattern> m_lstUserDefinedLoadPatterns = new ObservableCollection<LoadPattern>();
        /// <summary>
        /// Public mutable fields, not properties, so writes to them raise no change notification.
        /// </summary>
        public bool m_isPrevUnevenLoading = false;
        public bool m_isPrevUnevenLoading2020;
        bool isCrossTie = false;
        List<KeyValuePair<string, string>> m_lstStrengthEDWS = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWBMSign = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWSFADJ = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWSFTargetLocation = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWBMADJ = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Maps a property name to a PropChngDelagte; the key is the property name string.
        /// </summary>
        Dictionary<string, PropChngDelagte> m_PropertyChangedDecisions = new Dictionary<string, PropChngDelagte>();
        bool m_IsStrengthEnabled;
        bool m_IsFatigueEnabled;
        ISocketServices m_SocketService;
        IDialogService m_dialogService;
        ObservableCollectionExtention<TaskItem> m_lstAnalysisType = new ObservableCollectionExtention<TaskItem>();
        ObservableCollectionExtention<TaskItem> m_lstOTManualLoadingCondtn = new ObservableCollectionExtention<TaskItem>();
        DataModel.Entities.CompartmentInformationModel m_compartmentInformationModel;
        bool isOilTankerA = false;
        bool m_IsOptionChangeInProcess = false;
        bool m_IsSymbolDirty;
        private Visibility m_IsRuleYearVer2020;
        private Visibility m_IsRuleYearVerNon2020;

        /// <summary>
        /// Backing field for SelLoadPattern, whose setter raises no change notification.
        /// </summary>
        private LoadPattern m_selLoadPattern;

        #endregion


        #region Constructor

        public LoadCaseViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService _dialogservice, ISocketServices socketServices)
            : base(regionManager, eventAggregator)
        {
            this.Title = "Load Case Control";
            this.IsVisible = true;
            m_SocketService = socketServices;
            this.m_dialogService = _dialogservice;

            // Each grid command is bound to its handler here, so the handlers run only through
            // these command instances.
            this.CellValueCopyCmd = new BaseCommand(OnCellValuePaste);
            this.CellPasteCmdOnLoadCaseGrid = new BaseCommand(PasteLoadCaseCell);// cell paste for load cases data grid
            this.DeletingCmd = new BaseCommand(DeletePattern);
            this.CanDeleteLoadPatternCommand = new BaseCommand(DeleteLoadPatternCmd_CanExecute);
            this.DeletingLoadCaseCmd = new BaseCommand(DeleteLoadCaseCmd_Execute);
            this.CanDeleteLoadCaseCommand = new BaseCommand(DeleteLoadCaseCmd_CanExecute);

            // Subscribes OnSaveHandler to the aggregator's OnSave event, so a save published
            // anywhere reaches this view model for as long as the subscription lasts.
            eventAggregator.GetEvent<OnSave>().Subscribe(OnSaveHandler);
            // Seeds the loading condition choices with exactly two entries, in this order:
            // Seagoing, then Harbour.
            LoadingConditions = new ObservableCollection<string>();
            LoadingConditions.Add("Seagoing");
            LoadingConditions.Add("Harbour");

        }
        #endregion


        #region Command instances

        public BaseCommand CellValueCopyCmd { get; set; }

        public BaseCommand DeletingCmd { get; set; }
        public BaseCommand CanDeleteLoadPatternCommand { get; set; }
        public BaseCommand CellPasteCmdOnLoadCaseGrid { get; set; }
        public BaseCommand DeletingLoadCaseCmd { get; set; }
        public BaseCommand CanDeleteLoadCaseCommand { get; set; }
        #endregion

        #region property Members
        public bool IsSymbolDirty
        {
            get
            {
                return this.m_IsSymbolDirty;
            }
            set
            {
                this.m_IsSymbolDirty = value;
                RaisePropertyChanged("IsSymbolDirty");
            }
        }
        public Visibility IsRuleYearVer2020
        {
            get
            {
                return this.m_IsRuleYearVer2020;
            }
            set
            {
                this.m_IsRuleYearVer2020 = value;
                RaisePropertyChanged("IsRuleYearVer2020");
            }
        }

        public Visibility IsRuleYearVerNon2020
        {
            get
            {
                return this.m_IsRuleYearVerNon2020;
            }
            set
            {
                this.m_IsRuleYearVerNon2020 = value;
                RaisePropertyChanged("IsRuleYearVerNon2020");
            }
        }

        public bool IsStrengthEnabled
        {
            get
            {
                return m_IsStrengthEnabled;
            }
            set
            {
                m_IsStrengthEnabled = value;
                RaisePropertyChanged("IsStrengthEnabled");
            }
        }
        public bool IsFatigueEnabled
        {
            get
            {
                return m_IsFatigueEnabled;
            }
            set
            {
                m_IsFatigueEnabled = value;
                RaisePropertyChanged("IsFatigueEnabled");
            }

        }
        /// <summary>
        /// Setting the selection raises no PropertyChanged, so a binding does not see a value
        /// assigned from code.
        /// </summary>
        public LoadPattern SelLoadPattern
        {
            get { return m_selLoadPattern; }
            set
            {
                m_selLoadPattern = value;
            }
        }

        /// <summary>
        /// Replacing the collection raises no notification; adding or removing items raises the
        /// collection's own change events.
        /// </summary>
        public ObservableCollection<LoadPattern> LstUserDefinedLoadPatterns
        {
            get { return m_lstUserDefinedLoadPatterns; }
            set { m_lstUserDefinedLoadPatterns = value; }
        }

        public bool IsOilTankerA
        {
            get { return isOilTankerA; }
            set
            {
                isOilTankerA = value;
                RaisePropertyChanged("IsOilTankerA");
            }

        }



        /// <summary>
        /// These option lists are plain List instances with silent setters, so a binding only sees
        /// them in the state they were in when it first read them.
        /// </summary>
        public List<KeyValuePair<string, string>> LstSWBMADJ
        {
            get { return m_lstSWBMADJ; }
            set { m_lstSWBMADJ = value; }
        }
        public List<KeyValuePair<string, string>> LstSWSFTargetLocation
        {
            get { return m_lstSWSFTargetLocation; }
            set { m_lstSWSFTargetLocation = value; }
        }
        public List<KeyValuePair<string, string>> LstSWSFADJ
        {
            get { return m_lstSWSFADJ; }
            set { m_lstSWSFADJ = value; }
        }

        public List<KeyValuePair<string, string>> LstSWBMSign
        {
            get { return m_lstSWBMSign; }
            set { m_lstSWBMSign = value; }
        }
        public List<KeyValuePair<string, string>> LstStrengthEDWS
        {
            get { return m_lstStrengthEDWS; }
            set { m_lstStrengthEDWS = value; }
        }



        public DataModelEntities.Model.LoadCaseControlModel LoadCaseControlModel
        {
            get { return m_LoadCaseControlModel; }
            set
            {
                m_LoadCaseControlModel = value;
                RaisePropertyChanged("LoadCaseControlModel");
            }
        }
        public ObservableCollectionExtention<TaskItem> lstAnalysisType
        {
            get
            {
                return m_lstAnalysisType;
            }
            set
            {
                m_lstAnalysisType = value;
            }
        }
        /// <summary>
        /// The text is rebuilt on every read; each AppendLine adds a newline, so the text ends with
        /// a trailing line break.
        /// </summary>
        public string SWSFAdjReqdToolTip
        {
            get
            {
                StringBuilder str = new StringBuilder();
                str.AppendLine("A - Adjustment Required");
                str.AppendLine("C - Conditional Adjustment");
                str.AppendLine("N - No Adjustment");
                return str.ToString();
            }
        }
        public string SWBMAdjReqdToolTip
        {
            get
            {
                StringBuilder str = new StringBuilder();
                str.AppendLine("A - Adjustment Required");
                str.AppendLine("N - No Adjustment");
                return str.ToString();
            }
        }
        /// <summary>
        /// Sag/Hog dropdown tooltip
        /// </summary>
        public string Sign
        {
            get
            {
                StringBuilder str = new StringBuilder();
                str.AppendLine("Sag - Sagging (-Ve)");
                str.AppendLine("Hog - Hogging (+Ve)");
                return str.ToString();
            }
        }


        public ObservableCollection<string> LoadingConditions
        {
            get;
            set;
        }

        /// <summary>
        /// Always returns an empty string, so no tooltip text is shown for this target location.
        /// </summary>
        public string TargetLocationToolTip
        {
            get
            {
                return "";
            }
        }
        public string FatigueTargetLocationToolTip
        {
            get
            {
                StringBuilder detail = new StringBuilder();
                detail.AppendLine("C1- Check if adjustment to be done and system determines the target location");
                detail.AppendLine("C2- When midship does not lie in midhold of the 3-hold model, target location to be determined based on sign of hull girder loads as per Ch-7, Sec-2, Table");
                return detail.ToString();
            }
        }

        public bool IsEmBallastEnabled
        {
            get
            {
                // Recomputed on every read and never announced through PropertyChanged. It is true
                // only when the process master's model source is Report and the default emergency
                // ballast rule constant is also true.
                return (DataAccessCommonUtil.GetModelSource(ModelProcessMaster.Instance.processMaster) == ModelType.Report)
                    && ApplicationConstants.DefaultEmergencyBallastRuleValue;
            }
        }

        public ObservableCollectionExtention<TaskItem> lstOTManualLoadingCondtn
        {
            get
            {
                return m_lstOTManualLoadingCondtn;
            }
            set
            {
                m_lstOTManualLoadingCondtn = value;
            }
        }


        public DataModel.Entities.CompartmentInformationModel CompartmentInformationModel
        {
            get { return m_compartmentInformationModel; }
            set { this.m_compartmentInformationModel = value; }
        }

        #endregion

        #region Methods

        #region Cell range picker

        /// <summary>
        /// Decides whether a pasted value may land in a load pattern cell. Only Draught, GM and Kr
        /// cells whose IsEditable is true leave PastingAction untouched; every other case sets
        /// CancelAndContinue, so that cell is skipped and the paste goes on to the next cell.
        /// </summary>
        void OnCellValuePaste(object param)
        {
            var brokenSetting = param as CsrsCellValuePastingArgs;
            var lpLoadPattern = brokenSetting.DataItem as LoadPattern;
            // Takes the text before the first dot as the column name, so a FullPath of "GM.Value"
            // becomes "GM"; a path without a dot is used whole.
            var cellName = brokenSetting.FullPath.Split(new char[] { '.' })[0];
            switch (cellName)
            {
                case "Draught":
                    {
                        // IsEditable is nullable and read through Value, so a null editability
                        // flag makes this line throw instead of cancelling.
                        if (lpLoadPattern.Draught.IsEditable.Value)
                            break;
                        brokenSetting.PastingAction = CellValuePastingEnum.CancelAndContinue;
                        return;
                    }
                case "GM":
                    {
                        if (lpLoadPattern.GM.IsEditable.Value)
                            break;
                        brokenSetting.PastingAction = CellValuePastingEnum.CancelAndContinue;
                        return;
                    }
                // The match is case sensitive, so a column path starting with "KR" falls to the
                // default branch and is cancelled.
                case "Kr":
                    {
                        if (lpLoadPattern.Kr.IsEditable.Value)
                            break;
                        brokenSetting.PastingAction = CellValuePastingEnum.CancelAndContinue;
                        return;
                    }
                // Any column not listed above refuses pasted values.
                default:
                    {
                        brokenSetting.PastingAction = CellValuePastingEnum.CancelAndContinue;
                        break;
                    }
            }
        }


        /// <summary>
        /// Filters paste on the load case grid. For a non user defined load case every cell is
        /// cancelled. For a user defined one, paste is left alone only for cell names matched by
        /// the first group of case labels; all other cells are cancelled.
        /// </summary>
        void PasteLoadCaseCell(object obj)
        {
            var brokenSetting = obj as CsrsCellValuePastingArgs;
            if (DataAccessCommonUtil.IsUserDefinedModel(brokenSetting.DataItem as LoadCase))
            {
                // Only the part before the first dot is compared, the same way as in the pattern
                // grid.
                var cellName = brokenSetting.FullPath.Split(new char[] { '.' })[0];
                switch (cellName)
                {
                    case "Draught":
                    case "GM":
                    case "KR":
                    case "SWBM.Calculated":
                        {
                            break;
                        }
                    default:
                        {
                            brokenSetting.PastingAction = CellValuePastingEnum.CancelAndContinue;
                            break;
                        }
                }
            }
            else
            {
                brokenSetting.PastingAction = CellValuePastingEnum.CancelAndContinue;
            }
        }



        #endregion
        #region Load Patterns
        /// <summary>
        /// Sets Cancel to true exactly when every selected pattern is user defined. An empty
        /// selection also gives true, because All returns true for no items.
        /// </summary>
        void DeleteLoadPatternCmd_CanExecute(object obj)
        {
            var eventArgs = obj as CsrsRowDeletingEventArgs;
            IEnumerable<LoadPattern> lstLoadPattern = eventArgs.DataItems.Cast<LoadPattern>();
            eventArgs.Cancel = lstLoadPattern.All((x) => DataAccessCommonUtil.IsUserDefinedModel(x));

        }
        /// <summary>
        /// Handles deletion of the selected pattern rows as one batch. It may be raised once for
        /// each row, but it acts only for the first selected item. Cancel is always set to false,
        /// whatever the user answers.
        /// </summary>
        void DeletePattern(object obj)
        {
            var dsm = new DeletePatternState();

            var eventArgs = (CsrsRowDeletingEventArgs)obj;
            eventArgs.Cancel = false;
            // Any selected item after the first returns at once, so the selection is handled a
            // single time; IndexOf returns -1 for an item not in the list, and that case goes on.
            if (eventArgs.DataItems.IndexOf(eventArgs.DataItem) > 0)
            {
                eventArgs.Cancel = false;
                return;
            }
            // Assumes DataItems is a List<object>; any other type makes the as-cast yield null,
            // and the Cast call then throws.
            dsm.loadPatterns = (eventArgs.DataItems as List<object>).Cast<LoadPattern>().ToList<LoadPattern>();
            // One system pattern in the selection stops the whole batch, with a message, before
            // anything is deleted.
            if (dsm.loadPatterns.Any(lp => !DataAccessCommonUtil.IsUserDefinedModel(lp)))
            {
                MessageBox.Show("Please select only user defined patterns to continue with delete operation.");
                eventArgs.Cancel = false;
                return;
            }
            // Checks once for the whole selection whether any load case belongs to any selected
            // pattern, only to add the cascade warning to the prompt.
            bool lcPresent = LoadCaseControlModel.LoadCasesCollection.Any(dsm.MatchesAnyPattern);
            var sb = new StringBuilder("Are you sure you want to delete selected load patterns?");
            if (lcPresent)
            {
                sb.AppendLine();
                sb.Append("Please note that all the load cases associated with this Load Pattern ID will also be deleted.");
            }
            // Any answer other than Yes leaves every pattern and load case in place.
            if (m_dialogService.Show("Contoso CSR FEA", sb.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
                return;
            foreach (var lpLoadPattern in dsm.loadPatterns)
            {
                var dsm2 = new LoadPatternMatcher();
                dsm2.loadPattern = lpLoadPattern;
                // The audit trail entry is deleted through the data layer before the pattern
                // leaves the in-memory collections.
                LoadPatternDAL.Instance.DeleteLoadPatternAuditTrailInfo(dsm2.loadPattern);
                LoadCaseControlModel.LoadPatternsCollection.Remove(dsm2.loadPattern);
                m_lstUserDefinedLoadPatterns.Remove(dsm2.loadPattern);
                // Marks the model as updated for STRENGTH analysis, passing the model id as a
                // string by reference; ModelId.Value throws if the id has no value.
                if (DataAccessCommonUtil.IsUserDefinedModel(dsm2.loadPattern))
                {
                    var itemOldValue = LoadCaseControlModel.ModelId.Value.ToString();
                    ModelProcessMaster.Instance.processMaster.UpdateModelUpdationFlag(ModelEnum.AnalysisType.STRENGTH, ref itemOldValue);
                }

                // The matching cases are copied with ToList first, so the loop does not walk the
                // live collection while DeleteLoadCase runs for each case.
                foreach (var lc in LoadCaseControlModel.LoadCasesCollection.Where(dsm2.MatchesPattern).ToList<LoadCase>())
                {
                    DeleteLoadCase(lc);

                }
            }
        }
        #endregion
        #region Load Case
        /// <summary>
        /// Sets Cancel to true exactly when every selected load case is user defined; an empty
        /// selection gives true.
        /// </summary>
        public void DeleteLoadCaseCmd_CanExecute(object obj)
        {
            var eventArgs = obj as CsrsRowDeletingEventArgs;
            IEnumerable<LoadCase> lstLoadCase = eventArgs.DataItems.Cast<LoadCase>();
            eventArgs.Cancel = lstLoadCase.All((x) => DataAccessCommonUtil.IsUserDefinedModel(x));
        }
        /// <summary>
        /// Deletes the selected load case rows as one batch. Only the first selected item triggers
        /// the work, system load cases block the whole batch, and Cancel always ends up false.
        /// </summary>
        public void DeleteLoadCaseCmd_Execute(object obj)
        {
            var eventArgs = (CsrsRowDeletingEventArgs)obj;

            eventArgs.Cancel = false;
            // The typed list is built before the first-item check, so the cast runs, and can
            // throw, even on the calls that return early.
            List<LoadCase> lstLoadCaseToBeDeleted = (eventArgs.DataItems as List<object>).Cast<LoadCase>().ToList<LoadCase>();
            if (eventArgs.DataItems.IndexOf(eventArgs.DataItem) > 0)
            {
                eventArgs.Cancel = false;
                return;
            }
            if (lstLoadCaseToBeDeleted.Any(x => !DataAccessCommonUtil.IsUserDefinedModel(x)))
            {
                MessageBox.Show("Please select only user defined load cases to continue with delete operation.");
                eventArgs.Cancel = false;
                return;
            }

            // Only a No answer stops the delete, so any other result from the dialog service goes
            // on to delete the cases.
            if (m_dialogService.Show("Contoso CSR FEA", "Are you sure you want to delete the selected load cases?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
            {
                eventArgs.Cancel = false;
                return;
            }
            foreach (LoadCase loadCase in lstLoadCaseToBeDeleted)
            {
                DeleteLoadCase(loadCase);
            }
        }
        #endregion
        /// <summary>
        /// Clears ValidityErrors and ValidityWarnings only when at least one load pattern exists
        /// and there are no duplicate patterns and no orphan load cases. Otherwise it returns early
        /// and any earlier messages stay in place.
        /// </summary>
        public void SaveData()
        {
            // The null check comes first, so Any is never called on a null pattern collection; the
            // duplicate and orphan collections are read without a null check.
            if (this.LoadCaseControlModel.LoadPatternsCollection == null || this.LoadCaseControlModel.LoadPatternsCollection.Any() == false
                || this.LoadCaseControlModel.DuplicateLoadPatterns.Any()
                || this.LoadCaseControlModel.OrphanLoadCases.Any()) return;
            this.ValidityErrors = null;
            this.ValidityWarnings = null;
        }
        #endregion
    }
}
