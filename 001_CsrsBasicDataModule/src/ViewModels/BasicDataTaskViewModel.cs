/*
 * Drives a ship-data task pane in a Prism and Unity WPF shell. A task ID is looked up in a
 * name-to-CommandArguments table, and the matching view is loaded into BasicDataViewRegion. Ribbon
 * tab commands arrive in OnNavigateToView and are dispatched by their Tag. Changing TaskID marks
 * dependent views dirty, saves the current model's intermediate data and checks workflow order
 * before it navigates or falls back to the last accepted task. Nine dirty flags are set by
 * dependency notifications and cleared by the project event, which also registers cached views.
 * Graphics visibility acts on _view, which only OnNavigateToView assigns, so that call must run
 * before TaskID navigation.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.EventAggregator;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.BasicDataModule.Views;
using BendingMomentViewModel = Csrs.LoadsModule.ViewModels.BendingMomentViewModel;
using WeightandBuoyancy = Csrs.Common.AppContext;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    ///  This class act as the View Model class for BasicDataTaskView.
    /// </summary>
    public class BasicDataTaskViewModel : BaseViewModel, INavigation
    {
        #region "Private Members"
        /// <summary>
        /// Result of the last workflow check in the TaskID setter. It starts true so navigation is
        /// allowed before any task change, and CanNavigateToView and INavigation.Navigate both
        /// report it.
        /// </summary>
        private bool isValid = true;
        private bool m_isBMDirty;//Local copies of IsBMDirty flag.
        private bool m_isSFDirty;//Local copies of IsSFDirty flag.
        private bool m_isPMDirty;//Local copies of IsPMDirty flag.
        private bool m_isPPDirty;//Local copies of IsPPDirty flag.
        private bool m_isFTDirty;//Local copies of IsFTDirty flag.
        private bool m_isBHDFTDirty;//Local copies of IsBHDFTDirty flag.
        private bool m_isWFTDirty;//Local copies of IsWFTDirty flag.
        private bool m_isBHDIDirty;//Local copies of IsBHDIDirty flag.
        private bool m_isCIDirty;//Local copies of IsCIDirty flag.
        /// <summary>
        /// Currently selected task ID, which must be a key of m_ViewNavTable. Null means nothing is
        /// selected, and then the next TaskID assignment navigates without validation.
        /// </summary>
        private string m_setTaskPane = null;
        /// <summary>
        /// Last task accepted by the TaskID setter. IsValid compares the target against it, and a
        /// rejected change falls back to it.
        /// </summary>
        private string m_prevSelectedTask = null;
        /// <summary>
        /// Model name of the selected task, looked up from the view name. That model's intermediate
        /// data is saved before the task changes.
        /// </summary>
        private string m_model = null;
        private bool isBasicDataSelected = false;
        /// <summary>
        /// Maps each task ID to the arguments used to show it. Only the ViewUri of an entry is used
        /// when navigating.
        /// </summary>
        private Dictionary<string, CommandArguments> m_ViewNavTable;
        private IEventAggregator m_eventAggregator = null;
        /// <summary>
        /// Active view of MainContentRegion as last read by OnNavigateToView.
        /// SetBasicDataVisibility casts it to IBasicDataView.
        /// </summary>
        private object _view = null;
        /// <summary>
        /// Resolved and initialized in the constructor. GetLocalizeDescription returns an empty
        /// string while it is null.
        /// </summary>
        private IResourceProvider m_ResourceProvider;
        #endregion "Private Members"

        #region "Constructor"
        public BasicDataTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            m_eventAggregator = eventAggregator;

            // PublisherThread runs ProjectEvent on the publishing thread, so the flag resets and
            // re-registrations happen synchronously with the project change.
            m_eventAggregator.GetEvent<ProjectEvent>().Subscribe(ProjectEvent, ThreadOption.PublisherThread);
            // The table must exist before TaskID is first set, because the setter indexes it.
            InitializeViewNavigationTable();

            // NotifyDependency receives per-view dirty changes for this module. UnSubscribeEvents
            // removes the same registration.
            CsrsManageDependency.SubscribeView(null, NotifyDependency, "BasicDataModule");
            // Loads the bulkhead frame table resource set, which supplies the message shown in the
            // BHFT case of OnNavigateToView.
            SetLocalizeResource("Csrs.Resources.BulkHeadFrameTable");
        }

        /// <summary>
        /// Gets translated description from resources.
        /// </summary>
        /// <param name="_Key">TranslationKey</param>
        /// <returns>Translated Description</returns>
        private string GetLocalizeDescription(string _Key)
        {
            if (m_ResourceProvider != null)
                return m_ResourceProvider.GetString(_Key).ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Sets localize resource
        /// </summary>
        /// <param name="_EnumFile">Localize File</param>
        private void SetLocalizeResource(string _EnumFile)
        {
            // The provider is resolved from the container on every call and then pointed at the
            // given resource set.
            m_ResourceProvider = Container.Resolve<IResourceProvider>();
            m_ResourceProvider.Initialize(_EnumFile);
        }
        #endregion "Constructor"

        #region "Properties"
        /// <summary>
        /// Gets the model of the selected task.
        /// </summary>
        protected override string Model
        {
            get
            {
                // Null until the first TaskID assignment. After that it holds the model name of
                // the selected task, as updated by the TaskID setter.
                return m_model;
            }
        }

        //Provides a local copy of IsBMDirty flag.
        public bool IsBMDirty
        {
            set
            {
                // Every assignment raises change notification, even when the value is unchanged,
                // so the resets in ProjectEvent always notify bindings. The other flags behave the
                // same way.
                m_isBMDirty = value;
                RaisePropertyChanged("IsBMDirty");
            }
            get
            {
                return m_isBMDirty;
            }
        }

        //Provides a local copy of IsSFDirty flag.
        public bool IsSFDirty
        {
            set
            {
                m_isSFDirty = value;
                RaisePropertyChanged("IsSFDirty");
            }
            get
            {
                return m_isSFDirty;
            }
        }
        //Provides a local copy of IsPMDirty flag.
        public bool IsPMDirty
        {
            set
            {
                m_isPMDirty = value;
                RaisePropertyChanged("IsPMDirty");
            }
            get
            {
                return m_isPMDirty;
            }
        }
        //Provides a local copy of IsPPDirty flag.
        public bool IsPPDirty
        {
            set
            {
                m_isPPDirty = value;
                RaisePropertyChanged("IsPPDirty");
            }
            get
            {
                return m_isPPDirty;
            }
        }
        //Provides a local copy of IsFTDirty flag.
        public bool IsFTDirty
        {
            set
            {
                m_isFTDirty = value;
                RaisePropertyChanged("IsFTDirty");
            }
            get
            {
                return m_isFTDirty;
            }
        }
        //Provides a local copy of IsBHDFTDirty flag.
        public bool IsBHDFTDirty
        {
            set
            {
                m_isBHDFTDirty = value;
                RaisePropertyChanged("IsBHDFTDirty");
            }
            get
            {
                return m_isBHDFTDirty;
            }
        }
        //Provides a local copy of IsWFTDirty flag.
        public bool IsWFTDirty
        {
            set
            {
                m_isWFTDirty = value;
                RaisePropertyChanged("IsWFTDirty");
            }
            get
            {
                return m_isWFTDirty;
            }
        }
        //Provides a local copy of IsBHDIDirty flag.
        public bool IsBHIDirty
        {
            set
            {
                m_isBHDIDirty = value;
                // Notifies under the property name IsBHIDirty. SetDirty sets this flag for the
                // BulkheadInformation view.
                RaisePropertyChanged("IsBHIDirty");
            }
            get
            {
                return m_isBHDIDirty;
            }
        }
        //Provides a local copy of IsCIDirty flag.
        public bool IsCIDirty
        {

            set
            {
                m_isCIDirty = value;
                RaisePropertyChanged("IsCIDirty");
            }
            get
            {
                return m_isCIDirty;
            }
        }

        /// <summary>
        /// Type name of the ribbon menu the task shows; the navigation view clears it when the
        /// module is selected.
        /// </summary>
        public string RibbonMenuTypeName { get; set; }

        /// <summary>
        /// Get the previous selected task.
        /// </summary>
        public string PrevSelectedTask
        {
            get
            {
                return m_prevSelectedTask;
            }
            set
            {
                m_prevSelectedTask = value;
            }
        }

        /// <summary>
        /// Gets or sets whether Basic Data is selected.
        /// </summary>
        public bool IsBasicDataSelected
        {
            get
            {
                return isBasicDataSelected;
            }
            set
            {
                isBasicDataSelected = value;
            }
        }
        /// <summary>
        /// The first selection, or one after UnSelect or a project event, navigates at once. Later
        /// changes go through dirty marking, saving and the workflow check. The value must be a key
        /// of m_ViewNavTable, or the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public string TaskID
        {
            get
            {
                return m_setTaskPane;
            }
            set
            {
                // With no previous selection there is nothing to save or validate, and
                // PrevSelectedTask is left unchanged.
                if (m_setTaskPane == null)
                {
                    m_setTaskPane = value;
                    // In this path Model is set before navigating, whereas the second path sets it
                    // after navigating.
                    m_model = CsrsManageDependency.GetModelNameByView(value);
                    Navigate(m_ViewNavTable[m_setTaskPane]);
                    RaisePropertyChanged("TaskID");
                    return;
                }

                // Reselecting the current task does nothing, so no data is saved and isValid keeps
                // its previous value.
                if (m_setTaskPane.Equals(value))
                    return;

                // Dependent views are marked dirty and the outgoing task's model saves its
                // intermediate data before validation, so both happen even when the change is then
                // rejected.
                SetDirty();
                // The null-conditional call skips the save when no model is found for the current
                // name.
                CsrsManageDependency.GetModel(m_model)?.SaveIntermediateData();
                // The result is kept in the field so that CanNavigateToView and
                // INavigation.Navigate can report a rejected change.
                isValid = IsValid(value);
                if (isValid && value != null)
                {
                    m_setTaskPane = value;
                    Navigate(m_ViewNavTable[m_setTaskPane]);
                    // Model is updated only after Navigate returns, so during that navigation it
                    // still names the previous task's model.
                    m_model = CsrsManageDependency.GetModelNameByView(value);
                }
                else
                    m_setTaskPane = PrevSelectedTask;

                // On rejection the selection reverts to the last accepted task. Raising TaskID in
                // either case lets a bound list move its highlight back. Example: with ProjectView
                // accepted and FrameTableView refused, TaskID ends as ProjectView and isValid
                // stays false.
                PrevSelectedTask = m_setTaskPane;
                RaisePropertyChanged("TaskID");
            }
        }
        /// <summary>
        /// Each CmdParam getter builds a new CommandArguments on every read. Its Tag selects the
        /// case in OnNavigateToView, and its ViewUri names the view that Navigate loads.
        /// </summary>
        public CommandArguments ProjectSetUpCmdParam
        {
            get
            {
                Uri uri = new Uri("ProjectView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "PS"; // Ribbon Tab Header button tag to navigate to view.
                return args;
            }
        }
        /// <summary>
        /// The PP case of OnNavigateToView may replace this ViewUri with the DHOTBHD variant,
        /// depending on ship type.
        /// </summary>
        public CommandArguments PrincipleParticularsCmdParam
        {
            get
            {
                Uri uri = new Uri("PrincipleParticularsView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "PP"; // Ribbon Tab Header button tag to navigate to view.
                return args;
            }
        }

        /// <summary>
        /// Returns the IsValid flag value.flag will be used to prevent navigating if any errors
        /// </summary>
        /// <param name="arg">arg</param>
        /// <returns>Isvalid</returns>
        public override bool CanNavigateToView(CommandArguments arg)
        {
            // The argument is ignored. The answer is the outcome of the last TaskID change, which
            // is true until a change is rejected.
            return isValid;
        }

        /// <summary>
        /// Event handler for Ribbon Tab Header button. 
        /// Called when ribbon header button is selected.
        /// Navigates to the selected tab.
        /// </summary>
        /// <param name="arg">arg</param>
        public override void OnNavigateToView(CommandArguments arg)
        {
            string _LoadCondition = WeightandBuoyancy.LoadCase.ToString();
            _LoadCondition = Csrs.Common.AppContext.Current.ShipType.ToString();
            // Arguments without a Tag go straight to Navigate, with the import options and the
            // ribbon view tab hidden.
            if ((arg != null) && (arg.Tag != null))
            {
                // Tagged commands first make sure MainContentRegion hosts a view implementing
                // IBasicDataView, because the visibility calls below cast _view to it.
                _view = CsrsFrameworkHelper.GetActiveViewInRegion("MainContentRegion");

                if (!(_view is IBasicDataView))
                {
                    // The shell is rebuilt in this order: the model grid is cleared, FEMView and
                    // PatranHost are loaded, then BasicDataGraphicsView replaces FEMView in
                    // MainContentRegion, and the active view is read again.
                    RegionManager.RequestNavigate("ModelGridRegion", new Uri("EmptyPageView", UriKind.Relative));
                    RequestNavigate("MainContentRegion", new Uri("FEMView", UriKind.Relative));
                    RequestNavigate("ModelPatranRegion", new Uri("PatranHost", UriKind.Relative));
                    RequestNavigate("MainContentRegion", new Uri("BasicDataGraphicsView", UriKind.Relative));
                    _view = CsrsFrameworkHelper.GetActiveViewInRegion("MainContentRegion");
                }
                // Each Tag comes from one of the CmdParam properties. Only PS and PP show the
                // ribbon view tab, and only FT, BHFT, WFT, BHI and ST show the import options.
                switch (arg.Tag.ToString())
                {
                    case "PS":
                        SetBasicDataVisibility(false);
                        Navigate(arg);
                        SetImportVisibility(false);
                        SetRibbonMenuVisibility(true);
                        break;
                    case "PP":
                        SetBasicDataVisibility(false);
                        // The ship type text picks the view. Exactly "BulkCarrier" gives
                        // PrincipleParticularsView, and any other type gives
                        // PrincipleParticularsDHOTBHDView. Both branches refresh the same view
                        // model's parameters before navigating.
                        if (String.CompareOrdinal(_LoadCondition, "BulkCarrier") == 0)
                        {
                            arg.ViewUri = new Uri("PrincipleParticularsView", UriKind.Relative);
                            Container.Resolve<PrincipleParticularsViewModel>("PrincipleParticularsViewModel").RefreshParameters();
                        }
                        else
                        {
                            arg.ViewUri = new Uri("PrincipleParticularsDHOTBHDView", UriKind.Relative);
                            Container.Resolve<PrincipleParticularsViewModel>("PrincipleParticularsViewModel").RefreshParameters();
                        }
                        // Navigate hides the graphics region again for both principal particulars
                        // views.
                        Navigate(arg);
                        SetImportVisibility(false);
                        SetRibbonMenuVisibility(true);
                        break;
                    case "FT":
                        // Each table view model is loaded lazily the first time. It is then asked,
                        // with false, whether a weight and buoyancy save is needed.
                        Navigate("FrameTableView");
                        if (!Container.Resolve<FrameTableViewModel>("FrameTableViewModel").IsLoaded)
                            Container.Resolve<FrameTableViewModel>("FrameTableViewModel").LoadView();

                        Container.Resolve<FrameTableViewModel>("FrameTableViewModel").CheckIfWeightBuoyancySaveIsRequired(false);
                        SetImportVisibility(true);
                        SetRibbonMenuVisibility(false);
                        break;
                    case "BHFT":
                        Navigate("BulkHeadFrameTableView");
                        if (!Container.Resolve<BulkHeadFrameTableViewModel>("BulkHeadFrameTableViewModel").IsLoaded)
                            Container.Resolve<BulkHeadFrameTableViewModel>("BulkHeadFrameTableViewModel").LoadView();

                        Container.Resolve<BulkHeadFrameTableViewModel>("BulkHeadFrameTableViewModel").CheckIfWeightBuoyancySaveIsRequired(false);
                        SetImportVisibility(true);
                        SetRibbonMenuVisibility(false);
                        // After navigating, pending model changes trigger an information box with
                        // the localized BHDLocChangeMsg text. The OK result is not used.
                        if (Csrs.DataModelModule.ModelManager.HasChanges())
                        {
                            IDialogService dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
                            MessageBoxResult resultMessageBoxResult = dialogService.ShowMessageBox(@"Bulk Head Frame Table Info", GetLocalizeDescription("BHDLocChangeMsg"), MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        break;
                    case "WFT":
                        Navigate("WebFrameTableView");
                        // The view itself is refreshed first when it reports that it needs it. Its
                        // view model is then loaded if that has not happened yet.
                        if (Container.Resolve<WebFrameTableView>("WebFrameTableView").IsRefreshRequired)
                            Container.Resolve<WebFrameTableView>("WebFrameTableView").Refresh();

                        if (!Container.Resolve<WebFrameTableViewModel>("WebFrameTableViewModel").IsLoaded)
                            Container.Resolve<WebFrameTableViewModel>("WebFrameTableViewModel").LoadView();
                        Container.Resolve<WebFrameTableViewModel>("WebFrameTableViewModel").CheckIfWeightBuoyancySaveIsRequired(false);
                        SetImportVisibility(true);
                        SetRibbonMenuVisibility(false);
                        break;
                    case "BHI":
                        Navigate("BulkheadInformation");
                        if (!Container.Resolve<BulkheadInformationViewModel>("BulkheadInformationViewModel").IsLoaded)
                            Container.Resolve<BulkheadInformationViewModel>("BulkheadInformationViewModel").LoadView();
                        Container.Resolve<BulkheadInformationViewModel>("BulkheadInformationViewModel").CheckIfWeightBuoyancySaveIsRequired(false);
                        SetImportVisibility(true);
                        SetRibbonMenuVisibility(false);
                        break;
                    case "CI":
                        // Compartments are shown in the FEM view rather than in
                        // BasicDataViewRegion. FEMView is loaded into MainContentRegion if it is
                        // not active, it is switched to compartment spaces mode, and
                        // CompartmentsView goes into ModelGridRegion. After this, _view holds the
                        // FEM view.
                        _view = CsrsFrameworkHelper.GetActiveViewInRegion("MainContentRegion");
                        if (!(_view is IFEMView))
                        {
                            RequestNavigate("MainContentRegion", new Uri("FEMView", UriKind.Relative));
                            _view = CsrsFrameworkHelper.GetActiveViewInRegion("MainContentRegion");
                        }

                        IFEMView femView = _view as IFEMView;
                        femView.SetFEMViewMode(EnumFEMViewMode.CompartmentSpaces);
                        RequestNavigate("ModelGridRegion", new Uri("CompartmentsView", UriKind.Relative));
                        SetImportVisibility(false);
                        SetRibbonMenuVisibility(false);
                        break;
                    case "BM":
                        SetImportVisibility(false);
                        Navigate(arg);
                        // A loaded view model refreshes its data. Otherwise it is asked, with
                        // true, whether a weight and buoyancy save is needed, unlike the table
                        // views, which pass false.
                        if (Container.Resolve<BendingMomentViewModel>("BendingMomentViewModel").IsLoaded)
                            Container.Resolve<BendingMomentViewModel>("BendingMomentViewModel").RefreshData();
                        else
                            Container.Resolve<BendingMomentViewModel>("BendingMomentViewModel").CheckIfWeightBuoyancySaveIsRequired(true);
                        SetRibbonMenuVisibility(false);
                        break;
                    case "SF":
                        SetImportVisibility(false);
                        Navigate(arg);
                        // Same refresh-or-check rule as the bending moment case.
                        if (Container.Resolve<ShearForceViewModel>("ShearForceViewModel").IsLoaded)
                            Container.Resolve<ShearForceViewModel>("ShearForceViewModel").RefreshData();
                        else
                            Container.Resolve<ShearForceViewModel>("ShearForceViewModel").CheckIfWeightBuoyancySaveIsRequired(true);
                        SetRibbonMenuVisibility(false);
                        break;
                    case "ST":
                        // Stiffeners only navigate, with the import options kept visible.
                        SetImportVisibility(true);
                        SetRibbonMenuVisibility(false);
                        Navigate(arg);
                        break;
                    default:
                        // Unrecognised tags navigate with the import options and the ribbon view
                        // tab hidden.
                        Navigate(arg);
                        SetImportVisibility(false);
                        SetRibbonMenuVisibility(false);
                        break;
                }
            }
            else
            {
                Navigate(arg);
                SetImportVisibility(false);
                SetRibbonMenuVisibility(false);
            }
        }

        /// <summary>
        /// Navigate to the selected task taskID.
        /// </summary>
        /// <param name="taskID"></param>
        /// <returns></returns>
        bool INavigation.Navigate(string taskID)
        {
            // Handles selection requests from the navigation panel. It returns false only when a
            // different task was selected before and the workflow check rejected the new one.
            string prevSelectedID = TaskID;

            // The DHOTBHD view has no entry of its own in m_ViewNavTable, so it is selected under
            // PrincipleParticularsView.
            if (String.CompareOrdinal("PrincipleParticularsDHOTBHDView", taskID) == 0)
                taskID = "PrincipleParticularsView";

            // Runs the whole TaskID setter, which updates isValid unless the task is unchanged or
            // nothing was selected.
            TaskID = taskID;

            // Example: moving from FrameTableView to StiffenersView with a failed check gives
            // false. The first selection, where prevSelectedID is null, always gives true.
            if ((!string.IsNullOrEmpty(prevSelectedID)) && (String.CompareOrdinal(prevSelectedID, taskID) != 0) && (!isValid))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Checks if a Navigation Panel element is currently selected.
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        bool INavigation.IsSelected(string ID)
        {
            // Uses an ordinal comparison, so IDs must match case exactly. A null ID matches when
            // no task is selected.
            return (String.CompareOrdinal(ID, this.TaskID) == 0);
        }

        /// <summary>
        /// Checks if a Navigation Panel element is valid.
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        bool INavigation.IsValid(string ID)
        {
            // Every ID is reported valid here. The workflow check runs in the public IsValid
            // instead.
            return true;
        }

        /// <summary>
        /// Unselects the currently selected Navigation panel item.
        /// </summary>
        void INavigation.UnSelect()
        {
            // Clears the selection so the next TaskID assignment takes the first-selection path.
            // PrevSelectedTask is kept.
            m_setTaskPane = null;
            RaisePropertyChanged("TaskID");
        }

        /// <summary>
        /// Checks whether the given task can be selected after the previously selected task.
        /// </summary>
        /// <param name="viewName">ViewName</param>
        /// <returns>True if the task can be selected</returns>
        public bool IsValid(string viewName)
        {
            // A move back, or to a task at the same workflow position, is allowed. Example: with a
            // previous index of 4, a target of 2 passes, while a target of 6 falls through to the
            // model checks.
            int? index = CsrsManageDependency.GetWorkflowByView(viewName);
            int? prevIndex = CsrsManageDependency.GetWorkflowByView(PrevSelectedTask);
            // With nullable ints, null == null is true, so the HasValue checks stop two unknown
            // positions from passing. Any comparison involving a single null is false.
            if ((index < prevIndex || index == prevIndex) && index.HasValue && prevIndex.HasValue)
                return true;

            // Moving forward depends on the models. If the target has no model, the move is
            // allowed. A target with a parent needs no children and no UI validation errors. A
            // target without a parent needs the previous task's model to be valid.
            BaseItem item = CsrsManageDependency.GetModelByView(viewName);
            BaseItem prevItem = CsrsManageDependency.GetModelByView(PrevSelectedTask);
            if (item != null)
            {
                BaseItem parent = item.Parent;
                if (parent != null)
                {
                    BaseItem[] children = item.Children;
                    if (children.Length == 0 && UIValidationErrorCount == 0)
                        return true;
                }
                else if (prevItem.IsValid())
                {
                    return true;
                }
                return false;
            }
            return true;
        }
        #endregion "Properties"

        #region "Methods"
        #region "Private Methods"
        /// <summary>
        /// Initializes the View navigation table. This will contain the all the task item IDs(string)
        /// as key and the corresponding task details(Region name and Uri) as value.
        /// </summary>
        private void InitializeViewNavigationTable()
        {
            // A new dictionary is built on each call, so rebuilding on a project event does not
            // hit the duplicate-key exception of Add. The keys are the task IDs that TaskID
            // accepts, and compartments are keyed CompartmentsView.
            m_ViewNavTable = new Dictionary<string, CommandArguments>();
            // Add the details for the basic data sub tasks. 
            m_ViewNavTable.Add("ProjectView", ProjectSetUpCmdParam);
            m_ViewNavTable.Add("PrincipleParticularsView", PrincipleParticularsCmdParam);
            m_ViewNavTable.Add("FrameTableView", FrameTableCmdParam);
            m_ViewNavTable.Add("BulkHeadFrameTableView", BulkHeadFrameTableCmdParam);
            m_ViewNavTable.Add("WebFrameTableView", WebFrameTableCmdParam);
            m_ViewNavTable.Add("BulkheadInformation", BulkheadInformationCmdParam);
            m_ViewNavTable.Add("CompartmentsView", CompartmentInformationCmdParam);
            m_ViewNavTable.Add("BendingMomentView", BendingMomentCmdParam);
            m_ViewNavTable.Add("ShearForceView", ShearForceCmdParam);
            m_ViewNavTable.Add("StiffenersView", StiffnersCmdParam);
        }

        /// <summary>
        /// Sets the Is<XXX>Dirty flags for each of the modified view's view models.
        /// </summary>
        private void SetDirty()
        {
            // Get a list of all the views that depend on current view.
            IEnumerable<string> dependencies = CsrsManageDependency.GetDirtyViews("BasicDataModule");
            // Each reported view name is routed through SetDirty(bool, string), which ignores
            // names it does not know. A null list marks nothing.
            if (dependencies != null)
            {
                // Set the Is<XXX>Dirty flags for each dependent view.
                foreach (var view in dependencies)
                    SetDirty(true, view);
            }
        }
        #endregion "Private Methods"

        #region "Public Methods"
        /// <summary>
        /// Unsubscribes the events and dependencies of this view model.
        /// </summary>
        protected override void UnSubscribeEvents()
        {
            // Undoes both subscriptions made in the constructor.
            m_eventAggregator.GetEvent<ProjectEvent>().Unsubscribe(ProjectEvent);
            CsrsManageDependency.UnsubscribeView(null, NotifyDependency, "BasicDataModule");
        }

        private void ProjectEvent(Csrs.Common.CommonEntities.Enumeration.ShipModeTypes arg)
        {
            // A project event clears all nine dirty flags, and each one raises change
            // notification.
            IsPMDirty = false;
            IsPPDirty = false;
            IsFTDirty = false;
            IsBHDFTDirty = false;
            IsWFTDirty = false;
            IsBHIDirty = false;
            IsCIDirty = false;
            IsBMDirty = false;
            IsSFDirty = false;
            // Only a WBChanged event rebuilds the navigation table, but the dependency manager is
            // reset for every event type.
            if (arg == ShipModeTypes.WBChanged)
                InitializeViewNavigationTable();
            CsrsManageDependency.Reset(arg);//mark session
            // The selection is cleared without raising TaskID, unlike UnSelect, so bindings are
            // not told. The next assignment takes the first-selection path.
            m_setTaskPane = null;
            // Registers the cached views and view models. On later events this returns at once.
            RefreshApp();
        }
        private void RefreshApp()
        {
            // Each lifetime manager is created only when it is null. The container takes a manager
            // in one registration only, so the registrations of the first project event stand and
            // the cached views and view models survive repeated project events.
            if (Csrs.Common.AppContext.Current._lifeTimeWebFrameTableView != null)
                return;
            if (Csrs.Common.AppContext.Current._lifeTimeWebFrameTableView == null)
                Csrs.Common.AppContext.Current._lifeTimeWebFrameTableView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeTimeWebFrameTableVM == null)
                Csrs.Common.AppContext.Current._lifeTimeWebFrameTableVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeCIView == null)
                Csrs.Common.AppContext.Current._lifeCIView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeCIVM == null)
                Csrs.Common.AppContext.Current._lifeCIVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeBHDIView == null)
                Csrs.Common.AppContext.Current._lifeBHDIView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeBHDIVM == null)
                Csrs.Common.AppContext.Current._lifeBHDIVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeGraphicsView == null)
                Csrs.Common.AppContext.Current._lifeGraphicsView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeGraphicsRegionView == null)
                Csrs.Common.AppContext.Current._lifeGraphicsRegionView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeGraphicsRegionVM == null)
                Csrs.Common.AppContext.Current._lifeGraphicsRegionVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeBHDFrameTableVM == null)
                Csrs.Common.AppContext.Current._lifeBHDFrameTableVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeBHDFrameTableView == null)
                Csrs.Common.AppContext.Current._lifeBHDFrameTableView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeFrameTableView == null)
                Csrs.Common.AppContext.Current._lifeFrameTableView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeFrameTableVM == null)
                Csrs.Common.AppContext.Current._lifeFrameTableVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifePrincipleParticularsView == null)
                Csrs.Common.AppContext.Current._lifePrincipleParticularsView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifePrincipleParticularsVM == null)
                Csrs.Common.AppContext.Current._lifePrincipleParticularsVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifePrincipleParticularsDHOTBHDView == null)
                Csrs.Common.AppContext.Current._lifePrincipleParticularsDHOTBHDView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifePrincipleParticularsDHOTBHDVM == null)
                Csrs.Common.AppContext.Current._lifePrincipleParticularsDHOTBHDVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeTimeBendingMomentView == null)
                Csrs.Common.AppContext.Current._lifeTimeBendingMomentView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeTimeBendingMomentVM == null)
                Csrs.Common.AppContext.Current._lifeTimeBendingMomentVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeTimeBendingMomentVM == null)
                Csrs.Common.AppContext.Current._lifeTimeBendingMomentVM = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeTimeShearForceView == null)
                Csrs.Common.AppContext.Current._lifeTimeShearForceView = new ContainerControlledLifetimeManager();

            if (Csrs.Common.AppContext.Current._lifeTimeShearForceVM == null)
                Csrs.Common.AppContext.Current._lifeTimeShearForceVM = new ContainerControlledLifetimeManager();

            // Views are registered as object and view models as IViewModel, each under a name.
            // OnNavigateToView and Navigate resolve them by those names, and the
            // container-controlled managers make each registration hand out one instance.
            Container.RegisterType<object, WebFrameTableView>("WebFrameTableView", Csrs.Common.AppContext.Current._lifeTimeWebFrameTableView);
            Container.RegisterType<IViewModel, WebFrameTableViewModel>("WebFrameTableViewModel", Csrs.Common.AppContext.Current._lifeTimeWebFrameTableVM);

            Container.RegisterType<object, CompartmentInformationView>("CompartmentInformationView", Csrs.Common.AppContext.Current._lifeCIView);
            Container.RegisterType<IViewModel, CompartmentInformationViewModel>("CompartmentInformationViewModel", Csrs.Common.AppContext.Current._lifeCIVM);

            Container.RegisterType<object, BulkheadInformation>("BulkheadInformation", Csrs.Common.AppContext.Current._lifeBHDIView);
            Container.RegisterType<IViewModel, BulkheadInformationViewModel>("BulkheadInformationViewModel", Csrs.Common.AppContext.Current._lifeBHDIVM);

            // Create and cache BulkHeadFrameTableView
            Container.RegisterType<object, BulkHeadFrameTableView>("BulkHeadFrameTableView", Csrs.Common.AppContext.Current._lifeBHDFrameTableView);
            Container.RegisterType<IViewModel, BulkHeadFrameTableViewModel>("BulkHeadFrameTableViewModel", Csrs.Common.AppContext.Current._lifeBHDFrameTableVM);

            // Create and cache FrameTableView
            Container.RegisterType<object, FrameTableView>("FrameTableView", Csrs.Common.AppContext.Current._lifeFrameTableView);
            Container.RegisterType<IViewModel, FrameTableViewModel>("FrameTableViewModel", Csrs.Common.AppContext.Current._lifeFrameTableVM);

            // Create and cache BasicDataGraphicsView
            Container.RegisterType<object, BasicDataGraphicsView>("BasicDataGraphicsView", Csrs.Common.AppContext.Current._lifeGraphicsView);

            // Create and cache GraphicsRegionView
            Container.RegisterType<object, GraphicsRegionView>("GraphicsRegionView", Csrs.Common.AppContext.Current._lifeGraphicsRegionView);
            Container.RegisterType<IViewModel, GraphicsRegionViewModel>("GraphicsRegionViewModel", Csrs.Common.AppContext.Current._lifeGraphicsRegionVM);

            // Create and cache principle parameter view
            Container.RegisterType<object, PrincipleParticularsView>("PrincipleParticularsView", Csrs.Common.AppContext.Current._lifePrincipleParticularsView);
            Container.RegisterType<IViewModel, PrincipleParticularsViewModel>("PrincipleParticularsViewModel", Csrs.Common.AppContext.Current._lifePrincipleParticularsVM);
            // Create and cache principle parameter view
            Container.RegisterType<object, PrincipleParticularsDHOTBHDView>("PrincipleParticularsDHOTBHDView", Csrs.Common.AppContext.Current._lifePrincipleParticularsDHOTBHDView);
            Container.RegisterType<IViewModel, PrincipleParticularsViewModel>("PrincipleParticularsViewModel", Csrs.Common.AppContext.Current._lifePrincipleParticularsDHOTBHDVM);
            // Create and cache BendingMoment view
            Container.RegisterType<object, BendingMomentView>("BendingMomentView", Csrs.Common.AppContext.Current._lifeTimeBendingMomentView);
            Container.RegisterType<IViewModel, BendingMomentViewModel>("BendingMomentViewModel", Csrs.Common.AppContext.Current._lifeTimeBendingMomentVM);

            // Create and cache ShearForce view
            Container.RegisterType<object, ShearForceView>("ShearForceView", Csrs.Common.AppContext.Current._lifeTimeShearForceView);
            Container.RegisterType<IViewModel, ShearForceViewModel>("ShearForceViewModel", Csrs.Common.AppContext.Current._lifeTimeShearForceVM);
        }

        /// <summary>
        /// Callback for CsrsManageDependency that forwards a view's dirty state to the matching
        /// flag.
        /// </summary>
        private void NotifyDependency(string viewName, bool isDirty)
        {
            SetDirty(isDirty, viewName);
        }
        private void SetDirty(bool isDirty, string viewName)
        {
            // Maps view names to flags. Both principal particulars views share IsPPDirty, and
            // unlisted names such as StiffenersView or CompartmentsView change nothing. Example:
            // ("BulkheadInformation", true) sets IsBHIDirty.
            switch (viewName)
            {
                case "ProjectView":
                    IsPMDirty = isDirty;
                    break;
                case "PrincipleParticularsView":
                case "PrincipleParticularsDHOTBHDView":
                    IsPPDirty = isDirty;
                    break;
                case "FrameTableView":
                    IsFTDirty = isDirty;
                    break;
                case "BulkHeadFrameTableView":
                    IsBHDFTDirty = isDirty;
                    break;
                case "WebFrameTableView":
                    IsWFTDirty = isDirty;
                    break;
                case "BulkheadInformation":
                    IsBHIDirty = isDirty;
                    break;
                case "CompartmentInformationView":
                    IsCIDirty = isDirty;
                    break;
                case "BendingMomentView":
                    IsBMDirty = isDirty;
                    break;
                case "ShearForceView":
                    IsSFDirty = isDirty;
                    break;
            }
        }
        #endregion "Public Methods"
        /// <summary>
        /// Sets the Print Ribbon Options Status
        /// </summary>
        /// <param name="taskName">TaskName</param>
        private void SetPrintOptionsStatus(string taskName)
        {
            // Print is enabled for every task except ProjectView, PrincipleParticularsView and
            // CompartmentInformationView. The DHOTBHD view is not in that list, so it enables
            // print.
            bool enablePrint = true;
            if (taskName == "ProjectView" || taskName == "PrincipleParticularsView" || taskName == "CompartmentInformationView")
                enablePrint = false;
            PrintOptionsEnableEvent printOptionsEvent = m_eventAggregator.GetEvent<PrintOptionsEnableEvent>();
            PrintEventArgs eventArgs = new PrintEventArgs();
            eventArgs.IsPrintVisible = enablePrint;
            // The event always marks the current tab.
            eventArgs.CurrentTab = true;
            printOptionsEvent.Publish(eventArgs);
        }
        /// <summary>
        /// Sets the Ribbon Menu Visibility
        /// </summary>
        /// <param name="canDispalyViewTab">CanDispalyViewTab</param>
        private void SetRibbonMenuVisibility(bool canDispalyViewTab)
        {
            RibbonMenuEvent raEvent = m_eventAggregator.GetEvent<RibbonMenuEvent>();
            RibbonMenuEventArgs args = new RibbonMenuEventArgs();
            args.IsViewTabVisible = canDispalyViewTab;
            // This event always clears the output selection flag.
            args.IsOutputSelected = false;
            raEvent.Publish(args);
        }
        /// <summary>
        /// Sets the Import Ribbon Options Visibility
        /// </summary>
        /// <param name="canDispaly">CanDispaly</param>
        private void SetImportVisibility(bool canDispaly)
        {
            // Published through the shared aggregator, so the import ribbon options follow the
            // selected task.
            ImportEnableEvent importEnable = m_eventAggregator.GetEvent<ImportEnableEvent>();
            ImportEventArgs eventArgs = new ImportEventArgs();
            eventArgs.IsImportVisible = canDispaly;
            importEnable.Publish(eventArgs);
        }
        /// <summary>
        /// Navigation Method
        /// </summary>
        /// <param name="gridViewName">GridViewName</param>
        private void Navigate(string gridViewName)
        {
            // Project and principal particulars views hide the graphics region and splitter, and
            // every other view shows them. Example: FrameTableView shows them and may refresh the
            // graphics.
            if (gridViewName == "ProjectView" || gridViewName == "PrincipleParticularsView" || gridViewName == "PrincipleParticularsDHOTBHDView")
            {
                SetBasicDataVisibility(false);
            }
            else
            {
                SetBasicDataVisibility(true);
            }
            // Every task view goes into BasicDataViewRegion, whatever RegionName its arguments
            // carry.
            RequestNavigate("BasicDataViewRegion", new Uri(gridViewName, UriKind.Relative));
            if (gridViewName != "ProjectView" && gridViewName != "PrincipleParticularsView" && gridViewName != "PrincipleParticularsDHOTBHDView")
            {
                // The graphics view is refreshed and its view model reinitialized only when the
                // view reports it needs it, and only for views that show the graphics.
                if (Container.Resolve<GraphicsRegionView>("GraphicsRegionView").IsRefreshRequired)
                {
                    Container.Resolve<GraphicsRegionView>("GraphicsRegionView").Refresh();
                    Container.Resolve<GraphicsRegionViewModel>("GraphicsRegionViewModel").Initialize();
                }
            }
        }
        /// <summary>
        /// Navigates to the view of a task's command arguments.
        /// </summary>
        private void Navigate(CommandArguments arg)
        {
            // Only the relative URI text is used; the region name and tag of the arguments play no
            // part here.
            Navigate(arg.ViewUri.OriginalString);
        }

        /// <summary>
        /// Sets the _view Visibility
        /// </summary>
        /// <param name="value">Value</param>
        private void SetBasicDataVisibility(bool value)
        {
            // Requires _view to implement IBasicDataView. Otherwise the as cast gives null and the
            // next call throws NullReferenceException.
            IBasicDataView basicDataView = _view as IBasicDataView;
            basicDataView.GraphicsRegionVisibility(value);
            basicDataView.SplitterVisibility(value);
        }
        /// <summary>
        /// Deactivate unused views
        /// </summary>
        private void DeactivateViews()
        {
            // Does nothing when the region is not registered. Otherwise every active view in it is
            // deactivated, and the foreach casts each one to BaseView.
            if (RegionManager.Regions.ContainsRegionWithName("BasicDataViewRegion"))
            {
                IViewsCollection views = RegionManager.Regions["BasicDataViewRegion"].ActiveViews;
                foreach (BaseView view in views)
                {
                    RegionManager.Regions["BasicDataViewRegion"].Deactivate(view);
                }
            }
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void NavigationCompleted(NavigationResult result)
        {
            base.NavigationCompleted(result);
        }
        #endregion "Methods"

        /// <summary>
        /// Tag BHFT selects the bulkhead frame table case, which also warns about pending model
        /// changes.
        /// </summary>
        public CommandArguments BulkHeadFrameTableCmdParam
        {
            get
            {
                Uri uri = new Uri("BulkHeadFrameTableView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "BHFT";
                return args;
            }
        }
        public CommandArguments FrameTableCmdParam
        {
            get
            {
                Uri uri = new Uri("FrameTableView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "FT";
                return args;
            }
        }
        public CommandArguments WebFrameTableCmdParam
        {
            get
            {
                Uri uri = new Uri("WebFrameTableView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "WFT";
                return args;
            }
        }
        public CommandArguments BulkheadInformationCmdParam
        {
            get
            {

                Uri uri = new Uri("BulkheadInformation", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "BHI";
                return args;
            }
        }
        /// <summary>
        /// Unlike the other task arguments, this one names BasicDataViewRegion, although Navigate
        /// ignores the region name.
        /// </summary>
        public CommandArguments CompartmentInformationCmdParam
        {
            get
            {

                Uri uri = new Uri("CompartmentsView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "BasicDataViewRegion";
                args.ViewUri = uri;
                args.Tag = "CI";
                return args;
            }
        }
        public CommandArguments BendingMomentCmdParam
        {
            get
            {
                Uri uri = new Uri("BendingMomentView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "BM";
                return args;
            }
        }
        public CommandArguments ShearForceCmdParam
        {
            get
            {
                Uri uri = new Uri("ShearForceView", UriKind.Relative);
                CommandArguments args = new CommandArguments();
                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "SF";
                return args;
            }
        }

        /// <summary>
        /// Tag ST selects the stiffeners case, which navigates with the import options shown.
        /// </summary>
        public CommandArguments StiffnersCmdParam
        {
            get
            {
                Uri uri = new Uri("StiffenersView", UriKind.Relative);
                CommandArguments args = new CommandArguments();

                args.RegionName = "MainContentRegion";
                args.ViewUri = uri;
                args.Tag = "ST";
                return args;
            }
        }
    }
}
