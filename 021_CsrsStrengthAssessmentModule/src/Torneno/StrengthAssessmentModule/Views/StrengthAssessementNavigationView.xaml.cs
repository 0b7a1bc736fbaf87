/*
 * A navigation-pane item that fills itself on selection with a task view resolved from the Unity
 * container, created once and reused until cleared. On each selection it navigates to a default
 * view unless the navigation query carries a menu binding key. It also publishes events that
 * disable menu import and data import. A home event clears the content, so the next selection
 * resolves a fresh task view.
 */
using Csrs.Common;
using Csrs.Common.Constants;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Stema.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.Views
{
    public partial class StrengthAssessmentNavigationView : NavigationPaneItem
    {
        private readonly IRegionManager m_regionManager;
        private readonly IUnityContainer m_unityContainer;
        private readonly IEventAggregator m_eventAggregator;
        private readonly INavigationMediator m_navMediator;
        /// <summary>
        /// Used alone, this leaves every service field null, so OnSelected depends on the injecting
        /// constructor having run.
        /// </summary>
        public StrengthAssessmentNavigationView()
        {
            InitializeComponent();
        }

        public StrengthAssessmentNavigationView(IRegionManager regionManager,
            IUnityContainer unityContainer, INavigationMediator navigationMediator, IEventAggregator eventAggregator) : this()
        {
            m_regionManager = regionManager;
            m_unityContainer = unityContainer;
            m_navMediator = navigationMediator;
            m_eventAggregator = eventAggregator;
            // This subscription is what lets the home event reset the content.
            m_eventAggregator.GetEvent<HomeEvent>().Subscribe(HomeEvent);
        }

        private void HomeEvent(object o)
        {
            // A null content makes the next OnSelected resolve a new task view instead of reusing
            // the old one.
            this.Content = null;
        }

        [Dependency("StrengthAssessmentModuleModuleNavigation")]
        public IViewModel ViewModel
        {
            // The view model lives in DataContext, so this cast fails if DataContext holds
            // something other than an IViewModel.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            if (this.Content == null)
            {
                this.Content = m_unityContainer.Resolve<StrengthAssessmentTaskView>();
            }
            // With no query parameters, or an empty menu binding key, the module falls back to the
            // default view. A non-empty key means no navigation is made here.
            if (m_navMediator.QueryParams == null ||
               (m_navMediator.QueryParams != null && string.IsNullOrEmpty(m_navMediator.QueryParams[QueryNames.MenuBindingKey])))
            {
                m_navMediator.Navigate("StrengthAssessmentModule",
                    "FEMView", null);
            }
            // Both events are published on every selection, whether or not the content was just
            // created.
            ImportEnableEvent importEnable = m_eventAggregator.GetEvent<ImportEnableEvent>();
            var importEventArgs = new ImportEventArgs();
            importEventArgs.IsMenuImportEnabled = false;
            importEnable.Publish(importEventArgs);
            RibbonMenuEvent ribbonMenu = m_eventAggregator.GetEvent<RibbonMenuEvent>();
            var ribbonMenuEventArgs = new RibbonMenuEventArgs();
            ribbonMenuEventArgs.RefreshRibbonBar = false;
            ribbonMenuEventArgs.IsDataImportAvailable = false;
            ribbonMenu.Publish(ribbonMenuEventArgs);
        }

        private void NavigationPaneItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled keeps the context menu from opening.
            e.Handled = true;
        }
    }
}
