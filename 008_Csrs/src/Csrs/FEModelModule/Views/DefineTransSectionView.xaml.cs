/*
 * Code-behind for a dialog that holds a shape-point grid and connects to a socket service and a
 * Prism event aggregator. When a ShapePointAddedEvent is published, it scrolls the grid to the
 * matching record. Text changes in the numeric editors make the view model re-check whether Save
 * can run. The socket message handler is attached on Loaded and detached on Closed. Each message
 * is passed to the application dispatcher before it is handled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.FEModelModule.Events;
using Csrs.FEModelModule.ViewModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for DefineTransSectionDialog.xaml
    /// </summary>
    public partial class DefineTransSectionView : Window
    {
        #region Protected Members

        private ISocketServices m_Socket;
        private IEventAggregator m_eventAggregator;

        #endregion //Protected Members

        #region Public Properties

        /// <summary>
        /// Unity injects the named view model through this setter, and storing it as DataContext
        /// lets the XAML bindings resolve against it.
        /// </summary>
        [Dependency("DefineTransSectionViewModel")]
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        #endregion //Public Properties

        #region Public Methods

        public DefineTransSectionView(ISocketServices socketServices, IEventAggregator eventAggregator)
        {
            InitializeComponent();

            m_Socket = socketServices;
            m_eventAggregator = eventAggregator;

            // The published index is one more than the grid record's Index, so index 3 brings
            // record 2 into view; any exception thrown while looking up or scrolling is caught and
            // discarded.
            m_eventAggregator.GetEvent<ShapePointAddedEvent>().Subscribe((int index) =>
            {
                try
                {
                    DataRecord record =
                        (DataRecord)(ShapePointGrid.Records.Where(r => r.Index == index - 1).FirstOrDefault());
                    if (record != null)
                    {
                        ShapePointGrid.BringRecordIntoView(record);
                    }
                }
                catch (Exception) { }

            });
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ShapePointGrid_SelectedItemsChanged(object sender, Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
        {
        }

        /// <summary>
        /// Expects the injected view model to be a DefineTransSectionViewModel; raising
        /// CanExecuteChanged makes WPF query the Save command again after each edit.
        /// </summary>
        private void NumEditorTextChangedHandler(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            ((DefineTransSectionViewModel)DataContext).SaveCommand.RaiseCanExecuteChanged();
        }

        #endregion //Public Methods

        #region Window events
        private void Window_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shows the window if it is hidden and restores it if minimized, then activates it;
        /// setting Topmost on and straight off raises it above other windows without keeping it
        /// pinned there.
        /// </summary>
        private void GiveFocusToWindow()
        {
            if (!IsVisible)
            {
                Show();
            }
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            Activate();
            Topmost = true;
            Topmost = false;
            Focus();
        }

        #endregion //Window events

        #region Socket Events & methods

        /// <summary>
        /// Pairs with Window_Closed so the socket service drops its reference to this window once
        /// it closes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //subscribe to the events from Socket
            m_Socket.MessageReceived += new EventHandler<MessageEventArgs>(m_Socket_MessageReceived);
        }

        /// <summary>
        /// A new delegate removes the earlier one because delegate equality compares the target and
        /// the method.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            //unsubscribe to the events from Socket
            m_Socket.MessageReceived -= new EventHandler<MessageEventArgs>(m_Socket_MessageReceived);
        }

        void m_Socket_MessageReceived(object sender, MessageEventArgs e)
        {
            //need to check it's not null in case window has closed
            if (Application.Current != null)
            {
                // Invoke runs HandleMessageFromPatron on the application's dispatcher thread and
                // blocks the socket's calling thread until it returns.
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleMessageFromPatron), e);
            }
        }

        private void HandleMessageFromPatron(MessageEventArgs args)
        {
            string sMessage = args.MessageText;
            sMessage.StartsWith("2DShape|Constructed");
        }

        #endregion Socket Events & methods
    }
}
