/*
 * Backs the hull girder targets screen. It checks that loading, tank, frame, bulkhead,
 * permissible-load and boundary data exist in shared singleton models, then runs a
 * load-integration step and a rule-engine target calculation. It reads each resulting record back
 * from the target database and maps the records into HullGirderTarget rows shown on bending
 * moment, shear force and torsional moment tabs. The calculate command chains these steps through
 * a progress indicator, and each later step runs only when the earlier ones return 0. Edits can be
 * reset per tab or per cell to stored defaults. Plot requests go to a socket peer as
 * pipe-delimited messages, and UpdateGraph sends one only when the load case, plot type, tab or
 * orientation has changed.
 */
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors.Events;
using Infragistics.Windows.Editors.ValueConstraints;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;
using Csrs.LoadsModule.Views;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Csrs.LoadsModule.ViewModels
{
    using Csrs.Common.Base;
    using System.IO;
    using ModelType = Csrs.Common.CommonEntities.ModelType;

    public partial class HullGirderTargetsViewModel : BaseViewModel
    {
        private ILoggerFacade m_logger;
        private ISocketServices m_SocketService;
        private IDialogService m_dialogService;
        int ActiveModelId;
        private ObservableCollectionExtention<HullGirderTarget> m_TargetsList;
        private ObservableCollectionExtention<HullGirderTarget> m_BMTargetsList;
        private IUnityContainer m_Container;
        private Cell m_HGTActiveCell;
        private HullGirderTarget m_HGTActiveDataItem;
        private string m_ProjectShipType;
        private ObservableCollection<string> m_Adjustments = new ObservableCollection<string>();
        private string m_AdjustmentsToolTip;
        private HullGirderTargetsModel m_HullGirderTargetsModel;
        private bool m_IsButtonEnabled = true;
        private bool m_IsMidshipModel;
        public string m_Units;
        /// <summary>
        /// Backs SelectedTabIndex. It is separate from m_SelectedTabIndex below, which only
        /// remembers the tab of the last plot request, so the two must not be merged.
        /// </summary>
        private int m_selectedTabIndex;

        private CsrsXamDataGrid m_ActiveGrid;

        private string m_AdjustmentMethodsToolTip;
        private bool m_AreTargetsCalculated;
        const string NO_Of_Points = "1";
        /// <summary>
        /// Set around bulk rebuilds (Initialize and CalculationCompleted). While it is true,
        /// SaveToDB returns without touching the target database, so rows built from fresh results
        /// are not written back one by one during the rebuild.
        /// </summary>
        private bool m_IsInitializing;
        private IEventAggregator m_eventAggregator;
        private string m_AdjustmentVSFToolTip;
        private bool m_IsHorizontal;
        private ObservableCollectionExtention<TankDefinition> m_ActiveTanks = new ObservableCollectionExtention<TankDefinition>();

        private bool m_IsVertical = true;

        private ObservableCollection<LoadCase> m_LoadCases = new ObservableCollection<LoadCase>();

        /// <summary>
        /// Resolved once when the object is built and shared by every step of the calculate
        /// command. The Patran busy helpers further down resolve the same named object again on
        /// each call instead of using this field.
        /// </summary>
        private Csrs.Common.Interfaces.IProgressbar m_BsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar");

        /// <summary>
        /// Key suffix made from the in-progress math model's Id followed by its Name, read once at
        /// construction. CheckIfTargetDataIsPresent adds the analysis-type error under
        /// "AnalysisType" plus this suffix, and RemoveAnalysisTypeError searches for the same text,
        /// so both must keep building the key the same way.
        /// </summary>
        private string modelBasedRemKey = MathModelInProgress.GetSingletonModel().Id.ToString() + MathModelInProgress.GetSingletonModel().Name;

        ObservableCollection<object> m_SelectedGridRows;

        /// <summary>
        /// Replacing the collection with a different instance raises the notification and then asks
        /// for a plot. UpdateGraph only proceeds when exactly one row is selected, so an empty new
        /// collection sends nothing.
        /// </summary>
        public ObservableCollection<object> SelectedGridRows
        {
            get { return m_SelectedGridRows; }
            set
            {
                if (m_SelectedGridRows != value)
                {
                    m_SelectedGridRows = value;
                    OnPropertyChanged(() => SelectedGridRows);
                    UpdateGraph();
                }
            }
        }

        enum PlotType
        {
            Pattern,
            Curve
        }
        /// <summary>
        /// This field and the three below record what the last plot request covered. UpdateGraph
        /// compares the current state against them and only sends a new request when at least one
        /// differs.
        /// </summary>
        PlotType m_SelectedPlotTypeInPatran = PlotType.Pattern;

        /// <summary>
        /// Start values are -2 for the load case and -1 for the tab. Tabs are 0 to 2, so the first
        /// eligible UpdateGraph call always differs on the tab and sends a request.
        /// </summary>
        private int m_SelectedLoadCaseIdInPatran = -2;
        private int m_SelectedTabIndex = -1;
        private bool m_IsSelectedVerticalInPlot = true;

        /// <summary>
        /// Passed to the load-case details window in LoadCaseDetailsCommand. It is assigned at the
        /// end of InitiateAllCommands and points at pressureLoadCaseWindow_Closing, which marks the
        /// control model dirty.
        /// </summary>
        private Action<object> m_loadCaseDetailsCallBack;
        private ILoadCaseView loadCaseDetailsWindow;
        private string m_AdjustmentPositionsToolTip;
        private ActiveHullGirderTargets m_ActiveHullGirderTargets;

        /// <summary>
        /// Gets or sets HullGirderTargetsModel.
        /// </summary>
        public HullGirderTargetsModel HullGirderTargetsModel
        {
            get { return m_HullGirderTargetsModel; }
            set
            {
                m_HullGirderTargetsModel = value;
                OnPropertyChanged(() => HullGirderTargetsModel);
            }
        }

        public ActiveHullGirderTargets ActiveHullGirderTargets
        {
            get { return m_ActiveHullGirderTargets; }
            set
            {
                m_ActiveHullGirderTargets = value;
                OnPropertyChanged(() => ActiveHullGirderTargets);
            }
        }

        public ObservableCollection<string> AdjustmentsMoments { get; set; }

        /// <summary>
        /// Gets or sets AdjustmentToolTip.
        /// </summary>
        public string AdjustmentsToolTip
        {
            get { return m_AdjustmentsToolTip; }
            set
            {
                m_AdjustmentsToolTip = value;
                OnPropertyChanged(() => AdjustmentsToolTip);
            }
        }

        public string AdjustmentVSFToolTip
        {
            get { return m_AdjustmentVSFToolTip; }
            set
            {
                m_AdjustmentVSFToolTip = value;
                OnPropertyChanged(()=> AdjustmentVSFToolTip);
            }
        }

        public string AdjustmentMethodsToolTip
        {
            get { return m_AdjustmentMethodsToolTip; }
            set
            {
                m_AdjustmentMethodsToolTip = value;
                OnPropertyChanged(() => AdjustmentMethodsToolTip);
            }
        }

        public string AdjustmentPositionsToolTip
        {
            get { return m_AdjustmentPositionsToolTip; }
            set
            {
                m_AdjustmentPositionsToolTip = value;
                OnPropertyChanged(() => AdjustmentPositionsToolTip);
            }
        }

        /// <summary>
        /// Gets or sets the ActiveTanks.
        /// </summary>
        public ObservableCollectionExtention<TankDefinition> ActiveTanks
        {
            get { return m_ActiveTanks; }
            set
            {
                m_ActiveTanks = value;
            }
        }

        /// <summary>
        /// Gets or sets the ProjectShipType.
        /// </summary>
        public string ProjectShipType
        {
            get { return m_ProjectShipType; }
            set
            {
                m_ProjectShipType = value;
            }
        }

        /// <summary>
        /// Gets or sets IsButtonEnabled.
        /// </summary>
        public bool IsButtonEnabled
        {
            get { return m_IsButtonEnabled; }
            set
            {
                m_IsButtonEnabled = value;
                OnPropertyChanged(() => IsButtonEnabled);
            }
        }

        /// <summary>
        /// Gets or sets the m_Container.
        /// </summary>
        public IUnityContainer Container
        {
            get { return m_Container; }
            set { m_Container = value; }
        }
        public ObservableCollectionExtention<HullGirderTarget> TargetsList
        {
            get { return m_TargetsList; }
            set
            {
                m_TargetsList = value;
                OnPropertyChanged(() => TargetsList);
            }
        }


        public Cell HGTActiveCell
        {
            get { return m_HGTActiveCell; }
            set
            {
                m_HGTActiveCell = value;
            }
        }


        public bool IsMidshipModel
        {
            get
            {
                return m_IsMidshipModel;
            }
            set
            {
                m_IsMidshipModel = value;
                OnPropertyChanged(() => IsMidshipModel);
                OnPropertyChanged(() => FrameAdjustmentLabel);
            }
        }

        /// <summary>
        /// The grid shows this label only for full models. IsMidshipModel's setter raises a
        /// notification for it as well, because it is computed and has no setter of its own.
        /// </summary>
        public string FrameAdjustmentLabel
        {
            get
            {
                if (IsMidshipModel)
                    return "";
                else
                    return "Fr. No";
            }
        }

        public bool IsVertical
        {
            get
            {
                return m_IsVertical;
            }
            set
            {
                if (m_IsVertical != value)
                {
                    m_IsVertical = value;
                    // Property notifications for orientation run first, then the plot update.
                    SetIsVertical();
                    UpdateGraph();
                }
            }
        }

        /// <summary>
        /// Raises notifications for IsVertical, Units and RowSpan, then copies the new orientation
        /// onto every row. Each HullGirderTarget holds its own IsVertical, so without the loop the
        /// rows would keep showing the old bending-moment direction.
        /// </summary>
        private void SetIsVertical()
        {
            OnPropertyChanged(() => IsVertical);
            OnPropertyChanged(() => Units);
            OnPropertyChanged("RowSpan");
            if (TargetsList != null && TargetsList.Any())
            {
                foreach (HullGirderTarget target in TargetsList)
                {
                    target.IsVertical = m_IsVertical;
                }
            }
        }

        /// <summary>
        /// Setting this also sets IsVertical to the opposite value, which updates the rows and the
        /// plot. Setting IsVertical directly does not change this flag, so the two stay paired only
        /// when orientation is changed through this property.
        /// </summary>
        public bool IsHorizontal
        {
            get
            {
                return m_IsHorizontal;
            }
            set
            {
                if (m_IsHorizontal != value)
                {
                    m_IsHorizontal = value;
                    IsVertical = !value;
                    OnPropertyChanged(() => IsHorizontal);
                }
            }
        }
        /// <summary>
        /// Column header text for the moment column. It is recomputed from IsVertical, so
        /// SetIsVertical raises Units whenever the orientation changes.
        /// </summary>
        public string Units
        {
            get
            {
                return IsVertical ? "Mv-targ \n kNm" : "Mh-targ \n kNm";
            }

        }

        private bool m_IsShowPatternChecked = true;

        /// <summary>
        /// Unlike most setters here, this one raises the notification and calls UpdateGraph even
        /// when the value is unchanged. UpdateGraph still skips the send unless the plot type it
        /// derives from this flag differs from the last one sent.
        /// </summary>
        public bool IsShowPatternChecked
        {
            get { return m_IsShowPatternChecked; }
            set
            {
                m_IsShowPatternChecked = value;
                OnPropertyChanged(() => IsShowPatternChecked);
                UpdateGraph();
            }
        }

        public HullGirderTarget HGTActiveDataItem
        {
            get { return m_HGTActiveDataItem; }
            set
            {
                if (m_HGTActiveDataItem != value)
                {
                    m_HGTActiveDataItem = value;
                    OnPropertyChanged(() => HGTActiveDataItem);
                }
            }
        }

        private int m_SelectedIndex = -1;

        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                if (m_SelectedIndex != value)
                {
                    m_SelectedIndex = value;
                    // The notification runs first, then the plot update, as in IsVertical.
                    OnPropertyChanged(() => SelectedIndex);
                    UpdateGraph();
                }
            }
        }

        /// <summary>
        /// Sends a plot request for the single selected row. The default i = -1 means "use the load
        /// case whose LS_ID equals the active row's ID"; any other value looks a load case up by
        /// that LS_ID. When the pattern box is checked, a loading-pattern message is sent;
        /// otherwise a curve message is sent.
        /// </summary>
        public void UpdateGraph(int i = -1)
        {
            // Because of short-circuit evaluation, SelectedGridRows is read only when there is an
            // active row with a positive ID. When it is read it must already exist, and Initialize
            // creates it first. Several rows selected, or none, means no plot.
            if (m_HGTActiveDataItem != null && m_HGTActiveDataItem.ID > 0 && SelectedGridRows.Count == 1)
            {
                bool isVertical = IsVertical;
                int tabIndex = SelectedTabIndex;
                PlotType plotType = PlotType.Pattern;
                if (!IsShowPatternChecked)
                {
                    plotType = PlotType.Curve;
                }

                LoadCase loadCase;
                if (i == -1)
                {
                    loadCase = GetLoadCase();
                }
                else
                {
                    loadCase = GetLoadCaseById(i);
                }

                if (loadCase == null)
                {
                    return;
                }

                // Example: load case 7 is already plotted as a pattern on tab 0, vertical.
                // Switching to the curve view changes plotType, so a curve request is sent.
                // Re-selecting load case 7 with nothing else changed matches all four stored
                // values and sends nothing.
                if (m_SelectedLoadCaseIdInPatran != loadCase.LS_ID || m_SelectedPlotTypeInPatran != plotType ||
                    m_SelectedTabIndex != tabIndex || m_IsSelectedVerticalInPlot != isVertical)
                {
                    m_IsSelectedVerticalInPlot = IsVertical;
                    m_SelectedPlotTypeInPatran = plotType;
                    m_SelectedLoadCaseIdInPatran = loadCase.LS_ID;
                    m_SelectedTabIndex = SelectedTabIndex;
                    // The stored state is updated before sending, so a repeat call with the same
                    // selection is ignored even if the peer never answered the first request.
                    if (IsShowPatternChecked)
                    {
                        CallPatanShowLoadingPattern(loadCase);
                        return;
                    }
                    CallPatranLoadCurve(loadCase);
                }
            }
        }

        public bool AreTargetsCalculated
        {
            get { return m_AreTargetsCalculated; }
            set
            {
                m_AreTargetsCalculated = value;
                OnPropertyChanged(() => AreTargetsCalculated);
            }
        }

        /// <summary>
        /// Changing the tab only notifies. No plot request goes out until something else calls
        /// UpdateGraph, which then sees the tab differing from m_SelectedTabIndex.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return m_selectedTabIndex; }
            set
            {
                if (m_selectedTabIndex != value)
                {
                    m_selectedTabIndex = value;
                    OnPropertyChanged(() => SelectedTabIndex);
                }
            }
        }

        /// <summary>
        /// Loads the shared targets model and the active model's targets. It creates an empty
        /// holder tagged with the active model Id when none exists; that holder is not added to the
        /// model's ActiveModelTargets here. It then resolves the dialog service, subscribes to
        /// socket messages and builds the commands.
        /// </summary>
        public HullGirderTargetsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container,
            ILoggerFacade _logger) :
            base(regionManager, eventAggregator)
        {
            m_logger = _logger;
            m_logger.Log("Construct HullGirderTargetsViewModel started", Category.Debug, Priority.Medium);

            HullGirderTargetsModel = HullGirderTargetsModel.GetSingletonModel();
            ActiveHullGirderTargets = HullGirderTargetsModel.GetActiveHullGirderTargets();

            if (ActiveHullGirderTargets == null)
            {
                ActiveHullGirderTargets = new ActiveHullGirderTargets();
                ActiveHullGirderTargets.ModelId.Value = ActiveModelInfo.GetInstance().Id;
            }
            m_dialogService = CsrsFrameworkHelper.Container.Resolve<IDialogService>();

            InitializeViewInterface("Hull Girder Targets");
            m_Container = container;

            m_SocketService = socketServices;
            // This subscription is what lets the busy indicator shown by CallPatranConstruct be
            // closed again. It is made in the constructor and is not removed in the code shown,
            // including OnNavigatedFrom.
            m_SocketService.MessageReceived += socketServices_MessageReceived;
            // If building the commands, their status or their events throws, the exception is
            // swallowed and only InitializeEvents_ForICommand runs. This is the same call that
            // OnNavigatedFrom makes.
            try
            {
                InitiateAllCommands();
                InitializeAllCommandStatus();
                InitializeEvents();
            }
            catch(Exception)
            {
                InitializeEvents_ForICommand();
            }
        }
        public DelegateCommand LoadCaseDetailsCommand { get; private set; }
        public DelegateCommand MasterResetCommand { get; private set; }
        public DelegateCommand CellResetCommand { get; private set; }
        public DelegateCommand CalculateTargetsCommand { get; private set; }
        /// <summary>
        /// Creates the four commands. MasterReset resets a whole tab, CellReset resets one grid
        /// cell, LoadCaseDetails opens the load-case details window, and CalculateTargets runs the
        /// full calculation chain.
        /// </summary>
        private void InitiateAllCommands()
        {
            // Asks for confirmation using ViewTitle, then resets only the tab given by
            // SelectedTabIndex. Tab 0 is bending moment, tab 1 is shear force and tab 2 is
            // torsional moment. Any other index changes nothing.
            MasterResetCommand = new DelegateCommand(() =>
            {
                MessageBoxResult result = m_dialogService.Show("Hull Girder Targets", string.Format("Are you sure you want to reset all the values in {0}?", ViewTitle),
                       MessageBoxButton.YesNo, MessageBoxImage.Question, null);
                if (result == MessageBoxResult.Yes)
                {
                    switch (SelectedTabIndex)
                    {
                        #region Bending Moment
                        // Bending moment reset. On midship rows only the value for the current
                        // orientation returns to its default, and the other orientation's edits
                        // remain. Each row's validation errors are cleared and "AdjustmentBM" is
                        // raised once per row.
                        case 0:
                            foreach (HullGirderTarget item in TargetsList)
                            {
                                item.ClearAllValidationErrors();
                                OnPropertyChanged("AdjustmentBM");
                                if (item.IsMidshipModel)
                                {
                                    if (IsVertical)
                                    {
                                        item.ActualMBMidVBM = item.ActualMBMidVBMDefault;
                                        item.IsAdjustmentMidVBMVisible = false;
                                    }
                                    else
                                    {
                                        item.ActualMBMidHBM = item.ActualMBMidHBMDefault;
                                        item.IsAdjustmentMidHBMVisible = false;
                                    }
                                }
                                else
                                {
                                    // On full models every entry in the row's current
                                    // BendingMoments list returns to Value_Default and its
                                    // adjustment marker is hidden, whichever orientation is shown.
                                    foreach (BendingMoment bendingMoment in item.BendingMoments)
                                    {
                                        bendingMoment.IsAdjustmentVisible = false;
                                        bendingMoment.Value = bendingMoment.Value_Default;
                                    }
                                }
                            }
                            break;
                        #endregion
                        #region Shear Force
                        case 1:
                            foreach (HullGirderTarget item in TargetsList)
                            {
                                // ApplyDefaultValues is set to true before the defaults are
                                // assigned and UpdatePlanLevelValues is called, then set back to
                                // false. This matches the order MapRuleEngineDataToGUIList uses
                                // when it first fills a row, so keep the same ordering if steps
                                // are added.
                                item.ApplyDefaultValues = true;
                                item.VSFTargetAft = item.VSFTargetAftDefault;
                                item.VSFTargetFwd = item.VSFTargetFwdDefault;
                                item.VSFAdjustment = item.VSFAdjustmentDefault;
                                item.VSFAdjustMethod = item.VSFAdjustMethodDefault;
                                item.VSFAdjustmentPosition = item.VSFAdjustmentPositionDefault;

                                item.IsAdjustmentVisible = false;
                                item.IsAdjustmentPositionVisible = false;
                                item.IsAdjustmentMethodVisible = false;
                                item.IsTargetAftVisible = false;
                                item.IsTargetFwdVisible = false;
                                item.IsAdjustmentPositionEditable = true;
                                item.UpdatePlanLevelValues();
                                item.ApplyDefaultValues = false;
                            }
                            break;
                        #endregion
                        #region Torsional Moment
                        // Torsional moment reset restores TL, TMAdjust and TMTarget together and
                        // hides all three change markers.
                        case 2:
                            foreach (HullGirderTarget item in TargetsList)
                            {
                                item.TL = item.TLDefault;
                                item.TMAdjust = item.TMAdjustDefault;
                                item.TMTarget = item.TMTargetDefault;
                                item.IsTMAdjustVisible = false;
                                item.IsTLVisible = false;
                                item.IsTMTargetVisible = false;
                            }
                            break;
                        default:
                            break;
                        #endregion
                    }
                }

            });

            // Works out which lookup data the details window needs from the control model's
            // analysis type. LocalLoads gives LMT only, GlobalLoads gives WDT only,
            // BothGlobalLocal gives both, and any other type gives neither. IsControlModelDirty is
            // cleared first, and the window's closing callback sets it again.
            LoadCaseDetailsCommand = new DelegateCommand(() =>
            {
                loadCaseDetailsWindow = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
                bool IsLMT = false; bool IsWDT = false;
                IsControlModelDirty = false;
                LoadCaseControlModel currentControlModel = LoadCaseControlModel.GetLoadCaseControlModel();
                if (currentControlModel.AnalysisType == LDCSAnalysisType.LocalLoads)
                {
                    IsLMT = true;
                }
                else if (currentControlModel.AnalysisType == LDCSAnalysisType.GlobalLoads)
                {
                    IsWDT = true;
                }
                else if (currentControlModel.AnalysisType == LDCSAnalysisType.BothGlobalLocal)
                {
                    IsLMT = true;
                    IsWDT = true;
                }
                loadCaseDetailsWindow.LoadLookUpData(IsLMT, IsWDT, m_loadCaseDetailsCallBack, false, false);
            });

            // Resets the one cell in HGTActiveCell on the row in HGTActiveDataItem. Both must be
            // set before it runs. The branch is chosen by the field name of the cell. Any name not
            // listed is treated as a bending-moment cell.
            CellResetCommand = new DelegateCommand(() =>
            {
                BendingMoment bendingMoment = null;
                if (MessageBox.Show("Are you sure you want to reset this value?", "Cell Reset Operation", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    // For the adjustment-condition column only the row's validation errors are
                    // cleared and "AdjustmentBM" is raised. The stored adjustment value itself is
                    // left as it is.
                    if (((FieldItem)HGTActiveCell.Field).Name == "bmAdjustmentCondition")
                    {
                        HGTActiveDataItem.ClearAllValidationErrors();
                        OnPropertyChanged("AdjustmentBM");
                    }
                    else if (((FieldItem)HGTActiveCell.Field).Name == "VSFTargetAft")
                    {
                        HGTActiveDataItem.VSFTargetAft = HGTActiveDataItem.VSFTargetAftDefault;
                        HGTActiveDataItem.IsTargetAftVisible = false;
                    }
                    else if (((FieldItem)HGTActiveCell.Field).Name == "VSFTargetFwd")
                    {
                        HGTActiveDataItem.VSFTargetFwd = HGTActiveDataItem.VSFTargetFwdDefault;
                        HGTActiveDataItem.IsTargetFwdVisible = false;
                    }
                    else if (((FieldItem)HGTActiveCell.Field).Name == "VSFAdjust")
                    {
                        // Resetting the shear-force adjustment also restores method and position,
                        // because the three values are set together. The VSFAdjustmentPosition
                        // branch below does exactly the same steps.
                        HGTActiveDataItem.ApplyDefaultValues = true;
                        HGTActiveDataItem.VSFAdjustment = HGTActiveDataItem.VSFAdjustmentDefault;
                        HGTActiveDataItem.VSFAdjustMethod = HGTActiveDataItem.VSFAdjustMethodDefault;
                        HGTActiveDataItem.VSFAdjustmentPosition = HGTActiveDataItem.VSFAdjustmentPositionDefault;
                        HGTActiveDataItem.UpdatePlanLevelValues();
                        HGTActiveDataItem.IsAdjustmentVisible = false;
                        HGTActiveDataItem.IsAdjustmentMethodVisible = false;
                        HGTActiveDataItem.IsAdjustmentPositionVisible = false;
                        HGTActiveDataItem.ApplyDefaultValues = false;
                    }
                    else if (((FieldItem)HGTActiveCell.Field).Name == "VSFAdjustMethod")
                    {
                        // The checks that follow run in sequence on values the earlier checks may
                        // already have changed. As the checks read, only one starting state keeps
                        // the current adjustment: method "Not Required", default "Method 2",
                        // adjustment "A" and the plan-level flag set. In that state only the
                        // method is restored and editing is enabled. Every other path ends in the
                        // else branch, which restores both adjustment and method to their
                        // defaults.
                        if (HGTActiveDataItem.VSFAdjustMethod == "Method 1" || HGTActiveDataItem.VSFAdjustMethod == "Method 2")
                        {
                            // Example: default "Not Required", current "Method 1", adjustment "A",
                            // plan-level flag true. This block sets "N", "Not Required" and "NA".
                            // The later checks then fail and fall to the else branch, which
                            // restores the defaults.
                            if (HGTActiveDataItem.VSFAdjustMethodDefault == "Not Required" && HGTActiveDataItem.VSFAdjustment == "A" && HGTActiveDataItem.VSFAdjustmentMethodPlanLevel)
                            {
                                HGTActiveDataItem.VSFAdjustment = "N";
                                HGTActiveDataItem.IsAdjustmentEditable = true;
                                HGTActiveDataItem.VSFAdjustMethod = "Not Required";
                                HGTActiveDataItem.VSFAdjustmentPosition = "NA";
                                HGTActiveDataItem.IsAdjustmentPositionEditable = false;
                            }
                        }

                        if (HGTActiveDataItem.VSFAdjustMethod == "Method 1" || HGTActiveDataItem.VSFAdjustMethod == "Method 2")
                        {
                            if (HGTActiveDataItem.VSFAdjustMethodDefault == "Not Required" && HGTActiveDataItem.VSFAdjustment == "C" && HGTActiveDataItem.VSFAdjustmentMethodPlanLevel)
                            {
                                HGTActiveDataItem.VSFAdjustment = "C";
                                HGTActiveDataItem.IsAdjustmentEditable = true;
                                HGTActiveDataItem.VSFAdjustMethod = "Not Required";
                                HGTActiveDataItem.ResetAdjustmentPosition();
                            }
                        }
                        // Example: current "Not Required", default "Method 2", adjustment "N",
                        // plan-level flag true. This block sets "A" and "Method 2". Because the
                        // method is no longer "Not Required", the next check fails and the else
                        // branch restores the defaults.
                        if (HGTActiveDataItem.VSFAdjustMethod == "Not Required")
                        {
                            if (HGTActiveDataItem.VSFAdjustMethodDefault == "Method 1" || HGTActiveDataItem.VSFAdjustMethodDefault == "Method 2")
                            {
                                if (HGTActiveDataItem.VSFAdjustment == "N" && HGTActiveDataItem.VSFAdjustmentMethodPlanLevel)
                                {
                                    HGTActiveDataItem.VSFAdjustment = "A";
                                    HGTActiveDataItem.IsAdjustmentEditable = true;
                                    HGTActiveDataItem.VSFAdjustMethod = HGTActiveDataItem.VSFAdjustMethodDefault;
                                }
                            }
                        }
                        if (HGTActiveDataItem.VSFAdjustMethod == "Not Required" && HGTActiveDataItem.VSFAdjustMethodDefault == "Method 2" &&
                            HGTActiveDataItem.VSFAdjustment == "A" && HGTActiveDataItem.VSFAdjustmentMethodPlanLevel)
                        {
                            HGTActiveDataItem.VSFAdjustMethod = HGTActiveDataItem.VSFAdjustMethodDefault;
                            HGTActiveDataItem.IsAdjustmentEditable = true;
                        }
                        else
                        {
                            HGTActiveDataItem.VSFAdjustment = HGTActiveDataItem.VSFAdjustmentDefault;
                            HGTActiveDataItem.VSFAdjustMethod = HGTActiveDataItem.VSFAdjustMethodDefault;
                        }
                        HGTActiveDataItem.IsAdjustmentVisible = false;
                        HGTActiveDataItem.IsAdjustmentMethodVisible = false;
                    }
                    else if (((FieldItem)HGTActiveCell.Field).Name == "TMTarget")
                    {
                        HGTActiveDataItem.TMTarget = HGTActiveDataItem.TMTargetDefault;
                        HGTActiveDataItem.IsTMTargetVisible = false;
                    }
                    else if(((FieldItem)HGTActiveCell.Field).Name == "TMAdjust")
                    {
                        HGTActiveDataItem.TMAdjust = HGTActiveDataItem.TMAdjustDefault;
                        HGTActiveDataItem.IsTMAdjustVisible = false;
                    }
                    else if (((FieldItem)HGTActiveCell.Field).Name == "TL")
                    {
                        HGTActiveDataItem.TL = HGTActiveDataItem.TLDefault;
                        HGTActiveDataItem.IsTLVisible = false;
                    }
                    else if (((FieldItem)HGTActiveCell.Field).Name == "VSFAdjustmentPosition")
                    {
                        HGTActiveDataItem.ApplyDefaultValues = true;
                        HGTActiveDataItem.VSFAdjustment = HGTActiveDataItem.VSFAdjustmentDefault;
                        HGTActiveDataItem.VSFAdjustMethod = HGTActiveDataItem.VSFAdjustMethodDefault;
                        HGTActiveDataItem.VSFAdjustmentPosition = HGTActiveDataItem.VSFAdjustmentPositionDefault;
                        HGTActiveDataItem.UpdatePlanLevelValues();
                        HGTActiveDataItem.IsAdjustmentVisible = false;
                        HGTActiveDataItem.IsAdjustmentMethodVisible = false;
                        HGTActiveDataItem.IsAdjustmentPositionVisible = false;
                        HGTActiveDataItem.ApplyDefaultValues = false;
                    }
                    else
                    {
                        // Bending-moment columns on full models are named after frame numbers.
                        // Example: a cell in column "15" matches the BendingMoment whose
                        // FrameNumber.ToString() is "15", and that value returns to Value_Default.
                        // If no frame matches, nothing changes.
                        if (!HGTActiveDataItem.IsMidshipModel)
                        {
                            HullGirderTarget hullGirderTarget = HGTActiveCell.Record.DataItem as HullGirderTarget;
                            if (hullGirderTarget != null)
                            {
                                bendingMoment = hullGirderTarget.BendingMoments.FirstOrDefault(a => a.FrameNumber.ToString() == ((FieldItem)HGTActiveCell.Field).Name);
                            }
                            if (bendingMoment != null)
                            {
                                bendingMoment.Value = bendingMoment.Value_Default;
                                bendingMoment.IsAdjustmentVisible = false;
                            }
                        }
                        else
                        {
                            // On midship rows the single ActualMBMid value is reset from the
                            // default for the row's own orientation, vertical or horizontal.
                            if (HGTActiveDataItem.IsVertical)
                            {
                                HGTActiveDataItem.ActualMBMid = HGTActiveDataItem.ActualMBMidVBMDefault;
                                HGTActiveDataItem.IsAdjustmentMidVisible = false;
                            }
                            else
                            {
                                HGTActiveDataItem.ActualMBMid = HGTActiveDataItem.ActualMBMidHBMDefault;
                                HGTActiveDataItem.IsAdjustmentMidVisible = false;
                            }

                        }
                    }
                }
            });

            // The bool? always has a value here. It starts true and is replaced by the dialog
            // answer only when IsDataDirty is set, so a clean screen recalculates without asking.
            CalculateTargetsCommand = new DelegateCommand(() =>
            {
                bool? result = new bool?(true);
                if (IsDataDirty)
                {
                    result = m_dialogService.Show("Recalculate Defaults",
                        "This will override all the hull girder target data. Do you wish to continue?", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                }

                if (result.HasValue && result.Value)
                {
                    try
                    {
                        // Validation runs before any progress step. A non-empty result is shown as
                        // an error and the calculation does not start.
                        string validationErrors = ValidateEverything();
                        if (string.IsNullOrEmpty(validationErrors))
                        {
                            m_BsyIndicator.SetProgressMessage("Calculating Load Integration...");
                            // Each stage is gated on a 0 return code. A failed load integration
                            // skips the rule engine, and a failed rule engine skips reading data
                            // and rebuilding the grid. Any exception from these steps ends in the
                            // error dialog.
                            if (m_BsyIndicator.SetIndeterminateProgress<int>(CalculateLoadIntegration, null, null) == 0)
                            {
                                m_BsyIndicator.SetProgressMessage("Calculating Targets...");
                                if (m_BsyIndicator.SetIndeterminateProgress<int>(CalculateHGTsFromRuleEngine, null, null) == 0)
                                {
                                    m_BsyIndicator.SetProgressMessage("Acquiring Targets Data...");
                                    m_BsyIndicator.SetIndeterminateProgress(GetHDF5Data, null, null, "");

                                    m_BsyIndicator.SetProgressMessage("Initializing Grid...");
                                    m_BsyIndicator.SetIndeterminateProgress(CalculationCompleted, null, null, "");
                                }
                            }
                        }
                        else
                        {
                            m_dialogService.Show("Error", validationErrors, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                        }
                    }
                    catch (Exception exception)
                    {
                        m_dialogService.Show("Error in Calculation", "Error: " + exception.Message, MessageBoxButton.OK,
                                             MessageBoxImage.Hand, null);
                    }
                }
            });

            m_loadCaseDetailsCallBack = new Action<object>(pressureLoadCaseWindow_Closing);
        }

        /// <summary>
        /// Checks prerequisites in a fixed order and returns the message for the first failure
        /// only. An empty string means the calculation may start. Example: if both frame properties
        /// and tank frames are missing, only the GHT0003 message is shown, because the
        /// frame-property check comes first.
        /// </summary>
        private string ValidateEverything()
        {
            string hGTExceptionValidations = string.Empty;

            if (LoadCaseControlModel.GetLoadCaseControlModel().AnalysisType == LDCSAnalysisType.None || LoadCaseControlModel.GetLoadCaseControlModel().AnalysisLoadCases.Count <= 0)
            {
                return StringTable.GetString("GHT0001");
            }

            if (!CurrentCalculatedData.GetInstance().AreLocalLoadLoadingConditionsProperlyAssigned())
            {
                return StringTable.GetString("GHT0002");
            }

            if (!AreFramePropertiesCalculated())
            {
                return StringTable.GetString("GHT0003");
            }

            if (CalculatedTankFrameDataModel.GetSingletonModel().CalculatedTankFrames == null || CalculatedTankFrameDataModel.GetSingletonModel().CalculatedTankFrames.Count <= 0)
            {
                return StringTable.GetString("GHT0004");
            }

            if (TankClassificationModel.GetActiveTankSubset().Where(x => x.HasBMSelected()).ToList().Count <= 0)
            {
                return StringTable.GetString("GHT0005");
            }

            // The required bulkhead list depends on ship type. DH needs BhdFramesDHOT, while SH
            // and DHOT need BhdFrames, matching what CalculateHGTsFromRuleEngine passes on. Other
            // ship types skip the bulkhead check.
            if (ProjectModel.GetSingletonModel().ShipStructureType == ShipType.DH)
            {
                if (BulkheadDataModel.GetSingletonModel().BhdFramesDHOT == null || BulkheadDataModel.GetSingletonModel().BhdFramesDHOT.Count <= 0)
                {
                    return StringTable.GetString("GHT0006");
                }
            }
            else
                if (ProjectModel.GetSingletonModel().ShipStructureType == ShipType.SH ||
                    ProjectModel.GetSingletonModel().ShipStructureType == ShipType.DHOT)
                {
                    if (BulkheadDataModel.GetSingletonModel().BhdFrames == null || BulkheadDataModel.GetSingletonModel().BhdFrames.Count <= 0)
                    {
                        return StringTable.GetString("GHT0006");
                    }
                }

            if (PermissibleDataModel.GetSingletonModel().PermissibleData.GetPermissibleBM(BMInputType.Bending_Moment) == null ||
                PermissibleSFModel.GetSingletonModel().PermissibleSFFromConditionsModel == null)
            {
                return StringTable.GetString("GHT0007");
            }

            if (PrincipleParticularsModel.GetSingletonModel() == null)
            {
                return StringTable.GetString("GHT0008");
            }

            if (LoadCaseControlModel.GetLoadCaseControlModel() == null || LoadCaseControlModel.GetLoadCaseControlModel().AnalysisLoadCases == null || LoadCaseControlModel.GetLoadCaseControlModel().AnalysisLoadCases.Count <= 0)
            {
                return StringTable.GetString("GHT0009");
            }

            if (BoundaryConditionsDataModel.GetSingletonModel() == null ||
                BoundaryConditionsDataModel.GetSingletonModel().BoundaryConditions == null ||
                BoundaryConditionsDataModel.GetSingletonModel().BoundaryConditions.Count <= 0)
            {
                return StringTable.GetString("GHT0010");
            }

            // Every boundary condition needs both a draught and a specific gravity. A single null
            // in either value fails the check.
            if (BoundaryConditionsDataModel.GetSingletonModel().BoundaryConditions.Where(x => x.DraughtValue == null).ToList().Count > 0 ||
                BoundaryConditionsDataModel.GetSingletonModel().BoundaryConditions.Where(x => x.SpecificGravity == null).ToList().Count > 0)
            {
                return StringTable.GetString("GHT0011");
            }

            return hGTExceptionValidations;
        }

        /// <summary>
        /// Returns false if any frame property reports it is not calculated. The loop does not stop
        /// early, so IsCalculateFrameProperty is called on every entry. An empty collection gives
        /// true.
        /// </summary>
        private bool AreFramePropertiesCalculated()
        {
            bool areFramePropertiesCalculated = true;

            foreach (FramePropertyDataModel framePropertyDataModel in new ObservableCollection<FramePropertyDataModel>(FramePropertyDataModel.CalculateFramePropertyCollection()))
            {
                if (!framePropertyDataModel.IsCalculateFrameProperty())
                {
                    areFramePropertiesCalculated = false;
                }
            }

            return areFramePropertiesCalculated;
        }

        /// <summary>
        /// Builds the phrase for the current tab. Tab 0 depends on orientation, tab 1 is shear
        /// force, and any other index, including -1, gives the torsional moment text.
        /// </summary>
        string GetSelectedTabName()
        {
            switch (SelectedTabIndex)
            {

                case 0:
                    return (IsVertical ? "target vertical bending moment" : "target horizontal bending moment");
                case 1:

                    return "target vertical shear force";
                default:
                    return "target torsional moment";
            }
        }

        /// <summary>
        /// Rebuilds the screen after a successful calculation. With m_IsInitializing set, it drops
        /// this model's old targets, maps the new records and stores them as the new defaults,
        /// points the grid at them, refreshes load management and reapplies the case selection. The
        /// flag is then cleared so later edits are saved again.
        /// </summary>
        private void CalculationCompleted()
        {
            m_IsInitializing = true;
            ClearActiveHullGirderTargets();
            MapRuleEngineDataToGUIList(true);
            InitializeGridData();
            ControlModel.RefreshLoadManagement();
            HullGirderTargetsModel.ApplyCaseSelection();
            IsButtonEnabled = true;
            m_IsInitializing = false;
        }

        /// <summary>
        /// Runs the load-integration command with logging parameters from the application settings
        /// and returns its code, where 0 means success. On failure the command's own message is
        /// shown on the UI dispatcher. The command is disposed either way.
        /// </summary>
        private int CalculateLoadIntegration()
        {
            int rc = 1;

            MgLoadIntegration managedLICmd = new MgLoadIntegration();

            int logLCID = -1;
            int startFrm = 0;
            int endFrm = 0;
            int maxStations = 0;
            int LIwidth = 0;

            // A setting missing from the config keeps its default: -1 for the logged case id and 0
            // for the others. A present value is read with int.Parse, so it must be a whole
            // number.
            if (ConfigurationManager.AppSettings["LCSID_LOG"] != null)
            {
                logLCID = int.Parse(ConfigurationManager.AppSettings["LCSID_LOG"]);
            }

            if (ConfigurationManager.AppSettings["LCS_Start_Frm"] != null)
            {
                startFrm = int.Parse(ConfigurationManager.AppSettings["LCS_Start_Frm"]);
            }

            if (ConfigurationManager.AppSettings["LCS_End_Frm"] != null)
            {
                endFrm = int.Parse(ConfigurationManager.AppSettings["LCS_End_Frm"]);
            }

            if (ConfigurationManager.AppSettings["Max_Stations_Per_Frm"] != null)
            {
                maxStations = int.Parse(ConfigurationManager.AppSettings["Max_Stations_Per_Frm"]);
            }

            if (ConfigurationManager.AppSettings["LI_With_LSF_Width"] != null)
            {
                LIwidth = int.Parse(ConfigurationManager.AppSettings["LI_With_LSF_Width"]);
            }

            List<int> cmTankList = new List<int>();
            // The tank list is a comma-separated setting, and entries that do not parse as
            // integers are dropped. Example: "3,x,7" gives [3, 7].
            if (ConfigurationManager.AppSettings["CM_ST_LIST"] != null)
            {
                string[] cmTanks = ConfigurationManager.AppSettings["CM_ST_LIST"].Split(',');
                for (int i = 0; i < cmTanks.Count(); i++)
                {
                    int val = 0;
                    if (int.TryParse(cmTanks[i], out val))
                    {
                        cmTankList.Add(val);
                    }
                }
            }

            managedLICmd.SetLoggingParams(logLCID, startFrm, endFrm, maxStations, cmTankList, LIwidth);

            rc = managedLICmd.Execute();
            if (rc != 0)
            {
                Application.Current.Dispatcher.Invoke(() => managedLICmd.DisplayMessage());
            }
            managedLICmd.Dispose();
            return rc;
        }

        /// <summary>
        /// Prepares the screen from stored data. Setting SelectedGridRows here triggers
        /// UpdateGraph, which sends nothing because there is no active row yet. Stored targets are
        /// cleared when CheckIfTargetDataIsPresent finds them missing or out of step with the load
        /// cases, and the grid, tanks, ship type and tooltips are set up afterwards.
        /// </summary>
        private void Initialize()
        {
            m_IsInitializing = true;
            SelectedGridRows = new ObservableCollection<object>();
            ActiveModelId = ActiveModelInfo.GetInstance().Id;
            IsMidshipModel = ActiveModelInfo.GetInstance().ModelType == ModelType.Midship_Section;
            if (!CheckIfTargetDataIsPresent())
            {
                ClearActiveHullGirderTargets();
            }
            InitializeGridData();
            InitializeActiveTanks();
            InitializeShipType();
            AdjustmentsToolTipValueInitializer();
            m_IsInitializing = false;
        }

        /// <summary>
        /// Empties the grid on the dispatcher, removes the active model's entry from the shared
        /// targets model and re-reads ActiveHullGirderTargets. It then marks the model's load item
        /// as not calculated, so other screens see the targets as needing calculation.
        /// </summary>
        private void ClearActiveHullGirderTargets()
        {
            m_logger.Log("Clearing Active Targets in HullGirderTargetsViewModel started", Category.Debug, Priority.Medium);
            if (TargetsList != null && TargetsList.Any())
            {
                // Clear is sent through the application dispatcher because this method also runs
                // inside CalculationCompleted, a progress-bar step, and TargetsList is bound to
                // the grid.
                Application.Current.Dispatcher.Invoke(() => TargetsList.Clear());
            }

            HullGirderTargetsModel.GetSingletonModel().ActiveModelTargets.Remove(x => x.ModelId == ActiveModelInfo.GetInstance().Id);
            ActiveHullGirderTargets = HullGirderTargetsModel.GetActiveHullGirderTargets();

            HullGirderLoadItem loadItem = HullGirderLoadsModel.GetSingletonModel().HullGirderLoadItems
                .Where(item => item.ModelId == ActiveModelInfo.GetInstance().Id).FirstOrDefault();
            if (loadItem != null)
            {
                loadItem.IsTargetDataCalculated = false;
            }
            m_logger.Log("Clearing Active Targets in HullGirderTargetsViewModel ended", Category.Debug, Priority.Medium);
        }

        /// <summary>
        /// Picks the load cases that match the analysis type and keeps them in m_LoadCases, which
        /// SaveDirtyTargets later walks. It returns whether stored targets exist for all of them.
        /// With no usable analysis type it adds an error keyed by modelBasedRemKey and returns
        /// false.
        /// </summary>
        private bool CheckIfTargetDataIsPresent()
        {
            ObservableCollection<LoadCase> loadCases;
            LoadCaseControlModel currentControlModel = LoadCaseControlModel.GetLoadCaseControlModel();
            if (currentControlModel.AnalysisType == LDCSAnalysisType.LocalLoads)
            {
                RemoveAnalysisTypeError();
                m_LoadCases = currentControlModel.LoadCases;
                return LoadCasesDataFound(currentControlModel.LoadCases);
            }
            if (currentControlModel.AnalysisType == LDCSAnalysisType.GlobalLoads)
            {
                RemoveAnalysisTypeError();
                m_LoadCases = currentControlModel.ProjectLoadCases;
                return LoadCasesDataFound(currentControlModel.ProjectLoadCases);
            }
            // For a combined analysis, local load cases come first and project load cases follow
            // in one new collection. Neither source collection is changed.
            if (currentControlModel.AnalysisType == LDCSAnalysisType.BothGlobalLocal)
            {
                RemoveAnalysisTypeError();
                loadCases = new ObservableCollection<LoadCase>();
                loadCases.AddRange(currentControlModel.LoadCases);
                loadCases.AddRange(currentControlModel.ProjectLoadCases);
                m_LoadCases = loadCases;
                return LoadCasesDataFound(loadCases);
            }

            ErrorMessageManager.AddErrorMessage(
                new CsrsValidationError("AnalysisType" + modelBasedRemKey, string.Empty, "No Analysis Type Selected in Local Loads", "HullGirderTargetsModel", Utilities.GetViewNameWithoutVM(Utilities.GetViewName(Utilities.GetInstance().CurrentView)), false,
                    EnumErrorType.Error, EnumErrorCategory.Domain, null, Utilities.GetViewNameWithoutVM(Utilities.GetViewName(Utilities.GetInstance().CurrentView)), null, MathModelInProgress.GetSingletonModel().Id, 0));
            return false;
        }

        private void RemoveAnalysisTypeError()
        {
            CsrsValidationError error =
                ErrorMessageManager.GetValidationErrors().FirstOrDefault(x => x.Key.Contains("AnalysisType" + modelBasedRemKey));
            if (error != null)
            {
                ErrorMessageManager.RemoveValidationError(error);
            }
        }

        /// <summary>
        /// Returns false when the stored target count differs from the number of load cases.
        /// Example: 5 stored targets against 6 load cases gives false, and Initialize then clears
        /// the stored targets. Otherwise each load case is looked up in the target database and the
        /// first non-zero return code gives false.
        /// </summary>
        private bool LoadCasesDataFound(ObservableCollection<LoadCase> loadCases)
        {
            bool dataFound = true;
            try
            {
                if (ActiveHullGirderTargets != null && ActiveHullGirderTargets.HullGirderTargets != null && ActiveHullGirderTargets.HullGirderTargets.Count > 0 &&
                    loadCases.Count != HullGirderTargetsModel.GetActiveHullGirderTargets().HullGirderTargets.Count)
                {
                    return false;
                }

                DataAccess da = new DataAccess();
                da.openTgtDB();
                RuleEngineHGT rHGT = new RuleEngineHGT();
                // One RuleEngineHGT is reused for every lookup, with only LC_ID and the midship
                // flag set each time. A null or empty load-case list gives false, and so does any
                // exception caught below.
                if (loadCases != null && loadCases.Count > 0)
                {
                    foreach (LoadCase lcItem in loadCases)
                    {
                        rHGT.LC_ID = lcItem.LS_ID;
                        rHGT.IsMidshipModel = IsMidshipModel;
                        if (da.getTgtDef(rHGT) != 0)
                        {
                            dataFound = false;
                            break;
                        }
                    }
                    da.closeTgtDB();
                    return dataFound;
                }
                return false;
            }
            catch (Exception)
            {
                dataFound = false;
            }
            return dataFound;
        }

        private void InitializeActiveTanks()
        {
            ActiveTanks = TankClassificationModel.GetActiveTankSubset();
        }

        /// <summary>
        /// Stores one of three fixed codes. DH counts as the first case only for mono-hull ships,
        /// so a DH ship with any other hull type gets the "4|" code.
        /// </summary>
        private void InitializeShipType()
        {
            ProjectShipType = string.Empty;
            ProjectModel projectModel = ProjectModel.GetSingletonModel();
            if (projectModel.ShipStructureType == ShipType.DH && projectModel.HullType == HullType.MonoHull)
            {
                ProjectShipType = "3|";
            }
            else if (projectModel.ShipStructureType == ShipType.DHOT)
            {
                ProjectShipType = "2|";
            }
            else
            {
                ProjectShipType = "4|";
            }
        }

        /// <summary>
        /// Called when the load-case details window closes, and marks the control model dirty.
        /// </summary>
        private void pressureLoadCaseWindow_Closing(object sender)
        {
            IsControlModelDirty = true;
        }


        /// <summary>
        /// Loads every input the rule engine needs from the shared models, runs it and copies its
        /// target records into m_TGTData for GetHDF5Data and MapRuleEngineDataToGUIList. The
        /// records are copied even when the return code is non-zero. It returns that code, and the
        /// calculate command checks it before reading data.
        /// </summary>
        private int CalculateHGTsFromRuleEngine()
        {
            m_logger.Log("CalculateHGTsFromRuleEngine in HullGirderTargetsViewModel started", Category.Debug, Priority.Medium);
            ManagedHGDTarget mngdTGTObj = new ManagedHGDTarget();

            ProjectModel projModel = ProjectModel.GetSingletonModel();
            PrincipleParticularsModel ppModel = PrincipleParticularsModel.GetSingletonModel();

            IsMidshipModel = ActiveModelInfo.GetInstance().ModelType == ModelType.Midship_Section;

            mngdTGTObj.setShipData(ppModel, projModel, (int)ActiveModelInfo.GetInstance().ModelType);
            LoadCaseControlModel lcModel = LoadCaseControlModel.GetLoadCaseControlModel();
            // SelectedAnalysisLCSId is converted with Convert.ToInt32 before being passed on with
            // the analysis load cases.
            mngdTGTObj.setloadcase(lcModel.AnalysisLoadCases, System.Convert.ToInt32(lcModel.SelectedAnalysisLCSId));
            TankFrameDataModel.ApplyTorsionalMomentCalculation();
            mngdTGTObj.setCompartment(TankClassificationModel.GetActiveTankSubset().Where(x => x.HasBMSelected()).ToList());
            mngdTGTObj.setFrames(CalculatedTankFrameDataModel.GetSingletonModel().CalculatedTankFrames);
            // The bulkhead list chosen here must match the one ValidateEverything checked. DH uses
            // BhdFramesDHOT, and every other ship type uses BhdFrames.
            if (ProjectModel.GetSingletonModel().ShipStructureType == ShipType.DH)
            {
                mngdTGTObj.setBhdFramesDHOT(BulkheadDataModel.GetSingletonModel().BhdFramesDHOT);
            }
            else
                mngdTGTObj.setBhdFrames(BulkheadDataModel.GetSingletonModel().BhdFrames);
            mngdTGTObj.SetPermissibleData(PermissibleDataModel.GetSingletonModel().PermissibleData.GetPermissibleBM(BMInputType.Bending_Moment), PermissibleSFModel.GetSingletonModel().PermissibleSFFromConditionsModel);
            mngdTGTObj.setModelXMinXMax(ActiveModelInfo.GetInstance().XMin, ActiveModelInfo.GetInstance().XMax);
            mngdTGTObj.setFrmProp(FramePropertyDataModel.CalculateFramePropertyCollection());
            mngdTGTObj.SetModelPath(GetActiveFEModelNameWithPath());


            int rc = mngdTGTObj.Execute();
            if (rc != 0)
            {
                Application.Current.Dispatcher.Invoke(() => mngdTGTObj.DisplayMessage());
                m_logger.Log("Error from RuleEngine in HullGirderTargetsViewModel", Category.Debug, Priority.Medium);
            }

            m_TGTData = new List<RuleEngineHGT>();
            mngdTGTObj.PopulateTGTData(m_TGTData);

            // A zero return code with no records still counts as success to the caller, which goes
            // on to read data and rebuild an empty grid. The user only sees this dialog, shown on
            // the UI dispatcher.
            if (rc == 0 && (m_TGTData == null || m_TGTData.Count <= 0))
            {
                Application.Current.Dispatcher.Invoke(
                    () =>
                    m_dialogService.Show("Error in Calculation", "Unable to calculate Hull Girder Targets", MessageBoxButton.OK,
                                         MessageBoxImage.Hand, null));
            }
            else
            {
                m_logger.Log("CalculateHGTsFromRuleEngine in HullGirderTargetsViewModel finished successfully", Category.Debug, Priority.Medium);
            }

            mngdTGTObj.Dispose();

            return rc;
        }

        List<RuleEngineHGT> m_TGTData = new List<RuleEngineHGT>();

        /// <summary>
        /// Reads each target record's stored definition back from the target database into the same
        /// RuleEngineHGT object. That object is then filled in place for
        /// MapRuleEngineDataToGUIList.
        /// </summary>
        private void GetHDF5Data()
        {
            m_logger.Log("Acquiring Targets in HullGirderTargetsViewModel started", Category.Debug, Priority.Medium);
            DataAccess da = new DataAccess();
            da.openTgtDB();
            foreach (RuleEngineHGT item in m_TGTData)
            {
                item.IsMidshipModel = IsMidshipModel;
                da.getTgtDef(item);
            }
            da.closeTgtDB();
            m_logger.Log("Acquiring Targets in HullGirderTargetsViewModel finished", Category.Debug, Priority.Medium);
        }
        /// <summary>
        /// Builds a new ActiveHullGirderTargets for the active model from m_TGTData. With
        /// updateDefaults true, every value is written to both its Default property and its current
        /// property, so later resets return to these results. With false, only the current values
        /// change.
        /// </summary>
        private void MapRuleEngineDataToGUIList(bool updateDefaults = true)
        {
            m_logger.Log("Mapping Active Targets in HullGirderTargetsViewModel started", Category.Debug, Priority.Medium);
            ActiveHullGirderTargets active = new ActiveHullGirderTargets();
            if (active.HullGirderTargets == null)
                active.HullGirderTargets = new ObservableCollectionExtention<HullGirderTarget>();
            active.ModelId.Value = ActiveModelInfo.GetInstance().Id;
            foreach (RuleEngineHGT rHGT in m_TGTData)
            {
                HullGirderTarget target = new HullGirderTarget();
                target.ApplyDefaultValues = true;
                target.ModelId = ActiveModelInfo.GetInstance().Id;
                target.LoadingCase = rHGT.LC_Desc;
                target.IsVertical = IsVertical;
                // Midship rows carry one vertical and one horizontal moment instead of per-frame
                // lists.
                if (m_IsMidshipModel)
                {
                    if (updateDefaults)
                    {
                        target.ActualMBMidVBMDefault = rHGT.targetVBMDefault;
                        target.ActualMBMidHBMDefault = rHGT.targetHBMDefault;
                    }
                    target.ActualMBMidHBM = rHGT.targetHBMDefault;
                    target.ActualMBMidVBM = rHGT.targetVBMDefault;
                }
                else
                {
                    ObservableCollectionExtention<BendingMoment> bmsVer = new ObservableCollectionExtention<BendingMoment>();
                    // A full-model record without an aft list, or without a forward list, is
                    // skipped with continue. Such a record adds no row at all, including its shear
                    // and torsion values.
                    if (rHGT.VBMAft == null || !rHGT.VBMAft.Any())
                    {
                        continue;
                    }
                    foreach (KeyValuePair<int, double> item in rHGT.VBMAft)
                    {
                        BendingMoment bmVer = new BendingMoment();
                        bmVer.FrameNumber = item.Key;
                        if (updateDefaults)
                            bmVer.Value_Default = item.Value;
                        bmVer.Value = item.Value;
                        bmVer.TargetId = rHGT.id;
                        bmsVer.Add(bmVer);
                    }
                    target.BMs_V_Aft = bmsVer;

                    ObservableCollectionExtention<BendingMoment> bmsVer_aft = new ObservableCollectionExtention<BendingMoment>();
                    if (rHGT.VBMFwd == null || !rHGT.VBMFwd.Any())
                    {
                        continue;
                    }
                    foreach (KeyValuePair<int, double> item in rHGT.VBMFwd)
                    {
                        BendingMoment bmVer = new BendingMoment();
                        bmVer.FrameNumber = item.Key;
                        if (updateDefaults)
                            bmVer.Value_Default = item.Value;
                        bmVer.Value = item.Value;
                        bmVer.TargetId = rHGT.id;
                        bmsVer_aft.Add(bmVer);
                    }
                    target.BMs_V_Fwd = bmsVer_aft;

                    // For vertical orientation the row shows the aft list; otherwise it shows the
                    // list built from VBMFwd. Each BendingMoment gets the record id as TargetId.
                    if (IsVertical)
                    {
                        target.SetBendingMoments(bmsVer);
                    }
                    else
                    {
                        target.SetBendingMoments(bmsVer_aft);
                    }
                }
                if (updateDefaults)
                {
                    target.AdjustmentVBMDefault = rHGT.bmAdjustmentCondition;
                }
                target.AdjustmentVBM = rHGT.bmAdjustmentCondition;
                if (updateDefaults)
                {
                    target.AdjustmentHBMDefault = rHGT.hBMAdjustmentCondition;
                }
                target.AdjustmentHBM = rHGT.hBMAdjustmentCondition;

                target.ID = rHGT.id;
                if (updateDefaults)
                {
                    target.VSFTargetFwdDefault = rHGT.vsfTargetFwd;
                }
                target.VSFTargetFwd = rHGT.vsfTargetFwd;
                if (updateDefaults)
                {
                    target.VSFTargetAftDefault = rHGT.vsfTargetAft;
                }
                target.VSFTargetAft = rHGT.vsfTargetAft;
                if (updateDefaults)
                {
                    target.TMTargetDefault = rHGT.tmTarget;
                }
                target.TMTarget = rHGT.tmTarget;
                if (updateDefaults)
                {
                    target.TLDefault = rHGT.tlTarget;
                }
                target.TL = rHGT.tlTarget;
                if (updateDefaults)
                {
                    target.VSFAdjustMethodDefault = rHGT.vsfAdjustMethod;
                }
                target.VSFAdjustMethod = rHGT.vsfAdjustMethod;
                if (updateDefaults)
                {
                    target.VSFAdjustmentDefault = rHGT.vsfAdjustment;
                }
                target.VSFAdjustment = rHGT.vsfAdjustment;
                if (updateDefaults)
                {
                    target.TMAdjustDefault = rHGT.tmAdjust;
                }
                target.TMAdjust = rHGT.tmAdjust;
                if (updateDefaults)
                {
                    target.VSFAdjustmentPositionDefault = rHGT.vsfAdjustmentPosition;
                }
                target.VSFAdjustmentPosition = rHGT.vsfAdjustmentPosition;
                target.UpdatePlanLevelValues();
                target.ApplyDefaultValues = false;
                active.HullGirderTargets.Add(target);
            }

            // Replaces this model's entry in the shared targets model and then reads it back.
            // Entries for other models are left untouched.
            HullGirderTargetsModel.ActiveModelTargets.Remove(x => x.ModelId == ActiveModelInfo.GetInstance().Id);
            HullGirderTargetsModel.ActiveModelTargets.Add(active);
            ActiveHullGirderTargets = HullGirderTargetsModel.GetActiveHullGirderTargets();
            m_logger.Log("Mapping Active Targets in HullGirderTargetsViewModel ended", Category.Debug, Priority.Medium);
        }

        private void CallRuleEngine(List<RuleEngineHGT> ruleEngineToBePopulatedData)
        {
            for (int i = 0; i < 20; i++)
            {
                RuleEngineHGT rHGT = new RuleEngineHGT();
                rHGT.LC_ID = i + 1;
                rHGT.vsfTargetAft = 20;
                rHGT.vsfTargetFwd = 30;
                rHGT.tmTarget = 50;
                rHGT.tlTarget = i + i * 2;
                rHGT.bmAdjustmentCondition = "A";
                rHGT.vsfAdjustment = "C";
                rHGT.hBMAdjustmentCondition = "N";
                rHGT.tmAdjust = "N";
                rHGT.IsMidshipModel = false;

                List<KeyValuePair<int, double>> vbmAft = new List<KeyValuePair<int, double>>();
                vbmAft.Add(new KeyValuePair<int, double>(11, 30.3));
                vbmAft.Add(new KeyValuePair<int, double>(15, 50.5));
                vbmAft.Add(new KeyValuePair<int, double>(20, 60.6));
                vbmAft.Add(new KeyValuePair<int, double>(25, 69.69));
                rHGT.VBMAft = vbmAft;

                List<KeyValuePair<int, double>> vbmFwd = new List<KeyValuePair<int, double>>();
                vbmFwd.Add(new KeyValuePair<int, double>(11, 35));
                vbmFwd.Add(new KeyValuePair<int, double>(15, 55));
                vbmFwd.Add(new KeyValuePair<int, double>(20, 65));
                vbmFwd.Add(new KeyValuePair<int, double>(25, 75));
                rHGT.VBMFwd = vbmFwd;

                if (i % 3 == 0)
                {
                    rHGT.vsfAdjustMethod = "Method 1";
                }
                else
                {
                    rHGT.vsfAdjustMethod = "Method 2";
                }
                ruleEngineToBePopulatedData.Add(rHGT);
            }
        }

        /// <summary>
        /// Forces every stored row to vertical and points TargetsList at the active holder's
        /// HullGirderTargets collection, not a copy. When there are no stored targets, TargetsList
        /// keeps its previous value.
        /// </summary>
        private void InitializeGridData()
        {
            if (TargetsList != null)
            {
                TargetsList.ItemChanged += FinalGridData_ItemChanged;
            }

            if (ActiveHullGirderTargets != null && ActiveHullGirderTargets.HullGirderTargets != null && ActiveHullGirderTargets.HullGirderTargets.Count > 0)
            {
                foreach (HullGirderTarget target in HullGirderTargetsModel.GetActiveHullGirderTargets().HullGirderTargets)
                {
                    target.IsVertical = true;
                }

                TargetsList = HullGirderTargetsModel.GetActiveHullGirderTargets().HullGirderTargets;
                if (TargetsList.Any())
                {
                    IsButtonEnabled = true;
                }

            }
        }

        void FinalGridData_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }

        /// <summary>
        /// Looks in local load cases first and project load cases second. The first match by LS_ID
        /// wins, and null means neither has it.
        /// </summary>
        private LoadCase GetLoadCaseById(int i)
        {
            LoadCase loadCase = LoadCaseControlModel.GetLoadCaseControlModel().LoadCases.Where(item => item.LS_ID == i).FirstOrDefault();
            if (loadCase == null)
            {
                loadCase = LoadCaseControlModel.GetLoadCaseControlModel().ProjectLoadCases.Where(item => item.LS_ID == i).FirstOrDefault();
            }

            return loadCase;
        }

        /// <summary>
        /// Writes one row back to the target database unless a rebuild is in progress. The id must
        /// match a row in TargetsList, because First throws otherwise. The record is written only
        /// when openTgtDB succeeds, and it is left in reHGT for SaveDirtyTargets.
        /// </summary>
        public void SaveToDB(int id)
        {
            if (!m_IsInitializing)
            {
                HullGirderTarget tgt = TargetsList.First(x => x.ID == id);
                DataAccess da = new DataAccess();
                if (da.openTgtDB())
                {
                    // The row's ID is used as the load-case id, the same pairing GetLoadCase
                    // relies on when it matches LS_ID against HGTActiveDataItem.ID.
                    reHGT = new RuleEngineHGT(tgt);
                    reHGT.LC_ID = tgt.ID;
                    reHGT.IsMidshipModel = IsMidshipModel;
                    da.updateTgt(reHGT);
                    da.closeTgtDB();
                }
            }
        }

        private ObservableCollectionExtention<T> Convert<T>(IEnumerable<T> original) where T : class, INotifyPropertyChanged
        {
            return new ObservableCollectionExtention<T>(original);
        }

        /// <summary>
        /// Same two-step lookup as GetLoadCaseById, using the active row's ID. HGTActiveDataItem
        /// must be non-null, and UpdateGraph ensures this before calling.
        /// </summary>
        private LoadCase GetLoadCase()
        {
            LoadCase loadCase = LoadCaseControlModel.GetLoadCaseControlModel().LoadCases.Where(
                (item) => item.LS_ID == HGTActiveDataItem.ID).FirstOrDefault();
            if (loadCase == null)
            {
                loadCase = LoadCaseControlModel.GetLoadCaseControlModel().ProjectLoadCases.Where(
                    (item) => item.LS_ID == HGTActiveDataItem.ID).FirstOrDefault();
            }
            return loadCase;
        }

        /// <summary>
        /// Shows the shared busy indicator. socketServices_MessageReceived closes it when the
        /// construct reply arrives.
        /// </summary>
        private static void SetPatranBusy(string message)
        {
            Csrs.Common.Interfaces.IProgressbar busyIndicator = CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar");

            busyIndicator.ShowBusyIndicator(message);
        }


        private void ClosePatranBusy()
        {
            Csrs.Common.Interfaces.IProgressbar busyIndicator = CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar");

            busyIndicator.HideBusyIndicator();
        }

        /// <summary>
        /// Loads tank information, reads the level list for the ship type and sends it as a
        /// construct command, then shows a busy indicator until the reply message comes back. The
        /// path string starts as the executing assembly's folder and is passed by reference to
        /// GetTankInfo.
        /// </summary>
        private void CallPatranConstruct()
        {
            m_logger.Log("Patran Construct in HullGirderTargetsViewModel started", Category.Debug, Priority.Medium);
            PatranShipTypes shipTypes = RuleEngineManager.GetPatranShipType();

            string levels = string.Empty;
            string ShipType = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            RuleEngineManager.GetSingleton().processMaster = PostProcessor.GetTankInfo(ref ShipType);
            MasterModelInfo.SetProcessMaster(RuleEngineManager.GetSingleton().processMaster);

            if (shipTypes == PatranShipTypes.DHST)
            {
                levels = RuleEngineManager.GetSingleton().getGeomLevelName();
            }
            else if (shipTypes == PatranShipTypes.SHST || shipTypes == PatranShipTypes.DSH)
            {
                levels = RuleEngineManager.GetSingleton().getglvlNum();
            }

            // The first token is replaced by the command name and the last token is dropped.
            // Example: "x|L1|L2|" splits into ["x","L1","L2",""] and is rebuilt as
            // "csrs_hull_girder.construct|L1|L2|". For ship types other than the three listed,
            // levels stays empty and the message sent is empty.
            string[] s = levels.Split('|');
            s[0] = "csrs_hull_girder.construct";

            StringBuilder sr = new StringBuilder();
            //parse and recreate string
            for (int i = 0; i < s.Count() - 1; i++)
            {
                sr.AppendFormat("{0}|", s[i]);
            }


            m_SocketService.SendMessage(sr.ToString());

            SetPatranBusy("Initializing Patran for Hull Girder Targets.");
        }

        /// <summary>
        /// Builds "csrs_hull_girder.xy_plot|LS_ID|index|x|data|" and then adds two bulkhead keys
        /// and the lowest and highest frame numbers. The index is 1 for vertical bending, 2 for
        /// shear, 3 for horizontal bending and 4 for torsion. For shear, the aft target goes in the
        /// x slot and the forward target in the data slot.
        /// </summary>
        private void CallPatranLoadCurve(LoadCase currentLoadCase)
        {
            StringBuilder sb = new StringBuilder(string.Format("{0}|", "csrs_hull_girder.xy_plot"));
            sb.AppendFormat("{0}|", currentLoadCase.LS_ID);

            string shipIdx = string.Empty;
            string xVal = string.Empty;
            string yMatDat = string.Empty;

            // Example for a full model on tab 0 with frames 11 = 30.3 and 15 = 50.5: the data part
            // is "2|11,30.3|15,50.5", the frame count followed by each frame's pair. Midship rows
            // send a single pair, "1|1,value". A tab index outside 0 to 2 leaves all three parts
            // empty.
            if (SelectedTabIndex == 0 && IsVertical && IsMidshipModel)
            {
                shipIdx = 1.ToString();
                xVal = "0.0";
                yMatDat = "1|1," + (HGTActiveDataItem.ActualMBMidVBM).ToString();
            }
            else if (SelectedTabIndex == 0 && IsVertical && !IsMidshipModel)
            {
                shipIdx = 1.ToString();
                xVal = "0.0";
                yMatDat = HGTActiveDataItem.BendingMoments.Count.ToString() + "|" + GetFramesAndValuesForPattern(HGTActiveDataItem.BendingMoments);
            }
            else if (SelectedTabIndex == 1)
            {
                shipIdx = 2.ToString();
                xVal = (HGTActiveDataItem.VSFTargetAft).ToString();
                yMatDat = "1|1," + (HGTActiveDataItem.VSFTargetFwd).ToString();
            }
            else if (SelectedTabIndex == 0 && !IsVertical && IsMidshipModel)
            {
                shipIdx = 3.ToString();
                xVal = "0.0";
                yMatDat = "1|1," + (HGTActiveDataItem.ActualMBMidHBM).ToString();
            }
            else if (SelectedTabIndex == 0 && !IsVertical && !IsMidshipModel)
            {
                shipIdx = 3.ToString();
                xVal = "0.0";
                yMatDat = HGTActiveDataItem.BendingMoments.Count.ToString() + "|" + GetFramesAndValuesForPattern(HGTActiveDataItem.BendingMoments);
            }
            else if (SelectedTabIndex == 2)//TM
            {
                shipIdx = 4.ToString();
                xVal = "0.0";
                yMatDat = "1|1," + (HGTActiveDataItem.TMTarget).ToString();
            }

            sb.AppendFormat("{0}|", shipIdx);
            sb.AppendFormat("{0}|{1}|", xVal, yMatDat);

            // Bulkheads are picked by position in the dictionary's enumeration order. If any entry
            // is UpToBhd2, positions 1 and 3 are used, or 2 and 3 for cargo-hold SLP or C3 cases.
            // Otherwise positions 1 and 2 are used. The dictionary must therefore hold at least
            // three or four entries.
            Dictionary<int, BulkHeadType> bhdDictionary = BulkHeadHelper.GetBulkHeadsSelectionList();
            if (bhdDictionary.Any(x => x.Value == BulkHeadType.UpToBhd2))
            {
                if (ActiveModelInfo.GetInstance().ModelType == ModelType.Cargo_Hold && ((currentLoadCase.LoadCaseDefinition.CaseType == "SLP" || currentLoadCase.LoadCaseDefinition.CaseType == "C3")))
                {
                    AddBHDsCallPatran(sb, bhdDictionary, 2, 3);
                    return;
                }
                AddBHDsCallPatran(sb, bhdDictionary, 1, 3);
            }
            else
                AddBHDsCallPatran(sb, bhdDictionary, 1, 2);
        }

        /// <summary>
        /// Adds the keys at the two positions, then the minimum and maximum of the model's
        /// calculated frame list, and sends the finished message. The frame list must not be empty,
        /// because Min and Max throw on an empty list.
        /// </summary>
        private void AddBHDsCallPatran(StringBuilder builder, Dictionary<int, BulkHeadType> dict, int idx1, int idx2)
        {
            List<int> frmInts = ActiveModelInfo.GetInstance().CalculatedFrameCollection();
            builder.AppendFormat("{0}|", dict.ToArray()[idx1].Key);
            builder.AppendFormat("{0}|", dict.ToArray()[idx2].Key);
            builder.AppendFormat("{0}|", frmInts.Min());
            builder.AppendFormat("{0}|", frmInts.Max());
            m_SocketService.SendMessage(builder.ToString());
        }

        /// <summary>
        /// Joins frame and value pairs with "|" and adds no trailing bar. Example: frames 20 and 25
        /// with values 60.6 and 69.69 give "20,60.6|25,69.69". An empty list gives "".
        /// </summary>
        private string GetFramesAndValuesForPattern(ObservableCollection<BendingMoment> bms)
        {
            string frameAndVal = "";
            for (int i = 0; i < bms.Count; i++)
            {
                if (i > 0)
                {
                    frameAndVal += "|";
                }
                frameAndVal += bms[i].FrameNumber.ToString() + "," + bms[i].Value.ToString();
            }
            return frameAndVal;
        }


        /// <summary>
        /// Sends only the command and load-case id, for example
        /// "csrs_hull_girder.show_loading_pattern|12", with no trailing bar. The curve message ends
        /// with one.
        /// </summary>
        private void CallPatanShowLoadingPattern(LoadCase currentLoadCase)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("csrs_hull_girder.show_loading_pattern|{0}", currentLoadCase.LS_ID);

            m_SocketService.SendMessage(sb.ToString());
        }

        private void CallPatranDestruct()
        {
            StringBuilder sb = new StringBuilder(string.Format("csrs_hull_girder.destruct|"));
            m_SocketService.SendMessage(sb.ToString());
        }

        /// <summary>
        /// Saves the targets before sending destruct, so the database and the printed target data
        /// are written before the peer is told to close its view.
        /// </summary>
        private void HGTCleanUp()
        {
            SaveDirtyTargets();
            CallPatranDestruct();
        }

        private RuleEngineHGT reHGT;
        /// <summary>
        /// For each load case in m_LoadCases that has a row with the same ID, the row is saved and
        /// the record SaveToDB left in reHGT is collected. The list is then printed into the
        /// project directory. Row IDs must be unique, because SingleOrDefault throws on duplicates.
        /// </summary>
        private void SaveDirtyTargets()
        {
            ManagedHGDTarget mngHGDTargetObj = new ManagedHGDTarget();
            List<RuleEngineHGT> tgtList = new List<RuleEngineHGT>();

            foreach (LoadCase lc in m_LoadCases)
            {
                if (TargetsList != null && TargetsList.Count>0)
                {
                    HullGirderTarget target = TargetsList.SingleOrDefault(p => p.ID == lc.LS_ID);

                    if (target != null)
                    {
                        SaveToDB(target.ID);
                        tgtList.Add(reHGT);
                    }

                }

            }

            mngHGDTargetObj.PrintTgtData(ProjectModel.GetProjectDirectory(), tgtList);
            mngHGDTargetObj.Dispose();
        }

        /// <summary>
        /// IsVertical's setter does nothing when the value is already true, so PropertyChanged is
        /// raised explicitly here. The view then always starts on vertical bending moment.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            IsVertical = true;
            OnPropertyChanged(() => IsVertical);
            InitCreateInstanceForCommand(navigationContext);
        }
        /// <summary>
        /// Closes any open load-case details window, rewires commands, detaches the list-change
        /// handler, refreshes load management and then hands off to the base navigation handling.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (this.loadCaseDetailsWindow != null)
            {
                this.loadCaseDetailsWindow.Close();
            }
            InitializeEvents_ForICommand();
            if (TargetsList != null)
            {
                TargetsList.ItemChanged -= FinalGridData_ItemChanged;
            }
            ControlModel.RefreshLoadManagement();
            PostNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Fills the tooltip texts and the adjustment choices. AdjustmentsMoments offers only "A"
        /// and "N" for bending moments, while shear force also has "C".
        /// </summary>
        private void AdjustmentsToolTipValueInitializer()
        {
            AdjustmentsToolTip = string.Format("A- Adjustment required. \nN- No adjustment.");
            AdjustmentVSFToolTip = string.Format("A- Adjustment required. \nN- No adjustment. \nC- Conditional adjustment.");
            AdjustmentMethodsToolTip = string.Format("Method 1- Use method 1 for shear force adjustment at the rule specified BHD " +
                "\nMethod 2- Shear force adjustments to be done at both the BHDs of the mid hold " +
                " \nNot Required- No shear force adjustment required.");
            AdjustmentPositionsToolTip = string.Format("AFT- Required vertical shear force adjustment to be done at aft bulkhead of the mid hold." +
                "\nFWD- Required vertical shear force adjustment to be done at fwd bulkhead of the mid hold." +
                "\nMRFWD- Required vertical shear force adjustment to be done at machinery room fwd bulkhead." +
                "\nSLP- Required vertical shear force adjustment to be done at slop forward bulkhead." +
                "\nBOTH- Required vertical shear force adjustment to be done at aft and fwd bulkheads of the mid hold." +
                "\nNA- Adjustment not required.");

            AdjustmentsMoments = new ObservableCollection<string> { "A", "N" };
        }

        /// <summary>
        /// Reacts only to the exact construct reply "Hull_Girder|Constructed|", which closes the
        /// busy indicator opened by CallPatranConstruct. All other socket messages are ignored
        /// here.
        /// </summary>
        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (e.GetValue().Equals("Hull_Girder|Constructed|"))
            {
                ClosePatranBusy();
                m_logger.Log("Patran Construct HullGirderTargetsViewModel ended", Category.Debug, Priority.Medium);
            }
        }

        /// <summary>
        /// Gives the rule engine the file path of the active model's FE model through
        /// ModelDBConnection.
        /// </summary>
        private string GetActiveFEModelNameWithPath()
        {
            return ModelDBConnection.GetActiveFEModelNameWithPath(ActiveModelInfo.GetInstance());
        }

    }
}
