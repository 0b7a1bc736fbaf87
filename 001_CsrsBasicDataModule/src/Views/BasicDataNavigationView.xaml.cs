/*
 * Navigation pane entry for the Basic Data task. On selection it shows the task panel, resets the
 * ribbon and turns shared toolbar options on through the event aggregator. The task view is
 * resolved lazily into Content and kept across selections until a HomeEvent clears it, so the next
 * selection resolves a new one. Selection also opens ProjectView when the application context has
 * no project name, and it logs how long the whole sequence took.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stema.Controls;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.Base;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities;
using Csrs.Common.EventAggregator;
using Csrs.BasicDataModule.ViewModels;
using System.Diagnostics;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Windows.Controls.Ribbon;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for BasicDataNavigationView.xaml
    /// </summary>
    public partial class BasicDataNavigationView : NavigationPaneItem
    {
        #region Fields
        private IUnityContainer m_container;
        private INavigationMediator m_navMediator;
        private IEventAggregator m_eventAggregator;
        #endregion

        public BasicDataNavigationView(IUnityContainer _container, INavigationMediator _navMediator,
                                                           IEventAggregator eventAggregator)
        {
            InitializeComponent();

            m_container = _container;

            m_navMediator = _navMediator;

            m_eventAggregator = eventAggregator;
            m_eventAggregator.GetEvent<HomeEvent>().Subscribe(HomeEvent);
        }
        #region Properties
        [Dependency("BasicDataModuleModuleNavigation")]
        public IViewModel ViewModel
        {
            get
            {
                return this.DataContext as IViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion
        #region Methods
        private void HomeEvent(object o)
        {
            this.Content = null;
        }
        /// <summary>
        /// When focus arrives from the pane splitter, the change is marked handled and the base
        /// handler is not called.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (e.OldFocus is NavigationPaneSplitter)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Tab is marked handled at the preview stage and the base handler is skipped, so the key
        /// does not go on to this item's children as an unhandled KeyDown.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }
        protected override void OnSelected(RoutedEventArgs e)
        {
            Stopwatch _sample = new Stopwatch();
            _sample.Start();

            // The task view is resolved only when Content is empty, that is, on the first
            // selection or after a HomeEvent.
            base.OnSelected(e);
            FrameworkElement _taskView = null;

            if (this.Content == null)
                this.Content = m_container.Resolve<BasicDataTaskView>();

            _taskView = this.Content as FrameworkElement;

            // DataContext must be a BaseViewModel. Every active view in the ribbon tab region must
            // be a RibbonTab, or the foreach cast throws. ToList copies the views first because
            // deactivating them changes ActiveViews during the loop.
            var _ribbonTabics = (this.DataContext as BaseViewModel).Regions[
                                                Csrs.Common.Constants.RegionName.RibbonTabRegion].ActiveViews;

            foreach (RibbonTab _view in _ribbonTabics.ToList())
            {
                (this.DataContext as BaseViewModel).Regions[Csrs.Common.Constants.RegionName.RibbonTabRegion].
                                                                    Deactivate(_view);
            }

            (_taskView.DataContext as BasicDataTaskViewModel).RibbonMenuTypeName = null;

            // This holds when there is no application context or its project name is null or
            // empty, and in that case the project view is opened.
            if (Csrs.Common.AppContext.Current == null ||
                (!(Csrs.Common.AppContext.Current == null) &&
                String.IsNullOrEmpty(Csrs.Common.AppContext.Current.ProjectName)))
            {
                m_navMediator.Navigate("BasicDataModule", "ProjectView", null);
            }

            // --publish ribbon menu
            var _ribbonMenuEvent = m_eventAggregator.GetEvent<RibbonMenuEvent>();
            // The ribbon menu event is published with neither tab nor menu removal requested.
            RibbonMenuEventArgs _output = new RibbonMenuEventArgs();
            _output.RemoveTab = false;
            _output.RemoveMenu = false;
            _ribbonMenuEvent.Publish(_output);

            // --enable print option
            var _printEvent = m_eventAggregator.GetEvent<PrintOptionsEnableEvent>();
            PrintEventArgs _eventarg = new PrintEventArgs();
            _eventarg.Enable = true;
            _printEvent.Publish(_eventarg);

            // --enable import option
            var _importEvent = m_eventAggregator.GetEvent<ImportEnableEvent>();
            ImportEventArgs _importeventarg = new ImportEventArgs();
            _importeventarg.Enable = true;
            _importEvent.Publish(_importeventarg);

            // --enable save option
            m_eventAggregator.GetEvent<SaveEnableEvent>().Publish(true);

            // The measured time covers view resolution, the ribbon reset, navigation and every
            // publish. It is logged at low priority in the performance category.
            _sample.Stop();
            CsrsFrameworkHelper.Log(string.Format("{0} Task Navigation time - {1}", "Basic Data", _sample.Elapsed),
                                    EnumCategory.Performance, EnumPriority.Low);
        }
        /// <summary>
        /// Marking the event handled stops a context menu from opening on this item.
        /// </summary>
        private void NavigationPaneItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            e.Handled = true;
        }

        #endregion




    }
}
