/*
 * Code-behind for the module's navigation pane item. Selecting the item fills its content with the
 * task view, sets a default navigation selection, and publishes events that turn off import and
 * hide the ribbon menu. A HomeEvent clears the content, so the next selection builds the task view
 * again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Csrs.Common.EventAggregator;
using Microsoft.Practices.Prism.Events;

namespace Csrs.MiscellaneousModule.Views
{
    public partial class MiscellaneousNavigationView
    {
        private readonly IRegionManager m_regionManager;
        private readonly IUnityContainer m_unityContainer;
        private readonly IEventAggregator m_eventAggregator;
        private readonly INavigationMediator m_navMediator;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MiscellaneousNavigationView" /> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        /// <param name="unityContainer">The unity container.</param>
        /// <param name="navigationMediator">Navigation mediator class</param>
        /// <param name="eventAggregator">Event Aggregator</param>
        public MiscellaneousNavigationView(IRegionManager regionManager, IUnityContainer unityContainer, INavigationMediator navigationMediator, IEventAggregator eventAggregator)
        {
            InitializeComponent();
            m_regionManager = regionManager;
            m_unityContainer = unityContainer;
            m_navMediator = navigationMediator;
            m_eventAggregator = eventAggregator;

            m_eventAggregator.GetEvent<HomeEvent>().Subscribe(HomeEvent);
        }

        /// <summary>
        /// The event's payload is ignored, and clearing Content makes the next OnSelected resolve
        /// the task view again.
        /// </summary>
        private void HomeEvent(object obj)
        {
            Content = null;
        }

        /// <summary>
        ///     Gets or sets the view model.
        /// </summary>
        /// <value>
        ///     The view model.
        /// </value>
        [Dependency("MiscellaneousModuleModuleNavigation")]
        public IViewModel ViewModel
        {
            // Unity sets this after construction, using the name registered by
            // MiscellaneousModule, and storing it as DataContext makes it the source for the XAML
            // bindings.
            get => (IViewModel)DataContext;
            set => DataContext = value;
        }

        /// <summary>
        ///     Called when [selected].
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            // Content is null on the first selection and after each HomeEvent, and the task view
            // is then resolved by type with no registration name.
            if (Content == null)
            {
                Content = m_unityContainer.Resolve<MiscellaneousTaskView>();
            }

            // A default is set only when there is no selection or its ModuleName is empty, so a
            // selection whose ModuleName is "MiscellaneousModule" or any other module is kept.
            // Because && binds tighter than ||, the ModuleName is only read when Selection is not
            // null.
            if (m_navMediator.Selection == null || m_navMediator.Selection != null && string.IsNullOrEmpty(m_navMediator.Selection.ModuleName))
            {
                m_navMediator.Selection = new Selection
                {
                    ModuleName = "MiscellaneousModule",
                    ViewName = "FEMView",
                    EntityKey = null
                };
            }
            // Both events are published on every selection, including when the existing selection
            // was kept.
            var importEvent = m_eventAggregator.GetEvent<ImportEnableEvent>();
            var importEventArgs = new ImportEventArgs();
            importEventArgs.IsImport = false;
            importEvent.Publish(importEventArgs);

            var ribbonMenuEvent = m_eventAggregator.GetEvent<RibbonMenuEvent>();
            var eventArgument = new RibbonMenuEventArgs();
            eventArgument.ShowRibbonMenu = false;
            eventArgument.IsSaveButtonEnable = false;
            ribbonMenuEvent.Publish(eventArgument);
        }

        private void NavigationPaneItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled stops the context menu from opening on this item.
            e.Handled = true;
        }
    }
}
