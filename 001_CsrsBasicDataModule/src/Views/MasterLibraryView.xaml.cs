/*
 * Drives a master library grid: it keeps keyboard focus on the country and type filter combo boxes
 * and resets the grid to its first row when either filter changes. It sizes the grid from the
 * right-side group box of an active StiffenersView and clears the project library grid's selection
 * whenever this grid is pressed. The region manager given to the constructor is the shared state
 * that both the sizing and the selection clearing read. Mouse handlers keep the IsDoubleClicked
 * flag on the StiffenersViewModel data context up to date.
 */
using Csrs.BasicDataModule.ViewModels;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for MasterLibraryView.xaml
    /// </summary>

    public partial class MasterLibraryView : Csrs.Common.Base.BaseView
    {
        /// <summary>
        /// Used to find the active views in the main content and project library regions.
        /// </summary>
        IRegionManager m_regionmgr;
        public MasterLibraryView(IRegionManager _region)
        {
            this.m_regionmgr = _region;
            InitializeComponent();
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid is focused first and the country combo box second, so the combo box ends up
            // holding keyboard focus.
            this.dgMasterLibrary.Focus();
            this.cmbCountry.Focus();
            MasterLibraryHeight();
        }

        private void BaseView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiffenersViewModel svm = this.DataContext as StiffenersViewModel;
            DependencyObject originalSource = e.OriginalSource as DependencyObject;
            // Cleared on every double click; it is set again below only when the click lands
            // outside any record row.
            svm.IsDoubleClicked = false;
            if (null == originalSource) { return; }
            // Walks up the visual tree from the clicked element to the enclosing record presenter,
            // or yields null when there is none.
            DataRecordPresenter drp =
                Infragistics.Windows.Utilities.GetAncestorFromType(originalSource,
                typeof(DataRecordPresenter), true) as DataRecordPresenter;
            if (drp == null)
            {
                svm.IsDoubleClicked = true;
                return;
                
            }
                // Selection and activation are skipped when the presenter carries no record.
                if (drp.Record != null)
                {
                    drp.Record.IsSelected = true;
                    // Focus the record under the mouse down.
                    drp.IsActive = true;
               }

            
        }

        private void dgMasterLibrary_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StiffenersViewModel svm = this.DataContext as StiffenersViewModel;
            DependencyObject originalSource = e.OriginalSource as DependencyObject;
            // A single press resets the flag, so a true value left by an earlier double click does
            // not carry over.
            svm.IsDoubleClicked = false;
        }

        private void dgMasterLibrary_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            
        }

        private void dgMasterLibrary_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        private void dgMasterLibrary_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
            // Puts focus back on whichever combo box had it, falling back to the country box, so
            // scrolling records does not leave focus in the grid.
            if (this.cmbCountry.IsFocused)
                this.cmbCountry.Focus();
            else if (this.cmbType.IsFocused)
                this.cmbType.Focus();
            else
                this.cmbCountry.Focus();
        }



        private void dgMasterLibrary_Loaded(object sender, RoutedEventArgs e)
        {
            this.dgMasterLibrary.Focus();

            // From here on, the grid height is recomputed whenever records are added, removed or
            // reset.
            dgMasterLibrary.Records.CollectionChanged += new NotifyCollectionChangedEventHandler(Records_CollectionChanged);
        }


        void Records_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            MasterLibraryHeight();
        }

        private void MasterLibraryHeight()
        {
           
            // With no records, the grid shrinks to a minimum height of 20 and is pinned to the
            // top.
            if (this.dgMasterLibrary.Records.Count() == 0)
            {
                this.dgMasterLibrary.MinHeight = 20;
                this.dgMasterLibrary.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                
            }
            else
            {

                double activeGridheight = 0;
                double masterLibraryHeight;

                // Only a view whose type name is exactly StiffenersView counts; if several match,
                // the last one's height wins, and if none match the height stays 0.
                if (m_regionmgr.Regions.ContainsRegionWithName("MainContentRegion"))
                {
                    foreach (var v in m_regionmgr.Regions["MainContentRegion"].ActiveViews)
                    {
                        if (v != null && v.ToString() == "Csrs.BasicDataModule.Views.StiffenersView")
                        {
                            var view = ((StiffenersView)v);
                            activeGridheight = view.gbRightSide.ActualHeight;

                        }
                    }
                }

                masterLibraryHeight = (GetRegionContent("MainContentRegion") as Csrs.Common.Base.BaseView).ActualHeight / 2.2;
                // Subtracts 128 from the group box height: a height of 500 gives a minimum of 372,
                // and any height of 128 or less gives 0.
                this.dgMasterLibrary.MinHeight = Math.Max(0, (activeGridheight) - (28 + 100));


            }
        }

        private void cmbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns to the first row when the country filter changes; this is skipped when the
            // grid exposes no scroll info.
            if (this.dgMasterLibrary.ScrollInfo != null)
                this.dgMasterLibrary.ScrollInfo.SetVerticalOffset(0);
            
        }

        private void cmbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same reset to the first row, here for the type filter.
            if (this.dgMasterLibrary.ScrollInfo != null)
                this.dgMasterLibrary.ScrollInfo.SetVerticalOffset(0);
        }

        private void dgMasterLibrary_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press on this grid clears every selected row in the ProjectLibrary view's grid, so
            // the two grids do not both show selected rows.
            foreach (var v in m_regionmgr.Regions["ProjectLibraryRegion"].ActiveViews)
            {
                if (v != null && v.ToString() == "Csrs.BasicDataModule.Views.ProjectLibrary")
                {
                    var view = ((ProjectLibrary)v);
                    (view.dgProjectItems).ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                }
            }
        }
        

    }
}
