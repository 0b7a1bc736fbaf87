/*
 * A navigation pane entry for the loads module. The constructor stores the injected services and
 * subscribes to HomeEvent, which clears the pane's content. When the entry is selected, OnSelected
 * resolves LoadsTaskView if needed and deactivates every active ribbon tab. It navigates to
 * FEMView when there is no previous module, then publishes events that disable import, hide export
 * and the modeller, and enable print options. Finally it logs how long the selection took. Tab key
 * presses and the context menu are swallowed.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.LoadsModule.ViewModels;
using Microsoft.Practices.Unity;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Csrs.Common.Base;
using System.Windows.Input;
using Microsoft.Windows.Controls.Ribbon;
using Microsoft.Practices.Prism.Events;
using Stema.Controls;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for LoadsNavigationView.xaml
    /// </summary>
    public partial class LoadsNavigationView : NavigationPaneItem
    {
        private IUnityContainer m_container;
        private INavigationMediator m_navMediator;
        private IEventAggregator m_eventAggregator;
        private IDialogService m_dialogService;
        private ISocketServices m_SocketService;
        private String m_warning;

        #region Public
        public LoadsNavigationView(IUnityContainer _container, INavigationMediator _navMediator, IEventAggregator eventAggregator, IDialogService dialogService, ISocketServices socketServices)
        {
            InitializeComponent();
            m_dialogService = dialogService;
            m_container = _container;
            m_navMediator = _navMediator;
            m_eventAggregator = eventAggregator;
            m_SocketService = socketServices;
            // The subscription stays for the lifetime of the aggregator subscription, so each
            // HomeEvent clears this pane.
            m_eventAggregator.GetEvent<HomeEvent>().Subscribe(HomeEvent);
        }

        /// <summary>
        /// on home event set content of the navigation to null
        /// </summary>
        /// <param name="o"></param>
        private void HomeEvent(object o)
        {
            // A null Content makes the next OnSelected resolve a fresh LoadsTaskView.
            this.Content = null;
            return;
        }

        private bool DialogBox()
        {
            var dialogResult = m_dialogService.IsConfirmed(m_warning, "Do you want to save the changes to Load Case Module?", System.Windows.MessageBoxButton.YesNo);

            // Only an explicit true answer counts as confirmation; any other result returns false.
            if (dialogResult == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        #endregion

        #region Interface
        [Dependency("LoadsModuleModuleNavigation")]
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
        #endregion

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Tab is marked handled in the preview phase, so focus cannot move with Tab anywhere
            // inside this pane.
            if (e.Key == Key.Tab)
            {
                // prevents the focus from changing to next control
                e.Handled = true;
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            // Timing starts before any work, so the logged figure covers the whole selection
            // handling.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            base.OnSelected(e);
            if (this.Content == null)
            {
               this.Content =  m_container.Resolve<LoadsTaskView>();
            }
            // The loop below copies the active views with ToList before deactivating them, because
            // deactivation changes the collection being enumerated. It also requires the
            // DataContext to be a BaseViewModel.
            object content = this.Content;            

            // Remove all other tabs if they are active.
            foreach (RibbonTab item in (this.DataContext as BaseViewModel).RegionManager.Regions["RibbonTabRegion"].ActiveViews.ToList())
            {
                (this.DataContext as BaseViewModel).RegionManager.Regions["RibbonTabRegion"].Deactivate(item);
            }

            // The condition reduces to "previous module name is null or empty". In that case the
            // pane navigates to FEMView, which typically happens on the first entry.
            if (null == this.m_navMediator.PreviousModuleName ||
                (null != this.m_navMediator.PreviousModuleName &&
              string.IsNullOrEmpty(this.m_navMediator.PreviousModuleName)))
            {
                m_navMediator.Navigate("LoadsModule",
                        "FEMView"
                         , null);
            }


            // Import is disabled while the loads module is active.
            ImportEnableEvent importEvent = m_eventAggregator.GetEvent<ImportEnableEvent>();
            ImportEventArgs importEventArgs = new ImportEventArgs
            {
                IsEnabled = false
            };
            importEvent.Publish(importEventArgs);

            // The ribbon hides export and the modeller, while print options below are enabled with
            // their export entry visible.
            RibbonMenuEvent ribboneEvent = m_eventAggregator.GetEvent<RibbonMenuEvent>();
            RibbonMenuEventArgs ribboneArgs = new RibbonMenuEventArgs
            {
                Export = false,
                IsModellerVisible = false
            };
            ribboneEvent.Publish(ribboneArgs);

            PrintOptionsEnableEvent printEvent = m_eventAggregator.GetEvent<PrintOptionsEnableEvent>();
            printEvent.Publish(new
                 PrintEventArgs
            {
                Enable = true,
                IsExportVisible = true
            });
            
            stopWatch.Stop();
            // Logs text such as "Loads Task Navigation time - 00:00:01.2500000", with the elapsed
            // TimeSpan in its default format.
            CommonMethods.ActivityLog(string.Format("{0} Task Navigation time - {1}"
                            , "Loads", stopWatch.Elapsed), EnumCategory.Performance, EnumPriority.High);

        }

        private void NavigationPaneItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled stops any context menu from opening on this pane item.
            e.Handled = true;
        }
    }
}
