/*
 * Provides the module's entry in the navigation pane. Selecting it fills the pane with the task
 * view the first time, navigates to "FEMView" when the navigation mediator holds no reference
 * element, and publishes events that disable import and the ribbon menu. A HomeEvent clears the
 * content, so the next selection resolves the task view from the container again. The services
 * that OnSelected uses are captured once in the constructor.
 */
using Csrs.Common.Base;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.FatigueAssessmentModule.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Stema.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.FatigueAssessmentModule
{
    public partial class FatigueAssessmentNavigationView : NavigationPaneItem
    {
        IRegionManager m_regionManager;
        IUnityContainer m_unityContainer;
        IEventAggregator m_eventAggregator;
        INavigationMediator m_navMediator;

        public FatigueAssessmentNavigationView(IRegionManager regionManager,
                                               IUnityContainer unityContainer,
                                               INavigationMediator navigationMediator,
                                               IEventAggregator eventAggregator)
        {

            InitializeComponent();
            this.m_regionManager = regionManager;
            this.m_unityContainer = unityContainer;
            this.m_navMediator = navigationMediator;
            this.m_eventAggregator = eventAggregator;
            eventAggregator.GetEvent<HomeEvent>().Subscribe(HomeEvent);
        }

        /// <summary>
        /// Clearing the content is what makes OnSelected resolve and attach a task view again the
        /// next time this item is selected.
        /// </summary>
        private void HomeEvent(object o)
        {
            this.Content = null;
        }

        /// <summary>
        /// The container fills this property after construction with the view model registered
        /// under this name, and that view model becomes the DataContext for bindings.
        /// </summary>
        [Dependency("FatigueAssessmentModuleModuleNavigation")]
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            if (this.Content == null)
            {
                this.Content = m_unityContainer.Resolve<FatigueAssessmentTaskView>();
            }
            //Slct first item in list
            if (m_navMediator.ReferenceElementName == null ||
               (m_navMediator.ReferenceElementName != null && string.IsNullOrEmpty(m_navMediator.ReferenceElementName.ToString())))
            {
                // This runs only when ReferenceElementName is null or prints as an empty string,
                // so a reference element that is already set is not overridden here.
                m_navMediator.NavigateToView("FatigueAssessmentModule", "FEMView");
            }

            // Every selection publishes IsEnabled = false to ImportEnableEvent subscribers, and
            // then does the same for the ribbon menu with rebaseline hidden.
            ImportEnableEvent importEnableEvent = m_eventAggregator.GetEvent<ImportEnableEvent>();
            ImportEventArgs importEventArgs = new ImportEventArgs();
            importEventArgs.IsEnabled = false;
            importEnableEvent.Publish(importEventArgs);

            #region RibbonMenu
            RibbonMenuEvent ribbonMenuEvent = m_eventAggregator.GetEvent<RibbonMenuEvent>();
            RibbonMenuEventArgs ribbonMenuEventArgs = new RibbonMenuEventArgs();
            ribbonMenuEventArgs.IsEnabled = false;
            ribbonMenuEventArgs.ShowRebaseline = false;
            ribbonMenuEvent.Publish(ribbonMenuEventArgs);
            #endregion
        }

        private void NavigationPaneItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled stops the context menu from opening on this pane item.
            e.Handled = true;
        }
    }
}
