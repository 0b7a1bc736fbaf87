/*
 * Hosts a 2D modeler viewer above a grid of deck loads, with a combo box that selects which
 * modeled name's loads the grid shows. On each Loaded, Initialize sets up the viewer, passes it to
 * the view model, and starts watching the grid's record collection. The view model is injected
 * through ViewModel. It also sits in the application resources under "DLVM" until Unloaded removes
 * it. A layout routine sets the viewer's MinHeight to several values in turn; it runs after the
 * view loads and after each selection change. Tabbing in the grid passes over cells that cannot be
 * edited.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Logging;
using Csrs.CustomControls;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.CommonEntities;
using System.Diagnostics;
using System.Collections.Specialized;
using Csrs.Modeler;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for DeckLoadingView.xaml
    /// </summary>
    public partial class DeckLoadingView : BaseView
    {
        #region Class Members
        /// <summary>
        /// Start index of the latest insertion into the grid's records, or -1 when the last change
        /// added nothing; FocusToCell receives it as its row.
        /// </summary>
        int m_rowIndex = 0;
        /// <summary>
        /// Set by Initialize and by each record collection change. FocusToCell acts only while it
        /// is true and clears it, so one change leads to at most one focus move.
        /// </summary>
        bool m_isCollectionchanged = false;
        #endregion

        public DeckLoadingView()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(DeckLoadingView_Loaded);
            Unloaded += new RoutedEventHandler(DeckLoadingView_Unloaded);

        }

        void DeckLoadingView_Loaded(object sender, RoutedEventArgs e)
        {
            Initialize();
        }

        void DeckLoadingView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Frees the "DLVM" key so the next view model assigned through the setter can register
            // itself.
            Application.Current.Resources.Remove("DLVM");
        }

        #region Properties

        /// <summary>
        /// Unity injects the registration named DeckLoadingViewModel. The setter also publishes it
        /// as the application resource "DLVM" only when that key is absent, so an earlier entry
        /// stays until Unloaded removes it.
        /// </summary>
        [Dependency("DeckLoadingViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
                if (!Application.Current.Resources.Contains("DLVM"))
                    Application.Current.Resources.Add("DLVM", DataContext);
            }
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            BaseView _mainRegion = CsrsFrameworkHelper.GetActiveViewInRegion("MainContentRegion") as BaseView;
            // Both rows use star sizing, so only their ratio counts: a region 800 high gives 440*
            // and 360*, a 55:45 split of the free space.
            _GraphicsRow.Height = new GridLength((_mainRegion.ActualHeight * 0.55), GridUnitType.Star);
            _GridRow.Height = new GridLength((_mainRegion.ActualHeight * 0.45), GridUnitType.Star);
            Stopwatch sw = new Stopwatch();
            sw.Start();

            UpdateLayout();
            // Skipped until the viewer has been measured. Each MinHeight change followed by
            // UpdateLayout forces a layout pass at another size; for a viewer 300 high that grows
            // to 301, MinHeight goes 301, then 300, then back to 100.
            if (viewer.ActualHeight > 1)
            {
                viewer.MinHeight = viewer.ActualHeight + 1;
                UpdateLayout();

                viewer.MinHeight = viewer.ActualHeight - 1;
                UpdateLayout();

                viewer.MinHeight = 100;
                UpdateLayout();
            }

            UpdateLayout();

            sw.Stop();
            // The time spent on these layout passes is logged at low priority under the
            // performance category.
            Logger.LogMessage((string.Format("{0} time - {1}", "Deck loading Graphics Loading", sw.Elapsed)), EnumCategory.Performance, EnumPriority.Low);
        }

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            BaseView _mainRegion = CsrsFrameworkHelper.GetActiveViewInRegion("MainContentRegion") as BaseView;
            // Each row is held between half and 60% of the main region's height; a region 1000
            // high allows each row 500 to 600.
            _GraphicsRow.MaxHeight = _mainRegion.ActualHeight * 0.6;
            _GraphicsRow.MinHeight = _mainRegion.ActualHeight * 0.5;

            _GridRow.MaxHeight = _mainRegion.ActualHeight * 0.6;
            _GridRow.MinHeight = _mainRegion.ActualHeight * 0.5;
        }

        public void Initialize()
        {
            // The viewer is set up as a 2D modeler and sized before the view model receives it.
            AbsractModelerFactory _absModel = new ModelerViewFactory();
            viewer.Init2DView(_absModel, EViews.TwoDimModeler);

            UpdateLayout();
            // Render size takes the view's width and a fixed height of 410.
            viewer.RenderSize = new Size(Width, 410);
            ((DeckLoadingViewModel)DataContext).Initialize(viewer);
            // The flag and handler let FocusToCell react to the next change in the grid's records.
            m_isCollectionchanged = true;
            DeckLoadingGrid.Records.CollectionChanged += new NotifyCollectionChangedEventHandler(Records_CollectionChanged);
        }

        private void ModeledNames_Loaded(object sender, RoutedEventArgs e)
        {          
            ModeledNames.Focus();
            // Setting -1 and then 0 raises SelectionChanged even when the first item was already
            // selected.
            ModeledNames.SelectedIndex = -1;
            ModeledNames.SelectedIndex = 0;

            // The index stays -1 only when the combo box has no items. Its items then come from
            // DeckHouseLoadsDetails, and the first one is selected and passed to the view model.
            // Null or empty details leave the list empty.
            if (ModeledNames.SelectedIndex == -1)
            {
                DeckLoadingViewModel _DLVM = (DeckLoadingViewModel)DataContext;
                if (_DLVM.DeckHouseLoadsDetails != null && _DLVM.DeckHouseLoadsDetails.Count > 0)
                {
                    ModeledNames.ItemsSource = _DLVM.DeckHouseLoadsDetails;
                    ModeledNames.SelectedIndex = 0;
                    _DLVM.SelectedModeledName = ModeledNames.SelectedItem;
                }
            }
        }

        private void ModeledNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The same layout passes as in BaseView_Loaded, run on every selection change.
            UpdateLayout();
            if (viewer.ActualHeight > 1)
            {
                viewer.MinHeight = viewer.ActualHeight + 1;
                UpdateLayout();

                viewer.MinHeight = viewer.ActualHeight - 1;
                UpdateLayout();

                viewer.MinHeight = 100;
                UpdateLayout();
            }

            UpdateLayout();

            // The view model is updated only while the drop-down is open. Selections made in code
            // while it is closed, as in ModeledNames_Loaded, do not reach it here.
            if (ModeledNames.IsDropDownOpen)
            {
                RefreshGridData();
            }
        }

        /// <summary>The grid shows the loads of the section chosen in the list.</summary>
        private void RefreshGridData() => ((DeckLoadingViewModel)DataContext).SelectedModeledName = ModeledNames.SelectedItem;

        private void ClearUndoRedoList()
        {
            // Empties both lists of the shared UndoManager, redo list first.
            Csrs.Common.Undo.UndoManager.ClearRedoList();
            Csrs.Common.Undo.UndoManager.ClearUndoList();
        }

        /// <summary>
        /// Event trigger for tab Key, 
        /// </summary>
        private void DeckLoadingGrid_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid _xamDataGrid = sender as CsrsXamDataGrid;

            if (_xamDataGrid == null)
                return;

            // When a tab lands on a cell whose field does not allow editing, the same command runs
            // again to move one more cell in that direction.
            if (e.Command == DataPresenterCommands.CellNextByTab)
            {
                if (_xamDataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    _xamDataGrid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }

            if (e.Command == DataPresenterCommands.CellPreviousByTab)
            {
                if (_xamDataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    _xamDataGrid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }

        private void Deckloading_RecordsInViewChanged(object sender, Infragistics.Windows.DataPresenter.Events.RecordsInViewChangedEventArgs e)
        {

        }

        /// <summary>
        /// Activates the first cell of the record at rowIndex and starts editing it. A negative
        /// index or an empty record list only clears the flag.
        /// </summary>
        private void FocusToCell(CsrsXamDataGrid _xamDataGrid, int rowIndex)
        {
            int cellIndex = 0;
            DataRecord _dataRecord;
            if (!m_isCollectionchanged)
                return;
            m_isCollectionchanged = false;

            if (_xamDataGrid.Records != null && _xamDataGrid.Records.Count > 0 && rowIndex > -1)
            {
                _dataRecord = _xamDataGrid.Records[rowIndex] as DataRecord;
                _xamDataGrid.ActiveCell = _dataRecord.Cells[cellIndex];
                _xamDataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
            }
        }

        private void Records_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewStartingIndex is -1 for changes that add no items, such as removes and resets,
            // and FocusToCell then moves no focus.
            m_rowIndex = e.NewStartingIndex;
            m_isCollectionchanged = true;
        }

        /// <summary>
        /// The base view reaches the modeler viewer and the named grid through these overrides.
        /// </summary>
        public override System.Windows.Controls.ContentControl GetViewer()
        {
            return viewer;
        }

        public override System.Windows.Controls.ContentControl GetGrid()
        {
            return Grid;
        }
        #endregion

        private void ModeledNames_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
