using System.Windows;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.FEModelModule.ViewModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Stema.Controls;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for FELocalModelNavigationView.xaml
    /// </summary>
    public partial class FELocalModelNavigationView : NavigationPaneItem
    {
        #region Attributes

        /// <summary>
        /// member variable of type IRegionManager
        /// </summary>
        private IRegionManager m_regionManager;

        /// <summary>
        /// member variable of type IUnityContainer
        /// </summary>
        private IUnityContainer m_unityContainer;

        /// <summary>
        /// member variable of type IEventAggregator
        /// </summary>
        private IEventAggregator m_eventAggregator;

        /// <summary>
        /// member variable of type INavigationMediator
        /// </summary>
        private INavigationMediator m_navMediator;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FELocalModelNavigationView"/> class
        /// </summary>
        /// <param name="regionManager">IRegionManager instance</param>
        /// <param name="unityContainer">IUnityContainer instance</param>
        /// <param name="navigationMediator">INavigationMediator instance</param>
        /// <param name="eventAggregator">IEventAggregator instance</param>
        public FELocalModelNavigationView(IRegionManager regionManager, IUnityContainer unityContainer, INavigationMediator navigationMediator, IEventAggregator eventAggregator)
        {
            InitializeComponent();
            this.m_regionManager = regionManager;
            this.m_unityContainer = unityContainer;
            this.m_navMediator = navigationMediator;
            this.m_eventAggregator = eventAggregator;
            // Home selection clears the content so the next selection resolves a fresh task view.
            this.m_eventAggregator.GetEvent<HomeEvent>().Subscribe(this.HomeEvent);
        }
        #endregion

        /// <summary>
        /// Set views on Home selection
        /// </summary>
        private void HomeEvent(object o)
        {
            this.Content = null;
        }

        /// <summary>
        /// Gets or sets ViewModel property
        /// </summary>
        [Dependency("FELocalModelModuleModuleNavigation")]
        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #region Event handlers

        /// <summary>
        /// Called when [selected] when this item was selected
        /// </summary>
        /// <param name="e">Routed event arguments</param>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            if (this.Content == null)
            {
                // The task view is resolved lazily on first selection and reused afterwards until
                // Home clears it.
                this.Content = this.m_unityContainer.Resolve<FELocalModelTaskView>();
            }

            // Navigation to the workspace happens only when no module was visited before; when
            // m_navMediator is null the call below throws, since the null check does not guard it.
            if (this.m_navMediator == null || (this.m_navMediator != null && string.IsNullOrEmpty(this.m_navMediator.PreviousModuleName)))
            {
                // IsTopLevelFE is set through a cast to FEModelNavigationViewModel, so a view
                // model of another type causes a null reference here.
                this.m_navMediator.NavigateTo("FELocalModelModule", "FEMView");
                (this.DataContext as FEModelNavigationViewModel).IsTopLevelFE = true;
            }

            // Selecting this module always disables import and both tank ribbon actions; other
            // modules must publish their own values to re-enable them.
            ImportEnableEvent importEvent = this.m_eventAggregator.GetEvent<ImportEnableEvent>();
            ImportEventArgs importEventArgs = new ImportEventArgs();
            importEventArgs.CanEnableImport = false;
            importEvent.Publish(importEventArgs);

            RibbonMenuEvent ribbonMenuEvent = this.m_eventAggregator.GetEvent<RibbonMenuEvent>();
            RibbonMenuEventArgs ribbonMenuEventArgs = new RibbonMenuEventArgs();
            ribbonMenuEventArgs.CanEnableTankDetection = false;
            ribbonMenuEventArgs.CanEnableTankVolume = false;
            ribbonMenuEvent.Publish(ribbonMenuEventArgs);
        }


        /// <summary>
        /// Handles the ContextMenuOpening event of the NavigationPaneItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ContextMenuEventArgs"/> instance containing the event data.</param>
        private void NavigationPaneItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Suppresses the context menu on this navigation item.
            e.Handled = true;
        }
        #endregion
    }
}
