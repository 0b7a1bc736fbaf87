/*
 * Wires the boundary-conditions module into the shell and drives its navigation-pane entry.
 * Initialize puts the navigation view type into the OutlookBarTaskItems region. It also registers
 * the views and view models in the Unity container under names that match the [Dependency]
 * attributes on the views' ViewModel properties, so building a view also injects its view model.
 * When the pane item is selected, it resolves the task view as its content if it has none, makes
 * sure the navigation mediator has an active view, and publishes events that turn the import and
 * ribbon actions off. A HomeEvent empties the content, so the next selection builds it again.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.EnforceBoundaryConditions.Views;
using Csrs.EnforceBoundaryConditionsModule.ViewModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Stema.Controls;

namespace Csrs.EnforceBoundaryConditions
{
    /// <summary>
    /// Prism module for the boundary-conditions feature; all of its work is done in Initialize.
    /// </summary>
    public class EnforceBoundaryConditionsModule
       : BaseModule
    {
        #region Constructor
        public EnforceBoundaryConditionsModule()
        {
        }
        #endregion

        #region override methods
        public override void Initialize()
        {
            base.Initialize();
            // Only the type is registered here; Prism creates the instance when the region's
            // content is built.
            this.RegionManager.RegisterViewWithRegion("OutlookBarTaskItems",
                               typeof(EnforceBoundaryConditionsNavigationView));
            // ContainerControlledLifetimeManager keeps one instance per registration, so repeated
            // resolves by this name return the same navigation view.
            this.Container.RegisterType<object, EnforceBoundaryConditionsNavigationView>("EnforceBoundaryConditionsNavigationView", new ContainerControlledLifetimeManager());
            // This name matches the [Dependency] attribute on
            // EnforceBoundaryConditionsNavigationView.ViewModel, which is how the navigation view
            // gets this view model when the container builds it.
            this.Container.RegisterType<EnforceBoundaryConditionsNavigationViewModel>("EnforceBoundaryConditionsModuleModuleNavigation", new ContainerControlledLifetimeManager());
            this.Container.RegisterType<INavigation, EnforceBoundaryConditionsNavigationViewModel>("EnforceBoundaryConditionsModuleModuleNavigation");
            this.Container.RegisterType<IViewModel, EnforceBoundaryConditionsNavigationViewModel>("EnforceBoundaryConditionsModuleModuleNavigation");

            // The task view follows the same pattern:
            // EnforceBoundaryConditionsModuleTaskNavigation is the name
            // EnforceBoundaryConditionsTaskView.ViewModel asks for.
            this.Container.RegisterType<object, EnforceBoundaryConditionsTaskView>("EnforceBoundaryConditionsTaskView", new ContainerControlledLifetimeManager());
            this.Container.RegisterType<EnforceBoundaryConditionsTaskViewModel>("EnforceBoundaryConditionsModuleTaskNavigation", new ContainerControlledLifetimeManager());
            this.Container.RegisterType<IViewModel, EnforceBoundaryConditionsTaskViewModel>("EnforceBoundaryConditionsModuleTaskNavigation", new ContainerControlledLifetimeManager());
            this.Container.RegisterType<INavigation, EnforceBoundaryConditionsTaskViewModel>("EnforceBoundaryConditionsModuleTaskNavigation");

            // The main editing view and its view model get no lifetime manager, so Unity's default
            // applies and each resolve creates a new instance.
            this.Container.RegisterType<IViewModel, EnforceBoundaryConditionsViewModel>("EnforceBoundaryConditionsViewModel");
            this.Container.RegisterType<object, EnforceBoundaryConditionsView>("EnforceBoundaryConditionsView");
            this.Container.RegisterType<IViewModel, EnforceBoundaryConditionsViewModel>("EnforceBoundaryConditionsViewModel");
        }

        #endregion
    }

    /// <summary>
    /// Interaction logic for EnforceBoundaryConditionsNavigationView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public partial class EnforceBoundaryConditionsNavigationView
        : NavigationPaneItem
    {
        #region Members

        /// <summary>
        /// To hold the instance of the RegionManager.
        /// </summary>
        private IRegionManager m_regionManager;

        /// <summary>
        /// To hold the instance of the UnityContainer
        /// </summary>
        private IUnityContainer m_unityContainer;

        /// <summary>
        /// To hold the instance of the EventAggregator
        /// </summary>
        private IEventAggregator m_eventAggregator;

        /// <summary>
        /// To hold the NavigationMediator
        /// </summary>
        private INavigationMediator m_navMediator;

        #endregion

        #region Constructor

        /// <summary>
        /// The container supplies these dependencies when it builds the view, and the HomeEvent
        /// subscription is made here so it is in place from creation.
        /// </summary>
        public EnforceBoundaryConditionsNavigationView(IRegionManager regionManager,
            IUnityContainer unityContainer, INavigationMediator navigationMediator,
            IEventAggregator eventAggregator)
        {
            InitializeComponent();
            m_regionManager = regionManager;
            m_unityContainer = unityContainer;
            m_navMediator = navigationMediator;
            m_eventAggregator = eventAggregator;
            m_eventAggregator.GetEvent<HomeEvent>().Subscribe(HomeEvent);
        }

        /// <summary>
        /// Dropping the content makes the next OnSelected see null and resolve a fresh task view.
        /// </summary>
        void HomeEvent(object o)
        {
            this.Content = null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This is called when selection changed happens in the UltraNavigationBarControl
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            // This is true on the first selection and after a HomeEvent; otherwise the existing
            // task view is kept.
            if (this.Content == null)
            {
                //create the EnforceBoundaryConditionsTaskView instance
                EnforceBoundaryConditionsTaskView enforceBoundaryConditionsTaskView = m_unityContainer.Resolve<EnforceBoundaryConditionsTaskView>();
                // The concrete type is resolved with no name, so Unity builds a new instance and
                // fills its named ViewModel dependency rather than using the named object
                // registration from Initialize.
                this.Content = enforceBoundaryConditionsTaskView;
            }

            // A default is set only when there is no active view info or its Region is null or
            // empty; a value with any non-empty Region is left alone, so a view chosen earlier
            // survives reselection.
            if (null == m_navMediator.ActiveView_EventId ||
                (null != m_navMediator.ActiveView_EventId && string.IsNullOrEmpty(m_navMediator.ActiveView_EventId.Region)))
            {
                m_navMediator.ActiveView_EventId = new ViewRegionInfo("EnforceBoundaryConditionsModule", "FEMView");
            }

            
            // Disable import button
            ImportEnableEvent import = m_eventAggregator.GetEvent<ImportEnableEvent>();
            // These events are published on every selection, not only when the task view is first
            // created.
            ImportEventArgs args = new ImportEventArgs();
            args.IsImportEnable = false;
            import.Publish(args);

            // Disable save button
            RibbonMenuEvent ribbonMenu = m_eventAggregator.GetEvent<RibbonMenuEvent>();
            RibbonMenuEventArgs ribbonMenuArgs = new RibbonMenuEventArgs();
            ribbonMenuArgs.IsClickable = false;
            ribbonMenuArgs.IsPreVisible = false;
            ribbonMenu.Publish(ribbonMenuArgs);

        }

        #endregion

        #region Private methods
        
        /// <summary>
        /// Gets or sets the view model of the navigation item
        /// </summary>
        [Dependency("EnforceBoundaryConditionsModuleModuleNavigation")]
        public IViewModel ViewModel
        {
            get
            {
                // The getter casts DataContext, so it returns null when nothing is set and throws
                // InvalidCastException if DataContext holds something that is not an IViewModel.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Suppresses the context menu of the navigation item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavigationPaneItem_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            // Marking the event handled is what stops WPF from showing the menu.
            e.Handled = true;
        }

        #endregion

    }
}
