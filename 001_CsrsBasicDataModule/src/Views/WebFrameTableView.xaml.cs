/*
 * Code-behind for a tabbed editor of web frame spacing rows, one grid per hull region, kept in
 * step with a frame sketch. Setting the injected view model binds the DataContext, publishes it as
 * an application resource and draws the ship outline. Initialize then builds the map from tab
 * header to FrameType, and Load (also reached through Refresh) selects the first tab, recomputes
 * and draws the Floor rows, validates every tab's rows and subscribes to the graphics-cleared
 * event. Each tab change validates the new tab and flags, then prunes, half-filled rows of the tab
 * being left before redrawing. Tabs holding two grids keep a selection in only one of them at a
 * time.
 */
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.Modeler;
using Csrs.DataModel.Entities;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for WebFrameTableView.xaml
    /// </summary>
    public partial class WebFrameTableView : BaseView
    {
        #region Private Members

        /// <summary>
        /// Set by Records_CollectionChanged whenever any grid's record collection changes, and
        /// reset by the RecordsInViewChanged handler once the sending grid shows at least one
        /// record.
        /// </summary>
        private bool m_IsAdded = false;
        /// <summary>
        /// Static, so the value is shared by every instance of this view: false until the first
        /// Load finishes, which also makes IsRefreshRequired report true until then.
        /// </summary>
        private static bool m_pageLoadFlag = false;
        /// <summary>
        /// Static like m_pageLoadFlag; set to true when a tab change arrives before the first Load
        /// has finished.
        /// </summary>
        private static bool m_isInitGraphics = false;
        /// <summary>
        /// True while a Ctrl key is held down over a grid, maintained by the key down and key up
        /// handlers.
        /// </summary>
        private bool m_IsControlPressed = false;
        /// <summary>
        /// Header of the tab most recently selected. Initialize starts it at Floor, and the tab
        /// change handler overwrites it with the new header once the old tab's rows are handled, so
        /// outside that handler it names the current tab.
        /// </summary>
        private string m_PrevousSelTab;
        /// <summary>
        /// Maps tab headers and sub-grid keys to the FrameType whose row collection they edit. The
        /// two-grid tabs have no entry of their own; they use the keys Upper, Lower, AftDeck and
        /// AftSide.
        /// </summary>
        private Dictionary<string, FrameType> m_DicFrames;
        private WebFrameTableViewModel _ViewModel = null;
        private BasicDataWebFrameTableGUIEvents m_isGraphicsCleared;
        private Microsoft.Practices.Prism.Events.IEventAggregator m_eventAggregator;
        private const string m_strFloor = "Floor";
        private const string m_strHopper = "Hopper";
        /// <summary>
        /// The trailing space is part of the value; it must match the tab header text and the "Side
        /// " switch cases exactly, or the lookups miss.
        /// </summary>
        private const string m_strSide = "Side ";
        private const string m_strDuctKeel = "Duct Keel";
        /// <summary>
        /// Deck and Deck/Topside are two headers for one row collection: both map to
        /// FrameType.TopSide.
        /// </summary>
        private const string m_strDeck = "Deck";
        private const string m_strDeckTopSide = "Deck/Topside";
        /// <summary>
        /// Header of a tab holding two grids. It is not a dictionary key, so each method that gets
        /// it splits it into Upper and Lower itself.
        /// </summary>
        private const string m_strUpperLower = "Upper/Lower Stool";
        private const string m_strAftFore = "Aft/Fore Part";

        #endregion Private Members

        #region Constructor

        public WebFrameTableView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Must run before Load or any tab change, because both read m_DicFrames and Load uses
        /// m_eventAggregator to subscribe.
        /// </summary>
        public void Initialize()
        {
            m_eventAggregator = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Microsoft.Practices.Prism.Events.IEventAggregator>();
            m_PrevousSelTab = m_strFloor;
            m_DicFrames = new Dictionary<string, FrameType>();
            m_DicFrames.Add(m_strFloor, FrameType.Floor);
            // Dictionary.Add throws on a duplicate key, so the rest of the map is added only when
            // Hopper is absent. Load and the tab change handler repeat this check, so the map is
            // built once whichever of them runs first.
            if (!m_DicFrames.ContainsKey(m_strHopper))
            {
                InitializeDictionary();
            }
        }

        #endregion Public Members

        #region Properties

        /// <summary>
        /// Row collections read by PopulateWebFrameGraphics and PopulateWebFramelocation; it must
        /// be assigned before either runs, since both index WebFSCollection without a null check on
        /// the model itself.
        /// </summary>
        public WebFrameTableModel m_WebFrameTablemodel
        {
            get;
            set;
        }

        #region Overrides

        /// <summary>
        /// Unity property injection with the named registration WebFrameTableViewModel; the setter
        /// runs when the container builds up this view.
        /// </summary>
        [Dependency("WebFrameTableViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return DataContext as IViewModel;
            }

            set
            {
                DataContext = value;
                // Typed copy used by the validation and location methods. It is null when the
                // injected object is not a WebFrameTableViewModel, and those methods would then
                // fail.
                _ViewModel = DataContext as WebFrameTableViewModel;

                // Adds the view model to application resources under a fixed key only if the key
                // is not there yet. BaseView_Unloaded removes that key, so a later set adds it
                // again.
                if (!Application.Current.Resources.Contains("WebFrameTableViewModel"))
                {
                    Application.Current.Resources.Add("WebFrameTableViewModel", DataContext);
                }

                // Each assignment of the view model redraws the ship outline.
                InitializeGraphics();
            }
        }

        #endregion Overrides

        #endregion Properties

        #region Private Methods

        private void _DGFrameSpacing_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to the row presenter holding it and makes that row
            // the active record, so a right click activates the row under the pointer. A click
            // outside any row finds nothing and changes nothing.
            DataRecordPresenter _drp = Infragistics.Windows.Utilities.GetAncestorFromType((e.OriginalSource as DependencyObject), typeof(DataRecordPresenter), false) as DataRecordPresenter;
            XamDataGrid _xdg = sender as XamDataGrid;

            if (_drp != null)
            {
                _drp.IsActive = true;
            }
        }

        private void InitializeGraphics()
        {
            // The ship outline with its frames and bulkheads is drawn first; the web frames of the
            // tabs go on it.
            var _GraphicsRegionViewModel = BasicdataConstants.GetGraphicsRegionViewModel();
            _GraphicsRegionViewModel.ScreenSelected = "WebFrameTableView";
            _GraphicsRegionViewModel.DrawShip();
        }

        /// <summary>
        /// Adds the keys other than Floor. It is called only after the Hopper check, because a
        /// second call would throw on the first duplicate key.
        /// </summary>
        private void InitializeDictionary()
        {
            m_DicFrames.Add(m_strHopper, FrameType.Hopper);
            m_DicFrames.Add(m_strSide, FrameType.SideShell);
            m_DicFrames.Add(m_strDeckTopSide, FrameType.TopSide);
            // Both deck headers resolve to the same TopSide collection, so validation and pruning
            // treat them as one table.
            m_DicFrames.Add(m_strDeck, FrameType.TopSide);
            // Keys used for the single grids inside the two-grid tabs: Upper and Lower for the
            // stool tab, AftDeck and AftSide for the aft/fore tab.
            m_DicFrames.Add("Upper", FrameType.UpperStool);
            m_DicFrames.Add("Lower", FrameType.LowerStool);
            m_DicFrames.Add(m_strDuctKeel, FrameType.DuctKeel);
            m_DicFrames.Add("AftDeck", FrameType.AftForeDeck);
            m_DicFrames.Add("AftSide", FrameType.AftForeSide);
        }

        /// <summary>
        /// Handles the Loaded event of the BaseView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            _floorTabItem.Focus();
            // A static flag on the view model class, cleared once the view has loaded and the
            // Floor tab has focus.
            WebFrameTableViewModel.isLoading = false;
        }

        /// <summary>
        /// True until the view's first full load, which Refresh runs.
        /// </summary>
        public bool IsRefreshRequired
        {
            // Reads the static load flag, so once any instance has run Load this returns false for
            // all instances.
            get { return !m_pageLoadFlag; }
        }

        /// <summary>
        /// Runs the full Load; there is no lighter refresh path.
        /// </summary>
        public void Refresh()
        {
            Load();
        }

        /// <summary>
        /// Full load: recompute and draw the Floor rows, validate all seven tabs, refresh the
        /// sketch, mark the view as loaded, then subscribe to the graphics-cleared event. The
        /// elapsed time is logged at the end.
        /// </summary>
        public void Load()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Selecting index 0 makes Floor the visible tab. If another tab was selected, the
            // change raises the tab change handler before the Floor work below.
            gridPartTab.SelectedIndex = 0;

            // Location recompute uses only m_WebFrameTablemodel, not the dictionary, so it can run
            // before the dictionary check that follows.
            PopulateWebFramelocation(m_strFloor);

            if (!m_DicFrames.ContainsKey(m_strHopper))
            {
                InitializeDictionary();
            }

            PopulateWebFrameGraphics(m_strFloor);
            // Each tab header is passed once. The two two-grid headers each validate both of their
            // collections, so all nine row collections are checked.
            ValidateAllWebFT(m_strFloor);
            ValidateAllWebFT(m_strHopper);
            ValidateAllWebFT(m_strSide);
            ValidateAllWebFT(m_strDeckTopSide);
            ValidateAllWebFT(m_strUpperLower);
            ValidateAllWebFT(m_strDuctKeel);
            ValidateAllWebFT(m_strAftFore);

            GraphicsRegionViewModel.FrameSketcher?.ReFresh();

            // Set only after validation and drawing, so IsRefreshRequired stays true if anything
            // above throws.
            m_pageLoadFlag = true;

            //Clear Graphics event
            m_isGraphicsCleared = m_eventAggregator.GetEvent<BasicDataWebFrameTableGUIEvents>();
            // Unsubscribing first keeps one subscription when Load runs again through Refresh;
            // without it each reload would add another handler and the selection clear would run
            // repeatedly.
            m_isGraphicsCleared.Unsubscribe(BasicDataWebFrameTableGUIEventHanlder);
            m_isGraphicsCleared.Subscribe(BasicDataWebFrameTableGUIEventHanlder);

            stopwatch.Stop();
            // Logs the stopwatch time as a low-priority performance entry.
            Csrs.Common.CsrsFrameworkHelper.Log(String.Format("{0} time - {1}", "Web Frame Table Graphics Loading", stopwatch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }

        /// <summary>
        /// Detaches the Loaded handler from each of the eleven grids; it undoes LoadWFT one grid
        /// for one grid.
        /// </summary>
        private void UnloadWFT()
        {
            _dgFloor.Loaded -= _dgFloor_Loaded;
            _dgHopper.Loaded -= _dgHopper_Loaded;
            _dgDuctKeel.Loaded -= _dgDuctKeel_Loaded;
            _dgTopSide.Loaded -= _dgTopSide_Loaded;
            _dgLower.Loaded -= _dgLower_Loaded;
            _dgDeck.Loaded -= _dgDeck_Loaded;
            _dgUpper.Loaded -= _dgUpper_Loaded;
            _dgAFDeck.Loaded -= _dgAFDeck_Loaded;
            _dgAFSide.Loaded -= _dgAFSide_Loaded;
            _dgSideShell.Loaded -= _dgSideShell_Loaded;
            _dgSideTrans.Loaded -= _dgSideTrans_Loaded;
        }

        /// <summary>
        /// Attaches each grid's Loaded handler; those handlers in turn hook the record collection
        /// and records-in-view events.
        /// </summary>
        private void LoadWFT()
        {
            _dgFloor.Loaded += _dgFloor_Loaded;
            _dgHopper.Loaded += _dgHopper_Loaded;
            _dgDuctKeel.Loaded += _dgDuctKeel_Loaded;
            _dgTopSide.Loaded += _dgTopSide_Loaded;
            _dgLower.Loaded += _dgLower_Loaded;
            _dgDeck.Loaded += _dgDeck_Loaded;
            _dgUpper.Loaded += _dgUpper_Loaded;
            _dgAFDeck.Loaded += _dgAFDeck_Loaded;
            _dgAFSide.Loaded += _dgAFSide_Loaded;
            _dgSideShell.Loaded += _dgSideShell_Loaded;
            _dgSideTrans.Loaded += _dgSideTrans_Loaded;
        }

        /// <summary>
        /// Receives the graphics-cleared event. When the flag is true it clears the selection in
        /// the grid or grids of the tab named by m_PrevousSelTab, which by then holds the current
        /// tab.
        /// </summary>
        private void BasicDataWebFrameTableGUIEventHanlder(bool isGraphicsCleared)
        {
            if (isGraphicsCleared)
            {
                CsrsXamDataGrid dataggrid = null;
                // Matches the header against the tab constants in order. Floor, for example,
                // selects _dgFloor, and the final step clears its selection and active record.
                if (m_PrevousSelTab == m_strFloor)
                {
                    dataggrid = _dgFloor;
                }
                else if (m_PrevousSelTab == m_strHopper)
                {
                    dataggrid = _dgHopper;
                }
                else if (m_PrevousSelTab == m_strSide)
                {
                    dataggrid = _dgSideShell;
                }
                else if (m_PrevousSelTab == m_strDeckTopSide)
                {
                    dataggrid = _dgTopSide;
                }
                else if (m_PrevousSelTab == m_strUpperLower)
                {
                    // Two-grid tabs clear both grids: the partner grid here, and the assigned grid
                    // in the common step below.
                    dataggrid = _dgUpper;
                    XamDataGridClearSelection(_dgLower);
                }
                else if (m_PrevousSelTab == m_strDuctKeel)
                {
                    dataggrid = _dgDuctKeel;
                }
                else if (m_PrevousSelTab == m_strAftFore)
                {
                    dataggrid = _dgAFDeck;
                    XamDataGridClearSelection(_dgAFSide);
                }

                // A header that matches none of the branches, such as Deck, leaves the grid null
                // and clears nothing.
                if (dataggrid != null)
                {
                    XamDataGridClearSelection(dataggrid);
                }
            }
        }

        private void _viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Preview events run before the grid handles the press, so pressing in the Lower grid
        /// clears Upper first. The same holds for the three handlers that follow, keeping one
        /// selected grid per two-grid tab.
        /// </summary>
        private void _dgLower_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(_dgUpper);
        }

        private void _dgUpper_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(_dgLower);
        }

        private void _dgAFDeck_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(_dgAFSide);
        }

        private void _dgAFSide_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(_dgAFDeck);
        }

        /// <summary>
        /// Clears every selected item through the grid command and drops the active record, so no
        /// row stays highlighted or active.
        /// </summary>
        private void XamDataGridClearSelection(CsrsXamDataGrid datagrid)
        {
            datagrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            datagrid.ActiveRecord = null;
        }

        /// <summary>
        /// Same row activation as the handler above: the row under the right click becomes active;
        /// clicks outside a row are ignored.
        /// </summary>
        private void DGFrameSpacing_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DataRecordPresenter _drp = Infragistics.Windows.Utilities.GetAncestorFromType((e.OriginalSource as DependencyObject), typeof(DataRecordPresenter), false) as DataRecordPresenter;
            XamDataGrid _xdg = sender as XamDataGrid;

            if (_drp != null)
            {
                _drp.IsActive = true;
            }
        }

        /// <summary>
        /// Removes the application resource key added by the ViewModel setter; the null checks
        /// cover the case where no application object or resource dictionary exists.
        /// </summary>
        private void BaseView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current != null && Application.Current.Resources != null)
            {
                Application.Current.Resources.Remove("WebFrameTableViewModel");
            }
        }

        /// <summary>
        /// WPF can raise Loaded more than once for the same grid, for example when it re-enters the
        /// visual tree. Removing the handlers before adding them keeps one subscription each. This
        /// works for the new delegate because delegates compare equal by target and method.
        /// </summary>
        private void _dgFloor_Loaded(object sender, RoutedEventArgs e)
        {
            _dgFloor.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgFloor.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;


            _dgFloor.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgFloor.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgHopper_Loaded(object sender, RoutedEventArgs e)
        {
            _dgHopper.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            // Every grid shares the Floor grid's records-in-view handler and the common
            // collection-changed handler; the sender tells them apart.
            _dgHopper.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgHopper.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgHopper.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgDuctKeel_Loaded(object sender, RoutedEventArgs e)
        {
            _dgDuctKeel.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgDuctKeel.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgDuctKeel.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgDuctKeel.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgTopSide_Loaded(object sender, RoutedEventArgs e)
        {
            _dgTopSide.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgTopSide.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgTopSide.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgTopSide.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgLower_Loaded(object sender, RoutedEventArgs e)
        {
            _dgLower.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgLower.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgLower.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgLower.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgDeck_Loaded(object sender, RoutedEventArgs e)
        {
            _dgDeck.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgDeck.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgDeck.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgDeck.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgUpper_Loaded(object sender, RoutedEventArgs e)
        {
            _dgUpper.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgUpper.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgUpper.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgUpper.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgAFDeck_Loaded(object sender, RoutedEventArgs e)
        {
            _dgAFDeck.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgAFDeck.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgAFDeck.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgAFDeck.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgAFSide_Loaded(object sender, RoutedEventArgs e)
        {
            _dgAFSide.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgAFSide.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgAFSide.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgAFSide.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgSideTrans_Loaded(object sender, RoutedEventArgs e)
        {
            _dgSideTrans.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgSideTrans.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgSideTrans.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgSideTrans.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        private void _dgSideShell_Loaded(object sender, RoutedEventArgs e)
        {
            _dgSideShell.Records.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgSideShell.RecordsInViewChanged -= _dgFloor_RecordsInViewChanged;

            _dgSideShell.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            _dgSideShell.RecordsInViewChanged += _dgFloor_RecordsInViewChanged;
        }

        /// <summary>
        /// Shared by all grids. It resets m_IsAdded only when a change was pending and the sending
        /// grid now holds at least one record. The cast assumes the sender is a XamDataGrid, which
        /// holds for every grid subscribed in this class.
        /// </summary>
        private void _dgFloor_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
            if (m_IsAdded && (sender as XamDataGrid).Records.Count > 0)
            {
                m_IsAdded = false;
            }
        }

        /// <summary>
        /// Any change to any subscribed grid's records (add, remove, reset) marks a pending change.
        /// </summary>
        private void Records_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            m_IsAdded = true;
        }

        /// <summary>
        /// Left-click counterpart of the right-button handlers: activates the row under the
        /// pointer, if there is one.
        /// </summary>
        private void _dGFrameSpacing_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DataRecordPresenter _drp = Infragistics.Windows.Utilities.GetAncestorFromType((e.OriginalSource as DependencyObject), typeof(DataRecordPresenter), false) as DataRecordPresenter;
            XamDataGrid _xdg = sender as XamDataGrid;

            if (_drp != null)
            {
                _drp.IsActive = true;
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonUp event of the TabItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// To validate and remove rows of the previous tab and populate the selected tab.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void _gridPartTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // To Initialize Graphics for webframetable.
            if (!m_pageLoadFlag)
            {
                // A tab change before the first Load makes sure the dictionary is complete,
                // because the validation below indexes it by header.
                if (!m_DicFrames.ContainsKey(m_strHopper))
                {
                    InitializeDictionary();
                }
                // Records that a tab change arrived before the first load.
                m_isInitGraphics = true;
            }

            // The handler is attached to the tab control, so the sender is that control and its
            // selected item is a TabItem whose header text is the tab key.
            TabControl _tabControl = (sender as TabControl);
            var _tabItem = (_tabControl.SelectedItem as TabItem);
            var _strItemHeader = _tabItem.Header.ToString();

            // First the new tab: its rows run their own ValidateData and their locations are
            // recomputed. Then the tab being left is checked and pruned.
            ValidateAllWebFT(_tabItem.Header.ToString());
            PopulateWebFramelocation(_tabItem.Header.ToString());
            // Single-grid headers, including Deck, are dictionary keys and are handled directly.
            // The two-grid headers are not keys and fall to the next branch. Example: leaving
            // Upper/Lower Stool for Floor validates Floor, then validates and prunes Upper, then
            // Lower.
            if (m_DicFrames.ContainsKey(m_PrevousSelTab))
            {
                ValidateRows(m_PrevousSelTab);
                DeleteRows(m_PrevousSelTab);
            }
            else if (m_PrevousSelTab == m_strAftFore || m_PrevousSelTab == m_strUpperLower)
            {
                // Each two-grid tab becomes its two dictionary keys so the validation and pruning
                // can index a real collection.
                String strfirstframe;
                String strsecondframe;
                if (m_PrevousSelTab == m_strAftFore)
                {
                    strfirstframe = "AftDeck";
                    strsecondframe = "AftSide";
                }
                else
                {
                    strfirstframe = "Upper";
                    strsecondframe = "Lower";
                }
                // Each key is validated before it is pruned, so partly filled rows get their
                // errors before rows lacking End and count are removed.
                ValidateRows(strfirstframe);
                DeleteRows(strfirstframe);
                ValidateRows(strsecondframe);
                DeleteRows(strsecondframe);
            }

            // Stored only after the old tab is handled, because the steps above read the old
            // value.
            m_PrevousSelTab = _tabItem.Header.ToString();
            WebFrameTableViewModel viem = DataContext as WebFrameTableViewModel;
            // The view model also keeps the header of the current tab.
            viem.m_strCurrntTab = _tabItem.Header.ToString();

            // Drawing is skipped while the undo manager reports loading. The selected-tab update
            // below still runs.
            if (!Csrs.Common.Undo.UndoManager.isLoading())
            {
                PopulateWebFrameGraphics(_tabItem.Header.ToString());
                GraphicsRegionViewModel.FrameSketcher?.ReFresh();
            }

            // The sketcher has no entry for the Deck header; Deck is passed on as Deck/Topside
            // because both edit the TopSide collection.
            if (GraphicsRegionViewModel.FrameSketcher != null)
            {
                if (_tabItem.Header.ToString() == m_strDeck)
                {
                    GraphicsRegionViewModel.FrameSketcher.UpdateWebFrametabSelected(m_strDeckTopSide);
                }
                else
                {
                    GraphicsRegionViewModel.FrameSketcher.UpdateWebFrametabSelected(_tabItem.Header.ToString());
                }
            }
        }

        /// <summary>
        /// Runs ValidateData on every row of the tab's collection or collections. The two-grid
        /// headers expand to their two keys. Any other header must be a dictionary key, or the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private void ValidateAllWebFT(string _currentTab)
        {
            if (_currentTab == m_strAftFore)
            {
                var strType = "AftDeck";
                // ToList iterates over a copy, so a row's validation cannot disturb the
                // enumeration of the collection itself.
                _ViewModel.m_webFrameTableModel.WebFSCollection[m_DicFrames[strType]].ToList().ForEach(p => { p.ValidateData(); });

                var strType2 = "AftSide";
                _ViewModel.m_webFrameTableModel.WebFSCollection[m_DicFrames[strType2]].ToList().ForEach(p => { p.ValidateData(); });
            }
            else
            if (_currentTab == m_strUpperLower)
            {
                var strType = "Upper";
                _ViewModel.m_webFrameTableModel.WebFSCollection[m_DicFrames[strType]].ToList().ForEach(p => { p.ValidateData(); });

                var strType2 = "Lower";
                _ViewModel.m_webFrameTableModel.WebFSCollection[m_DicFrames[strType2]].ToList().ForEach(p => { p.ValidateData(); });
            }
            else
            {
                // Covers Floor, Hopper, Side, Deck, Deck/Topside and Duct Keel. Deck and
                // Deck/Topside both validate the TopSide rows.
                _ViewModel.m_webFrameTableModel.WebFSCollection[m_DicFrames[_currentTab]].ToList().ForEach(p => { p.ValidateData(); });
            }
        }

        /// <summary>
        /// Flags the cells left empty in partly filled rows of one collection. A row counts as
        /// partly filled when at least one of Start frame, End frame and the frame spacing count
        /// has a value. Each empty field of such a row adds one critical validation error and marks
        /// its cell invalid. Rows with all three fields empty or all three filled add nothing.
        /// </summary>
        private void ValidateRows(string m_PrevousSelTab)
        {
            WebFrameTableViewModel _WebFrameTablesModel_dc = DataContext as WebFrameTableViewModel;
            String stEntity = null;
            // Picks the entity label used in the error text. A key with no branch here, such as
            // Deck, leaves the label null, and the concatenation below then yields text starting
            // with ": ".
            if (m_PrevousSelTab == m_strFloor)
                stEntity = m_strFloor;
            if (m_PrevousSelTab == m_strHopper)
                stEntity = m_strHopper;
            if (m_PrevousSelTab == m_strSide)
                stEntity = "SideShell";
            if (m_PrevousSelTab == m_strDeckTopSide)
                stEntity = "TopSide";
            if (m_PrevousSelTab == "Upper")
                stEntity = "UpperStool";
            if (m_PrevousSelTab == "Lower")
                stEntity = "LowerStool";
            if (m_PrevousSelTab == m_strDuctKeel)
                stEntity = "DuctKeel";
            if (m_PrevousSelTab == "AftDeck")
                stEntity = "AftForeDeck";
            if (m_PrevousSelTab == "AftSide")
                stEntity = "AftForeSide";

            // Start frame pass. Example: a row with End 40 and count 3 but no Start is caught
            // here; a row with Start 10, End 40, count 3 is not.
            List<WebFrameSpacing> _lstStartframe = _WebFrameTablesModel_dc.m_webFrameTableModel.WebFSCollection[m_DicFrames[m_PrevousSelTab]].Where(p => !p.StartFrame.Nvalue.HasValue && (p.EndFrame.Nvalue.HasValue || p.NoOfFSBtwnWF.Nvalue.HasValue)).ToList();
            foreach (var item in _lstStartframe)
            {
                Csrs.Common.CsrsFrameworkHelper.AddValidationError(Csrs.Common.CsrsFrameworkHelper.CreateValidationError(item.StartFrame.PropertyName, stEntity + ": Start frame", Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G0006"), "WebFrameTableModel", false, EnumErrorType.Error, EnumErrorCategory.Critical, null, null, 0, 0));
                item.StartFrame.SetInvalid(Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G0006"));
            }

            // End frame pass. Example: Start 10 and count 3 with no End adds an End frame error. A
            // row with only a count fails both this pass and the Start pass.
            List<WebFrameSpacing> _lstStartVrtframe = _WebFrameTablesModel_dc.m_webFrameTableModel.WebFSCollection[m_DicFrames[m_PrevousSelTab]].Where(p => !p.EndFrame.Nvalue.HasValue && (p.StartFrame.Nvalue.HasValue || p.NoOfFSBtwnWF.Nvalue.HasValue)).ToList();
            foreach (var item in _lstStartVrtframe)
            {
                Csrs.Common.CsrsFrameworkHelper.AddValidationError(Csrs.Common.CsrsFrameworkHelper.CreateValidationError(item.EndFrame.PropertyName, stEntity + ": End frame", Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G0006"), "WebFrameTableModel", false, EnumErrorType.Error, EnumErrorCategory.Critical, null, null, 0, 0));
                item.EndFrame.SetInvalid(Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G0006"));
            }

            // Spacing count pass. Example: Start 10 and End 40 with no count adds one error for
            // the count cell only.
            List<WebFrameSpacing> _lstEndframe = _WebFrameTablesModel_dc.m_webFrameTableModel.WebFSCollection[m_DicFrames[m_PrevousSelTab]].Where(p => !p.NoOfFSBtwnWF.Nvalue.HasValue && (p.StartFrame.Nvalue.HasValue || p.EndFrame.Nvalue.HasValue)).ToList();
            foreach (var item in _lstEndframe)
            {
                Csrs.Common.CsrsFrameworkHelper.AddValidationError(Csrs.Common.CsrsFrameworkHelper.CreateValidationError(item.NoOfFSBtwnWF.PropertyName, stEntity + ": Number of framespacings between webframes", Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G0006"), "WebFrameTableModel", false, EnumErrorType.Error, EnumErrorCategory.Critical, null, null, 0, 0));
                item.NoOfFSBtwnWF.SetInvalid(Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G0006"));
            }
        }

        /// <summary>
        /// Picks rows with no End frame and no spacing count, whatever Start holds. Of those, only
        /// rows other than the first are cleared and removed; a lone first row stays in the
        /// table.
        /// </summary>
        private void DeleteRows(string m_PrevousSelTab)
        {
            WebFrameTableViewModel _WebFrameTablesModel_dc = DataContext as WebFrameTableViewModel;
            // ToList takes a copy before the loop, so the Remove calls below do not change the
            // sequence being iterated.
            List<WebFrameSpacing> _lstW = _WebFrameTablesModel_dc.m_webFrameTableModel.WebFSCollection[m_DicFrames[m_PrevousSelTab]].Where(p => !p.EndFrame.Nvalue.HasValue && !p.NoOfFSBtwnWF.Nvalue.HasValue).ToList();
            foreach (var item in _lstW)
            {
                // Example: a collection whose row 1 holds only Start 5 and whose row 3 holds only
                // Start 20. Row 1 is kept unchanged; row 3 has all three fields cleared and is
                // then removed.
                if (item.RowID.Value != 1)
                {
                    item.StartFrame.Clear();
                    item.EndFrame.Clear();
                    item.NoOfFSBtwnWF.Clear();

                    // The row is removed from the collection itself, so it disappears from the
                    // grid and from later validation and drawing.
                    _WebFrameTablesModel_dc.m_webFrameTableModel.WebFSCollection[m_DicFrames[m_PrevousSelTab]].Remove(item);
                }
            }
        }

        /// <summary>
        /// To populate graphics
        /// </summary>
        /// <param name="webFrameTab">Current Web Frame Tab.</param>
        public void PopulateWebFrameGraphics(String webFrameTab)
        {
            GraphicsRegionViewModel _GraphicsRegionViewModel = BasicdataConstants.GetGraphicsRegionViewModel();
            // Switches on the exact header text; a header with no case draws nothing. Each case
            // first clears the grid's selection, then asks the shared sketcher, if one exists, to
            // draw that collection's web frames.
            switch (webFrameTab)
            {
                case "Floor":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.Floor] != null)
                    {
                        _dgFloor.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.Floor], FrameType.Floor);
                    }
                    break;

                case "Hopper":
                    // Hopper frames are drawn only when the ship type is BulkCarrier, even when
                    // the collection exists.
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.Hopper] != null && Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                    {
                        _dgHopper.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.Hopper], FrameType.Hopper);
                    }
                    break;

                case "Side ":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.SideShell] != null)
                    {
                        _dgSideShell.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.SideShell], FrameType.SideShell);
                    }
                    break;

                case "Deck":
                case "Deck/Topside":
                    // Both deck headers draw the TopSide collection, for a BulkCarrier or when the
                    // rule engine ship type is DHOT.
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.TopSide] != null
                        && (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT))
                    {
                        _dgTopSide.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.TopSide], FrameType.TopSide);
                    }
                    break;

                case "Upper/Lower Stool":
                    // Drawn only when the rule engine ship type is DHOT. Both stool grids are
                    // cleared and both collections are passed to the sketcher.
                    if ((m_WebFrameTablemodel.WebFSCollection[FrameType.LowerStool] != null || m_WebFrameTablemodel.WebFSCollection[FrameType.UpperStool] != null)
                        && Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                    {
                        _dgUpper.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        _dgLower.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.LowerStool], FrameType.LowerStool);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.UpperStool], FrameType.UpperStool);
                    }
                    break;

                case "Duct Keel":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.DuctKeel] != null)
                    {
                        _dgDuctKeel.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.DuctKeel], FrameType.DuctKeel);
                    }
                    break;

                case "Aft/Fore Part":
                    // Needs no ship type; both aft/fore grids are cleared and both collections
                    // drawn when either collection exists.
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeDeck] != null
                        || m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeSide] != null)
                    {
                        _dgAFDeck.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        _dgAFSide.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeDeck], FrameType.AftForeDeck);
                        GraphicsRegionViewModel.FrameSketcher?.DrawWebFrames(m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeSide], FrameType.AftForeSide);
                    }
                    break;
            }
        }

        /// <summary>
        /// Asks the view model to recompute spacing for the tab's collections, passing 0 as the
        /// first argument and the FrameType. It uses the same header keys and ship type conditions
        /// as PopulateWebFrameGraphics, but also skips any collection with no rows.
        /// </summary>
        public void PopulateWebFramelocation(string webFrameTab)
        {
            switch (webFrameTab)
            {
                case "Floor":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.Floor] != null
                        && m_WebFrameTablemodel.WebFSCollection[FrameType.Floor].Count > 0)
                    {
                        _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.Floor], FrameType.Floor);
                    }
                    break;

                case "Hopper":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.Hopper] != null
                        && m_WebFrameTablemodel.WebFSCollection[FrameType.Hopper].Count > 0
                        && Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                    {
                        _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.Hopper], FrameType.Hopper);
                    }
                    break;

                case "Side ":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.SideShell] != null
                        && m_WebFrameTablemodel.WebFSCollection[FrameType.SideShell].Count > 0)
                    {
                        _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.SideShell], FrameType.SideShell);
                    }
                    break;

                case "Deck":
                case "Deck/Topside":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.TopSide] != null
                        && m_WebFrameTablemodel.WebFSCollection[FrameType.TopSide].Count > 0
                        && (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT))
                    {
                        _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.TopSide], FrameType.TopSide);
                    }
                    break;

                case "Upper/Lower Stool":
                    if ((m_WebFrameTablemodel.WebFSCollection[FrameType.LowerStool] != null
                        || m_WebFrameTablemodel.WebFSCollection[FrameType.UpperStool] != null)
                        && Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                    {
                        // In the two-grid cases each collection is checked on its own, so a pair
                        // with one empty collection recomputes only the other.
                        if (m_WebFrameTablemodel.WebFSCollection[FrameType.LowerStool].Count > 0)
                        {
                            _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.LowerStool], FrameType.LowerStool);
                        }
                        if (m_WebFrameTablemodel.WebFSCollection[FrameType.UpperStool].Count > 0)
                        {
                            _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.UpperStool], FrameType.UpperStool);
                        }
                    }
                    break;

                case "Duct Keel":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.DuctKeel] != null
                        && m_WebFrameTablemodel.WebFSCollection[FrameType.DuctKeel].Count > 0)
                    {
                        _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.DuctKeel], FrameType.DuctKeel);
                    }
                    break;

                case "Aft/Fore Part":
                    if (m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeDeck] != null
                         || m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeSide] != null)
                    {
                        if (m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeDeck].Count > 0)
                        {
                            _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeDeck], FrameType.AftForeDeck);
                        }
                        if (m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeSide].Count > 0)
                        {
                            _ViewModel.OnSpacingChange(0, m_WebFrameTablemodel.WebFSCollection[FrameType.AftForeSide], FrameType.AftForeSide);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Selection-change handlers of the two-grid tabs. A selection made in one grid clears its
        /// partner, as the preview mouse handlers do for mouse presses.
        /// </summary>
        private void _dgAfDeckDatagrid(object sender, SelectedItemsChangedEventArgs e)
        {
            ClearOtherGridSelection(_dgAFDeck, _dgAFSide);
        }

        private void _dgAfSideDatagrid(object sender, SelectedItemsChangedEventArgs e)
        {
            ClearOtherGridSelection(_dgAFSide, _dgAFDeck);
        }

        /// <summary>
        /// Only the left and right Ctrl keys change the flag; the key up handler below resets it.
        /// </summary>
        private void _wfDataGridDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.LeftCtrl || e.Key == System.Windows.Input.Key.RightCtrl)
            {
                m_IsControlPressed = true;
            }
        }

        private void _wfDataGridUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.LeftCtrl || e.Key == System.Windows.Input.Key.RightCtrl)
            {
                m_IsControlPressed = false;
            }
        }

        private void _dgUpperStoolDatagrid(object sender, SelectedItemsChangedEventArgs e)
        {
            ClearOtherGridSelection(_dgUpper, _dgLower);
        }

        private void _dgLowerStoolDatagrid(object sender, SelectedItemsChangedEventArgs e)
        {
            ClearOtherGridSelection(_dgLower, _dgUpper);
        }

        /// <summary>
        /// Clears the partner grid when the clicked grid has an active record. If that active
        /// record is selected, the partner's active record is deactivated and deselected (only when
        /// its index is above 0), then all selections are cleared. If instead only the active cell
        /// is selected, the partner's selected cells are dropped and its active cell and record
        /// deactivated, or, with no cell selection, its selected records are dropped.
        /// </summary>
        private void ClearOtherGridSelection(CsrsXamDataGrid _dgClicked, CsrsXamDataGrid _dgCleared)
        {
            // An index below 0 means no active record, and then the partner grid is left
            // untouched.
            if (_dgClicked.ActiveRecordIndex >= 0)
            {
                if (_dgClicked.Records[_dgClicked.ActiveRecordIndex].IsSelected)
                {
                    if (_dgCleared.ActiveRecordIndex > 0)
                    {
                        _dgCleared.Records[_dgCleared.ActiveRecordIndex].IsActive = false;
                        _dgCleared.Records[_dgCleared.ActiveRecordIndex].IsSelected = false;
                    }
                    _dgCleared.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                }
                else if (_dgClicked.ActiveCell != null && _dgClicked.ActiveCell.IsSelected)
                {
                    if (_dgCleared.ActiveCell != null && _dgCleared.SelectedItems.Cells.Count > 0)
                    {
                        _dgCleared.SelectedItems.Cells.Clear();
                        _dgCleared.ActiveCell.IsActive = false;
                        _dgCleared.ActiveRecord.IsActive = false;
                    }
                    else if (_dgCleared.SelectedItems.Records.Count > 0)
                    {
                        _dgCleared.SelectedItems.Records.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Deactivates and deselects every selected cell and the active record, then clears all
        /// selections. The guards cover a grid with no active record or no records; in that case
        /// only the final command runs.
        /// </summary>
        private void ClearSelection(CsrsXamDataGrid dataGrid)
        {
            if (dataGrid.ActiveRecordIndex >= 0 && dataGrid.Records.Count > 0)
            {
                var selectedcells = dataGrid.SelectedItems.Cells;
                foreach (var cell in selectedcells)
                {
                    cell.IsActive = false;
                    cell.IsSelected = false;
                }

                // The active index must also fall inside the record collection before it is used.
                if (dataGrid.Records.Count > dataGrid.ActiveRecordIndex)
                {
                    if(dataGrid.Records[dataGrid.ActiveRecordIndex] != null)
                    {
                        dataGrid.Records[dataGrid.ActiveRecordIndex].IsActive = false;
                        dataGrid.Records[dataGrid.ActiveRecordIndex].IsSelected = false;
                    }
                }
            }

            // Runs even when the guards above fail, so selected items are always cleared.
            dataGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        /// <summary>
        /// Resets web frame selection on the shared sketcher and redraws it; it changes nothing in
        /// the grid passed in.
        /// </summary>
        private void ClearWebFrameSelection(CsrsXamDataGrid dataGrid)
        {
            GraphicsRegionViewModel.FrameSketcher?.ResetWebFrameSelection();
            GraphicsRegionViewModel.FrameSketcher?.ReFresh();
        }

        /// <summary>
        /// Clears grid selection when the mouse is released on a tab item or on the tab control,
        /// then redraws the sketch.
        /// </summary>
        private void _grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is TabItem)
            {
                if ((sender as TabItem).Header.Equals(m_strUpperLower) || (sender as TabItem).Header.Equals(m_strAftFore))
                {
                    // Two-grid tabs are told apart by the name of their ScrollViewer content, and
                    // both grids of the tab are cleared.
                    if (((sender as TabItem).Content as System.Windows.Controls.ScrollViewer).Name == "_upperlowergrid")
                    {
                        XamDataGridClearSelection(_dgUpper);
                        XamDataGridClearSelection(_dgLower);
                    }
                    else if (((sender as TabItem).Content as System.Windows.Controls.ScrollViewer).Name == "_aftforegrid")
                    {
                        XamDataGridClearSelection(_dgAFDeck);
                        XamDataGridClearSelection(_dgAFSide);
                    }
                }
                else
                {
                    // Single-grid tabs are expected to hold a Grid whose first child is the data
                    // grid.
                    XamDataGridClearSelection((((sender as TabItem).Content as Grid).Children[0] as CsrsXamDataGrid));
                }
            }
            else
            {
                // When the sender is the tab control, its selected value is the selected tab item,
                // and its header picks the grid or grids to clear.
                var tabHeader = ((System.Windows.Controls.HeaderedContentControl)(((System.Windows.Controls.Primitives.Selector)(sender)).SelectedValue)).Header.ToString();
                if(tabHeader == m_strFloor)
                {
                    XamDataGridClearSelection(_dgFloor);
                }
                else if(tabHeader == m_strHopper)
                {
                    XamDataGridClearSelection(_dgHopper);
                }
                else if (tabHeader == m_strDuctKeel)
                {
                    XamDataGridClearSelection(_dgDuctKeel);
                }
                else if (tabHeader == m_strDeck || tabHeader== m_strDeckTopSide)
                {
                    // Unlike the graphics-cleared handler, this path treats Deck and Deck/Topside
                    // alike and clears the TopSide grid.
                    XamDataGridClearSelection(_dgTopSide);
                }
                else if (tabHeader == m_strSide)
                {
                    XamDataGridClearSelection(_dgSideShell);
                }
                else if (tabHeader == m_strUpperLower)
                {
                    XamDataGridClearSelection(_dgUpper);
                    XamDataGridClearSelection(_dgLower);
                }
                else if (tabHeader == m_strAftFore)
                {
                    XamDataGridClearSelection(_dgAFDeck);
                    XamDataGridClearSelection(_dgAFSide);
                }
            }

            // Redraws whatever branch ran, so a cleared grid selection also leaves the sketch.
            GraphicsRegionViewModel.FrameSketcher?.ReFresh();
        }

        #endregion Private Methods
    }
}
