namespace Csrs.BasicDataModule.Views
{
    #region " USING Clause "

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using Csrs.BasicDataModule.ViewModels;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.Interfaces;
    using Csrs.CustomControls;
    using Csrs.DataModel.Entities;
    using Csrs.LoadsModule.ViewModels;

    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.DataPresenter.Events;
    using Microsoft.Practices.Unity;

    #endregion USING Clause

    /// <summary>
    /// Interaction logic for BendingMomentView.
    /// </summary>
    public partial class BendingMomentView : BaseView
    {
        #region "Member variable"

        /// <summary>
        /// Declare member variable.
        /// </summary>
        private bool m_isCollectionchanged = false;

        /// <summary>
        /// Holds the starting index of the last records collection change.
        /// </summary>
        private int m_rowIndex;

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="BendingMomentView" /> class.
        /// </summary>
        public BendingMomentView()
        {
            this.Unloaded += this.BendingMomentView_Unloaded;
            this.Loaded += this.BendingMomentView_Loaded;
        }

        #endregion

        #region "Property"

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <returns>Returns the view model of type IViewModel.</returns>
        [Dependency("BendingMomentViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }

            set
            {
                this.DataContext = value;

                // The view model is also published as the "BMVM" application resource so XAML
                // elsewhere can bind to it; only the first view to set it registers it, and
                // Unloaded removes the key again.
                if (!Application.Current.Resources.Contains("BMVM"))
                {
                    Application.Current.Resources.Add("BMVM", this.DataContext);
                }

                // Setting the view model redraws the total bending moment graph at once, so the
                // chart matches the new data context before the view loads.
                this.SetTotalBendingMomentGraph(this);
            }
        }

        #endregion

        #region "Event"
        /// <summary>
        /// Handles the Loaded event of the BendingMomentView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void BendingMomentView_Loaded(object sender, RoutedEventArgs e)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            ((BendingMomentViewModel)ViewModel).SetDefaultLocation();

            sw.Stop();
            LogService.Log(string.Format("{0} time - {1}", "Loads Bending Moment View Loading", sw.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }

        /// <summary>
        /// Initializes the specified sender.
        /// </summary>
        public void Initialize()
        {
            this.dgMidship.Records.CollectionChanged += this.Records_CollectionChanged;
            this.dgSWBM.Records.CollectionChanged += this.Records_CollectionChanged;

            this.m_isCollectionchanged = true;

            this.TabItemPermissibleSWBM.Focus();
        }

        /// <summary>
        /// Handles the CollectionChanged event of the grid records.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void Records_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.m_rowIndex = e.NewStartingIndex;
            this.m_isCollectionchanged = true;
        }

        /// <summary>
        /// Handles the Unloaded event of the BendingMomentView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void BendingMomentView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing the shared key lets the next view instance register its own view model;
            // without it a later view would keep binding to this stale one.
            Application.Current.Resources.Remove("BMVM");
        }

        /// <summary>
        /// Handles the Loaded event of the hRuler control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void hRuler_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            this.DrawRuler(sender);

            sw.Stop();
            LogService.Log(string.Format("{0} time - {1}", "Loads Bending Moment Ruler Graphics Loading", sw.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }

        /// <summary>
        /// Draws the ruler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void DrawRuler(object sender)
        {
            FrameTableModel frameTable = null;
            PrincipleParticularsModel pp = null;
            BendingMomentModel bm = null;
            int spacingsCount = 0;
            int locationMax = 0;
            CsrsMultiRuler ruler = (CsrsMultiRuler)sender;

            frameTable = ((BendingMomentViewModel)ViewModel).FrameTableEntity;
            pp = ((BendingMomentViewModel)ViewModel).PrincipleParticularsEntity;
            bm = ((BendingMomentViewModel)ViewModel).BendingMomentEntity;

            // Any missing frame table, principal particulars, bending moment entity or spacing
            // list leaves the ruler undrawn and the chart axes unchanged.
            if (frameTable == null || pp == null || bm == null || frameTable.FrameSpacingCollection == null)
            {
                return;
            }

            spacingsCount = frameTable.FrameSpacingCollection.Count;
            if (spacingsCount <= 0)
            {
                return;
            }

            ruler.Scale1Interval = 80;
            // The ruler's left end is the first spacing's start frame, converted to an integer
            // frame number.
            ruler.xMin = Convert.ToInt32(((FrameSpacing)frameTable.FrameSpacingCollection[0]).AddedFrameNo);

            int lastIndex = spacingsCount - 1;
            // The last spacing may have no end frame; its start frame then serves as the ruler's
            // right end.
            if (!((FrameSpacing)frameTable.FrameSpacingCollection[lastIndex]).EndFrame.Nvalue.HasValue)
            {
                ruler.xMax = Convert.ToInt32(((FrameSpacing)frameTable.FrameSpacingCollection[lastIndex]).AddedFrameNo);
            }
            else
            {
                ruler.xMax = Convert.ToInt32(((FrameSpacing)frameTable.FrameSpacingCollection[lastIndex]).EndFrame.Nvalue);
            }

            // The frames list is replaced on every load, so each of the three rulers is rebuilt
            // from the current frame table rather than appended to.
            ruler.listFramesToBePainted = new List<Frames>(spacingsCount);

            if (frameTable.FrameLocationCollection != null && frameTable.FrameLocationCollection.Count > 0)
            {
                try
                {
                    // locationMax becomes the frame number of the first location whose X1 is
                    // positive; it stays 0 when no such location exists.
                    FrameLocation compEntity = frameTable.FrameLocationCollection.FirstOrDefault(p => p.FrameLocationValue > 0);
                    if (compEntity != null)
                    {
                        var indx = frameTable.FrameLocationCollection.IndexOf(compEntity);
                        locationMax = Convert.ToInt32(frameTable.FrameLocationCollection[indx].FrameNumber);
                    }
                }
                catch (Exception ex)
                {
                    LogService.Log(ex.Message, EnumCategory.Exception, EnumPriority.High);
                }
            }
            else
            {
                // Without frame locations the ruler gets only its end positions and an empty
                // frames list, and the X axes are left as they were.
                return;
            }

            foreach (FrameSpacing item in frameTable.FrameSpacingCollection)
            {
                double location = Convert.ToDouble(item.FrameLocationValue);
                int start = Convert.ToInt32(item.AddedFrameNo);
                // A missing end frame ends that spacing at its start frame.
                int end = item.EndFrame.Nvalue.HasValue ? Convert.ToInt32(item.EndFrame.Nvalue) : start;
                // The spacing that contains the first positive-X1 frame is clipped to start there,
                // so frames at or behind X1 = 0 are not drawn for it. For example, spacing 0–20
                // with locationMax 5 becomes 5–20.
                if (locationMax >= start && locationMax <= end)
                {
                    start = locationMax;
                }

                ruler.listFramesToBePainted.Add(new Frames(start, end, location));
            }

            ruler.Scale2Interval = Convert.ToDouble(pp.LengthOverall);

            ruler.LengthInterval3 = Convert.ToDouble(pp.RuleLength);

            ruler.InvalidateVisual();

            // Both X axes of the permissible chart span 0 to the last location's X1 in ten equal
            // steps; an X1 of 250 gives an interval of 25. Only this chart's axes are set,
            // although all three rulers call this method.
            this.xAxis.MaximumValue = Convert.ToDouble(frameTable.FrameLocationCollection.Last().FrameLocationValue);
            this.xAxis.Interval = this.xAxis.MaximumValue / 10;
            this.XAxis2.MaximumValue = this.xAxis.MaximumValue;
            this.XAxis2.Interval = this.xAxis.Interval;
        }

        /// <summary>
        /// Handles the Loaded event of the dgMidship control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void dgMidship_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The flag is forced on so FocusToCell, which returns unless records changed, places
            // the editor on the first row when the grid loads.
            this.m_isCollectionchanged = true;
            // Both permissible grids share this handler, but focus always goes to dgMidship.
            this.FocusToCell(this.dgMidship, 0);
        }

        /// <summary>
        /// Handles the Loaded event of the MaxSWBMGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void MaxSWBMGrid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Re-assigning the same data source through null makes the grid rebuild its records; a
            // source that is not an IEnumerable of objects becomes null here.
            object dataSource = this.dgSWBM.DataSource;
            this.dgSWBM.DataSource = null;
            this.dgSWBM.DataSource = dataSource as System.Collections.Generic.IEnumerable<object>;

            if (this.dgSWBM.Records != null && this.dgSWBM.Records.Count > 0)
            {
                // Edit mode starts only when there is at least one record, since there would be no
                // cell to edit otherwise.
                this.dgSWBM.ExecuteCommand(DataPresenterCommands.StartEditMode);
            }
        }

        /// <summary>
        /// Handles the RecordsInViewChanged event of the dgMidship control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RecordsInViewChangedEventArgs" /> instance containing the event data.</param>
        private void dgMidship_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
        }

        /// <summary>
        /// Focuses to cell.
        /// </summary>
        /// <param name="_xamDataGrid">The _xam data grid.</param>
        /// <param name="rowIndex">Index of the row.</param>
        private void FocusToCell(CsrsXamDataGrid _xamDataGrid, int rowIndex)
        {
            int cellIndex = 0;

            //// Proceed only when the records have changed.
            if (!this.m_isCollectionchanged)
            {
                return; 
            }

            // The flag is cleared before focusing so repeated calls focus only once per records
            // change.
            this.m_isCollectionchanged = false;

            // A negative row index, as a collection change without a new starting index reports,
            // skips focusing.
            if (_xamDataGrid.Records != null && _xamDataGrid.Records.Count > 0 && rowIndex > -1)
            {
                Field field = _xamDataGrid.Records[0].FieldLayout.Fields[0];
                if (field != null && field.Visibility == Visibility.Collapsed)
                {
                    //// If the first cell(Frame Number) is collapsed. Then Focus the Permissible SWBM cell.
                    cellIndex = 3;
                }

                //// Set the active cell of the given row.
                _xamDataGrid.ActiveCell = (_xamDataGrid.Records[rowIndex] as DataRecord).Cells[cellIndex];
                // Editing starts on the active cell so the user can type straight into it.
                _xamDataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
            }
        }

        /// <summary>
        /// Handles the row deleting event of the data grids.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CsrsRowDeletingEventArgs"/> instance containing the event data.</param>
        private void dgMidship_Delete(object sender, CsrsRowDeletingEventArgs e)
        {
            // Layout is refreshed as a row is deleted so the charts and grids redraw against the
            // reduced record set.
            this.UpdateLayout();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the CsrsTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void CsrsTabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Changing tab switches between permissible and maximum SWBM data, so the total
            // bending moment graph is rebuilt for the new selection.
            this.SetTotalBendingMomentGraph(this);
        }

        /// <summary>
        /// Handles the Click event of the rdSelected control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void rdSelected_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SetTotalBendingMomentGraph(this);
        }

        /// <summary>
        /// Re-Set Total Bending Moment axis titles.
        /// </summary>
        private void RefreshTitlesTBM()
        {
            // Only the hogging series titles are re-read from their bindings; the sagging series
            // keep their current titles.
            BindingOperations.GetBindingExpressionBase(this.MswHog, Infragistics.Controls.Charts.Series.TitleProperty).UpdateTarget();
            BindingOperations.GetBindingExpressionBase(this.MwvHog, Infragistics.Controls.Charts.Series.TitleProperty).UpdateTarget();
            BindingOperations.GetBindingExpressionBase(this.MTotalHog, Infragistics.Controls.Charts.Series.TitleProperty).UpdateTarget();
        }

        /// <summary>
        /// Handles the SizeChanged event of the BaseView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs"/> instance containing the event data.</param>
        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both rows take 93% of the main content region's height, so together they exceed the
            // visible area and the view scrolls; this depends on "MainContentRegion" being a live
            // BaseView.
            BaseView mainView = ViewMapper.GetObject("MainContentRegion") as BaseView;
            this.ChartViewRow.MinHeight = mainView.ActualHeight * 0.93;
            this.GridViewRow.MinHeight = mainView.ActualHeight * 0.93;
        }

        /// <summary>
        /// Gets the grid.
        /// </summary>
        /// <returns>Returns this Grid; reference of type ContentControl.</returns>
        public override ContentControl GetGrid()
        {
            return this.Grid;
        }

        /// <summary>
        /// Gets the viewer.
        /// </summary>
        /// <returns>Returns this Chart; reference of type ContentControl.</returns>
        public override ContentControl GetViewer()
        {
            return this.Chart;
        }

        /// <summary>
        /// Handles the Click event of the rdEnvelopCurve control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void rdEnvelopCurve_Click(object sender, RoutedEventArgs e)
        {
            // Old lines are cleared before the permissible curve is drawn so Midship and Envelope
            // series never show together.
            this.ClearCurrentGraphLines();            
            this.ChangeToPermissibleBMCurve();
        }

        /// <summary>
        /// Handles the Click event of the rdMidShip control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void rdMidShip_Click(object sender, RoutedEventArgs e)
        {
            this.ClearCurrentGraphLines();            
            this.ChangeToPermissibleBMCurve();
        }

        #endregion
    }
}
