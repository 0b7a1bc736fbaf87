/*
 * Code-behind for the project library panel. It sizes the project items grid and the graphics
 * group box against the main content region, and it coordinates selection with the views shown in
 * the master library region. The region manager given to the constructor is the only shared state,
 * and each event uses it to look up active views by region name. Load, row changes and group box
 * resizes all end in ProjectLibraryHeight, so the grid's minimum height follows whichever of them
 * happened last.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Regions;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.CustomControls;
using Csrs.BasicDataModule.Views;


namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for ProjectLibrary.xaml
    /// </summary>
    public partial class ProjectLibrary : BaseView
    {
        /// <summary>
        /// Held for the life of the view because every handler looks up regions by name at the
        /// moment it runs rather than at construction.
        /// </summary>
        private IRegionManager m_regionmgr;
        public ProjectLibrary(IRegionManager _region)
        {
            this.m_regionmgr = _region;
            InitializeComponent();
        }

        private void dgProjectItems_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Selecting a project item puts any active StiffenerSelectedView into edit mode by
        /// checking its Edit toggle and moving keyboard focus to it; other views in the region are
        /// skipped.
        /// </summary>
        private void dgProjectItems_SelectedItemsChanged(object sender, Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
        {
            foreach (var master in m_regionmgr.Regions["MasterLibraryRegion"].ActiveViews)
            {
                if (master is StiffenerSelectedView)
                {
                    var stiffenerView = (StiffenerSelectedView)master;
                    stiffenerView.Edit.IsChecked = true;
                    stiffenerView.Edit.Focus();
                }
            }
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // Caps the graphics box at the first active main-content view's height divided by 2.2;
            // for example, an 880-unit main view gives a MaxHeight of 400.
            var outerGridHeight = (m_regionmgr.Regions["MainContentRegion"].ActiveViews.FirstOrDefault() as BaseView).ActualHeight;
            gbGraphics.MaxHeight = outerGridHeight / 2.2;
            // Subscribed here rather than in the constructor, so that resizing on row changes
            // starts only once the region views exist and have measured heights.
            this.dgProjectItems.Records.CollectionChanged += new NotifyCollectionChangedEventHandler(Records_CollectionChanged);

            ProjectLibraryHeight();
        }

        private void Records_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ProjectLibraryHeight();


        }

        /// <summary>
        /// Recomputes the grid's MinHeight from its row count. An empty grid collapses to 20 and is
        /// pinned to the top; otherwise the grid fills its group box.
        /// </summary>
        private void ProjectLibraryHeight()
        {
            if (dgProjectItems.Records.Count() == 0)
            {
                dgProjectItems.MinHeight = 20;
                dgProjectItems.VerticalAlignment = VerticalAlignment.Top;
            }
            else
            {
                var outerGridHeight = (m_regionmgr.Regions["MainContentRegion"].ActiveViews.FirstOrDefault() as BaseView).ActualHeight;
                var xamGridMaxHeight = outerGridHeight / 2.2;

                // The grid keeps 25 units clear inside the group box; a group box 300 high gives
                // the grid a MinHeight of 275.
                dgProjectItems.MinHeight = gbProjectLibrary.ActualHeight - 25;
            }
        }

        private void gbProjectLibrary_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ProjectLibraryHeight();
        }

        /// <summary>
        /// Runs on the tunnelling mouse-down, before the project grid takes the click, so
        /// selections in the master library views are cleared first and only one library appears
        /// selected.
        /// </summary>
        private void dgProjectItems_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            foreach (var master in m_regionmgr.Regions["MasterLibraryRegion"].ActiveViews)
            {
                // Views are matched by comparing their ToString text with a full type name, so
                // only a view whose ToString returns exactly that string is handled.
                if (master != null && master.ToString() == "Csrs.BasicDataModule.Views.MasterLibraryView")
                {
                    var mview = (MasterLibraryView)master;
                    ClearSelection(mview.dgMasterLibrary);
                }
                else if (master != null && master.ToString() == "Csrs.BasicDataModule.Views.UserDefinedView")
                {
                    var userdefinedView = (UserDefinedView)master;
                    ClearSelection(userdefinedView.grdUserDefined);
                    ClearSelection(userdefinedView.grdPMA);
                    ClearSelection(userdefinedView.dgPMAdescription);
                    ClearSelection(userdefinedView.grdPlateCollection);
                    ClearSelection(userdefinedView.grdWebStiffCollection);
                    ClearSelection(userdefinedView.gbDiscription1);
                }
            }
        }

        /// <summary>
        /// Clearing the selection alone can leave a row active; the active record is also reset, so
        /// no row stays highlighted as current.
        /// </summary>
        private void ClearSelection(CsrsXamDataGrid datagrid)
        {
            datagrid.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.ClearAllSelected);
            datagrid.ActiveRecord = null;
        }
    }
}
