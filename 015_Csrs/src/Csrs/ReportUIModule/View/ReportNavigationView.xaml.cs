/*
 * Navigation pane entry for the report module. When it is selected, it creates its task view on
 * first use, clears the ribbon tab region, opens the basic data report task if no task is current,
 * and tells the rest of the application which commands apply. The constructor stores the
 * container, navigation mediator and event aggregator that OnSelected later relies on. Key and
 * focus overrides mark Tab presses and focus arriving from the pane splitter as handled, and
 * context menus are suppressed. The DataContext must be a BaseViewModel, because OnSelected casts
 * it to reach the region manager.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stema.Controls;
using Microsoft.Windows.Controls.Ribbon;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportNavigationView : NavigationPaneItem
    {
        #region Fields

        /// <summary>
        /// Used only to resolve the task view the first time the item is selected.
        /// </summary>
        private IUnityContainer m_container;
        private INavigationMediator m_navMediator;
        private IEventAggregator m_eventAggregator;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor with arguments
        /// </summary>
        /// <param name="_container"></param>
        /// <param name="_eventAggregator"></param>
        public ReportNavigationView(IUnityContainer _container, INavigationMediator _navMediator, IEventAggregator eventAggregator)
        {
            this.InitializeComponent();
            m_container = _container;
            m_navMediator = _navMediator;
            m_eventAggregator = eventAggregator;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportUIModuleModuleNavigation")]
        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion Properties

        #region protected Override

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Marking the event handled stops focus that comes from the splitter from bubbling
            // further up.
            if (e.OldFocus is NavigationPaneSplitter)
            {
                e.Handled = true;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Handling Tab in the preview phase stops the later KeyDown, so Tab does not move
            // focus away from this item.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        { 
            Stopwatch taskNavigationWatch = new Stopwatch();
            taskNavigationWatch.Start();
            
            base.OnSelected(e);

            // The task view is resolved once and then reused on later selections, because Content
            // stays set.
            if (this.Content == null)
            {
                this.Content = m_container.Resolve<ReportTaskView>();
            }

            // ToList copies the active views first, so deactivating them does not change the
            // collection being iterated.
            foreach (RibbonTab ribbonTab in (((BaseViewModel)DataContext)).RegionManager.Regions["RibbonTabRegion"].ActiveViews.ToList())
            {
                (((BaseViewModel)DataContext)).RegionManager.Regions["RibbonTabRegion"].Deactivate(ribbonTab);
            }
            //If task is just invoked 
            if (m_navMediator.CurrentTask == null || (m_navMediator.CurrentTask != null && string.IsNullOrEmpty(m_navMediator.CurrentTask.TaskName)))
            {

                // A null task and a task with an empty name both mean no task is open yet, so the
                // basic data report task is shown by default.
                m_navMediator.NavigateToTask(CsrsModule.ReportUIModule, CsrsTask.ReportBasicData, null);
            }

            // This turns off import, export and print, and turns on print options and save, while
            // this module is active.
            m_eventAggregator.GetEvent<ImportEnableEvent>().Publish(
            new Common.EventAggregator.ImportEventArgs() { EnableImport = false });
            m_eventAggregator.GetEvent<RibbonMenuEvent>().Publish(
                new Common.EventAggregator.RibbonMenuEventArgs() { Export = false, EnablePrint = false });
            m_eventAggregator.GetEvent<PrintOptionsEnableEvent>().Publish(
                new Common.EventAggregator.PrintEventArgs() { EnablePrintOptions = true });
            m_eventAggregator.GetEvent<SaveEnableEvent>().Publish(true);

            taskNavigationWatch.Stop();
            // The elapsed time covers base selection, view creation, ribbon clearing, navigation
            // and the event broadcasts.
            Logger.LogHandler(string.Format("{0} Task Navigation time - {1}", "Report Module", taskNavigationWatch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }

        #endregion protected Override

        #region Events

        private void NavigationPaneItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Handling the event stops any context menu from opening on this item.
            e.Handled = true;
        }
    }

    #endregion Events
}
