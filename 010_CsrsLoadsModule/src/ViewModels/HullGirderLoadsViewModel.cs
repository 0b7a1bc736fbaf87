using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Windows;
using Infragistics.Documents.Excel;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Controls.Charts;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Stage2.Common.Converters;
using Csrs.CustomControls;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Controls;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Defines Business Logic for Hull Girder Loads Form
    /// </summary>
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        #region Variables
        private ILoggerFacade m_logger;
        private bool m_OnePlotSelected;
        private bool m_OneLoadCaseSelected;
        /// <summary>
        /// Starts true, while m_OneLoadCaseSelected starts false. The two are independent fields
        /// and nothing in this class keeps them in sync.
        /// </summary>
        private bool m_NoLoadCaseIsSelected = true;

        private bool m_IsFatigueSelected;
        private bool m_IsMidOfMidHoldEnabled;
        private bool m_AreRulesCalculated;

        private ISocketServices m_SocketService;
        private HullGirderLoadsModel m_HullGirderLoadsModel;
        private IUnityContainer m_Container;

        private List<string> m_Titles = new List<string>();
        private bool m_IsOnePlotSelected;
        private bool m_IsVBMBeforeChecked;
        private bool m_IsVBMAfterChecked;
        private bool m_IsVBMTargetChecked;
        private bool m_IsHBMBeforeChecked;
        private bool m_IsHBMAfterChecked;
        private bool m_IsHBMTargetChecked;
        private bool m_IsVSFBeforeChecked;
        private bool m_IsVSFAfterChecked;
        private bool m_IsVSFTargetChecked;
        public CsrsXamDataChart Chart;

        private bool m_IsVLAfterChecked;
        private bool m_IsVLBeforeChecked;
        private bool m_IsHSFBeforeChecked;
        private bool m_IsHSFAfterChecked;
        private bool m_IsHLBeforeChecked;
        private bool m_IsTMBeforeChecked;
        private bool m_IsTMAfterChecked;
        private bool m_IsTMTargetChecked;
        private bool m_IsAFBeforeChecked;
        private bool m_CanPlot;

        private double m_MinValue;
        private double m_MaxValue;

        private DataPoint MinDataPoint;
        private DataPoint MaxDataPoint;

        double m_MidAftLoc;

        private double m_MidFwdLoc;
        private double m_MidOfMidHold;
        private string m_BusyMessage;
        private IDialogService m_dialogService;
        private bool m_IsStrengthEnabled;
        private bool m_IsFatigueEnabled;
        /// <summary>
        /// Built during construction by joining the text of HGLCmod1 and HGLCmod2 from the
        /// "Cardmod" container object. "Cardmod" therefore has to be registered before this view
        /// model is created.
        /// </summary>
        private string modelBasedRemKey = CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Cardmod").HGLCmod1.ToString() + CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Cardmod").HGLCmod2.ToString();
        private bool m_IsButtonEnabled = true;
        System.Action<Object> m_loadCaseDetailsCallBack;
        private bool m_bValueUpdating;
        /// <summary>
        /// The balancing lists and m_ReHGTs are the data written to the Excel result summary.
        /// m_ReHGTs is also the input to balancing and to the load position check.
        /// </summary>
        private List<BalancingDTO> m_BlancingDTOs = new List<BalancingDTO>();
        private List<BalancingDTO> m_BalancingDTOsAdj = new List<BalancingDTO>();
        private List<RuleEngineHGT> m_ReHGTs = new List<RuleEngineHGT>();
        private List<RuleEngineHGT> m_ReHGTsSim = new List<RuleEngineHGT>();
        private bool m_ShowMidHold = true;
        private bool m_ShowBhdLocations = true;

        /// <summary>
        /// Delegate to be called back from HullGirderLoadCasesViewModel 
        /// </summary>
        public Action<object> CallToView;
        public bool HasForce;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the container and logger first, because the dialog service is resolved from the
        /// container on the next step. An empty "HGLCmod" collection is registered only when none
        /// exists yet, so later code that resolves that key finds a collection and an existing one
        /// is kept. The commands and the callback are created before the socket services.
        /// </summary>
        public HullGirderLoadsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container, ILoggerFacade logger)
            : base(regionManager, eventAggregator)
        {

            m_Container = container;
            m_logger = logger;
            m_dialogService = m_Container.Resolve<IDialogService>();
            if (CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<HullGirderLoadItem>>("HGLCmod") == null)
            {
                CsrsFrameworkHelper.AddContainerObject<ObservableCollection<HullGirderLoadItem>>("HGLCmod", new ObservableCollection<HullGirderLoadItem>());
            }
            InitializeCommands();
            CreateSocketServices();
        }
        #endregion

        #region Delegate commands
        /// <summary>
        /// Select curve selection
        /// </summary>
        public DelegateCommand<string> SelectCurvesCommand { get; set; }

        /// <summary>
        /// Command to adjust the loads
        /// </summary>
        public DelegateCommand AdjustLoadsCommand { get; private set; }

        /// <summary>
        /// Command to open the Load Case Details view
        /// </summary>
        public DelegateCommand LoadCaseDetails { get; private set; }

        /// <summary>
        /// Create an Excel File for Result Summary Report
        /// </summary>
        public DelegateCommand OpenResultSummaryCommand { get; private set; }

        /// <summary>
        /// Execute plot Command
        /// </summary>
        public DelegateCommand PlotCommand { get; private set; }

        /// <summary>
        /// Initialize the DelegateCommand
        /// </summary>
        private void InitializeCommands()
        {
            // Each command is bound to a private handler in this class. AdjustLoadsCommand
            // validates before it adjusts, and OpenResultSummaryCommand goes through the progress
            // dialog rather than straight to the report.
            this.SelectCurvesCommand = new DelegateCommand<string>(SelectCurves);
            this.LoadCaseDetails = new DelegateCommand(ExecuteLoadCaseDetails);
            this.AdjustLoadsCommand = new DelegateCommand(AdjustLoads);
            this.OpenResultSummaryCommand = new DelegateCommand(OpenResultSummaryWithProgress);
            this.PlotCommand = new DelegateCommand(Plot);
            // Kept as a field so that the same delegate instance, bound to GetSelectedLoadCaseIDs,
            // can be handed out once it has been created here.
            m_loadCaseDetailsCallBack = new Action<object>(GetSelectedLoadCaseIDs);
        }
        /// <summary>
        /// The group cases ("vbm", "hbm", "vsf", "vl", "tm") switch the whole group together. The
        /// group is cleared only when every member is already checked; otherwise every member is
        /// set. For example, with VBM Before checked but After unchecked, "vbm" checks Before,
        /// After and Target. The cases "hsf" and "hl" toggle a single flag. Any other name,
        /// including null, falls to the default and toggles the AF flag.
        /// </summary>
        private void SelectCurves(string name)
        {
            switch (name)
            {
                case "vbm":
                    if (IsVBMBeforeChecked && IsVBMAfterChecked && IsVBMTargetChecked)
                    {
                        IsVBMTargetChecked = IsVBMAfterChecked = IsVBMBeforeChecked = false;
                    }
                    else
                    {
                        IsVBMTargetChecked = IsVBMAfterChecked = IsVBMBeforeChecked = true;
                    }
                    break;
                case "hbm":
                    if (IsHBMBeforeChecked && IsHBMAfterChecked && IsHBMTargetChecked)
                    {
                        IsHBMTargetChecked = IsHBMAfterChecked = IsHBMBeforeChecked = false;
                    }
                    else
                    {
                        IsHBMTargetChecked = IsHBMAfterChecked = IsHBMBeforeChecked = true;
                    }
                    break;
                case "hsf":
                    IsHSFBeforeChecked = !IsHSFBeforeChecked;
                    break;
                case "vsf":
                    if (IsVSFBeforeChecked && IsVSFAfterChecked && IsVSFTargetChecked)
                    {
                        IsVSFTargetChecked = IsVSFAfterChecked = IsVSFBeforeChecked = false;
                    }
                    else
                    {
                        IsVSFTargetChecked = IsVSFAfterChecked = IsVSFBeforeChecked = true;
                    }
                    break;
                case "vl":
                    if (IsVLBeforeChecked && IsVLAfterChecked)
                    {
                        IsVLAfterChecked = IsVLBeforeChecked = false;
                    }
                    else
                    {
                        IsVLAfterChecked = IsVLBeforeChecked = true;
                    }
                    break;
                case "hl":
                    IsHLBeforeChecked = !IsHLBeforeChecked;
                    break;
                case "tm":
                    if (IsTMBeforeChecked && IsTMAfterChecked && IsTMTargetChecked)
                    {
                        IsTMTargetChecked = IsTMAfterChecked = IsTMBeforeChecked = false;
                    }
                    else
                    {
                        IsTMTargetChecked = IsTMAfterChecked = IsTMBeforeChecked = true;
                    }
                    break;
                default:
                    IsAFBeforeChecked = !IsAFBeforeChecked;
                    break;
            }
        }

        /// <summary>
        /// The report is not written directly. It runs inside the shared "Progressbar" dialog,
        /// whose text is set before the call starts.
        /// </summary>
        private void OpenResultSummaryWithProgress()
        {
            var progress = CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar");
            progress.ChangeProgressbarText("Opening Result Summary in Excel...");
            progress.ShowDialogAndExecuteMethodAsync(() => OpenResultSummary());
        }
        /// <summary>
        /// Plotting is refused with a warning unless m_OneLoadCaseSelected is true. That field is
        /// false by default, so the warning shows until a selection sets it. The chart refresh then
        /// runs through the progress dialog.
        /// </summary>
        private void Plot()
        {
            if (!m_OneLoadCaseSelected)
            {
                m_dialogService.ShowMessageBox("Hull Girder Loads", "Please select at least one load case to view the curve",
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var progress = CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar");
            progress.ChangeProgressbarText("Plotting Chart...");
            progress.ShowDialogAndExecuteMethodAsync(() => RefreshOnUI());
        }

        /// <summary>
        /// Opens Result Report in Excel
        /// </summary>
        private void OpenResultSummary()
        {
            var feDataModel = CsrsFrameworkHelper.ResolveContainerObject<FEDataModel>();
            // The report is built from the current balancing lists and m_ReHGTs. It also takes the
            // model type from "Stage1ShipParticulars", the "Cardmod" object and the grid file name
            // registered under FEDataModel.De_Grid_File_Name, and it is written in Excel 2007
            // format.
            Hgl.ReportDll.ReportDll.ResultSummaryExcel(m_BlancingDTOs, m_BalancingDTOsAdj, m_ReHGTs, CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Stage1ShipParticulars").ModelType, 
                WorkbookFormat.Excel2007, CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Cardmod"), CsrsFrameworkHelper.ResolveContainerObject<string>(FEDataModel.De_Grid_File_Name));
        }
        /// <summary>
        /// Adjusts the Model Based loads
        /// 
        /// </summary>
        private void AdjustLoads()
        {

            try
            {
                // ValidateHullGirderData signals success with a null or empty string. Any other
                // text is the error message, which is shown to the user and logged at high
                // priority, and in that case Adjust is not started.
                string isOk = ValidateHullGirderData();
                if (String.IsNullOrEmpty(isOk))
                {
                    var progress = CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar");
                    progress.ChangeProgressbarText( "Adjusting Loads...");
                    progress.ShowDialogAndExecuteMethodAsync(() => Adjust());
                }
                else
                {
                    m_dialogService.ShowMessageBox("Error", isOk,
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    m_logger.Log(isOk, Category.Exception, Priority.High);
                }
            }
            catch (CsrsException Ex)
            {
                // Only CsrsException is handled here. Other exception types propagate to the
                // caller.
                Ex.Handle();
            }

        }
        /// <summary>
        /// Scans m_ReHGTs in order. At the first "Method 1" entry whose Location is neither "FWD"
        /// nor "AFT", it writes that entry's DBMPosition into result and returns false. The string
        /// comparisons are case-sensitive, so "fwd" counts as wrong. An empty list, or one with no
        /// "Method 1" entries, returns true and leaves result untouched.
        /// </summary>
        private bool AllLoadPositionsAreCorrect(ref string result)
        {
            foreach (RuleEngineHGT reHGT in m_ReHGTs)
            {
                if (reHGT.TargetName == "Method 1") // only method 1 panels need to be checked
                {
                    if (reHGT.Location != "FWD" && reHGT.Location != "AFT") // only FWD and AFT locations are allowed
                    {
                        result = reHGT.DBMPosition.ToString();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Requires a non-empty BoundaryConditionsDataModel collection and an entry whose
        /// LoadCaseID equals the LoadCaseNumber in "Stage1ShipParticulars". That entry must have
        /// both the forward and aft vertical bulkhead conditions set. If several entries share the
        /// load case ID, only the first is checked.
        /// </summary>
        private bool AreBoundaryContionsCalculated()
        {
            // is there a boundary conditions calculator module with the selected/only one loadcase id
            if (CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<BoundaryConditionsDataModel>>() == null ||
                CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<BoundaryConditionsDataModel>>().Count <= 0) return false;
            BoundaryConditionsDataModel selectedBoundaryCondition = CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<BoundaryConditionsDataModel>>().
                FirstOrDefault(x => x.LoadCaseID == CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Stage1ShipParticulars").LoadCaseNumber);
            if (selectedBoundaryCondition == null || selectedBoundaryCondition.VerticalToFwdBulkheadCondition == null ||
               selectedBoundaryCondition.VerticalToAftBulkheadCondition == null) return false;
            return true;
        }
        private bool AreFramePropertiesCalculated()
        {
            bool framecalculated = true;
            // Iterates over a copy of the registered collection, so changes to the original during
            // the loop do not disturb the enumeration. The loop does not stop early: one item that
            // is not applicable makes the result false. An empty collection yields true.
            foreach (var i in new ObservableCollection<FramePropertyDataModel>(CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<FramePropertyDataModel>>()))
            {
                if (!i.IsApplicable)
                    framecalculated = false;
            }
            return framecalculated;
        }

        /// <summary>
        /// Checks the number of bulkheads installed in the model
        /// </summary>
        /// <returns>True if correct number of bulkheads are installed, else false</returns>
        private bool NoOfBhdCorrect()
        {
            // The expected count of entries in "BulkHeadPistionRelativeToAftPerpendicular" depends
            // on the model type. Bulkcarrier expects exactly 3. DoublehullLNG accepts 4 or 5.
            // CrudeOil and Doublehull accept 4 or 5 when the ship type is Bulk, and otherwise
            // exactly 4. Every other model type expects 4. For example, a Doublehull tanker with 5
            // bulkheads fails. Each mismatch returns false at once, so result is only returned as
            // true.
            bool result = true;
            // short check with a switch
            switch (CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Stage1ShipParticulars").ModelType)
            {
                case ModelType.Bulkcarrier:
                    if (CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("BulkHeadPistionRelativeToAftPerpendicular").ToArray().Count() != 3)
                    {
                        return false;
                    }
                    break;
                case ModelType.DoublehullLNG:
                    if (CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("BulkHeadPistionRelativeToAftPerpendicular").ToArray().Count() != 4 &&
                        CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("BulkHeadPistionRelativeToAftPerpendicular").ToArray().Count() != 5)
                    {
                        return false;
                    }
                    break;
                case ModelType.CrudeOil:
                case ModelType.Doublehull:
                    if (CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Stage1ShipParticulars").ShipType == ShipType.Bulk)
                    {
                        if (CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("BulkHeadPistionRelativeToAftPerpendicular").ToArray().Count() != 4 &&
                            CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("BulkHeadPistionRelativeToAftPerpendicular").ToArray().Count() != 5)
                            return false;
                    }
                    else if (CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("BulkHeadPistionRelativeToAftPerpendicular").ToArray().Count() != 4)
                    {
                        return false;
                    }
                    break;
                default:
                    if (CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("BulkHeadPistionRelativeToAftPerpendicular").ToArray().Count() != 4)
                    {
                        return false;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Runs the rule-engine balancing on m_ReHGTs first. Distribution runs only when balancing
        /// returns 0, and any non-zero code is put at the front of the error text. All dialogs and
        /// UI updates go through Application.Current.Dispatcher.Invoke so they run on the UI
        /// thread. Invoke waits for each call to finish, so the refreshed targets are converted and
        /// the chart is updated before the adjusted flags are cleared.
        /// </summary>
        private void Adjust()
        {
            m_logger.Log("Adjusting Loads in RuleEngine in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);
            ManagedBalancing balancing = new ManagedBalancing();
            // The balancing command receives the current target list. That list therefore needs to
            // be filled, for example through SetReHGTs, before adjusting.
            balancing.setAdjInfo(m_ReHGTs);
            int result = ((ManagedRuleCommand)balancing).Execute();
            if (result == 0)
            {
                ManagedDistrib distrib = new ManagedDistrib();
                result = ((ManagedRuleCommand)distrib).Execute();
                // A non-zero distribution result shows an error. A zero result reloads the targets
                // and then updates the chart values.
                if (result != 0)
                    Application.Current.Dispatcher.Invoke(new Action(() => {
                        m_dialogService.ShowMessageBox(result + ".Hull Girder Load data could not be adjusted", Application.Current.MainWindow.Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    }));
                else
                {
                    // The targets are refreshed before UpdateChartsValues runs, so the chart reads
                    // the adjusted list.
                    Application.Current.Dispatcher.Invoke(new Action(() => AcquireAdjustedLoadsData()));
                    Application.Current.Dispatcher.Invoke(new Action(() => UpdateChartsValues()));
                }
                ((ManagedRuleCommand)distrib).Dispose();
                // Collects the targets still flagged as adjusted and resets each one. This also
                // runs when distribution failed, as long as balancing succeeded.
                var remarksData = (from rh in CsrsFrameworkHelper.ResolveContainerObject<ActiveHullGirderTargets>().HullGirderTargets
                                   where rh.IsLoadAdjusted
                                   select rh).ToList();
                foreach (var x in remarksData)
                    x.IsLoadAdjusted = false;
            }
            else
            {
                // This branch is reached only when balancing returned non-zero. Distribution is
                // skipped in that case, and balancing is still disposed afterwards.
                Application.Current.Dispatcher.Invoke(new Action(() => {
                    m_dialogService.ShowMessageBox(result + ".Cargo is not found, Hull Girder Load data could not be adjusted", Application.Current.MainWindow.Title,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                }));
            }
            ((ManagedRuleCommand)balancing).Dispose();
            m_logger.Log("Adjusting Loads in RuleEngine in HullGirderLoadsViewModel finished", Category.Debug, Priority.Medium);
        }

        /// <summary>
        /// Only refreshes m_ReHGTs from the active hull girder targets.
        /// </summary>
        private void AcquireAdjustedLoadsData()
        {
            SetReHGTs();
        }

        /// <summary>
        /// Converts each registered hull girder target with ToRuleEngineHGT into a new list, then
        /// replaces m_ReHGTs with it. For example, three targets give a three-entry list. When the
        /// target set is missing or empty, the GHL0007 error is shown and the previous m_ReHGTs is
        /// kept unchanged.
        /// </summary>
        private void SetReHGTs()
        {
            List<RuleEngineHGT> rtList = new List<RuleEngineHGT>();
            var targetSet = CsrsFrameworkHelper.ResolveContainerObject<ActiveHullGirderTargets>();
            if (targetSet != null)
            {
                if (targetSet.HullGirderTargets.Count > 0)
                {
                    foreach (var hgT in targetSet.HullGirderTargets)
                    {
                        rtList.Add(hgT.ToRuleEngineHGT());
                    }
                    m_ReHGTs = rtList;
                }
                else
                {
                    m_dialogService.ShowMessageBox("Error", MessageConstants.ErrorCodes["GHL0007"],
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            else
            {
                m_dialogService.ShowMessageBox("Error", MessageConstants.ErrorCodes["GHL0007"],
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        #endregion
    }
}
